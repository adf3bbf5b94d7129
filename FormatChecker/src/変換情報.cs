namespace FormatChecker
{
    /// <summary>
    /// 変換情報のコード表
    /// </summary>
    enum 変換情報
    {
        /// <summary>
        /// The codes are 1 and 2, with no zero.
        /// </summary>
        旧フォーマットから本フォーマットへ変換=1,
        新規作成
    }

}
