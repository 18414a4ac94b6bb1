/*
 * Lets the user pick one string from a drop-down list; the caller sets the title and reads
 * SelectedText after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SylaRio.Language;

namespace SylaRio
{
	/// <summary>
	/// 一覧から 1 つを選ぶダイアログ。タイトルは呼び出し側が設定します。
	/// </summary>
	public class GeneralComboBoxDialog : Form
	{
		private ComboBox comboBoxItems;
		private Button buttonOK;
		private Button buttonCancel;

		/// <summary>
		/// 選択ダイアログのコンストラクタ
		/// </summary>
		/// <param name="items">選択肢 (先頭を選択しておく)</param>
		public GeneralComboBoxDialog(string[] items)
		{
			InitializeComponent();
			this.comboBoxItems.Items.AddRange(items);
			// With an empty array nothing is selected, so SelectedText then returns null.
			if (items.Length > 0)
			{
				this.comboBoxItems.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// 選択した文字列
		/// </summary>
		public string SelectedText
		{
			// The drop-down only allows items from the list; the as cast gives null when nothing
			// is selected.
			get { return this.comboBoxItems.SelectedItem as string; }
		}

		private void InitializeComponent()
		{
			this.comboBoxItems = new ComboBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			// 
			// comboBoxItems
			// 
			this.comboBoxItems.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxItems.Location = new Point(12, 12);
			this.comboBoxItems.Name = "comboBoxItems";
			this.comboBoxItems.Size = new Size(260, 21);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Location = new Point(116, 44);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = Strings.ButtonOk;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(197, 44);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = DialogResult.Cancel.ToString();
			// 
			// GeneralComboBoxDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(284, 79);
			this.Controls.Add(this.comboBoxItems);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GeneralComboBoxDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
