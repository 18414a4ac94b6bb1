/*
 * Menu handlers for the main MDI frame: they create new graphic, external-character and internal
 * items, open, close and save projects, import a sample layout, and add files to the active
 * project. Every handler first clears the status bar text and calls ValidateActiveForm, returning
 * at once if the active edit window rejects its values. It then does its work and shows any
 * exception in a message box titled with the application title. Most handlers that change the
 * project then refresh the file, data and tool menus. Importing a sample and adding a file both
 * require a saved project: they offer to save through SavingProjectHelper.SaveAll and give up if
 * it returns nonzero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DalleTro;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.Sample;
using WeifenLuo.WinFormsUI.Docking;


namespace SylaRio
{
	//================================================================================
	//	共通
	//================================================================================
	/// <summary>
	/// 親ウィンドウクラス
	/// </summary>
	public partial class MdiMainFrame : Form, IProgress
	{
		//----------------------------------------
		//	図形
		//----------------------------------------
		private void AddNewGraphic_Click(object sender, System.EventArgs e)
		{
			// The try also covers validation, so the finally resets the cursor even on the early
			// return when validation fails.
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				toolStripStatusLabel.Text = string.Empty;

				//編集ウィンドウの値を検証する
				bool ret = ValidateActiveForm();
				if (!ret)
				{
					return;
				}

				//新規作成
				ProjectGraphic val = CreateGraphic();
				// CreateGraphic can return null, and the project window is only updated when an
				// item was actually created.
				if (val != null)
				{
					//プロパティ表示
					UpdateProjectWindow(val);
				}
			}
			catch (ExceededMaximumNumberOfItemException ex)
			{
				// Reaching the item limit is shown as an exclamation, not an error. This catch
				// must stay above the general Exception catch, because C# rejects a specific catch
				// placed after a general one.
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		#region 外字設定
		//--------------------------------------------------
		//	新規作成
		//--------------------------------------------------
		private void AddNewExChar_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				toolStripStatusLabel.Text = string.Empty;

				//編集ウィンドウの値を検証する
				bool ret = ValidateActiveForm();
				if (!ret)
				{
					return;
				}

				//新規作成
				ProjectExChar val = CreateExChar();
				// As with graphics, a null result means nothing was created and the project window
				// is left alone.
				if (val != null)
				{
					//プロパティ表示
					UpdateProjectWindow(val);
				}
			}
			catch (ExceededMaximumNumberOfItemException ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion
		//----------------------------------------
		//	内蔵文字
		//----------------------------------------
		private void AddNewInternal_Click(Object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				toolStripStatusLabel.Text = string.Empty;

				//編集ウィンドウの値を検証する
				bool ret = ValidateActiveForm();
				if (!ret)
				{
					return;
				}

				//新規作成
				IList<ProjectInternal> vals = CreateInternals();
				// The whole list is passed to UpdateProjectWindow. With no item-limit catch here,
				// any exception, including that one, is shown with the error icon.
				if (vals != null)
				{
					//プロパティ表示
					UpdateProjectWindow(vals);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		#region ファイル
		//================================================================================
		//	ファイル
		//================================================================================
		//--------------------------------------------------
		//	ファイルを開く
		//--------------------------------------------------
		private void OpenProject_Click(Object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				toolStripStatusLabel.Text = string.Empty;

				//編集ウィンドウの値を検証する
				bool ret = ValidateActiveForm();
				if (!ret)
				{
					return;
				}

				// The using block disposes the dialog once the selection has been handled.
				using (OpenFileDialog dlg = new OpenFileDialog())
				{
					//設定ファイルフィルタ
					string filter;
					PathUtils path = PathUtils.Default;
					string[] archiveExts = path.ReadableProjectArchiveExtensions;
					string[] normalExts = path.ReadableProjectExtensions;
					// When both extension arrays have the same length from 1 to 5, a format string
					// with that many slots is used, archive extensions first and then normal ones.
					// For example, length 2 gives FilterProjectFile2 with archive 0, archive 1,
					// normal 0, normal 1. A length of 0 or more than 5 leaves the filter empty.
					if (archiveExts.Length == normalExts.Length)
					{
						//プロジェクトファイル：全対応
						switch (archiveExts.Length)
						{
							case 1: filter = string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterProjectFile, archiveExts[0], normalExts[0]); break;
							case 2: filter = string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterProjectFile2, archiveExts[0], archiveExts[1], normalExts[0], normalExts[1]); break;
							case 3: filter = string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterProjectFile3, archiveExts[0], archiveExts[1], archiveExts[2], normalExts[0], normalExts[1], normalExts[2]); break;
							case 4: filter = string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterProjectFile4, archiveExts[0], archiveExts[1], archiveExts[2], archiveExts[3], normalExts[0], normalExts[1], normalExts[2], normalExts[3]); break;
							case 5: filter = string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterProjectFile6, archiveExts[0], archiveExts[1], archiveExts[2], archiveExts[3], archiveExts[4], normalExts[0], normalExts[1], normalExts[2], normalExts[3], normalExts[4]); break;
							default: filter = string.Empty; break;
						}
					}
					else if (Properties.Settings.Default.ToolType == Properties.ToolTypes.ELabeDesigner && Properties.Settings.Default.Edition == Properties.Editions.Professional)
					{
						//プロジェクトファイル
						filter = string.Format(CultureInfo.InvariantCulture,
							Language.Strings.FilterProjectFile5,
							archiveExts[0], archiveExts[1], archiveExts[2], archiveExts[3],
							normalExts[0], normalExts[1], normalExts[2]);
					}
					else
					{
						filter = string.Empty;
					}

					// ダイアログの設定
					dlg.FileName = string.Empty;
					dlg.Filter = filter;
					dlg.Title = Language.Strings.TitleOpenProjectFile;
					dlg.InitialDirectory = SavingProjectHelper.GetInitialDirectory();
					dlg.RestoreDirectory = true;

					// The wait cursor is saved before the modal dialog and put back afterwards, so
					// loading still shows it after the user picks a file.
					Cursor oldcursor = Cursor.Current;
					DialogResult dialogRet = dlg.ShowDialog();
					Cursor.Current = oldcursor;

					//ファイルが選択された
					if (dialogRet == DialogResult.OK)
					{
						// ユーザー設定格納
						Properties.Settings userSettings = Properties.Settings.Default;
						// The chosen directory is stored in the settings before the current
						// project is closed, so it is kept even if the close is refused or opening
						// fails.
						userSettings.LastProjectDirectory = System.IO.Path.GetDirectoryName(dlg.FileName);

						//編集対象システム対応の場合
						bool close = false;
						// With no project open the path is empty, so any chosen file differs from
						// it. Choosing the file already open leaves close false, and nothing is
						// reloaded.
						string filepath = (ActiveProject == null ? string.Empty : ActiveProject.FilePath);
						if (dlg.FileName != filepath)
						{
							//現在編集しているシステムを閉じる。
							close = CloseProject(null);
						}

						//システム・設定ファイルを読み込む
						if (close)
						{
							Project.UserConfigurations configs = userSettings.GetProjectUserConfiguration();
							// The frame passes itself as the IProgress for the load. Opening only
							// happens when CloseProject(null) returned true.
							Project project = Project.Open(dlg.FileName, configs, this);
							OpenProject(project);
						}
					}
				}
				// The menus are refreshed even when the dialog was cancelled or nothing was
				// opened.
				UpdateFileMenu();
				UpdateDataMenu();
				UpdateToolMenu();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		//--------------------------------------------------
		//	閉じる
		//--------------------------------------------------
		private void CloseProject_Click(Object sender, EventArgs e)
		{
			try
			{
				// Unlike the other handlers, this one sets no wait cursor and so needs no finally
				// to reset it.
				toolStripStatusLabel.Text = string.Empty;

				//編集ウィンドウの値を検証する
				bool ret = ValidateActiveForm();
				if (!ret)
				{
					return;
				}

				//プロジェクトを閉じる
				CloseProject(null);
				UpdateFileMenu();
				UpdateDataMenu();
				UpdateToolMenu();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		//--------------------------------------------------
		//	上書保存
		//--------------------------------------------------
		private void SaveProject_Click(Object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				toolStripStatusLabel.Text = string.Empty;

				//編集ウィンドウの値を検証する
				bool ret = ValidateActiveForm();
				if (!ret)
				{
					return;
				}

				//システム保存
				Project project = ActiveProject;
				// ActiveProject is used without a null check, so a missing project ends in the
				// general catch. Access-denied failures are reported as warnings, not errors.
				SavingProjectHelper.SaveAll(project, Project.SaveProjectType.Normal, this); //プログレスバー付き
				UpdateActiveObjectForProperty(project);
			}
			catch (UnauthorizedAccessException ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		//--------------------------------------------------
		//	名前を付けて保存
		//--------------------------------------------------
		private void SaveProjectAs_Click(Object sender, EventArgs e)
		{
			try
			{
				toolStripStatusLabel.Text = string.Empty;

				//編集ウィンドウの値を検証する
				bool ret = ValidateActiveForm();
				if (!ret)
				{
					return;
				}
				// The wait cursor is set only after validation has passed.
				Cursor.Current = Cursors.WaitCursor;

				//プロジェクト取得
				Project project = ActiveProject;
				// The value is captured before SaveAll, so the tool-menu refresh below follows the
				// state before saving, not after it.
				bool isOtherApp = project.IsBelongingToOtherApp;	// 別アプリで作成しているか

				//プロジェクト保存
				Project.SaveProjectType saveType = Project.SaveProjectType.SaveAs;
				// A project belonging to another application is saved with a changed extension
				// instead of a plain Save As.
				if (project.IsBelongingToOtherApp)
				{
					// 別アプリで作成していた場合は、拡張子を変更して保存
					saveType = Project.SaveProjectType.SaveAsAndChangeExtension;
				}
				SavingProjectHelper.SaveAll(project, saveType, this); //プログレスバー付き
				UpdateActiveObjectForProperty(project);
				UpdateFileMenu();
				UpdateDataMenu();
				// The tool menu is rebuilt only when the project belonged to another application
				// before saving.
				if (isOtherApp)
				{
					UpdateToolMenu();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		//----------------------------------------
		//	サンプルから取込み
		//----------------------------------------
		#region サンプルから取込み
		//--------------------------------------------------
		//	取込み
		//--------------------------------------------------
		private void ImportSample_Click(Object sender, EventArgs e)
		{
			try
			{
				toolStripStatusLabel.Text = string.Empty;

				//編集ウィンドウの値を検証する
				bool ret = ValidateActiveForm();
				if (!ret)
				{
					return;
				}

				Project project = ActiveProject;

				// プロジェクトファイル未保存の場合は保存させる
				if (project.IsSaved == false)
				{
					DialogResult result = MessageBox.Show(Language.MessageString.SaveProjectToImportSample,
						Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (result == DialogResult.No)
					{
						return;
					}
					Cursor.Current = Cursors.WaitCursor;
					try
					{
						// SaveAll reports an interrupted save as a nonzero result, and the import
						// stops. The inner finally restores the cursor before any dialog appears.
						int execution = SavingProjectHelper.SaveAll(project, Project.SaveProjectType.Normal, this); //プログレスバー付き
						if (execution != 0)
						{
							return;
						}
					}
					finally
					{
						Cursor.Current = Cursors.Default;
					}
				}

				// サンプル選択ダイアログ
				ProjectLayout selectedLayout = null;	// 選択したサンプルレイアウト
				// The dialog is given the project's device information and preset-table flag,
				// which it uses to decide which samples to offer.
				using (SampleImportDialog dialog = new SampleImportDialog(project.DeviceInfo, project.IsPresetTableProject))
				{
					// The sample path comes from the printer number. If there is no PrinterInfo,
					// or no path information for that number, ProjectFilePath is left empty.
					SamplePathInfo pathInfo = (project.PrinterInfo == null ? null : SampleInfo.GetPathInfo(project.PrinterInfo.No));
					dialog.ProjectFilePath = (pathInfo == null ? string.Empty : pathInfo.ProjectFile(project, project.IsPresetTableProject)); //プロジェクトファイル名設定
					DialogResult dialogResult = dialog.ShowDialog();
					// Only OK sets the layout; cancelling leaves it null, and the import is
					// skipped.
					if (dialogResult == DialogResult.OK)
					{
						selectedLayout = dialog.SelectedLayout;
					}
				}

				// サンプルを取り込む
				if (selectedLayout != null)
				{
					// The item limit and unsupported formats are warnings, and I/O failures are
					// errors. Any other failure shows the invalid-extension message instead of the
					// exception text.
					try
					{
						Cursor.Current = Cursors.WaitCursor;
						selectedLayout = ImportSampleLayout(selectedLayout);
					}
					catch (ExceededMaximumNumberOfItemException ex)
					{
						MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					catch (NotSupportedFormatException ex)
					{
						MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					catch (IOException ex)
					{
						MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					catch
					{
						MessageBox.Show(Language.ErrorMessage.InvalidFileExtension, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					finally
					{
						Cursor.Current = Cursors.Default;
					}
					// If ImportSampleLayout threw, selectedLayout still holds the layout chosen in
					// the dialog, and the project window is updated with that layout.
					UpdateProjectWindow(selectedLayout); //プロパティ表示
				}

				UpdateFileMenu();
				UpdateDataMenu();
				UpdateToolMenu();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		//----------------------------------------
		//	ファイルを追加
		//----------------------------------------
		#region
		private void AddFile_Click(Object sender, EventArgs e)
		{
			try
			{
				toolStripStatusLabel.Text = string.Empty;

				//編集ウィンドウの値を検証する
				bool ret = ValidateActiveForm();
				if (!ret)
				{
					return;
				}

				// プロジェクトファイル未保存の場合は保存させる
				if (ActiveProject.IsSaved == false)
				{
					DialogResult result = MessageBox.Show(Language.MessageString.SaveProjectToAddFile,
						Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (result == DialogResult.No)
					{
						return;
					}
					Cursor.Current = Cursors.WaitCursor;
					try
					{
						int execution = SavingProjectHelper.SaveAll(ActiveProject, Project.SaveProjectType.Normal, this); //プログレスバー付き
						if (execution != 0)
						{   // 中断
							return;
						}
					}
					finally
					{
						Cursor.Current = Cursors.Default;
					}
				}

				//ファイルオープンダイアログ
				using (OpenFileDialog dlg = new OpenFileDialog())
				{
					// ダイアログのフィルタ用
					DeviceInfo devInfo = mProject==null ? null : mProject.DeviceInfo;	// デバイス情報
					InputDeviceInfo inputInfo = (devInfo==null ? null : devInfo.InputDeviceInfo);	// 入力デバイス情報
					bool presettable = (mProject==null ? false : mProject.IsPresetTableProject);

					bool bTemplatePos, bTable, bGraphicTable, bGraphic, bExChar;
					InputDeviceTableInfo tableInfo;
					// With the device or input device unknown, every file kind is allowed, except
					// that graphics are never offered for a preset-table project.
					if (devInfo==null || inputInfo==null)
					{
						// デバイスも入力デバイスもわからない場合、すべてのファイル対応
						bTemplatePos = true;
						bTable = true;
						bGraphicTable = true;
						bGraphic = (!presettable);
						bExChar = true;
					}
					else
					{
						tableInfo = inputInfo.TableInfo;	// テーブル情報

						// テンプレート配置はテンプレートもしくはプリセット配置をサポート
						bTemplatePos = (inputInfo.IsAvailableTemplate || presettable);

						// テーブルはドット絵除くテーブル数が１以上 or 追加テーブルあり
						bTable = ((tableInfo.EntryMax > 0) || (tableInfo.IsExistAdditionalTable && tableInfo.UserTables.Count>0));

						// ドット絵テーブルは追加テーブルありかつドット絵テーブル数が１以上のとき
						bGraphicTable = (tableInfo.IsExistAdditionalTable && tableInfo.GraphicTables.Count > 0);

						// ドット絵をサポートしているか
						bGraphic = (inputInfo.IsAvailableGraphic && (!presettable));

						// 外字をサポートしているか
						bExChar = devInfo.IsAvailableExChar;
					}
					// These two flags are opposites. A preset-table project gets the preset-layout
					// entry and no layout entry; otherwise it is the other way round.
					bool isSaved = presettable;
					bool isTemplateOrPres = (!presettable);

					// ファイルフィルタ
					IList<Type> fileTypes = new List<Type>();
					PathUtils path = PathUtils.Default;
					string filterAll = Language.Strings.FilterAllFile;
					if (isSaved)
					{
						fileTypes.Add(typeof(ProjectPresetLayout));	// 追加を要求する、ファイルの型 型
						string[] filters0 = path.ReadableTemplateExtensions;
						filters0 = path.GetFilteringExtension(presettable, filters0);
						// Extensions are filtered for the preset-table flag first. A count outside
						// 1 to 4 adds no filter entry, but the type has already been added to
						// fileTypes.
						switch (filters0.Length)
						{
							// The string array is passed as the params object array, so each
							// extension fills its own slot. Two extensions fill slots {0} and {1}
							// of the two-slot format.
							case 1: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterPresetLayoutFile, filters0); break;
							case 2: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterPresetLayoutFile2, filters0); break;
							case 3: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterPresetLayoutFile3, filters0); break;
							case 4: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterPresetLayoutFile4, filters0); break;
							default: break;
						}
					}
					if (bTemplatePos)
					{
						fileTypes.Add(typeof(ProjectTemplate));
						string[] filters1 = path.ReadableTemplateExtensions;
						filters1 = path.GetFilteringExtension(presettable, filters1);
						switch (filters1.Length)
						{
							case 1: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterTemplateFile, filters1); break;
							case 2: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterTemplateFile2, filters1); break;
							case 3: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterTemplateFile3, filters1); break;
							case 4: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterTemplateFile4, filters1); break;
							default: break;
						}
					}
					if (isTemplateOrPres)
					{
						fileTypes.Add(typeof(ProjectLayout));
						string[] filters2 = path.ReadableLayoutExtensions;
						filters2 = path.GetFilteringExtension(presettable, filters2);
						switch (filters2.Length)
						{
							case 1: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterLayoutFile, filters2); break;
							case 2: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterLayoutFile2, filters2); break;
							case 3: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterLayoutFile3, filters2); break;
							case 4: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterLayoutFile4, filters2); break;
							default: break;
						}
					}
					if (bTable)
					{
						fileTypes.Add(typeof(ProjectTable));
						string[] filters3 = path.ReadableStringTableExtensions;
						filters3 = path.GetFilteringExtension(presettable, filters3);
						switch (filters3.Length)
						{
							case 1: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterTableFile, filters3); break;
							case 2: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterTableFile2, filters3); break;
							case 3: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterTableFile3, filters3); break;
							case 4: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterTableFile4, filters3); break;
							default: break;
						}
					}
					if (bGraphicTable)
					{
						fileTypes.Add(typeof(ProjectTable));
						string[] filters4 = path.ReadableGraphicTableExtensions;
						filters4 = path.GetFilteringExtension(presettable, filters4);
						switch (filters4.Length)
						{
							case 1: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterGraphicTableFile, filters4); break;
							case 2: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterGraphicTableFile2, filters4); break;
							case 3: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterGraphicTableFile3, filters4); break;
							case 4: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterGraphicTableFile4, filters4); break;
							default: break;
						}
					}
					if (bGraphic)
					{
						fileTypes.Add(typeof(ProjectGraphic));  // ドット絵は個別登録
						// Graphics use the single GraphicExtension, which is not passed through
						// GetFilteringExtension.
						filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterGraphicFile, path.GraphicExtension);
					}
					if (bExChar)
					{
						fileTypes.Add(typeof(ProjectExChar));	// 外字は個別登録
						string[] filters5 = path.ReadableExCharExtensions;
						filters5 = path.GetFilteringExtension(presettable, filters5);
						switch (filters5.Length)
						{
							case 1: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterExCharFile, filters5); break;
							case 2: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterExCharFile2, filters5); break;
							case 3: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterExCharFile3, filters5); break;
							case 4: filterAll += "|" + string.Format(CultureInfo.InvariantCulture, Language.Strings.FilterExCharFile4, filters5); break;
							default: break;
						}
					}

					// ダイアログの設定
					dlg.FileName = string.Empty;
					// The filter starts with the all-files entry, and every enabled kind is
					// appended after a '|' separator.
					dlg.Filter = filterAll;
					dlg.Title = Language.Strings.TitleOpenAddFile;
					dlg.InitialDirectory = SavingProjectHelper.GetInitialDirectory();
					dlg.RestoreDirectory = true;

					//ファイルが選択された
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						// ファイルの追加
						ProjectBase item = null;
						try
						{
							Cursor.Current = Cursors.WaitCursor;
							// If AddProjectItemFile throws, item stays null, so the catch shows
							// the message and no project window is updated.
							item = AddProjectItemFile(dlg.FileName, fileTypes);

						}
						catch (ExceededMaximumNumberOfItemException ex)
						{
							MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						catch (NotSupportedFormatException ex)
						{
							MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						catch (IOException ex)
						{
							MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						finally
						{
							Cursor.Current = Cursors.Default;
						}
						if (item != null)
						{
							UpdateProjectWindow(item);	//追加した子画面のToolStripMenuItem追加
						}
					}
				}
				// As in the other handlers, the menus are refreshed whether or not a file was
				// added.
				UpdateFileMenu();
				UpdateDataMenu();
				UpdateToolMenu();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion
		#endregion
	}
}
