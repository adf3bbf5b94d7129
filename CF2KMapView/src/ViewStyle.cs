/*
 * Turns a map item's style references into drawable pens, brushes and font settings. Each name
 * lookup tries the item's own attribute first, then the entry for its feature in the CF2KStyle,
 * then a system default name. CreatePen and CreateBrush take such a name and read its info from
 * the style. They apply highlight overrides, register the result with the DrawFigure and return
 * the name it was registered under, which gains an "@Highlight" suffix when highlighted. The
 * visibility checks let callers skip transparent pens and hollow or unknown brushes.
 */
using System;
using System.Drawing;

namespace FormatChecker
{
    /// <summary>
    /// スタイル定義ユーティリティクラス
    /// </summary>
    internal static class ViewStyle
    {
        /// <summary> システムデフォルトペン </summary>
        public static readonly string PEN_SYSTEM_DEFAULT = "_PEN_SYSTEM_DEFAULT_";
        /// <summary> システムデフォルトブラシ </summary>
        public static readonly string BRUSH_SYSTEM_DEFAULT = "_BRUSH_SYSTEM_DEFAULT_";
        /// <summary> システムデフォルトフォント </summary>
        public static readonly string FONT_SYSTEM_DEFAULT = "_SYSTEM_FONT_";
        /// <summary> システムデフォルトフォント名 </summary>
        public static readonly string FONTNAME_SYSTEM_DEFAULT = "ＭＳ ゴシック";
        /// <summary> システムゴムペン </summary>
        public static readonly string PEN_SYSTEM_RUBBER = "_PEN_SYSTEM_RUBBER_";
        /// <summary> システムデフォルトペン幅（割合） </summary>
        public static readonly int PEN_SYSTEM_DEFAULT_WIDTH = -1;
        /// <summary> システムゴムペン幅 </summary>
        public static readonly int PEN_SYSTEM_RUBBER_WIDTH = -1;
        /// <summary> 文字高さデフォルト値 </summary>
        public static readonly double TEXT_DEFAULT_HEIGHT = -11;
        /// <summary> 図形高さデフォルト値 </summary>
        public static readonly double SHAPE_DEFAULT_HEIGHT = -10;
        /// <summary> システムデフォルトペン色 </summary>
        public static readonly Color COLOR_SYSTEM_DEFAULT = Color.FromArgb(255, 0, 0, 0);
        /// <summary> システムゴムペン色 </summary>
        public static readonly Color COLOR_SYSTEM_RUBBER = Color.FromArgb(255, 0, 0, 0);

        /// <summary>
        /// ペン作成ユーティリティメソッド
        /// </summary>
        /// <param name="hDC">デバイスコンテキスト</param>
        /// <param name="drawFigure">描画器</param>
        /// <param name="rectWindow">ウィンドウ矩形</param>
        /// <param name="rectScope">対象領域（ワールド）</param>
        /// <param name="style">適用スタイル</param>
        /// <param name="penName">ペン名称</param>
        /// <param name="highlight">強調モードフラグ</param>
        /// <returns></returns>
        public static string CreatePen(IntPtr hDC, DrawFigure drawFigure, Rectangle rectWindow, Rect2D rectScope, CF2KStyle style, string penName, bool highlight)
        {
            // The argument checks run before any style lookup or pen creation, so nothing is
            // registered when one of them throws ArgumentNullException.
            if (hDC == IntPtr.Zero)
            {
                throw new ArgumentNullException("hDC");
            }
            if (drawFigure == null)
            {
                throw new ArgumentNullException("drawFigure");
            }
            if (style == null)
            {
                throw new ArgumentNullException("style");
            }
            if (penName == null)
            {
                throw new ArgumentNullException("penName");
            }
            PENTYPE type = PENTYPE.実線;
            double width = PEN_SYSTEM_DEFAULT_WIDTH;
            Color color = ViewStyle.COLOR_SYSTEM_DEFAULT;
            // The pen's type, width and colour come from the style's entry for penName.
            PenInfo info = style.GetPenInfo(penName);
            type = info.Type;
            width = info.Width;
            color = info.Color;
            // 強調
            if (highlight)
            {
                // The pen is renamed before the default-pen width test. The default name comes
                // back unchanged, so a highlighted default pen still takes that branch. There
                // |PEN_SYSTEM_DEFAULT_WIDTH| = 1 window unit is converted to a world length and
                // back to a device width, replacing the style-based width. Any other pen, e.g.
                // "Road", becomes "Road@Highlight" and keeps its style width.
                penName = CreateHighlightPenName(penName);
                // Highlighting overrides only the colour here; the pen type keeps the style's
                // value.
                color = DrawFigure.HighlightPenColor;
            }
            // ペン幅（デバイス座標系）
            int penWidthDevice = (int)ViewMath.CalcPenDeviceSize(rectWindow, rectScope, width);
            // ペン幅計算
            if (penName == PEN_SYSTEM_DEFAULT)
            {
                // ワールド座標系
                width = ViewMath.WindowLengthToWorld(rectWindow, rectScope, System.Math.Abs(PEN_SYSTEM_DEFAULT_WIDTH));
                // デバイス座標系
                penWidthDevice = ViewMath.WorldLengthToWindow(rectWindow, rectScope, width);
            }
            // 強調幅を適用
            if (highlight &&
                penWidthDevice < DrawFigure.HighlightPenWidth)
            {
                // Highlighting only widens a pen: a width below HighlightPenWidth is raised to it,
                // cast to int. For example, a computed width of 1 with a highlight width of 3
                // gives 3, while a wider pen keeps its own width.
                penWidthDevice = (int)DrawFigure.HighlightPenWidth;
            }
            // ペン作成
            drawFigure.CreatePen(penName, type, penWidthDevice, color);
            // The returned name is the one the pen was registered under, including the suffix for
            // a highlighted non-default pen, so it can differ from the name passed in.
            return penName;
        }

