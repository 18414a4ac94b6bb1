namespace SylaRio
{
    partial class FtpTransferSettingDialog
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FtpTransferSettingDialog));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonConnectionTest = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBoxProFileName = new System.Windows.Forms.TextBox();
            this.labelProFileName = new System.Windows.Forms.Label();
            this.labelAddress = new System.Windows.Forms.Label();
            this.comboBoxFtpTransferMode = new System.Windows.Forms.ComboBox();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.labelFtpTransferMode = new System.Windows.Forms.Label();
            this.labelExsampleTitle = new System.Windows.Forms.Label();
            this.checkBoxEnableSsl = new System.Windows.Forms.CheckBox();
            this.labelExsample1 = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelExsample2 = new System.Windows.Forms.Label();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.labelUserName = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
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
            // buttonConnectionTest
            // 
            resources.ApplyResources(this.buttonConnectionTest, "buttonConnectionTest");
            this.buttonConnectionTest.Name = "buttonConnectionTest";
            this.buttonConnectionTest.UseVisualStyleBackColor = true;
            this.buttonConnectionTest.Click += new System.EventHandler(this.buttonConnectionTest_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.textBoxProFileName);
            this.panel1.Controls.Add(this.labelProFileName);
            this.panel1.Controls.Add(this.labelAddress);
            this.panel1.Controls.Add(this.comboBoxFtpTransferMode);
            this.panel1.Controls.Add(this.textBoxAddress);
            this.panel1.Controls.Add(this.labelFtpTransferMode);
            this.panel1.Controls.Add(this.labelExsampleTitle);
            this.panel1.Controls.Add(this.checkBoxEnableSsl);
            this.panel1.Controls.Add(this.labelExsample1);
            this.panel1.Controls.Add(this.textBoxPassword);
            this.panel1.Controls.Add(this.labelExsample2);
            this.panel1.Controls.Add(this.textBoxUserName);
            this.panel1.Controls.Add(this.labelUserName);
            this.panel1.Controls.Add(this.labelPassword);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // textBoxProFileName
            // 
            resources.ApplyResources(this.textBoxProFileName, "textBoxProFileName");
            this.textBoxProFileName.Name = "textBoxProFileName";
            // 
            // labelProFileName
            // 
            resources.ApplyResources(this.labelProFileName, "labelProFileName");
            this.labelProFileName.Name = "labelProFileName";
            // 
            // labelAddress
            // 
            resources.ApplyResources(this.labelAddress, "labelAddress");
            this.labelAddress.Name = "labelAddress";
            // 
            // comboBoxFtpTransferMode
            // 
            this.comboBoxFtpTransferMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFtpTransferMode.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxFtpTransferMode, "comboBoxFtpTransferMode");
            this.comboBoxFtpTransferMode.Name = "comboBoxFtpTransferMode";
            // 
            // textBoxAddress
            // 
            resources.ApplyResources(this.textBoxAddress, "textBoxAddress");
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // labelFtpTransferMode
            // 
            resources.ApplyResources(this.labelFtpTransferMode, "labelFtpTransferMode");
            this.labelFtpTransferMode.Name = "labelFtpTransferMode";
            // 
            // labelExsampleTitle
            // 
            resources.ApplyResources(this.labelExsampleTitle, "labelExsampleTitle");
            this.labelExsampleTitle.Name = "labelExsampleTitle";
            // 
            // checkBoxEnableSsl
            // 
            resources.ApplyResources(this.checkBoxEnableSsl, "checkBoxEnableSsl");
            this.checkBoxEnableSsl.Name = "checkBoxEnableSsl";
            this.checkBoxEnableSsl.UseVisualStyleBackColor = true;
            // 
            // labelExsample1
            // 
            resources.ApplyResources(this.labelExsample1, "labelExsample1");
            this.labelExsample1.Name = "labelExsample1";
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // labelExsample2
            // 
            resources.ApplyResources(this.labelExsample2, "labelExsample2");
            this.labelExsample2.Name = "labelExsample2";
            // 
            // textBoxUserName
            // 
            resources.ApplyResources(this.textBoxUserName, "textBoxUserName");
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // labelUserName
            // 
            resources.ApplyResources(this.labelUserName, "labelUserName");
            this.labelUserName.Name = "labelUserName";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // FtpTransferSettingDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonConnectionTest);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FtpTransferSettingDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FtpTransferSettingDialog_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FtpTransferSettingDialog_HelpRequested);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonConnectionTest;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBoxProFileName;
        private System.Windows.Forms.Label labelProFileName;
        private System.Windows.Forms.Label labelAddress;
        private System.Windows.Forms.ComboBox comboBoxFtpTransferMode;
        private System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.Label labelFtpTransferMode;
        private System.Windows.Forms.Label labelExsampleTitle;
        private System.Windows.Forms.CheckBox checkBoxEnableSsl;
        private System.Windows.Forms.Label labelExsample1;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelExsample2;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.Label labelPassword;
    }
}
