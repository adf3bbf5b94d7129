/*
 * Holds one brush definition from a style file: its name, fill type, hatch type, RGB colour and a
 * transparency flag. FromLine splits one comma-separated line into these fields and builds the
 * instance through the full constructor. The name-only constructor keeps the property defaults,
 * and CF2KStyle.GetBrushInfo uses it for a name the file does not define.
 */
using System;
using System.Drawing;

namespace FormatChecker
{
    /// <summary>
    /// ファイルブラシ定義を表現するクラス。
    /// </summary>
    public class BrushInfo
    {
        /// <summary>
        /// 定義に必要な要素数の定数。
        /// </summary>
        private const int DEF_PROPERTIES_COUNT_BRUSH = 7;

        /// <summary>
        /// 新しいファイルブラシ定義を初期化する。
        /// </summary>
        public BrushInfo()
        {
        }
        /// <summary>
        /// <paramref name="name"/>に指定された内容で
        /// <see cref="BrushInfo"/>の
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="name">名称。</param>
        public BrushInfo(string name)
        {
            // A null name is refused, but an empty name is accepted here; only FromLine rejects an
            // empty name.
            if (name == null)
            {
                throw new System.ArgumentNullException("name");
            }
            this.Name = name;
        }

        /// <summary>
        /// 新しいファイルブラシ定義を初期化する。
        /// </summary>
        /// <param name="name">名称。</param>
        /// <param name="fillType">ブラシの種類。</param>
        /// <param name="hatchType">網目模様の種類。</param>
        /// <param name="color">色(Alpha 値は使用されません)。</param>
        /// <param name="transparent">影線を消去する場合に true。</param>
        public BrushInfo(string name, FILLTYPE fillType, HATCHTYPE hatchType, Color color, bool transparent)
        {
            if (name == null)
            {
                throw new System.ArgumentNullException("name");
            }
            this.Name = name;
            this.Type = fillType;
            this.HatchType = hatchType;
            this.Color = color;
            this.Transparent = transparent;
        }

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
        /// ブラシの種類を取得／設定する。
        /// </summary>
        public FILLTYPE Type
        {
            get;
            set;
        } = FILLTYPE.中空;
        /// <summary>
        /// 網目模様の種類を取得／設定する。
        /// </summary>
        public HATCHTYPE HatchType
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
        } = System.Drawing.Color.Black;
        /// <summary>
        /// 影線を消去する場合に true を取得／設定する。
        /// </summary>
        public bool Transparent
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// 指定された行の情報から新しいファイルブラシ定義情報のインスタンスを生成する。
        /// </summary>
        /// <param name="line">ブラシ定義を表現する一行のデータ。</param>
        /// <returns>引数の指定内容で初期化されたインスタンス。</returns>
        public static BrushInfo FromLine(string line)
        {
            if (line == null)
            {
                throw new System.ArgumentNullException("line");
            }

            // Trimming first means a line of only blanks counts as empty and throws
            // ArgumentException.
            line = line.Trim();
            if (line.Length == 0)
            {
                throw new System.ArgumentException("引数が空です。");
            }

            string[] items = line.Split(',');
            // Seven fields are needed: name, fill type, hatch type, R, G, B and the transparency
            // flag. Any extra fields are ignored.
            if (items.Length < DEF_PROPERTIES_COUNT_BRUSH)
            {
                throw new System.FormatException("定義が不足しています。[" + line + "]");
            }

            string name = items[0];
            if (name.Length == 0)
            {
                throw new System.FormatException("名称は必ず１文字以上で定義してください。[" + name + "]");
            }
            // Convert.ToInt32 throws FormatException on non-numeric text, and the cast keeps any
            // integer even if no enum member has that value.
            FILLTYPE fillType = (FILLTYPE)System.Convert.ToInt32(items[1]);
            HATCHTYPE hatchType = (HATCHTYPE)System.Convert.ToInt32(items[2]);

            //1桁目が"("、最後の文字が")"の場合、消去する。
            byte r = System.Convert.ToByte(items[3].TrimStart('('));
            // For the fields "(255", "128" and "0)", the brackets are trimmed and the colour
            // becomes R 255, G 128, B 0; ToByte throws OverflowException for a value above 255 or
            // below 0.
            byte g = System.Convert.ToByte(items[4]);
            byte b = System.Convert.ToByte(items[5].TrimEnd(')'));

            // FromArgb with three arguments gives a fully opaque colour.
            Color color = Color.FromArgb(r, g, b);
            // Any non-zero integer in the seventh field means transparent, and 0 means not.
            bool transparent = (0 != System.Convert.ToInt32(items[6]));

            return new BrushInfo(name, fillType, hatchType, color, transparent);
        }
    }
}
