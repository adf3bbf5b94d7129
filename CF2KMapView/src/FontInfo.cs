/*
 * Holds one font definition from a style file: its name, Windows font name, text base position and
 * the italic, bold, underline and strikeout flags. FromLine reads seven comma-separated fields in
 * that order and builds the instance through the full constructor. The name-only constructor keeps
 * the default Windows font name and TextBase, and CF2KStyle.GetFontInfo uses it for an undefined
 * name.
 */
using System;

namespace FormatChecker
{
    /// <summary>
    /// ファイルフォント定義を表現するクラス。
    /// </summary>
    public class FontInfo
    {
        /// <summary>
        /// 定義に必要な要素数の定数。
        /// </summary>
        private const int DEF_PROPERTIES_COUNT_FONT = 7;

        /// <summary>
        /// 新しいファイルフォント定義を初期化する。
        /// </summary>
        public FontInfo()
        {
        }
        /// <summary>
        /// <paramref name="name"/>に指定された内容で
        /// <see cref="FontInfo"/>の
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="name">名称。</param>
        public FontInfo(string name)
        {
            // This constructor stores whatever name it is given, null included.
            this.Name = name;
        }

        /// <summary>
        /// 新しいファイルフォント定義を初期化する。
        /// </summary>
        /// <param name="name">名称。</param>
        /// <param name="winFontName">Windows のフォント名。</param>
        /// <param name="textBase">文字位置の種類。</param>
        /// <param name="italic">斜体の場合に true。</param>
        /// <param name="bold">太字の場合に true。</param>
        /// <param name="underline">下線付の場合に true。</param>
        /// <param name="strikeout">取り消し線付の場合に true。</param>
        public FontInfo(string name, string winFontName, TEXTBASE textBase, bool italic, bool bold, bool underline, bool strikeout)
        {
            // Both names must be non-null, but either may be empty here. FromLine never passes
            // null, because Split always yields strings.
            if (name == null)
            {
                throw new System.ArgumentNullException("name");
            }
            if (winFontName == null)
            {
                throw new System.ArgumentNullException("winFontName");
            }

            this.Name = name;
            this.WindowsFontName = winFontName;
            this.TextBase = textBase;
            this.Italic = italic;
            this.Bold = bold;
            this.Underline = underline;
            this.Strikeout = strikeout;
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
        /// Windows のフォント名を取得／設定する。
        /// </summary>
        public string WindowsFontName
        {
            get;
            set;
        } = "ＭＳ ゴシック";

        /// <summary>
        /// 文字位置の種類を取得／設定する。
        /// </summary>
        public TEXTBASE TextBase
        {
            get;
            set;
        } = TEXTBASE.左下;
        /// <summary>
        /// 斜体指定
        /// </summary>
        public bool Italic
        {
            get;
            set;
        }
        /// <summary>
        /// 太字体指定
        /// </summary>
        public bool Bold
        {
            get;
            set;
        }
        /// <summary>
        /// 下線指定
        /// </summary>
        public bool Underline
        {
            get;
            set;
        }
        /// <summary>
        /// 取り消し線指定
        /// </summary>
        public bool Strikeout
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// 指定された行の情報から新しいファイルフォント定義情報のインスタンスを生成する。
        /// </summary>
        /// <param name="line">フォント定義を表現する一行のデータ。</param>
        /// <returns>引数の指定内容で初期化されたインスタンス。</returns>
        public static FontInfo FromLine(string line)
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
            // Seven fields are needed: name, Windows font name, text base, then the italic, bold,
            // underline and strikeout flags. Any extra fields are ignored.
            if (DEF_PROPERTIES_COUNT_FONT > items.Length)
            {
                throw new System.FormatException("定義が不足しています。[" + line + "]");
            }
            // The name is the key in CF2KStyle's font table, so an empty name is refused.
            string name = items[0];
            if (name.Length == 0)
            {
                throw new System.FormatException("名称は必ず１文字以上で定義してください。[" + name + "]");
            }
            // The Windows font name is taken as written and may be empty.
            string windowsFontName = items[1];
            // Any integer is cast to TEXTBASE even if no member has that value; non-numeric text
            // throws FormatException.
            TEXTBASE textBase = (TEXTBASE)System.Convert.ToInt32(items[2]);

            // Each style flag is on for any non-zero integer and off for 0.
            bool italic = System.Convert.ToInt32(items[3]) != 0;
            bool bold = System.Convert.ToInt32(items[4]) != 0;
            bool underline = System.Convert.ToInt32(items[5]) != 0;
            bool strikeout = System.Convert.ToInt32(items[6]) != 0;

            return new FontInfo(name, windowsFontName, textBase, italic, bold, underline, strikeout);
        }
    }
}
