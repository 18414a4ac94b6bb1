/*
 * Runs the import, export, preview test, search window and context menu actions of the preset
 * table data entry dialog, and implements ISearchReplace over the dataGridViewPresetTableData
 * grid. Import picks a source first; when the project finder does not report the table as editable
 * on console, it goes straight to file import. Either import path replaces PresetTableDataTable
 * and redraws the grid. Export works on a copy of the table, turning display names back into
 * numbers before writing a delimited text file. SearchNext and Replace walk cells from
 * SearchWindow.GetStartCell through GetNextCell, stopping at a match, on wrapping back to the
 * start cell, or on reaching firstFoundCell, which marks a full cycle.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Projects;
using DalleTro.CommandBuilder;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Files;

namespace SylaRio
{
	public partial class PresetTableDataEntryDialog : Form, ISearchReplace
	{
		#region Event handler

		/// <summary>
		/// Any exception thrown by either import path ends up here and is shown to the user in a
		/// message box instead of propagating to WinForms.
		/// </summary>
		private void buttonImport_Click(object sender, EventArgs e)
		{
			try
			{
				// When ProjectFinder is null, the null-conditional yields null and "== true" is
				// false, so the source dialog is skipped and file import is used.
				bool isConsole = (mPresetTable.ProjectFinder ?. IsEditableOnConsole == true);
				ImportSourceDialog.ImportSourceTypes importSource;

				if (isConsole)
				{
					using (var dialog = new ImportSourceDialog())
					{
						var dr = dialog.ShowDialog();
						if (dr != System.Windows.Forms.DialogResult.OK)
						{
							return;
						}

						importSource = dialog.ImportSource;
					}
				}
				else
				{
					importSource = ImportSourceDialog.ImportSourceTypes.File;
				}

				switch (importSource)
				{
					case ImportSourceDialog.ImportSourceTypes.SDCard :
						ImportFromSDCard();
						break;

					case ImportSourceDialog.ImportSourceTypes.File :
					// Any source value other than SDCard, including ones added later, falls back
					// to file import.
					default :
						ImportFromFile();
						break;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The user picks the data file on a removable disk. The header, definition1 and search
		/// header files are then expected under their generated file names in that same directory.
		/// Only the header file must exist here. A missing definition file makes ReadAllBytes
		/// throw, and that counts as a definition mismatch.
		/// </summary>
		private void ImportFromSDCard()
		{
			var dataTable = this.PresetTableDataTable;
			if ((mPresetTable == null) || (dataTable == null))
			{
				return;
			}

			var inputDeviceInfo = mPresetTable.InputDeviceInfo;
			var commandDataDirectory = inputDeviceInfo.CommandDataDirectory;
			// The generator methods get an empty first argument, so only the file name parts of
			// these results are used further down.
			var presetDataOnlyFileName = CommandOutputPresetTable.GetOutputPresetTableDataFile(string.Empty, commandDataDirectory, OutputFormatTypes.FixedLength);
			var masterDataHeaderFileName = CommandOutputPresetTable.GetOutputPresetTableHeaderFile(string.Empty, commandDataDirectory, OutputFormatTypes.FixedLength);
			var masterDataDefinition1FileName = CommandOutputPresetTable.GetOutputPresetTableDefinition1File(string.Empty, commandDataDirectory);
			var searchStringHeaderFileName = CommandOutputSearchIndex.GetOutputSearchNameIndexFile(string.Empty, commandDataDirectory, true, OutputFormatTypes.FixedLength);

			string importFilePath;
			using (var dialog = new ImportRemovableDiskSelectionDialog(presetDataOnlyFileName))
			{
				var dr = dialog.ShowDialog();
				if (dr != DialogResult.OK)
				{
					return;
				}

				importFilePath = dialog.ImportFile;
			}

			// Only the file names of the generated paths are kept and joined to the chosen
			// directory. For example, if the user picks a data file inside folder X, the header
			// file is looked for in X under the generated header file name.
			var importFileDirectory = System.IO.Path.GetDirectoryName(importFilePath);
			var headerFileName = System.IO.Path.GetFileName(masterDataHeaderFileName);
			var headerFilePath = System.IO.Path.Combine(importFileDirectory, headerFileName);
			var definitionFileName = System.IO.Path.GetFileName(masterDataDefinition1FileName);
			var definitionFilePath = System.IO.Path.Combine(importFileDirectory, definitionFileName);
			var searchHeaderFileName = System.IO.Path.GetFileName(searchStringHeaderFileName);
			var searchHeaderFilePath = System.IO.Path.Combine(importFileDirectory, searchHeaderFileName);

			if (!System.IO.File.Exists(headerFilePath))
			{
				// The message names the generated header path, not the path that was actually
				// probed.
				var errorMessage = string.Format(Language.ErrorMessage.ImportFileDoesNotExists, masterDataHeaderFileName);
				MessageBox.Show(errorMessage, Properties.Settings.Default.ApplicationTitle,MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}


			// USBメモリ内のヘッダ情報とインポートファイルのフォーマットが一致しているかチェック
			bool importTableDataDefinitionMatch;
			// Each check rebuilds the expected bytes from the current user definitions and
			// compares them byte by byte with the file on the disk. Any exception during a check
			// counts as a mismatch, not an error.
			bool importTableDataDefinition1Match;
			{
				// ヘッダ
				try
				{
					var headerBuilder = new PresetTableHeaderBuilder(mPresetTable.DeviceInfo);
					foreach (var definition in mPresetTable.UserDefinitions)
					{
						headerBuilder.AddPresetTableDefinition(definition);
					}
					headerBuilder.Build(OutputFormatTypes.FixedLength);
					byte[] headerData;
					using (var ms = new System.IO.MemoryStream())
					{
						headerBuilder.Save(ms);
						headerData = ms.ToArray();
					}

					var currentHeaderData = System.IO.File.ReadAllBytes(headerFilePath);
					// Files of different length are a mismatch without any byte comparison. For
					// equal lengths, the first differing byte ends the loop.
					if (headerData.Length == currentHeaderData.Length)
					{
						importTableDataDefinitionMatch = true;
						for (int i = 0, validateLength = headerData.Length; i < validateLength; i++)
						{
							if (headerData[i] != currentHeaderData[i])
							{
								importTableDataDefinitionMatch = false;
								break;
							}
						}
					}
					else
					{
						importTableDataDefinitionMatch = false;
					}
				}
				catch
				{
					importTableDataDefinitionMatch = false;
				}

				// Definition
				try
				{
					var def1Builder = new PresetTableDefinition1Builder(mPresetTable.DeviceInfo);
					foreach (var definition in mPresetTable.UserDefinitions)
					{
						def1Builder.AddPresetTableDefinition(definition);
					}
					def1Builder.Build();
					byte[] dataDef1;
					using (var ms = new System.IO.MemoryStream())
					{
						def1Builder.Save(ms);
						dataDef1 = ms.ToArray();
					}

					// If the definition file is absent, this read throws and the catch below
					// records a mismatch.
					var currentData = System.IO.File.ReadAllBytes(definitionFilePath);
					if (dataDef1.Length == currentData.Length)
					{
						importTableDataDefinition1Match = true;
						for (int i = 0, validateLength = dataDef1.Length; i < validateLength; i++)
						{
							if (dataDef1[i] != currentData[i])
							{
								importTableDataDefinition1Match = false;
								break;
							}
						}
					}
					else
					{
						importTableDataDefinition1Match = false;
					}
				}
				catch
				{
					importTableDataDefinition1Match = false;
				}


				// A mismatch only warns the user. Cancel is the default button, so the import goes
				// on only if the user explicitly presses OK.
				if (!importTableDataDefinitionMatch || !importTableDataDefinition1Match)
				{
					var drResult = MessageBox.Show(Language.MessageString.PresetTableDataImportDefinitionMismatch, Properties.Settings.Default.ApplicationTitle,
													MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
					if (drResult != System.Windows.Forms.DialogResult.OK)
					{
						return;
					}
				}
			}

			// 既存データがあるかチェック
			{
				// Rows marked Deleted stay in Rows until AcceptChanges, so they are skipped. Any
				// other row counts as existing data that would be overwritten.
				bool mediaHasData = false;
				foreach (DataRow dataRow in dataTable.Rows)
				{
					if (dataRow.RowState == DataRowState.Deleted)
					{
						continue;
					}

					mediaHasData = true;
					break;
				}

				if (mediaHasData)
				{
					var drResult = MessageBox.Show(Language.MessageString.PresetTableDataImportOverride, Properties.Settings.Default.ApplicationTitle,
													MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
					if (drResult != System.Windows.Forms.DialogResult.Yes)
					{
						return;
					}
				}
			}

			// レイアウト選択がよくないかチェック
			{
				// With a layout selected, the user must confirm that the import affects all data
				// and not just that layout.
				if (mSelectedLayout != null)
				{
					var drResult = MessageBox.Show(Language.MessageString.PresetTableImportAllData, Properties.Settings.Default.ApplicationTitle,
													MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
					if (drResult != System.Windows.Forms.DialogResult.OK)
					{
						return;
					}
				}
			}

			// The finally block restores the cursor even when loading throws. The exception itself
			// still reaches buttonImport_Click.
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// Grid内のデータを取得
				mGridSortOrder = SortOrder.None;
				// The search header path is passed on without an existence check, here or in
				// LoadFixedImportFile.
				LoadFixedImportFile(headerFilePath, importFilePath, searchHeaderFilePath);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Throws FileNotFoundException if the header or data file is missing. When ImportData
		/// returns null, the current table and grid stay unchanged.
		/// </summary>
		private void LoadFixedImportFile(string headerFilePath, string dataFilePath, string searchFilePath)
		{
			if (System.IO.File.Exists(headerFilePath) == false || System.IO.File.Exists(dataFilePath) == false)
			{
				throw new System.IO.FileNotFoundException();
			}

			var importedTable = mPresetTable.ImportData(headerFilePath, dataFilePath, searchFilePath);
			if (importedTable != null)
			{
				// Layout numbers and contain-master registration numbers are turned into names
				// before the table is assigned, so the grid shows names. Export reverses this
				// step.
				this.ConvertPresetLayoutNumberToName(importedTable);
                this.ConvertContainMasterRegNoToName(importedTable);

				this.PresetTableDataTable = importedTable;
				// Marks the dialog data as modified.
				mPresetTableDataChanged = true;

				// List mode clears its list data and Page mode detaches the binding source before
				// SetDataToGrid rebinds. Other modes do neither.
				switch (InputMode)
				{
					case PresetTableDataInputModes.List :
						ClearListData();
						break;

					case PresetTableDataInputModes.Page :
						bindingSource.DataSource = null;
						break;
				}
				this.SetDataToGrid();
			}
		}

		/// <summary>
		/// Unlike the SD card path, file import does no definition check and asks no overwrite
		/// question. The only confirmation is the one for a selected layout.
		/// </summary>
		private void ImportFromFile()
		{
			var dataTable = this.PresetTableDataTable;
			if ((mPresetTable == null) || (dataTable == null))
			{
				return;
			}


			string importFilePath;
			using (var dialog = new OpenFileDialog())
			{
				string filter = string.Empty;
				// Cached culture data is cleared before the comma delimiter is resolved. When the
				// resolved delimiter comes back as ";", the semicolon filter replaces the comma
				// filter.
				System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();
				var res = DelimiterTypeConverter.ConvertToString(DelimiterTypes.Comma, true);
				if (res == ";")
				{
					filter += Language.Strings.FilterSemicolonFile;
				}
				else
				{
					filter += Language.Strings.FilterCommaFile;
				}
				filter += "|";
				// Filter order is comma or semicolon file, then tab or fixed text file, then all
				// files.
				filter += Language.Strings.FilterTabFixedTextFile;
				filter += "|";
				filter += Language.Strings.FilterAllFile;
				dialog.FileName = string.Empty;
				dialog.Filter = filter;
				dialog.Title = Language.Strings.TitleImportPresetTableData;
				dialog.InitialDirectory = SavingProjectHelper.GetInitialDirectory();
				dialog.RestoreDirectory = true;

				var dr = dialog.ShowDialog();
				if (dr != DialogResult.OK)
				{
					return;
				}
				importFilePath = dialog.FileName;
			}

			// The selected-layout confirmation comes after the file is chosen, so cancelling here
			// discards the choice.
			if (mSelectedLayout != null)
			{
				var drResult = MessageBox.Show(Language.MessageString.PresetTableImportAllData, Properties.Settings.Default.ApplicationTitle,
																MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
				if (drResult != DialogResult.OK)
				{
					return;
				}
			}

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// Grid内のデータを取得
				mGridSortOrder = SortOrder.None;

				LoadImportFile(importFilePath);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		
		/// <summary>
		/// Export writes the whole table with a header row to a delimited text file and reports
		/// completion only if nothing threw. Every exception is shown in a message box.
		/// </summary>
		private void buttonExport_Click(object sender, EventArgs e)
		{
			try
			{
				var dataTable = this.PresetTableDataTable;
				if ((mPresetTable == null) || (dataTable == null))
				{
					return;
				}

				if (mSelectedLayout != null)
				{
					var drResult = MessageBox.Show(Language.MessageString.PresetTableExportAllData, Properties.Settings.Default.ApplicationTitle,
													MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
					if (drResult != DialogResult.OK)
					{
						return;
					}
				}

				string filePath;
				using (var dialog = new SaveFileDialog())
				{
					string filter = string.Empty;
					System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();
					var res = DalleTro.Files.DelimiterTypeConverter.ConvertToString(DelimiterTypes.Comma, true);
					if (res == ";")
					{
						filter += Language.Strings.FilterSemicolonFile;
					}
					else
					{
						filter += Language.Strings.FilterCommaFile;
					}
					filter += "|";
					filter += Language.Strings.FilterTabTextFile;

					// The export filter has only two entries and no all-files entry. The default
					// file name is PresetTable.
					dialog.FileName = "PresetTable";
					dialog.Filter = filter;
					dialog.Title = Language.Strings.TitleExportPresetTableData;
					dialog.RestoreDirectory = true;

					var dr = dialog.ShowDialog();
					if (dr != DialogResult.OK)
					{
						return;
					}
					// Adds the extension of the selected filter to the file name before FileName
					// is read. This must happen after the dialog returns OK.
					PathUtils.AddSelectedExtensionToSaveFileDialog(dialog);
					filePath = dialog.FileName;
				}
				
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					// Conversions run on a copy so the bound table keeps its display names.
					// AcceptChanges on the copy removes its Deleted rows and marks the rest
					// Unchanged before writing.
					var originalData = dataTable.Copy();
					this.ConvertPresetLayoutNameToNumber(originalData);
					this.ConvertPresetStoreNameToNumber(originalData);
                    this.ConvertContainMasterNameToRegNumber(originalData);
					originalData.AcceptChanges();

					// The delimiter is derived from the chosen path, whose extension was set by
					// the selected filter.
					var delimiterType = GetDelimitersType(filePath);

					TextFileUtility.WriteDataTable(filePath, originalData, delimiterType, true, System.Text.Encoding.Default, true);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
				MessageBox.Show(Language.MessageString.PresetTableDataExportIsFinished, Properties.Settings.Default.ApplicationTitle,
								MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Opens the value input dialog for preview testing, with the selectable layouts of the
		/// preview layout. It returns silently when there is no preview layout or no layout to
		/// select.
		/// </summary>
		private void buttonPreviewTest_Click(object sender, EventArgs e)
		{
			try
			{
				var previewLayout = SetupPreviewLayout();
				if (previewLayout == null)
				{
					return;
				}

				var layouts = previewLayout.SelectableLayouts;
				if (layouts.Length < 1)
				{
					return;
				}

				var settings = Properties.Settings.Default;
				if (mPresetTable.UseMultipleLayout)
				{
					// With multiple layouts, the preview starts on the layout index given by
					// GetSelectedLayoutIndex.
					previewLayout.SelectedLayoutIndex = previewLayout.GetSelectedLayoutIndex();
				}

				using (var dialog = new LorveVelEmu.InputValueDialog(previewLayout.SelectableLayouts, previewLayout.SelectedLayoutIndex))
				{
					dialog.ShowInTaskbar = false;
					dialog.StartPosition = FormStartPosition.CenterParent;

					// The printer name and graphic directory go into the dialog and are read back
					// into the in-memory settings after it closes, whatever result it returned.
					dialog.LastOutputPrinterName = settings.LastOutputPrinterName;
					dialog.GraphicInitialDirectory = settings.GraphicInitialDirectory;
					dialog.ShowDialog();
					settings.LastOutputPrinterName = dialog.LastOutputPrinterName;
					settings.GraphicInitialDirectory = dialog.GraphicInitialDirectory;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Keeps at most one search window. A second click focuses the existing one instead of
		/// opening another.
		/// </summary>
		private void buttonSearch_Click(object sender, EventArgs e)
		{
			try
			{
				if (mSearchWindow == null)
				{
					mSearchWindow = new SearchWindow();
					mSearchWindow.FormClosed += this.SearchWindow_FormClosed;
					SetSearchTargetColumns();
					mSearchWindow.Show(this);
				}
				else
				{
					mSearchWindow.Focus();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Unsubscribes and clears the field so the next search click creates a fresh window.
		/// </summary>
		private void SearchWindow_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				mSearchWindow.FormClosed -= this.SearchWindow_FormClosed;
				mSearchWindow = null;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#endregion

		#region StripMenu Event handler

		/// <summary>
		/// The word wrap item is shown only in List mode. Its check state reflects the selected
		/// columns: mixed wrap gives Indeterminate, all wrapped gives Checked, and none wrapped
		/// gives Unchecked.
		/// </summary>
		private void contextMenuStripPresetTableData_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (this.InputMode == PresetTableDataInputModes.List)
				{
					var columns = SelectedColumns;
					bool hasWrapOn = false;
					bool hasWrapOff = false;
					foreach (var column in columns)
					{
						if (column.DefaultCellStyle.WrapMode == DataGridViewTriState.True)
						{
							hasWrapOn = true;
						}
						else
						{
							hasWrapOff = true;
						}
					}

					// targetColumns refers to the same collection as columns, so removing the
					// PresetNo column changes SelectedColumns' returned list. The wrap flags were
					// gathered before this removal.
					var targetColumns = columns;
					var removeDefinition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.PresetNo);
					if (dataGridViewPresetTableData.Columns.Contains(removeDefinition.Name))
					{
						targetColumns.Remove(dataGridViewPresetTableData.Columns[removeDefinition.Name]);
					}
					CheckState checkState;
					bool wrapEnabled;
					// If the PresetNo column was the only one selected, the count is 0 and the
					// item is disabled and unchecked.
					if (targetColumns.Count > 0)
					{
						if ((hasWrapOn == true) || (hasWrapOff == true))
						{
							if ((hasWrapOn == true) && (hasWrapOff == true))
							{
								checkState = CheckState.Indeterminate;
							}
							else if (hasWrapOn == true)
							{
								checkState = CheckState.Checked;
							}
							else
							{
								checkState = CheckState.Unchecked;
							}
							wrapEnabled = true;
						}
						else
						{
							checkState = CheckState.Unchecked;
							wrapEnabled = false;
						}
					}
					else
					{
						checkState = CheckState.Unchecked;
						wrapEnabled = false;
					}

					toolStripMenuItemWordWrap.CheckState = checkState;
					toolStripMenuItemWordWrap.Enabled = wrapEnabled;

					toolStripSeparator1.Visible = true;
					toolStripMenuItemWordWrap.Visible = true;
				}
				else
				{
					toolStripSeparator1.Visible = false;
					toolStripMenuItemWordWrap.Visible = false;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// After a cut or a copy, the paste menu is refreshed so its state matches the new
		/// clipboard content.
		/// </summary>
		private void toolStripMenuItemCut_Click(object sender, EventArgs e)
		{
			try
			{
				// 切り取り
				CutPreset();

				// 貼り付けメニュー更新
				UpdateMenuPaste();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		private void toolStripMenuItemCopy_Click(object sender, EventArgs e)
		{
			try
			{
				// コピーする 
				CopyPreset();

				// 貼り付けメニュー更新
				UpdateMenuPaste();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		void toolStripMenuItemPaste_Click(object sender, EventArgs e)
		{
			try
			{
				// 貼り付け
				PastePreset();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
		{
			try
			{
				// 削除
				RemovePreset();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Toggles wrapping on the selected columns except PresetNo. If any column is not wrapped,
		/// all are set to True. If all are already True, all are reset to NotSet. For example,
		/// A=True and B=NotSet gives both True, while A=True and B=True gives both NotSet.
		/// </summary>
		private void toolStripMenuItemWordWrap_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.InputMode == PresetTableDataInputModes.List)
				{
					var columns = SelectedColumns;
					var removeDefinition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.PresetNo);
					if (dataGridViewPresetTableData.Columns.Contains(removeDefinition.Name))
					{
						columns.Remove(dataGridViewPresetTableData.Columns[removeDefinition.Name]);
					}

					DataGridViewTriState wrapMode = DataGridViewTriState.NotSet;
					foreach (var column in columns)
					{
						if (column.DefaultCellStyle.WrapMode != DataGridViewTriState.True)
						{
							wrapMode = DataGridViewTriState.True;
						}
					}

					foreach (var column in columns)
					{
						column.DefaultCellStyle.WrapMode = wrapMode;
					}

					// Row heights are recalculated so the new wrap mode takes effect visibly.
					this.AutoResizeRowHeightListData();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion
		
		#region ISearchReplace member
		/// <summary>
		/// Returns the next matching cell and selects it. Returns null when nothing matches or when
		/// the search has come back to firstFoundCell.
		/// </summary>
		public DataGridViewCell SearchNext(DataGridViewColumn[] targetColumns, string searchString, System.Globalization.CompareOptions compareOption, bool exactMatch, DataGridViewCell firstFoundCell)
		{
			// A pending edit is committed first. If validation rejects it, this form is
			// reactivated and null is returned without any message.
			if (dataGridViewPresetTableData.EditingControl != null)
			{
				bool editEnded = dataGridViewPresetTableData.EndEditWithValidating();
				if (editEnded == false)
				{
					this.Activate();
					return null;
				}
			}
			
			var searchTargetDefinitions = mPresetTable.AllDefinitions;
			var startCell = SearchWindow.GetStartCell(dataGridViewPresetTableData);

			DataGridViewCell foundCell = null;
			DataGridViewCell cell = startCell;
			// The loop stops on a match, on reaching firstFoundCell, or when GetNextCell returns
			// null or wraps to startCell.
			while ((foundCell == null) && (cell != null) && (cell != firstFoundCell))
			{
				bool searchMatched = IsMeetSearchCondition(cell, targetColumns, searchString, compareOption, exactMatch, searchTargetDefinitions);
				if (searchMatched)
				{
					foundCell = cell;
				}
				else
				{
					// 次検索位置を取得
					cell = SearchWindow.GetNextCell(cell);
					// Wrapping back to the start cell means every cell has been checked once.
					if (cell == startCell)
					{
						cell = null;
					}
				}
			}
			// Reaching firstFoundCell means a full cycle since the first hit. The user is told the
			// search is complete and null is returned.
			if ((firstFoundCell != null) && (cell == firstFoundCell))
			{
				// ひとめぐり検索した結果
				MessageBox.Show(Language.MessageString.SearchComplete, Properties.Settings.Default.ApplicationTitle, 
								 MessageBoxButtons.OK, MessageBoxIcon.Information);
				foundCell = null;
			}
			else if (foundCell == null)
			{
				// 検索対象はなかった
				MessageBox.Show(Language.MessageString.SearchStringNotFound, Properties.Settings.Default.ApplicationTitle, 
								 MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				// ちゃんと見つかった
				dataGridViewPresetTableData.ClearSelection();
				// Only the found cell stays selected, and it becomes the current cell.
				foundCell.Selected = true;
				dataGridViewPresetTableData.CurrentCell = foundCell;
			}
			return foundCell;
		}


		/// <summary>
		/// Replaces the text in the single selected cell, then searches for the next match the same
		/// way SearchNext does. An empty ReplacementResult means nothing was replaced.
		/// </summary>
		public ReplacementResult Replace(DataGridViewColumn[] targetColumns, string searchString, string replaceString, System.Globalization.CompareOptions compareOption, bool exactMatch, DataGridViewCell firstFoundCell)
		{
			if (dataGridViewPresetTableData.EditingControl != null)
			{
				bool editEnded = dataGridViewPresetTableData.EndEditWithValidating();
				if (editEnded == false)
				{
					this.Activate();
					return new ReplacementResult();
				}
			}

			var selectedCells = dataGridViewPresetTableData.SelectedCells;
			// Zero or several selected cells give no replacement target.
			if (selectedCells.Count != 1)
			{
				MessageBox.Show(Language.ErrorMessage.NoReplacementTarget, Properties.Settings.Default.ApplicationTitle,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return new ReplacementResult();
			}
			
			var searchTargetDefinitions = mPresetTable.AllDefinitions;
			var replaceCell = selectedCells[0];
			// A null result means the selected cell does not meet the search condition.
			var replacedValue = this.GetReplacedString(replaceCell, targetColumns, searchString, replaceString, compareOption, exactMatch, searchTargetDefinitions);

			bool replaced;
			if (replacedValue == null)
			{
				replaced = false;
			}
			else
			{
				// ここまで来たら置換できた
				this.ValidateCell(replaceCell, replacedValue, true);
				// The value is written only when the row is bound to a DataRowView. BeginEdit and
				// EndEdit around the assignment push it to the DataRow as a single edit.
				var dataRow = (replaceCell.OwningRow.DataBoundItem as DataRowView);
				if (dataRow == null)
				{
					replaced = false;
				}
				else
				{
					dataRow.Row.BeginEdit();
					replaceCell.Value = replacedValue;
					dataRow.Row.EndEdit();
					replaced = true;
				}
			}

			if (replaced == false)
			{
				MessageBox.Show(Language.MessageString.SearchStringNotFound, Properties.Settings.Default.ApplicationTitle, 
								 MessageBoxButtons.OK, MessageBoxIcon.Information);
				return new ReplacementResult();
			}


			// 次に該当するセルがあるか調べる
			var startCell = SearchWindow.GetStartCell(dataGridViewPresetTableData);

			DataGridViewCell foundCell = null;
			DataGridViewCell cell = startCell;
			while ((foundCell == null) && (cell != null) && (cell != firstFoundCell))
			{
				bool searchMatched = IsMeetSearchCondition(cell, targetColumns, searchString, compareOption, exactMatch, searchTargetDefinitions);
				if (searchMatched)
				{
					foundCell = cell;
				}
				else
				{
					// 次検索位置を取得
					cell = SearchWindow.GetNextCell(cell);
					if (cell == startCell)
					{
						cell = null;
					}
				}
			}


			// After a replacement, both a full cycle and no further match show the search-complete
			// message.
			if ((firstFoundCell != null) && (cell == firstFoundCell))
			{
				// ひとめぐり検索した結果
				MessageBox.Show(Language.MessageString.SearchComplete, Properties.Settings.Default.ApplicationTitle, 
								 MessageBoxButtons.OK, MessageBoxIcon.Information);
				foundCell = null;
			}
			else if (foundCell == null)
			{
				// 検索対象はなかった
				MessageBox.Show(Language.MessageString.SearchComplete, Properties.Settings.Default.ApplicationTitle, 
								 MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else if (foundCell != null)
			{
				// ちゃんと見つかった
				dataGridViewPresetTableData.ClearSelection();
				foundCell.Selected = true;
				dataGridViewPresetTableData.CurrentCell = foundCell;
			}

			// FoundCell is null when no further match exists, so the caller can tell whether
			// another replacement is possible.
			var result = 
				new ReplacementResult()
				{
					ReplacementCell = replaceCell,
					FoundCell = foundCell,
				};

			return result;
		}
		#endregion
	}
}
