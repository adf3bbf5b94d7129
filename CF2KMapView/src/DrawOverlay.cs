/*
 * Draws a list of map overlays into a GDI device context, clipped to the window area or only to
 * the newly exposed rectangles after a scroll. Each visible overlay's datasets are handed to
 * DrawDataset.DrawItems in order with one shared stock list, so every item that list collects can
 * be redrawn in highlight style after all normal drawing is done. A pending window message stops
 * drawing between datasets and yields BREAK_PAINT, and the highlight pass then does not run. The
 * clip region is reset and freed on every path that reaches the drawing stage.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using System.Windows.Forms;
using System.Runtime.InteropServices;		// 構造体アクセス用

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace FormatChecker
{
    class DrawOverlay
    {
        /// <summary>
        /// オーバレイリストの描画
        /// </summary>
        /// <param name="hWnd">ウインドウハンドル</param>
        /// <param name="hDC">GDIデバイスコンテキスト</param>
        /// <param name="rectWindow">描画クリッピング領域（ピクセル数）</param>
        /// <param name="rectScope">描画範囲（地図データの単位）</param>
        /// <param name="bFillFlag">背景色フラグ</param>
        /// <param name="backColor">背景色</param>
        /// <param name="sabunWindows">ドキュメント移動があったときの新しく表示する場所</param>
        /// <param name="overlays">ドキュメントのリスト</param>
        /// <param name="highlightItems">強調する要素のリスト</param>
        /// <returns>処理の状態</returns>
        public static RETURNCODE DrawOverlays(
            IntPtr hWnd,
            IntPtr hDC,
            System.Drawing.Rectangle rectWindow,
            Rect2D rectScope,
            bool bFillFlag,
            Color backColor,
            IEnumerable<Rectangle> sabunWindows,
            IEnumerable<Overlay> overlays,
            List<CF2KItem> highlightItems)
        {
            // Only overlays is checked; highlightItems is dereferenced later without a check
            // whenever any highlighted item was stocked.
            if (overlays == null) { throw new ArgumentNullException("overlays"); }

            // 画面範囲が空の場合は何も行わない
            if (rectWindow.IsEmpty){ return RETURNCODE.SUCCESS; }

            // 描画範囲が空の場合は何かがおかしいので何もしない
            if (rectScope.IsEmpty){ return RETURNCODE.SUCCESS; }

            // ウインドウメッセージがあったら強制終了
            if (DrawFigure.IsPeekMessage(hWnd)) { return RETURNCODE.BREAK_PAINT; }

            // 新規に描画する場所だけに描画クリッピングを設定
            IntPtr hRgn = IntPtr.Zero;
            // When sabunWindows is given, clipping and filling cover only those rectangles, so the
            // rest of the window keeps what was drawn before; otherwise the whole rectWindow is
            // used.
            if (sabunWindows != null)
            {
                hRgn = DrawFigure.CombineClipRgn(hDC, sabunWindows.ToArray());
            }
            else
            {
                hRgn = DrawFigure.CombineClipRgn(hDC, rectWindow);
            }

            // 塗りつぶし
            if (bFillFlag)
            {
                // 背景色の指定があったらその色で塗りつぶす
                if (sabunWindows != null)
                {
                    // Each exposed rectangle is filled separately with the background colour.
                    for (int i = 0; i < sabunWindows.Count(); i++)
                    {
                        DrawFigure.FillRect(hDC, sabunWindows.ElementAt(i), backColor);
                    }
                }
                else
                {
                    DrawFigure.FillRect(hDC, rectWindow, backColor);
                }
            }

            // Filled through DrawDataset.DrawItems across all overlays and read only by the
            // highlight pass below, so highlighted items are painted last, on top of everything
            // else.
            List<CF2KItem> stockHighlightItems = new List<CF2KItem>();

            RETURNCODE retCode = RETURNCODE.SUCCESS;

            // Index 2 is the GDI TECHNOLOGY capability; both values are passed to every DrawFigure
            // created below.
            int technology = GDI32.GetDeviceCaps(hDC, 2);
            float dpi = GDI32.GetDeviceCaps(hDC, 88);		// １インチのピクセル数

            // 順番に描画する
            foreach (Overlay ov in overlays)
            {
                if (ov.Visible == true)
                {
                    // A new DrawFigure is created and disposed for each visible overlay, so
                    // nothing it holds carries over from one overlay's style to the next.
                    using (DrawFigure drawFigure = new DrawFigure(technology, dpi))
                    {

                        CF2KDatasets docs = ov.MapDocument;

                        CF2KStyle style = ov.DrawStyle;

                        foreach (CF2KDataset dataset in docs)
                        {
                            // ウインドウメッセージがあったら強制終了
                            if (DrawFigure.IsPeekMessage(hWnd)) { retCode = RETURNCODE.BREAK_PAINT; break; }

                            // Any result other than SUCCESS from a dataset ends this overlay, and
                            // the check after the using block then ends the outer loop too.
                            retCode = DrawDataset.DrawItems(hWnd, hDC, drawFigure, style, rectScope, rectWindow, dataset, highlightItems, stockHighlightItems);
                            if (retCode != RETURNCODE.SUCCESS) { break; }
                        }
                    }
                    if (retCode != RETURNCODE.SUCCESS) { break; }
                }
            }

            // After a break or failure no highlight is drawn, but control still falls through to
            // the clip cleanup below.
            if (retCode == RETURNCODE.SUCCESS)
            {

                // ハイライト表示する。
                bool highlight = true;

                // Only stocked items that are also in highlightItems are redrawn; an item whose
                // dataset belongs to no overlay gets a null style and is skipped.
                foreach (CF2KItem item in stockHighlightItems)
                {

                    // 描画するアイテムはハイライト表示する？
                    if (highlightItems.Contains(item))
                    {
                        CF2KStyle style = GetStyleFromItem(overlays, item);

                        // ハイライト表示用のスタイル
                        if (style != null)
                        {
                            using (DrawFigure drawFigure = new DrawFigure(technology, dpi))
                            {
                                // The item is cast to the class matching its ItemType; any other
                                // type is not redrawn.
                                switch (item.ItemType)
                                {
                                    case ITEMTYPE.GM_Point:
                                        {
                                            // GM_POINT
                                            DrawItem.DrawItemPoint(hDC, drawFigure, rectWindow, rectScope, highlight, (ItemPoint)item, style);
                                            break;
                                        }
                                    case ITEMTYPE.GM_Line:
                                        {
                                            // GM_Line
                                            DrawItem.DrawItemLine(hDC, drawFigure, rectWindow, rectScope, highlight, (ItemLine)item, style);
                                            break;
                                        }
                                    case ITEMTYPE.GM_Area:
                                        {
                                            // GM_Area
                                            DrawItem.DrawItemArea(hDC, drawFigure, rectWindow, rectScope, highlight, (ItemArea)item, style);
                                            break;
                                        }
                                    case ITEMTYPE.GM_Circle:
                                        {
                                            DrawItem.DrawItemCircle(hDC, drawFigure, rectWindow, rectScope, highlight, (ItemCircle)item, style);
                                            break;
                                        }
                                    case ITEMTYPE.GM_Text:
                                        {
                                            // GM_Text
                                            DrawItem.DrawItemText(hDC, drawFigure, rectWindow, rectScope, highlight, (ItemText)item, style);
                                            break;
                                        }
                                }
                            }
                        }
                    }
                }

                // stockHighlightItems is local, so clearing it only frees the references early.
                stockHighlightItems.Clear();
            }

            // 描画クリッピング削除
            GDI32.SelectClipRgn(hDC, IntPtr.Zero);
            // hRgn is zero only if CombineClipRgn returned zero, and then there is nothing to
            // delete.
            if (hRgn != IntPtr.Zero)
            {
                GDI32.DeleteObject(hRgn);
                hRgn = IntPtr.Zero;
            }

            // Returns SUCCESS, BREAK_PAINT from a peeked message, or whatever non-success code
            // DrawItems returned.
            return retCode;
        }

        /// <summary>
        /// オーバーレイからアイテムのスタイルを取得する。強調表示するアイテムのタイプの表示スタイルを取得
        /// </summary>
        public static CF2KStyle GetStyleFromItem(
            IEnumerable<Overlay> overlays,
            CF2KItem item)
        {
            if (overlays == null) { throw new ArgumentNullException("overlays"); }
            if (item == null) { throw new ArgumentNullException("item"); }

            // Searches all overlays, including hidden ones, and returns the DrawStyle of the first
            // overlay whose MapDocument holds the item's dataset (matched with ==).
            foreach (Overlay ov in overlays)
            {
                foreach (CF2KDataset dataset in ov.MapDocument)
                {
                    if (dataset == item.Dataset)
                        return ov.DrawStyle;
                }
            }
            // Null means no overlay holds the item's dataset; DrawOverlays then skips highlighting
            // that item.
            return null;
        }

    }
}
