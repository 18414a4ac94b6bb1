/*
 * A detail dialog that edits three enum settings of a price layout item (calculation process,
 * rounding type and rounding digits) through drop-down lists, and shows the tax or discount rate
 * along with a worked example of the chosen calculation. LoadProperty is the single path from the
 * item to the controls: it refills the combo boxes, sets the rate labels and rebuilds the
 * description text. Each combo box handler writes the selection back to the item, raises the base
 * class's change notification only when the value really changed, and calls LoadProperty again if
 * anything goes wrong. The mDataLoading flag is the state they share; it keeps the handlers from
 * writing back while LoadProperty is refilling the lists.
 */
using System;
using System.Windows.Forms;
using DalleTro.Elements;
using LayoutSettings = DalleTro.Elements.LayoutSettings;
using DalleTro.Files;
using DalleTro.Edit;
using DalleTro.Projects;
using DalleTro.PrinterInfos;
using System.ComponentModel;
using DalleTro;
using System.Globalization;

namespace SylaRio.PropertyDataDialog
{
    public partial class PriceCalculationDialog : DetailForm
    {
        /// <summary>
        /// True only while LoadProperty runs, so the SelectionChangeCommitted handlers ignore any
        /// events raised while the combo boxes are being refilled.
        /// </summary>
        private bool mDataLoading;

        public PriceCalculationDialog(LayoutItemPrice price, INotifyPropertyValueChanged notify)
            : base(price, notify)
        {
            this.InitializeComponent();

            this.mDataLoading = false;

            // Pins the minimum size to the size that InitializeComponent and the resources
            // produced, so the user cannot shrink the dialog below its designed layout.
            this.MinimumSize = this.Size;

            // Fills the controls from the price item passed to the base constructor; the handlers
            // rely on this having run before any user input.
            this.LoadProperty();
        }

        private void PriceCalculationDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Cancelling the event stops Windows Forms from entering its question-mark cursor
                // mode, so the help topic opens at once.
                e.Cancel = true;

                this.ShowHelp();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void PriceCalculationDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the request handled keeps it from bubbling up to parent controls, so
                // help is shown only once.
                hlpevent.Handled = true;

                this.ShowHelp();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles both the case where the item is missing and the case where the selection is not
        /// a PriceCalculationType by calling LoadProperty, which puts the list back in line with
        /// the item instead of writing anything.
        /// </summary>
        private void comboBoxCalculationProcess_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bool errorOccurred = false;

