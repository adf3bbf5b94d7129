/*
 * Stand-in for the INI-file calls of Windows' kernel32.dll (GetPrivateProfileString and
 * WritePrivateProfileString), used only off Windows, where Mono maps "KERNEL32.DLL" to this
 * library through the <dllmap> in FormatChecker.exe.config.
 * It is a working replacement: it reads and writes the INI file for real. Strings arrive as UTF-16,
 * as CharSet.Unicode passes them; the file is kept in UTF-8. As Windows does, it finds sections and
 * keys without regard to (ASCII) case, trims blanks around keys and values, drops one pair of quotes
 * around a value, and on writing replaces the key in place, appends it to its section, or appends the
 * section; a null value deletes the key and a null key deletes the section.
 * Only the calls with both a section and a key are served; listing names (a null section or key)
 * returns an empty string.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <ctype.h>

typedef uint16_t WCHAR;

/* UTF-16 to a new UTF-8 string (NULL stays NULL). */
static char *ToUtf8(const WCHAR *s)
{
    if (!s) return NULL;
    size_t n = 0;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        }
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | (c >> 18); *p++ = 0x80 | ((c >> 12) & 0x3F); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

/* UTF-8 (len bytes) into a UTF-16 buffer of size units, null-terminated; returns units written. */
static uint32_t ToUtf16(const char *s, size_t len, WCHAR *buf, uint32_t size)
{
    uint32_t n = 0;
    if (size == 0) return 0;
    for (size_t i = 0; i < len;) {
        unsigned char b = (unsigned char)s[i];
        uint32_t c;
        int extra = b < 0x80 ? 0 : b < 0xE0 ? 1 : b < 0xF0 ? 2 : 3;
        c = extra == 0 ? b : extra == 1 ? (b & 0x1F) : extra == 2 ? (b & 0x0F) : (b & 0x07);
        for (int k = 1; k <= extra && i + k < len; k++) c = (c << 6) | ((unsigned char)s[i + k] & 0x3F);
        i += extra + 1;
        if (c >= 0x10000) {
            if (n + 2 >= size) break;
            c -= 0x10000;
            buf[n++] = 0xD800 + (c >> 10);
            buf[n++] = 0xDC00 + (c & 0x3FF);
        } else {
            if (n + 1 >= size) break;
            buf[n++] = (WCHAR)c;
        }
    }
    buf[n] = 0;
    return n;
}

static char *ReadAll(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long len = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = malloc(len + 1);
    size_t got = fread(text, 1, len, f);
    text[got] = 0;
    fclose(f);
    return text;
}

/* Bounds of s[from, to) without blanks at either end. */
static void Trim(const char *s, size_t *from, size_t *to)
{
    while (*from < *to && isspace((unsigned char)s[*from])) (*from)++;
    while (*to > *from && isspace((unsigned char)s[*to - 1])) (*to)--;
}

static int SameName(const char *s, size_t len, const char *name)
{
    size_t n = strlen(name);
    if (n != len) return 0;
    for (size_t i = 0; i < n; i++)
        if (tolower((unsigned char)s[i]) != tolower((unsigned char)name[i])) return 0;
    return 1;
}

/* One line of the file: [start, end) without the line break; kind 's' section, 'k' key, ' ' other. */
typedef struct { size_t start, end, next; char kind; size_t nameFrom, nameTo, valueFrom, valueTo; } Line;

static int NextLine(const char *text, size_t pos, Line *line)
{
    if (!text[pos]) return 0;
    size_t end = pos;
    while (text[end] && text[end] != '\n') end++;
    line->start = pos;
    line->next = text[end] ? end + 1 : end;
    line->end = (end > pos && text[end - 1] == '\r') ? end - 1 : end;
    size_t a = pos, b = line->end;
    Trim(text, &a, &b);
    line->kind = ' ';
    if (a < b && text[a] == '[') {
        const char *close = memchr(text + a, ']', b - a);
        if (close) {
            line->kind = 's';
            line->nameFrom = a + 1;
            line->nameTo = close - text;
            Trim(text, &line->nameFrom, &line->nameTo);
        }
    } else if (a < b && text[a] != ';') {
        const char *eq = memchr(text + a, '=', b - a);
        if (eq) {
            line->kind = 'k';
            line->nameFrom = a;
            line->nameTo = eq - text;
            Trim(text, &line->nameFrom, &line->nameTo);
            line->valueFrom = eq - text + 1;
            line->valueTo = b;
            Trim(text, &line->valueFrom, &line->valueTo);
        }
    }
    return 1;
}

