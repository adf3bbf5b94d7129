/*
 * Parcel state codes 1 to 10, with 街区境界未定 last at 10.
 */
namespace FormatChecker
{
    /// <summary>
    /// 筆状態のコード表
    /// </summary>
    enum 筆状態
    {
        筆 = 1,
        現地確認不能,
        筆界未定地,
        表示登記,
        白地,
        長狭物,
        滅失,
        不存在,
        その他,
        街区境界未定
    }
}
