/*
 * Holds the default font settings that a printer description gives under a DefaultBarcodeOCRFont
 * element: font number, height and width zoom, outline font height and width, character pitch and
 * line-feed pitch. Read parses them from that element of the XML description into a new object,
 * and the read-only properties expose them afterwards. Any setting whose element is absent stays
 * zero.
 */
using System.Xml;

namespace DalleTro.PrinterInfos {
    public class PrinterDefaultBarcodeOCRFontInfo {
        public const string TAG_DefaultBarcodeOCRFont = "DefaultBarcodeOCRFont";
        private const string TAG_DefaultFontNo = "DefaultFontNo";
        private const string TAG_DefaultFontHeightZoom = "DefaultFontHeightZoom";
        private const string TAG_DefaultFontWidthZoom = "DefaultFontWidthZoom";
        private const string TAG_DefaultOutlineFontHeight = "DefaultOutlineFontHeight";
        private const string TAG_DefaultOutlineFontWidth = "DefaultOutlineFontWidth";
        private const string TAG_DefaultCharPitch = "DefaultCharPitch";
        private const string TAG_DefaultLineFeedPitch = "DefaultLineFeedPitch";

        /// <summary>
        /// Zero is what a caller sees for any setting missing from the XML, so it cannot be told
        /// apart from an explicit zero in the file.
        /// </summary>
        private int mDefaultFontNo = 0;
        private int mDefaultFontHeightZoom = 0;
        private int mDefaultFontWidthZoom = 0;
        private int mDefaultOutlineFontHeight = 0;
        private int mDefaultOutlineFontWidth = 0;
        private int mDefaultCharPitch = 0;
        private int mDefaultLineFeedPitch = 0;

        public PrinterDefaultBarcodeOCRFontInfo() {
            this.mDefaultFontNo = 0;
            this.mDefaultFontHeightZoom = 0;
            this.mDefaultFontWidthZoom = 0;
            this.mDefaultOutlineFontHeight = 0;
            this.mDefaultOutlineFontWidth = 0;
            this.mDefaultCharPitch = 0;
            this.mDefaultLineFeedPitch = 0;
        }

        public int DefaultFontNo {
            get { return this.mDefaultFontNo; }
        }

        public int DefaultFontHeightZoom {
            get { return this.mDefaultFontHeightZoom; }
        }

        public int DefaultFontWidthZoom {
            get { return this.mDefaultFontWidthZoom; }
        }

        public int DefaultOutlineFontHeight {
            get { return this.mDefaultOutlineFontHeight; }
        }

        public int DefaultOutlineFontWidth {
            get { return this.mDefaultOutlineFontWidth; }
        }

        public int DefaultCharPitch {
            get { return this.mDefaultCharPitch; }
        }

        public int DefaultLineFeedPitch {
            get { return this.mDefaultLineFeedPitch; }
        }

        /// <summary>
        /// Reads one DefaultBarcodeOCRFont element. Each known child is parsed as an int, so
        /// non-numeric content makes the reader throw, and a repeated element overwrites the
        /// earlier value.
        /// </summary>
        public static PrinterDefaultBarcodeOCRFontInfo Read(XmlReader reader) {
            PrinterDefaultBarcodeOCRFontInfo retValue = new PrinterDefaultBarcodeOCRFontInfo();
            // If the reader is not on the element, the descendants of the current node are
            // searched. If none is found, ReadStartElement throws.
            if (!reader.IsStartElement(TAG_DefaultBarcodeOCRFont)) {
                reader.ReadToDescendant(TAG_DefaultBarcodeOCRFont);
            }
            reader.ReadStartElement(TAG_DefaultBarcodeOCRFont);
            // The loop stops at the closing DefaultBarcodeOCRFont tag or at end of input. A
            // child's end tag does not stop it, because the names differ.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_DefaultBarcodeOCRFont) && reader.EOF == false) {
                if (reader.IsStartElement()) {
                    switch (reader.Name) {
                        case TAG_DefaultFontNo:
                            retValue.mDefaultFontNo = reader.ReadElementContentAsInt();
                            break;
                        case TAG_DefaultFontHeightZoom:
                            retValue.mDefaultFontHeightZoom = reader.ReadElementContentAsInt();
                            break;
                        case TAG_DefaultFontWidthZoom:
                            retValue.mDefaultFontWidthZoom = reader.ReadElementContentAsInt();
                            break;
                        case TAG_DefaultOutlineFontHeight:
                            retValue.mDefaultOutlineFontHeight = reader.ReadElementContentAsInt();
                            break;
                        case TAG_DefaultOutlineFontWidth:
                            retValue.mDefaultOutlineFontWidth = reader.ReadElementContentAsInt();
                            break;
                        case TAG_DefaultCharPitch:
                            retValue.mDefaultCharPitch = reader.ReadElementContentAsInt();
                            break;
                        case TAG_DefaultLineFeedPitch:
                            retValue.mDefaultLineFeedPitch = reader.ReadElementContentAsInt();
                            break;
                        default:
                            // Unknown elements are stepped over one node at a time, so their inner
                            // nodes also pass through this loop.
                            reader.Read();
                            break;
                    }
                }
                else {
                    // IsStartElement skips whitespace and comments, so end tags and text nodes are
                    // the ones stepped over here.
                    reader.Read();
                }
            }
            // Consumes the closing tag, so the reader rests on whatever follows this element.
            reader.ReadEndElement();
            return retValue;
        }
    }
}
