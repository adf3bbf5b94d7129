using System;
using System.IO;
using System.Text;

namespace FormatChecker.Tests
{
    /// <summary>
    /// A data set written by a test into a temporary folder (Shift-JIS, CRLF), and the program's
    /// folder pointed at the test output, where the style file and FormatChecker.ini belong.
    /// </summary>
    class TestDataSet : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "cf2k_" + Guid.NewGuid().ToString("N"));
        MainForm form;

        static TestDataSet()
        {
            // Under the test host, Application.ExecutablePath is the SDK's testhost, not this folder.
            typeof(SystemSettings).GetProperty("SystemPath").SetValue(null, AppDomain.CurrentDomain.BaseDirectory);
        }

        public TestDataSet()
        {
            Directory.CreateDirectory(Folder);
            File.Delete(SystemSettings.IniFilePath);
        }

        public string HeaderPath => Path.Combine(Folder, "1234.hed");

        public TestDataSet Write(string ext, params string[] lines)
        {
            File.WriteAllText(Path.Combine(Folder, "1234." + ext), string.Join("\r\n", lines) + "\r\n",
                Encoding.GetEncoding("Shift_JIS"));
            return this;
        }

        /// <summary>
        /// Two parcels (1 and 2, 01-001 本町一丁目) and one 筆界未定 parcel (3, 01-002 本町二丁目) with two
        /// constituents, three 10 m squares side by side; eight boundary points; parcel 1 has one
        /// 地図番号 sub-record and parcel 2 two.
        /// </summary>
        public static TestDataSet Sample(string 実施区分 = "1")
        {
            return new TestDataSet()
                .Write("hed", "1234,見本市,見本地区," + 実施区分)
                .Write("atr",
                    "01,001,本町,一丁目,1,1,20200401,3,150.25,A001,ﾔﾏﾀﾞ,山田太郎,1000001,東京都,0",
                    "AB12",
                    "01,001,本町,一丁目,2,1,20200401,1,98.5,A002,ｽｽﾞｷ,鈴木花子,1000002,東京都,0",
                    "AB12",
                    "AB13",
                    "01,002,本町,二丁目,3,3,20200401,0,50,,,,,,0")
                .Write("pnt",
                    "P1,1000.0,2000.0,10.5,1,1,1,202004,2,2,0",
                    "P2,1000.0,2010.0,10.5,1,1,1,202004,2,2,0",
                    "P3,1010.0,2010.0,10.5,1,1,1,202004,2,2,0",
                    "P4,1010.0,2000.0,10.5,1,1,1,202004,2,2,0",
                    "P5,1000.0,2020.0,10.5,1,1,1,202004,2,2,0",
                    "P6,1010.0,2020.0,10.5,1,1,1,202004,2,2,0",
                    "P7,1020.0,2000.0,10.5,1,1,1,202004,2,2,0",
                    "P8,1020.0,2010.0,10.5,1,1,1,202004,2,2,0")
                .Write("pol",
                    "01,001,1,5", "P1,1", "P4,1", "P3,1", "P2,1", "P1,0",
                    "01,001,2,5", "P2,1", "P3,1", "P6,1", "P5,1", "P2,0",
                    "01,002,3,5", "P4,1", "P7,1", "P8,1", "P3,1", "P4,0")
                .Write("und",
                    "01,002,本町,二丁目,3-1,1,20200401,1,25,A003,ﾀﾅｶ,田中一郎,1000003,東京都,0",
                    "01,002,本町,二丁目,3-2,1,20200401,1,25,A004,ｻﾄｳ,佐藤次郎,1000004,東京都,0");
        }

        /// <summary>
        /// A shown main window with this set opened in it; closed when the set is disposed.
        /// </summary>
        public MainForm Open()
        {
            form = new MainForm();
            form.Show();
            form.OpenDataSet(HeaderPath);
            return form;
        }

        /// <summary>
        /// Lets the map view's timed draw pass run to its end (the view stops its timer then), so that
        /// no timer of a closed view is left running.
        /// </summary>
        public static void FinishDrawPass()
        {
            var until = DateTime.Now.AddSeconds(10);
            while (DrawDataset.AlreadyDrawItemCount != -1 && DateTime.Now < until)
                System.Windows.Forms.Application.DoEvents();
        }

        public void Dispose()
        {
            if (form != null)
            {
                FinishDrawPass();
                form.Dispose();
            }
            Directory.Delete(Folder, true);
            File.Delete(SystemSettings.IniFilePath);
        }
    }
}
