/*
 * Provisional administrative boundary codes numbered 1 to 3, with no zero member.
 */
namespace FormatChecker
{
    /// <summary>
    /// 仮行政界線のコード表
    /// </summary>
    enum 仮行政界線
    {
        仮小字界線 = 1,
        仮大字界線 = 2,
        仮市区町村界 = 3
    }
}
