/*
 * Converts the barcode bar-to-space ratio enum to and from the localized texts in
 * Language.DisplayString for a property grid, and limits the drop-down to the ratios that the
 * current barcode's printer information marks as available. ConvertTo and ConvertFrom mirror each
 * other: a value handled by one is matched by the same display string in the other, and anything
 * unmatched goes to EnumConverter.
 */
using System;
using System.Collections.Generic;
using DalleTro.Files;

namespace DalleTro.Elements
{
    /// <summary>
    /// バーコードのバーとスペースの比の定義コンバータ
    /// </summary>
    class BarRatioTypesConverter : System.ComponentModel.EnumConverter
    {
        public BarRatioTypesConverter(Type type)
            : base(type)
        {
        }


        #region 継承メンバ

        /// <summary>
        /// Only an enum value going to string is localized; any other destination type, or a value
        /// outside the four cases, gets EnumConverter's default text.
        /// </summary>
        public override Object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, System.Type destinationType)
        {
            if (destinationType == typeof(string) && value is BarRatioTypes)
            {
                switch ((BarRatioTypes)value)
                {
                    case BarRatioTypes.AnyRatio:
                        return Language.DisplayString.BarRatioTypesAnyRatio;
                    case BarRatioTypes.Narrow1_Wide2:
                        return Language.DisplayString.BarRatioTypesNarrow1_Wide2;
                    case BarRatioTypes.Narrow1_Wide3:
                        return Language.DisplayString.BarRatioTypesNarrow1_Wide3;
                    case BarRatioTypes.Narrow2_Wide5:
                        return Language.DisplayString.BarRatioTypesNarrow2_Wide5;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Display strings are compared with exact, case-sensitive equality; text that matches none
        /// of them, or a non-string value, is passed to EnumConverter, which parses enum names.
        /// </summary>
        public override Object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value)
        {
            string text = value as string;
            if (text != null)
            {
                if (text == Language.DisplayString.BarRatioTypesAnyRatio)
                {
                    return BarRatioTypes.AnyRatio;
                }
                if (text == Language.DisplayString.BarRatioTypesNarrow1_Wide2)
                {
                    return BarRatioTypes.Narrow1_Wide2;
                }
                if (text == Language.DisplayString.BarRatioTypesNarrow1_Wide3)
                {
                    return BarRatioTypes.Narrow1_Wide3;
                }
                if (text == Language.DisplayString.BarRatioTypesNarrow2_Wide5)
                {
                    return BarRatioTypes.Narrow2_Wide5;
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// The instance is read as a LayoutItemBarcode, so a null context, any other instance type
        /// or a null BarcodeInfo gives an empty list. Ratios are added in the order 1:2, 1:3, 2:5
        /// and then the any-ratio entry last, and that is the drop-down order.
        /// </summary>
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            LayoutItemBarcode item = (context == null) ? null : context.Instance as LayoutItemBarcode;
            DalleTro.PrinterInfos.PrinterBarcodeInfo barInfo = (item == null) ? null : item.BarcodeInfo;

            List<BarRatioTypes> retList = new List<BarRatioTypes>();
            if (barInfo != null)
            {
                if (barInfo.IsAvailableRatio1_2)
                    retList.Add(BarRatioTypes.Narrow1_Wide2);
                if (barInfo.IsAvailableRatio1_3)
                    retList.Add(BarRatioTypes.Narrow1_Wide3);
                if (barInfo.IsAvailableRatio2_5)
                    retList.Add(BarRatioTypes.Narrow2_Wide5);
                if(barInfo.IsAvailableRatioAny)
                    retList.Add(BarRatioTypes.AnyRatio);
            }

            return new System.ComponentModel.TypeConverter.StandardValuesCollection(retList);
        }

        #endregion
    }
}
