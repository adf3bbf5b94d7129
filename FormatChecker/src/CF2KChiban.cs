/*
 * Holds one parcel record from the attribute file. The codes and lot number go to the base class,
 * and this type adds the parcel state, the 1-based row of the record, and how many map-number
 * records follow it.
 */
namespace FormatChecker
{
    /// <summary>
    /// 筆（筆属性情報の筆レコード１件）
    /// </summary>
    class CF2KChiban : CF2KChibanBase
    {
        /// <summary>
        /// 何も選ばれていないことを表す空の筆
        /// </summary>
        public static CF2KChiban Empty => new CF2KChiban(string.Empty, string.Empty, string.Empty, string.Empty, 0, 0);

        public string 筆状態 { get; private set; }

        /// <summary>
        /// 筆属性情報（.atr）での筆レコードの行番号（1から）
        /// </summary>
        public int RowIndex { get; private set; }

        /// <summary>
        /// 筆レコードに続く地図番号レコードの数
        /// </summary>
        public int SubRecordCount { get; private set; }

        /// <summary>
        /// Parcels read from the polygon file are built here with an empty state and zero
        /// sub-records, because that file carries neither.
        /// </summary>
        public CF2KChiban(string 大字コード, string 小字コード, string 地番, string 筆状態, int subRecordCount, int rowIndex)
            : base(大字コード, 小字コード, 地番)
        {
            this.筆状態 = 筆状態;
            this.SubRecordCount = subRecordCount;
            this.RowIndex = rowIndex;
        }
    }
}
