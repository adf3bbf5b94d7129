/*
 * Record that pairs a candidate item with its snap option, pick point, distance and area, all set
 * by the constructor.
 */
namespace FormatChecker
{
	/// <summary>
	/// GetPickItemInfo内部検索用データ
	/// </summary>
	internal class PickItemInfo
	{
		public CF2KItem Item;
		public SNAPOPTION Option;
		public XY PickXY;
		public double Distance;
		public double Area;
		public PickItemInfo(CF2KItem item, SNAPOPTION option, XY pickXY, double dist, double area)
		{
			Item = item;
			Option = option;
			PickXY = pickXY;
			Distance = dist;
			Area = area;
		}
	}
}
