/*
 * Menu and toolbar click handlers for the main MDI frame: adding firmware, project and layout
 * settings, converting a layout to a template, test preview, dump, the three data-output commands,
 * quitting, and the edit commands. Almost every handler first clears the status label and calls
 * ValidateActiveForm, and returns at once when validation fails; the two position text box
 * handlers skip that step. All handlers except Quit_Click catch any exception and show its message
 * in a Stop message box, so no error leaves the handler. The firmware and output commands require
 * a saved project, offering to save through SavingProjectHelper.SaveAll and aborting on a nonzero
 * error code. The edit commands forward to whichever of ProjectWindow or LayoutDesignWindow is
 * held in mActiveForm.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using LorveVelEmu;
using DalleTro;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace SylaRio
{
	public partial class MdiMainFrame : Form, IProgress
	{
		#region Comman Methods

		/// <summary>
		/// Adds a firmware file to the active project in order: validate the form, check that the
		/// input device accepts firmware, make sure the project is saved, confirm replacing any
		/// existing firmware, pick a file, add it, then refresh the project window.
		/// </summary>
		private void AddFirmware_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				// Any missing link in the project, device info and input device info chain ends
				// the handler silently, before IsAvailableFirmware is read.
				if (this.mProject == null || this.mProject.DeviceInfo == null || this.mProject.DeviceInfo.InputDeviceInfo == null)
					return;

				// A device that does not accept firmware also ends the handler without a message.
				if (!this.mProject.DeviceInfo.InputDeviceInfo.IsAvailableFirmware)
					return;

				//-- プロジェクトの保存確認
				if (!this.ActiveProject.IsSaved)
				{
					// The project must be saved before firmware is added; answering No cancels the
					// whole command.
					DialogResult yesNoResult = MessageBox.Show(
						Language.MessageString.SaveProjectToAddFirmware,
						Properties.Settings.Default.ApplicationTitle,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question);

					if (yesNoResult == DialogResult.No)
						return;

					try
					{
						Cursor.Current = Cursors.WaitCursor;

						// SaveAll reports failure as a nonzero error code rather than an
						// exception; any nonzero value aborts the add.
						int errorCode = SylaRio.SavingProjectHelper.SaveAll(this.ActiveProject, DalleTro.Projects.Project.SaveProjectType.None, this);

						if (errorCode != 0)
							return;
					}
					finally
					{
						// Restored in finally so the wait cursor clears even when SaveAll throws.
						Cursor.Current = Cursors.Default;
					}
				}

				// A project holds one firmware entry; if one is already set, the user must agree
				// to replace it.
				if (this.ActiveProject.Firmware != null)
				{
					DialogResult overwriteResult = MessageBox.Show(
						Language.MessageString.FirmwareAlreadyExists,
						Properties.Settings.Default.ApplicationTitle,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question);

					if (overwriteResult == DialogResult.No)
						return;
				}

				//ファイル名選択
				using (OpenFileDialog dlg = new OpenFileDialog())
				{
					PathUtils pathUtils = PathUtils.Default;

					string filterValue = Language.Strings.FilterFirmwareFile;

					dlg.FileName = string.Empty;
					dlg.Filter = filterValue;
					dlg.Title = Language.Strings.TitleOpenAddFirmwareFile;
					// RestoreDirectory makes the dialog put the process's current directory back
					// after it closes, so browsing here does not change where relative paths
					// resolve.
					dlg.InitialDirectory = SylaRio.SavingProjectHelper.GetInitialDirectory();
					dlg.RestoreDirectory = true;

					if (dlg.ShowDialog() == DialogResult.OK)
					{
						// Stays null whenever AddFirmwareFile throws, which makes the project
						// window refresh below skip itself.
						ProjectBase newProjectNode = null;

						try
						{
							Cursor.Current = Cursors.WaitCursor;

							//-- ファイルを追加
							newProjectNode = this.AddFirmwareFile(dlg.FileName);
						}
						catch (ExceededMaximumNumberOfItemException ex)
						{
							// Limit-exceeded and unsupported-format errors are shown as warnings;
							// I/O and any other errors below get the Stop icon.
							MessageBox.Show(
								ex.Message,
								Properties.Settings.Default.ApplicationTitle,
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
						}
						catch (NotSupportedFormatException ex)
						{
							MessageBox.Show(
								ex.Message,
								Properties.Settings.Default.ApplicationTitle,
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
						}
						catch (IOException ex)
						{
							MessageBox.Show(
								ex.Message,
								Properties.Settings.Default.ApplicationTitle,
								MessageBoxButtons.OK,
								MessageBoxIcon.Stop);
						}
						catch (Exception ex)
						{
							MessageBox.Show(
								ex.Message,
								Properties.Settings.Default.ApplicationTitle,
								MessageBoxButtons.OK,
								MessageBoxIcon.Stop);
						}
						finally
						{
							// The cursor is reset before the project window refresh, whether or
							// not the add succeeded.
							Cursor.Current = Cursors.Default;
						}

						//-- プロジェクトウィンドウを更新
						if (newProjectNode != null)
						{
							// Only a node that was actually returned is passed on for display.
							this.UpdateProjectWindow(newProjectNode);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Opens the project settings dialog, then rebuilds the File, layout object, Data and Tool
		/// menus so their state reflects what the dialog changed.
		/// </summary>
		private void ProjectSettings_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				//-- プロジェクト設定ダイアログを表示
				this.ShowProjectSettings(BasicSettingsDialog.TabPageTypes.NotSet);

				// These updates run after the dialog closes because ShowProjectSettings is a modal
				// call that returns only then.
				this.UpdateFileMenu();
				this.UpdateLayoutObjectMenu();
				this.UpdateDataMenu();
				this.UpdateToolMenu();
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Opens the dialog for the default layout settings once the active form validates.
		/// </summary>
		private void LayoutDefaultSettings_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				this.ShowLayoutDefaultSettings();
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Opens the layout settings dialog for the active layout; with no active layout the
		/// command does nothing.
		/// </summary>
		private void LayoutSettings_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				ProjectLayout projectLayout = this.ActiveLayout;

				if (projectLayout == null)
					return;

				//-- レイアウト設定ダイアログを表示
				this.ShowLayoutSettings(projectLayout);
				// The Edit menu is refreshed after the dialog, because its state depends on the
				// layout just edited.
				this.UpdateEditMenu();
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Creates a template from the active layout after checks: the project must be standard,
		/// the layout must exist and must not already be a template, and the user must answer Yes.
		/// </summary>
		private void ConvertToTemplate_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				Project project = this.ActiveProject;

				ProjectItemFinder projectItemFinder = new ProjectItemFinder(project);

				// Non-standard projects are ignored silently, with no message to the user.
				if (!projectItemFinder.IsStandardProject)
					return;

				ProjectLayout projectLayout = this.ActiveLayout;

				if (projectLayout == null)
					return;

				if (projectLayout is ProjectTemplate)
					return;

				// The layout name is inserted with the invariant culture into the localized
				// confirmation text.
				string message = string.Format(
									CultureInfo.InvariantCulture,
									Language.MessageString.ConvertToTemplate,
									projectLayout.Name);

				DialogResult overwriteResult = MessageBox.Show(
					message,
					Language.Strings.TitleConvertToTemplate,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question);

				// Any answer other than Yes cancels the conversion before anything is loaded or
				// changed.
				if (overwriteResult != DialogResult.Yes)
					return;

				// The reference held on entry decides what the finally block does with
				// LayoutReference afterwards.
				Layout oldLayoutObject = projectLayout.LayoutReference;

				if (oldLayoutObject == null)
				{
					//-- 作成するテンプレートのバージョンを確認
					Layout layoutObject = projectLayout.GetLayout();

					// A positive result leads to a warning naming the creator product version;
					// conversion continues either way.
					int fvResult = layoutObject.CompareFileVersion(true);

					if (fvResult > 0)
					{
						string fileNewMessage = string.Format(
							CultureInfo.InvariantCulture,
							Language.MessageString.FileNewVersionWarningToAdd,
							layoutObject.CreatorProductVersion);

						MessageBox.Show(
							fileNewMessage,
							Properties.Settings.Default.ApplicationTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
					}

					//-- 作成するテンプレートの修正状態を確認
					bool errorCorrected = layoutObject.GetErrorCorrected(true);

					// An error-corrected layout also only warns; neither check can stop the
					// template from being created.
					if (errorCorrected)
					{
						MessageBox.Show(
							Language.MessageString.FileErrorCorrectedWarningToAdd,
							Properties.Settings.Default.ApplicationTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
					}
				}

				try
				{
					// The template is created from the layout by the project itself.
					ProjectTemplate projectTemplate = project.CreateTemplateFromIssue(projectLayout);

					// When the new template's layout object reports itself as saved, its reference
					// is dropped, so the template keeps no loaded layout object.
					if (projectTemplate.LayoutReference != null && projectTemplate.LayoutReference.IsSaved)
					{
						projectTemplate.LayoutReference = null;
					}

					this.UpdateProjectWindow(projectTemplate);
				}
				finally
				{
					// Only a layout that had no loaded object on entry gets its reference reset to
					// null, putting back the state it was in before GetLayout.
					if (oldLayoutObject == null)
						projectLayout.LayoutReference = null;
				}

				// The File and Data menus are refreshed only when conversion finished without
				// throwing.
				this.UpdateFileMenu();
				this.UpdateDataMenu();
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Opens a test input dialog for the active layout, choosing the dialog by sheet type;
		/// templates and preset layouts are skipped.
		/// </summary>
		private void PreviewTest_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				ProjectLayout projectLayout = this.ActiveLayout;

				// Built before the template check, over a one-item list with selected index 0;
				// only the per-label branch reads it.
				PreviewLayout previewLayout = new PreviewLayout(0, new List<ProjectLayout>() { projectLayout });

				//-- テンプレートまたは定型ラベルは印刷しない
				if (projectLayout is ProjectTemplate || projectLayout is ProjectPresetLayout)
				{
					// Setting the layout to null is what skips the whole dialog block below for
					// templates and preset layouts.
					projectLayout = null;
				}

				if (projectLayout != null)
				{
					// Reading LayoutObjectForPreview may change LayoutReference, so the value on
					// entry is kept and put back in finally.
					Layout oldLayoutObject = projectLayout.LayoutReference;

					try
					{
						Layout layoutForPreview = projectLayout.LayoutObjectForPreview;

						Properties.Settings settings = Properties.Settings.Default;

						//-- セット単位で入力する
						if (layoutForPreview.Settings.SheetType == SheetTypes.EtkD)
						{
							// The EtkD sheet type uses the multi-layout dialog, which takes values
							// for the whole set and receives the active layout through AddLayout.
							using (MultiLayoutInputValueDialog dlg = new MultiLayoutInputValueDialog(this.ActiveProject))
							{
								dlg.AddLayout(projectLayout);

								dlg.ShowInTaskbar = false;
								dlg.StartPosition = FormStartPosition.CenterParent;

								// The last printer name and graphic folder are seeded from
								// settings and copied back once the dialog closes, whatever the
								// dialog result.
								dlg.LastOutputPrinterName = settings.LastOutputPrinterName;
								dlg.GraphicInitialDirectory = settings.GraphicInitialDirectory;

								dlg.ShowDialog();

								settings.LastOutputPrinterName = dlg.LastOutputPrinterName;
								settings.GraphicInitialDirectory = dlg.GraphicInitialDirectory;
							}
						}
						//-- ラベル単位で入力する
						else
						{
							// Every other sheet type uses the per-label dialog, fed from the
							// one-item preview list with index 0 selected.
							using (InputValueDialog dlg = new InputValueDialog(previewLayout.SelectableLayouts, previewLayout.SelectedLayoutIndex))
							{
								dlg.ShowInTaskbar = false;
								dlg.StartPosition = FormStartPosition.CenterParent;

								dlg.LastOutputPrinterName = settings.LastOutputPrinterName;
								dlg.GraphicInitialDirectory = settings.GraphicInitialDirectory;

								dlg.ShowDialog();

								settings.LastOutputPrinterName = dlg.LastOutputPrinterName;
								settings.GraphicInitialDirectory = dlg.GraphicInitialDirectory;
							}
						}
					}
					finally
					{
						// Restores the layout reference even when a dialog throws.
						projectLayout.LayoutReference = oldLayoutObject;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Opens the dump dialog with two lists of layouts: every candidate layout and the
		/// currently selected ones.
		/// </summary>
		private void Dump_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				if (this.mProject == null)
					return;

				ProjectViewTypes projectViewType;
				IList<object> selectedObjects;

				// A missing or hidden project window counts as no view with no selection.
				if (this.mProjectWindow == null)
				{
					projectViewType = ProjectViewTypes.None;
					selectedObjects = new List<object>();
				}
				else if (this.mProjectWindow.Visible)
				{
					projectViewType = this.mProjectWindow.ViewType;
					selectedObjects = this.mProjectWindow.SelectedObjects;
				}
				else
				{
					projectViewType = ProjectViewTypes.None;
					selectedObjects = new List<object>();
				}

				List<ProjectLayout> allLayouts = new List<ProjectLayout>();
				// In layout view the candidates are the layouts the window displays, in display
				// order, minus templates and preset layouts; in any other view they are all
				// project layouts, sorted, with no such filtering.
				if (projectViewType == ProjectViewTypes.Layout)
				{
					foreach (object item in this.mProjectWindow.DisplayedObjects)
					{
						if (item is ProjectLayout)
						{
							if (item is ProjectTemplate || item is ProjectPresetLayout)
								continue;

							ProjectLayout itemProjectLayout = (ProjectLayout)item;
							allLayouts.Add(itemProjectLayout);
						}
					}
				}
				else
				{
					allLayouts.AddRange(this.mProject.Layouts);
					// Sort relies on ProjectLayout's own comparison, since no comparer is
					// supplied.
					allLayouts.Sort();
				}

				List<ProjectLayout> selectedLayouts = new List<ProjectLayout>();
				// Selected groups add all their layouts, sorted, without the template filter;
				// layouts selected directly are added only when they are not templates or preset
				// layouts. Example: a hidden window gives every project layout, sorted, as
				// candidates and an empty selection.
				foreach (object item in selectedObjects)
				{
					if (item is ProjectGroup)
					{
						ProjectGroup itemProjectGroup = (ProjectGroup)item;
						List<ProjectLayout> projectLayouts = new List<ProjectLayout>(itemProjectGroup.Layouts);
						projectLayouts.Sort();
						selectedLayouts.AddRange(projectLayouts);
					}
					else if (item is ProjectLayout)
					{
						if (item is ProjectTemplate || item is ProjectPresetLayout)
							continue;

						ProjectLayout itemProjectLayout = (ProjectLayout)item;
						selectedLayouts.Add(itemProjectLayout);
					}
				}

				using (DumpDialog dlg = new DumpDialog(this.mProject, allLayouts, selectedLayouts))
				{
					dlg.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Runs the data output command for the active project after making sure it is saved, then
		/// reports completion.
		/// </summary>
		private void OutputCommand_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				//-- プロジェクトの保存確認
				if (!this.ActiveProject.IsSaved)
				{
					DialogResult yesNoResult = MessageBox.Show(
						Language.MessageString.SaveProjectToRunDataOutput,
						Properties.Settings.Default.ApplicationTitle,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question);

					// Anything but Yes cancels, as does a nonzero SaveAll error code.
					if (yesNoResult != DialogResult.Yes)
						return;

					try
					{
						Cursor.Current = Cursors.WaitCursor;

						int errorCode = SylaRio.SavingProjectHelper.SaveAll(this.ActiveProject, DalleTro.Projects.Project.SaveProjectType.None, this);

						if (errorCode != 0)
							return;
					}
					finally
					{
						Cursor.Current = Cursors.Default;
					}
				}

				try
				{
					Cursor.Current = Cursors.WaitCursor;

					Project project = this.ActiveProject;

					// A null result means no completion message is shown.
					CommandOutput.CommandOutputResult result = CommandOutput.Run(project, this);

					// Display a message when outputting an archive.
					if (result != null)
					{
						long? archiveFileSize = result.ArchiveFileSize;
						string message;

						// Only archive output with a known file size gets the detailed message
						// with project name, output time and size; any other result gets the
						// generic one.
						if (result.OutputType == CommandOutputTypes.Archive && archiveFileSize != null)
						{
							string projectName = OutputFileGenerator.GetProjectName(project.ProjectArchive);

							// A culture rebuilt from the UI culture's name formats the date and
							// size in the message.
							CultureInfo ci = new CultureInfo(CultureInfo.CurrentUICulture.TextInfo.CultureName);

							message = string.Format(
								ci,
								Language.MessageString.DataOutputFinishedForArchive,
								projectName, result.OutputDateTime, archiveFileSize);
						}
						else
						{
							message = Language.MessageString.DataOutputFinished;
						}

						MessageBox.Show(
							message,
							Properties.Settings.Default.ApplicationTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Information);
					}
				}
				finally
				{
					// The wait cursor is cleared even if the output or the message formatting
					// throws.
					Cursor.Current = Cursors.Default;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Same save-then-run sequence as the data output, sending the output to an SD card.
		/// </summary>
		private void OutputCommandToSdCard_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				//-- プロジェクトの保存確認
				if (!this.ActiveProject.IsSaved)
				{
					DialogResult yesNoResult = MessageBox.Show(
						Language.MessageString.SaveProjectToRunSdCardOutput,
						Properties.Settings.Default.ApplicationTitle,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question);

					if (yesNoResult != DialogResult.Yes)
						return;

					try
					{
						Cursor.Current = Cursors.WaitCursor;

						int errorCode = SylaRio.SavingProjectHelper.SaveAll(this.ActiveProject, DalleTro.Projects.Project.SaveProjectType.None, this);

						if (errorCode != 0)
							return;
					}
					finally
					{
						Cursor.Current = Cursors.Default;
					}
				}

				try
				{
					Cursor.Current = Cursors.WaitCursor;

					// Any non-null result is reported with the fixed SD card finished message.
					CommandOutput.CommandOutputResult result = CommandOutput.RunSdCardOutput(this.ActiveProject, this);

					// Display message when finished.
					if (result != null)
					{
						string message = Language.MessageString.SdCardOutputIsFinished;

						MessageBox.Show(
							message,
							Properties.Settings.Default.ApplicationTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Information);
					}
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Same save-then-run sequence, downloading the output over USB.
		/// </summary>
		private void OutputCommandToUsb_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				//-- プロジェクトの保存確認
				if (!this.ActiveProject.IsSaved)
				{
					DialogResult yesNoResult = MessageBox.Show(
						Language.MessageString.SaveProjectToRunUsbDownload,
						Properties.Settings.Default.ApplicationTitle,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question);

					if (yesNoResult != DialogResult.Yes)
						return;

					try
					{
						Cursor.Current = Cursors.WaitCursor;

						int errorCode = SylaRio.SavingProjectHelper.SaveAll(this.ActiveProject, DalleTro.Projects.Project.SaveProjectType.None, this);

						if (errorCode != 0)
							return;
					}
					finally
					{
						Cursor.Current = Cursors.Default;
					}
				}

				try
				{
					Cursor.Current = Cursors.WaitCursor;

					// Any non-null result is reported with the fixed USB download finished
					// message.
					CommandOutput.CommandOutputResult result = CommandOutput.RunUsbDownload(this.ActiveProject, this);

					// Display message when finished.
					if (result != null)
					{
						string message = Language.MessageString.UsbDownloadIsFinished;

						MessageBox.Show(
							message,
							Properties.Settings.Default.ApplicationTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Information);
					}
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		#endregion

		#region File Menu
		/// <summary>
		/// Closes the main frame only when the active form validates; unlike the other handlers, it
		/// has no exception handling of its own.
		/// </summary>
		void Quit_Click(object sender, System.EventArgs e)
		{
			this.toolStripStatusLabel.Text = string.Empty;

			bool isSucceeded = this.ValidateActiveForm();

			if (!isSucceeded)
				return;

			this.Close();
		}
		#endregion

		#region Edit Menu

		/// <summary>
		/// Undo works only when a layout design window is the active form; for any other form it
		/// does nothing.
		/// </summary>
		private void Undo_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				//-- プロジェクト／レイアウト設定ダイアログが開いている
				if (this.mActiveForm is LayoutDesignWindow)
				{
					((LayoutDesignWindow)this.mActiveForm).Undo();

					// After the undo, if a layout item is the property target and the project
					// window has a selection, the first selected object is passed to
					// PropertyValueChanged to refresh its display.
					if (((LayoutDesignWindow)this.mActiveForm).SelectedObjectForProperty is LayoutItem)
					{
						if (this.mProjectWindow.SelectedObjects.Count > 0)
						{
							this.PropertyValueChanged(this.mProjectWindow.SelectedObjects[0]);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Mirror of Undo_Click, calling Redo on the layout design window and then doing the same
		/// property refresh.
		/// </summary>
		private void Redo_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				//-- プロジェクト／レイアウト設定ダイアログが開いている
				if (this.mActiveForm is LayoutDesignWindow)
				{
					((LayoutDesignWindow)this.mActiveForm).Redo();

					if (((LayoutDesignWindow)this.mActiveForm).SelectedObjectForProperty is LayoutItem)
					{
						if (this.mProjectWindow.SelectedObjects.Count > 0)
						{
							this.PropertyValueChanged(this.mProjectWindow.SelectedObjects[0]);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Sends Cut to the project window or the layout design window, whichever mActiveForm
		/// holds; any other form ignores the command.
		/// </summary>
		private void Cut_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = ValidateActiveForm();

				if (!isSucceeded)
					return;

				//-- プロジェクト／レイアウト設定ダイアログが開いている
				if (mActiveForm is ProjectWindow)
				{
					((ProjectWindow)mActiveForm).Cut();
				}
				else if (mActiveForm is LayoutDesignWindow)
				{
					((LayoutDesignWindow)mActiveForm).Cut();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Sends Copy to the project window or the layout design window, whichever mActiveForm
		/// holds.
		/// </summary>
		private void Copy_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				//-- プロジェクト／レイアウト設定ダイアログが開いている
				if (this.mActiveForm is ProjectWindow)
				{
					((ProjectWindow)this.mActiveForm).Copy();
				}
				else if (this.mActiveForm is LayoutDesignWindow)
				{
					((LayoutDesignWindow)this.mActiveForm).Copy();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Sends Paste to the project window or the layout design window, whichever mActiveForm
		/// holds.
		/// </summary>
		private void Paste_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				//-- プロジェクト／レイアウト設定ダイアログが開いている
				if (this.mActiveForm is ProjectWindow)
				{
					((ProjectWindow)this.mActiveForm).Paste();
				}
				else if (this.mActiveForm is LayoutDesignWindow)
				{
					((LayoutDesignWindow)this.mActiveForm).Paste();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Sends Delete to the project window or the layout design window, whichever mActiveForm
		/// holds.
		/// </summary>
		private void Delete_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				//-- プロジェクト／レイアウト設定ダイアログが開いている
				if (this.mActiveForm is ProjectWindow)
				{
					((ProjectWindow)this.mActiveForm).Delete();
				}
				else if (this.mActiveForm is LayoutDesignWindow)
				{
					((LayoutDesignWindow)this.mActiveForm).Delete();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Rotates the selected items of the active layout window.
		/// </summary>
		private void Rotate_Click(object sender, EventArgs e)
		{
			try
			{
				this.toolStripStatusLabel.Text = string.Empty;

				bool isSucceeded = this.ValidateActiveForm();

				if (!isSucceeded)
					return;

				//-- プロジェクト／レイアウト設定ダイアログが開いている
				LayoutDesignWindow layoutWindow = this.ActiveMdiChild as LayoutDesignWindow;

				if (layoutWindow != null)
				{
					layoutWindow.RotateSelectedItems();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}
		#endregion

		#region Edit Tool

		#region TextBoxPosition
		/// <summary>
		/// Refreshes the Edit menu when the position text box gains focus; this handler skips
		/// ValidateActiveForm.
		/// </summary>
		void toolStripTextBoxPosition_Enter(object sender, System.EventArgs e)
		{
			try
			{
				this.UpdateEditMenu();
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		void toolStripTextBoxPosition_Leave(object sender, System.EventArgs e)
		{
			try
			{
				// When focus leaves, the position tool is updated first, then the Edit menu, so
				// the menu sees the updated position state.
				this.UpdatePositionTool();
				this.UpdateEditMenu();
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}
		#endregion
		#endregion
	}
}
