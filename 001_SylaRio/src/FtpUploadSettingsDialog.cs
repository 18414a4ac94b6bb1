/*
 * A modal settings form gathers where and how to upload: to an FTP server (address, user name,
 * password, SSL flag and transfer mode) or to a local folder, plus a file name and a delete-files
 * option. The address, folder and file name live in text boxes. The credentials, SSL flag and
 * transfer mode are held in fields that are edited only through FtpServerDetailDialog, opened by
 * the detail button. The caller sets the properties before showing the form and reads them back
 * afterwards. OK validates the input, builds an FtpServerTransfer or FtpLocalDiskTransfer, calls
 * Prepare on it, and closes with DialogResult.OK only when Prepare returns true, also recording
 * whether the server certificate was trusted. Every handler shows its own exceptions in a message
 * box instead of letting them escape.
 */
using System;
using System.Windows.Forms;
using SylaRio.Language;
using DalleTro.Transfer;
using System.Net;
using System.IO;
using DalleTro.Help;


namespace SylaRio
{
    /// <summary>
    /// FTP Uploader の設定ダイアログ
    /// </summary>
    public class FtpUploadSettingsDialog : Form
    {
        #region Constructors
        /// <summary>
        /// データ転送設定ダイアログのインスタンスを初期化する
        /// </summary>
        public FtpUploadSettingsDialog()
        {
            this.InitializeComponent();
            // The designer size becomes the minimum, so the form cannot be made smaller than its
            // designed layout.
            this.MinimumSize = base.Size;
            // デフォルト設定
            this.mFtpServerUserName = string.Empty;
            // If the caller never sets these, FtpServerDetailDialog and CreateCredential receive
            // empty strings rather than null.
            this.mFtpServerPassword = string.Empty;
        }
        #endregion
        #region Component designer
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox textBoxFolderPath;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.CheckBox checkBoxDeleteFiles;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.RadioButton radioButtonFtpServer;
        private System.Windows.Forms.TextBox textBoxServerAddress;
        private System.Windows.Forms.Label labelServerAddress;
        private System.Windows.Forms.Button buttonFtpServerDetail;
        private System.Windows.Forms.RadioButton radioButtonLocalDisk;
        private System.Windows.Forms.Label labelFolderPath;
        private System.Windows.Forms.Label labelFtpFileName;
        private System.Windows.Forms.TextBox textBoxFtpFileName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FtpUploadSettingsDialog));
            this.textBoxFolderPath = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.checkBoxDeleteFiles = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.radioButtonFtpServer = new System.Windows.Forms.RadioButton();
            this.textBoxServerAddress = new System.Windows.Forms.TextBox();
            this.labelServerAddress = new System.Windows.Forms.Label();
            this.buttonFtpServerDetail = new System.Windows.Forms.Button();
            this.radioButtonLocalDisk = new System.Windows.Forms.RadioButton();
            this.labelFolderPath = new System.Windows.Forms.Label();
            this.labelFtpFileName = new System.Windows.Forms.Label();
            this.textBoxFtpFileName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBoxFolderPath
            // 
            resources.ApplyResources(this.textBoxFolderPath, "textBoxFolderPath");
            this.textBoxFolderPath.Name = "textBoxFolderPath";
            this.textBoxFolderPath.ReadOnly = true;
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // checkBoxDeleteFiles
            // 
            resources.ApplyResources(this.checkBoxDeleteFiles, "checkBoxDeleteFiles");
            this.checkBoxDeleteFiles.Name = "checkBoxDeleteFiles";
            this.checkBoxDeleteFiles.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // radioButtonFtpServer
            // 
            resources.ApplyResources(this.radioButtonFtpServer, "radioButtonFtpServer");
            this.radioButtonFtpServer.Name = "radioButtonFtpServer";
            this.radioButtonFtpServer.TabStop = true;
            this.radioButtonFtpServer.UseVisualStyleBackColor = true;
            this.radioButtonFtpServer.CheckedChanged += new System.EventHandler(this.radioButtonFtpServer_CheckedChanged);
            // 
            // textBoxServerAddress
            // 
            resources.ApplyResources(this.textBoxServerAddress, "textBoxServerAddress");
            this.textBoxServerAddress.Name = "textBoxServerAddress";
            this.textBoxServerAddress.ReadOnly = true;
            // 
            // labelServerAddress
            // 
            resources.ApplyResources(this.labelServerAddress, "labelServerAddress");
            this.labelServerAddress.Name = "labelServerAddress";
            // 
            // buttonFtpServerDetail
            // 
            resources.ApplyResources(this.buttonFtpServerDetail, "buttonFtpServerDetail");
            this.buttonFtpServerDetail.Name = "buttonFtpServerDetail";
            this.buttonFtpServerDetail.UseVisualStyleBackColor = true;
            this.buttonFtpServerDetail.Click += new System.EventHandler(this.buttonFtpServerDetail_Click);
            // 
            // radioButtonLocalDisk
            // 
            resources.ApplyResources(this.radioButtonLocalDisk, "radioButtonLocalDisk");
            this.radioButtonLocalDisk.Name = "radioButtonLocalDisk";
            this.radioButtonLocalDisk.TabStop = true;
            this.radioButtonLocalDisk.UseVisualStyleBackColor = true;
            this.radioButtonLocalDisk.CheckedChanged += new System.EventHandler(this.radioButtonLocalDisk_CheckedChanged);
            // 
            // labelFolderPath
            // 
            resources.ApplyResources(this.labelFolderPath, "labelFolderPath");
            this.labelFolderPath.Name = "labelFolderPath";
            // 
            // labelFtpFileName
            // 
            resources.ApplyResources(this.labelFtpFileName, "labelFtpFileName");
            this.labelFtpFileName.Name = "labelFtpFileName";
            // 
            // textBoxFtpFileName
            // 
            resources.ApplyResources(this.textBoxFtpFileName, "textBoxFtpFileName");
            this.textBoxFtpFileName.Name = "textBoxFtpFileName";
            // 
            // FtpUploadSettingsDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelFtpFileName);
            this.Controls.Add(this.textBoxFtpFileName);
            this.Controls.Add(this.labelFolderPath);
            this.Controls.Add(this.radioButtonLocalDisk);
            this.Controls.Add(this.buttonFtpServerDetail);
            this.Controls.Add(this.labelServerAddress);
            this.Controls.Add(this.textBoxServerAddress);
            this.Controls.Add(this.radioButtonFtpServer);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.checkBoxDeleteFiles);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxFolderPath);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FtpUploadSettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FtpUploadSettingsDialog_HelpButtonClicked);
            this.Load += new System.EventHandler(this.FtpUploadSettingsDialog_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FtpUploadSettingsDialog_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #region Properties
        /// <summary>
        /// アップロード先を取得または設定する
        /// </summary>
        public FtpUploadTypes UploadType
        {
            get
            {
                if (this.radioButtonFtpServer.Checked == true)
                {
                    return FtpUploadTypes.Server;
                }
                else if (this.radioButtonLocalDisk.Checked == true)
                {
                    return FtpUploadTypes.LocalDisk;
                }
                else
                {   // 未選択
                    // With neither radio button checked, this reports LocalDisk, the same
                    // as the local disk choice.
                    return FtpUploadTypes.LocalDisk;
                }
            }
            set
            {
                // A value other than the two handled here unchecks both buttons. The getter then
                // reports LocalDisk.
                this.radioButtonFtpServer.Checked = value == FtpUploadTypes.Server;
                this.radioButtonLocalDisk.Checked = value == FtpUploadTypes.LocalDisk;
            }
        }

        /// <summary>
        /// FTPサーバのアドレスを取得または設定する
        /// </summary>
        public string FtpServerAddress
        {
            // The address is shown in a read-only box, so it changes only through this setter or
            // the detail dialog.
            get { return this.textBoxServerAddress.Text; }
            set { this.textBoxServerAddress.Text = value; }
        }

        /// <summary>
        /// サーバのユーザ名
        /// </summary>
        private string mFtpServerUserName;
        /// <summary>
        /// FTPサーバのユーザ名を取得または設定する
        /// </summary>
        public string FtpServerUserName
        {
            // The user name is held in a field, not a control; it is shown and edited only in
            // FtpServerDetailDialog.
            get { return this.mFtpServerUserName; }
            set { this.mFtpServerUserName = value; }
        }

        /// <summary>
        /// サーバのパスワード
        /// </summary>
        private string mFtpServerPassword;
        /// <summary>
        /// FTPサーバのパスワードを取得または設定する
        /// </summary>
        public string FtpServerPassword
        {
            // Like the user name, the password is never shown on this form and changes only
            // through this setter or the detail dialog.
            get { return this.mFtpServerPassword; }
            set { this.mFtpServerPassword = value; }
        }

        /// <summary>
        /// The SSL flag is false until the caller or the detail dialog sets it.
        /// </summary>
        private bool mFtpServerEnableSsl;
        /// <summary>
        /// FTPサーバのSSLを有効にしているかを取得または設定する
        /// </summary>
        public bool FtpServerEnableSsl
        {
            get { return this.mFtpServerEnableSsl; }
            set { this.mFtpServerEnableSsl = value; }
        }

        /// <summary>
        /// 配布フォルダのパスを取得または設定する
        /// </summary>
        public string FolderPath
        {
            get { return this.textBoxFolderPath.Text; }
            // The folder box is read-only too, so the path comes from the caller or from the
            // Browse button after its drive check.
            set { this.textBoxFolderPath.Text = value; }
        }

        /// <summary>
        /// SASファイルのファイル名を取得または設定する
        /// </summary>
        public string FileName
        {
            // The file name is validated only when OK is pressed: it must be non-empty and free of
            // invalid file-name characters.
            get { return this.textBoxFtpFileName.Text; }
            set { this.textBoxFtpFileName.Text = value; }
        }

        /// <summary>
        /// アップロード先のファイルを削除するかどうかを取得する
        /// </summary>
        public bool DeleteFiles
        {
            // This property has no setter, so the check box cannot be preset through this class
            // and starts in its designer state each time the form is created.
            get { return this.checkBoxDeleteFiles.Checked; }
        }

        /// <summary>
        /// 証明書を信頼しているかどうか
        /// </summary>
        private bool mIsServerCertificateTrusted;

        /// <summary>
        /// 証明書を信頼しているかどうか
        /// </summary>
        public bool IsServerCertificateTrusted
        {
            // The flag is only meaningful after OK has run Prepare, because buttonOK_Click copies
            // it from the transfer object; it is false until then.
            get { return this.mIsServerCertificateTrusted; }
        }

        /// <summary>
        /// 転送モードを取得または設定する
        /// </summary>
        private FtpTransferModes mFtpTransferMode;

        /// <summary>
        /// The transfer mode is passed to FtpServerTransfer only; the local disk transfer does not
        /// take it.
        /// </summary>
        public FtpTransferModes FtpTransferMode
        {
            get { return this.mFtpTransferMode; }
            set { this.mFtpTransferMode = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// フォームが表示される時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FtpUploadSettingsDialog_Load(object sender, EventArgs e)
        {
            try
            {
                // ボタンの有効状態を初期化する
                this.buttonFtpServerDetail.Enabled = this.radioButtonFtpServer.Checked;
                // These lines sync the two buttons with any radio state set through UploadType
                // before the form is shown; when neither radio is checked, both buttons end up
                // disabled.
                this.buttonBrowse.Enabled = this.radioButtonLocalDisk.Checked;
                // 入力領域の最後にカーソルを当てる
                this.textBoxFolderPath.SelectionStart = this.textBoxFolderPath.Text.Length;

                // ツールによっては表示しない
                this.labelFtpFileName.Visible = DalleTro.LibraryConfiguration.Default.ToolType == DalleTro.ToolTypes.Syvoza;
                // For the Syvoza tool type, only the file name is shown. The local disk radio
                // button, folder path, Browse button and delete option are hidden, and the delete
                // option is also disabled.
                this.textBoxFtpFileName.Visible = DalleTro.LibraryConfiguration.Default.ToolType == DalleTro.ToolTypes.Syvoza;
                this.radioButtonLocalDisk.Visible = DalleTro.LibraryConfiguration.Default.ToolType != DalleTro.ToolTypes.Syvoza;
                this.labelFolderPath.Visible = DalleTro.LibraryConfiguration.Default.ToolType != DalleTro.ToolTypes.Syvoza;
                this.textBoxFolderPath.Visible = DalleTro.LibraryConfiguration.Default.ToolType != DalleTro.ToolTypes.Syvoza;
                this.buttonBrowse.Visible = DalleTro.LibraryConfiguration.Default.ToolType != DalleTro.ToolTypes.Syvoza;
                this.checkBoxDeleteFiles.Visible = DalleTro.LibraryConfiguration.Default.ToolType != DalleTro.ToolTypes.Syvoza;
                this.checkBoxDeleteFiles.Enabled = DalleTro.LibraryConfiguration.Default.ToolType != DalleTro.ToolTypes.Syvoza;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// FTPサーバへのアップロードラジオボタン状態変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonFtpServer_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the FTP server choice can open the detail dialog.
                this.buttonFtpServerDetail.Enabled = this.radioButtonFtpServer.Checked;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// ネットワーク均等配置へのアップロードラジオボタン状態変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonLocalDisk_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the local disk choice can browse for a folder.
                this.buttonBrowse.Enabled = this.radioButtonLocalDisk.Checked;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// ヘルプボタンクリック(標準や右クリック)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FtpUploadSettingsDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Cancelling stops the form from entering question-mark help mode, so one click
                // opens the help directly.
                e.Cancel = true;
                this.ShowHelp();
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// ヘルプボタンクリック(キー操作)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hlpevent"></param>
        private void FtpUploadSettingsDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the event handled keeps F1 from being passed on to the parent's
                // HelpRequested.
                hlpevent.Handled = true;
                this.ShowHelp();
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// FTPサーバ詳細設定画面表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonFtpServerDetail_Click(object sender, EventArgs e)
        {
            try
            {
                FtpServerDetailDialog dialog;
                // The detail dialog edits copies of the five values, which are written back only
                // when it returns OK; Cancel leaves them all as they were.
                dialog = new FtpServerDetailDialog();
                dialog.Address = this.FtpServerAddress;
                dialog.UserName = this.FtpServerUserName;
                dialog.Password = this.FtpServerPassword;
                dialog.EnableSsl = this.FtpServerEnableSsl;
                dialog.FtpTransferMode = this.FtpTransferMode;

                DialogResult dialogResult;
                dialogResult = dialog.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    this.FtpServerAddress = dialog.Address;
                    this.FtpServerUserName = dialog.UserName;
                    this.FtpServerPassword = dialog.Password;
                    this.FtpServerEnableSsl = dialog.EnableSsl;
                    this.FtpTransferMode = dialog.FtpTransferMode;
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// リンク元参照ボタン操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                // フォルダパスの取得
                string folderPath;
                folderPath = null;
                bool isCancel;
                isCancel = false;

                // 別の線を掴んだときにエラーを出さないようにする
                System.IO.DriveInfo.GetDrives();

                // The loop runs until a folder passes the drive check or the user cancels. For
                // example, if GetDrive rejects the chosen path, its error is shown and the browser
                // reopens, starting again from the current FolderPath.
                while (string.IsNullOrEmpty(folderPath) && isCancel == false)
                {
                    using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                    {
                        dialog.Description = MessageString.FtpUploadDestinationSelectionDescription;
                        dialog.RootFolder = Environment.SpecialFolder.Desktop;
                        dialog.SelectedPath = this.FolderPath;
                        dialog.ShowNewFolderButton = true;
                        DialogResult dialogResult;
                        dialogResult = dialog.ShowDialog();
                        if (dialogResult == DialogResult.OK)
                        {
                            folderPath = dialog.SelectedPath;
                        }
                        else
                        {
                            folderPath = null;
                            isCancel = true;
                        }
                    }
                    if (string.IsNullOrEmpty(folderPath) == false)
                    {   // パスを取得できた
                        try
                        {
                            // ドライブを検証
                            DalleTro.Transfer.FtpLocalDiskTransfer.GetDrive(folderPath);
                        }
                        catch (Exception error)
                        {   // ドライブが見つからない
                            MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            // Clearing the path sends the loop back to the browser instead of
                            // accepting this folder.
                            folderPath = null;
                        }
                    }
                }

                if (string.IsNullOrEmpty(folderPath) == false)
                {   // パスを画面上に設定
                    // On cancel, FolderPath keeps its previous value.
                    this.FolderPath = folderPath;
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// データ転送操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The file name is checked first, whatever the upload target, and focus moves to
                // its box before the error is thrown so the user lands on the field to fix.
                if (string.IsNullOrEmpty(FileName))
                {   // ファイル名を指定できていない
                    this.textBoxFtpFileName.Focus();
                    throw new InvalidValueException(ErrorMessage.SasFileNameEmpty);
                }
                char[] invalidChars = Path.GetInvalidFileNameChars();
                // Any character from Path.GetInvalidFileNameChars, such as '/', rejects the name;
                // IndexOfAny returns -1 when none is present.
                if (0 <= FileName.IndexOfAny(invalidChars))
                {   // ファイル名に不正な文字がある
                    this.textBoxFtpFileName.Focus();
                    throw new InvalidValueException(ErrorMessage.SasFileNameInvalidFormat);
                }

                FtpTransfer ftpTransfer;
                switch (this.UploadType)
                {
                    case FtpUploadTypes.Server:
                        {
                            string serverAddress;
                            serverAddress = FtpServerAddress;
                            // Null and empty addresses are both rejected here. A non-empty string
                            // that is not an absolute URI makes the Uri constructor throw, which
                            // reaches the general catch and shows the hand icon.
                            if (string.IsNullOrEmpty(serverAddress) == true)
                            {
                                throw new InvalidValueException(ErrorMessage.ServerAddressNotSpecified);
                            }
                            Uri serverUri;
                            serverUri = new Uri(serverAddress);
                            NetworkCredential networkCredential;
                            networkCredential = FtpServerTransfer.CreateCredential(FtpServerUserName, FtpServerPassword, Application.ProductName);
                            ftpTransfer = new FtpServerTransfer(serverUri, networkCredential, FtpServerEnableSsl, DeleteFiles, FtpTransferMode);
                        }
                        break;
                    case FtpUploadTypes.LocalDisk:
                        {
                            // The local disk transfer takes only the folder and the delete flag;
                            // the address, credentials, SSL flag and transfer mode are not used.
                            ftpTransfer = new FtpLocalDiskTransfer(FolderPath, DeleteFiles);
                        }
                        break;
                    default:
                        // This branch cannot be reached through the current UploadType getter,
                        // which returns only Server or LocalDisk.
                        throw new InvalidOperationException();
                }
                bool result;
                // The transfer object is disposed as soon as Prepare returns and is not kept, so
                // the certificate flag has to be read inside the using block.
                using (ftpTransfer)
                {
                    result = ftpTransfer.Prepare();
                    this.mIsServerCertificateTrusted = ftpTransfer.IsServerCertificateTrusted;
                }

                // When Prepare returns false, the form stays open with no message from this
                // handler, so the user can change the settings and retry.
                if (result == true)
                {   // ダイアログを閉じる
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (InvalidValueException error)
            {
                // Validation errors get the exclamation icon; all other exceptions get the hand
                // icon.
                MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// キャンセルボタン操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // buttonCancel also has DialogResult.Cancel set in the designer and is the form's
                // CancelButton, so Esc closes the form the same way.
                this.DialogResult = DialogResult.Cancel;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// ヘルプを表示する
        /// </summary>
        private void ShowHelp()
        {
            // The key names the help topic for this form.
            HelpInfo.ShowHelp("FtpUploadSettingsDialog");
        }
        #endregion
    }
}
