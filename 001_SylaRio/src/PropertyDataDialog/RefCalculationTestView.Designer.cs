namespace SylaRio.PropertyDataDialog
{
    partial class RefCalculationTestView
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelCalculationFormula;
        private System.Windows.Forms.TextBox TextBoxFormula;
        private System.Windows.Forms.Button buttonTest;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TextBoxResult;
        private System.Windows.Forms.DataGridView dataGridViewLayoutItemField;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnType;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextComboImageColumnInputValue;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true、破棄しない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RefCalculationTestView));
            this.label1 = new System.Windows.Forms.Label();
            this.labelCalculationFormula = new System.Windows.Forms.Label();
            this.TextBoxFormula = new System.Windows.Forms.TextBox();
            this.buttonTest = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.TextBoxResult = new System.Windows.Forms.TextBox();
            this.dataGridViewLayoutItemField = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextComboImageColumnInputValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLayoutItemField)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.AutoEllipsis = true;
            this.label1.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.label1.Name = "label1";
            // 
            // labelCalculationFormula
            // 
            resources.ApplyResources(this.labelCalculationFormula, "labelCalculationFormula");
            this.labelCalculationFormula.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelCalculationFormula.Name = "labelCalculationFormula";
            // 
            // TextBoxFormula
            // 
            resources.ApplyResources(this.TextBoxFormula, "TextBoxFormula");
            this.TextBoxFormula.Name = "TextBoxFormula";
            this.TextBoxFormula.ReadOnly = true;
            // 
            // buttonTest
            // 
            resources.ApplyResources(this.buttonTest, "buttonTest");
            this.buttonTest.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.label2.Name = "label2";
            // 
            // TextBoxResult
            // 
            resources.ApplyResources(this.TextBoxResult, "TextBoxResult");
            this.TextBoxResult.Name = "TextBoxResult";
            this.TextBoxResult.ReadOnly = true;
            // 
            // dataGridViewLayoutItemField
            // 
            resources.ApplyResources(this.dataGridViewLayoutItemField, "dataGridViewLayoutItemField");
            this.dataGridViewLayoutItemField.AllowUserToAddRows = false;
            this.dataGridViewLayoutItemField.AllowUserToDeleteRows = false;
            this.dataGridViewLayoutItemField.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLayoutItemField.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumnName,
            this.dataGridViewTextBoxColumnType,
            this.dataGridViewTextComboImageColumnInputValue});
            this.dataGridViewLayoutItemField.MultiSelect = false;
            this.dataGridViewLayoutItemField.Name = "dataGridViewLayoutItemField";
            this.dataGridViewLayoutItemField.RowTemplate.Height = 21;
            this.dataGridViewLayoutItemField.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGridViewInput_CellParsing);
            this.dataGridViewLayoutItemField.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewInput_CellValidating);
            this.dataGridViewLayoutItemField.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewInput_EditingControlShowing);
            this.dataGridViewLayoutItemField.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewInput_KeyDown);
            // 
            // dataGridViewTextBoxColumnName
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumnName, "dataGridViewTextBoxColumnName");
            this.dataGridViewTextBoxColumnName.Name = "dataGridViewTextBoxColumnName";
            this.dataGridViewTextBoxColumnName.ReadOnly = true;
            this.dataGridViewTextBoxColumnName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumnName.ToolTipText = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            // 
            // dataGridViewTextBoxColumnType
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumnType, "dataGridViewTextBoxColumnType");
            this.dataGridViewTextBoxColumnType.Name = "dataGridViewTextBoxColumnType";
            this.dataGridViewTextBoxColumnType.ReadOnly = true;
            this.dataGridViewTextBoxColumnType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumnType.ToolTipText = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            // 
            // dataGridViewTextComboImageColumnInputValue
            // 
            resources.ApplyResources(this.dataGridViewTextComboImageColumnInputValue, "dataGridViewTextComboImageColumnInputValue");
            this.dataGridViewTextComboImageColumnInputValue.Name = "dataGridViewTextComboImageColumnInputValue";
            this.dataGridViewTextComboImageColumnInputValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextComboImageColumnInputValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextComboImageColumnInputValue.ToolTipText = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            // 
            // RefCalculationTestView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewLayoutItemField);
            this.Controls.Add(this.TextBoxResult);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonTest);
            this.Controls.Add(this.TextBoxFormula);
            this.Controls.Add(this.labelCalculationFormula);
            this.Controls.Add(this.label1);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RefCalculationTestView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.RefCalculationTestView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLayoutItemField)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
