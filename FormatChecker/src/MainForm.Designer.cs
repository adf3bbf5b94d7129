namespace FormatChecker
{
  partial class MainForm
  {
    /// <summary>
    /// 必要なデザイナー変数です。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナーで生成されたコード

    /// <summary>
    /// デザイナー サポートに必要なメソッドです。
    /// </summary>
    private void InitializeComponent()
    {
      this.MainMenu = new System.Windows.Forms.MenuStrip();
      this.FileMenu = new System.Windows.Forms.ToolStripMenuItem();
      this.OpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.CheckMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.FileSeparator = new System.Windows.Forms.ToolStripSeparator();
      this.ExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.SearchMenu = new System.Windows.Forms.ToolStripMenuItem();
      this.SearchChibanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ViewMenu = new System.Windows.Forms.ToolStripMenuItem();
      this.ZoomUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ZoomDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ZoomAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.MainSplit = new System.Windows.Forms.SplitContainer();
      this.MapView = new FormatChecker.CF2KMapView();
      this.InfoTabs = new System.Windows.Forms.TabControl();
      this.AttributeTab = new System.Windows.Forms.TabPage();
      this.AttributeList = new System.Windows.Forms.ListView();
      this.C_NAME = new System.Windows.Forms.ColumnHeader();
      this.C_VALUE = new System.Windows.Forms.ColumnHeader();
      this.ResultTab = new System.Windows.Forms.TabPage();
      this.ResultList = new System.Windows.Forms.ListView();
      this.C_FILE = new System.Windows.Forms.ColumnHeader();
      this.C_LINE = new System.Windows.Forms.ColumnHeader();
      this.C_ITEM = new System.Windows.Forms.ColumnHeader();
      this.C_MESSAGE = new System.Windows.Forms.ColumnHeader();
      this.MainStatus = new System.Windows.Forms.StatusStrip();
      this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
      this.ScaleLabel = new System.Windows.Forms.ToolStripStatusLabel();
      this.MainMenu.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.MainSplit)).BeginInit();
      this.MainSplit.Panel1.SuspendLayout();
      this.MainSplit.Panel2.SuspendLayout();
      this.MainSplit.SuspendLayout();
      this.InfoTabs.SuspendLayout();
      this.AttributeTab.SuspendLayout();
      this.ResultTab.SuspendLayout();
      this.MainStatus.SuspendLayout();
      this.SuspendLayout();
      // 
      // MainMenu
      // 
      this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileMenu,
            this.SearchMenu,
            this.ViewMenu});
      this.MainMenu.Name = "MainMenu";
      this.MainMenu.TabIndex = 0;
      // 
      // FileMenu
      // 
      this.FileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenMenuItem,
            this.CheckMenuItem,
            this.FileSeparator,
            this.ExitMenuItem});
      this.FileMenu.Name = "FileMenu";
      this.FileMenu.Text = "ファイル(&F)";
      // 
      // OpenMenuItem
      // 
      this.OpenMenuItem.Name = "OpenMenuItem";
      this.OpenMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
      this.OpenMenuItem.Text = "開く(&O)...";
      this.OpenMenuItem.Click += new System.EventHandler(this.OpenMenuItem_Click);
      // 
      // CheckMenuItem
      // 
      this.CheckMenuItem.Name = "CheckMenuItem";
      this.CheckMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
      this.CheckMenuItem.Text = "チェック(&C)";
      this.CheckMenuItem.Enabled = false;
      this.CheckMenuItem.Click += new System.EventHandler(this.CheckMenuItem_Click);
      // 
      // ExitMenuItem
      // 
      this.ExitMenuItem.Name = "ExitMenuItem";
      this.ExitMenuItem.Text = "終了(&X)";
      this.ExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
      // 
      // SearchMenu
      // 
      this.SearchMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SearchChibanMenuItem});
      this.SearchMenu.Name = "SearchMenu";
      this.SearchMenu.Text = "検索(&S)";
      // 
      // SearchChibanMenuItem
      // 
      this.SearchChibanMenuItem.Name = "SearchChibanMenuItem";
      this.SearchChibanMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
      this.SearchChibanMenuItem.Text = "地番検索(&C)...";
      this.SearchChibanMenuItem.Enabled = false;
      this.SearchChibanMenuItem.Click += new System.EventHandler(this.SearchChibanMenuItem_Click);
      // 
      // ViewMenu
      // 
      this.ViewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ZoomUpMenuItem,
            this.ZoomDownMenuItem,
            this.ZoomAllMenuItem});
      this.ViewMenu.Name = "ViewMenu";
      this.ViewMenu.Text = "表示(&V)";
      // 
      // ZoomUpMenuItem
      // 
      this.ZoomUpMenuItem.Name = "ZoomUpMenuItem";
      this.ZoomUpMenuItem.Text = "拡大(&I)";
      this.ZoomUpMenuItem.Click += new System.EventHandler(this.ZoomUpMenuItem_Click);
      // 
      // ZoomDownMenuItem
      // 
      this.ZoomDownMenuItem.Name = "ZoomDownMenuItem";
      this.ZoomDownMenuItem.Text = "縮小(&O)";
      this.ZoomDownMenuItem.Click += new System.EventHandler(this.ZoomDownMenuItem_Click);
      // 
      // ZoomAllMenuItem
      // 
      this.ZoomAllMenuItem.Name = "ZoomAllMenuItem";
      this.ZoomAllMenuItem.Text = "全体表示(&A)";
      this.ZoomAllMenuItem.Click += new System.EventHandler(this.ZoomAllMenuItem_Click);
      // 
      // MainSplit
      // 
      this.MainSplit.Dock = System.Windows.Forms.DockStyle.Fill;
      this.MainSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
      this.MainSplit.Name = "MainSplit";
      this.MainSplit.Panel1.Controls.Add(this.MapView);
      this.MainSplit.Panel2.Controls.Add(this.InfoTabs);
      this.MainSplit.Size = new System.Drawing.Size(984, 615);
      this.MainSplit.SplitterDistance = 640;
      this.MainSplit.TabIndex = 1;
      // 
      // MapView
      // 
      this.MapView.BackColor = System.Drawing.Color.White;
      this.MapView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.MapView.Name = "MapView";
      this.MapView.TabIndex = 0;
      this.MapView.ViewChangeArea += new FormatChecker.CF2KMapView.EventViewChangeArea(this.MapView_ViewChangeArea);
      this.MapView.ViewRubberMouseDown += new FormatChecker.CF2KMapView.EventViewRubberMouseDown(this.MapView_ViewRubberMouseDown);
      this.MapView.ViewRubberComplate += new FormatChecker.CF2KMapView.EventViewRubberComplate(this.MapView_ViewRubberComplate);
      // 
      // InfoTabs
      // 
      this.InfoTabs.Controls.Add(this.AttributeTab);
      this.InfoTabs.Controls.Add(this.ResultTab);
      this.InfoTabs.Dock = System.Windows.Forms.DockStyle.Fill;
      this.InfoTabs.Name = "InfoTabs";
      this.InfoTabs.SelectedIndex = 0;
      this.InfoTabs.TabIndex = 0;
      // 
      // AttributeTab
      // 
      this.AttributeTab.Controls.Add(this.AttributeList);
      this.AttributeTab.Name = "AttributeTab";
      this.AttributeTab.Text = "属性";
      this.AttributeTab.UseVisualStyleBackColor = true;
      // 
      // AttributeList
      // 
      this.AttributeList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.C_NAME,
            this.C_VALUE});
      this.AttributeList.Dock = System.Windows.Forms.DockStyle.Fill;
      this.AttributeList.FullRowSelect = true;
      this.AttributeList.Name = "AttributeList";
      this.AttributeList.TabIndex = 0;
      this.AttributeList.UseCompatibleStateImageBehavior = false;
      this.AttributeList.View = System.Windows.Forms.View.Details;
      // 
      // C_NAME
      // 
      this.C_NAME.Text = "項目";
      this.C_NAME.Width = 120;
      // 
      // C_VALUE
      // 
      this.C_VALUE.Text = "値";
      this.C_VALUE.Width = 190;
      // 
      // ResultTab
      // 
      this.ResultTab.Controls.Add(this.ResultList);
      this.ResultTab.Name = "ResultTab";
      this.ResultTab.Text = "チェック結果";
      this.ResultTab.UseVisualStyleBackColor = true;
      // 
      // ResultList
      // 
      this.ResultList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.C_FILE,
            this.C_LINE,
            this.C_ITEM,
            this.C_MESSAGE});
      this.ResultList.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ResultList.FullRowSelect = true;
      this.ResultList.Name = "ResultList";
      this.ResultList.TabIndex = 0;
      this.ResultList.UseCompatibleStateImageBehavior = false;
      this.ResultList.View = System.Windows.Forms.View.Details;
      // 
      // C_FILE
      // 
      this.C_FILE.Text = "ファイル";
      this.C_FILE.Width = 80;
      // 
      // C_LINE
      // 
      this.C_LINE.Text = "行";
      this.C_LINE.Width = 40;
      // 
      // C_ITEM
      // 
      this.C_ITEM.Text = "項目";
      this.C_ITEM.Width = 80;
      // 
      // C_MESSAGE
      // 
      this.C_MESSAGE.Text = "メッセージ";
      this.C_MESSAGE.Width = 300;
      // 
      // MainStatus
      // 
      this.MainStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel,
            this.ScaleLabel});
      this.MainStatus.Name = "MainStatus";
      this.MainStatus.TabIndex = 2;
      // 
      // StatusLabel
      // 
      this.StatusLabel.Name = "StatusLabel";
      this.StatusLabel.Spring = true;
      this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ScaleLabel
      // 
      this.ScaleLabel.Name = "ScaleLabel";
      // 
      // MainForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(984, 661);
      this.Controls.Add(this.MainSplit);
      this.Controls.Add(this.MainStatus);
      this.Controls.Add(this.MainMenu);
      this.MainMenuStrip = this.MainMenu;
      this.Name = "MainForm";
      this.Text = "FormatChecker";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
      this.Load += new System.EventHandler(this.MainForm_Load);
      this.MainMenu.ResumeLayout(false);
      this.MainMenu.PerformLayout();
      this.MainSplit.Panel1.ResumeLayout(false);
      this.MainSplit.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.MainSplit)).EndInit();
      this.MainSplit.ResumeLayout(false);
      this.InfoTabs.ResumeLayout(false);
      this.AttributeTab.ResumeLayout(false);
      this.ResultTab.ResumeLayout(false);
      this.MainStatus.ResumeLayout(false);
      this.MainStatus.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.MenuStrip MainMenu;
    private System.Windows.Forms.ToolStripMenuItem FileMenu;
    private System.Windows.Forms.ToolStripMenuItem OpenMenuItem;
    private System.Windows.Forms.ToolStripMenuItem CheckMenuItem;
    private System.Windows.Forms.ToolStripSeparator FileSeparator;
    private System.Windows.Forms.ToolStripMenuItem ExitMenuItem;
    private System.Windows.Forms.ToolStripMenuItem SearchMenu;
    private System.Windows.Forms.ToolStripMenuItem SearchChibanMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ViewMenu;
    private System.Windows.Forms.ToolStripMenuItem ZoomUpMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ZoomDownMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ZoomAllMenuItem;
    private System.Windows.Forms.SplitContainer MainSplit;
    private CF2KMapView MapView;
    private System.Windows.Forms.TabControl InfoTabs;
    private System.Windows.Forms.TabPage AttributeTab;
    private System.Windows.Forms.ListView AttributeList;
    private System.Windows.Forms.ColumnHeader C_NAME;
    private System.Windows.Forms.ColumnHeader C_VALUE;
    private System.Windows.Forms.TabPage ResultTab;
    private System.Windows.Forms.ListView ResultList;
    private System.Windows.Forms.ColumnHeader C_FILE;
    private System.Windows.Forms.ColumnHeader C_LINE;
    private System.Windows.Forms.ColumnHeader C_ITEM;
    private System.Windows.Forms.ColumnHeader C_MESSAGE;
    private System.Windows.Forms.StatusStrip MainStatus;
    private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
    private System.Windows.Forms.ToolStripStatusLabel ScaleLabel;
  }
}
