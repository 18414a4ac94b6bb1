using System;
using System.Drawing;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Projects;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
	/// <summary>
	/// 起動時にファイルが指定されなかったとき、新しいプロジェクトを作成するか、既存のプロジェクトを開くかを選ぶダイアログ
	/// </summary>
	public class ProjectSelectionDialog : Form
	{
		/// <summary>
		/// 選ばれたプロジェクトの種類
		/// </summary>
		public enum ProjectType
		{
			/// <summary>新しいプロジェクト</summary>
			NewProject,
			/// <summary>既存のプロジェクト</summary>
			OpenProject,
		}

		private Button buttonNewProject;
		private Button buttonOpenProject;
		private Button buttonCancel;

		/// <summary>
		/// メイン フレーム (新しいプロジェクトの作成と、読み込みの進捗表示に使う)
		/// </summary>
		private MdiMainFrame mMainFrame;

		/// <summary>
		/// 選ばれたプロジェクトの種類
		/// </summary>
		public ProjectType CurrentProjectType { get; private set; }

		/// <summary>
		/// 作成した、または開いたプロジェクト
		/// </summary>
		public Project CurrentProject { get; private set; }

		/// <summary>
		/// プロジェクト選択ダイアログのコンストラクタ
		/// </summary>
		/// <param name="mainFrame">メイン フレーム (ボタンの文字列、新しいプロジェクトの作成と進捗表示に使う)</param>
		public ProjectSelectionDialog(MdiMainFrame mainFrame)
		{
			InitializeComponent();
			this.mMainFrame = mainFrame;
			this.Text = Settings.Default.ApplicationTitle;
			this.buttonNewProject.Text = mainFrame.NewProjectCommandText;
			this.buttonOpenProject.Text = mainFrame.OpenProjectCommandText;
		}

		#region 新規作成 / 開く
		private void buttonNewProject_Click(object sender, EventArgs e)
		{
			// メイン フレームの [新規作成]-[プロジェクト] で作成する (取り消されたときはこのダイアログに戻る)
			this.mMainFrame.AddNewProject();
			if (this.mMainFrame.ActiveProject != null)
			{
				this.CurrentProject = this.mMainFrame.ActiveProject;
				this.CurrentProjectType = ProjectType.NewProject;
				this.DialogResult = DialogResult.OK;
			}
		}

		private void buttonOpenProject_Click(object sender, EventArgs e)
		{
			try
			{
				using (OpenFileDialog dialog = new OpenFileDialog())
				{
					PathUtils pathUtils = PathUtils.Default;
					string patterns = "*" + string.Join(";*", pathUtils.ReadableProjectArchiveExtensions) + ";*" + string.Join(";*", pathUtils.ReadableProjectExtensions);
					dialog.Filter = Settings.Default.ApplicationTitle + "|" + patterns + "|" + Strings.FilterAllFile;
					dialog.Title = Strings.TitleOpenProjectFile;
					dialog.InitialDirectory = SavingProjectHelper.GetInitialDirectory();
					dialog.RestoreDirectory = true;
					if (dialog.ShowDialog(this) != DialogResult.OK)
					{
						return;
					}

					Cursor.Current = Cursors.WaitCursor;
					Settings settings = Settings.Default;
					settings.LastProjectDirectory = System.IO.Path.GetDirectoryName(dialog.FileName);
					this.CurrentProject = Project.Open(dialog.FileName, settings.GetProjectUserConfiguration(), this.mMainFrame);
					this.CurrentProjectType = ProjectType.OpenProject;
					this.DialogResult = DialogResult.OK;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion

		private void InitializeComponent()
		{
			this.buttonNewProject = new Button();
			this.buttonOpenProject = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			// 
			// buttonNewProject
			// 
			this.buttonNewProject.Image = Properties.Resources.ToolCreateNewProject;
			this.buttonNewProject.ImageAlign = ContentAlignment.MiddleLeft;
			this.buttonNewProject.Location = new Point(12, 12);
			this.buttonNewProject.Name = "buttonNewProject";
			this.buttonNewProject.Size = new Size(260, 40);
			this.buttonNewProject.Click += new EventHandler(this.buttonNewProject_Click);
			// 
			// buttonOpenProject
			// 
			this.buttonOpenProject.Location = new Point(12, 58);
			this.buttonOpenProject.Name = "buttonOpenProject";
			this.buttonOpenProject.Size = new Size(260, 40);
			this.buttonOpenProject.Click += new EventHandler(this.buttonOpenProject_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(197, 110);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = DialogResult.Cancel.ToString();
			// 
			// ProjectSelectionDialog
			// 
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(284, 145);
			this.Controls.Add(this.buttonNewProject);
			this.Controls.Add(this.buttonOpenProject);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProjectSelectionDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
