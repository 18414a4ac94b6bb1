/*
 * Holds a printer's limits for drawing lines, read from a <Line> XML element: minimum and maximum
 * widths and lengths for horizontal and vertical lines, pattern-brush support, the pattern byte
 * count, and whether lines may be rotated. Read is the only code that fills the private fields,
 * and each child tag sets one field. LineWidthMin and LineWidthMax give the width range valid for
 * both directions. For horizontal 1–10 and vertical 2–8, this gives 2 and 8. If the vertical
 * maximum is never read, it stays 0, so LineWidthMax becomes 0.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// ライン情報
    /// </summary>
    public class PrinterLineInfo
    {
        #region // メンバ変数
        /// <summary>
        /// 定数定義
        /// </summary>
        public const string TAG_Line = "Line";
        /// <summary>
        /// 水平線横幅最小
        /// </summary>
        private const string TAG_HorizontalLineWidthMin = "HorizontalLineWidthMin";
        /// <summary>
        /// 水平線横幅最大
        /// </summary>
        private const string TAG_HorizontalLineWidthMax = "HorizontalLineWidthMax";
        /// <summary>
        /// 垂直線横幅最小
        /// </summary>
        private const string TAG_VerticalLineWidthMin = "VerticalLineWidthMin";
        /// <summary>
        /// 垂直線横幅最大
        /// </summary>
        private const string TAG_VerticalLineWidthMax = "VerticalLineWidthMax";
        /// <summary>
        /// 水平線長最小
        /// </summary>
        private const string TAG_HorizontalLineLengthMin = "HorizontalLineLengthMin";
        /// <summary>
        /// 水平線長最大
        /// </summary>
        private const string TAG_HorizontalLineLengthMax = "HorizontalLineLengthMax";
        /// <summary>
        /// 垂直線長最小
        /// </summary>
        private const string TAG_VerticalLineLengthMin = "VerticalLineLengthMin";
        /// <summary>
        /// 垂直線長最大
        /// </summary>
        private const string TAG_VerticalLineLengthMax = "VerticalLineLengthMax";
        /// <summary>
        /// パターンブラシ有効
        /// </summary>
        private const string TAG_IsAvailablePattern = "IsAvailablePattern";
        /// <summary>
        /// 階調バイト数
        /// </summary>
        private const string TAG_PatternByteCount = "PatternByteCount";
        /// <summary>
        /// 回転可能かどうか
        /// </summary>
        private const string TAG_IsRotatable = "IsRotatable";
        /// <summary>
        /// 水平線横幅最小
        /// </summary>
        private int mHorizontalLineWidthMin;
        /// <summary>
        /// 水平線横幅最大
        /// </summary>
        private int mHorizontalLineWidthMax;
        /// <summary>
        /// 垂直線横幅最小
        /// </summary>
        private int mVerticalLineWidthMin;
        /// <summary>
        /// 垂直線横幅最大
        /// </summary>
        private int mVerticalLineWidthMax;
        /// <summary>
        /// 水平線長最小
        /// </summary>
        private int mHorizontalLineLengthMin;
        /// <summary>
        /// 水平線長最大
        /// </summary>
        private int mHorizontalLineLengthMax;
        /// <summary>
        /// 垂直線長最小
        /// </summary>
        private int mVerticalLineLengthMin;
        /// <summary>
        /// 垂直線長最大
        /// </summary>
        private int mVerticalLineLengthMax;
        /// <summary>
        /// パターンブラシ有効
        /// </summary>
        private bool mIsAvailablePattern;
        /// <summary>
        /// 階調バイト数
        /// </summary>
        private int mPatternByteCount;
        /// <summary>
        /// 回転可能かどうか
        /// </summary>
        private bool mIsRotatable;
        #endregion
        #region // コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PrinterLineInfo()
        {
            // An absent IsRotatable element therefore means rotatable. All width and length limits
            // and the byte count stay 0, and pattern support stays false, until read.
            this.mIsRotatable = true;
        }
        #endregion
        #region // プロパティ
        /// <summary>
        /// 水平線横幅最小
        /// </summary>
        public Int32 HorizontalLineWidthMin { get { return this.mHorizontalLineWidthMin; } }
        /// <summary>
        /// 水平線横幅最大
        /// </summary>
        public Int32 HorizontalLineWidthMax { get { return this.mHorizontalLineWidthMax; } }
        /// <summary>
        /// 垂直線横幅最小
        /// </summary>
        public Int32 VerticalLineWidthMin { get { return this.mVerticalLineWidthMin; } }
        /// <summary>
        /// 垂直線横幅最大
        /// </summary>
        public Int32 VerticalLineWidthMax { get { return this.mVerticalLineWidthMax; } }
        /// <summary>
        /// 水平線長最小
        /// </summary>
        public Int32 HorizontalLineLengthMin { get { return this.mHorizontalLineLengthMin; } }
        /// <summary>
        /// 水平線長最大
        /// </summary>
        public Int32 HorizontalLineLengthMax { get { return this.mHorizontalLineLengthMax; } }
        /// <summary>
        /// 垂直線長最小
        /// </summary>
        public Int32 VerticalLineLengthMin { get { return this.mVerticalLineLengthMin; } }
        /// <summary>
        /// 垂直線長最大
        /// </summary>
        public Int32 VerticalLineLengthMax { get { return this.mVerticalLineLengthMax; } }
        /// <summary>
        /// 線横幅最小
        /// </summary>
        public Int32 LineWidthMin { get { return (Math.Max(this.mHorizontalLineWidthMin, this.mVerticalLineWidthMin)); } }
        /// <summary>
        /// 線横幅最大
        /// </summary>
        public Int32 LineWidthMax { get { return (Math.Min(this.mHorizontalLineWidthMax, this.mVerticalLineWidthMax)); } }
        /// <summary>
        /// パターンブラシ有効
        /// </summary>
        public Boolean IsAvailablePattern { get { return (this.mIsAvailablePattern); } }
        /// <summary>
        /// 階調バイト数
        /// </summary>
        public Int32 PatternByteCount { get { return (this.mPatternByteCount); } }
        /// <summary>
        /// 回転可能かどうか
        /// </summary>
        public Boolean IsRotatable { get { return (this.mIsRotatable); } }
        #endregion
        #region // XML読み込み
        /// <summary>
        /// XML読み込み
        /// </summary>
        /// <param name="reader">読み込み対象</param>
        /// <returns>ライン情報</returns>
        public static PrinterLineInfo Read(XmlReader reader)
        {
            PrinterLineInfo OBJPrinterInfo = new PrinterLineInfo();
            // When the reader is not already on a <Line> start tag, it moves to the first
            // descendant named Line.
            if (!reader.IsStartElement(PrinterLineInfo.TAG_Line))
            {
                reader.ReadToDescendant(PrinterLineInfo.TAG_Line);
            }
            // Consumes the <Line> start tag so that the loop begins at the first child node.
            reader.ReadStartElement(PrinterLineInfo.TAG_Line);
            // Runs until the closing </Line> is the current node; the order of the children does
            // not matter.
            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == PrinterLineInfo.TAG_Line))
            {
                // On end of input the loop stops instead of spinning, since Read cannot advance
                // any further.
                if (reader.EOF) break; // 拡張情報がないかファイルが壊れているので、Loopを終了する
                if (reader.IsStartElement())
                {
                    // The tag name chooses the field. A tag that appears twice keeps its last
                    // value.
                    switch (reader.Name)
                    {
                        // ReadElementContentAsInt reads the text, consumes the whole element and
                        // leaves the reader on the next node, so no extra Read follows.
                        // Non-integer text throws, and the whole Read fails.
                        case PrinterLineInfo.TAG_HorizontalLineWidthMin: { OBJPrinterInfo.mHorizontalLineWidthMin = reader.ReadElementContentAsInt(); } break;
                        case PrinterLineInfo.TAG_HorizontalLineWidthMax: { OBJPrinterInfo.mHorizontalLineWidthMax = reader.ReadElementContentAsInt(); } break;
                        case PrinterLineInfo.TAG_VerticalLineWidthMin: { OBJPrinterInfo.mVerticalLineWidthMin = reader.ReadElementContentAsInt(); } break;
                        case PrinterLineInfo.TAG_VerticalLineWidthMax: { OBJPrinterInfo.mVerticalLineWidthMax = reader.ReadElementContentAsInt(); } break;
                        case PrinterLineInfo.TAG_HorizontalLineLengthMin: { OBJPrinterInfo.mHorizontalLineLengthMin = reader.ReadElementContentAsInt(); } break;
                        case PrinterLineInfo.TAG_HorizontalLineLengthMax: { OBJPrinterInfo.mHorizontalLineLengthMax = reader.ReadElementContentAsInt(); } break;
                        case PrinterLineInfo.TAG_VerticalLineLengthMin: { OBJPrinterInfo.mVerticalLineLengthMin = reader.ReadElementContentAsInt(); } break;
                        case PrinterLineInfo.TAG_VerticalLineLengthMax: { OBJPrinterInfo.mVerticalLineLengthMax = reader.ReadElementContentAsInt(); } break;
                        // The boolean text is parsed as an XML Schema boolean; anything else
                        // throws.
                        case PrinterLineInfo.TAG_IsAvailablePattern: { OBJPrinterInfo.mIsAvailablePattern = reader.ReadElementContentAsBoolean(); } break;
                        // Stored as given; it is not checked against IsAvailablePattern.
                        case PrinterLineInfo.TAG_PatternByteCount: { OBJPrinterInfo.mPatternByteCount = reader.ReadElementContentAsInt(); } break;
                        // An explicit false here overrides the constructor's default of true.
                        case PrinterLineInfo.TAG_IsRotatable: { OBJPrinterInfo.mIsRotatable = reader.ReadElementContentAsBoolean(); } break;
                        // A single Read steps into an unknown element rather than skipping it, so
                        // known tags nested inside it are still read into this object.
                        default: { reader.Read(); } break;
                    }
                }
                else
                {
                    // Text, whitespace, comments and end tags of unknown children are passed one
                    // node at a time.
                    reader.Read();
                }
            }
            // Consumes </Line>, leaving the reader after the element for the caller.
            reader.ReadEndElement();
            return (OBJPrinterInfo);
        }
        #endregion
    }
}
