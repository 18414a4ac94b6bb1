/*
 * Edits one setting of a project's string table, the number of digits in its register numbers, and
 * decides on close whether the change is saved. The constructor clones the project's table so that
 * edits go to a copy. LoadUserTable sets the control's range and value from the original and
 * clones it again, and the Escape key calls it again to revert. Each value change is written into
 * the copy. FormClosing weighs the copy's IsChanged flag, the read-only and other-application
 * state and the close reason, and Save swaps the copy into the project table and writes it, giving
 * DialogResult.Yes only on success. mDataLoading must stay set around programmatic changes so they
 * are not taken as edits.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.Help;
using DalleTro.Projects;

namespace SylaRio {
    /// <summary>
    /// 独自登録番号体系ダイアログクラス
    /// </summary>
    public partial class UserTableDefinitionDialog : Form {
        #region メンバー変数
        /// <summary>
        /// The project entry being edited; it also supplies the finder, the read-only and
        /// other-application flags, and the TableReference that Save swaps.
        /// </summary>
        private ProjectTable mProjectTable;
        /// <summary>
        /// The table as loaded, used only for ranges and the starting value; null when there is no
        /// project table or when its table is not a StringTable.
        /// </summary>
        private StringTable mOriginalTable;
        /// <summary>
        /// Working copy that takes every digit change; its IsChanged flag decides whether closing
        /// asks to save, and Save installs it in the project table.
        /// </summary>
        private StringTable mEditingTable;
        /// <summary>
        /// True while LoadUserTable sets the control, so NumericUpDown_ValueChanged ignores those
        /// changes instead of writing them into the copy.
        /// </summary>
        private bool mDataLoading;
        /// <summary>
        /// Shows errors raised while a changed value is applied, together with the control and the
        /// previous value.
        /// </summary>
        private NumericUpDownMessage mNumericUpDownMessage;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserTableDefinitionDialog(ProjectTable projectTable) {
            InitializeComponent();

            mDataLoading = false;
            mNumericUpDownMessage = new NumericUpDownMessage();

            mProjectTable = projectTable;
            // The as cast gives null for any table that is not a StringTable, and later steps then
            // treat the dialog as having nothing to edit.
            mOriginalTable = (projectTable == null) ? (null) : (projectTable.GetTable() as StringTable);

            mEditingTable = (mOriginalTable == null) ? null : ((StringTable)mOriginalTable.Clone());

            // Runs after the copy exists, because loading replaces mEditingTable.
            LoadUserTable();

            // The project table's name is put in front of the title taken from the resources.
            Text = projectTable.Name + Text;
            // The system warning icon is drawn at the picture box's size.
            Icon icon = new Icon(SystemIcons.Exclamation, pictureBoxWarning.Size);
            pictureBoxWarning.Image = (Image)icon.ToBitmap();
        }
        #endregion

        /// <summary>
        /// 独自登録番号体系テーブルをロードする
        /// </summary>
        protected void LoadUserTable() {
            try {
                // Set before touching the control, since changing Minimum, Maximum or Value can
                // raise ValueChanged.
                mDataLoading = true;

                ProjectItemFinder finder = mProjectTable.ProjectFinder;
                bool loadExecute = false;

                if (finder != null) {
                    // The control is set up only when the input device allows a user definition
                    // for the loaded table number; otherwise it is disabled. With no finder at
                    // all, it stays enabled with its designer range.
                    if ((mOriginalTable != null)
                            && finder.InputDeviceInfo.TableInfo.IsEnableUserTableDefinition(mOriginalTable.LoadedTableNo)) {

                        loadExecute = true;

                        int minDigit = finder.InputDeviceInfo.TableInfo.GetRecordNoDigitMin(mOriginalTable.LoadedTableNo);
                        // Minimum is the larger of the device minimum and the character count of
                        // MaxRecordNoDigit, so existing numbers still fit. For example, a device
                        // minimum of 3 with MaxRecordNoDigit 12345 gives 5.
                        numericUpDownRegisterNoDigit.Minimum = (minDigit > mOriginalTable.MaxRecordNoDigit.ToString().Length)
                            ? minDigit : mOriginalTable.MaxRecordNoDigit.ToString().Length;

                        numericUpDownRegisterNoDigit.Maximum =
                            finder.InputDeviceInfo.TableInfo.GetRecordNoDigitMax(mOriginalTable.LoadedTableNo);

                    } else {
                        numericUpDownRegisterNoDigit.Enabled = false;
                    }
                }

                if (loadExecute) {
                    // Set only after Minimum and Maximum, because a NumericUpDown rejects a Value
                    // outside its range with ArgumentOutOfRangeException.
                    numericUpDownRegisterNoDigit.Value = mOriginalTable.RecordNoDigit;
                    // The edited copy is taken again from the original, so it matches the control.
                    mEditingTable = (StringTable)mOriginalTable.Clone();
                }
            } finally {
                // Cleared in finally so that a failed load does not leave later user changes
                // ignored.
                mDataLoading = false;
            }
        }

        #region イベント

        /// <summary>
        /// フォームロード時のイベント
        /// </summary>
        private void UserTableDefinitionDialog_Load(object sender, EventArgs e) {
            try {
                if (mProjectTable != null) {
                    // Other-application ownership is checked first, so a project that is both
                    // read-only and owned elsewhere shows only that warning. These warnings only
                    // inform: the dialog still opens and edits, and FormClosing later refuses to
                    // save.
                    if (mProjectTable.IsBelongingToOtherApp) {
                        PathUtils pathUtils = PathUtils.GetInstanceForProject(mProjectTable.ProjectFinder.Project);
                        string appTitle = Properties.Settings.GetApplicationTitle(
                            pathUtils.ToolType, pathUtils.Edition, Properties.Settings.Default.InstalledForJapan);

                        string message = string.Format(CultureInfo.InvariantCulture,
                                Language.MessageString.ProjectBelongingToOtherAppWarning, appTitle);

                        MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle,
                                                 MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    } else if (mProjectTable.ReadOnly) {
                        MessageBox.Show(Language.MessageString.FileReadOnlyWarning,
                                            Properties.Settings.Default.ApplicationTitle,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// フォームクローズ時のイベント
        /// </summary>
        private void UserTableDefinitionDialog_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                // Another handler may already have cancelled the close, and then nothing is asked.
                if (e.Cancel) {
                    return;
                }

                // With nothing to edit, or no change in the copy, the dialog closes quietly with
                // DialogResult.No.
                if ((mProjectTable == null) || (mEditingTable == null)) {
                    DialogResult = DialogResult.No;
                    return;
                }

                if (!mEditingTable.IsChanged) {
                    DialogResult = DialogResult.No;
                    return;
                }

                bool readOnly = mProjectTable.ReadOnly;
                bool isBelongingToOtherApp = mProjectTable.IsBelongingToOtherApp;

                // 他アプリのプロジェクト、またはリードオンリーファイルの場合はここで処理する
                if (readOnly || isBelongingToOtherApp) {
                    string writingProhibitedMessage;

                    if (isBelongingToOtherApp) {
                        PathUtils pathUtils = PathUtils.GetInstanceForProject(mProjectTable.ProjectFinder.Project);
                        string appTitle = Properties.Settings.GetApplicationTitle(
                            pathUtils.ToolType, pathUtils.Edition, Properties.Settings.Default.InstalledForJapan);

                        writingProhibitedMessage = string.Format(CultureInfo.InvariantCulture,
                                Language.MessageString.ProjectBelongingToOtherAppResult, appTitle);
                    } else {
                        writingProhibitedMessage = Language.MessageString.FileReadOnlyResult;
                    }

                    // Cancel is the default button. OK discards the edits and closes with No;
                    // Cancel keeps the dialog open.
                    DialogResult rDialogResult = MessageBox.Show(
                            writingProhibitedMessage, Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                    if (rDialogResult == DialogResult.OK) {
                        DialogResult = DialogResult.No;
                    } else {
                        e.Cancel = true;
                    }

                    return;
                }

                // Only writable files with a changed copy reach this point, and the close reason
                // decides how to ask.
                switch (e.CloseReason) {
                case CloseReason.WindowsShutDown:
                    string messageShutDown = Language.MessageString.SaveChangeToTable + "\n\n"
                                             + Language.MessageString.MessageWindowsShutDown;
                    DialogResult shutDownResult
                            = MessageBox.Show(messageShutDown, Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // On shutdown, Yes cancels this close so the user can still save from the open
                    // dialog; No lets Windows close it and drops the edits.
                    if (shutDownResult == DialogResult.Yes) {
                        e.Cancel = true;
                    } else {
                        DialogResult = DialogResult.No;
                    }

                    break;
                // When the owner is closing, the edits are discarded without asking.
                case CloseReason.FormOwnerClosing:
                    DialogResult = DialogResult.No;
                    break;
                default:
                    DialogResult dialogResult
                        = MessageBox.Show(Language.MessageString.SaveChangeToTable,
                        Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question);

                    switch (dialogResult) {
                    case DialogResult.Yes:
                        // If the save fails or is refused, the dialog stays open; DialogResult.Yes
                        // is set only after a successful save. Cancel, or dismissing the message
                        // box, falls to default and also keeps the dialog open.
                        bool result = Save();
                        if (result) {
                            DialogResult = DialogResult.Yes;
                        } else {
                            e.Cancel = true;
                        }
                        break;
                    case DialogResult.No:
                        DialogResult = DialogResult.No;
                        break;
                    default:
                        e.Cancel = true;
                        break;
                    }
                    break;
                }
            } catch (System.UnauthorizedAccessException uae) {
                MessageBox.Show(uae.Message, Properties.Settings.Default.ApplicationTitle,
                                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Access errors keep the dialog open. Any other exception is shown and also
                // keeps the dialog open.
                e.Cancel = true;
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// フォームクローズ後のイベント
        /// </summary>
        private void UserTableDefinitionDialog_FormClosed(object sender, FormClosedEventArgs e) {
            try {
                // Once the project table reports that it is saved, its reference to a table is
                // cleared.
                if ((mProjectTable != null) && (mProjectTable.IsSaved)) {
                    mProjectTable.TableReference = null;
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 保存処理
        /// </summary>
        private bool Save() {
            bool result;
            ProjectItemFinder finder = mProjectTable.ProjectFinder;


            // Without a finder there is no project to save into, so the close stays cancelled.
            if (finder == null) {
                return false;
            }

            // The copy is installed in the project table before saving, and the previous table is
            // kept so it can be put back.
            Table previousTable = mProjectTable.TableReference;
            mProjectTable.TableReference = mEditingTable;

            Project project = finder.Project;
            // A saved project writes only this table. Otherwise the whole project is saved, after
            // the user confirms.
            if (project.IsSaved) {
                project.SaveTable(mProjectTable, true);
                result = true;
            } else {
                DialogResult sdr = MessageBox.Show(Language.MessageString.SaveProjectForTableFile,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                if (sdr == DialogResult.OK) {
                    // Owner as IProgress is null when the owner does not implement it. SaveAll's
                    // result counts as success only when it is 0.
                    IProgress pro = Owner as IProgress;

                    int saveResult = SavingProjectHelper.SaveAll(project,
                            Project.SaveProjectType.ProjectAndTableCompressOption, pro);

                    result = (saveResult == 0);
                } else {
                    result = false;
                }
            }

            // On any failure the previous table is restored, so the project table does not keep
            // unsaved edits.
            if (!result) {
                mProjectTable.TableReference = previousTable;
            }

            return result;
        }

        /// <summary>
        /// NumericUpDown 値変更 イベントハンドラ
        /// </summary>
        private void NumericUpDown_ValueChanged(object sender, EventArgs e) {
            // Skips changes made by LoadUserTable and changes on controls that are not visible.
            if (mDataLoading) {
                return;
            }

            NumericUpDown numericUpDown = sender as NumericUpDown;
            if (numericUpDown == null) {
                return;
            }

            if (!numericUpDown.Visible) {
                return;
            }

            // Stays 0 if the exception is raised before ValidateNumericUpDown records the old
            // value.
            decimal oldValue = 0;

            try {
                //例外を補足してNumericUpDownMessageに表示するために
                //ここで一時的にMessageBoxを抑制する
                MessageUtility.Enabled = false;

                ValidateNumericUpDown(numericUpDown, out oldValue);
            } catch (Exception ex) {
                mNumericUpDownMessage.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                           MessageBoxIcon.Warning, numericUpDown, oldValue);
            } finally {
                // Restored in finally, so message boxes are held back only while this one change
                // is applied.
                MessageUtility.Enabled = true;
            }
        }

        private void NumericUpDown_KeyDown(object sender, KeyEventArgs e) {
            try {
                Keys keyData = e.KeyData;

                // Escape reverts: LoadUserTable resets the control from the original and takes a
                // fresh copy, which drops every edit made so far. The control is then selected
                // again.
                if (keyData == Keys.Escape) {
                    LoadUserTable();
                    ((NumericUpDown)sender).Select();
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void NumericUpDown_Enter(object sender, EventArgs e) {
            try {
                NumericUpDown textBox = sender as NumericUpDown;
                if (textBox != null) {
                    // Selects the whole text on entry, so typing replaces the value.
                    textBox.Select(0, textBox.Text.Length);
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                 MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void NumericUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
        }
        /// <summary>
        ///  閉じるボタン 押下時 イベント
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e) {
            try {
                // Close raises FormClosing, where saving is decided.
                Close();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        private void ValidateNumericUpDown(NumericUpDown sender, out decimal oldValue) {
            // 0 is reported when there is no copy to edit.
            oldValue = 0;

            if (mEditingTable == null) {
                return;
            }

            decimal value = sender.Value;
            // The copy's previous value is read before the assignment, so if the assignment
            // throws, the caller can still show it. The (int) cast drops any fraction of the
            // decimal.
            oldValue = mEditingTable.RecordNoDigit;
            mEditingTable.RecordNoDigit = (int)value;
        }

        private void UserTableDefinitionDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                // Cancelling stops the form's question-mark help cursor mode, so help opens
                // directly.
                e.Cancel = true;
                ShowHelp();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void UserTableDefinitionDialog_HelpRequested(object sender, HelpEventArgs hlpevent) {
            try {
                // Marking the request handled keeps it from passing on to parent controls.
                hlpevent.Handled = true;
                ShowHelp();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void ShowHelp() {
            // Opens help under this dialog's key.
            HelpInfo.ShowHelp("UserTableDefinitionDialog.Store");
        }

    }
}
