/*
 * Parses an InitialSelectFont element into the font settings that are selected first: a font type,
 * a font number, height and width zoom factors, and an outline font height and width. The
 * constructor supplies defaults, and Read overwrites only the values whose child elements are
 * present, so an empty or partial element keeps the defaults. The font type is kept as the raw
 * string from the XML and is turned into a FontTypes value only when the property is read. Read
 * leaves the reader after the element so the caller can continue with its siblings.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    public class PrinterInitialSelectFontInfo
    {
        #region Enum & Const

        public const string TAG_InitialSelectFont = "InitialSelectFont";
        private const string TAG_InitialSelectFontType = "InitialSelectFontType";
        private const string TAG_InitialSelectFontNo = "InitialSelectFontNo";
        private const string TAG_InitialSelectFontHeightZoom = "InitialSelectFontHeightZoom";
        private const string TAG_InitialSelectFontWidthZoom = "InitialSelectFontWidthZoom";
        private const string TAG_InitialSelectOutlineFontHeight = "InitialSelectOutlineFontHeight";
        private const string TAG_InitialSelectOutlineFontWidth = "InitialSelectOutlineFontWidth";
        
        /// <summary>
        /// Expected texts of the InitialSelectFontType child; the switch in InitialSelectFontType
        /// matches them exactly, including case.
        /// </summary>
        private const string ENUM_FontType_PrinterFont = "PrinterFont";
        private const string ENUM_FontType_WindowsFont = "WindowsFont";

        #endregion

        #region Instance Constructor/Destructor

        /// <summary>
        /// Defaults used when the XML omits a value: printer font number 1 at zoom 1 by 1, and an
        /// outline size of 16 by 16.
        /// </summary>
        public PrinterInitialSelectFontInfo()
        {
            this.mInitialSelectFontType = ENUM_FontType_PrinterFont;
            this.mInitialSelectFontNo = 1;
            this.mInitialSelectFontHeightZoom = 1;
            this.mInitialSelectFontWidthZoom = 1;
            this.mInitialSelectOutlineFontHeight = 16;
            this.mInitialSelectOutlineFontWidth = 16;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// Maps the stored string to FontTypes. Any text other than the two exact constants, for
        /// example "printerfont" or "TrueType", yields (FontTypes)(-1) rather than an exception, so
        /// callers see -1 for unrecognised text.
        /// </summary>
        public FontTypes InitialSelectFontType
        {
            get
            {
                FontTypes fontType;
                switch (this.mInitialSelectFontType)
                {
                    case ENUM_FontType_PrinterFont:
                        fontType = FontTypes.PrinterFont;
                        break;
                    case ENUM_FontType_WindowsFont:
                        fontType = FontTypes.WindowsFont;
                        break;
                    default:
                        fontType = (FontTypes)(-1);
                        break;
                }
                return fontType;
            }
        }
        public int InitialSelectFontNo
        {
            get
            {
                return this.mInitialSelectFontNo;
            }
        }
        public int InitialSelectFontHeightZoom
        {
            get
            {
                return this.mInitialSelectFontHeightZoom;
            }
        }
        public int InitialSelectFontWidthZoom
        {
            get
            {
                return this.mInitialSelectFontWidthZoom;
            }
        }
        public int InitialSelectOutlineFontHeight
        {
            get
            {
                return this.mInitialSelectOutlineFontHeight;
            }
        }
        public int InitialSelectOutlineFontWidth
        {
            get
            {
                return this.mInitialSelectOutlineFontWidth;
            }
        }

        #endregion

        /// <summary>
        /// Positions the reader like the other PrinterInfos readers: if it is not already on an
        /// InitialSelectFont start tag, ReadToDescendant searches below the current node, and
        /// ReadStartElement throws if none was found.
        /// </summary>
        public static PrinterInitialSelectFontInfo Read(XmlReader reader)
        {
            PrinterInitialSelectFontInfo initialSelectFont = new PrinterInitialSelectFontInfo();

            if (!reader.IsStartElement(TAG_InitialSelectFont))
            {
                reader.ReadToDescendant(TAG_InitialSelectFont);
            }

            // IsEmptyElement must be captured before ReadStartElement moves past the tag. A
            // self-closing <InitialSelectFont/> produces no EndElement node, so without this early
            // return the loop would keep reading past the element looking for a closing tag that
            // never comes.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement(TAG_InitialSelectFont);
            if (isEmptyElement)
            {
                return initialSelectFont;
            }
            while (reader.NodeType != XmlNodeType.EndElement
                || reader.Name != TAG_InitialSelectFont)
            {
                if (reader.EOF)
                {
                    break;
                }

                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_InitialSelectFontType:
                            // Stored unchecked; the text is interpreted only by the
                            // InitialSelectFontType property.
                            initialSelectFont.mInitialSelectFontType = reader.ReadElementContentAsString();
                            break;
                        case TAG_InitialSelectFontNo:
                            // Integer children throw if their text is not a valid XML Schema int,
                            // for example "1.5".
                            initialSelectFont.mInitialSelectFontNo = reader.ReadElementContentAsInt();
                            break;
                        case TAG_InitialSelectFontHeightZoom:
                            initialSelectFont.mInitialSelectFontHeightZoom = reader.ReadElementContentAsInt();
                            break;
                        case TAG_InitialSelectFontWidthZoom:
                            initialSelectFont.mInitialSelectFontWidthZoom = reader.ReadElementContentAsInt();
                            break;
                        case TAG_InitialSelectOutlineFontHeight:
                            initialSelectFont.mInitialSelectOutlineFontHeight = reader.ReadElementContentAsInt();
                            break;
                        case TAG_InitialSelectOutlineFontWidth:
                            initialSelectFont.mInitialSelectOutlineFontWidth = reader.ReadElementContentAsInt();
                            break;
                        // Unknown elements are stepped into one node at a time, so their contents
                        // pass through the loop as well.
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
            // Consumes </InitialSelectFont>; if the loop stopped at EOF, this throws.
            reader.ReadEndElement();
            return initialSelectFont;
        }

        #region データメンバ

        private string mInitialSelectFontType;
        private int mInitialSelectFontNo;
        private int mInitialSelectFontHeightZoom;
        private int mInitialSelectFontWidthZoom;
        private int mInitialSelectOutlineFontHeight;
        private int mInitialSelectOutlineFontWidth;

        #endregion
    }
}
