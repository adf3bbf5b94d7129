/*
 * Builds and swaps the blue box-and-cross cursor used by a rubber band, and posts mouse moves so
 * that the cursor gets refreshed. SetRubberCursor turns the rubber band's sizes into pixels and
 * encodes them in a tag string. It builds a new cursor through CreateCrossHairCursor only when
 * that tag differs from the current one. The same tag lets SetRubberCursor and ClearRubberCursor
 * recognise the cursors made here, and they destroy those icons after the control has switched to
 * another cursor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace FormatChecker
{
	internal static class ViewCursor
	{
		/// <summary>
		/// Prefix of every tag this class writes. A cursor whose tag contains it is treated as
		/// built here, and its icon is destroyed when it is replaced.
		/// </summary>
		public static readonly string CROSS_HAIR_CURSOR_TAG_NAME = "CROSS_HAIR_CURSOR";

		#region ラバーバンド

		/// <summary>
		/// ビューコントロール:十字線カーソルに設定する。
		/// </summary>
		/// <param name="control"></param>
		/// <param name="viewRubber"></param>
		/// <param name="rectWindow"></param>
		/// <param name="rectScope"></param>
		[SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "<保留中>")]
		public static void SetRubberCursor(UserControl control, RubberBase viewRubber, Rectangle rectWindow, Rect2D rectScope)
		{
			if (control == null)
			{
				throw new ArgumentNullException(nameof(control));
			}
			if (viewRubber == null)
			{
				throw new ArgumentNullException("rubberNow");
			}

			// 十字線カーソル長のデバイスサイズ(十字部)
			double dbSize = viewRubber.CrossCursorSize;

			// 十字線カーソル長のデバイスサイズ(ボックス部)
			double dbBoxSize = viewRubber.BoxCursorSize;

			// Negative sizes are pixel counts: -40 stays -40 and becomes 40 after Math.Abs.
			// Positive sizes are world lengths; for example, 5 units over a scope 500 wide on 1000
			// pixels give 10 pixels.
			int nSize = ViewMath.Floor(dbSize);
			if (dbSize > 0)
			{
				// ワールド系で表現したデバイスサイズをデバイスサイズに置き換える。
				nSize = ViewMath.WorldLengthToWindow(rectWindow, rectScope, dbSize);
			}

			int nBoxSize = ViewMath.Floor(dbBoxSize);
			if (dbBoxSize > 0)
			{
				// ワールド系で表現したデバイスサイズをデバイスサイズに置き換える。
				nBoxSize = ViewMath.WorldLengthToWindow(rectWindow, rectScope, dbBoxSize);
			}

			// 負の値はそのまま利用
			nSize = Math.Abs(nSize);
			nBoxSize = Math.Abs(nBoxSize);

			// ピック時はクロスサイズを0にする。
			if (RUBBERTYPE.Pick == viewRubber.RubberType)
			{
				// A pick keeps only the box; with crossWidth 0, CreateCrossHairCursor draws a
				// small dot in place of the cross.
				nSize = 0;
			}

			Cursor cursor = control.Cursor;
			// Cursors made here carry a string Tag such as CROSS_HAIR_CURSOR_40_12. While the
			// sizes stay 40 and 12, the cursor is not rebuilt.
			string tag = (string)cursor.Tag;

			// サイズの指定が変更された場合のみ再度設定する。
			string newTag = string.Format("{0}_{1}_{2}", ViewCursor.CROSS_HAIR_CURSOR_TAG_NAME, nSize, nBoxSize);
			if (tag == newTag)
			{
				return;
			}

			// 十字線カーソルを作成
			Cursor newCursor = ViewCursor.CreateCrossHairCursor(nSize, nBoxSize);
			newCursor.Tag = newTag;

			// カーソルをセット
			control.Cursor = newCursor;

			// 古いリソースは開放する
			if ((tag != null) && tag.Contains(ViewCursor.CROSS_HAIR_CURSOR_TAG_NAME))
			{
				// The old cursor is destroyed only after the control holds the new one, and only
				// if its tag marks it as built here.
				User32.DestroyIcon(cursor.Handle);
				cursor.Dispose();
			}
		}

		/// <summary>
		/// ビューコントロール:デフォルトカーソルに設定する。
		/// </summary>
		/// <param name="control"></param>
		/// <param name="defaultCursor"></param>
		public static void ClearRubberCursor(UserControl control, Cursor defaultCursor)
		{
			// 現在のカーソルを取得しておく
			Cursor cursor = control.Cursor;

			if (defaultCursor == cursor)
			{
				return;
			}

			// 前のカーソルを設定する
			control.Cursor = defaultCursor;

			// 古いリソースは開放する
			string tag = (string)cursor.Tag;
			if (cursor != null && tag != null && tag.Contains(ViewCursor.CROSS_HAIR_CURSOR_TAG_NAME))
			{
				User32.DestroyIcon(cursor.Handle);
				cursor.Dispose();
			}
		}

		/// <summary>
		/// 十字線カーソルの作成
		/// </summary>
		/// <param name="crossWidth"></param>
		/// <param name="boxWidth"></param>
		public static Cursor CreateCrossHairCursor(int crossWidth, int boxWidth)
		{
			if (crossWidth < 0 || boxWidth < 0)
			{
				return null;
			}


			// クロスカーソルサイズ(正方形)
			int iSize = Math.Max(crossWidth + 1, boxWidth + 1);

			// The square bitmap is one pixel larger than the larger size. For cross 40 and box 12,
			// iSize is 41, the centre is 20 and the box spans 14 to 26.
			using (Bitmap bitmap = new Bitmap(iSize, iSize))
			{
				using (Graphics g = Graphics.FromImage(bitmap))		// BMPから描画領域を作成
				{
					using (Pen pen = new Pen(Color.Blue))			// 青色のペン
					{
						using (Brush brush = new SolidBrush(Color.Blue))
						{
							int cx = iSize / 2;		// カーソル中心
							int cy = iSize / 2;
							int left = cx - boxWidth / 2;
							int top = cy - boxWidth / 2;
							int right = cx + boxWidth / 2;
							// bottom equals top, so the first line is the box's top edge; the next
							// three lines draw the right, bottom and left edges.
							int bottom = cy - boxWidth / 2;

							// ボックスカーソルの描画
							g.DrawLine(pen, left, top, right, bottom);
							g.DrawLine(pen, right, bottom, cx + boxWidth / 2, cy + boxWidth / 2);
							g.DrawLine(pen, cx + boxWidth / 2, cy + boxWidth / 2, cx - boxWidth / 2, cy + boxWidth / 2);
							g.DrawLine(pen, cx - boxWidth / 2, cy + boxWidth / 2, left, top);

							// 十字カーソルの描画
							if (crossWidth > 0)
							{
								// 横ラインの描画
								left = cx - crossWidth / 2;
								top = cy;
								right = cx + crossWidth / 2;
								bottom = cy;
								g.DrawLine(pen, left, top, right, bottom);

								// 縦ラインの描画
								left = cx;
								top = cy - crossWidth / 2;
								right = cx;
								bottom = cy + crossWidth / 2;
								g.DrawLine(pen, left, top, right, bottom);
							}
							else
							{
								// (0,0,5,5)のエリアを塗りつぶし、中心には点を描く
								left = cx - 2;
								top = cy - 2;
								right = cx + 2;
								bottom = cy + 2;
								// With no cross, a circle 4 pixels across is filled at the centre.
								// For box 12, iSize is 13 and the circle spans 4 to 8.
								g.FillEllipse(brush, left, top, right - left, bottom - top);
								g.DrawEllipse(pen, left, top, right - left, bottom - top);
							}

							bitmap.MakeTransparent(Color.White);

							// GetHicon creates an icon handle that the Cursor wraps. The
							// tag-guarded DestroyIcon calls above release it once the cursor is
							// replaced.
							return new Cursor(bitmap.GetHicon());
						}
					}
				}
			}
		}

		/// <summary>
		/// コントロールにマウスイベントを投入する
		/// </summary>
		/// <remarks>
		/// カーソルを表示する時に利用する
		///  マウス移動後にマウスイベントを投入する事でカーソルが更新される様になる。
		/// </remarks>
		/// <param name="ctrl">対象コントロール</param>
		public static void PostMouseMoveEvent(UserControl ctrl)
		{
			MSG msg;
			// PM_NOREMOVE only peeks. A WM_MOUSEMOVE already queued is left alone, and no
			// second one is added.
			bool bHasMessage = User32.PeekMessage(out msg, ctrl.Handle, WM_MOUSEMOVE, WM_MOUSEMOVE, User32.PM_NOREMOVE);
			if (!bHasMessage)
			{
				Point ptMouse = ctrl.PointToClient(Control.MousePosition);
				if (ctrl.ClientRectangle.Contains(ptMouse))
				{
					uint flag = ViewCursor.ConvertMouseButtonsToWin32API(Control.MouseButtons);
					// MAKELONG puts X in the low word and Y in the high word, the lParam layout of
					// WM_MOUSEMOVE, in client pixels.
					User32.PostMessage(ctrl.Handle, WM_MOUSEMOVE, flag, User32.MAKELONG(ptMouse.X, ptMouse.Y));
				}
			}
		}

		/// <summary>
		/// .NETのMouseButtonsをWin32APIのフラグに変換する
		/// </summary>
		/// <param name="button">マウスボタン</param>
		public static uint ConvertMouseButtonsToWin32API(MouseButtons button)
		{
			// Only a single button maps to a flag. Combinations such as Left with Right, and None,
			// fall to the default and yield 0.
			switch (button)
			{
				case MouseButtons.Left:
					return User32.MK_LBUTTON;
				case MouseButtons.Right:
					return User32.MK_RBUTTON;
				case MouseButtons.Middle:
					return User32.MK_MBUTTON;
				case MouseButtons.XButton1:
					return User32.MK_XBUTTON1;
				case MouseButtons.XButton2:
					return User32.MK_XBUTTON2;
				default:
					return 0;
			}
		}

		#endregion ラバーバンド

		#region Win32API メッセージ定数

		/// <summary>
		/// マウスが移動した。
		/// </summary>
		const uint WM_MOUSEMOVE = 0x0200;

		#endregion Win32API メッセージ定数
	}
}
