/*
 * Converts TextMergeType values to and from their localized display strings for property editing.
 * CommaSeparated, TabSeparated and Fixed each map to one DisplayString entry in both directions.
 * Any other value or text is handled by EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using DalleTro.Files;
using DalleTro.Language;


namespace DalleTro.Elements
{
    /// <summary>
    /// 文字列連結条件の文字列変換
    /// </summary>
    public class TextMergeTypeConverter : EnumConverter
    {
        /// <summary>
        /// TextMergeTypeConverterの新しいインスタンスを初期化する
        /// </summary>
        /// <param name="type">変換元のEnum型</param>
        public TextMergeTypeConverter(Type type) :
            base(type)
        {
        }

        /// <summary>
        /// 指定された値オブジェクトを、この変換のターゲット型に変換します。
        /// </summary>
        /// <param name="context">System.ComponentModel.TypeConverter の属性が割り当てられているオブジェクトの型コンテキスト情報を提供する ITypeDescriptorContext。</param>
        /// <param name="culture">使用する CultureInfo。</param>
        /// <param name="value">変換する値。</param>
        /// <param name="destinationType">変換する値の型。</param>
        /// <returns>destinationType で指定された型に変換された value 値が格納されている Object。</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
                                         object value, Type destinationType)
        {
            // Only conversions of a TextMergeType value to string are mapped here. A value without
            // a case, such as an undefined number cast to the enum, gets EnumConverter's text.
            if (destinationType == typeof(string) && value is TextMergeType)
            {
                switch ((TextMergeType)value)
                {
                    case TextMergeType.CommaSeparated:
                        {
                            return DisplayString.ExtraFileTypeComma;    // CSV
                        }
                    case TextMergeType.TabSeparated:
                        {
                            return DisplayString.ExtraFileTypeTab;  // TSV
                        }
                    case TextMergeType.Fixed:
                        {
                            return DisplayString.ExtraFileTypeFixed;    // 固定長
                        }
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// 指定した値オブジェクトをこのコンバーターのネイティブ値に変換します。
        /// </summary>
        /// <param name="context">System.ComponentModel.TypeConverter の属性が割り当てられているオブジェクトの型コンテキスト情報を提供する ITypeDescriptorContext。</param>
        /// <param name="culture">使用する CultureInfo。</param>
        /// <param name="value">変換する Object。</param>
        /// <returns>変換された value 値が格納されている Object。</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Text must equal a display string exactly, and the checks run in the order comma,
            // tab, fixed. Unmatched strings and non-string values go to EnumConverter, which
            // parses enum member names and throws FormatException on other text.
            string strValue = value as string;
            if (strValue != null)
            {
                if (strValue == DisplayString.ExtraFileTypeComma)
                {
                    return TextMergeType.CommaSeparated;    // CSV
                }
                if (strValue == DisplayString.ExtraFileTypeTab)
                {
                    return TextMergeType.TabSeparated;      // TSV
                }
                if (strValue == DisplayString.ExtraFileTypeFixed)
                {
                    return TextMergeType.Fixed;             // 固定長
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
