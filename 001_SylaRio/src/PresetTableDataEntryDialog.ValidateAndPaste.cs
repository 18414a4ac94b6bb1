/*
 * Edits the preset registration table in a grid that works in two layouts, List (one grid row per
 * record, one grid column per field) and Page (one grid row per field, with the values of the
 * record at bindingSource.Position in column 0). Typed values go through ValidateCell, which
 * converts layout and reserve master display names to numbers, validates them against the matching
 * PresetTableDefinition, and writes the value back or only repaints the affected rows. Pasted text
 * goes through PastePresetList, which appends whole records, or PastePresetPage, which fills
 * consecutive fields of the current record; both convert numbers back to display names and ask
 * before applying rows that failed to convert. PrepareToSave and PrepareToDataOutput put a
 * converted copy of the table into mPresetTable.Data and return the table they replaced.
 * RemovePreset deletes rows and re-keys mImportErrorDictionary, whose keys are grid row indices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Projects;
using SylaRio.CustomDataGrid;
using SylaRio.Language;
namespace SylaRio
{
    /// <summary>
    ///     プリセット登録データダイアログクラス
    /// </summary>
    /// <remarks>プリセット登録データをテキストファイルへ保存する</remarks>
    public partial class PresetTableDataEntryDialog : Form, ISearchReplace
    {
        #region 部品イベント

        /// <summary>
        /// In Page mode each grid row is one field and column 0 holds its value, so this swaps the
        /// value cell of the layout number row for a popup-style button cell.
        /// </summary>
        private void SetPageGridFormatForLayoutNoWhenMultipleLayout(int layoutNoIndex)
        {
            // 複数レイアウトフォーマットの切り替えデータグリットビューボタン　の作成
            var c = new DataGridViewButtonCell();
            c.FlatStyle = FlatStyle.Popup;
            dataGridViewPresetTableData[0, layoutNoIndex] = c;
        }

        /// <summary>
        /// Same pattern as the layout cell: the value cell in column 0 of the delivery destination
        /// row is replaced with a popup-style button cell.
        /// </summary>
        private void SetPageGridFormatForDeliveryDestination(int deliveryDestinationIndex)
        {
            // プリセット登録データ配信先データグリットビューボタン　の作成
            var c = new DataGridViewButtonCell();
            c.FlatStyle = FlatStyle.Popup;
            dataGridViewPresetTableData[0, deliveryDestinationIndex] = c;
        }

        /// <summary>
        /// Puts a CalendarCell into column 0 of the given field row so the delivery date value is
        /// edited through that cell type.
        /// </summary>
        private void SetPageGridFormatForCallenderCell(int index)
        {
            // 配信日カレンダーデータグリットビュー　の作成
            var cal = new CalendarCell();
            dataGridViewPresetTableData[0, index] = cal;
        }

        /// <summary>
        ///     登録データレイアウトコンボボックらアイテム作成
        /// </summary>
        /// <param name="dataView">表内容</param>
        /// <returns>登録データレイアウトコンボボックらアイテム</returns>
        private object[] GetLayoutComboBoxItemCollection(DataView dataView)
        {
            // Distinct layout values in order of first appearance; for example, rows holding "1",
            // "2", "1" give { "1", "2" }. If the table has no LayoutNo definition, an empty array
            // is returned.
            var collection = new List<string>();
            PresetTableDefinition definition = mPresetTable.GetDefinition(
                PresetTableDefinitionTypes.LayoutNo);
            if (definition != null)
            {
                foreach (DataRowView rowView in dataView)
                {
                    // Convert.ToString turns a DBNull cell into an empty string, so every empty
                    // cell collapses into a single "" item.
                    var columnValue = Convert.ToString(rowView.Row[definition.Name], CultureInfo.InvariantCulture);
                    if (!collection.Contains(columnValue))
                    {
                        collection.Add(columnValue);
                    }
                }
            }

            // Copies the list into an object[] of the same length; the order is unchanged.
            int collectionCount = collection.Count;
            {
                var items = new object[collectionCount];
                {
                    for (int index = 0; index < collectionCount; index++)
                    {
                        items[index] = collection[index];
                    }

                    return items;
                }
            }
        }

        /// <summary>
        /// リザーブマスタ登録番号コンボボックらアイテム作成
        /// </summary>
        /// <param name="dataView">表内容</param>
        /// <returns> リザーブマスタ登録番号コンボボックらアイテム</returns>
        private object[] GetContainerMasterComboBoxItemCollection(DataView dataView)
        {
            // Same distinct, first-seen-order collection as the layout items, but over the
            // ContainerMaster column. It returns an empty array when that definition is absent.
            var collection = new List<string>();
            PresetTableDefinition definition = mPresetTable.GetDefinition(
                PresetTableDefinitionTypes.ContainerMaster);
            if (definition != null)
            {
                foreach (DataRowView rowView in dataView)
                {
                    // DBNull cells become "" here, so all empty reserve master values share one
                    // item.
                    var columnValue = Convert.ToString(rowView.Row[definition.Name], CultureInfo.InvariantCulture);
                    if (!collection.Contains(columnValue))
                    {
                        collection.Add(columnValue);
                    }
                }
            }

            // Copies into an object[] in the same order as the distinct list.
            int collectionCount = collection.Count;
            {
                var items = new object[collectionCount];
                {
                    for (int index = 0; index < collectionCount; index++)
                    {
                        items[index] = collection[index];
                    }

                    return items;
                }
            }
        }

        /// <summary>
        ///     カラム値コンボボックスアイテム作成
        /// </summary>
        /// <param name="columnName">カラム名</param>
        /// <param name="dataView">表内容</param>
        /// <returns>カラム値コンボボックスアイテム</returns>
        private object[] GetCategoryColumnItemCollection(string columnName, DataView dataView)
        {
            // Collects the distinct values of any named column in first-seen order. A null view
            // yields an empty array, and a column name missing from the table makes the row
            // indexer throw.
            var collection = new List<string>();
            if (dataView != null)
            {
                foreach (DataRowView rowView in dataView)
                {
                    // The row indexer uses columnName directly, so the name must match a column of
                    // the bound DataTable. Empty cells become "".
                    var cell = Convert.ToString(rowView.Row[columnName], CultureInfo.InvariantCulture);
                    if (!collection.Contains(cell))
                    {
                        collection.Add(cell);
                    }
                }
            }

            // Copies into an object[] in the same order.
            int collectionCount = collection.Count;
            {
                var items = new object[collectionCount];
                {
                    for (int index = 0; index < collectionCount; index++)
                    {
                        items[index] = collection[index];
                    }

                    return items;
                }
            }
        }

        #endregion

        #region private プロパティメソッド

        /// <summary>
        ///     値の変更取得
        /// </summary>
        /// <value>値が変更されていればtrue。それ以外はfalse</value>
        /// <remarks>フォームが閉じられようとしたときに発生</remarks>
        private bool IsChanged
        {
            get
            {
                bool value;
                // With no DataSet loaded, nothing counts as changed.
                if (mDataSetPresetTableData == null)
                {
                    value = false;
                }
                else
                {
                    // Either pending row changes tracked by the DataSet or the separate
                    // mPresetTableDataChanged flag makes this true, so both sources of change are
                    // reported.
                    value = mDataSetPresetTableData.HasChanges() || mPresetTableDataChanged;
                }

                return value;
            }
        }

        #endregion

        #region private メソッド

        /// <summary>
        ///     Preset登録表内容テキストファイル出力前の準備
        /// </summary>
        /// <returns>バックアップテーブル</returns>
        private DataTable PrepareToSave()
        {
            // Returns null without touching mPresetTable when there is no working table. Otherwise
            // it returns the Data table that was in place before the swap.
            DataTable workTable = PresetTableDataTable;
            if (workTable == null)
            {
                return null;
            }

            // Committing first makes deleted rows disappear and leaves every row Unchanged, so the
            // copy below holds only current values.
            workTable.AcceptChanges();
            // The conversions run on a copy so the bound table keeps showing display names while
            // the saved data gets numbers.
            DataTable backUpTable = workTable.Copy();
            ConvertPresetLayoutNameToNumber(backUpTable);
            ConvertPresetStoreNameToNumber(backUpTable);
            ConvertContainMasterNameToRegNumber(backUpTable);
            // Commits the name-to-number edits so the swapped-in table has no pending changes.
            backUpTable.AcceptChanges();

            // 保存時にのみ表示に表示している一時的な値を登録
            DataTable backLorveVelTable = mPresetTable.Data;
            mPresetTable.Data = backUpTable;
            mPresetTable.ImportErrorDictionary = mImportErrorDictionary;
            return backLorveVelTable;
        }

        /// <summary>
        ///     Presetデータ出力準備
        /// </summary>
        /// <returns>登録データ</returns>
        private DataTable PrepareToDataOutput(DataView dataView)
        {
            // workTable only serves as a guard here. The rows come from CreateCheckDataTable over
            // the given view, not from a copy of the whole table.
            DataTable workTable = PresetTableDataTable;
            if (workTable == null)
            {
                return null;
            }

            DataTable backUpTable = CreateCheckDataTable(dataView);
            // Commits the built table before and after the name-to-number conversions so the table
            // assigned to mPresetTable.Data carries no pending changes. Unlike PrepareToSave, no
            // import error dictionary is attached.
            backUpTable.AcceptChanges();

            ConvertPresetLayoutNameToNumber(backUpTable);
            ConvertPresetStoreNameToNumber(backUpTable);
            ConvertContainMasterNameToRegNumber(backUpTable);
            backUpTable.AcceptChanges();

            DataTable backLorveVelTable = mPresetTable.Data;
            mPresetTable.Data = backUpTable;
            return backLorveVelTable;
        }

        /// <summary>
        ///     ファイル名からセパレータ種別を抽出する
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>セパレータ文字コード</returns>
        private static DelimiterTypes GetDelimitersType(string filePath)
        {
            DelimiterTypes value;
            // Path.GetExtension includes the dot and is case-sensitive when compared here. "a.txt"
            // gives Tab, while "a.TXT", "a.csv" or a path with no extension all give Comma.
            var fileExtension = Path.GetExtension(filePath);
            if (fileExtension == ".txt")
            {
                value = DelimiterTypes.Tab;
            }
            else
            {
                value = DelimiterTypes.Comma;
            }

            return value;
        }

        /// <summary>
        ///     データグリッドビュー(データリスト)に値を設定する
        /// </summary>
        /// <param name = "editingCell">入力値となるセル情報</param>
        /// <param name = "inputValue">入力値</param>
        /// <param name = "duplicationCheck">重複エラーチェック有無</param>
        private void ValidateCell(
            DataGridViewCell editingCell, string inputValue, bool duplicationCheck)
        {
            // columnNo is always the field index into mPresetTable.AllDefinitions, and rowNo is
            // always the record index, whichever mode the grid is in.
            int columnNo;
            int rowNo;
            PresetTableDataInputModes inputMode = InputMode;
            DataRowView rowView;
            switch (inputMode)
            {
                // In List mode the grid column is the field and the grid row is the record.
                case PresetTableDataInputModes.List:
                    // 入力カラムNo
                    columnNo = editingCell.ColumnIndex;
                    // 入力レコードNo(登録データにおいてはプリセットNOが相当する)
                    rowNo = editingCell.RowIndex;
                    // 入力レコードのデータ行
                    rowView = dataGridViewPresetTableData.Rows[editingCell.RowIndex].DataBoundItem as DataRowView;
                    break;
                // In Page mode the grid is transposed: the grid row is the field, and the record
                // is the binding source's current item.
                case PresetTableDataInputModes.Page:
                    // 入力カラムNo
                    columnNo = editingCell.RowIndex;
                    // 入力レコードNo(登録データにおいてはプリセットNOが相当する)
                    rowNo = bindingSource.Position;
                    // 入力レコードのデータ行
                    rowView = bindingSource.Current as DataRowView;
                    break;
                // For any other mode, -1 indices send execution to the else branch below, which
                // only repaints.
                default:
                    columnNo = -1;
                    rowNo = -1;
                    rowView = null;
                    break;
            }

            // Validation and write-back happen only when the typed text differs from what the cell
            // already formats to. An unchanged value skips straight to repainting.
            var inputConvertedValue = Convert.ToString(editingCell.FormattedValue, CultureInfo.InvariantCulture);
            if ((inputValue != inputConvertedValue) && (columnNo >= 0) && (rowNo >= 0))
            {
                IList<PresetTableDefinition> definitions = mPresetTable.AllDefinitions;
                // Indexing by columnNo assumes the definitions are ordered exactly like the grid
                // columns in List mode and the grid rows in Page mode.
                PresetTableDefinition definition = definitions[columnNo];

                // データリストの値に表示名が含まれていたら、変換
                if (definition.DefinitionType == PresetTableDefinitionTypes.LayoutNo)
                {
                    inputValue = ConvertPresetLayoutNameToNumber(inputValue);
                }
                else if (definition.DefinitionType == PresetTableDefinitionTypes.ContainerMaster)
                {
                    inputValue = ConvertContainMasterNameToRegNumber(inputValue);
                }

                // 入力可能値チェック
                DataGridViewCell searchCell;
                DataGridViewComboBoxCell.ObjectCollection comboBoxItems;
                ComboBox editingComboBox;
                switch (definition.DefinitionType)
                {
                    // Convert.ToInt32 throws FormatException for non-numeric text and
                    // OverflowException for values beyond int range. A null value becomes 0.
                    case PresetTableDefinitionTypes.PresetNo:
                        definition.ValidateInputValue(inputValue);
                        var currentPresetNo = Convert.ToInt32(inputValue, CultureInfo.InvariantCulture);
                        // The duplicate check runs only for positive numbers with a bound row and
                        // only when the caller asked for it. Zero and negative numbers are never
                        // checked for duplicates.
                        if ((currentPresetNo > 0) && (rowView != null))
                        {
                            // 重複しているかどうかを調べる
                            if (duplicationCheck)
                            {
                                mPresetTable.CheckDuplicatePresetNo(currentPresetNo, rowView.Row, definition.DisplayName);
                            }
                        }

                        searchCell = null;
                        break;
                    case PresetTableDefinitionTypes.SearchName:
                        // 使用文字コードによっては、無効な文字になることも
                        definition.ValidateInputValue(inputValue);

                        // In Page mode the PresetName cell found by GetSearchCell is kept only if
                        // its value differs from mInitialSearchName. A kept cell's value is later
                        // written into the row's PresetName column together with the search name.
                        if (inputMode == PresetTableDataInputModes.Page)
                        {
                            searchCell = GetSearchCell(
                                editingCell.RowIndex, editingCell.ColumnIndex, PresetTableDefinitionTypes.PresetName);
                            if ((searchCell != null) && (mInitialSearchName == searchCell.Value as string))
                            {
                                searchCell = null;
                            }
                        }
                        else
                        {
                            searchCell = null;
                        }

                        break;
                    // Category values are free text. The typed value is added to the combo items
                    // when it is missing, so the combo cell accepts a value it did not list
                    // before.
                    case PresetTableDefinitionTypes.CategoryLarge:
                    case PresetTableDefinitionTypes.CategoryMiddle:
                    case PresetTableDefinitionTypes.CategorySmall:
                        // List mode shares one item list per combo column, while Page mode has one
                        // item list per combo cell. A non-combo column or cell leaves
                        // comboBoxItems null and skips the add.
                        switch (InputMode)
                        {
                            case PresetTableDataInputModes.List:
                                var column = dataGridViewPresetTableData.Columns[editingCell.ColumnIndex] as DataGridViewComboBoxColumn;
                                if (column != null)
                                {
                                    comboBoxItems = column.Items;
                                }
                                else
                                {
                                    comboBoxItems = null;
                                }
                                break;
                            case PresetTableDataInputModes.Page:
                                var cell = dataGridViewPresetTableData[editingCell.ColumnIndex, editingCell.RowIndex] as DataGridViewComboBoxCell;
                                if (cell != null)
                                {
                                    comboBoxItems = cell.Items;
                                }
                                else
                                {
                                    comboBoxItems = null;
                                }
                                break;
                            default:
                                comboBoxItems = null;
                                break;
                        }

                        if ((comboBoxItems != null) && !comboBoxItems.Contains(inputValue))
                        {
                            comboBoxItems.Add(inputValue);
                        }

                        // 編集中のコンボボックスにも反映する
                        editingComboBox = dataGridViewPresetTableData.EditingControl as ComboBox;
                        if (editingComboBox != null)
                        {
                            editingComboBox.Items.Add(inputValue);
                            editingComboBox.SelectedIndex = editingComboBox.Items.Count - 1;
                        }

                        searchCell = null;
                        break;
                    // The number was validated above and is converted back to its layout name
                    // here, so the combo items and the value written back hold the name.
                    case PresetTableDefinitionTypes.LayoutNo:
                        definition.ValidateInputValue(inputValue);

                        inputValue = ConvertPresetLayoutNumberToName(inputValue);
                        switch (inputMode)
                        {
                            case PresetTableDataInputModes.List:
                                var column = dataGridViewPresetTableData.Columns[editingCell.ColumnIndex] as DataGridViewComboBoxColumn;
                                if (column != null)
                                {
                                    comboBoxItems = column.Items;
                                }
                                else
                                {
                                    comboBoxItems = null;
                                }
                                break;
                            case PresetTableDataInputModes.Page:
                                var cell = dataGridViewPresetTableData[editingCell.ColumnIndex, editingCell.RowIndex] as DataGridViewComboBoxCell;
                                if (cell != null)
                                {
                                    comboBoxItems = cell.Items;
                                }
                                else
                                {
                                    comboBoxItems = null;
                                }
                                break;
                            // ReSharper disable RedundantCaseLabel
                            default:
                                comboBoxItems = null;
                                break;
                            // ReSharper restore RedundantCaseLabel
                        }

                        if (comboBoxItems != null)
                        {
                            if (!comboBoxItems.Contains(inputValue))
                            {
                                comboBoxItems.Add(inputValue);
                            }
                        }

                        // 編集中のコンボボックスにも反映する
                        editingComboBox = dataGridViewPresetTableData.EditingControl as ComboBox;
                        if (editingComboBox != null)
                        {
                            editingComboBox.Items.Add(inputValue);
                            editingComboBox.SelectedIndex = editingComboBox.Items.Count - 1;
                        }

                        searchCell = null;
                        break;
                    // Same flow as LayoutNo: the registration number is validated, then converted
                    // back to its reserve master name for the combo and for write-back.
                    case PresetTableDefinitionTypes.ContainerMaster:
                        definition.ValidateInputValue(inputValue);

                        inputValue = ConvertContainMasterRegNumberToName(inputValue);
                        switch (inputMode)
                        {
                            case PresetTableDataInputModes.List:
                                var column = dataGridViewPresetTableData.Columns[editingCell.ColumnIndex] as DataGridViewComboBoxColumn;
                                if (column != null)
                                {
                                    comboBoxItems = column.Items;
                                }
                                else
                                {
                                    comboBoxItems = null;
                                }
                                break;
                            case PresetTableDataInputModes.Page:
                                var cell = dataGridViewPresetTableData[editingCell.ColumnIndex, editingCell.RowIndex] as DataGridViewComboBoxCell;
                                if (cell != null)
                                {
                                    comboBoxItems = cell.Items;
                                }
                                else
                                {
                                    comboBoxItems = null;
                                }
                                break;
                            // ReSharper disable RedundantCaseLabel
                            default:
                                comboBoxItems = null;
                                break;
                            // ReSharper restore RedundantCaseLabel
                        }

                        if (comboBoxItems != null)
                        {
                            if (!comboBoxItems.Contains(inputValue))
                            {
                                comboBoxItems.Add(inputValue);
                            }
                        }

                        // 編集中のコンボボックスにも反映する
                        editingComboBox = dataGridViewPresetTableData.EditingControl as ComboBox;
                        if (editingComboBox != null)
                        {
                            editingComboBox.Items.Add(inputValue);
                            editingComboBox.SelectedIndex = editingComboBox.Items.Count - 1;
                        }

                        searchCell = null;
                        break;
                    // DataSet values are checked against the layout of the record's preset. With
                    // no bound row or no layout, only the definition's own check applies.
                    case PresetTableDefinitionTypes.DataSet:
                        DalleTro.Projects.ProjectPresetLayout presetLayout;
                        if (rowView == null)
                        {
                            presetLayout = null;
                        }
                        else
                        {
                            presetLayout = mPresetTable.GetProjectPresetLayout(rowView.Row);
                        }
                        if (presetLayout == null)
                        {
                            definition.ValidateInputValue(inputValue);
                        }
                        else
                        {
                            DalleTro.Elements.Layout layoutElement = presetLayout.GetLayout();
                            // setDataTemp keeps the raw text for non-quantity fields, while
                            // inputValue may be normalized for print quantity fields.
                            var setDataTemp = inputValue;
                            //Count for "Print Quantity(表示値を変換して確認するため)
                            IList<LayoutItemField> referenceFields = PresetTable.GetPresetTableReferenceField(
                                    layoutElement, definition);
                            // Validation is skipped only when the layout has no reference fields
                            // and the input is empty.
                            if ((referenceFields.Count > 0) || !string.IsNullOrEmpty(inputValue))
                            {
                                foreach (LayoutItemField tempFields in referenceFields)
                                {
                                    // For print quantity fields, empty text becomes "0" and
                                    // numeric text is normalized, so "007" becomes "7".
                                    // Non-numeric text stays as typed because FormatException is
                                    // swallowed. An out-of-range number raises OverflowException,
                                    // which is not caught here.
                                    if (tempFields is LayoutItemPrintQuantity)
                                    {
                                        try
                                        {
                                            if (string.IsNullOrEmpty(inputValue))
                                            {
                                                inputValue = 0.ToString();
                                            }
                                            else
                                            {
                                                inputValue = int.Parse(inputValue).ToString();
                                            }
                                        }
                                        catch (FormatException)
                                        {
                                        }
                                    }
                                }

                                definition.ValidateInputValue(inputValue);
                            }
                            // Each referenced layout field is asked whether it accepts the value.
                            // Any exception is rethrown as an ArgumentException that names the
                            // field's display name and appends the original message on a new line.
                            try
                            {
                                foreach (LayoutItemField tempItem in referenceFields)
                                {
                                    tempItem.CanInputDataSetValue(
                                        (tempItem is LayoutItemPrintQuantity) ? inputValue : setDataTemp);
                                }
                            }
                            catch (Exception e)
                            {
                                string message = string.Format(
                                    CultureInfo.InvariantCulture, ErrorMessage.PresetTableDataSetError,
                                    definition.DisplayName);
                                message += Environment.NewLine + "(" + e.Message + ")";
                                throw new ArgumentException(message, e);
                            }
                        }

                        searchCell = null;
                        break;
                    default:
                        definition.ValidateInputValue(inputValue);
                        searchCell = null;
                        break;
                }

                // Second stage, after validation passed: List mode repaints, Page mode writes to
                // the bound row and recolors.
                switch (inputMode)
                {
                    // In List mode the binding writes the value itself. Only rows whose layout,
                    // label, V icon or original image field changed are invalidated, so their
                    // warning colors are redrawn.
                    case PresetTableDataInputModes.List:
                        if (definition.DefinitionType == PresetTableDefinitionTypes.LayoutNo)
                        {
                            // 印刷結果プレビューのためにデータ警告色表示
                            dataGridViewPresetTableData.InvalidateRow(rowNo);
                        }

                        // ラベル(プレビュー用文字列)
                        if (definition.DefinitionType == PresetTableDefinitionTypes.Label)
                        {
                            // 印刷結果プレビューのために品名データ警告色表示
                            dataGridViewPresetTableData.InvalidateRow(rowNo);
                        }

                        // Vアイコン
                        if (definition.DefinitionType == PresetTableDefinitionTypes.VIcon)
                        {
                            // 印刷結果プレビューのためにVアイコンデータ警告色表示
                            dataGridViewPresetTableData.InvalidateRow(rowNo);
                        }

                        // オリジナルイメージファイル
                        if (definition.DefinitionType == PresetTableDefinitionTypes.OriginalImage)
                        {
                            // 印刷結果プレビューのためにオリジナルイメージファイルデータ警告色表示
                            dataGridViewPresetTableData.InvalidateRow(rowNo);
                        }
                        break;
                    case PresetTableDataInputModes.Page:
                        PresetTableDefinition nameDefinition = mPresetTable.GetDefinition(
                            PresetTableDefinitionTypes.PresetName);
                        // These indices are those of the cell being edited, so nameCell is that
                        // same cell. Its current Value is what the input is compared with.
                        DataGridViewCell nameCell = dataGridViewPresetTableData[
                            editingCell.ColumnIndex, editingCell.RowIndex];
                        var nameCellDisplayedValue = nameCell.Value;
                        var nameCellDisplayedStringValue = Convert.ToString(
                            nameCellDisplayedValue, CultureInfo.InvariantCulture);

                        // The row is written only when the PresetName definition exists. The input
                        // is stored only when it differs from the cell's current value.
                        var nameChanged = (inputValue != nameCellDisplayedStringValue) && (nameDefinition != null);
                        if ((rowView != null) && (nameDefinition != null))
                        {
                            if (nameChanged || (searchCell != null))
                            {
                                // BeginEdit and EndEdit commit the field value and the copied
                                // PresetName as one edit of the row.
                                rowView.BeginEdit();
                                if (nameChanged)
                                {
                                    // For LayoutNo and ContainerMaster this stores the converted
                                    // display name, not the number.
                                    rowView[columnNo] = (object)inputValue;
                                }

                                if (searchCell != null)
                                {
                                    rowView[nameDefinition.Name] = searchCell.Value;
                                }

                                rowView.EndEdit();
                            }
                        }

                        // 警告色判定
                        UpdatePageCellColor(rowNo);
                        break;
                }
            }
            else
            {
                // An unchanged value is not written, but the affected rows are still repainted and
                // recolored.
                switch (inputMode)
                {
                    case PresetTableDataInputModes.List:
                        IList<PresetTableDefinition> definitions = mPresetTable.AllDefinitions;
                        PresetTableDefinition definition = definitions[columnNo];

                        // プリセットレイアウト
                        if (definition.DefinitionType == PresetTableDefinitionTypes.LayoutNo)
                        {
                            dataGridViewPresetTableData.InvalidateRow(rowNo);
                        }

                        // ラベル(プレビュー用文字列)
                        if (definition.DefinitionType == PresetTableDefinitionTypes.Label)
                        {
                            // 印刷結果プレビューのために品名データ警告色表示
                            dataGridViewPresetTableData.InvalidateRow(rowNo);
                        }

                        // Vアイコン
                        if (definition.DefinitionType == PresetTableDefinitionTypes.VIcon)
                        {
                            // 印刷結果プレビューのためにVアイコンデータ警告色表示
                            dataGridViewPresetTableData.InvalidateRow(rowNo);
                        }

                        // オリジナルイメージファイル
                        if (definition.DefinitionType == PresetTableDefinitionTypes.OriginalImage)
                        {
                            // 印刷結果プレビューのためにオリジナルイメージファイルデータ警告色表示
                            dataGridViewPresetTableData.InvalidateRow(rowNo);
                        }
                        break;
                    case PresetTableDataInputModes.Page:
                        UpdatePageCellColor(rowNo);
                        break;
                }
            }
        }

        /// <summary>
        ///     貼り付けデータ(プリセット変更モード)
        /// </summary>
        /// <param name = "pasteStrings">貼り付け文字列</param>
        private void PastePresetList(List<string[]> pasteStrings)
        {
            // The reserve master column is converted only when the table uses reserve masters.
            PresetTableDefinition layoutDefinition;
            PresetTableDefinition containerMasterDefinition;
            if (mPresetTable != null)
            {
                layoutDefinition = mPresetTable.GetDefinition(
                    PresetTableDefinitionTypes.LayoutNo);
                if (mPresetTable.IsUseContainMaster)
                {
                    containerMasterDefinition = mPresetTable.GetDefinition(
                        PresetTableDefinitionTypes.ContainerMaster);
                }
                else
                {
                    containerMasterDefinition = null;
                }
            }
            else
            {
                layoutDefinition = null;
                containerMasterDefinition = null;
            }
            var errorOccurred = false;
            var addRowList = new List<DataRow>();
            DataTable dataTable = PresetTableDataTable;
            // Nothing happens without a working table; the definitions looked up above are then
            // unused.
            if (dataTable == null)
            {
                return;
            }
            // Each pasted line becomes one new record, with fields matched by position. For a
            // five-column table, ["1", "A", ""] gives 1, A, DBNull, DBNull, DBNull, and any extra
            // fields are ignored.
            foreach (var itemStrings in pasteStrings)
            {
                // NewRow creates a detached row. Nothing is added to the table until the checks
                // below pass.
                DataRow addRow = dataTable.NewRow();

                // When a value cannot be stored in its column, the DataRow indexer throws
                // ArgumentException. Only that row is dropped, and errorOccurred triggers the
                // prompt below.
                try
                {
                    // 値だけ複写
                    int itemArrayCount = addRow.ItemArray.Length;
                    for (var itemArrayIndex = 0; itemArrayIndex < itemArrayCount; itemArrayIndex++)
                    {
                        // Convert ""
                        string itemString;
                        if (itemArrayIndex < itemStrings.Length)
                        {
                            itemString = itemStrings[itemArrayIndex];
                        }
                        else
                        {
                            itemString = null;
                        }
                        if (string.IsNullOrEmpty(itemString))
                        {
                            addRow[itemArrayIndex] = DBNull.Value;
                        }
                        else
                        {
                            addRow[itemArrayIndex] = itemString;
                        }
                    }

                    // レイアウトNoは変更列が存在するため表示時に変更しておく
                    if (layoutDefinition != null)
                    {
                        var workvalue = Convert.ToString(
                            addRow[layoutDefinition.Name], CultureInfo.InvariantCulture);
                        if (!string.IsNullOrEmpty(workvalue))
                        {
                            addRow[layoutDefinition.Name] = ConvertPresetLayoutNumberToName(workvalue);
                        }
                    }
                    if (containerMasterDefinition != null)
                    {
                        var workvalue = Convert.ToString(
                            addRow[containerMasterDefinition.Name], CultureInfo.InvariantCulture);
                        if (!string.IsNullOrEmpty(workvalue))
                        {
                            addRow[containerMasterDefinition.Name] = ConvertContainMasterRegNumberToName(workvalue);
                        }
                    }

                    addRowList.Add(addRow);
                }
                catch (ArgumentException)
                {
                    errorOccurred = true;
                }
            }

            // When a layout is selected, a single pasted row with a different layout name cancels
            // the whole paste, with a message and nothing inserted.
            if ((mSelectedLayout != null) && (layoutDefinition != null))
            {
                var hidden = false;
                var workLayoutName = mSelectedLayout.ToString();
                foreach (var row in addRowList)
                {
                    var workvalue = Convert.ToString(
                        row[layoutDefinition.Name], CultureInfo.InvariantCulture);
                    if (workvalue != workLayoutName)
                    {
                        hidden = true;
                        break;
                    }
                }

                if (hidden)
                {
                    MessageBox.Show(
                        ErrorMessage.HiddenPresetPasteData, Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            DialogResult result;
            // After a conversion error, OK pastes only the rows that converted, and Cancel pastes
            // nothing.
            if (errorOccurred)
            {
                result = MessageBox.Show(
                    ErrorMessage.InvalidPresetPasteData, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                if (result == DialogResult.Cancel)
                {
                    return;
                }
            }
            int recordCountMax = RecordCountMax;
            int currentRecordCount;
            // The placeholder new row is excluded from the count when the grid allows adding rows.
            if (dataGridViewPresetTableData.AllowUserToAddRows)
            {
                currentRecordCount = dataGridViewPresetTableData.Rows.Count - 1;
            }
            else
            {
                currentRecordCount = dataGridViewPresetTableData.Rows.Count;
            }
            int afterRecordCount = currentRecordCount + addRowList.Count;
            // A maximum of 0 or less means no limit. For example, with a maximum of 100, 98
            // records and 3 pasted rows, 101 exceeds 100 and the paste is refused.
            if ((recordCountMax > 0) && (recordCountMax < afterRecordCount))
            {
                string message = string.Format(
                    CultureInfo.InvariantCulture, ErrorMessage.PastedPresetTableDataCountExceedsMax, recordCountMax);
                MessageBox.Show(
                    message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return;
            }

            // ClearListData runs before the rows are inserted.
            ClearListData();

            try
            {
                foreach (DataRow row in addRowList)
                {
                    // InsertAt at Rows.Count appends, so the pasted rows keep their pasted order
                    // at the end of the table.
                    dataTable.Rows.InsertAt(row, dataTable.Rows.Count);
                }
            }
            finally
            {
                // The grid is rebound even if an insert throws.
                SetDataToGrid();
            }
            // The pasted rows are found again through their DataRow, because rebinding creates new
            // grid rows. Other rows are deselected, and the highest-index pasted row becomes
            // current and is displayed.
            var selectedRows = new List<DataGridViewRow>();
            {
                DataGridViewRow lastRow = null;
                foreach (DataGridViewRow row in dataGridViewPresetTableData.Rows)
                {
                    var addRowSelected = false;
                    var rowView = row.DataBoundItem as DataRowView;
                    if (rowView != null)
                    {
                        if (addRowList.Contains(rowView.Row))
                        {
                            addRowSelected = true;
                        }
                    }

                    if (addRowSelected)
                    {
                        selectedRows.Add(row);
                    }
                    else
                    {
                        row.Selected = addRowSelected;
                    }

                    if (addRowSelected)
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

                if (lastRow != null)
                {
                    if (lastRow.Cells.Count > 0)
                    {
                        // Setting CurrentCell can change the selection, so the pasted rows are
                        // selected only after this.
                        dataGridViewPresetTableData.CurrentCell = lastRow.Cells[0];
                    }

                    DisplayRow(lastRow.Index);
                }

                // SelectionChanged is detached while the rows are selected so its handler does not
                // run for each row. It is reattached in finally even if selecting throws.
                dataGridViewPresetTableData.SelectionChanged -= dataGridViewPresetTableData_SelectionChanged;
                try
                {
                    foreach (DataGridViewRow row in selectedRows)
                    {
                        row.Selected = true;
                    }
                }
                finally
                {
                    dataGridViewPresetTableData.SelectionChanged += dataGridViewPresetTableData_SelectionChanged;
                }

                UpdateMenu();
            }
        }

        /// <summary>
        ///     貼り付けデータ(プリセットページモード)
        /// </summary>
        /// <param name = "pasteStrings">貼り付け文字列</param>
        private void PastePresetPage(List<string[]> pasteStrings)
        {
            PresetTableDefinition layoutDefinition;
            PresetTableDefinition containerMasterDefinition;
            var errorOccurred = false;
            // bindingSource.Current must be a DataRowView. A null current item makes the next line
            // throw NullReferenceException.
            var rowView = bindingSource.Current as DataRowView;
            var columnCount = rowView.Row.ItemArray.Length;
            // The edit is opened before the selection check, so the early return below must cancel
            // it.
            rowView.BeginEdit();

            // When no cell in column 0 is selected, columnNo is -1. The edit is then cancelled
            // and nothing is pasted.
            int columnNo = GetEditingCellNo();
            if (columnNo < 0)
            {
                rowView.CancelEdit();
                return;
            }
            // The pasted lines fill consecutive fields starting at the selected field, using only
            // the first value of each line. With 10 fields, field 8 selected and three lines,
            // fields 8 and 9 are set and the third line is skipped.
            var set = columnNo;
            foreach (var columnStrings in pasteStrings)
            {
                try
                {
                    if (set < columnCount)
                    {
                        string columnString;
                        if (columnStrings.Length > 0)
                        {
                            columnString = columnStrings[0];
                        }
                        else
                        {
                            columnString = null;
                        }
                        if (string.IsNullOrEmpty(columnString))
                        {
                            rowView[set] = DBNull.Value;
                        }
                        else
                        {
                            rowView[set] = columnString;
                        }
                    }
                }
                catch (ArgumentException)
                {
                    rowView[set] = DBNull.Value;
                    errorOccurred = true;
                }
                set++;
            }

            if (mPresetTable != null)
            {
                layoutDefinition = mPresetTable.GetDefinition(
                    PresetTableDefinitionTypes.LayoutNo);
                if (mPresetTable.IsUseContainMaster)
                {
                    containerMasterDefinition = mPresetTable.GetDefinition(
                        PresetTableDefinitionTypes.ContainerMaster);
                }
                else
                {
                    containerMasterDefinition = null;
                }
            }
            else
            {
                layoutDefinition = null;
                containerMasterDefinition = null;
            }
            // Layout and reserve master numbers are converted to their display names, as in list
            // pasting.
            if (layoutDefinition != null)
            {
                var workvalue = Convert.ToString(rowView[layoutDefinition.Name], CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(workvalue))
                {
                    rowView[layoutDefinition.Name] = ConvertPresetLayoutNumberToName(workvalue);
                }
            }
            if (containerMasterDefinition != null)
            {
                var workvalue = Convert.ToString(rowView[containerMasterDefinition.Name], CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(workvalue))
                {
                    rowView[containerMasterDefinition.Name] = ConvertContainMasterRegNumberToName(workvalue);
                }
            }

            // result carries the decision through the checks below; any Cancel discards every
            // pasted value.
            DialogResult result = DialogResult.OK;

            // With a layout selected, a record whose layout no longer matches it is refused with a
            // message.
            if ((result == DialogResult.OK) && (mSelectedLayout != null) && (layoutDefinition != null))
            {
                var workLayoutName = mSelectedLayout.ToString();
                var workvalue = Convert.ToString(
                    rowView[layoutDefinition.Name], CultureInfo.InvariantCulture);
                if (workvalue != workLayoutName)
                {
                    MessageBox.Show(
                        ErrorMessage.HiddenPresetPasteData, Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    result = DialogResult.Cancel;
                }
            }

            if (result == DialogResult.OK)
            {
                // After conversion errors the user chooses: OK keeps the record with the failed
                // fields cleared, Cancel discards it.
                if (errorOccurred)
                {
                    result = MessageBox.Show(
                        ErrorMessage.InvalidPresetPasteData, Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                }
            }

            if (result == DialogResult.OK)
            {
                // キャンセルされていなければ、表示に反映を答える
                rowView.EndEdit();

                DataRow row = rowView.Row;
                // After committing, every field value is copied into column 0 of the grid row with
                // the same index. This relies on the grid having one row per table column.
                for (int index = 0; index < columnCount; index++)
                {
                    DataGridViewCell cell = dataGridViewPresetTableData[0, index];
                    cell.Value = row.ItemArray[index];
                }
            }
            else
            {
                // キャンセル時
                rowView.CancelEdit();
            }

            // Cell colors are refreshed whether the paste was applied or cancelled.
            UpdatePageCellColor(bindingSource.Position);
        }

        /// <summary>
        ///     データグリッドビューの選択セルのカラムNOを取得
        /// </summary>
        /// <remarks>
        ///     ページモードでは選択できないので注意
        /// </remarks>
        private int GetEditingCellNo()
        {
            // In Page mode grid rows are fields, so the index of the first row whose column 0 cell
            // is selected is the field number. It is -1 when none is selected.
            var columnNo = -1;
            var rows = dataGridViewPresetTableData.Rows;
            int rowsCount = rows.Count;
            for (var index = 0; index < rowsCount; index++)
            {
                DataGridViewCell cell = rows[index].Cells[0];
                if (cell.Selected)
                {
                    columnNo = index;
                    break;
                }
            }

            return columnNo;
        }

        /// <summary>
        ///     Presetの削除データ(一覧、カード形式)
        /// </summary>
        private void RemovePreset()
        {
            // While a text cell is being edited, either as a plain TextBox or inside the
            // GridTextEx editing control, delete removes only the selected text and no rows.
            var textBox = dataGridViewPresetTableData.EditingControl as TextBox;
            if (textBox == null)
            {
                var extEditingcontrol = dataGridViewPresetTableData.EditingControl as LorveVelEmu.GridTextEx.DataGridViewTextExEditingControl;
                if (extEditingcontrol != null)
                {
                    textBox = extEditingcontrol.TextBox;
                }
            }

            if (textBox != null)
            {
                textBox.SelectedText = string.Empty;
            }
            else
            {
                // 一時的にイベントを停止する
                dataGridViewPresetTableData.SelectionChanged -= dataGridViewPresetTableData_SelectionChanged;
                dataGridViewPresetTableData.CellEnter -= dataGridViewPresetTableData_CellEnter;
                dataGridViewPresetTableData.CellLeave -= dataGridViewPresetTableData_CellLeave;
                dataGridViewPresetTableData.RowStateChanged -= dataGridViewPresetTableData_RowStateChanged;

                try
                {
                    // 削除によってキーが壊れるため、予め取得しておく
                    Dictionary<DataRow, List<int>> beforeErrorList = beforeImportErrorListKeyChangeDatarow();

                    DataGridViewRowCollection rows = dataGridViewPresetTableData.Rows;
                    foreach (DataGridViewRow row in dataGridViewPresetTableData.SelectedRows)
                    {
                        // The placeholder new row is skipped because it cannot be removed.
                        if (!row.IsNewRow)
                        {
                            rows.Remove(row);
                        }
                    }

                    // The dictionary is rebuilt from the surviving rows under their new indices.
                    // For example, with errors on rows 2 and 5 and row 3 deleted, row 2's errors
                    // stay at 2, row 5's move to 4, and a deleted row's errors are gone.
                    mImportErrorDictionary.Clear();
                    foreach (DataGridViewRow row in rows)
                    {
                        if (row != null)
                        {
                            // The direct cast throws InvalidCastException if a row is bound to
                            // anything other than a DataRowView.
                            DataRowView rowView = (DataRowView)row.DataBoundItem;
                            if (rowView != null)
                            {
                                DataRow dataRow = rowView.Row;
                                if (beforeErrorList.ContainsKey(dataRow))
                                {
                                    mImportErrorDictionary[row.Index] = beforeErrorList[dataRow];
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // イベントを再開する
                    dataGridViewPresetTableData.SelectionChanged += dataGridViewPresetTableData_SelectionChanged;
                    dataGridViewPresetTableData.CellEnter += dataGridViewPresetTableData_CellEnter;
                    dataGridViewPresetTableData.CellLeave += dataGridViewPresetTableData_CellLeave;
                    dataGridViewPresetTableData.RowStateChanged += dataGridViewPresetTableData_RowStateChanged;
                }

                AutoResizeRowHeightListData();

                // 削除した行以下が編集対象になって、エラーになる場合があるので、削除箇所の編集状態を解除する
                DataGridViewCell currentCell = dataGridViewPresetTableData.CurrentCell;
                if (currentCell != null)
                {
                    // Redisplays the row that is current after the deletion.
                    DisplayRow(currentCell.RowIndex);
                }
            }

            // The record count and menu are refreshed in both the text-delete and the row-delete
            // paths.
            UpdateRecordCount();
            UpdateMenu();
        }

        #endregion
    }
}
