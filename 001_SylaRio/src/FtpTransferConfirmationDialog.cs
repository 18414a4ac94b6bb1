/*
 * Shows a modal confirmation form for sending output to an FTP server, in one of two modes: a
 * system profile filled from FtpTransferSettings, where a transfer file name is shown and checked,
 * or a named FtpDataFile profile, where the file name is hidden. Callers fill the form through one
 * of the two SetValues overloads, may then call CheckFtpServerSettings to decide whether the edit
 * button shows, and after OK read the result back with GetValues or GetFtpDataFileValues. The edit
 * button opens FtpTransferSettingDialog seeded from the current fields and copies its result back;
 * in system-profile mode it also stores the settings in the application settings. Together,
 * mIsProFile and mIsEnabledfileName choose the mode, the help topic and the edit dialog's title.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Authentication;
using System.Windows.Forms;

using DalleTro.Help;
using DalleTro.Transfer;
using DalleTro.Transfer.ProFiles.FtpData;

namespace SylaRio
{
    /// <summary>
    /// FTPサーバへ転送確認ダイアログ表示クラス
    /// </summary>
    public partial class FtpTransferConfirmationDialog : Form
    {
        /// <summary>
        /// Set by SetValues(FtpTransferSettings) from the settings the caller passed in.
        /// </summary>
        private FtpTransferSettings mOldSettings;
        private bool mIsProFile = false;
        /// <summary>
        /// The password has no control on the form, so it lives only in this field and passes
        /// unchanged from SetValues to GetValues or GetFtpDataFileValues.
        /// </summary>
        private string mPassword;
        /// <summary>
        /// Profile names handed on to the edit dialog; SetValues(FtpTransferSettings) replaces it
        /// with an empty list.
        /// </summary>
        private List<string> mOherProFileNames = new List<string>();
        /// <summary>
        /// Backs IsEnableFileName; true means system-profile mode, where buttonOK_Click checks the
        /// file name.
        /// </summary>
        private bool mIsEnabledfileName = false;

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        public FtpTransferConfirmationDialog()
        {
            InitializeComponent();
            // AcceptButton is buttonOK, but the button has no DialogResult of its own, so the form
            // closes with OK only through buttonOK_Click.
            this.buttonOK.Focus();
        }

        /// <summary>
        /// FTPプロファイル名
        /// </summary>
        public string ProFileName
        {
            get { return this.textBoxProFileName.Text; }
            set { this.textBoxProFileName.Text = value; }
        }

        /// <summary>
        /// FTPプロファイルフラグ
        /// </summary>
        public bool IsProFile
        {
            get { return this.mIsProFile; }
            set { 
                // Besides storing the flag, the setter enables or disables the profile-name box,
                // so the flag and the box state stay in step.
                this.mIsProFile = value;
                this.textBoxProFileName.Enabled = value;
            }
        }

        /// <summary>
        /// アドレス
        /// </summary>
        public string Address
        {
            get { return this.textBoxAddress.Text; }
            set { this.textBoxAddress.Text = value; }
        }

        /// <summary>
        /// ユーザー名
        /// </summary>
        public string UserName
        {
            get { return this.textBoxUserName.Text; }
            set { this.textBoxUserName.Text = value; }
        }

        /// <summary>
        /// パスワード
        /// </summary>
        public string Password
        {
            get { return this.mPassword; }
            set { this.mPassword = value; }
        }

        /// <summary>
        /// SSLを使用する
        /// </summary>
        public bool EnableSsl
        {
            get { return this.checkBoxEnableSsl.Checked; }
            set { this.checkBoxEnableSsl.Checked = value; }
        }

        /// <summary>
        /// 転送モード
        /// </summary>
        public FtpTransferModes FtpTransferMode
        {
            get 
            {
                FtpTransferModes ret;
                // Expects a selected item, which the setter supplies when the value is PassiveMode
                // or ActiveMode; with nothing selected, SelectedItem is null.
                string value = this.comboBoxFtpTransferMode.SelectedItem.ToString();

                // Maps the shown, localized text back to the enum; any text that is neither string
                // falls back to PassiveMode.
                if (Language.Strings.FtpTransferModePassive.Equals(value))
                {
                    ret = FtpTransferModes.PassiveMode;
                }
                else if (Language.Strings.FtpTransferModeActive.Equals(value))
                {
                    ret = FtpTransferModes.ActiveMode;
                }
                else
                {
                    ret = FtpTransferModes.PassiveMode;
                }
                return ret;
            }
            set
            {
                // Rebuilds the list on every set, so items never pile up across repeated SetValues
                // calls.
                this.comboBoxFtpTransferMode.Items.Clear();

                // Adds one localized string per known enum member and selects the one that equals
                // value; members not in the switch add nothing.
                foreach (FtpTransferModes item in Enum.GetValues(typeof(FtpTransferModes)))
                {
                    switch (item)
                    {
                        case FtpTransferModes.PassiveMode:
                            this.comboBoxFtpTransferMode.Items.Add(Language.Strings.FtpTransferModePassive);
                            if (item.Equals(value))
                            {
                                this.comboBoxFtpTransferMode.SelectedItem = Language.Strings.FtpTransferModePassive;
                            }
                            break;
                        case FtpTransferModes.ActiveMode:
                            this.comboBoxFtpTransferMode.Items.Add(Language.Strings.FtpTransferModeActive);
                            if (item.Equals(value))
                            {
                                this.comboBoxFtpTransferMode.SelectedItem = Language.Strings.FtpTransferModeActive;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 最終サーバ転送時使用したプロファイル以外のプロファイル名
        /// </summary>
        private List<string> OtherProFileNames
        {
            get { return this.mOherProFileNames; }
            set { this.mOherProFileNames = value; }
        }
        
        /// <summary>
        /// 転送ファイル名
        /// </summary>
        public string FileName
        {
            get { return this.textBoxFileName.Text; }
            set { this.textBoxFileName.Text = value; }
        }

        /// <summary>
        /// FTPサーバへの転送ファイル名の表示フラグ
        /// </summary>
        public bool IsEnableFileName
        {
            get { return this.mIsEnabledfileName; }
            set
            {
                this.mIsEnabledfileName = value;
                // Shows or hides the file-name box and its label together, so the label never
                // shows on its own.
                this.textBoxFileName.Visible = value;
                this.labelFileName.Visible = value;
            }
        }

        /// <summary>
        /// 値を設定します
        /// </summary>
        /// <param name="settings">設定値</param>
        public void SetValues(FtpTransferSettings settings)
        {
            // System-profile mode: the flag goes false first so the profile-name box is disabled
            // before its text is set.
            this.IsProFile = false;
            this.OtherProFileNames = new List<string>();
            this.mOldSettings = settings;
            // The profile name is not read from the settings; it is built by putting the FTP
            // transfer-type name into the SystemProfileName format.
            this.ProFileName = String.Format(CultureInfo.InvariantCulture, Language.Strings.SystemProfileName, Language.Strings.TransferTypeFtp);
            // Runs the setter a second time with its own value, which leaves the profile-name box
            // disabled.
            this.IsProFile = this.IsProFile;
            this.Address = settings.CommandOutputFtpServerAddress;
            this.UserName = settings.CommandOutputFtpServerUserName;
            this.Password = settings.CryptoCommandOutputFtpServerPassword;
            this.EnableSsl = settings.CommandOutputFtpServerEnableSsl;
            this.FtpTransferMode = settings.FtpTransferMode;
            this.FileName = settings.FtpFileName;
            // Turns on the file-name controls, so buttonOK_Click will require a valid file name.
            this.IsEnableFileName = true;
        }

        /// <summary>
        /// 値を取得します
        /// </summary>
        /// <returns>設定値</returns>
        public FtpTransferSettings GetValues()
        {
            string address = textBoxAddress.Text;
            if (!String.IsNullOrEmpty(address) && !address.EndsWith("/", StringComparison.Ordinal))
            {
                address += "/";
            }

            // The result holds the address, user name, password, SSL flag and transfer mode; the
            // file name is read separately through FileName.
            FtpTransferSettings ret = new FtpTransferSettings()
            {
                CommandOutputFtpServerAddress = address,
                CommandOutputFtpServerUserName = this.UserName,
                CryptoCommandOutputFtpServerPassword = this.Password,
                CommandOutputFtpServerEnableSsl = this.EnableSsl,
                FtpTransferMode = this.FtpTransferMode,
            };
            return ret;         
        }

        /// <summary>
        /// FTPプロファイルの設定値を取得します
        /// </summary>
        /// <returns>ファイル設定値</returns>
        public FtpDataFile GetFtpDataFileValues()
        {
            // Same trailing-slash rule as in GetValues, so both return shapes agree on the
            // address.
            string address = textBoxAddress.Text;
            if (!String.IsNullOrEmpty(address) && !address.EndsWith("/", StringComparison.Ordinal))
            {
                address += "/";
            }

            FtpDataFile ret = new FtpDataFile()
            {
                ProFileName = this.ProFileName,
                FtpServerAddress = address,
                FtpServerUserName = this.UserName,
                FtpServerPassword = this.Password,
                FtpServerEnableSsl = this.EnableSsl,
                FtpTransferModes = this.FtpTransferMode
            };
            return ret;
        }

        /// <summary>
        /// 値を設定します
        /// </summary>
        /// <param name="FtpDataFile">設定値</param>
        /// <param name="otherProFileNames">システムプロファイル以外のプロファイル名</param>
        public void SetValues(FtpDataFile FtpDataFile, List<string> otherProFileNames)
        {
            this.OtherProFileNames = otherProFileNames;
            // Profile mode: the profile-name box is enabled and the file-name controls are hidden
            // below, so buttonOK_Click skips its checks.
            this.IsProFile = true;
            this.ProFileName = FtpDataFile.ProFileName;
            this.Address = FtpDataFile.FtpServerAddress;
            this.UserName = FtpDataFile.FtpServerUserName;
            this.Password = FtpDataFile.FtpServerPassword;
            this.EnableSsl = FtpDataFile.FtpServerEnableSsl;
            this.FtpTransferMode = FtpDataFile.FtpTransferModes;
            this.IsEnableFileName = false;
        }

        /// <summary>
        /// TextBoxにフォーカスが移った場合、テキスト全体を選択
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void TextBox_Enter(object sender, EventArgs e)
        {
            try
            {
                // Wired in the designer to the address and user-name boxes only; the cast guards
                // against any other sender.
                TextBox textBox = sender as TextBox;
                if (textBox != null)
                {
                    textBox.SelectAll();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 保存ボタン押下処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is put back in the finally block, including on the early return
                // when the edit dialog is cancelled.
                Cursor.Current = Cursors.WaitCursor;

                // The edit dialog is seeded from what this form shows now, with the address
                // already normalized to end in a slash.
                FtpDataFile values = this.GetFtpDataFileValues();

                if (null != values)
                {
                    using (FtpTransferSettingDialog dialog = new FtpTransferSettingDialog())
                    {
                        // System-profile mode (not a profile and file name shown) gives the edit
                        // dialog a server-settings title instead of its default one.
                        if (this.mIsProFile == false && this.IsEnableFileName)
                        {
                            dialog.Text = Language.Strings.FtpSeverSetting;
                        }
                        dialog.SetValues(values, this.OtherProFileNames);
                        // The child dialog's profile flag is the opposite of this form's file-name
                        // flag, so it works in profile mode only when this form hides the file
                        // name.
                        dialog.IsProFile = !this.IsEnableFileName;

                        // ダイアログ表示
                        DialogResult result = dialog.ShowDialog();
                        if (result != DialogResult.OK)
                        {
                            // If the edit is cancelled, the fields keep their earlier values.
                            return;
                        }
                        values = dialog.GetFtpDataFileValues();
                        // The profile name is taken from the dialog's own property, and the other
                        // fields from the FtpDataFile it returns.
                        this.ProFileName = dialog.ProFileName;
                        this.Address = values.FtpServerAddress;
                        this.UserName = values.FtpServerUserName;
                        this.Password = values.FtpServerPassword;
                        this.EnableSsl = values.FtpServerEnableSsl;
                        // Goes through the FtpTransferMode setter, so the combo box is rebuilt
                        // with the new mode selected.
                        this.FtpTransferMode = values.FtpTransferModes;

                        // Only in system-profile mode are the edited values also written back to
                        // the application settings; named profiles are only updated on this form.
                        if (this.mIsProFile == false && this.IsEnableFileName)
                        {
                            FtpTransferSettings settings = dialog.GetValues();
                            Properties.Settings currentSettings = Properties.Settings.Default;
                            currentSettings.SetFtpTransferSettings(settings);
                        }
                    }
                }
            }
            catch (InvalidValueException ex)
            {
                MessageBox.Show(ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            catch (WebException ex)
            {
                // WebException and AuthenticationException are both shown with the
                // ConnectionTestFailed message wrapped around the exception text, as warnings
                // rather than errors.
                string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.ConnectionTestFailed, ex.Message);
                MessageBox.Show(message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            catch (AuthenticationException ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.ConnectionTestFailed, ex.Message);
                MessageBox.Show(message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// OKボタンクリック処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The file-name checks run only in system-profile mode; in profile mode the form
            // closes with OK right away.
            if (this.IsEnableFileName)
            {
                if (string.IsNullOrEmpty(this.FileName))
                {
                    this.textBoxFileName.Focus();
                    // The focus moves before the message. Returning here leaves DialogResult
                    // unset, so the dialog does not close with OK.
                    MessageBox.Show(Language.ErrorMessage.SasFileNameEmpty,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
                var invalidFileNameChars = Path.GetInvalidFileNameChars();
                // IndexOfAny gives -1 when no forbidden character is found, so any result of 0 or
                // more rejects the name; for example "out/put.txt" fails on Windows because '/' is
                // forbidden there.
                if (0 <= this.FileName.IndexOfAny(invalidFileNameChars))
                {
                    this.textBoxFileName.Focus();
                    MessageBox.Show(Language.ErrorMessage.SasFileNameInvalidFormat,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
            }
            // Setting DialogResult on a form shown with ShowDialog closes it and hands OK back to
            // the caller.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// ヘルプメッセージ表示ボタン押下
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void FtpTransferConfirmationDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // Cancelling the event stops the form from switching to the question-mark help
                // cursor and shows the help page right away instead.
                e.Cancel = true;

                // ヘルプ表示
                this.ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ヘルプメッセージ表示要求
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">要求が発生した原因に関する情報</param>
        private void FtpTransferConfirmationDialog_HelpRequested(object sender, HelpEventArgs e)
        {
            try
            {
                // Marking the event handled stops the help request from being passed up to the
                // parent control.
                e.Handled = true;

                // ヘルプ表示
                this.ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Ftpサーバ設定ボタン表示チェック
        /// </summary>
        public void CheckFtpServerSettings()
        {
            // Hides the edit button only when the form is in profile mode and the file name is
            // shown at the same time; both SetValues overloads leave it visible. Call it after the
            // flags are set, since it reads them only once.
            this.buttonEdit.Visible = !this.IsProFile || !this.IsEnableFileName;
        }

        /// <summary>
        /// ヘルプ表示処理を行います
        /// </summary>
        private void ShowHelp()
        {
            // Chooses one of three help topics: profile with the file name hidden, profile with
            // the file name shown, or the system-profile dialog.
            if (this.mIsProFile)
            {
                if (!this.IsEnableFileName)
                {
                    HelpInfo.ShowHelp("FtpTransferConfirmationDialog.Profile");
                }
                else
                {
                    HelpInfo.ShowHelp("FtpTransferConfirmationDialog.Profile.Output");
                }
            }
            else
            {
                HelpInfo.ShowHelp("FtpTransferConfirmationDialog");
            }
        }
    }
}
