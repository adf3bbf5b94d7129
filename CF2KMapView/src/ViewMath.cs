/*
 * Converts between world coordinates and window pixels for a map view, and derives view scopes,
 * scales and redraw regions from them. Conversions take a window rectangle and a world scope and
 * use world-per-pixel ratios, with Y flipped so that a larger world Y appears higher on screen.
 * Rounding to integers goes through Floor, which rounds halves away from zero. The scope
 * calculators keep a view centre, size the scope to the window with one ratio for both axes, and
 * clamp the result to scale limits through CalcViewScope. The scale functions relate world units
 * per pixel to a scale figure through the device DPI.
 */
using System;
using System.Drawing;
using System.Linq;

namespace FormatChecker
{
	internal static class ViewMath
	{

			#region 座標系変換

		/// <summary>
		/// Double型のFloor
		/// 
		/// ここでのReal型    = Double
		/// ここでのInteger型 = Integer
		/// </summary>
		/// <remarks>
		/// <para>0.4は0</para>
		/// <para>0.5は1</para>
		/// <para>0.6は1</para>
		/// <para>-0.4は0</para>
		/// <para>-0.5は-1</para>
		/// <para>-0.6は-1</para>
		/// </remarks>
		public static int Floor(double value)
		{
			// Adds or subtracts 0.5 before taking the integer part, so halves round away from
			// zero: 2.5 gives 3, -2.5 gives -3 and 1.49 gives 1.
			return (int)(value >= 0 ? Math.Floor(value + 0.5) : Math.Ceiling(value - 0.5));
		}

		/// <summary>
		/// ワールド座標をウインドウ座標に変換。(IT : Integer Type)
		/// </summary>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="rectScope">描画範囲(mm座標系)</param>
		/// <param name="x">X座標(mm座標系)</param>
		/// <param name="y">Y座標(mm座標系)</param>
		/// <param name="iX">ウインドウ座標X</param>
		/// <param name="iY">ウインドウ座標Y</param>
		public static void WorldXYToWindow(Rectangle rectWindow, Rect2D rectScope, double x, double y, out int iX, out int iY)
		{
			iX = iY = 0;
			double pdXw, pdYw;
			ViewMath.WorldXYToWindowDouble(rectWindow, rectScope, x, y, out pdXw, out pdYw);

			iX = ViewMath.Floor(pdXw);
			iY = ViewMath.Floor(pdYw);
		}

		/// <summary>
		/// ワールド座標をウインドウ座標に変換
		/// </summary>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="rectScope">描画範囲(mm座標系)</param>
		/// <param name="point">座標(mm座標系)</param>
		public static POINT WorldXYToWindow(Rectangle rectWindow, Rect2D rectScope, XY point)
		{
			double pdXw, pdYw;
			ViewMath.WorldXYToWindowDouble(rectWindow, rectScope, point.X, point.Y, out pdXw, out pdYw);

			return new POINT(ViewMath.Floor(pdXw), ViewMath.Floor(pdYw));
		}

		/// <summary>
		/// ワールド座標をウインドウ座標に変換。(RealType)
		/// </summary>
		/// <remarks>
		/// 外部仕様
		/// </remarks>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="rectScope">描画範囲(mm座標系)</param>
		/// <param name="bounds">座標(mm座標系)</param>
		public static Rectangle WorldXYToWindow(Rectangle rectWindow, Rect2D rectScope, Rect2D bounds)
		{
			double pdLeftWin, pdTopWin;
			// The top-left corner comes from MinX and MaxY, and the bottom-right from MaxX and
			// MinY, because window Y grows downward while world Y grows upward.
			ViewMath.WorldXYToWindowDouble(rectWindow, rectScope, bounds.MinX, bounds.MaxY, out pdLeftWin, out pdTopWin);
			double pdRightWin, pdBottomWin;
			ViewMath.WorldXYToWindowDouble(rectWindow, rectScope, bounds.MaxX, bounds.MinY, out pdRightWin, out pdBottomWin);

			// 小数部の切捨てによってクリップウインドウの幅/高さが0になるのを防ぐ
			return new Rectangle((int)pdLeftWin, (int)pdTopWin, (int)System.Math.Ceiling(pdRightWin - pdLeftWin), (int)Math.Ceiling(pdBottomWin - pdTopWin));
		}

		/// <summary>
		/// ワールド座標をウインドウ座標に変換(内部用)
		/// </summary>
		/// <remarks>
		/// 位置の確度を高に保ちたい時に使用する。
		/// </remarks>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="rectScope">描画範囲(mm座標系)</param>
		/// <param name="x">X座標(mm座標系)</param>
		/// <param name="y">Y座標(mm座標系)</param>
		/// <param name="pdXw">ウインドウ座標X</param>
		/// <param name="pdYw">ウインドウ座標Y</param>
		internal static void WorldXYToWindowDouble(Rectangle rectWindow, Rect2D rectScope, double x, double y, out double pdXw, out double pdYw)
		{
			pdXw = pdYw = double.NaN;
			// Each ratio is world units per pixel. Take a window at left 0, bottom 50, 100 by 50
			// pixels, and a scope of 0..1000 by 0..500: both ratios are 10, so world (250, 100)
			// maps to x 25 and y 50 - 10 = 40. A zero window size gives infinite or NaN results,
			// not an exception, because the division is in double.
			double dKx = rectScope.Width / rectWindow.Width;
			double dKy = rectScope.Height / rectWindow.Height;

			//原点がCF2K図郭左上origin用に計算
			double dxx = (x - rectScope.MinX) / dKx;
			pdXw = rectWindow.Left + dxx;

			//原点がCF2K図郭左下orgin用に計算
			double dyy = (y - rectScope.MinY) / dKy;
			// Y is measured up from the window's bottom edge. WindowXYToWorld measures down from
			// the top starting at MaxY, which is the same mapping run backwards.
			pdYw = rectWindow.Bottom - dyy;
		}

