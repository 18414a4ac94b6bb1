/*
 * Builds and formats the preset-table editing grid in two layouts and checks imported rows against
 * the rows currently shown. In list mode each data column is a grid column; in page mode the grid
 * is turned sideways, so each data column is a grid row and the one bound record is edited in
 * column 0, with a navigator panel used to move between records. SetDataToGrid reads the layout
 * and delivery-destination combos and passes the current view to the list or page builder. Only
 * after that does it store the new selection in mSelectedLayout and mSelectedStringTableRecord,
 * because both builders use the previous selection to decide whether to drop a lone empty record.
 * Row filters for the view are built as DataView expression strings from the selected layout and
 * destination. The filter parts are joined with AND, and destination text goes through a
 * LIKE-escaping helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LorveVelEmu.GridTextEx;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Projects;
using SylaRio.DataComboBoxObject;
using SylaRio.Language;

namespace SylaRio
{
    public partial class PresetTableDataEntryDialog : Form, ISearchReplace
    {
        /// <summary>
        /// セットされているデータに重複したデータが存在するかをチェックする。
        /// </summary>
        private IList<PresetTableDataException> ImportDataCheck(IList<DataRow> importedRows, IProgress progress)
        {
            // The result list stays empty when the input mode is neither List nor Page or the grid
            // source is not a DataView, so callers get an empty list rather than null in those
            // cases.
            List<PresetTableDataException> exceptions = new List<PresetTableDataException>();

            // チェック対象のデータビューを生成
            DataView dataView;
            // The rows to check against come from whichever control is bound in the current mode:
            // the grid itself in list mode, or the binding source behind the page grid in page
            // mode.
            switch (InputMode)
            {
                case PresetTableDataInputModes.List:
                    dataView = dataGridViewPresetTableData.DataSource as DataView;
                    break;
                case PresetTableDataInputModes.Page:
                    dataView = bindingSource.DataSource as DataView;
                    break;
                default:
                    dataView = null;
                    break;
            }

            if (dataView != null)
            {
                // 進捗状況を生成
                int minimum;
                int maximum;
                // With no progress sink, minimum and maximum are both 0, so step works out to 0
                // and the progress updates further down are skipped.
                if (progress == null)
                {
                    // ダミーを設定
                    minimum = 0;
                    maximum = 0;
                }
                else
                {
                    minimum = progress.Minimum;
                    maximum = progress.Maximum;
                }
                double step;
                int rowsCount = importedRows.Count;
                // Guards the division below. With no imported rows the loop does not run, and the
                // progress value is only reset to its minimum.
                if (rowsCount <= 0)
                {
                    step = 0.0;
                }
                else
                {
                    // The progress range is spread evenly over the imported rows. For example, a
                    // minimum of 0, a maximum of 100 and 8 rows give a step of 12.5.
                    step = 1.0 * (maximum - minimum) / rowsCount;
                }
                if (progress != null)
                {
                    progress.Value = minimum;
                }

                // 検索対象のデータから重複データを探し出す

                List<DataRow> rows = new List<DataRow>();
                // Row order is taken from the view, so the index passed to CheckRecordData is the
                // row's position as displayed, after sorting and filtering. An imported row that
                // the current filter hides gets an index of -1.
                foreach (DataRowView rowView in dataView)
                {
                    rows.Add(rowView.Row);
                }
                // The lookup table is built once from every displayed row and is shared by all
                // per-row checks, so each imported row is compared against the whole visible set.
                IDictionary<DataRow, string> searchDictionary = mPresetTable.GetSearchBarcodeDictionary(rows);

                List<PresetTableDataException> elements = new List<PresetTableDataException>();

                for (int i = 0; i < rowsCount; i++)
                {
                    DataRow dataRow = importedRows[i];
                    int index = rows.IndexOf(dataRow);
                    // The project setting decides which CheckRecordData overload is used.
                    // Single-layout projects pass the one layout taken from the row, and
                    // multiple-layout projects pass the full list of layouts that the row refers
                    // to.
                    if (mPresetTable.ProjectFinder.SelectMultipleLayoutValue == false)
                    {
                        ProjectPresetLayout projectPresetLayout = mPresetTable.GetProjectPresetLayout(dataRow);
                        StringTableRecord containMasterRecord = mPresetTable.GetContainMasterRecord(dataRow);

                        index = rows.IndexOf(dataRow);
                        IList<PresetTableDataException> elementException = mPresetTable.CheckRecordData(dataRow, index, projectPresetLayout, containMasterRecord, searchDictionary);

                        elements.AddRange(elementException);
                    }
                    else
                    {
                        List<ProjectPresetLayout> projectPresetLayouts = mPresetTable.GetProjectPresetLayoutList(dataRow);
                        StringTableRecord containMasterRecord = mPresetTable.GetContainMasterRecord(dataRow);

                        index = rows.IndexOf(dataRow);
                        IList<PresetTableDataException> elementException = mPresetTable.CheckRecordData(dataRow, index, projectPresetLayouts, containMasterRecord, searchDictionary);

                        elements.AddRange(elementException);
                    }

                    if (progress != null)
                    {
                        // The value is the minimum plus the rounded count of finished rows times
                        // step, with halves rounded away from zero. With a step of 12.5 this gives
                        // 13, 25, 38 and so on up to 100 after the eighth row.
                        int value = minimum + (int)Math.Round((i + 1) * step, 0, MidpointRounding.AwayFromZero);
                        // The value is capped at the sink's maximum, in case rounding would carry
                        // it past the end of the range.
                        progress.Value = Math.Min(value, progress.Maximum);
                    }
                }
                foreach (var element in elements)
                {
                    // An Error from the record check is rebuilt as a Warning, with every other
                    // field copied over. Other severities are passed on unchanged, so this method
                    // never returns an Error.
                    if (element.Severity == MessageSeverity.Error)
                    {
                        PresetTableDataException ex = new PresetTableDataException(element.RecordNo, MessageSeverity.Warning, element.PresetNoString, element.PresetName, element.FieldName, element.Message, element.InnerException);
                        exceptions.Add(ex);
                    }
                    else
                    {
                        exceptions.Add(element);
                    }
                }
            }

            return exceptions;
        }

        /// <summary>
        /// 編集データをグリッドにセットする。
        /// </summary>
        private void SetDataToGrid()
        {
            // Cell validation is switched off while the grid is rebuilt, so the data source and
            // columns can be swapped without validation running on cells in a half-built state.
            // The finally block turns it back on even if rebuilding throws.
            EnableCellValidating(false);
            try
            {
                DataView newDataView = this.CurrentView;
                ProjectPresetLayout newSelectedLayout = comboBoxLayout.SelectedItem as ProjectPresetLayout;
                // This is a direct cast followed by a read of Key, so the delivery-destination
                // combo must have a selected item when this runs.
                cmbStoreTableRecodeObject newSelectedStringTableObject = (cmbStoreTableRecodeObject)comboBoxDeliveryDestination.SelectedItem;
                StringTableRecord newSelectedStringTableRecord = newSelectedStringTableObject.Key;

                // モードによって表示方法を切り替える
                switch (InputMode)
                {
                    case PresetTableDataInputModes.List:
                        SetDataToGridList(newDataView, newSelectedLayout, newSelectedStringTableRecord);
                        break;
                    case PresetTableDataInputModes.Page:
                        SetDataToGridPage(newDataView, newSelectedLayout, newSelectedStringTableRecord);
                        break;
                    default:
                        ClearListData();
                        break;
                }

                // The fields are updated only after the mode-specific builder has run. Until then
                // they still hold the previous selection, which SetDataToGridList and
                // SetDataToGridPage pass to IsDataExist.
                mSelectedLayout = newSelectedLayout;
                mSelectedStringTableRecord = newSelectedStringTableRecord;

                UpdateMenu();
                UpdateRecordCount();
            }
            finally
            {
                EnableCellValidating(true);
            }
        }

        private void SetDataToGridList(DataView newDataView, ProjectPresetLayout newSelectedLayout, StringTableRecord newSelectedStringTableRecord)
        {
            // A binding source with exactly one row is what is left from page mode, which may
            // include the blank record that page mode adds for an empty view. If that row has no
            // data for the previous layout, it is deleted so it does not show up in the list.
            if (bindingSource.Count == 1)
            {
                DataRowView rowView = bindingSource[0] as DataRowView;
                if (rowView != null)
                {
                    bool dataIsExist = IsDataExist(rowView.Row, mSelectedLayout);
                    if (dataIsExist == false)
                    {
                        rowView.Delete();
                    }
                }
            }

            this.ClearListData();
            DisplayListData(newDataView, newSelectedLayout);
            // The page-mode binding is detached after the list is bound, so the binding source no
            // longer follows the view while the grid edits it directly. The edit group box is
            // shown and the page navigator is hidden.
            bindingSource.DataSource = null;
            groupBoxEdit.Show();
            panelNavigator.Hide();
        }

        private void SetDataToGridPage(DataView newDataView, ProjectPresetLayout newSelectedLayout, StringTableRecord newSelectedStringTableRecord)
        {
            int position;
            // The record position to open in page mode is taken from the current cell's row index
            // in the grid. When coming from list mode, that is the selected record. It is -1 when
            // nothing is bound or no cell is current.
            if (dataGridViewPresetTableData.DataSource == null)
            {
                position = -1;
            }
            else
            {
                DataGridViewCell currentCell = dataGridViewPresetTableData.CurrentCell;
                if (currentCell == null)
                {
                    position = -1;
                }
                else
                {
                    position = currentCell.RowIndex;
                }
            }

            // This is the same cleanup as in list mode: a lone row with no data for the previous
            // layout is removed before the view is rebuilt.
            if (bindingSource.Count == 1)
            {
                DataRowView rowView = bindingSource[0] as DataRowView;
                if (rowView != null)
                {
                    bool dataIsExist = IsDataExist(rowView.Row, mSelectedLayout);
                    if (dataIsExist == false)
                    {
                        rowView.Delete();
                    }
                }
            }

            this.ClearListData();
            // データを表示した時にデータが存在しないと表示が乱れるので、0件の場合には空のレコードを作って表示してやる。
            if (newDataView.Count <= 0)
            {
                var tempLayout = mSelectedLayout;
                var tempStringTableRecord = mSelectedStringTableRecord;
                try
                {
                    mSelectedLayout = newSelectedLayout;
                    mSelectedStringTableRecord = newSelectedStringTableRecord;
                    newDataView.AddNew();
                }
                finally
                {
                    mSelectedLayout = tempLayout;
                    mSelectedStringTableRecord = tempStringTableRecord;
                }
            }
            SetPageGridFormat(newDataView, newSelectedLayout);
            // The data source is set to null first so that the binding source rebinds even when
            // newDataView is the same object it already held.
            bindingSource.DataSource = null;
            bindingSource.DataSource = newDataView;
            groupBoxEdit.Hide();
            panelNavigator.Show();
            // Page-mode grid rows stand for fields, not records, so sorting by the single value
            // column has no meaning and is turned off for every column.
            foreach (DataGridViewColumn column in dataGridViewPresetTableData.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            // The remembered position is clamped into the valid range. For example, -1 becomes 0,
            // and 7 with 5 records becomes 4. A position left over from list mode therefore never
            // points past the last record.
            if (bindingSource.Count > 0)
            {
                position = Math.Max(0, position);
                position = Math.Min(position, bindingSource.Count - 1);
                bindingSource.Position = position;
            }
        }

        /// <summary>
        /// Builds a fresh view over the table that copies the default view's edit permissions, sort
        /// and row-state filter but sets its own row filter. The table's DefaultView keeps its
        /// existing filter.
        /// </summary>
        private DataView GetLayoutView(DataTable dataTable, ProjectPresetLayout selectedLayout, StringTableRecord selectedStringTableRecord)
        {
            DataView defaultView = dataTable.DefaultView;
            return new DataView(dataTable)
            {
                AllowNew = defaultView.AllowNew,
                AllowDelete = defaultView.AllowDelete,
                AllowEdit = defaultView.AllowEdit,
                Sort = defaultView.Sort,
                ApplyDefaultSort = defaultView.ApplyDefaultSort,
                RowStateFilter = defaultView.RowStateFilter,
                RowFilter = GetViewRowFilter(selectedLayout, selectedStringTableRecord)
            };
        }

        /// <summary>
        /// The layout condition and the destination condition are joined with AND. Each one is used
        /// alone when the other is empty, and the result is an empty string, which means no filter,
        /// when both are empty.
        /// </summary>
        private string GetViewRowFilter(ProjectPresetLayout selectedLayout, StringTableRecord selectedStringTableRecord)
        {
            string layoutView = GetLayoutViewRowFilter(selectedLayout);
            string stringTableView = GetStringTableViewRowFilter(selectedStringTableRecord);

            string result;
            if (!string.IsNullOrEmpty(layoutView) && !string.IsNullOrEmpty(stringTableView))
            {
                result = layoutView + " AND " + stringTableView;
            }
            else if (!string.IsNullOrEmpty(layoutView))
            {
                result = layoutView;
            }
            else if (!string.IsNullOrEmpty(stringTableView))
            {
                result = stringTableView;
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }

        private string GetLayoutViewRowFilter(ProjectPresetLayout selectedLayout)
        {
            string result;
            PresetTableDefinition layoutDefinition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.LayoutNo);
            // With no layout selected, or no layout-number column defined, there is no condition
            // on layout.
            if (selectedLayout == null || layoutDefinition == null)
            {
                result = string.Empty;
            }
            else if (mProject.SelectMultipleLayoutValue == false)
            {
                // In single-layout projects the column must equal the layout's ToString() text
                // exactly.
                result = "[" + layoutDefinition.Name + "] = '" + selectedLayout.ToString() + "'";
            }
            else
            {
                // In multiple-layout projects the column holds a list, and brackets make the pipe,
                // asterisk and comma literal characters inside LIKE. For layout No 3, a value
                // matches if it contains a pipe followed by an asterisk, or if 3 appears after a
                // pipe or comma and is followed by a comma or the end. So "|3", "|1,3,5" and
                // "|1,3" match, while "|13" does not.
                result = "( [" + layoutDefinition.Name + "] Like '%[|][*]%' OR "
                    + "[" + layoutDefinition.Name + "] Like '%[|]" + selectedLayout.No + "' OR "
                    + "[" + layoutDefinition.Name + "] Like '%[|]" + selectedLayout.No + "[,]%' OR "
                    + "[" + layoutDefinition.Name + "] Like '%[,]" + selectedLayout.No + "[,]%' OR "
                    + "[" + layoutDefinition.Name + "] Like '%[,]" + selectedLayout.No + "')";
            }

            return result;
        }

        private string GetStringTableViewRowFilter(StringTableRecord selectedStringTableRecode)
        {
            string result;
            PresetTableDefinition definition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.DeliveryDestination);
            // With no destination selected, or no destination column defined, there is no
            // condition on destination.
            if (selectedStringTableRecode == null || definition == null)
            {
                result = string.Empty;
            }
            else if (selectedStringTableRecode.RegistrationNo == 0)
            {
                result = "([" + definition.Name + "] Like '%" + Language.Strings.PresetTableTargetAllStoreTable + "%')";
            }
            else
            {
                // For any other record, a row matches if it contains the all-targets string or the
                // registration number in literal square brackets followed by the escaped first
                // data value. Number 5 with data "A" matches text containing "[5]A".
                result = "([" + definition.Name + "] Like '%" + Language.Strings.PresetTableTargetAllStoreTable + "%' OR "
                       + "[" + definition.Name + "] Like '%[[]" + selectedStringTableRecode.RegistrationNo + "[]]" + EscapeLikeValue(Convert.ToString(selectedStringTableRecode.Data[0])) + "%')";
            }

            return result;
        }

        /// <summary>
        /// Makes text safe to place inside a quoted LIKE literal in a DataView expression. The
        /// wildcard and bracket characters are each wrapped in brackets, and a single quote is
        /// doubled. For example, a%b'c becomes a[%]b''c, and null becomes an empty string.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            var builder = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    builder.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    builder.Append("''");
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        private void DisplayListData(DataView dataView, ProjectPresetLayout selectedLayout)
        {
            dataGridViewPresetTableData.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
            dataGridViewPresetTableData.TopLeftHeaderCell.Value = "No";
            // Binding the view makes the grid generate one column per data column, named after it.
            // The header text is then replaced with each data column's Caption.
            dataGridViewPresetTableData.DataSource = dataView;
            var columns = dataGridViewPresetTableData.Columns;
            // The count is taken before any columns are replaced. Each replacement removes one
            // column and inserts one at the same index, so the count still matches at the
            // visibility loop below.
            int columnsCount = columns.Count;
            foreach (DataGridViewColumn column in columns)
            {
                column.HeaderText = dataView.Table.Columns[column.Name].Caption;
            }

            // 指定したカラムをコンボボックスに変更する
            ReplaceCategoryColumnToComboBoxColumn("{1AF9A465-81F9-4CA9-BFF3-C86AADA3CC5E}", dataView);
            ReplaceCategoryColumnToComboBoxColumn("{8D7D59EC-A068-4955-8E5B-CE2746844AE0}", dataView);
            ReplaceCategoryColumnToComboBoxColumn("{3E69DEDA-DAFD-46B5-A54B-0C383503999D}", dataView);
            // 納品予定をチェックボックスに変更する
            ReplaceDeliveryAvailabilityColumnToCheckBoxColumn("{2410591F-6BE4-4E4F-BD15-D6D6C669CA93}", dataView);
            // 納品日をチェックボックスに変更する
            ReplaceDeliveryDateColumnToCheckBoxColumn("{BF537481-0CEA-41E4-8797-B8F990E5C5CE}", dataView);
            ReplaceDeliveryDateColumnToCheckBoxColumn("{50A19BA7-C1AC-4378-86DB-A37A007B7E51}", dataView);
            // 納品先をチェックに変更する
            ReplaceDeliveryDestinationColumnToCheckBoxColumn("{490C077D-4133-42DA-BE0B-98DF3DFCAB50}", dataView);

            PresetTableDefinition layoutDefinition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.LayoutNo);
            if (layoutDefinition != null && columns.Contains(layoutDefinition.Name))
            {
                // The generated column is swapped for a new column at the same index. Its Name is
                // set to the data property name, so later lookups by name still find it, and the
                // binding to the same field is kept.
                var column = columns[layoutDefinition.Name];
                var columnIndex = column.Index;
                // Multiple-layout projects get a button column, since a cell can hold a list of
                // layouts. Single-layout projects get a drop-down filled from
                // GetLayoutComboBoxItemCollection. The drop-down only shows as a combo in the
                // current cell.
                if (mProject.SelectMultipleLayoutValue == true)
                {
                    DataGridViewButtonColumn newColumn = new DataGridViewButtonColumn();
                    newColumn.Name = column.DataPropertyName;
                    newColumn.Resizable = DataGridViewTriState.True;
                    newColumn.DataPropertyName = column.DataPropertyName;
                    newColumn.HeaderText = column.HeaderText;
                    newColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                    newColumn.FlatStyle = FlatStyle.Popup;
                    newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    columns.Remove(column.DataPropertyName);
                    columns.Insert(columnIndex, newColumn);
                }
                else
                {
                    DataGridViewComboBoxColumn newColumn = new DataGridViewComboBoxColumn();
                    newColumn.Name = column.DataPropertyName;
                    newColumn.Resizable = DataGridViewTriState.True;
                    newColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                    newColumn.DisplayStyleForCurrentCellOnly = true;
                    newColumn.DataPropertyName = column.DataPropertyName;
                    newColumn.HeaderText = column.HeaderText;
                    newColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                    columns.Remove(column.DataPropertyName);
                    columns.Insert(columnIndex, newColumn);
                    var itemCollection = GetLayoutComboBoxItemCollection(dataView);
                    newColumn.Items.AddRange(itemCollection);
                }
            }

            PresetTableDefinition containerMasterDefinition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.ContainerMaster);
            // The container-master column is replaced in the same way, with a drop-down filled
            // from GetContainerMasterComboBoxItemCollection.
            if (containerMasterDefinition != null && columns.Contains(containerMasterDefinition.Name))
            {
                var column = columns[containerMasterDefinition.Name];
                var columnIndex = column.Index;
                DataGridViewComboBoxColumn newColumn = new DataGridViewComboBoxColumn();
                newColumn.Name = column.DataPropertyName;
                newColumn.Resizable = DataGridViewTriState.True;
                newColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                newColumn.DisplayStyleForCurrentCellOnly = true;
                newColumn.DataPropertyName = column.DataPropertyName;
                newColumn.HeaderText = column.HeaderText;
                newColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                columns.Remove(column.DataPropertyName);
                columns.Insert(columnIndex, newColumn);
                var itemCollection = GetContainerMasterComboBoxItemCollection(dataView);
                newColumn.Items.AddRange(itemCollection);
            }

            // The width-changed handler is detached while default and stored widths are applied,
            // so these changes made in code do not reach it. The finally block reattaches it even
            // if something throws.
            this.dataGridViewPresetTableData.ColumnWidthChanged -= new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewPresetTableData_ColumnWidthChanged);
            try
            {
                // 表示する列幅の決定
                {
                    // 指定した列をデフォルトとなる幅に戻す。
                    PresetTableDefinition presetNameDefinition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.PresetName);
                    if (columns.Contains(presetNameDefinition.Name))
                    {
                        columns[presetNameDefinition.Name].Width = mDefaultPresetNameColumnWidth;
                    }
                    PresetTableDefinition searchNameDefinition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.SearchName);
                    if (searchNameDefinition != null && columns.Contains(searchNameDefinition.Name))
                    {
                        columns[searchNameDefinition.Name].Width = mDefaultSearchNameColumnWidth;
                    }

                    ProjectDataColumnSettings settings;
                    if (mProjectPresetTable == null)
                    {
                        settings = null;
                    }
                    else
                    {
                        settings = mProjectPresetTable.DataColumnSettings;
                    }
                    // Stored widths are applied only when they are above 0 and the column does not
                    // use Fill auto-size. Word wrap is switched on or off for every data column to
                    // match the stored setting.
                    if (settings != null)
                    {
                        foreach (DataColumn dataColumn in dataView.Table.Columns)
                        {
                            string dataColumnName = dataColumn.ColumnName;
                            var viewColumn = columns[dataColumnName];

                            int viewColumnWidth = settings.GetDataColumnWidth(dataColumnName);

                            if (viewColumnWidth > 0 && viewColumn.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill)
                            {
                                viewColumn.Width = viewColumnWidth;
                            }

                            bool viewColumnWrapMode = settings.GetDataColumnWrapMode(dataColumnName);
                            if (viewColumnWrapMode == true)
                            {
                                viewColumn.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                            }
                            else
                            {
                                viewColumn.DefaultCellStyle.WrapMode = DataGridViewTriState.NotSet;
                            }
                        }
                    }
                }
            }
            finally
            {
                this.dataGridViewPresetTableData.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewPresetTableData_ColumnWidthChanged);
            }

            AutoResizeRowHeightListData();
            SetGridSortGlyphDirection();

            // Clicks on headers go through the form's own sort handling, which
            // SetGridSortGlyphDirection reflects. The grid does not sort by itself.
            foreach (DataGridViewColumn column in dataGridViewPresetTableData.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
            }

            // 選択されたレイアウトで、表示されない項目に関する扱いを定義する
            for (int i = 0; i < columnsCount; i++)
            {
                bool visible;
                PresetTableDefinition definition = mPresetTable.AllDefinitions[i];
                if (definition == null)
                {
                    visible = true;
                }
                else
                {
                    switch (definition.DefinitionType)
                    {
                        case PresetTableDefinitionTypes.SearchName:
                            // The search-name column is shown only when multiple-keyword search is
                            // enabled.
                            visible = mProject.SearchByMultipleKeywordsValue;
                            break;
                        case PresetTableDefinitionTypes.LayoutNo:
                            // The layout column is hidden only when a single-layout project has a
                            // layout selected.
                            visible = selectedLayout == null || mProject.SelectMultipleLayoutValue;
                            break;
                        case PresetTableDefinitionTypes.DataSet:
                            // With one layout selected in a single-layout project, a data-set
                            // column is shown if that layout has fields referring to it. It is
                            // also shown if the project needs no search barcode and the column's
                            // grant attribute is UniqueValue.
                            if (selectedLayout != null && mProject.SelectMultipleLayoutValue == false)
                            {
                                Layout layout = selectedLayout.GetLayout();
                                IList<LayoutItemField> fields = PresetTable.GetPresetTableReferenceField(layout, definition);
                                visible = ((fields.Count > 0) || ((mProject.SearchBarcodeModeValue == SearchBarcodeModes.NoNeed) && (definition.GrantAttribute == GrantAttributeTypes.UniqueValue)));
                            }
                            else
                            {
                                visible = true;
                            }
                            break;
                        case PresetTableDefinitionTypes.ContainerMaster:
                            visible = true;
                            break;
                        default:
                            visible = true;
                            break;
                    }
                }
                columns[i].Visible = visible;
            }

            // Read-only marking for data-set fields is applied only when this application setting
            // is on.
            if (SylaRio.Properties.Settings.Default.IsOutPutRelativeFilesToCALVELIXWhenSaveProjectFile == true)
            {
                DisplayListDataSetReadOnlyCell(columns);
            }

            // The searchable columns are refreshed last, after every replacement and visibility
            // change to the columns.
            SetSearchTargetColumns();
        }

        private void SetPageGridFormat(DataView dataView, ProjectPresetLayout selectedLayout)
        {
            // Row headers carry the field captions in page mode, so they are sized to fit their
            // text. Adding rows is turned off because the grid's row count is fixed to the number
            // of fields.
            dataGridViewPresetTableData.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataGridViewPresetTableData.AllowUserToAddRows = false;
            DataColumnCollection columns;
            int columnsCount;
            if (dataView == null)
            {
                columns = null;
                columnsCount = 0;
            }
            else
            {
                DataTable dataTable = dataView.Table;
                columns = dataTable.Columns;
                columnsCount = columns.Count;
            }

            // テキストボックスを作る
            if (columnsCount > 0)
            {
                DataGridViewColumnCollection dataGridViewColumns = dataGridViewPresetTableData.Columns;
                // １列追加
                dataGridViewColumns.Clear();
                // The grid is rebuilt as one multiline text column that fills the width, with one
                // row per data column. Row i's header is the caption of data column i.
                dataGridViewColumns.Add(new DataGridViewTextExColumn(ExtraEditingMode.Multiline));
                dataGridViewColumns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                dataGridViewColumns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dataGridViewPresetTableData.RowCount = columnsCount;
                for (int i = 0; i < columnsCount; i++)
                {
                    var row = dataGridViewPresetTableData.Rows[i];
                    // ヘッダの表示
                    string caption = columns[i].Caption;
                    row.HeaderCell.Value = caption;

                    var currentCell = row.Cells[0];
                    // タグがテキスト項目ならば、折り返しを表示
                    if (row.Tag is LayoutItemText)
                    {
                        currentCell.Style.WrapMode = DataGridViewTriState.True;
                    }
                    else
                    {
                        currentCell.Style.WrapMode = DataGridViewTriState.False;
                    }

                }
            }

            // レイアウトNo
            PresetTableDefinition layoutDefinition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.LayoutNo);
            int layoutDefinitionIndex;
            if (columns == null || layoutDefinition == null)
            {
                layoutDefinitionIndex = -1;
            }
            else
            {
                // The column indexer returns null for a missing name, and IndexOf(null) returns
                // -1, so a table without this column leaves the index at -1 and the cell is not
                // replaced.
                layoutDefinitionIndex = columns.IndexOf(columns[layoutDefinition.Name]);
            }
            if (dataView != null && layoutDefinition != null && layoutDefinitionIndex >= 0)
            {
                if (mProject.SelectMultipleLayoutValue == true)
                {
                    SetPageGridFormatForLayoutNoWhenMultipleLayout(layoutDefinitionIndex);
                }
                else
                {
                    DataGridViewComboBoxCell cmbCell = new DataGridViewComboBoxCell();
                    cmbCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                    cmbCell.DisplayStyleForCurrentCellOnly = true;
                    // The grid indexer takes the column first and the row second, so this replaces
                    // column 0's cell in the row that stands for the layout field.
                    dataGridViewPresetTableData[0, layoutDefinitionIndex] = cmbCell;
                    var itemCollection = GetLayoutComboBoxItemCollection(dataView);
                    cmbCell.Items.AddRange(itemCollection);
                }
            }
            // 納品予定の有無
            PresetTableDefinition availabilityDefinition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.DeliveryAvailability);
            int availabilityDefinitionIndex;
            if (columns == null || availabilityDefinition == null)
            {
                availabilityDefinitionIndex = -1;
            }
            else
            {
                availabilityDefinitionIndex = columns.IndexOf(columns[availabilityDefinition.Name]);
            }
            if (dataView != null && availabilityDefinition != null && availabilityDefinitionIndex >= 0)
            {
                DataGridViewCheckBoxCell chkCell = new DataGridViewCheckBoxCell();
                // The delivery-availability row gets a check-box cell in place of the text cell.
                dataGridViewPresetTableData[0, availabilityDefinitionIndex] = chkCell;
            }

            // 納品先
            PresetTableDefinition destinationDefinition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.DeliveryDestination);
            int destinationDefinitionIndex;
            if (columns == null || destinationDefinition == null)
            {
                destinationDefinitionIndex = -1;
            }
            else
            {
                destinationDefinitionIndex = columns.IndexOf(columns[destinationDefinition.Name]);
            }
            if (dataView != null && destinationDefinition != null && destinationDefinitionIndex >= 0)
            {
                // The delivery-destination and the two date rows are formatted by their own
                // helpers, each called with the row index found above.
                SetPageGridFormatForDeliveryDestination(destinationDefinitionIndex);
            }

            // 納品更新日
            PresetTableDefinition updateDeliveryDateDefinition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.UpdateDeliveryDate);
            int updateDeliveryDateDefinitionIndex;
            if (columns == null || updateDeliveryDateDefinition == null)
            {
                updateDeliveryDateDefinitionIndex = -1;
            }
            else
            {
                updateDeliveryDateDefinitionIndex = columns.IndexOf(columns[updateDeliveryDateDefinition.Name]);
            }
            if (dataView != null && updateDeliveryDateDefinition != null && updateDeliveryDateDefinitionIndex >= 0)
            {
                SetPageGridFormatForCallenderCell(updateDeliveryDateDefinitionIndex);
            }

            // 印刷予定日
            PresetTableDefinition printDeliveryDateDefinition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.PrintDeliveryDate);
            int printDeliveryDateDefinitionIndex;
            if (columns == null || printDeliveryDateDefinition == null)
            {
                printDeliveryDateDefinitionIndex = -1;
            }
            else
            {
                printDeliveryDateDefinitionIndex = columns.IndexOf(columns[printDeliveryDateDefinition.Name]);
            }
            if (dataView != null && printDeliveryDateDefinition != null && printDeliveryDateDefinitionIndex >= 0)
            {
                SetPageGridFormatForCallenderCell(printDeliveryDateDefinitionIndex);
            }

            // 納品コンテナ型式
            PresetTableDefinition containerMasterDefinition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.ContainerMaster);
            int containerMasterDefinitionIndex;
            if (columns == null || containerMasterDefinition == null)
            {
                containerMasterDefinitionIndex = -1;
            }
            else
            {
                containerMasterDefinitionIndex = columns.IndexOf(columns[containerMasterDefinition.Name]);
            }
            if (dataView != null && containerMasterDefinition != null && containerMasterDefinitionIndex >= 0)
            {
                // The container-master row gets a drop-down filled from
                // GetContainerMasterComboBoxItemCollection, shown as a combo only while it is the
                // current cell.
                DataGridViewComboBoxCell cmbCell = new DataGridViewComboBoxCell();
                cmbCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                cmbCell.DisplayStyleForCurrentCellOnly = true;
                dataGridViewPresetTableData[0, containerMasterDefinitionIndex] = cmbCell;
                var itemCollection = GetContainerMasterComboBoxItemCollection(dataView);
                cmbCell.Items.AddRange(itemCollection);
            }

            // 表示フィルタ

            var rows = dataGridViewPresetTableData.Rows;
            int rowsCount = rows.Count;
            // These are the same visibility rules as in list mode, applied to rows. Grid row i is
            // matched with definition i, because the rows were created in data-column order.
            for (int i = 0; i < rowsCount; i++)
            {
                bool visible;
                PresetTableDefinition definition = mPresetTable.AllDefinitions[i];
                if (definition == null)
                {
                    visible = true;
                }
                else
                {
                    switch (definition.DefinitionType)
                    {
                        case PresetTableDefinitionTypes.SearchName:
                            visible = mProject.SearchByMultipleKeywordsValue;
                            break;
                        case PresetTableDefinitionTypes.LayoutNo:
                            visible = selectedLayout == null || mProject.SelectMultipleLayoutValue;
                            break;
                        case PresetTableDefinitionTypes.DataSet:
                            if (selectedLayout != null && mProject.SelectMultipleLayoutValue == false)
                            {
                                Layout layout = selectedLayout.GetLayout();
                                IList<LayoutItemField> fields = PresetTable.GetPresetTableReferenceField(layout, definition);
                                visible = ((fields.Count > 0) || ((mProject.SearchBarcodeModeValue == SearchBarcodeModes.NoNeed) && (definition.GrantAttribute == GrantAttributeTypes.UniqueValue)));
                            }
                            else
                            {
                                visible = true;
                            }
                            break;
                        case PresetTableDefinitionTypes.ContainerMaster:
                            visible = true;
                            break;
                        default:
                            visible = true;
                            break;
                    }
                }
                rows[i].Visible = visible;
            }

            if (SylaRio.Properties.Settings.Default.IsOutPutRelativeFilesToCALVELIXWhenSaveProjectFile == true)
            {
                DisplayPageDataSetReadOnlyCell(rows);
            }
        }

        private void DisplayListDataSetReadOnlyCell(DataGridViewColumnCollection columns)
        {
            // A column is read-only only when its definition is a data set marked IsNotWriteble.
            // Every other column is explicitly set back to writable, and read-only columns also
            // get the not-writable background colour.
            for (int i = 0; i < columns.Count; i++)
            {
                bool isReadOnlyColumn;
                PresetTableDefinition definition = mPresetTable.AllDefinitions[i];
                if (definition == null)
                {
                    isReadOnlyColumn = false;
                }
                else
                {
                    var temp = definition.DefinitionType;
                    if (temp == PresetTableDefinitionTypes.DataSet)
                    {
                        isReadOnlyColumn = definition.IsNotWriteble;
                    }
                    else
                    {
                        isReadOnlyColumn = false;
                    }
                }
                columns[i].ReadOnly = isReadOnlyColumn;
                if (isReadOnlyColumn == true)
                {
                    // 表示色の変更
                    columns[i].DefaultCellStyle.BackColor = mNotWritableBackGoroundCellColor;
                }
            }
        }

        private void DisplayPageDataSetReadOnlyCell(DataGridViewRowCollection rows)
        {
            // This is the page-mode counterpart: grid row i follows definition i, and a data-set
            // row marked IsNotWriteble is made read-only and given the not-writable background.
            for (int i = 0; i < rows.Count; i++)
            {
                bool isReadOnlyColumn;
                PresetTableDefinition definition = mPresetTable.AllDefinitions[i];
                if (definition == null)
                {
                    isReadOnlyColumn = false;
                }
                else
                {
                    if (definition.DefinitionType == PresetTableDefinitionTypes.DataSet)
                    {
                        isReadOnlyColumn = definition.IsNotWriteble;
                    }
                    else
                    {
                        isReadOnlyColumn = false;
                    }
                }
                rows[i].ReadOnly = isReadOnlyColumn;
                if (isReadOnlyColumn == true)
                {
                    //表示色の変更
                    rows[i].DefaultCellStyle.BackColor = mNotWritableBackGoroundCellColor;
                }
            }
        }
    }
}
