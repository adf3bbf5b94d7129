/*
 * Builds a 400×400 form with a CF2KMapView showing one dataset of five items: a point, a line, an
 * L-shaped area, a text and a circle. Each item is styled by a FeatureInfo stored under its item
 * name. The scope is set to 0 to 100, so one world unit spans four pixels. The tests cover
 * picking, zoom-all, highlighting, CF2KMath geometry, pick cursor sizing and line drawing. Dispose
 * finishes any pending draw pass before disposing the form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FormatChecker;
using Xunit;

namespace FormatChecker.Tests
{
    public class MapViewTests : IDisposable
    {
        readonly Form form = new Form { ClientSize = new Size(400, 400) };
        readonly CF2KMapView view = new CF2KMapView { Dock = DockStyle.Fill };
        readonly CF2KDataset dataset = new CF2KDataset("test");

        readonly ItemPoint point = new ItemPoint(1, "点", null, null, null, null, null, 10, 10);
        readonly ItemLine line;
        readonly ItemArea area;
        readonly ItemText text = new ItemText(4, "文字", null, null, null, null, TEXTBASE.左下, null, null, "12-3", 10, 80);
        /// <summary>
        /// A circle centred on (80, 80) with radius 1.
        /// </summary>
        readonly ItemCircle circle = new ItemCircle(5, "円", null, null, new XY(80, 80), 1);
        readonly CF2KStyle style = new CF2KStyle();

        public MapViewTests()
        {
            line = new ItemLine(2, "線", null, Points(20, 10, 60, 10));
            // L字形：外接矩形の右上 (70,45) は図形の外
            area = new ItemArea(3, "面", null, null, Points(40, 30, 40, 50, 50, 50, 50, 40, 80, 40, 80, 30));
            foreach (var item in new CF2KItem[] { point, line, area, text, circle })
                dataset.CreateItem(item);

            int order = 0;
            // Feature names must match each item's second constructor argument, since the style is
            // looked up by that name; order runs 0 to 4 in this list.
            foreach (var name in new[] { "点", "線", "面", "文字", "円" })
                style.m_dictFeatureInfo.Add(name, new FeatureInfo(order++, name, true, true, "", "", "", -10, "F", 12, 0, 0, 0, 0));

            var overlay = new Overlay { DrawStyle = style };
            overlay.MapDocument.Add(dataset);
            view.Documents.Add(overlay);
            form.Controls.Add(view);
            form.Show();
            // The scope is set after Show, once the view has its docked client size.
            view.SetScope(new Rect2D(0, 0, 100, 100));
        }

        public void Dispose()
        {
            TestDataSet.FinishDrawPass();
            form.Dispose();
        }

        /// <summary>
        /// Takes a flat run of x, y pairs; an odd count would read past the end of the array.
        /// </summary>
        static CF2KPoints Points(params double[] xy)
        {
            var points = new CF2KPoints();
            for (int i = 0; i < xy.Length; i += 2)
                points.Add(xy[i], xy[i + 1]);
            return points;
        }

        CF2KItem[] PickAt(double x, double y)
        {
            POINT p = ViewMath.WorldXYToWindow(view.ClientRectangle, view.Scope, new XY(x, y));
            return view.PickItems(p.X, p.Y);
        }

        [Fact]
        public void PickItemsFindsEachKindOfItemUnderThePointer()
        {
            // (40, 10.5) is 2 px off the line. (70, 48) is inside the area's bounding box but
            // outside the L. (80.5, 80.5) is about 0.71 units from the circle's centre, and (81.2,
            // 81.2) about 1.70. (62, 10) is 8 px past the line's end at 60.
            Assert.Equal(new CF2KItem[] { point }, PickAt(10, 10));
            Assert.Equal(new CF2KItem[] { line }, PickAt(40, 10.5));
            Assert.Equal(new CF2KItem[] { area }, PickAt(45, 45));
            Assert.Empty(PickAt(70, 48));
            Assert.Equal(new CF2KItem[] { text }, PickAt(11, 81));
            Assert.Equal(new CF2KItem[] { circle }, PickAt(80.5, 80.5));
            Assert.Empty(PickAt(81.2, 81.2));
            Assert.Empty(PickAt(62, 10));
        }

        [Fact]
        public void ZoomAllFitsTheDataAndReportsTheNewScale()
        {
            // The scope starts far from the data, so ZoomAll has to move it. The new scope must
            // strictly enclose the dataset extent yet stay under 200 units wide.
            view.SetScope(new Rect2D(1000, 1000, 1010, 1010));
            ChangeAreaEventArgs changed = null;
            view.ViewChangeArea += (sender, e) => changed = e;

            view.Zoom(ZOOMMODE.All);

            Assert.NotNull(changed);
            Assert.True(changed.ViewScale > 0);
            Rect2D extent = dataset.GetExtent();
            Assert.True(view.Scope.MinX < extent.MinX && view.Scope.MinY < extent.MinY &&
                        view.Scope.MaxX > extent.MaxX && view.Scope.MaxY > extent.MaxY);
            Assert.True(view.Scope.Width < 200);
        }

        [Fact]
        public void HighlightedItemsAreDrawnByTheViewsDrawPassAndCleared()
        {
            view.SetHighlightItem(area);
            view.SetHighlightItem(text);
            // The view keeps highlights in insertion order in a private list, read here by
            // reflection. ClearHighlightItems is later seen to empty that same list instance.
            var highlights = (System.Collections.Generic.List<CF2KItem>)typeof(CF2KMapView)
                .GetField("m_listHighlightItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(view);
            Assert.Equal(new CF2KItem[] { area, text }, highlights);

            view.Zoom(ZOOMMODE.All);
            // Zoom starts a draw pass, during which AlreadyDrawItemCount is 0; finishing the pass
            // sets it back to -1.
            Assert.Equal(0, DrawDataset.AlreadyDrawItemCount);
            TestDataSet.FinishDrawPass();
            Assert.Equal(-1, DrawDataset.AlreadyDrawItemCount);

            view.ClearHighlightItems();
            Assert.Empty(highlights);
            Assert.Throws<ArgumentNullException>(() => view.SetHighlightItem(null));
        }

        [Fact]
        public void MathFindsFeetOfPerpendicularsEdgesAndOverlaps()
        {
            // For the segment from (0, 0) to (10, 0) and the point (4, 3), the foot is (4, 0) at
            // distance 3 and the result is 1. For (12, 3) the result is 0, but the foot is still
            // given on the extended line at x 12.
            Assert.Equal(1, CF2KMath.CalcPerpendicularXY(0, 0, 10, 0, 4, 3, out double fx, out double fy, out double dist));
            Assert.Equal(new[] { 4.0, 0.0, 3.0 }, new[] { fx, fy, dist });
            Assert.Equal(0, CF2KMath.CalcPerpendicularXY(0, 0, 10, 0, 12, 3, out fx, out fy, out dist));
            Assert.Equal(12.0, fx);

            var square = Points(0, 0, 0, 10, 10, 10, 10, 0);
            // A point on the edge, (10, 5), counts as inside the square.
            Assert.True(CF2KMath.IsXYInPolygon(new XY(10, 5), square));
            Assert.True(CF2KMath.IsXYInPolygon(new XY(5, 5), square));
            Assert.False(CF2KMath.IsXYInPolygon(new XY(15, 5), square));

            // A far triangle does not meet the square, and a square overlapping a corner does. A
            // triangle wholly inside also counts, though no edges cross.
            Assert.False(CF2KMath.IsIntersectPolygonByPolygon(square, Points(20, 20, 20, 30, 30, 30)));
            Assert.True(CF2KMath.IsIntersectPolygonByPolygon(square, Points(5, 5, 5, 15, 15, 15, 15, 5)));
            Assert.True(CF2KMath.IsIntersectPolygonByPolygon(square, Points(2, 2, 2, 3, 3, 3)));

            // 同じ点列の二重ループは全組を回る
            int pairs = 0;
            // Each foreach gets its own enumerator, so four points give 4 × 4 pairs.
            foreach (XY a in square)
                foreach (XY b in square)
                    pairs++;
            Assert.Equal(16, pairs);
        }

        [Fact]
        public void PickCursorBoxGivenInWorldUnitsIsSizedForTheScope()
        {
            view.BoxCursorSize = 5;     // 100 units across 400 px: 20 px
            view.StartInputRubber(new PickRubber());
            // The cursor's Tag ends in the pixel size, 20.
            Assert.Equal("CROSS_HAIR_CURSOR_0_20", view.Cursor.Tag);
        }

        [Fact]
        public void LineShorterThanAPixelIsADotAndGivesThePenBack()
        {
            // The line from (30, 30) to (30.01, 30) is only 0.04 px long at four pixels per unit.
            // After drawing it, the DC must again hold the pen that was current before; 1 is GDI's
            // OBJ_PEN object type.
            IntPtr hdc = User32.GetDC(view.Handle);
            var OBJ_PEN = (DeviceContextObjectType)1;
            IntPtr pen = GDI32.GetCurrentObject(hdc, OBJ_PEN);
            using (var drawFigure = new DrawFigure(1, 96))
                DrawItem.DrawItemLine(hdc, drawFigure, view.ClientRectangle, view.Scope, false,
                    new ItemLine(6, "線", null, Points(30, 30, 30.01, 30)), style);
            Assert.Equal(pen, GDI32.GetCurrentObject(hdc, OBJ_PEN));
            User32.ReleaseDC(view.Handle, hdc);
        }
    }
}
