/*
 * Reads one LCDRow element into its Length value, which stays 0 when the element has no Length
 * child. Read consumes the element through its end tag, so consecutive rows can be read by calling
 * it once for each row.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// LCD行情報
    /// </summary>
    public class InputDeviceLcdRowInfo
    {
        #region // メンバ変数
        /// <summary>
        /// 要素名
        /// </summary>
        public const string TAG_LCDRow = "LCDRow";
        private const string TAG_Length = "Length";
        private int mLength;
        #endregion
        #region // コンストラクタ
        /// <summary>
        /// コンストラクタ（要素がない値の既定値）
        /// </summary>
        public InputDeviceLcdRowInfo()
        {
            this.mLength = 0;
        }
        #endregion
        #region // プロパティ
        /// <summary>Length</summary>
        public int Length { get { return (this.mLength); } }
        #endregion
        #region // XML読み込み
        /// <summary>
        /// XML読み込み
        /// </summary>
        /// <param name="reader">読み込み対象</param>
        public static InputDeviceLcdRowInfo Read(XmlReader reader)
        {
            InputDeviceLcdRowInfo info = new InputDeviceLcdRowInfo();
            if (!reader.IsStartElement(TAG_LCDRow))
            {
                reader.ReadToDescendant(TAG_LCDRow);
            }
            reader.ReadStartElement(TAG_LCDRow);
            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_LCDRow))
            {
                if (reader.EOF) break; // ファイルが壊れているので、Loopを終了する
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        // Length must be a valid xs:int or the read throws, and a repeated Length
                        // overwrites the earlier value.
                        case TAG_Length: { info.mLength = reader.ReadElementContentAsInt(); } break;
                        // Unknown start tags are only stepped into, so their inner nodes still
                        // pass through this switch.
                        default: { reader.Read(); } break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Consuming the end tag leaves the reader on the node that follows this row.
            reader.ReadEndElement();
            return (info);
        }
        #endregion
    }
}
