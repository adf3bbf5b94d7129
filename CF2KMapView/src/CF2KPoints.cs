/*
 * Stores vertices as a list of parts, each a list of XY, and exposes them as one flattened
 * sequence. Count, the indexer, ToXYArray, enumeration and ToPOINTs read a flat array built on
 * demand by RefreshCacheXYs. Each mutating method calls ClearCacheXYs so the next read rebuilds
 * that array. A flat index is mapped to a part by subtracting the sizes of the earlier parts.
 * GetBounds and GetArea walk the parts directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;

namespace FormatChecker
{
    /// <summary>
    /// 座標値群
    /// </summary>
    [Serializable, System.Runtime.InteropServices.ComVisible(false), DebuggerDisplay("PartsCount={PartsCount}, Count={Count}")]
    public class CF2KPoints : IEnumerable, IEnumerator
    {
        /// <summary>
        /// 単図形の点列群
        /// </summary>
        List<List<XY>> Parts;

        /// <summary>
        /// キャッシュ
        /// </summary>
        [NonSerialized]
        XY[] CacheAllXYs;

        /// <summary>
        /// 現在位置 or -1
        /// </summary>
        [NonSerialized]
        int CurrentPosition = -1;

        /// <summary>
        /// キャッシュされている XYs と一致するか
        /// ・一致しない場合は再計算
        /// </summary>
        [NonSerialized]
        int CountAll = -1;

        /// <summary>
        /// Starts with zero parts; the first Add creates part 0.
        /// </summary>
        public CF2KPoints()
        {
            Parts = new List<List<XY>>();
        }

        /// <param name="src">コピー元</param>
        /// <exception cref="ArgumentNullException"></exception>
        public CF2KPoints(CF2KPoints src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            // Each part is copied into a new list, so adding or removing points on the copy leaves
            // the source unchanged.
            Parts = src == null ?
                new List<List<XY>>() : src.Parts.Select(_part => _part.ToList()).ToList();
        }

        /// <summary>
        /// 与えられた XY の enumerable をコピーして作る
        /// </summary>
        /// <param name="xys"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public CF2KPoints(IEnumerable<XY> xys)
        {
            if (xys == null) throw new ArgumentNullException("xys");
            // The whole sequence becomes a single part, read once here.
            Parts = xys == null ?
                new List<List<XY>>() : new List<List<XY>> { new List<XY>(xys) };
        }

        /// <summary>
        /// 与えられた List<List<XY>> をそのまま保持する場合
        /// </summary>
        /// <param name="refPartsAll">参照先</param>
        /// <exception cref="ArgumentNullException"></exception>
        private CF2KPoints(List<List<XY>> refPartsAll)
        {
            if (refPartsAll == null)
            {
                throw new ArgumentNullException("refPartsAll");
            }
            // The list is adopted as it is, without copying, so the callers shown (Clone and
            // PartsVertexPoints) pass freshly built lists.
            Parts = refPartsAll;
        }

        /// <summary>
        /// クローンを作る
        /// </summary>
        /// <returns></returns>
        public CF2KPoints Clone()
        {
            // Each part list is copied, so the clone's parts are independent. Its cache starts
            // empty and is built on its first read.
            return new CF2KPoints(this.Parts.Select(part => new List<XY>(part)).ToList());
        }

        /// <summary>
        /// XY座標のリストを返す
        /// </summary>
        /// <returns></returns>
        public XY[] ToXYArray()
        {
            // ToArray returns a copy of the cache, so changes to the returned array do not affect
            // this object.
            RefreshCacheXYs();
            return CacheAllXYs.ToArray();
        }

        #region IEnumerable インターフェイスの実装
        /// <summary>
        /// IEnumerable インターフェイスの実装
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            // Each enumeration walks its own copy of the points, so nested loops over the same set
            // keep separate positions.
            CurrentPosition = -1;
            return ToXYArray().GetEnumerator();
        }

        /// <summary>
        /// IEnumerable インターフェイスの実装
        /// </summary>
        public virtual bool MoveNext()
        {
            // MoveNext, Current and Reset move their own cursor, CurrentPosition, apart from the
            // array enumerator that GetEnumerator returns. Example: Count 3 and position 2 give 3
            // <= 3, so the call returns false.
            int cnt = this.Count;
            if (cnt <= CurrentPosition + 1) return false;
            if (cnt < 1) return false;
            ++CurrentPosition;
            return true;
        }

        /// <summary>
        /// IEnumerable インターフェイスの実装
        /// </summary>
        public virtual object Current
        {
            get
            {
                // This reads through the indexer, so calling it before the first MoveNext
                // (position -1) throws ArgumentOutOfRangeException.
                return this[this.CurrentPosition];
            }
        }

        /// <summary>
        /// タイトル：IEnumerable インターフェイスの実装
        /// </summary>
        public virtual void Reset()
        {
            this.CurrentPosition = -1;
        }
        #endregion IEnumerable インターフェイスの実装


        /// <summary>
        /// パートの数
        /// </summary>
        public int PartsCount
        {
            get
            {
                return Parts.Count;
            }
        }

        /// <summary>
        /// An out-of-range part index gives -1 instead of throwing.
        /// </summary>
        internal int PartsVertexCount(int index)
        {
            if (index < 0 || Parts.Count <= index)
            {
                return -1;
            }
            return Parts[index].Count;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal IEnumerable<List<XY>> GetPartsXYs()
        {
            // Returns the stored part lists themselves, not copies. Changes made through them do
            // not clear the flat cache.
            return Parts;
        }

        /// <summary>
        /// 指定した index が指す座標値を複製して返す（要素は 座標値のみを持つ）
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public CF2KPoints PartsVertexPoints(int index)
        {
            // An out-of-range part index gives null.
            if (index < 0 || Parts.Count <= index)
            {
                return null;
            }
            return new CF2KPoints( // 座標値のみを持つ Points
                new List<List<XY>> {
                    Parts[index].ToList()  // 要素の複製
                }
            );
        }

        /// <summary>
        /// 格納されているXY座標値の数
        /// </summary>
        public int Count
        {
            get
            {
                // Count comes from the flattened cache, so the first read after any change
                // rebuilds the whole array.
                return RefreshCacheXYs();
            }
        }

        /// <summary>
        /// 座標値の追加
        /// </summary>
        /// <param name="xy"></param>
        public void Add(XY xy)
        {
            //点列群の個数
            int lastPartIndex = Parts.Count - 1;
            // Points always go onto the last part. The only part created here is the first one,
            // when none exist.
            if (Parts.Count < 1)
            {
                //点列群が 1つも未登録なら、0番目に追加
                Parts.Add(new List<XY>());
                lastPartIndex = 0;
            }

            Parts[lastPartIndex].Add(xy);

            // Drops the flat cache so the new point shows up in Count and the indexer.
            ClearCacheXYs();
        }

        /// <summary>
        /// 座標値を XY にして追加
        /// </summary>
        /// <param name="x">x座標値</param>
        /// <param name="y">y座標値</param>
        public void Add(double x, double y)
        {
            this.Add(new XY(x, y));
        }

        /// <summary>
        /// インデックスを指定して座標値の取得
        /// </summary>
        /// <param name="index">座標値のインデックス</param>
        /// <returns>座標値</returns>
        public XY this[int index]
        {
            get
            {
                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException("index が 0 未満です。");
                }
                // Rebuilds the cache if needed, so the upper bound is the total across all parts.
                int cnt = RefreshCacheXYs();
                if (cnt <= index)
                {
                    throw new ArgumentOutOfRangeException("index が 上限を超えています。");
                }
                return this.CacheAllXYs[index];
            }
            set
            {
                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException("index が 0 未満です。");
                }
                // Walks the parts, adding up their sizes, to find which part holds the flat index.
                // Example: part sizes [3, 2] and index 4 give vertex 1 of the second part. An
                // index past the end leaves everything unchanged and throws nothing.
                int nCountAlready = 0;
                foreach (var part in Parts)
                {
                    if (index < nCountAlready + part.Count)
                    {
                        int nVertexIndex = index - nCountAlready;
                        part[nVertexIndex] = value;
                        ClearCacheXYs();
                        // Returns right away, so only one vertex changes and the cache is cleared
                        // only when something was written.
                        return;
                    }
                    nCountAlready += part.Count;
                }
            }
        }

        /// <summary>
        /// すべての要素を削除
        /// </summary>
        public void Clear()
        {
            // With all parts removed, the next Add creates part 0 again.
            Parts.Clear();
            this.CurrentPosition = -1;

            ClearCacheXYs();
        }

        /// <summary>
        /// 矩形を計算
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.InvalidOperationException">
        /// 座標値が 0 の場合
        /// </exception>
        public Rect2D GetBounds()
        {
            // Reading Count here also refreshes the cache.
            if (Count == 0)
            {
                throw new InvalidOperationException("頂点数が 0 のため計算できません。");
            }

            double minX = double.MaxValue, minY = double.MaxValue;
            double maxX = double.MinValue, maxY = double.MinValue;

            foreach (var part in Parts)
            {
                foreach (var xy in part)
                {
                    minX = minX < xy.X ? minX : xy.X;
                    minY = minY < xy.Y ? minY : xy.Y;
                    maxX = maxX > xy.X ? maxX : xy.X;
                    maxY = maxY > xy.Y ? maxY : xy.Y;
                }
            }
            return new Rect2D(minX, minY, maxX, maxY);
        }


        /// <summary>
        /// 多角形とみなして面積を返す
        /// </summary>
        /// <returns>
        /// 面積[m^2]
        /// 時計回りの場合は +
        /// 反時計回りの場合は -
        /// </returns>
        public double GetArea()
        {
            // Adds the signed area of each part, so parts wound in opposite directions cancel each
            // other. No parts gives 0.
            return Parts.Sum(part => GetArea(part));
        }

        /// <summary>
        /// 多角形とみなして面積を返す
        /// </summary>
        /// <returns>
        /// 面積[m^2]
        /// 時計回りの場合は +
        /// 反時計回りの場合は -
        /// </returns>
        static private double GetArea(IEnumerable<XY> xys)
        {
            double area = 0.0;  // 面積S
            int vs = xys.Count();     // 頂点数
            // Fewer than 3 vertices enclose no area, so the result is 0.
            if (vs < 3)
            {
                return 0;
            }

            for (int p1 = 0; p1 < vs; p1++)
            {
                // The last vertex wraps back to the first, which closes the ring; a repeated
                // closing point only adds a zero term.
                int p2 = p1 == vs - 1 ? 0 : p1 + 1;
                var p1xy = xys.ElementAt(p1);
                var p2xy = xys.ElementAt(p2);
                // Trapezoid form of the shoelace sum. Example: (0,0),(0,1),(1,1),(1,0) gives terms
                // 0, 2, 0, 0, so the sum is 2 and the area is +1 for this clockwise square.
                area = area + (p2xy.X - p1xy.X) * (p2xy.Y + p1xy.Y);
            }
            return area * 0.5;    // 上記の和に0.5を掛けて戻り値とする
        }

        /// <summary>
        /// 点列をウィンドウ内部の矩形座標
        /// Windows での表示用単位に変換する。
        /// </summary>
        /// <param name="rectWindow">ウィンドウの矩形</param>
        /// <param name="rectScope">緯度経度の範囲</param>
        /// <returns>Windows 描画用の単位の配列</returns>
        internal POINT[] ToPOINTs(Rectangle rectWindow, Rect2D rectScope)
        {
            // Both rectangles must be non-empty before any point is mapped.
            if (rectWindow.IsEmpty)
            {
                throw new ArgumentException("rectWindow が空です。");
            }
            if (rectScope.IsEmpty)
            {
                throw new ArgumentException("rectScope が空です。");
            }
            RefreshCacheXYs();

            // Uses the flattened cache, so the result is one array with the boundaries between
            // parts lost.
            XY[] xys = CacheAllXYs;
            POINT[] points = new POINT[xys.Length];
            for (int i = 0; i < xys.Length; i++)
            {
                XY xyWorld = xys[i];
                double nx, ny;
                ViewMath.WorldXYToWindowDouble(rectWindow, rectScope, xyWorld.X, xyWorld.Y, out nx, out ny);
                // Each window coordinate is rounded down through ViewMath.Floor.
                points[i].X = ViewMath.Floor(nx);
                points[i].Y = ViewMath.Floor(ny);
            }
            return points;
        }

        /// <summary>
        /// 指定したインデックスの座標値を削除する
        /// </summary>
        /// <param name="index">座標値のインデックス</param>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public void Remove(int index)
        {
            // Reading Count rebuilds the cache, so the index is checked against the total across
            // all parts.
            if (index < 0 || this.Count <= index)
            {
                throw new ArgumentOutOfRangeException("index が範囲外です。");
            }

            int nCountAll = 0;
            foreach (var part in this.Parts)
            {
                if (index < nCountAll + part.Count)
                {
                    int nIndexInThePart = index - nCountAll;
                    part.RemoveAt(nIndexInThePart);
                    // When a part loses its last vertex, the part itself is removed and PartsCount
                    // drops. Changing Parts inside the foreach works only because the method
                    // returns before the loop moves on.
                    if (part.Count < 1)
                    {
                        // パートが 0 個の場合は削除する。
                        Parts.Remove(part);
                    }

                    ClearCacheXYs();

                    return;
                }
                nCountAll += part.Count;
            }
            // Reached only if the running part sizes never cover the index, even though it passed
            // the Count check.
            throw new ArgumentOutOfRangeException("index が範囲の上限を超えています。");
        }

        #region
        /// <summary>
        /// キャッシュをクリア
        /// </summary>
        private void ClearCacheXYs()
        {
            // Either reset alone makes RefreshCacheXYs rebuild the array.
            CacheAllXYs = null;
            this.CountAll = -1;
        }

        /// <summary>
        /// キャッシュを更新
        /// </summary>
        /// <returns>キャッシュの要素数</returns>
        private int RefreshCacheXYs()
        {
            //再計算が必要かチェック
            if (this.CacheAllXYs == null || this.CountAll < 0)
            {
                //配列 "xys" を作り、その配列に "Parts" の要素(配列) すべて を追加していく
                // ・SelectMany を跨ぐと、ディープコピーではなく、コピーの参照になる 
                this.CacheAllXYs = this.Parts.SelectMany(xy => xy).ToArray();
                // Concatenates the parts in order, so flat index 0 is the first point of part 0.
                this.CountAll = this.CacheAllXYs.Length;
            }
            return this.CountAll;
        }
        #endregion
    }
}
