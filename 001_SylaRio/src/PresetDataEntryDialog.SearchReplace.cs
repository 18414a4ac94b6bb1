/*
 * Implements find, replace and replace-all over the preset-data grid, plus helpers for window
 * placement, layout removal and counting, preset setup and file import. Each search entry point
 * first commits any open cell edit and stops if that validation fails. It then walks cells with
 * SearchWindow.GetStartCell and GetNextCell, testing each with IsMeetSearchCondition or
 * GetReplacedString, which only consider target columns outside the new row. ReplaceAll validates
 * every candidate before it writes any value. The layout helpers share mLayoutPreset and
 * CurrentTemplate, and LoadImportFile dereferences mProjectPreset and mLayoutPreset, which
 * InitializePresetData sets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Projects;
using DalleTro.Finder;
using DalleTro.Files;
using SylaRio.Events;
using SylaRio.Language;

using Settings = SylaRio.Properties.Settings;

namespace SylaRio
{
	/// <summary>
	/// Defines the interface to the dialog to input the preset data.
	/// </summary>
	public partial class PresetDataEntryDialog : Form, ISearchReplace
	{
		#region ISearchReplace メンバ

		/// <summary>
		/// Finds the next matching cell, selects it and makes it current. It returns null when
		/// nothing matches or when the walk comes back to firstFoundCell, the cell where this round
		/// of searching began.
		/// </summary>
		public DataGridViewCell SearchNext(DataGridViewColumn[] targetColumns, string searchString, CompareOptions compareOption, bool exactMatch, DataGridViewCell firstFoundCell)
		{
			// An open editor holds an uncommitted value, so it is committed first; if validation
			// rejects it, the dialog is reactivated and the search is abandoned with null.
			if (dataGridViewPresetData.EditingControl != null)
			{
				bool e = dataGridViewPresetData.EndEditWithValidating();
				if (!e)
				{
					Activate();
					return null;
				}
			}

			DataGridViewCell startCell = SearchWindow.GetStartCell(dataGridViewPresetData);
			DataGridViewCell foundCell = null;

			DataGridViewCell c = startCell;
			// The walk ends on a match, on reaching firstFoundCell, or when GetNextCell wraps back
			// to startCell (c is set to null below), so each cell is visited at most once per
			// call.
			while (foundCell == null && (c != null && c != firstFoundCell))
			{
				bool result = IsMeetSearchCondition(c, targetColumns, searchString, compareOption, exactMatch);
				if (result) {
					foundCell = c;
					break;
				}

				c = SearchWindow.GetNextCell(c);
				if (c == startCell) {
					c = null;
				}
			}

			// Stopping on firstFoundCell means every cell has been passed since the first hit, so
			// completion is reported and null returned even if that cell still matches.
			if (firstFoundCell != null && c == firstFoundCell) {
				MessageBox.Show(MessageString.SearchComplete, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				foundCell = null;
			} else if (foundCell == null) {
				MessageBox.Show(MessageString.SearchStringNotFound, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			} else {
				this.dataGridViewPresetData.ClearSelection();
				foundCell.Selected = true;
				this.dataGridViewPresetData.CurrentCell = foundCell;
			}

			return foundCell;
		}

		/// <summary>
		/// Replaces the text in the single selected cell, then searches for the next match in the
		/// same way as SearchNext. Both cells are returned in a ReplacementResult; an empty result
		/// means nothing was replaced.
		/// </summary>
		public ReplacementResult Replace(DataGridViewColumn[] targetColumns, string searchString, string replaceString, CompareOptions compareOption, bool exactMatch, DataGridViewCell firstFoundCell)
		{
			if (dataGridViewPresetData.EditingControl != null)
			{
				bool e = dataGridViewPresetData.EndEditWithValidating();
				if (!e)
				{
					Activate();
					return new ReplacementResult();
				}
			}

			// Exactly one selected cell is required, because it is the cell being replaced; zero
			// or several selected cells produce a warning and an empty result.
			DataGridViewSelectedCellCollection cells = dataGridViewPresetData.SelectedCells;
			if (cells.Count != 1)
			{
				MessageBox.Show(ErrorMessage.NoReplacementTarget, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return new ReplacementResult();
			}

			DataGridViewCell cell = cells[0];
			// A null result means the cell is outside the target columns, sits in the new row, or
			// gave no replacement, and it is treated as not found.
			string buf = GetReplacedString(cell, targetColumns, searchString, replaceString, compareOption, exactMatch);
			bool findResult = (buf != null) ? true : false;
			if (findResult) {
				// The new text is validated before it is written; the final argument is true here
				// and false in ReplaceAll.
				this.ValidateCell(cell, buf, true);

				DataRowView view = cell.OwningRow.DataBoundItem as DataRowView;
				if (view == null) {
					findResult = false;
				} else {
					// The value is written inside BeginEdit/EndEdit on the bound DataRow so the
					// change is committed to the row as one edit.
					view.Row.BeginEdit();
					cell.Value = buf;
					view.Row.EndEdit();
					findResult = true;
				}
			}
			if (!findResult) {
				MessageBox.Show(MessageString.SearchStringNotFound, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return new ReplacementResult();
			}

			DataGridViewCell startCell = SearchWindow.GetStartCell(dataGridViewPresetData);
			DataGridViewCell foundCell = null;

			// The same bounded walk as in SearchNext, run after the replacement so the caller gets
			// the next cell to replace.
			DataGridViewCell c = startCell;
			while (foundCell == null && (c != null && c != firstFoundCell))
			{
				bool result = IsMeetSearchCondition(c, targetColumns, searchString, compareOption, exactMatch);
				if (result) {
					foundCell = c;
					break;
				}

				c = SearchWindow.GetNextCell(c);
				if (c == startCell) {
					c = null;
				}
			}

			if (firstFoundCell != null && c == firstFoundCell) {
				MessageBox.Show(MessageString.SearchComplete, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				foundCell = null;
			} else if (foundCell == null) {
				MessageBox.Show(MessageString.SearchComplete, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			} else if (foundCell != null) {
				this.dataGridViewPresetData.ClearSelection();
				foundCell.Selected = true;
				this.dataGridViewPresetData.CurrentCell = foundCell;
			}

			ReplacementResult result1 = new ReplacementResult()
			{
				ReplacementCell = cell,
				FoundCell = foundCell,
			};
			return result1;
		}

		/// <summary>
		/// Replaces every match in two phases. All new values are first computed and validated, and
		/// layout numbers are checked for duplicates. Only after the user confirms are the values
		/// written, so a validation exception leaves every cell unchanged.
		/// </summary>
		public void ReplaceAll(DataGridViewColumn[] targetColumns, string searchString, string replaceString, CompareOptions compareOption, bool exactMatch) {
			if (dataGridViewPresetData.EditingControl != null)
			{
				bool e = dataGridViewPresetData.EndEditWithValidating();
				if (!e)
				{
					Activate();
					return;
				}
			}

			DataGridViewCell startCell;
			// The walk starts at the top-left cell whatever is selected; an empty grid gives a
			// null start cell, and the loop is skipped.
			if (dataGridViewPresetData.Rows.Count > 0 && dataGridViewPresetData.Columns.Count > 0) {
				startCell = dataGridViewPresetData[0, 0];
			} else {
				startCell = null;
			}

			// Keyed by cell, so each cell holds at most one pending new value.
			Dictionary<DataGridViewCell, string> replacedItems = new Dictionary<DataGridViewCell, string>();

			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try {
				// Column index used to pick out replaced cells whose values must be checked for
				// duplicates.
				int layoutNoColumnIndex = mLayoutPreset.GetColumnIndex("{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}");

				List<DataGridViewCell> checkLayoutNoCells = new List<DataGridViewCell>();

				DataGridViewCell c = startCell;
				bool e = false;
				// The flag e lets the first pass run although c equals startCell; afterwards, a
				// wrap back to startCell ends the loop through the null assignment below.
				while (c != null && (!e || c != startCell))
				{
					e = true;

					string replacedString = GetReplacedString(c, targetColumns, searchString, replaceString, compareOption, exactMatch);
					if (replacedString != null) {
						try
						{
							// On failure, the offending cell is selected and made current before
							// rethrowing, so the user can see which value was rejected.
							this.ValidateCell(c, replacedString, false);
						}
						catch
						{
							dataGridViewPresetData.ClearSelection();
							c.Selected = true;
							dataGridViewPresetData.CurrentCell = c;
							throw;
						}

						replacedItems[c] = replacedString;

						if (c.ColumnIndex == layoutNoColumnIndex) {
							checkLayoutNoCells.Add(c);
						}
					}

					c = SearchWindow.GetNextCell(c);
					if (c == startCell) {
						c = null;
					}
				}

				// Collects the bound rows whose layout-number cell is not being replaced; they are
				// passed to CheckDuplicateLayoutNo as the rows whose current numbers stay as they
				// are.
				List<DataRow> remainedRows = new List<DataRow>();
				foreach (DataGridViewRow row in dataGridViewPresetData.Rows) {
					if (row.IsNewRow) continue;

					DataRowView view = row.DataBoundItem as DataRowView;
					DataRow dataRow;
					if (view == null)
						dataRow = null;
					else
						dataRow = view.Row;
					// The new row is skipped above, so only data rows reach this lookup.
					DataGridViewCell cell = row.Cells[layoutNoColumnIndex];
					if (dataRow != null && !replacedItems.ContainsKey(cell)) {
						remainedRows.Add(dataRow);
					}
				}

				// Each replaced layout number is checked against the untouched rows together with
				// its own row; a duplicate exception selects that cell and propagates.
				foreach (DataGridViewCell cell in checkLayoutNoCells) {
					string laytNo = replacedItems[cell];
					DataRowView rowView = cell.OwningRow.DataBoundItem as DataRowView;
					DataRow owningRow;
					if (rowView == null)
						owningRow = null;
					else
						owningRow = rowView.Row;
					try
					{
						CheckDuplicateLayoutNo(laytNo, owningRow, remainedRows, cell.ColumnIndex, cell.OwningColumn.HeaderText);
					}
					catch
					{
						dataGridViewPresetData.ClearSelection();
						cell.Selected = true;
						dataGridViewPresetData.CurrentCell = cell;
						throw;
					}
				}

				// Confirmation is asked only when something will change; declining returns before
				// any cell is written, and the finally block still restores the cursor.
				if (replacedItems.Count > 0) {
					string confirmMessage = string.Format(
							MessageString.ReplacementConfirmation
							, replacedItems.Count
						);
					DialogResult result = MessageBox.Show(confirmMessage, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (result != DialogResult.Yes && result != DialogResult.OK) {
						return;
					}
				}
				// Writes the pending values; cells whose row is not bound to a DataRowView are
				// skipped.
				foreach (DataGridViewCell cell in replacedItems.Keys) {
					DataRowView view = cell.OwningRow.DataBoundItem as DataRowView;
					if (view != null)
					{
						view.Row.BeginEdit();
						cell.Value = replacedItems[cell];
						view.Row.EndEdit();
					}
				}
			} finally {
				// Runs on success, on cancel and on an exception, so the wait cursor never stays
				// on screen.
				Cursor.Current = oldCursor;
			}

			// Reached only when no exception was thrown and the user did not cancel; an empty
			// dictionary means no cell produced a replacement.
			if (replacedItems.Count <= 0) {
				MessageBox.Show(MessageString.SearchStringNotFound, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			string message = string.Format(
					CultureInfo.InvariantCulture
					, MessageString.MultipleItemsWereReplaced
					, replacedItems.Count
				);
			MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		#endregion

		/// <summary>
		/// A cell qualifies only when its column index is among targetColumns and its row is not
		/// the new row. Its value is turned into text with Convert.ToString, so null and DBNull are
		/// compared as an empty string.
		/// </summary>
		bool IsMeetSearchCondition(DataGridViewCell cell, DataGridViewColumn[] targetColumns, string searchString, CompareOptions compareOption, bool exactMatch)
		{
			bool targetColumnFound = false;
			foreach (DataGridViewColumn column in targetColumns)
			{
				if (column.Index == cell.ColumnIndex)
				{
					targetColumnFound = true;
					break;
				}
			}

			if (targetColumnFound && !cell.OwningRow.IsNewRow) {
				string s = Convert.ToString(cell.Value);
				return SearchWindow.IsMeetSearchCondition(s, searchString, compareOption, exactMatch);
			} else {
				return false;
			}
		}

		/// <summary>
		/// Uses the same column and new-row filter as IsMeetSearchCondition and returns
		/// SearchWindow.Replace's result for the cell's text; any cell that fails the filter yields
		/// null.
		/// </summary>
		string GetReplacedString(DataGridViewCell cell, DataGridViewColumn[] targetColumns, string searchString, string replaceString, CompareOptions compareOption, bool exactMatch)
		{
			bool targetColumnFound = false;
			foreach (DataGridViewColumn column in targetColumns)
			{
				if (column.Index == cell.ColumnIndex)
				{
					targetColumnFound = true;
					break;
				}
			}

			if (targetColumnFound && !cell.OwningRow.IsNewRow) {
				string s = Convert.ToString(cell.Value);
				return SearchWindow.Replace(s, searchString, replaceString, compareOption, exactMatch);
			} else {
				return null;
			}
		}

		/// <summary> 
		/// Initializes position of this form.
		/// </summary>
		void InitializeWindowPosition()
		{
			// The designer size becomes the minimum before the saved size is restored, so a saved
			// size cannot make the form smaller than its design.
			this.MinimumSize = this.Size;

			try
			{
				Settings settings = Settings.Default;
				// An empty saved size means no position was ever stored, so the default start
				// position is kept.
				if (!settings.PresetDataWindowSize.IsEmpty)
				{
					this.StartPosition = FormStartPosition.Manual;
					this.Location = settings.PresetDataWindowLocation;
					this.Size = settings.PresetDataWindowSize;
				}

				// The union of all working areas is the bounding box of every monitor, so a form
				// on a secondary screen counts as visible.
				Rectangle screenRect = Screen.PrimaryScreen.WorkingArea;
				foreach (Screen screen in Screen.AllScreens)
				{
					screenRect = Rectangle.Union(screenRect, screen.WorkingArea);
				}

				Rectangle formRect = new Rectangle(this.Location, this.Size);
				// A form running past the right or bottom edge is moved back by the overflow; for
				// example, with the right edge at 1920, a form at X 1800 and width 400 ends at
				// 2200 and moves to X 1520.
				if (screenRect.Right < formRect.Right)
					formRect.X -= formRect.Right - screenRect.Right;
				if (screenRect.Bottom < formRect.Bottom)
					formRect.Y -= formRect.Bottom - screenRect.Bottom;
				if (formRect.X < screenRect.X)
				{
					formRect.X += screenRect.X - formRect.X;
					formRect.Width -= screenRect.X - formRect.X;
				}
				if (formRect.Y < screenRect.Y)
				{
					formRect.Y += screenRect.Y - formRect.Y;
					formRect.Height -= screenRect.Y - formRect.Y;
				}

				if (this.Location != formRect.Location)
					this.Location = formRect.Location;
				if (this.Size != formRect.Size)
					this.Size = formRect.Size;

				// A saved minimized state is not restored, so the dialog never opens minimized.
				if (settings.PresetDataWindowState != FormWindowState.Minimized)
					this.WindowState = settings.PresetDataWindowState;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Gets layouts corresponding to preset data that should be removed.
		/// </summary>
		IList<ProjectLayout> GetRemoveLayouts()
		{
			// GetChanges with Unchanged returns a copy holding only unchanged rows, or null when
			// there are none. Matched rows are removed from this copy, not from PresetDataTable.
			DataTable deletedChanges = PresetDataTable?.GetChanges(DataRowState.Unchanged);
			ProjectGroup group = mLayoutPreset.ProjectFinder?.GetProjectGroupByTemplate(CurrentTemplate);

			List<ProjectLayout> removeLayoutList = new List<ProjectLayout>();
			if (group == null)
				return removeLayoutList;

			foreach (ProjectLayout layout in group.Layouts)
			{
				Boolean remove;
				// Read-only layouts and layouts belonging to another application are never
				// removed.
				if (layout.ReadOnly || layout.IsBelongingToOtherApp)
					remove = false;
				else if (this.checkBoxChangeOnly.Checked && deletedChanges != null)
				{
					// In change-only mode a layout is kept only if an unchanged row has the same
					// number and name. Removing the matched row from the copy stops one row from
					// keeping two layouts, and rows that fail the cast are skipped.
					remove = true;
					DataRow targetRow = null;
					foreach (DataRow row in deletedChanges.Rows)
					{
						try
						{
							int layoutNo = (int)row["{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}"];
							string name = row["{439D9064-9B49-485b-BDBA-96F33E2712D8}"] as string;

							if (layoutNo == layout.No && name == layout.Name)
							{
								remove = false;
								targetRow = row;
								break;
							}
						}
						catch
						{
							continue;
						}
					}

					if (targetRow != null) {
						deletedChanges.Rows.Remove(targetRow);
					}
				}
				else
					remove = true;

				if (remove)
				{
					removeLayoutList.Add(layout);
				}
			}
			return removeLayoutList;
		}

		/// <summary>
		/// Gets count of layouts after removing or creating.
		/// </summary>
		/// <param name="removeLayouts"></param>
		/// <returns></returns>
		Int32 GetLayoutCountAfterCreating(IList<ProjectLayout> removeLayouts)
		{
			ProjectItemFinder finder = mLayoutPreset.ProjectFinder;
			if (finder == null)
				return 0;

			Boolean existingOnly = this.checkBoxChangeOnly.Checked;
			ProjectGroup group = finder.GetProjectGroupByTemplate(this.CurrentTemplate);

			List<ProjectLayout> remainedLayouts;
			if (group == null)
				remainedLayouts = new List<ProjectLayout>();
			else
				remainedLayouts = new List<ProjectLayout>(group.Layouts);

			foreach (ProjectLayout layout in removeLayouts)
			{
				remainedLayouts.Remove(layout);
			}

			Int32 needLayoutCount = 0;
			DataTable table = this.PresetDataTable;
			foreach (DataRow row in table.Rows)
			{
				Boolean create;
				// Deleted rows never create a layout, and added or modified rows always do.
				// Unchanged rows create one only when the change-only box is clear.
				switch (row.RowState)
				{
					case DataRowState.Unchanged:
						create = !existingOnly;
						break;
					case DataRowState.Deleted:
						create = false;
						break;
					default:
						create = true;
						break;
				}
				if (create)
				{
					// A row whose number and name match a remaining layout reuses it and adds
					// nothing. For example, 3 remaining layouts, 2 unmatched new rows and 5
					// layouts in other groups give 10.
					Boolean exist = false;
					foreach (ProjectLayout layout in remainedLayouts)
					{
						try
						{
							int layoutNo = (int)row["{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}"];
							string name = row["{439D9064-9B49-485b-BDBA-96F33E2712D8}"] as string;

							if (layoutNo == layout.No && name == layout.Name)
							{
								exist = true;
								break;
							}
						}
						catch
						{
							continue;
						}
					}
					if (!exist)
					{
						++needLayoutCount;
					}
				}
			}

			Int32 totalLayoutCount = remainedLayouts.Count + needLayoutCount;
			foreach (ProjectGroup layoutGroup in finder.Groups)
			{
				if (layoutGroup != group)
				{
					totalLayoutCount += layoutGroup.Layouts.Count;
				}
			}

			return totalLayoutCount;
		}

		/// <summary>
		/// Removes layouts corresponding to preset data that should be removed.
		/// </summary>
		/// <param name="removeLayouts"></param>
		void RemoveLayouts(IList<ProjectLayout> removeLayouts)
		{
			// Without a matching project group nothing is removed.
			ProjectGroup group = mLayoutPreset.ProjectFinder?.GetProjectGroupByTemplate(CurrentTemplate);
			if (group == null)
				return;

			foreach (ProjectLayout layout in removeLayouts)
			{
				// A layout open for editing has its form closed through the close request first,
				// then it is removed and deleted from the group. MessageUtility.DoSpecifiedEvent
				// runs after each layout.
				if (layout.IsOnEditMode)
				{
					this.OnCloseLayoutFormRequest(layout);
				}
				layout.Remove();
				group.DeleteLayout(layout, false);
				MessageUtility.DoSpecifiedEvent();
			}
		}

		/// <summary>
		/// Raises the request to close the form that edits the specified layout.
		/// </summary>
		/// <param name="projectLayout"></param>
		void OnCloseLayoutFormRequest(ProjectLayout projectLayout)
		{
			// The handler is copied to a local so that an unsubscription between the null check
			// and the call cannot make the call fail.
			EventHandler<CloseLayoutFormEventArgs> handler = mCloseLayoutFormRequestHandler;
			if (handler != null)
			{
				handler(this, new CloseLayoutFormEventArgs(projectLayout));
			}
		}

		/// <summary>
		/// Initializes preset data for the specified project template to input preset data.
		/// </summary>
		/// <param name="template"></param>
		void InitializePresetData(ProjectTemplate template)
		{
			if (template == null)
				return;

			// The project and layout presets are created only once and reused on later calls.
			if (mProjectPreset == null)
			{
				mProjectPreset = template.CreatePreset(false);
				mLayoutPreset = mProjectPreset.GetLayoutPreset();
			}
			try
			{
				this.PresetDataTable = mLayoutPreset.GetPresetData();
			}
			catch (Exception ex)
			{
				// If reading the preset data fails, both presets are cleared so the next call
				// creates them again.
				mProjectPreset = null;
				mLayoutPreset = null;
				throw ex;
			}
		}

		/// <summary>
		/// Loads an import file.
		/// </summary>
		/// <param name="filePath">a import file path</param>
		void LoadImportFile(string filePath)
		{
			if (!File.Exists(filePath))
				throw new FileNotFoundException();

			// Rows marked Deleted do not count as existing data, so a table holding only deleted
			// rows skips the existing-data prompts.
			bool hasData = false;
			foreach (DataRow row in this.PresetDataTable.Rows)
			{
				if (row.RowState != DataRowState.Deleted)
				{
					hasData = true;
					break;
				}
			}

			LayoutTextMerge setting = mProjectPreset.GetImportSetting();

			DelimiterTypes delimiterType;
			// The comma delimiter is chosen when either the extension is .csv, ignoring case, or
			// PathUtils reads the file as Csv; otherwise tab is used.
			if (string.Compare(Path.GetExtension(filePath), ".csv", StringComparison.OrdinalIgnoreCase) == 0
				|| PathUtils.Default.GetReadableFileType(filePath) == PathUtils.FileTypes.Csv)
			{
				delimiterType = DelimiterTypes.Comma;
			}
			else
			{
				delimiterType = DelimiterTypes.Tab;
			}

			bool hasHeader;
			System.Text.Encoding encoding;
			// Header and encoding depend only on the PathUtils file type: Csv means no header and
			// Unicode, and anything else means a header row and the system default encoding.
			if (PathUtils.Default.GetReadableFileType(filePath) == PathUtils.FileTypes.Csv)
			{
				hasHeader = false;
				encoding = System.Text.Encoding.Unicode;
			}
			else
			{
				hasHeader = true;
				encoding = System.Text.Encoding.Default;
			}

			DataTable input;
			try
			{
				input = mLayoutPreset.ImportData(filePath, delimiterType, hasHeader, encoding);
				if (input != null)
				{
					// With existing data the user picks how to handle it; cancelling, or declining
					// the overwrite warning for Update, ends the import with no changes.
					if (hasData)
					{
						using (var dlg = new ImportExistingDataHandlingDialog(ImportExistingDataHandlingDialog.UsageTypes.PresetData))
						{
							dlg.ExistingDataHandling = setting.ExistingDataHandling;
							DialogResult result = dlg.ShowDialog();
							if (result != DialogResult.OK)
								return;
							setting.ExistingDataHandling = dlg.ExistingDataHandling;
						}
						if (setting.ExistingDataHandling == ExistingDataHandlingType.Update)
						{
							DialogResult r = MessageBox.Show(MessageString.PresetDataImportOverride, Settings.Default.ApplicationTitle
								, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
							if (r != DialogResult.Yes)
								return;
						}

						ProjectTemplate template = CurrentTemplate;
						Layout layout;
						if (template != null)
						{
							layout = template.LayoutReference;
							// A saved layout that is not being edited is saved through the project
							// before the file is read again.
							if (layout != null
								&& layout.IsSaved && !layout.IsOnEditMode)
							{
								Project project = template.ProjectFinder.Project;
								project.SaveLayout(template, true);
							}
						}

						// The file is imported a second time after these prompts and the save.
						input = mLayoutPreset.ImportData(filePath, delimiterType, hasHeader, encoding);
					}
				}
			}
			catch (PresetHeaderMismatchException)
			{
				input = null;
			}
			catch (DuplicateNameException)
			{
				input = null;
			}

			if (input == null)
			{
				TextMergeType mergeFileType;
				if (delimiterType == DelimiterTypes.Comma)
				{
					mergeFileType = TextMergeType.CommaSeparated;
				}
				else
				{
					mergeFileType = LayoutTextMerge.GetFileType(filePath);
				}

				using (ImportSettingsDialog dlg = new ImportSettingsDialog(mProject, setting, CurrentTemplate, ImportSettingsDialog.SettingType.PresetDataImport))
				{
					dlg.SetImportFile(filePath, mergeFileType, hasHeader, encoding, true);
					DialogResult result = dlg.ShowDialog(this);
					if (result != DialogResult.OK)
						return;

					if (hasData && setting.ExistingDataHandling == ExistingDataHandlingType.Update)
					{
						DialogResult r = MessageBox.Show(MessageString.PresetDataImportOverride, Settings.Default.ApplicationTitle
							, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
						if (r != DialogResult.Yes)
							return;
					}

					int layoutNo;
					// Update numbers imported layouts from 1. Other handling continues after the
					// highest existing number, with DBNull from an empty table counting as 0; for
					// example, a maximum of 7 starts the import at 8.
					switch (setting.ExistingDataHandling)
					{
						case ExistingDataHandlingType.Update:
							layoutNo = 1;
							break;
						default:
							{
								const string maxLayoutNoExpression = "Max([{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}])";
								object obj = this.PresetDataTable.Compute(maxLayoutNoExpression, string.Empty);
								int intVal;
								if (obj == System.DBNull.Value)
									intVal = 0;
								else
									intVal = Convert.ToInt32(obj);
								layoutNo = intVal + 1;
							}
							break;
					}
					
					input = mLayoutPreset.ImportData(filePath, hasHeader, encoding, setting, layoutNo);
				}
			}

			if (input == null)
				return;

			// Every imported table passes through ConvertContainMasterRegNoToName before it is
			// merged or shown.
			ConvertContainMasterRegNoToName(input);

			IList<DataRow> inputRows;

			// Higher handling merges into a copy of the current table, and the copy replaces
			// PresetDataTable only when UpdateImportedData returns rows. A null result is treated
			// as an empty list.
			if (hasData && setting.ExistingDataHandling == ExistingDataHandlingType.Higher)
			{
				DataTable existingTable = PresetDataTable.Copy();
				inputRows = UpdateImportedData(input, existingTable);
				if (inputRows == null)
					inputRows = new List<DataRow>();
				if (inputRows.Count > 0)
				{
					PresetDataTable = existingTable;
					this.mPresetDataChanged = true;
				}
			}
			else
			{
				// Any other case replaces the whole table with the imported one, and every
				// imported row is checked.
				inputRows = new List<DataRow>();
				foreach (DataRow row in input.Rows)
				{
					inputRows.Add(row);
				}
				PresetDataTable = input;
				this.mPresetDataChanged = true;
			}

			// The list or page view is cleared before SetDataToGrid rebinds the grid to the new
			// table.
			switch (this.InputMode)
			{
				case PresetInputModes.List:
					this.ClearListData();
					break;
				case PresetInputModes.Page:
					this.bindingSource.DataSource = null;
					break;
			}

			SetDataToGrid();

			if (inputRows != null)
			{
				Cursor cursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				// The progress bar, when present, is reset to run from 0 to 100 in steps of 1
				// before ImportDataCheck checks the imported rows.
				if (mProgress != null)
				{
					mProgress.Minimum = 0;
					mProgress.Maximum = 100;
					mProgress.Step = 1;
					mProgress.Value = 0;
					mProgress.Text = Strings.StatusCheckingPresetData;
					mProgress.Show();
				}
				IList<PresetDataException> errors;
				try
				{
					errors = this.ImportDataCheck(inputRows, mProgress);
				}
				finally {
					Cursor.Current = cursor;
					if (mProgress != null) {
						mProgress.Text = Strings.StatusCheckingPresetDataComplete;
						mProgress.Hide();
					}
				}
				if (errors.Count > 0)
				{
					ShowErrorDialog(errors, Strings.TitlePresetDataCheckResult);
				}
			}
		}
	}
}
