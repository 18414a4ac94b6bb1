/*
 * A modal form for editing one FTP server's address, user name, password, SSL flag and transfer
 * mode, each exposed as a property that reads or writes its control directly. The OK and
 * connection-test handlers both call CheckFtpServerSettings first, which moves focus to the
 * address box and throws InvalidValueException when the address is empty, not an absolute ftp URI,
 * or carries user info; the handlers show that as a warning. OK writes a trailing slash back into
 * Address before closing, while the connection test adds it only to a local copy passed to
 * FtpServerTransfer.ConnectionTest. The help button and the HelpRequested event both open the same
 * help topic.
 */
namespace SylaRio
{
    using System;
    using System.Net;
    using System.Security.Authentication;
    using System.Windows.Forms;
    using DalleTro.Transfer;

    public partial class FtpServerDetailDialog : Form
    {
        public FtpServerDetailDialog()
        {
            this.InitializeComponent();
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
        /// The setter is what fills the combo box, so it must be assigned before the getter is
        /// read.
        /// </summary>
        public FtpTransferModes FtpTransferMode
        {
            get
            {
                // Matching is done on the localized display strings, so the getter and setter must
                // use the same Language.Strings values.
                string currentString = this.comboBoxFtpTransferMode.SelectedItem.ToString();
                if (Language.Strings.FtpTransferModePassive.Equals(currentString))
                {
                    return FtpTransferModes.PassiveMode;
                }
                if (Language.Strings.FtpTransferModeActive.Equals(currentString))
                {
                    return FtpTransferModes.ActiveMode;
                }
                // A string matching neither mode falls back to PassiveMode.
                return FtpTransferModes.PassiveMode;
            }

            set
            {
                // Clearing first keeps repeated assignments from adding duplicate entries.
                this.comboBoxFtpTransferMode.Items.Clear();

                // Items follow the order of Enum.GetValues; enum members other than the two
                // handled cases are skipped, and if value matches neither, no item is selected.
                foreach (FtpTransferModes ftpTransferMode in Enum.GetValues(typeof(FtpTransferModes)))
                {
                    switch (ftpTransferMode)
                    {
                        case FtpTransferModes.PassiveMode:
                            this.comboBoxFtpTransferMode.Items.Add(Language.Strings.FtpTransferModePassive);
                            if (ftpTransferMode.Equals(value))
                            {
                                this.comboBoxFtpTransferMode.SelectedItem = Language.Strings.FtpTransferModePassive;
                            }

                            break;
                        case FtpTransferModes.ActiveMode:
                            this.comboBoxFtpTransferMode.Items.Add(Language.Strings.FtpTransferModeActive);
                            if (ftpTransferMode.Equals(value))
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
        /// Shared by the address, user name and password boxes so that entering a box selects its
        /// text and typing replaces it.
        /// </summary>
        private void TextBox_Enter(object sender, EventArgs e)
        {
            try
            {
                if (sender is TextBox ctrl)
                {
                    ctrl.SelectAll();
                }
            }
            catch (Exception ex)
            {
                _ = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonConnectionTest_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is reset in the finally block, so it is restored whether the
                // test succeeds or throws.
                Cursor.Current = Cursors.WaitCursor;

                this.CheckFtpServerSettings();

                string address = this.Address;
                if (!address.EndsWith("/", StringComparison.Ordinal))
                {
                    address += "/";
                }

                // The address already passed CheckFtpServerSettings, so it is known to parse as an
                // absolute ftp URI.
                var serverAddress = new Uri(address);
                NetworkCredential credential = DalleTro.Transfer.FtpServerTransfer.CreateCredential(
                    this.UserName, this.Password, Application.ProductName);
                // Success is reported only when ConnectionTest returns without throwing; failures
                // are sorted by the catch blocks below.
                DalleTro.Transfer.FtpServerTransfer.ConnectionTest(serverAddress, credential, this.EnableSsl, this.FtpTransferMode);

                _ = MessageBox.Show(Language.MessageString.ConnectionTestSucceeded,
                    Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (InvalidValueException ex)
            {
                _ = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (WebException ex)
            {
                // Network and TLS failures are wrapped in the ConnectionTestFailed message as
                // warnings, while any other exception type falls through to the generic error box.
                string errorMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, Language.ErrorMessage.ConnectionTestFailed, ex.Message);
                _ = MessageBox.Show(errorMessage, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (AuthenticationException ex)
            {
                string errorMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, Language.ErrorMessage.ConnectionTestFailed, ex.Message);
                _ = MessageBox.Show(errorMessage, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                _ = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// DialogResult is set only after validation passes, so a failed check leaves the dialog
        /// open for correction.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                this.CheckFtpServerSettings();

                string address = this.Address;
                if (!address.EndsWith("/", StringComparison.Ordinal))
                {
                    this.Address = address + "/";
                }

                this.DialogResult = DialogResult.OK;
            }
            catch (InvalidValueException ex)
            {
                _ = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                _ = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void FtpServerDetailDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Cancelling stops the form from entering its default context-help cursor mode.
                e.Cancel = true;
                this.ShowHelp();
            }
            catch (Exception ex)
            {
                _ = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void FtpServerDetailDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the request handled keeps it from being passed on to a parent control.
                hlpevent.Handled = true;
                this.ShowHelp();
            }
            catch (Exception ex)
            {
                _ = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The checks run in order: empty, unparsable, wrong scheme, embedded user info. Each
        /// failure selects and focuses the address text before throwing, so the user lands on the
        /// field to fix.
        /// </summary>
        private void CheckFtpServerSettings()
        {
            string serverAddress = this.Address;
            if (string.IsNullOrEmpty(serverAddress))
            {
                this.textBoxAddress.SelectAll();
                this.textBoxAddress.Select();
                throw new InvalidValueException(Language.ErrorMessage.ServerAddressNotSpecified);
            }

            try
            {
                // UriKind.Absolute makes a relative string such as "host/pub" throw
                // UriFormatException, which is turned into the format error below.
                var uri = new Uri(serverAddress, UriKind.Absolute);
                if (uri.Scheme != "ftp")
                {
                    this.textBoxAddress.SelectAll();
                    this.textBoxAddress.Select();
                    throw new InvalidValueException(Language.ErrorMessage.ServerAddressSchemaIsInvalid);
                }

                if (!string.IsNullOrEmpty(uri.UserInfo))
                {
                    this.textBoxAddress.SelectAll();
                    this.textBoxAddress.Select();
                    throw new InvalidValueException(Language.ErrorMessage.UserInfoIsSpecifiedInServerAddress);
                }
            }
            catch (UriFormatException ex)
            {
                // Only UriFormatException is caught here; InvalidValueException thrown inside the
                // try passes through unchanged.
                this.textBoxAddress.SelectAll();
                this.textBoxAddress.Select();
                throw new InvalidValueException(Language.ErrorMessage.ServerAddressFormatIsInvalid, ex);
            }
        }

        private void ShowHelp()
        {
            // Both help handlers use this single topic key.
            DalleTro.Help.HelpInfo.ShowHelp("FtpServerDetailDialog");
        }
    }
}
