/*
 * Edits the input sequence of a layout in a grid. Each entry of the layout input's Items list is
 * either a LayoutInputItem, shown as one locked row, or a LayoutInputDisplay, shown as one row per
 * line with text, field, start, length and filling cells. SetInputGrid writes the rows and puts
 * the entry's 1-based item number in the row header of its first row. GetDisplayItemIndex reads
 * those headers back to turn a grid row into an item number and line index, so every handler
 * relies on the grid having been rebuilt after the model changed. Cell edits reach the model in
 * CellValidating, the buttons add, delete and reorder entries under data-source and print-quantity
 * rules, and CheckInputDisplay validates everything and focuses the failing cell. EditingLayout
 * has to be assigned before InitializeInput runs, and InitializeInput before the grid is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Finder;

using DalleTro.PrinterInfos;
using DalleTro.Undo;

using SylaRio.Language;

namespace SylaRio
{
    /// <summary>
    /// 入力レイアウト編集部のビューコントロールクラス
    /// </summary>
    public partial class LayoutInputDesignControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Callback through which this control asks its host to switch themes. CheckInputDisplay
        /// invokes it with FormThemeTypes.Input and false before moving to a cell that failed a
        /// check, so it has to be assigned before validation can report a cell error.
        /// </summary>
        public delegate bool ChangeThemeDelegate(LayoutDesignWindow.FormThemeTypes theme, Boolean checkInput);
        public ChangeThemeDelegate ChangeTheme = null;

        #region デフォルトコンストラクタ
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public LayoutInputDesignControl()
            :
            base()
        {
            // Builds the nine grid columns and four buttons and attaches the grid and button
            // handlers defined below. The layout is still null at this point, so nothing here
            // touches the model.
            this.InitializeComponent();
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// Model being edited. The grid-building, selection and button code dereferences it without
        /// a null test, so it must be set through EditingLayout before InitializeInput or any grid
        /// event runs.
        /// </summary>
        DalleTro.Elements.Layout mLayout = null;

        /// <summary>
        /// Plain accessor with no side effects: assigning a layout does not rebuild the grid, so
        /// InitializeInput has to be called afterwards.
        /// </summary>
        public DalleTro.Elements.Layout EditingLayout
        {
            get { return mLayout; }
            set { mLayout = value; }
        }

        /// <summary>
        /// メニューの[切り取り]が有効かどうか
        /// </summary>
        public bool IsEnabledMenuCut
        {
            // Only a text box editor counts. While a combo cell is being edited, or no cell is in
            // edit mode, the as-cast yields null and the menu item is reported as disabled.
            // Otherwise the result depends on a non-empty text selection.
            get
            {
                if (this.dataGridViewInput == null)
                    return false;

                DataGridViewTextBoxEditingControl editControl = this.dataGridViewInput.EditingControl as DataGridViewTextBoxEditingControl;
                if (editControl != null)
                    return editControl.SelectedText.Length > 0;
                else
                    return false;
            }
        }

        /// <summary>
        /// メニューの[コピー]が有効かどうか
        /// </summary>
        public bool IsEnabledMenuCopy
        {
            // Same test as cut: a text cell in edit mode with a non-empty selection.
            get
            {
                if (this.dataGridViewInput == null)
                    return false;

                DataGridViewTextBoxEditingControl editControl = this.dataGridViewInput.EditingControl as DataGridViewTextBoxEditingControl;
                if (editControl != null)
                    return editControl.SelectedText.Length > 0;
                else
                    return false;
            }
        }

        /// <summary>
        /// メニューの[貼り付け]が有効かどうか
        /// </summary>
        public bool IsEnabledMenuPaste
        {
            // Paste needs no selection, only a text box editor and Unicode text on the clipboard,
            // which is checked again each time the property is read.
            get
            {
                if (this.dataGridViewInput == null)
                    return false;

                DataGridViewTextBoxEditingControl editControl = this.dataGridViewInput.EditingControl as DataGridViewTextBoxEditingControl;
                if (editControl != null)
                {
                    IDataObject data = Clipboard.GetDataObject();

                    return data.GetDataPresent(DataFormats.UnicodeText);
                }
                else
                    return false;
            }
        }

        #region ボタンの表示可否プロパティ
        /// <summary>
        /// [追加]ボタンの表示可否
        /// </summary>
        private bool IsEnabledButtonAdd
        {
            // Decides whether a display item may be added at all. Adding is refused when the
            // device has no LCD rows, and otherwise allowed when at least one layout field could
            // serve as a display data source.
            get
            {
                // プリンタのLCD仕様が設定されているか
                InputDeviceInfo info = mLayout.Settings.InputDeviceInfo;
                // Without an input device description, or with zero LCD rows, a display has
                // nothing to show; InitializeInput also hides the button in that case.
                if (info == null || info.LcdInfo.LcdRowCount <= 0)
                {
                    return false;
                }

                // Stops at the first field that passes the same usability filter that
                // SetupInputGridComboEditField applies, without that method's check against later
                // input items. One usable field is enough to enable [Add].
                bool showable = false;
                bool isPrinterNoReferToPrintQuantity = SylaRio.Properties.Settings.Default.AllowToReferPrinterNo;
                foreach (LayoutItem item in this.mLayout.AllItems)
                {
                    LayoutItemField fieldItem = item as LayoutItemField;
                    if (fieldItem != null)
                    {
                        bool valid = false;

                        if (fieldItem is LayoutItemLayoutNo || fieldItem is LayoutItemLayoutName)
                        {
                            // [レイアウト番号]/[レイアウト名称]の場合は、表示可能かつプリセットされたレイアウトを参照しているものは、参照されているもののみ有効
                            valid = fieldItem.IsAllowDisplay;
                            if (valid == true)
                            {
                                bool isPresetLayout = false;
                                LayoutItemFinder fundFinder = fieldItem.LayoutFinder;
                                if (fundFinder == null)
                                    isPresetLayout = false;
                                else
                                    isPresetLayout = fundFinder.IsPresetLayout;

                                if (isPresetLayout == true && fieldItem.IsReferredTo == false)
                                {
                                    valid = false;
                                }
                            }
                        }
                        else if (fieldItem is LayoutItemPrinterNo)
                        {
                            // プリンタ番号の参照が許可されている場合は、表示可能なら有効とする
                            if (isPrinterNoReferToPrintQuantity)
                                valid = fieldItem.IsAllowDisplay;
                            else
                                valid = false;
                        }
                        else
                        {
                            // それ以外は、表示可能なら有効とする
                            valid = fieldItem.IsAllowDisplay;
                        }

                        if (valid == true)
                        {
                            showable = true;
                            break;
                        }
                    }
                }

                return showable;
            }
        }
        /// <summary>
        /// [削除]ボタンの表示可否
        /// </summary>
        private bool IsEnabledButtonDelete
        {
            // Only display items can be deleted. The selected row is mapped back to its item
            // number through the row headers, and an input-item row or an out-of-range number
            // yields null, which disables the button.
            get
            {
                if (dataGridViewInput.SelectedRows.Count <= 0)
                {
                    return false;
                }

                LayoutInput input = this.mLayout.GetInput();
                System.Collections.Generic.IList<Object> items = input.Items;

                //choose selected item
                DataGridViewRow row = dataGridViewInput.SelectedRows[0];
                int currentNo;
                int lineIndex;
                // currentNo is the 1-based number shown in the header, so currentNo - 1 is the
                // list index; 0 means no numbered header was found.
                GetDisplayItemIndex(row.Index, out currentNo, out lineIndex);
                LayoutInputDisplay item;
                if (currentNo - 1 >= 0 && currentNo - 1 < items.Count)
                {
                    item = items[currentNo - 1] as LayoutInputDisplay;
                }
                else
                {
                    item = null;
                }
                return item != null;
            }
        }
        /// <summary>
        /// [上へ]ボタンの表示可否
        /// </summary>
        private bool IsEnabledButtonMoveUp
        {
            // Mirrors the guard in buttonMoveUp_Click. Item 1 cannot move up, and 0 (nothing
            // selected or no header found) is rejected, so with items 1 to 4 only 2, 3 and 4
            // enable the button. The dependency and print-quantity rules are checked only when the
            // button is clicked.
            get
            {
                int currentNo;
                int lineIndex;
                if (dataGridViewInput.SelectedRows.Count <= 0)
                {
                    currentNo = 0;
                }
                else
                {
                    DataGridViewRow currRow = dataGridViewInput.SelectedRows[0];
                    GetDisplayItemIndex(currRow.Index, out currentNo, out lineIndex);
                }
                LayoutInput input = this.mLayout.GetInput();
                System.Collections.Generic.IList<Object> items = input.Items;
                if (currentNo - 1 <= 0 || currentNo - 1 >= items.Count)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        /// <summary>
        /// [下へ]ボタンの表示可否
        /// </summary>
        private bool IsEnabledButtonMoveDown
        {
            // Mirrors the guard in buttonMoveDown_Click. The last item (currentNo equal to
            // items.Count) and 0 are rejected, so with four items the numbers 1 to 3 enable the
            // button.
            get
            {
                int currentNo;
                int lineIndex;
                if (dataGridViewInput.SelectedRows.Count <= 0)
                {
                    currentNo = 0;
                }
                else
                {
                    DataGridViewRow currRow = dataGridViewInput.SelectedRows[0];
                    GetDisplayItemIndex(currRow.Index, out currentNo, out lineIndex);
                }
                LayoutInput input = this.mLayout.GetInput();
                System.Collections.Generic.IList<Object> items = input.Items;
                if (currentNo - 1 < 0 || currentNo >= items.Count)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        #endregion

        #endregion

        #region アンドゥ・リドゥ

        /// <summary>
        /// アンドゥの取り消し
        /// </summary>
        /// <returns></returns>
        public bool UndoEditingControl()
        {
            // Undoes only the text inside the cell being edited, through the text box's own Undo.
            // It returns false when no cell is in edit mode or the editor is a combo box, so a
            // false result means nothing was done here. It returns true even when the text box had
            // nothing to undo.
            if (this.dataGridViewInput.EditingControl == null)
                return false;

            DataGridViewTextBoxEditingControl editControl = this.dataGridViewInput.EditingControl as DataGridViewTextBoxEditingControl;
            if (editControl == null)
                return false;

            editControl.Undo();
            return true;
        }

        /// <summary>
        /// アンドゥ/リドゥによる取り消し後の表示設定メソッド
        /// </summary>
        /// <param name="undoTransaction">アンドゥバッファ</param>
        public void Undone(LayoutInputUndoTransaction undoTransaction)
        {
            // The grid is rebuilt first because the undone change may have added, removed or
            // reordered items, and the selection lookup below reads row headers written by that
            // rebuild. A null transaction stops right after the rebuild.
            this.SetInputGrid();

            if (undoTransaction == null)
                return;

            int itemIndex;
            int lineIndex;
            DataGridViewColumn col;

            LayoutInput input = this.mLayout.GetInput();
            IList<object> inputItems = input.Items;

            // A SelectedObject that is a display line points into a LayoutInputDisplay; anything
            // else is looked up as a top-level entry of input.Items. IndexOf gives -1 for an
            // object no longer in the list, which becomes item number 0 and then matches no
            // header, so nothing is selected.
            LayoutInputDisplayLine displayLine = undoTransaction.SelectedObject as LayoutInputDisplayLine;
            if (displayLine == null)
            {
                // LayoutInputItemのカレントセルを取得
                itemIndex = inputItems.IndexOf(undoTransaction.SelectedObject);
                lineIndex = 0;

                col = this.GetInputGridColumn(undoTransaction.PropertyName);
            }
            else
            {
                // LayoutInputDisplayのカレントセルを取得
                LayoutInputDisplay display = null;
                // Linear search for the display that owns the line. The inner break leaves only
                // the line loop, so scanning continues over the remaining displays and the last
                // owner found is kept.
                foreach (Object obj in inputItems)
                {
                    LayoutInputDisplay disp = obj as LayoutInputDisplay;
                    if (disp == null) continue;

                    foreach (LayoutInputDisplayLine line in disp.Lines)
                    {
                        if (line == displayLine)
                        {
                            display = disp;
                            break;
                        }
                    }
                }
                // If no display holds the line any more, fall back to item 1 with no column, which
                // selects that item's first row.
                if (display == null)
                {
                    itemIndex = 0;
                    lineIndex = 0;
                    col = null;
                }
                else
                {
                    itemIndex = inputItems.IndexOf(display);
                    lineIndex = display.Lines.IndexOf(displayLine);

                    col = this.GetInputGridColumn(undoTransaction.PropertyName);
                }
            }

            // A property name with no matching column (see GetInputGridColumn) selects the whole
            // item; otherwise the exact cell is selected, lineIndex rows below the item's header
            // row. Item numbers are 1-based, hence the +1 on the list index.
            if (col == null)
                this.SelectInputGridRow(itemIndex + 1);
            else
                this.SelectInputGridCell(itemIndex + 1, lineIndex, col);
        }

        /// <summary>
        /// アンドゥ/リドゥによる取り消し後の表示設定メソッド
        /// </summary>
        /// <param name="undoTransaction">アンドゥバッファ</param>
        public void Redone(LayoutInputUndoTransaction undoTransaction)
        {
            // Redo needs the same grid refresh and reselection as undo, so it forwards the same
            // transaction.
            this.Undone(undoTransaction);
        }
        #endregion

        #region 切り取り・コピー・貼り付け

        /// <summary>
        /// The clipboard operations act only on the text box editor of a cell in edit mode. With no
        /// editor, or a combo editor, they do nothing, which matches what the IsEnabledMenu
        /// properties report.
        /// </summary>
        public void Cut()
        {
            DataGridViewTextBoxEditingControl editControl = this.dataGridViewInput.EditingControl as DataGridViewTextBoxEditingControl;
            if (editControl != null)
                editControl.Cut();
        }

        public void Copy()
        {
            DataGridViewTextBoxEditingControl editControl = this.dataGridViewInput.EditingControl as DataGridViewTextBoxEditingControl;
            if (editControl != null)
                editControl.Copy();
        }

        public void Paste()
        {
            DataGridViewTextBoxEditingControl editControl = this.dataGridViewInput.EditingControl as DataGridViewTextBoxEditingControl;
            if (editControl != null)
                editControl.Paste();
        }

        #endregion

        /// <summary>
        /// Called from CellValidating, not from a combo event, when the field column's value is
        /// committed. currentNo is the 1-based item number and lineDef the line within the display,
        /// both taken from GetDisplayItemIndex. The model line is updated first, and then the
        /// derived text, start and length are written back into the same grid row, because
        /// SetInputGrid is not run again here.
        /// </summary>
        void FieldNameComboBox_SelectedIndexChanged(int currentNo, int lineDef, string value, int rowIndex)
        {
            // 現在設定されている項目名称を取得し、
            // 選択された項目名称と異なっている場合は処理を行う
            string currFieldName = string.Empty;
            LayoutInput input = this.mLayout.GetInput();
            // Input-item rows carry no field binding, so nothing changes for them.
            Object item = input.Items[currentNo - 1];
            if (!(item is LayoutInputDisplay))
                return;

            LayoutInputDisplayLine fieldLineBin = ((LayoutInputDisplay)item).Lines[lineDef];
            // GetItem looks up the field by the chosen name. The result is used below only when
            // the name is non-empty, so the blank entry at the top of the combo never reaches
            // selectedItem.FieldLength.
            LayoutItemField selectedItem = (LayoutItemField)this.mLayout.GetItem(value);

            currFieldName = fieldLineBin.FieldName;
            if (string.IsNullOrEmpty(currFieldName))
                currFieldName = string.Empty;

            if (currFieldName == value)
                return;  // 同じ場合は元々のままなので何もしない

            // -1 for both is what SetFieldName receives when the field is cleared.
            int startPos = -1;
            int length = -1;

            if (!string.IsNullOrEmpty(value))
            {
                // Keeps the line's current start position, raised to at least 1, and sizes the
                // length to run from there to the end of the field. For example, start 4 with a
                // field of length 10 gives 10 + 1 - 4 = 7; start 12 gives -1, which is raised to
                // 1; start 0 becomes 1 and yields the full 10.
                startPos = fieldLineBin.StartPos;
                if (startPos <= 0)
                    startPos = 1;

                length = selectedItem.FieldLength + 1 - startPos;
                if (length <= 0)
                    length = 1;

                // LCD行の長さの範囲内に収める
                InputDeviceInfo deviceInfo = this.mLayout.Settings == null?
                    null: this.mLayout.Settings.InputDeviceInfo;
                if (deviceInfo != null)
                {
                    // The line index also selects the LCD row, so the length is capped at that
                    // row's width. A result of 7 on an 8-wide row stays 7, while a 16-character
                    // field starting at 1 on the same row becomes 8.
                    int maxLength = deviceInfo.LcdInfo.LcdRows[lineDef].Length;
                    length = Math.Min(length, maxLength);
                }
            }
               
            fieldLineBin.SetFieldName(value, startPos, length);

            DataGridViewRow clickedRow = this.dataGridViewInput.Rows[rowIndex];
            // An empty choice blanks the dependent cells. Otherwise the fixed-string cell is
            // refreshed from the line's Text after SetFieldName, and start and length show the
            // values just computed.
            if (string.IsNullOrEmpty(value))
            {
                clickedRow.Cells[dataGridViewTextBoxColumnFixedString.Index].Value = string.Empty;
                clickedRow.Cells[dataGridViewTextBoxColumnStart.Index].Value = string.Empty;
                clickedRow.Cells[dataGridViewTextBoxColumnLength.Index].Value = string.Empty;
            }
            else {
                clickedRow.Cells[dataGridViewTextBoxColumnFixedString.Index].Value = fieldLineBin.Text;
                clickedRow.Cells[dataGridViewTextBoxColumnStart.Index].Value = startPos.ToString(CultureInfo.InvariantCulture);
                clickedRow.Cells[dataGridViewTextBoxColumnLength.Index].Value = length.ToString(CultureInfo.InvariantCulture);
            }

            // Reapplies the read-only flags, so the text, start, length and filling cells open
            // only while a field is chosen, and repaints the row so that CellFormatting recolors
            // them.
            this.SetEnableDispLines(lineDef, rowIndex, value != string.Empty);
        }

        #region Gridに対するコントロールより取得するイベント
        /// <summary>
        /// During automatic scaling, after the base call, the row header width and every
        /// fixed-width column are multiplied by the horizontal factor; for example, 40 px at a
        /// factor of 1.5 becomes 60. Columns with an auto-size mode are skipped because they
        /// compute their own width. Every column set up in the designer uses AllCells, so only the
        /// header width changes unless a column's mode is altered.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {

            base.ScaleControl(factor, specified);

            if (this.ScaleChildren == true)
            {
                if ((specified & BoundsSpecified.Width) == BoundsSpecified.Width)
                {
                    // ヘッダの幅を変更
                    this.dataGridViewInput.RowHeadersWidth = (int)(this.dataGridViewInput.RowHeadersWidth * factor.Width);

                    // データグリッドビューのサイズを変更
                    foreach (DataGridViewColumn col in this.dataGridViewInput.Columns)
                    {
                        if (col.AutoSizeMode == DataGridViewAutoSizeColumnMode.None ||
                            (col.AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet &&
                            this.dataGridViewInput.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None))
                        {
                            col.Width = (int)(col.Width * factor.Width);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Colors each cell by its current ReadOnly flag. Because SetEnableDispLines switches that
        /// flag per cell, the Moccasin highlight follows whether a field is chosen on the line.
        /// High-contrast mode always gets the window color. Any exception from the cell lookup is
        /// swallowed, and the cell keeps its default style.
        /// </summary>
        private void dataGridViewInput_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // 読み取り専用セル・ハイコントラスト時はシステム色
                if (this.dataGridViewInput.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly)
                {
                    e.CellStyle.BackColor = SystemColors.Window;
                }
                else if (SystemInformation.HighContrast)
                {
                    e.CellStyle.BackColor = SystemColors.Window;
                }
                else
                {
                    // 編集可能セルのハイライト
                    e.CellStyle.BackColor = Color.Moccasin;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Forces the selection to cover whole items: a click on any line of a display selects all
        /// of that display's rows and nothing else. The handler detaches itself because setting
        /// Row.Selected below raises SelectionChanged again, and the finally block reattaches it
        /// even when something fails.
        /// </summary>
        private void dataGridViewInput_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // 選択処理中はイベントを受け取らない
                this.dataGridViewInput.SelectionChanged -= new System.EventHandler(this.dataGridViewInput_SelectionChanged);
                try
                {
                    DataGridViewRow selectedRow;
                    {
                        // Prefers the current cell's row when that row is selected, and falls back
                        // to the first entry of SelectedRows.
                        DataGridViewCell currentCell = this.dataGridViewInput.CurrentCell;
                        if (currentCell != null)
                        {
                            DataGridViewRow row = this.dataGridViewInput.Rows[currentCell.RowIndex];
                            if (row.Selected == true)
                                selectedRow = row;
                            else
                                selectedRow = null;
                        }
                        else
                            selectedRow = null;

                        if (selectedRow == null)
                        {
                            DataGridViewSelectedRowCollection rows = this.dataGridViewInput.SelectedRows;
                            if (rows.Count > 0)
                                selectedRow = rows[0];
                            else
                                selectedRow = null;
                        }
                    }

                    if (selectedRow != null)
                    {
                        // A pending edit is committed first. If EndEditWithValidating returns
                        // false, all selection is cleared instead of being expanded.
                        bool dataGridErrorState = dataGridViewInput.EndEditWithValidating();
                        if (!dataGridErrorState)
                        {
                            foreach (DataGridViewRow row in this.dataGridViewInput.SelectedRows)
                            {
                                row.Selected = false;
                            }
                        }
                        else
                        {
                            LayoutInput input = this.mLayout.GetInput();
                            IList<object> inputItems = input.Items;
                            int currentNo;
                            int lineIndex;
                            GetDisplayItemIndex(selectedRow.Index, out currentNo, out lineIndex);
                            LayoutInputDisplay item;
                            if (currentNo - 1 >= 0 && currentNo - 1 < inputItems.Count)
                            {
                                item = inputItems[currentNo - 1] as LayoutInputDisplay;
                            }
                            else
                            {
                                item = null;
                            }                                               
                            int rangeBeginRow;
                            int rangeEndRow;
                            if (item == null)
                            {
                                rangeBeginRow = selectedRow.Index;
                                rangeEndRow = rangeBeginRow;
                            }
                            else
                            {
                                // Expands the selection to the item's full block. For example, a
                                // 3-line display whose first line is grid row 5, clicked on its
                                // third line (row 7, lineIndex 2), gives rows 5 to 7. Input items
                                // and unmatched rows select only the clicked row.
                                rangeBeginRow = selectedRow.Index - lineIndex;
                                rangeEndRow = rangeBeginRow + item.Lines.Count - 1;
                            }

                            // createing selected row
                            for (int i = rangeBeginRow; i <= rangeEndRow; i++)
                            {
                                // The bound check stops the loop at the last grid row if
                                // Lines.Count reaches past it.
                                if (i < dataGridViewInput.Rows.Count)
                                {
                                    dataGridViewInput.Rows[i].Selected = true;
                                }
                            }

                            // deselected another row
                            foreach (DataGridViewRow row in this.dataGridViewInput.SelectedRows)
                            {
                                if (row.Index < rangeBeginRow || row.Index > rangeEndRow)
                                {
                                    row.Selected = false;
                                }
                            }
                        }
                    }

                    // Button states are recomputed on every selection change, from the adjusted
                    // selection.
                    this.buttonDelete.Enabled = this.IsEnabledButtonDelete;
                    this.buttonMoveUp.Enabled = this.IsEnabledButtonMoveUp;
                    this.buttonMoveDown.Enabled = this.IsEnabledButtonMoveDown;
                }
                finally
                {
                    this.dataGridViewInput.SelectionChanged += new System.EventHandler(this.dataGridViewInput_SelectionChanged);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Entering either combo column puts the cell straight into edit mode. SelectInputGridCell
        /// and CheckInputDisplay detach this handler while they set CurrentCell, so moves made by
        /// code do not start an edit.
        /// </summary>
        private void dataGridViewInput_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // コンボボックス列に入ったら編集モードへ入る
                if (dataGridViewInput.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
                {
                    // BeginEdit(false)とすることコンボボックスが下向きの矢印を表示する
                    dataGridViewInput.BeginEdit(false);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The grid reuses its combo editing control across cells, so the items are rebuilt at
        /// every field-column edit with the choices valid for that row. The filling column keeps
        /// the column's fixed list.
        /// </summary>
        private void dataGridViewInput_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                DataGridViewComboBoxEditingControl comboBox = e.Control as DataGridViewComboBoxEditingControl;
                if (comboBox != null && 
                    this.dataGridViewInput.Columns[this.dataGridViewInput.CurrentCell.ColumnIndex] == this.dataGridViewComboBoxColumnField)
                {
                    this.SetupInputGridComboEditField(comboBox, this.dataGridViewInput.CurrentCell.RowIndex);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Pushes each committed cell into the model; the column decides which property of the
        /// display or its line receives the formatted value. Any exception, from parsing or from a
        /// model setter, ends in the catch below, which shows the message and cancels validation so
        /// the cell stays in edit mode.
        /// </summary>
        private void dataGridViewInput_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                int currentNo = 0;
                int lineDef = 0;

                // 編集中でないセルは何もしない
                if (!dataGridViewInput[e.ColumnIndex, e.RowIndex].IsInEditMode)
                {
                    return;
                }


                LayoutInput input = this.mLayout.GetInput();

                IList<Object> inputItems = input.Items;
                GetDisplayItemIndex(e.RowIndex, out currentNo, out lineDef);

                LayoutInputDisplay item;
                // currentNo is 1-based. An empty list or a number above the count leaves item
                // null, and input-item rows also give null through the as-cast, so only display
                // rows are written.
                if (inputItems.Count == 0 || currentNo > inputItems.Count)
                {
                    item = null;
                }
                else
                {
                    item = inputItems[currentNo - 1] as LayoutInputDisplay;
                }
                if (item == null)
                    return;
                // Using InvariantCulture keeps the number parsing below independent of the user's
                // locale. The formatted value is the text or combo label shown in the cell.
                string value = Convert.ToString(e.FormattedValue, CultureInfo.InvariantCulture);

                if (e.ColumnIndex == this.dataGridViewTextBoxColumnName.Index)
                {
                    item.ItemDispName = value;
                }
                else if (e.ColumnIndex == this.dataGridViewTextBoxColumnFixedString.Index)
                {
                    LayoutInputDisplayLine lineInfo = item.Lines[lineDef];
                    lineInfo.Text = value;
                }
                else if (e.ColumnIndex == this.dataGridViewComboBoxColumnField.Index)
                {
                    // Changing the field recalculates the text, start and length on this row, so
                    // the whole control is invalidated and repainted.
                    this.FieldNameComboBox_SelectedIndexChanged(currentNo, lineDef, value, e.RowIndex);
                    this.Invalidate(true);
                }
                else if (e.ColumnIndex == this.dataGridViewTextBoxColumnStart.Index)
                {
                    int startIndex;
                    try
                    {
                        // int.Parse rejects empty or non-numeric text such as "" or "3a". The
                        // failure is rewrapped with the column header text in the
                        // InvalidNumberField message, so the dialog names the column.
                        startIndex = int.Parse(value, CultureInfo.InvariantCulture);
                    }
                    catch (Exception exc)
                    {
                        string headerText = this.dataGridViewInput.Columns[e.ColumnIndex].HeaderText;
                        string message = String.Format(CultureInfo.InvariantCulture,
                            ErrorMessage.InvalidNumberField, headerText);
                        throw new Exception(message, exc);
                    }

                    LayoutInputDisplayLine lineInfo = item.Lines[lineDef];
                    // An exception from this setter reaches the same dialog as a parse failure.
                    lineInfo.StartPos = startIndex;
                }
                else if (e.ColumnIndex == this.dataGridViewTextBoxColumnLength.Index)
                {
                    int length;
                    try
                    {
                        length = int.Parse(value, CultureInfo.InvariantCulture);
                    }
                    catch (Exception exc)
                    {
                        string headerText = this.dataGridViewInput.Columns[e.ColumnIndex].HeaderText;
                        string message = String.Format(CultureInfo.InvariantCulture,
                            ErrorMessage.InvalidNumberField, headerText);
                        throw new Exception(message, exc);
                    }

                    LayoutInputDisplayLine lineInfo = item.Lines[lineDef];
                    lineInfo.Count = length;
                }
                else if (e.ColumnIndex == this.dataGridViewComboBoxColumnFilling.Index)
                {
                    LayoutInputDisplayLine lineInfo = item.Lines[lineDef];
                    // Unrecognized labels map to NotFill in GetFillingType.
                    lineInfo.Filling = GetFillingType(value);
                }
            }
            catch (Exception ex)
            {
                // OK leaves the typed text in the editor for correction. Cancel calls RefreshEdit,
                // which puts the cell's stored value back into the editor. In both cases e.Cancel
                // keeps focus in the cell.
                DialogResult dRst = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                if (dRst == DialogResult.Cancel)
                {
                    this.dataGridViewInput.RefreshEdit();
                }
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The grid raises DataError when a cell value cannot be formatted or parsed, for example a
        /// combo value that is not among the column's items. The cell is blanked instead of the
        /// grid throwing.
        /// </summary>
        private void dataGridViewInput_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            try
            {
                // 例外によるクラッシュを無くす
                e.ThrowException = false;

                // エラーしたものは空文字にする
                dataGridViewInput[e.ColumnIndex, e.RowIndex].Value = string.Empty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region 入力データのグリッド上の挙動に対するコントロールより取得するイベント
        /// <summary>
        /// The model creates the new display and decides where it goes in the list. The grid is
        /// then rebuilt, and the caret is placed on the field combo of the new item's first line,
        /// found by its 1-based position.
        /// </summary>
        void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                LayoutInput input = this.mLayout.GetInput();
                LayoutInputDisplay inputDisplay = input.AddLayoutItemDisplay();

                this.SetInputGrid();
                this.SelectInputGridCell(input.Items.IndexOf(inputDisplay) + 1, 0, 
                    dataGridViewComboBoxColumnField);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes only LayoutInputDisplay items; a selected input-item row falls through without
        /// any message.
        /// </summary>
        void buttonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridViewInput.SelectedRows.Count <= 0)
                {
                    return;
                }

                LayoutInput input = this.mLayout.GetInput();
                IList<Object> items = input.Items;

                //削除する行を取得
                DataGridViewRow row = dataGridViewInput.SelectedRows[0];

                int currentNo;
                int lineIndex;
                GetDisplayItemIndex(row.Index, out currentNo, out lineIndex);
                LayoutInputDisplay itemDisplay;
                if (currentNo - 1 >= 0 && currentNo - 1 < items.Count)
                {
                    itemDisplay = items[currentNo - 1] as LayoutInputDisplay;
                }
                else
                {
                    itemDisplay = null;
                }

                //削除後、選択を新しい位置にセットする
                if (itemDisplay != null)
                {
                    input.RemoveLayoutItemDisplay(itemDisplay);
                    // Keeps the selection at the same number, clamped to the new count. Deleting
                    // item 2 of 4 selects the item now at position 2, deleting item 4 of 4 selects
                    // 3, and deleting the only item gives 0, which matches no header and selects
                    // nothing.
                    int toBeSelected = Math.Min(currentNo, input.Items.Count);

                    this.SetInputGrid();
                    this.SelectInputGridRow(toBeSelected);
                    dataGridViewInput.Select();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Swaps the selected item with the one above it after two checks. The first is a
        /// data-source check on the pair being swapped. The second is a print-quantity check that,
        /// when the input device requires a print quantity, refuses any swap involving that item.
        /// </summary>
        void buttonMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridViewInput.SelectedRows.Count <= 0)
                {
                    return;
                }
                int currentNo, lineIndex;

                LayoutInput input = this.mLayout.GetInput();
                IList<Object> items = input.Items;

                DataGridViewRow currRow = dataGridViewInput.SelectedRows[0];
                GetDisplayItemIndex(currRow.Index, out currentNo, out lineIndex);

                //一番上の場合は何もしない
                if (currentNo - 1 <= 0 || currentNo - 1 >= items.Count)
                {
                    return;
                }
                // The guard leaves currentNo at 2 or more, so currentNo - 2 is a valid index for
                // the previous item.
                Object nowItem = items[currentNo - 1];
                Object preItem = items[currentNo - 2];

                bool bMoveable;

                #region 移動対象チェック
                // A display moving above an input item is blocked when that item's field is among
                // the display's data-source fields. An input item moving above another is blocked
                // when the upper item's field is a data source of the moving one. Moving above a
                // display is allowed, and an object of neither type is never moved.
                if (nowItem is LayoutInputDisplay)
                {
                    LayoutInputDisplay display = (LayoutInputDisplay)nowItem;
                    if (preItem is LayoutInputItem)
                    {
                        LayoutInputItem item = (LayoutInputItem)preItem;
                        IList<LayoutItemField> fieldDependents = display.GetDataSourceFields();

                        LayoutItemField field = item.Item as LayoutItemField;
                        if (field == null)
                        {
                            bMoveable = true;
                        }
                        else
                        {
                            // データソースとして参照している項目より前には移動できない
                            bMoveable = !(fieldDependents.Contains(field));
                        }
                    }
                    else
                    {
                        bMoveable = true;
                    }
                }
                else if (nowItem is LayoutInputItem)
                {
                    LayoutInputItem nowInputItem = (LayoutInputItem)nowItem;
                    if (preItem is LayoutInputItem)
                    {
                        LayoutInputItem prevInputItem = (LayoutInputItem)preItem;

                        LayoutItemField fieldDependents = nowInputItem.Item as LayoutItemField;
                        LayoutItemField fieldItem = prevInputItem.Item as LayoutItemField;
                        if (fieldDependents == null || fieldItem == null)
                        {
                            bMoveable = true;
                        }
                        else
                        {
                            IList<LayoutItemField> fieldDependency = fieldDependents.GetDataSourceFields();

                            // データソースとして参照している項目より前には移動できない
                            bMoveable = !fieldDependency.Contains(fieldItem);
                        }
                    }
                    else
                    {
                        bMoveable = true;
                    }
                }
                else
                {
                    bMoveable = false;
                }
                #endregion

                if (nowItem != null)
                {
                    InputDeviceInfo deviceInfo = this.mLayout.Settings.InputDeviceInfo;
                    // Without an input device description, a print quantity is treated as not
                    // required.
                    bool isNecessaryPrintQuantity = deviceInfo == null? false:
                        deviceInfo.ExtendedCommandInfo.IsNecessaryPrintQuantity;

                    LayoutItemPrintQuantity printQuantityHolder = null;

                    // The print-quantity holder is taken from the moving item first and then from
                    // its neighbour. Either one triggers the warning when the device requires a
                    // print quantity, and that warning takes precedence over the dependency
                    // result.
                    if (printQuantityHolder == null)
                    {
                        LayoutInputItem inputItem = nowItem as LayoutInputItem;
                        if (inputItem != null)
                            printQuantityHolder = inputItem.Item as LayoutItemPrintQuantity;
                    }

                    if (printQuantityHolder == null)
                    {
                        LayoutInputItem inputItem = preItem as LayoutInputItem;
                        if (inputItem != null)
                            printQuantityHolder = inputItem.Item as LayoutItemPrintQuantity;
                    }

                    if (isNecessaryPrintQuantity && printQuantityHolder != null)
                    {
                        // 印字枚数が必須の場合、印字枚数項目に関わる移動は不可
                        string itemName = printQuantityHolder.Name.TrimStart(new char[] { ' ' });
                        string message = String.Format(CultureInfo.InvariantCulture,
                            ErrorMessage.InputDisplayItemCannotMove, itemName);
                        MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (bMoveable)
                    {
                        // After the swap the item's number drops by one, so that number is
                        // reselected and focus goes back to the grid.
                        input.UpInputItem(nowItem);

                        this.SetInputGrid();
                        this.SelectInputGridRow(currentNo - 1);
                        dataGridViewInput.Select();
                    }
                    else
                    {
                        MessageBox.Show(ErrorMessage.InputDisplayItemCannotMoveUp,
                            Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Counterpart of buttonMoveUp_Click that swaps the selected item with the one after it,
        /// using the same two checks seen from the other side.
        /// </summary>
        void buttonMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridViewInput.SelectedRows.Count <= 0)
                {
                    return;
                }
                int currentNo, lineIndex;

                LayoutInput input = this.mLayout.GetInput();
                IList<Object> items = input.Items;

                DataGridViewRow currRow = dataGridViewInput.SelectedRows[0];
                GetDisplayItemIndex(currRow.Index, out currentNo, out lineIndex);

                //一番下の場合は何もしない
                if (currentNo - 1 < 0 || currentNo >= items.Count)
                {
                    return;
                }
                // currentNo is below items.Count here, so it is a valid index for the following
                // item.
                Object nowItem = items[currentNo - 1];
                Object nextItem = items[currentNo];

                bool bMoveable;

                #region 移動対象チェック
                // An input item moving below a display is blocked when its field is among the
                // display's data-source fields. It is also blocked below another input item that
                // draws data from it. A display may always move down, and an object of neither
                // type never moves.
                if (nowItem is LayoutInputItem)
                {
                    LayoutInputItem item = (LayoutInputItem)nowItem;
                    if (nextItem is LayoutInputDisplay)
                    {
                        LayoutInputDisplay display = (LayoutInputDisplay)nextItem;
                        IList<LayoutItemField> fieldDependents = display.GetDataSourceFields();

                        LayoutItemField field = item.Item as LayoutItemField;
                        if (field == null)
                        {
                            bMoveable = true;
                        }
                        else
                        {
                            // データソースとして参照されている項目は参照元より後には移動できない
                            bMoveable = !(fieldDependents.Contains(field));
                        }
                    }
                    else if (nextItem is LayoutInputItem)
                    {
                        LayoutInputItem nextInputItem = (LayoutInputItem)nextItem;

                        LayoutItemField fieldItem = item.Item as LayoutItemField;
                        LayoutItemField fieldDependents = nextInputItem.Item as LayoutItemField;
                        if (fieldItem == null || fieldDependents == null)
                        {
                            bMoveable = true;
                        }
                        else
                        {
                            IList<LayoutItemField> fieldDependency =  fieldDependents.GetDataSourceFields();

                            // データソースとして参照されている項目は参照元より後には移動できない
                            bMoveable = !fieldDependency.Contains(fieldItem);
                        }
                    }
                    else
                    {
                        bMoveable = true;
                    }
                }
                else if (nowItem is LayoutInputDisplay)
                {
                    bMoveable = true;
                }
                else
                {
                    bMoveable = false;
                }
                #endregion

                if (nowItem != null)
                {
                    InputDeviceInfo deviceInfo = this.mLayout.Settings.InputDeviceInfo;
                    bool isNecessaryPrintQuantity = deviceInfo == null? false:
                        deviceInfo.ExtendedCommandInfo.IsNecessaryPrintQuantity;

                    LayoutItemPrintQuantity printQuantityHolder = null;

                    // As in the move-up case, the holder is taken from the moving item and then
                    // from the next one.
                    if (printQuantityHolder == null)
                    {
                        LayoutInputItem inputItem = nowItem as LayoutInputItem;
                        if (inputItem != null)
                            printQuantityHolder = inputItem.Item as LayoutItemPrintQuantity;
                    }

                    if (printQuantityHolder == null)
                    {
                        LayoutInputItem inputItem = nextItem as LayoutInputItem;
                        if (inputItem != null)
                            printQuantityHolder = inputItem.Item as LayoutItemPrintQuantity;
                    }

                    if (isNecessaryPrintQuantity && printQuantityHolder != null)
                    {
                        // 印字枚数が必須の場合、印字枚数項目に関わる移動は不可
                        string itemName = printQuantityHolder.Name.TrimStart(new char[] { ' ' });
                        string message = String.Format(CultureInfo.InvariantCulture,
                            ErrorMessage.InputDisplayItemCannotMove, itemName);
                        MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (bMoveable)
                    {
                        // The item's number grows by one, so currentNo + 1 is selected.
                        input.DownInputItem(nowItem);

                        this.SetInputGrid();
                        this.SelectInputGridRow(currentNo + 1);
                        dataGridViewInput.Select();
                    }
                    else
                    {
                        MessageBox.Show(ErrorMessage.InputDisplayItemCannotMoveDown,
                            Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 初期化処理

        /// <summary>
        /// 入力画面のチェック
        /// </summary>
        /// <returns></returns>
        public bool CheckInputDisplay()
        {
            // Commits any open edit first; a false result ends the check right there.
            if (dataGridViewInput.EndEditWithValidating() == false)
            {
                return false;
            }

            try
            {
                //入力表示
                LayoutInput input = this.mLayout.GetInput();
                IList<Object> items = input.Items;

                // データグリッドの行インデックス
                int indexOffset = 0;
                // Walks the items in grid order while indexOffset tracks the grid row. Each input
                // item takes one row and each display line one row, so items [input, 3-line
                // display, input] occupy rows 0, 1 to 3, and 4. A display-level error therefore
                // points at the row of its first line, and a line error at that line's row.
                for (int itemIndex = 0; itemIndex < items.Count; itemIndex++)
                {
                    if (items[itemIndex] is LayoutInputDisplay)
                    {
                        IList<LayoutInputDisplayLine> fieldLines =
                            ((LayoutInputDisplay)items[itemIndex]).Lines;

                        // Display-wide checks run before the per-line checks, and the first
                        // ArgumentException stops the whole validation.
                        try
                        {
                            ((LayoutInputDisplay)items[itemIndex]).CheckAll();
                        }
                        catch (ArgumentException argEx)
                        {
                            // セル移動時のイベントを受け取らないようにする
                            this.dataGridViewInput.CellEnter -= this.dataGridViewInput_CellEnter;
                            try
                            {
                                // ChangeTheme is invoked with FormThemeTypes.Input and false
                                // before the cell is focused, with CellEnter detached around this
                                // block so that landing on a combo cell does not open its editor.
                                this.ChangeTheme(LayoutDesignWindow.FormThemeTypes.Input, false);

                                // エラー位置を直に指し示すように
                                DataGridViewColumn errCol = this.GetInputGridColumn(argEx.ParamName);
                                // The exception's ParamName carries the model property name, which
                                // GetInputGridColumn maps to a column. An unknown name leaves the
                                // current cell where it is.
                                if (errCol != null)
                                {
                                    DataGridViewCell errCell = this.dataGridViewInput.Rows[indexOffset].Cells[errCol.Index];
                                    // If the error cell is already current, it is cleared first so
                                    // the next assignment is a real change of the current cell.
                                    if (this.dataGridViewInput.CurrentCell == errCell)
                                        this.dataGridViewInput.CurrentCell = null;
                                    this.dataGridViewInput.CurrentCell = errCell;
                                }
                                // Activating the parent form brings it to the front before the
                                // warning dialog is shown.
                                this.ParentForm.Activate();
                            }
                            finally
                            {
                                this.dataGridViewInput.CellEnter += this.dataGridViewInput_CellEnter;
                            }
                            // The rethrown exception keeps only the message text before the first
                            // newline and drops what follows, where ArgumentException appends the
                            // parameter name. The outer catch then shows this shortened text.
                            string errMsg = argEx.Message.Remove(argEx.Message.IndexOf(Environment.NewLine, StringComparison.Ordinal));
                            throw new ArgumentException(errMsg);
                        }

                        for (int lineIndex = 0; lineIndex < fieldLines.Count; lineIndex++)
                        {
                            try
                            {
                                // Each line is checked on its own so the error can point at that
                                // line's row.
                                fieldLines[lineIndex].CheckAll();
                            }
                            catch (ArgumentException argEx)
                            {
                                // セル移動時のイベントを受け取らないようにする
                                this.dataGridViewInput.CellEnter -= this.dataGridViewInput_CellEnter;
                                try
                                {
                                    this.ChangeTheme(LayoutDesignWindow.FormThemeTypes.Input, false);

                                    // エラー位置を直に指し示すように
                                    DataGridViewColumn errCol = this.GetInputGridColumn(argEx.ParamName);
                                    if (errCol != null)
                                    {
                                        DataGridViewCell errCell = this.dataGridViewInput.Rows[indexOffset].Cells[errCol.Index];
                                        if (this.dataGridViewInput.CurrentCell == errCell)
                                            this.dataGridViewInput.CurrentCell = null;
                                        this.dataGridViewInput.CurrentCell = errCell;
                                    }
                                    this.ParentForm.Activate();
                                }
                                finally
                                {
                                    this.dataGridViewInput.CellEnter += this.dataGridViewInput_CellEnter;
                                }
                                string errMsg = argEx.Message.Remove(argEx.Message.IndexOf(Environment.NewLine, StringComparison.Ordinal));
                                throw new ArgumentException(errMsg);
                            }

                            // Only lines that pass move the row counter on, so a failure leaves
                            // indexOffset on the failing line's row.
                            ++indexOffset;
                        }


                    }
                    else
                    {
                        ++indexOffset;
                    }
                }

                // 入力全体のチェック
                input.CheckAll();
                return true;
            }
            catch (Exception ee)
            {
                // セル移動時のイベントを受け取らないようにする
                this.dataGridViewInput.CellEnter -= this.dataGridViewInput_CellEnter;
                // Every failure ends here as a warning dialog and a false result, including the
                // shortened rethrows and errors from input.CheckAll, which focus no cell.
                // CellEnter is detached while the dialog is shown as well.
                MessageBox.Show(ee.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.dataGridViewInput.CellEnter += this.dataGridViewInput_CellEnter;
                return false;
            }
        }

        /// <summary>
        /// 入力画面の初期化
        /// </summary>
        public void InitializeInput()
        {
            // Full reload for the current layout. The input model is refreshed against all layout
            // items, the combo columns are filled, the grid is built and item 1 is focused.
            // Finally, columns and buttons are shown or hidden depending on whether the device has
            // LCD rows.
            LayoutInput input = this.mLayout.GetInput();

            // The model is refreshed before any grid work because SetInputGrid reads input.Items
            // directly.
            input.Refresh(mLayout.AllItems, false);

            SetInputGridCombo();
            SetInputGrid();

            // The target column is the first one visible at this point, before the LCD-based
            // visibility below is applied. If no column is visible, the selection step does
            // nothing.
            DataGridViewColumn checkCol = null;
            foreach (DataGridViewColumn col in this.dataGridViewInput.Columns)
            {
                if (col.Visible)
                {
                    checkCol = col;
                    break;
                }
            }
            SelectInputGridCell(1, 0, checkCol);

            // Without an input device description, or with zero LCD rows, only the item name and
            // type columns stay visible and [Add] and [Delete] are hidden. [Up] and [Down] stay
            // visible and still reorder input items.
            bool visible = 
                mLayout.Settings.InputDeviceInfo == null? false:
                mLayout.Settings.InputDeviceInfo.LcdInfo.LcdRowCount > 0;
            this.dataGridViewTextBoxColumnLineNo.Visible = visible;
            this.dataGridViewTextBoxColumnKind.Visible = visible;
            this.dataGridViewTextBoxColumnFixedString.Visible = visible;
            this.dataGridViewComboBoxColumnField.Visible = visible;
            this.dataGridViewTextBoxColumnStart.Visible = visible;
            this.dataGridViewTextBoxColumnLength.Visible = visible;
            this.dataGridViewComboBoxColumnFilling.Visible = visible;
            this.buttonAdd.Visible = visible;
            this.buttonDelete.Visible = visible;

            // The Add and Delete states are computed only when those buttons are shown.
            if (visible)
            {
                this.buttonAdd.Enabled = this.IsEnabledButtonAdd;
                this.buttonDelete.Enabled = this.IsEnabledButtonDelete;
            }
            this.buttonMoveUp.Enabled = this.IsEnabledButtonMoveUp;
            this.buttonMoveDown.Enabled = this.IsEnabledButtonMoveDown;
        }

        /// <summary>
        /// A combo column's item list must contain every value its cells may hold, or the grid
        /// raises DataError. The field list therefore holds the empty entry plus every field name
        /// in the layout. SetupInputGridComboEditField puts the filtered list for each row into the
        /// editing control only.
        /// </summary>
        private void SetInputGridCombo()
        {
            //項目の登録
            this.dataGridViewComboBoxColumnField.Items.Clear();
            this.dataGridViewComboBoxColumnField.Items.Add(string.Empty);

            foreach (LayoutItem item in mLayout.AllItems)
            {
                LayoutItemField fieldItem = item as LayoutItemField;
                if (fieldItem == null)
                    continue;

                this.dataGridViewComboBoxColumnField.Items.Add(fieldItem.Name);
            }

            this.dataGridViewComboBoxColumnFilling.Items.Clear();
            // These four labels are the same strings that GetFillingName produces and
            // GetFillingType parses, so cell values and model values convert both ways.
            this.dataGridViewComboBoxColumnFilling.Items.Add(Strings.FillingTypesNotFill);
            this.dataGridViewComboBoxColumnFilling.Items.Add(Strings.FillingTypesAlignLeftWithSpace);
            this.dataGridViewComboBoxColumnFilling.Items.Add(Strings.FillingTypesAlignRightWithSpace);
            this.dataGridViewComboBoxColumnFilling.Items.Add(Strings.FillingTypesAlignRightWithZero);
        }

        /// <summary>
        /// Rebuilds the combo editor's choices for one grid row. The list holds an empty entry to
        /// clear the field, then every field that passes the usability filter and is not needed by
        /// a later input item.
        /// </summary>
        private void SetupInputGridComboEditField(DataGridViewComboBoxEditingControl comboBox, int rowIndex)
        {
            comboBox.Items.Clear();
            comboBox.Items.Add(string.Empty);

            int currentNo, lineIndex;

            LayoutInput input = this.mLayout.GetInput();
            IList<Object> items = input.Items;

            GetDisplayItemIndex(rowIndex, out currentNo, out lineIndex);
            // A row whose header lookup fails (item number 0), or whose number points past the
            // list, gets only the empty entry.
            if (currentNo > 0 && currentNo - 1 < items.Count)
            {
                bool isPrinterNoReferToPrintQuantity = SylaRio.Properties.Settings.Default.AllowToReferPrinterNo;

                //データソースとして指定することのできるフィールドを列挙
                foreach (LayoutItem item in mLayout.AllItems)
                { 
                    LayoutItemField fieldItem = item as LayoutItemField;
                    if (fieldItem == null)
                        continue;

                    bool canUse = false;

                    if (fieldItem is LayoutItemLayoutNo || fieldItem is LayoutItemLayoutName)
                    {
                        // [レイアウト番号]/[レイアウト名称]の場合は、表示可能かつプリセットされたレイアウトを参照しているものは、参照されているもののみ有効
                        canUse = fieldItem.IsAllowDisplay;
                        if (canUse == true)
                        {
                            bool isPresetLayout = false;
                            LayoutItemFinder fundFinder = fieldItem.LayoutFinder;
                            if (fundFinder == null)
                                isPresetLayout = false;
                            else
                                isPresetLayout = fundFinder.IsPresetLayout;

                            if (isPresetLayout == true && fieldItem.IsReferredTo == false)
                            {
                                canUse = false;
                            }
                        }
                    }
                    else if (fieldItem is LayoutItemPrinterNo) 
                    {
                        // プリンタ番号の参照が許可されている場合は、表示可能なら有効とする
                        if (isPrinterNoReferToPrintQuantity)
                            canUse = fieldItem.IsAllowDisplay;
                        else
                            canUse = false;
                    }
                    else
                    {
                        // それ以外は、表示可能なら有効とする
                        canUse = fieldItem.IsAllowDisplay;
                    }

                    if (canUse == true)
                    {
                        // masterItems holds the candidate field and the fields it draws data from.
                        // If any input item after this entry (list indices from currentNo onward)
                        // enters one of them, the candidate is dropped. For example, with the
                        // display at item 2 and item 3 entering field F, F is dropped, and so is
                        // any field whose data sources include F.
                        IList<LayoutItemField> masterItems = fieldItem.GetDataSourceFields();
                        masterItems.Add(fieldItem);

                        //後ろの入力項目で使用している場合は利用できない
                        for (int i = currentNo; i < items.Count && canUse != false; i++)
                        {
                            LayoutInputItem searchItem = items[i] as LayoutInputItem;
                            LayoutItem searchItem2 = null;
                            if (searchItem != null)
                                searchItem2 = searchItem.Item;
                            if (searchItem2 is LayoutItemField)
                            {
                                LayoutItemField searchField = (LayoutItemField)searchItem2;
                                if (masterItems.Contains(searchField))
                                {
                                    canUse = false;
                                }
                            }
                        }
                    }
                    if (canUse == true)
                    {
                        comboBox.Items.Add(fieldItem.Name);
                    }
                }
                {
                    // The editor's selection is set to the line's current field name when that
                    // name survived the filter; otherwise the selection stays as it was after
                    // Clear.
                    LayoutInputDisplay item = items[currentNo - 1] as LayoutInputDisplay;
                    {
                        if (item != null)
                        {
                            LayoutInputDisplayLine fieldLine = item.Lines[lineIndex];
                            int findex = comboBox.Items.IndexOf(fieldLine.FieldName);
                            if (findex >= 0)
                                comboBox.SelectedIndex = findex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a grid row to a 1-based item number and a line index by walking upward until a row
        /// header converts to a non-zero number. The continuation rows of a display have an empty
        /// header, on which Convert.ToInt32 throws, and a negative row index also throws; the empty
        /// catch swallows both and the walk goes on. At most max(1, LCD row count) rows are tried.
        /// </summary>
        private void GetDisplayItemIndex(int gridRowIndex, out int inputItemNo, out int lineIndex)
        {
            inputItemNo = 0;

            InputDeviceInfo deviceInfo = mLayout.Settings.InputDeviceInfo;
            int rowCount = deviceInfo == null ? 0 : deviceInfo.LcdInfo.LcdRowCount;

            int iCount = Math.Max(1, rowCount);
            DataGridViewRowCollection rows = dataGridViewInput.Rows;
            lineIndex = 0;
            for (; lineIndex < iCount; lineIndex++)
            {
                try
                {
                    inputItemNo = Convert.ToInt32(rows[gridRowIndex - lineIndex].HeaderCell.Value, CultureInfo.InvariantCulture);
                    if (inputItemNo != 0)
                        break;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Model-side lookup that does not read the grid. It finds the display containing the given
        /// line and returns that display's 1-based item number and the line's position, or 0 and 0
        /// when no display holds the line.
        /// </summary>
        private void GetDisplayItemIndex(LayoutInputDisplayLine displayLine, out int inputItemNo, out int lineIndex)
        {
            inputItemNo = 0;
            lineIndex = 0;

            LayoutInput input = this.mLayout.GetInput();

            IList<object> items = input.Items;
            for (int i = 0; i < items.Count; i++) 
            {
                Object item = items[i];
                if (item is LayoutInputDisplay)
                {
                    LayoutInputDisplay display = (LayoutInputDisplay)item;
                    int lineNo = display.Lines.IndexOf(displayLine);
                    if (lineNo >= 0)
                    {
                        inputItemNo = i + 1;
                        lineIndex = lineNo;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the grid from input.Items in place: existing rows are reused, missing ones are
        /// appended, and surplus rows are removed at the end. Only the first row of each item gets
        /// the 1-based item number in its header. GetDisplayItemIndex, SelectInputGridRow and
        /// SelectInputGridCell all search for those headers.
        /// </summary>
        public void SetInputGrid()
        {
            LayoutInput input = this.mLayout.GetInput();

            IList<Object> items = input.Items;
            // currentNo counts grid rows written so far, not items. For example, items [input,
            // 2-line display] produce 3 rows with headers "1", "2" and "".
            int currentNo = 0;
            for (int i = 0; i < items.Count; i++)
            {
                Object item = items[i];
                string indexStr = (i + 1).ToString(CultureInfo.InvariantCulture);

                if (item is LayoutInputItem)
                {
                    LayoutInputItem inputItem = (LayoutInputItem)item;
                    LayoutItem layoutItem = inputItem.Item;
                    string itemName;
                    if (layoutItem == null)
                        itemName = string.Empty;
                    else
                        itemName = layoutItem.DisplayName;

                    // Type names exist only for the listed item classes; any other class, or a
                    // null item, shows an empty type.
                    string typeName;
                    if (layoutItem is LayoutItemText)
                        typeName = Strings.LayoutItemText;
                    else if (layoutItem is LayoutItemBarcode)
                        typeName = Strings.LayoutItemBarcode;
                    else if (layoutItem is LayoutItemPrice)
                        typeName = Strings.LayoutItemPrice;
                    else if (layoutItem is LayoutItemDateTime)
                        typeName = Strings.LayoutItemDateTime;
                    else if (layoutItem is LayoutItemSequence)
                        typeName = Strings.LayoutItemSequence;
                    else if (layoutItem is LayoutItemGraphic)
                        typeName = Strings.LayoutItemGraphic;
                    else if (layoutItem is LayoutItemGraphicField)
                        typeName = Strings.LayoutItemGraphicField;
                    else if (layoutItem is LayoutItemPrintQuantity)
                        typeName = Strings.LayoutItemPrintQuantity;
                    else
                        typeName = string.Empty;

                    currentNo++;
                    if (currentNo > dataGridViewInput.Rows.Count)
                    {
                        dataGridViewInput.Rows.Add();
                    }
                    DataGridViewRow clickedRow = this.dataGridViewInput.Rows[currentNo - 1];
                    clickedRow.HeaderCell.Value = indexStr;
                    clickedRow.Cells[dataGridViewTextBoxColumnLineNo.Index].Value = string.Empty;
                    clickedRow.Cells[dataGridViewTextBoxColumnName.Index].Value = itemName;
                    clickedRow.Cells[dataGridViewTextBoxColumnKind.Index].Value = Strings.InputTypesInput;
                    clickedRow.Cells[dataGridViewTextBoxColumnType.Index].Value = typeName;
                    clickedRow.Cells[dataGridViewTextBoxColumnFixedString.Index].Value = string.Empty;
                    clickedRow.Cells[dataGridViewComboBoxColumnField.Index].Value = string.Empty;
                    clickedRow.Cells[dataGridViewTextBoxColumnStart.Index].Value = string.Empty;
                    clickedRow.Cells[dataGridViewTextBoxColumnLength.Index].Value = string.Empty;
                    clickedRow.Cells[dataGridViewComboBoxColumnFilling.Index].Value = string.Empty;
                    // The whole row is locked, whereas display rows get per-cell flags from
                    // SetEnableDispLines.
                    clickedRow.ReadOnly = true; //編集禁止
                }
                else if (item is LayoutInputDisplay)
                {
                    LayoutInputDisplay inputItem = (LayoutInputDisplay)item;
                    IList<LayoutInputDisplayLine> lines = inputItem.Lines;
                    for (int j = 0; j < lines.Count; j++)
                    {
                        string itemIndex;
                        if (j == 0)
                            itemIndex = indexStr;
                        else
                            itemIndex = string.Empty;

                        string itemName;
                        if (j == 0)
                            itemName = inputItem.ItemDispName;
                        else
                            itemName = String.Empty;

                       string fieldNameStr;
                       string fieldStartPos;
                       string fieldLength;
                       fieldNameStr = lines[j].FieldName;
                       // Start and length are shown only when a field is bound; a line with fixed
                       // text only shows blanks in those cells.
                       if (string.IsNullOrEmpty(fieldNameStr))
                       {
                           fieldStartPos = string.Empty;
                           fieldLength = string.Empty;
                       }
                       else
                       {
                           fieldStartPos = lines[j].StartPos.ToString(CultureInfo.InvariantCulture);
                           fieldLength = lines[j].Count.ToString(CultureInfo.InvariantCulture);
                       }

                       string fillingString;
                       fillingString = GetFillingName(lines[j].Filling);

                        currentNo++;
                        if (currentNo > dataGridViewInput.Rows.Count)
                        {
                            dataGridViewInput.Rows.Add();
                        }
                        DataGridViewRow clickedRow = this.dataGridViewInput.Rows[currentNo - 1];
                        clickedRow.HeaderCell.Value = itemIndex;
                        clickedRow.Cells[dataGridViewTextBoxColumnLineNo.Index].Value = (j + 1).ToString(CultureInfo.InvariantCulture);
                        clickedRow.Cells[dataGridViewTextBoxColumnName.Index].Value = itemName;
                        clickedRow.Cells[dataGridViewTextBoxColumnKind.Index].Value = Strings.InputTypesDisplay;
                        clickedRow.Cells[dataGridViewTextBoxColumnType.Index].Value = string.Empty;
                        //fixedString should be raw text, rather than processed text
                        clickedRow.Cells[dataGridViewTextBoxColumnFixedString.Index].Value = lines[j].Text;
                        clickedRow.Cells[dataGridViewComboBoxColumnField.Index].Value = fieldNameStr;
                        clickedRow.Cells[dataGridViewTextBoxColumnStart.Index].Value = fieldStartPos;
                        clickedRow.Cells[dataGridViewTextBoxColumnLength.Index].Value = fieldLength;
                        clickedRow.Cells[dataGridViewComboBoxColumnFilling.Index].Value = fillingString;

                        this.SetEnableDispLines(j, currentNo - 1, !string.IsNullOrEmpty(fieldNameStr));
                    }
                }
            }

            // 古い行を削除
            while (this.dataGridViewInput.Rows.Count > currentNo)
                this.dataGridViewInput.Rows.RemoveAt(this.dataGridViewInput.Rows.Count - 1);
        }

        /// <summary>
        /// rowNo is the 1-based item number matched against the row headers, and subItemIndex is
        /// the line offset below that header row, so (2, 1, col) targets the second line of item 2.
        /// The cell is focused only when a column is given and the cell is visible.
        /// </summary>
        private void SelectInputGridCell(int rowNo, int subItemIndex, DataGridViewColumn column)
        {
            DataGridViewRow itemRow = null;

            foreach (DataGridViewRow dr in this.dataGridViewInput.Rows)
            {
                int lineItemIndex;
                string headerValue = Convert.ToString(dr.HeaderCell.Value, CultureInfo.InvariantCulture);
                if (int.TryParse(headerValue, out lineItemIndex)
                    && lineItemIndex == rowNo)
                {
                    itemRow = dr;
                    break;
                }
            }

            if (subItemIndex > 0)
                itemRow = this.dataGridViewInput.Rows[itemRow.Index + subItemIndex];
            if (itemRow != null && column != null)
            {
                DataGridViewCell itemCell = itemRow.Cells[column.Index];
                if (itemCell.Visible)
                {
                    // CellEnter is detached so that placing the caret on a combo column does not
                    // open its editor.
                    this.dataGridViewInput.CellEnter -= this.dataGridViewInput_CellEnter;
                    try
                    {
                        // 以下の2行が無いと、グレー表示になって選択状態にならない
                        this.dataGridViewInput.CurrentCell = null;
                        foreach (DataGridViewRow row in this.dataGridViewInput.SelectedRows)
                        {
                            row.Selected = false;
                        }

                        // カレントセルを表示位置に設定
                        this.dataGridViewInput.CurrentCell = itemCell;

                        dataGridViewInput.Select();
                    }
                    finally
                    {
                        this.dataGridViewInput.CellEnter += this.dataGridViewInput_CellEnter;
                    }
                }
            }
        }

        /// <summary>
        /// Selects the first row of the item whose header equals rowNo, with the current cell in
        /// the first visible column. A number that has no header, such as 0 or one past the end,
        /// changes nothing.
        /// </summary>
        private void SelectInputGridRow(int rowNo)
        {
            DataGridViewRow itemRow = null;

            foreach (DataGridViewRow dr in this.dataGridViewInput.Rows)
            {
                int lineItemIndex;
                string headerValue = Convert.ToString(dr.HeaderCell.Value, CultureInfo.InvariantCulture);

                if (int.TryParse(headerValue, out lineItemIndex) && 
                    lineItemIndex == rowNo)
                {
                    itemRow = dr;
                    break;
                }
            }

            if (itemRow != null)
            {
                DataGridViewColumn column = null;
                foreach (DataGridViewColumn col in this.dataGridViewInput.Columns)
                {
                    if (col.Visible)
                    {
                        column = col;
                        break;
                    }
                }
                if (column != null)
                {
                    // カレントセルを行の先頭の表示列に設定
                    this.dataGridViewInput.CurrentCell = itemRow.Cells[column.Index];
                }

                // 一度選択を解除してから選択し直す
                itemRow.Selected = false;
                itemRow.Selected = true;
            }
        }

        private void SetEnableDispLines(int lineIndex, int rowIndex, bool fieldSelected)
        {
            // 使用禁止セルの設定
            DataGridViewRow clickedRow = this.dataGridViewInput.Rows[rowIndex];
            clickedRow.Cells[dataGridViewTextBoxColumnName.Index].ReadOnly = lineIndex == 0 ? false : true;
            clickedRow.Cells[dataGridViewComboBoxColumnField.Index].ReadOnly = false;
            clickedRow.Cells[dataGridViewTextBoxColumnFixedString.Index].ReadOnly = fieldSelected ? false : true;
            clickedRow.Cells[dataGridViewTextBoxColumnStart.Index].ReadOnly = fieldSelected ? false : true;
            clickedRow.Cells[dataGridViewTextBoxColumnLength.Index].ReadOnly = fieldSelected ? false : true;
            clickedRow.Cells[dataGridViewComboBoxColumnFilling.Index].ReadOnly = fieldSelected ? false : true;

            this.dataGridViewInput.InvalidateRow(rowIndex);
        }

        /// <summary>
        /// Maps the model's filling type to the label shown in the filling combo. Any other enum
        /// value shows the NotFill label, which matches the fallback in GetFillingType.
        /// </summary>
        private string GetFillingName(FillingTypes type)
        {
            string rstStr;
            switch (type)
            {
                case FillingTypes.NotFill:
                    rstStr = Strings.FillingTypesNotFill;
                    break;
                case FillingTypes.AlignLeftWithSpace:
                    rstStr = Strings.FillingTypesAlignLeftWithSpace;
                    break;
                case FillingTypes.AlignRightWithSpace:
                    rstStr = Strings.FillingTypesAlignRightWithSpace;
                    break;
                case FillingTypes.AlignRightWithZero:
                    rstStr = Strings.FillingTypesAlignRightWithZero;
                    break;
                default:
                    rstStr = Strings.FillingTypesNotFill;
                    break;
            }
            return rstStr;
        }

        /// <summary>
        /// Reverse of GetFillingName, by exact string comparison; an empty cell or any unrecognized
        /// label becomes NotFill.
        /// </summary>
        private FillingTypes GetFillingType(string name)
        {
            FillingTypes rstType;
            if (name == Strings.FillingTypesNotFill)
                rstType = FillingTypes.NotFill;
            else if (name == Strings.FillingTypesAlignLeftWithSpace)
                rstType = FillingTypes.AlignLeftWithSpace;
            else if (name == Strings.FillingTypesAlignRightWithSpace)
                rstType = FillingTypes.AlignRightWithSpace;
            else if (name == Strings.FillingTypesAlignRightWithZero)
                rstType = FillingTypes.AlignRightWithZero;
            else
                rstType = FillingTypes.NotFill;

            return rstType;
        }

        /// <summary>
        /// 取得のGrid内の列要素をプロパティ名から取得します。
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        /// <returns></returns>
        private DataGridViewColumn GetInputGridColumn(string propertyName)
        {
            // The recognized names are the model property names carried by undo transactions and
            // by ArgumentException.ParamName in CheckInputDisplay. Any other name returns null,
            // which makes Undone select the whole item and makes CheckInputDisplay leave the
            // current cell unchanged.
            DataGridViewColumn rstCol;
            if (propertyName == "ItemDispName")
                rstCol = this.dataGridViewTextBoxColumnName;
            else if (propertyName == "Text")
                rstCol = this.dataGridViewTextBoxColumnFixedString;
            else if (propertyName == "FieldName")
                rstCol = this.dataGridViewComboBoxColumnField;
            else if (propertyName == "StartPos")
                rstCol = this.dataGridViewTextBoxColumnStart;
            else if (propertyName == "Count")
                rstCol = this.dataGridViewTextBoxColumnLength;
            else if (propertyName == "Filling")
                rstCol = this.dataGridViewComboBoxColumnFilling;
            else
                rstCol = null;

            return rstCol;
        }

        #endregion
    }
}
