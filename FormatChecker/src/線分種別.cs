/*
 * Line segment type codes 1 to 7; 最終点 is declared last but has the value 0.
 */
namespace FormatChecker
{
    /// <summary>
    /// 線分種別のコード表
    /// </summary>
    enum 線分種別
    {
        筆界線 = 1,
        字界線,
        大字界線,
        市区町村界線,
        区切線,
        鎖線,
        街区境界の線のみ確認,
        最終点=0
    }
}
