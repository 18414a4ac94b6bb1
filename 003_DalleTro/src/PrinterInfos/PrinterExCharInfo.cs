/*
 * Reads the ExChar element of printer information XML into a type, an entry limit and a list of
 * font numbers. Read positions the reader on the element, consumes its children until the matching
 * end tag or the end of the stream, and exposes the results through read-only properties.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    public class PrinterExCharInfo
    {
        public const string TAG_ExChar = "ExChar";

        private const string TAG_Type = "Type";
        private const string TAG_EntryMax = "EntryMax";
        private const string TAG_FontNo = "FontNo";

        private const string ENUM_Type_Layout = "Layout";
        private const string ENUM_Type_File = "File";

        private string mType;
        private int mEntryMax;
        private List<int> mFontNos;

        /// <summary>
        /// These defaults are what a caller sees when the element has no matching children: a
        /// Layout type, zero entries and no fonts.
        /// </summary>
        public PrinterExCharInfo()
        {
            this.mType = String.Empty;
            this.mEntryMax = 0;
            this.mFontNos = new List<int>();
        }

        /// <summary>
        /// Only the exact text "File" maps to File. Anything else, including empty text or a
        /// different case, maps to Layout.
        /// </summary>
        public ExCharType Type
        {
            get
            {
                switch (this.mType)
                {
                    case ENUM_Type_File:
                        return ExCharType.File;
                    case ENUM_Type_Layout:
                    default:
                        return ExCharType.Layout;
                }
            }
        }

        public int EntryMax
        {
            get { return this.mEntryMax; }
        }

        /// <summary>
        /// Returns a read-only wrapper, so callers can read the font numbers but cannot change the
        /// stored list.
        /// </summary>
        public IList<int> FontNos
        {
            get
            {
                return this.mFontNos.AsReadOnly();
            }
        }

        /// <summary>
        /// If the reader is not already on an ExChar start tag, it moves to the first ExChar
        /// descendant, and ReadStartElement throws if that tag still is not found. FontNo entries
        /// accumulate in document order. A repeated Type or EntryMax keeps its last value.
        /// </summary>
        public static PrinterExCharInfo Read(XmlReader reader)
        {
            PrinterExCharInfo info = new PrinterExCharInfo();

            if (!reader.IsStartElement(TAG_ExChar))
            {
                reader.ReadToDescendant(TAG_ExChar);
            }

            reader.ReadStartElement(TAG_ExChar);
            while (!(((reader.NodeType == XmlNodeType.EndElement)
                && (reader.Name == TAG_ExChar))
                || reader.EOF))
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_Type:
                            info.mType = reader.ReadElementContentAsString();
                            break;
                        case TAG_EntryMax:
                            info.mEntryMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_FontNo:
                            info.mFontNos.Add(reader.ReadElementContentAsInt());
                            break;
                        default:
                            // Read advances a single node, which steps into an unrecognised
                            // element, so that element's children are examined by this same loop.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Consumes the closing ExChar tag, leaving the reader just past the element.
            reader.ReadEndElement();

            return info;
        }
    }
}
