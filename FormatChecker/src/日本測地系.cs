/*
 * Lists the Japanese geodetic datum coordinate systems, each tagged through EpsgCode with an EPSG
 * code string from 30161 to 30179, plus Undefined tagged "0".
 */
namespace FormatChecker
{
    /// <summary>
    /// 日本測地系のコード表
    /// </summary>
    enum 日本測地系
    {
        /// <summary>
        /// Undefined is the zero value, so an unassigned field reads as Undefined; after it,
        /// EPSG_30161 is 1 and the values rise with the codes up to EPSG_30179 at 19.
        /// </summary>
        [EpsgCode("0")]
        Undefined, //未定義値
        [EpsgCode("30161")]
        EPSG_30161,
        [EpsgCode("30162")]
        EPSG_30162,
        [EpsgCode("30163")]
        EPSG_30163,
        [EpsgCode("30164")]
        EPSG_30164,
        [EpsgCode("30165")]
        EPSG_30165,
        [EpsgCode("30166")]
        EPSG_30166,
        [EpsgCode("30167")]
        EPSG_30167,
        [EpsgCode("30168")]
        EPSG_30168,
        [EpsgCode("30169")]
        EPSG_30169,
        [EpsgCode("30170")]
        EPSG_30170,
        [EpsgCode("30171")]
        EPSG_30171,
        [EpsgCode("30172")]
        EPSG_30172,
        [EpsgCode("30173")]
        EPSG_30173,
        [EpsgCode("30174")]
        EPSG_30174,
        [EpsgCode("30175")]
        EPSG_30175,
        [EpsgCode("30176")]
        EPSG_30176,
        [EpsgCode("30177")]
        EPSG_30177,
        [EpsgCode("30178")]
        EPSG_30178,
        [EpsgCode("30179")]
        EPSG_30179
    }
}
