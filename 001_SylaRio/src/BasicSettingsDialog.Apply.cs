/*
 * Moves the sheet, rate, currency and device choices from the dialog's controls into a
 * LayoutSettings object, and keeps the sheet-size controls consistent with each other.
 * SetBasicSettings takes the printer held in mLayoutSettings, converts the displayed height, width
 * and four section heights from the configured unit back to millimetres, and writes them, rounded,
 * into the settings it is given. SetSheetType stores the chosen sensor type, can reset cutter
 * behaviour, and then always runs SetIntermediateImark. That method enables as many section
 * controls as the intermediate-mark type needs, keeps their sum inside the height control's range
 * and drives the height from that sum. SetSheetSizeMinMax writes the ranges those clamps rely on,
 * and SetSheetSizeDecimalPlace widens the displayed decimals to fit the values present;
 * AfterCheck, the help methods and the rate event handlers act on the same controls.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;

using DalleTro;
using DalleTro.PrinterInfos;
using DalleTro.Elements;
using DalleTro.Help;
using DalleTro.Files;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio
{
    /// <summary>
    /// 基本設定ダイアログ
    /// </summary>
    public partial class BasicSettingsDialog : Form
    {
        /// <summary>
        /// 基本設定を適用する
        /// </summary>
        /// <param name="settings">レイアウト設定</param>
        /// <exception cref="InvalidOperationException">適用可能なバリデーション例外</exception>
        private void SetBasicSettings(LayoutSettings settings)
        {
            #region 対象プリンター
            // The printer is read from mLayoutSettings rather than from the settings argument, so
            // the results are written to one object while the printer comes from the other.
            PrinterInfo printerInfo = this.mLayoutSettings.PrinterInfo;
            if (printerInfo == null)
            {
                // Select() gives the printer list focus before the exception leaves, and nothing
                // in settings has been changed at that point.
                this.listViewPrinter.Select();
                throw new InvalidOperationException(Language.ErrorMessage.PrinterIsNotSelected);
            }
            else
            {
                PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
                #region カスタムモード
                // Device subtype and firmware version are written only for setting types other
                // than Layout. An empty or non-matching combo selection falls through the
                // null-conditional chain to an empty string, so these fields are not set to null
                // here.
                if (this.mType != BasicSettingsDialog.SettingTypes.Layout)
                {
                    var inputDeviceSubtype = this.comboBoxDeviceType.SelectedItem as BasicSettingsDialog.InputDeviceSubtype;
                    settings.InputDeviceSubtype = inputDeviceSubtype?.Subtype ?? String.Empty;

                    var inputDeviceVersion = this.comboBoxFirmwareVersion.SelectedItem as BasicSettingsDialog.InputDeviceVersion;
                    settings.InputDeviceVersion = inputDeviceVersion?.InputDeviceInfo?.DeviceVersion ?? String.Empty;
                }
                #endregion

                /* 用紙用法確定 */
                decimal heightOfMM, widthOfMM;
                // These millimetre values are the reference sheet. If a control still shows this
                // sheet converted into the display unit, the exact millimetre figure is kept
                // instead of one rebuilt from a rounded display number.
                decimal section1HeightOfMM, section2HeightOfMM, section3HeightOfMM, section4HeightOfMM;
                PrinterSheetInfo sheetInfo = printerInfo.SheetInfo;

                // Default-layout and project-convert modes ignore the sheet combo and start from
                // the printer's default size, with all four sections set to the same default
                // section height.
                if (this.mType == BasicSettingsDialog.SettingTypes.LayoutDefault || this.mType == BasicSettingsDialog.SettingTypes.ProjectConvert)
                {
                    heightOfMM = sheetInfo.HeightDefault;
                    widthOfMM = sheetInfo.WidthDefault;
                    section1HeightOfMM = sheetInfo.SectionHeightDefault;
                    section2HeightOfMM = sheetInfo.SectionHeightDefault;
                    section3HeightOfMM = sheetInfo.SectionHeightDefault;
                    section4HeightOfMM = sheetInfo.SectionHeightDefault;
                }
                else
                {
                    // Searches the regular sheets for the name selected in the sheet combo. The
                    // loop has no break, so when two sheets share a name the last one wins, and a
                    // null or unmatched selection leaves printerSheet null.
                    PrinterRegularSheetInfo printerSheet = null;
                    foreach (var sheet in sheetInfo.RegularSheets)
                    {
                        if ((string)this.comboBoxSheetType.SelectedItem == sheet.Name)
                        {
                            printerSheet = sheet;
                        }
                    }

                    if (printerSheet != null)
                    {
                        heightOfMM = printerSheet.Height;
                        widthOfMM = printerSheet.Width;
                        section1HeightOfMM = printerSheet.Section1Height;
                        section2HeightOfMM = printerSheet.Section2Height;
                        section3HeightOfMM = printerSheet.Section3Height;
                        section4HeightOfMM = printerSheet.Section4Height;
                    }
                    else
                    {
                        // With no matching regular sheet, the reference is whatever the settings
                        // already hold, so an unchanged control value reproduces the stored size
                        // exactly.
                        heightOfMM = settings.SheetHeight;
                        widthOfMM = settings.SheetWidth;
                        section1HeightOfMM = settings.Section1Height;
                        section2HeightOfMM = settings.Section2Height;
                        section3HeightOfMM = settings.Section3Height;
                        section4HeightOfMM = settings.Section4Height;
                    }
                }

                decimal height, width;
                decimal section1Height, section2Height, section3Height, section4Height;

                // Converts the control values back to millimetres according to the configured
                // display unit. The default branch covers millimetres and any unit other than Dot
                // and Inch, and it takes the control values as they are.
                switch (LibraryConfiguration.Default.UnitOfLength)
                {
                    default:
                    {
                        // This branch applies no conversion and no clamping, so the control's own
                        // Minimum and Maximum are the only bounds on these values.
                        height = this.numericUpDownHeight.Value;
                        width = this.numericUpDownWidth.Value;
                        section1Height = this.numericUpDownSection1Height.Value;
                        section2Height = this.numericUpDownSection2Height.Value;
                        section3Height = this.numericUpDownSection3Height.Value;
                        section4Height = this.numericUpDownSection4Height.Value;
                        break;
                    }
                    /* ドット */
                    case DalleTro.MeasureTypes.Dot:
                    {
                        // The casts truncate any fractional part, so the comparisons below work on
                        // whole dot counts.
                        int heightOfDot = (int)this.numericUpDownHeight.Value;
                        int widthOfDot = (int)this.numericUpDownWidth.Value;
                        int section1HeightOfDot = (int)this.numericUpDownSection1Height.Value;
                        int section2HeightOfDot = (int)this.numericUpDownSection2Height.Value;
                        int section3HeightOfDot = (int)this.numericUpDownSection3Height.Value;
                        int section4HeightOfDot = (int)this.numericUpDownSection4Height.Value;

                        // This is a round-trip check. If the reference height converts to the same
                        // dot count the control shows, the user has not changed it and the
                        // original millimetres are kept; otherwise the dots are converted to
                        // millimetres. For instance, if the reference converts to 800 dots and the
                        // control still reads 800, height stays at the reference value rather than
                        // whatever 800 dots maps back to.
                        int heightOfDotDest = printerBasicInfo.MmToDot((float)heightOfMM);
                        if (heightOfDotDest == heightOfDot)
                        {
                            height = heightOfMM;
                        }
                        else
                        {
                            height = (decimal)printerBasicInfo.DotToMm(heightOfDot);
                            // Max and then Min clamp the converted height into the settings'
                            // height range, so a dot count that converts to a value outside it is
                            // pulled to the nearest limit.
                            height = Math.Max(height, settings.SheetHeightMin);
                            height = Math.Min(height, settings.SheetHeightMax);
                        }

                        int widthOfDotDest = printerBasicInfo.MmToDot((float)widthOfMM);
                        if (widthOfDotDest == widthOfDot)
                        {
                            width = widthOfMM;
                        }
                        else
                        {
                            // Width follows the same round-trip rule, clamped to the settings'
                            // width range instead.
                            width = (decimal)printerBasicInfo.DotToMm(widthOfDot);
                            width = Math.Max(width, settings.SheetWidthMin);
                            width = Math.Min(width, settings.SheetWidthMax);
                        }

                        // max is the height still available to the sections. It starts at the
                        // maximum sheet height and shrinks after each section, so that changed
                        // sections cannot together exceed it. Sections kept at their reference
                        // value are not clamped, but they still reduce max. Example: with a
                        // maximum of 100 and section 1 at 60, max becomes 40; a changed section 2
                        // converting to 50 is clamped to 40, max drops to 0, and any changed
                        // section 3 or 4 is forced to 0.
                        decimal max = settings.SheetHeightMax;

                        int section1HeightOfDotDest = printerBasicInfo.MmToDot((float)section1HeightOfMM);
                        if (section1HeightOfDotDest == section1HeightOfDot)
                        {
                            section1Height = section1HeightOfMM;
                        }
                        else
                        {
                            section1Height = (decimal)printerBasicInfo.DotToMm(section1HeightOfDot);
                            section1Height = Math.Max(section1Height, 0);
                            section1Height = Math.Min(section1Height, max);
                        }
                        // Math.Max with 0 keeps max from going negative when an unchanged
                        // reference section is taller than the height that remains.
                        max = Math.Max(0, max - section1Height);

                        int section2HeightOfDotDest = printerBasicInfo.MmToDot((float)section2HeightOfMM);
                        if (section2HeightOfDotDest == section2HeightOfDot)
                        {
                            section2Height = section2HeightOfMM;
                        }
                        else
                        {
                            section2Height = (decimal)printerBasicInfo.DotToMm(section2HeightOfDot);
                            section2Height = Math.Max(section2Height, 0);
                            section2Height = Math.Min(section2Height, max);
                        }
                        max = Math.Max(0, max - section2Height);

                        int section3HeightOfDotDest = printerBasicInfo.MmToDot((float)section3HeightOfMM);
                        if (section3HeightOfDotDest == section3HeightOfDot)
                        {
                            section3Height = section3HeightOfMM;
                        }
                        else
                        {
                            section3Height = (decimal)printerBasicInfo.DotToMm(section3HeightOfDot);
                            section3Height = Math.Max(section3Height, 0);
                            section3Height = Math.Min(section3Height, max);
                        }
                        max = Math.Max(0, max - section3Height);

                        int section4HeightOfDotDest = printerBasicInfo.MmToDot((float)section4HeightOfMM);
                        if (section4HeightOfDotDest == section4HeightOfDot)
                        {
                            section4Height = section4HeightOfMM;
                        }
                        else
                        {
                            section4Height = (decimal)printerBasicInfo.DotToMm(section4HeightOfDot);
                            section4Height = Math.Max(section4Height, 0);
                            section4Height = Math.Min(section4Height, max);
                        }

                        break;
                    }
                    /* インチ */
                    case DalleTro.MeasureTypes.Inch:
                    {
                        // Inch values are read unrounded because their precision is set by each
                        // control's DecimalPlaces, which the comparisons below reuse.
                        decimal heightOfInch = this.numericUpDownHeight.Value;
                        decimal widthOfInch = this.numericUpDownWidth.Value;
                        decimal section1HeightOfInch = this.numericUpDownSection1Height.Value;
                        decimal section2HeightOfInch = this.numericUpDownSection2Height.Value;
                        decimal section3HeightOfInch = this.numericUpDownSection3Height.Value;
                        decimal section4HeightOfInch = this.numericUpDownSection4Height.Value;

                        // The control shows inches rounded to its DecimalPlaces, so the reference
                        // is rounded the same way before comparing. An unrounded conversion might
                        // not match a control that was never edited, and the exact millimetres
                        // would then be replaced by a value rebuilt from rounded inches. Suppose
                        // MmToInch returns 8.2677 for the reference and the control has 2 decimal
                        // places: the reference rounds to 8.27, and a control still showing 8.27
                        // keeps the reference millimetres.
                        decimal heightOfInchDest = (decimal)printerBasicInfo.MmToInch((float)heightOfMM);
                        heightOfInchDest = Math.Round(heightOfInchDest, this.numericUpDownHeight.DecimalPlaces, MidpointRounding.AwayFromZero);
                        if (heightOfInchDest == heightOfInch)
                        {
                            height = heightOfMM;
                        }
                        else
                        {
                            // A changed inch value is converted back to millimetres through float
                            // and clamped to the settings' height range, as in the dot branch.
                            height = (decimal)printerBasicInfo.InchToMm((float)heightOfInch);
                            height = Math.Max(height, settings.SheetHeightMin);
                            height = Math.Min(height, settings.SheetHeightMax);
                        }

                        decimal widthOfInchDest = (decimal)printerBasicInfo.MmToInch((float)widthOfMM);
                        widthOfInchDest = Math.Round(widthOfInchDest, this.numericUpDownWidth.DecimalPlaces, MidpointRounding.AwayFromZero);
                        if (widthOfInchDest == widthOfInch)
                        {
                            width = widthOfMM;
                        }
                        else
                        {
                            width = (decimal)printerBasicInfo.InchToMm((float)widthOfInch);
                            width = Math.Max(width, settings.SheetWidthMin);
                            width = Math.Min(width, settings.SheetWidthMax);
                        }

                        // Uses the same shrinking section budget as the dot branch, but each
                        // comparison is rounded to that section control's own DecimalPlaces.
                        decimal max = settings.SheetHeightMax;

                        decimal section1HeightOfInchDest = (decimal)printerBasicInfo.MmToInch((float)section1HeightOfMM);
                        section1HeightOfInchDest = Math.Round(section1HeightOfInchDest, this.numericUpDownSection1Height.DecimalPlaces, MidpointRounding.AwayFromZero);
                        if (section1HeightOfInchDest == section1HeightOfInch)
                        {
                            section1Height = section1HeightOfMM;
                        }
                        else
                        {
                            section1Height = (decimal)printerBasicInfo.InchToMm((float)section1HeightOfInch);
                            section1Height = Math.Max(section1Height, 0);
                            section1Height = Math.Min(section1Height, max);
                        }
                        max = Math.Max(0, max - section1Height);

                        decimal section2HeightOfInchDest = (decimal)printerBasicInfo.MmToInch((float)section2HeightOfMM);
                        section2HeightOfInchDest = Math.Round(section2HeightOfInchDest, this.numericUpDownSection2Height.DecimalPlaces, MidpointRounding.AwayFromZero);
                        if (section2HeightOfInchDest == section2HeightOfInch)
                        {
                            section2Height = section2HeightOfMM;
                        }
                        else
                        {
                            section2Height = (decimal)printerBasicInfo.InchToMm((float)section2HeightOfInch);
                            section2Height = Math.Max(section2Height, 0);
                            section2Height = Math.Min(section2Height, max);
                        }
                        max = Math.Max(0, max - section2Height);

                        decimal section3HeightOfInchDest = (decimal)printerBasicInfo.MmToInch((float)section3HeightOfMM);
                        section3HeightOfInchDest = Math.Round(section3HeightOfInchDest, this.numericUpDownSection3Height.DecimalPlaces, MidpointRounding.AwayFromZero);
                        if (section3HeightOfInchDest == section3HeightOfInch)
                        {
                            section3Height = section3HeightOfMM;
                        }
                        else
                        {
                            section3Height = (decimal)printerBasicInfo.InchToMm((float)section3HeightOfInch);
                            section3Height = Math.Max(section3Height, 0);
                            section3Height = Math.Min(section3Height, max);
                        }
                        max = Math.Max(0, max - section3Height);

                        decimal section4HeightOfInchDest = (decimal)printerBasicInfo.MmToInch((float)section4HeightOfMM);
                        section4HeightOfInchDest = Math.Round(section4HeightOfInchDest, this.numericUpDownSection4Height.DecimalPlaces, MidpointRounding.AwayFromZero);
                        if (section4HeightOfInchDest == section4HeightOfInch)
                        {
                            section4Height = section4HeightOfMM;
                        }
                        else
                        {
                            section4Height = (decimal)printerBasicInfo.InchToMm((float)section4HeightOfInch);
                            section4Height = Math.Max(section4Height, 0);
                            section4Height = Math.Min(section4Height, max);
                        }

                        break;
                    }
                }

                // All stored sizes are millimetres whatever the display unit, so they are rounded
                // to the decimal places defined for millimetres, away from zero at midpoints.
                int decimalPlaces = LayoutSettings.GetDecimalPlacesOfSheetSize(DalleTro.MeasureTypes.Mm);
                settings.SheetHeight = Math.Round(height, decimalPlaces, MidpointRounding.AwayFromZero);
                settings.SheetWidth = Math.Round(width, decimalPlaces, MidpointRounding.AwayFromZero);
                settings.Section1Height = Math.Round(section1Height, decimalPlaces, MidpointRounding.AwayFromZero);
                settings.Section2Height = Math.Round(section2Height, decimalPlaces, MidpointRounding.AwayFromZero);
                settings.Section3Height = Math.Round(section3Height, decimalPlaces, MidpointRounding.AwayFromZero);
                settings.Section4Height = Math.Round(section4Height, decimalPlaces, MidpointRounding.AwayFromZero);
            }
            #endregion

            #region 税率/割引率設定
            // If neither radio button is checked, RateType keeps its previous value.
            if (this.radioButtonTaxRate.Checked)
            {
                settings.RateType = RateTypes.Tax;
            }
            else if (this.radioButtonDiscountRate.Checked)
            {
                settings.RateType = RateTypes.Discount;
            }

            // A checked common-settings box selects the Variable rate source. Leaving it unchecked
            // selects the layout's own rate.
            if (this.checkBoxIsReferenceCommonSettingsTaxRate.Checked)
            {
                settings.UsedRateType = UsedRateTypes.Variable;
            }
            else
            {
                settings.UsedRateType = UsedRateTypes.Layout;
            }

            // Each rate is written only when the control differs from the stored value, and then
            // it is rounded to the control's displayed decimal places. An unchanged control leaves
            // the stored value untouched, including any extra precision it already has.
            if (this.numericUpDownTaxRate.Value != settings.TaxRate)
            {
                settings.TaxRate = Math.Round(this.numericUpDownTaxRate.Value, this.numericUpDownTaxRate.DecimalPlaces, MidpointRounding.AwayFromZero);
            }
            if (this.numericUpDownMultiTaxRate.Value != settings.TaxRate2)
            {
                settings.TaxRate2 = Math.Round(this.numericUpDownMultiTaxRate.Value, this.numericUpDownMultiTaxRate.DecimalPlaces, MidpointRounding.AwayFromZero);
            }
            // The multiple-rate flag is copied on every call, whether or not the second rate
            // changed.
            settings.IsMultipleTaxRate = this.checkBoxIsMultiTaxRate.Checked;
            if (this.numericUpDownDiscountRate.Value != settings.DiscountRate)
            {
                settings.DiscountRate = Math.Round(this.numericUpDownDiscountRate.Value, this.numericUpDownDiscountRate.DecimalPlaces, MidpointRounding.AwayFromZero);
            }
            #endregion

            #region 通貨表示設定
            // The combo box text is copied as typed or as selected, so values that are not in the
            // lists are taken as they are.
            settings.CurrencySymbol = this.comboBoxCurrencySymbol.Text;
            settings.CurrencyDecimalSeparator = this.comboBoxDecimalSeparator.Text;
            settings.CurrencyGroupSeparator = this.comboBoxGroupSeparator.Text;
            #endregion

            #region 0円の単価を印字する
            settings.ZeroPricePrinting = this.checkBoxZeroPricePrinting.Checked;
            #endregion
        }

        /// <summary>
        /// 用紙種類を適用する
        /// </summary>
        /// <exception cref="InvalidOperationException">適用可能なバリデーション例外</exception>
        private void SetSheetType()
        {
            // Only a SheetTypes or a LabelSubTypes value is accepted. Anything else, including no
            // selection, throws before mLayoutSettings is touched.
            object sensorType = this.comboBoxSensorType.SelectedItem;
            if (sensorType is SheetTypes || sensorType is LabelSubTypes)
            {
                // The selection is stored as an object, so either enum family can be kept in
                // SensorType.
                this.mLayoutSettings.SensorType = sensorType;
            }
            else
            {
                throw new InvalidOperationException(SylaRio.Language.ErrorMessage.MessageSaveBasicSensorType);
            }

            /* カッター設定の初期化が有効な場合だけ、切り取り動作を初期化設定する */
            if (this.mCutterDefaultSet)
            {
                // FullCut is both the starting value and the default branch, so any sheet type not
                // listed here also gets a full cut. Only the five types in the HalfCut group
                // differ.
                DalleTro.Files.CutterActions cutterAction = CutterActions.FullCut;
                switch (this.mLayoutSettings.SheetType)
                {
                    case DalleTro.PrinterInfos.SheetTypes.SheetUn:
                    case DalleTro.PrinterInfos.SheetTypes.SheetEc:
                        cutterAction = CutterActions.FullCut;
                        break;
                    case DalleTro.PrinterInfos.SheetTypes.SheetNh:
                    case DalleTro.PrinterInfos.SheetTypes.SheetBs:
                    case DalleTro.PrinterInfos.SheetTypes.SheetMb64:
                    case DalleTro.PrinterInfos.SheetTypes.Printable:
                    case DalleTro.PrinterInfos.SheetTypes.Postcard:
                        cutterAction = CutterActions.HalfCut;
                        break;
                    case DalleTro.PrinterInfos.SheetTypes.Label:
                    case DalleTro.PrinterInfos.SheetTypes.TransferSheet:
                    case DalleTro.PrinterInfos.SheetTypes.Envelope:
                    case DalleTro.PrinterInfos.SheetTypes.Photo:
                    case DalleTro.PrinterInfos.SheetTypes.Receipt:
                    case DalleTro.PrinterInfos.SheetTypes.Provisional:
                    case DalleTro.PrinterInfos.SheetTypes.IntermediateImarkDivided2:
                    case DalleTro.PrinterInfos.SheetTypes.IntermediateImarkDivided3:
                    case DalleTro.PrinterInfos.SheetTypes.IntermediateImarkDivided4:
                    default:
                        cutterAction = CutterActions.FullCut;
                        break;
                }
                // While mCutterDefaultSet is true, this overwrites any cutter action already held
                // in mLayoutSettings.
                this.mLayoutSettings.CutterAction = cutterAction;

                /* 強制排出時の切り取り動作が有効な場合だけ、強制排出時の切り取り動作も初期化設定する */
                var operationInfo = this.mLayoutSettings.PrinterInfo?.OperationInfo;
                // Without a printer or its operation info, EjectionCut keeps its current value.
                if (operationInfo != null)
                {
                    this.mLayoutSettings.EjectionCut = operationInfo.EjectionCutDefaultValue;
                }
            }

            /* 中間印が選択された場合は、それに対応する設置可能な高さを設置する */
            this.SetIntermediateImark();
        }

        /// <summary>
        /// 中間印を設定する
        /// </summary>
        private void SetIntermediateImark()
        {
            // Sections are enabled cumulatively: a 2-way divided mark enables sections 1 and 2,
            // 3-way adds section 3, and 4-way adds section 4. A LabelSubTypes selection, any other
            // sheet type, or no selection leaves all four disabled.
            Boolean isEnabledFirstIntermediateImark = false;
            Boolean isEnabledSecondIntermediateImark = false;
            Boolean isEnabledThirdIntermediateImark = false;
            Boolean isEnabledFourthIntermediateImark = false;

            object sensorType = this.comboBoxSensorType.SelectedItem;
            if (sensorType is SheetTypes)
            {
                switch ((SheetTypes)sensorType)
                {
                    case SheetTypes.IntermediateImarkDivided2:
                        isEnabledFirstIntermediateImark = true;
                        isEnabledSecondIntermediateImark = true;
                        break;
                    case SheetTypes.IntermediateImarkDivided3:
                        isEnabledFirstIntermediateImark = true;
                        isEnabledSecondIntermediateImark = true;
                        isEnabledThirdIntermediateImark = true;
                        break;
                    case SheetTypes.IntermediateImarkDivided4:
                        isEnabledFirstIntermediateImark = true;
                        isEnabledSecondIntermediateImark = true;
                        isEnabledThirdIntermediateImark = true;
                        isEnabledFourthIntermediateImark = true;
                        break;
                    default:
                        break;
                }
            }

            /* 有効化する中間印の設置可能な最大の高さを決定する */
            decimal totalHeight = 0;
            // Each enabled section is capped at the height maximum minus the sections before it.
            // The total therefore never exceeds numericUpDownHeight.Maximum, and each assignment
            // stays inside the 0-to-height-maximum range that SetSheetSizeMinMax gives the section
            // controls. Example: with a maximum of 200, section 1 at 150 and section 2 at 100,
            // section 1 stays 150, section 2 becomes 50, and the total is 200.
            if (isEnabledFirstIntermediateImark)
            {
                this.numericUpDownSection1Height.Value = Math.Min(this.numericUpDownSection1Height.Value, this.numericUpDownHeight.Maximum - totalHeight);
                totalHeight += this.numericUpDownSection1Height.Value;
            }
            if (isEnabledSecondIntermediateImark)
            {
                this.numericUpDownSection2Height.Value = Math.Min(this.numericUpDownSection2Height.Value, this.numericUpDownHeight.Maximum - totalHeight);
                totalHeight += this.numericUpDownSection2Height.Value;
            }
            if (isEnabledThirdIntermediateImark)
            {
                this.numericUpDownSection3Height.Value = Math.Min(this.numericUpDownSection3Height.Value, this.numericUpDownHeight.Maximum - totalHeight);
                totalHeight += this.numericUpDownSection3Height.Value;
            }
            if (isEnabledFourthIntermediateImark)
            {
                this.numericUpDownSection4Height.Value = Math.Min(this.numericUpDownSection4Height.Value, this.numericUpDownHeight.Maximum - totalHeight);
                totalHeight += this.numericUpDownSection4Height.Value;
            }

            /* 中間印の有効化の状態を切り替える */
            this.numericUpDownSection1Height.Enabled = isEnabledFirstIntermediateImark;
            this.numericUpDownSection2Height.Enabled = isEnabledSecondIntermediateImark;
            this.numericUpDownSection3Height.Enabled = isEnabledThirdIntermediateImark;
            this.numericUpDownSection4Height.Enabled = isEnabledFourthIntermediateImark;

            /* 中間印の有効化をグループボックスでも考慮する */
            var isEnabledIntermediateImark = isEnabledFirstIntermediateImark | isEnabledSecondIntermediateImark | isEnabledThirdIntermediateImark | isEnabledFourthIntermediateImark;
            // The group box is hidden unless at least one section is enabled.
            this.groupBoxIntermediateImark.Visible = isEnabledIntermediateImark;

            /* 中間印の有効無効で用紙の高さの操作の有効無効を切り替える */
            var isHeightCycled = this.numericUpDownHeight.Enabled == isEnabledIntermediateImark;
            // isHeightCycled, computed just above before Enabled changes, is true when the height
            // control's state flips. That happens when it was enabled and marks are now active, or
            // when it was disabled and marks are now off. The height is editable only while no
            // mark is active, because during marks it is derived from the section sum.
            this.numericUpDownHeight.Enabled = !isEnabledIntermediateImark;

            /* ジャーナル紙および区切りなしラベルの場合は用紙の高さを操作できないようにする */
            var isHeightAutoSizingType =
                (this.mLayoutSettings.SheetType == SheetTypes.Receipt && this.mLayoutSettings.IsJournalPaper) ||
                (this.mLayoutSettings.SheetType == SheetTypes.Label2 && this.mLayoutSettings.NonSeparatorLabel);
            // Receipt journal paper and non-separator Label2 sheets also lock the height, on top
            // of the mark rule. A height left disabled by this rule is seen as cycling on the next
            // call when marks are off.
            this.numericUpDownHeight.Enabled = this.numericUpDownHeight.Enabled && (!isHeightAutoSizingType);

            // The height from before the marks is saved in the height control's Tag. Nothing is
            // saved, restored or recomputed unless Tag already holds a decimal.
            if (this.numericUpDownHeight.Tag is decimal)
            {
                if (isEnabledIntermediateImark)
                {
                    /* 中間印の有効化前の用紙の高さを保存する */
                    if (isHeightCycled)
                    {
                        // The height is saved only on entry into mark mode. While marks stay
                        // active the height control is disabled, isHeightCycled is false, and the
                        // saved value is not overwritten by a section sum.
                        this.numericUpDownHeight.Tag = this.numericUpDownHeight.Value;
                    }

                    /* 中間印の有効化で用紙の高さの数値を連動させる */
                    /* 中間印の高さの総和から用紙の最小設定値に満たない高さ分を補填するように調整する様に高さを調整する */
                    if (totalHeight < this.numericUpDownHeight.Minimum)
                    {
                        // If the section sum is below the height minimum, the shortfall is added
                        // to the first enabled section so the height assignment below stays in
                        // range. Example: a minimum of 10 with sections 1 and 2 at 3 and 4 gives a
                        // total of 7; section 1 becomes 6 and the height becomes 10.
                        if (isEnabledFirstIntermediateImark)
                        {
                            this.numericUpDownSection1Height.Value += this.numericUpDownHeight.Minimum - totalHeight;
                        }
                        else if (isEnabledSecondIntermediateImark)
                        {
                            this.numericUpDownSection2Height.Value += this.numericUpDownHeight.Minimum - totalHeight;
                        }
                        else if (isEnabledThirdIntermediateImark)
                        {
                            this.numericUpDownSection3Height.Value += this.numericUpDownHeight.Minimum - totalHeight;
                        }
                        else if (isEnabledFourthIntermediateImark)
                        {
                            this.numericUpDownSection4Height.Value += this.numericUpDownHeight.Minimum - totalHeight;
                        }

                        totalHeight = this.numericUpDownHeight.Minimum;
                    }
                    // The height shows the section sum, which lies between the height's minimum
                    // and maximum after the capping and top-up above.
                    this.numericUpDownHeight.Value = totalHeight;
                }
                else
                {
                    /* 中間印の無効化で用紙の高さの数値を復帰する */
                    if (isHeightCycled)
                    {
                        // Leaving mark mode puts back the height saved when marks were enabled.
                        this.numericUpDownHeight.Value = (decimal)this.numericUpDownHeight.Tag;
                    }
                }

                /* 用紙の高さの数値を連動させる場合の少数点桁数の設置を行う */
                if (isHeightCycled)
                {
                    // Decimal places are recomputed only when the state flips, since the height
                    // may then have switched to a sum or back to a saved value with a different
                    // number of fractional digits.
                    this.SetSheetSizeDecimalPlace();
                }
            }
        }
        /// <summary>
        /// 中間印の高さの全体量を用紙の高さに転記する
        /// </summary>
        private void UpdateIntermediateImarkHeight()
        {
            // Sums only the sections whose controls are enabled, so it depends on the Enabled
            // flags that SetIntermediateImark sets. With all four disabled, the total is 0.
            decimal totalHeight = 0;
            if (this.numericUpDownSection1Height.Enabled)
            {
                totalHeight += this.numericUpDownSection1Height.Value;
            }
            if (this.numericUpDownSection2Height.Enabled)
            {
                totalHeight += this.numericUpDownSection2Height.Value;
            }
            if (this.numericUpDownSection3Height.Enabled)
            {
                totalHeight += this.numericUpDownSection3Height.Value;
            }
            if (this.numericUpDownSection4Height.Enabled)
            {
                totalHeight += this.numericUpDownSection4Height.Value;
            }
            // The height takes the total directly, with none of the minimum top-up that
            // SetIntermediateImark applies.
            this.numericUpDownHeight.Value = totalHeight;
        }

        /// <summary>
        /// 用紙高さの少数点桁数を有効桁数に応じて行う
        /// </summary>
        private void SetSheetSizeDecimalPlace()
        {
            // Finds the largest number of fractional digits among the height, the width, the
            // enabled sections and the height increment, then gives all six controls that many
            // decimal places.
            decimal increment = this.numericUpDownHeight.Increment;
            decimal height = this.numericUpDownHeight.Value;
            decimal width = this.numericUpDownWidth.Value;
            decimal section1Height = this.numericUpDownSection1Height.Value;
            decimal section2Height = this.numericUpDownSection2Height.Value;
            decimal section3Height = this.numericUpDownSection3Height.Value;
            decimal section4Height = this.numericUpDownSection4Height.Value;
            // Only the fractional part is measured, and Abs drops any sign so a minus character
            // cannot add to the length counted below. A decimal keeps its scale through the
            // subtraction, for example 12.50 minus 12 gives 0.50, which is why trailing zeros are
            // stripped next.
            decimal heightFraction = Math.Abs(height - Math.Truncate(height));
            decimal widthFraction = Math.Abs(width - Math.Truncate(width));
            decimal section1HeightFraction = Math.Abs(section1Height - Math.Truncate(section1Height));
            decimal section2HeightFraction = Math.Abs(section2Height - Math.Truncate(section2Height));
            decimal section3HeightFraction = Math.Abs(section3Height - Math.Truncate(section3Height));
            decimal section4HeightFraction = Math.Abs(section4Height - Math.Truncate(section4Height));
            decimal incrementFraction = Math.Abs(increment - Math.Truncate(increment));

            // Each fraction becomes text such as 0.5 or 0 after GetDecimalValueString trims the
            // trailing zeros.
            string height0Txt = GetDecimalValueString(heightFraction);
            string width0Txt = GetDecimalValueString(widthFraction);
            string section1Txt = GetDecimalValueString(section1HeightFraction);
            string section2Txt = GetDecimalValueString(section2HeightFraction);
            string section3Txt = GetDecimalValueString(section3HeightFraction);
            string section4Txt = GetDecimalValueString(section4HeightFraction);
            string increment0Txt = GetDecimalValueString(incrementFraction);

            // Values in disabled section controls do not affect the result. The increment is
            // always counted, so a step such as 0.01 keeps two places even when every value is
            // whole.
            int length = 0;
            length = Math.Max(length, height0Txt.Length);
            length = Math.Max(length, width0Txt.Length);
            if (this.numericUpDownSection1Height.Enabled)
            {
                length = Math.Max(length, section1Txt.Length);
            }
            if (this.numericUpDownSection2Height.Enabled)
            {
                length = Math.Max(length, section2Txt.Length);
            }
            if (this.numericUpDownSection3Height.Enabled)
            {
                length = Math.Max(length, section3Txt.Length);
            }
            if (this.numericUpDownSection4Height.Enabled)
            {
                length = Math.Max(length, section4Txt.Length);
            }
            length = Math.Max(length, increment0Txt.Length);
            // Subtracting 2 removes the leading "0." from the longest text. Example: a height of
            // 12.5 gives "0.5" (length 3) and an increment of 0.01 gives "0.01" (length 4), so
            // decimalPlaces is 2. Whole numbers give "0" with length 1, and Math.Max lifts the
            // result to 0.
            int decimalPlaces = Math.Max(length - 2, 0);

            this.numericUpDownHeight.DecimalPlaces = decimalPlaces;
            this.numericUpDownWidth.DecimalPlaces = decimalPlaces;
            this.numericUpDownSection1Height.DecimalPlaces = decimalPlaces;
            this.numericUpDownSection2Height.DecimalPlaces = decimalPlaces;
            this.numericUpDownSection3Height.DecimalPlaces = decimalPlaces;
            this.numericUpDownSection4Height.DecimalPlaces = decimalPlaces;
        }

        /// <summary>
        /// 用紙サイズの最大値と最小値を設定する
        /// </summary>
        /// <exception cref="InvalidOperationException">適用可能なバリデーション例外</exception>
        private void SetSheetSizeMinMax()
        {
            decimal minHeight, maxHeight, minWidth, maxWidth;

            // As in SetBasicSettings, a missing printer moves focus to the printer list and
            // throws, and no control range is changed.
            PrinterInfo info = this.mLayoutSettings.PrinterInfo;
            if (info == null)
            {
                this.listViewPrinter.Select();
                throw new InvalidOperationException(SylaRio.Language.ErrorMessage.PrinterIsNotSelected);
            }
            else
            {
                PrinterBasicInfo basicInfo = info.BasicInfo;

                // Converts the settings' millimetre limits into the configured display unit. Dot
                // limits come back as whole numbers from MmToDot, and an unknown unit leaves the
                // range from 0 to decimal.MaxValue.
                MeasureTypes measure = LibraryConfiguration.Default.UnitOfLength;
                switch (measure)
                {
                    case MeasureTypes.Mm:
                    {
                        minHeight = this.mLayoutSettings.SheetHeightMin;
                        maxHeight = this.mLayoutSettings.SheetHeightMax;
                        minWidth = this.mLayoutSettings.SheetWidthMin;
                        maxWidth = this.mLayoutSettings.SheetWidthMax;
                        break;
                    }
                    case MeasureTypes.Dot:
                    {
                        minHeight = basicInfo.MmToDot((float)this.mLayoutSettings.SheetHeightMin);
                        maxHeight = basicInfo.MmToDot((float)this.mLayoutSettings.SheetHeightMax);
                        minWidth = basicInfo.MmToDot((float)this.mLayoutSettings.SheetWidthMin);
                        maxWidth = basicInfo.MmToDot((float)this.mLayoutSettings.SheetWidthMax);
                        break;
                    }
                    case MeasureTypes.Inch:
                    {
                        minHeight = (decimal)basicInfo.MmToInch((float)this.mLayoutSettings.SheetHeightMin);
                        maxHeight = (decimal)basicInfo.MmToInch((float)this.mLayoutSettings.SheetHeightMax);
                        minWidth = (decimal)basicInfo.MmToInch((float)this.mLayoutSettings.SheetWidthMin);
                        maxWidth = (decimal)basicInfo.MmToInch((float)this.mLayoutSettings.SheetWidthMax);
                        break;
                    }
                    default:
                    {
                        minHeight = 0;
                        maxHeight = decimal.MaxValue;
                        minWidth = 0;
                        maxWidth = decimal.MaxValue;
                        break;
                    }
                }

                // Limits are rounded to the decimal places defined for the display unit, away from
                // zero at midpoints. Setting Minimum or Maximum on a NumericUpDown also moves its
                // Value into the new range when the value falls outside it.
                int decimalPlaces = LayoutSettings.GetDecimalPlacesOfSheetSize(measure);
                this.numericUpDownHeight.Minimum = Math.Round(minHeight, decimalPlaces, MidpointRounding.AwayFromZero);
                this.numericUpDownHeight.Maximum = Math.Round(maxHeight, decimalPlaces, MidpointRounding.AwayFromZero);
                this.numericUpDownWidth.Minimum = Math.Round(minWidth, decimalPlaces, MidpointRounding.AwayFromZero);
                this.numericUpDownWidth.Maximum = Math.Round(maxWidth, decimalPlaces, MidpointRounding.AwayFromZero);
                
                // Each section may on its own reach the full sheet-height maximum.
                // SetIntermediateImark is what keeps their sum within it.
                this.numericUpDownSection1Height.Minimum = 0;
                this.numericUpDownSection1Height.Maximum = this.numericUpDownHeight.Maximum;

                this.numericUpDownSection2Height.Minimum = 0;
                this.numericUpDownSection2Height.Maximum = this.numericUpDownHeight.Maximum;

                this.numericUpDownSection3Height.Minimum = 0;
                this.numericUpDownSection3Height.Maximum = this.numericUpDownHeight.Maximum;

                this.numericUpDownSection4Height.Minimum = 0;
                this.numericUpDownSection4Height.Maximum = this.numericUpDownHeight.Maximum;
            }
        }

        /// <summary>
        /// プリンターの仕向地でこのプリンタを使用できるかを返す
        /// </summary>
        /// <param name="printerInfo">プリンタ情報</param>
        /// <returns>使用するならtrue</returns>
        private static bool IsEnabledPrinterCountry(PrinterInfo printerInfo)
        {
            // Japan-market printers are governed by the JapanesePrinter setting. International and
            // any other country value fall through to the InternationalPrinter setting.
            switch (printerInfo.Country)
            {
                case PrinterCountryType.Japan:
                    return (SylaRio.Properties.Settings.Default.JapanesePrinter);
                case PrinterCountryType.International:
                default:
                    return (SylaRio.Properties.Settings.Default.InternationalPrinter);
            }
        }

        /// <summary>
        /// 書き込み後に確認ポップアップを表示する
        /// </summary>
        /// <param name="type">設定種別</param>
        /// <param name="oldSettings">変更前の設定</param>
        /// <param name="newSettings">反映後の設定</param>
        public static void AfterCheck(BasicSettingsDialog.SettingTypes type, LayoutSettings oldSettings, LayoutSettings newSettings)
        {
            /* 税率/割引率ごとの情報確認 */
            switch (newSettings.RateType)
            {
                // Only the rate family selected in the new settings is compared. A change in the
                // other family, such as a discount change while tax is selected, produces no
                // message.
                case RateTypes.Tax:     /* 税率の場合 */
                {
                    decimal oldTaxRate = oldSettings.TaxRate;
                    decimal newTaxRate = newSettings.TaxRate;
                    decimal oldTaxRate2 = oldSettings.TaxRate2;
                    decimal newTaxRate2 = newSettings.TaxRate2;

                    // The two tax rates are compared separately so the message can name one or
                    // both. The invariant culture formats every value with a "." decimal point
                    // whatever the user's locale.
                    bool isChangeTaxRate = (oldTaxRate != newTaxRate);
                    bool isChangeTaxRate2 = (oldTaxRate2 != newTaxRate2);
                    if (isChangeTaxRate || isChangeTaxRate2)
                    {
                        String message = String.Empty;
                        // Tax-rate messages exist only for existing projects and layouts. For any
                        // other setting type, message stays empty and no popup appears.
                        switch (type)
                        {
                            case BasicSettingsDialog.SettingTypes.ProjectExist:
                                if (isChangeTaxRate && isChangeTaxRate2)
                                {
                                    message = String.Format(CultureInfo.InvariantCulture, SylaRio.Language.Strings.MessageInformationChangeProjectTaxRateAndTaxRate2, oldTaxRate, newTaxRate, oldTaxRate2, newTaxRate2);
                                }
                                else if (isChangeTaxRate)
                                {
                                    message = String.Format(CultureInfo.InvariantCulture, SylaRio.Language.Strings.MessageInformationChangeProjectTaxRate, oldTaxRate, newTaxRate);
                                }
                                else
                                {
                                    message = String.Format(CultureInfo.InvariantCulture, SylaRio.Language.Strings.MessageInformationChangeProjectTaxRate2, oldTaxRate2, newTaxRate2);
                                }
                                break;
                            case BasicSettingsDialog.SettingTypes.Layout:
                                if (isChangeTaxRate && isChangeTaxRate2)
                                {
                                    message = String.Format(CultureInfo.InvariantCulture, SylaRio.Language.Strings.MessageInformationChangeLayoutTaxRateAndTaxRate2, oldTaxRate, newTaxRate, oldTaxRate2, newTaxRate2);
                                }
                                else if (isChangeTaxRate)
                                {
                                    message = String.Format(CultureInfo.InvariantCulture, SylaRio.Language.Strings.MessageInformationChangeLayoutTaxRate, oldTaxRate, newTaxRate);
                                }
                                else
                                {
                                    message = String.Format(CultureInfo.InvariantCulture, SylaRio.Language.Strings.MessageInformationChangeLayoutTaxRate2, oldTaxRate2, newTaxRate2);
                                }
                                break;
                        }

                        // The popup is informational with a single OK button and has no effect on
                        // either settings object.
                        if (!String.IsNullOrEmpty(message))
                        {
                            System.Windows.Forms.MessageBox.Show(message, SylaRio.Properties.Settings.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        }
                    }
                    break;
                }
                case RateTypes.Discount:    /* 割引率の場合 */
                {
                    decimal oldDiscountRate = oldSettings.DiscountRate;
                    decimal newDiscountRate = newSettings.DiscountRate;

                    if (oldDiscountRate != newDiscountRate)
                    {
                        String message = String.Empty;
                        switch (type)
                        {
                            // Unlike the tax case, every setting type other than ProjectExist
                            // falls to the layout discount message.
                            case BasicSettingsDialog.SettingTypes.ProjectExist:
                                message = String.Format(CultureInfo.InvariantCulture, SylaRio.Language.Strings.MessageInformationChangeProjectDiscountRate, oldDiscountRate, newDiscountRate);
                                break;
                            case BasicSettingsDialog.SettingTypes.Layout:
                            case BasicSettingsDialog.SettingTypes.LayoutDefault:
                            default:
                                message = String.Format(CultureInfo.InvariantCulture, SylaRio.Language.Strings.MessageInformationChangeLayoutDiscountRate, oldDiscountRate, newDiscountRate);
                                break;
                        }

                        if (!String.IsNullOrEmpty(message))
                        {
                            System.Windows.Forms.MessageBox.Show(message, SylaRio.Properties.Settings.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the invariant-culture text of value with trailing zeros, then a trailing point,
        /// removed. This happens only when the text contains a point, so an integer such as 10
        /// keeps its zero. Examples: 0.500 becomes "0.5", and 0.000 becomes "0." and then "0".
        /// </summary>
        private static string GetDecimalValueString(decimal value)
        {
            const string point = ".";

            string valueTxt = value.ToString(CultureInfo.InvariantCulture);
            if (valueTxt.Contains(point))
            {
                while (valueTxt.EndsWith("0")) { valueTxt = valueTxt.Remove(valueTxt.Length - 1); }
                while (valueTxt.EndsWith(point)) { valueTxt = valueTxt.Remove(valueTxt.Length - point.Length); }
            }
            return valueTxt;
        }

        /// <summary>
        /// ダイアログに表示している説明の該当する領域を表示する
        /// </summary>
        private void ShowHelp()
        {
            // Maps the selected tab to a help area key. The expanded-function tab uses the
            // peripheral-device key.
            string area;
            if (this.tabControlSettings.SelectedTab == this.tabPagePrinter)
            {
                area = "BasicSettingsDialog.tabPagePrinter";
            }
            else if (this.tabControlSettings.SelectedTab == this.tabPageSheet)
            {
                area = "BasicSettingsDialog.tabPageSheet";
            }
            else if (this.tabControlSettings.SelectedTab == this.tabPageRate)
            {
                area = "BasicSettingsDialog.tabPageRate";
            }
            else if (this.tabControlSettings.SelectedTab == this.tabPageCurrency)
            {
                area = "BasicSettingsDialog.tabPageCurrency";
            }
            else if (this.tabControlSettings.SelectedTab == this.tabPageDataOutputOption)
            {
                area = "BasicSettingsDialog.tabPageDataOutputOption";
            }
            else if (this.tabControlSettings.SelectedTab == this.tabPageFunction)
            {
                area = "BasicSettingsDialog.tabPageFunction";
            }
            else if (this.tabControlSettings.SelectedTab == this.tabPageLayout)
            {
                area = "BasicSettingsDialog.tabPageLayout";
            }
            else if (this.tabControlSettings.SelectedTab == this.tabPageProjectType)
            {
                area = "BasicSettingsDialog.tabPageProjectType";
            }
            else if (this.tabControlSettings.SelectedTab == this.tabPageCommonSettings)
            {
                area = "BasicSettingsDialog.tabPageCommonSettings";
            }
            else if (this.tabControlSettings.SelectedTab == this.tabPageBaseDate)
            {
                area = "BasicSettingsDialog.tabPageBaseDate";
            }
            else if (this.tabControlSettings.SelectedTab == this.tabPageExpandedFunction)
            {
                area = "BasicSettingsDialog.tabPagePeripheralDevice";
            }
            else if (this.tabControlSettings.SelectedTab == this.tabPageToughArmSettings)
            {
                area = "BasicSettingsDialog.tabPageToughArmSettings";
            }
            else
            {
                // An unrecognised tab still reaches ShowHelp, with an empty key.
                area = String.Empty;
            }

            // Default-layout and project-convert modes call the two-argument ShowHelp with an
            // empty second argument. All other modes use the one-argument form.
            if (this.mType == BasicSettingsDialog.SettingTypes.LayoutDefault || this.mType == BasicSettingsDialog.SettingTypes.ProjectConvert)
            {
                HelpInfo.ShowHelp(area, String.Empty);
            }
            else
            {
                HelpInfo.ShowHelp(area);
            }
        }

        /// <summary>
        /// レイアウト設定ダイアログに表示している説明の該当する領域を表示する
        /// </summary>
        private void ShowLayoutHelp()
        {
            // Uses a fixed layout-description key, with the same mode-dependent choice of ShowHelp
            // overload as ShowHelp.
            string area = "BasicSettingsDialog.LayoutDescription";
            if (this.mType == BasicSettingsDialog.SettingTypes.LayoutDefault || this.mType == BasicSettingsDialog.SettingTypes.ProjectConvert)
            {
                HelpInfo.ShowHelp(area, String.Empty);
            }
            else
            {
                HelpInfo.ShowHelp(area);
            }
        }

        /// <summary>
        /// 税率表示に合わせて機能オプションの切替を行う
        /// </summary>
        private void radioButtonTaxRate_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both when the button becomes checked and when it becomes
            // unchecked, so the options are refreshed either way.
            this.UpdateFunctionOptionRadioButtonTaxRate();
        }

        /// <summary>
        /// 共通設定の税率と消費税を有効にするチェック変更イベント
        /// </summary>
        private void checkBoxIsReferenceCommonSettingsTaxRate_CheckedChanged(object sender, EventArgs e)
        {
            // Acts only while the tax radio button is checked; otherwise the rate controls are
            // left as they are. The second rate needs three further conditions: common settings
            // not referenced, multiple rates checked, and IsEnabledMultiTaxRate true.
            if (this.radioButtonTaxRate.Checked)
            {
                this.numericUpDownTaxRate.Enabled = !this.checkBoxIsReferenceCommonSettingsTaxRate.Checked;
                this.numericUpDownMultiTaxRate.Enabled = !this.checkBoxIsReferenceCommonSettingsTaxRate.Checked && this.checkBoxIsMultiTaxRate.Checked && this.IsEnabledMultiTaxRate;
            }
        }

        /// <summary>
        /// 複数税率利用可否が変更した時、税率2の可否を更新する
        /// </summary>
        private void checkBoxIsMultiTaxRate_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the common-settings handler, this one always assigns Enabled and folds the
            // tax-radio condition into the expression. While the discount radio is selected, the
            // second rate therefore ends up disabled.
            this.numericUpDownMultiTaxRate.Enabled = this.radioButtonTaxRate.Checked && this.checkBoxIsMultiTaxRate.Checked && !this.checkBoxIsReferenceCommonSettingsTaxRate.Checked && this.IsEnabledMultiTaxRate;
        }
    }
}
