/*
 * Nested types and designer-bound event handlers of BasicSettingsDialog, working with fields such
 * as mLayoutSettings, mSettingContainMaster, mReadOnly and mType. The enums name tab pages,
 * setting targets and printer kinds, and two small item classes supply combo box entries. Most of
 * the code drives the ToughArmSettings page. setContainerMaster fills the paste-method choices and
 * numeric ranges from the printer's container master info. settingsPrinter then copies values
 * between SettingContainMaster and the controls in either direction, and CheckContainMaster throws
 * on out-of-range or disallowed values. Other handlers keep the expanded-parameter and limit-check
 * controls enabled in step with their check boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using SylaRio.Language;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio
{
    /// <summary>
    /// 基本設定ダイアログ (入れ子の型と、デザイナが結び付けるイベント ハンドラ)
    /// </summary>
    public partial class BasicSettingsDialog
    {
        #region 入れ子の型
        /// <summary>
        /// 設定ダイアログのページ
        /// </summary>
        public enum TabPageTypes
        {
            /// <summary>指定なし</summary>
            NotSet,
            /// <summary>プリンタ</summary>
            Printer,
            /// <summary>用紙</summary>
            Sheet,
            /// <summary>レイアウト</summary>
            Layout,
            /// <summary>プロジェクトの種類</summary>
            ProjectType,
            /// <summary>貼付機の設定</summary>
            ToughArmSettings,
            /// <summary>データ出力オプション</summary>
            DataOutputOption,
            /// <summary>機能</summary>
            Function,
            /// <summary>共通設定</summary>
            CommonSettings,
            /// <summary>拡張機能</summary>
            ExpandedFunction,
            /// <summary>率</summary>
            Rate,
            /// <summary>通貨</summary>
            Currency,
            /// <summary>基準日</summary>
            BaseDate,
        }

        /// <summary>
        /// 設定の対象
        /// </summary>
        public enum SettingTypes
        {
            /// <summary>新規プロジェクト (ウィザード形式)</summary>
            ProjectNew,
            /// <summary>プロジェクトの変換</summary>
            ProjectConvert,
            /// <summary>既存のプロジェクト</summary>
            ProjectExist,
            /// <summary>レイアウトの既定値</summary>
            LayoutDefault,
            /// <summary>レイアウト</summary>
            Layout,
        }

        /// <summary>
        /// プリンタの種類 (デザイナで選ぶ入力装置の種類)
        /// </summary>
        public enum PrinterTypes
        {
            /// <summary>標準プリンタ</summary>
            StandardPrinter,
            /// <summary>LorveVel 互換プリンタ</summary>
            LorveVelPrinter,
        }

        /// <summary>
        /// 機器種別のコンボボックスの項目
        /// </summary>
        public class InputDeviceSubtype
        {
            /// <summary>
            /// None of the three strings is ever null, because the constructor turns null into
            /// string.Empty. Equals, GetHashCode and ToString rely on this.
            /// </summary>
            private readonly string mSubtype;
            private readonly string mPrinterName;
            private readonly string mSubtypeName;

            /// <summary>
            /// 項目を初期化します。
            /// </summary>
            /// <param name="subtype">機器種別</param>
            /// <param name="printerName">プリンタ名</param>
            /// <param name="subtypeName">機器種別の表示名</param>
            public InputDeviceSubtype(string subtype, string printerName, string subtypeName)
            {
                this.mSubtype = subtype ?? string.Empty;
                this.mPrinterName = printerName ?? string.Empty;
                this.mSubtypeName = subtypeName ?? string.Empty;
            }

            /// <summary>
            /// 機器種別
            /// </summary>
            public string Subtype
            {
                get { return this.mSubtype; }
            }

            /// <summary>
            /// 機器種別とプリンタが同じなら等しい。
            /// </summary>
            public override bool Equals(object obj)
            {
                InputDeviceSubtype other = obj as InputDeviceSubtype;
                // Equality ignores the display name, so two items with the same subtype and
                // printer but different labels are equal. ComboBox lookups such as Items.Contains
                // compare items this way.
                return other != null && other.mSubtype == this.mSubtype && other.mPrinterName == this.mPrinterName;
            }

            /// <summary>
            /// ハッシュ値
            /// </summary>
            public override int GetHashCode()
            {
                // XOR of the two hashes gives equal items (same subtype and printer) equal hashes,
                // as Equals requires.
                return this.mSubtype.GetHashCode() ^ this.mPrinterName.GetHashCode();
            }

            /// <summary>
            /// 表示名 (なければプリンタ名)
            /// </summary>
            public override string ToString()
            {
                // Example: an empty subtype name with printer name P shows P in the list.
                return string.IsNullOrEmpty(this.mSubtypeName) ? this.mPrinterName : this.mSubtypeName;
            }
        }

        /// <summary>
        /// ファームウェアのバージョンのコンボボックスの項目
        /// </summary>
        public class InputDeviceVersion
        {
            private readonly InputDeviceInfo mInputDeviceInfo;

            /// <summary>
            /// 項目を初期化します。
            /// </summary>
            public InputDeviceVersion(InputDeviceInfo inputDeviceInfo)
            {
                this.mInputDeviceInfo = inputDeviceInfo;
            }

            /// <summary>
            /// 入力装置の情報
            /// </summary>
            public InputDeviceInfo InputDeviceInfo
            {
                get { return this.mInputDeviceInfo; }
            }

            /// <summary>
            /// バージョン
            /// </summary>
            public override string ToString()
            {
                // A null device info shows as an empty entry instead of throwing.
                return this.mInputDeviceInfo == null ? string.Empty : this.mInputDeviceInfo.DeviceVersion;
            }
        }
        #endregion

        #region プリンタの種類
        /// <summary>
        /// プリンタの種類の表示文字列を取得します。
        /// </summary>
        private static string getPrinterTypesString(PrinterTypes printerType)
        {
            // Any value other than LorveVelPrinter maps to the standard printer text.
            return printerType == PrinterTypes.LorveVelPrinter ? Strings.LorveVelPrinter : Strings.StandardPrinter;
        }

        /// <summary>
        /// 表示文字列からプリンタの種類を取得します。どちらでもなければ標準プリンタです。
        /// </summary>
        private PrinterTypes getConvertPrinterTypes(string printerTypeString)
        {
            // The comparison is with the localized Strings text, making this the inverse of
            // getPrinterTypesString for both values. Any unknown text falls back to
            // StandardPrinter.
            return printerTypeString == Strings.LorveVelPrinter ? PrinterTypes.LorveVelPrinter : PrinterTypes.StandardPrinter;
        }
        #endregion

        #region 拡張パラメータのエラー表示
        /// <summary>
        /// 拡張パラメータ ファイルのチェックで見つかった問題を一覧で表示します。
        /// </summary>
        public static void ShowErrorDialog(IList<ExpandedParameterFileCheckException> exceptions)
        {
            // Builds one row per exception with a running number starting at 1, a severity icon,
            // the item name and the message, then shows the table in MessageGridDialog.
            DataTable table = new DataTable();
            // InvariantCulture keeps the table's formatting independent of the user's locale.
            table.Locale = CultureInfo.InvariantCulture;
            table.Columns.Add(Strings.PresetTableDataErrorNo);
            // This column is typed as Image so the grid shows the icon as a picture rather than as
            // text.
            table.Columns.Add(Strings.PresetTableDataErrorCategory, typeof(System.Drawing.Image));
            table.Columns.Add(Strings.PresetTableDataErrorItemName);
            table.Columns.Add(Strings.PresetTableDataErrorDescription);
            int no = 1;
            foreach (ExpandedParameterFileCheckException exception in exceptions)
            {
                // Severity Error gets the error icon, and every other severity gets the warning
                // icon.
                System.Drawing.Image image = exception.Severity == MessageSeverity.Error
                    ? System.Drawing.SystemIcons.Error.ToBitmap()
                    : System.Drawing.SystemIcons.Warning.ToBitmap();
                // Example: event name A with detail B gives "A / B", and with no detail just "A".
                string name = string.IsNullOrEmpty(exception.TagDetailName) ? exception.TagEventName : exception.TagEventName + " / " + exception.TagDetailName;
                table.Rows.Add(no.ToString(CultureInfo.InvariantCulture), image, name, exception.Message);
                no++;
            }
            // The using block disposes the dialog after the modal ShowDialog returns.
            using (MessageGridDialog dialog = new MessageGridDialog())
            {
                dialog.Text = Properties.Settings.Default.ApplicationTitle;
                dialog.DataSource = table;
                dialog.RowHeadersVisible = false;
                dialog.ShowDialog();
            }
        }
        #endregion

        #region 拡張機能ページ
        /// <summary>
        /// バージョンが変わったときに、拡張機能ページの状態を更新します。
        /// </summary>
        private void UpdateExpandedFunctionPage()
        {
            // Edit is enabled only when expanded parameters are used and the dialog is not
            // read-only.
            this.UpdateExpandedFunctionOption();
            this.buttonExpandedParameterEdit.Enabled = this.checkBoxExpandedParameterUse.Checked && !this.mReadOnly;
        }

        /// <summary>
        /// [拡張パラメータを使用する] がクリックされた時
        /// </summary>
        private void checkBoxExpandedParameterUse_Click(object sender, EventArgs e)
        {
            try
            {
                // The field mirrors the check box, and the Edit button follows the same rule as in
                // UpdateExpandedFunctionPage.
                this.mExpandedParameterUse = this.checkBoxExpandedParameterUse.Checked;
                this.buttonExpandedParameterEdit.Enabled = this.mExpandedParameterUse && !this.mReadOnly;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [編集] がクリックされた時。拡張パラメータの一時ファイルを関連付けられたアプリケーションで開きます
        /// (保存されると一時ファイルの IsChanged が真になり、プロジェクトに取り込まれます)。
        /// </summary>
        private void buttonExpandedParameterEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a temporary file there is nothing to open, so the click does nothing.
                if (this.mTempExpandedParameterFile == null)
                {
                    return;
                }
                ProcessStartInfo startInfo = new ProcessStartInfo(this.mTempExpandedParameterFile.FileName);
                // UseShellExecute lets the shell choose the program associated with the file's
                // extension. Failures, such as a missing association, end up in the catch and are
                // shown as a message.
                startInfo.UseShellExecute = true;
                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 基準日ページ
        /// <summary>
        /// 上限チェックの入力欄の有効状態を、チェックボックスとラジオボタンに合わせます。
        /// </summary>
        private void UpdateUpperLimitCheckEnabled()
        {
            // The inputs are enabled only when the check box is both checked and itself enabled,
            // so disabling the check box disables the whole group.
            bool check = this.checkBoxUpperLimitCheck.Checked && this.checkBoxUpperLimitCheck.Enabled;
            this.radioButtonUpperLimitCheckFixed.Enabled = check;
            // The reference option is offered only when editing a layout (SettingTypes.Layout).
            // Other targets allow only the fixed value.
            this.radioButtonUpperLimitCheckReference.Enabled = check && this.mType == SettingTypes.Layout;
            // Each input follows its own radio button: the number box for Fixed, the combo box for
            // Reference.
            this.numericUpDownUpperLimitCheck.Enabled = check && this.radioButtonUpperLimitCheckFixed.Checked;
            this.comboBoxUpperLimitCheckReference.Enabled = check && this.radioButtonUpperLimitCheckReference.Checked;
        }

        /// <summary>
        /// 下限チェックの入力欄の有効状態を、チェックボックスとラジオボタンに合わせます。
        /// </summary>
        private void UpdateLowerLimitCheckEnabled()
        {
            // Same rules as UpdateUpperLimitCheckEnabled, applied to the lower-limit controls.
            bool check = this.checkBoxLowerLimitCheck.Checked && this.checkBoxLowerLimitCheck.Enabled;
            this.radioButtonLowerLimitCheckFixed.Enabled = check;
            this.radioButtonLowerLimitCheckReference.Enabled = check && this.mType == SettingTypes.Layout;
            this.numericUpDownLowerLimitCheck.Enabled = check && this.radioButtonLowerLimitCheckFixed.Checked;
            this.comboBoxLowerLimitCheckReference.Enabled = check && this.radioButtonLowerLimitCheckReference.Checked;
        }

        private void checkBoxUpperLimitCheck_Click(object sender, EventArgs e)
        {
            this.UpdateUpperLimitCheckEnabled();
        }

        /// <summary>
        /// The radio buttons of a group share this handler, which recomputes the whole group
        /// whichever one was clicked.
        /// </summary>
        private void radioButtonUpperLimitCheck_Click(object sender, EventArgs e)
        {
            this.UpdateUpperLimitCheckEnabled();
        }

        private void checkBoxLowerLimitCheck_Click(object sender, EventArgs e)
        {
            this.UpdateLowerLimitCheckEnabled();
        }

        private void radioButtonLowerLimitCheck_Click(object sender, EventArgs e)
        {
            this.UpdateLowerLimitCheckEnabled();
        }
        #endregion

        #region 貼付機の設定ページ
        /// <summary>
        /// プリンタのコンテナ マスタの情報から、貼付方法の選択肢と各値の範囲を設定し、現在の設定を表示します。
        /// </summary>
        /// <param name="containerMasters">プリンタのコンテナ マスタの情報 (なければ null)</param>
        /// <param name="deviceInfo">デバイス情報</param>
        private void setContainerMaster(PrinterOperationContainerMasterInfo containerMasters, DeviceInfo deviceInfo)
        {
            // The choices are cleared first, so with no container master info the combo box stays
            // empty and the rest is skipped.
            ComboBox.ObjectCollection items = this.comboBoxPasteMethodValue.Items;
            items.Clear();
            if (containerMasters == null)
            {
                return;
            }
            // The SettingContainMaster is created once and reused on later calls, so values
            // already held in it are kept.
            if (this.mSettingContainMaster == null)
            {
                this.mSettingContainMaster = new SettingContainMaster(deviceInfo);
            }
            // The PasteMethod property's TypeConverter gives the display text for each
            // PasteMethods value. The same converter turns the text back in settingsPrinter and
            // GetSelectedPasteMethodInfo, so the combo items must stay in this text form.
            TypeConverter converter = TypeDescriptor.GetProperties(this.mSettingContainMaster)["PasteMethod"].Converter;
            foreach (PrinterOperationContainerMasterPasteMethodInfo info in containerMasters.PasteMethodInfos)
            {
                string text = converter.ConvertToString(info.PasteMethod);
                // Several infos may share one paste method, and each text is added only once.
                if (!items.Contains(text))
                {
                    items.Add(text);
                }
            }

            // Conveyor speed starts with the top-paste range, and
            // radioButtonSettingDirection_CheckedChanged swaps in the bottom-paste range when
            // bottom paste is checked. A missing range leaves the control's current range as it
            // is.
            SetNumericRange(this.numericUpDownConveyorSpeedValue,
                containerMasters.UpPasteConveyorSpeed == null ? (decimal?)null : containerMasters.UpPasteConveyorSpeed.UpPasteConveyorSppedMin,
                containerMasters.UpPasteConveyorSpeed == null ? (decimal?)null : containerMasters.UpPasteConveyorSpeed.UpPasteConveyorSppedMax);
            SetNumericRange(this.numericUpDownCrimpingTimerValue,
                containerMasters.CrimpingTimer == null ? (decimal?)null : containerMasters.CrimpingTimer.CrimpingTimerMin,
                containerMasters.CrimpingTimer == null ? (decimal?)null : containerMasters.CrimpingTimer.CrimpingTimerMax);
            SetNumericRange(this.numericUpDownSprayTimerValue,
                containerMasters.SprayTimer == null ? (decimal?)null : containerMasters.SprayTimer.SprayTimerMin,
                containerMasters.SprayTimer == null ? (decimal?)null : containerMasters.SprayTimer.SprayTimerMax);

            // Items and ranges must be set before the values are shown, because settingsPrinter
            // clamps each value to the ranges set above and selects a combo item by its text.
            this.settingsPrinter(this.mLayoutSettings, true);
        }

        /// <summary>
        /// 数値入力の範囲を設定します (範囲の情報がなければそのまま)。
        /// </summary>
        private static void SetNumericRange(NumericUpDown numericUpDown, decimal? minimum, decimal? maximum)
        {
            // An incomplete or inverted range is ignored. Example: minimum 10 with maximum 5
            // leaves the control unchanged.
            if (minimum.HasValue && maximum.HasValue && minimum.Value <= maximum.Value)
            {
                numericUpDown.Minimum = minimum.Value;
                numericUpDown.Maximum = maximum.Value;
            }
        }

        /// <summary>
        /// 貼付機の設定 (コンテナ マスタの設定) とコントロールの間で値をやり取りします。
        /// </summary>
        /// <param name="settings">レイアウト設定</param>
        /// <param name="toControls">true なら設定をコントロールに表示し、false ならコントロールの値を設定に書き込みます</param>
        private void settingsPrinter(LayoutSettings settings, bool toControls)
        {
            SettingContainMaster master = this.mSettingContainMaster;
            // The page is enabled only when a master exists, reports IsEnableSettingContainMaster,
            // and the dialog is editable. This happens before the null check, so a missing master
            // still disables the page.
            bool enabled = master != null && master.IsEnableSettingContainMaster;
            this.tabPageToughArmSettings.Enabled = enabled && !this.mReadOnly;
            if (master == null)
            {
                return;
            }
            TypeConverter converter = TypeDescriptor.GetProperties(master)["PasteMethod"].Converter;
            if (toControls)
            {
                this.comboBoxPasteMethodValue.SelectedItem = converter.ConvertToString(master.PasteMethod);
                // Values are clamped because assigning a NumericUpDown value outside
                // Minimum..Maximum throws ArgumentOutOfRangeException.
                this.numericUpDownConveyorSpeedValue.Value = Clamp(this.numericUpDownConveyorSpeedValue, master.ConveyorSpeed);
                this.numericUpDownCrimpingTimerValue.Value = Clamp(this.numericUpDownCrimpingTimerValue, master.CrimpingTimer);
                this.numericUpDownSprayTimerValue.Value = Clamp(this.numericUpDownSprayTimerValue, master.ImpulseTimer);
                // Each radio button is set from its own comparison, so a value matching neither
                // leaves both unchecked.
                this.radioButtonTopPaste.Checked = master.SettingDirection == SettingDirections.TopPaste;
                this.radioButtonBottomPaste.Checked = master.SettingDirection == SettingDirections.BottomPaste;
                this.radioButtonLeftFlow.Checked = master.ConveyorFlow == ConveyorFlows.LeftFlow;
                this.radioButtonRightFlow.Checked = master.ConveyorFlow == ConveyorFlows.RightFlow;
                this.checkBoxUseContainerMasterTable.Checked = master.UseContainerMasterTable;
                // Enabled states are refreshed after the paste method is selected, because they
                // depend on it.
                this.UpdatePasteMethodEnabled();
            }
            else
            {
                // With no paste method selected, the master keeps its previous PasteMethod.
                string text = this.comboBoxPasteMethodValue.SelectedItem as string;
                if (text != null)
                {
                    master.PasteMethod = (PasteMethods)converter.ConvertFromString(text);
                }
                master.ConveyorSpeed = this.numericUpDownConveyorSpeedValue.Value;
                master.CrimpingTimer = this.numericUpDownCrimpingTimerValue.Value;
                master.ImpulseTimer = this.numericUpDownSprayTimerValue.Value;
                // When writing back, anything other than bottom paste is stored as TopPaste and
                // anything other than right flow as LeftFlow. Two unchecked radio buttons
                // therefore become top and left.
                master.SettingDirection = this.radioButtonBottomPaste.Checked ? SettingDirections.BottomPaste : SettingDirections.TopPaste;
                master.ConveyorFlow = this.radioButtonRightFlow.Checked ? ConveyorFlows.RightFlow : ConveyorFlows.LeftFlow;
                master.UseContainerMasterTable = this.checkBoxUseContainerMasterTable.Checked;
            }
        }

        /// <summary>
        /// 値を数値入力の範囲に収めます。
        /// </summary>
        private static decimal Clamp(NumericUpDown numericUpDown, decimal value)
        {
            // Example: with range 0..100, a value of 150 gives 100 and a value of -5 gives 0.
            return Math.Min(numericUpDown.Maximum, Math.Max(numericUpDown.Minimum, value));
        }

        /// <summary>
        /// 選ばれている貼付方法で使える値だけを入力できるようにします。
        /// </summary>
        private void UpdatePasteMethodEnabled()
        {
            // When no matching info is found, all four controls are disabled.
            PrinterOperationContainerMasterPasteMethodInfo info = this.GetSelectedPasteMethodInfo();
            this.numericUpDownCrimpingTimerValue.Enabled = info != null && info.IsEnableCrimpingTimer;
            this.numericUpDownSprayTimerValue.Enabled = info != null && info.IsEnableSprayTimer;
            this.radioButtonTopPaste.Enabled = info != null && info.IsEnableUpPaste;
            this.radioButtonBottomPaste.Enabled = info != null && info.IsEnableDownPaste;
        }

        /// <summary>
        /// 選ばれている貼付方法の情報を取得します。
        /// </summary>
        private PrinterOperationContainerMasterPasteMethodInfo GetSelectedPasteMethodInfo()
        {
            PrinterInfo printerInfo = this.mLayoutSettings == null ? null : this.mLayoutSettings.PrinterInfo;
            // The info comes from the layout's printer. A null anywhere along
            // mLayoutSettings.PrinterInfo.OperationInfo.ContainerMasters gives null.
            PrinterOperationContainerMasterInfo containerMasters = (printerInfo == null || printerInfo.OperationInfo == null) ? null : printerInfo.OperationInfo.ContainerMasters;
            string text = this.comboBoxPasteMethodValue.SelectedItem as string;
            if (containerMasters == null || text == null || this.mSettingContainMaster == null)
            {
                return null;
            }
            TypeConverter converter = TypeDescriptor.GetProperties(this.mSettingContainMaster)["PasteMethod"].Converter;
            // The selected text is turned back into a PasteMethods value by the same converter
            // that produced it in setContainerMaster.
            return containerMasters.PasteMethodInfo((PasteMethods)converter.ConvertFromString(text));
        }

        /// <summary>
        /// 貼付機の設定を確かめます。範囲外の値や、選んだ貼付方法で使えない向きがあれば例外を投げます。
        /// </summary>
        /// <param name="printerInfo">プリンタ</param>
        /// <exception cref="InvalidOperationException">設定が正しくない</exception>
        private void CheckContainMaster(PrinterInfo printerInfo)
        {
            // Nothing is checked when there is no master or when the ToughArmSettings page is not
            // in the tab control.
            if (this.mSettingContainMaster == null || !this.tabControlSettings.TabPages.Contains(this.tabPageToughArmSettings))
            {
                return;
            }
            PrinterOperationContainerMasterInfo containerMasters = (printerInfo == null || printerInfo.OperationInfo == null) ? null : printerInfo.OperationInfo.ContainerMasters;
            if (containerMasters == null)
            {
                return;
            }
            // Conveyor speed is compared with the UpPasteConveyorSpeed bounds whenever they are
            // present. Each violation throws with its own ErrorMessage text, so only the first
            // problem found is reported.
            if (containerMasters.UpPasteConveyorSpeed != null
                && (this.numericUpDownConveyorSpeedValue.Value < containerMasters.UpPasteConveyorSpeed.UpPasteConveyorSppedMin
                    || this.numericUpDownConveyorSpeedValue.Value > containerMasters.UpPasteConveyorSpeed.UpPasteConveyorSppedMax))
            {
                throw new InvalidOperationException(ErrorMessage.ConveyorSpeedError);
            }
            // Timers that UpdatePasteMethodEnabled disabled for the selected paste method are not
            // checked.
            if (this.numericUpDownCrimpingTimerValue.Enabled && containerMasters.CrimpingTimer != null
                && (this.numericUpDownCrimpingTimerValue.Value < containerMasters.CrimpingTimer.CrimpingTimerMin
                    || this.numericUpDownCrimpingTimerValue.Value > containerMasters.CrimpingTimer.CrimpingTimerMax))
            {
                throw new InvalidOperationException(ErrorMessage.CrimpingTimerError);
            }
            if (this.numericUpDownSprayTimerValue.Enabled && containerMasters.SprayTimer != null
                && (this.numericUpDownSprayTimerValue.Value < containerMasters.SprayTimer.SprayTimerMin
                    || this.numericUpDownSprayTimerValue.Value > containerMasters.SprayTimer.SprayTimerMax))
            {
                throw new InvalidOperationException(ErrorMessage.SprayTimerError);
            }
            PrinterOperationContainerMasterPasteMethodInfo info = this.GetSelectedPasteMethodInfo();
            // A checked direction that the selected paste method does not allow is rejected, for
            // example bottom paste when IsEnableDownPaste is false.
            if (info != null
                && ((this.radioButtonTopPaste.Checked && !info.IsEnableUpPaste) || (this.radioButtonBottomPaste.Checked && !info.IsEnableDownPaste)))
            {
                throw new InvalidOperationException(ErrorMessage.SettingDirectionEnableError);
            }
        }

        /// <summary>
        /// 貼付方法が選ばれた時
        /// </summary>
        private void comboBoxPasteMethodValue_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // SelectionChangeCommitted fires only for choices the user makes, not when
                // settingsPrinter sets SelectedItem, so settingsPrinter calls
                // UpdatePasteMethodEnabled itself.
                this.UpdatePasteMethodEnabled();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 貼付の向きが変わった時。上貼りと下貼りで使うコンベア速度の範囲が違うので、範囲を合わせます。
        /// </summary>
        private void radioButtonSettingDirection_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Both direction radio buttons share this handler. CheckedChanged also fires for
                // the button losing its check, so only the newly checked one acts.
                RadioButton radioButton = sender as RadioButton;
                PrinterInfo printerInfo = this.mLayoutSettings == null ? null : this.mLayoutSettings.PrinterInfo;
                PrinterOperationContainerMasterInfo containerMasters = (printerInfo == null || printerInfo.OperationInfo == null) ? null : printerInfo.OperationInfo.ContainerMasters;
                if (radioButton == null || !radioButton.Checked || containerMasters == null)
                {
                    return;
                }
                // If the chosen direction has no range info, the current range stays.
                if (radioButton == this.radioButtonBottomPaste && containerMasters.DownPasteConveyorSpeed != null)
                {
                    SetNumericRange(this.numericUpDownConveyorSpeedValue,
                        containerMasters.DownPasteConveyorSpeed.DownPasteConveyorSppedMin, containerMasters.DownPasteConveyorSpeed.DownPasteConveyorSppedMax);
                }
                else if (radioButton == this.radioButtonTopPaste && containerMasters.UpPasteConveyorSpeed != null)
                {
                    SetNumericRange(this.numericUpDownConveyorSpeedValue,
                        containerMasters.UpPasteConveyorSpeed.UpPasteConveyorSppedMin, containerMasters.UpPasteConveyorSpeed.UpPasteConveyorSppedMax);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [コンテナ マスタ テーブルを使用する] がクリックされた時
        /// </summary>
        private void checkBoxUseContainerMasterTable_Click(object sender, EventArgs e)
        {
            // The master follows the check box at once, without waiting for settingsPrinter to
            // copy the controls back.
            if (this.mSettingContainMaster != null)
            {
                this.mSettingContainMaster.UseContainerMasterTable = this.checkBoxUseContainerMasterTable.Checked;
            }
        }
        #endregion

        #region フォーム
        /// <summary>
        /// フォームを閉じる時。設定は [OK] (buttonOK_Click) で書き込まれ、閉じるときにすることはありません。
        /// </summary>
        private void BasicSettingsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        #endregion
    }
}
