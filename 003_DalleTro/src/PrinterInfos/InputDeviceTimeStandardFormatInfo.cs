/*
 * Holds the standard time format for an input device, read from a TimeStandardFormat XML element.
 * It stores a list of printer-country strings from a '|'-separated attribute, a format string, and
 * the hour and minute filling kinds. The filling kinds are kept as raw text and converted to
 * FillingTypes each time their property is read, and the country strings are likewise converted to
 * PrinterCountryType on each read. Read must take the attribute before consuming the start tag,
 * then walks the child elements until the matching end tag.
 */
using System;
using System.Xml;

using DalleTro.Elements;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// 入力デバイス時刻標準形式情報クラス
    /// </summary>
    public class InputDeviceTimeStandardFormatInfo
    {
        #region 定数

        /// <summary>入力デバイス時刻標準形式情報要素名</summary>
        public const string TAG_TimeStandardFormat = "TimeStandardFormat";

        /// <summary>対応可能なプリンター仕向け国属性の正規表現パターン</summary>
		private const string TAG_Attribute_AvailablePrinterCountries = "AvailablePrinterCountries";

        /// <summary>形式要素名</summary>
		private const string TAG_Format = "Format";

        /// <summary>時刻の詰め処理要素名</summary>
		private const string TAG_HourFilling = "HourFilling";

        /// <summary>分の詰め処理要素名</summary>
		private const string TAG_MinuteFilling = "MinuteFilling";

        #endregion

        #region メンバ変数

        /// <summary>対応可能なプリンター仕向け国属性の正規表現パターン</summary>
		private string[] mAvailablePrinterCountries;

        /// <summary>形式</summary>
		private string mFormat;

        /// <summary>時刻の詰め処理</summary>
		private string mHourFilling;

        /// <summary>分の詰め処理</summary>
		private string mMinuteFilling;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InputDeviceTimeStandardFormatInfo()
        {
            // An empty array, not null, so AvailablePrinterCountries returns an empty result when
            // the attribute is absent.
            mAvailablePrinterCountries = new string[] { };
            mFormat = string.Empty;
            // Stored as text so that a missing HourFilling element and one holding this same name
            // go through the same StringToFillingType conversion.
            mHourFilling = FillingTypes.AlignRightWithZero.ToString();
            mMinuteFilling = FillingTypes.AlignRightWithZero.ToString();
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 対応可能プリンター国属性
        /// </summary>
        public PrinterCountryType[] AvailablePrinterCountries
        {
            get
            {
                // Builds a new array on every call, one entry per stored string, in attribute
                // order. For example, "A|B" yields two entries converted by
                // PrinterInfo.GetPrinterCountry.
                int printerCountryCount = mAvailablePrinterCountries.Length;
                PrinterCountryType[] result = new PrinterCountryType[printerCountryCount];
                for (int i = 0; i < printerCountryCount; i++)
                {
                    result[i] = PrinterInfo.GetPrinterCountry(mAvailablePrinterCountries[i]);
                }
                return result;
            }
        }

        /// <summary>
        /// 形式
        /// </summary>
        public string Format
        {
            get
            {
                return mFormat;
            }
        }

        /// <summary>
        /// 時刻の詰め処理
        /// </summary>
        public FillingTypes HourFilling
        {
            get
            {
                // Converted on every get, so unparsed XML text reaches StringToFillingType only
                // here, not during Read.
                FillingTypes fillingType = InputDeviceDateTimeItemInfo.StringToFillingType(mHourFilling);
                return fillingType;
            }
        }

        /// <summary>
        /// 分の詰め処理
        /// </summary>
        public FillingTypes MinuteFilling
        {
            get
            {
                FillingTypes fillingType = InputDeviceDateTimeItemInfo.StringToFillingType(mMinuteFilling);
                return fillingType;
            }
        }

        #endregion

        #region パブリック メソッド

        /// <summary>
        /// XMLより時刻標準形式情報を読み込みます。
        /// </summary>
        /// <param name="reader">読み込み対象のデータ</param>
        /// <returns>入力デバイス時刻標準形式情報</returns>
        public static InputDeviceTimeStandardFormatInfo Read(XmlReader reader)
        {
            InputDeviceTimeStandardFormatInfo info = new InputDeviceTimeStandardFormatInfo();

            if (!reader.IsStartElement(TAG_TimeStandardFormat))
            {
                reader.ReadToDescendant(TAG_TimeStandardFormat);
            }

            // Attributes are only reachable while the reader sits on the element, so this must
            // come before ReadStartElement.
            string rawAvailablePrinterCountries = reader.GetAttribute(TAG_Attribute_AvailablePrinterCountries);
            if (!string.IsNullOrEmpty(rawAvailablePrinterCountries))
            {
                // A null or empty attribute keeps the empty default. Split keeps empty pieces, so
                // "X||Y" gives three entries, the middle one empty.
                info.mAvailablePrinterCountries = rawAvailablePrinterCountries.Split('|');
            }

            // Moves inside the element; child elements are then handled by the loop below.
            reader.ReadStartElement(TAG_TimeStandardFormat);

            // Stops on the matching end tag or end of input; each branch advances the reader.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_TimeStandardFormat) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_Format:
                            // Each ReadElementContentAs call moves past the child's end tag, so
                            // the loop continues at the next sibling.
                            info.mFormat = reader.ReadElementContentAsString();
                            break;
                        case TAG_HourFilling:
                            info.mHourFilling = reader.ReadElementContentAsString();
                            break;
                        case TAG_MinuteFilling:
                            info.mMinuteFilling = reader.ReadElementContentAsString();
                            break;
                        default:
                            // Unknown nodes are stepped over one node at a time.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            // Consumes </TimeStandardFormat>, leaving the reader at the next sibling.
            reader.ReadEndElement();
            return info;
        }

        #endregion
    }
}
