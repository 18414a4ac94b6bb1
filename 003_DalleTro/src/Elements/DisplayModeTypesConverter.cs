/*
 * Converts display-mode enum values to and from the text shown in a property-grid dropdown, and
 * limits which modes the dropdown offers for the object being edited. ConvertTo maps each enum
 * value to its DisplayString text, and ConvertFrom maps the same texts back by exact string match,
 * so the two switch tables must stay paired. GetStandardValues reads the edited object from the
 * context and builds the allowed list from its field kind, interval and device or project
 * settings. The last two overrides turn the property into a fixed dropdown limited to that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using DalleTro.Files;
using DalleTro.Language;

namespace DalleTro.Elements
{
    internal class DisplayModeTypesConverter : EnumConverter
    {
        /// <summary>
        /// type is the enum type given to EnumConverter, which the base class uses for every
        /// conversion this class does not handle itself.
        /// </summary>
        public DisplayModeTypesConverter(Type type)
            : base(type)
        {
        }
        /// <summary>
        /// コンボボックスで選択された値を文字列に変換します（表示は文字列）
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only a DisplayModeTypes value going to string is mapped here. Other target types,
            // and enum values missing from the switch, fall through to the base EnumConverter,
            // which produces the enum member name.
            if (destinationType == typeof(string) && value is DisplayModeTypes)
            {
                switch ((DisplayModeTypes)value)
                {
                    case DisplayModeTypes.DontCare:
                        // DontCare is shown with the "Unknown" text. ConvertFrom maps that text
                        // back to DontCare, so changing either side breaks the round trip.
                        return DisplayString.DisplayModeTypesUnknown;
                    case DisplayModeTypes.NumberInput:
                        return DisplayString.DisplayModeTypesNumberInput;
                    case DisplayModeTypes.List:
                        return DisplayString.DisplayModeTypesList;
                    case DisplayModeTypes.NameDisplay:
                        return DisplayString.DisplayModeTypesNameDisplay;
                    case DisplayModeTypes.Thumbnail:
                        return DisplayString.DisplayModeTypesThumbnail;
                    case DisplayModeTypes.Data:
                        return DisplayString.DisplayModeTypesData;
                    case DisplayModeTypes.MediaImage:
                        return DisplayString.DisplayModeTypesMediaImage;
                    case DisplayModeTypes.MediaMovie:
                        return DisplayString.DisplayModeTypesMediaMovie;
                    case DisplayModeTypes.MediaWeb:
                        return DisplayString.DisplayModeTypesMediaWeb;
                    case DisplayModeTypes.AddValues:
                        return DisplayString.DisplayModeTypesAddValues;
                    case DisplayModeTypes.DoramSelected:
                        return DisplayString.DisplayModeTypesDoramSelected;
					case DisplayModeTypes.Calendar:
                        return DisplayString.DisplayModeTypesCalendar;
                }
            }
            // Reached for non-string targets, non-enum values, or values with no case above.
            return base.ConvertTo(context, culture, value, destinationType);
        }
        /// <summary>
        /// 文字列をコンボボックスの値に相当するオブジェクトに変換します
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Non-string input skips the text table and goes straight to the base converter.
            if (value is string)
            {
                string text = (string)value;
                // An empty string also selects DontCare, so a cleared cell reads back as DontCare
                // rather than failing to parse.
                if (text == DisplayString.DisplayModeTypesUnknown || text == string.Empty)
                {
                    return DisplayModeTypes.DontCare;
                }
                // The == comparisons are ordinal and case-sensitive, and the culture argument is
                // ignored. If two display texts were ever equal, the check that comes first wins.
                if (text == DisplayString.DisplayModeTypesNumberInput)
                {
                    return DisplayModeTypes.NumberInput;
                }
                if (text == DisplayString.DisplayModeTypesList)
                {
                    return DisplayModeTypes.List;
                }
                if (text == DisplayString.DisplayModeTypesNameDisplay)
                {
                    return DisplayModeTypes.NameDisplay;
                }
                if (text == DisplayString.DisplayModeTypesThumbnail)
                {
                    return DisplayModeTypes.Thumbnail;
                }
                if (text == DisplayString.DisplayModeTypesData)
                {
                    return DisplayModeTypes.Data;
                }
                if (text == DisplayString.DisplayModeTypesMediaImage)
                {
                    return DisplayModeTypes.MediaImage;
                }
                if (text == DisplayString.DisplayModeTypesMediaMovie)
                {
                    return DisplayModeTypes.MediaMovie;
                }
                if (text == DisplayString.DisplayModeTypesMediaWeb)
                {
                    return DisplayModeTypes.MediaWeb;
                }
                else if (text == DisplayString.DisplayModeTypesAddValues)
                {
                    return DisplayModeTypes.AddValues;
                }
                if (text == DisplayString.DisplayModeTypesDoramSelected)
                {
                    return DisplayModeTypes.DoramSelected;
                }
				if (text == DisplayString.DisplayModeTypesCalendar)
                {
                    return DisplayModeTypes.Calendar;
                }
			}
            // Text that matches none of the display strings is handed to EnumConverter, which
            // parses enum member names.
            return base.ConvertFrom(context, culture, value);
        }
        /// <summary>
        /// タイプに応じて設定可能な表示モードを取得します
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // When context is null, instance stays null, neither branch below matches, and an
            // empty list is returned.
            object instance;
            List<DisplayModeTypes> values = new List<DisplayModeTypes> { };
            if( context == null )
            {
                instance = null;
            }
            else
            {
                instance = context.Instance;
            }
            // Covers an input item that wraps a layout item. The graphic test runs first, so a
            // graphic field gets only the four graphic modes.
            if (instance is LayoutInputItem)
            {
                LayoutItem layoutItem = ((LayoutInputItem)instance).Item;
                if (layoutItem is LayoutItemGraphicField)
                {	// グラフィック
                    values.Add(DisplayModeTypes.DontCare);
                    values.Add(DisplayModeTypes.NumberInput);
                    values.Add(DisplayModeTypes.List);
                    values.Add(DisplayModeTypes.Thumbnail);
                }
                else if (layoutItem is LayoutItemField)
                {	// 一般フィールド
                    // Table-converted fields offer DontCare, NumberInput and List. A date field
                    // can add more modes below even when this condition is false.
                    if ( ((LayoutItemField)layoutItem).TableConversion )
                    {	// テーブルからコードを取得する
                        values.Add(DisplayModeTypes.DontCare);
                        values.Add(DisplayModeTypes.NumberInput);
                        values.Add(DisplayModeTypes.List);
                    }
                    // Date fields with a day-level or coarser interval offer AddValues and
                    // DoramSelected, but only if the device format allows date display options.
                    // NotAdd and Hour intervals are left out.
                    if (layoutItem is LayoutItemDateTime
                        && ((LayoutItemDateTime)layoutItem).AddInterval != DateTimeAddIntervalTypes.NotAdd
                        && ((LayoutItemDateTime)layoutItem).AddInterval != DateTimeAddIntervalTypes.Hour
                        && layoutItem.InputDeviceInfo.FormatInfo.EnableDateTimeFieldDisplayOption )
                    {
                        values.Add(DisplayModeTypes.AddValues);
                        values.Add(DisplayModeTypes.DoramSelected);
						// Calendar needs Day or OrdinalDay on top of the date conditions above.
						// For example, a date field with interval Day and the format option
						// enabled but no table conversion gets AddValues, DoramSelected and
						// Calendar.
						if( ((LayoutItemDateTime)layoutItem).AddInterval == DateTimeAddIntervalTypes.Day
                                || ((LayoutItemDateTime)layoutItem).AddInterval == DateTimeAddIntervalTypes.OrdinalDay )
                        {	// カレンダーモード有効
                            values.Add(DisplayModeTypes.Calendar);
                        }
                    }
                }
            }
            else if (instance is LayoutInputSmartDisplay)
            {
                // Smart displays reference their field by name, so the item is looked up through
                // the finder. If GetLayoutItem returns null, both type tests fail and the list
                // stays empty.
                LayoutInputSmartDisplay smartDisplay = instance as LayoutInputSmartDisplay;
				DalleTro.Finder.LayoutItemFinder layoutItemFinder = smartDisplay.LayoutFinder;
                LayoutItem layoutItem = layoutItemFinder.GetLayoutItem(smartDisplay.FieldName);
				// Graphic fields in a smart display get NameDisplay and Thumbnail only; DontCare
				// is not added on this path.
				if (layoutItem is LayoutItemGraphicField)
                {	// グラフィック
                    values.Add(DisplayModeTypes.NameDisplay);
					values.Add(DisplayModeTypes.Thumbnail);
                }
				else if (layoutItem is LayoutItemField)
                {	// 一般フィールド
                    // Standard fields qualify here even without table conversion, unlike the
                    // input-item branch.
                    if ( ((LayoutItemField)layoutItem).TableConversion
						|| ((LayoutItemField)layoutItem).FieldType == FieldTypes.Standard)
                    {	// テーブルからコードを取得する
                        values.Add(DisplayModeTypes.DontCare);
						// The media modes need both the device format's media support and the
						// project's UseMediaDisplay setting. If either is false, only DontCare is
						// added.
						if (smartDisplay.InputDeviceInfo.FormatInfo.MediaDisplaySupport 
								&& layoutItemFinder.Parent.ProjectFinder.Project.UserConfiguration.UseMediaDisplay)
                        {	// メディア表示が可能であれば
                            values.Add(DisplayModeTypes.MediaImage);
                            values.Add(DisplayModeTypes.MediaMovie);
                            values.Add(DisplayModeTypes.MediaWeb);
                        }
                    }
                }
            }
            // The values are offered in the order they were added above.
            return new StandardValuesCollection(values);
        }
        /// <summary>
        /// ドロップダウンの値一覧から選択可能かどうかを返す
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Returning true makes the property grid show a dropdown built from GetStandardValues.
            return true;
        }
        /// <summary>
        /// コンボボックスに直接テキストを入力するのが不可能かどうかを指定します
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Returning true limits the property to the listed values, so free text cannot be
            // typed in.
            return true;
        }
    }
}
