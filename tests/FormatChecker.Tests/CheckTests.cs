/*
 * Runs the whole format check end to end. Each test writes a sample data set to disk through
 * TestDataSet, opens it in the main form, runs the check, and reads back the Shift_JIS log written
 * beside the header. The expected log lines fix each message's text and the order of the entries.
 * The tests also check the status left in SystemSettings and the form's result list, which
 * reopening a set empties.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace FormatChecker.Tests
{
    public class CheckTests
    {
        /// <summary>
        /// Cuts each log line after its first comma, dropping the date column so the expected text
        /// does not depend on the day; a line with no comma gives IndexOf -1 and is kept whole.
        /// </summary>
        static string[] LogLines(TestDataSet set) =>
            File.ReadAllLines(Path.Combine(set.Folder, "1234.log"), Encoding.GetEncoding("Shift_JIS"))
                .Select(line => line.Substring(line.IndexOf(',') + 1)).ToArray();

        [Fact]
        public void EachFaultGivesItsMessageOnceWithItsFileAndLine()
        {
            using (var set = TestDataSet.Sample()
                .Write("atr",
                    "01,001,本町,一丁目,1,1,20200401,3,150.25,A001,ﾔﾏﾀﾞ,山田太郎,1000001,東京都,0",
                    "01,001,本町,一丁目,1,1,20200401,3,150.25,A001,ﾔﾏﾀﾞ,山田太郎,1000001,東京都",
                    "01,001,本町,一丁目,2,1,20200401,1,98.5,A002,ｽｽﾞｷ,鈴木花子,1000002,東京都,0",
                    "01,001,本町,一丁目,2,1,20200401,1,98.5,A002,ｽｽﾞｷ,鈴木花子,1000002,東京都,0")
                .Write("pol",
                    "01,001,1,6", "P1,1", "P4,1", "P3,1", "P2,1", "P1,0",
                    "01,001,2,5", "P2,1", "P3,1", "P6,1", "P5,1", "P9,1",
                    "01,002,3,6", "P4,1", "P7,5", "P8,1", "P7,1", "P3,1", "P4,0")
                .Write("cos")
                .Write("map", "M1"))
            {
                // A file that opens but fails to read: a link to this process's memory, which has no page at 0.
                File.Delete(Path.Combine(set.Folder, "1234.und"));
                System.Diagnostics.Process.Start("ln", "-s /proc/self/mem " + Path.Combine(set.Folder, "1234.und")).WaitForExit();
                File.AppendAllText(Path.Combine(set.Folder, "1234.pnt"), "P1,1000.0,2000.0,10.5,1,1,1,202004,2,2,0\r\n");
                // The map file is held with FileShare.None only around set.Open(); the lock is
                // released again before RunCheck runs.
                using (new FileStream(Path.Combine(set.Folder, "1234.map"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    set.Open();
                }
                // The form shown by set.Open() is taken as the last entry of
                // Application.OpenForms.
                var form = (MainForm)Application.OpenForms.Cast<Form>().Last();
                form.RunCheck();

                Assert.Equal(new[]
                {
                    "1234.atr,2,,記録されている項目数が正しくありません。(14)",
                    "1234.atr,4,地番,地番が重複しています。(01-001-2)",
                    "1234.pol,1,筆界点数,筆界点数と記録されている筆界点の数が一致しません。(01-001-1)",
                    "1234.pol,12,筆界点名称,筆図形の始点と終点の名称が異なります。(01-001-2)",
                    "1234.pol,12,線分種別,筆図形の終点の線分種別が 0（最終点）となっていません。(01-001-2)",
                    "1234.pol,12,筆界点名称,筆界点が筆界点情報に記録されていません。(P9)",
                    "1234.pol,16,線分種別,往復線分の線分種別が 5（区切線）となっていません。(01-002-3)",
                    "1234.map,0,,ファイルがオープンできません。",
                    "1234.cos,0,,データが格納されていません。",
                    "1234.pnt,9,筆界点名称,筆界点名称が重複しています。(P1)",
                    "1234.und,0,,ファイルのリードエラーが発生しました。",
                }, LogLines(set));
                Assert.Equal(CheckStatus.ErrorOccurred, SystemSettings.CheckStatus);
                var results = (ListView)form.Controls.Find("ResultList", true).Single();
                // One result row per log entry, so the eleven findings above give eleven rows.
                Assert.Equal(11, results.Items.Count);
                form.OpenDataSet(set.HeaderPath);
                Assert.Empty(results.Items);
            }
        }

        [Fact]
        public void MissingFileIsReportedAndACleanSetIsChecked()
        {
            using (var set = TestDataSet.Sample())
            {
                // An untouched sample logs nothing and leaves the status at Checked; deleting pol
                // and reopening then yields only a line-0 not-found entry.
                var form = set.Open();
                form.RunCheck();
                Assert.Empty(LogLines(set));
                Assert.Equal(CheckStatus.Checked, SystemSettings.CheckStatus);

                File.Delete(Path.Combine(set.Folder, "1234.pol"));
                form.OpenDataSet(set.HeaderPath);
                form.RunCheck();
                Assert.Equal(new[] { "1234.pol,0,,ファイルが見つかりません。" }, LogLines(set));
            }
        }
    }
}
