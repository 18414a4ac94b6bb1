/*
 * Provides the bulk find-and-replace and the file-import paths of the preset table data entry
 * dialog. ReplaceAll walks the grid cell by cell and builds the replacement for each matching cell
 * with GetReplacedString, which relies on IsMeetSearchCondition. It validates every result and
 * checks preset number clashes before anything is written, so a failure leaves the grid untouched.
 * LoadImportFile and LoadImportFileAlwaysExistingDataDelete read a CSV or tab file into a
 * DataTable, either replacing PresetTableDataTable or merging into a copy of it through
 * UpdateImportedData and GetValidPresetNoDataRow. Both then reset mImportErrorDictionary, rebind
 * the grid, run ImportDataCheck, and rebuild the error map from its exceptions with
 * setImportErrorDictionary.
 */
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Projects;
using SylaRio.Language;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace SylaRio
{
    /// <summary>
    /// Dialog class to create preset table setting.
    /// </summary>
    public partial class PresetTableDataEntryDialog : Form, ISearchReplace
    {
        #region ISearchReplace members

        /// <summary>
        /// 置き換え実行メソッド
        /// ユーザー判断による置き換えはToolStripMenuItemCheckedが呼ぶSearchWindowでハンドリングし、当メソッドは使わない。
        /// 以前はユーザー判断による置き換えと、全置き換えをいっしょにやってたけど、
        /// UI考慮のためユーザー判断による置き換えは別にしました。
        /// 当メソッドは仕様上はDataGrid内に検索対象がいくつかあったとしても、それらを１度に置き換えることになっている。
        /// ユーザー判断による置き換えソースは、SearchWindow.csのOnToolStripButtonCheckedのcase 置換:以下をご参照ください。
        /// </summary>
        /// <param name="targetColumns">置き換え対象のColumn一覧</param>
        /// <param name="searchString">置き換え対象文字列</param>
        /// <param name="replaceString">置き換え文字列</param>
        /// <param name="compareOption">置き換え時のCompareOption</param>
        /// <param name="exactMatch">完全一致</param>
        /// <exception cref="PresetStoreTableAccessException">置き換え結果がPresetStoreTableにロックがかかっていて編集できない時。</exception>
        /// <exception cref="PresetStoreNameDuplicatedException">置き換え結果がKEYプリセット記憶表の存在しない名称になっていた時。置き換えできないのでいちいち置き換え先を選べというメッセージ付きでthrowする。</exception>
        /// <exception cref="RegistrationMasterAccessException">置き換え結果が登録マスタにロックがかかっていて編集できない時。</exception>
        /// <exception cref="RegistrationMasterNotFoundException">置き換え結果が登録マスタの存在しない名称になっていた時。置き換えできないのでいちいち置き換え先を選べというメッセージ付きでthrowする。</exception>
        public void ReplaceAll(DataGridViewColumn[] targetColumns, string searchString, string replaceString, CompareOptions compareOption, bool exactMatch)
        {
            // Any cell still being edited is committed first, so that the scan below reads the
            // value the user typed rather than the value stored before editing.
            if (this.dataGridViewPresetTableData.EditingControl != null)
            {
                bool validateResult = this.dataGridViewPresetTableData.EndEditWithValidating();
                if (!validateResult)
                {
                    // If validation rejects the pending edit, the dialog takes focus back and
                    // nothing is searched or replaced.
                    this.Activate();
                    return;
                }
            }

            // Definitions are indexed by grid column index throughout this region, so the grid's
            // columns are assumed to line up one-to-one with AllDefinitions.
            IList<PresetTableDefinition> definitions = this.mPresetTable.AllDefinitions;
            DataGridViewCell firstCell;
            // The top-left cell is both the start of the scan and its end marker; an empty grid
            // leaves it null, which skips the scan entirely.
            if (this.dataGridViewPresetTableData.Rows.Count > 0 && this.dataGridViewPresetTableData.Columns.Count > 0)
            {
                firstCell = this.dataGridViewPresetTableData[0, 0];
            }
            else
            {
                firstCell = null;
            }
            // Maps each matching cell to its replacement text; nothing is written to the grid
            // until every entry has passed validation.
            Dictionary<DataGridViewCell, string> replacedCells = new Dictionary<DataGridViewCell, string>();
            // The original cursor is restored in the finally block, so an exception from
            // validation cannot leave the wait cursor showing.
            Cursor orgCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Finds the column holding the preset number. If no definition has type PresetNo,
                // column 0 is used as the key column.
                int keyColumnIndex = 0;
                for (int i = 0; i < definitions.Count; i++)
                {
                    if (definitions[i].DefinitionType == PresetTableDefinitionTypes.PresetNo)
                    {
                        keyColumnIndex = i;
                        break;
                    }
                }

                // 置き換え済みのNoを持つセルのリストを作る。
                List<DataGridViewCell> replacedNoCells = new List<DataGridViewCell>();

                #region "置き換え可能か調べる"

                // First pass: visit every cell once, compute its replacement and validate it,
                // without changing any data.
                DataGridViewCell searchStart = firstCell;
                bool loopEcecuted = false;
                // loopEcecuted lets the first iteration run even though searchStart equals
                // firstCell at that point; afterwards the loop ends when GetNextCell returns null
                // or comes back to firstCell.
                while (searchStart != null && (loopEcecuted == false || searchStart != firstCell))
                {
                    loopEcecuted = true;
                    // A null result means the cell is outside the target columns, is on the
                    // new-row line, or does not match the search.
                    string replacedValue = GetReplacedString(searchStart, targetColumns, searchString, replaceString, compareOption, exactMatch, definitions);

                    if (replacedValue != null)
                    {
                        try
                        {
                            // The call is made with false as its third argument. If it throws, no
                            // cell has been changed yet.
                            ValidateCell(searchStart, replacedValue, false);
                        }
                        catch
                        {
                            // Before the exception is passed on, the offending cell is made the
                            // only selected cell and the current cell, so the caller's error
                            // message points at it.
                            this.dataGridViewPresetTableData.ClearSelection();
                            searchStart.Selected = true;
                            this.dataGridViewPresetTableData.CurrentCell = searchStart;
                            throw;
                        }

                        // Noだったら置き換え済みのNoを持つセルのリストに追加。
                        replacedCells[searchStart] = replacedValue;
                        // Replacements in the preset number column are also gathered separately,
                        // because a new number must not clash with the numbers of the other rows.
                        if (searchStart.ColumnIndex == keyColumnIndex)
                        {
                            replacedNoCells.Add(searchStart);
                        }
                    }

                    // Moves to the next cell in SearchWindow's visiting order. Reaching firstCell
                    // again is turned into null to end the loop.
                    searchStart = SearchWindow.GetNextCell(searchStart);
                    if (searchStart == firstCell)
                    {
                        searchStart = null;
                    }
                }

                // 置き換え後のNoのリストを作る。
                List<DataRow> replacedNoDataRows = new List<DataRow>();
                // Builds the list of data rows whose preset number is not being replaced, meaning
                // every bound row except the new-row line and rows whose key cell is in
                // replacedCells. These rows keep their current numbers and are what each new
                // number is compared against.
                foreach (DataGridViewRow gridViewRow in this.dataGridViewPresetTableData.Rows)
                {
                    if (!gridViewRow.IsNewRow)
                    {
                        DataRowView dataRowView = gridViewRow.DataBoundItem as DataRowView;
                        DataRow row = (dataRowView == null) ? null : dataRowView.Row;
                        DataGridViewCell cell = gridViewRow.Cells[keyColumnIndex];
                        // Rows whose DataBoundItem is not a DataRowView have no DataRow and are
                        // left out of the comparison.
                        if (row != null && !replacedCells.ContainsKey(cell))
                        {
                            replacedNoDataRows.Add(row);
                        }
                    }
                }

                // 置き換え済みNoと置き換え後Noが重複しているものがあったらエラーにする
                foreach (DataGridViewCell cell in replacedNoCells)
                {
                    // Each replaced number is checked against the unchanged rows, with its own row
                    // passed as the one to exclude.
                    string replacedValue = replacedCells[cell];
                    DataRowView dataRowView = cell.OwningRow.DataBoundItem as DataRowView;
                    DataRow excludeRow = (dataRowView == null) ? null : dataRowView.Row;

                    try
                    {
                        int newPresetNo;
                        // NumberStyles.None accepts plain digits only, so "12" parses but " 12" or
                        // "-1" does not. A value that does not parse skips the duplicate check
                        // here.
                        bool result = Int32.TryParse(replacedValue, NumberStyles.None, CultureInfo.InvariantCulture, out newPresetNo);
                        if (result)
                        {
                            // The column header text is passed along, for use in any exception
                            // CheckDuplicatePresetNo raises.
                            this.mPresetTable.CheckDuplicatePresetNo(newPresetNo, excludeRow, replacedNoDataRows, cell.OwningColumn.HeaderText);
                        }
                    }
                    catch
                    {
                        // As in the first pass, the clashing cell is selected and made current
                        // before the exception propagates.
                        this.dataGridViewPresetTableData.ClearSelection();
                        cell.Selected = true;
                        this.dataGridViewPresetTableData.CurrentCell = cell;
                        throw;
                    }
                }

                #endregion

                #region "置き換え実行"
                // Second pass, reached only after every replacement has been validated. The user
                // confirms the count before anything is written.
                if (replacedCells.Count > 0)
                {
                    string confirmationMessage = String.Format(MessageString.ReplacementConfirmation, replacedCells.Count);
                    DialogResult confirmationResult = MessageBox.Show(confirmationMessage, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // A Yes/No box returns Yes or No, so only Yes proceeds. Answering No returns
                    // at once, and neither summary message below is shown.
                    if (confirmationResult != DialogResult.OK && confirmationResult != DialogResult.Yes)
                    {
                        return;
                    }
                    // Each row is wrapped in BeginEdit/EndEdit around its cell write. Cells whose
                    // row is not a DataRowView are skipped, although they are still counted in the
                    // messages below.
                    foreach (DataGridViewCell cell in replacedCells.Keys)
                    {
                        DataRowView dataRowView = cell.OwningRow.DataBoundItem as DataRowView;
                        if (dataRowView != null)
                        {
                            dataRowView.Row.BeginEdit();
                            cell.Value = replacedCells[cell];
                            dataRowView.Row.EndEdit();
                            // A cell's import-error mark is cleared only when the new value is
                            // non-empty, so a replacement that blanks a cell keeps any mark it
                            // had.
                            if (!String.IsNullOrEmpty(replacedCells[cell]))
                            {
                                deleteErrorDictionary(cell);
                            }
                        }
                    }
                }
                #endregion
            }
            finally
            {
                // The cursor is restored on every path, including the early return when the user
                // declines.
                Cursor.Current = orgCursor;
            }
            // An empty replacedCells means no cell matched, and the not-found message is shown;
            // otherwise the number of replaced cells is reported.
            if (replacedCells.Count <= 0)
            {
                MessageBox.Show(MessageString.SearchStringNotFound, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                string message = String.Format(CultureInfo.InvariantCulture, MessageString.MultipleItemsWereReplaced, replacedCells.Count);
                MessageBox.Show(message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// テーブル検索対象セル、検索対象セルか、検索条件にマッチしているかを調べる。
        /// </summary>
        /// <param name="cell">検索対象DataGridViewセル</param>
        /// <param name="targetColumns">検索対象カラムのコレクション</param>
        /// <param name="searchString">置き換え対象文字列</param>
        /// <param name="compareOption">置き換え時のCompareOption</param>
        /// <param name="exactMatch">完全一致</param>
        /// <param name="definitions">プリセット記憶表定義情報）</param>
        /// <returns>マッチしかどうか。</returns>
        private bool IsMeetSearchCondition(DataGridViewCell cell, DataGridViewColumn[] targetColumns, string searchString, CompareOptions compareOption, bool exactMatch, IList<PresetTableDefinition> definitions)
        {
            // マッチの判定
            System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(searchString));
            // Returns true only when the cell is in one of targetColumns, is not on the new-row
            // line, and its comparable text matches. searchString is expected to be non-empty, as
            // the assertion above states.
            bool result = false;

            // Finds the target column by comparing column indexes rather than column references.
            bool targetColumnFlag = false;
            foreach (DataGridViewColumn column in targetColumns)
            {
                if (column.Index == cell.ColumnIndex)
                {
                    targetColumnFlag = true;
                    break;
                }
            }

            // The new-row placeholder at the bottom of the grid is never a match.
            if (targetColumnFlag && !cell.OwningRow.IsNewRow)
            {
                string cellValue = Convert.ToString(cell.Value);
                // The definition for the cell's column decides whether the shown text is converted
                // before comparison.
                PresetTableDefinition definition = definitions[cell.ColumnIndex];
                if (definition.DefinitionType == PresetTableDefinitionTypes.LayoutNo)
                {
                    // Layout number and container master columns show names in the grid, so the
                    // value is turned back into its number form first. A search therefore matches
                    // against the stored number, not the shown name.
                    cellValue = this.ConvertPresetLayoutNameToNumber(cellValue);
                }
                else if (definition.DefinitionType == PresetTableDefinitionTypes.ContainerMaster)
                {
                    cellValue = this.ConvertContainMasterNameToRegNumber(cellValue);
                }
                // The actual text comparison, including case handling through compareOption and
                // whole-value matching through exactMatch, is delegated to SearchWindow.
                result = SearchWindow.IsMeetSearchCondition(cellValue, searchString, compareOption, exactMatch);
            }

            return result;
        }

        /// <summary>
        /// 置き換え文字列を返す。検索対象セルでなければnullを返す。
        /// </summary>
        /// <param name="cell">検索対象DataGridViewセル</param>
        /// <param name="targetColumns">検索対象カラムのコレクション</param>
        /// <param name="searchString">置き換え対象文字列</param>
        /// <param name="replaceString">置き換え文字列</param>
        /// <param name="compareOption">置き換え時のCompareOption</param>
        /// <param name="exactMatch">完全一致</param>
        /// <param name="definitions">プリセット記憶表定義情報）</param>
        /// <returns>置き換え後の文字列。置き換え対象がなければnullを返す。</returns>
        private string GetReplacedString(DataGridViewCell cell, DataGridViewColumn[] targetColumns, string searchString, string replaceString, CompareOptions compareOption, bool exactMatch, IList<PresetTableDefinition> definitions)
        {
            // Produces the replacement text shown in the grid for a matching cell, or null for a
            // non-match. ReplaceAll treats any non-null result, even one equal to the current
            // text, as a cell to replace.
            string result;

            bool targetColumnFlag = false;
            foreach (DataGridViewColumn column in targetColumns)
            {
                if (column.Index == cell.ColumnIndex)
                {
                    targetColumnFlag = true;
                    break;
                }
            }

            // The column and new-row checks are repeated here so that a cell outside the targets
            // returns null without calling IsMeetSearchCondition.
            if (targetColumnFlag && !cell.OwningRow.IsNewRow && this.IsMeetSearchCondition(cell, targetColumns, searchString, compareOption, exactMatch, definitions))
            {
                // The cell text goes through the same name-to-number conversion as in
                // IsMeetSearchCondition, so the replacement works on the same form of the value
                // that was matched.
                string cellValue = Convert.ToString(cell.Value);
                PresetTableDefinition definition = definitions[cell.ColumnIndex];
                if (definition.DefinitionType == PresetTableDefinitionTypes.LayoutNo)
                {
                    cellValue = this.ConvertPresetLayoutNameToNumber(cellValue);
                }
                else if (definition.DefinitionType == PresetTableDefinitionTypes.ContainerMaster)
                {
                    cellValue = this.ConvertContainMasterNameToRegNumber(cellValue);
                }
                // For a column whose definition has IsNotWriteble set, the converted value is
                // passed through unchanged, but the cell still counts as a match and is included
                // in ReplaceAll's count.
                if (definition.IsNotWriteble)
                {
                    result = cellValue;
                }
                else
                {
                    result = SearchWindow.Replace(cellValue, searchString, replaceString, compareOption, exactMatch);
                }
                // The result is converted back from number form to the name form the grid shows.
                // For example, a layout cell showing a name is matched and replaced as its number,
                // then shown as the name of the resulting number.
                if (definition.DefinitionType == PresetTableDefinitionTypes.LayoutNo)
                {
                    result = this.ConvertPresetLayoutNumberToName(result);
                }
                else if (definition.DefinitionType == PresetTableDefinitionTypes.ContainerMaster)
                {
                    result = this.ConvertContainMasterRegNumberToName(result);
                }
            }
            else
            {
                // Null tells ReplaceAll that this cell is skipped.
                result = null;
            }

            return result;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Initialize window position.
        /// </summary>
        private void InitializeWindowPosition()
        {
            // The designer size becomes the minimum size before any saved size is applied, so a
            // stored size can never shrink the window below its layout.
            this.MinimumSize = this.Size;

            try
            {
                SylaRio.Properties.Settings appSettings = global::SylaRio.Properties.Settings.Default;
                // A saved position and size are applied only when a size has been stored;
                // otherwise the default start position is kept.
                if (!appSettings.PresetTableDataWindowSize.IsEmpty)
                {
                    this.StartPosition = FormStartPosition.Manual;
                    this.Location = appSettings.PresetTableDataWindowLocation;
                    this.Size = appSettings.PresetTableDataWindowSize;
                }

                // Check the window position at the display range.
                Rectangle screenRect = Screen.PrimaryScreen.WorkingArea;
                // The bounds used are the union of the working areas of all screens, starting from
                // the primary screen's, so a window on a secondary monitor is still treated as
                // visible.
                foreach (Screen scrn in Screen.AllScreens)
                {
                    screenRect = Rectangle.Union(screenRect, scrn.WorkingArea);
                }
                // The window's rectangle is clamped against those bounds, and Location and Size
                // are updated only if the clamping changed them.
                Rectangle winRect = new Rectangle(this.Location, this.Size);

                // Check right, bottom.
                if (screenRect.Right < winRect.Right)
                {
                    // Overflow on the right moves the window left by the excess. For example, if
                    // the bounds end at 1920 and the window's right edge is at 2000, X decreases
                    // by 80.
                    winRect.X -= winRect.Right - screenRect.Right;
                }
                if (screenRect.Bottom < winRect.Bottom)
                {
                    winRect.Y -= winRect.Bottom - screenRect.Bottom;
                }
                // Check left, top.
                if (winRect.X < screenRect.X)
                {
                    // A window starting left of the bounds is moved so its left edge sits on the
                    // bounds' left edge; the vertical check below does the same for the top edge.
                    winRect.X += screenRect.X - winRect.X;
                    winRect.Width -= screenRect.X - winRect.X;
                }
                if (winRect.Y < screenRect.Y)
                {
                    winRect.Y += screenRect.Y - winRect.Y;
                    winRect.Height -= screenRect.Y - winRect.Y;
                }

                // Adjust window position if window was out of displayed screen.
                if (this.Location != winRect.Location)
                {
                    // The right/bottom checks run before the left/top checks, so a window larger
                    // than the bounds ends up aligned to the left and top edges.
                    this.Location = winRect.Location;
                }
                if (this.Size != winRect.Size)
                {
                    this.Size = winRect.Size;
                }

                // Set the window state.
                if (appSettings.PresetTableDataWindowState != FormWindowState.Minimized)
                {
                    // A saved minimized state is not restored, so the dialog never opens
                    // minimized.
                    this.WindowState = appSettings.PresetTableDataWindowState;
                }
            }
            // Catch all exceptions caught by initializing window position.
            catch (Exception ex)
            {
                // Any failure while restoring the position is reported in a message box and is not
                // rethrown, so the dialog still opens with whatever position was set before the
                // failure.
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// インポートファイルを読み込む
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <exception cref="FileNotFoundException">Occurs if the file does not exist.</exception>
        private void LoadImportFileAlwaysExistingDataDelete(string filePath)
        {
            // Imports a file and always replaces the whole current table with it, without asking
            // how existing rows should be handled.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException();
            }

            DelimiterTypes fileType;
            string fileExtension = Path.GetExtension(filePath);
            // The delimiter is chosen only by extension: ".csv", compared case-insensitively,
            // means comma-separated, and any other extension, or none, means tab-separated.
            int editResult = string.Compare(fileExtension, ".csv", StringComparison.OrdinalIgnoreCase);
            if (editResult == 0)
            {
                fileType = DelimiterTypes.Comma;    // CSV
            }
            else
            {
                fileType = DelimiterTypes.Tab;      // TXT
            }

            DataTable dataTable;
            try
            {
                // A header mismatch or a duplicate name is shown to the user and turns into a null
                // table, which leaves the current data untouched. Any other exception propagates
                // to the caller.
                dataTable = this.mPresetTable.ImportData(filePath, fileType);
            }
            catch (PresetHeaderMismatchException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataTable = null;
            }
            catch (DuplicateNameException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataTable = null;
            }
            
            if (dataTable != null)
            {
                // Layout numbers and container master registration numbers in the imported rows
                // are turned into display names before the table is bound.
                this.ConvertPresetLayoutNumberToName(dataTable);
                this.ConvertContainMasterRegNoToName(dataTable);

                // The imported rows are gathered before the table is swapped in; they are the rows
                // passed to ImportDataCheck below.
                IList<DataRow> importDataRowList = new List<DataRow>();
                foreach(DataRow r in dataTable.Rows)
                {
                    importDataRowList.Add(r);
                }

                // Change PresetTableDataTable.
                this.PresetTableDataTable = dataTable;
                // Marks the data as changed so the replaced table is treated as modified.
                this.mPresetTableDataChanged = true;

                // Clear current displayed data.
                switch (this.InputMode)
                {
                    // Clears what the current input mode is showing, so nothing remains bound to
                    // the table that was just replaced.
                    case PresetTableDataInputModes.List:
                        this.ClearListData();
                        break;
                    case PresetTableDataInputModes.Page:
                        this.bindingSource.DataSource = null;
                        break;
                }

                // it initializes.
                this.mImportErrorDictionary = new Dictionary<int, List<int>>();

                // The grid is bound once with no error marks; after the check it is bound again
                // with the errors found.
                this.SetDataToGrid();

                // Execute import data check.
                if (importDataRowList != null)
                {
                    // Set mouse pointer to wait cursor.
                    Cursor currentCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;

                    // The progress display is optional. When present it is reset to 0 out of 100
                    // and shown while ImportDataCheck runs, and hidden in the finally block even
                    // if the check throws.
                    if (this.mProgress != null)
                    {
                        // 状態を表示
                        this.mProgress.Minimum = 0;
                        this.mProgress.Maximum = 100;
                        this.mProgress.Step = 1;
                        this.mProgress.Value = 0;
                        this.mProgress.Text = Strings.StatusCheckingPresetTableData;
                        this.mProgress.Show();
                    }

                    IList<PresetTableDataException> exceptions;
                    try
                    {
                        // Validates the imported rows and returns the problems found as exceptions
                        // rather than throwing them.
                        exceptions = this.ImportDataCheck(importDataRowList, mProgress);
                    }
                    finally
                    {
                        // Restore mouse pointer. 
                        Cursor.Current = currentCursor;

                        // 状態表示を終了
                        if (this.mProgress != null)
                        {
                            this.mProgress.Text = Strings.StatusCheckingPresetTableDataComplete;
                            this.mProgress.Hide();
                        }
                    }

                    // Error marks are built only when problems were found. In both branches store
                    // table numbers are converted to names and the grid is rebound, and the error
                    // dialog follows only in the first.
                    if (exceptions.Count > 0)
                    {
                        setImportErrorDictionary(exceptions);
                        this.ConvertStoreTableNumberToName(this.PresetTableDataTable);
                        this.SetDataToGrid();
                        ShowErrorDialog(exceptions, true, true);
                    }
                    else
                    {
                        this.ConvertStoreTableNumberToName(this.PresetTableDataTable);
                        this.SetDataToGrid();
                    }
                }
            }
        }

        /// <summary>
        /// エラーリスト（例外）から、保持するエラーリスト(Seter/Getter)を作る。
        /// </summary>
        private void setImportErrorDictionary(IList<PresetTableDataException> exceptions)
        {
            // An empty list returns at once, leaving the existing dictionary as it is; a non-empty
            // list replaces the dictionary with a new one.
            if (exceptions.Count <= 0) return;

            mImportErrorDictionary = new Dictionary<int, List<int>>();

            // Only List and Page modes record marks. In any other mode the dictionary stays empty
            // after being replaced above.
            switch (InputMode)
            {
                case PresetTableDataInputModes.List:
                case PresetTableDataInputModes.Page:
                    foreach (PresetTableDataException ex in exceptions)
                    {
                        foreach(DataColumn col in PresetTableDataTable.Columns)
                        {
                            // 処理対象列判定
                            if (!col.Caption.Equals(ex.FieldName)) continue;
                            // Each exception marks every column whose caption equals its
                            // FieldName, except the two columns excluded here by their fixed
                            // ColumnName values.
                            if (col.ColumnName.Equals("{BF537481-0CEA-41E4-8797-B8F990E5C5CE}") ||
                                col.ColumnName.Equals("{50A19BA7-C1AC-4378-86DB-A37A007B7E51}")) continue;
                            
                            // 開始位置取得
                            int columnIndex = PresetTableDataTable.Columns.IndexOf(col);
                            // RecordNo is 1-based and the dictionary key is a 0-based row index.
                            // For example, an exception with RecordNo 3 for a field in column 5
                            // adds 5 to the list stored under key 2.
                            int rowIndex = ex.RecordNo - 1;

                            // 保持済み確認
                            List<int> cellIndex;
                            if (mImportErrorDictionary.ContainsKey(rowIndex))
                            {
                                cellIndex = mImportErrorDictionary[rowIndex];
                            }
                            else
                            {
                                cellIndex = new List<int>();
                            }

                            // 保持
                            cellIndex.Add(columnIndex);
                            // The list is stored under the row key whether it is new or existing.
                            // The same column can be added more than once if several exceptions
                            // name it for that row.
                            mImportErrorDictionary[rowIndex] = cellIndex;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// インポートファイルを読み込む
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <exception cref="FileNotFoundException">Occurs if the file does not exist.</exception>
        private void LoadImportFile(string filePath)
        {
            // Imports a file and lets the user decide between adding to or replacing the existing
            // rows. It first tries the stored import settings, and falls back to the import
            // settings dialog when they do not fit the file.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException();
            }

            // 空行判定
            bool hasData = false;
            // The table counts as having data when at least one row is not marked Deleted; the
            // existing-data prompts appear only in that case.
            foreach (DataRow row in this.PresetTableDataTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    hasData = true;
                    break;
                }
            }

            string fileExtension = Path.GetExtension(filePath);
            // importSetting is read and updated in place by both dialogs below, and its
            // ExistingDataHandling value decides later between merging and replacing.
            LayoutTextMerge importSetting = this.mPresetTable.GetImportSetting();
            DelimiterTypes fileType;
            int editResult = string.Compare(fileExtension, ".csv", StringComparison.OrdinalIgnoreCase);
            if (editResult == 0)
            {
                fileType = DelimiterTypes.Comma;    // CSV
            }
            else
            {
                fileType = DelimiterTypes.Tab;      // TXT
            }

            DataTable dataTable;
            {
                // 前回ファイル情報チェック
                try
                {
                    // First attempt: import with the stored settings. A null result or a header
                    // mismatch or duplicate name leads to the settings dialog below.
                    dataTable = this.mPresetTable.ImportData(filePath, fileType);
                    if (dataTable != null)
                    {
                        DialogResult result;

                        if (hasData)
                        {
                            // With existing data, the user picks Add or Replace, starting from the
                            // stored choice. Cancelling returns without changing anything.
                            using (ImportExistingDataHandlingDialog importExistingDataHandlingDialog = new ImportExistingDataHandlingDialog(ImportExistingDataHandlingDialog.UsageTypes.PresetTable))
                            {
                                importExistingDataHandlingDialog.ExistingDataHandling = importSetting.ExistingDataHandling;
                                result = importExistingDataHandlingDialog.ShowDialog();
                                if (result != DialogResult.OK)
                                {
                                    return;
                                }
                                importSetting.ExistingDataHandling = importExistingDataHandlingDialog.ExistingDataHandling;
                            }

                            if (importSetting.ExistingDataHandling == ExistingDataHandlingType.Replace)
                            {
                                // Replacing existing rows needs an extra Yes; the default button
                                // is the second one, so pressing Enter declines.
                                DialogResult resultReplaceRow = MessageBox.Show(MessageString.PresetTableDataImportOverride, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                if (resultReplaceRow != DialogResult.Yes)
                                {
                                    return;
                                }
                            }

                            // The file is read again after the dialogs, and this second result is
                            // the table that is used.
                            dataTable = this.mPresetTable.ImportData(filePath, fileType);
                        }
                    }
                }
                catch (PresetHeaderMismatchException)
                {
                    // Both of these exceptions are handled by falling back to the settings dialog
                    // instead of being reported.
                    dataTable = null;
                }
                catch (DuplicateNameException)
                {
                    dataTable = null;
                }

                // The settings dialog is the fallback path: the user sets how the file is parsed,
                // and the import is redone with those settings.
                if (dataTable == null)
                {
                    // 前回ファイル情報チェックNG or ファイル情報に変更あり 
                    TextMergeType textMergeType;
                    if (fileType == DelimiterTypes.Comma)
                    {
                        textMergeType = TextMergeType.CommaSeparated;     // CSV
                    }
                    else
                    {
                        // Non-CSV files have their format detected by LayoutTextMerge.GetFileType,
                        // while CSV is always treated as comma-separated.
                        textMergeType = LayoutTextMerge.GetFileType(filePath);   // Other
                    }

                    Project project = this.mProjectPresetTable.ProjectFinder.Project;
                    using (ImportSettingsDialog importSettingsDialog = new ImportSettingsDialog(project, importSetting, null, ImportSettingsDialog.SettingType.PresetTableImport))
                    {
                        // Preloads the file into the dialog with the detected format and the
                        // system default encoding.
                        importSettingsDialog.SetImportFile(filePath, textMergeType, true, Encoding.Default, true);
                        DialogResult dialogResult = importSettingsDialog.ShowDialog(this);

                        if (dialogResult == DialogResult.OK)
                        {
                            // The overwrite confirmation is repeated here because this path never
                            // showed the one above.
                            if (hasData && importSetting.ExistingDataHandling == ExistingDataHandlingType.Replace)
                            {
                                DialogResult resultReplaceRow = MessageBox.Show(MessageString.PresetTableDataImportOverride, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                if (resultReplaceRow != DialogResult.Yes)
                                {
                                    return;
                                }
                            }

                            int newPresetNo;
                            // Replace numbers the imported rows from 1. Add, and any other value,
                            // continues after the highest existing preset number.
                            switch (importSetting.ExistingDataHandling)
                            {
                                case ExistingDataHandlingType.Replace:
                                    newPresetNo = 1;
                                    break;
                                case ExistingDataHandlingType.Add:
                                default:
                                    PresetTableDefinition noDefinition = this.mPresetTable.GetDefinition(PresetTableDefinitionTypes.PresetNo);
                                    string expression = "Max([" + noDefinition.Name + "])";
                                    object maxPresetNoObj = this.PresetTableDataTable.Compute(expression, String.Empty);
                                    // An empty table gives DBNull, which counts as 0, so numbering
                                    // starts at 1. For example, existing numbers 1 to 7 give a
                                    // starting number of 8.
                                    int maxPresetNo = (maxPresetNoObj == DBNull.Value) ? 0 : Convert.ToInt32(maxPresetNoObj);
                                    newPresetNo = maxPresetNo + 1;
                                    break;
                            }
                            // This overload takes the user's settings and the starting preset
                            // number.
                            dataTable = this.mPresetTable.ImportData(filePath, importSetting, newPresetNo);
                        }
                        else
                        {
                            dataTable = null;
                        }
                    }
                }
            }

            if (dataTable != null)
            {
                // As in the always-replace import, numbers in the imported rows are converted to
                // display names before they are used.
                this.ConvertPresetLayoutNumberToName(dataTable);
                this.ConvertContainMasterRegNoToName(dataTable);

                IList<DataRow> importDataRowList;
                // Merging only happens when there was existing data and Add was chosen. Replace,
                // or an empty table, swaps in the imported table whole.
                if (hasData && importSetting.ExistingDataHandling == ExistingDataHandlingType.Add)
                {
                    // 存在するPresetNoと存在しないPresetNoの差分取得
                    DataTable resultData = this.PresetTableDataTable.Copy();
                    // The merge works on a copy, so the live table is untouched unless at least
                    // one row was added or changed.
                    importDataRowList = this.UpdateImportedData(dataTable, resultData);
                    // With nothing added or changed, the current table is kept, the changed flag
                    // is not set, and the check below runs on an empty list.
                    if (importDataRowList == null)
                    {
                        // 取り込みエラー
                        importDataRowList = new List<DataRow>();
                    }
                    else if (importDataRowList.Count > 0)
                    {
                        // 取り込み済みデータに置き換え
                        this.PresetTableDataTable = resultData;
                        this.mPresetTableDataChanged = true;
                    }
                }
                else
                {
                    // Every imported row is checked, and the imported table becomes the live
                    // table.
                    importDataRowList = new List<DataRow>();
                    foreach (DataRow r in dataTable.Rows)
                    {
                        importDataRowList.Add(r);
                    }
                    // Change PresetTableDataTable.
                    this.PresetTableDataTable = dataTable;
                    this.mPresetTableDataChanged = true;
                }

                // 現在表示されているデータをクリア
                switch (this.InputMode)
                {
                    // Unbinds the data shown in the current mode before the table is rebound
                    // below.
                    case PresetTableDataInputModes.List:
                        this.ClearListData();
                        break;
                    case PresetTableDataInputModes.Page:
                        this.bindingSource.DataSource = null;
                        break;
                }

                // 初期化
                this.mImportErrorDictionary = new Dictionary<int, List<int>>();
                // The error marks are reset and the grid rebound, so marks from an earlier import
                // do not carry over.
                this.SetDataToGrid();

                // インポートデータチェック
                if (importDataRowList != null)
                {
                    // Set mouse pointer to wait cursor.
                    Cursor currentCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;

                    if (this.mProgress != null)
                    {
                        // 状態を表示
                        this.mProgress.Minimum = 0;
                        this.mProgress.Maximum = 100;
                        this.mProgress.Step = 1;
                        this.mProgress.Value = 0;
                        this.mProgress.Text = Strings.StatusCheckingPresetTableData;
                        this.mProgress.Show();
                    }

                    IList<PresetTableDataException> exceptions;
                    try
                    {
                        // Only the rows added or changed by this import are checked, not the whole
                        // table.
                        exceptions = this.ImportDataCheck(importDataRowList, mProgress);
                    }
                    finally
                    {
                        // Restore mouse pointer. 
                        Cursor.Current = currentCursor;

                        // 状態表示を終了
                        if (this.mProgress != null)
                        {
                            this.mProgress.Text = Strings.StatusCheckingPresetTableDataComplete;
                            this.mProgress.Hide();
                        }
                    }

                    // As in the always-replace import, store table numbers are converted and the
                    // grid rebound in both branches, and the error dialog follows only when
                    // problems were found.
                    if (exceptions.Count > 0)
                    {
                        setImportErrorDictionary(exceptions);
                        this.ConvertStoreTableNumberToName(this.PresetTableDataTable);

                        this.SetDataToGrid();
                        ShowErrorDialog(exceptions, true, true);
                    }
                    else
                    {
                        this.ConvertStoreTableNumberToName(this.PresetTableDataTable);
                        this.SetDataToGrid();
                    }
                }
            }
        }

        /// <summary>
        /// 追加時の記憶表データ更新
        /// </summary>
        /// <param name="importedDataTable">追加するデータのDataTable</param>
        /// <param name="destinationDataTable">更新前の記憶表データテーブル</param>
        /// <returns>追加または更新されたデータの行</returns>
        IList<DataRow> UpdateImportedData(DataTable importedDataTable, DataTable destinationDataTable)
        {
            // Merges imported rows into destinationDataTable. A row whose preset number appears
            // exactly once in both tables overwrites the matching destination row; every other row
            // is appended. Returns the rows that were appended or actually changed.
            List<DataRow> updatedRow = new List<DataRow>();

            // Both lookups hold only preset numbers that occur exactly once in their table, so a
            // row with a repeated number is never matched for update.
            IDictionary<int, DataRow> destinationRowNoDic = this.GetValidPresetNoDataRow(destinationDataTable);  // 追加済み行と重複判定を行うため
            IDictionary<int, DataRow> importRowNoDic = this.GetValidPresetNoDataRow(importedDataTable);
            System.Diagnostics.Debug.Assert(destinationRowNoDic != null);
            System.Diagnostics.Debug.Assert(importRowNoDic != null);
            
            // Reverse map from an imported row to its unique preset number, used to find that
            // row's number while walking the table.
            Dictionary<DataRow, int> importRowDic = new Dictionary<DataRow, int>();   // 取り込み行番号保持用ディクショナリ
            foreach (int rowNo in importRowNoDic.Keys)
            {
                importRowDic[importRowNoDic[rowNo]] = rowNo;
            }

            foreach (DataRow row in importedDataTable.Rows)
            {
                // Rows marked Deleted in the imported table are ignored.
                if (row.RowState != DataRowState.Deleted)
                {

                    int? no;
                    // no stays null when the imported row's number is missing, not unique, or not
                    // found as a unique number in the destination. For example, with destination
                    // numbers 1 and 2 and imported numbers 2 and 3, number 2 updates the existing
                    // row and number 3 is appended.
                    if (importRowDic.ContainsKey(row))
                    {
                        // 取り込み行番号取得
                        int rowNum = importRowDic[row];

                        // No取得
                        no = destinationRowNoDic.ContainsKey(rowNum) ?  rowNum : (int?)null;
                    }
                    else
                    {
                        no = null;
                    }
                    
                    DataRow destinationRow;
                    if (no == null)
                    {
                        // Unmatched rows are copied by ItemArray, which requires both tables to
                        // have the same column layout in the same order.
                        destinationRow = destinationDataTable.NewRow();
                        destinationRow.ItemArray = row.ItemArray;
                        destinationDataTable.Rows.Add(destinationRow);
                        updatedRow.Add(destinationRow);
                    }
                    else
                    {
                        destinationRow = destinationRowNoDic[(int)no];
                    
                        // 更新ありフラグ
                        bool updated = false;

                        // Changes are gathered inside a row edit so that a row with no real
                        // difference can be rolled back with CancelEdit.
                        destinationRow.BeginEdit();
                        try
                        {
                            foreach (DataColumn col in destinationDataTable.Columns)
                            {
                                // Each destination column is looked up by name in the imported
                                // row, so the imported table must contain every destination
                                // column.
                                object destinationValue = destinationRow[col.ColumnName];
                                object importValue = row[col.ColumnName];

                                // A null on one side and a string on the other are compared as an
                                // empty string, so DBNull against "" is not counted as a change.
                                if (destinationValue == DBNull.Value && importValue is string)
                                {
                                    destinationValue = String.Empty;
                                }
                                if (importValue == DBNull.Value && destinationValue is string)
                                {
                                    importValue = String.Empty;
                                }

                                // 取り込み済み値により更新
                                if (!destinationValue.Equals(importValue))
                                {
                                    destinationRow[col.ColumnName] = importValue;
                                    updated = true;
                                }
                            }
                        }
                        finally
                        {
                            // Only rows with a real difference are committed and returned; the
                            // rest are cancelled and left out of the result, and so are not
                            // checked again.
                            if (updated)
                            {
                                destinationRow.EndEdit();
                                updatedRow.Add(destinationRow);
                            }
                            else
                            {
                                // 更新内容がなければキャンセル
                                destinationRow.CancelEdit();
                            }
                        }
                    }
                }
            }
            return updatedRow;
        }

        /// <summary>
        /// 削除行を除く、正規なPresetNoを持つデータ列ディクショナリを返す
        /// </summary>
        IDictionary<int, DataRow> GetValidPresetNoDataRow(DataTable dataTable)
        {
            // Returns preset number to row for non-deleted rows whose preset number is an int
            // occurring exactly once. For example, numbers 1, 2, 2, 2, 3 give entries for 1 and 3
            // only.
            Dictionary<int, DataRow> existNoDic = new Dictionary<int, DataRow>();   // Noや行数が欠損していないもの
            Dictionary<int, DataRow> duplicatedNoDic = new Dictionary<int, DataRow>();

            PresetTableDefinition noDef = this.mPresetTable.GetDefinition(PresetTableDefinitionTypes.PresetNo);
            object noObj;

            foreach(DataRow row in dataTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    noObj = row[noDef.Name];
                    // Only values boxed as int are used; DBNull or values stored as any other type
                    // are skipped.
                    if (noObj is int)
                    {
                        int no = Convert.ToInt32(noObj);
                        // Once a number has been seen twice it is recorded in duplicatedNoDic, so
                        // a third occurrence cannot add it back to existNoDic.
                        if (!duplicatedNoDic.ContainsKey(no))
                        {
                            if (existNoDic.ContainsKey(no))
                            {
                                existNoDic.Remove(no);
                                duplicatedNoDic[no] = row;
                            }
                            else
                            {
                                existNoDic[no] = row;
                            }
                        }
                    }
                }
            }

            // The duplicates dictionary is used only for tracking; only the unique entries are
            // returned.
            return existNoDic;
        }
        #endregion
    }
}
