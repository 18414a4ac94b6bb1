/*
 * Handles the grid, help and template events of the preset data entry dialog and keeps its
 * buttons, menus and record counter in step with the bound preset table. Most handlers branch on
 * InputMode. In list mode each grid row is a DataRow. In page mode the current record comes from
 * bindingSource and fields run down the rows. mUserRowHeights keeps list-mode row heights the user
 * set by hand, keyed by DataRow, and it must be remapped whenever the table is rebuilt, as the
 * header-click sort does. CellValidating captures a search barcode that CellValidated compares
 * against, and UpdateMenu is the shared refresh point after selection, sort and template changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
	public partial class PresetDataEntryDialog : Form, ISearchReplace
	{
#region イベントハンドラ

		// ヘルプメニュークリック時
		private void PresetDataEntryDialog_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			// Setting Cancel stops the form from switching to its built-in context-help mode, so
			// the title-bar help button opens the online help directly. As in every handler here,
			// a failure is shown in a message box instead of escaping the event.
			try
			{
				// オンラインヘルプ表示
				e.Cancel = true;
				ShowHelp();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// F1キー押下時（コンテキストヘルプ依頼）
		private void PresetDataEntryDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			// Marking the request handled stops it from being passed on after the online help has
			// been shown.
			try
			{
				// オンラインヘルプ表示
				hlpevent.Handled = true;
				ShowHelp();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// ヘルプボタンクリック時
		private void buttonHelp_Click(object sender, EventArgs e)
		{
			try
			{
				// オンラインヘルプ表示
				ShowHelp();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// テーブルの行削除前
		private void PresetDataTable_RowDeleting(object sender, DataRowChangeEventArgs e)
		{
			// Dropping the override before the row goes keeps the dictionary from holding deleted
			// rows. Removing a row that has no entry does nothing.
			try
			{
				// ユーザー設定行高さ辞書のデータを削除
				mUserRowHeights.Remove(e.Row);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// テンプレート選択変更時
		private void comboBoxTemplate_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// The apply button stays disabled until a template is chosen. A null selection, as set
			// after a cancelled or failed apply, disables it again.
			try
			{
				// テンプレートボタンの有効・無効を更新
				buttonTemplate.Enabled = (comboBoxTemplate.SelectedItem != null);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// データエラー発生時
		private void dataGridViewPresetData_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// 例外は発生させない
			e.ThrowException = false;
		}

		// 列ヘッダーマウスクリック時
		private void dataGridViewPresetData_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// 選択中セル
			Dictionary<DataRow, List<int>> preSelectedCells = new Dictionary<DataRow, List<int>>();

			// 入力モードチェック
			if (InputMode == PresetInputModes.Page)
			{
				// Header sorting is for list mode only. Page mode returns before any state is
				// touched.
				return;
			}

			try
			{
				// クリックした列
				DataGridViewColumn col = this.dataGridViewPresetData.Columns[e.ColumnIndex];

				// 降順・昇順
				string orderText;
				SortOrder sortOrder;
				// Toggle rule: only a column already showing Ascending flips to Descending. A
				// column showing None or Descending, including any column clicked for the first
				// time, becomes Ascending.
				if (col.HeaderCell.SortGlyphDirection == SortOrder.Ascending)
				{
					sortOrder = SortOrder.Descending;
					// DataPropertyName is the DataTable column the grid column is bound to, so the
					// text can go straight into DataTable.Select. For a bound name X it reads "X
					// DESC".
					orderText = string.Format(CultureInfo.InvariantCulture, "{0} DESC", col.DataPropertyName);
				}
				else
				{
					sortOrder = SortOrder.Ascending;
					orderText = string.Format(CultureInfo.InvariantCulture, "{0} ASC", col.DataPropertyName);
				}

				// 選択中のセル
				Dictionary<DataRow, List<int>> selectedCells = new Dictionary<DataRow, List<int>>();
				// The selection is recorded by DataRow rather than by grid index, because row
				// positions change once the table is re-sorted and rebound.
				foreach (DataGridViewCell cell in this.dataGridViewPresetData.SelectedCells)
				{
					// Grid rows whose index is at or past the table's row count have no table row
					// behind them and are skipped.
					if (cell.RowIndex < PresetDataTable.Rows.Count)
					{
						DataGridViewRow row = this.dataGridViewPresetData.Rows[cell.RowIndex];
						DataRow dataRow = (row.DataBoundItem as DataRowView)?.Row;
						if (dataRow != null)
						{
							List<int> selectedColumns;
							// One DataRow collects every selected column index, for example
							// columns 1 and 3 of the same row give a list of two entries.
							if (selectedCells.ContainsKey(dataRow))
							{
								selectedColumns = selectedCells[dataRow];
							}
							else
							{
								selectedColumns = new List<int>();
							}

							selectedColumns.Add(cell.ColumnIndex);
							selectedCells[dataRow] = selectedColumns;
						}
					}
				}

				// 編集中は処理中止
				if ((this.dataGridViewPresetData.EditingControl != null) && !this.dataGridViewPresetData.EndEditWithValidating())
				{
					// A pending edit that fails validation aborts the sort before the table is
					// touched. The finally block and UpdateMenu still run.
					return;
				}

				// リストデータをクリア
				ClearListData();

				// ビューを作り直して再ソート（ビューから新ビューを生成すると予約行がコピーできない）
				DataTable oldTable = PresetDataTable;
				// Clone copies only the schema and constraints, so the new table starts empty and
				// is filled in sorted order below.
				DataTable newTable = oldTable.Clone();
				DataRowCollection newRows = newTable.Rows;
				// With no filter, Select returns the current rows sorted by orderText. Rows in the
				// Deleted state are not among them, so they are not carried into the new table.
				DataRow[] oldRows = PresetDataTable.Select(null, orderText);
				Dictionary<DataRow, int> userHeights = new Dictionary<DataRow, int>();
				foreach (DataRow oldRow in oldRows)
				{
					// ImportRow keeps each row's RowState and original values, which CellPainting
					// uses to tint changed rows. The copy is appended last, so it is read back at
					// Count - 1.
					newTable.ImportRow(oldRow);
					DataRow newRow = newRows[newRows.Count - 1];

					// 予め保持しておいた選択しているセルを結合
					if (selectedCells.ContainsKey(oldRow))
					{
						preSelectedCells[newRow] = selectedCells[oldRow];
					}

					// Height overrides move from the old row object to its copy, because the
					// dictionary is keyed by row identity.
					if (mUserRowHeights.ContainsKey(oldRow))
					{
						userHeights[newRow] = mUserRowHeights[oldRow];
					}
				}

				// The table and the heights dictionary are replaced together, so every key in
				// mUserRowHeights belongs to the current table.
				PresetDataTable = newTable;
				mUserRowHeights = userHeights;

				// ソート方向保持
				mGridSortOrder = sortOrder;

				// 列インデックス保持
				mGridSortColumnIndex = e.ColumnIndex;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Rebinding happens only if the grid has no data source at this point.
				// SelectionChanged is detached so that clearing and restoring the selection does
				// not call UpdateMenu for every cell, and the inner finally reattaches it even if
				// rebinding throws.
				if (this.dataGridViewPresetData.DataSource == null)
				{
					this.dataGridViewPresetData.SelectionChanged -= dataGridViewPresetData_SelectionChanged;
					try
					{
						// 再描画
						SetDataToGrid();

						// 現在の選択をクリア
						foreach (DataGridViewCell cell in this.dataGridViewPresetData.SelectedCells)
						{
							// Rebinding leaves a default selection, which is cleared so that only
							// the recorded cells end up selected.
							cell.Selected = false;
						}

						// 再選択
						foreach (DataGridViewRow row in this.dataGridViewPresetData.Rows)
						{
							// Each new row is matched to its recorded columns. A row that had
							// columns 1 and 3 selected keeps columns 1 and 3 selected wherever the
							// sort places it.
							DataRow dataRow = (row.DataBoundItem as DataRowView)?.Row;
							if ((dataRow != null) && preSelectedCells.ContainsKey(dataRow))
							{
								foreach (int col in preSelectedCells[dataRow])
								{
									row.Cells[col].Selected = true;
								}
							}
						}
					}
					finally
					{
						// Reattached in a finally so that a failure during reselection cannot
						// leave menu updates permanently disconnected.
						this.dataGridViewPresetData.SelectionChanged += dataGridViewPresetData_SelectionChanged;
					}
				}
			}

			// メニュー更新
			UpdateMenu();
		}

		// 列幅変更時
		private void dataGridViewPresetData_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			// A change in column width can change the height each row needs, so list mode
			// recalculates heights. Page mode leaves them alone.
			try
			{
				// リスト表示の場合は予めデータ表示領域を描画していない行の行高さを更新
				if (InputMode == PresetInputModes.List)
				{
					// 予めデータ表示領域を描画していない行の行高さを更新
					AutoResizeRowHeightListData();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// 行高さ変更時
		private void dataGridViewPresetData_RowHeightChanged(object sender, DataGridViewRowEventArgs e)
		{
			try
			{
				// リスト表示の行高さを保持
				if (this.InputMode == PresetInputModes.List)
				{
					// Rows with no bound DataRowView are ignored, so only real table rows get an
					// entry.
					DataRow dataRow = (e.Row.DataBoundItem as DataRowView)?.Row;
					if (dataRow != null)
					{
						// 表示行高さ
						int prefH = e.Row.GetPreferredHeight(e.Row.Index, DataGridViewAutoSizeRowMode.AllCellsExceptHeader, true);
						int userH = e.Row.Height;

						// 現在の高さが優先高さと異なる場合はユーザー設定の高さとして保持
						if (prefH == userH)
						{
							mUserRowHeights.Remove(dataRow);
						}
						else
						{
							mUserRowHeights[dataRow] = e.Row.Height;
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// 行状態変更
		private void dataGridViewPresetData_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
		{
			try
			{
				if (InputMode == PresetInputModes.List)
				{
					// 一部描画状態になった場合
					if (((e.StateChanged & DataGridViewElementStates.Displayed) == DataGridViewElementStates.Displayed) && e.Row.Displayed)
					{
						// 高さ再微調整
						AutoResizeRowHeightListData(e.Row);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// 入力欄・レイアウトNo表示時
		private void EditingTextBoxLayoutNoShowing(TextBox textBoxEditingControl)
		{
			// No editing text box means nothing to limit.
			if (textBoxEditingControl == null)
			{
				return;
			}

			// 最大文字数設定
			InputDeviceInfo info = mLayoutPreset.ProjectFinder.InputDeviceInfo;
			if (info == null)
			{
				// Without input device information, MaxLength 0 leaves the box without an
				// application limit.
				textBoxEditingControl.MaxLength = 0;
			}
			else
			{
				// The limit is the digit count of the largest allowed number. A maximum of 9999
				// gives "9999" and so a limit of 4 characters.
				int max = info.FormatInfo.PrintFormatNoMax;
				string str = max.ToString(CultureInfo.InvariantCulture);
				textBoxEditingControl.MaxLength = str.Length;
			}
		}

		// 入力欄・レイアウト名称表示時
		private void EditingTextBoxLayoutNameShowing(TextBox textBoxEditingControl)
		{
			if (textBoxEditingControl == null)
			{
				return;
			}

			// レイアウト名称セル取得
			DataGridViewCell nameCell;

			// A negative index means the template has no name column, and the remembered name
			// becomes an empty string.
			int nameCellIndex = mLayoutPreset.GetColumnIndex("{C9FFA1FC-C434-4221-8CF3-27ED448138F9}");
			if (nameCellIndex < 0)
			{
				nameCell = null;
			}
			else
			{
				DataGridViewCell currentCell = dataGridViewPresetData.CurrentCell;
				// The name cell is found in the current row in list mode. In page mode, where
				// fields are rows, it is found in the current column at row nameCellIndex.
				switch (InputMode)
				{
					case PresetInputModes.List:
						nameCell = dataGridViewPresetData[nameCellIndex, currentCell.RowIndex];
						break;
					case PresetInputModes.Page:
						nameCell = dataGridViewPresetData[currentCell.ColumnIndex, nameCellIndex];
						break;
					default:
						nameCell = null;
						break;
				}
			}

			// 編集前のレイアウト名称を保持
			mInitialSearchName = (nameCell == null) ? string.Empty : nameCell.Value as string;
		}

		// カテゴリー入力欄・カテゴリー1、カテゴリー2、カテゴリー3表示時
		private void EditingComboBoxCategoryShowing(ComboBox comboBoxEditingControl, IList<ProjectCategory> ancestors, string columnName, DataView dataView, int rowIndex)
		{
			if (comboBoxEditingControl == null)
			{
				return;
			}

			// DropDown style lets the user type a value that is not among the candidates.
			comboBoxEditingControl.AutoCompleteMode = AutoCompleteMode.None;
			comboBoxEditingControl.DropDownStyle = ComboBoxStyle.DropDown;

			// 候補をクリア
			ComboBox.ObjectCollection items = comboBoxEditingControl.Items;
			// Candidates are rebuilt every time the editor opens, so they reflect the row being
			// edited.
			items.Clear();

			// With no ancestors the top-level categories of mProject are offered. Otherwise the
			// children of the last ancestor are offered.
			if ((ancestors == null) || (ancestors.Count <= 0))
			{
				// カテゴリー1の場合は、データベースファイルに保存されているカテゴリー名を候補に追加
				if (mProject != null)
				{
					foreach (ProjectCategory category in mProject.Categories)
					{
						items.Add(category.Name);
					}
				}
			}
			else
			{
				// カテゴリー2、カテゴリー3の場合は、データベースファイルに保存されているカテゴリー名を候補に追加
				ProjectCategory category = ancestors[ancestors.Count - 1];
				// A null last ancestor adds no project candidates, but values found in the table
				// below are still offered.
				if (category != null)
				{
					foreach (ProjectCategory child in category.SubCategories)
					{
						items.Add(child.Name);
					}
				}
			}

			// 元になったテーブルがある場合は、候補を同じカテゴリーを表示しているセルから吸い上げる
			if (dataView != null)
			{
				// カテゴリー1からセルに現在記録されているカテゴリー値のみ抽出
				List<string> categories = null;
				// For the first key the filter list stays empty, so every row in the view
				// contributes its value.
				if (columnName == "{185B0DC3-23DD-40FD-920B-5B3A9DCCF549}")
				{
					categories = new List<string>();
				}
				else if (columnName == "{25BCD80A-00B9-4AE5-B1C3-85C5D7219431}")
				{
					categories = new List<string>();
					// For the second key only rows whose first-key value equals the edited row's
					// value contribute. The third key also matches the second-key value.
					string cate1 = Convert.ToString(dataView[rowIndex].Row["{185B0DC3-23DD-40FD-920B-5B3A9DCCF549}"]);
					categories.Add(cate1);
				}
				else if (columnName == "{4D3BCAEB-A686-4A6E-B322-19DED2606C5F}")
				{
					categories = new List<string>();
					string cate1 = Convert.ToString(dataView[rowIndex].Row["{185B0DC3-23DD-40FD-920B-5B3A9DCCF549}"]);
					string cate2 = Convert.ToString(dataView[rowIndex].Row["{25BCD80A-00B9-4AE5-B1C3-85C5D7219431}"]);
					categories.Add(cate1);
					categories.Add(cate2);
				}

				// Any other column name leaves categories null and skips the table scan.
				if (categories != null)
				{
					int count = dataView.Count;
					for (int i = 0; i < count; i++)
					{
						// A row is used only if each filter value matches its column. For example,
						// editing the third key on a row holding A and B collects third-key values
						// only from rows that also hold A and B.
						bool isSame = true;
						if (categories.Count > 0)
						{
							string prevCate1 = Convert.ToString(dataView[i].Row["{185B0DC3-23DD-40FD-920B-5B3A9DCCF549}"]);
							if (prevCate1 != categories[0])
							{
								isSame = false;
							}
						}
						if (categories.Count > 1)
						{
							string prevCate2 = Convert.ToString(dataView[i].Row["{25BCD80A-00B9-4AE5-B1C3-85C5D7219431}"]);
							if (prevCate2 != categories[1])
							{
								isSame = false;
							}
						}
						if (categories.Count > 2)
						{
							string prevCate3 = Convert.ToString(dataView[i].Row["{4D3BCAEB-A686-4A6E-B322-19DED2606C5F}"]);
							if (prevCate3 != categories[2])
							{
								isSame = false;
							}
						}
						if (isSame)
						{
							string nowCate = Convert.ToString(dataView[i].Row[columnName]);
							// Convert.ToString turns DBNull into an empty string, so empty cells
							// are skipped. Contains stops duplicates, including names already
							// added from the project.
							if (!string.IsNullOrEmpty(nowCate))
							{
								if (!items.Contains(nowCate))
								{
									items.Add(nowCate);
								}
							}
						}
					}
				}
			}
		}

		// 入力欄・同梱マスター登録No.名称表示時
		private void EditingComboBoxContainMastrerRegNoShowing(ComboBox comboBoxEditingControl)
		{
			if (comboBoxEditingControl == null)
			{
				return;
			}

			comboBoxEditingControl.AutoCompleteMode = AutoCompleteMode.None;
			comboBoxEditingControl.DropDownStyle = ComboBoxStyle.DropDown;
			ComboBox.ObjectCollection items = comboBoxEditingControl.Items;
			items.Clear();
			// The list is cleared and refilled on every editor show, in the order that
			// ContainerMasterStrings.Values yields its entries.
			foreach (string str in ContainerMasterStrings.Values)
			{
				items.Add(str);
			}
		}
#endregion

		/// <summary>
		/// メニューを更新
		/// </summary>
		public void UpdateMenu()
		{
			// テンプレートが選択されている場合のみテンプレート系のメニューを有効化する
			ProjectTemplate template = this.CurrentTemplate;
			bool isTemplateSelected = (template != null);
			bool isReadOnly;
			bool isBelongingToOtherApp;
			// A selected template whose finder is null is treated as writable and not owned by
			// another application, the same as when no template is selected.
			if (isTemplateSelected)
			{
				ProjectItemFinder finder = template.ProjectFinder;
				if (finder == null)
				{
					isReadOnly = false;
					isBelongingToOtherApp = false;
				}
				else
				{
					isReadOnly = finder.ReadOnly;
					isBelongingToOtherApp = finder.IsBelongingToOtherApp;
				}
			}
			else
			{
				isReadOnly = false;
				isBelongingToOtherApp = false;
			}

			// テンプレート操作
			this.buttonImport.Enabled = isTemplateSelected;
			this.buttonExport.Enabled = isTemplateSelected;

			// 印刷データ作成
			this.buttonCreateLayout.Enabled = isTemplateSelected && !isReadOnly && !isBelongingToOtherApp;

			// 出力オプション
			this.checkBoxCommandOutput.Enabled = isTemplateSelected && !isReadOnly && !isBelongingToOtherApp;

			// プレビュー
			this.buttonPreview.Enabled = isTemplateSelected;

			// リスト
			switch (InputMode)
			{
				// List mode updates the toolbar buttons and the context menu from the same three
				// flags. Page mode updates only the menu items and ties the navigator to template
				// selection.
				case PresetInputModes.List:
					{
						bool isEnabledCut = this.IsEnabledCut;
						bool isEnabledCopy = this.IsEnabledCopy;
						bool isEnabledDelete = this.IsEnabledDelete;
						this.buttonCut.Enabled = isEnabledCut;
						this.buttonCopy.Enabled = isEnabledCopy;
						this.buttonDelete.Enabled = isEnabledDelete;
						this.toolStripMenuItemCut.Enabled = isEnabledCut;
						this.toolStripMenuItemCopy.Enabled = isEnabledCopy;
						this.toolStripMenuItemDelete.Enabled = isEnabledDelete;
					}
					break;
				case PresetInputModes.Page:
					{
						this.bindingNavigator.Enabled = isTemplateSelected;
						this.toolStripMenuItemCut.Enabled = this.IsEnabledCut;
						this.toolStripMenuItemCopy.Enabled = this.IsEnabledCopy;
						this.toolStripMenuItemDelete.Enabled = this.IsEnabledDelete;
					}
					break;
			}
			// Paste and the change-only option are refreshed last, on every call, whatever the
			// mode.
			this.UpdateMenuPaste();
			this.UpdateChangeOnlyCheck();
		}

		/// <summary>
		/// 貼り付けメニュー有効状態を更新
		/// </summary>
		public void UpdateMenuPaste()
		{
			// 有効状態取得
			bool enabled = this.IsEnabledPaste;

			// メニュー有効状態設定
			this.buttonPaste.Enabled = enabled;
			this.toolStripMenuItemPaste.Enabled = enabled;
		}

		// 一部データのみ更新の有効状態を更新
		private void UpdateChangeOnlyCheck()
		{
			bool statusDiff;
			bool layoutCreated;
			bool readOnly;
			bool belongsToOthers;

			ProjectTemplate template = this.CurrentTemplate;
			// Without a preset or a template the option is treated as having a status difference,
			// which forces it off.
			if ((mProjectPreset == null) || (template == null))
			{
				statusDiff = true;
				layoutCreated = false;
				readOnly = false;
				belongsToOthers = false;
			}
			else
			{
				// A layout counts as created unless the preset was saved without creating one and
				// mLayoutCreated is still false.
				layoutCreated = (!mProjectPreset.SavedWithoutCreatingLayout || mLayoutCreated);

				ProjectItemFinder finder = template.ProjectFinder;

				// 変更あり・ファイル無しはステータス差分あり
				if (template.IsContentsChanged || !template.IsFileExists)
				{
					statusDiff = true;
				}
				else if (finder == null)
				{
					statusDiff = true;
				}
				else
				{
					// レイアウトファイル情報取得しなおして日時が違っていたらステータス差分あり
					ProjectArchive archive = finder.ProjectArchive;
					// The archive's current file information is compared with the time and size
					// recorded by UpdateLayoutFileInfo. Any mismatch counts as a status
					// difference.
					ProjectArchiveFileInfo info = archive.GetFileInfo(template.RelativePath);
					statusDiff = !info.IsTheSame(mProjectPreset.LastLayoutFileModifiedTimeUtc, 2, mProjectPreset.LastLayoutFileSize);
				}

				if (finder == null)
				{
					readOnly = false;
					belongsToOthers = false;
				}
				else
				{
					readOnly = finder.ReadOnly;
					belongsToOthers = finder.IsBelongingToOtherApp;
				}
			}

			// Any one blocking condition both unchecks and disables the box. Enabling it leaves
			// the user's previous check state as it was.
			if (statusDiff || !layoutCreated || readOnly || belongsToOthers)
			{
				checkBoxChangeOnly.Checked = false;
				checkBoxChangeOnly.Enabled = false;
			}
			else
			{
				checkBoxChangeOnly.Enabled = true;
			}
		}

		// レイアウトファイル情報を更新
		private void UpdateLayoutFileInfo()
		{
			DateTime dateTimeUtc;
			long length;
			ProjectTemplate template = this.CurrentTemplate;
			// With no template nothing is recorded, and the preset keeps its earlier values.
			if (template == null)
			{
				return;
			}
			// A changed or missing template file is recorded as the current time and zero length.
			if (template.IsContentsChanged || !template.IsFileExists)
			{
				// 未取得の場合は日時は現在、長さは0バイトにする
				dateTimeUtc = DateTime.Now.ToUniversalTime();
				length = 0;
			}
			else
			{
				ProjectArchiveFileInfo fileInfo;

				// いったんレイアウトファイル情報を再取得
				try
				{
					// Any exception while looking up the file is swallowed and handled the same
					// way as a missing file.
					ProjectItemFinder finder = template.ProjectFinder;
					ProjectArchive archive = finder?.ProjectArchive;
					fileInfo = archive?.GetFileInfo(template.RelativePath);
				}
				catch
				{
					fileInfo = null;
				}

				// ファイルが無くなっている場合は情報が取れる訳がないので不明状態
				if (fileInfo == null)
				{
					dateTimeUtc = DateTime.Now.ToUniversalTime();
					length = 0;
				}
				else
				{
					dateTimeUtc = fileInfo.LastModifiedUtc;
					length = fileInfo.Length;
				}
			}

			// These are the values that UpdateChangeOnlyCheck later compares against the archive.
			mProjectPreset.LastLayoutFileModifiedTimeUtc = dateTimeUtc;
			mProjectPreset.LastLayoutFileSize = length;
		}

		/// <summary>
		/// 合計レコード数を更新
		/// </summary>
		private void UpdateRecordCount()
		{
			// レコード数・レコード最大数を取得
			int recordCount = this.RecordCount;
			int recordMax = this.RecordCountMax;

			// 表示文字列生成
			if (recordMax <= 0)
			{
				// A maximum of zero or less shows no count and no icon.
				this.toolStripLabelDataCount.Text = string.Empty;
				this.toolStripLabelDataCount.Image = null;
			}
			else
			{
				// レコード数文字列設定
				this.toolStripLabelDataCount.Text = string.Format(CultureInfo.InvariantCulture, Strings.DataCountStatus, recordCount, recordMax);

				// 最大数以上でアイコンを警告に変更
				Image image;
				// The warning icon appears only when the count is strictly above the maximum. 100
				// of 100 shows no icon, though adding is blocked below.
				if (recordCount > recordMax)
				{
					image = SystemIcons.Exclamation.ToBitmap();
				}
				else
				{
					image = null;
				}
				if (this.toolStripLabelDataCount.Image != image)
				{
					this.toolStripLabelDataCount.Image = image;
				}

				// 最大数を超えたと思われたらメッセージ表示
				if ((recordCount > this.mPreviousRecordCount) && (recordCount > recordMax))
				{
					// The warning is shown only when the count grew since the last call and is
					// over the limit. Going from 100 to 101 with a maximum of 100 warns once, and
					// a later call still at 101 does not.
					string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.PresetDataCountExceedsMax, recordMax);
					MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			// 最大レコード数を超えていたら追加できないようにする
			bool allowAdd = (recordMax <= 0) || (recordCount < recordMax);
			// A maximum of zero or less means no limit; otherwise adding stops once the count reaches the
			// maximum, e.g. 100 of 100 blocks new rows. Each side is set only while it is bound.
			if (this.dataGridViewPresetData.DataSource != null)
			{
				this.dataGridViewPresetData.AllowUserToAddRows = allowAdd;
			}
			if (this.bindingSource.DataSource != null)
			{
				this.bindingSource.AllowNew = allowAdd;
			}

			// 直前のレコード数を保持
			this.mPreviousRecordCount = recordCount;
		}

		/// <summary>
		/// テンプレートを選択時
		/// </summary>
		private void buttonTemplate_Click(object sender, EventArgs e)
		{
			// 選択テンプレート取得
			try
			{
				ProjectTemplate template = comboBoxTemplate.SelectedItem as ProjectTemplate;

				// 選択されていない場合は終了
				if (template == null)
				{
					return;
				}

				// 進捗表示先を取得
				DalleTro.IProgress owner = Owner as DalleTro.IProgress;

				// 選択テンプレート保存
				bool ret = SaveTemplate(this.mProject, template, owner);
				// SaveTemplate returning false means the user cancelled, so the selection is
				// undone and the menus are refreshed.
				if (!ret)
				{
					// 中止されたら表示元に戻して終了
					comboBoxTemplate.SelectedItem = null;
					UpdateMenu();
					return;
				}

				// 検索を有効化
				this.buttonSearch.Enabled = true;

				// ソースレイアウトにそって印刷データレイアウトも初期化
				this.InitializePresetData(template);

				// データグリッドビューにセット
				this.SetDataToGrid();

				// テンプレートは選択変更不可にする
				comboBoxTemplate.Enabled = false;
				// Once the preset data is built from this template, both the combo and its button
				// are locked, so the template cannot be switched mid-entry.
				this.buttonTemplate.Enabled = false;

				// レイアウトのバージョンチェック
				Layout layout = template.GetLayout();
				// A positive comparison result triggers the newer-version warning.
				int compRet = layout.CompareFileVersion(false);

				// ファイルバージョンがチェックして新しい場合は警告
				if (compRet > 0)
				{
					string message = string.Format(CultureInfo.InvariantCulture, MessageString.FileNewVersionWarningToCreateLayout, layout.CreatorProductVersion);
					MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				// 補修後保存だったら警告
				bool isErrorCollected = layout.GetErrorCorrected(false);
				// The layout is still used after this warning. It only informs the user.
				if (isErrorCollected)
				{
					MessageBox.Show(MessageString.FileErrorCorrectedWarning, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

				// 表示元に戻して終了
				comboBoxTemplate.SelectedItem = null;
				// On failure the selection is cleared and the focus returned to the combo, so
				// another template can be picked.
				comboBoxTemplate.Focus();
				this.buttonTemplate.Enabled = false;
			}
		}

		// 行ごとの再描画時
		private void dataGridViewPresetData_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
			try
			{
				// リストのみ行番号を表示
				if (this.InputMode == PresetInputModes.List)
				{
					// The text area is 4 pixels narrower than the row header, so right-aligned
					// numbers keep a small margin.
					Size size = new Size(dataGridViewPresetData.RowHeadersWidth - 4, e.RowBounds.Height);
					Rectangle rect = new Rectangle(e.RowBounds.Location, size);
					// Row numbers are 1-based, so RowIndex 0 draws "1".
					string text = (1 + e.RowIndex).ToString("D", CultureInfo.InvariantCulture);
					Font font = dataGridViewPresetData.RowHeadersDefaultCellStyle.Font;
					Color color = dataGridViewPresetData.RowHeadersDefaultCellStyle.ForeColor;

					// 中央ではなく右につめて表示する
					const TextFormatFlags flags = TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
					TextRenderer.DrawText(e.Graphics, text, font, rect, color, flags);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// セルデータ表示時
		private void dataGridViewPresetData_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			try
			{
				// Only row header cells go on, that is column index -1 with a real row index. Data
				// cells and the column header row return here.
				if (e.ColumnIndex >= 0 || e.RowIndex < 0)
				{
					return;
				}

				if (InputMode == PresetInputModes.List)
				{
					// テーブルの状態からいじる必要があるのでビュー（のようなもの）からではなくて、データビューの行の状態を見る
					DataRowView rowView;
					try
					{
						// A row that was just deleted may no longer exist when its header
						// repaints, so a lookup failure is treated as having no row.
						rowView = this.dataGridViewPresetData.Rows[e.RowIndex].DataBoundItem as DataRowView;
					}
					catch
					{
						// 行削除後、背景を再描画しようとした時点でもう存在しないのでその場合
						rowView = null;
					}

					// 何か変化があったなら赤系背景にして元に戻してないことを視覚的に表す
					if (rowView != null)
					{
						// Added and Modified rows alike get a pink background. The style is set on
						// the whole row, so every cell of it is tinted.
						if (rowView.Row.RowState != DataRowState.Unchanged)
						{
							// In high-contrast mode the system colours are kept.
							if (!SystemInformation.HighContrast)
							{
								dataGridViewPresetData.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.Pink;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		// 選択変更時
		private void dataGridViewPresetData_SelectionChanged(object sender, EventArgs e)
		{
			// The column-header sort detaches this handler while it restores the selection.
			try
			{
				// メニュー更新
				UpdateMenu();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// 入力値を検証中
		private void dataGridViewPresetData_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			try
			{
				// 処理中のセル
				DataGridViewCell cell = dataGridViewPresetData[e.ColumnIndex, e.RowIndex];

				// 編集中以外では処理上問題無く、データセット上もうビュー上もバインドしておらず不定の値でエラーになる可能性があるので何もしない
				if (!cell.IsInEditMode)
				{
					// Only a cell actually being edited is validated.
					return;
				}

				ProjectTemplate template = CurrentTemplate;
				if (template == null)
				{
					return;
				}

				// 処理中の行を取得
				DataRowView rowView;
				switch (InputMode)
				{
					case PresetInputModes.List:
						// List mode reads the row under the cell. Page mode reads the binding
						// source's current record.
						rowView = this.dataGridViewPresetData.Rows[cell.RowIndex].DataBoundItem as DataRowView;
						break;
					case PresetInputModes.Page:
						rowView = bindingSource.Current as DataRowView;
						break;
					default:
						rowView = null;
						break;
				}

				// 行が無い場合はいったん解除
				if (rowView == null)
				{
					mLastSearchBarcode = null;
				}
				else
				{
					// The search barcode string from before the edit is stored here for
					// CellValidated to compare against.
					mLastSearchBarcode = mLayoutPreset.GetSearchBarcodeString(rowView.Row);
				}

				// 解析
				string newValue = Convert.ToString(e.FormattedValue, CultureInfo.InvariantCulture);
				// ValidateCell reports a rejected value by throwing, which the catch turns into an
				// OK/Cancel prompt.
				ValidateCell(cell, newValue, true);
			}
			catch (Exception ex)
			{
				// 上記の問題に引っかかった場合はユーザに対応させる
				DialogResult result = MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

				// 取り消しの場合は編集前まで戻す
				if (result == DialogResult.Cancel)
				{
					// Cancel restores the editor to the cell's stored value. OK keeps the typed
					// text for correction.
					dataGridViewPresetData.RefreshEdit();
				}

				// ダメなので値はとりあえず反映しないで入力状態のままにする
				e.Cancel = true;
			}
		}

		// 入力値を検証後
		private void dataGridViewPresetData_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				// 処理中のセル
				if (!dataGridViewPresetData[e.ColumnIndex, e.RowIndex].IsInEditMode)
				{
					// 編集中でない場合は処理上無効
					return;
				}

				// The placeholder new row has no table row yet, so no barcode check is made for
				// it.
				if (dataGridViewPresetData.Rows[e.RowIndex].IsNewRow)
				{
					// 行追加の場合は元になったテーブルが用意できないため処理上無効
					return;
				}

				ProjectTemplate template = CurrentTemplate;
				if (template == null)
				{
					return;
				}

				// 処理中の行を取得
				DataRowView row;
				switch (InputMode)
				{
					case PresetInputModes.List:
						row = this.dataGridViewPresetData.Rows[e.RowIndex].DataBoundItem as DataRowView;
						// The check runs only when the row now has a non-empty barcode that
						// differs from the one captured before editing. An unchanged or cleared
						// barcode is not rechecked.
						string rowbarcode = row == null ? null : mLayoutPreset.GetSearchBarcodeString(row.Row);
						if (!string.IsNullOrEmpty(rowbarcode) && (mLastSearchBarcode != rowbarcode))
						{
							try
							{
								// The inner catch shows barcode problems as warnings, apart from
								// unexpected errors, which the outer catch shows as errors.
								this.CheckSearchBarcode(e.RowIndex);
							}
							catch (Exception ex)
							{
								MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
						break;
					case PresetInputModes.Page:
						row = bindingSource.Current as DataRowView;
						string bindingbarcode = row == null ? null : mLayoutPreset.GetSearchBarcodeString(row.Row);
						// Page mode checks the record at the binding source's position instead of
						// a grid row index.
						if (!string.IsNullOrEmpty(bindingbarcode) && (mLastSearchBarcode != bindingbarcode))
						{
							try
							{
								// 検索バーコードチェック
								this.CheckSearchBarcode(this.bindingSource.Position);
							}
							catch (Exception ex)
							{
								MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
						break;
				}
			}
			catch (Exception ex)
			{
				// 想定外の例外はエラー終了
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
