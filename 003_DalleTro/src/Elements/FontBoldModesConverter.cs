/*
 * Two EnumConverter subclasses translate the bold position and outline shape enums to and from the
 * localized text in Language.DisplayString, so any TypeConverter-driven editor shows translated
 * names instead of member names. ConvertTo maps each listed member to its display string, and
 * ConvertFrom maps such a string back to the member. A value or string that matches nothing here
 * goes to EnumConverter's default handling, which works with the raw member names. The display
 * strings are read at each call, so the result follows whichever language Language.DisplayString
 * holds at that moment.
 */
using DalleTro.Files;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace DalleTro.Elements
{
    #region フォント 設定用の列挙型 TypeConverter
    /// <summary>
    /// 太字設定位置の TypeConverter
    /// </summary>
    internal class FontBoldModesConverter : EnumConverter
    {
        /// <summary>
        /// The enum type passed here is kept by EnumConverter, which uses it to parse member names
        /// and list standard values whenever this class defers to the base.
        /// </summary>
        public FontBoldModesConverter(Type type)
            : base(type)
        { }

        /// <summary>
        /// Only a FontBoldModes value being turned into a string gets localized text; any other
        /// destination type, and any member the switch does not list, drops to the base call and
        /// yields the plain member name.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string)
            && value is FontBoldModes)
            {
                switch ((FontBoldModes)value)
                {
                    case FontBoldModes.Right:
                        return Language.DisplayString.FontBoldModesRight;

                    case FontBoldModes.Lower:
                        return Language.DisplayString.FontBoldModesLower;

                    case FontBoldModes.LowerRight:
                        return Language.DisplayString.FontBoldModesLowerRight;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Matching uses exact string equality against the current localized text, so a different
        /// case, extra spaces or text from another language will not match and falls through.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                string type = (string)value;
                if (type == Language.DisplayString.FontBoldModesRight)
                    return FontBoldModes.Right;
                else
                if (type == Language.DisplayString.FontBoldModesLower)
                    return FontBoldModes.Lower;
                else
                if (type == Language.DisplayString.FontBoldModesLowerRight)
                    return FontBoldModes.LowerRight;
            }
            // Here the base tries the string as an enum member name, so both "Right" and its
            // display text are accepted; a string that is neither makes EnumConverter throw rather
            // than return a default.
            return base.ConvertFrom(context, culture, value);
        }
    }
    #endregion

    #region フォント 設定用の列挙型 TypeConverter
    /// <summary>
    /// アウトライン印字配置の TypeConverter
    /// </summary>
    internal class FontOutlineShapeTypesConverter : EnumConverter
    {
        public FontOutlineShapeTypesConverter(Type type)
            : base(type)
        { }

        /// <summary>
        /// Each of the ten listed outline shapes has its own display string; a combined member such
        /// as Reverse_Shade_Italic maps to the key without underscores,
        /// FontOutlineReverseShadeItalic.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string)
            && value is FontOutlineShapeTypes)
            {
                switch ((FontOutlineShapeTypes)value)
                {
                    case FontOutlineShapeTypes.Standard:
                        return Language.DisplayString.FontOutlineStandard;

                    case FontOutlineShapeTypes.Reverse:
                        return Language.DisplayString.FontOutlineReverse;

                    case FontOutlineShapeTypes.Gray1:
                        return Language.DisplayString.FontOutlineGray1;

                    case FontOutlineShapeTypes.Gray2:
                        return Language.DisplayString.FontOutlineGray2;

                    case FontOutlineShapeTypes.Gray3:
                        return Language.DisplayString.FontOutlineGray3;

                    case FontOutlineShapeTypes.Shade:
                        return Language.DisplayString.FontOutlineShade;

                    case FontOutlineShapeTypes.Reverse_Shade:
                        return Language.DisplayString.FontOutlineReverseShade;

                    case FontOutlineShapeTypes.Mirror:
                        return Language.DisplayString.FontOutlineMirror;

                    case FontOutlineShapeTypes.Italic:
                        return Language.DisplayString.FontOutlineItalic;

                    case FontOutlineShapeTypes.Reverse_Shade_Italic:
                        return Language.DisplayString.FontOutlineReverseShadeItalic;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// The checks run in the same order as the enum cases, and the first equal string wins, so
        /// if two display strings were ever identical the earlier member would be returned.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                string type = (string)value;
                if (type == Language.DisplayString.FontOutlineStandard)
                    return FontOutlineShapeTypes.Standard;
                else
                if (type == Language.DisplayString.FontOutlineReverse)
                    return FontOutlineShapeTypes.Reverse;
                else
                if (type == Language.DisplayString.FontOutlineGray1)
                    return FontOutlineShapeTypes.Gray1;
                else
                if (type == Language.DisplayString.FontOutlineGray2)
                    return FontOutlineShapeTypes.Gray2;
                else
                if (type == Language.DisplayString.FontOutlineGray3)
                    return FontOutlineShapeTypes.Gray3;
                else
                if (type == Language.DisplayString.FontOutlineShade)
                    return FontOutlineShapeTypes.Shade;
                else
                if (type == Language.DisplayString.FontOutlineReverseShade)
                    return FontOutlineShapeTypes.Reverse_Shade;
                else
                if (type == Language.DisplayString.FontOutlineMirror)
                    return FontOutlineShapeTypes.Mirror;
                else
                if (type == Language.DisplayString.FontOutlineItalic)
                    return FontOutlineShapeTypes.Italic;
                else
                if (type == Language.DisplayString.FontOutlineReverseShadeItalic)
                    return FontOutlineShapeTypes.Reverse_Shade_Italic;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    #endregion
}
