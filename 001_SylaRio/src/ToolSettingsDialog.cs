/*
 * A settings dialog that edits the application settings object (Properties.Settings.Default) and
 * the stored list of transfer profiles. It runs in one of two modes. In restricted mode it shows
 * only the language tab or only the tax-rate tab, and the user cannot cancel. In full mode it
 * receives the project and the open layout windows. In both modes InitializeForm loads the stored
 * values into the controls and removes every tab that does not apply to the enabled devices and
 * tool type. While the dialog is open, CheckedChanged handlers check the open layouts and block
 * changes that those layouts still depend on. On OK, the handler first validates the FTP address,
 * then SaveSettings writes back only the tabs that are still present, and then the transfer
 * profiles are encrypted and saved. The profile store mTransferProFile holds decrypted passwords
 * while the dialog is open. They are encrypted again on save and export. The list view is rebuilt
 * from that store after every delete, move and import.
 */
using DalleTro;
using DalleTro.Transfer;
using DalleTro.Transfer.Sas;
using DalleTro.Transfer.ProFiles;
using DalleTro.Transfer.ProFiles.BaseData;
using DalleTro.Transfer.ProFiles.SasData;
using DalleTro.Transfer.ProFiles.FtpData;
using DalleTro.Transfer.ProFiles.DeviceAndDriveData;
using DalleTro.Elements;
using DalleTro.FontInfo;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.Help;

using SylaRio.Language;

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using RefreshEventArgs = DalleTro.Elements.RefreshEventArgs;

namespace SylaRio
{
    /// <summary>
    /// ツール環境設定画面を表すクラスです。
    /// </summary>
    public partial class ToolSettingsDialog : Form
    {
        /// <summary>
        /// 起動時に制限がかかっているかを取得・設定します
        /// </summary>
        bool mIsRestriction;

        /// <summary>
        /// 起動時の制限種別を取得・設定します。
        /// </summary>
        RestrictionTypes mRestrictionType;

        /// <summary>
        /// プロパティウィンドウの表示・非表示を取得・設定します。
        /// </summary>
        bool mPropertyWindowVisible;

        /// <summary>
        /// プロジェクトを取得・設定します
        /// </summary>
        Project mProject;

        /// <summary>
        /// サウンド設定のレイアウトデザイン管理クラスリストを取得・設定します。
        /// </summary>
        List<LayoutDesignWindow> mLayoutDesigns;

        /// <summary>
        /// 元号名を取得・設定する
        /// </summary>
        private string mEraName;

        /// <summary>
        /// 元号加算値を取得・設定する
        /// </summary>
        private int mEraAdditionalValue;

        /// <summary>
        /// 起動時のパスワードを使用するかを取得・設定する
        /// </summary>
        private bool mIsUseStartUpPassword;

        /// <summary>
        /// 起動時のパスワード を取得・設定する
        /// </summary>
        private string mStartUpPassword;

        /// <summary>
        /// 直前に表示していたTabPage
        /// </summary>
        private TabPage mPreviousPage;

        /// <summary>
        /// プロジェクト表示を更新するかを取得・設定する
        /// </summary>
        private bool mIsUpdateProjectWindow;

        /// <summary>
        /// 転送プロファイルを取得・設定する
        /// </summary>
        private TransferProFile mTransferProFile;

        /// <summary>
        /// ツール環境設定画面を初期化します。
        /// </summary>
        /// <param name="restrictionType">起動時の制限種別</param>
        public ToolSettingsDialog(RestrictionTypes restrictionType)
        {
            // Restricted-mode constructor. mProject and mLayoutDesigns stay null. That works only
            // because InitializeForm returns before reading them in restricted mode, so
            // SaveSettings never reaches the layout refresh and mTransferProFile is never loaded.
            this.InitializeComponent();

            // Setting this flag makes InitializeForm keep only the tab named by restrictionType
            // and turn off the close box and Cancel, so OK is the only way to leave the dialog.
            this.mIsRestriction = true;
            this.mRestrictionType = restrictionType;
            // These are non-null defaults. In full mode InitializeForm overwrites mEraName from
            // the settings, and SaveSettings reads it only when the option tab survived, which
            // never happens in restricted mode.
            this.mEraName = string.Empty;
            this.mStartUpPassword = string.Empty;
            // This stays false unless SaveSettings finds that UseMediaDisplay changed. The caller
            // reads it through IsUpdateProjectWindow after the dialog closes.
            this.mIsUpdateProjectWindow = false;
        }

        /// <summary>
        /// ツール環境設定画面を初期化します。
        /// </summary>
        /// <param name="propertyWindowVisible">プロパティウィンドウの表示・非表示</param>
        /// <param name="project">プロジェクト</param>
        /// <param name="layoutDesigns">レイアウトデザイン管理クラスリスト</param>
        public ToolSettingsDialog(bool propertyWindowVisible, Project project, List<LayoutDesignWindow> layoutDesigns)
        {
            // Full-mode constructor. The caller supplies the current property-window visibility,
            // which is returned through PropertyWindowVisible after OK, together with the project
            // and the layout windows that the guard handlers inspect.
            this.InitializeComponent();

            this.mIsRestriction = false;
            // mRestrictionType is only ever tested together with mIsRestriction. With the flag
            // false, this value selects no restricted path, and the language combo's change notice
            // always runs.
            this.mRestrictionType = RestrictionTypes.Language;
            this.mPropertyWindowVisible = propertyWindowVisible;
            // project may be null. InitializeForm and SaveSettings test for null before using it.
            // In that case the FTP tab decision falls back to whether any enabled device has a
            // preset table.
            this.mProject = project;
            // The Windows-font, printer-number and media-display handlers iterate over this list,
            // and SaveSettings refreshes each window in it when the era or currency symbol
            // changes.
            this.mLayoutDesigns = layoutDesigns;
            this.mEraName = string.Empty;
            this.mStartUpPassword = string.Empty;
            this.mIsUpdateProjectWindow = false;
        }

        /// <summary>
        /// 起動時の制限種別
        /// </summary>
        public enum RestrictionTypes
        {
            /// <summary>
            /// 言語選択
            /// </summary>
            Language = 0,

            /// <summary>
            /// 消費税率
            /// </summary>
            TaxRate = 1,
        }

        /// <summary>
        /// 転送プロファイル一覧の編集種別
        /// </summary>
        public enum TransferProFileEditType
        {
            /// <summary>
            /// 追加
            /// </summary>
            Add = 0,

            /// <summary>
            /// 変更
            /// </summary>
            Change = 1,

            /// <summary>
            /// 削除
            /// </summary>
            Delete = 2,
        }

        /// <summary>
        /// プロパティウィンドウの表示・非表示を取得します。
        /// </summary>
        public bool PropertyWindowVisible
        {
            // Holds the constructor value until SaveSettings copies the checkbox state into it.
            // The caller should read it only after the dialog returns OK.
            get { return this.mPropertyWindowVisible; }
        }

        /// <summary>
        /// プロジェクト表示を更新するかを取得する
        /// </summary>
        public bool IsUpdateProjectWindow
        {
            // True only when an OK press saved a UseMediaDisplay value that differs from the
            // stored one.
            get { return mIsUpdateProjectWindow; }
        }

