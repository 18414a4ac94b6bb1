/*
 * Runs the settings dialog as a one-page-at-a-time wizard and checks and stores its input. On the
 * first forward step, WizardGoToNextPage moves every tab page out of tabControlSettings into
 * mWizardPages and then shows one page at a time. Before each forward step it applies the printer
 * choice or validates the sheet page, then rebuilds the optional layout, project type and tough
 * arm pages in mTabPages order. WizardGoToPreviousPage walks back through the same list.
 * CheckBasicSettings and CheckBasicDate throw InvalidOperationException with a localized message
 * that stops navigation, and SaveBasicSettings copies control values into fields and application
 * settings.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using SylaRio.Language;
using SylaRio.Properties;
using ToolTypes = SylaRio.Properties.ToolTypes;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio
{
    public partial class BasicSettingsDialog : Form
    {
        /// <summary>
        /// Returns true when a page was shown, either the first page or the next one, and false
        /// when there is no page or the last page is already shown. An exception from
        /// CheckBasicSettings propagates before any page change, so the current page stays.
        /// </summary>
        private bool WizardGoToNextPage()
        {
            if (mWizardPages == null)
            {
                mWizardPages = new List<TabPage>();
            }

            bool isNext;
            TabControl.TabPageCollection tabPages = tabControlSettings.TabPages;
            // The Count check makes this move happen once. After it, the tab control only ever
            // holds the single page being shown, and mWizardPages holds the full sequence.
            if (tabPages.Count > 0 && mWizardPages.Count <= 0)
            {
                foreach (TabPage t in tabPages)
                {
                    mWizardPages.Add(t);
                }
                tabPages.Clear();
            }
            TabPage tabPage = tabControlSettings.SelectedTab;
            // Right after the pages are cleared, the selected tab is not in mWizardPages, so index
            // is -1 and the first-page branch below runs.
            int index = mWizardPages.IndexOf(tabPage);
            if (index < 0)
            {
                if (mWizardPages.Count >= 1)
                {
                    tabPages.Add(mWizardPages[0]);
                    // With a single page the button already reads OK, because this first page is
                    // also the last.
                    if (mWizardPages.Count <= 1)
                    {
                        buttonOK.Text = Strings.ButtonOk;
                    }
                    else
                    {
                        buttonOK.Text = Strings.ButtonNext;
                    }
                    isNext = true;
                }
                else
                {
                    isNext = false;
                }
            }
            else
            {
                if (tabPage == tabPagePrinter)
                {
                    PrinterInfo printerInfo;
                    // The printer is passed on only when exactly one list item is selected. No
                    // selection, or several selected, passes null to SetPrinter.
                    if (tabControlSettings.TabPages.Contains(tabPagePrinter))
                    {
                        if (listViewPrinter.SelectedItems.Count == 1)
                        {
                            printerInfo = listViewPrinter.SelectedItems[0].Tag as PrinterInfo;
                        }
                        else
                        {
                            printerInfo = null;
                        }
                    }
                    else
                    {
                        printerInfo = null;
                    }

                    string deviceTypeString = comboBoxInputDevice.SelectedItem as string;
                    // In ELabeDesigner the combo box is ignored and the stored mDeviceTypeString
                    // decides the device type.
                    if (Properties.Settings.Default.ToolType == ToolTypes.ELabeDesigner)
                    {
                        deviceTypeString = mDeviceTypeString;
                    }
                    InputDeviceInfo inputDeviceInfo = null;
                    // There is no break, so if several enabled devices match the type string, the
                    // last match wins. With no match, null is passed.
                    foreach (DeviceInfo deviceInfo in EnabledDevices)
                    {
                        var tmpInputDeviceInfo = deviceInfo.InputDeviceInfo;
                        if (tmpInputDeviceInfo != null && deviceTypeString == tmpInputDeviceInfo.DeviceTypeString)
                        {
                            inputDeviceInfo = tmpInputDeviceInfo;
                        }
                    }
                    SetPrinter(printerInfo, inputDeviceInfo);
                }
                else if (tabPage == tabPageSheet)
                {
                    // Leaving the sheet page validates it. A thrown InvalidOperationException
                    // leaves the wizard on this page.
                    CheckBasicSettings();
                }

                // The optional pages are recomputed on every step because the printer set on the
                // printer page can change mLayoutSettings.DeviceInfo. The layout page needs
                // isUsePresetTable to be false and the project type page needs it true, so at most
                // one of the two is in the sequence.
                bool isUsePresetTable = IsAvailablePresetTable;
                if (Properties.Settings.Default.ToolType == ToolTypes.ELabeDesigner)
                {
                    isUsePresetTable = isUsePresetTable &&
                        Properties.Settings.Default.IsShowPresetTableWhenCreateProjectByELabeDesignner;
                }
                if (!isUsePresetTable &&
                    Properties.Settings.Default.VisibleSelectDefaultLayout &&
                    IsAvailableTemplateLayout)
                {
                    if (!mWizardPages.Contains(tabPageLayout))
                    {
                        mWizardPages.Add(tabPageLayout);
                    }
                }
                else
                {
                    mWizardPages.Remove(tabPageLayout);
                }
                if (isUsePresetTable)
                {
                    if (!mWizardPages.Contains(tabPageProjectType))
                    {
                        mWizardPages.Add(tabPageProjectType);
                    }
                }
                else
                {
                    mWizardPages.Remove(tabPageProjectType);
                }
                // The tough arm page is included only when the chosen printer's OperationInfo has
                // a non-null ContainerMasters.
                bool isNeedToughArmSettings = mLayoutSettings != null &&
                    mLayoutSettings.DeviceInfo != null &&
                    mLayoutSettings.DeviceInfo.PrinterInfo != null &&
                    mLayoutSettings.DeviceInfo.PrinterInfo.OperationInfo != null &&
                    mLayoutSettings.DeviceInfo.PrinterInfo.OperationInfo.ContainerMasters != null;
                if (isNeedToughArmSettings)
                {
                    if (!mWizardPages.Contains(tabPageToughArmSettings))
                    {
                        mWizardPages.Add(tabPageToughArmSettings);
                    }
                }
                else
                {
                    mWizardPages.Remove(tabPageToughArmSettings);
                }
                // Pages added above were appended at the end. Filtering mTabPages restores their
                // designed order, and a page not in mTabPages drops out. index was taken before
                // this rebuild.
                List<TabPage> oldWizardTabPages = new List<TabPage>(mWizardPages);
                mWizardPages.Clear();
                foreach (TabPage tp in mTabPages)
                {
                    if (oldWizardTabPages.Contains(tp))
                    {
                        mWizardPages.Add(tp);
                    }
                }

                // Example: with four pages and index 1, page 2 is shown and the button reads Next.
                // With index 2, page 3 is shown and, since 3 >= 3, the button reads OK.
                if (index + 1 < mWizardPages.Count)
                {
                    tabPages.Clear();
                    tabPages.Add(mWizardPages[index + 1]);
                    if (index + 1 >= mWizardPages.Count - 1)
                    {
                        buttonOK.Text = Strings.ButtonOk;
                    }
                    else
                    {
                        buttonOK.Text = Strings.ButtonNext;
                    }
                    buttonOK.Select();
                    isNext = true;
                }
                else
                {
                    isNext = false;
                }
            }

            // The selection handler is called directly with the page now selected, so the same
            // per-page setup as a user tab selection runs after the swap.
            if (isNext)
            {
                int sel = tabControlSettings.SelectedIndex;
                tabControlSettings_Selected(this, new TabControlEventArgs(
                    tabControlSettings.TabPages[sel], sel, TabControlAction.Selected));
            }

            return isNext;
        }



        /// <summary>
        /// Steps back without validating the current page and without recomputing the optional
        /// pages. Returns false on the first page or when the shown page is not in mWizardPages.
        /// Example: going back from index 2 of four pages shows index 1, and the button reads Next.
        /// </summary>
        private bool WizardGoToPreviousPage()
        {
            bool isNext;
            int index = mWizardPages.IndexOf(tabControlSettings.SelectedTab);
            if (index < 0)
            {
                isNext = false;
            }
            else if (index - 1 >= 0 && index - 1 < mWizardPages.Count)
            {
                TabControl.TabPageCollection tabPages = tabControlSettings.TabPages;
                // Only the previous page is placed in the control, which keeps the
                // one-visible-page rule that WizardGoToNextPage relies on.
                tabPages.Clear();
                tabPages.Add(mWizardPages[index - 1]);

                if (index - 1 >= mWizardPages.Count - 1)
                {
                    buttonOK.Text = Strings.ButtonOk;
                }
                else
                {
                    buttonOK.Text = Strings.ButtonNext;
                }
                buttonOK.Select();
                isNext = true;
            }
            else
            {
                isNext = false;
            }

            if (isNext)
            {
                int sel = tabControlSettings.SelectedIndex;
                tabControlSettings_Selected(this, new TabControlEventArgs(
                    tabControlSettings.TabPages[sel], sel, TabControlAction.Selected));
            }

            return isNext;
        }

        /// <summary>
        /// Fills the firmware version combo with the device's enabled versions. It selects the
        /// entry whose InputDeviceInfo is the device's current one, compared with ==, and otherwise
        /// selects the last entry. It then refreshes the feature text and the expanded function
        /// page, both of which read the new selection.
        /// </summary>
        private void UpdateVersion(DeviceInfo deviceInfo)
        {
            InputDeviceInfo inputDeviceInfo = deviceInfo == null ? null : deviceInfo.InputDeviceInfo;
            Settings settings = Properties.Settings.Default;
            List<InputDeviceInfo> tmp = new List<InputDeviceInfo>();
            // A null device or a device without InputDeviceInfo leaves the list empty, so the
            // combo ends up cleared and disabled.
            if (deviceInfo != null && inputDeviceInfo != null)
            {
                foreach (InputDeviceInfo t in deviceInfo.EnabledInputDeviceVersions)
                {
                    // For ELabeDesigner preset table projects, only versions whose PresetTableInfo
                    // reports a preset table are offered.
                    if (settings.ToolType == ToolTypes.ELabeDesigner && mIsPresetTableProject)
                    {
                        if (t.PresetTableInfo.IsAvailablePresetTable)
                        {
                            tmp.Add(t);
                        }
                    }
                    else
                    {
                        tmp.Add(t);
                    }
                }
            }

            ComboBox.ObjectCollection items = comboBoxFirmwareVersion.Items;
            items.Clear();
            InputDeviceVersion idv = null;
            foreach (InputDeviceInfo t in tmp)
            {
                // idv keeps the wrapper object that was actually added to Items, so the
                // SelectedItem assignment below finds it.
                InputDeviceVersion tmpInputDeviceInfo = new InputDeviceVersion(t);
                items.Add(tmpInputDeviceInfo);
                if (t == inputDeviceInfo)
                {
                    idv = tmpInputDeviceInfo;
                }
            }
            if (idv == null)
            {
                if (items.Count > 0)
                {
                    // When the current version is not in the list, the last entry becomes the
                    // fallback.
                    comboBoxFirmwareVersion.SelectedIndex = items.Count - 1;
                }
            }
            else
            {
                comboBoxFirmwareVersion.SelectedItem = idv;
            }

            comboBoxFirmwareVersion.Enabled = (comboBoxFirmwareVersion.Items.Count >= 1);
            UpdateVersionFeature();
            UpdateExpandedFunctionPage();
        }

        /// <summary>
        /// Restores the save-selected-layout checkbox. It refills the clear timing combo with three
        /// values in a fixed order and selects the stored ClearTimingSelectedLayout.
        /// </summary>
        private void SetDefaultSelectedLayout()
        {
            checkBoxSaveSelectedLayout.Checked = SelectedLayout;

            ComboBox.ObjectCollection items = comboBoxClearTimingSelectedLayout.Items;
            items.Clear();
            items.Add(ClearTimingSequenceTypes.SelectingInInput);
            items.Add(ClearTimingSequenceTypes.StatusChange);
            items.Add(ClearTimingSequenceTypes.OnlyBeforeStatus);
            comboBoxClearTimingSelectedLayout.SelectedItem = ClearTimingSelectedLayout;
        }

        /// <summary>
        /// Reads the clear timing back only for preset table projects with selected layout enabled.
        /// The unboxing cast needs the combo to have a selection, because unboxing null to an enum
        /// throws.
        /// </summary>
        private void UpdateSelectedLayout()
        {
            if (mIsPresetTableProject && IsEnabledSelectedLayout)
            {
                mClearTimingSelectedLayout = (ClearTimingSequenceTypes)comboBoxClearTimingSelectedLayout.SelectedItem;
            }
        }

        /// <summary>
        /// Joins the selected version's comments with Environment.NewLine, and shows an empty
        /// string when nothing is selected. Empty comments before the first non-empty one are
        /// dropped. Example: "A", "", "B" gives "A", an empty line and "B", while "", "A" gives
        /// just "A".
        /// </summary>
        private void UpdateVersionFeature()
        {
            string feature = string.Empty;
            InputDeviceVersion idv = comboBoxFirmwareVersion.SelectedItem as InputDeviceVersion;
            InputDeviceInfo inputDeviceInfo = idv == null ? null : idv.InputDeviceInfo;
            if (inputDeviceInfo != null)
            {
                foreach (string comment in inputDeviceInfo.Comments)
                {
                    if (string.IsNullOrEmpty(feature))
                    {
                        feature = comment;
                    }
                    else
                    {
                        feature = feature + Environment.NewLine + comment;
                    }
                }
            }
            textBoxFeature.Text = feature;
        }

        private void UpdateFunctionOption()
        {
            checkBoxDateTimeAdditionalDayAsOrdinal.Enabled = IsEnabledDateTimeAdditionalDayAsOrdinal;
            checkBoxDateTimeAdditionalDayAsOrdinal.Checked = DateTimeAdditionalDayAsOrdinal;
            checkBoxUseDataJoinedItemForSearchBarcode.Visible = IsEnabledUseDataJoinedItemForSearchBarcode;
            checkBoxUseDataJoinedItemForSearchBarcode.Checked = UseDataJoinedItemForSearchBarcode;

            // A negative maximum hides the category group. Otherwise the group is shown, radio 2
            // appears only when the maximum is 1 or more, and radio 3 only when it is 2 or more.
            // Example: a maximum of 1 shows radios 1 and 2 and hides 3.
            int sub = CategoryRecursiveCountMax;
            if (sub >= 0)
            {
                groupBoxCategory.Visible = true;
                radioButtonCategory1.Visible = sub >= 0;
                radioButtonCategory1.Visible = sub >= 0;
                radioButtonCategory2.Visible = sub >= 1;
                radioButtonCategory3.Visible = sub >= 2;
                // CategoryRecursiveCount values -1 to 2 check radios 0 to 3 in turn. Any other
                // value leaves all four unchecked.
                switch (CategoryRecursiveCount)
                {
                    case -1:
                        radioButtonCategory0.Checked = true;
                        radioButtonCategory1.Checked = false;
                        radioButtonCategory2.Checked = false;
                        radioButtonCategory3.Checked = false;
                        break;
                    case 0:
                        radioButtonCategory0.Checked = false;
                        radioButtonCategory1.Checked = true;
                        radioButtonCategory2.Checked = false;
                        radioButtonCategory3.Checked = false;
                        break;
                    case 1:
                        radioButtonCategory0.Checked = false;
                        radioButtonCategory1.Checked = false;
                        radioButtonCategory2.Checked = true;
                        radioButtonCategory3.Checked = false;
                        break;
                    case 2:
                        radioButtonCategory0.Checked = false;
                        radioButtonCategory1.Checked = false;
                        radioButtonCategory2.Checked = false;
                        radioButtonCategory3.Checked = true;
                        break;
                    default:
                        radioButtonCategory0.Checked = false;
                        radioButtonCategory1.Checked = false;
                        radioButtonCategory2.Checked = false;
                        radioButtonCategory3.Checked = false;
                        break;
                }
            }
            else
            {
                groupBoxCategory.Visible = false;
            }

            // The sub-options are refreshed last, after the category state is set.
            UpdateFunctionOptionCheckBoxSelectMultipleLayout();
            UpdateFunctionOptionGroupBoxSearchBarcode();
            UpdateFunctionOptionCheckBoxSearchByMultipleKeywords();
            UpdateFunctionOptionRadioButtonTaxRate();
        }

        private void UpdateExpandedFunctionOption()
        {
            checkBoxExpandedParameterUse.Enabled = IsEnableExpandedParameterUse;
            checkBoxExpandedParameterUse.Checked = ExpandedParameterUse;
        }

        /// <summary>
        /// Select-multiple-layout applies only to preset table projects. Save-selected-layout is
        /// enabled only while select-multiple is checked, and the clear timing label and combo
        /// follow save-selected-layout. For other projects all of these are disabled and
        /// select-multiple is unchecked.
        /// </summary>
        private void UpdateFunctionOptionCheckBoxSelectMultipleLayout()
        {
            if (mIsPresetTableProject)
            {
                checkBoxSelectMultipleLayout.Visible = IsEnabledSelectMultipleLayout;
                checkBoxSelectMultipleLayout.Enabled = IsEnabledSelectMultipleLayout;
                // The checkboxes are set from the stored properties, not from the current control
                // state, so unsaved clicks are overwritten.
                checkBoxSelectMultipleLayout.Checked = SelectMultipleLayout;
                if (IsEnabledSelectedLayout)
                {
                    checkBoxSaveSelectedLayout.Enabled = checkBoxSelectMultipleLayout.Checked;
                    checkBoxSaveSelectedLayout.Checked = SelectedLayout;
                    lblClearTimingInputValue.Enabled = checkBoxSaveSelectedLayout.Checked;
                    comboBoxClearTimingSelectedLayout.Enabled = checkBoxSaveSelectedLayout.Checked;
                    comboBoxClearTimingSelectedLayout.SelectedItem = ClearTimingSelectedLayout;
                }
                else
                {
                    checkBoxSaveSelectedLayout.Enabled = false;
                    lblClearTimingInputValue.Enabled = false;
                    comboBoxClearTimingSelectedLayout.Enabled = false;
                }
            }
            else
            {
                checkBoxSelectMultipleLayout.Enabled = false;
                checkBoxSelectMultipleLayout.Checked = false;
                checkBoxSaveSelectedLayout.Enabled = false;
                lblClearTimingInputValue.Enabled = false;
                comboBoxClearTimingSelectedLayout.Enabled = false;
            }
        }

        /// <summary>
        /// The search group is visible whenever the mode is available, but it can be edited only in
        /// preset table projects.
        /// </summary>
        private void UpdateFunctionOptionGroupBoxSearchBarcode()
        {
            if (IsEnabledSearchBarcodeMode)
            {
                groupBoxSearchBarcode.Visible = true;
                groupBoxSearchBarcode.Enabled = mIsPresetTableProject;
                switch (SearchBarcodeMode)
                {
                    // While SelectMultipleLayout is on, the compatibility radio is disabled. In
                    // compatibility mode the check also moves to the preset table field radio.
                    case SearchBarcodeModes.selectPresetTableField:
                        radioButtonSelectPresetTableField.Checked = true;
                        radioButtonCompatibilityModeByFItoolPRO.Checked = false;
                        radioButtonCompatibilityModeByFItoolPRO.Enabled = !SelectMultipleLayout;
                        checkBoxUseDataJoinedItemForSearchBarcode.Enabled = false;
                        break;
                    case SearchBarcodeModes.compatibilityModeByFItoolPRO:
                        radioButtonSelectPresetTableField.Checked = SelectMultipleLayout;
                        radioButtonCompatibilityModeByFItoolPRO.Checked = !SelectMultipleLayout;
                        radioButtonCompatibilityModeByFItoolPRO.Enabled = !SelectMultipleLayout;
                        // The data-joined-item checkbox is enabled only in compatibility mode.
                        checkBoxUseDataJoinedItemForSearchBarcode.Enabled = true;
                        break;
                    default:
                        radioButtonCompatibilityModeByFItoolPRO.Enabled = !SelectMultipleLayout;
                        break;
                }
            }
            else
            {
                groupBoxSearchBarcode.Visible = false;
            }
        }

        private void UpdateFunctionOptionCheckBoxSearchByMultipleKeywords()
        {
            checkBoxSearchByMultipleKeywords.Enabled = IsEnabledSearchByMultipleKeywords;
            checkBoxSearchByMultipleKeywords.Checked = SearchByMultipleKeywords;
        }

        /// <summary>
        /// radioButtonTaxRate switches between the tax rate inputs and the discount rate.
        /// Referencing the common settings disables the local tax rate. Multi tax rate also needs
        /// its checkbox checked and IsEnabledMultiTaxRate.
        /// </summary>
        private void UpdateFunctionOptionRadioButtonTaxRate()
        {
            numericUpDownTaxRate.Enabled =
                !checkBoxIsReferenceCommonSettingsTaxRate.Checked &&
                radioButtonTaxRate.Checked;
            numericUpDownMultiTaxRate.Enabled =
                radioButtonTaxRate.Checked &&
                checkBoxIsMultiTaxRate.Checked &&
                !checkBoxIsReferenceCommonSettingsTaxRate.Checked &&
                IsEnabledMultiTaxRate;
            numericUpDownDiscountRate.Enabled = !radioButtonTaxRate.Checked;
            checkBoxIsReferenceCommonSettingsTaxRate.Enabled = radioButtonTaxRate.Checked;
            checkBoxIsMultiTaxRate.Enabled = radioButtonTaxRate.Checked && IsEnabledMultiTaxRate;
        }

        private void UpdateProjectTypeLayoutEnabled()
        {
            comboBoxLayoutType2.Enabled = radioButtonLayout.Checked;
        }

        /// <summary>
        /// Checks run in a fixed order. The first failure focuses the related control where there
        /// is one and throws InvalidOperationException with a localized message. mLayoutSettings
        /// must be non-null.
        /// </summary>
        private void CheckBasicSettings()
        {
            PrinterInfo pi = mLayoutSettings.PrinterInfo;
            if (pi == null)
            {
                listViewPrinter.Select();
                throw new InvalidOperationException(ErrorMessage.PrinterIsNotSelected);
            }

            if (comboBoxSheetType.SelectedItem == null)
            {
                comboBoxSheetType.Select();
                throw new InvalidOperationException(ErrorMessage.MessageSaveBasicSelectSheet);
            }

            if (comboBoxSensorType.SelectedItem == null)
            {
                comboBoxSensorType.Select();
                throw new InvalidOperationException(ErrorMessage.MessageSaveBasicSensorType);
            }

            // The sheet limits come from mLayoutSettings in millimetres. They are converted to the
            // configured unit of length through the printer's conversions, and Mm or any other
            // unit uses them unchanged.
            PrinterBasicInfo pbi = pi.BasicInfo;
            decimal minHeight, maxHeight, minWidth, maxWidth;
            MeasureTypes measureLength = LibraryConfiguration.Default.UnitOfLength;
            int decimalPlaces = LayoutSettings.GetDecimalPlacesOfSheetSize(measureLength);
            switch (measureLength)
            {
                case MeasureTypes.Dot:
                    minHeight = (decimal)pbi.MmToDot((float)mLayoutSettings.SheetHeightMin);
                    maxHeight = (decimal)pbi.MmToDot((float)mLayoutSettings.SheetHeightMax);
                    minWidth = (decimal)pbi.MmToDot((float)mLayoutSettings.SheetWidthMin);
                    maxWidth = (decimal)pbi.MmToDot((float)mLayoutSettings.SheetWidthMax);
                    break;
                case MeasureTypes.Inch:
                    minHeight = (decimal)pbi.MmToInch((float)mLayoutSettings.SheetHeightMin);
                    maxHeight = (decimal)pbi.MmToInch((float)mLayoutSettings.SheetHeightMax);
                    minWidth = (decimal)pbi.MmToInch((float)mLayoutSettings.SheetWidthMin);
                    maxWidth = (decimal)pbi.MmToInch((float)mLayoutSettings.SheetWidthMax);
                    break;
                case MeasureTypes.Mm:
                default:
                    minHeight = mLayoutSettings.SheetHeightMin;
                    maxHeight = mLayoutSettings.SheetHeightMax;
                    minWidth = mLayoutSettings.SheetWidthMin;
                    maxWidth = mLayoutSettings.SheetWidthMax;
                    break;
            }

            // Each bound is rounded to the unit's decimal places, with midpoints rounded away from
            // zero. Example: with two places, 25.405 becomes 25.41 and -25.405 becomes -25.41.
            minHeight = Math.Round(minHeight, decimalPlaces, MidpointRounding.AwayFromZero);
            maxHeight = Math.Round(maxHeight, decimalPlaces, MidpointRounding.AwayFromZero);
            minWidth = Math.Round(minWidth, decimalPlaces, MidpointRounding.AwayFromZero);
            maxWidth = Math.Round(maxWidth, decimalPlaces, MidpointRounding.AwayFromZero);

            decimal heightValue = numericUpDownHeight.Value;
            // Both bounds are inclusive. When the height control is disabled, focus goes to the
            // section 1 height if it is visible, and otherwise no control is focused. The error is
            // thrown either way.
            if (heightValue < minHeight || heightValue > maxHeight)
            {
                if (numericUpDownHeight.Enabled)
                {
                    numericUpDownHeight.Select();
                    numericUpDownHeight.Select(0, numericUpDownHeight.Text.Length);
                }
                else if (numericUpDownSection1Height.Visible)
                {
                    numericUpDownSection1Height.Select();
                    numericUpDownSection1Height.Select(0, numericUpDownSection1Height.Text.Length);
                }
                // Formatting with the invariant culture always prints the bounds with a '.'
                // decimal point.
                string s = string.Format(CultureInfo.InvariantCulture, ErrorMessage.OutOfSheetHeight, minHeight, maxHeight);
                throw new InvalidOperationException(s);
            }

            decimal widthValue = numericUpDownWidth.Value;
            if (widthValue < minWidth || widthValue > maxWidth)
            {
                numericUpDownWidth.Select();
                numericUpDownWidth.Select(0, numericUpDownWidth.Text.Length);
                string s = string.Format(CultureInfo.InvariantCulture, ErrorMessage.OutOfSheetWidth, minWidth, maxWidth);
                throw new InvalidOperationException(s);
            }

            // The currency checks run only when the currency page is in the tab control. In wizard
            // mode that control holds only the page being shown.
            if (tabControlSettings.TabPages.Contains(tabPageCurrency))
            {
                if (string.IsNullOrEmpty(comboBoxCurrencySymbol.Text))
                {
                    throw new InvalidOperationException(ErrorMessage.NoCurrencySymbol);
                }

                if (string.IsNullOrEmpty(comboBoxDecimalSeparator.Text))
                {
                    throw new InvalidOperationException(ErrorMessage.NoDecimalSeparator);
                }

                if (string.IsNullOrEmpty(comboBoxGroupSeparator.Text))
                {
                    throw new InvalidOperationException(ErrorMessage.NoGroupSeparator);
                }
            }

            // The date checks and the container master check run only after every check above
            // passes.
            CheckBasicDate();
            CheckContainMaster(pi);
        }

        /// <summary>
        /// A limit is either a fixed numeric value or a number read from a referenced layout field.
        /// A reference counts only when the field exists, has text, uses the Numeric input check
        /// and is not DataSet; otherwise it is skipped silently. When both limits are enabled,
        /// upper must not be below lower. Referenced limits must also lie within -999 to 999.
        /// </summary>
        private void CheckBasicDate()
        {
            if (tabControlSettings.TabPages.Contains(tabPageBaseDate))
            {
                if (checkBoxLowerLimitCheck.Checked && checkBoxUpperLimitCheck.Checked)
                {
                    if (radioButtonLowerLimitCheckFixed.Checked)
                    {
                        if (radioButtonUpperLimitCheckFixed.Checked)
                        {
                            // Example: a lower limit of 5 with an upper limit of 3 throws, while 3
                            // and 3 pass.
                            double lowerLimit = (double)numericUpDownLowerLimitCheck.Value;
                            double upperLimit = (double)numericUpDownUpperLimitCheck.Value;
                            if (upperLimit < lowerLimit)
                            {
                                throw new InvalidOperationException(ErrorMessage.BaseDateChangeRangeConsistencyError);
                            }
                        }
                        if (radioButtonUpperLimitCheckReference.Checked)
                        {
                            LayoutItemField fi = GetReferenceField(
                                comboBoxUpperLimitCheckReference.Text);
                            if (fi != null &&
                                !string.IsNullOrEmpty(fi.Text) &&
                                fi.InputCharCheckType == InputCharCheckTypes.Numeric &&
                                !fi.DataSet)
                            {
                                double lowerLimit =
                                    (double)numericUpDownLowerLimitCheck.Value;
                                // double.Parse uses the current culture, so text it cannot parse
                                // raises FormatException rather than the range message.
                                double upperLimit = double.Parse(fi.Text);
                                if (upperLimit < lowerLimit)
                                {
                                    throw new InvalidOperationException(
                                        ErrorMessage.BaseDateChangeRangeConsistencyError);
                                }
                            }
                        }
                    }
                    else if (radioButtonLowerLimitCheckReference.Checked)
                    {
                        LayoutItemField fi = GetReferenceField(
                            comboBoxLowerLimitCheckReference.Text);
                        if (fi != null &&
                            !string.IsNullOrEmpty(fi.Text) &&
                            fi.InputCharCheckType == InputCharCheckTypes.Numeric &&
                            !fi.DataSet)
                        {
                            double lowerLimit = double.Parse(fi.Text);
                            if (radioButtonUpperLimitCheckFixed.Checked)
                            {
                                double upperLimit =
                                    (double)numericUpDownUpperLimitCheck.Value;
                                if (upperLimit < lowerLimit)
                                {
                                    throw new InvalidOperationException(
                                        ErrorMessage.BaseDateChangeRangeConsistencyError);
                                }
                            }
                            if (radioButtonUpperLimitCheckReference.Checked)
                            {
                                LayoutItemField ofi = GetReferenceField(
                                    comboBoxUpperLimitCheckReference.Text);
                                if (ofi != null &&
                                    !string.IsNullOrEmpty(ofi.Text) &&
                                    ofi.InputCharCheckType == InputCharCheckTypes.Numeric &&
                                    !ofi.DataSet)
                                {
                                    double upperLimit = double.Parse(ofi.Text);
                                    if (upperLimit < lowerLimit)
                                    {
                                        throw new InvalidOperationException(
                                            ErrorMessage.BaseDateChangeRangeConsistencyError);
                                    }
                                }
                            }
                        }
                    }
                }

                // Range check for a referenced upper limit, which runs even when the lower limit
                // check is off.
                if (checkBoxUpperLimitCheck.Checked &&
                    !radioButtonUpperLimitCheckFixed.Checked &&
                    radioButtonUpperLimitCheckReference.Checked)
                {
                    LayoutItemField fi = GetReferenceField(
                        comboBoxUpperLimitCheckReference.Text);
                    if (fi != null &&
                        !string.IsNullOrEmpty(fi.Text) &&
                        fi.InputCharCheckType == InputCharCheckTypes.Numeric &&
                        !fi.DataSet)
                    {
                        double limit = double.Parse(fi.Text.Trim());
                        // Both ends are inclusive. Example: 999 and -999 pass, while 1000 throws.
                        if (limit < -999 || limit > 999)
                        {
                            throw new InvalidOperationException(
                                ErrorMessage.BaseDateChangeRangeUpperLimitOutside);
                        }
                    }
                }

                if (checkBoxLowerLimitCheck.Checked)
                {
                    // A fixed lower limit needs no further check here, and this block is the last
                    // one, so the return only ends the method.
                    if (radioButtonLowerLimitCheckFixed.Checked)
                    {
                        return;
                    }
                    if (radioButtonLowerLimitCheckReference.Checked)
                    {
                        LayoutItemField fi = GetReferenceField(
                            comboBoxLowerLimitCheckReference.Text);
                        if (fi != null &&
                            !string.IsNullOrEmpty(fi.Text) &&
                            fi.InputCharCheckType == InputCharCheckTypes.Numeric &&
                            !fi.DataSet)
                        {
                            double limit = double.Parse(fi.Text.Trim());
                            if (limit < -999 || limit > 999)
                            {
                                throw new InvalidOperationException(
                                    ErrorMessage.BaseDateChangeRangeLowerLimitOutside);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first layout item whose Name equals fieldName, compared ordinally and
        /// case-sensitively. It returns null for an empty name, a null item list, no match, or a
        /// first match that is not a LayoutItemField. In that last case later items are not
        /// searched.
        /// </summary>
        private LayoutItemField GetReferenceField(string fieldName)
        {
            LayoutItemField result = null;
            if (!string.IsNullOrEmpty(fieldName) && mAllLayoutItems != null)
            {
                foreach (LayoutItem li in mAllLayoutItems)
                {
                    if (fieldName == li.Name)
                    {
                        result = li as LayoutItemField;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// This method writes the dialog values into mLayoutSettings and the saved fields. For a new
        /// project, it also stores the default project type and default layout chosen on the
        /// wizard's project type / layout pages (only that dialog type has them) in the
        /// application settings, which the caller reads to create the project.
        /// </summary>
        private void SaveBasicSettings()
        {
            // SetBasicSettings writes into mLayoutSettings first, and the printer settings below
            // use that object.
            SetBasicSettings(mLayoutSettings);

            // Base date settings are saved only for the Layout dialog type.
            if (mType == SettingTypes.Layout)
            {
                SaveBaseDateTab();
            }

            // Printer settings are applied for every type except Layout and LayoutDefault.
            if (mType != SettingTypes.Layout && mType != SettingTypes.LayoutDefault)
            {
                settingsPrinter(mLayoutSettings, false);
            }

            // These fields are copied straight from the controls with no further check.
            mValiableTaxRate1 = numericUpDownVariableTaxRate.Value;
            mValiableTaxRate2 = numericUpDownVariableTaxRate2.Value;

            mConnectionToPeripheralUse = checkBoxConnectionToPeripheralUse.Checked;

            mExpandedParameterUse = checkBoxExpandedParameterUse.Checked;

            if (mType == SettingTypes.ProjectNew)
            {
                ComboBox tmp;
                Settings settings = Properties.Settings.Default;

                // Combining mWizardPages with the pages still in the control covers both wizard
                // mode, where the control holds one page, and the non-wizard case, where
                // mWizardPages may be null.
                List<TabPage> wizardPages = new List<TabPage>();
                if (mWizardPages != null)
                {
                    wizardPages.AddRange(mWizardPages);
                }
                foreach (TabPage tp in tabControlSettings.TabPages)
                {
                    if (!wizardPages.Contains(tp))
                    {
                        wizardPages.Add(tp);
                    }
                }
                // If the project type page is present but neither radio is checked,
                // DefaultProjectType keeps its old value. Without preset tables it is not touched
                // here.
                if (IsAvailablePresetTable &&
                    wizardPages.Contains(tabPageProjectType))
                {
                    if (radioButtonPresetTable.Checked)
                    {
                        settings.DefaultProjectType = DefaultProjectTypes.PresetTable;
                    }
                    else if (radioButtonLayout.Checked)
                    {
                        settings.DefaultProjectType = DefaultProjectTypes.StandardLayout;
                    }
                }
                else if (IsAvailablePresetTable &&
                    !wizardPages.Contains(tabPageProjectType))
                {
                    settings.DefaultProjectType = DefaultProjectTypes.StandardLayout;
                }

                if (!IsAvailablePresetTable ||
                    settings.DefaultProjectType == DefaultProjectTypes.StandardLayout)
                {
                    // The combo on the project type page takes priority over the one on the layout
                    // page. With neither page present, the stored DefaultLayout is kept.
                    // SelectedIndex is stored as-is, so it may be -1 when nothing is selected.
                    if (wizardPages.Contains(tabPageProjectType))
                    {
                        tmp = comboBoxLayoutType2;
                    }
                    else if (wizardPages.Contains(tabPageLayout))
                    {
                        tmp = comboBoxLayoutType;
                    }
                    else
                    {
                        tmp = null;
                    }
                    if (IsAvailableTemplateLayout)
                    {
                        if (tmp != null)
                        {
                            settings.DefaultLayout = tmp.SelectedIndex;
                        }
                    }
                    else
                    {
                        // Without template layouts, DefaultLayout is fixed at 1 whatever the
                        // combos hold.
                        settings.DefaultLayout = 1;
                    }
                }
                // The checkbox is stored inverted: checking it turns off
                // VisibleSelectDefaultLayout, which decides whether WizardGoToNextPage adds the
                // layout page.
                settings.VisibleSelectDefaultLayout = !checkBoxUnvisible.Checked;
            }
        }
    }
}