        /// <summary>
        /// ブラシ作成ユーティリティメソッド
        /// </summary>
        /// <param name="hDC">デバイスコンテキスト</param>
        /// <param name="drawFigure">描画器</param>
        /// <param name="style">適用スタイル</param>
        /// <param name="brushName">ブラシ名称</param>
        /// <param name="highlight">強調モードフラグ</param>
        /// <returns></returns>
        public static string CreateBrush(IntPtr hDC, DrawFigure drawFigure, CF2KStyle style, string brushName, bool highlight)
        {
            // As in CreatePen, every check runs before the style lookup, so no brush is registered
            // when an argument is null.
            if (hDC == IntPtr.Zero)
            {
                throw new ArgumentNullException("hDC");
            }
            if (drawFigure == null)
            {
                throw new ArgumentNullException("drawFigure");
            }
            if (style == null)
            {
                throw new ArgumentNullException("style");
            }
            if (brushName == null)
            {
                throw new ArgumentNullException("brushName");
            }
            // Fill type, hatch type and colour start from the style's brush entry for brushName.
            BrushInfo info = style.GetBrushInfo(brushName);
            FILLTYPE type = info.Type;
            HATCHTYPE hatchType = info.HatchType;
            // Transparency is expressed only through alpha. A transparent brush gets alpha 128 and
            // any other brush gets 255; both keep the style colour's RGB.
            Color color = Color.FromArgb((info.Transparent == true) ? 128 : 255, info.Color);
            // 強調
            if (highlight)
            {
                // Highlighting replaces every style value, so all highlighted brushes look alike
                // and differ only in name. For example, "Area" is registered as "Area@Highlight".
                brushName = CreateHighlightBrushName(brushName);
                type = FILLTYPE.塗りつぶし;
                hatchType = HATCHTYPE.水平;
                color = DrawFigure.HighlightBrushColor;
                // Color.FromArgb(128, color) keeps the highlight colour's RGB but forces alpha to
                // 128, whatever alpha HighlightBrushColor carries.
                color = Color.FromArgb(128, color);
            }
            // ブラシ作成
            drawFigure.CreateBrush(brushName, type, hatchType, color);
            // Returns the possibly suffixed name under which the brush was registered.
            return brushName;
        }

        /// <summary>
        /// 強調モードペン名作成
        /// </summary>
        /// <param name="penName"></param>
        /// <returns></returns>
        private static string CreateHighlightPenName(string penName)
        {
            // Builds the highlight name by appending '@' and "Highlight"; for example, "Road"
            // gives "Road@Highlight".
            if (penName == null)
            {
                throw new ArgumentNullException("penName");
            }
            // デフォルト
            if (PEN_SYSTEM_DEFAULT == penName)
            {
                // The default pen keeps its name, so CreatePen still recognises it and applies the
                // default width. A highlighted default pen is therefore registered under the same
                // name as the plain one.
                return penName;
            }
            // スタイル名称@サフィックス
            return string.Format("{0}{1}{2}", penName, '@'.ToString(), "Highlight");
        }

