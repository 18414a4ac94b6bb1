/*
 * Supplies the property-grid behaviour for date/time items. LayoutItemDateTimeConverter locks each
 * row using the item's IsEnabledX properties or its range-limit switches; unrecognised rows go to
 * the base converter. The format converters list the input device's standard formats for the
 * printer country, plus an empty-format entry, the current format and a blank entry, and turn
 * typed text back into an entry by matching display strings. The field-name converters list
 * eligible reference fields and keep the currently stored name. The enum converters map each value
 * to a DisplayString text and back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements {
    // ユーザ定義フォーマットのプロパティをリアルタイムで更新可能にするため、
    // コンバータを作成して指定するように変更

    /// <summary>
    /// 日時タイプ項目で使用するコンバータです。
    /// </summary>
    public class LayoutItemDateTimeConverter : LayoutItemFieldConverter {
        /// <summary>
        /// No extra filtering; visibility is left to the base converter.
        /// </summary>
        public override bool IsBrowsableProperty(
                object value, PropertyDescriptor propertyDescriptor ) {
            return base.IsBrowsableProperty( value, propertyDescriptor );
        }
        /// <summary>
        /// Called for each property row. For a LayoutItemDateTime it sets read-only from the
        /// matching flag, read fresh on every call; other objects go to the base converter.
        /// </summary>
        public override void ChangePropertyDescription(
                object value, DynamicPropertyDescriptor propertyDescriptor ) {
            LayoutItemDateTime item = value as LayoutItemDateTime;
            if( item == null ) {
                base.ChangePropertyDescription( value, propertyDescriptor );
                return;
            }
            // Case labels must match the property names exactly; a misspelt label falls through to
            // the base default.
            switch (propertyDescriptor.Name) {
            case "FixedDateTime":
                propertyDescriptor.SetReadOnly( !item.IsEnabledFixedDateTime );
                break;
            case "UserDefinedDateFormat":
                propertyDescriptor.SetReadOnly( !item.IsEnabledUserDefinedDateFormat );
                break;
            case "UserDefinedTimeFormat":
                propertyDescriptor.SetReadOnly( !item.IsEnabledUserDefinedTimeFormat );
                break;
            case "UserDefinedFilling":
                propertyDescriptor.SetReadOnly( !item.IsEnabledUserDefinedFilling );
                break;
            case "UserDefinedHourFilling":
                propertyDescriptor.SetReadOnly( !item.IsEnabledUserDefinedHourFilling );
                break;
            case "UserDefinedMinuteFilling":
                propertyDescriptor.SetReadOnly( !item.IsEnabledUserDefinedMinuteFilling );
                break;
            case "DateFormatForGui":
                propertyDescriptor.SetReadOnly( !item.IsEnabledDateFormatForGui );
                break;
            case "TimeFormatForGui":
                propertyDescriptor.SetReadOnly( !item.IsEnabledTimeFormatForGui );
                break;
            case "DateTimeDelimiter":
                propertyDescriptor.SetReadOnly( !item.IsEnabledDateTimeDelimiter );
                break;
            case "AllowToAdd":
                propertyDescriptor.SetReadOnly( !item.IsEnabledAllowToAdd );
                break;
            case "AddValueFieldReference":
                propertyDescriptor.SetReadOnly( !item.IsEnabledAddValueFieldReference );
                break;
            case "AddIntervalForGui":
                propertyDescriptor.SetReadOnly( !item.IsEnabledAddIntervalForGui );
                break;
            case "AddValue":
                propertyDescriptor.SetReadOnly( !item.IsEnabledAddValue );
                break;
            case "AddValueReferenceFieldName":
                propertyDescriptor.SetReadOnly( !item.IsEnabledAddValueReferenceFieldName );
                break;
            case "AddValueReferenceType":
                propertyDescriptor.SetReadOnly( !item.IsEnabledAddValueReferenceType );
                break;
            case "AddValueReferenceStart":
                propertyDescriptor.SetReadOnly( !item.IsEnabledAddValueReferenceStart );
                break;
            case "AddValueReferenceLength":
                propertyDescriptor.SetReadOnly( !item.IsEnabledAddValueReferenceLength );
                break;
            case "InputAddValue":
                propertyDescriptor.SetReadOnly( !item.IsEnabledInputAddValue );
                break;
            case "AllowSeparatelyPrinting":
                propertyDescriptor.SetReadOnly( !item.IsEnabledAllowSeparatelyPrinting );
                break;
            case "SeparatelyPrintingStatement":
                propertyDescriptor.SetReadOnly( !item.IsEnabledSeparatelyPrintingStatement );
                break;
            case "RealTimeData":
                propertyDescriptor.SetReadOnly( !item.IsEnabledRealTimeData );
                break;
            case "DisplayBeforePrinting":
                propertyDescriptor.SetReadOnly( !item.IsEnabledDisplayBeforePrinting );
                break;
            case "AllowToRefer":
                propertyDescriptor.SetReadOnly( !item.IsEnabledAllowToRefer );
                break;
            case "AddValueInputRangeUniqueProcessTypes":
                // The range-limit detail rows have no IsEnabled property. They unlock only when
                // their limit is on and the limit kind fits the row: Reference for field names and
                // the unique process, Fixed for values.
                propertyDescriptor.SetReadOnly( !item.AddValueInputRangeLowerLimit
                    || item.AddValueInputRangeLowerLimitType != DateTimeAddValueInputRangeTypes.Reference );
                break;
            case "AddValueLowerLimitReferenceFieldName":
                propertyDescriptor.SetReadOnly( !item.AddValueInputRangeLowerLimit
                    || item.AddValueInputRangeLowerLimitType != DateTimeAddValueInputRangeTypes.Reference );
                break;
            case "AddValueUpperLimitReferenceFieldName":
                propertyDescriptor.SetReadOnly( !item.AddValueInputRangeUpperLimit
                    || item.AddValueInputRangeUpperLimitType != DateTimeAddValueInputRangeTypes.Reference );
                break;
            case "AddValueInputRangeLowerLimitValue":
                propertyDescriptor.SetReadOnly( !item.AddValueInputRangeLowerLimit
                    || item.AddValueInputRangeLowerLimitType != DateTimeAddValueInputRangeTypes.Fixed );
                break;
            case "AddValueInputRangeUpperLimitValue":
                propertyDescriptor.SetReadOnly( !item.AddValueInputRangeUpperLimit
                    || item.AddValueInputRangeUpperLimitType != DateTimeAddValueInputRangeTypes.Fixed );
                break;
            // The kind rows need only their limit switch.
            case "AddValueInputRangeLowerLimitType":
                propertyDescriptor.SetReadOnly( !item.AddValueInputRangeLowerLimit );
                break;
            case "AddValueInputRangeUpperLimitType":
                propertyDescriptor.SetReadOnly( !item.AddValueInputRangeUpperLimit );
                break;
            case "AddValueInputRangeLowerLimit":
                // The switches need device range-check support and adding on. Their getters
                // additionally require InputAddValue.
                propertyDescriptor.SetReadOnly( !item.IsAvailableAdditionalValueInputRangeCheck
                    || !item.AllowToAdd );
                break;
            case "AddValueInputRangeUpperLimit":
                propertyDescriptor.SetReadOnly( !item.IsAvailableAdditionalValueInputRangeCheck
                    || !item.AllowToAdd );
                break;
            default:
                base.ChangePropertyDescription( value, propertyDescriptor );
                break;
            }
        }
    }


    /// <summary>
    /// <para>日時タイプアイテムの日付書式を描画する際の値を変換するタイプコンバータです</para>
    /// <para>何も選択されていない表示をなくすこととドロップダウンで選択可能な値に自由入力を不可とする処理を追加しています。</para>
    /// </summary>
    class DateFormatForGuiConverter : System.ComponentModel.TypeConverter {

        // 文字列より型変換が可能かを返します
        public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType ){
            // Only conversion to string is offered.
            return ( destinationType == typeof( string ));
        }

        // タイプコンバーターの型変換を行います
        public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
            // Shows the entry's ToString text; ConvertFrom matches against these same strings.
            if( destinationType == typeof( string ) && value is DateTimeFormatItem ){
                return ( (DateTimeFormatItem)value ).ToString();
            }
            return base.ConvertTo( context, culture, value, destinationType );
        }

        // 文字列から入力項目の特殊文字列を表現するクラスへ変換できるかを返します
        public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType ){
            // Text is converted only while the grid is editing a LayoutItemDateTime.
            LayoutItemDateTime item = ( context != null ? context.Instance as LayoutItemDateTime : null );
            return( item != null && sourceType == typeof( string ) );
        }

        // 文字列から入力項目の特殊文字列を表現するクラスへ変換する
        public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value) {
            // Lookup, not parsing: the text is compared with each standard value's
            // invariant-culture string, and the first match is returned. Unmatched text goes to
            // the base TypeConverter.
            string valueString = value as string;
            TypeConverter.StandardValuesCollection values;
            if( valueString != null ) {
                // 選択可能な値の一覧から、指定された文字列を持つ値を探し出す
                values = GetStandardValues( context );
                if( values != null ){
                    foreach ( object stdValue in values ) {
                        string stdString = Convert.ToString( stdValue, CultureInfo.InvariantCulture );
                        if ( stdString == valueString ) {
                            return stdValue;
                        }
                    }
                }
            }
            return base.ConvertFrom( context, culture, value );
        }

        // 型変換のコンバータにて、選択肢一覧を返します
        public override TypeConverter.StandardValuesCollection GetStandardValues( ITypeDescriptorContext context ){
            // List order: an empty-format entry, the device's standard date formats, the current
            // entry if it has a non-null format and is not listed yet, then a blank
            // DateTimeFormatItem. The setter treats the blank entry's null Format as choosing the
            // user-defined format.
            List<DateTimeFormatItem> defaultValue = null;
            LayoutItemDateTime item = ( context != null ? context.Instance as LayoutItemDateTime :null );
            ProjectItemFinder finder = (item != null ? item.ProjectFinder : null);
            string eraName;
            int eraAdditionnalValue;
            DeviceInfo deviceInfo;
            PrinterInfo printer;
            InputDeviceInfo inputDevice;
            IList<InputDeviceDateStandardFormatInfo> dateStdValues;
            // Without a project, the era name is empty and the era offset 0.
            if( finder == null ){
                eraName = string.Empty;
                eraAdditionnalValue = 0;
            } else {
                Project.UserConfigurations uconf = finder.UserConfiguration;
                eraName = uconf.EraName;
                eraAdditionnalValue = uconf.EraAdditionalValue;
            }
            deviceInfo = ( item != null ? item.DeviceInfo : null );
            if( deviceInfo == null ) {
                printer = null;
                inputDevice = null;
            } else {
                printer = deviceInfo.PrinterInfo;
                inputDevice = deviceInfo.InputDeviceInfo;
            }
            if( inputDevice != null && printer != null ) {
                dateStdValues = inputDevice.DateTimeItemInfo.
                    GetDateStandardFormats(printer.Country);
            } else {
                dateStdValues = null;
            }
            // A missing device or printer yields an empty list, so the loop below needs no null
            // check.
            if( dateStdValues == null ) dateStdValues = new List<InputDeviceDateStandardFormatInfo>();
            defaultValue = new List<DateTimeFormatItem>();
            DateTimeFormatItem nullItem = new DateTimeFormatItem(
                string.Empty, eraName, eraAdditionnalValue, deviceInfo );
            defaultValue.Add( nullItem );
            foreach ( InputDeviceDateStandardFormatInfo stdInfo in dateStdValues ){
                defaultValue.Add( new DateTimeFormatItem(
                    stdInfo, eraName, eraAdditionnalValue, deviceInfo ) );
            }
            // Adding the current entry lets a format the new device does not list still display
            // and be matched by ConvertFrom.
            if( item != null ){
                DateTimeFormatItem dtItem = item.DateFormatForGui;
                if( dtItem.Format != null && !defaultValue.Contains( dtItem ) ){
                    defaultValue.Add( dtItem );
                }
                defaultValue.Add( new DateTimeFormatItem() );
            }
            return new TypeConverter.StandardValuesCollection( defaultValue );
        }

        // 返却値を元にした選択肢一覧を表示できるようにする
        public override bool GetStandardValuesSupported( ITypeDescriptorContext context ){
            // Shows a drop-down built from GetStandardValues.
            return true;
        }

        /// GetStandardValuesが返す値以外の値を表示しない
        public override bool GetStandardValuesExclusive( ITypeDescriptorContext context ){
            // Only listed entries can be chosen; free text is not accepted.
            return true;
        }
    }

    /// <summary>
    /// <para>日時タイプアイテムの時刻書式を描画する際の値を変換するタイプコンバータです</para>
    /// <para>何も選択されていない表示をなくすことと
    /// ドロップダウンで選択可能な値に自由入力を不可とする処理を追加しています。
    /// </para>
    /// </summary>
    class TimeFormatForGuiConverter : System.ComponentModel.TypeConverter {

        // 文字列より型変換が可能かを返します
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            // Time-format counterpart of DateFormatForGuiConverter; display is via the entry's
            // ToString.
            return (destinationType == typeof(string));
        }

        // タイプコンバーターの型変換を行います
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
            if (destinationType == typeof(string) && value is DateTimeFormatItem) {
                return ((DateTimeFormatItem)value).ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        // 文字列から入力項目の特殊文字列を表現するクラスへ変換できるかを返します
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            LayoutItemDateTime item = (context != null ? context.Instance as LayoutItemDateTime : null);
            return (item != null && sourceType == typeof(string));
        }

        // 文字列から入力項目の特殊文字列を表現するクラスへ変換する
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            // Same lookup by display string as the date converter.
            string valueString = value as string;
            TypeConverter.StandardValuesCollection values;
            if (valueString != null) {
                // 選択可能な値の一覧から、指定された文字列を持つ値を探し出す
                values = GetStandardValues(context);
                if (values != null) {
                    foreach (object stdValue in values) {
                        string stdString = Convert.ToString(stdValue, CultureInfo.InvariantCulture);
                        if (stdString == valueString) {
                            return stdValue;
                        }
                    }
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        // 型変換のコンバータにて、選択肢一覧を返します
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            // Same construction as the date list, using the device's standard time formats and
            // TimeFormatForGui.
            List<DateTimeFormatItem> defaultValue = null;
            LayoutItemDateTime item = (context != null ? context.Instance as LayoutItemDateTime : null);
            ProjectItemFinder finder = (item != null ? item.ProjectFinder : null);
            string eraName;
            int eraAdditionnalValue;
            DeviceInfo deviceInfo;
            PrinterInfo printer;
            InputDeviceInfo inputDevice;
            IList<InputDeviceTimeStandardFormatInfo> timeStdValues;
            if (finder == null) {
                eraName = string.Empty;
                eraAdditionnalValue = 0;
            } else {
                Project.UserConfigurations uconf = finder.UserConfiguration;
                eraName = uconf.EraName;
                eraAdditionnalValue = uconf.EraAdditionalValue;
            }
            deviceInfo = (item != null ? item.DeviceInfo : null);
            if (deviceInfo == null) {
                printer = null;
                inputDevice = null;
            } else {
                printer = deviceInfo.PrinterInfo;
                inputDevice = deviceInfo.InputDeviceInfo;
            }
            if (inputDevice != null && printer != null) {
                timeStdValues = inputDevice.DateTimeItemInfo.
                    GetTimeStandardFormats(printer.Country);
            } else {
                timeStdValues = null;
            }
            if (timeStdValues == null) timeStdValues = new List<InputDeviceTimeStandardFormatInfo>();
            defaultValue = new List<DateTimeFormatItem>();
            DateTimeFormatItem nullItem = new DateTimeFormatItem(
                string.Empty, eraName, eraAdditionnalValue, deviceInfo);
            defaultValue.Add(nullItem);
            foreach (InputDeviceTimeStandardFormatInfo stdInfo in timeStdValues) {
                defaultValue.Add(new DateTimeFormatItem(
                    stdInfo, eraName, eraAdditionnalValue, deviceInfo));
            }
            if (item != null) {
                DateTimeFormatItem dtItem = item.TimeFormatForGui;
                // A current time format the device does not list is kept selectable.
                if (dtItem.Format != null && !defaultValue.Contains(dtItem)) {
                    defaultValue.Add(dtItem);
                }
                defaultValue.Add(new DateTimeFormatItem());
            }
            return new TypeConverter.StandardValuesCollection(defaultValue);
        }

        // 返却値を元にした選択肢一覧を表示できるようにする
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
            return true;
        }

        /// GetStandardValuesが返す値以外の値を表示しない
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
            // Exclusive, like the date list.
            return true;
        }
    }

    /// <summary>
    /// 日時タイプアイテムのコンバータクラス
    /// 入力項目の種類を文字列に変換する
    /// 文字列から入力項目の種類を表現するクラスへ変換する
    /// </summary>
    class DateTimeAddIntervalTypesConverter : EnumConverter {

        public DateTimeAddIntervalTypesConverter(Type type) : base(type) {}

        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, object value, Type destinationType)
        {
            // Each interval maps to its DisplayString text. Unmatched values fall back to the
            // EnumConverter's default naming.
            if (destinationType == typeof(System.String) && value is DateTimeAddIntervalTypes) {
                switch( (DateTimeAddIntervalTypes) value ) {
                case DateTimeAddIntervalTypes.NotAdd:
                    return DisplayString.DateAddIntervalTypesNotAdd;
                case DateTimeAddIntervalTypes.Year:
                    return DisplayString.DateAddIntervalTypesYear;
                case DateTimeAddIntervalTypes.Month:
                    return DisplayString.DateAddIntervalTypesMonth;
                case DateTimeAddIntervalTypes.Day:
                    return DisplayString.DateAddIntervalTypesDay;
                case DateTimeAddIntervalTypes.OrdinalDay:
                    return DisplayString.DateAddIntervalTypesOrdinalDay;
                case DateTimeAddIntervalTypes.Hour:
                    return DisplayString.DateAddIntervalTypesHour;
                default:
                    break;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
            CultureInfo culture, object value) {
            // The reverse mapping compares with the same DisplayString entries, so both directions
            // depend on identical text.
            string strValue = value as string;
            if (strValue != null) {
                if (strValue == DisplayString.DateAddIntervalTypesNotAdd) {
                    return DateTimeAddIntervalTypes.NotAdd;
                } else if (strValue == DisplayString.DateAddIntervalTypesYear) {
                    return DateTimeAddIntervalTypes.Year;
                } else if (strValue == DisplayString.DateAddIntervalTypesMonth) {
                    return DateTimeAddIntervalTypes.Month;
                } else if (strValue == DisplayString.DateAddIntervalTypesDay) {
                    return DateTimeAddIntervalTypes.Day;
                } else if (strValue == DisplayString.DateAddIntervalTypesOrdinalDay) {
                    return DateTimeAddIntervalTypes.OrdinalDay;
                } else if (strValue == DisplayString.DateAddIntervalTypesHour) {
                    return DateTimeAddIntervalTypes.Hour;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// 日時タイプのコンバータクラス
    /// 入力項目の種類を文字列に変換する
    /// 文字列から入力項目の種類を表現するクラスへ変換する
    /// </summary>
    class AddValueReferenceFieldNameConverter : StringConverter{
        /// <summary>
        /// Offers the names from GetAllowedAdditionalValueReferenceFields in layout order, then the
        /// stored name if it is absent. The stored name already reads empty for a deleted field, so
        /// only an existing but ineligible field is added here.
        /// </summary>
        public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext context ) {
            LayoutItemDateTime item = (context != null ? context.Instance as LayoutItemDateTime : null);
            List<string> stdValues = new List<string>();
            if (item != null) {
                IList<LayoutItemField> allowedFields = item.GetAllowedAdditionalValueReferenceFields();
                foreach( LayoutItemField field in allowedFields ){
                    stdValues.Add( field.Name );
                }
                // 既に取り込んでいるデータは消してはいけないので、追加対象を検出して値を加える
                string missingName = item.AddValueReferenceFieldName;
                if( !string.IsNullOrEmpty( missingName ) ){
                    bool isExist = stdValues.Contains(missingName);
                    if ( !isExist) {
                        stdValues.Add(missingName);
                    }
                } // if
            } // if
            // The fallback entry keeps the exclusive list from being empty.
            if( stdValues.Count <= 0 ) {
                stdValues.Add( string.Empty ); // 空白とは対応してる。
            }
            return new StandardValuesCollection( stdValues );
        } // GetStandardValues

        public override bool GetStandardValuesSupported( ITypeDescriptorContext context ) {
            return true;
        }

        /// <summary>
        /// Only listed names can be picked.
        /// </summary>
        public override bool GetStandardValuesExclusive( ITypeDescriptorContext context ) {
            return true;
        }
    }

    /// <summary>
    /// Same list-building as the add-value field names, using the range-limit candidates and the
    /// stored upper-limit name.
    /// </summary>
    class AddValueUpperLimitReferenceFieldNameConverter : StringConverter
    {
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            LayoutItemDateTime item = (context != null ? context.Instance as LayoutItemDateTime : null);
            List<string> stdValues = new List<string>();
            if (item != null)
            {
                IList<LayoutItemField> allowedFields = item.GetAllowedAdditionalValueInputRangeReferenceFields();
                foreach (LayoutItemField field in allowedFields)
                {
                    stdValues.Add(field.Name);
                }
                // 既に取り込んでいるデータは消してはいけないので、追加対象を検出して値を加える
                string missingName = item.AddValueUpperLimitReferenceFieldName;
                if (!string.IsNullOrEmpty(missingName))
                {
                    bool isExist = stdValues.Contains(missingName);
                    if (!isExist)
                    {
                        stdValues.Add(missingName);
                    }
                } // if
            } // if
            if (stdValues.Count <= 0)
            {
                stdValues.Add(string.Empty); // 空白とは対応してる。
            }
            return new StandardValuesCollection(stdValues);
        } // GetStandardValues

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    /// <summary>
    /// Lower-limit counterpart, using the same range-limit candidate list and the stored
    /// lower-limit name.
    /// </summary>
    class AddValueLowerLimitReferenceFieldNameConverter : StringConverter
    {
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            LayoutItemDateTime item = (context != null ? context.Instance as LayoutItemDateTime : null);
            List<string> stdValues = new List<string>();
            if (item != null)
            {
                IList<LayoutItemField> allowedFields = item.GetAllowedAdditionalValueInputRangeReferenceFields();
                foreach (LayoutItemField field in allowedFields)
                {
                    stdValues.Add(field.Name);
                }
                // 既に取り込んでいるデータは消してはいけないので、追加対象を検出して値を加える
                string missingName = item.AddValueLowerLimitReferenceFieldName;
                if (!string.IsNullOrEmpty(missingName))
                {
                    bool isExist = stdValues.Contains(missingName);
                    if (!isExist)
                    {
                        stdValues.Add(missingName);
                    }
                } // if
            } // if
            if (stdValues.Count <= 0)
            {
                stdValues.Add(string.Empty); // 空白とは対応してる。
            }
            return new StandardValuesCollection(stdValues);
        } // GetStandardValues

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    /// <summary>
    /// 日時タイプアイテムのコンバータクラス
    /// 入力項目の種類を文字列に変換する
    /// 文字列から入力項目の種類を表現するクラスへ変換する
    /// </summary>
    class DateTimeAddValueReferenceTypesConverter : EnumConverter {

        public DateTimeAddValueReferenceTypesConverter(Type type) : base(type) {}

        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(System.String) && value is DateTimeAddValueReferenceTypes) {
                // All and Part map to their DisplayString texts; other values fall back to default
                // naming.
                switch( (DateTimeAddValueReferenceTypes) value ) {
                case DateTimeAddValueReferenceTypes.All:
                    return DisplayString.DateTimeAddValueReferenceTypesAll;
                case DateTimeAddValueReferenceTypes.Part:
                    return DisplayString.DateTimeAddValueReferenceTypesPart;
                default:
                    break;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
            CultureInfo culture, object value) {
            string strValue = value as string;
            if (strValue != null) {
                if (strValue == DisplayString.DateTimeAddValueReferenceTypesAll) {
                    return DateTimeAddValueReferenceTypes.All;
                } else if (strValue == DisplayString.DateTimeAddValueReferenceTypesPart) {
                    return DateTimeAddValueReferenceTypes.Part;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Starts from every enum value the base converter offers.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            LayoutItemDateTime item;
            List<DateTimeAddValueReferenceTypes> values =
                new List<DateTimeAddValueReferenceTypes>();
            StandardValuesCollection orgCollection = base.GetStandardValues( context );
            foreach( object data in orgCollection ) {
                if( data is DateTimeAddValueReferenceTypes ) {
                    values.Add( (DateTimeAddValueReferenceTypes)data);
                }
            }
            item = (context != null ? context.Instance as LayoutItemDateTime : null);
            // For a sequence field, Part is withheld unless it is already the current choice, so
            // an existing Part value stays displayable.
            if (item != null && item.AddValueReferenceType != DateTimeAddValueReferenceTypes.Part) {
                LayoutItemField field = item.AddValueReferenceField;
                if (field is LayoutItemSequence) {
                    values.Remove(DateTimeAddValueReferenceTypes.Part);
                }
            }
            return new StandardValuesCollection(values);
        }
    }

    /// <summary>
    /// Maps Fixed and Reference to display strings and offers the enum's values unfiltered.
    /// </summary>
    class DateTimeAddValueInputRangeTypesConverter : EnumConverter
    {

        public DateTimeAddValueInputRangeTypesConverter(Type type) : base(type) { }

        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(System.String) && value is DateTimeAddValueInputRangeTypes)
            {
                switch ((DateTimeAddValueInputRangeTypes)value)
                {
                    case DateTimeAddValueInputRangeTypes.Fixed:
                        return DisplayString.DateTimeAddValueInputRangeTypesFixed;
                    case DateTimeAddValueInputRangeTypes.Reference:
                        return DisplayString.DateTimeAddValueInputRangeTypesReference;
                    default:
                        break;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
            CultureInfo culture, object value)
        {
            string strValue = value as string;
            if (strValue != null)
            {
                if (strValue == DisplayString.DateTimeAddValueInputRangeTypesFixed)
                {
                    return DateTimeAddValueInputRangeTypes.Fixed;
                }
                else if (strValue == DisplayString.DateTimeAddValueInputRangeTypesReference)
                {
                    return DateTimeAddValueInputRangeTypes.Reference;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<DateTimeAddValueInputRangeTypes> values =
                new List<DateTimeAddValueInputRangeTypes>();
            StandardValuesCollection orgCollection = base.GetStandardValues(context);
            foreach (object data in orgCollection)
            {
                if (data is DateTimeAddValueInputRangeTypes)
                {
                    values.Add((DateTimeAddValueInputRangeTypes)data);
                }
            }
            return new StandardValuesCollection(values);
        }
    }

    /// <summary>
    /// Maps None and OneThirdRoundUp to display strings; the list of values is not filtered.
    /// </summary>
    class DateTimeAddValueInputRangeUniqueProcessTypesConverter : EnumConverter
    {

        public DateTimeAddValueInputRangeUniqueProcessTypesConverter(Type type) : base(type) { }

        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(System.String) && value is DateTimeAddValueInputRangeUniqueProcessTypes)
            {
                switch ((DateTimeAddValueInputRangeUniqueProcessTypes)value)
                {
                    case DateTimeAddValueInputRangeUniqueProcessTypes.None:
                        return DisplayString.DateTimeAddValueInputRangeUniqueProcessTypesNon;
                    case DateTimeAddValueInputRangeUniqueProcessTypes.OneThirdRoundUp:
                        return DisplayString.DateTimeAddValueInputRangeUniqueProcessTypesOneThirdRule;
                    default:
                        break;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
            CultureInfo culture, object value)
        {
            string strValue = value as string;
            if (strValue != null)
            {
                if (strValue == DisplayString.DateTimeAddValueInputRangeUniqueProcessTypesNon)
                {
                    return DateTimeAddValueInputRangeUniqueProcessTypes.None;
                }
                else if (strValue == DisplayString.DateTimeAddValueInputRangeUniqueProcessTypesOneThirdRule)
                {
                    return DateTimeAddValueInputRangeUniqueProcessTypes.OneThirdRoundUp;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<DateTimeAddValueInputRangeUniqueProcessTypes> values =
                new List<DateTimeAddValueInputRangeUniqueProcessTypes>();
            // Copies every value the base offers, with no removals based on the item.
            StandardValuesCollection orgCollection = base.GetStandardValues(context);
            foreach (object data in orgCollection)
            {
                if (data is DateTimeAddValueInputRangeUniqueProcessTypes)
                {
                    values.Add((DateTimeAddValueInputRangeUniqueProcessTypes)data);
                }
            }
            return new StandardValuesCollection(values);
        }
    }
}
