/*
 * Runs a modal dialog that edits one layout string of the form "default|selection". The string is
 * parsed into a default layout number, an all-layouts flag and a list of selected layout numbers.
 * The dialog fills two list views, available and selected, from the project's preset layouts, plus
 * a default-layout combo box. Moves between the lists keep mSelectLayoutNumber, the list order and
 * the combo box in step. After the dialog closes, the caller reads result(), which re-encodes the
 * three values through PresetTableDataEntryLayoutFormatter.
 */
namespace SylaRio
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using DalleTro.Finder;
    using DalleTro.Help;
    using DalleTro.Projects;
    using SylaRio.Language;

    public partial class PresetTableDataEntrySelectMultiLayoutDialog : Form
    {
        //================================================================
        // 定数.
        //================================================================
        private const char LAYOUT_FORMAT_CHARSEPARATOR = '|';

        //================================================================
        // 変数.
        //================================================================
        private DalleTro.Finder.ProjectItemFinder mProjectFinder;
        /// <summary>
        /// Layout number picked as default; 0 means none, matching the combo box's first item,
        /// which has no entry in mPresetLayoutStrings.
        /// </summary>
        private int mDefaultlayoutNumber;
        /// <summary>
        /// Selected layout numbers; null stands for an empty selection, both after parsing and
        /// after the last item is removed.
        /// </summary>
        private List<int> mSelectLayoutNumber;
        private bool mIsAllSelect;
        /// <summary>
        /// Maps each preset's No to its display text "[No]Name"; the combo box and the move methods
        /// use it to turn display text back into numbers.
        /// </summary>
        private Dictionary<int, string> mPresetLayoutStrings;
        /// <summary>
        /// Set only by the OK button click; FormClosing uses it to tell an OK close from any other
        /// way of closing.
        /// </summary>
        private bool mIsOK;
        /// <summary>
        /// Value put back into mSelectLayoutNumber when the dialog closes without OK.
        /// </summary>
        private List<int> mSnapshotSelectLayoutNumber;
        /// <summary>
        /// Created anew on each result() call; nothing else reads it.
        /// </summary>
        private PresetTableDataEntryLayoutFormatter mLayoutFormatter;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="projectItemFinder"></param>
        /// <param name="layoutString"></param>
        public PresetTableDataEntrySelectMultiLayoutDialog(ProjectItemFinder projectItemFinder, string layoutString)
        {
            //------------------------------------------------------------
            this.InitializeComponent();

            //------------------------------------------------------------
            this.mProjectFinder = projectItemFinder;
            // Must start false so that Esc, the Cancel button or the window close box all take the
            // non-OK path in FormClosing.
            this.mIsOK = false;

            //------------------------------------------------------------
            this.mSnapshotSelectLayoutNumber = this.mSelectLayoutNumber;
            // Parsing must come before InitializeSetView, because the view reads mIsAllSelect,
            // mSelectLayoutNumber and mDefaultlayoutNumber.
            this.layoutStringAnalysis(layoutString);
            this.InitializeSetView();
        }

        /// <summary>
        /// レイアウト文字を解析.
        /// </summary>
        /// <param name="layoutString"></param>
        private void layoutStringAnalysis(string layoutString)
        {
            //------------------------------------------------------------
            string[] splitString = layoutString.Split(LAYOUT_FORMAT_CHARSEPARATOR);

            //------------------------------------------------------------
            if (splitString.Length != 2)
            {
                //--------------------------------------------------------
                this.mDefaultlayoutNumber = 0;
                // Any string that does not split into exactly two parts, such as "" or "1|2|3",
                // falls back to all layouts selected with no default.
                this.mSelectLayoutNumber = null;
                this.mIsAllSelect = true;

                //--------------------------------------------------------
                return;
            }

            //------------------------------------------------------------
            this.mDefaultlayoutNumber = DalleTro.PresetTableDataEntryHelper.ParseDefaultLayout(splitString[0]);
            // The all-selected flag and the number list are both read from the second part; the
            // first part holds only the default number.
            this.mIsAllSelect = DalleTro.PresetTableDataEntryHelper.ParseIsAllSelected(splitString[1]);
            this.mSelectLayoutNumber = DalleTro.PresetTableDataEntryHelper.ParseSelectedLayouts(splitString[1]); 
        }

        /// <summary>
        /// ビューをセットする.
        /// </summary>
        private void InitializeSetView()
        {
            //------------------------------------------------------------
            this.checkBoxAllSelectLayouts.Checked = this.mIsAllSelect;

            //------------------------------------------------------------
            this.InitializeListView();
            // The combo box must be built after the list views, because it reads
            // mPresetLayoutStrings and listViewSelectLayouts. Setting Checked above can already
            // fire CheckedChanged, which builds the combo box while the dictionary is still null,
            // so this call rebuilds it.
            this.InitializeDefaultLayoutComboBox();
            // Applies the all-select state to the lists and move buttons. This matters when
            // setting Checked above did not change its value and so raised no CheckedChanged.
            this.InitializeViewEnable();
        }

        /// <summary>
        /// リストビューを初期化する.
        /// </summary>
        private void InitializeListView()
        {
            // Fills the lists before resizing, so each column fits its text.
            this.InitializelistViewSetValues();
            this.autoResizeListView();
        }

        /// <summary>
        /// リストビューのアイテム幅を自動調整する.
        /// </summary>
        private void autoResizeListView()
        {
            //------------------------------------------------------------
            this.listViewSelectLayouts.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            // ColumnContent sizes each single, headerless column to its widest item text.
            this.listViewSelectEnableLayouts.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }
        
        /// <summary>
        /// リストビューの各アイテムをアイテムグループ単位で設定する.
        /// </summary>
        private void InitializelistViewSetValues()
        {
            //------------------------------------------------------------
            this.mPresetLayoutStrings = new Dictionary<int, string>();

            //------------------------------------------------------------
            IList<ProjectPresetLayout> presetLayouts = this.mProjectFinder.PresetLayouts;

            //------------------------------------------------------------
            if (presetLayouts != null)
            {
                //--------------------------------------------------------
                presetLayouts = presetLayouts.OrderBy(a => a.No).ToList();

                //--------------------------------------------------------
                foreach (ProjectPresetLayout projectLayout in presetLayouts)
                {
                    //----------------------------------------------------
                    bool isSelectAdd = false;

                    //----------------------------------------------------
                    if (this.mSelectLayoutNumber != null)
                    {
                        //------------------------------------------------
                        foreach (var layoutNumber in this.mSelectLayoutNumber)
                        {
                            //--------------------------------------------
                            if (projectLayout.No == layoutNumber)
                            {
                                // Each preset goes into exactly one of the two lists. Selected
                                // numbers that match no preset are not shown but stay in
                                // mSelectLayoutNumber.
                                isSelectAdd = true;

                                string layoutValue = this.GetLayoutValue(projectLayout);
                                // Dictionary.Add throws if two presets share a No, so distinct
                                // numbers are a precondition of this dialog.
                                this.mPresetLayoutStrings.Add(projectLayout.No, layoutValue);

                                ListViewItem lvi = new ListViewItem(layoutValue);
                                // The preset object rides along in Tag; the move and sort code
                                // works from the item's Text instead.
                                lvi.Tag = projectLayout;
                                this.listViewSelectLayouts.Items.Add(lvi);
                                break;
                            }
                        }
                    }

                    //----------------------------------------------------
                    if (!isSelectAdd)
                    {
                        string layoutValue = this.GetLayoutValue(projectLayout);
                        this.mPresetLayoutStrings.Add(projectLayout.No, layoutValue);

                        ListViewItem lvi = new ListViewItem(layoutValue);
                        lvi.Tag = projectLayout;
                        // Presets are visited in ascending No order, so both lists start sorted
                        // the same way ListViewItemComparer later sorts them.
                        this.listViewSelectEnableLayouts.Items.Add(lvi);
                    }
                }
            }
        }

        /// <summary>
        /// デフォルトレイアウトコンボボックスを初期化する.
        /// </summary>
        private void InitializeDefaultLayoutComboBox()
        {
            //------------------------------------------------------------
            this.comboBoxDefaultLauout.Items.Clear();
            // Index 0 always holds the "nothing" entry. Its text is not a value in
            // mPresetLayoutStrings, so choosing it sets the default to 0.
            this.comboBoxDefaultLauout.Items.Add(Strings.Nothing);

            //------------------------------------------------------------
            if (this.mIsAllSelect == true)
            {
                //--------------------------------------------------------
                IList<ProjectPresetLayout> presetLayouts = this.mProjectFinder.PresetLayouts;

                //--------------------------------------------------------
                if (presetLayouts != null)
                {
                    //----------------------------------------------------
                    presetLayouts = presetLayouts.OrderBy(a => a.No).ToList();

                    //----------------------------------------------------
                    foreach (ProjectPresetLayout projectLayout in presetLayouts)
                    {
                        //------------------------------------------------
                        string layoutString = this.ConvartLayoutNumberToLayoutString(projectLayout.No);
                        // Null here means mPresetLayoutStrings is not built yet, as on the early
                        // call made when the checkbox is first set.
                        if (layoutString != null)
                        {
                            // In all-layouts mode, any preset can be the default.
                            this.comboBoxDefaultLauout.Items.Add(layoutString);
                        }
                    }
                }
            }
            else
            {
                //--------------------------------------------------------
                foreach (ListViewItem lvi in this.listViewSelectLayouts.Items)
                {
                    //----------------------------------------------------
                    this.comboBoxDefaultLauout.Items.Add(lvi.Text);
                }
            }

            //------------------------------------------------------------
            this.comboBoxDefaultLauout.SelectedItem = this.ConvartLayoutNumberToLayoutString(this.mDefaultlayoutNumber);
            // Setting SelectedItem to text that is not in Items leaves no selection. This covers a
            // default of 0, an unknown number, or a number not among the listed layouts.
            if (this.comboBoxDefaultLauout.SelectedItem == null)
            {
                // Selecting "nothing" raises TextChanged, which sets mDefaultlayoutNumber to 0.
                // For example, with default 5 and selection {2,3} in multi-select mode, "[5]…" is
                // not listed, so the default becomes 0.
                this.comboBoxDefaultLauout.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// ビューの有効/無効を設定する.
        /// </summary>
        private void InitializeViewEnable()
        {
            //------------------------------------------------------------
            this.listViewSelectEnableLayouts.Enabled = !this.mIsAllSelect;
            // In all-layouts mode the individual selection is frozen but kept, so unchecking the
            // box restores it unchanged.
            this.listViewSelectLayouts.Enabled = !this.mIsAllSelect;
            this.buttonAddSelectLayout.Enabled = !this.mIsAllSelect;
            this.buttonLeaveSelectlayout.Enabled = !this.mIsAllSelect;
        }

        /// <summary>
        /// 結果を返す.
        /// </summary>
        /// <returns>結果文字.</returns>
        public string result()
        {
            //------------------------------------------------------------
            this.mLayoutFormatter = new PresetTableDataEntryLayoutFormatter(this.mDefaultlayoutNumber, this.mSelectLayoutNumber, this.mIsAllSelect);

            //--------------------------------------------------------
            string result = this.mLayoutFormatter.GetLayoutFormat();

            //--------------------------------------------------------
            return result;
        }

        /// <summary>
        /// すべてのレイアウト文字にチェックイベント.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxAllSelectLayouts_CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilding the combo box can drop the chosen default back to 0 when leaving
            // all-layouts mode and the default is not among the selected layouts.
            this.mIsAllSelect = this.checkBoxAllSelectLayouts.Checked;
            this.InitializeViewEnable();
            this.InitializeDefaultLayoutComboBox();
        }

        /// <summary>
        /// 未選択レイアウト文字でキーを押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewSelectEnableLayouts_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects every available item, so one Add click moves them all.
            if (e.Control && e.KeyCode == Keys.A)
            {
                foreach (ListViewItem lvi in this.listViewSelectEnableLayouts.Items)
                {
                    lvi.Selected = true;
                }
            }
        }

        /// <summary>
        /// 選択済みレイアウト文字でキーを押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewSelectLayouts_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects every item in the selected list, so one Leave click moves them all
            // back.
            if (e.Control && e.KeyCode == Keys.A)
            {
                foreach (ListViewItem lvi in this.listViewSelectLayouts.Items)
                {
                    lvi.Selected = true;
                }
            }
        }

        /// <summary>
        /// 選択レイアウト文字へ追加.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAddSelectLayout_Click(object sender, EventArgs e)
        {
            if (this.listViewSelectEnableLayouts.SelectedItems.Count > 0)
            {
                foreach (ListViewItem lvi in this.listViewSelectEnableLayouts.SelectedItems)
                {
                    // Each move updates mSelectLayoutNumber by reverse lookup of the item's
                    // display text.
                    this.AddToSelectedLayout(lvi);
                }

                // Only the receiving list needs re-sorting; removing items leaves the source
                // list's order intact.
                this.ResetListView(this.listViewSelectLayouts);
            }
        }

        /// <summary>
        /// 選択レイアウト文字から離脱.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonLeaveSelectlayout_Click(object sender, EventArgs e)
        {
            if (this.listViewSelectLayouts.SelectedItems.Count > 0)
            {
                foreach (ListViewItem lvi in this.listViewSelectLayouts.SelectedItems)
                {
                    this.RemoveFromSelectedLayout(lvi);
                }

                // Items moved back are appended, so the available list is re-sorted by layout
                // number.
                this.ResetListView(this.listViewSelectEnableLayouts);
            }
        }
       
        /// <summary>
        /// 選択レイアウト文字へアイテム追加.
        /// </summary>
        /// <param name="item"></param>
        private void AddToSelectedLayout(ListViewItem item)
        {
            // The same ListViewItem object moves between the lists, keeping its Text and Tag.
            this.listViewSelectEnableLayouts.Items.Remove(item);
                    
            this.listViewSelectLayouts.Items.Add(item);

            if (this.mSelectLayoutNumber == null)
            {
                // Created on first use, because an empty selection is stored as null.
                this.mSelectLayoutNumber = new List<int>();
            }
            // If the text is not in mPresetLayoutStrings, the number recorded is 0.
            this.mSelectLayoutNumber.Add(this.ConvartLayoutStringToLayoutNumber(item.Text));
        }

        /// <summary>
        /// 選択レイアウト文字からアイテム離脱.
        /// </summary>
        /// <param name="item"></param>
        private void RemoveFromSelectedLayout(ListViewItem item)
        {
            this.listViewSelectLayouts.Items.Remove(item);
            this.listViewSelectEnableLayouts.Items.Add(item);
            // List.Remove removes only the first matching number.
            this.mSelectLayoutNumber.Remove(this.ConvartLayoutStringToLayoutNumber(item.Text));
            if (this.mSelectLayoutNumber.Count == 0)
            {
                // Returns to null so that an emptied selection is stored the same way as a string
                // that had none.
                this.mSelectLayoutNumber = null;
            }
        }

        //============================================================
        // リストビュー.
        //============================================================
        /// <summary>
        /// リストビューをリセットする.
        /// </summary>
        /// <param name="listView">リストビュー.</param>
        private void ResetListView(ListView listView)
        {
            //--------------------------------------------------------
            listView.ListViewItemSorter = new ListViewItemComparer();
            // Setting ListViewItemSorter makes the list keep sorting through this comparer as
            // items are added later.
            listView.Sort();
            this.autoResizeListView();
            // The selection changed, so the default choices are rebuilt, and an unlisted default
            // falls back to "nothing".
            this.InitializeDefaultLayoutComboBox();
        }

        /// <summary>
        /// キャンセルしたバックアップ...
        /// </summary>
        private void RestoreSelectLayoutSnapshot()
        {
            //------------------------------------------------------------
            if (!this.mIsOK)
            {
                //--------------------------------------------------------
                this.mSelectLayoutNumber = this.mSnapshotSelectLayoutNumber;
            }
        }

        /// <summary>
        /// フォームを閉じる.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PresetTableDataEntrySelectMultiLayoutDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            //------------------------------------------------------------
            if (!this.mIsOK)
            {
                //--------------------------------------------------------
                this.RestoreSelectLayoutSnapshot();

                //--------------------------------------------------------
                return;
            }

            // 選択レイアウトが１つも選択されていない（マルチセレクトしたが、１つも選択していない状態）.
            if (this.mIsAllSelect == false &&
                this.listViewSelectLayouts.Items.Count == 0)
            {
                // OK was pressed in multi-select mode with nothing selected, which the formatter
                // should not receive.
                DialogResult r = MessageBox.Show(
                    MessageString.WarningNotSelectMultiLayout,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                if (r == DialogResult.OK)
                {
                    // Cancelling the close keeps the dialog open. Resetting mIsOK makes a later
                    // Cancel or close box take the non-OK path, while a new OK click sets it
                    // again.
                    this.mIsOK = false;
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// デフォルトレイアウトのテキストへ変更.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxDefaultLauout_TextChanged(object sender, EventArgs e)
        {
            //------------------------------------------------------------
            if (this.mPresetLayoutStrings == null)
            {
                // TextChanged can fire while the combo box is filled during start-up, before the
                // dictionary exists.
                return;
            }

            //------------------------------------------------------------
            if (this.comboBoxDefaultLauout.SelectedItem == null)
            {
                // Items.Clear empties the text and fires this event with no item selected; it is
                // ignored so the default is not reset part-way through a rebuild.
                return;
            }

            // Reverse lookup from display text to layout number. Display texts are unique because
            // each starts with its distinct "[No]".
            if (this.mPresetLayoutStrings.ContainsValue(this.comboBoxDefaultLauout.SelectedItem.ToString()))
            {
                //--------------------------------------------------------
                foreach(KeyValuePair<int, string> pair in this.mPresetLayoutStrings)
                {
                    if (this.comboBoxDefaultLauout.SelectedItem.ToString() == pair.Value)
                    {
                        // For example, choosing "[7]Report" sets the default to 7.
                        this.mDefaultlayoutNumber = pair.Key;
                        break;
                    }
                }
            }
            else
            {
                //--------------------------------------------------------
                this.mDefaultlayoutNumber = 0;
            }
        }

        /// <summary>
        /// レイアウト文字列をレイアウト番号へ変換.
        /// </summary>
        /// <param name="layoutString">レイアウト文字列.</param>
        /// <returns></returns>
        private int ConvartLayoutStringToLayoutNumber(string layoutString)
        {
            //------------------------------------------------------------
            int layoutNumber = 0;

            //------------------------------------------------------------
            if (this.mPresetLayoutStrings.ContainsValue(layoutString))
            {
                // Linear search over the values; the first match wins.
                foreach (KeyValuePair<int, string> pair in this.mPresetLayoutStrings)
                {
                    //------------------------------------------------------------
                    if (layoutString == pair.Value)
                    {
                        // Gives back the key whose display text matches. This assumes
                        // mPresetLayoutStrings is built, since the method does not check it for
                        // null.
                        layoutNumber = pair.Key;
                        break;
                    }
                }
            }
            
            //------------------------------------------------------------
            return layoutNumber;
        }

        /// <summary>
        /// レイアウト番号をレイアウト文字列へ変換.
        /// </summary>
        /// <param name="layoutNumer">レイアウト番号.</param>
        /// <returns></returns>
        private string ConvartLayoutNumberToLayoutString(int layoutNumer)
        {
            //------------------------------------------------------------
            string layoutString = null;

            //------------------------------------------------------------
            if ((this.mPresetLayoutStrings != null) &&
                (this.mPresetLayoutStrings.ContainsKey(layoutNumer)))
            {
                // Returns null for 0, for numbers with no preset, and before the dictionary
                // exists. Callers treat null as "not listed".
                layoutString = this.mPresetLayoutStrings[layoutNumer];
            }

            //------------------------------------------------------------
            return layoutString;
        }

        /// <summary>
        /// アイテムをダブルクリック.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewSelectEnableLayouts_DoubleClick(object sender, EventArgs e)
        {
            ListView lv = sender as ListView;
            // A double-click acts on the first selected item only, usually the one under the
            // pointer.
            ListViewItem item = lv.SelectedItems.Count > 0 ? lv.SelectedItems[0] : null;
            if (item != null)
            {
                // Same path as the Add button, but for a single item.
                this.AddToSelectedLayout(item);
                this.ResetListView(this.listViewSelectLayouts);
            }
        }

        /// <summary>
        /// アイテムをダブルクリック.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewSelectLayouts_DoubleClick(object sender, EventArgs e)
        {
            ListView lv = sender as ListView;
            ListViewItem item = lv.SelectedItems.Count > 0 ? lv.SelectedItems[0] : null;
            if (item != null)
            {
                // Same path as the Leave button, but for a single item.
                this.RemoveFromSelectedLayout(item);
                this.ResetListView(this.listViewSelectEnableLayouts);
            }
        }

        /// <summary>
        /// レイアウト文字取得.
        /// </summary>
        /// <param name="projectLayout"></param>
        /// <returns></returns>
        private string GetLayoutValue(ProjectLayout projectLayout)
        {
            //------------------------------------------------------------
            if (projectLayout == null)
            {
                // Empty text for a null layout. Such an item could not be mapped back to a number
                // and would sort as 0.
                return string.Empty;
            }

            //------------------------------------------------------------
            string layoutValue = "[" + projectLayout.No.ToString() + "]" + projectLayout.Name.ToString();

            //------------------------------------------------------------
            return layoutValue;
        }

        /// <summary>
        /// ダイアログ・ヘルプ・ボタンがクリックされた.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PresetTableDataEntrySelectMultiLayoutDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Setting Cancel keeps the form from entering the context-help pointer mode that the
            // title-bar help button would otherwise start. Help is shown at once instead.
            try
            {
                //------------------------------------------------------------
                e.Cancel = true;

                //------------------------------------------------------------
                PresetTableDataEntrySelectMultiLayoutDialog.ShowHelp();
            }
            catch (Exception ex)
            {
                //------------------------------------------------------------
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ヘルプ・リクエストされた.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hlpevent"></param>
        private void PresetTableDataEntrySelectMultiLayoutDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Marking the event handled stops F1 help from passing up to parent controls.
            try
            {
                //------------------------------------------------------------
                hlpevent.Handled = true;

                //------------------------------------------------------------
                PresetTableDataEntrySelectMultiLayoutDialog.ShowHelp();
            }
            catch (Exception ex)
            {
                //------------------------------------------------------------
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ヘルプを表示する.
        /// </summary>
        private static void ShowHelp()
        {
            // The key passed is the dialog's own type name.
            HelpInfo.ShowHelp("PresetTableDataEntrySelectMultiLayoutDialog");
        }

        /// <summary>
        /// Okボタンがクリックされた.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The button's DialogResult closes the form after this Click handler runs, so
            // FormClosing sees mIsOK as true. The Enter key goes through the same click through
            // AcceptButton.
            this.mIsOK = true;
        }
    }

    // リストビューの並び順を変更.
    // IComparerインターフェイスを実装するクラス.
    internal class ListViewItemComparer : System.Collections.IComparer
    {
        /// <summary>
        /// Sorts ascending by the number inside the leading brackets. Items whose number cannot be
        /// parsed compare as 0.
        /// </summary>
        public int Compare(object x, object y)
        {
            //----------------------------------------------------
            ListViewItem lviR = (ListViewItem)x;
            // x and y are the two items the list view passes in to compare.
            ListViewItem lviL = (ListViewItem)y;

            //--------------------------------------------------------
            int iStartBracket = lviR.Text.IndexOf("[");
            int iEndBracket = lviR.Text.IndexOf("]");
            // The length end-1 is correct only when "[" is the first character, as GetLayoutValue
            // produces. For "[12]A4": start 0, end 3, Substring(1, 2) gives "12".
            string sValR = lviR.Text.Substring(iStartBracket + 1, iEndBracket - 1);

            //--------------------------------------------------------
            iStartBracket = lviL.Text.IndexOf("[");
            iEndBracket = lviL.Text.IndexOf("]");
            string sValL = lviL.Text.Substring(iStartBracket + 1, iEndBracket - 1);

            //--------------------------------------------------------
            int iValR;
            // NumberStyles.None accepts digits only, with no sign or spaces. A failed parse leaves
            // 0.
            int.TryParse(sValR, System.Globalization.NumberStyles.None, NumberFormatInfo.InvariantInfo, out iValR);

            int iValL;
            // The second item's number is parsed the same way, also becoming 0 on failure.
            int.TryParse(sValL, System.Globalization.NumberStyles.None, NumberFormatInfo.InvariantInfo, out iValL);

            //--------------------------------------------------------
            return iValR.CompareTo(iValL);
        }
    }
}
