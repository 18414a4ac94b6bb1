/*
 * Describes one regular (predefined) sheet, read from a RegularSheet XML element. The data is an
 * ID, a localized name, a sheet type, an optional label sub-type, an optional non-separator flag,
 * overall height, four section heights, width, and a no-sensor flag. The sheet type and label
 * sub-type are kept as text and converted through PrinterSheetInfo when read. For the two optional
 * items, separate flags record whether the XML gave them at all. A self-closing RegularSheet
 * returns every default.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// プリンタ定形シート情報クラス
    /// </summary>
    public class PrinterRegularSheetInfo
    {
        #region 定数

        /// <summary>プリンタ定形シート要素名</summary>
        public const string TAG_RegularSheet = "RegularSheet";

        /// <summary>ID要素名</summary>
        private const string TAG_Id = "ID";

        /// <summary>名称要素名</summary>
        private const string TAG_Name = "Name";

        /// <summary>シート種別要素名</summary>
        private const string TAG_SheetType = "SheetType";

        /// <summary>ラベルシート種別要素名</summary>
        private const string TAG_LabelSubType = "LabelSubType";

        /// <summary>無刻印判定要素名</summary>
        private const string TAG_NonSeparatorLabel = "NonSeparatorLabel";

        /// <summary>シート全高要素名</summary>
        private const string TAG_Height = "Height";

        /// <summary>横0要素名</summary>
        private const string TAG_Section1Height = "Section1Height";

        /// <summary>横1要素名</summary>
        private const string TAG_Section2Height = "Section2Height";

        /// <summary>横2要素名</summary>
        private const string TAG_Section3Height = "Section3Height";

        /// <summary>横3要素名</summary>
        private const string TAG_Section4Height = "Section4Height";

        /// <summary>シート全幅要素名</summary>
        private const string TAG_Width = "Width";

        /// <summary>定形マーク無し判定要素名</summary>
        private const string TAG_SheetTypeNotSensor = "SheetTypeNotSensor";

        #endregion

        #region メンバ変数

        /// <summary>ID</summary>
        private string mId;

        /// <summary>名称</summary>
        private string mName;

        /// <summary>シート種別</summary>
        private string mSheetType;

        /// <summary>ラベルシート種別指定フラグ</summary>
        private bool mIsSpecifiedLabelSubType;

        /// <summary>ラベルシート種別</summary>
        private string mLabelSubType;

        /// <summary>無刻印指定フラグ</summary>
        private bool mIsSpecifiedNonSeparatorLabel;

        /// <summary>無刻印設定有無</summary>
        private bool mNonSeparatorLabel;

        /// <summary>シート全高</summary>
        private decimal mHeight;

        /// <summary>横0シート高</summary>
        private decimal mSection1Height;

        /// <summary>横1シート高</summary>
        private decimal mSection2Height;

        /// <summary>横2シート高</summary>
        private decimal mSection3Height;

        /// <summary>横3シート高</summary>
        private decimal mSection4Height;

        /// <summary>シート全幅</summary>
        private decimal mWidth;

        /// <summary>シート種別センサー非搭載有無</summary>
		private bool mSheetTypeNotSensor;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PrinterRegularSheetInfo()
        {
            // Strings start empty. The bool and decimal fields keep their zero values, so any
            // missing size reads as 0 and both "specified" flags as false.
            mId = String.Empty;
            mName = String.Empty;
            mSheetType = String.Empty;
            mLabelSubType = String.Empty;

            // 定形シート情報が存在しない場合、定形マーク無しとして処理を行う
            mSheetTypeNotSensor = true;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// ID
        /// </summary>
        public string Id
        {
            get
            {
                return mId;
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get
            {
                return mName;
            }
        }

        /// <summary>
        /// シート種別
        /// </summary>
        public SheetTypes SheetType
        {
            get
            {
                // Conversion happens on every get, so the stored text, empty by default, is only
                // interpreted by PrinterSheetInfo.ToSheetType at this point.
                return PrinterSheetInfo.ToSheetType(mSheetType);
            }
        }

        /// <summary>
        /// ラベルシート種別指定フラグ
        /// </summary>
        public bool IsSpecifiedLabelSubType
        {
            get
            {
                // Lets callers tell "no LabelSubType element" apart from an element whose text
                // converts to some value, since mLabelSubType alone is empty in the first case.
                return mIsSpecifiedLabelSubType;
            }
        }

        /// <summary>
        /// ラベルシート種別
        /// </summary>
        public LabelSubTypes LabelSubType
        {
            get
            {
                return PrinterSheetInfo.ToLabelSubType(mLabelSubType);
            }
        }

        /// <summary>
        /// 無刻印指定フラグ
        /// </summary>
        public bool IsSpecifiedNonSeparatorLabel
        {
            get
            {
                // Needed because NonSeparatorLabel returns false both when the element is absent
                // and when it holds false.
                return mIsSpecifiedNonSeparatorLabel;
            }
        }

        /// <summary>
        /// 無刻印設定有無
        /// </summary>
        public bool NonSeparatorLabel
        {
            get
            {
                return mNonSeparatorLabel;
            }
        }

        /// <summary>
        /// シート全高
        /// </summary>
        public decimal Height
        {
            get
            {
                return mHeight;
            }
        }

        /// <summary>
        /// 横0シート高
        /// </summary>
        public decimal Section1Height
        {
            get
            {
                return mSection1Height;
            }
        }

        /// <summary>
        /// 横1シート高
        /// </summary>
        public decimal Section2Height
        {
            get
            {
                return mSection2Height;
            }
        }

        /// <summary>
        /// 横2シート高
        /// </summary>
        public decimal Section3Height
        {
            get
            {
                return mSection3Height;
            }
        }

        /// <summary>
        /// 横3シート高
        /// </summary>
        public decimal Section4Height
        {
            get
            {
                return mSection4Height;
            }
        }

        /// <summary>
        /// シート全幅
        /// </summary>
        public decimal Width
        {
            get
            {
                return mWidth;
            }
        }

        /// <summary>
        /// シート種別センサー非搭載有無
        /// </summary>
        public bool SheetTypeNotSensor
        {
            get
            {
                return mSheetTypeNotSensor;
            }
        }

        #endregion

        #region パブリック メソッド

        /// <summary>
        /// XMLよりプリンタ定形シート情報を読み込みます。
        /// </summary>
        /// <param name="reader">読み込み対象のデータ</param>
        /// <returns>プリンタ定形シート情報</returns>
        public static PrinterRegularSheetInfo Read(XmlReader reader)
        {
            PrinterRegularSheetInfo info = new PrinterRegularSheetInfo();

            // When not already on the element, searches descendants for it.
            if (!reader.IsStartElement(TAG_RegularSheet))
            {
                reader.ReadToDescendant(TAG_RegularSheet);
            }
            // For a self-closing <RegularSheet/>, Read steps past it, because there is no end tag
            // for ReadEndElement. If the element was not found, this test fails and
            // ReadStartElement below throws.
            if (reader.IsStartElement(TAG_RegularSheet) && reader.IsEmptyElement)
            {
                reader.Read();
                return info;
            }
            reader.ReadStartElement(TAG_RegularSheet);

            // Reads children until </RegularSheet> or end of input; each branch advances the
            // reader.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_RegularSheet) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_Id:
                            info.mId = reader.ReadElementContentAsString();
                            break;
                        case TAG_Name:
                            // The name is read through PrinterInfo.ReadElementContentAsLanguage
                            // rather than as plain element text.
                            info.mName = PrinterInfo.ReadElementContentAsLanguage(reader);
                            break;
                        case TAG_SheetType:
                            info.mSheetType = reader.ReadElementContentAsString();
                            break;
                        case TAG_LabelSubType:
                            info.mLabelSubType = reader.ReadElementContentAsString();
                            // The flag is set only after the read succeeds. If the read throws,
                            // the flag stays false.
                            info.mIsSpecifiedLabelSubType = true;
                            break;
                        case TAG_NonSeparatorLabel:
                            // ReadElementContentAsBoolean accepts the XML boolean forms "true",
                            // "false", "1" and "0"; other text throws.
                            info.mNonSeparatorLabel = reader.ReadElementContentAsBoolean();
                            info.mIsSpecifiedNonSeparatorLabel = true;
                            break;
                        case TAG_Height:
                            info.mHeight = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_Section1Height:
                            info.mSection1Height = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_Section2Height:
                            info.mSection2Height = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_Section3Height:
                            info.mSection3Height = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_Section4Height:
                            info.mSection4Height = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_Width:
                            info.mWidth = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_SheetTypeNotSensor:
                            // An explicit element replaces the constructor's true, for example
                            // <SheetTypeNotSensor>false</SheetTypeNotSensor>.
                            info.mSheetTypeNotSensor = reader.ReadElementContentAsBoolean();
                            break;
                        default:
                            // Unknown nodes are passed one node at a time and leave all fields
                            // unchanged.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            // Consumes </RegularSheet> so the caller resumes at the next sibling.
            reader.ReadEndElement();
            return info;
        }

        #endregion
    }
}
