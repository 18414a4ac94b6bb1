/*
 * Shows SAS transfer settings for the user to confirm or edit, in one of three modes set by the
 * two constructor flags. In the profile-confirm mode it reads a SasDataFile; otherwise it reads
 * and writes a TransferSettings, including the push-notification options and a reservation date
 * and time. On Load the form fills its controls from whichever model applies, the Edit button
 * opens SasDetailDialog to replace that model, and OK runs validation before closing. Validation
 * also changes TransferSettings.SasFolder by appending "FormatFiles" and converting it to a
 * slash-delimited path that starts and ends with '/'.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DalleTro.Transfer.ProFiles.SasData;
using DalleTro.Transfer.Sas;
using SylaRio.Language;

namespace SylaRio
{
    public partial class SasConfirmDialog : Form
    {
        // フォーマットファイルを格納するフォルダ名
        private const string FORMAT_FILES_SUBFOLDER_NAME = "FormatFiles";

        /// <summary>
        /// These flags are static, so each construction overwrites them for every instance; the
        /// static ShowHelp reads them too.
        /// </summary>
        private static bool mIsProFile;
        private static bool mIsProFileConfirm;

        /// <summary>
        /// The flags are only stored here; the caller must also assign SasDataFile (profile-confirm
        /// mode) or TransferSettings (every other mode) before the form loads, because
        /// RefrectScreen dereferences them.
        /// </summary>
        public SasConfirmDialog(bool isProFile , bool isProFileConfirm)
        {
            InitializeComponent();

            mIsProFile = isProFile;
            mIsProFileConfirm = isProFileConfirm;
        }

        #region Models

        /// <summary>
        /// SAS転送設定情報を設定または取得する
        /// </summary>
        public TransferSettings TransferSettings { get; set; }
        /// <summary>
        /// Source of the displayed values, and the object SasDetailDialog edits, only when both
        /// flags are true.
        /// </summary>
        public SasDataFile SasDataFile { get; set; }
        /// <summary>
        /// Names passed to SasDetailDialog in confirm mode; null is replaced by an empty list
        /// there.
        /// </summary>
        public List<string> OtherProFileName { get; set; }
        /// <summary>
        /// Shown in the profile-name box only in profile mode without confirmation.
        /// </summary>
        public string ProFileName { get; set; }
        /// <summary>
        /// 端末からのファイル受信通知使用フラグを設定または取得する
        /// </summary>
        private bool IsUseReceiveFileNotifications
        {
            get
            {
                return this.checkBoxIsUseReceiveFileNotifications.Checked;
            }
            // Checking the box also raises CheckedChanged when the value changes, and that handler
            // copies it into TransferSettings; the explicit update call still refreshes the
            // enabled state when the value is unchanged.
            set
            {
                this.checkBoxIsUseReceiveFileNotifications.Checked = value;

                UpdateEnalbedPushControls();
            }
        }

        /// <summary>
        /// 端末からのファイル受信通知種別を設定または取得する
        /// </summary>
        private FileNotificationTypes FileNotificationType
        {
            get
            {
                // If neither radio button is checked, ForcedUpdate is reported, matching the
                // setter's default.
                if (radioButtonForcedUpdate.Checked) return FileNotificationTypes.ForcedUpdate;
                if (radioButtonOptionalUpdate.Checked) return FileNotificationTypes.OptionalUpdate;

                // Default to Force
                return FileNotificationTypes.ForcedUpdate;
            }
            // Any value other than the two known types is stored as ForcedUpdate, so
            // TransferSettings and the radio buttons always agree after this setter runs.
            set
            {
                switch (value)
                {
                    case FileNotificationTypes.ForcedUpdate:
                        radioButtonForcedUpdate.Checked = true;
                        TransferSettings.FileNotificationType = FileNotificationTypes.ForcedUpdate;
                        break;
                    case FileNotificationTypes.OptionalUpdate:
                        radioButtonOptionalUpdate.Checked = true;
                        TransferSettings.FileNotificationType = FileNotificationTypes.OptionalUpdate;
                        break;
                    default:
                        // Default to Force
                        radioButtonForcedUpdate.Checked = true;
                        TransferSettings.FileNotificationType = FileNotificationTypes.ForcedUpdate;
                        break;
                }
            }
        }

        /// <summary>
        /// 端末からのファイル受信通知のファイル受信日時設定使用フラグを設定または取得する
        /// </summary>
        private bool IsEnablePushTimingDate
        {
            get
            {
                return this.checkBoxIsEnablePushTimingDate.Checked;
            }
            set
            {
                this.checkBoxIsEnablePushTimingDate.Checked = value;

                UpdateEnalbedPushTimingDateControls();
            }
        }

        /// <summary>
        /// 端末からのファイル受信通知のファイル受信日時 通知日を設定または取得する
        /// </summary>
        private string ReservationDateString
        {
            get
            {
                // Returns null while the timing checkbox is clear, so callers that concatenate it
                // get only a space and the time.
                if (IsEnablePushTimingDate) return this.dateTimePickerYYYYMMDD.Value.ToLongDateString();

                return null;
            }
            // The date text is joined with the current time of day and parsed using the current
            // culture, so it must be in a form DateTime.Parse accepts, such as the output of
            // ToLongDateString; null or empty selects today.
            set
            {
                DateTime now = DateTime.Now;
                if(!string.IsNullOrEmpty(value))
                {
                    string datetime = value + " " + now.ToLongTimeString();
                    DateTime setdate = DateTime.Parse(datetime);
                    this.dateTimePickerYYYYMMDD.Value = setdate;
                }
                else
                {
                    this.dateTimePickerYYYYMMDD.Value = now;
                }
               
            }
        }

        /// <summary>
        /// 端末からのファイル受信通知のファイル受信日時 通知時刻(H:m:s)を設定または取得する
        /// </summary>
        private string ReservationTimeString
        {
            get
            {
                if (IsEnablePushTimingDate) return this.dateTimePickerHHMMSS.Value.ToLongTimeString();

                return null;
            }
            // The time text is joined with today's long date before parsing, so only the time part
            // of the picker is meaningful; null or empty selects the current time.
            set
            {
                DateTime now = DateTime.Now;
                if (!string.IsNullOrEmpty(value))
                {
                    string datetime = now.ToLongDateString() + " " + value;
                    DateTime setdate = DateTime.Parse(datetime);
                    this.dateTimePickerHHMMSS.Value = setdate;
                }
                else
                {
                    this.dateTimePickerHHMMSS.Value = now;
                }
                
            }
        }

        /// <summary>
        /// 端末からのファイル受信通知のファイル受信日時を設定または取得する
        /// </summary>
        private DateTime? PushTimingDate
        {
            get
            {
                // Rebuilds the moment from the two pickers' long-format strings, parses it as
                // local time and converts it to UTC; for example, 10:00 local at UTC+9 becomes
                // 01:00 UTC.
                if (IsEnablePushTimingDate)
                {
                    string datetime = ReservationDateString + " " + ReservationTimeString;
                    DateTime utc = TimeZoneInfo.ConvertTimeToUtc(DateTime.Parse(datetime));
                    return utc;
                }

                return null;
            }
        }

        #endregion Models


        #region Events

        private void SasConfirmDialog_Load(object sender, EventArgs e)
        {
            InitilizeForm();
        }

        /// <summary>
        /// Runs on Load, after the caller has set the models, so RefrectScreen can read them.
        /// </summary>
        private void InitilizeForm()
        {
            // Fills the controls first; the visibility step and the title and name overrides below
            // then adjust the result.
            RefrectScreen();
            setConfirmProFileVisibility();
            if ( mIsProFile && mIsProFileConfirm ) {
                Text = Strings.TransferProFileConfirm + " (" + SasDataFile.TransferTypeString() + ")";
            }
            if ( !mIsProFile )
            {
                // In non-profile mode the box shows a formatted system profile name instead of a
                // real profile name.
                textBoxProFileName.Text = string.Format(CultureInfo.InvariantCulture, Strings.SystemProfileName, Strings.TransferTypeSas);
            }
            this.buttonOK.Focus();
        }

        private void RefrectScreen()
        {
            // Confirm mode shows the profile's stored values and hides the file-name row; the push
            // settings are skipped because setConfirmProFileVisibility hides that group.
            if ( mIsProFile && mIsProFileConfirm ) {
                textBoxProFileName.Text = SasDataFile.ProFileName;
                this.textBoxAddress.Text = SasDataFile.SasAddress;
                this.textBoxCompanyId.Text = SasDataFile.SasCompanyId;
                this.textBoxLoginId.Text = SasDataFile.SasLoginId;
                this.textBoxSasGroup.Text = SasDataFile.SasGroupTreeName;
                this.textBoxSasFolder.Text = SasDataFile.SasFolder;
                this.labelSasFileName.Visible = false;
                this.textBoxSasFileName.Visible = false;
                // The advanced group gets a fixed height while its file-name row is hidden.
                groupBoxAdvanced.Height = 74;
            } else {
                // The profile name is shown only in profile mode; otherwise InitilizeForm sets
                // that box.
                if (mIsProFile) {
                    this.textBoxProFileName.Text = ProFileName;
                }
                this.textBoxAddress.Text = TransferSettings.Address;
                this.textBoxCompanyId.Text = TransferSettings.CompanyId;
                this.textBoxLoginId.Text = TransferSettings.LoginId;
                this.textBoxSasGroup.Text = TransferSettings.SasGroupTreeName;
                this.textBoxSasFolder.Text = TransferSettings.SasFolder;
                this.textBoxSasFileName.Text = TransferSettings.SasFileName;
                // Assigning these properties runs their setters, so the checkboxes, radio buttons
                // and enabled states follow the stored settings.
                this.IsUseReceiveFileNotifications = TransferSettings.IsUseReceiveFileNotifications;
                this.FileNotificationType = TransferSettings.FileNotificationType;
                // This must precede the reservation block, because the Reservation*String getters
                // return null unless the timing checkbox is checked.
                this.IsEnablePushTimingDate = TransferSettings.IsUseReservation;
                if (TransferSettings.IsUseReservation)
                {
                    // The time is loaded first because SetReservationDateString reads it back from
                    // the picker to choose the date.
                    ReservationTimeString = TransferSettings.ReservationTimeString;
                    SetReservationDateString();
                }
            }
        }

        private void setConfirmProFileVisibility()
        {
            // Edit is disabled only in profile mode without confirmation.
            buttonEdit.Enabled = !mIsProFile || (mIsProFile && mIsProFileConfirm);
            groupBoxSettingsPushDelivery.Visible = !mIsProFileConfirm;
            textBoxSasFileName.ReadOnly = mIsProFileConfirm;
        }

        /// <summary>
        /// Picks the first date, starting today, whose reservation time has not yet passed and
        /// whose weekday is allowed; with no weekday flags set, any day is allowed.
        /// </summary>
        private void SetReservationDateString()
        {
            DateTime now = DateTime.Now;
            // Indexed like DayOfWeek, Sunday = 0 to Saturday = 6, so days[(int)now.DayOfWeek] is
            // today's flag.
            bool[] days = { TransferSettings.IsUseBookingDateSunday, TransferSettings.IsUseBookingDateMonday, TransferSettings.IsUseBookingDateTuesday,
                      TransferSettings.IsUseBookingDateWednesday, TransferSettings.IsUseBookingDateThursday, TransferSettings.IsUseBookingDateFriday, TransferSettings.IsUseBookingDateSaturday };
            int nowdayofweek = (int)(now.DayOfWeek);
            // With no weekdays selected: today if the time is still ahead, otherwise tomorrow.
            if (!TransferSettings.IsUseBookingDateSunday && !TransferSettings.IsUseBookingDateMonday && !TransferSettings.IsUseBookingDateTuesday &&
                !TransferSettings.IsUseBookingDateWednesday && !TransferSettings.IsUseBookingDateThursday && !TransferSettings.IsUseBookingDateFriday && !TransferSettings.IsUseBookingDateSaturday)
            {
                string datetime = now.ToLongDateString() + " " + ReservationTimeString;
                DateTime setdatetime = DateTime.Parse(datetime);
                if (now < setdatetime)
                {
                    ReservationDateString = now.ToLongDateString();
                }
                else
                {
                    ReservationDateString = now.AddDays(1).ToLongDateString();
                }
            }
            else if (days[nowdayofweek])
            {
                string datetime = now.ToLongDateString() + " " + ReservationTimeString;
                DateTime setdatetime = DateTime.Parse(datetime);
                if (now < setdatetime)
                {
                    ReservationDateString = now.ToLongDateString();
                }
                else
                {
                    // Today is selected but its time has passed, so the loop scans forward for the
                    // next selected weekday. Example: Wednesday and Friday selected, now Wednesday
                    // 10:00, time 09:00; Thursday is skipped, Friday matches, and the date becomes
                    // two days ahead.
                    do
                    {
                        nowdayofweek++;
                        if (nowdayofweek > 6) nowdayofweek = 0;
                        if(days[nowdayofweek])
                        {
                            int i;
                            // Counts the days from today to the chosen weekday; the count is 0
                            // only when the scan wraps back to today.
                            for (i = 0; now.AddDays(i).DayOfWeek != (DayOfWeek)Enum.ToObject(typeof(DayOfWeek), nowdayofweek); i++)
                            {
                            }
                            ReservationDateString = now.AddDays(i).ToLongDateString();

                            break;
                        }
                    } while (nowdayofweek != (int)(now.DayOfWeek));
                    datetime = ReservationDateString + " " + ReservationTimeString;
                    setdatetime = DateTime.Parse(datetime);
                    // Reached when only today's weekday is selected: the scan returns today, whose
                    // time has passed, so the date moves one week ahead.
                    if (now > setdatetime)
                    {
                        ReservationDateString = now.AddDays(7).ToLongDateString();
                    }
                }
            }
            else
            {
                // Today is not selected, so the next selected weekday is always a later date; for
                // example, Monday only, now Wednesday, gives five days ahead.
                do
                {
                    nowdayofweek++;
                    if (nowdayofweek > 6) nowdayofweek = 0;
                    if (days[nowdayofweek])
                    {
                        int i;
                        for (i = 0; now.AddDays(i).DayOfWeek != (DayOfWeek)Enum.ToObject(typeof(DayOfWeek), nowdayofweek); i++)
                        {
                        }
                        ReservationDateString = now.AddDays(i).ToLongDateString();

                        break;
                    }
                } while (nowdayofweek != (int)(now.DayOfWeek));
                string datetime = ReservationDateString + " " + ReservationTimeString;
                DateTime setdatetime = DateTime.Parse(datetime);
                if (now > setdatetime)
                {
                    ReservationDateString = now.AddDays(7).ToLongDateString();
                }
            }
        }

        /// <summary>
        /// VB1020 Validatorを行う
        /// </summary>
        /// <returns></returns>
        private bool DoValidate()
        {
            // In confirm mode nothing is checked and TransferSettings is left untouched.
            if (mIsProFileConfirm) {
                return true;
            }

            // Reads the value from TransferSettings, which the file-name TextChanged handler keeps
            // in step with the box.
            if (!DoValidateFileName(TransferSettings.SasFileName))
            {
                this.textBoxSasFileName.Focus();
                return false;
            }

            if (!DoValidatePushDateTime())
            {
                return false;
            }

            // The folder is changed only after both checks pass, so a failed check leaves
            // SasFolder unchanged; it then runs once per successful OK, just before the dialog
            // closes.
            if (!CombineFormatFilesFolder())
            {
                this.buttonEdit.Focus();
                return false;
            }

            // Runs after the subfolder is appended, so the separator added by Path.Combine is also
            // normalised.
            UniformFolderPath();

            return true;
        }


        /// <summary>
        /// ファイル名の値をValidatorする
        /// </summary>
        /// <param name="fileName">チェック対象のファイル名</param>
        /// <returns>true:正常　false:正常ではない</returns>

        private bool DoValidateFileName(string fileName)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                MessageBox.Show(ErrorMessage.SasFileNameEmpty, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Windows禁止コードかチェック
            char[] errChars = Path.GetInvalidFileNameChars();
            if (0 <= fileName.IndexOfAny(errChars))
            {
                MessageBox.Show(ErrorMessage.SasFileNameInvalidFormat, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Path.Combine throws on a null folder (ArgumentNullException), which is reported here and
        /// makes validation fail.
        /// </summary>
        private bool CombineFormatFilesFolder()
        {
            try
            {
                // 転送先フォルダにサブフォルダ「FormatFiles」を加える
                TransferSettings.SasFolder = Path.Combine(TransferSettings.SasFolder, FORMAT_FILES_SUBFOLDER_NAME);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }


        /// <summary>
        /// フォルダのパスの書式を
        /// ・区切り文字は「/」
        /// ・先頭と末尾の文字は「/」
        /// に解釈し直す
        /// </summary>
        private void UniformFolderPath()
        {
            // Example: "data\FormatFiles" becomes "/data/FormatFiles/". The indexing below assumes
            // a non-empty string, which holds here because CombineFormatFilesFolder always appends
            // the subfolder name.
            char UNIFORM_DELIMITER = '/';
            char WINDOWS_DELIMITER = '\\';

            // 区切り文字は「/」に置き換える
            TransferSettings.SasFolder = TransferSettings.SasFolder.Replace(WINDOWS_DELIMITER, UNIFORM_DELIMITER);

            if (TransferSettings.SasFolder[0] != UNIFORM_DELIMITER)
            {
                // 先頭が「/」ではない場合は「/」を付与する
                TransferSettings.SasFolder = UNIFORM_DELIMITER + TransferSettings.SasFolder;
            }

            if (TransferSettings.SasFolder[TransferSettings.SasFolder.Length - 1] != UNIFORM_DELIMITER)
            {
                // 末尾が「/」ではない場合は「/」を付与する
                TransferSettings.SasFolder = TransferSettings.SasFolder + UNIFORM_DELIMITER;
            }
        }

        /// <summary>
        /// 端末からのファイル受信通知のファイル受信日時Validatorを行う
        /// </summary>
        /// <returns></returns>
        private bool DoValidatePushDateTime()
        {
            // Nothing is checked or stored when notifications are turned off.
            if (!IsUseReceiveFileNotifications) return true;

            // Null when the reservation checkbox is clear; that case clears the stored timing and
            // is accepted.
            DateTime? pushdate = PushTimingDate;
            
            if (!pushdate.HasValue)
            {
                TransferSettings.FileNotificationSelectTiming = PushTimingDate;
                return true;
            }

            // Both sides are UTC, so the comparison is not affected by the local offset.
            DateTime today1hour = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddHours(1));

            // The push time must be at least one hour ahead: at 10:00 local, 10:30 is rejected and
            // 11:00 exactly is accepted, because Compare returns 0.
            if (DateTime.Compare(today1hour, pushdate.Value) > 0)
            {
                // 受信日時は現在時刻から1時間以降
                MessageBox.Show(ErrorMessage.SasPushTimingDateError, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The getter runs again here, so the stored value is re-parsed from the pickers rather
            // than copied from pushdate.
            TransferSettings.FileNotificationSelectTiming = PushTimingDate;

            return true;
        }

        private void SetSasSettings()
        {
            // The dialog is disposed when this block ends, whether or not the user accepts.
            using (SasDetailDialog dialog = new SasDetailDialog())
            {
                if (mIsProFileConfirm)
                {
                    List<string> otherProFileList = OtherProFileName;
                    // SasDetailDialog always receives a list, even when the caller never set
                    // OtherProFileName.
                    if (otherProFileList == null) {
                        otherProFileList = new List<string>();
                    }
                    dialog.SetValues(SasDataFile, otherProFileList);
                }
                else
                {
                    dialog.SetValues(TransferSettings);
                }

                DialogResult result = dialog.ShowDialog();
                // Cancelling the detail dialog leaves the models and the screen unchanged.
                if (result != DialogResult.OK) return;

                if (mIsProFileConfirm)
                {
                    // The edited values replace the model object rather than updating it in place;
                    // in the settings branch they are also saved to the application settings.
                    SasDataFile = dialog.GetSasDataFileValues();
                } else {
                    TransferSettings = dialog.GetValues();
                    Properties.Settings setting = Properties.Settings.Default;
                    setting.SetSasTransferSettings(TransferSettings);
                }

                // Re-reading the screen makes the controls show the replaced model; in non-confirm
                // mode this also recomputes the reservation date.
                RefrectScreen();
            }
        }

        private void textBoxSasFileName_TextChanged(object sender, EventArgs e)
        {
            // Keeps TransferSettings.SasFileName in step with the box, which DoValidate depends
            // on.
            TransferSettings.SasFileName = this.textBoxSasFileName.Text;
        }

        private void UpdateEnalbedPushControls()
        {
            this.radioButtonForcedUpdate.Enabled = this.IsUseReceiveFileNotifications;
            this.radioButtonOptionalUpdate.Enabled = this.IsUseReceiveFileNotifications;
            this.checkBoxIsEnablePushTimingDate.Enabled = this.IsUseReceiveFileNotifications;

            UpdateEnalbedPushTimingDateControls();
        }

        private void UpdateEnalbedPushTimingDateControls()
        {
            // The pickers are enabled only when both notifications and timing are checked.
            this.dateTimePickerYYYYMMDD.Enabled = this.IsUseReceiveFileNotifications && this.IsEnablePushTimingDate;
            this.dateTimePickerHHMMSS.Enabled = this.IsUseReceiveFileNotifications && this.IsEnablePushTimingDate;
        }

        private void checkBoxIsUseReceiveFileNotifications_CheckedChanged(object sender, EventArgs e)
        {
            // Notifications are written through as soon as they are toggled, so the value persists
            // even if validation later fails.
            TransferSettings.IsUseReceiveFileNotifications = this.IsUseReceiveFileNotifications;

            UpdateEnalbedPushControls();
        }

        private void radioButtonFileNotificationType_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, so a switch fires it twice; both calls store
            // the now-checked type.
            TransferSettings.FileNotificationType = this.FileNotificationType;
        }

        private void checkBoxIsEnablePushTimingDate_CheckedChanged(object sender, EventArgs e)
        {
            // The timing flag itself is not stored here; it reaches TransferSettings only as
            // FileNotificationSelectTiming during validation.
            UpdateEnalbedPushTimingDateControls();
        }

        private void PushTimingDate_ValueChanged(object sender, EventArgs e)
        {
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            this.SetSasSettings();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // On failure the dialog stays open; setting DialogResult closes a modal form.
            if (!DoValidate()) return;

            DialogResult = DialogResult.OK;
        }

        private void SasConfirmDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // イベントをキャンセルします。ヘルプ表示はHelpRequestedイベントで行います。
                e.Cancel = true;

                // The help topic depends on the mode flags; see ShowHelp.
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SasConfirmDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // イベントがキャンセルされたことを設定
                hlpevent.Handled = true;

                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void ShowHelp()
        {
            // Three topics are used: profile confirmation, profile without confirmation, and the
            // non-profile dialog.
            if (mIsProFile) {
                if (mIsProFileConfirm) {
                    DalleTro.Help.HelpInfo.ShowHelp("SasConfirmDialog.Profile");
                } else {
                    DalleTro.Help.HelpInfo.ShowHelp("SasConfirmDialog.Profile.Output");
                }
            } else {
                DalleTro.Help.HelpInfo.ShowHelp("SasConfirmDialog");
            }
        }

        #endregion Events
    }
}
