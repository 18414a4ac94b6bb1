/*
 * Supports a dialog that edits preset data records one at a time, showing the current record as a
 * single grid column with one row per field. ClearListData saves each column's width and wrap mode
 * into mProjectPreset.DataColumnSettings before it empties the grid. DisplayPageData then fills
 * the grid from bindingSource and marks edited records. A pair of DataTable passes converts one
 * fixed column between container master names and registration numbers, using
 * ContainerMasterStrings in both directions and keeping any value that has no match.
 * ShowErrorDialog is static and lists PresetDataException entries with severity icons in a modal
 * grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DalleTro.Elements;
using System.Globalization;
using System.Drawing;
using DalleTro;
using DalleTro.Projects;

namespace SylaRio
{
    public partial class PresetDataEntryDialog : Form, ISearchReplace
    {
        /// <summary>
        /// Does nothing when no search window is open. ToArray fixes the column list at the time of
        /// the call, so it must be called again after the grid's columns are rebuilt.
        /// </summary>
        private void SetSearchTargetColumns()
        {
            if (mSearchWindow != null)
            {
                var columns = new List<DataGridViewColumn>();
                foreach (var column in dataGridViewPresetData.Columns)
                {
                    columns.Add((DataGridViewColumn)column);
                }
                mSearchWindow.TargetColumns = columns.ToArray();
            }
        }

        /// <summary>
        /// Column width and wrap mode are only saved while a data source is bound, because the
        /// grid's columns describe stored fields only in that state.
        /// </summary>
        private void ClearListData()
        {
            if (dataGridViewPresetData.DataSource != null)
            {
                //永続化対象の項目情報を更新
                var settings = mProjectPreset.DataColumnSettings;
                foreach (DataGridViewColumn column in dataGridViewPresetData.Columns)
                {
                    string name = column.Name;
                    settings.SetDataColumnWidth(name, column.Width);
                    bool wrap = column.DefaultCellStyle.WrapMode == DataGridViewTriState.True;
                    settings.SetDataColumnWrapMode(name, wrap);
                }
            }
            // SelectionChanged is detached so that removing rows and columns does not run the
            // selection handler on a half-cleared grid. The finally block attaches it again even
            // if clearing throws.
            this.dataGridViewPresetData.SelectionChanged -= new EventHandler(this.dataGridViewPresetData_SelectionChanged);
            try
            {
                dataGridViewPresetData.DataSource = null;
                dataGridViewPresetData.Rows.Clear();
                dataGridViewPresetData.Columns.Clear();
            }
            finally
            {
                this.dataGridViewPresetData.SelectionChanged += new EventHandler(this.dataGridViewPresetData_SelectionChanged);
            }
        }
        /// <summary>
        /// The grid is transposed: field i of the record goes to column 0, row i. The grid must
        /// therefore have at least as many rows as the record has fields. SetPageGridFormat is
        /// called first only when the grid has no rows.
        /// </summary>
        private void DisplayPageData(int recordIndex)
        {
            if (dataGridViewPresetData.Rows.Count == 0)
            {
                SetPageGridFormat();
            }
            var dataRowView = bindingSource[recordIndex] as DataRowView;
            var dataRow = dataRowView.Row;
            {
                int argArray1_length = dataRow.ItemArray.Length;
                for (int i = 0; i < argArray1_length; i++)
                {
                    object argArray1 = dataRow.ItemArray[i];
                    dataGridViewPresetData[0, i].Value = argArray1;
                }
            }
            DataRowState dataRowState = dataRow.RowState;
            // Any state other than Unchanged (Added or Modified, for example) turns the cells
            // pink. High-contrast mode is excluded so that the system colours stay readable.
            if (dataRowState != DataRowState.Unchanged && !SystemInformation.HighContrast)
            {
                SetChangeCellColor(Color.Pink);
            }
            else
            {
                //行状態が未変更の場合はセルの色を初期状態に戻す
                SetChangeCellColor(SystemColors.Window);
            }
            // An all-blank record sends the caret back to the first cell, so entry starts at the
            // top of the layout.
            bool exists = IsDataExist(dataRow);
            if (!exists)
            {
                // レイアウトの先頭にフォーカスを戻す
                dataGridViewPresetData.CurrentCell = dataGridViewPresetData[0, 0];
            }
        }
        /// <summary>
        /// Returns true as soon as any field converts to a non-empty string. Null and DBNull both
        /// convert to empty, so a null row or a row with only blank fields gives false.
        /// </summary>
        private static bool IsDataExist(DataRow dataRow)
        {
            bool result = false;
            if (dataRow != null)
            {
                foreach (DataColumn column in dataRow.Table.Columns)
                {
                    // DataRow にあるセルの列情報を取り出して、文字列化している。
                    var fieldValue = Convert.ToString(dataRow[column], CultureInfo.InvariantCulture);
                    if (!string.IsNullOrEmpty(fieldValue))
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Rewrites the fixed column from names to registration numbers. It skips the work when
        /// either preset is missing, when the setting is disabled, or when the layout has no such
        /// column. Deleted rows are skipped because reading their fields would throw.
        /// </summary>
        private void ConvertContainMasterNameToRegNumber(DataTable dataTable)
        {
            if (mLayoutPreset == null || mProjectPreset == null) return;

            if (!mLayoutPreset.ProjectFinder.IsEnableSettingContainMaster) return;

            var columnIndex = mLayoutPreset.GetColumnIndex("{E5AEB9E5-99A8-E383-9EE3-82B9E382BF}");

            if (columnIndex < 0) return;

            foreach (DataRow dataRow in dataTable.Rows)
            {
                if (dataRow.RowState == DataRowState.Deleted) continue;

                // BeginEdit and EndEdit wrap every non-deleted row, including rows whose value is
                // left unchanged.
                dataRow.BeginEdit();
                var containerMasterName = Convert.ToString(dataRow["{E5AEB9E5-99A8-E383-9EE3-82B9E382BF}"], CultureInfo.InvariantCulture);

                if (!string.IsNullOrEmpty(containerMasterName))
                {
                    var containerMasterRegistorationNo = ConvertContainMasterNameToRegNumber(containerMasterName);
                    dataRow["{E5AEB9E5-99A8-E383-9EE3-82B9E382BF}"] = containerMasterRegistorationNo;
                }
                dataRow.EndEdit();
            }
        }
        /// <summary>
        /// Returns the key of the first entry whose value equals the name, formatted with the
        /// invariant culture. For example, an entry with key 3 and value "X" turns "X" into "3".
        /// Names with no match are returned as they are.
        /// </summary>
        private string ConvertContainMasterNameToRegNumber(string containMasterNameString)
        {
            string result = null;
            foreach (var tuple in ContainerMasterStrings)
            {
                if (containMasterNameString == tuple.Value)
                {
                    result = tuple.Key.ToString(CultureInfo.InvariantCulture);
                    break;
                }
            }
            if (result == null)
            {
                // 不正データの場合は値をそのまま保持しておく
                result = containMasterNameString;
            }
            return result;
        }

        /// <summary>
        /// This is the inverse pass. It has the same guards and also skips deleted rows. A row is
        /// only put into edit mode when the lookup actually changes the value, so unmatched entries
        /// do not go through an edit.
        /// </summary>
        private void ConvertContainMasterRegNoToName(DataTable dataTable)
        {
            if (mLayoutPreset == null || mProjectPreset == null) return;

            if (!mLayoutPreset.ProjectFinder.IsEnableSettingContainMaster) return;

            var columnIndex = mLayoutPreset.GetColumnIndex("{E5AEB9E5-99A8-E383-9EE3-82B9E382BF}");

            if (columnIndex < 0) return;

            foreach (DataRow dataRow in dataTable.Rows)
            {
                if (dataRow.RowState == DataRowState.Deleted) continue;

                var containerMasterRegistorationNo = Convert.ToString(dataRow["{E5AEB9E5-99A8-E383-9EE3-82B9E382BF}"], CultureInfo.InvariantCulture);

                if (!string.IsNullOrEmpty(containerMasterRegistorationNo))
                {
                    var containerMasterName = ConvertContainMasterRegNumberToName(containerMasterRegistorationNo);
                    if (!containerMasterRegistorationNo.Equals(containerMasterName))
                    {
                        dataRow.BeginEdit();
                        dataRow["{E5AEB9E5-99A8-E383-9EE3-82B9E382BF}"] = containerMasterName;
                        dataRow.EndEdit();
                    }
                }
            }
        }
        /// <summary>
        /// NumberStyles.None accepts digits only, so "12" parses while " 12", "+12" and "-3" do
        /// not. An unparsed string, or any exception from the lookup (such as an unknown key),
        /// leaves the original text unchanged.
        /// </summary>
        private string ConvertContainMasterRegNumberToName(string containerMasterRegistorationNoString)
        {
            string result = null;
            try
            {
                int containerMasterRegistorationNo;
                bool result1 = int.TryParse(containerMasterRegistorationNoString, NumberStyles.None, CultureInfo.InvariantCulture, out containerMasterRegistorationNo);
                if (result1)
                {
                    result = ContainerMasterStrings[containerMasterRegistorationNo];
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                result = null;
            }
            if (result == null)
            {
                // 不正データの場合は値をそのまま保持しておく
                result = containerMasterRegistorationNoString;
            }
            return result;
        }


        /// <summary>
        /// Builds a six-column table: number, severity icon, layout number, layout name, item name
        /// and message. Each row is filled by a running fieldIndex in the same order the columns
        /// were added. Adding or moving a column means changing both places.
        /// </summary>
        public static void ShowErrorDialog(IList<PresetDataException> exceptions, string title)
        {
            DataTable dataTable = new DataTable();
            dataTable.Locale = CultureInfo.InvariantCulture;
            dataTable.Columns.Add(Language.Strings.PresetDataErrorNo);
            // The column is typed as Image so the grid draws the bitmap, not text.
            var categoryColumn = dataTable.Columns.Add(Language.Strings.PresetDataErrorCategory, typeof(Image));
            categoryColumn.Caption = string.Empty; //画像を表示するので名前を消します
            dataTable.Columns.Add(Language.Strings.PresetDataErrorLayoutNo);
            dataTable.Columns.Add(Language.Strings.PresetDataErrorLayoutName);
            dataTable.Columns.Add(Language.Strings.PresetDataErrorItemName);
            dataTable.Columns.Add(Language.Strings.PresetDataErrorDescription);
            // The system icons are scaled to 16×16 pixels so they fit a standard row height. The
            // bracketed severity word is stored in Tag on both the original and the scaled bitmap.
            var imageSize = new Size(16, 16);
            var information = SystemIcons.Information.ToBitmap();
            var informationIcon = new Bitmap(information, imageSize);
            information.Tag = string.Format("[{0}]", Language.Strings.Information);
            informationIcon.Tag = string.Format("[{0}]", Language.Strings.Information);
            var warning = SystemIcons.Warning.ToBitmap();
            var warningIcon = new Bitmap(warning, imageSize);
            warning.Tag = string.Format("[{0}]", Language.Strings.Warning);
            warningIcon.Tag = string.Format("[{0}]", Language.Strings.Warning);
            var error = SystemIcons.Error.ToBitmap();
            var errorIcon = new Bitmap(error, imageSize);
            error.Tag = string.Format("[{0}]", Language.Strings.Error);
            errorIcon.Tag = string.Format("[{0}]", Language.Strings.Error);

            int fieldCount = dataTable.Columns.Count;
            foreach (var exception in exceptions)
            {
                var dataLine = new object[fieldCount];
                int fieldIndex = 0;
                var layoutNo = exception.RecordNo;
                // A RecordNo of zero or less leaves the number cell blank instead of showing "0".
                if (layoutNo > 0)
                {
                    dataLine[fieldIndex] = layoutNo.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    dataLine[fieldIndex] = null;
                }
                fieldIndex++;
                Bitmap icon;
                switch (exception.Severity)
                {
                    case MessageSeverity.Information:
                        icon = informationIcon;
                        break;
                    case MessageSeverity.Warning:
                        icon = warningIcon;
                        break;
                    case MessageSeverity.Error:
                        icon = errorIcon;
                        break;
                    default:
                        // A severity outside the three known values gets no icon, and the row is
                        // still listed.
                        icon = null;
                        break;
                }
                dataLine[fieldIndex] = icon;
                fieldIndex++;
                dataLine[fieldIndex] = exception.LayoutNoString;
                fieldIndex++;
                dataLine[fieldIndex] = exception.LayoutName;
                fieldIndex++;
                dataLine[fieldIndex] = exception.FieldName;
                fieldIndex++;
                dataLine[fieldIndex] = exception.Message;
                fieldIndex++;
                dataTable.Rows.Add(dataLine);
            }
            // The dialog is modal and is disposed when it closes.
            using (MessageGridDialog dialog = new MessageGridDialog())
            {
                dialog.Text = title;
                dialog.DataSource = dataTable;
                dialog.RowHeadersVisible = false;
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the help entry for this dialog under the fixed key "PresetDataEntryDialog".
        /// </summary>
        private void ShowHelp()
        {
            DalleTro.Help.HelpInfo.ShowHelp("PresetDataEntryDialog");
        }
    }
}
