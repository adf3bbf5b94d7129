/*
 * Platform-invoke declarations for the gdi32.dll drawing calls used by the map view, together with
 * enums that hold the matching Windows SDK constants. The caller owns every font, pen, brush,
 * region and compatible DC these functions create, and must release them with DeleteObject or
 * DeleteDC. An object selected into a DC should be swapped back out with SelectObject before it is
 * deleted.
 */
using System;
using System.Runtime.InteropServices;

namespace FormatChecker
{
    // .NET Frameworkからは呼び出せない「gdi32.dll」の関数を定義
    static class GDI32
    {
        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdc, int x, int y, int cx, int cy, IntPtr hdcSrc, int x1, int y1, uint rop);

        [DllImport("gdi32.dll")]
        public static extern int CombineRgn(IntPtr hrgnDst, IntPtr hrgnSrc1, IntPtr hrgnSrc2, int iMode);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        /// <summary>
        /// Unicode marshalling passes the face name as UTF-16 to the wide version of CreateFont.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr CreateFont(int cHeight, int cWidth, int cEscapement, int cOrientation, int cWeight,
            uint bItalic, uint bUnderline, uint bStrikeOut, uint iCharSet, uint iOutPrecision, uint iClipPrecision,
            uint iQuality, uint iPitchAndFamily, string pszFaceName);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateHatchBrush(int iHatch, uint color);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateRectRgn(int x1, int y1, int x2, int y2);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateSolidBrush(uint color);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr ho);

        [DllImport("gdi32.dll")]
        public static extern bool Ellipse(IntPtr hdc, int left, int top, int right, int bottom);

        /// <summary>
        /// Two overloads: pass IntPtr.Zero with a style count of 0 for the built-in line styles, or
        /// pass a uint array of dash and gap lengths together with PS_USERSTYLE.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr ExtCreatePen(uint iPenStyle, uint cWidth, ref LOGBRUSH plbrush, uint cStyle, IntPtr pstyle);

        [DllImport("gdi32.dll")]
        public static extern IntPtr ExtCreatePen(uint iPenStyle, uint cWidth, ref LOGBRUSH plbrush, uint cStyle, uint[] pstyle);

        /// <summary>
        /// Returns 1 when the DC has a clip region (copied into hrgn), 0 when it has none.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int GetClipRgn(IntPtr hdc, IntPtr hrgn);

        [DllImport("gdi32.dll")]
        public static extern IntPtr GetCurrentObject(IntPtr hdc, DeviceContextObjectType type);

        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, int index);

        /// <summary>
        /// Reads a brush's LOGBRUSH; c has to be the marshalled size of LOGBRUSH.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int GetObject(IntPtr h, int c, out LOGBRUSH pv);

        [DllImport("gdi32.dll")]
        public static extern int GetROP2(IntPtr hdc);

        /// <summary>
        /// Stock objects belong to the system and are not deleted by the caller.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr GetStockObject(int i);

        /// <summary>
        /// apt holds all vertices back to back, asz holds the vertex count of each polygon, and csz
        /// is the number of polygons.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool PolyPolygon(IntPtr hdc, POINT[] apt, int[] asz, int csz);

        /// <summary>
        /// Same layout as PolyPolygon, but the counts are unsigned to match the native DWORD
        /// parameters.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool PolyPolyline(IntPtr hdc, POINT[] apt, uint[] asz, uint csz);

        [DllImport("gdi32.dll")]
        public static extern bool Polyline(IntPtr hdc, POINT[] apt, int cpt);

        [DllImport("gdi32.dll")]
        public static extern int SelectClipRgn(IntPtr hdc, IntPtr hrgn);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr h);

        [DllImport("gdi32.dll")]
        public static extern int SetBkMode(IntPtr hdc, int mode);

        [DllImport("gdi32.dll")]
        public static extern uint SetPixel(IntPtr hdc, int x, int y, uint color);

        [DllImport("gdi32.dll")]
        public static extern int SetROP2(IntPtr hdc, int rop2);

        [DllImport("gdi32.dll")]
        public static extern uint SetTextColor(IntPtr hdc, uint color);

        [DllImport("gdi32.dll")]
        public static extern bool StretchBlt(IntPtr hdcDest, int xDest, int yDest, int wDest, int hDest,
            IntPtr hdcSrc, int xSrc, int ySrc, int wSrc, int hSrc, uint rop);

        /// <summary>
        /// c is the character count of lpString; with Unicode marshalling this is the string's
        /// Length in UTF-16 units.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        public static extern bool TextOut(IntPtr hdc, int x, int y, string lpString, int c);
    }

    // GDI の定数（値は Windows SDK の定義どおり）

    internal enum StockObject
    {
        NULL_BRUSH = 5,
        BLACK_PEN = 7,
        NULL_PEN = 8,
        SYSTEM_FONT = 13,
    }

    internal enum BinaryRasterOperation
    {
        /// <summary>
        /// Mix modes for SetROP2: R2_COPYPEN draws the pen colour as it is, and R2_MASKPEN ANDs it
        /// with the existing pixels.
        /// </summary>
        R2_BLACK = 1,
        R2_MASKPEN = 9,
        R2_COPYPEN = 13,
        R2_WHITE = 16,
    }

    internal enum Charset : uint
    {
        DEFAULT_CHARSET = 1,
    }

    internal enum OutputPrecision : uint
    {
        OUT_DEFAULT_PRECIS = 0,
    }

    internal enum ClippingPrecision : uint
    {
        CLIP_DEFAULT_PRECIS = 0,
    }

    internal enum Quality : uint
    {
        PROOF_QUALITY = 2,
    }

    [Flags]
    internal enum PitchAndFamily : uint
    {
        VARIABLE_PITCH = 2,
        FF_MODERN = 0x30,
    }

    internal enum CombineMode
    {
        /// <summary>
        /// Modes for CombineRgn: the intersection or the union of the two source regions.
        /// </summary>
        RGN_AND = 1,
        RGN_OR = 2,
    }

    internal enum WindowMessage : uint
    {
        WM_PAINT = 0x000F,
        WM_KEYDOWN = 0x0100,
        WM_MOUSEWHEEL = 0x020A,
    }

    internal enum PM : uint
    {
        /// <summary>
        /// PM_NOREMOVE lets a queued message be inspected while leaving it in the queue.
        /// </summary>
        PM_NOREMOVE = 0x0000,
    }

    internal enum VirtualKeys : uint
    {
        VK_PRIOR = 0x21,
        VK_END = 0x23,
        VK_HOME = 0x24,
        VK_DOWN = 0x28,
    }

    [Flags]
    internal enum PenStyles : uint
    {
        /// <summary>
        /// PS_USERSTYLE requires the ExtCreatePen overload that takes a dash array.
        /// </summary>
        PS_USERSTYLE = 7,
        /// <summary>
        /// PS_ENDCAP_ROUND and PS_JOIN_ROUND are zero, so OR-ing them adds no bits; round caps and
        /// joins are already the default for geometric pens.
        /// </summary>
        PS_ENDCAP_ROUND = 0x00000000,
        PS_JOIN_ROUND = 0x00000000,
        PS_GEOMETRIC = 0x00010000,
    }

    internal enum BkMode
    {
        /// <summary>
        /// TRANSPARENT stops text output from filling the background behind the glyphs.
        /// </summary>
        TRANSPARENT = 1,
    }

    internal enum DeviceContextObjectType : uint
    {
        OBJ_BRUSH = 2,
    }
}
