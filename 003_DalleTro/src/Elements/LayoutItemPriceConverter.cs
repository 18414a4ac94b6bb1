/*
 * Drives the property-grid editing of price layout items. LayoutItemPriceConverter locks each
 * price setting according to the item's matching IsEnabled flag. The companion converters map the
 * currency format, symbol position, rounding type, rounding point and calculation type to
 * localized DisplayString labels and back. Each one builds its drop-down list from the edited
 * LayoutItemPrice, its InputDeviceInfo and its LayoutSettings. The lists for currency format,
 * rounding type, rounding point and calculation type keep the item's current value even when the
 * device or current settings would not offer it, so an existing layout still shows its present
 * choice.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using DalleTro.PropertyDisplay;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Edit;
using DalleTro.Files;

namespace DalleTro.Elements
{
    /// <summary>
    /// Browsing is left wholly to LayoutItemFieldConverter; only the read-only state of the
    /// price-specific properties is changed here.
    /// </summary>
    public class LayoutItemPriceConverter : LayoutItemFieldConverter
    {
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            return base.IsBrowsableProperty(value, propertyDescriptor);
        }

        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            LayoutItemPrice item = value as LayoutItemPrice;
            if (item == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }

            // Each listed property is made read-only exactly when the item's matching IsEnabled
            // flag is false. Properties not listed keep the base behaviour.
            switch (propertyDescriptor.Name)
            {
                case "SymbolPosition":
                    propertyDescriptor.SetReadOnly(!item.IsEnabledSymbolPosition);
                    break;

                case "RoundType":
                    propertyDescriptor.SetReadOnly(!item.IsEnabledRoundType);
                    break;

                case "RoundPoint":
                    propertyDescriptor.SetReadOnly(!item.IsEnabledRoundPoint);
                    break;

                case "MinValue":
                    propertyDescriptor.SetReadOnly(!item.IsEnabledMinValue);
                    break;

                case "MaxValue":
                    propertyDescriptor.SetReadOnly(!item.IsEnabledMaxValue);
                    break;

                case "DecimalPoint":
                    propertyDescriptor.SetReadOnly(!item.IsEnabledDecimalPoint);
                    break;

                case "CommaFormat":
                    propertyDescriptor.SetReadOnly(!item.IsEnabledCommaFormat);
                    break;

                case "Calculation":
                    propertyDescriptor.SetReadOnly(!item.IsEnabledCalculation);
                    break;

                // The property name and the flag name differ here: ExtendReferenceObject is
                // governed by IsEnabledExReferenceObject.
                case "ExtendReferenceObject":
                    propertyDescriptor.SetReadOnly(!item.IsEnabledExReferenceObject);
                    break;

                default:
                    base.ChangePropertyDescription(value, propertyDescriptor);
                    break;
            }
        }
    }

    /// <summary>
    /// Lets the grid show a price format as a sample price rendered in that format, and turns a
    /// chosen label back into the format object. ConvertFrom builds the label, ConvertTo looks it
    /// up again, and GetStandardValues lists the device's formats. The list is exclusive, so only
    /// listed labels can be picked.
    /// </summary>
    class CurrencyFormatForGuiConverter : StringConverter
    {
        /// <summary>
        /// The fixed amount that every format label is rendered from, so two formats differ in the
        /// label only by grouping, symbol position and decimals.
        /// </summary>
        private const string SAMPLE_PRICE = "1234";

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // The conversion here runs from a label string to a format object. It renders every
            // standard format of the item's device and returns the first whose label equals the
            // given string exactly.
            if (destinationType == typeof(InputDevicePriceStandardFormatInfo) && value is string)
            {
                LayoutItemPrice item = (context == null) ? null : (context.Instance as LayoutItemPrice);
                InputDeviceInfo deviceInfo = (item == null) ? null : item.InputDeviceInfo;
                if (deviceInfo != null)
                {
                    IList<InputDevicePriceStandardFormatInfo> list = deviceInfo.PriceItemInfo.PriceStandardFormats;
                    foreach (InputDevicePriceStandardFormatInfo info in list)
                    {
                        // Labels are rebuilt on each lookup through ConvertFrom. A label that
                        // matches no device format, such as the user-defined text, finds nothing
                        // and falls to the base conversion.
                        string label = (string)ConvertFrom(context, culture, info);
                        if (label == (string)value)
                        {
                            return info;
                        }
                    }
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Only a format object is turned into a label here. Other values, or a context without
            // a LayoutItemPrice with device info, go to the StringConverter base.
            if (value is InputDevicePriceStandardFormatInfo)
            {
                InputDevicePriceStandardFormatInfo info = (InputDevicePriceStandardFormatInfo)value;
                LayoutItemPrice item = (context == null) ? null : (context.Instance as LayoutItemPrice);
                InputDeviceInfo deviceInfo = (item == null) ? null : item.InputDeviceInfo;

                if (deviceInfo != null)
                {
                    IList<InputDevicePriceStandardFormatInfo> list = deviceInfo.PriceItemInfo.PriceStandardFormats;
                    bool available = false;
                    foreach (InputDevicePriceStandardFormatInfo info2 in list)
                    {
                        // Membership is tested with Equals, so an equal format object counts even
                        // if it is not the same instance held in the device list.
                        if (info.Equals(info2))
                        {
                            available = true;
                            break;
                        }
                    }

                    string priceFormat;
                    // A format the device lists is shown as the sample price rendered with its
                    // grouping, symbol position and decimal point. Any other format is shown as
                    // the user-defined label.
                    if (available)
                    {
                        priceFormat = EditPrice.EditPriceFormat(SAMPLE_PRICE
                                                , info.DigitGrouping
                                                , info.CurrencySymbolPosition
                                                , info.DecimalPoint
                                                , true
                                                , item
                                                , false);
                    }
                    else
                    {
                        priceFormat = DisplayString.UserDefined;
                    }
                    return priceFormat;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// With device info present, the list has one rendered label per device format. The
        /// user-defined label is added at the end when the item's current symbol position, comma
        /// format and decimal point match none of them. Without device info the list is empty.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            LayoutItemPrice item = (context == null) ? null : (context.Instance as LayoutItemPrice);

            InputDeviceInfo deviceInfo = (item == null) ? null : item.InputDeviceInfo;
            List<string> standardValues = new List<string>();
            bool available = false;

            if (deviceInfo != null)
            {
                // The item's three current settings are packed into a format object so they can be
                // compared with each device format using Equals.
                InputDevicePriceStandardFormatInfo formatInfo = (item == null) ? null
                                                              : new InputDevicePriceStandardFormatInfo(item.SymbolPosition, item.CommaFormat, item.DecimalPoint);

                IList<InputDevicePriceStandardFormatInfo> list = deviceInfo.PriceItemInfo.PriceStandardFormats;
                foreach (InputDevicePriceStandardFormatInfo info in list)
                {
                    // Labels are rendered with the current UI culture, not a culture passed in by
                    // the caller.
                    string label = (string)ConvertFrom(context, System.Globalization.CultureInfo.CurrentUICulture, info);

                    standardValues.Add(label);

                    if (formatInfo != null && formatInfo.Equals(info))
                    {
                        available = true;
                    }
                }

                // This keeps a custom combination selectable. For example, if the item's settings
                // equal no device format, the list ends with the user-defined entry; if they equal
                // one, that entry is left out.
                if (!available)
                {
                    standardValues.Add(DisplayString.UserDefined);
                }
            }

            return new StandardValuesCollection(standardValues);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive means the grid offers only these labels and does not accept free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    /// <summary>
    /// Shows CurrencySymbolPositionTypes with localized labels and leaves Suffix out of the
    /// drop-down list.
    /// </summary>
    class CurrencySymbolPositionTypesConverter : EnumConverter
    {
        public CurrencySymbolPositionTypesConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Only the three named positions get localized labels. Any other value, or a target
            // type other than string, goes to EnumConverter.
            if (destinationType == typeof(string) && value is CurrencySymbolPositionTypes)
            {
                switch ((CurrencySymbolPositionTypes)value)
                {
                    case CurrencySymbolPositionTypes.NoSymbol:
                        return DisplayString.CurrencySymbolPositionTypesNoSymbol;

                    case CurrencySymbolPositionTypes.Prefix:
                        return DisplayString.CurrencySymbolPositionTypesPrefix;

                    case CurrencySymbolPositionTypes.Suffix:
                        return DisplayString.CurrencySymbolPositionTypesSuffix;

                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Labels are matched by exact string equality against the DisplayString texts. A string
        /// that equals none of them is passed to EnumConverter, which parses it as an enum name.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string val = value as string;
            if (val != null)
            {
                if (val == DisplayString.CurrencySymbolPositionTypesNoSymbol)
                {
                    return CurrencySymbolPositionTypes.NoSymbol;
                }
                else if (val == DisplayString.CurrencySymbolPositionTypesPrefix)
                {
                    return CurrencySymbolPositionTypes.Prefix;
                }
                else if (val == DisplayString.CurrencySymbolPositionTypesSuffix)
                {
                    return CurrencySymbolPositionTypes.Suffix;
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Takes every value the base enum converter offers and drops Suffix. Items that are not
        /// CurrencySymbolPositionTypes are kept as they are, and the base order is preserved.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            StandardValuesCollection list = base.GetStandardValues(context);

            List<object> values = new List<object>();
            bool available;

            foreach (object value in list)
            {
                if (value is CurrencySymbolPositionTypes)
                {
                    available = ((CurrencySymbolPositionTypes)value != CurrencySymbolPositionTypes.Suffix);
                }
                else
                {
                    available = true;
                }

                if (available)
                {
                    values.Add(value);
                }
            }

            return new StandardValuesCollection(values);
        }
    }

    /// <summary>
    /// Shows PriceRoundTypes with localized labels and offers rounding choices that depend on the
    /// item's calculation type and on what the device supports.
    /// </summary>
    class PriceRoundTypesConverter : EnumConverter
    {
        public PriceRoundTypesConverter(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// Only the four named rounding types get labels here. Other values go to EnumConverter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is PriceRoundTypes)
            {
                switch ((PriceRoundTypes)value)
                {
                    case PriceRoundTypes.RoundDown:
                        return DisplayString.PriceRoundTypesRoundDown;

                    case PriceRoundTypes.RoundedNearest:
                        return DisplayString.PriceRoundTypesRoundedNearest;

                    case PriceRoundTypes.RoundUp:
                        return DisplayString.PriceRoundTypesRoundUp;

                    case PriceRoundTypes.RoundUpFirstDecimalPlace:
                        return DisplayString.PriceRoundTypesRoundUpFirstDecimalPlace;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string val = value as string;
            if (val != null)
            {
                if (val == DisplayString.PriceRoundTypesRoundDown)
                {
                    return PriceRoundTypes.RoundDown;
                }
                else if (val == DisplayString.PriceRoundTypesRoundedNearest)
                {
                    return PriceRoundTypes.RoundedNearest;
                }
                else if (val == DisplayString.PriceRoundTypesRoundUp)
                {
                    return PriceRoundTypes.RoundUp;
                }
                else if (val == DisplayString.PriceRoundTypesRoundUpFirstDecimalPlace)
                {
                    return PriceRoundTypes.RoundUpFirstDecimalPlace;
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// With device info present, the list is RoundDown, RoundUp, then RoundUpFirstDecimalPlace
        /// when it is allowed, and RoundedNearest last. Without a LayoutItemPrice that has device
        /// info, the full base enum list is offered.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            LayoutItemPrice item = (context == null) ? null : (context.Instance as LayoutItemPrice);
            InputDeviceInfo deviceInfo = (item == null) ? null : item.InputDeviceInfo;
            if (deviceInfo != null)
            {
                InputDevicePriceItemInfo priceInfo = deviceInfo.PriceItemInfo;
                List<PriceRoundTypes> list = new List<PriceRoundTypes>();
                PriceRoundTypes value = item.RoundType;
                list.Add(PriceRoundTypes.RoundDown);
                list.Add(PriceRoundTypes.RoundUp);
                bool usable = false;
                // RoundUpFirstDecimalPlace is offered only when the calculation is neither
                // TaxIncludedDecimal nor DiscountPercent and the device's price info reports that
                // it supports it.
                if (item.Calculation != PriceCalculationType.TaxIncludedDecimal
                    && item.Calculation != PriceCalculationType.DiscountPercent
                    && priceInfo != null && priceInfo.IsAvailableCalculationRoundUpFirstDecimalPlaceValue)
                {
                    list.Add(PriceRoundTypes.RoundUpFirstDecimalPlace);
                    usable = true;
                }
                // A current value of RoundUpFirstDecimalPlace that would not be offered is still
                // listed in the same place. For example, with Calculation DiscountPercent and that
                // current value, the list is RoundDown, RoundUp, RoundUpFirstDecimalPlace,
                // RoundedNearest.
                if (value == PriceRoundTypes.RoundUpFirstDecimalPlace && !usable)
                {
                    list.Add(PriceRoundTypes.RoundUpFirstDecimalPlace);
                }
                list.Add(PriceRoundTypes.RoundedNearest);
                return new StandardValuesCollection(list);
            }
            return base.GetStandardValues(context);
        }
    }

    /// <summary>
    /// Shows RoundPointTypes with localized labels and offers rounding points that fit the item's
    /// decimal places, its rounding type and the device's abilities.
    /// </summary>
    class RoundPointTypesConverter : EnumConverter
    {
        public RoundPointTypesConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is RoundPointTypes)
            {
                switch ((RoundPointTypes)value)
                {
                    case RoundPointTypes.OnePlaceofDecimals:
                        return DisplayString.RoundPointTypesOnePlaceofDecimals;

                    case RoundPointTypes.OnesPlace:
                        return DisplayString.RoundPointTypesOnesPlace;

                    case RoundPointTypes.TensPlace:
                        return DisplayString.RoundPointTypesTensPlace;

                    case RoundPointTypes.ThreePlacesofDecimals:
                        return DisplayString.RoundPointTypesThreePlacesofDecimals;

                    case RoundPointTypes.TwoPlacesofDecimals:
                        return DisplayString.RoundPointTypesTwoPlacesofDecimals;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string val = value as string;
            if (val != null)
            {
                if (val == DisplayString.RoundPointTypesOnePlaceofDecimals)
                {
                    return RoundPointTypes.OnePlaceofDecimals;
                }
                else if (val == DisplayString.RoundPointTypesOnesPlace)
                {
                    return RoundPointTypes.OnesPlace;
                }
                else if (val == DisplayString.RoundPointTypesTensPlace)
                {
                    return RoundPointTypes.TensPlace;
                }
                else if (val == DisplayString.RoundPointTypesThreePlacesofDecimals)
                {
                    return RoundPointTypes.ThreePlacesofDecimals;
                }
                else if (val == DisplayString.RoundPointTypesTwoPlacesofDecimals)
                {
                    return RoundPointTypes.TwoPlacesofDecimals;
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// The list runs from the coarsest to the finest rounding point. Each entry is added when
        /// the device allows it and the item's settings fit it, or when it is the item's current
        /// rounding point, so the current choice is never lost. Without device info the base enum
        /// list is used.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            LayoutItemPrice item = (context == null) ? null : (context.Instance as LayoutItemPrice);
            InputDeviceInfo deviceInfo = (item == null) ? null : item.InputDeviceInfo;
            if (deviceInfo != null)
            {
                InputDevicePriceItemInfo priceInfo = deviceInfo.PriceItemInfo;
                List<RoundPointTypes> list = new List<RoundPointTypes>();
                RoundPointTypes value = item.RoundPoint;
                int decimalPoint = item.DecimalPoint;
                PriceRoundTypes roundType = item.RoundType;

                // Tens and ones rounding require no decimal places and a rounding type other than
                // RoundUpFirstDecimalPlace. The same two tests apply to the ones place just below.
                bool usableTensPlace = (priceInfo.IsAvailableRoundPointTensPlace && decimalPoint <= 0
                                        && roundType != PriceRoundTypes.RoundUpFirstDecimalPlace);
                if (usableTensPlace || value == RoundPointTypes.TensPlace)
                {
                    list.Add(RoundPointTypes.TensPlace);
                }

                bool usableOnesPlace = (priceInfo.IsAvailableRoundPointOnesPlace && decimalPoint <= 0
                                        && roundType != PriceRoundTypes.RoundUpFirstDecimalPlace);
                if (usableOnesPlace || value == RoundPointTypes.OnesPlace)
                {
                    list.Add(RoundPointTypes.OnesPlace);
                }

                // One decimal place also requires no decimal places, but unlike the other choices
                // it stays available with RoundUpFirstDecimalPlace.
                bool usableOnePlaceOfDecimals = (priceInfo.IsAvailableRoundPointOnePlaceOfDecimals && decimalPoint <= 0);
                if (usableOnePlaceOfDecimals || value == RoundPointTypes.OnePlaceofDecimals)
                {
                    list.Add(RoundPointTypes.OnePlaceofDecimals);
                }

                // Two decimal places are allowed with up to one decimal place, and three decimal
                // places with up to two. For example, with DecimalPoint 1, RoundDown and every
                // device flag set, the list is TwoPlacesofDecimals and ThreePlacesofDecimals, plus
                // OnesPlace placed first if that is the current value.
                bool usableTwoPlacesOfDecimals = (priceInfo.IsAvailableRoundPointTwoPlacesOfDecimals && decimalPoint <= 1
                                                  && roundType != PriceRoundTypes.RoundUpFirstDecimalPlace);
                if (usableTwoPlacesOfDecimals || value == RoundPointTypes.TwoPlacesofDecimals)
                {
                    list.Add(RoundPointTypes.TwoPlacesofDecimals);
                }

                bool usableThreePlacesOfDecimals = (priceInfo.IsAvailableRoundPointThreePlacesOfDecimals && decimalPoint <= 2
                                                    && roundType != PriceRoundTypes.RoundUpFirstDecimalPlace);
                if (usableThreePlacesOfDecimals || value == RoundPointTypes.ThreePlacesofDecimals)
                {
                    list.Add(RoundPointTypes.ThreePlacesofDecimals);
                }

                return new StandardValuesCollection(list);
            }
            return base.GetStandardValues(context);
        }
    }

    /// <summary>
    /// Shows PriceCalculationType with localized labels and offers calculation types that follow
    /// the layout's rate type.
    /// </summary>
    class PriceCalculationTypeConverter : EnumConverter
    {
        public PriceCalculationTypeConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is PriceCalculationType)
            {
                switch ((PriceCalculationType)value)
                {
                    case PriceCalculationType.NoCalculation:
                        return DisplayString.PriceCalculationTypeNoCalculation;

                    case PriceCalculationType.TaxIncluded:
                        return DisplayString.PriceCalculationTypeTaxIncluded;

                    case PriceCalculationType.TaxIncludedDecimal:
                        return DisplayString.PriceCalculationTypeTaxIncludedDecimal;

                    case PriceCalculationType.TaxExcluded:
                        return DisplayString.PriceCalculationTypeTaxExcluded;

                    case PriceCalculationType.DiscountPercent:
                        return DisplayString.PriceCalculationTypeDiscountPercent;

                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string val = value as string;
            if (val != null)
            {
                if (val == DisplayString.PriceCalculationTypeNoCalculation)
                {
                    return PriceCalculationType.NoCalculation;
                }
                else if (val == DisplayString.PriceCalculationTypeTaxIncluded)
                {
                    return PriceCalculationType.TaxIncluded;
                }
                else if (val == DisplayString.PriceCalculationTypeTaxIncludedDecimal)
                {
                    return PriceCalculationType.TaxIncludedDecimal;
                }
                else if (val == DisplayString.PriceCalculationTypeTaxExcluded)
                {
                    return PriceCalculationType.TaxExcluded;
                }
                else if (val == DisplayString.PriceCalculationTypeDiscountPercent)
                {
                    return PriceCalculationType.DiscountPercent;
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// NoCalculation comes first when settings exist. A Tax rate adds TaxIncluded, then
        /// TaxIncludedDecimal if the device supports it, then TaxExcluded. A Discount rate adds
        /// DiscountPercent. Any other rate type adds nothing more.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            LayoutItemPrice item = (context == null) ? null : (context.Instance as LayoutItemPrice);
            if (item != null)
            {
                List<PriceCalculationType> list = new List<PriceCalculationType>();
                LayoutSettings settings = item.Settings;
                // When the item has no settings, the list ends up holding only the item's current
                // calculation type.
                if (settings != null)
                {
                    InputDeviceInfo deviceInfo = item.InputDeviceInfo;
                    list.Add(PriceCalculationType.NoCalculation);
                    switch (settings.RateType)
                    {
                        case RateTypes.Tax:
                            list.Add(PriceCalculationType.TaxIncluded);

                            if (deviceInfo != null && deviceInfo.PriceItemInfo.IsAvailableCalculationTaxIncludedDecimal)
                            {
                                list.Add(PriceCalculationType.TaxIncludedDecimal);
                            }

                            list.Add(PriceCalculationType.TaxExcluded);
                            break;

                        case RateTypes.Discount:
                            list.Add(PriceCalculationType.DiscountPercent);
                            break;
                    }
                }
                // The current value is appended last if it is missing. For example, with a
                // Discount rate and a current value of TaxIncluded, the list is NoCalculation,
                // DiscountPercent, TaxIncluded.
                PriceCalculationType value = item.Calculation;
                if (!list.Contains(value))
                {
                    list.Add(value);
                }
                return new StandardValuesCollection(list);
            }

            // Reached only when the context holds no LayoutItemPrice, in which case the full base
            // enum list is offered.
            return base.GetStandardValues(context);
        }
    }
}
