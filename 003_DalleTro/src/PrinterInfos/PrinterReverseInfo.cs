/*
 * Reads the reverse-printing section of the printer information XML into four size bounds, a
 * minimum and maximum width and height. Read starts from all-zero bounds, moves to the Reverse
 * element, accepts a self-closing tag as it is, and otherwise overwrites a bound for each
 * recognized child element until the closing tag.
 */
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// 反転印刷情報
    /// </summary>
    public class PrinterReverseInfo
    {
        #region フィールド

        /// <summary>
        /// 反転印刷情報
        /// </summary>
        public const string TAG_Reverse = "Reverse";

        /// <summary>
        /// 最小幅
        /// </summary>
        private const string TAG_WidthMin = "WidthMin";

        /// <summary>
        /// 最大幅
        /// </summary>
        private const string TAG_WidthMax = "WidthMax";

        /// <summary>
        /// 最小高さ
        /// </summary>
        private const string TAG_HeightMin = "HeightMin";

        /// <summary>
        /// 最大高さ
        /// </summary>
        private const string TAG_HeightMax = "HeightMax";
        
        /// <summary>
        /// 最小幅
        /// </summary>
		private int mWidthMin;

        /// <summary>
        /// 最大幅
        /// </summary>
		private int mWidthMax;

        /// <summary>
        /// 最小高さ
        /// </summary>
		private int mHeightMin;

        /// <summary>
        /// 最大高さ
        /// </summary>
        private int mHeightMax;

        #endregion
        #region コンストラクタ

        /// <summary>
        /// 反転印刷情報を生成する
        /// </summary>
        public PrinterReverseInfo()
        {
            // All four bounds stay 0 when the XML has no Reverse content or omits an element.
            mWidthMin = 0;
            mWidthMax = 0;
            mHeightMin = 0;
            mHeightMax = 0;
        }

        #endregion
        #region プロパティ

        /// <summary>
        /// 最小幅
        /// </summary>
        public int WidthMin
        {
            get
            {
                return mWidthMin;
            }
        }

        /// <summary>
        /// 最大幅
        /// </summary>
        public int WidthMax
        {
            get
            {
                return mWidthMax;
            }
        }

        /// <summary>
        /// 最小高さ
        /// </summary>
        public int HeightMin
        {
            get
            {
                return mHeightMin;
            }
        }

        /// <summary>
        /// 最大高さ
        /// </summary>
        public int HeightMax
        {
            get
            {
                return mHeightMax;
            }
        }

        #endregion
        #region メソッド

        /// <summary>
        /// ArgusReader で出力したXMLの反転タグ部分を読み取ります
        /// </summary>
        /// <param name="reader">ArgusReader で出力したXMLを読み込むためのXmlReader</param>
        /// <returns>読み取った反転印刷情報</returns>
        public static PrinterReverseInfo Read(XmlReader reader)
        {
            // Each bound absent from the XML keeps the constructor's 0.
            PrinterReverseInfo returnValue = new PrinterReverseInfo();

            // リーダーが反転タグ部分に位置していなかったら反転タグ部分位置までリーダーを移動する
            if (!reader.IsStartElement(TAG_Reverse))
            {
                // If no Reverse start tag is found, ReadStartElement below throws an XmlException.
                reader.ReadToDescendant(TAG_Reverse);
            }

            // 子要素のない空の反転タグは終了タグを持たないため、そのまま読み進めて返す
            if (reader.IsEmptyElement)
            {
                // ReadStartElement on a self-closing tag moves past it in one step, leaving the
                // reader after the Reverse element.
                reader.ReadStartElement(TAG_Reverse);
                return returnValue;
            }

            reader.ReadStartElement(TAG_Reverse);

            // Stops only at the closing Reverse tag; end tags of other elements are read past.
            while (reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_Reverse)
            {
                // On a truncated document the loop ends and ReadEndElement throws.
                if (reader.EOF)
                {
                    break;
                }

                // IsStartElement skips whitespace and comments first; any remaining non-element
                // node is read past in the else branch.
                if (reader.IsStartElement())
                {
                    // タグ名で処理を振り分け
                    switch (reader.Name)
                    {
                        case TAG_WidthMin:
                            // Integer content is required and other text throws; a repeated
                            // element overwrites the earlier value. Minimum and maximum are stored
                            // as given, without checking their order.
                            returnValue.mWidthMin = reader.ReadElementContentAsInt();
                            break;
                        case TAG_WidthMax:
                            returnValue.mWidthMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_HeightMin:
                            returnValue.mHeightMin = reader.ReadElementContentAsInt();
                            break;
                        case TAG_HeightMax:
                            returnValue.mHeightMax = reader.ReadElementContentAsInt();
                            break;
                        default:
                            // An unknown element is stepped into, so its children pass through
                            // this switch too.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            // Consumes the closing Reverse tag for the caller.
            reader.ReadEndElement();

            return returnValue;
        }

        #endregion
    }
}
