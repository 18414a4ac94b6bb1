/*
 * Fills the controls of the property window's group boxes from the layout element held in
 * CurrentObject, one method per group. Each method casts CurrentObject to the element type its
 * group edits and does nothing if the cast fails. Otherwise it copies each IsEnabled flag into a
 * control's Enabled or Visible state and the current value into the control. Length fields all
 * take their decimal places, step and unit label from the configured unit of length, and every
 * numeric range is widened to include the current value before that value is assigned. The methods
 * share no state besides CurrentObject, Site and the controls, so they can be called in any order.
 * Any exception stops the method and is shown in an error message box titled with the application
 * title instead of being rethrown.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using DalleTro;
using DalleTro.Elements;
using LayoutSettings = DalleTro.Elements.LayoutSettings;
using DalleTro.Files;
using SylaRio.PropertyDataDialog;

namespace SylaRio {
    /// <summary>
    /// Property DataWindow
    /// </summary>
    public partial class PropertyDataWindow :
    DockContent,
    System.Windows.Forms.IMessageFilter,
    SylaRio.PropertyDataDialog.INotifyPropertyValueChanged,
    SylaRio.PropertyDataDialog.INotifyPropertyFontValueChanged,
    SylaRio.PropertyDataDialog.INotifyPropertyVerticalRelativePositionValueChanged {
        /// <summary>
        /// Sets up the group that picks where a graphic comes from: which registration radio
        /// buttons can be used and which is checked, whether a drawing file can be chosen, and the
        /// table-definition combo. Any CurrentObject that is not a LayoutItemGraphic leaves every
        /// control in the group as it was.
        /// </summary>
        private void GroupBoxGraphicSelectSetup() {
            try {
                LayoutItemGraphic item = CurrentObject as LayoutItemGraphic;
                if (item != null) {
                    // Registration method
                    DalleTro.Elements.GraphicGuiTypes typeForGui = item.TypeForGui;
                    // Each radio button is enabled from its own flag, independently of which
                    // button gets checked, so the checked button can also be a disabled one.
                    radioButtonDirectGraphic.Enabled = item.IsEnabledTypesForGuiDirect;
                    radioButtonGraphicNoFixed.Enabled = item.IsEnabledTypesForGuiProject;
                    radioButtonGraphicNoDataSet.Enabled = item.IsEnabledTypesForGuiProjectDataSet;
                    // A TypeForGui value not listed here falls to default and checks nothing, so
                    // whichever button was checked for the previous object stays checked.
                    switch (typeForGui) {
                        case DalleTro.Elements.GraphicGuiTypes.Direct:
                            radioButtonDirectGraphic.Checked = true;
                            break;
                        case DalleTro.Elements.GraphicGuiTypes.Project:
                            radioButtonGraphicNoFixed.Checked = true;
                            break;
                        case DalleTro.Elements.GraphicGuiTypes.ProjectDataSet:
                            radioButtonGraphicNoDataSet.Checked = true;
                            break;
                        default:
                            break;
                    }

                    // Specify a drawing file
                    buttonSelectGraphic.Enabled = item.IsEnabledDirectGraphic;

                    //Table definition specification
                    bool isEnabled = item.IsEnabledGraphicNo;
                    // One flag drives both the combo's Enabled state and whether its list is
                    // rebuilt at all.
                    comboBoxPresetTableDefinitionGraphic.Enabled = isEnabled;
                    if (isEnabled) {
                        // The helper gets the combo, the item, the property name "GraphicNo", the
                        // Site and the current GraphicNo, so the list is rebuilt for this item
                        // each time the group is set up.
                        ComboBoxListHelper.CreateComboBoxProjectGraphic(comboBoxPresetTableDefinitionGraphic,
                                                                            item, "GraphicNo",
                                                                            Site, item.GraphicNo);
                    }
                    else {
                        // Clearing the selection while disabled keeps a number picked for an
                        // earlier object from showing next to an item that cannot use it.
                        comboBoxPresetTableDefinitionGraphic.SelectedItem = null;
                    }
                }
            }
            catch (System.Exception errorInfo) {
                // Controls set before the exception keep their new state; the rest keep whatever
                // they showed before, and only the message text reaches the user.
                System.Windows.Forms.MessageBox.Show(
                    errorInfo.Message,
                    SylaRio.Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error
                );
            }
        }
        /// <summary>
        /// Input-tab version of GroupBoxGraphicSelectSetup, working on the "Input" controls, which
        /// also sets the clear button, the change-at-printing checkbox and the binarization method
        /// combo.
        /// </summary>
        private void GroupBoxGraphicSelectInputSetup() {
            try {
                LayoutItemGraphic item = CurrentObject as LayoutItemGraphic;
                if (item != null) {
                    // Registration method
                    DalleTro.Elements.GraphicGuiTypes typeForGui = item.TypeForGui;
                    // As in the non-input group, availability and the checked state come from
                    // separate properties of the item.
                    radioButtonDirectGraphicInput.Enabled = item.IsEnabledTypesForGuiDirect;
                    radioButtonGraphicNoFixedInput.Enabled = item.IsEnabledTypesForGuiProject;
                    radioButtonGraphicNoDataSetInput.Enabled = item.IsEnabledTypesForGuiProjectDataSet;
                    // An unmatched TypeForGui leaves the earlier check in place.
                    switch (typeForGui) {
                        case DalleTro.Elements.GraphicGuiTypes.Direct:
                            radioButtonDirectGraphicInput.Checked = true;
                            break;
                        case DalleTro.Elements.GraphicGuiTypes.Project:
                            radioButtonGraphicNoFixedInput.Checked = true;
                            break;
                        case DalleTro.Elements.GraphicGuiTypes.ProjectDataSet:
                            radioButtonGraphicNoDataSetInput.Checked = true;
                            break;
                        default:
                            break;
                    }

                    // Specify a drawing file
                    bool isEnabled = item.IsEnabledDirectGraphic;
                    buttonSelectGraphicInput.Enabled = isEnabled;
                    // Clearing needs both the right to set a direct graphic and a graphic to
                    // clear; for example, IsEnabledDirectGraphic true with DirectGraphic null
                    // enables the select button but leaves the clear button grey.
                    buttonClearGraphicInput.Enabled = (isEnabled && (item.DirectGraphic != null));

                    //Table definition specification
                    bool enabled = item.IsEnabledGraphicNo;
                    // The table-definition combo follows IsEnabledGraphicNo just as in the
                    // non-input group.
                    comboBoxPresetTableDefinitionGraphicInput.Enabled = enabled;
                    if (enabled) {
                        ComboBoxListHelper.CreateComboBoxProjectGraphic(comboBoxPresetTableDefinitionGraphicInput,
                                                                            item, "GraphicNo",
                                                                            Site, item.GraphicNo);
                    }
                    else {
                        // Drops any earlier selection while the combo is disabled.
                        comboBoxPresetTableDefinitionGraphicInput.SelectedItem = null;
                    }

                    // Enabled and Checked are set from separate properties, so a disabled checkbox
                    // still shows the stored Input value.
                    checkBoxChangeAtPrintingGraphic.Enabled = item.IsEnabledInput;
                    checkBoxChangeAtPrintingGraphic.Checked = item.Input;

                    // The combo is enabled from its flag, but the helper below runs in both cases.
                    comboBoxGraphicBinarizationMethod.Enabled = item.IsEnabledBinarizationMethod;
                    // The helper gets the current BinarizationMethod even when the combo is
                    // disabled, so the list is refreshed for every graphic item.
                    ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxGraphicBinarizationMethod,
                                                                            item, "BinarizationMethod",
                                                                            Site, item.BinarizationMethod,
                                                                            false);
                }
            }
            catch (System.Exception errorInfo) {
                System.Windows.Forms.MessageBox.Show(
                    errorInfo.Message,
                    SylaRio.Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error
                );
            }
        }
        /// <summary>
        /// Sets up the general height and width fields for frames and tables; every other
        /// LayoutItem passes the cast but skips the whole body, leaving the size controls
        /// untouched.
        /// </summary>
        private void GroupBoxSizeSetup() {
            try {
                LayoutItem item = CurrentObject as LayoutItem;
                if (item != null) {
                    if (item is LayoutItemFrame || item is LayoutItemTable) {
                        // The unit is read from the library configuration on every call, so a
                        // changed unit setting shows up the next time the group is set up.
                        MeasureTypes unitType = LibraryConfiguration.Default.UnitOfLength;

                        //Number of decimal places, step, unit display string
                        int decimalPlaces = LayoutSettings.GetDecimalPlacesOfCoordinate(unitType);
                        // Step per arrow click for the chosen unit, taken from this class's
                        // GetIncrementOfLength.
                        decimal increment = GetIncrementOfLength(unitType);
                        string unitString = LayoutSettings.GetUnitStringOfLength(unitType);

                        //height
                        numericUpDownSizeHeight.Enabled = item.IsEnabledHeight;
                        decimal heightValue = item.Height;
                        // The range is widened to include the current value: with HeightMin 1,
                        // HeightMax 100 and Height 120, Minimum stays 1 and Maximum becomes 120
                        // instead of 100.
                        numericUpDownSizeHeight.Minimum = Math.Min(item.HeightMin, heightValue);
                        numericUpDownSizeHeight.Maximum = Math.Max(item.HeightMax, heightValue);
                        // Value is assigned only after Minimum and Maximum, because NumericUpDown
                        // throws ArgumentOutOfRangeException for a value outside its range, which
                        // would end up in the catch below.
                        numericUpDownSizeHeight.Value = heightValue;
                        numericUpDownSizeHeight.DecimalPlaces = decimalPlaces;
                        numericUpDownSizeHeight.Increment = increment;
                        labelSizeHeightUnit.Text = unitString;

                        // Frames get an extra check on top of IsEnabledHeight.
                        if (item is LayoutItemFrame) {
                            LayoutItemFrame frame = item as LayoutItemFrame;
                            // Looks up the item named by UnderlyingObjectHeight; null means no
                            // such item was found.
                            LayoutItem heightItem = frame.LayoutFinder.GetLayoutItem(frame.UnderlyingObjectHeight);
                            // This replaces the state just set from IsEnabledHeight: height is
                            // disabled only when the frame is a variable label, a height item was
                            // found and the frame is unrotated. For example, a variable-label
                            // frame at Rotation0 with no height item stays enabled.
                            numericUpDownSizeHeight.Enabled = !frame.IsVariableLabel || heightItem == null || frame.Rotation != RotationTypes.Rotation0;
                        }

                        //width
                        numericUpDownSizeWidth.Enabled = item.IsEnabledWidth;
                        decimal widthValue = item.Width;
                        // Width uses the same widening as height, so the current width is always
                        // within range.
                        numericUpDownSizeWidth.Minimum = Math.Min(item.WidthMin, widthValue);
                        numericUpDownSizeWidth.Maximum = Math.Max(item.WidthMax, widthValue);
                        numericUpDownSizeWidth.Value = widthValue;
                        numericUpDownSizeWidth.DecimalPlaces = decimalPlaces;
                        numericUpDownSizeWidth.Increment = increment;
                        labelSizeWidthUnit.Text = unitString;

                        // The relative-position button is shown only for frames; for tables it is
                        // hidden, though its Enabled state is still computed.
                        buttonHeightRelativePosition.Visible = (item is LayoutItemFrame);
                        // Uses the item's own variable-label flag and rotation; unlike the height
                        // field, it does not look for a height item.
                        buttonHeightRelativePosition.Enabled = (item.IsVariableLabel && (item.Rotation == RotationTypes.Rotation0));
                    }
                }
            }
            catch (System.Exception errorInfo) {
                // An exception from the height part leaves the width controls and the
                // relative-position button as they were.
                System.Windows.Forms.MessageBox.Show(
                    errorInfo.Message,
                    SylaRio.Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error
                );
            }
        }
        /// <summary>
        /// Sets up the display group of a graphic item: horizontal and vertical alignment
        /// checkboxes, reverse, print suppression and the detail button.
        /// </summary>
        private void GroupBoxDisplayGraphicSetup() {
            try {
                LayoutItemGraphic item = CurrentObject as LayoutItemGraphic;
                if (item != null) {
                    bool isEnabledAlignH = item.IsEnabledHorizontalAlignment;
                    // All three horizontal checkboxes share one enable flag.
                    checkBoxAlignLeftGraphic.Enabled = isEnabledAlignH;
                    checkBoxAlignCenterGraphic.Enabled = isEnabledAlignH;
                    checkBoxAlignRightGraphic.Enabled = isEnabledAlignH;

                    DalleTro.Files.HorizontalAlignmentTypes alignH = item.HorizontalAlignment;
                    // The three checkboxes act as one choice: at most one is checked, and none
                    // when alignment is disabled. For example, alignH Right with the flag set
                    // checks only Right; with the flag cleared all three are unchecked whatever
                    // the stored value.
                    checkBoxAlignLeftGraphic.Checked = (isEnabledAlignH && alignH == DalleTro.Files.HorizontalAlignmentTypes.Left);
                    checkBoxAlignCenterGraphic.Checked = (isEnabledAlignH && alignH == DalleTro.Files.HorizontalAlignmentTypes.Center);
                    checkBoxAlignRightGraphic.Checked = (isEnabledAlignH && alignH == DalleTro.Files.HorizontalAlignmentTypes.Right);

                    bool isEnabledAlignV = item.IsEnabledVerticalAlignment;
                    // The vertical checkboxes share their own flag, separate from the horizontal
                    // one.
                    checkBoxAlignTopGraphic.Enabled = isEnabledAlignV;
                    checkBoxAlignMiddleGraphic.Enabled = isEnabledAlignV;
                    checkBoxAlignBottomGraphic.Enabled = isEnabledAlignV;

                    DalleTro.Files.VerticalAlignmentTypes alignV = item.VerticalAlignment;
                    // Same rule as horizontal: Top, Middle or Bottom is checked only if vertical
                    // alignment is enabled and matches.
                    checkBoxAlignTopGraphic.Checked = (isEnabledAlignV && (alignV == DalleTro.Files.VerticalAlignmentTypes.Top));
                    checkBoxAlignMiddleGraphic.Checked = (isEnabledAlignV && alignV == DalleTro.Files.VerticalAlignmentTypes.Middle);
                    checkBoxAlignBottomGraphic.Checked = (isEnabledAlignV && alignV == DalleTro.Files.VerticalAlignmentTypes.Bottom);

                    checkBoxReverseGraphic.Enabled = item.IsEnabledReverse;
                    // Reverse is shown as stored, even when the checkbox is disabled.
                    checkBoxReverseGraphic.Checked = item.Reverse;

                    checkBoxPrintableGraphic.Enabled = (item.IsEnabledPrintable);
                    // The checkbox is inverted: it is checked when the item is not printable.
                    checkBoxPrintableGraphic.Checked = !(item.Printable);

                    // The detail button depends on IsVariableLabel, not on any IsEnabled flag.
                    buttonDisplayDetailGraphic.Enabled = item.IsVariableLabel;
                }
            }
            catch (System.Exception errorInfo) {
                // An exception here leaves the remaining checkboxes with their earlier state.
                System.Windows.Forms.MessageBox.Show(
                    errorInfo.Message,
                    SylaRio.Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error
                );
            }
        }
        /// <summary>
        /// Sets up the overall table size, using TableHeight and TableWidth with their own limits
        /// rather than the Height and Width used in GroupBoxSizeSetup, though the Enabled flags are
        /// the same IsEnabledHeight and IsEnabledWidth.
        /// </summary>
        private void GroupBoxTableSizeSetup() {
            try {
                LayoutItemTable item = CurrentObject as LayoutItemTable;
                if (item != null) {
                    MeasureTypes unitType = LibraryConfiguration.Default.UnitOfLength;

                    //Number of decimal places, step, unit display string
                    int decimalPlaces = LayoutSettings.GetDecimalPlacesOfCoordinate(unitType);
                    decimal increment = GetIncrementOfLength(unitType);
                    string unitString = LayoutSettings.GetUnitStringOfLength(unitType);

                    //height
                    numericUpDownTableSizeHeight.Enabled = item.IsEnabledHeight;
                    decimal heightValue = item.TableHeight;
                    // Widened range, as in GroupBoxSizeSetup, so assigning TableHeight cannot
                    // throw.
                    numericUpDownTableSizeHeight.Minimum = Math.Min(item.TableHeightMin, heightValue);
                    numericUpDownTableSizeHeight.Maximum = Math.Max(item.TableHeightMax, heightValue);
                    numericUpDownTableSizeHeight.Value = heightValue;
                    numericUpDownTableSizeHeight.DecimalPlaces = decimalPlaces;
                    numericUpDownTableSizeHeight.Increment = increment;
                    labelTableSizeHeightUnit.Text = unitString;

                    //width
                    numericUpDownTableSizeWidth.Enabled = item.IsEnabledWidth;
                    decimal widthValue = item.TableWidth;
                    // Same widening for the table width.
                    numericUpDownTableSizeWidth.Minimum = Math.Min(item.TableWidthMin, widthValue);
                    numericUpDownTableSizeWidth.Maximum = Math.Max(item.TableWidthMax, widthValue);
                    numericUpDownTableSizeWidth.Value = widthValue;
                    numericUpDownTableSizeWidth.DecimalPlaces = decimalPlaces;
                    numericUpDownTableSizeWidth.Increment = increment;
                    labelTableSizeWidthUnit.Text = unitString;
                }
            }
            catch (System.Exception errorInfo) {
                System.Windows.Forms.MessageBox.Show(
                    errorInfo.Message,
                    SylaRio.Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error
                );
            }
        }
        /// <summary>
        /// Sets up the size group of a graphic item: whether size or zoom takes priority, absolute
        /// height and width, vertical and horizontal zoom percentages and the aspect-ratio lock.
        /// </summary>
        private void GroupBoxGraphicSizeSetup() {
            try {
                LayoutItemGraphic item = CurrentObject as LayoutItemGraphic;
                if (item != null) {
                    MeasureTypes unitType = LibraryConfiguration.Default.UnitOfLength;
                    //Number of decimal places, step, unit display string
                    int decimalPlaces = LayoutSettings.GetDecimalPlacesOfCoordinate(unitType);
                    decimal increment = GetIncrementOfLength(unitType);
                    string unitString = LayoutSettings.GetUnitStringOfLength(unitType);

                    // Each priority radio button has its own enable flag.
                    radioButtonGraphicSizeFixed.Enabled = item.IsEnabledPrecisionPrioritySize;
                    radioButtonGraphicSizeScaled.Enabled = item.IsEnabledPrecisionPriorityZoom;
                    // A PrecisionPriority other than Size or Zoom checks neither button and leaves
                    // the earlier one checked.
                    switch (item.PrecisionPriority) {
                        case PrecisionPriorityTypes.Size:
                            radioButtonGraphicSizeFixed.Checked = true;
                            break;
                        case PrecisionPriorityTypes.Zoom:
                            radioButtonGraphicSizeScaled.Checked = true;
                            break;
                        default:
                            break;
                    }

                    //height
                    numericUpDownGraphicSizeHeight.Enabled = item.IsEnabledHeight;
                    decimal heightValue = item.Height;
                    // Height and width follow the widen-then-assign order of the other length
                    // fields.
                    numericUpDownGraphicSizeHeight.Minimum = Math.Min(item.HeightMin, heightValue);
                    numericUpDownGraphicSizeHeight.Maximum = Math.Max(item.HeightMax, heightValue);
                    numericUpDownGraphicSizeHeight.Value = heightValue;
                    numericUpDownGraphicSizeHeight.DecimalPlaces = decimalPlaces;
                    numericUpDownGraphicSizeHeight.Increment = increment;
                    labelGraphicSizeHeightUnit.Text = unitString;

                    //width
                    numericUpDownGraphicSizeWidth.Enabled = item.IsEnabledWidth;
                    decimal widthValue = item.Width;
                    numericUpDownGraphicSizeWidth.Minimum = Math.Min(item.WidthMin, widthValue);
                    numericUpDownGraphicSizeWidth.Maximum = Math.Max(item.WidthMax, widthValue);
                    numericUpDownGraphicSizeWidth.Value = widthValue;
                    numericUpDownGraphicSizeWidth.DecimalPlaces = decimalPlaces;
                    numericUpDownGraphicSizeWidth.Increment = increment;
                    labelGraphicSizeWidthUnit.Text = unitString;

                    //Vertical%
                    numericUpDownGraphicSizeHeightPercent.Enabled = item.IsEnabledVerticalZoom;
                    // VerticalZoom is converted to double and then to decimal, because
                    // NumericUpDown works only in decimal.
                    decimal heightPercentValue = (decimal)(double)item.VerticalZoom;
                    // The percent range is widened like the lengths; DecimalPlaces and Increment
                    // are not set here, so the percent fields keep the settings they already have.
                    numericUpDownGraphicSizeHeightPercent.Minimum = Math.Min(item.VerticalZoomMin, heightPercentValue);
                    numericUpDownGraphicSizeHeightPercent.Maximum = Math.Max(item.VerticalZoomMax, heightPercentValue);
                    numericUpDownGraphicSizeHeightPercent.Value = heightPercentValue;

                    //Horizontal%
                    numericUpDownGraphicSizeWidthPercent.Enabled = item.IsEnabledHorizontalZoom;
                    // The same conversion and widening apply to the horizontal zoom.
                    decimal widthPercentValue = (decimal)(double)item.HorizontalZoom;
                    numericUpDownGraphicSizeWidthPercent.Minimum = Math.Min(item.HorizontalZoomMin, widthPercentValue);
                    numericUpDownGraphicSizeWidthPercent.Maximum = Math.Max(item.HorizontalZoomMax, widthPercentValue);
                    numericUpDownGraphicSizeWidthPercent.Value = widthPercentValue;

                    checkBoxGraphicSizeLockAspectRatio.Enabled = item.IsEnabledLockAspectRatio;
                    // The lock state is shown even when the checkbox is disabled.
                    checkBoxGraphicSizeLockAspectRatio.Checked = item.LockAspectRatio;
                }
            }
            catch (System.Exception errorInfo) {
                System.Windows.Forms.MessageBox.Show(
                    errorInfo.Message,
                    SylaRio.Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error
                );
            }
        }

        /// <summary>
        /// Sets up the "others" group of a price item: the calculation checkbox, its detail button
        /// and the reference-object checkbox.
        /// </summary>
        private void GroupBoxOthersSetup() {
            try {
                LayoutItemPrice item = CurrentObject as LayoutItemPrice;
                if (item != null) {
                    bool isEnabled = item.IsEnabledCalculation;
                    checkBoxCalculation.Enabled = isEnabled;
                    // The detail button shares the calculation checkbox's enable flag, so both are
                    // usable or unusable together.
                    buttonOthersDetail.Enabled = isEnabled;

                    checkBoxReferenceObj.Enabled = item.IsEnabledExReferenceObject;
                    // Checked only when ExtendReferenceObject and IsEnabledExReferenceObject are
                    // both true; for example, ExtendReferenceObject true with the flag cleared
                    // shows unchecked.
                    checkBoxReferenceObj.Checked = ((item.ExtendReferenceObject && item.IsEnabledExReferenceObject) ? true : false);

                    // Every Calculation value other than NoCalculation counts as on; the checkbox
                    // shows only on or off, not which calculation is chosen.
                    if (item.Calculation == PriceCalculationType.NoCalculation) {
                        checkBoxCalculation.Checked = false;
                    }
                    else {
                        checkBoxCalculation.Checked = true;
                    }
                }
            }
            catch (System.Exception errorInfo) {
                System.Windows.Forms.MessageBox.Show(
                    errorInfo.Message,
                    SylaRio.Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error
                );
            }
        }
        /// <summary>
        /// Sets up the line group of a line item: length, thickness, direction, the pattern button
        /// and the relative-width button.
        /// </summary>
        private void GroupBoxLineSetup() {
            try {
                LayoutItemLine item = CurrentObject as LayoutItemLine;
                if (item != null) {
                    MeasureTypes unitType = LibraryConfiguration.Default.UnitOfLength;

                    //Number of decimal places, step, unit display string
                    int decimalPlaces = LayoutSettings.GetDecimalPlacesOfCoordinate(unitType);
                    decimal increment = GetIncrementOfLength(unitType);
                    string unitString = LayoutSettings.GetUnitStringOfLength(unitType);

                    //long
                    numericUpDownLineLength.Enabled = item.IsEnabledLineLength;
                    decimal lengthValue = item.LineLength;
                    // Widened range so the current LineLength can be assigned without an
                    // exception.
                    numericUpDownLineLength.Minimum = Math.Min(item.LineLengthMin, lengthValue);
                    numericUpDownLineLength.Maximum = Math.Max(item.LineLengthMax, lengthValue);
                    numericUpDownLineLength.Value = lengthValue;
                    numericUpDownLineLength.DecimalPlaces = decimalPlaces;
                    numericUpDownLineLength.Increment = increment;

                    // This second assignment is the Enabled state that stays. Length is disabled
                    // exactly when the line is a variable label, vertical, has an item found for
                    // UnderlyingObjectLength, and is unrotated; for example, a horizontal line is
                    // enabled whatever else holds.
                    numericUpDownLineLength.Enabled = !(item.IsVariableLabel &&
                                                               (item.Direction == LineDirectionTypes.Vertical) &&
                                                               (item.LayoutFinder.GetLayoutItem(
                                                                                item.UnderlyingObjectLength) != null) &&
                                                               (item.Rotation == RotationTypes.Rotation0));
                    labelLineLengthUnit.Text = unitString;


                    //thickness
                    numericUpDownLineWidth.Enabled = item.IsEnabledLineWidth;
                    decimal widthValue = item.LineWidth;
                    // Thickness uses the same unit settings and widening as length.
                    numericUpDownLineWidth.Minimum = Math.Min(item.LineWidthMin, widthValue);
                    numericUpDownLineWidth.Maximum = Math.Max(item.LineWidthMax, widthValue);
                    numericUpDownLineWidth.Value = widthValue;
                    numericUpDownLineWidth.DecimalPlaces = decimalPlaces;
                    numericUpDownLineWidth.Increment = increment;
                    labelLineWidthUnit.Text = unitString;

                    //direction
                    comboBoxLineDirection.Enabled = item.IsEnabledDirection;
                    // The helper gets the current Direction, the property name "Direction" and the
                    // Site to fill the combo.
                    ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxLineDirection, item,
                                                                    "Direction",
                                                                    Site, item.Direction, false);
                    //Pattern editing
                    buttonLineDetail.Visible = item.IsEnabledPattern;
                    // Relative width is offered only for vertical, variable-label, unrotated
                    // lines, the same three conditions that help decide whether length is
                    // disabled.
                    buttonWidthRelative.Enabled = (item.Direction == LineDirectionTypes.Vertical && item.IsVariableLabel && item.Rotation == RotationTypes.Rotation0);
                }
            }
            catch (System.Exception errorInfo) {
                // An exception from the lookup or the helper skips the remaining line controls.
                System.Windows.Forms.MessageBox.Show(
                    errorInfo.Message,
                    SylaRio.Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error
                );
            }
        }
        /// <summary>
        /// Sets up the frame's corner radius, border thickness and pattern button; the frame's
        /// height and width are set by GroupBoxSizeSetup.
        /// </summary>
        private void GroupBoxFrameSetup() {
            try {
                LayoutItemFrame item = CurrentObject as LayoutItemFrame;
                if (item != null) {
                    MeasureTypes unitType = LibraryConfiguration.Default.UnitOfLength;

                    //Number of decimal places, step, unit display string
                    int decimalPlaces = LayoutSettings.GetDecimalPlacesOfCoordinate(unitType);
                    decimal increment = GetIncrementOfLength(unitType);
                    string unitString = LayoutSettings.GetUnitStringOfLength(unitType);

                    //radius of curvature
                    numericUpDownFrameCornerRadius.Enabled = item.IsEnabledCornerRadius;
                    decimal curveValue = item.CornerRadius;
                    // Widened so the current CornerRadius fits the range before it is assigned.
                    numericUpDownFrameCornerRadius.Minimum = Math.Min(item.CornerRadiusMin, curveValue);
                    numericUpDownFrameCornerRadius.Maximum = Math.Max(item.CornerRadiusMax, curveValue);
                    numericUpDownFrameCornerRadius.Value = curveValue;
                    numericUpDownFrameCornerRadius.DecimalPlaces = decimalPlaces;
                    numericUpDownFrameCornerRadius.Increment = increment;
                    labelFrameCornerRadiusUnit.Text = unitString;

                    //thickness
                    numericUpDownFrameWidth.Enabled = item.IsEnabledLineWidth;
                    decimal widthValue = item.LineWidth;
                    // Border thickness follows the same widen-then-assign order.
                    numericUpDownFrameWidth.Minimum = Math.Min(item.LineWidthMin, widthValue);
                    numericUpDownFrameWidth.Maximum = Math.Max(item.LineWidthMax, widthValue);
                    numericUpDownFrameWidth.Value = widthValue;
                    numericUpDownFrameWidth.DecimalPlaces = decimalPlaces;
                    numericUpDownFrameWidth.Increment = increment;
                    labelFrameWidthUnit.Text = unitString;

                    //Pattern editing
                    buttonFrameDetail.Visible = item.IsEnabledPattern;
                }
            }
            catch (System.Exception errorInfo) {
                System.Windows.Forms.MessageBox.Show(
                    errorInfo.Message,
                    SylaRio.Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error
                );
            }
        }
        /// <summary>
        /// Sets up the table layout group: corner radius, row and column counts, the position of
        /// one chosen interior horizontal and vertical line, and the three kinds of line widths.
        /// </summary>
        private void GroupBoxTableSetup() {
            try {
                LayoutItemTable item = CurrentObject as LayoutItemTable;
                if (item != null) {
                    MeasureTypes unitType = LibraryConfiguration.Default.UnitOfLength;

                    //Number of decimal places, step, unit display string
                    int decimalPlaces = LayoutSettings.GetDecimalPlacesOfCoordinate(unitType);
                    decimal increment = GetIncrementOfLength(unitType);
                    string unitString = LayoutSettings.GetUnitStringOfLength(unitType);

                    //radius of curvature
                    numericUpDownTableCornerRadius.Enabled = item.IsEnabledCornerRadius;
                    decimal curveValue = item.CornerRadius;
                    numericUpDownTableCornerRadius.Minimum = Math.Min(item.CornerRadiusMin, curveValue);
                    numericUpDownTableCornerRadius.Maximum = Math.Max(item.CornerRadiusMax, curveValue);
                    numericUpDownTableCornerRadius.Value = curveValue;
                    numericUpDownTableCornerRadius.DecimalPlaces = decimalPlaces;
                    numericUpDownTableCornerRadius.Increment = increment;
                    labelTableCornerRadiusUnit.Text = unitString;

                    //Number of lines
                    numericUpDownRowCount.Enabled = item.IsEnabledRowCount;
                    decimal rowValue = item.RowCount;
                    // Counts have no DecimalPlaces or Increment set here, so they keep their
                    // existing settings; the range is widened like the lengths.
                    numericUpDownRowCount.Minimum = Math.Min(item.RowCountMin, rowValue);
                    numericUpDownRowCount.Maximum = Math.Max(item.RowCountMax, rowValue);
                    numericUpDownRowCount.Value = rowValue;

                    numericUpDownColumnCount.Enabled = item.IsEnabledColCount;
                    decimal colValue = item.ColCount;
                    numericUpDownColumnCount.Minimum = Math.Min(item.ColCountMin, colValue);
                    numericUpDownColumnCount.Maximum = Math.Max(item.ColCountMax, colValue);
                    numericUpDownColumnCount.Value = colValue;

                    // Row-height editing first follows IsEnabledRowHeight; the branch below may
                    // turn it off.
                    comboBoxTableHorizontalLineSelection.Enabled = item.IsEnabledRowHeight;
                    numericUpDownTableHorizontalLinePosition.Enabled = item.IsEnabledRowHeight;
                    //Select a horizontal line
                    if (item.RowCount > 1) {
                        // The current text is read before the list is rebuilt, so the line the
                        // user picked can survive the rebuild.
                        string selectedHorizeLineString = comboBoxTableHorizontalLineSelection.Text;
                        comboBoxTableVerticalLineSelection.BeginUpdate();
                        try {
                            comboBoxTableHorizontalLineSelection.Items.Clear();
                            // Starts at 1 and stops before RowCount, so the outer borders are not
                            // offered.
                            for (int i = 1; i < item.RowCount; i++) {
                                comboBoxTableHorizontalLineSelection.Items.Add(i);
                            }
                        }
                        finally {
                            comboBoxTableVerticalLineSelection.EndUpdate();
                        }
                        int selectedHorizeLine = 0;
                        if (string.IsNullOrEmpty(selectedHorizeLineString.Trim())) {
                            selectedHorizeLine = 1;
                        }
                        else {
                            // Text that is not a whole number makes int.Parse throw, which ends in
                            // the error message box below.
                            selectedHorizeLine = int.Parse(selectedHorizeLineString, CultureInfo.InvariantCulture);
                        }
                        if (selectedHorizeLine >= item.RowCount) {
                            selectedHorizeLine = 1;
                        }
                        // Writes the chosen number back so the combo shows the line whose position
                        // is loaded.
                        comboBoxTableHorizontalLineSelection.Text = selectedHorizeLine.ToString("D", CultureInfo.InvariantCulture);
                        // The position getters take a zero-based index, hence selectedHorizeLine -
                        // 1.
                        decimal horizeValue = item.GetHorizontalLinePosition(selectedHorizeLine - 1);
                        // The position range is widened around the current value, as with the
                        // other lengths.
                        numericUpDownTableHorizontalLinePosition.Minimum = Math.Min(item.GetHorizontalLinePositionMin(selectedHorizeLine - 1), horizeValue);
                        numericUpDownTableHorizontalLinePosition.Maximum = Math.Max(item.GetHorizontalLinePositionMax(selectedHorizeLine - 1), horizeValue);
                        numericUpDownTableHorizontalLinePosition.Value = horizeValue;
                    }
                    else {
                        // With a single row there is no interior line, so both controls are
                        // disabled whatever IsEnabledRowHeight says.
                        comboBoxTableHorizontalLineSelection.Enabled = false;
                        numericUpDownTableHorizontalLinePosition.Enabled = false;
                    }
                    // Unit settings are applied in both branches, so a disabled position field
                    // still shows the right unit and decimals.
                    numericUpDownTableHorizontalLinePosition.DecimalPlaces = decimalPlaces;
                    numericUpDownTableHorizontalLinePosition.Increment = increment;
                    labelTableHorizontalLinePositionUnit.Text = unitString;

                    // Column-width editing follows IsEnabledColWidth unless the column count turns
                    // it off below.
                    comboBoxTableVerticalLineSelection.Enabled = item.IsEnabledColWidth;
                    numericUpDownTableVerticalLinePosition.Enabled = item.IsEnabledColWidth;
                    //Select a vertical line
                    if (item.ColCount > 1) {
                        // Read before rebuilding, as for the horizontal line.
                        string selectedVertLineString = comboBoxTableVerticalLineSelection.Text;
                        comboBoxTableVerticalLineSelection.BeginUpdate();
                        try {
                            comboBoxTableVerticalLineSelection.Items.Clear();
                            for (int i = 1; i < item.ColCount; i++) {
                                comboBoxTableVerticalLineSelection.Items.Add(i);
                            }
                        }
                        finally {
                            comboBoxTableVerticalLineSelection.EndUpdate();
                        }
                        int selectedVertLine = 0;
                        if (string.IsNullOrEmpty(selectedVertLineString.Trim())) {
                            selectedVertLine = 1;
                        }
                        else {
                            selectedVertLine = int.Parse(selectedVertLineString, CultureInfo.InvariantCulture);
                        }
                        if (selectedVertLine >= item.ColCount) {
                            selectedVertLine = 1;
                        }
                        comboBoxTableVerticalLineSelection.Text = selectedVertLine.ToString("D",CultureInfo.InvariantCulture);
                        // The zero-based index again, selectedVertLine - 1.
                        decimal vertValue = item.GetVerticalLinePosition(selectedVertLine - 1);
                        numericUpDownTableVerticalLinePosition.Minimum = Math.Min(item.GetVerticalLinePositionMin(selectedVertLine - 1), vertValue);
                        numericUpDownTableVerticalLinePosition.Maximum = Math.Max(item.GetVerticalLinePositionMax(selectedVertLine - 1), vertValue);
                        numericUpDownTableVerticalLinePosition.Value = vertValue;
                    }
                    else {
                        // A single column has no interior vertical line, so both controls are
                        // disabled.
                        comboBoxTableVerticalLineSelection.Enabled = false;
                        numericUpDownTableVerticalLinePosition.Enabled = false;
                    }
                    numericUpDownTableVerticalLinePosition.DecimalPlaces = decimalPlaces;
                    numericUpDownTableVerticalLinePosition.Increment = increment;
                    labelTableVerticalLinePositionUnit.Text = unitString;

                    //All horizontal lines are the same
                    numericUpDownTableHorizontalLineWidth.Enabled = item.IsEnabledHorizontalLineWidth;
                    decimal widthHorizeValue = item.HorizontalLineWidth;
                    // Horizontal, vertical and frame line widths all share the TableLineWidthMin
                    // and TableLineWidthMax limits, each widened around its own current value.
                    numericUpDownTableHorizontalLineWidth.Minimum = Math.Min(item.TableLineWidthMin, widthHorizeValue);
                    numericUpDownTableHorizontalLineWidth.Maximum = Math.Max(item.TableLineWidthMax, widthHorizeValue);
                    numericUpDownTableHorizontalLineWidth.Value = widthHorizeValue;
                    numericUpDownTableHorizontalLineWidth.DecimalPlaces = decimalPlaces;
                    numericUpDownTableHorizontalLineWidth.Increment = increment;
                    labelTableHorizontalLineWidthUnit.Text = unitString;

                    numericUpDownTableVerticalLineWidth.Enabled = item.IsEnabledVerticalLineWidth;
                    // Vertical line width, with the same shared limits.
                    decimal widthVertValue = item.VerticalLineWidth;
                    numericUpDownTableVerticalLineWidth.Minimum = Math.Min(item.TableLineWidthMin, widthVertValue);
                    numericUpDownTableVerticalLineWidth.Maximum = Math.Max(item.TableLineWidthMax, widthVertValue);
                    numericUpDownTableVerticalLineWidth.Value = widthVertValue;
                    numericUpDownTableVerticalLineWidth.DecimalPlaces = decimalPlaces;
                    numericUpDownTableVerticalLineWidth.Increment = increment;
                    labelTableVerticalLineWidthUnit.Text = unitString;

                    numericUpDownTableFrameLineWidth.Enabled = item.IsEnabledFrameLineWidth;
                    // Outer frame line width, again with the shared table line-width limits.
                    decimal widthLineValue = item.FrameLineWidth;
                    numericUpDownTableFrameLineWidth.Minimum = Math.Min(item.TableLineWidthMin, widthLineValue);
                    numericUpDownTableFrameLineWidth.Maximum = Math.Max(item.TableLineWidthMax, widthLineValue);
                    numericUpDownTableFrameLineWidth.Value = widthLineValue;
                    numericUpDownTableFrameLineWidth.DecimalPlaces = decimalPlaces;
                    numericUpDownTableFrameLineWidth.Increment = increment;
                    labelTableFrameLineWidthUnit.Text = unitString;

                    //Pattern editing
                    buttonTableDetail.Visible = item.IsEnabledPattern;
                }
            }
            catch (System.Exception errorInfo) {
                // An exception here, for example from parsing the selected line, leaves the later
                // width fields and the pattern button as they were.
                System.Windows.Forms.MessageBox.Show(
                    errorInfo.Message,
                    SylaRio.Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error
                );
            }
        }
        /// <summary>
        /// Sets up the general display group for any LayoutItem: reverse, print suppression and the
        /// detail button.
        /// </summary>
        private void GroupBoxDisplaySetup() {
            try {
                LayoutItem item = CurrentObject as LayoutItem;
                if (item != null) {
                    // Reversal
                    checkBoxReverse.Enabled = item.IsEnabledReverse;
                    // Reverse is shown as stored even if the checkbox is disabled.
                    checkBoxReverse.Checked = item.Reverse;

                    //Print invalidation
                    checkBoxPrintable.Enabled = item.IsEnabledPrintable;
                    // Inverted, as in the graphic display group: checked means the item is not
                    // printed.
                    checkBoxPrintable.Checked = !item.Printable;

                    //Details
                    buttonDisplay.Enabled = item.IsVariableLabel;
                }
            }
            catch (System.Exception errorInfo) {
                System.Windows.Forms.MessageBox.Show(
                    errorInfo.Message,
                    SylaRio.Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error
                );
            }
        }
    }
}
