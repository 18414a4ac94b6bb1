/*
 * Merges imported preset rows into the preset table, validates rows, and rebuilds the preset grid
 * in one of two layouts. UpdateImportedData matches rows by preset No., using only No.s that occur
 * once in each table, and returns the rows it added or changed. ImportDataCheck takes a list of
 * rows, such as that one, and checks every cell and every search barcode against the current
 * template. SetDataToGrid is the entry for redisplay: list mode binds the grid straight to a
 * DataView with one row per record, while page mode shows one record transposed, one grid row per
 * data column, through bindingSource. IsChanged and PrepareToSave share mPresetDataChanged, so
 * changes are still counted after AcceptChanges clears the DataSet's own change state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio.Language;
using LorveVelEmu.GridTextEx;

namespace SylaRio
{
    public partial class PresetDataEntryDialog : Form, ISearchReplace
    {
        // インポートされたデータを、プリセット No. をキーにして反映先のテーブルへ追加または更新する。
        private IList<DataRow> UpdateImportedData(DataTable importedDataTable, DataTable destinationDataTable)
        {
            // Collects every row that was added to the destination table or had at least one value
            // changed; rows whose values all match are left out, so importing identical data
            // returns an empty list.
            IList<DataRow> operatedRows = new List<DataRow>();

            // Called on the destination table, so this dictionary holds destination rows keyed by
            // preset No.; No.s that appear more than once or are not Int32 values are absent.
            IDictionary<int, DataRow> importedRowByPresetNo = GetValidPresetNoDataRow(destinationDataTable);
            // Called on the imported table, so this holds imported rows keyed by a preset No. that
            // is unique within the import.
            IDictionary<int, DataRow> destinationRowByPresetNo = GetValidPresetNoDataRow(importedDataTable);

            // Inverted map from imported row to its preset No., so each imported row can be looked
            // up directly while the imported table is walked; an imported row missing here had a
            // duplicate or non-integer No.
            Dictionary<DataRow, int> destinationPresetNoByRow = new Dictionary<DataRow, int>();
            foreach (int presetNo in destinationRowByPresetNo.Keys)
            {
                destinationPresetNoByRow[destinationRowByPresetNo[presetNo]] = presetNo;
            }

            foreach (DataRow importedDataRow in importedDataTable.Rows)
            {
                // Rows marked Deleted are skipped, since reading values of a deleted DataRow
                // throws.
                if (importedDataRow.RowState != DataRowState.Deleted)
                {
                    // ADD:存在しない場合
                    // UPDATE:何か一項目でも異なる場合
                    // NOP:それ以外

                    DataRow toDataRow = null;
                    // A destination row is matched only when the No. is unique in both tables.
                    // Example: the import has No. 5 once and the destination has No. 5 twice; 5 is
                    // absent from the destination map, so toDataRow stays null and the imported
                    // row is added as a new row.
                    if (destinationPresetNoByRow.ContainsKey(importedDataRow))
                    {
                        int presetNo = destinationPresetNoByRow[importedDataRow];
                        if (importedRowByPresetNo.ContainsKey(presetNo))
                        {
                            toDataRow = importedRowByPresetNo[presetNo];
                        }
                        else
                        {
                            toDataRow = null;
                        }
                    }
                    else
                    {
                        toDataRow = null;
                    }

                    if (toDataRow == null)
                    {
                        DataRow newRow = destinationDataTable.NewRow();
                        // ItemArray is copied by position, so this relies on the imported table
                        // having the same column order as the destination table.
                        newRow.ItemArray = importedDataRow.ItemArray;
                        destinationDataTable.Rows.Add(newRow);
                        operatedRows.Add(newRow);
                    }
                    else
                    {
                        bool changed = false;
                        // The edit is opened before comparing so that all column writes form one
                        // edit, which the finally block either commits or cancels.
                        toDataRow.BeginEdit();
                        try
                        {
                            // Columns are walked by the destination's names and read from the
                            // imported row by the same name, so every destination column must
                            // exist in the imported table or the indexer throws.
                            foreach (DataColumn dataColumn in destinationDataTable.Columns)
                            {
                                object toValue = toDataRow[dataColumn.ColumnName];
                                object fromValue = importedDataRow[dataColumn.ColumnName];

                                // DBNull and an empty string are treated as equal. Example:
                                // destination DBNull, import "" compares "" with "", so there is
                                // no change; destination "abc", import DBNull turns fromValue into
                                // "", so "abc" is overwritten with an empty string, not DBNull.
                                if (toValue == System.DBNull.Value && fromValue is string)
                                {
                                    toValue = string.Empty;
                                }
                                if (fromValue == System.DBNull.Value && toValue is string)
                                {
                                    fromValue = string.Empty;
                                }

                                // Equals compares the boxed values by type as well as value, so an
                                // Int32 5 and a string "5" count as different and cause a write.
                                if (!toValue.Equals(fromValue))
                                {
                                    toDataRow[dataColumn.ColumnName] = fromValue;
                                    changed = true;
                                }
                            }
                        }
                        finally
                        {
                            // A changed row is committed and reported; a row with no difference
                            // has its edit cancelled and is not added to the result.
                            if (changed)
                            {
                                toDataRow.EndEdit();
                                operatedRows.Add(toDataRow);
                            }
                            else
                            {
                                toDataRow.CancelEdit();
                            }
                        }
                    }
                }
            }

            return operatedRows;
        }

        /// <summary>
        /// Builds the map from preset No. to row, keeping only No.s held by exactly one non-deleted
        /// row. Example: rows with No. 5, 5, 5 and 7: the first 5 is added, the second moves 5 to
        /// the invalid map, the third is ignored because 5 is already invalid, so only 7 is
        /// returned.
        /// </summary>
        private IDictionary<int, DataRow> GetValidPresetNoDataRow(DataTable dataTable)
        {
            // No.が重複している場合は使えない
            Dictionary<int, DataRow> validDataRowPresetNoDictionary = new Dictionary<int, DataRow>();
            Dictionary<int, DataRow> invalidDataRowPresetNoDictionary = new Dictionary<int, DataRow>();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                if (dataRow.RowState != DataRowState.Deleted)
                {
                    object presetNoObject = dataRow["{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}"];
                    // Only a value boxed as Int32 counts; DBNull, strings and other numeric types
                    // are ignored, so such rows are never matched by UpdateImportedData.
                    if (presetNoObject is Int32)
                    {
                        int presetNo = Convert.ToInt32(presetNoObject);

                        if (!invalidDataRowPresetNoDictionary.ContainsKey(presetNo))
                        {
                            if (validDataRowPresetNoDictionary.ContainsKey(presetNo))
                            {
                                validDataRowPresetNoDictionary.Remove(presetNo);
                                invalidDataRowPresetNoDictionary[presetNo] = dataRow;
                            }
                            else
                            {
                                validDataRowPresetNoDictionary[presetNo] = dataRow;
                            }
                        }
                    }
                }
            }

            return validDataRowPresetNoDictionary;
        }

        /// <summary>
        /// Returns one PresetDataException per failing cell and per failing search barcode, so all
        /// problems in the rows are collected instead of stopping at the first.
        /// </summary>
        private IList<PresetDataException> ImportDataCheck(IList<DataRow> importedRows, IProgress progress)
        {
            List<PresetDataException> exceptions = new List<PresetDataException>();

            InputDeviceInfo inputDeviceInfo = CurrentTemplate == null ? null : CurrentTemplate.InputDeviceInfo;
            PrinterInfo printerInfo = CurrentTemplate == null ? null : CurrentTemplate.PrinterInfo;
            // Without both an input device and a printer on the current template, no check runs
            // and the empty list is returned.
            if (inputDeviceInfo != null && printerInfo != null)
            {
                int minimum = progress == null ? 0 : progress.Minimum;
                int maximum = progress == null ? 0 : progress.Maximum;

                int count = importedRows.Count;
                // Progress step per row. Example: Minimum 0, Maximum 100 and 3 rows give a step of
                // 33.33, so the bar moves to 33, 67 and 100; with zero rows the step is 0 and the
                // loop does not run.
                double delta = count <= 0 ? 0d : ((double)(maximum - minimum)) / count;

                if (progress != null)
                {
                    progress.Value = minimum;
                }

                DataTable dataTable = PresetDataTable;
                int columns = dataTable.Columns.Count;
                // These indexes come from the layout preset but are used on the rows and on
                // PresetDataTable columns, so both must share one column order.
                int presetNoColumn = mLayoutPreset.GetColumnIndex("{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}");
                int layoutNameColumn = mLayoutPreset.GetColumnIndex("{439D9064-9B49-485b-BDBA-96F33E2712D8}");

                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(ProjectLayout));
                PropertyDescriptor property = properties.Find("SearchBarcode", false);
                // Rows in display order; they supply the 1-based row number in each error and the
                // rows compared for duplicate barcodes.
                System.Collections.Generic.IList<System.Data.DataRow> dataRows = this.GetDisplayDataRows();
                // Barcodes of all displayed rows are computed once before the loop, so the
                // duplicate test below compares against this snapshot.
                IDictionary<DataRow, string> barcodeDictionary = mLayoutPreset.GetSearchBarcodeDictionary(dataRows);

                for (int index = 0; index < count; index++)
                {
                    DataRow dataRow = importedRows[index];

                    string PresetNo = Convert.ToString(dataRow[presetNoColumn], CultureInfo.InvariantCulture);
                    string LayoutName = Convert.ToString(dataRow[layoutNameColumn], CultureInfo.InvariantCulture);
                    // Every column is checked and each failure is recorded separately, so one row
                    // can yield several exceptions.
                    for (int columnIndex = 0; columnIndex < columns; columnIndex++)
                    {
                        string columnName = dataTable.Columns[columnIndex].Caption;
                        try
                        {
                            // セルすべてをチェックする
                            string valueString = Convert.ToString(dataRow[columnIndex], CultureInfo.InvariantCulture);
                            mLayoutPreset.CanInputDataSetValue(columnIndex, columnName, valueString);
                            if (columnIndex == presetNoColumn)
                            {
                                // 重複チェックはレイアウト No を枝番込みで
                                this.CheckDuplicateLayoutNo(valueString, dataRow, dataRows, columnIndex, columnName);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The reported row number is the row's position among the displayed
                            // rows plus one; a row that is not displayed gets IndexOf -1 and so
                            // reports 0.
                            int newRowIndex = dataRows.IndexOf(dataRow);
                            PresetDataException pde = new PresetDataException(newRowIndex + 1,
                                                                              MessageSeverity.Error,
                                                                              PresetNo,
                                                                              LayoutName,
                                                                              columnName,
                                                                              ex.Message,
                                                                              ex);
                            exceptions.Add(pde);
                            continue;
                        }
                    }

                    // GLOW の認識しない文字がバーコードに入っていないか確認する
                    string searchBarcodeString = mLayoutPreset.GetSearchBarcodeString(dataRow);
                    // An empty search barcode skips both the character check and the duplicate
                    // check.
                    if (!string.IsNullOrEmpty(searchBarcodeString))
                    {
                        try
                        {
                            PropertyInputCheck.CheckInputLayoutSearchBarcode(searchBarcodeString, printerInfo, inputDeviceInfo, property);
                            foreach (DataRow row in dataRows)
                            {
                                // A row is never compared with itself, and rows whose barcode is
                                // missing from the dictionary or empty never count as duplicates.
                                if (!object.ReferenceEquals(row, dataRow) && barcodeDictionary != null)
                                {
                                    string rowBarcodeString;
                                    bool success = barcodeDictionary.TryGetValue(row, out rowBarcodeString);
                                    if (!success)
                                    {
                                        rowBarcodeString = null;
                                    }
                                    if (!string.IsNullOrEmpty(rowBarcodeString))
                                    {
                                        if (searchBarcodeString == rowBarcodeString)
                                        {
                                            string columnName = PropertyInputCheck.GetParameterName(property);
                                            string errString = string.Format(CultureInfo.InvariantCulture,
                                                                             ErrorMessage.DuplicateError,
                                                                             columnName);
                                            // The duplicate is raised as an exception so it is
                                            // caught below and recorded like a character check
                                            // failure; the first barcode problem found ends the
                                            // check for this row, so at most one barcode error is
                                            // recorded per row.
                                            throw new ArgumentException(errString);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            int newRowIndex = dataRows.IndexOf(dataRow);
                            PresetDataException pde = new PresetDataException(newRowIndex + 1,
                                                                              MessageSeverity.Error,
                                                                              PresetNo,
                                                                              LayoutName,
                                                                              string.Empty,
                                                                              ex.Message,
                                                                              ex);
                            exceptions.Add(pde);
                        }
                    }

                    if (progress != null)
                    {
                        // The value is computed from the row count rather than incremented, and
                        // capped at Maximum so rounding cannot move it past the end.
                        int progressValue = (minimum + (int)Math.Round((index + 1) * delta, 0, MidpointRounding.AwayFromZero));
                        progress.Value = Math.Min(progressValue, progress.Maximum);
                    }
                }
            }

            return exceptions;
        }

        
        /// <summary>
        /// Rebuilds the grid for the current input mode. Cell validation is off while columns and
        /// data sources are replaced and is turned back on in the finally block, so an exception
        /// during the rebuild cannot leave validation disabled.
        /// </summary>
        private void SetDataToGrid()
        {
            this.EnableCellValidating(false);
            try
            {
                switch (InputMode)
                {
                    case PresetInputModes.List:
                        SetDataToGridList();
                        break;
                    case PresetInputModes.Page:
                        SetDataToGridPage();
                        break;
                    default:
                        // Any other mode only clears the grid; the menu and record count are still
                        // refreshed below.
                        ClearListData();
                        break;
                }
                UpdateMenu();
                UpdateRecordCount();
            }
            finally
            {
                this.EnableCellValidating(true);
            }
        }

        /// <summary>
        /// Switches to list mode: the grid binds directly to CurrentView and the binding source is
        /// detached, so bindingSource.Count is 0 until page mode is shown again.
        /// </summary>
        private void SetDataToGridList()
        {
            // 最終行以外が選ばれていて、その行が削除済みならば削除してから表示する。
            if (bindingSource.Count == 1)
            {
                // A single item in the binding source is the record shown in page mode; if
                // IsDataExist reports it empty it is deleted, so an unused record is not carried
                // into the list.
                DataRowView row = bindingSource[0] as DataRowView;
                if (row != null)
                {
                    bool isDataExist = IsDataExist(row.Row);
                    if (!isDataExist)
                    {
                        row.Delete();
                    }
                }
            }

            ClearListData();
            
            DisplayListData(CurrentView);

            bindingSource.DataSource = null;
            groupBoxEdit.Show();
            panelNavigator.Hide();
        }

        private void SetDataToGridPage()
        {
            // The current row index is read before ClearListData rebuilds the grid; -1 means no
            // data source or no current cell.
            int rowIndex;
            if (dataGridViewPresetData.DataSource == null)
            {
                rowIndex = -1;
            }
            else
            {
                DataGridViewCell current = dataGridViewPresetData.CurrentCell;
                if (current == null)
                {
                    rowIndex = -1;
                }
                else
                {
                    rowIndex = current.RowIndex;
                }
            }

            // 最終行以外が選ばれていて、その行が削除済みならば削除してから表示する。
            if (bindingSource.Count == 1)
            {
                DataRowView row = bindingSource[0] as DataRowView;
                if (row != null)
                {
                    bool isDataExist = IsDataExist(row.Row);
                    if (!isDataExist)
                    {
                        row.Delete();
                    }
                }
            }

            ClearListData();

            DataView view = this.CurrentView;

            // An empty view gets a row from AddNew so page mode always has one record to show; a
            // null view is left as is.
            if (view != null && view.Count <= 0)
            {
                // 表示行なしは NewItem のみ表示の意。単一行モードではNewItemの必要性は現状ない
                view.AddNew();
            }

            SetPageGridFormat();

            // グリッドのキャレット位置を固定しつつDataSourceをViewにする備忘メモ
            // DataSource(View)から(null)、からView←こうしないとキャレット固定できないっぽい。
            bindingSource.DataSource = null;
            bindingSource.DataSource = view;

            groupBoxEdit.Hide();
            panelNavigator.Show();

            // ソートされないようにする
            foreach (DataGridViewColumn column in dataGridViewPresetData.Columns)
            {
                // In page mode the grid rows are the fields of one record, so a header click must
                // not reorder them.
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            // View を適切な行へ移動する。
            if (bindingSource.Count > 0)
            {
                // The old index is clamped into the view. Example: index 7 with 5 items gives
                // position 4; -1 gives 0.
                rowIndex = Math.Max(0, rowIndex);
                rowIndex = Math.Min(rowIndex, bindingSource.Count - 1);
                bindingSource.Position = rowIndex;
            }
        }

        /// <summary>
        /// Returns a new DataView over the table that copies the default view's edit permissions,
        /// sort, row state filter and row filter, so a later change to one view's sort or filter
        /// does not affect the other.
        /// </summary>
        private DataView GetLayoutView(DataTable dataTable)
        {
            // サーチレイアウトのようにフィルタを適用しない
            DataView defaultView = dataTable.DefaultView;
            DataView result = new DataView(dataTable);
            result.AllowNew = defaultView.AllowNew;
            result.AllowDelete = defaultView.AllowDelete;
            result.AllowEdit = defaultView.AllowEdit;
            result.Sort = defaultView.Sort;
            result.ApplyDefaultSort = defaultView.ApplyDefaultSort;
            result.RowStateFilter = defaultView.RowStateFilter;
            result.RowFilter = defaultView.RowFilter;
            return result;
        }
        
        /// <summary>
        /// Shows the view as a list with one grid row per record; header texts come from the table
        /// column captions, matched by grid column name.
        /// </summary>
        private void DisplayListData(DataView dataView)
        {
            // ローとヘッダの設定。
            dataGridViewPresetData.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
            dataGridViewPresetData.TopLeftHeaderCell.Value = "No";
            dataGridViewPresetData.DataSource = dataView;
            DataGridViewColumnCollection columnCollection = dataGridViewPresetData.Columns;
            int count = columnCollection.Count;
            foreach (DataGridViewColumn column in columnCollection)
            {
                column.HeaderText = dataView.Table.Columns[column.Name].Caption;
            }

            // Category 系の列はコンボボックスに変換する。
            ReplaceCategoryColumnToComboBoxColumn("{185B0DC3-23DD-40FD-920B-5B3A9DCCF549}", dataView);
            ReplaceCategoryColumnToComboBoxColumn("{25BCD80A-00B9-4AE5-B1C3-85C5D7219431}", dataView);
            ReplaceCategoryColumnToComboBoxColumn("{4D3BCAEB-A686-4A6E-B322-19DED2606C5F}", dataView);

            // コンテナ NAME列はコンボボックスに変換する。
            if (mLayoutPreset != null)
            {
                ReplaceContaineryColumnToComboBoxColumn("{E5AEB9E5-99A8-E383-9EE3-82B9E382BF}", dataView, mLayoutPreset);
            }

            // The width and selection handlers are detached while widths are set in code, so these
            // programmatic changes do not run them; the finally block reattaches them even if
            // setting widths throws.
            dataGridViewPresetData.ColumnWidthChanged -= new DataGridViewColumnEventHandler(this.dataGridViewPresetData_ColumnWidthChanged);
            dataGridViewPresetData.SelectionChanged -= new EventHandler(this.dataGridViewPresetData_SelectionChanged);
            
            try
            {
                // 列の表示幅を既定値に設定し、プロジェクトの列幅設定があれば復元する。
                if (columnCollection.Contains("{439D9064-9B49-485b-BDBA-96F33E2712D8}"))
                {
                    columnCollection["{439D9064-9B49-485b-BDBA-96F33E2712D8}"].Width = mDefaultLayoutNameColumnWidth;
                }
                if (columnCollection.Contains("{C9FFA1FC-C434-4221-8CF3-27ED448138F9}"))
                {
                    columnCollection["{C9FFA1FC-C434-4221-8CF3-27ED448138F9}"].Width = mDefaultSearchNameColumnWidth;
                }
                if (columnCollection.Contains("{185B0DC3-23DD-40FD-920B-5B3A9DCCF549}"))
                {
                    columnCollection["{185B0DC3-23DD-40FD-920B-5B3A9DCCF549}"].Width = mDefaultCategoryLargeColumnWidth;
                }
                if (columnCollection.Contains("{25BCD80A-00B9-4AE5-B1C3-85C5D7219431}"))
                {
                    columnCollection["{25BCD80A-00B9-4AE5-B1C3-85C5D7219431}"].Width = mDefaultCategoryMiddleColumnWidth;
                }
                if (columnCollection.Contains("{4D3BCAEB-A686-4A6E-B322-19DED2606C5F}"))
                {
                    columnCollection["{4D3BCAEB-A686-4A6E-B322-19DED2606C5F}"].Width = mDefaultCategorySmallColumnWidth;
                }

                ProjectDataColumnSettings dataColumnSettings = mProjectPreset == null ? null : mProjectPreset.DataColumnSettings;
                
                if (dataColumnSettings != null)
                {
                    // dataGridViewPresetData.Columnsで変更があると、ここに飛んでくるので、ドキュメントが毎回アクティブになる事象が起こる。
                    foreach (DataColumn dataColumn in dataView.Table.Columns)
                    {
                        string columnName = dataColumn.ColumnName;
                        DataGridViewColumn gridColumn = columnCollection[columnName];
                        // A saved width replaces the default only when it is positive and the
                        // column is not in Fill mode; a saved width of 0 keeps the default set
                        // above.
                        int columnWidth = dataColumnSettings.GetDataColumnWidth(columnName);
                        if(columnWidth>0 && gridColumn.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill ){
                            gridColumn.Width = columnWidth;
                        }

                        // テキストを折り返して表示する設定のとき
                        bool columnWrapMode = dataColumnSettings.GetDataColumnWrapMode(columnName);
                        if (columnWrapMode)
                        {
                            gridColumn.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                        }
                        else
                        {
                            // NotSet rather than False lets the grid's inherited cell style decide
                            // wrapping when the setting is off.
                            gridColumn.DefaultCellStyle.WrapMode = DataGridViewTriState.NotSet;
                        }
                    }
                }
            }
            finally
            {
                dataGridViewPresetData.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.dataGridViewPresetData_ColumnWidthChanged);
                dataGridViewPresetData.SelectionChanged += new EventHandler(this.dataGridViewPresetData_SelectionChanged);
            }

            AutoResizeRowHeightListData();

            // 列名をクリックで開くソートグリフ表示の設定。
            SetGridSortGlyphDirection();

            // ソートされるようにする
            foreach (DataGridViewColumn column in dataGridViewPresetData.Columns)
            {
                // Programmatic means clicking a header does not sort by itself; the order and the
                // glyph set just above are controlled by code.
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
            }

            if ( columnCollection.Contains("{C9FFA1FC-C434-4221-8CF3-27ED448138F9}") )
            {
                //多単語検索を行わないが、ユーザー指定の設定を復元するため行を維持する。
                //表示のみを切り替える。
                columnCollection["{C9FFA1FC-C434-4221-8CF3-27ED448138F9}"].Visible = mProject.SearchByMultipleKeywordsValue;
            }
            SetSearchTargetColumns();
        }

        /// <summary>
        /// Returns the records in the order the user sees them. In list mode the grid's new-row
        /// placeholder is skipped, and a grid row not bound to a DataRowView adds null; page mode
        /// reads the binding source; any other mode returns an empty list.
        /// </summary>
        private IList<DataRow> GetDisplayDataRows()
        {
            List<DataRow> dataRows = new List<DataRow>();
            switch (this.InputMode)
            {
                case PresetInputModes.List:

                    foreach (DataGridViewRow dataGridViewRow in dataGridViewPresetData.Rows)
                    {
                        if (!dataGridViewRow.IsNewRow)
                        {
                            DataRowView dataRowView = dataGridViewRow.DataBoundItem as DataRowView;
                            DataRow dataRow = dataRowView == null ? null : dataRowView.Row;
                            dataRows.Add(dataRow);
                        }
                    }
                    break;

                case PresetInputModes.Page:

                    int count = this.bindingSource.Count;
                    for (int index = 0; index < count; index++)
                    {
                        DataRowView dataRowView = this.bindingSource[index] as DataRowView;
                        DataRow dataRow = dataRowView == null ? null : dataRowView.Row;
                        dataRows.Add(dataRow);
                    }

                    break;
            }

            return dataRows;
        }

        /// <summary>
        /// 単一行モードにおける表示項目を設定する。
        /// </summary>
        private void SetPageGridFormat()
        {
            dataGridViewPresetData.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataGridViewPresetData.AllowUserToAddRows = false;
            
            DataColumnCollection dataColumnCollection = PresetDataTable == null ? null : PresetDataTable.Columns;
            int count = dataColumnCollection == null ? 0 : dataColumnCollection.Count;
            if (count > 0)
            {
                DataGridViewColumnCollection columnCollection = dataGridViewPresetData.Columns;
                // The grid is rebuilt as a single text column, and each data column of
                // PresetDataTable becomes one grid row, so layout preset column indexes are used
                // as row indexes in the cell replacements below.
                columnCollection.Clear();
                columnCollection.Add(new DataGridViewTextExColumn(ExtraEditingMode.CustomEditingControl));

                // 本当は、AutoResize("None");とSort= NotSortableのほうがいいのだが
                // （スクロールによりレイアウトがずれるのを回避するため。この状態なら効かせたことはない、
                // 「Width幅を調整してから、固定(None)」してもダメだった。）そうすると値によっては、表示が切れてしまい
                // 仕様的にNGとなってしまう。Fill でやるのはToolと合わせるための苦肉の策。
                // 代替案は対象のセルにWordWrapで表示するしかない。
                columnCollection[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                columnCollection[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                dataGridViewPresetData.RowCount = count;

                for (int index = 0; index < count; index++)
                {
                    DataGridViewRow row = dataGridViewPresetData.Rows[index];
                    DataColumn dataColumn = dataColumnCollection[index];
                    row.HeaderCell.Value = dataColumn.Caption;
                    // The row's Tag carries the layout item for that data column; text items get
                    // wrapping cells, all others do not wrap.
                    row.Tag = mLayoutPreset.GetLayoutItem(dataColumn.ColumnName);

                    DataGridViewCell dataCell = row.Cells[0];
                    if (row.Tag is LayoutItemText)
                    {
                        dataCell.Style.WrapMode = DataGridViewTriState.True;
                    }
                    else
                    {
                        dataCell.Style.WrapMode = DataGridViewTriState.False;
                    }
                }
            }

            // Category 系の列はコンボボックスに変換する。
            DataView dataView = bindingSource.DataSource as DataView;
            // ComboBox 化
            ReplaceCategoryCellToComboBoxCell("{185B0DC3-23DD-40FD-920B-5B3A9DCCF549}", dataView);
            ReplaceCategoryCellToComboBoxCell("{25BCD80A-00B9-4AE5-B1C3-85C5D7219431}", dataView);
            ReplaceCategoryCellToComboBoxCell("{4D3BCAEB-A686-4A6E-B322-19DED2606C5F}", dataView);

            // コンテナ NAME列はコンボボックスに変換する。
            ReplaceContaineryCellToComboBoxCell("{E5AEB9E5-99A8-E383-9EE3-82B9E382BF}", dataView, mLayoutPreset);

            int rowIndex = -1;
            if (mLayoutPreset != null)
            {
                rowIndex = mLayoutPreset.GetColumnIndex("{C9FFA1FC-C434-4221-8CF3-27ED448138F9}");
            }
            if (dataGridViewPresetData != null && rowIndex >= 0)
            {
                // The multi-keyword row is hidden rather than removed, matching how list mode only
                // hides that column.
                dataGridViewPresetData.Rows[rowIndex].Visible = mProject.SearchByMultipleKeywordsValue;
            }
        }

        /// <summary>
        /// 指定した列に対して ComboBoxにして表示する。
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="dataView"></param>
        private void ReplaceCategoryCellToComboBoxCell(string columnName, DataView dataView)
        {
            // Nothing is replaced when the layout preset is missing, the column is unknown (index
            // -1) or dataView is null; SetPageGridFormat passes bindingSource.DataSource, which
            // SetDataToGridPage assigns only after that call.
            int rowIndex = -1;
            if (mLayoutPreset != null)
            {
                rowIndex = mLayoutPreset.GetColumnIndex(columnName);
            }
            if (dataView != null && rowIndex >= 0)
            {
                // ComboBox 化
                DataGridViewComboBoxCell comboBoxCell = new DataGridViewComboBoxCell();
                comboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                // With DisplayStyleForCurrentCellOnly, the drop-down button appears only on the
                // current cell.
                comboBoxCell.DisplayStyleForCurrentCellOnly = true;
                this.dataGridViewPresetData[0, rowIndex] = comboBoxCell;

                // Item 追加
                object[] items = GetCategoryColumnItemCollection(columnName, dataView);
                comboBoxCell.Items.AddRange(items);
            }
        }

        /// <summary>
        /// グリッドに表示するリストを取得する。
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="dataView"></param>
        /// <returns></returns>
        private object[] GetCategoryColumnItemCollection(string columnName, DataView dataView)
        {
            List<string> valueList = new List<string>();
            if (dataView != null)
            {
                // Items are the distinct values in view order, compared as strings, with DBNull
                // converting to an empty string. Example: "A", DBNull, "A", "B" gives items "A",
                // "", "B".
                foreach (DataRowView dataRowView in dataView)
                {
                    string stringValue = Convert.ToString(dataRowView.Row[columnName], CultureInfo.InvariantCulture);

                    if (!valueList.Contains(stringValue))
                    {
                        valueList.Add(stringValue); 
                    }
                }
            }

            int itemCount = valueList.Count;
            object[] itemCollection = new object[itemCount];
            for (int index = 0; index < itemCount; index++)
            {
                itemCollection[index] = valueList[index];
            }
            return itemCollection;
        }
        
        /// <summary>
        /// Replaces the cell like the category version but without needing a view, because the item
        /// builder falls back to CurrentView when dataView is null.
        /// </summary>
        private void ReplaceContaineryCellToComboBoxCell(string columnName, DataView dataView, LayoutPreset layoutPreset)
        {
            if (mLayoutPreset != null)
            {
                int rowIndex = mLayoutPreset.GetColumnIndex(columnName);
                if (rowIndex >= 0)
                {
                    // ComboBox 化
                    DataGridViewComboBoxCell comboBoxCell = new DataGridViewComboBoxCell();
                    comboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                    comboBoxCell.DisplayStyleForCurrentCellOnly = true;
                    this.dataGridViewPresetData[0, rowIndex] = comboBoxCell;

                    // Item 追加
                    object[] items = GetContainerComboBoxItemCollection(columnName, dataView, layoutPreset);
                    comboBoxCell.Items.AddRange(items);
                }
            }
        }

        /// <summary>
        /// グリッドに表示するリストを取得する。
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="dataView"></param>
        /// <returns></returns>
        private object[] GetContainerComboBoxItemCollection(string columnName, DataView dataView, LayoutPreset layoutPreset)
        {
            List<string> valueList = new List<string>();

            // ListプレートとコンテナマスタからListProfileとマスタContainerを読み込みコンボボックスを作る
            ProjectItemFinder projectFinder = null;
            if (layoutPreset != null)
            {
                projectFinder = layoutPreset.ProjectFinder;
            }
            if (projectFinder != null)
            {
                // Master entries come first: each record with a non-empty first data value and
                // registration No. adds its combined registration No. and data string, in the
                // dictionary's enumeration order.
                ProjectTable projectTable = projectFinder.GetProjectTable(94);
                if (projectTable != null)
                {
                    StringTable stringTable = projectTable.GetTable() as StringTable;
                    if (stringTable != null)
                    {
                        Dictionary<int, StringTableRecord> records = stringTable.GetRecords();
                        foreach (int key in records.Keys)
                        {
                            StringTableRecord record = records[key];
                            if( record != null
                             && (0 < record.Data.Length)
                             && ( string.Empty != record.Data[0] )
                             && ( string.Empty != record.RegistrationNoString ) )
                            {
                                valueList.Add(record.RegistrationNoAndDataString(0));
                            }
                        }
                    }
                }
            }

            // ProfileとリストプレートのNoを連結する
            if (dataView == null)
            {
                dataView = CurrentView;
            }
            if (dataView != null)
            {
                foreach (DataRowView dataRowView in dataView)
                {
                    string stringValue = Convert.ToString(dataRowView.Row[columnName], CultureInfo.InvariantCulture);
                    int value;
                    bool success = int.TryParse(stringValue, out value);
                    // Row values are then added when they parse as an integer, are not keys of
                    // ContainerMasterStrings and are not yet listed. Example: if
                    // ContainerMasterStrings has key 3, values "3", "12", "12" and "abc" add only
                    // "12".
                    if (success && !ContainerMasterStrings.ContainsKey(value) && !valueList.Contains(stringValue))
                    {
                        // Profileの登録番号に登録されている場合を除く、リストプレートに新規番号が入力された場合を取得する
                        valueList.Add(stringValue);
                    }
                }
            }

            int itemCount = valueList.Count;
            object[] itemCollection = new object[itemCount];
            for (int index = 0; index < itemCount; index++)
            {
                itemCollection[index] = valueList[index];
            }
            return itemCollection;
        }

        /// <summary>
        /// True when the preset DataSet has pending changes or mPresetDataChanged still records
        /// changes that PrepareToSave accepted; false when no DataSet is loaded.
        /// </summary>
        private bool IsChanged
        {
            get
            {
                if (mDataSetPreset == null)
                {
                    return false;
                }
                return (mDataSetPreset.HasChanges() || mPresetDataChanged);
            }
        }

        /// <summary>
        /// Pushes the table into the layout preset and, when displayCommit is set, folds pending
        /// changes into mPresetDataChanged before AcceptChanges resets every row to Unchanged.
        /// </summary>
        private void PrepareToSave(bool displayCommit, bool presetDataCommit)
        {
            DataTable dataTable = PresetDataTable;

            if (dataTable == null)//プリセットがない場合があるため、ない場合は保存はなにもしない。
            {
                return;
            }

            mLayoutPreset.SetPresetData(dataTable, presetDataCommit);

            // HasChanges must be read before AcceptChanges, because afterwards it reports false
            // and the changes would be lost to IsChanged.
            bool hasChanges = mDataSetPreset.HasChanges();

            if (displayCommit)
            {
                mPresetDataChanged = mPresetDataChanged || hasChanges;
                mDataSetPreset.AcceptChanges();
            }
        }

        /// <summary>
        /// Chooses the delimiter for an import file from its extension; Path.GetExtension takes the
        /// part from the last dot, so "a.tsv.txt" gives Tab and "a.txt.csv" gives Comma.
        /// </summary>
        private static DelimiterTypes GetDelimitersType(string filePath)
        {
            DelimiterTypes delimitersType;
            string extension = Path.GetExtension(filePath);
            // The comparison is exact and case-sensitive, so ".TXT", other extensions or no
            // extension all give Comma, as the import reads a ".csv" file.
            if (extension == ".txt")
            {
                delimitersType = DelimiterTypes.Tab;
            }
            else
            {
                delimitersType = DelimiterTypes.Comma;
            }
            return delimitersType;
        }
    }
}
