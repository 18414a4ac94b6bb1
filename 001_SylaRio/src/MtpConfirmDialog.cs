/*
 * Lets the user confirm an output destination and file name. Callers set OutputPathName and
 * OutputFormatFileName and read OutputFormatFileName back afterwards. OK first validates the name:
 * an empty name, or one holding any character from Path.GetInvalidFileNameChars, shows a warning,
 * refocuses the name box and keeps the dialog open. Only a valid name sets DialogResult.OK. Both
 * the title-bar help button and F1 open the same help topic.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace SylaRio
{
    /// <summary>
    /// 出力先とファイル名を確認するダイアログです。
    /// </summary>
    public partial class MtpConfirmDialog : Form
    {
        /// <summary>
        /// ダイアログを初期化します。
        /// </summary>
        public MtpConfirmDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 出力ファイル名を取得または設定します。
        /// </summary>
        public string OutputFormatFileName
        {
            get { return textBoxFileName.Text; }
            set { textBoxFileName.Text = value; }
        }

        /// <summary>
        /// 出力先パスを設定します。
        /// </summary>
        public string OutputPathName
        {
            // Write-only. The path box is read-only, so only the file name can change in this
            // dialog.
            set { textBoxPath.Text = value; }
        }

        private void MtpConfirmDialog_Load(object sender, EventArgs e)
        {
            InitilizeForm();
        }

        private void InitilizeForm()
        {
            buttonOK.Focus();
        }

        private bool DoValidate()
        {
            if (!DoValidateFileName(OutputFormatFileName))
            {
                textBoxFileName.Focus();
                return false;
            }
            return true;
        }

        private bool DoValidateFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                MessageBox.Show(SylaRio.Language.ErrorMessage.SasFileNameEmpty, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            char[] invalidChars = Path.GetInvalidFileNameChars();
            // IndexOfAny returns -1 when nothing matches, so any index from 0 up means at least
            // one invalid character. On Windows, "a:b" fails on the colon.
            if (0 <= fileName.IndexOfAny(invalidChars))
            {
                MessageBox.Show(SylaRio.Language.ErrorMessage.SasFileNameInvalidFormat, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        private void MtpConfirmDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // Cancelling stops the form from entering its default context-help mode, so the
                // button opens help directly.
                e.Cancel = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void MtpConfirmDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                hlpevent.Handled = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private static void ShowHelp()
        {
            DalleTro.Help.HelpInfo.ShowHelp("MtpConfirmDialog");
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!DoValidate())
            {
                return;
            }
            // Assigning DialogResult closes the modal dialog. The early return above instead keeps
            // it open with the name box focused.
            DialogResult = DialogResult.OK;
        }
    }
}
