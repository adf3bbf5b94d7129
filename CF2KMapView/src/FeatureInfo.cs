/*
 * Holds one line of a style file's <FEATURE> section: order number, name, visibility and
 * selectability flags, the names of the pen, brush, shape and font to use, shape size, text
 * height, text offsets and a display scale range. FromLine parses fourteen comma-separated fields
 * in a fixed order and passes them unchanged to the full constructor. IsVisibleScale tests a view
 * scale against the range. Pen, brush, shape and font are kept only as names, which CF2KStyle's
 * Get methods can look up.
 */
using System;

namespace FormatChecker
{
    /// <summary>
    /// スタイルファイルの<c>&lt;FEATURE&gt;</c>ブロック用データクラス
    /// スタイルファイルの要素図形定義行を１行ぶん保持するクラスです。
    /// </summary>
    public class FeatureInfo
    {
        /// <summary>
        /// The fourteen fields are: order number, name, visible, selectable, pen, brush, shape,
        /// shape size, font, text height, offset X, offset Y, lower scale limit and upper scale
        /// limit.
        /// </summary>
        private const int DEF_PROPERTIES_COUNT_FEATURE = 14;
        /// <summary>
        /// Leaves the property defaults: Visible and Selectable true, ShapeSize -10 and TextHeight
        /// -11.
        /// </summary>
        public FeatureInfo()
        {
        }
        /// <summary>
        /// 引数をそのまま各プロパティに反映した新しいインスタンスを生成する。
        /// </summary>
        /// <param name="orderNo">地物コード</param>
        /// <param name="name">地形名称</param>
        /// <param name="visible">表示の有無</param>
        /// <param name="selectable">直接選択の可否</param>
        /// <param name="penName">ペン名</param>
        /// <param name="brushName">ブラシ名</param>
        /// <param name="shapeName">シェイプ名</param>
        /// <param name="shapeSize">シェイプサイズ</param>
        /// <param name="fontName">フォント名</param>
        /// <param name="textHeight">文字高さ</param>
        /// <param name="offsetX">補正量(水平)</param>
        /// <param name="offsetY">補正量(垂直)</param>
        /// <param name="limitMin">表示最小尺度</param>
        /// <param name="limitMax">表示最大尺度</param>
        public FeatureInfo(
            int orderNo,
            string name,
            bool visible, bool selectable,
            string penName, string brushName, string shapeName, double shapeSize,
            string fontName, double textHeight, double offsetX, double offsetY,
            int limitMin, int limitMax)
        {
            this.OrderNo = orderNo;
            this.Name = name;
            this.Visible = visible;
            this.Selectable = selectable;
            this.PenName = penName;
            this.BrushName = brushName;
            this.ShapeName = shapeName;
            this.ShapeSize = shapeSize;
            this.FontName = fontName;
            this.TextHeight = textHeight;
            this.OffsetX = offsetX;
            this.OffsetY = offsetY;
            this.LimitMin = limitMin;
            this.LimitMax = limitMax;
        }

        /// <summary>
        /// 表示の有無。
        /// </summary>
        public bool Visible
        {
            get;
            set;
        } = true;

        /// <summary>
        /// 直接選択の可否。
        /// </summary>
        public bool Selectable
        {
            get;
            set;
        } = true;

        /// <summary>
        /// 地物コード(並び順に使用)。
        /// </summary>
        public int OrderNo
        {
            get;
            set;
        }

        /// <summary>
        /// 地形名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// ペン名
        /// </summary>
        public string PenName
        {
            get;
            set;
        }

        /// <summary>
        /// ブラシ名
        /// </summary>
        public string BrushName
        {
            get;
            set;
        }

        /// <summary>
        /// シェイプ名
        /// </summary>
        public string ShapeName
        {
            get;
            set;
        }

        /// <summary>
        /// シェイプサイズ
        /// </summary>
        public double ShapeSize
        {
            get;
            set;
        } = -10;

        /// <summary>
        /// フォント名
        /// </summary>
        public string FontName
        {
            get;
            set;
        }

        /// <summary>
        /// 文字高さ
        /// </summary>
        public double TextHeight
        {
            get;
            set;
        } = -11;

        /// <summary>
        /// (文字の)水平方向のオフセット値(mm)
        /// </summary>
        public double OffsetX
        {
            get;
            set;
        }
        /// <summary>
        /// (文字の)垂直方向のオフセット値(mm)
        /// </summary>
        public double OffsetY
        {
            get;
            set;
        }

        /// <summary>
        /// 表示尺度下限。
        /// </summary>
        public int LimitMin
        {
            get;
            set;
        }
        /// <summary>
        /// 表示尺度上限。
        /// </summary>
        public int LimitMax
        {
            get;
            set;
        }

        /// <summary>
        /// Tells whether the feature is shown at viewScale, given its LimitMin and LimitMax.
        /// </summary>
        public bool IsVisibleScale(double viewScale)
        {
            // Adding 0.5 before truncating rounds a positive scale half up: 2499.5 becomes 2500
            // and 2499.4 becomes 2499.
            int scale = (int)(viewScale + 0.5);

            int scaleMin = this.LimitMin;
            int scaleMax = this.LimitMax;

            // A limit of 0 means no bound on that side. With LimitMin 1000 and LimitMax 5000, a
            // scale of 999 is hidden, 1000 through 5000 are shown, and 5001 is hidden.
            if (scaleMin != 0 && scale < scaleMin)
            {
                return false;
            }

            // The upper bound is inclusive, like the lower one.
            if (scaleMax != 0 && scaleMax < scale)
            {
                return false;
            }
            return true;
        }

        public static FeatureInfo FromLine(string line)
        {
            if (line == null)
            {
                throw new System.ArgumentNullException("line");
            }

            line = line.Trim();
            if (line.Length == 0)
            {
                throw new System.ArgumentException("引数が空です。");
            }

            string[] items = line.Split(',');
            // At least fourteen fields are needed, and any extra fields are ignored.
            if (items.Length < DEF_PROPERTIES_COUNT_FEATURE)
            {
                throw new System.FormatException("定義が不足しています。[" + line + "]");
            }

            // The order number comes first in the line, before the name, although it is not a key
            // and may repeat.
            int orderNo = System.Convert.ToInt32(items[0]);
            string name = items[1];
            if (name.Length == 0)
            {
                throw new System.FormatException("名称は必ず１文字以上で定義してください。[" + name + "]");
            }

            // Any non-zero integer sets the flag, and 0 clears it.
            bool visible = (0 != System.Convert.ToInt32(items[2]));
            bool selectable = (0 != System.Convert.ToInt32(items[3]));

            // Only the name is checked for emptiness; the pen, brush, shape and font names may be
            // empty strings.
            string penName = items[4];
            string brushName = items[5];
            string shapeName = items[6];
            double shapeSize = System.Convert.ToDouble(items[7]);

            string fontName = items[8];
            double textHeight = System.Convert.ToDouble(items[9]);
            double offsetX = System.Convert.ToDouble(items[10]);
            double offsetY = System.Convert.ToDouble(items[11]);

            // These are whole numbers, and 0 in either field disables that bound in
            // IsVisibleScale.
            int limitMin = System.Convert.ToInt32(items[12]);
            int limitMax = System.Convert.ToInt32(items[13]);

            return new FeatureInfo(
                orderNo, name,
                visible, selectable,
                penName, brushName, shapeName, shapeSize,
                fontName, textHeight, offsetX, offsetY,
                limitMin, limitMax
            );
        }
    }
}