        /// <summary>
        /// フォーム読み込み処理を行います。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void ToolSettingsDialog_Load(object sender, EventArgs e)
        {
            // Any exception from setting up the form is shown in a message box, and the dialog
            // still opens with whatever state was reached.
            try
            {
                // Fills the controls and removes the tabs that do not apply. The tab selection
                // checked next reflects those removals.
                this.InitializeForm();

                // No tab change has happened yet at load time. The Selected handler is therefore
                // called directly for the first page, so that mPreviousPage, the tax-rate
                // truncation and the buttonEdit visibility are set as they would be after a user's
                // tab switch.
                int index = this.tabControlToolSettings.SelectedIndex;
                // Only index 0 is handled here. The reselection done by OnLoad afterwards unhooks
                // the handlers and does not repeat this work.
                if (0 == index)
                {
                    // The event arguments carry TabControlAction.Selected, so the handler's own
                    // action test passes for this manual call.
                    this.tabControlToolSettings_Selected(
                        this,
                        new TabControlEventArgs(
                            this.tabControlToolSettings.TabPages[index],
                            index,
                            TabControlAction.Selected));
                }
            }
            catch (Exception ex)
            {
                // Uses the error icon for unexpected failures. Validation problems elsewhere use
                // the warning icon.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// TabPageを選択する前に実行イベント
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void tabControlToolSettings_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Selecting runs before the page switch, so setting e.Cancel here keeps the user on
            // the current page.
            try
            {
                // Ignores other actions the same event arguments can carry, so the check runs only
                // when a page is about to be selected.
                if (TabControlAction.Selecting == e.Action)
                {
                    // Validates the FTP address only when the user leaves the FTP page for another
                    // one. Reselecting the FTP page itself does nothing.
                    if (this.mPreviousPage == this.tabPageFtpServer && e.TabPage != this.tabPageFtpServer)
                    {
                        try
                        {
                            // Passing false means an empty address is accepted. Only a malformed,
                            // non-ftp or user-info address throws.
                            CheckFtpServerSettings(false);
                        }
                        catch (Exception ex)
                        {
                            // The exception message becomes the warning text shown to the user.
                            MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // Cancelling the switch keeps the FTP page open until the address is
                            // corrected. mPreviousPage stays on the FTP page, so OK runs the same
                            // check.
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the FTP validation, such as those from showing the
                // message box itself.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// TabPageが選択し終えた後に実行するイベント
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void tabControlToolSettings_Selected(object sender, TabControlEventArgs e)
        {
            // Also called directly from the Load handler with synthetic event arguments, so it
            // must not rely on the real sender.
            try
            {
                // Acts only for the Selected action, which both the control and the manual call
                // from Load supply.
                if (TabControlAction.Selected == e.Action)
                {
                    // Records the page now shown. The Selecting handler and the OK handler both
                    // test it to decide whether the FTP address must be validated.
                    this.mPreviousPage = this.tabControlToolSettings.SelectedTab;

                    // Both tax rates are cut to whole numbers each time the rate page is shown.
                    // SaveSettings later rounds them to the controls' DecimalPlaces.
                    if (e.TabPage == this.tabPageRate)
                    {
                        // The current rate, before any truncation.
                        decimal value = this.numericUpDownTaxRate.Value;
                        // Math.Floor drops the fraction. For example, 10.5 becomes 10, and 10
                        // stays 10.
                        decimal truncate = Math.Floor(value);
                        // Writing the floored value back changes what the user sees and what
                        // SaveSettings will store. A value outside the control's range would throw
                        // and land in the catch below.
                        this.numericUpDownTaxRate.Value = truncate;
                        // Warns only when the fraction was actually removed.
                        if (truncate != value)
                        {
                            // The original value fills the message placeholder. The invariant
                            // culture prints it with a '.' separator, for example "10.5", whatever
                            // the UI language.
                            string message = string.Format(
                                CultureInfo.InvariantCulture,
                                MessageString.TaxRateTruncatedWarning,
                                value);
                            // The warning is informational: the truncated value is already in
                            // place.
                            MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        // Applies the same floor-and-warn steps to the second tax rate. Each rate
                        // raises its own warning, so two warnings can appear in a row.
                        decimal value2 = this.numericUpDownTaxRate2.Value;
                        // For example, 8.75 becomes 8.
                        decimal truncate2 = Math.Floor(value2);
                        // The second control now shows the whole-number value.
                        this.numericUpDownTaxRate2.Value = truncate2;
                        // As above, a warning is shown only when digits were dropped.
                        if (truncate2 != value2)
                        {
                            // Formats the unrounded second value into the same message text.
                            string message = string.Format(
                                CultureInfo.InvariantCulture,
                                MessageString.TaxRateTruncatedWarning,
                                value2);
                            // Shows the second warning after the first one has been dismissed.
                            MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    // The Edit button is visible only on the SAS and FTP pages, because
                    // buttonEdit_Click does nothing on any other page.
                    this.buttonEdit.Visible =
                            e.TabPage == this.tabPageSas || e.TabPage == this.tabPageFtpServer;
                }
            }
            catch (Exception ex)
            {
                // Catches errors from the value writes, for example an out-of-range floored value.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 数値コントロール入力前処理を行います。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void NumericUpDown_Enter(object sender, EventArgs e)
        {
            // Attached in the designer to numericUpDownTaxRate's Enter event.
            try
            {
                // The sender cast guards against the handler being attached to a control of
                // another type.
                NumericUpDown numericUpDown = sender as NumericUpDown;
                // Skips the selection when the sender is not a NumericUpDown.
                if (null != numericUpDown)
                {
                    // Selects the whole displayed text, so typed digits replace the old rate
                    // instead of being inserted into it.
                    numericUpDown.Select(0, numericUpDown.Text.Length);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// テキスト入力前処理を行います。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void TextBox_Enter(object sender, EventArgs e)
        {
            // Attached to the FTP address and user-name boxes. Both are read-only, so selecting
            // the text only highlights it for copying.
            try
            {
                // The same handler serves both boxes, so the sender decides which one is
                // highlighted.
                TextBox textBox = sender as TextBox;
                // Does nothing when the sender is not a TextBox.
                if (null != textBox)
                {
                    // SelectAll marks the full text of the box that gained focus.
                    textBox.SelectAll();
                }
            }
            catch (Exception ex)
            {
                // Same error reporting as the other handlers.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 仕向けチェックボックスチェック状態変更処理を行います。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void checkBoxPrinterCountry_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps at least one of the Japan and International checkboxes checked.
            try
            {
                // Triggers only when the change left both boxes unchecked.
                if (!this.checkBoxJapan.Checked && !this.checkBoxInternational.Checked)
                {
                    // Warns first, then undoes the change that caused the empty state.
                    MessageBox.Show(ErrorMessage.MessageChangeEnablePrinter,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // Re-checks whichever box was just cleared. Re-checking raises this handler
                    // again, but by then one box is checked, so the test above fails and no loop
                    // occurs.
                    if (sender == this.checkBoxJapan)
                    {
                        // Restores the Japan choice that was just cleared.
                        this.checkBoxJapan.Checked = true;
                    }
                    else if (sender == this.checkBoxInternational)
                    {
                        // Restores the International choice that was just cleared.
                        this.checkBoxInternational.Checked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Same error reporting as the other handlers.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 言語コンボボックスの選択確定処理を行います。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void comboBoxLanguage_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Runs only when the user commits a choice, not when InitializeForm sets SelectedItem
            // programmatically.
            try
            {
                // The notice is skipped only at the language-restricted start, where choosing a
                // language is the whole purpose of the dialog.
                if (!this.mIsRestriction || this.mRestrictionType != RestrictionTypes.Language)
                {
                    // Tag holds the culture array in the same order as the combo items, so
                    // SelectedIndex i maps to cultures[i].
                    CultureInfo[] cultures = this.comboBoxLanguage.Tag as CultureInfo[];
                    // Compares culture names. For example, choosing the entry whose culture name
                    // equals the stored Culture shows nothing.
                    if (Properties.Settings.Default.Culture != cultures[this.comboBoxLanguage.SelectedIndex].Name)
                    {
                        // Shows the change-language notice. The setting itself is written only by
                        // SaveSettings on OK.
                        MessageBox.Show(Strings.MessageWarningChangeLanguage,
                            Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // Same error reporting as the other handlers.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Windowsフォント使用チェックボックスチェック状態変更処理を行います。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void checkBoxUseWindowsFont_CheckedChanged(object sender, EventArgs e)
        {
            // Blocks unchecking the Windows-font option while an open layout still uses Windows
            // fonts or font embedding.
            try
            {
                // Only the uncheck direction is guarded. Checking the option needs no test.
                if (!this.checkBoxUseWindowsFont.Checked)
                {
                    // Set when any open layout uses a Windows font.
                    bool isUsedWindowsFont = false;
                    // Set when any open layout has font embedding turned on in its settings.
                    bool isUsedFontEmbedding = false;
                    // Scans the open layout windows until both conditions have been found or the
                    // list ends.
                    foreach (LayoutDesignWindow form in this.mLayoutDesigns)
                    {
                        // The layout model behind the window is what the tests read.
                        Layout layoutObject = form.LayoutObject;
                        // Latches the flag once, so later layouts cannot reset it.
                        if (!isUsedWindowsFont && layoutObject.IsUsedWindowsFont)
                        {
                            // The first layout found using a Windows font sets the flag.
                            isUsedWindowsFont = true;
                        }
                        // Font embedding counts only when the layout and its settings object are
                        // both present.
                        if (!isUsedFontEmbedding
                            && null != layoutObject && null != layoutObject.Settings && layoutObject.Settings.FontEmbedding)
                        {
                            // Latches the font-embedding flag once found.
                            isUsedFontEmbedding = true;
                        }
                        // Once both flags are known, the other windows cannot change the outcome.
                        if (isUsedWindowsFont && isUsedFontEmbedding)
                        {
                            // Ends the scan early because nothing further can change the result.
                            break;
                        }
                    }
                    // The Windows-font case takes precedence, so its message is shown even when
                    // font embedding is also in use.
                    if (isUsedWindowsFont)
                    {
                        // Picks the Windows-font message.
                        string message = MessageString.EditingWindowsFont;
                        // Warns before the checkbox is reverted.
                        MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Re-checking raises this handler again, but its checked branch does
                        // nothing.
                        this.checkBoxUseWindowsFont.Checked = true;
                    }
                    else if (isUsedFontEmbedding)
                    {
                        // Reached only when no layout uses a Windows font but one uses font
                        // embedding.
                        string message = MessageString.EditingFontEmbedding;
                        // Warns about the font-embedding dependency.
                        MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // The option is forced back on because an open layout still needs it.
                        this.checkBoxUseWindowsFont.Checked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Same error reporting as the other handlers.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// プリンタNoを受診先に参照を含むチェックボックスチェック状態変更処理を行います。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void checkBoxAllowToReferPrinterNo_CheckedChanged(object sender, EventArgs e)
        {
            // Blocks clearing the printer-number reference option while an open layout's
            // printer-number item is referred to.
            try
            {
                // Only clearing the option is checked.
                if (!this.checkBoxAllowToReferPrinterNo.Checked)
                {
                    // Set when any open layout has a referenced printer-number item.
                    bool isReferred = false;
                    // Stops at the first layout whose printer-number item reports IsReferredTo.
                    foreach (LayoutDesignWindow form in this.mLayoutDesigns)
                    {
                        // Each window's layout model is examined.
                        Layout layoutObject = form.LayoutObject;
                        // Layouts without a layout object or without a printer-number item are
                        // skipped.
                        if (null != layoutObject && null != layoutObject.ItemPrinterNo
                            && layoutObject.ItemPrinterNo.IsReferredTo)
                        {
                            // One referring layout is enough to block the change.
                            isReferred = true;
                            // No further search is needed once one reference is found.
                            break;
                        }
                    }
                    // Only a found reference leads to the warning and the revert.
                    if (isReferred)
                    {
                        // The word inserted into the warning depends on the project's input
                        // device.
                        string title;
                        // Reads the device type from the project passed to the full-mode
                        // constructor.
                        switch (this.mProject.InputDeviceInfo.DeviceType)
                        {
                            // SmaPri devices use the terminal-number label.
                            case InputDeviceInfo.InputDeviceTypes.SmaPri:
                            // FX3 devices share the terminal-number label with SmaPri.
                            case InputDeviceInfo.InputDeviceTypes.FX3:
                                // Terminal-number wording for these two device types.
                                title = Strings.TerminalNo;
                                // Ends the terminal-number case.
                                break;
                            // Every other device type uses the printer-number label.
                            default:
                                // The printer-number label is the general case.
                                title = Strings.PrinterNo;
                                // Ends the default case.
                                break;
                        }

                        // The chosen label fills the message's placeholder.
                        string message = string.Format(
                            CultureInfo.InvariantCulture, MessageString.EditingPrinterNo, title);
                        // Warns the user, who then sees the option re-checked.
                        MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Restores the checked state. The re-raised event takes the checked path
                        // and does nothing.
                        this.checkBoxAllowToReferPrinterNo.Checked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Same error reporting as the other handlers.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// レイアウトデザイン画面のプロフェッショナル版の時にプリセットレイアウトを使用チェックボックスのチェック状態が変更された時
        /// の処理を行います。
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">イベントデータ</param>
        private void checkBoxSelectPresetLayout_CheckedChanged(object sender, EventArgs e)
        {
            // Has no try block. It only toggles a control's Enabled state.
            Properties.Settings settings = Properties.Settings.Default;
            // Only the Professional edition of the ELabeDesigner tool type couples these two
            // checkboxes. In other combinations checkBoxSelectLayout keeps the state
            // InitializeForm gave it. This handler also fires when InitializeForm loads
            // checkBoxSelectPresetLayout.Checked.
            if (settings.ToolType == Properties.ToolTypes.ELabeDesigner && settings.Edition == Properties.Editions.Professional)
            {
                //プロフェッショナル版・CALVELIXを使用→プリセットコンボボックスを有効
                //プロフェッショナル版・CALVELIXを使用しない→プリセットコンボボックスを無効

                this.checkBoxSelectLayout.Enabled = !this.checkBoxSelectPresetLayout.Checked;
            }
        }

        /// <summary>
        /// 通貨記号一覧のセルがクリックされた時、選択された行のみをチェック状態にします。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void dataGridViewCurrencySymbol_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Makes the selection column act like radio buttons: exactly the clicked row ends up
            // checked.
            try
            {
                // Clicks in the name column are ignored. That column is read-only.
                if (e.ColumnIndex == this.dataGridViewCheckBoxColumnSelection.Index)
                {
                    // Every row is written, so a previously checked row is cleared.
                    foreach (DataGridViewRow row in this.dataGridViewCurrencySymbol.Rows)
                    {
                        // Finds the selection cell by column name, so the cast holds as long as
                        // that column stays a checkbox column.
                        DataGridViewCheckBoxCell cell =
                            (DataGridViewCheckBoxCell)row.Cells[this.dataGridViewCheckBoxColumnSelection.Name];
                        // Only the clicked row gets true. For example, a click on row 2 of 4
                        // leaves rows 0, 1 and 3 false.
                        bool isSelected = (row.Index == e.RowIndex);
                        // Also sets the editing value, so the cell in edit mode shows the new
                        // state at once instead of only after its edit is committed.
                        cell.EditingCellFormattedValue = isSelected;
                        // The stored value is what SaveSettings reads to find the chosen symbol.
                        cell.Value = isSelected;
                    }
                }
            }
            catch (Exception ex)
            {
                // Same error reporting as the other handlers.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 通貨記号一覧のセルがダブルクリックされた時、選択された行のみをチェック状態にします。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void dataGridViewCurrencySymbol_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A fast second click arrives as a double-click rather than a click. It repeats the
            // same single-selection logic so the result matches.
            try
            {
                // As in the single-click handler, only the selection column counts.
                if (e.ColumnIndex == this.dataGridViewCheckBoxColumnSelection.Index)
                {
                    // Rewrites every row on each double-click.
                    foreach (DataGridViewRow row in this.dataGridViewCurrencySymbol.Rows)
                    {
                        // Looks the cell up by the selection column's name.
                        DataGridViewCheckBoxCell cell =
                            (DataGridViewCheckBoxCell)row.Cells[this.dataGridViewCheckBoxColumnSelection.Name];
                        // True only for the row that was double-clicked.
                        bool isSelected = (row.Index == e.RowIndex);
                        // Updates the cell being edited immediately.
                        cell.EditingCellFormattedValue = isSelected;
                        // Updates the committed value read on save.
                        cell.Value = isSelected;
                    }
                }
            }
            catch (Exception ex)
            {
                // Same error reporting as the other handlers.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// すべてのメッセージ表示設定ボタン押下処理を行います。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void buttonShowAllMessages_Click(object sender, EventArgs e)
        {
            // Re-enables messages the user chose to hide. The change takes effect at once, not on
            // OK.
            try
            {
                // Asks with OK/Cancel before clearing.
                DialogResult result = MessageBox.Show(
                    MessageString.ClearSuppressedMessagesConfirmation, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                // Cancel leaves the hidden messages hidden.
                if (result == DialogResult.OK)
                {
                    // Clears the stored list of hidden messages immediately. Cancelling this
                    // dialog afterwards does not restore it.
                    MessageBoxCheck.ClearSuppressedMessages();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 「管理者パスワード設定」ボタンが押されたときの処理を行います。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントデータ</param>
        private void buttonAdministratorPasswordSettings_Click(object sender, EventArgs e)
        {
            // The child dialog starts from the current use flag. Unlike most settings here, its
            // result is written straight to StartUpPassword without waiting for OK.
            using (AdministratorPassword_SettingsDialog dialog = new AdministratorPassword_SettingsDialog(this.mIsUseStartUpPassword))
            {
                // Shows the password dialog modally.
                DialogResult result = dialog.ShowDialog();
                // Cancelling the child dialog leaves both the flag and the stored password
                // untouched.
                if (result != DialogResult.OK)
                {
                    // Returns without changes.
                    return;
                }

                // Takes the new use flag from the child dialog.
                this.mIsUseStartUpPassword = dialog.GetIsUseStartUpPassword();
                // The password is compared and stored only when its use is turned on. Turning it
                // off keeps the stored password.
                if (this.mIsUseStartUpPassword)
                {
                    // Compares the stored password with the one entered, case-sensitively, so the
                    // update notice appears only on a real change.
                    bool isChanged = !string.Equals(dialog.GetStartUpPassword(), StartUpPassword.Password);
                    // An unchanged password is not rewritten and no notice is shown.
                    if (isChanged)
                    {
                        // Stores the new password right away.
                        StartUpPassword.Password = dialog.GetStartUpPassword();
                        // Confirms that the password was updated.
                        MessageBox.Show(MessageString.StartUpPasswordUpdate, Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.None);
                    }
                }
                // The use flag is written in every OK case, including when the password was
                // unchanged.
                StartUpPassword.IsUseStartUpPassword = this.mIsUseStartUpPassword;
            }
        }

        /// <summary>
        /// 「元号」ボタンが押されたときの処理を行なうイベントハンドラー
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントデータ</param>
        private void buttonEra_Click(object sender, EventArgs e)
        {
            // Era values are staged in fields and reach the settings only through SaveSettings on
            // OK.
            try
            {
                // A fresh dialog each time. Disposal is guaranteed by the using block.
                using (EraSettingsDialog eraSettingsDialog = new EraSettingsDialog())
                {
                    // Starts the child dialog from the staged name, which InitializeForm copied
                    // from the settings.
                    eraSettingsDialog.EraName = mEraName;
                    // Also starts from the staged additional value.
                    eraSettingsDialog.EraAdditionalValue = mEraAdditionalValue;

                    // Shows the era dialog modally.
                    DialogResult result = eraSettingsDialog.ShowDialog();
                    // Cancel keeps the staged values as they were.
                    if (result == DialogResult.OK)
                    {
                        // The staged name is compared with the stored one in SaveSettings. A
                        // difference triggers a layout refresh.
                        mEraName = eraSettingsDialog.EraName;
                        // Any change to the additional value also triggers the refresh.
                        mEraAdditionalValue = eraSettingsDialog.EraAdditionalValue;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are shown as warnings, not errors.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 「詳細」ボタンが押された場合の処理
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントデータ</param>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            // Routes by the current page. The button is visible only on these two pages.
            if (this.tabControlToolSettings.SelectedTab == this.tabPageSas)
            {
                // Writes the SAS settings as soon as its child dialog returns OK, independent of
                // this dialog's OK or Cancel.
                this.SetSasSettings();
            }
            else if (this.tabControlToolSettings.SelectedTab == this.tabPageFtpServer)
            {
                // Writes the FTP settings as soon as its child dialog returns OK, independent of
                // this dialog's OK or Cancel.
                this.SetFtpSettings();
            }
        }

        /// <summary>
        /// OKボタンが押されたときの処理
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントデータ</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The button has no DialogResult of its own, so the dialog closes only through the
            // assignment at the end of this handler.
            try
            {
                // The address is checked only when the FTP page was the last page shown, because
                // leaving it earlier already ran the same check.
                if (this.mPreviousPage == this.tabPageFtpServer)
                {
                    // Runs the validation in its own try block so a failure can be reported as a
                    // warning.
                    try
                    {
                        // An empty address passes. A malformed or non-ftp address throws.
                        this.CheckFtpServerSettings(false);
                    }
                    catch (Exception ex)
                    {
                        // The validation message is shown as a warning.
                        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Leaves the dialog open with nothing saved, so the user can correct the
                        // address.
                        return;
                    }
                }

                // 設定情報保存
                this.SaveSettings();


                // mTransferProFile is null in restricted mode, so no profile file is written
                // there.
                if (this.mTransferProFile != null)
                {
                    // The store holds plaintext passwords from the time it is loaded. They are
                    // encrypted in place just before Save.
                    if (this.mTransferProFile.SasDataFiles() != null)
                    {
                        // Each SAS entry has two secrets to encrypt.
                        foreach (SasDataFile sasDataFile in this.mTransferProFile.SasDataFiles())
                        {
                            // Encrypts the login password.
                            sasDataFile.Password = Properties.Settings.EncryptString(sasDataFile.Password);
                            // Encrypts the proxy password as well.
                            sasDataFile.ProxyPassword = Properties.Settings.EncryptString(sasDataFile.ProxyPassword);
                        }
                    }
                    // FTP entries carry one password each.
                    if (this.mTransferProFile.FtpDataFiles() != null)
                    {
                        // Walks every FTP entry in the store.
                        foreach (FtpDataFile ftpDataFile in this.mTransferProFile.FtpDataFiles())
                        {
                            // Encrypts the FTP server password.
                            ftpDataFile.FtpServerPassword = Properties.Settings.EncryptString(ftpDataFile.FtpServerPassword);
                        }
                    }
                    // Saves the store with the encrypted passwords.
                    this.mTransferProFile.Save();
                }

                // Setting DialogResult closes the dialog and reports OK to the caller.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Any exception, such as no language chosen, leaves DialogResult unset so the
                // dialog stays open. Settings already written by SaveSettings before the throw
                // remain in the settings object.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs when the title-bar help button is clicked.
        /// </summary>
        private void ToolSettingsDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Same error handling as the other handlers.
            try
            {
                // Cancelling stops the help button's default context-help mode. Help is shown
                // directly instead.
                e.Cancel = true;
                // Opens the help topic for this dialog.
                ToolSettingsDialog.ShowHelp();
            }
            catch (Exception ex)
            {
                // Reports failures to open help.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs on F1.
        /// </summary>
        private void ToolSettingsDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Same error handling as the other handlers.
            try
            {
                // Marking the event handled stops it from being passed on to the parent controls.
                hlpevent.Handled = true;
                // Opens the same help topic as the title-bar button.
                ToolSettingsDialog.ShowHelp();
            }
            catch (Exception ex)
            {
                // Reports failures to open help.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs the Load handler, which removes the pages that do not apply, then shows the page
        /// left selected: when the selected page is removed, Mono's TabControl selects the next one
        /// but leaves it hidden, and the dialog would open on an empty page.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises Load, so InitializeForm and its tab removals have finished before
            // the next line runs.
            base.OnLoad(e);
            // Passes this dialog's Selecting and Selected handlers so they stay silent during the
            // reselection. The dialog has no Deselecting handler, hence null.
            ShowSelectedTabPage(this.tabControlToolSettings, this.tabControlToolSettings_Selecting, null, this.tabControlToolSettings_Selected);
        }

        /// <summary>
        /// Selects the selected page of the tab control again, which shows it after Mono left it
        /// hidden. The given page handlers (null for those the dialog does not use) are unhooked
        /// meanwhile, as nothing is chosen by the user here.
        /// </summary>
        internal static void ShowSelectedTabPage(TabControl tabControl, TabControlCancelEventHandler selecting,
            TabControlCancelEventHandler deselecting, TabControlEventHandler selected)
        {
            // Remembers the page to return to.
            int selectedIndex = tabControl.SelectedIndex;
            // An index of -1 means the control has no pages left, so there is nothing to show.
            if (selectedIndex >= 0)
            {
                // Removing a null delegate is allowed and leaves the event unchanged, so callers
                // may pass null for any handler.
                tabControl.Selecting -= selecting;
                // Also unhooks the Deselecting handler, if one was given.
                tabControl.Deselecting -= deselecting;
                // Also unhooks the Selected handler for the duration of the reselection.
                tabControl.Selected -= selected;
                // The handlers are reattached even if the reselection throws.
                try
                {
                    // Clearing the selection first turns the next assignment into a real change,
                    // which makes the control show that page.
                    tabControl.SelectedIndex = -1;
                    // Restores the original index.
                    tabControl.SelectedIndex = selectedIndex;
                }
                finally
                {
                    // The finally block reattaches the handlers even if either assignment throws,
                    // so the dialog never loses its tab events.
                    tabControl.Selecting += selecting;
                    // Reattaches the Deselecting handler.
                    tabControl.Deselecting += deselecting;
                    // Reattaches the Selected handler.
                    tabControl.Selected += selected;
                }
            }
        }

        /// <summary>
        /// Extends the standard scaling to the currency grid's fixed widths, which the base call
        /// leaves alone.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Scales the controls' bounds first.
            base.ScaleControl(factor, specified);
            // Acts only when children are scaled and the width is part of this scaling pass.
            if (this.ScaleChildren && (specified & BoundsSpecified.Width) == BoundsSpecified.Width)
            {
                // 横方向について、列幅と行見出し幅が自動調整モードではない場合、調整する
                this.dataGridViewCurrencySymbol.RowHeadersWidth =
                    (int)(this.dataGridViewCurrencySymbol.RowHeadersWidth * factor.Width);
                // Only columns with a fixed width are scaled. Auto-sized columns recompute their
                // own width.
                foreach (DataGridViewColumn column in this.dataGridViewCurrencySymbol.Columns)
                {
                    // A column counts as fixed when its mode is None, or when it is NotSet and so
                    // inherits a grid-wide mode of None.
                    if (column.AutoSizeMode == DataGridViewAutoSizeColumnMode.None
                        || (column.AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet
                        && this.dataGridViewCurrencySymbol.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None))
                    {
                        // The cast truncates. For example, 100 at factor 1.25 becomes 125, and 33
                        // at factor 1.5 becomes 49.
                        column.Width = (int)(column.Width * factor.Width);
                    }
                }
            }
        }

        /// <summary>
        /// 画面の初期化を行います。
        /// </summary>
        private void InitializeForm()
        {
            // All control values below come from the shared settings instance.
            Properties.Settings ss = Properties.Settings.Default;

            //多言語への対応（言語選択）
            List<CultureInfo> cultures = Program.GetAvailableCultures(true);
            // Item i of the combo shows the display name of culture i.
            foreach (CultureInfo culture in cultures)
            {
                // Adds the culture's display name as the visible item text.
                this.comboBoxLanguage.Items.Add(culture.DisplayName);
            }

            // The parallel array lets the handlers and SaveSettings map the selected index back to
            // a culture name.
            this.comboBoxLanguage.Tag = cultures.ToArray();
            // With a single entry there is nothing to choose, so the combo is disabled.
            this.comboBoxLanguage.Enabled = (this.comboBoxLanguage.Items.Count > 1);
            // An unknown stored culture name is tolerated here.
            try
            {
                // The CultureInfo constructor throws for a name it does not know. The empty catch
                // below swallows that and leaves nothing selected.
                CultureInfo culture = new CultureInfo(ss.Culture);
                // Matches by display name. If no item matches, SelectedIndex stays -1, and
                // SaveSettings then throws NotSelectLanguage while the language tab is present.
                this.comboBoxLanguage.SelectedItem = culture.DisplayName;
            }
            catch
            {
                // 特に何もしない
            }


            // 言語選択にしか制限がかかってない場合
            if (this.mIsRestriction && this.mRestrictionType == RestrictionTypes.Language)
            {
                // Language-restricted start: only the language page is kept.
                this.tabControlToolSettings.TabPages.Clear();
                // The language page is the only page left.
                this.tabControlToolSettings.TabPages.Add(this.tabPageLanguage);
                // Removes the title-bar buttons, including close.
                this.ControlBox = false;
                // With Cancel disabled as well, OK is the only way out.
                this.buttonCancel.Enabled = false;
                // Returns before the other controls are set up and before the transfer profiles
                // are loaded, which leaves mTransferProFile null.
                return;
            }

            // 消費税率にしか制限がかかっていない場合
            if (this.mIsRestriction && this.mRestrictionType == RestrictionTypes.TaxRate)
            {
                // Tax-rate-restricted start: only the rate page is kept.
                this.tabControlToolSettings.TabPages.Clear();
                // The rate page is the only page left.
                this.tabControlToolSettings.TabPages.Add(this.tabPageRate);
                // Loads the stored rate. A stored value outside the control's range would throw
                // out of the Load handler.
                this.numericUpDownTaxRate.Value = ss.TaxRate;
                // Loads the second stored rate the same way.
                this.numericUpDownTaxRate2.Value = ss.TaxRate2;
                // This description label is shown only in this restricted mode.
                this.labelUpgradeTaxRateDescription.Visible = true;
                // Removes the title-bar buttons so the dialog can only be closed with OK.
                this.ControlBox = false;
                // Cancel is disabled as well.
                this.buttonCancel.Enabled = false;
                // Returns early, as in the language case.
                return;
            }

            //有効プリンタで設定されているフォーマット情報を取得する
            List<DeviceInfo> enabledDevice = new List<DeviceInfo>();
            // Collects the enabled devices. The preset-table flags and the printer-number label
            // below depend only on these devices.
            foreach (DeviceInfo info in DeviceInfo.DeviceInfos)
            {
                // Disabled devices are left out.
                if (info.Enabled)
                {
                    // Adds the enabled device to the working list.
                    enabledDevice.Add(info);
                }
            }

            // True when every enabled device offers a preset table.
            bool availablePresetTableOfAllEnabledDevices;
            // True when at least one enabled device offers a preset table.
            bool availablePresetTableOfSomeEnabledDevices;
            // With no enabled devices, both flags are false, so the "all" flag does not become
            // true by default.
            if (0 >= enabledDevice.Count)
            {
                // No devices, so not all of them have a preset table.
                availablePresetTableOfAllEnabledDevices = false;
                // No devices, so none of them has one either.
                availablePresetTableOfSomeEnabledDevices = false;
            }
            else
            {
                // Starts true and is cleared by the first device without a preset table.
                availablePresetTableOfAllEnabledDevices = true;
                // Starts false and is set by the first device with a preset table.
                availablePresetTableOfSomeEnabledDevices = false;

                // For example, three devices with availability true, false, true give all = false
                // and some = true.
                foreach (DeviceInfo device in enabledDevice)
                {
                    // The device's preset-table info decides which flag changes.
                    if (device.InputDeviceInfo.PresetTableInfo.IsAvailablePresetTable)
                    {
                        // One such device is enough for the "some" flag.
                        availablePresetTableOfSomeEnabledDevices = true;
                    }
                    else
                    {
                        // One device without a preset table clears the "all" flag.
                        availablePresetTableOfAllEnabledDevices = false;
                    }
                }
            }

            // テンプレートが有効なプリンタは存在するか
            bool isAvailableTemplateOfEnabledDevices = DeviceInfo.IsAvailableTemplateOfEnabledDevices;


            // 金額計算が有効なプリンタが存在する場合に消費税率タブを表示
            if (DeviceInfo.IsAvailablePriceCalculationOfEnabledDevices)
            {
                // Loads the stored rates only when price calculation is available. Otherwise the
                // page is removed and SaveSettings skips the rates.
                this.numericUpDownTaxRate.Value = ss.TaxRate;
                // Loads the second rate together with the first.
                this.numericUpDownTaxRate2.Value = ss.TaxRate2;

            }
            else
            {
                // Removing the page means SaveSettings leaves both stored rates unchanged.
                this.tabControlToolSettings.TabPages.Remove(this.tabPageRate);
            }

            // 言語リストに言語が1つしかない場合は、言語を選択するタブを非表示する
            List<CultureInfo> allCultures = Program.GetAvailableCultures(false);
            // The page is dropped only if at most one culture exists and the stored culture was
            // matched. An unmatched culture keeps the page, so the user must pick one before OK
            // succeeds.
            if (allCultures.Count <= 1 && null != this.comboBoxLanguage.SelectedItem)
            {
                // Removing the page also skips writing Culture in SaveSettings.
                this.tabControlToolSettings.TabPages.Remove(this.tabPageLanguage);
            }

            // プリンタタブの設定
            if (DeviceInfo.IsExistJapanesePrinter
                && DeviceInfo.IsExistInternationalPrinter
                || DeviceInfo.IsExistAllPrinter
                || DeviceInfo.IsExistLorveVelCompatiblePrinter)
            {
                // The enclosing test is read as (Japanese and International) or AllPrinter or
                // compatible printer. Here the country boxes are used only when both kinds of
                // printer exist.
                if (DeviceInfo.IsExistJapanesePrinter && DeviceInfo.IsExistInternationalPrinter)
                {
                    // Loads the stored Japan choice.
                    this.checkBoxJapan.Checked = ss.JapanesePrinter;
                    // Loads the stored International choice.
                    this.checkBoxInternational.Checked = ss.InternationalPrinter;
                }
                else
                {
                    // Hidden boxes are skipped by SaveSettings, which writes them only while
                    // Visible is true.
                    this.checkBoxJapan.Visible = false;
                    // The International box is hidden along with the Japan box.
                    this.checkBoxInternational.Visible = false;
                }

                // The all-printer box is loaded only when that kind of printer exists.
                if (DeviceInfo.IsExistAllPrinter)
                {
                    // Loads the stored all-printer choice.
                    this.checkBoxAllPrinter.Checked = ss.AllPrinter;
                }
                else
                {
                    // Disabled but still visible. SaveSettings tests Visible for this box, not
                    // Enabled.
                    this.checkBoxAllPrinter.Enabled = false;
                }
            }
            else
            {
                // 有効・無効を設定できるプリンタが存在しない
                this.tabControlToolSettings.TabPages.Remove(this.tabPagePrinter);
            }

            //レイアウトデザイン画面起動時に、レイアウトデザイン画面表示するチェックボックスの設定
            if (isAvailableTemplateOfEnabledDevices && !availablePresetTableOfAllEnabledDevices)
            {
                //テンプレートが有効で、すべてのプリセット不可の場合は常に使える
                this.checkBoxSelectLayout.Checked = ss.VisibleSelectDefaultLayout;
                // Enabled because templates are usable and not every enabled device offers a
                // preset table.
                this.checkBoxSelectLayout.Enabled = true;
            }
            else
            {
                // For the Professional edition of the ELabeDesigner tool type, the layout box
                // follows the preset-table option, just as
                // checkBoxSelectPresetLayout_CheckedChanged does on toggle.
                if (ss.ToolType == Properties.ToolTypes.ELabeDesigner &&
                    ss.Edition == Properties.Editions.Professional)
                {
                    //プロフェッショナル版・CALVELIXを使用→レイアウトデザイン画面表示するチェックボックスは非表示
                    //プロフェッショナル版・CALVELIXを使用しない→レイアウトデザイン画面表示するチェックボックスを表示

                    this.checkBoxSelectLayout.Enabled = !ss.IsShowPresetTableWhenCreateProjectByELabeDesignner;

                    // The stored value is loaded whether or not the box ends up enabled.
                    this.checkBoxSelectLayout.Checked = ss.VisibleSelectDefaultLayout;
                }
                else
                {
                    // Cleared and disabled. SaveSettings writes VisibleSelectDefaultLayout only
                    // while the box is enabled, so the stored value survives.
                    this.checkBoxSelectLayout.Checked = false;
                    // Disabling the box keeps SaveSettings from overwriting the stored value.
                    this.checkBoxSelectLayout.Enabled = false;
                }
            }

            // Windowsフォントを使用するチェックボックスの設定
            this.checkBoxUseWindowsFont.Checked = ss.UseWindowsFont;

            // プリンタNoを受信先に参照を含むチェックボックスの設定
            if (DeviceInfo.IsAvailablePrinterNoOfEnabledDevices)
            {
                // Loads the stored printer-number option.
                this.checkBoxAllowToReferPrinterNo.Checked = ss.AllowToReferPrinterNo;
                // The option can be changed.
                this.checkBoxAllowToReferPrinterNo.Enabled = true;
            }
            else
            {
                // プリンタNoを受信先に参照を含む機能を使用できるプリンタが存在しない
                this.checkBoxAllowToReferPrinterNo.Checked = false;
                // Disabled, so SaveSettings keeps the stored AllowToReferPrinterNo.
                this.checkBoxAllowToReferPrinterNo.Enabled = false;
            }
            // Picks the word for the printer-number checkbox text from the enabled devices.
            string suffix = null;
            // Walks the enabled devices in order.
            foreach (DeviceInfo info in enabledDevice)
            {
                // The device type decides which label applies.
                switch (info.InputDeviceInfo.DeviceType)
                {
                    // SmaPri devices prefer the terminal-number label.
                    case InputDeviceInfo.InputDeviceTypes.SmaPri:
                    // FX3 devices share that preference.
                    case InputDeviceInfo.InputDeviceTypes.FX3:
                        // Terminal wording is taken only if nothing was chosen yet, so it never
                        // replaces the printer wording.
                        if (suffix == null)
                        {
                            // Terminal-number label for these device types.
                            suffix = Strings.TerminalNo;
                        }
                        // Ends the terminal-number case.
                        break;
                    // Any other device type.
                    default:
                        // Any other device forces the printer wording. For example, [FX3, other]
                        // and [other, FX3] both end with PrinterNo.
                        suffix = Strings.PrinterNo;
                        // Ends the default case.
                        break;
                }
            }
            // No enabled devices leaves the suffix null.
            if (suffix == null)
            {
                // Falls back to the printer wording when there were no enabled devices.
                suffix = Strings.PrinterNo;
            }
            // The checkbox text from resources is used as a format string whose placeholder takes
            // the suffix.
            this.checkBoxAllowToReferPrinterNo.Text = string.Format(
                CultureInfo.InvariantCulture, this.checkBoxAllowToReferPrinterNo.Text, suffix);

            // 起動時にプロパティウィンドウを表示するチェックボックス
            this.checkBoxShowPropertyWindow.Checked = this.mPropertyWindowVisible;

            // プロフェッショナル版の既定の設定
            this.checkBoxAllowToSaveNonArchiveProject.Enabled = !(ss.ToolType == Properties.ToolTypes.SmaPriDesigner);
            // Loaded for every tool type. SaveSettings writes this value back without checking
            // Enabled.
            this.checkBoxAllowToSaveNonArchiveProject.Checked = ss.AllowToSaveNonArchiveProject;
            // True when an enabled device supports SD card output.
            bool isExistSDCardPrinter = DeviceInfo.IsAvailableSDCardOutputOfEnabledDevices;
            // True when an enabled device supports archive output.
            bool isExistArchivePrinter = DeviceInfo.IsAvailableArchiveOutputOfEnabledDevices;
            // The resource text holds '|'-separated variants, used by the branches below as 0 = SD
            // card, 1 = archive, 2 = both.
            string[] texts = this.checkBoxSaveBackup.Text.Split('|');
            // Stays null until a variant is chosen.
            string message = null;
            // Both outputs available: the third variant is used.
            if (isExistSDCardPrinter && isExistArchivePrinter)
            {
                // Only if the text has a third part.
                if (texts.Length > 2)
                {
                    // For "A|B|C", this picks "C".
                    message = texts[2];
                }
            }
            else if (isExistArchivePrinter)
            {
                // Archive output only: the second variant is used.
                if (texts.Length > 1)
                {
                    // For "A|B|C", this picks "B".
                    message = texts[1];
                }
            }
            else if (isExistSDCardPrinter)
            {
                // SD card output only: the first variant is used.
                if (texts.Length > 0)
                {
                    // For "A|B|C", this picks "A".
                    message = texts[0];
                }
            }
            // Neither output, or a missing variant, falls back to the first part. Text without '|'
            // yields itself as that part.
            if (message == null && texts.Length > 0)
            {
                // The first part is the fallback text.
                message = texts[0];
            }
            // Split always yields at least one element, so a message has been chosen at this
            // point.
            if (message != null)
            {
                // Replaces the composite text with the single chosen variant.
                this.checkBoxSaveBackup.Text = message;
            }
            // Backup on build needs at least one of the two output kinds.
            if (isExistSDCardPrinter || isExistArchivePrinter)
            {
                // Loads the stored backup option.
                this.checkBoxSaveBackup.Checked = ss.SaveBackupWhenBuild;
                // The option can be changed.
                this.checkBoxSaveBackup.Enabled = true;
            }
            else
            {
                // Unchecked and disabled. SaveSettings then leaves SaveBackupWhenBuild unchanged.
                this.checkBoxSaveBackup.Checked = false;
                // Disabling the box keeps the stored value.
                this.checkBoxSaveBackup.Enabled = false;
            }

            // 外部データの取り込み設定可能チェックボックス
            if (isAvailableTemplateOfEnabledDevices)
            {
                // External data import needs templates.
                this.checkBoxAvailableExternalDataImport.Enabled = true;
                // Loads the stored import option.
                this.checkBoxAvailableExternalDataImport.Checked = ss.AvailableExternalDataImport;
            }
            else
            {
                //テンプレートが使用できない場合は使用できない
                this.checkBoxAvailableExternalDataImport.Enabled = false;
                // Shows the option as off.
                this.checkBoxAvailableExternalDataImport.Checked = false;
            }

            // 起動時にプリセットテーブル情報選択チェックボックス
            if (Properties.ToolTypes.ELabeDesigner == ss.ToolType)
            {
                //プロフェッショナル版・CALVELIXを使用→テーブルから表示するチェックボックスは表示
                //プロフェッショナル版・CALVELIXを使用しない→テーブルから表示するチェックボックスを表示
                this.checkBoxSelectPresetLayout.Enabled = true;
                // Setting Checked raises checkBoxSelectPresetLayout_CheckedChanged when the value
                // changes, which recomputes checkBoxSelectLayout.Enabled for the Professional
                // edition.
                if (ss.IsShowPresetTableWhenCreateProjectByELabeDesignner)
                {
                    // Preset table shown at project creation.
                    this.checkBoxSelectPresetLayout.Checked = true;
                }
                else
                {
                    // Preset table not shown at project creation.
                    this.checkBoxSelectPresetLayout.Checked = false;
                }
            }
            else
            {
                // Disabled, so SaveSettings keeps the stored preset-table option.
                this.checkBoxSelectPresetLayout.Enabled = false;
            }

            //保存時にプリセットプロジェクトファイルは相対パス
            if (Properties.ToolTypes.ELabeDesigner == ss.ToolType)
            {
                // Usable only when a project is open and it is a preset-table project.
                this.checkBoxOutPutReletiveProjectFiles.Enabled =
                    this.mProject != null && this.mProject.IsPresetTableProject;

                // The stored value is loaded even when the box is disabled, and SaveSettings
                // writes it back unconditionally.
                if (ss.IsOutPutRelativeFilesToCALVELIXWhenSaveProjectFile)
                {
                    // Relative-path output stored as on.
                    this.checkBoxOutPutReletiveProjectFiles.Checked = true;
                }
                else
                {
                    // Relative-path output stored as off.
                    this.checkBoxOutPutReletiveProjectFiles.Checked = false;
                }
            }
            else
            {
                // For other tool types the box is disabled and keeps its designer state, which
                // SaveSettings still writes.
                this.checkBoxOutPutReletiveProjectFiles.Enabled = false;
            }

            // 外部機器連携メニューの表示
            if (ss.ToolType == Properties.ToolTypes.ELabeDesigner
                && this.mProject != null
                && (this.mProject.InputDeviceInfo.FormatInfo.ConnectionToPeripheralUse
                || this.mProject.InputDeviceInfo.FormatInfo.ExpandedParameterUse))
            {
                // Enabled when the project's format uses peripheral connection or expanded
                // parameters.
                this.checkBoxUseExpandedFunctionMenu.Enabled = true;
            }
            else
            {
                // Otherwise disabled. The loaded value is still saved back on OK.
                this.checkBoxUseExpandedFunctionMenu.Enabled = false;
            }
            // Loaded for every case. SaveSettings writes UsePeripheralDeviceMenu without checking
            // Enabled.
            this.checkBoxUseExpandedFunctionMenu.Checked = ss.UsePeripheralDeviceMenu;


            // メディアディスプレイを使う

            if (ss.ToolType == Properties.ToolTypes.ELabeDesigner
                && this.mProject != null
                && this.mProject.InputDeviceInfo.FormatInfo.MediaDisplaySupport)
            {
                // Only formats that support media display can change this option.
                this.checkBoxUseMediaDisplay.Enabled = true;
            }
            else
            {
                // Disabled, but the value loaded next is still saved on OK.
                this.checkBoxUseMediaDisplay.Enabled = false;
            }

            // A change here is detected in SaveSettings and reported through
            // IsUpdateProjectWindow.
            this.checkBoxUseMediaDisplay.Checked = ss.UseMediaDisplay;

            //通貨記号タブは表示しない
            this.tabControlToolSettings.TabPages.Remove(this.tabPageCurrencySymbol);

            // 「元号」設定を有効にする
            this.buttonEra.Visible = DeviceInfo.IsAvailableDateTimeOfEnabledDevices;

            // Staged copies of the era values. buttonEra_Click edits them and SaveSettings
            // compares them with the settings.
            this.mEraName = ss.EraName;
            // Staged copy of the era additional value.
            this.mEraAdditionalValue = ss.EraAdditionalValue;

            // 起動時のパスワード
            this.mIsUseStartUpPassword = StartUpPassword.IsUseStartUpPassword;

            // FtpServer設定
            bool isPresetTableProject = (this.mProject != null)
                ? this.mProject.IsPresetTableProject
                : availablePresetTableOfSomeEnabledDevices;
            // The FTP page is kept for preset-table projects (or, without a project, when any
            // enabled device has a preset table) and always for the ELabeDesigner tool type.
            if (isPresetTableProject || ss.ToolType == Properties.ToolTypes.ELabeDesigner)
            {
                // The address box is read-only. Only the Edit button's dialog changes these
                // values.
                this.textBoxFtpServerAddress.Text = ss.CommandOutputFtpServerAddress;
                // Shows the stored user name.
                this.textBoxFtpServerUserName.Text = ss.CommandOutputFtpServerUserName;
                // Shows the stored SSL choice.
                this.checkBoxFtpServerEnableSsl.Checked = ss.CommandOutputFtpServerEnableSsl;
                // Fills the transfer-mode combo and selects the stored mode.
                this.InitilizeSetComboBoxFtpTransferMode(ss.FtpTransferMode);
            }
            else
            {
                // Without the page, SaveSettings skips the FTP values.
                this.tabControlToolSettings.TabPages.Remove(this.tabPageFtpServer);
            }

            //SAS設定画面初期化
            this.InitilizeSasTabPage();

            //転送プロファイル設定画面初期化
            this.InitilizeTransferProFileTabPage(true);
        }

        /// <summary>
        /// 設定を保存します。
        /// </summary>
        private void SaveSettings()
        {
            // Writes back only what the surviving tabs show, so values for removed tabs stay as
            // stored.
            Properties.Settings ss = Properties.Settings.Default;
            // Set when the era or currency symbol changes. Triggers a redraw of every open layout
            // at the end.
            bool isRefreshLayout = false;

            // The language page exists in language-restricted mode or when more than one culture
            // is offered.
            if (this.tabControlToolSettings.TabPages.Contains(this.tabPageLanguage))
            {
                // The culture array stored in Tag by InitializeForm.
                CultureInfo[] cultures = this.comboBoxLanguage.Tag as CultureInfo[];
                // No selection, or a missing array, stops the save. The exception reaches the OK
                // handler, which keeps the dialog open.
                if (this.comboBoxLanguage.SelectedIndex < 0 || cultures == null)
                {
                    // Reports that no language is selected.
                    throw new InvalidOperationException(ErrorMessage.NotSelectLanguage);
                }

                // Stores the culture name, not the display name.
                ss.Culture = cultures[this.comboBoxLanguage.SelectedIndex].Name;
            }

            // Rates are saved only when the rate page is present.
            if (this.tabControlToolSettings.TabPages.Contains(this.tabPageRate))
            {
                // Rounds to the control's DecimalPlaces with midpoints away from zero. For
                // example, with one decimal place 8.25 becomes 8.3, and with zero places 8 stays
                // 8.
                ss.TaxRate = Math.Round(this.numericUpDownTaxRate.Value, this.numericUpDownTaxRate.DecimalPlaces, MidpointRounding.AwayFromZero);
                // The second rate is rounded the same way.
                ss.TaxRate2 = Math.Round(this.numericUpDownTaxRate2.Value, this.numericUpDownTaxRate2.DecimalPlaces, MidpointRounding.AwayFromZero);
            }

            // Printer choices are written only when the printer page survived.
            if (this.tabControlToolSettings.TabPages.Contains(this.tabPagePrinter))
            {
                // Visible is false when InitializeForm hid the box.
                if (this.checkBoxJapan.Visible)
                {
                    // Writes the Japan choice.
                    ss.JapanesePrinter = this.checkBoxJapan.Checked;
                }

                // The same Visible test applies to the International box.
                if (this.checkBoxInternational.Visible)
                {
                    // Writes the International choice.
                    ss.InternationalPrinter = this.checkBoxInternational.Checked;
                }

                // Becomes true only on an actual change, so the printer list is not reloaded
                // needlessly.
                bool isAllPrinter = false;
                // Tests Visible. InitializeForm only disables this box, it never hides it.
                if (this.checkBoxAllPrinter.Visible)
                {
                    // Compares the stored flag with the checkbox.
                    if (!ss.AllPrinter.Equals(this.checkBoxAllPrinter.Checked))
                    {
                        // Stores the new all-printer flag.
                        ss.AllPrinter = this.checkBoxAllPrinter.Checked;
                        // Marks that the printer list must be reloaded.
                        isAllPrinter = true;
                    }
                }
                // The device list is rebuilt right away with the new all-printer flag.
                if (isAllPrinter)
                {
                    // プリンタ情報読み込み
                    string installFolderPath = Path.Combine(Application.StartupPath, "PrinterFiles");
                    // The printer list file is read from the PrinterFiles folder under the
                    // application's startup folder.
                    string printerListFilePath = Path.Combine(installFolderPath, "PrinterList.xml");
                    // Reloads the device info with the library edition and the new flag.
                    DeviceInfo.Load(printerListFilePath, LibraryConfiguration.Default.Edition, ss.AllPrinter);
                }
            }

            // Option values are saved only in full mode, where this page is always kept.
            if (this.tabControlToolSettings.TabPages.Contains(this.tabPageOption))
            {
                // Disabled boxes keep the stored value, because InitializeForm disabled them to
                // show a forced state.
                if (this.checkBoxSelectLayout.Enabled)
                {
                    // Saves the layout-selection option.
                    ss.VisibleSelectDefaultLayout = this.checkBoxSelectLayout.Checked;
                }
                // Written unconditionally.
                ss.UseWindowsFont = this.checkBoxUseWindowsFont.Checked;
                // Written only while the option is enabled.
                if (this.checkBoxAllowToReferPrinterNo.Enabled)
                {
                    // Saves the printer-number reference option.
                    ss.AllowToReferPrinterNo = this.checkBoxAllowToReferPrinterNo.Checked;
                }
                // Written unconditionally, even for the tool type where InitializeForm disabled
                // the box.
                ss.AllowToSaveNonArchiveProject = this.checkBoxAllowToSaveNonArchiveProject.Checked;
                // Written only when backup on build was available.
                if (this.checkBoxSaveBackup.Enabled)
                {
                    // Saves the backup option.
                    ss.SaveBackupWhenBuild = this.checkBoxSaveBackup.Checked;
                }
                // Written only when templates were available.
                if (this.checkBoxAvailableExternalDataImport.Enabled)
                {
                    // Saves the external-import option.
                    ss.AvailableExternalDataImport = this.checkBoxAvailableExternalDataImport.Checked;
                }
                // Written only for the ELabeDesigner tool type, where the box is enabled.
                if (this.checkBoxSelectPresetLayout.Enabled)
                {
                    // Saves the preset-table option.
                    ss.IsShowPresetTableWhenCreateProjectByELabeDesignner = this.checkBoxSelectPresetLayout.Checked;
                }
                // These two are written whether or not their boxes were enabled.
                ss.IsOutPutRelativeFilesToCALVELIXWhenSaveProjectFile = this.checkBoxOutPutReletiveProjectFiles.Checked;
                // Saves the peripheral-device menu option.
                ss.UsePeripheralDeviceMenu = this.checkBoxUseExpandedFunctionMenu.Checked;

                // メディアディスプレイ
                bool oldUseMediaDisplay = ss.UseMediaDisplay;
                // Compared with the old value so the caller learns when the project view needs
                // rebuilding.
                ss.UseMediaDisplay = this.checkBoxUseMediaDisplay.Checked;
                // Only an actual change sets the flag.
                if (oldUseMediaDisplay != ss.UseMediaDisplay)
                {
                    // Reported to the caller through IsUpdateProjectWindow.
                    this.mIsUpdateProjectWindow = true;
                }

                // Not stored in the settings. The caller reads it through PropertyWindowVisible.
                this.mPropertyWindowVisible = this.checkBoxShowPropertyWindow.Checked;

                // A changed era name means dates drawn on the layouts are out of date.
                if (ss.EraName != this.mEraName)
                {
                    // Marks that the layouts need redrawing.
                    isRefreshLayout = true;
                }

                // A changed additional value has the same effect.
                if (ss.EraAdditionalValue != this.mEraAdditionalValue)
                {
                    // Marks that the layouts need redrawing.
                    isRefreshLayout = true;
                }

                // Stores the staged era name.
                ss.EraName = this.mEraName;
                // Stores the staged additional value.
                ss.EraAdditionalValue = this.mEraAdditionalValue;

                // System fonts are prepared only when an enabled device supports font embedding
                // and Windows fonts are now in use.
                if (DeviceInfo.IsAvailableFontEmbeddingOfEnabledDevices)
                {
                    // Only when Windows fonts are in use after this save.
                    if (ss.UseWindowsFont)
                    {
                        // Prepares the system font information.
                        SystemFontInfo.Prepare();
                    }
                }
            }

            // 通貨記号
            if (this.tabControlToolSettings.TabPages.Contains(this.tabPageCurrencySymbol))
            {
                // The first checked row wins. The loop stops there.
                foreach (DataGridViewRow row in this.dataGridViewCurrencySymbol.Rows)
                {
                    // Reads the checkbox value of each row in turn.
                    if (((bool)row.Cells[this.dataGridViewCheckBoxColumnSelection.Name].Value))
                    {
                        // Symbol numbers are 1-based. For example, row index 2 gives 3.
                        int no = row.Index + 1;

                        // Redraws only when the chosen symbol differs from the current one.
                        if (no != CurrencySymbol.CurrencySymbolNo)
                        {
                            // Marks that the layouts need redrawing.
                            isRefreshLayout = true;
                        }

                        // Updates both the stored setting and the live value that drawing uses.
                        ss.CurrencySymbol = no;
                        // The live value drawing reads.
                        CurrencySymbol.CurrencySymbolNo = no;
                        // Only one symbol can be chosen.
                        break;
                    }
                }
            }

            if (this.tabControlToolSettings.TabPages.Contains(this.tabPageFtpServer))
            {
                // FTPサーバーの設定
                string url = this.textBoxFtpServerAddress.Text;
                if (!string.IsNullOrEmpty(url) && !url.EndsWith("/", StringComparison.Ordinal))
                {
                    // Appends the trailing slash.
                    url = url + "/";
                }

                // Stores the normalised address.
                ss.CommandOutputFtpServerAddress = url;
                // Stores the user name as shown.
                ss.CommandOutputFtpServerUserName = this.textBoxFtpServerUserName.Text;
                // Stores the SSL choice.
                ss.CommandOutputFtpServerEnableSsl = this.checkBoxFtpServerEnableSsl.Checked;
                // Converts the selected combo text back to a transfer mode.
                ss.FtpTransferMode = getComboBoxFtpTransferMode();
            }
            // Refreshes the open project's copy of the user configuration from the settings just
            // written.
            if (null != this.mProject)
            {
                // The project's user configuration now matches the saved settings.
                this.mProject.UserConfiguration = ss.GetProjectUserConfiguration();
            }

            // レイアウト画面描画リフレッシュ
            if (isRefreshLayout)
            {
                // Runs only after the era or currency symbol changed.
                foreach (LayoutDesignWindow form in this.mLayoutDesigns)
                {
                    // Asks each open layout window to redraw.
                    form.PBXRefresh(this, new RefreshEventArgs());
                }
            }
        }

        /// <summary>
        /// Throws InvalidValueException for a bad address after focusing and highlighting the box.
        /// Every call in this class passes false, so an empty address is accepted there.
        /// </summary>
        private void CheckFtpServerSettings(bool connectionTest)
        {
            // 各入力値の設定
            string url = this.textBoxFtpServerAddress.Text;

            // ftpサーバーのURLが未入力の場合は警告を表示して終了する。
            if (string.IsNullOrEmpty(url))
            {
                // With connectionTest true, an empty address is an error instead.
                if (connectionTest)
                {
                    // Highlights the empty box before reporting.
                    this.textBoxFtpServerAddress.SelectAll();
                    // Focuses the address box.
                    this.textBoxFtpServerAddress.Select();
                    // Reports that no server address was given.
                    throw new InvalidValueException(ErrorMessage.ServerAddressNotSpecified);
                }
                // Nothing to validate when the address is empty and no connection test is
                // requested.
                return;
            }

            // URI指定形式チェック
            try
            {
                // The address must be absolute. A relative form such as "host/dir" throws
                // UriFormatException, which is caught below.
                Uri uri = new Uri(url, UriKind.Absolute);
                if (uri.Scheme != "ftp")
                {
                    // The box is highlighted and focused before throwing, so the user lands on the
                    // bad value.
                    this.textBoxFtpServerAddress.SelectAll();
                    // Focuses the address box.
                    this.textBoxFtpServerAddress.Select();
                    // Reports a wrong scheme.
                    throw new InvalidValueException(ErrorMessage.ServerAddressSchemaIsInvalid);
                }

                if (!string.IsNullOrEmpty(uri.UserInfo))
                {
                    // Highlights the address before reporting.
                    this.textBoxFtpServerAddress.SelectAll();
                    // Focuses the address box.
                    this.textBoxFtpServerAddress.Select();
                    // Reports user information in the address.
                    throw new InvalidValueException(ErrorMessage.UserInfoIsSpecifiedInServerAddress);
                }
            }
            catch (UriFormatException ex)
            {
                // Only UriFormatException is caught here. The InvalidValueExceptions thrown above
                // pass straight out.
                this.textBoxFtpServerAddress.SelectAll();
                // Focuses the address box.
                this.textBoxFtpServerAddress.Select();
                // Wraps the parse failure, keeping it as the inner exception.
                throw new InvalidValueException(
                    ErrorMessage.ServerAddressFormatIsInvalid, ex);
            }
        }

        /// <summary>
        /// comoboBoxFtpTransferModeを初期化する
        /// </summary>
        private void InitilizeSetComboBoxFtpTransferMode(FtpTransferModes ftpTransferMode)
        {
            // Clearing first lets RefrectScreen call this again without duplicating the items.
            this.comboBoxToolFtpTransferMode.Items.Clear();

            // One item per supported mode, in enum order.
            foreach (FtpTransferModes mode in Enum.GetValues(typeof(FtpTransferModes)))
            {
                // Each known mode adds its localized text.
                switch (mode)
                {
                    // Passive mode.
                    case FtpTransferModes.PassiveMode:
                        // Adds the localized passive text.
                        this.comboBoxToolFtpTransferMode.Items.Add(SylaRio.Language.Strings.FtpTransferModePassive);
                        // Selects this item when it matches the requested mode.
                        if (mode.Equals(ftpTransferMode))
                        {
                            // Selection is by item text.
                            this.comboBoxToolFtpTransferMode.SelectedItem = SylaRio.Language.Strings.FtpTransferModePassive;
                        }
                        // Ends the passive case.
                        break;
                    // Active mode.
                    case FtpTransferModes.ActiveMode:
                        // Adds the localized active text.
                        this.comboBoxToolFtpTransferMode.Items.Add(SylaRio.Language.Strings.FtpTransferModeActive);
                        // Selects this item when it matches the requested mode.
                        if (mode.Equals(ftpTransferMode))
                        {
                            // Selection is by item text.
                            this.comboBoxToolFtpTransferMode.SelectedItem = SylaRio.Language.Strings.FtpTransferModeActive;
                        }
                        // Ends the active case.
                        break;
                    // Other enum values get no item. A requested mode without an item leaves the
                    // combo with no selection.
                    default:
                        // Ignores the value.
                        break;
                }
            }
        }

        /// <summary>
        /// 選択されているcomboBoxののFtpTransferModeを返す
        /// </summary>
        /// <returns>選択されている転送モード</returns>
        private FtpTransferModes getComboBoxFtpTransferMode()
        {
            // Reads the selected item's text. The mapping back relies on it matching one of the
            // localized strings.
            string strFtpTransferMode = this.comboBoxToolFtpTransferMode.SelectedItem.ToString();
            // Passive is the default result.
            FtpTransferModes ret = FtpTransferModes.PassiveMode;

            // Matches the localized passive text.
            if (SylaRio.Language.Strings.FtpTransferModePassive.Equals(strFtpTransferMode))
            {
                // Passive mode selected.
                ret = FtpTransferModes.PassiveMode;
            }
            else if (SylaRio.Language.Strings.FtpTransferModeActive.Equals(strFtpTransferMode))
            {
                // Matches the localized active text.
                ret = FtpTransferModes.ActiveMode;
            }
            else
            {
                // Any other text falls back to passive.
                ret = FtpTransferModes.PassiveMode;
            }

            // Returns the mode that SaveSettings stores.
            return ret;
        }

        /// <summary>
        /// Edits the FTP settings directly. A confirmed change is stored at once, even if this
        /// dialog is later cancelled.
        /// </summary>
        private void SetFtpSettings()
        {
            // 現在の設定を読み込む
            Properties.Settings ss = Properties.Settings.Default;
            // Starts from the currently stored FTP values.
            FtpTransferSettings ftpTransferSettings = ss.GetFtpTransferSettings();

            // 設定ダイアログを開く
            using (FtpTransferSettingDialog dialog = new FtpTransferSettingDialog())
            {
                // false puts the shared dialog into plain settings mode rather than
                // transfer-profile mode.
                dialog.IsProFile = false;
                // Sets the dialog title.
                dialog.Text = Strings.FtpSeverSetting;
                // Loads the stored values into the dialog.
                dialog.SetValues(ftpTransferSettings);
                // Shows the dialog modally.
                DialogResult result = dialog.ShowDialog();
                // Cancel keeps the settings and the page unchanged.
                if (result != DialogResult.OK)
                {
                    // Returns without changes.
                    return;
                }

                // 設定を保存する
                FtpTransferSettings newFtpTransferSettings = dialog.GetValues();
                // Stores the confirmed values in the settings right away.
                ss.SetFtpTransferSettings(newFtpTransferSettings);

                // 画面の表示を更新
                RefrectScreen(newFtpTransferSettings);
            }
        }

        /// <summary>
        /// Copies FTP values into the read-only controls, so SaveSettings later writes back the
        /// same values.
        /// </summary>
        private void RefrectScreen(FtpTransferSettings settings)
        {
            // Shows the address.
            this.textBoxFtpServerAddress.Text = settings.CommandOutputFtpServerAddress;
            // Shows the user name.
            this.textBoxFtpServerUserName.Text = settings.CommandOutputFtpServerUserName;
            // Shows the SSL choice.
            this.checkBoxFtpServerEnableSsl.Checked = settings.CommandOutputFtpServerEnableSsl;
            // Rebuilds the mode combo and selects the given mode.
            this.InitilizeSetComboBoxFtpTransferMode(settings.FtpTransferMode);
        }

        /// <summary>
        /// 転送プロファイルデータを一覧に反映する
        /// </summary>
        /// <param name="editType">編集種別</param>
        /// <param name="newProFileBaseDataFile">反映する転送プロファイルデータ</param>
        /// <param name="index">変更する一覧のインデックス</param>
        private void RefrectScreen(TransferProFileEditType editType, DalleTro.Transfer.ProFiles.BaseData.ProFileBaseDataFile newProFileBaseDataFile, int index)
        {
            // The device-and-drive label is the default. Entries of any other type than the three
            // tested would show it.
            string transferType = SylaRio.Language.Strings.TransferTypeDeviceAndDrive;
            // The entry's runtime type chooses the text in the transfer-type column.
            if (newProFileBaseDataFile is DalleTro.Transfer.ProFiles.SasData.SasDataFile)
            {
                // SAS type text.
                transferType = DalleTro.Transfer.ProFiles.SasData.SasDataFile.TransferTypeString();
            }
            else if (newProFileBaseDataFile is DalleTro.Transfer.ProFiles.FtpData.FtpDataFile)
            {
                // FTP type text.
                transferType = DalleTro.Transfer.ProFiles.FtpData.FtpDataFile.TransferTypeString();
            }
            else if (newProFileBaseDataFile is DalleTro.Transfer.ProFiles.DeviceAndDriveData.DeviceAndDriveDataFile)
            {
                // Device-and-drive type text.
                transferType = DalleTro.Transfer.ProFiles.DeviceAndDriveData.DeviceAndDriveDataFile.TransferTypeString();
            }

            // Only Add and Change are handled. Deletion is done by clearing the list and
            // rebuilding it from the store.
            switch (editType)
            {
                // Add appends a row.
                case TransferProFileEditType.Add:
                    // New row for the entry.
                    ListViewItem addListViewItem = new ListViewItem();
                    // The row number is the position plus one. For example, with three rows the
                    // new one is numbered "4".
                    addListViewItem.Text = (this.listViewProFile.Items.Count + 1).ToString();
                    // Second column: the profile name.
                    addListViewItem.SubItems.Add(newProFileBaseDataFile.ProFileName);
                    // Third column: the transfer type.
                    addListViewItem.SubItems.Add(transferType);
                    // Tag holds the entry itself. The open, copy, delete and move handlers read it
                    // back from here.
                    addListViewItem.Tag = newProFileBaseDataFile;
                    // Appends the row to the list.
                    this.listViewProFile.Items.Add(addListViewItem);
                    // Ends the Add case.
                    break;
                // Change rewrites an existing row.
                case TransferProFileEditType.Change:
                    // A negative index, meaning nothing was selected, leaves the list unchanged.
                    if (0 <= index)
                    {
                        // The row being updated.
                        ListViewItem updateListViewItem = this.listViewProFile.Items[index];
                        // The number is recomputed from the index.
                        updateListViewItem.Text = (index + 1).ToString();
                        // Shows the new profile name.
                        updateListViewItem.SubItems[1].Text = newProFileBaseDataFile.ProFileName;
                        // Shows the transfer type.
                        updateListViewItem.SubItems[2].Text = transferType;
                        // The Tag now points to the edited entry, not the one replaced.
                        updateListViewItem.Tag = newProFileBaseDataFile;
                        // Writes the row back.
                        this.listViewProFile.Items[index] = updateListViewItem;
                    }
                    // Ends the Change case.
                    break;
            }
        }

        /// <summary>
        /// SAS設定画面初期化
        /// </summary>
        private void InitilizeSasTabPage()
        {
            // Reads the tool type and the SAS settings from the shared instance.
            Properties.Settings ss = Properties.Settings.Default;

            // The SAS tab is kept for ELabeDesigner and removed for
            // every other tool type.
            bool showsSasTab = (ss.ToolType == Properties.ToolTypes.ELabeDesigner);

            // SAS案内データ転送設定を隠す
            if (!showsSasTab)
            {
                // Removing the page leaves the SAS boxes empty. No later code reads them.
                this.tabControlToolSettings.TabPages.Remove(this.tabPageSas);
            }
            else
            {
                // The SAS file name depends on the project, which may be null here.
                TransferSettings transferSettings = ss.GetSasTransferSettings();
                // Applies the project to the settings before they are shown.
                transferSettings.SetSasFileName(this.mProject);

                // Shows the stored SAS values in the read-only boxes.
                this.RefrectScreen(transferSettings);
            }
        }

        /// <summary>
        /// 転送プロファイル画面初期化
        /// </summary>
        private void InitilizeTransferProFileTabPage(bool isInitilize)
        {
            // Called with true once from InitializeForm to load the store. Calls with false only
            // re-add rows, so callers must clear the list first to avoid duplicates.
            if (isInitilize && this.mTransferProFile == null)
            {
                //転送プロファイルデータの読み込み
                this.mTransferProFile = new DalleTro.Transfer.ProFiles.TransferProFile();
                // Decrypts the stored passwords once after loading. They stay plaintext in memory
                // until OK or Export encrypts them.
                if (this.mTransferProFile != null)
                {
                    // SAS entries: login and proxy passwords.
                    if (this.mTransferProFile.SasDataFiles() != null)
                    {
                        // Walks every SAS entry.
                        foreach (SasDataFile sasDataFile in this.mTransferProFile.SasDataFiles())
                        {
                            // Decrypts the login password.
                            sasDataFile.Password = SylaRio.Properties.Settings.DecryptString(sasDataFile.Password);
                            // Decrypts the proxy password.
                            sasDataFile.ProxyPassword = SylaRio.Properties.Settings.DecryptString(sasDataFile.ProxyPassword);
                        }
                    }
                    // FTP entries: server password.
                    if (this.mTransferProFile.FtpDataFiles() != null)
                    {
                        // Walks every FTP entry.
                        foreach (FtpDataFile ftpDataFile in this.mTransferProFile.FtpDataFiles())
                        {
                            // Decrypts the server password.
                            ftpDataFile.FtpServerPassword = SylaRio.Properties.Settings.DecryptString(ftpDataFile.FtpServerPassword);
                        }
                    }
                }
            }

            // The store's order sets the row numbers. The move buttons work by changing this
            // order.
            ProFileBaseDataFile[] baseDataFiles = this.mTransferProFile.DataFiles();
            // A null array leaves the list empty.
            if (null != baseDataFiles)
            {
                // One row per entry.
                foreach (ProFileBaseDataFile baseDataFile in baseDataFiles)
                {
                    // Adds each entry as a new row, numbered in store order.
                    this.RefrectScreen(
                        TransferProFileEditType.Add,
                        baseDataFile,
                        -1);
                }
            }
        }

        /// <summary>
        /// Fills the read-only SAS boxes.
        /// </summary>
        private void RefrectScreen(TransferSettings transferSettings)
        {
            // Shows the server address.
            this.textBoxSasAddress.Text = transferSettings.Address;
            // Shows the company identifier.
            this.textBoxSasCompanyId.Text = transferSettings.CompanyId;
            // Shows the login identifier.
            this.textBoxSasLoginId.Text = transferSettings.LoginId;
            // Shows the group name.
            this.textBoxSasGroup.Text = transferSettings.SasGroupTreeName;
            // Shows the folder.
            this.textBoxSasFolder.Text = transferSettings.SasFolder;
        }

        /// <summary>
        /// SAS案内データ転送設定を取得します。
        /// </summary>
        private void SetSasSettings()
        {
            // Like SetFtpSettings, a confirmed edit is written to the settings at once.
            Properties.Settings ss = Properties.Settings.Default;
            // Starts from the stored SAS settings.
            TransferSettings transferSettings = ss.GetSasTransferSettings();
            // Applies the project to the settings before editing.
            transferSettings.SetSasFileName(this.mProject);
            // A fresh dialog each time. Disposal is guaranteed by the using block.
            using (SasDetailDialog dialog = new SasDetailDialog())
            {
                // Loads the values into the dialog.
                dialog.SetValues(transferSettings);
                // Shows the dialog modally.
                DialogResult result = dialog.ShowDialog();
                // Cancel keeps the stored values and the page unchanged.
                if (result != DialogResult.OK)
                {
                    // Returns without changes.
                    return;
                }
                // The confirmed values from the dialog.
                transferSettings = dialog.GetValues();
                // Stores them in the settings right away.
                ss.SetSasTransferSettings(transferSettings);

                // Shows the new values on the page.
                this.RefrectScreen(transferSettings);
            }
        }

        /// <summary>
        /// 消費税率の変更があった場合の処理を行います。
        /// </summary>
        /// <param name="oldTaxRate">古い消費税率</param>
        /// <param name="newTaxRate">新しい消費税率</param>
        public static void AfterCheck(decimal oldTaxRate, decimal newTaxRate)
        {
            // Equal rates produce no message.
            if (oldTaxRate != newTaxRate)
            {
                // Starts empty.
                string message = String.Empty;
                // Formats the old rate and then the new rate into the notice with the invariant
                // culture.
                message = string.Format(
                    CultureInfo.InvariantCulture, Strings.MessageInformationChangeDefaultTaxRate, oldTaxRate, newTaxRate);

                // Shows the notice only if formatting produced text.
                if (!string.IsNullOrEmpty(message))
                {
                    // The notice is informational only.
                    MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// ヘルプを表示します
        /// </summary>
        private static void ShowHelp()
        {
            // The dialog's name is the help topic key for both the help button and F1.
            HelpInfo.ShowHelp("ToolSettingsDialog");
        }

        /// <summary>
        /// パソコンのメディアディスプレイを使うチェックボックスチェック状態変更処理を行います。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void checkBoxUseMediaDisplay_CheckedChanged(object sender, EventArgs e)
        {
            // Blocks turning off media display while the project or an open layout uses it.
            try
            {
                // Only turning the option off is checked.
                if (!this.checkBoxUseMediaDisplay.Checked)
                {
                    // Set when the project has internals.
                    bool isUsedProjectUseMediaDisplay = false;
                    // Set when an open layout uses media display.
                    bool isUsedLayoutUseMediaDisplay = false;
                    // A project with internals counts as using media display. Its message takes
                    // priority over the layout check.
                    if (mProject.Internals != null) // プロジェクトファイル
                    {
                        // Marks the project as using media display.
                        isUsedProjectUseMediaDisplay = true;
                    }

                    // The layouts are scanned only when the project does not already decide the
                    // case.
                    if (!isUsedProjectUseMediaDisplay)
                    {
                        // Stops at the first layout that uses media display.
                        foreach (LayoutDesignWindow form in this.mLayoutDesigns)
                        {
                            // Each window's layout model is examined.
                            Layout layoutObject = form.LayoutObject;
                            // Tests the layout's media-display use.
                            if (layoutObject.IsUseMediaDisplay)
                            {
                                // Marks that a layout uses media display.
                                isUsedLayoutUseMediaDisplay = true;
                                // One layout is enough.
                                break;
                            }
                        }
                    }

                    // Project use takes priority over layout use.
                    if (isUsedProjectUseMediaDisplay)
                    {
                        // Project-use message.
                        string message = MessageString.ProjectUseMediaDisplay;
                        // Warns about the project dependency.
                        MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Re-checking raises this handler again and takes the checked path, which
                        // does nothing.
                        this.checkBoxUseMediaDisplay.Checked = true;
                    }
                    else if (isUsedLayoutUseMediaDisplay)
                    {
                        // Layout-use message.
                        string message = MessageString.EditingUseMediaDisplay;
                        // Warns about the layout dependency.
                        MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // The option is forced back on.
                        this.checkBoxUseMediaDisplay.Checked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Same error reporting as the other handlers.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 転送プロファイル設定 SATOアプリストレージを追加イベント
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">イベントデータ</param>
        private void toolStripMenuItemTELRIVIAAppStorage_Click(object sender, EventArgs e)
        {
            // Refuses to add once the row count reaches the maximum from the settings. For
            // example, with a maximum of 10, the eleventh entry is refused.
            if (this.listViewProFile.Items.Count >= this.TransferProFileCountMax())
            {
                // Reports that the maximum number of entries is reached.
                MessageBox.Show(ErrorMessage.MessageOverEntryMax,
                   Properties.Settings.Default.ApplicationTitle,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Nothing is added.
                return;
            }

            // A new SAS entry starts from the stored SAS transfer settings.
            Properties.Settings ss = Properties.Settings.Default;
            // Reads the stored SAS settings.
            TransferSettings transferSettings = ss.GetSasTransferSettings();
            // Applies the project to those settings.
            transferSettings.SetSasFileName(this.mProject);

            // Copies each SAS transfer field into the new entry, including the password. Passwords
            // in the store are plaintext until OK encrypts them.
            SasDataFile addData = new SasDataFile() { SasAddress = transferSettings.Address, SasCompanyId = transferSettings.CompanyId, SasLoginId = transferSettings.LoginId, Password = transferSettings.Password, SasGroupTreeName = transferSettings.SasGroupTreeName, SasGroupTreeValue = transferSettings.SasGroupTreeValue, SasFolder = transferSettings.SasFolder, IsUseReceiveFileNotifications = transferSettings.IsUseReceiveFileNotifications, FileNotificationType = transferSettings.FileNotificationType, IsUseReservation = transferSettings.IsUseReservation, ReservationTimeString = transferSettings.ReservationTimeString, IsUseBookingDateSunday = transferSettings.IsUseBookingDateSunday, IsUseBookingDateMonday = transferSettings.IsUseBookingDateMonday, IsUseBookingDateTuesday = transferSettings.IsUseBookingDateTuesday, IsUseBookingDateWednesday = transferSettings.IsUseBookingDateWednesday, IsUseBookingDateThursday = transferSettings.IsUseBookingDateThursday, IsUseBookingDateFriday = transferSettings.IsUseBookingDateFriday, IsUseBookingDateSaturday = transferSettings.IsUseBookingDateSaturday, ProxyType = transferSettings.ProxyType, ProxyAddress = transferSettings.ProxyAddress, ProxyPortNumber = transferSettings.ProxyPortNumber, IsEnabledProxyAuthentication = transferSettings.IsEnabledProxyAuthentication, ProxyUser = transferSettings.ProxyUser, ProxyPassword = transferSettings.ProxyPassword };

            // Other entries' names are passed so the dialog can reject a duplicate name.
            List<String> proFileNames = this.OtherProFileNames(addData.ProFileName);

            // The entry reaches the store and the list only after the dialog returns OK.
            using (SasDetailDialog dialog = new SasDetailDialog())
            {
                // Loads the entry and the taken names.
                dialog.SetValues(addData, proFileNames);
                // Shows the dialog modally.
                DialogResult result = dialog.ShowDialog();
                // Cancel leaves the store and the list unchanged.
                if (result != DialogResult.OK)
                {
                    // Returns without adding.
                    return;
                }
                // The confirmed entry from the dialog.
                addData = dialog.GetSasDataFileValues();
                // The store and the list are updated together, so row N corresponds to the store's
                // entry N.
                this.mTransferProFile.Add(addData);

                // Appends the row for the new entry.
                this.RefrectScreen(
                        TransferProFileEditType.Add,
                        addData,
                        -1);
            }
        }

        /// <summary>
        /// 転送プロファイル設定 FTPサーバーを追加イベント
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">イベントデータ</param>
        private void toolStripMenuItemFTPServer_Click(object sender, EventArgs e)
        {
            // Same maximum-count guard as the other add handlers.
            if (this.listViewProFile.Items.Count >= this.TransferProFileCountMax())
            {
                // Reports that the maximum is reached.
                MessageBox.Show(
                    ErrorMessage.MessageOverEntryMax,
                   Properties.Settings.Default.ApplicationTitle,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Nothing is added.
                return;
            }

            // A new FTP entry starts from the stored FTP settings.
            Properties.Settings ss = Properties.Settings.Default;
            // Reads the stored FTP settings.
            FtpTransferSettings ftpTransferSettings = ss.GetFtpTransferSettings();
            // Applies the project to those settings.
            ftpTransferSettings.SetSasFileName(this.mProject);

            // The password comes from the settings' crypto password property as it is.
            FtpDataFile addData = new FtpDataFile() { FtpServerAddress = ftpTransferSettings.CommandOutputFtpServerAddress, FtpServerUserName = ftpTransferSettings.CommandOutputFtpServerUserName, FtpServerPassword = ftpTransferSettings.CryptoCommandOutputFtpServerPassword, FtpServerEnableSsl = ftpTransferSettings.CommandOutputFtpServerEnableSsl, FtpTransferModes = ftpTransferSettings.FtpTransferMode };

            // Names for the duplicate check.
            List<String> proFileNames = this.OtherProFileNames(addData.ProFileName);

            // Uses the shared FTP dialog.
            using (FtpTransferSettingDialog dialog = new FtpTransferSettingDialog())
            {
                // true puts it into transfer-profile mode, the opposite of SetFtpSettings.
                dialog.IsProFile = true;
                // Loads the entry and the taken names.
                dialog.SetValues(addData, proFileNames);
                // Shows the dialog modally.
                DialogResult result = dialog.ShowDialog();

                // Cancel adds nothing.
                if (result != DialogResult.OK)
                {
                    // Returns without adding.
                    return;
                }
                // The confirmed entry from the dialog.
                addData = dialog.GetFtpDataFileValues();
                // Adds the entry to the store.
                this.mTransferProFile.Add(addData);

                // Appends the matching row.
                this.RefrectScreen(
                        TransferProFileEditType.Add,
                        addData,
                        -1);
            }
        }

        /// <summary>
        /// 転送プロファイル設定 機器・ドライブを追加イベント
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">イベントデータ</param>
        private void toolStripMenuItemDeviceAndDrive_Click(object sender, EventArgs e)
        {
            // Same maximum-count guard.
            if (this.listViewProFile.Items.Count >= this.TransferProFileCountMax())
            {
                // Reports that the maximum is reached.
                MessageBox.Show(
                    ErrorMessage.MessageOverEntryMax,
                   Properties.Settings.Default.ApplicationTitle,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Nothing is added.
                return;
            }


            // The default directory for the new entry comes from the settings.
            Properties.Settings ss = Properties.Settings.Default;
            // The stored archive output folder.
            string path = ss.CommandOutputArchiveDirectory;
            // If that folder is missing, a work folder under the user's documents folder is used
            // instead.
            if (!Directory.Exists(path))
            {
                // The user's documents folder.
                string myDocumentFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Joins the documents folder with the default document folder name from the
                // settings.
                string workFolderPath = Path.Combine(myDocumentFolderPath, ss.DefaultDocumentFolder);
                // Creates the work folder when it does not exist yet.
                if (!Directory.Exists(workFolderPath))
                {
                    // Creates the folder.
                    Directory.CreateDirectory(workFolderPath);
                }
                // The new entry uses the work folder.
                path = workFolderPath;
            }

            // Only the directory is preset. The dialog supplies the rest.
            DeviceAndDriveDataFile addData = new DeviceAndDriveDataFile() { DirectoryPath = path };

            // Names for the duplicate check.
            List<string> proFileNames = this.OtherProFileNames(addData.ProFileName);

            // Device-and-drive dialog.
            using (DeviceAndDriveDetailDialog dialog = new DeviceAndDriveDetailDialog())
            {
                // Loads the entry and the taken names.
                dialog.SetValues(addData, proFileNames);
                // Shows the dialog modally.
                DialogResult result = dialog.ShowDialog();

                // Cancel adds nothing.
                if (result != DialogResult.OK)
                {
                    // Returns without adding.
                    return;
                }
                // The confirmed entry from the dialog.
                addData = dialog.GetDeviceAndDriveDataFileValues();
                // Adds the entry to the store.
                this.mTransferProFile.Add(addData);

                // Appends the matching row.
                this.RefrectScreen(
                        TransferProFileEditType.Add,
                        addData,
                        -1);
            }
        }

        /// <summary>
        /// 転送プロファイル設定 新規プロファイルをコピーして新規作成イベント
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">イベントデータ</param>
        private void toolStripMenuItemCopyNew_Click(object sender, EventArgs e)
        {
            // Copying also adds an entry, so the same maximum-count guard applies.
            if (this.listViewProFile.Items.Count >= this.TransferProFileCountMax())
            {
                // Reports that the maximum is reached.
                MessageBox.Show(ErrorMessage.MessageOverEntryMax,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Nothing is copied.
                return;
            }

            // Stays null when no row is selected, in which case no branch below runs.
            object selectedTransferProFile = null;
            // Uses the first selected row.
            if (this.listViewProFile.SelectedItems != null && this.listViewProFile.SelectedItems.Count > 0)
            {
                // The entry stored in the row's Tag.
                selectedTransferProFile = this.listViewProFile.SelectedItems[0].Tag;
            }

            // Dispatches on the entry's type.
            if (selectedTransferProFile is SasDataFile)
            {
                // The selected SAS entry.
                SasDataFile selectedSasTransferProFile = selectedTransferProFile as SasDataFile;

                // Guards the cast.
                if (null != selectedSasTransferProFile)
                {
                    // Edits a clone, so the original entry stays unchanged if the dialog is
                    // cancelled.
                    SasDataFile addData = (SasDataFile)selectedSasTransferProFile.Clone();

                    // Guards the clone.
                    if (null != addData)
                    {
                        // Appends the copy suffix to the name.
                        addData.ProFileName += Strings.CopyTitle;

                        // An empty name excludes nothing, because empty names are never listed.
                        // The original's name therefore counts as taken.
                        List<String> proFileNames = this.OtherProFileNames(string.Empty);

                        // SAS dialog for the copy.
                        using (SasDetailDialog dialog = new SasDetailDialog())
                        {
                            // Loads the copy and the taken names.
                            dialog.SetValues(addData, proFileNames);
                            // Shows the dialog modally.
                            DialogResult result = dialog.ShowDialog();
                            // Cancel discards the clone.
                            if (result != DialogResult.OK)
                            {
                                // Returns without adding.
                                return;
                            }
                            // The confirmed copy from the dialog.
                            addData = dialog.GetSasDataFileValues();
                            // Adds the copy to the store.
                            this.mTransferProFile.Add(addData);

                            // Appends the matching row.
                            this.RefrectScreen(
                                    TransferProFileEditType.Add,
                                    addData,
                                    -1);
                        }
                    }
                }
            }
            else if (selectedTransferProFile is FtpDataFile)
            {
                // The selected FTP entry.
                FtpDataFile selectedFtpTransferProFile = selectedTransferProFile as FtpDataFile;

                // Guards the cast.
                if (null != selectedFtpTransferProFile)
                {
                    // Clones the FTP entry.
                    FtpDataFile addData = (FtpDataFile)selectedFtpTransferProFile.Clone();

                    // Guards the clone.
                    if (null != addData)
                    {
                        // Marks the copy's name.
                        addData.ProFileName += Strings.CopyTitle;

                        // Every existing name counts as taken.
                        List<String> proFileNames = this.OtherProFileNames(string.Empty);

                        // FTP dialog for the copy.
                        using (FtpTransferSettingDialog dialog = new FtpTransferSettingDialog())
                        {
                            // Transfer-profile mode, as when adding.
                            dialog.IsProFile = true;
                            // Loads the copy and the taken names.
                            dialog.SetValues(addData, proFileNames);
                            // Shows the dialog modally.
                            DialogResult result = dialog.ShowDialog();

                            // Cancel discards the clone.
                            if (result != DialogResult.OK)
                            {
                                // Returns without adding.
                                return;
                            }
                            // The confirmed copy from the dialog.
                            addData = dialog.GetFtpDataFileValues();
                            // Adds the copy to the store.
                            this.mTransferProFile.Add(addData);

                            // Appends the matching row.
                            this.RefrectScreen(
                                    TransferProFileEditType.Add,
                                    addData,
                                    -1);
                        }
                    }
                }
            }
            else if (selectedTransferProFile is DeviceAndDriveDataFile)
            {
                // The selected device-and-drive entry.
                DeviceAndDriveDataFile selectedDeviceAndDriveTransferProFile = selectedTransferProFile as DeviceAndDriveDataFile;

                // Guards the cast.
                if (null != selectedDeviceAndDriveTransferProFile)
                {
                    // Clones the device-and-drive entry.
                    DeviceAndDriveDataFile addData = (DeviceAndDriveDataFile)selectedDeviceAndDriveTransferProFile.Clone();

                    // Guards the clone.
                    if (null != addData)
                    {
                        // Marks the copy's name.
                        addData.ProFileName += Strings.CopyTitle;

                        // Every existing name counts as taken.
                        List<string> proFileNames = this.OtherProFileNames(string.Empty);

                        // Device-and-drive dialog for the copy.
                        using (DeviceAndDriveDetailDialog dialog = new DeviceAndDriveDetailDialog())
                        {
                            // Loads the copy and the taken names.
                            dialog.SetValues(addData, proFileNames);
                            // Shows the dialog modally.
                            DialogResult result = dialog.ShowDialog();

                            // Cancel discards the clone.
                            if (result != DialogResult.OK)
                            {
                                // Returns without adding.
                                return;
                            }
                            // The confirmed copy from the dialog.
                            addData = dialog.GetDeviceAndDriveDataFileValues();
                            // Adds the copy to the store.
                            this.mTransferProFile.Add(addData);

                            // Appends the matching row.
                            this.RefrectScreen(
                                    TransferProFileEditType.Add,
                                    addData,
                                    -1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 転送プロファイル設定 削除を行うイベント
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">イベントデータ</param>
        private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            // Stays null when nothing is selected.
            object selectedTransferProFile = null;
            // Uses the first selected row.
            if (this.listViewProFile.SelectedItems != null && this.listViewProFile.SelectedItems.Count > 0)
            {
                // The entry stored in the row's Tag.
                selectedTransferProFile = this.listViewProFile.SelectedItems[0].Tag;
            }

            // The base type is enough for the confirmation text.
            ProFileBaseDataFile proFileBaseDataFile = selectedTransferProFile as ProFileBaseDataFile;
            // Only an actual entry is confirmed and deleted.
            if (null != proFileBaseDataFile)
            {
                // The entry's name fills the confirmation text.
                String message = String.Format(MessageString.ConfirmProFileDelete, proFileBaseDataFile.ProFileName);
                // Asks before deleting.
                DialogResult result1 = MessageBox.Show(
                        message, Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                // No is the default button, so pressing Enter does not delete.
                if (result1 != DialogResult.Yes)
                {
                    // Returns without deleting.
                    return;
                }
            }
            else
            {
                // Nothing selected: nothing to delete.
                return;
            }

            // Dispatches on the entry's type.
            if (selectedTransferProFile is SasDataFile)
            {
                // The selected SAS entry.
                SasDataFile selectedSasDataFile = selectedTransferProFile as SasDataFile;
                // Guards the cast.
                if (null != selectedSasDataFile)
                {
                    // Removes the entry from the store. The list is then rebuilt, so the remaining
                    // rows are renumbered 1..n.
                    this.mTransferProFile.Delete(selectedSasDataFile);
                    // Clears the rows before rebuilding.
                    this.listViewProFile.Items.Clear();
                    // Re-adds one row per remaining entry.
                    this.InitilizeTransferProFileTabPage(false);
                }
            }
            else if (selectedTransferProFile is FtpDataFile)
            {
                // The selected FTP entry.
                FtpDataFile selectedFtpDataFile = selectedTransferProFile as FtpDataFile;
                // Guards the cast.
                if (null != selectedFtpDataFile)
                {
                    // Removes it from the store.
                    this.mTransferProFile.Delete(selectedFtpDataFile);
                    // Clears the rows.
                    this.listViewProFile.Items.Clear();
                    // Rebuilds the list.
                    this.InitilizeTransferProFileTabPage(false);
                }
            }
            else if (selectedTransferProFile is DeviceAndDriveDataFile)
            {
                // The selected device-and-drive entry.
                DeviceAndDriveDataFile selectedDeviceAndDriveDataFile = selectedTransferProFile as DeviceAndDriveDataFile;
                // Guards the cast.
                if (null != selectedDeviceAndDriveDataFile)
                {
                    // Removes it from the store.
                    this.mTransferProFile.Delete(selectedDeviceAndDriveDataFile);
                    // Clears the rows.
                    this.listViewProFile.Items.Clear();
                    // Rebuilds the list.
                    this.InitilizeTransferProFileTabPage(false);
                }
            }
        }

        /// <summary>
        /// 転送プロファイル設定 ContextMenuStrip 右クリック イベント
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">イベントデータ</param>
        private void contextMenuStripTransferProFile_Opening(object sender, CancelEventArgs e)
        {
            //　転送プロファイルを開いている場合のみメニューを表示
            if (this.tabControlToolSettings.SelectedTab != this.tabPageTransferProFile)
            {
                // Cancelling the opening event keeps the selected-profile menu closed on any other
                // page.
                e.Cancel = true;
            }
        }


        /// <summary>
        /// 転送プロファイル設定 取り込み メニューイベント
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">イベントデータ</param>
        private void toolStripMenuItemImport_Click(object sender, EventArgs e)
        {
            // Any failure, such as an unreadable file, is reported in the catch at the end.
            try
            {
                // 転送プロファイルがない場合 処理終了
                if (this.mTransferProFile == null)
                {
                    // The store is null in restricted mode.
                    return;
                }

                string selectedFilePath;

                // 転送プロファイルファイルを選択します
                using (OpenFileDialog fileDialog = new OpenFileDialog())
                {
                    // Starts with an empty filter.
                    string filter = string.Empty;

                    //現在の言語のカルチャ情報から、テキスト情報のクリアー
                    CultureInfo.CurrentCulture.ClearCachedData();

                    // Only XML files are offered.
                    filter += Strings.FilterXmlFile;

                    // Starts with no file name.
                    fileDialog.FileName = string.Empty;
                    // Applies the XML filter.
                    fileDialog.Filter = filter;
                    // Sets the dialog title.
                    fileDialog.Title = Strings.TitleImportTitleTransferProFile;
                    // Restores the working folder after the dialog closes.
                    fileDialog.RestoreDirectory = true;

                    // Shows the file dialog modally.
                    DialogResult result = fileDialog.ShowDialog();
                    // Cancel ends the import.
                    if (result != DialogResult.OK)
                    {
                        // Returns without importing.
                        return;
                    }
                    // The chosen file path.
                    selectedFilePath = fileDialog.FileName;
                }


                // None is used when the store is empty and no choice is asked for.
                ExistingDataHandlingType existingDataHandling = ExistingDataHandlingType.None;

                // The user chooses how existing entries are handled only when entries already
                // exist.
                if (this.mTransferProFile.IsDataFilesExist())
                {
                    //ファイル取り込み時に既存データの処理を選択する画面を開く。
                    using (ImportExistingDataHandlingDialog existingDataHandlingDialog = new ImportExistingDataHandlingDialog(ImportExistingDataHandlingDialog.UsageTypes.ProFile))
                    {
                        // Starts the choice dialog at None.
                        existingDataHandlingDialog.ExistingDataHandling = existingDataHandling;

                        // Shows the choice dialog modally.
                        DialogResult result = existingDataHandlingDialog.ShowDialog();
                        // Cancel ends the import.
                        if (result != DialogResult.OK)
                        {
                            // Returns without importing.
                            return;
                        }
                        // Takes the user's choice.
                        existingDataHandling = existingDataHandlingDialog.ExistingDataHandling;
                    }
                }

                // Shows the wait cursor from here on.
                Cursor.Current = Cursors.WaitCursor;

                //取り込む転送プロファイルファイル
                TransferProFile ImportTransferProfile = new TransferProFile(selectedFilePath);

                // 転送プロファイルファイルの互換性チェック
                int result2 = ImportTransferProfile.CompareFileVersion(false);
                // A positive result means the file comes from a newer version. The user is warned,
                // but the import continues.
                if (0 < result2)
                {
                    // Formats the file's creating version into the warning.
                    String message = String.Format(CultureInfo.InvariantCulture,
                        MessageString.FileNewVersionWarningToAdd, ImportTransferProfile.CreateFileVersion);
                    // Shows the warning.
                    MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // 取り込みにより、最大数を超える場合はエラーを表示する
                if (existingDataHandling == ExistingDataHandlingType.None)
                {
                    // With None, only the imported entries are counted against the maximum.
                    if (ImportTransferProfile.DataFiles().Length > this.TransferProFileCountMax())
                    {
                        // The maximum fills the message placeholder.
                        string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.ProFileDataCountExceedsMax, this.TransferProFileCountMax());
                        // Shows the limit warning.
                        MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle,
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Nothing is imported.
                        return;
                    }
                }
                else
                {
                    // 既存のものと取り込むものを足して、最大数を超える場合はエラーを表示する
                    TransferProFile checkProFile = (TransferProFile)(this.mTransferProFile.Clone());

                    // Merges into a clone and counts the result, so the real store is untouched if
                    // the limit is exceeded. For example, 7 existing plus 5 imported against a
                    // maximum of 10 is refused if the merge keeps all 12.
                    checkProFile.ImportAdd(ImportTransferProfile.DataFiles());

                    // Counts the merged result.
                    if (checkProFile.DataFiles().Length > this.TransferProFileCountMax())
                    {
                        // The maximum fills the message placeholder.
                        string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.ProFileDataCountExceedsMax, this.TransferProFileCountMax());
                        // Shows the limit warning.
                        MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle,
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Nothing is imported.
                        return;
                    }
                }


                //暗号化していたパスワードを解除する
                if (null != ImportTransferProfile)
                {
                    // The imported file holds encrypted passwords. Decrypting them matches the
                    // plaintext the in-memory store already holds.
                    if (ImportTransferProfile.SasDataFiles() != null)
                    {
                        // Walks every imported SAS entry.
                        foreach (SasDataFile sasDataFile in ImportTransferProfile.SasDataFiles())
                        {
                            // Decrypts the login password.
                            sasDataFile.Password = SylaRio.Properties.Settings.DecryptString(sasDataFile.Password);
                            // Decrypts the proxy password.
                            sasDataFile.ProxyPassword = SylaRio.Properties.Settings.DecryptString(sasDataFile.ProxyPassword);
                        }
                    }
                    // Imported FTP entries.
                    if (ImportTransferProfile.FtpDataFiles() != null)
                    {
                        // Walks every imported FTP entry.
                        foreach (FtpDataFile ftpDataFile in ImportTransferProfile.FtpDataFiles())
                        {
                            // Decrypts the server password.
                            ftpDataFile.FtpServerPassword = SylaRio.Properties.Settings.DecryptString(ftpDataFile.FtpServerPassword);
                        }
                    }
                }

                //取り込み処理
                this.Import(ImportTransferProfile, existingDataHandling);

                // The rows are rebuilt from the merged store.
                this.listViewProFile.Items.Clear();
                // Re-adds one row per entry.
                this.InitilizeTransferProFileTabPage(false);

                // Restores the normal cursor.
                Cursor.Current = Cursors.Default;
                // Reports that the import finished.
                MessageBox.Show(MessageString.TransferProFileImportIsFinished,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any failure is shown as an error.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 転送プロファイルデータベースをインポートする
        /// </summary>
        /// <param name="ImportTransferProfile">インポートプロファイル</param>
        /// <param name="existingDataHandling">取り込みの場合の独自情報の取り込み設定使用しない　or　独自情報を取り込む</param>
        private void Import(TransferProFile ImportTransferProfile, ExistingDataHandlingType existingDataHandling)
        {
            // None goes to ImportRemove and any other choice to ImportAdd. The count check in the
            // import handler follows the same split.
            if (existingDataHandling == ExistingDataHandlingType.None)
            {
                // Passes the imported profile to ImportRemove.
                this.ImportRemove(ImportTransferProfile);
            }
            else
            {
                // Passes the imported profile to ImportAdd.
                this.ImportAdd(ImportTransferProfile);
            }
        }

        /// <summary>
        /// インポートでの取り込み
        /// </summary>
        /// <param name="ImportTransferProfile">インポートプロファイル</param>
        private void ImportRemove(TransferProFile ImportTransferProfile)
        {
            // Hands the imported entries to the store's ImportRemove.
            this.mTransferProFile.ImportRemove(ImportTransferProfile.DataFiles());
        }

        /// <summary>
        /// インポートへの取り込みの場合に独自情報取り込みを行うかどうかの処理
        /// </summary>
        /// <param name="ImportTransferProfile">インポートプロファイル</param>
        private void ImportAdd(TransferProFile ImportTransferProfile)
        {
            // Hands the imported entries to the store's ImportAdd.
            this.mTransferProFile.ImportAdd(ImportTransferProfile.DataFiles());
        }


        /// <summary>
        /// 転送プロファイル設定 Export 転送プロファイル表示をエキスポートする パスは任意で別のフォルダにも出力
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">イベントデータ</param>
        private void toolStripMenuItemExport_Click(object sender, EventArgs e)
        {
            // Any failure is reported in the catch at the end.
            try
            {
                // 各転送プロファイルがない場合 処理終了
                if (this.mTransferProFile == null)
                {
                    // The store is null in restricted mode.
                    return;
                }

                // 転送プロファイルファイルを選択する
                string selectedFilePath;
                using (SaveFileDialog fileDialog = new SaveFileDialog())
                {
                    // Starts with an empty filter.
                    string filter = string.Empty;

                    //現在の言語のカルチャ情報から、テキスト情報のクリアー
                    CultureInfo.CurrentCulture.ClearCachedData();
                    // Only XML files are offered.
                    filter += Strings.FilterXmlFile;

                    // Suggested file name.
                    fileDialog.FileName = @"DataDestProfile";
                    // Applies the XML filter.
                    fileDialog.Filter = filter;
                    // Sets the dialog title.
                    fileDialog.Title = Strings.TitleExportTransferProFile;
                    // Restores the working folder after the dialog closes.
                    fileDialog.RestoreDirectory = true;

                    // Shows the save dialog modally.
                    DialogResult result = fileDialog.ShowDialog();
                    // Cancel ends the export.
                    if (result != DialogResult.OK)
                    {
                        // Returns without exporting.
                        return;
                    }
                    // Adds the selected filter's extension to the chosen name where needed.
                    PathUtils.AddSelectedExtensionToSaveFileDialog(fileDialog);

                    // The final export path.
                    selectedFilePath = fileDialog.FileName;
                }

                // Shows the wait cursor during the export.
                Cursor.Current = Cursors.WaitCursor;
                // The finally block restores the cursor even if the export fails.
                try
                {
                    //転送プロファイルを出力するため、複製を作成し、暗号化されるパスワードを平文のままSaveがされるため暗号化させておく
                    TransferProFile exportTransferProFile = (TransferProFile)this.mTransferProFile.Clone();
                    // The passwords are encrypted on the clone only, so the store keeps plaintext
                    // for further editing.
                    if (exportTransferProFile != null)
                    {
                        // SAS entries of the clone.
                        if (exportTransferProFile.SasDataFiles() != null)
                        {
                            // Walks every SAS entry of the clone.
                            foreach (SasDataFile sasDataFile in exportTransferProFile.SasDataFiles())
                            {
                                // Encrypts the login password.
                                sasDataFile.Password = SylaRio.Properties.Settings.EncryptString(sasDataFile.Password);
                                // Encrypts the proxy password.
                                sasDataFile.ProxyPassword = SylaRio.Properties.Settings.EncryptString(sasDataFile.ProxyPassword);
                            }
                        }
                        // FTP entries of the clone.
                        if (exportTransferProFile.FtpDataFiles() != null)
                        {
                            // Walks every FTP entry of the clone.
                            foreach (FtpDataFile ftpDataFile in exportTransferProFile.FtpDataFiles())
                            {
                                // Encrypts the server password.
                                ftpDataFile.FtpServerPassword = SylaRio.Properties.Settings.EncryptString(ftpDataFile.FtpServerPassword);
                            }
                        }
                    }
                    // Writes the clone to the chosen file.
                    exportTransferProFile.Export(selectedFilePath);
                }
                finally
                {
                    // Restores the normal cursor.
                    Cursor.Current = Cursors.Default;
                }

                // Reports that the export finished.
                MessageBox.Show(MessageString.TransferProFileExportIsFinished,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any failure is shown as an error.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 転送プロファイル設定 下に移動ボタンイベント
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">イベントデータ</param>
        private void buttonMoveDown_Click(object sender, EventArgs e)
        {
            // Moves the selected entry one place down.
            this.transferProfileMove(TransferProFileDatas.MoveType.DOWN);
        }

        /// <summary>
        /// 転送プロファイル設定 上に移動ボタンイベント
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">イベントデータ</param>
        private void buttonMoveUp_Click(object sender, EventArgs e)
        {
            // Moves the selected entry one place up.
            this.transferProfileMove(TransferProFileDatas.MoveType.UP);
        }

        /// <summary>
        /// 転送プロファイルの移動
        /// </summary>
        /// <param name="moveType">移動情報</param>
        private void transferProfileMove(TransferProFileDatas.MoveType moveType)
        {
            // The entry to move.
            object selectedItem = null;
            // Kept so the same entry can be selected again after the rebuild.
            ListViewItem selectedListViewItem = null;
            // Uses the first selected row.
            if (this.listViewProFile.SelectedItems != null && this.listViewProFile.SelectedItems.Count > 0)
            {
                // The entry stored in the row's Tag.
                selectedItem = this.listViewProFile.SelectedItems[0].Tag;
                // The row itself.
                selectedListViewItem = this.listViewProFile.SelectedItems[0];
            }

            // Without a selection or a store, nothing moves.
            ProFileBaseDataFile proFileBaseDataFile = selectedItem as ProFileBaseDataFile;
            // Both must be present to move.
            if (null != proFileBaseDataFile && null != this.mTransferProFile)
            {
                // The store changes the order. The list is rebuilt from it, which renumbers the
                // rows.
                this.mTransferProFile.Move(proFileBaseDataFile, moveType);
                // Clears the rows.
                this.listViewProFile.Items.Clear();
                // Rebuilds the list in the new order.
                this.InitilizeTransferProFileTabPage(false);

                // Finds the moved entry again by its name column and selects it. Duplicate checks
                // in the edit dialogs keep names distinct, and the first match wins.
                foreach (ListViewItem item in this.listViewProFile.Items)
                {
                    // Compares the name column of the old and new rows.
                    if (String.Equals(selectedListViewItem.SubItems[1].Text, item.SubItems[1].Text))
                    {
                        // Focus goes to the list so the selection is visible and the move buttons
                        // update.
                        this.listViewProFile.Focus();
                        // Selects the moved entry.
                        item.Selected = true;
                        // Gives it the focus rectangle.
                        item.Focused = true;
                        // Stops at the first match.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 転送プロファイル設定 開くイベント
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">イベントデータ</param>
        private void toolStripMenuItemOpen_Click(object sender, EventArgs e)
        {
            // Opens the selected entry.
            this.openProfile();
        }

        /// <summary>
        /// 転送プロファイル設定 リストダブルクリック 開くイベント
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">イベントデータ</param>
        private void listViewProFile_DoubleClick(object sender, EventArgs e)
        {
            // A double-click opens the selected entry as well.
            this.openProfile();
        }

        /// <summary>
        /// プロファイルを開くイベント
        /// </summary>
        private void openProfile()
        {
            // Stays null without a selection, and then no dialog opens.
            object selectedTransferProFile = null;
            // -1 marks no selection.
            int selectIndex = -1;
            // Uses the first selected row.
            if (this.listViewProFile.SelectedItems != null && this.listViewProFile.SelectedItems.Count > 0)
            {
                // The entry stored in the row's Tag.
                selectedTransferProFile = this.listViewProFile.SelectedItems[0].Tag;
                // The row index, used later to update that row in place.
                selectIndex = this.listViewProFile.SelectedIndices[0];
            }

            // Dispatches on the entry's type.
            if (selectedTransferProFile is SasDataFile)
            {
                // Opens a SAS entry.
                this.openSasProfile(selectedTransferProFile as SasDataFile, selectIndex);
            }
            else if (selectedTransferProFile is FtpDataFile)
            {
                // Opens an FTP entry.
                this.openFtpProfile(selectedTransferProFile as FtpDataFile, selectIndex);
            }
            else if (selectedTransferProFile is DeviceAndDriveDataFile)
            {
                // Opens a device-and-drive entry.
                this.openDeviceAndDriveProfile(selectedTransferProFile as DeviceAndDriveDataFile, selectIndex);
            }
        }

        /// <summary>
        /// SAS案内データ転送プロファイルを開く
        /// </summary>
        /// <param name="oldSasDataFile">開くプロファイル</param>
        /// <param name="selectIndex">一覧で選択されているインデックス</param>
        private void openSasProfile(SasDataFile oldSasDataFile, int selectIndex)
        {
            // Nothing to open.
            if (oldSasDataFile == null)
            {
                // Returns without changes.
                return;
            }

            //変更前の転送プロファイルの複製を作成
            SasDataFile changeSasDataFile = (SasDataFile)oldSasDataFile.Clone();
            // The edit happens on a clone, so Cancel leaves the stored entry unchanged.
            if (null != changeSasDataFile)
            {
                //プロファイル名のチェックに他の転送プロファイル名を渡す
                List<String> proFileNames = this.OtherProFileNames(changeSasDataFile.ProFileName);

                // The dialog takes two true flags.
                using (SasConfirmDialog dialog = new SasConfirmDialog(true , true))
                {
                    // Loads the clone into the dialog.
                    dialog.SasDataFile = changeSasDataFile;
                    // Other names, for the duplicate check.
                    dialog.OtherProFileName = proFileNames;
                    // Shows the dialog modally.
                    DialogResult result = dialog.ShowDialog();
                    // Cancel keeps the stored entry.
                    if (result != DialogResult.OK)
                    {
                        // Returns without changes.
                        return;
                    }
                    // The edited entry from the dialog.
                    changeSasDataFile = dialog.SasDataFile;
                    // Replaces the old entry in the store with the edited one.
                    this.mTransferProFile.Change(changeSasDataFile, oldSasDataFile);

                    // Rewrites the row at the selected index. Its Tag then points to the edited
                    // entry.
                    this.RefrectScreen(
                        TransferProFileEditType.Change,
                        changeSasDataFile,
                        selectIndex);
                }
            }
        }
        /// <summary>
        /// FTPサーバー転送プロファイルを開く
        /// </summary>
        /// <param name="oldFtpDataFile">開くプロファイル</param>
        /// <param name="selectIndex">一覧で選択されているインデックス</param>
        private void openFtpProfile(FtpDataFile oldFtpDataFile, int selectIndex)
        {
            // Nothing to open.
            if (oldFtpDataFile == null)
            {
                // Returns without changes.
                return;
            }

            //変更前の転送プロファイルの複製を作成
            FtpDataFile changeFtpDataFile = (FtpDataFile)oldFtpDataFile.Clone();
            // Guards the clone.
            if (null != changeFtpDataFile)
            {
                //プロファイル名のチェックに他の転送プロファイル名を渡す
                List<String> proFileNames = this.OtherProFileNames(changeFtpDataFile.ProFileName);

                // FTP confirmation dialog.
                using (FtpTransferConfirmationDialog dialog = new FtpTransferConfirmationDialog())
                {
                    // Loads the clone and the other entries' names.
                    dialog.SetValues(changeFtpDataFile, proFileNames);
                    // Shows the dialog modally.
                    DialogResult result = dialog.ShowDialog();
                    // Cancel keeps the stored entry.
                    if (result != DialogResult.OK)
                    {
                        // Returns without changes.
                        return;
                    }
                    // The edited entry from the dialog.
                    changeFtpDataFile = dialog.GetFtpDataFileValues();
                    // Replaces the old entry in the store.
                    this.mTransferProFile.Change(changeFtpDataFile, oldFtpDataFile);

                    // Rewrites the row at the selected index.
                    this.RefrectScreen(
                        TransferProFileEditType.Change,
                        changeFtpDataFile,
                        selectIndex);
                }
            }
        }

        /// <summary>
        /// 機器・ドライブ転送プロファイルを開く
        /// </summary>
        /// <param name="oldDeviceAndDriveDataFile">開くプロファイル</param>
        /// <param name="selectIndex">一覧で選択されているインデックス</param>
        private void openDeviceAndDriveProfile(DeviceAndDriveDataFile oldDeviceAndDriveDataFile, int selectIndex)
        {
            // Nothing to open.
            if (oldDeviceAndDriveDataFile == null)
            {
                // Returns without changes.
                return;
            }

            //変更前の転送プロファイルの複製を作成
            DeviceAndDriveDataFile changeDeviceAndDriveDataFile = (DeviceAndDriveDataFile)oldDeviceAndDriveDataFile.Clone();
            // Guards the clone.
            if (null != changeDeviceAndDriveDataFile)
            {
                //プロファイル名のチェックに他の転送プロファイル名を渡す
                List<String> proFileNames = this.OtherProFileNames(changeDeviceAndDriveDataFile.ProFileName);

                // The dialog takes a single true flag.
                using (DeviceAndDriveConfirmDialog dialog = new DeviceAndDriveConfirmDialog(true))
                {
                    // Loads the clone into the dialog.
                    dialog.DeviceAndDriveDataFile = changeDeviceAndDriveDataFile;
                    // Other names, for the duplicate check.
                    dialog.OtherProFileName = proFileNames;
                    // Shows the dialog modally.
                    DialogResult result = dialog.ShowDialog();
                    // Cancel keeps the stored entry.
                    if (result != DialogResult.OK)
                    {
                        // Returns without changes.
                        return;
                    }
                    // The edited entry from the dialog.
                    changeDeviceAndDriveDataFile = dialog.DeviceAndDriveDataFile;
                    // Replaces the old entry in the store.
                    this.mTransferProFile.Change(changeDeviceAndDriveDataFile, oldDeviceAndDriveDataFile);

                    // Rewrites the row at the selected index.
                    this.RefrectScreen(
                        TransferProFileEditType.Change,
                        changeDeviceAndDriveDataFile,
                        selectIndex);
                }
            }
        }

        /// <summary>
        /// 現在のファイルプロファイル名以外のリストを返す
        /// </summary>
        /// <param name="thisProfileName">今のプロファイル名</param>
        /// <returns>今のプロファイル名以外のリスト</returns>
        private List<string> OtherProFileNames(string thisProfileName)
        {
            // Returns an empty list when there is no store or no entries.
            List<string> ret = new List<string>();
            // Without a store, the list stays empty.
            if (null != this.mTransferProFile)
            {
                // The store's entries.
                ProFileBaseDataFile[] bodyDataFile = this.mTransferProFile.DataFiles();
                // A null array gives an empty list.
                if (null != bodyDataFile)
                {
                    // Walks every entry.
                    foreach (ProFileBaseDataFile dataFile in bodyDataFile)
                    {
                        // Skips empty names, the given name and names already listed. For example,
                        // entries ["A", "B", "A", ""] with "B" give ["A"].
                        if (!string.IsNullOrEmpty(dataFile.ProFileName) &&
                            !String.Equals(dataFile.ProFileName, thisProfileName)
                            && !ret.Contains(dataFile.ProFileName))
                        {
                            // Adds the name once.
                            ret.Add(dataFile.ProFileName);
                        }
                    }
                }
            }

            // The names the edit dialogs treat as taken.
            return ret;
        }

        /// <summary>
        /// リストビューでマウスが押されたときの処理を行います
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">マウスイベントデータ</param>
        private void listViewProFile_MouseUp(object sender, MouseEventArgs e)
        {
            // Only the right button opens a menu.
            if (e.Button == MouseButtons.Right)
            {
                // 右クリックされた位置からItemを取得
                ListViewItem item = this.listViewProFile.GetItemAt(e.Location.X, e.Location.Y);

                // Right-clicking a row selects only that row, so the menu handlers, which read
                // SelectedItems[0], act on it.
                if (null != item)
                {
                    // アイテム上を右クリックされたとき
                    this.listViewProFile.SelectedItems.Clear();
                    // Clears the selected indices as well.
                    this.listViewProFile.SelectedIndices.Clear();
                    // Gives the row the focus rectangle.
                    item.Focused = true;
                    // Selects the clicked row.
                    item.Selected = true;

                    // The menu needs screen coordinates.
                    Point p = this.listViewProFile.PointToScreen(e.Location);
                    // Opens the menu for a selected entry.
                    this.contextMenuStripSelectTransferProFile.Show(p);
                }
                else
                {
                    //リストビュー空白を右クリックされたとき
                    this.listViewProFile.SelectedItems.Clear();
                    // Clears the selected indices as well.
                    this.listViewProFile.SelectedIndices.Clear();

                    // メニューを表示する
                    Point p = this.listViewProFile.PointToScreen(e.Location);
                    // Opens the menu for empty space.
                    this.contextMenuStripNoSelecttion.Show(p);
                }
            }
        }

        /// <summary>
        /// 転送プロファイルが選択された際のイベント処理
        /// </summary>
        /// <param name="sender">送信者</param> 
        /// <param name="e">イベントデータ</param>
        private void listViewProFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Each selection change updates the up and down buttons.
                this.buttonMoveEnable();
            }
            catch (Exception ex)
            {
                // Shows any error from the update.
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 上へ、下へボタンの有効化
        /// </summary>
        private void buttonMoveEnable()
        {
            // -1 means no selection.
            int selectIndex = -1;
            // Up allowed.
            bool isUpMove = false;
            // Down allowed.
            bool isDownMove = false;
            // Off the profile page, both buttons are disabled.
            if (this.tabControlToolSettings.SelectedTab == this.tabPageTransferProFile)
            {
                // Uses the first selected index.
                if (this.listViewProFile.SelectedIndices != null && this.listViewProFile.SelectedIndices.Count > 0)
                {
                    // The selected row index.
                    selectIndex = this.listViewProFile.SelectedIndices[0];
                }

                // Both buttons stay disabled without a selection.
                if (0 <= selectIndex)
                {
                    // The number of rows.
                    int listCount = this.listViewProFile.Items.Count;

                    // Up needs a row above. For example, index 0 of 4 cannot move up.
                    isUpMove = (0 < selectIndex);
                    // Down needs a row below. For example, index 3 of 4 cannot move down, while
                    // index 0 can.
                    isDownMove = (listCount > selectIndex + 1);
                }
            }

            // Applies the up result.
            this.buttonMoveUp.Enabled = isUpMove;
            // Applies the down result.
            this.buttonMoveDown.Enabled = isDownMove;
        }

        /// <summary>
        /// 転送プロファイルの最大数
        /// </summary>
        private int TransferProFileCountMax()
        {
            // The limit is read from the settings on every call, so the add, copy and import
            // checks always use the current value.
            Properties.Settings settings = Properties.Settings.Default;
            // The configured maximum number of entries.
            return settings.TransferProFileCountMax;
        }
    }
}
