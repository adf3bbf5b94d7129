/*
 * Declares the shared enums and structs for a map drawing control: mouse event kinds, return
 * codes, rubber-band and snap modes, hatch, pen, zoom and text-anchor choices, and plain structs
 * whose field names and order follow the Win32 MSG, XFORM, LOGBRUSH and SIZE layouts. The
 * Stock*Info structs pair a GDI handle with the settings it was built from.
 */
using System;
using System.Windows.Forms;

namespace FormatChecker
{
    // マウスイベント種別
    internal enum MOUSEEVENT
    {
        /// <summary>
        /// Numbering starts at 1, so ButtonUp is 2, Move is 3 and 0 matches no member.
        /// </summary>
        ButtonDown = 1,
        ButtonUp,
        Move
    };
    // 戻り値用
    internal enum RETURNCODE
    {
        SUCCESS = 0,
        /// <summary>
        /// These codes are distinct nonzero values, so a caller can tell them apart from SUCCESS
        /// (0).
        /// </summary>
        BREAK_TIMER = 88888888,
        BREAK_PAINT = 99999999,
    }
    /// <summary>
    /// ラバーバンドの表示/消去/更新
    /// </summary>
    internal enum RUBBER_DRAW_MODE
    {
        /// <summary>
        /// Numbering starts at 11, so ERASE_ALL is 12 and UPDATE_ALL is 13.
        /// </summary>
        DRAW_ALL = 11,      // 全体を描画
        ERASE_ALL,          // 全体を消去
        UPDATE_ALL,         // 全体を更新
    }

    /// <summary>
    /// スナップのオプション
    /// </summary>
    internal enum SNAPOPTION
    {
        /// <summary>
        /// Numbering starts at 1: LINE is 2 and SURFACE is 3.
        /// </summary>
        POINT = 1,		// 点にスナップ
        LINE,			// 線にスナップ
        SURFACE			// 二次元図形にスナップ
    };
    public enum HATCHTYPE
    {
        水平 = 0,
        垂直 = 1,
        左上から右下45度 = 2,
        左下から右上45度 = 3,
        水平垂直の格子 = 4,
        斜め45度の格子状 = 5,
    }
    public enum RUBBERTYPE
    {
        Box = 1,
        Pick = 2,
    }
    public enum ZOOMMODE
    {
        Up = 1,
        Down = 2,
        All = 3,
    }
    public enum PENTYPE
    {
        実線 = 0,
        破線 = 1,
        点線 = 2,
        一点鎖線 = 3,
        二点鎖線 = 4,
        透明ペン = 5,
        /// <summary>
        /// The explicit value 9 leaves 6 to 8 unused, so casts from integers must use these exact
        /// numbers.
        /// </summary>
        一点鎖線_逆 = 9,
    }

    internal struct MSG
    {
        public IntPtr hwnd;
        public uint message;
        public UIntPtr wParam;
        public UIntPtr lParam;
        public uint time;
        public POINT pt;
    }

    /// <summary>
    /// （図面属性）図形要素の種別。
    /// </summary>
    public enum ITEMTYPE
    {
        /// <summary>
        /// Implicit numbering runs from 0, so GM_Text is 4.
        /// </summary>
        GM_Point,
        GM_Line,
        GM_Area,
        GM_Circle,
        GM_Text
    }

    internal struct XFORM
    {
        public float eM11;
        public float eM12;
        public float eM21;
        public float eM22;
        public float eDx;
        public float eDy;
    }

    internal struct LOGBRUSH
    {
        public uint lbStyle;
        public uint lbColor;
        public IntPtr lbHatch;
    }

    internal struct StockBrushInfo
    {
        public IntPtr hBrush;
        public uint tColor;
        public FILLTYPE iFillStyle;
        public HATCHTYPE iHatchStyle;
        public bool Transparent;
    }

    public enum TEXTBASE
    {
        /// <summary>
        /// The values form a 3×3 grid with the bottom row first: 1–3 bottom, 4–6 middle, 7–9 top,
        /// left to right.
        /// </summary>
        左下 = 1,
        中央下 = 2,
        右下 = 3,
        中央左 = 4,
        中央 = 5,
        中央右 = 6,
        左上 = 7,
        中央上 = 8,
        右上 = 9,
    }

    internal struct StockFontInfo
    {
        public IntPtr hFont;
        public int lfHeight;
        public int lfWidth;
        public int lfEscapement;
        public bool bBold;
        public bool bItalic;
        public bool bUnderline;
        public bool bStrikeOut;
        public string lfFaceName;
    }

    internal struct StockPenInfo
    {
        public IntPtr hPen;
        public PENTYPE lopnStyle;
        public int lopnWidth;
        public uint lopnColor;
    }

    internal struct SIZE
    {
        public int cx;
        public int cy;
    }
}
