/*
 * Checks that the main window's position and size survive a close and reopen through
 * FormatChecker.ini, and how SystemSettings reads and writes that file's values. TestDataSet
 * deletes the ini file when created and when disposed, so each test starts with no saved values.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace FormatChecker.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainFormReopensWhereItWasClosed()
        {
            using (new TestDataSet())
            {
                using (var form = new MainForm())
                {
                    form.Show();
                    // With no data set opened, the status bar's scale label is empty.
                    Assert.Equal("", ((StatusStrip)form.Controls.Find("MainStatus", true)[0]).Items["ScaleLabel"].Text);
                    form.Location = new Point(120, 80);
                    form.Size = new Size(700, 500);
                    form.Close();
                }
                // Closing the form writes the ini file, and the second form reads its location,
                // size and state back from it.
                Assert.True(File.Exists(SystemSettings.IniFilePath));

                using (var form = new MainForm())
                {
                    form.Show();
                    Assert.Equal(new Point(120, 80), form.Location);
                    Assert.Equal(new Size(700, 500), form.Size);
                    Assert.Equal(FormWindowState.Normal, form.WindowState);
                    form.Close();
                }
            }
        }

        [Fact]
        public void IniValuesFollowTheSettingsRules()
        {
            using (new TestDataSet())
            {
                string ini = SystemSettings.IniFilePath;
                // The stored value loses its trailing space but keeps its inner '=', which reads
                // back as part of the value.
                SystemSettings.SetIniValue("地図番号", "前回", "値=12 ", ini);
                Assert.Equal("値=12", SystemSettings.GetIniValue("地図番号", "前回", ini));

                SystemSettings.SetIniValue("メイン", "WindowLocation", "10,20", ini);
                Assert.Equal(new Point(10, 20), SystemSettings.MainWindowLocation);
                // WindowLocation must be exactly two integers. Three parts or a non-number give
                // Point.Empty rather than an error.
                SystemSettings.SetIniValue("メイン", "WindowLocation", "10,20,30", ini);
                Assert.Equal(Point.Empty, SystemSettings.MainWindowLocation);
                SystemSettings.SetIniValue("メイン", "WindowLocation", "a,5", ini);
                Assert.Equal(Point.Empty, SystemSettings.MainWindowLocation);

                SystemSettings.MainWindowState = FormWindowState.Maximized;
                Assert.Equal(FormWindowState.Maximized, SystemSettings.MainWindowState);
                // An unknown state name reads back as Normal, and a missing key reads as an empty
                // string.
                SystemSettings.SetIniValue("メイン", "WindowState", "Huge", ini);
                Assert.Equal(FormWindowState.Normal, SystemSettings.MainWindowState);
                Assert.Equal("", SystemSettings.GetIniValue("メイン", "無い", ini));
            }
        }
    }
}
