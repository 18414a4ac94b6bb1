namespace SylaRio
{
    partial class PresetTableDataEntryDialog
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposedメソッドをオーバーライドして生成されたコードを破棄します。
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
        /// コントロールを作成し、配置して、イベントハンドラを結び付けます。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStripPresetTableData = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonList = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorEditableOnConsole = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelEditableOnConsole = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelDataCount = new System.Windows.Forms.ToolStripLabel();
            this.labelLayout = new System.Windows.Forms.Label();
            this.comboBoxLayout = new System.Windows.Forms.ComboBox();
            this.labelDeliveryDestination = new System.Windows.Forms.Label();
            this.comboBoxDeliveryDestination = new System.Windows.Forms.ComboBox();
            this.dataGridViewPresetTableData = new DataGridViewPreset();
            this.contextMenuStripPresetTableData = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemWordWrap = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panelNavigator = new System.Windows.Forms.Panel();
            this.bindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.groupBoxEdit = new System.Windows.Forms.GroupBox();
            this.buttonCut = new System.Windows.Forms.Button();
            this.buttonCopy = new System.Windows.Forms.Button();
            this.buttonPaste = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonDataCheck = new System.Windows.Forms.Button();
            this.buttonSimplePreview = new System.Windows.Forms.Button();
            this.buttonPreviewTest = new System.Windows.Forms.Button();
            this.buttonDump = new System.Windows.Forms.Button();
            this.buttonOutputData = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripPresetTableData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPresetTableData)).BeginInit();
            this.contextMenuStripPresetTableData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.panelNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator)).BeginInit();
            this.bindingNavigator.SuspendLayout();
            this.groupBoxEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripPresetTableData
            // 
            this.toolStripPresetTableData.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonList,
            this.toolStripButtonPage,
            this.toolStripSeparatorEditableOnConsole,
            this.toolStripLabelEditableOnConsole,
            this.toolStripLabelDataCount});
            this.toolStripPresetTableData.Name = "toolStripPresetTableData";
            this.toolStripPresetTableData.TabIndex = 0;
            this.toolStripButtonList.Checked = true;
            this.toolStripButtonList.Name = "toolStripButtonList";
            this.toolStripButtonList.Text = "toolStripButtonList";
            this.toolStripButtonList.Click += new System.EventHandler(this.toolStripButtonList_Click);
            this.toolStripButtonPage.Name = "toolStripButtonPage";
            this.toolStripButtonPage.Text = "toolStripButtonPage";
            this.toolStripButtonPage.Click += new System.EventHandler(this.toolStripButtonPage_Click);
            this.toolStripSeparatorEditableOnConsole.Name = "toolStripSeparatorEditableOnConsole";
            this.toolStripLabelEditableOnConsole.Name = "toolStripLabelEditableOnConsole";
            this.toolStripLabelEditableOnConsole.Text = "toolStripLabelEditableOnConsole";
            this.toolStripLabelDataCount.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabelDataCount.Name = "toolStripLabelDataCount";
            // 
            // labelLayout / comboBoxLayout / labelDeliveryDestination / comboBoxDeliveryDestination
            // 
            this.labelLayout.AutoSize = true;
            this.labelLayout.Location = new System.Drawing.Point(12, 35);
            this.labelLayout.Name = "labelLayout";
            this.labelLayout.Text = "labelLayout";
            this.comboBoxLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLayout.Location = new System.Drawing.Point(150, 32);
            this.comboBoxLayout.Name = "comboBoxLayout";
            this.comboBoxLayout.Size = new System.Drawing.Size(250, 20);
            this.comboBoxLayout.TabIndex = 1;
            this.comboBoxLayout.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLayout_SelectionChangeCommitted);
            this.labelDeliveryDestination.AutoSize = true;
            this.labelDeliveryDestination.Location = new System.Drawing.Point(420, 35);
            this.labelDeliveryDestination.Name = "labelDeliveryDestination";
            this.labelDeliveryDestination.Text = "labelDeliveryDestination";
            this.comboBoxDeliveryDestination.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDeliveryDestination.Location = new System.Drawing.Point(580, 32);
            this.comboBoxDeliveryDestination.Name = "comboBoxDeliveryDestination";
            this.comboBoxDeliveryDestination.Size = new System.Drawing.Size(230, 20);
            this.comboBoxDeliveryDestination.TabIndex = 2;
            this.comboBoxDeliveryDestination.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDeliveryDestination_SelectionChangeCommitted);
            // 
            // dataGridViewPresetTableData
            // 
            this.dataGridViewPresetTableData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewPresetTableData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPresetTableData.ContextMenuStrip = this.contextMenuStripPresetTableData;
            this.dataGridViewPresetTableData.Location = new System.Drawing.Point(12, 62);
            this.dataGridViewPresetTableData.Name = "dataGridViewPresetTableData";
            this.dataGridViewPresetTableData.RowHeadersWidth = 60;
            this.dataGridViewPresetTableData.Size = new System.Drawing.Size(798, 458);
            this.dataGridViewPresetTableData.TabIndex = 3;
            this.dataGridViewPresetTableData.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPresetTableData_CellContentClick);
            this.dataGridViewPresetTableData.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPresetTableData_CellEndEdit);
            this.dataGridViewPresetTableData.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPresetTableData_CellEnter);
            this.dataGridViewPresetTableData.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPresetTableData_CellLeave);
            this.dataGridViewPresetTableData.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewPresetTableData_CellPainting);
            this.dataGridViewPresetTableData.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPresetTableData_CellValidated);
            this.dataGridViewPresetTableData.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewPresetTableData_CellValidating);
            this.dataGridViewPresetTableData.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPresetTableData_CellValueChanged);
            this.dataGridViewPresetTableData.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewPresetTableData_ColumnHeaderMouseClick);
            this.dataGridViewPresetTableData.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewPresetTableData_ColumnWidthChanged);
            this.dataGridViewPresetTableData.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewPresetTableData_EditingControlShowing);
            this.dataGridViewPresetTableData.RowHeightChanged += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridViewPresetTableData_RowHeightChanged);
            this.dataGridViewPresetTableData.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridViewPresetTableData_RowPostPaint);
            this.dataGridViewPresetTableData.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dataGridViewPresetTableData_RowStateChanged);
            this.dataGridViewPresetTableData.SelectionChanged += new System.EventHandler(this.dataGridViewPresetTableData_SelectionChanged);
            this.dataGridViewPresetTableData.PreviewProcessDialogKey += new System.Windows.Forms.KeyEventHandler(this.dataGridViewPresetTableData_PreviewProcessDialogKey);
            this.dataGridViewPresetTableData.PreviewProcessDataGridViewKey += new System.Windows.Forms.KeyEventHandler(this.dataGridViewPresetTableData_PreviewProcessDataGridViewKey);
            // 
            // contextMenuStripPresetTableData
            // 
            this.contextMenuStripPresetTableData.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCut,
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemPaste,
            this.toolStripMenuItemDelete,
            this.toolStripSeparator1,
            this.toolStripMenuItemWordWrap});
            this.contextMenuStripPresetTableData.Name = "contextMenuStripPresetTableData";
            this.contextMenuStripPresetTableData.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPresetTableData_Opening);
            this.toolStripMenuItemCut.Name = "toolStripMenuItemCut";
            this.toolStripMenuItemCut.Text = "toolStripMenuItemCut";
            this.toolStripMenuItemCut.Click += new System.EventHandler(this.toolStripMenuItemCut_Click);
            this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
            this.toolStripMenuItemCopy.Text = "toolStripMenuItemCopy";
            this.toolStripMenuItemCopy.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
            this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
            this.toolStripMenuItemPaste.Text = "toolStripMenuItemPaste";
            this.toolStripMenuItemPaste.Click += new System.EventHandler(this.toolStripMenuItemPaste_Click);
            this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            this.toolStripMenuItemDelete.Text = "toolStripMenuItemDelete";
            this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripMenuItemWordWrap.Name = "toolStripMenuItemWordWrap";
            this.toolStripMenuItemWordWrap.Text = "toolStripMenuItemWordWrap";
            this.toolStripMenuItemWordWrap.Click += new System.EventHandler(this.toolStripMenuItemWordWrap_Click);
            // 
            // bindingSource
            // 
            this.bindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.bindingSource_ListChanged);
            this.bindingSource.PositionChanged += new System.EventHandler(this.bindingSource_PositionChanged);
            // 
            // panelNavigator / bindingNavigator (ページモードで表示)
            // 
            this.panelNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelNavigator.Controls.Add(this.bindingNavigator);
            this.panelNavigator.Location = new System.Drawing.Point(12, 530);
            this.panelNavigator.Name = "panelNavigator";
            this.panelNavigator.Size = new System.Drawing.Size(420, 58);
            this.panelNavigator.TabIndex = 4;
            this.panelNavigator.Visible = false;
            this.bindingNavigator.AddNewItem = this.bindingNavigatorAddNewItem;
            this.bindingNavigator.BindingSource = this.bindingSource;
            this.bindingNavigator.CountItem = this.bindingNavigatorCountItem;
            this.bindingNavigator.DeleteItem = this.bindingNavigatorDeleteItem;
            this.bindingNavigator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2,
            this.bindingNavigatorAddNewItem,
            this.bindingNavigatorDeleteItem,
            this.toolStripButton1});
            this.bindingNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bindingNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bindingNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bindingNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bindingNavigator.Name = "bindingNavigator";
            this.bindingNavigator.PositionItem = this.bindingNavigatorPositionItem;
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.Text = "|<";
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.Text = "<";
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(50, 23);
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Text = "/ {0}";
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.Text = ">";
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.Text = ">|";
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
            this.bindingNavigatorAddNewItem.Text = "+";
            this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
            this.bindingNavigatorDeleteItem.Text = "x";
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Visible = false;
            // 
            // groupBoxEdit (一覧モードで表示)
            // 
            this.groupBoxEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxEdit.Controls.Add(this.buttonCut);
            this.groupBoxEdit.Controls.Add(this.buttonCopy);
            this.groupBoxEdit.Controls.Add(this.buttonPaste);
            this.groupBoxEdit.Controls.Add(this.buttonDelete);
            this.groupBoxEdit.Location = new System.Drawing.Point(12, 530);
            this.groupBoxEdit.Name = "groupBoxEdit";
            this.groupBoxEdit.Size = new System.Drawing.Size(420, 58);
            this.groupBoxEdit.TabIndex = 5;
            this.groupBoxEdit.TabStop = false;
            this.groupBoxEdit.Text = "groupBoxEdit";
            this.buttonCut.Location = new System.Drawing.Point(8, 22);
            this.buttonCut.Name = "buttonCut";
            this.buttonCut.Size = new System.Drawing.Size(96, 25);
            this.buttonCut.TabIndex = 0;
            this.buttonCut.Text = "buttonCut";
            this.buttonCut.Click += new System.EventHandler(this.buttonCut_Click);
            this.buttonCopy.Location = new System.Drawing.Point(110, 22);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(96, 25);
            this.buttonCopy.TabIndex = 1;
            this.buttonCopy.Text = "buttonCopy";
            this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
            this.buttonPaste.Location = new System.Drawing.Point(212, 22);
            this.buttonPaste.Name = "buttonPaste";
            this.buttonPaste.Size = new System.Drawing.Size(96, 25);
            this.buttonPaste.TabIndex = 2;
            this.buttonPaste.Text = "buttonPaste";
            this.buttonPaste.Click += new System.EventHandler(this.buttonPaste_Click);
            this.buttonDelete.Location = new System.Drawing.Point(314, 22);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(96, 25);
            this.buttonDelete.TabIndex = 3;
            this.buttonDelete.Text = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // 右側のボタン
            // 
            System.Windows.Forms.Button[] rightButtons = new System.Windows.Forms.Button[] {
            this.buttonSearch, this.buttonImport, this.buttonExport, this.buttonDataCheck, this.buttonSimplePreview,
            this.buttonPreviewTest, this.buttonDump, this.buttonOutputData, this.buttonHelp};
            string[] rightButtonNames = new string[] {
            "buttonSearch", "buttonImport", "buttonExport", "buttonDataCheck", "buttonSimplePreview",
            "buttonPreviewTest", "buttonDump", "buttonOutputData", "buttonHelp"};
            for (int i = 0; i < rightButtons.Length; i++)
            {
                rightButtons[i].Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
                rightButtons[i].Location = new System.Drawing.Point(822, 62 + i * 32);
                rightButtons[i].Name = rightButtonNames[i];
                rightButtons[i].Size = new System.Drawing.Size(150, 25);
                rightButtons[i].TabIndex = 6 + i;
                rightButtons[i].Text = rightButtonNames[i];
                rightButtons[i].UseVisualStyleBackColor = true;
            }
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            this.buttonDataCheck.Click += new System.EventHandler(this.buttonDataCheck_Click);
            this.buttonSimplePreview.Click += new System.EventHandler(this.buttonSimplePreview_Click);
            this.buttonPreviewTest.Click += new System.EventHandler(this.buttonPreviewTest_Click);
            this.buttonDump.Click += new System.EventHandler(this.buttonDump_Click);
            this.buttonOutputData.Click += new System.EventHandler(this.buttonOutputData_Click);
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(822, 555);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(150, 25);
            this.buttonClose.TabIndex = 15;
            this.buttonClose.Text = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // PresetTableDataEntryDialog
            // 
            this.ClientSize = new System.Drawing.Size(984, 600);
            this.Controls.Add(this.dataGridViewPresetTableData);
            this.Controls.Add(this.labelLayout);
            this.Controls.Add(this.comboBoxLayout);
            this.Controls.Add(this.labelDeliveryDestination);
            this.Controls.Add(this.comboBoxDeliveryDestination);
            this.Controls.Add(this.panelNavigator);
            this.Controls.Add(this.groupBoxEdit);
            this.Controls.AddRange(rightButtons);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.toolStripPresetTableData);
            this.MinimizeBox = false;
            this.Name = "PresetTableDataEntryDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PresetTableDataEntryDialog";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PresetTableDataEntryDialog_FormClosing);
            this.Load += new System.EventHandler(this.PresetTableDataEntryDialog_Load);
            this.toolStripPresetTableData.ResumeLayout(false);
            this.toolStripPresetTableData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPresetTableData)).EndInit();
            this.contextMenuStripPresetTableData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator)).EndInit();
            this.bindingNavigator.ResumeLayout(false);
            this.bindingNavigator.PerformLayout();
            this.panelNavigator.ResumeLayout(false);
            this.panelNavigator.PerformLayout();
            this.groupBoxEdit.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.ToolStripButton bindingNavigatorDeleteItem;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStrip toolStripPresetTableData;
        private System.Windows.Forms.ToolStripLabel toolStripLabelDataCount;
        private System.Windows.Forms.ToolStripButton toolStripButtonList;
        private System.Windows.Forms.ToolStripButton toolStripButtonPage;
        private System.Windows.Forms.ToolStripButton bindingNavigatorAddNewItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.BindingNavigator bindingNavigator;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.Panel panelNavigator;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonCopy;
        private System.Windows.Forms.Button buttonPaste;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.Button buttonCut;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox groupBoxEdit;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripPresetTableData;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCut;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPaste;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelete;
        private DataGridViewPreset dataGridViewPresetTableData;
        private System.Windows.Forms.Button buttonDataCheck;
        private System.Windows.Forms.Button buttonSimplePreview;
        private System.Windows.Forms.Button buttonPreviewTest;
        private System.Windows.Forms.Button buttonOutputData;
        private System.Windows.Forms.Button buttonDump;
        private System.Windows.Forms.Label labelLayout;
        private System.Windows.Forms.ComboBox comboBoxLayout;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWordWrap;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorEditableOnConsole;
        private System.Windows.Forms.ToolStripLabel toolStripLabelEditableOnConsole;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.Label labelDeliveryDestination;
        private System.Windows.Forms.ComboBox comboBoxDeliveryDestination;
    }
}
