/*
 * Checks the data sets loaded into CF2KFile and logs every problem as an error. Run gathers
 * findings into a list through a local add delegate. The checks cover missing files, file errors
 * recorded by CF2KFile, empty files, records with the wrong field count, duplicate point names and
 * duplicate 地番 values, and CheckPolygon adds per-polygon structure checks. Only after every check
 * has run are the findings sorted, first by the order of CF2KFile.Extensions and then by row, and
 * written with LogInfo.LogWrite. As a result, the log order does not depend on which check found a
 * problem.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FormatChecker
{
    /// <summary>
    /// 読み込んだデータセット（CF2KFile）のチェック。結果は LogInfo.LogWrite でファイル種類ごと、行の順に記録する。
    /// </summary>
    static class CF2KCheck
    {
        /// <summary>
        /// 無いとエラーになるファイルの種類
        /// </summary>
        public static readonly string[] RequiredExtensions = { "atr", "pol", "pnt" };

        /// <summary>
        /// ファイルの種類ごとの、正しいレコードの項目数
        /// </summary>
        static readonly Dictionary<string, Func<int, bool>> FieldCounts = new Dictionary<string, Func<int, bool>>
        {
            { "atr", n => n == CF2KFile.ChibanFieldCount || n == CF2KFile.MapNumberFieldCount },
            { "pol", n => n == CF2KFile.PolygonFieldCount || n == CF2KFile.PolygonPointFieldCount },
            { "pnt", n => n == CF2KPoint.FieldCount },
            { "und", n => n == CF2KFile.ChibanFieldCount },
        };

        /// <summary>
        /// One pending log entry whose fields mirror LogWrite's arguments, except the error kind,
        /// which is always エラー.
        /// </summary>
        class Finding
        {
            public string Ext;
            public int LineNo;
            public LogInfo.InspNo InspNo;
            public string ItemName;
            public LogInfo.ErrMess ErrMess;
            public string KeyItem;
        }

        public static void Run()
        {
            var findings = new List<Finding>();
            Action<string, int, LogInfo.InspNo, string, LogInfo.ErrMess, string> add = (ext, line, inspNo, item, errMess, key) =>
                findings.Add(new Finding { Ext = ext, LineNo = line, InspNo = inspNo, ItemName = item, ErrMess = errMess, KeyItem = key });

            // ファイル存在チェック
            foreach (var ext in RequiredExtensions.Where(ext => !CF2KFile.FileNames.ContainsKey(ext)))
            {
                add(ext, 0, LogInfo.InspNo.ファイル存在チェック, "", LogInfo.ErrMess.ファイルが見つかりません, "");
            }
            foreach (var error in CF2KFile.FileErrors)
            {
                add(error.Key, 0, LogInfo.InspNo.ファイル存在チェック, "", error.Value, "");
            }
            foreach (var records in CF2KFile.Records.Where(records => records.Value.Count == 0))
            {
                add(records.Key, 0, LogInfo.InspNo.ファイル存在チェック, "", LogInfo.ErrMess.データが格納されていません, "");
            }

            // ファイル構成チェック
            foreach (var fieldCount in FieldCounts)
            {
                // Each file type's predicate is applied to every record of that type; e.g. a pnt
                // record with 7 fields, when that is not CF2KPoint.FieldCount, is logged with the
                // key "(7)".
                foreach (var record in CF2KFile.RecordsOf(fieldCount.Key).Where(record => !fieldCount.Value(record.Fields.Length)))
                {
                    add(fieldCount.Key, record.RowIndex, LogInfo.InspNo.ファイル構成チェック, "",
                        LogInfo.ErrMess.記録されている項目数が正しくありません, "(" + record.Fields.Length + ")");
                }
            }

            // 筆界点名重複チェック
            var pointNames = new HashSet<string>();
            // Only pnt records with the full field count are read here; malformed ones were
            // already reported above, and their names never enter pointNames.
            foreach (var record in CF2KFile.RecordsOf("pnt").Where(record => record.Fields.Length == CF2KPoint.FieldCount))
            {
                // HashSet.Add returns false on a repeat, so the first occurrence passes and every
                // later one is reported.
                if (!pointNames.Add(new CF2KPoint(record.Fields).筆界点名称))
                {
                    add("pnt", record.RowIndex, LogInfo.InspNo.筆界点名重複チェック, "筆界点名称",
                        LogInfo.ErrMess.筆界点名称が重複しています, "(" + record.Fields[0] + ")");
                }
            }

            // 筆属性重複地番チェック
            var chibans = new HashSet<CF2KChibanBase>();
            // The equality of CF2KChibanBase decides what counts as a duplicate; the Where runs
            // lazily inside the foreach, so each 地番 is added once, and only the later records of a
            // group are reported.
            foreach (var chiban in CF2KFile.Chibans.Where(chiban => !chibans.Add(chiban)))
            {
                add("atr", chiban.RowIndex, LogInfo.InspNo.筆属性重複地番チェック, "地番", LogInfo.ErrMess.地番が重複しています, Key(chiban));
            }

            foreach (var polygon in CF2KFile.Polygons)
            {
                // pointNames has to be complete before this loop, because each polygon's points
                // are checked against it.
                CheckPolygon(polygon, pointNames, add);
            }

            // A finding whose extension is not in Extensions gets IndexOf -1 and sorts first;
            // OrderBy is stable, so findings on the same file and row keep the order in which the
            // checks ran.
            var order = CF2KFile.Extensions.ToList();
            foreach (var finding in findings.OrderBy(f => order.IndexOf(f.Ext)).ThenBy(f => f.LineNo))
            {
                LogInfo.LogWrite(finding.InspNo, LogInfo.ErrorKind.エラー, finding.Ext, finding.LineNo, finding.ItemName,
                    finding.ErrMess, finding.KeyItem);
            }
        }

        /// <summary>
        /// ポリゴン構成チェックと筆界点＿筆長狭物図形情報チェック
        /// </summary>
        static void CheckPolygon(CF2KPolygon polygon, HashSet<string> pointNames,
            Action<string, int, LogInfo.InspNo, string, LogInfo.ErrMess, string> add)
        {
            string key = Key(polygon.Chiban);
            // 筆界点数 is compared as text, so a stored "05" with 5 points is reported as a mismatch.
            if (polygon.筆界点数 != polygon.Points.Count.ToString())
            {
                add("pol", polygon.Chiban.RowIndex, LogInfo.InspNo.ポリゴン構成チェック, "筆界点数",
                    LogInfo.ErrMess.筆界点数と記録されている筆界点の数が一致しません, key);
            }
            // A polygon without points has nothing left to check.
            if (polygon.Points.Count == 0)
            {
                return;
            }
            var last = polygon.Points[polygon.Points.Count - 1];
            // PointRows is indexed in step with Points, and the end-point findings are logged at
            // the last row.
            int lastRow = polygon.PointRows[polygon.PointRows.Count - 1];
            if (polygon.Points[0].筆界点名称 != last.筆界点名称)
            {
                add("pol", lastRow, LogInfo.InspNo.ポリゴン構成チェック, "筆界点名称", LogInfo.ErrMess.筆図形の始点と終点の名称が異なります, key);
            }
            // IsKind also fails when the value does not parse, so a blank or unknown kind is
            // reported.
            if (!IsKind(last.線分種別, 線分種別.最終点))
            {
                add("pol", lastRow, LogInfo.InspNo.ポリゴン構成チェック, "線分種別", LogInfo.ErrMess.筆図形の終点の線分種別が0最終点＿となっていません, key);
            }
            // 同じ２点を往復する線分（向きは問わない）は区切線でなければならない
            for (int i = 0; i < polygon.Lines.Count; i++)
            {
                // Each line is compared with every other line, so both lines of an offending pair
                // are reported, each at its own row.
                var line = polygon.Lines[i];
                if (!IsKind(line.線分種別, 線分種別.区切線) &&
                    polygon.Lines.Where((other, j) => j != i && other.Equals(line)).Any())
                {
                    add("pol", polygon.PointRows[i], LogInfo.InspNo.ポリゴン構成チェック, "線分種別",
                        LogInfo.ErrMess.往復線分の線分種別が5＿区切線＿となっていません, key);
                }
            }
            for (int i = 0; i < polygon.Points.Count; i++)
            {
                // Each point name missing from the pnt names is reported at its own row, with the
                // name as the key.
                if (!pointNames.Contains(polygon.Points[i].筆界点名称))
                {
                    add("pol", polygon.PointRows[i], LogInfo.InspNo.筆界点＿筆長狭物図形情報チェック, "筆界点名称",
                        LogInfo.ErrMess.筆界点が筆界点情報に記録されていません, "(" + polygon.Points[i].筆界点名称 + ")");
                }
            }
        }

        static bool IsKind(string value, 線分種別 kind)
        {
            線分種別 parsed;
            // The value has to parse and equal kind; a value that does not parse returns false
            // instead of throwing.
            return EnumEx.TryParse(value, out parsed) && parsed == kind;
        }

        static string Key(CF2KChibanBase chiban)
        {
            // Builds the key shown in the log, e.g. 大字コード 12, 小字コード 3 and 地番 45 give "(12-3-45)".
            return "(" + chiban.大字コード + "-" + chiban.小字コード + "-" + chiban.地番 + ")";
        }
    }
}