		/// <summary>
		/// ワールド系長さをウインドウ系長さに変換(整数)
		/// </summary>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="rectScope">描画範囲(mm座標系)</param>
		/// <param name="worldLength">ワールド系長さ(mm座標系)</param>
		/// <returns>ウインドウ系長さ</returns>
		public static int WorldLengthToWindow(Rectangle rectWindow, Rect2D rectScope, double worldLength)
		{
			return ViewMath.Floor(ViewMath.WorldLengthToWindowDouble(rectWindow, rectScope, worldLength));
		}

		/// <summary>
		/// ワールド系長さをウインドウ系長さに変換(実数)
		/// </summary>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="rectScope">描画範囲(mm座標系)</param>
		/// <param name="worldLength">ワールド系長さ(mm座標系)</param>
		/// <returns>ウインドウ系長さ</returns>
		public static double WorldLengthToWindowDouble(Rectangle rectWindow, Rect2D rectScope, double worldLength)
		{
			// Only the X ratio is used, so the conversion assumes equal X and Y scales. For
			// example, 5 world units over a scope 500 wide on 1000 pixels give 10.
			double dKx = rectScope.Width / rectWindow.Width;

			return worldLength / dKx;
		}

		/// <summary>
		/// ウインドウ座標をワールド座標に変換
		/// </summary>
		/// <remarks>
		/// Windows APIを利用してカーソルの座標を求める場合、
		/// DpiUnawareのウインドウをDpiAwareなデバイスから座標を取得してしまうため、
		/// DPIを考慮した座標を求める必要がある。(CF2KMapViewのDPI対応に影響を受ける)
		/// </remarks>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="rectScope">描画範囲(mm座標系)</param>
		/// <param name="ix">ウインドウ座標X</param>
		/// <param name="iy">ウインドウ座標Y</param>
		/// <param name="x">ワールド座標X</param>
		/// <param name="y">ワールド座標Y</param>
		public static void WindowXYToWorld(Rectangle rectWindow, Rect2D rectScope, int ix, int iy, out double x, out double y)
		{
			x = y = 0.0;

			// Pixel offsets are taken from the window's top-left corner, then scaled, added to
			// MinX and subtracted from MaxY. With the example above, pixel (25, 10) gives world
			// (250, 400), and WorldXYToWindow maps that back to (25, 10).
			ix -= rectWindow.Left;
			iy -= rectWindow.Top;

			x = rectScope.MinX + ((rectScope.Width / rectWindow.Width) * ix);
			y = rectScope.MaxY - ((rectScope.Height / rectWindow.Height) * iy);
		}

		/// <summary>
		/// ウインドウ系長さをワールド系長さに変換
		/// </summary>
		/// <remarks>
		/// Windows APIを利用してカーソルの座標を求める場合、
		/// DpiUnawareのウインドウをDpiAwareなデバイスから座標を取得してしまうため、
		/// DPIを考慮した座標を求める必要がある。(CF2KMapViewのDPI対応に影響を受ける)
		/// </remarks>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="rectScope">描画範囲(mm座標系)</param>
		/// <param name="windowLength">ウインドウ系長さ(デバイス座標系)</param>
		/// <returns>ワールド系長さ(mm座標系)</returns>
		public static double WindowLengthToWorld(Rectangle rectWindow, Rect2D rectScope, double windowLength)
		{
			// Uses the X ratio only, the inverse of WorldLengthToWindowDouble: 20 pixels over a
			// scope 500 wide on 1000 pixels give 10 world units.
			double dKx = rectScope.Width / rectWindow.Width;

			return windowLength * dKx;
		}

		/// <summary>
		/// ウインドウ系長さをワールド系長さに変換(if: Integer Float)
		/// </summary>
		/// <remarks>
		/// Windows APIを利用してカーソルの座標を求める場合、
		/// DpiUnawareのウインドウをDpiAwareなデバイスから座標を取得してしまうため、
		/// DPIを考慮した座標を求める必要がある。(CF2KMapViewのDPI対応に影響を受ける)
		/// </remarks>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="rectScope">描画範囲(mm座標系)</param>
		/// <param name="windowLength">ウインドウ系長さ(デバイス座標系)</param>
		/// <returns>ワールド系長さ(mm座標系)</returns>
		public static double WindowLengthToWorld(Rectangle rectWindow, Rect2D rectScope, int windowLength)
		{
			return ViewMath.WindowLengthToWorld(rectWindow, rectScope, (double)windowLength);
		}

		/// <summary>
		/// カーソルの矩形を求める
		/// </summary>
		/// <param name="mouseX">カーソルX座標(ワールド座標系)</param>
		/// <param name="mouseY">カーソルY座標(ワールド座標系)</param>
		/// <param name="boxCursorSize">カーソルサイズ(+:ワールド座標系, -:デバイスピクセル数)</param>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="rectScope">描画範囲(mm座標系)</param>
		/// <returns>ワールド座標系のカーソルの矩形</returns>
		public static Rect2D GetCursorRect(double mouseX, double mouseY, double boxCursorSize, Rectangle rectWindow, Rect2D rectScope)
		{
			double w, h;
			// A non-negative size is a world length used as is. A negative size is a pixel count,
			// so -12 means 12 pixels converted to world units. The result is a square centred on
			// the cursor: size 10 at (100, 50) spans 95..105 by 45..55.
			if (boxCursorSize >= 0)
			{
				w = h = boxCursorSize;
			}
			else
			{
				w = h = ViewMath.WindowLengthToWorld(rectWindow, rectScope, boxCursorSize * -1);
			}

			return new Rect2D(
				mouseX - w * 0.5,
				mouseY - h * 0.5,
				mouseX + w * 0.5,
				mouseY + h * 0.5);
		}

