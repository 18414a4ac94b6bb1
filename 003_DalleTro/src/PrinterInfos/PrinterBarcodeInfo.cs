/*
 * Describes what one barcode type on a printer allows, as read from a Barcode element of the
 * printer's XML description. That covers its type and check-digit scheme, the width ratios it
 * accepts, the bar, space, height and zoom limits, the permitted byte ranges and the start and
 * stop characters. Read fills a new object from child elements, and the properties then expose the
 * values, handing out read-only views of the lists. Type and check digit are stored as text and
 * converted on every access through name lookups built once per process from the enums' standard
 * values. The range and start/stop methods check user input against the loaded limits.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;

namespace DalleTro.PrinterInfos {
    public class PrinterBarcodeInfo {
        public const string TAG_Barcode = "Barcode";
        private const string TAG_Name = "Name";
        private const string TAG_Type = "Type";
        private const string TAG_CheckDigit = "CheckDigit";
        private const string TAG_IsAvailableRatio1_2 = "IsAvailableRatio1_2";
        private const string TAG_IsAvailableRatio1_3 = "IsAvailableRatio1_3";
        private const string TAG_IsAvailableRatio2_5 = "IsAvailableRatio2_5";
        private const string TAG_IsAvailableRatioAny = "IsAvailableRatioAny";
        private const string TAG_NarrowSpaceMax = "NarrowSpaceMax";
        private const string TAG_WideSpaceMax = "WideSpaceMax";
        private const string TAG_NarrowBarMax = "NarrowBarMax";
        private const string TAG_WideBarMax = "WideBarMax";
        private const string TAG_HeightMax = "HeightMax";
        private const string TAG_ZoomMin = "ZoomMin";
        private const string TAG_ZoomMax = "ZoomMax";
        private const string TAG_FixedAI = "FixedAI";
        private const string TAG_IsAvailableStartChar = "IsAvailableStartChar";
        private const string TAG_StartChar = "StartChar";
        private const string TAG_IsAvailableStopChar = "IsAvailableStopChar";
        private const string TAG_StopChar = "StopChar";
        private const string TAG_IsEnableUseScalarbleFontForOcr = "IsEnableUseScalarbleFontForOcr";

        private string mName;                    // 条)ード名称
        private string mType;                    // 条)ードタイプ
        private string mCheckDigit;              // チェックデジット方式
        private bool mIsAvailableRatio1_2;      // リ)オ""1:2"可能フラグ
        private bool mIsAvailableRatio1_3;      // リ)オ""1:3"可能フラグ
        private bool mIsAvailableRatio2_5;      // リ)オ""2:5"可能フラグ
        private bool mIsAvailableRatioAny;      // リ)オ""任意"可能フラグ
        private int mNarrowSpaceMax;               // 細スペ"":""の最大域
        private int mWideSpaceMax;                // 太スペ"":""の最大域
        private int mNarrowBarMax;                // 細バー"":""の最大域
        private int mWideBarMax;                 // 太バー"":""の最大域
        private int mHeightMax;                  // )ード高""の最大値
        private int mZoomMin;                     // 倍率の最小値
        private int mZoomMax;                     // 倍率の最大値
        private string mFixedAI;                 // 固定AI
        /// <summary>
        /// Two separate range lists, filled from CharRange and CharRange2 elements. An empty list
        /// places no restriction in the matching IsInCharRange method.
        /// </summary>
        private List<PrinterCharRangeInfo> mCharRanges;      // 入力可能文字コード範囲定義
        private List<PrinterCharRangeInfo> mCharRanges2;      // 入力可能文字コード範囲定義
        private bool mIsAvailableStartChar;             // Startチャ)クター入力可能フラグ
        /// <summary>
        /// Each StartChar element adds one entry. If start characters are allowed and the list is
        /// empty, IsValidStartChar accepts any value.
        /// </summary>
        private List<string> mStartChars;                   // Startチャ)クター
        private bool mIsAvailableStopChar;              // Stopチャ)クター入力可能フラグ
        private List<string> mStopChars;                    // Stopチャ)クター
        private bool mIsEnableUseScalarbleFontForOcr;           // 拡大縮小可能フォントで)OCRデータ)印字する / FALSE:OCR)定フォントで)印字する

        /// <summary>
        /// Shared lookups from enum member name to value, built on first use and then kept. They
        /// stay null if the enum's converter gives no standard values, and the conversions then
        /// return their defaults.
        /// </summary>
        private static Dictionary<string, BarcodeTypes> mBarcodeTypes;
        private static Dictionary<string, CheckDigitTypes> mCheckDigitTypes;

        /// <summary>
        /// Numeric limits and flags start at zero or false, except the scalable-font OCR flag,
        /// which starts true so a description that omits that element keeps it enabled.
        /// </summary>
        public PrinterBarcodeInfo() {
            this.mName = string.Empty;
            this.mType = string.Empty;
            this.mCheckDigit = string.Empty;
            this.mFixedAI = string.Empty;
            this.mCharRanges = new List<PrinterCharRangeInfo>();
            this.mCharRanges2 = new List<PrinterCharRangeInfo>();
            this.mStartChars = new List<string>();
            this.mStopChars = new List<string>();
            this.mIsEnableUseScalarbleFontForOcr = true;
        }

        public string Name {
            get { return this.mName; }
        }

        /// <summary>
        /// Converted on every get. A type string the enum does not contain, including the empty
        /// string left when the XML has no Type element, maps to JAN13.
        /// </summary>
        public BarcodeTypes Type {
            get { return PrinterBarcodeInfo.StringToBarcodeType(this.mType); }
        }

        /// <summary>
        /// An empty or unrecognized check-digit string gives CheckDigitTypes.None.
        /// </summary>
        public CheckDigitTypes CheckDigit {
            get { return PrinterBarcodeInfo.StringToCheckDigitType(this.mCheckDigit); }
        }

        public bool IsAvailableRatio1_2 {
            get { return this.mIsAvailableRatio1_2; }
        }

        public bool IsAvailableRatio1_3 {
            get { return this.mIsAvailableRatio1_3; }
        }

        public bool IsAvailableRatio2_5 {
            get { return this.mIsAvailableRatio2_5; }
        }

        public bool IsAvailableRatioAny {
            get { return this.mIsAvailableRatioAny; }
        }

        public int NarrowSpaceMax {
            get { return this.mNarrowSpaceMax; }
        }

        public int WideSpaceMax {
            get { return this.mWideSpaceMax; }
        }

        public int NarrowBarMax {
            get { return this.mNarrowBarMax; }
        }

        public int WideBarMax {
            get { return this.mWideBarMax; }
        }

        public int HeightMax {
            get { return this.mHeightMax; }
        }

        public int ZoomMin {
            get { return this.mZoomMin; }
        }

        public int ZoomMax {
            get { return this.mZoomMax; }
        }

        public string FixedAI {
            get { return this.mFixedAI; }
        }

        /// <summary>
        /// AsReadOnly wraps the internal list, so callers cannot add or remove ranges through this
        /// property.
        /// </summary>
        public IList<PrinterCharRangeInfo> CharRanges {
            get { return this.mCharRanges.AsReadOnly(); }
        }

        public IList<PrinterCharRangeInfo> CharRanges2 {
            get { return this.mCharRanges2.AsReadOnly(); }
        }

        public bool IsAvailableStartChar {
            get { return this.mIsAvailableStartChar; }
        }

        public IList<string> StartChars {
            get { return this.mStartChars.AsReadOnly();}
        }

        public bool IsAvailableStopChar {
            get { return this.mIsAvailableStopChar; }
        }

        public IList<string> StopChars {
            get { return this.mStopChars.AsReadOnly();}
        }

        public bool IsEnableUseScalarbleFontForOcr {
            get { return this.mIsEnableUseScalarbleFontForOcr; }
        }

        /// <summary>
        /// Returns true when every byte lies inside at least one range of the first list, with both
        /// bounds inclusive, or when that list is empty. For example, with ranges 48–57 and 65–90,
        /// the bytes 49 and 66 pass, and 97 fails and ends the scan. An empty byte array passes.
        /// </summary>
        public bool IsInCharRange(byte[] chars, Encoding encoding) {
            bool result = true;
            if (this.mCharRanges.Count > 0) {
                foreach (byte code in chars) {
                    bool valid = false;
                    foreach (PrinterCharRangeInfo info in this.mCharRanges) {
                        if (info.Min <= code && code <= info.Max) {
                            valid = true;
                            break;
                        }
                    }
                    if (!valid) {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same check as IsInCharRange, against the second list filled from CharRange2 elements.
        /// </summary>
        public bool IsInCharRange2(byte[] chars, Encoding encoding) {
            bool result = true;

            if (this.mCharRanges2.Count > 0) {
                foreach (byte code in chars) {
                    bool valid = false;
                    foreach (PrinterCharRangeInfo info in this.mCharRanges2) {
                        if (info.Min <= code && code <= info.Max) {
                            valid = true;
                            break;
                        }
                    }

                    if (!valid) {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Null or empty input always passes. Otherwise the printer must allow start characters: if
        /// it lists none, any value passes; if it lists some, the input must equal one of them
        /// exactly, ordinal and case-sensitive. For example, if start characters are allowed with
        /// the list A and B, "A" passes and "a" fails. If they are not allowed, any non-empty value
        /// fails.
        /// </summary>
        public bool IsValidStartChar(string startChar) {
            bool result;
            if (string.IsNullOrEmpty(startChar)) {
                result = true;
            }
            else {
                if (this.mIsAvailableStartChar == true) {
                    if (mStartChars.Count > 0) {
                        result = false;
                        foreach (string valid in mStartChars) {
                            if (startChar == valid) {
                                result = true;
                                break;
                            }
                        }
                    }
                    else {
                        result = true;
                    }
                }
                else {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Applies the same rules as IsValidStartChar, using the stop flag and the stop list.
        /// </summary>
        public bool IsValidStopChar(string stopChar) {
            bool result;
            if (string.IsNullOrEmpty(stopChar)) {
                result = true;
            }
            else {
                if (this.mIsAvailableStopChar == true) {
                    if (mStopChars.Count > 0) {
                        result = false;
                        foreach (string valid in mStopChars) {
                            if (stopChar == valid) {
                                result = true;
                                break;
                            }
                        }
                    }
                    else {
                        result = true;
                    }
                }
                else {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads one Barcode element into a new object. Repeated CharRange, CharRange2, StartChar
        /// and StopChar elements accumulate in their lists. A repeated single-value element
        /// overwrites the earlier value.
        /// </summary>
        public static PrinterBarcodeInfo Read(XmlReader reader) {
            PrinterBarcodeInfo retValue = new PrinterBarcodeInfo();

            // If the reader is not already on a Barcode start tag, it moves to the first Barcode
            // below the current node. If there is none, ReadStartElement throws.
            if (!reader.IsStartElement(TAG_Barcode)) {
                reader.ReadToDescendant(TAG_Barcode);
            }
            reader.ReadStartElement(TAG_Barcode);
            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_Barcode) && reader.EOF == false) {
                if (reader.IsStartElement()) {
                    switch (reader.Name) {
                        case TAG_Name:
                            // Unlike the other text elements, the name is read through
                            // PrinterInfo.ReadElementContentAsLanguage.
                            retValue.mName = PrinterInfo.ReadElementContentAsLanguage(reader);
                            break;
                        case TAG_Type:
                            // Type and check digit stay as raw strings here. Conversion happens in
                            // the Type and CheckDigit properties.
                            retValue.mType = reader.ReadElementContentAsString();
                            break;
                        case TAG_CheckDigit:
                            retValue.mCheckDigit = reader.ReadElementContentAsString();
                            break;
                        case TAG_IsAvailableRatio1_2:
                            retValue.mIsAvailableRatio1_2 = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsAvailableRatio1_3:
                            retValue.mIsAvailableRatio1_3 = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsAvailableRatio2_5:
                            retValue.mIsAvailableRatio2_5 = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsAvailableRatioAny:
                            retValue.mIsAvailableRatioAny = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_NarrowSpaceMax:
                            retValue.mNarrowSpaceMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_WideSpaceMax:
                            retValue.mWideSpaceMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_NarrowBarMax:
                            retValue.mNarrowBarMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_WideBarMax:
                            retValue.mWideBarMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_HeightMax:
                            retValue.mHeightMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_ZoomMin:
                            retValue.mZoomMin = reader.ReadElementContentAsInt();
                            break;
                        case TAG_ZoomMax:
                            retValue.mZoomMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_FixedAI:
                            retValue.mFixedAI = reader.ReadElementContentAsString();
                            break;
                        case "CharRange":
                            // The range reader is told which list the element belongs to. The loop
                            // relies on that reader moving past the element, or it would see the
                            // same node again.
                            retValue.mCharRanges.Add(PrinterCharRangeInfo.Read(reader,PrinterCharRangeInfo.CharRangeType.CharRange1));
                            break;
                        case "CharRange2":
                            retValue.mCharRanges2.Add(PrinterCharRangeInfo.Read(reader, PrinterCharRangeInfo.CharRangeType.CharRange2));
                            break;
                        case TAG_IsAvailableStartChar:
                            retValue.mIsAvailableStartChar = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_StartChar:
                            retValue.mStartChars.Add(reader.ReadElementContentAsString());
                            break;
                        case TAG_IsAvailableStopChar:
                            retValue.mIsAvailableStopChar = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_StopChar:
                            retValue.mStopChars.Add(reader.ReadElementContentAsString());
                            break;
                        case TAG_IsEnableUseScalarbleFontForOcr:
                            retValue.mIsEnableUseScalarbleFontForOcr = reader.ReadElementContentAsBoolean();
                            break;
                        default:
                            // Unknown elements are stepped over one node at a time, so their inner
                            // nodes also pass through this loop.
                            reader.Read();
                            break;
                    }
                }
                else {
                    reader.Read();
                }
            }
            // Consumes the closing Barcode tag, so the caller's reader is positioned after this
            // element.
            reader.ReadEndElement();
            return retValue;
        }

        // ***********************************************************************
        //  関数名   :StringToBarcodeType
        //  機能概要 :文字列より対応する条値ードタイプを返す
        //  引   数  :barcodeTypeString
        //  戻り値   :BarcodeTypes
        // ***********************************************************************
        public static BarcodeTypes StringToBarcodeType(string barcodeTypeString) {
            // Builds the name lookup on the first call. A name that is not in it, such as an empty
            // string, returns JAN13.
            PrinterBarcodeInfo.ConstractBarcodeTypes();

            return ((mBarcodeTypes != null && mBarcodeTypes.ContainsKey(barcodeTypeString)) ? mBarcodeTypes[barcodeTypeString] : BarcodeTypes.JAN13);
        }

        // ***********************************************************************
        //  関数名   :StringToCheckDigitType
        //  機能概要 :文字列より対応するチェックデジットタイプを返す
        //  引   数  :checkDigitTypeString
        //  戻り値   :CheckDigitTypes
        // ***********************************************************************
        public static CheckDigitTypes StringToCheckDigitType(string checkDigitTypeString) {
            // Follows the same pattern as StringToBarcodeType. An unmatched name returns
            // CheckDigitTypes.None.
            PrinterBarcodeInfo.ConstractCheckDigitTypes();

            return ((mCheckDigitTypes != null && mCheckDigitTypes.ContainsKey(checkDigitTypeString)) ? mCheckDigitTypes[checkDigitTypeString] : CheckDigitTypes.None);
        }


        // ***********************************************************************
        //  関数名   :ConstractBarcodeTypes
        //  機能概要 :文字列とBarcodeTypesの関係を構築する
        //  引   数  :
        //       なし
        //  戻り値   :
        //       なし
        // ***********************************************************************
        private static void ConstractBarcodeTypes() {
            // After a successful build this returns at once. If the converter gave no standard
            // values, the dictionary stays null and the build is tried again on the next call.
            if (mBarcodeTypes != null)
                return;

            // An enum's TypeConverter lists its declared members as standard values. Each member
            // is keyed by the name ToString gives it, so XML text must match a member name
            // exactly, case included.
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(BarcodeTypes));
            ICollection list = ((converter != null ? converter.GetStandardValues() : null));
            if (list != null) {
                mBarcodeTypes = new Dictionary<string, BarcodeTypes>();
                foreach (object inValue in list) {
                    // The type test ignores any standard value that is not of the enum type.
                    if (inValue is BarcodeTypes) {
                        BarcodeTypes value = (BarcodeTypes)inValue;
                        mBarcodeTypes.Add(value.ToString(), value);
                    }
                }
            }
        }

        // ***********************************************************************
        //  関数名   :ConstractCheckDigitTypes
        //  機能概要 :文字列とCheckDigitTypesの関係を構築する
        //  引   数  :
        //       なし
        //  戻り値   :
        //       なし
        // ***********************************************************************
        private static void ConstractCheckDigitTypes() {
            if (mCheckDigitTypes != null)
                return;

            // Builds the check-digit lookup the same way as the barcode-type lookup.
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(CheckDigitTypes));
            ICollection list = ((converter != null ? converter.GetStandardValues() : null));
            if (list != null) {
                mCheckDigitTypes = new Dictionary<string, CheckDigitTypes>();
                foreach (object inValue in list) {
                    if (inValue is CheckDigitTypes) {
                        CheckDigitTypes value = (CheckDigitTypes)inValue;
                        mCheckDigitTypes.Add(value.ToString(), value);
                    }
                }
            }
        }
    }
}
