/*
 * Holds one date standard format read from printer-information XML: the printer countries it
 * applies to, a format string and a filling setting. Read builds an instance from a
 * DateStandardFormat element and keeps every value as raw text. The properties convert that text
 * on access, through PrinterInfo.GetPrinterCountry for countries and
 * InputDeviceDateTimeItemInfo.StringToFillingType for filling. The class has no setters, so only
 * Read changes the defaults.
 */
using System;
using System.Xml;


namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// <para>日付規格形式情報クラス</para>
    /// </summary>
    public class InputDeviceDateStandardFormatInfo
    {
        #region 定数
        /// <summary>
        /// <para>XMLタグ：日付規格形式タグ名</para>
        /// <para>TAG: Tag Name of Date Standard Format</para>
        /// </summary>
        public const string TAG_DateStandardFormat = "DateStandardFormat";
        /// <summary>
        /// <para>XMLタグ属性：プリンタが対応している国情報</para>
        /// <para>TAG: Attribute for Available Printer Countries</para>
        /// </summary>
        private const string TAG_Attribute_AvailablePrinterCountries = "AvailablePrinterCountries";
        /// <summary>
        /// <para>XMLタグ：書式</para>
        /// <para>TAG: Format</para>
        /// </summary>
        private const string TAG_Format = "Format";
        /// <summary>
        /// <para>XMLタグ：埋め方向と埋め文字</para>
        /// <para>TAG: Filling Direction</para>
        /// </summary>
        private const string TAG_Filling = "Filling";
        #endregion

        #region 変数
        /// <summary>
        /// <para>対応している国の状況</para>
        /// </summary>
        private string[] mAvailablePrinterCountries;
        /// <summary>
        /// <para>書式</para>
        /// </summary>
        private string mFormat;
        /// <summary>
        /// <para>埋め方向と埋め文字</para>
        /// </summary>
        private string mFilling;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// <para>コンストラクタ</para>
        /// </summary>
        public InputDeviceDateStandardFormatInfo()
        {
            // The defaults are no countries, an empty format, and zero-filled right alignment. The
            // filling is stored by enum name so that the Filling property converts it the same way
            // as text read from XML.
            this.mAvailablePrinterCountries = 
				new string[0];
			this.mFormat = string.Empty;
			this.mFilling = FillingTypes.AlignRightWithZero.ToString();
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// <para>対応している国の状況（読み取り専用）</para>
        /// </summary>
        public PrinterCountryType[] AvailablePrinterCountries
        {
            get
            {
                // A new array is built on each get, so callers can change it without affecting
                // this object. Country names are converted in stored order, one element per name.
                int countryLength = this.mAvailablePrinterCountries.Length;
                PrinterCountryType[] countries = new PrinterCountryType[countryLength];
                for ( int index=0 ; index < countryLength ; index ++)
                {
                    countries[index] =
                        PrinterInfo.GetPrinterCountry(this.mAvailablePrinterCountries[index]);
                }

                return countries;
            }
        }
        /// <summary>
        /// <para>書式</para>
        /// </summary>
        public string Format
        {
            get { return this.mFormat; }
        }
        /// <summary>
        /// <para>埋め方向と埋め文字</para>
        /// </summary>
        public FillingTypes Filling
        {
            get
            {
                FillingTypes type = InputDeviceDateTimeItemInfo.StringToFillingType(
                    this.mFilling);

                return type;
            }
        }
        #endregion

        #region パブリック スタティック メソッド
        /// <summary>
        /// <para>XMLファイルから読み込む</para>
        /// <para>Read from XML file.</para>
        /// </summary>
        /// <param name="reader">Read content</param>
        /// <returns>日付規格形式情報</returns>
        public static InputDeviceDateStandardFormatInfo Read(XmlReader reader)
        {
            InputDeviceDateStandardFormatInfo dateStandardFormat = new InputDeviceDateStandardFormatInfo();

            // When the reader is not already on the start tag, it moves to the first matching
            // descendant. If none is found, ReadStartElement below throws XmlException.
            if (!reader.IsStartElement(TAG_DateStandardFormat))
            {
                reader.ReadToDescendant(TAG_DateStandardFormat);
            }

            // The attribute is a list separated by '|'. When it is missing or empty the default
            // empty list stays. Split keeps empty pieces, so 'X||Y' yields three names with an
            // empty middle one.
            string availablePrinterCountriesValue =
                reader.GetAttribute(TAG_Attribute_AvailablePrinterCountries);

            if (!string.IsNullOrEmpty(availablePrinterCountriesValue))
            {
                dateStandardFormat.mAvailablePrinterCountries =
                    availablePrinterCountriesValue.Split('|');
            }

            reader.ReadStartElement(TAG_DateStandardFormat);
            // MoveToContent skips whitespace and comments before each test, and the loop ends on
            // this element's own end tag. Format and Filling are read whole, and the reader is
            // left on the following node. Any other node is stepped over one Read at a time.
            while (reader.MoveToContent() != XmlNodeType.EndElement || reader.Name != TAG_DateStandardFormat)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_Format:
                            // A later Format element replaces an earlier one.
                            dateStandardFormat.mFormat = reader.ReadElementContentAsString();
                            break;
                        case TAG_Filling:
                            dateStandardFormat.mFilling = reader.ReadElementContentAsString();
                            break;
                        default:
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }

                // Reaching end of input ends the loop, so a document cut off before the closing
                // tag does not keep it spinning.
                if (reader.EOF)
                {
                    break;
                }
            }
            // Consumes the closing tag so the caller's reader sits just after this element.
            reader.ReadEndElement();
            return dateStandardFormat;
        }
        #endregion
    }
}
