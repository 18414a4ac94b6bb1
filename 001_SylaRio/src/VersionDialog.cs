/*
 * Fills a version form from application settings: the title, the product version, the icon as a
 * bitmap, and a description chosen from the tool type, edition and Japan flag. With isSplash the
 * border and OK button are removed. Otherwise OK serves as both accept and cancel button, so Enter
 * and Esc close it like a click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
	/// <summary>
	/// バージョン情報ダイアログ (起動中はスプラッシュ スクリーンとしても使う)
	/// </summary>
	public class VersionDialog : Form
	{
		private PictureBox pictureBoxIcon;
		private Label labelTitle;
		private Label labelVersion;
		private Label labelComment;
		private Button buttonOK;

		/// <summary>
		/// バージョン情報ダイアログのコンストラクタ
		/// </summary>
		/// <param name="isSplash">スプラッシュ スクリーンとして表示するときは true (枠と OK ボタンなし)</param>
		public VersionDialog(bool isSplash)
		{
			InitializeComponent();

			Settings settings = Settings.Default;
			this.Text = settings.ApplicationTitle;
			this.labelTitle.Text = settings.ApplicationTitle;
			this.labelVersion.Text = Application.ProductVersion;
			this.labelComment.Text = GetApplicationComment(settings.ToolType, settings.Edition, settings.InstalledForJapan);
			this.pictureBoxIcon.Image = settings.ApplicationIcon.ToBitmap();

			if (isSplash)
			{
				this.FormBorderStyle = FormBorderStyle.None;
				this.buttonOK.Visible = false;
			}
		}

		/// <summary>
		/// ツール種別とエディションに対応する説明文を取得します。
		/// </summary>
		private static string GetApplicationComment(ToolTypes toolType, Editions edition, bool installedForJapan)
		{
			switch (toolType)
			{
				case ToolTypes.FITool:
					// Outside a Japanese installation, the FI tool always shows the keypad text
					// whatever the edition. Only Japanese installs tell Professional apart.
					if (installedForJapan == false)
					{
						return Strings.ApplicationCommentKeypadTool;
					}
					return (edition == Editions.Professional) ? Strings.ApplicationCommentFIToolProfessional : Strings.ApplicationCommentFITool;
				case ToolTypes.BarlabeTempoTool:
					return Strings.ApplicationCommentBarlabeTempoTool;
				case ToolTypes.SmaPriDesigner:
					return Strings.ApplicationCommentSmaPriDesigner;
				case ToolTypes.ELabeDesigner:
					return Strings.ApplicationCommentELabeDesigner;
				default:
					// Any tool type not listed above falls back to the general description.
					return Strings.ApplicationCommentSylaRio;
			}
		}

		private void InitializeComponent()
		{
			this.pictureBoxIcon = new PictureBox();
			this.labelTitle = new Label();
			this.labelVersion = new Label();
			this.labelComment = new Label();
			this.buttonOK = new Button();
			this.SuspendLayout();
			// 
			// pictureBoxIcon
			// 
			this.pictureBoxIcon.Location = new Point(16, 16);
			this.pictureBoxIcon.Name = "pictureBoxIcon";
			this.pictureBoxIcon.Size = new Size(32, 32);
			this.pictureBoxIcon.SizeMode = PictureBoxSizeMode.StretchImage;
			// 
			// labelTitle
			// 
			this.labelTitle.AutoSize = true;
			this.labelTitle.Font = new Font(SystemFonts.DefaultFont.FontFamily, 12F, FontStyle.Bold);
			this.labelTitle.Location = new Point(64, 16);
			this.labelTitle.Name = "labelTitle";
			// 
			// labelVersion
			// 
			this.labelVersion.AutoSize = true;
			this.labelVersion.Location = new Point(64, 48);
			this.labelVersion.Name = "labelVersion";
			// 
			// labelComment
			// 
			this.labelComment.Location = new Point(64, 72);
			this.labelComment.Name = "labelComment";
			this.labelComment.Size = new Size(300, 48);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Location = new Point(289, 128);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = Strings.ButtonOk;
			// 
			// VersionDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new Size(380, 164);
			this.Controls.Add(this.pictureBoxIcon);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelComment);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VersionDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
