/*
 * Renders a single feature onto a GDI device context. Pen, brush and font names are resolved
 * through ViewStyle and CF2KStyle, world coordinates are converted to window pixels with ViewMath,
 * and the drawing is handed to DrawFigure. A point feature with a shape is expanded: each shape
 * element is scaled, rotated and moved into world coordinates, takes the point's pen and brush
 * when it has none of its own, and is passed to the line, area, circle or text routine. Each
 * routine checks visibility first and returns without drawing when nothing would show.
 */
using System;
using System.Drawing;
using System.Linq;

namespace FormatChecker
{
    /// <summary>
    /// 図形１つを、図形とスタイルが指定するペン・ブラシ・フォント・シェイプで描画する。
    /// </summary>
    /// <remarks>
    /// highlight が true のときは強調表示用のペン・ブラシ（ViewStyle の強調モード）で描画する。
    /// </remarks>
    internal static class DrawItem
    {
        /// <summary>
        /// 点図形を描画する。シェイプがあればシェイプを、なければ点を描く。
        /// シェイプの座標はシェイプサイズを 1 とした点からの相対位置で、図形の角度（ラジアン）で回転する。
        /// </summary>
        public static void DrawItemPoint(IntPtr hDC, DrawFigure drawFigure, Rectangle rectWindow, Rect2D rectScope,
            bool highlight, ItemPoint item, CF2KStyle style)
        {
            // With a null or empty feature name the lookup is skipped and feature stays null; the
            // shape name is then taken from the item first and from the feature second.
            FeatureInfo feature = string.IsNullOrEmpty(item.Feature) ? null : style.GetFeatureInfo(item.Feature);
            string shapeName = string.IsNullOrEmpty(item.Shape) ? feature?.ShapeName : item.Shape;
            // The elements returned here are modified in place further down (vertices, pen, brush,
            // radius and text size).
            CF2KItem[] shape = string.IsNullOrEmpty(shapeName) ? new CF2KItem[0] : style.GetShapeInfo(shapeName, true);
            string penName = ViewStyle.GetPenName(item, style);

            // Without a shape, the point is drawn as a single pen dot at its window position.
            if (shape.Length == 0)
            {
                if (!ViewStyle.IsPenVisible(style, penName))
                {
                    return;
                }
                penName = ViewStyle.CreatePen(hDC, drawFigure, rectWindow, rectScope, style, penName, highlight);
                POINT pt = ViewMath.WorldXYToWindow(rectWindow, rectScope, item.Point);
                drawFigure.DrawPoint(hDC, penName, pt.X, pt.Y);
                return;
            }

            // The size falls back from the item's shape size to the feature's, and then to
            // SHAPE_DEFAULT_HEIGHT, before it is converted to a world length.
            double size = ViewMath.CalcShapeTextWorldSize(rectWindow, rectScope,
                item.ShapeSize ?? feature?.ShapeSize ?? ViewStyle.SHAPE_DEFAULT_HEIGHT);
            double angle = item.Angle ?? 0;
            // cos and sin are premultiplied by size so that one expression both scales and
            // rotates: with size 10 and angle 0, the shape vertex (0.5, -1) maps to origin + (5,
            // -10); at angle π/2 it maps to origin + (10, 5).
            double cos = Math.Cos(angle) * size;
            double sin = Math.Sin(angle) * size;
            XY origin = item.Point;
            string brushName = ViewStyle.GetBrushName(item, style);

            foreach (CF2KItem part in shape)
            {
                for (int i = 0; i < part.VertexPoints.Count; i++)
                {
                    XY s = part.VertexPoints[i];
                    // Each vertex is overwritten with its world position.
                    part.VertexPoints[i] = new XY(origin.X + cos * s.X - sin * s.Y, origin.Y + sin * s.X + cos * s.Y);
                }
                // シェイプ要素にペン・ブラシの指定がなければ点図形のものを使う
                part.Feature = item.Feature;
                part.Pen = string.IsNullOrEmpty(part.Pen) ? penName : part.Pen;
                part.Brush = string.IsNullOrEmpty(part.Brush) ? brushName : part.Brush;

                // Element types other than line, area, circle and text are skipped.
                switch (part.ItemType)
                {
                    case ITEMTYPE.GM_Line:
                        DrawItemLine(hDC, drawFigure, rectWindow, rectScope, highlight, (ItemLine)part, style);
                        break;
                    case ITEMTYPE.GM_Area:
                        DrawItemArea(hDC, drawFigure, rectWindow, rectScope, highlight, (ItemArea)part, style);
                        break;
                    case ITEMTYPE.GM_Circle:
                        var circle = (ItemCircle)part;
                        // The radius is in shape units, so it is multiplied by the same world size
                        // as the vertices.
                        circle.Radius *= size;
                        DrawItemCircle(hDC, drawFigure, rectWindow, rectScope, highlight, circle, style);
                        break;
                    case ITEMTYPE.GM_Text:
                        var text = (ItemText)part;
                        text.TextSize = text.TextSize * size;
                        // The text size is scaled the same way, and the point's rotation is added
                        // to the element's own angle.
                        text.Angle = (text.Angle ?? 0) + angle;
                        DrawItemText(hDC, drawFigure, rectWindow, rectScope, highlight, text, style);
                        break;
                }
            }
        }

