/*
 * Line item. The full constructor rejects null or empty point sets, stores a copy of the points
 * and takes its bounds from them. It sets no brush, and Clone copies into a blank line through
 * CopyTo.
 */
using System;
using System.Collections.Generic;

namespace FormatChecker
{
    /// <summary>
    /// 線図形
    /// </summary>
    public class ItemLine : CF2KItem
    {
        public ItemLine()
            : base(ITEMTYPE.GM_Line)
        {
        }

        public ItemLine(int itemID, string featureName, string penName, CF2KPoints points)
            : base(ITEMTYPE.GM_Line)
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
            Feature = featureName;
            // Later changes to the caller's points do not affect this line.
            VertexPoints = points.Clone();
            Bounds = points.GetBounds();
        }

        public override CF2KItem Clone()
        {
            var item = new ItemLine();
            this.CopyTo(item);
            return item;
        }
    }
}
