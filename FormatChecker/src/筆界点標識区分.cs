/*
 * Boundary point marker kind codes 0 to 4, with 0 meaning unknown or similar.
 */
namespace FormatChecker
{
    /// <summary>
    /// 筆界点標識区分のコード表
    /// </summary>
    enum 筆界点標識区分
    {
        不明等 = 0,
        非埋標 = 1,
        筆界基準杭 = 2,
        永久標識 = 3,
        その他 = 4
    }
}
