namespace FormatChecker
{
    /// <summary>
    /// 筆界未定情報クラス
    /// </summary>
    class CF2KUndecidedPart : CF2KChibanBase
    {
        /// <summary>
        /// 地番クラスのフィールド配列
        /// </summary>
        protected string[] _Values;
        /// <summary>
        /// 大字名称のプロパティ
        /// </summary>
        public string 大字名称 { get { return _Values[2]; } }
        /// <summary>
        /// 小字名称のプロパティ
        /// </summary>
        public string 小字名称 { get { return _Values[3]; } }
        /// <summary>
        /// 筆界未定構成筆状態のプロパティ
        /// </summary>
        public string 筆界未定構成筆状態 { get { return _Values[5]; } }
        /// <summary>
        /// 一筆地調査年月のプロパティ
        /// </summary>
        public string 一筆地調査年月 { get { return _Values[6]; } }
        /// <summary>
        /// 地目のプロパティ
        /// </summary>
        public string 地目 { get { return _Values[7]; } }
        /// <summary>
        /// 地積のプロパティ
        /// </summary>
        public string 地積 { get { return _Values[8]; } }
        /// <summary>
        /// 所有者コードのプロパティ
        /// </summary>
        public string 所有者コード { get { return _Values[9]; } }
        /// <summary>
        /// 所有者名カナのプロパティ
        /// </summary>
        public string 所有者名カナ { get { return _Values[10]; } }
        /// <summary>
        /// 所有者氏名のプロパティ
        /// </summary>
        public string 所有者氏名 { get { return _Values[11]; } }
        /// <summary>
        /// 郵便番号のプロパティ
        /// </summary>
        public string 郵便番号 { get { return _Values[12]; } }
        /// <summary>
        /// 住所のプロパティ
        /// </summary>
        public string 住所 { get { return _Values[13]; } }
        /// <summary>
        /// 共有者情報の有無のプロパティ
        /// </summary>
        public string 共有者情報の有無 { get { return _Values[14]; } }

        /// <summary>
        /// 新規に 筆界未定情報クラスを初期化します。
        /// </summary>
        /// <param name="大字コード">地番区域コード</param>
        /// <param name="小字コード">小地番区域コード</param>
        /// <param name="地番">地番</param>
        protected CF2KUndecidedPart(string 大字コード, string 小字コード, string 地番) : base(大字コード, 小字コード, 地番) { }

        /// <summary>
        /// 新規に 筆界未定情報クラスを初期化します。
        /// </summary>
        /// <param name="values">地番区域コード、小地番区域コード、地番の共通フィールド配列</param>
        public CF2KUndecidedPart(string[] values) : base(values[0], values[1], values[4])
        {
            // The array is kept as given, not copied, and indexed 2 to 14 by the properties, so it
            // needs at least 15 fields or a property read throws. Fields 0, 1 and 4 go to the base
            // as the district code, sub-district code and parcel number.
            _Values = values;
        }
    }
}
