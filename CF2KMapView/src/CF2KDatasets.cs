/*
 * Keeps an overlay's datasets in a Collection whose insert, replace, remove and clear hooks each
 * run the base operation and then set IsUpdated, so a renderer can poll the flag and reset it
 * after redrawing.
 */
using System.Collections.ObjectModel;

namespace FormatChecker
{
    /// <summary>
    /// オーバレイの図形群（CF2KDataset）のコレクション
    /// </summary>
    public class CF2KDatasets : Collection<CF2KDataset>
    {
        /// <summary>
        /// 図形群の追加・削除・置換で true になる。描画側が false に戻す。
        /// </summary>
        public bool IsUpdated { get; set; }

        protected override void InsertItem(int index, CF2KDataset item)
        {
            base.InsertItem(index, item);
            // The flag is set after the base call, so an insert that throws (for example on a bad
            // index) leaves the flag unchanged.
            this.IsUpdated = true;
        }

        protected override void SetItem(int index, CF2KDataset item)
        {
            base.SetItem(index, item);
            this.IsUpdated = true;
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            this.IsUpdated = true;
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            this.IsUpdated = true;
        }
    }
}
