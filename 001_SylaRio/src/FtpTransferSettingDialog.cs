/*
 * Edits FTP server connection settings in two modes: a system-wide setting (FtpTransferSettings)
 * or a named profile (FtpDataFile). The caller fills the dialog with one of the SetValues
 * overloads, shows it, then reads the result back with GetValues or GetFtpDataFileValues. The
 * public properties read and write the designer controls directly, so the form's state lives in
 * those controls. The overload used sets mIsProFile and the list of other profile names, and these
 * decide how OK is validated and which help topic opens. OK and the connection test both check the
 * address through CheckFtpServerSettings, and the dialog closes with OK only when every check
 * passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Net;
using System.Security.Authentication;
using System.Windows.Forms;
using DalleTro.Help;
using DalleTro.Transfer;
using DalleTro.Transfer.ProFiles.FtpData;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
    public partial class FtpTransferSettingDialog : Form
    {
        public FtpTransferSettingDialog()
        {
            InitializeComponent();
        }

        public string ProFileName
        {
            get { return this.textBoxProFileName.Text; }
            set { this.textBoxProFileName.Text = value; }
        }

        /// <summary>
        /// Besides storing the mode, the setter enables the profile name box only in profile mode,
        /// so the system setting shows its name but it cannot be edited.
        /// </summary>
        public bool IsProFile
        {
            get { return this.mIsProFile; }
            set { this.mIsProFile = value; this.textBoxProFileName.Enabled = value; }
        }
        public string Address
        {
            get { return this.textBoxAddress.Text; }
            set { this.textBoxAddress.Text = value; }
        }

        public string UserName
        {
            get { return this.textBoxUserName.Text; }
            set { this.textBoxUserName.Text = value; }
        }

        public string Password
        {
            get { return this.textBoxPassword.Text; }
            set { this.textBoxPassword.Text = value; }
        }

        public bool EnableSsl
        {
            get { return this.checkBoxEnableSsl.Checked; }
            set { this.checkBoxEnableSsl.Checked = value; }
        }
        
        /// <summary>
        /// Maps between the enum and the localized display strings held in the combo box.
        /// </summary>
        public FtpTransferModes FtpTransferMode
        {
            get
            {
                // Reads SelectedItem, so the setter must have run first to fill and select an
                // item; both SetValues overloads do this. Text that matches neither known string
                // falls back to passive mode.
                string selectedText = this.comboBoxFtpTransferMode.SelectedItem.ToString();
                if (Strings.FtpTransferModePassive.Equals(selectedText))
                {
                    return FtpTransferModes.PassiveMode;
                }
                if (Strings.FtpTransferModeActive.Equals(selectedText))
                {
                    return FtpTransferModes.ActiveMode;
                }
                return FtpTransferModes.PassiveMode;
            }
            // Rebuilds the item list from scratch in the enum's declaration order, adding one
            // display string per handled member and selecting the one equal to value. If value
            // matches no handled member, no item is selected.
            set
            {
                this.comboBoxFtpTransferMode.Items.Clear();
                foreach (FtpTransferModes ftpTransferMode in Enum.GetValues(typeof(FtpTransferModes)))
                {
                    switch (ftpTransferMode)
                    {
                        case FtpTransferModes.PassiveMode:
                            this.comboBoxFtpTransferMode.Items.Add(Strings.FtpTransferModePassive);
                            if (ftpTransferMode.Equals(value))
                            {
                                this.comboBoxFtpTransferMode.SelectedItem = Strings.FtpTransferModePassive;
                            }
                            break;
                        case FtpTransferModes.ActiveMode:
                            this.comboBoxFtpTransferMode.Items.Add(Strings.FtpTransferModeActive);
                            if (ftpTransferMode.Equals(value))
                            {
                                this.comboBoxFtpTransferMode.SelectedItem = Strings.FtpTransferModeActive;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Names of the other existing profiles, used by OK to reject a duplicate name; it is an
        /// empty list in system mode.
        /// </summary>
        private List<String> OtherProFileNames 
        {
            get { return this.mOherProFileNames; }
            set { this.mOherProFileNames = value; }
        }

        /// <summary>
        /// Loads the system-wide settings. The name box gets a formatted system profile name and
        /// stays disabled, so OK skips the name checks.
        /// </summary>
        public void SetValues(FtpTransferSettings settings)
        {
            this.IsProFile = false;
            this.OtherProFileNames = new List<String>();
            this.mOldSettings = settings;
            // Fills the resource format string with the FTP transfer type name to produce the
            // displayed name.
            this.ProFileName = String.Format(CultureInfo.InvariantCulture,Strings.SystemProfileName,Strings.TransferTypeFtp);
            this.IsProFile = this.IsProFile;
            this.Address = settings.CommandOutputFtpServerAddress;
            this.UserName = settings.CommandOutputFtpServerUserName;
            this.Password = settings.CryptoCommandOutputFtpServerPassword;
            this.EnableSsl = settings.CommandOutputFtpServerEnableSsl;
            this.FtpTransferMode = settings.FtpTransferMode;
        }

        public FtpTransferSettings GetValues()
        {
            string address = this.textBoxAddress.Text;
            if ((!String.IsNullOrEmpty(address)) && (!address.EndsWith("/", StringComparison.Ordinal)))
            {
                address += "/";
            }
            var settings = new FtpTransferSettings
            {
                CommandOutputFtpServerAddress = address,
                CommandOutputFtpServerUserName = this.UserName,
                CryptoCommandOutputFtpServerPassword = this.Password,
                CommandOutputFtpServerEnableSsl = this.EnableSsl,
                FtpTransferMode = this.FtpTransferMode
            };
            return settings;

        }

        /// <summary>
        /// Same slash normalization as GetValues, but produces a profile record that also carries
        /// the profile name.
        /// </summary>
        public FtpDataFile GetFtpDataFileValues()
        {
            string address = this.textBoxAddress.Text;
            if ((!String.IsNullOrEmpty(address)) && (!address.EndsWith("/", StringComparison.Ordinal)))
            {
                address += "/";
            }

            var ftpDataFile = new FtpDataFile
            {
                ProFileName = this.ProFileName,
                FtpServerAddress = address,
                FtpServerUserName = this.UserName,
                FtpServerPassword = this.Password,
                FtpServerEnableSsl = this.EnableSsl,
                FtpTransferModes = this.FtpTransferMode
            };
            return ftpDataFile;

        }

        /// <summary>
        /// Loads a profile for editing and turns on name validation. otherProFileNames must leave
        /// out the profile being edited, or OK would reject its unchanged name as a duplicate.
        /// </summary>
        public void SetValues(FtpDataFile FtpDataFile, List<String> otherProFileNames)
        {
            this.OtherProFileNames = otherProFileNames;
            this.IsProFile = true;
            this.ProFileName = FtpDataFile.ProFileName;
            this.Address = FtpDataFile.FtpServerAddress;
            this.UserName = FtpDataFile.FtpServerUserName;
            this.Password = FtpDataFile.FtpServerPassword;
            this.EnableSsl = FtpDataFile.FtpServerEnableSsl;
            this.FtpTransferMode = FtpDataFile.FtpTransferModes;
        }
        /// <summary>
        /// Shared Enter handler for the address, user name and password boxes; selecting all text
        /// lets typing replace the old value.
        /// </summary>
        private void TextBox_Enter(object sender, EventArgs e)
        {
            try
            {
 
                TextBox textBox = sender as TextBox;
                if (textBox != null)
                {
                    textBox.SelectAll();
                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message,
                                Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Checks the address first, so a malformed or non-ftp address gives a warning instead of a
        /// network attempt.
        /// </summary>
        private void buttonConnectionTest_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.CheckFtpServerSettings();
                // The slash is added only to this local copy; the text box is left unchanged here.
                string address = this.Address;
                if (!address.EndsWith("/", StringComparison.Ordinal))
                {
                    address = address + "/";
                }
                var ftpServerUri = new Uri(address);
                NetworkCredential credential = FtpServerTransfer.CreateCredential(this.UserName, this.Password, Application.ProductName);
                // Network and TLS failures are caught below and shown as a warning built from the
                // ConnectionTestFailed format plus the exception message.
                FtpServerTransfer.ConnectionTest(ftpServerUri, credential, this.EnableSsl, this.FtpTransferMode);
                MessageBox.Show(MessageString.ConnectionTestSucceeded,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (InvalidValueException excep)
            {
                MessageBox.Show(excep.Message,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            catch (WebException excep)
            {
                string message = String.Format(CultureInfo.InvariantCulture, ErrorMessage.ConnectionTestFailed, excep.Message);
                MessageBox.Show(message,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            catch (AuthenticationException excep)
            {
                string message = String.Format(CultureInfo.InvariantCulture, ErrorMessage.ConnectionTestFailed, excep.Message);
                MessageBox.Show(message,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path, so the wait cursor is cleared even when the test throws.
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// DialogResult is set only after every check passes; any exception shows a message and
        /// leaves the dialog open for correction.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.IsProFile)
                {
                    if (String.IsNullOrEmpty(this.textBoxProFileName.Text))
                    {
                        throw new InvalidValueException(ErrorMessage.ProFileNameEmpty);
                    }
                    // List.Contains uses case-sensitive string equality, so "Ftp1" and "ftp1"
                    // count as different names.
                    if (this.OtherProFileNames.Contains(this.textBoxProFileName.Text))
                    {
                        throw new InvalidValueException(ErrorMessage.DuplicateProFileNameError);
                    }
                }
                CheckFtpServerSettings();
                string address = this.Address;
                if (!address.EndsWith("/", StringComparison.Ordinal))
                {
                    // Writes the trailing slash back into the text box so the value the user sees
                    // matches what the Get methods return.
                    this.Address = address + "/";
                }

                this.DialogResult = DialogResult.OK;
            }
            catch (InvalidValueException excep)
            {
                MessageBox.Show(excep.Message,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void FtpTransferSettingDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // Cancelling stops the default help-cursor mode of the title bar help button, and
                // the help topic opens directly instead.
                e.Cancel = true;
                this.ShowHelp();
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }

        }
        private void FtpTransferSettingDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the event handled keeps F1 from also reaching the parent control.
                hlpevent.Handled = true;
                this.ShowHelp();
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        private void CheckFtpServerSettings()
        {
            string address = this.Address;
            if (String.IsNullOrEmpty(address))
            {
                this.textBoxAddress.SelectAll();
                this.textBoxAddress.Select();
                throw new InvalidValueException(ErrorMessage.ServerAddressNotSpecified);
            }

            try
            {
                // The InvalidValueExceptions thrown inside this try are not UriFormatException, so
                // they pass through the catch below unchanged; only parse failures are wrapped.
                var newFtpServerAddressUri = new Uri(address, UriKind.Absolute);
                if (!newFtpServerAddressUri.Scheme.Equals(Uri.UriSchemeFtp))
                {
                    textBoxAddress.SelectAll();
                    textBoxAddress.Select();
                    throw new InvalidValueException(ErrorMessage.ServerAddressSchemaIsInvalid);
                }

                if (!String.IsNullOrEmpty(newFtpServerAddressUri.UserInfo))
                {
                    textBoxAddress.SelectAll();
                    textBoxAddress.Select();
                    throw new InvalidValueException(ErrorMessage.UserInfoIsSpecifiedInServerAddress);
                }
            }
            catch (UriFormatException excep)
            {
                textBoxAddress.SelectAll();
                textBoxAddress.Select();
                throw new InvalidValueException(ErrorMessage.ServerAddressFormatIsInvalid, excep);
            }
        }

        /// <summary>
        /// Picks the help topic key from the dialog's mode: the profile topic when editing a named
        /// profile, the plain one otherwise.
        /// </summary>
        private void ShowHelp()
        {
            if (this.mIsProFile)
            {
                HelpInfo.ShowHelp("FtpTransferSettingDialog.Profile");
            }
            else
            {
                HelpInfo.ShowHelp("FtpTransferSettingDialog");
            }

        }
        private FtpTransferSettings mOldSettings;
        /// <summary>
        /// Set by the SetValues overloads; read by OK validation and ShowHelp.
        /// </summary>
        private bool mIsProFile;
        private List<String> mOherProFileNames;

    }
}
