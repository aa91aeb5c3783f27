/* Stand-in helpers shared by the native stand-ins: the state folder and UTF-16 strings. */
#ifndef PRINTHOST_H
#define PRINTHOST_H
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

typedef uint16_t wchar16;

/* $PRINTHOST_ROOT, else <temp>/printhost, joined with rel. */
static inline void host_path(char *out, size_t n, const char *rel)
{
    const char *root = getenv("PRINTHOST_ROOT");
    const char *tmp = getenv("TMPDIR");
    if (root && *root)
        snprintf(out, n, "%s/%s", root, rel);
    else
        snprintf(out, n, "%s/printhost/%s", (tmp && *tmp) ? tmp : "/tmp", rel);
}

static inline size_t w16len(const wchar16 *s)
{
    size_t n = 0;
    while (s && s[n]) n++;
    return n;
}

/* UTF-16 to a malloc'd UTF-8 string. */
static inline char *w16_to_utf8(const wchar16 *s)
{
    size_t n = w16len(s), o = 0;
    char *out = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) { c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00); }
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = 0xC0 | (c >> 6); out[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[o++] = 0xE0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
        else { out = realloc(out, n * 4 + 1); out[o++] = 0xF0 | (c >> 18); out[o++] = 0x80 | ((c >> 12) & 0x3F); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
    return out;
}

/* UTF-8 bytes to a malloc'd UTF-16 string; *len gets its length. */
static inline wchar16 *utf8_to_w16(const unsigned char *s, size_t n, size_t *len)
{
    wchar16 *out = malloc((n + 1) * sizeof(wchar16));
    size_t o = 0;
    for (size_t i = 0; i < n;) {
        uint32_t c = s[i];
        int extra = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (extra) c &= (0x3F >> extra);
        i++;
        for (int k = 0; k < extra && i < n; k++, i++) c = (c << 6) | (s[i] & 0x3F);
        if (c >= 0x10000) { c -= 0x10000; out[o++] = 0xD800 + (c >> 10); out[o++] = 0xDC00 + (c & 0x3FF); }
        else out[o++] = (wchar16)c;
    }
    out[o] = 0;
    if (len) *len = o;
    return out;
}

/* Whole file, malloc'd; NULL when it cannot be read. */
static inline unsigned char *read_all(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    unsigned char *buf = malloc(n + 1);
    *len = fread(buf, 1, n, f);
    buf[*len] = 0;
    fclose(f);
    return buf;
}
#endif
