/*
 * Supplies property-grid drop-down lists of font names for layout items and projects, combining
 * the printer's font families, filtered by the item's constraints, with the installed Windows
 * fonts. FontNameForGuiConverter builds the base list of family display names and translates
 * between a display name and its PrinterFontFamilyInfo. FontNameBarcodeForGuiConverter narrows
 * that list for barcode items by using the converter attached to their OCRPrinterFontNo property,
 * and FontNameBarcodeForBarcodeGuiConverter rewrites the same list into internal family names.
 * OCRPrinterFontNoConverter and its subclass map OCR-capable printer font numbers to display names
 * or internal names and back, with 0 standing for an empty string.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using DalleTro.Finder;
using DalleTro.Projects;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    /// <summary>
    /// Converts a font family display name to the matching PrinterFontFamilyInfo and back, and
    /// lists the font names the instance may use; the list is exclusive, so the grid offers only
    /// those entries.
    /// </summary>
    class FontNameForGuiConverter : System.ComponentModel.StringConverter
    {
        #region 継承メンバ

        /// <summary>
        /// Converts a display name into a PrinterFontFamilyInfo, while ConvertFrom goes the other
        /// way. The first family whose DisplayName equals the text wins, and the result is null,
        /// not an exception, when nothing matches or no PrinterInfo is reachable through a
        /// LayoutItem instance.
        /// </summary>
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            string strValue = value as string;

            if (destinationType == typeof(PrinterFontFamilyInfo) && strValue != null)
            {
                LayoutItem item = (context == null) ? null : context.Instance as LayoutItem;
                PrinterInfo pInfo = (item == null) ? null : item.PrinterInfo;

                PrinterFontFamilyInfo retFInfo = null;
                if (pInfo != null)
                {
                    foreach (PrinterFontFamilyInfo fInfo in pInfo.FontFamilies)
                    {
                        if (strValue == fInfo.DisplayName)
                        {
                            retFInfo = fInfo;
                            break;
                        }
                    }
                }
                return retFInfo;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        
        /// <summary>
        /// This is the inverse of ConvertTo: a PrinterFontFamilyInfo becomes its DisplayName, and
        /// any other value, such as a plain string, goes to StringConverter.
        /// </summary>
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            PrinterFontFamilyInfo fInfo = value as PrinterFontFamilyInfo;
            if (fInfo != null)
                return fInfo.DisplayName;
            else
                return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Builds the list in this order: eligible printer families, then installed Windows fonts,
        /// then the item's current Windows font if it is not yet present. The Contains checks keep
        /// every name unique, so a Windows font that shares a printer family's display name appears
        /// once, in the printer position. With a null context, or an instance that is neither a
        /// LayoutItemField nor a Project, nothing is collected and the list is empty.
        /// </summary>
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            bool isEnabledPrinterFont = false;      // プリンタフォントを含める
            bool isEnabledWindowsFont = false;      // Windowsフォントを含める
            PrinterInfo pInfo = null;               // PrinterInfo
            PrinterFontInfo fontInfo = null;        // フォント情報
            string windowsfont = null;              // Windowsフォント名
            IList<PrinterFontType> fontTypes = null;    // 使用可能なフォントタイプ
            bool isInculdeExChar = false;           // 拡張文字を含んだフォントのみ
            InputDeviceInfo idInfo = null;         // YJ-2107ファンクションキー

            List<string> retList = new List<string>();


            if (context == null)
            {
                //何も作らない
            }
            else if (context.Instance is LayoutItemField)
            {
                LayoutItemField lif = (LayoutItemField)context.Instance;
                isEnabledPrinterFont = lif.IsEnabledPrinterFont;
                isEnabledWindowsFont = lif.IsEnabledWindowsFont;

                // Windows fonts need both the field's own flag and the user configuration's
                // IsUsingWindowsFont; when there is no project finder, only the field's flag
                // counts.
                ProjectItemFinder finder = lif.ProjectFinder;
                if (finder != null)
                {
                    isEnabledWindowsFont = isEnabledWindowsFont && finder.UserConfiguration.IsUsingWindowsFont;
                }

                pInfo = lif.PrinterInfo;
                // fontInfo is set only for a printer-font field whose number resolves in
                // PrinterInfo, and its family later bypasses the type and extended-character
                // filters so that the current selection stays listed.
                switch (lif.FontType)
                {
                    case FontTypes.PrinterFont:
                        fontInfo = (pInfo == null) ? null : pInfo.GetFont(lif.PrinterFontNo);
                        windowsfont = null;
                        break;
                    case FontTypes.WindowsFont:
                        fontInfo = null;
                        windowsfont = lif.FontName;
                        break;
                    default:
                        fontInfo = null;
                        windowsfont = null;
                        break;
                }
                if (lif.FontType == FontTypes.WindowsFont)
                {
                    windowsfont = lif.FontName;
                }
                else
                {
                    windowsfont = null;
                }
                fontTypes = lif.AvailablePrinterFontTypes;
                isInculdeExChar = lif.IsIncludeExChar;
                idInfo = lif.InputDeviceInfo;
            }
            else if (context.Instance is Project)
            {
                // A project lists every printer family, because fontTypes stays null and no
                // extended-character rule applies, and it takes the Windows-font setting from its
                // user configuration alone.
                Project pj = (Project)context.Instance;
                isEnabledPrinterFont = true;
                isEnabledWindowsFont = pj.UserConfiguration.IsUsingWindowsFont;
                pInfo = pj.PrinterInfo;
                fontInfo = null;
                windowsfont = null;
                fontTypes = null;
                isInculdeExChar = false;
                idInfo = pj.InputDeviceInfo;
            }

            if (pInfo != null)
            {
                // currentFInfo is the family of the field's current printer font; it is null for
                // projects, Windows-font fields and font numbers that do not resolve.
                PrinterFontFamilyInfo currentFInfo = (fontInfo == null) ? null : fontInfo.FontFamily;

                if (isEnabledPrinterFont)
                {
                    // プリンタフォントの一覧
                    foreach (PrinterFontFamilyInfo fInfo in pInfo.FontFamilies)
                    {
                        bool isValid = true;

                        // 使用不可の内部フォントはここで判定
                        if (idInfo != null && !pInfo.EnabledIsSettingsLorveVelCompatiblePrinter)
                        {
                            // When InputDeviceInfo is present and the printer is not flagged
                            // EnabledIsSettingsLorveVelCompatiblePrinter, any member number equal
                            // to any EnableFontNo marks the family invalid. This check applies to
                            // the currently selected family as well.
                            foreach(InputDeviceExtendedCommandEnableKanjiFontInfo info in idInfo.ExtendedCommandInfo.EnableKanjiFonts)
                            {
                                foreach (PrinterFontMemberInfo memberInfo in fInfo.FontMembers)
                                {
                                    if (info.EnableFontNo == memberInfo.No)
                                    {
                                        isValid = false;
                                        break;
                                    }
                                }
                            }
                        }

                        // The type and extended-character filters skip the current family, so a
                        // field keeps showing its own font even after that font stops qualifying.
                        if (currentFInfo != fInfo)
                        {
                            // A null fontTypes means no type restriction.
                            if (fontTypes != null && !fontTypes.Contains(fInfo.Type))
                            {
                                isValid = false;
                            }
                            // With IsIncludeExChar set, a family is kept only when at least one of
                            // its members is among ExCharInfo.FontNos.
                            if (isInculdeExChar)
                            {
                                PrinterExCharInfo exCharInfo = pInfo.ExCharInfo;
                                bool isFound = false;
                                foreach (PrinterFontMemberInfo mInfo in fInfo.FontMembers)
                                {
                                    if (exCharInfo.FontNos.Contains(mInfo.No))
                                    {
                                        isFound = true;
                                        break;
                                    }
                                }
                                if (!isFound)
                                {
                                    isValid = false;
                                }
                            }
                        }

                        if (isValid)
                        {
                            string displayString = fInfo.DisplayName;
                            if (!retList.Contains(displayString))
                                retList.Add(displayString);
                        }
                    }
                }
                else if (currentFInfo != null)
                {
                    // フォントが有効でない状態でも、すでに設定されているプリンタフォントは表示する
                    string displayString = currentFInfo.DisplayName;
                    if (!retList.Contains(displayString))
                        retList.Add(displayString);
                }
            }

            if (isEnabledWindowsFont)
            {
                // Windowsフォントの一覧
                InstalledFontCollection fonts = new InstalledFontCollection();
                // Every call creates a new InstalledFontCollection and adds each family's Name,
                // skipping names that are already present from the printer list.
                foreach (System.Drawing.FontFamily family in fonts.Families)
                {
                    string familyName = family.Name;
                    if (!retList.Contains(familyName))
                        retList.Add(familyName);
                }
            }

            // 使用不可になった文字列は特別に含める（含めないと表示がずれる）
            if (!string.IsNullOrEmpty(windowsfont) && !retList.Contains(windowsfont))
                retList.Add(windowsfont);

            return new System.ComponentModel.TypeConverter.StandardValuesCollection(retList);
        }

        /// <summary>
        /// Standard values are always offered, even when the list is empty.
        /// </summary>
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive means the grid offers only listed names, which is why the current printer
        /// family and Windows font are forced into the list above.
        /// </summary>
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        #endregion

    }



    /// <summary>
    /// For barcode items, builds the font list from the OCR font numbers offered by the
    /// OCRPrinterFontNo property's own converter. Ordinary printer fonts and the current font are
    /// added only when IsEnabledOCRPrinterFontNo is false, and the qualifying scalable font comes
    /// last. Any other instance, or a missing property, converter or number list, falls back to
    /// FontNameForGuiConverter's list.
    /// </summary>
    class FontNameBarcodeForGuiConverter : FontNameForGuiConverter
    {
        #region 継承メンバ

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            LayoutItemBarcode item = (context == null) ? null : context.Instance as LayoutItemBarcode;
            if (item != null)
            {
                // The OCR numbers and their display text both come from whatever converter the
                // OCRPrinterFontNo property declares, so this list stays consistent with that
                // property's own drop-down.
                System.ComponentModel.PropertyDescriptor property = TypeDescriptorUtility.GetProperty(item, "OCRPrinterFontNo", false);
                System.ComponentModel.TypeConverter converter = (property == null) ? null : property.Converter;
                System.ComponentModel.TypeConverter.StandardValuesCollection fontNoList = (converter == null) ? null : converter.GetStandardValues(context);
                if (fontNoList != null)
                {
                    PrinterInfo pInfo = item.PrinterInfo;
                    InputDeviceInfo idInfo = item.InputDeviceInfo;
                    List<string> retList = new List<string>();

                    // Holds the font number, boxed as the converter returned it, of a scalable OCR
                    // font usable with the current input device; if several qualify, the last one
                    // seen is kept.
                    object isAvaliableScalableFont = null;    // スケーラブルフォントが使用可でOCR印字が可能な場合の、フォント番号
                    foreach (object fontNo in fontNoList)
                    {
                        // Assumes pInfo is not null whenever OCR font numbers were
                        // listed; the cast to int relies on the OCR converter returning ints.
                        PrinterFontInfo fontInfo = (PrinterFontInfo)pInfo.GetFont((int)fontNo);
                        // Scalable families are never added inside this loop but only remembered,
                        // so the scalable entry lands at the end of the list.
                        if(fontInfo != null && fontInfo.FontFamily.IsScalable)
                        {
                            // スケーラブルフォントの場合
                            if (idInfo != null && idInfo.ExtendedCommandInfo.IsAvailableScalableFont && item.IsEnableUseScalarbleFontForOcr)
                            {
                                isAvaliableScalableFont = fontNo;
                            }
                        }
                        else
                        {
                            // 使用不可の内部フォントはここで判定
                            bool isValid = true;
                            // Non-scalable fonts get the same input-device exclusion as in the
                            // base class, but it is compared on the single font number rather than
                            // on family members.
                            if (idInfo != null && !item.PrinterInfo.EnabledIsSettingsLorveVelCompatiblePrinter)
                            {
                                foreach (InputDeviceExtendedCommandEnableKanjiFontInfo info in idInfo.ExtendedCommandInfo.EnableKanjiFonts)
                                {
                                    if (info.EnableFontNo == fontInfo.No)
                                    {
                                        isValid = false;
                                        break;
                                    }
                                }
                            }

                            if (isValid)
                            {
                                // The string is produced with InvariantCulture by the OCR
                                // property's converter, so it matches how that converter itself
                                // displays the number.
                                string displayString = (string)converter.ConvertTo(context, System.Globalization.CultureInfo.InvariantCulture, fontNo, typeof(string));
                                retList.Add(displayString);
                            }
                        }
                    }

                    // プリンタフォントは現在の値を追加
                    if (!item.IsEnabledOCRPrinterFontNo && pInfo != null)
                    {
                        // その他のプリンタフォントの一覧
                        IList<PrinterFontType> fontTypes = item.AvailablePrinterFontTypes;
                        // Families are filtered only by AvailablePrinterFontTypes here; no
                        // input-device or extended-character filter applies.
                        foreach (PrinterFontFamilyInfo fInfo in pInfo.FontFamilies)
                        {
                            if (fontTypes.Contains(fInfo.Type))
                            {
                                string displayString = fInfo.DisplayName;
                                if (!retList.Contains(displayString))
                                    retList.Add(displayString);
                            }
                        }

                        // フォントが有効でない状態でも、すでに設定されているプリンタフォントは表示する
                        // ※ないと、表示がずれる
                        switch (item.FontType)
                        {
                            // A printer-font item adds its current family's display name, and a
                            // Windows-font item adds its FontName when that name is not empty.
                            case FontTypes.PrinterFont:
                                PrinterFontInfo pfInfo = pInfo.GetFont(item.PrinterFontNo);
                                PrinterFontFamilyInfo fInfo = (pfInfo == null) ? null : pfInfo.FontFamily;
                                if (fInfo != null)
                                {
                                    string displayString = fInfo.DisplayName;
                                    if (!retList.Contains(displayString))
                                        retList.Add(displayString);
                                }
                                break;
                            case FontTypes.WindowsFont:
                                // Windowsフォントの場合
                                string fontName = item.FontName;
                                if (!string.IsNullOrEmpty(fontName) && !retList.Contains(fontName))
                                {
                                    retList.Add(fontName);
                                }
                                break;
                        }
                    }

                    // スケーラブルフォントが使用可でOCR印字が可能な場合は、そのフォントを追加する
                    if (isAvaliableScalableFont != null)
                    {
                        // The scalable entry is added last and only once, using the same converter
                        // text as the other OCR entries.
                        string disString = (string)converter.ConvertTo(context, System.Globalization.CultureInfo.InvariantCulture, isAvaliableScalableFont, typeof(string));
                        if (!retList.Contains(disString))
                            retList.Add(disString);
                    }

                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(retList);
                }
            }
            return base.GetStandardValues(context);
        }
        #endregion
    }


    /// <summary>
    /// Produces the same lists and lookups as its parent, but keyed on each family's internal Name
    /// instead of DisplayName; Windows font names and other strings that match no printer family
    /// pass through unchanged.
    /// </summary>
    class FontNameBarcodeForBarcodeGuiConverter : FontNameBarcodeForGuiConverter
    {
        #region 継承メンバ

        /// <summary>
        /// Returns the first family whose Name equals the text, or null when none matches or no
        /// PrinterInfo is reachable.
        /// </summary>
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            if (destinationType == typeof(PrinterFontFamilyInfo) && value is string)
            {
                LayoutItem item = (context == null) ? null : context.Instance as LayoutItem;
                PrinterInfo pInfo = (item == null) ? null : item.PrinterInfo;

                PrinterFontFamilyInfo retFInfo = null;
                if (pInfo != null)
                {
                    foreach (PrinterFontFamilyInfo fInfo in pInfo.FontFamilies)
                    {
                        if ((string)value == fInfo.Name)
                        {
                            retFInfo = fInfo;
                            break;
                        }
                    }
                }
                return retFInfo;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            PrinterFontFamilyInfo fInfo = value as PrinterFontFamilyInfo;
            if (fInfo != null)
            {
                return fInfo.Name;
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// The parent list holds display names. Each one is resolved through base.ConvertTo, which
        /// still matches on DisplayName, and the family found is turned into its Name by this
        /// class's ConvertFrom. For example, an entry equal to some family's DisplayName becomes
        /// that family's Name, while an installed Windows font name with no matching family is kept
        /// as is. Order is preserved.
        /// </summary>
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            List<object> retList = new List<object>();
            System.ComponentModel.TypeConverter.StandardValuesCollection baseList = base.GetStandardValues(context);
            foreach (object item in baseList)
            {
                PrinterFontFamilyInfo fInfo = (PrinterFontFamilyInfo)base.ConvertTo(context, System.Globalization.CultureInfo.InvariantCulture, item, typeof(PrinterFontFamilyInfo));
                object value;
                if (fInfo == null)
                {
                    value = item;
                }
                else
                {
                    value = ConvertFrom(context, System.Globalization.CultureInfo.InvariantCulture, fInfo);
                }
                retList.Add(value);
            }
            return new System.ComponentModel.TypeConverter.StandardValuesCollection(retList);
        }


        #endregion
    }





    /// <summary>
    /// OCRプリンタフォントコンバータ
    /// </summary>
    class OCRPrinterFontNoConverter : System.ComponentModel.Int32Converter
    {
        #region 継承メンバ

        /// <summary>
        /// Font number 0 maps to an empty string. Any other number is looked up in
        /// PrinterInfo.Fonts and shown as its family's DisplayName; a number that is not found, or
        /// a missing PrinterInfo, falls to Int32Converter, which gives the number as text.
        /// </summary>
        public override Object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, System.Type destinationType)
        {
            if (value is int && destinationType == typeof(string))
            {
                int fontNo = (int)value;
                if (fontNo == 0)
                    return string.Empty;

                LayoutItem item = (context == null) ? null : context.Instance as LayoutItem;
                PrinterInfo pInfo = (item == null) ? null : item.PrinterInfo;
                if (pInfo != null)
                {
                    foreach (PrinterFontInfo fInfo in pInfo.Fonts)
                    {
                        if (fInfo.No == fontNo)
                        {
                            return fInfo.FontFamily.DisplayName;
                        }
                    }
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Empty text gives 0, and a display name gives the first member font of that family, in
        /// FontMembers order, whose IsBarcodeOCR is set. So a family with two OCR members always
        /// converts back to the first, even if the stored number was the second. Unmatched text
        /// goes to Int32Converter, which parses it as a number.
        /// </summary>
        public override Object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value)
        {
            if (value is string)
            {
                string fontName = (string)value;
                if (string.IsNullOrEmpty(fontName))
                    return 0;

                LayoutItem item = (context == null) ? null : context.Instance as LayoutItem;
                PrinterInfo pInfo = (item == null) ? null : item.PrinterInfo;
                if (pInfo != null)
                {
                    foreach (PrinterFontFamilyInfo fInfo in pInfo.FontFamilies)
                    {
                        if (fInfo.DisplayName == fontName)
                        {
                            foreach (PrinterFontMemberInfo mInfo in fInfo.FontMembers)
                            {
                                PrinterFontInfo fontInfo = pInfo.GetFont(mInfo.No);
                                if (fontInfo != null && fontInfo.IsBarcodeOCR)
                                {
                                    return fontInfo.No;
                                }
                            }

                        }
                    }
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Lists every OCR-capable font number by walking the families and then their members in
        /// order; the list is empty when no PrinterInfo is reachable.
        /// </summary>
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            LayoutItem item = (context == null) ? null : context.Instance as LayoutItem;
            PrinterInfo pInfo = (item == null) ? null : item.PrinterInfo;

            List<int> retList = new List<int>();
            if (pInfo != null)
            {
                foreach (PrinterFontFamilyInfo fInfo in pInfo.FontFamilies)
                {
                    foreach (PrinterFontMemberInfo mInfo in fInfo.FontMembers)
                    {
                        PrinterFontInfo fontInfo = pInfo.GetFont(mInfo.No);
                        if (fontInfo != null && fontInfo.IsBarcodeOCR)
                        {
                            retList.Add(fontInfo.No);
                        }
                    }
                }
            }
            return new System.ComponentModel.TypeConverter.StandardValuesCollection(retList);
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// The list is exclusive, so only listed OCR numbers, shown through ConvertTo, can be
        /// picked.
        /// </summary>
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        #endregion

    }

    /// <summary>
    /// Uses the same mapping as OCRPrinterFontNoConverter, but through the family's internal Name
    /// rather than its DisplayName; the list of numbers is inherited unchanged.
    /// </summary>
    class OCRPrinterFontNoForBarcodeGuiConverter : OCRPrinterFontNoConverter
    {
        #region 継承メンバ

        /// <summary>
        /// 0 gives an empty string, and any other number gives the matching font's family Name. An
        /// unmatched number passes through the parent, which also finds nothing, and ends in
        /// Int32Converter.
        /// </summary>
        public override Object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, System.Type destinationType)
        {
            if (value is int && destinationType == typeof(string))
            {
                int fontNo = (int)value;
                if (fontNo == 0)
                    return string.Empty;

                LayoutItem item = (context == null) ? null : context.Instance as LayoutItem;
                PrinterInfo pInfo = (item == null) ? null : item.PrinterInfo;
                if (pInfo != null)
                {
                    foreach (PrinterFontInfo fInfo in pInfo.Fonts)
                    {
                        if (fInfo.No == fontNo)
                        {
                            return fInfo.FontFamily.Name;
                        }
                    }
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Matches the text against family Name and returns that family's first OCR-capable member
        /// number. Unmatched text goes to the parent, which tries a DisplayName lookup next before
        /// Int32Converter.
        /// </summary>
        public override Object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value)
        {
            if (value is string)
            {
                string fontName = (string)value;
                if (string.IsNullOrEmpty(fontName))
                    return 0;

                LayoutItem item = (context == null) ? null : context.Instance as LayoutItem;
                PrinterInfo pInfo = (item == null) ? null : item.PrinterInfo;
                if (pInfo != null)
                {
                    foreach (PrinterFontFamilyInfo fInfo in pInfo.FontFamilies)
                    {
                        if (fInfo.Name == fontName)
                        {
                            foreach (PrinterFontMemberInfo mInfo in fInfo.FontMembers)
                            {
                                PrinterFontInfo fontInfo = pInfo.GetFont(mInfo.No);
                                if (fontInfo != null && fontInfo.IsBarcodeOCR)
                                {
                                    return fontInfo.No;
                                }
                            }

                        }
                    }
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        #endregion

    }


}