        /// <summary>
        /// 線図形をパートごとの折れ線で描画する。
        /// </summary>
        public static void DrawItemLine(IntPtr hDC, DrawFigure drawFigure, Rectangle rectWindow, Rect2D rectScope,
            bool highlight, ItemLine item, CF2KStyle style)
        {
            string penName = ViewStyle.GetPenName(item, style);
            if (!ViewStyle.IsPenVisible(style, penName))
            {
                return;
            }
            penName = ViewStyle.CreatePen(hDC, drawFigure, rectWindow, rectScope, style, penName, highlight);
            // PartCounts supplies each part's vertex count, so PolyPolyline draws the parts as
            // separate polylines from one flat point array.
            drawFigure.DrawPolyPolyline(hDC, penName, PartCounts(item.VertexPoints),
                item.VertexPoints.ToPOINTs(rectWindow, rectScope));
        }

        /// <summary>
        /// 領域図形をパートごとの多角形で描画する（輪郭はペン、内部はブラシ）。
        /// </summary>
        public static void DrawItemArea(IntPtr hDC, DrawFigure drawFigure, Rectangle rectWindow, Rect2D rectScope,
            bool highlight, ItemArea item, CF2KStyle style)
        {
            string penName;
            string brushName;
            // Returns early when neither the outline nor the fill is visible.
            if (!CreatePenBrush(hDC, drawFigure, rectWindow, rectScope, highlight, item, style, out penName, out brushName))
            {
                return;
            }
            drawFigure.DrawPolygon(hDC, penName, brushName, PartCounts(item.VertexPoints),
                item.VertexPoints.ToPOINTs(rectWindow, rectScope));
        }

        /// <summary>
        /// 円図形を描画する（輪郭はペン、内部はブラシ）。
        /// </summary>
        public static void DrawItemCircle(IntPtr hDC, DrawFigure drawFigure, Rectangle rectWindow, Rect2D rectScope,
            bool highlight, ItemCircle item, CF2KStyle style)
        {
            string penName;
            string brushName;
            if (!CreatePenBrush(hDC, drawFigure, rectWindow, rectScope, highlight, item, style, out penName, out brushName))
            {
                return;
            }
            POINT center = ViewMath.WorldXYToWindow(rectWindow, rectScope, item.Point);
            // The radius is converted as a length rather than a point, because DrawCircle needs
            // only its size in pixels.
            int radius = ViewMath.WorldLengthToWindow(rectWindow, rectScope, item.Radius);
            drawFigure.DrawCircle(hDC, penName, brushName, center.X, center.Y, radius);
        }

