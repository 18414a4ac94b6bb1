namespace SylaRio.PropertyDataDialog
{
    partial class NumberOfPrintInputRangeDialog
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
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumberOfPrintInputRangeDialog));
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxInputRange = new System.Windows.Forms.GroupBox();
            this.checkBoxInputRange = new System.Windows.Forms.CheckBox();
            this.numericUpDownMaximumValue = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownMinimumValue = new System.Windows.Forms.NumericUpDown();
            this.labelMaximumValue = new System.Windows.Forms.Label();
            this.labelMinimumValue = new System.Windows.Forms.Label();
            this.groupBoxInputRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaximumValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinimumValue)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // groupBoxInputRange
            // 
            resources.ApplyResources(this.groupBoxInputRange, "groupBoxInputRange");
            this.groupBoxInputRange.Controls.Add(this.checkBoxInputRange);
            this.groupBoxInputRange.Controls.Add(this.numericUpDownMaximumValue);
            this.groupBoxInputRange.Controls.Add(this.numericUpDownMinimumValue);
            this.groupBoxInputRange.Controls.Add(this.labelMaximumValue);
            this.groupBoxInputRange.Controls.Add(this.labelMinimumValue);
            this.groupBoxInputRange.Name = "groupBoxInputRange";
            this.groupBoxInputRange.TabStop = false;
            // 
            // checkBoxInputRange
            // 
            resources.ApplyResources(this.checkBoxInputRange, "checkBoxInputRange");
            this.checkBoxInputRange.Name = "checkBoxInputRange";
            this.checkBoxInputRange.UseVisualStyleBackColor = true;
            this.checkBoxInputRange.CheckedChanged += new System.EventHandler(this.checkBoxInputRange_CheckedChanged);
            // 
            // numericUpDownMaximumValue
            // 
            resources.ApplyResources(this.numericUpDownMaximumValue, "numericUpDownMaximumValue");
            this.numericUpDownMaximumValue.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDownMaximumValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMaximumValue.Name = "numericUpDownMaximumValue";
            this.numericUpDownMaximumValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMaximumValue.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownMaximumValue.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownMaximumValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownMaximumValue.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // numericUpDownMinimumValue
            // 
            resources.ApplyResources(this.numericUpDownMinimumValue, "numericUpDownMinimumValue");
            this.numericUpDownMinimumValue.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDownMinimumValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMinimumValue.Name = "numericUpDownMinimumValue";
            this.numericUpDownMinimumValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMinimumValue.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownMinimumValue.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownMinimumValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownMinimumValue.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // labelMaximumValue
            // 
            resources.ApplyResources(this.labelMaximumValue, "labelMaximumValue");
            this.labelMaximumValue.Name = "labelMaximumValue";
            // 
            // labelMinimumValue
            // 
            resources.ApplyResources(this.labelMinimumValue, "labelMinimumValue");
            this.labelMinimumValue.Name = "labelMinimumValue";
            // 
            // NumberOfPrintInputRangeDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxInputRange);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NumberOfPrintInputRangeDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.NumberOfPrintInputRangeDialog_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.NumberOfPrintInputRangeDialog_HelpRequested);
            this.groupBoxInputRange.ResumeLayout(false);
            this.groupBoxInputRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaximumValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinimumValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelMaximumValue;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox groupBoxInputRange;
        private System.Windows.Forms.Label labelMinimumValue;
        private System.Windows.Forms.NumericUpDown numericUpDownMinimumValue;
        private System.Windows.Forms.NumericUpDown numericUpDownMaximumValue;
        private System.Windows.Forms.CheckBox checkBoxInputRange;
    }
}
