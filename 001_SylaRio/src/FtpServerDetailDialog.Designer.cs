namespace SylaRio
{
    partial class FtpServerDetailDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FtpServerDetailDialog));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxEnableSsl = new System.Windows.Forms.CheckBox();
            this.buttonConnectionTest = new System.Windows.Forms.Button();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelUserName = new System.Windows.Forms.Label();
            this.labelExsample2 = new System.Windows.Forms.Label();
            this.labelExsample1 = new System.Windows.Forms.Label();
            this.labelExsampleTitle = new System.Windows.Forms.Label();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.labelAddress = new System.Windows.Forms.Label();
            this.labelFtpTransferMode = new System.Windows.Forms.Label();
            this.comboBoxFtpTransferMode = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // checkBoxEnableSsl
            // 
            resources.ApplyResources(this.checkBoxEnableSsl, "checkBoxEnableSsl");
            this.checkBoxEnableSsl.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.checkBoxEnableSsl.Name = "checkBoxEnableSsl";
            this.checkBoxEnableSsl.UseVisualStyleBackColor = true;
            // 
            // buttonConnectionTest
            // 
            resources.ApplyResources(this.buttonConnectionTest, "buttonConnectionTest");
            this.buttonConnectionTest.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.buttonConnectionTest.Name = "buttonConnectionTest";
            this.buttonConnectionTest.UseVisualStyleBackColor = true;
            this.buttonConnectionTest.Click += new System.EventHandler(this.buttonConnectionTest_Click);
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // textBoxUserName
            // 
            resources.ApplyResources(this.textBoxUserName, "textBoxUserName");
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelPassword.Name = "labelPassword";
            // 
            // labelUserName
            // 
            resources.ApplyResources(this.labelUserName, "labelUserName");
            this.labelUserName.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelUserName.Name = "labelUserName";
            // 
            // labelExsample2
            // 
            resources.ApplyResources(this.labelExsample2, "labelExsample2");
            this.labelExsample2.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelExsample2.Name = "labelExsample2";
            // 
            // labelExsample1
            // 
            resources.ApplyResources(this.labelExsample1, "labelExsample1");
            this.labelExsample1.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelExsample1.Name = "labelExsample1";
            // 
            // labelExsampleTitle
            // 
            resources.ApplyResources(this.labelExsampleTitle, "labelExsampleTitle");
            this.labelExsampleTitle.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelExsampleTitle.Name = "labelExsampleTitle";
            // 
            // textBoxAddress
            // 
            resources.ApplyResources(this.textBoxAddress, "textBoxAddress");
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // labelAddress
            // 
            resources.ApplyResources(this.labelAddress, "labelAddress");
            this.labelAddress.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelAddress.Name = "labelAddress";
            // 
            // labelFtpTransferMode
            // 
            resources.ApplyResources(this.labelFtpTransferMode, "labelFtpTransferMode");
            this.labelFtpTransferMode.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelFtpTransferMode.Name = "labelFtpTransferMode";
            // 
            // comboBoxFtpTransferMode
            // 
            resources.ApplyResources(this.comboBoxFtpTransferMode, "comboBoxFtpTransferMode");
            this.comboBoxFtpTransferMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFtpTransferMode.FormattingEnabled = true;
            this.comboBoxFtpTransferMode.Name = "comboBoxFtpTransferMode";
            // 
            // FtpServerDetailDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.comboBoxFtpTransferMode);
            this.Controls.Add(this.labelFtpTransferMode);
            this.Controls.Add(this.checkBoxEnableSsl);
            this.Controls.Add(this.buttonConnectionTest);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.textBoxUserName);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.labelExsample2);
            this.Controls.Add(this.labelExsample1);
            this.Controls.Add(this.labelExsampleTitle);
            this.Controls.Add(this.textBoxAddress);
            this.Controls.Add(this.labelAddress);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FtpServerDetailDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FtpServerDetailDialog_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FtpServerDetailDialog_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxEnableSsl;
        private System.Windows.Forms.Button buttonConnectionTest;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.Label labelExsample2;
        private System.Windows.Forms.Label labelExsample1;
        private System.Windows.Forms.Label labelExsampleTitle;
        private System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.Label labelAddress;
        private System.Windows.Forms.Label labelFtpTransferMode;
        private System.Windows.Forms.ComboBox comboBoxFtpTransferMode;
    }
}
