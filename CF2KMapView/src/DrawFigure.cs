/*
 * Wraps Win32 GDI drawing (pens, brushes, fonts, clip regions and primitive shapes) behind named
 * resources kept in per-instance dictionaries. Create* methods build a GDI object once per name or
 * font key and store its handle; later Get* and Draw* calls look the handle up by name, select it
 * into the caller's device context, draw, then select the previous objects back. Unknown pen or
 * brush names fall back to a stock black pen or stock null brush instead of failing. Handles stay
 * owned by the instance until the Clear*Table methods or Dispose delete them. Static helpers
 * handle clip region setup, rectangle fills and a check for pending input messages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace FormatChecker
{
    /// <summary>
    /// 図形描画のユーティリティクラスです。
    /// </summary>
    internal class DrawFigure
        : IDisposable
    {
        #region キャッシュ機能

        /// <summary>
        /// 既定のペンです。
        /// </summary>
        private IntPtr m_hDefaultPen;

        /// <summary>
        /// 既定のブラシです。
        /// </summary>
        private IntPtr m_hDefaultBrush;

        /// <summary>
        /// ペン情報のテーブルです。
        /// </summary>
        private Dictionary<String, StockPenInfo> m_dictStockPenInfos
            = new Dictionary<string, StockPenInfo>();

        /// <summary>
        /// ブラシ情報のテーブルです。
        /// </summary>
        private Dictionary<String, StockBrushInfo> m_dictStockBrushInfos
            = new Dictionary<string, StockBrushInfo>();

        /// <summary>
        /// フォント情報のテーブルです。
        /// </summary>
        private Dictionary<String, StockFontInfo> m_dictStockFontInfos
            = new Dictionary<string, StockFontInfo>();

        /// <summary>
        /// ハイライト図形の線分色を取得または設定します。
        /// </summary>
        public static Color HighlightPenColor { get; set; }

        /// <summary>
        /// ハイライト図形の線分幅を取得または設定します。
        /// </summary>
        public static double HighlightPenWidth { get; set; }

        /// <summary>
        /// ハイライト図形の塗りつぶし色を取得または設定します。
        /// </summary>
        public static Color HighlightBrushColor { get; set; }
        #endregion

        #region インスタンス作成

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// <param name="iTechnology">デバイスの技術種別(TECHNOLOGY)</param>
        /// <param name="fDPI">dot per inch を取得または設定します。</param>
        public DrawFigure(int iTechnology, float fDPI)
        {
            // Stock objects are shared by the system and are never deleted, so ClearPenTable and
            // ClearBrushTable compare against these two handles and skip them.
            m_hDefaultPen = GDI32.GetStockObject((int)StockObject.BLACK_PEN);
            m_hDefaultBrush = GDI32.GetStockObject((int)StockObject.NULL_BRUSH);

            // Both values are stored before CreateSystemPenBrush runs, because CreatePen reads
            // them when it scales the dash patterns of patterned pens.
            m_iTechnology = iTechnology;
            m_fDPI = fDPI;

            // Registers the system default pen, the system default hollow brush and the rubber
            // pen, so these names resolve in every instance from construction on.
            DrawFigure.CreateSystemPenBrush(this);
        }
        /// <summary>
        /// Starts at -1 and is replaced by the constructor argument; CreatePen only compares it to
        /// 1, which enlarges dash patterns.
        /// </summary>
        private int m_iTechnology
            = -1;

        /// <summary>
        /// dot per inch を取得します。
        /// </summary>
        private float m_fDPI
            = float.NaN;

        #endregion

        #region IDisposable メンバ
        /// <summary>
        /// オブジェクト使用中に占有した全てのリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            //フォント解放
            ClearFontTable(IntPtr.Zero);
            //ペン解放
            ClearPenTable(IntPtr.Zero);
            //ブラシ解放
            ClearBrushTable(IntPtr.Zero);
        }
        #endregion

        #region システムペン

        /// <summary>
        /// システムペン・ブラシを作成します。
        /// </summary>
        public static void CreateSystemPenBrush(DrawFigure drawFigure)
        {
            //システム標準ペン
            Int32 iPenWidth = Math.Abs(ViewStyle.PEN_SYSTEM_DEFAULT_WIDTH);
            // Widths pass through Math.Abs, so a negative configured width still yields a positive
            // pen width. CreatePen ignores a name that already exists, so a second call on the
            // same instance adds nothing.
            drawFigure.CreatePen(
                ViewStyle.PEN_SYSTEM_DEFAULT,
                PENTYPE.実線,
                iPenWidth,
                ViewStyle.COLOR_SYSTEM_DEFAULT);

            //システム標準ブラシ
            drawFigure.CreateBrush(
                ViewStyle.BRUSH_SYSTEM_DEFAULT,
                FILLTYPE.中空,
                HATCHTYPE.水平,
                ViewStyle.COLOR_SYSTEM_DEFAULT);

            //システム消しゴム
            Int32 iPenRubberWidth = Math.Abs(ViewStyle.PEN_SYSTEM_RUBBER_WIDTH);
            // The rubber pen is an ordinary solid pen registered under its own name and colour;
            // nothing here changes the raster mode for it.
            drawFigure.CreatePen(
                ViewStyle.PEN_SYSTEM_RUBBER,
                PENTYPE.実線,
                iPenRubberWidth,
                ViewStyle.COLOR_SYSTEM_RUBBER);
        }

        #endregion

        #region ユーティリティ
        /// <summary>
        /// ラジアンを角度に変換します。
        /// </summary>
        /// <param name="rad">ラジアン</param>
        /// <returns>角度</returns>
        private static double RAD2DEG(double rad)
        {
            // Example: Math.PI / 2 gives 0.5 * 180 = 90.0 degrees.
            return (rad / Math.PI) * 180.0;
        }

        /// <summary>
        /// RGB 値から COLORREF 値を作成します。
        /// </summary>
        /// <param name="r">赤</param>
        /// <param name="g">緑</param>
        /// <param name="b">青</param>
        /// <returns>COLORREF 値</returns>
        private static uint RGB(uint r, uint g, uint b)
        {
            // Each channel is cut to its low byte, and red goes in the lowest byte, giving the
            // Win32 COLORREF layout 0x00BBGGRR; for example (255, 128, 0) gives 0x000080FF.
            return ((uint)(byte)r) | (((uint)(byte)g) << 8) | (((uint)(byte)b) << 16);
        }
        #endregion

        #region 描画メソッド

        /// <summary>
        /// デバイスコンテキストに円を描画します。
        /// </summary>
        /// <param name="hDC"></param>
        /// <param name="penName">ペン名</param>
        /// <param name="brushName">ブラシ名</param>
        /// <param name="centerX"></param>
        /// <param name="centerY"></param>
        /// <param name="radius"></param>
        public void DrawCircle(
            IntPtr hDC,
            string penName,
            string brushName,
            Int32 centerX,
            Int32 centerY,
            Int32 radius)
        {
            uint lPenColor;
            Int32 lPenWidth;
            PENTYPE eLineStyle;
            // An unregistered pen name yields the stock black pen with colour 0, so drawing still
            // happens.
            var hPen = GetPen(penName, out lPenColor, out lPenWidth, out eLineStyle);

            bool bTransparent;
            LOGBRUSH ptLogBrush;
            // GetBrush also fills ptLogBrush from the GDI object, and the branch below reads its
            // style to detect a hollow brush.
            var hBrush = GetBrush(brushName, out bTransparent, out ptLogBrush);

            IntPtr hOldPen = IntPtr.Zero, hOldBrush = IntPtr.Zero;


            // GDI's Ellipse leaves out the right and bottom edges of its bounding box, so one is
            // added there. Example: centre (10, 10) with radius 3 gives the box (7, 7)-(14, 14), a
            // circle 7 pixels across.
            var x = centerX - radius;
            var y = centerY - radius;
            var x2 = centerX + radius + 1;
            var y2 = centerY + radius + 1;
            //塗りつぶし（中）
            if ((ptLogBrush.lbStyle != 1) && bTransparent)
            {
                // Semi-transparent path, taken for brushes created with alpha 128 that are not
                // hollow (LOGBRUSH style 1 is BS_HOLLOW in Win32). The fill is drawn first with no
                // outline, using the mask raster mode.
                hOldPen = GDI32.SelectObject(hDC, GDI32.GetStockObject((int)StockObject.NULL_PEN));
                hOldBrush = GDI32.SelectObject(hDC, hBrush);
                Int32 iROP2 = GDI32.GetROP2(hDC);
                // R2_MASKPEN ANDs the brush colour with what is already on the device, so the fill
                // darkens the content beneath it instead of covering it.
                GDI32.SetROP2(hDC, (int)BinaryRasterOperation.R2_MASKPEN);

                GDI32.Ellipse(hDC, x, y, x2, y2);
                // The raster mode is put back before the outline pass so the border draws in the
                // DC's normal mode.
                GDI32.SetROP2(hDC, iROP2);

                //塗りつぶし（枠）
                GDI32.SelectObject(hDC, hPen);
                // Second pass with the real pen and the null brush draws only the border over the
                // masked fill.
                GDI32.SelectObject(hDC, GDI32.GetStockObject((int)StockObject.NULL_BRUSH));
                GDI32.Ellipse(hDC, x, y, x2, y2);
            }
            else
            {
                // Opaque path: the pen and brush are both selected, and one Ellipse call draws
                // outline and fill together.
                hOldPen = GDI32.SelectObject(hDC, hPen);
                hOldBrush = GDI32.SelectObject(hDC, hBrush);

                GDI32.Ellipse(hDC, x, y, x2, y2);
            }

            // Putting back the pen and brush that were selected before means the cached handles
            // are never left selected, which lets ClearPenTable and ClearBrushTable delete them.
            GDI32.SelectObject(hDC, hOldPen);
            GDI32.SelectObject(hDC, hOldBrush);
        }

        /// <summary>
        /// デバイスコンテキストに点を描画します。
        /// </summary>
        /// <param name="hDC">DC</param>
        /// <param name="penName">ペン名</param>
        /// <param name="iX1">座標X</param>
        /// <param name="iY1">座標Y</param>
        public void DrawPoint(
            IntPtr hDC,
            string penName,
            Int32 iX1,
            Int32 iY1)
        {
            uint lPenColor;
            Int32 lPenWidth;
            PENTYPE eLineStyle;
            GetPen(penName, out lPenColor, out lPenWidth, out eLineStyle);

            // Only the pen's stored colour is used; width and style have no effect on a point, and
            // an unknown pen name draws colour 0.
            GDI32.SetPixel(hDC, iX1, iY1, lPenColor);

            return;
        }

        /// <summary>
        /// デバイスコンテキストに2点を結ぶ線を描画します。
        /// </summary>
        /// <param name="hDC"></param>
        /// <param name="penName">ペン名</param>
        /// <param name="ppt1"></param>
        /// <param name="ppt2"></param>
        public void DrawLine(
            IntPtr hDC,
            string penName,
            POINT ppt1,
            POINT ppt2)
        {
            // Wraps the two endpoints in an array and reuses the polyline overload, so the null
            // check, duplicate-point handling and transparent-pen skip apply here too.
            POINT[] ppiXY = {
                ppt1,
                ppt2,
            };

            DrawLine(hDC, penName, ppiXY);
        }

        /// <summary>
        /// デバイスコンテキストに折れ線を描画します。
        /// </summary>
        /// <param name="hDC">デバイスコンテキスト</param>
        /// <param name="penName">ペン名</param>
        /// <param name="ppiXY">描画位置の座標列</param>
        public void DrawLine(
            IntPtr hDC,
            string penName,
            POINT[] ppiXY)
        {
            // A null array throws, but an empty one is quietly ignored on the next line.
            if (ppiXY == null) { throw new ArgumentNullException("ppiXY"); }

            //引数の検査
            if (ppiXY.Length == 0) { return; }

            uint lPenColor;
            Int32 lPenWidth;
            PENTYPE eLineStyle;
            var hPen = GetPen(penName, out lPenColor, out lPenWidth, out eLineStyle);

            // A pen registered as a transparent pen draws nothing here, not even a single pixel.
            if (eLineStyle == PENTYPE.透明ペン) { return; }

            //座標列から同一座標の点の排除
            Int32[] iCounts = { ppiXY.Length };
            // The length array holds one entry, the full point count, because the whole input is
            // treated as a single run.
            POINT[] ppiXY_COPY = ViewMath.RemoveSamePoints(ppiXY, ref iCounts);
            // When only one distinct point is left, Polyline would draw nothing, so that point is
            // set as a pixel in the pen colour instead.
            if (ppiXY_COPY.Length == 1)
            {
                GDI32.SetPixel(
                    hDC,
                    ppiXY_COPY[0].X,
                    ppiXY_COPY[0].Y,
                    lPenColor);

                return;
            }

            //GDI呼出し
            IntPtr hOldPen = GDI32.SelectObject(hDC, hPen);

            // The pen is selected only around this call and put back right after, so the caller's
            // DC selection is unchanged.
            GDI32.Polyline(
                hDC,
                ppiXY_COPY,
                ppiXY_COPY.Length);
            //選択ペンを破棄
            GDI32.SelectObject(hDC, hOldPen);
        }

        /// <summary>
        /// デバイスコンテキストに複数の折れ線グラフを一括描画します。
        /// </summary>
        /// <param name="hDC">デバイスコンテキスト</param>
        /// <param name="penName">ペン名</param>
        /// <param name="piCounts">座標列の要素数の配列</param>
        /// <param name="ppiXY">座標列の配列</param>
        public void DrawPolyPolyline(
            IntPtr hDC,
            string penName,
            Int32[] piCounts,
            POINT[] ppiXY)
        {
            //引数の検査
            if (piCounts.Length == 0) { return; }
            // Input with at most one point returns without drawing, unlike DrawLine, which still
            // plots a lone pixel.
            if (ppiXY.Length <= 1) { return; }

            uint lPenColor;
            Int32 lPenWidth;
            PENTYPE eLineStyle;
            var hPen = GetPen(penName, out lPenColor, out lPenWidth, out eLineStyle);

            // The transparent-pen check comes before any selection, so nothing needs restoring on
            // this early return.
            if (eLineStyle == PENTYPE.透明ペン) { return; }

            //GDI呼出し
            IntPtr hOldPen = GDI32.SelectObject(hDC, hPen);

            //座標列から同一座標の点の排除
            POINT[] ppiXY_COPY = ViewMath.RemoveSamePoints(ppiXY, ref piCounts);
            // The pen is already selected at this point, so the single-pixel shortcut must restore
            // the old pen itself before returning.
            if (ppiXY_COPY.Length == 1)
            {
                GDI32.SetPixel(
                    hDC,
                    ppiXY_COPY[0].X,
                    ppiXY_COPY[0].Y,
                    lPenColor);

                // Same restore as at the end of the method; without it, a cached pen would stay
                // selected in the caller's DC.
                GDI32.SelectObject(hDC, hOldPen);
                return;
            }

            // uint 配列に変換
            var puiCounts = piCounts.Select(n => (uint)n).ToArray();

            // PolyPolyline takes unsigned counts, so the counts (possibly replaced through the ref
            // parameter) are first copied into a uint array. The run count passed is the length of
            // that array.
            GDI32.PolyPolyline(
                hDC,
                ppiXY_COPY,
                puiCounts,
                (uint)piCounts.Length);

            //選択ペンを破棄
            GDI32.SelectObject(hDC, hOldPen);

            return;
        }

        /// <summary>
        /// デバイスコンテキストに多角形を描画します。
        /// </summary>
        /// <param name="hDC">デバイスコンテキスト</param>
        /// <param name="penName">ペン名</param>
        /// <param name="brushName">ブラシ名</param>
        /// <param name="pnVertex">頂点数の配列</param>
        /// <param name="piPoints">座標列の配列</param>
        public void DrawPolygon(
            IntPtr hDC,
            string penName,
            string brushName,
            Int32[] pnVertex,
            POINT[] piPoints)
        {
            //引数の検査
            if (pnVertex == null) { throw new ArgumentNullException("pnVertex"); }
            // Both arrays are required. Empty vertex counts return before any GDI call, and no pen
            // or brush is selected.
            if (piPoints == null) { throw new ArgumentNullException("piPoints"); }
            if (pnVertex.Length == 0) { return; }

            uint lPenColor;
            Int32 lPenWidth;
            PENTYPE eLineStyle;
            var hPen = GetPen(penName, out lPenColor, out lPenWidth, out eLineStyle);

            //座標列から同一座標の点の排除
            POINT[] ppiXY_COPY = ViewMath.RemoveSamePoints(piPoints, ref pnVertex);
            // A polygon that collapses to one point is drawn as a single pixel, and the method
            // returns before the brush is looked up.
            if (ppiXY_COPY.Length == 1)
            {
                GDI32.SetPixel(
                    hDC,
                    ppiXY_COPY[0].X,
                    ppiXY_COPY[0].Y,
                    lPenColor);

                return;
            }

            bool bTransparent;
            LOGBRUSH ptLogBrush;
            // Unlike the line methods, a transparent pen style is not skipped here; the pen's
            // handle is selected as is.
            var hBrush = GetBrush(brushName, out bTransparent, out ptLogBrush);

            IntPtr hOldPen = IntPtr.Zero, hOldBrush = IntPtr.Zero;

            // The raster mode is read once before either branch, and only the semi-transparent
            // branch changes and then restores it.
            Int32 tROP2 = GDI32.GetROP2(hDC);

            //中空ブラシでなく、かつ「半透明ブラシ」の場合
            if (((ptLogBrush.lbStyle != 1) && bTransparent))
            {
                //塗りつぶし（中）
                hOldPen = GDI32.SelectObject(hDC, GDI32.GetStockObject((int)StockObject.NULL_PEN));
                hOldBrush = GDI32.SelectObject(hDC, hBrush);

                // The interior is drawn with no pen and the mask raster mode, so the brush colour
                // is ANDed with the existing pixels, as in DrawCircle.
                GDI32.SetROP2(hDC, (int)BinaryRasterOperation.R2_MASKPEN);

                GDI32.PolyPolygon(
                    hDC,
                    ppiXY_COPY,
                    pnVertex,
                    pnVertex.Length);

                // The mode is restored before the outline pass, so the border is drawn with the
                // DC's original raster mode.
                GDI32.SetROP2(hDC, tROP2);

                //塗りつぶし（枠）
                GDI32.SelectObject(hDC, hPen);
                // The null brush makes the second PolyPolygon draw only outlines on top of the
                // masked fill.
                GDI32.SelectObject(hDC, GDI32.GetStockObject((int)StockObject.NULL_BRUSH));
                GDI32.PolyPolygon(
                    hDC,
                    ppiXY_COPY,
                    pnVertex,
                    pnVertex.Length);
            }
            else
            {
                // Opaque or hollow brush: one PolyPolygon call with both objects selected draws
                // outline and fill together.
                hOldPen = GDI32.SelectObject(hDC, hPen);
                hOldBrush = GDI32.SelectObject(hDC, hBrush);

                GDI32.PolyPolygon(
                    hDC,
                    ppiXY_COPY,
                    pnVertex,
                    pnVertex.Length);
            }

            //選択ペンを破棄
            GDI32.SelectObject(hDC, hOldPen);
            //選択ブラシを破棄
            GDI32.SelectObject(hDC, hOldBrush);
        }

        /// <summary>
        /// Returns true only if no UTF-16 unit outside a surrogate pair is half-width. An empty
        /// string has nothing to reject, so it also returns true.
        /// </summary>
        private static Boolean IsFullWidth(String tstring)
        {
            if (tstring == null) { throw new ArgumentNullException("tstring"); }

            for (Int32 i = 0; i < tstring.Length; i++)
            {
                // A surrogate pair is skipped as a whole and never counts as half-width; the bound
                // check keeps IsSurrogatePair from reading past the last character.
                if (i < (tstring.Length - 1) && Char.IsSurrogatePair(tstring, i))
                {
                    // サロゲートペアは1つ飛ばしで i++ を行っています
                    i++; // サロゲートペアはスキップ
                }
                else if (DrawFigure.IsHalfWidth(tstring[i]))
                {
                    // One half-width character is enough to make the whole string count as not
                    // full-width.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Classifies one UTF-16 unit by code point range; anything outside the three ranges below
        /// counts as full-width, including control characters below 0x20.
        /// </summary>
        private static Boolean IsHalfWidth(Char c)
        {
            // 0020    SPACE    (half-width space)
            // 0020~007E    LATIN CAPITAL LETTER A 等    (半角アルファベットなど)
            // FF61~FFDC    HALFWIDTH IDEOGRAPHIC FULL STOP 等 (半角カタカナ・半角ハングルなど)
            // FFE8~FFEE    HALFWIDTH FORMS LIGHT VERTICAL 等 (BOX DRAWING LIGHT VERTICAL など)
            Int32 Code = c;
            // Printable ASCII from space through tilde.
            if (Code >= 0x20 && Code <= 0x7E)    // Ascii
            {
                return true;
            }
            // The halfwidth part of the Halfwidth and Fullwidth Forms block (halfwidth katakana
            // and hangul).
            if (Code >= 0xFF61 && Code <= 0xFFDC)
            {
                return true;
            }
            // Halfwidth symbol forms at the end of the same block.
            if (Code >= 0xFFE8 && Code <= 0xFFEE)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts display cells: each text element counts 1, plus 1 more if it is made of several
        /// UTF-16 units or is full-width. Example: "aあ" gives 1 + 2 = 3, and a surrogate-pair emoji
        /// gives 2. DrawFont uses the result to work out character-cell widths.
        /// </summary>
        public static Int32 GetDBCSLength(String szString)
        {
            //ret = 出力バイト（全角２バイトカウント）
            Int32 ret = 0;
            // Text elements keep surrogate pairs and combining sequences together, so each is
            // counted as one unit instead of per char.
            System.Globalization.TextElementEnumerator f = System.Globalization.StringInfo.GetTextElementEnumerator(szString);
            while (f.MoveNext())
            {
                ret++;
                var tchar = f.GetTextElement();
                // Any element longer than one char is counted as two cells, whether or not it is a
                // wide character.
                if (tchar.Length > 1) // C ALT+0178 la also half length
                    ret++;
                else if (IsFullWidth(tchar))
                    ret++;
            }
            // An empty string returns 0.
            return ret;
        }

        /// <summary>
        /// デバイスコンテキストに文字列を出力します。
        /// </summary>
        /// <param name="hDC">デバイスコンテキスト</param>
        /// <param name="penName">ペン名</param>
        /// <param name="pszText">文字列</param>
        /// <param name="ppiTextRect">描画エリアの座標列（必ず軸にあったものにすること）</param>
        /// <param name="lfFaceName">フォント名</param>
        /// <param name="textHeight">文字の大きさ</param>
        /// <param name="textAngle">文字の回転の角度（左下底点）</param>
        /// <param name="textBase">文字のベース位置</param>
        /// <param name="bBold">フォント＞太さ</param>
        /// <param name="bItalic">フォント＞斜体</param>
        /// <param name="bUnderline">フォント＞下線</param>
        /// <param name="bStrikeOut">フォント＞取り消し線</param>
        public void DrawFont(
            IntPtr hDC,
            string penName,
            String pszText,
            POINT[] ppiTextRect,
            String lfFaceName,
            Int32 textHeight,
            Double textAngle,
            TEXTBASE textBase,
            Boolean bBold,
            Boolean bItalic,
            Boolean bUnderline,
            Boolean bStrikeOut)
        {
            // A null rectangle or an empty face name throws, while empty text just returns. A
            // height of 0 is raised to 1 so that CreateFont gets a non-zero height.
            if (ppiTextRect == null) { throw new ArgumentNullException("ppiTextRect"); }
            if (String.IsNullOrEmpty(lfFaceName)) { throw new ArgumentNullException("lfFaceName"); }
            if (String.IsNullOrEmpty(pszText)) { return; }
            if (textHeight < 0) { throw new ArgumentOutOfRangeException("textHeight は 0 以上で無ければなりません。"); }
            if (textHeight == 0) { textHeight = 1; }

            // PENを選択
            IntPtr hPen = GetPen(penName, out uint lPenColor, out Int32 lPenWidth, out PENTYPE eLineStyle);
            // The pen is selected here only so that both exit paths can restore the previous pen;
            // text colour comes from the pen's stored colour.
            IntPtr hOldPen = GDI32.SelectObject(hDC, hPen);

            Int32 tROP2 = GDI32.GetROP2(hDC);
            // Under any raster mode other than copy, black or white, no text is drawn; the text
            // rectangle is drawn as a four-vertex polygon with the system default brush instead.
            if (tROP2 != (Int32)BinaryRasterOperation.R2_COPYPEN &&
                tROP2 != (Int32)BinaryRasterOperation.R2_BLACK &&
                tROP2 != (Int32)BinaryRasterOperation.R2_WHITE)
            {
                // The current brush is read without selecting anything, so it can be put back
                // after DrawPolygon has selected the system brush.
                IntPtr hOldBrush = GDI32.GetCurrentObject(hDC, DeviceContextObjectType.OBJ_BRUSH);

                Int32[] ppiVertex = { 4 };
                // The vertex count of 4 means ppiTextRect must hold at least four corners here;
                // DrawPolygon does its own duplicate-point removal and restores its own
                // selections.
                DrawPolygon(hDC, penName, ViewStyle.BRUSH_SYSTEM_DEFAULT, ppiVertex, ppiTextRect);

                GDI32.SelectObject(hDC, hOldPen);
                GDI32.SelectObject(hDC, hOldBrush);

                return;
            }

            // 文字色を変更
            uint tOldTextColor = GDI32.SetTextColor(hDC, lPenColor);

            // 改行文字で分割
            var tstrs = pszText.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            // フォントを作成
            Int32 lOrientation = (Int32)(DrawFigure.RAD2DEG(textAngle) * 10);

            // The angle is passed as escapement in tenths of a degree, for example π/2 radians
            // gives 90 * 10 = 900. The handle comes from the font cache and is not deleted here;
            // ClearFontTable releases it.
            IntPtr hFont = this.CreateFont(
                lfFaceName,
                textHeight,
                0,
                lOrientation,
                bBold,
                bItalic,
                bUnderline,
                bStrikeOut);

            // フォントを選択
            IntPtr hOldFont = GDI32.SelectObject(hDC, hFont);
            // 透過モードを変更
            Int32 oldBkMode = GDI32.SetBkMode(hDC, (int)BkMode.TRANSPARENT);

            // 初期描画位置を求める
            Int32 x = ppiTextRect[1].X;
            // The first line starts at corner [1]. Each later line starts at [1] moved toward [0]
            // by one line step, and characters advance along [0] to [3].
            Int32 y = ppiTextRect[1].Y;
            Int32[] tstrLens = new Int32[tstrs.Length];
            for (Int32 i = 0; i < tstrs.Length; i++)
            {
                // The widths count display cells (wide characters count 2), so alignment below
                // works in cells rather than chars.
                tstrLens[i] = DrawFigure.GetDBCSLength(tstrs[i]);
            }

            // Split always returns at least one element for non-empty text, so Max never sees an
            // empty array.
            Int32 max = tstrLens.Max();

            // The [1]→[0] edge is divided evenly among the lines. Example: [1]=(10,50),
            // [0]=(10,10) and two lines give a line step of (0, -20).
            Double lineStepX = (ppiTextRect[0].X - ppiTextRect[1].X) / (Double)tstrs.Length;
            Double lineStepY = (ppiTextRect[0].Y - ppiTextRect[1].Y) / (Double)tstrs.Length;
            // The [0]→[3] edge is divided by the widest line's cell count. Example: [0]=(10,10),
            // [3]=(70,10) with a widest line of 3 cells gives (20, 0) per cell.
            Double cellStepX = (ppiTextRect[3].X - ppiTextRect[0].X) / (Double)max;
            Double cellStepY = (ppiTextRect[3].Y - ppiTextRect[0].Y) / (Double)max;

            for (Int32 i = 0; i < tstrs.Length; i++)
            {
                Int32 REF_X, REF_Y;

                REF_X = x;
                REF_Y = y;

                // 最長の行より短い行は文字のベース位置に合わせてずらす
                if (max > tstrLens[i])
                {
                    Int32 leftDiff = max - tstrLens[i];
                    // A line shorter than the widest one is shifted along the cell direction: not
                    // at all for bottom-left, half the gap for the centre bases, the whole gap for
                    // the right bases. Other bases are not shifted.
                    switch (textBase)
                    {
                        case TEXTBASE.左下:
                            {
                                // リセット不要
                            }
                            break;

                        case TEXTBASE.中央下:
                        case TEXTBASE.中央:
                        case TEXTBASE.中央上:
                            {
                                REF_X += ViewMath.Floor(cellStepX * leftDiff * 0.5);
                                REF_Y += ViewMath.Floor(cellStepY * leftDiff * 0.5);
                            }
                            break;

                        case TEXTBASE.右下:
                        case TEXTBASE.中央右:
                        case TEXTBASE.右上:
                            {
                                // With the same numbers the right-aligned shift is 20 * 2 = 40
                                // pixels, so the line ends where the widest line ends.
                                REF_X += ViewMath.Floor(cellStepX * leftDiff);
                                REF_Y += ViewMath.Floor(cellStepY * leftDiff);
                            }
                            break;

                        default:
                            {
                                // 無視
                            }
                            break;
                    }
                }

                String str = tstrs[i];
                // TextOut gets the UTF-16 length, not the cell count used for layout.
                GDI32.TextOut(hDC, REF_X, REF_Y, str, str.Length);

                // Only the line start advances each iteration; per-line alignment shifts are
                // applied to copies, so they do not pile up.
                x = ViewMath.Floor(x + lineStepX);
                y = ViewMath.Floor(y + lineStepY);
            }

            // 透過モードをもとに戻す
            GDI32.SetBkMode(hDC, oldBkMode);

            // PENを破棄
            GDI32.SelectObject(hDC, hOldPen);
            // 文字表示用フォントを破棄
            GDI32.SelectObject(hDC, hOldFont);
            // 文字色を元に戻す
            GDI32.SetTextColor(hDC, tOldTextColor);
        }

        #endregion

        #region リソース作成

        /// <summary>
        /// ペン・オブジェクトを作成します。
        /// </summary>
        /// <param name="penName">ペン名</param>
        /// <param name="penType">ペン・スタイル</param>
        /// <param name="penWidth">ペンの幅</param>
        /// <param name="penColor">ペン・カラー</param>
        public void CreatePen(string penName, PENTYPE penType, Int32 penWidth, Color penColor)
        {
            // The name is checked before the cache lookup, so a null or empty name throws even if
            // a pen could otherwise be reused.
            if (String.IsNullOrEmpty(penName)) { throw new ArgumentNullException("penName"); }

            uint tcolor = RGB(penColor.R, penColor.G, penColor.B);

            // Widths above 1000 are cut to 1000 before anything else. Negative widths are not
            // changed here.
            if (penWidth > 1000)
                penWidth = 1000;

            // ペン情報テーブルを検索
            StockPenInfo tstockPenInfo;
            // The first registration of a name wins; later calls with the same name return early
            // and their style, width and colour are ignored.
            if (m_dictStockPenInfos.TryGetValue(penName, out tstockPenInfo))
            {
                return;
            }

            LOGBRUSH ptLogBrush;
            ptLogBrush.lbStyle = 0;
            ptLogBrush.lbColor = tcolor;
            ptLogBrush.lbHatch = IntPtr.Zero;

            uint[] ppiStyle = new UInt32[0];
            Int32 plUserStyles = 0;

            // Dash and gap lengths before resolution scaling. The double expressions truncate to
            // 18 and 6 here and to 4 and 6 for the dotted pattern.
            UInt32[] PS_USERSTYLE =       //破線
            {
                (UInt32)(5 * 3.6), //線の長さ
                (UInt32)(5 * 1.2), //途切れの長さ
            };
            UInt32[] PS_USERSTYLE_DOT =   //点線
            {
                (UInt32)(2 * 2), //線の長さ
                (UInt32)(5 * 1.2), //途切れの長さ
            };
            UInt32[] PS_USERSTYLE1 = //一点鎖線
            {
                10, //線の長さ
                10, //途切れの長さ
                40, //線の長さ
                10, //途切れの長さ
            };
            UInt32[] PS_USERSTYLE2 = //二点鎖線
            {
                40, //線の長さ
                10, //途切れの長さ
                10, //線の長さ
                10, //途切れの長さ
                10, //線の長さ
                10, //途切れの長さ
            };
            // Same lengths as the single-dot chain, but with the long run in the gap positions, so
            // dashes and gaps swap roles.
            UInt32[] PS_USERSTYLE1_RE=     //一点鎖線（逆）
            {
                10, //線の長さ
                40, //途切れの長さ
                10, //線の長さ
                10, //途切れの長さ
            };

            // pen_selector
            switch (penType)
            {
                // plUserStyles must match the length of the chosen array, because the scaling loop
                // and ExtCreatePen read exactly that many entries.
                case PENTYPE.破線:
                    {
                        plUserStyles = 2;
                        ppiStyle = PS_USERSTYLE;
                        break;
                    }

                case PENTYPE.点線:
                    {
                        plUserStyles = 2;
                        ppiStyle = PS_USERSTYLE_DOT;
                        break;
                    }

                case PENTYPE.一点鎖線:
                    {
                        plUserStyles = 4;
                        ppiStyle = PS_USERSTYLE1;
                        break;
                    }

                case PENTYPE.二点鎖線:
                    {
                        plUserStyles = 6;
                        ppiStyle = PS_USERSTYLE2;
                        break;
                    }

                case PENTYPE.一点鎖線_逆:
                    {
                        plUserStyles = 4;
                        ppiStyle = PS_USERSTYLE1_RE;
                        break;
                    }

                case PENTYPE.実線:
                    {
                        break;
                    }
            }


            // ペン幅
            Int32 plWidth = penWidth;
            // A width of 0 is raised to 1 for the GDI pen, but the table below stores the width as
            // given, so GetPen and GetCreatedPenWidth report 0.
            if (plWidth == 0)
            {
                plWidth = 1;
            }

            // ペン生成 デフォルトペン、外部ペン

            IntPtr hPen = IntPtr.Zero;

            uint t_penType = (uint)penType;
            // For solid and transparent pens, the PENTYPE value itself is ORed into the style bits
            // passed to ExtCreatePen, with no user pattern.
            if (t_penType == (uint)PENTYPE.実線 ||
                t_penType == (uint)PENTYPE.透明ペン)
            {
                hPen = GDI32.ExtCreatePen(
                     (UInt32)PenStyles.PS_GEOMETRIC |
                      t_penType |
                      (UInt32)PenStyles.PS_JOIN_ROUND |
                      (UInt32)PenStyles.PS_ENDCAP_ROUND,
                     (uint)plWidth,
                     ref ptLogBrush,
                     0,
                     IntPtr.Zero);
            }
            else
            {
                // 解像度に合わせて線種パターンの長さを変換
                double ratio_DPI = (m_fDPI / 254.0);

                // The pattern arrays are new locals on every call, so scaling in place never
                // builds up across calls.
                for (Int32 i = 0; i < plUserStyles; i++)
                {
                    uint len = ppiStyle[i];
                    // When the technology value is 1, each length is doubled, and doubled again if
                    // it is still below 10 and the pen is wider than 2. Example: the dotted 4
                    // becomes 8, then 16 for width 3.
                    if (m_iTechnology == 1)
                    {
                        len *= 2;
                        if (penWidth > 2 && len < 10)
                        {
                            len *= 2;
                        }
                    }
                    // Scales by m_fDPI / 254.0 and truncates. Example: 16 at 96 DPI gives 16 *
                    // 0.378 ≈ 6.05, which becomes 6.
                    ppiStyle[i] = (UInt32)(len * ratio_DPI);
                }

                // Every other pen type uses the user-defined pattern with round joins and caps.
                hPen = GDI32.ExtCreatePen(
                     (UInt32)PenStyles.PS_GEOMETRIC |
                      (UInt32)PenStyles.PS_USERSTYLE |
                      (UInt32)PenStyles.PS_JOIN_ROUND |
                      (UInt32)PenStyles.PS_ENDCAP_ROUND,
                     (UInt32)plWidth,
                     ref ptLogBrush,
                     (UInt32)plUserStyles,
                     ppiStyle);
            }

            //ペン情報テーブルに追加
            tstockPenInfo = new StockPenInfo();
            tstockPenInfo.lopnColor = tcolor;        //ペン・カラー
            tstockPenInfo.lopnStyle = penType;    //ペン・スタイル
            tstockPenInfo.lopnWidth = penWidth;          //ペンの幅
            tstockPenInfo.hPen = hPen;                    //ペン情報
            // Add cannot hit a duplicate here, because an existing name returned early above.
            m_dictStockPenInfos.Add(penName, tstockPenInfo);
        }

        /// <summary>
        /// ペン情報を取得します。
        /// </summary>
        /// <param name="penName">ペン名</param>
        /// <param name="plColor">線カラー</param>
        /// <param name="plWidth">線幅</param>
        /// <param name="puiStyle">線スタイル</param>
        /// <returns>ペン</returns>
        public IntPtr GetPen(
            string penName,
            out uint plColor,
            out Int32 plWidth,
            out PENTYPE puiStyle)
        {
            // Lookup only; nothing is created. A missing name returns the stock black pen with
            // colour 0, width 0 and solid style.
            if (String.IsNullOrEmpty(penName)) { throw new ArgumentNullException("penName"); }

            IntPtr retPen = IntPtr.Zero;

            // ペン情報テーブルを検索
            StockPenInfo tstockPenInfo;
            if (m_dictStockPenInfos.TryGetValue(penName, out tstockPenInfo))
            {
                retPen = tstockPenInfo.hPen;

                plColor = tstockPenInfo.lopnColor;          //ペン・カラー
                plWidth = tstockPenInfo.lopnWidth;          //ペンの幅
                puiStyle = tstockPenInfo.lopnStyle;         //ペン・スタイル
            }
            else
            {
                // The fallback is the stock pen from the constructor, so callers can select it
                // without creating anything.
                retPen = m_hDefaultPen;

                plColor = 0;
                plWidth = 0;
                puiStyle = PENTYPE.実線;                   //ペン・スタイル
            }

            return retPen;
        }

        /// <summary>
        /// 外部で生成されたペンの幅を取得します。
        /// </summary>
        /// <param name="penName">ペン名</param>
        public Int32 GetCreatedPenWidth(string penName)
        {
            // Unlike GetPen, which reports width 0 for an unknown name, this returns 1 when the
            // name is not registered.
            if (String.IsNullOrEmpty(penName)) { throw new ArgumentNullException("penName"); }

            // ペン情報テーブルを検索
            StockPenInfo tstockPenInfo;
            if (m_dictStockPenInfos.TryGetValue(penName, out tstockPenInfo))
            {
                return tstockPenInfo.lopnWidth;
            }

            return 1;
        }

        /// <summary>
        /// ペン・オブジェクトを破棄します。
        /// </summary>
        public void ClearPenTable(IntPtr hDC)
        {
            // システムペン開放する場合は、
            // 使用中の可能性ある現在ペンを標準ペンに置き換え
            if (hDC != IntPtr.Zero)
            {
                // Selecting the stock null pen first makes sure that no pen about to be deleted is
                // still selected in that DC. Dispose passes a zero handle and skips this step.
                IntPtr hNullPen = GDI32.GetStockObject((int)StockObject.NULL_PEN);
                GDI32.SelectObject(hDC, hNullPen);
            }

            //ペン情報テーブルを解放
            foreach (var tstockPenInfo in m_dictStockPenInfos.Values)
            {
                // Stock handles are skipped; every pen created by ExtCreatePen is deleted.
                if (tstockPenInfo.hPen != m_hDefaultPen)
                    GDI32.DeleteObject(tstockPenInfo.hPen);
            }

            // After clearing, the system pen names are gone too, and GetPen falls back to the
            // stock pen until CreateSystemPenBrush or CreatePen adds them again.
            m_dictStockPenInfos.Clear();
        }
        #endregion

        #region リソース作成

        /// <summary>
        /// ブラシ・オブジェクトを作成します。
        /// </summary>
        /// <param name="brushName">ブラシ名</param>
        /// <param name="fillStyle">塗りつぶしタイプ</param>
        /// <param name="hatchStyle">ハッチタイプ</param>
        /// <param name="brushColor">色</param>
        public void CreateBrush(
            String brushName,
            FILLTYPE fillStyle,
            HATCHTYPE hatchStyle,
            Color brushColor)
        {
            // Alpha is used only as a flag: exactly 128 marks the brush as semi-transparent, any
            // other alpha is opaque, and the colour itself drops the alpha.
            if (String.IsNullOrEmpty(brushName)) { throw new ArgumentNullException("brushName"); }

            uint tcolor = RGB(brushColor.R, brushColor.G, brushColor.B);
            bool bTransparent = (brushColor.A == 128);

            //ブラシ情報テーブルを検索
            StockBrushInfo tstockBrushInfo;
            // As with pens, the first brush registered under a name is kept and later definitions
            // are ignored.
            if (m_dictStockBrushInfos.TryGetValue(brushName, out tstockBrushInfo))
                return;

            // brushStyle を選択
            IntPtr hBrush = IntPtr.Zero;
            switch (fillStyle)
            {
                case FILLTYPE.塗りつぶし:
                    // BS_SOLID
                    hBrush = GDI32.CreateSolidBrush(tcolor);
                    break;

                // The stock null brush equals m_hDefaultBrush, so ClearBrushTable never deletes
                // it.
                case FILLTYPE.中空:
                    // BS_HOLLOW
                    hBrush = GDI32.GetStockObject((int)StockObject.NULL_BRUSH);
                    break;

                // The hatch enum value is passed straight to CreateHatchBrush as the GDI hatch
                // style.
                case FILLTYPE.ハッチング:
                    // BS_HATCHED
                    hBrush = GDI32.CreateHatchBrush((int)hatchStyle, tcolor);
                    break;
            }

            //ブラシ情報テーブルに追加
            tstockBrushInfo = new StockBrushInfo();
            // A fill type not covered by the switch stores a zero handle; ClearBrushTable skips
            // zero handles when deleting.
            tstockBrushInfo.hBrush = hBrush;
            tstockBrushInfo.tColor = tcolor;
            tstockBrushInfo.iFillStyle = fillStyle;
            tstockBrushInfo.iHatchStyle = hatchStyle;
            tstockBrushInfo.Transparent = bTransparent;
            m_dictStockBrushInfos.Add(brushName, tstockBrushInfo);
        }

        /// <summary>
        /// ブラシ情報を取得します。
        /// </summary>
        /// <param name="brushName">ブラシ名</param>
        /// <param name="pbTransparent">透明か否か</param>
        /// <param name="ptLogBrush">ブラシ情報</param>
        /// <returns>ブラシ</returns>
        public IntPtr GetBrush(
            string brushName,
            out Boolean pbTransparent,
            out LOGBRUSH ptLogBrush)
        {
            // Besides the handle, this reports the semi-transparent flag and reads the brush's
            // LOGBRUSH back from GDI, which the draw methods use to detect a hollow style.
            if (String.IsNullOrEmpty(brushName)) { throw new ArgumentNullException("brushName"); }

            IntPtr retBrush = IntPtr.Zero;

            //ブラシ情報テーブルを検索
            StockBrushInfo tstockBrushInfo;
            if (m_dictStockBrushInfos.TryGetValue(brushName, out tstockBrushInfo))
            {
                retBrush = tstockBrushInfo.hBrush;
                pbTransparent = tstockBrushInfo.Transparent;
            }
            else
            {
                // An unknown name gets the stock null brush, which is opaque and hollow, so shapes
                // drawn with it show only their outline.
                retBrush = m_hDefaultBrush;
                pbTransparent = false;
            }

            // LOGBRUSH 取得
            GDI32.GetObject(retBrush, Marshal.SizeOf(typeof(LOGBRUSH)), out ptLogBrush);

            return retBrush;
        }

        /// <summary>
        /// ブラシ・オブジェクトを破棄します。
        /// </summary>
        public void ClearBrushTable(IntPtr hDC)
        {
            // システムブラシ開放する場合は、
            // 使用中の可能性ある現在ブラシを標準ブラシに置き換え
            if (hDC != IntPtr.Zero)
            {
                // Selecting the stock null brush first keeps a brush about to be deleted from
                // still being selected in that DC.
                IntPtr hNullBrush = GDI32.GetStockObject((int)StockObject.NULL_BRUSH);
                GDI32.SelectObject(hDC, hNullBrush);
            }

            //ブラシ情報テーブルを解放
            foreach (var tstockBrushInfo in m_dictStockBrushInfos.Values)
            {
                // Both the stock hollow brush and zero handles are skipped; only brushes created
                // by CreateSolidBrush or CreateHatchBrush are deleted.
                if ((tstockBrushInfo.hBrush != m_hDefaultBrush) && (tstockBrushInfo.hBrush != IntPtr.Zero))
                    GDI32.DeleteObject(tstockBrushInfo.hBrush);
            }

            m_dictStockBrushInfos.Clear();
        }
        #endregion

        #region リソース作成

        /// <summary>
        /// Builds the cache key from every font parameter, so fonts that differ in any value get
        /// separate handles. Example: face "Face", height 12, width 0, escapement 900, bold gives
        /// "Face-12-0-900-1-0-0-0".
        /// </summary>
        private String CreateFontNameKey(
            String lfFaceName,
            Int32 lfHeight,
            Int32 lfWidth,
            Int32 lfEscapement,
            Boolean bBold,
            Boolean bItalic,
            Boolean bUnderline,
            Boolean bStrikeOut)
        {
            if (String.IsNullOrEmpty(lfFaceName)) { throw new ArgumentNullException("lfFaceName"); }

            Int32 iBold = (bBold) ? 1 : 0;
            Int32 iItalic = (bItalic) ? 1 : 0;
            Int32 iUnderline = (bUnderline) ? 1 : 0;
            Int32 iStrikeOut = (bStrikeOut) ? 1 : 0;

            return String.Format(
                "{0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}",
                lfFaceName,
                lfHeight,
                lfWidth,
                lfEscapement,
                iBold,
                iItalic,
                iUnderline,
                iStrikeOut);
        }

        /// <summary>
        /// フォント情報を作成します。
        /// </summary>
        /// <param name="lfFaceName">フォント名</param>
        /// <param name="lfHeight">文字の高さ</param>
        /// <param name="lfWidth">文字の幅</param>
        /// <param name="lfEscapement">文字列の角度(0.1度単位)</param>
        /// <param name="bBold">フォント＞太さ</param>
        /// <param name="bItalic">斜体</param>
        /// <param name="bUnderline">下線</param>
        /// <param name="bStrikeOut">取り消し線</param>
        /// <returns>フォント情報へのポインター</returns>
        public IntPtr CreateFont(
            String lfFaceName,
            Int32 lfHeight,
            Int32 lfWidth,
            Int32 lfEscapement,
            Boolean bBold,
            Boolean bItalic,
            Boolean bUnderline,
            Boolean bStrikeOut)
        {
            // Returns the cached handle when one exists; the caller must not delete it, because
            // the table still owns it.
            if (String.IsNullOrEmpty(lfFaceName)) { throw new ArgumentNullException("lfFaceName"); }

            String key = CreateFontNameKey(
                lfFaceName,
                lfHeight,
                lfWidth,
                lfEscapement,
                bBold,
                bItalic,
                bUnderline,
                bStrikeOut);

            StockFontInfo tstockFontInfo;
            if (m_dictStockFontInfos.TryGetValue(key, out tstockFontInfo))
                return tstockFontInfo.hFont;

            const Int32 FW_NORMAL = 400;
            const Int32 FW_BOLD = 700;

            // 400 and 700 are the standard Win32 normal and bold weights; no other weights can be
            // requested.
            Int32 lfWeight = (bBold) ? FW_BOLD : FW_NORMAL;
            uint lfItalic = (uint)((bItalic) ? 1 : 0);
            uint lfUnderline = (uint)((bUnderline) ? 1 : 0);
            uint lfStrikeOut = (uint)((bStrikeOut) ? 1 : 0);

            // Escapement and orientation are passed separately; orientation is always 0, and the
            // face name is the only per-call text parameter.
            IntPtr hFont = GDI32.CreateFont(
                lfHeight,
                lfWidth,
                lfEscapement,
                0,
                lfWeight,
                lfItalic,
                lfUnderline,
                lfStrikeOut,
                (uint)Charset.DEFAULT_CHARSET,
                (uint)OutputPrecision.OUT_DEFAULT_PRECIS,
                (uint)ClippingPrecision.CLIP_DEFAULT_PRECIS,
                (uint)Quality.PROOF_QUALITY,
                (uint)(PitchAndFamily.VARIABLE_PITCH | PitchAndFamily.FF_MODERN),
                lfFaceName);

            //格納
            tstockFontInfo = new StockFontInfo();
            tstockFontInfo.lfFaceName = lfFaceName;
            tstockFontInfo.lfHeight = lfHeight;
            tstockFontInfo.lfWidth = lfWidth;
            tstockFontInfo.lfEscapement = lfEscapement;
            tstockFontInfo.bBold = bBold;
            tstockFontInfo.bItalic = bItalic;
            tstockFontInfo.bUnderline = bUnderline;
            tstockFontInfo.bStrikeOut = bStrikeOut;
            tstockFontInfo.hFont = hFont;

            // The key came from the same parameters as the lookup above, so this Add cannot
            // collide.
            m_dictStockFontInfos.Add(key, tstockFontInfo);

            return hFont;
        }

        /// <summary>
        /// フォント情報を破棄します。
        /// </summary>
        public void ClearFontTable(IntPtr hDC)
        {
            // システムフォント開放する場合は、
            // 使用中の可能性ある現在フォントを標準フォントに置き換え
            if (hDC != IntPtr.Zero)
            {
                // SYSTEM_FONT is selected first so that no cached font is still selected in that
                // DC when it is deleted.
                IntPtr hSystemFont = GDI32.GetStockObject((int)StockObject.SYSTEM_FONT);
                GDI32.SelectObject(hDC, hSystemFont);
            }

            //フォント情報テーブルを解放
            foreach (var tstockFontInfo in m_dictStockFontInfos.Values)
            {
                // Every cached font handle that is not zero is deleted, including ones that
                // callers of CreateFont may still hold.
                if (tstockFontInfo.hFont != IntPtr.Zero)
                    GDI32.DeleteObject(tstockFontInfo.hFont);
            }

            m_dictStockFontInfos.Clear();
        }
        #endregion

        #region GDIラッパー

        /// <summary>
        /// 指定された矩形を新しい領域に合成します。
        /// （古い領域と指定された矩形領域の共通部分）
        /// </summary>
        /// <param name="hDC">対象DC</param>
        /// <param name="rect">指定矩形領域</param>
        /// <returns>古い領域</returns>
        public static IntPtr CombineClipRgn(IntPtr hDC, Rectangle rect)
        {
            // 指定された矩形領域
            IntPtr hNewRgn = GDI32.CreateRectRgn(
                rect.Left,
                rect.Top,
                rect.Right,
                rect.Bottom);

            // 古い領域
            IntPtr hOldRgn = GDI32.CreateRectRgn(0, 0, 0, 0);
            // GetClipRgn returns 1 when the DC has a clip region and copies it into hOldRgn; the
            // new clip becomes the intersection of the old clip and the rectangle.
            if (GDI32.GetClipRgn(hDC, hOldRgn) == 1)
            {
                // 指定された矩形を新しい領域に合成します。
                // （古い領域と指定された矩形領域の共通部分）
                GDI32.CombineRgn(
                    hNewRgn, /* 結合先 */
                    hNewRgn, /* 結合元1 */
                    hOldRgn, /* 結合元2 */
                    (int)CombineMode.RGN_AND);/* 結合モード */
            }
            else
            {
                // 古い領域無し
                GDI32.DeleteObject(hOldRgn);
                // A zero return tells the caller that there was no clip region before; selecting a
                // zero region later removes clipping.
                hOldRgn = IntPtr.Zero;
            }

            //  指定矩形領域を新しいクリッピング領域として選択
            GDI32.SelectClipRgn(hDC, hNewRgn);

            //　指定矩形領域解放
            GDI32.DeleteObject(hNewRgn);

            // SelectClipRgn keeps its own copy, so hNewRgn was deleted above. The returned old
            // region belongs to the caller, who can restore it and must delete it.
            return hOldRgn;
        }

        /// <summary>
        /// 指定された矩形を新しい領域に合成します。
        /// （古い領域と指定された矩形領域の共通部分）
        /// </summary>
        /// <param name="hDC">対象DC</param>
        /// <param name="rects">指定矩形領域配列</param>
        /// <returns>古い領域</returns>
        public static IntPtr CombineClipRgn(IntPtr hDC, Rectangle[] rects)
        {
            // The array must contain at least one rectangle, because index 0 is read without a
            // length check.
            if (rects == null) { throw new ArgumentNullException("rects"); }

            // 指定された矩形領域
            IntPtr hNewRgn = GDI32.CreateRectRgn(
                rects[0].Left,
                rects[0].Top,
                rects[0].Right,
                rects[0].Bottom);

            // The remaining rectangles are ORed into the first, so the new clip is their union
            // before it is intersected with any existing clip.
            for (Int32 i = 1; i < rects.Length; i++)
            {
                //  合成矩形領域を新しいクリッピング領域として選択
                IntPtr hTempRgn = GDI32.CreateRectRgn(
                    rects[i].Left,
                    rects[i].Top,
                    rects[i].Right,
                    rects[i].Bottom);

                GDI32.CombineRgn(
                    hNewRgn, /* 結合先 */
                    hNewRgn, /* 結合元1 */
                    hTempRgn, /* 結合元2 */
                    (int)CombineMode.RGN_OR);/* 結合モード */

                //　合成矩形領域解放
                GDI32.DeleteObject(hTempRgn);
            }

            // 古い領域
            IntPtr hOldRgn = GDI32.CreateRectRgn(0, 0, 0, 0);
            // Same intersection with the existing clip region as in the single-rectangle overload.
            if (GDI32.GetClipRgn(hDC, hOldRgn) == 1)
            {
                // 指定された矩形を新しい領域に合成します。
                // （古い領域と指定された矩形領域の共通部分）
                GDI32.CombineRgn(
                    hNewRgn, /* 結合先 */
                    hNewRgn, /* 結合元1 */
                    hOldRgn, /* 結合元2 */
                    (int)CombineMode.RGN_AND);/* 結合モード */
            }
            else
            {
                // 古い領域無し
                GDI32.DeleteObject(hOldRgn);
                hOldRgn = IntPtr.Zero;
            }

            //  指定矩形領域を新しいクリッピング領域として選択
            GDI32.SelectClipRgn(hDC, hNewRgn);

            //　指定矩形領域解放
            GDI32.DeleteObject(hNewRgn);

            // As in the other overload, the caller owns the returned region, and zero means there
            // was no clip region before.
            return hOldRgn;
        }

        /// <summary>
        /// 指定された矩形領域を塗りつぶします。
        /// </summary>
        /// <param name="hDC">対象DC</param>
        /// <param name="rect">塗りつぶす矩形領域</param>
        /// <param name="color">塗りつぶす色</param>
        public static void FillRect(IntPtr hDC, Rectangle rect, Color color)
        {
            // Alpha is ignored, and a temporary solid brush is created and deleted on every call,
            // so nothing stays in the brush table.
            uint wColor = RGB(color.R, color.G, color.B);

            // ブラシ作成
            IntPtr hFillBrush = GDI32.CreateSolidBrush(wColor);

            // 外部の矩形を構造体にコピー
            RECT tBounds = new RECT(rect);

            // 対象領域塗りつぶし
            User32.FillRect(hDC, ref tBounds, hFillBrush);

            // ブラシ解放
            GDI32.DeleteObject(hFillBrush);
        }
        #endregion

        #region その他

        /// <summary>
        /// Windowメッセージなどが処理待ちになっているか確認します。
        /// </summary>
        /// <param name="hWnd">ウィンドウハンドル</param>
        public static Boolean IsPeekMessage(IntPtr hWnd)
        {
            // WM_PAINT が処理待ちになっているか確認
            uint msgFilter = (uint)WindowMessage.WM_PAINT;
            // PM_NOREMOVE only inspects the queue; nothing is taken out, so the messages are still
            // handled normally later.
            if (User32.PeekMessage(
                out MSG ptMsg,
                hWnd,
                msgFilter,
                msgFilter,
                (uint)PM.PM_NOREMOVE))
            {
                return true;
            }

            // キーボードオーバーランに陥るため、キー入力のWM_KEYDOWNが処理待ちになっているか確認
            msgFilter = (uint)WindowMessage.WM_KEYDOWN;
            // Only the first queued WM_KEYDOWN is examined; if it is not a navigation key, later
            // key messages are not checked.
            if (User32.PeekMessage(
                out ptMsg,
                hWnd,
                msgFilter,
                msgFilter,
                (uint)PM.PM_NOREMOVE))
            {
                // wParam carries the virtual-key code of the pressed key.
                uint lCode = (uint)ptMsg.wParam;
                // Page Up, Page Down and End, or Home and the four arrow keys; other keys do not
                // make the method return true.
                if (((lCode >= (uint)VirtualKeys.VK_PRIOR) && (lCode <= (uint)VirtualKeys.VK_END)) ||
                    ((lCode >= (uint)VirtualKeys.VK_HOME) && (lCode <= (uint)VirtualKeys.VK_DOWN)))
                {
                    return true;
                }
            }

            // A pending mouse-wheel message also counts, whatever its direction or amount.
            msgFilter = (uint)WindowMessage.WM_MOUSEWHEEL;
            if (User32.PeekMessage(
                out ptMsg,
                hWnd,
                msgFilter,
                msgFilter,
                (uint)PM.PM_NOREMOVE))
            {
                return true;
            }

            // False when no WM_PAINT, navigation-key WM_KEYDOWN or WM_MOUSEWHEEL is waiting.
            return false;
        }

        #endregion
    }
}
