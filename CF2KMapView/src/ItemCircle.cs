/*
 * Circle item whose centre is the first vertex and whose radius is kept in the base Radius. The
 * constructor sets the bounds to the centre plus or minus the radius.
 */
using System;
using System.Collections.Generic;

namespace FormatChecker
{
    /// <summary>
    /// 円図形
    /// </summary>
    public class ItemCircle : CF2KItem
    {
        public ItemCircle()
            : base(ITEMTYPE.GM_Circle)
        {
        }

        public ItemCircle(int itemID, string featureName, string penName, string brushName, XY point, double radius)
            : base(ITEMTYPE.GM_Circle)
        {
            ItemID = itemID;
            Feature = featureName;
            Pen = penName;
            Brush = brushName;
            Point = point;
            Radius = radius;

            // Example: centre (10, 5) and radius 2 give bounds 8,3 to 12,7.
            MinX = point.X - radius;
            MinY = point.Y - radius;
            MaxX = point.X + radius;
            MaxY = point.Y + radius;
        }

        public override CF2KItem Clone()
        {
            var item = new ItemCircle();
            this.CopyTo(item);
            return item;
        }

        /// <summary>
        /// 半径
        /// </summary>
        public new double Radius
        {
            get
            {
                // An unset radius reads as 0 instead of throwing.
                if (!base.Radius.HasValue) { return 0; }
                return base.Radius.Value;
            }
            set
            {
                base.Radius = value;
            }
        }

        /// <summary>
        /// 中心点
        /// </summary>
        public XY Point
        {
            get
            {
                if (this.VertexPoints.Count == 0)
                {
                    // With no vertex, the centre reads as NaN, NaN.
                    return new XY(double.NaN, double.NaN);
                }
                return this.VertexPoints[0];
            }
            set
            {
                if (this.VertexPoints.Count == 0)
                {
                    // A placeholder vertex is added first because the indexer's setter changes
                    // nothing when the index is past the end.
                    this.VertexPoints.Add(new XY(double.NaN, double.NaN));
                }
                this.VertexPoints[0] = value;
            }
        }
    }
}
