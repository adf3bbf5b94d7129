/*
 * Land use codes grouped by tens: 31 to 33 are residential land, 41 and 42 are waterworks land,
 * and 51 to 54 are miscellaneous land, with 0 outside the project.
 */
namespace FormatChecker
{
    /// <summary>
    /// 土地利用種目のコード表
    /// </summary>
    enum 土地利用種目
    {
        地籍調査管理事業以外=0,
        /// <summary>
        /// OfficialName separates category and subtype with a full-width space where the identifier
        /// uses an underscore.
        /// </summary>
        [OfficialName("宅地　住宅地")]
        宅地_住宅地 = 31,
        [OfficialName("宅地　工場用地")]
        宅地_工場用地 = 32,
        [OfficialName("宅地　その他（宅地）")]
        宅地_その他 = 33,
        [OfficialName("水道用地　水の貯留地")]
        水道用地_水の貯留地 = 41,
        [OfficialName("水道用地　その他（水道用地）")]
        水道用地_その他 = 42,
        [OfficialName("雑種地　湖")]
        雑種地_湖 = 51,
        [OfficialName("雑種地　河川")]
        雑種地_河川 = 52,
        [OfficialName("雑種地　発電のための用排水路")]
        雑種地_発電のための用排水路 = 53,
        [OfficialName("雑種地　その他（雑種地）")]
        雑種地_その他 = 54
    }
}
