/*
 * Drives the map view and main form as a user would. Clicks and key presses go to Control's
 * protected OnMouseDown and OnKeyDown through reflection, and world positions become window pixels
 * through ViewMath for the view's current Scope. The tests cover the attribute list shown for a
 * picked item, arrow-key panning, the scale text set by the zoom menu, and the EnumEx code-table
 * helpers.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FormatChecker.Tests
{
    public class MapCommandTests
    {
        /// <summary>
        /// The pixel depends on the view's client size and Scope at call time, so a click lands
        /// where intended only after the set is opened and the view laid out. It raises a single
        /// left click.
        /// </summary>
        static void Click(CF2KMapView mapView, XY world)
        {
            POINT p = ViewMath.WorldXYToWindow(mapView.ClientRectangle, mapView.Scope, world);
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(mapView, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
        }

        [Fact]
        public void ClickOnAParcelListsItsAttributesAndAClickOnEmptyMapClearsThem()
        {
            using (var set = TestDataSet.Sample())
            {
                var form = set.Open();
                var mapView = (CF2KMapView)form.Controls.Find("MapView", true).Single();
                var list = (ListView)form.Controls.Find("AttributeList", true).Single();

                // World XY(2003, 1004) lies inside parcel 1. The list is keyed by its first column
                // with the value in column 1, and codes are shown as names such as 筆 and 宅地. The
                // Pick rubber stays active and keeps no input points.
                Click(mapView, new XY(2003, 1004));
                var rows = list.Items.Cast<ListViewItem>().ToDictionary(item => item.Text, item => item.SubItems[1].Text);
                Assert.Equal("1", rows["地番"]);
                Assert.Equal("筆", rows["筆状態"]);
                Assert.Equal("宅地", rows["地目"]);
                Assert.Equal(RUBBERTYPE.Pick, mapView.GetRubberParameter().RubberType);
                Assert.Equal(0, mapView.GetRubberParameter().InputPoints.Count);

                // Clicking exactly on P1 lists the point, with 1000.0 shown as "1,000.0".
                Click(mapView, new XY(2000, 1000));
                Assert.Equal("1,000.0", list.Items.Cast<ListViewItem>().Single(item => item.Text == "X座標").SubItems[1].Text);

                // A point outside every item clears the list. A click on a parcel followed by
                // reopening the set also clears it.
                Click(mapView, new XY(2030, 1030));
                Assert.Empty(list.Items);

                Click(mapView, new XY(2003, 1004));
                form.OpenDataSet(set.HeaderPath);
                Assert.Empty(list.Items);
            }
        }

        [Fact]
        public void ArrowKeyPansTheViewByAQuarterOfItsWidth()
        {
            using (var set = TestDataSet.Sample())
            {
                var mapView = (CF2KMapView)set.Open().Controls.Find("MapView", true).Single();
                TestDataSet.FinishDrawPass();
                Rect2D before = mapView.Scope;
                // Width / 4 is integer division in pixels, then scaled by the world length of one
                // pixel. A 400-pixel view therefore pans by 100 pixels' worth of world. The left
                // arrow lowers MinX by that step and leaves MaxY as it was.
                double step = mapView.Width / 4 * ViewMath.WindowLengthToWorld(mapView.ClientRectangle, before, 1);
                ChangeAreaEventArgs changed = null;
                mapView.ViewChangeArea += (sender, e) => changed = e;

                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(mapView, new object[] { new KeyEventArgs(Keys.Left) });

                Assert.NotNull(changed);
                Assert.Equal(before.MinX - step, mapView.Scope.MinX, 6);
                Assert.Equal(before.MaxY, mapView.Scope.MaxY, 6);
            }
        }

        [Fact]
        public void ZoomCommandsChangeTheScaleShown()
        {
            using (var set = TestDataSet.Sample())
            {
                var form = set.Open();
                var status = (StatusStrip)form.Controls.Find("MainStatus", true).Single();
                var menu = (MenuStrip)form.Controls.Find("MainMenu", true).Single();
                var view = (ToolStripMenuItem)menu.Items["ViewMenu"];
                // The scale label reads "縮尺 1/" followed by a denominator with thousands commas.
                // Denominator strips both to compare values.
                string Scale() => status.Items["ScaleLabel"].Text;

                // Under Mono the status bar grows when the first scale is shown, so the map is sized again after opening.
                view.DropDownItems["ZoomAllMenuItem"].PerformClick();
                string all = Scale();
                view.DropDownItems["ZoomUpMenuItem"].PerformClick();
                string up = Scale();
                view.DropDownItems["ZoomDownMenuItem"].PerformClick();
                view.DropDownItems["ZoomDownMenuItem"].PerformClick();
                string down = Scale();
                view.DropDownItems["ZoomAllMenuItem"].PerformClick();

                int Denominator(string text) => int.Parse(text.Substring("縮尺 1/".Length).Replace(",", ""));
                // Zooming up must give a smaller denominator than zoom-all. Two zoom-downs must
                // give a larger one, and a final zoom-all must give back the same text.
                Assert.True(Denominator(up) < Denominator(all) && Denominator(all) < Denominator(down));
                Assert.Equal(all, Scale());
            }
        }

        [Fact]
        public void EnumExFollowsTheCodeTableRules()
        {
            // TryParse accepts a code such as "3" and maps it to 筆界未定地, and rejects a code not in
            // the table. GetOfficialName and ToDisplayString give "" when there is no name. ToJSON
            // quotes the empty string, writes null for an unknown code and quotes the member name
            // for a known one. GetEpsgCode gives the number in the member name, and 0 for
            // Undefined.
            Assert.True(EnumEx.TryParse("3", out 筆状態 state));
            Assert.Equal(筆状態.筆界未定地, state);
            Assert.False(EnumEx.TryParse("99", out state));

            Assert.Equal("用悪水路", EnumEx.GetOfficialName(地目.一筆地地目_用悪水路));
            Assert.Equal("", EnumEx.GetOfficialName(地目.宅地));
            Assert.Equal("補助基準点（ＳＢ２）", EnumEx.ToDisplayString<図根点種別>("14"));
            Assert.Equal("", EnumEx.ToDisplayString<図根点種別>("99"));

            Assert.Equal("\"\"", EnumEx.ToJSON<筆状態>(""));
            Assert.Equal("null", EnumEx.ToJSON<筆状態>("99"));
            Assert.Equal("\"筆界未定地\"", EnumEx.ToJSON<筆状態>("3"));

            Assert.Equal(6677, EnumEx.GetEpsgCode(世界測地系.EPSG_6677));
            Assert.Equal(30169, EnumEx.GetEpsgCode(日本測地系.EPSG_30169));
            Assert.Equal(0, EnumEx.GetEpsgCode(日本測地系.Undefined));
        }
    }
}
