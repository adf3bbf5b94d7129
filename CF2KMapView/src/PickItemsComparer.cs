/*
 * Orders pick candidates so the preferred item comes first: points before lines before every other
 * type, then the nearer one, then the smaller area, then the higher ItemID. Distances and areas
 * that differ by less than 1e-9 count as equal. For example, two lines at distances 2.0 and
 * 2.0000000000001 fall through to the area test.
 */
using System;
using System.Collections.Generic;

namespace FormatChecker
{
	/// <summary>
	/// アイテムの比較クラス
	/// </summary>
	class PickItemsComparer : IComparer<PickItemInfo>
	{
		/// <summary>
		/// Itemに対するアイテムタイプの優先度
		/// </summary>
		private static int GetItemTypePriority(ITEMTYPE itemType)
		{
			// 描画アイテムタイプ
			switch (itemType)
			{
				case ITEMTYPE.GM_Point: {
					// ポイントは他の図形と同じ場所にあっても先に選択できるように、優先順位を一番最初にする。
					return 1;
				}
				case ITEMTYPE.GM_Line: {
					// 線は塗りつぶし図形よりも先に選択できるように、優先順位を高くする。
					return 2;
				}
				default: {
					// その他のアイテムタイプ（GM_Text等）
					return 3;
				}
			}
		}

		public virtual int Compare(PickItemInfo x, PickItemInfo y)
		{
			// 画面表示時のアイテム優先順位の判定
			int priorityX = GetItemTypePriority(x.Item.ItemType);
			int priorityY = GetItemTypePriority(y.Item.ItemType);
			if (priorityX != priorityY)
			{
				// Priorities are only 1, 2 or 3, so the difference is between -2 and 2; a point
				// against a line gives -1, putting the point first.
				return priorityX - priorityY;

			}

			// 数値計算誤差があるため、許容誤差付きで距離を比較する。
			// 比較した数値の差が「10 ^ -9」より小さければ等しいと認識する
			if (System.Math.Abs(x.Distance - y.Distance) < 1.0E-09)
			{
				// 比較した数値の差が「10 ^ -9」より小さければ等しいと認識する

				// 距離が等しく、面積が等しい場合
				if (System.Math.Abs(x.Area - y.Area) < 1.0E-09)
				{

					// アイテムＩＤの降順で描画対象にするように。
					if (x.Item.ItemID == y.Item.ItemID)
					{
						// 同一アイテム
						return 0;
					}
					else if (x.Item.ItemID <= y.Item.ItemID)
					{
						// ｙが先
						return 1;
					}
					else
					{
						// ｘが先
						return -1;
					}
				}
				// 小さい図形の方を優先する。
				else if (x.Area < y.Area) 
				{
					// Equal distance, different area: the smaller shape sorts first.
					return -1;
				}
				else 
				{
					return 1;
				}

			}
			else
			{
				// 距離で比較し、近い方を優先する。

				if (x.Distance < y.Distance)
				{
					// ｘが先
					return -1;
				}
				else
				{
					// ｙが先
					return 1;
				}
			}
		}
	}
}
