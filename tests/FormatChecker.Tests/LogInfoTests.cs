/*
 * Exercises LogInfo, a static log of check findings. LogInit resets it from a PROCINFO. LogWrite
 * and LogWriteInsert add entries, and GetLogData reads them back one at a time in sorted order.
 * LogFileOut and GetInspResultInfo turn the entries into the .log file and per-check counts.
 * Because this state is static, as are CF2KFile and SystemSettings, the assembly attribute stops
 * tests from running in parallel. Each test gets its own temp folder and calls LogInit through
 * NewProcInfo before writing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FormatChecker;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FormatChecker.Tests
{
    public class LogInfoTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a fresh uniquely named
        /// folder, which Dispose deletes recursively.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "loginfo_" + Guid.NewGuid().ToString("N"));

        public LogInfoTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Every CHECKFLAG field is set to flagsOn by reflection, and each of the seven extensions
        /// gets file 1234.ext with a data count of 3 before LogInit reads them. A flag changed
        /// later takes effect only after LogInit is called again.
        /// </summary>
        PROCINFO NewProcInfo(bool flagsOn = true)
        {
            var info = new PROCINFO { m_strBasePath = dir, m_strHeadFileName = "1234.hed", m_bLogFileClearFlag = true };
            foreach (var field in typeof(CHECKFLAG).GetFields())
                field.SetValue(info.m_objCheckFlag, flagsOn);
            foreach (var ext in new[] { "hed", "atr", "pol", "pnt", "und", "cos", "lin" })
                info.m_objExecInfoDic[ext] = new EXECINFO { m_strFileName = "1234." + ext, m_iDataCnt = 3 };
            LogInfo.LogInit(info);
            return info;
        }

        static List<string> Entries(PROCINFO info)
        {
            var list = new List<string>();
            // Each true call gives the next entry in order, and the loop ends on the first false.
            while (LogInfo.GetLogData(info, out string file, out int line, out string item, out string mess))
                list.Add(file + ":" + line + ":" + item);
            return list;
        }

        /// <summary>
        /// Every entry uses the same kind and message, so tests differ only in extension, line,
        /// item and check number.
        /// </summary>
        static void Write(string ext, int line, string item, LogInfo.InspNo no = LogInfo.InspNo.ポリゴン構成チェック)
        {
            LogInfo.LogWrite(no, LogInfo.ErrorKind.エラー, ext, line, item, LogInfo.ErrMess.筆図形の始点と終点の名称が異なります, "");
        }

        [Fact]
        public void SwitchedOffFlagDropsItsChecks()
        {
            var info = NewProcInfo();
            // With the point check switched off and the log reset, the pnt entry is dropped and
            // only the pol entry is kept.
            info.m_objCheckFlag.m_bPntChkFlag = false;
            LogInfo.LogInit(info);
            Write("pnt", 3, "筆界点名称", LogInfo.InspNo.筆界点名重複チェック);
            Write("pol", 4, "地番", LogInfo.InspNo.ポリゴン構成チェック);

            Assert.Equal(new[] { "1234.pol:4:地番" }, Entries(info));
            // GetLogInfoCnt returns the number of entries and, through its out parameter, the
            // number of files they cover; here that is 1 and 1.
            Assert.Equal(1, LogInfo.GetLogInfoCnt(out int extCount));
            Assert.Equal(1, extCount);
        }

        [Fact]
        public void LineZeroEntryGoesAfterLastLineZeroAndBeforeDataLines()
        {
            var info = NewProcInfo();
            Write("atr", 2, "a");
            Write("pol", 0, "first");
            Write("pol", 12, "b");
            Write("pol", 30, "c");
            Write("pol", 0, "second");

            Assert.Equal(new[] { "1234.atr:2:a", "1234.pol:0:first", "1234.pol:0:second", "1234.pol:12:b", "1234.pol:30:c" },
                Entries(info));
        }

        [Fact]
        public void LineZeroEntryWithoutEarlierLineZeroGoesBeforeTheFilesDataLines()
        {
            var info = NewProcInfo();
            Write("atr", 2, "a");
            Write("pol", 5, "b");
            Write("pol", 0, "whole file");

            Assert.Equal(new[] { "1234.atr:2:a", "1234.pol:0:whole file", "1234.pol:5:b" }, Entries(info));
        }

        [Fact]
        public void InsertModePlacesPolBeforeAttributeFilesAndAtrByLine()
        {
            var info = NewProcInfo();
            Write("pnt", 1, "p");
            Write("atr", 4, "a4");
            Write("und", 2, "u");
            LogInfo.LogWriteInsert(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, "pol", 7, "pol7",
                LogInfo.ErrMess.筆図形の始点と終点の名称が異なります, "");
            LogInfo.LogWriteInsert(LogInfo.InspNo.筆属性重複地番チェック, LogInfo.ErrorKind.エラー, "atr", 2, "a2",
                LogInfo.ErrMess.地番が重複しています, "");

            Assert.Equal(new[] { "1234.pnt:1:p", "1234.pol:7:pol7", "1234.atr:2:a2", "1234.atr:4:a4", "1234.und:2:u" },
                Entries(info));
        }

        [Fact]
        public void LogFileOutWritesShiftJisCsvAndHonoursClearFlag()
        {
            // Each line is the date, written as year 年, month 月, day 日 without zero padding,
            // followed by the file, line, item, and message plus detail. With the clear flag on,
            // the second LogFileOut call rewrites the file, so it holds a single line.
            var info = NewProcInfo();
            LogInfo.LogWrite(LogInfo.InspNo.筆属性重複地番チェック, LogInfo.ErrorKind.エラー, "atr", 5, "地番",
                LogInfo.ErrMess.地番が重複しています, "(12-3)");
            LogInfo.LogFileOut(info);
            LogInfo.LogFileOut(info);

            string path = Path.Combine(dir, "1234.log");
            var sjis = Encoding.GetEncoding("Shift_JIS");
            var lines = File.ReadAllLines(path, sjis);
            var now = DateTime.Now;
            string expected = string.Format("{0}年{1}月{2}日,1234.atr,5,地番,地番が重複しています。(12-3)", now.Year, now.Month, now.Day);
            Assert.Equal(new[] { expected }, lines);

            // With the clear flag off, LogFileOut appends, so the same entry now appears twice.
            info.m_bLogFileClearFlag = false;
            LogInfo.LogFileOut(info);
            Assert.Equal(new[] { expected, expected }, File.ReadAllLines(path, sjis));
        }

        [Fact]
        public void ResultInfoCountsErrorsAndWarningsPerCheck()
        {
            // Two errors under ポリゴン構成チェック and one 注意 under another check. m_iErrCnt counts only
            // the errors (2), and each list is indexed by the InspNo value. m_iPntCnt comes from
            // pnt's data count of 9, and m_iLinCnt from lin's count of 3.
            var info = NewProcInfo();
            info.m_objExecInfoDic["pnt"].m_iDataCnt = 9;
            Write("pol", 3, "x", LogInfo.InspNo.ポリゴン構成チェック);
            Write("pol", 4, "y", LogInfo.InspNo.ポリゴン構成チェック);
            LogInfo.LogWrite(LogInfo.InspNo.地区別_筆長狭物図形情報チェック, LogInfo.ErrorKind.注意, "hed", 1, "z",
                LogInfo.ErrMess.街区数が不一致です, "");

            LogInfo.GetInspResultInfo(info, out INSP_RESULT_INFO result);

            Assert.Equal(2, result.m_iErrCnt);
            Assert.Equal(2, result.m_objErrorCntList[(int)LogInfo.InspNo.ポリゴン構成チェック]);
            Assert.Equal(1, result.m_objWarningCntList[(int)LogInfo.InspNo.地区別_筆長狭物図形情報チェック]);
            Assert.Equal(0, result.m_objErrorCntList[(int)LogInfo.InspNo.地区別_筆長狭物図形情報チェック]);
            Assert.Equal(9, result.m_iPntCnt);
            Assert.Equal(3, result.m_iLinCnt);
        }
    }
}
