namespace FormatChecker
{
    /// <summary>
    /// 筆界点の区分のコード表
    /// </summary>
    enum 筆界点の区分
    {
        /// <summary>
        /// The codes are 1 to 3.
        /// </summary>
        筆界点=1,
        図郭点,
        折れ点
    }

}