		/// <summary>
		/// 文字図形の矩形を四角形（図郭の枠線上の４点）で求める
		/// </summary>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="rectScope">描画範囲(mm座標系)</param>
		/// <param name="itemText">文字図形</param>
		/// <param name="style">スタイルオブジェクト</param>
		/// <returns>0:左下, 1:左上, 2:右上, 3:右下 の順に格納された矩形の四隅の座標</returns>
		public static XY[] CalcTextRectByStyle(Rectangle rectWindow, Rect2D rectScope, ItemText itemText, CF2KStyle style)
		{
			#region 引数の検証

			if (itemText == null)
			{
				throw new ArgumentNullException(nameof(itemText));
			}
			if (style == null)
			{
				throw new ArgumentNullException(nameof(style));
			}

			if (ITEMTYPE.GM_Text != itemText.ItemType)
			{
				throw new ArgumentException("TEXT図形ではありません。");
			}

			#endregion 引数の検証

			// テキストの高さ
			double textHeight = itemText.TextSize.HasValue ? itemText.TextSize.Value : ViewStyle.TEXT_DEFAULT_HEIGHT;

			#region フォントまたは地物のフォント指定を取得

			// The item's own font comes first, then the feature's font. When neither exists the
			// method returns null and no rectangle is produced.
			string fontName = itemText.Font;
			if (string.IsNullOrEmpty(fontName))
			{
				FeatureInfo feature = style.GetFeatureInfo(itemText.Feature);

				// 指定された地物が存在しない場合は図形は描画しない。
				if (feature == null)
				{
					return null;
				}

				// フォント指定がない場合は図形は描画しない。
				if (string.IsNullOrEmpty(feature.FontName))
				{
					return null;
				}

				fontName = feature.FontName;
			}

			#endregion フォントまたは地物のフォント指定を取得

			#region フォント情報を取得

			// フォント指定がある場合はフォント情報を取得
			FontInfo fontInfo = null;
			if (false == string.IsNullOrEmpty(fontName))
			{
				fontInfo = style.GetFontInfo(fontName);
			}

			// フォント情報がない場合はデフォルトフォントを生成
			if (fontInfo == null)
			{
				// When no FontInfo is found, the item's size is kept only if it has one and the
				// font name equals FONT_SYSTEM_DEFAULT; otherwise the default height is used.
				fontInfo = new FontInfo();

				// フォントサイズがない場合、またはシステムデフォルト以外の場合はデフォルト文字高を利用する。
				if (!itemText.TextSize.HasValue || ViewStyle.FONT_SYSTEM_DEFAULT != fontName)
				{
					textHeight = ViewStyle.TEXT_DEFAULT_HEIGHT;
				}

				fontInfo.Bold = false;
				fontInfo.Italic = false;
				fontInfo.Name = string.Empty;
				fontInfo.TextBase = TEXTBASE.左下;
				fontInfo.Strikeout = false;
				fontInfo.WindowsFontName = ViewStyle.FONTNAME_SYSTEM_DEFAULT;
			}

			#endregion フォント情報を取得

			//  オフセットX
			double offsetX = itemText.OffsetX.HasValue ? itemText.OffsetX.Value : 0.0;

			//  オフセットY
			double offsetY = itemText.OffsetY.HasValue ? itemText.OffsetY.Value : 0.0;

			// ウインドウ長さ指定の場合
			if (textHeight < 0)
			{
				// A negative height means pixels, so the height and both offsets are converted to
				// world units with the X ratio. The offsets keep their signs, and a positive
				// height leaves them as world lengths.
				textHeight = ViewMath.WindowLengthToWorld(rectWindow, rectScope, Math.Abs(textHeight));
				offsetX = ViewMath.WindowLengthToWorld(rectWindow, rectScope, offsetX);
				offsetY = ViewMath.WindowLengthToWorld(rectWindow, rectScope, offsetY);
			}

			// 回転角
			double angle = itemText.Angle.HasValue ? itemText.Angle.Value : 0.0;

			// テキストの位置指定
			TEXTBASE tb = itemText.TextBase ?? TEXTBASE.左下;

			// A missing TextBase is treated as 左下.
			return ViewMath.CalcTextRect(itemText.Text, tb, textHeight, angle, offsetX, offsetY, itemText.Point);
		}

