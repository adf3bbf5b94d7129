/*
 * Checks parcel search on a loaded data set three ways: CF2KFile.SearchChiban directly, the
 * SearchChibanForm dialog that lists, narrows and hands back parcels, and MainForm.ShowChiban,
 * which highlights a parcel on the map. Each test calls CF2KFile.Load or opens a set before
 * searching, because search reads the loaded data.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FormatChecker.Tests
{
    public class SearchTests
    {
        static TestDataSet Parcels()
        {
            // Only the codes, the names and 地番 vary between parcels. The codes and the name each
            // carry two comma-separated fields, and the remaining fields are fixed.
            string Parcel(string codes, string name, string 地番) =>
                codes + "," + name + "," + 地番 + ",1,20200401,1,10,A,ｶﾅ,氏名,1000001,住所,0";
            return TestDataSet.Sample().Write("atr",
                Parcel("02,001", "西町,一丁目", "1"),
                Parcel("01,001", "本町,一丁目", "10"),
                Parcel("01,002", "本町,二丁目", "2"),
                Parcel("01,001", "本町,一丁目", "2"),
                Parcel("01,001", "本町,一丁目", "12-3"),
                Parcel("01,001", "本町,一丁目", "1"));
        }

        static string[] Keys(System.Collections.Generic.IEnumerable<CF2KChibanBase> chibans) =>
            chibans.Select(c => c.大字コード + "-" + c.小字コード + "-" + c.地番).ToArray();

        [Fact]
        public void SearchChibanFiltersByCodesAndNumber()
        {
            using (var set = Parcels())
            {
                CF2KFile.Load(set.HeaderPath);

                // With true, "1" matches 10, 12-3 and 1, returned in file order, and leaves out 2.
                // With false, only the exact 地番 matches.
                Assert.Equal(new[] { "01-001-10", "01-001-12-3", "01-001-1" }, Keys(CF2KFile.SearchChiban("01", "001", "1", true)));
                Assert.Equal(new[] { "01-001-1" }, Keys(CF2KFile.SearchChiban("01", "001", "1", false)));
                // A null or empty argument adds no condition, so with all three empty every one of
                // the six parcels is returned.
                Assert.Equal(new[] { "01-002-2" }, Keys(CF2KFile.SearchChiban(null, "002", "2", false)));
                Assert.Equal(new[] { "02-001-1" }, Keys(CF2KFile.SearchChiban("02", "", "", false)));
                Assert.Equal(6, CF2KFile.SearchChiban("", null, "", true).Count());
            }
        }

        [Fact]
        public void DialogListsMatchesInLogicalOrderAndHandsBackTheChosenOne()
        {
            using (var set = Parcels())
            using (var owner = new Form())
            {
                CF2KFile.Load(set.HeaderPath);
                owner.Show();
                using (var dialog = new SearchChibanForm(CF2KFile.Lvils, CF2KFile.Svils) { Owner = owner })
                {
                    dialog.Show();
                    var grid = (DataGridView)dialog.Controls.Find("ResultGrid", true).Single();
                    // The grid sorts by 大字, then 小字, then 地番 as a number, so 2 comes before 10.
                    // SearchChiban instead keeps file order.
                    Assert.Equal(new[] { "01-001-1", "01-001-2", "01-001-10", "01-001-12-3", "01-002-2", "02-001-1" },
                        grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value + "-" + row.Cells[1].Value + "-" + row.Cells[4].Value));
                    Assert.Equal(new object[] { "本町", "一丁目", "筆" }, new[] { grid.Rows[0].Cells[2].Value, grid.Rows[0].Cells[3].Value, grid.Rows[0].Cells[5].Value });

                    dialog.Controls.Find("ChibanText", true).Single().Text = "1";
                    // Typing in ChibanText narrows the grid at once, with no code filter, so
                    // 02-001-1 stays.
                    Assert.Equal(new[] { "1", "10", "12-3", "1" }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[4].Value));

                    grid.ClearSelection();
                    grid.Rows[1].Selected = true;
                    ((Button)dialog.Controls.Find("ButtonOK", true).Single()).PerformClick();

                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                    // Grid row 1 holds parcel 10, yet its RowIndex is 2. That matches its place as
                    // the second atr line, not its position in the sorted grid.
                    Assert.Equal(new CF2KChiban("01", "001", "10", "", 0, 0), dialog.SelectedChiban);
                    Assert.Equal(2, dialog.SelectedChiban.RowIndex);
                }
            }
        }

        [Fact]
        public void ChosenParcelIsHighlightedAndZoomedTo()
        {
            using (var set = TestDataSet.Sample())
            {
                var form = set.Open();
                var mapView = (CF2KMapView)form.Controls.Find("MapView", true).Single();

                form.ShowChiban(CF2KFile.SearchChiban("01", "001", "2", false).Single());

                // The highlighted items are read from the view's private list by reflection.
                var highlights = (System.Collections.Generic.List<CF2KItem>)typeof(CF2KMapView)
                    .GetField("m_listHighlightItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(mapView);
                Assert.Equal("2", ((ItemArea)highlights.Single()).Property["地番"]);
                // XY takes the pnt values in reverse order, so (2015, 1005) lies in parcel 2's
                // square and (2005, 1005) lies in parcel 1's square beside it.
                Assert.True(mapView.Scope.Contains(new XY(2015, 1005)));
                Assert.False(mapView.Scope.Contains(new XY(2005, 1005)));
            }
        }
    }
}
