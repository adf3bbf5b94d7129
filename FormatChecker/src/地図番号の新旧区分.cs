namespace FormatChecker
{
    /// <summary>
    /// 地図番号の新旧区分のコード表
    /// </summary>
    enum 地図番号の新旧区分 
    {
        /// <summary>
        /// The codes start at 1, so 世界測地系対応の区画番号 is 2.
        /// </summary>
        既存の区画番号=1,
        世界測地系対応の区画番号
    }
}
