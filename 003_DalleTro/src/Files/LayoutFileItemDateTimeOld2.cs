using System;
using System.Xml.Serialization;
using DalleTro.PrinterInfos;

namespace DalleTro.Files
{
    /// <summary>
    /// 日時フィルドOld2
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "DateTime")]
    public class LayoutFileItemDateTimeOld2 : LayoutFileItemFieldOld2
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
        public String DateFormat;

        /// <summary>
        /// 時分秒の形式
        /// プリンタ情報による(空欄) 
        /// </summary>
        [XmlElement(ElementName = "TimeFormat")]
        public String TimeFormat;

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
        /// プリンタ情報による(空欄) 
        /// </summary>
        [XmlElement(ElementName = "UserDefinedDateFormat")]
        public String UserDefinedDateFormat;

        /// <summary>
        /// ユーザ定義の時分秒の形式
        /// プリンタ情報による(空欄) 
        /// </summary>
        [XmlElement(ElementName = "UserDefinedTimeFormat")]
        public String UserDefinedTimeFormat;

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
        public String DateTimeDelimiter;

        /// <summary>
        /// 数値を加算して印字する
        /// </summary>
        [XmlElement(ElementName = "AllowToAdd")]
        public bool AllowToAdd;

        /// <summary>
        /// 数値を加算する
        /// </summary>
        [XmlElement(ElementName = "AddInterval")]
        public DateTimeAddIntervalTypes AddInterval;

        /// <summary>
        /// 数値を加算する値
        /// </summary>
        [XmlElement(ElementName = "AddValue")]
        public int AddValue;

        /// <summary>
        /// 加算量を入力して印字プレビューを行うか
        /// </summary>
        [XmlElement(ElementName = "InputAddValue")]
        public bool InputAddValue;

        /// <summary>
        /// 分離文の印字
        /// </summary>
        [XmlElement(ElementName = "AllowSeparatelyPrinting")]
        public bool AllowSeparatelyPrinting;

        /// <summary>
        /// 分離文
        /// </summary>
        [XmlElement(ElementName = "SeparatelyPrintingStatement")]
        public String SeparatelyPrintingStatement;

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
        /// デフォルトのコンストラクタ
        /// </summary>
        public LayoutFileItemDateTimeOld2()
        {
        }
    }
}
