/*
 * Lets the user turn the start-up password on or off and enter a new password twice. The
 * constructor sets the check box from the current state, and UpdateEnabled makes the two text
 * boxes follow it. When the box is checked, the OK handler checks the length, the characters and
 * that both entries match before it closes the dialog with OK. The caller then reads the result
 * through GetIsUseStartUpPassword and GetStartUpPassword.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
	/// <summary>
	/// 起動パスワードの設定ダイアログ。起動パスワードを使うかどうかと、パスワード (確認入力つき) を入力します。
	/// </summary>
	public class AdministratorPassword_SettingsDialog : Form
	{
		/// <summary>
		/// パスワードの最大文字数
		/// </summary>
		private const int PasswordLengthMax = 32;

		private CheckBox checkBoxUseStartUpPassword;
		private Label labelPassword;
		private TextBox textBoxPassword;
		private Label labelPasswordConfirmation;
		private TextBox textBoxPasswordConfirmation;
		private Button buttonOK;
		private Button buttonCancel;

		/// <summary>
		/// 起動パスワードの設定ダイアログのコンストラクタ
		/// </summary>
		/// <param name="isUseStartUpPassword">起動パスワードを使っているかどうか</param>
		public AdministratorPassword_SettingsDialog(bool isUseStartUpPassword)
		{
			InitializeComponent();
			this.Text = Settings.Default.ApplicationTitle;
			this.checkBoxUseStartUpPassword.Checked = isUseStartUpPassword;
			// Setting Checked to the value it already has, such as false on a new check box,
			// raises no CheckedChanged event, so the text boxes are enabled or disabled here
			// directly.
			this.UpdateEnabled();
		}

		/// <summary>
		/// 起動パスワードを使うかどうかを取得します。
		/// </summary>
		public bool GetIsUseStartUpPassword()
		{
			return this.checkBoxUseStartUpPassword.Checked;
		}

		/// <summary>
		/// 入力された起動パスワードを取得します。
		/// </summary>
		public string GetStartUpPassword()
		{
			// Returns only the first box; the confirmation text is used only for the match check
			// in buttonOK_Click.
			return this.textBoxPassword.Text;
		}

		private void UpdateEnabled()
		{
			bool enabled = this.checkBoxUseStartUpPassword.Checked;
			this.textBoxPassword.Enabled = enabled;
			this.textBoxPasswordConfirmation.Enabled = enabled;
		}

		private void checkBoxUseStartUpPassword_CheckedChanged(object sender, EventArgs e)
		{
			this.UpdateEnabled();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (this.checkBoxUseStartUpPassword.Checked)
			{
				string password = this.textBoxPassword.Text;
				string message = null;
				// Allowed lengths are 1 to 32; an empty password and a 33-character one get the
				// same message.
				if (password.Length == 0 || password.Length > PasswordLengthMax)
				{
					message = ErrorMessage.OutOfStartUpPassword;
				}
				else
				{
					foreach (char c in password)
					{
						// 半角の英数字と記号だけ使える
						if (c < '!' || c > '~')
						{
							message = ErrorMessage.StartUpPasswordInvalidFormat;
							break;
						}
					}
				}
				// The match check runs only when the earlier checks passed, so one message is
				// shown at a time; the comparison is ordinal and case-sensitive.
				if (message == null && !string.Equals(password, this.textBoxPasswordConfirmation.Text, StringComparison.Ordinal))
				{
					message = ErrorMessage.StartUpPasswordMissMatched;
				}
				if (message != null)
				{
					MessageBox.Show(this, message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.textBoxPassword.SelectAll();
					this.textBoxPassword.Focus();
					// The OK button has no DialogResult of its own, so returning here keeps the
					// dialog open for another try.
					return;
				}
			}
			// When the check box is off, the dialog closes with no validation, whatever the boxes
			// contain.
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.checkBoxUseStartUpPassword = new CheckBox();
			this.labelPassword = new Label();
			this.textBoxPassword = new TextBox();
			this.labelPasswordConfirmation = new Label();
			this.textBoxPasswordConfirmation = new TextBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			this.checkBoxUseStartUpPassword.AutoSize = true;
			this.checkBoxUseStartUpPassword.Location = new Point(12, 12);
			this.checkBoxUseStartUpPassword.Name = "checkBoxUseStartUpPassword";
			this.checkBoxUseStartUpPassword.Text = "checkBoxUseStartUpPassword";
			this.checkBoxUseStartUpPassword.CheckedChanged += new EventHandler(this.checkBoxUseStartUpPassword_CheckedChanged);
			this.labelPassword.AutoSize = true;
			this.labelPassword.Location = new Point(12, 44);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Text = "labelPassword";
			this.textBoxPassword.Location = new Point(160, 41);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.Size = new Size(200, 20);
			this.textBoxPassword.UseSystemPasswordChar = true;
			this.labelPasswordConfirmation.AutoSize = true;
			this.labelPasswordConfirmation.Location = new Point(12, 74);
			this.labelPasswordConfirmation.Name = "labelPasswordConfirmation";
			this.labelPasswordConfirmation.Text = "labelPasswordConfirmation";
			this.textBoxPasswordConfirmation.Location = new Point(160, 71);
			this.textBoxPasswordConfirmation.Name = "textBoxPasswordConfirmation";
			this.textBoxPasswordConfirmation.Size = new Size(200, 20);
			this.textBoxPasswordConfirmation.UseSystemPasswordChar = true;
			this.buttonOK.Location = new Point(204, 106);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = Strings.ButtonOk;
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(285, 106);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = DialogResult.Cancel.ToString();
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(372, 141);
			this.Controls.AddRange(new Control[] { this.checkBoxUseStartUpPassword, this.labelPassword, this.textBoxPassword,
				this.labelPasswordConfirmation, this.textBoxPasswordConfirmation, this.buttonOK, this.buttonCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdministratorPassword_SettingsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