        /// <summary>
        /// 強調モードブラシ名作成
        /// </summary>
        /// <param name="brushName"></param>
        /// <returns></returns>
        private static string CreateHighlightBrushName(string brushName)
        {
            // Unlike the pen version, there is no exception for the default: the default brush
            // name also gets the suffix, giving "_BRUSH_SYSTEM_DEFAULT_@Highlight".
            if (brushName == null)
            {
                throw new ArgumentNullException("brushName");
            }
            // スタイル名称@サフィックス
            return string.Format("{0}{1}{2}", brushName, '@'.ToString(), "Highlight");
        }

        /// <summary>
        /// ペン幅取得
        /// </summary>
        /// <param name="rectWindow">ウィンドウ矩形</param>
        /// <param name="rectScope">対象領域（ワールド）</param>
        /// <param name="penWidth">ペン幅（マイナス値はデバイス座標ピクセル）</param>
        /// <returns>ペン幅</returns>
        private static int GetPenWindowWidth(Rectangle rectWindow, Rect2D rectScope, double penWidth)
        {
            if (0 < penWidth)
            {
                return ViewMath.WorldLengthToWindow(rectWindow, rectScope, System.Math.Abs(penWidth));
            }
            else
            {
                return (int)System.Math.Abs(penWidth);
            }
        }

        /// <summary>
        /// ペン名称取得
        /// </summary>
        /// <param name="item">アイテム</param>
        /// <param name="style">適用スタイル</param>
        /// <returns>ペン名称</returns>
        public static string GetPenName(CF2KItem item, CF2KStyle style)
        {
            // The lookup order is the item attribute, then the feature's pen in the style, then
            // PEN_SYSTEM_DEFAULT. Empty strings count as absent at each step, so the result is
            // never null or empty.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (style == null)
            {
                throw new ArgumentNullException("style");
            }
            // 属性に定義あり
            if (string.IsNullOrEmpty(item.Pen) == false)
            {
                return item.Pen;
            }
            // 属性._featureから取得
            string feature = item.Feature;
            if (string.IsNullOrEmpty(feature) == false)
            {
                // A feature whose info comes back null, or whose info has no pen name, falls
                // through to the default instead of failing.
                FeatureInfo featureInfo = style.GetFeatureInfo(feature);
                if (featureInfo != null &&
                    string.IsNullOrEmpty(featureInfo.PenName) == false)
                {
                    return featureInfo.PenName;
                }
            }
            // システムデフォルト
            return PEN_SYSTEM_DEFAULT;
        }

        /// <summary>
        /// ブラシ名称取得
        /// </summary>
        /// <param name="item">アイテム</param>
        /// <param name="style">適用スタイル</param>
        /// <returns>ブラシ名称</returns>
        public static string GetBrushName(CF2KItem item, CF2KStyle style)
        {
            // Follows the same three-step order as GetPenName, using item.Brush and the feature's
            // BrushName and ending at BRUSH_SYSTEM_DEFAULT.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (style == null)
            {
                throw new ArgumentNullException("style");
            }
            // 属性に定義あり
            if (string.IsNullOrEmpty(item.Brush) == false)
            {
                return item.Brush;
            }
            // 属性._featureから取得
            string feature = item.Feature;
            if (string.IsNullOrEmpty(feature) == false)
            {
                FeatureInfo featureInfo = style.GetFeatureInfo(feature);
                if (featureInfo != null &&
                    string.IsNullOrEmpty(featureInfo.BrushName) == false)
                {
                    return featureInfo.BrushName;
                }
            }
            // システムデフォルト
            return BRUSH_SYSTEM_DEFAULT;
        }

        /// <summary>
        /// フォント名称取得
        /// </summary>
        /// <param name="item">アイテム</param>
        /// <param name="style">適用スタイル</param>
        /// <returns>フォント名称</returns>
        public static string GetFontName(CF2KItem item, CF2KStyle style)
        {
            // Follows the same order for fonts, ending at the FONT_SYSTEM_DEFAULT key rather than
            // the face name held in FONTNAME_SYSTEM_DEFAULT.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (style == null)
            {
                throw new ArgumentNullException("style");
            }
            // 属性に定義あり
            if (string.IsNullOrEmpty(item.Font) == false)
            {
                return item.Font;
            }
            // 属性._featureから取得
            string feature = item.Feature;
            if (string.IsNullOrEmpty(feature) == false)
            {
                FeatureInfo featureInfo = style.GetFeatureInfo(feature);
                if (featureInfo != null &&
                    string.IsNullOrEmpty(featureInfo.FontName) == false)
                {
                    return featureInfo.FontName;
                }
            }
            // システムデフォルト
            return FONT_SYSTEM_DEFAULT;
        }

