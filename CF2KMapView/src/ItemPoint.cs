/*
 * Point item whose position is its single vertex. It also has an optional symbol name, size and
 * angle, which the members here make publicly settable by hiding the base properties that have
 * protected setters. The five-argument constructor sets Point and copies it into the bounds. The
 * symbol-aware constructors only append the vertex and leave MinX through MaxY at 0 until
 * something such as CreateItem recomputes them.
 */
using System;
using System.Collections.Generic;

namespace FormatChecker
{
    /// <summary>
    /// 点図形
    /// </summary>
    public class ItemPoint : CF2KItem
    {
        public ItemPoint()
            : base(ITEMTYPE.GM_Point)
        {
        }

        public ItemPoint(int itemID, string featureName, string penName, string brushName, XY point)
            : base(ITEMTYPE.GM_Point)
        {
            ItemID = itemID;
            Feature = featureName;
            Pen = penName;
            Brush = brushName;
            Point = point;
            MinX = point.X;
            MinY = point.Y;
            MaxX = point.X;
            MaxY = point.Y;
        }

        /// <summary>
        /// Builds the XY from x and y and passes it to the next constructor.
        /// </summary>
        public ItemPoint(int itemID, string featureName, string penName, string brushName, string shapeName,
            double? shapeSize, double? angle, double x, double y)
            :this(itemID, featureName, penName, brushName, shapeName, shapeSize, angle, new XY(x, y))
        {
        }

        public ItemPoint(int itemID, string featureName, string penName, string brushName, string shapeName,
            double? shapeSize, double? angle, XY point)
            : base(ITEMTYPE.GM_Point)
        {
            ItemID = itemID;
            Feature = featureName;
            Pen = penName;
            Brush = brushName;
            Shape = shapeName;
            ShapeSize = shapeSize;
            Angle = angle;
            // A fresh item has no vertices, so the point becomes vertex 0, the same slot that
            // Point reads.
            this.VertexPoints.Add(point);
        }

        public override CF2KItem Clone()
        {
            var item = new ItemPoint();
            this.CopyTo(item);
            return item;
        }

        /// <summary>
        /// 図形
        /// </summary>
        public new string Shape
        {
            // The value lives in the base property, so reading it through a CF2KItem reference
            // gives the same result.
            get
            {
                return base.Shape;
            }
            set
            {
                base.Shape = value;
            }
        }
        /// <summary>
        /// 図形長
        /// </summary>
        public new double? ShapeSize
        {
            get
            {
                return base.ShapeSize;
            }
            set
            {
                base.ShapeSize = value;
            }
        }
        /// <summary>
        /// 傾斜角
        /// </summary>
        public new double? Angle
        {
            get
            {
                return base.Angle;
            }
            set
            {
                base.Angle = value;
            }
        }
        /// <summary>
        /// 座標
        /// </summary>
        public XY Point
        {
            get
            {
                if (this.VertexPoints.Count == 0)
                {
                    // With no vertex, the position reads as NaN, NaN.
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
