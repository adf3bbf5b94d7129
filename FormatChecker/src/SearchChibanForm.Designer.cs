namespace FormatChecker
{
  internal partial class SearchChibanForm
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
      System.Windows.Forms.DataGridViewCellStyle headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchChibanForm));
      this.ButtonCancel = new System.Windows.Forms.Button();
      this.ButtonSearch = new System.Windows.Forms.Button();
      this.ButtonOK = new System.Windows.Forms.Button();
      this.LvilCombo = new System.Windows.Forms.ComboBox();
      this.SvilCombo = new System.Windows.Forms.ComboBox();
      this.ChibanText = new System.Windows.Forms.TextBox();
      this.ResultGrid = new System.Windows.Forms.DataGridView();
      this.C_LVILCODE = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.C_SVILCODE = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.C_LVILNAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.C_SVILNAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.C_CHIBAN = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.C_FUDEJYOTAI = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.N_MAPNOCOUNT = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.N_ROWINDEX = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.LvilLabel = new System.Windows.Forms.Label();
      this.SvilLabel = new System.Windows.Forms.Label();
      this.ChibanLabel = new System.Windows.Forms.Label();
      this.ResultLabel = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.ResultGrid)).BeginInit();
      this.SuspendLayout();
      // 
      // ButtonCancel
      // 
      this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.ButtonCancel.Location = new System.Drawing.Point(288, 328);
      this.ButtonCancel.Name = "ButtonCancel";
      this.ButtonCancel.Size = new System.Drawing.Size(122, 32);
      this.ButtonCancel.TabIndex = 10;
      this.ButtonCancel.Text = "キャンセル";
      this.ButtonCancel.UseVisualStyleBackColor = true;
      // 
      // ButtonSearch
      // 
      this.ButtonSearch.Location = new System.Drawing.Point(336, 60);
      this.ButtonSearch.Name = "ButtonSearch";
      this.ButtonSearch.Size = new System.Drawing.Size(122, 32);
      this.ButtonSearch.TabIndex = 6;
      this.ButtonSearch.Text = "検索";
      this.ButtonSearch.UseVisualStyleBackColor = true;
      this.ButtonSearch.Click += new System.EventHandler(this.ButtonSearch_Click);
      // 
      // ButtonOK
      // 
      this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.ButtonOK.Location = new System.Drawing.Point(144, 328);
      this.ButtonOK.Name = "ButtonOK";
      this.ButtonOK.Size = new System.Drawing.Size(122, 32);
      this.ButtonOK.TabIndex = 9;
      this.ButtonOK.Text = "OK";
      this.ButtonOK.UseVisualStyleBackColor = true;
      this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
      // 
      // LvilCombo
      // 
      this.LvilCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.LvilCombo.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.LvilCombo.FormattingEnabled = true;
      this.LvilCombo.Location = new System.Drawing.Point(64, 16);
      this.LvilCombo.Name = "LvilCombo";
      this.LvilCombo.Size = new System.Drawing.Size(256, 20);
      this.LvilCombo.TabIndex = 1;
      this.LvilCombo.SelectedIndexChanged += new System.EventHandler(this.LvilCombo_SelectedIndexChanged);
      // 
      // SvilCombo
      // 
      this.SvilCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.SvilCombo.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.SvilCombo.FormattingEnabled = true;
      this.SvilCombo.Location = new System.Drawing.Point(64, 40);
      this.SvilCombo.Name = "SvilCombo";
      this.SvilCombo.Size = new System.Drawing.Size(256, 20);
      this.SvilCombo.TabIndex = 3;
      this.SvilCombo.SelectedIndexChanged += new System.EventHandler(this.SvilCombo_SelectedIndexChanged);
      // 
      // ChibanText
      // 
      this.ChibanText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.ChibanText.Location = new System.Drawing.Point(64, 64);
      this.ChibanText.Name = "ChibanText";
      this.ChibanText.Size = new System.Drawing.Size(176, 25);
      this.ChibanText.TabIndex = 5;
      this.ChibanText.TextChanged += new System.EventHandler(this.ChibanText_TextChanged);
      // 
      // ResultGrid
      // 
      this.ResultGrid.AllowUserToAddRows = false;
      this.ResultGrid.AllowUserToDeleteRows = false;
      this.ResultGrid.AllowUserToResizeRows = false;
      this.ResultGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      headerStyle.BackColor = System.Drawing.SystemColors.Control;
      headerStyle.Font = new System.Drawing.Font("Yu Gothic UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
      headerStyle.SelectionBackColor = System.Drawing.SystemColors.Control;
      headerStyle.SelectionForeColor = System.Drawing.SystemColors.WindowText;
      headerStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.ResultGrid.ColumnHeadersDefaultCellStyle = headerStyle;
      this.ResultGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.ResultGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.C_LVILCODE,
            this.C_SVILCODE,
            this.C_LVILNAME,
            this.C_SVILNAME,
            this.C_CHIBAN,
            this.C_FUDEJYOTAI,
            this.N_MAPNOCOUNT,
            this.N_ROWINDEX});
      this.ResultGrid.EnableHeadersVisualStyles = false;
      this.ResultGrid.Location = new System.Drawing.Point(64, 104);
      this.ResultGrid.MultiSelect = false;
      this.ResultGrid.Name = "ResultGrid";
      this.ResultGrid.ReadOnly = true;
      this.ResultGrid.RowHeadersVisible = false;
      this.ResultGrid.RowTemplate.Height = 21;
      this.ResultGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.ResultGrid.Size = new System.Drawing.Size(479, 210);
      this.ResultGrid.TabIndex = 8;
      this.ResultGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ResultGrid_KeyDown);
      this.ResultGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ResultGrid_MouseDoubleClick);
      // 
      // C_LVILCODE
      // 
      this.C_LVILCODE.HeaderText = "大字コード";
      this.C_LVILCODE.Name = "C_LVILCODE";
      this.C_LVILCODE.ReadOnly = true;
      this.C_LVILCODE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.C_LVILCODE.Visible = false;
      // 
      // C_SVILCODE
      // 
      this.C_SVILCODE.HeaderText = "小字コード";
      this.C_SVILCODE.Name = "C_SVILCODE";
      this.C_SVILCODE.ReadOnly = true;
      this.C_SVILCODE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.C_SVILCODE.Visible = false;
      // 
      // C_LVILNAME
      // 
      this.C_LVILNAME.HeaderText = "大字";
      this.C_LVILNAME.Name = "C_LVILNAME";
      this.C_LVILNAME.ReadOnly = true;
      this.C_LVILNAME.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.C_LVILNAME.Width = 110;
      // 
      // C_SVILNAME
      // 
      this.C_SVILNAME.HeaderText = "小字";
      this.C_SVILNAME.Name = "C_SVILNAME";
      this.C_SVILNAME.ReadOnly = true;
      this.C_SVILNAME.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.C_SVILNAME.Width = 110;
      // 
      // C_CHIBAN
      // 
      this.C_CHIBAN.HeaderText = "地番";
      this.C_CHIBAN.Name = "C_CHIBAN";
      this.C_CHIBAN.ReadOnly = true;
      this.C_CHIBAN.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.C_CHIBAN.Width = 110;
      // 
      // C_FUDEJYOTAI
      // 
      this.C_FUDEJYOTAI.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.C_FUDEJYOTAI.HeaderText = "状態";
      this.C_FUDEJYOTAI.Name = "C_FUDEJYOTAI";
      this.C_FUDEJYOTAI.ReadOnly = true;
      this.C_FUDEJYOTAI.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // N_MAPNOCOUNT
      // 
      this.N_MAPNOCOUNT.HeaderText = "地図番号数";
      this.N_MAPNOCOUNT.Name = "N_MAPNOCOUNT";
      this.N_MAPNOCOUNT.ReadOnly = true;
      this.N_MAPNOCOUNT.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.N_MAPNOCOUNT.Visible = false;
      // 
      // N_ROWINDEX
      // 
      this.N_ROWINDEX.HeaderText = "インデックス";
      this.N_ROWINDEX.Name = "N_ROWINDEX";
      this.N_ROWINDEX.ReadOnly = true;
      this.N_ROWINDEX.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.N_ROWINDEX.Visible = false;
      // 
      // LvilLabel
      // 
      this.LvilLabel.AutoSize = true;
      this.LvilLabel.Location = new System.Drawing.Point(8, 18);
      this.LvilLabel.Name = "LvilLabel";
      this.LvilLabel.Size = new System.Drawing.Size(47, 17);
      this.LvilLabel.TabIndex = 0;
      this.LvilLabel.Text = "大\u3000字";
      // 
      // SvilLabel
      // 
      this.SvilLabel.AutoSize = true;
      this.SvilLabel.Location = new System.Drawing.Point(8, 42);
      this.SvilLabel.Name = "SvilLabel";
      this.SvilLabel.Size = new System.Drawing.Size(47, 17);
      this.SvilLabel.TabIndex = 2;
      this.SvilLabel.Text = "小\u3000字";
      // 
      // ChibanLabel
      // 
      this.ChibanLabel.AutoSize = true;
      this.ChibanLabel.Location = new System.Drawing.Point(8, 68);
      this.ChibanLabel.Name = "ChibanLabel";
      this.ChibanLabel.Size = new System.Drawing.Size(47, 17);
      this.ChibanLabel.TabIndex = 4;
      this.ChibanLabel.Text = "地\u3000番";
      // 
      // ResultLabel
      // 
      this.ResultLabel.AutoSize = true;
      this.ResultLabel.Location = new System.Drawing.Point(8, 108);
      this.ResultLabel.Name = "ResultLabel";
      this.ResultLabel.Size = new System.Drawing.Size(47, 17);
      this.ResultLabel.TabIndex = 7;
      this.ResultLabel.Text = "候\u3000補";
      // 
      // SearchChibanForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.ButtonCancel;
      this.ClientSize = new System.Drawing.Size(554, 369);
      this.Controls.Add(this.ChibanText);
      this.Controls.Add(this.SvilCombo);
      this.Controls.Add(this.LvilCombo);
      this.Controls.Add(this.ResultGrid);
      this.Controls.Add(this.ResultLabel);
      this.Controls.Add(this.ChibanLabel);
      this.Controls.Add(this.SvilLabel);
      this.Controls.Add(this.LvilLabel);
      this.Controls.Add(this.ButtonOK);
      this.Controls.Add(this.ButtonCancel);
      this.Controls.Add(this.ButtonSearch);
      this.Font = new System.Drawing.Font("Yu Gothic UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SearchChibanForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "地番検索";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SearchChibanForm_FormClosed);
      this.Load += new System.EventHandler(this.SearchChibanForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.ResultGrid)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Button ButtonCancel;
    private System.Windows.Forms.Button ButtonSearch;
    private System.Windows.Forms.Button ButtonOK;
    private System.Windows.Forms.ComboBox LvilCombo;
    private System.Windows.Forms.ComboBox SvilCombo;
    private System.Windows.Forms.TextBox ChibanText;
    private System.Windows.Forms.DataGridView ResultGrid;
    private System.Windows.Forms.Label LvilLabel;
    private System.Windows.Forms.Label SvilLabel;
    private System.Windows.Forms.Label ChibanLabel;
    private System.Windows.Forms.Label ResultLabel;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_LVILCODE;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_SVILCODE;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_LVILNAME;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_SVILNAME;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_CHIBAN;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_FUDEJYOTAI;
    private System.Windows.Forms.DataGridViewTextBoxColumn N_MAPNOCOUNT;
    private System.Windows.Forms.DataGridViewTextBoxColumn N_ROWINDEX;
  }
}
