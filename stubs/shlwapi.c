/*
 * Stand-in for StrCmpLogicalW of Windows' shlwapi.dll, used only off Windows, where Mono maps
 * "shlwapi.dll" to this library through the <dllmap> in FormatChecker.exe.config.
 * It is a working replacement: it compares two UTF-16 strings as Explorer sorts names, with each
 * run of digits compared as a number ("2" before "10"; for equal values the shorter run, with fewer
 * leading zeros, first) and the other characters one by one ignoring (ASCII) case.
 * It returns -1, 0 or 1.
 */
#include <stdint.h>

typedef uint16_t WCHAR;

static int IsDigit(WCHAR c) { return c >= '0' && c <= '9'; }
static WCHAR Lower(WCHAR c) { return (c >= 'A' && c <= 'Z') ? c + ('a' - 'A') : c; }

int StrCmpLogicalW(const WCHAR *x, const WCHAR *y)
{
    if (!x || !y) return x == y ? 0 : (x ? 1 : -1);
    while (*x && *y) {
        if (IsDigit(*x) && IsDigit(*y)) {
            const WCHAR *xs = x, *ys = y;
            while (*xs == '0') xs++;
            while (*ys == '0') ys++;
            const WCHAR *xe = xs, *ye = ys;
            while (IsDigit(*xe)) xe++;
            while (IsDigit(*ye)) ye++;
            /* More significant digits is the larger number; the same count compares digit by digit. */
            if (xe - xs != ye - ys) return (xe - xs) < (ye - ys) ? -1 : 1;
            for (; xs < xe; xs++, ys++)
                if (*xs != *ys) return *xs < *ys ? -1 : 1;
            if (xe - x != ye - y) return (xe - x) < (ye - y) ? -1 : 1;
            x = xe;
            y = ye;
            continue;
        }
        WCHAR a = Lower(*x), b = Lower(*y);
        if (a != b) return a < b ? -1 : 1;
        x++;
        y++;
    }
    return *x ? 1 : (*y ? -1 : 0);
}
