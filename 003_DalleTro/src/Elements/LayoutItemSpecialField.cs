/*
 * Provides the abstract base for layout fields whose names carry a special marker in place of
 * ordinary data, plus static helpers that find and translate those markers. This base reports its
 * items as not printable, draws nothing, refuses table conversion and barcode search, and opens an
 * undo transaction only for the print-quantity subclass. The display name comes from Name with
 * leading spaces removed. When the input device's format asks for it, the printer info also cuts
 * that name to a byte limit. ContainsSpecialName answers whether any known marker occurs in a
 * name, and ConvertUnknownNameFromFileToDisplay swaps the first matching marker for its readable
 * label.
 */
using System;
using System.Collections.Generic;
using DalleTro.Files;
using DalleTro.Finder;
using System.ComponentModel;
using System.Drawing;
using DalleTro.Elements;
using DalleTro.Undo;
using System.Drawing.Design;
using DalleTro.Projects;
using DalleTro.PrinterInfos;
using System.Drawing.Printing;

namespace DalleTro.Elements
{
    [Serializable()]
    public abstract class LayoutItemSpecialField : LayoutItemField
    {
        /// <summary>
        /// Hidden from the property grid; each subclass supplies the marker string that identifies
        /// its kind of field.
        /// </summary>
        [Browsable(false)]
        public abstract string SpecialName { get; }
        
        /// <summary>
        /// The file-side name is the subclass's fixed SpecialName, not the user-editable Name that
        /// DisplayName is built from.
        /// </summary>
        public override string FileFieldName
        {
            get { return SpecialName; }
        }

        public override string DisplayName
        {
            // Only ' ' characters are stripped; tabs and full-width spaces stay. For example, "
            // Qty" becomes "Qty" before any byte limit is applied.
            get
            {
                // Name（表示名）は，先頭スペースを除いたものにする
                string name = this.Name.TrimStart(new char[] { ' ' });
                // 出力上限バイト数を越える場合は，削る
                PrinterInfo pi = this.PrinterInfo;
                // With no input device there is no format info, which skips the byte limit
                // entirely.
                InputDeviceFormatInfo dfi = this.InputDeviceInfo == null ? null : InputDeviceInfo.FormatInfo;
                // All four conditions must hold. A missing format info or printer info, a cleared
                // limitation flag, or a maximum of zero or less leaves the name at its
                // space-trimmed form.
                if (dfi != null && pi != null && dfi.FieldNameLengthOutputLimitation && dfi.FieldNameLengthMax > 0)
                {
                    // Asks the printer info to cut the name to FieldNameLengthMax bytes as it
                    // measures them; the third argument is passed as true.
                    name = pi.TrimByte(name, dfi.FieldNameLengthMax, true);
                }
                // Returned on every call rather than cached, so later changes to Name, printer or
                // device are picked up.
                return name;
            }
        }

        /// <summary>
        /// Passes the finder straight to the field base; nothing special is set up here.
        /// </summary>
        public LayoutItemSpecialField(LayoutItemFinder layoutFinder)
            : base(layoutFinder) { }
        /// <summary>
        /// Builds from an existing file item and finder by handing both to the field base.
        /// </summary>
        public LayoutItemSpecialField(LayoutFileItemPrintQuantity fileItemSpecial, LayoutItemFinder layoutFinder)
            : base(fileItemSpecial, layoutFinder) { }

        /// <summary>
        /// Reports every special field as having a valid dump input default, without looking at any
        /// value.
        /// </summary>
        public override bool IsValidDumpInputDefaultValue
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// 表を使わない
        /// </summary>
        public override bool TableConversion
        {
            // The getter is fixed at false, and the empty setter discards any assignment. Code
            // that sets true and reads the property back still sees false.
            get { return false; }
            set { }
        }

        /// <summary>
        /// 番変不可
        /// </summary>
        public override bool IsEnabledTableConversion
        {
            // Keeps the conversion option disabled, matching TableConversion's fixed false.
            get { return false; }
        }

