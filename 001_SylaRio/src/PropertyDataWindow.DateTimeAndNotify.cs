/*
 * Fills the property window's controls for command-field and date-time layout items, and raises
 * the window's change-notification events. Each Setup method reads CurrentObject and casts it with
 * as. When the current object is of another type, the method does nothing. Otherwise it copies
 * each model flag into a control's Enabled, Checked or Value state, and builds combo box lists
 * through ComboBoxListHelper.CreateItemComboBoxProperty. Any exception inside a Setup method is
 * shown in an error message box titled with Settings.Default.ApplicationTitle and is not rethrown,
 * so controls set before the failure keep their new state. Each On... method raises one event with
 * this as sender and does nothing when no handler is attached.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using WeifenLuo.WinFormsUI.Docking;
using DalleTro.Files;
using DalleTro.Elements;
using DalleTro.Projects;

using SylaRio.Language;
using SylaRio.Properties;
using SylaRio.PropertyDataDialog;
using SylaRio.Events;

namespace SylaRio {
    public partial class PropertyDataWindow : DockContent, IMessageFilter,
        INotifyPropertyValueChanged,
        INotifyPropertyFontValueChanged,
        INotifyPropertyVerticalRelativePositionValueChanged {
        #region GroupBox[Output] CommandField Methods

        /// <summary>
        /// Refreshes the output controls when CurrentObject is a LayoutItemCommandField. For any
        /// other object, including null, the as-cast gives null and no control is touched.
        /// </summary>
        private void GroupBoxOutputCommandFieldSetup() {
            try {
                LayoutItemCommandField commandField = CurrentObject as LayoutItemCommandField;
                if(commandField != null) {
                    this.checkBoxAddPositionCommand.Enabled = commandField.IsEnabledAddPosition;
                    this.checkBoxAddPositionCommand.Checked = commandField.AddPosition;

                    checkBoxPrintableCommandField.Enabled = commandField.IsEnabledPrintable;
                    // Inverted: the box is checked when Printable is false, so reading the box
                    // back as a Printable value needs the same negation.
                    checkBoxPrintableCommandField.Checked = !commandField.Printable;

                    this.cmbSendTiming.Enabled = commandField.IsEnabledSendTiming;
                    // Rebuilds the cmbSendTiming list from the item's SendTiming property through
                    // the shared helper, passing the property name, Site and the current
                    // SendTiming value.
                    ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbSendTiming, commandField, "SendTiming", Site, commandField.SendTiming, true);
                }
            } catch(Exception ex) {
                // The error is only reported. Controls already updated above keep their new
                // values, and the rest keep whatever they showed before.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region GroupBox[Input Method] DateTime Methods

        /// <summary>
        /// [日時]の[追加値指定方法]を更新します。
        /// </summary>
        private void GroupBoxInputMethodDateTimeSetup() {
            try {
                LayoutItemDateTime date = CurrentObject as LayoutItemDateTime;
                if(date != null) {
                    // Both radio buttons share IsEnabledAllowToAdd and take opposite Checked
                    // values from AllowToAdd, so exactly one of the pair is checked.
                    this.radioButtonNotAddDateTime.Enabled = date.IsEnabledAllowToAdd;
                    this.radioButtonNotAddDateTime.Checked = !date.AllowToAdd;

                    this.radioButtonAddDateTime.Enabled = date.IsEnabledAllowToAdd;
                    this.radioButtonAddDateTime.Checked = date.AllowToAdd;

                    this.numericUpDownAdditionalValue.Enabled = date.IsEnabledAddValue;
                    // Minimum is lowered to the current AddValue when that is below AddValueMin,
                    // so assigning Value below does not throw ArgumentOutOfRangeException. For
                    // example, AddValue -3 with AddValueMin 0 gives Minimum -3. Minimum and
                    // Maximum are set before Value for the same reason.
                    this.numericUpDownAdditionalValue.Minimum = Math.Min(date.AddValue, date.AddValueMin);
                    this.numericUpDownAdditionalValue.Maximum = date.AddValueMax;
                    this.numericUpDownAdditionalValue.Value = date.AddValue;

                    this.comboBoxAdditionalType.Enabled = date.IsEnabledAddIntervalForGui;
                    // The interval is read once and used both to fill the combo box and to choose
                    // the tooltip.
                    var dateTimeAddIntervalType = date.AddIntervalForGui;
                    ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxAdditionalType, date, "AddIntervalForGui", Site, dateTimeAddIntervalType, false);
                    // Only the OrdinalDay interval gets the explanatory tooltip. Passing null for
                    // any other interval removes a tooltip left from an earlier refresh.
                    if(dateTimeAddIntervalType == DateTimeAddIntervalTypes.OrdinalDay) {
                        this.toolTip.SetToolTip(comboBoxAdditionalType, Strings.DateTimeAdditionalIntervalOrdinalDayDescription);
                    } else {
                        this.toolTip.SetToolTip(comboBoxAdditionalType, null);
                    }

                    checkBoxChangeAtPrintingDateTime.Enabled = date.IsEnabledInputAddValue;
                    checkBoxChangeAtPrintingDateTime.Checked = date.InputAddValue;

                    checkBoxDataSetDateTime.Enabled = date.IsEnabledDataSet;
                    checkBoxDataSetDateTime.Checked = date.DataSet;

                    // The detail button follows IsEnabledAllowSeparatelyPrinting only, and it has
                    // no checked state to copy.
                    buttonInputDetailDateTime.Enabled = date.IsEnabledAllowSeparatelyPrinting;
                }
            } catch(Exception ex) {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [日時]のGroupBoxを更新します。
        /// </summary>
        private void GroupBoxInputMethodDateTimeAddValueReferenceSetup() {
            // Refreshes the add-value-reference version of the date-time input panel. It uses its
            // own set of controls with the same add/interval rules as
            // GroupBoxInputMethodDateTimeSetup, then adds the choice of reference source.
            try {
                LayoutItemDateTime date = CurrentObject as LayoutItemDateTime;
                if(date != null) {
                    radioButtonNotAddAddValueReference.Enabled = date.IsEnabledAllowToAdd;
                    radioButtonNotAddAddValueReference.Checked = !date.AllowToAdd;

                    radioButtonAddAddValueReference.Enabled = date.IsEnabledAllowToAdd;
                    radioButtonAddAddValueReference.Checked = date.AllowToAdd;

                    this.numericUpDownAdditionalValueAddValueReference.Enabled = date.IsEnabledAddValue;
                    // Same widening as in the plain panel: Minimum takes the smaller of AddValue
                    // and AddValueMin, so the Value assignment stays in range on the low side.
                    this.numericUpDownAdditionalValueAddValueReference.Minimum = Math.Min(date.AddValue, date.AddValueMin);
                    this.numericUpDownAdditionalValueAddValueReference.Maximum = date.AddValueMax;
                    this.numericUpDownAdditionalValueAddValueReference.Value = date.AddValue;

                    this.comboBoxAdditionalTypeAddValueReference.Enabled = date.IsEnabledAddIntervalForGui;
                    var dateTimeAddIntervalType = date.AddIntervalForGui;
                    ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxAdditionalTypeAddValueReference, date, "AddIntervalForGui", Site, dateTimeAddIntervalType, false);
                    // Same tooltip rule as the plain panel, applied to this panel's own interval
                    // combo box.
                    if(dateTimeAddIntervalType == DateTimeAddIntervalTypes.OrdinalDay) {
                        this.toolTip.SetToolTip(comboBoxAdditionalTypeAddValueReference, Strings.DateTimeAdditionalIntervalOrdinalDayDescription);
                    } else {
                        this.toolTip.SetToolTip(comboBoxAdditionalTypeAddValueReference, null);
                    }

                    // The reference checkbox is enabled if either source may be used, and checked
                    // if either source is active. For example, DataSet false and
                    // AddValueFieldReference true gives an enabled-or-not box that is checked.
                    var enableDataSelect = date.IsEnabledDataSet || date.IsEnabledAddValueFieldReferenceForGui;
                    var enableGroup = date.DataSet || date.AddValueFieldReference;
                    this.checkBoxAddValueReference.Enabled = enableDataSelect;
                    this.checkBoxAddValueReference.Checked = enableGroup;

                    // Each source radio button is usable only while its own source is allowed and
                    // the group is on. Its Checked state comes from the ...ForGui properties, not
                    // from DataSet or AddValueFieldReference directly.
                    this.radioButtonAddValueDataSetReference.Enabled = date.IsEnabledDataSet && enableGroup;
                    this.radioButtonAddValueDataSetReference.Checked = date.DataSetForGui;

                    this.radioButtonAddValueFieldReference.Enabled = date.IsEnabledAddValueFieldReferenceForGui && enableGroup;
                    this.radioButtonAddValueFieldReference.Checked = date.AddValueFieldReferenceForGui;

                    // DataSet is tested first, so when both DataSet and AddValueFieldReference are
                    // true, the combo box lists preset table definitions.
                    if(date.DataSet) {
                        // 日付型データセット参照。
                        this.comboBoxAddValueReferenceItem.Enabled = date.IsEnabledPresetTableDefinitionName;
                        ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxAddValueReferenceItem, date, "PresetTableDefinitionName", Site, date.PresetTableDefinitionName, false);
                        // The Strings.PresetTableDefinitionAddNew entry is appended after the
                        // helper has built the list, so it is the last item. The field-reference
                        // branch adds no such entry.
                        this.comboBoxAddValueReferenceItem.Items.Add(Strings.PresetTableDefinitionAddNew);
                        this.comboBoxAddValueReferenceItem.SelectedText = date.PresetTableDefinitionName;
                    } else if(date.AddValueFieldReference) {
                        // 日付型項目参照。
                        this.comboBoxAddValueReferenceItem.Enabled = date.IsEnabledAddValueReferenceFieldName;
                        ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxAddValueReferenceItem, date, "AddValueReferenceFieldName", Site, date.AddValueReferenceFieldName, false);
                        this.comboBoxAddValueReferenceItem.SelectedText = date.AddValueReferenceFieldName;
                    } else {
                        // With no reference source, the combo box is disabled and emptied so names
                        // from an earlier item do not remain.
                        this.comboBoxAddValueReferenceItem.Enabled = false;
                        this.comboBoxAddValueReferenceItem.Items.Clear();
                    }

                    checkBoxChangeAtPrintingDateTimeAddValueReference.Enabled = date.IsEnabledInputAddValue;
                    checkBoxChangeAtPrintingDateTimeAddValueReference.Checked = date.InputAddValue;

                    // Unlike the plain date-time panel, this detail button is also enabled
                    // whenever a field reference is active, even if
                    // IsEnabledAllowSeparatelyPrinting is false.
                    buttonInputDetailDateTimeAddValueReference.Enabled = date.AddValueFieldReference || date.IsEnabledAllowSeparatelyPrinting;
                }
            } catch(Exception ex) {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Refreshes the display group for a date-time item. For font height and width it chooses
        /// between the Pt and PtTimes properties: the choice depends on Settings.Default.ToolType
        /// and, for ELabeDesigner, on the parent frame's UsePt flag.
        /// </summary>
        private void GroupBoxDisplayDateTimeSetup() {
            try {
                LayoutItemDateTime date = CurrentObject as LayoutItemDateTime;
                if(date != null) {

                    //フォント名
                    ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxFontNameDateTime, date, "FontNameForGui", Site, date.FontNameForGui, false);
                    //フォント高さ
                    this.comboBoxFontHeightDateTime.Enabled = date.IsEnabledFontHeightPt;
                    // FITool and BarlabeTempoTool always use FontHeightPtTimes and its unit label.
                    // ELabeDesigner decides by UsePt. Any other tool type uses FontHeightPt and
                    // leaves labelFontHeightUnitDateTime unchanged.
                    switch(Settings.Default.ToolType) {
                        case ToolTypes.FITool:
                        case ToolTypes.BarlabeTempoTool:
                            ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxFontHeightDateTime, date, "FontHeightPtTimes", Site, date.FontHeightPtTimes, false);
                            this.labelFontHeightUnitDateTime.Text = date.FontSizeUnitPtTimes;
                            break;
                        case ToolTypes.ELabeDesigner:
                            // The cast expects the window's ParentForm to be an MdiMainFrame. If
                            // it is not, or ParentForm is null, the exception is caught below and
                            // shown, and the controls after this point are not refreshed.
                            var mdiParent = (MdiMainFrame)this.ParentForm;
                            if(mdiParent.UsePt) {
                                ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxFontHeightDateTime, date, "FontHeightPt", Site, date.FontHeightPt, false);
                                this.labelFontHeightUnitDateTime.Text = date.FontSizeUnitPt;
                            } else {
                                ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxFontHeightDateTime, date, "FontHeightPtTimes", Site, date.FontHeightPtTimes, false);
                                this.labelFontHeightUnitDateTime.Text = date.FontSizeUnitPtTimes;
                            }
                            break;
                        default:
                            ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxFontHeightDateTime, date, "FontHeightPt", Site, date.FontHeightPt, false);
                            break;
                    }

                    //フォント幅
                    this.comboBoxFontWidthDateTime.Enabled = date.IsEnabledFontWidthPt;
                    // The width follows the same tool-type choice as the height above, but with
                    // the width properties and labelFontWidthUnitDateTime. The helper's last
                    // argument here is true, where the height calls pass false.
                    switch(Settings.Default.ToolType) {
                        case ToolTypes.FITool:
                        case ToolTypes.BarlabeTempoTool:
                            ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxFontWidthDateTime, date, "FontWidthPtTimes", Site, date.FontWidthPtTimes, true);
                            this.labelFontWidthUnitDateTime.Text = date.FontSizeUnitPtTimes;
                            break;
                        case ToolTypes.ELabeDesigner:
                            var mdiParent = (MdiMainFrame)this.ParentForm;
                            if(mdiParent.UsePt) {
                                ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxFontWidthDateTime, date, "FontWidthPt", Site, date.FontWidthPt, true);
                                this.labelFontWidthUnitDateTime.Text = date.FontSizeUnitPt;
                            } else {
                                ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxFontWidthDateTime, date, "FontWidthPtTimes", Site, date.FontWidthPtTimes, true);
                                this.labelFontWidthUnitDateTime.Text = date.FontSizeUnitPtTimes;
                            }
                            break;
                        default:
                            // As with the height, the default tool type uses the Pt property and
                            // does not set the width unit label.
                            ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxFontWidthDateTime, date, "FontWidthPt", Site, date.FontWidthPt, true);
                            break;
                    }

                    //フォントピッチ
                    this.numericUpDownFontPitchDateTime.Enabled = date.IsEnabledCharPitch;
                    // 1文字分の幅[Pt]
                    decimal minCharPitch = date.CharPitchPt;
                    // minCharPitch holds the item's current CharPitchPt. The range is widened to
                    // include it so the Value assignment cannot fall outside. For example, pitch
                    // 12.5 with CharPitchPtMin 1 and CharPitchPtMax 10 gives Minimum 1 and Maximum
                    // 12.5.
                    this.numericUpDownFontPitchDateTime.Minimum = Math.Min(date.CharPitchPtMin, minCharPitch);
                    this.numericUpDownFontPitchDateTime.Maximum = Math.Max(date.CharPitchPtMax, minCharPitch);
                    this.numericUpDownFontPitchDateTime.Value = minCharPitch;

                    comboBoxDateFormat.Enabled = date.IsEnabledDateFormatForGui;
                    ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxDateFormat, date, "DateFormatForGui", Site, date.DateFormatForGui, false);
                    // Text is assigned after the helper builds the list, so the box shows
                    // DateFormatForGui.ToString() as its final text.
                    comboBoxDateFormat.Text = date.DateFormatForGui.ToString();

                    // 時刻の書式。
                    comboBoxTimeFormat.Enabled = date.IsEnabledTimeFormatForGui;
                    ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxTimeFormat, date, "TimeFormatForGui", Site, date.TimeFormatForGui, false);
                    // The time format follows the same order: build the list first, then set Text
                    // to TimeFormatForGui.ToString().
                    comboBoxTimeFormat.Text = date.TimeFormatForGui.ToString();

                    // 年月日と時分秒の間の文字列。
                    textBoxDateTimeDelimiter.Enabled = date.IsEnabledDateTimeDelimiter;
                    textBoxDateTimeDelimiter.Text = date.DateTimeDelimiter;

                    // For vertical text, all four alignment buttons get the V image and tooltip
                    // variants. For horizontal text, they get the plain ones. The images and
                    // tooltips are replaced on every refresh.
                    if(date.FontVertical) {
                        // 縦字
                        this.checkBoxAlignLeftDateTime.Image = Resources.ToolAlignmentLeftV;
                        this.checkBoxAlignCenterDateTime.Image = Resources.ToolAlignmentCenterV;
                        this.checkBoxAlignRightDateTime.Image = Resources.ToolAlignmentRightV;
                        this.checkBoxAlignEvenDateTime.Image = Resources.ToolAlignmentEvenV;
                        this.toolTip.SetToolTip(this.checkBoxAlignLeftDateTime, mToolTipJustifyLeftV);
                        this.toolTip.SetToolTip(this.checkBoxAlignCenterDateTime, mToolTipJustifyHorizontalCenterV);
                        this.toolTip.SetToolTip(this.checkBoxAlignRightDateTime, mToolTipJustifyRightV);
                        this.toolTip.SetToolTip(this.checkBoxAlignEvenDateTime, mToolTipJustifyEvenV);
                    } else {
                        // 横字
                        this.checkBoxAlignLeftDateTime.Image = Resources.ToolAlignmentLeft;
                        this.checkBoxAlignCenterDateTime.Image = Resources.ToolAlignmentCenter;
                        this.checkBoxAlignRightDateTime.Image = Resources.ToolAlignmentRight;
                        this.checkBoxAlignEvenDateTime.Image = Resources.ToolAlignmentEven;
                        this.toolTip.SetToolTip(this.checkBoxAlignLeftDateTime, mToolTipJustifyLeft);
                        this.toolTip.SetToolTip(this.checkBoxAlignCenterDateTime, mToolTipJustifyHorizontalCenter);
                        this.toolTip.SetToolTip(this.checkBoxAlignRightDateTime, mToolTipJustifyRight);
                        this.toolTip.SetToolTip(this.checkBoxAlignEvenDateTime, mToolTipJustifyEven);
                    }
                    this.checkBoxAlignLeftDateTime.Enabled = date.IsEnabledHorizontalAlignmentForGuiLeft;
                    this.checkBoxAlignCenterDateTime.Enabled = date.IsEnabledHorizontalAlignmentForGuiCenter;
                    this.checkBoxAlignRightDateTime.Enabled = date.IsEnabledHorizontalAlignmentForGuiRight;
                    this.checkBoxAlignEvenDateTime.Enabled = date.IsEnabledHorizontalAlignmentForGuiEven;
                    // isEnabled is true when at least one alignment button is enabled. When all
                    // four are disabled, none is checked, whatever HorizontalAlignmentForGui
                    // holds.
                    var isEnabled = false;
                    isEnabled |= this.checkBoxAlignLeftDateTime.Enabled;
                    isEnabled |= this.checkBoxAlignCenterDateTime.Enabled;
                    isEnabled |= this.checkBoxAlignRightDateTime.Enabled;
                    isEnabled |= this.checkBoxAlignEvenDateTime.Enabled;
                    var alignmentType = date.HorizontalAlignmentForGui;
                    // At most one button ends up checked, because each compares against a
                    // different alignment value. A disabled button can still be checked: alignment
                    // Center with only Left enabled checks the disabled Center button.
                    this.checkBoxAlignLeftDateTime.Checked = (isEnabled && (alignmentType == HorizontalAlignmentTypes.Left));
                    this.checkBoxAlignCenterDateTime.Checked = (isEnabled && (alignmentType == HorizontalAlignmentTypes.Center));
                    this.checkBoxAlignRightDateTime.Checked = (isEnabled && (alignmentType == HorizontalAlignmentTypes.Right));
                    this.checkBoxAlignEvenDateTime.Checked = (isEnabled && (alignmentType == HorizontalAlignmentTypes.Even));

                    // 反転
                    checkBoxReverseDateTime.Enabled = date.IsEnabledReverse;
                    // Reverse is copied without inversion, unlike the printable box below.
                    checkBoxReverseDateTime.Checked = date.Reverse;

                    // 印字する
                    checkBoxPrintableDateTime.Enabled = date.IsEnabledPrintable;
                    // Inverted like the command-field box: the box is checked when the date-time
                    // item's Printable is false.
                    checkBoxPrintableDateTime.Checked = !date.Printable;

                    //その他のボタンの活性化
                    buttonUserDefine.Enabled = (date.IsEnabledUserDefinedDateFormat || date.IsEnabledUserDefinedTimeFormat);
                }
            } catch(Exception ex) {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// [日時]の[日時設定]を更新します。
        /// </summary>
        private void GroupBoxDateTimeSettingsSetup() {
            // リアルタイムデータの印字
            // 日時選択印字データ設定
            try {
                LayoutItemDateTime date = CurrentObject as LayoutItemDateTime;
                if(date != null) {
                    // The three checkboxes take Enabled and Checked directly from the item's
                    // flags, with no inversion and no dependency on each other.
                    checkBoxRealTimePrinting.Enabled = date.IsEnabledRealTimeData;
                    checkBoxRealTimePrinting.Checked = date.RealTimeData;

                    checkBoxShowAtPrinting.Enabled = date.IsEnabledDisplayBeforePrinting;
                    checkBoxShowAtPrinting.Checked = date.DisplayBeforePrinting;

                    checkBoxAllowToRefer.Enabled = date.IsEnabledAllowToRefer;
                    checkBoxAllowToRefer.Checked = date.AllowToRefer;
                }
            } catch(Exception ex) {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Proccess and Method

        /// <summary>
        /// 対象となるコンポーネントを再帰的に取得します。
        /// </summary>
        /// <param name="control">対象のコンポーネント。</param>
        /// <returns>取得した対象となるコンポーネントの一覧。</returns>
        private static IList<Control> GetDescendants(Control control) {
            // Walks the control tree depth first. Each child is added before its own descendants,
            // and the control passed in is not included. For example, a form holding a group box
            // with two checkboxes yields groupBox, checkBox1, checkBox2. A control with no
            // children gives an empty list.
            var descendants = new List<Control>();
            foreach(Control child in control.Controls) {
                descendants.Add(child);
                // The recursion goes one level deeper for each level of nesting in the control
                // tree.
                descendants.AddRange(GetDescendants(child));
            }

            return descendants;
        }

        /// <summary>
        /// Replaces the checkbox image with a copy in which magenta pixels are transparent. If the
        /// image is null or is not a Bitmap, the checkbox is left untouched.
        /// </summary>
        private void TransparentCheckBoxImage(CheckBox checkBox) {
            Bitmap originalBitmap = checkBox.Image as Bitmap;
            if(originalBitmap != null) {
                // MakeTransparent is applied to the clone, so the Bitmap object the checkbox held
                // before is not modified.
                Bitmap newBitmap = (Bitmap)originalBitmap.Clone();
                newBitmap.MakeTransparent(Color.Magenta);
                checkBox.Image = newBitmap;
            }
        }

        #endregion

        #region INotifyPropertyValueChanged メンバ

        /// <summary>
        /// プロパティの値が変更されていることを通知します。
        /// </summary>
        public void OnPropertyValueChanged() {
            // Raises PropertyValueChanged with empty EventArgs. Nothing happens when no handler is
            // attached.
            if(this.PropertyValueChanged != null) {
                this.PropertyValueChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// プロパティの値が変更されたって他のウインドウの表示を更新する必要があることを通知します。
        /// </summary>
        public void OnProjecWindowUpdateForPropertyValueChanged() {
            // This request goes through its own event, ProjecWindowUpdateRequest, so handlers
            // attached only to PropertyValueChanged are not called.
            if(this.ProjecWindowUpdateRequest != null) {
                this.ProjecWindowUpdateRequest(this, new EventArgs());
            }
        }

        /// <summary>
        /// プロジェクトの設定ダイアログを開くことを通知します。
        /// </summary>
        private void OnOpenProjectSettingsRequest() {
            if(this.OpenProjectSettingsRequest != null) {
                this.OpenProjectSettingsRequest(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises OpenLayoutDefaultSettingsRequest with empty EventArgs. Unlike the layout requests
        /// below, it carries no layout.
        /// </summary>
        private void OnOpenLayoutDefaultSettingsRequest() {
            if(this.OpenLayoutDefaultSettingsRequest != null) {
                this.OpenLayoutDefaultSettingsRequest(this, new EventArgs());
            }
        }

        /// <summary>
        /// レイアウトダイアログを開くことを通知します。
        /// </summary>
        /// <param name="projectLayout">設定対象のレイアウト。</param>
        private void OnOpenLayoutSettingsRequest(ProjectLayout projectLayout) {
            if(this.OpenLayoutSettingsRequest != null) {
                // The layout is wrapped in OpenLayoutSettingsEventArgs and handed to subscribers
                // as given, with no null check here.
                this.OpenLayoutSettingsRequest(this, new OpenLayoutSettingsEventArgs(projectLayout));
            }
        }

        /// <summary>
        /// [印字履歴]設定ダイアログを開くことを通知します。
        /// </summary>
        /// <param name="projectLayout">設定対象のレイアウト。</param>
        private void OnOpenPrintHistorySettingsRequest(ProjectLayout projectLayout) {
            if(this.OpenPrintHistorySettingsRequest != null) {
                // Reuses OpenLayoutSettingsEventArgs, so print-history handlers receive the layout
                // the same way layout-settings handlers do.
                this.OpenPrintHistorySettingsRequest(this, new OpenLayoutSettingsEventArgs(projectLayout));
            }
        }

        /// <summary>
        /// 条件テーブルの表示をします。
        /// </summary>
        /// <param name="projectLayout">設定対象のレイアウト。</param>
        private void OnOpenConditionTableSettingsRequest(ProjectLayout projectLayout) {
            if(this.OpenConditionTableSettingsRequest != null) {
                // The condition-table request also reuses OpenLayoutSettingsEventArgs to carry the
                // layout.
                this.OpenConditionTableSettingsRequest(this, new OpenLayoutSettingsEventArgs(projectLayout));
            }
        }

        #endregion

        #region INotifyPropertyFontValueChanged メンバ

        /// <summary>
        /// フォント名が変更されたときに通知します。
        /// </summary>
        /// <param name="fontName">フォント名。</param>
        private void OnSetFontName(string fontName) {
            // Each font notifier builds a new SetFontEventArgs and fills only the field for its
            // own event. The other fields keep their default values, so a handler should read only
            // the matching field.
            if(this.SetFontName != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.FontName = fontName;
                this.SetFontName(this, e);
            }
        }

        /// <summary>
        /// フォント高さが変更されたときに通知します。
        /// </summary>
        /// <param name="fontHeight">フォント高さ。</param>
        private void OnSetFontHeight(string fontHeight) {
            // The height arrives as a string, not a number, and is stored unchanged in FontHeight.
            if(this.SetFontHeight != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.FontHeight = fontHeight;
                this.SetFontHeight(this, e);
            }
        }

        /// <summary>
        /// フォント幅が変更されたときに通知します。
        /// </summary>
        /// <param name="fontWidth">フォント幅。</param>
        private void OnSetFontWidth(string fontWidth) {
            // Like the height, the width is passed as a string and stored unchanged in FontWidth.
            if(this.SetFontWidth != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.FontWidth = fontWidth;
                this.SetFontWidth(this, e);
            }
        }

        /// <summary>
        /// フォント文字ピッチが変更されたときに通知します。
        /// </summary>
        /// <param name="fontPitch">フォント文字ピッチ。</param>
        private void OnSetFontPitch(decimal fontPitch) {
            // The pitch is a decimal, the same type as the pitch NumericUpDown's Value set in
            // GroupBoxDisplayDateTimeSetup.
            if(this.SetFontPitch != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.FontPitch = fontPitch;
                this.SetFontPitch(this, e);
            }
        }

        /// <summary>
        /// フォント横寄せが変更されたときに通知します。
        /// </summary>
        /// <param name="type">フォント横寄せ。</param>
        private void OnSetFontHorizontalAlignment(HorizontalAlignmentTypes type) {
            // The alignment value is passed through unchanged, including values the alignment
            // checkboxes do not represent.
            if(this.SetFontHorizontalAlignment != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.HorizontalAlignmentType = type;
                this.SetFontHorizontalAlignment(this, e);
            }
        }

        /// <summary>
        /// 右詰ゼロ詰しているか設定します。
        /// </summary>
        /// <param name="isFontFillingAlignRightWithZero">右詰かどうか。</param>
        private void OnSetFontFillingAlignRightWithZero(bool isFontFillingAlignRightWithZero) {
            // Only IsFontFillingAlignRightWithZero is set. A handler receives no alignment value
            // in this event.
            if(this.SetFontFillingAlignRightWithZero != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.IsFontFillingAlignRightWithZero = isFontFillingAlignRightWithZero;
                this.SetFontFillingAlignRightWithZero(this, e);
            }
        }

        /// <summary>
        /// フォント縦字が変更されたときに通知します。
        /// </summary>
        /// <param name="isFontVertical">フォント縦字がチェックされたかどうか。</param>
        private void OnSetFontVertical(bool isFontVertical) {
            // The vertical flag also decides which alignment images GroupBoxDisplayDateTimeSetup
            // shows through the item's FontVertical, but this method only raises SetFontVertical.
            if(this.SetFontVertical != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.FontVertical = isFontVertical;
                this.SetFontVertical(this, e);
            }
        }

        /// <summary>
        /// 行送りが変更されたときに通知します。
        /// </summary>
        /// <param name="isAutoLineFeed">行送りがチェックされたかどうか。</param>
        private void OnSetAutoLineFeed(bool isAutoLineFeed) {
            // Raises SetAutoLineFeed with the flag stored in e.AutoLineFeed and nothing else set.
            if(this.SetAutoLineFeed != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.AutoLineFeed = isAutoLineFeed;
                this.SetAutoLineFeed(this, e);
            }
        }

        /// <summary>
        /// 自動補正が変更されたときに通知します。
        /// </summary>
        /// <param name="isAutoAdjust">自動補正がチェックされたかどうか。</param>
        private void OnSetAutoAdjust(bool isAutoAdjust) {
            // Raises SetAutoAdjust with only e.AutoAdjust set.
            if(this.SetAutoAdjust != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.AutoAdjust = isAutoAdjust;
                this.SetAutoAdjust(this, e);
            }
        }

        /// <summary>
        /// 自動幅圧縮が変更されたときに通知します。
        /// </summary>
        /// <param name="isAutoWidthReduction">自動幅圧縮がチェックされたかどうか。</param>
        private void OnSetAutoWidthReduction(bool isAutoWidthReduction) {
            // Raises SetAutoWidthReduction with only e.AutoWidthReduction set.
            if(this.SetAutoWidthReduction != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.AutoWidthReduction = isAutoWidthReduction;
                this.SetAutoWidthReduction(this, e);
            }
        }

        /// <summary>
        /// 反転が変更されたときに通知します。
        /// </summary>
        /// <param name="isReverse">反転。</param>
        private void OnReverse(bool isReverse) {
            // Raises SetReverse with the flag stored unchanged in e.Reverse.
            if(this.SetReverse != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.Reverse = isReverse;
                this.SetReverse(this, e);
            }
        }

        /// <summary>
        /// 印字が変更されたときに通知します。
        /// </summary>
        /// <param name="isPrintable">印字</param>
        private void OnSetPrintable(bool isPrintable) {
            // The flag is stored unchanged in e.Printable. The printable checkboxes above show the
            // opposite of Printable, so a value taken from their Checked state would need negating
            // first.
            if(this.SetPrintable != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.Printable = isPrintable;
                this.SetPrintable(this, e);
            }
        }

        /// <summary>
        /// 太字が変更さたときに通知します。
        /// </summary>
        /// <param name="fontBold">太字がチェックされたかどうか。</param>
        public void OnPropertyValueFontBoldChanged(bool fontBold) {
            // This notifier and the ones after it are public, unlike the private notifiers above,
            // but they follow the same null-check-then-raise pattern.
            if(this.SetFontBold != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.FontBold = fontBold;
                this.SetFontBold(this, e);
            }
        }

        /// <summary>
        /// 斜体が変更されたときに通知します。
        /// </summary>
        /// <param name="fontItalic">斜体がチェックされたかどうか。</param>
        public void OnPropertyValueFontItalicChanged(bool fontItalic) {
            // Raises SetFontItalic with only e.FontItalic set.
            if(this.SetFontItalic != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.FontItalic = fontItalic;
                this.SetFontItalic(this, e);
            }
        }

        /// <summary>
        /// 下線が変更されたときに通知します。
        /// </summary>
        /// <param name="fontUnderLine">下線がチェックされたかどうか。</param>
        public void OnPropertyValueFontUnderLineChanged(bool fontUnderLine) {
            // Raises SetFontUnderLine with only e.FontUnderLine set.
            if(this.SetFontUnderLine != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.FontUnderLine = fontUnderLine;
                this.SetFontUnderLine(this, e);
            }
        }

        /// <summary>
        /// プロポーショナルが変更されたときに通知します。
        /// </summary>
        /// <param name="fontProportional">プロポーショナルがチェックされたかどうか。</param>
        public void OnPropertyValueFontProportionalChanged(bool fontProportional) {
            // Raises SetFontProportional with only e.FontProportional set.
            if(this.SetFontProportional != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.FontProportional = fontProportional;
                this.SetFontProportional(this, e);
            }
        }

        /// <summary>
        /// [縦字位置]が変更されたときに通知します。
        /// </summary>
        /// <param name="verticalAlignmentType">縦字位置。</param>
        public void OnPropertyValueVerticalAlignmentTypeChanged(VerticalAlignmentTypes verticalAlignmentType) {
            // The vertical alignment value is copied into e.VerticalAlignmentType without any
            // check.
            if(this.SetVerticalAlignmentType != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.VerticalAlignmentType = verticalAlignmentType;
                this.SetVerticalAlignmentType(this, e);
            }
        }

        /// <summary>
        /// [行送り方式]が変更されたときに通知します。
        /// </summary>
        /// <param name="lineFeedType">行送り方式。</param>
        public void OnPropertyLineFeedTypesChanged(LineFeedTypes lineFeedType) {
            // Raises SetLineFeedTypes with only e.LineFeedType set.
            if(this.SetLineFeedTypes != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.LineFeedType = lineFeedType;
                this.SetLineFeedTypes(this, e);
            }
        }

        /// <summary>
        /// [行送り文字数]が変更されたときに通知します。
        /// </summary>
        /// <param name="charsPerLine">行送り文字数。</param>
        public void OnPropertyCharsPerLineChanged(int charsPerLine) {
            // The count is an int with no range check here; zero or negative values are passed on
            // as given.
            if(this.SetCharsPerLine != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.CharsPerLine = charsPerLine;
                // Raises SetCharsPerLine with the new character count per line.
                this.SetCharsPerLine(this, e);
            }
        }

        /// <summary>
        /// [行送りピッチ]が変更されたときに通知します。
        /// </summary>
        /// <param name="lineFeedPitch">行送りピッチ。</param>
        public void OnPropertyLineFeedPitchChanged(decimal lineFeedPitch) {
            // The pitch is passed as a decimal and copied unchanged into e.LineFeedPitch.
            if(this.SetLineFeedPitch != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.LineFeedPitch = lineFeedPitch;
                this.SetLineFeedPitch(this, e);
            }
        }

        /// <summary>
        /// [行区切り文字]が変更されたときに通知します。
        /// </summary>
        /// <param name="lineFeedString">行区切り文字。</param>
        public void OnPropertyValueLineFeedStringChanged(string lineFeedString) {
            // The separator is passed through as given, with no check for null or empty.
            if(this.SetLineFeedString != null) {
                SetFontEventArgs e = new SetFontEventArgs();
                e.LineFeedString = lineFeedString;
                // Raises SetLineFeedString with the new line separator text.
                this.SetLineFeedString(this, e);
            }
        }

        #endregion
    }
}