		/// <summary>
		/// 文字列図形の矩形を四角形（図郭の枠線上の４点）で求める
		/// </summary>
		/// <param name="strText">文字列</param>
		/// <param name="textPosition">テキストの位置指定</param>
		/// <param name="textHeight">出力サイズ(ワールド座標系)</param>
		/// <param name="angle">回転(ラジアン)</param>
		/// <param name="offsetX">文字の原点座標からのオフセット(ワールド座標系)</param>
		/// <param name="offsetY">文字の原点座標からのオフセット(ワールド座標系)</param>
		/// <param name="pointXY">図形の原点(ワールド座標系)</param>
		/// <returns>0:左下, 1:左上, 2:右上, 3:右下 の順に格納された矩形の四隅の座標</returns>
		internal static XY[] CalcTextRect(string strText, TEXTBASE textPosition, double textHeight,
																		double angle, double offsetX, double offsetY, XY pointXY)
		{
			#region 引数の確認

			if (textHeight == 0)
			{
				throw new ArgumentOutOfRangeException("textHeight が 0 です。");
			}
			if (strText == null)
			{
				throw new ArgumentNullException(nameof(strText));
			}
			if (strText.Length == 0)
			{
				throw new ArgumentNullException("strText が空です。");
			}

			#endregion 引数の確認

			double cosValue = Math.Cos(angle);
			double sinValue = Math.Sin(angle);
			double halfHeight = textHeight * 0.5;  // ハーフハイト
			int nMaxStr = 0;                      // 文字数
			// Splits on CRLF, CR or LF. A trailing newline adds an empty line, which still counts
			// toward the height.
			string[] lines = strText.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
			int count = lines.Length;

			// テキストを改行文字で分割して文字数を取得する
			for (int i = 0; i < count; i++)
			{
				int size = DrawFigure.GetDBCSLength(lines[i]);

				if (nMaxStr < size)
				{
					nMaxStr = size;
				}
			}

			// テキストを改行文字で分割して個数を取得する
			textHeight *= count;   // 文字高を改行文字数で調整

			// 相対座標系（文字の原点が0,0）で各座標余白値の算出

			// TextPositionによる原点をずらす
			double width = nMaxStr * halfHeight;
			// Each GetDBCSLength unit is half of one line's height. With height 10 and a widest
			// length of 4, the width is 20. The height has already been multiplied by the line
			// count, while halfHeight still uses the single-line height.
			double X1 = offsetX;
			double X2 = X1 + width;
			// X1 is the left edge relative to the origin. Left bases and unlisted values keep
			// offsetX, centred bases start at minus half the width, and right bases end at the
			// origin.
			switch (textPosition)
			{
				default:
					break;

				case TEXTBASE.中央下:
				case TEXTBASE.中央:
				case TEXTBASE.中央上:
					X1 = -0.5 * width + offsetX;
					X2 = +0.5 * width + offsetX;
					break;

				case TEXTBASE.右下:
				case TEXTBASE.中央右:
				case TEXTBASE.右上:
					X1 = -width + offsetX;
					X2 = -2 * width + offsetX;
					break;
			}

			double height = textHeight;
			double Y1 = offsetY;
			// Y1 is the bottom edge. Bottom bases keep offsetY, middle bases move down by half the
			// total height and top bases by the whole height.
			switch (textPosition)
			{
				case TEXTBASE.中央左:
				case TEXTBASE.中央:
				case TEXTBASE.中央右:
					Y1 = -0.5 * height + offsetY;
					break;

				case TEXTBASE.左上:
				case TEXTBASE.中央上:
				case TEXTBASE.右上:
					Y1 = -height + offsetY;
					break;
			}
			double Y2 = Y1;

			// 絶対座標への変換
			double X2L = cosValue * X1 - sinValue * Y1 + pointXY.X;
			double Y2L = sinValue * X1 + cosValue * Y1 + pointXY.Y;

			XY[] place = new XY[4];
			for (int i = 0; i < 4; i++)
			{
				// 原点の時と、高さの時を0にすれ絶対座標系で求める
				double workX, workY;
				// Corners are offsets from that corner along the rotated text axes. The example
				// gives (90, 195), (90, 205), (110, 205) and (110, 195).
				switch (i)
				{
					case 0:
					default:
						// 左下（原点）
						workX = 0f;
						workY = 0f;
						break;

					case 1:
						// 左上
						workX = 0f;
						workY = textHeight;
						break;

					case 2:
						// 右上
						workX = width;
						workY = textHeight;
						break;

					case 3:
						// 右下
						workX = width;
						workY = 0f;
						break;
				}

				// 座標回転
				double mx = cosValue * workX - sinValue * workY + X2L;
				double my = sinValue * workX + cosValue * workY + Y2L;

				// 絶対座標系へ変換
				place[i].X = mx;
				place[i].Y = my;
			}

			return place;
		}

