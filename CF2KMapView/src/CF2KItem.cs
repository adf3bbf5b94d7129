using System;
using System.Reflection;

namespace FormatChecker
{
    /// <summary>
    /// 図形
    /// </summary>
    public class CF2KItem
    {
        /// <summary>
        /// 地図上に表示するか
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// protected なコンストラクタ
        /// </summary>
        /// <param name="itemType"></param>
        protected CF2KItem(ITEMTYPE itemType)
        {
            // Every item starts with an empty point set and an empty property table, so neither is
            // null after construction.
            this.ItemType = itemType;
            this.VertexPoints = new CF2KPoints();
            this.Property = new ItemProperty();
        }

        public virtual CF2KItem Clone()
        {
            // The base returns null; each shape subclass overrides this to build its own type.
            return null;
        }

        /// <summary>
        /// この図形の情報（主に属性情報）を他の図形にコピーする
        /// ただし座標情報だけは ディープコピーします。
        /// </summary>
        /// <param name="other">コピー先</param>
        /// <returns>常に true</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public bool CopyTo(CF2KItem other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }
            // The target's dataset is saved because CopyProperties copies the public Dataset
            // property from the source, and it is restored below.
            CF2KDataset currentDs = other.Dataset;

            // Reflection copies only public read-write properties of CF2KItem, so members with
            // protected setters are skipped and copied nowhere here.
            CopyProperties(this, other);
            if (this.VertexPoints != null)
            {
                // Vertices get their own lists so editing the copy's points leaves the source
                // unchanged.
                other.VertexPoints = this.VertexPoints?.Clone();
            }
            if (this.Property != null)
            {
                // The property table is rebuilt entry by entry, so key and value strings are
                // shared but the dictionary is not.
                other.Property = new ItemProperty(this.Property);
            }
            other.Dataset = currentDs;
            return true;
        }

        /// <summary>
        /// 指定した src の public なプロパティ値を、指定した target に設定
        /// </summary>
        /// <typeparam name="T">class</typeparam>
        /// <param name="source"></param>
        /// <param name="target"></param>
        protected static void CopyProperties<T>(T source, T target)
        {
            // typeof(T) is the static type, so for CopyTo only CF2KItem's public properties are
            // used, not those a subclass adds.
            PropertyInfo[] infos = typeof(T).GetProperties();
            for (int i = 0; i < infos.Length; i++)
            {
                if (infos[i].CanRead && infos[i].CanWrite)
                {
                    var value = infos[i].GetValue(source);
                    infos[i].SetValue(target, value);
                }
            }
        }

        /// <summary>
        /// 図形タイプ
        /// </summary>
        public ITEMTYPE ItemType { get; protected set; }

        /// <summary>
        /// 図形ID
        /// </summary>
        public int ItemID { get; set; }

        /// <summary>
        /// 地物名
        /// </summary>
        public string Feature { get; set; }

        /// <summary>
        /// 輪郭線の色名 (null? "背景線?"
        /// </summary>
        public string Pen { get; set; }

        /// <summary>
        /// 領域に充填する色名 (null? "背景色")
        /// </summary>
        public string Brush { get; set; }

        #region 矩形

        /// <summary>
        /// 矩形 最小 X値
        /// </summary>
        public double MinX { get; set; }

        /// <summary>
        /// 矩形 最小 Y値
        /// </summary>
        public double MinY { get; set; }

        /// <summary>
        /// 矩形 最大 X値
        /// </summary>
        public double MaxX { get; set; }

        /// <summary>
        /// 矩形 最大 Y値
        /// </summary>
        public double MaxY { get; set; }

        /// <summary>
        /// 矩形 (範囲)
        /// </summary>
        public Rect2D Bounds
        {
            get
            {
                // A new Rect2D is built on each read, so changing the returned value does not
                // change the item.
                return new Rect2D(MinX, MinY, MaxX, MaxY);
            }
            set
            {
                MinX = value.MinX;
                MinY = value.MinY;
                MaxX = value.MaxX;
                MaxY = value.MaxY;
            }
        }
        #endregion 矩形

        /// <summary>
        /// 点図形 or 注記図形に設定する図形名
        /// </summary>
        public string Shape { get; protected set; }

        /// <summary>
        /// 図形の大きさ
        /// </summary>
        public double? ShapeSize { get; set; }


        /// <summary>
        /// 傾斜角
        /// </summary>
        public double? Angle { get; protected set; }

        /// <summary>
        /// 注記図形に使用するフォント名
        /// </summary>
        public string Font { get; protected set; }

        /// <summary>
        /// 文字高
        /// </summary>
        public double? TextSize { get; protected set; }

        /// <summary>
        /// 注記の文字列と座標値の位置関係を指定
        /// </summary>
        public TEXTBASE? TextBase { get; protected set; }

        /// <summary>
        /// 図形の X 座標値への加算値
        /// </summary>
        public double? OffsetX { get; protected set; }

        /// <summary>
        /// 図形の Y 座標値への加算値
        /// </summary>
        public double? OffsetY { get; protected set; }

        /// <summary>
        /// 円図形の半径
        /// </summary>
        public double? Radius { get; protected set; }

        /// <summary>
        /// 注記文字列
        /// </summary>
        public string Text { get; protected set; }


        /// <summary>
        /// 図形が持つ頂点値
        /// </summary>
        public CF2KPoints VertexPoints { get; protected set; }

        /// <summary>
        /// 地物属性
        /// </summary>
        public ItemProperty Property { get; set; }

        /// <summary>
        /// 図形群
        /// 
        /// （親クラスへの参照）
        /// </summary>
        public CF2KDataset Dataset { get; set; }

        /// <summary>
        /// 内外形式の属性情報をセットする時のみ使用
        /// 図形群内に表示する対象の図形の親
        /// 内外形式で、ポイントを表示する図形は、
        /// 実体（データセット／図形群）には存在しないシンボル図形に属性をセットして
        /// 親図形の情報は ParentItem に とどめておく。
        /// </summary>
        public CF2KItem ParentItem { get; set; }

        /// <summary>
        /// 文字列化
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A null point set is shown as zero vertices instead of throwing.
            int nCount = (this.VertexPoints == null) ? 0 : this.VertexPoints.Count;
            return string.Format("{0}, ID: [{1}], 頂点数: {2}", this.ItemType, this.ItemID, nCount);
        }
    }
}
