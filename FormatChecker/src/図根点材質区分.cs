/*
 * Control point marker material codes 0 to 12, with 0 for unknown and 12 for anything else.
 */
namespace FormatChecker
{
    /// <summary>
    /// 図根点材質区分のコード表
    /// </summary>
    enum 図根点材質区分
    {
        不明 = 0,
        金属標  = 1,
        鋲 = 2,
        プラスチック = 3,
        コンクリート = 4,
        真鋳 = 5,
        アルミプレート = 6,
        石 = 7,
        刻印 = 8,
        木 = 9,
        ペンキ = 10,
        マンホール利用 = 11,
        その他 = 12,
    }
}
