/*
 * Event handlers for the basic settings dialog turn control actions into updates of the dialog's
 * member fields, control ranges and enabled states, and the actual work goes to the class's helper
 * methods. Every handler wraps its body in try/catch and shows the exception message in a message
 * box titled with the application title, so no exception escapes into the WinForms message loop.
 * The four section-height boxes share a pattern: on Enter their range is narrowed so that the
 * section plus the other enabled sections fits the total height's range, and on Leave the range is
 * widened again to 0 through the total maximum. The OK handler first lets the new-project wizard
 * advance. It then either switches printer and input device through ValidateVersion and
 * ChangePrinter, or checks and saves the basic settings and closes with OK.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;

using SylaRio.Properties;
using SylaRio.Language;
using ToolTypes = SylaRio.Properties.ToolTypes;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio
{
    public partial class BasicSettingsDialog : Form
    {
        /// <summary>
        /// Opens the detail dialog on a copy of the layout settings. It passes whether the OK
        /// button is currently disabled and whether this dialog edits the layout-default setting
        /// type.
        /// </summary>
        private void buttonSheetDetail_Click(object sender, EventArgs e)
        {
            try
            {
                // Work on a clone so that cancelling the detail dialog leaves mLayoutSettings
                // exactly as it was.
                LayoutSettings layoutSettings = (LayoutSettings)mLayoutSettings.Clone();

                // Copies the values still being edited in this dialog's controls into the clone,
                // so the detail dialog starts from what the user sees rather than from the last
                // saved state.
                SetBasicSettings(layoutSettings);

                // The using block disposes the detail dialog after it closes, whatever the result.
                using (DetailSettingsDialog layoutEditDialog = new DetailSettingsDialog(layoutSettings, !buttonOK.Enabled, mType == SettingTypes.LayoutDefault))
                {
                    DialogResult dialogResult = layoutEditDialog.ShowDialog();

                    if (dialogResult == DialogResult.OK)
                    {
                        // Detail changes are taken over only when the detail dialog returned OK.
                        SaveDetailSettings(layoutSettings);
                    }
                }
                // Reached after the detail dialog closes with any result, but skipped when an
                // exception was thrown earlier in the block.
                mCutterDefaultSet = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shared Validating handler for the sheet-size boxes. It widens the sender's DecimalPlaces
        /// to show the fractional digits the user typed, caps them at the places allowed for the
        /// unit of length, and then refreshes the sheet format from type and size.
        /// </summary>
        private void SheetSetting_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // Senders that are not NumericUpDown skip the precision step but still reach the
                // format refresh below.
                NumericUpDown neSender = sender as NumericUpDown;
                PrinterInfo info = mLayoutSettings.PrinterInfo;
                if (neSender != null && info != null)
                {
                    MeasureTypes measure = info == null ? MeasureTypes.Mm : LibraryConfiguration.Default.UnitOfLength;
                    // Upper bound on the decimal places for the current unit of length.
                    int unitPlaces = LayoutSettings.GetDecimalPlacesOfSheetSize(measure);
                    decimal num = neSender.Value;
                    // Fractional part only, taken as an absolute value so that a negative input
                    // counts the same way, for example -3.25 gives 0.25.
                    decimal span = Math.Abs(num - Math.Truncate(num));
                    string str = GetDecimalValueString(span);
                    // Subtracting 2 drops a two-character leading part such as "0." from the
                    // count. If the string is "0.345", this gives 3 places, and the box keeps its
                    // current places when those are already more.
                    int places = Math.Max(str.Length-2, neSender.DecimalPlaces);
                    // The cap means a box never shows more places than the unit allows. With 3
                    // typed places and a unit limit of 2, the box gets 2.
                    neSender.DecimalPlaces = Math.Min(places, unitPlaces);
                    if (sender == numericUpDownSection1Height
                        || sender == numericUpDownSection2Height
                        || sender == numericUpDownSection3Height
                        || sender == numericUpDownSection4Height)
                    {
                        // The total-height box takes at least the precision of the section just
                        // edited, and it never loses places in this step.
                        numericUpDownHeight.DecimalPlaces = Math.Max(numericUpDownHeight.DecimalPlaces, neSender.DecimalPlaces);
                    }
                }
                // Runs even when the sender is not a NumericUpDown or the printer info is null, so
                // the format always follows the current type and size.
                SetSheetFormatFromTypeSize();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The order matters: the sheet type is derived from the chosen format first, then the size
        /// limits for that type are set, and only then is the size taken from the format.
        /// </summary>
        private void comboBoxSheetType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                SetSheetTypeFromFormat();
                SetSheetSizeMinMax();
                SetSheetSizeFromFormat();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// SelectedIndexChanged also fires when the selection is changed from code, so this path
        /// only re-derives the sheet type.
        /// </summary>
        private void comboBoxSensorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SetSheetType();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fires only for a selection made by the user. After the sheet type it also recomputes the
        /// format and the size limits, and SetSheetType runs a second time because
        /// SelectedIndexChanged fires as well.
        /// </summary>
        private void comboBoxSensorType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                SetSheetType();
                SetSheetFormatFromTypeSize();
                SetSheetSizeMinMax();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Narrows section 1's range so that it plus the other enabled sections fits the total
        /// height's range. Example: total 10 to 100 with sections 2 and 3 enabled at 30 and 20
        /// gives a maximum of 50 and a minimum of max(0, 10-50) = 0.
        /// </summary>
        private void numericUpDownSection1Height_Enter(object sender, EventArgs e)
        {
            try
            {
                // Sum of the other enabled sections; disabled sections do not count toward it.
                decimal unableHeight = 0;
                if (numericUpDownSection2Height.Enabled)
                {
                    unableHeight += numericUpDownSection2Height.Value;
                }
                if (numericUpDownSection3Height.Enabled)
                {
                    unableHeight += numericUpDownSection3Height.Value;
                }
                if (numericUpDownSection4Height.Enabled)
                {
                    unableHeight += numericUpDownSection4Height.Value;
                }
                var max = numericUpDownHeight.Maximum - unableHeight;
                // Keeping the maximum at least the current value stops the box from clamping the
                // value it already shows. With a value of 60 and a computed maximum of 50, the
                // maximum becomes 60.
                numericUpDownSection1Height.Maximum = Math.Max(max, numericUpDownSection1Height.Value);
                var min = Math.Max(0, numericUpDownHeight.Minimum - unableHeight);
                // Likewise the minimum never rises above the current value. With a total minimum
                // of 80, the others at 50 and a value of 25, the minimum becomes 25 rather than
                // 30.
                numericUpDownSection1Height.Minimum = Math.Min(min, numericUpDownSection1Height.Value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Updates on every value change only while the section is enabled and the total-height box
        /// is disabled. In other states the update waits until Leave.
        /// </summary>
        private void numericUpDownSection1Height_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (numericUpDownSection1Height.Enabled && !numericUpDownHeight.Enabled)
                {
                    UpdateIntermediateImarkHeight();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Always recomputes on leaving, then drops the temporary Enter range back to 0 through the
        /// total maximum so that later assignments are not bound by it.
        /// </summary>
        private void numericUpDownSection1Height_Leave(object sender, EventArgs e)
        {
            try
            {
                UpdateIntermediateImarkHeight();
                numericUpDownSection1Height.Minimum = 0;
                numericUpDownSection1Height.Maximum = numericUpDownHeight.Maximum;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same narrowing as for section 1, here summing the enabled sections 1, 3 and 4.
        /// </summary>
        private void numericUpDownSection2Height_Enter(object sender, EventArgs e)
        {
            try
            {
                decimal unableHeight = 0;
                if (numericUpDownSection1Height.Enabled)
                {
                    unableHeight += numericUpDownSection1Height.Value;
                }
                if (numericUpDownSection3Height.Enabled)
                {
                    unableHeight += numericUpDownSection3Height.Value;
                }
                if (numericUpDownSection4Height.Enabled)
                {
                    unableHeight += numericUpDownSection4Height.Value;
                }
                var max = numericUpDownHeight.Maximum - unableHeight;
                numericUpDownSection2Height.Maximum = Math.Max(max, numericUpDownSection2Height.Value);
                var min = Math.Max(0, numericUpDownHeight.Minimum - unableHeight);
                numericUpDownSection2Height.Minimum = Math.Min(min, numericUpDownSection2Height.Value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same condition as section 1: live update only while this section is enabled and the
        /// total-height box is disabled.
        /// </summary>
        private void numericUpDownSection2Height_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (numericUpDownSection2Height.Enabled && !numericUpDownHeight.Enabled)
                {
                    UpdateIntermediateImarkHeight();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Recomputes, then restores the full 0 to total-maximum range for section 2.
        /// </summary>
        private void numericUpDownSection2Height_Leave(object sender, EventArgs e)
        {
            try
            {
                UpdateIntermediateImarkHeight();
                numericUpDownSection2Height.Minimum = 0;
                numericUpDownSection2Height.Maximum = numericUpDownHeight.Maximum;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same narrowing as for section 1, here summing the enabled sections 1, 2 and 4.
        /// </summary>
        private void numericUpDownSection3Height_Enter(object sender, EventArgs e)
        {
            try
            {
                decimal unableHeight = 0;
                if (numericUpDownSection1Height.Enabled)
                {
                    unableHeight += numericUpDownSection1Height.Value;
                }
                if (numericUpDownSection2Height.Enabled)
                {
                    unableHeight += numericUpDownSection2Height.Value;
                }
                if (numericUpDownSection4Height.Enabled)
                {
                    unableHeight += numericUpDownSection4Height.Value;
                }
                var max = numericUpDownHeight.Maximum - unableHeight;
                numericUpDownSection3Height.Maximum = Math.Max(max, numericUpDownSection3Height.Value);
                var min = Math.Max(0, numericUpDownHeight.Minimum - unableHeight);
                numericUpDownSection3Height.Minimum = Math.Min(min, numericUpDownSection3Height.Value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Live update only while section 3 is enabled and the total-height box is disabled.
        /// </summary>
        private void numericUpDownSection3Height_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (numericUpDownSection3Height.Enabled && !numericUpDownHeight.Enabled)
                {
                    UpdateIntermediateImarkHeight();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Recomputes, then restores the full 0 to total-maximum range for section 3.
        /// </summary>
        private void numericUpDownSection3Height_Leave(object sender, EventArgs e)
        {
            try
            {
                UpdateIntermediateImarkHeight();
                numericUpDownSection3Height.Minimum = 0;
                numericUpDownSection3Height.Maximum = numericUpDownHeight.Maximum;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same narrowing as for section 1, here summing the enabled sections 1, 2 and 3.
        /// </summary>
        private void numericUpDownSection4Height_Enter(object sender, EventArgs e)
        {
            try
            {
                decimal unableHeight = 0;
                if (numericUpDownSection1Height.Enabled)
                {
                    unableHeight += numericUpDownSection1Height.Value;
                }
                if (numericUpDownSection2Height.Enabled)
                {
                    unableHeight += numericUpDownSection2Height.Value;
                }
                if (numericUpDownSection3Height.Enabled)
                {
                    unableHeight += numericUpDownSection3Height.Value;
                }
                var max = numericUpDownHeight.Maximum - unableHeight;
                numericUpDownSection4Height.Maximum = Math.Max(max, numericUpDownSection4Height.Value);
                var min = Math.Max(0, numericUpDownHeight.Minimum - unableHeight);
                numericUpDownSection4Height.Minimum = Math.Min(min, numericUpDownSection4Height.Value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Live update only while section 4 is enabled and the total-height box is disabled.
        /// </summary>
        private void numericUpDownSection4Height_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (numericUpDownSection4Height.Enabled && !numericUpDownHeight.Enabled)
                {
                    UpdateIntermediateImarkHeight();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Recomputes, then restores the full 0 to total-maximum range for section 4.
        /// </summary>
        private void numericUpDownSection4Height_Leave(object sender, EventArgs e)
        {
            try
            {
                UpdateIntermediateImarkHeight();
                numericUpDownSection4Height.Minimum = 0;
                numericUpDownSection4Height.Maximum = numericUpDownHeight.Maximum;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Collects the selected printer, the device type, the subtype and the firmware version,
        /// and looks up the matching device info. It writes the chosen subtype and version into
        /// that device info when one is found, then refreshes the version display with the result,
        /// which may be null.
        /// </summary>
        private void comboBoxDeviceType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                PrinterInfo info = null;
                // A printer counts as chosen only when exactly one list item is selected; zero or
                // several selected items give null.
                if (listViewPrinter.SelectedItems.Count == 1)
                {
                    info = listViewPrinter.SelectedItems[0].Tag as PrinterInfo;
                }
                else
                {
                    info = null;
                }
                string deviceTypeString = comboBoxInputDevice.SelectedItem as string;
                // For this tool type the device type comes from the stored mDeviceTypeString
                // instead of the input-device combo box.
                if (Properties.Settings.Default.ToolType == ToolTypes.ELabeDesigner)
                {
                    deviceTypeString = mDeviceTypeString;
                }
                // A missing device type becomes an empty string for the lookup.
                if (deviceTypeString == null)
                {
                    deviceTypeString = string.Empty;
                }
                string subtype;
                InputDeviceSubtype deviceSubtype = comboBoxDeviceType.SelectedItem as InputDeviceSubtype;
                // No subtype selected gives an empty subtype string.
                if (deviceSubtype == null)
                {
                    subtype = string.Empty;
                }
                else
                {
                    subtype = deviceSubtype.Subtype;
                }
                string deviceVersion;
                InputDeviceVersion item = comboBoxFirmwareVersion.SelectedItem as InputDeviceVersion;
                // No firmware version selected gives an empty version string.
                if (item == null)
                {
                    deviceVersion = string.Empty;
                }
                else
                {
                    deviceVersion = item.InputDeviceInfo.DeviceVersion;
                }
                DeviceInfo imarkDeviceInfo = DeviceInfo.GetDeviceInfo(info.No, deviceTypeString);
                if (imarkDeviceInfo != null)
                {
                    imarkDeviceInfo.InputDeviceSubtype = subtype;
                    imarkDeviceInfo.InputDeviceVersion = deviceVersion;
                }
                // Called even when the lookup returned null, so UpdateVersion receives null in
                // that case.
                UpdateVersion(imarkDeviceInfo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A firmware change refreshes the version-dependent features first and then the
        /// expanded-function page.
        /// </summary>
        private void comboBoxFirmwareVersion_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                UpdateVersionFeature();
                UpdateExpandedFunctionPage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void comboBoxClearTimingSelectedLayout_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                UpdateSelectedLayout();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void radioButtonProjectType_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateProjectTypeLayoutEnabled();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The field mirrors the check box and is read when the settings are saved.
        /// </summary>
        private void checkBoxDateTimeAdditionalDayAsOrdinal_Click(object sender, EventArgs e)
        {
            try
            {
                mDateTimeAdditionalDayAsOrdinal = checkBoxDateTimeAdditionalDayAsOrdinal.Checked;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Turning the option on for any tool type other than the designer type asks for
        /// confirmation with a warning. Any answer other than Yes unchecks it again, and turning it
        /// off never prompts.
        /// </summary>
        private void checkBoxUseDataJoinedItemForSearchBarcode_Click(object sender, EventArgs e)
        {
            try
            {
                Properties.Settings set = Properties.Settings.Default;
                if (checkBoxUseDataJoinedItemForSearchBarcode.Checked && set.ToolType != ToolTypes.ELabeDesigner)
                {
                    DialogResult dr = MessageBox.Show(MessageString.DataMaintenanceDisabled, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dr != DialogResult.Yes)
                    {
                        checkBoxUseDataJoinedItemForSearchBarcode.Checked = false;
                    }
                }
                // Written after the prompt, so the field holds the final state of the check box.
                mUseDataJoinedItemForSearchBarcode = checkBoxUseDataJoinedItemForSearchBarcode.Checked;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Maps the four category radio buttons to -1, 0, 1 and 2. Any other sender leaves
        /// mCategoryRecursiveCount unchanged.
        /// </summary>
        private void radioButtonCategory_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender == radioButtonCategory0)
                {
                    mCategoryRecursiveCount = -1;
                }
                else if (sender == radioButtonCategory1)
                {
                    mCategoryRecursiveCount = 0;
                }
                else if (sender == radioButtonCategory2)
                {
                    mCategoryRecursiveCount = 1;
                }
                else if (sender == radioButtonCategory3)
                {
                    mCategoryRecursiveCount = 2;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Selecting multiple layouts forces the preset-table-field search mode and locks out the
        /// compatibility mode and the data-joined option. The save-selected-layout options become
        /// usable only when IsEnabledSelectedLayout allows it.
        /// </summary>
        private void checkBoxSelectMultipleLayout_Click(object sender, EventArgs e)
        {
            try
            {
                mSelectMultipleLayout = checkBoxSelectMultipleLayout.Checked;

                if (mSelectMultipleLayout)
                {
                    // Setting Checked from code raises no Click event, so
                    // radioButtonSerchBarcode_Click does not run and the mode is stored directly a
                    // few lines below.
                    radioButtonSelectPresetTableField.Checked = true;
                    radioButtonCompatibilityModeByFItoolPRO.Enabled = false;
                    checkBoxUseDataJoinedItemForSearchBarcode.Enabled = false;
                    mSearchBarcodeMode = SearchBarcodeModes.selectPresetTableField;
                    // AwtH_
                    if (IsEnabledSelectedLayout)
                    {
                        // Inside this branch the multiple-layout box is checked, so this enables
                        // the save option.
                        checkBoxSaveSelectedLayout.Enabled = checkBoxSelectMultipleLayout.Checked;
                        // Restores the check box from the SelectedLayout value; the label and
                        // combo box that follow are enabled only when it is checked.
                        checkBoxSaveSelectedLayout.Checked = SelectedLayout;
                        lblClearTimingInputValue.Enabled = checkBoxSaveSelectedLayout.Checked;
                        comboBoxClearTimingSelectedLayout.Enabled = checkBoxSaveSelectedLayout.Checked;
                    }
                    else
                    {
                        checkBoxSaveSelectedLayout.Enabled = false;
                        checkBoxSaveSelectedLayout.Checked = false;
                        lblClearTimingInputValue.Enabled = false;
                        comboBoxClearTimingSelectedLayout.Enabled = false;
                    }
                }
                else
                {
                    // Turning multiple layouts off re-enables the compatibility radio button. It
                    // does not change mSearchBarcodeMode or the data-joined check box, and it
                    // resets and disables the save-selected-layout options.
                    radioButtonCompatibilityModeByFItoolPRO.Enabled = true;
                    checkBoxSaveSelectedLayout.Enabled = false;
                    checkBoxSaveSelectedLayout.Checked = false;
                    lblClearTimingInputValue.Enabled = false;
                    comboBoxClearTimingSelectedLayout.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>x
        /// </summary>
        /// <remarks>checkBoxSaveSelectedLayout.Enabledtrue̎AIvV</remarks>
        private void checkBoxSaveSelectedLayout_Click(object sender, EventArgs e)
        {
            // The clear-timing label and combo box are usable only while the save-selected-layout
            // box is checked, and mSelectedLayout mirrors that box.
            try
            {
                mSelectedLayout = checkBoxSaveSelectedLayout.Checked;

                if (mSelectedLayout)
                {
                    lblClearTimingInputValue.Enabled = true;
                    comboBoxClearTimingSelectedLayout.Enabled = true;
                }
                else
                {
                    lblClearTimingInputValue.Enabled = false;
                    comboBoxClearTimingSelectedLayout.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sets the search mode from the clicked radio button. The data-joined check box is usable
        /// only in compatibility mode, and disabling it leaves its checked state and field as they
        /// were.
        /// </summary>
        private void radioButtonSerchBarcode_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender == radioButtonSelectPresetTableField)
                {
                    mSearchBarcodeMode = SearchBarcodeModes.selectPresetTableField;
                    checkBoxUseDataJoinedItemForSearchBarcode.Enabled = false;
                }
                else if (sender == radioButtonCompatibilityModeByFItoolPRO)
                {
                    mSearchBarcodeMode = SearchBarcodeModes.compatibilityModeByFItoolPRO;
                    checkBoxUseDataJoinedItemForSearchBarcode.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void checkBoxSearchByMultipleKeywords_Click(object sender, EventArgs e)
        {
            try
            {
                mSearchByMultipleKeywords = checkBoxSearchByMultipleKeywords.Checked;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Finishes the dialog. In the new-project wizard it first tries to advance a page. It then
        /// decides whether the printer or input device changed and either switches printer after a
        /// version check or validates and saves the basic settings.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                PrinterInfo selectedPrinterInfo;
                string selectedDeviceTypeString;
                if (mType == SettingTypes.ProjectNew)
                {
                    try
                    {
                        // True means the wizard moved to another page, so the dialog stays open.
                        // False means there is no further page and the dialog goes on to finish.
                        bool returnValue = WizardGoToNextPage();
                        if (returnValue)
                        {
                            return;
                        }
                    }
                    catch (InvalidOperationException ex)
                    {
                        // Wizard refusals arrive as InvalidOperationException and are shown as a
                        // warning while the dialog stays open.
                        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                // Without the printer tab there is no printer choice, so the change check below is
                // always false.
                if (tabControlSettings.TabPages.Contains(tabPagePrinter))
                {
                    if (listViewPrinter.SelectedItems.Count == 1)
                    {
                        selectedPrinterInfo = listViewPrinter.SelectedItems[0].Tag as PrinterInfo;
                    }
                    else
                    {
                        selectedPrinterInfo = null;
                    }
                    selectedDeviceTypeString = comboBoxInputDevice.SelectedItem as string;
                    if (Properties.Settings.Default.ToolType == ToolTypes.ELabeDesigner)
                    {
                        selectedDeviceTypeString = mDeviceTypeString;
                    }
                    if (selectedDeviceTypeString == null)
                    {
                        selectedDeviceTypeString = string.Empty;
                    }
                }
                else
                {
                    selectedPrinterInfo = null;
                    selectedDeviceTypeString = string.Empty;
                }
                // True only with a selected printer and a non-empty device type that differ from
                // the current settings. The printer is compared by reference. Example: the same
                // printer object with device type "A" and no current input device compares "A"
                // with "" and counts as a change.
                bool selectPrinterIsChange = selectedPrinterInfo != null
                    && !string.IsNullOrEmpty(selectedDeviceTypeString)
                    && (selectedPrinterInfo != mLayoutSettings.PrinterInfo || selectedDeviceTypeString != (mLayoutSettings.InputDeviceInfo == null ? string.Empty : mLayoutSettings.InputDeviceInfo.DeviceTypeString));

                // For an existing project, changing the firmware version needs confirmation.
                // Cancel returns early with no DialogResult set.
                if (mType == SettingTypes.ProjectExist)
                {
                    var item = comboBoxFirmwareVersion.SelectedItem as InputDeviceVersion;
                    string version = item.InputDeviceInfo.DeviceVersion;
                    // alܻݒ̃f}frނ̓VAݒifjoj_CAOŕ\
                    if (!version.Equals(mInputDeviceVersion))
                    { 
                        DialogResult result = MessageBox.Show(MessageString.ConformedChangeInputDeviceVersion, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                        if(result != DialogResult.OK)
                        {
                            return;
                        }
                    }
                }

                if (selectPrinterIsChange == true)
                {
                    // The version check decides whether the printer switch goes ahead.
                    bool buttonChange = ValidateVersion();

                    if (buttonChange == true)
                    {
                        var item = comboBoxFirmwareVersion.SelectedItem as InputDeviceVersion;
                        bool ret = ChangePrinter(selectedPrinterInfo, item.InputDeviceInfo);

                        if (ret == true)
                        {
                            // The dialog closes with OK only when ChangePrinter reports success.
                            DialogResult = DialogResult.OK;
                        }
                    }
                    else
                    {
                        // vOݒύXȂہViXgvOݒ菇ioۑivOݒ菇j 
                        foreach (ListViewItem item in listViewPrinter.Items)
                        {
                            // When the switch is declined, the list selection goes back to the
                            // previous printer, matched by reference, and that item is focused and
                            // scrolled into view.
                            if (item.Tag == mPreviousPrinterInfo)
                            {
                                item.Selected = true;
                               
                                listViewPrinter.FocusedItem = item;
                                listViewPrinter.EnsureVisible(item.Index);
                                break;
                            }
                        }
                        listViewPrinter.Select();
                    }
                }
                else
                {
                    // If CheckBasicSettings throws, the save is skipped and the catch shows the
                    // message, so DialogResult stays unset.
                    CheckBasicSettings();
                    SaveBasicSettings();

                    DialogResult = DialogResult.OK;
                }
              
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, failures here are shown with a warning icon.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// In the wizard, Cancel acts as a Back button while an earlier page exists. For a
        /// converted project it asks for confirmation. Setting DialogResult to None keeps the modal
        /// dialog open in both cases.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if(mType == SettingTypes.ProjectNew)
                {
                    bool returnValue = WizardGoToPreviousPage();
                    if (returnValue)
                    {
                        DialogResult = DialogResult.None;
                        return;
                    }
                }
                // Any answer other than Yes keeps the conversion dialog open.
                if(mType == SettingTypes.ProjectConvert)
                {
                    string dlMessage = MessageString.ConformedChangePrinterFX3;
                    DialogResult result = MessageBox.Show(dlMessage, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result != DialogResult.Yes)
                    {
                        DialogResult = DialogResult.None;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void pictureBoxFigure_Click(object sender, EventArgs e)
        {
            try
            {
                ShowLayoutHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BasicSettingsDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // Cancelling the event stops the default help-cursor mode of the title-bar help
                // button, so the dialog's own help is shown instead.
                e.Cancel = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BasicSettingsDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the event handled keeps the help request from going on to parent
                // controls.
                hlpevent.Handled = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Points mLayoutSettings at the chosen printer and input device, then rebuilds the lists
        /// and defaults that depend on them. It throws when no printer is given, and
        /// selectedInputDeviceInfo is dereferenced, so it must not be null.
        /// </summary>
        private void SetPrinter(PrinterInfo selectedPrinterInfo, InputDeviceInfo selectedInputDeviceInfo)
        {
            if (selectedPrinterInfo == null)
            {
                throw new InvalidOperationException(ErrorMessage.PrinterIsNotSelected);
            }

            mLayoutSettings.InitializePrinter(selectedPrinterInfo.No, selectedInputDeviceInfo.DeviceTypeString);

            // Null when the printer info or its sheet info is missing; the sheet defaults below
            // are then skipped.
            var printerSheetInfo = mLayoutSettings.PrinterInfo?.SheetInfo;
            if (mType == SettingTypes.ProjectNew || mType == SettingTypes.ProjectConvert) // J[^Cvɍ쐬VpČS̃v^ɑΉ
            {
                // Only new and converted projects take the printer's default sheet type and label
                // subtype; existing projects keep their own.
                if (printerSheetInfo != null)
                {
                    mLayoutSettings.SheetType = printerSheetInfo.TypeDefault;
                    mLayoutSettings.LabelSubType = printerSheetInfo.LabelSubTypeDefault;
                }
            }

            // The lists are rebuilt after InitializePrinter so that they read the new printer and
            // device info, and the default values are applied last.
            CreateSensorTypeItems();

            CreateDeviceSubtypes(mLayoutSettings.DeviceInfo);
            SetDefaultValue();
        }
    }
}
