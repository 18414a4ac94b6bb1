/*
 * Adds undo and redo to the import settings dialog. InitializeUndo attaches handlers that push the
 * value from before each user change onto mUndoList. Ctrl+Z and Ctrl+Y pass the dialog itself to
 * the history. The public property setters restore values inside ApplyWithoutUndo, so restoring
 * does not record a new step. The mUndoSuspended flag, declared in the main part, is the state
 * both parts share: any code that sets controls without it set produces undo steps.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Files;

namespace SylaRio
{
    /// <summary>
    /// 取り込み設定ダイアログの元に戻す/やり直し (ExtraUndo)。
    /// 区切りの形式、項目名の行、自動採番、既存データの扱い、項目の対応表の変更を 1 つずつ記録し、
    /// Ctrl+Z で元に戻し、Ctrl+Y でやり直します。
    /// </summary>
    public partial class ImportSettingsDialog
    {
        /// <summary>
        /// 元に戻す/やり直しの履歴
        /// </summary>
        private readonly ExtraUndo mUndoList = new ExtraUndo();

        /// <summary>
        /// 編集を始めたときの項目の対応表 (値が変わったときに元に戻す手順として記録する)
        /// </summary>
        private DataTable mDataBeforeEdit;

        #region Properties used by the undo history
        /// <summary>
        /// 元に戻す/やり直しの履歴
        /// </summary>
        public ExtraUndo UndoList
        {
            get { return this.mUndoList; }
        }

        /// <summary>
        /// 区切りの形式
        /// </summary>
        public TextMergeType TextMergeType
        {
            get { return this.SelectedTextMergeType; }
            // The radio buttons' CheckedChanged handlers still run, so the preview is rebuilt.
            // Only the undo recording is suppressed.
            set { this.ApplyWithoutUndo(delegate { this.SetTextMergeType(value); }); }
        }

        /// <summary>
        /// 取り込みの方法 (ファイルの行を順に並べる方法だけ)
        /// </summary>
        public LayoutTextMerge.ImportMethodTypes Method
        {
            // Always reports Array, and the setter discards any value given.
            get { return LayoutTextMerge.ImportMethodTypes.Array; }
            set { }
        }

        /// <summary>
        /// 先頭の行を項目名として使うかどうか
        /// </summary>
        public bool UseHeader
        {
            get { return this.checkBoxUseHeader.Checked; }
            // Restoring the check fires CheckedChanged, and the handler sees the suppression flag
            // and records nothing.
            set { this.ApplyWithoutUndo(delegate { this.checkBoxUseHeader.Checked = value; }); }
        }

        /// <summary>
        /// 自動採番するかどうか
        /// </summary>
        public bool AutomaticNumbering
        {
            get { return this.checkBoxAutomaticNumbering.Checked; }
            set { this.ApplyWithoutUndo(delegate { this.checkBoxAutomaticNumbering.Checked = value; }); }
        }

        /// <summary>
        /// 既存データの扱い (取り込みの種類ごとに、その呼び出し元が調べる値)
        /// </summary>
        public ExistingDataHandlingType ExistingDataHandling
        {
            get
            {
                // The same lookup as the standalone dialog, keyed by this dialog's Usage.
                return this.radioButtonRemove.Checked
                    ? ImportExistingDataHandlingDialog.GetRemoveValue(this.Usage) : ImportExistingDataHandlingDialog.GetUpdateValue(this.Usage);
            }
            set
            {
                this.ApplyWithoutUndo(delegate
                {
                    // The same rule as the constructor: any value other than the update value
                    // leaves Remove checked.
                    this.radioButtonUpdate.Checked = (value == ImportExistingDataHandlingDialog.GetUpdateValue(this.Usage));
                    this.radioButtonRemove.Checked = !this.radioButtonUpdate.Checked;
                });
            }
        }

        /// <summary>
        /// 既存データの扱いの値を決める画面
        /// </summary>
        private ImportExistingDataHandlingDialog.UsageTypes Usage
        {
            get
            {
                // Any setting type other than PresetDataImport is treated as PresetTable.
                return (this.mSettingType == SettingType.PresetDataImport)
                    ? ImportExistingDataHandlingDialog.UsageTypes.PresetData : ImportExistingDataHandlingDialog.UsageTypes.PresetTable;
            }
        }

        /// <summary>
        /// 項目の対応表 (取り込み先の項目、ファイルの項目名、項目番号、開始位置、長さ) の写し。
        /// 設定すると、同じ行数の表の値を対応表に書き戻します。
        /// </summary>
        public DataTable DataTable
        {
            get
            {
                // Each call builds a new table, so a snapshot is not affected by later edits in
                // the grid.
                DataTable table = new DataTable("ImportItems");
                table.Locale = CultureInfo.InvariantCulture;
                foreach (DataGridViewColumn column in this.dataGridViewItems.Columns)
                {
                    // All columns are strings named after the grid columns, so column i of the
                    // table matches cell i of each row.
                    table.Columns.Add(column.Name, typeof(string));
                }
                foreach (DataGridViewRow row in this.dataGridViewItems.Rows)
                {
                    DataRow dataRow = table.NewRow();
                    for (int i = 0; i < table.Columns.Count; i++)
                    {
                        // Convert.ToString turns a null cell into an empty string, so empty cells
                        // compare equal to empty cells from before an edit.
                        dataRow[i] = Convert.ToString(row.Cells[i].Value, CultureInfo.InvariantCulture);
                    }
                    table.Rows.Add(dataRow);
                }
                return table;
            }
            set
            {
                // A null table is ignored and changes nothing.
                if (value == null)
                {
                    return;
                }
                this.ApplyWithoutUndo(delegate
                {
                    // Only the overlap is written back. A table of 3 rows applied to a grid of 5
                    // rows updates rows 0 to 2 and leaves rows 3 and 4 as they are.
                    int rowCount = Math.Min(value.Rows.Count, this.dataGridViewItems.Rows.Count);
                    int columnCount = Math.Min(value.Columns.Count, this.dataGridViewItems.Columns.Count);
                    for (int r = 0; r < rowCount; r++)
                    {
                        for (int c = 0; c < columnCount; c++)
                        {
                            // Cells get the stored strings even where they held numbers before.
                            // buttonOK reads every cell through Convert.ToString, so it accepts
                            // both.
                            this.dataGridViewItems.Rows[r].Cells[c].Value = value.Rows[r][c];
                        }
                    }
                });
            }
        }
        #endregion

        /// <summary>
        /// Sets controls without recording the change as a new undo step (undo, redo, SetImportFile).
        /// </summary>
        private void ApplyWithoutUndo(MethodInvoker change)
        {
            // The previous flag is restored instead of cleared, so nested calls (an undo that
            // calls property setters, which call this again) keep recording off until the
            // outermost call ends. The finally block restores it even if the change throws.
            bool suspended = this.mUndoSuspended;
            this.mUndoSuspended = true;
            try
            {
                change();
            }
            finally
            {
                this.mUndoSuspended = suspended;
            }
        }

        /// <summary>
        /// Records each user change from now on.
        /// </summary>
        partial void InitializeUndo()
        {
            // One switch fires two events, one from the button losing its check and one from the
            // button gaining it. The handler records only the first.
            this.radioButtonFixed.CheckedChanged += new EventHandler(this.UndoTextMergeType_CheckedChanged);
            this.radioButtonTab.CheckedChanged += new EventHandler(this.UndoTextMergeType_CheckedChanged);
            this.radioButtonComma.CheckedChanged += new EventHandler(this.UndoTextMergeType_CheckedChanged);
            this.checkBoxUseHeader.CheckedChanged += delegate
            {
                if (!this.mUndoSuspended)
                {
                    // The event fires after the change, so the value from before it is the inverse
                    // of the current check.
                    this.mUndoList.AddUseHeaderUndoOperation(!this.checkBoxUseHeader.Checked, true);
                }
            };
            this.checkBoxAutomaticNumbering.CheckedChanged += delegate
            {
                if (!this.mUndoSuspended)
                {
                    this.mUndoList.AddAutomaticNumberingUndoOperation(!this.checkBoxAutomaticNumbering.Checked, true);
                }
            };
            // The value is inverted for the same reason: if Remove is now checked, the previous
            // choice was the update value.
            this.radioButtonRemove.CheckedChanged += delegate
            {
                // Remove and Update change together; the step is recorded once, from Remove.
                if (!this.mUndoSuspended)
                {
                    this.mUndoList.AddExistingDataHandlingUndoOperation(
                        this.radioButtonRemove.Checked
                            ? ImportExistingDataHandlingDialog.GetUpdateValue(this.Usage) : ImportExistingDataHandlingDialog.GetRemoveValue(this.Usage), true);
                }
            };
            // The snapshot is taken before the edit starts, so it holds the old value of the cell
            // being edited.
            this.dataGridViewItems.CellBeginEdit += delegate { this.mDataBeforeEdit = this.DataTable; };
            this.dataGridViewItems.CellEndEdit += new DataGridViewCellEventHandler(this.UndoItems_CellEndEdit);
        }

        /// <summary>
        /// The button that loses its check reports the type before the change.
        /// </summary>
        private void UndoTextMergeType_CheckedChanged(object sender, EventArgs e)
        {
            // Returning on the newly checked button means each switch records one step. Example:
            // switching from Tab to Comma records TabSeparated from the Tab button.
            RadioButton button = (RadioButton)sender;
            if (this.mUndoSuspended || button.Checked)
            {
                return;
            }
            // Any button other than Fixed or Comma is taken to be Tab.
            TextMergeType before = (button == this.radioButtonFixed) ? TextMergeType.Fixed
                : (button == this.radioButtonComma) ? TextMergeType.CommaSeparated : TextMergeType.TabSeparated;
            this.mUndoList.AddTextMergeTypeUndoOperation(before, true);
        }

        /// <summary>
        /// A cell whose value changed is one undo step holding the table before the edit.
        /// </summary>
        private void UndoItems_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The snapshot is cleared so that it serves one edit only.
            DataTable before = this.mDataBeforeEdit;
            this.mDataBeforeEdit = null;
            // A row index outside the snapshot has no old value to compare with, so no step is
            // recorded.
            if (this.mUndoSuspended || before == null || e.RowIndex < 0 || e.RowIndex >= before.Rows.Count)
            {
                return;
            }
            string oldValue = Convert.ToString(before.Rows[e.RowIndex][e.ColumnIndex], CultureInfo.InvariantCulture);
            string newValue = Convert.ToString(this.dataGridViewItems.Rows[e.RowIndex].Cells[e.ColumnIndex].Value, CultureInfo.InvariantCulture);
            // Entering and leaving a cell without changing its text records nothing.
            if (oldValue != newValue)
            {
                this.mUndoList.AddDataUndoOperation(before, true);
            }
        }

        /// <summary>
        /// Ctrl+Z で元に戻し、Ctrl+Y でやり直します (セルの編集中はその文字の編集に任せます)。
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While a cell is being edited, Ctrl+Z and Ctrl+Y go to the base handling, so they act
            // on the text in that cell.
            if (!this.dataGridViewItems.IsCurrentCellInEditMode)
            {
                if (keyData == (Keys.Control | Keys.Z))
                {
                    if (this.mUndoList.CanUndoOperation())
                    {
                        // The undo runs with recording off, so the controls it restores do not
                        // push new steps through their event handlers.
                        this.ApplyWithoutUndo(delegate { this.mUndoList.UndoOperation(this); });
                    }
                    // The key counts as handled even when the history is empty, so it never
                    // reaches other handlers.
                    return true;
                }
                if (keyData == (Keys.Control | Keys.Y))
                {
                    if (this.mUndoList.CanRedoOperation())
                    {
                        // The redo runs with recording off for the same reason as the undo.
                        this.ApplyWithoutUndo(delegate { this.mUndoList.RedoOperation(this); });
                    }
                    return true;
                }
            }
            // Other keys, and any key while a cell is in edit mode, get the normal form
            // processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
