namespace SylaRio
{
    partial class StringTableEntryDialog
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StringTableEntryDialog));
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
            this.dataGridViewTable = new SylaRio.DataGridViewEx();
            this.dataGridViewTextBoxColumnNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextExColumnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonSearch = new System.Windows.Forms.Button();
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
            this.buttonClose.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.buttonClose.Name = "buttonClose";
            this.toolTip.SetToolTip(this.buttonClose, global::SylaRio.Language.Strings.EmptyString);
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonInsertRows
            // 
            resources.ApplyResources(this.buttonInsertRows, "buttonInsertRows");
            this.buttonInsertRows.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.buttonInsertRows.Name = "buttonInsertRows";
            this.toolTip.SetToolTip(this.buttonInsertRows, global::SylaRio.Language.Strings.EmptyString);
            this.buttonInsertRows.UseVisualStyleBackColor = true;
            this.buttonInsertRows.Click += new System.EventHandler(this.buttonInsertRows_Click);
            // 
            // buttonDeleteRows
            // 
            resources.ApplyResources(this.buttonDeleteRows, "buttonDeleteRows");
            this.buttonDeleteRows.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.buttonDeleteRows.Name = "buttonDeleteRows";
            this.toolTip.SetToolTip(this.buttonDeleteRows, global::SylaRio.Language.Strings.EmptyString);
            this.buttonDeleteRows.UseVisualStyleBackColor = true;
            this.buttonDeleteRows.Click += new System.EventHandler(this.buttonDeleteRows_Click);
            // 
            // buttonExport
            // 
            resources.ApplyResources(this.buttonExport, "buttonExport");
            this.buttonExport.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.buttonExport.Name = "buttonExport";
            this.toolTip.SetToolTip(this.buttonExport, global::SylaRio.Language.Strings.EmptyString);
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonImport
            // 
            resources.ApplyResources(this.buttonImport, "buttonImport");
            this.buttonImport.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.buttonImport.Name = "buttonImport";
            this.toolTip.SetToolTip(this.buttonImport, global::SylaRio.Language.Strings.EmptyString);
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // contextMenuStripTable
            // 
            resources.ApplyResources(this.contextMenuStripTable, "contextMenuStripTable");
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
            this.toolTip.SetToolTip(this.contextMenuStripTable, global::SylaRio.Language.Strings.EmptyString);
            this.contextMenuStripTable.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripTable_Opening);
            // 
            // toolStripMenuItemUndo
            // 
            resources.ApplyResources(this.toolStripMenuItemUndo, "toolStripMenuItemUndo");
            this.toolStripMenuItemUndo.Image = global::SylaRio.Properties.Resources.MenuUndo;
            this.toolStripMenuItemUndo.Name = "toolStripMenuItemUndo";
            this.toolStripMenuItemUndo.Click += new System.EventHandler(this.toolStripMenuItemUndo_Click);
            // 
            // toolStripMenuItemRedo
            // 
            resources.ApplyResources(this.toolStripMenuItemRedo, "toolStripMenuItemRedo");
            this.toolStripMenuItemRedo.Image = global::SylaRio.Properties.Resources.MenuRedo;
            this.toolStripMenuItemRedo.Name = "toolStripMenuItemRedo";
            this.toolStripMenuItemRedo.Click += new System.EventHandler(this.toolStripMenuItemRedo_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripMenuItemCut
            // 
            resources.ApplyResources(this.toolStripMenuItemCut, "toolStripMenuItemCut");
            this.toolStripMenuItemCut.Image = global::SylaRio.Properties.Resources.MenuCut;
            this.toolStripMenuItemCut.Name = "toolStripMenuItemCut";
            this.toolStripMenuItemCut.Click += new System.EventHandler(this.toolStripMenuItemCut_Click);
            // 
            // toolStripMenuItemCopy
            // 
            resources.ApplyResources(this.toolStripMenuItemCopy, "toolStripMenuItemCopy");
            this.toolStripMenuItemCopy.Image = global::SylaRio.Properties.Resources.MenuCopy;
            this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
            this.toolStripMenuItemCopy.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
            // 
            // toolStripMenuItemPaste
            // 
            resources.ApplyResources(this.toolStripMenuItemPaste, "toolStripMenuItemPaste");
            this.toolStripMenuItemPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
            this.toolStripMenuItemPaste.Click += new System.EventHandler(this.toolStripMenuItemPaste_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // toolStripMenuItemInsertRows
            // 
            resources.ApplyResources(this.toolStripMenuItemInsertRows, "toolStripMenuItemInsertRows");
            this.toolStripMenuItemInsertRows.Name = "toolStripMenuItemInsertRows";
            this.toolStripMenuItemInsertRows.Click += new System.EventHandler(this.toolStripMenuItemInsertRows_Click);
            // 
            // toolStripMenuItemDeleteRows
            // 
            resources.ApplyResources(this.toolStripMenuItemDeleteRows, "toolStripMenuItemDeleteRows");
            this.toolStripMenuItemDeleteRows.Name = "toolStripMenuItemDeleteRows";
            this.toolStripMenuItemDeleteRows.Click += new System.EventHandler(this.toolStripMenuItemDeleteRows_Click);
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // toolStripMenuItemWordWrap
            // 
            resources.ApplyResources(this.toolStripMenuItemWordWrap, "toolStripMenuItemWordWrap");
            this.toolStripMenuItemWordWrap.Name = "toolStripMenuItemWordWrap";
            this.toolStripMenuItemWordWrap.Click += new System.EventHandler(this.toolStripMenuItemWordWrap_Click);
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.buttonHelp.FlatAppearance.BorderSize = 0;
            this.buttonHelp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Highlight;
            this.buttonHelp.Image = global::SylaRio.Properties.Resources.MenuShowHelp;
            this.buttonHelp.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.TabStop = false;
            this.toolTip.SetToolTip(this.buttonHelp, resources.GetString("buttonHelp.ToolTip"));
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // toolTip
            // 
            this.toolTip.ShowAlways = true;
            // 
            // dataGridViewTable
            // 
            resources.ApplyResources(this.dataGridViewTable, "dataGridViewTable");
            this.dataGridViewTable.AllowUserToAddRows = false;
            this.dataGridViewTable.AllowUserToDeleteRows = false;
            this.dataGridViewTable.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridViewTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumnNo,
            this.dataGridViewTextExColumnValue});
            this.dataGridViewTable.ContextMenuStrip = this.contextMenuStripTable;
            this.dataGridViewTable.Name = "dataGridViewTable";
            this.toolTip.SetToolTip(this.dataGridViewTable, global::SylaRio.Language.Strings.EmptyString);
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
            this.dataGridViewTextBoxColumnNo.ToolTipText = global::SylaRio.Language.Strings.EmptyString;
            // 
            // dataGridViewTextExColumnValue
            // 
            resources.ApplyResources(this.dataGridViewTextExColumnValue, "dataGridViewTextExColumnValue");
            this.dataGridViewTextExColumnValue.Name = "dataGridViewTextExColumnValue";
            this.dataGridViewTextExColumnValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextExColumnValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewTextExColumnValue.ToolTipText = global::SylaRio.Language.Strings.EmptyString;
            // 
            // buttonSearch
            // 
            resources.ApplyResources(this.buttonSearch, "buttonSearch");
            this.buttonSearch.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.buttonSearch.Name = "buttonSearch";
            this.toolTip.SetToolTip(this.buttonSearch, global::SylaRio.Language.Strings.EmptyString);
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewTextBoxColumn1.ToolTipText = global::SylaRio.Language.Strings.EmptyString;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewTextBoxColumn2.ToolTipText = global::SylaRio.Language.Strings.EmptyString;
            // 
            // StringTableEntryDialog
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
            this.Name = "StringTableEntryDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolTip.SetToolTip(this, global::SylaRio.Language.Strings.EmptyString);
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

        #endregion

        private SylaRio.DataGridViewEx dataGridViewTable;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonInsertRows;
        private System.Windows.Forms.Button buttonDeleteRows;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTable;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUndo;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCut;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemInsertRows;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDeleteRows;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextExColumnValue;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWordWrap;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.Button buttonSearch;
    }
}
