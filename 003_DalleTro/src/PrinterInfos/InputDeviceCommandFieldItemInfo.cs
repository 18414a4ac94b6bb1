/*
 * Reads the CommandFieldItem element of a device description into an object holding a maximum
 * field count and whether the joined data type is allowed. Read moves the reader onto the element,
 * consumes its children up to the matching end tag and leaves the reader just after that tag.
 * Values whose elements are absent keep the constructor defaults of 0 and false.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// 入力装置のコマンドフィールド項目情報
    /// </summary>
    public class InputDeviceCommandFieldItemInfo
    {
        #region // メンバ変数
        /// <summary>
        /// 要素名
        /// </summary>
        public const string TAG_CommandFieldItem = "CommandFieldItem";
        private const string TAG_FieldCountMax = "FieldCountMax";
        private const string TAG_IsAvailableDataTypeJoined = "IsAvailableDataTypeJoined";
        private int mFieldCountMax;
        private bool mIsAvailableDataTypeJoined;
        #endregion
        #region // コンストラクタ
        /// <summary>
        /// コンストラクタ（要素がない値の既定値）
        /// </summary>
        public InputDeviceCommandFieldItemInfo()
        {
            this.mFieldCountMax = 0;
            this.mIsAvailableDataTypeJoined = false;
        }
        #endregion
        #region // プロパティ
        /// <summary>FieldCountMax</summary>
        public int FieldCountMax { get { return (this.mFieldCountMax); } }
        /// <summary>IsAvailableDataTypeJoined</summary>
        public bool IsAvailableDataTypeJoined { get { return (this.mIsAvailableDataTypeJoined); } }
        #endregion
        #region // XML読み込み
        /// <summary>
        /// XML読み込み
        /// </summary>
        /// <param name="reader">読み込み対象</param>
        public static InputDeviceCommandFieldItemInfo Read(XmlReader reader)
        {
            InputDeviceCommandFieldItemInfo info = new InputDeviceCommandFieldItemInfo();
            // If the reader is not already on the element, it searches below the current node;
            // when no such element exists, ReadStartElement then throws XmlException.
            if (!reader.IsStartElement(TAG_CommandFieldItem))
            {
                reader.ReadToDescendant(TAG_CommandFieldItem);
            }
            reader.ReadStartElement(TAG_CommandFieldItem);
            // The loop ends on this element's own end tag or at end of input. Each
            // ReadElementContentAs call consumes a whole child element, and a repeated child
            // overwrites the earlier value.
            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_CommandFieldItem))
            {
                if (reader.EOF) break; // ファイルが壊れているので、Loopを終了する
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_FieldCountMax: { info.mFieldCountMax = reader.ReadElementContentAsInt(); } break;
                        case TAG_IsAvailableDataTypeJoined: { info.mIsAvailableDataTypeJoined = reader.ReadElementContentAsBoolean(); } break;
                        // Unknown start tags are only stepped into, one node at a time, so their
                        // inner nodes pass through this same switch.
                        default: { reader.Read(); } break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Consuming the end tag leaves the reader on the node after this element, ready for
            // the caller's next read.
            reader.ReadEndElement();
            return (info);
        }
        #endregion
    }
}
