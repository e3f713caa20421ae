/* Shared by the native stand-ins of the PKI USB key, its seal store and the cloud key: their data
 * come from the folder that the environment variable WELTANO_STUB_DATA names (see README). */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <openssl/pem.h>
#include <openssl/x509.h>

#define STUB_SUCCESS 1
#define STUB_FAIL (-1)

/* A device or keypair handle: its folder. */
typedef struct { char dir[4096]; } stub_dir_t;

static stub_dir_t *stub_dir(const char *parent, const char *name)
{
    stub_dir_t *d = calloc(1, sizeof *d);
    snprintf(d->dir, sizeof d->dir, "%s/%s", parent, name);
    return d;
}

/* The data folder's sub-folder, or NULL when the variable is unset. */
static char *stub_data(const char *sub, char *buf, size_t size)
{
    const char *root = getenv("WELTANO_STUB_DATA");
    if (!root) return NULL;
    snprintf(buf, size, "%s/%s", root, sub);
    return buf;
}

static int stub_visible(const struct dirent *e) { return e->d_name[0] != '.'; }

/* The entries of a folder by name, or -1 when it can't be read; free with stub_free_list. */
static int stub_list(const char *dir, struct dirent ***list)
{
    return dir ? scandir(dir, list, stub_visible, alphasort) : -1;
}

static void stub_free_list(struct dirent **list, int n)
{
    for (int i = 0; i < n; i++) free(list[i]);
    free(list);
}

/* A whole file, malloc'd with a terminating zero not counted in *len; NULL when unreadable. */
static unsigned char *stub_read(const char *path, int *len)
{
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    unsigned char *data = malloc(n + 1);
    *len = (int)fread(data, 1, n, f);
    data[*len] = 0;
    fclose(f);
    return data;
}

/* A certificate from PEM text. */
static X509 *stub_cert(const void *pem, int len)
{
    BIO *bio = BIO_new_mem_buf(pem, len);
    X509 *cert = PEM_read_bio_X509(bio, NULL, NULL, NULL);
    BIO_free(bio);
    return cert;
}

/* The certificate in a folder's cert.pem. */
static X509 *stub_cert_in(const char *dir)
{
    char path[4200];
    int len;
    snprintf(path, sizeof path, "%s/cert.pem", dir);
    unsigned char *pem = stub_read(path, &len);
    X509 *cert = pem ? stub_cert(pem, len) : NULL;
    free(pem);
    return cert;
}
