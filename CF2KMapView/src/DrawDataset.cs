/*
 * Draws the dataset's visible map items into a device context, one feature at a time in the
 * style's visible-feature order. DrawItems works out the current scale from the window width, the
 * scope width and the device DPI. It then selects items inside a slightly enlarged scope, moves
 * highlighted items into the caller's list and passes the rest to DrawItemsInternal.
 * DrawItemsInternal draws each item according to its type. It can stop early with a break code
 * when a mouse button is held, when a message is pending, or after a fixed number of items. Two
 * static counters, shared by all calls, let a pass skip the items an earlier pass already drew.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace FormatChecker
{
	internal static class DrawDataset
	{
		/// <summary>
		/// Margin in window pixels. DrawItems converts it to a world length and widens the query
		/// scope by it, so items just past the visible edge are still selected.
		/// </summary>
		public const int EXPAND_LENGTH = 20;
		
		/// <summary>
		/// フレーム毎の最大描画数
		/// </summary>
		public const int TIMER_SPLIT_MAX_COUNT = 50000;

		/// <summary>
		/// AbortPointが問い合わせをした図形数
		/// </summary>
		public static int TryDrawItemCount = 0;

		/// <summary>
		/// 前回の再描画で描画した図形数
		/// </summary>
		public static int AlreadyDrawItemCount = 0;

		#region 図面描画処理

		/// <summary>
		/// 図面を描画する
		/// </summary>
		/// <param name="hWnd">windowsハンドル</param>
		/// <param name="hDC">ディスプレイコンテキスト</param>
		/// <param name="drawFigure"></param>
		/// <param name="style">スタイル</param>
		/// <param name="rectScope">描画範囲(mm座標系)</param>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="dataset">データセット</param>
		/// <param name="highlightItems">ハイライト図形</param>
		/// <param name="stockHighlightItems">ハイライトの描画領域(描画直前に退避し非ハイライト描画時に再描画する)</param>
		public static RETURNCODE DrawItems(
			IntPtr hWnd,
			IntPtr hDC,
			DrawFigure drawFigure,
			CF2KStyle style,
			Rect2D rectScope,
			Rectangle rectWindow,
			CF2KDataset dataset,
			List<CF2KItem> highlightItems,
			List<CF2KItem> stockHighlightItems)
		{
			#region 引数の検証

			if (drawFigure == null)
			{
				throw new ArgumentNullException(nameof(drawFigure));
			}
			if (style == null)
			{
				throw new ArgumentNullException(nameof(style));
			}
			if (dataset == null)
			{
				throw new ArgumentNullException(nameof(dataset));
			}
			if (highlightItems == null)
			{
				throw new ArgumentNullException(nameof(highlightItems));
			}
			if (stockHighlightItems == null)
			{
				throw new ArgumentNullException(nameof(stockHighlightItems));
			}

			#endregion 引数の検証

			#region 描画倍率

			// デバイスの技術種別(TECHNOLOGY)
			GDI32.GetDeviceCaps(hDC, 2);

			// XY解像度: logpixelsX (論理インチあたりのピクセル数)
			float fDPI = GDI32.GetDeviceCaps(hDC, 88);

			// 縮尺比を求める
			double viewScale = ViewMath.CalcWorldToWindowScale(rectWindow.Width, rectScope.Width, fDPI);

			// Keeps only the features the style reports as visible and whose IsVisibleScale
			// accepts the current scale. The order of this array is the drawing order.
			string[] visibleFeatures = style.GetVisibleFeatureInfos()
				.Where((info) => info.IsVisibleScale(viewScale))
				.Select((info) => info.Name)
				.ToArray();

			// For example, with a window 1000 pixels wide and a scope 500 units wide, 20 pixels
			// become 10 world units.
			double expandLength = ViewMath.WindowLengthToWorld(rectWindow, rectScope, EXPAND_LENGTH);
			Rect2D rectLarge = rectScope.Expand(expandLength);
			// Items are grouped by feature once. A feature with no selected items has no key, so
			// TryGetValue below skips it.
			var itemsByFeature = dataset.SelectItems(rectLarge, null)
				.GroupBy((item) => item.Feature)
				.ToDictionary((group) => group.Key, (group) => group.ToArray());

			#endregion 描画倍率

			// 地図図形を地物単位で描画する
			// ・スタイル順
			// ・ハイライト図形は後に表示
			// ・非表示は除く
			// ・ハイライト図形は一度退避し後で再描画する
			foreach (string f in visibleFeatures)
			{
				if (itemsByFeature.TryGetValue(f, out var items))
				{
					// Invisible items are dropped before the highlight split, so an invisible
					// highlighted item is neither drawn nor stocked.
					items = items.Where((item) => item.Visible).ToArray();

					// Intersect and Except are LINQ set operations: they use the items' default
					// equality and also remove duplicates.
					var highlighting = highlightItems
						.Intersect(items)
						.ToArray();
					items = items
						.Except(highlighting)
						.ToArray();

					// この地物を描画
					RETURNCODE rc = DrawItemsInternal(hWnd, hDC, drawFigure, rectWindow, rectScope, style, items);
					// The highlighted items are added before the return code is checked, so they
					// are stocked even when drawing this feature was interrupted.
					stockHighlightItems.AddRange(highlighting);	// 前回描画リストへ退避する
					// Any break code ends the whole pass, and the code is handed straight back to
					// the caller.
					if (rc != RETURNCODE.SUCCESS) {

						return rc;
					}
				}
			}
			return RETURNCODE.SUCCESS;
		}

		/// <summary>
		/// 図形を描画する(描画範囲 : ビューシーン全体)
		/// </summary>
		/// <remarks>
		/// この関数はハイライト図形は描画しない。呼出し元で処理すること。
		/// </remarks>
		/// <param name="hWnd">windowsハンドル</param>
		/// <param name="hDC">デバイスコンテキスト</param>
		/// <param name="drawFigure"></param>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="rectScope">描画範囲(mm座標系)</param>
		/// <param name="style">スタイル</param>
		/// <param name="items">図形</param>
		static RETURNCODE DrawItemsInternal(
			IntPtr hWnd,
			IntPtr hDC,
			DrawFigure drawFigure,
			Rectangle rectWindow,
			Rect2D rectScope,
			CF2KStyle style,
			IEnumerable<CF2KItem> items)
		{
			#region 引数の検証

			if (drawFigure == null)
			{
				throw new ArgumentNullException(nameof(drawFigure));
			}
			if (style == null)
			{
				throw new ArgumentNullException(nameof(style));
			}
			if (items == null)
			{
				throw new ArgumentNullException(nameof(items));
			}

			#endregion 引数の検証
			#region タイマー/ペイントでの描画の場合

			// Holding the left or middle button stops the call before any item is drawn and
			// reports BREAK_TIMER. The check runs once per call, which means once per feature, not
			// once per item.
			if ((Control.MouseButtons & MouseButtons.Middle) == MouseButtons.Middle
				 || (Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left) {
				return RETURNCODE.BREAK_TIMER;
			}

			#endregion

			// Nothing in this method sets this to true, so every DrawItem call here receives
			// false.
			bool highlight = false;

			foreach (CF2KItem item in items) // 図形を描画
			{

				// 再描画で描画済みの図形はスキップ
				// [TryDrawItemCount/AlreadyDrawItemCount]
				// 描画を阻害する図形がある場合
				// 表示,非表示切替時に異常に時間がかかる
				// 図形描画をスキップ出来るようにする
				TryDrawItemCount++;
				// An item is drawn only once the try count has moved past the drawn count. Nothing
				// in this class resets either counter. Suppose a caller restarts TryDrawItemCount
				// at 0 while AlreadyDrawItemCount is 1000: the first 1000 items, counted across
				// features in the same order, are skipped and drawing resumes at item 1001.
				if (TryDrawItemCount > AlreadyDrawItemCount)
				{
					// Item types with no case here draw nothing but still count as drawn below.
					switch (item.ItemType)
					{
						case ITEMTYPE.GM_Point:
							DrawItem.DrawItemPoint(
								hDC,
								drawFigure,
								rectWindow,
								rectScope,
								highlight,
								(ItemPoint)item,
								style);
							break;

						case ITEMTYPE.GM_Line:
							DrawItem.DrawItemLine(
								hDC,
								drawFigure,
								rectWindow,
								rectScope,
								highlight,
								(ItemLine)item,
								style);
							break;

						case ITEMTYPE.GM_Area:
							DrawItem.DrawItemArea(
								hDC,
								drawFigure,
								rectWindow,
								rectScope,
								highlight,
								(ItemArea)item,
								style);
							break;

						case ITEMTYPE.GM_Circle:
							DrawItem.DrawItemCircle(
								hDC,
								drawFigure,
								rectWindow,
								rectScope,
								highlight,
								(ItemCircle)item,
								style);
							break;

						case ITEMTYPE.GM_Text:
							DrawItem.DrawItemText(
								hDC,
								drawFigure,
								rectWindow,
								rectScope,
								highlight,
								(ItemText)item,
								style);
							break;

							// ITEMTYPE.GM_Group は内部の図形を合成して単体図形になっているので
							// 通知は無し
					}

					// 描画図形数を記憶
					AlreadyDrawItemCount++;

					// 1000個描いたら一回メッセージを確認する
					if (AlreadyDrawItemCount % 1000 == 0)
					{
						// The drawn count is cumulative across calls, so this check fires at
						// totals of 1000, 2000 and so on. A pending message ends the pass with
						// BREAK_PAINT.
						if (DrawFigure.IsPeekMessage(hWnd))
						{
							return RETURNCODE.BREAK_PAINT;
						}
					}

					// TIMER_SPLIT_MAX_COUNT個描いたら描画処理を打ち切る
					if (AlreadyDrawItemCount % TIMER_SPLIT_MAX_COUNT == 0)
					{
						// This stops at totals of 50000, 100000 and so on. Because 50000 is a
						// multiple of 1000, the message check above runs first at those totals.
						return RETURNCODE.BREAK_TIMER;
					}
				}
			}

			return RETURNCODE.SUCCESS;
		}

		#endregion 図面描画処理
	}
}
