/*
 * Event handlers on the partial PropertyDataWindow class take a value picked or typed in a combo
 * box and write it to the layout item held in CurrentObject. Each handler returns at once while
 * mDataLoading is set and casts CurrentObject to the item type it serves. On a wrong type or an
 * empty selection it calls LoadProperty, which redraws the controls from the object. Otherwise it
 * assigns the value, reads the property back, and raises OnPropertyValueChanged only when the
 * read-back differs from the value before. The font width handlers choose FontWidthPt or
 * FontWidthPtTimes from Settings.Default.ToolType and the parent MdiMainFrame's UsePt, and they
 * hand list or group selections to OnSetFontWidth. Exceptions appear in a warning box titled with
 * the application title, and most handlers then call LoadProperty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Cryptography;
using System.Globalization;
using System.Reflection;
using WeifenLuo.WinFormsUI.Docking;
using DalleTro;
using SylaRio.PropertyDataDialog;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Projects;
using DalleTro.PrinterInfos;
using SylaRio.Language;
using SylaRio.Properties;
using ToolTypes = SylaRio.Properties.ToolTypes;

namespace SylaRio
{
    public partial class PropertyDataWindow
    {
        /// <summary>
        /// Handles a committed pick from the font width list. For a single LayoutItemField it
        /// converts the selected string with the property's TypeConverter and writes it to the
        /// width property that the tool type selects. For a multi-item list or a LayoutGroup it
        /// passes the raw string to OnSetFontWidth. Every other case, and any failure, ends in
        /// LoadProperty, so the box again shows the stored value.
        /// </summary>
        private void cmbFontWidth_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region

            try
            {
                // While mDataLoading is true nothing is written, so selection events raised while
                // that flag is set never reach the item.
                if (this.mDataLoading) { return; }

                // SelectedItem is read rather than Text. A null sender and a non-string item both
                // give null, which later routes to the reload branch.
                string input_text = (sender as ComboBox)?.SelectedItem as string;

                PropertyDescriptor descriptor = null;
                // descriptor stays null unless CurrentObject is a single LayoutItemField. A null
                // descriptor gives a null converter below, which sends lists and groups to the
                // OnSetFontWidth branch.
                if (CurrentObject is LayoutItemField)
                {
                    // The tool type decides the property. FITool and BarlabeTempoTool use
                    // FontWidthPtTimes. ELabeDesigner uses FontWidthPt when the parent
                    // MdiMainFrame has UsePt set and FontWidthPtTimes otherwise. SylaRio and any
                    // unlisted value use FontWidthPt. The write switch below repeats this mapping,
                    // and the two must stay in step so that the converter matches the property
                    // that gets written.
                    switch ((int)Settings.Default.ToolType)
                    {
                        case (int)ToolTypes.FITool:
                        case (int)ToolTypes.BarlabeTempoTool:
                            {
                                descriptor = ((LayoutItemField)CurrentObject)
                                    .GetProperty(nameof(LayoutItemField.FontWidthPtTimes), false);
                                break;
                            }
                        case (int)ToolTypes.ELabeDesigner:
                            {
                                // This branch needs the window to be hosted by an MdiMainFrame.
                                // With any other parent, the as-cast yields null, reading UsePt
                                // throws, and the outer catch reports the error and reloads.
                                if ((this.ParentForm as MdiMainFrame).UsePt)
                                {
                                    descriptor = ((LayoutItemField)CurrentObject)
                                        .GetProperty(nameof(LayoutItemField.FontWidthPt), false);
                                }
                                else
                                {
                                    descriptor = ((LayoutItemField)CurrentObject)
                                        .GetProperty(nameof(LayoutItemField.FontWidthPtTimes), false);
                                }
                                break;
                            }
                        case (int)ToolTypes.SylaRio:
                        default:
                            {
                                descriptor = ((LayoutItemField)CurrentObject)
                                    .GetProperty(nameof(LayoutItemField.FontWidthPt), false);
                                break;
                            }
                    }
                }
                TypeConverter converter = descriptor?.Converter;

                // Three cases lead here: the object is not a single field, nothing string-like was
                // selected, or the property has no converter. Only a list or a group receives the
                // value. Every path then reloads, which also refreshes the box after a group
                // update.
                if (!(CurrentObject is LayoutItemField) || (input_text == null) || (converter == null))
                {
                    if (
                        (CurrentObject is List<ILayoutLocatedItem>)
                        ||
                        (CurrentObject is LayoutGroup)
                    )
                    {
                        // A null or empty selection is not forwarded to the list or group; it is
                        // only reloaded.
                        if (!string.IsNullOrEmpty(input_text))
                        {
                            OnSetFontWidth(input_text);
                        }
                    }
                    this.LoadProperty();
                    return;
                }


                // The converter parses with CurrentUICulture, using a TypeDescriptorContext built
                // from the site, the field and the descriptor. The direct decimal cast means a
                // converter result of any other type throws and ends in the catch.
                decimal new_fontwidth = (decimal)converter.ConvertFrom(
                    new TypeDescriptorContext(this.Site, CurrentObject, descriptor),
                    CultureInfo.CurrentUICulture, input_text);

                decimal old_fontwidth, now_fontwidth;
                // This is the same tool-type mapping as the descriptor lookup above, so the parsed
                // value lands in the property whose converter parsed it.
                switch ((int)Settings.Default.ToolType)
                {
                    case (int)ToolTypes.FITool:
                    case (int)ToolTypes.BarlabeTempoTool:
                        {
                            // Reading the value before and after the assignment lets the setter
                            // decide whether anything changed. If the setter keeps or adjusts the
                            // value, the comparison below sees the stored result rather than the
                            // requested one.
                            old_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPtTimes);
                            (CurrentObject as LayoutItemField).FontWidthPtTimes = new_fontwidth;
                            now_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPtTimes);
                            break;
                        }
                    case (int)ToolTypes.ELabeDesigner:
                        {
                            if ((this.ParentForm as MdiMainFrame).UsePt)
                            {
                                old_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPt);
                                (CurrentObject as LayoutItemField).FontWidthPt = new_fontwidth;
                                now_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPt);
                            }
                            else
                            {
                                old_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPtTimes);
                                (CurrentObject as LayoutItemField).FontWidthPtTimes = new_fontwidth;
                                now_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPtTimes);
                            }
                            break;
                        }
                    case (int)ToolTypes.SylaRio:
                    default:
                        {
                            old_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPt);
                            (CurrentObject as LayoutItemField).FontWidthPt = new_fontwidth;
                            now_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPt);
                            break;
                        }
                }
                // Notifying only on a real change means that picking the value already stored,
                // such as 12 when the width is already 12, raises nothing.
                if (now_fontwidth != old_fontwidth)
                {
                    this.OnPropertyValueChanged();
                }

            }
            catch (Exception ex)
            {
                // Conversion or setter errors appear as a warning with the exception text.
                // LoadProperty then puts the stored width back in the box.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            #endregion
        }

        /// <summary>
        /// Validating handler for text typed into the font width box. It finds a descriptor for a
        /// single field, or for a list or group it takes one from the first field whose
        /// IsEnabledFontNameForGui is true. It then parses the box's Text and either writes the
        /// value or forwards it. Text that does not parse is dropped silently by reloading. A
        /// setter that throws cancels validation instead, which keeps focus in the box.
        /// </summary>
        private void cmbFontWidth_Validating(object sender, CancelEventArgs e)
        {
            #region
            try
            {
                if (this.mDataLoading) { return; }

                ComboBox comboBox = sender as ComboBox;
                // A DropDownList box cannot hold typed text, and its picks arrive through
                // SelectionChangeCommitted, so validation only refreshes it. A hidden box or a
                // sender that is not a ComboBox is handled the same way.
                if ((comboBox == null) || !comboBox.Visible || (comboBox.DropDownStyle == ComboBoxStyle.DropDownList))
                {
                    this.LoadProperty();
                    return;
                }

                PropertyDescriptor descriptor = null;

                // This uses the same tool-type mapping as cmbFontWidth_SelectionChangeCommitted,
                // applied to the single selected field.
                if (CurrentObject is LayoutItemField)
                {
                    switch ((int)Settings.Default.ToolType)
                    {
                        case (int)ToolTypes.FITool:
                        case (int)ToolTypes.BarlabeTempoTool:
                            {
                                descriptor = ((LayoutItemField)CurrentObject)
                                    .GetProperty(nameof(LayoutItemField.FontWidthPtTimes), false);
                                break;
                            }
                        case (int)ToolTypes.ELabeDesigner:
                            {
                                if ((this.ParentForm as MdiMainFrame).UsePt)
                                {
                                    descriptor = ((LayoutItemField)CurrentObject)
                                        .GetProperty(nameof(LayoutItemField.FontWidthPt), false);
                                }
                                else
                                {
                                    descriptor = ((LayoutItemField)CurrentObject)                                        .GetProperty(nameof(LayoutItemField.FontWidthPtTimes), false);
                                }
                                break;
                            }
                        case (int)ToolTypes.SylaRio:
                        default:
                            {
                                descriptor = ((LayoutItemField)CurrentObject)
                                    .GetProperty(nameof(LayoutItemField.FontWidthPt), false);
                                break;
                            }
                    }
                }
                else
                {
                    // For lists and groups, the first field with IsEnabledFontNameForGui set
                    // supplies the descriptor and converter used to check the typed text, and
                    // later fields are not examined. If no field qualifies, descriptor stays null
                    // and the text is only reloaded.
                    ILayoutLocatedItem firstEnabledField = null;
                    // An empty list skips the search, which leaves no descriptor and leads
                    // straight to the reload.
                    if (CurrentObject is List<ILayoutLocatedItem> && (CurrentObject as List<ILayoutLocatedItem>).Count > 0)
                    {
                        foreach (ILayoutLocatedItem item in CurrentObject as List<ILayoutLocatedItem>)
                        {
                            LayoutItemField field = item as LayoutItemField;
                            if ((field != null) && field.IsEnabledFontNameForGui)
                            {
                                firstEnabledField = field;
                                break;
                            }
                        }
                    }
                    else if (CurrentObject is LayoutGroup)
                    {
                        // A group is searched through AllLayoutItems, and items that are not
                        // LayoutItemField are skipped.
                        foreach (ILayoutLocatedItem item in (CurrentObject as LayoutGroup).AllLayoutItems)
                        {
                            LayoutItemField field = item as LayoutItemField;
                            if ((field != null) && field.IsEnabledFontNameForGui)
                            {
                                firstEnabledField = field;
                                break;
                            }
                        }
                    }
                    if (firstEnabledField != null)
                    {
                        // The mapping is applied to the sample field, so a list or group parses
                        // the text with the same property kind a single field would use.
                        switch ((int)Settings.Default.ToolType)
                        {
                            case (int)ToolTypes.FITool:
                            case (int)ToolTypes.BarlabeTempoTool:
                                {
                                    descriptor = firstEnabledField
                                        .GetProperty(nameof(LayoutItemField.FontWidthPtTimes), false);
                                    break;
                                }
                            case (int)ToolTypes.ELabeDesigner:
                                {
                                    if ((this.ParentForm as MdiMainFrame).UsePt)
                                    {
                                        descriptor = firstEnabledField
                                            .GetProperty(nameof(LayoutItemField.FontWidthPt), false);
                                    }
                                    else
                                    {
                                        descriptor = firstEnabledField
                                            .GetProperty(nameof(LayoutItemField.FontWidthPtTimes), false);
                                    }
                                    break;
                                }
                            case (int)ToolTypes.SylaRio:
                            default:
                                {
                                    descriptor = firstEnabledField
                                        .GetProperty(nameof(LayoutItemField.FontWidthPt), false);
                                    break;
                                }
                        }
                    }
                }
                TypeConverter converter = descriptor?.Converter;

                // This branch covers lists, groups, and a single field whose property has no
                // converter. Only a list or group that found a converter gets a value; everything
                // here ends with a reload.
                if (!(CurrentObject is LayoutItemField) || (converter == null))
                {
                    if (
                        (converter != null)
                        &&
                        (
                            (CurrentObject is List<ILayoutLocatedItem>)
                            ||
                            (CurrentObject is LayoutGroup)
                        )
                    )
                    {
                        object answer;

                        // Parse failures are swallowed here, so bad text just reloads without a
                        // message. answer stays null and OnSetFontWidth is not called.
                        try
                        {
                            answer = (decimal)converter.ConvertFrom(
                                new TypeDescriptorContext(this.Site, CurrentObject, descriptor),
                                CultureInfo.CurrentUICulture, ((ComboBox)sender).Text);
                        }
                        catch
                        {
                            answer = null;
                        }
                        if (answer is decimal)
                        {
                            // Only text the sample field's converter accepts reaches the group. It
                            // is forwarded as the parsed decimal's own ToString output rather than
                            // as typed.
                            OnSetFontWidth(answer.ToString());
                        }
                    }
                    this.LoadProperty();
                    return;
                }


                // A conversion failure gives a null obj and leads to the reload in the else
                // branch. Unparsable text is therefore replaced by the stored width without any
                // message.
                object obj;
                try
                {
                    obj = (decimal)converter.ConvertFrom(new TypeDescriptorContext(this.Site, (CurrentObject as LayoutItemField), descriptor), CultureInfo.CurrentUICulture, ((ComboBox)sender).Text);
                }
                catch
                {
                    obj = null;
                }
                if (obj is decimal)
                {
                    decimal old_fontwidth, now_fontwidth;
                    // This inner try catches only errors from the setters and the comparison. They
                    // lead to the cancel prompt below rather than to the outer catch.
                    try
                    {
                        switch ((int)Settings.Default.ToolType)
                        {
                            case (int)ToolTypes.FITool:
                            case (int)ToolTypes.BarlabeTempoTool:
                                {
                                    old_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPtTimes);
                                    (CurrentObject as LayoutItemField).FontWidthPtTimes = (decimal)obj;
                                    now_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPtTimes);
                                    break;
                                }
                            case (int)ToolTypes.ELabeDesigner:
                                {
                                    if ((this.ParentForm as MdiMainFrame).UsePt)
                                    {
                                        old_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPt);
                                        (CurrentObject as LayoutItemField).FontWidthPt = (decimal)obj;
                                        now_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPt);
                                    }
                                    else
                                    {
                                        old_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPtTimes);
                                        (CurrentObject as LayoutItemField).FontWidthPtTimes = (decimal)obj;
                                        now_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPtTimes);
                                    }
                                    break;
                                }
                            case (int)ToolTypes.SylaRio:
                            default:
                                {
                                    old_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPt);
                                    (CurrentObject as LayoutItemField).FontWidthPt = (decimal)obj;
                                    now_fontwidth = ((CurrentObject as LayoutItemField).FontWidthPt);
                                    break;
                                }
                        }
                        // When the stored value did not change and the typed value was zero, the
                        // box is reloaded. For example, if 10 is stored and the setter keeps 10
                        // when given 0, old and new are both 10, and the box shows 10 again
                        // instead of 0. Any other unchanged value leaves the text as typed.
                        if (now_fontwidth != old_fontwidth)
                        {
                            this.OnPropertyValueChanged();
                        }
                        else if ((decimal)obj == (decimal)0)
                        {
                            this.LoadProperty();
                        }
                    }
                    catch (Exception exception)
                    {
                        // e.Cancel stays true whichever button is pressed, so focus remains in the
                        // box. After Cancel, the restored text passes on the next validation
                        // because it writes the value already stored.
                        e.Cancel = true;
                        this.Activate();
                        // OK leaves the rejected text in place for editing. Cancel replaces it
                        // with the stored width.
                        DialogResult result = MessageBox.Show(exception.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        if (result == DialogResult.Cancel)
                        {
                            // The stored width is formatted back to text through the same
                            // converter and descriptor with InvariantCulture, using the tool-type
                            // mapping again.
                            switch ((int)Settings.Default.ToolType)
                            {
                                case (int)ToolTypes.FITool:
                                case (int)ToolTypes.BarlabeTempoTool:
                                    {
                                        ((ComboBox)sender).Text = (string)converter.ConvertTo(new TypeDescriptorContext(this.Site, CurrentObject, descriptor), CultureInfo.InvariantCulture, ((CurrentObject as LayoutItemField).FontWidthPtTimes), typeof(string));
                                        break;
                                    }
                                case (int)ToolTypes.ELabeDesigner:
                                    {
                                        if ((this.ParentForm as MdiMainFrame).UsePt)
                                        {
                                            ((ComboBox)sender).Text = (string)converter.ConvertTo(new TypeDescriptorContext(this.Site, CurrentObject, descriptor), CultureInfo.InvariantCulture, ((CurrentObject as LayoutItemField).FontWidthPt), typeof(string));
                                        }
                                        else
                                        {
                                            ((ComboBox)sender).Text = (string)converter.ConvertTo(new TypeDescriptorContext(this.Site, CurrentObject, descriptor), CultureInfo.InvariantCulture, ((CurrentObject as LayoutItemField).FontWidthPtTimes), typeof(string));
                                        }
                                        break;
                                    }
                                case (int)ToolTypes.SylaRio:
                                default:
                                    {
                                        ((ComboBox)sender).Text = (string)converter.ConvertTo(new TypeDescriptorContext(this.Site, CurrentObject, descriptor), CultureInfo.InvariantCulture, ((CurrentObject as LayoutItemField).FontWidthPt), typeof(string));
                                        break;
                                    }
                            }
                        }
                        ((ComboBox)sender).SelectAll();
                        this.Activate();
                    }
                }
                else
                {
                    // This is reached when the typed text did not convert to a decimal.
                    this.LoadProperty();
                }
            }
            catch (Exception ex)
            {
                // Errors outside the setter block, such as those from the descriptor lookup or the
                // MdiMainFrame cast, are shown here and the box is reloaded.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            #endregion
        }

        /// <summary>
        /// Applies the chosen currency format string to a LayoutItemPrice through
        /// CurrencyFormatForGui. A non-price object or a non-string item only reloads.
        /// </summary>
        private void cmbDisplayFormat_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region
            try
            {
                if (this.mDataLoading) { return; }

                LayoutItemPrice priceField = CurrentObject as LayoutItemPrice;
                string currencyFormat = cmbDisplayFormat.SelectedItem as string;

                if ((priceField == null) || (currencyFormat == null))
                {
                    this.LoadProperty();
                    return;
                }

                // The old value is kept so that the read-back after assignment decides whether a
                // change is reported.
                string oldCurrency = priceField.CurrencyFormatForGui;

                priceField.CurrencyFormatForGui = currencyFormat;

                if (priceField.CurrencyFormatForGui != oldCurrency)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            #endregion
        }

        /// <summary>
        /// GetItemText yields the text the list displays for the selected item, and the converter
        /// of BarcodeTypeForGui turns that text back into a BarcodeTypes value. A missing item,
        /// field or converter only reloads.
        /// </summary>
        private void cmbBarcodeType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region
            try
            {
                if (this.mDataLoading) { return; }

                string text = (sender is ComboBox box && box.SelectedItem != null) ? box.GetItemText(box.SelectedItem) : null;

                LayoutItemBarcode barcodeField = CurrentObject as LayoutItemBarcode;
                var descriptor = barcodeField
                    .GetProperty(nameof(LayoutItemBarcode.BarcodeTypeForGui), false);
                TypeConverter converter = descriptor?.Converter;


                if ((barcodeField == null) || (text == null) || (converter == null))
                {
                    this.LoadProperty();
                    return;
                }

                BarcodeTypes oldBarcodeType = barcodeField.BarcodeTypeForGui;

                // The text is parsed with CurrentUICulture. If the converter returns a value that
                // is not BarcodeTypes, the cast throws and the catch reports it and reloads.
                barcodeField.BarcodeTypeForGui = (BarcodeTypes)converter.ConvertFrom(new TypeDescriptorContext(this.Site, barcodeField, descriptor), CultureInfo.CurrentUICulture, text);

                if (barcodeField.BarcodeTypeForGui != oldBarcodeType)
                {
                    this.OnPropertyValueChanged();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            #endregion
        }
        
        /// <summary>
        /// The bar ratio list holds BarRatioTypes values directly, so the selection is cast without
        /// conversion. Any other item, or an object that is not LayoutItemBarcode, only reloads.
        /// </summary>
        private void cmbBarRatio_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region
            try
            {
                if (this.mDataLoading) { return; }

                LayoutItemBarcode barcodeField = CurrentObject as LayoutItemBarcode;
                object barRatio = cmbBarRatio.SelectedItem;

                if ((barcodeField == null) || !(barRatio is BarRatioTypes))
                {
                    this.LoadProperty();
                    return;
                }

                // The previous ratio is compared with the value read back after assignment, so an
                // unchanged pick raises no change event.
                BarRatioTypes oldBarcodeRatio = barcodeField.BarRatio;

                barcodeField.BarRatio = (BarRatioTypes)barRatio;

                if (barcodeField.BarRatio != oldBarcodeRatio)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            #endregion
        }

        /// <summary>
        /// Writes the picked start character string to StartCharForGui on a LayoutItemBarcode. A
        /// null or non-string item reloads.
        /// </summary>
        private void cmbStartChar_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region
            try
            {
                if (this.mDataLoading) { return; }

                LayoutItemBarcode barcodeField = CurrentObject as LayoutItemBarcode;
                string startChar = cmbStartChar.SelectedItem as string;

                if ((barcodeField == null) || (startChar == null))
                {
                    this.LoadProperty();
                    return;
                }

                string oldStartChar = barcodeField.StartCharForGui;

                barcodeField.StartCharForGui = startChar;

                if (barcodeField.StartCharForGui != oldStartChar)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            #endregion
        }

        /// <summary>
        /// The end character list writes to StopCharForGui. Apart from that, it follows the same
        /// check, assign and compare pattern as the start character handler.
        /// </summary>
        private void cmbEndChar_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region
            try
            {
                if (this.mDataLoading) { return; }

                LayoutItemBarcode barcodeField = CurrentObject as LayoutItemBarcode;
                string endChar = cmbEndChar.SelectedItem as string;

                if ((barcodeField == null) || (endChar == null))
                {
                    this.LoadProperty();
                    return;
                }

                string oldEndChar = barcodeField.StopCharForGui;

                barcodeField.StopCharForGui = endChar;

                if (barcodeField.StopCharForGui != oldEndChar)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            #endregion
        }

        /// <summary>
        /// The error level list holds QR_ErrorCollectionTypes values that are written unchanged to
        /// QR_ErrorCollection. Any other item reloads the controls.
        /// </summary>
        private void cmbErrorLevel_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region
            try
            {
                if (this.mDataLoading) { return; }

                LayoutItemBarcode barcodeField = CurrentObject as LayoutItemBarcode;
                object errorLevel = cmbErrorLevel.SelectedItem;

                if ((barcodeField == null) || !(errorLevel is QR_ErrorCollectionTypes))
                {
                    this.LoadProperty();
                    return;
                }

                QR_ErrorCollectionTypes oldErrorLevel = barcodeField.QR_ErrorCollection;

                barcodeField.QR_ErrorCollection = (QR_ErrorCollectionTypes)errorLevel;

                if (barcodeField.QR_ErrorCollection != oldErrorLevel)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            #endregion
        }

        /// <summary>
        /// Links a LayoutItemGraphic to a ProjectGraphic by storing the graphic's No in GraphicNo,
        /// so only the number is kept on the field.
        /// </summary>
        private void comboBoxPresetTableDefinitionGraphic_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region
            try
            {
                if (this.mDataLoading) { return; }

                ComboBox cmbGraphicName = sender as ComboBox;
                // A sender that is not a ComboBox returns without reloading, unlike the other
                // early exits.
                if (cmbGraphicName == null) { return; }

                LayoutItemGraphic GraphicField = CurrentObject as LayoutItemGraphic;
                ProjectGraphic graphic = cmbGraphicName.SelectedItem as ProjectGraphic;

                if ((GraphicField == null) || (graphic == null))
                {
                    this.LoadProperty();
                    return;
                }

                int oldGraphicNo = GraphicField.GraphicNo;

                GraphicField.GraphicNo = graphic.No;

                if (GraphicField.GraphicNo != oldGraphicNo)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            #endregion
        }

        /// <summary>
        /// Only the object type is checked before the selected item is cast to
        /// GraphicBinarizationMethodTypes. A null or differently typed item makes the cast throw,
        /// which the catch reports before reloading.
        /// </summary>
        private void comboBoxGraphicBinarizationMethod_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region
            try
            {
                if (this.mDataLoading) { return; }

                LayoutItemGraphic GraphicField = CurrentObject as LayoutItemGraphic;
                object graphicBinarizationMethod = this.comboBoxGraphicBinarizationMethod.SelectedItem;

                if (GraphicField == null)
                {
                    this.LoadProperty();
                    return;
                }

                GraphicBinarizationMethodTypes oldGraphicBinarizationMethod = GraphicField.BinarizationMethod;

                GraphicField.BinarizationMethod = (GraphicBinarizationMethodTypes)graphicBinarizationMethod;

                if (GraphicField.BinarizationMethod != oldGraphicBinarizationMethod)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            #endregion
        }

        /// <summary>
        /// Changes a LayoutItemLine's direction. One case, turning a vertical variable-label line
        /// whose UnderlyingObjectLength is set into a horizontal one, needs confirmation first.
        /// </summary>
        private void comboBoxLineDirection_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region
            try
            {
                if (this.mDataLoading) { return; }

                LayoutItemLine lineField = CurrentObject as LayoutItemLine;
                object lineDirection = comboBoxLineDirection.SelectedItem;

                if ((lineField == null) || !(lineDirection is LineDirectionTypes))
                {
                    this.LoadProperty();
                    return;
                }

                var oldLineDirection = lineField.Direction;
                // None stands for no prompt having been shown, and that state lets the change go
                // ahead.
                DialogResult answer = System.Windows.Forms.DialogResult.None;
                // The prompt appears only when all of these hold: the label is variable, the line
                // is currently vertical, UnderlyingObjectLength is not empty, and the new
                // direction is horizontal.
                if (lineField.IsVariableLabel
                    && (lineField.Direction == LineDirectionTypes.Vertical)
                    && (!string.IsNullOrEmpty(lineField.UnderlyingObjectLength))
                    && ((LineDirectionTypes)lineDirection == LineDirectionTypes.Horizontal)
                    && (oldLineDirection == LineDirectionTypes.Vertical)
                )
                {
                    // The warning text is filled with the line's Name using InvariantCulture
                    // formatting. Its default button is the second one, No.
                    string message = string.Format(CultureInfo.InvariantCulture, MessageString.DirectionLayoutItemRefferedToUnderlyingObjectLength, lineField.Name);
                    answer = MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                }
                // Only Yes, or the case where no prompt was shown, goes on. No and Cancel both
                // reload, which puts the old direction back in the box.
                if ((answer == DialogResult.Cancel) || (answer == DialogResult.No))
                {
                    this.LoadProperty();
                    return;
                }
                lineField.Direction = (LineDirectionTypes)lineDirection;

                if (lineField.Direction != oldLineDirection)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            #endregion
        }

        /// <summary>
        /// Picking a horizontal line in a table only redraws the controls through LoadProperty. The
        /// handler neither checks mDataLoading nor writes to the object.
        /// </summary>
        private void comboBoxTableHorizontalLineSelection_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region
            try
            {
                this.LoadProperty();
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, no reload follows an error here, because the reload
                // itself is what failed.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            #endregion
        }

        /// <summary>
        /// Picking a vertical line works like the horizontal selection: it only calls LoadProperty
        /// and writes nothing.
        /// </summary>
        private void comboBoxTableVerticalLineSelection_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region
            try
            {
                this.LoadProperty();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            #endregion
        }

        /// <summary>
        /// Sets the add interval on a LayoutItemDateTime. It also clears a conflicting
        /// unique-processing mode before reporting the change.
        /// </summary>
        private void comboBoxAdditionalType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region
            try
            {
                if (this.mDataLoading) { return; }

                object comboboxSelectedItem = (sender as ComboBox)?.SelectedItem;

                LayoutItemDateTime dateTimeField = CurrentObject as LayoutItemDateTime;

                // Items that are not DateTimeAddIntervalTypes values, or an object that is not a
                // date-time field, lead to a reload.
                if ((dateTimeField == null) || !(comboboxSelectedItem is DateTimeAddIntervalTypes))
                {
                    this.LoadProperty();
                    return;
                }

                DateTimeAddIntervalTypes oldAddType = dateTimeField.AddIntervalForGui;
                dateTimeField.AddIntervalForGui = (DateTimeAddIntervalTypes)comboboxSelectedItem;
                if (dateTimeField.AddIntervalForGui != oldAddType)
                {
                    // An add interval other than NotAdd is not left combined with
                    // FromBeginningDateTimeToCurrentDateTime. The user is warned, and the unique
                    // process type is reset to None.
                    if (
                        dateTimeField.AddIntervalForGui != DateTimeAddIntervalTypes.NotAdd
                        && dateTimeField.AddValueInputRangeUniqueProcessTypes
                            == DateTimeAddValueInputRangeUniqueProcessTypes.FromBeginningDateTimeToCurrentDateTime)
                    {
                        MessageBox.Show(
                            MessageString.WarningEnalbleAddValueInputRangeUniqueProcessTypes,
                            Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        dateTimeField.AddValueInputRangeUniqueProcessTypes = DateTimeAddValueInputRangeUniqueProcessTypes.None;
                    }
                    // The change is reported once, covering both the new interval and any reset of
                    // the unique process type.
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            #endregion
        }

        /// <summary>
        /// Writes the chosen DateTimeFormatItem to DateFormatForGui. The != comparison uses
        /// whatever equality DateTimeFormatItem defines, which is reference equality unless the
        /// type overloads the operator.
        /// </summary>
        private void comboBoxDateFormat_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region
            try
            {
                if (this.mDataLoading) { return; }

                LayoutItemDateTime dateTimeField = CurrentObject as LayoutItemDateTime;
                object dateFormat = comboBoxDateFormat.SelectedItem;

                if ((dateTimeField == null) || !(dateFormat is DateTimeFormatItem))
                {
                    this.LoadProperty();
                    return;
                }

                DateTimeFormatItem oldDateFormat = dateTimeField.DateFormatForGui;

                dateTimeField.DateFormatForGui = (DateTimeFormatItem)(dateFormat);

                if (dateTimeField.DateFormatForGui != oldDateFormat)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            #endregion
        }

        /// <summary>
        /// The time format works like the date format, with TimeFormatForGui as the target
        /// property.
        /// </summary>
        private void comboBoxTimeFormat_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region
            try
            {
                if (this.mDataLoading) { return; }

                LayoutItemDateTime dateTimeField = CurrentObject as LayoutItemDateTime;
                object timeFormat = comboBoxTimeFormat.SelectedItem;

                if ((dateTimeField == null) || !(timeFormat is DateTimeFormatItem))
                {
                    this.LoadProperty();
                    return;
                }
                DateTimeFormatItem oldTimeFormat = dateTimeField.TimeFormatForGui;

                dateTimeField.TimeFormatForGui = (DateTimeFormatItem)(timeFormat);

                if (dateTimeField.TimeFormatForGui != oldTimeFormat)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            #endregion
        }
        
        /// <summary>
        /// Works like the barcode type handler. The displayed text of the selected item is turned
        /// back into a CommandFieldSendTimings value by the SendTiming property's converter.
        /// </summary>
        private void cmbSendTiming_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region
            try
            {
                if (this.mDataLoading) { return; }

                string text = (sender is ComboBox box && box.SelectedItem != null) ? box.GetItemText(box.SelectedItem) : null;

                LayoutItemCommandField commandField = CurrentObject as LayoutItemCommandField;

                PropertyDescriptor property = commandField
                    .GetProperty(nameof(LayoutItemCommandField.SendTiming), false);
                TypeConverter converter = property?.Converter;

                if ((commandField == null) || (text == null) || (converter == null))
                {
                    this.LoadProperty();
                    return;
                }

                CommandFieldSendTimings oldTiming = commandField.SendTiming;

                // The text is parsed with CurrentUICulture, and a result of any other type makes
                // the cast throw into the catch, which reports the error and reloads.
                commandField.SendTiming = (CommandFieldSendTimings)converter.ConvertFrom(new TypeDescriptorContext(this.Site, commandField, property), CultureInfo.CurrentUICulture, text);

                if (commandField.SendTiming != oldTiming)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            #endregion
        }
    }
}
