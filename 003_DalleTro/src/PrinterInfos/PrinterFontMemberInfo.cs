/*
 * Reads a font member's number from a <FontMember> XML element. Read locates the element, walks
 * its children and stores the integer found in a No child. Any other node is stepped over one at a
 * time until the closing tag, which is then consumed.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// フォントメンバー情報
    /// </summary>
    public class PrinterFontMemberInfo
    {
        #region // メンバ変数
        /// <summary>
        /// 定数定義
        /// </summary>
        /// <summary>
        /// フォントメンバー定義
        /// </summary>
        public const string TAG_FontMemberInfo = "FontMember";
        /// <summary>
        /// フォント番号指定定義
        /// </summary>
        private const string TAG_No = "No";
        /// <summary>
        /// フォント番号
        /// </summary>
        private Int32 mNo;
        #endregion
        #region // コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PrinterFontMemberInfo()
        {
            // The number stays 0 when the element has no No child.
            this.mNo = 0;
        }
        #endregion
        #region // プロパティ
        /// <summary>
        /// プロパティ
        /// </summary>
        public Int32 No { get { return (this.mNo); } }
        #endregion
        #region // XML読み込み
        /// <summary>
        /// XML読み込み
        /// </summary>
        /// <param name="reader">読み込み対象</param>
        /// <returns>フォントメンバー情報</returns>
        public static PrinterFontMemberInfo Read(XmlReader reader)
        {
            PrinterFontMemberInfo OBJPrinterFontMemberInfo = new PrinterFontMemberInfo();
            // When the reader is not already on a <FontMember> start tag, it moves to the first
            // descendant of that name.
            if (!reader.IsStartElement(PrinterFontMemberInfo.TAG_FontMemberInfo))
            {
                reader.ReadToDescendant(PrinterFontMemberInfo.TAG_FontMemberInfo);
            }
            reader.ReadStartElement(PrinterFontMemberInfo.TAG_FontMemberInfo);
            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == PrinterFontMemberInfo.TAG_FontMemberInfo))
            {
                if (reader.EOF) break; // 拡張情報がないかファイルが壊れているので、Loopを終了する
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        // ReadElementContentAsInt consumes the whole No element and throws if its
                        // text is not an integer; a repeated No tag overwrites the earlier value.
                        case PrinterFontMemberInfo.TAG_No: { OBJPrinterFontMemberInfo.mNo = reader.ReadElementContentAsInt(); } break;
                        // Unknown elements are entered node by node, so a No tag nested inside one
                        // would still be read.
                        default: { reader.Read(); } break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Consumes </FontMember> so the caller continues after this element.
            reader.ReadEndElement();
            return (OBJPrinterFontMemberInfo);
        }
        #endregion
    }
}
