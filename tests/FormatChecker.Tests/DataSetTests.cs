/*
 * Tests that CF2KFile.Load reads a set's header and its atr, pol, pnt and und files into static
 * lists: parcels, district names, points, outlines, undecided parts, raw records per extension and
 * file names. The format code in the header picks the data type and whether point records must
 * carry a twelfth field. A failed load leaves the earlier state in place. Opening a set through
 * the form also puts its parcels, labels and points on the map and saves the set in
 * SystemSettings.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace FormatChecker.Tests
{
    public class DataSetTests
    {
        [Fact]
        public void LoadReadsParcelsPointsOutlinesAndCounts()
        {
            using (var set = TestDataSet.Sample())
            {
                CF2KFile.Load(set.HeaderPath);

                Assert.Equal(set.HeaderPath, CF2KFile.HeaderFilePath);
                Assert.Equal(ファイル種類.一般地籍調査データ, CF2KFile.FormatType);
                // Each parcel is rendered as 地番, 筆状態, RowIndex and SubRecordCount joined by
                // colons, so parcel 3 is expected with state 3, RowIndex 6 and no sub records.
                Assert.Equal(new[] { "1:1:1:1", "2:1:3:2", "3:3:6:0" },
                    CF2KFile.Chibans.Select(c => c.地番 + ":" + c.筆状態 + ":" + c.RowIndex + ":" + c.SubRecordCount));
                Assert.Equal(new[] { new CF2KLvil("01", "本町") }, CF2KFile.Lvils);
                Assert.Equal(new[] { new CF2KSvil("01", "001", "一丁目"), new CF2KSvil("01", "002", "二丁目") }, CF2KFile.Svils);
                Assert.Equal(new[] { "P1", "P2", "P3", "P4", "P5", "P6", "P7", "P8" }, CF2KFile.Points.Select(p => p.筆界点名称));
                // In general survey data a point's 筆界点の状態 stays empty.
                Assert.Equal("", CF2KFile.Points[0].筆界点の状態);
                Assert.Equal(new[] { "3-1", "3-2" }, CF2KFile.UndecidedParts.Select(u => u.地番));

                Assert.Equal(3, CF2KFile.Polygons.Count);
                var first = CF2KFile.Polygons[0];
                Assert.Equal(new CF2KChiban("01", "001", "1", "", 0, 0), first.Chiban);
                // The outline is closed by repeating P1, so five points give four lines. Each
                // point takes its coordinates from the point file, and PointRows holds the pol
                // rows of the five point records.
                Assert.Equal(new[] { "P1:1000.0:2000.0", "P4:1010.0:2000.0", "P3:1010.0:2010.0", "P2:1000.0:2010.0", "P1:1000.0:2000.0" },
                    first.Points.Select(p => p.筆界点名称 + ":" + p.X座標 + ":" + p.Y座標));
                Assert.Equal(new[] { 2, 3, 4, 5, 6 }, first.PointRows);
                Assert.Equal(4, first.Lines.Count);
                Assert.Equal("0", first.Points.Last().線分種別);

                // Raw records are kept per extension in reading order. The 18 pol rows hold the
                // head record and point rows of all three outlines.
                Assert.Equal(new[] { "hed:1", "atr:6", "pol:18", "pnt:8", "und:2" },
                    CF2KFile.Records.Select(kv => kv.Key + ":" + kv.Value.Count));
                Assert.Equal(new[] { "1234.hed", "1234.atr", "1234.pol", "1234.pnt", "1234.und" }, CF2KFile.FileNames.Values);
            }
        }

        [Fact]
        public void BlockBoundarySurveyHeaderMakesPointsReadTheirTwelfthField()
        {
            // Header code "7" selects block boundary survey data. Here P1 has twelve fields and P2
            // only eleven, so only P1 is loaded, and its twelfth field "2" becomes the state,
            // which the outline's first point also reports.
            using (var set = TestDataSet.Sample("7").Write("pnt", "P1,1000.0,2000.0,10.5,1,1,1,202004,2,2,0,2", "P2,1000.0,2010.0,10.5,1,1,1,202004,2,2,0"))
            {
                CF2KFile.Load(set.HeaderPath);

                Assert.Equal(ファイル種類.街区境界調査データ, CF2KFile.FormatType);
                Assert.Equal("2", CF2KFile.Points.Single().筆界点の状態);
                Assert.Equal("2", CF2KFile.Polygons[0].Points[0].筆界点の状態);
            }
            // Header code "9" maps to 不明, and points keep an empty state as in general data.
            using (var set = TestDataSet.Sample("9"))
            {
                CF2KFile.Load(set.HeaderPath);
                Assert.Equal(ファイル種類.不明, CF2KFile.FormatType);
                Assert.Equal("", CF2KFile.Points[0].筆界点の状態);
            }
        }

        [Fact]
        public void ShortRecordsAreNotTakenAsWholeOnes()
        {
            // The first atr record has ten fields and "AB12" one, so both are skipped, leaving
            // only parcel 2 with no sub records. P1 has three fields and is dropped, so the
            // outline's P1 finds no coordinates. The six-field und record is skipped too.
            using (var set = TestDataSet.Sample()
                .Write("atr", "01,001,本町,一丁目,1,1,20200401,3,150.25,A001", "AB12", "01,001,本町,一丁目,2,1,20200401,1,98.5,A002,ｽｽﾞｷ,鈴木花子,1000002,東京都,0")
                .Write("pnt", "P1,1000.0,2000.0", "P2,1000.0,2010.0,10.5,1,1,1,202004,2,2,0")
                .Write("und", "01,002,本町,二丁目,3-1,1"))
            {
                CF2KFile.Load(set.HeaderPath);

                Assert.Equal(new[] { "2" }, CF2KFile.Chibans.Select(c => c.地番));
                Assert.Equal(0, CF2KFile.Chibans[0].SubRecordCount);
                Assert.Equal(new[] { "P2" }, CF2KFile.Points.Select(p => p.筆界点名称));
                Assert.Equal("", CF2KFile.Polygons[0].Points[0].X座標);
                Assert.Empty(CF2KFile.UndecidedParts);
            }
        }

        [Fact]
        public void MissingHeaderLoadsNothing()
        {
            using (var set = TestDataSet.Sample())
            {
                // A good load comes first; the failed load of a missing header must throw
                // FileNotFoundException and leave that earlier path and its three parcels
                // untouched.
                CF2KFile.Load(set.HeaderPath);
                Assert.Throws<FileNotFoundException>(() => CF2KFile.Load(Path.Combine(set.Folder, "none.hed")));
                Assert.Equal(set.HeaderPath, CF2KFile.HeaderFilePath);
                Assert.Equal(3, CF2KFile.Chibans.Count);
            }
        }

        [Fact]
        public void OpeningASetShowsItOnTheMapAndSavesIt()
        {
            using (var set = TestDataSet.Sample())
            {
                var form = set.Open();
                var mapView = (CF2KMapView)form.Controls.Find("MapView", true).Single();
                // The map holds one dataset; its items are one area and one label per parcel and
                // one point per loaded point.
                var items = mapView.GetDatasetAll().Single().SelectItems();
                Assert.Equal(new[] { "1", "2", "3" }, items.OfType<ItemArea>().Select(a => a.Property["地番"]));
                // The second area's properties carry the 所有者氏名 read from parcel 2's atr record.
                Assert.Equal("鈴木花子", items.OfType<ItemArea>().ElementAt(1).Property["所有者氏名"]);
                Assert.Equal(new[] { "1", "2", "3" }, items.OfType<ItemText>().Select(t => t.Text));
                Assert.Equal(8, items.OfType<ItemPoint>().Count());
                // Parcel 1's outline spans X座標 1000 to 1010 and Y座標 2000 to 2010. Its label sits
                // at XY(2010, 1010), which puts the survey Y first.
                Assert.Equal(new XY(2010, 1010), items.OfType<ItemText>().First().Point);

                // Opening also stores the header path, its folder and the format type in
                // SystemSettings, and sets the status to Loaded.
                Assert.Equal(set.HeaderPath, SystemSettings.HeaderFilePath);
                Assert.Equal(set.Folder, SystemSettings.HedFileFolder);
                Assert.Equal(ファイル種類.一般地籍調査データ, SystemSettings.FormatType);
                Assert.Equal(CheckStatus.Loaded, SystemSettings.CheckStatus);
            }
        }
    }
}
