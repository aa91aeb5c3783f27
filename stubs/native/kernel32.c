/* Stand-in for kernel32's GetPrivateProfileString (UTF-16): INI rules, section and key ignore case,
   surrounding quotes stripped, ';' starts a comment line. Reads UTF-16 (with BOM) or UTF-8 files. */
#include "printhost.h"

static int eq_nocase(const wchar16 *a, size_t an, const wchar16 *b)
{
    size_t bn = w16len(b);
    if (an != bn) return 0;
    for (size_t i = 0; i < an; i++) {
        wchar16 x = a[i], y = b[i];
        if (x >= 'A' && x <= 'Z') x += 32;
        if (y >= 'A' && y <= 'Z') y += 32;
        if (x != y) return 0;
    }
    return 1;
}

static void trim(const wchar16 **s, size_t *n)
{
    while (*n && ((*s)[0] == ' ' || (*s)[0] == '\t')) { (*s)++; (*n)--; }
    while (*n && ((*s)[*n - 1] == ' ' || (*s)[*n - 1] == '\t' || (*s)[*n - 1] == '\r')) (*n)--;
}

static int copy_out(wchar16 *out, int size, const wchar16 *src, size_t n)
{
    if (size <= 0) return 0;
    if (n > (size_t)(size - 1)) n = size - 1;
    memcpy(out, src, n * sizeof(wchar16));
    out[n] = 0;
    return (int)n;
}

int GetPrivateProfileString(const wchar16 *section, const wchar16 *key, const wchar16 *def,
                            wchar16 *out, int size, const wchar16 *file)
{
    char *path = w16_to_utf8(file);
    size_t n = 0, len = 0;
    unsigned char *raw = read_all(path, &n);
    free(path);
    wchar16 *text;
    if (!raw) text = calloc(1, sizeof(wchar16));
    else if (n >= 2 && raw[0] == 0xFF && raw[1] == 0xFE) {
        len = (n - 2) / 2;
        text = malloc((len + 1) * sizeof(wchar16));
        for (size_t i = 0; i < len; i++) text[i] = raw[2 + 2 * i] | (raw[3 + 2 * i] << 8);
        text[len] = 0;
    } else {
        size_t bom = (n >= 3 && raw[0] == 0xEF && raw[1] == 0xBB && raw[2] == 0xBF) ? 3 : 0;
        text = utf8_to_w16(raw + bom, n - bom, &len);
    }
    free(raw);

    int in_section = 0, result = -1;
    for (size_t i = 0; i < len && result < 0;) {
        size_t end = i;
        while (end < len && text[end] != '\n') end++;
        const wchar16 *line = text + i;
        size_t ln = end - i;
        i = end + 1;
        trim(&line, &ln);
        if (ln == 0 || line[0] == ';') continue;
        if (line[0] == '[') {
            size_t close = 1;
            while (close < ln && line[close] != ']') close++;
            const wchar16 *name = line + 1;
            size_t nn = close - 1;
            trim(&name, &nn);
            in_section = eq_nocase(name, nn, section);
            continue;
        }
        if (!in_section) continue;
        size_t eq = 0;
        while (eq < ln && line[eq] != '=') eq++;
        if (eq == ln) continue;
        const wchar16 *k = line, *v = line + eq + 1;
        size_t kn = eq, vn = ln - eq - 1;
        trim(&k, &kn);
        trim(&v, &vn);
        if (!eq_nocase(k, kn, key)) continue;
        if (vn >= 2 && ((v[0] == '"' && v[vn - 1] == '"') || (v[0] == '\'' && v[vn - 1] == '\''))) { v++; vn -= 2; }
        result = copy_out(out, size, v, vn);
    }
    if (result < 0) result = copy_out(out, size, def ? def : text + len, w16len(def));
    free(text);
    return result;
}