		/// <summary>
		/// VIEWシーンを計算する。
		/// </summary>
		/// <remarks>
		/// <para>パンニングで使用する。</para>
		/// <para>パンニング後のRectScopeは画面端点座標を表しているため数ドットの誤差が生じてしまう。</para>
		/// <para>このためパンニングのRectScopeを描画中心の座標とし、ウインドウサイズと拡大率から再計算する。</para>
		/// </remarks>
		/// <param name="checkScaleLimit">スケールリミットチェックするかどうか</param>
		/// <param name="rectWindow">ウインドウ矩形</param>
		/// <param name="fDPI">DPI</param>
		/// <param name="minScale">Minスケール</param>
		/// <param name="maxScale">Maxスケール</param>
		/// <param name="rectScope">ビューシーン矩形</param>
		/// <returns>計算されたビューシーン矩形</returns>
		internal static Rect2D CalcViewScope(bool checkScaleLimit, Rectangle rectWindow, float fDPI, int minScale, int maxScale, Rect2D rectScope)
		{
			// An empty window is rejected, since the per-pixel ratios below divide by its width
			// and height.
			if (rectWindow.IsEmpty)
			{
				throw new ArgumentNullException(nameof(rectWindow));
			}

			// RectScopeがMin<->Maxが入れ替わっていた場合に対応
			double xmin = Math.Min(rectScope.MinX, rectScope.MaxX);
			double ymin = Math.Min(rectScope.MinY, rectScope.MaxY);
			double xmax = Math.Max(rectScope.MinX, rectScope.MaxX);
			double ymax = Math.Max(rectScope.MinY, rectScope.MaxY);
			rectScope = new Rect2D(xmin, ymin, xmax, ymax);

			// 範囲が0の場合はズレを作る
			double dxWidth = xmax - xmin;
			double dyWidth = ymax - ymin;
			// A point-sized scope is widened by 0.0005 on every side, giving a 0.001 square so
			// that the ratios below are not zero.
			if (Math.Sqrt((dxWidth * dxWidth) + (dyWidth * dyWidth)) == 0.0)
			{
				xmin = xmin - 0.0005;
				ymin = ymin - 0.0005;
				xmax = xmax + 0.0005;
				ymax = ymax + 0.0005;
			}

			// 矩形が変化かなければnewRectScopeを生成しない(呼出し元で等値性を確認している)
			// 矩形が変化あったらnewRectScopeを生成して返却する
			double dxWidth2 = xmax - xmin;  // X範囲再取得
			double dyWidth2 = ymax - ymin;  // Y範囲再取得

			// 表示範囲の中心点（パンニング前のViewCenterXY）
			double centerX = ((xmax + xmin) * 0.5);  // 範囲中心点
			double centerY = ((ymax + ymin) * 0.5);  // 範囲中心点

			double dWidth = rectWindow.Width;
			double dHeight = rectWindow.Height;

			//表示領域と図面領域の縦横比を考慮して開始,終了位置を算出する
			double dXPixels = dxWidth2 / dWidth; //ピクセル数 
			double dYPixels = dyWidth2 / dHeight; //ピクセル数 
			if (dXPixels > dYPixels)
			{
				dYPixels = dXPixels;
			}
			else
			{
				dXPixels = dYPixels;
			}

			if (checkScaleLimit)
			{
				//１ピクセルあたりの距離
				double dxPixel = 25.4 / fDPI / 1000;

				//スケールリミットを考慮する。
				double dLimitMinPixels = dxPixel * minScale; //ＭｉｎＰｉｘｅｌ
				double dLimitMaxPixels = dxPixel * maxScale; //ＭａｘＰｉｘｅｌ

				// minScale sets the largest allowed units per pixel and maxScale the smallest. The
				// maxScale check runs second, so it wins if the two limits cross.
				if (dXPixels > dLimitMinPixels)
				{
					dYPixels = dXPixels = dLimitMinPixels;
				}

				if (dXPixels < dLimitMaxPixels)
				{
					dYPixels = dXPixels = dLimitMaxPixels;
				}
			}

			return new Rect2D(
				centerX - ((dWidth / 2) * dXPixels),       // 修正後の左の座標 
				centerY - ((dHeight / 2) * dYPixels),      // 修正後の上の座標 
				centerX + ((dWidth / 2) * dXPixels),       // 修正後の右の座標 
				centerY + ((dHeight / 2) * dYPixels));     // 修正後の下の座標 
		}

		/// <summary>
		/// 同じポイントを削除する。
		/// </summary>
		/// <param name="ppiXY">ポインタリスト</param>
		/// <param name="pnCount">pnCountの要素数配列でpnXYを面／線毎に要素数を示す</param>
		/// <returns>削除したpaPntsポインタリスト</returns>
		public static POINT[] RemoveSamePoints(POINT[] ppiXY, ref int[] pnCount)
		{
			#region 引数の検証

			if (ppiXY == null)
			{
				throw new ArgumentNullException(nameof(ppiXY));
			}
			if (pnCount == null)
			{
				throw new ArgumentNullException(nameof(pnCount));
			}

			// pnCount splits ppiXY into consecutive runs, and the counts must add up to the array
			// length.
			int count = pnCount.Sum((n) => n);
			if (ppiXY.Length != count)
			{
				throw new ArgumentNullException("pnCount の合計と ppiXY のサイズが一致しません。");
			}

			#endregion 引数の検証

			int nTotalCount = 0;

			var ret = new System.Collections.Generic.List<int>();
			var retPoints = new System.Collections.Generic.List<POINT>();

			bool bFind = false;
			for (int o = 0; o < pnCount.Length; o++)
			{
				// A run of length zero gets no entry in the new counts, so when anything is
				// removed the count array can also get shorter.
				if (pnCount[o] != 0)
				{
					POINT ptPre = new POINT();
					int nStartCount = retPoints.Count;

					for (int n = 0; n < pnCount[o]; n++)
					{
						// The first point of each run is always kept. A later point is dropped
						// only when it equals the last kept point, so repeats that are not
						// adjacent, or that fall in different runs, stay. Counts {3, 2} with
						// points A, A, B, C, D give counts {2, 2} and points A, B, C, D.
						if (n == 0)
						{
							ptPre = ppiXY[nTotalCount];
							retPoints.Add(ppiXY[nTotalCount]);
						}
						else
						{
							// 前のポイントと現在のポイントが同一でなければ実行
							if (ptPre != ppiXY[nTotalCount])
							{
								// 現在のポイントを保存
								retPoints.Add(ppiXY[nTotalCount]);
								ptPre = ppiXY[nTotalCount];
							}
							else
							{
								bFind = true;
							}
						}
						nTotalCount++;
					}
					ret.Add(retPoints.Count - nStartCount);
				}
			}

			// When nothing was removed, the original array is returned and pnCount is left as it
			// was, zero entries included.
			if (bFind)
			{
				pnCount = ret.ToArray();
				return retPoints.ToArray();
			}

			return ppiXY;
		}

