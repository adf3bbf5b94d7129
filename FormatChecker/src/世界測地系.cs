/*
 * Lists the world geodetic system coordinate systems, each tagged through EpsgCode with its EPSG
 * code as a string, plus an Undefined member tagged "0".
 */
namespace FormatChecker
{
    /// <summary>
    /// 世界測地系のコード表
    /// </summary>
    enum 世界測地系
    {
        /// <summary>
        /// Undefined is the zero value, so an unassigned field reads as Undefined; after it,
        /// EPSG_6669 is 1 and the values rise in step with the codes up to EPSG_6687 at 19.
        /// </summary>
        [EpsgCode("0")]
        Undefined, //未定義値
        [EpsgCode("6669")]
        EPSG_6669,
        [EpsgCode("6670")]
        EPSG_6670,
        [EpsgCode("6671")]
        EPSG_6671,
        [EpsgCode("6672")]
        EPSG_6672,
        [EpsgCode("6673")]
        EPSG_6673,
        [EpsgCode("6674")]
        EPSG_6674,
        [EpsgCode("6675")]
        EPSG_6675,
        [EpsgCode("6676")]
        EPSG_6676,
        [EpsgCode("6677")]
        EPSG_6677,
        [EpsgCode("6678")]
        EPSG_6678,
        [EpsgCode("6679")]
        EPSG_6679,
        [EpsgCode("6680")]
        EPSG_6680,
        [EpsgCode("6681")]
        EPSG_6681,
        [EpsgCode("6682")]
        EPSG_6682,
        [EpsgCode("6683")]
        EPSG_6683,
        [EpsgCode("6684")]
        EPSG_6684,
        [EpsgCode("6685")]
        EPSG_6685,
        [EpsgCode("6686")]
        EPSG_6686,
        [EpsgCode("6687")]
        EPSG_6687
    }
}
