/*
 * Edits one string table of a project in a grid dialog. Column 0 holds the registration number and
 * each further column holds one data field, and the grid row index plus one is used as the record
 * number throughout. A cell edit is checked and written to the StringTable by SetCellValue, and
 * CellValidated then reloads that row. Clipboard, insert, delete, clear, sort, import and
 * undo/redo all act on the table, passing old and new sort states, and finish with RefreshGrid.
 * The search window calls back through SearchNext, Replace and ReplaceAll. Closing commits any
 * pending edit, stores the column layout and asks whether to save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.Undo;

namespace SylaRio
{
    /// <summary>
    /// Implements ISearchReplace so the search window opened by buttonSearch can call SearchNext,
    /// Replace and ReplaceAll on this dialog. Several methods detach
    /// dataGridViewTable_SelectionChanged while they change the selection in bulk, then call
    /// UpdateInsertDeleteRowsButton once, so the button state is computed a single time rather than
    /// once per row.
    /// </summary>
    public class StringTableEntryForContainerDialog : Form, ISearchReplace
    {
        // クリップボードにコピーする際のフィールド区切り文字
        const string CLIPBORD_DELIMITER = "\t";

        /// <summary>
        /// Holds the context menu and the tooltip created in InitializeComponent, so that Dispose
        /// releases them together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DataGridViewEx dataGridViewTable;
        private Button buttonClose;
        private Button buttonInsertRows;
        private Button buttonDeleteRows;
        private Button buttonExport;
        private Button buttonImport;
        private ContextMenuStrip contextMenuStripTable;
        private ToolStripMenuItem toolStripMenuItemUndo;
        private ToolStripMenuItem toolStripMenuItemRedo;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItemCut;
        private ToolStripMenuItem toolStripMenuItemCopy;
        private ToolStripMenuItem toolStripMenuItemPaste;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem toolStripMenuItemInsertRows;
        private ToolStripMenuItem toolStripMenuItemDeleteRows;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumnNo;
        private DataGridViewTextBoxColumn dataGridViewTextExColumnValue;
        private Button buttonHelp;
        private ToolTip toolTip;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItemWordWrap;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private Button buttonSearch;
        /// <summary>
        /// The project entry whose table is edited. CurrentTable fetches the StringTable from it on
        /// each access. The load, close, save and import code read its ReadOnly,
        /// IsBelongingToOtherApp, IsSaved, ProjectFinder and ImportSettings members.
        /// </summary>
        private ProjectTable mProjectTable;

        /// <summary>
        /// 文字列テーブル編集中に入力欄で使われている IME の状態
        /// </summary>
        private ImeMode mImeMode;

        /// <summary>
        /// Re-entrancy flag for AutoResizeRowHeight(row). It is true while a resize is running, so
        /// nested calls neither detach nor reattach the RowHeightChanged handler, and only the
        /// outermost call restores it.
        /// </summary>
        private bool mAutoResizingRowHeight;
        
        /// <summary>
        /// The open search window, or null. buttonSearch_Click creates at most one at a time, and
        /// SearchWindow_FormClosed resets this field to null so that the next click opens a new
        /// window.
        /// </summary>
        private SearchWindow mSearchWindow;

        /// <summary>
        /// Disposes the component container, which holds the context menu and the tooltip, before
        /// the base form disposes its controls. When disposing is false, only the base call runs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup. Layout and texts come from the form's resources, and each button,
        /// menu item, grid event and form event is wired to a handler below. The grid does not let
        /// the user add or delete rows, and its built-in clipboard copy is disabled, so copying
        /// goes through Copy. KeyPreview lets StringTableEntryDialog_KeyDown see shortcut keys
        /// before the grid does. Only the No and Value columns are added to the grid here; the
        /// constructor adds the remaining data columns.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StringTableEntryForContainerDialog));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonInsertRows = new System.Windows.Forms.Button();
            this.buttonDeleteRows = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.contextMenuStripTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemInsertRows = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDeleteRows = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemWordWrap = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.buttonSearch = new System.Windows.Forms.Button();
            this.dataGridViewTable = new SylaRio.DataGridViewEx();
            this.dataGridViewTextBoxColumnNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextExColumnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStripTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTable)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonInsertRows
            // 
            resources.ApplyResources(this.buttonInsertRows, "buttonInsertRows");
            this.buttonInsertRows.Name = "buttonInsertRows";
            this.buttonInsertRows.UseVisualStyleBackColor = true;
            this.buttonInsertRows.Click += new System.EventHandler(this.buttonInsertRows_Click);
            // 
            // buttonDeleteRows
            // 
            resources.ApplyResources(this.buttonDeleteRows, "buttonDeleteRows");
            this.buttonDeleteRows.Name = "buttonDeleteRows";
            this.buttonDeleteRows.UseVisualStyleBackColor = true;
            this.buttonDeleteRows.Click += new System.EventHandler(this.buttonDeleteRows_Click);
            // 
            // buttonExport
            // 
            resources.ApplyResources(this.buttonExport, "buttonExport");
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonImport
            // 
            resources.ApplyResources(this.buttonImport, "buttonImport");
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // contextMenuStripTable
            // 
            this.contextMenuStripTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemUndo,
            this.toolStripMenuItemRedo,
            this.toolStripSeparator1,
            this.toolStripMenuItemCut,
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemPaste,
            this.toolStripSeparator2,
            this.toolStripMenuItemInsertRows,
            this.toolStripMenuItemDeleteRows,
            this.toolStripSeparator3,
            this.toolStripMenuItemWordWrap});
            this.contextMenuStripTable.Name = "contextMenuStripTable";
            resources.ApplyResources(this.contextMenuStripTable, "contextMenuStripTable");
            this.contextMenuStripTable.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripTable_Opening);
            // 
            // toolStripMenuItemUndo
            // 
            this.toolStripMenuItemUndo.Image = global::SylaRio.Properties.Resources.MenuUndo;
            resources.ApplyResources(this.toolStripMenuItemUndo, "toolStripMenuItemUndo");
            this.toolStripMenuItemUndo.Name = "toolStripMenuItemUndo";
            this.toolStripMenuItemUndo.Click += new System.EventHandler(this.toolStripMenuItemUndo_Click);
            // 
            // toolStripMenuItemRedo
            // 
            this.toolStripMenuItemRedo.Image = global::SylaRio.Properties.Resources.MenuRedo;
            resources.ApplyResources(this.toolStripMenuItemRedo, "toolStripMenuItemRedo");
            this.toolStripMenuItemRedo.Name = "toolStripMenuItemRedo";
            this.toolStripMenuItemRedo.Click += new System.EventHandler(this.toolStripMenuItemRedo_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuItemCut
            // 
            this.toolStripMenuItemCut.Image = global::SylaRio.Properties.Resources.MenuCut;
            resources.ApplyResources(this.toolStripMenuItemCut, "toolStripMenuItemCut");
            this.toolStripMenuItemCut.Name = "toolStripMenuItemCut";
            this.toolStripMenuItemCut.Click += new System.EventHandler(this.toolStripMenuItemCut_Click);
            // 
            // toolStripMenuItemCopy
            // 
            this.toolStripMenuItemCopy.Image = global::SylaRio.Properties.Resources.MenuCopy;
            resources.ApplyResources(this.toolStripMenuItemCopy, "toolStripMenuItemCopy");
            this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
            this.toolStripMenuItemCopy.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
            // 
            // toolStripMenuItemPaste
            // 
            this.toolStripMenuItemPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemPaste, "toolStripMenuItemPaste");
            this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
            this.toolStripMenuItemPaste.Click += new System.EventHandler(this.toolStripMenuItemPaste_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripMenuItemInsertRows
            // 
            this.toolStripMenuItemInsertRows.Name = "toolStripMenuItemInsertRows";
            resources.ApplyResources(this.toolStripMenuItemInsertRows, "toolStripMenuItemInsertRows");
            this.toolStripMenuItemInsertRows.Click += new System.EventHandler(this.toolStripMenuItemInsertRows_Click);
            // 
            // toolStripMenuItemDeleteRows
            // 
            this.toolStripMenuItemDeleteRows.Name = "toolStripMenuItemDeleteRows";
            resources.ApplyResources(this.toolStripMenuItemDeleteRows, "toolStripMenuItemDeleteRows");
            this.toolStripMenuItemDeleteRows.Click += new System.EventHandler(this.toolStripMenuItemDeleteRows_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripMenuItemWordWrap
            // 
            this.toolStripMenuItemWordWrap.Name = "toolStripMenuItemWordWrap";
            resources.ApplyResources(this.toolStripMenuItemWordWrap, "toolStripMenuItemWordWrap");
            this.toolStripMenuItemWordWrap.Click += new System.EventHandler(this.toolStripMenuItemWordWrap_Click);
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.buttonHelp.FlatAppearance.BorderSize = 0;
            this.buttonHelp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Highlight;
            this.buttonHelp.Image = global::SylaRio.Properties.Resources.MenuShowHelp;
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.TabStop = false;
            this.toolTip.SetToolTip(this.buttonHelp, resources.GetString("buttonHelp.ToolTip"));
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // toolTip
            // 
            this.toolTip.ShowAlways = true;
            // 
            // buttonSearch
            // 
            resources.ApplyResources(this.buttonSearch, "buttonSearch");
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // dataGridViewTable
            // 
            this.dataGridViewTable.AllowUserToAddRows = false;
            this.dataGridViewTable.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dataGridViewTable, "dataGridViewTable");
            this.dataGridViewTable.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridViewTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumnNo,
            this.dataGridViewTextExColumnValue});
            this.dataGridViewTable.ContextMenuStrip = this.contextMenuStripTable;
            this.dataGridViewTable.Name = "dataGridViewTable";
            this.dataGridViewTable.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTable_CellEndEdit);
            this.dataGridViewTable.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTable_CellEnter);
            this.dataGridViewTable.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTable_CellLeave);
            this.dataGridViewTable.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTable_CellValidated);
            this.dataGridViewTable.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewTable_CellValidating);
            this.dataGridViewTable.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewTable_ColumnHeaderMouseClick);
            this.dataGridViewTable.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewTable_ColumnWidthChanged);
            this.dataGridViewTable.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewTable_EditingControlShowing);
            this.dataGridViewTable.RowHeightChanged += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridViewTable_RowHeightChanged);
            this.dataGridViewTable.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dataGridViewTable_RowStateChanged);
            this.dataGridViewTable.SelectionChanged += new System.EventHandler(this.dataGridViewTable_SelectionChanged);
            // 
            // dataGridViewTextBoxColumnNo
            // 
            this.dataGridViewTextBoxColumnNo.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumnNo, "dataGridViewTextBoxColumnNo");
            this.dataGridViewTextBoxColumnNo.Name = "dataGridViewTextBoxColumnNo";
            this.dataGridViewTextBoxColumnNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewTextExColumnValue
            // 
            resources.ApplyResources(this.dataGridViewTextExColumnValue, "dataGridViewTextExColumnValue");
            this.dataGridViewTextExColumnValue.Name = "dataGridViewTextExColumnValue";
            this.dataGridViewTextExColumnValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextExColumnValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.buttonDeleteRows);
            this.Controls.Add(this.buttonInsertRows);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.dataGridViewTable);
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "StringTableEntryForContainerDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.StringTableEntryDialog_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StringTableEntryDialog_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StringTableEntryDialog_FormClosed);
            this.Load += new System.EventHandler(this.StringTableEntryDialog_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.StringTableEntryDialog_HelpRequested);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StringTableEntryDialog_KeyDown);
            this.Move += new System.EventHandler(this.StringTableEntryDialog_Move);
            this.Resize += new System.EventHandler(this.StringTableEntryDialog_Resize);
            this.contextMenuStripTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Builds the grid's columns from the input device table info. The designer supplies column
        /// 0 and the first data column, and one copy of the current last column is added for each
        /// further table column. If the project table has no InputDeviceInfo, the grid keeps only
        /// the two designer columns with their designer headers.
        /// </summary>
        public StringTableEntryForContainerDialog(DalleTro.Projects.ProjectTable projectTable)
        {
            InitializeComponent();

            // Runs while the form is not yet visible, so the Resize and Move handlers do not write
            // the restored size and location back into the settings.
            InitializeWindowPosition();

            // テーブルオブジェクトの参照を保持する
            mProjectTable = projectTable;

            // The Value column starts with the IME off. dataGridViewTable_CellLeave later
            // remembers whatever mode the user switched to.
            mImeMode = ImeMode.Off;

            // テーブルが格納されているプロジェクトを取得
            Project project = projectTable.ProjectFinder.Project;

            // 設定情報を取得
            SettingContainMaster settingContainMaster = project.SettingContainMaster;

            // ペーストの順序
            PasteMethods pasteMethod = settingContainMaster.PasteMethod;
            
            // 入力装置情報を取得
            InputDeviceInfo inputDeviceInfo = projectTable.InputDeviceInfo;
            if (inputDeviceInfo != null)
            {
                // テーブルの情報を取得
                InputDeviceTableInfo table = inputDeviceInfo.TableInfo;

                // 表示する列情報
                int[] nColumns = table.GetTableNoOfColumn(projectTable.No);
                // For every paste method except IndexPhonogramRomajiSymbol, the last table column
                // is dropped. Example: table numbers {a, b, c, d} become {a, b, c}, and the grid
                // then shows No plus three data columns.
                if(pasteMethod != PasteMethods.IndexPhonogramRomajiSymbol)
                {
                    // 最後の列を除外
                    int[] dest = new int[nColumns.Length - 1];
                    for (int i = 0; i < dest.Length; i++)
                    {
                        int src = nColumns[i];
                        dest[i] = src;
                    }
                    nColumns = new int[dest.Length];
                    nColumns = dest;
                }
                DataGridViewColumnCollection columns = dataGridViewTable.Columns;
                // Starts at 1 because the designer already supplies one data column. Each added
                // column copies width and sort mode from the current last column and gets a cloned
                // cell style, so a later style change such as word wrap affects only that column.
                for (int n = 1; n < nColumns.Length; n++)
                {
                    DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                    DataGridViewColumn template = columns[columns.Count - 1];
                    column.Width = template.Width;
                    column.SortMode = template.SortMode;
                    column.DefaultCellStyle = template.DefaultCellStyle.Clone();
                    columns.Add(column);
                }
                // 列ヘッダーの文言を設定
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(StringTableRecord));
                // Column 0's header is the display name that PropertyInputCheck derives from the
                // RegistrationNo property of StringTableRecord.
                PropertyDescriptor prop = properties.Find("RegistrationNo", false);
                columns[0].HeaderText = PropertyInputCheck.GetParameterName(prop);
                // Data column n + 1 is headed by the name of table column nColumns[n]. When that
                // name is null or empty, the display name of StringTableRecord.Data is used
                // instead.
                for (int n = 0; n < nColumns.Length; n++)
                {
                    string strName = table.GetColumnName(nColumns[n]);
                    if (String.IsNullOrEmpty(strName))
                    {
                        prop = properties.Find("Data", false);
                        columns[n + 1].HeaderText = PropertyInputCheck.GetParameterName(prop);
                    }
                    else
                    {
                        columns[n + 1].HeaderText = strName;
                    }
                }
                // With one data column, that column fills the remaining width. With several, each
                // gets an equal share of the grid width left after the border, the row header, the
                // No column and a vertical scroll bar.
                if(nColumns.Length == 1)
                {
                    dataGridViewTable.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                else
                {
                    int widthGridView = dataGridViewTable.Width;
                    int widthBorder = SystemInformation.Border3DSize.Width;
                    int widthRowHeader = dataGridViewTable.RowHeadersWidth;
                    int widthNo = dataGridViewTable.Columns[0].Width;
                    int widthVerticalScrollBar = SystemInformation.VerticalScrollBarWidth;
                    // Example: a grid 600 wide with border 2, row header 41, No column 60 and
                    // scroll bar 17 gives (600 - 2 - 41 - 60 - 17) / 3 = 160 for three data
                    // columns. Integer division drops any remainder.
                    int widthColumn = (widthGridView - widthBorder - widthRowHeader - widthNo - widthVerticalScrollBar) / nColumns.Length;
                    for (int n = 0; n < nColumns.Length; n++)
                    {
                        dataGridViewTable.Columns[n + 1].Width = widthColumn;
                    }
                }
                dataGridViewTable.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders);
            }
        }

        /// <summary>
        /// テーブルオブジェクトを取得する
        /// </summary>
        public StringTable CurrentTable
        {
            // Returns null when the fetched table is not a StringTable. Most members use the
            // result directly; export, both imports and the row-height code return or skip when it
            // is null.
            get
            {
                Table table = mProjectTable.GetTable();
                StringTable stringTable = table as StringTable;
                return stringTable;
            }
        }

        /// <summary>
        /// 現在のセル選択状態から、選択されている列を取得する。
        /// </summary>
        private IList<DataGridViewColumn> SelectedColumns
        {
            // Collects the distinct column indexes of all selected cells, with the dictionary
            // dropping repeats, and returns those columns sorted by Index ascending. Example:
            // cells in columns 2, 0 and 2 give [column 0, column 2]. The result is a new list, so
            // callers can remove items without affecting the grid.
            get
            {
                Dictionary<int, int> dictionary = new Dictionary<int, int>();
                foreach (DataGridViewCell cell in this.dataGridViewTable.SelectedCells)
                {
                    dictionary[cell.ColumnIndex] = cell.ColumnIndex;
                }
                List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
                foreach (int columnIndex in dictionary.Keys)
                {
                    columns.Add(this.dataGridViewTable.Columns[columnIndex]);
                }
                columns.Sort(
                    delegate(DataGridViewColumn x, DataGridViewColumn y)
                    {
                        return x.Index - y.Index;
                    }
                );
                return columns;
            }
        }

        /// <summary>
        /// [Undo]の処理が可能かどうかを示す値を取得する。
        /// </summary>
        private bool IsEnabledUndo
        {
            // Delegates to the table's undo history. Both the Ctrl+Z path and the context menu
            // check this before calling Undo.
            get
            {
                return this.CurrentTable.IsEnabledUndo;
            }
        }

        /// <summary>
        /// [Redo]の処理が可能かどうかを示す値を取得する。
        /// </summary>
        private bool IsEnabledRedo
        {
            // Delegates to the table's redo history and is checked by both the Ctrl+Y path and the
            // context menu.
            get
            {
                return this.CurrentTable.IsEnabledRedo;
            }
        }

        /// <summary>
        /// [Cut]の処理が可能かどうかを示す値を取得する。
        /// </summary>
        private bool IsEnabledCut
        {
            // Requires at least one fully selected row. Selecting single cells does not enable Cut
            // or Copy, because both methods work on SelectedRows.
            get
            {
                // [Copy]と同じ条件
                return (this.dataGridViewTable.SelectedRows.Count > 0);
            }
        }

        /// <summary>
        /// [Copy]の処理が可能かどうかを示す値を取得する。
        /// </summary>
        private bool IsEnabledCopy
        {
            // Copy shares Cut's rule because both serialize the same SelectedRows.
            get
            {
                return IsEnabledCut;
            }
        }

        /// <summary>
        /// [Paste]の処理が可能かどうかを示す値を取得する。
        /// </summary>
        private bool IsEnabledPaste
        {
            // Enabled only when all of these hold: no cell is being edited, the clipboard holds
            // text, the selected cells cover consecutive rows, no more lines are pasted than rows
            // remain from the first selected row, and each line splits by tab into exactly as many
            // fields as the grid has columns.
            get
            {
                bool isEnabled;
                DataGridViewTextBoxEditingControl textBox = this.dataGridViewTable.EditingControl as DataGridViewTextBoxEditingControl;
                if (textBox == null && Clipboard.ContainsText())
                {
                    string text = Clipboard.GetText();
                    // Lines are split on CRLF, the line ending Copy writes. A trailing CRLF leaves
                    // an empty last element, which the next step drops. Example: "1 TAB a CRLF 2
                    // TAB b CRLF" splits into three elements and gives recordCount 2.
                    string[] recordStrings = text.Split(new string[]{"\r\n"}, StringSplitOptions.None);
                    int recordCount = recordStrings.Length;
                    // 最後の空行を除外
                    if (recordCount > 0 && String.IsNullOrEmpty(recordStrings[recordCount - 1]))
                    {
                        recordCount--;
                    }
                    List<DataGridViewCell> cells = new List<DataGridViewCell>();
                    foreach (DataGridViewCell cell in this.dataGridViewTable.SelectedCells)
                    {
                        cells.Add(cell);
                    }
                    // Sorting by row index lets the loop compare neighbours to detect skipped
                    // rows. Several cells in the same row are allowed because equal indexes do not
                    // count as a gap. Example: rows 3, 3, 4 pass; rows 3, 5 fail.
                    cells.Sort(
                        delegate(DataGridViewCell x, DataGridViewCell y)
                        {
                            return x.RowIndex - y.RowIndex;
                        }
                    );
                    isEnabled = true;
                    int prevRowIndex = -1;
                    foreach (DataGridViewCell cell in cells)
                    {
                        if (prevRowIndex < 0)
                        {
                            prevRowIndex = cell.RowIndex;
                        }
                        else
                        {
                            // 行が飛んでいてはいけない
                            if (cell.RowIndex > prevRowIndex + 1)
                            {
                                isEnabled = false;
                                break;
                            }
                            prevRowIndex = cell.RowIndex;
                        }
                    }
                    // An empty selection disables paste even though the gap loop left isEnabled
                    // true.
                    if (cells.Count <= 0)
                    {
                        isEnabled = false;
                    }
                    if (isEnabled)
                    {
                        // Rows.Count minus the first selected row index is the number of rows
                        // available for the pasted lines. Example: with 100 rows and the first
                        // selected row at index 98, 2 rows remain, so at most 2 lines fit.
                        if ((this.dataGridViewTable.Rows.Count - cells[0].RowIndex) >= recordCount)
                        {
                            // Reset to false so that a clipboard with zero lines left after the
                            // trim stays disabled. Each line must then have one field per grid
                            // column. Example: with 4 grid columns, a line "x TAB y" has 2 fields
                            // and disables paste.
                            isEnabled = false;
                            string[] recordDelimiter = new string[] { CLIPBORD_DELIMITER };
                            for (int n = 0; n < recordCount; n++)
                            {
                                string record = recordStrings[n];
                                string[] values = record.Split(recordDelimiter, StringSplitOptions.None);
                                if (values.Length == this.dataGridViewTable.Columns.Count)
                                {
                                    isEnabled = true;
                                }
                                else
                                {
                                    isEnabled = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            isEnabled = false;
                        }
                    }
                }
                else
                {
                    isEnabled = false;
                }
                return isEnabled;
            }
        }

        /// <summary>
        /// [項目挿入]の処理が可能かどうかを示す値を取得する。
        /// </summary>
        private bool IsEnabledInsertRows
        {
            get
            {
                bool isEnabled;
                List<DataGridViewCell> cells = dataGridViewTable.GetSortCollection(dataGridViewTable.SelectedCells, true);
                int selectedCellCount = cells.Count;
                StringTable table = this.CurrentTable;
                int tableRecordCountMax = table.RecordCountMax;
                // Disabled when no cell is selected, or when the last cell returned by
                // GetSortCollection lies in the last record row (row index RecordCountMax - 1) or
                // beyond.
                if (selectedCellCount <= 0)
                {
                    isEnabled = false;
                }
                else if (cells[selectedCellCount - 1].RowIndex >= tableRecordCountMax - 1)
                {
                    isEnabled = false;
                }
                else
                {
                    isEnabled = true;
                    for (int n = 0; n < selectedCellCount; n++)
                    {
                        // Checks one record per selected cell, counting down from RecordCountMax;
                        // any non-empty record disables the command. Example: with RecordCountMax
                        // 100 and two selected cells, records 100 and 99 must be missing or empty.
                        StringTableRecord testRecord = table.GetRecord(tableRecordCountMax - n);
                        if (testRecord != null && !testRecord.IsEmpty)
                        {
                            isEnabled = false;
                            break;
                        }
                    }
                }
                return isEnabled;
            }
        }

        /// <summary>
        /// [項目削除]の処理が可能かどうかを示す値を取得する。
        /// </summary>
        private bool IsEnabledDeleteRows
        {
            // Enabled whenever at least one cell is selected, in any row.
            get
            {
                List<DataGridViewCell> cells = dataGridViewTable.GetSortCollection(dataGridViewTable.SelectedCells, true);
                bool isEnabled = (cells.Count > 0);
                return isEnabled;
            }
        }

        /// <summary>
        /// [文字列]テーブルダイアログがロードされたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void StringTableEntryDialog_Load(object sender, EventArgs e)
        {
            // Any exception during loading is shown in a message box, and the dialog still opens.
            try
            {
                // タイトルを設定
                string projectTableName = mProjectTable.ToString();
                if (!String.IsNullOrEmpty(projectTableName))
                {
                    // Prefixes the designer title with the table's text, so the title reads
                    // "<table text> - <original title>". An empty table text leaves the title
                    // unchanged.
                    this.Text = projectTableName + " - " + this.Text;
                }

                // 使用するビットマップを透過設定
                Bitmap bitmap = this.buttonHelp.Image as Bitmap;
                if (bitmap != null)
                {
                    // Magenta pixels of the help button image become transparent.
                    bitmap.MakeTransparent(System.Drawing.Color.Magenta);
                }

                // テーブル一覧を表示
                this.dataGridViewTable.TopLeftHeaderCell.Value = "No.";
                // Fills the grid from the table and clears row selection. The current cell is then
                // selected explicitly, so the grid opens with a visible selection.
                this.RefreshGrid(true);
                DataGridViewCell currentCell = this.dataGridViewTable.CurrentCell;
                if (currentCell != null)
                {
                    currentCell.Selected = true;
                }

                // 使用しているアプリケーションの編集対象ではない場合は、警告を表示
                if (mProjectTable.IsBelongingToOtherApp)
                {
                    // The other-application warning takes precedence, so a read-only table owned
                    // by another application gets only this message.
                    PathUtils pathUtils = PathUtils.GetInstanceForProject(mProjectTable.ProjectFinder.Project);
                    string appTitle = Properties.Settings.GetApplicationTitle(pathUtils.ToolType, pathUtils.Edition, Properties.Settings.Default.InstalledForJapan);
                    string message = String.Format(CultureInfo.InvariantCulture, Language.MessageString.ProjectBelongingToOtherAppWarning, appTitle);
                    MessageBox.Show(
                        message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation
                    );
                }
                // 読み取り専用ファイルの場合は、警告を表示
                else if (mProjectTable.ReadOnly)
                {
                    MessageBox.Show(
                        Language.MessageString.FileReadOnlyWarning,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation
                    );
                }
            }
            catch (Exception exception)
            {
                // Like every event handler in this dialog, this one reports an exception in a
                // message box instead of letting it reach the message loop.
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [文字列テーブルダイアログ]でキーが押されたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void StringTableEntryDialog_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Ctrl shortcuts are acted on only when no editing control is open. While a cell
                // is being edited, the form does not handle these keys, so they reach the text
                // box.
                if (e.Control)
                {
                    switch (e.KeyCode)
                    {
                        // Undo処理
                        case Keys.Z:
                            if (this.dataGridViewTable.EditingControl == null && this.IsEnabledUndo)
                            {
                                Undo();
                            }
                            break;
                        // Redo処理
                        case Keys.Y:
                            if (this.dataGridViewTable.EditingControl == null && this.IsEnabledRedo)
                            {
                                Redo();
                            }
                            break;
                        // Cut処理
                        case Keys.X:
                            if (this.dataGridViewTable.EditingControl == null && this.IsEnabledCut)
                            {
                                Cut();
                            }
                            break;
                        // Copy処理
                        case Keys.C:
                            if (this.dataGridViewTable.EditingControl == null && this.IsEnabledCopy)
                            {
                                Copy();
                            }
                            break;
                        // Paste処理
                        case Keys.V:
                            if (this.dataGridViewTable.EditingControl == null && this.IsEnabledPaste)
                            {
                                Paste();
                            }
                            break;
                    }
                }
                // This switch runs whatever modifier keys are held, so Ctrl+Delete also clears
                // rows when no cell is being edited.
                switch (e.KeyCode)
                {
                    // セル内容の消去
                    case Keys.Delete:
                        if (this.dataGridViewTable.EditingControl == null)
                        {
                            // Clears only fully selected rows; rows with just some cells selected
                            // are not in SelectedRows and are left alone.
                            ClearRows();
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [文字列テーブルダイアログ]がサイズ変更されたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void StringTableEntryDialog_Resize(object sender, EventArgs e)
        {
            try
            {
                // Skips changes made before the form is shown, such as those from
                // InitializeWindowPosition. The size is stored only in the Normal state, so a
                // maximized window does not overwrite the restorable size.
                if (this.Visible)
                {
                    FormWindowState state = this.WindowState;
                    Properties.Settings.Default.StringTableWindowState = state;
                    if (state == FormWindowState.Normal)
                    {
                        Properties.Settings.Default.StringTableWindowSize = this.Size;
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [文字列テーブルダイアログ]が移動している時の処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void StringTableEntryDialog_Move(object sender, EventArgs e)
        {
            try
            {
                // Same rule as the Resize handler: the location is stored only while the form is
                // visible and in the Normal state.
                if (this.Visible && this.WindowState == FormWindowState.Normal)
                {
                    Properties.Settings.Default.StringTableWindowLocation = this.Location;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [文字列テーブルダイアログ]が閉じられる直前の処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void StringTableEntryDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // 他のダイアログでキャンセルされている場合は何もしない
                if (e.Cancel)
                {
                    return;
                }

                // 編集状態の場合は編集を終了する
                if (this.dataGridViewTable.EditingControl != null)
                {
                    // If validation fails, the form stays open so the invalid cell can be
                    // corrected; nothing is saved and the column layout is not stored.
                    bool valid = this.dataGridViewTable.EndEditWithValidating();
                    if(!valid)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // 表示状態を保存
                SaveDisplayStatus();

                // 保存するかどうかの確認
                if(this.mProjectTable == null)
                {
                    // Without a project table there is nothing to save. DialogResult No tells the
                    // caller that nothing was written; Yes is set only after Save succeeds.
                    this.DialogResult = DialogResult.No;
                }
                // 変更されていない場合
                else if(!this.CurrentTable.IsChanged)
                {
                    this.DialogResult = DialogResult.No;
                }
                // 読み取り専用の場合
                // 他のアプリケーションが所有しているファイルの場合
                else if (mProjectTable.ReadOnly || mProjectTable.IsBelongingToOtherApp)
                {
                    // Changes to a read-only table, or to one owned by another application, are
                    // not written from here. OK discards them; Cancel, which is the default
                    // button, keeps the dialog open.
                    string message;
                    // Ownership by another application is checked first, so a table that is both
                    // read-only and owned elsewhere gets the ownership message.
                    if(mProjectTable.IsBelongingToOtherApp)
                    {
                        PathUtils pathUtils = PathUtils.GetInstanceForProject(mProjectTable.ProjectFinder.Project);
                        string appTitle = Properties.Settings.GetApplicationTitle(pathUtils.ToolType, pathUtils.Edition, Properties.Settings.Default.InstalledForJapan);
                        message = String.Format(CultureInfo.InvariantCulture, Language.MessageString.ProjectBelongingToOtherAppResult, appTitle);
                    }
                    else
                    {
                        message = Language.MessageString.FileReadOnlyResult;
                    }
                    DialogResult ret = MessageBox.Show(
                        message,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Exclamation,
                        MessageBoxDefaultButton.Button2
                    );
                    if(ret == DialogResult.OK)
                    {
                        // 変更を保存しない
                        this.DialogResult = DialogResult.No;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    // 保存する場合は[テーブルファイル]の編集内容をファイルに保存する
                    switch (e.CloseReason)
                    {
                        // Windowsが終了する直前の場合
                        case CloseReason.WindowsShutDown:
                            // On a Windows shutdown, Yes cancels this close so the dialog stays
                            // open, and No closes the dialog without saving.
                            string dialogMessage = Language.MessageString.SaveChangeToTable + "\n\n" + Language.MessageString.MessageWindowsShutDown;
                            DialogResult shutDownDialogResult = MessageBox.Show(
                                dialogMessage,
                                Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question
                            );
                            if(shutDownDialogResult == DialogResult.Yes)
                            {
                                e.Cancel = true;
                            }
                            else
                            {
                                this.DialogResult = DialogResult.No;
                            }
                            break;
                        // すでに他のフォームからの操作でこのフォームを閉じる場合は確認しない
                        case CloseReason.FormOwnerClosing:
                            this.DialogResult = DialogResult.No;
                            break;
                        // それ以外の場合は確認する
                        default:
                            // Yes saves through Save, and the dialog closes only if saving
                            // succeeds. No closes without saving. Cancel, or any other result,
                            // keeps the dialog open.
                            DialogResult saveDialogResult = MessageBox.Show(
                                Language.MessageString.SaveChangeToTable,
                                Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.YesNoCancel,
                                MessageBoxIcon.Question
                            );
                            switch (saveDialogResult)
                            {
                                case DialogResult.Yes:
                                    bool saved = this.Save();
                                    if (saved)
                                    {
                                        this.DialogResult = DialogResult.Yes;
                                    }
                                    else
                                    {
                                        e.Cancel = true;
                                    }
                                    break;
                                case DialogResult.No:
                                    this.DialogResult = DialogResult.No;
                                    // TableReference is cleared here only when
                                    // mProjectTable.IsSaved is false. When it is true, FormClosed
                                    // clears it after the form has closed.
                                    if (!this.mProjectTable.IsSaved)
                                    {
                                        this.mProjectTable.TableReference = null;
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
            catch (UnauthorizedAccessException exception)
            {
                // Access errors keep the dialog open so the user can retry or discard. Any other
                // exception is shown below and also keeps the dialog open.
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// [文字列テーブルダイアログ]が閉じられた後の処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void StringTableEntryDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Runs after each close that was not canceled, and clears TableReference for a
                // project table whose IsSaved is true.
                if (this.mProjectTable != null && this.mProjectTable.IsSaved)
                {
                    // テーブルへの参照を切る
                    this.mProjectTable.TableReference = null;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [文字列テーブルダイアログ]ヘルプボタンがクリックされたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void StringTableEntryDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // ヘルプメッセージは個別のHTMLファイルを表示するので、タイトルバーヘルプは非表示とする
                e.Cancel = true;

                // ヘルプを表示
                ShowHelp();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [文字列テーブルダイアログ]ヘルプが要求された時の処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="hlpevent">イベント引数</param>
        private void StringTableEntryDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the request as handled stops it from passing to parent controls, so F1
                // shows only this dialog's help page.
                hlpevent.Handled = true;

                // ヘルプを表示
                ShowHelp();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// [テーブル入力内容]ヘルプボタンがクリックされたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                ShowHelp();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [テーブル入力内容]のセル編集開始位置が変更されたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void dataGridViewTable_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Only the designer's Value column, grid column 1, gets the remembered IME mode.
                // The No column and each added data column force the IME off, matching the
                // digit-only key filters that setTextBoxEditingControl attaches to them.
                if(this.dataGridViewTable.Columns[e.ColumnIndex] == dataGridViewTextExColumnValue)
                {
                    this.dataGridViewTable.ImeMode = this.mImeMode;
                }
                else
                {
                    this.dataGridViewTable.ImeMode = ImeMode.Off;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [テーブル入力内容]のセル編集開始位置が終了したときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void dataGridViewTable_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (this.dataGridViewTable.Columns[e.ColumnIndex] == dataGridViewTextExColumnValue)
                {
                    // Reads the mode from the editing control while the cell is still being
                    // edited, and from the grid otherwise, so the next CellEnter on the Value
                    // column restores the mode the user last used.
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
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [テーブル入力内容]でセル選択状態が変更されたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void dataGridViewTable_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps the Insert and Delete buttons in step with the selection. Code that
                // changes the selection in bulk detaches this handler and calls
                // UpdateInsertDeleteRowsButton once afterwards.
                UpdateInsertDeleteRowsButton();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [テーブル入力内容]で編集コントロール表示時の処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void dataGridViewTable_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                // The grid reuses one editing text box for many cells, so the length limit and key
                // filter are reapplied each time the box is shown.
                DataGridViewTextBoxEditingControl textBoxEditingControl = e.Control as DataGridViewTextBoxEditingControl;
                if (textBoxEditingControl != null)
                {
                    this.setTextBoxEditingControl(textBoxEditingControl);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [テーブル入力内容]で編集セル設定時の処理を行う。
        /// </summary>
        /// <param name="textBoxEditingControl">設定するテキストボックスコントロール</param>
        private void setTextBoxEditingControl(DataGridViewTextBoxEditingControl textBoxEditingControl)
        {
            // セルにイベントハンドラを設定する前に、既にセットされているイベントハンドラを削除する
            textBoxEditingControl.KeyPress -= new KeyPressEventHandler(this.dataGridViewTextBox_KeyPress);
            // Both filters are removed first; with a reused text box, adding without removing
            // would stack handlers left over from earlier cells. Removing a handler that is not
            // attached has no effect.
            textBoxEditingControl.KeyPress -= new KeyPressEventHandler(this.dataGridViewTextBoxForStopPosition_KeyPress);

            // 列[1]の場合は、ここでは何もしない。
            if (this.dataGridViewTable.CurrentCell.OwningColumn.Name != this.dataGridViewTable.Columns[1].Name)
            {
                // テーブルの種別によって入力文字数の制限が異なるため、入力欄のフォーカスを受取ったタイミングで設定する。
                InputDeviceInfo inputDeviceInfo = mProjectTable.InputDeviceInfo;
                // Column 1 is matched by Name and skipped, so it gets neither a length limit nor a
                // key filter. For the other columns, a missing InputDeviceInfo means any length is
                // accepted.
                if (inputDeviceInfo == null)
                {
                    textBoxEditingControl.MaxLength = int.MaxValue;
                }
                else
                {
                    // Column 0 is limited to the table's registration-number digit count. Columns
                    // 2, 3 and 4 take their limits from GetLengthMax with fixed arguments.
                    if (this.dataGridViewTable.CurrentCell.ColumnIndex == 0)
                    {
                        // 登録No.に定義可能な最大桁数にあわせる。
                        textBoxEditingControl.MaxLength = this.CurrentTable.RecordNoDigit;
                    }
                    else if (this.dataGridViewTable.CurrentCell.ColumnIndex == 2)
                    {
                        textBoxEditingControl.MaxLength = inputDeviceInfo.TableInfo.GetLengthMax(95);
                    }
                    else if (this.dataGridViewTable.CurrentCell.ColumnIndex == 3)
                    {
                        textBoxEditingControl.MaxLength = inputDeviceInfo.TableInfo.GetLengthMax(96);
                    }
                    else if (this.dataGridViewTable.CurrentCell.ColumnIndex == 4)
                    {
                        // 停止位置フィールドの最大桁数
                        textBoxEditingControl.MaxLength = inputDeviceInfo.TableInfo.GetLengthMax(97);
                    }
                }
                // Column 4 gets the filter that also accepts minus and period. Every other
                // filtered column accepts digits only.
                if (this.dataGridViewTable.CurrentCell.ColumnIndex == 4)   // 停止位置列に対応
                {
                    textBoxEditingControl.KeyPress += new KeyPressEventHandler(this.dataGridViewTextBoxForStopPosition_KeyPress);
                }
                else
                {
                    textBoxEditingControl.KeyPress += new KeyPressEventHandler(this.dataGridViewTextBox_KeyPress);
                }
            }
        }
        
        /// <summary>
        /// [テーブル入力内容]で[停止位置]以外のセルでキー入力時の処理を行う
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void dataGridViewTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // KeyPress sees characters, not keys, so Ctrl shortcuts arrive as control
                // characters and are let through. Setting Handled drops every other non-digit,
                // including letters and spaces. Text pasted with Ctrl+V is not filtered here, so
                // the table checks in CellValidating still decide whether it is valid.
                char key = e.KeyChar;
                // キーが数字以外の場合は入力を取り消し
                switch (key)
                {
                    case (char)0x03: // Ctrl + C は有効
                        break;
                    case (char)0x08: // BackSpace は有効
                        break;
                    case (char)0x16: // Ctrl + V は有効
                        break;
                    case (char)0x18: // Ctrl + X は有効
                        break;
                    case (char)0x1A: // Ctrl + Z は有効
                        break;
                    case (char)0x30: // [0]
                    case (char)0x31: // [1]
                    case (char)0x32: // [2]
                    case (char)0x33: // [3]
                    case (char)0x34: // [4]
                    case (char)0x35: // [5]
                    case (char)0x36: // [6]
                    case (char)0x37: // [7]
                    case (char)0x38: // [8]
                    case (char)0x39: // [9]
                        break;
                    default:
                        e.Handled = true; // 入力文字列の評価を取り消す
                        break;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [テーブル入力内容]の[停止位置]セルのキー入力時の処理を行う
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void dataGridViewTextBoxForStopPosition_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Same as the digit filter, plus minus and period. Their count and position are
                // not checked here, so text such as "1-.-" can be typed; the checks run through
                // CellValidating decide whether the whole text is valid.
                char key = e.KeyChar;
                // キーが数字、マイナス、小数点以外の場合は入力を取り消し
                switch (key)
                {
                    case (char)0x03: // Ctrl + C は有効
                        break;
                    case (char)0x08: // BackSpace は有効
                        break;
                    case (char)0x16: // Ctrl + V は有効
                        break;
                    case (char)0x18: // Ctrl + X は有効
                        break;
                    case (char)0x1A: // Ctrl + Z は有効
                        break;
                    case '-': // [-]
                    case (char)0x30: // [0]
                    case (char)0x31: // [1]
                    case (char)0x32: // [2]
                    case (char)0x33: // [3]
                    case (char)0x34: // [4]
                    case (char)0x35: // [5]
                    case (char)0x36: // [6]
                    case (char)0x37: // [7]
                    case (char)0x38: // [8]
                    case (char)0x39: // [9]
                    case (char)0x2E: // [.]
                        break;
                    default:
                        e.Handled = true; // 入力文字列の評価を取り消す
                        break;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// [テーブル入力内容]で入力値検証イベントが発生したときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void dataGridViewTable_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                // Validation also fires when the current cell merely loses focus. Cells not in
                // edit mode are skipped, so only real edits reach SetCellValue.
                DataGridViewCell editingCell = this.dataGridViewTable[e.ColumnIndex, e.RowIndex];
                if (!editingCell.IsInEditMode)
                {
                    return;
                }
                // SetCellValue both checks the text and writes it to the table. A failed check
                // throws, and the catch below handles it.
                string editingText = Convert.ToString(e.FormattedValue, CultureInfo.InvariantCulture);
                SetCellValue(editingCell, editingText);
            }
            catch (Exception exception)
            {
                // キャンセルするかどうかを選択
                if (MessageBox.Show(exception.Message,  Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                {
                    // 編集前の値に戻す
                    this.dataGridViewTable.RefreshEdit();
                    // RefreshEdit has put the cell's stored value back into the editing control.
                    // The length limit and key filter are then applied to the text box again.
                    DataGridViewTextBoxEditingControl textBoxEditingControl = this.dataGridViewTable.EditingControl as DataGridViewTextBoxEditingControl;
                    if (textBoxEditingControl != null)
                    {
                        this.setTextBoxEditingControl(textBoxEditingControl);
                    }
                }
                // Canceling keeps the cell in edit mode in both cases. After OK the typed text
                // remains for correction; after Cancel the restored original remains.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// [テーブル入力内容]でセルの妥当性検査イベントが発生したときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void dataGridViewTable_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Reloads the row from the table after a successful edit, so the grid shows the
                // values exactly as the table stores them.
                RefreshGrid(e.RowIndex);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [テーブル入力内容]で編集完了された行の高さを自動調整するための処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void dataGridViewTable_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Wrapped text can change its line count after an edit, so the edited row's height
                // is recalculated, or its stored height is applied again.
                AutoResizeRowHeight(this.dataGridViewTable.Rows[e.RowIndex]);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [テーブル入力内容]でソート対象の列ヘッダーがクリックされたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void dataGridViewTable_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                DataGridViewCell topCell;
                SortOrder order = SortOrder.None;
                StringTable.SortTarget sortTarget = new StringTable.SortTarget();
                // Column 0 sorts by registration number. Any data column sorts by Data, with
                // DataIndex counted from the first data column; for example, grid column 3 gives
                // DataIndex 2. Any other index returns without sorting.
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

                // 編集状態の場合は編集が終了してから並び替え
                if (this.dataGridViewTable.EditingControl != null)
                {
                    // A pending edit is committed first so the sort sees the typed value. The sort
                    // is abandoned if validation fails.
                    bool valid = this.dataGridViewTable.EndEditWithValidating();
                    if (!valid)
                    {
                        return;
                    }
                }

                // Read after the pending edit has been committed, so the old state passed to Sort
                // matches the glyph currently shown.
                DataGridViewSortState oldState = this.GetSortState();

                // 上に表示されている行を取得
                if (this.dataGridViewTable.Rows.Count > 0 && this.dataGridViewTable.Columns.Count > 0)
                {
                    // The cell at column 0, row 0 is passed to Sort and selected again afterwards.
                    topCell = this.dataGridViewTable[0, 0];
                }
                else
                {
                    topCell = null;
                }
                DataGridViewColumn column = this.dataGridViewTable.Columns[e.ColumnIndex];
                // A column showing Ascending switches to Descending; a column showing None or
                // Descending sorts Ascending. Example: the first click on a column gives
                // Ascending, the second Descending, the third Ascending again.
                if (column.HeaderCell.SortGlyphDirection == SortOrder.Ascending)
                {
                    order = SortOrder.Descending;
                }
                else
                {
                    order = SortOrder.Ascending;
                }
                DataGridViewSortState newState = new DataGridViewSortState();
                newState.Column = column;
                newState.Order = order;

                // テーブルを並び替え
                this.CurrentTable.Sort(sortTarget, order, topCell, oldState, newState);

                // 画面に表示されている項目を更新
                SetSortState(newState);
                // SetSortState moves the glyph to the clicked column and clears it elsewhere.
                // RefreshGrid(true) then reloads each row and clears row selection.
                this.RefreshGrid(true);

                // 上に表示されていた行を選択する
                if (topCell != null)
                {
                    topCell.Selected = true;
                    this.dataGridViewTable.CurrentCell = topCell;
                    // If the reselected cell is off screen, the current cell is first moved to the
                    // first displayed cell and then set to the target again. The same two-step
                    // pattern recurs in import, save, validation and undo handling.
                    if (!this.dataGridViewTable.CurrentCell.Displayed)
                    {
                        this.dataGridViewTable.CurrentCell = this.dataGridViewTable.FirstDisplayedCell;
                        dataGridViewTable.CurrentCell = topCell;
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [テーブル入力内容]で列の幅が変更されたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void dataGridViewTable_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            try
            {
                // A new column width changes where wrapped text breaks, so the displayed rows are
                // resized. Rows off screen are resized later, when RowStateChanged reports them as
                // displayed.
                AutoResizeRowHeight();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [テーブル入力内容]で行の高さが変更されたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void dataGridViewTable_RowHeightChanged(object sender, DataGridViewRowEventArgs e)
        {
            try
            {
                DataGridViewRow row = e.Row;
                StringTable table = this.CurrentTable;
                // Row index plus one is the record number. When the table is null or the record is
                // missing, nothing is stored.
                StringTableRecord record = table == null ? null : table.GetRecord(row.Index + 1);
                if (record != null)
                {
                    // Compares the row with the height its content needs. An equal height is
                    // stored as -1, meaning automatic; any other height is stored as an explicit
                    // height, which AutoResizeRowHeight applies again later. Example: content
                    // needs 22 and the user drags the row to 40, so 40 is stored; dragging it back
                    // to 22 stores -1.
                    int height = row.GetPreferredHeight(row.Index, DataGridViewAutoSizeRowMode.AllCellsExceptHeader, true);
                    if (height == row.Height)
                    {
                        record.DisplayRowHeight = -1;
                    }
                    else
                    {
                        record.DisplayRowHeight = row.Height;
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [テーブル入力内容]で行状態が変更されたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void dataGridViewTable_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            try
            {
                // A resize is triggered only when the Displayed flag turns on, so rows are sized
                // as they scroll into view rather than all at once.
                if ((e.StateChanged & DataGridViewElementStates.Displayed) == DataGridViewElementStates.Displayed && e.Row.Displayed)
                {
                    AutoResizeRowHeight(e.Row);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// テーブル入力内容の右クリックメニューが開く直前で、各コマンドが使用可能かどうかで、
        /// 右クリックメニューの各項目を使用可能／不可能にする。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void contextMenuStripTable_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                // Recomputes each command's enabled state every time the menu opens, using the
                // same properties that the keyboard shortcuts check.
                this.toolStripMenuItemUndo.Enabled = this.IsEnabledUndo;
                this.toolStripMenuItemRedo.Enabled = this.IsEnabledRedo;
                this.toolStripMenuItemCut.Enabled = this.IsEnabledCut;
                this.toolStripMenuItemCopy.Enabled = this.IsEnabledCopy;
                this.toolStripMenuItemPaste.Enabled = this.IsEnabledPaste;
                this.toolStripMenuItemInsertRows.Enabled = this.IsEnabledInsertRows;
                this.toolStripMenuItemDeleteRows.Enabled = this.IsEnabledDeleteRows;

                CheckState wordWrapCheckState;
                bool wordWrapEnabled;
                // The wrap flags are gathered over every selected column before column 0 is
                // removed from the list.
                IList<DataGridViewColumn> selectedColumns = this.SelectedColumns;
                // 選択された列の[折り返し]の状態を取得
                bool wordWrapContains = false;
                bool noWordWrapContains = false;
                foreach (DataGridViewColumn selectedColumn in selectedColumns)
                {
                    if (selectedColumn.DefaultCellStyle.WrapMode == DataGridViewTriState.True)
                    {
                        wordWrapContains = true;
                    }
                    else
                    {
                        noWordWrapContains = true;
                    }
                }
                // 先頭列を除外する
                if (dataGridViewTable.Columns.Count > 0)
                {
                    selectedColumns.Remove(dataGridViewTable.Columns[0]);
                }
                // The item is enabled when some column other than column 0 is selected. If both
                // wrapped and unwrapped columns were seen, the state is Indeterminate; if only
                // wrapped columns, Checked; otherwise Unchecked.
                if (selectedColumns.Count > 0 && (wordWrapContains || noWordWrapContains))
                {
                    if (wordWrapContains && noWordWrapContains)
                    {
                        wordWrapCheckState = CheckState.Indeterminate;
                    }
                    else if (wordWrapContains)
                    {
                        wordWrapCheckState = CheckState.Checked;
                    }
                    else
                    {
                        wordWrapCheckState = CheckState.Unchecked;
                    }
                    wordWrapEnabled = true;
                }
                else
                {
                    wordWrapCheckState = CheckState.Unchecked;
                    wordWrapEnabled = false;
                }
                this.toolStripMenuItemWordWrap.CheckState = wordWrapCheckState;
                this.toolStripMenuItemWordWrap.Enabled = wordWrapEnabled;
                this.toolStripSeparator1.Visible = true;
                this.toolStripMenuItemWordWrap.Visible = true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [Undo]の処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void toolStripMenuItemUndo_Click(object sender, EventArgs e)
        {
            try
            {
                // The menu path calls Undo directly. The item was enabled in
                // contextMenuStripTable_Opening, and Undo checks IsEnabledUndo again itself.
                Undo();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [Redo]の処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void toolStripMenuItemRedo_Click(object sender, EventArgs e)
        {
            try
            {
                // Same as the Undo item; Redo checks IsEnabledRedo again before acting.
                Redo();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [Cut]の処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void toolStripMenuItemCut_Click(object sender, EventArgs e)
        {
            try
            {
                // Cut does nothing while a cell is being edited, which matches the menu item's
                // enabled state.
                Cut();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [Copy]の処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void toolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies the fully selected rows to the clipboard in the tab and CRLF format that
                // Paste reads.
                Copy();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [Paste]の処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void toolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            try
            {
                // The item's enabled state came from IsEnabledPaste when the menu opened. Paste
                // repeats the editing, gap and row-count checks, but not the field-count check.
                Paste();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [項目挿入]の処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void toolStripMenuItemInsertRows_Click(object sender, EventArgs e)
        {
            try
            {
                // The menu item and the Insert button both call InsertRows, and both are enabled
                // from IsEnabledInsertRows.
                InsertRows();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [項目削除]の処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void toolStripMenuItemDeleteRows_Click(object sender, EventArgs e)
        {
            try
            {
                // The menu item and the Delete button both call RemoveRows, and both are enabled
                // from IsEnabledDeleteRows.
                RemoveRows();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 選択された列（先頭列を除く）の折り返しの設定を切り替える。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void toolStripMenuItemWordWrap_Click(object sender, EventArgs e)
        {
            try
            {
                // Column 0 is excluded. If any remaining selected column is not wrapped, all of
                // them are set to wrap; otherwise all are set to NotSet. Example: column 2
                // (wrapped) and column 3 (not wrapped) both become wrapped, and a second click
                // sets both to NotSet.
                IList<DataGridViewColumn> columns = this.SelectedColumns;
                // 先頭列を除外する
                if (dataGridViewTable.Columns.Count > 0)
                {
                    columns.Remove(dataGridViewTable.Columns[0]);
                }
                DataGridViewTriState state = DataGridViewTriState.NotSet;
                // [折り返し]の状態を取得
                foreach (DataGridViewColumn column in columns)
                {
                    // 選択された列の内、折り返していない列が存在する場合は折り返しに設定する
                    // 選択された列が全て折り返している場合は選択された列の折り返しを解除する
                    if (column.DefaultCellStyle.WrapMode != DataGridViewTriState.True)
                    {
                        state = DataGridViewTriState.True;
                    }
                }
                foreach (DataGridViewColumn column in columns)
                {
                    column.DefaultCellStyle.WrapMode = state;
                }
                // Wrapping changes the height that rows need, so the displayed rows are resized
                // immediately.
                AutoResizeRowHeight();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [項目挿入]ボタンをクリックしたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void buttonInsertRows_Click(object sender, EventArgs e)
        {
            try
            {
                this.InsertRows();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [項目削除]ボタンをクリックしたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void buttonDeleteRows_Click(object sender, EventArgs e)
        {
            try
            {
                this.RemoveRows();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// [インポート]ボタンをクリックしたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            try
            {
                bool isPresetTableProject;
                bool isEditableOnConsole;
                // A null ProjectFinder counts as neither a preset project nor editable on console,
                // so the import goes straight to a file.
                ProjectItemFinder finder = this.mProjectTable.ProjectFinder;
                if (finder == null)
                {
                    isPresetTableProject = false;
                    isEditableOnConsole = false;
                }
                else
                {
                    isPresetTableProject = finder.IsPresetTableProject;
                    isEditableOnConsole = finder.IsEditableOnConsole;
                }
                ImportSourceDialog.ImportSourceTypes importSource;
                // The choice of source is offered only for a preset, console-editable project
                // whose table type is PresetEditable, and canceling that choice cancels the
                // import. In every other case the import reads a file.
                if (isPresetTableProject && isEditableOnConsole
                    && this.mProjectTable.TableType == TableTypes.PresetEditable)
                {
                    using (ImportSourceDialog dialog = new ImportSourceDialog())
                    {
                        DialogResult dialogResult = dialog.ShowDialog();
                        if (dialogResult != DialogResult.OK)
                        {
                            return;
                        }
                        importSource = dialog.ImportSource;
                    }
                }
                else
                {
                    importSource = ImportSourceDialog.ImportSourceTypes.File;
                }
                switch (importSource)
                {
                    case ImportSourceDialog.ImportSourceTypes.SDCard:
                        ImportFromSDCard();
                        break;
                    case ImportSourceDialog.ImportSourceTypes.File:
                    // Any source value other than SDCard falls back to file import.
                    default:
                        ImportFromFile();
                        break;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [エクスポート]ボタンをクリックしたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a StringTable there is nothing to export, and the button does nothing.
                StringTable table = this.CurrentTable;
                if (table == null)
                {
                    return;
                }
                string fileName;
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    PathUtils pathUtils = PathUtils.Default;
                    string ss = String.Empty;
                    // Clears cached culture data before DelimiterTypeConverter is asked for the
                    // comma delimiter. A result of ";" selects the semicolon file filter; any
                    // other result selects the comma filter.
                    CultureInfo.CurrentCulture.ClearCachedData();
                    string delimiter = DelimiterTypeConverter.ConvertToString(DelimiterTypes.Comma, true);
                    if (delimiter == ";")
                    {
                        ss += Language.Strings.FilterSemicolonFile;
                    }
                    else
                    {
                        ss += Language.Strings.FilterCommaFile;
                    }
                    // Filter order is the delimited-text filter, then the tab-text filter, then
                    // the table file type, whose extension depends on whether the project is a
                    // preset table project. The filters are joined with "|".
                    ss += "|";
                    ss += Language.Strings.FilterTabTextFile;
                    ss += "|";
                    ss += String.Format(CultureInfo.InvariantCulture, Language.Strings.FilterTableFile, pathUtils.StringTableExtension(mProjectTable.ProjectFinder.IsPresetTableProject));
                    string fileNameDefault = String.Empty;
                    // A default file name is proposed only for the EfoSigner tool with table
                    // number 94; otherwise the name box starts empty.
                    if (LibraryConfiguration.Default.ToolType == ToolTypes.EfoSigner)
                    {
                        // テーブルNo.94の場合は、ファイル名を初期表示。
                        int tableNo = this.mProjectTable.No;
                        if (tableNo == 94)
                        {
                            fileNameDefault = "ContainerMasterTable_#94";
                        }
                    }
                    dialog.FileName = fileNameDefault;
                    dialog.Filter = ss;
                    dialog.Title = Language.Strings.TitleExportTable;
                    dialog.InitialDirectory = SavingProjectHelper.GetInitialDirectory();
                    dialog.RestoreDirectory = true;
                    DialogResult dialogResult = dialog.ShowDialog();
                    if (dialogResult != DialogResult.OK)
                    {
                        return;
                    }
                    // The selected extension is added to the dialog after OK and before FileName
                    // is read, so the exported path includes it.
                    PathUtils.AddSelectedExtensionToSaveFileDialog(dialog);
                    fileName = dialog.FileName;
                }
                // The default cursor is restored in finally even if Export throws. In that case
                // the exception reaches the outer catch and no success message is shown.
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    table.Export(fileName, this.mProjectTable.Name);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
                MessageBox.Show(
                    Language.MessageString.TableExportIsFinished,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                );
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [検索]ボタンをクリックしたときの処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Each dialog has at most one search window; a second click brings the existing
                // one into focus. The window is shown owned by this form and searches every grid
                // column.
                if (this.mSearchWindow == null)
                {
                    List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
                    foreach (DataGridViewColumn column in this.dataGridViewTable.Columns)
                    {
                        columns.Add(column);
                    }
                    this.mSearchWindow = new SearchWindow();
                    this.mSearchWindow.FormClosed += new FormClosedEventHandler(this.SearchWindow_FormClosed);
                    this.mSearchWindow.TargetColumns = columns.ToArray();
                    this.mSearchWindow.Show(this);
                }
                else
                {
                    this.mSearchWindow.Focus();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 「検索と置換」ウィンドウが閉じた時の処理を行う。
        /// </summary>
        /// <param name="sender">イベントの送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void SearchWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Unhooks the handler and clears the field, so the next click on the search button
                // opens a new window.
                this.mSearchWindow.FormClosed -= new FormClosedEventHandler(this.SearchWindow_FormClosed);
                this.mSearchWindow = null;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 次の検索条件に一致するセルを検索する。
        /// </summary>
        /// <param name="targetColumns">検索対象の列</param>
        /// <param name="searchString">検索する文字列</param>
        /// <param name="compareOption">比較方法</param>
        /// <param name="exactMatch">完全一致の場合は<code>true</code></param>
        /// <param name="firstFoundCell">最初に見つかったセル</param>
        /// <returns>見つかったセル</returns>
        public DataGridViewCell SearchNext(DataGridViewColumn[] targetColumns, string searchString, CompareOptions compareOption, bool exactMatch, DataGridViewCell firstFoundCell)
        {
            // 編集状態の場合は編集を終了する
            if (this.dataGridViewTable.EditingControl != null)
            {
                // Pending text is committed before searching, so matches are tested against stored
                // values. If validation fails, this form is activated so the invalid cell can be
                // fixed, and null is returned.
                bool valid = this.dataGridViewTable.EndEditWithValidating();
                if (!valid)
                {
                    this.Activate();
                    return null;
                }
            }
            // Walks the cells in SearchWindow's order, testing the start cell first. The walk ends
            // on a match, when it comes back round to the start cell (cell becomes null), or when
            // it reaches firstFoundCell.
            DataGridViewCell startCell = SearchWindow.GetStartCell(this.dataGridViewTable);
            DataGridViewCell foundCell = null;
            DataGridViewCell cell = startCell;
            while (foundCell == null && cell != null && cell != firstFoundCell)
            {
                if (this.IsMeetSearchCondition(cell, targetColumns, searchString, compareOption, exactMatch))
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
            // Reaching firstFoundCell shows the completion message and returns null. Example: with
            // matches A and B and firstFoundCell A, the call after B walks on to A and reports
            // that the search is complete.
            if (firstFoundCell != null && cell == firstFoundCell)
            {
                MessageBox.Show(Language.MessageString.SearchComplete, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                foundCell = null;
            }
            else if (foundCell == null)
            {
                MessageBox.Show(Language.MessageString.SearchStringNotFound, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // A match replaces the selection and becomes the current cell; that single
                // selected cell is what the next call to Replace acts on.
                this.dataGridViewTable.ClearSelection();
                foundCell.Selected = true;
                this.dataGridViewTable.CurrentCell = foundCell;
            }
            return foundCell;
        }

        /// <summary>
        /// 選択されているセルの文字列を置換し、次の検索条件に一致するセルを検索する。
        /// </summary>
        /// <param name="targetColumns">検索対象の列</param>
        /// <param name="searchString">検索する文字列</param>
        /// <param name="replaceString">置換後の文字列</param>
        /// <param name="compareOption">比較方法</param>
        /// <param name="exactMatch">完全一致の場合は<code>true</code></param>
        /// <param name="firstFoundCell">最初に見つかったセル</param>
        /// <returns>置換の結果</returns>
        public ReplacementResult Replace(DataGridViewColumn[] targetColumns, string searchString, string replaceString, CompareOptions compareOption, bool exactMatch, DataGridViewCell firstFoundCell)
        {
            // 編集状態の場合は編集を終了する
            if (this.dataGridViewTable.EditingControl != null)
            {
                // Same commit step as SearchNext. The default result carries no cells.
                bool valid = this.dataGridViewTable.EndEditWithValidating();
                if (!valid)
                {
                    this.Activate();
                    return default(ReplacementResult);
                }
            }
            DataGridViewSelectedCellCollection selectedCells = this.dataGridViewTable.SelectedCells;
            // Replace acts only when exactly one cell is selected, usually the cell SearchNext
            // just selected. Any other count shows a message and returns the default result.
            if (selectedCells.Count != 1)
            {
                MessageBox.Show(Language.ErrorMessage.NoReplacementTarget, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return default(ReplacementResult);
            }
            DataGridViewCell replacementCell = selectedCells[0];
            // A null string means the cell is outside the target columns or has no match.
            // Otherwise SetCellValue checks and writes the new text, and a failed check propagates
            // to the caller as an exception.
            string replacedString = this.GetReplacedString(replacementCell, targetColumns, searchString, replaceString, compareOption, exactMatch);
            bool replaced;
            if (replacedString == null)
            {
                replaced = false;
            }
            else
            {
                this.SetCellValue(replacementCell, replacedString);
                // Reloads the replaced row so the grid shows the table's stored value.
                this.RefreshGrid(replacementCell.RowIndex);
                replaced = true;
            }
            if (!replaced)
            {
                MessageBox.Show(Language.MessageString.SearchStringNotFound, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return default(ReplacementResult);
            }
            // After a replacement, the search continues as in SearchNext, except that both end
            // conditions show the completion message rather than "not found".
            DataGridViewCell startCell = SearchWindow.GetStartCell(this.dataGridViewTable);
            DataGridViewCell foundCell = null;
            DataGridViewCell cell = startCell;
            while (foundCell == null && cell != null && cell != firstFoundCell)
            {
                if (this.IsMeetSearchCondition(cell, targetColumns, searchString, compareOption, exactMatch))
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
                MessageBox.Show(Language.MessageString.SearchComplete, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                foundCell = null;
            }
            else if (foundCell == null)
            {
                MessageBox.Show(Language.MessageString.SearchComplete, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                this.dataGridViewTable.ClearSelection();
                foundCell.Selected = true;
                this.dataGridViewTable.CurrentCell = foundCell;
            }
            // Returns both cells: the one that was replaced and the next match, which is null once
            // the search has ended.
            return new ReplacementResult() { ReplacementCell = replacementCell, FoundCell = foundCell };
        }

        /// <summary>
        /// 検索条件に一致する全てのセルの文字列を置換する。
        /// </summary>
        /// <param name="targetColumns">検索対象の列</param>
        /// <param name="searchString">検索する文字列</param>
        /// <param name="replaceString">置換後の文字列</param>
        /// <param name="compareOption">比較方法</param>
        /// <param name="exactMatch">完全一致の場合は<code>true</code></param>
        public void ReplaceAll(DataGridViewColumn[] targetColumns, string searchString, string replaceString, CompareOptions compareOption, bool exactMatch)
        {
            // 編集状態の場合は編集を終了する
            if (this.dataGridViewTable.EditingControl != null)
            {
                // Same commit step as SearchNext; an invalid pending edit stops the replace-all
                // before any cell is read.
                bool valid = this.dataGridViewTable.EndEditWithValidating();
                if (!valid)
                {
                    this.Activate();
                    return;
                }
            }
            DataGridViewCell startCell;
            // Starts at the grid's first cell rather than the current cell, so each cell is
            // visited once whatever the selection is.
            if (this.dataGridViewTable.Rows.Count <= 0 || this.dataGridViewTable.Columns.Count <= 0)
            {
                startCell = null;
            }
            else
            {
                startCell = this.dataGridViewTable[0, 0];
            }
            StringTable table = this.CurrentTable;
            Dictionary<DataGridViewCell, string> inputValues = new Dictionary<DataGridViewCell, string>();
            DataGridViewCell cell = startCell;
            // started lets the loop pass the start cell on the first iteration. After that,
            // GetNextCell returning startCell ends the walk.
            bool started = false;
            while (cell != null && (!started || cell != startCell))
            {
                started = true;
                // Each replacement is checked as soon as it is found, but nothing is written yet.
                // The first invalid value selects its cell and rethrows, so a failing replace-all
                // leaves the table unchanged.
                string replacedString = this.GetReplacedString(cell, targetColumns, searchString, replaceString, compareOption, exactMatch);
                if (replacedString != null)
                {
                    inputValues[cell] = replacedString;
                    try
                    {
                        // Column 0 uses the registration-number check, and data columns use the
                        // value check for the table number that GetTableNoOfColumn gives, which
                        // are the same checks SetCellValue applies.
                        if (cell.ColumnIndex == this.dataGridViewTextBoxColumnNo.Index)
                        {
                            table.CheckRegistrationNo(replacedString, true);
                        }
                        else if (cell.ColumnIndex >= this.dataGridViewTextExColumnValue.Index)
                        {
                            int tableNo = this.GetTableNoOfColumn(cell.ColumnIndex);
                            table.CheckValue(replacedString, tableNo);
                        }
                    }
                    catch
                    {
                        this.dataGridViewTable.ClearSelection();
                        cell.Selected = true;
                        this.dataGridViewTable.CurrentCell = cell;
                        throw;
                    }
                }
                cell = SearchWindow.GetNextCell(cell);
                if (cell == startCell)
                {
                    cell = null;
                }
            }
            if (inputValues.Count > 0)
            {
                // All collected values are written in one SetCellValue call, which merges them per
                // record into a single SetRecord call. The grid is then reloaded without clearing
                // the selection.
                this.SetCellValue(inputValues);
                this.RefreshGrid(false);
            }
            if (inputValues.Count <= 0)
            {
                MessageBox.Show(Language.MessageString.SearchStringNotFound, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The count is per cell. Example: replacements in 3 cells spread over 2 rows report 3.
            string message = String.Format(CultureInfo.InvariantCulture, Language.MessageString.MultipleItemsWereReplaced, inputValues.Count);
            MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 指定されたセルが検索条件に一致するかどうかを判定する。
        /// </summary>
        /// <param name="cell">判定するセル</param>
        /// <param name="targetColumns">検索対象の列</param>
        /// <param name="searchString">検索する文字列</param>
        /// <param name="compareOption">比較方法</param>
        /// <param name="exactMatch">完全一致の場合は<code>true</code></param>
        /// <returns>一致する場合は<code>true</code></returns>
        private bool IsMeetSearchCondition(DataGridViewCell cell, DataGridViewColumn[] targetColumns, string searchString, CompareOptions compareOption, bool exactMatch)
        {
            // Cells outside targetColumns never match. A null cell value becomes an empty string
            // through Convert.ToString before SearchWindow applies the compare options and the
            // exact-match rule.
            bool isMeet;
            bool isTargetColumn = false;
            foreach (DataGridViewColumn column in targetColumns)
            {
                if (column.Index == cell.ColumnIndex)
                {
                    isTargetColumn = true;
                    break;
                }
            }
            if (isTargetColumn)
            {
                string value = Convert.ToString(cell.Value);
                isMeet = SearchWindow.IsMeetSearchCondition(value, searchString, compareOption, exactMatch);
            }
            else
            {
                isMeet = false;
            }
            return isMeet;
        }

        /// <summary>
        /// 指定されたセルの文字列を置換した文字列を取得する。
        /// </summary>
        /// <param name="cell">置換するセル</param>
        /// <param name="targetColumns">検索対象の列</param>
        /// <param name="searchString">検索する文字列</param>
        /// <param name="replaceString">置換後の文字列</param>
        /// <param name="compareOption">比較方法</param>
        /// <param name="exactMatch">完全一致の場合は<code>true</code></param>
        /// <returns>置換した文字列、置換対象でない場合は<code>null</code></returns>
        private string GetReplacedString(DataGridViewCell cell, DataGridViewColumn[] targetColumns, string searchString, string replaceString, CompareOptions compareOption, bool exactMatch)
        {
            // Returns null for cells outside targetColumns. For target cells, the result of
            // SearchWindow.Replace is passed through, and Replace and ReplaceAll treat null as no
            // replacement.
            string replacedString;
            bool isTargetColumn = false;
            foreach (DataGridViewColumn column in targetColumns)
            {
                if (column.Index == cell.ColumnIndex)
                {
                    isTargetColumn = true;
                    break;
                }
            }
            if (isTargetColumn)
            {
                string value = Convert.ToString(cell.Value);
                replacedString = SearchWindow.Replace(value, searchString, replaceString, compareOption, exactMatch);
            }
            else
            {
                replacedString = null;
            }
            return replacedString;
        }

        /// <summary>
        /// コントロールの拡大縮小時に、行ヘッダーと列の幅も拡大縮小する。
        /// </summary>
        /// <param name="factor">拡大縮小率</param>
        /// <param name="specified">拡大縮小する境界</param>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // After the base scaling, and only when children are scaled in width, the row header
            // width and each fixed-width column are multiplied by the horizontal factor. Fill
            // columns such as the single data column are left alone. Example: a factor of 1.25
            // turns a 120-pixel column into 150; the cast drops fractions.
            base.ScaleControl(factor, specified);
            if (this.ScaleChildren && (specified & BoundsSpecified.Width) == BoundsSpecified.Width)
            {
                this.dataGridViewTable.RowHeadersWidth = (int)(this.dataGridViewTable.RowHeadersWidth * factor.Width);
                foreach (DataGridViewColumn column in this.dataGridViewTable.Columns)
                {
                    if (column.AutoSizeMode == DataGridViewAutoSizeColumnMode.None
                        || (column.AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet && this.dataGridViewTable.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None))
                    {
                        column.Width = (int)(column.Width * factor.Width);
                    }
                }
            }
        }

        /// <summary>
        /// 保存されている位置とサイズでウィンドウを初期化する。
        /// </summary>
        private void InitializeWindowPosition()
        {
            // The designer size becomes the minimum size, so restored settings cannot make the
            // window smaller than the designed layout.
            this.MinimumSize = this.Size;
            try
            {
                Properties.Settings settings = Properties.Settings.Default;
                // An empty saved size means nothing has been stored yet, and the designer's start
                // position and size are kept.
                if (!settings.StringTableWindowSize.IsEmpty)
                {
                    this.StartPosition = FormStartPosition.Manual;
                    this.Location = settings.StringTableWindowLocation;
                    this.Size = settings.StringTableWindowSize;
                }

                // 全画面の作業領域を取得
                Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
                // The union of all working areas is one bounding rectangle, which starts from the
                // primary screen.
                foreach (Screen screen in Screen.AllScreens)
                {
                    workingArea = Rectangle.Union(workingArea, screen.WorkingArea);
                }

                // 作業領域に収まるように調整
                Rectangle bounds = new Rectangle(this.Location, this.Size);
                // Right and bottom overflow move the window back first; then left and top
                // underflow move it forward, so the top-left corner stays inside when the window
                // is larger than the area. Example: with an area 1920 wide and a window at X 1800
                // with width 400, the right edge at 2200 moves X to 1520.
                if (workingArea.Right < bounds.Right)
                {
                    bounds.X -= bounds.Right - workingArea.Right;
                }
                if (workingArea.Bottom < bounds.Bottom)
                {
                    bounds.Y -= bounds.Bottom - workingArea.Bottom;
                }
                if (bounds.X < workingArea.X)
                {
                    bounds.X += workingArea.X - bounds.X;
                    bounds.Width -= workingArea.X - bounds.X;
                }
                if (bounds.Y < workingArea.Y)
                {
                    bounds.Y += workingArea.Y - bounds.Y;
                    bounds.Height -= workingArea.Y - bounds.Y;
                }
                if (this.Location != bounds.Location)
                {
                    this.Location = bounds.Location;
                }
                if (this.Size != bounds.Size)
                {
                    this.Size = bounds.Size;
                }
                // A saved Minimized state is not restored, so the dialog does not open minimized;
                // Normal and Maximized are restored.
                if (settings.StringTableWindowState != FormWindowState.Minimized)
                {
                    this.WindowState = settings.StringTableWindowState;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [Undo]を実行する。
        /// </summary>
        private void Undo()
        {
            // Checks IsEnabledUndo again because both the shortcut and the menu reach here. The
            // grid is reloaded before SetTransactionState, so the restored selection lands on the
            // restored content. Passing true applies the transaction's old sort state.
            StringTable table = this.CurrentTable;
            if (table.IsEnabledUndo)
            {
                StringTableUndoTransaction transaction = table.Undo();
                this.RefreshGrid(true);
                if (transaction != null)
                {
                    this.SetTransactionState(transaction, true);
                }
            }
        }

        /// <summary>
        /// [Redo]を実行する。
        /// </summary>
        private void Redo()
        {
            // Mirrors Undo; passing false makes SetTransactionState apply the transaction's new
            // sort state.
            StringTable table = this.CurrentTable;
            if (table.IsEnabledRedo)
            {
                StringTableUndoTransaction transaction = table.Redo();
                this.RefreshGrid(true);
                if (transaction != null)
                {
                    this.SetTransactionState(transaction, false);
                }
            }
        }

        /// <summary>
        /// 選択されている行を切り取る。
        /// </summary>
        private void Cut()
        {
            // Does nothing while a cell is being edited.
            DataGridViewTextBoxEditingControl textBox = this.dataGridViewTable.EditingControl as DataGridViewTextBoxEditingControl;
            if (textBox != null)
            {
                return;
            }
            DataGridViewSortState oldSortState = this.GetSortState();
            StringTable table = this.CurrentTable;
            List<StringTableRecord> records = new List<StringTableRecord>();
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in this.dataGridViewTable.SelectedRows)
            {
                // Collects each selected row's record, at row index plus one, together with the
                // row itself. The rows are copied to the clipboard before DeleteRecords, so the
                // clipboard holds the content being cut.
                StringTableRecord record = table.GetRecord(row.Index + 1);
                records.Add(record);
                rows.Add(row);
            }
            this.Copy(rows);
            DataGridViewSortState newSortState = new DataGridViewSortState();
            // newSortState starts with no column and is passed to DeleteRecords; whatever it holds
            // afterwards is applied to the headers. RefreshGrid(false) keeps the current
            // selection.
            table.DeleteRecords(records, rows, oldSortState, newSortState);
            this.SetSortState(newSortState);
            this.RefreshGrid(false);
        }

        /// <summary>
        /// 選択されている行をコピーする。
        /// </summary>
        private void Copy()
        {
            // Like Cut, this copies whole selected rows only and does nothing while a cell is
            // being edited.
            DataGridViewTextBoxEditingControl textBox = this.dataGridViewTable.EditingControl as DataGridViewTextBoxEditingControl;
            if (textBox != null)
            {
                return;
            }
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in this.dataGridViewTable.SelectedRows)
            {
                rows.Add(row);
            }
            this.Copy(rows);
        }

        /// <summary>
        /// 指定された行の内容をクリップボードにコピーする。
        /// </summary>
        /// <param name="copyingRows">コピーする行</param>
        private void Copy(IList<DataGridViewRow> copyingRows)
        {
            // Rows are sorted by index because SelectedRows may not be in display order. Each
            // row's cells are joined with tabs and the row ends with CRLF, the format that Paste
            // and IsEnabledPaste parse. Example: rows (12, abc) and (13, empty) give "12 TAB abc
            // CRLF 13 TAB CRLF"; String.Concat writes a null value as nothing.
            List<DataGridViewRow> rows = new List<DataGridViewRow>(copyingRows);
            rows.Sort(
                delegate(DataGridViewRow x, DataGridViewRow y)
                {
                    return x.Index - y.Index;
                }
            );
            int rowCount = rows.Count;
            string text = String.Empty;
            for (int n = 0; n < rowCount; n++)
            {
                foreach (DataGridViewCell cell in rows[n].Cells)
                {
                    text = String.Concat(text, cell.Value, CLIPBORD_DELIMITER);
                }
                // 最後の区切り文字を除去
                text = text.Remove(text.Length - CLIPBORD_DELIMITER.Length, CLIPBORD_DELIMITER.Length);
                text += "\r\n";
            }
            // With no rows the text stays empty, and the clipboard is left untouched.
            if (!String.IsNullOrEmpty(text))
            {
                Clipboard.SetText(text);
            }
        }

        /// <summary>
        /// クリップボードの内容を選択されている行に貼り付ける。
        /// </summary>
        private void Paste()
        {
            // Pastes clipboard lines onto consecutive rows starting at the first selected row,
            // replacing each of those records as a whole.
            DataGridViewTextBoxEditingControl textBox = this.dataGridViewTable.EditingControl as DataGridViewTextBoxEditingControl;
            if (textBox != null)
            {
                return;
            }
            List<DataGridViewCell> cells = new List<DataGridViewCell>();
            foreach (DataGridViewCell cell in this.dataGridViewTable.SelectedCells)
            {
                cells.Add(cell);
            }
            cells.Sort(
                delegate(DataGridViewCell x, DataGridViewCell y)
                {
                    return x.RowIndex - y.RowIndex;
                }
            );
            // Same gap rule as IsEnabledPaste; a selection that skips rows makes Paste return
            // silently.
            int prevRowIndex = -1;
            foreach (DataGridViewCell cell in cells)
            {
                if (prevRowIndex < 0)
                {
                    prevRowIndex = cell.RowIndex;
                }
                else
                {
                    // 行が飛んでいてはいけない
                    if (cell.RowIndex > prevRowIndex + 1)
                    {
                        return;
                    }
                    prevRowIndex = cell.RowIndex;
                }
            }
            if (cells.Count <= 0)
            {
                return;
            }
            int startRowIndex = cells[0].RowIndex;
            // When the clipboard has no text, GetText returns an empty string. It splits into one
            // empty element, which the trim below removes, and the method then returns.
            string text = Clipboard.GetText();
            if (text == null)
            {
                return;
            }
            string[] recordStrings = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            int recordCount = recordStrings.Length;
            // 最後の空行を除外
            if (recordCount > 0 && String.IsNullOrEmpty(recordStrings[recordCount - 1]))
            {
                recordCount--;
            }
            if (recordCount <= 0)
            {
                return;
            }
            int rowCount = this.dataGridViewTable.Rows.Count;
            // Returns when the lines would run past the last grid row. Example: with 100 rows,
            // start row 98 and three lines, the 2 remaining rows are fewer than 3.
            if (rowCount - startRowIndex < recordCount)
            {
                return;
            }
            List<StringTableRecord> records = new List<StringTableRecord>();
            string[] recordDelimiter = new string[] { CLIPBORD_DELIMITER };
            int columnCount = this.dataGridViewTable.Columns.Count;
            for (int n = 0; n < recordCount; n++)
            {
                // The first field is the registration number and the rest fill the data fields in
                // order. Missing fields become empty strings and extra fields are ignored.
                // Example: with 4 grid columns, "A TAB x" gives registration number A and data [x,
                // "", ""].
                string[] values = recordStrings[n].Split(recordDelimiter, StringSplitOptions.None);
                string registrationNo;
                if (values.Length > 0)
                {
                    registrationNo = values[0];
                }
                else
                {
                    registrationNo = null;
                }
                if (registrationNo == null)
                {
                    registrationNo = String.Empty;
                }
                string[] dataStrings = new string[columnCount - 1];
                for (int i = 0; i < dataStrings.Length; i++)
                {
                    if (i + 1 < values.Length)
                    {
                        dataStrings[i] = values[i + 1];
                    }
                    else
                    {
                        dataStrings[i] = String.Empty;
                    }
                }
                // Record numbers follow the grid: row startRowIndex + n holds record startRowIndex
                // + n + 1.
                StringTableRecord record = new StringTableRecord(startRowIndex + n + 1);
                record.RegistrationNoString = registrationNo;
                record.Data = dataStrings;
                records.Add(record);
            }
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (StringTableRecord record in records)
            {
                // Maps each new record back to its grid row, so the table receives records and
                // rows in the same order.
                rows.Add(this.dataGridViewTable.Rows[record.RecordNo - 1]);
            }
            DataGridViewSortState oldSortState = this.GetSortState();
            DataGridViewSortState newSortState = new DataGridViewSortState();
            // SetRecord receives the old sort state and a new, empty state, and the result is
            // applied to the headers. RefreshGrid(true) clears row selection before the pasted
            // rows are selected again.
            this.CurrentTable.SetRecord(records, rows, oldSortState, newSortState);
            this.SetSortState(newSortState);
            this.RefreshGrid(true);
            // SelectionChanged is detached while the pasted rows are selected one by one, so the
            // button state is computed once afterwards. The finally block reattaches it even if
            // selection throws.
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
            this.UpdateInsertDeleteRowsButton();
        }

        /// <summary>
        /// 選択されている行に空の項目を挿入する。
        /// </summary>
        private void InsertRows()
        {
            // 編集状態の場合は編集を終了する
            if (this.dataGridViewTable.EditingControl != null)
            {
                // A pending edit must be valid first; an invalid edit cancels the insert.
                bool valid = this.dataGridViewTable.EndEditWithValidating();
                if (!valid)
                {
                    return;
                }
            }
            DataGridViewSortState oldSortState = this.GetSortState();
            DataGridViewSortState newSortState = new DataGridViewSortState();
            Dictionary<int, StringTableRecord> records = new Dictionary<int, StringTableRecord>();
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            // One new empty record is created per distinct selected row, keyed by record number,
            // so several selected cells in the same row insert a single record. Example: cells in
            // rows 4, 4 and 6 give records 5 and 7.
            foreach (DataGridViewCell cell in this.dataGridViewTable.SelectedCells)
            {
                int recordNo = cell.RowIndex + 1;
                if (!records.ContainsKey(recordNo))
                {
                    records[recordNo] = new StringTableRecord(recordNo);
                    rows.Add(this.dataGridViewTable.Rows[recordNo - 1]);
                }
            }
            List<StringTableRecord> insertingRecords = new List<StringTableRecord>(records.Values);
            // The new records and their rows go to InsertRecords with both sort states, and the
            // inserted rows are selected again afterwards with the handler detached.
            this.CurrentTable.InsertRecords(insertingRecords, rows, oldSortState, newSortState);
            this.SetSortState(newSortState);
            this.RefreshGrid(true);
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
            this.UpdateInsertDeleteRowsButton();
        }

        /// <summary>
        /// 選択されている行の項目を削除する。
        /// </summary>
        private void RemoveRows()
        {
            // 編集状態の場合は編集を終了する
            if (this.dataGridViewTable.EditingControl != null)
            {
                // A pending edit must be valid first; otherwise nothing is removed.
                bool valid = this.dataGridViewTable.EndEditWithValidating();
                if (!valid)
                {
                    return;
                }
            }
            StringTable table = this.CurrentTable;
            Dictionary<int, StringTableRecord> records = new Dictionary<int, StringTableRecord>();
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewCell cell in this.dataGridViewTable.SelectedCells)
            {
                int recordNo = cell.RowIndex + 1;
                if (!records.ContainsKey(recordNo))
                {
                    // Collects the table's existing record for each distinct selected row. Unlike
                    // insert and clear, RemoveRecords receives no sort states, and the header
                    // glyphs are left as they are.
                    records[recordNo] = table.GetRecord(recordNo);
                    rows.Add(this.dataGridViewTable.Rows[recordNo - 1]);
                }
            }
            List<StringTableRecord> removingRecords = new List<StringTableRecord>(records.Values);
            table.RemoveRecords(removingRecords, rows);
            // Reloads each row without clearing the selection.
            this.RefreshGrid(false);
        }

        /// <summary>
        /// 選択されている行の内容を消去する。
        /// </summary>
        private void ClearRows()
        {
            DataGridViewTextBoxEditingControl textBox = this.dataGridViewTable.EditingControl as DataGridViewTextBoxEditingControl;
            if (textBox != null)
            {
                return;
            }
            // Clears fully selected rows only, because it iterates SelectedRows.
            DataGridViewSortState oldSortState = this.GetSortState();
            DataGridViewSortState newSortState = new DataGridViewSortState();
            StringTable table = this.CurrentTable;
            List<StringTableRecord> records = new List<StringTableRecord>();
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in this.dataGridViewTable.SelectedRows)
            {
                StringTableRecord record = table.GetRecord(row.Index + 1);
                // Empty records are left out of the record list, but their rows are still passed,
                // so ClearRecords sees every selected row.
                if (!record.IsEmpty)
                {
                    records.Add(record);
                }
                rows.Add(row);
            }
            table.ClearRecords(records, rows, oldSortState, newSortState);
            this.SetSortState(newSortState);
            this.RefreshGrid(false);
        }

        /// <summary>
        /// [インポート]でSDカードに保存されているファイルを読み込む処理を行う。
        /// </summary>
        private void ImportFromSDCard()
        {
            // Returns without doing anything when there is no StringTable.
            StringTable table = this.CurrentTable;
            if (table == null)
            {
                return;
            }

            // インポート可能なファイルパス一覧を取得
            InputDeviceInfo inputDeviceInfo = this.mProjectTable.InputDeviceInfo;
            // Asks CommandOutputTable for this table's output files in SD card format under the
            // device's command data directory.
            IDictionary<int, string> outputFiles = DalleTro.CommandBuilder.CommandOutputTable.GetOutputFiles(String.Empty, inputDeviceInfo.CommandDataDirectory, this.mProjectTable.No, inputDeviceInfo, OutputFormatTypes.SDCard);

            // Exactly one output file is required. None or several throws, and buttonImport_Click
            // shows the exception message.
            if (outputFiles.Count != 1)
            {
                throw new InvalidOperationException(Language.ErrorMessage.ImportFromSDCardNotSupported);
            }
            
            string sdRootPath = String.Empty;
            // Takes the single path from the dictionary and hands it to the removable-disk
            // selection dialog.
            foreach (string path in outputFiles.Values)
            {
                sdRootPath = path;
            }
            
            string sourceFilePath;
            
            // The dialog is disposed in finally, whether the user confirms or cancels.
            ImportRemovableDiskSelectionDialog dialog = new ImportRemovableDiskSelectionDialog(sdRootPath);
            try
            {
                DialogResult dialogResult = dialog.ShowDialog();
                if (dialogResult != DialogResult.OK)
                {
                    return;
                }
                sourceFilePath = dialog.ImportFile;
            }
            finally
            {
                if (dialog != null)
                {
                    dialog.Dispose();
                }
            }
            Cursor.Current = Cursors.WaitCursor;
            TableImportException exception;
            // The import runs under a wait cursor. Sort state, grid refresh and reselection happen
            // in the inner finally, so the grid shows the table's state even if the import throws.
            // Problems that do not stop the import come back as a TableImportException value and
            // are shown after the cursor is restored.
            try
            {
                DataGridViewSortState oldState = this.GetSortState();
                DataGridViewSortState newState = new DataGridViewSortState();
                DataGridViewCell topCell;
                // 上に表示されている行を取得
                if (this.dataGridViewTable.Rows.Count > 0 && this.dataGridViewTable.Columns.Count > 0)
                {
                    topCell = this.dataGridViewTable[0, 0];
                }
                else
                {
                    topCell = null;
                }
                try
                {
                    exception = table.ImportFixedData(sourceFilePath, topCell, oldState, newState);
                }
                finally
                {
                    this.SetSortState(newState);
                    this.RefreshGrid(true);
                    // 上に表示されていた行を選択する
                    if (topCell != null)
                    {
                        this.dataGridViewTable.CurrentCell = topCell;
                        if (!this.dataGridViewTable.CurrentCell.Displayed)
                        {
                            this.dataGridViewTable.CurrentCell = this.dataGridViewTable.FirstDisplayedCell;
                            dataGridViewTable.CurrentCell = topCell;
                        }
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            if (exception != null)
            {
                StringTableEntryDialog.ShowTableImportErrorDialog(exception);
            }
        }

        /// <summary>
        /// [インポート]でファイルを読み込む処理を行う。
        /// </summary>
        private void ImportFromFile()
        {
            // Returns without doing anything when there is no StringTable.
            StringTable table = this.CurrentTable;
            if (table == null)
            {
                return;
            }
            string sourceFilePath;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                PathUtils pathUtils = PathUtils.Default;
                string ss = String.Empty;
                CultureInfo.CurrentCulture.ClearCachedData();
                string delimiter = DelimiterTypeConverter.ConvertToString(DelimiterTypes.Comma, true);
                if (delimiter == ";")
                {
                    ss += Language.Strings.FilterSemicolonFile;
                }
                else
                {
                    ss += Language.Strings.FilterCommaFile;
                }
                ss += "|";
                ss += Language.Strings.FilterTabTextFile;
                // The table-file filter uses the format string that matches the number of readable
                // extensions, from 1 to 4. With any other count, no table-file filter is offered.
                string[] extensions = pathUtils.ReadableStringTableExtensions;
                switch (extensions.Length)
                {
                    case 1:
                        ss += "|";
                        ss += String.Format(CultureInfo.InvariantCulture, Language.Strings.FilterTableFile, extensions);
                        break;
                    case 2:
                        ss += "|";
                        ss += String.Format(CultureInfo.InvariantCulture, Language.Strings.FilterTableFile2, extensions);
                        break;
                    case 3:
                        ss += "|";
                        ss += String.Format(CultureInfo.InvariantCulture, Language.Strings.FilterTableFile3, extensions);
                        break;
                    case 4:
                        ss += "|";
                        ss += String.Format(CultureInfo.InvariantCulture, Language.Strings.FilterTableFile4, extensions);
                        break;
                }
                dialog.FileName = String.Empty;
                dialog.Filter = ss;
                dialog.Title = Language.Strings.TitleImportTable;
                dialog.InitialDirectory = SavingProjectHelper.GetInitialDirectory();
                dialog.RestoreDirectory = true;
                DialogResult dialogResult = dialog.ShowDialog();
                if (dialogResult != DialogResult.OK)
                {
                    return;
                }
                sourceFilePath = dialog.FileName;
            }

            // Scans records 1 to RecordCountMax and stops at the first non-empty one; the result
            // decides whether the user is asked how to treat existing data. Example: if only
            // record 57 is filled, the loop stops at 57 and the dialog is shown.
            int recordCount = table.RecordCountMax;
            bool hasRegistrationData = false;
            for (int recordNo = 0; recordNo < recordCount; recordNo++)
            {
                StringTableRecord record = table.GetRecord(recordNo + 1);
                if (!record.IsEmpty)
                {
                    hasRegistrationData = true;
                    break;
                }
            }

            ProjectTableImportSettings importSettings = this.mProjectTable == null ? null : this.mProjectTable.ImportSettings;
            if (importSettings != null)
            {
                if (hasRegistrationData)
                {
                    // 既存データの扱いを選択
                    using (ImportExistingDataHandlingDialog dialog = new ImportExistingDataHandlingDialog(ImportExistingDataHandlingDialog.UsageTypes.StringTable))
                    {
                        dialog.ExistingDataHandling = importSettings.ExistingDataHandling;
                        // Canceling this dialog cancels the import. OK writes the chosen handling
                        // back into the project table's import settings, so it becomes the
                        // preselected choice next time.
                        DialogResult ret = dialog.ShowDialog();
                        if (ret != DialogResult.OK)
                        {
                            return;
                        }
                        importSettings.ExistingDataHandling = dialog.ExistingDataHandling;
                    }
                }
            }
            Cursor.Current = Cursors.WaitCursor;

            TableImportException exception;
            try
            {
                DataGridViewSortState oldState = this.GetSortState();
                DataGridViewSortState newState = new DataGridViewSortState();
                DataGridViewCell topCell;
                // 上に表示されている行を取得
                if (this.dataGridViewTable.Rows.Count > 0 && this.dataGridViewTable.Columns.Count > 0)
                {
                    topCell = this.dataGridViewTable[0, 0];
                }
                else
                {
                    topCell = null;
                }

                try
                {
                    // Import is given the existing-data handling stored in importSettings. The
                    // rest follows the same pattern as the SD card import.
                    exception = table.Import(sourceFilePath, importSettings.ExistingDataHandling, topCell, oldState, newState);
                }
                finally
                {
                    this.SetSortState(newState);
                    this.RefreshGrid(true);
                    // 上に表示されていた行を選択する
                    if (topCell != null)
                    {
                        this.dataGridViewTable.CurrentCell = topCell;
                        if (!this.dataGridViewTable.CurrentCell.Displayed)
                        {
                            this.dataGridViewTable.CurrentCell = this.dataGridViewTable.FirstDisplayedCell;
                            dataGridViewTable.CurrentCell = topCell;
                        }
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            if (exception != null)
            {
                StringTableEntryDialog.ShowTableImportErrorDialog(exception);
            }
        }

        /// <summary>
        /// テーブルファイルを保存処理を行い、成功した場合は<code>true</code>を、失敗した場合は<code>false</code>を返す。
        /// </summary>
        /// <returns>成功した場合は<code>true</code></returns>
        private bool Save()
        {
            // Order matters: every cell is checked first, then duplicate registration numbers,
            // then the table or project is written. When a check fails, CheckAllData has already
            // moved the current cell to the bad cell before the warning is shown.
            bool isSaved;
            try
            {
                CheckAllData();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            StringTable table = this.CurrentTable;
            // A nonzero result is the record number of a duplicate, and the grid shows its
            // registration cell. OK continues saving with the duplicate in place; Cancel returns
            // false and puts focus in the grid.
            int duplicateRecordNo = table.CheckDuplicateRegisterNo();
            if (duplicateRecordNo != 0)
            {
                this.dataGridViewTable.CurrentCell = this.dataGridViewTable[ 0, duplicateRecordNo - 1 ];
                if (!this.dataGridViewTable.CurrentCell.Displayed)
                {
                    this.dataGridViewTable.CurrentCell = this.dataGridViewTable.FirstDisplayedCell;
                    this.dataGridViewTable.CurrentCell = this.dataGridViewTable[ 0, duplicateRecordNo - 1 ];
                }
                DialogResult dialogResult = MessageBox.Show(
                    Language.MessageString.DuplicateTableRegistrationNo,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning
                );
                if (dialogResult == DialogResult.Cancel)
                {
                    this.dataGridViewTable.Select();
                    return false;
                }
            }
            ProjectItemFinder finder = mProjectTable.ProjectFinder;
            if (finder == null)
            {
                return false;
            }
            bool hasTable = false;
            // Checks whether this project table is already in the project's table list; if it is
            // not, it is added before saving.
            foreach (ProjectTable projectTable in finder.Tables)
            {
                if (this.mProjectTable == projectTable)
                {
                    hasTable = true;
                    break;
                }
            }
            Project project = finder.Project;
            // For a saved project, only this table is written. An unsaved project has to be saved
            // as a whole, which the user confirms first; SaveAll returning 0 counts as success.
            // progress is the owner form when it implements IProgress, and null otherwise.
            if (project.IsSaved)
            {
                if (!hasTable)
                {
                    project.AddTable(this.mProjectTable, true);
                }
                project.SaveTable(this.mProjectTable, true);
                isSaved = true;
            }
            else
            {
                DialogResult dialogResult = MessageBox.Show(
                    Language.MessageString.SaveProjectForTableFile,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question
                );
                if (dialogResult == DialogResult.OK)
                {
                    if (!hasTable)
                    {
                        project.AddTable(this.mProjectTable, true);
                    }
                    IProgress progress = this.Owner as IProgress;
                    int result = SavingProjectHelper.SaveAll(project, Project.SaveProjectType.Save, progress);
                    isSaved = (result == 0);
                }
                else
                {
                    isSaved = false;
                }
            }
            return isSaved;
        }

        /// <summary>
        /// Runs the table's record-count check, then checks every grid cell row by row, left to
        /// right. The first failing cell becomes the current cell and the grid gets focus, and the
        /// exception is rethrown for Save to show.
        /// </summary>
        private void CheckAllData()
        {
            StringTable table = this.CurrentTable;
            table.CheckRecordCount();
            int rowCount = this.dataGridViewTable.Rows.Count;
            int columnCount = this.dataGridViewTable.Columns.Count;
            for (int row = 0; row < rowCount; row++)
            {
                for (int column = 0; column < columnCount; column++)
                {
                    try
                    {
                        object valueTmp = this.dataGridViewTable[column, row].Value;
                        string value = Convert.ToString(valueTmp, CultureInfo.InvariantCulture);
                        if(column == this.dataGridViewTextBoxColumnNo.Index)
                            table.CheckRegistrationNo(value, true);
                        else
                        {
                            int tableNo = GetTableNoOfColumn(column);
                            table.CheckValue(value, tableNo);
                        }
                    }
                    catch
                    {
                        this.dataGridViewTable.CurrentCell = this.dataGridViewTable[column, row];
                        if (!this.dataGridViewTable.CurrentCell.Displayed)
                        {
                            this.dataGridViewTable.CurrentCell = this.dataGridViewTable.FirstDisplayedCell;
                            this.dataGridViewTable.CurrentCell = this.dataGridViewTable[column, row];
                        }
                        this.dataGridViewTable.Select();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a grid column to the table number used for value checks. Column 0, or a negative
        /// index, gives 0. A data column uses the user table info for this table, or failing that
        /// the system table info, and returns the No of table column columnIndex - 1, or 0 past the
        /// end. Without any column info it returns the table's own number. Example: grid column 2
        /// returns TableColumns[1].No.
        /// </summary>
        private int GetTableNoOfColumn(int columnIndex)
        {
            int tableNo;
            if (columnIndex <= 0)
            {
                tableNo = 0;
            }
            else
            {
                int tableNoOfTable = this.mProjectTable.No;
                InputDeviceInfo inputDeviceInfo = this.mProjectTable.InputDeviceInfo;
                InputDeviceUserTableInfo userTableInfo;
                InputDeviceSystemTableInfo systemTableInfo;
                if (inputDeviceInfo == null)
                {
                    userTableInfo = null;
                    systemTableInfo = null;
                }
                else
                {
                    InputDeviceTableInfo tableInfo = inputDeviceInfo.TableInfo;
                    userTableInfo = tableInfo.GetUserTable(tableNoOfTable);
                    systemTableInfo = tableInfo.GetSystemTable(tableNoOfTable);
                }
                IList<InputDeviceTableColumnInfo> tableColumns;
                if (userTableInfo != null)
                {
                    tableColumns = userTableInfo.TableColumns;
                }
                else if (systemTableInfo != null)
                {
                    tableColumns = systemTableInfo.TableColumns;
                }
                else
                {
                    tableColumns = null;
                }
                if (tableColumns == null)
                {
                    tableNo = tableNoOfTable;
                }
                else
                {
                    int tableColumnIndex = columnIndex - 1;
                    if (tableColumnIndex < tableColumns.Count)
                    {
                        tableNo = tableColumns[tableColumnIndex].No;
                    }
                    else
                    {
                        tableNo = 0;
                    }
                }
            }
            return tableNo;
        }

        /// <summary>
        /// 並び替え状態を取得する。
        /// </summary>
        /// <returns>並び替え状態を示すオブジェクト</returns>
        private DataGridViewSortState GetSortState()
        {
            // Returns the first column that shows a sort glyph, with its order, or a state with no
            // column when nothing is sorted.
            DataGridViewSortState sortState = new DataGridViewSortState();

            SortOrder order;
            // 並び替えが指定されている列を取得
            foreach (DataGridViewColumn column in this.dataGridViewTable.Columns)
            {
                order = column.HeaderCell.SortGlyphDirection;
                if (order != SortOrder.None)
                {
                    sortState.Column = column;
                    sortState.Order = order;
                    break;
                }
            }
            return sortState;
        }

        /// <summary>
        /// 並び替え状態を設定する。
        /// </summary>
        /// <param name="sortState">設定する並び替え状態</param>
        private void SetSortState(DataGridViewSortState sortState)
        {
            // A null state is ignored. The glyph is shown only on sortState.Column and cleared on
            // every other column, so a state whose column is null clears all glyphs.
            if (sortState == null)
            {
                return;
            }
            foreach (DataGridViewColumn column in this.dataGridViewTable.Columns)
            {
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
        /// [テーブル入力内容]行の高さを自動調整する。
        /// </summary>
        private void AutoResizeRowHeight()
        {
            // Resizes only displayed rows; RowStateChanged handles rows that scroll into view
            // later.
            foreach (DataGridViewRow row in this.dataGridViewTable.Rows)
            {
                if (row.Displayed)
                {
                    this.AutoResizeRowHeight(row);
                }
            }
        }

        /// <summary>
        /// [テーブル入力内容]行の高さを自動調整する。
        /// </summary>
        /// <param name="row">高さを自動調整する行</param>
        private void AutoResizeRowHeight(DataGridViewRow row)
        {
            // needsUnregister keeps the flag's value on entry. The outermost call, where the flag
            // was false, detaches RowHeightChanged and later, in finally, restores the flag and
            // reattaches the handler, so heights set here are not stored as user heights.
            bool needsUnregister = this.mAutoResizingRowHeight;
            if(!this.mAutoResizingRowHeight)
            {
                this.dataGridViewTable.RowHeightChanged -= new DataGridViewRowEventHandler(this.dataGridViewTable_RowHeightChanged);
            }
            this.mAutoResizingRowHeight = true;
            try
            {
                StringTableRecord record = this.CurrentTable == null ? null : this.CurrentTable.GetRecord(row.Index + 1);
                // A stored height of 0 or more is an explicit height recorded by RowHeightChanged.
                // A value of -1 or a missing record means the row is sized to its content. Any
                // exception during resizing is ignored by the empty catch.
                int height = record == null ? -1 : record.DisplayRowHeight;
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
                this.mAutoResizingRowHeight = needsUnregister;
                if(!this.mAutoResizingRowHeight)
                {
                    this.dataGridViewTable.RowHeightChanged += new DataGridViewRowEventHandler(this.dataGridViewTable_RowHeightChanged);
                }
            }
        }

        /// <summary>
        /// [項目挿入][項目削除]ボタンの使用可能状態を現在の状態に応じて更新。
        /// </summary>
        private void UpdateInsertDeleteRowsButton()
        {
            // Both buttons follow the same rules as the matching context menu items.
            this.buttonInsertRows.Enabled = this.IsEnabledInsertRows;
            this.buttonDeleteRows.Enabled = this.IsEnabledDeleteRows;
        }

        /// <summary>
        /// 指定されたセルの値を設定する。
        /// </summary>
        /// <param name="editingCell">値を設定するセル</param>
        /// <param name="inputValue">入力するセルの文字列</param>
        private void SetCellValue(DataGridViewCell editingCell, string inputValue)
        {
            // Checks and writes one cell. Column 0 is checked as a registration number, and data
            // columns against their column's table number; a failed check throws before anything
            // changes. The table record is cloned, the clone is edited, and it goes to SetRecord
            // together with the edited cell only if it changed.
            StringTable table = this.CurrentTable;
            DataGridViewSortState oldSortState = this.GetSortState();
            if (editingCell.ColumnIndex == this.dataGridViewTextBoxColumnNo.Index)
            {
                table.CheckRegistrationNo(inputValue, true);
                StringTableRecord record = table.GetRecord(editingCell.RowIndex + 1);

                StringTableRecord newRecord = (StringTableRecord)record.Clone();
                // IsChanged is reset on the clone before the assignment and read after it, so
                // SetRecord runs only when the assignment marks the clone as changed.
                newRecord.IsChanged = false;
                newRecord.RegistrationNoString = inputValue;
                DataGridViewSortState newSortState = (DataGridViewSortState)oldSortState.Clone();
                // The sort glyph is dropped when the edited column is the sorted one, or when the
                // record switches between empty and non-empty, since either can break the shown
                // order. Example: if the grid is sorted by column 0 and a registration number is
                // edited, the new state has no column.
                if (oldSortState.Column != null)
                {
                    if (oldSortState.Column.Index == editingCell.ColumnIndex || record.IsEmpty != newRecord.IsEmpty)
                    {
                        newSortState.Column = null;
                        newSortState.Order = SortOrder.None;
                    }
                }
                if (newRecord.IsChanged)
                {
                    table.SetRecord(newRecord, editingCell, oldSortState, newSortState);
                    this.SetSortState(newSortState);
                }
            }
            else if (editingCell.ColumnIndex >= this.dataGridViewTextExColumnValue.Index)
            {
                int tableNo = this.GetTableNoOfColumn(editingCell.ColumnIndex);
                table.CheckValue(inputValue, tableNo);
                StringTableRecord record = table.GetRecord(editingCell.RowIndex + 1);

                StringTableRecord newRecord = (StringTableRecord)record.Clone();
                int columnCount = this.dataGridViewTable.Columns.Count;
                string[] dataStrings = new string[columnCount - 1];
                // Rebuilds the whole data array, sized to the grid's data columns. The edited
                // column gets the new text; the other columns keep the record's value, or an empty
                // string when the record has fewer fields. Example: with 3 data columns and data
                // [a, b], setting column 2 to x gives [a, x, ""].
                for (int n = this.dataGridViewTextExColumnValue.Index; n < columnCount; n++)
                {
                    if (editingCell.ColumnIndex == n)
                    {
                        dataStrings[n - 1] = inputValue;
                    }
                    else
                    {
                        string[] currentData = newRecord.Data;
                        if (n - 1 < currentData.Length)
                        {
                            dataStrings[n - 1] = currentData[n - 1];
                        }
                        else
                        {
                            dataStrings[n - 1] = String.Empty;
                        }
                    }
                }
                newRecord.IsChanged = false;
                newRecord.Data = dataStrings;

                DataGridViewSortState newSortState = (DataGridViewSortState)oldSortState.Clone();
                if (oldSortState.Column != null)
                {
                    if (oldSortState.Column.Index == editingCell.ColumnIndex || record.IsEmpty != newRecord.IsEmpty)
                    {
                        newSortState.Column = null;
                        newSortState.Order = SortOrder.None;
                    }
                }
                if (newRecord.IsChanged)
                {
                    table.SetRecord(newRecord, editingCell, oldSortState, newSortState);
                    this.SetSortState(newSortState);
                }
            }
        }

        /// <summary>
        /// 指定されたセルの値を設定する。
        /// </summary>
        /// <param name="inputValues">入力するセルと文字列の組</param>
        private void SetCellValue(IDictionary<DataGridViewCell, string> inputValues)
        {
            // Batch form used by ReplaceAll. Edits are merged into one clone per record number, so
            // two replaced cells in the same row produce one changed record, and all changed
            // records go to a single SetRecord call without a cell.
            StringTable table = this.CurrentTable;
            DataGridViewSortState oldSortState = this.GetSortState();
            DataGridViewSortState newSortState = (DataGridViewSortState)oldSortState.Clone();
            Dictionary<int, StringTableRecord> recordsTemp = new Dictionary<int, StringTableRecord>();
            foreach (DataGridViewCell editingCell in inputValues.Keys)
            {
                string inputValue = inputValues[editingCell];
                // record is the unmodified table record; comparing its emptiness with the clone's
                // decides whether the sort glyph is dropped.
                StringTableRecord record = table.GetRecord(editingCell.RowIndex + 1);
                if (!recordsTemp.ContainsKey(editingCell.RowIndex + 1))
                {
                    StringTableRecord newRecord = (StringTableRecord)record.Clone();
                    newRecord.IsChanged = false;
                    recordsTemp[editingCell.RowIndex + 1] = newRecord;
                }
                StringTableRecord recordTemp = recordsTemp[editingCell.RowIndex + 1];
                if (editingCell.ColumnIndex == this.dataGridViewTextBoxColumnNo.Index)
                {
                    recordTemp.IsChanged = false;
                    recordTemp.RegistrationNoString = inputValue;
                    if (oldSortState.Column != null && (oldSortState.Column.Index == editingCell.ColumnIndex || record.IsEmpty != recordTemp.IsEmpty))
                    {
                        newSortState.Column = null;
                        newSortState.Order = SortOrder.None;
                    }
                }
                else if (editingCell.ColumnIndex >= this.dataGridViewTextExColumnValue.Index)
                {
                    int columnCount = this.dataGridViewTable.Columns.Count;
                    string[] dataStrings = new string[columnCount - 1];
                    for (int n = this.dataGridViewTextExColumnValue.Index; n < columnCount; n++)
                    {
                        if (editingCell.ColumnIndex == n)
                        {
                            dataStrings[n - 1] = inputValue;
                        }
                        else
                        {
                            // Reads from the clone rather than the table record, so earlier edits
                            // to other columns of the same row are kept.
                            string[] currentData = recordTemp.Data;
                            if (n - 1 < currentData.Length)
                            {
                                dataStrings[n - 1] = currentData[n - 1];
                            }
                            else
                            {
                                dataStrings[n - 1] = String.Empty;
                            }
                        }
                    }
                    recordTemp.Data = dataStrings;
                    if (oldSortState.Column != null)
                    {
                        if (oldSortState.Column.Index == editingCell.ColumnIndex || record.IsEmpty != recordTemp.IsEmpty)
                        {
                            newSortState.Column = null;
                            newSortState.Order = SortOrder.None;
                        }
                    }
                }
            }

            List<StringTableRecord> records = new List<StringTableRecord>();
            foreach (StringTableRecord recordTemp in recordsTemp.Values)
            {
                // Records that the edits left unchanged are not sent.
                if (recordTemp.IsChanged)
                {
                    records.Add(recordTemp);
                }
            }
            if (records.Count > 0)
            {
                table.SetRecord(records, null, oldSortState, newSortState);
                this.SetSortState(newSortState);
            }
        }

        /// <summary>
        /// テーブル内容を取り直して、再表示処理を行う。
        /// </summary>
        /// <param name="clearSelection">既存の選択状態をリセットする場合に<code>true</code></param>
        private void RefreshGrid(bool clearSelection)
        {
            // The row count is the larger of the table's capacity and its highest record number,
            // so records numbered beyond the capacity still get a row. Example: RecordCountMax 100
            // and MaxRecordNo 120 give 120 rows.
            StringTable table = this.CurrentTable;
            int gridRowCount = Math.Max(table.RecordCountMax, table.MaxRecordNo);
            this.dataGridViewTable.RowCount = gridRowCount; // RecordCountMaxとMaxRecordNoのどちらか大きいほう
            for (int row = 0; row < gridRowCount; row++)
            {
                this.RefreshGrid(row);
            }
            // Heights are recalculated once all values are in place, for displayed rows only.
            this.AutoResizeRowHeight();
            this.dataGridViewTable.SelectionChanged -= new EventHandler(this.dataGridViewTable_SelectionChanged);
            try
            {
                // Deselects only the rows in SelectedRows, that is, fully selected rows; single
                // selected cells stay selected.
                if (clearSelection)
                {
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
            this.UpdateInsertDeleteRowsButton();
        }

        /// <summary>
        /// 指定された行のテーブル内容を取り直して、再表示処理を行う。
        /// </summary>
        /// <param name="rowIndex">再表示する行番号</param>
        private void RefreshGrid(int rowIndex)
        {
            // The row header shows the record number, which is row index plus one. Column 0 gets
            // RegistrationNoString, and grid column n gets data[n - 1], or an empty string when
            // the record has fewer fields. Example: data [a, b] on a grid with three data columns
            // shows a, b and "".
            int recordNo = rowIndex + 1;
            this.dataGridViewTable.Rows[rowIndex].HeaderCell.Value = recordNo.ToString(CultureInfo.InvariantCulture);
            StringTableRecord record = this.CurrentTable.GetRecord(rowIndex + 1);
            this.dataGridViewTable[this.dataGridViewTextBoxColumnNo.Index, rowIndex].Value = record.RegistrationNoString;
            int columnCount = this.dataGridViewTable.Columns.Count;
            int startColumnIndex = this.dataGridViewTextExColumnValue.Index;
            string[] data = record.Data;
            for (int n = startColumnIndex; n < columnCount; n++)
            {
                if (data.Length > n - 1)
                {
                    this.dataGridViewTable[n, rowIndex].Value = data[n - 1];
                }
                else
                {
                    this.dataGridViewTable[n, rowIndex].Value = String.Empty;
                }
            }
        }

        /// <summary>
        /// アンドゥ／リドゥトランザクションに対して、選択状態と並び替え状態を切り替える。
        /// </summary>
        /// <param name="transaction">設定するアンドゥ／リドゥトランザクション</param>
        /// <param name="undo">切り替え対象の処理が[Undo]は<code>true</code>、[Redo]は<code>false</code></param>
        private void SetTransactionState(StringTableUndoTransaction transaction, bool undo)
        {
            // Restores the selection stored in the transaction: a single cell if there is one,
            // otherwise a set of rows. With rows, the one with the smallest index becomes the
            // current cell in column 0 before the rows are selected. Example: rows 5, 3 and 8 make
            // row 3 current.
            this.dataGridViewTable.SelectionChanged -= new EventHandler(this.dataGridViewTable_SelectionChanged);
            try
            {
                if (transaction.SelectedCell != null)
                {
                    this.dataGridViewTable.ClearSelection();
                    transaction.SelectedCell.Selected = true;
                    this.dataGridViewTable.CurrentCell = transaction.SelectedCell;
                    if (!this.dataGridViewTable.CurrentCell.Displayed)
                    {
                        this.dataGridViewTable.CurrentCell = this.dataGridViewTable.FirstDisplayedCell;
                        dataGridViewTable.CurrentCell = transaction.SelectedCell;
                    }
                }
                else if (transaction.SelectedRows != null)
                {
                    int topRowIndex = int.MaxValue;
                    foreach (DataGridViewRow row in transaction.SelectedRows)
                    {
                        topRowIndex = Math.Min(topRowIndex, row.Index);
                    }
                    if (topRowIndex < int.MaxValue && this.dataGridViewTable.Columns.Count > 0)
                    {
                        this.dataGridViewTable.CurrentCell = this.dataGridViewTable[0, topRowIndex];
                        if (!this.dataGridViewTable.CurrentCell.Displayed)
                        {
                            this.dataGridViewTable.CurrentCell = this.dataGridViewTable.FirstDisplayedCell;
                            dataGridViewTable.CurrentCell = this.dataGridViewTable[0, topRowIndex];
                        }
                    }
                    this.dataGridViewTable.ClearSelection();
                    foreach (DataGridViewRow row in transaction.SelectedRows)
                    {
                        row.Selected = true;
                    }
                }
                DataGridViewSortState state;
                // Undo shows the sort state from before the change, and redo shows the state after
                // it.
                if (undo)
                {
                    state = transaction.OldSortState;
                }
                else
                {
                    state = transaction.NewSortState;
                }
                this.SetSortState(state);
            }
            finally
            {
                this.dataGridViewTable.SelectionChanged += new EventHandler(this.dataGridViewTable_SelectionChanged);
            }
            this.UpdateInsertDeleteRowsButton();
        }

        /// <summary>
        /// Stores each column's width, and whether it wraps, under the column index as an invariant
        /// string key. Example: column 2 with width 150 is stored under key "2". This runs on every
        /// close attempt that gets past edit validation, even if the close is canceled afterwards.
        /// </summary>
        private void SaveDisplayStatus()
        {
            ProjectDataColumnSettings dataColumnSettings = this.mProjectTable.DataColumnSettings;
            for (int i = 0; i < this.dataGridViewTable.Columns.Count; i++)
            {
                DataGridViewColumn column = this.dataGridViewTable.Columns[i];
                string key = column.Index.ToString(CultureInfo.InvariantCulture);
                dataColumnSettings.SetDataColumnWidth(key, column.Width);
                bool value = column.DefaultCellStyle.WrapMode == DataGridViewTriState.True;
                dataColumnSettings.SetDataColumnWrapMode(key, value);
            }
        }

        /// <summary>
        /// 文字列テーブルインポート失敗時のダイアログを表示する。
        /// </summary>
        /// <param name="exception">文字列テーブルインポートで起こったエラーのリストを含む例外</param>
        public static void ShowTableImportErrorDialog(TableImportException exception)
        {
            // メッセージを一覧表示するテーブルを、プログラムから設定する
            DataTable dataTable = new DataTable();
            // Builds a three-column table for a MessageGridDialog: record number, severity icon
            // and message text. The icon column is typed Image and has an empty caption.
            dataTable.Locale = CultureInfo.InvariantCulture;
            dataTable.Columns.Add(Language.Strings.TableImportErrorNo);
            DataColumn errorCategoryColumn = dataTable.Columns.Add(Language.Strings.TableImportErrorCategory, typeof(Image));
            errorCategoryColumn.Caption = String.Empty;
            dataTable.Columns.Add(Language.Strings.TableImportErrorDescription);
            // System icons are scaled to 16 by 16, and the rows use these scaled copies. Each
            // bitmap is tagged with its label text in square brackets.
            Size imageSize = new Size(16, 16);
            Bitmap infoIcon = SystemIcons.Information.ToBitmap();
            Bitmap infoIconTemp = new Bitmap(infoIcon, imageSize);
            infoIcon.Tag = string.Format("[{0}]", Language.Strings.Information);
            infoIconTemp.Tag = string.Format("[{0}]", Language.Strings.Information);
            Bitmap warningIcon = SystemIcons.Warning.ToBitmap();
            Bitmap warningIconTemp = new Bitmap(warningIcon, imageSize);
            warningIcon.Tag = string.Format("[{0}]", Language.Strings.Warning);
            warningIconTemp.Tag = string.Format("[{0}]", Language.Strings.Warning);
            Bitmap errorIcon = SystemIcons.Error.ToBitmap();
            Bitmap errorIconTemp = new Bitmap(errorIcon, imageSize);
            errorIcon.Tag = string.Format("[{0}]", Language.Strings.Error);
            errorIconTemp.Tag = string.Format("[{0}]", Language.Strings.Error);
            int columnCount = dataTable.Columns.Count;
            foreach (TableImportException e in exception.InnerTableImportExceptions)
            {
                object[] rows = new object[columnCount];
                int columnIndex = 0;
                // A record number of 0 or less leaves the number cell empty, for messages not tied
                // to a record.
                int recordNo = e.RecordNo;
                if (recordNo > 0)
                {
                    rows[columnIndex] = recordNo.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    rows[columnIndex] = null;
                }
                columnIndex++;
                Bitmap icon;
                // Severity chooses the icon; an unrecognized severity leaves the icon cell empty.
                switch (e.Severity)
                {
                    case MessageSeverity.Information:
                        icon = infoIconTemp;
                        break;
                    case MessageSeverity.Warning:
                        icon = warningIconTemp;
                        break;
                    case MessageSeverity.Error:
                        icon = errorIconTemp;
                        break;
                    default:
                        icon = null;
                        break;
                }
                rows[columnIndex] = icon;
                columnIndex++;
                rows[columnIndex] = e.Message;
                columnIndex++;
                dataTable.Rows.Add(rows);
            }
            // The dialog is shown modally and disposed when it closes. The table is its data
            // source, and row headers are hidden.
            using (MessageGridDialog messageBox = new MessageGridDialog())
            {
                messageBox.Text = Language.Strings.TitleTableImportError;
                messageBox.DataSource = dataTable;
                messageBox.RowHeadersVisible = false;
                messageBox.ShowDialog();
            }
        }

        /// <summary>
        /// Every help route, whether the title-bar button, F1 or the help button, ends here with
        /// the same fixed help key.
        /// </summary>
        private static void ShowHelp()
        {
            DalleTro.Help.HelpInfo.ShowHelp("StringTableEntryDialog");
        }
    }
}
