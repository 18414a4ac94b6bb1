/*
 * Holds the input rules for the stop position of a print engine: a minimum, a maximum, a step and
 * a default, all decimals. The values are filled only by the static Read method, which parses a
 * StopPosition XML element and its Min, Max, Accelerations and DefaultValue children. Callers can
 * read them through get-only properties.
 */
using System.Xml;
using System.Windows.Forms;
using DalleTro.Files;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// 剥離紙貼り付け方法(米国のみ)
    /// </summary>
    public class PasteMethodStopPositionInfo
    {
        /// <summary>
        /// ノード
        /// </summary>
        public const string TAG_StopPositionInfo = "StopPosition";
        private const string TAG_StopPositionMinInfo = "Min";
        private const string TAG_StopPositionMaxInfo = "Max";
        private const string TAG_StopPositionAccelerationsInfo = "Accelerations";
        private const string TAG_DefaultStopPositionInfo = "DefaultValue";

        // 稼動紙のプリントエンジン停止位置の入力規則(最小値)
        private decimal mStopPositionMin;

        // 稼動紙のプリントエンジン停止位置の入力規則(最大値)
        private decimal mStopPositionMax;

        // 稼動紙のプリントエンジン停止位置の入力規則(増減値)
        private decimal mStopPositionAccelerations;

        // 稼動紙のプリントエンジン停止位置のデフォルト値
        private decimal mDefaultStopPosition;

        #region コンストラクタ


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PasteMethodStopPositionInfo()
        {
            // All four values start at 0. A child element missing from the XML leaves its value at
            // 0 after Read.
            mStopPositionMin = 0;
            mStopPositionMax = 0;
            mStopPositionAccelerations = 0;
            mDefaultStopPosition = 0;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 稼動紙のプリントエンジン停止位置最小値
        /// </summary>
        public decimal StopPositionMin
        {
            get
            {
                return mStopPositionMin;
            }
        }

        /// <summary>
        /// 稼動紙のプリントエンジン停止位置最大値
        /// </summary>
        public decimal StopPositionMax
        {
            get
            {
                return mStopPositionMax;
            }
        }

        /// <summary>
        /// 稼動紙のプリントエンジン停止位置増減値
        /// </summary>
        public decimal StopPositionAccelerations
        {
            get
            {
                return mStopPositionAccelerations;
            }
        }

        /// <summary>
        /// 稼動紙のプリントエンジン停止位置デフォルト値
        /// </summary>
        public decimal DefaultStopPosition
        {
            get
            {
                return mDefaultStopPosition;
            }
        }

        #endregion

        #region ReadXml

        /// <summary>
        /// Xmlデータ読み込み
        /// </summary>
        /// <param name="reader">Xmlリーダ</param>
        /// <returns>読込んでセットする引数のクラスを返却する</returns>
        public static PasteMethodStopPositionInfo Read(XmlReader reader)
        {
            PasteMethodStopPositionInfo ret = new PasteMethodStopPositionInfo();
            // If the reader is not already on StopPosition, it searches forward for it.
            // ReadStartElement throws an XmlException if the reader is still not on that start
            // tag.
            if (!reader.IsStartElement(TAG_StopPositionInfo))
            {
                reader.ReadToDescendant(TAG_StopPositionInfo);
            }
            reader.ReadStartElement(TAG_StopPositionInfo);

            // The loop runs until the closing StopPosition tag or the end of input. Unknown nodes
            // advance one node per Read.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_StopPositionInfo) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {

                    switch (reader.Name)
                    {
                        case TAG_StopPositionMinInfo:
                            // ReadElementContentAsDecimal parses the text in XML number format,
                            // such as "0.5", and leaves the reader past the element, so no extra
                            // Read is needed. It throws on text that is not a number. When a child
                            // repeats, the last value wins.
                            ret.mStopPositionMin = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_StopPositionMaxInfo:
                            ret.mStopPositionMax = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_StopPositionAccelerationsInfo:
                            ret.mStopPositionAccelerations = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_DefaultStopPositionInfo:
                            ret.mDefaultStopPosition = reader.ReadElementContentAsDecimal();
                            break;
                        default:
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // This consumes the closing StopPosition tag, so the caller continues with the next
            // sibling element.
            reader.ReadEndElement();

            return ret;
        }
        #endregion
    }
}
