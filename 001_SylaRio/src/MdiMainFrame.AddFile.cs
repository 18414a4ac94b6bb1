/*
 * Part of the main MDI form: it removes items from the active project and imports files into it.
 * The delete methods may show a Yes/No prompt, remove the items through the Project, and then save
 * project and archive once. AddProjectItemFile is the entry point for imports. If the chosen file
 * is another project's archive, it opens that project and lets the user pick an item. It extracts
 * that item into the source project's temporary directory, then sends the file to the Add method
 * for its type, and finally deletes the extracted copy and closes the source project. The
 * layout-based Add methods open the file once to check it, create the project item from the path,
 * and list any import messages in a grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Resources;
using System.Xml.Serialization;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

using WeifenLuo.WinFormsUI.Docking;
using WeifenLuo.WinFormsUI;

using SylaRio.Language;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

// 共通コードはpartial MdiMainFrameクラスで定義
#pragma warning disable 0659	//System.Object.Equals()をオーバーライドせず、System.Object.GetHashCode()をオーバーライドする
#pragma warning disable 0661	//System.Object.GetHashCode()をオーバーライドせず、System.Object.Equals()をオーバーライドする

namespace SylaRio {
	/// <summary>
	/// MdiMainFrameフォーム
	/// </summary>
	public partial class MdiMainFrame: Form, IProgress {

		/// <summary>
		/// 複数の内部ファイルを削除します。
		/// </summary>
		/// <param name="internals">コレクション。</param>
		/// <param name="showConfirmMessage">削除の確認メッセージを表示する場合は<c>true</c>，
		/// その他の場合は<c>false</c>。</param>
		private void DeleteInternals(IList<ProjectInternal> internals, bool showConfirmMessage) {
			// Each early return is silent. With no active project, a null list or an empty list,
			// no dialog appears and nothing is saved.
			Project project = ActiveProject;
			if (project == null) {
				return;
			}
			if (internals == null) {
				return;
			}
			if (internals.Count <= 0) {
				return;
			}
			DialogResult result;
			if (showConfirmMessage) {
				string message;
				// For one item, the item itself is formatted into the message through its string
				// form. For several, only the count is shown; for example, three items give the
				// plural message with 3.
				if (internals.Count == 1) {
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteInternal, internals[0]);
				}
				else {
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteInternals, internals.Count);
				}
				// Button2 makes No the default button, so pressing Enter does not delete anything.
				result = MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			}
			else {
				// When no confirmation is asked, the method goes on as if the user had answered
				// Yes.
				result = DialogResult.Yes;
			}
			if (result == DialogResult.Yes) {
				// The count was checked above, so isUpdate becomes true on the first item. The
				// single save then covers all deletions instead of one save per item.
				bool isUpdate = false;
				foreach (ProjectInternal pi in internals) {
					// Items are removed one at a time. If one deletion throws, the loop stops and
					// the save below is skipped.
					project.DeleteInternal(pi, false);
					isUpdate = true;
				}
				if (isUpdate) {
					project.SaveProjectAndArchive();
				}
			}
		}

		/// <summary>
		/// 内部データが貼り付けられている場合、貼り付けの元となったファイル，ディレクトリを削除します。
		/// </summary>
		/// <param name="pasteInternals">貼り付けられたコレクション。</param>
		/// <param name="saveProjectAndArchive">プロジェクトを保存する場合は<c>true</c>，
		/// その他の場合は<c>false</c>。</param>
		private void DeletePasteInternals(IList<ProjectInternal> pasteInternals, bool saveProjectAndArchive) {
			Project project = ActiveProject;
			if (project == null) {
				return;
			}
			if (pasteInternals == null) {
				return;
			}
			if (pasteInternals.Count <= 0) {
				return;
			}
			// Each pasted item's SourcePath is resolved against the archive's temporary directory.
			// Null entries are skipped, and so are items whose path gives a null or empty result
			// there.
			string rootDirectory = project.ProjectArchive.TemporaryDirectory;
			bool isUpdate = false;
			foreach (ProjectInternal pi in pasteInternals) {
				if (pi == null) {
					continue;
				}
				string relativePath = ProjectInternal.GetPathBelowProjectName(pi.SourcePath, rootDirectory);
				if (!string.IsNullOrEmpty(relativePath)) {
					project.DeleteInternal(
						relativePath,
						false
					);
					isUpdate = true;
				}
			}
			// With saveProjectAndArchive false, the deletions are left unsaved by this method. The
			// clipboard is cleared in both cases.
			if (saveProjectAndArchive) {
				if (isUpdate) {
					project.SaveProjectAndArchive();
				}
			}
			//Clipboardをクリアしておかない場合，リソースが削除されるタイミングがわかりません
			//貼り付け時にエラーとなる場合があります
			Clipboard.Clear();
		}

		/// <summary>
		/// 内部ファイルフォルダを削除します。
		/// </summary>
		/// <param name="showConfirmMessage">削除の確認メッセージを表示する場合は<c>true</c>，
		/// その他の場合は<c>false</c>。</param>
		private void DeleteInternalFolder(bool showConfirmMessage) {
			Project project = ActiveProject;
			if (project == null) {
				return;
			}
			// The Internals list is only a guard here: a null list means there is nothing to
			// remove. The folder itself is removed by Project.DeleteInternalFolder.
			IList<ProjectInternal> internals = project.Internals;
			if (internals == null) {
				return;
			}
			DialogResult result;
			if (showConfirmMessage) {
				string message = string.Format(CultureInfo.InvariantCulture,
					MessageString.DeleteInternalFolder);
				result = MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			}
			else {
				result = DialogResult.Yes;
			}
			if (result == DialogResult.Yes) {
				// isUpdate is set to true unconditionally. Once the user confirms, the save always
				// follows the folder deletion.
				bool isUpdate = false;
				project.DeleteInternalFolder(false);
				isUpdate = true;
				if (isUpdate) {
					project.SaveProjectAndArchive();
				}
			}
		}

		/// <summary>
		/// ファームウェアを削除します。
		/// </summary>
		/// <param name="showConfirmMessage">削除の確認メッセージを表示する場合は<c>true</c>，
		/// その他の場合は<c>false</c>。</param>
		private void DeleteFirmware(bool showConfirmMessage) {
			Project project = ActiveProject;
			if (project == null) {
				return;
			}
			// Without firmware there is nothing to delete, so no prompt is shown.
			ProjectFirmware firmware = project.Firmware;
			if (firmware == null) {
				return;
			}
			DialogResult result;
			if (showConfirmMessage) {
				// The prompt includes the firmware's Version so the user can see which firmware
				// would be removed.
				string message = string.Format(CultureInfo.InvariantCulture,
					MessageString.DeleteFirmware, firmware.Version);
				result = MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			}
			else {
				result = DialogResult.Yes;
			}
			if (result == DialogResult.Yes) {
				// The firmware is deleted first and then the project and archive are saved, as in
				// the other delete methods.
				project.DeleteFirmware(false);
				project.SaveProjectAndArchive();
			}
		}

		/// <summary>
		/// 外部プロジェクトファイルから、指定した種類の部品をプロジェクトに追加します。
		/// </summary>
		/// <param name="filePath">追加するプロジェクトの部品へのファイルパス。</param>
		/// <param name="allowedTypes">許可する部品の型一覧。</param>
		/// <returns>追加した部品。追加しなかった場合には<c>null</c>。</returns>
		private ProjectBase AddProjectItemFile(string filePath, IList<Type> allowedTypes) {
			// These three locals are declared outside the try block so that the finally block can
			// see them. This lets it remove the extracted copy and close the source project on
			// every exit, including early returns and exceptions.
			Project copyFromProject = null;
			string fileToLoad = null;
			ProjectBase projectItem = null;
			PathUtils pathUtils = PathUtils.Default;
			try {
				// The type is first detected from the chosen path. Only a project archive needs an
				// item extracted before its real type is known.
				PathUtils.FileTypes fileType = pathUtils.GetReadableFileType(filePath);
				if (fileType == PathUtils.FileTypes.ProjectArchive) {
					// ActiveProject is used here without a null check, so the archive branch
					// requires an open project.
					string projectPath = ActiveProject.ProjectArchive.ArchivePath;
					if (!string.IsNullOrEmpty(projectPath)) {
						//現在開いているプロジェクトは追加しない
						int cmpPath = string.Compare(filePath, projectPath, StringComparison.OrdinalIgnoreCase);
						if (cmpPath == 0) {
							//追加対象がカレントプロジェクトでは
							//プロジェクトに追加できません。
							MessageBox.Show(
								SylaRio.Language.ErrorMessage.SelectedFileIsCurrentProject,
								Properties.Settings.Default.ApplicationTitle,
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
							);
							return null;
						}
					}
					//プロジェクトを開く
					Project.UserConfigurations userConfig = Properties.Settings.Default.GetProjectUserConfiguration();
					// The other project is opened with the saved user configuration. This form is
					// passed as the IProgress argument.
					copyFromProject = Project.Open(filePath, userConfig, this);
					//プロジェクト内部の部品を選択する
					using (ProjectItemSelectionDialog selDlg = new ProjectItemSelectionDialog(copyFromProject, allowedTypes)) {
						// The current cursor is saved before the modal dialog and put back after
						// it closes.
						Cursor cursor = Cursor.Current;
						DialogResult result = selDlg.ShowDialog();
						Cursor.Current = cursor;
						// On Cancel, or when nothing is selected, the method returns null.
						// fileToLoad is still null at that point, so the finally block only closes
						// the source project.
						if (result != DialogResult.OK) {
							//抜ける
							return null;
						}
						//部品の選択
						projectItem = selDlg.SelectedProjectItem;
						if (projectItem == null) {
							return null;
						}
						//ファイルタイプを確定
						ProjectArchive sourceArchive = copyFromProject.ProjectArchive;
						string relativePath = projectItem.RelativePath;
						// The item is extracted to the same relative path under the source
						// project's temporary directory. The finally block later deletes this
						// path.
						fileToLoad = Path.Combine(sourceArchive.TemporaryDirectory, relativePath);
						if (projectItem is ProjectExChar) {
							//外字の場合，拡張子から判定はできません．
							ExChar exChar = ((ProjectExChar)projectItem).GetExChar();
							// Each external-character entry's file is copied to its own relative
							// path in the temporary directory. The type is then set to ExChar
							// directly.
							foreach (ExCharItem exCharItem in exChar.Items) {
								string infFilePath = exCharItem.RelativePath;
								string infFileToLoad = Path.Combine(
									sourceArchive.TemporaryDirectory,
									exCharItem.RelativePath
								);
								sourceArchive.CopyFileTo(infFilePath, infFileToLoad);
							}
							fileType = PathUtils.FileTypes.ExChar;
						}
						else {
							//ファイルを取り出し
							sourceArchive.CopyFileTo(relativePath, fileToLoad);
							//ファイルタイプを確定
							fileType = pathUtils.GetReadableFileType(fileToLoad);
						}
					}
				}
				else {
					//そのままのファイルパスで読み込む
					copyFromProject = null;
					// A plain file is read where it is. Because copyFromProject stays null, the
					// finally block neither deletes nor closes anything.
					fileToLoad = filePath;
				}
				// Each known type is accepted only if its project class is in allowedTypes.
				// Otherwise NotSupportedException is thrown with the same message, and unknown
				// types throw with the extension message. Exceptions reach the caller after the
				// cleanup in the finally block.
				switch (fileType) {
				case PathUtils.FileTypes.Template:
					//現在開いているプロジェクトが基本情報ファイル専用の場合
					if ((ActiveProject != null) && ActiveProject.IsPresetTableProject) {
						//基本情報ファイルの場合
						if (allowedTypes.Contains(typeof(ProjectPresetLayout))) {
							projectItem = AddPresetLayoutFile(fileToLoad);
						}
						else {
							throw new NotSupportedException(
								SylaRio.Language.ErrorMessage.InvalidFileToAddToProject
							);
						}
					}
					else {
						//テンプレートファイルの場合
						if (allowedTypes.Contains(typeof(ProjectTemplate))) {
							projectItem = AddTemplateFile(fileToLoad);
						}
						else {
							throw new NotSupportedException(
								SylaRio.Language.ErrorMessage.InvalidFileToAddToProject
							);
						}
					}
					break;
				case PathUtils.FileTypes.Layout:
					//印刷位置設定ファイルの場合
					if (allowedTypes.Contains(typeof(ProjectLayout))) {
						projectItem = AddLayoutFile(fileToLoad);
					}
					else {
						throw new NotSupportedException(
							SylaRio.Language.ErrorMessage.InvalidFileToAddToProject
						);
					}
					break;
				case PathUtils.FileTypes.StringTable:
					//文字列テーブルの場合
					if (allowedTypes.Contains(typeof(ProjectTable))) {
						projectItem = AddStringTableFile(fileToLoad);
					}
					else {
						throw new NotSupportedException(
							SylaRio.Language.ErrorMessage.InvalidFileToAddToProject
						);
					}
					break;
				case PathUtils.FileTypes.GraphicTable:
					//グラフィックテーブルの場合
					if (allowedTypes.Contains(typeof(ProjectTable))) {
						projectItem = AddGraphicTableFile(fileToLoad);
					}
					else {
						throw new NotSupportedException(
							SylaRio.Language.ErrorMessage.InvalidFileToAddToProject
						);
					}
					break;
				case PathUtils.FileTypes.Graphic:
					//イラストの場合
					if (allowedTypes.Contains(typeof(ProjectGraphic))) {
						projectItem = AddGraphicFile(fileToLoad);
					}
					else {
						throw new NotSupportedException(
							SylaRio.Language.ErrorMessage.InvalidFileToAddToProject
						);
					}
					break;
				case PathUtils.FileTypes.ExChar:
					//外字の場合
					if (allowedTypes.Contains(typeof(ProjectExChar))) {
						projectItem = AddExCharFile(fileToLoad);
					}
					else {
						throw new NotSupportedException(
							SylaRio.Language.ErrorMessage.InvalidFileToAddToProject
						);
					}
					break;
				default:
					//未知のファイルの場合
					throw new NotSupportedException(
						SylaRio.Language.ErrorMessage.InvalidFileExtension
					);
				}
			}
			finally {
				// Cleanup runs only for items extracted from another project, and only once an
				// extraction path has been set.
				if (copyFromProject != null) {
					if (!string.IsNullOrEmpty(fileToLoad)) {
						//外部プロジェクトファイルから取り出した一時ファイルを削除
						try {
							// Any failure during cleanup is ignored by the empty catch. The source
							// project is still closed afterwards.
							if (File.Exists(fileToLoad)) {
								// The read-only attribute is cleared first because File.Delete
								// throws on a read-only file.
								FileAttributes attributes = File.GetAttributes(fileToLoad);
								if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
									File.SetAttributes(fileToLoad, attributes & ~FileAttributes.ReadOnly);
								}
								File.Delete(fileToLoad);
							}
							else if (Directory.Exists(fileToLoad)) {
								// If a directory exists at that path, it is deleted together with
								// its contents.
								Directory.Delete(fileToLoad, true);
							}
						}
						catch {
						}
					}
					//プロジェクトを解放（プロジェクトファイルは削除しない）
					copyFromProject.Close();
				}
			}
			// The result is null on cancel, on an empty selection, or on a warned duplicate.
			// Otherwise it is whatever the matching Add method returned.
			return projectItem;
		}

		/// <summary>
		/// ファイルを指定して基本情報ファイルをプロジェクトに追加します。
		/// </summary>
		/// <remarks>
		/// GarvirixEmuでの制約事項：
		/// LayoutEntryは３件以上定義できません。
		/// </remarks>
		/// <param name="filePath">追加する部品へのファイルパス。</param>
		/// <returns>追加した部品。追加しなかった場合には<c>null</c>。</returns>
		private ProjectPresetLayout AddPresetLayoutFile(string filePath) {
			// ActiveProject is used without a null check, so callers must have a project open.
			ProjectPresetLayout projectItem = null;
			//
			Project project = ActiveProject;
			ProjectArchive archive = project.ProjectArchive;
			//
			string rootDirectory = archive.RootDirectory;
			// The duplicate check runs only when the project has no archive path but has a root
			// directory. In that case each preset layout's full path is compared, ignoring case,
			// with filePath; a match shows a warning and returns null.
			if (string.IsNullOrEmpty(archive.ArchivePath) && !string.IsNullOrEmpty(rootDirectory)) {
				foreach (ProjectPresetLayout pl in project.PresetLayouts) {
					string path = Path.Combine(rootDirectory, pl.RelativePath);
					int cmpPath = string.Compare(filePath, path, StringComparison.OrdinalIgnoreCase);
					if (cmpPath == 0) {
						MessageBox.Show(
							SylaRio.Language.ErrorMessage.SelectedFileAlreadyExist,
							Properties.Settings.Default.ApplicationTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						//抜ける
						return null;
					}
				}
			}
			//
			ProjectItemFinder finder = new ProjectItemFinder(project);
			// The file is opened here only to check it. Close in the finally block releases it
			// even when a check throws, and the item itself is created from filePath afterwards.
			DalleTro.Elements.Layout layout = DalleTro.Elements.Layout.OpenFile(filePath, null, finder, true);
			try {
				LayoutSettings settings = layout.Settings;
				// If the printer number and input device type have no DeviceInfo, the import is
				// aborted before anything is added to the project.
				DeviceInfo deviceInfo = DeviceInfo.GetDeviceInfo(settings.PrinterNo, settings.InputDeviceType);
				if (deviceInfo == null) {
					//印刷位置設定ファイルがサポートしないプリンタの場合、
					//印刷位置設定ファイルをインポートできません
					throw new InvalidOperationException(SylaRio.Language.ErrorMessage.NotSupportedPrinterFile);
				}
				//バージョンチェック（警告のみ）
				int compareVersion = layout.CompareFileVersion(true);
				// Only a positive comparison result shows the warning, with the file's creator
				// version. The import continues whatever the result.
				if (compareVersion > 0) {
					//このファイルはSylaRio {0}で作成されています． 
					//作成時の動作が保証されない可能性があります．
					string message = string.Format(
						CultureInfo.InvariantCulture,
						MessageString.FileNewVersionWarningToAdd,
						layout.CreatorProductVersion
					);
					MessageBox.Show(
						message,
						Properties.Settings.Default.ApplicationTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
				}
				//プロジェクトバージョンOldの場合，誤り訂正する．
				bool errorCorrected = layout.GetErrorCorrected(true);
				// The corrected flag is only reported to the user. It does not stop the import.
				if (errorCorrected) {
					//このファイルはバージョンが一致しない設定を補正しました．
					MessageBox.Show(
						MessageString.FileErrorCorrectedWarningToAdd,
						Properties.Settings.Default.ApplicationTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
				}
			}
			finally {
				layout.Close();
			}
			//
			try {
				// The item is created, then the project window is updated, then the designer is
				// opened. Import messages come back through the out parameter.
				projectItem = project.CreateLoadPresetLayout(filePath, out OperationMessageCollection messages);
				UpdateProjectWindow(projectItem);
				ShowLayoutDesign(projectItem);
				//ファイルからのインポート情報ダイアログを表示
				if ((messages != null) && !messages.Cancel && (messages.Count > 0)) {
					DataTable table = new DataTable();
					table.Locale = CultureInfo.InvariantCulture;
					table.Columns.Add(Strings.AddFileItem);
					table.Columns.Add(Strings.AddFileDescription);
					foreach (OperationMessage om in messages) {
						string[] values = new string[] { om.ItemName, om.Message };
						table.Rows.Add(values);
					}
					using (MessageGridDialog dialog = new MessageGridDialog()) {
						dialog.Text = Strings.AddFileTitle;
						dialog.DataSource = table;
						dialog.RowHeadersVisible = false;
						dialog.ShowDialog();
					}
				}
				//
				CheckLayoutEntryMax();
			}
			catch {
				//デザインを更新しているとエラーが発生した場合，ファイルが
				//作成されないのに，ウィンドウはclose状態とならない
				if (projectItem != null) {
					// LayoutReference is cleared on an item that was already created, and then the
					// original exception is rethrown unchanged.
					projectItem.LayoutReference = null;
				}
				throw;
			}
			return projectItem;
		}

		/// <summary>
		/// ファイルを指定してテンプレートファイルをプロジェクトに追加します。
		/// </summary>
		/// <param name="filePath">追加する部品へのファイルパス。</param>
		/// <returns>追加した部品。追加しなかった場合には<c>null</c>。</returns>
		private ProjectTemplate AddTemplateFile(string filePath) {
			// Works like AddPresetLayoutFile. The differences are that duplicates are checked
			// against project.Templates, the item is created with CreateLoadTemplate, and
			// CheckLayoutEntryMax is not called.
			ProjectTemplate projectItem = null;
			//
			Project project = ActiveProject;
			ProjectArchive archive = project.ProjectArchive;
			//
			string rootDirectory = archive.RootDirectory;
			// As with preset layouts, duplicates are detected only for projects that have a root
			// directory and no archive path.
			if (string.IsNullOrEmpty(archive.ArchivePath) && !string.IsNullOrEmpty(rootDirectory)) {
				foreach (ProjectTemplate pl in project.Templates) {
					string path = Path.Combine(rootDirectory, pl.RelativePath);
					int cmpPath = string.Compare(filePath, path, StringComparison.OrdinalIgnoreCase);
					if (cmpPath == 0) {
						MessageBox.Show(
							SylaRio.Language.ErrorMessage.SelectedFileAlreadyExist,
							Properties.Settings.Default.ApplicationTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						//抜ける
						return null;
					}
				}
			}
			//
			ProjectItemFinder finder = new ProjectItemFinder(project);
			DalleTro.Elements.Layout layout = DalleTro.Elements.Layout.OpenFile(filePath, null, finder, true);
			try {
				LayoutSettings settings = layout.Settings;
				DeviceInfo deviceInfo = DeviceInfo.GetDeviceInfo(settings.PrinterNo, settings.InputDeviceType);
				if (deviceInfo == null) {
					//印刷位置設定ファイルがサポートしないプリンタの場合、
					//印刷位置設定ファイルをインポートできません
					throw new InvalidOperationException(SylaRio.Language.ErrorMessage.NotSupportedPrinterFile);
				}
				//バージョンチェック（警告のみ）
				int compareVersion = layout.CompareFileVersion(true);
				if (compareVersion > 0) {
					//このファイルはSylaRio {0}で作成されています． 
					//作成時の動作が保証されない可能性があります．
					string message = string.Format(
						CultureInfo.InvariantCulture,
						MessageString.FileNewVersionWarningToAdd,
						layout.CreatorProductVersion
					);
					MessageBox.Show(
						message,
						Properties.Settings.Default.ApplicationTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
				}
				//プロジェクトバージョンOldの場合，誤り訂正する．
				bool errorCorrected = layout.GetErrorCorrected(true);
				if (errorCorrected) {
					//このファイルはバージョンが一致しない設定を補正しました．
					MessageBox.Show(
						MessageString.FileErrorCorrectedWarningToAdd,
						Properties.Settings.Default.ApplicationTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
				}
			}
			finally {
				layout.Close();
			}
			//
			try {
				// If the designer or the message grid fails after creation, the catch below clears
				// the item's LayoutReference and rethrows.
				projectItem = project.CreateLoadTemplate(filePath, out OperationMessageCollection messages);
				UpdateProjectWindow(projectItem);
				ShowLayoutDesign(projectItem);
				//ファイルからのインポート情報ダイアログを表示
				if ((messages != null) && !messages.Cancel && (messages.Count > 0)) {
					DataTable table = new DataTable();
					table.Locale = CultureInfo.InvariantCulture;
					table.Columns.Add(Strings.AddFileItem);
					table.Columns.Add(Strings.AddFileDescription);
					foreach (OperationMessage om in messages) {
						string[] values = new string[] { om.ItemName, om.Message };
						table.Rows.Add(values);
					}
					using (MessageGridDialog dialog = new MessageGridDialog()) {
						dialog.Text = Strings.AddFileTitle;
						dialog.DataSource = table;
						dialog.RowHeadersVisible = false;
						dialog.ShowDialog();
					}
				}
			}
			catch {
				//デザインを更新しているとエラーが発生した場合，ファイルが
				//作成されないのに，ウィンドウはclose状態とならない
				if (projectItem != null) {
					projectItem.LayoutReference = null;
				}
				throw;
			}
			return projectItem;
		}

		/// <summary>
		/// ファイルを指定して印刷位置設定ファイルをプロジェクトに追加します。
		/// </summary>
		/// <remarks>
		/// GarvirixEmuでの制約事項：
		/// LayoutEntryは３件以上定義できません。
		/// </remarks>
		/// <param name="filePath">追加する部品へのファイルパス。</param>
		/// <returns>追加した部品。追加しなかった場合には<c>null</c>。</returns>
		private ProjectLayout AddLayoutFile(string filePath) {
			ProjectLayout projectItem = null;
			//
			Project project = ActiveProject;
			// This is the only Add method here that returns null itself when there is no active
			// project.
			if (project == null) {
				return null;
			}
			ProjectArchive archive = project.ProjectArchive;
			//
			string rootDirectory = archive.RootDirectory;
			if (string.IsNullOrEmpty(archive.ArchivePath) && !string.IsNullOrEmpty(rootDirectory)) {
				foreach (ProjectLayout pl in project.Layouts) {
					string path = Path.Combine(rootDirectory, pl.RelativePath);
					int cmpPath = string.Compare(filePath, path, StringComparison.OrdinalIgnoreCase);
					if (cmpPath == 0) {
						MessageBox.Show(
							SylaRio.Language.ErrorMessage.SelectedFileAlreadyExist,
							Properties.Settings.Default.ApplicationTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						//抜ける
						return null;
					}
				}
			}
			//
			InputDeviceInfo inputDeviceInfo = project.InputDeviceInfo;
			// The count limit is checked before any dialog appears. For example, with
			// PrintFormatNoMax 3 and three existing layouts, the exception is thrown. The check is
			// skipped when the project has no InputDeviceInfo.
			if ((inputDeviceInfo != null) && (inputDeviceInfo.FormatInfo.PrintFormatNoMax <= project.Layouts.Count)) {
				throw new ExceededMaximumNumberOfItemException();
			}
			//
			ProjectGroup group = SelectGroupWithoutTemplate();
			// If no group is chosen, the method returns null without opening the file, but the
			// tool menu is still updated.
			if (group == null) {
				//グループがありません．
				projectItem = null;
			}
			else {
				ProjectItemFinder finder = new ProjectItemFinder(project);
				DalleTro.Elements.Layout layout = DalleTro.Elements.Layout.OpenFile(filePath, null, finder, true);
				try {
					LayoutSettings settings = layout.Settings;
					DeviceInfo deviceInfo = DeviceInfo.GetDeviceInfo(settings.PrinterNo, settings.InputDeviceType);
					if (deviceInfo == null) {
						//印刷位置設定ファイルがサポートしないプリンタの場合、
						//印刷位置設定ファイルをインポートできません
						throw new InvalidOperationException(SylaRio.Language.ErrorMessage.NotSupportedPrinterFile);
					}
					//バージョンチェック（警告のみ）
					int compareVersion = layout.CompareFileVersion(true);
					if (compareVersion > 0) {
						//このファイルはSylaRio {0}で作成されています． 
						//作成時の動作が保証されない可能性があります．
						string message = string.Format(
							CultureInfo.InvariantCulture,
							MessageString.FileNewVersionWarningToAdd,
							layout.CreatorProductVersion
						);
						MessageBox.Show(
							message,
							Properties.Settings.Default.ApplicationTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
					}
					//誤り訂正する．
					bool errorCorrected = layout.GetErrorCorrected(true);
					if (errorCorrected) {
						//このファイルはバージョンが一致しない設定を補正しました．
						MessageBox.Show(
							MessageString.FileErrorCorrectedWarningToAdd,
							Properties.Settings.Default.ApplicationTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
					}
				}
				finally {
					layout.Close();
				}
				//
				try {
					// Unlike the preset and template paths, the new layout is created inside the
					// chosen group.
					projectItem = project.CreateLoadLayout(group, filePath, out OperationMessageCollection messages);
					UpdateProjectWindow(projectItem);
					ShowLayoutDesign(projectItem);
					//ファイルからのインポート情報ダイアログを表示
					if ((messages != null) && !messages.Cancel && (messages.Count > 0)) {
						DataTable table = new DataTable();
						table.Locale = CultureInfo.InvariantCulture;
						table.Columns.Add(Strings.AddFileItem);
						table.Columns.Add(Strings.AddFileDescription);
						foreach (OperationMessage om in messages) {
							string[] values = new string[] { om.ItemName, om.Message };
							table.Rows.Add(values);
						}
						using (MessageGridDialog dialog = new MessageGridDialog()) {
							dialog.Text = Strings.AddFileTitle;
							dialog.DataSource = table;
							dialog.RowHeadersVisible = false;
							dialog.ShowDialog();
						}
					}
					//
					CheckLayoutEntryMax();
				}
				catch {
					//デザインを更新しているとエラーが発生した場合，ファイルが
					//作成されないのに，ウィンドウはclose状態とならない
					if (projectItem != null) {
						projectItem.LayoutReference = null;
					}
					throw;
				}
			}
			// The tool menu is updated after both a successful add and the no-group path. It is
			// not updated on a duplicate return or when an exception escapes.
			UpdateToolMenu();
			return projectItem;
		}

		/// <summary>
		/// ファイルを指定して文字列テーブルファイルをプロジェクトに追加します。
		/// </summary>
		/// <param name="filePath">追加する部品へのファイルパス。</param>
		/// <returns>追加した部品。追加しなかった場合には<c>null</c>。</returns>
		private ProjectTable AddStringTableFile(string filePath) {
			// ActiveProject is used without a null check here as well.
			ProjectTable projectItem = null;
			//
			Project project = ActiveProject;
			ProjectArchive archive = project.ProjectArchive;
			//
			string rootDirectory = archive.RootDirectory;
			// Duplicates are compared with every entry in project.Tables, under the same
			// folder-only condition as the other Add methods.
			if (string.IsNullOrEmpty(archive.ArchivePath) && !string.IsNullOrEmpty(rootDirectory)) {
				foreach (ProjectTable pt in project.Tables) {
					string path = Path.Combine(rootDirectory, pt.RelativePath);
					int cmpPath = string.Compare(filePath, path, StringComparison.OrdinalIgnoreCase);
					if (cmpPath == 0) {
						MessageBox.Show(
							SylaRio.Language.ErrorMessage.SelectedFileAlreadyExist,
							Properties.Settings.Default.ApplicationTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						//抜ける
						return null;
					}
				}
			}
			// Unlike the layout-based imports, the file is not opened for checking first. This
			// method also calls neither UpdateProjectWindow nor ShowLayoutDesign.
			projectItem = project.CreateLoadStringTable(filePath);
			return projectItem;
		}
	}
}
