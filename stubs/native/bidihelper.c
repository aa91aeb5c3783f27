/* Stand-in for BidiHelper.dll: the device's answer to any bidi query is $PRINTHOST_ROOT/devices/<queue>.xml, or "". */
#include "printhost.h"

wchar16 *SendBidiQuery(const wchar16 *printerName, const wchar16 *bidiQuery)
{
    char path[4096], rel[2048];
    char *queue = w16_to_utf8(printerName);
    size_t n = 0, len = 0;
    snprintf(rel, sizeof rel, "devices/%s.xml", queue);
    free(queue);
    host_path(path, sizeof path, rel);
    unsigned char *text = read_all(path, &n);
    size_t bom = (text && n >= 3 && text[0] == 0xEF && text[1] == 0xBB && text[2] == 0xBF) ? 3 : 0;
    wchar16 *answer = text ? utf8_to_w16(text + bom, n - bom, &len) : calloc(1, sizeof(wchar16));
    free(text);
    return answer;
}
