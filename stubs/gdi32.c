/*
 * Stand-in for Windows' gdi32.dll (the GDI renderer), used only off Windows, where Mono maps
 * "gdi32.dll" to this library through the <dllmap> in CF2KMapView.dll.config.
 * It holds only the functions that the map view control calls. It is a plain stand-in: it paints
 * nothing. It hands out handles for pens, brushes, fonts, regions and DCs, remembers what each
 * DC-wide setting was (selected objects, mix mode, text colour, background mode) so that the
 * control can save and restore them, reports a 96 DPI raster display, and answers success.
 */
#include <stdint.h>
#include <string.h>

typedef struct { int32_t x, y; } POINT;
typedef struct { uint32_t lbStyle; uint32_t lbColor; intptr_t lbHatch; } LOGBRUSH;

enum { KIND_NONE, KIND_PEN, KIND_BRUSH, KIND_FONT, KIND_REGION, KIND_BITMAP, KIND_COUNT };
enum { BS_SOLID = 0, BS_NULL = 1, BS_HATCHED = 2 };
enum { TECHNOLOGY = 2, LOGPIXELSX = 88, LOGPIXELSY = 90, DT_RASDISPLAY = 1 };
enum { R2_COPYPEN = 13, OPAQUE = 2, OBJ_PEN = 1, OBJ_BRUSH = 2, OBJ_FONT = 6 };

#define STOCK_BASE 0x1000
#define TABLE_SIZE 4096

/* Objects this library created, by handle: kind and, for brushes, the LOGBRUSH. */
static struct { intptr_t handle; int kind; LOGBRUSH brush; } objects[TABLE_SIZE];
static intptr_t nextHandle = 0x20000;
static intptr_t current[KIND_COUNT] = { 0, STOCK_BASE + 7, STOCK_BASE + 0, STOCK_BASE + 13, 0, 0 };
static int rop2 = R2_COPYPEN;
static int bkMode = OPAQUE;
static uint32_t textColor = 0;

static intptr_t NewObject(int kind, uint32_t style, uint32_t color)
{
    intptr_t h = nextHandle++;
    int i = (int)(h % TABLE_SIZE);
    objects[i].handle = h;
    objects[i].kind = kind;
    objects[i].brush.lbStyle = style;
    objects[i].brush.lbColor = color;
    objects[i].brush.lbHatch = 0;
    return h;
}

static int KindOf(intptr_t h)
{
    if (h >= STOCK_BASE && h < STOCK_BASE + 20) {
        int i = (int)(h - STOCK_BASE);
        return i <= 5 ? KIND_BRUSH : i <= 8 ? KIND_PEN : KIND_FONT;
    }
    int i = (int)(h % TABLE_SIZE);
    return objects[i].handle == h ? objects[i].kind : KIND_NONE;
}

intptr_t GetStockObject(int i) { return STOCK_BASE + i; }
intptr_t CreateSolidBrush(uint32_t color) { return NewObject(KIND_BRUSH, BS_SOLID, color); }
intptr_t CreateHatchBrush(int iHatch, uint32_t color) { return NewObject(KIND_BRUSH, BS_HATCHED, color); }
intptr_t ExtCreatePen(uint32_t style, uint32_t width, const LOGBRUSH *lb, uint32_t count, const uint32_t *pstyle)
{
    return NewObject(KIND_PEN, 0, lb->lbColor);
}
intptr_t CreateFont(int h, int w, int esc, int orient, int weight, uint32_t italic, uint32_t underline,
                    uint32_t strikeOut, uint32_t charSet, uint32_t outPrec, uint32_t clipPrec, uint32_t quality,
                    uint32_t pitch, const uint16_t *face)
{
    return NewObject(KIND_FONT, 0, 0);
}
intptr_t CreateRectRgn(int x1, int y1, int x2, int y2) { return NewObject(KIND_REGION, 0, 0); }
intptr_t CreateCompatibleDC(intptr_t hdc) { return nextHandle++; }

int DeleteObject(intptr_t h)
{
    int i = (int)(h % TABLE_SIZE);
    if (objects[i].handle == h) {
        objects[i].handle = 0;
    }
    return h != 0;
}
int DeleteDC(intptr_t hdc) { return hdc != 0; }

/* Selecting an object returns the one of the same kind that it replaces. */
intptr_t SelectObject(intptr_t hdc, intptr_t h)
{
    int kind = KindOf(h);
    if (kind == KIND_NONE) {
        kind = KIND_BITMAP;
    }
    intptr_t old = current[kind];
    current[kind] = h;
    return old;
}

intptr_t GetCurrentObject(intptr_t hdc, uint32_t type)
{
    return type == OBJ_PEN ? current[KIND_PEN] : type == OBJ_BRUSH ? current[KIND_BRUSH]
         : type == OBJ_FONT ? current[KIND_FONT] : 0;
}

int GetObject(intptr_t h, int c, LOGBRUSH *pv)
{
    memset(pv, 0, sizeof(*pv));
    int i = (int)(h % TABLE_SIZE);
    if (h == STOCK_BASE + 5) {
        pv->lbStyle = BS_NULL;
    } else if (objects[i].handle == h && objects[i].kind == KIND_BRUSH) {
        *pv = objects[i].brush;
    } else {
        return 0;
    }
    return (int)sizeof(LOGBRUSH);
}

int GetDeviceCaps(intptr_t hdc, int index)
{
    switch (index) {
    case TECHNOLOGY: return DT_RASDISPLAY;
    case LOGPIXELSX:
    case LOGPIXELSY: return 96;
    default: return 0;
    }
}

int GetROP2(intptr_t hdc) { return rop2; }
int SetROP2(intptr_t hdc, int mode) { int old = rop2; rop2 = mode; return old; }
int SetBkMode(intptr_t hdc, int mode) { int old = bkMode; bkMode = mode; return old; }
uint32_t SetTextColor(intptr_t hdc, uint32_t color) { uint32_t old = textColor; textColor = color; return old; }

/* No DC has a clip region, so GetClipRgn answers 0 and the combinations succeed as SIMPLEREGION. */
int GetClipRgn(intptr_t hdc, intptr_t hrgn) { return 0; }
int SelectClipRgn(intptr_t hdc, intptr_t hrgn) { return 2; }
int CombineRgn(intptr_t dst, intptr_t src1, intptr_t src2, int mode) { return 2; }

/* Drawing calls paint nothing and succeed. */
uint32_t SetPixel(intptr_t hdc, int x, int y, uint32_t color) { return color; }
int Polyline(intptr_t hdc, const POINT *apt, int cpt) { return 1; }
int PolyPolyline(intptr_t hdc, const POINT *apt, const uint32_t *asz, uint32_t csz) { return 1; }
int PolyPolygon(intptr_t hdc, const POINT *apt, const int32_t *asz, int csz) { return 1; }
int Ellipse(intptr_t hdc, int left, int top, int right, int bottom) { return 1; }
int TextOut(intptr_t hdc, int x, int y, const uint16_t *s, int c) { return 1; }
int BitBlt(intptr_t hdc, int x, int y, int cx, int cy, intptr_t src, int x1, int y1, uint32_t rop) { return 1; }
int StretchBlt(intptr_t hdc, int x, int y, int w, int h, intptr_t src, int xs, int ys, int ws, int hs, uint32_t rop)
{
    return 1;
}