		/// <summary>
		/// ウィンドウサイズが変化した際にビューシーンを計算する。
		/// </summary>
		/// <remarks>
		/// <para>ウィンドウサイズ変化で使用する。</para>
		/// <para>ウィンドウサイズ変化時にパンを計算してしまうと数ドットの誤差が生じてしまう。</para>
		/// <para>このためウィンドウサイズ変化のビューシーンを描画中心の座標とし、ウインドウサイズと拡大率から再計算する。</para>
		/// </remarks>
		/// <param name="rectWindow">変更前のウインドウ矩形</param>
		/// <param name="rectScope">変更前のビューシーン矩形</param>
		/// <param name="fDPI">DPI</param>
		/// <param name="minScale">Minスケール</param>
		/// <param name="maxScale">Maxスケール</param>
		/// <param name="rectNewWindow">変更後のウインドウ矩形</param>
		/// <returns>計算されたビューシーン矩形</returns>
		public static Rect2D CalcViewScopeByWindowSize(Rectangle rectWindow, Rect2D rectScope, float fDPI, int minScale, int maxScale, Rectangle rectNewWindow)
		{
			// 表示範囲の中心点（パンニング前のViewCenterXY）
			double viewCenterX = (rectScope.MinX + rectScope.MaxX) / 2;  // 範囲中心点
			double viewCenterY = (rectScope.MinY + rectScope.MaxY) / 2;  // 範囲中心点

			// ウインドウサイズが変更されたことを踏まえて、もう一度表示領域を再計算する
			double worldPerPixelX = ViewMath.WindowLengthToWorld(rectWindow, rectScope, 1);
			double worldPerPixelY = ViewMath.WindowLengthToWorld(rectWindow, rectScope, 1);
			double viewSizeX = worldPerPixelX * rectNewWindow.Width;
			double viewSizeY = worldPerPixelY * rectNewWindow.Height;

			// 表示範囲の修正
			double xmin = viewCenterX - (viewSizeX * 0.5);  // 修正後X範囲(Min)
			double ymin = viewCenterY - (viewSizeY * 0.5);  // 修正後Y範囲(Min)
			double xmax = viewCenterX + (viewSizeX * 0.5);  // 修正後X範囲(Max)
			double ymax = viewCenterY + (viewSizeY * 0.5);  // 修正後Y範囲(Max)

			double dxWidth = xmax - xmin;  // X範囲再取得
			double dyWidth = ymax - ymin;  // Y範囲再取得

			// 範囲が0の場合は変更しない
			if (Math.Sqrt((dxWidth * dxWidth) + (dyWidth * dyWidth)) == 0.0)
			{
				return rectScope;
			}

			Rect2D rectNewScope = new Rect2D(xmin, ymin, xmax, ymax);

			// ビューシーン計算
			rectNewScope = CalcViewScope(true, rectNewWindow, fDPI, minScale, maxScale, rectNewScope);

			if (false == rectScope.Equals(rectNewScope))
			{
				return rectNewScope;
			}
			else
			{
				// 同じ場合はViewSceneを再生成しないように呼び出し元で処理
				return rectScope;
			}
		}

		/// <summary>
		/// 拡大縮小率指定によるビューシーンを計算する
		/// </summary>
		/// <remarks>
		/// パンニング、ウィンドウサイズ変化、拡大率変化(円広域ボタン/拡大率、戻るボタンで使用する。)
		/// </remarks>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="rectScope">変更前のビューシーン矩形</param>
		/// <param name="fDPI">DPI</param>
		/// <param name="minScale">Minスケール</param>
		/// <param name="maxScale">Maxスケール</param>
		/// <param name="newScale">新しい縮尺(100を指定したら1/100になるスケール値)</param>
		/// <returns>計算されたビューシーン矩形</returns>
		public static Rect2D CalcViewScopeByScale(System.Drawing.Rectangle rectWindow, Rect2D rectScope, float fDPI, int minScale, int maxScale, double newScale)
		{
			if (rectWindow.IsEmpty)
			{
				throw new ArgumentException("rectWindow が空です。");
			}
			if (rectScope.IsEmpty)
			{
				throw new ArgumentException("rectScope が空です。");
			}

			// ビューシーンの中心点を取得
			double viewCenterX = (rectScope.MinX + rectScope.MaxX) / 2;	// 範囲中心点
			double viewCenterY = (rectScope.MinY + rectScope.MaxY) / 2;	// 範囲中心点

			// メートル系の値
			double fixViewSizeX = rectScope.MaxX - rectScope.MinX;
			double fixViewSizeY = rectScope.MaxY - rectScope.MinY;

			// 現在の縮尺で表示範囲（修正後）パンニング後のValueを計算し直す
			// 現在の縮尺を呼び出す
			double dNowScale = ViewMath.CalcViewScale(rectWindow, rectScope, fDPI);
			// A current scale that is zero or negative is treated as 1, so the division below
			// stays defined.
			if (0 >= dNowScale)
			{
				dNowScale = 1;
			}

			// 新しい縮尺を求める
			double dScale = newScale / dNowScale;

			// 新しい縮尺をかけてみて表示範囲（修正後）パンニング後のValueを計算し直す
			if (0 >= dScale)
			{
				dScale = 1;
			}

			//マップクリックした押した時の現在の表示範囲のサイズに、新しい縮尺をかける
			double dAfterScaleX = fixViewSizeX * dScale;
			double dAfterScaleY = fixViewSizeY * dScale;

			// 再描画後の、表示範囲を求める(新しい縮尺をかけた表示範囲をかける前の座標を中心に表示するように求める。)
			double Re_xmin = viewCenterX - (dAfterScaleX / 2);  // 修正後X範囲(Min)
			double Re_ymin = viewCenterY - (dAfterScaleY / 2);  // 修正後Y範囲(Min)
			double Re_xmax = viewCenterX + (dAfterScaleX / 2);  // 修正後X範囲(Max)
			double Re_ymax = viewCenterY + (dAfterScaleY / 2);  // 修正後Y範囲(Max)

			double dxWidth = Re_xmax - Re_xmin;  // X範囲再取得
			double dyWidth = Re_ymax - Re_ymin;  // Y範囲再取得

			// 範囲が0の場合は空を返す
			if (Math.Sqrt((dxWidth * dxWidth) + (dyWidth * dyWidth)) == 0.0)
			{
				// アクションなし
				return Rect2D.Empty;
			}

			Rect2D rectNewScope = new Rect2D(Re_xmin, Re_ymin, Re_xmax, Re_ymax);

			// ビューシーン計算
			rectNewScope = CalcViewScope(true, rectWindow, fDPI, minScale, maxScale, rectNewScope);

			return rectNewScope;
		}

