/*
 * Edits the input-item definitions of a project's preset table: each definition's name, digit
 * count, length check, character-type check, search attribute with its detail settings and a
 * non-print flag, plus three delivery checkboxes. All edits go into a clone of the loaded table.
 * mChangeRelatedDefinitions pairs each original definition with its clone so that Save can carry
 * renames into the table data and into layout fields. The grid shows one row per allowed item, and
 * handlers push cell edits into the clone while the buttons reorder, add or remove definitions and
 * then redraw. mDataLoading is raised while code rewrites the grid, so that grid events raised by
 * that rewriting are ignored. When the dialog closes, FormClosing either discards the clone or
 * calls Save, which validates it, reflects the changes and writes them through the project.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Help;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio.Language;
using SylaRio.Properties;
using ToolTypes = SylaRio.Properties.ToolTypes;
using Editions = SylaRio.Properties.Editions;

#endregion Using

namespace SylaRio
{
    #region Class PresetTableDefinitionDialog

    /// <summary>
    /// プリセットテーブル入力項目定義ダイアログ
    /// </summary>
    public class PresetTableDefinitionDialog : Form
    {
        #region Members

        /// <summary>
        /// Project entry being edited. It supplies ReadOnly, IsBelongingToOtherApp, ProjectFinder
        /// and ImportSettings, and Save gives it the edited clone through PresetTableReference.
        /// When it is null, the Load and FormClosing handlers return early.
        /// </summary>
        private ProjectPresetTable mProjectPresetTable;
        /// <summary>
        /// Table as it was read from the project. The dialog never edits it. Save uses its Data as
        /// the source for reflecting definition changes, and import warns when that data already
        /// has rows.
        /// </summary>
        private PresetTable mOriginalPresetTable;
        /// <summary>
        /// Working copy that every grid edit, button and checkbox writes to. It is null exactly
        /// when mOriginalPresetTable is null, so handlers that check either one can treat the
        /// dialog as having nothing to edit.
        /// </summary>
        private PresetTable mEditingPresetTable;
        /// <summary>
        /// Barcode search mode given by the caller. SetComboBoxAttribute reads it to decide whether
        /// the attribute column is shown at all.
        /// </summary>
        private SearchBarcodeModes mSearchBarcodeMode;
        /// <summary>
        /// Maps each original definition to the clone at the same position. Entries are added only
        /// in the constructor, so definitions created in the dialog have no key. Save and
        /// ReflectDefinitionChangeInLayout walk it to follow renamed definitions.
        /// </summary>
        private Dictionary<PresetTableDefinition, PresetTableDefinition> mChangeRelatedDefinitions;
        /// <summary>
        /// True while code rewrites grid cells or selection. CellBeginEdit, CellValidating,
        /// CellContentClick and UpdateRowOperationButtons return at once while it is set, so values
        /// written by code are not handled as user edits. Nested methods save the previous value
        /// and restore it.
        /// </summary>
        private bool mDataLoading;
        /// <summary>
        /// Set only after an import finishes. Save then empties the edited table's data rows,
        /// because the rows no longer match the imported definitions.
        /// </summary>
        private bool mIsPresetTableDataClear;

        #endregion Members

        #region Construction

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PresetTableDefinitionDialog(ProjectPresetTable projectPresetTable, SearchBarcodeModes searchBarcodeMode)
        {
            // Must run first, because it creates the grid, checkboxes and buttons that the rest of
            // the constructor touches.
            InitializeComponent();

            // The designer size becomes the smallest allowed size, so the user can enlarge the
            // dialog but not squeeze its layout.
            MinimumSize = Size;

            //データ初期化
            mProjectPresetTable = projectPresetTable;

            // A null project entry leaves both tables null, and every handler then treats the
            // dialog as empty.
            if (projectPresetTable == null)
            {
                mOriginalPresetTable = null;
            }
            else
            {
                // GetPresetTable may itself give null, and the next check handles that case the
                // same way as a missing entry.
                mOriginalPresetTable = projectPresetTable.GetPresetTable();
            }

            // Editing a clone means that closing with No leaves the project's table untouched.
            // Only Save hands the clone to the project entry.
            if (mOriginalPresetTable == null)
            {
                mEditingPresetTable = null;
            }
            else
            {
                mEditingPresetTable = (PresetTable)mOriginalPresetTable.Clone();
            }

            // Created even when there is no table, so later loops over it simply find no entries.
            mChangeRelatedDefinitions = new Dictionary<PresetTableDefinition, PresetTableDefinition>();

            if (mOriginalPresetTable != null && mEditingPresetTable != null)
            {
                // Pairs by index, which relies on the clone listing its definitions in the same
                // order as the original. For example, originals [A, B, C] map to clones [A', B',
                // C'].
                IList<PresetTableDefinition> originalDefinitionList = mOriginalPresetTable.AllDefinitions;
                IList<PresetTableDefinition> editDefinitionList = mEditingPresetTable.AllDefinitions;

                int originalDefinitionCount = originalDefinitionList.Count;
                for (int i = 0; i < originalDefinitionCount; i++)
                {
                    // Keys are the original objects, so a later rename of a clone leaves its
                    // pairing intact.
                    mChangeRelatedDefinitions[originalDefinitionList[i]] = editDefinitionList[i];
                }
            }

            mSearchBarcodeMode = searchBarcodeMode;
            // Only buttonImport sets this, and only after the import succeeds.
            mIsPresetTableDataClear = false;

            //プロジェクト
            ProjectItemFinder projectFinder = mProjectPresetTable.ProjectFinder;
            // Each delivery checkbox is shown only when the input device's preset table info
            // enables that feature. Without a finder, the checkboxes keep their designer
            // visibility.
            if (projectFinder != null)
            {
                checkBoxDeliveryAvailability.Visible = projectFinder.InputDeviceInfo.PresetTableInfo.IsEnableDeliveryAvailability;
                checkBoxDeliveryDate.Visible = projectFinder.InputDeviceInfo.PresetTableInfo.IsEnableDeliveryDate;
                checkBoxDeliveryDestination.Visible = projectFinder.InputDeviceInfo.PresetTableInfo.IsEnableDeliveryDestination;
            }

            //チェックボックスの初期化
            if (mEditingPresetTable == null)
            {
                // With no table there is nothing to reflect, so all three checkboxes start
                // unchecked.
                checkBoxDeliveryAvailability.Checked = false;
                checkBoxDeliveryDate.Checked = false;
                checkBoxDeliveryDestination.Checked = false;
            }
            else
            {
                // Assigning Checked can raise the CheckedChanged handlers wired in
                // InitializeComponent. Those handlers copy the value straight back into the clone.
                checkBoxDeliveryAvailability.Checked = mEditingPresetTable.IsUseDeliveryAvailability;
                checkBoxDeliveryDate.Checked = mEditingPresetTable.IsUseDeliveryDate;
                checkBoxDeliveryDestination.Checked = mEditingPresetTable.IsUseDeliveryDestination;
            }

            //画面更新
            LoadPresetTable();
        }

        #endregion Construction

        #region EventHandlers

        /// <summary>
        /// プリセットテーブル入力項目定義ダイアログ表示イベントハンドラ
        /// </summary>
        private void PresetTableDefinitionDialog_Load(object sender, EventArgs e)
        {
            // Only warns when the dialog opens. Editing is still allowed, and FormClosing is where
            // unsavable changes are discarded.
            try
            {
                // A dialog opened without a project entry has nothing to warn about.
                if (mProjectPresetTable == null)
                {
                    return;
                }

                // The other-app case is checked first, so a project that is both foreign and
                // read-only shows only the other-app warning.
                if (mProjectPresetTable.IsBelongingToOtherApp)
                {
                    //編集不可のため表示
                    PathUtils pathUtils = PathUtils.GetInstanceForProject(mProjectPresetTable.ProjectFinder.Project);
                    // Looks up the title of the tool that owns the project from the project's path
                    // info and inserts it into the warning text.
                    string toolName = Settings.GetApplicationTitle(pathUtils.ToolType, pathUtils.Edition, Settings.Default.InstalledForJapan);
                    string toolTitle = string.Format(
                        CultureInfo.InvariantCulture, MessageString.ProjectBelongingToOtherAppWarning, toolName);

                    MessageBox.Show(
                        toolTitle,
                        Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
                else if (mProjectPresetTable.ReadOnly)
                {
                    //読み取り専用のため表示
                    MessageBox.Show(
                        MessageString.FileReadOnlyWarning,
                        Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // A failure here is reported, but the dialog still opens.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// プリセットテーブル入力項目定義ダイアログ終了時イベントハンドラ
        /// </summary>
        private void PresetTableDefinitionDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The steps run in a fixed order: commit any pending cell edit, skip when nothing
            // changed, refuse to save foreign or read-only projects, then ask according to why the
            // form is closing.
            try
            {
                // Another handler has already cancelled the close, so none of the save logic runs.
                if (e.Cancel)
                {
                    //キャンセルの場合はダイアログを閉じない
                    return;
                }

                // With EditOnEnter, a cell can still be in edit mode. Its text has not yet gone
                // through CellValidating, so it is committed first so that IsChanged and Save see
                // the latest value.
                if (dataGridViewDefinition.EditingControl != null)
                {
                    //編集モードの場合は直近に変更されたセルをコミットする
                    //コミットに失敗した場合は閉じない
                    bool commit = dataGridViewDefinition.EndEditWithValidating();
                    // A failed commit keeps the dialog open with the cell still being edited.
                    if (!commit)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // Nothing was loaded, so the dialog closes and reports No to the caller.
                if (mProjectPresetTable == null || mEditingPresetTable == null)
                {
                    DialogResult = DialogResult.No;
                    return;
                }

                // An untouched clone closes without a prompt and reports No.
                if (!mEditingPresetTable.IsChanged)
                {
                    //変更が無い場合は保存を確認しない
                    DialogResult = DialogResult.No;
                    return;
                }

                // Changes exist but cannot be saved. OK discards them and closes, and Cancel keeps
                // the dialog open.
                if (mProjectPresetTable.ReadOnly || mProjectPresetTable.IsBelongingToOtherApp)
                {
                    //読み取り専用または別アプリのプロジェクトの場合は変更を破棄してダイアログを閉じる
                    string message;

                    // The owning tool's title goes into the message in the same way as the Load
                    // warning.
                    if (mProjectPresetTable.IsBelongingToOtherApp)
                    {
                        PathUtils pathUtils = PathUtils.GetInstanceForProject(mProjectPresetTable.ProjectFinder.Project);
                        string toolName = Settings.GetApplicationTitle(pathUtils.ToolType, pathUtils.Edition, Settings.Default.InstalledForJapan);
                        string toolTitle = string.Format(
                            CultureInfo.InvariantCulture, MessageString.ProjectBelongingToOtherAppResult, toolName);
                        message = toolTitle;
                    }
                    else
                    {
                        message = MessageString.FileReadOnlyResult;
                    }

                    // Button2, which is Cancel, is the default button, so pressing Enter keeps the
                    // edits rather than dropping them.
                    DialogResult result = MessageBox.Show(
                        message, Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.OK)
                    {
                        DialogResult = DialogResult.No;
                    }
                    else
                    {
                        e.Cancel = true;
                    }

                    return;
                }

                // From here on, the project is writable and the clone has changes.
                switch (e.CloseReason)
                {
                    // On Windows shutdown, Yes cancels the close so the user can still save, and
                    // No discards the changes and lets shutdown go on.
                    case CloseReason.WindowsShutDown:
                        //Windowsシャットダウン要因で終了する場合は保存するか確認する
                        string message2 = MessageString.SaveChangeToPresetTable + "\n\n" + MessageString.MessageWindowsShutDown;
                        // Only Yes or No is offered here, so no Save is attempted during shutdown.
                        DialogResult result2 = MessageBox.Show(message2, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result2 == DialogResult.Yes)
                        {
                            //OK：抑止する
                            e.Cancel = true;
                        }
                        else
                        {
                            //NO：OKを返して処理を継続させる。
                            DialogResult = DialogResult.No;
                        }
                        break;

                    // The owner form is closing, which means the project itself is closing.
                    // Changes are dropped without asking.
                    case CloseReason.FormOwnerClosing:
                        //プロジェクトが閉じられる場合は変更を破棄してダイアログを閉じる
                        DialogResult = DialogResult.No;
                        break;

                    // Any other close, such as buttonClose, whose DialogResult ends the modal
                    // dialog, asks Yes, No or Cancel.
                    default:
                        //キャンセルしない場合は保存するか確認する
                        DialogResult result = MessageBox.Show(
                            MessageString.SaveChangeToPresetTable, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        switch (result)
                        {
                            case DialogResult.Yes:
                                //OK：保存
                                bool saved = Save();
                                if (saved)
                                {
                                    // Yes tells the caller that the table was written.
                                    DialogResult = DialogResult.Yes;
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                                break;

                            case DialogResult.No:
                                //NO：保存しない
                                DialogResult = DialogResult.No;
                                break;

                            // Cancel, or any other answer, keeps the dialog open with the edits
                            // intact.
                            default:
                                e.Cancel = true;
                                break;
                        }
                        break;
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                // An access failure, such as one raised while saving, is shown as a warning, and
                // the close is cancelled so the edits are not lost.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                // Any other failure also keeps the dialog open, so the user can retry or discard
                // the changes.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// プリセットテーブル入力項目定義ダイアログ終了時イベントハンドラ
        /// </summary>
        private void PresetTableDefinitionDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after the form has already closed, so it can only tidy up and cannot stop the
            // close.
            try
            {
                //保存時用にプロジェクトが持つ一時的なプリセットテーブルを初期化する
                if (mProjectPresetTable != null && mProjectPresetTable.IsSaved)
                {
                    mProjectPresetTable.PresetTableReference = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// プリセットテーブル入力項目定義ダイアログヘルプボタンクリックイベントハンドラ
        /// </summary>
        private void PresetTableDefinitionDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // Cancelling the event stops the standard context-help cursor mode, so the
                // title-bar help button opens the help page directly.
                e.Cancel = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// プリセットテーブル入力項目定義ダイアログヘルプ要求イベントハンドラ
        /// </summary>
        private void PresetTableDefinitionDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the event handled keeps it from bubbling up to the owner form, so F1
                // opens this dialog's help only once.
                hlpevent.Handled = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 選択項目変更イベントハンドラ
        /// </summary>
        private void dataGridViewDefinition_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Add, Delete, Up and Down depend on which row is selected, so they are
                // re-evaluated whenever the selection moves.
                UpdateRowOperationButtons();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 編集前イベントハンドラ
        /// </summary>
        private void dataGridViewDefinition_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Skips edit rules while code is filling the grid.
            if (mDataLoading)
            {
                return;
            }

            try
            {
                // While the whole row is selected, as the button handlers leave it, no cell edit
                // starts, so an edit begins only once the selection has moved to a single cell.
                if (dataGridViewDefinition.Rows[e.RowIndex].Selected)
                {
                    //名前以外の項目の編集後に新規入力行に移動する事を避けるために、編集前に行の選択を更新する
                    e.Cancel = true;
                    return;
                }

                //入力項目情報を取得する
                PresetTableDefinition definition = GetDefinitionItem(e.RowIndex);

                if (definition == null)
                {
                    //定義が登録されていない場合
                    bool enable;

                    // Only the first empty row accepts input. That is row 0 of an empty list, or
                    // the row right after an available definition. For example, with 3
                    // definitions, row 3 takes a new name and rows 4 and beyond stay locked,
                    // because the definition before row 4 is null.
                    if (e.RowIndex - 1 >= 0)
                    {
                        PresetTableDefinition prevDefinition = GetDefinitionItem(e.RowIndex - 1);
                        if (prevDefinition == null)
                        {
                            enable = false;
                        }
                        else
                        {
                            enable = prevDefinition.IsAvailable;
                        }
                    }
                    else
                    {
                        enable = true;
                    }

                    // A new row may receive only a name. Its other columns open once
                    // CellValidating has created the definition.
                    if (enable)
                    {
                        //前行の入力項目が利用可能の場合は名前のみ編集可能（新規入力行）
                        if (e.ColumnIndex != dataGridViewTextBoxColumnName.Index)
                        {
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        //それ以外は編集不可
                        e.Cancel = true;
                    }
                }
                else
                {
                    //定義が登録されている場合
                    if (definition.IsAvailable)
                    {
                        // The digit-count cell's character limit is set from the number of digits
                        // in LengthMax. For example, a LengthMax of 128 gives "128", so at most 3
                        // characters. This limits the length of the text, not the value, so 999
                        // still fits.
                        if (e.ColumnIndex == dataGridViewTextBoxColumnLength.Index)
                        {
                            //入力項目の桁数の編集の場合は入力可能桁数を上限設定以下に制限する
                            int maxLength = definition.LengthMax;
                            // "D" with the invariant culture gives plain digits with no group
                            // separators, so the string's length is the digit count.
                            string text = maxLength.ToString("D", CultureInfo.InvariantCulture);

                            //セルに最大桁数を設定する
                            ((DataGridViewTextBoxCell)dataGridViewDefinition[dataGridViewTextBoxColumnLength.Index, e.RowIndex]).MaxInputLength = text.Length;
                        }
                    }
                    else
                    {
                        //利用不可の項目は名前のみ編集可能
                        if (e.ColumnIndex != dataGridViewTextBoxColumnName.Index)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An error here is reported, and the edit proceeds according to whatever e.Cancel
                // already holds.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 入力値検証イベントハンドラ
        /// </summary>
        private void dataGridViewDefinition_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Ignored during code-driven rewrites, so the redraw does not feed its own values back
            // into the clone.
            if (mDataLoading)
            {
                return;
            }

            // Applies the typed value to the clone in this handler. Any exception thrown while the
            // value is applied lands in the catch below, which keeps the cell in edit mode.
            try
            {
                //入力項目定義情報取得する
                PresetTableDefinition definition = GetDefinitionItem(e.RowIndex);

                // Only available definitions accept values for the non-name columns. Unavailable
                // ones only get a name.
                bool used;
                if (definition == null)
                {
                    used = false;
                }
                else
                {
                    used = definition.IsAvailable;
                }

                if (e.ColumnIndex == dataGridViewTextBoxColumnName.Index)
                {
                    //名前の編集後
                    string name;

                    // A null value counts as an empty name.
                    if (e.FormattedValue == null)
                    {
                        name = string.Empty;
                    }
                    else
                    {
                        name = e.FormattedValue.ToString();
                    }

                    // Only the row right after the last definition can reach here, because of
                    // CellBeginEdit. An empty name on that row creates nothing.
                    if (definition == null)
                    {
                        if (!string.IsNullOrEmpty(name) && mEditingPresetTable != null)
                        {
                            //新規入力行の場合
                            //入力チェック前に取得しているdefinitionはnullのため再度定義配列に保持されている項目定義情報を取得する
                            //definitionにはnull以外が設定される
                            definition = mEditingPresetTable.AddNewDefinition(name);
                        }
                    }
                    else
                    {
                        //登録済み行
                        definition.Name = name;
                    }
                }
                else if (e.ColumnIndex == dataGridViewTextBoxColumnLength.Index)
                {
                    //桁数の編集後
                    if (definition != null)
                    {
                        // Length is taken only from available definitions.
                        if (used)
                        {
                            int length;

                            try
                            {
                                // Text that is not a number, such as "abc" or an empty string,
                                // makes Convert throw, and the value falls back to 0. The
                                // definition's Length setter then decides whether 0 is acceptable.
                                length = Convert.ToInt32(e.FormattedValue, CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                // 0 is used for any conversion failure, including a value too
                                // large for an int.
                                length = 0;
                            }

                            //一部項目は上限値を超える値が入力されている場合は、入力されている値(上限値を超えた値)をViewに反映するためにthrowするExceptionはキャッチする
                            definition.Length = length;
                        }
                    }
                }
                else if (e.ColumnIndex == dataGridViewComboBoxColumnLengthCheck.Index)
                {
                    //桁数チェックの編集後
                    if (definition != null)
                    {
                        if (used)
                        {
                            // Turns the selected display text back into the enum with the same
                            // TypeConverter that produced the combo items, so the strings
                            // round-trip.
                            string check;

                            if (e.FormattedValue == null)
                            {
                                check = string.Empty;
                            }
                            else
                            {
                                check = e.FormattedValue.ToString();
                            }

                            InputLengthCheckTypes chk;
                            // If there is no converter, DontCare is used. Text that the converter
                            // does not recognise throws, and the catch below handles it.
                            TypeConverter converter = TypeDescriptor.GetConverter(typeof(InputLengthCheckTypes));
                            if (converter == null)
                            {
                                chk = InputLengthCheckTypes.DontCare; // 0
                            }
                            else
                            {
                                // The cast is valid because the converter is requested for
                                // InputLengthCheckTypes itself.
                                chk = (InputLengthCheckTypes)converter.ConvertFrom(check);
                            }

                            //桁数チェック不正の場合は例外が発生するのでdefinitionオブジェクトには入力誤り
                            //となる設定が保持されたままになってしまう。このため利用時にチェックを実施することに
                            definition.InputLengthCheck = chk;
                        }
                    }
                }
                else if (e.ColumnIndex == dataGridViewComboBoxColumnCharacterTypeCheck.Index)
                {
                    //文字種チェックの編集後
                    if (definition != null)
                    {
                        // The same text-to-enum conversion as the length-check column, here for
                        // the character-type check.
                        if (used)
                        {
                            //文字種チェックを変更した場合は文字種に許可以外の文字がないかチェックする
                            string type;

                            if (e.FormattedValue == null)
                            {
                                type = string.Empty;
                            }
                            else
                            {
                                type = e.FormattedValue.ToString();
                            }

                            InputCharCheckTypes check;
                            // A missing converter gives DontCare, and unknown text throws into the
                            // catch.
                            TypeConverter converter = TypeDescriptor.GetConverter(typeof(InputCharCheckTypes));
                            if (converter == null)
                            {
                                check = InputCharCheckTypes.DontCare; // 0
                            }
                            else
                            {
                                // The result goes onto the definition only after conversion
                                // succeeds, so a failed conversion leaves the previous check
                                // unchanged.
                                check = (InputCharCheckTypes)converter.ConvertFrom(type);
                            }

                            //文字種チェック不正の場合は例外が発生するのでdefinitionオブジェクトには入力誤り
                            //となる設定が保持されたままになってしまう。このため利用時にチェックを実施することに
                            definition.InputCharCheck = check;
                        }
                    }
                }
                else if (e.ColumnIndex == dataGridViewCheckBoxColumnIsNotWriteble.Index)
                {
                    //非印刷対象
                    if (definition != null)
                    {
                        //利用可能な定義情報だけ反映する
                        if (used)
                        {
                            // Convert.ToBoolean accepts either a bool or the text "true" or
                            // "false", which match the column's TrueValue and FalseValue.
                            bool check;

                            // A null value counts as unchecked.
                            if (e.FormattedValue == null)
                            {
                                check = false;
                            }
                            else
                            {
                                check = Convert.ToBoolean(e.FormattedValue);
                            }

                            // Stored only for available definitions. The column is hidden unless
                            // InitializeDataGridView's settings allow it.
                            definition.IsNotWriteble = check;
                        }
                    }
                }

                //登録済み定義の場合は入力チェック完了後に編集後の値で再取得し元の定義配列に反映する
                UpdateDataGridViewDefinitionData(e.RowIndex);
            }
            catch (Exception ex)
            {
                // The cell is always kept in edit mode. The only choice is whether the typed text
                // is kept for correction or discarded.
                DialogResult errorResult;

                // For the two check combo columns, only OK is offered and the edit is always
                // discarded.
                if (e.ColumnIndex == dataGridViewComboBoxColumnLengthCheck.Index || e.ColumnIndex == dataGridViewComboBoxColumnCharacterTypeCheck.Index)
                {
                    //桁数チェック・文字種チェックはDataErrorイベントでも利用される
                    //DataErrorイベントでは表示されなくなるので、例外のメッセージを表示しておく
                    MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Forced to Cancel so that the RefreshEdit below always runs for these
                    // columns.
                    errorResult = DialogResult.Cancel;
                }
                else
                {
                    // For other columns, OK keeps the typed text so it can be corrected, and
                    // Cancel restores the stored value.
                    errorResult = MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                }

                // RefreshEdit reloads the editing control from the cell's value, which throws away
                // the rejected text.
                if (errorResult == DialogResult.Cancel)
                {
                    //編集を破棄する
                    dataGridViewDefinition.RefreshEdit();
                }

                //入力値検証を失敗して編集モードを継続させる
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 不正値入力時発生イベントハンドラ
        /// </summary>
        private void dataGridViewDefinition_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            //This will let the exception be handled in the default way 
            //(displayed in the default error dialog box) and prevent 
            //the cell from being updated with the same value.

            e.ThrowException = false;
            // The grid's own error dialog is suppressed, and the offending cell is blanked so it
            // no longer holds a value it cannot show or parse, such as a combo value missing from
            // Items.
            dataGridViewDefinition[e.ColumnIndex, e.RowIndex].Value = null;
        }

        /// <summary>
        /// 追加ボタンクリックイベントハンドラ
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Inserts an empty definition at the selected row, so that row and every row below it
            // shift down by one.
            try
            {
                // Nothing to insert into without a table.
                if (mEditingPresetTable == null)
                {
                    return;
                }

                // MultiSelect is false, so at most one row can be selected, and it gives the
                // insert position.
                DataGridViewSelectedRowCollection selectedRows = dataGridViewDefinition.SelectedRows;

                // With no selection there is no position to insert at.
                if (selectedRows.Count <= 0)
                {
                    return;
                }

                // UpdateRowOperationButtons leaves Add disabled when the last grid row already
                // holds an available definition, which keeps inserts within the ItemCountMax rows.
                int rowIndex = selectedRows[0].Index;

                //選択したインデックスに新規項目定義を挿入する
                mEditingPresetTable.InsertNewDefinition(rowIndex, null);

                // The redraw runs with mDataLoading set, so the SelectionChanged raised by it
                // skips UpdateRowOperationButtons. The buttons are updated once, after the flag is
                // cleared.
                try
                {
                    //イベントハンドラを実行しないようにする
                    mDataLoading = true;

                    //画面更新
                    UpdateDataGridViewDefinitionData();

                    //選択位置を移動する
                    dataGridViewDefinition[0, rowIndex].Selected = true;
                    // Both the cell and the row are selected. With the row selected, CellBeginEdit
                    // refuses the next edit until the user picks a cell.
                    dataGridViewDefinition.Rows[rowIndex].Selected = true;
                }
                finally
                {
                    // Cleared in finally so a failed redraw cannot leave every grid handler
                    // disabled.
                    mDataLoading = false;
                }

                //行の移動用ボタンの状態を更新する
                UpdateRowOperationButtons();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 削除ボタンクリックイベントハンドラ
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Deletes the selected definition, has the table trim unavailable definitions from its
            // end, then redraws and moves the selection.
            try
            {
                // Nothing to delete from without a table.
                if (mEditingPresetTable == null)
                {
                    return;
                }

                // At most one row can be selected, because MultiSelect is false.
                DataGridViewSelectedRowCollection selectedRows = dataGridViewDefinition.SelectedRows;

                // Without a selected row there is nothing to delete.
                if (selectedRows.Count <= 0)
                {
                    return;
                }

                // Delete is enabled only on rows that hold a definition, so this index refers to
                // an existing one.
                int rowIndex = selectedRows[0].Index;

                //選択したインデックスの項目定義を削除する
                mEditingPresetTable.RemoveDefinitionAt(rowIndex);

                //利用不可の項目定義を削除する
                mEditingPresetTable.RemoveLastUnavailableDefinitions();

                // The redraw is shielded from grid handlers in the same way as in buttonAdd_Click.
                try
                {
                    //イベントハンドラを実行しないようにする
                    mDataLoading = true;

                    //画面更新
                    UpdateDataGridViewDefinitionData();

                    //選択位置を移動する
                    int moveIndex = Math.Min(rowIndex, mEditingPresetTable.UserDefinitions.Count - 1);
                    // Clamps the new selection to the last remaining definition. For example, with
                    // 5 definitions, deleting row 4 gives min(4, 3) = 3. Deleting the only
                    // definition gives min(0, -1) = -1, which Max raises to row 0.
                    moveIndex = Math.Max(moveIndex, 0);
                    // Row 0 exists as long as ItemCountMax is at least 1.
                    dataGridViewDefinition[0, moveIndex].Selected = true;
                    dataGridViewDefinition.Rows[moveIndex].Selected = true;
                }
                finally
                {
                    // Reset even if the redraw or the selection throws.
                    mDataLoading = false;
                }

                //行の移動用ボタンの状態を更新する
                UpdateRowOperationButtons();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 上移動ボタンクリックイベントハンドラ
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            // Moves the selected definition one place up, has the table trim unavailable
            // definitions from its end, and keeps the selection on the moved item.
            try
            {
                // Nothing to move without a table.
                if (mEditingPresetTable == null)
                {
                    return;
                }

                // At most one row can be selected, because MultiSelect is false.
                DataGridViewSelectedRowCollection selectedRows = dataGridViewDefinition.SelectedRows;

                // Without a selected row there is nothing to move.
                if (selectedRows.Count <= 0)
                {
                    return;
                }

                // Up is enabled only when rowIndex is greater than 0, so rowIndex - 1 below is a
                // valid row.
                int rowIndex = selectedRows[0].Index;

                //指定インデックスの入力項目定義を上に移動する
                mEditingPresetTable.MoveDefinitionUp(rowIndex);

                //利用不可の項目定義を削除する
                mEditingPresetTable.RemoveLastUnavailableDefinitions();

                // The redraw is shielded from grid handlers in the same way as in buttonAdd_Click.
                try
                {
                    //イベントハンドラを実行しないようにする
                    mDataLoading = true;

                    //画面更新
                    UpdateDataGridViewDefinitionData();

                    //選択位置を移動する
                    dataGridViewDefinition[0, rowIndex - 1].Selected = true;
                    // The selection follows the moved definition to its new row.
                    dataGridViewDefinition.Rows[rowIndex - 1].Selected = true;
                }
                finally
                {
                    // Reset even if the redraw or the selection throws.
                    mDataLoading = false;
                }

                //行の移動用ボタンの状態を更新する
                UpdateRowOperationButtons();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 下移動ボタンクリックイベントハンドラ
        /// </summary>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            // Moves the selected definition one place down. Unlike Up and Delete, this does not
            // ask the table to trim unavailable definitions afterwards.
            try
            {
                // Nothing to move without a table.
                if (mEditingPresetTable == null)
                {
                    return;
                }

                // At most one row can be selected, because MultiSelect is false.
                DataGridViewSelectedRowCollection selectedRows = dataGridViewDefinition.SelectedRows;

                // Without a selected row there is nothing to move.
                if (selectedRows.Count <= 0)
                {
                    return;
                }

                // Down is enabled only when the row is not the grid's last, so rowIndex + 1 below
                // is a valid row.
                int rowIndex = selectedRows[0].Index;

                //指定インデックスの入力項目を下に移動する
                mEditingPresetTable.MoveDefinitionDown(rowIndex);

                // The redraw is shielded from grid handlers in the same way as in buttonAdd_Click.
                try
                {
                    //イベントハンドラを実行しないようにする
                    mDataLoading = true;

                    //画面更新
                    UpdateDataGridViewDefinitionData();

                    //選択位置を移動する
                    dataGridViewDefinition[0, rowIndex + 1].Selected = true;
                    // The selection follows the moved definition to its new row.
                    dataGridViewDefinition.Rows[rowIndex + 1].Selected = true;
                }
                finally
                {
                    // Reset even if the redraw or the selection throws.
                    mDataLoading = false;
                }

                //行の移動用ボタンの状態を更新する
                UpdateRowOperationButtons();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// エクスポートボタンクリックイベントハンドラ
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            try
            {
                // The clone is null exactly when the original is null, so checking the original
                // also covers the clone that is exported below.
                if (mOriginalPresetTable == null)
                {
                    return;
                }

                string filePath;

                //エクスポートファイル選択ダイアログの表示
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    string filter = string.Empty;
                    // Cached culture data is dropped before the filter string is read from
                    // resources.
                    CultureInfo.CurrentCulture.ClearCachedData();

                    filter += Strings.FilterXmlFile;

                    dialog.FileName = string.Empty;
                    dialog.Filter = filter;
                    dialog.Title = Strings.TitleExportPresetTableDefinition;
                    // RestoreDirectory puts the process's current directory back after the dialog
                    // closes.
                    dialog.RestoreDirectory = true;

                    // Cancelling the file dialog exports nothing.
                    DialogResult result = dialog.ShowDialog();
                    if (result != DialogResult.OK)
                    {
                        return;
                    }

                    // Called before FileName is read, so the path used below is the one this
                    // helper leaves in the dialog.
                    PathUtils.AddSelectedExtensionToSaveFileDialog(dialog);

                    filePath = dialog.FileName;
                }

                //エクスポート処理。ビジー状態を表示する。
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    //編集中のプリセットテーブルの入力項目定義をエクスポートする
                    mEditingPresetTable.Export(filePath);
                }
                finally
                {
                    // Restores the normal cursor whether or not the export succeeded.
                    Cursor.Current = Cursors.Default;
                }

                // Reached only if the export did not throw, so the completion message is shown
                // only on success.
                MessageBox.Show(MessageString.PresetTableDifinitionExportIsFinished, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// インポートボタンクリックイベントハンドラ
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a loaded table there is nothing to import into.
                if (mOriginalPresetTable == null)
                {
                    return;
                }

                string filePath;

                // Existing data rows are cleared after an import, so the user must agree before a
                // file is even chosen.
                DataTable mPresetTableData = mOriginalPresetTable.Data;
                if (mPresetTableData.Rows.Count > 0)
                {
                    // Cancel here stops the import before the file dialog appears.
                    DialogResult result = MessageBox.Show(
                        MessageString.PresetTableDataClearForImportDifinition,
                        Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Warning);

                    if (result != DialogResult.OK)
                    {
                        return;
                    }
                }

                //インポートファイル選択ダイアログの表示
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    string filter = string.Empty;
                    // Cached culture data is dropped before the filter string is read, as in the
                    // export handler.
                    CultureInfo.CurrentCulture.ClearCachedData();

                    filter += Strings.FilterXmlFile;

                    dialog.FileName = string.Empty;
                    dialog.Filter = filter;
                    dialog.Title = Strings.TitleImportPresetTableDefinition;
                    dialog.RestoreDirectory = true;

                    // Cancelling the file dialog imports nothing.
                    DialogResult result = dialog.ShowDialog();
                    if (result != DialogResult.OK)
                    {
                        return;
                    }

                    filePath = dialog.FileName;
                }

                // The existing-data question is asked only when the clone already has user
                // definitions, because with an empty list both handling modes give the same
                // result.
                bool mdataInfoExist = false;

                var userDefinitionsIsExist = mEditingPresetTable.UserDefinitions.Count;
                if (userDefinitionsIsExist > 0)
                {
                    mdataInfoExist = true;
                }

                //情報が保持されていない場合には取込み方法のチェックまで行わない
                ProjectTableImportSettings importSetting = mProjectPresetTable?.ImportSettings;

                // With no import settings, the question is skipped and the Remove handling is
                // used.
                if (importSetting != null)
                {
                    //ユーザ定義があるとき
                    if (mdataInfoExist)
                    {
                        // The dialog starts from the handling last stored in the settings.
                        using (ImportExistingDataHandlingDialog dlg = new ImportExistingDataHandlingDialog(ImportExistingDataHandlingDialog.UsageTypes.PresetDifinition))
                        {
                            dlg.ExistingDataHandling = importSetting.ExistingDataHandling;
                            // Cancel here aborts the import.
                            DialogResult dialogResult = dlg.ShowDialog();
                            if (dialogResult != DialogResult.OK)
                            {
                                return;
                            }

                            // The choice is written back into the shared settings object, so the
                            // next import starts from it.
                            importSetting.ExistingDataHandling = dlg.ExistingDataHandling;
                        }
                    }
                }

                //インポート処理。ビジー状態を表示する。
                Cursor.Current = Cursors.WaitCursor;

                //事前に取り込みファイルのバージョンをチェックする。
                PresetTableDefinitionImportExportFile file = PresetTableDefinitionImportExportFile.Open(filePath, true);
                try
                {
                    // A positive result means the file was written by a newer version. The user is
                    // warned, but the import continues.
                    int chk = file.CompareFileVersion(true);
                    if (chk > 0)
                    {
                        string message = string.Format(
                            CultureInfo.InvariantCulture, MessageString.FileNewVersionWarningToAdd, file.CreateFileVersion);
                        MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // A file that had errors corrected while it was read also only produces a
                    // warning before the import continues.
                    bool errorCorrected = file.GetErrorCorrected(true);
                    if (errorCorrected)
                    {
                        string message2 = MessageString.FileErrorCorrectedWarningToAdd;
                        MessageBox.Show(message2, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                finally
                {
                    // Closed even if a check throws, so the file is not left open.
                    file.Close();
                }

                //インポートファイルの入力項目定義を追加する
                Import(filePath, importSetting?.ExistingDataHandling ?? ExistingDataHandlingType.Remove);
                // Marked only after the import has succeeded, so a cancelled import keeps the data.
                mIsPresetTableDataClear = true;
                // Redraws every row from the clone, which now holds the imported definitions.
                UpdateDataGridViewDefinitionData();
                // Restored before the completion message is shown.
                Cursor.Current = Cursors.Default;

                // Shown only after a successful import, because any failure jumps to the catch
                // below.
                MessageBox.Show(MessageString.PresetTableDefinitionImportIsFinished, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion EventHandlers

        #region Methods

        /// <summary>
        /// プリセットテーブル入力項目定義インポートファイルの取込処理
        /// </summary>
        private void Import(string filePath, ExistingDataHandlingType existingDataHandling)
        {
            // The file is reopened to read its definitions. With Remove, current definitions [A,
            // B] and file definitions [B, C] end as [B, C] in file order.
            PresetTableDefinitionImportExportFile file = PresetTableDefinitionImportExportFile.Open(filePath, true);
            try
            {
                //Removeが既定
                if (existingDataHandling == ExistingDataHandlingType.Remove)
                {
                    //現状の入力項目定義は削除して、取り込んだ入力項目定義を利用する
                    ImportRemove(file.UserDefinitions);
                }
                else
                {
                    //現状の入力項目定義は取り込む入力項目定義と名前が重複する場合は置き換えて
                    //取り込んだ入力項目定義を利用する
                    ImportAdd(file.UserDefinitions);
                }
            }
            finally
            {
                // Closed in finally, even if building the definitions fails partway.
                file.Close();
            }
        }

        /// <summary>
        /// プリセットテーブル入力項目定義インポートファイルの削除取込
        /// </summary>
        private void ImportRemove(List<PresetTableFileDefinition> userDefinitions)
        {
            //編集中のプリセットテーブルの入力項目定義を全て削除する
            mEditingPresetTable.ClearDefinition();

            //ファイルに保存されている入力項目定義を作成する
            foreach (PresetTableFileDefinition fileDefinition in userDefinitions)
            {
                //ファイルの入力項目定義情報を作成する
                PresetTableDefinition definition = new PresetTableDefinition(mEditingPresetTable, fileDefinition);

                //プリセットテーブルに新規の入力項目定義を追加する
                mEditingPresetTable.AddNewDefinition(definition);
            }
        }

        /// <summary>
        /// プリセットテーブル入力項目定義インポートファイルの置き換え追加取込
        /// </summary>
        private void ImportAdd(List<PresetTableFileDefinition> userDefinitions)
        {
            //ファイルに保存されている入力項目定義を作成する
            foreach (PresetTableFileDefinition fileDefinition in userDefinitions)
            {
                //ファイルの入力項目定義情報を作成する
                PresetTableDefinition definition = new PresetTableDefinition(mEditingPresetTable, fileDefinition);

                //同じ名前の入力項目定義が存在する場合は置き換える
                bool replaced = mEditingPresetTable.ReplacementDefinition(definition);
                // ReplacementDefinition returning true means a definition with the same name was
                // found and swapped. Only names without a match are added. For example, current
                // [A, B] with file [B, C] sends B to replacement and adds C.
                if (!replaced)
                {
                    //プリセットテーブルに新規の入力項目定義を追加する
                    mEditingPresetTable.AddNewDefinition(definition);
                }
            }
        }

        /// <summary>
        /// フォームのスケーリング調整処理
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // The base call scales control bounds first. The grid's row-header width and fixed
            // column widths are then scaled by hand below.
            base.ScaleControl(factor, specified);

            // Runs only when children are scaled and the width is among the scaled bounds. For
            // example, a factor of 1.5 turns an 80-pixel row header into 120.
            if (ScaleChildren && (specified & BoundsSpecified.Width) == BoundsSpecified.Width)
            {
                //データグリッドビューの行ヘッダー幅
                dataGridViewDefinition.RowHeadersWidth = (int)(dataGridViewDefinition.RowHeadersWidth * factor.Width);

                //データグリッドビューの列幅
                //自動調整される列幅変数はコードからはスケーリングに対応していない
                foreach (DataGridViewColumn col in dataGridViewDefinition.Columns)
                {
                    // Only fixed-width columns are scaled: those whose own mode is None, or NotSet
                    // when the grid's mode is None. The grid uses Fill, so NotSet columns inherit
                    // Fill, size themselves, and are skipped.
                    if (col.AutoSizeMode == DataGridViewAutoSizeColumnMode.None
                     || (col.AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet
                      && dataGridViewDefinition.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None))
                    {
                        // The int cast truncates. For example, 101 * 1.25 = 126.25 becomes 126.
                        col.Width = (int)(col.Width * factor.Width);
                    }
                }
            }
        }

        /// <summary>
        /// 表示処理
        /// </summary>
        protected void LoadPresetTable()
        {
            // Called from the constructor. It fills the combo items and column visibility once,
            // then draws every row.
            try
            {
                //イベントハンドラを実行しないようにする
                mDataLoading = true;

                //コントロールの初期化
                InitializeDataGridView();

                //入力項目定義情報の画面更新
                UpdateDataGridViewDefinitionData();
            }
            finally
            {
                // The buttons are updated only after the flag is cleared, because
                // UpdateRowOperationButtons returns at once while mDataLoading is set.
                mDataLoading = false;
            }

            //行の移動用ボタンの状態を更新する
            UpdateRowOperationButtons();
        }

        /// <summary>
        /// DataGridViewコントロール初期化処理
        /// </summary>
        private void InitializeDataGridView()
        {
            // Saves the caller's flag, so a call made from LoadPresetTable, which has already set
            // it, does not clear it early.
            bool beforeDataLoading = mDataLoading;
            try
            {
                //イベントハンドラを実行しないようにする
                mDataLoading = true;

                //左上見出しに行名の見出しテキストを設定する
                dataGridViewDefinition.TopLeftHeaderCell.Value = Strings.GridRowHeaderTitle;

                //コンボボックスの選項目を初期化する
                SetComboBoxCheckItems();
                // Items.Add appends, so these setup calls add duplicate items if run twice.
                // LoadPresetTable runs them once, from the constructor.
                SetComboBoxAttribute();

                //検索属性詳細条件の設定対象でない場合はボタン列は非表示とする
                if (!mEditingPresetTable.IsEnableBarcodeSearchKeyDetailSettings)
                {
                    // Without detail settings, the detail button column has nothing to open, so it
                    // is hidden.
                    dataGridViewButtonColumnAttributeDetail.Visible = false;
                }

                //非印字文字列出力有効でELabeDesignerのProfessional版以外の場合は非印字列を非表示とする
                if (!Settings.Default.IsOutPutRelativeFilesToSOUKENKUNWhenSaveProjectFile
                    || Settings.Default.ToolType != ToolTypes.ELabeDesigner
                    || Settings.Default.Edition != Editions.Professional)
                {
                    // The non-print column stays visible only when all three conditions hold: the
                    // related-file output setting is on, and the ToolTypes and Editions values are
                    // the ones tested. Failing any one of them hides the column.
                    dataGridViewCheckBoxColumnIsNotWriteble.Visible = false;
                }
            }
            finally
            {
                //イベントハンドラを実行できるようにする
                mDataLoading = beforeDataLoading;
            }
        }

        /// <summary>
        /// [桁数チェック][文字種チェック]データグリッドビューコンボボックス列初期化処理
        /// </summary>
        private void SetComboBoxCheckItems()
        {
            //桁数チェック
            TypeConverter lenconverter = TypeDescriptor.GetConverter(typeof(InputLengthCheckTypes));
            // Lists the enum's standard values through its TypeConverter and adds each one's
            // display string. CellValidating later turns the same strings back into enum values.
            TypeConverter.StandardValuesCollection collection1;
            if (lenconverter == null)
            {
                // A missing converter, or one without standard values, leaves the column with no
                // items.
                collection1 = null;
            }
            else if (lenconverter.GetStandardValuesSupported(null))
            {
                collection1 = lenconverter.GetStandardValues(null);
            }
            else
            {
                collection1 = null;
            }

            DataGridViewComboBoxCell.ObjectCollection cmb = dataGridViewComboBoxColumnLengthCheck.Items;
            if (collection1 != null)
            {
                // Each value is added as the converter's string, not as the enum value, because
                // the cells also hold strings written by UpdateDataGridViewDefinitionData.
                foreach (object value in collection1)
                {
                    string name = lenconverter.ConvertToString(value);
                    cmb.Add(name);
                }
            }

            //文字種チェック
            TypeConverter chrconverter = TypeDescriptor.GetConverter(typeof(InputCharCheckTypes));
            // Same steps for the character-type check column.
            TypeConverter.StandardValuesCollection collection2;
            if (chrconverter == null)
            {
                collection2 = null;
            }
            else if (chrconverter.GetStandardValuesSupported(null))
            {
                collection2 = chrconverter.GetStandardValues(null);
            }
            else
            {
                collection2 = null;
            }

            DataGridViewComboBoxCell.ObjectCollection cah = dataGridViewComboBoxColumnCharacterTypeCheck.Items;
            if (collection2 != null)
            {
                // Adds the display strings in the order the converter returns them.
                foreach (object value in collection2)
                {
                    string name = chrconverter.ConvertToString(value);
                    cah.Add(name);
                }
            }
        }

        /// <summary>
        /// [検索属性]データグリッドビューコンボボックス列初期化処理
        /// </summary>
        private void SetComboBoxAttribute()
        {
            // In this compatibility mode the attribute column is hidden and gets no items.
            if (mSearchBarcodeMode == SearchBarcodeModes.compatibilityModeByFItoolPRO)
            {
                //バーコード変換時は利用しないので非表示
                dataGridViewComboBoxColumnAttribute.Visible = false;
                return;
            }

            // The items come from the GrantAttributeTypes converter, the same one
            // getDefinittionAttributeForStringConverte uses to parse them back.
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(GrantAttributeTypes));
            TypeConverter.StandardValuesCollection collection;
            if (converter == null)
            {
                collection = null;
            }
            else if (converter.GetStandardValuesSupported(null))
            {
                collection = converter.GetStandardValues(null);
            }
            else
            {
                collection = null;
            }

            DataGridViewComboBoxCell.ObjectCollection cmb = dataGridViewComboBoxColumnAttribute.Items;
            if (collection != null)
            {
                foreach (object value in collection)
                {
                    // One combo item is added per standard value of the attribute enum.
                    string name = converter.ConvertToString(value);
                    cmb.Add(name);
                }
            }
        }

        /// <summary>
        /// プリセットテーブル入力項目定義の保存
        /// </summary>
        /// <returns>true：成功、false：失敗</returns>
        private bool Save()
        {
            //入力値検証
            try
            {
                // VaridateAll selects the failing cell and opens it for editing before it throws,
                // so the user lands on the problem once the warning is closed.
                VaridateAll();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Returning false makes FormClosing cancel the close.
                return false;
            }

            ProjectItemFinder projectFinder = mProjectPresetTable.ProjectFinder;
            // Without a finder there are no layouts or project to save through.
            if (projectFinder == null)
            {
                return false;
            }

            //利用不可の項目を削除する
            mEditingPresetTable.RemoveAllUnavailableItems();

            //入力項目定義の変更をデータに反映する
            DataTable originalData;
            // Unavailable items are removed first, so the data reflection below works only with
            // the definitions that remain.
            if (mOriginalPresetTable == null)
            {
                originalData = null;
            }
            else
            {
                originalData = mOriginalPresetTable.Data;
            }

            // The map of original to edited definitions and the original data produce a new data
            // table, which replaces the clone's Data.
            if (originalData != null)
            {
                mEditingPresetTable.Data = mEditingPresetTable.ReflectDefinitionChangeInData(mChangeRelatedDefinitions, originalData);
            }

            // After an import, every row is removed. DataTable.Clear drops rows but keeps the
            // columns produced by the reflection above.
            if (mIsPresetTableDataClear)
            {
                mEditingPresetTable.Data.Clear();
            }

            // The entry is given the clone before anything is saved, so SavePresetTable receives
            // an entry that already holds the edited table.
            mProjectPresetTable.PresetTableReference = mEditingPresetTable;

            //入力項目定義の変更を配置に反映する
            IList<ProjectPresetLayout> presetLayouts = projectFinder.PresetLayouts;
            // Records each layout that changed together with the LayoutReference it had
            // beforehand. A null value marks a layout that was loaded only for this reflection.
            Dictionary<ProjectPresetLayout, Layout> reflectedLayouts = new Dictionary<ProjectPresetLayout, Layout>();
            foreach (ProjectPresetLayout presetLayout in presetLayouts)
            {
                // Read before the call, because ReflectDefinitionChangeInLayout's finally may
                // clear LayoutReference.
                Layout layoutReference = presetLayout.LayoutReference;
                if (presetLayout != null)
                {
                    // True only when at least one field in that layout was renamed.
                    bool reflected = ReflectDefinitionChangeInLayout(presetLayout);
                    if (reflected)
                    {
                        reflectedLayouts.Add(presetLayout, layoutReference);
                    }
                }
            }

            bool saved;
            Project project = projectFinder.Project;
            // A saved project writes the changed layouts and then the table in place. An unsaved
            // project needs a full save.
            if (project.IsSaved)
            {
                //反映した配置を保存する
                foreach (ProjectPresetLayout presetLayout in reflectedLayouts.Keys)
                {
                    // Layouts open in an editor are skipped. Only their in-memory field names were
                    // updated.
                    if (!presetLayout.IsOnEditMode)
                    {
                        project.SaveLayout(presetLayout, false);
                        // A layout that was loaded only to apply the rename is released after it
                        // is written.
                        if (reflectedLayouts[presetLayout] == null)
                        {
                            //一時的に読み込んだ配置は解放する
                            presetLayout.LayoutReference = null;
                        }
                    }
                }

                // Writes the table through the project entry, which now holds the clone.
                project.SavePresetTable(mProjectPresetTable, true);
                saved = true;
            }
            else
            {
                //プロジェクトが未保存の場合はプロジェクトごと保存するか確認する
                DialogResult result = MessageBox.Show(
                    MessageString.SaveProjectForPresetTableFile, Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.OK)
                {
                    // The owner form reports progress only if it implements IProgress. Otherwise
                    // null is passed.
                    IProgress progress = Owner as IProgress;
                    int saveResult = SavingProjectHelper.SaveAll(project, Project.SaveProjectType.Normal, progress);
                    // SaveAll returning 0 is taken as success. Any other value keeps the dialog
                    // open.
                    saved = saveResult == 0;
                }
                else
                {
                    saved = false;
                }
            }

            // The true and false results drive FormClosing's Yes or keep-open outcome.
            return saved;
        }

        /// <summary>
        /// 入力項目定義の入力値検証を行う
        /// </summary>
        private void VaridateAll()
        {
            // Walks every grid row up to ItemCountMax. Rows past the last definition give null and
            // are skipped.
            int defcnt = dataGridViewDefinition.RowCount;
            for (int row = 0; row < defcnt; row++)
            {
                PresetTableDefinition definition = GetDefinitionItem(row);

                // Only available definitions are checked, name first and then length. The first
                // failure stops the loop.
                if (definition != null && definition.IsAvailable)
                {
                    //名前の入力値検証
                    try
                    {
                        // A name failure selects the name cell of that row.
                        definition.ValidateName();
                    }
                    catch (Exception e)
                    {
                        // Selects the failing cell and opens it for editing. DialogResult None
                        // clears any result set so far.
                        dataGridViewDefinition[dataGridViewTextBoxColumnName.Index, row].Selected = true;
                        dataGridViewDefinition.BeginEdit(true);
                        DialogResult = DialogResult.None;
                        // The bare throw re-raises the original exception, so Save shows that
                        // exception's own message.
                        throw;
                    }

                    //桁数の入力値検証
                    try
                    {
                        // The digit count is checked only after the name has passed.
                        definition.ValidateLength();
                    }
                    catch (Exception e)
                    {
                        // A length failure selects the digit-count cell of that row.
                        dataGridViewDefinition[dataGridViewTextBoxColumnLength.Index, row].Selected = true;
                        dataGridViewDefinition.BeginEdit(true);
                        DialogResult = DialogResult.None;
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// 表示更新
        /// </summary>
        protected void UpdateDataGridViewDefinitionData()
        {
            // Redraws all rows and restores the caller's mDataLoading afterwards, so it is safe to
            // call both inside and outside other rewrites.
            bool beforeDataLoading = mDataLoading;
            try
            {
                //イベントハンドラを実行しないようにする
                mDataLoading = true;

                if (mEditingPresetTable == null)
                {
                    // With no table, the grid is emptied.
                    dataGridViewDefinition.RowCount = 0;
                    return;
                }

                //行数を設定する
                int itemCountMax = mEditingPresetTable.InputDeviceInfo?.PresetTableInfo.ItemCountMax ?? 0;
                // Changing RowCount can raise grid events, and the flag set above makes those
                // handlers skip.
                dataGridViewDefinition.RowCount = itemCountMax;

                //行を初期化する
                for (int row = 0; row < itemCountMax; row++)
                {
                    // Each row is filled by the single-row overload, which also numbers the row
                    // header.
                    UpdateDataGridViewDefinitionData(row);
                }
            }
            finally
            {
                // Restores the flag the caller had, instead of clearing it.
                mDataLoading = beforeDataLoading;
            }
        }

        /// <summary>
        /// 表示更新
        /// </summary>
        protected void UpdateDataGridViewDefinitionData(int index)
        {
            // Rewrites one row from its definition. The index must be an existing grid row,
            // otherwise Rows[index] throws.
            bool beforeDataLoading = mDataLoading;
            try
            {
                //イベントハンドラを実行しないようにする
                mDataLoading = true;

                // Header numbers are 1-based, so row index 0 is labelled "1".
                DataGridViewRow row = dataGridViewDefinition.Rows[index];

                //左端ヘッダーに行番号を表示する
                row.HeaderCell.Value = (index + 1).ToString("D", CultureInfo.InvariantCulture);

                PresetTableDefinition definition = GetDefinitionItem(index);
                // Unavailable definitions stay in the table but are drawn as blank rows.
                if (definition != null && definition.IsAvailable == false)
                {
                    //利用不可の定義の場合はnullを設定し画面から見ると定義されていないと認識させる
                    //プリセットテーブル内で利用不可能な定義情報は保持しておいてよいので定義情報は削除しない
                    definition = null;
                }

                // A blank row clears every cell, including the detail button's text.
                if (definition == null)
                {
                    foreach (DataGridViewColumn col in dataGridViewDefinition.Columns)
                    {
                        row.Cells[col.Index].Value = null;
                    }
                }
                else
                {
                    //名前
                    row.Cells[dataGridViewTextBoxColumnName.Index].Value = definition.Name;

                    //桁数
                    row.Cells[dataGridViewTextBoxColumnLength.Index].Value = definition.Length;

                    //桁数チェック
                    TypeConverter cnvlen = TypeDescriptor.GetConverter(typeof(InputLengthCheckTypes));
                    string lentyp;
                    if (cnvlen == null)
                    {
                        lentyp = null;
                    }
                    else
                    {
                        // The converter's string matches one of the combo items added by
                        // SetComboBoxCheckItems. A value with no matching item would end in
                        // DataError.
                        lentyp = cnvlen.ConvertToString(definition.InputLengthCheck);
                    }

                    row.Cells[dataGridViewComboBoxColumnLengthCheck.Index].Value = lentyp;

                    //文字種チェック
                    TypeConverter cnvchr = TypeDescriptor.GetConverter(typeof(InputCharCheckTypes));
                    string chrtyp;
                    if (cnvchr == null)
                    {
                        chrtyp = null;
                    }
                    else
                    {
                        // The same conversion is used for the character-type check column.
                        chrtyp = cnvchr.ConvertToString(definition.InputCharCheck);
                    }

                    row.Cells[dataGridViewComboBoxColumnCharacterTypeCheck.Index].Value = chrtyp;

                    //検索属性
                    TypeConverter cnvatt = TypeDescriptor.GetConverter(typeof(GrantAttributeTypes));
                    string atttyp;
                    if (cnvatt == null)
                    {
                        atttyp = null;
                    }
                    else
                    {
                        // The attribute is written as its converter string as well. In the
                        // compatibility mode the column is hidden and has no items.
                        atttyp = cnvatt.ConvertToString(definition.GrantAttribute);
                    }

                    row.Cells[dataGridViewComboBoxColumnAttribute.Index].Value = atttyp;

                    //検索属性詳細設定
                    if (definition.GrantAttribute != GrantAttributeTypes.None && mEditingPresetTable.IsEnableBarcodeSearchKeyDetailSettings)
                    {
                        //検索属性が有効かつ検索属性詳細条件の設定対象の場合は
                        //データグリッドビューセルにボタンを表示し有効にする。
                        row.Cells[dataGridViewButtonColumnAttributeDetail.Index].Value = Strings.AttributeDetailText;
                        // The detail cell is editable only while it shows the button text.
                        row.Cells[dataGridViewButtonColumnAttributeDetail.Index].ReadOnly = false;
                    }
                    else
                    {
                        //それ以外の場合はデータグリッドビューセルに空文字列を表示し、編集不可とする
                        row.Cells[dataGridViewButtonColumnAttributeDetail.Index].Value = string.Empty;
                        // Otherwise the detail cell is blank and read-only.
                        row.Cells[dataGridViewButtonColumnAttributeDetail.Index].ReadOnly = true;
                    }

                    //非印刷対象
                    row.Cells[dataGridViewCheckBoxColumnIsNotWriteble.Index].Value = definition.IsNotWriteble;
                }
            }
            finally
            {
                // Restores the flag the caller had.
                mDataLoading = beforeDataLoading;
            }
        }

        /// <summary>
        /// 行移動用ボタンの表示更新
        /// </summary>
        private void UpdateRowOperationButtons()
        {
            // Skipped during rewrites. The callers run it once the flag is cleared.
            if (mDataLoading)
            {
                return;
            }

            int rowIndex;
            PresetTableDefinition definition;

            //選択行のインデックス・定義情報を取得する
            DataGridViewSelectedRowCollection selectedRows = dataGridViewDefinition.SelectedRows;
            // No selection disables every button, through the null definition below.
            if (selectedRows.Count == 0)
            {
                rowIndex = -1;
                definition = null;
            }
            else
            {
                rowIndex = selectedRows[0].Index;
                definition = GetDefinitionItem(rowIndex);
            }

            if (definition != null)
            {
                //ボタンの状態更新
                bool useLastRow;
                // The last grid row holding an available definition means every row is in use, so
                // Add is disabled. For example, a limit of 10 with 10 definitions.
                PresetTableDefinition definitionMax = GetDefinitionItem(dataGridViewDefinition.RowCount - 1);
                if (definitionMax == null)
                {
                    useLastRow = false;
                }
                else
                {
                    useLastRow = definitionMax.IsAvailable;
                }
                // Add stays enabled while any grid row is free.
                buttonAdd.Enabled = !useLastRow;
                // Delete is enabled for any row that holds a definition, whether or not it is
                // available.
                buttonDelete.Enabled = true;
                if (definition.IsAvailable)
                {
                    // Up needs a row above the selection. Down needs a grid row below it. For
                    // example, with 3 definitions in 10 rows, row 2 can move down.
                    buttonUp.Enabled = rowIndex > 0;
                    buttonDown.Enabled = rowIndex < dataGridViewDefinition.Rows.Count - 1;
                }
                else
                {
                    // Unavailable definitions can be deleted but not moved.
                    buttonUp.Enabled = false;
                    buttonDown.Enabled = false;
                }
            }
            else
            {
                // Blank rows accept no row operations.
                buttonAdd.Enabled = false;
                buttonDelete.Enabled = false;
                buttonUp.Enabled = false;
                buttonDown.Enabled = false;
            }
        }

        /// <summary>
        /// 入力項目定義取得
        /// </summary>
        private PresetTableDefinition GetDefinitionItem(int index)
        {
            // Returns null when there is no table, when the index is negative, or when it lies
            // past the end. For example, with 3 definitions, index 3 gives null.
            IList<PresetTableDefinition> definitions = mEditingPresetTable?.UserDefinitions;

            // UserDefinitions is read again on each call, so the result reflects every insert,
            // delete and move made so far.
            return (definitions != null && index >= 0 && index < definitions.Count) ? definitions[index] : null;
        }

        /// <summary>
        /// 入力項目定義変更の配置への反映
        /// </summary>
        private bool ReflectDefinitionChangeInLayout(ProjectPresetLayout presetLayout)
        {
            // Renames fields in one layout from each edited definition's original name to its new
            // name. Returns true if any field changed.
            bool reflected = false;

            // Remembers whether the layout was already loaded, so the finally knows whether a
            // layout loaded during this call should be dropped.
            Layout layout = presetLayout.LayoutReference;
            try
            {
                // Only pairs whose clone is still in the edited user list are used. Definitions
                // deleted in the dialog drop out here.
                IList<PresetTableDefinition> editedDefinitionList = mEditingPresetTable.UserDefinitions;
                foreach (PresetTableDefinition editeOriginalDefinition in mChangeRelatedDefinitions.Keys)
                {
                    PresetTableDefinition editeEditedDefinition = mChangeRelatedDefinitions[editeOriginalDefinition];
                    // A clone that is missing from UserDefinitions was removed, so its fields are
                    // left as they are.
                    if (!editedDefinitionList.Contains(editeEditedDefinition))
                    {
                        //編集後の定義ではない場合は対象外とする
                        editeEditedDefinition = null;
                    }

                    if (editeEditedDefinition == null)
                    {
                        //編集中に削除された定義に関連するすべての項目は対象外
                        continue;
                    }

                    // Compares names as they were when the dialog opened with the names as they
                    // are now.
                    string originalName = editeOriginalDefinition.Name;
                    string editedName = editeEditedDefinition.Name;

                    //定義名
                    bool nameChanged = originalName != editedName;
                    // If a definition now holds the old name, layouts referring to that name point
                    // at it, so they are not renamed. For example, A is renamed to B and a new
                    // definition is named A.
                    if (nameChanged && !string.IsNullOrEmpty(originalName))
                    {
                        PresetTableDefinition reused = mEditingPresetTable.GetDefinition(originalName);
                        if (reused != null)
                        {
                            //定義の置き換えがある場合は、置換後の定義名で参照されているため
                            nameChanged = false;
                        }
                    }

                    // Renames need both names non-empty. A definition renamed to or from an empty
                    // name changes no field.
                    if (nameChanged && !(string.IsNullOrEmpty(originalName) || string.IsNullOrEmpty(editedName)))
                    {
                        //文字列表示項目
                        Layout editLayout = presetLayout.GetLayout();
                        // Only user items that are fields are checked. Each reports whether it
                        // held the old name.
                        foreach (LayoutItem item in editLayout.UserItems)
                        {
                            if (item is LayoutItemField field && field.ChangePresetTableDefinitionName(originalName, editedName))
                            {
                                // A single changed field is enough to mark the layout for saving.
                                reflected = true;
                            }
                        }
                    }
                }
            }
            catch
            {
                //保存処理に与える影響を防ぐために、なにもしない
            }
            finally
            {
                // A layout that was not loaded before and was not changed is released again, so
                // reflection leaves no loaded copies behind.
                if (!reflected && layout == null)
                {
                    //反映しなかった配置の一時的な配置は削除する
                    presetLayout.LayoutReference = null;
                }
            }

            // Save uses this result to decide which layouts to write.
            return reflected;
        }

        /// <summary>
        /// ヘルプ表示
        /// </summary>
        private void ShowHelp()
        {
            // The help topic is looked up by the dialog's name.
            HelpInfo.ShowHelp("PresetTableDefinitionDialog");
        }

        /// <summary>
        /// 納品関連チェックボックス変更時の処理
        /// </summary>
        private void check_changed_DeleveryDate(object sender, EventArgs e)
        {
            // Each delivery checkbox writes straight into the clone. Nothing reaches the project
            // until Save.
            mEditingPresetTable.IsUseDeliveryDate = checkBoxDeliveryDate.Checked;
        }

        /// <summary>
        /// Same as the delivery-date handler, for the delivery-destination flag.
        /// </summary>
        private void check_changed_DeleveryDestination(object sender, EventArgs e)
        {
            mEditingPresetTable.IsUseDeliveryDestination = checkBoxDeliveryDestination.Checked;
        }

        /// <summary>
        /// Same as the delivery-date handler, for the delivery-availability flag.
        /// </summary>
        private void check_changed_DeleveryAvailability(object sender, EventArgs e)
        {
            mEditingPresetTable.IsUseDeliveryAvailability = checkBoxDeliveryAvailability.Checked;
        }

        /// <summary>
        /// セルクリックイベント
        /// </summary>
        private void dataGridViewDefinition_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignored while code rewrites cells.
            if (mDataLoading)
            {
                return;
            }

            DataGridView dataGridView = (DataGridView)sender;

            // Header clicks report index -1 and are ignored.
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }

            try
            {
                //入力項目情報を取得する
                PresetTableDefinition definition = GetDefinitionItem(e.RowIndex);

                // Detail settings open only for available definitions.
                bool used;
                if (definition == null)
                {
                    used = false;
                }
                else
                {
                    used = definition.IsAvailable;
                }

                // Only the detail button column reacts to content clicks. Other clicks are passed
                // over.
                if (e.ColumnIndex == dataGridViewButtonColumnAttributeDetail.Index)
                {
                    //詳細ボタン
                    if (used)
                    {
                        //利用可能な定義情報だけ反映する
                        switch (definition.GrantAttribute)
                        {
                            // Only this attribute value has a settings dialog. Any other value
                            // does nothing.
                            case GrantAttributeTypes.BarocdeSearchKey:
                                // Only the barcode search key attribute has detail settings. The dialog
                                // edits a clone, so Cancel leaves the definition's settings as
                                // they were.
                                if (mEditingPresetTable.IsEnableBarcodeSearchKeyDetailSettings)
                                {
                                    PresetTableDefinitionBarcodeSearchKeyDetailSettingsDialog dlgbk = new PresetTableDefinitionBarcodeSearchKeyDetailSettingsDialog(
                                        (PresetTableDetailSettingsBarcodeSearchKey)definition.PresetTableGrantAttributeDetailSettings.PresetTableDetailSettingsBarcodeSearchKey.Clone());

                                    // OK replaces the definition's settings with the object the
                                    // dialog returns.
                                    if (dlgbk.ShowDialog() == DialogResult.OK)
                                    {
                                        definition.PresetTableGrantAttributeDetailSettings.PresetTableDetailSettingsBarcodeSearchKey = dlgbk.PresetTableDetailSettingsBarcodeSearchKey;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are shown as warnings, and the grid state is left as it was.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// グリッドビューのコンボボックス選択時イベント
        /// </summary>
        private void dataGridViewDefinition_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            //検索属性のコンボボックスが変更されたときに値を確定させる
            DataGridView grid = sender as DataGridView;

            // A combo cell normally commits only when it loses focus. Committing as soon as the
            // attribute cell is dirty makes CellValueChanged run right after a pick.
            if (grid.IsCurrentCellDirty && grid.CurrentCell.ColumnIndex == dataGridViewComboBoxColumnAttribute.Index)
            {
                // 必ずCommitEditを呼び、CellValueChangedに移動
                //Once Committed the CellValueChanged should fire
                grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// セル値変更イベント
        /// 検索属性のコンボボックスが変更された処理を行う
        /// 初期起動時にも発生するので注意
        /// </summary>
        private void dataGridViewDefinition_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells are ignored. There is no mDataLoading check here, so values written
            // during rewrites also pass through.
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }

            bool used;
            // The definition is looked up before the try, so a lookup failure is not caught by
            // this handler.
            PresetTableDefinition definition = GetDefinitionItem(e.RowIndex);
            if (definition == null)
            {
                used = false;
            }
            else
            {
                used = definition.IsAvailable;
            }

            try
            {
                // Only the attribute column is applied here. The other columns go through
                // CellValidating.
                if (e.ColumnIndex == dataGridViewComboBoxColumnAttribute.Index)
                {
                    //属性
                    if (definition != null)
                    {
                        //利用可能な定義情報だけ反映する
                        if (used)
                        {
                            // Reads the cell's text back through the attribute converter.
                            GrantAttributeTypes st = getDefinittionAttribute(e);

                            //属性の値を取得し、定義に反映する
                            definition.GrantAttribute = st;
                            // Redraws the row so the detail button appears or hides to match the
                            // new attribute.
                            UpdateDataGridViewDefinitionData(e.RowIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // OK moves the attribute to this row by clearing it on every other row. Cancel
                // leaves the definitions as they were.
                DialogResult dlgResult = MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                if (dlgResult != DialogResult.Cancel)
                {
                    // Retries the change by clearing the attribute on the other rows first.
                    if (e.ColumnIndex == dataGridViewComboBoxColumnAttribute.Index)
                    {
                        //他の行の検索属性をリセットして変更した行の属性を反映する
                        resetDefinittionAttribute(e);
                    }
                }
            }
        }

        /// <summary>
        /// 属性のリセット
        /// </summary>
        private void resetDefinittionAttribute(DataGridViewCellEventArgs e)
        {
            //属性を一括してリセットする
            PresetTableDefinition definition;

            // Walks every grid row except the one the user changed.
            foreach (DataGridViewRow row in dataGridViewDefinition.Rows)
            {
                if (row.Index != e.RowIndex)
                {
                    // Blank rows have no definition and are left alone.
                    definition = GetDefinitionItem(row.Index);
                    if (definition != null)
                    {
                        // The other rows are cleared to None and their detail buttons are
                        // locked before this row takes the attribute, so that at no point do two
                        // rows hold it together.
                        row.Cells[e.ColumnIndex].Value = GrantAttributeTypes.None;
                        // The grid cell and the definition are both set to None, so the display
                        // and the clone agree.
                        definition.GrantAttribute = GrantAttributeTypes.None;

                        if (mEditingPresetTable != null)
                        {
                            // With detail settings enabled, the cleared rows also lose their
                            // detail button.
                            if (mEditingPresetTable.IsEnableBarcodeSearchKeyDetailSettings)
                            {
                                row.Cells[dataGridViewButtonColumnAttributeDetail.Index].Value = string.Empty;
                                row.Cells[dataGridViewButtonColumnAttributeDetail.Index].ReadOnly = true;
                            }
                        }
                    }
                }
            }

            // The changed row takes its attribute only after every other row has been cleared.
            definition = GetDefinitionItem(e.RowIndex);
            if (definition != null)
            {
                // Parses the value the user picked from the changed cell.
                definition.GrantAttribute = getDefinittionAttribute(e);

                if (mEditingPresetTable != null)
                {
                    if (mEditingPresetTable.IsEnableBarcodeSearchKeyDetailSettings)
                    {
                        // The changed row gets the detail button back, as
                        // UpdateDataGridViewDefinitionData would show it.
                        dataGridViewDefinition.Rows[e.RowIndex].Cells[dataGridViewButtonColumnAttributeDetail.Index].Value = Strings.AttributeDetailText;
                        dataGridViewDefinition.Rows[e.RowIndex].Cells[dataGridViewButtonColumnAttributeDetail.Index].ReadOnly = false;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the changed cell's value as text. A null value becomes an empty string, which is
        /// then parsed.
        /// </summary>
        private GrantAttributeTypes getDefinittionAttribute(DataGridViewCellEventArgs e)
        {
            string attributeString;

            DataGridViewCell cell = dataGridViewDefinition.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell.Value == null)
            {
                attributeString = string.Empty;
            }
            else
            {
                attributeString = cell.Value.ToString();
            }

            // Parsing is left to the shared converter helper.
            return getDefinittionAttributeForStringConverte(attributeString);
        }

        private GrantAttributeTypes getDefinittionAttributeForStringConverte(string attributeString)
        {
            GrantAttributeTypes attribute;
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(GrantAttributeTypes));
            // A null string or a missing converter gives None. An unknown name makes
            // ConvertFrom throw, and the caller's catch handles that.
            if (converter == null || attributeString == null)
            {
                attribute = GrantAttributeTypes.None; // 0
            }
            else
            {
                // The cell holds the converter's display string, so the same converter parses it
                // back into the enum.
                attribute = (GrantAttributeTypes)converter.ConvertFrom(attributeString);
            }

            // Returns None only in the null cases above. Any other string is parsed by the
            // converter.
            return attribute;
        }

        #endregion Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Button buttonClose 
        /// </summary>
        private Button buttonClose;

        /// <summary>
        /// Button buttonDown 
        /// </summary>
        private Button buttonDown;

        /// <summary>
        /// Button buttonUp 
        /// </summary>
        private Button buttonUp;

        /// <summary>
        /// Button buttonDelete 
        /// </summary>
        private Button buttonDelete;

        /// <summary>
        /// Button buttonAdd 
        /// </summary>
        private Button buttonAdd;

        /// <summary>
        /// Button buttonExport 
        /// </summary>
        private Button buttonExport;

        /// <summary>
        /// Button buttonImport 
        /// </summary>
        private Button buttonImport;

        /// <summary>
        /// DataGridViewEx dataGridViewDefinition 
        /// </summary>
        private DataGridViewEx dataGridViewDefinition;

        /// <summary>
        /// DataGridViewTextBoxColumn dataGridViewTextBoxColumnName 
        /// </summary>
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumnName;

        /// <summary>
        /// DataGridViewTextBoxColumn dataGridViewTextBoxColumnLength 
        /// </summary>
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumnLength;

        /// <summary>
        /// DataGridViewComboBoxColumn dataGridViewComboBoxColumnLengthCheck 
        /// </summary>
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumnLengthCheck;

        /// <summary>
        /// DataGridViewComboBoxColumn dataGridViewComboBoxColumnCharacterTypeCheck 
        /// </summary>
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumnCharacterTypeCheck;

        /// <summary>
        /// DataGridViewComboBoxColumn dataGridViewComboBoxColumnAttribute 
        /// </summary>
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumnAttribute;

        /// <summary>
        /// 検索属性詳細設定ボタン列
        /// </summary>
        private DataGridViewButtonColumn dataGridViewButtonColumnAttributeDetail;

        /// <summary>
        /// 納品日チェックボックスコントロール
        /// </summary>
        private CheckBox checkBoxDeliveryDate;

        /// <summary>
        /// 納品先チェックボックスコントロール
        /// </summary>
        private CheckBox checkBoxDeliveryDestination;

        /// <summary>
        /// 納品可否チェックボックスコントロール
        /// </summary>
        private CheckBox checkBoxDeliveryAvailability;

        /// <summary>
        /// 入力項目定義	印刷対象外
        /// </summary>
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumnIsNotWriteble;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only on an explicit dispose, because managed
            // objects must not be touched from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Form disposes the controls themselves.
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PresetTableDefinitionDialog));
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.buttonClose = new Button();
            this.buttonDown = new Button();
            this.buttonUp = new Button();
            this.buttonDelete = new Button();
            this.buttonAdd = new Button();
            this.buttonExport = new Button();
            this.buttonImport = new Button();
            this.checkBoxDeliveryDate = new CheckBox();
            this.checkBoxDeliveryDestination = new CheckBox();
            this.checkBoxDeliveryAvailability = new CheckBox();
            this.dataGridViewDefinition = new DataGridViewEx();
            this.dataGridViewTextBoxColumnName = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnLength = new DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumnLengthCheck = new DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumnCharacterTypeCheck = new DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumnAttribute = new DataGridViewComboBoxColumn();
            this.dataGridViewButtonColumnAttributeDetail = new DataGridViewButtonColumn();
            this.dataGridViewCheckBoxColumnIsNotWriteble = new DataGridViewCheckBoxColumn();
            ((ISupportInitialize)(this.dataGridViewDefinition)).BeginInit();
            this.SuspendLayout();

            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.buttonDown, "buttonDown");
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += this.buttonDown_Click;

            resources.ApplyResources(this.buttonUp, "buttonUp");
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += this.buttonUp_Click;

            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += this.buttonDelete_Click;

            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += this.buttonAdd_Click;

            resources.ApplyResources(this.buttonExport, "buttonExport");
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += this.buttonExport_Click;

            resources.ApplyResources(this.buttonImport, "buttonImport");
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += this.buttonImport_Click;

            resources.ApplyResources(this.checkBoxDeliveryDate, "checkBoxDeliveryDate");
            this.checkBoxDeliveryDate.Name = "checkBoxDeliveryDate";
            this.checkBoxDeliveryDate.UseVisualStyleBackColor = true;
            this.checkBoxDeliveryDate.CheckedChanged += new EventHandler(this.check_changed_DeleveryDate);

            resources.ApplyResources(this.checkBoxDeliveryDestination, "checkBoxDeliveryDestination");
            this.checkBoxDeliveryDestination.Name = "checkBoxDeliveryDestination";
            this.checkBoxDeliveryDestination.UseVisualStyleBackColor = true;
            this.checkBoxDeliveryDestination.CheckedChanged += new EventHandler(this.check_changed_DeleveryDestination);

            resources.ApplyResources(this.checkBoxDeliveryAvailability, "checkBoxDeliveryAvailability");
            this.checkBoxDeliveryAvailability.Name = "checkBoxDeliveryAvailability";
            this.checkBoxDeliveryAvailability.UseVisualStyleBackColor = true;
            this.checkBoxDeliveryAvailability.CheckedChanged += new EventHandler(this.check_changed_DeleveryAvailability);

            this.dataGridViewDefinition.AllowUserToAddRows = false;
            this.dataGridViewDefinition.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dataGridViewDefinition, "dataGridViewDefinition");
            this.dataGridViewDefinition.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewDefinition.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            this.dataGridViewDefinition.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDefinition.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumnName,
            this.dataGridViewTextBoxColumnLength,
            this.dataGridViewComboBoxColumnLengthCheck,
            this.dataGridViewComboBoxColumnCharacterTypeCheck,
            this.dataGridViewComboBoxColumnAttribute,
            this.dataGridViewButtonColumnAttributeDetail,
            this.dataGridViewCheckBoxColumnIsNotWriteble});
            this.dataGridViewDefinition.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewDefinition.MultiSelect = false;
            this.dataGridViewDefinition.Name = "dataGridViewDefinition";
            this.dataGridViewDefinition.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dataGridViewDefinition_CellBeginEdit);
            this.dataGridViewDefinition.CellContentClick += new DataGridViewCellEventHandler(this.dataGridViewDefinition_CellContentClick);
            this.dataGridViewDefinition.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridViewDefinition_CellValidating);
            this.dataGridViewDefinition.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewDefinition_CellValueChanged);
            this.dataGridViewDefinition.CurrentCellDirtyStateChanged += new EventHandler(this.dataGridViewDefinition_CurrentCellDirtyStateChanged);
            this.dataGridViewDefinition.DataError += new DataGridViewDataErrorEventHandler(this.dataGridViewDefinition_DataError);
            this.dataGridViewDefinition.SelectionChanged += new EventHandler(this.dataGridViewDefinition_SelectionChanged);

            resources.ApplyResources(this.dataGridViewTextBoxColumnName, "dataGridViewTextBoxColumnName");
            this.dataGridViewTextBoxColumnName.Name = "dataGridViewTextBoxColumnName";
            this.dataGridViewTextBoxColumnName.Resizable = DataGridViewTriState.True;
            this.dataGridViewTextBoxColumnName.SortMode = DataGridViewColumnSortMode.NotSortable;

            resources.ApplyResources(this.dataGridViewTextBoxColumnLength, "dataGridViewTextBoxColumnLength");
            this.dataGridViewTextBoxColumnLength.Name = "dataGridViewTextBoxColumnLength";
            this.dataGridViewTextBoxColumnLength.SortMode = DataGridViewColumnSortMode.NotSortable;

            this.dataGridViewComboBoxColumnLengthCheck.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumnLengthCheck, "dataGridViewComboBoxColumnLengthCheck");
            this.dataGridViewComboBoxColumnLengthCheck.Name = "dataGridViewComboBoxColumnLengthCheck";
            this.dataGridViewComboBoxColumnLengthCheck.Resizable = DataGridViewTriState.True;

            this.dataGridViewComboBoxColumnCharacterTypeCheck.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumnCharacterTypeCheck, "dataGridViewComboBoxColumnCharacterTypeCheck");
            this.dataGridViewComboBoxColumnCharacterTypeCheck.Name = "dataGridViewComboBoxColumnCharacterTypeCheck";
            this.dataGridViewComboBoxColumnCharacterTypeCheck.Resizable = DataGridViewTriState.True;

            this.dataGridViewComboBoxColumnAttribute.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumnAttribute, "dataGridViewComboBoxColumnAttribute");
            this.dataGridViewComboBoxColumnAttribute.Name = "dataGridViewComboBoxColumnAttribute";

            this.dataGridViewButtonColumnAttributeDetail.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewButtonColumnAttributeDetail.HeaderText = Strings.EmptyString;
            this.dataGridViewButtonColumnAttributeDetail.Name = "dataGridViewButtonColumnAttributeDetail";

            this.dataGridViewCheckBoxColumnIsNotWriteble.FalseValue = "false";
            resources.ApplyResources(this.dataGridViewCheckBoxColumnIsNotWriteble, "dataGridViewCheckBoxColumnIsNotWriteble");
            this.dataGridViewCheckBoxColumnIsNotWriteble.Name = "dataGridViewCheckBoxColumnIsNotWriteble";
            this.dataGridViewCheckBoxColumnIsNotWriteble.TrueValue = "true";

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxDeliveryAvailability);
            this.Controls.Add(this.checkBoxDeliveryDestination);
            this.Controls.Add(this.checkBoxDeliveryDate);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.dataGridViewDefinition);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonClose);
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PresetTableDefinitionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new CancelEventHandler(this.PresetTableDefinitionDialog_HelpButtonClicked);
            this.FormClosing += new FormClosingEventHandler(this.PresetTableDefinitionDialog_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.PresetTableDefinitionDialog_FormClosed);
            this.Load += new EventHandler(this.PresetTableDefinitionDialog_Load);
            this.HelpRequested += new HelpEventHandler(this.PresetTableDefinitionDialog_HelpRequested);
            ((ISupportInitialize)(this.dataGridViewDefinition)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }

    #endregion Class PresetTableDefinitionDialog
}
