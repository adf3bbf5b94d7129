/*
 * Implements the parcel (地番) search dialog. The caller passes in the 大字 and 小字 lists, which are
 * held in each combo's Tag and turned into combo items. Every change to a combo or to the 地番 text
 * box calls Search, which refills ResultGrid from CF2KFile. Pressing OK, pressing Enter in the
 * grid or double-clicking a row builds SelectedChiban from the selected row and closes the dialog
 * with OK. The window position is saved when the dialog closes and restored the next time it
 * loads.
 */
using CF2KMapView;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FormatChecker
{
  /// <summary>
  /// 地番検索ダイアログ
  /// </summary>
  internal partial class SearchChibanForm : Form
  {
    /// <summary>
    /// ダイアログで選択された地番
    /// </summary>
    public CF2KChiban SelectedChiban { get; private set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="lvilList">大字絞込みリスト</param>
    /// <param name="svilList">小字絞込みリスト</param>
    public SearchChibanForm(IEnumerable<CF2KLvil> lvilList, IEnumerable<CF2KSvil> svilList)
    {
      InitializeComponent();
      // Tag must be set before each Create*Combo call, because those methods read their source
      // list from Tag and return without doing anything if Tag is null.
      LvilCombo.Tag = lvilList;
      CreateLvilCombo();
      SvilCombo.Tag = svilList;
      // Passing no 大字 code fills the 小字 combo with every 小字, sorted by 大字コード and then 小字コード.
      CreateSvilCombo();
      // Stays Empty unless OK is pressed with a row selected, so a cancelled dialog leaves the
      // caller with CF2KChiban.Empty.
      SelectedChiban = CF2KChiban.Empty;
    }

    /// <summary>
    /// フォームロード時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SearchChibanForm_Load(object sender, EventArgs e)
    {
      var position = SystemSettings.SearchChibanLocation;
      if (position.IsEmpty)
      {
        StartPosition = FormStartPosition.CenterParent;
      }
      else
      {
        StartPosition = FormStartPosition.Manual;
        Location = position;                                              // 前回表示位置で開く
      }
      var isOnScreen = false;
      // The whole form must fit inside one screen. A form that straddles two monitors or sits
      // partly off-screen counts as off-screen.
      foreach (var screen in Screen.AllScreens)                             // いずれかのスクリーンの範囲内にフォームがあるかチェック
      {
        // フォーム全体がいずれかのスクリーンの範囲内に収まっていれば開く
        if (screen.Bounds.Contains(this.Bounds))
        {
          isOnScreen = true;
          break;
        }
      }
      if (!isOnScreen)
      {
        Location = this.CalcCenterParent();                                // スクリーン外なら親フォーム中央
      }
      ButtonSearch.Visible = false;
      // The search button is hidden because every input change already searches. This call fills
      // the grid once with the default selections.
      Search();
    }

    /// <summary>
    /// フォームクローズ後
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SearchChibanForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      SystemSettings.SearchChibanLocation = Location;
    }

    /// <summary>
    /// 選択大字変更時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void LvilCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      var lvilCode = ((CF2KLvil)LvilCombo.SelectedItem)?.大字コード;
      // The "(指定なし)" item has an empty code, which the overload treats like null and lists all 小字.
      // The rebuild resets the 小字 selection to index 0 without firing its handler, so Search runs
      // only once here.
      CreateSvilCombo(lvilCode);  // コンボ再構築
      Search();
    }

    /// <summary>
    /// 選択小字変更時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SvilCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      Search();
    }

    /// <summary>
    /// 入力地番変更時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ChibanText_TextChanged(object sender, EventArgs e)
    {
      Search();
    }

    /// <summary>
    /// 結果欄キーダウン
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ResultGrid_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        ButtonOK.PerformClick();
      }
    }

    /// <summary>
    /// 結果欄ダブルクリック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ResultGrid_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      ButtonOK.PerformClick();
    }

    /// <summary>
    /// 検索ボタンクリック時（主に再描画用）
    /// </summary>
    private void ButtonSearch_Click(object sender, EventArgs e)
    {
      Search();
    }

    /// <summary>
    /// OKボタンクリック時
    /// </summary>
    private void ButtonOK_Click(object sender, EventArgs e)
    {
      var selectedRows = ResultGrid.SelectedRows;
      if (selectedRows.Count < 1)
      {
        MessageBox.Show("地番を選択してください。", "検索", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }
      // Cell indexes follow the values added in Search: 0 and 1 are codes, 4 is 地番, and 5 is the
      // displayed 状態. Cell 5 may be the enum name rather than the raw value. Cell 6 holds RowIndex
      // and cell 7 holds SubRecordCount, and they are passed in the order 7, then 6.
      SelectedChiban = new CF2KChiban(selectedRows[0].Cells[0].Value.ToString(),
                                      selectedRows[0].Cells[1].Value.ToString(),
                                      selectedRows[0].Cells[4].Value.ToString(),
                                      selectedRows[0].Cells[5].Value.ToString(),
                                      Convert.ToInt32(selectedRows[0].Cells[7].Value.ToString()),
                                      Convert.ToInt32(selectedRows[0].Cells[6].Value.ToString()));
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// キャンセルボタンクリック時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ButtonCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// 大字コンボ作成
    /// </summary>
    private void CreateLvilCombo()
    {
      var lvilList = LvilCombo.Tag as IEnumerable<CF2KLvil>;
      if (lvilList == null)
      {
        return;
      }
      var lvils = lvilList.OrderBy(lvil => lvil.大字コード).ToArray();
      // The handler is detached while the items are replaced and SelectedIndex is set, so the
      // rebuild does not trigger a search. Removing it a second time before adding it back keeps
      // exactly one subscription, even though InitializeComponent already attached it.
      LvilCombo.SelectedIndexChanged -= LvilCombo_SelectedIndexChanged;
      LvilCombo.Items.Clear();
      // A placeholder with an empty code at index 0 stands for "no filter". Search passes its
      // empty code straight to CF2KFile.SearchChiban.
      LvilCombo.Items.Add(new CF2KLvil("", "(指定なし)"));
      LvilCombo.Items.AddRange(lvils);
      LvilCombo.DisplayMember = "DisplayValue";
      LvilCombo.SelectedIndex = 0;
      LvilCombo.SelectedIndexChanged -= LvilCombo_SelectedIndexChanged;
      LvilCombo.SelectedIndexChanged += LvilCombo_SelectedIndexChanged;
    }

    /// <summary>
    /// 小字コンボ作成
    /// </summary>
    private void CreateSvilCombo()
    {
      CreateSvilCombo(null);
    }

    /// <summary>
    /// 小字コンボ作成
    /// </summary>
    /// <param name="lvilCode">絞込みの大字コード</param>
    private void CreateSvilCombo(string lvilCode)
    {
      var svilList = SvilCombo.Tag as IEnumerable<CF2KSvil>;
      if (svilList == null)
      {
        return;
      }
      CF2KSvil[] svils = new CF2KSvil[] { };
      if (!string.IsNullOrEmpty(lvilCode))
      {
        // The 大字コード match ignores case. With a filter, the list needs sorting only by 小字コード.
        svilList = svilList.Where(svil => svil.大字コード.Equals(lvilCode, StringComparison.OrdinalIgnoreCase));
        svils = svilList.OrderBy(svil => svil.小字コード).ToArray();
      }
      else
      {
        svils = svilList.OrderBy(svil => svil.大字コード).ThenBy(svil => svil.小字コード).ToArray();
      }
      SvilCombo.SelectedIndexChanged -= SvilCombo_SelectedIndexChanged;
      SvilCombo.Items.Clear();
      SvilCombo.Items.Add(new CF2KSvil("", "", "(指定なし)"));
      SvilCombo.Items.AddRange(svils);
      SvilCombo.DisplayMember = "DisplayValue";
      SvilCombo.SelectedIndex = 0;
      SvilCombo.SelectedIndexChanged -= SvilCombo_SelectedIndexChanged;
      SvilCombo.SelectedIndexChanged += SvilCombo_SelectedIndexChanged;
    }

    #region ----地番検索----

    /// <summary>
    /// 地番検索
    /// </summary>
    private void Search()
    {
      ResultGrid.Rows.Clear();
      var lvilCode = ((CF2KLvil)LvilCombo.SelectedItem)?.大字コード;
      // SelectedItem is null only when a combo has no items, for example when Tag was null. In
      // that case null codes are passed to SearchChiban.
      var svilCode = ((CF2KSvil)SvilCombo.SelectedItem)?.小字コード;
      var chiban = ChibanText.Text;
      // Distinct removes repeated results before Sort orders them with the element type's own
      // comparison.
      var result = CF2KFile.SearchChiban(lvilCode, svilCode, chiban, true).Distinct().ToList();
      result.Sort();
      foreach (var chib in result)
      {
        var lvilName = CF2KFile.Lvils.Where(chib.大字コード).FirstOrDefault()?.大字名;
        var svilName = CF2KFile.Svils.Where(chib.大字コード, chib.小字コード).FirstOrDefault()?.小字名;
        var fudeJyotai = chib.筆状態;
        筆状態 parsedState;
        // If 筆状態 parses as the 筆状態 enum, its name is shown. Otherwise the raw stored string is
        // shown unchanged.
        if (EnumEx.TryParse(chib.筆状態, out parsedState))
        {
          fudeJyotai = parsedState.ToString();
        }
        // The values are added in column order, so the hidden 地図番号数 column receives RowIndex and
        // the hidden インデックス column receives SubRecordCount.
        ResultGrid.Rows.Add(chib.大字コード, chib.小字コード, lvilName, svilName, chib.地番, fudeJyotai, chib.RowIndex.ToString(), chib.SubRecordCount.ToString());
      }
    }

    #endregion----地番検索----
  }
}
