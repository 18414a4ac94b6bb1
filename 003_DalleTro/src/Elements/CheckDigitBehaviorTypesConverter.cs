/*
 * Converts the check-digit behavior enum to and from localized display strings, and limits which
 * behaviors a barcode item may choose in the property grid. Text conversion maps each of the three
 * values to its Language.DisplayString entry and back, and unmatched input is left to
 * EnumConverter. The choice list depends on the barcode type and on the item's input-length check
 * setting.
 */
using System;
using System.Collections.Generic;
using DalleTro.Files;

namespace DalleTro.Elements
{
    /// <summary>
    /// バーコードのチェックディジットの生成タイプの定義コンバータ
    /// </summary>
    class CheckDigitBehaviorTypesConverter : System.ComponentModel.EnumConverter
    {
        public CheckDigitBehaviorTypesConverter(Type type)
            : base(type)
        {
        }


        #region 継承メンバ

        /// <summary>
        /// Only enum-to-string is localized; other destination types use the base converter.
        /// </summary>
        public override Object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, System.Type destinationType)
        {
            if (destinationType == typeof(string) && value is CheckDigitBehaviorTypes)
            {
                switch ((CheckDigitBehaviorTypes)value)
                {
                    case CheckDigitBehaviorTypes.NoAction:
                        return Language.DisplayString.CheckDigitBehaviorTypesNoAction;
                    case CheckDigitBehaviorTypes.Generation:
                        return Language.DisplayString.CheckDigitBehaviorTypesGeneration;
                    case CheckDigitBehaviorTypes.CheckInput:
                        return Language.DisplayString.CheckDigitBehaviorTypesCheckInput;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Matching uses exact string equality against the current display strings; anything else,
        /// including a non-string value, goes to EnumConverter.
        /// </summary>
        public override Object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value)
        {


            string text = value as string;
            if (text != null)
            {
                if (text == Language.DisplayString.CheckDigitBehaviorTypesNoAction)
                {
                    return CheckDigitBehaviorTypes.NoAction;
                }
                if (text == Language.DisplayString.CheckDigitBehaviorTypesGeneration)
                {
                    return CheckDigitBehaviorTypes.Generation;
                }
                if (text == Language.DisplayString.CheckDigitBehaviorTypesCheckInput)
                {
                    return CheckDigitBehaviorTypes.CheckInput;
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            // The instance is read as a LayoutItemField, so a null context or any other instance
            // type gives an empty list, and a field that is not a LayoutItemBarcode also ends with
            // an empty list.
            LayoutItem item = (context == null) ? null : context.Instance as LayoutItemField;

            // List order is the drop-down order: NoAction, Generation, then CheckInput when it is
            // allowed.
            List<CheckDigitBehaviorTypes> retList = new List<CheckDigitBehaviorTypes>();
            if (item != null)
            {
                LayoutItemBarcode barItem = item as LayoutItemBarcode;
                if (barItem != null)
                {
                    // NW7, CODE39 and Interleaved2of5 offer CheckInput only when InputLengthCheck
                    // is not InputRequired, and every other barcode type offers all three
                    // behaviors. For example, a CODE39 item with InputRequired gets NoAction and
                    // Generation only.
                    switch (barItem.BarcodeType)
                    {
                        case DalleTro.PrinterInfos.BarcodeTypes.NW7:
                        case DalleTro.PrinterInfos.BarcodeTypes.CODE39:
                        case DalleTro.PrinterInfos.BarcodeTypes.Interleaved2of5:
                            if (barItem.InputLengthCheck == InputLengthCheckTypes.InputRequired)
                            {
                                retList.Add(CheckDigitBehaviorTypes.NoAction);
                                retList.Add(CheckDigitBehaviorTypes.Generation);
                            }
                            else
                            {
                                retList.Add(CheckDigitBehaviorTypes.NoAction);
                                retList.Add(CheckDigitBehaviorTypes.Generation);
                                retList.Add(CheckDigitBehaviorTypes.CheckInput);
                            }
                            break;
                        default:
                            retList.Add(CheckDigitBehaviorTypes.NoAction);
                            retList.Add(CheckDigitBehaviorTypes.Generation);
                            retList.Add(CheckDigitBehaviorTypes.CheckInput);
                            break;
                    }
                }
            }
            return new System.ComponentModel.TypeConverter.StandardValuesCollection(retList);
        }
        #endregion
    }
}
