/*
 * Edits one string table of a project in a grid, and sends every change back into the table object
 * before the grid shows it. Row i shows record number i + 1: column 0 holds the registration
 * number, and each value column c holds Data[c - 1]. Edits, pastes, cuts, inserts, deletes,
 * clears, imports, sorts and replacements call StringTable methods, most of them with the old and
 * new sort-glyph state so undo transactions can restore the glyphs; RefreshGrid then copies the
 * records back into the cells. Column widths, wrap modes, row heights and window placement are
 * kept in settings. The closing handler decides whether to save, discard or stay open, and the
 * search window calls SearchNext, Replace and ReplaceAll through ISearchReplace.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using DalleTro;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.Undo;
using SylaRio.Language;

namespace SylaRio
{
    /// <summary>
    /// 文字列テーブル編集ダイアログ
    /// </summary>
    public partial class StringTableEntryDialog : Form, ISearchReplace
    {

        #region 定数
        // -------------------------------------------------------------------
        
        /// <summary>
        /// クリップボードのデリミタ
        /// </summary>
        private const string CLIPBORD_DELIMITER = "\t";

        // -------------------------------------------------------------------
        #endregion


        #region フィールド
        // -------------------------------------------------------------------

        /// <summary>
        /// プロジェクトのテーブル情報。
        /// </summary>
        private ProjectTable mProjectTable;

        /// <summary>
        /// IME入力モード。
        /// </summary>
        private ImeMode mImeMode;

        /// <summary>
        /// 行の高さを自動調整中か否か。
        /// </summary>
        private bool mAutoResizingRowHeight;

        /// <summary>
        /// 文字列検索ウィンドウのインスタンス。
        /// </summary>
        private SearchWindow mSearchWindow;

        // -------------------------------------------------------------------
        #endregion


        #region コンストラクタ
        // -------------------------------------------------------------------
        
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="projectTable">プロジェクトのテーブル情報</param>
        public StringTableEntryDialog(ProjectTable projectTable)
        {
            // The designer controls must exist before InitializeWindowPosition runs, because it
            // takes the designer Size as the minimum size and then applies the saved bounds.
            this.InitializeComponent();
            InitializeWindowPosition();
            
            // The project table is stored before the column set-up, because the settings block
            // below reads DataColumnSettings through this field.
            this.mProjectTable = projectTable;
            // Data columns start with the IME off; dataGridViewTable_CellLeave then keeps whatever
            // mode the user last had in a data cell.
            this.mImeMode = ImeMode.Off;

            // 列の生成
            // 最低限の列は名称がデザインで設定されているので追加する。
            // 登録No以外の列は一旦ヘッダー表示用にデータを置く。実際の表示はRefreshGridで行う。
            InputDeviceInfo inputDeviceInfo = projectTable.InputDeviceInfo;
            // Without input device information the grid keeps only the two designer columns, No
            // and one value column, and no saved widths, wrap modes or row sizing are applied
            // here.
            if (inputDeviceInfo != null)
            {
                InputDeviceTableInfo inputDeviceTableInfo = inputDeviceInfo.TableInfo;
                // tableNoOfColumns holds one table number per data column, and its length sets the
                // number of value columns. The designer already supplies one, so the loop starts
                // at 1: a table with three data columns gets two more grid columns.
                int[] tableNoOfColumns = inputDeviceTableInfo.GetTableNoOfColumn(projectTable.No);
                DataGridViewColumnCollection dataGridViewTableColumns = this.dataGridViewTable.Columns;

                // 定型テーブル列以外の必要な列を追加
                for (int i = 1; i < tableNoOfColumns.Length; i++)
                {
                    DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                    // Each new column copies width, sort mode and a cloned cell style from the
                    // current last column, so every value column looks like the designer's value
                    // column. Because the style is cloned, a later wrap-mode change on one column
                    // does not reach the others.
                    DataGridViewColumn styleColumn = dataGridViewTableColumns[dataGridViewTableColumns.Count - 1];
                    column.Width = styleColumn.Width;
                    column.SortMode = styleColumn.SortMode;
                    column.DefaultCellStyle = styleColumn.DefaultCellStyle.Clone();
                    dataGridViewTableColumns.Add(column);
                }

                // 列の名称、幅を設定
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(StringTableRecord));
                // The registration-number header uses the display name that PropertyInputCheck
                // derives from StringTableRecord.RegistrationNo.
                PropertyDescriptor no = properties.Find("RegistrationNo", false);
                dataGridViewTableColumns[0].HeaderText = PropertyInputCheck.GetParameterName(no);

                for (int i = 0; i < tableNoOfColumns.Length; i++)
                {
                    // Grid column i + 1 pairs with tableNoOfColumns[i]. A data column with a
                    // configured name shows that name; a null or empty name falls back to the
                    // display name of StringTableRecord.Data.
                    string columnName = inputDeviceTableInfo.GetColumnName(tableNoOfColumns[i]);
                    if (string.IsNullOrEmpty(columnName))
                    {
                        PropertyDescriptor data = properties.Find("Data", false);
                        dataGridViewTableColumns[i + 1].HeaderText = PropertyInputCheck.GetParameterName(data);
                    }
                    else
                    {
                        dataGridViewTableColumns[i + 1].HeaderText = columnName;
                    }
                }
                
                // A single value column fills whatever width is left. With several value columns,
                // the space left after the border, row header, No column and vertical scroll bar
                // is shared evenly.
                if (tableNoOfColumns.Length == 1)
                {
                    this.dataGridViewTable.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                else
                {
                    // 左中央上揃えで揃えるので横幅の後調整
                    int width = this.dataGridViewTable.Width;
                    int gridWidth = SystemInformation.Border3DSize.Width;
                    int rowHeaderWidth = this.dataGridViewTable.RowHeadersWidth;
                    int columnWidth = this.dataGridViewTable.Columns[0].Width;
                    int scrollBarWidth = SystemInformation.VerticalScrollBarWidth;
                    // Integer division, traced: grid width 600, border 2, row header 41, No column
                    // 60, scroll bar 17 and three value columns give (600 - 2 - 41 - 60 - 17) / 3
                    // = 480 / 3 = 160 pixels per value column. A remainder of up to two pixels is
                    // dropped.
                    int commandColumnWidth = (width - gridWidth - rowHeaderWidth - columnWidth - scrollBarWidth) / tableNoOfColumns.Length;
                    for (int i = 0; i < tableNoOfColumns.Length; i++)
                    {
                        this.dataGridViewTable.Columns[i + 1].Width = commandColumnWidth;
                    }
                }

                // 表示設定の反映
                ProjectDataColumnSettings settings = this.mProjectTable.DataColumnSettings;
                // Saved settings are keyed by the column index as an invariant string ("0", "1",
                // ...), the same keys SaveDisplayStatus writes. The saved values replace the
                // widths computed above.
                foreach (DataGridViewColumn column in this.dataGridViewTable.Columns)
                {
                    string columnName = column.Index.ToString(CultureInfo.InvariantCulture);
                    int width = settings.GetDataColumnWidth(columnName);
                    // A saved width of zero or less counts as nothing saved. A Fill column keeps
                    // its automatic width, because setting Width would conflict with the fill
                    // sizing.
                    if (width > 0 && column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill)
                    {
                        column.Width = width;
                    }
                    // A saved wrap flag turns wrapping on for the column; otherwise the mode goes
                    // back to NotSet, which the wrap menu entry treats as not wrapping.
                    bool wrap = settings.GetDataColumnWrapMode(columnName);
                    if (wrap)
                    {
                        column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    }
                    else
                    {
                        column.DefaultCellStyle.WrapMode = DataGridViewTriState.NotSet;
                    }
                }

                // 行高さ設定の反映
                this.dataGridViewTable.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders);
            }
        }
        
        // -------------------------------------------------------------------
        #endregion


        #region プロパティ
        // -------------------------------------------------------------------
        
        /// <summary>
        /// テーブル情報
        /// </summary>
        public StringTable CurrentTable
        {
            get
            {
                // The as cast gives null when GetTable returns something other than a StringTable.
                // buttonExport_Click, ImportFromFile and ImportFromSDCard return early on null;
                // the other members use the result directly.
                Table table = this.mProjectTable.GetTable();
                StringTable stringTable = table as StringTable;
                return stringTable;
            }
        }
        
        /// <summary>
        /// 選択されている列のコレクション。
        /// 並び順は列のインデックス順。
        /// </summary>
        private IList<DataGridViewColumn> SelectedColumns
        {
            get
            {
                // The dictionary acts as a set of column indices, so a column with many selected
                // cells is listed once. The result is a new list, so callers can remove the No
                // column from it without affecting the grid.
                Dictionary<int, int> columnIndices = new Dictionary<int, int>();
                foreach (DataGridViewCell cell in this.dataGridViewTable.SelectedCells)
                {
                    columnIndices[cell.ColumnIndex] = cell.ColumnIndex;
                }

                {
                    List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
                    foreach (int columnIndex in columnIndices.Keys)
                    {
                        columns.Add(this.dataGridViewTable.Columns[columnIndex]);
                    }
                    // Keys are sorted by column index so callers get left-to-right order whatever
                    // order the selected cells came in.
                    columns.Sort(delegate(DataGridViewColumn x, DataGridViewColumn y)
                    {
                        return x.Index - y.Index;
                    });
                    return columns;
                }
            }
        }
        
        /// <summary>
        /// 最終操作を元に戻せるなら真。
        /// </summary>
        private bool IsEnabledUndo
        {
            get
            {
                return this.CurrentTable.IsEnabledUndo;
            }
        }
        
        /// <summary>
        /// 最終操作を元に戻したものを再度戻せるなら真。
        /// </summary>
        private bool IsEnabledRedo
        {
            get
            {
                return this.CurrentTable.IsEnabledRedo;
            }
        }
        
        /// <summary>
        /// 切り取りがサポートされているなら真。
        /// </summary>
        private bool IsEnabledCut
        {
            get
            {
                // Only whole selected rows enable cut and copy, because Copy(IList) writes
                // complete rows; a selection of single cells leaves both disabled.
                return this.dataGridViewTable.SelectedRows.Count > 0;
            }
        }
        
        /// <summary>
        /// コピーがサポートされているなら真。
        /// </summary>
        private bool IsEnabledCopy
        {
            get
            {
                return this.IsEnabledCut;
            }
        }
        
        /// <summary>
        /// 貼り付けがサポートされているなら真。
        /// </summary>
        private bool IsEnabledPaste
        {
            get
            {
                bool isEnabledPaste;

                // Paste is off while a text-box editor is open, because then the text box handles
                // Ctrl+V, and it is off when the clipboard holds no text. The checks below repeat
                // the ones Paste makes and add a stricter column-count test.
                if (this.dataGridViewTable.EditingControl is DataGridViewTextBoxEditingControl == false &&
                    Clipboard.ContainsText())
                {
                    string clipboardText = Clipboard.GetText();
                    // Lines are split on CRLF, and the empty piece after a trailing CRLF is not
                    // counted. "a\tb\r\nc\td\r\n" splits into three pieces but counts as 2 rows,
                    // which is the form Copy(IList) produces.
                    string[] clipboardLines = clipboardText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    int clipboardRowCount = clipboardLines.Length;
                    if (clipboardRowCount > 0 && string.IsNullOrEmpty(clipboardLines[clipboardRowCount - 1]))
                    {
                        clipboardRowCount--;
                    }

                    List<DataGridViewCell> selectedCells = new List<DataGridViewCell>();
                    foreach (DataGridViewCell cell in this.dataGridViewTable.SelectedCells)
                    {
                        selectedCells.Add(cell);
                    }
                    // Cells are sorted by row index so the gap test below can compare neighbours.
                    // The first element is then the top selected row, which is where pasting
                    // starts.
                    selectedCells.Sort(delegate(DataGridViewCell x, DataGridViewCell y)
                    {
                        return x.RowIndex - y.RowIndex;
                    });

                    isEnabledPaste = true;

                    {
                        // A gap between selected rows disables paste. Rows 3, 4, 4, 5 pass, since
                        // several cells in one row are allowed, but rows 3 and 5 fail because row
                        // 4 is missing.
                        int expectedRowIndex = -1;
                        foreach (DataGridViewCell cell in selectedCells)
                        {
                            if (expectedRowIndex < 0)
                            {
                                expectedRowIndex = cell.RowIndex;
                                
                            }
                            else
                            {
                                if (cell.RowIndex > expectedRowIndex + 1)
                                {
                                    isEnabledPaste = false;
                                    break;
                                }
                                expectedRowIndex = cell.RowIndex;
                                
                            }
                        }
                        // An empty selection gives no start row, so paste stays disabled.
                        if (selectedCells.Count <= 0)
                        {
                            isEnabledPaste = false;
                        }
                        
                        if (isEnabledPaste)
                        {
                            // The rows from the top selected row to the end of the grid must hold
                            // every clipboard line. With 10 rows, top selected row index 8 and 2
                            // lines, 10 - 8 = 2 passes; 3 lines fail.
                            if (this.dataGridViewTable.Rows.Count - selectedCells[0].RowIndex >= clipboardRowCount)
                            {
                                isEnabledPaste = false;
                                string[] delimiter = new string[] { CLIPBORD_DELIMITER };
                                for (int i = 0; i < clipboardRowCount; i++)
                                {
                                    string clipboardLine = clipboardLines[i];
                                    string[] clipboardCells = clipboardLine.Split(delimiter, StringSplitOptions.None);
                                    // Every line must split into exactly as many tab-separated
                                    // fields as the grid has columns; with No plus two value
                                    // columns each line needs 3 fields. When no lines are counted
                                    // the loop does not run and paste stays disabled. Paste itself
                                    // accepts shorter lines.
                                    if (clipboardCells.Length == this.dataGridViewTable.Columns.Count)
                                    {
                                        isEnabledPaste = true;
                                    }
                                    else
                                    {
                                        isEnabledPaste = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                isEnabledPaste = false;
                            }
                        }
                    }
                }
                else
                {
                    isEnabledPaste = false;
                }
                return isEnabledPaste;
            }
        }

        /// <summary>
        /// 行の挿入がサポートされているなら真。
        /// </summary>
        private bool IsEnabledInsertRows
        {
            get
            {
                bool isEnabledInsert;

                // The selected cells come back through DataGridViewEx.GetSortCollection, and the
                // checks below read the row index of the last cell in that list.
                List<DataGridViewCell> selectedCells = this.dataGridViewTable.GetSortCollection(this.dataGridViewTable.SelectedCells, true);
                int count = selectedCells.Count;
                StringTable stringTable = this.CurrentTable;
                int recordCountMax = stringTable.RecordCountMax;
                // With nothing selected there is no place to insert.
                if (count <= 0)
                {
                    // 未選択
                    isEnabledInsert = false;
                }
                else if (selectedCells[count - 1].RowIndex >= recordCountMax - 1)
                {
                    // 末尾行
                    isEnabledInsert = false;
                }
                else
                {
                    // 選択行の内、最下位の選択行の下のレコードがすべて空記録なら行の挿入が利用可能
                    isEnabledInsert = true;
                    // Inserting pushes records toward the end, so it is allowed only while the
                    // trailing records are empty. The loop reads record numbers RecordCountMax,
                    // RecordCountMax - 1 and so on, once per selected cell: with RecordCountMax
                    // 100 and two selected cells it checks records 100 and 99. A null record
                    // counts as empty.
                    for(int i = 0; i < count; i++)
                    {
                        StringTableRecord record = stringTable.GetRecord(recordCountMax - i);
                        if (record != null && !record.IsEmpty)
                        {
                            isEnabledInsert = false;
                            break;
                        }
                        
                    }
                    
                }
                return isEnabledInsert;
            }
        }
        
        /// <summary>
        /// 行の削除がサポートされているなら真。
        /// </summary>
        private bool IsEnabledDeleteRows
        {
            get
            {
                List<DataGridViewCell> selectedCells = this.dataGridViewTable.GetSortCollection(this.dataGridViewTable.SelectedCells, true);
                // Unlike cut and copy, one selected cell is enough to enable row deletion;
                // RemoveRows deletes the row of every selected cell.
                bool isEnabledDelete = selectedCells.Count > 0;
                return isEnabledDelete;
            }
        }
        
        // -------------------------------------------------------------------
        #endregion



        #region イベント
        // -------------------------------------------------------------------

        /// <summary>
        /// フォームロードイベント。
        /// </summary>
        private void StringTableEntryDialog_Load(object sender, EventArgs e)
        {
            try
            {
                // タイトル設定
                string title = this.mProjectTable.ToString();
                // The project table's text goes in front of the designer title, joined by " - ";
                // an empty text leaves the title unchanged.
                if (!string.IsNullOrEmpty(title))
                {
                    this.Text = title + " - " + this.Text;
                }

                // アイコン初期化
                Bitmap helpImage = this.buttonHelp.Image as Bitmap;
                if (helpImage != null)
                {
                    // Magenta pixels of the help button image become transparent, so the icon's
                    // background colour does not show.
                    helpImage.MakeTransparent(Color.Magenta);
                }
                this.dataGridViewTable.TopLeftHeaderCell.Value = @"No.";
                // RefreshGrid(true) sizes the grid to the table, fills every row and clears
                // selected rows. The current cell is then selected again, so the dialog opens with
                // one highlighted cell.
                RefreshGrid(true);
                DataGridViewCell currentCell = this.dataGridViewTable.CurrentCell;
                if (currentCell != null)
                {
                    currentCell.Selected = true;
                }

                // 他アプリに帰属するプロジェクトを閲覧した場合の警告
                if (this.mProjectTable.IsBelongingToOtherApp)
                {
                    // A project that belongs to another application shows a warning naming that
                    // application. The read-only warning appears only when this one does not, so
                    // at most one warning is shown. FormClosing later treats both cases as
                    // unsavable.
                    PathUtils instanceForProject = PathUtils.GetInstanceForProject(this.mProjectTable.ProjectFinder.Project);
                    string ApplicationTitle = Properties.Settings.GetApplicationTitle(instanceForProject.ToolType, instanceForProject.Edition, Properties.Settings.Default.InstalledForJapan);
                    string warning = string.Format(CultureInfo.InvariantCulture, MessageString.ProjectBelongingToOtherAppWarning, ApplicationTitle);
                    MessageBox.Show(
                        warning,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
                // 読み込み専用にしている場合の警告と確認
                else if (this.mProjectTable.ReadOnly)
                {
                    MessageBox.Show(
                        MessageString.FileReadOnlyWarning,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// キーが押されたときのイベント
        /// </summary>
        private void StringTableEntryDialog_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Ctrl キー + key
                if (e.Control)
                {
                    // KeyPreview is set on the form, so these keys arrive before the grid handles
                    // them. Each shortcut acts only when no cell editor is open, which leaves
                    // Ctrl+Z, Y, X, C and V to the text box during editing, and only when the
                    // matching IsEnabled property allows it.
                    switch (e.KeyCode)
                    {
                        case Keys.Z: // Undo
                            if (this.dataGridViewTable.EditingControl == null &&
                                this.IsEnabledUndo)
                            {
                                Undo();
                            }
                            break;
                        case Keys.Y: // Redo
                            if (this.dataGridViewTable.EditingControl == null &&
                                this.IsEnabledRedo)
                            {
                                Redo();
                            }
                            break;
                        case Keys.X: // Cut
                            if (this.dataGridViewTable.EditingControl == null &&
                                this.IsEnabledCut)
                            {
                                Cut();
                            }
                            break;
                        case Keys.C: // Copy
                            if (this.dataGridViewTable.EditingControl == null &&
                                this.IsEnabledCopy)
                            {
                                Copy();
                            }
                            break;
                        case Keys.V: // Paste
                            if (this.dataGridViewTable.EditingControl == null && this.IsEnabledPaste) { Paste(); }
                            break;
                    }
                }
                // Delete is tested separately from the Ctrl switch, so it also fires with Ctrl
                // held.
                switch (e.KeyCode)
                {
                    case Keys.Delete: // Clear Rows
                        // Outside cell editing, Delete clears the contents of the selected rows;
                        // inside an editor it deletes text as usual.
                        if (this.dataGridViewTable.EditingControl == null)
                        {
                            ClearRows();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ウィンドウのサイズが変更されたときのイベント。
        /// </summary>
        private void StringTableEntryDialog_Resize(object sender, EventArgs e)
        {
            try
            {
                // コンストラクタ等での意味のないリサイズは除外
                if (Visible)
                {
                    // Resize also fires during construction and while the form is hidden, and
                    // checking Visible keeps those calls from overwriting the saved values. The
                    // state is always stored, but the size only in Normal state, so maximizing
                    // does not replace the restore size.
                    FormWindowState state = this.WindowState;
                    Properties.Settings.Default.StringTableWindowState = state;
                    if (state == FormWindowState.Normal)
                    {
                        Properties.Settings.Default.StringTableWindowSize = this.Size;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// ウィンドウの位置が変更されたときのイベント。
        /// </summary>
        private void StringTableEntryDialog_Move(object sender, EventArgs e)
        {
            try
            {
                // コンストラクタ等での意味のない移動は除外
                if (this.Visible && this.WindowState == FormWindowState.Normal)
                {
                    // The location is stored only while the form is visible and in Normal state,
                    // so a maximized or minimized position never replaces the saved restore
                    // position.
                    Properties.Settings.Default.StringTableWindowLocation = this.Location;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// フォームクローズ後のイベント。
        /// </summary>
        private void StringTableEntryDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // 保存済みなら、テーブル参照を解放
                if (this.mProjectTable != null && this.mProjectTable.IsSaved)
                {
                    // After closing, a table whose IsSaved is true has its TableReference set to
                    // null. The No answer in FormClosing does the same when IsSaved is false.
                    this.mProjectTable.TableReference = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// フォームクローズ中のイベント。
        /// </summary>
        private void StringTableEntryDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Another handler may already have cancelled the close; in that case no prompt or
                // save runs.
                if (e.Cancel)
                {
                    return;
                }

                // An open editor is committed through validation first. Invalid input cancels the
                // close, so the text stays in the cell for correction instead of being lost.
                if (this.dataGridViewTable.EditingControl != null)
                {
                    // 編集を完了
                    bool success = this.dataGridViewTable.EndEditWithValidating();

                    if (!success)
                    {
                        // 入力値が不正な場合はダイアログを閉じない。
                        e.Cancel = true;
                        return;
                    }
                }

                // 表示設定を保存
                SaveDisplayStatus();

                // Display settings were saved just above, before any prompt, so they are kept even
                // when the close is cancelled later. DialogResult No tells the caller that nothing
                // was saved.
                if (this.mProjectTable == null)
                {
                    this.DialogResult = DialogResult.No;
                    return;
                }

                // An unchanged table closes at once, without a prompt.
                if (!this.CurrentTable.IsChanged)
                {
                    this.DialogResult = DialogResult.No;
                    return;
                }

                // 他アプリ帰属プロジェクトや、読み取り専用ファイルは保存できないため、破棄してよいか確認する
                bool readOnly = this.mProjectTable.ReadOnly;
                bool belongingToOtherApp = this.mProjectTable.IsBelongingToOtherApp;
                // Changes to a read-only file or to another application's project cannot be saved
                // here. The only choices are discard (OK) and stay open (Cancel), and Cancel is
                // the default button, so pressing Enter keeps the edits.
                if (readOnly || belongingToOtherApp)
                {
                    string message;
                    if (belongingToOtherApp)
                    {
                        PathUtils instanceForProject = PathUtils.GetInstanceForProject(this.mProjectTable.ProjectFinder.Project);
                        string ApplicationTitle = Properties.Settings.GetApplicationTitle(instanceForProject.ToolType, instanceForProject.Edition, Properties.Settings.Default.InstalledForJapan);
                        message = string.Format(CultureInfo.InvariantCulture, MessageString.ProjectBelongingToOtherAppResult, ApplicationTitle);
                    }
                    else
                    {
                        message = MessageString.FileReadOnlyResult;
                    }
                    DialogResult result = MessageBox.Show(
                        message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.OK)
                    {
                        this.DialogResult = DialogResult.No;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                    return;
                }

                // Shutdown asks one yes/no question: Yes cancels the close so the dialog stays
                // open, and No discards. When the owner form closes, the changes are discarded
                // without asking. Any other reason offers save, discard or cancel.
                switch(e.CloseReason)
                {
                    case CloseReason.WindowsShutDown:
                        {
                            string message
                                = MessageString.SaveChangeToTable
                                + "\n\n"
                                + MessageString.MessageWindowsShutDown;
                            DialogResult result = MessageBox.Show(
                                message,
                                Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                e.Cancel = true;
                            }
                            else
                            {
                                this.DialogResult = DialogResult.No;
                            }
                            break;
                        }
                    case CloseReason.FormOwnerClosing:
                        this.DialogResult = DialogResult.No;
                        break;
                    default:
                        {
                            DialogResult result = MessageBox.Show(
                                MessageString.SaveChangeToTable,
                                Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.YesNoCancel,
                                MessageBoxIcon.Question);
                            switch (result)
                            {
                                case DialogResult.Yes:
                                    {
                                        // A failed save keeps the dialog open. That covers invalid
                                        // cells, a cancelled duplicate-number prompt and a
                                        // declined or failed project save.
                                        bool success = this.Save();
                                        if (success)
                                        {
                                            this.DialogResult = DialogResult.Yes;
                                        }
                                        else
                                        {
                                            e.Cancel = true;
                                        }
                                        break;
                                    }
                                case DialogResult.No:
                                    this.DialogResult = DialogResult.No;
                                    // 未保存なら、データ削除
                                    if (!this.mProjectTable.IsSaved)
                                    {
                                        mProjectTable.TableReference = null;
                                    }
                                    break;
                                default:
                                    e.Cancel = true;
                                    break;
                            }
                            break;
                        }
                }
            }
            catch (System.UnauthorizedAccessException ex)
            {
                // A missing access right is shown as a warning rather than an error, and the close
                // is cancelled so the user can keep editing or choose again.
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                // Any other failure also keeps the dialog open, because going on could lose the
                // unsaved table.
                e.Cancel = true;
            }
        }
        
        /// <summary>
        /// ヘルプボタンクリックイベント。
        /// </summary>
        private void StringTableEntryDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // Setting Cancel stops the form from entering the help-cursor mode that the
                // title-bar help button starts; help is opened directly instead.
                e.Cancel = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ヘルプ要求イベント
        /// </summary>
        private void StringTableEntryDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the request handled stops the F1 help request from going up to the
                // parent form, so help opens once.
                hlpevent.Handled = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ヘルプボタンクリックイベント。
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // All three help entry points share ShowHelp, so they open the same help topic.
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// セルに入ったときのイベント。
        /// </summary>
        private void dataGridViewTable_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // The registration-number column accepts digits only, so the IME is forced off
                // there. Other columns get back the mode remembered from the last data cell.
                if (this.dataGridViewTable.Columns[e.ColumnIndex] == this.dataGridViewTextBoxColumnNo)
                {
                    this.dataGridViewTable.ImeMode = ImeMode.Off;
                }
                else
                {
                    this.dataGridViewTable.ImeMode = this.mImeMode;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// セルから出るときのイベント。
        /// </summary>
        private void dataGridViewTable_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Only data columns update the remembered mode, so the forced Off of the No column
                // never replaces the user's choice. While a cell is being edited, the editor's
                // mode holds the user's latest IME switch.
                if (this.dataGridViewTable.Columns[e.ColumnIndex] != this.dataGridViewTextBoxColumnNo)
                {
                    Control editingControl = this.dataGridViewTable.EditingControl;
                    if (editingControl == null)
                    {
                        this.mImeMode = this.dataGridViewTable.ImeMode;
                    }
                    else
                    {
                        this.mImeMode = editingControl.ImeMode;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 選択が変更されたときのイベント。
        /// </summary>
        private void dataGridViewTable_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Selection decides whether rows can be inserted or deleted, so both buttons are
                // updated on every change that is not suppressed.
                UpdateInsertDeleteRowsButton();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// セルに入力できるようになったときのイベント。
        /// </summary>
        private void dataGridViewTable_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                DataGridViewTextBoxEditingControl control = e.Control as DataGridViewTextBoxEditingControl;
                if (control != null)
                {
                    // The grid reuses one text-box editor across cells. The digit filter is
                    // removed first and added back only for column 0; otherwise a value cell would
                    // keep the filter, and column 0 would get it twice.
                    control.KeyPress -= new KeyPressEventHandler(dataGridViewTextBox_KeyPress);
                    // Columns are compared by name. This branch handles the registration-number
                    // column, which is column 0.
                    if (this.dataGridViewTable.CurrentCell.OwningColumn.Name == this.dataGridViewTable.Columns[0].Name)
                    {
                        InputDeviceInfo inputDeviceInfo = this.mProjectTable.InputDeviceInfo;
                        if (inputDeviceInfo == null)
                        {
                            // Typed length is capped at RecordNoDigit; with 3 digits the user can
                            // type at most "999". Without input device information the length is
                            // unlimited.
                            control.MaxLength = int.MaxValue;
                        }
                        else
                        {
                            control.MaxLength = this.CurrentTable.RecordNoDigit;
                        }
                        // The filter is attached only after the editor is set up for column 0, so
                        // it sees every key typed there.
                        control.KeyPress += new KeyPressEventHandler(dataGridViewTextBox_KeyPress);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// テキストボックスでキーが押されたときのイベント。
        /// 登録№では数値のみに制限する。
        /// </summary>
        private void dataGridViewTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Digits, backspace and the control characters for copy, paste, cut and undo pass
                // through. Any other character is marked Handled and never reaches the text box.
                // The full value is checked again in CellValidating.
                switch (e.KeyChar)
                {
                    case '\b': // BackSpace
                    case '\u0003': // Ctrl+C
                    case '\u0016': // Ctrl+V
                    case '\u0018': // Ctrl+X
                    case '\u001A': // Ctrl+Z
                    case '0': // 数字
                    case '1': // 数字
                    case '2': // 数字
                    case '3': // 数字
                    case '4': // 数字
                    case '5': // 数字
                    case '6': // 数字
                    case '7': // 数字
                    case '8': // 数字
                    case '9': // 数字
                        break;
                    default:
                        {
                            // Handled = true suppresses the character, so letters, spaces and
                            // signs cannot be typed into a registration number.
                            e.Handled = true;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// セルの入力状態確定前。
        /// </summary>
        private void dataGridViewTable_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                // Validation also fires when the user only moves through a cell. Only a cell in
                // edit mode carries a typed value to commit.
                DataGridViewCell editingCell = this.dataGridViewTable[e.ColumnIndex, e.RowIndex];
                if (!editingCell.IsInEditMode)
                {
                    return;
                }

                // The typed value is written to the table here, before the grid accepts it.
                // SetCellValue throws when CheckRegistrationNo or CheckValue rejects the text.
                string inputValue = Convert.ToString(e.FormattedValue, CultureInfo.InvariantCulture);
                this.SetCellValue(editingCell, inputValue);
                
            }
            catch (Exception ex)
            {
                // OK keeps the rejected text in the editor for correction; Cancel reloads the
                // stored value into the editor. In both cases e.Cancel keeps focus in the cell
                // until a valid value is given.
                if (MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning) == DialogResult.Cancel) 
                {
                    this.dataGridViewTable.RefreshEdit();
                }
                e.Cancel = true;
            }
        }

        /// <summary>
        /// セルの入力状態確定後。
        /// </summary>
        private void dataGridViewTable_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // After a commit, the row is reloaded from the table, so the cells show exactly
                // what the table holds after SetCellValue.
                RefreshGrid(e.RowIndex);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// セルの編集終了後。
        /// </summary>
        private void dataGridViewTable_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Editing can change the number of wrapped lines, so the edited row's height is
                // worked out again.
                AutoResizeRowHeight(this.dataGridViewTable.Rows[e.RowIndex]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 列ヘッダーがクリックされたときのイベント。
        /// </summary>
        private void dataGridViewTable_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                DataGridViewCell selectedCell;
                SortOrder sortOrder = SortOrder.None;
                StringTable.SortTarget sortTarget = new StringTable.SortTarget();
                // Column 0 sorts by registration number. Every value column sorts by Data with
                // DataIndex = column index - 1, so clicking column 3 sorts by Data[2]. Any other
                // index returns without sorting.
                if (e.ColumnIndex == this.dataGridViewTextBoxColumnNo.Index)
                {
                    sortTarget.TargetType = StringTable.SortTargetTypes.RegistrationNo;
                }
                else if (e.ColumnIndex >= this.dataGridViewTextExColumnValue.Index)
                {
                    sortTarget.TargetType = StringTable.SortTargetTypes.Data;
                    sortTarget.DataIndex = e.ColumnIndex - this.dataGridViewTextExColumnValue.Index;
                }
                else
                {
                    return;
                }

                // A pending edit must be committed first so the sort works on stored values;
                // invalid input cancels the sort.
                if (this.dataGridViewTable.EditingControl != null)
                {
                    bool success = this.dataGridViewTable.EndEditWithValidating();
                    if (!success)
                    {
                        // 入力値が不正な場合は中断
                        return;
                    }
                }

                // The glyph state before the click is captured for the undo transaction.
                DataGridViewSortState oldSortState = GetSortState();

                if (this.dataGridViewTable.Rows.Count > 0 && this.dataGridViewTable.Columns.Count > 0)
                {
                    // Cell [0,0] is passed to the sort and selected afterwards, so after any sort
                    // the view returns to the top-left cell. An empty grid passes null.
                    selectedCell = this.dataGridViewTable[0, 0];
                }
                else
                {
                    selectedCell = null;
                }

                DataGridViewColumn sortedColumn = this.dataGridViewTable.Columns[e.ColumnIndex];
                // Only a column already sorted ascending turns descending. A column with no glyph
                // or a descending glyph becomes ascending, so repeated clicks switch between
                // ascending and descending.
                if (sortedColumn.HeaderCell.SortGlyphDirection == SortOrder.Ascending)
                {
                    sortOrder = SortOrder.Descending;
                }
                else
                {
                    sortOrder = SortOrder.Ascending;
                }

                DataGridViewSortState newSortState = new DataGridViewSortState();
                newSortState.Column = sortedColumn;
                newSortState.Order = sortOrder;

                // The table reorders its records and keeps both glyph states for undo. The glyph
                // then moves to the clicked column, and every row is reloaded in the new order.
                this.CurrentTable.Sort(sortTarget, sortOrder, selectedCell, oldSortState, newSortState); 
                SetSortState(newSortState);

                RefreshGrid(true);
                if (selectedCell != null)
                {
                    selectedCell.Selected = true;
                    this.dataGridViewTable.CurrentCell = selectedCell;
                    // When the chosen cell is not on screen, the current cell moves to the first
                    // displayed cell and back, so the target is assigned again after the refresh.
                    if (!this.dataGridViewTable.CurrentCell.Displayed)
                    {
                        this.dataGridViewTable.CurrentCell = this.dataGridViewTable.FirstDisplayedCell;
                        this.dataGridViewTable.CurrentCell = selectedCell;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 各列の幅が変更されたときのイベント。
        /// </summary>
        private void dataGridViewTable_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            try
            {
                // Wrapped text needs a different height after a width change. Only rows on screen
                // are resized; others are sized when they appear, through RowStateChanged.
                AutoResizeRowHeight();
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 行の高さが変更されたときのイベント。
        /// </summary>
        private void dataGridViewTable_RowHeightChanged(object sender, DataGridViewRowEventArgs e)
        {
            try
            {
                DataGridViewRow row = e.Row;

                StringTable stringTable = this.CurrentTable;
                // Row i maps to record i + 1. The table may be null because CurrentTable uses an
                // as cast; then nothing is stored.
                StringTableRecord record = (stringTable == null) ? null : stringTable.GetRecord(row.Index + 1);

                if (record != null)
                {
                    // A height equal to the automatic height is stored as -1, meaning "follow the
                    // content". Any other height is kept as a fixed user height, which
                    // AutoResizeRowHeight applies again later. This handler is detached while
                    // AutoResizeRowHeight runs, so it records only changes made outside that
                    // method.
                    int autoHeight = row.GetPreferredHeight(row.Index, DataGridViewAutoSizeRowMode.AllCellsExceptHeader, true);
                    if (autoHeight == row.Height)
                    {
                        // 行高さが自動調整された行の高さ
                        record.DisplayRowHeight = -1;
                    }
                    else
                    {
                        record.DisplayRowHeight = row.Height;
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 行状態が変更されたときのイベント。
        /// </summary>
        private void dataGridViewTable_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            try
            {
                // A row is sized when it becomes displayed, so rows get sized as they scroll into
                // view rather than all at once up front.
                if ((e.StateChanged & DataGridViewElementStates.Displayed) == DataGridViewElementStates.Displayed &&
                    e.Row.Displayed)
                {
                    AutoResizeRowHeight(e.Row);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// コンテキストメニュー表示前のイベント。
        /// </summary>
        private void contextMenuStripTable_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                // エントリの有効無効
                this.toolStripMenuItemUndo.Enabled = this.IsEnabledUndo;
                // Every entry's state is worked out again each time the menu opens, because
                // selection, clipboard and undo history can change between openings.
                this.toolStripMenuItemRedo.Enabled = this.IsEnabledRedo;
                this.toolStripMenuItemCut.Enabled = this.IsEnabledCut;
                this.toolStripMenuItemCopy.Enabled = this.IsEnabledCopy;
                this.toolStripMenuItemPaste.Enabled = this.IsEnabledPaste;
                this.toolStripMenuItemInsertRows.Enabled = this.IsEnabledInsertRows;
                this.toolStripMenuItemDeleteRows.Enabled = this.IsEnabledDeleteRows;

                // 自動折り返しの有効無効
                CheckState checkState;
                bool enabled;
                IList<DataGridViewColumn> selectedColumns = this.SelectedColumns;
                bool existWordWrap = false;
                bool existNotWordWrap = false;
                // Wrap flags are gathered over all selected columns, the No column included,
                // before that column is removed below.
                foreach (DataGridViewColumn column in selectedColumns)
                {
                    if (column.DefaultCellStyle.WrapMode == DataGridViewTriState.True)
                    {
                        existWordWrap = true;
                    }
                    else
                    {
                        existNotWordWrap = true;
                    }
                }
                if (this.dataGridViewTable.Columns.Count > 0)
                {
                    // The wrap command applies only to value columns, so the No column is removed.
                    // If only the No column was selected, the list is empty and the entry is
                    // disabled.
                    selectedColumns.Remove(this.dataGridViewTable.Columns[0]);
                }
                if (selectedColumns.Count > 0 && (existWordWrap || existNotWordWrap))
                {
                    // All wrapping gives Checked, a mix gives Indeterminate, and none wrapping
                    // gives Unchecked.
                    if (existWordWrap && existNotWordWrap == false)
                    {
                        checkState = CheckState.Checked;
                    }
                    else if (existWordWrap)
                    {
                        checkState = CheckState.Indeterminate;
                    }
                    else
                    {
                        checkState = CheckState.Unchecked;
                    }
                    enabled = true;
                }
                else
                {
                    checkState = CheckState.Unchecked;
                    enabled = false;
                }
                this.toolStripMenuItemWordWrap.CheckState = checkState;
                this.toolStripMenuItemWordWrap.Enabled = enabled;

                // Both items are forced visible each time the menu opens.
                this.toolStripSeparator1.Visible = true;
                this.toolStripMenuItemWordWrap.Visible = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// 元に戻すエントリが選択されたときのイベント。
        /// </summary>
        private void toolStripMenuItemUndo_Click(object sender, EventArgs e)
        {
            try
            {
                // Undo returns without changes when the table has nothing to undo, so the menu
                // entry can call it directly.
                Undo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// やり直しエントリが選択されたときのイベント。
        /// </summary>
        private void toolStripMenuItemRedo_Click(object sender, EventArgs e)
        {
            try
            {
                // Redo returns without changes when there is nothing to redo.
                Redo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 切り取りエントリが選択されたときのイベント。
        /// </summary>
        private void toolStripMenuItemCut_Click(object sender, EventArgs e)
        {
            try
            {
                // Cut copies the selected whole rows to the clipboard and then deletes their
                // records.
                Cut();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// コピーエントリが選択されたときのイベント。
        /// </summary>
        private void toolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            try
            {
                Copy();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 貼り付けエントリが選択されたときのイベント。
        /// </summary>
        private void toolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            try
            {
                // Paste repeats its own checks, so an entry enabled from an older clipboard state
                // cannot write rows that do not fit.
                Paste();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// 行の挿入エントリが選択されたときのイベント。
        /// </summary>
        private void toolStripMenuItemInsertRows_Click(object sender, EventArgs e)
        {
            try
            {
                // The menu entry and the button share InsertRows.
                InsertRows();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 行の削除エントリが選択されたときのイベント。
        /// </summary>
        private void toolStripMenuItemDeleteRows_Click(object sender, EventArgs e)
        {
            try
            {
                // The menu entry and the button share RemoveRows.
                RemoveRows();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
		
		/// <summary>
		/// 自動折り返しエントリが選択されたときのイベント。
		/// </summary>
		private void toolStripMenuItemWordWrap_Click(object sender, EventArgs e)
        {
			try
            {
                // The No column is excluded, because wrapping applies only to value columns.
                IList<DataGridViewColumn> selectedColumns = this.SelectedColumns;
                if (this.dataGridViewTable.Columns.Count > 0)
                {
                    selectedColumns.Remove(this.dataGridViewTable.Columns[0]);
                }

                // One click turns wrapping on for every selected value column if any of them does
                // not wrap; only when all of them already wrap are they all set back to NotSet.
                // Columns 1 (wrapping) and 2 (not wrapping) both become wrapping, and a second
                // click turns both off.
                DataGridViewTriState wrapMode = DataGridViewTriState.NotSet;
                foreach (DataGridViewColumn column in selectedColumns)
                {
                    if (column.DefaultCellStyle.WrapMode != DataGridViewTriState.True)
                    {
                        wrapMode = DataGridViewTriState.True;
                    }
                }
                foreach (DataGridViewColumn column in selectedColumns)
                {
                    column.DefaultCellStyle.WrapMode = wrapMode;
                }
				
                // Row heights are worked out again for the new wrap mode on the rows on screen.
                AutoResizeRowHeight();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 行の挿入ボタンクリックイベント。
        /// </summary>
        private void buttonInsertRows_Click(object sender, EventArgs e)
        {
            try
            {
                // The button and the menu entry share InsertRows, which does nothing when an open
                // edit fails validation.
                InsertRows();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 行の削除ボタンクリックイベント。
        /// </summary>
        private void buttonDeleteRows_Click(object sender, EventArgs e)
        {
            try
            {
                // The button and the menu entry share RemoveRows.
                RemoveRows();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// インポートボタンクリックイベント。
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            try
            {
                ProjectItemFinder projectItemFinder = this.mProjectTable.ProjectFinder;
                // Without a finder the project counts as neither a preset table project nor
                // editable on the console, so the import reads from a file.
                bool isPresetTableProject = projectItemFinder == null ? false : projectItemFinder.IsPresetTableProject;
                bool isEditableOnConsole = projectItemFinder == null ? false : projectItemFinder.IsEditableOnConsole;
                ImportSourceDialog.ImportSourceTypes importSourceType;
                // The choice of source is offered only for a Preset table in a project that is
                // both a preset table project and editable on the console; every other case
                // imports from a file. Cancelling the choice ends the import.
                if (isPresetTableProject &&
                    isEditableOnConsole &&
                    this.mProjectTable.TableType == TableTypes.Preset)
                    {
                        using (ImportSourceDialog dlg = new ImportSourceDialog())
                        {
                            DialogResult result = dlg.ShowDialog();
                            if (result != DialogResult.OK)
                            {
                                return;
                            }

                            importSourceType = dlg.ImportSource;
                        }
                    }
                    else
                    {
                        importSourceType = ImportSourceDialog.ImportSourceTypes.File;
                    }

                // Any source value other than SDCard, including File, takes the file import.
                switch (importSourceType)
                {
                    case ImportSourceDialog.ImportSourceTypes.SDCard:
                        this.ImportFromSDCard();
                        break;
                    case ImportSourceDialog.ImportSourceTypes.File:
                    default:
                        this.ImportFromFile();
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// エクスポートボタンクリックイベント。
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            try
            {
                // A table that is not a StringTable cannot be exported, so the click does nothing.
                StringTable table = this.CurrentTable;
                if (table == null)
                {
                    return;
                }

                string fileName;

                // ダイアログの生成
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    // フィルタ生成
                    PathUtils pathUtils = PathUtils.Default;
                    string filter = string.Empty;
                    // CurrentCulture's cached data is cleared before the delimiter is converted,
                    // so a culture-based result reflects the current regional settings.
                    CultureInfo.CurrentCulture.ClearCachedData();
                    string delimiter = DelimiterTypeConverter.ConvertToString(DelimiterTypes.Comma, true);
                    // When the comma delimiter converts to a semicolon, the semicolon file filter
                    // replaces the comma one as the first filter entry.
                    if (delimiter == ";")
                    {
                        filter += Strings.FilterSemicolonFile;
                    }
                    else
                    {
                        filter += Strings.FilterCommaFile;
                    }
                    filter += "|";
                    filter += Strings.FilterTabTextFile;
                    filter += "|";
                    // The third filter is the table file; its extension depends on whether the
                    // project is a preset table project.
                    filter += string.Format(CultureInfo.InvariantCulture, Strings.FilterTableFile, pathUtils.StringTableExtension(this.mProjectTable.ProjectFinder.IsPresetTableProject));
                    // 初期ファイル名生成
                    string initialFileName = string.Empty;
                    // A default file name is offered only for the tool type checked here; other
                    // tool types start with an empty name.
                    if (LibraryConfiguration.Default.ToolType == ToolTypes.KEYENCE_TK123)
                    {
                        int projectNo = this.mProjectTable.No;
                        const int shopTableNo = 90;
                        const int tableMaxNo = 199;
                        if (projectNo == shopTableNo)
                        {
                            initialFileName = "ShopTable_#90";
                        }
                        else if (projectNo > 0 && projectNo <= tableMaxNo)
                        {
                            // Table numbers 1 to 199 other than 90 get a two-digit padded name:
                            // table 7 becomes "Table_#07" and table 123 becomes "Table_#123".
                            // Number 90 gets its own name above, and numbers out of range start
                            // empty.
                            initialFileName = string.Format(CultureInfo.InvariantCulture, "Table_#{0:D2}", projectNo);
                        }
                    }

                    // ダイアログの設定・使用
                    dialog.FileName = initialFileName;
                    dialog.Filter = filter;
                    dialog.Title = Strings.TitleExportTable;
                    dialog.InitialDirectory = SavingProjectHelper.GetInitialDirectory();
                    dialog.RestoreDirectory = true;
                    DialogResult result = dialog.ShowDialog();
                    if (result != DialogResult.OK)
                    {
                        return;
                    }
                    // PathUtils updates the chosen dialog before its FileName is read, so the name
                    // below is taken after that call.
                    PathUtils.AddSelectedExtensionToSaveFileDialog(dialog);
                    fileName = dialog.FileName;
                }


                // エクスポート処理
                Cursor.Current = Cursors.WaitCursor;
                // The wait cursor is restored in finally, so a failed export does not leave it
                // showing; the exception then reaches the outer catch.
                try
                {
                    // The export receives the project table's Name along with the target path.
                    table.Export(fileName, this.mProjectTable.Name);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }

                // 完了メッセージの表示
                MessageBox.Show(MessageString.TableExportIsFinished,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 検索ボタンクリックイベント。
        /// </summary>
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // There is one search window per dialog; a second click only focuses it. The
                // window searches every grid column and is shown with this dialog as its owner.
                if (this.mSearchWindow == null)
                {
                    List<DataGridViewColumn> targetColumns = new List<DataGridViewColumn>();
                    foreach (DataGridViewColumn column in this.dataGridViewTable.Columns)
                    {
                        targetColumns.Add(column);
                    }
                    this.mSearchWindow = new SearchWindow();
                    // The close handler clears mSearchWindow, so the next click creates a fresh
                    // window.
                    this.mSearchWindow.FormClosed += new FormClosedEventHandler(this.SearchWindow_FormClosed);
                    this.mSearchWindow.TargetColumns = targetColumns.ToArray();
                    this.mSearchWindow.Show(this);
                }
                else
                {
                    this.mSearchWindow.Focus();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 文字列検索ウィンドウの非表示イベント。
        /// </summary>
        private void SearchWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The handler is removed before the field is cleared, so the closed window keeps
                // no link back to this dialog.
                this.mSearchWindow.FormClosed -= new FormClosedEventHandler(SearchWindow_FormClosed);
                this.mSearchWindow = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 次を検索イベント。
        /// </summary>
        public DataGridViewCell SearchNext(
            DataGridViewColumn[] targetColumns,
            string searchString,
            CompareOptions compareOption,
            bool exactMatch,
            DataGridViewCell firstFoundCell)
        {
            // A pending edit is committed first so the search sees stored values. On invalid input
            // this dialog is brought to the front and null is returned.
            if (this.dataGridViewTable.EditingControl != null)
            {
                // 編集を完了
                bool success = this.dataGridViewTable.EndEditWithValidating();
                if (!success)
                {
                    // 入力値が不正な場合は検索しない。
                    this.Activate();
                    return null;
                }
            }

            // SearchWindow picks the start cell from the grid's current position.
            DataGridViewCell startCell = SearchWindow.GetStartCell(this.dataGridViewTable);
            DataGridViewCell foundCell = null;

            DataGridViewCell currentCell = startCell;
            // The walk stops at a match, when GetNextCell comes back to startCell (then set to
            // null), or when it reaches firstFoundCell, the first hit of the current search run
            // that the caller passes in.
            while (foundCell == null && currentCell != null && currentCell != firstFoundCell)
            {
                bool isMeetSearchCondition = this.IsMeetSearchCondition(currentCell, targetColumns, searchString, compareOption, exactMatch);
                if (isMeetSearchCondition)
                {
                    foundCell = currentCell;
                }
                else
                {
                    currentCell = SearchWindow.GetNextCell(currentCell);
                    if (currentCell == startCell)
                    {
                        currentCell = null;
                    }
                }
            }
            // Reaching firstFoundCell means every match has been visited: SearchComplete is shown
            // and null returned so the caller can start over. With no match at all,
            // SearchStringNotFound is shown. A match becomes the only selected cell and the
            // current cell.
            if (firstFoundCell != null && currentCell == firstFoundCell)
            {
                // 見つからず（最初に見つけたセルが返ってきた）
                MessageBox.Show(
                    MessageString.SearchComplete,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                foundCell = null;
            }
            else if (foundCell == null)
            {
                //見つからず（検索開始したセルが返ってきた）
                MessageBox.Show(
                    MessageString.SearchStringNotFound,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else
            {
                this.dataGridViewTable.ClearSelection();
                foundCell.Selected = true;
                this.dataGridViewTable.CurrentCell = foundCell;
            }
            return foundCell;
        }

        /// <summary>
        /// 置換イベント。
        /// </summary>
        public ReplacementResult Replace(
            DataGridViewColumn[] targetColumns,
            string searchString,
            string replaceString,
            CompareOptions compareOption,
            bool exactMatch,
            DataGridViewCell firstFoundCell)
        {
            if (this.dataGridViewTable.EditingControl != null)
            {
                // 編集を完了
                bool success = this.dataGridViewTable.EndEditWithValidating();
                if (!success)
                {
                    // 入力値が不正な場合は置換しない。
                    this.Activate();
                    // Invalid input in an open editor stops the replace; an empty result tells the
                    // caller nothing changed.
                    return new ReplacementResult();
                }
            }

            DataGridViewSelectedCellCollection selectedCells = this.dataGridViewTable.SelectedCells;
            // Replace acts on exactly one selected cell; no selection or several cells give a
            // warning and an empty result.
            if (selectedCells.Count != 1)
            {
                MessageBox.Show(
                    ErrorMessage.NoReplacementTarget,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return new ReplacementResult();
            }
            DataGridViewCell replacedCell = selectedCells[0];
            // GetReplacedString returns null when the cell is outside targetColumns or when
            // SearchWindow.Replace gives null; either way nothing is written.
            string replacedText = this.GetReplacedString(replacedCell, targetColumns, searchString, replaceString, compareOption, exactMatch);
            bool replaced;
            if (replacedText == null)
            {
                replaced = false;
            }
            else
            {
                // The replacement goes through SetCellValue, so it is validated, stored in the
                // table with sort handling, and then the single row is reloaded.
                this.SetCellValue(replacedCell, replacedText);
                RefreshGrid(replacedCell.RowIndex);
                replaced = true;
            }

            if (!replaced)
            {
                MessageBox.Show(
                    MessageString.SearchStringNotFound,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return new ReplacementResult();
            }

            // After a replacement the next match is searched the same way as in SearchNext. Both
            // no-match outcomes show SearchComplete here.
            DataGridViewCell startCell = SearchWindow.GetStartCell(this.dataGridViewTable);
            DataGridViewCell foundCell = null;
            DataGridViewCell cell = startCell;
            while (foundCell == null && cell != null && cell != firstFoundCell)
            {
                bool isMeetSearchCondition = this.IsMeetSearchCondition(cell, targetColumns, searchString, compareOption, exactMatch);
                if (isMeetSearchCondition)
                {
                    foundCell = cell;
                }
                else
                {
                    cell = SearchWindow.GetNextCell(cell);
                    if (cell == startCell)
                    {
                        cell = null;
                    }
                }
            }
            if (firstFoundCell != null && cell == firstFoundCell)
            {
                // 見つからず（最初に見つけたセルが返ってきた）
                MessageBox.Show(
                    MessageString.SearchComplete,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                foundCell = null;
            }
            else if (foundCell == null)
            {
                //見つからず（検索開始したセルが返ってきた）
                MessageBox.Show(
                    MessageString.SearchComplete,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else if (foundCell != null)
            {
                this.dataGridViewTable.ClearSelection();
                foundCell.Selected = true;
                this.dataGridViewTable.CurrentCell = foundCell;
            }
            // The replaced cell and the next match go back to the search window so the next
            // Replace can continue from there.
            return new ReplacementResult() { ReplacementCell = replacedCell, FoundCell = foundCell };
        }
        
        /// <summary>
        /// すべて置換イベント
        /// </summary>
        public void ReplaceAll(
            DataGridViewColumn[] targetColumns,
            string searchString,
            string replaceString,
            CompareOptions compareOption,
            bool exactMatch)
        {
            if (this.dataGridViewTable.EditingControl != null)
            {
                // 編集を完了
                bool success = this.dataGridViewTable.EndEditWithValidating();
                if (!success)
                {
                    // 入力値が不正な場合は置換しない。
                    this.Activate();
                    // Invalid input in an open editor stops the operation before any cell is
                    // examined.
                    return;
                }
            }

            DataGridViewCell firstCell;
            // The scan starts at the top-left cell; an empty grid gives null and the loop never
            // runs.
            if (this.dataGridViewTable.Rows.Count > 0 && this.dataGridViewTable.Columns.Count > 0)
            {
                firstCell = this.dataGridViewTable[0, 0];
            }
            else
            {
                firstCell = null;
            }
            StringTable table = this.CurrentTable;
            Dictionary<DataGridViewCell, string> inputValues = new Dictionary<DataGridViewCell, string>();

            DataGridViewCell currentCell = firstCell;
            
            bool existInputValue = false;
            // existInputValue is set on the first pass, so the loop does not stop at once on
            // firstCell. After that it visits each cell once, until GetNextCell wraps back to
            // firstCell.
            while (currentCell != null && (!existInputValue || currentCell != firstCell))
            {
                existInputValue = true;
                string inputValue = this.GetReplacedString(currentCell, targetColumns, searchString, replaceString, compareOption, exactMatch);
                if (inputValue != null)
                {
                    // Replacements are collected first and written only after every one has passed
                    // its check.
                    inputValues[currentCell] = inputValue;

                    // 入力値チェック
                    try
                    {
                        // Each replacement is checked like a typed value. A rejected one becomes
                        // the selected cell and the exception is thrown again before anything is
                        // written, so one invalid replacement leaves the whole table unchanged.
                        if (currentCell.ColumnIndex == this.dataGridViewTextBoxColumnNo.Index)
                        {
                            table.CheckRegistrationNo(inputValue, true);
                        }
                        else if (currentCell.ColumnIndex >= this.dataGridViewTextExColumnValue.Index)
                        {
                            int no = this.GetTableNoOfColumn(currentCell.ColumnIndex);
                            table.CheckValue(inputValue, no);
                        }
                    }
                    catch
                    {
                        this.dataGridViewTable.ClearSelection();
                        currentCell.Selected = true;
                        this.dataGridViewTable.CurrentCell = currentCell;
                        throw;
                    }
                }
                currentCell = SearchWindow.GetNextCell(currentCell);
                if (currentCell == firstCell)
                {
                    currentCell = null;
                }
            }
            if (inputValues.Count > 0)
            {
                // All collected values go to the table in one SetCellValue call. The grid is then
                // refreshed without clearing the selection, so the failed-check selection logic
                // above is the only selection change.
                SetCellValue(inputValues);
                RefreshGrid(false);
            }

            if (inputValues.Count <= 0)
            {
                MessageBox.Show(
                    MessageString.SearchStringNotFound,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else
            {
                // The message reports the number of replaced cells, not the number of matches
                // within them.
                string message = string.Format(CultureInfo.InvariantCulture, MessageString.MultipleItemsWereReplaced, inputValues.Count);
                MessageBox.Show(
                    message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 指定セルの検索条件への適合状態を取得する。
        /// </summary>
        private bool IsMeetSearchCondition(
            DataGridViewCell cell,
            DataGridViewColumn[] targetColumns,
            string searchString,
            CompareOptions compareOption,
            bool exactMatch
            )
        {
            bool isMeetSearchCondition;
            bool isTargetColumn = false;
            // Only cells in targetColumns can match; columns are compared by index.
            // Convert.ToString turns a null cell value into an empty string before matching.
            foreach (DataGridViewColumn targetColumn in targetColumns)
            {
                if (targetColumn.Index == cell.ColumnIndex)
                {
                    isTargetColumn = true;
                    break;
                }
            }
            if (isTargetColumn)
            {
                string text = Convert.ToString(cell.Value);
                isMeetSearchCondition = SearchWindow.IsMeetSearchCondition(text, searchString, compareOption, exactMatch);
            }
            else
            {
                isMeetSearchCondition = false;
            }
            return isMeetSearchCondition;
        }

        /// <summary>
        /// 指定セルの置換後のテキストを取得する。
        /// </summary>
        private string GetReplacedString(
            DataGridViewCell cell,
            DataGridViewColumn[] targetColumns,
            string searchString,
            string replaceString,
            CompareOptions compareOption,
            bool exactMatch
            )
        {
            string replacedText;
            bool isTargetColumn = false;
            // The same column filter applies as in IsMeetSearchCondition; null tells callers this
            // cell gets no replacement.
            foreach (DataGridViewColumn targetColumn in targetColumns)
            {
                if (targetColumn.Index == cell.ColumnIndex)
                {
                    isTargetColumn = true;
                    break;
                }
            }
            if (isTargetColumn)
            {
                string text = Convert.ToString(cell.Value);
                replacedText = SearchWindow.Replace(text, searchString, replaceString, compareOption, exactMatch);
            }
            else
            {
                replacedText = null;
            }
            return replacedText;
        }
        
        /// <summary>
        /// デバイスDPIやフォント設定を変更した場合にデザインサイズではなく実際のサイズになるため、サイズ縮尺を補正する。
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            // Corrections run only when children scale and the width is part of the scaling. At
            // factor 1.5, a 41-pixel row header becomes (int)61.5 = 61 pixels, with the fraction
            // truncated.
            if (this.ScaleChildren && (specified & BoundsSpecified.Width) == BoundsSpecified.Width)
            {
                // 行ヘッダー幅の補正
                this.dataGridViewTable.RowHeadersWidth = (int)(this.dataGridViewTable.RowHeadersWidth * factor.Width);
                // Only columns with no automatic sizing are scaled; a 100-pixel fixed column
                // becomes 150 at factor 1.5. Automatically sized columns are left to the grid.
                foreach (DataGridViewColumn column in this.dataGridViewTable.Columns)
                {
                    // 幅が自動調整されない列のみ補正
                    if (column.AutoSizeMode == DataGridViewAutoSizeColumnMode.None ||
                        (column.AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet && this.dataGridViewTable.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None))
                    {
                        column.Width = (int)(column.Width * factor.Width);
                    }
                }
            }
        }
		
        #endregion



        #region メソッド(内部)

        /// <summary>
        /// ウィンドウ位置を初期化する。
        /// </summary>
        private void InitializeWindowPosition()
        {
            // The designer size becomes the minimum size before any saved size is applied, so the
            // window cannot shrink below its design layout.
            this.MinimumSize = this.Size;
            try
            {
                Properties.Settings settings = Properties.Settings.Default;

                // An empty saved size means nothing has been saved yet, and the designer start
                // position is kept.
                if (!settings.StringTableWindowSize.IsEmpty)
                {
                    this.StartPosition = FormStartPosition.Manual;
                    this.Location = settings.StringTableWindowLocation;
                    this.Size = settings.StringTableWindowSize;
                }

                // The usable area is the union of every screen's working area. It is a bounding
                // rectangle, so it can include gaps between monitors.
                Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
                foreach (Screen screen in Screen.AllScreens)
                {
                    workingArea = Rectangle.Union(workingArea, screen.WorkingArea);
                }
                Rectangle location = new Rectangle(this.Location, this.Size);

                // A window that sticks out on the right or at the bottom is moved back by the
                // overhang: right edge 2100 against an area edge of 1920 moves X left by 180. The
                // left and top checks then bring the origin back inside the area.
                if (workingArea.Right < location.Right)
                {
                    location.X -= location.Right - workingArea.Right;
                }
                if (workingArea.Bottom < location.Bottom)
                {
                    location.Y -= location.Bottom - workingArea.Bottom;
                }
                if (location.X < workingArea.X)
                {
                    location.X += workingArea.X - location.X;
                    location.Width -= workingArea.X - location.X;
                }
                if (location.Y < workingArea.Y)
                {
                    location.Y += workingArea.Y - location.Y;
                    location.Height -= workingArea.Y - location.Y;
                }
                if (this.Location != location.Location)
                {
                    this.Location = location.Location;
                }

                if (this.Size != location.Size)
                {
                    this.Size = location.Size;
                }

                // A saved minimized state is not restored, so the dialog never opens minimized.
                if (settings.StringTableWindowState != FormWindowState.Minimized)
                {
                    this.WindowState = settings.StringTableWindowState;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 元に戻す。
        /// </summary>
        private void Undo()
        {
            StringTable table = this.CurrentTable;
            // Calling Undo with nothing to undo does nothing, so callers do not need their own
            // check.
            if (!table.IsEnabledUndo)
            {
                return;
            }

            StringTableUndoTransaction transaction = table.Undo();
            // The grid is refilled before the transaction's selection is applied, so the cells and
            // rows it refers to show the restored contents; the old sort glyph is then restored.
            RefreshGrid(true);
            if (transaction != null)
            {
                SetTransactionState(transaction, true);
            }
        }

        /// <summary>
        /// やり直す。
        /// </summary>
        private void Redo()
        {
            StringTable table = this.CurrentTable;
            if (!table.IsEnabledRedo)
            {
                return;
            }

            StringTableUndoTransaction transaction = table.Redo();
            // Redo mirrors Undo but restores the transaction's new sort state instead of the old
            // one.
            RefreshGrid(true);
            if (transaction != null)
            {
                SetTransactionState(transaction, false);
            }
        }

        /// <summary>
        /// 切り取る。
        /// </summary>
        private void Cut()
        {
            // While a text box is editing, cut belongs to that text box, so the grid-level cut
            // does nothing.
            if (this.dataGridViewTable.EditingControl is DataGridViewTextBoxEditingControl)
            {
                return;
            }

            // ソート状態の取得
            DataGridViewSortState oldSortState = GetSortState();
            StringTable table = this.CurrentTable;

            List<StringTableRecord> copyingRecords = new List<StringTableRecord>();
            List<DataGridViewRow> copyingRows = new List<DataGridViewRow>();
            // Each selected whole row maps to record row.Index + 1; the record and its row are
            // passed together to the table.
            foreach (DataGridViewRow row in this.dataGridViewTable.SelectedRows)
            {
                StringTableRecord record = table.GetRecord(row.Index + 1);
                copyingRecords.Add(record);
                copyingRows.Add(row);
            }
            // The rows are copied to the clipboard before their records are deleted, so the
            // clipboard holds the contents as they were.
            this.Copy(copyingRows);

            DataGridViewSortState newSortState = new DataGridViewSortState();
            // DeleteRecords receives both sort states for the undo step; the new state then sets
            // the glyphs.
            table.DeleteRecords(copyingRecords, copyingRows, oldSortState, newSortState);
            SetSortState(newSortState);

            SetSortState(newSortState);
            // The refresh keeps the current selection.
            RefreshGrid(false);
        }

        /// <summary>
        /// コピーする。
        /// </summary>
        private void Copy()
        {
            // Grid copy is skipped while a text box is editing, so Ctrl+C copies the text box
            // selection instead.
            if (this.dataGridViewTable.EditingControl is DataGridViewTextBoxEditingControl)
            {
                return;
            }

            List<DataGridViewRow> copyingRows = new List<DataGridViewRow>();
            DataGridViewSelectedRowCollection selectedRows = this.dataGridViewTable.SelectedRows;
            foreach (DataGridViewRow row in selectedRows)
            {
                copyingRows.Add(row);
            }
            this.Copy(copyingRows);
        }
        
        /// <summary>
        /// コピーする。
        /// </summary>
        /// <param name="copyingRows">コピーする行</param>
        private void Copy(IList<DataGridViewRow> copyingRows)
        {
            // SelectedRows order depends on how the selection was made, so a sorted copy puts the
            // rows on the clipboard top to bottom.
            List<DataGridViewRow> rows = new List<DataGridViewRow>(copyingRows);
            rows.Sort(delegate(DataGridViewRow x, DataGridViewRow y)
            {
                return x.Index - y.Index;
            });

            int rowCount = rows.Count;

            string copyingText = string.Empty;
            for (int i = 0; i < rowCount; i++)
            {
                foreach (DataGridViewCell cell in rows[i].Cells)
                {
                    // Each cell value is followed by a tab, and a null value adds only the tab.
                    // The last tab is removed and CRLF appended, so a row holding "12" and "abc"
                    // becomes "12\tabc\r\n".
                    copyingText += cell.Value + CLIPBORD_DELIMITER;
                }
                copyingText = copyingText.Remove(copyingText.Length - CLIPBORD_DELIMITER.Length, CLIPBORD_DELIMITER.Length);
                copyingText += "\r\n";
            }

            // With no rows the text is empty and the clipboard keeps its old contents.
            if (!string.IsNullOrEmpty(copyingText))
            {
                Clipboard.SetText(copyingText);
            }
        }

        /// <summary>
        /// 貼り付ける。
        /// </summary>
        private void Paste()
        {
            // While a text box is editing, paste is left to that text box.
            if (this.dataGridViewTable.EditingControl is DataGridViewTextBoxEditingControl)
            {
                return;
            }

            List<DataGridViewCell> selectedCells = new List<DataGridViewCell>();
            foreach (DataGridViewCell cell in this.dataGridViewTable.SelectedCells)
            {
                selectedCells.Add(cell);
            }
            selectedCells.Sort(delegate(DataGridViewCell x, DataGridViewCell y)
            {
                return x.RowIndex - y.RowIndex;
            });

            // 選択範囲の連続性チェック
            {
                // The same contiguity rule as IsEnabledPaste applies: a gap between selected rows
                // makes Paste return without changes.
                int rowIndex = -1;
                foreach (DataGridViewCell cell in selectedCells)
                {
                    if (rowIndex < 0)
                    {
                        rowIndex = cell.RowIndex;
                    }
                    else
                    {
                        if (cell.RowIndex > rowIndex + 1)
                        {
                            return;
                        }
                        rowIndex = cell.RowIndex;
                    }
                }
                if (selectedCells.Count <= 0)
                {
                    return;
                }
            }

            int rowStart = selectedCells[0].RowIndex;

            // A null clipboard text ends the paste without changes.
            string clipboardText = Clipboard.GetText();
            if (clipboardText == null)
            {
                return;
            }

            // クリップボードの内容を分解
            string[] lines = clipboardText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            // A trailing CRLF leaves an empty last line, which is not counted as a record.
            int pastingRecordCount = lines.Length;
            if (pastingRecordCount > 0 && string.IsNullOrEmpty(lines[pastingRecordCount - 1]))
            {
                pastingRecordCount--;
            }

            if (pastingRecordCount <= 0)
            {
                return;
            }

            // 行数不足
            int rowCount = this.dataGridViewTable.Rows.Count;
            // Every pasted line must land on an existing row; if the rows from rowStart to the end
            // are too few, nothing is pasted.
            if (rowCount - rowStart < pastingRecordCount)
            {
                return;
            }

            List<StringTableRecord> records = new List<StringTableRecord>();
            string[] delimiter = new string[] { CLIPBORD_DELIMITER };
            int columnCount = this.dataGridViewTable.Columns.Count;
            for (int i = 0; i < pastingRecordCount; i++)
            {
                // Field 0 is the registration number, and fields 1 onward fill Data in order.
                // Missing trailing fields become empty strings, and fields beyond the grid's
                // columns are dropped. With columns No, A and B, the line "5\tx" gives number "5"
                // and Data {"x", ""}.
                string[] splittedByTab = lines[i].Split(delimiter, StringSplitOptions.None);
                string no;
                if (splittedByTab.Length > 0)
                {
                    no = splittedByTab[0];
                }
                else
                {
                    no = null;
                }
                if (no == null)
                {
                    no = string.Empty;
                }

                string[] data = new string[columnCount - 1];
                for (int j = 0; j < data.Length; j++)
                {
                    if (j + 1 < splittedByTab.Length)
                    {
                        data[j] = splittedByTab[j + 1];
                    }
                    else
                    {
                        data[j] = string.Empty;
                    }
                }

                StringTableRecord record = new StringTableRecord(rowStart + i + 1);
                record.RegistrationNoString = no;
                record.Data = data;
                records.Add(record);
            }
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (StringTableRecord record in records)
            {
                rows.Add(this.dataGridViewTable.Rows[record.RecordNo - 1]);
            }

            DataGridViewSortState oldSortState = GetSortState();
            DataGridViewSortState newSortState = new DataGridViewSortState();
            // SetRecord writes all lines as one change and receives both sort states for undo.
            this.CurrentTable.SetRecord(records, rows, oldSortState, newSortState);
            SetSortState(newSortState);
            RefreshGrid(true);

            // The selection handler is detached while the pasted rows are selected, so the buttons
            // are updated once after the loop instead of once per row.
            this.dataGridViewTable.SelectionChanged -= new EventHandler(this.dataGridViewTable_SelectionChanged);
            try
            {
                foreach (DataGridViewRow row in rows)
                {
                    row.Selected = true;
                }
            }
            finally
            {
                this.dataGridViewTable.SelectionChanged += new EventHandler(this.dataGridViewTable_SelectionChanged);
            }
            UpdateInsertDeleteRowsButton();
        }

        /// <summary>
        /// 行を挿入する。
        /// </summary>
        private void InsertRows()
        {
            // A pending edit is committed first; invalid input stops the insert.
            if (this.dataGridViewTable.EditingControl != null)
            {
                // 編集を完了
                bool success = this.dataGridViewTable.EndEditWithValidating();
                if (!success)
                {
                    // 入力値が不正な場合は中断
                    return;
                }
            }

            // ソート状態の取得
            DataGridViewSortState oldSortState = GetSortState();
            DataGridViewSortState newSortState = new DataGridViewSortState();
            
            // 選択行の位置に空のレコードを挿入する
            Dictionary<int, StringTableRecord> records = new Dictionary<int, StringTableRecord>();
            List<DataGridViewRow> selectedRows = new List<DataGridViewRow>();
            // Each distinct selected row gets one new empty record, keyed by record number, so a
            // row with several selected cells still yields one record. Each record takes its row's
            // number, so the blanks go in at those positions.
            foreach (DataGridViewCell cell in this.dataGridViewTable.SelectedCells)
            {
                int recordNo = cell.RowIndex + 1;
                if (!records.ContainsKey(recordNo))
                {
                    records[recordNo] = new StringTableRecord(recordNo);
                    selectedRows.Add(this.dataGridViewTable.Rows[recordNo - 1]);
                }
            }
            List<StringTableRecord> insertedRecords = new List<StringTableRecord>(records.Values);
            // InsertRecords receives the rows and both sort states for undo. Afterwards the same
            // rows are selected again with the selection handler detached.
            this.CurrentTable.InsertRecords(insertedRecords, selectedRows, oldSortState, newSortState);
            SetSortState(newSortState);
            RefreshGrid(true);
            this.dataGridViewTable.SelectionChanged -= new EventHandler(this.dataGridViewTable_SelectionChanged);
            try
            {
                foreach (DataGridViewRow row in selectedRows)
                {
                    row.Selected = true;
                }
            }
            finally
            {
                this.dataGridViewTable.SelectionChanged += new EventHandler(this.dataGridViewTable_SelectionChanged);
            }
            UpdateInsertDeleteRowsButton();
        }

        /// <summary>
        /// 行を削除する。
        /// </summary>
        private void RemoveRows()
        {
            // A pending edit is committed first; invalid input stops the removal.
            if (this.dataGridViewTable.EditingControl != null)
            {
                // 編集を完了
                bool success = this.dataGridViewTable.EndEditWithValidating();
                if (!success)
                {
                    // 入力値が不正な場合は中断
                    return;
                }
            }

            StringTable table = this.CurrentTable;
            Dictionary<int, StringTableRecord> records = new Dictionary<int, StringTableRecord>();
            List<DataGridViewRow> selectedRows = new List<DataGridViewRow>();
            // Any selected cell marks its row for removal, and each record number is taken once.
            // Unlike Cut and ClearRows, RemoveRecords receives no sort states.
            foreach (DataGridViewCell cell in this.dataGridViewTable.SelectedCells)
            {
                int recordNo = cell.RowIndex + 1;
                if (!records.ContainsKey(recordNo))
                {
                    records[recordNo] = table.GetRecord(recordNo);
                    selectedRows.Add(this.dataGridViewTable.Rows[recordNo - 1]);
                }
            }

            {
                List<StringTableRecord> removalRecords = new List<StringTableRecord>(records.Values);
                table.RemoveRecords(removalRecords, selectedRows);
                // The refresh keeps the selection.
                RefreshGrid(false);
            }
        }

        /// <summary>
        /// デリートキーで行をクリアする。
        /// </summary>
        private void ClearRows()
        {
            // While a text box is editing, Delete is left to that text box.
            if (this.dataGridViewTable.EditingControl is DataGridViewTextBoxEditingControl)
            {
                return;
            }

            // ソート状態の取得
            DataGridViewSortState oldSortState = GetSortState();
            DataGridViewSortState newSortState = new DataGridViewSortState();
            
            StringTable table = this.CurrentTable;
            List<StringTableRecord> clearedRecords = new List<StringTableRecord>();
            List<DataGridViewRow> selectedRows = new List<DataGridViewRow>();
            // Only whole selected rows count. Every selected row goes into the rows list, but only
            // non-empty records are passed for clearing.
            foreach (DataGridViewRow row in this.dataGridViewTable.SelectedRows)
            {
                StringTableRecord record = table.GetRecord(row.Index + 1);
                if (!record.IsEmpty)
                {
                    clearedRecords.Add(record);
                }
                selectedRows.Add(row);
            }
            table.ClearRecords(clearedRecords, selectedRows, oldSortState, newSortState);
            SetSortState(newSortState);
            RefreshGrid(false);
        }
        
        /// <summary>
        /// セル値を登録する。
        /// </summary>
        /// <param name="editingCell">登録先のセル</param>
        /// <param name="inputValue">登録する値</param>
        private void SetCellValue(DataGridViewCell editingCell, string inputValue)
        {
            StringTable table = this.CurrentTable;
            // The current glyph state is the starting point; the new state is a clone, so clearing
            // it does not change the old state the table keeps for undo.
            DataGridViewSortState oldSortState = GetSortState();
            if (editingCell.ColumnIndex == this.dataGridViewTextBoxColumnNo.Index)
            {
                // The value is checked before any change and throws on rejection, which
                // CellValidating catches.
                table.CheckRegistrationNo(inputValue, true);
                StringTableRecord record = table.GetRecord(editingCell.RowIndex + 1);
                // The edit is made on a clone, and IsChanged is reset so that after the assignment
                // it reflects only this edit.
                StringTableRecord changedRecord = (StringTableRecord)record.Clone();
                changedRecord.IsChanged = false;
                changedRecord.RegistrationNoString = inputValue;
                DataGridViewSortState newSortState = (DataGridViewSortState)oldSortState.Clone();
                // The sort glyph is dropped when the edited column is the sorted one, or when the
                // record switches between empty and non-empty, because the order shown may then no
                // longer be sorted.
                if (oldSortState.Column != null)
                {
                    if (oldSortState.Column.Index == editingCell.ColumnIndex ||
                        record.IsEmpty != changedRecord.IsEmpty)
                    {
                        newSortState.Column = null;
                        newSortState.Order = SortOrder.None;
                    }
                }
                // An assignment that leaves the clone unchanged writes nothing to the table.
                if (changedRecord.IsChanged)
                {
                    table.SetRecord(changedRecord, editingCell, oldSortState, newSortState);
                    SetSortState(newSortState);
                }
            }
            else if (editingCell.ColumnIndex >= this.dataGridViewTextExColumnValue.Index)
            {
                // The value is checked against the table number of its column, from
                // GetTableNoOfColumn.
                int no = this.GetTableNoOfColumn(editingCell.ColumnIndex);
                table.CheckValue(inputValue, no);
                StringTableRecord record = table.GetRecord(editingCell.RowIndex + 1);
                StringTableRecord changedRecord = (StringTableRecord)record.Clone();
                int columnCount = this.dataGridViewTable.Columns.Count;
                string[] inputValues = new string[columnCount - 1];
                // The new Data array has one slot per value column, and slot i - 1 is column i.
                // With three value columns and column 2 edited, slot 1 gets the input and slots 0
                // and 2 keep the record's current values.
                for (int i = this.dataGridViewTextExColumnValue.Index; i < columnCount; i++)
                {
                    if (editingCell.ColumnIndex == i)
                    {
                        inputValues[i - 1] = inputValue;
                    }
                    else
                    {
                        string[] data = changedRecord.Data;
                        // When the stored Data array is shorter than the grid, the missing slots
                        // become empty strings.
                        if (i - 1 < data.Length)
                        {
                            inputValues[i - 1] = data[i - 1];
                        }
                        else
                        {
                            inputValues[i - 1] = string.Empty;
                        }
                    }
                }
                changedRecord.IsChanged = false;
                changedRecord.Data = inputValues;
                DataGridViewSortState newSortState = (DataGridViewSortState)oldSortState.Clone();
                if (oldSortState.Column != null)
                {
                    if (oldSortState.Column.Index == editingCell.ColumnIndex ||
                        record.IsEmpty != changedRecord.IsEmpty)
                    {
                        newSortState.Column = null;
                        newSortState.Order = SortOrder.None;
                    }
                }
                if (changedRecord.IsChanged)
                {
                    table.SetRecord(changedRecord, editingCell, oldSortState, newSortState);
                    SetSortState(newSortState);
                }
            }
        }

        /// <summary>
        /// セル値を登録する。
        /// </summary>
        /// <param name="inputValues">登録するセルとその値の対応</param>
        private void SetCellValue(IDictionary<DataGridViewCell, string> inputValues)
        {
            StringTable table = this.CurrentTable;
            DataGridViewSortState oldSortState = GetSortState();
            DataGridViewSortState newSortState = (DataGridViewSortState)oldSortState.Clone();
            // Cells in the same row share one clone keyed by record number. Replacing in both
            // column 1 and column 2 of one row therefore yields a single changed record holding
            // both values.
            Dictionary<int, StringTableRecord> changedRecords = new Dictionary<int, StringTableRecord>();
            foreach (DataGridViewCell editingCell in inputValues.Keys)
            {
                string inputValue = inputValues[editingCell];
                StringTableRecord record = table.GetRecord(editingCell.RowIndex + 1);
                if (!changedRecords.ContainsKey(editingCell.RowIndex + 1))
                {
                    StringTableRecord changedRecord = (StringTableRecord)record.Clone();
                    changedRecord.IsChanged = false;
                    changedRecords[editingCell.RowIndex + 1] = changedRecord;
                }
                StringTableRecord registeringRecord = changedRecords[editingCell.RowIndex + 1];
                if (editingCell.ColumnIndex == this.dataGridViewTextBoxColumnNo.Index)
                {
                    registeringRecord.IsChanged = false;
                    registeringRecord.RegistrationNoString = inputValue;
                    // One edit that meets the sort-reset rule clears the glyph for the whole
                    // batch.
                    if (oldSortState.Column != null && (
                        oldSortState.Column.Index == editingCell.ColumnIndex ||
                        record.IsEmpty != registeringRecord.IsEmpty))
                    {
                        newSortState.Column = null;
                        newSortState.Order = SortOrder.None;
                    }
                }
                else if (editingCell.ColumnIndex >= this.dataGridViewTextExColumnValue.Index)
                {
                    int columnCount = this.dataGridViewTable.Columns.Count;
                    string[] inputDataArray = new string[columnCount - 1];
                    // The array is rebuilt from registeringRecord.Data, which already holds
                    // earlier replacements in the same row, so later cells add to them instead of
                    // overwriting them.
                    for (int i = this.dataGridViewTextExColumnValue.Index; i < columnCount; i++)
                    {
                        if (editingCell.ColumnIndex == i)
                        {
                            inputDataArray[i - 1] = inputValue;
                        }
                        else
                        {
                            string[] data = registeringRecord.Data;
                            if (i - 1 < data.Length)
                            {
                                inputDataArray[i - 1] = data[i - 1];
                            }
                            else
                            {
                                inputDataArray[i - 1] = string.Empty;
                            }
                        }
                    }
                    registeringRecord.Data = inputDataArray;
                    if (oldSortState.Column != null)
                    {
                        if (oldSortState.Column.Index == editingCell.ColumnIndex ||
                            record.IsEmpty != registeringRecord.IsEmpty)
                        {
                            newSortState.Column = null;
                            newSortState.Order = SortOrder.None;
                        }
                    }
                }
            }
            {
                List<StringTableRecord> setRecords = new List<StringTableRecord>();
                foreach (StringTableRecord changedRecord in changedRecords.Values)
                {
                    // Clones whose values did not change are skipped; when none changed, the table
                    // is not called.
                    if (changedRecord.IsChanged)
                    {
                        setRecords.Add(changedRecord);
                    }
                }
                if (setRecords.Count > 0)
                {
                    // The batch has no matching row list, so null is passed for the rows.
                    table.SetRecord(setRecords, (IList<DataGridViewRow>)null, oldSortState, newSortState);
                    SetSortState(newSortState);
                }
            }

        }

        /// <summary>
        /// 表をリフレッシュする。
        /// </summary>
        /// <param name="clearSelection">選択行をクリアする場合は真</param>
        private void RefreshGrid(bool clearSelection)
        {
            StringTable table = this.CurrentTable;
            // The row count covers both RecordCountMax and the highest record number in use; with
            // RecordCountMax 100 and a record numbered 120, the grid shows 120 rows.
            int maxRecordNo = Math.Max(table.RecordCountMax, table.MaxRecordNo);
            this.dataGridViewTable.RowCount = maxRecordNo;

            // Every row is reloaded from its record, which replaces any value the grid still
            // shows.
            for (int rowIndex = 0; rowIndex < maxRecordNo; rowIndex++)
            {
                RefreshGrid(rowIndex);
            }
            // Only displayed rows are resized here; the rest are resized when they scroll into
            // view.
            AutoResizeRowHeight();

            // The selection handler is detached while rows are deselected, so the buttons are
            // updated once, below.
            this.dataGridViewTable.SelectionChanged -= new EventHandler(this.dataGridViewTable_SelectionChanged);
            try
            {
                if (clearSelection)
                {
                    // Only whole selected rows are deselected; selected single cells stay
                    // selected.
                    foreach (DataGridViewRow row in this.dataGridViewTable.SelectedRows)
                    {
                        row.Selected = false;
                    }
                }
            }
            finally
            {
                this.dataGridViewTable.SelectionChanged += new EventHandler(this.dataGridViewTable_SelectionChanged);
            }
            UpdateInsertDeleteRowsButton();
        }

        /// <summary>
        /// 行をリフレッシュする。
        /// </summary>
        /// <param name="rowIndex">行を特定するインデックス</param>
        private void RefreshGrid(int rowIndex)
        {
            int no = rowIndex + 1;
            // The row header shows the 1-based record number, so row index 0 is labelled "1".
            this.dataGridViewTable.Rows[rowIndex].HeaderCell.Value = no.ToString(CultureInfo.InvariantCulture);

            StringTableRecord record = this.CurrentTable.GetRecord(rowIndex + 1);
            // Row index rowIndex shows record rowIndex + 1; column 0 gets its registration number
            // text.
            this.dataGridViewTable[this.dataGridViewTextBoxColumnNo.Index, rowIndex].Value = record.RegistrationNoString;
            int columnCount = this.dataGridViewTable.Columns.Count;
            int columnStart = this.dataGridViewTextExColumnValue.Index;
            string[] inputValues = record.Data;
            for (int i = columnStart; i < columnCount; i++)
            {
                // Data[i - 1] fills value column i. A Data array shorter than the grid leaves the
                // remaining cells empty.
                if (inputValues.Length > i - 1)
                {
                    this.dataGridViewTable[i, rowIndex].Value = inputValues[i - 1];
                }
                else
                {
                    this.dataGridViewTable[i, rowIndex].Value = string.Empty;
                }
            }
        }
        
        /// <summary>
        /// 操作を元に戻したときの状態に移行する。
        /// </summary>
        /// <param name="transaction">トランザクション</param>
        /// <param name="undo">元に戻す場合(やり直す場合は偽)</param>
        private void SetTransactionState(StringTableUndoTransaction transaction, bool undo)
        {

            // The selection handler stays detached while the selection is rebuilt, and the finally
            // block reattaches it even if selecting throws.
            this.dataGridViewTable.SelectionChanged -= new EventHandler(this.dataGridViewTable_SelectionChanged);
            try
            {
                // A transaction with one cell makes that cell the only selected cell and the
                // current cell, scrolling it into view with the same two-step assignment used
                // elsewhere.
                if (transaction.SelectedCell != null)
                {
                    this.dataGridViewTable.ClearSelection();
                    transaction.SelectedCell.Selected = true;
                    this.dataGridViewTable.CurrentCell = transaction.SelectedCell;
                    if (!this.dataGridViewTable.CurrentCell.Displayed)
                    {
                        this.dataGridViewTable.CurrentCell = this.dataGridViewTable.FirstDisplayedCell;
                        this.dataGridViewTable.CurrentCell = transaction.SelectedCell;
                        
                    }
                }
                else if (transaction.SelectedRows != null)
                {
                    // For a row transaction, the current cell moves to column 0 of the topmost
                    // affected row, and then all of its rows are selected.
                    int rowIndex = int.MaxValue;
                    foreach (DataGridViewRow row in transaction.SelectedRows)
                    {
                        rowIndex = Math.Min(rowIndex, row.Index);
                    }
                    if (rowIndex < int.MaxValue && this.dataGridViewTable.Columns.Count > 0)
                    {
                        this.dataGridViewTable.CurrentCell = this.dataGridViewTable[0, rowIndex];
                        if (!this.dataGridViewTable.CurrentCell.Displayed)
                        {
                            this.dataGridViewTable.CurrentCell = this.dataGridViewTable.FirstDisplayedCell;
                            this.dataGridViewTable.CurrentCell = this.dataGridViewTable[0, rowIndex];
                        }
                    }
                    this.dataGridViewTable.ClearSelection();
                    foreach (DataGridViewRow row in transaction.SelectedRows)
                    {
                        row.Selected = true;
                    }
                }
                DataGridViewSortState sortState;
                // Undo goes back to the glyph state before the operation, and redo to the state
                // after it.
                if (undo)
                {
                    sortState = transaction.OldSortState;
                }
                else
                {
                    sortState = transaction.NewSortState;
                }
                SetSortState(sortState);
            }
            finally
            {
                this.dataGridViewTable.SelectionChanged += new EventHandler(this.dataGridViewTable_SelectionChanged);
            }
            UpdateInsertDeleteRowsButton();
        }

        /// <summary>
        /// 表示設定の保存。
        /// </summary>
        private void SaveDisplayStatus()
        {
            // Widths and wrap flags are written under the column index as an invariant string, the
            // keys the constructor reads.
            ProjectDataColumnSettings settings = this.mProjectTable.DataColumnSettings;

            foreach (DataGridViewColumn column in this.dataGridViewTable.Columns)
            {
                string columnName = column.Index.ToString(CultureInfo.InvariantCulture);
                settings.SetDataColumnWidth(columnName, column.Width);
                bool wrap = column.DefaultCellStyle.WrapMode == DataGridViewTriState.True;
                settings.SetDataColumnWrapMode(columnName, wrap);
            }
        }

        /// <summary>
        /// SDカードからのインポート処理。
        /// </summary>
        private void ImportFromSDCard()
        {
            StringTable table = this.CurrentTable;
            if (table == null)
            {
                return;
            }

            InputDeviceInfo inputDeviceInfo = this.mProjectTable.InputDeviceInfo;
            // Exactly one output file name must exist for this table number. Zero or several throw
            // an error that buttonImport_Click shows as a message.
            IDictionary<int, string> outputTableFiles = CommandOutputTable.GetOutputFiles(string.Empty, inputDeviceInfo.CommandDataDirectory, this.mProjectTable.No, inputDeviceInfo, OutputFormatTypes.Stream);
            if (outputTableFiles.Count != 1)
            {
                throw new InvalidOperationException(ErrorMessage.ImportFromSDCardNotSupported);
            }

            string tableFileName = string.Empty;
            // The loop takes the single file name from the dictionary.
            foreach (string fileName in outputTableFiles.Values)
            {
                tableFileName = fileName;
            }

            string importFile;
            // The user picks the removable disk and file; cancelling ends the import without
            // changes.
            using (ImportRemovableDiskSelectionDialog selectionDialog = new ImportRemovableDiskSelectionDialog(tableFileName))
            {
                DialogResult result;

                result = selectionDialog.ShowDialog();
                if (result != DialogResult.OK)
                {
                    return;
                }

                importFile = selectionDialog.ImportFile;
            }
            // The wait cursor is reset in the outer finally even when the import throws.
            Cursor.Current = Cursors.WaitCursor;
            TableImportException modalException;
            try
            {
                DataGridViewSortState oldSortState = GetSortState();
                DataGridViewSortState newSortState = new DataGridViewSortState();
                DataGridViewCell firstCell;
                // The top-left cell is passed to the import and becomes current afterwards; an
                // empty grid passes null.
                if (this.dataGridViewTable.Rows.Count > 0 && this.dataGridViewTable.Columns.Count > 0)
                {
                    firstCell = this.dataGridViewTable[0, 0];
                }
                else
                {
                    firstCell = null;
                }
                try
                {
                    // Problems in individual records come back as an exception object to show, not
                    // as a throw; a thrown exception leaves the method after the finally blocks
                    // run.
                    modalException = table.ImportFixedData(importFile, firstCell, oldSortState, newSortState);
                }
                finally
                {
                    // The glyphs and the grid are updated even when the import throws, so whatever
                    // the table holds after a failed import is shown.
                    SetSortState(newSortState);
                    RefreshGrid(true);
                    if (firstCell != null)
                    {
                        this.dataGridViewTable.CurrentCell = firstCell;
                        if (!this.dataGridViewTable.CurrentCell.Displayed)
                        {
                            this.dataGridViewTable.CurrentCell = this.dataGridViewTable.FirstDisplayedCell;
                            this.dataGridViewTable.CurrentCell = firstCell;
                        }
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            // Record problems are listed only after the cursor is back to normal.
            if (modalException != null)
            {
                ShowTableImportErrorDialog(modalException);
            }
        }
        
        /// <summary>
        /// ファイルからのインポート処理。
        /// </summary>
        private void ImportFromFile()
        {
            StringTable table = this.CurrentTable;
            if (table == null)
            {
                return;
            }

            string fileName;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                PathUtils pathUtils = PathUtils.Default;
                string filter = string.Empty;
                // CurrentCulture's cached data is cleared first, as in export, so the delimiter
                // conversion uses current settings.
                CultureInfo.CurrentCulture.ClearCachedData();
                string delimiter = DelimiterTypeConverter.ConvertToString(DelimiterTypes.Comma, true);
                if (delimiter == ";")
                {
                    filter += Strings.FilterSemicolonFile;
                }
                else
                {
                    filter += Strings.FilterCommaFile;
                }
                filter += "|";
                filter += Strings.FilterTabTextFile;
                string[] exts = pathUtils.ReadableStringTableExtensions;
                // The filter format is chosen by the number of readable extensions: 1 to 4 use the
                // matching format string with the whole array as arguments. Any other count adds
                // no table-file filter.
                switch (exts.Length)
                {
                    case 1:
                        filter += "|";
                        filter += string.Format(CultureInfo.InvariantCulture, Strings.FilterTableFile, exts);
                        break;
                    case 2:
                        filter += "|";
                        filter += string.Format(CultureInfo.InvariantCulture, Strings.FilterTableFile2, exts);
                        break;
                    case 3:
                        filter += "|";
                        filter += string.Format(CultureInfo.InvariantCulture, Strings.FilterTableFile3, exts);
                        break;
                    case 4:
                        filter += "|";
                        filter += string.Format(CultureInfo.InvariantCulture, Strings.FilterTableFile4, exts);
                        break;
                }
                dialog.FileName = string.Empty;
                dialog.Filter = filter;
                dialog.Title = Strings.TitleImportTable;
                dialog.InitialDirectory = SavingProjectHelper.GetInitialDirectory();
                dialog.RestoreDirectory = true;
                DialogResult result = dialog.ShowDialog();
                if (result != DialogResult.OK)
                {
                    return;
                }
                fileName = dialog.FileName;
            }

            bool existingRecord = false;
            {
                int recordCount = table.RecordCountMax;
                // The scan stops at the first non-empty record among record numbers 1 to
                // RecordCountMax.
                for (int i = 0; i < recordCount; i++)
                {
                    StringTableRecord record = table.GetRecord(i + 1);
                    if (!record.IsEmpty)
                    {
                        existingRecord = true;
                        break;
                    }
                }
            }
            ProjectTableImportSettings settings = (this.mProjectTable == null) ? null : this.mProjectTable.ImportSettings;
            if (settings != null)
            {
                // How to treat existing data is asked only when the table already holds data. The
                // answer is stored in the import settings and becomes the default next time;
                // cancelling ends the import.
                if (existingRecord)
                {
                    using (ImportExistingDataHandlingDialog dialog = new ImportExistingDataHandlingDialog(ImportExistingDataHandlingDialog.UsageTypes.StringTable))
                    {
                        dialog.ExistingDataHandling = settings.ExistingDataHandling;
                        DialogResult result = dialog.ShowDialog();
                        if (result != DialogResult.OK)
                        {
                            return;
                        }
                        settings.ExistingDataHandling = dialog.ExistingDataHandling;
                    }
                }
            }
            Cursor.Current = Cursors.WaitCursor;
            TableImportException modalException;
            try
            {
                DataGridViewSortState oldSortState = GetSortState();
                DataGridViewSortState newSortState = new DataGridViewSortState();
                DataGridViewCell firstCell;
                if (this.dataGridViewTable.Rows.Count > 0 && this.dataGridViewTable.Columns.Count > 0)
                {
                    firstCell = this.dataGridViewTable[0, 0];
                }
                else
                {
                    firstCell = null;
                }
                try
                {
                    // Import receives the stored handling choice, the top-left cell and both sort
                    // states, so it can be undone like other edits.
                    modalException = table.Import(fileName, settings.ExistingDataHandling, firstCell, oldSortState, newSortState);
                }
                finally
                {
                    SetSortState(newSortState);
                    RefreshGrid(true);
                    if (firstCell != null)
                    {
                        this.dataGridViewTable.CurrentCell = firstCell;
                        if (!this.dataGridViewTable.CurrentCell.Displayed)
                        {
                            this.dataGridViewTable.CurrentCell = this.dataGridViewTable.FirstDisplayedCell;
                            this.dataGridViewTable.CurrentCell = firstCell;
                        }
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            if (modalException != null)
            {
                ShowTableImportErrorDialog(modalException);
            }
        }
        
        /// <summary>
        /// テーブルの保存。保存できたなら真。
        /// </summary>
        private bool Save()
        {
            try
            {
                // Every cell is checked first; the failing cell gets focus and its message is
                // shown as a warning.
                this.CheckAllData();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return false;
            }

            StringTable table = this.CurrentTable;
            // Zero means no duplicate registration number; any other value is the record number of
            // a duplicate, whose row index is that number minus 1. OK saves anyway, and Cancel
            // returns focus to the grid and aborts.
            int invalidRecordNo = table.CheckDuplicateRegisterNo();
            if (invalidRecordNo != 0)
            {
                this.dataGridViewTable.CurrentCell = this.dataGridViewTable[0, invalidRecordNo - 1];
                if (!this.dataGridViewTable.CurrentCell.Displayed)
                {
                    this.dataGridViewTable.CurrentCell = this.dataGridViewTable.FirstDisplayedCell;
                    this.dataGridViewTable.CurrentCell = this.dataGridViewTable[0, invalidRecordNo - 1];
                }
                DialogResult result;
                result = MessageBox.Show(MessageString.DuplicateTableRegistrationNo,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning);
                if (result == DialogResult.Cancel)
                {
                    this.dataGridViewTable.Select();
                    return false;
                }
            }

            ProjectItemFinder finder = this.mProjectTable.ProjectFinder;
            // Without a finder there is no project to save into.
            if (finder == null)
            {
                return false;
            }
            // A table not yet listed in the finder is added to the project before saving.
            bool existTable = false;
            foreach (ProjectTable table2 in finder.Tables)
            {
                if (this.mProjectTable == table2)
                {
                    existTable = true;
                    break;
                }
            }

            Project project = finder.Project;
            bool success;
            // In a saved project only this table is written. An unsaved project must first be
            // saved as a whole, after the user agrees; the owner's progress display is used when
            // the owner implements IProgress.
            if (project.IsSaved)
            {
                if (!existTable)
                {
                    project.AddTable(this.mProjectTable, true);
                }
                project.SaveTable(this.mProjectTable, true);
                success = true;
            }
            else
            {
                DialogResult result;
                result = MessageBox.Show(MessageString.SaveProjectForTableFile, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.OK)
                {
                    if (!existTable)
                    {
                        project.AddTable(this.mProjectTable, true);
                    }
                    IProgress progress = this.Owner as IProgress;
                    int errorNumber = SavingProjectHelper.SaveAll(project, Project.SaveProjectType.ProjectFile, progress);
                    // SaveAll reports an error count, and only zero counts as success.
                    success = errorNumber == 0;
                }
                else
                {
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// すべてのテーブルセルをチェックする。
        /// </summary>
        /// <exception cref="System.Exception">
        /// チェックに失敗した場合
        /// </exception>
        private void CheckAllData()
        {
            StringTable table = this.CurrentTable;
            // The record count is checked before the cells.
            table.CheckRecordCount();
            int rowCount = this.dataGridViewTable.Rows.Count;
            int columnCount = this.dataGridViewTable.Columns.Count;
            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    try
                    {
                        object inputValue = this.dataGridViewTable[columnIndex, rowIndex].Value;
                        string inputString = Convert.ToString(inputValue, CultureInfo.InvariantCulture);
                        // Column 0 is checked as a registration number; every other column is
                        // checked against its table number from GetTableNoOfColumn.
                        if (columnIndex == this.dataGridViewTextBoxColumnNo.Index)
                        {
                            table.CheckRegistrationNo(inputString, true);
                        }
                        else
                        {
                            int no = this.GetTableNoOfColumn(columnIndex);
                            table.CheckValue(inputString, no);
                        }
                    }
                    catch
                    {
                        // The failing cell becomes current and the grid gets focus before the
                        // exception is thrown again, so Save can show the message while the bad
                        // cell is visible.
                        this.dataGridViewTable.CurrentCell = this.dataGridViewTable[columnIndex, rowIndex];
                        if (!this.dataGridViewTable.CurrentCell.Displayed)
                        {
                            this.dataGridViewTable.CurrentCell = this.dataGridViewTable.FirstDisplayedCell;
                            this.dataGridViewTable.CurrentCell = this.dataGridViewTable[columnIndex, rowIndex];
                        }
                        this.dataGridViewTable.Select();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// 指定列に所属するテーブル番号を取得する。
        /// </summary>
        /// <param name="columnIndex">列を指定するインデックス</param>
        /// <returns>指定列に所属するテーブル番号</returns>
        private int GetTableNoOfColumn(int columnIndex)
        {
            int no;
            // Column 0, the registration number, and any negative index give 0.
            if (columnIndex <= 0)
            {
                no = 0;
            }
            else
            {
                int tableTableNo = this.mProjectTable.No;
                InputDeviceInfo inputDeviceInfo = this.mProjectTable.InputDeviceInfo;
                InputDeviceTableInfo inputDeviceTableInfo = (inputDeviceInfo == null) ? null : inputDeviceInfo.TableInfo;
                // The user table's column list is used first and the system table's second; when
                // neither exists, the project table's own number applies to every value column.
                InputDeviceUserTableInfo inputDeviceUserTableInfo = (inputDeviceTableInfo == null) ? null : inputDeviceTableInfo.GetUserTable(tableTableNo);
                InputDeviceSystemTableInfo inputDeviceSystemTableInfo = (inputDeviceTableInfo == null) ? null : inputDeviceTableInfo.GetSystemTable(tableTableNo);
                IList<InputDeviceTableColumnInfo> tableColumns =
                    (inputDeviceUserTableInfo != null) ? inputDeviceUserTableInfo.TableColumns :
                    (inputDeviceSystemTableInfo != null) ? inputDeviceSystemTableInfo.TableColumns : null;
                if (tableColumns == null)
                {
                    no = tableTableNo;
                }
                else
                {
                    int tableColumnIndex = columnIndex - 1;
                    // Value column c maps to tableColumns[c - 1], so column 2 uses the number of
                    // the second table column. A column beyond the list gets 0.
                    if (tableColumnIndex < tableColumns.Count)
                    {
                        no = tableColumns[tableColumnIndex].No;
                    }
                    else
                    {
                        no = 0;
                    }
                }
            }
            return no;
        }
        
        /// <summary>
        /// 現在のソート状態を取得する
        /// </summary>
        private DataGridViewSortState GetSortState()
        {
            DataGridViewSortState state = new DataGridViewSortState();
            // The first column with a glyph defines the state; with no glyph, the state keeps its
            // default values.
            foreach (DataGridViewColumn column in this.dataGridViewTable.Columns)
            {
                SortOrder order = column.HeaderCell.SortGlyphDirection;
                if (order != SortOrder.None)
                {
                    state.Column = column;
                    state.Order = order;
                    break;
                }
            }
            return state;
        }
        
        /// <summary>
        /// ソート状態を設定する
        /// </summary>
        /// <param name="sortState">ソート状態</param>
        private void SetSortState(DataGridViewSortState sortState)
        {
            // A null state leaves the glyphs as they are.
            if (sortState == null)
            {
                return;
            }
            foreach (DataGridViewColumn column in this.dataGridViewTable.Columns)
            {
                // The given column gets the given order and every other column is cleared, so at
                // most one glyph is shown.
                if (column == sortState.Column)
                {
                    column.HeaderCell.SortGlyphDirection = sortState.Order;
                }
                else
                {
                    column.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
        }

        /// <summary>
        /// 行の高さを自動調整する。
        /// </summary>
        private void AutoResizeRowHeight()
        {
            // Only displayed rows are resized; the rest are handled when RowStateChanged reports
            // them as displayed.
            foreach (DataGridViewRow row in this.dataGridViewTable.Rows)
            {
                if (row.Displayed)
                {
                    this.AutoResizeRowHeight(row);
                }
            }
        }

        /// <summary>
        /// 行の高さを自動調整する。
        /// </summary>
        /// <param name="row">対象行</param>
        private void AutoResizeRowHeight(DataGridViewRow row)
        {
            // nested records whether a resize is already running, so only the outermost call
            // detaches and reattaches the RowHeightChanged handler. Without that guard, the
            // handler would store programmatic heights as user heights.
            bool nested = this.mAutoResizingRowHeight;
            if (!this.mAutoResizingRowHeight)
            {
                this.dataGridViewTable.RowHeightChanged -= new DataGridViewRowEventHandler(this.dataGridViewTable_RowHeightChanged);
            }
            this.mAutoResizingRowHeight = true;
            try
            {
                StringTable stringTable = this.CurrentTable;
                StringTableRecord record = (stringTable == null) ? null : stringTable.GetRecord(row.Index + 1);
                // A stored height of 0 or more is applied as fixed, while -1 or no record means
                // the grid sizes the row to its content.
                int height = (record == null) ? -1 : record.DisplayRowHeight;
                if (height >= 0)
                {
                    row.Height = height;
                }
                else
                {
                    this.dataGridViewTable.AutoResizeRow(row.Index, DataGridViewAutoSizeRowMode.AllCellsExceptHeader);
                }
            }
            catch
            {
            }
            finally
            {
                // The flag is put back to its value on entry, and the handler is reattached only
                // when leaving the outermost call.
                this.mAutoResizingRowHeight = nested;
                if (!this.mAutoResizingRowHeight)
                {
                    this.dataGridViewTable.RowHeightChanged += new DataGridViewRowEventHandler(this.dataGridViewTable_RowHeightChanged);
                }
            }
        }

        /// <summary>
        /// 行の挿入/削除ボタンの状態を更新する。
        /// </summary>
        private void UpdateInsertDeleteRowsButton()
        {
            // Both buttons follow the same rules as the matching context menu entries.
            this.buttonInsertRows.Enabled = this.IsEnabledInsertRows;
            this.buttonDeleteRows.Enabled = this.IsEnabledDeleteRows;
        }
        
        /// <summary>
        /// テーブルインポートエラーダイアログを表示する。
        /// </summary>
        /// <param name="exception">テーブルインポート例外</param>
        public static void ShowTableImportErrorDialog(TableImportException exception)
        {
            // This method is static and public, so other forms can show import errors the same
            // way. The table uses the invariant culture.
            DataTable table = new DataTable();
            table.Locale = CultureInfo.InvariantCulture;
            table.Columns.Add(Strings.TableImportErrorNo);
            // The severity column holds images and has an empty caption.
            DataColumn column = table.Columns.Add(Strings.TableImportErrorCategory, typeof(Image));
            column.Caption = string.Empty;
            table.Columns.Add(Strings.TableImportErrorDescription);
            
            // The system icons are scaled to 16 by 16 pixels for the grid rows.
            Size size = new Size(16, 16);

            Bitmap informationBitmap = SystemIcons.Information.ToBitmap();
            Bitmap informationSmallBitmap = new Bitmap(informationBitmap, size);
            // Each bitmap's Tag holds its severity name in square brackets.
            informationBitmap.Tag = string.Format("[{0}]", Strings.Information);
            informationSmallBitmap.Tag = string.Format("[{0}]", Strings.Information);

            Bitmap warningBitmap = SystemIcons.Warning.ToBitmap();
            Bitmap warningSmallBitmap = new Bitmap(warningBitmap, size);
            warningBitmap.Tag = string.Format("[{0}]", Strings.Warning);
            warningSmallBitmap.Tag = string.Format("[{0}]", Strings.Warning);

            Bitmap errorBitmap = SystemIcons.Error.ToBitmap();
            Bitmap errorSmallBitmap = new Bitmap(errorBitmap, size);
            errorBitmap.Tag = string.Format("[{0}]", Strings.Error);
            errorSmallBitmap.Tag = string.Format("[{0}]", Strings.Error);
            
            int columnCount = table.Columns.Count;
            foreach (TableImportException innerException2 in exception.InnerTableImportExceptions)
            {
                object[] items = new object[columnCount];
                int columnIndex = 0;

                int recordNo = innerException2.RecordNo;
                // Record numbers of 0 or less are left blank, for messages that do not concern one
                // record.
                if (recordNo > 0)
                {
                    items[columnIndex] = recordNo.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    items[columnIndex] = null;
                }
                columnIndex++;
                Image icon;
                // Information, Warning and Error get their icons; any other severity gets no icon.
                switch (innerException2.Severity)
                {
                    case MessageSeverity.Information:
                        icon = informationSmallBitmap;
                        break;
                    case MessageSeverity.Warning:
                        icon = warningSmallBitmap;
                        break;
                    case MessageSeverity.Error:
                        icon = errorSmallBitmap;
                        break;
                    default:
                        icon = null;
                        break;
                }
                items[columnIndex] = icon;
                columnIndex++;
                items[columnIndex] = innerException2.Message;
                columnIndex++;
                
                table.Rows.Add(items);
            }
            // The grid dialog hides row headers, so only the number, icon and message columns
            // show.
            using (MessageGridDialog dialog = new MessageGridDialog())
            {
                dialog.Text = Strings.TitleTableImportError;
                dialog.DataSource = table;
                dialog.RowHeadersVisible = false;
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// ヘルプ表示。
        /// </summary>
        private static void ShowHelp()
        {
            // All help entry points open the topic keyed by this dialog's name.
            DalleTro.Help.HelpInfo.ShowHelp("StringTableEntryDialog");
        }
        
        #endregion
    }

}
