namespace SylaRio {
    partial class UserTableDefinitionDialog {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserTableDefinitionDialog));
            this.btnClose = new System.Windows.Forms.Button();
            this.labelRegisterNoDigit = new System.Windows.Forms.Label();
            this.numericUpDownRegisterNoDigit = new System.Windows.Forms.NumericUpDown();
            this.pictureBoxWarning = new System.Windows.Forms.PictureBox();
            this.labelWarning = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRegisterNoDigit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelRegisterNoDigit
            // 
            resources.ApplyResources(this.labelRegisterNoDigit, "labelRegisterNoDigit");
            this.labelRegisterNoDigit.Name = "labelRegisterNoDigit";
            // 
            // numericUpDownRegisterNoDigit
            // 
            resources.ApplyResources(this.numericUpDownRegisterNoDigit, "numericUpDownRegisterNoDigit");
            this.numericUpDownRegisterNoDigit.Name = "numericUpDownRegisterNoDigit";
            this.numericUpDownRegisterNoDigit.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownRegisterNoDigit.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownRegisterNoDigit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownRegisterNoDigit.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // pictureBoxWarning
            // 
            resources.ApplyResources(this.pictureBoxWarning, "pictureBoxWarning");
            this.pictureBoxWarning.Name = "pictureBoxWarning";
            this.pictureBoxWarning.TabStop = false;
            // 
            // labelWarning
            // 
            resources.ApplyResources(this.labelWarning, "labelWarning");
            this.labelWarning.Name = "labelWarning";
            // 
            // UserTableDefinitionDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.pictureBoxWarning);
            this.Controls.Add(this.numericUpDownRegisterNoDigit);
            this.Controls.Add(this.labelRegisterNoDigit);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserTableDefinitionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.UserTableDefinitionDialog_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserTableDefinitionDialog_FormClosing);
            this.Load += new System.EventHandler(this.UserTableDefinitionDialog_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UserTableDefinitionDialog_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRegisterNoDigit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label labelRegisterNoDigit;
        private System.Windows.Forms.NumericUpDown numericUpDownRegisterNoDigit;
        private System.Windows.Forms.PictureBox pictureBoxWarning;
        private System.Windows.Forms.Label labelWarning;
    }
}
