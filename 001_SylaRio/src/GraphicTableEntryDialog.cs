/*
 * Edits a project's graphic table in a grid in which row index plus one is the record number. Each
 * edit calls a GraphicTable method with the affected cells or rows and the old and new sort
 * states. Undo and Redo get back a transaction, and SetTransactionState restores its selection and
 * sort. The column header sort glyphs are the only record of the current sort: GetSortState reads
 * them and SetSortState writes them. After each change the grid is rebuilt from the table, and
 * closing asks whether to save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.Projects;
using DalleTro.Undo;
using SylaRio.Language;

namespace SylaRio
{
	/// <summary>
	/// グラフィック テーブル編集ダイアログ
	/// </summary>
	/// <remarks>
	/// 行ごとに登録No.、グラフィック名、グラフィックを表示します。グラフィックは画像ファイルから登録・差し替えし、
	/// 編集はテーブルの Undo コマンドで元に戻せます。閉じるときに変更を保存するかを確認します。
	/// </remarks>
	public class GraphicTableEntryDialog : Form
	{
		#region フィールド
		/// <summary>
		/// プロジェクトのテーブル情報。
		/// </summary>
		private ProjectTable mProjectTable;

		/// <summary>
		/// EndEditWithValidating is used as a gate throughout: when it returns false, the pending
		/// cell edit was rejected and the caller stops.
		/// </summary>
		private DataGridViewEx dataGridViewTable;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumnNo;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumnName;
		/// <summary>
		/// This column is read-only, so a graphic changes only through the file picker, from the
		/// button or a double-click.
		/// </summary>
		private DataGridViewImageColumn dataGridViewImageColumnGraphic;
		private ContextMenuStrip contextMenuStripTable;
		private ToolStripMenuItem toolStripMenuItemUndo;
		private ToolStripMenuItem toolStripMenuItemRedo;
		private Button buttonGraphic;
		private Button buttonInsertRows;
		private Button buttonDeleteRows;
		private Button buttonExport;
		/// <summary>
		/// Its DialogResult OK is replaced in FormClosing, which leaves the form's result as Yes
		/// only after a successful save and No otherwise.
		/// </summary>
		private Button buttonClose;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="projectTable">プロジェクトのテーブル情報</param>
		public GraphicTableEntryDialog(ProjectTable projectTable)
		{
			// Must run first, because the columns whose headers are set below are created here.
			this.InitializeComponent();
			this.mProjectTable = projectTable;

			// 列の名称はレコードのプロパティ名
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(GraphicTableRecord));
			// Find with ignoreCase false needs the exact property names of GraphicTableRecord; an
			// unmatched name passes null to GetParameterName.
			this.dataGridViewTextBoxColumnNo.HeaderText = PropertyInputCheck.GetParameterName(properties.Find("RegistrationNo", false));
			this.dataGridViewTextBoxColumnName.HeaderText = PropertyInputCheck.GetParameterName(properties.Find("GraphicName", false));
			this.dataGridViewImageColumnGraphic.HeaderText = PropertyInputCheck.GetParameterName(properties.Find("Graphic", false));
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// テーブル情報
		/// </summary>
		public GraphicTable CurrentTable
		{
			// Fetched through the project table on every access rather than cached; the as cast
			// yields null when the loaded table is not a GraphicTable.
			get { return this.mProjectTable.GetTable() as GraphicTable; }
		}
		#endregion

		#region イベント
		/// <summary>
		/// フォームロードイベント。
		/// </summary>
		private void GraphicTableEntryDialog_Load(object sender, EventArgs e)
		{
			try
			{
				string title = this.mProjectTable.ToString();
				if (!string.IsNullOrEmpty(title))
				{
					// Puts the table's string form in front of the existing caption; an empty
					// string leaves the caption unchanged.
					this.Text = title + " - " + this.Text;
				}
				this.RefreshGrid();
				// The warning comes after the grid is filled; editing is still allowed, and
				// FormClosing then offers only to discard the changes.
				if (this.mProjectTable.ReadOnly)
				{
					MessageBox.Show(MessageString.FileReadOnlyWarning, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch (Exception ex)
			{
				// A load failure is only reported, so the form still opens.
				ShowError(ex);
			}
		}

		/// <summary>
		/// キーが押されたときのイベント (Ctrl+Z: 元に戻す、Ctrl+Y: やり直す、Delete: 行のクリア)。
		/// </summary>
		private void GraphicTableEntryDialog_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// While a cell is being edited the keys belong to the editor; for example Delete
				// removes text instead of clearing rows. KeyPreview lets the form see keys first,
				// which makes this check necessary.
				if (this.dataGridViewTable.EditingControl != null)
				{
					return;
				}
				if (e.Control && e.KeyCode == Keys.Z)
				{
					this.Undo();
				}
				else if (e.Control && e.KeyCode == Keys.Y)
				{
					this.Redo();
				}
				else if (e.KeyCode == Keys.Delete)
				{
					// Delete clears the records of the selected rows rather than removing the
					// rows.
					this.ClearRows();
				}
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}

		/// <summary>
		/// フォームクローズ中のイベント。変更があれば保存するかを確認します。
		/// </summary>
		private void GraphicTableEntryDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// If closing has already been cancelled, no prompt is shown.
				if (e.Cancel)
				{
					return;
				}
				// 編集中の値を確定 (不正な値なら閉じない)
				if (this.dataGridViewTable.EditingControl != null && !this.dataGridViewTable.EndEditWithValidating())
				{
					e.Cancel = true;
					return;
				}
				// Defaults to No, which overrides the close button's OK; only a successful save
				// below changes it to Yes, so the caller can tell whether the table was saved.
				this.DialogResult = DialogResult.No;
				// An unchanged table closes without asking.
				if (!this.CurrentTable.IsChanged)
				{
					return;
				}

				// 読み取り専用のファイルは保存できないため、破棄してよいか確認する
				if (this.mProjectTable.ReadOnly)
				{
					// The default button is Cancel; OK closes and drops the changes, Cancel keeps
					// the form open.
					DialogResult discard = MessageBox.Show(MessageString.FileReadOnlyResult, Properties.Settings.Default.ApplicationTitle,
						MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
					e.Cancel = (discard != DialogResult.OK);
					return;
				}

				DialogResult result = MessageBox.Show(MessageString.SaveChangeToGraphicTable, Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					// Save returns false on a failed check, a cancelled prompt or a failed project
					// save, and the form then stays open.
					if (this.Save())
					{
						this.DialogResult = DialogResult.Yes;
					}
					else
					{
						e.Cancel = true;
					}
				}
				else if (result == DialogResult.No)
				{
					// 未保存なら、データ削除
					if (!this.mProjectTable.IsSaved)
					{
						// Only a never-saved table loses its reference here; a saved one is
						// released in FormClosed instead.
						this.mProjectTable.TableReference = null;
					}
				}
				else
				{
					// Cancel in the Yes/No/Cancel prompt keeps the form open.
					e.Cancel = true;
				}
			}
			catch (Exception ex)
			{
				ShowError(ex);
				// Any exception while closing keeps the form open, so no step is skipped after a
				// failure.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// フォームクローズ後のイベント。保存済みなら、テーブル参照を解放します (次に開くときはファイルから読みます)。
		/// </summary>
		private void GraphicTableEntryDialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (this.mProjectTable.IsSaved)
			{
				// Runs after every close, whichever answer was given, for tables that have been
				// saved at least once.
				this.mProjectTable.TableReference = null;
			}
		}

		/// <summary>
		/// セルの入力状態確定前。入力値を検査してテーブルに登録します。
		/// </summary>
		private void dataGridViewTable_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			DataGridViewCell editingCell = this.dataGridViewTable[e.ColumnIndex, e.RowIndex];
			// Validation fires whenever focus leaves a cell; only a cell that was actually in edit
			// mode is parsed and stored.
			if (!editingCell.IsInEditMode)
			{
				return;
			}
			try
			{
				// SetCellValue throws for invalid input, and the exception's message is shown
				// below.
				this.SetCellValue(editingCell, Convert.ToString(e.FormattedValue, CultureInfo.InvariantCulture));
			}
			catch (Exception ex)
			{
				if (MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
				{
					// OK keeps the typed text for correction; Cancel reloads the stored value into
					// the editor. In both cases e.Cancel keeps the focus on the cell.
					this.dataGridViewTable.RefreshEdit();
				}
				e.Cancel = true;
			}
		}

		/// <summary>
		/// セルの入力状態確定後。行をテーブルの値で表示し直します。
		/// </summary>
		private void dataGridViewTable_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				// Redraws the row from the record, so the cell shows what the table holds rather
				// than the raw typed text.
				this.RefreshGrid(e.RowIndex);
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}

		/// <summary>
		/// セルのダブルクリック。グラフィックの列なら画像ファイルを選びます。
		/// </summary>
		private void dataGridViewTable_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Row -1 is the header row, and only the graphic column opens the file picker.
			if (e.RowIndex >= 0 && e.ColumnIndex == this.dataGridViewImageColumnGraphic.Index)
			{
				this.buttonGraphic_Click(sender, e);
			}
		}

		/// <summary>
		/// 列ヘッダーのクリック。登録No.またはグラフィック名で並べ替えます。
		/// </summary>
		private void dataGridViewTable_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				GraphicTable.SortTargets sortTarget;
				if (e.ColumnIndex == this.dataGridViewTextBoxColumnNo.Index)
				{
					sortTarget = GraphicTable.SortTargets.RegistrationNo;
				}
				else if (e.ColumnIndex == this.dataGridViewTextBoxColumnName.Index)
				{
					sortTarget = GraphicTable.SortTargets.GraphicName;
				}
				else
				{
					// Only the number and name columns can be sorted; clicks on the graphic header
					// do nothing.
					return;
				}
				// A pending edit is committed first; if it is rejected, no sort happens.
				if (this.dataGridViewTable.EditingControl != null && !this.dataGridViewTable.EndEditWithValidating())
				{
					return;
				}
				DataGridViewColumn sortedColumn = this.dataGridViewTable.Columns[e.ColumnIndex];
				DataGridViewSortState newSortState = new DataGridViewSortState();
				newSortState.Column = sortedColumn;
				// Toggles the direction: a first click sorts ascending, a second descending, and a
				// third ascending again.
				newSortState.Order = (sortedColumn.HeaderCell.SortGlyphDirection == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
				// Passes the top-left cell, or null for an empty grid, as the selection stored
				// with the sort.
				DataGridViewCell selectedCell = (this.dataGridViewTable.RowCount > 0) ? this.dataGridViewTable[0, 0] : null;
				// The old state is read from the glyphs before SetSortState overwrites them on the
				// next line; reversing these two calls would record the new state as the old one.
				this.CurrentTable.Sort(sortTarget, newSortState.Order, selectedCell, this.GetSortState(), newSortState);
				this.SetSortState(newSortState);
				this.RefreshGrid();
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}

		/// <summary>
		/// コンテキストメニューを開くとき。元に戻す・やり直すの状態を更新します。
		/// </summary>
		private void contextMenuStripTable_Opening(object sender, CancelEventArgs e)
		{
			// Recomputed each time the menu opens, so the items match the table's current undo and
			// redo state.
			this.toolStripMenuItemUndo.Enabled = this.CurrentTable.IsEnabledUndo;
			this.toolStripMenuItemRedo.Enabled = this.CurrentTable.IsEnabledRedo;
		}

		/// <summary>
		/// 元に戻すメニュー。
		/// </summary>
		private void toolStripMenuItemUndo_Click(object sender, EventArgs e)
		{
			try
			{
				this.Undo();
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}

		/// <summary>
		/// やり直すメニュー。
		/// </summary>
		private void toolStripMenuItemRedo_Click(object sender, EventArgs e)
		{
			try
			{
				this.Redo();
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}

		/// <summary>
		/// グラフィックボタン。選択行のグラフィックを画像ファイルから登録 (差し替え) します。
		/// </summary>
		private void buttonGraphic_Click(object sender, EventArgs e)
		{
			try
			{
				DataGridViewCell currentCell = this.dataGridViewTable.CurrentCell;
				// Does nothing without a current cell or when the pending edit is rejected.
				if (currentCell == null || (this.dataGridViewTable.EditingControl != null && !this.dataGridViewTable.EndEditWithValidating()))
				{
					return;
				}
				string fileName;
				using (OpenFileDialog dialog = new OpenFileDialog())
				{
					dialog.Title = Strings.TitleSelectBitmap;
					dialog.Filter = Strings.FilterImageFile;
					dialog.CheckFileExists = true;
					dialog.InitialDirectory = Properties.Settings.Default.GraphicInitialDirectory;
					dialog.RestoreDirectory = true;
					if (dialog.ShowDialog(this) != DialogResult.OK)
					{
						return;
					}
					// The chosen path is taken before the dialog is disposed.
					fileName = dialog.FileName;
				}
				this.SetGraphic(currentCell.RowIndex, fileName);
				// The remembered folder is updated only after SetGraphic succeeds, so a rejected
				// file leaves it unchanged.
				Properties.Settings.Default.GraphicInitialDirectory = Path.GetDirectoryName(fileName);
			}
			catch (Exception ex)
			{
				// Any failure, typically an unsupported image from SetGraphic, is shown as a
				// warning rather than an error.
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// 行挿入ボタン。選択行の位置に空のレコードを挿入します。
		/// </summary>
		private void buttonInsertRows_Click(object sender, EventArgs e)
		{
			try
			{
				List<GraphicTableRecord> records = new List<GraphicTableRecord>();
				List<DataGridViewRow> selectedRows = this.GetSelectedRows();
				foreach (DataGridViewRow row in selectedRows)
				{
					// Each new record gets the number of its row; for example, selected row
					// indices 1 and 4 give records 2 and 5.
					records.Add(new GraphicTableRecord(row.Index + 1));
				}
				// An empty new sort state clears the header glyphs, because inserting breaks any
				// sort order.
				DataGridViewSortState newSortState = new DataGridViewSortState();
				this.CurrentTable.InsertRecords(records, selectedRows, this.GetSortState(), newSortState);
				this.SetSortState(newSortState);
				this.RefreshGrid();
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}

		/// <summary>
		/// 行削除ボタン。選択行のレコードを削除し、後のレコードを詰めます。
		/// </summary>
		private void buttonDeleteRows_Click(object sender, EventArgs e)
		{
			try
			{
				GraphicTable table = this.CurrentTable;
				List<GraphicTableRecord> records = new List<GraphicTableRecord>();
				List<DataGridViewRow> selectedRows = this.GetSelectedRows();
				foreach (DataGridViewRow row in selectedRows)
				{
					// Collects the current record of each selected row in top-to-bottom order.
					records.Add(table.GetRecord(row.Index + 1));
				}
				// No sort states are passed or set here, so the header glyphs stay as they were.
				table.RemoveRecords(records, selectedRows);
				this.RefreshGrid();
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}

		/// <summary>
		/// エクスポートボタン。テーブルをファイル (とグラフィックのフォルダ) に書き出します。
		/// </summary>
		private void buttonExport_Click(object sender, EventArgs e)
		{
			try
			{
				string fileName;
				using (SaveFileDialog dialog = new SaveFileDialog())
				{
					PathUtils pathUtils = PathUtils.Default;
					// When the conversion yields ";" the first filter entry is the semicolon
					// variant; otherwise it is the comma variant. The filter also has a tab-text
					// entry and a graphic table entry, whose extension depends on whether this is
					// a preset table project.
					string delimiter = DelimiterTypeConverter.ConvertToString(DelimiterTypes.Comma, true);
					dialog.Filter = ((delimiter == ";") ? Strings.FilterSemicolonFile : Strings.FilterCommaFile)
						+ "|" + Strings.FilterTabTextFile
						+ "|" + string.Format(CultureInfo.InvariantCulture, Strings.FilterGraphicTableFile, pathUtils.GraphicTableExtension(this.mProjectTable.ProjectFinder.IsPresetTableProject));
					dialog.Title = Strings.TitleExportGraphicTable;
					dialog.InitialDirectory = SavingProjectHelper.GetInitialDirectory();
					dialog.RestoreDirectory = true;
					if (dialog.ShowDialog(this) != DialogResult.OK)
					{
						return;
					}
					// Called after OK and before FileName is read, so the path used includes the
					// selected extension.
					PathUtils.AddSelectedExtensionToSaveFileDialog(dialog);
					fileName = dialog.FileName;
				}
				if (!this.Export(fileName))
				{
					// False means the user declined to overwrite the image folder, so no
					// completion message is shown.
					return;
				}
				MessageBox.Show(MessageString.TableExportIsFinished, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}
		#endregion

		#region メソッド(内部)
		/// <summary>
		/// 行のグラフィックを画像ファイルから登録 (差し替え) します。
		/// </summary>
		/// <param name="rowIndex">行のインデックス</param>
		/// <param name="fileName">画像ファイル</param>
		private void SetGraphic(int rowIndex, string fileName)
		{
			GraphicTable table = this.CurrentTable;
			// Works on a clone, so the table's own record stays untouched until SetRecord.
			GraphicTableRecord changedRecord = (GraphicTableRecord)table.GetRecord(rowIndex + 1).Clone();
			try
			{
				// The bitmap is disposed at the end of this block, yet changedRecord.Graphic is
				// used afterwards, so the setter must keep its own converted image.
				using (Bitmap bitmap = new Bitmap(fileName))
				{
					// レコードには 2 値に変換して格納される
					changedRecord.Graphic = bitmap;
				}
			}
			catch (ArgumentException ex)
			{
				// An ArgumentException from the Bitmap constructor is rewrapped with the
				// unsupported-file message that the caller displays.
				throw new InvalidOperationException(ErrorMessage.NotSupportedFile, ex);
			}
			// Runs before SetRecord, so if it throws the table stays unchanged.
			table.CheckGraphic(changedRecord.Graphic, true);
			DataGridViewCell cell = this.dataGridViewTable[this.dataGridViewImageColumnGraphic.Index, rowIndex];
			// The same state is passed as old and new, because the graphic column cannot be sorted
			// and replacing a graphic keeps the order.
			table.SetRecord(changedRecord, cell, this.GetSortState(), this.GetSortState());
			this.RefreshGrid(rowIndex);
		}

		/// <summary>
		/// セル値を検査してテーブルに登録します。
		/// </summary>
		private void SetCellValue(DataGridViewCell editingCell, string inputValue)
		{
			GraphicTable table = this.CurrentTable;
			GraphicTableRecord record = table.GetRecord(editingCell.RowIndex + 1);
			GraphicTableRecord changedRecord = (GraphicTableRecord)record.Clone();
			// IsChanged is cleared on the copy, so afterwards it tells whether this edit altered
			// the record; if it did not, nothing is written to the table.
			changedRecord.IsChanged = false;
			// Any other editable column is the name column, since the graphic column is read-only.
			if (editingCell.ColumnIndex == this.dataGridViewTextBoxColumnNo.Index)
			{
				// Throws for invalid input; CellValidating catches it and keeps the cell in edit
				// mode.
				table.CheckRegistrationNo(inputValue, true);
				changedRecord.RegistrationNoString = inputValue;
			}
			else
			{
				table.CheckGraphicName(inputValue);
				changedRecord.GraphicName = inputValue;
			}
			if (changedRecord.IsChanged)
			{
				// 並べ替えた列を編集すると並び順は崩れる
				DataGridViewSortState oldSortState = this.GetSortState();
				// For example, with the grid sorted by name, editing a name clears the glyphs,
				// while editing a registration number keeps the name sort.
				DataGridViewSortState newSortState = (oldSortState.Column == editingCell.OwningColumn) ? new DataGridViewSortState() : oldSortState;
				table.SetRecord(changedRecord, editingCell, oldSortState, newSortState);
				this.SetSortState(newSortState);
			}
		}

		/// <summary>
		/// 選択行のレコードをクリアします。
		/// </summary>
		private void ClearRows()
		{
			GraphicTable table = this.CurrentTable;
			List<GraphicTableRecord> records = new List<GraphicTableRecord>();
			List<DataGridViewRow> selectedRows = this.GetSelectedRows();
			foreach (DataGridViewRow row in selectedRows)
			{
				GraphicTableRecord record = table.GetRecord(row.Index + 1);
				if (!record.IsEmpty)
				{
					// Empty records are skipped, but every selected row is still passed to
					// ClearRecords.
					records.Add(record);
				}
			}
			// Clearing resets the sort state, just as inserting does.
			DataGridViewSortState newSortState = new DataGridViewSortState();
			table.ClearRecords(records, selectedRows, this.GetSortState(), newSortState);
			this.SetSortState(newSortState);
			this.RefreshGrid();
		}

		/// <summary>
		/// 元に戻す。
		/// </summary>
		private void Undo()
		{
			// The guard makes Ctrl+Z a no-op when there is nothing to undo.
			if (this.CurrentTable.IsEnabledUndo)
			{
				GraphicTableUndoTransaction transaction = this.CurrentTable.Undo();
				// Rows are rebuilt first, so the selection restored next applies to the final set
				// of rows.
				this.RefreshGrid();
				this.SetTransactionState(transaction, true);
			}
		}

		/// <summary>
		/// やり直す。
		/// </summary>
		private void Redo()
		{
			if (this.CurrentTable.IsEnabledRedo)
			{
				GraphicTableUndoTransaction transaction = this.CurrentTable.Redo();
				this.RefreshGrid();
				this.SetTransactionState(transaction, false);
			}
		}

		/// <summary>
		/// 操作を元に戻した (やり直した) ときの選択とソート状態に移行します。
		/// </summary>
		private void SetTransactionState(GraphicTableUndoTransaction transaction, bool undo)
		{
			if (transaction == null)
			{
				// A null transaction leaves the selection and the glyphs as they are.
				return;
			}
			this.dataGridViewTable.ClearSelection();
			// A stored cell or row is used only if it still belongs to this grid; cells or rows
			// whose DataGridView differs are skipped.
			if (transaction.SelectedCell != null && transaction.SelectedCell.DataGridView == this.dataGridViewTable)
			{
				this.dataGridViewTable.CurrentCell = transaction.SelectedCell;
				transaction.SelectedCell.Selected = true;
			}
			else if (transaction.SelectedRows != null)
			{
				foreach (DataGridViewRow row in transaction.SelectedRows)
				{
					if (row.DataGridView == this.dataGridViewTable)
					{
						row.Selected = true;
					}
				}
			}
			// Undo returns to the state before the change; Redo applies the state after it.
			this.SetSortState(undo ? transaction.OldSortState : transaction.NewSortState);
		}

		/// <summary>
		/// 表をリフレッシュします。
		/// </summary>
		private void RefreshGrid()
		{
			GraphicTable table = this.CurrentTable;
			// For example, with RecordCountMax 100 and a highest record number of 120, the grid
			// shows 120 rows.
			int maxRecordNo = Math.Max(table.RecordCountMax, table.MaxRecordNo);
			// The grid has no data source, so setting RowCount adds or removes rows directly.
			this.dataGridViewTable.RowCount = maxRecordNo;
			for (int rowIndex = 0; rowIndex < maxRecordNo; rowIndex++)
			{
				this.RefreshGrid(rowIndex);
			}
		}

		/// <summary>
		/// 行をリフレッシュします。
		/// </summary>
		/// <param name="rowIndex">行のインデックス</param>
		private void RefreshGrid(int rowIndex)
		{
			GraphicTableRecord record = this.CurrentTable.GetRecord(rowIndex + 1);
			DataGridViewRow row = this.dataGridViewTable.Rows[rowIndex];
			// The row header shows the 1-based record number for that row.
			row.HeaderCell.Value = (rowIndex + 1).ToString(CultureInfo.InvariantCulture);
			row.Cells[this.dataGridViewTextBoxColumnNo.Index].Value = record.RegistrationNoString;
			row.Cells[this.dataGridViewTextBoxColumnName.Index].Value = record.GraphicName;
			// A record without a graphic shows the shared empty placeholder image.
			row.Cells[this.dataGridViewImageColumnGraphic.Index].Value = record.Graphic ?? GraphicTableRecord.EmptyGraphic;
		}

		/// <summary>
		/// 選択セルのある行を上から順に返します。
		/// </summary>
		private List<DataGridViewRow> GetSelectedRows()
		{
			List<DataGridViewRow> rows = new List<DataGridViewRow>();
			foreach (DataGridViewCell cell in this.dataGridViewTable.SelectedCells)
			{
				// SelectedCells holds one entry per cell, so each row is added only once.
				if (!rows.Contains(cell.OwningRow))
				{
					rows.Add(cell.OwningRow);
				}
			}
			// SelectedCells is not in row order, so the rows are sorted; for example, cells in
			// rows 3, 1, 3 give rows 1 and 3.
			rows.Sort((x, y) => x.Index - y.Index);
			return rows;
		}

		/// <summary>
		/// 現在のソート状態を取得します。
		/// </summary>
		private DataGridViewSortState GetSortState()
		{
			DataGridViewSortState state = new DataGridViewSortState();
			foreach (DataGridViewColumn column in this.dataGridViewTable.Columns)
			{
				// The first column with a glyph wins, and SetSortState never leaves more than one;
				// with no glyph the state's Column stays unset.
				if (column.HeaderCell.SortGlyphDirection != SortOrder.None)
				{
					state.Column = column;
					state.Order = column.HeaderCell.SortGlyphDirection;
					break;
				}
			}
			return state;
		}

		/// <summary>
		/// ソート状態を設定します。
		/// </summary>
		private void SetSortState(DataGridViewSortState sortState)
		{
			if (sortState == null)
			{
				// Null is ignored, so the current glyphs stay in place.
				return;
			}
			foreach (DataGridViewColumn column in this.dataGridViewTable.Columns)
			{
				// Every column that does not match gets no glyph, so a state whose Column matches
				// no grid column clears all of them.
				column.HeaderCell.SortGlyphDirection = (column == sortState.Column) ? sortState.Order : SortOrder.None;
			}
		}

		/// <summary>
		/// テーブルをファイルに書き出します。グラフィックのフォルダが既にあるときは上書きしてよいか確認します。
		/// </summary>
		/// <returns>書き出したときは true</returns>
		private bool Export(string fileName)
		{
			if (PathUtils.Default.GetReadableFileType(fileName) != PathUtils.FileTypes.GraphicTable)
			{
				// The image folder is checked only for the non-graphic-table formats, and its path
				// depends on the configured tool type.
				string imageDir = (LibraryConfiguration.Default.ToolType == ToolTypes.ELabeDesigner)
					? GraphicTable.GetExportedBitmapDirectoryPathElabe(fileName)
					: GraphicTable.GetExportedBitmapDirectoryPath(fileName);
				if (Directory.Exists(imageDir) && MessageBox.Show(MessageString.GraphicTableExportBitmapDirectoryExists, Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
				{
					return false;
				}
			}
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				this.CurrentTable.Export(fileName, this.mProjectTable.Name);
			}
			finally
			{
				// The wait cursor is restored even when Export throws.
				Cursor.Current = Cursors.Default;
			}
			return true;
		}

		/// <summary>
		/// テーブルを保存します。保存できたなら真。
		/// </summary>
		private bool Save()
		{
			GraphicTable table = this.CurrentTable;
			try
			{
				// An exception from this check is shown as a warning and stops the save.
				table.CheckRecordCount();
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			int invalidRecordNo = table.CheckDuplicateRegisterNo();
			if (invalidRecordNo != 0)
			{
				// Zero means there are no duplicates; otherwise the 1-based record number selects
				// its first cell, so for example 7 selects row index 6.
				this.dataGridViewTable.CurrentCell = this.dataGridViewTable[0, invalidRecordNo - 1];
				if (MessageBox.Show(MessageString.DuplicateTableRegistrationNo, Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
				{
					// OK goes on saving despite the duplicate registration numbers.
					return false;
				}
			}

			ProjectItemFinder finder = this.mProjectTable.ProjectFinder;
			Project project = finder.Project;
			bool existTable = false;
			foreach (ProjectTable projectTable in finder.Tables)
			{
				// Scans every project table to learn whether this table is already part of the
				// project.
				existTable = existTable || (projectTable == this.mProjectTable);
			}
			// 保存済みのプロジェクトにはテーブルだけを保存し、未保存のプロジェクトは確認してから全体を保存する
			if (!project.IsSaved && MessageBox.Show(MessageString.SaveProjectForGraphicTableFile, Properties.Settings.Default.ApplicationTitle,
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
			{
				// The project is left unchanged when the user declines to save it.
				return false;
			}
			if (!existTable)
			{
				// The table is added only after the confirmation above, so a cancel leaves the
				// project as it was.
				project.AddTable(this.mProjectTable, true);
			}
			if (project.IsSaved)
			{
				// A project already saved writes just this table.
				project.SaveTable(this.mProjectTable, true);
				return true;
			}
			// Saving succeeds only when SaveAll returns 0; the progress reporter is the owner when
			// it implements IProgress, otherwise null.
			return SavingProjectHelper.SaveAll(project, Project.SaveProjectType.ProjectFile, this.Owner as IProgress) == 0;
		}

		/// <summary>
		/// エラーを表示します。
		/// </summary>
		private static void ShowError(Exception ex)
		{
			// Used for unexpected failures; the input errors handled elsewhere are shown as
			// warnings instead.
			MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// コントロールを配置します。
		/// </summary>
		private void InitializeComponent()
		{
			this.dataGridViewTable = new DataGridViewEx();
			this.dataGridViewTextBoxColumnNo = new DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumnName = new DataGridViewTextBoxColumn();
			this.dataGridViewImageColumnGraphic = new DataGridViewImageColumn();
			this.contextMenuStripTable = new ContextMenuStrip();
			this.toolStripMenuItemUndo = new ToolStripMenuItem();
			this.toolStripMenuItemRedo = new ToolStripMenuItem();
			this.buttonGraphic = new Button();
			this.buttonInsertRows = new Button();
			this.buttonDeleteRows = new Button();
			this.buttonExport = new Button();
			this.buttonClose = new Button();
			((ISupportInitialize)this.dataGridViewTable).BeginInit();
			this.SuspendLayout();

			this.toolStripMenuItemUndo.Name = "toolStripMenuItemUndo";
			this.toolStripMenuItemUndo.Text = "toolStripMenuItemUndo";
			this.toolStripMenuItemUndo.Image = Properties.Resources.MenuUndo;
			this.toolStripMenuItemUndo.Click += new EventHandler(this.toolStripMenuItemUndo_Click);
			this.toolStripMenuItemRedo.Name = "toolStripMenuItemRedo";
			this.toolStripMenuItemRedo.Text = "toolStripMenuItemRedo";
			this.toolStripMenuItemRedo.Image = Properties.Resources.MenuRedo;
			this.toolStripMenuItemRedo.Click += new EventHandler(this.toolStripMenuItemRedo_Click);
			this.contextMenuStripTable.Name = "contextMenuStripTable";
			this.contextMenuStripTable.Items.AddRange(new ToolStripItem[] { this.toolStripMenuItemUndo, this.toolStripMenuItemRedo });
			this.contextMenuStripTable.Opening += new CancelEventHandler(this.contextMenuStripTable_Opening);

			this.dataGridViewTextBoxColumnNo.Name = "dataGridViewTextBoxColumnNo";
			this.dataGridViewTextBoxColumnNo.Width = 80;
			this.dataGridViewTextBoxColumnNo.SortMode = DataGridViewColumnSortMode.Programmatic;
			this.dataGridViewTextBoxColumnName.Name = "dataGridViewTextBoxColumnName";
			this.dataGridViewTextBoxColumnName.Width = 200;
			this.dataGridViewTextBoxColumnName.SortMode = DataGridViewColumnSortMode.Programmatic;
			this.dataGridViewImageColumnGraphic.Name = "dataGridViewImageColumnGraphic";
			this.dataGridViewImageColumnGraphic.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewImageColumnGraphic.ImageLayout = DataGridViewImageCellLayout.Zoom;
			this.dataGridViewImageColumnGraphic.ReadOnly = true;
			this.dataGridViewTable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.dataGridViewTable.Location = new Point(12, 12);
			this.dataGridViewTable.Size = new Size(600, 380);
			this.dataGridViewTable.Name = "dataGridViewTable";
			this.dataGridViewTable.AllowUserToAddRows = false;
			this.dataGridViewTable.AllowUserToDeleteRows = false;
			this.dataGridViewTable.RowTemplate.Height = 40;
			this.dataGridViewTable.Columns.AddRange(new DataGridViewColumn[] { this.dataGridViewTextBoxColumnNo, this.dataGridViewTextBoxColumnName, this.dataGridViewImageColumnGraphic });
			this.dataGridViewTable.ContextMenuStrip = this.contextMenuStripTable;
			this.dataGridViewTable.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridViewTable_CellValidating);
			this.dataGridViewTable.CellValidated += new DataGridViewCellEventHandler(this.dataGridViewTable_CellValidated);
			this.dataGridViewTable.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewTable_CellDoubleClick);
			this.dataGridViewTable.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridViewTable_ColumnHeaderMouseClick);

			Button[] buttons = { this.buttonGraphic, this.buttonInsertRows, this.buttonDeleteRows, this.buttonExport, this.buttonClose };
			string[] names = { "buttonGraphic", "buttonInsertRows", "buttonDeleteRows", "buttonExport", "buttonClose" };
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				buttons[i].Location = new Point(12 + i * 120, 404);
				buttons[i].Size = new Size(112, 25);
				buttons[i].Name = names[i];
				buttons[i].Text = names[i];
				buttons[i].TabIndex = i + 1;
			}
			this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonClose.DialogResult = DialogResult.OK;
			this.buttonGraphic.Click += new EventHandler(this.buttonGraphic_Click);
			this.buttonInsertRows.Click += new EventHandler(this.buttonInsertRows_Click);
			this.buttonDeleteRows.Click += new EventHandler(this.buttonDeleteRows_Click);
			this.buttonExport.Click += new EventHandler(this.buttonExport_Click);

			this.ClientSize = new Size(624, 441);
			this.Controls.Add(this.dataGridViewTable);
			this.Controls.AddRange(buttons);
			this.KeyPreview = true;
			this.MinimizeBox = false;
			this.Name = "GraphicTableEntryDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "GraphicTableEntryDialog";
			this.Load += new EventHandler(this.GraphicTableEntryDialog_Load);
			this.KeyDown += new KeyEventHandler(this.GraphicTableEntryDialog_KeyDown);
			this.FormClosing += new FormClosingEventHandler(this.GraphicTableEntryDialog_FormClosing);
			this.FormClosed += new FormClosedEventHandler(this.GraphicTableEntryDialog_FormClosed);
			((ISupportInitialize)this.dataGridViewTable).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
