/*
 * Copies what a WinForms UserControl currently shows into a Bitmap, and draws a Bitmap back onto
 * the control with GDI. CaptureToBitmap copies the client area through CaptureControl. It then
 * gets from GetOverlapWindow the screen rectangles of windows that overlap the control, paints
 * them over in the control's background colour, and returns those rectangles and window handles
 * through out parameters. The two BitmapToWindow overloads fill the part of the client area the
 * bitmap will not cover with the background colour. They then copy or stretch the bitmap into
 * place and free each GDI handle they created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace FormatChecker
{
    /// <summary>
    /// 描画を行うクラス
    /// </summary>
    internal static class DrawBitmap
    {

        /// <summary>
        /// 指定したウィンドウハンドルのウィンドウに重なっているウィンドウを検索し
        /// ウィンドウの矩形リストを返す
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="outHWNDArray"></param>
        /// <returns></returns>
        static Rectangle[] GetOverlapWindow(IntPtr hWnd, out IntPtr[] outHWNDArray)
        {
            outHWNDArray = new IntPtr[0];
            // A handle that is not a window throws before any window is enumerated.
            if (!User32.IsWindow(hWnd))
            {
                throw new ArgumentException(string.Format("引数のハンドル hWnd={0}は不正なハンドルです。", hWnd));
            }

            // ウィンドウの矩形リスト
            List<RECT> rectList = new List<RECT>();
            //ウィンドウのハンドルリスト
            List<IntPtr> hWndList = new List<IntPtr>();

            //親ウィンドウハンドルを取得
            IntPtr hParentWindow = User32.GetParent(hWnd);
            // Climbs GetParent until it returns zero, leaving hParentWindow as the topmost
            // ancestor. It stays zero when hWnd has no parent.
            while (hParentWindow != IntPtr.Zero)
            {
                IntPtr hPW = User32.GetParent(hParentWindow);
                if (hPW == IntPtr.Zero)
                {
                    break;
                }
                hParentWindow = hPW;
            }

            //Aeroウィンドウの境界線のサイズ
            //Glassはボーダー幅が半分になる。
            int nAeroBorderW = User32.GetSystemMetrics(32) / 2 + 1;
            // Half the system metric plus one pixel. Example: a metric of 8 gives 8 / 2 + 1 = 5
            // pixels, used below to grow some rectangles.
            int nAeroBorderH = User32.GetSystemMetrics(33) / 2 + 1;

            //対象ウィンドウの矩形を取得
            RECT rcThisWindow;
            // GetWindowRect gives screen coordinates, so every rectangle compared below is in
            // screen space.
            User32.GetWindowRect(hWnd, out rcThisWindow);

            //一番上にあるウィンドウを取得
            IntPtr hzPrevWindow = User32.GetWindow(hParentWindow, 3u);
            // The first walk starts from the ancestor found above and repeatedly calls GetWindow
            // with the same argument until it returns zero.
            while (hzPrevWindow != IntPtr.Zero)
            {
                //ウィンドウのスタイルを取得
                int style = User32.GetWindowLong(hzPrevWindow, -20);
                // A window counts only if it is a valid window, visible, not minimized and has a
                // nonzero GetWindowLong(-6) value, with neither style bit 32 nor 524288 set. The
                // second loop uses the same test without the -6 check.
                bool bIsAlive =
                    User32.IsWindow(hzPrevWindow)
                    && User32.IsWindowVisible(hzPrevWindow)
                    && !User32.IsIconic(hzPrevWindow)
                    && User32.GetWindowLong(hzPrevWindow, -6) != 0
                    && (style & 32) != 32
                    && (style & 524288) != 524288;

                if (bIsAlive)
                {
                    RECT rc;
                    // The overlap test below counts edges, so windows that only touch the
                    // control's border are included.
                    User32.GetWindowRect(hzPrevWindow, out rc);

                    //[親の]対象ウィンドウと[子の]前面のウィンドウの矩形が重なるならば
                    if (rcThisWindow.Right >= rc.Left &&
                        rcThisWindow.Left <= rc.Right &&
                        rcThisWindow.Bottom >= rc.Top &&
                        rcThisWindow.Top <= rc.Bottom)
                    {
                        //背景透過スタイルを含んだウィンドウならば
                        if ((style & 256) == 256)
                        {
                            // When style bit 256 is set, the rectangle grows by the border amount
                            // on all four sides.
                            rc.Left -= nAeroBorderW;
                            rc.Top -= nAeroBorderH;
                            rc.Right += nAeroBorderW;
                            rc.Bottom += nAeroBorderH;
                        }

                        rectList.Add(rc);
                        hWndList.Add(hzPrevWindow);
                    }
                }
                // Moves on to the next window in the same direction; the loop ends when GetWindow
                // returns zero.
                hzPrevWindow = User32.GetWindow(hzPrevWindow, 3u);
            }

            //対象ウィンドウより前面のウィンドウを取得
            IntPtr hzNextWindow = User32.GetWindow(hWnd, 3u);
            // The second walk starts from hWnd itself, not from its ancestor.
            while (hzNextWindow != IntPtr.Zero)
            {
                //ウィンドウのスタイルを取得
                int style = User32.GetWindowLong(hzNextWindow, -20);
                bool bIsAlive =
                    User32.IsWindow(hzNextWindow)
                    && User32.IsWindowVisible(hzNextWindow)
                    && !User32.IsIconic(hzNextWindow)
                    && (style & 32) != 32
                    && (style & 524288) != 524288;

                if (bIsAlive)
                {
                    RECT rc;
                    User32.GetWindowRect(hzNextWindow, out rc);

                    //対象ウィンドウと前面のウィンドウの矩形が重なるならば
                    if (rcThisWindow.Right >= rc.Left &&
                        rcThisWindow.Left <= rc.Right &&
                        rcThisWindow.Bottom >= rc.Top &&
                        rcThisWindow.Top <= rc.Bottom)
                    {
                        rectList.Add(rc);
                        hWndList.Add(hzNextWindow);
                    }
                }
                hzNextWindow = User32.GetWindow(hzNextWindow, 3u);
            }

            // Handles and rectangles are added in pairs, so the same index in both arrays refers
            // to the same window.
            outHWNDArray = hWndList.ToArray();
            // RECT values become System.Drawing rectangles, still in screen coordinates.
            return rectList.Select(rect => rect.ToRectangle()).ToArray();
        }




        /// <summary>
        /// 指定したコントロールの描画のクローンを作成
        /// 
        /// 対象のコントロールの Visible が true
        /// かつ、ClientSize が Empty でないこと 
        /// 
        /// </summary>
        /// <param name="control">クローン対象のコントロール</param>
        /// <returns>クローンの Bitmap</returns>
        static private Bitmap CaptureControl(UserControl control)
        {
            // CaptureToBitmap has already checked Visible and ClientSize, and this method relies
            // on that.
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            //コントロールhpのデバイスコンテキストからGraphicsクラスのインスタンスを作る
            using (Graphics cg = control.CreateGraphics())
            {
                //コントロールクライアント領域取得
                Rectangle crect = control.ClientRectangle;

                //コントロールhpのクローンとなるBitmapを作成
                Bitmap cloneBmp = new Bitmap(crect.Width, crect.Height, cg);
                // The bitmap is the client size and is created from the control's Graphics, so it
                // takes that Graphics' resolution.
                using (Graphics cloneGraphics = Graphics.FromImage(cloneBmp))
                {
                    //コントロールgのデバイスコンテキストを取得
                    IntPtr wHdc = cg.GetHdc();
                    //cloneGのデバイスコンテキストを取得
                    IntPtr cHdc = cloneGraphics.GetHdc();
                    //コピー
                    GDI32.BitBlt(
                        cHdc, 0, 0,
                        cloneBmp.Width, cloneBmp.Height,
                        wHdc,
                        0, 0,
                        (uint)CopyPixelOperation.SourceCopy);

                    //デバイスコンテキストを解放
                    cg.ReleaseHdc(wHdc);
                    // Both HDCs are released before the using blocks dispose their Graphics
                    // objects.
                    cloneGraphics.ReleaseHdc(cHdc);
                }
                // The caller owns the returned bitmap and must dispose it.
                return cloneBmp;
            }
        }

        /// <summary>
        /// 指定したコントロールの描画を Bitmap 描画
        /// 
        /// 対象のコントロールの Visible が true
        /// かつ、ClientSize が Empty でないこと 
        /// 
        /// </summary>
        /// <param name="control">Bitmap 描画対象のコントロール</param>
        /// <param name="winArray">重なっているウインドウのハンドルの配列</param>
        /// <param name="rectArray">重なっているウインドウの矩形の配列</param>
        /// <returns>コントロールのクローンのBitmap</returns>
        public static Bitmap CaptureToBitmap(UserControl control, out IntPtr[] winArray, out Rectangle[] rectArray)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            // The out arrays are set before the early returns, so callers get empty arrays rather
            // than null when nothing is captured.
            winArray = new IntPtr[] { };
            rectArray = new Rectangle[] { };

            //コントロールが表示されているか、クライアント領域のサイズが0でないときのみ処理
            if (!control.Visible)
            {
                // An invisible or zero-size control returns null.
                return null;
            }
            if (control.ClientSize.IsEmpty)
            {
                return null;
            }


            //コントロールhpのクローンを取得
            Bitmap backBitmap = CaptureControl(control);

            using (Graphics backBitmapGraphics = Graphics.FromImage(backBitmap))
            {

                //重なっているウィンドウの矩形リストを取得
                rectArray = GetOverlapWindow(control.Handle, out winArray);

                // rectArray is in screen coordinates here and may be empty, in which case the loop
                // does nothing.
                if (rectArray != null)
                {
                    //重なっているウィンドウが1つ以上の場合
                    using (Brush brush = new SolidBrush(control.BackColor))
                    {
                        // i holds the length and j counts up. Each rectangle is converted to
                        // client coordinates in place and then filled, so the out array ends up in
                        // client coordinates.
                        for (int i = rectArray.Length, j = 0; j < i; j++)
                        {
                            //スクリーン座標からクライアント座標に変換
                            rectArray[j] = control.RectangleToClient(rectArray[j]);
                            //キャプチャした画像に、指定したSolidBrushで塗りつぶし
                            backBitmapGraphics.FillRectangle(brush, rectArray[j]);
                        }
                    }
                }

            }
            // The caller owns this bitmap and must dispose it.
            return backBitmap;
        }


        /// <summary>
        /// コントロールを再描画
        /// </summary>
        /// <param name="control">再描画を行うコントロール</param>
        /// <param name="bitmap">再描画するイメージ</param>
        /// <param name="nBitmapLeft">Bitmapの矩形の左</param>
        /// <param name="nBitmapTop">Bitmapの矩形の上</param>
        /// <param name="nBitmapRight">Bitmapの矩形の右</param>
        /// <param name="nBitmapBottom">Bitmapの矩形の下</param>
        /// <param name="nWindowLeft">コントロールの矩形の左</param>
        /// <param name="nWindowTop">コントロールの矩形の上</param>
        /// <param name="nWindowRight">コントロールの矩形の右</param>
        /// <param name="nWindowBottom">コントロールの矩形の下</param>
        public static void BitmapToWindow(UserControl control, Bitmap bitmap, int nBitmapLeft, int nBitmapTop, int nBitmapRight, int nBitmapBottom, int nWindowLeft, int nWindowTop, int nWindowRight, int nWindowBottom)
        {
            //コントロールと...ビットマップは nullでない事...
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            if (bitmap == null)
            {
                throw new ArgumentNullException("bitmap");
            }

            //コントロールが表示されているか、クライアント領域のサイズが0でないときのみ処理
            if (!control.Visible || control.ClientSize.IsEmpty)
            {
                // An invisible or zero-size control is skipped silently, and nothing is drawn.
                return;
            }

            Rectangle controlRect = control.ClientRectangle;
            // The destination rectangle in client coordinates where the bitmap will be stretched.
            Rectangle windowRect = Rectangle.FromLTRB(nWindowLeft, nWindowTop, nWindowRight, nWindowBottom);

            using (Graphics graphics = control.CreateGraphics())
            {
                // Xor of the client area and the destination leaves only the client parts outside
                // the destination, and these are filled with the background colour. Example:
                // client 0,0-100,100 and destination 10,0-110,100 leave the visible strip x 0..10.
                using (Region region = new Region(controlRect))
                {

                    //排他的論理積 (Xor) を実行
                    //対象のコントロールのクライアント領域に対して、
                    //ビットマップから矩形の部分を削る。
                    region.Xor(windowRect);

                    //指定したコントロールの背景色で塗りつぶす。
                    using (Brush backBrush = new SolidBrush(control.BackColor))
                        graphics.FillRegion(backBrush, region);

                }

            }

            //Bitmapをコントロールのハンドル（デバイスコンテキストのハンドル）に描画するための準備
            IntPtr controlHdc = User32.GetDC(control.Handle);
            IntPtr bitmapHBitmap = bitmap.GetHbitmap();
            IntPtr memoryHdc = GDI32.CreateCompatibleDC(controlHdc);
            // Keeps the object previously selected into the memory DC so it can be put back before
            // the DC is deleted.
            IntPtr gdiHObject = GDI32.SelectObject(memoryHdc, bitmapHBitmap);

            int nWindowWidth = nWindowRight - nWindowLeft;
            int nWindowHeight = nWindowBottom - nWindowTop;
            // Source and destination sizes may differ, and StretchBlt scales between them.
            // Example: a 200-pixel-wide source drawn into 100 pixels is halved.
            int nBitmapWidth = nBitmapRight - nBitmapLeft;
            int nBitmapHeight = nBitmapBottom - nBitmapTop;
            GDI32.StretchBlt(
                controlHdc,
                nWindowLeft,
                nWindowTop,
                nWindowWidth,
                nWindowHeight,
                memoryHdc,
                nBitmapLeft,
                nBitmapTop,
                nBitmapWidth,
                nBitmapHeight,
                (uint)CopyPixelOperation.SourceCopy);

            //作業領域を解放
            GDI32.SelectObject(memoryHdc, gdiHObject);
            // The original object is put back first, then the DC, the bitmap and the window DC are
            // freed in that order.
            GDI32.DeleteDC(memoryHdc);
            GDI32.DeleteObject(bitmapHBitmap);
            User32.ReleaseDC(control.Handle, controlHdc);

        }

        /// <summary>
        /// コントロールを再描画
        /// </summary>
        /// <param name="control">再描画を行うコントロール</param>
        /// <param name="bitmap">再描画するイメージ</param>
        /// <param name="iMoveX">描画文字 X 座標オフセット</param>
        /// <param name="iMoveY">描画文字 Y 座標オフセット</param>
        public static void BitmapToWindow(UserControl control, Bitmap bitmap, int iMoveX, int iMoveY)
        {
            //コントロールと...ビットマップは nullでない事...
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            if (bitmap == null)
            {
                throw new ArgumentNullException("bitmap");
            }

            //コントロールが表示されているか、クライアント領域のサイズが0でないときのみ処理
            if (!control.Visible || control.ClientSize.IsEmpty)
            {
                return;
            }

            Rectangle controlRect = control.ClientRectangle;
            Rectangle windowRect = controlRect;
            // The client area shifted by the offset marks where the bitmap lands. Only this area
            // is kept clear of the background fill.
            windowRect.Offset(iMoveX, iMoveY);

            using (Graphics graphics = control.CreateGraphics())
            {
                // Example: a 100x100 client and offset (20, 0) leave the strip x 0..20 to be
                // filled with the background colour.
                using (Region region = new Region(controlRect))
                {

                    //排他的論理積 (Xor) を実行
                    //対象のコントロールのクライアント領域に対して、
                    //ビットマップから矩形の部分を削る。
                    region.Xor(windowRect);

                    //指定したコントロールの背景色で塗りつぶす。
                    using (Brush backBrush = new SolidBrush(control.BackColor))
                        graphics.FillRegion(backBrush, region);
                }
            }

            //Bitmapをコントロールのハンドル（デバイスコンテキストのハンドル）に描画するための準備
            IntPtr controlHdc = User32.GetDC(control.Handle);
            IntPtr bitmapHBitmap = bitmap.GetHbitmap();
            IntPtr memoryHdc = GDI32.CreateCompatibleDC(controlHdc);
            // BitBlt below draws at the offset without scaling, at the bitmap's own size.
            IntPtr gdiHObject = GDI32.SelectObject(memoryHdc, bitmapHBitmap);

            //コントロールのウィンドウに描画
            GDI32.BitBlt(
                controlHdc,
                iMoveX,
                iMoveY,
                bitmap.Width,
                bitmap.Height,
                memoryHdc,
                0,
                0,
                (uint)CopyPixelOperation.SourceCopy);

            //作業領域を解放
            GDI32.SelectObject(memoryHdc, gdiHObject);
            // Same cleanup order as the other overload: put back the old object, then delete the
            // DC and bitmap, then release the window DC.
            GDI32.DeleteDC(memoryHdc);
            GDI32.DeleteObject(bitmapHBitmap);
            User32.ReleaseDC(control.Handle, controlHdc);

        }

    }
}
