/*
 * Stand-in for Windows' user32.dll (the window manager), used only off Windows, where Mono maps
 * "User32.DLL" to this library through the <dllmap> in CF2KMapView.dll.config.
 * It holds only the functions that the map view control calls. It is a plain stand-in: it keeps no
 * windows and paints nothing; it hands back device-context handles and success values so that the
 * control's drawing, zoom and pick code runs. Windows here have no parent, no siblings, no
 * pending messages and an empty rectangle.
 */
#include <stdint.h>
#include <string.h>

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t x, y; } POINT;
typedef struct {
    intptr_t hwnd;
    uint32_t message;
    uintptr_t wParam;
    uintptr_t lParam;
    uint32_t time;
    POINT pt;
} MSG;

/* A window's DC handle: any non-zero value names it. */
intptr_t GetDC(intptr_t hWnd) { return 0x10000 | (hWnd & 0xFFFF); }
int ReleaseDC(intptr_t hWnd, intptr_t hDC) { return 1; }
int FillRect(intptr_t hDC, const RECT *lprc, intptr_t hBrush) { return 1; }
int DestroyIcon(intptr_t hIcon) { return 1; }

int GetWindowRect(intptr_t hWnd, RECT *lpRect)
{
    memset(lpRect, 0, sizeof(*lpRect));
    return hWnd != 0;
}

intptr_t GetWindow(intptr_t hWnd, uint32_t uCmd) { return 0; }
intptr_t GetParent(intptr_t hWnd) { return 0; }
int32_t GetWindowLong(intptr_t hWnd, int nIndex) { return 0; }
int GetSystemMetrics(int nIndex) { return 0; }
int IsWindow(intptr_t hWnd) { return hWnd != 0; }
int IsWindowVisible(intptr_t hWnd) { return hWnd != 0; }
int IsIconic(intptr_t hWnd) { return 0; }

intptr_t SendMessage(intptr_t hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam) { return 0; }
intptr_t PostMessage(intptr_t hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam) { return 1; }

int PeekMessage(MSG *lpMsg, intptr_t hWnd, uint32_t wMsgFilterMin, uint32_t wMsgFilterMax, uint32_t wRemoveMsg)
{
    memset(lpMsg, 0, sizeof(*lpMsg));
    return 0;
}
