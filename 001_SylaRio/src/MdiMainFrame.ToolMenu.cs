/*
 * Carries out the main frame's tool and window menu commands, and the helpers that create project
 * items and copy them to the clipboard. Each menu handler clears the status text, calls
 * ValidateActiveForm to commit any pending edit, and only then opens its dialog or acts on the MDI
 * children, catching any exception into an error message box. The batch-change handlers show their
 * dialog, collect its error list and then show either an error grid or a completion message. The
 * Create helpers work on ActiveProject: some only create an item, while the table, graphic and
 * external-character ones also open an editor. The Copy helpers convert the selected items into
 * clipboard data objects that are detached from the project.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using System.Linq;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Help;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio;
using SylaRio.Language;
using SylaRio.Properties;
using WeifenLuo.WinFormsUI.Docking;
using ToolTypes = SylaRio.Properties.ToolTypes;

namespace SylaRio
{
  /// <summary>MDI 親ウインドウです。</summary>
  public partial class MdiMainFrame : Form, DalleTro.IProgress
  {
    /// <summary>バーコード情報定義2（変更税率一括変更）処理です。</summary>
    private void ChangeAllTaxRate_Click(object sender, EventArgs e)
    {
      // All ten menu handlers in this file use the same frame: clear the status text, run
      // ValidateActiveForm and stop if it returns false, then do the work. Any exception is caught
      // at the end and shown as an error message box, so it does not reach the message loop.
      try
      {
        this.toolStripStatusLabel.Text = string.Empty;
        // If the active form cannot commit its current edit, the command is dropped, so the batch
        // change never runs while a value is still half-edited.
        if (!this.ValidateActiveForm())
        {
          return;
        }

        DialogResult dialogResult;
        var errors = default(List<BatchConversionError>);

        var project = this.ActiveProject;

        // The dialog carries out the batch change itself. Its result and error list are read
        // inside the using block, so they are taken before the dialog is disposed.
        using (var dialog = new ChangingAllTaxRateDialog(project, this))
        {
          dialogResult = dialog.ShowDialog();
          errors = dialog.Errors;
        }


        // A null error list is treated the same as an empty one. Only a non-empty list opens the
        // error grid, and in that case the completion message is skipped even if the dialog
        // returned OK.
        bool hasError = (errors != null) ? errors.Count > 0 : false;
        if (hasError)
        {
          // データテーブルを作成します。
          bool isCategorySupported = project?.IsCategorySupported ?? false;
          // The second column header is the folder name when the project supports categories, and
          // the group name otherwise, including when project is null. Either way the row puts
          // error.GroupName in that column, so the four values fill the four columns in order.
          using (var dataTable = new DataTable())
          {
            dataTable.Locale = CultureInfo.InvariantCulture;
            dataTable.Columns.Add(Strings.BatchConversionLayoutNo);
            if (isCategorySupported)
            {
              dataTable.Columns.Add(Strings.BatchConversionFolderName);
            }
            else
            {
              dataTable.Columns.Add(Strings.BatchConversionGroupName);
            }
            dataTable.Columns.Add(Strings.BatchConversionLayoutName);
            dataTable.Columns.Add(Strings.BatchConversionDescription);
            foreach (var error in errors)
            {
              // One grid row is added per error, in the order the dialog reported them.
              dataTable.Rows.Add(new object[] { error.LayoutNo, error.GroupName, error.LayoutName, error.Message });
            }

            // エラーダイアログを表示します。
            using (var errorDialog = new MessageGridDialog())
            {
              errorDialog.Text = Strings.TaxRateChangeResultTitle;
              errorDialog.DataSource = dataTable;
              errorDialog.RowHeadersVisible = true;

              // The grid dialog is modal, so the DataTable bound to it stays alive until the
              // dialog closes and is disposed only afterwards.
              errorDialog.ShowDialog();
            }
          }
        } else 
        { 
          // When there are no errors and the dialog was cancelled, the handler ends without any
          // message.
          if (dialogResult == DialogResult.OK) 
          {
          var tax1 = this.ActiveProject.LayoutSettings.TaxRate;
          var tax2 = this.ActiveProject.LayoutSettings.TaxRate2;
            // The rates are read from the project after the dialog has closed, so the message
            // shows the values now in effect: TaxRate fills format argument {0} and TaxRate2 fills
            // {1}.
            var message = string.Format(CultureInfo.InvariantCulture, MessageString.ChangingAllTaxRateCompletedRemoveUsingValiableTaxRate, tax1, tax2);
          MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>バーコード情報定義2（変更レシート印字）処理です。</summary>
    private void toolStripMenuItemChangeAllRealTimePrinting_Click(object sender, EventArgs e)
    {
      try
      {
        this.toolStripStatusLabel.Text = string.Empty;
        if (!this.ValidateActiveForm())
        {
          return;
        }

        DialogResult dialogResult;
        var errors = default(List<BatchConversionError>);
        var project = this.ActiveProject;
        var printingStatus = false;

        // Uses the same flow as the tax-rate change, but also keeps ChangingValue, the printing
        // state the dialog applied.
        using (var dialog = new ChangingAllRealTimePrintingDialog(project, this))
        {
          dialogResult = dialog.ShowDialog();
          errors = dialog.Errors;
          printingStatus = dialog.ChangingValue;
        }

        // As above, a null or empty error list leads to the completion message, and any error
        // leads to the grid instead.
        bool hasError = (errors != null) ? errors.Count > 0 : false;
        if (hasError)
        {
          // データテーブルを作成します。
          bool isCategorySupported = project?.IsCategorySupported ?? false;
          using (var dataTable = new DataTable())
          {
            dataTable.Locale = CultureInfo.InvariantCulture;
            dataTable.Columns.Add(Strings.BatchConversionLayoutNo);
            if (isCategorySupported)
            {
              dataTable.Columns.Add(Strings.BatchConversionFolderName);
            }
            else
            {
              dataTable.Columns.Add(Strings.BatchConversionGroupName);
            }
            dataTable.Columns.Add(Strings.BatchConversionLayoutName);
            dataTable.Columns.Add(Strings.BatchConversionDescription);
            foreach (var error in errors)
            {
              dataTable.Rows.Add(new object[] { error.LayoutNo, error.GroupName, error.LayoutName, error.Message });
            }

            // エラーダイアログを表示します。
            using (var errorDialog = new MessageGridDialog())
            {
              // The error grid has the same four-column layout as the tax-rate result; only the
              // window title differs.
              errorDialog.Text = Strings.RealTimePrintingChangeTitle;
              errorDialog.DataSource = dataTable;
              errorDialog.RowHeadersVisible = true;

              errorDialog.ShowDialog();
            }
          }
        }
        else
        {
          if (dialogResult == DialogResult.OK)
          {
            string message;
            // The printing state read from the dialog decides whether the enabled or the disabled
            // completion text is shown.
            if (printingStatus) message = MessageString.ChangingRealTimePrintingCompletedEnabled;
            else message = MessageString.ChangingRealTimePrintingCompletedDisabled;
            MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>グリッドの間隔の設定処理です。</summary>
    private void GridSettings_Click(object sender, EventArgs e)
    {
      try
    {
      this.toolStripStatusLabel.Text = string.Empty;
      if (!this.ValidateActiveForm())
      {
        return;
      }

        // The stored grid intervals are doubles in millimetres, and the dialog works in decimal,
        // so they are converted both ways. For example, 2.5 becomes 2.5m for the dialog and goes
        // back as 2.5.
        var settings = Settings.Default;
        var intervalXMm = (decimal)settings.GridIntervalX;
        var intervalYMm = (decimal)settings.GridIntervalY;

      using (var dialog = new GridSettingsDialog(this.ActiveProject.LayoutSettings, intervalXMm, intervalYMm))
      {
        // Cancelling returns before anything changes, so neither the settings nor the open windows
        // are touched.
        if (dialog.ShowDialog() != DialogResult.OK)
        {
          return;
        }

          // 新規のグリッド間隔を適用し再描画させます。
          Settings.Default.GridIntervalX = (double)dialog.IntervalXMm;
          // The new values are written to Settings.Default in memory only; this method does not
          // call Save.
          Settings.Default.GridIntervalY = (double)dialog.IntervalYMm;
        }

        // 再描画を行います。
        foreach (var childForm in this.MdiChildren)
        {
          // Only layout design windows are refreshed so they redraw with the new grid; other MDI
          // children are skipped.
          if (childForm is LayoutDesignWindow)
          {
            ((LayoutDesignWindow)childForm).PBXRefresh(this, new DalleTro.Elements.RefreshEventArgs());
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>設定処理です。</summary>
    private void Settings_Click(object sender, EventArgs e)
    {
      try
      {
        this.toolStripStatusLabel.Text = string.Empty;
        if (!this.ValidateActiveForm())
        {
          return;
        }

        var isShow = false;
        // The property window counts as shown for every dock state except Unknown and Hidden,
        // which includes floating and auto-hide states.
        var state = this.mPropertyWindow.DockState;
        if (state == DockState.Unknown || state == DockState.Hidden)
        {
          isShow = false;
        }
        else
        {
          isShow = true;
        }

        // The open layout design windows are gathered and handed to the settings dialog, so it can
        // apply its changes to them.
        var layoutDesignWindows = new List<LayoutDesignWindow>();
        foreach (var childForm in this.MdiChildren)
        {
          if (childForm is LayoutDesignWindow)
          {
            layoutDesignWindows.Add((LayoutDesignWindow)childForm);
          }
        }

        // This dialog receives the mProject field, whereas the other commands in this file read
        // ActiveProject.
        using (var dialog = new ToolSettingsDialog(isShow, this.mProject, layoutDesignWindows))
        {
          var dialogResult = dialog.ShowDialog();
          if (dialogResult == DialogResult.OK)
          {
            if (dialog.PropertyWindowVisible)
            {
              // Show is called only when the window is hidden, so a window that is already visible
              // keeps its current dock position.
              if (this.mPropertyWindow.IsHidden)
              {
                this.mPropertyWindow.Show(this.dockPanel);
              }
            }
            else
            {
              this.mPropertyWindow.Hide();
            }
            // These three refreshes run after every OK, whatever was changed. The project window
            // is rebuilt only when the dialog reports that it needs it.
            this.UpdateFontTool();
            this.UpdateDataMenu();
            this.UpdateActiveObjectForProperty();

            if (dialog.IsUpdateProjectWindow) this.UpdateProjectWindow();
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>重ねて表示の処理です。</summary>
    private void WindowCascade_Click(object sender, EventArgs e)
    {
      try
      {
        this.toolStripStatusLabel.Text = string.Empty;
        if (!this.ValidateActiveForm())
        {
          return;
        }

        // Form.LayoutMdi rearranges only the MDI child forms; dock panel content is not affected.
        this.LayoutMdi(MdiLayout.Cascade);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>上下に並べて表示の処理です。</summary>
    private void WindowTileVertically_Click(object sender, EventArgs e)
    {
      try
      {
        this.toolStripStatusLabel.Text = string.Empty;
        if (!this.ValidateActiveForm())
        {
          return;
        }

        // Like cascade, this only calls LayoutMdi after the pending edit has been committed.
        this.LayoutMdi(MdiLayout.TileVertical);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>左右に並べて表示の処理です。</summary>
    private void WindowTileHorizontally_Click(object sender, EventArgs e)
    {
      try
      {
        this.toolStripStatusLabel.Text = string.Empty;
        if (!this.ValidateActiveForm())
        {
          return;
        }

        // Uses the same pattern, with the horizontal tile arrangement.
        this.LayoutMdi(MdiLayout.TileHorizontal);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>ヘルプの表示処理です。</summary>
    private void ShowHelp_Click(object sender, EventArgs e)
    {
      try
      {
        this.toolStripStatusLabel.Text = string.Empty;
        // Even opening help is blocked while the active form cannot commit its edit.
        if (!this.ValidateActiveForm())
        {
          return;
        }

        HelpInfo.ShowHelp(string.Empty);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>バージョン情報の表示処理です。</summary>
    private void Version_Click(object sender, EventArgs e)
    {
        try
        {
          this.toolStripStatusLabel.Text = string.Empty;
          if (!this.ValidateActiveForm())
          {
            return;
          }

          // Passing this as owner keeps the version dialog modal to the main frame.
          using (var dialog = new VersionDialog(false))
          {
            dialog.ShowDialog(this);
          }
        }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>遠隔操作ツールの呼び出し</summary>
    private void RemoteSupport_Click(object sender, EventArgs e)
    {
      try
      {
        this.toolStripStatusLabel.Text = string.Empty;
        if (!this.ValidateActiveForm())
        {
          return;
        }

        // The tool is looked for only in the application's startup folder, under the name held in
        // mConstTeamViewerQsExeName.
        var path = Path.Combine(Application.StartupPath, mConstTeamViewerQsExeName);
        // If the executable is not there, the command ends silently, without a message.
        if (!File.Exists(path))
        {
          return;
        }

        // Process.Start launches the tool and returns without waiting. A failure to start it is
        // shown by the catch block below.
        Process.Start(path);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>アクティブフォームの確定処理を行い、その結果を返します。</summary>
    private bool ValidateActiveForm()
    {
      // There are three cases: the property window, which commits by dropping text box focus; any
      // other active form, which uses WinForms validation; and no active form, which always
      // passes.
      if (this.mActiveForm is PropertyWindow)
      {
        // プロパティウィンドウの場合、編集中であれば確定処理を行います。
        var propertyWindow = (PropertyWindow)this.mActiveForm;
        // While a property value is being typed in, the grid's active control is an in-place
        // TextBox.
        var control = propertyWindow.propertyGrid.ActiveControl;
        if (control is TextBox)
        {
          // TextBox の場合アクティブを解除します。
          propertyWindow.propertyGrid.ActiveControl = null;
        }

        // The result is false only if a TextBox is still the grid's active control after the
        // attempt to clear it.
        return !(propertyWindow.propertyGrid.ActiveControl is TextBox);
      }
      else if (this.mActiveForm != null)
      {
        // ContainerControl.Validate(true) follows the form's AutoValidate setting and returns
        // false when a Validating handler cancels.
        return this.mActiveForm.Validate(true);
      }
      else
      {
        return true;
      }
    }

    /// <summary>定型ラベルレイアウトを作成します。</summary>
    private ProjectPresetLayout CreatePresetLayout()
    {
      // This wrapper and the other single-call wrappers below it, up to CreateTemplate and also
      // CreateInternals, do not check ActiveProject for null, so callers need an active project.
      var presetLayout = this.ActiveProject.CreatePresetLayout();
      return presetLayout;
    }

    /// <summary>カテゴリーを作成します。</summary>
    private ProjectCategory CreateCategory(ProjectCategory parent)
    {
      var category = this.ActiveProject.CreateCategory(parent);
      return category;
    }

    /// <summary>グループを作成します。</summary>
    private ProjectGroup CreateGroup()
    {
      var group = this.ActiveProject.CreateGroup();
      return group;
    }

    /// <summary>テンプレートを作成します。</summary>
    private ProjectTemplate CreateTemplate()
    {
      var template = this.ActiveProject.CreateTemplate();
      return template;
    }

    /// <summary>ラベルレイアウトを作成します。</summary>
    /// <param name="group">親グループです。作成時には null を指定しダイアログから選択させます。</param>
    private ProjectLayout CreateLayout(ProjectGroup group)
    {
      var project = this.ActiveProject;
      // Without an active project, nothing is created and null is returned.
      if (project == null)
      {
        return null;
      }

      InputDeviceInfo deviceInfo = project.InputDeviceInfo;
      if (deviceInfo != null)
      {
        // The device limits how many print formats there can be. For example, with
        // PrintFormatNoMax 99 and 99 layouts already present, the check throws instead of creating
        // a 100th. When there is no device info, no limit is applied.
        if (deviceInfo.FormatInfo.PrintFormatNoMax <= project.Layouts.Count)
        {
          throw new ExceededMaximumNumberOfItemException();
        }
      }

      if (group == null)
      {
        // A null group means the caller wants the user to pick a group in a dialog. If the dialog
        // yields no group, for example when it is cancelled, the next check returns null.
        group = this.SelectGroupWithoutTemplate();
      }

      if (group == null)
      {
        return null;
      }

      ProjectLayout layout = project.CreateLayout(group);
      return layout;
    }

    /// <summary>テーブルを作成します。</summary>
    private IList<ProjectTable> CreateTable()
    {
      var tables = new List<ProjectTable>();

      var project = this.ActiveProject;
      // The null-conditional operator lets a missing project fall through to returning an empty
      // list, without an exception.
      var deviceInfo = project?.InputDeviceInfo;
      if (project != null && deviceInfo != null)
      {
        // 入力装置情報からテーブル情報を作成します。
        InputDeviceTableInfo tableInfo = deviceInfo.TableInfo;

        // A device with string-table entries gets a single string table, except under the
        // ELabeDesigner tool type, which goes to the user and graphic table dialog instead.
        if (tableInfo.EntryMax > 0 && Properties.Settings.Default.ToolType != ToolTypes.ELabeDesigner)
        {
          // 文字列テーブルが存在する場合は文字列テーブルを作成します。
          ProjectTable table = project.CreateStringTable(false);
          tables.Add(table);
        }
        else
        {
          // With no user tables and no graphic tables, nothing is created. This includes the
          // ELabeDesigner case with string entries, which then returns an empty list.
          if (tableInfo.UserTables.Count > 0 || tableInfo.GraphicTables.Count > 0)
          {
            try
            {
              // ユーザ資源テーブル、グラフィックテーブルを選択表示します。
              using (var dialog = new TableAdditionDialog(project))
              {
                // Tables are taken only when the dialog returns OK; cancelling leaves the list
                // empty.
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                  foreach (var additionalTable in dialog.AdditionalTables)
                  {
                    tables.Add(additionalTable);
                  }
                }
              }
            }
            catch (System.InvalidOperationException ex)
            {
              // If the dialog throws InvalidOperationException under ELabeDesigner and the device
              // has string entries, a string table is created in its place; otherwise the
              // exception is rethrown.
              if (tableInfo.EntryMax > 0 && Properties.Settings.Default.ToolType == ToolTypes.ELabeDesigner)
              {
                ProjectTable table = project.CreateStringTable(false);
                tables.Add(table);
              }
              else
              {
                throw ex; 
              }          
            }
          }
        }

        // A single table is only opened in the editor and is not added or saved here, while two or
        // more are registered in bulk. An empty list does neither.
        if (tables.Count == 1)
        {
          // テーブルが 1 件だけ作成された時は編集画面をすぐに表示します。
          var cursorBak = Cursor.Current;
          this.ShowTable(tables[0]);
          Cursor.Current = cursorBak;
        }
        else if (tables.Count >= 2)
        {
          // テーブルを一括登録します。
          foreach (var table in tables)
          {
            // Each table is added and saved one at a time, and only after the loop is the project
            // saved and archived once, without closing it.
            project.AddTable(table, true);
            project.SaveTable(table, false);
          }

          // プロジェクトをクローズせずにアーカイブファイルへコピー処理を行います。
          project.SaveProjectAndArchive();
        }
      }

      // The list returned is the set of tables created. It may be empty, but it is never null.
      return tables;
    }

    /// <summary>グラフィックテーブルを作成します。</summary>
    private ProjectTable CreateGraphicTable()
    {
      var project = this.ActiveProject;
      if (project == null)
      {
        return null;
      }

      // The graphic table is opened for editing right away when one is created; a null result is
      // passed on without opening anything.
      ProjectTable table = project.CreateGraphicTable(false);
      if (table != null)
      {
        var cursorBak = Cursor.Current;
        this.ShowTable(table);
        Cursor.Current = cursorBak;
      }

      return table;
    }

    /// <summary>グラフィックを作成します。</summary>
    private ProjectGraphic CreateGraphic()
    {
      var project = this.ActiveProject;
      if (project == null)
      {
        return null;
      }

      Bitmap bitmap;

        // Only one file can be picked. CheckFileExists and CheckPathExists reject names that do
        // not exist before the dialog returns, and RestoreDirectory restores the process's current
        // directory after the dialog closes.
        using (var fileOpenDialog = new OpenFileDialog())
        {
          fileOpenDialog.Title = Strings.TitleSelectBitmap;
          fileOpenDialog.AddExtension = true;
          fileOpenDialog.CheckFileExists = true;

          fileOpenDialog.CheckPathExists = true;
          fileOpenDialog.Multiselect = false;

          fileOpenDialog.Filter = Strings.FilterImageFile;
          fileOpenDialog.InitialDirectory = Settings.Default.GraphicInitialDirectory;
          fileOpenDialog.RestoreDirectory = true;

        // The cursor is saved before the file dialog and restored after it, in the same way as
        // around the other dialogs here.
        var cursorBak = Cursor.Current;
          var ret = fileOpenDialog.ShowDialog(this);
          Cursor.Current = cursorBak;
          if (ret == DialogResult.OK)
          {
            try
        {
           // The Bitmap constructor throws ArgumentException for files it cannot read as an image,
           // and this is rethrown as InvalidOperationException with the not-supported-file
           // message.
           bitmap = new Bitmap(fileOpenDialog.FileName);
            }
            catch (ArgumentException e)
            {
              throw new InvalidOperationException(ErrorMessage.NotSupportedFile, e);
            }
          // The folder is remembered only after a successful load, so the next file dialog opens
          // there.
          Settings.Default.GraphicInitialDirectory = Path.GetDirectoryName(fileOpenDialog.FileName);
          }
          else
          {
          // On cancel, bitmap is null, and the CreateGraphic call below still runs with a null
          // bitmap.
          bitmap = null;
        }
      }

      // 2 値画像でない場合は変換します。
      if (bitmap != null && bitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
      {
        // Images that are not 1 bit per pixel are binarised with error diffusion. The original
        // bitmap is disposed at once and replaced by the converted one.
        var tmpBitmap = Bitmap2.TransformFormat(bitmap, Bitmap2.BinarizationMethodTypes.ErrorDiffusion);
        bitmap.Dispose();
        bitmap = tmpBitmap;

        // If the conversion gives back null, the method returns null before any graphic is
        // created.
        if (bitmap == null)
        {
          return null;
        }
      }

      // The graphic is created from the 1-bit bitmap, or from null if no file was picked.
      ProjectGraphic graphic = project.CreateGraphic(bitmap, false);

      // After disposal the variable is still non-null, so the later bitmapFile check still reads
      // bitmap != null as meaning that a file was picked.
      if (bitmap != null)
      {
        // ビットマップを解放します。
        bitmap.Dispose();
      }

      if (graphic != null)
      {
        // EditGraphic gives a disposable bitmap file whose path the editing dialog opens. Leaving
        // the using block releases it after the graphic has been registered.
        using (var bitmapFile = graphic.EditGraphic())
        {
          var filePath = bitmapFile.FileName;
          using (var dialog = new GraphicEditingDialog(filePath))
          {
            var cursorBak = Cursor.Current;
            dialog.ShowDialog();
            Cursor.Current = cursorBak;
          }

          // 編集した場合グラフィック設定ファイルを New に設定しとうろくを行います。
          if (bitmapFile.IsChanged || bitmap != null)
          {
            // The graphic is registered and saved when the user changed the image in the editor,
            // or when it was created from a picked file, even if it was not edited.
            graphic.SetGraphic(filePath);
            project.AddGraphic(graphic, false);
            project.SaveGraphic(graphic, true);
          }

          // Once the graphic is saved, its in-memory reference is dropped, which frees the image
          // memory.
          if (graphic.IsSaved)
          {
            // メモリーを解放します。
            graphic.GraphicReference = null;
          }
        }
      }
        // The graphic is returned even when it was not registered, for example after cancelling
        // the file dialog without editing.
        return graphic;
    }

    /// <summary>外字を作成します。</summary>
    private ProjectExChar CreateExChar()
    {
      var project = this.ActiveProject;
      if (project == null)
      {
        return null;
      }

      // The external character is created first and then edited in the registration dialog. A null
      // result skips the dialog and returns null.
      ProjectExChar exChar = project.CreateExChar(false);
      if (exChar != null)
      {
        using (var dialog = new frmRegisterExChar(exChar))
        {
          var cursorBak = Cursor.Current;
          dialog.ShowDialog(this);
          Cursor.Current = cursorBak;
        }
      }

        // The returned object is the same one the dialog worked on; this method does not check
        // whether the dialog was confirmed.
        return exChar;
    }

    /// <summary>登録パターンを作成します。</summary>
    private IList<ProjectInternal> CreateInternals()
    {
        // Creation of registered patterns is left entirely to the project, and its list is
        // returned unchanged.
        var table = ActiveProject.CreateInternals();
        return table;
    }

    /// <summary>カテゴリーのコピーを行います。</summary>
    private IList<ProjectCategory> CopyCategories(IList<ProjectCategory> categories)
    {
      var results = new List<ProjectCategory>();
      var project = this.ActiveProject;
      if (project != null)
      {
        var categoryList = new List<ProjectCategory>(categories);
        // The input is copied into a new array, so the caller's list is not handed to the
        // clipboard converter.
        var copyCategories = categoryList.ToArray();

        var categoryData = new DalleTro.ClipboardData.ProjectCategoryData();

        // プロジェクトに関連付けされていないフォルダへ変換しクリップボードに設定します。
        var newCategories = categoryData.SetCategories(copyCategories, project.LayoutSettings);
        // A null from the converter leaves the clipboard unchanged and returns an empty list.
        // Without a project, the list is empty too. Categories are converted with the layout
        // settings only, without the project archive.
        if (newCategories != null)
        {
          results.AddRange(newCategories);

          var dataObject = new DataObject();
          // The data is stored under its own type, so a paste can look it up by that type.
          dataObject.SetData(typeof(DalleTro.ClipboardData.ProjectCategoryData), categoryData);
          Clipboard.SetDataObject(dataObject);
        }
      }

      // The returned list holds the detached copies placed on the clipboard, not the original
      // categories.
      return results;
    }

    /// <summary>グループのコピーを行います。</summary>
    private IList<ProjectGroup> CopyGroups(IList<ProjectGroup> groups)
    {
      var results = new List<ProjectGroup>();
      var project = this.ActiveProject;
      if (project != null)
      {
        var groupList = new List<ProjectGroup>(groups);
        var copyGroups = groupList.ToArray();

        var groupData = new DalleTro.ClipboardData.ProjectGroupData();

        // プロジェクトに関連付けされていないグループへ変換しクリップボードに設定します。
        var newGroups = groupData.SetGroups(copyGroups, project.LayoutSettings, project.ProjectArchive);
        // Same flow as the category copy, but the project archive is also passed in, and a null
        // result again leaves the clipboard untouched.
        if (newGroups != null)
        {
          results.AddRange(newGroups);

          var dataObject = new DataObject();
          dataObject.SetData(typeof(DalleTro.ClipboardData.ProjectGroupData), groupData);
          Clipboard.SetDataObject(dataObject);
        }
      }

      return results;
    }

    /// <summary>定型ラベルレイアウトのコピーを行います。</summary>
    private IList<ProjectPresetLayout> CopyPresetLayouts(IList<ProjectPresetLayout> presetLayouts)
    {
      var results = new List<ProjectPresetLayout>();
      var project = this.ActiveProject;
      if (project != null)
      {
        var presetLayoutList = new List<ProjectPresetLayout>(presetLayouts);
        var copyPresetLayouts = presetLayoutList.ToArray();

        var presetLayoutData = new DalleTro.ClipboardData.ProjectPresetLayoutData();

        // プロジェクトに関連付けされていないレイアウトへ変換しクリップボードに設定します。
        var newPresetLayouts = presetLayoutData.SetPresetLayouts(copyPresetLayouts,
                                                                 project.LayoutSettings,
                                                                 project.ProjectArchive);
        // Preset layouts are converted with the layout settings and the archive. Only a non-null
        // result replaces the clipboard contents.
        if (newPresetLayouts != null)
        {
          results.AddRange(newPresetLayouts);

          var dataObject = new DataObject();
          dataObject.SetData(typeof(DalleTro.ClipboardData.ProjectPresetLayoutData), presetLayoutData);
          Clipboard.SetDataObject(dataObject);
        }
      }

      return results;
    }

    /// <summary>テンプレートのコピーを行います。</summary>
    private IList<ProjectTemplate> CopyTemplates(IList<ProjectTemplate> templates)
    {
      var results = new List<ProjectTemplate>();
      var project = this.ActiveProject;
      if (project != null)
      {
        var templateList = new List<ProjectTemplate>(templates);
        var copyTemplates = templateList.ToArray();

        var templateData = new DalleTro.ClipboardData.ProjectTemplateData();

        // プロジェクトに関連付けされていないテンプレートへ変換しクリップボードに設定します。
        var newTemplates = templateData.SetTemplates(copyTemplates, project.LayoutSettings, project.ProjectArchive);
        // Templates follow the same pattern; the returned list holds the detached copies, or is
        // empty.
        if (newTemplates != null)
        {
          results.AddRange(newTemplates);

          var dataObject = new DataObject();
          dataObject.SetData(typeof(DalleTro.ClipboardData.ProjectTemplateData), templateData);
          Clipboard.SetDataObject(dataObject);
        }
      }

      return results;
    }

    /// <summary>レイアウトのコピーを行います。</summary>
    private IList<ProjectLayout> CopyLayouts(IList<ProjectLayout> layouts)
    {
      var results = new List<ProjectLayout>();

      var project = this.ActiveProject;
      if (project != null)
      {
        var layoutList = new List<ProjectLayout>(layouts);
        var copyLayouts = layoutList.ToArray();

        var layoutData = new DalleTro.ClipboardData.ProjectLayoutData();

        // プロジェクトに関連付けされていないレイアウトへ変換しクリップボードに設定します。
        var newLayouts = layoutData.SetLayouts(copyLayouts, project.LayoutSettings, project.ProjectArchive);
        // Layouts follow the same pattern, with each copy detached from the project before it goes
        // to the clipboard.
        if (newLayouts != null)
        {
          results.AddRange(newLayouts);

          var dataObject = new DataObject();
          dataObject.SetData(typeof(DalleTro.ClipboardData.ProjectLayoutData), layoutData);
          Clipboard.SetDataObject(dataObject);
        }
      }

      return results;
    }

    #region テーブル、外字、グラフィックのコピー処理

    /// <summary>テーブルのコピーを行います。</summary>
    private IList<ProjectTable> CopyTables(IList<ProjectTable> tables)
    {
      var results = new List<ProjectTable>();
      var project = this.ActiveProject;
      if (project != null)
      {
        var tableList = new List<ProjectTable>(tables);
        var copyTables = tableList.ToArray();

        var tableData = new DalleTro.ClipboardData.ProjectTableData();

        // プロジェクトに関連付けされていないテーブルへ変換しクリップボードに設定します。
        var newTables = tableData.SetTables(copyTables, project.LayoutSettings, project.ProjectArchive);
        // Tables are placed on the clipboard under the ProjectTableData type. Setting a new
        // DataObject replaces whatever the clipboard held before.
        if (newTables != null)
        {
          results.AddRange(newTables);

          var dataObject = new DataObject();
          dataObject.SetData(typeof(DalleTro.ClipboardData.ProjectTableData), tableData);
          Clipboard.SetDataObject(dataObject);
        }
      }

      return results;
    }
    #endregion
    }
}
