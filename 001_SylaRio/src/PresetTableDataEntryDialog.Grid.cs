/*
 * Handles the grid that lists preset table rows: header-click sorting, row height tracking, row
 * numbering, candidate lists for cell editors, menu state, and the dialog-driven edits for
 * delivery destination and multiple layouts. Sorting rebuilds PresetTableDataTable as a sorted
 * copy. Every map keyed by DataRow or grid row index (selected cells, user row heights, import
 * errors) is carried over to the new rows before the grid is rebound. The lookup properties build
 * their dictionaries lazily from the project finder on first read and then reuse them. Most
 * handlers act only in list input mode. The page-mode branches treat each grid row as one field of
 * the current record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using DalleTro;
using DalleTro.Projects;
using DalleTro.Elements;
using DalleTro.Finder;

namespace SylaRio
{
    public partial class PresetTableDataEntryDialog : Form, ISearchReplace
    {
        #region 明細リストどうよう処理

        #region 明細リスト共通処理

        /// <summary>
        /// Sorts the list by the clicked column by rebuilding the whole DataTable in sorted order
        /// rather than sorting the bound view. In page mode it returns before doing anything, so
        /// not even UpdateMenu runs. The early return after a failed EndEditWithValidating also
        /// skips UpdateMenu, although the finally block still runs.
        /// </summary>
        private void dataGridViewPresetTableData_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Keyed by the DataRows of the new sorted table, so the finally block can find them
            // after rebinding. If sorting fails before any rows are mapped, it stays empty and no
            // selection is restored.
            var beforeSelectedCellDatarows = new Dictionary<DataRow, List<int>>();
            if (InputMode == PresetTableDataInputModes.Page)
            {
                return;
            }

            try
            {
                var column = dataGridViewPresetTableData.Columns[e.ColumnIndex];

                SortOrder lNewOrder;
                string lSort;
                // Toggles the direction: Ascending becomes Descending, and None or Descending
                // becomes Ascending. For example, a column showing no glyph sorts as "Name ASC",
                // where "Name" is its DataPropertyName, and a second click sorts it as "Name
                // DESC".
                if (column.HeaderCell.SortGlyphDirection == SortOrder.Ascending)
                {
                    lNewOrder = SortOrder.Descending;
                    lSort = column.DataPropertyName + " DESC";
                }
                else
                {
                    lNewOrder = SortOrder.Ascending;
                    lSort = column.DataPropertyName + " ASC";
                }

                //クリック時点の選択されたデータグリッドの選択されたセルを登録する。

                Dictionary<DataRow, List<int>> selectedCellDatarows = new Dictionary<DataRow, List<int>>();
                // Selected cells are recorded per DataRow as lists of column indexes, because grid
                // row indexes change once the rows are reordered. Cells in the new-row placeholder
                // have no bound DataRowView and are skipped.
                foreach (DataGridViewCell cell in dataGridViewPresetTableData.SelectedCells)
                {
                    DataGridViewRow currentRow = this.dataGridViewPresetTableData.Rows[cell.RowIndex];
                    DataRowView cursor = currentRow.DataBoundItem as DataRowView;
                    DataRow data = (cursor == null) ? null : cursor.Row;

                    if (data != null)
                    {
                        List<int> selectedRows;
                        if (selectedCellDatarows.ContainsKey(data))
                        {
                            selectedRows = selectedCellDatarows[data];
                        }
                        else
                        {
                            selectedRows = new List<int>();
                        }
                        selectedRows.Add(cell.ColumnIndex);
                        selectedCellDatarows[data] = selectedRows;
                    }
                }

                // Import errors are keyed by grid row index. They are re-keyed by DataRow here,
                // while the grid still shows the old order, so each error can follow its row to
                // the new position.
                var beforeImportErrorDictionaryKeyDataRow = this.beforeImportErrorListKeyChangeDatarow();
                if (dataGridViewPresetTableData.EditingControl != null)
                {
                    if (!dataGridViewPresetTableData.EndEditWithValidating())
                    {
                        return ;
                    }
                }

                // Runs only after editing has ended and the old state has been captured, because
                // the captured maps still depend on the grid rows shown before the rebuild.
                ClearListData();

                var srcTable = PresetTableDataTable;
                // Clone copies only the schema. ImportRow then creates new DataRow objects, so
                // every DataRow-keyed map must be translated from the old row to its copy (row2).
                var dstTable = srcTable.Clone();
                var dstRows = dstTable.Rows;
                // Select with a null filter returns all rows, ordered by the sort expression built
                // above.
                var sortedRows = srcTable.Select(null, lSort);
                var userRowHeights = new Dictionary<DataRow, int>();
                mImportErrorDictionary.Clear();
                int rowIndex = 0;
                foreach (DataRow row in sortedRows)
                {
                    dstTable.ImportRow(row);
                    DataRow row2 = dstRows[dstRows.Count - 1];
                    if (selectedCellDatarows.ContainsKey(row))
                    {
                        beforeSelectedCellDatarows[row2] = selectedCellDatarows[row];
                    }
                    //取込エラー行のキー情報更新
                    if (beforeImportErrorDictionaryKeyDataRow.ContainsKey(row))
                    {
                        // The new key is the row's position in the sorted sequence. For example,
                        // an error stored at index 3 whose row sorts first is stored again at
                        // index 0.
                        mImportErrorDictionary[rowIndex] = beforeImportErrorDictionaryKeyDataRow[row];
                    }
                    rowIndex++;
                    // Carries over manual row heights so that a height the user dragged survives
                    // the sort.
                    if (mUserRowHeights.ContainsKey(row))
                    {
                        userRowHeights[row2] = mUserRowHeights[row];
                    }
                }
                // The new table, the translated heights and the sort state are only committed once
                // the whole loop has succeeded. If an exception occurs, the old table and maps
                // stay in place.
                PresetTableDataTable = dstTable;
                mUserRowHeights = userRowHeights;
                mGridSortOrder = lNewOrder;
                mGridSortColumnIndex = e.ColumnIndex;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Rebinding happens only when the grid has no data source at this point.
                // SelectionChanged is detached so that clearing and restoring the selection does
                // not raise that handler for each intermediate change.
                if (dataGridViewPresetTableData.DataSource == null)
                {
                    dataGridViewPresetTableData.SelectionChanged -= new EventHandler(dataGridViewPresetTableData_SelectionChanged);
                    try
                    {
                        SetDataToGrid();

                        // Clears whatever selection the rebind produced, so that only the cells
                        // recorded before the sort end up selected.
                        foreach (DataGridViewCell cell in dataGridViewPresetTableData.SelectedCells)
                        {
                            cell.Selected = false;
                        }

                        //選択された個別グリッドの選択が解除されてしまう為選択情報を復元する。
                        foreach (DataGridViewRow currentRow in this.dataGridViewPresetTableData.Rows)
                        {
                            DataRowView cursor = currentRow.DataBoundItem as DataRowView;
                            DataRow data = (cursor == null) ? null : cursor.Row;

                            if (data != null)
                            {
                                if (beforeSelectedCellDatarows.ContainsKey(data))
                                {
                                    foreach (var columnIndex in beforeSelectedCellDatarows[data])
                                    {
                                        currentRow.Cells[columnIndex].Selected = true;
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Re-attached in a finally block, so the handler is restored even if
                        // SetDataToGrid or the selection restore throws.
                        dataGridViewPresetTableData.SelectionChanged += new EventHandler(dataGridViewPresetTableData_SelectionChanged);
                    }
                }
            }

            UpdateMenu();
        }
        /// <summary>
        /// Converts mImportErrorDictionary from grid row index to DataRow for the rows currently
        /// shown. Indexes with no bound DataRow are dropped from the result.
        /// </summary>
        private Dictionary<DataRow, List<int>> beforeImportErrorListKeyChangeDatarow()
        {
            Dictionary<DataRow, List<int>> beforeSendError = new Dictionary<DataRow, List<int>>();
            foreach (DataGridViewRow row in this.dataGridViewPresetTableData.Rows)
            {
                if (mImportErrorDictionary.ContainsKey(row.Index))
                {
                    DataGridViewRow currentRow = this.dataGridViewPresetTableData.Rows[row.Index];
                    DataRowView cursor = currentRow.DataBoundItem as DataRowView;
                    DataRow data = (cursor == null) ? null : cursor.Row;

                    if (data != null)
                    {
                        beforeSendError[data] = mImportErrorDictionary[row.Index];
                    }
                }
            }
            return beforeSendError;
        }
        /// <summary>
        /// Only list mode reacts to column width changes, by recomputing the list row heights.
        /// </summary>
        private void dataGridViewPresetTableData_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            try
            {
                if (InputMode == PresetTableDataInputModes.List)
                {
                    AutoResizeRowHeightListData();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
		/// <summary>
		/// Records a row's height as user-set only when it differs from the height the grid would
		/// choose for its cells. For example, if the preferred height is 22 and the user drags the
		/// row to 40, the map stores 40. Dragging it back to 22 removes the entry, so automatic
		/// sizing applies again.
		/// </summary>
		private void dataGridViewPresetTableData_RowHeightChanged(object sender, DataGridViewRowEventArgs e)
        {
            try
            {
                if (InputMode == PresetTableDataInputModes.List)
                {
                    DataRow rowData;
                    DataGridViewRow row = e.Row;
                    DataRowView cursor = row.DataBoundItem as DataRowView;
                    rowData = (cursor == null) ? null : cursor.Row;
                    if (rowData != null)
                    {
                        int height = row.GetPreferredHeight(row.Index, DataGridViewAutoSizeRowMode.AllCellsExceptHeader, true);
                        if (height == row.Height)
                        {
                            this.mUserRowHeights.Remove(rowData);
                        }
                        else
                        {
                            this.mUserRowHeights[rowData] = row.Height;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void dataGridViewPresetTableData_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            try
            {
                // Acts only when the Displayed flag itself changed and the row is now shown, so
                // rows get their height adjusted as they scroll into view rather than all at once.
                if ((InputMode == PresetTableDataInputModes.List) && (e.StateChanged & DataGridViewElementStates.Displayed) == DataGridViewElementStates.Displayed && e.Row.Displayed)
                {
                    AutoResizeRowHeightListData(e.Row);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region 明細リスト用AutoComplete

        //レイアウト
        void EditingComboBoxLayoutNoShowing(ComboBox comboBoxEditingControl)
        {
            if (comboBoxEditingControl == null)
            {
                return;
            }
            comboBoxEditingControl.AutoCompleteMode = AutoCompleteMode.None;
            comboBoxEditingControl.DropDownStyle = ComboBoxStyle.DropDown;
            ComboBox.ObjectCollection items = comboBoxEditingControl.Items;
            items.Clear();

            foreach (string values in PresetLayoutStrings.Values)
            {
                items.Add(values);
            }
        }
        //コンテンツセット登録No
        void EditingComboBoxContainMastrerRegNoShowing(ComboBox comboBoxEditingControl)
        {
            if (comboBoxEditingControl == null)
            {
                return;
            }
            comboBoxEditingControl.AutoCompleteMode = AutoCompleteMode.None;
            comboBoxEditingControl.DropDownStyle = ComboBoxStyle.DropDown;
            ComboBox.ObjectCollection items = comboBoxEditingControl.Items;
            items.Clear();

            foreach (string values in ContainerMasterStrings.Values)
            {
                items.Add(values);
            }
        }
        //レイアウト
        protected Dictionary<int, string> PresetLayoutStrings
        {
            // Built once, while the field is null. Later reads return the cached dictionary even
            // if the project's layouts change. With no preset table or finder the result is empty.
            get
            {
                if (mPresetLayoutStrings == null)
                {
                    ProjectItemFinder projectFinder = (mPresetTable == null) ? null : mPresetTable.ProjectFinder;
                    List<ProjectPresetLayout> layoutList =
                        (projectFinder == null) ? new List<ProjectPresetLayout>() : new List<ProjectPresetLayout>(projectFinder.PresetLayouts);

                    // Sorts a copy, using ProjectPresetLayout's own comparison, so the finder's
                    // collection is not reordered.
                    layoutList.Sort();

                    mPresetLayoutStrings = new Dictionary<int, string>();
                    foreach (ProjectPresetLayout mPresetLayout in layoutList)
                    {
                        if (mPresetLayout == null)
                        {
                            continue;
                        }
                        // Indexer assignment means a later layout with the same No replaces an
                        // earlier one. The two record-based lookups below keep the first record
                        // instead.
                        mPresetLayoutStrings[mPresetLayout.No] = mPresetLayout.ToString();
                    }
                }
                return mPresetLayoutStrings;
            }
        }
        //登録No変換
        protected Dictionary<int, StringTableRecord> StoreTableStrings
        {
            // Lazily maps registration numbers to records of the table the finder returns for
            // StoreTableNo. Once created the dictionary is never rebuilt here, so a finder that
            // was missing on the first read leaves it empty.
            get
            {
                if (mStoreTableStrings == null)
                {
                    mStoreTableStrings = new Dictionary<int, StringTableRecord>();
                    ProjectItemFinder projectFinder = (mPresetTable == null) ? null : mPresetTable.ProjectFinder;
                    Table table = null;
                    if (projectFinder != null)
                    {
                        var dummy = projectFinder.InputDeviceInfo;
                        const int StoreTableNo = 90;
                        table = projectFinder.GetTable(StoreTableNo);
                    }
                    if (table != null)
                    {
                        StringTable tableObj = table as StringTable;
                        Dictionary<int, StringTableRecord> records = tableObj.GetRecords();

                        foreach (int key in records.Keys)
                        {
                            // Records that are null, have null or empty Data, or have registration
                            // number 0 are skipped, so 0 never appears as a key.
                            if ((records[key] == null) || (records[key].Data == null) ||
                                (records[key].Data.Length <= 0) || (records[key].RegistrationNo == 0))
                            {
                                continue;
                            }
                            // When two records share a registration number, only the first one met
                            // in key enumeration order is kept.
                            if (mStoreTableStrings.ContainsKey(records[key].RegistrationNo))
                            {
                                continue;
                            }
                            mStoreTableStrings.Add(records[key].RegistrationNo, records[key]);
                        }
                    }
                }
                return mStoreTableStrings;
            }
        }
        //コンテンツセットマスタ
        protected Dictionary<int, string> ContainerMasterStrings
        {
            // Same lazy build and filtering as StoreTableStrings, but over the table for
            // ContainerTableNo. It stores the text from RegistrationNoAndDataString(0) instead of
            // the record itself.
            get
            {
                if (mContainerMasterStrings == null)
                {
                    mContainerMasterStrings = new Dictionary<int, string>();
                    ProjectItemFinder projectFinder = (mPresetTable == null) ? null : mPresetTable.ProjectFinder;
                    Table table = null;
                    if (projectFinder != null)
                    {
                        const int ContainerTableNo = 94;
                        table = projectFinder.GetTable(ContainerTableNo);
                    }
                    if (table != null)
                    {
                        StringTable tableObj = table as StringTable;
                        Dictionary<int, StringTableRecord> records = tableObj.GetRecords();

                        foreach (int key in records.Keys)
                        {
                            if ((records[key] == null) || (records[key].Data == null) ||
                                (records[key].Data.Length <= 0) || (records[key].RegistrationNo == 0))
                            {
                                continue;
                            }
                            if (mContainerMasterStrings.ContainsKey(records[key].RegistrationNo))
                            {
                                continue;
                            }
                            mContainerMasterStrings.Add(records[key].RegistrationNo,
                                                        records[key].RegistrationNoAndDataString(0));
                        }
                    }
                }
                return mContainerMasterStrings;
            }
        }
        //プリセット名
        void EditingTextBoxPresetNameShowing(TextBox textBoxEditingControl)
        {
            DataGridViewCell cell;

            if (textBoxEditingControl == null)
            {
                return;
            }
            if (mPresetTable == null)
            {
                return;
            }

            var cellTmp = this.dataGridViewPresetTableData.CurrentCell;
            cell = (cellTmp == null) ? null : GetSearchCell(cellTmp.RowIndex, cellTmp.ColumnIndex, PresetTableDefinitionTypes.PresetName);

            if (cell == null)
            {
                mInitialSearchName = string.Empty;
                return;
            }

            mInitialSearchName = cell.Value as string;
        }
        /// <summary>
        /// Builds the candidate list for a hierarchical text column. It starts with category names:
        /// the top-level categories when no ancestor folders are given, otherwise the subcategories
        /// of the last, innermost ancestor. It then adds distinct values taken from other rows of
        /// the view.
        /// </summary>
        void EditingComboBoxCategoryShowing(ComboBox comboBoxEditingControl,
                                            IList<ProjectCategory> ancestors, string columnName,
                                            DataView dataView, int rowIndex)
        {
            if (comboBoxEditingControl == null)
            {
                return;
            }
            comboBoxEditingControl.AutoCompleteMode = AutoCompleteMode.None;         // comboBox において上下キーで dataGridView の「カレントセル」を移動できるようにする
            comboBoxEditingControl.DropDownStyle = ComboBoxStyle.DropDown;          // これしないとリストから選択しかできなくなる
            ComboBox.ObjectCollection items = comboBoxEditingControl.Items;
            items.Clear();
            if ((ancestors == null) || (ancestors.Count <= 0)) // フォルダなし
            {
                if (mProject != null)
                {
                    foreach (ProjectCategory category in mProject.Categories)
                    {
                        items.Add(category.Name);
                    }
                }
            }
            else                                               // フォルダあり
            {
                ProjectCategory parentFolder = ancestors[ancestors.Count - 1];
                if (parentFolder != null)
                {
                    foreach (ProjectCategory subCategory in parentFolder.SubCategories)
                    {
                        items.Add(subCategory.Name);
                    }
                }
            }

            //表示しているDataTableの行から候補を切り出し
            if (dataView != null)
            {
                List<string> columnData = null;
                // columnData holds the values of the higher-level columns for the row being
                // edited. Other rows contribute candidates only when they match these values. The
                // first column has no higher level, so every row matches. Any column outside these
                // three gets no row candidates.
                if (columnName == "{1AF9A465-81F9-4CA9-BFF3-C86AADA3CC5E}")
                {
                    columnData = new List<string>();
                }
                else if (columnName == "{8D7D59EC-A068-4955-8E5B-CE2746844AE0}")
                {
                    columnData = new List<string>();
                    // rowIndex is used directly as an index into dataView, so it must be a valid
                    // position in that view.
                    var columnHead = Convert.ToString(dataView[rowIndex].Row["{1AF9A465-81F9-4CA9-BFF3-C86AADA3CC5E}"]);
                    columnData.Add(columnHead);
                }
                else if (columnName == "{3E69DEDA-DAFD-46B5-A54B-0C383503999D}")
                {
                    columnData = new List<string>();
                    var headPresetWindow = Convert.ToString(dataView[rowIndex].Row["{1AF9A465-81F9-4CA9-BFF3-C86AADA3CC5E}"]);
                    var headLayout = Convert.ToString(dataView[rowIndex].Row["{8D7D59EC-A068-4955-8E5B-CE2746844AE0}"]);
                    columnData.Add(headPresetWindow);
                    columnData.Add(headLayout);
                }
                else
                {
                    columnData = null;
                }
                if (columnData != null)
                {
                    int dataCount = dataView.Count;
                    for (int dataN = 0; dataN < dataCount; dataN++)
                    {
                        // Each row must match every entry in columnData. For example, if the
                        // edited row holds "A" in the first column and "B" in the second, the
                        // third column offers only values from rows that also hold "A" and "B".
                        var indexMatch = true;
                        if (columnData.Count > 0)
                        {
                            var head1 = Convert.ToString(dataView[dataN].Row["{1AF9A465-81F9-4CA9-BFF3-C86AADA3CC5E}"]);
                            if (head1 != columnData[0])
                            {
                                indexMatch = false;
                            }
                        }
                        if (columnData.Count > 1)
                        {
                            var head2 = Convert.ToString(dataView[dataN].Row["{8D7D59EC-A068-4955-8E5B-CE2746844AE0}"]);
                            if (head2 != columnData[1])
                            {
                                indexMatch = false;
                            }
                        }
                        if (columnData.Count > 2)
                        {
                            var head3 = Convert.ToString(dataView[dataN].Row["{3E69DEDA-DAFD-46B5-A54B-0C383503999D}"]);
                            if (head3 != columnData[2])
                            {
                                indexMatch = false;
                            }
                        }
                        if ( indexMatch ) {
                            var contentsData = Convert.ToString(dataView[dataN].Row[columnName]);
                            // Empty values and values already in the list, including category
                            // names, are not added again, so each candidate appears once.
                            if (!string.IsNullOrEmpty(contentsData))
                            {
                                if (!items.Contains(contentsData)) { 
                                    items.Add(contentsData); 
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region 明細リスト共通関数

        /// <summary>
        /// Sets enabled states from whether a project preset table is loaded and whether its
        /// project is a standard project. With no project, every project-level button is disabled.
        /// The preview test also requires IsAvailablePreviewTest.
        /// </summary>
        public void UpdateMenu()
        {
            bool isStandardProject;
            
            bool isProject = mProjectPresetTable != null;
            if (isProject)
            {
                ProjectItemFinder finder = mProjectPresetTable.ProjectFinder;
                isStandardProject = (finder == null) ? false : finder.IsStandardProject;
            }
            else
            {
                isStandardProject = false;
            }

            this.buttonImport.Enabled = isProject;
            this.buttonExport.Enabled = isProject;
            this.buttonDataCheck.Enabled = isProject;
            this.buttonSimplePreview.Enabled = !isProject ? false : isStandardProject;
            this.buttonPreviewTest.Enabled = isProject && isStandardProject && this.IsAvailablePreviewTest;
            this.buttonDump.Enabled = !isProject ? false : isStandardProject;
            this.buttonOutputData.Enabled = !isProject ? false : isStandardProject;

            // List mode updates both the toolbar buttons and the context menu items. Page mode
            // updates only the menu items, so the cut, copy and delete buttons keep their previous
            // state.
            switch (InputMode)
            {
            case PresetTableDataInputModes.List:
                bool isCut = IsEnabledCut;
                bool isCopy = IsEnabledCopy;
                bool isDelete = IsEnabledDelete;

                this.buttonCut.Enabled = isCut;
                this.buttonCopy.Enabled = isCopy;
                this.buttonDelete.Enabled = isDelete;
                this.toolStripMenuItemCut.Enabled = isCut;
                this.toolStripMenuItemCopy.Enabled = isCopy;
                this.toolStripMenuItemDelete.Enabled = isDelete;
                break;
            case PresetTableDataInputModes.Page:
                this.toolStripMenuItemCut.Enabled = IsEnabledCut;
                this.toolStripMenuItemCopy.Enabled = IsEnabledCopy;
                this.toolStripMenuItemDelete.Enabled = IsEnabledDelete;
                break;
            }
            // Paste is handled separately, so it can also be refreshed on its own through
            // UpdateMenuPaste.
            UpdateMenuPaste();
        }
        public void UpdateMenuPaste()
        {
            bool isPaste = IsEnabledPaste;

            this.buttonPaste.Enabled = isPaste;
            this.toolStripMenuItemPaste.Enabled = isPaste;
        }
        private void dataGridViewPresetTableData_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                if (InputMode == PresetTableDataInputModes.List)
                {
                    // The number is drawn into the row header area minus 4 pixels of width,
                    // right-aligned and vertically centered. Grid row index 0 is shown as "1". The
                    // invariant culture keeps the digits the same on every locale.
                    Size drawSize = new Size(this.dataGridViewPresetTableData.RowHeadersWidth - 4, e.RowBounds.Height);
                    Rectangle bounds = new Rectangle(e.RowBounds.Location, drawSize);
                    string rowDisplayNumber = (e.RowIndex + 1).ToString(CultureInfo.InvariantCulture);
                    Font font = this.dataGridViewPresetTableData.RowHeadersDefaultCellStyle.Font;
                    Color foreColor = this.dataGridViewPresetTableData.RowHeadersDefaultCellStyle.ForeColor;
                    TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.Right;

                    TextRenderer.DrawText(e.Graphics, rowDisplayNumber, font, bounds, foreColor, flags);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //リスト画面表示
        private void dataGridViewPresetTableData_CellPainting(Object sender, DataGridViewCellPaintingEventArgs e)
        {
            UpdateListCellColor(sender, e);
        }

        //納品先登録、レイアウト複数選択
        void dataGridViewPresetTableData_CellContentClick(Object sender, DataGridViewCellEventArgs e)
        {
            // Handles clicks that open either the delivery destination dialog or the multiple
            // layout selector. The delivery destination checks come first, so that dialog opens
            // even when the project does not allow multiple layout selection.
            DataGridView dataGridView = (DataGridView)sender;
            var presetLayoutDef = mPresetTable.GetDefinition(PresetTableDefinitionTypes.LayoutNo);
            var presetDeliveryDestDef = mPresetTable.GetDefinition(PresetTableDefinitionTypes.DeliveryDestination);

            // Header clicks report negative indexes and are ignored. The definitions above are
            // fetched before this check, so mPresetTable must already be set.
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }

            //納品先登録
            if ((InputMode == PresetTableDataInputModes.List) &&
                (dataGridView.Columns[e.ColumnIndex].Name == "{490C077D-4133-42DA-BE0B-98DF3DFCAB50}"))
            {
                showPresetTableDataEntryDeliveryDestinationDialog(e);
                return;
            }

            // In page mode each grid row is one field, identified by comparing its header cell
            // text with the definition's display name.
            if ((InputMode == PresetTableDataInputModes.Page) &&
                (dataGridView.Rows[e.RowIndex].HeaderCell.Value.Equals(presetDeliveryDestDef.DisplayName)))
            {
                showPresetTableDataEntryDeliveryDestinationDialog(e);
                return;
            }

            //レイアウト複数選択優先
            if (!mProject.SelectMultipleLayoutValue)
            {
                return;
            }
            // Past this point, list mode only continues for the layout column and page mode only
            // for the layout row.
            if ((InputMode == PresetTableDataInputModes.List) &&
                (dataGridView.Columns[e.ColumnIndex].Name != "{05597625-E67D-41bc-B400-D0D4400F6C0F}"))
            {
                return;
            }
            if ((InputMode == PresetTableDataInputModes.Page) &&
                !(dataGridView.Rows[e.RowIndex].HeaderCell.Value.Equals(presetLayoutDef.DisplayName)))
            {
                return;
            }

            DataGridViewCell cell = dataGridView[e.ColumnIndex, e.RowIndex];

            var srcTable = PresetTableDataTable;
            if (srcTable == null)
            {
                return;
            }
            if (mPresetTable == null)  
            {
                return;
            }
            // The dialog receives the cell's current formatted text. A result other than OK leaves
            // the data unchanged.
            var editor = new PresetTableDataEntrySelectMultiLayoutDialog(mProjectPresetTable.ProjectFinder, (string)(cell.FormattedValue));
            if (editor.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string val = editor.result();
            if (!string.IsNullOrEmpty(val))
            {
                // The changed flag only becomes true when the result is non-empty and differs from
                // the displayed text. It is never reset here.
                mPresetTableDataChanged = mPresetTableDataChanged || (!val.Equals((string)(cell.FormattedValue)));
            }

            //数値名称切り替え
            var valTemp = val.Split('|');
            val = this.ConvertPresetLayoutNumberToName(valTemp[0]) + '|' + valTemp[1];

            switch (InputMode)
            {
            case PresetTableDataInputModes.List:
                // On an existing row, the value is written to the cell, that cell's error entry is
                // removed, and the row is repainted. The new-row placeholder instead gets a real
                // row added to the table.
                if (dataGridView.CurrentRow.IsNewRow == false)
                {
                    this.dataGridViewPresetTableData[e.ColumnIndex, e.RowIndex].Value = val;
                    deleteErrorDictionary(cell);

                    dataGridView.InvalidateRow(e.RowIndex);
                    return;
                }
                var added = false;
                var dstRow = srcTable.NewRow();
                try
                {
                    dstRow[presetLayoutDef.Name] = val;
                }
                catch (ArgumentException)
                {
                    // A rejected value is flagged here, and the user decides in the message box
                    // below whether to continue or cancel.
                    added = true;
                }
                if (added)
                {
                    var ret = MessageBox.Show(Language.ErrorMessage.InvalidPresetPasteData, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (ret == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                int recordCntMax = RecordCountMax;
                int recordCnt;
                // The new-row placeholder is not counted. For example, with 10 grid rows and
                // adding allowed, there are 9 records and this addition would be the 10th. If
                // RecordCountMax is 9, the warning is shown and nothing is added. A maximum of 0
                // or less means no limit.
                if (dataGridView.AllowUserToAddRows)
                {
                    recordCnt = dataGridView.Rows.Count - 1;
                }
                else
                {
                    recordCnt = dataGridView.Rows.Count;
                }
                int pasteRecordCnt = recordCnt + 1;
                if ((recordCntMax > 0) && (recordCntMax < pasteRecordCnt))
                {
                    var recordMessage = string.Format(CultureInfo.InvariantCulture, SylaRio.Language.ErrorMessage.PastedPresetTableDataCountExceedsMax, recordCntMax);
                    MessageBox.Show(recordMessage, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The grid is rebuilt after the row is appended. SetDataToGrid runs in a finally
                // block, so the grid is rebound even if InsertAt throws.
                ClearListData();
                try
                {
                    srcTable.Rows.InsertAt(dstRow, srcTable.Rows.Count);
                }
                finally
                {
                    SetDataToGrid();
                }
                UpdateMenu(); 

                dataGridView.InvalidateRow(e.RowIndex);

                break;
            case PresetTableDataInputModes.Page:
                int rowIndex = cell.RowIndex;
                // Page mode edits the record currently selected in the binding source. The
                // position is taken before editing so that UpdatePageCellColor can refresh colours
                // for that record.
                int beforeBindingPosition = bindingSource.Position;
                var current = bindingSource.Current as DataRowView;
                var currentValue = this.dataGridViewPresetTableData[cell.ColumnIndex,cell.RowIndex].Value;
                var currentValueStr = Convert.ToString(currentValue, CultureInfo.InvariantCulture);
                // This flag is true when the new value differs from the cell's current value. Only
                // then is the record written.
                var samevalueFlg = val != currentValueStr;
                if (current != null)
                {
                    current.BeginEdit();
                    if (samevalueFlg) {
                        // The grid row index is used as the column index into the record, because
                        // in page mode each grid row is one field.
                        current[rowIndex] = val;
                        this.dataGridViewPresetTableData.CurrentCell.Value = val;
                    }
                    current.EndEdit();
                }
                UpdatePageCellColor(beforeBindingPosition);
                break;
            }
            return;
        }

        #endregion

        #endregion
    }
}
