namespace SylaRio
{
    partial class ConditionTableDialog
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionTableDialog));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonInsertRows = new System.Windows.Forms.Button();
            this.buttonDeleteRows = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.contextMenuStripConditionTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewConditionTable = new SylaRio.DataGridViewEx();
            this.dataGridViewComboBoxColumnFieldName = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumnJudgmentFormatType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumnCondition = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumnJudgmentValueType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumnJudgmentValue1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnJudgmentValue2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumnAction = new System.Windows.Forms.DataGridViewButtonColumn();
            this.contextMenuStripConditionTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConditionTable)).BeginInit();
            this.SuspendLayout();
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
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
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
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonUp
            // 
            resources.ApplyResources(this.buttonUp, "buttonUp");
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            resources.ApplyResources(this.buttonDown, "buttonDown");
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // contextMenuStripConditionTable
            // 
            this.contextMenuStripConditionTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCut,
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemPaste});
            this.contextMenuStripConditionTable.Name = "contextMenuStripConditionTable";
            resources.ApplyResources(this.contextMenuStripConditionTable, "contextMenuStripConditionTable");
            this.contextMenuStripConditionTable.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripConditionTable_Opening);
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
            // dataGridViewConditionTable
            // 
            this.dataGridViewConditionTable.AllowUserToAddRows = false;
            this.dataGridViewConditionTable.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dataGridViewConditionTable, "dataGridViewConditionTable");
            this.dataGridViewConditionTable.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridViewConditionTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewConditionTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewComboBoxColumnFieldName,
            this.dataGridViewComboBoxColumnJudgmentFormatType,
            this.dataGridViewComboBoxColumnCondition,
            this.dataGridViewComboBoxColumnJudgmentValueType,
            this.dataGridViewTextBoxColumnJudgmentValue1,
            this.dataGridViewTextBoxColumnJudgmentValue2,
            this.dataGridViewButtonColumnAction});
            this.dataGridViewConditionTable.ContextMenuStrip = this.contextMenuStripConditionTable;
            this.dataGridViewConditionTable.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewConditionTable.Name = "dataGridViewConditionTable";
            this.dataGridViewConditionTable.RowTemplate.Height = 21;
            this.dataGridViewConditionTable.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewConditionTable_CellBeginEdit);
            this.dataGridViewConditionTable.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewConditionTable_CellContentClick);
            this.dataGridViewConditionTable.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCondtionTable_CellValidated);
            this.dataGridViewConditionTable.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewCondtionTable_CellValidating);
            this.dataGridViewConditionTable.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewConditionTable_ColumnWidthChanged);
            this.dataGridViewConditionTable.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewConditionTable_DataError);
            this.dataGridViewConditionTable.SelectionChanged += new System.EventHandler(this.dataGridViewConditionTable_SelectionChanged);
            // 
            // dataGridViewComboBoxColumnFieldName
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.dataGridViewComboBoxColumnFieldName.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewComboBoxColumnFieldName.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumnFieldName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewComboBoxColumnFieldName, "dataGridViewComboBoxColumnFieldName");
            this.dataGridViewComboBoxColumnFieldName.Name = "dataGridViewComboBoxColumnFieldName";
            // 
            // dataGridViewComboBoxColumnJudgmentFormatType
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.dataGridViewComboBoxColumnJudgmentFormatType.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewComboBoxColumnJudgmentFormatType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumnJudgmentFormatType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewComboBoxColumnJudgmentFormatType, "dataGridViewComboBoxColumnJudgmentFormatType");
            this.dataGridViewComboBoxColumnJudgmentFormatType.Name = "dataGridViewComboBoxColumnJudgmentFormatType";
            this.dataGridViewComboBoxColumnJudgmentFormatType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewComboBoxColumnCondition
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.dataGridViewComboBoxColumnCondition.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewComboBoxColumnCondition.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumnCondition.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewComboBoxColumnCondition, "dataGridViewComboBoxColumnCondition");
            this.dataGridViewComboBoxColumnCondition.Name = "dataGridViewComboBoxColumnCondition";
            this.dataGridViewComboBoxColumnCondition.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewComboBoxColumnJudgmentValueType
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.dataGridViewComboBoxColumnJudgmentValueType.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewComboBoxColumnJudgmentValueType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumnJudgmentValueType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewComboBoxColumnJudgmentValueType, "dataGridViewComboBoxColumnJudgmentValueType");
            this.dataGridViewComboBoxColumnJudgmentValueType.Name = "dataGridViewComboBoxColumnJudgmentValueType";
            this.dataGridViewComboBoxColumnJudgmentValueType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewTextBoxColumnJudgmentValue1
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.dataGridViewTextBoxColumnJudgmentValue1.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.dataGridViewTextBoxColumnJudgmentValue1, "dataGridViewTextBoxColumnJudgmentValue1");
            this.dataGridViewTextBoxColumnJudgmentValue1.Name = "dataGridViewTextBoxColumnJudgmentValue1";
            this.dataGridViewTextBoxColumnJudgmentValue1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumnJudgmentValue2
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.dataGridViewTextBoxColumnJudgmentValue2.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.dataGridViewTextBoxColumnJudgmentValue2, "dataGridViewTextBoxColumnJudgmentValue2");
            this.dataGridViewTextBoxColumnJudgmentValue2.Name = "dataGridViewTextBoxColumnJudgmentValue2";
            this.dataGridViewTextBoxColumnJudgmentValue2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewButtonColumnAction
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.dataGridViewButtonColumnAction.DefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewButtonColumnAction.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            resources.ApplyResources(this.dataGridViewButtonColumnAction, "dataGridViewButtonColumnAction");
            this.dataGridViewButtonColumnAction.Name = "dataGridViewButtonColumnAction";
            // 
            // ConditionTableDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonDeleteRows);
            this.Controls.Add(this.buttonInsertRows);
            this.Controls.Add(this.dataGridViewConditionTable);
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "ConditionTableDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ConditionTableDialog_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConditionTableDialog_FormClosed);
            this.Load += new System.EventHandler(this.ConditionTableDialog_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ConditionTableDialog_HelpRequested);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConditionTableDialog_KeyDown);
            this.contextMenuStripConditionTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConditionTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private SylaRio.DataGridViewEx dataGridViewConditionTable;
        private System.Windows.Forms.Button buttonInsertRows;
        private System.Windows.Forms.Button buttonDeleteRows;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripConditionTable;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCut;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPaste;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumnFieldName;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumnJudgmentFormatType;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumnCondition;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumnJudgmentValueType;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnJudgmentValue1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnJudgmentValue2;
        private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumnAction;
    }
}
