/*
 * Reads a printer's arc limits, the minimum and maximum radius and line width, from an Arc element
 * of an XML printer description. Read creates a new object, fills the four values from child
 * elements and leaves the reader after the closing Arc tag. The properties only expose those
 * values, so an element that is absent leaves its value at zero.
 */
using System.Xml;

namespace DalleTro.PrinterInfos {
    public class PrinterArcInfo {
        public const string TAG_Arc = "Arc";
        private const string TAG_RadiusMin = "RadiusMin";
        private const string TAG_RadiusMax = "RadiusMax";
        private const string TAG_LineWidthMin = "LineWidthMin";
        private const string TAG_LineWidthMax = "LineWidthMax";

        private int mRadiusMin;       // 半径ドットの最小値
        private int mRadiusMax;       // 半径ドットの最大値
        private int mLineWidthMin;    // 線幅ドットの最小値
        private int mLineWidthMax;    // 線幅ドットの最大値

        public PrinterArcInfo() {
            this.mRadiusMin = 0;
            this.mRadiusMax = 0;
            this.mLineWidthMin = 0;
            this.mLineWidthMax = 0;
        }

        public int RadiusMin {
            get { return this.mRadiusMin; }
        }

        public int RadiusMax {
            get { return this.mRadiusMax; }
        }

        public int LineWidthMin {
            get { return this.mLineWidthMin; }
        }

        public int LineWidthMax {
            get { return this.mLineWidthMax; }
        }

        public static PrinterArcInfo Read(XmlReader reader) {
            PrinterArcInfo retValue = new PrinterArcInfo();

            // If the reader is not already on an Arc start tag, it moves to the first Arc below
            // the current node. If there is none, ReadStartElement then throws.
            if (!reader.IsStartElement(TAG_Arc)) {
                reader.ReadToDescendant(TAG_Arc);
            }
            reader.ReadStartElement(TAG_Arc);
            // The loop ends at the closing Arc tag or at end of input. Each branch advances the
            // reader, which is what lets the loop progress.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_Arc) && reader.EOF == false) {
                if (reader.IsStartElement()) {
                    switch (reader.Name) {
                        case TAG_RadiusMin:
                            // A repeated element overwrites the earlier value, so the last one
                            // wins. Non-integer content makes the reader throw.
                            retValue.mRadiusMin = reader.ReadElementContentAsInt();
                            break;
                        case TAG_RadiusMax:
                            retValue.mRadiusMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_LineWidthMin:
                            retValue.mLineWidthMin = reader.ReadElementContentAsInt();
                            break;
                        case TAG_LineWidthMax:
                            retValue.mLineWidthMax = reader.ReadElementContentAsInt();
                            break;
                        default:
                            // Unknown elements are stepped past one node at a time rather than
                            // skipped whole, so their inner nodes also pass through this loop.
                            reader.Read();
                            break;
                    }
                }
                else {
                    // IsStartElement already skips whitespace and comments, so end tags of child
                    // elements and text nodes reach this branch.
                    reader.Read();
                }
            }
            // Consumes the closing Arc tag, so the caller's reader is positioned after this
            // element.
            reader.ReadEndElement();
            return retValue;
        }
    }
}
