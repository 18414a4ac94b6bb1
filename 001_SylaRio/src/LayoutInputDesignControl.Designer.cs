namespace SylaRio
{
    partial class LayoutInputDesignControl
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public DataGridViewEx dataGridViewInput;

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

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutInputDesignControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewInput = new SylaRio.DataGridViewEx();
            this.dataGridViewTextBoxColumnLineNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnKind = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnFixedString = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumnField = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumnStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumnFilling = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.buttonMoveDown = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonMoveUp = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInput)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewInput
            // 
            this.dataGridViewInput.AllowUserToAddRows = false;
            this.dataGridViewInput.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dataGridViewInput, "dataGridViewInput");
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewInput.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.dataGridViewInput.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewInput.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumnLineNo,
            this.dataGridViewTextBoxColumnName,
            this.dataGridViewTextBoxColumnKind,
            this.dataGridViewTextBoxColumnType,
            this.dataGridViewTextBoxColumnFixedString,
            this.dataGridViewComboBoxColumnField,
            this.dataGridViewTextBoxColumnStart,
            this.dataGridViewTextBoxColumnLength,
            this.dataGridViewComboBoxColumnFilling});
            this.dataGridViewInput.Name = "dataGridViewInput";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewInput.RowHeadersDefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridViewInput.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dataGridViewInput.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewInput_CellEnter);
            this.dataGridViewInput.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewInput_CellFormatting);
            this.dataGridViewInput.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewInput_CellValidating);
            this.dataGridViewInput.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewInput_DataError);
            this.dataGridViewInput.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewInput_EditingControlShowing);
            this.dataGridViewInput.SelectionChanged += new System.EventHandler(this.dataGridViewInput_SelectionChanged);
            // 
            // dataGridViewTextBoxColumnLineNo
            // 
            this.dataGridViewTextBoxColumnLineNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewTextBoxColumnLineNo, "dataGridViewTextBoxColumnLineNo");
            this.dataGridViewTextBoxColumnLineNo.Name = "dataGridViewTextBoxColumnLineNo";
            this.dataGridViewTextBoxColumnLineNo.ReadOnly = true;
            this.dataGridViewTextBoxColumnLineNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumnName
            // 
            this.dataGridViewTextBoxColumnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewTextBoxColumnName, "dataGridViewTextBoxColumnName");
            this.dataGridViewTextBoxColumnName.Name = "dataGridViewTextBoxColumnName";
            this.dataGridViewTextBoxColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumnKind
            // 
            this.dataGridViewTextBoxColumnKind.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewTextBoxColumnKind, "dataGridViewTextBoxColumnKind");
            this.dataGridViewTextBoxColumnKind.Name = "dataGridViewTextBoxColumnKind";
            this.dataGridViewTextBoxColumnKind.ReadOnly = true;
            this.dataGridViewTextBoxColumnKind.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumnType
            // 
            this.dataGridViewTextBoxColumnType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewTextBoxColumnType, "dataGridViewTextBoxColumnType");
            this.dataGridViewTextBoxColumnType.Name = "dataGridViewTextBoxColumnType";
            this.dataGridViewTextBoxColumnType.ReadOnly = true;
            this.dataGridViewTextBoxColumnType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumnFixedString
            // 
            this.dataGridViewTextBoxColumnFixedString.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewTextBoxColumnFixedString, "dataGridViewTextBoxColumnFixedString");
            this.dataGridViewTextBoxColumnFixedString.Name = "dataGridViewTextBoxColumnFixedString";
            this.dataGridViewTextBoxColumnFixedString.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewComboBoxColumnField
            // 
            this.dataGridViewComboBoxColumnField.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewComboBoxColumnField, "dataGridViewComboBoxColumnField");
            this.dataGridViewComboBoxColumnField.Name = "dataGridViewComboBoxColumnField";
            this.dataGridViewComboBoxColumnField.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewTextBoxColumnStart
            // 
            this.dataGridViewTextBoxColumnStart.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewTextBoxColumnStart, "dataGridViewTextBoxColumnStart");
            this.dataGridViewTextBoxColumnStart.Name = "dataGridViewTextBoxColumnStart";
            this.dataGridViewTextBoxColumnStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumnLength
            // 
            this.dataGridViewTextBoxColumnLength.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewTextBoxColumnLength, "dataGridViewTextBoxColumnLength");
            this.dataGridViewTextBoxColumnLength.Name = "dataGridViewTextBoxColumnLength";
            this.dataGridViewTextBoxColumnLength.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewComboBoxColumnFilling
            // 
            this.dataGridViewComboBoxColumnFilling.AutoComplete = false;
            this.dataGridViewComboBoxColumnFilling.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewComboBoxColumnFilling, "dataGridViewComboBoxColumnFilling");
            this.dataGridViewComboBoxColumnFilling.Name = "dataGridViewComboBoxColumnFilling";
            this.dataGridViewComboBoxColumnFilling.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // buttonMoveDown
            // 
            resources.ApplyResources(this.buttonMoveDown, "buttonMoveDown");
            this.buttonMoveDown.BackColor = System.Drawing.SystemColors.Control;
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.UseVisualStyleBackColor = false;
            this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.BackColor = System.Drawing.SystemColors.Control;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = false;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonMoveUp
            // 
            resources.ApplyResources(this.buttonMoveUp, "buttonMoveUp");
            this.buttonMoveUp.BackColor = System.Drawing.SystemColors.Control;
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.UseVisualStyleBackColor = false;
            this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.BackColor = System.Drawing.SystemColors.Control;
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.UseVisualStyleBackColor = false;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // LayoutInputDesignControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonMoveDown);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonMoveUp);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.dataGridViewInput);
            this.Name = "LayoutInputDesignControl";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInput)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonMoveDown;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonMoveUp;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnLineNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnKind;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnType;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnFixedString;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumnField;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnStart;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnLength;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumnFilling;

    }
}
