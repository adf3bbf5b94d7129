/*
 * Keeps a set of shape items keyed by a positive integer ID, plus a list of attribute column
 * names. CreateItem checks an item, recomputes its bounding rectangle from its vertices, links it
 * back to this dataset and stores it. NewItemID hands out the next ID above the largest one known,
 * using a cached maximum; DeleteItem drops that cache so the next call rebuilds it from the keys.
 * SelectItems filters the stored items by rectangle overlap and feature name, and GetExtent joins
 * their rectangles into one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FormatChecker
{
    /// <summary>
    /// 図形群
    /// </summary>
    public class CF2KDataset
    {
        /// <summary>
        /// データセットのファイル名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 図形の辞書
        /// Key: 図形ID
        /// 値:  図形
        /// </summary>
        private Dictionary<int, CF2KItem> m_dictItems = new Dictionary<int, CF2KItem>();
        /// <summary>
        /// 地物属性の辞書
        /// Key: カラム名
        /// 値:  (常に string.Empty)
        /// </summary>
        private Dictionary<string, object> m_dictProperty = new Dictionary<string, object>();
        /// <summary>
        /// 現在最大の図形ID
        /// </summary>
        private int m_lMaxID = -1;

        /// <summary>
        /// Starts with no items, no attribute columns and the maximum-ID cache unknown (-1).
        /// </summary>
        public CF2KDataset(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// 新しい図形ID
        /// </summary>
        /// <returns></returns>
        public int NewItemID()
        {
            // A negative cache means the maximum is unknown, either at start or after a deletion,
            // so it is rebuilt from the current keys; an empty dataset gives 0, so the first ID
            // handed out is 1. Example: keys {3, 7} give 7, and the call returns 8.
            if (this.m_lMaxID < 0)
            {
                this.m_lMaxID = m_dictItems.Count == 0 ? 0 : m_dictItems.Keys.Max();
            }
            // The pre-increment reserves the returned ID in the cache, so two calls with no
            // CreateItem between them still differ (8, then 9) even though neither ID is stored
            // yet.
            return ++this.m_lMaxID;
        }

        /// <summary>
        /// 図形を登録
        /// </summary>
        /// <param name="item"></param>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public void CreateItem(CF2KItem item)
        {
            // Checks run before the item is touched, so a rejected item keeps its bounds and
            // Dataset unchanged and is not stored.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (string.IsNullOrEmpty(item.Feature))
            {
                throw new ArgumentException("地物名が null または 空 です。");
            }

            int lItemID = item.ItemID;
            // IDs must be 1 or more, which matches NewItemID (never below 1) and GetItem (rejects
            // below 1).
            if (lItemID < 1)
            {
                throw new ArgumentOutOfRangeException("図形ID が 0 以下です。不正なIDです。");
            }
            if (m_dictItems.ContainsKey(lItemID))
            {
                throw new ArgumentException(string.Format("図形ID = {0} はすでに存在します。", lItemID));
            }

            // Only circles get an extra check here: they must carry a radius.
            if(item.ItemType == ITEMTYPE.GM_Circle)
            {
                if (!item.Radius.HasValue)
                {
                    throw new ArgumentNullException("円図形の半径が設定されていません。");
                }
            }

            CF2KPoints points = item.VertexPoints;
            // Every type needs at least one vertex, circles included. Count == 0 also catches
            // parts that exist but hold no points.
            if (points == null || points.PartsCount == 0 || points.Count == 0)
            {
                throw new ArgumentNullException("座標値が設定されていません。");
            }

            //矩形を計算して反映
            Rect2D rect = points.GetBounds();
            // The stored rectangle is always rebuilt from the vertices, which overwrites any
            // bounds a constructor set.
            item.MinX = rect.MinX;
            item.MinY = rect.MinY;
            item.MaxX = rect.MaxX;
            item.MaxY = rect.MaxY;

            // Sets the back reference to the owning dataset; CopyTo keeps the destination's own
            // value of this reference.
            item.Dataset = this;

            m_dictItems.Add(lItemID, item);
            // Keeps the larger of the cached maximum and the new ID.
            this.m_lMaxID = m_lMaxID > lItemID ? m_lMaxID : lItemID;
        }


        /// <summary>
        /// 図形を削除
        /// （削除後に、GetExtent() する事も必要）
        /// </summary>
        /// <param name="itemID"></param>
        /// <exception cref="System.ArgumentException"></exception>
        public void DeleteItem(int itemID)
        {
            // An unknown ID throws instead of being ignored.
            if (!m_dictItems.ContainsKey(itemID))
            {
                throw new ArgumentException(string.Format("itemID= {0} の図形が存在しません。", itemID));
            }
            m_dictItems.Remove(itemID);
            // Drops the cached maximum so the next NewItemID scans the remaining keys again.
            this.m_lMaxID = -1;
        }

        /// <summary>
        /// 図形を取得する
        /// </summary>
        /// <param name="itemID">図形ID</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception> 
        public CF2KItem GetItem(int itemID)
        {
            // An ID below 1 throws, while a valid but absent ID returns null.
            if (itemID < 1)
            {
                throw new ArgumentOutOfRangeException("ItemIDは 0 より大きい値をセットしてください。");
            }
            CF2KItem item;
            if (!m_dictItems.TryGetValue(itemID, out item))
            {
                return null;
            }
            return item;
        }

        /// <summary>
        /// 図形群を検索して返す
        /// </summary>
        /// <returns></returns>
        public CF2KItem[] SelectItems()
        {
            // With both filters null, every item is returned.
            return this.SelectItems(null, null);
        }

        /// <summary>
        /// 図形群を地物名で検索して返す
        /// </summary>
        /// <param name="featureName">地物名</param>
        /// <returns></returns>
        public CF2KItem[] SelectItems(string featureName)
        {
            return this.SelectItems(null, featureName);
        }

        /// <summary>
        /// 図形群を検索して返す
        /// </summary>
        /// <param name="scope">矩形範囲</param>
        /// <param name="featureName">地物名</param>
        /// <returns></returns>
        public CF2KItem[] SelectItems(Rect2D? scope, string featureName)
        {
            // Each call builds a new array, but the items in it are the stored objects themselves.
            List<CF2KItem> reItemList = new List<CF2KItem>();
            foreach (CF2KItem item in m_dictItems.Values)
            {
                if (scope != null)
                {
                    //矩形の条件を満たさない場合は対象にしない
                    var sc = scope.Value;
                    // Uses the item's stored bounds. An item is skipped only when it lies wholly
                    // to one side of the scope, so shared edges count as overlap. Example: scope X
                    // 0..10 and item X 10..12 give 10 > 10 false, so the item is kept.
                    if (item.MaxX < sc.MinX ||
                        item.MinX > sc.MaxX ||
                        item.MaxY < sc.MinY ||
                        item.MinY > sc.MaxY)
                    {
                        continue;
                    }
                }

                // A null name matches any feature. Otherwise the strings must be equal exactly,
                // with case counted.
                if (featureName != null && item.Feature != featureName)
                {
                    //地物名が一致しない
                    continue;
                }

                //ここまで来たら、検索条件を満たしているので返却リストに追加
                reItemList.Add(item);
            }

            return reItemList.ToArray();
        }


        /// <summary>
        /// 外接矩形を計算して返す
        /// </summary>
        /// <returns></returns>
        public Rect2D GetExtent()
        {
            // Starts from the extremes so the first item replaces them. With no items, the result
            // keeps min = double.MaxValue and max = double.MinValue, an inverted rectangle, so
            // check IsEmpty first.
            double minX = double.MaxValue, minY = double.MaxValue;
            double maxX = double.MinValue, maxY = double.MinValue;
            foreach (CF2KItem item in m_dictItems.Values)
            {
                minX = minX < item.MinX ? minX : item.MinX;
                minY = minY < item.MinY ? minY : item.MinY;
                maxX = maxX > item.MaxX ? maxX : item.MaxX;
                maxY = maxY > item.MaxY ? maxY : item.MaxY;
            }

            return new Rect2D(minX, minY, maxX, maxY);
        }

        /// <summary>
        /// 図形に付与する地物属性のカラム名を追加する。
        /// </summary>
        /// <param name="propertyName">地物属性のカラム名</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void CreateItemPropertyColumn(string propertyName)
        {
            // An empty name is rejected as well, and is reported as ArgumentNullException.
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }
            // A duplicate name throws instead of being ignored.
            if (m_dictProperty.ContainsKey(propertyName))
            {
                throw new ArgumentException("同じカラム名が登録されています。");
            }
            // Adding a column here does not change the Property dictionaries of items already
            // stored.
            m_dictProperty.Add(propertyName, string.Empty);
        }

        /// <summary>
        /// 図形の属性情報のカラム名リストを返す。
        /// </summary>
        /// <returns></returns>
        public string[] GetItemPropertyColumnNames()
        {
            // Returns a copy of the keys, so later column additions do not change an array already
            // returned.
            return this.m_dictProperty.Keys.ToArray();
        }

        /// <summary>
        /// 図形が 0 個か否か
        /// </summary>
        public bool IsEmpty
        {
            get { return m_dictItems.Count == 0; }
        }
    }
}
