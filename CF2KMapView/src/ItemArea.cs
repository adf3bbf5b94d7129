/*
 * Area shape item. The full constructor needs at least one vertex, stores a copy of the points and
 * sets its bounds from them, and Clone copies into a new blank area through CopyTo.
 */
using System;
using System.Collections.Generic;

namespace FormatChecker
{
    /// <summary>
    /// 領域図形
    /// </summary>
    public class ItemArea : CF2KItem
    {
        public ItemArea()
            : base(ITEMTYPE.GM_Area)
        {
        }

        public ItemArea(int itemID, string featureName, string penName, string brushName, CF2KPoints points)
            : base(ITEMTYPE.GM_Area)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }
            if (points.Count == 0)
            {
                throw new System.InvalidOperationException("頂点数が 0 個の図形は作成できません。");
            }

            ItemID = itemID;
            Feature = featureName;
            Pen = penName;
            Brush = brushName;
            // Cloning means later changes to the caller's CF2KPoints do not reach this item.
            VertexPoints = points.Clone();
            Bounds = points.GetBounds();
        }

        public override CF2KItem Clone()
        {
            // The blank area gets this item's public property values, a copy of its points and a
            // copy of its attributes.
            var item = new ItemArea();
            this.CopyTo(item);
            return item;
        }
    }
}
