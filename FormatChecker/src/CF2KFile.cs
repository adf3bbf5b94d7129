/*
 * Loads a dataset named by its header file into static, process-wide state. The header is read
 * first, then each file with the same base name and another listed extension, and the records are
 * parsed into typed parcels, villages, points, polygons and undecided parts. The collections are
 * cleared together only after the header has been read, so a header that fails leaves the previous
 * dataset intact. A missing file has no entry anywhere, while a file that exists but fails to open
 * or decode is listed in FileErrors instead of Records. Points are loaded before polygons, because
 * polygon vertices take their coordinates from them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FormatChecker
{
    /// <summary>
    /// 開いているデータセット：ヘッダーファイル（*.hed）と、同じ名前で拡張子の異なる各ファイル。
    /// 各ファイルは Shift-JIS のテキストで、１行が１レコード、項目はカンマ区切り（README 参照）。
    /// </summary>
    static class CF2KFile
    {
        /// <summary>
        /// データセットのファイルの種類（拡張子）
        /// </summary>
        public static readonly string[] Extensions = { "hed", "atr", "pol", "map", "cos", "pnt", "tcp", "und", "lin" };

        /// <summary>hed：実施区分の位置</summary>
        const int 実施区分Index = 3;
        /// <summary>atr の筆レコード、und のレコードの項目数（CF2KUndecidedPart の項目）</summary>
        public const int ChibanFieldCount = 15;
        /// <summary>atr の地図番号レコードの項目数</summary>
        public const int MapNumberFieldCount = 1;
        /// <summary>pol の筆レコード（大字コード, 小字コード, 地番, 筆界点数）の項目数</summary>
        public const int PolygonFieldCount = 4;
        /// <summary>pol の筆界点レコード（筆界点名称, 線分種別）の項目数</summary>
        public const int PolygonPointFieldCount = 2;

        /// <summary>
        /// レコード１件：行番号（1から）と項目
        /// </summary>
        public class Record
        {
            /// <summary>
            /// This counts every physical line, blank ones included, so it matches the line number
            /// in the file even though blank lines are not kept as records.
            /// </summary>
            public int RowIndex;
            public string[] Fields;
        }

        /// <summary>
        /// 開いているヘッダーファイルのパス（開くまでは空）
        /// </summary>
        public static string HeaderFilePath { get; private set; } = string.Empty;

        /// <summary>
        /// Load sets this from the header's 実施区分 code. It stays 不明 until a dataset loads, and also
        /// when that code is missing or outside the known ranges.
        /// </summary>
        public static ファイル種類 FormatType { get; private set; } = ファイル種類.不明;

        /// <summary>
        /// 存在したファイルの名前（拡張子 → ファイル名）
        /// </summary>
        public static Dictionary<string, string> FileNames { get; } = new Dictionary<string, string>();

        /// <summary>
        /// 読めたファイルの空行以外のレコード（拡張子 → レコード）
        /// </summary>
        public static Dictionary<string, List<Record>> Records { get; } = new Dictionary<string, List<Record>>();

        /// <summary>
        /// 存在するが開けなかった・読めなかったファイル（拡張子 → ファイルオープン異常／ファイルリード異常）
        /// </summary>
        public static Dictionary<string, LogInfo.ErrMess> FileErrors { get; } = new Dictionary<string, LogInfo.ErrMess>();

        /// <summary>
        /// Load clears these lists before filling them, so they only ever describe the most
        /// recently opened dataset.
        /// </summary>
        public static List<CF2KChiban> Chibans { get; } = new List<CF2KChiban>();
        public static List<CF2KLvil> Lvils { get; } = new List<CF2KLvil>();
        public static List<CF2KSvil> Svils { get; } = new List<CF2KSvil>();
        public static List<CF2KPoint> Points { get; } = new List<CF2KPoint>();
        public static List<CF2KPolygon> Polygons { get; } = new List<CF2KPolygon>();
        public static List<CF2KUndecidedPart> UndecidedParts { get; } = new List<CF2KUndecidedPart>();

        /// <summary>
        /// The exception fallbacks make any bytes that are not valid Shift-JIS throw
        /// DecoderFallbackException instead of being replaced silently. ReadFile turns that
        /// exception into a read error.
        /// </summary>
        static Encoding ShiftJis => Encoding.GetEncoding("Shift_JIS", EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);

        /// <summary>
        /// ヘッダーファイルと同名の各ファイルを読み込む。ヘッダーファイルが開けない・読めない場合は
        /// 例外になり、それまでのデータセットはそのまま残る。
        /// </summary>
        public static void Load(string headerFilePath)
        {
            List<Record> header;
            // The header is read before anything is cleared. An exception here propagates to the
            // caller, and the earlier dataset stays as it was.
            using (var reader = new StreamReader(headerFilePath, ShiftJis))
            {
                header = ReadRecords(reader);
            }

            // The lists are static and are appended to below, so they must be emptied first or two
            // datasets would mix.
            foreach (var list in new System.Collections.IList[] { Chibans, Lvils, Svils, Points, Polygons, UndecidedParts })
                list.Clear();
            FileNames.Clear();
            Records.Clear();
            FileErrors.Clear();

            HeaderFilePath = headerFilePath;
            FileNames["hed"] = Path.GetFileName(headerFilePath);
            Records["hed"] = header;
            // Skip(1) leaves out "hed", which has already been read above.
            foreach (var ext in Extensions.Skip(1))
            {
                ReadFile(ext, Path.ChangeExtension(headerFilePath, ext));
            }

            int 実施区分コード;
            // Only the fourth field of the first header record is used. If there is no header
            // record or that field is missing, TryParse gets an empty string, fails, and leaves
            // the code at 0.
            string[] hed = header.Count > 0 ? header[0].Fields : new string[0];
            int.TryParse(hed.Length > 実施区分Index ? hed[実施区分Index] : "", out 実施区分コード);
            // For example, a code equal to 街区境界調査図 gives 街区境界調査データ, a code between 国土調査法に基づく地籍図
            // and その他 inclusive gives 一般地籍調査データ, and 0 or any other value gives 不明.
            FormatType = 実施区分コード == (int)実施区分.街区境界調査図 ? ファイル種類.街区境界調査データ
                : ((int)実施区分.国土調査法に基づく地籍図 <= 実施区分コード && 実施区分コード <= (int)実施区分.その他)
                    ? ファイル種類.一般地籍調査データ : ファイル種類.不明;
            // The expected point record length depends on the format: 12 fields for block boundary
            // data, otherwise 11. It is static and must be set before the pnt records are filtered
            // on the lines below.
            CF2KPoint.FieldCount = FormatType == ファイル種類.街区境界調査データ ? 12 : 11;

            LoadChibans(RecordsOf("atr"));
            // Point records of any other length are dropped silently. Points must be filled before
            // LoadPolygons runs, because that method looks up vertex coordinates here.
            Points.AddRange(RecordsOf("pnt").Where(r => r.Fields.Length == CF2KPoint.FieldCount).Select(r => new CF2KPoint(r.Fields)));
            LoadPolygons(RecordsOf("pol"));
            // und records are expected to have the same 15 fields as an atr parcel record.
            UndecidedParts.AddRange(RecordsOf("und").Where(r => r.Fields.Length == ChibanFieldCount).Select(r => new CF2KUndecidedPart(r.Fields)));
        }

        /// <summary>
        /// 読み込んだ筆のうち条件に合うもの。コードが空（null）なら全てに合う。
        /// 地番は、前方一致なら入力で始まるもの、そうでなければ等しいもの。空なら全てに合う。
        /// </summary>
        public static IEnumerable<CF2KChiban> SearchChiban(string 大字コード, string 小字コード, string 地番, bool 前方一致)
        {
            // Codes are compared ordinally and ignore case, while 地番 is case-sensitive. For
            // example, 地番 "12" with 前方一致 matches "12", "12-3" and "120"; without it, only "12"
            // matches. The query is lazy, so it runs against whatever Chibans holds when it is
            // enumerated.
            return Chibans.Where(chiban =>
                (string.IsNullOrEmpty(大字コード) || chiban.大字コード.Equals(大字コード, StringComparison.OrdinalIgnoreCase)) &&
                (string.IsNullOrEmpty(小字コード) || chiban.小字コード.Equals(小字コード, StringComparison.OrdinalIgnoreCase)) &&
                (string.IsNullOrEmpty(地番) || (前方一致 ? chiban.地番.StartsWith(地番, StringComparison.Ordinal) : chiban.地番 == 地番)));
        }

        /// <summary>
        /// 読めたファイルのレコード（ファイルが無い・読めない場合は空）
        /// </summary>
        public static List<Record> RecordsOf(string ext)
        {
            List<Record> records;
            // A missing extension gets a new empty list, so adding to the result never changes
            // Records.
            return Records.TryGetValue(ext, out records) ? records : new List<Record>();
        }

        static void ReadFile(string ext, string path)
        {
            // A file that does not exist gets no entry in FileNames, Records or FileErrors, which
            // lets callers tell missing files apart from unreadable ones.
            if (!File.Exists(path))
            {
                return;
            }
            // The name is recorded before opening, so a file that fails to open is still listed as
            // present.
            FileNames[ext] = Path.GetFileName(path);
            StreamReader reader;
            try
            {
                // Opening is kept apart from reading so that the two failures get different error
                // codes.
                reader = new StreamReader(path, ShiftJis);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                FileErrors[ext] = LogInfo.ErrMess.ファイルオープン異常;
                return;
            }
            using (reader)
            {
                try
                {
                    // On a read failure no Records entry is made and any partly read records are
                    // discarded, so RecordsOf returns an empty list for this extension.
                    Records[ext] = ReadRecords(reader);
                }
                catch (Exception e) when (e is IOException || e is DecoderFallbackException)
                {
                    FileErrors[ext] = LogInfo.ErrMess.ファイルリード異常;
                }
            }
        }

        static List<Record> ReadRecords(StreamReader reader)
        {
            var records = new List<Record>();
            string line;
            for (int row = 1; (line = reader.ReadLine()) != null; row++)
            {
                // A whitespace-only line is skipped but still uses up a row number. Split keeps
                // empty fields and has no quoting, so "a,,b" gives three fields.
                if (line.Trim().Length > 0)
                {
                    records.Add(new Record { RowIndex = row, Fields = line.Split(',') });
                }
            }
            return records;
        }

        /// <summary>
        /// atr：筆レコードと、それに続く地図番号レコード。大字・小字は筆レコードの名称とともに集める。
        /// </summary>
        static void LoadChibans(List<Record> records)
        {
            // Any record that is not 15 fields long is skipped. This includes the 1-field
            // map-number records, which the parcel before them has already counted.
            for (int i = 0; i < records.Count; i++)
            {
                string[] f = records[i].Fields;
                if (f.Length != ChibanFieldCount)
                {
                    continue;
                }
                int subRecordCount = 0;
                // This counts the run of 1-field records right after the parcel. For example,
                // records of 15, 1, 1 and 15 fields give the first parcel a count of 2.
                while (i + 1 + subRecordCount < records.Count && records[i + 1 + subRecordCount].Fields.Length == MapNumberFieldCount)
                {
                    subRecordCount++;
                }
                // Fields 0, 1, 4 and 5 are the codes, 地番 and 筆状態 in the order of
                // MainForm.AtrFieldNames. Fields 2 and 3 are the names used for the village lists
                // below.
                Chibans.Add(new CF2KChiban(f[0], f[1], f[4], f[5], subRecordCount, records[i].RowIndex));
                var lvil = new CF2KLvil(f[0], f[2]);
                // Contains relies on CF2KLvil's equality to keep one entry per village, in the
                // order each first appears.
                if (!Lvils.Contains(lvil))
                {
                    Lvils.Add(lvil);
                }
                var svil = new CF2KSvil(f[0], f[1], f[3]);
                if (!Svils.Contains(svil))
                {
                    Svils.Add(svil);
                }
            }
        }

        /// <summary>
        /// pol：筆レコードと、それに続く筆界点レコード。座標・標高・筆界点の状態は同名の筆界点情報（pnt）から取る。
        /// </summary>
        static void LoadPolygons(List<Record> records)
        {
            // Points are keyed by name. When two points share a name, the later one wins.
            var points = new Dictionary<string, CF2KPoint>();
            foreach (var point in Points)
            {
                points[point.筆界点名称] = point;
            }
            // polygon stays null until the first 4-field record, so vertex records before any
            // parcel record are ignored.
            CF2KPolygon polygon = null;
            foreach (var record in records)
            {
                string[] f = record.Fields;
                if (f.Length == PolygonFieldCount)
                {
                    // f[3], the number of boundary points, is passed through as given and is not
                    // checked against the vertex records that follow.
                    polygon = new CF2KPolygon(new CF2KChiban(f[0], f[1], f[2], string.Empty, 0, record.RowIndex), f[3]);
                    Polygons.Add(polygon);
                }
                else if (f.Length == PolygonPointFieldCount && polygon != null)
                {
                    CF2KPoint point;
                    // For a name with no point, the vertex keeps its name and line type but takes
                    // the coordinate and state values of CF2KPoint.Empty.
                    points.TryGetValue(f[0], out point);
                    point = point ?? CF2KPoint.Empty;
                    polygon.Add(new CF2KPolygonPoint(f[0], point.X座標, point.Y座標, point.標高, f[1], point.筆界点の状態), record.RowIndex);
                }
            }
        }
    }
}
