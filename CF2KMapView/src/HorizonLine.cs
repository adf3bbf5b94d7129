/*
 * Holds two intersection points together with the Y value at which they were found.
 */
namespace FormatChecker
{
    internal struct HorizonLine
    {
        /// <summary>
        /// 交点
        /// </summary>
        public XY Point1, Point2;
        /// <summary>
        /// 交点が発生した点（正規化した座標）
        /// </summary>
        public double Y;
        public HorizonLine(XY point1, XY point2, double y)
        {
            this.Point1 = point1;
            this.Point2 = point2;
            this.Y = y;
        }
    }
}
