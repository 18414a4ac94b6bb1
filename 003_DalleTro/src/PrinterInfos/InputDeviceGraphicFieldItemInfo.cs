/*
 * Reads the GraphicFieldItem element into three flags that say which data types a graphic field
 * may use: input, joined and reference. Read follows the same scan as the other device info
 * readers. It finds the start tag, walks the children up to the matching end tag, sets a flag for
 * each recognised child and steps over everything else. All three flags start false, so a type is
 * enabled only when its element is present with a true value.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// 入力装置のグラフィックフィールド項目情報
    /// </summary>
    public class InputDeviceGraphicFieldItemInfo
    {
        #region // メンバ変数
        /// <summary>
        /// 要素名
        /// </summary>
        public const string TAG_GraphicFieldItem = "GraphicFieldItem";
        private const string TAG_IsAvailableDataTypeInput = "IsAvailableDataTypeInput";
        private const string TAG_IsAvailableDataTypeJoined = "IsAvailableDataTypeJoined";
        private const string TAG_IsAvailableDataTypeReference = "IsAvailableDataTypeReference";
        private bool mIsAvailableDataTypeInput;
        private bool mIsAvailableDataTypeJoined;
        private bool mIsAvailableDataTypeReference;
        #endregion
        #region // コンストラクタ
        /// <summary>
        /// コンストラクタ（要素がない値の既定値）
        /// </summary>
        public InputDeviceGraphicFieldItemInfo()
        {
            this.mIsAvailableDataTypeInput = false;
            this.mIsAvailableDataTypeJoined = false;
            this.mIsAvailableDataTypeReference = false;
        }
        #endregion
        #region // プロパティ
        /// <summary>IsAvailableDataTypeInput</summary>
        public bool IsAvailableDataTypeInput { get { return (this.mIsAvailableDataTypeInput); } }
        /// <summary>IsAvailableDataTypeJoined</summary>
        public bool IsAvailableDataTypeJoined { get { return (this.mIsAvailableDataTypeJoined); } }
        /// <summary>IsAvailableDataTypeReference</summary>
        public bool IsAvailableDataTypeReference { get { return (this.mIsAvailableDataTypeReference); } }
        #endregion
        #region // XML読み込み
        /// <summary>
        /// XML読み込み
        /// </summary>
        /// <param name="reader">読み込み対象</param>
        public static InputDeviceGraphicFieldItemInfo Read(XmlReader reader)
        {
            InputDeviceGraphicFieldItemInfo info = new InputDeviceGraphicFieldItemInfo();
            if (!reader.IsStartElement(TAG_GraphicFieldItem))
            {
                // When the reader is not already on GraphicFieldItem, it searches below the
                // current node; if there is none, ReadStartElement then throws XmlException.
                reader.ReadToDescendant(TAG_GraphicFieldItem);
            }
            reader.ReadStartElement(TAG_GraphicFieldItem);
            // The scan ends on this element's own end tag or at end of input; each boolean read
            // consumes its whole child element.
            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_GraphicFieldItem))
            {
                if (reader.EOF) break; // ファイルが壊れているので、Loopを終了する
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        // Boolean text must be an XML Schema form such as true, false, 1 or 0,
                        // otherwise the read throws.
                        case TAG_IsAvailableDataTypeInput: { info.mIsAvailableDataTypeInput = reader.ReadElementContentAsBoolean(); } break;
                        case TAG_IsAvailableDataTypeJoined: { info.mIsAvailableDataTypeJoined = reader.ReadElementContentAsBoolean(); } break;
                        case TAG_IsAvailableDataTypeReference: { info.mIsAvailableDataTypeReference = reader.ReadElementContentAsBoolean(); } break;
                        // Unknown start tags are only stepped into, so their inner nodes pass
                        // through this same switch.
                        default: { reader.Read(); } break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Consuming the end tag leaves the reader just after GraphicFieldItem.
            reader.ReadEndElement();
            return (info);
        }
        #endregion
    }
}
