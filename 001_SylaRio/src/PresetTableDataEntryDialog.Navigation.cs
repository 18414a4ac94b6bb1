/*
 * Shows the records of a preset table in one DataGridView in two layouts. In List mode each grid
 * row is a record. In Page mode the record at the bindingSource position is laid out down column
 * 0, one grid row per field. The handlers here keep the grid in step with bindingSource and the
 * selection combos, swap plain columns for checkbox, calendar, button or combo columns, and fit
 * row heights while keeping heights the user set. They also fill defaults into new rows, move Tab
 * and Enter past disabled cells, save column settings and the project, and list data errors in a
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.Help;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio.DataComboBoxObject;
using SylaRio.CustomDataGrid;
using SylaRio.Language;
using SylaRio.Properties;
using DalleTro;

namespace SylaRio
{
    public partial class PresetTableDataEntryDialog : Form, ISearchReplace
    {
                
        #region メソッド

        /// <summary>
        /// Scrolls only as far as needed to make rowIndex visible. The row becomes the top row when
        /// it lies above the view, or the bottom row when it lies below.
        /// </summary>
        private void DisplayRow(int rowIndex)
        {
            if (rowIndex < dataGridViewPresetTableData.FirstDisplayedScrollingRowIndex)
            {
                dataGridViewPresetTableData.FirstDisplayedScrollingRowIndex = rowIndex;
            }
            else
            {
                // The visible count is read again after every scroll because rows can differ in
                // height. Example: first=0, 10 visible, rowIndex=15 gives first=6. If only 8 rows
                // then fit, 6+8-1=13 is still below 15, so first becomes 8.
                int visibleRowsCount = dataGridViewPresetTableData.DisplayedRowCount(false);
                while (dataGridViewPresetTableData.FirstDisplayedScrollingRowIndex + visibleRowsCount - 1 < rowIndex)
                {
                    dataGridViewPresetTableData.FirstDisplayedScrollingRowIndex = rowIndex - visibleRowsCount + 1;
                    visibleRowsCount = dataGridViewPresetTableData.DisplayedRowCount(false);
                }
            }
        }

        /// <summary>
        /// Writes each column's width and whether its wrap mode is True into the project's column
        /// settings, keyed by column name. This happens only in List mode and only when settings
        /// exist, because Page-mode columns do not match the table columns.
        /// </summary>
        private void SaveDisplayStatus()
        {
            ProjectDataColumnSettings dataColumnSettings = mProjectPresetTable.DataColumnSettings;
            if (InputMode == PresetTableDataInputModes.List
                && dataColumnSettings != null)
            {
                foreach (DataGridViewColumn column in dataGridViewPresetTableData.Columns)
                {
                    var columnName = column.Name;
                    dataColumnSettings.SetDataColumnWidth(columnName, column.Width);
                    bool wrap = column.DefaultCellStyle.WrapMode == DataGridViewTriState.True;
                    dataColumnSettings.SetDataColumnWrapMode(columnName, wrap);
                }
            }
        }

        /// <summary>
        /// Saves only when the project reports IsSaved. The table is written, then the project and
        /// its archive, and only if the table itself still reports IsSaved after PrepareToSave.
        /// </summary>
        private void ForceSavePresetTable()
        {
            var project = mProjectPresetTable.ProjectFinder.Project;
            if (project.IsSaved)
            {
                PrepareToSave();
                if (mProjectPresetTable.IsSaved)
                {
                    mProjectPresetTable.Save();
                    project.SaveProjectAndArchive();
                }
            }
        }

        /// <summary>
        /// Returns true when the preset table ended up saved. A project that is already saved just
        /// stores the table. Otherwise the user must confirm a full project save first, and Cancel
        /// returns false. Exceptions other than ExceededMaximumNumberOfItemException reach the
        /// caller.
        /// </summary>
        private bool Save()
        {
            bool ok;

            var project = mProjectPresetTable.ProjectFinder.Project;
            if (project.IsSaved)
            {
                // The value PrepareToSave returns is kept so it can be put back into
                // mPresetTable.Data if the save is rejected for too many items.
                var data = PrepareToSave();
                try
                {
                    project.setProjectCategoryForPreset();
                    project.SavePresetTable(mProjectPresetTable, true);
                    ok = true;
                }
                catch (ExceededMaximumNumberOfItemException ex)
                {
                    ok = false;
                    mPresetTable.Data = data;
                    MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                var result = MessageBox.Show(MessageString.SaveProjectForPresetTableFile, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.OK)
                {
                    var data = PrepareToSave();
                    try
                    {
                        project.setProjectCategoryForPreset();
                        // プロジェクトを保存する表記に統一
                        var progressor = this.Owner as IProgress;
                        var saveResult = SavingProjectHelper.SaveAll(project, Project.SaveProjectType.All, progressor);
                        // Only a SaveAll result of 0 counts as success; any other result returns
                        // false without a message here.
                        ok = saveResult == 0;
                    }
                    catch (ExceededMaximumNumberOfItemException ex)
                    {
                        ok = false;
                        mPresetTable.Data = data;
                        MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    ok = false;
                }
            }
            return ok;
        }

        #endregion

        #region イベントハンドラ

        private void toolStripButtonList_Click(object sender, EventArgs e)
        {
            try
            {
                // Acts only when leaving Page mode; clicking List while already in List does
                // nothing.
                if (InputMode == PresetTableDataInputModes.Page)
                {
                    // A pending edit is committed with validation before SetDataToGrid rebuilds
                    // the grid, so the value being typed is not lost with the old cells.
                    var editingCell = dataGridViewPresetTableData.CurrentCell;
                    if (editingCell != null
                        && editingCell.IsInEditMode)
                    {
                        dataGridViewPresetTableData.EndEditWithValidating();
                    }

                    InputMode = PresetTableDataInputModes.List;
                    SetDataToGrid();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void toolStripButtonPage_Click(object sender, EventArgs e)
        {
            try
            {
                // Switches only from List to Page; SetDataToGrid rebuilds the grid for the new
                // mode.
                if (InputMode == PresetTableDataInputModes.List)
                {
                    InputMode = PresetTableDataInputModes.Page;
                    SetDataToGrid();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void bindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                // Events whose old and new index are equal are ignored entirely, including the
                // record-count update. A Reset, for example, has both at -1.
                if (e.OldIndex == e.NewIndex)
                {
                    return;
                }
                // A negative position means the list is empty, so the grid is emptied instead of
                // showing a record.
                if (bindingSource.Position >= 0)
                {
                    switch (e.ListChangedType)
                    {
                        case ListChangedType.ItemDeleted:
                            // Rebuilds the import-error map so keys still match row indexes after
                            // the deletion at NewIndex. Keys above it move down one and the
                            // deleted row's entry is dropped. Example: errors at {1,2,4}, row 2
                            // deleted, gives {1,3}.
                            var newDic = new Dictionary<int, List<int>>();
                            // Count is already one lower after the delete, so the loop runs to
                            // Count+1 to reach the old last index.
                            for (var i = 0; i < (bindingSource.Count + 1); i++)
                            {
                                if (mImportErrorDictionary.ContainsKey(i))
                                {
                                    if (i > e.NewIndex)
                                    {
                                        newDic[i - 1] = mImportErrorDictionary[i];
                                    }
                                    else if (i < e.NewIndex)
                                    {
                                        newDic[i] = mImportErrorDictionary[i];
                                    }
                                }
                            }

                            mImportErrorDictionary.Clear();
                            mImportErrorDictionary = newDic;
                            // Redisplays the record now at the current position, since the deleted
                            // one may have been on screen.
                            DisplayPageData(bindingSource.Position);
                            break;
                    }
                }
                else
                {
                    dataGridViewPresetTableData.Columns.Clear();
                    dataGridViewPresetTableData.Rows.Clear();
                }

                switch (e.ListChangedType)
                {
                    // The two case labels share one body, so both an added and a deleted record
                    // refresh the count.
                    case ListChangedType.ItemAdded:
                        // レコードが追加されたときレコード件数表示の更新を行う
                    case ListChangedType.ItemDeleted:
                        // レコードが削除されたときレコード件数表示の更新を行う
                        UpdateRecordCount();
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void bindingSource_PositionChanged(object sender, EventArgs e)
        {
            try
            {
                // Only a valid position is shown; -1 occurs while the list is empty.
                if (bindingSource.Position >= 0)
                {
                    this.DisplayPageData(bindingSource.Position);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Replaces the named column with a checkbox column at the same index so column order is
        /// kept. Name and DataPropertyName both come from the old column's DataPropertyName, so
        /// binding is unchanged. Does nothing when the column is absent.
        /// </summary>
        private void ReplaceDeliveryAvailabilityColumnToCheckBoxColumn(string columnName, DataView dataView)
        {
            var columns = dataGridViewPresetTableData.Columns;
            if (columns.Contains(columnName))
            {
                var column = columns[columnName];
                var index = column.Index;

                var checkBoxColumn = new DataGridViewCheckBoxColumn();
                checkBoxColumn.Name = column.DataPropertyName;
                checkBoxColumn.Resizable = DataGridViewTriState.True;
                checkBoxColumn.DataPropertyName = column.DataPropertyName;

                checkBoxColumn.HeaderText = column.HeaderText;
                // Programmatic sort mode keeps a header click from sorting by itself; the sort
                // glyph is drawn by SetGridSortGlyphDirection.
                checkBoxColumn.SortMode = DataGridViewColumnSortMode.Programmatic;

                // A DBNull cell is drawn as checked, which matches new rows, where this column is
                // set to true.
                checkBoxColumn.DefaultCellStyle.NullValue = true;

                // The old column is removed by its DataPropertyName before the new one is inserted
                // at the saved index.
                columns.Remove(column.DataPropertyName);
                columns.Insert(index, checkBoxColumn);
            }
        }

        /// <summary>
        /// Swaps the named column for a CalendarColumn at the same position, keeping the bound
        /// property and header text. Does nothing when the column is absent.
        /// </summary>
        private void ReplaceDeliveryDateColumnToCheckBoxColumn(string columnName, DataView dataView)
        {
            var columns = dataGridViewPresetTableData.Columns;
            if (columns.Contains(columnName))
            {
                var column = columns[columnName];
                var index = column.Index;

                var calenderColumn = new CalendarColumn();
                calenderColumn.Name = column.DataPropertyName;
                calenderColumn.Resizable = DataGridViewTriState.True;
                calenderColumn.DataPropertyName = column.DataPropertyName;

                calenderColumn.HeaderText = column.HeaderText;
                calenderColumn.SortMode = DataGridViewColumnSortMode.Programmatic;

                columns.Remove(column.DataPropertyName);
                columns.Insert(index, calenderColumn);
            }
        }

        /// <summary>
        /// Swaps the named column for a button column at the same index, bound to the same
        /// property. The cell value shows as the button text.
        /// </summary>
        private void ReplaceDeliveryDestinationColumnToCheckBoxColumn(string columnName, DataView dataView)
        {
            var columns = dataGridViewPresetTableData.Columns;
            if (columns.Contains(columnName))
            {
                var column = columns[columnName];
                var index = column.Index;

                var deliveryDestinationColumn = new DataGridViewButtonColumn();
                deliveryDestinationColumn.Name = column.DataPropertyName;
                deliveryDestinationColumn.Resizable = DataGridViewTriState.True;
                deliveryDestinationColumn.DataPropertyName = column.DataPropertyName;

                deliveryDestinationColumn.HeaderText = column.HeaderText;
                deliveryDestinationColumn.SortMode = DataGridViewColumnSortMode.Programmatic;

                // Popup flat style with left alignment makes the button cell read like a
                // left-aligned text cell.
                deliveryDestinationColumn.FlatStyle = FlatStyle.Popup;
                deliveryDestinationColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                columns.Remove(column.DataPropertyName);
                columns.Insert(index, deliveryDestinationColumn);
            }
        }

        /// <summary>
        /// Swaps the named column for a combo column at the same index. The drop-down appears only
        /// on the current cell.
        /// </summary>
        private void ReplaceCategoryColumnToComboBoxColumn(string columnName, DataView dataView)
        {
            var columns = dataGridViewPresetTableData.Columns;
            if (columns.Contains(columnName))
            {
                var column = columns[columnName];
                var index = column.Index;

                var comboBoxColumn = new DataGridViewComboBoxColumn();
                comboBoxColumn.Name = column.DataPropertyName;
                comboBoxColumn.Resizable = DataGridViewTriState.True;
                comboBoxColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                comboBoxColumn.DisplayStyleForCurrentCellOnly = true;
                comboBoxColumn.DataPropertyName = column.DataPropertyName;

                comboBoxColumn.HeaderText = column.HeaderText;
                comboBoxColumn.SortMode = DataGridViewColumnSortMode.Programmatic;

                columns.Remove(column.DataPropertyName);
                columns.Insert(index, comboBoxColumn);

                // The items are added after the column is in the grid; they come from
                // GetCategoryColumnItemCollection for this column and view.
                var itemCollection = GetCategoryColumnItemCollection(columnName, dataView);
                comboBoxColumn.Items.AddRange(itemCollection);
            }
        }

        /// <summary>
        /// Only rows currently displayed are fitted, which bounds the work to one screen of rows
        /// however large the table is.
        /// </summary>
        private void AutoResizeRowHeightListData()
        {
            foreach (var row in dataGridViewPresetTableData.Rows.OfType<DataGridViewRow>())
            {
                if (row.Displayed)
                {
                    this.AutoResizeRowHeightListData(row);
                }
            }
        }

        /// <summary>
        /// Sets one row's height to the height the user chose for its record, or else fits it to
        /// its cells. mAutoResizingRowHeight guards re-entry. Only the outermost call detaches the
        /// RowHeightChanged handler, so heights set here are not seen by it.
        /// </summary>
        private void AutoResizeRowHeightListData(DataGridViewRow row)
        {
            bool saveFlag = this.mAutoResizingRowHeight;
            if (this.mAutoResizingRowHeight == false)
            {
                dataGridViewPresetTableData.RowHeightChanged -= new DataGridViewRowEventHandler(dataGridViewPresetTableData_RowHeightChanged);
            }
            this.mAutoResizingRowHeight = true;

            try
            {
                try
                {
                    DataRow currentRowData;
                    // Reading the bound item can throw for some rows; any failure is treated as
                    // having no bound record.
                    try
                    {
                        currentRowData = (row.DataBoundItem as DataRowView)?.Row;
                    }
                    catch
                    {
                        currentRowData = null;
                    }

                    // User heights are keyed by the DataRow itself, not the grid index, so they
                    // follow a record when rows are sorted or moved. -1 means no stored height.
                    int rowHeight;
                    if (currentRowData != null
                        && this.mUserRowHeights.ContainsKey(currentRowData))
                    {
                        rowHeight = this.mUserRowHeights[currentRowData];
                    }
                    else
                    {
                        rowHeight = -1;
                    }

                    if (rowHeight >= 0)
                    {
                        row.Height = rowHeight;
                    }
                    else
                    {
                        dataGridViewPresetTableData.AutoResizeRow(row.Index,
                            DataGridViewAutoSizeRowMode.AllCellsExceptHeader);
                    }

                }
                catch
                {
                }
            }
            finally
            {
                // The flag is restored and the handler reattached in finally, so both happen even
                // if resizing fails. Nested calls see the flag already true and leave the handler
                // detached.
                this.mAutoResizingRowHeight = saveFlag;
                if (this.mAutoResizingRowHeight == false)
                {
                    dataGridViewPresetTableData.RowHeightChanged += new DataGridViewRowEventHandler(dataGridViewPresetTableData_RowHeightChanged);
                }
            }
        }

        /// <summary>
        /// Draws the sort arrow only on the column at mGridSortColumnIndex, in mGridSortOrder, and
        /// clears it on every other column. This is needed because programmatic sort columns draw
        /// no glyph by themselves.
        /// </summary>
        private void SetGridSortGlyphDirection()
        {
            foreach (DataGridViewColumn column in dataGridViewPresetTableData.Columns)
            {
                // ソート列を設定
                if (column.Index == this.mGridSortColumnIndex)
                {
                    column.HeaderCell.SortGlyphDirection = this.mGridSortOrder;
                }
                else
                {
                    column.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
        }

        #endregion

        #region 検索バー
        /// <summary>
        /// Limits search and replace to columns that are visible and writable. Does nothing when no
        /// search window is open.
        /// </summary>
        private void SetSearchTargetColumns()
        {
            if (this.mSearchWindow != null)
            {
                IList<PresetTableDefinition> definitions = this.mPresetTable.AllDefinitions;
                var targetColumns = new List<DataGridViewColumn>();
                foreach (DataGridViewColumn gridColumn in this.dataGridViewPresetTableData.Columns)
                {
                    if (gridColumn.Visible)
                    {
                        // 複数レイアウト使用フラグ』が […オン… に設定された時、印字レイアウト番号列は表示されない。
                        if (mPresetTable.UseMultipleLayout 
                            && gridColumn.Name == "{05597625-E67D-41bc-B400-D0D4400F6C0F}") continue; 
                        // The grid column index is used directly as an index into AllDefinitions,
                        // so grid columns must be in definition order.
                        var definition = definitions[gridColumn.Index];
                        if (definition.IsNotWriteble==false)
                        {
                            targetColumns.Add(gridColumn);
                        }
                    }
                }
                this.mSearchWindow.TargetColumns = targetColumns.ToArray();
            }
        }

        /// <summary>
        /// Stores each column's width and wrap mode in the project's column settings, but only
        /// while the grid is bound. It then unbinds and empties the grid.
        /// </summary>
        private void ClearListData()
        {
            if (this.dataGridViewPresetTableData.DataSource != null)
            {
                ProjectDataColumnSettings dataColumnSettings = this.mProjectPresetTable.DataColumnSettings;
                foreach (DataGridViewColumn column in this.dataGridViewPresetTableData.Columns)
                {
                    var columnName = column.Name;
                    dataColumnSettings.SetDataColumnWidth(columnName, column.Width);
                    bool wrap = column.DefaultCellStyle.WrapMode == DataGridViewTriState.True;
                    dataColumnSettings.SetDataColumnWrapMode(columnName, wrap);
                }
            }
            // DataSource is cleared first because a DataGridView does not allow Rows.Clear while
            // it is data-bound.
            this.dataGridViewPresetTableData.DataSource = null;
            this.dataGridViewPresetTableData.Rows.Clear();
            this.dataGridViewPresetTableData.Columns.Clear();
        }

        /// <summary>
        /// Shows one record in Page mode: field i of the record goes into cell (column 0, row i).
        /// The page layout is built first when the grid has no rows, for example after a mode
        /// switch or after ClearListData.
        /// </summary>
        private void DisplayPageData(int recordIndex)
        {
            if (this.dataGridViewPresetTableData.Rows.Count == 0)
            {
                SetPageGridFormat(this.bindingSource.DataSource as DataView, this.mSelectedLayout);
            }

            var rowView = this.bindingSource[recordIndex] as DataRowView;
            var dataRow = rowView.Row;

            int itemsCount = dataRow.ItemArray.Length;
            for (int i = 0; i < itemsCount; i++)
            {
                var itemValue = dataRow.ItemArray[i];
                dataGridViewPresetTableData[0, i].Value = itemValue;
            }

            // Cell colours are refreshed for the record index after the values are written.
            this.UpdatePageCellColor(recordIndex);

            bool isDataExist = IsDataExist(dataRow, this.mSelectedLayout);

            // For a record with no value apart from its layout, the cursor goes to the first field
            // so input starts at the top.
            if (!isDataExist)
            {
                dataGridViewPresetTableData.CurrentCell = dataGridViewPresetTableData[0, 0];
            }
        }

        /// <summary>
        /// データ行の中に、値が入力されている行であるかを調べます。
        /// [Layout]列は飛ばします。
        /// </summary>
        /// <param name="dataRow"></param>
        /// <param name="selectedLayout"></param>
        /// <returns></returns>
        private bool IsDataExist(DataRow dataRow, ProjectPresetLayout selectedLayout)
        {
            // Values are compared as invariant-culture strings; DBNull converts to an empty
            // string, so it counts as no data. The scan stops at the first non-empty value. A null
            // row returns false.
            var isDataExist = false;
            if (dataRow != null)
            {
                // The layout column is skipped only when a layout is selected.
                string layoutColumnName = selectedLayout == null ? null : this.mPresetTable.GetDefinition(PresetTableDefinitionTypes.LayoutNo).Name;
                foreach (DataColumn column in dataRow.Table.Columns)
                {
                    if (string.IsNullOrEmpty(layoutColumnName) || column.ColumnName != layoutColumnName)
                    {
                        string data = Convert.ToString(dataRow[column], CultureInfo.InvariantCulture);
                        if (!string.IsNullOrEmpty(data))
                        {
                            isDataExist = true;
                            break;
                        }
                    }
                }
            }
            return isDataExist;
        }

        /// <summary>
        /// Lists data errors in a modal grid dialog. The Preset No and Preset Name columns are
        /// added only when their flags are set. The values in each row are filled in the same order
        /// as the columns, so both must change together.
        /// </summary>
        public static void ShowErrorDialog(IList<PresetTableDataException> exceptions, bool showPresetNo, bool showPresetName) {
            var table = new DataTable();
            table.Locale = CultureInfo.InvariantCulture;
            table.Columns.Add(Strings.PresetTableDataErrorNo);
            // The severity column holds Image values and has an empty caption, so it shows an icon
            // with no header text.
            DataColumn cateoryColumn = table.Columns.Add(Strings.PresetTableDataErrorCategory, typeof(Image));
            cateoryColumn.Caption=String.Empty;
            if (showPresetNo)
            {
                table.Columns.Add(Strings.PresetTableDataErrorPresetNo);
            }
            if (showPresetName)
            {
                table.Columns.Add(Strings.PresetTableDataErrorPresetName);
            }
            table.Columns.Add(Strings.PresetTableDataErrorItemName);
            table.Columns.Add(Strings.PresetTableDataErrorDescription);
            // System icons are scaled to 16x16 for the grid. Each bitmap's Tag carries the
            // severity word in brackets.
            var iconSize = new Size(16, 16);
            var infomationIconImage = SystemIcons.Information.ToBitmap();
            var infomationIconImage16 = new Bitmap(infomationIconImage, iconSize);
            infomationIconImage.Tag = "[" + Strings.Information + "]";
            infomationIconImage16.Tag = "[" + Strings.Information + "]";
            var warningIconImage = SystemIcons.Warning.ToBitmap();
            var warningIconImage16 = new Bitmap(warningIconImage, iconSize);
            warningIconImage.Tag = "[" + Strings.Warning + "]";
            warningIconImage16.Tag = "[" + Strings.Warning + "]";
            var errorIconImage = SystemIcons.Error.ToBitmap();
            var errorIconImage16 = new Bitmap(errorIconImage, iconSize);
            errorIconImage.Tag = "[" + Strings.Error + "]";
            errorIconImage16.Tag = "[" + Strings.Error + "]";

            int columnCount = table.Columns.Count;
            Bitmap bitmap;
            foreach (PresetTableDataException exception in exceptions)
            {
                // The row array is sized to the actual column count. Example: both flags false
                // gives 4 slots: No, icon, item, description.
                var array = new object[columnCount];
                var index = 0;
                var recordNo = exception.RecordNo;
                // Record numbers of 0 or less leave the number cell empty.
                if (recordNo > 0)
                {
                    array[index] = recordNo.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    array[index] = null;
                }
                index++;
                switch (exception.Severity)
                {
                    case MessageSeverity.Information:
                        bitmap = infomationIconImage16;
                        break;
                    case MessageSeverity.Warning:
                        bitmap = warningIconImage16;
                        break;
                    case MessageSeverity.Error:
                        bitmap = errorIconImage16;
                        break;
                    // An unknown severity leaves the icon cell empty.
                    default :
                        bitmap=null;
                        break;
                }
                array[index] = bitmap;
                index++;
                if (showPresetNo)
                {
                    array[index] = exception.PresetNoString;
                    index++;
                }
                if (showPresetName)
                {
                    array[index] = exception.PresetName;
                    index++;
                }
                array[index] = exception.FieldName;
                index++;
                array[index] = exception.Message;
                index++;
                table.Rows.Add(array);
            }
            // The dialog is modal and disposed when closed.
            using (MessageGridDialog dialog = new MessageGridDialog())
            {
                dialog.Text = Strings.TitlePresetTableDataCheckResult;
                dialog.DataSource = table;
                dialog.RowHeadersVisible = false;
                dialog.ShowDialog();
            }

        }

        /// <summary>
        /// Opens help at the topic for this dialog.
        /// </summary>
        private void ShowHelp()
        {
            const string currentTopicName = "PresetTableDataEntryDialog";
            HelpInfo.ShowHelp(currentTopicName);
        }

        /// <summary>
        /// True when the project's layout settings have input device info whose function info
        /// allows preview, or allows at least one test print sheet. Any null link in the chain
        /// gives false.
        /// </summary>
        private bool IsAvailablePreviewTest
        {
            get
            {
                var iisInfo = this.mPresetTable?.ProjectFinder?.LayoutSettings?.InputDeviceInfo;
                return iisInfo != null &&
                       (iisInfo.FunctionInfo.IsAvailablePreview || 
                       iisInfo.FunctionInfo.TestPrintSheetCountMax > 0);
            }
        }
        #endregion

        #region 各コントロールのイベント処理

        /// <summary>
        /// Fills defaults into each new table row in a fixed order: the layout value (only when a
        /// layout is selected), then delivery availability, then delivery destination. A failure is
        /// shown as a message instead of stopping row creation.
        /// </summary>
        private void PresetTableDataTable_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            try
            {
                if (this.mSelectedLayout!=null)
                {
                    SetLayoutNamePresetTableDataNewRow(e);
                }
                SetDefaultDeliveryAvailabilityPresetTableDataNewRow(e);
                SetDefaultDeliveryDestinationPresetTableDataNewRow(e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills the delivery destination of a new row, but only if it is still DBNull and the
        /// table has the column. A selected record with a nonzero registration number supplies its
        /// text; otherwise the value for all stores is used.
        /// </summary>
        private void SetDefaultDeliveryDestinationPresetTableDataNewRow(DataTableNewRowEventArgs e)
        {
            var columnDefinition = this.mPresetTable.GetDefinition(PresetTableDefinitionTypes.DeliveryDestination);
            if (columnDefinition == null)
            {
                return;
            }

            var dataRow = e.Row;
            if (dataRow.Table.Columns.Contains(columnDefinition.Name))
            {
                dataRow.BeginEdit();
                if (dataRow[columnDefinition.Name] == DBNull.Value)
                {
                    if (this.mSelectedStringTableRecord != null
                        && this.mSelectedStringTableRecord.RegistrationNo != 0)
                    {
                        dataRow[columnDefinition.Name] = this.mSelectedStringTableRecord.RegistrationNoAndDataString(0);
                    }
                    else
                    {
                        dataRow[columnDefinition.Name] = Strings.PresetTableTargetAllStoreTable; //all
                    }
                }
                dataRow.EndEdit();
            }
        }

        /// <summary>
        /// A new row is always marked as available for delivery when the column exists, overwriting
        /// any value already there.
        /// </summary>
        private void SetDefaultDeliveryAvailabilityPresetTableDataNewRow(DataTableNewRowEventArgs e)
        {
            var columnDefinition = this.mPresetTable.GetDefinition(PresetTableDefinitionTypes.DeliveryAvailability);
            if (columnDefinition == null)
            {
                return;
            }

            var dataRow = e.Row;
            if (dataRow.Table.Columns.Contains(columnDefinition.Name))
            {
                dataRow.BeginEdit();
                dataRow[columnDefinition.Name] = true;
                dataRow.EndEdit();
            }
        }

        /// <summary>
        /// Writes the selected layout into the layout column of a new row. mSelectedLayout must not
        /// be null; the caller checks this. With multiple layouts the value is the layout text,
        /// '|', and its number; a layout whose text is A and number is 3 gives "A|3".
        /// </summary>
        private void SetLayoutNamePresetTableDataNewRow(DataTableNewRowEventArgs e)
        {
            var columnDefinition = this.mPresetTable.GetDefinition(PresetTableDefinitionTypes.LayoutNo);
            if (columnDefinition==null)
            {
                return;
            }

            var dataRow = e.Row;
            dataRow.BeginEdit();
            if (mPresetTable.UseMultipleLayout)
            {
                dataRow[columnDefinition.Name] = this.mSelectedLayout + "|" + this.mSelectedLayout.No;
            }
            else
            {
                dataRow[columnDefinition.Name] = this.mSelectedLayout.ToString();
            }
            dataRow.EndEdit();
        }

        /// <summary>
        /// The grid is rebuilt only when the committed layout is a different object from
        /// mSelectedLayout.
        /// </summary>
        private void comboBoxLayout_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                var selectedItem = comboBoxLayout.SelectedItem as ProjectPresetLayout;
                if (selectedItem != this.mSelectedLayout)
                {
                    SetDataToGrid();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// The grid is rebuilt only when the chosen store record is a different object from
        /// mSelectedStringTableRecord.
        /// </summary>
        private void comboBoxDeliveryDestination_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                var selectedItem = (cmbStoreTableRecodeObject)comboBoxDeliveryDestination.SelectedItem;
                var stringTableRecord = selectedItem.Key;
                if (stringTableRecord != this.mSelectedStringTableRecord)
                {
                    SetDataToGrid();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// 選択範囲の変更
        /// </summary>
        private void dataGridViewPresetTableData_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Menu items are refreshed to match the new selection.
                this.UpdateMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// データグリッドビューでキーが押された時に走るイベント
        /// </summary>
        private void dataGridViewPresetTableData_PreviewProcessDialogKey(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Handles only Tab and Enter without Ctrl or Alt, and only while a cell editor is
                // open. Shift+Tab moves backward; Enter always moves forward.
                if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Return)
                {
                    if (e.Control || e.Alt)
                    {
                        return;
                    }

                    // セルの編集状態
                    if (dataGridViewPresetTableData.EditingControl == null)
                    {
                        return;
                    }

                    if (e.Control)
                    {
                        return;
                    }

                    bool forward;

                    // 前方向に移動する
                    if (e.Shift && (e.KeyCode == Keys.Tab))
                    {
                        forward = false;
                    }
                    else
                    {
                        forward = true;
                    }

                    // When validation fails the cursor does not move. The key is still marked
                    // handled, so the user stays in the invalid cell.
                    var endEdit = dataGridViewPresetTableData.EndEditWithValidating();
                    if (endEdit)
                    {
                        bool moved = GoToNextCell(forward);

                        // Tab の場合は、DataGridView の次のコントロールがあればフォーカスを移動する。
                        if (!moved && e.KeyCode == Keys.Tab)
                        {
                            // When no enabled cell remains in that direction, Tab passes focus to
                            // the control GetNextControl returns starting from the form. Enter
                            // just stays on the last cell.
                            var control = GetNextControl(this, forward);
                            if (control != null)
                            {
                                control.Focus();
                            }
                        }
                    }

                    // Marking the key handled stops the grid's own Tab or Enter behaviour, so only
                    // the enabled-cell movement above applies.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same Tab and Enter movement as the dialog-key handler, but with no open editor required.
        /// It covers keys pressed while a cell is only selected.
        /// </summary>
        private void dataGridViewPresetTableData_PreviewProcessDataGridViewKey(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Return)
                {
                    if (e.Control || e.Alt)
                    {
                        return;
                    }

                    bool forward;

                    // 前方向に移動する
                    if (e.Shift && (e.KeyCode == Keys.Tab))
                    {
                        forward = false;
                    }
                    else
                    {
                        forward = true;
                    }

                    var endEdit = dataGridViewPresetTableData.EndEditWithValidating();
                    if (endEdit)
                    {
                        bool moved = GoToNextCell(forward);

                        // Tab の場合は、DataGridView の次のコントロールがあればフォーカスを移動する。
                        if (!moved && e.KeyCode == Keys.Tab)
                        {
                            var control = this.GetNextControl(this, forward);
                            if (control != null)
                            {
                                control.Focus();
                            }
                        }
                    }

                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 指定された方向の、次のセルに移動する。
        /// 移動できなければ、何もしない。
        /// </summary>
        /// <param name="forward">true なら右下方向(→ & ↓)、 false なら左上方向(← & ↑)。</param>
        /// <returns>セルを移動したかどうか。</returns>
        private bool GoToNextCell(bool forward)
        {
            var currentCell = dataGridViewPresetTableData.CurrentCell;
            if (currentCell == null)
            {
                return false;
            }

            int direction;
            if (forward)
            {
                direction = +1;
            }
            else
            {
                direction = -1;
            }

            var curInputMode = this.InputMode;

            var rowMax = dataGridViewPresetTableData.Rows.Count;
            var columnCount = dataGridViewPresetTableData.Columns.Count;

            var curRow = currentCell.RowIndex;
            var nextColumnNo = -1;
            var nextRowNo = -1;
            // Example in List mode with 5 columns, forward from row 2 column 3: column 4 is tried,
            // then row 3 columns 0 to 4, and so on.
            for (var curCol = currentCell.ColumnIndex + direction;
                curCol >= 0 && curCol < columnCount;
                curCol = curCol + direction)
            {
                bool isCellEnabled;
                switch (curInputMode)
                {
                    case PresetTableDataInputModes.List:
                        isCellEnabled = IsCellEnabled(curRow, curCol);
                        break;
                    case PresetTableDataInputModes.Page:
                        // In Page mode each grid row is a field of the record at the current
                        // position, so whether a cell is enabled depends on the position and the
                        // row, not the column. With the single page column this loop never runs
                        // and the scan goes to the next row.
                        isCellEnabled = IsCellEnabled(this.bindingSource.Position, curRow);
                        break;
                    default:
                        isCellEnabled = false;
                        break;
                }

                if (isCellEnabled)
                {
                    nextColumnNo = curCol;
                    break;
                }
            }

            // Continues only while a next row exists; at the first or last row the method returns
            // false without moving.
            while (nextColumnNo < 0
                && (curRow + direction >= 0 && curRow + direction < rowMax))
            {
                int startColumn;
                if (direction >= 0)
                {
                    startColumn = 0;
                }
                else
                {
                    startColumn = (columnCount - 1);
                }

                curRow = curRow + direction;
                for (int column = startColumn;
                    column >= 0 && column < columnCount;
                    column = column + direction)
                {
                    bool isCellEnabled;
                    switch (curInputMode)
                    {
                        case PresetTableDataInputModes.List:
                            isCellEnabled = IsCellEnabled(curRow, column);
                            break;
                        case PresetTableDataInputModes.Page:
                            isCellEnabled = IsCellEnabled(this.bindingSource.Position, curRow);
                            break;
                        default:
                            isCellEnabled = false;
                            break;
                    }

                    if (isCellEnabled)
                    {
                        nextColumnNo = column;
                        break;
                    }
                }
            }

            bool moved;
            if (nextColumnNo >= 0)
            {
                dataGridViewPresetTableData.CurrentCell = dataGridViewPresetTableData[nextColumnNo, curRow];
                moved = true;
            }
            else
            {
                moved = false;
            }

            return moved;
        }

        #endregion
        
    }
}
