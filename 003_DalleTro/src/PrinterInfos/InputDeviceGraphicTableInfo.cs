/*
 * Parses a GraphicTable element from an XmlReader into a set of read-only values: a numbered,
 * named table with record limits, output file names, graphic size limits and an initial-use flag.
 * The static Read method is the only code that fills the fields. It creates an instance with
 * defaults, positions the reader on the element, decides from an attribute whether the table
 * applies to the given edition, then copies each recognised child element into its field. The
 * properties only return those fields, and the reader is left just after the closing tag so a
 * caller can go on reading sibling elements.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    public class InputDeviceGraphicTableInfo
    {
        #region Enum & Const

        /// <summary>
        /// Public so callers can locate or recognise the element before handing the reader over;
        /// the other tag names are used only inside Read.
        /// </summary>
        public const string TAG_GraphicTable = "GraphicTable";
        private const string TAG_No = "No";
        private const string TAG_Name = "Name";
        private const string TAG_RecordNoMin = "RecordNoMin";
        private const string TAG_RecordCount = "RecordCount";
        private const string TAG_OutputFixedLengthFileName = "OutputFixedLengthFileName";
        private const string TAG_OutputTabDelimitedFileName = "OutputTabDelimitedFileName";
        private const string TAG_OutputXmlFileName = "OutputXmlFileName";
        private const string TAG_OutputBitmapFileName = "OutputBitmapFileName";
        private const string TAG_GraphicNameLengthMax = "GraphicNameLengthMax";
        private const string TAG_GraphicFileSizeMax = "GraphicFileSizeMax";

        private const string TAG_InitialUse = "InitialUse";

        #endregion

        #region Instance Constructor/Destructor

        /// <summary>
        /// String fields start empty rather than null, so a table whose XML omits a file name or
        /// Name still returns "" from the getters; numeric fields stay 0 and flags false when their
        /// elements are absent.
        /// </summary>
        public InputDeviceGraphicTableInfo()
        {
            this.mName = string.Empty;
            this.mOutputFixedLengthFileName = string.Empty;
            this.mOutputTabDelimitedFileName = string.Empty;
            this.mOutputXmlFileName = string.Empty;
            this.mOutputBitmapFileName = string.Empty;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// True when the GraphicTable element carries an attribute named after the edition passed
        /// to Read with a true value; Read shows which spellings count as true.
        /// </summary>
        public bool EnabledForEdition
        {
            get
            {
                return this.mEnabledForEdition;
            }
        }
        public int No
        {
            get
            {
                return this.mNo;
            }
        }
        public string Name
        {
            get
            {
                return this.mName;
            }
        }
        public int RecordNoMin
        {
            get
            {
                return this.mRecordNoMin;
            }
        }
        public int RecordCount
        {
            get
            {
                return this.mRecordCount;
            }
        }
        public string OutputFixedLengthFileName
        {
            get
            {
                return this.mOutputFixedLengthFileName;
            }
        }
        public string OutputTabDelimitedFileName
        {
            get
            {
                return this.mOutputTabDelimitedFileName;
            }
        }
        public string OutputXmlFileName
        {
            get
            {
                return this.mOutputXmlFileName;
            }
        }
        public string OutputBitmapFileName
        {
            get
            {
                return this.mOutputBitmapFileName;
            }
        }
        public int GraphicNameLengthMax
        {
            get
            {
                return this.mGraphicNameLengthMax;
            }
        }
        public int GraphicFileSizeMax
        {
            get
            {
                return this.mGraphicFileSizeMax;
            }
        }
        public bool InitialUse
        {
            get
            {
                return this.mInitialUse;
            }
        }

        #endregion

        /// <summary>
        /// Expects the reader on a GraphicTable start tag or on a node whose descendants contain
        /// one. Children may come in any order, and a repeated child overwrites the earlier value.
        /// Number and boolean children are converted by the XmlReader and throw if their text does
        /// not parse, for example "12a" in No.
        /// </summary>
        public static InputDeviceGraphicTableInfo Read(XmlReader reader, Editions edition)
        {
            InputDeviceGraphicTableInfo graphicTable = new InputDeviceGraphicTableInfo();

            // When the reader is elsewhere, ReadToDescendant searches only below the current node;
            // if no GraphicTable is found there, ReadStartElement below throws.
            if (!reader.IsStartElement(TAG_GraphicTable))
            {
                reader.ReadToDescendant(TAG_GraphicTable);
            }

            // The attribute name is the enum member's name, so renaming an Editions member changes
            // which attribute is looked up. A missing attribute counts as "False". Example: the
            // value "TRUE" compares equal to "True" under the ordinal case-insensitive compare
            // (result 0), so the table is enabled; "1" is also accepted; "yes" or "0" leave it
            // disabled.
            string attributeEditions = edition.ToString();
            string attributeValue = reader.GetAttribute(attributeEditions);
            if (attributeValue == null)
            {
                attributeValue = bool.FalseString;
            }
            int result = string.Compare(attributeValue, bool.TrueString, StringComparison.OrdinalIgnoreCase);
            graphicTable.mEnabledForEdition = (result == 0 || attributeValue == "1");

            // Attributes are read before this call because ReadStartElement moves the reader past
            // the start tag and its attributes.
            reader.ReadStartElement(TAG_GraphicTable);
            // Runs until the closing GraphicTable tag. The EOF check stops the loop on input that
            // ends first, in which case ReadEndElement below throws because the reader is not on
            // an end tag.
            while (reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_GraphicTable)
            {
                if (reader.EOF)
                {
                    break;
                }

                // IsStartElement first skips whitespace, comments and processing instructions, so
                // reader.Name in the switch is the name of the element it lands on.
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_No:
                            // Each ReadElementContentAs call consumes the whole child element
                            // including its end tag and leaves the reader on the next node, so
                            // these cases need no extra Read.
                            graphicTable.mNo = reader.ReadElementContentAsInt();
                            break;
                        case TAG_Name:
                            // Name is read through PrinterInfo.ReadElementContentAsLanguage
                            // instead of a plain string read, so the stored value is whatever that
                            // helper returns for the element.
                            graphicTable.mName = PrinterInfo.ReadElementContentAsLanguage(reader);
                            break;
                        case TAG_RecordNoMin:
                            graphicTable.mRecordNoMin = reader.ReadElementContentAsInt();
                            break;
                        case TAG_RecordCount:
                            graphicTable.mRecordCount = reader.ReadElementContentAsInt();
                            break;
                        case TAG_OutputFixedLengthFileName:
                            graphicTable.mOutputFixedLengthFileName = reader.ReadElementContentAsString();
                            break;
                        case TAG_OutputTabDelimitedFileName:
                            graphicTable.mOutputTabDelimitedFileName = reader.ReadElementContentAsString();
                            break;
                        case TAG_OutputXmlFileName:
                            graphicTable.mOutputXmlFileName = reader.ReadElementContentAsString();
                            break;
                        case TAG_OutputBitmapFileName:
                            graphicTable.mOutputBitmapFileName = reader.ReadElementContentAsString();
                            break;
                        case TAG_GraphicNameLengthMax:
                            graphicTable.mGraphicNameLengthMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_GraphicFileSizeMax:
                            graphicTable.mGraphicFileSizeMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_InitialUse:
                            // InitialUse is parsed as an XML Schema boolean ("true", "false", "1"
                            // or "0"), unlike the edition attribute above.
                            graphicTable.mInitialUse = reader.ReadElementContentAsBoolean();
                            break;
                        // An unrecognised element is not skipped as a whole: Read advances one
                        // node, so the loop next looks at that element's contents.
                        default:
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    // Text, child end tags and other non-element nodes are stepped over one at a
                    // time.
                    reader.Read();
                }
            }
            // Consumes </GraphicTable>, leaving the caller's reader on the following sibling or on
            // the parent's end tag.
            reader.ReadEndElement();
            return graphicTable;
        }

        #region データメンバ

        private bool mEnabledForEdition;
        private int mNo;
        private string mName;
        private int mRecordNoMin;
        private int mRecordCount;
        private string mOutputFixedLengthFileName;
        private string mOutputTabDelimitedFileName;
        private string mOutputXmlFileName;
        private string mOutputBitmapFileName;
        private int mGraphicNameLengthMax;
        private int mGraphicFileSizeMax;
        private bool mInitialUse;

        #endregion
    }
}