uint32_t GetPrivateProfileString(const WCHAR *lpAppName, const WCHAR *lpKeyName, const WCHAR *lpDefault,
                                 WCHAR *lpReturnedString, uint32_t nSize, const WCHAR *lpFileName)
{
    char *section = ToUtf8(lpAppName), *key = ToUtf8(lpKeyName), *path = ToUtf8(lpFileName);
    char *text = path ? ReadAll(path) : NULL;
    uint32_t result = 0;
    int found = 0;
    if (text && section && key) {
        int inSection = 0;
        Line line;
        for (size_t pos = 0; !found && NextLine(text, pos, &line); pos = line.next) {
            if (line.kind == 's') {
                inSection = SameName(text + line.nameFrom, line.nameTo - line.nameFrom, section);
            } else if (line.kind == 'k' && inSection && SameName(text + line.nameFrom, line.nameTo - line.nameFrom, key)) {
                size_t a = line.valueFrom, b = line.valueTo;
                if (b - a >= 2 && (text[a] == '"' || text[a] == '\'') && text[b - 1] == text[a]) {
                    a++;
                    b--;
                }
                result = ToUtf16(text + a, b - a, lpReturnedString, nSize);
                found = 1;
            }
        }
    }
    if (!found) {
        char *def = ToUtf8(lpDefault);
        size_t a = 0, b = def ? strlen(def) : 0;
        Trim(def ? def : "", &a, &b);
        result = ToUtf16(def ? def + a : "", b - a, lpReturnedString, nSize);
        free(def);
    }
    free(section);
    free(key);
    free(path);
    free(text);
    return result;
}

int WritePrivateProfileString(const WCHAR *lpAppName, const WCHAR *lpKeyName, const WCHAR *lpString,
                              const WCHAR *lpFileName)
{
    char *section = ToUtf8(lpAppName), *key = ToUtf8(lpKeyName), *value = ToUtf8(lpString), *path = ToUtf8(lpFileName);
    int ok = 0;
    if (section && path) {
        char *text = ReadAll(path);
        if (!text) text = calloc(1, 1);
        size_t len = strlen(text);
        char *out = malloc(len + strlen(section) + (key ? strlen(key) : 0) + (value ? strlen(value) : 0) + 16);
        size_t n = 0;
        int inSection = 0, sawSection = 0, done = 0;
        Line line;
        for (size_t pos = 0; NextLine(text, pos, &line); pos = line.next) {
            int keep = 1;
            if (line.kind == 's') {
                if (inSection && !done && key && value) {
                    n += sprintf(out + n, "%s=%s\n", key, value);
                    done = 1;
                }
                inSection = SameName(text + line.nameFrom, line.nameTo - line.nameFrom, section);
                sawSection |= inSection;
                keep = !(inSection && !key);
            } else if (inSection) {
                keep = key != NULL;
                if (line.kind == 'k' && key && SameName(text + line.nameFrom, line.nameTo - line.nameFrom, key)) {
                    keep = 0;
                    if (value && !done) {
                        n += sprintf(out + n, "%s=%s\n", key, value);
                    }
                    done = 1;
                }
            }
            if (keep) {
                memcpy(out + n, text + line.start, line.end - line.start);
                n += line.end - line.start;
                out[n++] = '\n';
            }
        }
        if (key && value && !done) {
            if (!sawSection) n += sprintf(out + n, "[%s]\n", section);
            n += sprintf(out + n, "%s=%s\n", key, value);
        }
        FILE *f = fopen(path, "wb");
        if (f) {
            ok = fwrite(out, 1, n, f) == n;
            ok &= fclose(f) == 0;
        }
        free(out);
        free(text);
    }
    free(section);
    free(key);
    free(value);
    free(path);
    return ok;
}