        /// <summary>
        /// 文字図形を、スタイルで求めた文字矩形に、ペンの色とフォントで描画する。
        /// </summary>
        public static void DrawItemText(IntPtr hDC, DrawFigure drawFigure, Rectangle rectWindow, Rect2D rectScope,
            bool highlight, ItemText item, CF2KStyle style)
        {
            // Empty text draws nothing, and no style lookup is made for it.
            if (string.IsNullOrEmpty(item.Text))
            {
                return;
            }
            string penName = ViewStyle.GetPenName(item, style);
            if (!ViewStyle.IsPenVisible(style, penName))
            {
                return;
            }
            // 文字矩形（左下, 左上, 右上, 右下）。フォントの指定がなければ描画しない
            XY[] rect = ViewMath.CalcTextRectByStyle(rectWindow, rectScope, item, style);
            if (rect == null)
            {
                return;
            }
            // The corners keep their order after conversion, so [0] and [1] are the two ends of
            // the left side.
            POINT[] textRect = rect.Select(xy => ViewMath.WorldXYToWindow(rectWindow, rectScope, xy)).ToArray();

            double textSize, offsetX, offsetY;
            FontInfo fontInfo;
            ViewStyle.GetFontStyle(item, style, out textSize, out offsetX, out offsetY, out fontInfo);
            // When the style yields no font, a font built from FONT_SYSTEM_DEFAULT with the system
            // default face name is used.
            fontInfo = fontInfo ?? new FontInfo(ViewStyle.FONT_SYSTEM_DEFAULT) { WindowsFontName = ViewStyle.FONTNAME_SYSTEM_DEFAULT };

            // 1行の文字高（ピクセル）は文字矩形の左辺の長さを行数で割ったもの
            int lines = item.Text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None).Length;
            // The left side's length in pixels is divided by the line count: e.g. a 3-line text
            // whose left side runs from (10,100) to (10,40) is 60 px long, giving 20 px per line.
            double dx = textRect[1].X - textRect[0].X;
            double dy = textRect[1].Y - textRect[0].Y;
            // CRLF, CR and LF each end one line (CRLF is matched first, so it counts once), and a
            // trailing empty line still counts.
            int textHeight = ViewMath.Floor(Math.Sqrt(dx * dx + dy * dy) / lines);

            // The pen is created only after every early exit, so invisible text and text without a
            // font create nothing.
            penName = ViewStyle.CreatePen(hDC, drawFigure, rectWindow, rectScope, style, penName, highlight);
            drawFigure.DrawFont(hDC, penName, item.Text, textRect, fontInfo.WindowsFontName, textHeight,
                item.Angle ?? 0, item.TextBase ?? TEXTBASE.左下,
                fontInfo.Bold, fontInfo.Italic, fontInfo.Underline, fontInfo.Strikeout);
        }

        /// <summary>
        /// 面を持つ図形のペンとブラシを作る。ペンもブラシも見えなければ false。
        /// 塗りのないブラシは中空のシステムブラシにする（強調表示は常に塗る）。
        /// </summary>
        private static bool CreatePenBrush(IntPtr hDC, DrawFigure drawFigure, Rectangle rectWindow, Rect2D rectScope,
            bool highlight, CF2KItem item, CF2KStyle style, out string penName, out string brushName)
        {
            penName = ViewStyle.GetPenName(item, style);
            brushName = ViewStyle.GetBrushName(item, style);
            // Highlighting forces the fill to be created even when the style's brush is invisible.
            bool brushVisible = highlight || ViewStyle.IsBrushVisible(style, brushName);
            if (!brushVisible && !ViewStyle.IsPenVisible(style, penName))
            {
                return false;
            }
            penName = ViewStyle.CreatePen(hDC, drawFigure, rectWindow, rectScope, style, penName, highlight);
            // An invisible brush is not created; BRUSH_SYSTEM_DEFAULT is used in its place.
            brushName = brushVisible
                ? ViewStyle.CreateBrush(hDC, drawFigure, style, brushName, highlight)
                : ViewStyle.BRUSH_SYSTEM_DEFAULT;
            return true;
        }

        /// <summary>
        /// パートごとの頂点数
        /// </summary>
        private static int[] PartCounts(CF2KPoints points)
        {
            // Maps each part index from 0 to PartsCount-1 to its vertex count, e.g. rings of 5 and
            // 4 vertices give {5, 4}; these counts have to add up to the length of the array from
            // ToPOINTs.
            return Enumerable.Range(0, points.PartsCount).Select(points.PartsVertexCount).ToArray();
        }
    }
}
