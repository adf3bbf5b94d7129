/*
 * Land ownership codes; 国 is 1 and the implicit members count up to その他 at 7.
 */
namespace FormatChecker
{
    /// <summary>
    /// 土地所有形態のコード表
    /// </summary>
    enum 土地所有形態
    {
        地籍調査管理事業以外=0,
        国 = 1,
        地方公共団体,
        公共法人,
        民間法人,
        その他の法人,
        個人,
        その他
    }
}