            try
            {
                if (this.mDataLoading == true)
                {
                    return;
                }

                LayoutItemPrice price = this.CurrentObject as LayoutItemPrice;
                object selectedItem = this.comboBoxCalculationProcess.SelectedItem;
                if (price == null || selectedItem is PriceCalculationType == false)
                {
                    this.LoadProperty();
                    return;
                }

                // The value is read back after assignment and compared with the old one, so the
                // change notification fires only when the item actually ends up holding a
                // different value.
                PriceCalculationType old = price.Calculation;

                price.Calculation = (PriceCalculationType)selectedItem;

                if (price.Calculation != old)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                // The flag defers the reload until after the warning box closes; the reload runs
                // in its own try because a second failure must not escape the event handler.
                errorOccurred = true;

                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if (errorOccurred == true)
            {
                try
                {
                    this.LoadProperty();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the calculation process handler: skip while loading, reload
        /// on an unexpected item, notify only on an actual change and reload after an error.
        /// </summary>
        private void comboBoxRounding_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bool errorOccurred = false;

            try
            {
                if (this.mDataLoading == true)
                {
                    return;
                }

                LayoutItemPrice price = this.CurrentObject as LayoutItemPrice;
                object selectedItem = this.comboBoxRounding.SelectedItem;
                if (price == null || selectedItem is PriceRoundTypes == false)
                {
                    this.LoadProperty();
                    return;
                }

                PriceRoundTypes old = price.RoundType;

                price.RoundType = (PriceRoundTypes)selectedItem;

                if (price.RoundType != old)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                errorOccurred = true;

                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if (errorOccurred == true)
            {
                try
                {
                    this.LoadProperty();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern for the rounding digits list, writing the selection to
        /// RoundPoint.
        /// </summary>
        private void comboBoxRoundingDigits_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bool errorOccurred = false;

            try
            {
                if (this.mDataLoading == true)
                {
                    return;
                }

                LayoutItemPrice price = this.CurrentObject as LayoutItemPrice;
                object selectedItem = this.comboBoxRoundingDigits.SelectedItem;
                if (price == null || selectedItem is RoundPointTypes == false)
                {
                    this.LoadProperty();
                    return;
                }

                RoundPointTypes old = price.RoundPoint;

                price.RoundPoint = (RoundPointTypes)selectedItem;

                if (price.RoundPoint != old)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                errorOccurred = true;

                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if (errorOccurred == true)
            {
                try
                {
                    this.LoadProperty();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rebuilds every control from CurrentObject. The finally block clears mDataLoading even
        /// when a helper throws, because a flag left set would make all three handlers ignore user
        /// input from then on.
        /// </summary>
        public override void LoadProperty()
        {
            try
            {
                this.mDataLoading = true;

                LayoutItemPrice price = this.CurrentObject as LayoutItemPrice;
                if (price != null)
                {
                    // Each list is enabled according to the item's own IsEnabled flag before it is
                    // filled, and the current property value is passed in as the selection.
                    this.comboBoxCalculationProcess.Enabled = price.IsEnabledCalculation;

                    ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxCalculationProcess, price, "Calculation", this.Site, price.Calculation, false);

                    this.comboBoxRounding.Enabled = price.IsEnabledRoundType;

                    ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxRounding, price, "RoundType", this.Site, price.RoundType, false);

                    this.comboBoxRoundingDigits.Enabled = price.IsEnabledRoundPoint;

                    ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxRoundingDigits, price, "RoundPoint", this.Site, price.RoundPoint, false);

                    decimal taxRate;
                    decimal taxRate2;
                    LayoutSettings settings = price.Settings;
                    Project project = price.ProjectFinder.Project;

                    // For a tax rate, the value comes from the project or from the layout
                    // settings, depending on UsedRateType; for any other rate type, the else
                    // branch shows TaxDiscountRate.
                    if (settings.RateType == RateTypes.Tax)
                    {
                        if (settings.IsMultipleTaxRate == true)
                        {
                            // 同時に2つの消費税率を使用している場合

                            if (settings.UsedRateType == UsedRateTypes.Variable)
                            {
                                // プロジェクトで設定されている基準の消費税率を使用する場合
                                taxRate = project.VariableTaxRate1;
                                taxRate2 = project.VariableTaxRate2;
                            }
                            else
                            {
                                // 帳票で設定されている基準の消費税率を使用する場合
                                taxRate = price.Settings.TaxRate;
                                taxRate2 = price.Settings.TaxRate2;
                            }

                            // 内税前提でのタイトルに変更する
                            this.labelRateTitle.Text = Language.Strings.labelRateTitle;

                            // Truncate drops the scale of a whole-number decimal, so 8.00 displays
                            // as "8" while 8.5 stays "8.5". Invariant culture keeps the decimal
                            // separator as a dot.
                            if (taxRate == decimal.Truncate(taxRate))
                            {
                                taxRate = decimal.Truncate(taxRate);
                            }

                            this.labelRate.Text = taxRate.ToString(System.Globalization.CultureInfo.InvariantCulture);

                            this.labelRateTitle2.Text = Language.Strings.labelRateTitle2;

                            if (taxRate2 == decimal.Truncate(taxRate2))
                            {
                                taxRate2 = decimal.Truncate(taxRate2);
                            }

                            this.labelRate2.Text = taxRate2.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            // 単一の消費税率を使用している場合

                            if (settings.UsedRateType == UsedRateTypes.Variable)
                            {
                                // プロジェクトで設定されている基準の消費税率を使用する場合
                                taxRate = project.VariableTaxRate1;
                            }
                            else
                            {
                                // 帳票で設定されている基準の消費税率を使用する場合
                                taxRate = price.Settings.TaxRate;
                            }

                            // In the single-rate case, the title comes from the RateType
                            // property's TypeConverter in the current UI culture; if no property
                            // or converter is found, the title keeps its previous text.
                            TypeConverter rateTypeConverter = null;
                            System.ComponentModel.PropertyDescriptor settingsProperty = TypeDescriptorUtility.GetProperty(price.Settings, "RateType", false);
                            if (settingsProperty != null)
                            {
                                rateTypeConverter = settingsProperty.Converter;
                            }

                            if (rateTypeConverter != null)
                            {
                                this.labelRateTitle.Text = (string)rateTypeConverter.ConvertTo(null, System.Globalization.CultureInfo.CurrentUICulture, price.Settings.RateType, typeof(string));
                            }

                            if (taxRate == decimal.Truncate(taxRate))
                            {
                                taxRate = decimal.Truncate(taxRate);
                            }

                            this.labelRate.Text = taxRate.ToString(System.Globalization.CultureInfo.InvariantCulture);

                            // Hides the second rate row when only one rate applies. The
                            // multiple-rate branch sets the text of these labels but not their
                            // visibility.
                            this.labelRateTitle2.Visible = false;
                            this.labelRate2.Visible = false;
                            this.labelRateUnit2.Visible = false;
                        }
                    }
                    else
                    {
                        // For a non-tax rate type, the discount rate is shown in the first row
                        // with a title taken from the converter, in the same way as the single tax
                        // rate.
                        taxRate = price.Settings.TaxDiscountRate;

                        TypeConverter rateTypeConverter = null;
                        System.ComponentModel.PropertyDescriptor settingsProperty = TypeDescriptorUtility.GetProperty(price.Settings, "RateType", false);
                        if (settingsProperty != null)
                        {
                            rateTypeConverter = settingsProperty.Converter;
                        }

                        if (rateTypeConverter != null)
                        {
                            this.labelRateTitle.Text = (string)rateTypeConverter.ConvertTo(null, System.Globalization.CultureInfo.CurrentUICulture, price.Settings.RateType, typeof(string));
                        }

                        if (taxRate == decimal.Truncate(taxRate))
                        {
                            taxRate = decimal.Truncate(taxRate);
                        }

                        this.labelRate.Text = taxRate.ToString(System.Globalization.CultureInfo.InvariantCulture);

                        this.labelRateTitle2.Visible = false;
                        this.labelRate2.Visible = false;
                        this.labelRateUnit2.Visible = false;
                    }

                    string descriptionString;

                    // Builds the description text as a worked example, using a fixed sample amount
                    // and the item's current rate, DecimalPoint, RoundPoint and RoundType, so the
                    // example changes whenever one of those settings changes. An unrecognised
                    // calculation type clears the text.
                    switch (price.Calculation)
                    {
                        case PriceCalculationType.TaxIncluded:
                            descriptionString = Language.MessageString.PriceCalculationDescriptionTaxIncluded;

                            // The sample amount is 160 unless the rounding type is enabled and set
                            // to RoundUpFirstDecimalPlace, in which case 576 is used together with
                            // the matching rounding sentence.
                            decimal price1 = 160;	// 本体が160円

                            string roundingString = Language.MessageString.RoundingDescription;
                            if (price.IsEnabledRoundType == true && price.RoundType == PriceRoundTypes.RoundUpFirstDecimalPlace)
                            {
                                price1 = 576; // 本体が576円
                                roundingString = Language.MessageString.RoundingDescriptionRoundUpFirstDecimal;
                            }

                            // Example at a rate of 10: rate1 = 0.1 and taxPrice1 = 160 × 0.1 =
                            // 16.0. The two EditCalcResult calls return the CalcResult1 and
                            // CalcResult2 values that the item's rounding settings produce for the
                            // same inputs.
                            decimal rate1 = taxRate / 100;
                            decimal taxPrice1 = price1 * rate1;

                            decimal priceTotal1 = EditPriceCalcResult.EditCalcResult(price1, taxRate / 100, price.DecimalPoint, PriceCalculationType.TaxIncluded, LayoutItemPriceCalcResult.CalcResultTypes.CalcResult1, price.RoundPoint, price.RoundType);
                            decimal noTaxPrice1 = EditPriceCalcResult.EditCalcResult(price1, taxRate / 100, price.DecimalPoint, PriceCalculationType.TaxIncluded, LayoutItemPriceCalcResult.CalcResultTypes.CalcResult2, price.RoundPoint, price.RoundType);

                            // The arguments map in order to placeholders {0} through {6} of the
                            // localized template, so the order must match the resource string.
                            descriptionString = string.Format(descriptionString, price1, taxRate, rate1, taxPrice1, priceTotal1, noTaxPrice1, roundingString);
                            break;

                        case PriceCalculationType.TaxIncludedDecimal:
                            descriptionString = Language.MessageString.PriceCalculationDescriptionTaxIncludedDecimal;

                            // Example at a rate of 10: rate3 = 0.1, taxPrice3 = 9.8 and
                            // priceTotal3 = 107.8, left unrounded; only noTaxPrice3 and
                            // calcResult3 go through EditCalcResult.
                            decimal price3 = 98;	// 本体が98円

                            decimal rate3 = taxRate / 100;
                            decimal taxPrice3 = price3 * rate3;

                            decimal priceTotal3 = price3 + taxPrice3;

                            decimal noTaxPrice3 = EditPriceCalcResult.EditCalcResult(price3, taxRate / 100, price.DecimalPoint, PriceCalculationType.TaxIncludedDecimal, LayoutItemPriceCalcResult.CalcResultTypes.CalcResult2, price.RoundPoint, price.RoundType);
                            decimal calcResult3 = EditPriceCalcResult.EditCalcResult(price3, taxRate / 100, price.DecimalPoint, PriceCalculationType.TaxIncludedDecimal, LayoutItemPriceCalcResult.CalcResultTypes.CalcResult1, price.RoundPoint, price.RoundType);

                            // Drops the scale of a whole-number result before it is formatted, as
                            // is done for the rates.
                            if (calcResult3 == decimal.Truncate(calcResult3))
                            {
                                calcResult3 = decimal.Truncate(calcResult3);
                            }

                            // Unlike the rate labels, this conversion uses the current culture.
                            // The string is then formatted according to the item's
                            // SubItemPriceCalcResult2 before it goes into the template.
                            string labelResultMessage2 = calcResult3.ToString();
                            labelResultMessage2 = EditPriceCalcResult.EditPriceCalcResultFormat(labelResultMessage2, false, CurrencySymbolPositionTypes.Suffix, false, price.SubItemPriceCalcResult2, false);

                            // Passes eight arguments, ending with a literal 0, so the template can
                            // use placeholders {0} through {7}.
                            descriptionString = string.Format(descriptionString, price3, taxRate, rate3, taxPrice3, priceTotal3, noTaxPrice3, labelResultMessage2, 0);
                            break;

                        case PriceCalculationType.TaxExcluded:
                            descriptionString = Language.MessageString.PriceCalculationDescriptionTaxExcluded;

                            decimal price2 = 200;	// 本体が200円

                            // The rounding sentence changes under the same condition as in the
                            // TaxIncluded case, but the sample amount stays at 200.
                            string roundingString2 = Language.MessageString.RoundingDescription;
                            if (price.IsEnabledRoundType == true && price.RoundType == PriceRoundTypes.RoundUpFirstDecimalPlace)
                            {
                                roundingString2 = Language.MessageString.RoundingDescriptionRoundUpFirstDecimal;
                            }

                            // Example at a rate of 10: rate2 = 1.1.
                            decimal rate2 = (taxRate / 100) + 1;

                            // Continuing the example, 200 / 1.1 = 181.8181…; multiplying by
                            // 100000, truncating and dividing back gives 181.81818, so the value
                            // is cut, not rounded, to five decimal places.
                            decimal taxPrice2 = decimal.Truncate(price2 / rate2 * 100000) / 100000;
                            // The remainder is 200 − 181.81818 = 18.18182.
                            decimal taxAddPrice2 = price2 - taxPrice2;

                            decimal priceTotal2 = EditPriceCalcResult.EditCalcResult(price2, taxRate / 100, price.DecimalPoint, PriceCalculationType.TaxExcluded, LayoutItemPriceCalcResult.CalcResultTypes.CalcResult1, price.RoundPoint, price.RoundType);
                            decimal noTaxPrice2 = EditPriceCalcResult.EditCalcResult(price2, taxRate / 100, price.DecimalPoint, PriceCalculationType.TaxExcluded, LayoutItemPriceCalcResult.CalcResultTypes.CalcResult2, price.RoundPoint, price.RoundType);

                            descriptionString = string.Format(descriptionString, price2, taxRate, rate2, taxPrice2, taxAddPrice2, priceTotal2, noTaxPrice2, roundingString2);
                            break;

                        default:
                            descriptionString = string.Empty;
                            break;
                    }

                    this.textBoxDescription.Text = descriptionString;
                }
                else
                {
                    // With no price item, the three lists are disabled and the labels and
                    // description keep whatever text they already had.
                    this.comboBoxCalculationProcess.Enabled = false;
                    this.comboBoxRounding.Enabled = false;
                    this.comboBoxRoundingDigits.Enabled = false;
                }
            }
            finally
            {
                this.mDataLoading = false;
            }
        }

        /// <summary>
        /// Opens the help topic for the key "PriceCalculationDialog"; both help events route here,
        /// and any exception is shown by the caller.
        /// </summary>
        private void ShowHelp()
        {
            DalleTro.Help.HelpInfo.ShowHelp("PriceCalculationDialog");
        }
    }
}
