/* Stand-in for setupapi.dll's SetupCopyOEMInf (UTF-16): copies the INF into the fake driver store as
   $PRINTHOST_ROOT/driverstore/oem<N>.inf, and the other files of its folder into driverstore/oem<N>/.
   An INF already in the store with the same content keeps its oem<N>. */
#include "printhost.h"
#include <dirent.h>
#include <libgen.h>
#include <sys/stat.h>

static int write_all(const char *path, const unsigned char *buf, size_t n)
{
    FILE *f = fopen(path, "wb");
    if (!f) return 0;
    size_t w = fwrite(buf, 1, n, f);
    fclose(f);
    return w == n;
}

int SetupCopyOEMInf(const wchar16 *source, const wchar16 *mediaLocation, int mediaType, int copyStyle,
                    wchar16 *destName, int destSize, int *requiredSize, wchar16 *destComponent)
{
    char *src = w16_to_utf8(source);
    size_t n = 0;
    unsigned char *inf = read_all(src, &n);
    if (!inf) { free(src); return 0; }

    char store[4096], path[8192];
    host_path(store, sizeof store, "driverstore");
    char hostRoot[4096];
    host_path(hostRoot, sizeof hostRoot, "");
    mkdir(hostRoot, 0755);
    mkdir(store, 0755);

    int num = 0;
    for (int i = 0;; i++) {
        snprintf(path, sizeof path, "%s/oem%d.inf", store, i);
        size_t m = 0;
        unsigned char *old = read_all(path, &m);
        if (!old) { num = i; break; }
        int same = (m == n && memcmp(old, inf, n) == 0);
        free(old);
        if (same) { num = i; break; }
    }
    snprintf(path, sizeof path, "%s/oem%d.inf", store, num);
    int ok = write_all(path, inf, n);
    free(inf);

    char folder[8192];
    snprintf(folder, sizeof folder, "%s/oem%d", store, num);
    mkdir(folder, 0755);
    char *srcCopy = strdup(src);
    char *dir = dirname(srcCopy);
    DIR *d = opendir(dir);
    struct dirent *e;
    while (ok && d && (e = readdir(d))) {
        char from[8192], to[8192];
        struct stat st;
        snprintf(from, sizeof from, "%s/%s", dir, e->d_name);
        if (stat(from, &st) != 0 || !S_ISREG(st.st_mode)) continue;
        size_t fn = 0;
        unsigned char *buf = read_all(from, &fn);
        snprintf(to, sizeof to, "%s/%s", folder, e->d_name);
        if (buf) { ok = write_all(to, buf, fn); free(buf); }
    }
    if (d) closedir(d);
    free(srcCopy);
    free(src);

    char name[64];
    snprintf(name, sizeof name, "oem%d.inf", num);
    if (requiredSize) *requiredSize = (int)strlen(name) + 1;
    if (destName && destSize > (int)strlen(name))
        for (size_t i = 0; i <= strlen(name); i++) destName[i] = (wchar16)name[i];
    return ok;
}
