/*
 * Control point measuring method codes; 航測法 takes the value 3 by implicit increment between the
 * explicit values.
 */
namespace FormatChecker
{
    /// <summary>
    /// 図根点測定方式のコード表
    /// </summary>
    enum 図根点測定方式
    {
        不明 = 0,
        [OfficialName("地上法（TS）")]
        地上法_TS = 1,
        [OfficialName("地上法（GNSS）")]
        地上法_GNSS,
        航測法,
        その他 = 4
    }

}
