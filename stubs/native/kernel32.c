/* Stand-in for the three kernel32.dll functions that load the cloud key library at run time, on
 * dlopen/dlsym/dlclose (Mono maps kernel32.dll here through Weltano.dll.config). A bare library
 * name is looked up beside this file first, as Windows looks beside the program. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

void *LoadLibrary(const char *name)
{
    Dl_info self;
    char path[4096];
    if (!strchr(name, '/') && dladdr((void *)LoadLibrary, &self) && strrchr(self.dli_fname, '/')) {
        snprintf(path, sizeof path, "%.*s/%s", (int)(strrchr(self.dli_fname, '/') - self.dli_fname), self.dli_fname, name);
        if (access(path, F_OK) == 0) return dlopen(path, RTLD_NOW);
    }
    return dlopen(name, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *name) { return dlsym(module, name); }

int FreeLibrary(void *module) { return dlclose(module) == 0; }
