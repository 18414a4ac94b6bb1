/*
 * Converts preset-table cell values between display text and stored codes, checks one row before
 * preview, and colors grid cells in the preset-table data entry form. The form has two input
 * modes. In List mode each grid row is a data row and each column is a definition. In Page mode
 * the grid shows one data row, the binding source's current item, with one grid row per
 * definition, so most methods branch on InputMode. The Convert...NameTo... and ...ToName methods
 * work in pairs, rewriting one column of a DataTable in place through per-value lookups, and the
 * string lookups return values they cannot match unchanged. The cell-color methods pick one
 * CellColorSetting per cell by a fixed priority and pass it to CellColorSettingMode or
 * CellColorSettingViewPageMode.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;

using LorveVelEmu;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Projects;
using SylaRio.Language;

namespace SylaRio
{
	using PresetTable = DalleTro.Elements.PresetTable;

	/// <summary>
	/// プリセットテーブルのワークシートを表示します。
	/// </summary>
	public partial class PresetTableDataEntryDialog : Form, ISearchReplace
	{
        #region プリセットテーブル データ配置

        /// <summary>
        /// プリセットテーブル データのペースト機能
        /// </summary>
		private void PastePreset()
        {
            // クリップボードからデータを取得。
            List<string[]> clipboardData = DataGridViewPreset.GetClipboard();
            // An empty clipboard list does nothing. A single value (one row holding one column)
            // goes to the active cell editor, so it lands at the caret like an ordinary text
            // paste. Anything larger is spread across cells by the paste routine for the current
            // mode.
            if (clipboardData.Count > 0)
            {
                // 1セルのみのデータの場合は、システム標準のペースト機能を呼び出す。
                if (clipboardData.Count == 1 && clipboardData[0].Length == 1)
                {
                    // The editing control is either a plain TextBox or the extended grid text
                    // editing control, whose inner TextBox is used instead. When no cell is in
                    // edit mode, both casts give null and the single-value paste is skipped.
                    TextBox textBox = (dataGridViewPresetTableData.EditingControl as TextBox);
                    if (textBox == null)
                    {
                        // The cast to the extended editing control is tried only after the plain
                        // TextBox cast fails, so a plain TextBox editor takes precedence.
                        var dataGridTextBox = dataGridViewPresetTableData.EditingControl as LorveVelEmu.GridTextEx.DataGridViewTextExEditingControl;
                        if (dataGridTextBox != null)
                        {
                            textBox = dataGridTextBox.TextBox;
                        }
                    }

                    // A null textBox means there is no text editor to receive the value, so the
                    // clipboard content is ignored rather than written through the grid.
                    if (textBox != null)
                    {
                        textBox.Paste();
                    }
                }
                    // 複数のセルのペーストの場合は、内部実装のペースト処理を呼び出す。
                else
                {
                    // Input modes other than List and Page match no case, so a multi-cell paste
                    // does nothing in them.
                    switch (InputMode)
                    {
                        case PresetTableDataInputModes.List:
                            // リスト ビュー モード
                            PastePresetList(clipboardData);
                            break;
                        case PresetTableDataInputModes.Page:
                            // ページ ビュー モード
                            PastePresetPage(clipboardData);
                            break;
                    }
                }
            }
        }
        #endregion

        #region データプレビュー

        /// <summary>
        /// チェック用のデータ テーブルを作成します。 
        /// </summary>
        /// <param name="dataView">データ ビュー</param>
        /// <returns>作成したデータ テーブル</returns>
        private DataTable CreateCheckDataTable(DataView dataView)
        {
            // ToTable copies only the rows the view currently passes, in the view's sort order.
            // Those visible rows therefore come first in the returned table.
            DataTable table = dataView.ToTable();

            // Without a RowFilter the view already holds every row of the allowed row states, so
            // the copy is returned as it is.
            string filter = dataView.RowFilter;
            if (!string.IsNullOrEmpty(filter))
            {
                // RowFilterに指定された検索式を反転させて、そのRowFilterで残りの行を取得する
                string newRowFilter = filter.Replace("] = '", "] <> '");
                // The filter is negated by plain text replacement in the manner of De Morgan's
                // law. Equality and Like become their negations, OR becomes AND, and an AND in
                // front of an opening parenthesis then becomes OR. For example, [A] = 'x' OR [B]
                // Like 'y%' turns into [A] <> 'x' AND [B] NOT Like 'y%', which selects the rows
                // the original filter hid.
                newRowFilter = newRowFilter.Replace("] Like '", "] NOT Like '");
                newRowFilter = newRowFilter.Replace("OR", "AND");
                newRowFilter = newRowFilter.Replace("AND (", "OR (");
                // If none of the four replacements changed the text, the filter is not in a form
                // this negation handles. The method then throws NotSupportedException with the
                // localized message instead of returning a table of only the visible rows.
                if (newRowFilter == filter)
                {
                    // 解析できない場合は、例外を投げる。
                    throw new NotSupportedException(SylaRio.Language.ErrorMessage.RowFilterIsNotSupported);
                }

                // A second view over the same source table copies the edit permissions, sort,
                // default sort and row state filter. The hidden rows are then read in the same
                // order and from the same row versions, and only the RowFilter differs.
                DataView dataView2 = new DataView(dataView.Table);
                dataView2.AllowNew = dataView.AllowNew;
                dataView2.AllowDelete = dataView.AllowDelete;
                dataView2.AllowEdit = dataView.AllowEdit;
                dataView2.Sort = dataView.Sort;
                dataView2.ApplyDefaultSort = dataView.ApplyDefaultSort;
                dataView2.RowStateFilter = dataView.RowStateFilter;
                dataView2.RowFilter = newRowFilter;
                // table2 holds the rows the original filter excluded, as a separate copy, so the
                // source table itself is not changed.
                DataTable table2 = dataView2.ToTable();

                // Merging adds the hidden rows to the visible-row copy, so the checked table
                // covers both the rows the user sees and those the filter hid.
                table.Merge(table2);
            }

            return table;
        }

        /// <summary>
        /// プレビュー レイアウトを設定します。
        /// </summary>
        /// <returns>レイアウトのプレビューに使用する PreviewLayout</returns>
        /// <exception cref="ObjectDisposedException">オブジェクトは既に破棄されています。</exception>
        private PreviewLayout SetupPreviewLayout()
        {
            // Any DataSetException from the row check or the layout build is caught below, shown
            // as a warning, and turned into a null result, the same result the caller gets for a
            // cancelled or impossible preview.
            try
            {
                // 選択している行を RoeView オブジェクトとして取得します
                int rowIndex;
                DataRowView rowView;
                // In List mode the previewed row is the grid's current row; in Page mode it is the
                // binding source's current position. rowIndex is zero-based and is turned into a
                // one-based row number only when an error entry is built.
                switch (InputMode)
                {
                    case PresetTableDataInputModes.List:
                        DataGridViewRow row = dataGridViewPresetTableData.CurrentRow;
                        if (row == null)
                        {
                            rowView = null;
                            rowIndex = -1;
                        }
                        else
                        {
                            rowIndex = row.Index;

                            // 複数範囲が選択されているときはレイアウトが引けずにエラーになってしまうので、一つに絞る
                            // まずはセルを絞る
                            foreach (DataGridViewCell selectedCell in dataGridViewPresetTableData.SelectedCells)
                            {
                                // Cells on other rows are deselected so that exactly one row stays
                                // selected, since several selected ranges make the layout lookup
                                // fail. This changes the selection the user sees.
                                if (selectedCell.RowIndex != row.Index)
                                {
                                    selectedCell.Selected = false;
                                }
                            }

                            // 次は行を絞る
                            foreach (DataGridViewRow selectedRow in dataGridViewPresetTableData.SelectedRows)
                            {
                                // Whole-row selections other than the current row are cleared the
                                // same way, and the current row is then selected explicitly.
                                if (selectedRow != row)
                                {
                                    selectedRow.Selected = false;
                                }
                            }

                            // 選択している行のレコードを取得
                            row.Selected = true;
                            // When the row is not bound to a DataRowView, rowView becomes null and
                            // the no-data warning below ends the preview.
                            rowView = row.DataBoundItem as DataRowView;
                        }
                        break;
                    case PresetTableDataInputModes.Page:
                        // Position is the same zero-based index that List mode takes from the grid
                        // row, so error row numbers match between the two modes.
                        rowIndex = bindingSource.Position;
                        rowView = bindingSource.Current as DataRowView;
                        break;
                    default:
                        rowIndex = -1;
                        rowView = null;
                        break;
                }

                // With no preset table loaded or no bound row, the user gets a warning and null
                // tells the caller there is nothing to preview.
                if (mPresetTable == null || rowView == null)
                {
                    MessageBox.Show(SylaRio.Language.ErrorMessage.NoData, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }

                // レイアウトに値を配置してみて値の整合性をチェックする
                List<PresetTableDataException> errors = new List<PresetTableDataException>();
                List<ProjectPresetLayout> projectPresetLayoutList;
                // With SelectMultipleLayoutValue on, a row may name several layouts, and each one
                // is checked and previewed. Otherwise only the single matching layout is used,
                // wrapped in a one-item list so both cases share the loops below. A null list
                // means no layout matched the row.
                if (mProject.SelectMultipleLayoutValue)
                {
                    //データ行に設定したレイアウト番号リスト
                    projectPresetLayoutList = mPresetTable.GetProjectPresetLayoutList(rowView.Row);
                }
                else
                {
                    //データ行に設定したレイアウト番号とレイアウトが一致するプロジェクトレイアウト情報
                    ProjectPresetLayout projectPresetLayout = mPresetTable.GetProjectPresetLayout(rowView.Row);
                    if (projectPresetLayout != null)
                    {
                        projectPresetLayoutList = new List<ProjectPresetLayout>();
                        projectPresetLayoutList.Add(projectPresetLayout);
                    }
                    else
                    {
                        projectPresetLayoutList = null;
                    }
                }

                // With no matching layout there is nothing to validate against, so the checks are
                // skipped and the preview below is built from a null layout.
                if (projectPresetLayoutList != null)
                {
                    // Every user definition is checked against every layout of the row, so a bad
                    // value in a row tied to two layouts can be reported once per layout.
                    foreach (var projectPresetLayout in projectPresetLayoutList)
                    {
                        foreach (PresetTableDefinition definition in mPresetTable.UserDefinitions)
                        {
                            try
                            {
                                // InvariantCulture keeps numbers and dates in one text form
                                // whatever the user's regional settings are, so validation sees
                                // the same string on every machine.
                                string dataString = Convert.ToString(rowView[definition.Name], CultureInfo.InvariantCulture);
                                Layout layout = projectPresetLayout.GetLayout();
                                IList<LayoutItemField> fields = PresetTable.GetPresetTableReferenceField(layout, definition);
                                // A definition is validated only when some field of this layout
                                // refers to it. In numeric barcode search mode, a definition with
                                // the Number attribute is validated even when no field refers to
                                // it.
                                if (fields.Count > 0 || (mProject.SearchBarcodeModeValue == SearchBarcodeModes.Numeric && definition.GrantAttribute == GrantAttributeTypes.Number))
                                {
                                    foreach (LayoutItemField field in fields)
                                    {
                                        // For a non-empty print-quantity value, Int32.Parse
                                        // normalizes the text, so '007' becomes '7' before
                                        // validation. Text that is not an integer is left as
                                        // typed, and both continue statements move on to the next
                                        // field, not the next definition. A number beyond the
                                        // Int32 range raises OverflowException, which the
                                        // FormatException catch does not take, so it reaches the
                                        // outer catch and is recorded as an error.
                                        if (field is LayoutItemPrintQuantity && !String.IsNullOrEmpty(dataString))
                                        {
                                            // 印刷物数は数値に変換できる場合のみ正規化し、変換できない場合はそのままチェックする。
                                            try
                                            {
                                                // The normalized text replaces dataString for this
                                                // definition, so ValidateInputValue below checks the
                                                // parsed form rather than what the cell holds.
                                                dataString = Int32.Parse(dataString).ToString();
                                            }
                                            catch (FormatException)
                                            {
                                                continue;
                                            }
                                            continue;
                                        }
                                    }
                                    // 空でも NULL でもデータが入っていればバーコードで弾かれるか規格属性で弾かれるようになってるはず
                                    definition.ValidateInputValue(dataString);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception from reading, looking up or validating a value
                                // becomes one error entry. The entry carries the one-based row
                                // number and the definition's display name, and checking goes on
                                // with the next definition, so all problems in the row are
                                // collected at once.
                                PresetTableDataException errorExceptionWithData = new PresetTableDataException(rowIndex + 1, MessageSeverity.Error, string.Empty, string.Empty, definition.DisplayName, ex.Message, ex);
                                errors.Add(errorExceptionWithData);
                            }
                        }
                    }
                }

                // エラーが見つかった場合は、エラーダイアログで表示する
                if (errors.Count > 0)
                {
                    // When errors were found the user may answer Yes to preview anyway. Clearing
                    // the list then skips the error dialog, and the preview is built with the
                    // faulty values.
                    DialogResult result = MessageBox.Show(MessageString.PresetTableDataErrorPreviewConfirmation, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result == DialogResult.Yes)
                        errors.Clear();
                }

                if (errors.Count > 0)
                {
                    // Answering No shows the collected errors without the two options the call
                    // switches off, and cancels the preview by returning null.
                    ShowErrorDialog(errors, false, false);
                    return null;
                }

                // プレビュー用のレイアウトを作成
                List<ProjectLayout> projectLayouts = new List<ProjectLayout>();
                // Layouts are filled only after validation succeeded or the user chose to go on,
                // so no preview is built for a row the user rejected.
                if (projectPresetLayoutList != null)
                {
                    foreach (var projectPresetLayout in projectPresetLayoutList)
                    {
                        // SetDataToPresetLayout returns the layout filled with this row's data in
                        // Preview edit mode. One entry is added per matching layout, in the order
                        // of projectPresetLayoutList.
                        ProjectPresetLayout tempProjectPresetLayout = mPresetTable.SetDataToPresetLayout(rowView.Row, projectPresetLayout, LayoutItem.EditMode.Preview);
                        projectLayouts.Add(tempProjectPresetLayout);
                    }
                }
                else
                {
                    // Without a matching layout, null is passed, and whatever
                    // SetDataToPresetLayout builds from it becomes the only preview entry.
                    ProjectPresetLayout tempProjectPresetLayout = mPresetTable.SetDataToPresetLayout(rowView.Row, null, LayoutItem.EditMode.Preview);
                    projectLayouts.Add(tempProjectPresetLayout);
                }

                // プレビュー レイアウトを初期選択するインデックスを特定
                int selectedIndex = 0;
                // Only in multiple-layout mode can the row name a default layout to show first. In
                // every other case the first entry, index 0, is selected.
                if (mProject.SelectMultipleLayoutValue)
                {

                    DataColumn dataLayoutNo = null;
                    // The column is found by an exact ColumnName match. When the table has no such
                    // column, the first layout stays selected.
                    foreach (DataColumn column in rowView.Row.Table.Columns)
                    {
                        if (column.ColumnName == "{05597625-E67D-41bc-B400-D0D4400F6C0F}")
                        {
                            dataLayoutNo = column;
                            break;
                        }
                    }

                    if (dataLayoutNo != null)
                    {
                        // The cell is split on '|' and only the first part goes to
                        // ParseDefaultLayout. Split always returns at least one element, so index
                        // 0 exists even for an empty or DBNull cell.
                        string layoutIdString = rowView.Row[dataLayoutNo].ToString();
                        string[] layoutIdStringArray = layoutIdString.Split('|');
                        int selectedLayoutNo = PresetTableDataEntryHelper.ParseDefaultLayout(layoutIdStringArray[0]);

                        // 初期選択するインデックスを決める
                        int tempSelectedIndex = projectLayouts.IndexOf(projectLayouts.Find(delegate(ProjectLayout i) { return i.No == selectedLayoutNo; }));

                        // インデックスが見つかれば、そのインデックスを返す。見つからなければ、0
                        if (tempSelectedIndex < 0)
                        {
                            tempSelectedIndex = 0;
                        }
                        else
                        {
                            selectedIndex = tempSelectedIndex;
                        }
                    }
                }

                // プレビュー レイアウトを作成して返す
                return new PreviewLayout(selectedIndex, projectLayouts);
            }
            catch (DataSetException ex)
            {
                // A DataSetException raised while reading or filling the row is reported with its
                // own message as a warning, and the preview is cancelled.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }
        #endregion

        #region 表示用文字列列挙のリストが必要なプレゼット テーブル データを表示のための文字列から登録コードへ変換

        /// <summary>
        /// プリセットテーブルのデータの中で、名前が入ったものを登録コードに変換します。
        /// </summary>
        /// <param name="dataTable">プリセットテーブルのデータ</param>
        private void ConvertPresetLayoutNameToNumber(DataTable dataTable)
        {
            // Nothing is converted until a preset table is loaded that has a layout-number
            // definition. The method then rewrites that one column in place for every row that is
            // not deleted.
            if (mPresetTable == null)
            {
                return;
            }

            // GetDefinition returns null when the table has no layout-number column, in which case
            // there is nothing to convert.
            PresetTableDefinition definition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.LayoutNo);
            if (definition == null)
            {
                return;
            }

            foreach (DataRow row in dataTable.Rows)
            {
                // Deleted rows are skipped because reading the current values of a deleted DataRow
                // throws DeletedRowInaccessibleException.
                if (row.RowState != DataRowState.Deleted)
                {
                    // BeginEdit and EndEdit bracket each row, so change events and constraint
                    // checks for the row run once at EndEdit rather than during the rewrite.
                    row.BeginEdit();
                    string layoutNameString = Convert.ToString(row[definition.Name], CultureInfo.InvariantCulture);
                    if (!String.IsNullOrEmpty(layoutNameString))
                    {
                        string layoutNumberString;
                        // In multiple-layout mode the cell holds 'selected|default'. Only the
                        // selected part is a name to convert; the part after the bar is kept as it
                        // is. For example, if PresetLayoutStrings maps 3 to 'L3', 'L3|5' becomes
                        // '3|5'.
                        if (mProject.SelectMultipleLayoutValue)
                        {
                            string[] layoutNameSplitString = layoutNameString.Split('|');

                            // 2つ以上のレイアウトの格納を許可している場合
                            if (layoutNameSplitString.Length > 1)
                            {
                                // 新規格の場合
                                // レイアウト名→レイアウト番号
                                // デフォルト名→デフォルトレイアウトNo
                                // 選択レイアウト,デフォルトの二つ格納
                                // 例     レイアウト3|デフォルト3
                                layoutNumberString = ConvertPresetLayoutNameToNumber(layoutNameSplitString[0]) +
                                                     "|" + layoutNameSplitString[1];
                            }
                            else
                            {
                                // A multiple-layout value without a bar is converted alone and
                                // gets no default part, so 'L3' becomes just '3'.
                                layoutNumberString = ConvertPresetLayoutNameToNumber(layoutNameSplitString[0]);
                            }
                        }
                        else
                        {
                            // With a single layout per row the whole cell is one name and is
                            // converted as a unit, bars included.
                            layoutNumberString = ConvertPresetLayoutNameToNumber(layoutNameString);
                        }
                        // The converted text replaces the cell even when no name matched, in which
                        // case it equals the original text.
                        row[definition.Name] = layoutNumberString;
                    }
                    row.EndEdit();
                }
            }
        }

        /// <summary>
        /// プリセットテーブルのデータの中で、文字列のものを登録コードに変換します。
        /// </summary>
        /// <param name="layoutNameString">プリセットテーブルのデータ</param>
        /// <returns>変換した文字列</returns>
        private string ConvertPresetLayoutNameToNumber(string layoutNameString)
        {
            string layoutNumberString = null;
            // A linear search over PresetLayoutStrings returns the key of the first entry whose
            // text equals the name exactly, with case counted. Text that matches no entry is
            // returned unchanged, so a value that is already a number passes through unless some
            // layout's name is that same digit text.
            foreach (KeyValuePair<int, string> pair in PresetLayoutStrings)
            {
                if (layoutNameString == pair.Value)
                {
                    layoutNumberString = pair.Key.ToString(CultureInfo.InvariantCulture);
                    break;
                }
            }
            // A null result here means no entry matched, not that the input was null. The input is
            // returned as it came.
            if (layoutNumberString == null)
            {
                // 見つからなかったので、そのまま置き換える
                layoutNumberString = layoutNameString;
            }

            return layoutNumberString;
        }

        /// <summary>
        /// プリセットテーブルのデータの中で、登録コードが入ったものを名前に変換します。
        /// </summary>
        /// <param name="dataTable">プリセットテーブルのデータ</param>
        private void ConvertPresetLayoutNumberToName(DataTable dataTable)
        {
            // This is the inverse of ConvertPresetLayoutNameToNumber, with one difference in
            // multiple-layout mode. A value without a bar gains a default part equal to its own
            // number, so '3' becomes 'L3|3', and converting that back gives '3|3', not '3'.
            if (mPresetTable == null)
            {
                return;
            }

            PresetTableDefinition definition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.LayoutNo);
            if (definition == null)
            {
                return;
            }

            foreach (DataRow row in dataTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    row.BeginEdit();
                    string layoutNameString = Convert.ToString(row[definition.Name], CultureInfo.InvariantCulture);
                    if (!String.IsNullOrEmpty(layoutNameString))
                    {
                        string layoutNumberString;
                        // The same SelectMultipleLayoutValue switch as in the name-to-number pass
                        // decides whether the cell is treated as 'selected|default' or as one
                        // value.
                        if (mProject.SelectMultipleLayoutValue)
                        {
                            // 2つ以上のレイアウトの格納を許可している場合
                            string[] layoutNameSplitString = layoutNameString.Split('|');
                            // For a value with a bar, only the first part is translated and the
                            // rest after the first bar is appended unchanged, so '3|5' becomes
                            // 'L3|5'.
                            if (layoutNameSplitString.Length > 1)
                            {
                                // 新規格の場合
                                layoutNumberString = ConvertPresetLayoutNumberToName(layoutNameSplitString[0]) +
                                                     "|" + layoutNameSplitString[1];
                            }
                            else
                            {
                                // 旧規格データ
                                // 選択レイアウト欄,デフォルト列の2列追加する
                                layoutNumberString = ConvertPresetLayoutNumberToName(layoutNameString) +
                                                     "|" + layoutNameString;
                            }
                        }
                        else
                        {
                            layoutNumberString = ConvertPresetLayoutNumberToName(layoutNameString);
                        }
                        row[definition.Name] = layoutNumberString;
                    }
                    row.EndEdit();
                }
            }
        }

        /// <summary>
        /// プリセットテーブルのデータの中で、登録番号が入ったものを名前に変換します。
        /// </summary>
        /// <param name="layoutNumberString">プリセットテーブルのデータ</param>
        /// <returns>変換した文字列</returns>
        private string ConvertPresetLayoutNumberToName(string layoutNumberString)
        {
            string layoutNameString = null;
            try
            {
                int layoutNumber;
                // NumberStyles.None accepts digits only. Text with a sign, spaces or separators,
                // such as '-1' or ' 2', fails the parse and is returned unchanged.
                bool result = Int32.TryParse(layoutNumberString, NumberStyles.None, CultureInfo.InvariantCulture, out layoutNumber);
                if (result)
                {
                    // An exception from this lookup, such as for a number PresetLayoutStrings
                    // cannot resolve, is swallowed by the catch below and also leads to returning
                    // the input text.
                    layoutNameString = PresetLayoutStrings[layoutNumber];
                }
                else
                {
                    layoutNameString = null;
                }
            }
            catch
            {
                layoutNameString = null;
            }
            // Both a failed parse and a failed lookup end here, so the cell keeps its number text
            // instead of becoming empty.
            if (layoutNameString == null)
            {
                // 見つからなかったので、そのまま置き換える
                layoutNameString = layoutNumberString;
            }

            return layoutNameString;
        }
        #endregion


        #region 物流ロット(親マスタ) EH3版設計/製造部分

        /// <summary>
        /// プリセットテーブルのデータの中で、名前が入ったものを物流ロット(親マスタ)登録番号に変換します。
        /// </summary>
        /// <param name="dataTable">プリセットテーブルのデータ</param>
        private void ConvertContainMasterNameToRegNumber(DataTable dataTable)
        {
            // These conversions run only when the preset table uses a container master. Otherwise,
            // or before a table is loaded, the column is left as stored.
            if (mPresetTable == null || !mPresetTable.IsUseContainMaster)
            {
                //物流ロット(親マスタ) 必須でない場合
                //初期化処理が済んでいない場合
                return;
            }

            PresetTableDefinition definition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.ContainerMaster);
            if (definition == null)
            {
                return;
            }

            foreach (DataRow row in dataTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    row.BeginEdit();
                    string layoutNameString = Convert.ToString(row[definition.Name], CultureInfo.InvariantCulture);
                    if (!String.IsNullOrEmpty(layoutNameString))
                    {
                        // The whole cell is converted as one name; no splitting is done for
                        // container masters.
                        string layoutNumberString = ConvertContainMasterNameToRegNumber(layoutNameString);
                        row[definition.Name] = layoutNumberString;
                    }
                    row.EndEdit();
                }
            }
        }

        /// <summary>
        /// プリセットテーブルのデータの中で、物流ロット(親マスタ)登録名が入ったものを登録番号に変換します。
        /// </summary>
        /// <param name="containMasterNameString">物流ロット(親マスタ)登録名</param>
        /// <returns>変換した登録番号の文字列</returns>
        private string ConvertContainMasterNameToRegNumber(string containMasterNameString)
        {
            string containMasterNumberString = null;
            // This is the same exact-match linear search as for layout names, over
            // ContainerMasterStrings. The first matching entry wins, and unknown names are kept as
            // they are.
            foreach (KeyValuePair<int, string> pair in ContainerMasterStrings)
            {
                if (containMasterNameString == pair.Value)
                {
                    containMasterNumberString = pair.Key.ToString(CultureInfo.InvariantCulture);
                    break;
                }
            }
            if (containMasterNumberString == null)
            {
                //見つからなかったので、そのまま置き換える
                containMasterNumberString = containMasterNameString;
            }

            return containMasterNumberString;
        }

        /// <summary>
        /// プリセットテーブルのデータの中で、物流ロット(親マスタ)登録番号が入ったものを名前に変換します。
        /// </summary>
        /// <param name="dataTable">プリセットテーブルのデータ</param>
        private void ConvertContainMasterRegNoToName(DataTable dataTable)
        {
            // The number-to-name pass has the same guard as its inverse, so both directions are
            // skipped together when container masters are not in use.
            if (mPresetTable == null || !mPresetTable.IsUseContainMaster)
            {
                return;
            }

            PresetTableDefinition definition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.ContainerMaster);
            if (definition == null)
            {
                return;
            }

            foreach (DataRow row in dataTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    row.BeginEdit();
                    string layoutNameString = Convert.ToString(row[definition.Name], CultureInfo.InvariantCulture);
                    if (!String.IsNullOrEmpty(layoutNameString))
                    {
                        // Non-empty cells are replaced by the registered name, or by their own
                        // text when the number is unknown. Empty cells are left empty.
                        string layoutNumberString = ConvertContainMasterRegNumberToName(layoutNameString);
                        row[definition.Name] = layoutNumberString;
                    }
                    row.EndEdit();
                }
            }
        }

        /// <summary>
        /// プリセットテーブルのデータの中で、物流ロット(親マスタ)登録番号を名前に変換します。
        /// 存在しない番号だった場合は、番号の文字列を返します。
        /// </summary>
        /// <param name="containerMasterRegistorationNoString">物流ロット(親マスタ)登録番号</param>
        /// <returns>変換したロット名</returns>
        private string ConvertContainMasterRegNumberToName(string containerMasterRegistorationNoString)
        {
            string layoutNameString = null;
            try
            {
                int regNumber;
                // As with layouts, NumberStyles.None limits input to plain digits, so any other
                // text fails the parse and is returned unchanged.
                bool result = Int32.TryParse(containerMasterRegistorationNoString, NumberStyles.None, CultureInfo.InvariantCulture, out regNumber);
                if (result)
                {
                    // If the lookup throws, the catch below sets null, and the registration number
                    // text is returned instead of a name.
                    layoutNameString = ContainerMasterStrings[regNumber];
                }
                else
                {
                    layoutNameString = null;
                }
            }
            catch
            {
                layoutNameString = null;
            }
            if (layoutNameString == null)
            {
                //見つからなかったので、そのまま置き換える
                layoutNameString = containerMasterRegistorationNoString;
            }
            return layoutNameString;
        }
        #endregion

        #region ストア テーブルが使われている場合はストア テーブルに関する変換を行います
        /// <summary>
        /// プリセットテーブルのデータの中で、名前が入ったものをストア番号に変換します。
        /// </summary>
        /// <param name="dataTable">プリセットテーブルのデータ</param>
        private void ConvertPresetStoreNameToNumber(DataTable dataTable)
        {
            // This works on the delivery-destination column, whose cell may list several stores
            // separated by commas.
            if (mPresetTable == null)
            {
                return;
            }

            // A table without a delivery-destination definition has no store column, so there is
            // nothing to convert.
            PresetTableDefinition definition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.DeliveryDestination);
            if (definition == null)
            {
                return;
            }

            foreach (DataRow row in dataTable.Rows)
            {
                // The column check inside this block returns from the whole method, not only from
                // this row. Since all rows share one table, the check gives the same answer for
                // each row, and a table lacking the column is left untouched.
                if (row.RowState != DataRowState.Deleted)
                {
                    //格納しているカラムがない場合は処理を行わない
                    if (!row.Table.Columns.Contains(definition.Name))
                        return;

                    row.BeginEdit();
                    string storeString = Convert.ToString(row[definition.Name], CultureInfo.InvariantCulture);
                    //書式チェック修正範囲
                    if (!string.IsNullOrEmpty(storeString))
                    {
                        // Each comma-separated part goes through ParseSquareBracketSplit and is
                        // written back as integer text, so the stored form is a comma-joined list
                        // of numbers.
                        string[] storeSplitString = storeString.Split(',');
                        //2つ以上のストア格納を許可している場合
                        if (storeSplitString.Length > 1)
                        {
                            // The first part is converted before the loop so that the commas go
                            // between entries only, with none at the start or end.
                            int store = PresetTableDataEntryHelper.ParseSquareBracketSplit(storeSplitString[0]);
                            storeString = store.ToString();

                            for (int i = 1; i < storeSplitString.Length; i++)
                            {
                                storeString += ",";
                                int storeNumber = PresetTableDataEntryHelper.ParseSquareBracketSplit(storeSplitString[i]);
                                storeString += storeNumber.ToString();
                            }
                        }
                        else
                        {
                            // A single entry for which ParseSquareBracketSplit returns 0 is stored
                            // as an empty string, while a 0 inside a list is kept. For example,
                            // two parts parsed as 0 and 5 give '0,5'.
                            int storeSplitStringToInt = PresetTableDataEntryHelper.ParseSquareBracketSplit(storeSplitString[0]);
                            storeString = storeSplitStringToInt == 0 ? String.Empty : storeSplitStringToInt.ToString();
                        }
                        row[definition.Name] = storeString;
                    }
                    //書式チェック修正範囲
                    row.EndEdit();
                }
            }
        }

        /// <summary>
        /// プリセットテーブルのデータの中で、ストア番号が入ったものを名前に変換します。
        /// </summary>
        /// <param name="dataTable">プリセットテーブルのデータ</param>
        private void ConvertStoreTableNumberToName(DataTable dataTable)
        {
            if (mPresetTable == null)
            {
                return;
            }

            PresetTableDefinition definition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.DeliveryDestination);
            if (definition == null)
            {
                return;
            }

            foreach (DataRow row in dataTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    //格納しているカラムがない場合は処理を行わない
                    if (!row.Table.Columns.Contains(definition.Name))
                        return;

                    row.BeginEdit();
                    // This is the reverse of the store name-to-number pass: each stored number is
                    // shown as its store text.
                    string storeString = Convert.ToString(row[definition.Name], CultureInfo.InvariantCulture);
                    
                    //書式チェック修正範囲
                    if (!string.IsNullOrEmpty(storeString))
                    {
                        // Each comma-separated number is mapped separately, so '1,2' becomes the
                        // text for store 1, a comma, and the text for store 2. Parts with no entry
                        // keep their number text.
                        string[] storeSplitString = storeString.Split(',');
                        //2つ以上のストア格納を許可している場合
                        if (storeSplitString.Length > 1)
                        {
                            storeString = ConvertStoreTableNumberToName(storeSplitString[0]);

                            for (int i = 1; i < storeSplitString.Length; i++)
                            {
                                storeString += ",";
                                storeString += ConvertStoreTableNumberToName(storeSplitString[i]);
                            }
                        }
                        else
                        {
                            storeString = ConvertStoreTableNumberToName(storeString);
                        }
                    }
                    else
                    {
                        // An empty or null cell is shown as the localized all-stores text. The
                        // value is written back here too, so after this pass every non-deleted row
                        // holds non-empty display text.
                        storeString = SylaRio.Language.Strings.PresetTableTargetAllStoreTable;
                    }
                    //書式チェック修正範囲
                    row[definition.Name] = storeString;
                    row.EndEdit();
                }
            }
        }

        /// <summary>
        /// プリセットテーブルのデータの中で、ストア番号を名前に変換します。
        /// 存在しない番号だった場合は、番号の文字列を返します。
        /// </summary>
        /// <param name="storeTableNoString">ストアテーブルのテーブル番号文字列</param>
        /// <returns>変換したストア名</returns>
        private string ConvertStoreTableNumberToName(string storeTableNoString)
        {
            string layoutNameString = null;
            try
            {
                int storeCodeNumber;
                // Only plain digit text parses, under NumberStyles.None, so text with a sign,
                // spaces or separators is returned unchanged.
                bool result = Int32.TryParse(storeTableNoString, NumberStyles.None, CultureInfo.InvariantCulture, out storeCodeNumber);
                if (result)
                {
                    // RegistrationNoAndDataString(0) supplies the display text. Any exception from
                    // this lookup is caught below, and the number text is kept.
                    layoutNameString = StoreTableStrings[storeCodeNumber].RegistrationNoAndDataString(0);
                }
                else
                {
                    layoutNameString = null;
                }
            }
            catch
            {
                layoutNameString = null;
            }
            if (layoutNameString == null)
            {
                // 見つからなかったので、そのまま置き換える
                layoutNameString = storeTableNoString;
            }

            return layoutNameString;
        }
        #endregion


        #region 検索と置き換え

        /// <summary>
        /// 指定した行、列のセルを検索するセルとして取得します。
        /// 定義が見つからない場合は null を戻します。
        /// </summary>
        /// <param name="rowIndex">行の番号</param>
        /// <param name="columnIndex">列の番号</param>
        /// <param name="serchPresetTableDefinitionTypes">検索するフィールドの定義</param>
        /// <returns>検索するセル</returns>
        private DataGridViewCell GetSearchCell(int rowIndex, int columnIndex, PresetTableDefinitionTypes serchPresetTableDefinitionTypes)
        {
            // Returns null when no preset table is loaded or the table lacks a definition of the
            // requested type, so search callers must handle a missing cell.
            if (mPresetTable == null)
            {
                return null;
            }

            PresetTableDefinition definition = mPresetTable.GetDefinition(serchPresetTableDefinitionTypes);
            if (definition == null)
            {
                //プリセットテーブルにレイアウトNoが存在しないファイルの検索ではnullがかえってくる場合がある
                return null;
            }

            // The requested field is found differently in each mode, because grid rows and columns
            // swap roles between List and Page mode.
            switch (InputMode)
            {
                case PresetTableDataInputModes.List:
                    // In List mode the cell is found by the definition's column name and rowIndex;
                    // columnIndex is not used.
                    return dataGridViewPresetTableData[definition.Name, rowIndex];
                case PresetTableDataInputModes.Page:
                    // Page mode has one grid row per definition. The definition's column position
                    // in the bound DataTable therefore serves as the grid row index, and
                    // columnIndex picks the grid column.
                    DataTable dataTable = bindingSource.DataSource as DataTable;
                    if (dataTable == null)
                    {
                        //プリセットテーブルにレイアウトNoが存在しないファイルの検索ではここに入る。
                        return null;
                    }

                    DataColumnCollection columns = dataTable.Columns;
                    // columns[definition.Name] gives null for a name the table lacks. A negative
                    // index leads to the null return below.
                    int indexOfLayoutColumn = columns.IndexOf(columns[definition.Name]);
                    if (indexOfLayoutColumn >= 0)
                    {
                        return dataGridViewPresetTableData[columnIndex, indexOfLayoutColumn];
                    }
                    return null;
            }

            // Any other input mode has no searchable cell.
            return null;
        }
        #endregion

        /// <summary>
        /// Looks up the store display text with a null check on StoreTableStrings and a ContainsKey
        /// test, so there is no exception path. Any miss falls back to the plain number text; for
        /// example, 12 with no entry gives '12'.
        /// </summary>
        private string ConvartStoreTableNumberToStoreTableStrings(int storeTableNumber)
        {
            //ストア設定ファイルより該当ストア表示文字列取得
            string storeTableNumberReturnString = null;

            // Both conditions must hold. A missing store table and an unknown number take the same
            // fallback.
            if (StoreTableStrings != null && StoreTableStrings.ContainsKey(storeTableNumber))
                storeTableNumberReturnString = StoreTableStrings[storeTableNumber].RegistrationNoAndDataString(0);
            else
                storeTableNumberReturnString = storeTableNumber.ToString();

            return storeTableNumberReturnString;
        }


        /// <summary>
        /// グリッドビューのセルの色を変更する
        /// List表示モードにて使用
        /// QRForm表示中のみの機否対商品とバーコードの入力不可が重なった場合バーコードの入力不可を優先するNG
        /// </summary>
        /// <param name="e">セルの書式のイベント内容</param>
        public void CellColorSettingMode(DataGridViewCellPaintingEventArgs e, CellColorSetting value)
        {
            // Maps the setting to one of the form's color fields through e.CellStyle, which
            // affects only this painting of the cell. mDefaultColor and any other value match no
            // case and leave the style as it is.
            CellColorSetting paintValue = value;

            switch (paintValue) //QRForm表示中のみの機否対商品とバーコードの入力不可が重なった場合バーコードの入力不可を優先
            {
                case CellColorSetting.mImportErrorBackGoroundCellColor:
                    e.CellStyle.BackColor = mImportErrorBackGoroundCellColor;
                    break;
                case CellColorSetting.mNotWritableBackGoroundCellColor:
                    e.CellStyle.BackColor = mNotWritableBackGoroundCellColor;
                    break;
                case CellColorSetting.mCellColorGray:
                    e.CellStyle.BackColor = mCellColorGray;
                    break;
                case CellColorSetting.mCellColorWhite:
                    e.CellStyle.BackColor = mCellColorWhite;
                    break;
            }
        }

        /// <summary>
        /// グリッドビューのセルの色を変更する
        /// Page表示モードにて使用
        /// QRForm表示中のみの機否対商品とバーコードの入力不可が重なった場合バーコードの入力不可を優先するNG
        /// </summary>
        /// <param name="cell">色を変更するセル</param>
        public void CellColorSettingViewPageMode(DataGridViewCell cell, CellColorSetting value)
        {
            // Uses the same mapping as CellColorSettingMode but writes to the cell's own Style,
            // which stays on the cell until it is set again. This is why Page mode recolors
            // explicitly instead of during painting.
            CellColorSetting paintValue = value;

            switch (paintValue) //QRForm表示中のみの機否対商品とバーコードの入力不可が重なった場合バーコードの入力不可を優先
            {
                case CellColorSetting.mImportErrorBackGoroundCellColor:
                    cell.Style.BackColor = mImportErrorBackGoroundCellColor;
                    break;
                case CellColorSetting.mNotWritableBackGoroundCellColor:
                    cell.Style.BackColor = mNotWritableBackGoroundCellColor;
                    break;
                case CellColorSetting.mCellColorGray:
                    cell.Style.BackColor = mCellColorGray;
                    break;
                case CellColorSetting.mCellColorWhite:
                    cell.Style.BackColor = mCellColorWhite;
                    break;
            }
        }




        #region セル背景色の変更

        /// <summary>
        /// ページ表示モードで 行単位でセルの色を変更する
        /// プリセットテーブルの設計、特注品で。背景色の変更ロジックがUpdateListCellColorメソッドのロジックと異なる
        /// </summary>
        /// <param name="position">対象行の先頭行からの相対位置</param>
        private void UpdatePageCellColor(int position)
        {
            // Does nothing outside Page mode. Each grid row stands for definition
            // AllDefinitions[row.Index] of the current data row, and position selects that data
            // row's entries in mImportErrorDictionary and IsCellEnabled. Colors follow a strict
            // priority: not-writable definition, import error, availability false, delivery start
            // date, delivery end date, then gray or white from IsCellEnabled.
            try
            {
                if (InputMode != PresetTableDataInputModes.Page)
                {
                    return;
                }

                // The current item may be null, for example with no rows; the value-based checks
                // below are then skipped and only definition-level colors apply.
                DataRowView rowView = bindingSource.Current as DataRowView;

                foreach (DataGridViewRow row in dataGridViewPresetTableData.Rows)
                {
                    // mDefaultColor means no color has been decided yet. Each later check runs
                    // only while the setting is still mDefaultColor, and the final step replaces
                    // it with gray or white, so mDefaultColor never reaches the painter.
                    CellColorSetting innerCellColorSetting = CellColorSetting.mDefaultColor;

                    //データの入力不可
                    if (mPresetTable.AllDefinitions[row.Index].IsNotWriteble)
                    {
                        innerCellColorSetting = CellColorSetting.mNotWritableBackGoroundCellColor;
                    }

                    //エラー
                    if (innerCellColorSetting == CellColorSetting.mDefaultColor
                        && mImportErrorDictionary.ContainsKey(position)
                        && mImportErrorDictionary[position].Contains(row.Index))
                    {
                        // The error dictionary is keyed by data-row index and holds the indices of
                        // failed definitions. Here the key is the page position and the value
                        // tested is the grid row, which stands for the definition.
                        innerCellColorSetting = CellColorSetting.mImportErrorBackGoroundCellColor;
                    }

                    //機否対商品
                    if (innerCellColorSetting == CellColorSetting.mDefaultColor)
                    {
                        PresetTableDefinition definition = mPresetTable.AllDefinitions[row.Index];
                        if (definition.DefinitionType == PresetTableDefinitionTypes.DeliveryAvailability
                            && rowView != null)
                        {
                            // Only an actual false Boolean marks the availability cell with the
                            // not-writable color. DBNull, true and non-Boolean values fall through
                            // to the next checks.
                            object makeOrRejectValue = rowView.Row[definition.Name];
                            if (makeOrRejectValue != null
                                && makeOrRejectValue is Boolean
                                && !(Boolean)makeOrRejectValue)
                            {
                                innerCellColorSetting = CellColorSetting.mNotWritableBackGoroundCellColor;
                            }
                        }
                    }

                    //納品開始日の色変更
                    if (innerCellColorSetting == CellColorSetting.mDefaultColor)
                    {
                        // The delivery end date is taken to be the definition right after the
                        // start date, at row.Index + 1. When both dates are filled and the start
                        // is later than the end, the cell gets the error color; otherwise
                        // deliveryStartDateDifferenceCheck decides on the not-writable color. That
                        // check also decides when only the start is filled.
                        PresetTableDefinition difinitionStart = mPresetTable.AllDefinitions[row.Index];
                        if (difinitionStart.DefinitionType == PresetTableDefinitionTypes.DeliveryStartDate
                            && rowView != null)
                        {
                            object deliveryStartDateValue = rowView.Row[difinitionStart.Name];
                            if (deliveryStartDateValue != System.DBNull.Value
                                && !string.IsNullOrEmpty(deliveryStartDateValue.ToString()))
                            {
                                
                                // If any step here throws, for example on a date that
                                // DateTime.Parse cannot read in the current culture, the catch
                                // returns from the whole method. This row and every later row then
                                // keep their previous colors, and no message is shown.
                                try
                                {
                                    PresetTableDefinition difinitionEnd = mPresetTable.AllDefinitions[row.Index + 1];
                                    object deliveryEndDateValue = rowView.Row[difinitionEnd.Name];

                                    //開始、完了が入力されているとき
                                    if (deliveryEndDateValue != System.DBNull.Value
                                        && !string.IsNullOrEmpty(deliveryEndDateValue.ToString()))
                                    { 
                                        DateTime startTime = DateTime.Parse(deliveryStartDateValue.ToString());
                                        DateTime endTime = DateTime.Parse(deliveryEndDateValue.ToString());

                                        if (startTime.CompareTo(endTime) > 0)
                                        {
                                            innerCellColorSetting = CellColorSetting.mImportErrorBackGoroundCellColor;
                                        }
                                        else if (deliveryStartDateDifferenceCheck(deliveryStartDateValue))
                                        {
                                            innerCellColorSetting = CellColorSetting.mNotWritableBackGoroundCellColor;
                                        }
                                    }
                                        //開始のみ入力されているとき
                                    else if (deliveryStartDateDifferenceCheck(deliveryStartDateValue))
                                    {
                                        innerCellColorSetting = CellColorSetting.mNotWritableBackGoroundCellColor;
                                    }
                                }
                                catch
                                {
                                    return;
                                }
                            }
                        }
                    }

                    //納品完了日の色変更
                    if (innerCellColorSetting == CellColorSetting.mDefaultColor)
                    {
                        // This mirrors the start-date check from the end-date side. The start is
                        // taken to be the definition just before, at row.Index - 1, an end earlier
                        // than the start gets the error color, and deliveryEndDateDifferenceCheck
                        // decides on the not-writable color when the dates are in order or only
                        // the end is filled.
                        PresetTableDefinition difinitionEnd = mPresetTable.AllDefinitions[row.Index];
                        if (difinitionEnd.DefinitionType == PresetTableDefinitionTypes.DeliveryEndDate
                            && rowView != null)
                        {
                            object deliveryEndDateValue = rowView.Row[difinitionEnd.Name];
                            if (deliveryEndDateValue != System.DBNull.Value
                                && !string.IsNullOrEmpty(deliveryEndDateValue.ToString()))
                            {
                                try
                                {
                                    PresetTableDefinition difinitionStart = mPresetTable.AllDefinitions[row.Index - 1];
                                    object deliveryStartDateValue = rowView.Row[difinitionStart.Name];

                                    //開始、完了が入力されているとき
                                    if (deliveryStartDateValue != System.DBNull.Value
                                        && !string.IsNullOrEmpty(deliveryStartDateValue.ToString()))
                                    {
                                        DateTime startTime = DateTime.Parse(deliveryStartDateValue.ToString());
                                        DateTime endTime = DateTime.Parse(deliveryEndDateValue.ToString());

                                       if (endTime.CompareTo(startTime) < 0)
                                        {
                                            innerCellColorSetting = CellColorSetting.mImportErrorBackGoroundCellColor;
                                        }
                                        else if (deliveryEndDateDifferenceCheck(deliveryEndDateValue))
                                        {
                                            innerCellColorSetting = CellColorSetting.mNotWritableBackGoroundCellColor;
                                        }
                                    }
                                        //完了のみ入力されているとき
                                    else if (deliveryEndDateDifferenceCheck(deliveryEndDateValue))
                                    {
                                        innerCellColorSetting = CellColorSetting.mNotWritableBackGoroundCellColor;
                                    }
                                }
                                catch
                                {
                                    return;
                                }
                            }
                        }
                    }


                    //入力可否
                    if (innerCellColorSetting == CellColorSetting.mDefaultColor)
                    {
                        // Only cells no earlier rule has claimed fall back to IsCellEnabled:
                        // disabled cells become gray and enabled ones white.
                        bool isCellEnabled = IsCellEnabled(position, row.Index);
                        if (!isCellEnabled)
                        {
                            innerCellColorSetting = CellColorSetting.mCellColorGray;
                        }
                        else
                        {
                            innerCellColorSetting = CellColorSetting.mCellColorWhite;
                        }
                    }

                    // Only the first cell of each grid row receives the color, through its
                    // persistent Style.
                    CellColorSettingViewPageMode(row.Cells[0], innerCellColorSetting);
                }
            }
            catch (Exception ex)
            {
                // Exceptions outside the inner date catches are shown in an error message box
                // rather than passed on to the caller.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// リスト表示モードで セルの色を変更する
        /// プリセットテーブルの設計、特注品で。背景色の変更ロジックがUpdatePageCellColorメソッドのロジックと異なる
        /// </summary>
        /// <param name="sender">送信元のオブジェクト</param>
        /// <param name="e">セルの書式のイベント内容</param>
        private void UpdateListCellColor(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Runs as a cell-painting handler in List mode, where a grid column index equals the
            // definition index in AllDefinitions and a grid row is a data row. It applies the same
            // priority chain as UpdatePageCellColor but writes only to e.CellStyle, so colors are
            // worked out again each time a cell is drawn.
            try
            {
                // Negative indices mean a header cell, which keeps its normal look.
                if (e.RowIndex < 0 || e.ColumnIndex < 0) //ヘッダ部分の書式設定時
                {
                    return;
                }

                // When the row is not bound to a DataRowView, rowView is null and the date checks
                // below are skipped.
                DataRowView rowView = dataGridViewPresetTableData.Rows[e.RowIndex].DataBoundItem as DataRowView;

                // データの入力不可設定または機否対商品がなく、DataBindingが落ち着いていない状態はエラーとなるので回避
                if (InputMode == PresetTableDataInputModes.List && mPresetTable != null)
                {
                    // The mode and null-table checks keep the handler idle in Page mode or before
                    // a table is loaded, when definitions and bindings do not line up yet.
                    CellColorSetting innerCellColorSetting = CellColorSetting.mDefaultColor;

                    //データの入力不可
                    if (mPresetTable.AllDefinitions[e.ColumnIndex].IsNotWriteble)
                    {
                        innerCellColorSetting = CellColorSetting.mNotWritableBackGoroundCellColor;
                    }
                    // Here the error dictionary is keyed by grid row, and its values are the
                    // failing column indices.
                    if (innerCellColorSetting == CellColorSetting.mDefaultColor
                        && mImportErrorDictionary.ContainsKey(e.RowIndex)
                        && mImportErrorDictionary[e.RowIndex].Contains(e.ColumnIndex))
                    {
                        innerCellColorSetting = CellColorSetting.mImportErrorBackGoroundCellColor;
                    }

                    //機否対商品
                    if (innerCellColorSetting == CellColorSetting.mDefaultColor)
                    {
                        // The availability value is read straight from the painted cell's e.Value.
                        // Only a real false, not DBNull, marks it not writable.
                        PresetTableDefinition definition = mPresetTable.AllDefinitions[e.ColumnIndex];
                        if (definition.DefinitionType == PresetTableDefinitionTypes.DeliveryAvailability
                            && e.Value != null
                            && e.Value != System.DBNull.Value
                            && e.Value is Boolean
                            && !(Boolean)e.Value)
                        {
                            innerCellColorSetting = CellColorSetting.mNotWritableBackGoroundCellColor;
                        }
                    }


                    //納品開始日の色変更
                    if (innerCellColorSetting == CellColorSetting.mDefaultColor)
                    {
                        // As in Page mode, the end date is taken to be the next definition (column
                        // + 1), and the same start-after-end and difference checks decide the
                        // color.
                        PresetTableDefinition difinitionStart = mPresetTable.AllDefinitions[e.ColumnIndex];
                        if (difinitionStart.DefinitionType == PresetTableDefinitionTypes.DeliveryStartDate
                            && rowView != null)
                        {
                            object deliveryStartDateValue = rowView.Row[difinitionStart.Name];
                            if (deliveryStartDateValue != System.DBNull.Value
                                && !string.IsNullOrEmpty(deliveryStartDateValue.ToString()))
                            {
                                try
                                {
                                    PresetTableDefinition difinitionEnd = mPresetTable.AllDefinitions[e.ColumnIndex + 1];
                                    object deliveryEndDateValue = rowView.Row[difinitionEnd.Name];

                                    //開始、完了が入力されているとき
                                    if (deliveryEndDateValue != System.DBNull.Value
                                        && !string.IsNullOrEmpty(deliveryEndDateValue.ToString()))
                                    {
                                        DateTime startTime = DateTime.Parse(deliveryStartDateValue.ToString());
                                        DateTime endTime = DateTime.Parse(deliveryEndDateValue.ToString());

                                        if (startTime.CompareTo(endTime) > 0)
                                        {
                                            innerCellColorSetting = CellColorSetting.mImportErrorBackGoroundCellColor;
                                        }
                                        else if (deliveryStartDateDifferenceCheck(deliveryStartDateValue))
                                        {
                                            innerCellColorSetting = CellColorSetting.mNotWritableBackGoroundCellColor;
                                        }
                                    }
                                    //開始のみ入力されているとき
                                    else if (deliveryStartDateDifferenceCheck(deliveryStartDateValue))
                                    {
                                        innerCellColorSetting = CellColorSetting.mNotWritableBackGoroundCellColor;
                                    }


                                }
                                catch
                                {
                                    // A failed parse or lookup returns before CellColorSettingMode
                                    // runs, so this cell is drawn with its existing style and no
                                    // message is shown.
                                    return;
                                }
                            }
                        }
                    }

                    //納品完了日の色変更
                    if (innerCellColorSetting == CellColorSetting.mDefaultColor)
                    {
                        // The end-date cell looks back one column for its start date (column - 1)
                        // and uses deliveryEndDateDifferenceCheck in place of the start-date
                        // check.
                        PresetTableDefinition difinitionEnd = mPresetTable.AllDefinitions[e.ColumnIndex];
                        if (difinitionEnd.DefinitionType == PresetTableDefinitionTypes.DeliveryEndDate
                            && rowView != null)
                        {
                            object deliveryEndDateValue = rowView.Row[difinitionEnd.Name];
                            if (deliveryEndDateValue != System.DBNull.Value
                                && !string.IsNullOrEmpty(deliveryEndDateValue.ToString()))
                            {
                                try
                                {
                                    PresetTableDefinition difinitionStart = mPresetTable.AllDefinitions[e.ColumnIndex - 1];
                                    object deliveryStartDateValue = rowView.Row[difinitionStart.Name];

                                    //開始、完了が入力されているとき
                                    if (deliveryStartDateValue != System.DBNull.Value
                                        && !string.IsNullOrEmpty(deliveryStartDateValue.ToString()))
                                    {
                                        DateTime startTime = DateTime.Parse(deliveryStartDateValue.ToString());
                                        DateTime endTime = DateTime.Parse(deliveryEndDateValue.ToString());

                                        if (endTime.CompareTo(startTime) < 0)
                                        {
                                            innerCellColorSetting = CellColorSetting.mImportErrorBackGoroundCellColor;
                                        }
                                        else if (deliveryEndDateDifferenceCheck(deliveryEndDateValue))
                                        {
                                            innerCellColorSetting = CellColorSetting.mNotWritableBackGoroundCellColor;
                                        }
                                    }
                                    //完了のみ入力されているとき
                                    else if (deliveryEndDateDifferenceCheck(deliveryEndDateValue))
                                    {
                                        innerCellColorSetting = CellColorSetting.mNotWritableBackGoroundCellColor;
                                    }
                                }
                                catch
                                {
                                    return;
                                }
                            }
                        }
                    }

                    //入力可否
                    if (innerCellColorSetting == CellColorSetting.mDefaultColor)
                    {
                        // IsCellEnabled receives the grid row and column as they are, since in
                        // List mode these equal the data row and the definition index.
                        bool isCellEnabled = IsCellEnabled(e.RowIndex, e.ColumnIndex);
                        if (!isCellEnabled)
                        {
                            innerCellColorSetting = CellColorSetting.mCellColorGray;
                        }
                        else
                        {
                            innerCellColorSetting = CellColorSetting.mCellColorWhite;
                        }
                    }

                    // e.Handled is left false, so the grid draws the cell itself using the back
                    // color set here.
                    CellColorSettingMode(e, innerCellColorSetting);
                }
            }
            catch (Exception ex)
            {
                // Any other exception during painting is reported in a message box rather than
                // escaping the paint event.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
