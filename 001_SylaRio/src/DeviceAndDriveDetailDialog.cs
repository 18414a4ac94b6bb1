/*
 * Lets the user edit a profile name and a directory path for a DeviceAndDriveDataFile. A caller
 * fills it with SetValues, which also stores the other profiles' names, and shows it modally. OK
 * runs CheckDeviceAndDriveSettings and closes the dialog only if every check passes. The caller
 * then reads the edited values back with GetDeviceAndDriveDataFileValues. The two text boxes hold
 * the only copy of the values, and the help button and the help key open the same help topic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DalleTro.Help;
using DalleTro.Transfer.ProFiles.DeviceAndDriveData;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
    /// <summary>
    /// デバイスとドライバ情報ダイアログクラス
    /// </summary>
    public partial class DeviceAndDriveDetailDialog : Form
    {
        /// <summary>デバイスとドライバ以外のプロファイル名</summary>
        private List<string> mOherProFileNames;

        /// <summary>
        /// デバイスとドライバ以外のプロファイル名　取得・設定
        /// </summary>
        private List<string> OtherProFileNames
        {
            // Stays null until SetValues assigns it, and CheckDeviceAndDriveSettings calls
            // Contains on it, so SetValues must run before the user can press OK.
            get { return mOherProFileNames; }
            set { mOherProFileNames = value; }
        }

        /// <summary>
        /// プロファイル名 取得・設定
        /// </summary>
        public string ProFileName
        {
            // The text box itself is the store, so the value read back is exactly what the user
            // typed, with no trimming.
            get { return textBoxProFileName.Text; }
            set { textBoxProFileName.Text = value; }
        }

        /// <summary>
        /// デバイスとドライバ資料ディレクトリパス 取得・設定
        /// </summary>
        public string DirectoryPath
        {
            get { return textBoxDirectoryPath.Text; }
            set { textBoxDirectoryPath.Text = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DeviceAndDriveDetailDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 設定値セット
        /// </summary>
        /// <param name="DeviceAndDriveDataFileFile">デバイスとドライバファイル</param>
        /// <param name="otherProFileNames">他のプロファイル名リスト</param>
        public void SetValues(
            DeviceAndDriveDataFile DeviceAndDriveDataFileFile, List<string> otherProFileNames)
        {
            // Stores the caller's list reference without copying it; it is used only for the
            // duplicate-name check in CheckDeviceAndDriveSettings.
            this.OtherProFileNames = otherProFileNames;
            ProFileName = DeviceAndDriveDataFileFile.ProFileName;
            DirectoryPath = DeviceAndDriveDataFileFile.DirectoryPath;
        }

        /// <summary>
        /// デバイスとドライバ情報ファイルのデータ取得
        /// </summary>
        /// <returns>デバイスとドライバ情報ファイルのデータ</returns>
        public DeviceAndDriveDataFile GetDeviceAndDriveDataFileValues()
        {
            // Builds a fresh object from the current text box contents and sets only these two
            // properties, so any other data on the object passed to SetValues is not carried over.
            return new DeviceAndDriveDataFile
                    {
                        ProFileName = ProFileName,
                        DirectoryPath = DirectoryPath
                    };
        }

        /// <summary>
        /// ヘルプボタン クリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeviceAndDriveDetailDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // Setting Cancel stops WinForms from switching to the question-mark help cursor,
                // so a click on the title-bar button opens the help straight away.
                e.Cancel = true;
                ShowHelp();
            }
            catch (Exception exception)
            {
                MessageBox.Show(
                        exception.Message,
                        Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// シフト + F1押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeviceAndDriveDetailDialog_HelpRequested(object sender, HelpEventArgs e)
        {
            try
            {
                // Marking the event handled keeps it from being passed on to parent controls after
                // the help has been shown.
                e.Handled = true;
                ShowHelp();
            }
            catch (Exception exception)
            {
                MessageBox.Show(
                        exception.Message,
                        Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ヘルプを表示
        /// </summary>
        void ShowHelp()
        {
            // Both help triggers end here, so they always open the same topic key.
            HelpInfo.ShowHelp("DevieAndDriveDetailDialog.Profile");
        }

        private void TextBox_Enter(object sender, EventArgs e)
        {
            try
            {
                // Shared by both text boxes; selecting all text on entry lets typed input replace
                // the old value instead of being added to it.
                TextBox textBox = sender as TextBox;
                if (textBox != null)
                {
                    textBox.SelectAll();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(
                        exception.Message,
                        Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// OKボタン クリック時
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // If a check throws, DialogResult stays unset and the modal dialog remains open
                // for correction; assigning OK is what closes it.
                CheckDeviceAndDriveSettings();
                DialogResult = DialogResult.OK;
            }
            catch (InvalidValueException exception)
            {
                // Validation failures are shown as warnings, while any other exception is shown as
                // an error.
                MessageBox.Show(
                        exception.Message,
                        Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
            }
            catch (Exception exception)
            {
                MessageBox.Show(
                        exception.Message,
                        Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
            }
        }

        private void CheckDeviceAndDriveSettings()
        {
            #region プロファイル名
            string proFileName = ProFileName;
            // Before throwing, the text is selected and focused so the user can retype it at once.
            if (string.IsNullOrEmpty(proFileName))
            {
                textBoxProFileName.SelectAll();
                textBoxProFileName.Select();
                throw new InvalidValueException(ErrorMessage.ProFileNameEmpty);
            }
            // The check uses List.Contains, whose string comparison is case-sensitive, so "Work"
            // does not clash with an existing "work"; unlike the other checks, this branch does
            // not move the focus.
            if (OtherProFileNames.Contains(proFileName))
            {
                throw new InvalidValueException(ErrorMessage.DuplicateProFileNameError);
            }
            #endregion

            #region ディレクトリパス
            string directoryPath = DirectoryPath;
            if (string.IsNullOrEmpty(directoryPath))
            {
                textBoxDirectoryPath.SelectAll();
                textBoxDirectoryPath.Select();
                throw new InvalidValueException(ErrorMessage.DeviceAndDriveDirectoryPathEmpty);
            }
            // The path must name an existing directory, so a path to a file or to a folder that
            // does not exist is rejected.
            if (false == Directory.Exists(directoryPath))
            {
                textBoxDirectoryPath.SelectAll();
                textBoxDirectoryPath.Select();
                throw new InvalidValueException(ErrorMessage.DeviceAndDriveDirectoryPathNotDirectory);
            }
            #endregion
        }

        /// <summary>
        /// フォルダ選択ダイアログ表示ボタン クリック時
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void buttonShowSaveFileDialog_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog browserDialog = new FolderBrowserDialog();

            // The browser starts at the typed path when that folder exists; otherwise it falls
            // back to a default folder.
            string initDirectoryPath = DirectoryPath;
            // ディレクトリが存在しない場合は、デフォルトとする
            if (false == Directory.Exists(initDirectoryPath))
            {
                // The fallback is DefaultDocumentFolder inside the user's Documents folder, for
                // example Documents joined with that setting's value.
                string documentPath = Environment.GetFolderPath(
                    Environment.SpecialFolder.Personal);
                Settings settings = Settings.Default;
                string dirPath =
                    Path.Combine(documentPath, settings.DefaultDocumentFolder);
                if (false == Directory.Exists(dirPath))
                {
                    // The folder is created if needed so the browser has an existing folder to
                    // open on.
                    Directory.CreateDirectory(dirPath);
                }
                initDirectoryPath = dirPath;
            }

            // ダイアログを表示する際にフォルダを指定
            browserDialog.Description =
                MessageString.DeviceAndDriveOutputDestinationSelectionDescription;
            browserDialog.SelectedPath = initDirectoryPath;
            // フォルダ作成ボタンを表示するかどうかを指定する
            browserDialog.ShowNewFolderButton = true;

            // ダイアログを表示する
            if (browserDialog.ShowDialog() == DialogResult.OK)
            {
                // The path changes only when the user confirms with OK; cancelling leaves the
                // typed text as it was.
                DirectoryPath = browserDialog.SelectedPath;
            }

            //後始末
            browserDialog.Dispose();
        }
    }
}
