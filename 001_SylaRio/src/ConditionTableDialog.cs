/*
 * Edits one LayoutConditionTable in a modal grid, one row per record: field name, judgment format,
 * condition, value type, two judgment values and a summary of the row's actions. Grid row i maps
 * to record i + 1, and cell edits are written into the table's items as they happen. CellBeginEdit
 * decides whether a cell may be edited and fills that row's combo lists, CellValidating parses the
 * text back into the item, and the row is then redrawn from the model. Insert, delete, move, cut,
 * copy, paste and clear pass the selected records and grid rows to the table, then rebuild the
 * grid and restore the selection. The mDataLoading flag keeps grid events from feeding back into
 * the model while the code fills cells, and on close the values are unquoted, the column widths
 * are stored and the Save callback sets DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DalleTro;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using DalleTro.Elements;
using DalleTro.Projects;
using DalleTro.Help;
using DalleTro.Files;
using DalleTro.Finder;
using System.Globalization;
using SylaRio.Language;
using System.Reflection;

namespace SylaRio {
  public partial class ConditionTableDialog : Form {

    /// <summary>
    /// Tab separates cell values within one clipboard line in Copy, Paste and IsEnabledPaste, while
    /// CRLF separates lines, so clipboard text has one line per grid row and tab-separated fields.
    /// </summary>
    const string CLIPBORD_DELIMITER = "\t"; // クリップボード用デリミタ

    /// <summary>
    /// Back colour of the second judgment value cell when the row's item reports IsUseValue2 false,
    /// which marks that value as not in use for the row's condition.
    /// </summary>
    static readonly Color mCellColorGray = Color.LightGray;
    /// <summary>
    /// Back colour of the second judgment value cell when the item uses it, and also for rows that
    /// have no available item.
    /// </summary>
    static readonly Color mCellColorWhite = SystemColors.Window;
    /// <summary>
    /// Number of grid rows created by the parameterless UpdateDataGridViewConditionTableData.
    /// RefreshGrid sizes the grid from RecordCountMax instead.
    /// </summary>
    const int RowCount = 30;

    /// <summary>セーブデリゲート</summary>
    /// <param name="conditionTable">条件テーブル</param>
    /// <returns>保存に成功したか</returns>
    public delegate bool SaveDelegate(LayoutConditionTable conditionTable);
    /// <summary>
    /// Optional callback run from FormClosed with the edited table. When it is null, DialogResult
    /// becomes OK. When it is set, DialogResult becomes OK only if the callback returns true.
    /// </summary>
    public SaveDelegate Save = null;

    /// <summary>
    /// The table passed to the constructor. Every committed edit and every row operation goes
    /// through the items returned by its GetRecord and Items, or through its record methods.
    /// </summary>
    LayoutConditionTable mConditionTable = null;

    /// <summary>
    /// True while the code itself writes cells. CellBeginEdit, CellValidating and
    /// UpdateRowOperationButtons return early while it is set. Each fill method saves and restores
    /// the old value instead of setting it to false, so nested calls do not clear it too soon.
    /// </summary>
    bool mDataLoading;

    /// <summary>
    /// Cleared and unsubscribed in ConditionTableActionWindow_FormClosed. showActionTableDialog
    /// uses its own local window instead.
    /// </summary>
    ConditionTableActionWindow mConditionTableActionWindow = null;


    /// <summary>
    /// デフォルトのコンストラクタ
    /// </summary>
    /// <returns></returns>
    public ConditionTableDialog(LayoutConditionTable conditionTable) {
        // InitializeComponent must run first: the column widths and the grid fill below need the
        // designer-created columns.
        InitializeComponent();
        // Locks the designed size as the smallest size, so the user can enlarge the dialog but not
        // shrink it.
        MinimumSize = Size;
        mConditionTable = conditionTable;
        // Restores column widths before any rows exist, so the first AutoResizeRows already uses
        // the final widths for wrapped text.
        seColumnAndRowSettings();
      // Needs mConditionTable set on the line above. Every fill step reads the table.
      LoadConditionTable();
    }

    /// <summary>
    /// Reads the saved widths from the table's column settings, keyed by the column index as an
    /// invariant-culture string, for example "6" for the action column.
    /// </summary>
    private void seColumnAndRowSettings() {
        ProjectDataColumnSettings columnSettings = mConditionTable.DataColumnSettings;
        foreach (DataGridViewColumn column in this.dataGridViewConditionTable.Columns) {
            string columnIndex = column.Index.ToString(CultureInfo.InvariantCulture);
            int width = columnSettings.GetDataColumnWidth(columnIndex);
            // Only a positive saved width is applied, so a column with no stored width keeps its
            // designer width. Fill columns are skipped because the grid computes their width.
            if (width > 0 && column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill) {
                column.Width = width;
            }
        }
        // Lets the action column wrap its multi-line summary (one line per action, joined by
        // NewLine), so that AutoResizeRows can grow the row height to fit every action.
        dataGridViewButtonColumnAction.DefaultCellStyle.WrapMode = DataGridViewTriState.True; //wrapmodeだけカスタマイズ機能から消去したので保護せずにここで
    }

    /// <summary>リストのロード</summary>
    /// <returns>void</returns>
    protected void LoadConditionTable() {
      try {
        // Set before the quoting pass and the grid fill, so cell writes do not trigger validation
        // or button updates. The finally block resets it even if loading throws.
        mDataLoading = true;

        // テキスト項目の場合、判定値に"（ダブルクォーテーション）を付けて表示する
        for (int i = 0; i < mConditionTable.RecordCountMax; i++) {
          LayoutConditionTableItem item = GetConditionTableItem(i);
          if (item != null) {
            string judgmentValue = item.JudgmentValue1;
            if (item.JudgmentFormatType == ConditionTableJudgmentFormatTypes.CharacterString && !judgmentValue.Equals("")) {
              item.JudgmentValue1 = "\"" + judgmentValue + "\"";
            }

          }
        }

        // Fills the field-name combo list before any field-name cell gets its value, so assigned
        // names are already list entries.
        InitializeDataGridView();
        // Builds the 30 rows and draws each from its record.
        UpdateDataGridViewConditionTableData();
      } finally {
        mDataLoading = false;
      }
        // Runs after the flag is cleared, because UpdateRowOperationButtons does nothing while
        // mDataLoading is true.
        UpdateRowOperationButtons();
    }

    /// <summary>
    /// Runs once the form is shown. The magenta pixels of the help button image become transparent,
    /// and row heights are recomputed now that the grid can measure its wrapped text.
    /// </summary>
    private void ConditionTableDialog_Load(object sender, EventArgs e) {
      try {
        Bitmap bitmap = this.buttonHelp.Image as Bitmap;
        if (bitmap != null) {
          bitmap.MakeTransparent(Color.Magenta);
        }

        dataGridViewConditionTable.AutoResizeRows( DataGridViewAutoSizeRowsMode.AllCells );
      } catch (Exception ex) {
        MessageBox.Show(ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Runs after the form has closed. It undoes the display quoting, drops unusable items, stores
    /// the column layout and lets the Save callback decide the result. Errors are shown in a
    /// message box and not rethrown.
    /// </summary>
    private void ConditionTableDialog_FormClosed(object sender, FormClosedEventArgs e) {
      try {

        // "をとる
        int rowCount = dataGridViewConditionTable.RowCount;
        for (int row = 0; row < rowCount; row++) {
          LayoutConditionTableItem item = GetConditionTableItem(row);
          if (item != null) {
            string judgmentValue = item.JudgmentValue1;
            // Strips one pair of surrounding quotes from character-string values, for example
            // "abc" becomes abc. The length check of at least 2 leaves a lone quote character
            // unchanged instead of cutting it.
            if (item.JudgmentFormatType == ConditionTableJudgmentFormatTypes.CharacterString && 
                judgmentValue.Length >= 2 && judgmentValue.StartsWith("\"") && judgmentValue.EndsWith("\"")) {
              item.JudgmentValue1 = judgmentValue.Substring(1, judgmentValue.Length - 2);
            }
          }
        }

        if (mConditionTable != null) {
          // Prunes the items the table marks as unavailable before the table is handed to Save.
          mConditionTable.RemoveAllUnavailableItems();
        }

        // Writes column widths and wrap modes back into the table's column settings.
        // seColumnAndRowSettings reads the widths from there the next time the dialog opens.
        SaveDisplayStatus();

        if (Save == null) {
          DialogResult = DialogResult.OK;
        } else {
          // デリゲートの仕様に対応
          bool ret = Save(mConditionTable);
          if (ret) {
            DialogResult = DialogResult.OK;
          }
        }
      } catch (Exception ex) {
        MessageBox.Show(ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    private void ConditionTableDialog_HelpRequested(object sender, HelpEventArgs hlpevent) {
      try {
        // Marks the F1 request handled so it does not pass on to the parent form, then opens this
        // dialog's help topic.
        hlpevent.Handled = true;
        ShowHelp();
      } catch (Exception ex) {
        MessageBox.Show(ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Help button on the form body. It shows the same topic as F1 and the title-bar button.
    /// </summary>
    private void buttonHelp_Click(object sender, EventArgs e) {
      try {
        ShowHelp();
      } catch (Exception ex) {
        MessageBox.Show(ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    private void ConditionTableDialog_HelpButtonClicked(object sender, CancelEventArgs e) {
      try {
        // Cancelling stops the title-bar help button from entering the standard context-help
        // cursor mode. The topic is opened directly instead.
        e.Cancel = true;
        ShowHelp();
      } catch (Exception ex) {
        MessageBox.Show(ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    /// <summary>ヘルプ表示処理</summary>
    /// <returns>なし</returns>
    private static void ShowHelp() {
      // All three help entry points show the topic keyed by this dialog's name.
      HelpInfo.ShowHelp("ConditionTableDialog");
    }

    /// <summary>
    /// Sets up the grid once per load. The flag is restored to its previous value rather than
    /// false, because LoadConditionTable calls this while already loading.
    /// </summary>
    private void InitializeDataGridView() {
        bool bak = mDataLoading;
        try {
            mDataLoading = true;
            dataGridViewConditionTable.TopLeftHeaderCell.Value = Strings.GridRowHeaderTitle;
            // Appends to the column-wide list without clearing it first, so this must run only
            // once per dialog.
            SetComboBoxFieldItems();            
        } finally {
            mDataLoading = bak;
        }
    }

    /// <summary>DataGridView更新</summary>
    /// <returns>なし</returns>
    protected void UpdateDataGridViewConditionTableData() {
        bool bak = mDataLoading;
        try {
            mDataLoading = true;

            // With no table, the grid is emptied and no rows are drawn.
            if (mConditionTable == null) {
                dataGridViewConditionTable.RowCount = 0;
                return;
            }

                // Always creates 30 rows and redraws each one. Rows without an available record
                // come out blank.
                dataGridViewConditionTable.RowCount = RowCount;
            for (int row = 0; row < RowCount; row++) {
              UpdateDataGridViewConditionTableData(row);
            }
          // After all rows are filled, heights grow to fit wrapped cells, mainly multi-line action
          // summaries.
          dataGridViewConditionTable.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
        } finally {
            mDataLoading = bak;
        }
    }

    /// <summary>
    /// Redraws one grid row from record rowIndex + 1. It is called after each validated edit as
    /// well as during full fills, so anything it rewrites (quotes, combo lists, colours) replaces
    /// what the user typed.
    /// </summary>
    protected void UpdateDataGridViewConditionTableData(int rowIndex) {
        bool bak = mDataLoading;
        try {
            mDataLoading = true;

            DataGridViewRow dataGridViewRow = dataGridViewConditionTable.Rows[rowIndex];
            // Row headers are 1-based record numbers: row 0 shows "1".
            dataGridViewRow.HeaderCell.Value = (rowIndex + 1).ToString("D", CultureInfo.InvariantCulture);

            LayoutConditionTableItem conditionTableItem = GetConditionTableItem(rowIndex);
            // An item that is not available is shown the same as a missing one: every cell is
            // cleared.
            if (conditionTableItem != null && !conditionTableItem.IsAvailable ) {
                conditionTableItem = null;
            }
            if (conditionTableItem == null) {
                foreach (DataGridViewColumn column in dataGridViewConditionTable.Columns) {
                    dataGridViewRow.Cells[column.Index].Value = null;
                }
            } else {
                string fieldName = conditionTableItem.FieldName;
                dataGridViewRow.Cells[dataGridViewComboBoxColumnFieldName.Index].Value = fieldName;


                // Rebuilds this row's own combo lists before assigning their values, because each
                // value has to be one of the cell's list entries.
                InitializeDataGridView(rowIndex);

                // 判定書式を表示する
                setDataGridViewRowJudgmentFormat(conditionTableItem, dataGridViewRow);

                // 条件を表示する
                setDataGridViewRowJudgmentCondition(conditionTableItem, dataGridViewRow);

                // 判定値の型を表示する
                setDataGridViewRowJudgmentValueType(conditionTableItem, dataGridViewRow);

                // 判定値１を表示する
                setDataGridViewRowJudgmentValue1(conditionTableItem, dataGridViewRow);

                // 判定値２を表示する
                dataGridViewRow.Cells[dataGridViewTextBoxColumnJudgmentValue2.Index].Value = conditionTableItem.JudgmentValue2;

                // 実行するアクションを表示する
                setDataGridViewRowActionIsPrintable(conditionTableItem, dataGridViewRow);
            }
            // 判定値２の色を更新する
            setDataGridViewRowEnableColorudgmentValue2(conditionTableItem, dataGridViewRow);

        } finally {
            mDataLoading = bak;
        }
    }


    // 判定書式を表示する
    private void setDataGridViewRowJudgmentFormat(LayoutConditionTableItem conditionTableItem, DataGridViewRow dataGridViewRow) {

        // Converts the enum to its localized display text with the property's TypeConverter under
        // CurrentUICulture. The same converter fills the combo list and parses the text back in
        // the validating handler, so display, list and parse all use the same strings. Without a
        // converter the cell keeps its old value.
        TypeConverter converter = null;
        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(conditionTableItem, "JudgmentFormatType", false);
        if (property != null) {
            converter = property.Converter;
        }
        if (converter != null) {
            ITypeDescriptorContext context = new TypeDescriptorContext(this.Site, mConditionTable, property);
            dataGridViewRow.Cells[dataGridViewComboBoxColumnJudgmentFormatType.Index].Value = converter.ConvertTo(
              context, CultureInfo.CurrentUICulture, conditionTableItem.JudgmentFormatType, typeof(string));
        }
    }

    // 条件を表示する
    private void setDataGridViewRowJudgmentCondition(LayoutConditionTableItem conditionTableItem, DataGridViewRow dataGridViewRow) {
        // Same conversion as the format column, using the JudgmentCondition property's converter.
        TypeConverter converter = null;
        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(conditionTableItem, "JudgmentCondition", false);
        if (property != null) {
            converter = property.Converter;
        }
        if (converter != null) {
            ITypeDescriptorContext context = new TypeDescriptorContext(this.Site, mConditionTable, property);
            dataGridViewRow.Cells[dataGridViewComboBoxColumnCondition.Index].Value = converter.ConvertTo(
              context, CultureInfo.CurrentUICulture, conditionTableItem.JudgmentCondition, typeof(string));
        }
    }

    // 判定値の型
    private void setDataGridViewRowJudgmentValueType(LayoutConditionTableItem conditionTableItem, DataGridViewRow dataGridViewRow) {
        // Same conversion as the format column, using the JudgmentValueType property's converter.
        TypeConverter converter = null;
        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(conditionTableItem, "JudgmentValueType", false);
        if (property != null) {
            converter = property.Converter;
        }
        if (converter != null) {
            ITypeDescriptorContext context = new TypeDescriptorContext(this.Site, mConditionTable, property);
            dataGridViewRow.Cells[dataGridViewComboBoxColumnJudgmentValueType.Index].Value = converter.ConvertTo(
              context, CultureInfo.CurrentUICulture, conditionTableItem.JudgmentValueType, typeof(string));
        }
    }

    // 判定値１を表示する
    private void setDataGridViewRowJudgmentValue1(LayoutConditionTableItem conditionTableItem, DataGridViewRow dataGridViewRow) {
        // Character-string values are shown in quotes: abc becomes "abc", "abc" is left as is, and
        // an empty value shows as two quote characters. The validating handler stores the
        // displayed text back into the item, so the item keeps the quoted form until FormClosed
        // strips it.
        String judgmentValue1 = conditionTableItem.JudgmentValue1;
        if (conditionTableItem.JudgmentFormatType == ConditionTableJudgmentFormatTypes.CharacterString) {
            if (!judgmentValue1.StartsWith("\"") || !judgmentValue1.EndsWith("\"")) {
                judgmentValue1 = "\"" + judgmentValue1 + "\"";
            }
        }
        // Value-type rows show the stored text unchanged.
        dataGridViewRow.Cells[dataGridViewTextBoxColumnJudgmentValue1.Index].Value = judgmentValue1;
    }

    // 判定値２の色を更新する
    private void setDataGridViewRowEnableColorudgmentValue2(LayoutConditionTableItem conditionTableItem, DataGridViewRow dataGridViewRow) {
        // A missing item and an item that uses its second value both give white. Only an item
        // whose IsUseValue2 is false gives gray.
        if (conditionTableItem == null) {
            dataGridViewRow.Cells[dataGridViewTextBoxColumnJudgmentValue2.Index].Style.BackColor = mCellColorWhite;
        } else {
            if (conditionTableItem.IsUseValue2){
                dataGridViewRow.Cells[dataGridViewTextBoxColumnJudgmentValue2.Index].Style.BackColor = mCellColorWhite;
            } else {
                dataGridViewRow.Cells[dataGridViewTextBoxColumnJudgmentValue2.Index].Style.BackColor = mCellColorGray;
            }
        }
    }

    /// <summary>
    /// Gets the ActionIsPrintable converter from a new action item, so it works even when the row
    /// has no actions yet. The summary comes from the edited action object when it exists,
    /// otherwise from the item's Actions list. With neither, the cell keeps its current text.
    /// </summary>
    private void setDataGridViewRowActionIsPrintable(LayoutConditionTableItem conditionTableItem, DataGridViewRow dataGridViewRow) {
        TypeConverter converter = null;
        TypeDescriptorContext context = null;
        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(new LayoutConditionTableActionItem(), "ActionIsPrintable", false);
        if (property != null) {
            converter = property.Converter;
            context = new TypeDescriptorContext(this.Site, mConditionTable, property);
        }

        LayoutConditionTableAction layoutConditionTableAction = conditionTableItem.LayoutConditionTableAction;
        if (converter != null && context != null && layoutConditionTableAction != null && layoutConditionTableAction.Items.Count >=0) {
            dataGridViewRow.Cells[dataGridViewButtonColumnAction.Index].Value = getStringActionValueForLayoutConditionTableActionItem(converter,context,layoutConditionTableAction.Items);
        } else if(converter != null && context != null && conditionTableItem.Actions != null && conditionTableItem.Actions.Count >=0 ) {
            dataGridViewRow.Cells[dataGridViewButtonColumnAction.Index].Value = getStringActionValueForLayoutFileConditionTableItemAction(converter, context, conditionTableItem.Actions);
        }
    }

    /// <summary>
    /// Builds one line per action, "&lt;printable text&gt; ： &lt;action item name&gt;", with a
    /// full-width colon between spaces. Lines are joined by NewLine with none after the last, so
    /// two actions give two lines and an empty list gives an empty string.
    /// </summary>
    private string getStringActionValueForLayoutConditionTableActionItem(TypeConverter converter,TypeDescriptorContext context, IList<LayoutConditionTableActionItem> layoutConditionTableActionItem) {
        string retValue = string.Empty;
        for (int i = 0; i < layoutConditionTableActionItem.Count; i++) {
            retValue += (string)converter.ConvertTo(context, CultureInfo.CurrentUICulture, layoutConditionTableActionItem[i].ActionIsPrintable, typeof(string));
            retValue += " ： ";
            retValue += layoutConditionTableActionItem[i].ActionItemName;

            if (i + 1 < layoutConditionTableActionItem.Count) {
                retValue += Environment.NewLine;
            }
        }
        return retValue;
    }

    /// <summary>
    /// Same layout as the action-item summary, but the label comes from ConditionTableActionValue
    /// and the name is looked up through the table's LayoutFinder.
    /// </summary>
    private string getStringActionValueForLayoutFileConditionTableItemAction(TypeConverter converter, TypeDescriptorContext context, List<LayoutFileConditionTableItemAction> layoutFileConditionTableItemActions) {
        string retValue = string.Empty;
        for (int i = 0; i < layoutFileConditionTableItemActions.Count; i++) {
            retValue += (string)converter.ConvertTo(context, CultureInfo.CurrentUICulture, layoutFileConditionTableItemActions[i].ConditionTableActionValue, typeof(string));
            retValue += " ： ";
            retValue += layoutFileConditionTableItemActions[i].getTargetObjectItemName(mConditionTable.LayoutFinder);

            if (i + 1 < layoutFileConditionTableItemActions.Count) {
                retValue += Environment.NewLine;
            }
        }
        return retValue;
    }

    /// <summary>レコード取得</summary>
    /// <param name="index">行インデックス</param>
    /// <returns></returns>
    private LayoutConditionTableItem GetConditionTableItem(int index) {
      // Turns a 0-based grid row into a 1-based record number: row 0 reads GetRecord(1). Returns
      // null when there is no table or no record at that number. Elsewhere the code indexes
      // mConditionTable.Items directly by grid row.
      LayoutConditionTableItem item = (mConditionTable == null) ? null : mConditionTable.GetRecord(index + 1);
      return item;
    }

    private void buttonInsertRows_Click(object sender, EventArgs e) {
        try {
       
            // Errors from the insert are shown in a message box instead of escaping the click
            // handler.
            InsertRows();
        } catch (Exception ex) {
            MessageBox.Show(ex.Message,
                            Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
        }
    }

    private void buttonDeleteRows_Click(object sender, EventArgs e) {
        try {
            // Errors from the removal are shown in a message box instead of escaping the click
            // handler.
            RemoveRows();
        } catch (Exception ex) {
            MessageBox.Show(ex.Message,
                            Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
        }
    }

    private void dataGridViewConditionTable_CellContentClick(object sender, DataGridViewCellEventArgs e) {
      try {
        // Header clicks have row index -1 and are ignored.
        if (e.RowIndex < 0) {
          return;
        }
        if (mConditionTable == null) {
          return;
        }

        // The action editor opens only for rows whose field name resolves to a layout item. Rows
        // with no field or an unknown field do nothing.
        LayoutItem layoutItem = mConditionTable.LayoutFinder.GetLayoutItem(mConditionTable.Items[e.RowIndex].FieldName);
        if (layoutItem == null) {
          return;
        }

        if (e.ColumnIndex == dataGridViewButtonColumnAction.Index) {
                LayoutConditionTableItem conditionTableItem = GetConditionTableItem(e.RowIndex);
                if (conditionTableItem != null) {
                    LayoutConditionTableAction cloneLayoutConditionTableAction = null;
                    if (conditionTableItem.LayoutConditionTableAction != null) {
                        // The editor works on a clone. If it is cancelled, the item's own action
                        // object stays as it was.
                        cloneLayoutConditionTableAction = (LayoutConditionTableAction)conditionTableItem.LayoutConditionTableAction.Clone();
                    }

                    if (cloneLayoutConditionTableAction == null) {
                        // When the item has no edited action object yet, one is built from the
                        // item's file-form Actions list and cloned.
                        cloneLayoutConditionTableAction = (LayoutConditionTableAction)new LayoutConditionTableAction(
                            new LayoutFileConditionTableAction(conditionTableItem.Actions),
                            mConditionTable.LayoutFinder
                            ).Clone();
                    }

                    showActionTableDialog(e.RowIndex, conditionTableItem, cloneLayoutConditionTableAction);
                }
            }

        } catch (Exception ex) {
        MessageBox.Show(ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    private void showActionTableDialog(int rowIndex,LayoutConditionTableItem currentConditionTableItem,LayoutConditionTableAction cloneLayoutConditionTableAction) {
        // The window is modal and disposed by the using block. The row header number is rewritten
        // before the window shows.
        using (ConditionTableActionWindow actionTableDialog = new ConditionTableActionWindow(cloneLayoutConditionTableAction, mConditionTable.LayoutFinder)) {
            DataGridViewRow dataGridViewRow = dataGridViewConditionTable.Rows[rowIndex];
            dataGridViewRow.HeaderCell.Value = (rowIndex + 1).ToString("D", CultureInfo.InvariantCulture);

            DialogResult ret = actionTableDialog.ShowDialog(this);

            // Only OK changes anything. The clone replaces the item's action object, and the cell
            // text is rebuilt from it.
            if (ret == DialogResult.OK) {
                currentConditionTableItem.LayoutConditionTableAction = cloneLayoutConditionTableAction;

                // The summary is emptied when the clone has no items or its first item has an
                // empty name. Otherwise the full multi-line summary is rebuilt with the first
                // item's ActionIsPrintable converter.
                if (cloneLayoutConditionTableAction == null || cloneLayoutConditionTableAction.Items.Count < 1 || cloneLayoutConditionTableAction.Items[0].ActionItemName.Equals(string.Empty)) {
                    dataGridViewRow.Cells[dataGridViewButtonColumnAction.Index].Value = string.Empty;
                } else if (cloneLayoutConditionTableAction.Items.Count > 0) {
                    //update
                    TypeConverter converter = null;
                    TypeDescriptorContext context = null;
                    PropertyDescriptor property = TypeDescriptorUtility.GetProperty(cloneLayoutConditionTableAction.Items[0], "ActionIsPrintable", false);
                    if (property != null) {
                        converter = property.Converter;
                        context = new TypeDescriptorContext(this.Site, mConditionTable, property);
                    }

                    if (converter != null && context != null) {
                        dataGridViewRow.Cells[dataGridViewButtonColumnAction.Index].Value = getStringActionValueForLayoutConditionTableActionItem(converter, context, cloneLayoutConditionTableAction.Items);
                    }
                }

                //Actionアイテムのセットアップ
                cloneLayoutConditionTableAction.SetLayoutFileConditionTableAction();
                mConditionTable.Items[rowIndex].Actions = cloneLayoutConditionTableAction.LayoutFileConditionTableAction.Items;

                // Only this row is resized, because the number of action lines may have changed.
                dataGridViewConditionTable.AutoResizeRow(rowIndex, DataGridViewAutoSizeRowMode.AllCells);
            }
        }
    }

    /// <summary>
    /// Detaches this handler from the finished window and drops the reference.
    /// </summary>
    private void ConditionTableActionWindow_FormClosed(object sender, FormClosedEventArgs e) {
      try {
        mConditionTableActionWindow.FormClosed -= new FormClosedEventHandler(ConditionTableActionWindow_FormClosed);
        mConditionTableActionWindow = null;
      } catch (Exception ex) {
        MessageBox.Show(ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    private void dataGridViewConditionTable_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
      // Cells written by the code during loading must never be blocked.
      if (mDataLoading) {
        return;
      }
      try {
          // With EditOnEnter, any cell click opens an editor. A cell in a fully selected row is
          // not edited, so the row stays selected for cut, copy, move and delete.
          if (dataGridViewConditionTable.Rows[e.RowIndex].Selected) {
              e.Cancel = true;
              return;
          }
        LayoutConditionTableItem item = GetConditionTableItem(e.RowIndex);
        // Empty rows accept only a field name, and only when the row above holds an available
        // item, or the row is the first one. Rows therefore fill from the top with no gaps: with
        // rows 0 and 1 filled, row 2 can be started but row 3 cannot.
        if (item == null) {
          // 新規項目の場合はフィールド名のみ入力可
          bool isPreviousAvailable;
          if (e.RowIndex - 1 >= 0) {
            LayoutConditionTableItem previousItem = GetConditionTableItem(e.RowIndex - 1);
            isPreviousAvailable = (previousItem != null) && previousItem.IsAvailable;
          } else {
            isPreviousAvailable = true;
          }
          if (!isPreviousAvailable) {
            e.Cancel = true;
          } else if (e.ColumnIndex != dataGridViewComboBoxColumnFieldName.Index) {
            e.Cancel = true;
          }
        } else if (e.ColumnIndex == dataGridViewComboBoxColumnJudgmentFormatType.Index) {
          e.Cancel = SetComboBoxJudgmentFormatItems(e.ColumnIndex, e.RowIndex);
        } else if (e.ColumnIndex == dataGridViewComboBoxColumnCondition.Index) {
          e.Cancel = SetComboBoxConditionItems(e.ColumnIndex, e.RowIndex);
        } else if (e.ColumnIndex == dataGridViewComboBoxColumnJudgmentValueType.Index) {
          e.Cancel = SetComboBoxJudgmentValueTypeItems(e.ColumnIndex, e.RowIndex);
        } else if (e.ColumnIndex == dataGridViewTextBoxColumnJudgmentValue1.Index) {
          // Both judgment value cells can be edited only when the row's field name resolves to a
          // layout item.
          if (mConditionTable == null) {
            e.Cancel = true;
          }
          LayoutItem layoutItem = mConditionTable.LayoutFinder.GetLayoutItem(mConditionTable.Items[e.RowIndex].FieldName);
          if (layoutItem == null) {
            e.Cancel = true;
          }
        } else if (e.ColumnIndex == dataGridViewTextBoxColumnJudgmentValue2.Index) {
          if (mConditionTable == null) {
            e.Cancel = true;
          }
          LayoutItem layoutItem = mConditionTable.LayoutFinder.GetLayoutItem(mConditionTable.Items[e.RowIndex].FieldName);
          if (layoutItem == null) {
            e.Cancel = true;
          }
        }
      } catch (Exception ex) {
        MessageBox.Show(ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Fills the one list shared by every cell in the field-name column with the names of layout
    /// field items that may be used in a condition table. Items that are not fields are skipped.
    /// </summary>
    private void SetComboBoxFieldItems() {
        if (mConditionTable == null) {
            return;
        }
        LayoutItemFinder layoutItemFinder = mConditionTable.LayoutFinder;
        if (layoutItemFinder == null) {
            return;
        }

        DataGridViewComboBoxCell.ObjectCollection items = dataGridViewComboBoxColumnFieldName.Items;

        bool isAllowToReferPrinterNo = SylaRio.Properties.Settings.Default.AllowToReferPrinterNo;

        foreach (LayoutItem layoutItem in layoutItemFinder.AllItems) {
            LayoutItemField layoutItemField = layoutItem as LayoutItemField;
            if (layoutItemField == null) {
                continue;
            }
            //レイアウトNOを参照してサムネイル表示エリアが選択されたときは,コンボボックスには列挙しない。
            bool isEnable;
            // Layout number and layout name fields need IsAllowConditionTable, and in a preset
            // layout they must also be referred to.
            if (layoutItemField is LayoutItemLayoutNo || layoutItemField is LayoutItemLayoutName) {
                isEnable = layoutItemField.IsAllowConditionTable && (!layoutItemFinder.IsPresetLayout || layoutItemField.IsReferredTo);
            } else if (layoutItem is LayoutItemPrinterNo) {
                if (isAllowToReferPrinterNo) {
                    isEnable = layoutItemField.IsAllowConditionTable;
                } else {
                    isEnable = false;
                }
           } else {
                isEnable = layoutItemField.IsAllowConditionTable;
            }
            if (isEnable) {
                items.Add(layoutItemField.Name);
            }
        }
    }

    /// <summary>
    /// Fills this one cell's list with the two judgment formats, character string then value. The
    /// return value means "cancel the edit": true when there is no table, the field is unknown or
    /// no converter exists.
    /// </summary>
    private bool SetComboBoxJudgmentFormatItems(int columnIndex, int rowIndex) {
        DataGridViewCell cell = dataGridViewConditionTable[columnIndex, rowIndex];
        DataGridViewComboBoxCell comboBoxCell = cell as DataGridViewComboBoxCell;
        DataGridViewComboBoxCell.ObjectCollection items = comboBoxCell.Items;
        bool ret = true;
        if (mConditionTable == null) {
            return ret;
        }

        LayoutItem layoutItem = mConditionTable.LayoutFinder.GetLayoutItem(mConditionTable.Items[rowIndex].FieldName);
        if (layoutItem == null) {
            return ret;
        }

        // The current value is saved before Clear and assigned back afterwards, so the chosen
        // entry is not lost while the list is rebuilt.
        object value = comboBoxCell.Value;
        items.Clear();

        TypeConverter converter = null;
        TypeDescriptorContext context = null;
        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mConditionTable.Items[rowIndex], "JudgmentFormatType", false);
        if (property != null) {
            converter = property.Converter;
            context = new TypeDescriptorContext(this.Site, mConditionTable, property);
        }
        if (converter != null && context != null) {
            items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentFormatTypes.CharacterString, typeof(string)));
            items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentFormatTypes.Value, typeof(string)));
            ret = false;
        }
        if (!ret && value != null) {
            comboBoxCell.Value = value;
        }

        return ret;
    }

    /// <summary>
    /// The condition list depends on the row's current format: six text conditions for a character
    /// string and eight comparisons for a value. Any other format leaves the list empty and returns
    /// true, which cancels the edit.
    /// </summary>
    private bool SetComboBoxConditionItems(int columnIndex, int rowIndex) {
        DataGridViewCell cell = dataGridViewConditionTable[columnIndex, rowIndex];
        DataGridViewComboBoxCell comboBoxCell = cell as DataGridViewComboBoxCell;
        DataGridViewComboBoxCell.ObjectCollection items = comboBoxCell.Items;
        bool ret = true;
        if (mConditionTable == null) {
            return ret;
        }

        LayoutItem layoutItem = mConditionTable.LayoutFinder.GetLayoutItem(mConditionTable.Items[rowIndex].FieldName);
        if (layoutItem == null) {
            return ret;
        }

        object value = comboBoxCell.Value;
        items.Clear();

        TypeConverter converter = null;
        TypeDescriptorContext context = null;
        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mConditionTable.Items[rowIndex], "JudgmentCondition", false);
        if (property != null) {
            converter = property.Converter;
            context = new TypeDescriptorContext(this.Site, mConditionTable, property);
        }
        if (converter != null && context != null) {
            // The text list begins with Equals, the default that a format change to character
            // string assigns.
            if (mConditionTable.Items[rowIndex].JudgmentFormatType == ConditionTableJudgmentFormatTypes.CharacterString) {
                items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentConditionTypes.Equals, typeof(string)));
                items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentConditionTypes.NotEqual, typeof(string)));
                items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentConditionTypes.ContainsValue, typeof(string)));
                items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentConditionTypes.NotContainsValue, typeof(string)));
                items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentConditionTypes.StartWithAValue, typeof(string)));
                items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentConditionTypes.EndWithAValue, typeof(string)));
                ret = false;
            } else if (mConditionTable.Items[rowIndex].JudgmentFormatType == ConditionTableJudgmentFormatTypes.Value) {
                // The value list begins with LessThanOrEqualTo, the default for a change to value
                // format and for an empty condition entry.
                items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentConditionTypes.LessThanOrEqualTo, typeof(string)));
                items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentConditionTypes.LessThan, typeof(string)));
                items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentConditionTypes.Equals, typeof(string)));
                items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentConditionTypes.NotEqual, typeof(string)));
                items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentConditionTypes.GreaterThanOrEqualTo, typeof(string)));
                items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentConditionTypes.GreaterThan, typeof(string)));
                items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentConditionTypes.BetweenFollowingValues, typeof(string)));
                items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentConditionTypes.ExceptForFollowingValues, typeof(string)));
                ret = false;
            }
        }
        if (!ret && value != null) {
            comboBoxCell.Value = value;
        }

        return ret;
    }

    /// <summary>
    /// Only the Fixed value type is offered, so this column has a single choice whenever the field
    /// resolves.
    /// </summary>
    private bool SetComboBoxJudgmentValueTypeItems(int columnIndex, int rowIndex) {
        DataGridViewCell cell = dataGridViewConditionTable[columnIndex, rowIndex];
        DataGridViewComboBoxCell comboBoxCell = cell as DataGridViewComboBoxCell;
        DataGridViewComboBoxCell.ObjectCollection items = comboBoxCell.Items;
        bool ret = true;
        if (mConditionTable == null) {
            return ret;
        }

        LayoutItem layoutItem = mConditionTable.LayoutFinder.GetLayoutItem(mConditionTable.Items[rowIndex].FieldName);
        if (layoutItem == null) {
            return ret;
        }

        object value = comboBoxCell.Value;
        items.Clear();

        TypeConverter converter = null;
        TypeDescriptorContext context = null;
        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mConditionTable.Items[rowIndex], "JudgmentValueType", false);
        if (property != null) {
            converter = property.Converter;
            context = new TypeDescriptorContext(this.Site, mConditionTable, property);
        }
        if (converter != null && context != null) {
            items.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentValueTypes.Fixed, typeof(string)));
            ret = false;
        }
        if (!ret && value != null) {
            comboBoxCell.Value = value;
        }

        return ret;
    }

    /// <summary>
    /// Rebuilds the three per-row combo lists for a filled row. The cancel result each helper
    /// returns is not needed here.
    /// </summary>
    private void InitializeDataGridView(int rowIndex) {
      SetComboBoxJudgmentFormatItems(dataGridViewComboBoxColumnJudgmentFormatType.Index, rowIndex);
      SetComboBoxConditionItems(dataGridViewComboBoxColumnCondition.Index, rowIndex);
      SetComboBoxJudgmentValueTypeItems(dataGridViewComboBoxColumnJudgmentValueType.Index, rowIndex);
    }

    /// <summary>
    /// Commits the edited text into the item for the column being left, then redraws and resizes
    /// the row from the model, so what is shown always reflects the item after parsing and
    /// defaulting.
    /// </summary>
    private void dataGridViewCondtionTable_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
      if (mDataLoading) {
        return;
      }
      try {
        if (e.ColumnIndex == dataGridViewComboBoxColumnFieldName.Index) {
          cellValidatingDataGridViewComboBoxColumnFieldName(e);
        } else if (e.ColumnIndex == dataGridViewComboBoxColumnJudgmentFormatType.Index) {
          cellValidatingDataGridViewComboBoxColumnJudgmentFormatType(e);
        } else if (e.ColumnIndex == dataGridViewComboBoxColumnCondition.Index) {
          cellValidatingDataGridViewComboBoxColumnCondition(e);
        } else if (e.ColumnIndex == dataGridViewComboBoxColumnJudgmentValueType.Index) {
          cellValidatingDataGridViewComboBoxColumnJudgmentValueType(e);
        } else if (e.ColumnIndex == dataGridViewTextBoxColumnJudgmentValue1.Index) {
          cellValidatingDataGridViewTextBoxColumnJudgmentValue1(e);
        } else if (e.ColumnIndex == dataGridViewTextBoxColumnJudgmentValue2.Index) {
          cellValidatingDataGridViewTextBoxColumnJudgmentValue2(e);
        }

        UpdateDataGridViewConditionTableData(e.RowIndex);
          dataGridViewConditionTable.AutoResizeRow(e.RowIndex, DataGridViewAutoSizeRowMode.AllCells);
        } catch (Exception ex) {
          // On a parse or model error the edit stays open, because the cell is cancelled. A
          // field-name error offers only OK and then reverts the editor text. Other columns let
          // the user pick OK, keeping the typed text to correct, or Cancel, which reverts to the
          // cell's value.
          DialogResult dialogResult;
        if (e.ColumnIndex == dataGridViewComboBoxColumnFieldName.Index) {
            MessageBox.Show(ex.Message,
                            Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
            dialogResult = DialogResult.Cancel;
        } else {
            dialogResult = MessageBox.Show(ex.Message,
                             Properties.Settings.Default.ApplicationTitle,
                             MessageBoxButtons.OKCancel,
                             MessageBoxIcon.Warning);
        }
        if (dialogResult == DialogResult.Cancel) {
            dataGridViewConditionTable.RefreshEdit();
        }
        e.Cancel = true;
      }
    }

    /// <summary>
    /// Applies a chosen field name. An empty row gets a new item at record rowIndex + 1. A named
    /// item is renamed, possibly to empty. An item with no name is passed to AddNewItem along with
    /// the new name. When the name resolves to a layout item, the item's FieldValue is then taken
    /// from the layout's current input value.
    /// </summary>
    private void cellValidatingDataGridViewComboBoxColumnFieldName(DataGridViewCellValidatingEventArgs e) {
      LayoutConditionTableItem item = GetConditionTableItem(e.RowIndex);
      string fieldName = (e.FormattedValue == null) ? null : e.FormattedValue.ToString();
      if (item == null) {
        // 項目無しの場合の処理
        if ((!String.IsNullOrEmpty(fieldName)) && (mConditionTable != null)) {
          item = mConditionTable.AddNewItem(e.RowIndex + 1, fieldName, (LayoutConditionTableItem)null);
        }
      } else if (!String.IsNullOrEmpty(item.FieldName)) {
        // 項目有りの場合の処理
        item.FieldName = fieldName;

      } else if (!String.IsNullOrEmpty(fieldName)) {
        // フィールド名が未定義の場合の処理
        item = mConditionTable.AddNewItem(e.RowIndex + 1, fieldName, item);
      }
      LayoutItem layoutItem = mConditionTable.LayoutFinder.GetLayoutItem(fieldName);
      Layout layout = mConditionTable.LayoutFinder.Layout;
      if (layoutItem != null) {
          item.FieldValue = layout.GetFieldValue(layoutItem, (LayoutItemField)layoutItem, layoutItem.InputValue);
      }
    }

    /// <summary>
    /// Parses the chosen format display text back into the enum with the same converter that
    /// produced it. Empty text counts as character string.
    /// </summary>
    private void cellValidatingDataGridViewComboBoxColumnJudgmentFormatType(DataGridViewCellValidatingEventArgs e) {
      LayoutConditionTableItem item = GetConditionTableItem(e.RowIndex);
      if (item == null) {
        return;
      }

      TypeConverter converter = null;
      PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mConditionTable.Items[e.RowIndex], "JudgmentFormatType", false);
      TypeDescriptorContext context = null;
      if (property != null) {
          converter = property.Converter;
          context = new TypeDescriptorContext(this.Site, mConditionTable, property);
      }

      string strValue;
      if (e.FormattedValue == null || e.FormattedValue.ToString().Equals("")) {
          if (context != null) {
              strValue = (string)converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentFormatTypes.CharacterString, typeof(string));
          } else {
              return;
          }
      } else {
          strValue = e.FormattedValue.ToString();
      }

      if (converter != null) {
        ConditionTableJudgmentFormatTypes type = item.JudgmentFormatType;
        item.JudgmentFormatType = (ConditionTableJudgmentFormatTypes)converter.ConvertFrom(context, CultureInfo.CurrentUICulture, strValue);

        // A format change resets the condition to the first entry of the new format's list, Equals
        // or LessThanOrEqualTo. For example, switching a value row using GreaterThan to character
        // string gives Equals, which the text list contains.
        if (type != item.JudgmentFormatType) {
          switch (item.JudgmentFormatType) {
            case ConditionTableJudgmentFormatTypes.CharacterString:
              item.JudgmentCondition = ConditionTableJudgmentConditionTypes.Equals;
              break;

            case ConditionTableJudgmentFormatTypes.Value:
              item.JudgmentCondition = ConditionTableJudgmentConditionTypes.LessThanOrEqualTo;
              break;
          }
        }
      }
    }

    /// <summary>
    /// Parses the chosen condition text back into the enum. Empty text counts as LessThanOrEqualTo.
    /// </summary>
    private void cellValidatingDataGridViewComboBoxColumnCondition(DataGridViewCellValidatingEventArgs e) {
      LayoutConditionTableItem item = GetConditionTableItem(e.RowIndex);
      if (item == null) {
        return;
      }


      TypeConverter converter = null;
      PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mConditionTable.Items[e.RowIndex], "JudgmentCondition", false);
      TypeDescriptorContext context = null;
      if (property != null) {
          converter = property.Converter;
          context = new TypeDescriptorContext(this.Site, mConditionTable, property);
      }

      string strValue;
      if (e.FormattedValue == null || e.FormattedValue.ToString().Equals("")) {
          if (context != null) {
              strValue = (string)converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentConditionTypes.LessThanOrEqualTo, typeof(string));
          } else {
              return;
          }
      } else {
          strValue = e.FormattedValue.ToString();
      }
      if (converter != null) {
            item.JudgmentCondition = (ConditionTableJudgmentConditionTypes)converter.ConvertFrom(context, CultureInfo.CurrentUICulture, strValue);
      }
    }

    /// <summary>
    /// Parses the chosen value type text. Empty text counts as Fixed, the only type offered.
    /// </summary>
    private void cellValidatingDataGridViewComboBoxColumnJudgmentValueType(DataGridViewCellValidatingEventArgs e) {
      LayoutConditionTableItem item = GetConditionTableItem(e.RowIndex);
      if (item == null) {
        return;
      }

      TypeConverter converter = null;
      PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mConditionTable.Items[e.RowIndex], "JudgmentValueType", false);
      TypeDescriptorContext context = null; 
      if (property != null) {
          converter = property.Converter;
          context = new TypeDescriptorContext(this.Site, mConditionTable, property);
      }

      string strValue;
      if (e.FormattedValue == null || e.FormattedValue.ToString().Equals("")) {
          if (context != null) {
              strValue = (string)converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableJudgmentValueTypes.Fixed, typeof(string));
          } else {
              return;
          }
      } else {
          strValue = e.FormattedValue.ToString();
      }

      if (converter != null) {
        item.JudgmentValueType = (ConditionTableJudgmentValueTypes)converter.ConvertFrom(context, CultureInfo.CurrentUICulture, strValue);
      }
    }

    /// <summary>
    /// Stores the first judgment value exactly as typed, quotes included. Null or empty becomes an
    /// empty string.
    /// </summary>
    private void cellValidatingDataGridViewTextBoxColumnJudgmentValue1(DataGridViewCellValidatingEventArgs e) {
      LayoutConditionTableItem item = GetConditionTableItem(e.RowIndex);
      if (item == null) {
        return;
      }
      string strValue;
      if (e.FormattedValue == null || e.FormattedValue.ToString().Equals("")) {
        strValue = "";
      } else {
        strValue = e.FormattedValue.ToString();
      }

      item.JudgmentValue1 = strValue;
    }

    /// <summary>
    /// Stores the second judgment value exactly as typed. Null or empty becomes an empty string.
    /// </summary>
    private void cellValidatingDataGridViewTextBoxColumnJudgmentValue2(DataGridViewCellValidatingEventArgs e) {
      LayoutConditionTableItem item = GetConditionTableItem(e.RowIndex);
      if (item == null) {
        return;
      }

      string strValue;
      if (e.FormattedValue == null || e.FormattedValue.ToString().Equals("")) {
        strValue = "";
      } else {
        strValue = e.FormattedValue.ToString();
      }

      item.JudgmentValue2 = strValue;
    }

    /// <summary>
    /// Redraws the row again once validation has succeeded. Unlike the validating handler, this one
    /// is not skipped while loading.
    /// </summary>
    private void dataGridViewCondtionTable_CellValidated(object sender, DataGridViewCellEventArgs e) {
      UpdateDataGridViewConditionTableData(e.RowIndex);
    }

    /// <summary>
    /// Swallows grid data errors, such as a combo value missing from its list, and blanks the
    /// offending cell instead of letting the grid throw.
    /// </summary>
    private void dataGridViewConditionTable_DataError(object sender, DataGridViewDataErrorEventArgs e) {
      e.ThrowException = false;
      dataGridViewConditionTable[e.ColumnIndex, e.RowIndex].Value = null;
    }

    #region  Row Operation

    private void buttonUp_Click(object sender, EventArgs e) {
      try {
        // Errors from moving rows up are shown in a message box.
        UpRow();
      } catch (Exception ex) {
        MessageBox.Show(ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    private void buttonDown_Click(object sender, EventArgs e) {
      try {
        // Errors from moving rows down are shown in a message box.
        DownRow();
      } catch (Exception ex) {
        MessageBox.Show(ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Keeps the insert, delete, up and down buttons in step with the selection. Row operations
    /// detach this handler while they reselect rows and call the update once at the end.
    /// </summary>
    private void dataGridViewConditionTable_SelectionChanged(object sender, EventArgs e) {
      try {
        UpdateRowOperationButtons();
      } catch (Exception ex) {
        MessageBox.Show(ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// The context menu items are enabled each time the menu opens, from the same checks the
    /// keyboard shortcuts use.
    /// </summary>
    private void contextMenuStripConditionTable_Opening(object sender, CancelEventArgs e) {
      try {
        toolStripMenuItemCut.Enabled = IsEnabledCut;
        toolStripMenuItemCopy.Enabled = IsEnabledCopy;
        toolStripMenuItemPaste.Enabled = IsEnabledPaste;
      } catch (Exception ex) {
        MessageBox.Show(ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    private void toolStripMenuItemCut_Click(object sender, EventArgs e) {
      try {
        // Errors from cutting are shown in a message box.
        Cut();
      } catch (Exception ex) {
        MessageBox.Show(ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    private void toolStripMenuItemCopy_Click(object sender, EventArgs e) {
      try {
        // Errors from copying are shown in a message box.
        Copy();
      } catch (Exception ex) {
        MessageBox.Show(ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    private void toolStripMenuItemPaste_Click(object sender, EventArgs e) {
        try {
            // Errors from pasting are shown in a message box.
            Paste();
        } catch (Exception ex) {
            MessageBox.Show(ex.Message,
                            Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
        }
    }

     /// <summary>
     /// KeyPreview routes keys here before the grid gets them. Ctrl+X, C and V act on rows only
     /// when no cell editor is active, so an open text editor keeps its own shortcuts.
     /// </summary>
     private void ConditionTableDialog_KeyDown(object sender, KeyEventArgs e) {
      try {

          if (e.Control) {
              switch (e.KeyCode) {
                  case Keys.X:
                      if (dataGridViewConditionTable.EditingControl == null
                          && IsEnabledCut) {
                          Cut();
                      }
                      break;
                  case Keys.C:
                      if (dataGridViewConditionTable.EditingControl == null
                          && IsEnabledCopy) {
                          Copy();
                      }

                      break;
                  case Keys.V:
                      if (dataGridViewConditionTable.EditingControl == null
                          && IsEnabledPaste) {
                          Paste();
                      }
                      break;
                  default:
                      break;
              }
          }
          // Delete empties the selected rows through ClearRows when no editor is active. It is
          // checked separately from the Control combinations.
          switch (e.KeyCode) {
              case Keys.Delete:
                  if (dataGridViewConditionTable.EditingControl == null) {
                      ClearRows();
                  }
                  break;
              default:
                  break;
          }
      } catch (Exception ex) {
        MessageBox.Show(ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    #endregion

    #region  Member Control

    /// <summary>
    /// Stores each column's width and whether its default style wraps, keyed by the column index as
    /// text. seColumnAndRowSettings reads back only the widths. Wrapping of the action column is
    /// set in code.
    /// </summary>
    private void SaveDisplayStatus() {
        ProjectDataColumnSettings columnSettings = mConditionTable.DataColumnSettings;

        foreach (DataGridViewColumn column in this.dataGridViewConditionTable.Columns) {
            string columnIndex = column.Index.ToString(CultureInfo.InvariantCulture);
            columnSettings.SetDataColumnWidth(columnIndex, column.Width);
            bool wrap = column.DefaultCellStyle.WrapMode == DataGridViewTriState.True;
            columnSettings.SetDataColumnWrapMode(columnIndex, wrap);
        }
    }

    /// <summary>
    /// Up and Down are enabled only when the first selected row holds an available item. Up is off
    /// on row 0 and Down on the last grid row, so with 30 rows, index 29 disables Down.
    /// </summary>
    private void UpdateRowOperationButtons() {
        if (mDataLoading) {
            return;
        }

        bool isAvailableInsertRows = IsEnabledInsertRows;
        buttonInsertRows.Enabled = isAvailableInsertRows;

        bool isAvalableDeleteRows = IsEnabledDeleteRows;
        buttonDeleteRows.Enabled = isAvalableDeleteRows;

        int rawIndex;
        LayoutConditionTableItem conditionTableItem;
        DataGridViewSelectedRowCollection rows = dataGridViewConditionTable.SelectedRows;
        if (rows.Count == 0) {
            rawIndex = -1;
            conditionTableItem = null; 
        } else {
            rawIndex = rows[0].Index;
            conditionTableItem = GetConditionTableItem(rawIndex);
        }
        if (conditionTableItem != null) {
            if (conditionTableItem.IsAvailable) {
                buttonUp.Enabled = rawIndex > 0;
                buttonDown.Enabled = rawIndex < dataGridViewConditionTable.Rows.Count - 1;
            } else {
                buttonUp.Enabled = false;
                buttonDown.Enabled = false;
            }
        } else {
            buttonUp.Enabled = false;
            buttonDown.Enabled = false;
        }
    }

    /// <summary>
    /// DataGridViewの画面を更新する
    /// </summary>
    /// <param name="clearSelection"></param>
    private void RefreshGrid(bool clearSelection) {
      // Rebuilds every row from the model after a row operation, with the row count taken from
      // RecordCountMax.
      LayoutConditionTable model = mConditionTable;
      int rowCount = Math.Max(model.RecordCountMax,model.RecordCountMax);
      dataGridViewConditionTable.RowCount = rowCount;
      for (int i = 0; i < rowCount; i++) {
        UpdateDataGridViewConditionTableData(i);
      }
      dataGridViewConditionTable.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
      // The handler is detached while selections are cleared, so the buttons are not recalculated
      // once per row. Callers refresh them afterwards.
      dataGridViewConditionTable.SelectionChanged -= dataGridViewConditionTable_SelectionChanged;
      try {
        if (clearSelection) {
          foreach (DataGridViewRow row in dataGridViewConditionTable.SelectedRows) {
            row.Selected = false;
          }
        }
      } finally {
        dataGridViewConditionTable.SelectionChanged += dataGridViewConditionTable_SelectionChanged;
      }
    }

        #endregion

    #region  印刷設定行入れ替え

    /// <summary>
    /// Insert needs at least one selected cell, and the last entry of the list returned by
    /// GetSortCollection must lie before the last record. Insertion then shifts records down, so it
    /// is enabled only when the last count records have empty field names, count being the number
    /// of selected cells. For example, with RecordCountMax 30 and two selected cells, records 30
    /// and 29 are checked.
    /// </summary>
    private bool IsEnabledInsertRows {
      get {
        bool enabled;
        List<DataGridViewCell> list = dataGridViewConditionTable.GetSortCollection(dataGridViewConditionTable.SelectedCells,true);
        int count = list.Count;
        LayoutConditionTable model = mConditionTable;
        int recordCount = model.RecordCountMax;
        if (count <= 0) {
            enabled = false;
        } else if (list[count - 1].RowIndex >= recordCount - 1) {
            enabled = false;
        } else {
            enabled = true;
            for (int i = 0; i < count; i++) {
                LayoutConditionTableItem item = model.GetRecord(recordCount - i);
                if (item != null && !item.IsEmptyFieldName) {
                    enabled = false;
                    break;
                }
            }
        }
        return enabled;
      }
    }

    /// <summary>
    /// Delete is enabled whenever any cell is selected.
    /// </summary>
    private bool IsEnabledDeleteRows {
      get {
          List<DataGridViewCell> list = dataGridViewConditionTable.GetSortCollection(dataGridViewConditionTable.SelectedCells, true);
          bool enabled = list.Count > 0;
          return enabled;
      }
    }

    private void InsertRows() {
      // 現在セルの編集を終了してからメソッド実行
      if (dataGridViewConditionTable.EditingControl != null) {
        bool ret = dataGridViewConditionTable.EndEditWithValidating();
        if (!ret) {
          return;
        }
      }

      Dictionary<int,LayoutConditionTableItem> dicConditionTableItems = new Dictionary<int,LayoutConditionTableItem>();
      List<DataGridViewRow> dataGridViewRows = new List<DataGridViewRow>();

      // Several selected cells in one row create only one blank item, because the dictionary is
      // keyed by 1-based record number. The matching grid rows are collected in the same order.
      foreach (DataGridViewCell dataGridViewCell in dataGridViewConditionTable.SelectedCells) {
        int index = dataGridViewCell.RowIndex + 1;
        if (!dicConditionTableItems.ContainsKey(index)) {
          dicConditionTableItems[index] = new LayoutConditionTableItem(index, mConditionTable, mConditionTable.LayoutFinder);
          dataGridViewRows.Add(dataGridViewConditionTable.Rows[index-1]);
        }
      }

      {
        List<LayoutConditionTableItem> list = new List<LayoutConditionTableItem>(dicConditionTableItems.Values);
        mConditionTable.InsertRecords(list,dataGridViewRows);
      }
      // After the rebuild the old selection is cleared, and the same grid row objects are selected
      // again with SelectionChanged detached.
      RefreshGrid(true);
      dataGridViewConditionTable.SelectionChanged -= dataGridViewConditionTable_SelectionChanged;
      try {
          foreach (DataGridViewRow dataGridViewRow in dataGridViewRows) {
              dataGridViewRow.Selected = true;
          }
      } finally {
          dataGridViewConditionTable.SelectionChanged += dataGridViewConditionTable_SelectionChanged;
      }
      UpdateRowOperationButtons();
    }

    private void RemoveRows() {
      bool ret;
      // 現在セルの編集を終了してからメソッド実行
      if (dataGridViewConditionTable.EditingControl != null) {
        ret = dataGridViewConditionTable.EndEditWithValidating();
        if (!ret) {
          return;
        }
      }
      LayoutConditionTable model = mConditionTable;
      Dictionary<int,LayoutConditionTableItem> dicConditionTableItems = new Dictionary<int,LayoutConditionTableItem>();
      List<DataGridViewRow> dataGridViewRows = new List<DataGridViewRow>();
      // Collects the existing record for each distinct selected row, keyed by record number, along
      // with its grid row, and passes both lists to RemoveRecords.
      foreach (DataGridViewCell dataGridViewCell in dataGridViewConditionTable.SelectedCells) {
        int index = dataGridViewCell.RowIndex +1;
        if (!dicConditionTableItems.ContainsKey(index)) {
          dicConditionTableItems[index] = model.GetRecord(index);
          dataGridViewRows.Add(dataGridViewConditionTable.Rows[index - 1]);
        }
      }

      {
        List<LayoutConditionTableItem> list = new List<LayoutConditionTableItem>(dicConditionTableItems.Values);
        model.RemoveRecords(list, dataGridViewRows);
      }
      // The selection is kept here, unlike insert and move.
      RefreshGrid(false);
      UpdateRowOperationButtons();
    }
    
    /// <summary>
    /// Passes a copy of each selected record to upRecords, rebuilds the grid, then selects, for
    /// each originally selected row, the row above it (index - 1) and its first cell.
    /// </summary>
    private void UpRow() {
      if (mConditionTable == null) {
        return;
      }

      // 選択されているレコードを取得
      DataGridViewSelectedRowCollection selectedRows = dataGridViewConditionTable.SelectedRows;
      if (selectedRows.Count <= 0) {
        return;
      }

      // 印刷設定更新のリストを作成し、見出しを更新
      Dictionary<int, LayoutConditionTableItem> dicConditionTableItems = new Dictionary<int, LayoutConditionTableItem>();
      List<DataGridViewRow> dataGridViewRows = new List<DataGridViewRow>();
      // Each row object is added, and its record is copied once per record number.
      foreach (DataGridViewRow dataGridViewRow in selectedRows) {
        dataGridViewRows.Add(dataGridViewRow);
        int index = dataGridViewRow.Index + 1;
        if (!dicConditionTableItems.ContainsKey(index)) {
          LayoutConditionTableItem item = mConditionTable.GetRecord(index);
          dicConditionTableItems[index] = new LayoutConditionTableItem(index, item);
        }
      }

      {
        List<LayoutConditionTableItem> list = new List<LayoutConditionTableItem>(dicConditionTableItems.Values);
        mConditionTable.upRecords(list,dataGridViewRows);
      }

      // 画面を更新
      RefreshGrid(true);

      // 選択セルを現行の一個上にする
      dataGridViewConditionTable.SelectionChanged -= dataGridViewConditionTable_SelectionChanged;
      try {
        foreach (DataGridViewRow dataGridViewRow in selectedRows) {
          // 選択列
          dataGridViewConditionTable[0, dataGridViewRow.Index - 1].Selected = true;
          // 選択行
          dataGridViewConditionTable.Rows[dataGridViewRow.Index - 1].Selected = true;
        }
      } finally {
        dataGridViewConditionTable.SelectionChanged += dataGridViewConditionTable_SelectionChanged;
      }
      UpdateRowOperationButtons();
    }

    /// <summary>
    /// Mirrors UpRow: passes copies to downRecords, rebuilds, then selects the row below each
    /// originally selected row (index + 1) and its first cell.
    /// </summary>
    private void DownRow() {
      if (mConditionTable == null) {
        return;
      }

      // 選択されているレコードを取得
      DataGridViewSelectedRowCollection selectedRows = dataGridViewConditionTable.SelectedRows;
      if (selectedRows.Count <= 0) {
        return;
      }

      // 印刷設定更新のリストを作成し、見出しを更新
      Dictionary<int, LayoutConditionTableItem> dicConditionTableItems = new Dictionary<int, LayoutConditionTableItem>();
      List<DataGridViewRow> dataGridViewRows = new List<DataGridViewRow>();
      foreach (DataGridViewRow dataGridViewRow in selectedRows) {
        dataGridViewRows.Add(dataGridViewRow);
        int index = dataGridViewRow.Index + 1;
        if (!dicConditionTableItems.ContainsKey(index)) {
          LayoutConditionTableItem item = mConditionTable.GetRecord(index);
          dicConditionTableItems[index] = new LayoutConditionTableItem(index, item);
        }
      }

      {
        List<LayoutConditionTableItem> list = new List<LayoutConditionTableItem>(dicConditionTableItems.Values);
        mConditionTable.downRecords(list,dataGridViewRows);
      }

      // 画面を更新
      RefreshGrid(true);

      // 選択セルを現行の一個下にする
      dataGridViewConditionTable.SelectionChanged -= dataGridViewConditionTable_SelectionChanged;
      try {
        foreach (DataGridViewRow dataGridViewRow in selectedRows) {
          // 選択列
          dataGridViewConditionTable[0, dataGridViewRow.Index + 1].Selected = true;
          // 選択行
          dataGridViewConditionTable.Rows[dataGridViewRow.Index + 1].Selected = true;
        }
      } finally {
        dataGridViewConditionTable.SelectionChanged += dataGridViewConditionTable_SelectionChanged;
      }
      UpdateRowOperationButtons();
    }

    #endregion

    #region  border Control

    /// <summary>切り取り許可確認</summary>
    /// <returns>切り取り許可があるか</returns>
    private bool IsEnabledCut {
      // Cut acts on whole rows, so it needs at least one fully selected row. Single selected cells
      // are not enough.
      get {
        bool enabled = dataGridViewConditionTable.SelectedRows.Count > 0;
        return enabled;
      }
    }

    /// <summary>コピー許可確認</summary>
    /// <returns>コピー許可があるか</returns>
    private bool IsEnabledCopy {
      // Copy has the same requirement as cut.
      get {
        return IsEnabledCut;
      }
    }

    /// <summary>ペースト許可確認</summary>
    /// <returns>ペースト許可があるか</returns>
    private bool IsEnabledPaste {
      // Paste is enabled only when no text editor is open and the clipboard holds text whose every
      // line fits the grid. The text is split on CRLF, and the empty piece after a trailing CRLF
      // is dropped, so "a\tb\r\n" counts as one line.
      get {
          bool enabled;
          DataGridViewTextBoxEditingControl editingControl = dataGridViewConditionTable.EditingControl as DataGridViewTextBoxEditingControl;
          if (editingControl == null && Clipboard.ContainsText()) {
              string clipboard = Clipboard.GetText();
              string[] lines = clipboard.Split(new string[] { "\r\n" }, StringSplitOptions.None);
              int lineCount = lines.Length;
              if (lineCount > 0 && string.IsNullOrEmpty(lines[lineCount - 1])) {
                  lineCount--;
              }
              List<DataGridViewCell> list = new List<DataGridViewCell>();
              foreach (DataGridViewCell cell in dataGridViewConditionTable.SelectedCells) {
                  list.Add(cell);
              }
              list.Sort((DataGridViewCell x, DataGridViewCell y) => {
                  return x.RowIndex - y.RowIndex;
              });
              enabled = true;
              {
                  int index = -1;
                  // Selected rows must be contiguous after sorting. Any jump of more than one row,
                  // such as rows 2 and 4, disables paste.
                  foreach (DataGridViewCell cell in list) {
                      if (index < 0) {
                          index = cell.RowIndex;
                      } else if (cell.RowIndex > index + 1) {
                          enabled = false;
                          break;
                      } else {
                          index = cell.RowIndex;
                      }
                  }
                  if (list.Count <= 0) {
                      enabled = false;
                  } else {
                      if (enabled) {
                          // There must be at least as many grid rows from the first selected row
                          // to the end as there are clipboard lines.
                          if (dataGridViewConditionTable.Rows.Count - list[0].RowIndex < lineCount) {
                              enabled = false;
                          } else {
                              enabled = false;
                              string[] delimiter = new string[] { CLIPBORD_DELIMITER };
                              for (int i = 0; i < lineCount; i++) {
                                  string line = lines[i];
                                  string[] values = line.Split(delimiter, StringSplitOptions.None);
                                  // A line needs exactly one value per non-action column, six for
                                  // the seven designer columns, or six plus whole groups of action
                                  // values. The group size is the column count of a temporary
                                  // action window that is created only to read that count. Fewer
                                  // values, or a partial group, disables paste.
                                  int columnMaxCount = dataGridViewConditionTable.Columns.Count - 1;
                                  if (values.Length == columnMaxCount) {
                                      enabled = true;
                                  } else if (values.Length > columnMaxCount) {
                                      int surplus = values.Length - columnMaxCount;
                                      using (ConditionTableActionWindow actionDialog = new ConditionTableActionWindow(null, mConditionTable.LayoutFinder)) {
                                          enabled = surplus % actionDialog.dataGridViewConditionTable.ColumnCount == 0;
                                      }
                                      if (!enabled) {
                                          break;
                                      }
                                  } else {
                                      enabled = false;
                                      break;

                                  }
                              }
                          }
                      } else {
                          enabled = false;
                      }
                  }
              }
          } else {
              enabled = false;
          }
          return enabled;
      }
    }

    /// <summary>切り取り処理コマンド</summary>
    /// <returns>void</returns>
    private void Cut() {
      // Does nothing while a text cell is being edited. Otherwise it copies the selected rows,
      // then deletes their records with DeleteRecords and rebuilds the grid.
      DataGridViewTextBoxEditingControl editingControl = dataGridViewConditionTable.EditingControl as DataGridViewTextBoxEditingControl;
      if (editingControl != null) {
        return;
      }

      LayoutConditionTable layoutFileConditionTable = mConditionTable;
      List<LayoutConditionTableItem> layoutFileConditionTableRecords = new List<LayoutConditionTableItem>();
      List<DataGridViewRow> dataGridViewRows = new List<DataGridViewRow>();
      foreach (DataGridViewRow row in dataGridViewConditionTable.SelectedRows) {
        LayoutConditionTableItem record = layoutFileConditionTable.GetRecord(row.Index + 1);
        layoutFileConditionTableRecords.Add(record);
        dataGridViewRows.Add(row);
      }
      Copy(dataGridViewRows);
      layoutFileConditionTable.DeleteRecords(layoutFileConditionTableRecords, dataGridViewRows);
      RefreshGrid(false);
      UpdateRowOperationButtons();
    }

    /// <summary>コピー処理コマンド</summary>
    /// <returns>void</returns>
    private void Copy() {
      // Copies the fully selected rows, in any selection order. The list overload sorts them.
      DataGridViewTextBoxEditingControl editingControl = dataGridViewConditionTable.EditingControl as DataGridViewTextBoxEditingControl;
      if (editingControl != null) {
        return;
      }
      List<DataGridViewRow> dataGridViewRows = new List<DataGridViewRow>();
      foreach (DataGridViewRow row in dataGridViewConditionTable.SelectedRows) {
        dataGridViewRows.Add(row);
      }
      Copy(dataGridViewRows);
    }

    /// <summary>コピー処理コマンド</summary>
    /// <returns>void</returns>
    private void Copy(IList<DataGridViewRow> copyingRows) {
      // Sorting by index makes clipboard lines run top to bottom, whatever order the rows were
      // selected in.
      List<DataGridViewRow> selectedRows = new List<DataGridViewRow>(copyingRows);
      selectedRows.Sort((DataGridViewRow x, DataGridViewRow y) => {
        return x.Index - y.Index;
      });
      int count = selectedRows.Count;
      string clipboardText = string.Empty;
      for (int i = 0; i < count; i++) {
        foreach (DataGridViewCell cell in selectedRows[i].Cells) {
            // The action cell writes four values per action (name, action type, fix-or-reference
            // type, printable flag) instead of its display text. A row with one action therefore
            // gives six plus four, ten values, which matches the group-size check in paste.
            if (selectedRows[i].Cells.IndexOf(cell) == dataGridViewButtonColumnAction.Index) {
                LayoutConditionTableItem conditionTableItem = GetConditionTableItem(cell.RowIndex);
                if (conditionTableItem != null) {
                    LayoutConditionTableAction CloneLayoutConditionTableAction = null;
                    if (conditionTableItem.LayoutConditionTableAction != null) {
                        CloneLayoutConditionTableAction = (LayoutConditionTableAction)conditionTableItem.LayoutConditionTableAction.Clone();
                        foreach (var actionTable in CloneLayoutConditionTableAction.Items) {
                            string actionItemName = actionTable.ActionItemName;
                            if (String.IsNullOrEmpty(actionItemName)) {
                                // An empty action name falls back to the name from
                                // GetActionItemNameWithoutConfermExistItem.
                                actionItemName = actionTable.GetActionItemNameWithoutConfermExistItem;
                            }
                            clipboardText += actionItemName + CLIPBORD_DELIMITER;
                            clipboardText += actionTable.ActionType + CLIPBORD_DELIMITER;
                            clipboardText += actionTable.ActionFixOrReferenceTypes + CLIPBORD_DELIMITER;
                            clipboardText += actionTable.ActionIsPrintable + CLIPBORD_DELIMITER;
                        }
                    }
                }
            } else if (selectedRows[i].Cells.IndexOf(cell) == dataGridViewComboBoxColumnFieldName.Index) {
                // An empty field-name cell falls back to the name from
                // GetFieldNameWithoutConfermExistField, so the name can still be copied when the
                // cell is blank.
                string fieldName = (string)cell.Value;
                if (string.IsNullOrEmpty(fieldName)) {
                    LayoutConditionTableItem conditionTableItem = GetConditionTableItem(cell.RowIndex);
                    if (conditionTableItem != null) {
                        fieldName = conditionTableItem.GetFieldNameWithoutConfermExistField;
                    }
                }
                clipboardText += fieldName + CLIPBORD_DELIMITER;
            } else {
                // Other cells contribute their display value, and a null value adds nothing before
                // the tab.
                clipboardText += cell.Value + CLIPBORD_DELIMITER;
            }
        }
        // Drops the tab after the last value of the row and ends the line with CRLF, so every
        // line, the last included, ends in CRLF.
        clipboardText = clipboardText.Remove(clipboardText.Length - CLIPBORD_DELIMITER.Length, CLIPBORD_DELIMITER.Length);
        clipboardText += "\r\n";
      }
      // Nothing is put on the clipboard when no rows were copied.
      if (!string.IsNullOrEmpty(clipboardText)) {
        Clipboard.SetText(clipboardText);
      }
    }

    /// <summary>
    /// Writes clipboard lines into consecutive records starting at the topmost selected row. The
    /// selection must be contiguous, and there must be enough rows below it, or the method returns
    /// without any change.
    /// </summary>
    private void Paste() {
        DataGridViewTextBoxEditingControl editingControl = dataGridViewConditionTable.EditingControl as DataGridViewTextBoxEditingControl;
        if (editingControl != null) {
            return;
        }

        List<DataGridViewCell> selectedCells = new List<DataGridViewCell>();
        foreach (DataGridViewCell cell in dataGridViewConditionTable.SelectedCells) {
            selectedCells.Add(cell);
        }
        selectedCells.Sort((DataGridViewCell x, DataGridViewCell y) => {
            return x.RowIndex - y.RowIndex;
        });
        {
            int index = -1;
            foreach (DataGridViewCell cell in selectedCells) {
                if (index < 0) {
                    index = cell.RowIndex;
                } else if (cell.RowIndex > index + 1) {
                    return;
                } else {
                    index = cell.RowIndex;
                }
            }
            if (selectedCells.Count <= 0) {
                return;
            }
        }
        int startRow = selectedCells[0].RowIndex;

        string clipboardText = Clipboard.GetText();
        if (clipboardText == null) {
            return;
        }
        string[] lines = clipboardText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        int lineCount = lines.Length;
        // A trailing CRLF leaves an empty last piece, which is not counted as a line.
        if (lineCount > 0 && string.IsNullOrEmpty(lines[lineCount - 1])) {
            lineCount--;
        }
        if (lineCount <= 0) {
            return;
        }

        // 編集可能な行数
        int lastrow = dataGridViewConditionTable.Rows.Count;

        // 行数不足時は行追加しない
        if (lastrow - startRow < lineCount) {
            return;
        }

        // 貼付可能な選択データ
        List<LayoutConditionTableItem> items = new List<LayoutConditionTableItem>();

        string[] delimiter = new string[] { CLIPBORD_DELIMITER };
        int maxNumberOfColumns = dataGridViewConditionTable.Columns.Count - 1;
        for (int i = 0; i < lineCount; i++) {
            string line = lines[i];
            string[] values = line.Split(delimiter, StringSplitOptions.None);
            string[] texts = new string[maxNumberOfColumns];
            int valuesIndex = 0;
            // The first six values fill the base columns and missing ones become empty strings.
            // The field name is converted from display form to file form through the table's
            // LayoutFinder, and the others are used as they are.
            for (int j = 0; j < texts.Length; j++) {
                if (j < values.Length) {
                    if (j == 0) {
                        string convertToOrFromDisplay = DalleTro.Elements.LayoutItemField.ConvertReferenceFieldNameFromDisplayToFile(values[j], mConditionTable.LayoutFinder);
                        texts[j] = convertToOrFromDisplay;
                    } else {
                        texts[j] = values[j];
                    }
                } else {
                    texts[j] = string.Empty;
                }
                valuesIndex = j;
            }
            // valuesIndex now points at the first action value, index six.
            valuesIndex++;

            List<string[]> parameterActions = new List<string[]>();
            //action切り捨て無しモード
            if (values.Length > texts.Length) {
                using (ConditionTableActionWindow actionTableDialog = new ConditionTableActionWindow(null, mConditionTable.LayoutFinder)) {
                    // Extra values are cut into groups the size of the action window's column
                    // count, and a short final group is padded with empty strings. For example,
                    // five extra values with a group size of four give two groups, the second
                    // holding one value and three blanks.
                    while (values.Length > valuesIndex) {
                        string[] actionParameterArray = new string[actionTableDialog.dataGridViewConditionTable.ColumnCount];
                        for (int k = 0; k < actionTableDialog.dataGridViewConditionTable.ColumnCount; k++) {
                            if (k + valuesIndex < values.Length) {
                                actionParameterArray[k] = values[k + valuesIndex];
                            } else {
                                actionParameterArray[k] = string.Empty;
                            }
                        }
                        valuesIndex = valuesIndex + actionTableDialog.dataGridViewConditionTable.ColumnCount;
                        parameterActions.Add(actionParameterArray);
                    }
                }
            }

            // Builds a new item for record startRow + i + 1 from the base texts and the action
            // groups.
            LayoutConditionTableItem item = new LayoutConditionTableItem(startRow + i + 1, mConditionTable, mConditionTable.LayoutFinder, texts, parameterActions);
            items.Add(item);
        }

        {
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (LayoutConditionTableItem item in items) {
                rows.Add(dataGridViewConditionTable.Rows[item.RecordNo - 1]);
            }
            // SetRecord replaces the targeted records. The full redraw then rebuilds the 30 rows
            // before the pasted rows are selected again with SelectionChanged detached.
            mConditionTable.SetRecord(items, rows);
            UpdateDataGridViewConditionTableData();
            // 貼付したセルを選択
            dataGridViewConditionTable.SelectionChanged -= dataGridViewConditionTable_SelectionChanged;
            try {
                foreach (DataGridViewRow row in rows) {
                    row.Selected = true;
                }
            } finally {
                dataGridViewConditionTable.SelectionChanged += dataGridViewConditionTable_SelectionChanged;
            }
            UpdateRowOperationButtons();
        }
    }

    /// <summary>削除処理コマンド</summary>
    /// <returns>void</returns>
    private void ClearRows() {
      // Ignored while a text editor is open, so Delete there removes only text.
      DataGridViewTextBoxEditingControl editingControl = dataGridViewConditionTable.EditingControl as DataGridViewTextBoxEditingControl;
      if (editingControl != null) {
        return;
      }

      LayoutConditionTable model = mConditionTable;
      List<LayoutConditionTableItem> list = new List<LayoutConditionTableItem>();
      List<DataGridViewRow> dataGridViewRows = new List<DataGridViewRow>();
      // Passes each fully selected row's record and grid row to ClearRecords. The grid is then
      // rebuilt and the selection kept.
      foreach (DataGridViewRow row in dataGridViewConditionTable.SelectedRows) {
        LayoutConditionTableItem record = model.GetRecord(row.Index + 1);
        list.Add(record);
        dataGridViewRows.Add(row);
      }
      model.ClearRecords(list, dataGridViewRows);
      RefreshGrid(false);
      UpdateRowOperationButtons();
    }

      /// <summary>
      /// Wrapped text needs a different height when a column's width changes, so every row is
      /// resized.
      /// </summary>
      private void dataGridViewConditionTable_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e) {
          dataGridViewConditionTable.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
      }

      #endregion

  }  
}
