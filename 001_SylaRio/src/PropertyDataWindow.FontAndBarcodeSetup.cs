/*
 * Refreshes the font, alignment and barcode controls of the property window from whatever is
 * selected in the layout. Each method reads CurrentObject, which these methods treat as a list of
 * located items, a layout group or a single barcode. It gathers the relevant values from the items
 * and then sets the Enabled, Checked and Value settings and the list contents of the controls. A
 * control is enabled only when every selected item allows the setting, and it shows a value only
 * when all items agree on it. The two barcode methods split the work by type: PDF417 barcodes use
 * the 2D group box and all others the 1D one, and both write the shared detail button.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using WeifenLuo.WinFormsUI.Docking;

using DalleTro;
using DalleTro.Files;
using DalleTro.Elements;
using LayoutSettings = DalleTro.Elements.LayoutSettings;
using DalleTro.PrinterInfos;


using SylaRio.Properties;
using ToolTypes = SylaRio.Properties.ToolTypes;
using SylaRio.PropertyDataDialog;

using Settings = SylaRio.Properties.Settings;

namespace SylaRio
{
    public partial class PropertyDataWindow : DockContent, IMessageFilter, INotifyPropertyValueChanged, INotifyPropertyFontValueChanged, INotifyPropertyVerticalRelativePositionValueChanged
    {
        /// <summary>
        /// Fills the font name, height, width and pitch controls for the selected text fields. One
        /// pass over the fields collects the distinct values of each property. A combo box
        /// preselects a value only when exactly one distinct value was found. Height, width and
        /// pitch stay enabled only when every field allows them and the fonts allow a shared size,
        /// as decided by isSelectPrintersFont.
        /// </summary>
        private void GroupBoxDisplayFieldMultipleUpdateFont()
        {
            IList<LayoutItemField> layoutItemFields;
            // A list selection is first reduced to its layout items, and a group contributes all
            // of its items, before both are filtered down to fields that have a font.
            if (CurrentObject is List<ILayoutLocatedItem>)
            {
                List<ILayoutLocatedItem> selectedLayoutLocatedItems = CurrentObject as List<ILayoutLocatedItem>;
                IList<LayoutItem> selectedLayoutItems = GetSelectedLayoutItems(selectedLayoutLocatedItems);
                layoutItemFields = GetSelectedFieldsHavingFont(selectedLayoutItems);
            }
            else if (CurrentObject is LayoutGroup)
            {
                layoutItemFields = GetSelectedFieldsHavingFont(((LayoutGroup)CurrentObject).AllLayoutItems);
            }
            else
            {
                // Any other CurrentObject, including null, gives an empty field list. That
                // disables all four controls and blanks the three combo boxes.
                layoutItemFields = new List<LayoutItemField>();
            }

            // All four controls start enabled only when there is at least one field. The loop
            // below can only turn height, width and pitch off, never back on.
            bool isEnabledFontName = layoutItemFields.Count > 0;
            bool isEnabledFontHeight = isEnabledFontName;
            bool isEnabledFontWidth = isEnabledFontName;
            bool isEnabledFontPitch = isEnabledFontName;

            // Each list below holds distinct values only, because every Add is guarded by
            // Contains. Count == 1 therefore means all fields agree, and Count > 1 means the
            // selection is mixed.
            List<int> printerFontNoList = new List<int>();

            List<string> fontNameList = new List<string>();
            List<string> fontNameForGuiList = new List<string>();

            List<decimal> fontHeightPtList = new List<decimal>();
            List<decimal> fontWidthPtList = new List<decimal>();

            List<decimal> charPitchPtMinList = new List<decimal>();
            List<decimal> charPitchPtMaxList = new List<decimal>();
            List<decimal> charPitchPtValueList = new List<decimal>();

            foreach (LayoutItemField fieldItem in layoutItemFields)
            {
                // A barcode whose OCR printer font number is enabled contributes only that number.
                // Any other barcode is set to null here, so it takes the same path as a plain text
                // field.
                LayoutItemBarcode barcodeItem = fieldItem as LayoutItemBarcode;

                if (barcodeItem != null && !barcodeItem.IsEnabledOCRPrinterFontNo)
                {
                    barcodeItem = null;
                }

                if (barcodeItem == null)
                {
                    // Printer fonts are recorded by number and Windows fonts by name, so both
                    // kinds can be compared after the loop. An empty or null Windows font name is
                    // left out.
                    switch (fieldItem.FontType)
                    {
                        case FontTypes.PrinterFont:
                            int printerFontNo = fieldItem.PrinterFontNo;
                            if (!printerFontNoList.Contains(printerFontNo)) printerFontNoList.Add(printerFontNo);
                            break;
                        case FontTypes.WindowsFont:
                            string fontName = fieldItem.FontName;
                            if (!string.IsNullOrEmpty(fontName) && !fontNameList.Contains(fontName)) fontNameList.Add(fontName);
                            break;
                    }

                    decimal fieldItemFontHeightPt;
                    decimal fieldItemFontWidthPt;

                    // Picks which size the combos work in: FITool and BarlabeTempoTool use the
                    // PtTimes values, ELabeDesigner follows the main frame's UsePt switch, and
                    // every other tool uses plain Pt. The same choice is repeated for the combo
                    // lists and unit labels below. All of them must stay in step, or the
                    // preselected value will not belong to the list's unit.
                    switch (Settings.Default.ToolType)
                    {
                        case ToolTypes.FITool:
                        case ToolTypes.BarlabeTempoTool:
                            fieldItemFontHeightPt = fieldItem.FontHeightPtTimes;
                            fieldItemFontWidthPt = fieldItem.FontWidthPtTimes;
                            break;
                        case ToolTypes.ELabeDesigner:
                            // ParentForm is cast to MdiMainFrame here and in the later switches.
                            // Any other parent makes the cast throw InvalidCastException.
                            if (((MdiMainFrame)ParentForm).UsePt)
                            {
                                fieldItemFontHeightPt = fieldItem.FontHeightPt;
                                fieldItemFontWidthPt = fieldItem.FontWidthPt;
                            }
                            else
                            {
                                fieldItemFontHeightPt = fieldItem.FontHeightPtTimes;
                                fieldItemFontWidthPt = fieldItem.FontWidthPtTimes;
                            }
                            break;
                        default:
                            fieldItemFontHeightPt = fieldItem.FontHeightPt;
                            fieldItemFontWidthPt = fieldItem.FontWidthPt;
                            break;
                    }

                    if (!fontHeightPtList.Contains(fieldItemFontHeightPt)) fontHeightPtList.Add(fieldItemFontHeightPt);
                    if (!fontWidthPtList.Contains(fieldItemFontWidthPt)) fontWidthPtList.Add(fieldItemFontWidthPt);

                    decimal charPitchPtValue = fieldItem.CharPitchPt;
                    // nupFontPitch serves as a scratch control in this loop. The range is widened
                    // to include the field's own pitch before Value is set, because NumericUpDown
                    // throws ArgumentOutOfRangeException for a Value outside Minimum..Maximum.
                    // Example: a field with limits 1..8 but a stored pitch of 10 gives the range
                    // 1..10, so Value 10 is accepted.
                    nupFontPitch.Minimum = Math.Min(fieldItem.CharPitchPtMin, charPitchPtValue);
                    nupFontPitch.Maximum = Math.Max(fieldItem.CharPitchPtMax, charPitchPtValue);
                    nupFontPitch.Value = charPitchPtValue;
                    // The bounds and value are read back from the control after it has applied
                    // them, and only their distinct values are kept for the decision after the
                    // loop.
                    if (!charPitchPtMinList.Contains(nupFontPitch.Minimum)) charPitchPtMinList.Add(nupFontPitch.Minimum);
                    if (!charPitchPtMaxList.Contains(nupFontPitch.Maximum)) charPitchPtMaxList.Add(nupFontPitch.Maximum);
                    if (!charPitchPtValueList.Contains(nupFontPitch.Value)) charPitchPtValueList.Add(nupFontPitch.Value);
                }
                else
                {
                    // This number is added with the same duplicate check used above. Two such
                    // barcodes sharing one font number therefore count as one entry in
                    // printerFontNoList.
                    if (!printerFontNoList.Contains(barcodeItem.OCRPrinterFontNo)) printerFontNoList.Add(barcodeItem.OCRPrinterFontNo);
                }


                // This also runs for barcodes that have an OCR font number, so their GUI font name
                // takes part in choosing the preselected name. Their enable flags below still
                // restrict height, width and pitch.
                string fontNameForGui = fieldItem.FontNameForGui;
                if (!string.IsNullOrEmpty(fontNameForGui) && !fontNameForGuiList.Contains(fontNameForGui)) fontNameForGuiList.Add(fontNameForGui);

                // Each flag stays true only while every field so far allows that setting. One
                // field that disallows it turns the control off for the whole selection.
                isEnabledFontHeight = isEnabledFontHeight && fieldItem.IsEnabledFontHeightPt;
                isEnabledFontWidth = isEnabledFontWidth && fieldItem.IsEnabledFontWidthPt;
                isEnabledFontPitch = isEnabledFontPitch && fieldItem.IsEnabledCharPitch;
            }

            // Decides whether a common size can be offered. With printer font numbers present, it
            // needs exactly one distinct number and no Windows font name. Fonts 3 and 5 give two
            // numbers, and one printer font beside one Windows font adds a name, so both cases
            // disable height, width and pitch. With no printer fonts, it is true whenever there is
            // any field.
            bool isSelectPrintersFont;
            if (printerFontNoList.Count > 0)
            {
                isSelectPrintersFont = fontNameList.Count <= 0 && printerFontNoList.Count == 1;
            }
            else
            {
                isSelectPrintersFont = layoutItemFields.Count > 0;
            }

            isEnabledFontHeight = isEnabledFontHeight && isSelectPrintersFont;
            isEnabledFontWidth = isEnabledFontWidth && isSelectPrintersFont;
            isEnabledFontPitch = isEnabledFontPitch && isSelectPrintersFont;

            // The font name stays enabled for any non-empty selection, even a mixed one, unlike
            // the three size controls.
            cmbFontName.Enabled = isEnabledFontName;
            cmbFontHeight.Enabled = isEnabledFontHeight;
            cmbFontWidth.Enabled = isEnabledFontWidth;
            nupFontPitch.Enabled = isEnabledFontPitch;

            // フォント名リストの作成
            List<object> layoutItemFieldsSource = new List<object>();
            // The fields are copied into a List<object> for ComboBoxListHelper, which is given the
            // items together with a property name.
            foreach (LayoutItemField layoutItemField in layoutItemFields)
            {
                layoutItemFieldsSource.Add(layoutItemField);
            }

            if (isEnabledFontName)
            {
                string selectedFontName = null;
                // A name is preselected only when every field reports the same non-empty
                // FontNameForGui. Otherwise null is passed in its place.
                if (fontNameForGuiList.Count == 1)
                {
                    selectedFontName = fontNameForGuiList[0];
                }
                ComboBoxListHelper.CreateItemComboBoxProperty(cmbFontName, layoutItemFieldsSource, "FontNameForGui", Site, selectedFontName, false);
            }
            else
            {
                // Clearing Items, SelectedItem and Text together leaves the disabled combo blank
                // instead of showing values left from an earlier selection.
                cmbFontName.Items.Clear();
                cmbFontName.SelectedItem = null;
                cmbFontName.Text = string.Empty;
            }

            // フォント高さリストの作成
            if (isEnabledFontHeight)
            {
                object selectedFontHeightPt = null;
                // As with the name, the height is preselected only when all fields share one
                // value. The decimal is passed boxed as an object.
                if (fontHeightPtList.Count == 1)
                {
                    selectedFontHeightPt = fontHeightPtList[0];
                }

                // The property name passed here must match the one used to fill fontHeightPtList
                // in the loop, so that the preselected value is in the same unit as the list.
                switch (Settings.Default.ToolType)
                {
                    case ToolTypes.FITool:
                    case ToolTypes.BarlabeTempoTool:
                        ComboBoxListHelper.CreateItemComboBoxProperty(cmbFontHeight, layoutItemFieldsSource, "FontHeightPtTimes", Site, selectedFontHeightPt);
                        break;
                    case ToolTypes.ELabeDesigner:
                        if (((MdiMainFrame)ParentForm).UsePt)
                            ComboBoxListHelper.CreateItemComboBoxProperty(cmbFontHeight, layoutItemFieldsSource, "FontHeightPt", Site, selectedFontHeightPt);
                        else
                            ComboBoxListHelper.CreateItemComboBoxProperty(cmbFontHeight, layoutItemFieldsSource, "FontHeightPtTimes", Site, selectedFontHeightPt);
                        break;
                    default:
                        ComboBoxListHelper.CreateItemComboBoxProperty(cmbFontHeight, layoutItemFieldsSource, "FontHeightPt", Site, selectedFontHeightPt);
                        break;
                }
            }
            else
            {
                cmbFontHeight.Items.Clear();
                cmbFontHeight.SelectedItem = null;
                cmbFontHeight.Text = string.Empty;
            }

            // フォント幅リストの作成
            if (isEnabledFontWidth)
            {
                // Width follows the same rule as height: a single distinct value is preselected,
                // and the property name matches the unit chosen in the loop.
                object selectedFontWidthPt = null;
                if (fontWidthPtList.Count == 1)
                {
                    selectedFontWidthPt = fontWidthPtList[0];
                }

                switch (Settings.Default.ToolType)
                {
                    case ToolTypes.FITool:
                    case ToolTypes.BarlabeTempoTool:
                        ComboBoxListHelper.CreateItemComboBoxProperty(cmbFontWidth, layoutItemFieldsSource, "FontWidthPtTimes", Site, selectedFontWidthPt);
                        break;
                    case ToolTypes.ELabeDesigner:
                        if (((MdiMainFrame)ParentForm).UsePt)
                            ComboBoxListHelper.CreateItemComboBoxProperty(cmbFontWidth, layoutItemFieldsSource, "FontWidthPt", Site, selectedFontWidthPt);
                        else
                            ComboBoxListHelper.CreateItemComboBoxProperty(cmbFontWidth, layoutItemFieldsSource, "FontWidthPtTimes", Site, selectedFontWidthPt);
                        break;
                    default:
                        ComboBoxListHelper.CreateItemComboBoxProperty(cmbFontWidth, layoutItemFieldsSource, "FontWidthPt", Site, selectedFontWidthPt);
                        break;
                }
            }
            else
            {
                cmbFontWidth.Items.Clear();
                cmbFontWidth.SelectedItem = null;
                cmbFontWidth.Text = string.Empty;
            }

            // The unit text is taken from the first field only, and it is left unchanged when
            // there are no fields.
            if (layoutItemFields.Count > 0)
            {
                switch (Settings.Default.ToolType)
                {
                    case ToolTypes.FITool:
                    case ToolTypes.BarlabeTempoTool:
                        labelFontHeightUnit.Text = layoutItemFields[0].FontSizeUnitPtTimes;
                        labelFontWidthUnit.Text = layoutItemFields[0].FontSizeUnitPtTimes;
                        break;
                    case ToolTypes.ELabeDesigner:
                        if (((MdiMainFrame)ParentForm).UsePt)
                        {
                            labelFontHeightUnit.Text = layoutItemFields[0].FontSizeUnitPt;
                            labelFontWidthUnit.Text = layoutItemFields[0].FontSizeUnitPt;
                        }
                        else
                        {
                            labelFontHeightUnit.Text = layoutItemFields[0].FontSizeUnitPtTimes;
                            labelFontWidthUnit.Text = layoutItemFields[0].FontSizeUnitPtTimes;
                        }
                        break;
                    default:
                        labelFontHeightUnit.Text = layoutItemFields[0].FontSizeUnitPt;
                        labelFontWidthUnit.Text = layoutItemFields[0].FontSizeUnitPt;
                        break;
                }
            }

            // Applies the pitch after the loop. Value is set before the bounds because the control
            // still holds the last field's range, which contains the single shared value. Example:
            // pitches {2, 2} with minimums {0, 1} and maximums {10} give Minimum 0, Maximum 10 and
            // Value 2.
            if (isEnabledFontPitch)
            {
                if (charPitchPtValueList.Count == 1)
                {
                    nupFontPitch.Value = charPitchPtValueList[0];
                }
                else
                {
                    // When the fields differ in pitch, Minimum is lowered to 0 first so that Value
                    // 0 lies inside the range and is accepted.
                    nupFontPitch.Minimum = 0;
                    nupFontPitch.Value = 0;
                }

                // A bound that differs between fields falls back to 0. NumericUpDown keeps Value
                // inside its range, so a new Minimum above Value raises Value and a new Maximum
                // below it lowers Value.
                if (charPitchPtMinList.Count == 1)
                {
                    nupFontPitch.Minimum = charPitchPtMinList[0];
                }
                else
                {
                    nupFontPitch.Minimum = 0;
                }

                if (charPitchPtMaxList.Count == 1)
                {
                    nupFontPitch.Maximum = charPitchPtMaxList[0];
                }
                else
                {
                    nupFontPitch.Maximum = 0;
                }
            }
        }

        /// <summary>
        /// Sets the alignment check boxes and the zero-fill check box for the selection. Text
        /// fields come from GetSelectedFieldsHavingFont. Graphic items are picked from the full
        /// item list and kept only when they allow horizontal or vertical alignment. Every flag is
        /// an AND over all fields and graphics, so a button is enabled only if all items allow it
        /// and checked only if all use that alignment. Vertical text alone swaps in vertical icons
        /// and tooltips, while vertical text mixed with horizontal text or graphics disables the
        /// alignment buttons.
        /// </summary>
        private void UpdateFaceAndAlignmentTool()
        {
            // layoutItems stays empty for anything other than a list or a group, so no graphics
            // are collected in that case.
            IList<LayoutItem> layoutItems = new List<LayoutItem>();
            IList<LayoutItemField> layoutItemFields;
            if (CurrentObject is List<ILayoutLocatedItem>)
            {
                List<ILayoutLocatedItem> selectedLayoutLocatedItems = CurrentObject as List<ILayoutLocatedItem>;
                IList<LayoutItem> selectedLayoutItems = GetSelectedLayoutItems(selectedLayoutLocatedItems);
                layoutItems = selectedLayoutItems;
                layoutItemFields = GetSelectedFieldsHavingFont(selectedLayoutItems);
            }
            else if (CurrentObject is LayoutGroup)
            {
                // Each item of the group is added to layoutItems so that the graphic scan below
                // also sees the group's contents.
                foreach (LayoutItem groupItem in ((LayoutGroup)CurrentObject).AllLayoutItems) layoutItems.Add(groupItem);
                layoutItemFields = GetSelectedFieldsHavingFont(((LayoutGroup)CurrentObject).AllLayoutItems);
            }
            else
            {
                layoutItemFields = new List<LayoutItemField>();
            }

            List<LayoutItemGraphic> layoutItemGraphics = new List<LayoutItemGraphic>();
            foreach (LayoutItem item in layoutItems)
            {
                LayoutItemGraphic graphicItem = item as LayoutItemGraphic;
                if (graphicItem != null)
                {
                    if (graphicItem.IsEnabledHorizontalAlignment || graphicItem.IsEnabledVerticalAlignment)
                    {
                        layoutItemGraphics.Add(graphicItem);
                    }
                }
            }

            // Text flags start true only when there is at least one field. With no fields, the
            // zero-fill check box therefore ends up disabled and unchecked.
            bool enablesBoldTemp = layoutItemFields.Count > 0;
            bool enablesItalicTemp = enablesBoldTemp;
            bool enablesLineTemp = enablesBoldTemp;
            bool boldTemp = enablesBoldTemp;
            bool italicTemp = enablesBoldTemp;
            bool underlineTemp = enablesBoldTemp;
            bool vertTemp = enablesBoldTemp;
            bool isEnabledFillingAlignRightWithZeroTemp = enablesBoldTemp;
            bool fillingAlignRightWithZeroTemp = enablesBoldTemp;
            bool isVertical = false;
            bool isHorizontal = false;
            // Alignment flags start true when there is any field or graphic, and each item in the
            // loops below can only clear them.
            bool isEnableHorizontalAlignmentLefTemp = layoutItemFields.Count + layoutItemGraphics.Count > 0;
            bool isEnableHorizontalAlignmentCenterTemp = isEnableHorizontalAlignmentLefTemp;
            bool isEnableHorizontalAlignmentRightTemp = isEnableHorizontalAlignmentLefTemp;
            bool isEnableHorizontalAlignmentEvenTemp = isEnableHorizontalAlignmentLefTemp;
            bool isEnableVerticalAlignmentTopTemp = isEnableHorizontalAlignmentLefTemp;
            bool isEnableVerticalAlignmentCenterTemp = isEnableHorizontalAlignmentLefTemp;
            bool isEnableVerticalAlignmentBottomTemp = isEnableHorizontalAlignmentLefTemp;
            bool isHorizontalAlignmentLeftTemp = isEnableHorizontalAlignmentLefTemp;
            bool isHorizontalAlignmentCenterTemp = isEnableHorizontalAlignmentLefTemp;
            bool isHorizontalAlignmentRightTemp = isEnableHorizontalAlignmentLefTemp;
            bool isHorizontalAlignmentEvenTemp = isEnableHorizontalAlignmentLefTemp;
            bool isVerticalAlignmentTopTemp = isEnableHorizontalAlignmentLefTemp;
            bool isVerticalAlignmentCenterTemp = isEnableHorizontalAlignmentLefTemp;
            bool isVerticalAlignmentBottomTemp = isEnableHorizontalAlignmentLefTemp;
            bool enableVerticalAlignmentTemp;
            bool enableVerticalAlignmentGraphicTemp;
            // For each field, the enable flags, the current alignment and the text orientation are
            // folded into the running values. isVertical and isHorizontal record whether each
            // orientation occurs at least once.
            foreach (LayoutItemField fieldItem in layoutItemFields)
            {
                enablesBoldTemp = enablesBoldTemp && fieldItem.IsEnabledBold;
                boldTemp = boldTemp && fieldItem.Bold;

                enablesItalicTemp = enablesItalicTemp && fieldItem.IsEnabledItalic;
                italicTemp = italicTemp && fieldItem.Italic;

                enablesLineTemp = enablesLineTemp && fieldItem.IsEnabledUnderline;
                underlineTemp = underlineTemp && fieldItem.Underline;

                vertTemp = vertTemp && fieldItem.FontVertical;

                isEnabledFillingAlignRightWithZeroTemp = isEnabledFillingAlignRightWithZeroTemp && fieldItem.IsEnabledFillingAlignRightWithZeroForGui;
                fillingAlignRightWithZeroTemp = fillingAlignRightWithZeroTemp && fieldItem.FillingAlignRightWithZeroForGui;

                if (fieldItem.FontVertical)
                {
                    isVertical = true;
                }
                else
                {
                    isHorizontal = true;
                }

                isEnableHorizontalAlignmentLefTemp = isEnableHorizontalAlignmentLefTemp && fieldItem.IsEnabledHorizontalAlignmentForGuiLeft;
                isEnableHorizontalAlignmentCenterTemp = isEnableHorizontalAlignmentCenterTemp && fieldItem.IsEnabledHorizontalAlignmentForGuiCenter;
                isEnableHorizontalAlignmentRightTemp = isEnableHorizontalAlignmentRightTemp && fieldItem.IsEnabledHorizontalAlignmentForGuiRight;
                isEnableHorizontalAlignmentEvenTemp = isEnableHorizontalAlignmentEvenTemp && fieldItem.IsEnabledHorizontalAlignmentForGuiEven;

                HorizontalAlignmentTypes fieldItemHorizontalAlignmentForGui = fieldItem.HorizontalAlignmentForGui;
                isHorizontalAlignmentLeftTemp = isHorizontalAlignmentLeftTemp && fieldItemHorizontalAlignmentForGui == HorizontalAlignmentTypes.Left;
                isHorizontalAlignmentCenterTemp = isHorizontalAlignmentCenterTemp && fieldItemHorizontalAlignmentForGui == HorizontalAlignmentTypes.Center;
                isHorizontalAlignmentRightTemp = isHorizontalAlignmentRightTemp && fieldItemHorizontalAlignmentForGui == HorizontalAlignmentTypes.Right;
                isHorizontalAlignmentEvenTemp = isHorizontalAlignmentEvenTemp && fieldItemHorizontalAlignmentForGui == HorizontalAlignmentTypes.Even;

                // The top, center and bottom enables all follow the single
                // IsEnabledVerticalAlignment flag. A field counts as top, middle or bottom only if
                // vertical alignment is enabled for it.
                enableVerticalAlignmentTemp = fieldItem.IsEnabledVerticalAlignment;
                isEnableVerticalAlignmentTopTemp = isEnableVerticalAlignmentTopTemp && enableVerticalAlignmentTemp;
                isEnableVerticalAlignmentCenterTemp = isEnableVerticalAlignmentCenterTemp && enableVerticalAlignmentTemp;
                isEnableVerticalAlignmentBottomTemp = isEnableVerticalAlignmentBottomTemp && enableVerticalAlignmentTemp;

                VerticalAlignmentTypes fieldItemVerticalAlignmentForGui = fieldItem.VerticalAlignment;
                isVerticalAlignmentTopTemp = isVerticalAlignmentTopTemp && enableVerticalAlignmentTemp && fieldItemVerticalAlignmentForGui == VerticalAlignmentTypes.Top;
                isVerticalAlignmentCenterTemp = isVerticalAlignmentCenterTemp && enableVerticalAlignmentTemp && fieldItemVerticalAlignmentForGui == VerticalAlignmentTypes.Middle;
                isVerticalAlignmentBottomTemp = isVerticalAlignmentBottomTemp && enableVerticalAlignmentTemp && fieldItemVerticalAlignmentForGui == VerticalAlignmentTypes.Bottom;
            }

            // Graphics count as horizontal content, so a graphic selected together with vertical
            // text triggers the mixed-orientation case below.
            foreach (LayoutItemGraphic item in layoutItemGraphics)
            {
                isHorizontal = true;

                // enableVerticalAlignmentGraphicTemp first holds the graphic's horizontal enable
                // and is then reused for its vertical enable.
                enableVerticalAlignmentGraphicTemp = item.IsEnabledHorizontalAlignment;
                isEnableHorizontalAlignmentLefTemp = isEnableHorizontalAlignmentLefTemp && enableVerticalAlignmentGraphicTemp;
                isEnableHorizontalAlignmentCenterTemp = isEnableHorizontalAlignmentCenterTemp && enableVerticalAlignmentGraphicTemp;
                isEnableHorizontalAlignmentRightTemp = isEnableHorizontalAlignmentRightTemp && enableVerticalAlignmentGraphicTemp;
                // Even alignment is turned off as soon as any graphic is part of the selection,
                // whatever the fields allow.
                isEnableHorizontalAlignmentEvenTemp = false;

                HorizontalAlignmentTypes itemHorizontalAlignment = item.HorizontalAlignment;
                isHorizontalAlignmentLeftTemp = isHorizontalAlignmentLeftTemp && enableVerticalAlignmentGraphicTemp && itemHorizontalAlignment == HorizontalAlignmentTypes.Left;
                isHorizontalAlignmentCenterTemp = isHorizontalAlignmentCenterTemp && enableVerticalAlignmentGraphicTemp && itemHorizontalAlignment == HorizontalAlignmentTypes.Center;
                isHorizontalAlignmentRightTemp = isHorizontalAlignmentRightTemp && enableVerticalAlignmentGraphicTemp && itemHorizontalAlignment == HorizontalAlignmentTypes.Right;
                isHorizontalAlignmentEvenTemp = isHorizontalAlignmentEvenTemp && enableVerticalAlignmentGraphicTemp && itemHorizontalAlignment == HorizontalAlignmentTypes.Even;

                enableVerticalAlignmentGraphicTemp = item.IsEnabledVerticalAlignment;
                isEnableVerticalAlignmentTopTemp = isEnableVerticalAlignmentTopTemp && enableVerticalAlignmentGraphicTemp;
                isEnableVerticalAlignmentCenterTemp = isEnableVerticalAlignmentCenterTemp && enableVerticalAlignmentGraphicTemp;
                isEnableVerticalAlignmentBottomTemp = isEnableVerticalAlignmentBottomTemp && enableVerticalAlignmentGraphicTemp;

                VerticalAlignmentTypes itemVerticalAlignment = item.VerticalAlignment;
                isVerticalAlignmentTopTemp = isVerticalAlignmentTopTemp && enableVerticalAlignmentGraphicTemp && itemVerticalAlignment == VerticalAlignmentTypes.Top;
                isVerticalAlignmentCenterTemp = isVerticalAlignmentCenterTemp && enableVerticalAlignmentGraphicTemp && itemVerticalAlignment == VerticalAlignmentTypes.Middle;
                isVerticalAlignmentBottomTemp = isVerticalAlignmentBottomTemp && enableVerticalAlignmentGraphicTemp && itemVerticalAlignment == VerticalAlignmentTypes.Bottom;
            }

            // With both orientations present, every horizontal and vertical alignment enable is
            // cleared. Example: one vertical field plus one horizontal field, or one vertical
            // field plus a graphic, disables all four horizontal buttons.
            if (isVertical)
            {
                if (isHorizontal)
                {
                    isEnableHorizontalAlignmentLefTemp = false;
                    isEnableHorizontalAlignmentCenterTemp = false;
                    isEnableHorizontalAlignmentRightTemp = false;
                    isEnableHorizontalAlignmentEvenTemp = false;

                    isEnableVerticalAlignmentTopTemp = false;
                    isEnableVerticalAlignmentCenterTemp = false;
                    isEnableVerticalAlignmentBottomTemp = false;
                }
            }

            // Only a purely vertical selection gets the vertical images and tooltips. Mixed,
            // horizontal-only and empty selections all get the horizontal set.
            // TransparentCheckBoxImage is called after each image change to cbxSide.
            if (isVertical && !isHorizontal)
            {
                checkBoxAlignLeft.Image = Resources.ToolAlignmentLeftV;
                checkBoxAlignCenter.Image = Resources.ToolAlignmentCenterV;
                checkBoxAlignRight.Image = Resources.ToolAlignmentRightV;
                checkBoxAlignEven.Image = Resources.ToolAlignmentEvenV;
                cbxSide.Image = Resources.ToolFontVertical;
                TransparentCheckBoxImage(cbxSide);

                toolTip.SetToolTip(checkBoxAlignLeft, mToolTipJustifyLeftV);
                toolTip.SetToolTip(checkBoxAlignCenter, mToolTipJustifyHorizontalCenterV);
                toolTip.SetToolTip(checkBoxAlignRight, mToolTipJustifyRightV);
                toolTip.SetToolTip(checkBoxAlignEven, mToolTipJustifyEvenV);
            }
            else
            {
                checkBoxAlignLeft.Image = Resources.ToolAlignmentLeft;
                checkBoxAlignCenter.Image = Resources.ToolAlignmentCenter;
                checkBoxAlignRight.Image = Resources.ToolAlignmentRight;
                checkBoxAlignEven.Image = Resources.ToolAlignmentEven;
                cbxSide.Image = Resources.ToolFontHorizontal;
                TransparentCheckBoxImage(cbxSide);

                toolTip.SetToolTip(checkBoxAlignLeft, mToolTipJustifyLeft);
                toolTip.SetToolTip(checkBoxAlignCenter, mToolTipJustifyHorizontalCenter);
                toolTip.SetToolTip(checkBoxAlignRight, mToolTipJustifyRight);
                toolTip.SetToolTip(checkBoxAlignEven, mToolTipJustifyEven);
            }

            // A button is checked only when it is enabled and every field and graphic uses that
            // alignment, so a disabled button always shows unchecked.
            checkBoxAlignLeft.Enabled = isEnableHorizontalAlignmentLefTemp;
            checkBoxAlignCenter.Enabled = isEnableHorizontalAlignmentCenterTemp;
            checkBoxAlignRight.Enabled = isEnableHorizontalAlignmentRightTemp;
            checkBoxAlignEven.Enabled = isEnableHorizontalAlignmentEvenTemp;
            checkBoxAlignLeft.Checked = isEnableHorizontalAlignmentLefTemp && isHorizontalAlignmentLeftTemp;
            checkBoxAlignCenter.Checked = isEnableHorizontalAlignmentCenterTemp && isHorizontalAlignmentCenterTemp;
            checkBoxAlignRight.Checked = isEnableHorizontalAlignmentRightTemp && isHorizontalAlignmentRightTemp;
            checkBoxAlignEven.Checked = isEnableHorizontalAlignmentEvenTemp && isHorizontalAlignmentEvenTemp;

            // The zero-fill box is checked only if every field has FillingAlignRightWithZeroForGui
            // set.
            cbxZero.Enabled = isEnabledFillingAlignRightWithZeroTemp;
            cbxZero.Checked = fillingAlignRightWithZeroTemp;
        }

        /// <summary>
        /// Fills the 1D barcode group for a single selected barcode; any other CurrentObject,
        /// including a list, leaves the controls untouched. For PDF417 the group is hidden, and
        /// GroupBoxDisplay2DBarcodeSetup shows the 2D group in that case. Any exception is shown in
        /// an error message box, and controls after the failing step keep their earlier state.
        /// </summary>
        private void GroupBoxDisplayBarcodeSetup()
        {
            try
            {
                LayoutItemBarcode barcodeItem = CurrentObject as LayoutItemBarcode;
                if (barcodeItem == null)
                {
                    // 何もしない
                }
                else if (barcodeItem.BarcodeType == BarcodeTypes.PDF417)
                {
                    // If focus sits on the 1D type combo that is about to be hidden, it is moved
                    // to the 2D type combo first. The else branch does the reverse.
                    if (cmbBarcodeType.Focused)
                    {
                        cmbBarcodeType2Demension.Select();
                    }
                    groupBoxDisplayBarcode.Visible = false;
                }
                else
                {
                    if (cmbBarcodeType2Demension.Focused)
                    {
                        cmbBarcodeType.Select();
                    }
                    groupBoxDisplayBarcode.Visible = true;

                    cmbBarcodeType.Enabled = barcodeItem.IsEnabledBarcodeType;
                    ComboBoxListHelper.CreateItemComboBoxProperty(cmbBarcodeType, barcodeItem, "BarcodeTypeForGui", Site, barcodeItem.BarcodeTypeForGui);

                    // Decimal places, increment and unit label of the bar height all follow the
                    // library-wide unit of length.
                    MeasureTypes unitOfLength = LibraryConfiguration.Default.UnitOfLength;
                    int decimalPlaces = LayoutSettings.GetDecimalPlacesOfCoordinate(unitOfLength);
                    decimal increment = GetIncrementOfLength(unitOfLength);
                    string unitString = LayoutSettings.GetUnitStringOfLength(unitOfLength);

                    decimal barHeightValue = barcodeItem.BarHeight;
                    // As with the font pitch, the range is widened to include the stored height
                    // before Value is set. An out-of-range stored height therefore does not make
                    // the assignment throw.
                    numericUpDownBarHeight.Minimum = Math.Min(barcodeItem.BarHeightMin, barHeightValue);
                    numericUpDownBarHeight.Maximum = Math.Max(barcodeItem.BarHeightMax, barHeightValue);
                    numericUpDownBarHeight.Enabled = barcodeItem.IsEnabledBarHeight;
                    if (numericUpDownBarHeight.Enabled)
                    {
                        // If the control already holds the bar height, Value is first moved to
                        // Minimum, or to Maximum when Minimum equals it. This makes the final
                        // assignment a real change, and NumericUpDown raises ValueChanged only
                        // when the value actually changes. Only when Minimum, Maximum and the
                        // height are all equal does no change occur.
                        if (numericUpDownBarHeight.Value == barHeightValue) numericUpDownBarHeight.Value = numericUpDownBarHeight.Minimum;
                        if (numericUpDownBarHeight.Value == barHeightValue) numericUpDownBarHeight.Value = numericUpDownBarHeight.Maximum;
                        numericUpDownBarHeight.Value = barHeightValue;
                    }
                    else
                    {
                        // A disabled height shows blank text instead of a number.
                        numericUpDownBarHeight.ResetText();
                    }
                    numericUpDownBarHeight.DecimalPlaces = decimalPlaces;
                    numericUpDownBarHeight.Increment = increment;
                    labelBarHeightUnit.Text = unitString;

                    // Bar width uses the same range and reassignment steps. It is converted to
                    // decimal, and when disabled its previous text is not reset.
                    decimal barWidthValue = (decimal)barcodeItem.BarWidth;
                    nupBarWidth.Minimum = Math.Min((decimal)barcodeItem.BarWidthMin, barWidthValue);
                    nupBarWidth.Maximum = Math.Max((decimal)barcodeItem.BarWidthMax, barWidthValue);
                    nupBarWidth.Enabled = barcodeItem.IsEnabledBarWidth;
                    if (nupBarWidth.Enabled)
                    {
                        if (nupBarWidth.Value == barWidthValue) nupBarWidth.Value = nupBarWidth.Minimum;
                        if (nupBarWidth.Value == barWidthValue) nupBarWidth.Value = nupBarWidth.Maximum;
                        nupBarWidth.Value = barWidthValue;
                    }

                    // btnOptionRate is written only when the ratio is available and set to
                    // AnyRatio, where it becomes enabled. In every other case it keeps its
                    // existing Enabled state.
                    cmbBarRatio.Enabled = barcodeItem.IsAvailableRatio;
                    ComboBoxListHelper.CreateItemComboBoxProperty(cmbBarRatio, barcodeItem, "BarRatio", Site, barcodeItem.BarRatio, false);
                    if (barcodeItem.IsAvailableRatio && barcodeItem.BarRatio == BarRatioTypes.AnyRatio)
                    {
                        btnOptionRate.Enabled = (barcodeItem.BarRatio == BarRatioTypes.AnyRatio);
                    }

                    cbxCommentAdd.Checked = barcodeItem.OCR;
                    cbxCommentAdd.Enabled = barcodeItem.IsEnabledOCR;

                    // 自動CDを付加する/しない
                    cbxCDAutoAdd.Enabled = barcodeItem.IsEnabledCheckDigitBehavior;

                    // The box is checked only for CheckDigitBehaviorTypes.Generation, and every
                    // other behaviour unchecks it.
                    if (barcodeItem.CheckDigitBehavior == CheckDigitBehaviorTypes.Generation)
                    {
                        cbxCDAutoAdd.Checked = true;
                    }
                    else
                    {
                        cbxCDAutoAdd.Checked = false;
                    }

                    // 開始文字
                    cmbStartChar.Enabled = barcodeItem.IsEnabledStartCharForGui;
                    // 終了文字
                    cmbEndChar.Enabled = barcodeItem.IsEnabledStopCharForGui;
                    // リストを作る
                    ComboBoxListHelper.CreateItemComboBoxProperty(cmbStartChar, barcodeItem, "StartCharForGui", Site, barcodeItem.StartCharForGui, false);
                    ComboBoxListHelper.CreateItemComboBoxProperty(cmbEndChar, barcodeItem, "StopCharForGui", Site, barcodeItem.StopCharForGui, false);

                    // 詳細を押させないようとする
                    buttonDisplayDetailBarcode1.Enabled = barcodeItem.IsEnabledFontNameForGui || barcodeItem.IsVariableLabel;

                    // 印刷
                    checkBoxPrintableBarcode.Enabled = barcodeItem.IsEnabledPrintable;
                    // The printable box is checked when the barcode is not printable, so it shows
                    // the inverse of Printable. The 2D group's box follows the same rule.
                    checkBoxPrintableBarcode.Checked = !barcodeItem.Printable;
                }
            }
            catch (Exception ex)
            {
                // Catching here keeps a failed refresh inside this method; the remaining controls
                // of the group are simply not updated.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills the 2D barcode group. It is shown only for PDF417 barcodes and hidden for any
        /// other barcode, while a CurrentObject that is not a barcode leaves it as it is. The whole
        /// group is enabled or disabled by IsEnabledBarcodeType. Here the shared detail button
        /// follows the OCR flag instead of the font-name rule used for 1D barcodes. Errors are
        /// reported in a message box, as in the 1D method.
        /// </summary>
        private void GroupBoxDisplay2DBarcodeSetup()
        {
            try
            {
                LayoutItemBarcode barcodeItem = CurrentObject as LayoutItemBarcode;
                if (barcodeItem == null)
                {
                    // 何もしない
                }
                else if (barcodeItem.BarcodeType == BarcodeTypes.PDF417)
                {
                    groupBoxDisplay2DBarcode.Visible = true;
                    groupBoxDisplay2DBarcode.Enabled = barcodeItem.IsEnabledBarcodeType;
                    ComboBoxListHelper.CreateItemComboBoxProperty(cmbBarcodeType2Demension, barcodeItem, "BarcodeTypeForGui", Site, barcodeItem.BarcodeTypeForGui);
                    ComboBoxListHelper.CreateItemComboBoxProperty(cmbErrorLevel, barcodeItem, "QR_ErrorCollection", Site, barcodeItem.QR_ErrorCollection, false);
                    // The cell size is converted to decimal, and its range is widened to include
                    // it before Value is set, following the same rule as bar height and pitch.
                    decimal cellSizeValue = (decimal)barcodeItem.QR_CellSize;
                    nupCelSize.Minimum = Math.Min((decimal)barcodeItem.QR_CellSizeMin, cellSizeValue);
                    nupCelSize.Maximum = Math.Max((decimal)barcodeItem.QR_CellSizeMax, cellSizeValue);
                    nupCelSize.Value = cellSizeValue;

                    buttonDisplayDetailBarcode1.Enabled = barcodeItem.OCR;

                    // 印刷
                    checkBoxPrintable2DBarcode.Enabled = barcodeItem.IsEnabledPrintable;
                    // Checked means the barcode is not printable, matching the 1D printable box.
                    checkBoxPrintable2DBarcode.Checked = !barcodeItem.Printable;
                }
                else
                {
                    groupBoxDisplay2DBarcode.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
