/*
 * Builds an LCD description from an <LCD> XML element: a smart-display flag and the LCD row
 * entries in document order. Read is the only code that writes the private fields, and callers see
 * the rows only through a read-only wrapper. Read first finds the element, returns defaults at
 * once for an empty <LCD/>, then walks the child nodes, handling SmartDisplay and LCDRow and
 * stepping past anything else. It finishes by consuming the closing tag.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// LCD情報
    /// </summary>
    public class InputDeviceLcdInfo
    {
        #region // メンバ変数
        /// <summary>
        /// 定数定義
        /// </summary>
        public const string TAG_LCD = "LCD";
        /// <summary>
        /// スマートディスプレイ指定
        /// </summary>
        private const string TAG_SmartDisplay = "SmartDisplay";
        /// <summary>
        /// Stays false unless a SmartDisplay child element is read.
        /// </summary>
        private Boolean mSmartDisplay;
        /// <summary>
        /// LcdRows wraps this list with AsReadOnly, so callers cannot add or remove rows through
        /// it.
        /// </summary>
        private List<InputDeviceLcdRowInfo> mLcdRows;
        #endregion
        #region // コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InputDeviceLcdInfo()
        {
            this.mSmartDisplay = false;
            this.mLcdRows = new List<InputDeviceLcdRowInfo>();
        }
        #endregion
        #region // プロパティ
        /// <summary>
        /// スマートディスプレイ指定
        /// </summary>
        public Boolean SmartDisplay { get { return (this.mSmartDisplay); } }
        /// <summary>
        /// LCD行情報
        /// </summary>
        public IList<InputDeviceLcdRowInfo> LcdRows { get { return (this.mLcdRows.AsReadOnly()); } }
        /// <summary>
        /// LCD行数
        /// </summary>
        public Int32 LcdRowCount { get { return (this.mLcdRows.Count); } }
        #endregion
        #region // XML読み込み
        /// <summary>
        /// XML読み込み
        /// </summary>
        /// <param name="reader">読み込み対象</param>
        /// <returns>LCD情報</returns>
        public static InputDeviceLcdInfo Read(XmlReader reader)
        {
            InputDeviceLcdInfo OBJInputDeviceLcdInfo = new InputDeviceLcdInfo();
            // When the reader is not already on an <LCD> start tag, it moves to the first
            // descendant with that name; if there is none, the following ReadStartElement fails.
            if (!reader.IsStartElement(InputDeviceLcdInfo.TAG_LCD))
            {
                reader.ReadToDescendant(InputDeviceLcdInfo.TAG_LCD);
            }
            // This must be captured before ReadStartElement moves the reader past the tag. An
            // empty <LCD/> has no end tag, so the early return also avoids the ReadEndElement call
            // below.
            Boolean isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement(InputDeviceLcdInfo.TAG_LCD);
            if (isEmptyElement) return (OBJInputDeviceLcdInfo);
            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == InputDeviceLcdInfo.TAG_LCD))
            {
                if (reader.EOF) break; // 拡張情報がないかファイルが壊れているので、Loopを終了する
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        // ReadElementContentAsBoolean consumes the whole element and leaves the
                        // reader on the next node, so no extra Read is needed; text that is not a
                        // boolean throws.
                        case InputDeviceLcdInfo.TAG_SmartDisplay: { OBJInputDeviceLcdInfo.mSmartDisplay = reader.ReadElementContentAsBoolean(); } break;
                        // Each LCDRow element adds one entry, so the list keeps the row order of
                        // the XML.
                        case "LCDRow": { OBJInputDeviceLcdInfo.mLcdRows.Add(InputDeviceLcdRowInfo.Read(reader)); } break;
                        // An unknown element is stepped into, not skipped, so any SmartDisplay or
                        // LCDRow nested inside it is still picked up by this loop.
                        default: { reader.Read(); } break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Consumes </LCD>, leaving the reader just after the element for the caller.
            reader.ReadEndElement();
            return (OBJInputDeviceLcdInfo);
        }
        #endregion
    }
}