		#endregion 座標系変換

		#region 座標系へのスケール適用

		/// <summary>
		/// ビューの縮尺を取得
		/// </summary>
		/// <remarks>
		/// ビューの表示範囲とDPI情報からビューの縮尺を計算し取得する
		/// </remarks>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="rectScope">描画範囲(mm座標系)</param>
		/// <param name="dpi">DPI値</param>
		/// <returns>ビューの縮尺。物理的なサイズが同じならば値が大きい方が詳細に表示される。</returns>
		public static double CalcViewScale(Rectangle rectWindow, Rect2D rectScope, float dpi)
		{
			return CalcWorldToWindowScale(rectWindow.Width, rectScope.Width, dpi);
		}

		/// <summary>
		/// ワールド→ウィンドウのスケールを求める
		/// </summary>
		/// <param name="windowWidth">ウィンドウ幅</param>
		/// <param name="worldWidth">ワールド幅</param>
		/// <param name="dpi">DPI値</param>
		/// <returns>比率</returns>
		public static double CalcWorldToWindowScale(int windowWidth, double worldWidth, float dpi)
		{
			// A zero DPI, window width or world width yields 1 instead of dividing by zero.
			if (dpi == 0f)
			{
				return 1;
			}
			if (windowWidth == 0)
			{
				return 1;
			}
			if (worldWidth == 0)
			{
				return 1;
			}

			// scope.Width:windowWidth = mm:px
			// dpi:25.4            = mm:px  -- ppmmへの変換
			// scope.Width:windowWidth = ppmm*1000 : 1
			// ppmm = dpi / 25.4;

			// 意味を求める際はひっくり返して使用している箇所があることにも注意してください。
			// Document or Printer から微妙な誤差を含んだdpi値が求まる
			// 求めた縮尺は直接ビューサイズに反映される
			// dpi補正は下記の計算により曖昧な値になるため取り扱いに注意が必要
			double mmPerPixel = 25.4 / dpi;	                                      // == mmに対しての解度

			// World units per pixel, times 1000, divided by millimetres per pixel. At 96 DPI, a
			// world width of 100 across 1000 pixels gives 100 / 1000 * 1000 / 0.2646, about 378.
			// Math.Abs makes a reversed scope give the same figure.
			return Math.Abs(worldWidth) / windowWidth * 1000 / mmPerPixel;          // 縮尺比を求める
		}

		/// <summary>
		/// ペン幅のデバイスサイズを計算する。
		/// </summary>
		/// <param name="rectWindow">描画範囲(デバイス座標系)</param>
		/// <param name="rectScope">描画範囲(mm座標系)</param>
		/// <param name="penWidth">ペン幅</param>
		/// <returns>計算されたペン幅</returns>
		public static double CalcPenDeviceSize(Rectangle rectWindow, Rect2D rectScope, double penWidth)
		{
			// The sign selects the unit. 0.5 world units over a scope 500 wide on 1000 pixels give
			// 1 pixel, while -3 gives 3 pixels directly.
			if (penWidth >= 0)
			{
				// +ならワールド座標系で任意サイズ
				return ViewMath.WorldLengthToWindowDouble(rectWindow, rectScope, penWidth);
			}
			else
			{
				// -ならデバイスピクセル数とする。
				return Math.Abs(penWidth);
			}
		}

		/// <summary>
		/// シンボル/文字のサイズのワールド系数値を計算する。
		/// </summary>
		/// <param name="rectWindow">描画範囲(デバイス座標系)矩形</param>
		/// <param name="rectScope">描画範囲(mm座標系)矩形</param>
		/// <param name="size">ウィンドウ座標系長さ</param>
		/// <returns>ワールド座標系長さ</returns>
		public static double CalcShapeTextWorldSize(Rectangle rectWindow, Rect2D rectScope, double size)
		{
			// Mirror of CalcPenDeviceSize: non-negative sizes are already world lengths, and -8
			// becomes 8 pixels converted with the X ratio.
			if (size >= 0)
			{
				// +ならワールド座標系で任意サイズ
				return size;
			}
			else
			{
				// -ならデバイスピクセル数とする。
				size = Math.Abs(size);
				return ViewMath.WindowLengthToWorld(rectWindow, rectScope, size);
			}
		}

		#endregion 座標系へのスケール適用
		#region パンニングによって表示された未塗りの描画領域矩形を求める

