/*
 * Shows CF2000 map overlays in a WinForms control and turns mouse and keyboard input into drag
 * scrolling, panning, zooming, item picking and rubber-band point input. The world-unit display
 * range m_rectScope is the central shared state: SetScope, ViewScale, Resize, ZoomInternal, Pan
 * and drag scrolling each compute a new range, store it and raise ViewChangeArea, while drawing is
 * handled separately. Drawing goes through RedrawInternal, which records the dirty window
 * rectangles and starts a 50 ms timer; its RedrawTimer tick calls DrawOverlays and stops the timer
 * on SUCCESS or BREAK_PAINT, but leaves it running on BREAK_TIMER. Rubber-band input lives on a
 * stack whose top element receives clicks and is redrawn on mouse moves, and it is erased before
 * scope changes. A captured window bitmap is shifted on screen during drags and keyboard pans so
 * movement shows before the exposed strips are redrawn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace FormatChecker
{
    /// <summary>
    /// CF2000の地図データ表示用コントロール
    /// </summary>
    public class CF2KMapView : UserControl
    {
        /// <summary>
        /// Overlap width passed to ViewMath.CalcPanningRect when the strips exposed by a pan or
        /// drag are turned into dirty rectangles.
        /// </summary>
        const int PAN_OVERLAP_DRAW_EPS = 1;
        /// <summary>
        /// Serves two purposes: the padding added on each side of a zero-size scope in SetScope,
        /// and the tolerance for Rect2D.Equals when deciding whether a new scope differs from the
        /// current one.
        /// </summary>
        const double SCOPE_EPS = 0.0005;
        /// <summary>
        /// GetDeviceCaps index for the horizontal logical pixels per inch; every DPI lookup done
        /// through GetDC/GetDeviceCaps in this class uses it.
        /// </summary>
        const int LOGPIXELSX = 88;
        /// <summary>
        /// Client rectangle recorded at the last handled resize; Resize needs it both to rescale
        /// the scope from the old window size and to tell whether the window shrank.
        /// </summary>
        Rectangle m_rectOldWindow = new Rectangle();
        /// <summary>
        /// Rubber drawing state handed to every DrawRubberAllInternal call together with the active
        /// rubber; PushRubber clears it with ClearRubber before another rubber takes over.
        /// </summary>
        DrawRubber m_drawRubber = new DrawRubber();
        /// <summary>
        /// 表示範囲
        /// </summary>
        Rect2D m_rectScope = new Rect2D(0, 0, 1000, 1000);
        /// <summary>
        /// Set only after a tick of RedrawTimer returns SUCCESS, so comparing it with m_rectScope
        /// tells Redraw and RedrawTimer whether the scope moved since the last completed draw.
        /// </summary>
        Rect2D m_rectOldScope = new Rect2D(0, 0, 1000, 1000); // 表示画面再描画判断用
        /// <summary>
        /// True from a drag-scroll button-down until its button-up; while set, MouseMove blits the
        /// captured bitmap instead of raising ViewMouseMove and the wheel is ignored.
        /// </summary>
        bool m_bSmoothMode;

        /// <summary>
        /// World coordinates of the point under the cursor at drag start; kept in world units so
        /// they can be mapped back to window pixels through the scope, which stays unchanged during
        /// the drag.
        /// </summary>
        double m_dSmoothDownX;
        double m_dSmoothDownY;

        /// <summary>
        /// Items passed to DrawOverlays to be drawn highlighted; duplicates are allowed because the
        /// setters add without checking.
        /// </summary>
        List<CF2KItem> m_listHighlightItems = new List<CF2KItem>();

        /// <summary>
        /// Forces the next timer tick to draw the whole client area; only a SUCCESS result of
        /// RedrawTimer clears it.
        /// </summary>
        bool m_bReqRedrawAll;

        /// <summary>
        /// The top of the stack is the active rubber that receives clicks, rubber events and cursor
        /// changes; lower entries wait until the ones above are popped.
        /// </summary>
        Stack<RubberBase> m_ViewRubberStock = new Stack<RubberBase>();
        /// <summary>
        /// Used by ZoomInternal as the most zoomed-out scale: 1 / m_viewScaleMin is the smallest
        /// allowed reciprocal scale, so the default caps zooming out at 1:1,000,000.
        /// </summary>
        int m_viewScaleMin = 1000000;
        /// <summary>
        /// Used by ZoomInternal as the most zoomed-in scale: 1 / m_viewScaleMax is the largest
        /// allowed reciprocal scale, so the default caps zooming in at 1:1.
        /// </summary>
        int m_viewScaleMax = 1;

        /// <summary>
        /// Items whose area must be repainted; Redraw uses them for a partial repaint when the
        /// scope is unchanged, and RedrawTimer clears the list after a successful draw.
        /// </summary>
        List<CF2KItem> m_reqRedrawItems = new List<CF2KItem>();
        /// <summary>
        /// Holds either a snapshot of the window taken for dragging and panning, or, in
        /// DoubleBufferMode, the back buffer that RedrawTimer draws into.
        /// </summary>
        Bitmap m_captureBitmap;
        /// <summary>
        /// Rectangles of child windows that CaptureToBitmap could not capture; they are offset and
        /// added to the dirty list after a pan, and RedrawTimer checks them against the live
        /// windows.
        /// </summary>
        Rectangle[] m_captureHoles;
        /// <summary>
        /// Handles of the windows matching m_captureHoles index by index; RedrawTimer walks this
        /// array and reads m_captureHoles with the same index.
        /// </summary>
        IntPtr[] m_captureHolesHWND;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Result of the last RedrawTimer draw; RedrawInternal resets it to SUCCESS, and a drag
        /// that starts while it is anything else requests a full redraw.
        /// </summary>
        RETURNCODE m_returnCode;

        public delegate void EventViewChangeArea(object sender, ChangeAreaEventArgs e);
        /// <summary>
        /// Handlers of the delegates returning EVENTRESULT decide whether the control continues;
        /// when several handlers are attached, a multicast invocation returns only the last
        /// handler's result.
        /// </summary>
        public delegate EVENTRESULT EventViewKeyDown(object sender, KeyEventArgs e);
        public delegate EVENTRESULT EventViewKeyUp(object sender, KeyEventArgs e);
        public delegate EVENTRESULT EventViewMouseClick(object sender, ViewMouseEventArgs e);
        public delegate EVENTRESULT EventViewMouseDown(object sender, ViewMouseEventArgs e);
        public delegate EVENTRESULT EventViewMouseMove(object sender, ViewMouseEventArgs e);
        public delegate EVENTRESULT EventViewMouseUp(object sender, ViewMouseEventArgs e);
        public delegate void EventViewRubberComplate(object sender, RUBBERTYPE eRubberType);
        public delegate EVENTRESULT EventViewRubberMouseDown(object sender, RUBBERTYPE eRubberType, ViewMouseEventArgs e);
        public delegate EVENTRESULT EventViewRubberMouseUp(object sender, RUBBERTYPE eRubberType, ViewMouseEventArgs e);

        /// <summary>
        /// 割り当てられているドキュメントを取得します。
        /// </summary>
        [Description("割り当てられているドキュメントを取得します。")]
        public List<Overlay> Documents { get; private set; } = new List<Overlay>();

        #region "カーソルサイズ"
        /// <summary>
        ///  箱形カーソルサイズ
        /// </summary>
        [Description("箱形カーソルサイズ")]
        public double BoxCursorSize { get; set; } = -12;

        /// <summary>
        ///  十字カーソルサイズ
        /// </summary>
        [Description("十字カーソルサイズ")]
        public double CrossCursorSize { get; set; } = -40;
        #endregion

        /// <summary>
        /// Timer driving RedrawTimer; RedrawInternal starts it and RedrawTimer stops it on SUCCESS
        /// or BREAK_PAINT.
        /// </summary>
        Timer m_redrawTimer = new Timer();

        /// <summary>
        /// Takes the initial client size as the baseline for the first resize, then sets the
        /// highlight pen width and colors to half-transparent defaults; these are set through the
        /// DrawFigure type rather than through this instance, so creating another view resets them
        /// for every view that reads them.
        /// </summary>
        public CF2KMapView()
        {
            this.InitializeComponent();
            this.m_rectOldWindow = this.ClientRectangle;
            DrawFigure.HighlightPenWidth = 2;
            DrawFigure.HighlightPenColor = Color.FromArgb(128, 0, 153, 191);
            DrawFigure.HighlightBrushColor = Color.FromArgb(128, 0, 204, 255);
        }

        /// <summary>
        /// Clears the documents and rubber stack and resets the cursor, then calls the base
        /// Dispose, which runs the Dispose(bool) override below to release the timer and capture
        /// bitmap; the rubbers are popped without being erased.
        /// </summary>
        public void Dispose()
        {
            this.Documents.Clear();
            this.PopRubberAll();
            ViewCursor.ClearRubberCursor(this, this.DefaultCursor);
            base.Dispose();
        }
        #region "表示範囲設定"

        /// <summary>
        /// 表示範囲を設定する。
        /// </summary>
        /// <param name="rectScope"> 表示画面範囲(実世界単位) </param>
        public void SetScope(Rect2D rectScope)
        {
            // Delegates to the four-value overload, so the rectangle's own corners are taken as
            // given without reordering.
            this.SetScope(rectScope.MinX, rectScope.MinY, rectScope.MaxX, rectScope.MaxY);
        }
        /// <summary>
        /// 表示範囲を設定する。
        /// </summary>
        /// <param name="minX"> 始点X(実世界単位) </param>
        /// <param name="minY"> 始点Y(実世界単位) </param>
        /// <param name="maxX"> 終点X(実世界単位) </param>
        /// <param name="maxY"> 終点Y(実世界単位) </param>
        public void SetScope(double minX, double minY, double maxX, double maxY)
        {
            // The scope calculation needs a non-empty window, so calling this before the control
            // has a size throws instead of storing a range.
            if (this.ClientSize.IsEmpty == true)
            {
                throw new InvalidOperationException("ウインドウサイズが 0 の時は表示範囲を設定することはできません。");
            }

            double dX = maxX - minX;
            double dY = maxY - minY;

            //ゼロ幅のスコープを有効にする為、ある程度の幅を入れる
            if (Math.Sqrt(dX * dX + dY * dY) == 0)
            {
                // Example: a point scope at (10, 20) becomes (9.9995, 19.9995)-(10.0005, 20.0005),
                // giving CalcViewScope a non-zero size to fit to the window.
                minX = minX - SCOPE_EPS;
                minY = minY - SCOPE_EPS;
                maxX = maxX + SCOPE_EPS;
                maxY = maxY + SCOPE_EPS;
            }

            // The active rubber is erased while the old scope is still in m_rectScope; erasing
            // after the change would use the new mapping and leave the old drawing on screen.
            if (this.m_ViewRubberStock.Count != 0)
            {
                RubberBase viewRubber = this.m_ViewRubberStock.Peek();
                DrawRubber.DrawRubberAllInternal(Handle, viewRubber, this.m_drawRubber,
                    RUBBER_DRAW_MODE.ERASE_ALL, ClientRectangle, this.m_rectScope,
                    this.m_bSmoothMode, 0, 0);
            }

            IntPtr hWnd = this.Handle;
            IntPtr hDc = User32.GetDC(hWnd);
            float dpi = GDI32.GetDeviceCaps(hDc, LOGPIXELSX);
            User32.ReleaseDC(hWnd, hDc);

            Rect2D rectScope = new Rect2D(minX, minY, maxX, maxY);
            // The requested range is adjusted by CalcViewScope to the window and the scale limits
            // before it is compared or stored, so callers may read back a range that differs from
            // the one they passed.
            rectScope = ViewMath.CalcViewScope(true, this.ClientRectangle, dpi,
                this.ViewScaleMin, this.ViewScaleMax, rectScope);

            // An unchanged scope returns before ViewChangeArea is raised, so listeners only hear
            // about real changes; no redraw is started here in either case, and callers follow
            // with Redraw or RedrawInternal.
            if (rectScope.Equals(this.m_rectScope, SCOPE_EPS) == true)
                return;

            // The scale is computed from the adjusted range, so the event reports what will
            // actually be shown.
            double viewScale = ViewMath.CalcViewScale(this.ClientRectangle, rectScope, dpi);

            this.m_rectScope = rectScope;

            var changeEventArg = new ChangeAreaEventArgs(viewScale, rectScope);
            this.m_ViewChangeArea?.Invoke(this, changeEventArg);
        }
        /// <summary>
        /// 表示範囲を取得する。
        /// </summary>
        /// <param name="minX"> 始点X(地図実世界単位) </param>
        /// <param name="minY"> 始点Y(地図実世界単位) </param>
        /// <param name="maxX"> 終点X(地図実世界単位) </param>
        /// <param name="maxY"> 終点Y(地図実世界単位) </param>
        public void GetScope(out double minX, out double minY, out double maxX, out double maxY)
        {
            // Returns the stored range as last set by SetScope, Paint, Resize, zoom, pan or the
            // ViewScale setter.
            minX = this.m_rectScope.MinX;
            minY = this.m_rectScope.MinY;
            maxX = this.m_rectScope.MaxX;
            maxY = this.m_rectScope.MaxY;
        }
        #endregion

        #region "描画"
        /// <summary>
        /// Entry point for callers after changing documents, highlights or scope: it chooses
        /// between a partial repaint around m_reqRedrawItems and a full repaint through WM_PAINT;
        /// the drawing itself always happens later on the redraw timer.
        /// </summary>
        public void Redraw()
        {
            if (this.Visible == false)
                return;

            var rect = this.ClientRectangle;
            if (rect.IsEmpty == true)
                return;

            // ドキュメントが空ならウインドウ描画を消去して描画処理を抜ける
            if (this.Documents.Count == 0 ||
                this.Documents.Sum(overlay => overlay.MapDocument.Count) == 0)
            {
                // With nothing to draw, the client area is cleared immediately rather than through
                // the timer.
                using (var g = this.CreateGraphics())
                {
                    g.Clear(this.BackColor);
                }
                return;
            }

            // 表示範囲が変わっていない場合で再描画必要アイテムが指定されていたらそれを再描画する
            if (this.m_rectOldScope == this.m_rectScope &&
                 this.m_reqRedrawItems.Count > 0)
            {
               
                //要求された再描画アイテムを主体に再描画
                Rect2D rectItemsAll = this.m_reqRedrawItems.ElementAt(0).Bounds;
                // Builds the union of all queued item bounds; for example bounds (0,0)-(10,10) and
                // (20,5)-(30,15) combine to (0,0)-(30,15).
                this.m_reqRedrawItems.Skip(1).ToList().ForEach(item => rectItemsAll += item.Bounds);

                // 再描画が必要な文字を抽出してそれを再描画範囲に含める
                // 普通に考えれば不要だが、環境によって途切れが発生する場合があるための処置
                foreach (var itemText in this.m_reqRedrawItems.OfType<ItemText>())
                {
                    // Items whose style cannot be found are skipped here and contribute only their
                    // Bounds to the repaint area.
                    CF2KStyle itemStyle = DrawOverlay.GetStyleFromItem(this.Documents, itemText);
                    if (itemStyle != null)
                    {
                        // Text bounds are computed from the style and current window mapping, so
                        // text drawn beyond the item's own Bounds is still covered.
                        var textRect = new CF2KPoints(ViewMath.CalcTextRectByStyle(rect, this.m_rectScope, itemText, itemStyle));
                        Rect2D textBounds = textRect.GetBounds();
                        rectItemsAll += textBounds;
                    }
                }

                //再描画矩形をウインドウのクライアント矩形に変換
                Rectangle rectItemsWindow = ViewMath.WorldXYToWindow(rect, this.m_rectScope, rectItemsAll);
                //念のため表示用ペンを考慮して幅を広めに指定する
                rectItemsWindow = new Rectangle(rectItemsWindow.Left - 20, rectItemsWindow.Top - 20,
                                                rectItemsWindow.Width + 40, rectItemsWindow.Height + 40);

                //上で生成した再描画矩形がクライアント矩形に包含できなければ最終的な再描画矩形に描画矩形を登録せずに終了
                //上で生成した再描画矩形がクライアント矩形と交差するなら最終的な再描画矩形に描画矩形を登録して再描画処理を呼ぶ
                if (rect.IntersectsWith(rectItemsWindow) == true)
                {
                    //再描画矩形をクライアント矩形に制限しインスタンス化してリストに追加する
                    rectItemsWindow.Intersect(rect);
                    // The single clipped rectangle becomes the dirty list, unless a pending full
                    // redraw makes RedrawInternal discard it.
                    this.RedrawInternal(new[] { rectItemsWindow });
                }
            }
            else
            {

                // 通常の場合はレイヤーの再描画処理を.NETのイベント処理と組み合わせて少しずらして投げる
                // マウスの描画追随等に影響を与えないようにする
                this.m_bReqRedrawAll = true;

                // The message is sent synchronously, so the Paint handler runs before this
                // returns; with m_bReqRedrawAll set, RedrawInternal ignores the clip rectangle it
                // receives and the tick draws everything.
                User32.SendMessage(this.Handle, User32.WM_PAINT, IntPtr.Zero, IntPtr.Zero);
            }
        }
        #endregion
        #region "コントロール制御"

        /// <summary>
        /// Disposes the designer container, the redraw timer and the capture bitmap only when
        /// called with disposing set, then lets the base class finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                this.m_redrawTimer.Dispose();
                this.m_captureBitmap?.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CF2KMapView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "CF2KMapView";
            this.VisibleChanged += new System.EventHandler(this.CF2KMapViewControl_VisibleChanged);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.CF2KMapViewControl_MouseWheel);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CF2KMapViewControl_Paint);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.CF2KMapViewControl_PreviewKeyDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CF2KMapViewControl_MouseMove);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.CF2KMapViewControl_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CF2KMapViewControl_MouseDown);
            this.Resize += new System.EventHandler(this.CF2KMapViewControl_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CF2KMapViewControl_MouseUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CF2KMapViewControl_KeyDown);
            this.ResumeLayout(false);

        }
        #endregion

        private event EventViewRubberMouseDown m_ViewRubberMouseDown;
        private event EventViewRubberMouseUp m_ViewRubberMouseUp;
        private event EventViewMouseDown m_ViewMouseDown;
        private event EventViewMouseUp m_ViewMouseUp;
        private event EventViewMouseMove m_ViewMouseMove;
        private event EventViewMouseClick m_ViewMouseClick;
        private event EventViewChangeArea m_ViewChangeArea;
        private event EventViewRubberComplate m_ViewRubberComplate;

        /// <summary>
        /// Uses Delegate.Combine and Delegate.Remove directly, which has the same effect as += and
        /// -= on the private event field.
        /// </summary>
        public event EventViewRubberMouseDown ViewRubberMouseDown
        {
            add
            {
                this.m_ViewRubberMouseDown =
                    (EventViewRubberMouseDown)Delegate.Combine(this.m_ViewRubberMouseDown, value);
            }
            remove
            {
                this.m_ViewRubberMouseDown =
                    (EventViewRubberMouseDown)Delegate.Remove(this.m_ViewRubberMouseDown, value);
            }
        }
        public event EventViewRubberMouseUp ViewRubberMouseUp
        {
            add
            {
                this.m_ViewRubberMouseUp =
                    (EventViewRubberMouseUp)Delegate.Combine(this.m_ViewRubberMouseUp, value);
            }
            remove
            {
                this.m_ViewRubberMouseUp =
                    (EventViewRubberMouseUp)Delegate.Remove(this.m_ViewRubberMouseUp, value);
            }
        }
        public event EventViewRubberComplate ViewRubberComplate
        {
            add
            {
                this.m_ViewRubberComplate += value;
            }
            remove
            {
                this.m_ViewRubberComplate -= value;
            }
        }

        public event EventViewChangeArea ViewChangeArea
        {
            add
            {
                this.m_ViewChangeArea += value;
            }
            remove
            {
                this.m_ViewChangeArea -= value;
            }
        }
        #endregion

        #region "イベント"

        /// <summary>
        /// Any change in visibility marks the whole view for redraw, because nothing drawn while
        /// hidden is kept up to date.
        /// </summary>
        private void CF2KMapViewControl_VisibleChanged(object sender, EventArgs e)
        {
            this.m_bReqRedrawAll = true;
        }
        /// <summary>
        /// Runs for Windows paint requests and for the WM_PAINT sent by Redraw; it refits the scope
        /// to the current window, then queues a redraw limited to the clip rectangle.
        /// </summary>
        void CF2KMapViewControl_Paint(object sender, PaintEventArgs args)
        {
            var control = (System.Windows.Forms.Control)sender;
            // DesignMode here is the override below that also checks parent controls, so the map
            // is not drawn inside a designer.
            if (this.DesignMode == true)
                return;

            if (control.Visible == false)
                return;

            if (control.ClientSize.IsEmpty == true)
                return;

            var rect = control.ClientRectangle;

            Rect2D rectScope = new Rect2D(this.m_rectScope);
            {
                IntPtr hWnd = this.Handle;
                IntPtr hDc = User32.GetDC(hWnd);
                float dpi = GDI32.GetDeviceCaps(hDc, LOGPIXELSX);
                User32.ReleaseDC(hWnd, hDc);

                // The scope is refitted to the current client size and DPI and stored without
                // raising ViewChangeArea.
                rectScope = ViewMath.CalcViewScope(true, rect, dpi,
                        this.ViewScaleMin, this.ViewScaleMax, rectScope);
                this.m_rectScope = rectScope;
            }
            Rectangle[] arrayInvalidWindow = null;
            // An empty clip rectangle leaves the dirty list null, which means the whole client
            // area.
            if (args.ClipRectangle.IsEmpty == false)
            {
                arrayInvalidWindow = new Rectangle[] { args.ClipRectangle };
            }
            this.RedrawInternal(arrayInvalidWindow);
        }
        /// <summary>
        /// Controlサイズ変更
        /// </summary>
        private void CF2KMapViewControl_Resize(object sender, EventArgs e)
        {
            // Early returns leave m_rectOldWindow unchanged, so the next handled resize computes
            // from the last size that was handled, not from the hidden or disabled intermediate
            // sizes.
            if (this.DesignMode == true)
                return;

            var control = (System.Windows.Forms.Control)sender;
            if (control.ClientSize.IsEmpty == true)
                return;
            if (control.Visible == false)
                return;
            if (control.Enabled == false)
                return;

            var rect = control.ClientRectangle;
            float dpi = 96f;

            using (var g = control.CreateGraphics())
            {
                dpi = g.DpiX;
            }

            // CalcViewScopeByWindowSize gets the old window, old scope and new window together, so
            // it must run before m_rectOldWindow is overwritten below.
            Rect2D rectScope = ViewMath.CalcViewScopeByWindowSize(
                    this.m_rectOldWindow, this.m_rectScope, dpi,
                    this.ViewScaleMin, this.ViewScaleMax, rect);

            double dViewScale = ViewMath.CalcViewScale(rect, rectScope, dpi);

            this.m_rectScope = rectScope;

            var changeEventArg = new ChangeAreaEventArgs(dViewScale, rectScope);
            this.m_ViewChangeArea?.Invoke(this, changeEventArg);

            this.m_bReqRedrawAll = true;
            var bChangeWindowToSmall = false;
            // A shrink in either dimension counts; for example 800x600 to 800x500 sets the flag
            // even though the width stayed the same.
            if (control.ClientSize.Width < this.m_rectOldWindow.Width ||
                control.ClientSize.Height < this.m_rectOldWindow.Height)
            {
                bChangeWindowToSmall = true;
            }

            // The old rectangle is replaced only after the shrink test has read it.
            this.m_rectOldWindow = rect;
            // A redraw is started here only when the window got smaller; when it only grew, this
            // handler leaves the redraw to other paths.
            if (bChangeWindowToSmall)
            {
                this.Redraw();
            }
        }

        /// <summary>
        /// Converts the click to world coordinates, routes middle-button and rubber-free
        /// left-button presses to drag scrolling, and otherwise feeds the active rubber or raises
        /// ViewMouseDown.
        /// </summary>
        private void CF2KMapViewControl_MouseDown(object sender, MouseEventArgs e)
        {
            var control = (System.Windows.Forms.Control)sender;
            var clientRect = control.ClientRectangle;
            var scope = this.m_rectScope;

            var eventArg = new ViewMouseEventArgs(e);
            double worldX;
            double worldY;
            ViewMath.WindowXYToWorld(clientRect, scope, e.X, e.Y, out worldX, out worldY);
            eventArg.WorldX = worldX;
            eventArg.WorldY = worldY;

            // Middle button always starts a drag; left button starts one only when no rubber is
            // active, so with a rubber the left click goes to the rubber instead.
            if (((e.Button & MouseButtons.Middle) == MouseButtons.Middle) ||
                (this.m_ViewRubberStock.Count == 0 && (e.Button & MouseButtons.Left) == MouseButtons.Left))
            {
                // EventDragScroll returns CANCEL after starting a drag, so the press stops here
                // and no rubber or ViewMouseDown event follows.
                EVENTRESULT eventResult = this.EventDragScroll(this, MOUSEEVENT.ButtonDown, eventArg);
                if (eventResult != EVENTRESULT.ACCEPT)
                    return;
            }

            if (this.m_ViewRubberStock.Count != 0)
            {
                // The count is saved so a handler that pushes or pops rubbers can be detected
                // below.
                int currentRubberStockCount = this.m_ViewRubberStock.Count;

                // With no handler attached the result stays CANCEL, so the rubber does not record
                // points unless some handler accepts the click.
                var eventResult = EVENTRESULT.CANCEL;
                if (this.m_ViewRubberMouseDown != null)
                {
                    var viewRubber = this.m_ViewRubberStock.Peek();
                    eventResult = this.m_ViewRubberMouseDown(this, viewRubber.RubberType, eventArg);
                }

                // イベントで RUBBERCOMPLATE が返されたときは以下の処理をやる前に抜け
                // でラバリングが行われる前に RubberComplate イベントを先に投げる
                if (eventResult != EVENTRESULT.ACCEPT &&
                    eventResult != EVENTRESULT.RUBBERCOMPLATE)
                {
                    ViewCursor.PostMouseMoveEvent(this);
                    return;
                }

                // If the handler changed the rubber stack, the top is no longer the rubber the
                // click was meant for, so processing stops.
                if (currentRubberStockCount != this.m_ViewRubberStock.Count)
                {
                    return;
                }

                var viewRubberFocus = this.m_ViewRubberStock.Peek();
                var inputPoints = viewRubberFocus.InputPoints;

                if (inputPoints == null)
                {
                    return;
                }

                // 左ボタンの場合
                if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
                {
                    // A Pick rubber holds only the click point, which the ViewRubberComplate
                    // handler reads through GetInputPoint. It completes on the first left click
                    // and remains on the stack.
                    if (viewRubberFocus.RubberType == RUBBERTYPE.Pick)
                    {
                        inputPoints.Clear();
                        inputPoints.Add(worldX, worldY);

                        this.m_ViewRubberComplate?.Invoke(this, viewRubberFocus.RubberType);
                        ViewCursor.ClearRubberCursor(this, this.DefaultCursor);

                        return;
                    }

                    // With two or more points, the click point is added only when it exactly
                    // equals the last stored point: with points (0,0),(5,5), a click at (5,5)
                    // gives three points with the last repeated, while a click at (6,6) adds
                    // nothing here.
                    if (1 < inputPoints.Count)
                    {
                        // 座標点が増えたとき
                        // 左ボタンダウン前の座標点と左ボタンダウン時の座標点が同一なら
                        // 左ボタンダウン時の座標点を追加する
                        int lastIndex = inputPoints.Count - 1;
                        double dX = inputPoints[lastIndex].X - worldX;
                        double dY = inputPoints[lastIndex].Y - worldY;
                        if (Math.Sqrt(dX * dX + dY * dY) == 0)
                        {
                            inputPoints.Add(worldX, worldY);
                        }
                    }
                    else
                    {
                        // 座標点が増えてない時は左ボタンダウン時の座標点を追加する
                        inputPoints.Add(worldX, worldY);
                    }

                    // InputPoints is emptied before ViewRubberComplate fires, so on this path a
                    // handler calling GetInputPoint gets an empty copy.
                    if (eventResult == EVENTRESULT.RUBBERCOMPLATE)
                    {
                        inputPoints.Clear();

                        this.m_ViewRubberComplate?.Invoke(this, viewRubberFocus.RubberType);
                        ViewCursor.ClearRubberCursor(this, this.DefaultCursor);

                        return;
                    }
                }
                // 右ボタンの一操作で一つの座標点が減る
                else if ((e.Button & MouseButtons.Right) == MouseButtons.Right &&
                    0 < inputPoints.Count)
                {
                    // Each right click removes one point, the last one, and does nothing when the
                    // list is empty.
                    inputPoints.Remove(inputPoints.Count - 1);
                }

            }
            else
            {
                // Without a rubber, non-drag presses reach listeners through ViewMouseDown.
                this.m_ViewMouseDown?.Invoke(this, eventArg);
            }

            // The cursor refresh runs after every handled rubber click so the rubber and its
            // cursor can follow the changed point list.
            ViewCursor.PostMouseMoveEvent(this);
        }

        /// <summary>
        /// Ends a drag scroll for the same button combinations that start one, then raises
        /// ViewRubberMouseUp when a rubber is active or ViewMouseUp otherwise.
        /// </summary>
        private void CF2KMapViewControl_MouseUp(object sender, MouseEventArgs e)
        {
            var control = (System.Windows.Forms.Control)sender;
            var clientRect = control.ClientRectangle;

            var eventArg = new ViewMouseEventArgs(e);
            double worldX;
            double worldY;
            ViewMath.WindowXYToWorld(clientRect, this.m_rectScope, e.X, e.Y, out worldX, out worldY);
            eventArg.WorldX = worldX;
            eventArg.WorldY = worldY;

            // The top rubber is read before drag handling, so the event below goes to the rubber
            // that was active when the button was released.
            RubberBase viewRubber = this.m_ViewRubberStock.Count == 0 ? null : this.m_ViewRubberStock.Peek();

            if (((e.Button & MouseButtons.Middle) == MouseButtons.Middle) ||
                (this.m_ViewRubberStock.Count == 0 && (e.Button & MouseButtons.Left) == MouseButtons.Left))
            {
                // Ending a drag returns CANCEL, so neither mouse-up event is raised for a release
                // that finished a scroll.
                EVENTRESULT eventResult = this.EventDragScroll(this, MOUSEEVENT.ButtonUp, eventArg);
                if (eventResult != EVENTRESULT.ACCEPT)
                    return;
            }

            if (viewRubber != null)
            {
                // Rubber操作途中はViewMouseUp()を投げない
                this.m_ViewRubberMouseUp?.Invoke(this, viewRubber.RubberType, eventArg);
            }
            else
            {
                this.m_ViewMouseUp?.Invoke(this, eventArg);
            }

        }

        /// <summary>
        /// During a drag it only shifts the captured bitmap; otherwise it raises ViewMouseMove and
        /// redraws the active rubber toward the mouse position and updates its cursor.
        /// </summary>
        private void CF2KMapViewControl_MouseMove(object sender, MouseEventArgs e)
        {
            var control = (System.Windows.Forms.Control)sender;
            var clientRect = control.ClientRectangle;

            // The scope is captured before the handler runs, so SetRubberCursor below uses the
            // range that was current when the move arrived.
            var scope = this.m_rectScope;

            var eventArg = new ViewMouseEventArgs(e);
            double worldX;
            double worldY;
            ViewMath.WindowXYToWorld(clientRect, this.m_rectScope, e.X, e.Y, out worldX, out worldY);
            eventArg.WorldX = worldX;
            eventArg.WorldY = worldY;

            RubberBase viewRubber = this.m_ViewRubberStock.Count == 0 ? null : this.m_ViewRubberStock.Peek();

            if (this.m_bSmoothMode == true)
            {
                if ((e.Button & MouseButtons.Middle) == MouseButtons.Middle ||
                    (this.m_ViewRubberStock.Count == 0 && (e.Button & MouseButtons.Left) == MouseButtons.Left))
                {
                    // Each drag move shifts the captured picture; the scope itself changes only at
                    // button-up.
                    EVENTRESULT eventResult = this.EventDragScroll(this, MOUSEEVENT.Move, eventArg);

                    // ラバーがアクティブだったら消去(再描画までの間の表示を考慮して先に消す)
                    if (viewRubber != null)
                    {
                        // The rubber is erased so its old drawing is not dragged along with the
                        // bitmap.
                        DrawRubber.DrawRubberAllInternal(Handle, viewRubber, this.m_drawRubber,
                            RUBBER_DRAW_MODE.ERASE_ALL, clientRect, this.m_rectScope, this.m_bSmoothMode, 0, 0);
                    }

                    if (eventResult != EVENTRESULT.ACCEPT)
                        return;
                }
            }

            // Raised for every move outside a drag, with or without an active rubber.
            this.m_ViewMouseMove?.Invoke(this, eventArg);

            if (viewRubber != null)
            {
                // UPDATE_ALL redraws the rubber using the mouse position in window pixels, after
                // listeners have seen the move.
                DrawRubber.DrawRubberAllInternal(Handle, viewRubber, this.m_drawRubber,
                    RUBBER_DRAW_MODE.UPDATE_ALL, clientRect, this.m_rectScope, this.m_bSmoothMode, eventArg.X, eventArg.Y);
                ViewCursor.SetRubberCursor(this, viewRubber, clientRect, scope);
            }


        }

        private void CF2KMapViewControl_MouseClick(object sender, MouseEventArgs e)
        {
            var control = (System.Windows.Forms.Control)sender;
            var clientRect = control.ClientRectangle;
            var scope = this.m_rectScope;

            var eventArg = new ViewMouseEventArgs(e);
            double worldX;
            double worldY;
            ViewMath.WindowXYToWorld(clientRect, scope, e.X, e.Y, out worldX, out worldY);
            eventArg.WorldX = worldX;
            eventArg.WorldY = worldY;

            this.m_ViewMouseClick?.Invoke(this, eventArg);
        }

        /// <summary>
        /// Zooms one step around the mouse position, out for a negative wheel delta and in
        /// otherwise; ignored while dragging.
        /// </summary>
        private void CF2KMapViewControl_MouseWheel(object sender, MouseEventArgs e)
        {
            if (DesignMode)
                return;

            if (this.m_bSmoothMode == true)
                return;

            var control = (System.Windows.Forms.Control)sender;
            var rectWindow = control.ClientRectangle;
            var rectOldScope = this.m_rectScope;

            using (Graphics g = control.CreateGraphics())
            {
                if (e.Delta < 0)
                {
                    // The mouse-centre flag makes ZoomInternal keep the world point under the
                    // cursor at the same window position.
                    this.ZoomInternal(ZOOMMODE.Down, true, rectWindow, rectOldScope);
                }
                else
                {
                    this.ZoomInternal(ZOOMMODE.Up, true, rectWindow, this.m_rectScope);
                }
            }

            var cursor = this.Cursor;
            var tagStr = cursor?.Tag as string;
            // Cursors tagged with the cross-hair tag name own an icon handle, so the icon is
            // destroyed and the cursor disposed before the default cursor replaces it.
            if (tagStr != null && tagStr.Contains(ViewCursor.CROSS_HAIR_CURSOR_TAG_NAME))
            {
                User32.DestroyIcon(cursor.Handle);
                cursor.Dispose();
            }

            this.Cursor = this.DefaultCursor;
        }

        /// <summary>
        /// Marks the navigation keys as input keys so they reach KeyDown instead of being used by
        /// the form for focus movement; Prior and Next are the same keys as PageUp and PageDown.
        /// </summary>
        private void CF2KMapViewControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Prior:
                case Keys.Next:
                case Keys.Home:
                case Keys.Add:
                case Keys.Subtract:
                    e.IsInputKey = true;
                    break;
            }
        }

        private void CF2KMapViewControl_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // PANMODE.Left makes Pan shift the scope toward smaller X, so the left arrow
                // brings the area to the west into view; the other arrows work the same way along
                // their axes.
                case Keys.Left: this.Pan(PANMODE.Left); break;
                case Keys.Right: this.Pan(PANMODE.Right); break;
                case Keys.Up: this.Pan(PANMODE.Up); break;
                case Keys.Down: this.Pan(PANMODE.Down); break;
                case Keys.PageUp:
                case Keys.Add: this.Zoom(ZOOMMODE.Up); break;
                case Keys.PageDown:
                case Keys.Subtract: this.Zoom(ZOOMMODE.Down); break;
                // Home fits all visible overlay extents into the window.
                case Keys.Home: this.Zoom(ZOOMMODE.All); break;
            }
        }
        #endregion

        #region "マウスの移動操作制御"
        /// <summary>
        /// Implements drag scrolling as a small state machine driven by the mouse handlers:
        /// button-down captures the window into a bitmap, moves blit it at the drag offset, and
        /// button-up turns the pixel offset into a scope shift and redraws only the exposed strips.
        /// </summary>
        private EVENTRESULT EventDragScroll(CF2KMapView mapView, MOUSEEVENT enmEventType, ViewMouseEventArgs e)
        {

            // Left or right buttons with an active rubber return ACCEPT at once, leaving those
            // buttons to the rubber handling in the caller.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left ||
                (e.Button & MouseButtons.Right) == MouseButtons.Right)
            {
                // 左ボタン・右ボタンの処理はラバー操作のイベントに渡して処理をイベント内で行う
                if (this.m_ViewRubberStock.Count != 0)
                {
                    return EVENTRESULT.ACCEPT;
                }
            }

            var controlRect = mapView.ClientRectangle;
            var backColor = mapView.BackColor;

            if (enmEventType == MOUSEEVENT.ButtonDown)
            {
                // A drag that starts while the last draw did not finish requests a full redraw,
                // because the window being captured may be incomplete.
                if (this.m_returnCode != RETURNCODE.SUCCESS)
                {
                    this.m_bReqRedrawAll = true;
                }

                // Capturing the mouse keeps move and up events coming to this control even when
                // the pointer leaves it during the drag.
                mapView.Capture = true;

                // The down point is kept in world units so later mapping through the unchanged
                // scope gives its window position.
                ViewMath.WindowXYToWorld(controlRect, this.m_rectScope, e.X, e.Y,
                    out this.m_dSmoothDownX, out this.m_dSmoothDownY);

                var cursor = mapView.Cursor;
                var tagStr = (string)cursor.Tag;
                if (tagStr != null && tagStr.Contains(ViewCursor.CROSS_HAIR_CURSOR_TAG_NAME))
                {
                    User32.DestroyIcon(cursor.Handle);
                    cursor.Dispose();
                }

                this.m_bSmoothMode = true;
                mapView.Cursor = Cursors.Hand;

                if (this.m_ViewRubberStock.Count != 0)
                {
                    RubberBase viewRubber = this.m_ViewRubberStock.Peek();
                    DrawRubber.DrawRubberAllInternal(Handle, viewRubber, this.m_drawRubber,
                        RUBBER_DRAW_MODE.ERASE_ALL, controlRect, this.m_rectScope, this.m_bSmoothMode, 0, 0);
                }

                {
                    this.m_captureBitmap?.Dispose();
                    this.m_captureBitmap = null;
                    this.m_captureHoles = null;
                    this.m_captureHolesHWND = null;
                    // The previous snapshot is disposed and the hole arrays reset before the new
                    // capture fills them, so a stale bitmap is never blitted at the new offset.
                    this.m_captureBitmap = DrawBitmap.CaptureToBitmap(mapView, out m_captureHolesHWND, out m_captureHoles);
                }
            }
            else if (enmEventType == MOUSEEVENT.Move)
            {
                // Moves without a prior button-down are refused.
                if (this.m_bSmoothMode == false)
                    return EVENTRESULT.CANCEL;

                //スムーズ移動描画中
                int downWindowX;
                int downWindowY;
                ViewMath.WorldXYToWindow(controlRect, this.m_rectScope,
                    this.m_dSmoothDownX, this.m_dSmoothDownY, out downWindowX, out downWindowY);

                //マウスの座標からの移動量を計算
                int offsetX = e.X - downWindowX;
                int offsetY = e.Y - downWindowY;

                if (this.m_captureBitmap != null)
                    DrawBitmap.BitmapToWindow(mapView, this.m_captureBitmap, offsetX, offsetY);
            }
            else if (enmEventType == MOUSEEVENT.ButtonUp)
            {
                if (this.m_bSmoothMode == false)
                    return EVENTRESULT.CANCEL;

                mapView.Capture = false;

                int downWindowX;
                int downWindowY;
                ViewMath.WorldXYToWindow(controlRect, this.m_rectScope,
                    this.m_dSmoothDownX, this.m_dSmoothDownY, out downWindowX, out downWindowY);

                //マウスの座標からの移動量を計算
                int offsetX = e.X - downWindowX;
                int offsetY = e.Y - downWindowY;

                //移動量が非常に微小な場合は移動しない
                if (Math.Abs(offsetX) <= 2 && Math.Abs(offsetY) <= 2)
                {
                    offsetX = offsetY = 0;
                }

                if (this.m_captureBitmap != null)
                    DrawBitmap.BitmapToWindow(mapView, this.m_captureBitmap, offsetX, offsetY);

                // Length in world units of one window pixel at the current scope.
                double worldUnitLength = ViewMath.WindowLengthToWorld(controlRect, this.m_rectScope, 1);

                //表示範囲をずらす
                double x = -offsetX * worldUnitLength;
                double y = offsetY * worldUnitLength;

                //カーソルをもとに戻す
                {
                    var cursor = mapView.Cursor;
                    var tagStr = (string)cursor.Tag;
                    if (tagStr != null && tagStr.Contains(ViewCursor.CROSS_HAIR_CURSOR_TAG_NAME))
                    {
                        User32.DestroyIcon(cursor.Handle);
                        cursor.Dispose();
                    }
                }

                // Drag state is reset before the zero-offset return, so a click without movement
                // still ends the drag.
                this.m_dSmoothDownX = 0;
                this.m_dSmoothDownY = 0;
                this.m_bSmoothMode = false;
                mapView.Cursor = Cursors.Default;

                //マウス位置が同じときは何もせず再描画しない
                if (offsetX == 0 && offsetY == 0)
                    return EVENTRESULT.CANCEL;

                // SetScope raises ViewChangeArea and erases the active rubber; it does not redraw,
                // so the strip redraw below is what repaints the view.
                Rect2D rectScope = this.m_rectScope.Offset(x, y);
                this.SetScope(rectScope);

                // Only the strips uncovered by the shift need redrawing, plus the hole rectangles
                // moved by the same offset, because the blit already placed the rest of the old
                // picture.
                var arrayInvalidWindow = ViewMath.CalcPanningRect(controlRect,
                        offsetX, offsetY, PAN_OVERLAP_DRAW_EPS).ToList();
                if (this.m_captureHoles != null)
                {
                    for (int i = 0; i < this.m_captureHoles.Length; i++)
                    {
                        Rectangle rect = this.m_captureHoles[i];
                        rect.Offset(offsetX, offsetY);
                        arrayInvalidWindow.Add(rect);
                    }
                }
                this.RedrawInternal(arrayInvalidWindow);
            }
            else
            {
                // Event types other than down, move and up pass through with ACCEPT; the handled
                // types fall through to CANCEL below.
                return EVENTRESULT.ACCEPT;
            }

            return EVENTRESULT.CANCEL;
        }

        #endregion
        #region "高輝度化"
        /// <summary>
        /// Changes the highlight pen color for every reader of DrawFigure and, when anything is
        /// highlighted, marks a full redraw; the caller still has to call Redraw for it to show.
        /// </summary>
        public void SetHighlightPenColor(Color color)
        {
            DrawFigure.HighlightPenColor = color;

            // そもそも高輝度化されてなければ何もしない
            if (this.m_listHighlightItems.Count != 0)
            {
                // 再描画要求
                this.m_bReqRedrawAll = true;
            }
        }

        public void SetHighlightBrushColor(Color color)
        {
            DrawFigure.HighlightBrushColor = color;

            // そもそも高輝度化されてなければ何もしない
            if (this.m_listHighlightItems.Count != 0)
            {
                // 再描画要求
                this.m_bReqRedrawAll = true;
            }
        }

        /// <summary>
        /// Rejects null and records the item both as highlighted and as needing repaint, so the
        /// next Redraw with an unchanged scope repaints only its area.
        /// </summary>
        public void SetHighlightItem(CF2KItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            this.m_listHighlightItems.Add(item);

            // 再描画対象に登録
            this.m_reqRedrawItems.Add(item);
        }

        /// <summary>
        /// Same as SetHighlightItem for many items, but without a null check on the elements; a
        /// null array makes AddRange throw.
        /// </summary>
        public void SetHighlightItems(CF2KItem[] items)
        {
            this.m_listHighlightItems.AddRange(items);

            // 再描画対象に登録
            this.m_reqRedrawItems.AddRange(items);
        }

        /// <summary>
        /// The items are queued for repaint before the list is cleared, so the next Redraw repaints
        /// their areas without highlight.
        /// </summary>
        public void ClearHighlightItems()
        {
            // 強調表示解除アイテムの再描画登録
            this.m_reqRedrawItems.AddRange(this.m_listHighlightItems);

            // 強調表示クリア
            this.m_listHighlightItems.Clear();
        }
        #endregion
        #region "ラバーバンド制御"
        /// <summary>
        /// Replaces the active rubber rather than stacking on it: the current top is popped before
        /// the new one is pushed, so the stack depth stays the same unless it was empty.
        /// </summary>
        public void StartInputRubber(RubberBase viewRubber)
        {
            this.PopRubber();
            this.PushRubber(viewRubber);
        }

        /// <summary>
        /// Erases the active rubber and raises ViewRubberComplate before popping it, so handlers
        /// can still read its points through GetInputPoint; the cursor is reset, and no rubber
        /// below is reactivated.
        /// </summary>
        public void EndInputRubber()
        {
            var clientRect = this.ClientRectangle;

            if (this.m_ViewRubberStock.Count != 0)
            {
                RubberBase viewRubber = this.m_ViewRubberStock.Peek();
                DrawRubber.DrawRubberAllInternal(Handle, viewRubber, this.m_drawRubber,
                    RUBBER_DRAW_MODE.ERASE_ALL, clientRect, this.m_rectScope, this.m_bSmoothMode, 0, 0);
                this.m_ViewRubberComplate?.Invoke(this, viewRubber.RubberType);
                this.m_ViewRubberStock.Pop();
            }

            ViewCursor.ClearRubberCursor(this, this.DefaultCursor);
        }

        /// <summary>
        /// Rubber の描画終了時に、ユーザーが指定した点列を返す
        /// </summary>
        public CF2KPoints GetInputPoint()
        {
            if(this.m_ViewRubberStock.Count == 0)
            {
                return new CF2KPoints();
            }
            // Returns a clone, so callers can keep or change the points without affecting the
            // rubber; with no rubber an empty list is returned.
            return this.m_ViewRubberStock.Peek().InputPoints.Clone();
        }

        /// <summary>
        /// Erases the current top and resets drawing and cursor state before the new rubber is
        /// pushed, so two rubbers are never drawn at once.
        /// </summary>
        internal void PushRubber(RubberBase viewRubber)
        {
            var clientRect = this.ClientRectangle;

            if (this.m_ViewRubberStock.Count != 0)
            {
                RubberBase viewRubberFocus = this.m_ViewRubberStock.Peek();
                DrawRubber.DrawRubberAllInternal(Handle, viewRubberFocus, this.m_drawRubber,
                    RUBBER_DRAW_MODE.ERASE_ALL, clientRect, this.m_rectScope, this.m_bSmoothMode, 0, 0);
                this.m_drawRubber.ClearRubber();
                ViewCursor.ClearRubberCursor(this, this.DefaultCursor);
            }

            {  // CF2KMapView のプロパティをもとに viewRubber を初期化
                // The new rubber takes the cursor sizes configured on the control at push time;
                // later changes to the control properties do not reach rubbers already on the
                // stack.
                viewRubber.BoxCursorSize = this.BoxCursorSize;
                viewRubber.CrossCursorSize = this.CrossCursorSize;
            }

            this.m_ViewRubberStock.Push(viewRubber);
            ViewCursor.SetRubberCursor(this, viewRubber, clientRect, this.m_rectScope);
            ViewCursor.PostMouseMoveEvent(this);
        }

        /// <summary>
        /// Removes the top rubber without erasing its drawing; when another rubber remains, its
        /// cursor is restored and a mouse-move is posted so it becomes active.
        /// </summary>
        internal void PopRubber()
        {
            if (this.m_ViewRubberStock.Count == 0)
                return;

            RubberBase viewRubber = this.m_ViewRubberStock.Pop();
            ViewCursor.ClearRubberCursor(this, this.DefaultCursor);

            if (this.m_ViewRubberStock.Count == 0)
                return;

            var clientRect = this.ClientRectangle;
            ViewCursor.SetRubberCursor(this, this.m_ViewRubberStock.Peek(), clientRect, this.m_rectScope);
            ViewCursor.PostMouseMoveEvent(this);
        }

        /// <summary>
        /// Only empties the stack: nothing is erased, no cursor is reset and no completion event is
        /// raised.
        /// </summary>
        public void PopRubberAll()
        {
            while (this.m_ViewRubberStock.Count > 0)
            {
                this.m_ViewRubberStock.Pop();
            }
        }

        /// <summary>
        /// Rubber の状態を取得する。
        /// </summary>
        /// <returns></returns>
        public RubberBase GetRubberParameter()
        {
            // Returns the live top rubber rather than a copy, so changes made through it affect
            // the active input.
            if (this.m_ViewRubberStock.Count == 0)
                return null;
            else
                return this.m_ViewRubberStock.Peek();
        }
        #endregion
        #region "表示縮尺"
        /// <summary>
        /// 表示縮尺を設定する。
        /// </summary>
        [Description("表示縮尺（分母）")]
        public double ViewScale
        {
            get
            {
                // Computes the scale denominator from the client size, the scope width and the
                // screen DPI, so the value changes when the window is resized even if the scope
                // does not.
                IntPtr hWnd = this.Handle;
                IntPtr hDc = User32.GetDC(hWnd);
                float dpi = GDI32.GetDeviceCaps(hDc, LOGPIXELSX);
                User32.ReleaseDC(hWnd, hDc);

                return ViewMath.CalcViewScale(this.ClientRectangle, this.m_rectScope, dpi);
            }
            set
            {
                // Zero or negative scales are rejected because the scope is derived by dividing by
                // the scale.
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("0 より大きい値を入力してください。");
                }

                IntPtr hWnd = this.Handle;
                IntPtr hDc = User32.GetDC(hWnd);
                float dpi = GDI32.GetDeviceCaps(hDc, LOGPIXELSX);
                User32.ReleaseDC(hWnd, hDc);


                var clientRect = this.ClientRectangle;

                Rect2D rectScopeOld = this.m_rectScope;
                // The scope is rebuilt from the old range, the DPI and the scale limits, so the
                // scale actually reached can differ from value when it lies outside the limits.
                Rect2D rectScope = ViewMath.CalcViewScopeByScale(clientRect, rectScopeOld, dpi, this.ViewScaleMin, this.ViewScaleMax, value);
                double viewScaleNew = ViewMath.CalcViewScale(clientRect, rectScope, dpi);

                this.m_rectScope = rectScope;

                // The event carries the scale recomputed from the new scope, not value; no redraw
                // is started here.
                var changeEventArg = new ChangeAreaEventArgs(viewScaleNew, rectScope);
                this.m_ViewChangeArea?.Invoke(this, changeEventArg);
            }
        }

        /// <summary>
        /// 縮小の下限を設定する。
        /// </summary>
        [Description("縮小時の縮尺下限\n値は表示縮尺の上限より小さい必要があります。")]
        public int ViewScaleMin
        {
            get
            {
                return this.m_viewScaleMin;
            }
            set
            {
                // Only values below 1 are rejected; the setter does not compare the minimum with
                // ViewScaleMax.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("value", "値は1以上を指定してください。");
                }

                this.m_viewScaleMin = value;
            }
        }

        /// <summary>
        /// 縮小の上限を設定する。
        /// </summary>
        [Description("縮小時の縮尺上限\n値は表示縮尺の下限より大きい必要があります。")]
        public int ViewScaleMax
        {
            get
            {
                return this.m_viewScaleMax;
            }
            set
            {
                // Only values below 1 are rejected; the setter does not compare the maximum with
                // ViewScaleMin.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("value", "値は1以上を指定してください。");
                }

                this.m_viewScaleMax = value;
            }
        }
        #endregion

        /// <summary>
        /// Walks up the parent chain and reports design mode when any ancestor has a site in design
        /// mode, because a control nested in a designed form has no site of its own.
        /// </summary>
        public bool DesignMode
        {
            get
            {
                System.Windows.Forms.Control parent = this;
                while (parent != null)
                {
                    if (parent.Site != null && parent.Site.DesignMode)
                        return true;
                    parent = parent.Parent;
                }

                return false;
            }
        }

        [Description("現在の表示範囲")]
        public Rect2D Scope
        {
            get { return this.m_rectScope; }
            // Setting goes through SetScope, so it throws while the client size is empty and
            // raises ViewChangeArea only when the fitted range differs.
            set { this.SetScope(value); }
        }

        /// <summary>
        /// When true, RedrawTimer draws into the capture bitmap and copies it to the window, and it
        /// always redraws the whole area instead of the dirty rectangles.
        /// </summary>
        [Description("ダブルバッファモード")]
        public bool DoubleBufferMode
        {
            get;
            set;
        }

        /// <summary>
        /// 強調表示色
        /// </summary>
        [Description("強調表示色")]
        public Color HighlightColor
        {
            // The getter returns the brush color, which the setter stores unchanged.
            get
            {
                return DrawFigure.HighlightBrushColor;
            }
            set
            {
                // The pen is a darker, half-transparent version of the color: each channel is
                // multiplied by 0.75 and truncated, so (200,100,40) becomes (150,75,30) with alpha
                // 128.
                DrawFigure.HighlightPenColor = Color.FromArgb(128,
                    (int)(value.R * 0.75f), (int)(value.G * 0.75f), (int)(value.B * 0.75f));
                DrawFigure.HighlightBrushColor = value;
            }
        }
        [Description("強調表示時のペン幅")]
        public double HighlightPenWidth
        {
            get
            {
                return DrawFigure.HighlightPenWidth;
            }
            set
            {
                DrawFigure.HighlightPenWidth = value;
            }
        }

        /// <summary>
        /// Dirty window rectangles stored by RedrawInternal for the next timer tick; null means the
        /// whole client area.
        /// </summary>
        Rectangle[] m_sabunWindows;
        #region "再描画"
        /// <summary>
        /// Queues a draw rather than drawing: it stores the dirty rectangles, resets the progress
        /// counters and makes sure the timer is running, so several calls before the tick end up as
        /// one draw with the last list passed.
        /// </summary>
        private void RedrawInternal(IEnumerable<Rectangle> sabunWindows)
        {
            // A pending full redraw discards the list; otherwise any sequence is copied to an
            // array so later changes to the caller's list do not affect the tick.
            this.m_sabunWindows = this.m_bReqRedrawAll ? null : sabunWindows != null ? sabunWindows.ToArray() : null;
           
            this.m_returnCode = RETURNCODE.SUCCESS;
            // A count of 0 makes the next tick pass refresh = true to DrawOverlays and, in
            // double-buffer mode, recreate the back buffer.
            DrawDataset.AlreadyDrawItemCount = 0;

            this.m_redrawTimer.Interval = 50;
            // Removing the handler before adding it keeps exactly one subscription however often
            // this method runs.
            this.m_redrawTimer.Tick -= this.RedrawTimer;
            this.m_redrawTimer.Tick += this.RedrawTimer;
            this.m_redrawTimer.Start();
        }

        /// <summary>
        /// Performs the actual drawing on each tick, erasing the rubber, choosing between a real
        /// draw and a blit of the cached bitmap, and handling the result code to decide whether the
        /// timer keeps running.
        /// </summary>
        private void RedrawTimer(object sender, EventArgs e)
        {
            // While the left or middle button is held, the tick returns without stopping the
            // timer, so drawing waits until the drag or click ends and then runs on a later tick.
            if ((MouseButtons & MouseButtons.Middle) == MouseButtons.Middle ||
                (MouseButtons & MouseButtons.Left) == MouseButtons.Left)
                return;

            var rect = this.ClientRectangle;
            var scope = this.m_rectScope;
            
            var sabunWindows = this.m_sabunWindows;

            if (this.Visible == false)
                return;

            if (rect.IsEmpty == true)
                return;

            #region "ラバーの一時消去"
            // The rubber is erased with the scope read at the start of this tick, before anything
            // is drawn over it.
            if (this.m_ViewRubberStock.Count != 0)
            {
                RubberBase viewRubber = this.m_ViewRubberStock.Peek();
                DrawRubber.DrawRubberAllInternal(Handle, viewRubber, this.m_drawRubber,
                    RUBBER_DRAW_MODE.ERASE_ALL, rect, scope, this.m_bSmoothMode, 0, 0);
            }
            #endregion

            #region "ドキュメントがなければウインドウ描画を消去"
            if (this.Documents.Count == 0 || this.Documents.Sum(overlay => overlay.MapDocument.Count) == 0)
            {
                using (Graphics g = this.CreateGraphics())
                {
                    g.Clear(this.BackColor);
                }

                return;
            }
            #endregion

            // The parent's cursor becomes a wait cursor only when it is not one already, and only
            // then is it restored below.
            Cursor currentCursor = null;

            if (this.Parent != null && this.Parent.Cursor != Cursors.WaitCursor)
            {
                currentCursor = this.Parent.Cursor;
                this.Parent.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            }

            // Updated documents force a full redraw; their flags are cleared here so later ticks
            // do not repeat the full redraw for the same update.
            if (this.Documents.Any(overlay => overlay.IsUpdated))
            {
                // ドキュメントが更新された場合は画像ファイルを破棄して再取得
                this.Documents.ForEach(overlay => overlay.IsUpdated = false);
                this.m_bReqRedrawAll = true;
            }

            // Besides the explicit request, a scope that differs from the last completed draw or
            // queued redraw items also force a real draw instead of reusing the cached bitmap.
            var requestRedrawWindowClientAll = this.m_bReqRedrawAll;

            // 表示範囲が変わっていたら再描画をする
            if (scope != this.m_rectOldScope)
            {
                requestRedrawWindowClientAll = true;
            }
            // 要求された再描画アイテムがあれば再描画する
            if (this.m_reqRedrawItems.Count > 0)
            {
                requestRedrawWindowClientAll = true;
            }

            var holeCountChanged = false;
            // The cached bitmap is only valid if every window that was left out of the capture is
            // still there, still visible and still inside its recorded rectangle; the first
            // mismatch forces a redraw.
            if (this.m_captureHoles != null)
            {
                //穴アイテムが追加または削除された場合, 再描画を行う
                int holeCount = this.m_captureHolesHWND.Length;
                for (int k = 0; k < holeCount; k++)
                {
                    var hwnd = this.m_captureHolesHWND[k];
                    RECT c_rect;
                    User32.GetWindowRect(hwnd, out c_rect);
                    Rectangle rect_window = c_rect.ToRectangle();
                    rect_window = this.RectangleToClient(rect_window);
                    if (!User32.IsWindow(hwnd) || !User32.IsWindowVisible(hwnd) ||
                        !this.m_captureHoles[k].Contains(rect_window))
                    {
                        holeCountChanged = true;
                        break;
                    }
                }
            }

            var returnCode = RETURNCODE.SUCCESS;
            // With no reason to draw and a cached bitmap available, the else branch only copies
            // the bitmap back to the window.
            if (requestRedrawWindowClientAll || this.m_captureBitmap == null || holeCountChanged)
            {
                using (Graphics g = this.CreateGraphics())
                {
                    //クリッピング等により再描画する必要が発生した場合、スクロール用画像は作り直し
                    if (this.m_bReqRedrawAll || DoubleBufferMode)
                    {
                        sabunWindows = null;
                    }


                    Graphics hGraphics = g;
                    Graphics memGraphics = null;
                    if (DoubleBufferMode)
                    {
                        // The back buffer is recreated only at a fresh start or when missing; on a
                        // continued draw after BREAK_TIMER the partly drawn buffer is kept.
                        if (DrawDataset.AlreadyDrawItemCount == 0 || this.m_captureBitmap == null)
                        {
                            this.m_captureBitmap?.Dispose();
                            this.m_captureBitmap = new Bitmap(rect.Width, rect.Height, g);
                        }
                        // In double-buffer mode the bitmap is a back buffer rather than a capture,
                        // so no hole rectangles apply to it.
                        this.m_captureHolesHWND = null;
                        this.m_captureHoles = null;
                        memGraphics = hGraphics = Graphics.FromImage(this.m_captureBitmap);
                    }
                    else
                    {
                        // Without double buffering the cached capture is discarded, so it is no
                        // longer usable for drags or pans until a new one is captured.
                        this.m_captureBitmap?.Dispose();
                        this.m_captureBitmap = null;
                        this.m_captureHolesHWND = null;
                        this.m_captureHoles = null;
                    }
                    // DrawOverlays draws through the raw device context; ReleaseHdc must run
                    // before the Graphics object is used or disposed.
                    IntPtr hDC = hGraphics.GetHdc();

                    Overlay[] array = this.Documents.ToArray();
                    // Drawing starts from scratch only after RedrawInternal reset the count to 0;
                    // any other value tells DrawOverlays that this is a continuation.
                    bool refresh = (DrawDataset.AlreadyDrawItemCount==0);
                    DrawDataset.TryDrawItemCount = 0;

                    returnCode = DrawOverlay.DrawOverlays(
                        this.Handle, hDC, rect, scope, refresh, this.BackColor, sabunWindows, array, this.m_listHighlightItems);
                    hGraphics.ReleaseHdc();

                    memGraphics?.Dispose();
                    memGraphics = null;

                    hGraphics = null;

                    if (DoubleBufferMode)
                    {
                        // The finished back buffer is copied to the window in one step at offset
                        // (0,0).
                        DrawBitmap.BitmapToWindow(this, this.m_captureBitmap, 0, 0);
                    }
                }
            }
            else
            {
                DrawBitmap.BitmapToWindow(this, this.m_captureBitmap, 0, 0);
            }

            if (currentCursor != null)
            {
                this.Parent.Cursor = currentCursor;
            }

            // SUCCESS ends the cycle and records the drawn scope; BREAK_TIMER leaves the timer
            // running so a later tick continues; BREAK_PAINT stops the timer and requests a full
            // redraw for the next RedrawInternal call.
            switch (returnCode)
            {
                case RETURNCODE.SUCCESS:
                    this.m_bReqRedrawAll = false;
                    this.m_reqRedrawItems.Clear();

                    // A copy of the scope captured at the start of the tick is stored, so a scope
                    // change made during the draw is still seen as a change next time.
                    this.m_rectOldScope = new Rect2D(scope);

                    DrawDataset.TryDrawItemCount = -1;
                    DrawDataset.AlreadyDrawItemCount = -1;
                    this.m_redrawTimer.Stop();
                    break;
                case RETURNCODE.BREAK_TIMER:
                    // 続きから描画する
                    break;
                case RETURNCODE.BREAK_PAINT:
                    // もう一回描画しなおす
                    this.m_bReqRedrawAll = true;
                    this.m_redrawTimer.Stop();
                    DrawDataset.TryDrawItemCount = -1;
                    DrawDataset.AlreadyDrawItemCount = -1;
                    break;
            }

            this.m_returnCode = returnCode;
        }
        #endregion

        #region "指示位置の地物を返す"
        /// <summary>
        /// Returns the items under a window point, collected from every overlay's selectable
        /// features visible at the current scale and sorted by PickItemsComparer.
        /// </summary>
        public CF2KItem[] PickItems(int iX, int iY)
        {
            var rect = this.ClientRectangle;
            var scope = this.m_rectScope;

            double dX;
            double dY;
            ViewMath.WindowXYToWorld(rect, scope, iX, iY, out dX, out dY);

            double boxCursorSize = this.BoxCursorSize;

            var worldPoint = new XY(dX, dY);

            // 抽出範囲の矩形を計算
            Rect2D worldRect = ViewMath.GetCursorRect(worldPoint.X, worldPoint.Y, boxCursorSize, rect, scope);

            // 抽出の対象矩形を作っておく
            var worldRectPoints = new CF2KPoints(worldRect.ToXY());

            IntPtr hWnd = this.Handle;
            IntPtr hDc = User32.GetDC(hWnd);
            float dpi = GDI32.GetDeviceCaps(hDc, LOGPIXELSX);
            User32.ReleaseDC(hWnd, hDc);

            var viewScale = ViewMath.CalcViewScale(rect, scope, dpi);

            var pickItemInfos = new List<PickItemInfo>();
            foreach (var overlay in this.Documents)
            {
                var document = overlay.MapDocument;
                if (document == null || document.Count == 0)
                    continue;
                var itemStyle = overlay.DrawStyle;

                // 地形グループから
                var selectableInfos = itemStyle.GetSelectableFeatureInfos();
                var selectableNames = selectableInfos.Where(
                    info =>
                    {
                        // A limit of 0 means no bound, and each limit has a half-unit margin: with
                        // LimitMin 2500, a scale of 2500.3 is excluded while 2500.6 is included;
                        // with LimitMax 5000, 4999.6 is excluded and 4999.4 is included.
                        if (info.LimitMin != 0 && viewScale - 0.5 < info.LimitMin)
                            return false;
                        if (info.LimitMax != 0 && viewScale + 0.5 > info.LimitMax)
                            return false;
                        return true;
                    }).ToArray().Select(info => info.Name).ToArray();

                for (int i = 0; i < selectableNames.Length; i++)
                {
                    string featureName = selectableNames[i];

                    // 表示範囲内の該当属性のアイテムを抽出
                    var enumerableItems = document.SelectMany(
                            dataset => dataset.SelectItems(scope, featureName)).Where(item => item.Visible).ToArray();
                    foreach (var data in enumerableItems)
                    {
                        // 文字以外は外接矩形がカーソル矩形と交差しなければ対象外
                        if (data.ItemType != ITEMTYPE.GM_Text &&
                            (worldRect.MinX > data.MaxX || worldRect.MinY > data.MaxY ||
                             worldRect.MaxX < data.MinX || worldRect.MaxY < data.MinY))
                            continue;

                        PickItemInfo pickResultInfo = null;

                        // 交差判定
                        switch (data.ItemType)
                        {
                            case ITEMTYPE.GM_Point:
                                {
                                    // A point item is recorded with its distance from the click;
                                    // passing the bounding-box test above already places it inside
                                    // the cursor rectangle.
                                    double dDist = CF2KMath.CalcDistance(dX, dY, data.VertexPoints[0].X, data.VertexPoints[0].Y);
                                    pickResultInfo = new PickItemInfo(data, SNAPOPTION.POINT, data.VertexPoints[0], dDist, 0);
                                }
                                break;
                            case ITEMTYPE.GM_Text:
                                {
                                    // 文字列の判定
                                    var points = new CF2KPoints(ViewMath.CalcTextRectByStyle(rect, scope, (ItemText)data, itemStyle));
                                    Rect2D rectText = points.GetBounds();
                                    if (worldRect.IsIntersect(rectText) == true)
                                    {
                                        // A hit is either the click inside the text rectangle or,
                                        // failing that, the text rectangle overlapping the cursor
                                        // rectangle.
                                        bool bHitText = CF2KMath.IsXYInPolygon(worldPoint, points);
                                        if(bHitText == false)
                                        {//指示位置が文字矩形に含まれていなければカーソル矩形との交差を判定
                                            bHitText = CF2KMath.IsIntersectPolygonByPolygon(worldRectPoints, points);
                                        }

                                        if(bHitText == true)
                                        {
                                            double dArea = points.GetArea();
                                            pickResultInfo = new PickItemInfo(data,
                                                SNAPOPTION.SURFACE, worldPoint, 0, dArea);
                                        }
                                    }
                                }
                                break;
                            case ITEMTYPE.GM_Line:
                                for (int arcIndex = 0; arcIndex < data.VertexPoints.PartsCount; arcIndex++)
                                {
                                    var vertexPoints = data.VertexPoints.PartsVertexPoints(arcIndex);
                                    for (int pointIndex = 0; pointIndex < vertexPoints.Count - 1; pointIndex++)
                                    {
                                        XY from = vertexPoints[pointIndex];
                                        XY to = vertexPoints[pointIndex + 1];

                                        int nIOV;
                                        double dX2;
                                        double dY2;
                                        double dDist;
                                        // The perpendicular from the click to each segment is
                                        // computed; results other than 1 skip the segment.
                                        nIOV = CF2KMath.CalcPerpendicularXY(from.X, from.Y, to.X, to.Y, dX, dY,
                                                                            out dX2, out dY2, out dDist);
                                        if (nIOV != 1)
                                        {
                                            //垂線が線とぶつからなかった場合
                                            continue;
                                        }

                                        // The segment hits when the foot of the perpendicular lies
                                        // in the cursor rectangle; a later hitting segment
                                        // replaces an earlier one, so the distance recorded is
                                        // from the last hit.
                                        if (worldRect.MinX <= dX2 && worldRect.MinY <= dY2 &&
                                            worldRect.MaxX >= dX2 && worldRect.MaxY >= dY2)
                                        {
                                            pickResultInfo = new PickItemInfo(data, SNAPOPTION.LINE, worldPoint, dDist, 0);
                                        }
                                    }
                                }
                                break;
                            case ITEMTYPE.GM_Area:
                                {
                                    // Areas are tested with the click point only, not the cursor
                                    // rectangle, so the click must fall inside the polygon.
                                    bool bHitPoly = CF2KMath.IsXYInPolygon(worldPoint, data.VertexPoints);
                                    if (bHitPoly == true)
                                    {
                                        double dArea = data.VertexPoints.GetArea();
                                        pickResultInfo = new PickItemInfo(data, SNAPOPTION.SURFACE, worldPoint, 0, dArea);
                                    }
                                    break;
                                }
                            case ITEMTYPE.GM_Circle:
                                {
                                    double circleX = data.VertexPoints[0].X;
                                    double circleY = data.VertexPoints[0].Y;
                                    double circleRadius = data.Radius.Value;

                                    double length = CF2KMath.CalcDistance(dX, dY, circleX, circleY);
                                    // Inside means the click's distance from the centre is at most
                                    // the radius, so a click on the circle line counts; the
                                    // recorded area is pi times the radius squared.
                                    if (length <= circleRadius)
                                    {
                                        double area = circleRadius * circleRadius * Math.PI;

                                        pickResultInfo = new PickItemInfo(data, SNAPOPTION.SURFACE, worldPoint, 0, area);
                                    }
                                }
                                break;
                        }

                        if (pickResultInfo != null)
                        {
                            pickItemInfos.Add(pickResultInfo);
                        }
                    }
                }
              
            }

            // 一旦ソートしてみる
            pickItemInfos.Sort(new PickItemsComparer());

            // 抽出したアイテムを返す
            return pickItemInfos.Select(info => info.Item).ToArray();
        }

        #endregion

        #region "表示制御"
        /// <summary>
        /// 縮尺を変更する
        /// </summary>
        public void Zoom(ZOOMMODE zoomMode)
        {
            // Keyboard and programmatic zooms use the window centre and the current scope as the
            // base.
            using (Graphics g = this.CreateGraphics())
            {
                this.ZoomInternal(zoomMode, false, this.ClientRectangle, this.m_rectScope);
            }
        }

        /// <summary>
        /// Computes the scope for one zoom step or for fitting all data, keeps it within the scale
        /// limits, stores it, raises ViewChangeArea and queues a full redraw; it returns early
        /// without any change when the limit is already reached or the result equals the old scope.
        /// </summary>
        private void ZoomInternal(ZOOMMODE zoomMode, bool mouseCenterMode, Rectangle rectWindow, Rect2D rectOldScope)
        {
            IntPtr hWnd = this.Handle;
            IntPtr hDc = User32.GetDC(hWnd);
            float dpi = GDI32.GetDeviceCaps(hDc, LOGPIXELSX);
            User32.ReleaseDC(hWnd, hDc);

            // The rubber is erased with the old scope before anything else, including the early
            // return for no documents.
            if (this.m_ViewRubberStock.Count != 0)
            {
                RubberBase viewRubber = this.m_ViewRubberStock.Peek();
                DrawRubber.DrawRubberAllInternal(Handle, viewRubber, this.m_drawRubber,
                    RUBBER_DRAW_MODE.ERASE_ALL, rectWindow, rectOldScope, this.m_bSmoothMode, 0, 0);
            }

            // ドキュメントが空なら表示縮小の必要はないので終了
            if (this.Documents.Count == 0)
            {
                return;
            }

            // Updated documents force a redraw, which also disables the unchanged-scope early
            // returns below.
            if (this.Documents.Any(overlay => overlay.IsUpdated))
            {
                // ドキュメントが更新された場合は画像ファイルを破棄して再取得
                this.m_bReqRedrawAll = true;
            }

            if (ZOOMMODE.All == zoomMode)
            {
                Rect2D rectAll = Rect2D.Empty;

                // Only visible overlays and non-empty datasets contribute to the union of extents.
                foreach (var overlay in this.Documents)
                {
                    if (overlay.Visible == false)
                        continue;

                    foreach (CF2KDataset dataset in overlay.MapDocument)
                    {
                        if (dataset.IsEmpty == false)
                        {
                            Rect2D rect = dataset.GetExtent();
                            if (rectAll.IsEmpty)
                                rectAll = rect;
                            else
                                rectAll += rect;
                        }
                    }
                }

                if (rectAll.IsEmpty)
                    return;

                rectAll = ViewMath.CalcViewScope(true, rectWindow, dpi,
                    this.ViewScaleMin, this.ViewScaleMax, rectAll);

                // The scale reported to listeners is computed before the 20-pixel margin is added
                // below.
                double dViewScaleNew = ViewMath.CalcViewScale(rectWindow, rectAll, dpi);

                // 全体表示時に左右や上下が際にくっついてしまうため若干の余白を掛ける
                double dMarginLengthWorld = ViewMath.WindowLengthToWorld(rectWindow, rectAll, 20);
                rectAll = rectAll.Expand(dMarginLengthWorld);

                // Unless a full redraw is pending, a fitted range within SCOPE_EPS of the current
                // one changes nothing.
                if (this.m_bReqRedrawAll == false && rectOldScope.Equals(rectAll, SCOPE_EPS) == true)
                    return;

                this.m_rectScope = rectAll;

                var changeEventArg = new ChangeAreaEventArgs(dViewScaleNew, rectAll);
                this.m_ViewChangeArea?.Invoke(this, changeEventArg);
                this.RedrawInternal(null);
            }
            else
            {
                // 範囲の中心
                double cX = (rectOldScope.MinX + rectOldScope.MaxX) / 2;
                double cY = (rectOldScope.MinY + rectOldScope.MaxY) / 2;

                double w = rectOldScope.MaxX - rectOldScope.MinX;
                double h = rectOldScope.MaxY - rectOldScope.MinY;

                // まったく同じ比率の範囲
                double oldViewScale = 1d / ViewMath.CalcViewScale(rectWindow, rectOldScope, dpi);

                // Ctrlを押しながらの場合は縮尺倍率を緩やかに変化させる
                double zoomVal = (System.Windows.Forms.Control.ModifierKeys & Keys.Control) == Keys.Control ? 1.1d : 2d;

                {
                    // oldViewScale is the reciprocal of the scale denominator, so 1:5000 gives
                    // 0.0002, and a larger value means more zoomed in.
                    double newWidth;
                    double newHeight;
                    bool zoomIn = (ZOOMMODE.Up == zoomMode);

                    // Example: a 1000x800 scope at 1:5000 (0.0002) zoomed in with factor 2 becomes
                    // 500x400, and viewScale becomes 1000/500 * 0.0002 = 0.0004, that is 1:2500.
                    newWidth = (zoomIn) ? w / zoomVal : w * zoomVal;
                    newHeight = (zoomIn) ? h / zoomVal : h * zoomVal;
                    double viewScale = w / newWidth * oldViewScale;

                    if (zoomIn)
                    {
                        // Already at or past the zoom-in limit, nothing happens; otherwise an
                        // overshoot is clamped: with ViewScaleMax 3000 the 0.0004 above is capped
                        // at about 0.000333, and the width becomes 1000 * 0.0002 / 0.000333 = 600.
                        if (oldViewScale > 1d / this.ViewScaleMax)
                            return;

                        if (viewScale > 1d / this.ViewScaleMax)
                        {
                            viewScale = 1d / this.ViewScaleMax;
                            newWidth = w * oldViewScale / viewScale;
                            newHeight = h * oldViewScale / viewScale;
                        }
                    }

                    if (ZOOMMODE.Down == zoomMode)
                    {
                        // The same rule for zooming out, with 1 / ViewScaleMin as the smallest
                        // allowed reciprocal scale.
                        if (oldViewScale < 1d / this.ViewScaleMin)
                            return;

                        if (viewScale < 1d / this.ViewScaleMin)
                        {
                            viewScale = 1d / this.ViewScaleMin;
                            newWidth = w * oldViewScale / viewScale;
                            newHeight = h * oldViewScale / viewScale;
                        }
                    }


                    // マウス中心モードの場合はマウス位置を基準に拡大縮小する
                    double baseX = cX;
                    double baseY = cY;
                    if (mouseCenterMode)
                    {
                        var mousePosition = System.Windows.Forms.Control.MousePosition;
                        var pointC = this.PointToClient(mousePosition);
                        ViewMath.WindowXYToWorld(rectWindow, rectOldScope, pointC.X, pointC.Y, out baseX, out baseY);
                    }

                    // The base point keeps its fractional position: with MinX 0, width 1000 and
                    // base X 250 the ratio is 0.25, so a new width of 500 gives X from 125 to 625
                    // and 250 stays at a quarter of the width.
                    double baseRatioX = (baseX - rectOldScope.MinX) / w;
                    double baseRatioY = (baseY - rectOldScope.MinY) / h;

                    var newRectScope = new Rect2D(
                        baseX - baseRatioX * newWidth,
                        baseY - baseRatioY * newHeight,
                        baseX + (1d - baseRatioX) * newWidth,
                        baseY + (1d - baseRatioY) * newHeight
                    );

                    // The anchored rectangle is refitted to the window and scale limits before the
                    // change test.
                    newRectScope = ViewMath.CalcViewScope(true, rectWindow, dpi,
                        this.ViewScaleMin, this.ViewScaleMax, newRectScope);

                    if (this.m_bReqRedrawAll == false && newRectScope.Equals(rectOldScope, SCOPE_EPS) == true)
                        return;

                    this.m_rectScope = newRectScope;

                    // 縮尺が変化したのでオブジェクトブラウザを更新#902
                    {
                        double viewScaleNew = ViewMath.CalcViewScale(rectWindow, newRectScope, dpi);

                        var changeEventArg = new ChangeAreaEventArgs(viewScaleNew, newRectScope);
                        this.m_ViewChangeArea?.Invoke(this, changeEventArg);
                    }

                    this.RedrawInternal(null);
                }
            }
        }

        /// <summary>
        /// Shifts the scope by a quarter of the control size, or a sixteenth with Ctrl, blits the
        /// cached picture by the same amount and queues a redraw of the exposed strips only.
        /// </summary>
        internal void Pan(PANMODE panMode)
        {
            var rect = this.ClientRectangle;

            if (this.m_ViewRubberStock.Count != 0)
            {
                RubberBase viewRubber = this.m_ViewRubberStock.Peek();
                DrawRubber.DrawRubberAllInternal(Handle, viewRubber, this.m_drawRubber,
                    RUBBER_DRAW_MODE.ERASE_ALL, rect, this.m_rectScope, this.m_bSmoothMode, 0, 0);
            }

            int iPanRatio = 4;
            // The finer step applies only when Ctrl is the sole modifier held.
            if (System.Windows.Forms.Control.ModifierKeys == Keys.Control)
                iPanRatio *= 4;

            int x = 0;
            int y = 0;
            // The step is taken from the control's outer Width and Height; for example a width of
            // 800 gives 200 pixels, or 50 with Ctrl.
            int w = this.Width / iPanRatio;
            int h = this.Height / iPanRatio;
            switch (panMode)
            {
                // x and y are the on-screen picture shift: Left moves the picture right by w, so
                // the scope moves toward smaller X; Up moves it down by h, so the scope moves
                // toward larger Y.
                case PANMODE.Left: x = w; break;
                case PANMODE.Right: x = -w; break;
                case PANMODE.Up: y = h; break;
                case PANMODE.Down: y = -h; break;
                case PANMODE.UpLeft:
                    x = w;
                    y = h;
                    break;
                case PANMODE.UpRight:
                    x = -w;
                    y = h;
                    break;
                case PANMODE.DownLeft:
                    x = w;
                    y = -h;
                    break;
                case PANMODE.DownRight:
                    x = -w;
                    y = -h;
                    break;
            }

            double worldUnitLength = ViewMath.WindowLengthToWorld(rect, this.m_rectScope, 1);
            // Example: with x = 200 and 0.5 world units per pixel, MinX and MaxX both drop by 100,
            // keeping the width and scale unchanged.
            var newRectScope = new Rect2D(
                this.m_rectScope.MinX - (x * worldUnitLength),
                this.m_rectScope.MinY + (y * worldUnitLength),
                this.m_rectScope.MaxX - (x * worldUnitLength),
                this.m_rectScope.MaxY + (y * worldUnitLength));

            // When a full redraw is already pending, the picture is not shifted because it will be
            // replaced completely.
            if (this.m_bReqRedrawAll == false)
            {
                // The window is captured only if no bitmap is cached, so in double-buffer mode the
                // back buffer is shifted instead.
                if (this.m_captureBitmap == null)
                {
                    //window全体をキャプチャする
                    this.m_captureBitmap = DrawBitmap.CaptureToBitmap(this, out m_captureHolesHWND, out m_captureHoles);
                }
                DrawBitmap.BitmapToWindow(this, this.m_captureBitmap, x, y);
            }

            using (Graphics g = this.CreateGraphics())
            {
                float dpi = g.DpiX;

                double dViewScale = ViewMath.CalcViewScale(rect, newRectScope, dpi);

                this.m_rectScope = newRectScope;

                var changeEventArg = new ChangeAreaEventArgs(dViewScale, this.m_rectScope);
                this.m_ViewChangeArea?.Invoke(this, changeEventArg);

                // The exposed strips and the shifted hole rectangles form the dirty list; a
                // pending full redraw makes RedrawInternal ignore it.
                var arrayInvalidWindow = ViewMath.CalcPanningRect(rect, x, y, PAN_OVERLAP_DRAW_EPS).ToList();
                if (this.m_captureHoles != null)
                {
                    foreach (var hole in this.m_captureHoles)
                    {
                        var holeRect = hole;
                        holeRect.Offset(x, y);
                        arrayInvalidWindow.Add(holeRect);
                    }
                }

                this.RedrawInternal(arrayInvalidWindow);
            }

            // パン操作後、マウス移動イベントも流す
            ViewCursor.PostMouseMoveEvent(this);
        }

        #endregion

    }
}
