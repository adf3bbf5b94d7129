/*
 * Boundary point state codes 0 to 3; members 2 and 3 keep their parenthesised display text in
 * OfficialName.
 */
namespace FormatChecker
{
    /// <summary>
    /// 筆界点の状態のコード表
    /// </summary>
    enum 筆界点の状態
    {
        不明=0,
        筆界点確認=1,
        [OfficialName("未定（街区境界の線のみ確認）")]
        未定_街区境界の線のみ確認=2,
        [OfficialName("未定（街区境界の線も未確認）")]
        未定_街区境界の線も未確認=3
    }
}
