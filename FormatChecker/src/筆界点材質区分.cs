/*
 * Boundary marker material codes 0 to 11; with no manhole entry, その他 is 11 here rather than 12.
 */
namespace FormatChecker
{
    /// <summary>
    /// 筆界点材質区分のコード表
    /// </summary>
    enum 筆界点材質区分
    {
        不明等 = 0,
        金属標 = 1,
        鋲 = 2,
        プラスチック = 3,
        コンクリート = 4,
        真鋳 = 5,
        アルミプレート = 6,
        石 = 7,
        刻印 = 8,
        木 = 9,
        ペンキ = 10,
        その他 = 11
    }
}
