/*
 * Boundary point measuring method codes 0 to 7; the two combined methods keep their parenthesised
 * display text in OfficialName.
 */
namespace FormatChecker
{
    /// <summary>
    /// 筆界点測定方式のコード表
    /// </summary>
    enum 筆界点測定方式
    {
        不明等 = 0,
        図解法 = 1,
        数値法 = 2,
        航測数値法 = 3,
        正射写真図法 = 4,
        [OfficialName("併用（図解）法")]
        併用図解法 = 5,
        [OfficialName("併用（数値）法")]
        併用数値法 = 6,
        その他 = 7
    }
}
