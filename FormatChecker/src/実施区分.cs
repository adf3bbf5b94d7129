/*
 * Codes 1 to 7 for the kind of work behind the map, counting up implicitly from 1.
 */
namespace FormatChecker
{
    /// <summary>
    /// 実施区分のコード表
    /// </summary>
    enum 実施区分
    {
        国土調査法に基づく地籍図  = 1,
        公共測量による確定図,
        土地改良の確定図,
        土地区画整理事業,
        民間事業,
        その他,
        街区境界調査図
    }
}
