/*
 * Accuracy class codes: 甲１ to 甲３ are 1 to 3, 乙１ to 乙３ are 4 to 6, and 0 means not applicable.
 */
namespace FormatChecker
{
    /// <summary>
    /// 精度区分のコード表
    /// </summary>
    enum 精度区分
    {
        該当なし=0 ,
        甲１ =1,
        甲２ ,
        甲３ ,
        乙１ ,
        乙２ ,
        乙３
    }
}
