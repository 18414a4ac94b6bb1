/*
 * Holds a printer's graphic size limits and its graphic-table default records, read from the
 * Graphic element of the printer information XML. Read finds the Graphic start tag and walks its
 * children, storing WidthMax and HeightMax and handing each GraphicTableDefaultRecord element to
 * its own reader. It then consumes the end tag. Limits not present stay 0 and the record list
 * stays empty.
 */
using System.Collections.Generic;
using System.Xml;
namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// プリンターのグラフィックの情報を提供するクラス。
    /// </summary>
    public class PrinterGraphicInfo
    {
        /// <summary>
        /// プリンターのグラフィックを表すルート要素の名前。
        /// </summary>
        public const string TAG_Graphic = "Graphic";

        private const string TAG_WidthMax = "WidthMax";
        private const string TAG_HeightMax = "HeightMax";

        private int mWidthMax;
        private int mHeightMax;

        /// <summary>
        /// Records in document order; callers only get a read-only view of this list.
        /// </summary>
        List<PrinterGraphicTableDefaultRecordInfo> mGraphicTableDefaultRecords;

        /// <summary>
        /// プリンターのグラフィックの情報を提供するクラスの新しいインスタンスを初期化します。
        /// </summary>
        public PrinterGraphicInfo()
        {
            mGraphicTableDefaultRecords = new List<PrinterGraphicTableDefaultRecordInfo>();
        }

        /// <summary>
        /// グラフィック横幅の最大値を返す。
        /// </summary>
        public int WidthMax
        {
            get
            {
                return this.mWidthMax;
            }
        }

        /// <summary>
        /// グラフィック縦幅の最大値を返す。 
        /// </summary>
        public int HeightMax
        {
            get
            {
                return this.mHeightMax;
            }
        }

        /// <summary>
        /// グラフィックテーブルのデフォルトレコード情報を返す。
        /// </summary>
        public IList<PrinterGraphicTableDefaultRecordInfo> GraphicTableDefaultRecords
        {
            get
            {
                return this.mGraphicTableDefaultRecords.AsReadOnly();
            }
        }

        /// <summary>
        /// プリンター情報ファイルからグラフィックの情報を読み込む。
        /// </summary>
        /// <param name="reader"> プリンター情報ファイルをXMLで読み込む XmlReader。</param>
        /// <returns> グラフィックの情報。</returns>
        public static PrinterGraphicInfo Read(XmlReader reader)
        {
            PrinterGraphicInfo info = new PrinterGraphicInfo();
            // Moves to the first Graphic descendant when not already on it; without one,
            // ReadStartElement throws.
            if (!reader.IsStartElement(TAG_Graphic))
            {
                reader.ReadToDescendant(TAG_Graphic);
            }
            reader.ReadStartElement(TAG_Graphic);
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_Graphic) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        // Each integer read consumes the element; content that is not an integer
                        // throws.
                        case TAG_WidthMax:
                            info.mWidthMax = reader.ReadElementContentAsInt();
                            continue;
                        case TAG_HeightMax:
                            info.mHeightMax = reader.ReadElementContentAsInt();
                            continue;
                        // The record reader must move past its element, or the loop would see it
                        // again.
                        case "GraphicTableDefaultRecord":
                            PrinterGraphicTableDefaultRecordInfo record = PrinterGraphicTableDefaultRecordInfo.Read(reader);
                            info.mGraphicTableDefaultRecords.Add(record);
                            continue;
                        default:
                            // An unknown element is entered by one Read, so its children are also
                            // matched by this switch.
                            reader.Read();
                            continue;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Leaves the reader after the Graphic end tag.
            reader.ReadEndElement();
            return info;
        }
    }
}
