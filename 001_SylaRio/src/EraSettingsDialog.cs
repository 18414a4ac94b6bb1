/*
 * Edits an era name and the value added to a Western year to get the era year. Callers set EraName
 * and EraAdditionalValue before showing the form and read them back afterwards. OK closes the form
 * only when the name fits the byte limit; Cancel closes it directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
	/// <summary>
	/// 元号の設定ダイアログ。元号の名前と、西暦から元号の年を求めるときの加算値を入力します。
	/// </summary>
	public class EraSettingsDialog : Form
	{
		/// <summary>
		/// 元号の名前の最大バイト数 (全角 2 文字)。印字時もこの長さで切り詰められます。
		/// </summary>
		private const int EraNameByteLengthMax = 4;

		private Label labelEraName;
		private TextBox textBoxEraName;
		private Label labelEraAdditionalValue;
		private NumericUpDown numericUpDownEraAdditionalValue;
		private Button buttonOK;
		private Button buttonCancel;

		/// <summary>
		/// 元号の設定ダイアログのコンストラクタ
		/// </summary>
		public EraSettingsDialog()
		{
			InitializeComponent();
			this.Text = Settings.Default.ApplicationTitle;
		}

		/// <summary>
		/// 元号の名前
		/// </summary>
		public string EraName
		{
			get { return this.textBoxEraName.Text; }
			set { this.textBoxEraName.Text = value ?? string.Empty; }
		}

		/// <summary>
		/// 元号の年を求めるときの加算値
		/// </summary>
		public int EraAdditionalValue
		{
			get { return (int)this.numericUpDownEraAdditionalValue.Value; }
			set
			{
				// Clamps into the spin box range, -9999 to 9999, because assigning a Value outside
				// Minimum..Maximum throws; for example 12000 becomes 9999.
				this.numericUpDownEraAdditionalValue.Value = Math.Min(this.numericUpDownEraAdditionalValue.Maximum,
					Math.Max(this.numericUpDownEraAdditionalValue.Minimum, value));
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// 半角は 1 バイト、それ以外は 2 バイトとして数える
			int length = 0;
			foreach (char c in this.textBoxEraName.Text)
			{
				// For example "AB令" counts 1+1+2 = 4 and passes, while "平成元" counts 6 and is
				// rejected.
				length += (c < 0x80 || (c >= 0xFF61 && c <= 0xFF9F)) ? 1 : 2;
			}
			if (length > EraNameByteLengthMax)
			{
				MessageBox.Show(this, ErrorMessage.InvalidEraNameLength, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxEraName.SelectAll();
				this.textBoxEraName.Focus();
				return;
			}
			// The OK button has no DialogResult of its own, so only this line closes the form, and
			// only after a valid name.
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.labelEraName = new Label();
			this.textBoxEraName = new TextBox();
			this.labelEraAdditionalValue = new Label();
			this.numericUpDownEraAdditionalValue = new NumericUpDown();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEraAdditionalValue)).BeginInit();
			this.SuspendLayout();
			this.labelEraName.AutoSize = true;
			this.labelEraName.Location = new Point(12, 15);
			this.labelEraName.Name = "labelEraName";
			this.labelEraName.Text = "labelEraName";
			this.textBoxEraName.Location = new Point(180, 12);
			this.textBoxEraName.Name = "textBoxEraName";
			this.textBoxEraName.Size = new Size(100, 20);
			this.labelEraAdditionalValue.AutoSize = true;
			this.labelEraAdditionalValue.Location = new Point(12, 45);
			this.labelEraAdditionalValue.Name = "labelEraAdditionalValue";
			this.labelEraAdditionalValue.Text = "labelEraAdditionalValue";
			this.numericUpDownEraAdditionalValue.Location = new Point(180, 42);
			this.numericUpDownEraAdditionalValue.Maximum = 9999;
			this.numericUpDownEraAdditionalValue.Minimum = -9999;
			this.numericUpDownEraAdditionalValue.Name = "numericUpDownEraAdditionalValue";
			this.numericUpDownEraAdditionalValue.Size = new Size(100, 20);
			this.buttonOK.Location = new Point(124, 78);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = Strings.ButtonOk;
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(205, 78);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = DialogResult.Cancel.ToString();
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(292, 113);
			this.Controls.AddRange(new Control[] { this.labelEraName, this.textBoxEraName, this.labelEraAdditionalValue,
				this.numericUpDownEraAdditionalValue, this.buttonOK, this.buttonCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EraSettingsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEraAdditionalValue)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
