namespace DalleTro.Elements
{
    partial class JoinDialog
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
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
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JoinDialog));
            this.labelLength = new System.Windows.Forms.Label();
            this.labelStart = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.comboBoxFilling = new System.Windows.Forms.ComboBox();
            this.comboBoxFieldName = new System.Windows.Forms.ComboBox();
            this.checkBoxEnabled = new System.Windows.Forms.CheckBox();
            this.radioButtonCopy = new System.Windows.Forms.RadioButton();
            this.radioButtonText = new System.Windows.Forms.RadioButton();
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.radioButtonExChar = new System.Windows.Forms.RadioButton();
            this.comboBoxExChar = new System.Windows.Forms.ComboBox();
            this.numericUpDownStart = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownLength = new System.Windows.Forms.NumericUpDown();
            this.radioButtonInput = new System.Windows.Forms.RadioButton();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.radioButtonBinary = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLength)).BeginInit();
            this.SuspendLayout();
            // 
            // labelLength
            // 
            resources.ApplyResources(this.labelLength, "labelLength");
            this.labelLength.Name = "labelLength";
            // 
            // labelStart
            // 
            resources.ApplyResources(this.labelStart, "labelStart");
            this.labelStart.Name = "labelStart";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // comboBoxFilling
            // 
            resources.ApplyResources(this.comboBoxFilling, "comboBoxFilling");
            this.comboBoxFilling.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFilling.FormattingEnabled = true;
            this.comboBoxFilling.Name = "comboBoxFilling";
            this.comboBoxFilling.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFilling_SelectionChangeCommitted);
            // 
            // comboBoxFieldName
            // 
            resources.ApplyResources(this.comboBoxFieldName, "comboBoxFieldName");
            this.comboBoxFieldName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFieldName.FormattingEnabled = true;
            this.comboBoxFieldName.Name = "comboBoxFieldName";
            this.comboBoxFieldName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFieldName_SelectionChangeCommitted);
            // 
            // checkBoxEnabled
            // 
            resources.ApplyResources(this.checkBoxEnabled, "checkBoxEnabled");
            this.checkBoxEnabled.Name = "checkBoxEnabled";
            this.checkBoxEnabled.UseVisualStyleBackColor = true;
            this.checkBoxEnabled.Click += new System.EventHandler(this.checkBoxEnabled_Click);
            // 
            // radioButtonCopy
            // 
            resources.ApplyResources(this.radioButtonCopy, "radioButtonCopy");
            this.radioButtonCopy.Name = "radioButtonCopy";
            this.radioButtonCopy.TabStop = true;
            this.radioButtonCopy.UseVisualStyleBackColor = true;
            this.radioButtonCopy.Click += new System.EventHandler(this.radioButtonJoinType_Click);
            // 
            // radioButtonText
            // 
            resources.ApplyResources(this.radioButtonText, "radioButtonText");
            this.radioButtonText.Name = "radioButtonText";
            this.radioButtonText.TabStop = true;
            this.radioButtonText.UseVisualStyleBackColor = true;
            this.radioButtonText.Click += new System.EventHandler(this.radioButtonJoinType_Click);
            // 
            // textBoxText
            // 
            resources.ApplyResources(this.textBoxText, "textBoxText");
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.Enter += new System.EventHandler(this.TextBox_Enter);
            this.textBoxText.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxText_Validating);
            // 
            // radioButtonExChar
            // 
            resources.ApplyResources(this.radioButtonExChar, "radioButtonExChar");
            this.radioButtonExChar.Name = "radioButtonExChar";
            this.radioButtonExChar.TabStop = true;
            this.radioButtonExChar.UseVisualStyleBackColor = true;
            this.radioButtonExChar.Click += new System.EventHandler(this.radioButtonJoinType_Click);
            // 
            // comboBoxExChar
            // 
            resources.ApplyResources(this.comboBoxExChar, "comboBoxExChar");
            this.comboBoxExChar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExChar.FormattingEnabled = true;
            this.comboBoxExChar.Name = "comboBoxExChar";
            this.comboBoxExChar.SelectionChangeCommitted += new System.EventHandler(this.comboBoxExChar_SelectionChangeCommitted);
            // 
            // numericUpDownStart
            // 
            resources.ApplyResources(this.numericUpDownStart, "numericUpDownStart");
            this.numericUpDownStart.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numericUpDownStart.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownStart.Name = "numericUpDownStart";
            this.numericUpDownStart.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownStart.Validating += new System.ComponentModel.CancelEventHandler(this.numericUpDownStart_Validating);
            this.numericUpDownStart.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            // 
            // numericUpDownLength
            // 
            resources.ApplyResources(this.numericUpDownLength, "numericUpDownLength");
            this.numericUpDownLength.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numericUpDownLength.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownLength.Name = "numericUpDownLength";
            this.numericUpDownLength.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownLength.Validating += new System.ComponentModel.CancelEventHandler(this.numericUpDownLength_Validating);
            this.numericUpDownLength.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            // 
            // radioButtonInput
            // 
            resources.ApplyResources(this.radioButtonInput, "radioButtonInput");
            this.radioButtonInput.Name = "radioButtonInput";
            this.radioButtonInput.TabStop = true;
            this.radioButtonInput.UseVisualStyleBackColor = true;
            this.radioButtonInput.Click += new System.EventHandler(this.radioButtonJoinType_Click);
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Enter += new System.EventHandler(this.TextBox_Enter);
            this.textBoxName.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxName_Validating);
            // 
            // radioButtonBinary
            // 
            resources.ApplyResources(this.radioButtonBinary, "radioButtonBinary");
            this.radioButtonBinary.Name = "radioButtonBinary";
            this.radioButtonBinary.TabStop = true;
            this.radioButtonBinary.UseVisualStyleBackColor = true;
            this.radioButtonBinary.Click += new System.EventHandler(this.radioButtonJoinType_Click);
            // 
            // JoinDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.radioButtonBinary);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.radioButtonInput);
            this.Controls.Add(this.numericUpDownLength);
            this.Controls.Add(this.numericUpDownStart);
            this.Controls.Add(this.labelLength);
            this.Controls.Add(this.labelStart);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.comboBoxFilling);
            this.Controls.Add(this.comboBoxFieldName);
            this.Controls.Add(this.checkBoxEnabled);
            this.Controls.Add(this.radioButtonCopy);
            this.Controls.Add(this.radioButtonText);
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.radioButtonExChar);
            this.Controls.Add(this.comboBoxExChar);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JoinDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.JoinDialog_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.JoinDialog_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLength)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelLength;
        private System.Windows.Forms.Label labelStart;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ComboBox comboBoxFilling;
        private System.Windows.Forms.ComboBox comboBoxFieldName;
        private System.Windows.Forms.CheckBox checkBoxEnabled;
        private System.Windows.Forms.RadioButton radioButtonCopy;
        private System.Windows.Forms.RadioButton radioButtonText;
        private System.Windows.Forms.TextBox textBoxText;
        private System.Windows.Forms.RadioButton radioButtonExChar;
        private System.Windows.Forms.ComboBox comboBoxExChar;
        private System.Windows.Forms.NumericUpDown numericUpDownStart;
        private System.Windows.Forms.NumericUpDown numericUpDownLength;
        private System.Windows.Forms.RadioButton radioButtonInput;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.RadioButton radioButtonBinary;
    }
}
