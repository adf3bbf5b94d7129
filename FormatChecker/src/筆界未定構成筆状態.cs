/*
 * Codes 1 to 6 for the parcels that make up an undetermined-boundary area.
 */
namespace FormatChecker
{
    /// <summary>
    /// 筆界未定構成筆状態のコード表
    /// </summary>
    enum 筆界未定構成筆状態
    {
        筆 = 1,
        白地,
        長狭物,
        除外地,
        他行政区,
        その他
    }

}
