/*
 * Type converters that let a property editor show layout item settings as text: the enum
 * converters turn each value into a localized label from DisplayString and turn that label back
 * into the value. Anything they do not recognise falls back to EnumConverter. Several converters
 * also shape the drop-down list through GetStandardValues, using the LayoutItemField, barcode,
 * sequence or graphic found in the descriptor context. The alignment converters read the field's
 * FontVertical flag to relabel the same stored value, and they accept either label when converting
 * back. ConvertFrom matches labels by exact string equality, so each label must be distinct and
 * identical in both directions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalleTro.Files;
using DalleTro.Language;
using Newtonsoft.Json;

namespace DalleTro.Elements
{
    /// <summary>
    /// Gives each listed font character set a localized label; ConvertTo and ConvertFrom must cover
    /// the same members for a label to round-trip.
    /// </summary>
    internal class FontCharSetTypesConverter : EnumConverter
    {
        public FontCharSetTypesConverter(Type type)
            : base(type)
        {
        }
        /// <summary>
        /// Only string conversion of a FontCharSetTypes value is customised; any other destination
        /// type, or a member missing from the switch, reaches the base call and gets
        /// EnumConverter's default text.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is FontCharSetTypes)
            {
                switch ((FontCharSetTypes)value)
                {
                    case FontCharSetTypes.ANSI:
                        return DisplayString.FontCharSetTypesANSI;
                    case FontCharSetTypes.Default:
                        return DisplayString.FontCharSetTypesDefault;
                    case FontCharSetTypes.Symbol:
                        return DisplayString.FontCharSetTypesSymbol;
                    case FontCharSetTypes.ShiftJIS:
                        return DisplayString.FontCharSetTypesShiftJIS;
                    case FontCharSetTypes.Hangeul:
                        return DisplayString.FontCharSetTypesHangeul;
                    case FontCharSetTypes.GB2312:
                        return DisplayString.FontCharSetTypesGB2312;
                    case FontCharSetTypes.ChineseBig5:
                        return DisplayString.FontCharSetTypesChineseBig5;
                    case FontCharSetTypes.OEM:
                        return DisplayString.FontCharSetTypesOEM;
                    case FontCharSetTypes.Johab:
                        return DisplayString.FontCharSetTypesJohab;
                    case FontCharSetTypes.Hebrew:
                        return DisplayString.FontCharSetTypesHebrew;
                    case FontCharSetTypes.Arabic:
                        return DisplayString.FontCharSetTypesArabic;
                    case FontCharSetTypes.Greek:
                        return DisplayString.FontCharSetTypesGreek;
                    case FontCharSetTypes.Turkish:
                        return DisplayString.FontCharSetTypesTurkish;
                    case FontCharSetTypes.Vietnamese:
                        return DisplayString.FontCharSetTypesVietnamese;
                    case FontCharSetTypes.Thai:
                        return DisplayString.FontCharSetTypesThai;
                    case FontCharSetTypes.EastEurope:
                        return DisplayString.FontCharSetTypesEastEurope;
                    case FontCharSetTypes.Russian:
                        return DisplayString.FontCharSetTypesRussian;
                    case FontCharSetTypes.Mac:
                        return DisplayString.FontCharSetTypesMac;
                    case FontCharSetTypes.Baltic:
                        return DisplayString.FontCharSetTypesBaltic;
                }
            }
            // Base EnumConverter handles non-string targets and unmapped members.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Reverses ConvertTo by comparing the text with each label in turn. The comparison is
        /// ordinal and case-sensitive, so "ansi" does not match a label "ANSI". If two labels were
        /// ever equal, the earlier branch would win.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // The same cast to string repeats in every branch; the chain stops at the first
                // matching label.
                if ((string)value == DisplayString.FontCharSetTypesANSI)
                    return FontCharSetTypes.ANSI;
                else if ((string)value == DisplayString.FontCharSetTypesDefault)
                    return FontCharSetTypes.Default;
                else if ((string)value == DisplayString.FontCharSetTypesSymbol)
                    return FontCharSetTypes.Symbol;
                else if ((string)value == DisplayString.FontCharSetTypesShiftJIS)
                    return FontCharSetTypes.ShiftJIS;
                else if ((string)value == DisplayString.FontCharSetTypesHangeul)
                    return FontCharSetTypes.Hangeul;
                else if ((string)value == DisplayString.FontCharSetTypesGB2312)
                    return FontCharSetTypes.GB2312;
                else if ((string)value == DisplayString.FontCharSetTypesChineseBig5)
                    return FontCharSetTypes.ChineseBig5;
                else if ((string)value == DisplayString.FontCharSetTypesOEM)
                    return FontCharSetTypes.OEM;
                else if ((string)value == DisplayString.FontCharSetTypesJohab)
                    return FontCharSetTypes.Johab;
                else if ((string)value == DisplayString.FontCharSetTypesHebrew)
                    return FontCharSetTypes.Hebrew;
                else if ((string)value == DisplayString.FontCharSetTypesArabic)
                    return FontCharSetTypes.Arabic;
                else if ((string)value == DisplayString.FontCharSetTypesGreek)
                    return FontCharSetTypes.Greek;
                else if ((string)value == DisplayString.FontCharSetTypesTurkish)
                    return FontCharSetTypes.Turkish;
                else if ((string)value == DisplayString.FontCharSetTypesVietnamese)
                    return FontCharSetTypes.Vietnamese;
                else if ((string)value == DisplayString.FontCharSetTypesThai)
                    return FontCharSetTypes.Thai;
                else if ((string)value == DisplayString.FontCharSetTypesEastEurope)
                    return FontCharSetTypes.EastEurope;
                else if ((string)value == DisplayString.FontCharSetTypesRussian)
                    return FontCharSetTypes.Russian;
                else if ((string)value == DisplayString.FontCharSetTypesMac)
                    return FontCharSetTypes.Mac;
                else if ((string)value == DisplayString.FontCharSetTypesBaltic)
                    return FontCharSetTypes.Baltic;
            }

            // Text that matches no label, and non-string input, goes to EnumConverter, which
            // parses enum member names.
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Converts horizontal alignment for fields and graphics. The labels follow the field's text
    /// direction, and the drop-down list is limited to the alignments the item allows.
    /// </summary>
    internal class HorizontalAlignmentTypesConverter : EnumConverter
    {
        public HorizontalAlignmentTypesConverter(Type type)
            : base(type)
        {
        }
        /// <summary>
        /// Left and Right are relabelled for vertical text, while Center and Even keep one label in
        /// both orientations.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is HorizontalAlignmentTypes)
            {
                // Only a LayoutItemField supplies FontVertical. A null context, a graphic or any
                // other instance counts as horizontal text.
                bool FontVertical = context?.Instance is LayoutItemField item ? item.FontVertical : false;

                switch ((HorizontalAlignmentTypes)value)
                {
                    case HorizontalAlignmentTypes.Left:
                        // For vertical text the stored Left is shown with the Top label. The value
                        // saved is still Left; only its caption changes.
                        return (FontVertical ? DisplayString.HorizontalAlignmentTypesTop : DisplayString.HorizontalAlignmentTypesLeft);

                    case HorizontalAlignmentTypes.Center:
                        return DisplayString.HorizontalAlignmentTypesCenter;

                    case HorizontalAlignmentTypes.Right:
                        // Right becomes the Bottom label under vertical text, mirroring the
                        // Left/Top case above.
                        return (FontVertical ? DisplayString.HorizontalAlignmentTypesBottom : DisplayString.HorizontalAlignmentTypesRight);

                    case HorizontalAlignmentTypes.Even:
                        return DisplayString.HorizontalAlignemntTypesEven;
                }
            }
            // Non-string targets and values outside the four cases use EnumConverter's default.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Both orientation labels are accepted whatever the current FontVertical, so text
                // written for either direction maps to one value. For example, the Top label and
                // the Left label both return Left, and Bottom or Right both return Right.
                if ((string)value == DisplayString.HorizontalAlignmentTypesLeft)
                    return HorizontalAlignmentTypes.Left;
                else if ((string)value == DisplayString.HorizontalAlignmentTypesTop)
                    return HorizontalAlignmentTypes.Left;
                else if ((string)value == DisplayString.HorizontalAlignmentTypesCenter)
                    return HorizontalAlignmentTypes.Center;
                else if ((string)value == DisplayString.HorizontalAlignmentTypesRight)
                    return HorizontalAlignmentTypes.Right;
                else if ((string)value == DisplayString.HorizontalAlignmentTypesBottom)
                    return HorizontalAlignmentTypes.Right;
                else if ((string)value == DisplayString.HorizontalAlignemntTypesEven)
                    return HorizontalAlignmentTypes.Even;
            }

            // Unrecognised text and non-string input are left to EnumConverter.
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// For a field, builds the list in the fixed order Left, Center, Right, Even. An entry
        /// appears if its enable flag is set, or if it is the field's current value, so the grid
        /// can still display a current setting that is no longer enabled. Example: current value
        /// Even, with only the Left flag set, gives the list [Left, Even].
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context?.Instance is LayoutItemField field)
            {
                List<HorizontalAlignmentTypes> items = new List<HorizontalAlignmentTypes>();
                HorizontalAlignmentTypes horizontalAlignment = field.HorizontalAlignment;

                if (horizontalAlignment == HorizontalAlignmentTypes.Left || field.IsEnabledHorizontalAlignmentForGuiLeft)
                    items.Add(HorizontalAlignmentTypes.Left);
                if (horizontalAlignment == HorizontalAlignmentTypes.Center || field.IsEnabledHorizontalAlignmentForGuiCenter)
                    items.Add(HorizontalAlignmentTypes.Center);
                if (horizontalAlignment == HorizontalAlignmentTypes.Right || field.IsEnabledHorizontalAlignmentForGuiRight)
                    items.Add(HorizontalAlignmentTypes.Right);
                if (horizontalAlignment == HorizontalAlignmentTypes.Even || field.IsEnabledHorizontalAlignmentForGuiEven)
                    items.Add(HorizontalAlignmentTypes.Even);

                return new StandardValuesCollection(items);
            }
            else if (context?.Instance is LayoutItemGraphic)
            {
                // Graphic items get a fixed three-entry list with no Even option and no enable
                // flags consulted.
                return new StandardValuesCollection(new List<HorizontalAlignmentTypes>
                {
                    HorizontalAlignmentTypes.Left, 
                    HorizontalAlignmentTypes.Center, 
                    HorizontalAlignmentTypes.Right,
                });
            }

            // With no context, or an instance that is neither a field nor a graphic,
            // EnumConverter's default list of every member is used.
            return base.GetStandardValues(context);
        }
    }

    /// <summary>
    /// Converts vertical alignment and swaps labels for vertical text. It does not override
    /// GetStandardValues, so the drop-down offers whatever EnumConverter lists.
    /// </summary>
    internal class VerticalAlignmentTypesConverter : EnumConverter
    {
        public VerticalAlignmentTypesConverter(Type type)
            : base(type)
        {
        }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is VerticalAlignmentTypes)
            {
                // As in the horizontal converter, only a LayoutItemField can switch labels; every
                // other instance is treated as horizontal.
                bool FontVertical = context?.Instance is LayoutItemField item ? item.FontVertical : false;

                switch ((VerticalAlignmentTypes)value)
                {
                    case VerticalAlignmentTypes.Top:
                        // With vertical text, Top is shown with the Right label and Bottom with
                        // the Left label, while Middle is unchanged.
                        return (FontVertical ? DisplayString.VerticalAlignmentTypesRight : DisplayString.VerticalAlignmentTypesTop);

                    case VerticalAlignmentTypes.Middle:
                        return DisplayString.VerticalAlignmentTypesMiddle;

                    case VerticalAlignmentTypes.Bottom:
                        return (FontVertical ? DisplayString.VerticalAlignmentTypesLeft : DisplayString.VerticalAlignmentTypesBottom);
                }
            }
            // Values outside the three cases and non-string targets fall back to EnumConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Accepts either orientation's label: Top or Right returns Top, and Bottom or Left
                // returns Bottom, regardless of the field's current text direction.
                if ((string)value == DisplayString.VerticalAlignmentTypesTop)
                    return VerticalAlignmentTypes.Top;
                else if ((string)value == DisplayString.VerticalAlignmentTypesRight)
                    return VerticalAlignmentTypes.Top;
                else if ((string)value == DisplayString.VerticalAlignmentTypesMiddle)
                    return VerticalAlignmentTypes.Middle;
                else if ((string)value == DisplayString.VerticalAlignmentTypesBottom)
                    return VerticalAlignmentTypes.Bottom;
                else if ((string)value == DisplayString.VerticalAlignmentTypesLeft)
                    return VerticalAlignmentTypes.Bottom;
            }

            // Anything else, including non-string input, is parsed by EnumConverter.
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Maps line feed modes to labels. One mode is represented by an empty label rather than a
    /// DisplayString entry.
    /// </summary>
    public class LineFeedTypesConverter : EnumConverter
    {
        public LineFeedTypesConverter(Type type)
            : base(type)
        {
        }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is LineFeedTypes)
            {
                switch ((LineFeedTypes)value)
                {
                    case LineFeedTypes.Pz:
                        return DisplayString.LineFeedTypesPz;

                    case LineFeedTypes.CharacterWrap:
                        return DisplayString.LineFeedTypesCharacterWrap;

                    // CompatibilityWindowsFont is shown as an empty string instead of a label.
                    case LineFeedTypes.CompatibilityWindowsFont:
                        return String.Empty;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // The empty-string check comes last, so an empty label only maps back to
                // CompatibilityWindowsFont when neither of the other labels is also empty.
                if ((string)value == DisplayString.LineFeedTypesPz)
                    return LineFeedTypes.Pz;
                else if ((string)value == DisplayString.LineFeedTypesCharacterWrap)
                    return LineFeedTypes.CharacterWrap;
                else if ((string)value == String.Empty)
                    return LineFeedTypes.CompatibilityWindowsFont;
            }

            // Null and non-string input are not strings, so they reach EnumConverter instead of
            // matching the empty-string branch.
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Converts a field's filling mode to and from its label and limits the choices to those the
    /// field enables.
    /// </summary>
    internal class FillingTypesConverter : EnumConverter
    {
        public FillingTypesConverter(Type type)
            : base(type)
        {
        }
        /// <summary>
        /// Only the four listed filling modes get custom labels; the rest fall through to the base
        /// conversion.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is PrinterInfos.FillingTypes)
            {
                switch ((PrinterInfos.FillingTypes)value)
                {
                    case PrinterInfos.FillingTypes.NotFill:
                        return DisplayString.FillingTypesNotFill;

                    case PrinterInfos.FillingTypes.AlignLeftWithSpace:
                        return DisplayString.FillingTypesAlignLeftWithSpace;

                    case PrinterInfos.FillingTypes.AlignRightWithSpace:
                        return DisplayString.FillingTypesAlignRightWithSpace;

                    case PrinterInfos.FillingTypes.AlignRightWithZero:
                        return DisplayString.FillingTypesAlignRightWithZero;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Uses the same ordered exact-match comparison as the other converters; unmatched text
        /// goes to EnumConverter.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                if ((string)value == DisplayString.FillingTypesNotFill)
                    return PrinterInfos.FillingTypes.NotFill;
                else if ((string)value == DisplayString.FillingTypesAlignLeftWithSpace)
                    return PrinterInfos.FillingTypes.AlignLeftWithSpace;
                else if ((string)value == DisplayString.FillingTypesAlignRightWithSpace)
                    return PrinterInfos.FillingTypes.AlignRightWithSpace;
                else if ((string)value == DisplayString.FillingTypesAlignRightWithZero)
                    return PrinterInfos.FillingTypes.AlignRightWithZero;
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Each mode is offered only when the field's matching IsEnabledFilling flag is true, in
        /// the fixed order NotFill, left-with-space, right-with-space, right-with-zero. Unlike the
        /// horizontal alignment list, the current value is not added by itself, so a field with no
        /// flags set gets an empty list.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context?.Instance is LayoutItemField item)
            {
                List<PrinterInfos.FillingTypes> items = new List<PrinterInfos.FillingTypes>();

                if (item.IsEnabledFillingNotFill)
                    items.Add(PrinterInfos.FillingTypes.NotFill);

                if (item.IsEnabledFillingAlignLeftWithSpace)
                    items.Add(PrinterInfos.FillingTypes.AlignLeftWithSpace);

                if (item.IsEnabledFillingAlignRightWithSpace)
                    items.Add(PrinterInfos.FillingTypes.AlignRightWithSpace);

                if (item.IsEnabledFillingAlignRightWithZero)
                    items.Add(PrinterInfos.FillingTypes.AlignRightWithZero);

                return new StandardValuesCollection(items);
            }

            // Non-field instances and a null context get EnumConverter's full member list.
            return base.GetStandardValues(context);
        }
    }

    /// <summary>
    /// Converts the join type of a field and builds its drop-down list. The list depends on the
    /// item's kind, its available data, the settings' input device, and the join slots already
    /// enabled.
    /// </summary>
    internal class JoinTypesJoinConverter : EnumConverter
    {
        public JoinTypesJoinConverter(Type type)
            : base(type)
        {
        }
        /// <summary>
        /// All seven join types have labels; any other value goes to the base conversion.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is JoinTypes)
            {
                switch ((JoinTypes)value)
                {
                    case JoinTypes.Input:
                        return DisplayString.JoinTypesInput;

                    case JoinTypes.Text:
                        return DisplayString.JoinTypesText;

                    case JoinTypes.BinaryData:
                        return DisplayString.JoinTypesBinaryData;

                    case JoinTypes.ExChar:
                        return DisplayString.JoinTypesExChar;

                    case JoinTypes.FieldCopy:
                        return DisplayString.JoinTypesFieldCopy;

                    case JoinTypes.FieldCopyUserDefinition:
                        return DisplayString.JoinTypesFieldCopyUserDefinition;

                    case JoinTypes.PriceCheckDigit:
                        return DisplayString.JoinTypesPriceCheckDigit;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Reverses the label mapping in the same order as ConvertTo; unmatched text goes to
        /// EnumConverter.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string) 
            { 
                if ((string)value == DisplayString.JoinTypesInput)
                    return JoinTypes.Input;
                else if ((string)value == DisplayString.JoinTypesText)
                    return JoinTypes.Text;
                else if ((string)value == DisplayString.JoinTypesBinaryData)
                    return JoinTypes.BinaryData;
                else if ((string)value == DisplayString.JoinTypesExChar)
                    return JoinTypes.ExChar;
                else if ((string)value == DisplayString.JoinTypesFieldCopy)
                    return JoinTypes.FieldCopy;
                else if ((string)value == DisplayString.JoinTypesFieldCopyUserDefinition)
                    return JoinTypes.FieldCopyUserDefinition;
                else if ((string)value == DisplayString.JoinTypesPriceCheckDigit)
                    return JoinTypes.PriceCheckDigit;
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Only LayoutItemField instances get a custom list; a null context or any other
            // instance returns the base list straight away.
            LayoutItemField item = (context == null ? null : context.Instance as LayoutItemField);
            if (item == null)
                return base.GetStandardValues(context);
            List<JoinTypes> items = new List<JoinTypes>();

            // Input is offered only for a barcode item whose Wizard flag is set. Because item is
            // non-null here, context is known to be non-null.
            if (context.Instance is LayoutItemBarcode layoutItemBarcode && layoutItemBarcode.Wizard)
            {
                items.Add(JoinTypes.Input);
            }

            // Sequence items never offer Text.
            if (!(item is LayoutItemSequence))
                items.Add(JoinTypes.Text);
            // BinaryData and ExChar each depend on their own availability flag on the field.
            if (item.IsAvailableJoinedBinaryData)
                items.Add(JoinTypes.BinaryData);
            if (item != null && item.IsEnabledDataTypeExChar)
                items.Add(JoinTypes.ExChar);

            // FieldCopy is always offered to every field.
            items.Add(JoinTypes.FieldCopy);

            // FieldCopyUserDefinition needs an input device in the item's settings whose format
            // reports JoinUserDefinitionSupport. Without a device, it is left out.
            PrinterInfos.InputDeviceInfo device = item.Settings.InputDeviceInfo;
            if (device != null && device.FormatInfo.JoinUserDefinitionSupport)
                items.Add(JoinTypes.FieldCopyUserDefinition);

            // Adds each join type already used by an enabled slot, so a setting in use stays
            // selectable even when the checks above left it out. The loop expects JoinEnabled and
            // JoinType to have at least Join.Length entries. Example: enables [true, false, true]
            // and types [BinaryData, Text, FieldCopyUserDefinition] with BinaryData unavailable.
            // Slot 0 appends BinaryData, slot 1 is disabled, and slot 2 is skipped because
            // FieldCopyUserDefinition is excluded.
            var length = item.Join.Length;
            var enables = item.JoinEnabled;
            var types = item.JoinType;
            for (int i = 0; i < length; i++)
            {
                if (enables[i] && !items.Contains(types[i]) && types[i] != JoinTypes.FieldCopyUserDefinition)
                    items.Add(types[i]);
            }

            return new StandardValuesCollection(items);
        }
    }

    /// <summary>
    /// Uses the same labels as FillingTypesConverter, but chooses the offered modes from join
    /// availability and item kind instead of per-mode enable flags.
    /// </summary>
    internal class FillingTypesJoinConverter : EnumConverter
    {
        public FillingTypesJoinConverter(Type type)
            : base(type)
        {
        }
        /// <summary>
        /// The label mapping is identical to FillingTypesConverter.ConvertTo, so a change to one
        /// should be made to both.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is PrinterInfos.FillingTypes)
            {
                switch ((PrinterInfos.FillingTypes)value)
                {
                    case PrinterInfos.FillingTypes.NotFill:
                        return DisplayString.FillingTypesNotFill;

                    case PrinterInfos.FillingTypes.AlignLeftWithSpace:
                        return DisplayString.FillingTypesAlignLeftWithSpace;

                    case PrinterInfos.FillingTypes.AlignRightWithSpace:
                        return DisplayString.FillingTypesAlignRightWithSpace;

                    case PrinterInfos.FillingTypes.AlignRightWithZero:
                        return DisplayString.FillingTypesAlignRightWithZero;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// The mapping from labels back to values is likewise the same as in FillingTypesConverter.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                if ((string)value == DisplayString.FillingTypesNotFill)
                    return PrinterInfos.FillingTypes.NotFill;
                else if ((string)value == DisplayString.FillingTypesAlignLeftWithSpace)
                    return PrinterInfos.FillingTypes.AlignLeftWithSpace;
                else if ((string)value == DisplayString.FillingTypesAlignRightWithSpace)
                    return PrinterInfos.FillingTypes.AlignRightWithSpace;
                else if ((string)value == DisplayString.FillingTypesAlignRightWithZero)
                    return PrinterInfos.FillingTypes.AlignRightWithZero;
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The list is created before the null check, but a missing field still returns the
            // base list.
            LayoutItemField item = (context == null ? null : context.Instance as LayoutItemField);
            List<PrinterInfos.FillingTypes> items = new List<PrinterInfos.FillingTypes>();

            if (item == null)
                return base.GetStandardValues(context);
            // NotFill depends only on IsAvailableJoinNotFill.
            if (item.IsAvailableJoinNotFill)
                items.Add(PrinterInfos.FillingTypes.NotFill);

            // Space padding on either side is offered to every field except a sequence.
            if (!(item is LayoutItemSequence))
            {
                items.Add(PrinterInfos.FillingTypes.AlignLeftWithSpace);
                items.Add(PrinterInfos.FillingTypes.AlignRightWithSpace);
            }
            // Right alignment with zeros is always offered. A sequence with NotFill unavailable
            // therefore gets only [AlignRightWithZero].
            items.Add(PrinterInfos.FillingTypes.AlignRightWithZero);

            return new StandardValuesCollection(items);
        }
    }

    /// <summary>
    /// Offers the names of the user definitions in the project's preset table as a closed list of
    /// strings.
    /// </summary>
    class PresetTableDefinitionNameConverter : System.ComponentModel.StringConverter
    {
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Each step uses a null-conditional operator, so a missing context, a non-LayoutItem
            // instance, no project finder, or no preset table leaves PresetTable null and produces
            // no names.
            var Context = context?.Instance as LayoutItem;
            var FinderContext = Context?.ProjectFinder;
            var PresetTable = FinderContext?.PresetTable?.GetPresetTable();

            var Items = new System.Collections.Generic.List<string>();
            if (PresetTable != null)
            {
                // Names are added in the table's order, and duplicates are kept as they are.
                foreach (var Line in PresetTable.UserDefinitions)
                {
                    Items.Add(Line.Name);
                }
            }
            // When there are no names, one empty entry is added so the list offered to the editor
            // is never empty.
            if (Items.Count <= 0)
            {
                Items.Add(String.Empty);
            }

            return new TypeConverter.StandardValuesCollection(Items);
        }
        /// <summary>
        /// The editor is told that standard values exist, so the name list is always shown as a
        /// drop-down.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// Exclusive means the listed names are the only valid values, so the grid shows a fixed
        /// drop-down without free typing.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
