/*
 * Asks for the start-up password and compares it ordinally with StartUpPassword.Password. A match
 * closes the dialog with OK. A mismatch shows a warning and selects the text for retyping.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DalleTro.Elements;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
	/// <summary>
	/// 起動パスワードの確認ダイアログ。入力したパスワードが起動パスワードと一致したときだけ OK で閉じます。
	/// </summary>
	public class AdministratorPassword_ValidateDialog : Form
	{
		private TextBox textBoxPassword;
		private Button buttonOK;
		private Button buttonCancel;

		/// <summary>
		/// 起動パスワードの確認ダイアログのコンストラクタ
		/// </summary>
		public AdministratorPassword_ValidateDialog()
		{
			InitializeComponent();
			this.Text = Settings.Default.ApplicationTitle;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (string.Equals(this.textBoxPassword.Text, StartUpPassword.Password, StringComparison.Ordinal))
			{
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show(this, ErrorMessage.StartUpPasswordValidateMissMatch, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxPassword.SelectAll();
				// No DialogResult is set on a mismatch, so the dialog stays open and the user may
				// retry any number of times or cancel.
				this.textBoxPassword.Focus();
			}
		}

		private void InitializeComponent()
		{
			this.textBoxPassword = new TextBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new Point(12, 12);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.Size = new Size(260, 20);
			this.textBoxPassword.UseSystemPasswordChar = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new Point(116, 44);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = Strings.ButtonOk;
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(197, 44);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = DialogResult.Cancel.ToString();
			// 
			// AdministratorPassword_ValidateDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(284, 79);
			this.Controls.Add(this.textBoxPassword);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdministratorPassword_ValidateDialog";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