		/// <summary>
		/// パンニングによって表示された未塗りの描画領域矩形を求める
		/// </summary>
		/// <remarks>
		/// <para>垂直水平方向それぞれに対してパン変更量(画面ずれ)を求め、矩形を2つ求める。</para>
		/// <para>垂直変更領域矩形</para>
		/// <para>水平変更領域矩形</para>
		/// </remarks>
		/// <param name="rectWindow">ウィンドウ矩形</param>
		/// <param name="nMoveX">X方向のパン変更量(画面ずれ)</param>
		/// <param name="nMoveY">Y方向のパン変更量(画面ずれ)</param>
		/// <param name="nEps">パンずれ補正量</param>
		/// <returns>再描画する矩形領域(0個、垂直水平方向で1個もしくは2個)</returns>
		public static Rectangle[] CalcPanningRect(Rectangle rectWindow, int nMoveX, int nMoveY, int nEps)
		{
			// An empty window or no movement needs no redraw, so an empty array is returned.
			if (rectWindow.IsEmpty)
			{
				return new Rectangle[] { };
			}
			if (nMoveX == 0 && nMoveY == 0)
			{
				return new Rectangle[] { };
			}

			int nBufMoveX = nMoveX;
			int nBufMoveY = nMoveY;

			System.Collections.Generic.List<Rectangle> rects = new System.Collections.Generic.List<Rectangle>();

			// 全域変化の場合は、クリップウインドウ全体(rectWindow)の矩形１つを返却する。
			// 補欠的に残すのは上下なので、上下を除いた全領域が変わった時を対象とする。
			if (Math.Abs(nMoveX) >= rectWindow.Width || Math.Abs(nMoveY) >= rectWindow.Height)
			{
				// A move at least as large as the window exposes everything, so the whole window
				// is returned alone.
				return new Rectangle[] { rectWindow };
			}

			Rectangle rectTateHaba = new Rectangle();
			Rectangle rectYokoHaba = new Rectangle();
			int nMoveXPixelAbs;
			int nMoveYPixelAbs;

			//---------------------------------
			// 全域変化でない場合、ずれによって再描画する垂直領域(rectTateHaba)を求める
			//---------------------------------
			nMoveXPixelAbs = Math.Abs(nBufMoveX);
			nMoveYPixelAbs = Math.Abs(nBufMoveY);
			// The vertical strip spans the full width. A negative Y move exposes a strip at the
			// bottom and a positive one at the top, and either strip is nEps pixels taller than
			// the move.
			if (nBufMoveY < 0)
			{
				nMoveYPixelAbs += nEps;
				rectTateHaba = new Rectangle(rectWindow.Left, rectWindow.Bottom - nMoveYPixelAbs, rectWindow.Width, nMoveYPixelAbs);
			}
			else if (nBufMoveY > 0)
			{
				nMoveYPixelAbs += nEps;
				rectTateHaba = new Rectangle(rectWindow.Left, rectWindow.Top, rectWindow.Width, nMoveYPixelAbs);
			}

			//---------------------------------
			// 全域変化でない場合、ずれによって再描画する水平領域(rectYokoHaba)を求める
			//---------------------------------
			nMoveXPixelAbs = Math.Abs(nBufMoveX);
			nMoveYPixelAbs = Math.Abs(nBufMoveY);
			// The horizontal strip is nEps wider than the move, placed at the left for a positive
			// X move and at the right for a negative one. Its height leaves out the raw Y move,
			// without nEps, on the side where the vertical strip lies.
			if (nBufMoveX > 0)
			{
				if (nMoveXPixelAbs > 0)
				{
					nMoveXPixelAbs += nEps;
				}
				if (nBufMoveY >= 0)
				{
					rectYokoHaba = new Rectangle(rectWindow.Left, rectWindow.Top + nMoveYPixelAbs, nMoveXPixelAbs, rectWindow.Height - nMoveYPixelAbs);
				}
				else if (nBufMoveY < 0)
				{
					rectYokoHaba = new Rectangle(rectWindow.Left, rectWindow.Top, nMoveXPixelAbs, rectWindow.Height - nMoveYPixelAbs);
				}
			}
			else if (nBufMoveX < 0)
			{
				if (nMoveXPixelAbs > 0)
				{
					nMoveXPixelAbs += nEps;
				}
				if (nBufMoveY >= 0)
				{
					rectYokoHaba = new Rectangle(rectWindow.Right - nMoveXPixelAbs, rectWindow.Top + nMoveYPixelAbs, nMoveXPixelAbs, rectWindow.Height - nMoveYPixelAbs);
				}
				else if (nBufMoveY < 0)
				{
					rectYokoHaba = new Rectangle(rectWindow.Right - nMoveXPixelAbs, rectWindow.Top, nMoveXPixelAbs, rectWindow.Height - nMoveYPixelAbs);
				}
			}

			// Take window (0, 0, 100, 80), a move of X 10 and Y -5, and nEps 1: the result is a
			// bottom strip (0, 74, 100, 6) and a left strip (0, 0, 11, 75). Strips of zero size
			// are left out, such as the vertical one when Y does not move.
			if (rectTateHaba.Width > 0 && rectTateHaba.Height > 0)
			{
				rects.Add(rectTateHaba);
			}
			if (rectYokoHaba.Width > 0 && rectYokoHaba.Height > 0)
			{
				if (rects == null)
				{
					rects = new System.Collections.Generic.List<Rectangle>();
				}
				rects.Add(rectYokoHaba);
			}

			return rects.ToArray();
		}
			#endregion パンニングによって表示された未塗りの描画領域矩形を求める

	}
}
