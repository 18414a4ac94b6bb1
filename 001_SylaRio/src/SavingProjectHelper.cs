/*
 * Wraps project saving with a file-type filter, a starting folder, a list of save messages and
 * error boxes. SaveAll does the full save and remembers the folder it saved to. SaveTemplate asks
 * first when the project is unsaved and applies the caller's change. It then saves just the
 * template, or falls back to SaveAll. GetInitialDirectory supplies the folder that SaveAll passes
 * to the project's save.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Projects;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
	/// <summary>
	/// プロジェクトの保存を、ファイル選択・メッセージ表示とともに行います。
	/// </summary>
	public static class SavingProjectHelper
	{
		#region SaveAll - プロジェクトを保存します。
		/// <summary>
		/// プロジェクトを保存します。保存先が未定のとき、別名で保存するときは保存先を選択させます。
		/// </summary>
		/// <param name="project">保存するプロジェクト</param>
		/// <param name="saveType">保存の種類</param>
		/// <param name="progress">進捗表示</param>
		/// <returns>保存したときは 0、取り消されたか失敗したときは -1</returns>
		public static int SaveAll(Project project, Project.SaveProjectType saveType, IProgress progress)
		{
			int result;
			try
			{
				// The archive extension depends on whether this is a preset table project, and it
				// is placed into the localized filter pattern.
				string extension = PathUtils.Default.ProjectArchiveExtension(project.IsPresetTableProject);
				string filter = string.Format(CultureInfo.InvariantCulture, Strings.FilterProjectArchiveFile, extension);

				OperationMessageCollection messages = project.SaveAll(saveType, filter, Settings.Default.DefaultDocumentFolder, GetInitialDirectory(), progress);

				// Messages are shown before the cancel check, so they appear even when the save
				// was cancelled.
				ShowMessages(messages);

				if (messages.Cancel)
				{
					result = -1;
				}
				else
				{
					// The last folder is remembered only when the project has a path;
					// GetInitialDirectory reads it next time.
					if (string.IsNullOrEmpty(project.FilePath) == false)
					{
						Settings.Default.LastProjectDirectory = Path.GetDirectoryName(project.FilePath);
					}
					result = 0;
				}
			}
			catch (Exception ex)
			{
				// Any exception is reported and mapped to -1, the same code as a cancel, so
				// callers cannot tell the two apart.
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				result = -1;
			}
			return result;
		}
		#endregion

		#region SaveTemplate - テンプレートの定義の変更を保存します。
		/// <summary>
		/// テンプレートの定義 (外部データの定義、データセットの順) の変更を保存します。プロジェクトが未保存のときは、
		/// プロジェクトを保存してよいかを確かめてから全体を保存します。
		/// </summary>
		/// <param name="project">プロジェクト</param>
		/// <param name="template">テンプレート</param>
		/// <param name="saveProjectMessage">プロジェクトの保存を確かめるメッセージ</param>
		/// <param name="change">保存が決まったときにテンプレートに加える変更 (null のときは無し)</param>
		/// <param name="progress">進捗表示</param>
		/// <returns>保存したときは true</returns>
		public static bool SaveTemplate(Project project, ProjectTemplate template, string saveProjectMessage, MethodInvoker change, IProgress progress)
		{
			// Only an unsaved project needs confirmation; any answer but OK returns false before
			// the change is applied, so a declined save leaves the template untouched.
			if (!project.IsSaved && MessageBox.Show(saveProjectMessage, Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
			{
				return false;
			}
			if (change != null)
			{
				change();
			}
			// A saved project saves only this template; an unsaved one needs the full SaveAll, and
			// the result is true only when SaveAll returns 0.
			if (project.IsSaved)
			{
				project.SaveLayout(template, true);
				return true;
			}
			return SaveAll(project, Project.SaveProjectType.Normal, progress) == 0;
		}
		#endregion

		#region GetInitialDirectory - ファイル選択の初期フォルダを取得します。
		/// <summary>
		/// ファイル選択の初期フォルダを取得します。前回のプロジェクトのフォルダがなければ、マイ ドキュメントの既定のフォルダです。
		/// </summary>
		public static string GetInitialDirectory()
		{
			string directory = Settings.Default.LastProjectDirectory;
			// Fallback order: the remembered folder if it still exists, then the default subfolder
			// of My Documents, then My Documents itself.
			if (string.IsNullOrEmpty(directory) || Directory.Exists(directory) == false)
			{
				string documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				directory = Path.Combine(documents, Settings.Default.DefaultDocumentFolder);
				if (Directory.Exists(directory) == false)
				{
					directory = documents;
				}
			}
			return directory;
		}
		#endregion

		#region ShowMessages - 保存時のメッセージを表示します。
		/// <summary>
		/// 保存時のメッセージがあれば一覧で表示します。
		/// </summary>
		private static void ShowMessages(OperationMessageCollection messages)
		{
			if (messages.Count == 0)
			{
				return;
			}

			DataTable table = new DataTable();
			// The invariant locale keeps the table independent of the user's culture settings.
			table.Locale = CultureInfo.InvariantCulture;
			table.Columns.Add(Strings.SaveProjectName);
			table.Columns.Add(Strings.SaveProjectItem);
			table.Columns.Add(Strings.SaveProjectDescription);
			foreach (OperationMessage message in messages)
			{
				// One row per message: file name, item name and text, in the order of the three
				// column headers.
				table.Rows.Add(message.FileName, message.ItemName, message.Message);
			}

			using (MessageGridDialog dialog = new MessageGridDialog())
			{
				dialog.Text = Strings.SaveProjectTitle;
				dialog.DataSource = table;
				dialog.RowHeadersVisible = false;
				dialog.ShowDialog();
			}
		}
		#endregion
	}
}
