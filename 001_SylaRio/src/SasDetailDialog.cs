/*
 * Edits SAS transfer settings in a property grid, either as plain transfer settings or as a named
 * transfer profile. Each SetValues overload loads a working TransferSettings object and turns the
 * profile-name row on or off. The matching getter then builds its result from that working object.
 * The OK handler checks the profile name in profile mode and the address in both modes before
 * closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalleTro.Transfer.ProFiles.SasData;
using DalleTro.Transfer.Sas;
using SylaRio.Language;

namespace SylaRio
{
    /// <summary>
    /// SAS 案内データ転送の設定 (または SAS の転送プロファイル) を編集するダイアログ
    /// </summary>
    public class SasDetailDialog : Form
    {
        #region フィールド
        /// <summary>
        /// 編集中の設定
        /// </summary>
        private TransferSettings mSettings = new TransferSettings();

        /// <summary>
        /// 他の転送プロファイルの名前 (プロファイルを編集するときの重複チェック用)
        /// </summary>
        private List<string> mOtherProFileNames = new List<string>();

        /// <summary>
        /// 転送プロファイルを編集しているかどうか
        /// </summary>
        private bool mIsProFile;

        private Label labelProFileName;
        private TextBox textBoxProFileName;
        private PropertyGrid propertyGridSettings;
        private Button buttonOK;
        private Button buttonCancel;
        #endregion

        /// <summary>
        /// ダイアログを初期化します。
        /// </summary>
        public SasDetailDialog()
        {
            this.InitializeComponent();
            // The dialog starts in plain settings mode, so the name row stays hidden until the
            // profile overload of SetValues runs.
            this.SetProFileMode(false);
        }

        #region 値の受け渡し
        /// <summary>
        /// 転送設定を編集します。
        /// </summary>
        public void SetValues(TransferSettings settings)
        {
            // The profile-name list from an earlier profile call is not reset here, but it is
            // ignored, because mIsProFile becomes false.
            this.mSettings = Copy(settings);
            this.propertyGridSettings.SelectedObject = this.mSettings;
            this.SetProFileMode(false);
        }

        /// <summary>
        /// 転送プロファイルを編集します。
        /// </summary>
        /// <param name="sasDataFile">転送プロファイル</param>
        /// <param name="otherProFileNames">他の転送プロファイルの名前</param>
        public void SetValues(SasDataFile sasDataFile, List<string> otherProFileNames)
        {
            this.mSettings = sasDataFile.MakeTransferSettings();
            // Null becomes an empty list, so the duplicate check on OK can call Contains without a
            // null test.
            this.mOtherProFileNames = otherProFileNames ?? new List<string>();
            // A name found in the other-profile list is rejected on OK, so the current name passes
            // unchanged only when that list leaves it out.
            this.textBoxProFileName.Text = sasDataFile.ProFileName;
            this.propertyGridSettings.SelectedObject = this.mSettings;
            this.SetProFileMode(true);
        }

        /// <summary>
        /// 編集した転送設定を取得します。
        /// </summary>
        public TransferSettings GetValues()
        {
            // Returns another copy, so each call gives an object that is independent of the
            // dialog's working settings.
            return Copy(this.mSettings);
        }

        /// <summary>
        /// 編集した転送プロファイルを取得します。
        /// </summary>
        public SasDataFile GetSasDataFileValues()
        {
            // Builds a new profile from the name box and the edited settings; fields are mapped
            // one by one, so a setting added to both types must also be listed here to carry over.
            TransferSettings s = this.mSettings;
            return new SasDataFile()
            {
                ProFileName = this.textBoxProFileName.Text,
                SasAddress = s.Address, SasCompanyId = s.CompanyId, SasLoginId = s.LoginId, Password = s.Password,
                SasGroupTreeName = s.SasGroupTreeName, SasGroupTreeValue = s.SasGroupTreeValue, SasFolder = s.SasFolder,
                IsUseReceiveFileNotifications = s.IsUseReceiveFileNotifications, FileNotificationType = s.FileNotificationType,
                IsUseReservation = s.IsUseReservation, ReservationTimeString = s.ReservationTimeString,
                IsUseBookingDateSunday = s.IsUseBookingDateSunday, IsUseBookingDateMonday = s.IsUseBookingDateMonday,
                IsUseBookingDateTuesday = s.IsUseBookingDateTuesday, IsUseBookingDateWednesday = s.IsUseBookingDateWednesday,
                IsUseBookingDateThursday = s.IsUseBookingDateThursday, IsUseBookingDateFriday = s.IsUseBookingDateFriday,
                IsUseBookingDateSaturday = s.IsUseBookingDateSaturday,
                ProxyType = s.ProxyType, ProxyAddress = s.ProxyAddress, ProxyPortNumber = s.ProxyPortNumber,
                IsEnabledProxyAuthentication = s.IsEnabledProxyAuthentication, ProxyUser = s.ProxyUser, ProxyPassword = s.ProxyPassword,
            };
        }

        /// <summary>
        /// 転送設定の複製を作ります (キャンセルしたときに呼び出し元の設定を変えないため)。
        /// </summary>
        private static TransferSettings Copy(TransferSettings s)
        {
            // Copies each property by plain assignment, so a property added to TransferSettings
            // stays at its default in the copy unless it is listed here.
            return new TransferSettings()
            {
                Address = s.Address, CompanyId = s.CompanyId, LoginId = s.LoginId, Password = s.Password,
                SasGroupTreeName = s.SasGroupTreeName, SasGroupTreeValue = s.SasGroupTreeValue, SasFolder = s.SasFolder,
                SasFileName = s.SasFileName, IsUseReceiveFileNotifications = s.IsUseReceiveFileNotifications,
                FileNotificationType = s.FileNotificationType, FileNotificationSelectTiming = s.FileNotificationSelectTiming,
                IsUseReservation = s.IsUseReservation, ReservationTimeString = s.ReservationTimeString,
                IsUseBookingDateSunday = s.IsUseBookingDateSunday, IsUseBookingDateMonday = s.IsUseBookingDateMonday,
                IsUseBookingDateTuesday = s.IsUseBookingDateTuesday, IsUseBookingDateWednesday = s.IsUseBookingDateWednesday,
                IsUseBookingDateThursday = s.IsUseBookingDateThursday, IsUseBookingDateFriday = s.IsUseBookingDateFriday,
                IsUseBookingDateSaturday = s.IsUseBookingDateSaturday,
                ProxyType = s.ProxyType, ProxyAddress = s.ProxyAddress, ProxyPortNumber = s.ProxyPortNumber,
                IsEnabledProxyAuthentication = s.IsEnabledProxyAuthentication, ProxyUser = s.ProxyUser, ProxyPassword = s.ProxyPassword,
                LocalFilePath = s.LocalFilePath,
            };
        }
        #endregion

        /// <summary>
        /// プロファイル名の欄を表示するかどうかを切り替えます。
        /// </summary>
        private void SetProFileMode(bool isProFile)
        {
            // The flag set here decides whether OK checks the profile name.
            this.mIsProFile = isProFile;
            this.labelProFileName.Visible = isProFile;
            this.textBoxProFileName.Visible = isProFile;
        }

        /// <summary>
        /// [OK] ボタン。プロファイル名と SAS のアドレスを確かめます。
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.mIsProFile)
                {
                    // In profile mode the name must be non-empty and not used by the other
                    // profiles; Contains compares exactly and case-sensitively, so 'A' and 'a'
                    // count as different names.
                    if (string.IsNullOrEmpty(this.textBoxProFileName.Text))
                    {
                        throw new InvalidValueException(ErrorMessage.ProFileNameEmpty);
                    }
                    if (this.mOtherProFileNames.Contains(this.textBoxProFileName.Text))
                    {
                        throw new InvalidValueException(ErrorMessage.DuplicateProFileNameError);
                    }
                }
                // Each check throws, so the single catch shows only the first rule that fails; the
                // address must then also parse as an absolute URI.
                if (string.IsNullOrEmpty(this.mSettings.Address))
                {
                    throw new InvalidValueException(ErrorMessage.SasAddressEmpty);
                }
                Uri uri;
                if (!Uri.TryCreate(this.mSettings.Address, UriKind.Absolute, out uri))
                {
                    throw new InvalidValueException(ErrorMessage.SasAddressInvalidFormat);
                }
                // The OK button has no DialogResult of its own, so this line is what makes
                // ShowDialog return OK; when a check fails, the dialog stays open.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (InvalidValueException ex)
            {
                // Only validation failures are caught; the message is shown as a warning and the
                // user can correct the input.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Cancel returns DialogResult.Cancel by itself, while OK goes through the click handler so
        /// that validation can stop the close; the name label and box sit above the grid and are
        /// hidden in plain mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelProFileName = new Label();
            this.textBoxProFileName = new TextBox();
            this.propertyGridSettings = new PropertyGrid();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelProFileName.AutoSize = true;
            this.labelProFileName.Location = new Point(12, 15);
            this.labelProFileName.Name = "labelProFileName";
            this.labelProFileName.Text = "labelProFileName";
            this.textBoxProFileName.Location = new Point(140, 12);
            this.textBoxProFileName.Name = "textBoxProFileName";
            this.textBoxProFileName.Size = new Size(280, 19);
            this.textBoxProFileName.TabIndex = 0;
            this.propertyGridSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.propertyGridSettings.Location = new Point(12, 42);
            this.propertyGridSettings.Name = "propertyGridSettings";
            this.propertyGridSettings.Size = new Size(410, 380);
            this.propertyGridSettings.TabIndex = 1;
            this.propertyGridSettings.ToolbarVisible = false;
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new Point(236, 432);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(90, 25);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(332, 432);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(90, 25);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "buttonCancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(434, 469);
            this.Controls.AddRange(new Control[] { this.labelProFileName, this.textBoxProFileName, this.propertyGridSettings, this.buttonOK, this.buttonCancel });
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(360, 300);
            this.Name = "SasDetailDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SasDetailDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
