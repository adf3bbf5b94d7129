/*
 * Holds one pen definition from a style file: its name, type, RGB colour and width in millimetres.
 * FromLine reads six comma-separated fields, name, type, width, R, G and B, and builds the
 * instance through the full constructor. The name-only constructor keeps black and the default
 * type and width, and CF2KStyle.GetPenInfo uses it for an undefined name.
 */
using System;
using System.Drawing;

namespace FormatChecker
{
    /// <summary>
    /// スタイルファイルのペン定義を表現するクラス。
    /// </summary>
    public class PenInfo
    {
        /// <summary>ペンの定義で必要なフィールド数</summary>
        private const int DEF_PROPERTIES_COUNT_PEN = 6;

        #region コンストラクタ
        /// <summary>
        /// 新しいファイルペン情報を初期化する。
        /// </summary>
        public PenInfo()
        {
        }
        /// <summary>
        /// <paramref name="name"/>に指定された内容で
        /// <see cref="PenInfo"/>の
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="name">名称。</param>
        public PenInfo(string name)
        {
            // A null name is refused, while an empty one is accepted here and refused only by
            // FromLine.
            if (name == null)
            {
                throw new System.ArgumentNullException("name");
            }
            this.Name = name;
        }

        /// <summary>
        /// 新しいファイルペン情報を初期化する。
        /// </summary>
        /// <param name="name">名称。</param>
        /// <param name="type">ペンの種類。</param>
        /// <param name="color">色(Alpha 値は使用されません)。</param>
        /// <param name="width">太さ(mm)。</param>
        public PenInfo(string name, PENTYPE type, Color color, double width)
        {
            if (name == null)
            {
                throw new System.ArgumentNullException("name");
            }
            this.Name = name;
            this.Type = type;
            this.Color = color;
            this.Width = width;
        }
        #endregion

        #region 公開プロパティ
        /// <summary>
        /// 名称を取得／設定する。
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        /// <summary>
        /// ペンの種類を取得／設定する。
        /// </summary>
        public PENTYPE Type
        {
            get;
            set;
        }
        /// <summary>
        /// 色(Alpha 値は使用されません)を取得／設定する。
        /// </summary>
        public Color Color
        {
            get;
            set;
        } = Color.Black;
        /// <summary>
        /// 太さ(mm)を取得／設定する。
        /// </summary>
        public double Width
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Parses one line of the &lt;PEN&gt; section into a pen definition, throwing
        /// FormatException when fields are missing or malformed.
        /// </summary>
        public static PenInfo FromLine(string line)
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
            // Six fields are needed, and any extra fields are ignored.
            if (items.Length < DEF_PROPERTIES_COUNT_PEN)
            {
                throw new System.FormatException("定義が不足しています。[" + line + "]");
            }

            //ペン名
            string name = items[0];
            // The name is the key in CF2KStyle's pen table, so it must not be empty.
            if (name.Length == 0)
            {
                throw new System.FormatException("名称は必ず１文字以上で定義してください。[" + name + "]");
            }

            //ペンの種類
            PENTYPE type = (PENTYPE)System.Convert.ToInt32(items[1]);

            //太さ
            double width = System.Convert.ToDouble(items[2]);

            //カラーコード
            //ペンの色をカラーコードに変換する
            //1桁目が"("、最後の文字が")"の場合、消去する。
            byte r = System.Convert.ToByte(items[3].TrimStart('('));
            // The fields "(0", "0" and "255)" become R 0, G 0, B 255 once the brackets are
            // trimmed. ToByte throws OverflowException for a value outside 0 to 255.
            byte g = System.Convert.ToByte(items[4]);
            byte b = System.Convert.ToByte(items[5].TrimEnd(')'));
            // The three-argument FromArgb gives a fully opaque colour.
            Color color = Color.FromArgb(r, g, b);

            // The width is the third field in the line but the last constructor argument.
            return new PenInfo(name, type, color, width);
        }
    }
}
