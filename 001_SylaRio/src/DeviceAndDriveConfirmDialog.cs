/*
 * Shows a transfer profile's output folder in one of two modes, fixed at construction. For an
 * output confirmation, the profile name is read-only and the output file name is shown and
 * editable. For profile editing, the name is editable, the file name fields are hidden, and OK
 * also checks the name. The caller loads a profile through the DeviceAndDriveDataFile setter and,
 * after OK, reads it back from the getter. buttonOK_Click sets DialogResult only after every check
 * passes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DalleTro.Transfer.ProFiles.DeviceAndDriveData;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
    /// <summary>
    /// デバイスとドライブへの出力の確認ダイアログ。出力先のフォルダと出力するファイル名を確かめます。
    /// 転送プロファイルの変更に使うときは、ファイル名の代わりにプロファイル名を編集します。
    /// </summary>
    public class DeviceAndDriveConfirmDialog : Form
    {
        #region フィールド
        /// <summary>
        /// 転送プロファイルの変更に使うかどうか
        /// </summary>
        private readonly bool mIsProFile;

        /// <summary>
        /// 確認している転送プロファイル
        /// </summary>
        private DeviceAndDriveDataFile mDeviceAndDriveDataFile;

        private Label labelProFileName;
        private TextBox textBoxProFileName;
        private Label labelDirectoryPath;
        private TextBox textBoxDirectoryPath;
        private Button buttonBrowse;
        private Label labelFileName;
        private TextBox textBoxFileName;
        private Button buttonOK;
        private Button buttonCancel;
        #endregion

        /// <summary>
        /// ダイアログを初期化します。
        /// </summary>
        /// <param name="isProFile">転送プロファイルの変更に使うなら true、出力の確認に使うなら false</param>
        public DeviceAndDriveConfirmDialog(bool isProFile)
        {
            this.mIsProFile = isProFile;
            this.OtherProFileName = new List<string>();
            this.InitializeComponent();
            this.Text = Settings.Default.ApplicationTitle;
            this.textBoxProFileName.ReadOnly = !isProFile;
            this.labelFileName.Visible = !isProFile;
            this.textBoxFileName.Visible = !isProFile;
        }

        #region プロパティ
        /// <summary>
        /// 転送プロファイル。OK で閉じたときは編集した内容を返します。
        /// </summary>
        public DeviceAndDriveDataFile DeviceAndDriveDataFile
        {
            get
            {
                // When nothing was set, a new DeviceAndDriveDataFile is used; otherwise the result
                // of Clone on the stored object is used. Only ProFileName and DirectoryPath come
                // from the text boxes. The boxes are read on each call, whether or not the dialog
                // closed with OK.
                DeviceAndDriveDataFile dataFile = this.mDeviceAndDriveDataFile == null
                    ? new DeviceAndDriveDataFile() : (DeviceAndDriveDataFile)this.mDeviceAndDriveDataFile.Clone();
                dataFile.ProFileName = this.textBoxProFileName.Text;
                dataFile.DirectoryPath = this.textBoxDirectoryPath.Text;
                return dataFile;
            }
            set
            {
                this.mDeviceAndDriveDataFile = value;
                // Setting null clears both text boxes, and the getter then builds a fresh object.
                this.textBoxProFileName.Text = value == null ? string.Empty : value.ProFileName;
                this.textBoxDirectoryPath.Text = value == null ? string.Empty : value.DirectoryPath;
            }
        }

        /// <summary>
        /// 出力するファイル名
        /// </summary>
        public string OutputFormatFileName
        {
            get { return this.textBoxFileName.Text; }
            set { this.textBoxFileName.Text = value; }
        }

        /// <summary>
        /// 他の転送プロファイルの名前 (プロファイル名の重複チェック用)
        /// </summary>
        public List<string> OtherProFileName { get; set; }
        #endregion

        /// <summary>
        /// [OK] ボタン。プロファイル名とフォルダを確かめます。
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.mIsProFile)
                {
                    if (string.IsNullOrEmpty(this.textBoxProFileName.Text))
                    {
                        // Each failing check selects the offending text box before throwing, so
                        // focus is on that box when the warning closes.
                        this.textBoxProFileName.Select();
                        throw new InvalidValueException(ErrorMessage.ProFileNameEmpty);
                    }
                    // A null list skips this check. List.Contains uses default string equality, so
                    // the comparison is case-sensitive. The caller must leave the edited profile's
                    // own name out of the list, or keeping the name unchanged is reported as a
                    // duplicate.
                    if (this.OtherProFileName != null && this.OtherProFileName.Contains(this.textBoxProFileName.Text))
                    {
                        this.textBoxProFileName.Select();
                        throw new InvalidValueException(ErrorMessage.DuplicateProFileNameError);
                    }
                }
                // The folder is checked in both modes and must name a directory that exists when
                // OK is pressed. The output file name is not checked here.
                string directoryPath = this.textBoxDirectoryPath.Text;
                if (string.IsNullOrEmpty(directoryPath))
                {
                    this.textBoxDirectoryPath.Select();
                    throw new InvalidValueException(ErrorMessage.DeviceAndDriveDirectoryPathEmpty);
                }
                if (!Directory.Exists(directoryPath))
                {
                    this.textBoxDirectoryPath.Select();
                    throw new InvalidValueException(ErrorMessage.DeviceAndDriveDirectoryPathNotDirectory);
                }
                this.DialogResult = DialogResult.OK;
            }
            catch (InvalidValueException ex)
            {
                // Only InvalidValueException is caught. Because DialogResult stays unset, the
                // dialog remains open for correction after the warning.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// [参照] ボタン。フォルダを選びます。
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog browserDialog = new FolderBrowserDialog())
            {
                browserDialog.Description = MessageString.DeviceAndDriveOutputDestinationSelectionDescription;
                // The browser starts at the typed folder only if that folder exists. Cancelling
                // the browser leaves the text unchanged.
                if (Directory.Exists(this.textBoxDirectoryPath.Text))
                {
                    browserDialog.SelectedPath = this.textBoxDirectoryPath.Text;
                }
                browserDialog.ShowNewFolderButton = true;
                if (browserDialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.textBoxDirectoryPath.Text = browserDialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// buttonOK has no DialogResult of its own, so a click or Enter (AcceptButton) closes the
        /// dialog only through buttonOK_Click's checks. buttonCancel and Escape close it directly
        /// with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelProFileName = new Label();
            this.textBoxProFileName = new TextBox();
            this.labelDirectoryPath = new Label();
            this.textBoxDirectoryPath = new TextBox();
            this.buttonBrowse = new Button();
            this.labelFileName = new Label();
            this.textBoxFileName = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelProFileName.AutoSize = true;
            this.labelProFileName.Location = new Point(12, 15);
            this.labelProFileName.Name = "labelProFileName";
            this.labelProFileName.Text = "labelProFileName";
            this.textBoxProFileName.Location = new Point(150, 12);
            this.textBoxProFileName.Name = "textBoxProFileName";
            this.textBoxProFileName.Size = new Size(300, 20);
            this.textBoxProFileName.TabIndex = 0;
            this.labelDirectoryPath.AutoSize = true;
            this.labelDirectoryPath.Location = new Point(12, 45);
            this.labelDirectoryPath.Name = "labelDirectoryPath";
            this.labelDirectoryPath.Text = "labelDirectoryPath";
            this.textBoxDirectoryPath.Location = new Point(150, 42);
            this.textBoxDirectoryPath.Name = "textBoxDirectoryPath";
            this.textBoxDirectoryPath.Size = new Size(300, 20);
            this.textBoxDirectoryPath.TabIndex = 1;
            this.buttonBrowse.Location = new Point(456, 40);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new Size(90, 23);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "buttonBrowse";
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            this.labelFileName.AutoSize = true;
            this.labelFileName.Location = new Point(12, 75);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Text = "labelFileName";
            this.textBoxFileName.Location = new Point(150, 72);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new Size(300, 20);
            this.textBoxFileName.TabIndex = 3;
            this.buttonOK.Location = new Point(375, 108);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(80, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = Strings.ButtonOk;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(466, 108);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(80, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = DialogResult.Cancel.ToString();
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(558, 143);
            this.Controls.AddRange(new Control[] { this.labelProFileName, this.textBoxProFileName, this.labelDirectoryPath,
                this.textBoxDirectoryPath, this.buttonBrowse, this.labelFileName, this.textBoxFileName, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeviceAndDriveConfirmDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
