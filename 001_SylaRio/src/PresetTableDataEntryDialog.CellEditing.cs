/*
 * Handles cell-level editing of the preset table grid in two layouts. In List mode each grid row
 * is a data record and each column is a field. In Page mode one record (the bindingSource
 * position) is shown with its fields laid out as grid rows. The handlers validate edited values,
 * run the search-barcode check and remove per-cell entries from mImportErrorDictionary once a
 * value changes. They also attach field-specific editors and key filters when an editor opens, and
 * switch the IME off for numeric columns. The delivery-destination dialog writes a comma-joined
 * store list into an existing cell or appends it as a new record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Projects;
using SylaRio.Language;
using SylaRio.CustomDataGrid;
using LorveVelEmu.GridTextEx;
using System.Linq;
using DalleTro.PrinterInfos;
namespace SylaRio
{
	/// <summary>
	/// プリセットデータ・ヘッダデータ入力ダイアログ
	/// </summary>
	public partial class PresetTableDataEntryDialog : Form,ISearchReplace
	{
		/// <summary>
		/// Opens the delivery-destination picker for the clicked cell and writes its choice back in
		/// the way the current input mode needs.
		/// </summary>
		private void showPresetTableDataEntryDeliveryDestinationDialog(DataGridViewCellEventArgs e)
		{
			// The cell is captured before the dialog opens; its formatted text seeds the dialog,
			// and in Page mode its row index later picks the field.
			DataGridViewCell cell = dataGridViewPresetTableData[e.ColumnIndex, e.RowIndex];
			DataTable dt = PresetTableDataTable;
			// With no data table or preset table loaded there is nothing to write into, so the
			// dialog is not shown at all.
			if (dt == null || mPresetTable == null)
			{
				return;
			}
			
			PresetTableDefinition definition;
			// The delivery-destination definition is used only in the List new-row path, to name
			// the column that the new DataRow receives the string in.
			definition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.DeliveryDestination);
	
			String str;
			PresetTableDataEntryDeliveryDestinationDialog dialog;
			dialog = new PresetTableDataEntryDeliveryDestinationDialog(mProjectPresetTable.ProjectFinder,(String) cell.FormattedValue);
			
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				List<int> storeTableNumberList;
				// The dialog result is a list of store table numbers; a null or empty list means
				// no particular store was picked.
				storeTableNumberList = dialog.result();
				
				// The numbers are turned into strings and joined with commas in list order. For
				// example, [3, 5] gives Convart(3) + "," + Convart(5). A null or empty list falls
				// to the else branch and stores the all-stores text instead.
				if (storeTableNumberList != null
				    && storeTableNumberList.Count > 0)
				{
					str = ConvartStoreTableNumberToStoreTableStrings(storeTableNumberList[0]);
					
					for (int i = 1; i < storeTableNumberList.Count; i ++)
					{
						str = str  + "," + ConvartStoreTableNumberToStoreTableStrings(storeTableNumberList[i]);
					}
				}
				else
				{
					str = Strings.PresetTableTargetAllStoreTable;
					
				}

				switch (this.InputMode)
				{
					case PresetTableDataInputModes.List:
						// An existing record is edited in place and its import error flag for this
						// cell is cleared. The early return skips the record-count check and
						// UpdateMenu, which only the new-row path needs.
						if (!(dataGridViewPresetTableData.CurrentRow.IsNewRow))
						{
							this.dataGridViewPresetTableData[e.ColumnIndex, e.RowIndex].Value = str;

							// ImportErrorDictionaryの個別削除
							deleteErrorDictionary(cell);

							return;
						}
						
						bool error;
						error = false;
						
						DataRow newRow;
						// On the new-row placeholder a detached DataRow is built first, so a value
						// the column rejects can be reported before anything is added to the
						// table.
						newRow = dt.NewRow();
						
						try
						{
							// Assigning a value the column cannot hold raises ArgumentException.
							// This is turned into a flag instead of ending the method, so the user
							// gets to choose.
							newRow[definition.Name] = str;
						}
						catch (ArgumentException)
						{
							error = true;
						}
						
						// OK goes on and inserts the row even though the assignment failed; only
						// Cancel abandons the new record.
						if (error)
						{
							DialogResult result2 = MessageBox.Show(ErrorMessage.InvalidPresetPasteData, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
							if (result2 == DialogResult.Cancel)
							{
								return;
							}
						}
						
						int recordCountMax;
						recordCountMax = this.RecordCountMax;
						
						int allDateCountResult;
						// When the grid shows the new-row placeholder, that placeholder is not a
						// record and is left out of the count.
						if (this.dataGridViewPresetTableData.AllowUserToAddRows)
						{
							allDateCountResult = this.dataGridViewPresetTableData.Rows.Count - 1;
						}
						else
						{
							allDateCountResult = this.dataGridViewPresetTableData.Rows.Count;
						}

						int allDateCount;
						// Counts the record about to be added. For example, with
						// AllowUserToAddRows and 6 grid rows, there are 5 records and allDateCount
						// is 6; with RecordCountMax 5 the insert is refused. A maximum of 0 or
						// less sets no limit.
						allDateCount = allDateCountResult + 1;

						if (recordCountMax > 0
						    && recordCountMax < allDateCount)
						{
							string message;
							message = String.Format(CultureInfo.InvariantCulture,
							                        SylaRio.Language.ErrorMessage.PastedPresetTableDataCountExceedsMax,
							                        recordCountMax);
							MessageBox.Show(message,
							                Properties.Settings.Default.ApplicationTitle,
							                MessageBoxButtons.OK,
							                MessageBoxIcon.Warning);
							return;
						}
						
						// The grid is cleared before the table is changed. SetDataToGrid runs in
						// finally so the grid is rebound even if InsertAt throws.
						ClearListData();// dataGridViewPresetTableDataの中身をクリア
						
						try
						{
							// Inserting at index Rows.Count appends the new record after all
							// existing ones.
							dt.Rows.InsertAt(newRow, dt.Rows.Count);
							
						}
						finally
						{
							SetDataToGrid();
						}
						
						UpdateMenu();
						
						break;
						
					case PresetTableDataInputModes.Page:
						
						int editPosition;
						// In Page mode grid rows are fields, so the cell's row index is the field
						// position used to index the current DataRowView.
						editPosition = cell.RowIndex;
						
						int currentPosition;
						currentPosition = this.bindingSource.Position;
						
						DataRowView sel;
						sel = this.bindingSource.Current as DataRowView;
						object focusValue;
						focusValue = this.dataGridViewPresetTableData[cell.ColumnIndex, cell.RowIndex].Value;
						String formatVal;
						formatVal = Convert.ToString(focusValue, CultureInfo.InvariantCulture);
						Boolean changeVal;
						// The new text is compared with the cell's current value as an
						// invariant-culture string. The record and the current cell are written
						// only when they differ, while BeginEdit/EndEdit still bracket the record
						// either way.
						changeVal = str != formatVal;
							
						
						if (sel != null)
						{
							sel.BeginEdit();
							if (changeVal)
							{
								sel[editPosition] = str;
								this.dataGridViewPresetTableData.CurrentCell.Value = str;
							}
							sel.EndEdit();
						}
						
						// Repaints the page cell colours for the record position read before the
						// edit.
						UpdatePageCellColor(currentPosition);
						
						break;
					default:
						break;
				}
				
			}
		}
		// DataGridViewCell（セル内容を検証する。）
		private void dataGridViewPresetTableData_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Validates a cell only while it is in edit mode. Before that it records the record's
			// search barcode in mLastSearchBarcode, which is null when no record is found.
			try
			{
				DataGridViewCell editingCell;
				editingCell = this.dataGridViewPresetTableData[e.ColumnIndex, e.RowIndex];
				
				
				// Validation also fires when focus just passes through a cell; cells not being
				// edited are skipped so only typed values are checked.
				if (!(editingCell.IsInEditMode))
				{
					return;
				}

				if (mPresetTable == null)
				{
					return;
				}
				
				DataRowView drw;
				
				// Finds the record being edited. In List mode this is the grid row's bound item;
				// in Page mode it is the bindingSource's current record, because all grid rows
				// belong to that one record.
				switch (this.InputMode)
				{
					case PresetTableDataInputModes.List:	// リスト表示の場合
						drw = this.dataGridViewPresetTableData.Rows[editingCell.RowIndex].DataBoundItem as DataRowView;
						break;
					case PresetTableDataInputModes.Page:	// ページ表示の場合
						drw = this.bindingSource.Current as DataRowView;
						break;
					default:
						drw = null;
						break;
				}
				
				if (drw == null)
				{
					this.mLastSearchBarcode = null;
				}else{
					this.mLastSearchBarcode = mPresetTable.GetSearchBarcodeString(drw.Row, null);
				}
				
				String value;
				value = Convert.ToString(e.FormattedValue, CultureInfo.InvariantCulture);
				// Any exception in this block, from ValidateCell or elsewhere, lands in the catch
				// and cancels the edit. The import error entry for the cell is removed only after
				// validation finishes without an exception, and only if the text changed.
				ValidateCell(editingCell, value, true);
				
				// ImportErrorDictionaryの個別削除
				deleteErrorDictionaryCheckInputValueChanege(editingCell, e);
			}
			catch (Exception ex)
			{
				DialogResult result;
				// Both buttons keep the cell in edit mode through e.Cancel. OK leaves the rejected
				// text in the editor for correction. Cancel calls RefreshEdit, which reloads the
				// editor from the cell's stored value.
				result = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				
				if (result == DialogResult.Cancel)
				{
					// ダイアログの処理を終了して直前に編集した値に復元
					this.dataGridViewPresetTableData.RefreshEdit();
					
					// When the editor is a combo box, the layout-number combo setup is applied
					// again and its text selected, so the restored value is ready to be retyped.
					ComboBox cb = this.dataGridViewPresetTableData.EditingControl as ComboBox;
					if (cb != null)
					{
						EditingComboBoxLayoutNoShowing(cb);
						cb.SelectAll();
					}
				}
				
				e.Cancel = true;
				return;
			}
		}
		
		/// <summary>
		/// ImportErrorDictionaryの個別削除
		/// </summary>
		/// <param name="editingCell"></param>
		/// <param name="e"></param>
		private void deleteErrorDictionaryCheckInputValueChanege(DataGridViewCell editingCell, DataGridViewCellValidatingEventArgs e)
		{
			// 変更前の値
			string editingCellStr = null;
			// 変更後の値
			string eStr = null;
			
			// Both values are compared as invariant-culture strings. Typing "12" over "12"
			// therefore leaves the cell's import error flag in place; only a changed text removes
			// it.
			editingCellStr = Convert.ToString(editingCell.FormattedValue, CultureInfo.InvariantCulture);
			eStr = Convert.ToString(e.FormattedValue, CultureInfo.InvariantCulture);
			
			// 値が変わっている場合はエラー情報を削除する
			// 値が変わっていない場合は削除しない
			if (!eStr.Equals(editingCellStr))
			{
				this.deleteErrorDictionary(editingCell);
			}
		}
		
		/// <summary>
		/// mImportErrorDictionary maps a record index to the list of field indexes flagged by
		/// import. This removes the entry for one cell. In List mode the key is the grid row and
		/// the entry is the grid column; in Page mode the key is the binding position and the entry
		/// is the grid row, because grid rows are fields there.
		/// </summary>
		private void deleteErrorDictionary(DataGridViewCell editingCell)
		{
			switch (InputMode)
			{
				case PresetTableDataInputModes.List:
					// addressの取得
					List<int> addressList = new List<int>();

					if (mImportErrorDictionary.ContainsKey(editingCell.RowIndex))
					{
						addressList = mImportErrorDictionary[editingCell.RowIndex];
						// A cell that was never flagged leaves the dictionary unchanged.
						if (!addressList.Contains(editingCell.ColumnIndex))
						{
							return;
						}
						// When the cell is the record's last flagged field, the whole key is
						// removed, so this method never leaves an empty list behind. For example,
						// row 4 with [1, 3]: editing column 3 leaves [1], then editing column 1
						// removes key 4.
						if (addressList.Count == 1) {
							// ImportErrorDictionaryの要素を削除
							mImportErrorDictionary.Remove(editingCell.RowIndex);
						} else {
							// ImportErrorに登録してあるエラー一覧のList配列からAddressを削除
							addressList.Remove(editingCell.ColumnIndex);
							mImportErrorDictionary[editingCell.RowIndex] = addressList;
						}
					}
					break;
				case PresetTableDataInputModes.Page:
					// addressの取得
					List<int> caddressList = new List<int>();
					
					int cPosition = bindingSource.Position;
					// Position is -1 when the binding source has no current record, and there is
					// no key to look up.
					if (cPosition < 0) {
						return;
					}
					
					if (mImportErrorDictionary.ContainsKey(cPosition))
					{
						caddressList = mImportErrorDictionary[cPosition];
						if (!caddressList.Contains(editingCell.RowIndex))
						{
							return;
						}
						if (caddressList.Count == 1) {
							// ImportErrorDictionaryの要素を削除
							mImportErrorDictionary.Remove(cPosition);
						} else {
							// ImportErrorに登録してあるエラー一覧のList配列からAddressを削除
							caddressList.Remove(editingCell.RowIndex);
							mImportErrorDictionary[cPosition] = caddressList;
						}
						// Only Page mode repaints the cell colours here; the List path changes the
						// dictionary without a repaint.
						UpdatePageCellColor(cPosition);
					}
					break;
			}
		}
		
		// DataGridViewCell（値の検証が成功した後にｲﾍﾞﾝﾄをﾄﾘｶﾞｰする。）
		private void dataGridViewPresetTableData_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
			// After a value has been validated, runs the search-barcode check when the edited
			// field is the search barcode column. Errors are only reported, because this event
			// cannot cancel the edit.
			try{
				if (!dataGridViewPresetTableData[e.ColumnIndex, e.RowIndex].IsInEditMode)
				{
					return;
				}
				if (mPresetTable == null)
				{
					return;
				}
				
				String value;

				// Ends the edit before the record is read, so the search barcode built from
				// drw.Row reflects the value just entered.
				dataGridViewPresetTableData.EndEdit();

				DataRowView drw;
				
				string[] colNmChk = new string[0];
				
				switch (this.InputMode)
				{
					case PresetTableDataInputModes.List:
						drw = this.dataGridViewPresetTableData.Rows[e.RowIndex].DataBoundItem as DataRowView;
						// colNmChk holds the edited field's name. List mode takes the grid
						// column's Name. Page mode takes the DataTable column at e.RowIndex,
						// because each grid row there is a field.
						colNmChk = new string[1] { dataGridViewPresetTableData.Columns[e.ColumnIndex].Name };
						break;
					case PresetTableDataInputModes.Page:
						drw = this.bindingSource.Current as DataRowView;
						DataView dv = bindingSource.DataSource as DataView;
						colNmChk = new string[1] { dv.Table.Columns[e.RowIndex].ColumnName };
						break;
					default:
						drw = null;
						break;
				}

				if (drw == null)
				{
					return;
				}

				//SearchBarcodeを別画面で修正してOKボタンを押下した時にValidatedが走りバーコード検索範囲チェックが走るように修正
				//検索バーコードが変更になった時はバリデートを追加する
				
				value = this.mPresetTable.GetSearchBarcodeString(drw.Row, null);

				// Picks the name of the search barcode column. Without the interchangeable mode
				// flag it is the table's single barcode search definition; with it, the name
				// depends on the record and mSelectedLayout. The name stays empty when no
				// definition is found, which then matches no column name.
				String strdrdefNm = "";// DefinitionTypeを検索バーコードに変更した場合、エラーが出るように変更

				if(!mPresetTable.ProjectFinder.IsSearchBarcodeModeInterchangeableFItoolPRO){
					PresetTableDefinition tblDef = mPresetTable.GetBarocdeSearchDefinition();
					if(tblDef != null)	{
						strdrdefNm = tblDef.Name;
					}
				}
				else{
					strdrdefNm = mPresetTable.GetSearchBarcodeDefinitionNameString(drw.Row, mSelectedLayout);
				}

				bool isSearchBarcode = false;
				if(!string.IsNullOrEmpty(colNmChk[0]))
				{
					isSearchBarcode = (colNmChk[0] == strdrdefNm);
				}

				// CheckSearchBarcode runs only when the search barcode field was edited and the
				// record's barcode string is not empty. An exception from the check is shown as a
				// warning, and any other failure in this handler is shown as an error.
				if (isSearchBarcode && !string.IsNullOrEmpty(value))
				{
					string message = "";
					try
					{
						mPresetTable.CheckSearchBarcode(null, drw.Row, null, out message);
					}
					catch (Exception checkEx)
					{
						MessageBox.Show(checkEx.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}catch(Exception ex){
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		// DataGridViewCell（セルの編集終了）
		private void dataGridViewPresetTableData_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// In List mode only, refreshes the record count when the last record was edited, then
			// adjusts that grid row's height to its content.
			try{

				if (InputMode == PresetTableDataInputModes.List)
				{
					if (dataGridViewPresetTableData.AllowUserToAddRows)
					{
						// データ登録件数を更新
						if((dataGridViewPresetTableData.Rows.Count - 2) == e.RowIndex){
							this.UpdateRecordCount();
						}
					}
					
					// セル高さ設定の自動調整
					AutoResizeRowHeightListData(dataGridViewPresetTableData.Rows[e.RowIndex]);
				}
			}catch(Exception ex){
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// Attaches or detaches the validating, validated and content-click handlers as a group.
		/// Each true call adds another subscription, so calls must alternate to keep one handler
		/// per event. Removing with a new delegate works because delegates to the same method on
		/// the same instance compare equal.
		/// </summary>
		private void EnableCellValidating(Boolean enable)
		{
			if (enable)
			{
				this.dataGridViewPresetTableData.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridViewPresetTableData_CellValidating);
				this.dataGridViewPresetTableData.CellValidated += new DataGridViewCellEventHandler(this.dataGridViewPresetTableData_CellValidated);
				this.dataGridViewPresetTableData.CellContentClick += new DataGridViewCellEventHandler(this.dataGridViewPresetTableData_CellContentClick);
			}
			else
			{
				this.dataGridViewPresetTableData.CellValidating -= new DataGridViewCellValidatingEventHandler(this.dataGridViewPresetTableData_CellValidating);
				this.dataGridViewPresetTableData.CellValidated -= new DataGridViewCellEventHandler(this.dataGridViewPresetTableData_CellValidated);
				this.dataGridViewPresetTableData.CellContentClick -= new DataGridViewCellEventHandler(this.dataGridViewPresetTableData_CellContentClick);
			}
		}
		/// <summary>
		/// Runs each time the grid shows an editor. It configures the editor for the field's
		/// definition type: key filters for the preset number and name, combo box setup for the
		/// layout, category and container fields, and the starting date for the calendar fields.
		/// </summary>
		private void dataGridViewPresetTableData_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			try{
				int columnIndex;
				int rowIndex;
				DataView dv;
				DataRowView drw;
				
				if (mPresetTable == null)
				{
					return;
				}
				
				TextBox textBoxEditingControl;
				textBoxEditingControl = e.Control as TextBox;
				
                // A DataGridViewTextExEditingControl is not itself a TextBox. Its inner TextBox is
                // used so the same key handlers can be attached to it.
                if (textBoxEditingControl == null)
                {
                	DataGridViewTextExEditingControl dumyEditingControl;
                	dumyEditingControl = e.Control as DataGridViewTextExEditingControl;
                	
                    if (dumyEditingControl != null)
                    {
                        textBoxEditingControl = dumyEditingControl.TextBox;
                    }
                }
                
				ComboBox comboBoxEditingControl;
				comboBoxEditingControl = e.Control as ComboBox;
				
				CalendarEditingControl calendarEditingControl;
				calendarEditingControl = e.Control as CalendarEditingControl;
				
				if (textBoxEditingControl != null)
				{
					// The grid can reuse one editing control for different cells, so all key
					// handlers are removed first. The switch below then adds back only those for
					// the current field. Removing a handler that was never attached has no effect.
					textBoxEditingControl.KeyPress -= new KeyPressEventHandler(DataGridViewTextBoxEditingControlPresetNo_KeyPress);
					textBoxEditingControl.PreviewKeyDown -= new PreviewKeyDownEventHandler(DataGridViewTextBoxEditingControlPresetName_PreviewKeyDown);
					textBoxEditingControl.KeyDown -= new KeyEventHandler(DataGridViewTextBoxEditingControlPresetName_KeyDown);
					textBoxEditingControl.KeyPress -= new KeyPressEventHandler(DataGridViewTextBoxEditingControlPresetName_KeyPress);
					textBoxEditingControl.TextChanged -= new EventHandler(DataGridViewTextBoxEditingControlPresetName_TextChanged);
				}
				
				// columnIndex is used as a position in AllDefinitions and rowIndex as the record
				// index. List mode takes them from the current cell's column and row. Page mode
				// takes the field from the grid row and the record from the binding position.
				switch (this.InputMode)
				{
					case PresetTableDataInputModes.List:
						columnIndex = dataGridViewPresetTableData.CurrentCell.ColumnIndex;
						rowIndex = dataGridViewPresetTableData.CurrentCell.RowIndex;
						
						dv = dataGridViewPresetTableData.DataSource as DataView;
						drw = dataGridViewPresetTableData.Rows[dataGridViewPresetTableData.CurrentCell.RowIndex].DataBoundItem as DataRowView;
                        break;
					case PresetTableDataInputModes.Page:
						columnIndex = dataGridViewPresetTableData.CurrentCell.RowIndex;
						rowIndex = bindingSource.Position;
						
						dv = bindingSource.DataSource as DataView;
						drw = bindingSource.Current as DataRowView;
						break;
					default:
						columnIndex = -1;
						rowIndex = -1;
						dv = null;
						drw = null;
						break;
				}
                if (columnIndex >= 0)
                {
                    IList<PresetTableDefinition> definition = this.mPresetTable.AllDefinitions;
                    switch (definition[columnIndex].DefinitionType)
                    {
                        case PresetTableDefinitionTypes.PresetNo:   // 項目：プリセット№
                            this.EditingTextBoxPresetNoShowing(textBoxEditingControl);

                            if (textBoxEditingControl == null) break;
                            textBoxEditingControl.KeyPress += new KeyPressEventHandler(this.DataGridViewTextBoxEditingControlPresetNo_KeyPress);

                            break;
                        case PresetTableDefinitionTypes.PresetName: // 項目：プリセット名称
                            this.EditingTextBoxPresetNameShowing(textBoxEditingControl);

                            if (textBoxEditingControl == null) break;
                            textBoxEditingControl.PreviewKeyDown	    += new PreviewKeyDownEventHandler(this.DataGridViewTextBoxEditingControlPresetName_PreviewKeyDown);
                            textBoxEditingControl.KeyDown				+= new KeyEventHandler(this.DataGridViewTextBoxEditingControlPresetName_KeyDown);
                            textBoxEditingControl.KeyPress			    += new KeyPressEventHandler(this.DataGridViewTextBoxEditingControlPresetName_KeyPress);
                            textBoxEditingControl.TextChanged		    += new EventHandler(this.DataGridViewTextBoxEditingControlPresetName_TextChanged);

                            break;
                        case PresetTableDefinitionTypes.LayoutNo:     // 項目：レイアウト№
                            this.EditingComboBoxLayoutNoShowing(comboBoxEditingControl);

                            break;
                        // The three category levels share one combo setup. Each level passes its
                        // own key string, plus the list of already-chosen parent categories: none
                        // for the top level.
                        case PresetTableDefinitionTypes.CategoryLarge: // 項目：カテゴリ名
                            // カテゴリ名⇒ドロップダウンリスト
                            this.EditingComboBoxCategoryShowing(comboBoxEditingControl, null,
                                                                "{1AF9A465-81F9-4CA9-BFF3-C86AADA3CC5E}", dv, rowIndex);
                            break;
                        // Finds the large-category cell of the same record, resolves it as a
                        // one-level category path, and passes it as the single parent. The list
                        // holds null when that cell is empty or not found.
                        case PresetTableDefinitionTypes.CategoryMiddle: // 項目：カテゴリ群名
                            DataGridViewCell selectionCellName;
                            selectionCellName = this.dataGridViewPresetTableData.CurrentCell;
                            
                            DataGridViewCell categoryCell;
                            if (selectionCellName == null) categoryCell = null; else categoryCell = this.GetSearchCell(selectionCellName.RowIndex, selectionCellName.ColumnIndex, PresetTableDefinitionTypes.CategoryLarge);
                            
                            string categoryCellstr;
                            if (categoryCell == null) categoryCellstr = null; else categoryCellstr = Convert.ToString(categoryCell.Value);
                            
                            ProjectCategory topItem;
                            if (string.IsNullOrEmpty(categoryCellstr)) topItem = null; else topItem = this.mProject.GetCategory(new string[] { categoryCellstr });
                            
                            List<ProjectCategory> categories = new List<ProjectCategory>();
                            categories.Add(topItem);
                            
                            this.EditingComboBoxCategoryShowing(comboBoxEditingControl, categories,
                                                                "{8D7D59EC-A068-4955-8E5B-CE2746844AE0}", dv, rowIndex);
                            
                            break;
                        // Resolves both parent levels of the same record. For example, large "A"
                        // and middle "B" give GetCategory(["A"]) and GetCategory(["A","B"]). The
                        // middle level is looked up only when the large one was found and the
                        // middle text is not empty; otherwise that list slot is null.
                        case PresetTableDefinitionTypes.CategorySmall: // 項目：カテゴリ名 品名
                            DataGridViewCell selectionCellGunHinName;
                            selectionCellGunHinName = this.dataGridViewPresetTableData.CurrentCell;
                            
                            DataGridViewCell categoryCellGunHinName;
                            if (selectionCellGunHinName == null)
                            {
                            	categoryCellGunHinName = null;
                            }else{
                            	categoryCellGunHinName = this.GetSearchCell(selectionCellGunHinName.RowIndex, selectionCellGunHinName.ColumnIndex, PresetTableDefinitionTypes.CategoryLarge);
                            }

                            DataGridViewCell categoryCellForHin;
                            if(selectionCellGunHinName == null)
                            {
                            	categoryCellForHin = null;
                            }else{
                            	categoryCellForHin = this.GetSearchCell(selectionCellGunHinName.RowIndex, selectionCellGunHinName.ColumnIndex, PresetTableDefinitionTypes.CategoryMiddle);
                            }
                            
                            string categoryGunCellStr;
                            if (categoryCellGunHinName == null)
                            {
                            	categoryGunCellStr = null;
                            }else { 
                            	categoryGunCellStr = Convert.ToString(categoryCellGunHinName.Value);
                            }
                            
                            string categoryForHinStr;
                            if (categoryCellForHin == null)
                            {
                            	categoryForHinStr = null;
                            }else { 
                            	categoryForHinStr = Convert.ToString(categoryCellForHin.Value);
                            }
                            
                            ProjectCategory topItem2;
                            ProjectCategory selectedTopItemGun;
                            if (string.IsNullOrEmpty(categoryGunCellStr)) {
                            	topItem2 = null;
                            	selectedTopItemGun = null;
                            } else {
                            	topItem2 = this.mProject.GetCategory(new string[] { categoryGunCellStr });
                            }
                            
                            if (topItem2 == null || string.IsNullOrEmpty(categoryForHinStr)) {
                            	selectedTopItemGun = null;
                            } else {
                            	selectedTopItemGun = this.mProject.GetCategory(new string[] { categoryGunCellStr, categoryForHinStr });
                            }
                            
                            List<ProjectCategory> categories2 = new List<ProjectCategory>();
                            categories2.Add(topItem2);
                            categories2.Add(selectedTopItemGun);
                            
                            this.EditingComboBoxCategoryShowing(comboBoxEditingControl, categories2,
                                                                "{3E69DEDA-DAFD-46B5-A54B-0C383503999D}", dv, rowIndex);

                            break;

                        case PresetTableDefinitionTypes.ContainerMaster:	// ContainMasterのMasterRegNo
                            this.EditingComboBoxContainMastrerRegNoShowing(comboBoxEditingControl);
                            break;

                        //項目：配信日時専用のコントロールを当てる
                        case PresetTableDefinitionTypes.DeliveryStartDate:
                            // For a start-date field whose editor is not the calendar control, the
                            // whole handler returns at once.
                            if (calendarEditingControl == null) return;
                            // データがない場合は、現在日時を設定する。
                            if (drw == null)
                            {
                                calendarEditingControl.Checked = true;
                                calendarEditingControl.EditingControlFormattedValue = DateTime.Now;
                                calendarEditingControl.EditingControlValueChanged = true;
                                calendarEditingControl.EditingControlDataGridView.NotifyCurrentCellDirty(true);
                            }
                            else if (drw.Row[definition[columnIndex].Name] != System.DBNull.Value && drw.Row[definition[columnIndex].Name] != null && !string.IsNullOrEmpty((String)drw.Row[definition[columnIndex].Name]))
                            {
                                calendarEditingControl.EditingControlFormattedValue = DateTime.Parse((String)drw.Row[definition[columnIndex].Name]);
                                calendarEditingControl.EditingControlValueChanged = true;
                                calendarEditingControl.EditingControlDataGridView.NotifyCurrentCellDirty(true);
                            }
                            else
                            {
                                calendarEditingControl.Checked = true;
                                calendarEditingControl.EditingControlFormattedValue = DateTime.Now;
                                calendarEditingControl.EditingControlValueChanged = true;
                                calendarEditingControl.EditingControlDataGridView.NotifyCurrentCellDirty(true);
                            }
                            break;

                        //項目：配信人日時専用のコントロールを当てる
                        case PresetTableDefinitionTypes.DeliveryEndDate:
                            {
                                // The same early return applies to the end-date field.
                                if (calendarEditingControl == null) return;
                                // データがない場合は、日付の欄は現在日時になる。
                                if (drw == null)
                                {
                                    calendarEditingControl.Checked = true;
                                    calendarEditingControl.EditingControlFormattedValue = DateTime.Now;
                                    calendarEditingControl.EditingControlValueChanged = true;
                                    calendarEditingControl.EditingControlDataGridView.NotifyCurrentCellDirty(true);
                                }
                                else if (drw.Row[definition[columnIndex].Name] != System.DBNull.Value && drw.Row[definition[columnIndex].Name] != null && !string.IsNullOrEmpty((String)drw.Row[definition[columnIndex].Name]))
                                {
                                    calendarEditingControl.Checked = true;
                                    calendarEditingControl.EditingControlFormattedValue = DateTime.Parse((String)drw.Row[definition[columnIndex].Name]);
                                    calendarEditingControl.EditingControlValueChanged = true;
                                    calendarEditingControl.EditingControlDataGridView.NotifyCurrentCellDirty(true);
                                }
                                else if (drw.Row[definition[columnIndex - 1].Name] != System.DBNull.Value &&
                                         drw.Row[definition[columnIndex - 1].Name] != null &&
                                         !string.IsNullOrEmpty((String)drw.Row[definition[columnIndex - 1].Name]))
                                {
                                    calendarEditingControl.Checked = true;
                                    calendarEditingControl.EditingControlFormattedValue = DateTime.Parse((String)drw.Row[definition[columnIndex - 1].Name]);
                                    calendarEditingControl.EditingControlValueChanged = true;
                                    calendarEditingControl.EditingControlDataGridView.NotifyCurrentCellDirty(true);
                                }
                                else
                                {
                                    calendarEditingControl.Checked = true;
                                    calendarEditingControl.EditingControlFormattedValue = DateTime.Now;
                                    calendarEditingControl.EditingControlValueChanged = true;
                                    calendarEditingControl.EditingControlDataGridView.NotifyCurrentCellDirty(true);
                                }
                                break;
                            }
                        default:
                            break;
                    }
                }
			}catch(Exception ex){
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Limits the preset number editor to the number of digits in the device's maximum preset
		/// number. For example, a maximum of 9999 gives MaxLength 4.
		/// </summary>
		private void EditingTextBoxPresetNoShowing(TextBox textBoxEditingControl)
		{
			if (textBoxEditingControl == null)
			{
				return;
			}

			InputDeviceInfo inputDeviceInfo = this.mPresetTable.InputDeviceInfo;
			if (inputDeviceInfo == null)
			{
				// Without device info, MaxLength is set to 0, which a TextBox treats as having no
				// explicit limit.
				textBoxEditingControl.MaxLength = 0;
				return;
			}
			
			string presetNoMaxAsString = inputDeviceInfo.PresetTableInfo.PresetNoMax.ToString(CultureInfo.InvariantCulture);
			textBoxEditingControl.MaxLength = presetNoMaxAsString.Length;
		}
		
		/// <summary>
		/// Whether the column holds a number (preset number, layout number, container master
		/// registration number). A table without container masters has no such definition.
		/// </summary>
		private bool IsNumberColumn(string columnName)
		{
			// Returns true when the name matches the preset number, layout number or container
			// master definition. A definition the table lacks comes back null and is skipped.
			PresetTableDefinitionTypes[] numberTypes = new PresetTableDefinitionTypes[] {
				PresetTableDefinitionTypes.PresetNo, PresetTableDefinitionTypes.LayoutNo, PresetTableDefinitionTypes.ContainerMaster };
			foreach (PresetTableDefinitionTypes type in numberTypes)
			{
				PresetTableDefinition definition = this.mPresetTable.GetDefinition(type);
				if (definition != null && columnName == definition.Name)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// On entering a cell, number columns force the IME off and other columns restore the IME
		/// mode last saved by CellLeave.
		/// </summary>
		private void dataGridViewPresetTableData_CellEnter(object sender, DataGridViewCellEventArgs e)
		{
			String columnName;
			
			try
			{
				switch (this.InputMode)
				{
					case PresetTableDataInputModes.List:
						// List mode uses the column's DataPropertyName. Page mode uses the
						// DataTable column at index e.RowIndex, because grid rows are fields
						// there; with no DataView the name is empty and matches no number column.
						columnName = this.dataGridViewPresetTableData.Columns[e.ColumnIndex].DataPropertyName;
						break;
					case PresetTableDataInputModes.Page:
						DataView dv;
						dv = this.bindingSource.DataSource as DataView;
						
						DataTable dt;
						if (dv == null)
						{
							dt = null;
						}
						else
						{
							dt = dv.Table;
						}
						
						if (dt == null)
						{
							columnName = string.Empty;
						}
						else
						{
							columnName = dt.Columns[e.RowIndex].ColumnName;
						}

						break;
					default:
						columnName = null;
						break;
				}
				
				if (this.IsNumberColumn(columnName))
				{
					// IMEをOFFにする。
					this.dataGridViewPresetTableData.ImeMode = ImeMode.Off;
				}
				else
				{
					this.dataGridViewPresetTableData.ImeMode = this.mImeMode;
				}
			}catch(Exception ex){
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		
		/// <summary>
		/// On leaving a non-number column, remembers the IME mode for CellEnter to restore. The
		/// editing control's mode is preferred because typing may have changed it. Number columns
		/// are not saved, so their forced Off state does not carry over to text columns.
		/// </summary>
		private void dataGridViewPresetTableData_CellLeave(object sender, DataGridViewCellEventArgs e)
		{
			String columnName;
			
			try
			{
				switch (this.InputMode)
				{
					case PresetTableDataInputModes.List:
						columnName = this.dataGridViewPresetTableData.Columns[e.ColumnIndex].DataPropertyName;
						break;
					case PresetTableDataInputModes.Page:
						DataView dv;
						dv = this.bindingSource.DataSource as DataView;
						
						DataTable dt;
						if (dv == null)
						{
							dt = null;
						}
						else
						{
							dt = dv.Table;
						}
						
						if (dt == null)
						{
							columnName = string.Empty;
						}
						else
						{
							columnName = dt.Columns[e.RowIndex].ColumnName;
						}
						
						break;
					default:
						columnName = null;
						break;
				}
				
				if (!this.IsNumberColumn(columnName))
				{
					Control editingControl;
					editingControl = this.dataGridViewPresetTableData.EditingControl;
					
					if (editingControl == null)
					{
						mImeMode = this.dataGridViewPresetTableData.ImeMode;
					}
					else
					{
						mImeMode = editingControl.ImeMode;
					}
				}
			}catch(Exception ex){
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// Allows only ASCII digits, Backspace and the control characters for copy, paste, cut and
		/// undo in the preset number editor. Setting Handled drops every other character, including
		/// full-width digits.
		/// </summary>
		private void DataGridViewTextBoxEditingControlPresetNo_KeyPress(object sender, KeyPressEventArgs e)
		{
			try{
				switch (e.KeyChar)
				{
					case '\u0003':	// Ctrl+C
					case '\u0016':	// Ctrl+V
					case '\u0018':	// Ctrl+X
					case '\u001A':	// Ctrl+Z
					case (char) (int) System.Windows.Forms.Keys.Back:
					case '0':
					case '1':
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
						break;

					default:
						e.Handled = true;
						break;
				}
			}catch(Exception ex){
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		
		/// <summary>
		/// Escape on the preset name editor puts the record's search-name cell back to
		/// mInitialSearchName; the cell is found in the current row through GetSearchCell.
		/// </summary>
		private void DataGridViewTextBoxEditingControlPresetName_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			DataGridViewCell searchCell;
			
			try
			{
				if (e.KeyCode == Keys.Escape)
				{
					DataGridViewCell rc2;
					rc2 = this.dataGridViewPresetTableData.CurrentCell;

					if (rc2 == null) searchCell = null; else searchCell = this.GetSearchCell(rc2.RowIndex, rc2.ColumnIndex, PresetTableDefinitionTypes.SearchName);
					
					if (searchCell != null)
					{
						searchCell.Value = mInitialSearchName;
					}
				}
			}catch(Exception ex){
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Each key down clears mLayoutNameKana and the editor's Tag. The KeyPress handler then
		/// sets Tag again only for a printable character, so Tag holds the last character typed
		/// since the most recent key down.
		/// </summary>
		private void DataGridViewTextBoxEditingControlPresetName_KeyDown(object sender, KeyEventArgs e)
		{
			try{
				this.mLayoutNameKana = null;
				
				TextBox textBoxEditingControl;
				textBoxEditingControl = sender as TextBox;
				
				if (textBoxEditingControl != null)
				{
					textBoxEditingControl.Tag = null;
				}

			}catch(Exception ex){
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		
		/// <summary>
		/// A printable character is stored in Tag; a control character such as Backspace or Enter
		/// sets Tag to null.
		/// </summary>
		private void DataGridViewTextBoxEditingControlPresetName_KeyPress(object sender, KeyPressEventArgs e)
		{
			try{
				TextBox layoutEditingControl;
				layoutEditingControl = sender as TextBox;
				
				if (layoutEditingControl != null)
				{
					if (Char.IsControl(e.KeyChar))
					{
						layoutEditingControl.Tag = null;
					}
					else
					{
						layoutEditingControl.Tag = e.KeyChar;
					}
				}

			}catch(Exception ex){
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// Attached and detached with the other preset name handlers; it has an empty body.
		/// </summary>
		private void DataGridViewTextBoxEditingControlPresetName_TextChanged(object sender, EventArgs e)
		{
		}
	}
}
