/*
 * Handles the button actions of the preset-table data entry dialog: cutting, copying, pasting and
 * deleting records, checking the data, previewing layouts, opening the output check and running
 * the data output. It also holds the helpers that decide whether a grid cell is editable and that
 * keep the record-count label in step. Every click handler wraps its work in a try/catch that
 * shows the exception message in an error box titled with the application title. Most paths branch
 * on InputMode: in List mode each grid row is a record and the grid's DataSource is the DataView;
 * in Page mode grid row indices line up with field definitions and the records come from
 * bindingSource. The data check rebuilds mImportErrorDictionary and redraws the grid with
 * SetDataToGrid; a successful data output clears that dictionary.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

using SylaRio.Language;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Projects;

using LorveVelEmu;
using LorveVelEmu.GridTextEx;

namespace SylaRio
{
	/// <summary>
	/// 売出品情報入力ダイアログクラス
	/// </summary>
	public partial class PresetTableDataEntryDialog : Form, ISearchReplace
	{
		#region イベント
		/// <summary>
		/// 切り取りボタンがクリックされた時に呼び出される。
		/// </summary>
		/// <param name="sender">送信元</param>
		/// <param name="e">イベント引数</param>
		void buttonCut_Click(object sender, EventArgs e)
		{
			try
			{
				CutPreset();
                // This runs only if CutPreset returned without throwing; an exception goes
                // straight to the error box.
                UpdateMenuPaste();
			}
			catch (Exception x)
			{
				// Any failure in cut or copy is shown to the user rather than propagated out of
				// the event handler.
				MessageBox.Show(x.Message,
				                Properties.Settings.Default.ApplicationTitle,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error
				                );
			}
		}

		/// <summary>
		/// コピーボタンがクリックされた時に呼び出される。
		/// </summary>
		/// <param name="sender">送信元</param>
		/// <param name="e">イベント引数</param>
		void buttonCopy_Click(object sender, EventArgs e)
		{
			try
			{
				CopyPreset();
                UpdateMenuPaste();
            }
			catch (Exception x)
			{
				MessageBox.Show(x.Message,
				                Properties.Settings.Default.ApplicationTitle,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error
				               );
			}
		}

		/// <summary>
		/// 貼り付けボタンがクリックされた時に呼び出される。
		/// </summary>
		/// <param name="sender">送信元</param>
		/// <param name="e">イベント引数</param>
		void buttonPaste_Click(object sender, EventArgs e)
		{
			try
			{
				PastePreset();
			}
			catch (Exception x)
			{
				MessageBox.Show(x.Message,
				                Properties.Settings.Default.ApplicationTitle,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error
				               );
			}
		}

		/// <summary>
		/// 削除ボタンがクリックされた時に呼び出される。
		/// </summary>
		/// <param name="sender">送信元</param>
		/// <param name="e">イベント引数</param>
		void buttonDelete_Click(object sender, EventArgs e)
		{
			try
			{
				RemovePreset();
			}
			catch (Exception x)
			{
				MessageBox.Show(x.Message,
				                Properties.Settings.Default.ApplicationTitle,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error
				               );
			}
		}

		/// <summary>
		/// データチェックボタンがクリックされた時に呼び出される。
		/// </summary>
		/// <param name="sender">送信元</param>
		/// <param name="e">イベント引数</param>
		void buttonDataCheck_Click(object sender, EventArgs e)
		{
			try
			{
				// The wait cursor is put back in the finally block below, even if the check
				// throws.
				Cursor.Current = Cursors.WaitCursor;

				// The range 0–100 with step 1 set here is the range that CheckData reads back
				// through progress.Minimum and Maximum to spread its steps.
				if (mProgress != null)
				{
					mProgress.Minimum = 0;
					mProgress.Maximum = 100;
					mProgress.Step = 1;
					mProgress.Value = 0;
                    mProgress.Text = Strings.StatusCheckingPresetTableData;
					mProgress.Show();
				}

				IList<PresetTableDataException> exceptions;

				// The old entry count is kept before the dictionary is replaced with an empty one,
				// so stale error marks never survive a re-check, yet the grid still knows whether
				// old marks must be cleared.
				int errorCount = this.mImportErrorDictionary.Count;
				int errorCount2 = 0;
				this.mImportErrorDictionary = new Dictionary<int, List<int>>();
				try
				{
					// List mode checks the grid's own DataView, and Page mode checks the
					// bindingSource's view with pageMode true; any other mode gives an empty list
					// and ends in the no-error message.
					switch (this.InputMode)
					{
						case PresetTableDataInputModes.List:
							{
								DataView dataView = this.dataGridViewPresetTableData.DataSource as DataView;
								exceptions = CheckData(dataView, false, this.mProgress);
								break;
							}
						case PresetTableDataInputModes.Page:
							{
								DataView dataView = this.bindingSource.DataSource as DataView;
								exceptions = CheckData(dataView, true, this.mProgress);
								break;
							}
						default:
							exceptions = new List<PresetTableDataException>();
							break;
					}
				}
				finally
				{
					Cursor.Current = Cursors.Default;

					if (this.mProgress != null)
					{
                        this.mProgress.Text = Strings.StatusCheckingPresetTableDataComplete;
						this.mProgress.Hide();
					}
				}

				// setImportErrorDictionary fills the fresh dictionary from the errors before the
				// dialog opens, so the marks exist when the grid is redrawn below.
				if (exceptions.Count > 0)
				{
					setImportErrorDictionary(exceptions);
					ShowErrorDialog(
						exceptions,
						true,
						true
						);
				} 
				else
				{
					MessageBox.Show(
						MessageString.PresetTableDataCheckNoError,
						Properties.Settings.Default.ApplicationTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Information
						);
				}

				errorCount2 = this.mImportErrorDictionary.Count;
				// The grid is redrawn when errors were found or when entries existed before. For
				// example, 3 old entries and no new errors still redraws to clear the old marks,
				// while 0 old entries and no errors skips the redraw.
				if (exceptions.Count > 0 || errorCount != 0 || errorCount != errorCount2)
				{
					SetDataToGrid();
				}
			}
			catch (Exception x)
			{
				MessageBox.Show(
					x.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error
					);
			}
		}
		#endregion

		#region メソッド
		/// <summary>
		/// テーブル内容をチェックする。
		/// </summary>
		/// <param name="dataView">テーブル内容</param>
		/// <param name="pageMode">ページモードか？</param>
		/// <param name="progress">進捗</param>
		/// <returns>エラー一覧</returns>
		private IList<PresetTableDataException> CheckData(DataView dataView, bool pageMode, IProgress progress)
		{
			// 列定義を一時的に変換する
			DataTable dataTable = CreateCheckDataTable(dataView);
			// The conversion runs on the check table before any row is read, so every check below
			// sees the converted values.
			ConvertPresetStoreNameToNumber(dataTable);

			// コードをチェック
			DataRowCollection rows = dataTable.Rows;
			int rowCount = rows.Count;
			var finder = mPresetTable.ProjectFinder;
			// Definition checks for finder.PresetLayouts run only when a finder exists and
			// IsEditableOnConsole is true. Otherwise the list is empty and adds neither progress
			// steps nor definition warnings.
			var isSelectedLayout = finder != null && finder.IsEditableOnConsole;
			var presetLayoutList = (finder != null && isSelectedLayout)
				? finder.PresetLayouts
				: new List<ProjectPresetLayout>();
			int minimum;
			int maximum;
			// Without a progress object both bounds are 0, so step is 0 and the progress
			// arithmetic below has no effect.
			if (progress == null)
			{
				minimum = 0;
				maximum = 0;
			}
			else
			{
				minimum = progress.Minimum;
				maximum = progress.Maximum;
			}
			// The progress range is split evenly over rows plus layouts. For example, range 0–100
			// with 40 rows and 10 layouts gives count 50 and step 2.0. A count of 0 gives step 0
			// instead of a division by zero.
			int count = rowCount + presetLayoutList.Count;
			double step = (count <= 0)
				? 0.0
				: ((maximum - minimum)/(double) (count));
			if (progress != null)
			{
				progress.Value = minimum;
			}

			List<PresetTableDataException> exceptions = new List<PresetTableDataException>();
			List<ProjectPresetLayout> checkedPresetLayoutList = new List<ProjectPresetLayout>();

			// The dictionary is built once from the whole table and passed to every
			// CheckRecordData call, rather than being rebuilt for each row.
			var dataDictionary = mPresetTable.GetSearchBarcodeDictionary(dataTable);

			for (int i = 0; i < rowCount; i++)
			{
				DataRow dataRow = rows[i];
				if (mPresetTable != null &&
				    dataRow != null)
				{
					bool currentRowVisible;

					// In page mode with a single record, that record is checked only if
					// IsDataExist finds data for mSelectedLayout; in every other case all rows are
					// checked.
					if (pageMode &&
					    rowCount == 1)
					{
						currentRowVisible = IsDataExist(dataRow, mSelectedLayout);
					}
					else
					{
						currentRowVisible = true;
					}

					if (currentRowVisible)
					{
						StringTableRecord masterReferenceRecord = mPresetTable.GetContainMasterRecord(dataRow);
						// When SelectMultipleLayoutValue is set, a row can map to several preset
						// layouts and all of them are checked; otherwise a single layout comes
						// from GetProjectPresetLayout.
						if (mProject != null && mProject.SelectMultipleLayoutValue)
						{
							List<ProjectPresetLayout> presetLayousList = mPresetTable.GetProjectPresetLayoutList(dataRow);
							if (presetLayousList != null)
							{
								foreach (ProjectPresetLayout presetLayout in presetLayousList)
								{
									// checkedPresetLayoutList makes each layout's CheckError run
									// once, so a layout shared by many rows reports its errors
									// only once. Each key/message pair becomes one exception.
									if (!checkedPresetLayoutList.Contains(presetLayout))
									{
										IDictionary<string, string> errors = presetLayout.CheckError();
										foreach (string errorKey in errors.Keys)
										{
											string errorMessage = string.Format(ErrorMessage.PresetLayoutError,
											                                    presetLayout.ToString(),
											                                    errorKey,
											                                    errors[errorKey]
												);
											PresetTableDataException exception =
												new PresetTableDataException(errorMessage);
											exceptions.Add(exception);
										}
										checkedPresetLayoutList.Add(presetLayout);
									}
								}
							}
							// The record check runs even when the layout list is null.
							IList<PresetTableDataException> checkExceptions = mPresetTable.CheckRecordData(
								dataRow,
								i,
								presetLayousList,
								masterReferenceRecord,
								dataDictionary);
							exceptions.AddRange(checkExceptions);
						}
						else
						{
							// A null layout skips the layout check but is still passed to
							// CheckRecordData.
							ProjectPresetLayout presetLayout = mPresetTable.GetProjectPresetLayout(dataRow);
							if (presetLayout != null &&
							    !checkedPresetLayoutList.Contains(presetLayout))
							{
								IDictionary<string, string> errors = presetLayout.CheckError();
								foreach (string errorKey in errors.Keys)
								{
									string errorMessage = string.Format(ErrorMessage.PresetLayoutError,
									                                    presetLayout.ToString(),
									                                    errorKey,
									                                    errors[errorKey]
										);
									PresetTableDataException exception =
										new PresetTableDataException(errorMessage);
									exceptions.Add(exception);
								}
								checkedPresetLayoutList.Add(presetLayout);
							}
							IList<PresetTableDataException> checkExceptions = mPresetTable.CheckRecordData(
								dataRow,
								i,
								presetLayout,
								masterReferenceRecord,
								dataDictionary);
							exceptions.AddRange(checkExceptions);
						}
					}
				}

				if (progress != null)
				{
					// Rounding is away from zero and capped at Maximum. For example, with step 0.5
					// the row at i=2 gives 1.5, which rounds to 2.
					int value = minimum + (int)Math.Round(((i + 1) * step), 0, MidpointRounding.AwayFromZero);
					progress.Value = Math.Min(value, progress.Maximum);
				}
			}

			{
				// This second pass turns each definition problem of the finder's layouts into a
				// warning-severity data exception that keeps the field name, message and original
				// exception, with 0 and empty strings in the leading arguments.
				int rowCount1 = presetLayoutList.Count;
				for (int i = 0; i < rowCount1; i++)
				{
					IList<PresetTableDefinitionException> exceptions1 = mPresetTable.CheckDefinition(presetLayoutList[i]);
					foreach (PresetTableDefinitionException e in exceptions1)
					{
						PresetTableDataException e1 = new PresetTableDataException(
							0,
							MessageSeverity.Warning,
							string.Empty,
							string.Empty,
							e.FieldName,
							e.Message,
							e
							);
						exceptions.Add(e1);
					}

					if (progress != null)
					{
						// Progress carries on from where the row loop stopped, counting rowCount +
						// i + 1 steps.
						int value = minimum + (int)Math.Round((rowCount + i + 1)*step, 0, MidpointRounding.AwayFromZero);
						progress.Value = Math.Min(value, progress.Maximum);
					}
				}
			}

			int recordCountMax = mPresetTable.RecordCountMax;
			// A limit of 0 or less means no limit. With a limit of 100, 101 rows add one error and
			// 100 rows add none.
			if (recordCountMax > 0 && recordCountMax < rowCount)
			{
				string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.PresetTableDataCountExceedsMax, (object) recordCountMax);
				PresetTableDataException exception1 = new PresetTableDataException(message);
				exceptions.Add(exception1);
			}

			if (progress != null)
			{
				// The bar is forced to the maximum in case rounding left it short.
				progress.Value = maximum;
			}

			return exceptions;
		}

		/// <summary>
		/// シミュレーションボタンがクリックされた時に呼び出される。
		/// </summary>
		/// <param name="sender">送信元</param>
		/// <param name="e">イベント引数</param>
		private void buttonSimplePreview_Click(object sender, EventArgs e)
		{
			try
			{
				// With no preview layout, or no selectable layouts, the click ends silently
				// without opening a window.
				PreviewLayout previewLayout = SetupPreviewLayout();
				if (previewLayout== null)
				{
					return;
				}
				if (previewLayout.SelectableLayouts.Length < 1)
				{
					return;
				}
				
				// Each referenced layout is prepared before the window opens; null projects and
				// null references are skipped.
				foreach (ProjectLayout projectLayout in previewLayout.SelectableLayouts)
				{
					if (projectLayout != null)
					{
						var layout = projectLayout.LayoutReference;
						if (layout != null)
						{
							layout.PrepareToPreview();
						}
					}
				}

			    List<PreviewLayout> previewLayoutList = new List<PreviewLayout>();
			    previewLayoutList.Add(previewLayout);
			    LayoutItem.EditMode runMode = LayoutItem.EditMode.Preview;
			    bool isSubtable = mProject.SelectMultipleLayoutValue;

                // The preview is modal, and the using block disposes the window once it closes.
                using (PreviewWindow dialog = new PreviewWindow(previewLayoutList, runMode, isSubtable))
				{
					dialog.ShowInTaskbar = false;
					dialog.MinimizeBox = false;
					dialog.StartPosition = FormStartPosition.CenterParent;
					dialog.ShowDialog();
				}
			}
			catch (Exception x)
			{
				MessageBox.Show(x.Message,
				                Properties.Settings.Default.ApplicationTitle,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error
				);
			}
		}

		/// <summary>
		/// 出力確認ボタンがクリックされた時に呼び出される。
		/// </summary>
		/// <param name="sender">送信元</param>
		/// <param name="e">イベント引数</param>
		private void buttonDump_Click(object sender, EventArgs e)
		{
			try
			{
				// If any link from mProjectPresetTable to its project is null, the click ends
				// silently.
				var finder = mProjectPresetTable == null ? null : mProjectPresetTable.ProjectFinder;
				var project = finder == null ? null : finder.Project;
				if (project == null)
				{
					return;
				}

				List<DataRow> allRows = new List<DataRow>();
				List<DataRow> selectedRows = new List<DataRow>();
				switch (InputMode)
				{
					case PresetTableDataInputModes.List:
						{
							// Only rows bound to a DataRowView are collected, so the grid's
							// new-row placeholder and unbound rows are skipped; selected rows also
							// go into selectedRows.
							foreach (DataGridViewRow row in dataGridViewPresetTableData.Rows)
							{
								DataRowView rowView = row.DataBoundItem as DataRowView;
								DataRow dataRow = rowView == null ? null : rowView.Row;
								if (dataRow != null)
								{
									allRows.Add(dataRow);
									if (row.Selected)
									{
										selectedRows.Add(dataRow);
									}
								}
							}
							break;
						}
					case PresetTableDataInputModes.Page:
						{
							int count = bindingSource.Count;
							for (int i = 0; i < count; i++)
							{
								DataRowView rowView = bindingSource[i] as DataRowView;
								DataRow dataRow = rowView == null ? null : rowView.Row;
								if (dataRow != null)
								{
									// A lone page record is included, and marked selected, only
									// when IsDataExist finds data for it. With several records all
									// are included and only bindingSource.Current is marked
									// selected.
									if (count == 1)
									{
										bool visible = IsDataExist(dataRow, mSelectedLayout);
										if (visible)
										{
											allRows.Add(dataRow);
											selectedRows.Add(dataRow);
										}
									}
									else
									{
										allRows.Add(dataRow);
										if (rowView == bindingSource.Current)
										{
											selectedRows.Add(dataRow);
										}
									}
								}
							}
							break;
						}
				}

				// In any other input mode both lists reach the dialog empty.
				using (DumpDialog dialog = new DumpDialog(
					project,
					allRows,
					selectedRows,
					mSelectedLayout)
					)
				{
					dialog.ShowDialog();
				}
			}
			catch (Exception x)
			{
				MessageBox.Show(
					x.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error
					);
			}
		}

		/// <summary>
		/// データ出力ボタンがクリックされた時に呼び出される。
		/// </summary>
		/// <param name="sender">送信元</param>
		/// <param name="e">イベント引数</param>
		private void buttonOutputData_Click(object sender, EventArgs e)
		{
			try
			{
				var finder = mProjectPresetTable == null ? null : mProjectPresetTable.ProjectFinder;
				var project = finder == null ? null : finder.Project;
				if (project == null)
				{
					return;
				}

				// 保存
				if (!project.IsSaved)
				{
					DialogResult result = MessageBox.Show(
						MessageString.SaveProjectToRunDataOutput,
						Properties.Settings.Default.ApplicationTitle,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question
						);

					if (result == DialogResult.No)
					{
						if (mProgress != null)
						{
							mProgress.Text = Strings.StatusDataOutputCancel;
						}
						return;
					}
				}
				// After Yes the project is saved here. A nonzero SaveAll code aborts the output: a
				// negative code shows the cancel status and a positive code shows the error
				// status. The owner may not be an IProgress, in which case null is passed.
				if (!project.IsSaved)
				{
					this.PrepareToSave();
					project.setProjectCategoryForPreset();
					IProgress progress = this.Owner as IProgress;
					int code = SavingProjectHelper.SaveAll(
						project,
						Project.SaveProjectType.All,
						progress
						);
					if (code != 0)
					{
						if (mProgress != null)
						{
							if (code < 0)
							{
								mProgress.Text = Strings.StatusDataOutputCancel;
							}
							else
							{
								mProgress.Text = Strings.StatusDataOutputError;
							}
						}
						return;
					}
				}

				DataView dataView;
				switch (this.InputMode)
				{
					case PresetTableDataInputModes.List:
						dataView = this.dataGridViewPresetTableData.DataSource as DataView;
						break;
					case PresetTableDataInputModes.Page:
						dataView = this.bindingSource.DataSource as DataView;
						break;
					default:
						dataView = null;
						break;
				}
				// With no bound view there is nothing to output.
				if (dataView == null)
				{
					return;
				}

				// The table returned here is assigned back to mPresetTable.Data in the finally
				// block below, whether or not the output succeeds.
				DataTable dataTable = this.PrepareToDataOutput(dataView);
				if (dataTable == null)
				{
					return;
				}

				// The category list is snapshotted before setProjectCategoryForPreset runs and
				// handed back through SetCategories in the finally, whatever the output outcome.
				List<ProjectCategory> categories = new List<ProjectCategory>(project.GetCategories());
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					project.setProjectCategoryForPreset();
					CommandOutput.CommandOutputResult result =  CommandOutput.Run(project, this.mProgress);
					// A null result shows no completion message and keeps the error entries; a
					// non-null result clears them.
					if (result != null)
					{
						MessageBox.Show(
							MessageString.DataOutputFinished,
							Properties.Settings.Default.ApplicationTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Information
							);

						this.mImportErrorDictionary.Clear();
					}
				}
				finally
				{
					project.SetCategories(categories);
					this.mPresetTable.Data = dataTable;
				}
			}
			catch (Exception x)
			{
				MessageBox.Show(x.Message,
				                Properties.Settings.Default.ApplicationTitle,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error
				               );
			}
			finally
			{
				// This finally also runs on the early returns above, so the cursor is always
				// reset.
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// 指定したセルが編集可能か取得する。
		/// </summary>
		/// <param name="recordIndex">レコードインデックス</param>
		/// <param name="fieldIndex">フィールドインデックス</param>
		/// <returns>編集可能なら true, さもなくば false</returns>
		private bool IsCellEnabled(int recordIndex, int fieldIndex)
		{
			// Visibility is checked first: in List mode the cell is [column fieldIndex, row
			// recordIndex], and in Page mode grid rows are fields, so Rows[fieldIndex] is checked.
			// A hidden cell is never editable.
			bool enabled = false;

			//データが見えない場合は編集不可
			switch (InputMode)
			{
				case PresetTableDataInputModes.List:
					if (!dataGridViewPresetTableData[fieldIndex, recordIndex].Visible)
					{
						return false;
					}
					break;
				case PresetTableDataInputModes.Page:
					if (!dataGridViewPresetTableData.Rows[fieldIndex].Visible)
					{
						return false;
					}
					break;
			}

			// With no table or no definition for the field, the cell is treated as editable.
			if (mPresetTable == null)
			{
				return true;
			}

			PresetTableDefinition definition = mPresetTable.AllDefinitions[fieldIndex];
			if (definition == null)
			{
				return true;
			}

			// An index past the end gives a null row view, which each helper below treats as
			// editable.
			DataRowView rowView;
			switch (this.InputMode)
			{
				case PresetTableDataInputModes.List:
					DataGridViewRowCollection rows = this.dataGridViewPresetTableData.Rows;
					rowView = (recordIndex < rows.Count) ? rows[recordIndex].DataBoundItem as DataRowView : null;
					break;
				case PresetTableDataInputModes.Page:
					rowView = (recordIndex < this.bindingSource.Count) ? this.bindingSource[recordIndex] as DataRowView : null;
					break;
				default:
					rowView = null;
					break;
			}

			// DataSet fields also depend on whether the row's layout references them; every other
			// field type depends only on the delivery checks.
			if (definition.DefinitionType == PresetTableDefinitionTypes.DataSet)
			{
				if (mProject != null && mProject.SelectMultipleLayoutValue)
				{
					enabled = cellEnableMulipleLayout(definition, rowView);
				}
				else
				{
					enabled = cellEnableLayout(definition, rowView);
				}
			} 
			else 
			{
				enabled = cellEnableSystem(definition, rowView);
			}

			return enabled;
		}

		/// <summary>
		/// 指定したセルが編集可能か取得する。
		/// </summary>
		/// <param name="definition">フィールド定義</param>
		/// <param name="dataRowView">指定セルを含んだ行</param>
		/// <returns>編集可能なら true, さもなくば false</returns>
		private bool cellEnableLayout(PresetTableDefinition definition, DataRowView dataRowView)
		{
			// The delivery checks come first, and failing either one locks the cell regardless of
			// layout. A row without a layout is editable. With a layout, the cell is editable if
			// the layout references the field, or if the barcode mode is NoNeed and the field has
			// the MasterCode attribute.
			bool enabled = true;
			ProjectPresetLayout presetLayout = (
				mPresetTable != null && dataRowView != null)
					? mPresetTable.GetProjectPresetLayout(dataRowView.Row)
					: null;

			if (mPresetTable != null && dataRowView != null)
			{
				// 納品可能／不可
				enabled = mPresetTable.GetIsDeliveryAvailability(dataRowView.Row);
				// 納品終了日
				enabled = enabled && mPresetTable.GetIsDeliveryEndDate(dataRowView.Row);
			}

			// 納品不可または納品終了日を過ぎている
			if (!enabled)
			{
				return enabled;
			}
			
			Layout layout = (presetLayout == null) ? null : presetLayout.GetLayout();
			if (layout == null)
			{
				enabled = true;
			}
			else
			{
				// 売出品情報フィールドの参照フィールドにフィールドを含む場合
				IList<LayoutItemField> fields = PresetTable.GetPresetTableReferenceField(layout, definition);
				enabled = fields.Count > 0 ||
				          (mProject.SearchBarcodeModeValue == SearchBarcodeModes.NoNeed &&
				           definition.GrantAttribute == GrantAttributeTypes.MasterCode);
			}

			return enabled;
		}

		/// <summary>
		/// 指定したセルが編集可能か取得する。
		/// </summary>
		/// <param name="definition">フィールド定義</param>
		/// <param name="dataRowView">指定セルを含んだ行</param>
		/// <returns>編集可能なら true, さもなくば false</returns>
		private bool cellEnableSystem(PresetTableDefinition definition, DataRowView dataRowView)
		{
			// 納品可能／不可
			if (mPresetTable == null || dataRowView == null)
			{
				return true;
			}
			// Both delivery checks must pass for the cell to be editable.
			bool enabled = mPresetTable.GetIsDeliveryAvailability(dataRowView.Row);
			// 納品終了日
			enabled = enabled && mPresetTable.GetIsDeliveryEndDate(dataRowView.Row);

			return enabled;
		}

		/// <summary>
		/// 指定したセルが編集可能か取得する。
		/// </summary>
		/// <param name="definition">フィールド定義</param>
		/// <param name="dataRowView">指定セルを含んだ行</param>
		/// <returns>編集可能なら true, さもなくば false</returns>
		private bool cellEnableMulipleLayout(PresetTableDefinition definition, DataRowView dataRowView)
		{
			// With no layouts the cell is editable. Otherwise it is editable if any layout
			// references the field; for example, with two layouts where only one references it,
			// the result is true. The NoNeed/MasterCode rule can also enable it. The delivery
			// checks run last and can still lock it.
			bool enabled = false;
			if (mPresetTable == null || dataRowView == null)
			{
				return true;
			}
			List<Layout> layouts = getMultipleLayoutForSelectRecode(dataRowView);
			// 選択したレコードに対するレイアウトがない
			if ((layouts == null) || (layouts.Count == 0))
			{
				enabled = true;
			}
			else
			{
				// 売出品情報フィールドの参照フィールドにフィールドを含む場合
				foreach (var layout in layouts)
				{
					IList<LayoutItemField> fields = PresetTable.GetPresetTableReferenceField(layout, definition);
					enabled |= fields.Count > 0;
				}
				
				// 検索バーコードなしでマスターコードの場合
				if (mProject.SearchBarcodeModeValue == SearchBarcodeModes.NoNeed &&
					definition.GrantAttribute == GrantAttributeTypes.MasterCode)
				{
					enabled = true;
				}
			}

			// 納品可能／不可
			enabled = enabled && mPresetTable.GetIsDeliveryAvailability(dataRowView.Row);
			// 納品終了日
			enabled = enabled && mPresetTable.GetIsDeliveryEndDate(dataRowView.Row);

			return enabled;
		}

		/// <summary>
		/// 選択したレコードに対しての全てのレイアウトデータを取得する
		/// </summary>
		/// <param name="dataRowView">選択したレコード</param>
		/// <returns>レイアウト一覧</returns>
		private List<Layout> getMultipleLayoutForSelectRecode(DataRowView dataRowView)
		{
			// The result is null when the table, the row or the layout list is missing; otherwise
			// it holds the non-null layouts and may be empty. The caller treats null and empty the
			// same way.
			List<ProjectPresetLayout> presetLayouts =
				(mPresetTable == null || dataRowView == null)
					? null
					: mPresetTable.GetProjectPresetLayoutList(dataRowView.Row);

			List<Layout> layouts = new List<Layout>();

			if (presetLayouts == null)
			{
				layouts = null;
			}
			else
			{
				foreach (var presetLayout in presetLayouts)
				{
					if (presetLayout.GetLayout() != null)
					{
						layouts.Add(presetLayout.GetLayout());
					}
				}
			}
			return layouts;
		}

		/// <summary>
		/// レコード数表示を更新する。
		/// </summary>
		private void UpdateRecordCount()
		{
			int count = RecordCount;
			int maxCount = RecordCountMax;

			// A maximum of 0 or less means there is no limit, so the label shows nothing.
			if (maxCount <= 0)
			{
				// 無制限
				toolStripLabelDataCount.Text = string.Empty;
				toolStripLabelDataCount.Image = null;
			}
			else
			{
				// The exclamation icon appears only while the count exceeds the maximum.
				this.toolStripLabelDataCount.Text = string.Format(CultureInfo.InvariantCulture, Strings.DataCountStatus, count, maxCount);
				Image image = (count > maxCount)
					? SystemIcons.Exclamation.ToBitmap()
					: null;
				if (this.toolStripLabelDataCount.Image != image)
				{
					this.toolStripLabelDataCount.Image = image;
				}

				// The warning fires only when the count grew since the last call and is over the
				// limit. For example, with a maximum of 10, going from 10 to 11 warns, but a later
				// refresh at 11 does not.
				if (mPreviousRecordCount < count &&
					maxCount < count)
				{
					string message = string.Format(
						CultureInfo.InvariantCulture,
						ErrorMessage.PresetTableDataCountExceedsMax,
						maxCount);
					MessageBox.Show(
						message,
						Properties.Settings.Default.ApplicationTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				}
			}

			// 制限数を超える場合は追加できないようにする
			bool allowsAdd = (maxCount <= 0 || count < maxCount);

			if (this.dataGridViewPresetTableData.DataSource != null)
			{
				this.dataGridViewPresetTableData.AllowUserToAddRows = allowsAdd;
			}
			if (this.bindingSource.DataSource != null)
			{
				this.bindingSource.AllowNew = allowsAdd;
			}

			// For a lone page record the dump button needs IsDataExist to find data; in other
			// cases any record is enough. Both cases also require IsAvailablePreviewTest.
			if (InputMode == PresetTableDataInputModes.Page && count == 1)
			{
				DataRowView selectedRowView = this.bindingSource.Count > 0 ? this.bindingSource[0] as DataRowView : null;
				bool visible = selectedRowView != null && IsDataExist(selectedRowView.Row, mSelectedLayout);

				// 出力確認ボタン
				this.buttonDump.Enabled = visible && IsAvailablePreviewTest;
			}
			else
			{
				this.buttonDump.Enabled = count > 0 && IsAvailablePreviewTest;
			}

			// The stored count is what the next call compares against to detect growth.
			mPreviousRecordCount = count;
		}

		/// <summary>
		/// 売出品情報を切り取る。
		/// </summary>
		void CutPreset()
		{
			// Copying comes before removing so the data reach the clipboard first; if CopyPreset
			// throws, nothing is removed.
			CopyPreset();
			RemovePreset();
		}

		/// <summary>
		/// 売出品情報をコピーする。
		/// </summary>
		void CopyPreset()
		{
			// Input modes other than List and Page do nothing.
			switch (this.InputMode)
			{
				case PresetTableDataInputModes.List:
					CopyPresetList();
					break;
				case PresetTableDataInputModes.Page:
					CopyPresetPage();
					break;
			}
		}

		/// <summary>
		/// 一覧の選択セルをコピーする。
		/// </summary>
		public void CopyPresetList()
		{
			string text = string.Empty;
			// While a cell is being edited, through a plain TextBox or the TextEx control's inner
			// box, only the selected text inside it is copied and the method returns without
			// copying rows.
			TextBox textBox = this.dataGridViewPresetTableData.EditingControl as TextBox;
			if (textBox == null)
			{
				DataGridViewTextExEditingControl control = this.dataGridViewPresetTableData.EditingControl as DataGridViewTextExEditingControl;
				if (control != null)
				{
					textBox = control.TextBox;
				}
			}
			if (textBox != null)
			{
                // 途中選択のコピーは通常通り
				textBox.Copy();
				text = textBox.SelectedText;
				return;
			}

			// These columns are matched by column name against the definition name; a null
			// definition leaves the values unconverted.
			PresetTableDefinition presetLayoutDefinition = mPresetTable == null ? null : mPresetTable.GetDefinition(PresetTableDefinitionTypes.LayoutNo);
			PresetTableDefinition containMasterDefinition = (mPresetTable == null) ? null : mPresetTable.GetDefinition(PresetTableDefinitionTypes.ContainerMaster);

			DataGridViewRowCollection rows = this.dataGridViewPresetTableData.Rows;
			foreach (DataGridViewRow row in rows)
			{
				// The new-row placeholder is excluded. Each selected row becomes one tab-separated
				// line covering every column in the Columns collection, in column order.
				if (!row.IsNewRow && row.Selected)
				{
					DataGridViewCellCollection cells = row.Cells;
					DataGridViewColumnCollection columns = this.dataGridViewPresetTableData.Columns;
					int cellCount = columns.Count;
					string[] rowText = new string[cellCount];
					for (int i = 0; i < cellCount; i++)
					{
						string cellText = Convert.ToString(cells[i].Value, CultureInfo.InvariantCulture);
						if (!string.IsNullOrEmpty(cellText))
						{
							// Non-empty values in these two columns are converted on the way out,
							// so the clipboard holds the converted form rather than the grid's
							// displayed value.
							if (presetLayoutDefinition != null && columns[i].Name == presetLayoutDefinition.Name)
							{
								cellText = ConvertPresetLayoutNameToNumber(cellText);
							}
							if (containMasterDefinition != null && columns[i].Name == containMasterDefinition.Name)
							{
								cellText = ConvertContainMasterNameToRegNumber(cellText);
							}
						}
						rowText[i] = cellText;
					}
					// A row holding A, null and C becomes "A\t\tC" plus a newline, since
					// Convert.ToString turns null into an empty string.
					text += string.Join("\t", rowText) + Environment.NewLine;
				}
			}

			// The clipboard is replaced only when something was collected, so an empty selection
			// leaves it unchanged.
			if (!string.IsNullOrEmpty(text))
			{
				Clipboard.Clear();
				Clipboard.SetData(DataFormats.UnicodeText, text);
			}
		}

		/// <summary>
		/// リストの選択セルを転記する。
		/// </summary>
		public void CopyPresetPage()
		{
			string text = string.Empty;
			TextBox textBox = this.dataGridViewPresetTableData.EditingControl as TextBox;
			if (textBox == null)
			{
				DataGridViewTextExEditingControl control = this.dataGridViewPresetTableData.EditingControl as DataGridViewTextExEditingControl;
				if (control != null)
				{
					textBox = control.TextBox;
				}
			}
			if (textBox != null)
			{
				// The selected text also becomes the text that the block at the end writes to the
				// clipboard.
				textBox.Copy();
				text = textBox.SelectedText;
			}
			else
			{
				PresetTableDefinition presetLayoutDefinition = mPresetTable == null ? null : this.mPresetTable.GetDefinition(PresetTableDefinitionTypes.LayoutNo);
				// In Page mode the grid row indices match positions in AllDefinitions. A missing
				// definition gives -1, which no row index matches.
				int presetLayoutRecordIndex = presetLayoutDefinition == null ? -1 : this.mPresetTable.AllDefinitions.IndexOf(presetLayoutDefinition);
				PresetTableDefinition containMasterDefinition = mPresetTable == null ? null : this.mPresetTable.GetDefinition(PresetTableDefinitionTypes.ContainerMaster);
				int containMasterRecordIndex = containMasterDefinition == null ? -1 : this.mPresetTable.AllDefinitions.IndexOf(containMasterDefinition);

				DataGridViewRowCollection rows = this.dataGridViewPresetTableData.Rows;
				int rowCount = rows.Count;
				for (int i = 0; i < rowCount; i++)
				{
					// Only the first cell of each row is examined, and each selected one adds one
					// line. A row gets at most one conversion because of the else-if.
					DataGridViewCell cell = rows[i].Cells[0];
					if (cell.Selected)
					{
						string cellText = Convert.ToString(cell.Value, CultureInfo.InvariantCulture);
						if (i == presetLayoutRecordIndex)
						{
							cellText = ConvertPresetLayoutNameToNumber(cellText);
						}
						else if (i == containMasterRecordIndex)
						{
							cellText = ConvertContainMasterNameToRegNumber(cellText);
						}
						text += cellText + Environment.NewLine;
					}
				}
			}

			// As in List mode, the clipboard is left alone when nothing was selected.
			if (!string.IsNullOrEmpty(text))
			{
				Clipboard.Clear();
				Clipboard.SetData(DataFormats.UnicodeText, text);
			}
		}

        #endregion
	}
}
