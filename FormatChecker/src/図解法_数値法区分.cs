/*
 * Codes 0 to 4 for how a map was made, graphically or numerically; 0 means not applicable.
 */
namespace FormatChecker
{
    /// <summary>
    /// 図解法・数値法区分のコード表
    /// </summary>
    enum 図解法_数値法区分
    {
        該当なし = 0,
        図解法 = 1,
        数値法 = 2,
        航測数値法= 3,
        正射写真図法 = 4
    }
}
