/* Stand-in for winspool.drv: SetDefaultPrinter records the queue in $PRINTHOST_ROOT/default-printer. */
#include "printhost.h"
#include <sys/stat.h>

int SetDefaultPrinter(const char *name)
{
    char path[4096], rel[2048];
    struct stat st;
    if (!name || !*name) return 0;
    snprintf(rel, sizeof rel, "printers/%s", name);
    host_path(path, sizeof path, rel);
    if (stat(path, &st) != 0 || !S_ISDIR(st.st_mode)) return 0; /* no such printer */
    host_path(path, sizeof path, "default-printer");
    FILE *f = fopen(path, "w");
    if (!f) return 0;
    fputs(name, f);
    fclose(f);
    return 1;
}
