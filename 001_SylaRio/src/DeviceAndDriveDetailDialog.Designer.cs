using SylaRio.Language;

namespace SylaRio
{
    partial class DeviceAndDriveDetailDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceAndDriveDetailDialog));
            this.textBoxProFileName = new System.Windows.Forms.TextBox();
            this.labelProFileName = new System.Windows.Forms.Label();
            this.textBoxDirectoryPath = new System.Windows.Forms.TextBox();
            this.labelDirectoryPath = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonShowSaveFileDialog = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBoxProFileName
            // 
            resources.ApplyResources(this.textBoxProFileName, "textBoxProFileName");
            this.textBoxProFileName.Name = "textBoxProFileName";
            this.textBoxProFileName.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // labelProFileName
            // 
            resources.ApplyResources(this.labelProFileName, "labelProFileName");
            this.labelProFileName.ImageKey = Strings.ApplicationCommentELabeDesigner;
            this.labelProFileName.Name = "labelProFileName";
            // 
            // textBoxDirectoryPath
            // 
            resources.ApplyResources(this.textBoxDirectoryPath, "textBoxDirectoryPath");
            this.textBoxDirectoryPath.Name = "textBoxDirectoryPath";
            this.textBoxDirectoryPath.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // labelDirectoryPath
            // 
            resources.ApplyResources(this.labelDirectoryPath, "labelDirectoryPath");
            this.labelDirectoryPath.ImageKey = Strings.ApplicationCommentELabeDesigner;
            this.labelDirectoryPath.Name = "labelDirectoryPath";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.ImageKey = Strings.ApplicationCommentELabeDesigner;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageKey = Strings.ApplicationCommentELabeDesigner;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonShowSaveFileDialog
            // 
            resources.ApplyResources(this.buttonShowSaveFileDialog, "buttonShowSaveFileDialog");
            this.buttonShowSaveFileDialog.ImageKey = Strings.ApplicationCommentELabeDesigner;
            this.buttonShowSaveFileDialog.Name = "buttonShowSaveFileDialog";
            this.buttonShowSaveFileDialog.UseVisualStyleBackColor = true;
            this.buttonShowSaveFileDialog.Click += new System.EventHandler(this.buttonShowSaveFileDialog_Click);
            // 
            // DeviceAndDriveDetailDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonShowSaveFileDialog);
            this.Controls.Add(this.textBoxProFileName);
            this.Controls.Add(this.labelProFileName);
            this.Controls.Add(this.textBoxDirectoryPath);
            this.Controls.Add(this.labelDirectoryPath);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeviceAndDriveDetailDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.DeviceAndDriveDetailDialog_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DeviceAndDriveDetailDialog_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxProFileName;
        private System.Windows.Forms.Label labelProFileName;
        private System.Windows.Forms.TextBox textBoxDirectoryPath;
        private System.Windows.Forms.Label labelDirectoryPath;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonShowSaveFileDialog;
    }
}
