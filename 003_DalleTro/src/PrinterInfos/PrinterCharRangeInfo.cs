/*
 * Holds a minimum and a maximum byte read from a CharRange or CharRange2 element of printer
 * information XML. Read is the only place that sets them, and each stays 0 when its child element
 * is missing.
 */
using System.Xml;
using System.Globalization;
using System.Drawing.Drawing2D;

namespace DalleTro.PrinterInfos
{
    //-----------------------------------
    // プリンタ文字情報 (線間調整) 
    public class PrinterCharRangeInfo
    {
        /// <summary>
        /// プリンタ機種情報のタグ
        /// </summary>
        public const string TAG_CharRangeInfo = "CharRange";
        public const string TAG_CharRangeInfo2 = "CharRange2";
        private const string TAG_Min = "Min";
        private const string TAG_Max = "Max";

        private byte mMin;
        private byte mMax;

        public PrinterCharRangeInfo()
        {
            this.mMin = 0;
            this.mMax = 0;
        }

        #region パラメータ

        public byte Min
        {
            get
            {
                return this.mMin;
            }
        }

        public byte Max
        {
            get
            {
                return this.mMax;
            }
        }
        #endregion

        /// <summary>
        /// XmlReaderから書線間隔情報の読み込み。
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static PrinterCharRangeInfo Read(XmlReader reader, CharRangeType nType)
        {
            PrinterCharRangeInfo range = new PrinterCharRangeInfo();

            // タグ名
            string tag;
            // Any type other than CharRange2, including CharRange1, reads the CharRange element.
            if (nType == CharRangeType.CharRange2)
            {
                tag = TAG_CharRangeInfo2;
            }
            else
            {
                tag = TAG_CharRangeInfo;
            }

            // CharRangeエレメントに出会うまで読み捨てる。
            if (!reader.IsStartElement(tag))
            {
                // 子ノードを読む
                reader.ReadToDescendant(tag);
            }
            // If ReadToDescendant found no matching element, ReadStartElement throws an
            // XmlException here.
            reader.ReadStartElement(tag);
            // Stops at the closing tag with the same name, or at the end of input.
            while ((reader.NodeType != XmlNodeType.EndElement
                || reader.Name != tag)
                && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    string text;

                    switch (reader.Name)
                    {
                        case TAG_Min:
                            // ReadElementContentAsString already moves past the element, so these
                            // cases need no extra Read.
                            text = reader.ReadElementContentAsString();
                            // The text is hexadecimal: "1F" gives 31, and "100" throws an
                            // OverflowException because it exceeds 255.
                            range.mMin = byte.Parse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                            break;

                        case TAG_Max:
                            text = reader.ReadElementContentAsString();
                            range.mMax = byte.Parse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                            break;

                        default:
                            // Unknown elements are entered rather than skipped, so their child
                            // nodes pass through this loop too.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Consumes the closing tag, leaving the reader on the node after this element.
            reader.ReadEndElement();

            return range;
        }

        public enum CharRangeType
        {
            CharRange1 = 1,
            CharRange2 = 2,
        }
    }
}
