/*
 * The main window connects the static dataset in CF2KFile to the map view and to the check log.
 * Opening a header calls CF2KFile.Load, saves the path and format to SystemSettings, and then
 * rebuilds the map overlay from the polygons and points, copying the raw attribute fields onto
 * each map item's properties. Map clicks go through a pick rubber that is restarted after every
 * pick; the first item found is highlighted and its properties are listed, with code values
 * translated through DisplayValues. A check fills a PROCINFO, runs CF2KCheck, writes the log next
 * to the header and lists the results. The check and search menu items are enabled only after a
 * dataset has loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace FormatChecker
{
  /// <summary>
  /// メイン画面：地図ビューとコマンド（開く・チェック・地番検索・表示）
  /// </summary>
  internal partial class MainForm : Form
  {
    /// <summary>
    /// 地図表示のスタイルファイル（プログラムと同じフォルダ）
    /// </summary>
    private const string StyleFileName = "FormatChecker.style";

    /// <summary>
    /// 筆属性情報（.atr）の筆レコードの項目名（ItemProperty の名前）
    /// </summary>
    internal static readonly string[] AtrFieldNames =
    {
      "大字コード", "小字コード", "大字名称", "小字名称", "地番", "筆状態", "一筆地調査年月", "地目",
      "地積", "所有者コード", "所有者名カナ", "所有者氏名", "郵便番号", "住所", "共有者情報の有無",
    };

    /// <summary>
    /// 筆界点情報（.pnt）の項目名（ItemProperty の名前）
    /// </summary>
    internal static readonly string[] PntFieldNames =
    {
      "筆界点名称", "X座標", "Y座標", "標高", "筆界点の区分", "標識区分", "材質区分", "測量年月",
      "測定方式", "数値取得方法", "図根点等の兼用", "筆界点の状態",
    };

    /// <summary>
    /// 属性値の表示：コード値は名称、座標は桁区切り（変換できない値はそのまま）
    /// </summary>
    private static readonly Dictionary<string, Func<string, string>> DisplayValues = new Dictionary<string, Func<string, string>>
    {
      { "筆状態", EnumEx.ToDisplayString<筆状態> },
      { "地目", EnumEx.ToDisplayString<地目> },
      { "共有者情報の有無", EnumEx.ToDisplayString<共有者情報の有無> },
      { "筆界点の区分", EnumEx.ToDisplayString<筆界点の区分> },
      { "標識区分", EnumEx.ToDisplayString<筆界点標識区分> },
      { "材質区分", EnumEx.ToDisplayString<筆界点材質区分> },
      { "測定方式", EnumEx.ToDisplayString<筆界点測定方式> },
      { "数値取得方法", EnumEx.ToDisplayString<数値取得方法> },
      { "筆界点の状態", EnumEx.ToDisplayString<筆界点の状態> },
      { "X座標", CF2KFileExtensions.ToDisplayString },
      { "Y座標", CF2KFileExtensions.ToDisplayString },
    };

    public MainForm()
    {
      InitializeComponent();
      // The window title comes from the assembly title and replaces the fixed text set in the
      // designer.
      Text = SystemSettings.AssemblyTitle;
    }

    /// <summary>
    /// フォームロード時：前回の位置・大きさ・状態で開く（保存値が空なら既定のまま）
    /// </summary>
    private void MainForm_Load(object sender, EventArgs e)
    {
      var size = SystemSettings.MainWindowSize;
      if (!size.IsEmpty)
      {
        Size = size;
      }
      var location = SystemSettings.MainWindowLocation;
      if (!location.IsEmpty)
      {
        // StartPosition is set to Manual so that the saved location is used rather than the
        // default placement.
        StartPosition = FormStartPosition.Manual;
        Location = location;
      }
      WindowState = SystemSettings.MainWindowState;
      // This starts the first pick. MapView_ViewRubberComplate starts a new one after each pick,
      // so picking stays active while the window is open.
      MapView.StartInputRubber(new PickRubber());
    }

    /// <summary>
    /// フォームクローズ後：位置・大きさ・状態を保存（最大化・最小化中は元の位置と大きさ）
    /// </summary>
    private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      // When the window is maximized or minimized, RestoreBounds gives its normal-state bounds, so
      // those are what get saved.
      var bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
      SystemSettings.MainWindowLocation = bounds.Location;
      SystemSettings.MainWindowSize = bounds.Size;
      SystemSettings.MainWindowState = WindowState;
    }

    private void ExitMenuItem_Click(object sender, EventArgs e)
    {
      Close();
    }

    #region ----開く----

    private void OpenMenuItem_Click(object sender, EventArgs e)
    {
      using (var dialog = new OpenFileDialog())
      {
        dialog.Filter = "ヘッダーファイル (*.hed)|*.hed";
        dialog.InitialDirectory = SystemSettings.HedFileFolder;
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
          OpenDataSet(dialog.FileName);
        }
      }
    }

    /// <summary>
    /// データセットを読み込み、設定に保存して地図に表示する（前のデータセットの属性とチェック結果の一覧は消す）。
    /// ヘッダーファイルが読めなければ何も読み込まない。
    /// </summary>
    internal void OpenDataSet(string headerFilePath)
    {
      try
      {
        // Only a header failure throws out of Load, because failures in the other files are
        // recorded in FileErrors. Exceptions of any other type are not caught here.
        CF2KFile.Load(headerFilePath);
      }
      catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is DecoderFallbackException)
      {
        MessageBox.Show(this, "ヘッダーファイルを読み込めません。" + Environment.NewLine + ex.Message,
          SystemSettings.AssemblyTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      // Settings change only after a successful load, so a failed open leaves them pointing at the
      // previous dataset.
      SystemSettings.HeaderFilePath = headerFilePath;
      SystemSettings.HedFileFolder = Path.GetDirectoryName(headerFilePath);
      SystemSettings.FormatType = CF2KFile.FormatType;
      SystemSettings.CheckStatus = CheckStatus.Loaded;
      // These lists are cleared because entries from the previous dataset would no longer match
      // what is loaded.
      AttributeList.Items.Clear();
      ResultList.Items.Clear();

      ShowDataSet();
      CheckMenuItem.Enabled = true;
      SearchChibanMenuItem.Enabled = true;
    }

    /// <summary>
    /// 読み込んだデータセットを地図に表示する：筆（面）、筆界点（点）、地番（文字）
    /// </summary>
    private void ShowDataSet()
    {
      var style = new CF2KStyle();
      // The style file is read again each time a dataset is shown.
      style.Load(Path.Combine(SystemSettings.SystemPath, StyleFileName));
      // Load always sets FileNames["hed"], so this lookup cannot miss after a successful load.
      var dataset = new CF2KDataset(CF2KFile.FileNames["hed"]);
      // Row numbers are unique within a file, so ToDictionary gets no duplicate keys.
      var atr = CF2KFile.RecordsOf("atr").ToDictionary(record => record.RowIndex, record => record.Fields);

      foreach (var polygon in CF2KFile.Polygons)
      {
        var points = new CF2KPoints();
        foreach (var point in polygon.Points)
        {
          XY xy;
          if (TryGetMapXY(point.X座標, point.Y座標, out xy))
          {
            points.Add(xy);
          }
        }
        // A polygon with fewer than three vertices that have numeric coordinates is not drawn at
        // all, and neither is its lot-number label.
        if (points.Count < 3)
        {
          continue;
        }
        var area = new ItemArea(dataset.NewItemID(), "筆", null, null, points);
        // This finds the atr parcel that is == to the polygon's parcel. If one is found, all 15
        // raw fields are copied; otherwise only the three key fields from the polygon file are
        // set.
        var chiban = CF2KFile.Chibans.FirstOrDefault(c => c == polygon.Chiban);
        if (chiban != null)
        {
          // The row is always present, because chiban.RowIndex came from an atr record. That
          // record has exactly 15 fields, since LoadChibans only builds parcels from 15-field
          // records, so index i stays in range.
          var fields = atr[chiban.RowIndex];
          for (int i = 0; i < AtrFieldNames.Length; i++)
          {
            area.Property[AtrFieldNames[i]] = fields[i];
          }
        }
        else
        {
          area.Property["大字コード"] = polygon.Chiban.大字コード;
          area.Property["小字コード"] = polygon.Chiban.小字コード;
          area.Property["地番"] = polygon.Chiban.地番;
        }
        dataset.CreateItem(area);
        // The label is placed at the center of the usable vertices.
        dataset.CreateItem(new ItemText(dataset.NewItemID(), "地番", null, null, null, null, TEXTBASE.中央,
          null, null, polygon.Chiban.地番, points.GetCenter()));
      }

      // Each point with numeric coordinates becomes its own pickable item, whether or not a
      // polygon uses it.
      foreach (var point in CF2KFile.Points)
      {
        XY xy;
        if (!TryGetMapXY(point.X座標, point.Y座標, out xy))
        {
          continue;
        }
        var item = new ItemPoint(dataset.NewItemID(), "筆界点", null, null, null, null, null, xy);
        // The order here must stay in step with PntFieldNames, because values are assigned by
        // position.
        var values = new[] { point.筆界点名称, point.X座標, point.Y座標, point.標高, point.筆界点の区分, point.標識区分,
          point.材質区分, point.測量年月, point.測定方式, point.数値取得方法, point.図根点等の兼用, point.筆界点の状態 };
        for (int i = 0; i < PntFieldNames.Length; i++)
        {
          item.Property[PntFieldNames[i]] = values[i];
        }
        dataset.CreateItem(item);
      }

      var overlay = new Overlay { Name = dataset.Name, DrawStyle = style };
      overlay.MapDocument.Add(dataset);
      // Highlights are cleared before the documents are replaced, so none of them can refer to
      // items from the old overlay.
      MapView.ClearHighlightItems();
      MapView.Documents.Clear();
      MapView.Documents.Add(overlay);
      MapView.Zoom(ZOOMMODE.All);
      // These counts are of drawn items, so they can be smaller than the numbers of records
      // loaded.
      StatusLabel.Text = string.Format("{0}：筆 {1} 件、筆界点 {2} 件を表示", dataset.Name,
        dataset.SelectItems("筆").Length, dataset.SelectItems("筆界点").Length);
    }

    #endregion

    /// <summary>
    /// 座標文字列を地図の座標にする：地図の x は Y座標（東）、y は X座標（北）。数値でなければ false。
    /// </summary>
    private static bool TryGetMapXY(string X座標, string Y座標, out XY xy)
    {
      double x, y;
      // The non-short-circuit & makes both TryParse calls run, so both outputs are assigned. For
      // example, X座標 "-1234.5" and Y座標 "6789.0" give an xy of (6789.0, -1234.5).
      bool parsed = double.TryParse(Y座標, out x) & double.TryParse(X座標, out y);
      xy = new XY(x, y);
      return parsed;
    }

    #region ----地番検索----

    private void SearchChibanMenuItem_Click(object sender, EventArgs e)
    {
      using (var form = new SearchChibanForm(CF2KFile.Lvils, CF2KFile.Svils))
      {
        form.Owner = this;
        if (form.ShowDialog(this) == DialogResult.OK)
        {
          ShowChiban(form.SelectedChiban);
        }
      }
    }

    /// <summary>
    /// 筆の図形を強調表示し、その範囲を表示する（図形の無い筆では何もしない）
    /// </summary>
    internal void ShowChiban(CF2KChibanBase chiban)
    {
      // This compares all three properties by exact string equality across every 筆 item in every
      // dataset. Several polygons can match one parcel, and all of them are highlighted and
      // covered by the extent.
      var areas = MapView.GetDatasetAll().SelectMany(dataset => dataset.SelectItems("筆")).Where(item =>
        item.Property["大字コード"] == chiban.大字コード &&
        item.Property["小字コード"] == chiban.小字コード &&
        item.Property["地番"] == chiban.地番).ToArray();
      // With no match, the current highlight and scope are left unchanged.
      if (areas.Length == 0)
      {
        return;
      }
      MapView.ClearHighlightItems();
      MapView.SetHighlightItems(areas);
      MapView.SetScope(areas.GetExtent());
      MapView.Redraw();
    }

    #endregion

    #region ----表示----

    private void ZoomUpMenuItem_Click(object sender, EventArgs e)
    {
      MapView.Zoom(ZOOMMODE.Up);
    }

    private void ZoomDownMenuItem_Click(object sender, EventArgs e)
    {
      MapView.Zoom(ZOOMMODE.Down);
    }

    private void ZoomAllMenuItem_Click(object sender, EventArgs e)
    {
      MapView.Zoom(ZOOMMODE.All);
    }

    private void MapView_ViewChangeArea(object sender, ChangeAreaEventArgs e)
    {
      // An undefined scale shows nothing. Otherwise the scale is rounded with thousands
      // separators, so 2500.4 shows as "縮尺 1/2,500".
      ScaleLabel.Text = double.IsNaN(e.ViewScale) ? "" : "縮尺 1/" + e.ViewScale.ToString("N0");
    }

    /// <summary>
    /// ピック中の左クリックを受け付ける
    /// </summary>
    private EVENTRESULT MapView_ViewRubberMouseDown(object sender, RUBBERTYPE eRubberType, ViewMouseEventArgs e)
    {
      // Every mouse-down is accepted, so any click completes the pick.
      return EVENTRESULT.ACCEPT;
    }

    /// <summary>
    /// クリックした位置の最初の図形を強調表示して属性を一覧にする（何もなければ一覧と強調表示を消す）。
    /// 次のクリックのためにピックを始め直す。
    /// </summary>
    private void MapView_ViewRubberComplate(object sender, RUBBERTYPE eRubberType)
    {
      // If there is no input point, nothing is picked and the current highlight stays, but the
      // pick is still restarted below.
      var points = MapView.GetInputPoint();
      if (points.Count > 0)
      {
        // PickItems works in window pixels, so the world point is converted back using the current
        // client area and scope.
        POINT point = ViewMath.WorldXYToWindow(MapView.ClientRectangle, MapView.Scope, points[0]);
        ShowAttributes(MapView.PickItems(point.X, point.Y).FirstOrDefault());
      }
      MapView.StartInputRubber(new PickRubber());
    }

    private void ShowAttributes(CF2KItem item)
    {
      MapView.ClearHighlightItems();
      AttributeList.Items.Clear();
      if (item != null)
      {
        MapView.SetHighlightItem(item);
        var names = item.Property.GetPropertyNames();
        // Names and values are paired by index.
        var values = item.Property.GetValues().ToArray();
        for (int i = 0; i < names.Length; i++)
        {
          Func<string, string> display;
          // When a converter returns an empty string, the raw value is shown instead.
          string value = DisplayValues.TryGetValue(names[i], out display) ? display(values[i]) : values[i];
          AttributeList.Items.Add(new ListViewItem(new[] { names[i], value.Length > 0 ? value : values[i] }));
        }
        InfoTabs.SelectedTab = AttributeTab;
      }
      MapView.Redraw();
    }

    #endregion

    #region ----チェック----

    private void CheckMenuItem_Click(object sender, EventArgs e)
    {
      RunCheck();
    }

    /// <summary>
    /// 開いているデータセットをチェックし、ヘッダーファイルの横にログ（.log）を書き、結果を一覧にする。
    /// エラーがなければ処理状態は Checked、あれば ErrorOccurred。
    /// </summary>
    internal void RunCheck()
    {
      var procInfo = new PROCINFO
      {
        m_strBasePath = Path.GetDirectoryName(CF2KFile.HeaderFilePath),
        m_strHeadFileName = Path.GetFileName(CF2KFile.HeaderFilePath),
        m_bLogFileClearFlag = true,
      };
      // Reflection sets every public field of CHECKFLAG to true on m_objCheckFlag, which turns on
      // every check.
      foreach (var flag in typeof(CHECKFLAG).GetFields())
      {
        flag.SetValue(procInfo.m_objCheckFlag, true);
      }
      // 無いファイルもログにファイル名を書けるように、必須の種類は登録しておく
      foreach (var ext in CF2KFile.FileNames.Keys.Union(CF2KCheck.RequiredExtensions))
      {
        // Each extension gets a file name built from the header's base name and its record count,
        // which is 0 for a missing or unreadable file.
        procInfo.m_objExecInfoDic[ext] = new EXECINFO
        {
          m_strFileName = Path.ChangeExtension(procInfo.m_strHeadFileName, ext),
          m_iDataCnt = CF2KFile.RecordsOf(ext).Count,
        };
      }

      // The order matters: the log is set up before the check runs and written out after it, and
      // the result and log entries are read back only once the log has been written.
      LogInfo.LogInit(procInfo);
      CF2KCheck.Run();
      LogInfo.LogFileOut(procInfo);

      INSP_RESULT_INFO result;
      LogInfo.GetInspResultInfo(procInfo, out result);
      ResultList.Items.Clear();
      string fileName, itemName, errMess;
      int lineNo;
      // Log entries are read one at a time until GetLogData returns false.
      while (LogInfo.GetLogData(procInfo, out fileName, out lineNo, out itemName, out errMess))
      {
        ResultList.Items.Add(new ListViewItem(new[] { fileName, lineNo.ToString(), itemName, errMess }));
      }
      InfoTabs.SelectedTab = ResultTab;
      StatusLabel.Text = string.Format("チェック結果：エラー {0} 件、注意 {1} 件（{2}）", result.m_iErrCnt,
        result.m_objWarningCntList.Sum(), Path.ChangeExtension(procInfo.m_strHeadFileName, "log"));

      // Only errors decide the status; warnings alone still give Checked.
      SystemSettings.CheckStatus = result.m_iErrCnt == 0 ? CheckStatus.Checked : CheckStatus.ErrorOccurred;
    }

    #endregion
  }
}