        /// <summary>
        /// テキストスタイル取得
        /// </summary>
        /// <param name="item">アイテム</param>
        /// <param name="style">適用スタイル</param>
        /// <param name="outTextSize">フォント高さ</param>
        /// <param name="outOffsetX">フォントオフセット（横）</param>
        /// <param name="outOffsetY">フォントオフセット（縦）</param>
        /// <param name="outFontInfo">フォント情報</param>
        public static void GetFontStyle(
            CF2KItem item, CF2KStyle style,
            out double outTextSize, out double outOffsetX, out double outOffsetY, out FontInfo outFontInfo)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (style == null)
            {
                throw new ArgumentNullException("style");
            }
            // Defaults are set first, so each out value stays defined when neither the item nor
            // its feature supplies it: text size TEXT_DEFAULT_HEIGHT (-11), offsets 0 and no font
            // info.
            outTextSize = ViewStyle.TEXT_DEFAULT_HEIGHT;
            outOffsetX = 0;
            outOffsetY = 0;
            outFontInfo = null;

            // 属性取得
            double? textSize = item.TextSize;
            double? offsetX = item.OffsetX;
            double? offsetY = item.OffsetY;
            // フォント属性取得
            FontInfo fontInfo = null;
            // Item values win, and only null ones are filled from the feature below. For example,
            // an item with TextSize set and OffsetX null keeps its own size but takes the
            // feature's X offset.
            string font = item.Font;
            if (string.IsNullOrEmpty(font) == false)
            {
                // Font info is looked up here only for a non-empty item font.
                fontInfo = style.GetFontInfo(font);
            }
            // フィーチャ属性から補完
            string feature = item.Feature;
            // Any non-null feature name, including an empty string, is looked up in the style.
            if (feature != null)
            {
                FeatureInfo featureInfo = style.GetFeatureInfo(feature);
                if (featureInfo != null)
                {
                    // フォント
                    if (font == null)
                    {
                        // Only a null item font takes the feature's font name. An empty item font
                        // stays empty, and no font info is then looked up for it.
                        font = featureInfo.FontName;
                    }
                    // テキスト情報
                    if (textSize == null)
                    {
                        textSize = featureInfo.TextHeight;
                    }
                    if (offsetX == null)
                    {
                        offsetX = featureInfo.OffsetX;
                    }
                    if (offsetY == null)
                    {
                        offsetY = featureInfo.OffsetY;
                    }
                    if (string.IsNullOrEmpty(font) == false)
                    {
                        // This lookup uses the resolved name. For an item font it repeats the
                        // earlier lookup; for a font taken from the feature it supplies the info
                        // for the first time.
                        fontInfo = style.GetFontInfo(font);
                    }
                }
            }
            // Each resolved value replaces its default separately. For example, a size supplied by
            // neither the item nor the feature leaves -11 while the offsets can still be set.
            if (textSize != null)
            {
                outTextSize = (double)textSize;
            }
            if (offsetX != null)
            {
                outOffsetX = (double)offsetX;
            }
            if (offsetY != null)
            {
                outOffsetY = (double)offsetY;
            }
            if (fontInfo != null)
            {
                outFontInfo = fontInfo;
            }
        }

        /// <summary>
        /// ペン要否判定
        /// </summary>
        /// <param name="style"></param>
        /// <param name="penName">ペン名称</param>
        /// <returns>当該ペンは不要な場合にfalseを返却。</returns>
        public static bool IsPenVisible(CF2KStyle style, string penName)
        {
            if (style == null)
            {
                throw new ArgumentNullException("style");
            }
            // A null or empty pen name counts as visible, so only named pens are looked up in the
            // style.
            if (string.IsNullOrEmpty(penName))
            {
                return true;
            }
            // 透明ペン
            if (PENTYPE.透明ペン == style.GetPenInfo(penName)?.Type)
            {
                return false;
            }
            // A name the style does not know yields a null type through ?., which never equals
            // 透明ペン, so unknown pens count as visible.
            return true;
        }

        /// <summary>
        /// ブラシ要否判定
        /// </summary>
        /// <param name="style"></param>
        /// <param name="brushName"></param>
        /// <returns>当該ブラシが不要な場合にfalseを返却</returns>
        public static bool IsBrushVisible(CF2KStyle style, string brushName)
        {
            if (style == null)
            {
                throw new ArgumentNullException("style");
            }
            // Unlike pens, a missing brush name returns false, meaning there is nothing to fill.
            if (string.IsNullOrEmpty(brushName))
            {
                return false;
            }
            // スタイル不要
            BrushInfo bi = style.GetBrushInfo(brushName);
            // Brushes default to hidden. An unknown name (null info) or a 中空 fill type returns
            // false, and any other fill type returns true.
            if (bi != null)
            {
                if (bi.Type == FILLTYPE.中空)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
