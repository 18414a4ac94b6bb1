/*
 * Holds the saved settings of a date-and-time item in a layout file as public fields, which
 * XmlSerializer reads and writes under the element names given in their attributes. The settings
 * cover a fixed date and time, printer-dependent and user-defined date and time formats with their
 * fill styles, and the delimiter between the date and the time. They also hold rules for adding an
 * amount to the value, where the amount may be fixed, taken from another item, or entered within
 * upper and lower limits. The parameterless constructor gives a new item its defaults. The second
 * constructor builds an item from the LayoutFileItemDateTimeOld2 shape, which uses the same XML
 * type name and a subset of these element names.
 */
using System;
using System.Xml.Serialization;
using DalleTro.PrinterInfos;

namespace DalleTro.Files
{
    /// <summary>
    /// 日時フィールド
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "DateTime")]
    public class LayoutFileItemDateTime : LayoutFileItemField
    {
        /// <summary>
        /// 年月日時分形式の指定
        /// 規定はyyyy/MM/dd hh:mmです。使用しません。起動時の日時を返します。
        /// </summary>
        [XmlElement(ElementName = "FixedDateTime")]
        public DateTime FixedDateTime;

        /// <summary>
        /// 年月日の形式
        /// プリンタ情報による(空欄) 
        /// </summary>
        [XmlElement(ElementName = "DateFormat")]
        public string DateFormat;

        /// <summary>
        /// 時分秒の形式
        /// プリンタ情報による(空欄) 
        /// </summary>
        [XmlElement(ElementName = "TimeFormat")]
        public string TimeFormat;

        /// <summary>
        /// 時の埋め方法
        /// </summary>
        [XmlElement(ElementName = "HourFilling")]
        public FillingTypes HourFilling;

        /// <summary>
        /// 分の埋め方法
        /// </summary>
        [XmlElement(ElementName = "MinuteFilling")]
        public FillingTypes MinuteFilling;

        /// <summary>
        /// ユーザ定義の使用
        /// </summary>
        [XmlElement(ElementName = "UseUserDefinedDateFormat")]
        public bool UseUserDefinedDateFormat;

        /// <summary>
        /// ユーザ定義の使用
        /// </summary>
        [XmlElement(ElementName = "UseUserDefinedTimeFormat")]
        public bool UseUserDefinedTimeFormat;

        /// <summary>
        /// ユーザ定義の年月日の形式
        /// </summary>
        [XmlElement(ElementName = "UserDefinedDateFormat")]
        public string UserDefinedDateFormat;

        /// <summary>
        /// ユーザ定義の時分秒の形式
        /// </summary>
        [XmlElement(ElementName = "UserDefinedTimeFormat")]
        public string UserDefinedTimeFormat;

        /// <summary>
        /// ユーザ定義の数値・年月日時分本体の埋め方法
        /// </summary>
        [XmlElement(ElementName = "UserDefinedFilling")]
        public FillingTypes UserDefinedFilling;

        /// <summary>
        /// ユーザ定義の時の埋め方法
        /// </summary>
        [XmlElement(ElementName = "UserDefinedHourFilling")]
        public FillingTypes UserDefinedHourFilling;

        /// <summary>
        /// ユーザ定義の分の埋め方法
        /// </summary>
        [XmlElement(ElementName = "UserDefinedMinuteFilling")]
        public FillingTypes UserDefinedMinuteFilling;

        /// <summary>
        /// 年月日と時刻の区切り
        /// </summary>
        [XmlElement(ElementName = "DateTimeDelimiter")]
        public string DateTimeDelimiter;

        /// <summary>
        /// 値を加算して印字する
        /// </summary>
        [XmlElement(ElementName = "AllowToAdd")]
        public bool AllowToAdd;

        /// <summary>
        /// 値を加算のパラメータとして他の項目を参照
        /// </summary>
        [XmlElement(ElementName = "AddReferenceField")]
        public bool AddValueFieldReference;

        /// <summary>
        /// 加算の間隔
        /// </summary>
        [XmlElement(ElementName = "AddInterval")]
        public DateTimeAddIntervalTypes AddInterval;

        /// <summary>
        /// 加算する量
        /// </summary>
        [XmlElement(ElementName = "AddValue")]
        public int AddValue;

        /// <summary>
        /// 加算する量を参照する項目名
        /// </summary>
        [XmlElement(ElementName = "AddValueReferenceFieldName")]
        public string AddValueReferenceFieldName;

        /// <summary>
        /// 加算する量を参照する項目の参照の方法
        /// </summary>
        [XmlElement(ElementName = "AddValueReferenceType")]
        public DateTimeAddValueReferenceTypes AddValueReferenceType;

        /// <summary>
        /// 加算する量を参照する項目の参照開始位置
        /// </summary>
        [XmlElement(ElementName = "AddValueReferenceStart")]
        public int AddValueReferenceStart;

        /// <summary>
        /// 加算する量を参照する項目の参照長
        /// </summary>
        [XmlElement(ElementName = "AddValueReferenceLength")]
        public int AddValueReferenceLength;

        /// <summary>
        /// 加算量を入力して印字プレビューを行うか
        /// </summary>
        [XmlElement(ElementName = "InputAddValue")]
        public bool InputAddValue;

        /// <summary>
        /// 加算量の上限の設定
        /// </summary>
        [XmlElement(ElementName = "AddValueInputRangeUpperLimit")]
        public bool AddValueInputRangeUpperLimit;

        /// <summary>
        /// 加算量の上限の設定方法
        /// </summary>
        [XmlElement(ElementName = "AddValueInputRangeUpperLimitType")]
        public DateTimeAddValueInputRangeTypes AddValueInputRangeUpperLimitType;

        /// <summary>
        /// 加算量の固定値の上限 (If the AddValueInputRangeUpperLimitType=Fixed)
        /// </summary>
        [XmlElement(ElementName = "AddValueInputRangeUpperLimitValue")]
        public int AddValueInputRangeUpperLimitValue;

        /// <summary>
        /// 加算量の上限を参照する項目名 (If the AddValueInputRangeUpperLimitType=ReferenceField)
        /// </summary>
        [XmlElement(ElementName = "AddValueUpperLimitReferenceFieldName")]
        public string AddValueUpperLimitReferenceFieldName;

        /// <summary>
        /// 加算量の上限を参照する項目で「値を加算して印字する」か (If the AddValueInputRangeUpperLimitType=ReferenceField)
        /// </summary>
        [XmlElement(ElementName = "AddValueUpperLimitReferenceFieldInputAddValue")]
        public bool AddValueUpperLimitReferenceFieldInputAddValue;
        
        /// <summary>
        /// 加算量の下限の設定
        /// </summary>
        [XmlElement(ElementName = "AddValueInputRangeLowerLimit")]
        public bool AddValueInputRangeLowerLimit;

        /// <summary>
        /// 加算量の下限の設定方法
        /// </summary>
        [XmlElement(ElementName = "AddValueInputRangeLowerLimitType")]
        public DateTimeAddValueInputRangeTypes AddValueInputRangeLowerLimitType;

        /// <summary>
        /// 加算量の固定値の下限 (If the AddValueInputRangeLowerLimitType=Fixed)
        /// </summary>
        [XmlElement(ElementName = "AddValueInputRangeLowerLimitValue")]
        public int AddValueInputRangeLowerLimitValue;

        /// <summary>
        /// 加算量の下限を参照する項目名 (If the AddValueInputRangeLowerLimitType=ReferenceField)
        /// </summary>
        [XmlElement(ElementName = "AddValueLowerLimitReferenceFieldName")]
        public string AddValueLowerLimitReferenceFieldName;

        /// <summary>
        /// 加算量の下限を参照する項目で「値を加算して印字する」か (If the AddValueInputRangeLowerLimitType=ReferenceField)
        /// </summary>
        [XmlElement(ElementName = "AddValueLowerLimitReferenceFieldInputAddValue")]
        public bool AddValueLowerLimitReferenceFieldInputAddValue;

        /// <summary>
        /// 加算量の設定の固有値処理の指定
        /// </summary>
        [XmlElement(ElementName = "AddValueInputRangeUniqueProcessTypes")]
        public DateTimeAddValueInputRangeUniqueProcessTypes AddValueInputRangeUniqueProcessTypes;

        /// <summary>
        /// 分離文の印字
        /// </summary>
        [XmlElement(ElementName = "AllowSeparatelyPrinting")]
        public bool AllowSeparatelyPrinting;

        /// <summary>
        /// 分離文
        /// </summary>
        [XmlElement(ElementName = "SeparatelyPrintingStatement")]
        public string SeparatelyPrintingStatement;

        /// <summary>
        /// リアルタイム・ローカルタイム(パソコンの時刻設定)
        /// </summary>
        [XmlElement(ElementName = "RealTimeData")]
        public bool RealTimeData;

        /// <summary>
        /// 印刷前の表示
        /// </summary>
        [XmlElement(ElementName = "DisplayBeforePrinting")]
        public bool DisplayBeforePrinting;

        /// <summary>
        /// 値を参照で使用するか
        /// </summary>
        [XmlElement(ElementName = "AllowToRefer")]
        public bool AllowToRefer;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LayoutFileItemDateTime()
        {
            // DataType is inherited, and a new date-time item starts as an input item.
            this.DataType = DataTypes.Input;

            // 作成時はプレビューウィンドウの表示日時と同期させるために分までとしている。
            DateTime now = DateTime.Now;
            // Seconds and milliseconds are dropped by rebuilding the value from its parts. A
            // creation time of 10:42:37.5 is stored as 10:42:00.000 on the same day, in the local
            // time that DateTime.Now returns.
            this.FixedDateTime = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
            // Empty rather than null, so XmlSerializer writes an empty element instead of leaving
            // it out. The same holds for the other string fields set to String.Empty below.
            this.DateFormat = String.Empty;
            this.TimeFormat = String.Empty;

            // Filling is inherited. It and the hour and minute fills start as right-aligned zero
            // filling, the same default that the user-defined fills below get.
            this.Filling = FillingTypes.AlignRightWithZero;
            this.HourFilling = FillingTypes.AlignRightWithZero;
            this.MinuteFilling = FillingTypes.AlignRightWithZero;

            // The user-defined format texts are filled in, but UseUserDefinedDateFormat and
            // UseUserDefinedTimeFormat are not assigned and stay false. A new item therefore has
            // the texts ready but the use flags off.
            this.UserDefinedDateFormat = "YYYY/MM/DD";
            this.UserDefinedTimeFormat = "hh:mm";
            this.UserDefinedFilling = FillingTypes.AlignRightWithZero;
            this.UserDefinedHourFilling = FillingTypes.AlignRightWithZero;
            this.UserDefinedMinuteFilling = FillingTypes.AlignRightWithZero;
            // A single space separates the date part from the time part by default.
            this.DateTimeDelimiter = " ";

            // AllowToAdd, AddValueFieldReference and AddValue are not assigned and stay false,
            // false and 0. A new item therefore starts with addition switched off and a day preset
            // as the unit.
            this.AddInterval = DateTimeAddIntervalTypes.Day;
            this.AddValueReferenceFieldName = String.Empty;
            // The reference type starts at All, and a start position of 1 with a length of 1 is
            // preset for when another reference type is chosen.
            this.AddValueReferenceType = DateTimeAddValueReferenceTypes.All;
            this.AddValueReferenceStart = 1;
            this.AddValueReferenceLength = 1;
            // Both limits start as fixed values of 0. AddValueInputRangeUpperLimit and
            // AddValueInputRangeLowerLimit are not assigned and stay false, so neither limit is
            // switched on.
            this.AddValueInputRangeUpperLimitType = DateTimeAddValueInputRangeTypes.Fixed;
            this.AddValueInputRangeUpperLimitValue = 0;
            this.AddValueInputRangeLowerLimitType = DateTimeAddValueInputRangeTypes.Fixed;
            this.AddValueInputRangeLowerLimitValue = 0;
            this.AddValueInputRangeUniqueProcessTypes = DateTimeAddValueInputRangeUniqueProcessTypes.None;
            // AddValueUpperLimitReferenceFieldName and AddValueLowerLimitReferenceFieldName are
            // not assigned and stay null, unlike the other name and text fields, so XmlSerializer
            // leaves their elements out.
            this.SeparatelyPrintingStatement = String.Empty;
            // This is already the default for a bool field. InputAddValue,
            // AllowSeparatelyPrinting, DisplayBeforePrinting and AllowToRefer are not assigned and
            // also start false.
            this.RealTimeData = false;
        }

        /// <summary>
        /// Hands the old item to the base constructor. The body assigns none of this class's fields
        /// and the parameterless constructor does not run here. Any field the base constructor does
        /// not set keeps its type default, such as null for strings and DateTime.MinValue for
        /// FixedDateTime.
        /// </summary>
        public LayoutFileItemDateTime(LayoutFileItemDateTimeOld2 old)
            : base(old)
        {
        }
    }
}
