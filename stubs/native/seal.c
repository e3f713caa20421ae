/* Stand-in for Weltano_SignSeal.dll, the seal store of the USB key: the seals of a device are the
 * files devices/<serial>/seals/<use type>/<id>_<name>.<ext> (the picture); the store shows those
 * of the use type last set on the cloud key (WELTANO_USE_SEAL_TYPE, set by SetUseSealType). */
#include "stub.h"

typedef struct { char dir[4200]; int count; struct dirent **list; } seal_store_t;

void *WeltanoSealCreateHandle(stub_dir_t *device)
{
    if (!device) return NULL;
    const char *type = getenv("WELTANO_USE_SEAL_TYPE");
    seal_store_t *store = calloc(1, sizeof *store);
    snprintf(store->dir, sizeof store->dir, "%s/seals/%s", device->dir, type ? type : "0");
    store->count = stub_list(store->dir, &store->list);
    if (store->count < 0) store->count = 0;
    return store;
}

int WeltanoSealFreeHandle(seal_store_t *store)
{
    stub_free_list(store->list, store->count);
    free(store);
    return STUB_SUCCESS;
}

int WeltanoSealGetCount(seal_store_t *store, int *count)
{
    *count = store->count;
    return STUB_SUCCESS;
}

int WeltanoSealGetInfor(seal_store_t *store, int index, int *id, char **name, int *nameLen)
{
    if (index < 0 || index >= store->count) return STUB_FAIL;
    const char *file = store->list[index]->d_name;
    const char *start = strchr(file, '_');
    const char *end = strrchr(file, '.');
    start = start ? start + 1 : file;
    if (!end || end < start) end = file + strlen(file);
    *id = atoi(file);
    *nameLen = (int)(end - start);
    *name = strndup(start, *nameLen);
    return STUB_SUCCESS;
}

int WeltanoSealGetPicture(seal_store_t *store, int id, unsigned char **picture, int *len)
{
    char path[4500];
    for (int i = 0; i < store->count; i++) {
        if (atoi(store->list[i]->d_name) != id) continue;
        snprintf(path, sizeof path, "%s/%s", store->dir, store->list[i]->d_name);
        *picture = stub_read(path, len);
        return *picture ? STUB_SUCCESS : STUB_FAIL;
    }
    return STUB_FAIL;
}

int WeltanoSealFreeMemroy(void *data) { free(data); return STUB_SUCCESS; }
