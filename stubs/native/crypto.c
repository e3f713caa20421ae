/* Stand-in for WELTANO_CRYPTO.dll, the PKI library of the USB key: the devices are the folders
 * devices/<serial>, their keypairs devices/<serial>/keypairs/<label> holding cert.pem and key.pem.
 * SignHash signs with that private key through OpenSSL. */
#include "stub.h"
#include <openssl/evp.h>

typedef struct { int count; stub_dir_t **devices; } device_set_t;

void *WeltanoPKICryptoGetAllDevices(int type, int flag)
{
    char dir[4096];
    struct dirent **list;
    int n = stub_list(stub_data("devices", dir, sizeof dir), &list);
    if (n < 0) return NULL;
    device_set_t *set = calloc(1, sizeof *set);
    set->count = n;
    set->devices = calloc(n + 1, sizeof *set->devices);
    for (int i = 0; i < n; i++) set->devices[i] = stub_dir(dir, list[i]->d_name);
    stub_free_list(list, n);
    return set;
}

int WeltanoPKICryptoGetDeviceCount(device_set_t *set) { return set ? set->count : 0; }

void *WeltanoPKICryptoGetDevice(device_set_t *set, int index)
{
    if (!set || index < 0 || index >= set->count) return NULL;
    return stub_dir(set->devices[index]->dir, ".");
}

int WeltanoPKICryptoFreeDevice(stub_dir_t *device) { free(device); return STUB_SUCCESS; }

int WeltanoPKICryptoFreeDevices(device_set_t *set)
{
    for (int i = 0; i < set->count; i++) free(set->devices[i]);
    free(set->devices);
    free(set);
    return STUB_SUCCESS;
}

int WeltanoPKICryptoGetKeypairCount(stub_dir_t *device)
{
    char dir[4200];
    struct dirent **list;
    snprintf(dir, sizeof dir, "%s/keypairs", device->dir);
    int n = stub_list(dir, &list);
    if (n < 0) return 0;
    stub_free_list(list, n);
    return n;
}

void *WeltanoPKICryptoGetKeypair(stub_dir_t *device, int index)
{
    char dir[4200];
    struct dirent **list;
    snprintf(dir, sizeof dir, "%s/keypairs", device->dir);
    int n = stub_list(dir, &list);
    stub_dir_t *keypair = index >= 0 && index < n ? stub_dir(dir, list[index]->d_name) : NULL;
    if (n >= 0) stub_free_list(list, n);
    return keypair;
}

int WeltanoPKICryptoFreeKeypair(stub_dir_t *keypair) { free(keypair); return STUB_SUCCESS; }

/* A keypair holds one certificate, at index 0. */
int WeltanoPKICryptoGetCertificate(stub_dir_t *keypair, int index, X509 **cert)
{
    *cert = index == 0 ? stub_cert_in(keypair->dir) : NULL;
    return *cert ? STUB_SUCCESS : STUB_FAIL;
}

X509 *WeltanoPKICertNewCert(const void *data, int len) { return stub_cert(data, len); }

int WeltanoPKICertEqual(X509 *a, X509 *b) { return a && b && X509_cmp(a, b) == 0; }

int WeltanoPKICertFreeCert(X509 *cert) { X509_free(cert); return STUB_SUCCESS; }

/* The keypair, on any device, whose certificate is this one. */
void *WeltanoPKICertGetCertKeyPair(X509 *cert, int flag, int purpose, const char *pwd)
{
    device_set_t *set = WeltanoPKICryptoGetAllDevices(-1, 0);
    stub_dir_t *found = NULL;
    for (int i = 0; set && i < set->count && !found; i++) {
        int n = WeltanoPKICryptoGetKeypairCount(set->devices[i]);
        for (int j = 0; j < n && !found; j++) {
            stub_dir_t *keypair = WeltanoPKICryptoGetKeypair(set->devices[i], j);
            X509 *own = stub_cert_in(keypair->dir);
            if (WeltanoPKICertEqual(cert, own)) found = keypair;
            else free(keypair);
            X509_free(own);
        }
    }
    if (set) WeltanoPKICryptoFreeDevices(set);
    return found;
}

/* algo 4: RSA PKCS#1 v1.5 over the hash (its digest told by its length); algo 25: SM2. */
int WeltanoPKICryptoSignHash(stub_dir_t *keypair, int algo, const unsigned char *param,
                             const unsigned char *hash, int hashLen, unsigned char **sign, int *signLen)
{
    char path[4200];
    snprintf(path, sizeof path, "%s/key.pem", keypair->dir);
    FILE *f = fopen(path, "r");
    EVP_PKEY *key = f ? PEM_read_PrivateKey(f, NULL, NULL, NULL) : NULL;
    if (f) fclose(f);
    int ok = 0;
    size_t len = 0;
    EVP_PKEY_CTX *ctx = key ? EVP_PKEY_CTX_new(key, NULL) : NULL;
    if (ctx && EVP_PKEY_sign_init(ctx) > 0) {
        if (algo == 4 && EVP_PKEY_is_a(key, "RSA")) {
            const EVP_MD *md = hashLen == 20 ? EVP_sha1() : hashLen == 32 ? EVP_sha256()
                             : hashLen == 48 ? EVP_sha384() : hashLen == 64 ? EVP_sha512() : NULL;
            ok = EVP_PKEY_CTX_set_rsa_padding(ctx, RSA_PKCS1_PADDING) > 0
                 && (!md || EVP_PKEY_CTX_set_signature_md(ctx, md) > 0);
        } else {
            ok = algo == 25 && EVP_PKEY_is_a(key, "SM2");
        }
        ok = ok && EVP_PKEY_sign(ctx, NULL, &len, hash, hashLen) > 0;
        *sign = ok ? malloc(len) : NULL;
        ok = ok && EVP_PKEY_sign(ctx, *sign, &len, hash, hashLen) > 0;
        *signLen = (int)len;
        if (!ok) free(*sign);
    }
    EVP_PKEY_CTX_free(ctx);
    EVP_PKEY_free(key);
    return ok ? STUB_SUCCESS : STUB_FAIL;
}

void WeltanoPKICryptoFreeMemory(void *mem) { free(mem); }
