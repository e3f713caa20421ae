/* Stand-in for WeltanoTALRARIACloudKey.dll, the cloud key: its accounts are the folders
 * cloud/<account>, each with the account's cert.pem and its staff seals as text files in
 * cloud/<account>/<seal type>/ (1 picture, 2 GM0031), handed out as UTF-16 streams. Mounting
 * takes a JSON object as its config; the seals are found only while mounted. */
#include "stub.h"

#define GETSEALINFO_EMPTY (-31)
#define CONFIG_INVALID (-2)
#define NOT_MOUNTED (-3)
#define SEAL_TYPE_INVALID (-4)

typedef struct { int count; unsigned short **streams; int *lengths; } cloud_seal_t;

static int mounted;
static int last_code;
static char last_message[256];

static int fail(int code, const char *message)
{
    last_code = code;
    snprintf(last_message, sizeof last_message, "%s", message);
    return code;
}

int WeltanoTALRARIACloudKeyLastErrorCode(void) { return last_code; }

int WeltanoTALRARIACloudKeyLastErrorMessage(char **message, int *len)
{
    *message = strdup(last_message);
    *len = (int)strlen(last_message);
    return STUB_SUCCESS;
}

int WeltanoTALRARIACloudKeyFreeMemory(void *mem) { free(mem); return STUB_SUCCESS; }

int WeltanoTALRARIAMountAllCloudKeyWithNoLogin(const char *config, int len, char **response, int *responseLength)
{
    char dir[4096];
    struct dirent **list;
    *response = NULL;
    *responseLength = 0;
    while (len > 0 && strchr(" \t\r\n", config[len - 1])) len--;
    while (len > 0 && strchr(" \t\r\n", *config)) { config++; len--; }
    if (len < 2 || config[0] != '{' || config[len - 1] != '}')
        return fail(CONFIG_INVALID, "配置参数不是JSON对象");
    int n = stub_list(stub_data("cloud", dir, sizeof dir), &list);
    if (n < 0) return fail(STUB_FAIL, "未找到云设备");
    stub_free_list(list, n);
    mounted = 1;
    *response = malloc(32);
    *responseLength = snprintf(*response, 32, "{\"mounted\":%d}", n);
    return STUB_SUCCESS;
}

int WeltanoTALRARIAUnMountCloudKey(void)
{
    mounted = 0;
    return STUB_SUCCESS;
}

int WeltanoTALRARIASetUseSealType(int type)
{
    char value[16];
    if (type < 0 || type > 2) return fail(SEAL_TYPE_INVALID, "印章使用类型无效");
    snprintf(value, sizeof value, "%d", type);
    setenv("WELTANO_USE_SEAL_TYPE", value, 1);
    return STUB_SUCCESS;
}

/* UTF-8 text as zero-terminated UTF-16LE (characters of the basic plane). */
static unsigned short *utf16(const unsigned char *s, int len, int *bytes)
{
    unsigned short *out = calloc(len + 1, sizeof *out);
    int n = 0;
    for (int i = 0; i < len; n++) {
        if (s[i] < 0x80) out[n] = s[i++];
        else if (s[i] < 0xE0 && i + 1 < len) { out[n] = (s[i] & 0x1F) << 6 | (s[i + 1] & 0x3F); i += 2; }
        else if (i + 2 < len) { out[n] = (s[i] & 0x0F) << 12 | (s[i + 1] & 0x3F) << 6 | (s[i + 2] & 0x3F); i += 3; }
        else break;
    }
    *bytes = n * 2;
    return out;
}

int WeltanoTALRARIAGetStaffSeal(int sealType, const char *certEncode, int certLength, cloud_seal_t **seal)
{
    char dir[4096], path[8400];
    struct dirent **accounts, **files;
    *seal = NULL;
    if (!mounted) return fail(NOT_MOUNTED, "云设备未挂载");
    X509 *cert = stub_cert(certEncode, certLength);
    int n = stub_list(stub_data("cloud", dir, sizeof dir), &accounts);
    for (int i = 0; i < n && !*seal; i++) {
        snprintf(path, sizeof path, "%s/%s", dir, accounts[i]->d_name);
        X509 *own = stub_cert_in(path);
        if (cert && own && X509_cmp(cert, own) == 0) {
            snprintf(path, sizeof path, "%s/%s/%d", dir, accounts[i]->d_name, sealType);
            int m = stub_list(path, &files);
            if (m > 0) {
                *seal = calloc(1, sizeof **seal);
                (*seal)->count = m;
                (*seal)->streams = calloc(m, sizeof *(*seal)->streams);
                (*seal)->lengths = calloc(m, sizeof *(*seal)->lengths);
                for (int j = 0; j < m; j++) {
                    char file[8700];
                    int len = 0;
                    snprintf(file, sizeof file, "%s/%s", path, files[j]->d_name);
                    unsigned char *text = stub_read(file, &len);
                    (*seal)->streams[j] = utf16(text ? text : (unsigned char *)"", len, &(*seal)->lengths[j]);
                    free(text);
                }
            }
            if (m >= 0) stub_free_list(files, m);
        }
        X509_free(own);
    }
    if (n >= 0) stub_free_list(accounts, n);
    X509_free(cert);
    return *seal ? STUB_SUCCESS : fail(GETSEALINFO_EMPTY, "未查找到符合条件的印章");
}

int WeltanoTALRARIAGetSealCount(cloud_seal_t *seal) { return seal ? seal->count : 0; }

/* A copy of the index'th stream, freed with WeltanoTALRARIACloudKeyFreeMemory. */
int WeltanoTALRARIAGetSealStream(cloud_seal_t *seal, int index, unsigned short **stream, int *length)
{
    if (!seal || index < 0 || index >= seal->count) return fail(STUB_FAIL, "印章索引无效");
    *length = seal->lengths[index];
    *stream = malloc(*length + 2);
    memcpy(*stream, seal->streams[index], *length + 2);
    return STUB_SUCCESS;
}
