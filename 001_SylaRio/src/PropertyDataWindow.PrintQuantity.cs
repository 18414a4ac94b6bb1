/*
 * Part of the property window. It relays single-value changes from the property dialogs as events,
 * and it handles the print-quantity group box of a layout. Each OnProperty... method builds a
 * fresh SetFontEventArgs or SetRelativePositionEventArgs, sets only the one value it concerns and
 * raises the matching event. GetBasePointYDot uses an event the other way, as a query whose
 * handler fills the answer in. For print quantity, VisiblePrint decides whether the group box
 * shows, and GroupBoxPrintOfNumberSetup loads its controls from the layout's
 * LayoutItemPrintQuantity. radioButtonPrintOfNumber_Click then writes the chosen data type back
 * and calls OnPropertyValueChanged and LoadProperty. Helper methods flatten a selection of items
 * and groups into layout items, and warn when a date item takes part in the condition table.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Projects;
using SylaRio.PropertyDataDialog;
using SylaRio.Events;
using SylaRio.Language;
using SylaRio.BarcodeWizard;
using WeifenLuo.WinFormsUI.Docking;
using System.Globalization;
using SylaRio.ProjectViews;
using DalleTro;
using SylaRio.CustomDataGrid;
using SylaRio.Properties;

namespace SylaRio
{
    public partial class PropertyDataWindow : DockContent, IMessageFilter,
                                              INotifyPropertyValueChanged,
                                              INotifyPropertyFontValueChanged,
                                              INotifyPropertyVerticalRelativePositionValueChanged
    {
        #region イベントハンドラー

        /// <summary>
        /// The event delegate is copied to a local first, so the null check and the call use the
        /// same snapshot of subscribers. Only LineFeedableChars is set; the other SetFontEventArgs
        /// members keep their default values.
        /// </summary>
        public void OnPropertyValueLineFeedableCharsChanged(string lineFeedableChars)
        {
            EventHandler<SetFontEventArgs> handler = SetLineFeedableChars;
            if (handler != null)
            {
                SetFontEventArgs e = new SetFontEventArgs();
                e.LineFeedableChars = lineFeedableChars;
                handler(this, e);
            }
        }

        /// <summary>
        /// Raises SetUseRectangleAdjust, the same event as
        /// OnPropertyValueFontUseRectangleAdjustChanged below, so subscribers cannot tell which of
        /// the two callbacks caused it.
        /// </summary>
        public void OnPropertyUseRectangleAdjustChanged(bool useRectangleAdjust)
        {
            EventHandler<SetFontEventArgs> handler = SetUseRectangleAdjust;
            if (handler != null)
            {
                SetFontEventArgs e = new SetFontEventArgs();
                e.UseRectangleAdjust = useRectangleAdjust;
                handler(this, e);
            }
        }

        /// <summary>
        /// Passes the decimal adjustment through unchanged; no range check is made here.
        /// </summary>
        public void OnPropertyRectangleAdjustChanged(decimal rectangleAdjust)
        {
            EventHandler<SetFontEventArgs> handler = SetRectangleAdjust;
            if (handler != null)
            {
                SetFontEventArgs e = new SetFontEventArgs();
                e.RectangleAdjust = rectangleAdjust;
                handler(this, e);
            }
        }

        public void OnPropertyMinimumNumberOfLinesChanged(int minimumNumberOfLines)
        {
            EventHandler<SetFontEventArgs> handler = SetMinimumNumberOfLines;
            if (handler != null)
            {
                SetFontEventArgs e = new SetFontEventArgs();
                e.MinimumNumberOfLines = minimumNumberOfLines;
                handler(this, e);
            }
        }

        /// <summary>
        /// If nothing has subscribed to SetPrintableOnlyWhenDump, the call does nothing.
        /// </summary>
        public void OnPropertyValueFontPrintableOnlyWhenDumpChanged(bool printableOnlyWhenDump)
        {
            EventHandler<SetFontEventArgs> handler = SetPrintableOnlyWhenDump;
            if (handler != null)
            {
                SetFontEventArgs e = new SetFontEventArgs();
                e.PrintableOnlyWhenDump = printableOnlyWhenDump;
                handler(this, e);
            }
        }

        public void OnPropertyValueFontUseRectangleAdjustChanged(bool useRectangleAdjust)
        {
            EventHandler<SetFontEventArgs> handler = SetUseRectangleAdjust;
            if (handler != null)
            {
                SetFontEventArgs e = new SetFontEventArgs();
                e.UseRectangleAdjust = useRectangleAdjust;
                handler(this, e);
            }
        }

        public void OnPropertyValueTextEditingForLorveVelCompatibilityChanged(bool textEditingForLorveVelCompatibility)
        {
            EventHandler<SetFontEventArgs> handler = SetTextEditingForLorveVelCompatibility;
            if (handler != null)
            {
                SetFontEventArgs e = new SetFontEventArgs();
                e.TextEditingForLorveVelCompatibility = textEditingForLorveVelCompatibility;
                handler(this, e);
            }
        }

        /// <summary>
        /// Works like the font relays but uses SetRelativePositionEventArgs, setting only
        /// IsSpecifyVerticalPositionAsRelativePosition.
        /// </summary>
        public void OnPropertyValueSpecifyVerticalPositionAsRelativePositionChanged(bool isRelativePosition)
        {
            EventHandler<SetRelativePositionEventArgs> handler = SetIsSpecifyVerticalPositionAsRelativePosition;
            if (handler != null)
            {
                SetRelativePositionEventArgs e = new SetRelativePositionEventArgs();
                e.IsSpecifyVerticalPositionAsRelativePosition = isRelativePosition;
                handler(this, e);
            }
        }

        /// <summary>
        /// The underlying object is passed by name as a string, not as an object reference.
        /// </summary>
        public void OnPropertyValueUnderlyingObjectChanged(string underlyingObjectName)
        {
            EventHandler<SetRelativePositionEventArgs> handler = SetUnderlyingObject;
            if (handler != null)
            {
                SetRelativePositionEventArgs e = new SetRelativePositionEventArgs();
                e.UnderlyingObject = underlyingObjectName;
                handler(this, e);
            }
        }

        public void OnPropertyRelativeValueChanged(decimal relativeValue)
        {
            EventHandler<SetRelativePositionEventArgs> handler = SetRelativeValue;
            if (handler != null)
            {
                SetRelativePositionEventArgs e = new SetRelativePositionEventArgs();
                e.RelativeValue = relativeValue;
                handler(this, e);
            }
        }


        /// <summary>
        /// Asks the subscribers for the base Y position in dots by raising
        /// GetSelectedItemsBasePointYDot and reading e.PositionY back after they return. With
        /// several subscribers, the multicast delegate runs them in order and the last write to
        /// PositionY wins. With none, the result is 0.
        /// </summary>
        public int GetBasePointYDot()
        {
            EventHandler<SetRelativePositionEventArgs> handler = GetSelectedItemsBasePointYDot;
            if (handler != null)
            {
                SetRelativePositionEventArgs e = new SetRelativePositionEventArgs();
                handler(this, e);
                return e.PositionY;
            }
            return 0;
        }

        /// <summary>
        /// Only acts for numericUpDownAddAndSubSequenceValue. At -1 with UpOrDown true, or at 1
        /// with UpOrDown false, the value is forced to 0. Any other value, and any other control
        /// that raises this event, is left unchanged.
        /// </summary>
        private void NumericUpDown_UpDown(object sender, ExtendedNumericUpDown.UpDownEventArgs e)
        {
            if (sender == numericUpDownAddAndSubSequenceValue)
            {
                if (numericUpDownAddAndSubSequenceValue.Value == -1 && e.UpOrDown)
                {
                    numericUpDownAddAndSubSequenceValue.Value = 0;
                }
                else if (numericUpDownAddAndSubSequenceValue.Value == 1 && !e.UpOrDown)
                {
                    numericUpDownAddAndSubSequenceValue.Value = 0;
                }
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 日付要素が条件テーブルで参照される設定になっているかどうかを判定
        /// </summary>
        private void CheckJudgmentRealtime(LayoutItemDateTime dateTime)
        {
            // 項目が条件テーブルで参照されているかどうか
            bool isItemReferencedCondition = false;
            // フィールドまたはスペシャルフィールドが条件テーブルで参照されているかどうか
            bool isFieldReferencedCondition = false;
            // 日付要素が条件テーブルで参照された場合に表示する警告メッセージ
            string warningMessage;

            // 日付要素（項目）が条件テーブル判定で参照されているかどうか
            foreach (LayoutConditionTableItem conditionTableItem in dateTime.LayoutFinder.Layout.GetConditionTable().Items)
            {
                // The first pass looks for the date item's own name among the condition table
                // field names. On a match, the warning is shown and the method returns without
                // checking the item's fields.
                if (conditionTableItem.FieldName.Equals(dateTime.Name))
                {
                    // 条件テーブル判定に参照されている為、Trueにおき、処理を抜ける
                    isItemReferencedCondition = true;
                    break;
                }
            }
            if (isItemReferencedCondition)
            {
                // 警告メッセージを表示し、処理を終了する
                warningMessage = String.Format(CultureInfo.InvariantCulture, MessageString.ConditionTableReferenceDateWarning);
                MessageBox.Show(warningMessage, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                return;
            }

            // 日付要素（項目）に設定される日付用フィールドまたは日付用スペシャルフィールドが条件テーブルで参照されているかどうか
            IList<LayoutItemSpecialField> dateTimeSpecialFields;
            if (dateTime == null)
            {
                dateTimeSpecialFields = new List<LayoutItemSpecialField>();
            }
            else
            {
                // The special fields of the date item are collected so that their destination
                // fields can be checked as well as the item's own.
                dateTimeSpecialFields = dateTime.SpecialFields;
            }

            // 日付用フィールドとそのスペシャルフィールドの差出先直接参照フィールドを統合
            List<LayoutItemField> dateTimeTargetFields = new List<LayoutItemField>();
            if (dateTime != null)
            {
                // The target list holds the item's direct data-destination fields followed by
                // those of each special field. No duplicates are removed, so one field can be
                // compared more than once.
                IList<LayoutItemField> dateTimeFields = dateTime.GetDataDestinationDirectFields();
                dateTimeTargetFields.AddRange(dateTimeFields);
            }
            foreach (LayoutItemSpecialField dateTimeSpecialField in dateTimeSpecialFields)
            {
                IList<LayoutItemField> dateTimeSpecialFieldUnderlyingFields = dateTimeSpecialField.GetDataDestinationDirectFields();
                dateTimeTargetFields.AddRange(dateTimeSpecialFieldUnderlyingFields);
            }

            // 上記「dateTimeTargetFields」に格納された日付用フィールドとスペシャルフィールドの
            // それぞれの差出先フィールド（直接、間接、逆参照あり、逆参照なし）でループし、条件テーブル判定で参照されているかどうか
            foreach (LayoutItemField dateTimeTargetField in dateTimeTargetFields)
            {
                // The condition table is fetched again for each target field. The inner break
                // stops at the first matching table entry for that field.
                foreach (LayoutConditionTableItem conditionTableItem in dateTime.LayoutFinder.Layout.GetConditionTable().Items)
                {
                    if (conditionTableItem.FieldName.Equals(dateTimeTargetField.Name))
                    {
                        // 条件テーブル判定に参照されている為、Trueにおき、処理を抜ける
                        isFieldReferencedCondition = true;
                        break;
                    }
                }
                if (isFieldReferencedCondition)
                {
                    // 警告メッセージを表示し、ループを抜ける
                    warningMessage = String.Format(CultureInfo.InvariantCulture, MessageString.ConditionTableReferenceDateWarning);
                    MessageBox.Show(warningMessage, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    // Leaving the outer loop after the first hit means at most one warning appears
                    // per call. Example: item "D1" is not in the table but its field "F2" is, so
                    // exactly one warning is shown.
                    break;
                }
            }

            // No result is returned; the warning box is the only visible effect of this check.
            return;
        }


        /// <summary>
        /// Flattens a mixed selection into plain layout items. A LayoutItem is added as is, and a
        /// LayoutGroup is expanded through AllLayoutItems. Any other ILayoutLocatedItem is skipped.
        /// A null argument gives an empty list. Order follows the selection, and no duplicates are
        /// removed.
        /// </summary>
        List<LayoutItem> GetSelectedLayoutItems(List<ILayoutLocatedItem> selectedLayoutItems)
        {
            List<LayoutItem> layoutItems = new List<LayoutItem>();
            if (selectedLayoutItems != null)
            {
                foreach (ILayoutLocatedItem selectedLayoutItem in selectedLayoutItems)
                {
                    if (selectedLayoutItem is LayoutItem)
                    {
                        layoutItems.Add(selectedLayoutItem as LayoutItem);
                    }
                    else if (selectedLayoutItem is LayoutGroup)
                    {
                        foreach (LayoutItem layoutItem in (selectedLayoutItem as LayoutGroup).AllLayoutItems)
                        {
                            layoutItems.Add(layoutItem);
                        }
                    }
                }
            }
            return layoutItems;
        }


        /// <summary>
        /// Keeps only the LayoutItemField entries whose IsEnabledFontNameForGui is true, in input
        /// order. Unlike GetSelectedLayoutItems, it has no null guard, so the argument must be
        /// non-null.
        /// </summary>
        private IList<LayoutItemField> GetSelectedFieldsHavingFont(IList<LayoutItem> selectedLayoutItems)
        {
            List<LayoutItemField> resultLayoutItems = new List<LayoutItemField>();
            LayoutItemField layoutItemField;
            foreach (LayoutItem layoutItem in selectedLayoutItems)
            {
                layoutItemField = layoutItem as LayoutItemField;
                if (layoutItemField != null)
                {
                    if (layoutItemField.IsEnabledFontNameForGui)
                    {
                        resultLayoutItems.Add(layoutItemField);
                    }
                }
            }
            return resultLayoutItems;
        }

        #endregion

        #region ボタン ドロップダウンリスト イベントハンドラー

        /// <summary>
        /// Opens the print-count range dialog only when the current object is a ProjectLayout whose
        /// print quantity exists and has DataType Input. Every other case returns without doing
        /// anything.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            object selectedObject = CurrentObject;
            if (selectedObject == null || !(selectedObject is ProjectLayout))
            {
                return;
            }
            var project = selectedObject as ProjectLayout;

            LayoutItemPrintQuantity printQuantity = project.GetLayout().ItemPrintQuantity;
            if (printQuantity == null)
            {
                return;
            }
            try
            {
                if (printQuantity.DataType == DataTypes.Input)
                {
                    using (NumberOfPrintInputRangeDialog npd = new NumberOfPrintInputRangeDialog(printQuantity, this))
                    {
                        // mModalForm points at the dialog while it is shown, and is cleared both
                        // after ShowDialog and in the finally block. That way it ends up null even
                        // if the dialog throws.
                        mModalForm = npd;
                        npd.ShowDialog();
                        mModalForm = null;
                    }
                    return;
                }
            }
            catch (Exception ee)
            {
                // Any exception from building or showing the dialog is reported as a warning
                // rather than propagated.
                MessageBox.Show(ee.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                mModalForm = null;
            }
            return;
        }

   
        private void radioButtonPrintOfNumber_Click(object sender, EventArgs e)
        {
            try
            {
                // Clicks raised while data is being loaded are ignored, so loading the controls
                // does not write values back into the model.
                if (mDataLoading)
                {
                    return;
                }
                object selectedObject = CurrentObject;
                if (selectedObject == null || !(selectedObject is ProjectLayout))
                {
                    return;
                }
                var project = selectedObject as ProjectLayout;

                LayoutItemPrintQuantity printQuantity = project.GetLayout().ItemPrintQuantity;

                // While activating, the controls are only set from the stored DataType and nothing
                // is written to the model. Otherwise the radio buttons are read and their choice
                // is written to printQuantity.DataType.
                if (mActivating)
                {
                    // 既に格納されているタイプにより各コントロールの状態を設定する
                    switch (printQuantity.DataType)
                    {
                        // Input: the count box and detail button are enabled, and the reference
                        // combo is disabled.
                        case DataTypes.Input:
                            numericUpDown1.Enabled = true;
                            buttonPrintDetail.Enabled = true;
                            comboBoxPrintReference.Enabled = false;
                            radioButtonPrintInput.Checked = true;
                            break;
                        case DataTypes.Text:
                            numericUpDown1.Enabled = false;
                            buttonPrintDetail.Enabled = true;
                            comboBoxPrintReference.Enabled = false;
                            radioButtonPrintFixed.Checked = true;
                            break;
                        // Reference: only the reference combo is enabled; the count box and detail
                        // button are disabled.
                        case DataTypes.Reference:
                            numericUpDown1.Enabled = false;
                            buttonPrintDetail.Enabled = false;
                            comboBoxPrintReference.Enabled = true;
                            radioButtonPrintReference.Checked = true;
                            break;
                        // An unrecognised type clears all three radio buttons and disables the
                        // detail button. The count box and reference combo keep their current
                        // state.
                        default:
                            radioButtonPrintInput.Checked = false;
                            radioButtonPrintFixed.Checked = false;
                            radioButtonPrintReference.Checked = false;
                            buttonPrintDetail.Enabled = false;
                            break;
                    }
                }
                else
                {
                    // ダイアログ操作時のRadioButtonチェック状態により、処理を切り替える
                    if (radioButtonPrintInput.Checked)
                    {
                        // チェック状態が印刷部数タイプ：入力であれば
                        numericUpDown1.Enabled = true;
                        buttonPrintDetail.Enabled = true;
                        comboBoxPrintReference.Enabled = false;
                        printQuantity.DataType = DataTypes.Input;
                    }
                    else if (radioButtonPrintFixed.Checked)
                    {
                        // チェック状態が印刷部数タイプ：固定であれば
                        numericUpDown1.Enabled = false;
                        buttonPrintDetail.Enabled = true;
                        comboBoxPrintReference.Enabled = false;
                        printQuantity.DataType = DataTypes.Text;
                    }
                    else if (radioButtonPrintReference.Checked)
                    {
                        // チェック状態が印刷部数タイプ：参照であれば
                        numericUpDown1.Enabled = false;
                        buttonPrintDetail.Enabled = true;
                        comboBoxPrintReference.Enabled = true;
                        // In this branch, the Reference choice leaves the detail button enabled
                        // along with the reference combo.
                        printQuantity.DataType = DataTypes.Reference;
                    }
                }
                // Listeners are notified before the panel is reloaded, so LoadProperty shows the
                // state after the change.
                OnPropertyValueChanged();
                LoadProperty();
            }
            catch (Exception ex)
            {
                // On any exception, the message is shown as a warning and the panel is still
                // reloaded, so the controls return to what the model holds.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
        }

        /// <summary>
        /// Fills the print-quantity controls from the current layout's LayoutItemPrintQuantity. It
        /// returns early if the current object is not a ProjectLayout or has no print quantity. The
        /// data type is read before any control is touched, and the switch after the try block uses
        /// that saved value.
        /// </summary>
        private void GroupBoxPrintOfNumberSetup()
        {
            object selectedObject = CurrentObject;
            if (selectedObject == null || !(selectedObject is ProjectLayout))
            {
                return;
            }
            var project = selectedObject as ProjectLayout;

            LayoutItemPrintQuantity printQuantity = project.GetLayout().ItemPrintQuantity;
            if (printQuantity == null)
            {
                return;
            }

            // 変更前のデータタイプを保持しておく
            DataTypes currentDataType = printQuantity.DataType;

            // Receives the copy count parsed from the stored text; it stays 0 if parsing fails.
            int playoutPrintCopies = 0;
            try
            {
                if (printQuantity != null)
                {
                    numericUpDown1.Enabled = printQuantity.IsEnabledText;

                    // Example: Text "3" sets Value to 3 and shows "3". Text "" or "abc" fails
                    // TryParse, so Value becomes 0 and the box shows an empty string. A parsed
                    // value outside the control's Minimum..Maximum makes the Value setter throw,
                    // and the catch below reports it.
                    if (Int32.TryParse(printQuantity.Text, out playoutPrintCopies))
                    {
                        numericUpDown1.Value = playoutPrintCopies;
                        numericUpDown1.Text = printQuantity.Text;
                    }
                    else
                    {
                        numericUpDown1.Value = 0;
                        numericUpDown1.Text = "";
                    }
                    checkBoxPrintDataSet.Enabled = printQuantity.IsEnabledDataSet;
                    checkBoxPrintDataSet.Checked = printQuantity.DataSet;
                    comboBoxDataSetLayout.Enabled = printQuantity.IsEnabledPresetTableDefinitionName;
                    // The combo is filled from the helper for the PresetTableDefinitionName
                    // property; the "add new" entry is appended after that, so it is always last.
                    ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxDataSetLayout, printQuantity, "PresetTableDefinitionName", Site, printQuantity.PresetTableDefinitionName, false);
                    comboBoxDataSetLayout.Items.Add(Strings.PresetTableDefinitionAddNew);
                    comboBoxDataSetLayout.SelectedText = printQuantity.PresetTableDefinitionName;
                    comboBoxPrintReference.Enabled = printQuantity.IsEnabledReferenceFieldName;
                    // The reference combo is filled the same way for ReferenceFieldName, without
                    // an extra entry.
                    ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxPrintReference, printQuantity, "ReferenceFieldName", Site, printQuantity.ReferenceFieldName, false);
                    comboBoxPrintReference.SelectedText = printQuantity.ReferenceFieldName;
                }
            }
            catch (Exception ex)
            {
                // A load failure is shown as an error, but the method continues to the switch
                // below, which still sets the radio buttons and enabled states.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // 変更前のデータタイプにより各コントロールの状態を設定する
            switch (currentDataType)
            {
                // These Enabled settings override the ones set from IsEnabledText and
                // IsEnabledReferenceFieldName inside the try block. Input enables the count box
                // and detail button.
                case DataTypes.Input:
                    radioButtonPrintInput.Checked = true;
                    numericUpDown1.Enabled = true;
                    buttonPrintDetail.Enabled = true;
                    comboBoxPrintReference.Enabled = false;
                    break;
                // Text (fixed) enables the count box and disables the detail button and reference
                // combo.
                case DataTypes.Text:
                    radioButtonPrintFixed.Checked = true;
                    numericUpDown1.Enabled = true;
                    buttonPrintDetail.Enabled = false;
                    comboBoxPrintReference.Enabled = false;
                    break;
                // Reference enables only the reference combo.
                case DataTypes.Reference:
                    radioButtonPrintReference.Checked = true;
                    numericUpDown1.Enabled = false;
                    buttonPrintDetail.Enabled = false;
                    comboBoxPrintReference.Enabled = true;
                    break;
                default: break;
            }
            // データセットチェックコントロールの有効無効状態設定、現在設定値の反映
            checkBoxPrintDataSet.Enabled = printQuantity.IsEnabledDataSet;
            // Together with the line above, this sets the data-set checkbox again outside the try
            // block, so it reflects the model even when loading the combo boxes threw.
            checkBoxPrintDataSet.Checked = printQuantity.DataSet;
        }

        /// <summary>
        /// 印刷部数表示設定
        /// </summary>
        /// <param name="selectedObject"></param>
        private void VisiblePrint(object selectedObject)
        {
            // The group box is shown only for a ProjectTemplate or ProjectLayout whose project's
            // input device format allows print-quantity editing. Every other object, including
            // null (for which each "is" test is false), hides it.
            if (selectedObject is ProjectTemplate)
            {
                if (((ProjectTemplate)selectedObject).ProjectFinder.InputDeviceInfo.FormatInfo.EnablePrintQuantityEditMenu)
                {
                    groupBoxPrintOfNumber.Visible = true;
                }
                else
                {
                    groupBoxPrintOfNumber.Visible = false;
                }
            }
            else if (selectedObject is ProjectLayout)
            {
                if (((ProjectLayout)selectedObject).ProjectFinder.InputDeviceInfo.FormatInfo.EnablePrintQuantityEditMenu)
                {
                    groupBoxPrintOfNumber.Visible = true;
                }
                else
                {
                    groupBoxPrintOfNumber.Visible = false;
                }
            }
            else if (selectedObject is ProjectTable)
            {
                // Tables, external characters and graphics are listed separately but end up the
                // same as the final else: hidden.
                groupBoxPrintOfNumber.Visible = false;
            }
            else if (selectedObject is ProjectExChar)
            {
                groupBoxPrintOfNumber.Visible = false;
            }
            else if (selectedObject is ProjectGraphic)
            {
                groupBoxPrintOfNumber.Visible = false;
            }
            else
            {
                groupBoxPrintOfNumber.Visible = false;
            }
        }
        #endregion

    }
}
