/*
 * Provides a modeless find-and-replace window for a DataGridView on its owner form, plus static
 * helpers that walk cells and match text. Each button reads the columns, search text, compare
 * options and exact-match flag from the controls and passes them to the owner through
 * ISearchReplace, together with the first cell found in the current run. That cell is cleared when
 * the text, options, columns or enabled state change, or when nothing is found. The helpers walk
 * visible cells in display order, wrap from the last cell to the first, and compare text with the
 * current culture.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using SylaRio.Language;

namespace SylaRio
{
    /// <summary>
    /// 検索と置換のウィンドウ
    /// </summary>
    /// <remarks>
    /// モードレスで表示され、オーナーの ISearchReplace (SearchNext / Replace / ReplaceAll) を呼び出します。
    /// </remarks>
    public class SearchWindow : Form
    {
        #region フィールド
        /// <summary>
        /// 検索対象の列
        /// </summary>
        private DataGridViewColumn[] mTargetColumns = new DataGridViewColumn[0];

        /// <summary>
        /// 今回の検索で最初に見つかったセル (一巡したことを知るため)
        /// </summary>
        private DataGridViewCell mFirstFoundCell;

        private Label labelSearch;
        private TextBox textBoxSearch;
        private Label labelReplace;
        private TextBox textBoxReplace;
        private RadioButton radioButtonAllColumns;
        private RadioButton radioButtonSpecificColumn;
        private ComboBox comboBoxColumn;
        private CheckBox checkBoxMatchCase;
        private CheckBox checkBoxMatchWidth;
        private CheckBox checkBoxMatchKana;
        private CheckBox checkBoxExactMatch;
        private Button buttonSearchNext;
        private Button buttonReplace;
        private Button buttonReplaceAll;
        private Button buttonClose;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 検索ウィンドウを初期化します。
        /// </summary>
        public SearchWindow()
        {
            this.InitializeComponent();
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 検索対象の列を取得または設定します。
        /// </summary>
        public DataGridViewColumn[] TargetColumns
        {
            get { return this.mTargetColumns; }
            set
            {
                // Null becomes an empty array, which disables the buttons through UpdateButtons.
                this.mTargetColumns = value ?? new DataGridViewColumn[0];
                // The old choice is remembered by column reference, so after the list is rebuilt
                // the same column stays selected if it is still a target; otherwise the first item
                // is chosen.
                object selected = this.comboBoxColumn.SelectedItem;
                this.comboBoxColumn.Items.Clear();
                foreach (DataGridViewColumn column in this.mTargetColumns)
                {
                    this.comboBoxColumn.Items.Add(new ColumnItem(column));
                }
                foreach (ColumnItem item in this.comboBoxColumn.Items)
                {
                    if (selected is ColumnItem && ((ColumnItem)selected).Column == item.Column)
                    {
                        this.comboBoxColumn.SelectedItem = item;
                    }
                }
                if (this.comboBoxColumn.SelectedIndex < 0 && this.comboBoxColumn.Items.Count > 0)
                {
                    this.comboBoxColumn.SelectedIndex = 0;
                }
                // A new set of columns starts a new search run.
                this.mFirstFoundCell = null;
                this.UpdateButtons();
            }
        }

        /// <summary>
        /// 検索・置換ができるかどうかを取得または設定します。
        /// </summary>
        public bool SearchEnabled
        {
            get { return this.textBoxSearch.Enabled; }
            set
            {
                // Disabling the two text boxes also disables the three action buttons, because
                // UpdateButtons checks the search box's Enabled state.
                this.textBoxSearch.Enabled = value;
                this.textBoxReplace.Enabled = value;
                this.mFirstFoundCell = null;
                this.UpdateButtons();
            }
        }
        #endregion

        #region 静的メソッド
        /// <summary>
        /// 検索を始めるセル (現在のセルの次のセル) を取得します。現在のセルがなければ先頭のセルです。
        /// </summary>
        public static DataGridViewCell GetStartCell(DataGridView dataGridView)
        {
            // With no current cell the search starts at the first searchable cell; otherwise it
            // starts after the current one, so the same match is not found again at once.
            DataGridViewCell current = dataGridView.CurrentCell;
            if (current == null)
            {
                return GetFirstCell(dataGridView);
            }
            return GetNextCell(current);
        }

        /// <summary>
        /// 指定したセルの次のセル (右、行の終わりでは次の行の先頭、最後のセルの次は先頭のセル) を取得します。
        /// 表示されていない行・列と新規行は飛ばします。
        /// </summary>
        public static DataGridViewCell GetNextCell(DataGridViewCell cell)
        {
            DataGridView dataGridView = cell.DataGridView;
            List<DataGridViewColumn> columns = GetVisibleColumns(dataGridView);
            // A hidden owning column is not in the list, so IndexOf gives -1, next becomes 0, and
            // the walk restarts at the first visible column of the same row.
            int next = columns.IndexOf(cell.OwningColumn) + 1;
            DataGridViewColumn column = next < columns.Count ? columns[next] : null;
            int rowIndex = cell.RowIndex;
            // Example: visible columns A, B, C; from C in row 2 there is no next column, so the
            // walk goes to A in the next visible, non-new row after 2; the same happens when row 2
            // itself is hidden or is the new row.
            if (column == null || !IsSearchableRow(dataGridView, rowIndex))
            {
                column = columns.Count > 0 ? columns[0] : null;
                rowIndex = GetNextRowIndex(dataGridView, rowIndex);
                if (rowIndex < 0)
                {
                    // Past the last searchable row the walk wraps to the first cell, which is null
                    // when no row or column is visible.
                    return GetFirstCell(dataGridView);
                }
            }
            // Null also comes back when there are searchable rows but no visible columns.
            return column == null ? null : dataGridView[column.Index, rowIndex];
        }

        /// <summary>
        /// 値が検索条件に合うかどうかを判定します。
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="searchString">検索文字列</param>
        /// <param name="compareOption">比較の設定</param>
        /// <param name="exactMatch">完全一致なら true、部分一致なら false</param>
        public static bool IsMeetSearchCondition(string value, string searchString, CompareOptions compareOption, bool exactMatch)
        {
            // An empty or null search string matches nothing, which also keeps Replace from
            // looping on zero-length matches.
            if (string.IsNullOrEmpty(searchString))
            {
                return false;
            }
            CompareInfo compareInfo = CultureInfo.CurrentCulture.CompareInfo;
            string text = value ?? string.Empty;
            if (exactMatch)
            {
                // Exact match compares the whole value using the current culture and the chosen
                // options, so with IgnoreCase 'abc' equals 'ABC'; otherwise any occurrence counts.
                return compareInfo.Compare(text, searchString, compareOption) == 0;
            }
            return compareInfo.IndexOf(text, searchString, compareOption) >= 0;
        }

        /// <summary>
        /// 値の中の検索文字列を置換文字列に置き換えます。
        /// </summary>
        /// <returns>置き換えた文字列。検索条件に合わなければ null</returns>
        public static string Replace(string value, string searchString, string replaceString, CompareOptions compareOption, bool exactMatch)
        {
            if (!IsMeetSearchCondition(value, searchString, compareOption, exactMatch))
            {
                return null;
            }
            string replacement = replaceString ?? string.Empty;
            if (exactMatch)
            {
                // With exact match the whole value is the match, so the result is just the
                // replacement.
                return replacement;
            }
            CompareInfo compareInfo = CultureInfo.CurrentCulture.CompareInfo;
            string text = value ?? string.Empty;
            StringBuilder result = new StringBuilder();
            int start = 0;
            // Example: value 'abcabc', search 'b', replacement 'X': matches at 1 and 4 append 'a',
            // 'X', 'ca', 'X', start ends at 5, and the tail 'c' gives 'aXcaXc'.
            while (start < text.Length)
            {
                int index = compareInfo.IndexOf(text, searchString, start, compareOption);
                if (index < 0)
                {
                    break;
                }
                result.Append(text, start, index - start);
                result.Append(replacement);
                // Scanning resumes after the match, so inserted replacement text is never searched
                // again.
                start = index + searchString.Length;
            }
            if (start < text.Length)
            {
                result.Append(text, start, text.Length - start);
            }
            return result.ToString();
        }

        /// <summary>
        /// 先頭のセルを取得します。
        /// </summary>
        private static DataGridViewCell GetFirstCell(DataGridView dataGridView)
        {
            List<DataGridViewColumn> columns = GetVisibleColumns(dataGridView);
            // Starting from -1 finds the first searchable row, which is row 0 when that row is
            // visible and not the new row.
            int rowIndex = GetNextRowIndex(dataGridView, -1);
            if (columns.Count == 0 || rowIndex < 0)
            {
                return null;
            }
            return dataGridView[columns[0].Index, rowIndex];
        }

        /// <summary>
        /// 表示されている列を表示順 (DisplayIndex 順) に取得します。
        /// </summary>
        private static List<DataGridViewColumn> GetVisibleColumns(DataGridView dataGridView)
        {
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                if (column.Visible)
                {
                    columns.Add(column);
                }
            }
            // Sorting by DisplayIndex puts the columns in on-screen order, whatever their position
            // in the Columns collection.
            columns.Sort((x, y) => x.DisplayIndex.CompareTo(y.DisplayIndex));
            return columns;
        }

        /// <summary>
        /// 指定した行の次の検索できる行を取得します。なければ -1 です。
        /// </summary>
        private static int GetNextRowIndex(DataGridView dataGridView, int rowIndex)
        {
            // Only rows after rowIndex are checked; there is no wrap here, so callers wrap by
            // going back to the first cell.
            for (int i = rowIndex + 1; i < dataGridView.Rows.Count; i++)
            {
                if (IsSearchableRow(dataGridView, i))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 検索できる行 (表示されている、新規行でない行) かどうかを判定します。
        /// </summary>
        private static bool IsSearchableRow(DataGridView dataGridView, int rowIndex)
        {
            // Out-of-range indexes, including -1, count as not searchable.
            if (rowIndex < 0 || rowIndex >= dataGridView.Rows.Count)
            {
                return false;
            }
            DataGridViewRow row = dataGridView.Rows[rowIndex];
            return row.Visible && !row.IsNewRow;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 検索する列を取得します。
        /// </summary>
        private DataGridViewColumn[] GetSearchColumns()
        {
            if (this.radioButtonSpecificColumn.Checked)
            {
                // In specific-column mode with no item selected, an empty array is passed, so the
                // owner gets no column to search.
                ColumnItem item = this.comboBoxColumn.SelectedItem as ColumnItem;
                return item == null ? new DataGridViewColumn[0] : new DataGridViewColumn[] { item.Column };
            }
            return this.mTargetColumns;
        }

        /// <summary>
        /// 比較の設定を取得します。
        /// </summary>
        private CompareOptions GetCompareOptions()
        {
            // Each unchecked box adds an ignore flag: with all three unchecked the options are
            // IgnoreCase, IgnoreWidth and IgnoreKanaType; with all three checked they stay None.
            CompareOptions options = CompareOptions.None;
            if (!this.checkBoxMatchCase.Checked)
            {
                options |= CompareOptions.IgnoreCase;
            }
            if (!this.checkBoxMatchWidth.Checked)
            {
                options |= CompareOptions.IgnoreWidth;
            }
            if (!this.checkBoxMatchKana.Checked)
            {
                options |= CompareOptions.IgnoreKanaType;
            }
            return options;
        }

        /// <summary>
        /// ボタンの有効状態を更新します。
        /// </summary>
        private void UpdateButtons()
        {
            // Searching needs an enabled search box, some search text and at least one target
            // column; the column list is usable only in specific-column mode.
            bool enabled = this.textBoxSearch.Enabled && this.textBoxSearch.TextLength > 0 && this.mTargetColumns.Length > 0;
            this.buttonSearchNext.Enabled = enabled;
            this.buttonReplace.Enabled = enabled;
            this.buttonReplaceAll.Enabled = enabled;
            this.comboBoxColumn.Enabled = this.radioButtonSpecificColumn.Checked;
        }

        /// <summary>
        /// 検索条件が変わったときに、一巡の記録を消します。
        /// </summary>
        private void SearchCondition_Changed(object sender, EventArgs e)
        {
            // Any change to the text, the column choice or the match options starts a new run, so
            // the old first cell is not passed along with the new conditions.
            this.mFirstFoundCell = null;
            this.UpdateButtons();
        }

        /// <summary>
        /// [次を検索] ボタン
        /// </summary>
        private void buttonSearchNext_Click(object sender, EventArgs e)
        {
            ISearchReplace owner = this.Owner as ISearchReplace;
            if (owner == null)
            {
                return;
            }
            try
            {
                // The first cell found in a run is kept and sent with each later search; a failed
                // search clears it, so the next click starts a fresh run.
                DataGridViewCell found = owner.SearchNext(this.GetSearchColumns(), this.textBoxSearch.Text, this.GetCompareOptions(), this.checkBoxExactMatch.Checked, this.mFirstFoundCell);
                if (found == null)
                {
                    this.mFirstFoundCell = null;
                }
                else if (this.mFirstFoundCell == null)
                {
                    this.mFirstFoundCell = found;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [置換] ボタン
        /// </summary>
        private void buttonReplace_Click(object sender, EventArgs e)
        {
            ISearchReplace owner = this.Owner as ISearchReplace;
            if (owner == null)
            {
                return;
            }
            try
            {
                // The owner returns both the replaced cell and the next found cell; the run's
                // record changes only as the branches below decide.
                ReplacementResult result = owner.Replace(this.GetSearchColumns(), this.textBoxSearch.Text, this.textBoxReplace.Text, this.GetCompareOptions(), this.checkBoxExactMatch.Checked, this.mFirstFoundCell);
                if (result.FoundCell == null)
                {
                    this.mFirstFoundCell = null;
                }
                else if (this.mFirstFoundCell == null || this.mFirstFoundCell == result.ReplacementCell)
                {
                    // 置換したセルは検索条件に合わなくなることがあるので、次に見つかったセルから数え直す
                    this.mFirstFoundCell = result.FoundCell;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [すべて置換] ボタン
        /// </summary>
        private void buttonReplaceAll_Click(object sender, EventArgs e)
        {
            ISearchReplace owner = this.Owner as ISearchReplace;
            if (owner == null)
            {
                return;
            }
            try
            {
                owner.ReplaceAll(this.GetSearchColumns(), this.textBoxSearch.Text, this.textBoxReplace.Text, this.GetCompareOptions(), this.checkBoxExactMatch.Checked);
                // Replacing everything ends the current run, so the next search starts fresh.
                this.mFirstFoundCell = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [閉じる] ボタン
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // The window is closed, not hidden; Escape reaches this handler too, because this
            // button is the form's CancelButton.
            this.Close();
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// コントロールを作成して配置します。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelSearch = new Label();
            this.textBoxSearch = new TextBox();
            this.labelReplace = new Label();
            this.textBoxReplace = new TextBox();
            this.radioButtonAllColumns = new RadioButton();
            this.radioButtonSpecificColumn = new RadioButton();
            this.comboBoxColumn = new ComboBox();
            this.checkBoxMatchCase = new CheckBox();
            this.checkBoxMatchWidth = new CheckBox();
            this.checkBoxMatchKana = new CheckBox();
            this.checkBoxExactMatch = new CheckBox();
            this.buttonSearchNext = new Button();
            this.buttonReplace = new Button();
            this.buttonReplaceAll = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();

            this.labelSearch.AutoSize = true;
            this.labelSearch.Location = new Point(12, 15);
            this.labelSearch.Name = "labelSearch";
            this.labelSearch.Text = "labelSearch";
            this.textBoxSearch.Location = new Point(110, 12);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new Size(220, 19);
            this.textBoxSearch.TabIndex = 0;
            this.textBoxSearch.TextChanged += new EventHandler(this.SearchCondition_Changed);

            this.labelReplace.AutoSize = true;
            this.labelReplace.Location = new Point(12, 43);
            this.labelReplace.Name = "labelReplace";
            this.labelReplace.Text = "labelReplace";
            this.textBoxReplace.Location = new Point(110, 40);
            this.textBoxReplace.Name = "textBoxReplace";
            this.textBoxReplace.Size = new Size(220, 19);
            this.textBoxReplace.TabIndex = 1;

            this.radioButtonAllColumns.AutoSize = true;
            this.radioButtonAllColumns.Checked = true;
            this.radioButtonAllColumns.Location = new Point(12, 72);
            this.radioButtonAllColumns.Name = "radioButtonAllColumns";
            this.radioButtonAllColumns.TabIndex = 2;
            this.radioButtonAllColumns.Text = Strings.SearchThroughAllColumns;
            this.radioButtonAllColumns.CheckedChanged += new EventHandler(this.SearchCondition_Changed);
            this.radioButtonSpecificColumn.AutoSize = true;
            this.radioButtonSpecificColumn.Location = new Point(12, 98);
            this.radioButtonSpecificColumn.Name = "radioButtonSpecificColumn";
            this.radioButtonSpecificColumn.TabIndex = 3;
            this.radioButtonSpecificColumn.Text = Strings.SearchThroughOnlySpecificColumn;
            this.radioButtonSpecificColumn.CheckedChanged += new EventHandler(this.SearchCondition_Changed);
            this.comboBoxColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxColumn.Location = new Point(110, 124);
            this.comboBoxColumn.Name = "comboBoxColumn";
            this.comboBoxColumn.Size = new Size(220, 20);
            this.comboBoxColumn.TabIndex = 4;
            this.comboBoxColumn.SelectedIndexChanged += new EventHandler(this.SearchCondition_Changed);

            this.checkBoxMatchCase.AutoSize = true;
            this.checkBoxMatchCase.Location = new Point(12, 154);
            this.checkBoxMatchCase.Name = "checkBoxMatchCase";
            this.checkBoxMatchCase.TabIndex = 5;
            this.checkBoxMatchCase.Text = "checkBoxMatchCase";
            this.checkBoxMatchCase.CheckedChanged += new EventHandler(this.SearchCondition_Changed);
            this.checkBoxMatchWidth.AutoSize = true;
            this.checkBoxMatchWidth.Location = new Point(12, 178);
            this.checkBoxMatchWidth.Name = "checkBoxMatchWidth";
            this.checkBoxMatchWidth.TabIndex = 6;
            this.checkBoxMatchWidth.Text = "checkBoxMatchWidth";
            this.checkBoxMatchWidth.CheckedChanged += new EventHandler(this.SearchCondition_Changed);
            this.checkBoxMatchKana.AutoSize = true;
            this.checkBoxMatchKana.Location = new Point(12, 202);
            this.checkBoxMatchKana.Name = "checkBoxMatchKana";
            this.checkBoxMatchKana.TabIndex = 7;
            this.checkBoxMatchKana.Text = "checkBoxMatchKana";
            this.checkBoxMatchKana.CheckedChanged += new EventHandler(this.SearchCondition_Changed);
            this.checkBoxExactMatch.AutoSize = true;
            this.checkBoxExactMatch.Location = new Point(12, 226);
            this.checkBoxExactMatch.Name = "checkBoxExactMatch";
            this.checkBoxExactMatch.TabIndex = 8;
            this.checkBoxExactMatch.Text = "checkBoxExactMatch";
            this.checkBoxExactMatch.CheckedChanged += new EventHandler(this.SearchCondition_Changed);

            this.buttonSearchNext.Location = new Point(345, 10);
            this.buttonSearchNext.Name = "buttonSearchNext";
            this.buttonSearchNext.Size = new Size(110, 23);
            this.buttonSearchNext.TabIndex = 9;
            this.buttonSearchNext.Text = "buttonSearchNext";
            this.buttonSearchNext.Click += new EventHandler(this.buttonSearchNext_Click);
            this.buttonReplace.Location = new Point(345, 38);
            this.buttonReplace.Name = "buttonReplace";
            this.buttonReplace.Size = new Size(110, 23);
            this.buttonReplace.TabIndex = 10;
            this.buttonReplace.Text = "buttonReplace";
            this.buttonReplace.Click += new EventHandler(this.buttonReplace_Click);
            this.buttonReplaceAll.Location = new Point(345, 66);
            this.buttonReplaceAll.Name = "buttonReplaceAll";
            this.buttonReplaceAll.Size = new Size(110, 23);
            this.buttonReplaceAll.TabIndex = 11;
            this.buttonReplaceAll.Text = "buttonReplaceAll";
            this.buttonReplaceAll.Click += new EventHandler(this.buttonReplaceAll_Click);
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new Point(345, 222);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(110, 23);
            this.buttonClose.TabIndex = 12;
            this.buttonClose.Text = "buttonClose";
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);

            this.AcceptButton = this.buttonSearchNext;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(467, 257);
            this.Controls.AddRange(new Control[] {
                this.labelSearch, this.textBoxSearch, this.labelReplace, this.textBoxReplace,
                this.radioButtonAllColumns, this.radioButtonSpecificColumn, this.comboBoxColumn,
                this.checkBoxMatchCase, this.checkBoxMatchWidth, this.checkBoxMatchKana, this.checkBoxExactMatch,
                this.buttonSearchNext, this.buttonReplace, this.buttonReplaceAll, this.buttonClose });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SearchWindow";
            this.ResumeLayout(false);
            this.PerformLayout();
            this.UpdateButtons();
        }
        #endregion

        #region ColumnItem
        /// <summary>
        /// 列の選択肢 (見出しを表示する)
        /// </summary>
        private class ColumnItem
        {
            /// <summary>
            /// Wraps a grid column so the drop-down can show its header, while the column itself
            /// stays available for reference comparison and searching.
            /// </summary>
            public ColumnItem(DataGridViewColumn column)
            {
                this.Column = column;
            }

            public DataGridViewColumn Column { get; private set; }

            /// <summary>
            /// The combo box shows items by ToString, so the header text is what the user sees; two
            /// columns with the same header look alike.
            /// </summary>
            public override string ToString()
            {
                return this.Column.HeaderText;
            }
        }
        #endregion
    }
}
