/*
 * Describes one item of a printer barcode format: its name, length and item type. Instances come
 * either from XML serialization through the public properties or from Read, which walks an
 * XmlReader over one BarcodeFormatItemInfo element. Equals compares the three stored values.
 */
namespace DalleTro.PrinterInfos
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>印字データフォーマットスプリッター情報。</summary>
    public class PrinterBarcodeFormatItemInfo : IEquatable<PrinterBarcodeFormatItemInfo>
    {
        #region メンバー変数

        /// <summary>XML_実データ印字での使用タグ名。</summary>
        [XmlIgnore]
        public const string TAG_BarcodeFormatItemInfo = "BarcodeFormatItemInfo";
        [XmlIgnore]
        private const string TAG_Name = "Name";
        [XmlIgnore]
        private const string TAG_Length = "Length";
        [XmlIgnore]
        private const string TAG_ItemType = "ItemType";

        /// <summary>フォーマットスプリッター種別。</summary>
        [XmlIgnore]
        private BarcodeFormatItemTypes mItemType;

        /// <summary>名前。</summary>
        [XmlIgnore]
        private string mName;

        /// <summary>長さ。</summary>
        [XmlIgnore]
        private int mLength;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// These defaults are what Read returns for any child element the XML omits: an empty name,
        /// length 1 and the Input type.
        /// </summary>
        public PrinterBarcodeFormatItemInfo()
        {
            this.mName = string.Empty;
            this.mLength = 1;
            this.mItemType = BarcodeFormatItemTypes.Input;
        }

        #endregion

        #region IEquatable<PrinterBarcodeFormatItemInfo> メンバー

        /// <summary>オブジェクトが同値かどうかを判定します。</summary>
        public bool Equals(PrinterBarcodeFormatItemInfo other)
        {
            if (other == null)
            {
                return false;
            }
            // Compares the name by ordinal string equality, then the length, then the item type;
            // the first mismatch decides the result.
            var result = true;
            if (result && this.mName != other.mName)
            {
                result = false;
            }
            if (result && this.mLength != other.mLength)
            {
                result = false;
            }
            if (result && this.mItemType != other.mItemType)
            {
                result = false;
            }
            return result;
        }

        #endregion

        #region プロパティ

        /// <summary>フォーマットスプリッター種別。</summary>
        [XmlElement(ElementName = "ItemType")]
        public BarcodeFormatItemTypes ItemType
        {
            get
            {
                return this.mItemType;
            }
            set
            {
                this.mItemType = value;
            }
        }

        [XmlElement(ElementName = "Name")]
        public string Name
        {
            get
            {
                return this.mName;
            }
            set
            {
                this.mName = value;
            }
        }

        [XmlElement(ElementName = "Length")]
        public int Length
        {
            get
            {
                return this.mLength;
            }
            set
            {
                this.mLength = value;
            }
        }

        #endregion

        #region 静的メソッド

        /// <summary>XMLデータを読み込みます。</summary>
        public static PrinterBarcodeFormatItemInfo Read(XmlReader reader)
        {
            var obj = new PrinterBarcodeFormatItemInfo();
            // If the reader is not already on the opening tag, it moves down to the first
            // descendant of that name. ReadStartElement then throws an XmlException if that tag is
            // still not current.
            if (!reader.IsStartElement(TAG_BarcodeFormatItemInfo))
            {
                reader.ReadToDescendant(TAG_BarcodeFormatItemInfo);
            }
            reader.ReadStartElement(TAG_BarcodeFormatItemInfo);
            // Loops until the matching closing tag or the end of input, so the method consumes the
            // whole element, including any unknown children.
            while (reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_BarcodeFormatItemInfo)
            {
                if (reader.EOF)
                {
                    break;
                }
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_Name:
                            obj.mName = PrinterInfo.ReadElementContentAsLanguage(reader);
                            break;

                        case TAG_Length:
                            obj.mLength = reader.ReadElementContentAsInt();
                            break;

                        case TAG_ItemType:
                            // Enum.Parse matches the text to a member name case-sensitively or
                            // accepts a numeric string; an unrecognised value throws
                            // ArgumentException.
                            obj.mItemType = (BarcodeFormatItemTypes)Enum.Parse(typeof(BarcodeFormatItemTypes), reader.ReadElementContentAsString());
                            break;

                        default:
                            // Unknown child elements are skipped together with their whole
                            // subtree, so extra XML does not stop the read.
                            reader.Skip();
                            break;
                    }
                }
                else
                {
                    // Whitespace, comments and other non-element nodes are stepped over one node
                    // at a time.
                    reader.Read();
                }
            }
            // Consumes the closing tag, so the caller's reader is left just after this element.
            reader.ReadEndElement();
            return obj;
        }
        #endregion

    }
}
