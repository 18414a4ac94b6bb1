/*
 * Handles the button and context-menu clicks of the preset data entry dialog. These cover turning
 * rows of PresetDataTable into project layouts, previewing one row as a layout,
 * cut/copy/paste/delete of presets, the search window and per-column word wrap. Layout creation
 * runs in a fixed order: checks and confirmations, a save to the temporary folder, an optional SD
 * card or archive destination, removal of old layouts, generation from a filtered DataView, a
 * final save and then any output. Every handler wraps its work in try/catch and reports exceptions
 * in a message box titled with the application title, so nothing escapes the event. The handlers
 * share the progress control mProgress, which may be null and is checked before each use, the
 * search window field, and the layout and project preset objects of the partial class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio.Language;
using SylaRio.Properties;
using LorveVelEmu;

namespace SylaRio
{
    public partial class PresetDataEntryDialog : Form, ISearchReplace
    {
        /// <summary>
        /// [レイアウト作成] ボタンがクリックされた場合の処理を行います。
        /// </summary>
        private void buttonCreateLayout_Click(object sender, EventArgs e)
        {
            // Every exit from this block passes through the finally block, including the early
            // returns after a declined prompt. That block hides the progress control and restores
            // the default cursor.
            try
            {
                // Clears any status text left from an earlier run before the checks start.
                if (mProgress != null)
                {
                    mProgress.Text = string.Empty;
                }

                DataTable table = PresetDataTable;
                if (table == null)
                {
                    return;
                }

                // Decides whether any row would feed generation, using the same rule as the
                // DataView filter further down. Added and Modified rows always count. Unchanged
                // rows count only when the change-only box is clear. Deleted and Detached rows
                // fall to the default branch and never count. The loop stops at the first row that
                // counts.
                bool isAnyData = false;
                foreach (DataRow row in table.Rows)
                {
                    switch (row.RowState)
                    {
                        default:
                            continue;
                        case DataRowState.Unchanged:
                            if (!checkBoxChangeOnly.Checked)
                            {
                                isAnyData = true;
                            }
                            break;
                        case DataRowState.Added:
                        case DataRowState.Modified:
                            isAnyData = true;
                            break;
                    }
                    if (isAnyData)
                    {
                        break;
                    }
                }

                // Layouts waiting to be removed also count as work. A run with no qualifying rows
                // but something to remove still goes on, and it later takes the delete
                // confirmation instead of the overwrite one. Only when both are empty is the
                // no-data warning shown.
                IList<ProjectLayout> removeLayouts = GetRemoveLayouts();
                if (!isAnyData && removeLayouts.Count <= 0)
                {
                    MessageBox.Show(
                        ErrorMessage.NoData,
                        Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                InputDeviceInfo deviceInfo = mProject.InputDeviceInfo;

                // テンプレートの違和感のチェック
                ProjectTemplate projectTemplate = mProjectPreset.ProjectTemplate;

                // レイアウトの作成
                if (checkBoxCommandOutput.Checked &&
                    deviceInfo.DeviceType == InputDeviceInfo.InputDeviceTypes.BuiltInSD &&
                    mProject.IsDateTimeEnabled)
                {
                    // SD カード直接出力
                    DialogResult result;

                    // This warning appears only when command output is requested, the input device
                    // type is BuiltInSD and date/time is enabled on the project. The last argument
                    // is an identifier string that is passed to MessageBoxCheck along with the
                    // message.
                    result = MessageBoxCheck.Show(
                        MessageString.SdCardOutputToLorveVelConfirmation,
                        Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Warning,
                        "{964D4DFB-2694-4d0a-B25D-BCDB99AB4F77}");

                    // Any answer other than OK abandons the run before anything in the project has
                    // been changed.
                    if (result != DialogResult.OK)
                    {
                        return;
                    }
                }

                // A RecordCountMax of zero or less disables this check. For example, with a limit
                // of 100 and 120 layouts expected after creation, the user is warned. Cancel is
                // the default button, and only OK lets creation continue.
                int expectedLayoutCount = GetLayoutCountAfterCreating(removeLayouts);
                int maxValue = RecordCountMax;
                if (maxValue > 0 && maxValue < expectedLayoutCount)
                {
                    string message = string.Format(
                        CultureInfo.InvariantCulture,
                        ErrorMessage.OverLayoutEntryMaxCreatingLayout,
                        maxValue);

                    DialogResult result = MessageBox.Show(
                        message,
                        Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button2);

                    if (result != DialogResult.OK)
                    {
                        return;
                    }
                }

                // Any entry in the dictionary returned by the template check blocks creation. Only
                // a general message is shown, not the entries themselves.
                IDictionary<string, string> checkError = projectTemplate.CheckError();
                if (checkError.Count > 0)
                {
                    MessageBox.Show(
                        ErrorMessage.TemplateLayoutError,
                        Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                {
                    // 上書きの確認
                    DialogResult result;
                    // With rows to write, the prompt asks about overwriting. With only removals,
                    // it warns about deletion and makes No the default. In either case No sets the
                    // cancel status and ends the run.
                    if (isAnyData)
                    {
                        string message = string.Format(
                            CultureInfo.InvariantCulture,
                            Strings.ConfirmationForOverwrite);

                        result = MessageBox.Show(
                            message,
                            Settings.Default.ApplicationTitle,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question);
                    }
                    else
                    {
                        string message = string.Format(
                            CultureInfo.InvariantCulture,
                            Strings.ConfirmationForDelete);

                        result = MessageBox.Show(
                            message,
                            Settings.Default.ApplicationTitle,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button2);
                    }

                    if (result == DialogResult.No)
                    {
                        if (mProgress != null)
                        {
                            mProgress.Text = Strings.StatusCreatingLayoutsCancel;
                        }
                        return;
                    }
                }

                // This project, reached through the layout preset's finder, is the one that is
                // saved here, checked against the layout limit afterwards and handed to the output
                // calls.
                Project project = mLayoutPreset.ProjectFinder.Project;

                // An unsaved project must be saved before layouts are made. Declining ends the run
                // with the cancel status.
                if (!project.IsSaved)
                {
                    string message = string.Format(
                        CultureInfo.InvariantCulture,
                        Strings.MessageSaveForRunAny,
                        Strings.ReproduceLayout);

                    DialogResult result = MessageBox.Show(
                        message,
                        Settings.Default.ApplicationTitle,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);

                    if (result == DialogResult.No)
                    {
                        if (mProgress != null)
                        {
                            mProgress.Text = Strings.StatusCreatingLayoutsCancel;
                        }
                        return;
                    }
                }

                // プロジェクトファイルをテンポラリフォルダに保存
                if (!project.IsSaved)
                {
                    PrepareToSave(false, true);

                    IProgress progress = Owner as IProgress;
                    // The save goes only to the temporary save folder. Any non-zero result stops
                    // the run: a negative result shows the cancel status and a positive one shows
                    // the error status.
                    int saveResult = SavingProjectHelper.SaveAll(
                        project, Project.SaveProjectType.OnlyToTemporarySaveFolder, progress);
                    if (saveResult != 0) // 成功以外
                    {
                        if (mProgress != null)
                        {
                            if (saveResult < 0) // 保存がキャンセルされている場合
                            {
                                mProgress.Text = Strings.StatusCreatingLayoutsCancel;
                            }
                            else
                            {
                                mProgress.Text = Strings.StatusCreatingLayoutsError;
                            }
                        }
                        return;
                    }
                }

                // After this block, when command output is requested, destinationPath is set if
                // the device offers SD card output, which is checked first. Otherwise
                // archiveOutputSettings is set if archive output is offered. In all other cases
                // both stay null. The completion step picks the kind of output from whichever one
                // is set.
                string destinationPath;
                CommandOutput.ArchiveOutputSettings? archiveOutputSettings;
                if (checkBoxCommandOutput.Checked)
                {
                    InputDeviceFunctionInfo functionInfo = deviceInfo.FunctionInfo;
                    if (functionInfo.IsAvailableSDCardOutput)
                    {
                        // SD カード出力の場合
                        // ドライブ選択ダイアログを表示
                        using (OutputRemovableDiskSelectionDialog dialog = new OutputRemovableDiskSelectionDialog(mProject, false, false))
                        {
                            // Cancelling the drive selection ends the run before any layout is
                            // removed or generated.
                            DialogResult result = dialog.ShowDialog(this);
                            if (result != DialogResult.OK)
                            {
                                if (mProgress != null)
                                {
                                    mProgress.Text = Strings.StatusCreatingLayoutsCancel;
                                }
                                return;
                            }
                            // The chosen drive path is kept until generation has finished and is
                            // used for the SD card output run.
                            destinationPath = dialog.SelectedPath;
                            archiveOutputSettings = null;
                        }
                    }
                    else if (functionInfo.IsAvailableArchiveOutput)
                    {
                        // アーカイブファイル出力の場合
                        // 保存先のパスを決定
                        archiveOutputSettings = CommandOutput.ShowArchiveFileSaveDialog(mProject, null);
                        // An empty result means the archive save dialog was dismissed, which ends
                        // the run the same way as a cancelled drive choice.
                        if (!archiveOutputSettings.HasValue)
                        {
                            if (mProgress != null)
                            {
                                mProgress.Text = Strings.StatusCreatingLayoutsCancel;
                            }
                            return;
                        }

                        destinationPath = null;
                    }
                    else
                    {
                        destinationPath = null;
                        archiveOutputSettings = null;
                    }
                }
                else
                {
                    destinationPath = null;
                    archiveOutputSettings = null;
                }

                // Resets the progress control to a 0 to 100 range with step 1. The same control is
                // later passed to SetDataToIssue and to the output calls.
                if (mProgress != null)
                {
                    mProgress.Minimum = 0;
                    mProgress.Maximum = 100;
                    mProgress.Step = 1;
                    mProgress.Value = 0;
                    mProgress.Text = Strings.StatusCreatingLayouts;
                    mProgress.Show();
                }

                // 作成中
                Cursor.Current = Cursors.WaitCursor;

                // From here on the project is modified. Old layouts are removed before the new
                // ones are generated, and no prompt after this point can cancel the run.
                RemoveLayouts(removeLayouts);

                // 編集終了時の動作
                PrepareToSave(false, false);

                // レイアウトファイル情報更新
                UpdateLayoutFileInfo();

                // 事前の保存は使われなくなったので、保存済みフラグを戻す
                mProjectPreset.SavedWithoutCreatingLayout = IsChanged;

                // レイアウトの設定
                ProjectItemFinder finder = mLayoutPreset.ProjectFinder;

                // The template's items are walked in order so that numeric input values are
                // normalised before generation.
                Layout template = mLayoutPreset.Template;

                // 入力値の補正
                for (int i = 0; i < template.AllItems.Count; i++)
                {
                    LayoutItem item = template.AllItems[i];
                    if (item is LayoutItemSequence)
                    {
                        // The first sequence item that is not an additional-function sequence
                        // number ends the whole loop, so items after it are not touched.
                        // Non-sequence items are passed over.
                        if (!((LayoutItemSequence)item).IsAditionalFunctionSequenceNumber)
                        {
                            break;
                        }

                        // 単独入力の場合は素通し
                        if (((LayoutItemSequence)item).SequenceInputLengthCheck == SequenceInputLengthCheckTypes.Frexible &&
                            ((LayoutItemSequence)item).DataType == DataTypes.Precision)
                        {
                            // Items with Frexible length checking and the Precision data type keep
                            // their input exactly as it was typed.
                            continue;
                        }

                        // 入力値
                        string inputValue = item.InputValue;
                        // Non-empty values are rewritten in plain integer form, so "007" becomes
                        // "7" while "7" is left as it is. A value that int.Parse rejects throws an
                        // exception, which is reported by the catch block below.
                        if (inputValue != "")
                        {
                            int num = int.Parse(inputValue);
                            if (inputValue != num.ToString())
                            {
                                item.InputValue = num.ToString();
                            }
                        }
                    }
                }

                // Rows are chosen by the same rule as the check at the top. In change-only mode
                // the view keeps added rows and the current version of modified rows. Otherwise
                // CurrentRows keeps unchanged, added and modified rows and leaves deleted ones
                // out.
                DataView view = new DataView(PresetDataTable);
                if (checkBoxChangeOnly.Checked)
                {
                    view.RowStateFilter = DataViewRowState.Added | DataViewRowState.ModifiedCurrent;
                }
                else
                {
                    view.RowStateFilter = DataViewRowState.CurrentRows;
                }

                // レイアウトの生成
                IList<PresetDataException> errors = LayoutPreset.SetDataToIssue(finder, template, view, mProgress);

                // The errors are copied into a List so that the layout limit error below can be
                // appended to the generation errors.
                List<PresetDataException> errorList =
                    new List<PresetDataException>(errors);

                // 作成完了後の動作
                PrepareToSave(true, true);

                // Marked as created whether or not generation reported errors, and before the menu
                // is refreshed.
                mLayoutCreated = true;

                UpdateMenu();

                // As in the earlier check, a maxValue of zero or less means no limit.
                if (maxValue > 0 && project.Layouts.Count > maxValue)
                {
                    // At this point exceeding the limit is recorded as one more error instead of
                    // blocking. For example, with a limit of 100 and 105 layouts in the project,
                    // the error dialog is shown and no output is run.
                    string message = string.Format(
                        CultureInfo.InvariantCulture,
                        ErrorMessage.RegisteredLayoutCountExceedsMax,
                        maxValue);
                    var exception = new PresetDataException(message);
                    errorList.Add(exception);
                }

                OnLayoutCreated();

                // The project is saved before any errors are shown, so layouts generated from rows
                // that succeeded are kept even when other rows failed.
                Save();

                // All collected errors, from rows and from the limit check, are shown together in
                // one dialog after the progress control is hidden.
                if (errorList.Count > 0)
                {
                    // エラー
                    if (mProgress != null)
                    {
                        mProgress.Text = Strings.StatusCreatingLayoutsError;
                        mProgress.Hide();
                    }

                    ShowErrorDialog(errorList, Strings.TitleLayoutGenerationError);
                }
                else
                {
                    // Output runs only when there were no errors. A non-empty SD card path takes
                    // precedence over archive settings. With neither set, no output runs and no
                    // completion message is shown.
                    if (checkBoxCommandOutput.Checked)
                    {
                        // The output covers the project group of the current template.
                        ProjectGroup group = project.GetGroup(this.CurrentTemplate);
                        string message;

                        // SD カードに直接書き込み
                        if (!string.IsNullOrEmpty(destinationPath))
                        {
                            CommandOutput.RunSdCardOutput(
                                project, group, destinationPath, mProgress, LayoutItem.EditMode.Command);
                            message = MessageString.CreatingLayoutsAndSDCardOutputCompleted;
                        }
                        else if (archiveOutputSettings.HasValue)
                        {
                            CommandOutput.RunArchiveOutput(
                                project, group, archiveOutputSettings.Value, mProgress, LayoutItem.EditMode.Command);
                            message = MessageString.CreatingLayoutsAndDataOutputCompleted;
                        }
                        else
                        {
                            message = null;
                        }

                        if (mProgress != null)
                        {
                            mProgress.Hide();
                        }

                        if (message != null)
                        {
                            MessageBox.Show(
                                message,
                                Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                        }
                    }
                    else // 完了
                    {
                        // Without command output, completion sets the completed status, hides the
                        // progress control and shows a fixed message.
                        if (mProgress != null)
                        {
                            mProgress.Text = Strings.StatusCreatingLayoutsCompleted;
                            mProgress.Hide();
                        }

                        MessageBox.Show(
                            Strings.MessageCreatingLayoutsCompleted,
                            Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                }

                // In page mode the record at the binding position is displayed again, so the page
                // shows the data as it stands after generation.
                if (InputMode == PresetInputModes.Page)
                {
                    DisplayPageData(bindingSource.Position);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one raised by an output call, sets the error status and
                // shows the exception message as an error.
                if (mProgress != null)
                {
                    mProgress.Text = Strings.StatusCreatingLayoutsError;
                    mProgress.Hide();
                }

                MessageBox.Show(
                    ex.Message,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                if (mProgress != null)
                {
                    mProgress.Hide();
                }

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// [プレビュー] ボタンがクリックされた場合の処理を行います。
        /// </summary>
        private void buttonPreview_Click(object sender, EventArgs e)
        {
            try
            {
                if (mProgress != null)
                {
                    mProgress.Text = string.Empty;
                }

                // Runs the same preparation that layout creation uses before its temporary save,
                // and does so before the row to preview is read.
                PrepareToSave(false, true);

                DataRowView rowView;
                switch (InputMode)
                {
                    case PresetInputModes.List:
                        {
                            // List mode previews the grid's current row, so it needs one. Without
                            // a current row, a no-data warning is shown and nothing is previewed.
                            if (dataGridViewPresetData.CurrentRow == null)
                            {
                                MessageBox.Show(
                                    ErrorMessage.NoData,
                                    Settings.Default.ApplicationTitle,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                                return;
                            }

                            int currentRowIndex = dataGridViewPresetData.CurrentRow.Index;
                            // Narrows the selection to the current row. Selected cells and rows
                            // elsewhere are deselected and the current row is selected, so the
                            // grid shows which row is being previewed.
                            foreach (DataGridViewCell cell in dataGridViewPresetData.SelectedCells)
                            {
                                if (cell.RowIndex != currentRowIndex)
                                {
                                    cell.Selected = false;
                                }
                            }

                            foreach (DataGridViewRow row in dataGridViewPresetData.SelectedRows)
                            {
                                if (row.Index != currentRowIndex)
                                {
                                    row.Selected = false;
                                }
                            }

                            dataGridViewPresetData.Rows[currentRowIndex].Selected = true;
                            rowView = dataGridViewPresetData.Rows[currentRowIndex].DataBoundItem as DataRowView;
                            break;
                        }
                    case PresetInputModes.Page:
                        {
                            // Page mode uses the binding source's current item. Any other input
                            // mode leaves rowView null, and then nothing is previewed.
                            rowView = bindingSource.Current as DataRowView;
                            if (rowView == null)
                            {
                                MessageBox.Show(
                                    ErrorMessage.NoData,
                                    Settings.Default.ApplicationTitle,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                                return;
                            }
                            break;
                        }
                    default:
                        rowView = null;
                        break;
                }

                if (rowView != null)
                {
                    // レイアウト生成
                    DataRow dataRow = rowView.Row;
                    // Builds a layout from this single data row without adding rows to the
                    // generation run.
                    ProjectLayout layout = mLayoutPreset.SetPresetDataToIssue(dataRow);
                    ProjectItemFinder originalFinder = layout.ProjectFinder;
                    if (originalFinder != null)
                    {
                        // Gives the layout its own finder over the same project, with this layout
                        // as TemporaryLayout, replacing the finder it came with. A layout without
                        // a finder is left as it is.
                        ProjectItemFinder finder = new ProjectItemFinder(originalFinder.Project);
                        finder.TemporaryLayout = layout;
                        layout.ProjectFinder = finder;
                    }

                    try
                    {
                        // Reads the number and name from two fixed columns. The cast requires the
                        // number cell to hold an int, and a null name becomes an empty string. Any
                        // exception here is swallowed, and the layout keeps the number and name it
                        // already had.
                        int number = (int)dataRow["{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}"];
                        string name = Convert.ToString(dataRow["{439D9064-9B49-485b-BDBA-96F33E2712D8}"], CultureInfo.InvariantCulture) ?? string.Empty;
                        layout.SetLayoutNoAndName(number, name, false);
                    }
                    catch
                    {
                    }

                    // プレビュー
                    PreviewLayout previewLayout = new PreviewLayout(
                        0,
                        new List<ProjectLayout> { layout });

                    // レイアウトの準備
                    foreach (ProjectLayout editLayout in previewLayout.SelectableLayouts)
                    {
                        // Prepares each selectable layout's referenced layout for preview. Null
                        // layouts and null references are skipped.
                        var issuedLayout = (editLayout == null) ? null : editLayout.LayoutReference;
                        if (issuedLayout != null)
                        {
                            issuedLayout.PrepareToPreview();
                        }
                    }

                    // The preview window is modal, centred on its parent, kept off the taskbar and
                    // without a minimize box. The using block disposes of it once it closes.
                    using (var window = new PreviewWindow(
                        new List<PreviewLayout> { previewLayout }, LayoutItem.EditMode.Preview, mProject.SelectMultipleLayoutValue))
                    {
                        window.ShowInTaskbar = false;
                        window.MinimizeBox = false;
                        window.StartPosition = FormStartPosition.CenterParent;
                        window.ShowDialog();
                    }
                }
            }
            catch (DataSetException ex)
            {
                // DataSetException messages are shown as warnings. Any other exception is shown as
                // an error.
                MessageBox.Show(
                    ex.Message,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [閉じる] ボタンがクリックされた場合の処理を行います。
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing raises the form's closing events. Any exception from those handlers is
                // reported here instead of escaping the click.
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 選択ボタンがクリックされた場合の処理を行います。
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // One handler serves the four edit buttons and chooses the action from the sender.
                // Any other sender does nothing. Only cut and copy refresh the paste item
                // afterwards, because only they change what can be pasted.
                if (sender.Equals(this.buttonCut))
                {
                    CutPreset();
                    UpdateMenuPaste();
                }
                else if (sender.Equals(this.buttonCopy))
                {
                    CopyPreset();
                    UpdateMenuPaste();
                }
                else if (sender.Equals(this.buttonPaste))
                {
                    PastePreset();
                }
                else if (sender.Equals(this.buttonDelete))
                {
                    RemovePreset();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                   ex.Message,
                   Settings.Default.ApplicationTitle,
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [検索] ボタンを押したら、検索ウィンドウを表示します
        /// </summary>
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // At most one search window exists at a time. The field holds it while it is open,
                // and a second click only focuses it. The target columns are set before the window
                // is shown, and the window is owned by this dialog.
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
                MessageBox.Show(
                    ex.Message,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [検索] ウィンドウで閉じられた時の処理を行います。
        /// </summary>
        private void SearchWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Unsubscribing and clearing the field allows the next search click to create a
                // fresh window.
                mSearchWindow.FormClosed -= this.SearchWindow_FormClosed;
                mSearchWindow = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// メニュー表示前の処理を行います。
        /// </summary>
        private void contextMenuPreset_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                // The word wrap item and its separator are shown only in list mode and are hidden
                // in every other input mode.
                if (InputMode == PresetInputModes.List)
                {
                    IList<DataGridViewColumn> columns = this.SelectedColumns;
                    // A mix of wrapped and unwrapped selected columns gives an indeterminate check
                    // mark.
                    bool anyWrapped = false;
                    bool anyNotWrapped = false;
                    // The flags are gathered before the fixed column is taken out of the list, so
                    // that column still counts toward the check mark.
                    foreach (DataGridViewColumn column in columns)
                    {
                        if (column.DefaultCellStyle.WrapMode == DataGridViewTriState.True)
                        {
                            anyWrapped = true;
                        }
                        else
                        {
                            anyNotWrapped = true;
                        }
                    }

                    if (dataGridViewPresetData.Columns.Contains("{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}"))
                    {
                        columns.Remove(dataGridViewPresetData.Columns["{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}"]);
                    }

                    bool enabled;
                    CheckState checkState;
                    // The item is enabled only when at least one selected column remains after the
                    // fixed column is removed. For example, two wrapped columns give Checked, one
                    // wrapped and one unwrapped give Indeterminate, and an empty selection gives a
                    // disabled, unchecked item.
                    if (columns.Count > 0 && (anyWrapped || anyNotWrapped))
                    {
                        if (anyWrapped && anyNotWrapped)
                        {
                            checkState = CheckState.Indeterminate;
                        }
                        else
                        {
                            checkState = anyWrapped ? CheckState.Checked : CheckState.Unchecked;
                        }
                        enabled = true;
                    }
                    else
                    {
                        checkState = CheckState.Unchecked;
                        enabled = false;
                    }
                    this.toolStripMenuItemWordWrap.CheckState = checkState;
                    this.toolStripMenuItemWordWrap.Enabled = enabled;

                    this.toolStripSeparator1.Visible = true;
                    this.toolStripMenuItemWordWrap.Visible = true;
                }
                else
                {
                    this.toolStripSeparator1.Visible = false;
                    this.toolStripMenuItemWordWrap.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Context menu counterpart of the cut button. Like the button, it refreshes the paste item
        /// afterwards.
        /// </summary>
        private void toolStripMenuItemCut_Click(object sender, EventArgs e)
        {
            try
            {
                CutPreset();
                UpdateMenuPaste();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                   ex.Message,
                   Settings.Default.ApplicationTitle,
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Context menu counterpart of the copy button. It refreshes the paste item so the copied
        /// presets can be pasted.
        /// </summary>
        private void toolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            try
            {
                CopyPreset();
                UpdateMenuPaste();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                   ex.Message,
                   Settings.Default.ApplicationTitle,
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Context menu counterpart of the paste button.
        /// </summary>
        private void toolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            try
            {
                PastePreset();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                   ex.Message,
                   Settings.Default.ApplicationTitle,
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Context menu counterpart of the delete button.
        /// </summary>
        private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            try
            {
                RemovePreset();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                   ex.Message,
                   Settings.Default.ApplicationTitle,
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Error);
            }
        }

        private void toolStripMenuItemWordWrap_Click(object sender, EventArgs e)
        {
            try
            {
                if (InputMode == PresetInputModes.List)
                {
                    IList<DataGridViewColumn> columns = this.SelectedColumns;
                    // The fixed column is excluded, so this item never changes its wrap mode.
                    if (dataGridViewPresetData.Columns.Contains("{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}"))
                    {
                        columns.Remove(dataGridViewPresetData.Columns["{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}"]);
                    }

                    // Toggle rule: if any selected column is not wrapped, every selected column
                    // becomes wrapped (True). If all are already wrapped, they go back to NotSet
                    // and inherit the grid's setting. For example, one wrapped and one unwrapped
                    // column both end up as True.
                    DataGridViewTriState state = DataGridViewTriState.NotSet;
                    foreach (DataGridViewColumn column in columns)
                    {
                        if (column.DefaultCellStyle.WrapMode != DataGridViewTriState.True)
                        {
                            state = DataGridViewTriState.True;
                        }
                    }

                    foreach (DataGridViewColumn column in columns)
                    {
                        column.DefaultCellStyle.WrapMode = state;
                    }

                    // Row heights are recomputed so that rows grow or shrink to match the new wrap
                    // modes.
                    AutoResizeRowHeightListData();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                   ex.Message,
                   Settings.Default.ApplicationTitle,
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Error);
            }
        }
    }
}
