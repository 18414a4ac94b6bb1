/*
 * Validates and commits edits in the preset data grid, checks layout numbers and search barcodes
 * for duplicates, and cuts, copies, pastes and deletes preset records. The grid has two layouts.
 * In List mode each grid row is one record and each column is one parameter. In Page mode the grid
 * shows only the bindingSource's current record, one parameter per grid row. ValidateCell and the
 * paste methods map a grid position to a data column and record, write into PresetDataTable or the
 * current DataRowView, and then rebind or repaint the grid. The duplicate checks report failure by
 * throwing ArgumentException. Bulk grid changes detach the grid's event handlers and reattach them
 * in finally blocks, so the handlers never see half-finished states.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Projects;
using SylaRio.Language;

namespace SylaRio
{
    /// <summary>
    /// プリセットデータ入力画面
    /// </summary>
    public partial class PresetDataEntryDialog :Form, ISearchReplace
    {
        #region メソッド（Private）

        /// <summary>
        /// セルの値の妥当性をチェックする
        /// </summary>
        /// <param name="editingCell">編集中のセル</param>
        /// <param name="inputValue">セルへの入力値</param>
        private void ValidateCell(DataGridViewCell editingCell, string inputValue, bool duplicationCheck)
        {
            // rowNo always ends up as the parameter (data column) index in either mode. In List
            // mode it is the grid column and the record is the grid row. In Page mode it is the
            // grid row and the record is bindingSource.Position. Any other mode gives -1 for both,
            // which later skips all validation and writing.
            int rowNo, recordNo;
            DataRowView dataRow;
            string parameterName;
            switch (InputMode)
            {
                case PresetInputModes.List:
                    rowNo = editingCell.ColumnIndex;
                    recordNo = editingCell.RowIndex;
                    dataRow = dataGridViewPresetData.Rows[editingCell.RowIndex].DataBoundItem as DataRowView;
                    parameterName = dataGridViewPresetData.Columns[editingCell.ColumnIndex].HeaderText;
                    break;
                case PresetInputModes.Page:
                    rowNo = editingCell.RowIndex;
                    recordNo = bindingSource.Position;
                    dataRow = bindingSource.Current as DataRowView;
                    parameterName = dataGridViewPresetData.Rows[editingCell.RowIndex].HeaderCell.Value as string;
                    break;
                default:
                    rowNo = -1;
                    recordNo = -1;
                    dataRow = null;
                    parameterName = string.Empty;
                    break;
            }

            // The typed text is compared with the cell's current formatted value using invariant
            // culture. When they are equal the method does nothing, so confirming an unchanged
            // cell never validates, adds combo items or colours rows.
            string cellValue = Convert.ToString(editingCell.FormattedValue, CultureInfo.InvariantCulture);
            if (inputValue != cellValue)
            {
                if (rowNo >= 0 && recordNo >= 0)
                {
                    // Each call resolves a fixed parameter key to its data column index, and the
                    // results are matched against rowNo to pick the special handling below. rowNo
                    // is at least 0 inside this block, so a negative result (treated below as "not
                    // present") never matches.
                    int layoutNoColumnIndex = mLayoutPreset.GetColumnIndex("{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}");
                    int containerColumnIndex = mLayoutPreset.GetColumnIndex("{185B0DC3-23DD-40FD-920B-5B3A9DCCF549}");
                    int printColumnIndex = mLayoutPreset.GetColumnIndex("{439D9064-9B49-485b-BDBA-96F33E2712D8}");
                    int searchBarcodeColumnIndex = mLayoutPreset.GetColumnIndex("{25BCD80A-00B9-4AE5-B1C3-85C5D7219431}");
                    int inputGroupColumnIndex = mLayoutPreset.GetColumnIndex("{4D3BCAEB-A686-4A6E-B322-19DED2606C5F}");
                    int regNumberColumnIndex = mLayoutPreset.GetColumnIndex("{E5AEB9E5-99A8-E383-9EE3-82B9E382BF}");

                    // For the registration-number parameter the typed text is converted with
                    // ConvertContainMasterNameToRegNumber before the preset's value check. The
                    // branch further down converts it back to the name form, which is what the
                    // combo lists and the Page-mode data row receive.
                    if (rowNo == regNumberColumnIndex)
                    {
                        inputValue = ConvertContainMasterNameToRegNumber(inputValue);
                    }

                    // The preset's own check for this parameter and value runs before any branch
                    // below adds combo items or writes to the data row.
                    mLayoutPreset.CanInputDataSetValue(rowNo, parameterName, inputValue);

                    DataGridViewCell inputDataCell;
                    // This chain decides inputDataCell. Only the print-count parameter in Page
                    // mode sets it to a companion cell. Every other branch leaves it null, so
                    // later only the edited value itself can be written.
                    if (rowNo == layoutNoColumnIndex)
                    {
                        // The duplicate check runs only when the caller asks for it. When another
                        // displayed record has the same number, it throws ArgumentException, and
                        // nothing after this point runs for the edit.
                        if (duplicationCheck)
                        {
                            CheckDuplicateLayoutNo(inputValue, recordNo, rowNo, parameterName);
                        }
                        inputDataCell = null;
                    }
                    else if (rowNo == printColumnIndex)
                    {
                        if (InputMode == PresetInputModes.Page)
                        {
                            // In Page mode grid rows are parameters, so the companion cell is read
                            // from the same grid column at the row whose index is this other
                            // parameter's data column index. A negative index means the parameter
                            // is absent, and no companion value is written.
                            int columnLayoutNo = mLayoutPreset.GetColumnIndex("{C9FFA1FC-C434-4221-8CF3-27ED448138F9}");
                            if (columnLayoutNo < 0)
                            {
                                inputDataCell = null;
                            }
                            else
                            {
                                inputDataCell = dataGridViewPresetData[editingCell.ColumnIndex, columnLayoutNo];
                            }
                        }
                        else
                        {
                            inputDataCell = null;
                        }
                    }
                    else if (rowNo == inputGroupColumnIndex || rowNo == containerColumnIndex || rowNo == searchBarcodeColumnIndex)
                    {
                        // Combo lists hold fixed items, so a typed value that is not in the list
                        // yet is added, then added to the live editing ComboBox and selected
                        // there. In List mode the items belong to the whole grid column. In Page
                        // mode they belong to the single cell, because each row there is a
                        // different parameter.
                        DataGridViewComboBoxCell.ObjectCollection items;
                        switch (InputMode)
                        {
                            case PresetInputModes.List:
                                DataGridViewComboBoxColumn gridViewColumn = dataGridViewPresetData.Columns[editingCell.ColumnIndex] as DataGridViewComboBoxColumn;
                                if (gridViewColumn == null)
                                {
                                    items = null;
                                }
                                else
                                {
                                    items = gridViewColumn.Items;
                                }
                                break;
                            case PresetInputModes.Page:
                                DataGridViewComboBoxCell gridViewComboBoxCell = dataGridViewPresetData[editingCell.ColumnIndex, editingCell.RowIndex] as DataGridViewComboBoxCell;
                                if (gridViewComboBoxCell == null)
                                {
                                    items = null;
                                }
                                else
                                {
                                    items = gridViewComboBoxCell.Items;
                                }
                                break;
                            default:
                                items = null;
                                break;
                        }

                        if ((items != null) && !items.Contains(inputValue))
                        {
                            items.Add(inputValue);
                        }

                        ComboBox editingControl = dataGridViewPresetData.EditingControl as ComboBox;
                        if (editingControl != null)
                        {
                            editingControl.Items.Add(inputValue);
                            // Selecting the last item shows the value that was just added as the
                            // current choice in the open editor.
                            editingControl.SelectedIndex = editingControl.Items.Count - 1;
                        }
                        inputDataCell = null;
                    }
                    else if (rowNo == regNumberColumnIndex)
                    {
                        // The value converted to a registration number at the top of the method is
                        // turned back into its name form. The same add-and-select steps as the
                        // combo branch above then run with that name.
                        inputValue = ConvertContainMasterRegNumberToName(inputValue);
                        DataGridViewComboBoxCell.ObjectCollection items;
                        switch (InputMode)
                        {
                            case PresetInputModes.List:
                                DataGridViewComboBoxColumn gridViewColumn = dataGridViewPresetData.Columns[editingCell.ColumnIndex] as DataGridViewComboBoxColumn;
                                if (gridViewColumn == null)
                                {
                                    items = null;
                                }
                                else
                                {
                                    items = gridViewColumn.Items;
                                }
                                break;
                            case PresetInputModes.Page:
                                DataGridViewComboBoxCell gridViewComboBoxCell = dataGridViewPresetData[editingCell.ColumnIndex, editingCell.RowIndex] as DataGridViewComboBoxCell;
                                if (gridViewComboBoxCell == null)
                                {
                                    items = null;
                                }
                                else
                                {
                                    items = gridViewComboBoxCell.Items;
                                }
                                break;
                            default:
                                items = null;
                                break;
                        }

                        if ((items != null) && !items.Contains(inputValue))
                        {
                            items.Add(inputValue);
                        }

                        ComboBox editingControl = dataGridViewPresetData.EditingControl as ComboBox;
                        if (editingControl != null)
                        {
                            editingControl.Items.Add(inputValue);
                            editingControl.SelectedIndex = editingControl.Items.Count - 1;
                        }
                        inputDataCell = null;
                    }
                    else
                    {
                        inputDataCell = null;
                    }

                    // Only Page mode writes to the data row here. In List mode the method ends
                    // after the value check, the duplicate check and the combo list updates.
                    if (InputMode == PresetInputModes.Page)
                    {
                        bool hasDataChange;
                        if (inputDataCell == null)
                        {
                            hasDataChange = false;
                        }
                        else
                        {
                            // The companion value counts as changed when the companion cell no
                            // longer equals mInitialSearchName. For example, if mInitialSearchName
                            // is "A" and the cell now holds "B", that value is written too.
                            hasDataChange = mInitialSearchName != inputDataCell.Value as string;
                        }

                        // In Page mode, column editingCell.ColumnIndex at row rowNo is the edited
                        // cell itself, so this reads the value it held before the edit.
                        object editCellOldValue = dataGridViewPresetData[editingCell.ColumnIndex, rowNo].Value;
                        string editCellStringValue = Convert.ToString(editCellOldValue, CultureInfo.InvariantCulture);
                        // The write is skipped when neither the edited value nor the companion
                        // value differs from what is already stored, so an unchanged edit does not
                        // mark the record pink.
                        bool hasValueChange = inputValue != editCellStringValue;

                        if (hasValueChange || hasDataChange)
                        {
                            if (dataRow != null)
                            {
                                // BeginEdit and EndEdit wrap both assignments so they go into the
                                // current record as a single edit.
                                dataRow.BeginEdit();
                                if (hasValueChange)
                                {
                                    dataRow[rowNo] = inputValue;
                                }

                                // データ列の[プリント数]に値が入力された時
                                if (hasDataChange)
                                {
                                    // The companion value goes into the data column directly after
                                    // the edited one (rowNo + 1), so the data table must keep
                                    // those two parameters adjacent in that order.
                                    dataRow[rowNo + 1] = inputDataCell.Value;
                                }
                                dataRow.EndEdit();
                            }

                            // Pink marks the record as changed. It is skipped in high-contrast
                            // mode so the system colours stay in effect. SetChangeCellColor paints
                            // every grid row, which in Page mode means the whole current record.
                            if (!SystemInformation.HighContrast)
                            {
                                SetChangeCellColor(Color.Pink);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// データレイアウト番号の重複をチェックする
        /// </summary>
        /// <param name="cellValue">セルの値</param>
        /// <param name="rowIndex">行番号（レコード番号）</param>
        /// <param name="columnIndex">列番号</param>
        /// <param name="columnName">列名</param>
        private void CheckDuplicateLayoutNo(string cellValue, int rowIndex, int columnIndex, string columnName)
        {
            // The record index refers to the list returned by GetDisplayDataRows. An index at or
            // past its count, for example 5 when 5 rows are listed, skips the check without error.
            IList<DataRow> displayDataRows = GetDisplayDataRows();
            if (rowIndex < displayDataRows.Count)
            {
                CheckDuplicateLayoutNo(cellValue, displayDataRows[rowIndex], displayDataRows, columnIndex, columnName);
            }           
        }

        /// <summary>
        /// データレイアウト番号の重複をチェックする
        /// </summary>
        /// <param name="layoutNoString">レイアウト番号文字列</param>
        /// <param name="inputDataRow">入力された行</param>
        /// <param name="allDataRows">すべてのデータ行のリスト（入力された行を含む）</param>
        /// <param name="columnIndex">列番号</param>
        /// <param name="columnName">列名</param>
        /// <exception cref="ArgumentException">データレイアウト番号が重複している場合</exception> 
        private void CheckDuplicateLayoutNo(string layoutNoString, DataRow inputDataRow, IList<DataRow> allDataRows, int columnIndex, string columnName)
        {
            int inputNo;
            // NumberStyles.None accepts plain digits only, with no sign, spaces or separators.
            // "12" parses, but " 12", "-1" and "1,000" do not. An input that cannot be parsed ends
            // the check without reporting a duplicate.
            bool isParsable = int.TryParse(layoutNoString, NumberStyles.None, CultureInfo.InvariantCulture, out inputNo);
            if (!isParsable)
            {
                return;
            }

            foreach (DataRow row in allDataRows)
            {
                // The edited row and rows marked deleted are left out of the comparison. Values
                // are compared as parsed integers, so "007" and "7" count as the same number.
                if ((row != inputDataRow) && (row.RowState != DataRowState.Deleted))
                {
                    string rowLayoutNoString = Convert.ToString(row[columnIndex], CultureInfo.InvariantCulture);
                    int number;
                    // Stored values that are not plain digits are ignored instead of raising an
                    // error. The first equal number found throws, naming the column through
                    // ErrorMessage.DuplicateError.
                    bool parsable = int.TryParse(rowLayoutNoString, NumberStyles.None, CultureInfo.InvariantCulture, out number);
                    if (parsable && number == inputNo)
                    {
                        string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.DuplicateError, columnName);
                        throw new ArgumentException(message);
                    }
                }
            }
        }

        /// <summary>
        /// 検索バーコードをロードして、チェックする
        /// </summary>
        /// <param name="rowIndex">現在のレコードの番号</param>
        private void CheckSearchBarcode(int rowIndex)
        {
            // Without a current template there is no printer or input-device information to check
            // the barcode format against, so the method returns without checking anything.
            ProjectTemplate finder = CurrentTemplate;
            if (finder == null)
            {
                return;
            }

            // The SearchBarcode property descriptor of ProjectLayout is passed to the format check
            // and is also used to get the parameter's display name for the duplicate message.
            PropertyDescriptorCollection propertyDescriptors = TypeDescriptor.GetProperties(typeof(ProjectLayout));
            PropertyDescriptor searchBarcodePD = propertyDescriptors.Find("SearchBarcode", false);
            switch (InputMode)
            {
                case PresetInputModes.List:
                    //検索バーコードを得る
                    DataRowView beforeDataView = dataGridViewPresetData.Rows[rowIndex].DataBoundItem as DataRowView;
                    // In List mode the record checked is the grid row at rowIndex. A null or empty
                    // barcode skips both the format check and the duplicate search.
                    string searchBarcodeString = mLayoutPreset.GetSearchBarcodeString((beforeDataView == null) ? null : beforeDataView.Row);
                    if (!string.IsNullOrEmpty(searchBarcodeString))
                    {
                        //検索バーコードが入力されている場合、形式をチェックしてから[検索バーコード]の重複チェックを行う。
                        PropertyInputCheck.CheckInputLayoutSearchBarcode(searchBarcodeString, finder.PrinterInfo, finder.InputDeviceInfo, searchBarcodePD);

                        // Every other grid row except the new-row placeholder is compared by exact
                        // string equality, and the first match throws ArgumentException.
                        foreach (DataGridViewRow row in dataGridViewPresetData.Rows)
                        {
                            if (!row.IsNewRow && (row.Index != rowIndex))
                            {
                                DataRowView rowView = dataGridViewPresetData.Rows[row.Index].DataBoundItem as DataRowView;
                                string searchBarcodeRowString = mLayoutPreset.GetSearchBarcodeString(rowView == null ? null : rowView.Row);
                                if (!string.IsNullOrEmpty(searchBarcodeRowString) && searchBarcodeRowString == searchBarcodeString)
                                {
                                    string parameterName = PropertyInputCheck.GetParameterName(searchBarcodePD);
                                    string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.DuplicateError, parameterName);
                                    throw new ArgumentException(message);
                                }
                            }
                        }
                    }
                    break;
                case PresetInputModes.Page:
                    //検索バーコードを得る
                    DataRowView currentDataView = bindingSource.Current as DataRowView;
                    // In Page mode the record checked is always bindingSource.Current, while the
                    // loop excludes index rowIndex. Callers therefore pass bindingSource.Position;
                    // any other index would make the current record match itself.
                    searchBarcodeString = mLayoutPreset.GetSearchBarcodeString((currentDataView == null) ? null : currentDataView.Row);
                    if (!string.IsNullOrEmpty(searchBarcodeString))
                    {
                        //検索バーコードが入力されている場合、形式をチェックしてから[検索バーコード]の重複チェックを行う。
                        PropertyInputCheck.CheckInputLayoutSearchBarcode(searchBarcodeString, finder.PrinterInfo, finder.InputDeviceInfo, searchBarcodePD);

                        for (int i = 0, count = bindingSource.Count; i < count; i++)
                        {
                            if (i != rowIndex)
                            {
                                DataRowView rowView = bindingSource[i] as DataRowView;
                                string searchBarcodeRowString = mLayoutPreset.GetSearchBarcodeString((rowView == null) ? null : rowView.Row);
                                if (!string.IsNullOrEmpty(searchBarcodeRowString) && searchBarcodeRowString == searchBarcodeString)
                                {
                                    string parameterName = PropertyInputCheck.GetParameterName(searchBarcodePD);
                                    string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.DuplicateError, parameterName);
                                    throw new ArgumentException(message);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// プリセットデータを切り取る
        /// </summary>
        private void CutPreset()
        {
            // Copying must come first: RemovePreset then deletes the selected rows, or only the
            // selected text when a cell editor is open.
            CopyPreset();
            RemovePreset();
        }

        /// <summary>
        /// プリセットデータをコピーする
        /// </summary>
        private void CopyPreset()
        {
            // Both modes use the grid's own copy of the selected cells. Any other mode copies
            // nothing.
            switch (InputMode)
            {
                case PresetInputModes.List:
                    dataGridViewPresetData.CopyToClipboard();
                    break;
                case PresetInputModes.Page:
                    dataGridViewPresetData.CopyToClipboard();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// プリセットデータを貼り付ける
        /// </summary>
        private void PastePreset()
        {
            // クリップボードから複数行のデータを取得
            System.Collections.Generic.List<string[]> pasteStrings = DataGridViewPreset.GetClipboard();
            // GetClipboard returns one string array per clipboard line. When there are no lines,
            // the paste does nothing.
            if (pasteStrings.Count <= 0)
            {
                return;
            }

            // A single value (one line with one field) is pasted as text into the open cell
            // editor. That editor is either a plain TextBox or the TextBox inside a
            // DataGridViewTextExEditingControl. With no editor open, nothing happens. Anything
            // larger goes to the paste routine for the current mode.
            if (pasteStrings.Count == 1 && pasteStrings[0].Length == 1)
            {
                // データが１の時は、TextBoxに値を貼り付ける
                TextBox editingControl = dataGridViewPresetData.EditingControl as TextBox;
                if(editingControl == null)
                {
                    LorveVelEmu.GridTextEx.DataGridViewTextExEditingControl _editingControl
                        = dataGridViewPresetData.EditingControl as LorveVelEmu.GridTextEx.DataGridViewTextExEditingControl;
                    if (_editingControl != null)
                    {
                        editingControl = _editingControl.TextBox;
                    }
                }

                if (editingControl != null)
                {
                    editingControl.Paste();
                }
            }
            else
            {
                switch (InputMode)
                {
                    case PresetInputModes.List:
                        PastePresetList(pasteStrings);
                        break;
                    case PresetInputModes.Page:
                        PastePresetPage(pasteStrings);
                        break;
                }
            }
        }

        /// <summary>
        /// リストフォーマットでプリセットデータを貼り付ける
        /// </summary>
        /// <param name="pasteStrings">貼り付けるプリセットデータの文字列</param>
        private void PastePresetList(System.Collections.Generic.List<string[]> pasteStrings)
        {
            // All new rows are built with NewRow but not added to the table yet, so cancelling at
            // either prompt below leaves PresetDataTable unchanged.
            bool invalidData = false;
            DataTable save = PresetDataTable;
            if (save == null)
            {
                return;
            }

            System.Collections.Generic.List<DataRow> newRows = new System.Collections.Generic.List<DataRow>();
            foreach (string[] itemArray in pasteStrings)
            {
                DataRow newRow = save.NewRow();
                try
                {
                    // 列数の差を吸収
                    int columnCount = newRow.ItemArray.Length;
                    for (int i = 0; i < columnCount; i++)
                    {
                        if (i < itemArray.Length)
                        {
                            newRow[i] = itemArray[i];
                        }
                        else
                        {
                            // 列数が足りない場合は空文字で補完
                            newRow[i] = string.Empty;
                        }
                    }

                    newRows.Add(newRow);
                }
                catch (ArgumentException)
                {
                    // A field the column rejects raises ArgumentException. That whole line is left
                    // out of newRows, and after the loop the user chooses whether to paste the
                    // remaining lines or cancel.
                    invalidData = true;
                }
            }

            if (invalidData)
            {
                // データが不正
                DialogResult result = MessageBox.Show(ErrorMessage.InvalidPresetPasteData, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Cancel)
                {
                    return;
                }
            }

            // データ件数
            int maxRecordCount = RecordCountMax;
            int dataCount;
            if (dataGridViewPresetData.AllowUserToAddRows)
            {
                dataCount = dataGridViewPresetData.Rows.Count - 1;
            }
            else
            {
                dataCount = dataGridViewPresetData.Rows.Count;
            }

            int afterPasteCount = dataCount + newRows.Count;
            if (maxRecordCount > 0
                && maxRecordCount < afterPasteCount)
            {
                // 件数が最大値を超える場合
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.PastedPresetDataCountExceedsMax, maxRecordCount);
                MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // ClearListData runs before the rows are appended at the end of the table. The finally
            // block makes SetDataToGrid rebind the grid even if an insert throws.
            ClearListData();
            try
            {
                // データを挿入（最後に）
                foreach (DataRow newRow in newRows)
                {
                    save.Rows.InsertAt(newRow, save.Rows.Count);
                }
            }
            finally
            {
                SetDataToGrid();
            }
            //以降はグリッド上での操作になる。
            System.Collections.Generic.List<DataGridViewRow> pastedRows = new System.Collections.Generic.List<DataGridViewRow>();

            // 最後に行を選択する（追加分を選択状態にする）
            DataGridViewRow lastRow = null;
            // After rebinding, grid rows are matched back to the pasted DataRows by reference.
            // Rows that were not pasted are deselected, pasted rows are collected, and the pasted
            // row with the highest grid index becomes lastRow.
            foreach (DataGridViewRow row in dataGridViewPresetData.Rows)
            {
                bool inserted = false;
                DataRowView rowView = row.DataBoundItem as DataRowView;
                if (rowView != null)
                {
                    if (newRows.Contains(rowView.Row))
                    {
                        inserted = true;
                    }
                }

                if (inserted)
                {
                    pastedRows.Add(row);
                }
                else
                {
                    row.Selected = inserted;
                }

                if (inserted)
                {
                    if (lastRow == null)
                    {
                        lastRow = row;
                    }
                    else if (lastRow.Index < row.Index)
                    {
                        lastRow = row;
                    }
                }
            }

            // 選択セルを調整する
            if (lastRow != null)
            {
                // The current cell moves to the first cell of the last pasted row, and DisplayRow
                // scrolls it into view. The pasted rows are selected after this, so their
                // selection is what remains.
                if (lastRow.Cells.Count > 0)
                {
                    dataGridViewPresetData.CurrentCell = lastRow.Cells[0];
                }
                DisplayRow(lastRow.Index);
            }

            // SelectionChanged is detached while rows are selected one at a time, so its handler
            // does not run once per row. The finally block reattaches it even if selection fails,
            // and UpdateMenu then refreshes once.
            dataGridViewPresetData.SelectionChanged -= new EventHandler(dataGridViewPresetData_SelectionChanged);
            try
            {
                foreach (DataGridViewRow row in pastedRows)
                {
                    row.Selected = true;
                }
            }
            finally
            {
                dataGridViewPresetData.SelectionChanged += new EventHandler(dataGridViewPresetData_SelectionChanged);
            }

            UpdateMenu();
        }

        /// <summary>
        /// ページフォーマットでプリセットデータを貼り付ける
        /// </summary>
        /// <param name="pasteStrings">貼り付けるプリセットデータの文字列</param>
        private void PastePresetPage(System.Collections.Generic.List<string[]> pasteStrings)
        {
            // Pasted values go into the current record, starting at the parameter whose grid row
            // holds the selected cell. Only the first field of each clipboard line is used, and
            // lines past the last data column are dropped. For example, with the selection on row
            // 3 of 5 parameters and 4 lines pasted, parameters 3 and 4 receive the first two
            // lines.
            bool invalidData = false;
            int pageIndex = bindingSource.Position;
            DataRowView dataView = bindingSource.Current as DataRowView;
            int columnCount = dataView.Row.ItemArray.Length;
            // In Page mode a grid row index is also the data column index, so the selected row
            // number can be used directly as the starting column.
            int editingCellNo = GetEditingCellNo();
            try
            {
                dataView.BeginEdit();
                int columnIndex = editingCellNo;
                foreach (string[] itemArray in pasteStrings)
                {
                    if (columnIndex >= columnCount)
                    {
                        break;
                    }
                    dataView[columnIndex] = itemArray[0];
                    columnIndex++;
                }
                dataView.EndEdit();
            }
            catch (ArgumentException)
            {
                // A rejected value ends the loop before EndEdit is reached, and the user is then
                // asked whether to continue or cancel.
                invalidData = true;
            }

            if (invalidData)
            {
                // データが不正
                DialogResult result = MessageBox.Show(ErrorMessage.InvalidPresetPasteData, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Cancel)
                {
                    return;
                }
            }

            // Every value of the record is copied back into grid column 0 so the page shows what
            // the row now holds. The page is then coloured as changed.
            DataRow dataRow = dataView.Row;
            for (int i = 0; i < columnCount; i++)
            {
                dataGridViewPresetData[0, i].Value = dataRow.ItemArray[i];
            }

            if (!SystemInformation.HighContrast)
            {
                SetChangeCellColor(Color.Pink);
            }
        }

        /// <summary>
        /// セルの列番号を得る
        /// </summary>
        /// <returns>セルの列番号</returns>
        private int GetEditingCellNo()
        {
            // Rows are scanned top to bottom, and the index of the first row whose column-0 cell
            // is selected is returned. When no such cell is selected, the result is -1.
            int cellNo = -1;
            DataGridViewRowCollection rows = dataGridViewPresetData.Rows;
            {
                int rowMax = rows.Count;
                for (int cardinalNumber = 0; cardinalNumber < rowMax; cardinalNumber++)
                {
                    DataGridViewCell cell = rows[cardinalNumber].Cells[0];
                    if (cell.Selected)
                    {
                        cellNo = cardinalNumber;
                        break;
                    }
                }
            }

            return cellNo;
        }

        /// <summary>
        /// 行の背景色を、変更したセルの色に合わせて変更する
        /// </summary>
        /// <param name="color">変更した行の色</param>
        private void SetChangeCellColor(Color color)
        {
            // The colour is set as each row's default background, so every row changes, not just
            // the edited cells.
            int rowCount = dataGridViewPresetData.Rows.Count;

            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                dataGridViewPresetData.Rows[rowIndex].DefaultCellStyle.BackColor = color;
            }
        }

        /// <summary>
        /// プリセットデータを削除する
        /// </summary>
        private void RemovePreset()
        {
            // When a cell editor is open, delete and cut clear only the selected text inside it.
            // Otherwise the selected grid rows are removed.
            TextBox editingControl = dataGridViewPresetData.EditingControl as TextBox;
            if (editingControl == null)
            {
                LorveVelEmu.GridTextEx.DataGridViewTextExEditingControl _editingControl
                    = dataGridViewPresetData.EditingControl as LorveVelEmu.GridTextEx.DataGridViewTextExEditingControl;
                if (_editingControl != null)
                {
                    editingControl = _editingControl.TextBox;
                }
            }

            if (editingControl != null)
            {
                editingControl.SelectedText = string.Empty;
            }
            else
            {
                // キー入力でプリセットデータを削除する
                dataGridViewPresetData.SelectionChanged -= new EventHandler(dataGridViewPresetData_SelectionChanged);
                dataGridViewPresetData.CellEnter -= new DataGridViewCellEventHandler(dataGridViewPresetData_CellEnter);
                dataGridViewPresetData.CellLeave -= new DataGridViewCellEventHandler(dataGridViewPresetData_CellLeave);
                dataGridViewPresetData.RowStateChanged -= new DataGridViewRowStateChangedEventHandler(dataGridViewPresetData_RowStateChanged);

                try
                {
                    DataGridViewRowCollection rows = dataGridViewPresetData.Rows;
                    foreach (DataGridViewRow row in dataGridViewPresetData.SelectedRows)
                    {
                        // The new-row placeholder cannot be removed, so it is skipped even when it
                        // is selected.
                        if (!row.IsNewRow)
                        {
                            rows.Remove(row);
                        }
                    }
                }
                finally
                {
                    dataGridViewPresetData.SelectionChanged += new EventHandler(dataGridViewPresetData_SelectionChanged);
                    dataGridViewPresetData.CellEnter += new DataGridViewCellEventHandler(dataGridViewPresetData_CellEnter);
                    dataGridViewPresetData.CellLeave += new DataGridViewCellEventHandler(dataGridViewPresetData_CellLeave);
                    dataGridViewPresetData.RowStateChanged += new DataGridViewRowStateChangedEventHandler(dataGridViewPresetData_RowStateChanged);
                }

                // After the removal, the heights of the displayed rows are recalculated and the
                // current cell's row is scrolled into view. The record count and menus are
                // refreshed in both paths.
                AutoResizeRowHeightListData();
                DataGridViewCell currentCell = dataGridViewPresetData.CurrentCell;
                if (currentCell != null)
                {
                    DisplayRow(currentCell.RowIndex);
                }
            }
            UpdateRecordCount();
            UpdateMenu();
        }


        /// <summary>
        /// 行が表示されるようにスクロールする
        /// </summary>
        /// <param name="rowIndex">行位置</param>
        private void DisplayRow(int rowIndex)
        {
            // A row above the first visible row is handled by making it the top row.
            if (rowIndex < dataGridViewPresetData.FirstDisplayedScrollingRowIndex)
            {
                // スクロールバーを上に移動
                dataGridViewPresetData.FirstDisplayedScrollingRowIndex = rowIndex;
                return;
            }

            int cardinalNumber = dataGridViewPresetData.DisplayedRowCount(false);
            // The loop moves the first displayed row until rowIndex is the last fully shown row.
            // The count is re-read on each pass because row heights vary. For example, with 10
            // rows fitting and the first at 20, target 35 makes 26 the first row, so rows 26 to 35
            // are shown.
            while (dataGridViewPresetData.FirstDisplayedScrollingRowIndex + cardinalNumber - 1 < rowIndex)
            {
                // スクロールバーを下に移動
                dataGridViewPresetData.FirstDisplayedScrollingRowIndex = rowIndex - cardinalNumber + 1;
                cardinalNumber = dataGridViewPresetData.DisplayedRowCount(false);
            }
        }

        /// <summary>
        /// 表示用データ列の表示状態を保存する
        /// </summary>
        private void SaveDisplayStatus()
        {
            // Without a preset there is nowhere to store the settings. Only List mode records a
            // width and a wrap flag per column name, because in Page mode the grid columns do not
            // correspond to data columns.
            if (mProjectPreset == null)
            {
                return;
            }

            ProjectDataColumnSettings settings = mProjectPreset.DataColumnSettings;
            if (InputMode == PresetInputModes.List)
            {
                foreach (DataGridViewColumn column in dataGridViewPresetData.Columns)
                {
                    string columnName = column.Name;
                    settings.SetDataColumnWidth(columnName, column.Width);

                    bool wrapMode = column.DefaultCellStyle.WrapMode == DataGridViewTriState.True;
                    settings.SetDataColumnWrapMode(columnName, wrapMode);
                }
            }
        }

        /// <summary>
        /// 保存する
        /// </summary>
        /// <returns>保存できた場合は<see langword="true"/>、そうでない場合は<see langword="false"/></returns>
        private bool Save()
        {
            bool result;
            ProjectTemplate finder = CurrentTemplate;
            if (finder == null)
            {
                return false;
            }

            // containsPreset is true when the template's preset with this name is the same object
            // as mProjectPreset (compared with ==). It is added to the template only when it is
            // not, so it is not registered a second time.
            ProjectPreset oldPreset = finder.GetPreset(this.mProjectPreset.Name);
            bool containsPreset = (oldPreset == mProjectPreset);

            Project project = mLayoutPreset.ProjectFinder.Project;
            // For a saved project only the preset data is written. For an unsaved project the user
            // is asked first, and the whole project is then saved through
            // SavingProjectHelper.SaveAll, where 0 means success. Choosing Cancel returns false
            // and leaves the project unchanged.
            if (project.IsSaved)
            {
                // プロジェクトが保存済み

                // 編集状態を取得
                mProjectPreset.SavedWithoutCreatingLayout = mDataSetPreset.HasChanges();
                PrepareToSave(true, true);

                // テンプレートにプリセットを登録
                if (!containsPreset)
                {
                    finder.AddPreset(this.mProjectPreset);
                }

                // プリセットの保存
                ProjectPreset preset = finder.GetPreset(mLayoutPreset);
                project.SavePresetData(preset, finder, true);

                result = true;
            }
            else
            {
                // プロジェクトが未保存

                DialogResult dr = MessageBox.Show(MessageString.SaveProjectForPresetDataFile, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel,MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                {
                    // プロジェクトを保存

                    // 編集状態を取得
                    mProjectPreset.SavedWithoutCreatingLayout = mDataSetPreset.HasChanges();
                    PrepareToSave(true, true);

                    // テンプレートにプリセットを登録
                    if (!containsPreset)
                    {
                        finder.AddPreset(this.mProjectPreset);
                    }

                    // When the owner form does not implement IProgress, the as-cast gives null and
                    // SaveAll receives no progress reporter.
                    IProgress progress = this.Owner as IProgress;
                    int ret = SavingProjectHelper.SaveAll(project, Project.SaveProjectType.Normal, progress);
                    result = (ret == 0);
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// レイアウトが生成された時に呼ばれるメソッド
        /// </summary>
        private void OnLayoutCreated()
        {
            // The handler is copied to a local first so the null check and the call use the same
            // delegate.
            EventHandler handler = mLayoutCreatedHandler;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        #endregion

        #region イベントハンドラ（非公開）

        /// <summary>
        /// リストフォーマットボタンクリック
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void toolStripButtonList_Click(object sender, EventArgs e)
        {
            try
            {
                if (InputMode == PresetInputModes.Page)
                {
                    // ページフォーマット → リストフォーマット
                    DataGridViewCell currentCell = this.dataGridViewPresetData.CurrentCell;
                    // The open cell edit is ended with validation before the grid is rebuilt, so
                    // its pending value reaches the record first. If validation throws, the error
                    // is shown and the mode stays Page.
                    if ((currentCell != null) && (currentCell.IsInEditMode))
                    {
                        dataGridViewPresetData.EndEditWithValidating();
                    }

                    InputMode = PresetInputModes.List;
                    SetDataToGrid();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ページフォーマットボタンクリック
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void toolStripButtonPage_Click(object sender, EventArgs e)
        {
            try
            {
                // Clicking the mode that is already active does nothing. Errors from rebuilding
                // the grid are shown in a message box.
                if (InputMode == PresetInputModes.List)
                {
                    // リストフォーマット → ページフォーマット
                    InputMode = PresetInputModes.Page;
                    SetDataToGrid();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 位置の変化
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引き数</param>
        private void bindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                // Only changes where the old and new index differ are handled. A deletion while a
                // current record still exists refreshes the page at once. When no record remains
                // (negative Position), the grid's columns and rows are cleared. Additions and
                // deletions also update the record count.
                if (e.OldIndex != e.NewIndex)
                {
                    if (bindingSource.Position >= 0)
                    {
                        switch (e.ListChangedType)
                        {
                            case ListChangedType.ItemDeleted:
                                // レコード削除の場合は、表示を即時更新する
                                DisplayPageData(bindingSource.Position);
                                break;
                        }
                    }
                    else
                    {
                        // 表示するレコードがない場合
                        dataGridViewPresetData.Columns.Clear();
                        dataGridViewPresetData.Rows.Clear();
                    }

                    switch (e.ListChangedType)
                    {
                        case ListChangedType.ItemAdded:
                        case ListChangedType.ItemDeleted:
                            // レコード数を表示
                            UpdateRecordCount();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// カレントポジションの変化
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引き数</param>
        private void bindingSource_PositionChanged(object sender, EventArgs e)
        {
            try
            {
                // A negative position means there is no current record, so nothing is displayed.
                if (bindingSource.Position >= 0)
                {
                    DisplayPageData(bindingSource.Position);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region メソッド（非公開）

        /// <summary>
        /// カテゴリ列をコンボボックス列に置き換えする
        /// </summary>
        /// <param name="columnName">置き換えを行う列の列名</param>
        /// <param name="dataView">データソース</param>
        private void ReplaceCategoryColumnToComboBoxColumn(string columnName, DataView dataView)
        {
            DataGridViewColumnCollection columns = this.dataGridViewPresetData.Columns;

            // A name that is not in the grid leaves the columns unchanged. Otherwise the column is
            // swapped for a combo column at the same index, keeping its binding, header and
            // programmatic sorting, and its items come from GetCategoryColumnItemCollection.
            bool isContain = columns.Contains(columnName);

            if (isContain)
            {
                DataGridViewColumn oldColumn = columns[columnName];

                int columnIndex = oldColumn.Index;

                // 置き換え列を作成する。
                DataGridViewComboBoxColumn comboBoxColumn = new DataGridViewComboBoxColumn();
                comboBoxColumn.Name = oldColumn.DataPropertyName;
                comboBoxColumn.Resizable = DataGridViewTriState.True;
                comboBoxColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                // The drop-down is drawn only on the current cell, while other cells show plain
                // text.
                comboBoxColumn.DisplayStyleForCurrentCellOnly = true;
                comboBoxColumn.DataPropertyName = oldColumn.DataPropertyName;
                comboBoxColumn.HeaderText = oldColumn.HeaderText;
                comboBoxColumn.SortMode = DataGridViewColumnSortMode.Programmatic;

                //　古い列を削除し新しい列を挿入する。
                columns.Remove(oldColumn.DataPropertyName);
                columns.Insert(columnIndex, comboBoxColumn);

                //エディットの初期値をセットする
                object[] containerItems = GetCategoryColumnItemCollection(columnName, dataView);
                comboBoxColumn.Items.AddRange(containerItems);
            }
        }

        /// <summary>
        /// コンテナ列をコンボボックス列に置き換えする
        /// </summary>
        /// <param name="columnName">置き換えを行う列の列名</param>
        /// <param name="dataView">データソース</param>
        /// <param name="layoutPreset">レイアウトプリセット</param>
        private void ReplaceContaineryColumnToComboBoxColumn(string columnName, DataView dataView, LayoutPreset layoutPreset)
        {
            DataGridViewColumnCollection columns = this.dataGridViewPresetData.Columns;

            // This is the same column swap as above, but the items come from
            // GetContainerComboBoxItemCollection using the given layout preset.
            bool isContain = columns.Contains(columnName);

            if (isContain)
            {
                DataGridViewColumn oldColumn = columns[columnName];

               int columnIndex = oldColumn.Index;

                // 置き換え列を作成する。
                DataGridViewComboBoxColumn comboBoxColumn = new DataGridViewComboBoxColumn();
                comboBoxColumn.Name = oldColumn.DataPropertyName;
                comboBoxColumn.Resizable = DataGridViewTriState.True;
                comboBoxColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                comboBoxColumn.DisplayStyleForCurrentCellOnly = true;
                comboBoxColumn.DataPropertyName = oldColumn.DataPropertyName;
                comboBoxColumn.HeaderText = oldColumn.HeaderText;
                comboBoxColumn.SortMode = DataGridViewColumnSortMode.Programmatic;

                //　古い列を削除し新しい列を挿入する。
                columns.Remove(oldColumn.DataPropertyName);
                columns.Insert(columnIndex, comboBoxColumn);

                // コンテナ置き換え列のエディット初期値をセットする
                object[] subItems = GetContainerComboBoxItemCollection(columnName, dataView, layoutPreset);
                comboBoxColumn.Items.AddRange(subItems);
            }
        }

        /// <summary>
        /// すべての行を対象に行の高さ調整を行う
        /// </summary>
        private void AutoResizeRowHeightListData()
        {
            // すべての行の高さを調整する
            // 参考：DataGridView の行サイズを自動調整する[CodeZine]
            //       http://codezine.jp/article/detail/3302
            foreach (DataGridViewRow row in dataGridViewPresetData.Rows)
            {
                // Only rows currently shown on screen are resized, so the work grows with the
                // visible rows rather than with all records.
                if (row.Displayed)
                {
                    AutoResizeRowHeightListData(row);
                }
            }
        }

        /// <summary>
        /// 行の高さ調整を行う
        /// </summary>
        /// <param name="row">行</param>
        private void AutoResizeRowHeightListData(DataGridViewRow row)
        {
            // mAutoResizingRowHeight marks a resize in progress. Only the outermost call detaches
            // RowHeightChanged and restores it at the end, so nested calls do not subscribe the
            // handler twice. Height changes made here never reach that handler.
            bool reentrant = mAutoResizingRowHeight;
            if (!mAutoResizingRowHeight)
            {
                // イベントハンドラを一時的に解除する
                dataGridViewPresetData.RowHeightChanged -= new DataGridViewRowEventHandler(dataGridViewPresetData_RowHeightChanged);
            }
            mAutoResizingRowHeight = true;

            try
            {
                // A height stored in mUserRowHeights for this DataRow takes priority. Otherwise
                // the row is sized to its cells, excluding the header. Rows without a bound
                // DataRow are always auto-sized, and any exception leaves the height as it was.
                DataRow currentRow = (row.DataBoundItem as DataRowView)?.Row;
                int userRowHeight;
                if (currentRow == null)
                {
                    userRowHeight = -1;
                }
                else if (mUserRowHeights.ContainsKey(currentRow))
                {
                    userRowHeight = mUserRowHeights[currentRow];
                }
                else
                {
                    userRowHeight = -1;
                }

                if (userRowHeight >= 0)
                {
                    // ユーザーが行の高さを変更している場合、行の高さに合わせる
                    // 参考：DataGridView の行サイズを自動調整する[CodeZine]
                    //       http://codezine.jp/article/detail/3302
                    row.Height = userRowHeight;
                }
                else
                {
                    // 行の高さを自動調整
                    dataGridViewPresetData.AutoResizeRow(row.Index, DataGridViewAutoSizeRowMode.AllCellsExceptHeader);
                }
            }
            catch
            {
                ;
            }
            finally
            {
                mAutoResizingRowHeight = reentrant;
                if (!mAutoResizingRowHeight)
                {
                    // イベントハンドラを戻す
                    dataGridViewPresetData.RowHeightChanged += new DataGridViewRowEventHandler(dataGridViewPresetData_RowHeightChanged);
                }
            }
        }

        /// <summary>
        /// グリッドの並び替え矢印の表示を設定する
        /// </summary>
        private void SetGridSortGlyphDirection()
        {
            // 並び替え矢印の表示を設定する
            foreach (DataGridViewColumn column in dataGridViewPresetData.Columns)
            {
                // Only the column at mGridSortColumnIndex shows mGridSortOrder, and every other
                // column's arrow is cleared, so at most one sort arrow is visible.
                if (column.Index == mGridSortColumnIndex)
                {
                    // 指定した列に矢印を設定する
                    column.HeaderCell.SortGlyphDirection = mGridSortOrder;
                }
                else
                {
                    // 指定しない列は、並び替え矢印を削除する
                    column.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
        }

        #endregion
    }
}
