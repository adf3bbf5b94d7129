namespace FormatChecker
{
    /// <summary>
    /// 測地系のコード表
    /// </summary>
    enum 測地系
    {
        /// <summary>
        /// The codes are 1 and 2, and there is no zero.
        /// </summary>
        日本測地系 = 1,
        世界測地系 = 2,
    }
}
