namespace FormatChecker
{
    /// <summary>
    /// 共有者情報の有無のコード表
    /// </summary>
    enum 共有者情報の有無
    {
        /// <summary>
        /// Zero means there is no co-owner information.
        /// </summary>
        無=0,
        有=1
    }
}
