/*
 * Draws rubber-band feedback on a window. Each input point gets a small X mark, and line segments
 * show a box or a pick line. DrawRubberAllInternal rebuilds the current point and line lists from
 * the rubber's input points and the mouse position. In UPDATE_ALL mode it first copies the
 * previous lists into a buffer, swaps them in to draw the old shapes, then swaps back and draws
 * the new ones. ERASE_ALL draws the current lists once more and then drops both the lists and the
 * buffer. All drawing runs with the device's ROP2 mode set to RUBBER_ROP2_MODE, and the earlier
 * mode is restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FormatChecker
{
    /// <summary>
    /// ラバーバンドを全て描画クラス。
    /// </summary>
    internal class DrawRubber
    {
        /// <summary>ラバー描画時のラスタオペレーションモード。</summary>
        private const int RUBBER_ROP2_MODE = 10;
        /// <summary>ラバーとして描画する座標</summary>
        private List<Point> m_piRubberPoint;
        /// <summary>ラバーとして描画する線分</summary>
        private List<RubberLine> m_piRubberLine;
        /// <summary>
        /// Copies of the previous point and line lists, taken by StockRubberBuffer and exchanged
        /// with the current lists by SwapRubberBuffer.
        /// </summary>
        private List<Point> m_buffRubberPoint;
        private List<RubberLine> m_buffRubberLine;

        public DrawRubber()
        {
            // Null lists mean nothing to draw; the Add methods create them on first use.
            this.m_piRubberPoint = null;
            this.m_piRubberLine = null;
        }

        public void AddRubberPoint(int iX, int iY)
        {
            if (null == this.m_piRubberPoint)
            {
                this.m_piRubberPoint = new List<Point>();
            }
            this.m_piRubberPoint.Add(new Point(iX, iY));
        }
        public void AddRubberLine(int iXs, int iYs, int iXe, int iYe)
        {
            if (null == this.m_piRubberLine)
            {
                this.m_piRubberLine = new List<RubberLine>();
            }
            this.m_piRubberLine.Add(new RubberLine(new POINT(iXs, iYs), new POINT(iXe, iYe)));
        }
        /// <summary>
        /// The index must lie within the point list, and the list must not be null.
        /// </summary>
        public void GetRubberPoint(int index, out int piX, out int piY)
        {
            piX = this.m_piRubberPoint[index].X;
            piY = this.m_piRubberPoint[index].Y;
        }

        public void ClearRubber()
        {
            this.ClearRubberPoint();
            this.ClearRubberLine();
        }
        public void ClearRubberPoint()
        {
            // Setting the list to null, not emptying it, makes the draw loop skip points until
            // AddRubberPoint creates a new list.
            this.m_piRubberPoint = null;
        }
        public void ClearRubberLine()
        {
            this.m_piRubberLine = null;
        }

        public void DrawRubberAll(IntPtr hDC, RUBBER_DRAW_MODE iDraw, Rectangle rectWindow, Rect2D rectScope)
        {
            // The previous ROP2 mode is kept so it can be restored on the device context at the
            // end.
            int ropOld = GDI32.SetROP2(hDC, RUBBER_ROP2_MODE);

            int countSamePoint = 0;
            int countSameLine = 0;
            // Only UPDATE_ALL skips the leading points that match the buffered list; other modes
            // draw every point.
            if (RUBBER_DRAW_MODE.UPDATE_ALL == iDraw)
            {
                this.GetSabunRubberCount(out countSamePoint, out countSameLine);
            }

            int iTechnology = GDI32.GetDeviceCaps(hDC, 2);
            float fDPI = GDI32.GetDeviceCaps(hDC, 88);

            using (DrawFigure drawFigure = new DrawFigure(iTechnology, fDPI))
            {
                //座標を描画
                if (null != this.m_piRubberPoint)
                {
                    // Starting at countSamePoint skips points that match the buffer position by
                    // position from the start. For example, old points A,B,C and new points A,B,D
                    // give 2, so only C, or only D, is drawn.
                    for (int i = countSamePoint; i < this.m_piRubberPoint.Count; i++)
                    {
                        int x, y;
                        this.GetRubberPoint(i, out x, out y);

                        //×印作成
                        POINT from1 = new POINT(x - 5, y - 5);
                        // Each point is marked by two diagonals running from x-5 to x+5 and from
                        // y-5 to y+5.
                        POINT to1 = new POINT(x + 5, y + 5);
                        POINT from2 = new POINT(x - 5, y + 5);
                        POINT to2 = new POINT(x + 5, y - 5);

                        drawFigure.DrawLine(hDC, ViewStyle.PEN_SYSTEM_DEFAULT, from1, to1);
                        drawFigure.DrawLine(hDC, ViewStyle.PEN_SYSTEM_DEFAULT, from2, to2);
                    }
                }
                //線分を描画
                if (null != this.m_piRubberLine)
                {
                    foreach (RubberLine rubberLine in this.m_piRubberLine)
                    {
                        drawFigure.DrawLine(hDC, ViewStyle.PEN_SYSTEM_DEFAULT, rubberLine.Point1, rubberLine.Point2);
                    }
                }
            }
            // After an ERASE_ALL pass, both lists and the buffer are dropped, so the next update
            // compares against nothing.
            if (RUBBER_DRAW_MODE.ERASE_ALL == iDraw)
            {
                this.ClearRubberPoint();
                this.ClearRubberLine();
                this.ClearRubberBuffer();
            }

            GDI32.SetROP2(hDC, ropOld);
        }
        public void StockRubberBuffer()
        {
            // New lists are made, so later adds to the current lists do not change the buffered
            // copy; a null list stays null.
            this.m_buffRubberPoint = (null == this.m_piRubberPoint) ? null : new List<Point>(this.m_piRubberPoint);
            this.m_buffRubberLine = (null == this.m_piRubberLine) ? null : new List<RubberLine>(this.m_piRubberLine);
        }
        public void ClearRubberBuffer()
        {
            this.m_buffRubberPoint = null;
            this.m_buffRubberLine = null;
        }
        public void SwapRubberBuffer()
        {
            // This exchanges the current and buffered lists. Calling it twice restores the
            // original state, and DrawRubberAllInternal relies on that.
            List<Point> buffPoint = this.m_piRubberPoint;
            List<RubberLine> buffLine = this.m_piRubberLine;

            this.m_piRubberPoint = this.m_buffRubberPoint;
            this.m_piRubberLine = this.m_buffRubberLine;

            this.m_buffRubberPoint = buffPoint;
            this.m_buffRubberLine = buffLine;
        }
        /// <summary>
        /// Counts how many leading entries of the buffered and current lists match position by
        /// position. It stops at the first difference or at the end of the shorter list, and a null
        /// list counts as empty.
        /// </summary>
        public void GetSabunRubberCount(out int nSamePoint, out int nSameLine)
        {
            nSamePoint = 0;
            nSameLine = 0;

            int buffPointCount = (null == this.m_buffRubberPoint) ? 0 : this.m_buffRubberPoint.Count;
            int pointCount = (null == this.m_piRubberPoint) ? 0 : this.m_piRubberPoint.Count;
            int minPoint = (buffPointCount < pointCount) ? buffPointCount : pointCount;

            for (int i = 0; i < minPoint; i++)
            {
                // Point equality compares X and Y, so a moved point ends the matching run.
                if (this.m_buffRubberPoint[i] != this.m_piRubberPoint[i])
                {
                    break;
                }
                nSamePoint += 1;
            }
            int buffLineCount = (null == this.m_buffRubberLine) ? 0 : this.m_buffRubberLine.Count;
            int lineCount = (null == this.m_piRubberLine) ? 0 : this.m_piRubberLine.Count;
            int minLine = (buffLineCount < lineCount) ? buffLineCount : lineCount;
            for (int i = 0; i < minLine; i++)
            {
                if (this.m_buffRubberLine[i] != this.m_piRubberLine[i])
                {
                    break;
                }
                nSameLine += 1;
            }
        }

        /// <summary>
        /// Rebuilds and redraws the rubber band of viewRubber for the given mouse position. It gets
        /// a device context from hWnd and releases it after each drawing pass.
        /// </summary>
        public static void DrawRubberAllInternal(IntPtr hWnd, RubberBase viewRubber,
            DrawRubber drawRubber, RUBBER_DRAW_MODE iDraw, Rectangle rectWindow, Rect2D rectScope,
            bool smoothMode, int iMouseX, int iMouseY)
        {
            if (null == viewRubber)
            {
                throw new System.ArgumentNullException("viewRubber");
            }
            CF2KPoints inputPoints = viewRubber.InputPoints;
            // A rubber with no input point list draws and clears nothing.
            if (null == inputPoints)
            {
                return;
            }

            double worldXPos;
            double worldYPos;

            // ERASE_ALL draws the lists left from the last update without rebuilding them, then
            // returns.
            if (RUBBER_DRAW_MODE.ERASE_ALL == iDraw)
            {
                IntPtr hDC = User32.GetDC(hWnd);

                drawRubber.DrawRubberAll(hDC, RUBBER_DRAW_MODE.ERASE_ALL, rectWindow, rectScope);

                User32.ReleaseDC(hWnd, hDC);
                return;
            }
            // In smooth mode nothing is rebuilt or drawn except for ERASE_ALL, which is handled
            // above.
            if (smoothMode)
            {
                return;
            }
            if (RUBBER_DRAW_MODE.UPDATE_ALL == iDraw)
            {
                // The buffer must be taken before ClearRubber, so that it holds the previous
                // frame's lists.
                drawRubber.StockRubberBuffer();
            }
            // The current lists are rebuilt from nothing for every call that reaches this point.
            drawRubber.ClearRubber();

            //マウスの座標を一端ウインドウ座標→地図座標に変換に変換して、また、ウインドウ座標に戻します。
            //そうするとマウスの座標をスムージングする事になります。
            ViewMath.WindowXYToWorld(rectWindow, rectScope, iMouseX, iMouseY, out worldXPos, out worldYPos);
            ViewMath.WorldXYToWindow(rectWindow, rectScope, worldXPos, worldYPos, out iMouseX, out iMouseY);

            RUBBERTYPE rubberType = viewRubber.RubberType;
            switch (rubberType)
            {
                // The first input point is one corner and the mouse is the opposite corner. For a
                // first point at (10,20) and the mouse at (50,60), the four lines run
                // (10,20)-(10,60)-(50,60)-(50,20)-(10,20).
                case RUBBERTYPE.Box:
                    {
                        if (0 < inputPoints.Count)
                        {
                            XY xyFirst = inputPoints[0];
                            int bXs, bYs;
                            ViewMath.WorldXYToWindow(rectWindow, rectScope, xyFirst.X, xyFirst.Y, out bXs, out bYs);

                            drawRubber.AddRubberLine(bXs, bYs, bXs, iMouseY);
                            drawRubber.AddRubberLine(bXs, iMouseY, iMouseX, iMouseY);
                            drawRubber.AddRubberLine(iMouseX, iMouseY, iMouseX, bYs);
                            drawRubber.AddRubberLine(iMouseX, bYs, bXs, bYs);
                        }
                    }
                    break;
                // Pick, and any other type, draws one line from the last input point to the mouse.
                case RUBBERTYPE.Pick:
                default:
                    {
                        if (0 < inputPoints.Count)
                        {
                            XY xyLast = inputPoints[inputPoints.Count - 1];
                            int lXs, lYs;
                            ViewMath.WorldXYToWindow(rectWindow, rectScope, xyLast.X, xyLast.Y, out lXs, out lYs);

                            drawRubber.AddRubberLine(lXs, lYs, iMouseX, iMouseY);
                        }
                    }
                    break;
            }
            // Every input point is converted to window coordinates and becomes an X mark, in input
            // order.
            for (int index = 0; index < inputPoints.Count; index++)
            {
                int pXs, pYs;
                ViewMath.WorldXYToWindow(rectWindow, rectScope, inputPoints[index].X, inputPoints[index].Y, out pXs, out pYs);

                drawRubber.AddRubberPoint(pXs, pYs);
            }

            IntPtr hDC2 = User32.GetDC(hWnd);

            // The first swap puts the previous frame in the current lists so it is drawn again,
            // and the second swap restores the new frame.
            if (RUBBER_DRAW_MODE.UPDATE_ALL == iDraw)
            {
                drawRubber.SwapRubberBuffer();
                drawRubber.DrawRubberAll(hDC2, RUBBER_DRAW_MODE.UPDATE_ALL, rectWindow, rectScope);
                drawRubber.SwapRubberBuffer();
            }
            // This pass draws the new lists, and in UPDATE_ALL mode it skips the same unchanged
            // leading points as the pass above.
            drawRubber.DrawRubberAll(hDC2, iDraw, rectWindow, rectScope);

            User32.ReleaseDC(hWnd, hDC2);
        }

    }
}
