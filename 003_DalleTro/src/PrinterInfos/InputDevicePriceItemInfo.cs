/*
 * Reads the price-item section of the printer information XML into a set of capabilities: a field
 * length limit, input-format and calculation switches, default currency and separator characters,
 * rounding, zero and negative price switches, and a list of standard formats. Read creates an
 * instance with the constructor's defaults, moves the XmlReader to the PriceItem element, and
 * overwrites a field for each child element it recognizes, handing each standard-format element to
 * InputDevicePriceStandardFormatInfo.Read. After Read returns, the values are reachable only
 * through getters, two of which combine flags and one of which maps stored text onto
 * CurrencySymbolTypes.
 */
using System.Collections.Generic;
using System.Xml;
using DalleTro;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// 看板メモリーリーダーからプリンター情報XMLをリードして使用する入力機プリンター情報（価格印項目情報）
    /// </summary>
    public class InputDevicePriceItemInfo
    {
        #region フィールド

        /// <summary>
        /// 価格印項目情報
        /// </summary>
        public const string TAG_PriceItem = "PriceItem";

        /// <summary>
        /// 処理可能な金額の桁数の最大値
        /// </summary>
        private const string TAG_FieldLengthMax = "FieldLengthMax";

        /// <summary>
        /// 手動入力でのデータ入力フォーマットの設定を可能にするかどうか
        /// </summary>
        private const string TAG_IsAvailableDataTypeInput = "IsAvailableDataTypeInput";

        /// <summary>
        /// 前回印刷の利用でのデータ入力フォーマットの設定を可能にするかどうか
        /// </summary>
        private const string TAG_IsAvailableDataTypeReference = "IsAvailableDataTypeReference";

        /// <summary>
        /// アイテム情報の計算を可能にするかどうか
        /// </summary>
        private const string TAG_IsAvailableCalculation = "IsAvailableCalculation";

        /// <summary>
        /// 計算後の税込みの価格の小数点表示桁数
        /// </summary>
        private const string TAG_IsAvailableCalculationTaxIncludedDecimal = "IsAvailableCalculationTaxIncludedDecimal";

        /// <summary>
        /// 初期通貨記号
        /// </summary>
        private const string TAG_DefaultCurrencySymbol = "DefaultCurrencySymbol";

        /// <summary>
        /// 初期小数点記号
        /// </summary>
        private const string TAG_DefaultDecimalSeparator = "DefaultDecimalSeparator";

        /// <summary>
        /// 初期桁区切り文字
        /// </summary>
        private const string TAG_DefaultGroupSeparator = "DefaultGroupSeparator";

        /// <summary>
        /// 通貨記号の変更・追加の可否
        /// </summary>
        private const string TAG_SymbolType = "SymbolType";

        /// <summary>
        /// 小数点を使用できるか
        /// </summary>
        private const string TAG_IsAvailableDecimalValue = "IsAvailableDecimalValue";

        /// <summary>
        /// 値の計算結果が小数点以下第一位に小数があり端数切り捨てを行う
        /// </summary>
        private const string TAG_IsAvailableCalculationRoundUpFirstDecimalPlaceValue = "IsAvailableCalculationRoundUpFirstDecimalPlace";

        /// <summary>
        /// 値を見せる際に十の位まで四捨五入機能
        /// </summary>
        private const string TAG_IsAvailableRoundPointTensPlace = "IsAvailableRoundPointTensPlace";

        /// <summary>
        /// 値を見せる際に一の位で四捨五入機能
        /// </summary>
        private const string TAG_IsAvailableRoundPointOnesPlace = "IsAvailableRoundPointOnesPlace";

        /// <summary>
        /// 値を見せる際に小数点第一位で四捨五入機能
        /// </summary>
        private const string TAG_IsAvailableRoundPointOnePlaceOfDecimals = "IsAvailableRoundPointOnePlaceOfDecimals";

        /// <summary>
        /// 値を見せる際に小数点第二位で四捨五入機能
        /// </summary>
        private const string TAG_IsAvailableRoundPointTwoPlacesOfDecimals = "IsAvailableRoundPointTwoPlacesOfDecimals";

        /// <summary>
        /// 値を見せる際に小数点第三位で四捨五入機能
        /// </summary>
        private const string TAG_IsAvailableRoundPointThreePlacesOfDecimals = "IsAvailableRoundPointThreePlacesOfDecimals";

        /// <summary>
        /// 価格０でも印刷を可能にする
        /// </summary>
        private const string TAG_IsAvailableZeroPricePrinting = "IsAvailableZeroPricePrinting";

        /// <summary>
        /// マイナス価格を扱うかどうか
        /// </summary>
        private const string TAG_IsAvailableNegativeValue = "IsAvailableNegativeValue";

        /// <summary>
        /// 前回印刷のデーター入力で、初期値フォーマット選択を可能にするかどうか
        /// </summary>
        private const string TAG_IsAvailableSettingsPriceFormatForReference = "IsAvailableSettingsPriceFormatForReference";

        /// <summary>
        /// 前回印刷時のテキストとバーコードが登録されているという情報を使用するかどうか
        /// </summary>
        private const string TAG_IsAvailableReferenceTextAndBarcode = "IsAvailableReferenceTextAndBarcode";
        
        /// <summary>
        /// 処理可能な金額の桁数の最大値
        /// </summary>
		private int mFieldLengthMax;

        /// <summary>
        /// 手動入力でのデータ入力フォーマットの設定を可能にするかどうか
        /// </summary>
		private bool mIsAvailableDataTypeInput;

        /// <summary>
        /// 前回印刷の利用でのデータ入力フォーマットの設定を可能にするかどうか
        /// </summary>
		private bool mIsAvailableDataTypeReference;

        /// <summary>
        /// アイテム情報の計算を可能にするかどうか
        /// </summary>
		private bool mIsAvailableCalculation;

        /// <summary>
        /// 計算後の税込みの価格の小数点表示桁数
        /// </summary>
		private bool mIsAvailableCalculationTaxIncludedDecimal;

        /// <summary>
        /// 初期通貨記号
        /// </summary>
		private string mDefaultCurrencySymbol;

        /// <summary>
        /// 初期小数点記号
        /// </summary>
		private string mDefaultDecimalSeparator;

        /// <summary>
        /// 初期桁区切り文字
        /// </summary>
		private string mDefaultGroupSeparator;

        /// <summary>
        /// 通貨記号の変更・追加の可否
        /// </summary>
		private string mSymbolType;

        /// <summary>
        /// 小数点を使用できるフラグ
        /// </summary>
		private bool mIsAvailableDecimalValue;

        /// <summary>
        /// 値の計算結果が小数点以下第一位に小数があり端数切り捨てを行うフラグ
        /// </summary>
		private bool mIsAvailableCalculationRoundUpFirstDecimalPlaceValue;

        /// <summary>
        /// 値を見せる際に十の位まで四捨五入機能フラグ
        /// </summary>
		private bool mIsAvailableRoundPointTensPlace;

        /// <summary>
        /// 値を見せる際に一の位で四捨五入機能フラグ
        /// </summary>
		private bool mIsAvailableRoundPointOnesPlace;

        /// <summary>
        /// 値を見せる際に少数点第一位で四捨五入機能フラグ
        /// </summary>
		private bool mIsAvailableRoundPointOnePlaceOfDecimals;

        /// <summary>
        /// 値を見せる際に少数点第二位で四捨五入機能フラグ
        /// </summary>
		private bool mIsAvailableRoundPointTwoPlacesOfDecimals;

        /// <summary>
        /// 値を見せる際に少数点第三位で四捨五入機能フラグ
        /// </summary>
		private bool mIsAvailableRoundPointThreePlacesOfDecimals;

        /// <summary>
        /// 価格０でも印刷を可能にするフラグ
        /// </summary>
		private bool mIsAvailableZeroPricePrinting;

        /// <summary>
        /// マイナス価格を扱うかどうか
        /// </summary>
		private bool mIsAvailableNegativeValue;

        /// <summary>
        /// 前回印刷のデータ入力で、初期値フォーマット選択を可能にするかどうか
        /// </summary>
		private bool mIsAvailableSettingsPriceFormatForReference;

        /// <summary>
        /// 前回印刷時のテキストとバーコードが登録されているという情報を使用するかどうか
        /// </summary>
		private bool mIsAvailableReferenceTextAndBarcode;

        /// <summary>
        /// 通貨、桁区切り文字、少数点表示桁数、端数切捨てを標準に
        /// 設定するためのフォーマット編集キー情報リスト
        /// </summary>
		private List<InputDevicePriceStandardFormatInfo> mPriceStandardFormats;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 看板メモリーリーダーからプリンター情報XMLをリードして使用する入力機プリンター情報（価格印項目情報）を生成します
        /// </summary>
        public InputDevicePriceItemInfo()
        {
            // Defaults used when the XML lacks the matching element; the currency literal is a
            // single backslash character.
            mDefaultCurrencySymbol = "\\";
            mDefaultDecimalSeparator = ".";
            mDefaultGroupSeparator = ",";
            // Empty text matches no CurrencySymbolTypes name, so SymbolType reports Fixed until
            // Read stores a value.
            mSymbolType = string.Empty;
            // The list is created here so Read can append to it and PriceStandardFormats can wrap
            // it even when no format element is present.
            mPriceStandardFormats = new List<InputDevicePriceStandardFormatInfo>();
        }

        #endregion
        #region プロパティ

        /// <summary>
        /// 処理可能な金額の桁数の最大値プロパティ
        /// </summary>
        public int FieldLengthMax
        {
            get
            {
                // Stays 0 when the XML has no FieldLengthMax element.
                return this.mFieldLengthMax;
            }
        }

        /// <summary>
        /// 手動入力でのデータ入力フォーマットの設定を可能にするかどうかプロパティ
        /// </summary>
        public bool IsAvailableDataTypeInput
        {
            get
            {
                // Every boolean getter here returns false when Read found no matching element, as
                // the fields are set nowhere else.
                return this.mIsAvailableDataTypeInput;
            }
        }

        /// <summary>
        /// 前回印刷の利用でのデータ入力フォーマットの設定を可能にするかどうかプロパティ
        /// </summary>
        public bool IsAvailableDataTypeReference
        {
            get
            {
                return this.mIsAvailableDataTypeReference;
            }
        }

        /// <summary>
        /// アイテム情報の計算を可能にするかどうかプロパティ
        /// </summary>
        public bool IsAvailableCalculation
        {
            get
            {
                return this.mIsAvailableCalculation;
            }
        }

        /// <summary>
        /// 計算後の税込みの価格の小数点表示桁数プロパティ
        /// </summary>
        public bool IsAvailableCalculationTaxIncludedDecimal
        {
            get
            {
                return this.mIsAvailableCalculationTaxIncludedDecimal;
            }
        }

        /// <summary>
        /// 初期通貨記号プロパティ
        /// </summary>
        public string DefaultCurrencySymbol
        {
            get
            {
                // Returns the text Read stored, or the constructor's backslash default; its length
                // and content are not checked.
                return this.mDefaultCurrencySymbol;
            }
        }

        /// <summary>
        /// 初期小数点記号プロパティ
        /// </summary>
        public string DefaultDecimalSeparator
        {
            get
            {
                // The constructor's "." unless the XML supplies DefaultDecimalSeparator.
                return this.mDefaultDecimalSeparator;
            }
        }

        /// <summary>
        /// 初期桁区切り文字プロパティ
        /// </summary>
        public string DefaultGroupSeparator
        {
            get
            {
                // The constructor's "," unless the XML supplies DefaultGroupSeparator.
                return this.mDefaultGroupSeparator;
            }
        }

        /// <summary>
        /// 通貨記号の変更・追加の可否プロパティ
        /// </summary>
        public CurrencySymbolTypes SymbolType
        {
            get
            {
                // Maps the stored text onto the enum by comparing it with each member's name. The
                // comparison is ordinal and case-sensitive, so "Optional" gives Optional while
                // "optional", empty text or any other text falls back to Fixed.
                CurrencySymbolTypes returnVal;
                if (this.mSymbolType == CurrencySymbolTypes.Fixed.ToString())
                {
                    returnVal = CurrencySymbolTypes.Fixed;

                }
                else if (this.mSymbolType == CurrencySymbolTypes.Optional.ToString())
                {
                    returnVal = CurrencySymbolTypes.Optional;
                }
                else if (this.mSymbolType == CurrencySymbolTypes.ArbitrarilySpecified.ToString())
                {
                    returnVal = CurrencySymbolTypes.ArbitrarilySpecified;
                }
                else
                {
                    // Unrecognized text is treated like Fixed rather than raising an error.
                    returnVal = CurrencySymbolTypes.Fixed;
                }
                return returnVal;
            }
        }

        /// <summary>
        /// 小数点を使用できるフラグプロパティ
        /// </summary>
        public bool IsAvailableDecimalValue
        {
            get
            {
                // This flag also gates the two- and three-place rounding properties below.
                return this.mIsAvailableDecimalValue;
            }
        }

        /// <summary>
        /// 値の計算結果が小数点以下第一位に小数があり端数切り捨てを行うフラグプロパティ
        /// </summary>
        public bool IsAvailableCalculationRoundUpFirstDecimalPlaceValue
        {
            get
            {
                return this.mIsAvailableCalculationRoundUpFirstDecimalPlaceValue;
            }
        }

        /// <summary>
        /// 値を見せる際に十の位まで四捨五入機能フラグプロパティ
        /// </summary>
        public bool IsAvailableRoundPointTensPlace
        {
            get
            {
                return this.mIsAvailableRoundPointTensPlace;
            }
        }

        /// <summary>
        /// 値を見せる際に一の位で四捨五入機能フラグプロパティ
        /// </summary>
        public bool IsAvailableRoundPointOnesPlace
        {
            get
            {
                return this.mIsAvailableRoundPointOnesPlace;
            }
        }

        /// <summary>
        /// 値を見せる際に少数点第一位で四捨五入機能フラグプロパティ
        /// </summary>
        public bool IsAvailableRoundPointOnePlaceOfDecimals
        {
            get
            {
                // Returned as read, without the IsAvailableDecimalValue check that the two- and
                // three-place properties apply.
                return this.mIsAvailableRoundPointOnePlaceOfDecimals;
            }
        }

        /// <summary>
        /// 値を見せる際に少数点第二位で四捨五入機能フラグプロパティ
        /// 少数フラグON and 少数第二位ON
        /// </summary>
        public bool IsAvailableRoundPointTwoPlacesOfDecimals
        {
            get
            {
                // True only when both flags are set: if the XML enables two-place rounding but
                // IsAvailableDecimalValue is false or missing, this returns false.
                return this.mIsAvailableDecimalValue && this.mIsAvailableRoundPointTwoPlacesOfDecimals;
            }
        }

        /// <summary>
        /// 値を見せる際に少数点第三位で四捨五入機能フラグプロパティ
        /// 少数フラグON and 少数第三位ON
        /// </summary>
        public bool IsAvailableRoundPointThreePlacesOfDecimals
        {
            get
            {
                // Same rule as the two-place property: three-place rounding counts only while
                // decimal values are allowed too.
                return this.mIsAvailableDecimalValue && this.mIsAvailableRoundPointThreePlacesOfDecimals;
            }
        }

        /// <summary>
        /// 価格０でも印刷を可能にするフラグプロパティ
        /// </summary>
        public bool IsAvailableZeroPricePrinting
        {
            get
            {
                return this.mIsAvailableZeroPricePrinting;
            }
        }

        /// <summary>
        /// マイナス価格を扱うかどうかプロパティ
        /// </summary>
        public bool IsAvailableNegativeValue
        {
            get
            {
                return this.mIsAvailableNegativeValue;
            }
        }

        /// <summary>
        /// 前回印刷のデーター入力で、初期値フォーマット選択を可能にするかどうかプロパティ
        /// </summary>
        public bool IsAvailableSettingsPriceFormatForReference
        {
            get
            {
                return this.mIsAvailableSettingsPriceFormatForReference;
            }
        }

        /// <summary>
        /// 前回印刷時のテキストとバーコードが登録されているという情報を使用するかどうか
        /// </summary>
        public bool IsAvailableReferenceTextAndBarcode
        {
            get
            {
                return this.mIsAvailableReferenceTextAndBarcode;
            }
        }

        /// <summary>
        /// 通貨、桁区切り文字、小数点表示桁数、端数切捨てを標準に設定するためのフォーマット
        /// 編集キー情報リストプロパティ
        /// </summary>
        public IList<InputDevicePriceStandardFormatInfo> PriceStandardFormats
        {
            get
            {
                // Wraps the internal list so callers cannot add or remove entries; a new wrapper
                // is made per call, but it reflects the list Read filled, in document order.
                return mPriceStandardFormats.AsReadOnly();
            }
        }

        #endregion

        #region メソッド
        /// <summary>
        /// ArgusReader で出力したXMLの価格印項目情報要素部分を読み取ります。
        /// </summary>
        /// <param name="reader">ArgusReader で出力したXMLを読み込むための XmlReader</param>
        /// <returns>価格印項目情報要素</returns>
        public static InputDevicePriceItemInfo Read(XmlReader reader)
        {
            // Starts from the constructor defaults, so every element absent from the XML keeps its
            // default value.
            InputDevicePriceItemInfo returnValue = new InputDevicePriceItemInfo();

            // リーダーが価格印項目情報位置に位置していなかったら位置までリーダーを移動
            if (!reader.IsStartElement(InputDevicePriceItemInfo.TAG_PriceItem))
            {
                // ReadToDescendant searches below the current node for the first PriceItem start
                // tag; if none is found, the ReadStartElement call below throws an XmlException.
                reader.ReadToDescendant(InputDevicePriceItemInfo.TAG_PriceItem);
            }
            // Consumes the PriceItem start tag, leaving the reader on its first child or
            // whitespace node.
            reader.ReadStartElement(InputDevicePriceItemInfo.TAG_PriceItem);

            // Loops until the closing PriceItem tag; the name check keeps end tags of other
            // elements met on the way from stopping the loop.
            while (reader.NodeType != XmlNodeType.EndElement || reader.Name != InputDevicePriceItemInfo.TAG_PriceItem)
            {
                // Stops on a document that ends before the closing tag; the ReadEndElement call
                // after the loop then throws.
                if (reader.EOF)
                {
                    break;
                }

                // Whitespace, comments, text and end tags of stepped-into elements are passed over
                // one node at a time.
                if (reader.NodeType != XmlNodeType.Element)
                {
                    // タグではないのでスキップ
                    reader.Read();
                    // continue goes back to the loop test, which checks again whether the new node
                    // is the closing PriceItem tag.
                    continue;
                }

                //タグ別処理を振り分け
                switch (reader.Name)
                {
                    case InputDevicePriceItemInfo.TAG_FieldLengthMax:
                        // Non-integer content, or a number outside the int range, makes the
                        // conversion throw.
                        returnValue.mFieldLengthMax = reader.ReadElementContentAsInt();
                        break;
                    case InputDevicePriceItemInfo.TAG_IsAvailableDataTypeInput:
                        // Boolean content must be xs:boolean text, that is true, false, 1 or 0;
                        // anything else throws.
                        returnValue.mIsAvailableDataTypeInput = reader.ReadElementContentAsBoolean();
                        break;
                    case InputDevicePriceItemInfo.TAG_IsAvailableDataTypeReference:
                        returnValue.mIsAvailableDataTypeReference = reader.ReadElementContentAsBoolean();
                        break;
                    case InputDevicePriceItemInfo.TAG_IsAvailableCalculation:
                        returnValue.mIsAvailableCalculation = reader.ReadElementContentAsBoolean();
                        break;
                    case InputDevicePriceItemInfo.TAG_IsAvailableCalculationTaxIncludedDecimal:
                        returnValue.mIsAvailableCalculationTaxIncludedDecimal = reader.ReadElementContentAsBoolean();
                        break;
                    case InputDevicePriceItemInfo.TAG_DefaultCurrencySymbol:
                        // Content is taken as-is, so an element with no text stores an empty
                        // string over the constructor default.
                        returnValue.mDefaultCurrencySymbol = reader.ReadElementContentAsString();
                        break;
                    case InputDevicePriceItemInfo.TAG_DefaultDecimalSeparator:
                        returnValue.mDefaultDecimalSeparator = reader.ReadElementContentAsString();
                        break;
                    case InputDevicePriceItemInfo.TAG_DefaultGroupSeparator:
                        returnValue.mDefaultGroupSeparator = reader.ReadElementContentAsString();
                        break;
                    case InputDevicePriceItemInfo.TAG_SymbolType:
                        // Stored as raw text; the SymbolType property turns it into an enum value
                        // when it is read.
                        returnValue.mSymbolType = reader.ReadElementContentAsString();
                        break;
                    case InputDevicePriceItemInfo.TAG_IsAvailableDecimalValue:
                        returnValue.mIsAvailableDecimalValue = reader.ReadElementContentAsBoolean();
                        break;
                    case InputDevicePriceItemInfo.TAG_IsAvailableCalculationRoundUpFirstDecimalPlaceValue:
                        returnValue.mIsAvailableCalculationRoundUpFirstDecimalPlaceValue = reader.ReadElementContentAsBoolean();
                        break;
                    case InputDevicePriceItemInfo.TAG_IsAvailableRoundPointTensPlace:
                        returnValue.mIsAvailableRoundPointTensPlace = reader.ReadElementContentAsBoolean();
                        break;
                    case InputDevicePriceItemInfo.TAG_IsAvailableRoundPointOnesPlace:
                        returnValue.mIsAvailableRoundPointOnesPlace = reader.ReadElementContentAsBoolean();
                        break;
                    case InputDevicePriceItemInfo.TAG_IsAvailableRoundPointOnePlaceOfDecimals:
                        returnValue.mIsAvailableRoundPointOnePlaceOfDecimals = reader.ReadElementContentAsBoolean();
                        break;
                    case InputDevicePriceItemInfo.TAG_IsAvailableRoundPointTwoPlacesOfDecimals:
                        returnValue.mIsAvailableRoundPointTwoPlacesOfDecimals = reader.ReadElementContentAsBoolean();
                        break;
                    case InputDevicePriceItemInfo.TAG_IsAvailableRoundPointThreePlacesOfDecimals:
                        returnValue.mIsAvailableRoundPointThreePlacesOfDecimals = reader.ReadElementContentAsBoolean();
                        break;
                    case InputDevicePriceItemInfo.TAG_IsAvailableZeroPricePrinting:
                        returnValue.mIsAvailableZeroPricePrinting = reader.ReadElementContentAsBoolean();
                        break;
                    case InputDevicePriceItemInfo.TAG_IsAvailableNegativeValue:
                        returnValue.mIsAvailableNegativeValue = reader.ReadElementContentAsBoolean();
                        break;
                    case InputDevicePriceItemInfo.TAG_IsAvailableSettingsPriceFormatForReference:
                        returnValue.mIsAvailableSettingsPriceFormatForReference = reader.ReadElementContentAsBoolean();
                        break;
                    case InputDevicePriceItemInfo.TAG_IsAvailableReferenceTextAndBarcode:
                        returnValue.mIsAvailableReferenceTextAndBarcode = reader.ReadElementContentAsBoolean();
                        break;
                    case (InputDevicePriceStandardFormatInfo.TAG_PriceStandardFormat):
                        // Each PriceStandardFormat element is handed to
                        // InputDevicePriceStandardFormatInfo.Read with the reader on its start
                        // tag, and every result is appended, so repeated elements add entries in
                        // document order.
                        returnValue.mPriceStandardFormats.Add(InputDevicePriceStandardFormatInfo.Read(reader));
                        break;
                    default:
                        // Unknown elements are not skipped as a whole: Read moves one node into
                        // them, so their children are then examined by this same switch, and a
                        // child carrying a known tag name is read as if it sat directly under
                        // PriceItem.
                        reader.Read();
                        break;
                }

            }
            // Consumes the closing PriceItem tag so the caller's reader sits on the node after
            // this section.
            reader.ReadEndElement();

            // The returned object cannot be changed afterwards, as every field is private and
            // exposed only through getters.
            return returnValue;
        }
        #endregion
    }
}
