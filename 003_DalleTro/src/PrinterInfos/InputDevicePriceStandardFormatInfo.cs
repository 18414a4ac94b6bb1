/*
 * Describes one price standard format: currency symbol position, digit grouping and the number of
 * decimal places. An instance is built either from explicit values or by reading a
 * PriceStandardFormat XML element. The symbol position is kept as an enum name string and mapped
 * back to CurrencySymbolPositionTypes on access. Equals and GetHashCode work on the three stored
 * values, so two formats holding the same values compare equal and hash alike.
 */
using System;
using System.Xml;
using System.Drawing;


namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// <para>価格規格形式情報クラス</para>
    /// </summary>
    public class InputDevicePriceStandardFormatInfo
    {
        #region 定数
        /// <summary>
        /// <para>XMLタグ：価格規格形式タグ名</para>
        /// <para>TAG: Tag Name of Price Standard Format</para>
        /// </summary>
        public const string TAG_PriceStandardFormat = "PriceStandardFormat";
        /// <summary>
        /// <para>XMLタグ：通貨記号位置</para>
        /// <para>TAG: Currency Symbol Position</para>
        /// </summary>
        private const string TAG_CurrencySymbolPosition = "CurrencySymbolPosition";
        /// <summary>
        /// <para>XMLタグ：位取りを行う</para>
        /// <para>TAG: Digit Grouping</para>
        /// </summary>
        private const string TAG_DigitGrouping = "DigitGrouping";
        /// <summary>
        /// <para>XMLタグ：小数点以下の表示桁数</para>
        /// <para>TAG: Decimal Point</para>
        /// </summary>
        private const string TAG_DecimalPoint = "DecimalPoint";
        #endregion

        #region 変数
        /// <summary>
        /// <para>CurrencySymboPositionTypesで指定</para>
        /// </summary>
        private string mCurrencySymbolPosition;
        /// <summary>
        /// <para>位取りを行う</para>
        /// </summary>
        private bool mDigitGrouping;
        /// <summary>
        /// <para>小数以下の桁数</para>
        /// </summary>
        private int mDecimalPoint;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// <para>コンストラクタ</para>
        /// </summary>
        public InputDevicePriceStandardFormatInfo()
        {
            // The defaults are an empty symbol position, which the property reports as NoSymbol,
            // no grouping, and zero decimal places.
            this.mCurrencySymbolPosition = string.Empty;
        }
        /// <summary>
        /// <para>コンストラクタ</para>
        /// </summary>
        /// <param name="currencySymbolPosition">通貨記号位置(Currency symbol position)</param>
        /// <param name="digitGrouping">位取りを行う(Digits are fixed)</param>
        /// <param name="decimalPoint">小数点以下の表示桁数(Number of decimal places)</param>
        public InputDevicePriceStandardFormatInfo(
            CurrencySymbolPositionTypes currencySymbolPosition, bool digitGrouping, int decimalPoint)
        {
            // Storing the enum name keeps this constructor and Read on the same string form that
            // the property and Equals compare.
            this.mCurrencySymbolPosition = currencySymbolPosition.ToString();
            this.mDigitGrouping = digitGrouping;
            this.mDecimalPoint = decimalPoint;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// <para>CurrencySymboPositionTypesで指定</para>
        /// <para>Currency symbol position code</para>
        /// </summary>
        public CurrencySymbolPositionTypes CurrencySymbolPosition
        {
            get
            {
                CurrencySymbolPositionTypes type;

                // Only the exact names NoSymbol, Prefix and Suffix are recognized, and the match
                // is case-sensitive. Any other text, including the empty default or 'prefix' in
                // lower case, falls back to NoSymbol.
                if (this.mCurrencySymbolPosition == CurrencySymbolPositionTypes.NoSymbol.ToString())
                {
                    type = CurrencySymbolPositionTypes.NoSymbol;
                }
                else if (this.mCurrencySymbolPosition == CurrencySymbolPositionTypes.Prefix.ToString())
                {
                    type = CurrencySymbolPositionTypes.Prefix;
                }
                else if (this.mCurrencySymbolPosition == CurrencySymbolPositionTypes.Suffix.ToString())
                {
                    type = CurrencySymbolPositionTypes.Suffix;
                }
                else
                {
                    type = CurrencySymbolPositionTypes.NoSymbol;
                }

                return type;
            }
        }
        /// <summary>
        /// <para>位取りを行う</para>
        /// <para>Fixed digit</para>
        /// </summary>
        public bool DigitGrouping
        {
            get { return this.mDigitGrouping; }
        }
        /// <summary>
        /// <para>小数以下の桁数</para>
        /// <para>Decimal number of places</para>
        /// </summary>
        public int DecimalPoint
        {
            get { return this.mDecimalPoint; }
        }
        #endregion

        #region パブリック メソッド
        /// <summary>
        /// <para>インスタンスの値が同じかどうか</para>
        /// <para>Whether the value of the instance is the same.</para>
        /// </summary>
        /// <param name="obj">比較対象(Comparison target)</param>
        /// <returns>判定結果(Judgment result)</returns>
        public override bool Equals(object obj)
        {
            bool flag;

            // Null or any other type gives false. The raw stored string is compared rather than
            // the mapped enum, so an unknown position string and 'NoSymbol' are unequal even
            // though both report NoSymbol.
            if (obj is InputDevicePriceStandardFormatInfo)
            {
                InputDevicePriceStandardFormatInfo sObj = (InputDevicePriceStandardFormatInfo)obj;

                flag = true;
                flag = flag && (sObj.mCurrencySymbolPosition == this.mCurrencySymbolPosition);
                flag = flag && (sObj.mDigitGrouping == this.mDigitGrouping);
                flag = flag && (sObj.mDecimalPoint == this.mDecimalPoint);
            }
            else
            {
                flag = false;
            }

            return flag;
        }
        /// <summary>
        /// <para>オブジェクトのハッシュ値</para>
        /// <para>Hash value of the object</para>
        /// </summary>
        /// <returns>ハッシュ値(hash value)</returns>
        public override int GetHashCode()
        {
            int iHashCode = 0;

            // The hash puts the decimal places in the low bits, sets one bit by shifting 16 left
            // by the symbol position value, and adds 0x100 for grouping. For example, 2 decimal
            // places, a position whose underlying value is 1, and grouping give 2 | 32 | 256 =
            // 290. Objects that are equal share stored strings, so they map to the same position
            // and hash alike.
            iHashCode = this.DecimalPoint;
            iHashCode |= 16 << (int)this.CurrencySymbolPosition;

            if ( this.DigitGrouping )
            {
                iHashCode |= 0x100;
            }

            return iHashCode;
        }
        #endregion

        #region パブリック スタティック メソッド
        /// <summary>
        /// <para>XMLファイルから読み込む</para>
        /// <para>Read from XML file.</para>
        /// </summary>
        /// <param name="reader">Read content</param>
        /// <returns>価格規格形式情報</returns>
        public static InputDevicePriceStandardFormatInfo Read(XmlReader reader)
        {
            InputDevicePriceStandardFormatInfo priceStandardFormat = new InputDevicePriceStandardFormatInfo();
            if (!reader.IsStartElement(TAG_PriceStandardFormat))
            {
                reader.ReadToDescendant(TAG_PriceStandardFormat);
            }
            // An empty <PriceStandardFormat/> has no end tag. It is consumed by ReadStartElement
            // alone and the defaults are returned, because the loop below would otherwise look for
            // a closing tag that is not there.
            if (reader.IsEmptyElement)
            {
                reader.ReadStartElement(TAG_PriceStandardFormat);
                return priceStandardFormat;
            }
            reader.ReadStartElement(TAG_PriceStandardFormat);
            // This loop does not call MoveToContent, so whitespace and comment nodes are stepped
            // over one at a time by the else branch.
            while (reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_PriceStandardFormat)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_CurrencySymbolPosition:
                            priceStandardFormat.mCurrencySymbolPosition = reader.ReadElementContentAsString();
                            break;
                        case TAG_DigitGrouping:
                            // ReadElementContentAsBoolean accepts the XML Schema forms true,
                            // false, 1 and 0. Other text throws, and so does a non-integer
                            // DecimalPoint on the next case.
                            priceStandardFormat.mDigitGrouping = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_DecimalPoint:
                            priceStandardFormat.mDecimalPoint = reader.ReadElementContentAsInt();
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

                // End of input stops the loop before ReadEndElement is attempted.
                if (reader.EOF)
                {
                    break;
                }
            }
            // Consumes the closing tag, leaving the caller's reader after this element.
            reader.ReadEndElement();
            return priceStandardFormat;
        }
        #endregion
    }
}
