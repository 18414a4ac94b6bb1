namespace SylaRio
{
    partial class PresetTableDefinitionBarcodeSearchKeyDetailSettingsDialog
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PresetTableDefinitionBarcodeSearchKeyDetailSettingsDialog));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.checkBoxIsEnableColumn = new System.Windows.Forms.CheckBox();
            this.radioButtonBarocdeSearchExactMatch = new System.Windows.Forms.RadioButton();
            this.radioButtonBarocdeSearchInputRangeSpecification = new System.Windows.Forms.RadioButton();
            this.numericUpDownColumnIndex = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownStartIndex = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownLength = new System.Windows.Forms.NumericUpDown();
            this.labelColumnIndex = new System.Windows.Forms.Label();
            this.labelSeparateString = new System.Windows.Forms.Label();
            this.labelStartIndex = new System.Windows.Forms.Label();
            this.labelLength = new System.Windows.Forms.Label();
            this.comboBoxSeparateString = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownColumnIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLength)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.ForeColor = System.Drawing.Color.Black;
            this.buttonOk.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // checkBoxIsEnableColumn
            // 
            resources.ApplyResources(this.checkBoxIsEnableColumn, "checkBoxIsEnableColumn");
            this.checkBoxIsEnableColumn.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxIsEnableColumn.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.checkBoxIsEnableColumn.Name = "checkBoxIsEnableColumn";
            this.checkBoxIsEnableColumn.UseVisualStyleBackColor = true;
            this.checkBoxIsEnableColumn.CheckedChanged += new System.EventHandler(this.checkBoxIsEnableColumn_CheckedChanged);
            // 
            // radioButtonBarocdeSearchExactMatch
            // 
            resources.ApplyResources(this.radioButtonBarocdeSearchExactMatch, "radioButtonBarocdeSearchExactMatch");
            this.radioButtonBarocdeSearchExactMatch.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonBarocdeSearchExactMatch.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.radioButtonBarocdeSearchExactMatch.Name = "radioButtonBarocdeSearchExactMatch";
            this.radioButtonBarocdeSearchExactMatch.TabStop = true;
            this.radioButtonBarocdeSearchExactMatch.UseVisualStyleBackColor = true;
            this.radioButtonBarocdeSearchExactMatch.CheckedChanged += new System.EventHandler(this.radioButtonBarocdeSearchExactMatch_CheckedChanged);
            // 
            // radioButtonBarocdeSearchInputRangeSpecification
            // 
            resources.ApplyResources(this.radioButtonBarocdeSearchInputRangeSpecification, "radioButtonBarocdeSearchInputRangeSpecification");
            this.radioButtonBarocdeSearchInputRangeSpecification.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonBarocdeSearchInputRangeSpecification.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.radioButtonBarocdeSearchInputRangeSpecification.Name = "radioButtonBarocdeSearchInputRangeSpecification";
            this.radioButtonBarocdeSearchInputRangeSpecification.TabStop = true;
            this.radioButtonBarocdeSearchInputRangeSpecification.UseVisualStyleBackColor = true;
            this.radioButtonBarocdeSearchInputRangeSpecification.CheckedChanged += new System.EventHandler(this.radioButtonBarocdeSearchInputRangeSpecification_CheckedChanged);
            // 
            // numericUpDownColumnIndex
            // 
            resources.ApplyResources(this.numericUpDownColumnIndex, "numericUpDownColumnIndex");
            this.numericUpDownColumnIndex.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numericUpDownColumnIndex.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownColumnIndex.Name = "numericUpDownColumnIndex";
            this.numericUpDownColumnIndex.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numericUpDownStartIndex
            // 
            resources.ApplyResources(this.numericUpDownStartIndex, "numericUpDownStartIndex");
            this.numericUpDownStartIndex.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownStartIndex.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownStartIndex.Name = "numericUpDownStartIndex";
            this.numericUpDownStartIndex.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numericUpDownLength
            // 
            resources.ApplyResources(this.numericUpDownLength, "numericUpDownLength");
            this.numericUpDownLength.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownLength.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.numericUpDownLength.Name = "numericUpDownLength";
            // 
            // labelColumnIndex
            // 
            resources.ApplyResources(this.labelColumnIndex, "labelColumnIndex");
            this.labelColumnIndex.BackColor = System.Drawing.Color.Transparent;
            this.labelColumnIndex.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelColumnIndex.Name = "labelColumnIndex";
            // 
            // labelSeparateString
            // 
            resources.ApplyResources(this.labelSeparateString, "labelSeparateString");
            this.labelSeparateString.BackColor = System.Drawing.Color.Transparent;
            this.labelSeparateString.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelSeparateString.Name = "labelSeparateString";
            // 
            // labelStartIndex
            // 
            resources.ApplyResources(this.labelStartIndex, "labelStartIndex");
            this.labelStartIndex.BackColor = System.Drawing.Color.Transparent;
            this.labelStartIndex.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelStartIndex.Name = "labelStartIndex";
            // 
            // labelLength
            // 
            resources.ApplyResources(this.labelLength, "labelLength");
            this.labelLength.BackColor = System.Drawing.Color.Transparent;
            this.labelLength.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelLength.Name = "labelLength";
            // 
            // comboBoxSeparateString
            // 
            resources.ApplyResources(this.comboBoxSeparateString, "comboBoxSeparateString");
            this.comboBoxSeparateString.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSeparateString.FormattingEnabled = true;
            this.comboBoxSeparateString.Name = "comboBoxSeparateString";
            this.comboBoxSeparateString.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSeparateString_SelectionChangeCommitted);
            // 
            // PresetTableDefinitionBarcodeSearchKeyDetailSettingsDialog
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.comboBoxSeparateString);
            this.Controls.Add(this.labelLength);
            this.Controls.Add(this.labelStartIndex);
            this.Controls.Add(this.labelSeparateString);
            this.Controls.Add(this.labelColumnIndex);
            this.Controls.Add(this.numericUpDownLength);
            this.Controls.Add(this.numericUpDownStartIndex);
            this.Controls.Add(this.numericUpDownColumnIndex);
            this.Controls.Add(this.radioButtonBarocdeSearchInputRangeSpecification);
            this.Controls.Add(this.radioButtonBarocdeSearchExactMatch);
            this.Controls.Add(this.checkBoxIsEnableColumn);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PresetTableDefinitionBarcodeSearchKeyDetailSettingsDialog";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.PresetTableDefinitionBarcodeSearchKeyDetailSettingsDialog_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.PresetTableDefinitionBarcodeSearchKeyDetailSettingsDialog_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownColumnIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLength)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.CheckBox checkBoxIsEnableColumn;
        private System.Windows.Forms.RadioButton radioButtonBarocdeSearchExactMatch;
        private System.Windows.Forms.RadioButton radioButtonBarocdeSearchInputRangeSpecification;
        private System.Windows.Forms.NumericUpDown numericUpDownColumnIndex;
        private System.Windows.Forms.NumericUpDown numericUpDownStartIndex;
        private System.Windows.Forms.NumericUpDown numericUpDownLength;
        private System.Windows.Forms.Label labelColumnIndex;
        private System.Windows.Forms.Label labelSeparateString;
        private System.Windows.Forms.Label labelStartIndex;
        private System.Windows.Forms.Label labelLength;
        private System.Windows.Forms.ComboBox comboBoxSeparateString;
    }
}