        /// <summary>
        /// どのみちバーコード用の特殊フィールドではないので，検索も出力もされない。
        /// </summary>
        public override bool IsEnabledSearchBarcode
        {
            // Fixed false, so these fields are left out of barcode search.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The mode argument is ignored; false is the answer for every edit mode.
        /// </summary>
        public override bool IsPrintableItem(LayoutItem.EditMode mode)
        {
            return false;
        }

        protected override LayoutFileItem CreateLayoutFileItem()
        {
            // Returns a plain LayoutFileItemField, so these items share the file representation of
            // ordinary fields.
            return new LayoutFileItemField();
        }

        public override IList<LayoutItem> SetSize(LayoutItem.EditMode mode, int page, IList<LayoutItem> excludedItems, bool force, IList<LayoutItem> allItems, bool isRelativeSettingForce)
        {
            // Only gathers the items a resize would affect and returns them. The force and
            // isRelativeSettingForce arguments do not change the result.
            IList<LayoutItem> items = this.SetSizeDestinationItems(mode, page, excludedItems, allItems);

            // キー番号更新は，個別コントロールパネルでやってるので，ここではやらない。
            return items;
        }

        /// <summary>
        /// Draws nothing and returns null, so any caller that reads the DrawResult must handle
        /// null.
        /// </summary>
        public override DrawResult DrawItem(Graphics g, LayoutItem.EditMode mode, int page)
        {
            return null;
        }


        protected override LayoutUndoTransaction StartTransaction()
        {
            // Only the print-quantity subclass goes through the base transaction. Every other
            // special field returns null, so callers must cope with having no undo transaction.
            if (this is LayoutItemPrintQuantity)
            {
                return base.StartTransaction();
            }
            return null;
        }

        /// <summary>
        /// Checks the markers one at a time with case-sensitive ordinal substring search and
        /// returns true on the first hit. A marker anywhere in the name counts, even with text
        /// around it. A null name throws from Contains.
        /// </summary>
        public static bool ContainsSpecialName(string name)
        {
            if (name.Contains(LayoutItemTableInput.NameGuid))
            {
                return true;
            }
            // A name matched only by this inline marker returns true here but passes unchanged
            // through ConvertUnknownNameFromFileToDisplay, which has no branch for it.
            if (name.Contains("{EBD33768-14A6-4ecb-B6A1-B5913D8808BA}"))
            {
                return true;
            }
            if (name.Contains(LayoutItemPriceCalcResult.NameGuid1))
            {
                return true;
            }
            if (name.Contains(LayoutItemPriceCalcResult.NameGuid2))
            {
                return true;
            }
            if (name.Contains(LayoutItemPriceCalcResult.NameGuid3))
            {
                return true;
            }
            if (name.Contains(LayoutItemPriceCalcResult.NameGuid4))
            {
                return true;
            }
            if (name.Contains(LayoutItemLayoutNo.NameLayoutNo))
            {
                return true;
            }
            if (name.Contains(LayoutItemLayoutName.NameLayoutName))
            {
                return true;
            }
            if (name.Contains(LayoutItemPresetNo.NameGuid))
            {
                return true;
            }
            if (name.Contains(LayoutItemPresetName.NameGuid))
            {
                return true;
            }
            if (name.Contains(LayoutItemPrinterNo.NameGuid))
            {
                return true;
            }
            if (name.Contains(LayoutItemPrintQuantity.NameGuid))
            {
                return true;
            }
            if (name.Contains(LayoutItemDateTimePart.NameGuidYear4))
            {
                return true;
            }
            if (name.Contains(LayoutItemDateTimePart.NameGuidYear2))
            {
                return true;
            }
            if (name.Contains(LayoutItemDateTimePart.NameGuidYearEra))
            {
                return true;
            }
            if (name.Contains(LayoutItemDateTimePart.NameGuidEraName))
            {
                return true;
            }
            if (name.Contains(LayoutItemDateTimePart.NameGuidMonth))
            {
                return true;
            }
            if (name.Contains(LayoutItemDateTimePart.NameGuidMonthEngligh))
            {
                return true;
            }
            if (name.Contains(LayoutItemDateTimePart.NameGuidDay))
            {
                return true;
            }
            if (name.Contains(LayoutItemDateTimePart.NameGuidHour24))
            {
                return true;
            }
            if (name.Contains(LayoutItemDateTimePart.NameGuidHour12))
            {
                return true;
            }
            if (name.Contains(LayoutItemDateTimePart.NameGuidMinute))
            {
                return true;
            }
            if (name.Contains(LayoutItemDateTimePart.NameGuidAmPmUpperCase))
            {
                return true;
            }
            if (name.Contains(LayoutItemDateTimePart.NameGuidAmPmLowerCase))
            {
                return true;
            }
            if (name.Contains(LayoutItemDateTimePart.NameGuidAmPmJapanese))
            {
                return true;
            }
            if (name.Contains(LayoutItemDateTimePart.NameGuidDayOfWeekInNumber))
            {
                return true;
            }
            if (name.Contains(LayoutItemDateTimeAdditionalValue.NameGuid))
            {
                return true;
            }
            if (name.Contains(LayoutItemBaseDate.NameGuid))
            {
                return true;
            }
            if (name.Contains(LayoutItemScanDataSetField.NameGuid))
            {
                return true;
            }
            if (name.Contains(LayoutItemBinaryData.NameBinaryDataEsc))
            {
                return true;
            }
            if (name.Contains(LayoutItemPrintQuantity.NameGuid))
            {
                return true;
            }
            // Reached when no marker occurs, which includes an empty name.
            return false;
        }

        /// <summary>
        /// Turns a name read from a file into display text. The first marker found, in the order
        /// below, is swapped for its label; Replace changes every occurrence of that marker, but
        /// any other marker in the same name is left as written. A name with no marker comes back
        /// unchanged.
        /// </summary>
        public static string ConvertUnknownNameFromFileToDisplay(string name, ProjectLayout projectLayout)
        {
            if (name.Contains(LayoutItemTableInput.NameGuid))
            {
                return name.Replace(LayoutItemTableInput.NameGuid, LayoutItemTableInput.DisplayNameTableInput);
            }
            else if (name.Contains(LayoutItemPriceCalcResult.NameGuid1))
            {
                return name.Replace(LayoutItemPriceCalcResult.NameGuid1, LayoutItemPriceCalcResult.DisplayNamePriceCalcResult1);
            }
            else if (name.Contains(LayoutItemPriceCalcResult.NameGuid2))
            {
                return name.Replace(LayoutItemPriceCalcResult.NameGuid2, LayoutItemPriceCalcResult.DisplayNamePriceCalcResult2);
            }
            else if (name.Contains(LayoutItemPriceCalcResult.NameGuid3))
            {
                return name.Replace(LayoutItemPriceCalcResult.NameGuid3, LayoutItemPriceCalcResult.DisplayNamePriceCalcResult3);
            }
            else if (name.Contains(LayoutItemPriceCalcResult.NameGuid4))
            {
                return name.Replace(LayoutItemPriceCalcResult.NameGuid4, LayoutItemPriceCalcResult.DisplayNamePriceCalcResult4);
            }
            else if (name.Contains(LayoutItemLayoutNo.NameLayoutNo))
            {
                // Layout number and layout name labels depend on the project, so they are computed
                // from projectLayout rather than taken from a constant.
                string defaultName = LayoutItemLayoutNo.GetDefaultName(projectLayout);
                return name.Replace(LayoutItemLayoutNo.NameLayoutNo, defaultName);
            }
            else if (name.Contains(LayoutItemLayoutName.NameLayoutName))
            {
                string defaultName = LayoutItemLayoutName.GetDefaultName(projectLayout);
                return name.Replace(LayoutItemLayoutName.NameLayoutName, defaultName);
            }
            else if (name.Contains(LayoutItemPresetNo.NameGuid))
            {
                return name.Replace(LayoutItemPresetNo.NameGuid, LayoutItemPresetNo.DisplayNamePresetNo);
            }
            else if (name.Contains(LayoutItemPresetName.NameGuid))
            {
                return name.Replace(LayoutItemPresetName.NameGuid, LayoutItemPresetName.DisplayNamePresetName);
            }
            else if (name.Contains(LayoutItemPrinterNo.NameGuid))
            {
                // The printer number label is derived from the project's input device info; a null
                // projectLayout throws here.
                string displayName = LayoutItemPrinterNo.GetDisplayName(projectLayout.InputDeviceInfo);
                return name.Replace(LayoutItemPrinterNo.NameGuid, displayName);
            }
            else if (name.Contains(LayoutItemPrintQuantity.NameGuid))
            {
                // Uses the same fixed print-quantity label regardless of the project.
                return name.Replace(LayoutItemPrintQuantity.NameGuid, LayoutItemPrintQuantity.DisplayNamePrintQuantity);
            }
            else if (name.Contains(LayoutItemDateTimePart.NameGuidYear4))
            {
                return name.Replace(LayoutItemDateTimePart.NameGuidYear4, LayoutItemDateTimePart.DisplayNameDateTimeYear4);
            }
            else if (name.Contains(LayoutItemDateTimePart.NameGuidYear2))
            {
                return name.Replace(LayoutItemDateTimePart.NameGuidYear2, LayoutItemDateTimePart.DisplayNameDateTimeYear2);
            }
            else if (name.Contains(LayoutItemDateTimePart.NameGuidYearEra))
            {
                return name.Replace(LayoutItemDateTimePart.NameGuidYearEra, LayoutItemDateTimePart.DisplayNameDateTimeYearEra);
            }
            else if (name.Contains(LayoutItemDateTimePart.NameGuidEraName))
            {
                return name.Replace(LayoutItemDateTimePart.NameGuidEraName, LayoutItemDateTimePart.DisplayNameDateTimeEraName);
            }
            else if (name.Contains(LayoutItemDateTimePart.NameGuidMonthEngligh))
            {
                // Tested before the plain month marker, the reverse of ContainsSpecialName's
                // order. Under the first-match rule, this order decides which marker gets replaced
                // when both occur.
                return name.Replace(LayoutItemDateTimePart.NameGuidMonthEngligh, LayoutItemDateTimePart.DisplayNameDateTimeMonthEngligh);
            }
            else if (name.Contains(LayoutItemDateTimePart.NameGuidMonth))
            {
                return name.Replace(LayoutItemDateTimePart.NameGuidMonth, LayoutItemDateTimePart.DisplayNameDateTimeMonth);
            }
            else if (name.Contains(LayoutItemDateTimePart.NameGuidDayOfWeekInNumber))
            {
                // Tested ahead of the plain day marker for the same reason: with first-match
                // replacement, whichever marker comes first here is the one translated.
                return name.Replace(LayoutItemDateTimePart.NameGuidDayOfWeekInNumber, LayoutItemDateTimePart.DisplayNameDateTimeDayOfWeekInNumber);
            }
            else if (name.Contains(LayoutItemDateTimePart.NameGuidDay))
            {
                return name.Replace(LayoutItemDateTimePart.NameGuidDay, LayoutItemDateTimePart.DisplayNameDateTimeDay);
            }
            else if (name.Contains(LayoutItemDateTimePart.NameGuidHour24))
            {
                return name.Replace(LayoutItemDateTimePart.NameGuidHour24, LayoutItemDateTimePart.DisplayNameDateTimeHour24);
            }
            else if (name.Contains(LayoutItemDateTimePart.NameGuidHour12))
            {
                return name.Replace(LayoutItemDateTimePart.NameGuidHour12, LayoutItemDateTimePart.DisplayNameDateTimeHour12);
            }
            else if (name.Contains(LayoutItemDateTimePart.NameGuidMinute))
            {
                return name.Replace(LayoutItemDateTimePart.NameGuidMinute, LayoutItemDateTimePart.DisplayNameDateTimeMinute);
            }
            else if (name.Contains(LayoutItemDateTimePart.NameGuidAmPmUpperCase))
            {
                return name.Replace(LayoutItemDateTimePart.NameGuidAmPmUpperCase, LayoutItemDateTimePart.DisplayNameDateTimeAmPmUpperCase);
            }
            else if (name.Contains(LayoutItemDateTimePart.NameGuidAmPmLowerCase))
            {
                return name.Replace(LayoutItemDateTimePart.NameGuidAmPmLowerCase, LayoutItemDateTimePart.DisplayNameDateTimeAmPmLowerCase);
            }
            else if (name.Contains(LayoutItemDateTimePart.NameGuidAmPmJapanese))
            {
                return name.Replace(LayoutItemDateTimePart.NameGuidAmPmJapanese, LayoutItemDateTimePart.DisplayNameDateTimeAmPmJapanese);
            }
            else if (name.Contains(LayoutItemDateTimeAdditionalValue.NameGuid))
            {
                // The additional-value marker is replaced with a fixed label, like the date and
                // time parts above.
                return name.Replace(LayoutItemDateTimeAdditionalValue.NameGuid, LayoutItemDateTimeAdditionalValue.DisplayNameDateTimeAdditionalValue);
            }
            else if (name.Contains(LayoutItemBaseDate.NameGuid))
            {
                // 表記は旧バージョンには無かったデフォルトの「基準日」のままにしておく
                return name.Replace(LayoutItemBaseDate.NameGuid, LayoutItemBaseDate.GetDefaultName());
            }
            else if (name.Contains(LayoutItemScanDataSetField.NameGuid))
            {
                // Scan data set fields get a fixed label that does not depend on projectLayout.
                return name.Replace(LayoutItemScanDataSetField.NameGuid, LayoutItemScanDataSetField.DisplayNameScanDataSetField);
            }
            else if (name.Contains(LayoutItemBinaryData.NameBinaryDataEsc))
            {
                // The binary-data marker is the last one tried, so a name holding it together with
                // any earlier marker keeps it untranslated.
                return name.Replace(LayoutItemBinaryData.NameBinaryDataEsc, LayoutItemBinaryData.DisplayNameBinaryDataEsc);
            }
            // Reached only when no branch matched, returning the file name as given.
            return name;
        }

    }
}
