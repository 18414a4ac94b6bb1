/*
 * TypeConverters for printing-font properties build their dropdown values from the printer's
 * capability data. FontTypesConverter localizes the Windows/printer font choice and can narrow it
 * to printer fonts only. The height and width converters reduce the edited object to a printer
 * font, a PrinterFontContextInstance, or a System.Drawing font. From that they produce point
 * sizes: zoom multiples of a bitmap font's dot size, or preset sizes that fit an outline family's
 * range. The Times subclasses offer zoom factors instead when the family has exactly one member.
 * The Exclusive overrides let free typing only where the list is not fixed, that is for outline,
 * scalable and Windows fonts.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace DalleTro.Elements
{
    #region  印字用フォント№ 設定用の列挙型 TypeConverter
    class FontTypesConverter : EnumConverter
    {
        public FontTypesConverter(Type type)
            : base(type)
        { }

        /// <summary>
        /// A WindowsFont or PrinterFont value headed for a string becomes localized text; anything
        /// else falls to EnumConverter, which gives the member name.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string)
            && value is PrinterInfos.FontTypes)
            {
                switch ((PrinterInfos.FontTypes)value)
                {
                    case PrinterInfos.FontTypes.WindowsFont:
                        return Language.DisplayString.FontTypesWindowsFont;

                    case PrinterInfos.FontTypes.PrinterFont:
                        return Language.DisplayString.FontTypesPrinterFont;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Both strings are checked in turn and the first exact match wins; unmatched strings go to
        /// the base, which accepts member names and throws on anything else.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                string type = (string)value;
                if (type == Language.DisplayString.FontTypesWindowsFont)
                    return PrinterInfos.FontTypes.WindowsFont;
                if (type == Language.DisplayString.FontTypesPrinterFont)
                    return PrinterInfos.FontTypes.PrinterFont;
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// The dropdown is reduced to PrinterFont only when all three conditions hold: the edited
        /// object is a LayoutItem, its ProjectFinder is a ProjectItemFinder, and that finder's user
        /// configuration turns Windows fonts off. In every other case, including a null context or
        /// Instance, the base lists all enum members.
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context?.Instance is LayoutItem layoutItem
                && layoutItem.ProjectFinder is Finder.ProjectItemFinder finder
                && !finder.UserConfiguration.IsUsingWindowsFont)
                return new TypeConverter.StandardValuesCollection(new System.Collections.Generic.List<PrinterInfos.FontTypes> { PrinterInfos.FontTypes.PrinterFont });

            return base.GetStandardValues(context);
        }
    }
    #endregion

    #region  印字用フォントの高さ(pt) 設定用の float 型 TypeConverterしてStandardValues を追加
    /// <summary>
    /// Offers point-size suggestions for a float property; the list is built as decimals and
    /// depends on which font the edited object currently resolves to.
    /// </summary>
    class FontHeightPtConverter : SingleConverter
    {
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // These preset point sizes are offered unchanged for Windows fonts and, for outline
            // and scalable printer fonts, filtered down to those that fit the family's size range.
            var setValues = new decimal[] { 6, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };
            var source = new System.Collections.Generic.List<decimal>();
            var layoutItemField = context.Instance as LayoutItemField;

            object datasourceBuffer;

            try
            {
                // The font source is resolved in one place. For a LayoutItemField it is the font
                // object chosen by FontType; for any other instance it is the instance itself,
                // such as a PrinterFontContextInstance. An unknown FontType yields null, which
                // leads to an empty list.
                datasourceBuffer = context switch
                {
                    null => null,
                    _ when layoutItemField is null => context.Instance,
                    _ => layoutItemField.FontType switch
                    {
                        PrinterInfos.FontTypes.PrinterFont => layoutItemField.PrinterFont,
                        PrinterInfos.FontTypes.WindowsFont => layoutItemField.WindowsFont,
                        _ => null
                    }
                };
            }
            catch
            {
                // If reading the field's font properties throws, the source is treated as absent,
                // so the dropdown comes back empty instead of breaking the editor.
                datasourceBuffer = null;
            }
            
            if (datasourceBuffer is PrinterFont || datasourceBuffer is PrinterFontContextInstance)
            {
                PrinterInfos.PrinterInfo info;
                PrinterInfos.PrinterFontFamilyInfo familyInfo;
                if (datasourceBuffer is PrinterFont printerFont)
                {
                    // A PrinterFont stores only printer and font numbers, so the printer
                    // capability data and the font's family are looked up through DeviceInfo. Any
                    // null step along the way leaves info or familyInfo null, and the list stays
                    // empty.
                    var deviceInfo = PrinterInfos.DeviceInfo.GetDeviceInfo(printerFont.PrinterNo, null);
                    info = deviceInfo?.PrinterInfo;
                    var fontInfo = info?.GetFont(printerFont.No);
                    familyInfo = fontInfo?.FontFamily;
                }
                else if (datasourceBuffer is PrinterFontContextInstance printerFontContext)
                {
                    // A context instance already carries the printer data and family, so no lookup
                    // is needed.
                    info = printerFontContext.PrinterInfo;
                    familyInfo = printerFontContext.FontFamilyInfo;
                }
                else
                {
                    info = null;
                    familyInfo = null;
                }
                
                if (info != null && familyInfo != null)
                {
                    var basicInfo = info.BasicInfo;
                    // The default case shares the bitmap branch, so any family type not listed as
                    // outline or scalable is treated like an ANK or Kanji font with fixed dot
                    // sizes.
                    switch (familyInfo.Type)
                    {
                        case PrinterInfos.PrinterFontType.ANK:
                        case PrinterInfos.PrinterFontType.Kanji:
                        default:
                            var verticalMax = info.ModificationInfo.VerticalZoomMax;
                            // Every member font of the family adds its own heights. With two
                            // members of 24 and 32 dots and a maximum zoom of 2, the candidates
                            // are the point values of 24, 48, 32 and 64 dots.
                            foreach (var member in familyInfo.FontMembers)
                            {
                                var fontInfo = info.GetFont(member.No);
                                if (fontInfo != null)
                                {
                                    for (int vzoom = 1; vzoom <= verticalMax; vzoom++)
                                    {
                                        var value = (decimal)basicInfo.DotToPt(fontInfo.Height * vzoom);
                                        // Rounding to one decimal, away from zero, lets values
                                        // that differ only in their fraction collapse into one
                                        // entry: 8.25 becomes 8.3. The Contains check then drops
                                        // duplicates that different members or zooms produce.
                                        value = Math.Round(value, 1, MidpointRounding.AwayFromZero);
                                        if (!source.Contains(value)) source.Add(value);
                                    }
                                    if (layoutItemField != null)
                                    {
                                        // A stored zoom above the printer's maximum is still
                                        // listed. Otherwise the field's current height would be
                                        // missing from its own exclusive dropdown.
                                        var vzoom = layoutItemField.PrinterFontHeight;
                                        if (verticalMax < vzoom)
                                        {
                                            var value = (decimal)basicInfo.DotToPt(fontInfo.Height * vzoom);
                                            value = Math.Round(value, 1, MidpointRounding.AwayFromZero);
                                            if (!source.Contains(value)) source.Add(value);
                                        }
                                    }
                                }
                            }
                            // Sorting is needed because the values are collected member by member,
                            // so a larger font's 1x size can come before a smaller font's 3x size.
                            source.Sort();
                            break;

                        case PrinterInfos.PrinterFontType.Outline:
                        case PrinterInfos.PrinterFontType.Outline_Kanji:
                        case PrinterInfos.PrinterFontType.Scalable:
                            {
                                var setMin = familyInfo.OutlineSizeMin;
                                var setMax = familyInfo.OutlineSizeMax;
                                foreach (var setValue in setValues)
                                {
                                    // Scalable fonts convert through PtToEvenDot, bounded by
                                    // setMin and setMax - 1, while the other outline types use
                                    // PtToDot. Both results are forced to at least one dot before
                                    // the range check.
                                    var outlineSize = familyInfo.Type == PrinterInfos.PrinterFontType.Scalable
                                        ? Math.Max(basicInfo.PtToEvenDot((float)setValue, setMin, setMax - 1), 1)
                                        : Math.Max(basicInfo.PtToDot((float)setValue), 1);
                                    // Only presets whose dot size lies within the family's
                                    // inclusive range are kept, in preset order. For example, with
                                    // a range of 16 to 64 dots, a preset that converts to 100 dots
                                    // is left out.
                                    if (setMin <= outlineSize && outlineSize <= setMax)
                                        source.Add(setValue);
                                }
                            }
                            break;
                    }
                }
            }
            else if (datasourceBuffer is System.Drawing.Font || datasourceBuffer is System.Drawing.FontFamily)
                source.AddRange(setValues);

            return new TypeConverter.StandardValuesCollection(source);
        }

        /// <summary>
        /// Always reporting support makes the editor ask for the list, even though it may come back
        /// empty.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// The font source is resolved the same way as in GetStandardValues. The list is made
        /// exclusive only for bitmap-type families, whose heights are fixed multiples. Outline and
        /// scalable families, Windows fonts and unresolved sources all return false, so the user
        /// may type any size.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            object datasourceBuffer;
            try
            {
                datasourceBuffer = context switch
                {
                    null => null,
                    _ when context.Instance is LayoutItemField field => field.FontType switch
                    {
                        PrinterInfos.FontTypes.PrinterFont => field.PrinterFont,
                        PrinterInfos.FontTypes.WindowsFont => field.WindowsFont,
                        _ => null
                    },
                    _ => context.Instance
                };
            }
            catch
            {
                datasourceBuffer = null;
            }

            if (datasourceBuffer is PrinterFont || datasourceBuffer is PrinterFontContextInstance)
            {
                PrinterInfos.PrinterFontFamilyInfo familyInfo;
                if (datasourceBuffer is PrinterFont printerFont)
                {
                    var deviceInfo = PrinterInfos.DeviceInfo.GetDeviceInfo(printerFont.PrinterNo, null);
                    var fontInfo = deviceInfo?.PrinterInfo.GetFont(printerFont.No);
                    familyInfo = fontInfo?.FontFamily;
                }
                else if (datasourceBuffer is PrinterFontContextInstance printerFontContext)
                    familyInfo = printerFontContext.FontFamilyInfo;
                else
                    familyInfo = null;

                // Unknown family types count as bitmap here, which matches GetStandardValues
                // placing them in the zoom-multiple branch.
                var returnValue = familyInfo == null
                    ? false
                    : familyInfo.Type switch
                    {
                        PrinterInfos.PrinterFontType.ANK => true,
                        PrinterInfos.PrinterFontType.Kanji => true,
                        PrinterInfos.PrinterFontType.Outline => false,
                        PrinterInfos.PrinterFontType.Outline_Kanji => false,
                        PrinterInfos.PrinterFontType.Scalable => false,
                        _ => true
                    };
                return returnValue;
            }
            return false;
        }
    }
    /// <summary>
    /// Lists plain zoom multipliers instead of point sizes. It does so only for a bitmap-type
    /// printer family with exactly one member; every other case uses FontHeightPtConverter's point
    /// list.
    /// </summary>
    class FontHeightPtTimesConverter : FontHeightPtConverter
    {
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var layoutItemField = context.Instance as LayoutItemField;

            object datasourceBuffer;
            try
            {
                datasourceBuffer = context switch
                {
                    null => null,
                    _ when layoutItemField is null => context.Instance,
                    _ => layoutItemField.FontType switch
                    {
                        PrinterInfos.FontTypes.PrinterFont => layoutItemField.PrinterFont,
                        PrinterInfos.FontTypes.WindowsFont => layoutItemField.WindowsFont,
                        _ => null
                    }
                };
            }
            catch
            {
                datasourceBuffer = null;
            }

            if (datasourceBuffer is PrinterFont || datasourceBuffer is PrinterFontContextInstance)
            {
                PrinterInfos.PrinterInfo info;
                PrinterInfos.PrinterFontFamilyInfo familyInfo;
                if (datasourceBuffer is PrinterFont printerFont)
                {
                    var deviceInfo = PrinterInfos.DeviceInfo.GetDeviceInfo(printerFont.PrinterNo, null);
                    info = deviceInfo?.PrinterInfo;
                    var fontInfo = info?.GetFont(printerFont.No);
                    familyInfo = fontInfo?.FontFamily;
                }
                else if (datasourceBuffer is PrinterFontContextInstance printerFontContext)
                {
                    info = printerFontContext.PrinterInfo;
                    familyInfo = printerFontContext.FontFamilyInfo;
                }
                else
                {
                    info = null;
                    familyInfo = null;
                }
                
                if (info != null && familyInfo != null)
                {
                    switch (familyInfo.Type)
                    {
                        case PrinterInfos.PrinterFontType.Outline:
                        case PrinterInfos.PrinterFontType.Outline_Kanji:
                        case PrinterInfos.PrinterFontType.Scalable:
                            // Outline and scalable fonts have no zoom steps, so the parent's
                            // filtered point sizes are used.
                            return base.GetStandardValues(context);

                        case PrinterInfos.PrinterFontType.ANK:
                        case PrinterInfos.PrinterFontType.Kanji:
                        default:
                            // With several members, one zoom factor would give a different height
                            // for each member, so the parent's merged point list is used.
                            if (familyInfo.FontMembers.Count == 1)// 印字用文字№ は複数できない
                            {
                                var source = new System.Collections.Generic.List<decimal>();

                                var verticalMax = info.ModificationInfo.VerticalZoomMax;
                                // The list is simply 1 up to VerticalZoomMax, plus the field's
                                // current zoom if it is higher. A maximum of 4 and a stored height
                                // of 6 give 1, 2, 3, 4, 6.
                                for (int vzoom = 1; vzoom <= verticalMax; vzoom++)
                                    source.Add(vzoom);
                                if (layoutItemField != null)
                                {
                                    var vzoom = layoutItemField.PrinterFontHeight;
                                    if (verticalMax < vzoom)
                                        source.Add(vzoom);
                                }

                                return new TypeConverter.StandardValuesCollection(source);
                            }
                            else
                                return base.GetStandardValues(context);
                    }
                }
                else
                    return base.GetStandardValues(context);
            }
            else
                return base.GetStandardValues(context);
        }
    }
    #endregion

    #region  印字用フォントの見かけの幅(pt) 設定用の float 型 TypeConverterしてStandardValues を追加
    /// <summary>
    /// Zero means automatic width. It is shown as the FontWidthAuto text and is only offered for
    /// outline, scalable and Windows fonts.
    /// </summary>
    class FontWidthPtConverter : SingleConverter
    {
        /// <summary>
        /// Only decimal values are formatted here. Zero becomes the auto label, and any other value
        /// uses invariant formatting, so the separator is always a period whatever the culture.
        /// Float values go through SingleConverter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string)
            && value is decimal)
            {
                decimal number = (decimal)value;
                if (number == 0)
                    return Language.DisplayString.FontWidthAuto;
                else
                    return number.ToString(CultureInfo.InvariantCulture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Strings come back as decimal rather than float. The auto label gives 0, and any other
        /// string is parsed invariantly, so a comma decimal or other non-numeric text throws.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                string number = (string)value;
                if (number == Language.DisplayString.FontWidthAuto)
                    return (decimal)0;
                else
                    return decimal.Parse(number, CultureInfo.InvariantCulture);
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Builds the width list the same way as the height list, using fontInfo.Width and
        /// HorizontalZoomMax. Only a PrinterFont source is looked up; a PrinterFontContextInstance
        /// gets an empty list.
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var setValues = new decimal[] { 6, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };
            var source = new System.Collections.Generic.List<decimal>();
            var layoutItemField = context.Instance as LayoutItemField;

            object datasourceBuffer;
            try
            {
                datasourceBuffer = context switch
                {
                    null => null,
                    _ when layoutItemField is null => context.Instance,
                    _ => layoutItemField.FontType switch
                    {
                        PrinterInfos.FontTypes.PrinterFont => layoutItemField.PrinterFont,
                        PrinterInfos.FontTypes.WindowsFont => layoutItemField.WindowsFont,
                        _ => null
                    }
                };
            }
            catch
            {
                datasourceBuffer = null;
            }

            if (datasourceBuffer is PrinterFont)
            {
                var deviceInfo = PrinterInfos.DeviceInfo.GetDeviceInfo(((PrinterFont)datasourceBuffer).PrinterNo, null);
                var info = deviceInfo?.PrinterInfo;
                var fontInfo = info?.GetFont(((PrinterFont)datasourceBuffer).No);
                var familyInfo = fontInfo?.FontFamily;
                if (familyInfo != null)
                {
                    var basicInfo = info.BasicInfo;
                    switch (familyInfo.Type)
                    {
                        case PrinterInfos.PrinterFontType.ANK:
                        case PrinterInfos.PrinterFontType.Kanji:
                        default:
                            // Width is taken from the one font the field selects, not from every
                            // family member, so no sort is needed. Ascending zoom already gives
                            // ascending values, apart from a current zoom above the maximum, which
                            // is added last.
                            var horizontalMax = info.ModificationInfo.HorizontalZoomMax;
                            for (int hzoom = 1; hzoom <= horizontalMax; hzoom++)
                            {
                                var value = (decimal)basicInfo.DotToPt(fontInfo.Width * hzoom);
                                value = Math.Round(value, 1, MidpointRounding.AwayFromZero);
                                if (!source.Contains(value)) source.Add(value);
                            }
                            if (layoutItemField != null)
                            {
                                var hzoom = layoutItemField.PrinterFontWidth;
                                if (horizontalMax < hzoom)
                                {
                                    var value = (decimal)basicInfo.DotToPt(fontInfo.Width * hzoom);
                                    value = Math.Round(value, 1, MidpointRounding.AwayFromZero);
                                    if (!source.Contains(value)) source.Add(value);
                                }
                            }
                            break;

                        case PrinterInfos.PrinterFontType.Outline:
                        case PrinterInfos.PrinterFontType.Outline_Kanji:
                        case PrinterInfos.PrinterFontType.Scalable:
                            {
                                // Auto (0) goes first, before the presets that fit the family's
                                // range.
                                source.Add(0);// auto
                                var setMin = familyInfo.OutlineSizeMin;
                                var setMax = familyInfo.OutlineSizeMax;
                                foreach (var setValue in setValues)
                                {
                                    var outlineSize = familyInfo.Type == PrinterInfos.PrinterFontType.Scalable
                                        ? Math.Max(basicInfo.PtToEvenDot((float)setValue, setMin, setMax - 1), 1)
                                        : Math.Max(basicInfo.PtToDot((float)setValue), 1);
                                    if (setMin <= outlineSize && outlineSize <= setMax)
                                        source.Add(setValue);
                                }
                            }
                            break;
                    }
                }
            }
            else if (datasourceBuffer is System.Drawing.Font || datasourceBuffer is System.Drawing.FontFamily)
            {
                // Windows fonts get auto followed by every preset.
                source.Add(0);// auto
                source.AddRange(setValues);
            }

            return new TypeConverter.StandardValuesCollection(source);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusivity follows the family type as it does for height, but here the instance is
        /// checked for a PrinterFontFamilyInfo rather than a PrinterFontContextInstance. A context
        /// instance therefore always returns false.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            object datasourceBuffer;
            try
            {
                datasourceBuffer = context switch
                {
                    null => null,
                    _ when context.Instance is LayoutItemField field => field.FontType switch
                    {
                        PrinterInfos.FontTypes.PrinterFont => field.PrinterFont,
                        PrinterInfos.FontTypes.WindowsFont => field.WindowsFont,
                        _ => null
                    },
                    _ => context.Instance
                };
            }
            catch
            {
                datasourceBuffer = null;
            }

            if (datasourceBuffer is PrinterFont || datasourceBuffer is PrinterInfos.PrinterFontFamilyInfo)
            {
                PrinterInfos.PrinterFontInfo fontInfo;
                PrinterInfos.PrinterFontFamilyInfo familyInfo;
                if (datasourceBuffer is PrinterFont printerFont)
                {
                    var deviceInfo = PrinterInfos.DeviceInfo.GetDeviceInfo(printerFont.PrinterNo, null);
                    fontInfo = deviceInfo?.PrinterInfo.GetFont(printerFont.No);
                    familyInfo = fontInfo?.FontFamily;
                }
                else if (datasourceBuffer is PrinterInfos.PrinterFontFamilyInfo font)
                    familyInfo = font;
                else
                    familyInfo = null;

                var returnValue = familyInfo == null
                    ? false
                    : familyInfo.Type switch
                    {
                        PrinterInfos.PrinterFontType.ANK => true,
                        PrinterInfos.PrinterFontType.Kanji => true,
                        PrinterInfos.PrinterFontType.Outline => false,
                        PrinterInfos.PrinterFontType.Outline_Kanji => false,
                        PrinterInfos.PrinterFontType.Scalable => false,
                        _ => true
                    };
                return returnValue;
            }
            return false;
        }
    }
    /// <summary>
    /// Horizontal counterpart of the height Times converter. For a single-member bitmap family it
    /// lists 1 up to HorizontalZoomMax, plus any larger stored PrinterFontWidth. Every other case
    /// falls back to FontWidthPtConverter's list, which includes auto for outline fonts.
    /// </summary>
    class FontWidthPtTimesConverter : FontWidthPtConverter
    {
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var layoutItemField = context.Instance as LayoutItemField;

            object datasourceBuffer;
            try
            {
                datasourceBuffer = context switch
                {
                    null => null,
                    _ when layoutItemField is null => context.Instance,
                    _ => layoutItemField.FontType switch
                    {
                        PrinterInfos.FontTypes.PrinterFont => layoutItemField.PrinterFont,
                        PrinterInfos.FontTypes.WindowsFont => layoutItemField.WindowsFont,
                        _ => null
                    }
                };
            }
            catch
            {
                datasourceBuffer = null;
            }

            if (datasourceBuffer is PrinterFont printerFont)
            {
                var deviceInfo = PrinterInfos.DeviceInfo.GetDeviceInfo(printerFont.PrinterNo, null);
                var info = deviceInfo?.PrinterInfo;
                var fontInfo = info?.GetFont(printerFont.No);
                var familyInfo = fontInfo?.FontFamily;

                if (familyInfo != null)
                {
                    var basicInfo = info.BasicInfo;
                    switch (familyInfo.Type)
                    {
                        case PrinterInfos.PrinterFontType.Outline:
                        case PrinterInfos.PrinterFontType.Outline_Kanji:
                        case PrinterInfos.PrinterFontType.Scalable:
                            return base.GetStandardValues(context);

                        case PrinterInfos.PrinterFontType.ANK:
                        case PrinterInfos.PrinterFontType.Kanji:
                        default:
                            // Several members would give different widths for the same zoom
                            // factor, so the parent's point list is used instead.
                            if (familyInfo.FontMembers.Count == 1)// 印字用文字№ は複数できない
                            {
                                var source = new System.Collections.Generic.List<decimal>();

                                var horizontalMax = info.ModificationInfo.HorizontalZoomMax;
                                for (int hzoom = 1; hzoom <= horizontalMax; hzoom++)
                                    source.Add(hzoom);
                                if (layoutItemField != null)
                                {
                                    var hzoom = layoutItemField.PrinterFontWidth;
                                    if (horizontalMax < hzoom)
                                        source.Add(hzoom);
                                }

                                return new TypeConverter.StandardValuesCollection(source);
                            }
                            else
                                return base.GetStandardValues(context);
                    }
                }
                else
                    return base.GetStandardValues(context);
            }
            else
                return base.GetStandardValues(context);
        }
    }
    #endregion
}
