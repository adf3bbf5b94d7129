/*
 * Holds one parcel's boundary from the .pol file. The parcel and its recorded point count are set
 * first, then Add is called once per boundary point. Add keeps Points and PointRows parallel and
 * builds Lines between consecutive points.
 */
using System.Collections.Generic;

namespace FormatChecker
{
    /// <summary>
    /// 筆・長狭物図形情報（.pol）の筆１つ：筆レコードとそれに続く筆界点レコード
    /// </summary>
    class CF2KPolygon
    {
        /// <summary>
        /// 筆（大字コード, 小字コード, 地番）と筆レコードの行番号
        /// </summary>
        public CF2KChiban Chiban { get; private set; }

        /// <summary>
        /// 筆レコードに記録されている筆界点数
        /// </summary>
        public string 筆界点数 { get; private set; }

        /// <summary>
        /// 外周の筆界点（記録順）
        /// </summary>
        public List<CF2KPolygonPoint> Points { get; } = new List<CF2KPolygonPoint>();

        /// <summary>
        /// 各筆界点レコードの行番号（Points と同じ順）
        /// </summary>
        public List<int> PointRows { get; } = new List<int>();

        /// <summary>
        /// 外周の線分（筆界点 i から i+1 へ、線分種別は始点のもの）
        /// </summary>
        public List<CF2KPolygonLine> Lines { get; } = new List<CF2KPolygonLine>();

        public CF2KPolygon(CF2KChiban chiban, string 筆界点数)
        {
            this.Chiban = chiban;
            this.筆界点数 = 筆界点数;
        }

        public void Add(CF2KPolygonPoint point, int row)
        {
            // The first point opens no segment. Each later point adds a segment from the previous
            // point, typed by that previous point's 線分種別: for P1, P4, P3 this gives P1→P4 and
            // P4→P3. No segment from the last point back to the first is added here.
            if (Points.Count > 0)
            {
                var last = Points[Points.Count - 1];
                Lines.Add(new CF2KPolygonLine(last, point, last.線分種別));
            }
            Points.Add(point);
            PointRows.Add(row);
        }
    }
}
