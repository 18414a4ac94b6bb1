namespace SylaRio
{
    partial class ConditionTableActionWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionTableActionWindow));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonInsertRows = new System.Windows.Forms.Button();
            this.buttonDeleteRows = new System.Windows.Forms.Button();
            this.dataGridViewConditionTable = new SylaRio.DataGridViewEx();
            this.dataGridViewComboBoxColumnObject = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumnAction = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.DataGridViewComboBoxColumnType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.DataGridViewComboBoxColumnValue = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConditionTable)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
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
            // dataGridViewConditionTable
            // 
            this.dataGridViewConditionTable.AllowUserToAddRows = false;
            this.dataGridViewConditionTable.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dataGridViewConditionTable, "dataGridViewConditionTable");
            this.dataGridViewConditionTable.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridViewConditionTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewConditionTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewComboBoxColumnObject,
            this.dataGridViewComboBoxColumnAction,
            this.DataGridViewComboBoxColumnType,
            this.DataGridViewComboBoxColumnValue});
            this.dataGridViewConditionTable.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewConditionTable.Name = "dataGridViewConditionTable";
            this.dataGridViewConditionTable.RowHeadersVisible = false;
            this.dataGridViewConditionTable.RowTemplate.Height = 21;
            this.dataGridViewConditionTable.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewConditionTable_CellBeginEdit);
            this.dataGridViewConditionTable.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewCondtionTable_CellValidating);
            this.dataGridViewConditionTable.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewConditionTable_DataError);
            this.dataGridViewConditionTable.SelectionChanged += new System.EventHandler(this.dataGridViewCondtionTable_SelectionChanged);
            // 
            // dataGridViewComboBoxColumnObject
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.dataGridViewComboBoxColumnObject.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewComboBoxColumnObject.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumnObject.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewComboBoxColumnObject, "dataGridViewComboBoxColumnObject");
            this.dataGridViewComboBoxColumnObject.Name = "dataGridViewComboBoxColumnObject";
            // 
            // dataGridViewComboBoxColumnAction
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.dataGridViewComboBoxColumnAction.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewComboBoxColumnAction.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumnAction.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewComboBoxColumnAction, "dataGridViewComboBoxColumnAction");
            this.dataGridViewComboBoxColumnAction.Name = "dataGridViewComboBoxColumnAction";
            this.dataGridViewComboBoxColumnAction.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // DataGridViewComboBoxColumnType
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.DataGridViewComboBoxColumnType.DefaultCellStyle = dataGridViewCellStyle3;
            this.DataGridViewComboBoxColumnType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.DataGridViewComboBoxColumnType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.DataGridViewComboBoxColumnType, "DataGridViewComboBoxColumnType");
            this.DataGridViewComboBoxColumnType.Name = "DataGridViewComboBoxColumnType";
            this.DataGridViewComboBoxColumnType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // DataGridViewComboBoxColumnValue
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.DataGridViewComboBoxColumnValue.DefaultCellStyle = dataGridViewCellStyle4;
            this.DataGridViewComboBoxColumnValue.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.DataGridViewComboBoxColumnValue.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.DataGridViewComboBoxColumnValue, "DataGridViewComboBoxColumnValue");
            this.DataGridViewComboBoxColumnValue.Name = "DataGridViewComboBoxColumnValue";
            // 
            // ConditionTableActionWindow
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonDeleteRows);
            this.Controls.Add(this.buttonInsertRows);
            this.Controls.Add(this.dataGridViewConditionTable);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConditionTableActionWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ConditionTableActionWindow_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ConditionTableActionWindow_HelpRequested);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConditionTableActionWindow_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConditionTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        public DataGridViewEx dataGridViewConditionTable;
        private System.Windows.Forms.Button buttonInsertRows;
        private System.Windows.Forms.Button buttonDeleteRows;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumnObject;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumnAction;
        private System.Windows.Forms.DataGridViewComboBoxColumn DataGridViewComboBoxColumnType;
        private System.Windows.Forms.DataGridViewComboBoxColumn DataGridViewComboBoxColumnValue;
    }
}
