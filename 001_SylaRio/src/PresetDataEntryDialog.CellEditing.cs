/*
 * Handles cell editing in the preset data grid and the import and export buttons for its table.
 * The grid runs in one of two modes. In List mode each data column is a grid column and each
 * record is a grid row. In Page mode the grid shows a single record, which
 * `bindingSource.Position` selects, and each data column is a grid row. Every handler therefore
 * maps grid row and column indexes to data column and record indexes before it acts. `CellEnter`
 * and `CellLeave` share the `mImeMode` field so that the digit-only columns can force IME off and
 * the user's IME choice comes back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

using LorveVelEmu;
using LorveVelEmu.GridTextEx;
using DalleTro;
using DalleTro.Files;
using DalleTro.Projects;
using DalleTro.Elements;
using SylaRio.Language;


namespace SylaRio
{
  /// <summary>データ一覧の編集ダイアログ</summary>
  public partial class PresetDataEntryDialog : Form, ISearchReplace
  {
    #region Event

    /// <summary>データを書き込んだ</summary>
    private void dataGridViewPresetData_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      try
      {
        // Row height and record count only apply in List mode, where one grid row is one record.
        if (this.InputMode == PresetInputModes.List)
        {
          // Restは行数の増減で変化
          if (dataGridViewPresetData.AllowUserToAddRows && e.RowIndex == dataGridViewPresetData.Rows.Count - 2)
          {
            UpdateRecordCount();
          }

          // 複数行時の高さを調整
          this.AutoResizeRowHeightListData(dataGridViewPresetData.Rows[e.RowIndex]);
        }
      }
      catch (Exception ex)
      {
        // Any exception is shown to the user and swallowed, so a failed edit never brings down the
        // dialog; the other handlers here follow the same pattern.
        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>入力値検証イベントを設定を変更</summary>
    private void EnableCellValidating(bool enable)
    {
      // Removing a handler works with a fresh delegate instance because delegates compare equal by
      // target and method. Calling this with true twice would attach both handlers twice, so calls
      // should alternate.
      if (enable)
      {
        this.dataGridViewPresetData.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridViewPresetData_CellValidating);
        this.dataGridViewPresetData.CellValidated += new DataGridViewCellEventHandler(this.dataGridViewPresetData_CellValidated);
      }
      else
      {
        this.dataGridViewPresetData.CellValidating -= new DataGridViewCellValidatingEventHandler(this.dataGridViewPresetData_CellValidating);
        this.dataGridViewPresetData.CellValidated -= new DataGridViewCellEventHandler(this.dataGridViewPresetData_CellValidated);
      }
    }

    /// <summary>編集コントロールが表示された</summary>
    private void dataGridViewPresetData_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
      try
      {
        int columnIndex;
        int rowIndex;
        DataView tableView;

        // The grid may host either a plain `TextBox` or the extended editing control; for the
        // latter the inner `TextBox` is used, so the same key handlers serve both.
        TextBox editingTextBox = e.Control as TextBox;
        if (editingTextBox == null)
        {
          DataGridViewTextExEditingControl editingExTextBox = e.Control as DataGridViewTextExEditingControl;
          if (editingExTextBox != null)
          {
            editingTextBox = editingExTextBox.TextBox;
          }
        }
        // Null unless the current column uses a combo box; the combo helpers below receive it
        // as-is.
        ComboBox editingComboBox = e.Control as ComboBox;

        if (editingTextBox != null)
        {
          // The grid reuses its editing control between cells, so all column-specific handlers are
          // detached first. Without this they would pile up and fire in columns they were not
          // meant for.
          editingTextBox.KeyPress -= new KeyPressEventHandler(this.DataGridViewTextBoxEditingControlLayoutNo_KeyPress);
          editingTextBox.PreviewKeyDown -= new PreviewKeyDownEventHandler(this.DataGridViewTextBoxEditingControlLayoutName_PreviewKeyDown);
          editingTextBox.KeyDown -= new KeyEventHandler(this.DataGridViewTextBoxEditingControlLayoutName_KeyDown);
          editingTextBox.KeyPress -= new KeyPressEventHandler(this.DataGridViewTextBoxEditingControlLayoutName_KeyPress);
          editingTextBox.TextChanged -= new EventHandler(this.DataGridViewTextBoxEditingControlLayoutName_TextChanged);
        }

        // `columnIndex` means the data column and `rowIndex` means the record, whatever the grid
        // orientation.
        switch (this.InputMode)
        {
          case PresetInputModes.List:
            columnIndex = dataGridViewPresetData.CurrentCell.ColumnIndex;
            rowIndex = dataGridViewPresetData.CurrentCell.RowIndex;
            tableView = dataGridViewPresetData.DataSource as DataView;

            break;
          case PresetInputModes.Page:
            // In Page mode the grid row identifies the field, and the record comes from the
            // binding source position.
            columnIndex = dataGridViewPresetData.CurrentCell.RowIndex;
            rowIndex = bindingSource.Position;
            tableView = bindingSource.DataSource as DataView;

            break;
          default:
            // -1 makes the `columnIndex >= 0` check below skip all column-specific setup.
            columnIndex = -1;
            rowIndex = -1;
            tableView = null;
            break;
        }

        if (columnIndex >= 0)
        {
          // Each data column is located by its key string through `mLayoutPreset`. A key that
          // yields a negative index can never match a non-negative `columnIndex`.
          int layoutNoIndex = mLayoutPreset.GetColumnIndex("{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}");
          int layoutNameIndex = mLayoutPreset.GetColumnIndex("{439D9064-9B49-485b-BDBA-96F33E2712D8}");
          int categoryIndex = mLayoutPreset.GetColumnIndex("{185B0DC3-23DD-40FD-920B-5B3A9DCCF549}");
          int subcategoryIndex = mLayoutPreset.GetColumnIndex("{25BCD80A-00B9-4AE5-B1C3-85C5D7219431}");
          int subsubCategortIndex = mLayoutPreset.GetColumnIndex("{4D3BCAEB-A686-4A6E-B322-19DED2606C5F}");
          int containMasterIndex = mLayoutPreset.GetColumnIndex("{E5AEB9E5-99A8-E383-9EE3-82B9E382BF}");

          if (columnIndex == layoutNoIndex)
          {
            // The layout-number column accepts digits only, enforced by the `KeyPress` handler
            // attached below.
            this.EditingTextBoxLayoutNoShowing(editingTextBox);

            if (editingTextBox != null)
            {
              editingTextBox.KeyPress += new KeyPressEventHandler(this.DataGridViewTextBoxEditingControlLayoutNo_KeyPress);
            }
          }
          else if (columnIndex == layoutNameIndex)
          {
            // The layout-name column gets four handlers. `PreviewKeyDown` restores the name on
            // Escape, and `KeyDown`/`KeyPress` track the last typed character in the text box's
            // `Tag`.
            this.EditingTextBoxLayoutNameShowing(editingTextBox);

            if (editingTextBox != null)
            {
              editingTextBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this.DataGridViewTextBoxEditingControlLayoutName_PreviewKeyDown);
              editingTextBox.KeyDown += new KeyEventHandler(this.DataGridViewTextBoxEditingControlLayoutName_KeyDown);
              editingTextBox.KeyPress += new KeyPressEventHandler(this.DataGridViewTextBoxEditingControlLayoutName_KeyPress);
              editingTextBox.TextChanged += new EventHandler(this.DataGridViewTextBoxEditingControlLayoutName_TextChanged);
            }
          }
          else if (columnIndex == categoryIndex)
          {
            // The top-level category combo gets no parent list (null), as it has no parent
            // category.
            this.EditingComboBoxCategoryShowing(editingComboBox, null, "{185B0DC3-23DD-40FD-920B-5B3A9DCCF549}", tableView, rowIndex);
          }
          else if (columnIndex == subcategoryIndex)
          {
            // The sub-category list depends on the category chosen in the same record. That cell
            // is found in the same grid row (List) or in grid column 0 at the category's grid row
            // (Page).
            DataGridViewCell cellSelectedCategory;
            switch (this.InputMode)
            {
              case PresetInputModes.List:
                cellSelectedCategory = dataGridViewPresetData[categoryIndex, rowIndex];
                break;
              case PresetInputModes.Page:
                cellSelectedCategory = dataGridViewPresetData[0, categoryIndex];
                break;
              default:
                cellSelectedCategory = null;
                break;
            }

            // `Convert.ToString` turns a missing cell or null value into an empty string, which
            // the check below treats as "no category".
            string selectedCategory1 = Convert.ToString(cellSelectedCategory == null ? null : cellSelectedCategory.Value);

            ProjectCategory category1;
            if (string.IsNullOrEmpty(selectedCategory1))
            {
              category1 = null;
            }
            else
            {
              // `GetCategory` takes the path from the top level down; here the path is just the
              // one selected name.
              category1 = mProject.GetCategory(new string[] { selectedCategory1 });
            }

            List<ProjectCategory> listCategory = new List<ProjectCategory>();
            // A null `category1` is still added, so the helper always gets a one-element parent
            // list at this level.
            listCategory.Add(category1);

            EditingComboBoxCategoryShowing(editingComboBox, listCategory, "{25BCD80A-00B9-4AE5-B1C3-85C5D7219431}", tableView, rowIndex);
          }
          else if (columnIndex == subsubCategortIndex)
          {
            // The sub-sub-category list needs both ancestors, read from the same record in the
            // same way as for the sub-category column.
            DataGridViewCell cellSelectedCategory, cellSelectedSubCategory;
            switch (this.InputMode)
            {
              case PresetInputModes.List:
                cellSelectedCategory = dataGridViewPresetData[categoryIndex, rowIndex];
                cellSelectedSubCategory = dataGridViewPresetData[subcategoryIndex, rowIndex];
                break;
              case PresetInputModes.Page:
                cellSelectedCategory = dataGridViewPresetData[0, categoryIndex];
                cellSelectedSubCategory = dataGridViewPresetData[0, subcategoryIndex];
                break;
              default:
                cellSelectedCategory = null;
                cellSelectedSubCategory = null;
                break;
            }

            string selectedCategory1 = Convert.ToString(cellSelectedCategory == null ? null : cellSelectedCategory.Value);
            string selectedCategory2 = Convert.ToString(cellSelectedSubCategory == null ? null : cellSelectedSubCategory.Value);

            ProjectCategory category1;
            ProjectCategory category2;

            if (string.IsNullOrEmpty(selectedCategory1))
            {
              category1 = null;
              category2 = null;
            }
            else
            {
              category1 = mProject.GetCategory(new string[] { selectedCategory1 });
            }

            // A sub-category is looked up only under a resolved category. If the category is empty
            // or unknown, `category2` stays null even when a sub-category text is present.
            if (category1 == null || string.IsNullOrEmpty(selectedCategory2))
            {
              category2 = null;
            }
            else
            {
              // The two-element path selects the sub-category under the chosen category, so the
              // same sub-category name under different parents resolves separately.
              category2 = mProject.GetCategory(new string[] { selectedCategory1, selectedCategory2 });
            }

            // The parent list always holds two entries, ordered top level first, even when either
            // is null.
            List<ProjectCategory> listCategory = new List<ProjectCategory>();
            listCategory.Add(category1);
            listCategory.Add(category2);

            EditingComboBoxCategoryShowing(editingComboBox, listCategory, "{4D3BCAEB-A686-4A6E-B322-19DED2606C5F}", tableView, rowIndex);
          }
          else if (columnIndex == containMasterIndex)
          {
            // The contain-master column uses its own combo setup with no parent categories.
            this.EditingComboBoxContainMastrerRegNoShowing(editingComboBox);
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>セルに入った</summary>
    private void dataGridViewPresetData_CellEnter(object sender, DataGridViewCellEventArgs e)
    {
      try
      {
        bool isLayoutNo, isContainMaster;
        // Only these two columns force the IME off, since both take codes rather than free text.
        int layoutNoIndex = mLayoutPreset.GetColumnIndex("{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}");
        int containMasterIndex = mLayoutPreset.GetColumnIndex("{E5AEB9E5-99A8-E383-9EE3-82B9E382BF}");

        // In Page mode the data column is the grid row index, so `e.RowIndex` is compared instead
        // of `e.ColumnIndex`.
        switch (this.InputMode)
        {
          case PresetInputModes.List:
            isLayoutNo = (e.ColumnIndex == layoutNoIndex);
            isContainMaster = (e.ColumnIndex == containMasterIndex);
            break;
          case PresetInputModes.Page:
            isLayoutNo = (e.RowIndex == layoutNoIndex);
            isContainMaster = (e.RowIndex == containMasterIndex);
            break;
          default:
            isLayoutNo = false;
            isContainMaster = false;
            break;
        }

        if (isLayoutNo || isContainMaster)
        {
          dataGridViewPresetData.ImeMode = System.Windows.Forms.ImeMode.Off;
        }
        else
        {
          // `mImeMode` was saved by `CellLeave` when the user left a free-text cell. Entering one
          // restores the IME state the user last had.
          dataGridViewPresetData.ImeMode = mImeMode;
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>セルから出た</summary>
    private void dataGridViewPresetData_CellLeave(object sender, DataGridViewCellEventArgs e)
    {
      try
      {
        bool isLayoutNo, isContainMaster;
        int layoutNoIndex = mLayoutPreset.GetColumnIndex("{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}");
        int containMasterIndex = mLayoutPreset.GetColumnIndex("{E5AEB9E5-99A8-E383-9EE3-82B9E382BF}");

        switch (this.InputMode)
        {
          case PresetInputModes.List:
            isLayoutNo = (e.ColumnIndex == layoutNoIndex);
            isContainMaster = (e.ColumnIndex == containMasterIndex);
            break;
          case PresetInputModes.Page:
            isLayoutNo = (e.RowIndex == layoutNoIndex);
            isContainMaster = (e.RowIndex == containMasterIndex);
            break;
          default:
            isLayoutNo = false;
            isContainMaster = false;
            break;
        }

        // The mode is saved only when leaving a free-text cell. Saving after a forced-Off cell
        // would overwrite the user's setting with Off.
        if (isLayoutNo == false && isContainMaster == false)
        {
          // While a cell is being edited, the user changes IME through the editing control, so its
          // mode is the current one. Otherwise the grid's own mode is used.
          Control editingControl = dataGridViewPresetData.EditingControl;
          if (editingControl == null)
          {
            // 編集中でなけれが、システムの更新を止められないので
            mImeMode = dataGridViewPresetData.ImeMode;
          }
          else
          {
            mImeMode = editingControl.ImeMode;
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>レイアウトNo.編集コントロールのキーが押された</summary>
    private void DataGridViewTextBoxEditingControlLayoutNo_KeyPress(object sender, KeyPressEventArgs e)
    {
      try
      {
        // Control characters arrive here too, so clipboard shortcuts and undo are listed
        // explicitly to keep them working.
        char ch = e.KeyChar;
        switch (ch)
        {
          // 範囲
          case '\u0003'://Ctrol + C
          case '\b'://バックスペース
          case '\u0016'://Ctrol + V
          case '\u0018'://Ctrol + X
          case '\u001A'://Ctrol + Z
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
            // Allowed characters return without setting `Handled`, so the text box processes them
            // normally.
            return;

          default:
            // Any other character, including letters, punctuation and control keys not listed
            // above such as Ctrl+A, is swallowed and never reaches the text.
            e.Handled = true;
            return;
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>レイアウト名編集コントロールのキーが押された</summary>
    private void DataGridViewTextBoxEditingControlLayoutName_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      try
      {
        // Escape writes `mInitialSearchName` back into the name cell of the current record before
        // the grid cancels the edit.
        if (e.KeyCode == Keys.Escape)
        {
          DataGridViewCell cell;
          // The name cell is located by this key string. If the key is not found, Escape changes
          // nothing here.
          int layoutNameIndex = mLayoutPreset.GetColumnIndex("{C9FFA1FC-C434-4221-8CF3-27ED448138F9}");
          if (layoutNameIndex < 0)
          {
            cell = null;
          }
          else
          {
            DataGridViewCell currentcell = dataGridViewPresetData.CurrentCell;
            switch (this.InputMode)
            {
              case PresetInputModes.List:
                // In List mode the cell is in the current grid row; in Page mode it is in the
                // current grid column at the name's grid row.
                cell = dataGridViewPresetData[layoutNameIndex, currentcell.RowIndex];
                break;
              case PresetInputModes.Page:
                cell = dataGridViewPresetData[currentcell.ColumnIndex, layoutNameIndex];
                break;
              default:
                cell = null;
                break;
            }
          }

          if (cell != null)
          {
            cell.Value = mInitialSearchName;
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>レイアウト名編集コントロールのキーが押された</summary>
    private void DataGridViewTextBoxEditingControlLayoutName_KeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        // `KeyDown` fires before `KeyPress` for each key. It clears the stored reading and the
        // last character, so a key that produces no character leaves `Tag` null.
        mLayoutNameKana = null;

        TextBox cell = sender as TextBox;
        if (cell != null)
        {
          cell.Tag = null;
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>レイアウト名編集コントロールで文字を入力</summary>
    private void DataGridViewTextBoxEditingControlLayoutName_KeyPress(object sender, KeyPressEventArgs e)
    {
      try
      {
        TextBox cell = sender as TextBox;
        if (cell != null)
        {
          // After this runs, `Tag` holds the printable character of the latest key, or null for
          // control characters such as Backspace or Enter.
          if (Char.IsControl(e.KeyChar))
          {
            cell.Tag = null;
          }
          else
          {
            cell.Tag = e.KeyChar;
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    private void DataGridViewTextBoxEditingControlLayoutName_TextChanged(object sender, EventArgs e)
    {
    }

    /// <summary>データを取込ボタンが押された</summary>
    private void buttonImport_Click(object sender, EventArgs e)
    {
      try
      {
        string filepath;
        // Without both a layout preset and a table there is nothing to import into, so the click
        // does nothing.
        DataTable sourceTable = this.PresetDataTable;
        if (mLayoutPreset == null || sourceTable == null)
        {
          return;
        }

        // ファイルを取得
        using (OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog())
        {
          PathUtils pathUtils = PathUtils.Default;

          string fileTypes = string.Empty;
          // Refreshes the cached culture data, so the delimiter below reflects the current system
          // regional settings rather than the values read at startup.
          CultureInfo.CurrentCulture.ClearCachedData();
          string delimiter = DelimiterTypeConverter.ConvertToString(DelimiterTypes.Comma, true);
          // If the comma-type delimiter resolves to ";" under this culture, the semicolon filter
          // is shown instead of the comma filter.
          if (delimiter == ";")
          {
            fileTypes += Strings.FilterSemicolonFile;
          }
          else
          {
            fileTypes += Strings.FilterCommaFile;
          }
          fileTypes += "|";
          fileTypes += Strings.FilterTabFixedTextFile;

          // The preset filter has a format string for one, two or three readable extensions. Any
          // other count adds no preset filter, and the "All files" entry still follows.
          string[] extensions = pathUtils.ReadablePresetExtensions;
          switch (extensions.Length)
          {
            case 1:
              fileTypes += "|";
              fileTypes += string.Format(CultureInfo.InvariantCulture, Strings.FilterPresetFile, extensions);
              break;
            case 2:
              fileTypes += "|";
              fileTypes += string.Format(CultureInfo.InvariantCulture, Strings.FilterPresetFile2, extensions);
              break;
            case 3:
              fileTypes += "|";
              fileTypes += string.Format(CultureInfo.InvariantCulture, Strings.FilterPresetFile3, extensions);
              break;
          }
          fileTypes += "|";
          fileTypes += Strings.FilterAllFile;

          dlg.FileName = string.Empty;
          dlg.Filter = fileTypes;
          dlg.Title = Strings.TitleImportPresetData;

          // 初期フォルダを設定
          dlg.InitialDirectory = SavingProjectHelper.GetInitialDirectory();

          // Puts the process working directory back after the dialog closes, so relative paths
          // elsewhere are not affected by browsing.
          dlg.RestoreDirectory = true;

          DialogResult res = dlg.ShowDialog();
          if (res != System.Windows.Forms.DialogResult.OK)
          {
            //「キャンセル」ボタンが押されたと判断して終了する
            return;
          }

          // The path is copied before the dialog is disposed at the end of the `using` block.
          filepath = dlg.FileName;
        }

        Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        try
        {
          // 各列のヘッダーソートグリフを消去
          mGridSortOrder = System.Windows.Forms.SortOrder.None;

          // 追加
          LoadImportFile(filepath);
        }
        finally
        {
          // The cursor is reset in `finally`, so a failed import does not leave the wait cursor
          // shown; the exception still reaches the outer `catch`.
          Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>データを出力ボタンが押された</summary>
    private void buttonExport_Click(object sender, EventArgs e)
    {
      try
      {
        string filePath;
        // Export needs both the layout preset and a data table; otherwise the click does nothing.
        DataTable sourceTable = this.PresetDataTable;
        if (mLayoutPreset == null || sourceTable == null)
        {
          return;
        }

        PathUtils pathUtils = PathUtils.Default;
        using (SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog())
        {
          #region 出力ファイル作成用のダイアログの設定

          string fileTypes = string.Empty;
          // The delimiter is resolved in the same way as in import, so both dialogs offer the same
          // comma or semicolon filter.
          CultureInfo.CurrentCulture.ClearCachedData();
          string delimiter = DelimiterTypeConverter.ConvertToString(DelimiterTypes.Comma, true);
          if (delimiter == ";")
          {
            fileTypes += Strings.FilterSemicolonFile;
          }
          else
          {
            fileTypes += Strings.FilterCommaFile;
          }

          // A single preset extension is offered, chosen by whether the project is a preset-table
          // project. The same call later recognises that type from the chosen path.
          string presetExtension = pathUtils.PresetExtension(mProject.IsPresetTableProject);
          fileTypes += "|";
          fileTypes += Strings.FilterTabTextFile;
          fileTypes += "|";
          fileTypes += string.Format(CultureInfo.InvariantCulture, Strings.FilterPresetFile, presetExtension);

          dlg.FileName = string.Empty;
          dlg.Filter = fileTypes;
          dlg.Title = Strings.TitleExportPresetData;
          dlg.RestoreDirectory = true;

          #endregion

          DialogResult res = dlg.ShowDialog();
          if (res != System.Windows.Forms.DialogResult.OK)
          {
            //「キャンセル」ボタン（保存しない）が押されたと判断して終了する
            return;
          }

          // Ensures the file name carries the extension of the selected filter before it is read.
          PathUtils.AddSelectedExtensionToSaveFileDialog(dlg);
          filePath = dlg.FileName;
        }

        Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        try
        {
          bool unicode;
          Encoding encoding;
          string extension = System.IO.Path.GetExtension(filePath);
          // The extension is compared case-insensitively, so ".ABC" and ".abc" select the same
          // branch. The matching preset extension writes with `Encoding.Unicode` and the flag
          // false; any other extension uses `Encoding.Default` with the flag true.
          if (string.Compare(extension, pathUtils.PresetExtension(mProject.IsPresetTableProject), StringComparison.OrdinalIgnoreCase) == 0)
          {
            unicode = false;
            encoding = Encoding.Unicode;
          }
          else
          {
            unicode = true;
            encoding = Encoding.Default;
          }

          // The conversion works on a copy, so the table bound to the grid keeps its displayed
          // contain-master names.
          DataTable table = sourceTable.Copy();
          ConvertContainMasterNameToRegNumber(table);

          // The delimiter is chosen from the target file path, so the extension picked in the
          // dialog decides the output format.
          DelimiterTypes delimiterType = GetDelimitersType(filePath);
          TextFileUtility.WriteDataTable(filePath, table, delimiterType, unicode, encoding, true);
        }
        finally
        {
          Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        // The completion message appears only after the write returns without an exception; a
        // failure goes to the error box instead.
        MessageBox.Show(MessageString.PresetDataExportIsFinished,
          Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    #endregion Event
  }
}
