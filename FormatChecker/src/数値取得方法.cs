namespace FormatChecker
{
    /// <summary>
    /// 数値取得方法のコード表
    /// </summary>
    enum 数値取得方法
    {
        /// <summary>
        /// The codes are 1 and 2.
        /// </summary>
        図上読取 = 1,
        実測
    }
}
