/*
 * Reads the text-item limits of an input device model from XML: the maximum field length and which
 * data types (Input, ExChar, Joined, Reference) are allowed. Objects are filled only by the static
 * Read method, which writes the private fields directly, so the values are fixed once read. Any
 * element missing from the XML leaves its default of 0 or false.
 */
#region Imports

using System.Resources;

using DalleTro.CommandBuilder;
using System.Xml;

#endregion


namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// The table of information of 入力装置モデル定義ファイル Text item
    /// </summary>
    public class InputDeviceTextItemInfo
    {
        public const string TAG_TextItem = @"TextItem";
        private const string TAG_FieldLengthMax = @"FieldLengthMax";
        private const string TAG_IsAvailableDataTypeInput = @"IsAvailableDataTypeInput";
        private const string TAG_IsAvailableDataTypeExChar = @"IsAvailableDataTypeExChar";
        private const string TAG_IsAvailableDataTypeJoined = @"IsAvailableDataTypeJoined";
        private const string TAG_IsAvailableDataTypeReference = @"IsAvailableDataTypeReference";

        int mFieldLengthMax;
        bool mIsAvailableDataTypeInput;
        bool mIsAvailableDataTypeExChar;
        bool mIsAvailableDataTypeJoined;
        bool mIsAvailableDataTypeReference;
        
        public InputDeviceTextItemInfo()
        {
        }

        /// <summary>
        /// Gets FieldLengthMax.
        /// </summary>
        public int FieldLengthMax
        {
            get { return mFieldLengthMax; }
        }

        /// <summary>
        /// Gets IsAvailableDataTypeInput.
        /// </summary>
        public bool IsAvailableDataTypeInput
        {
            get { return mIsAvailableDataTypeInput; }
        }

        /// <summary>
        /// Gets IsAvailableDataTypeExChar.
        /// </summary>
        public bool IsAvailableDataTypeExChar
        {
            get { return mIsAvailableDataTypeExChar; }
        }

        /// <summary>
        /// Gets IsAvailableDataTypeJoined.
        /// </summary>
        public bool IsAvailableDataTypeJoined
        {
            get { return mIsAvailableDataTypeJoined; }
        }

        /// <summary>
        /// Gets IsAvailableDataTypeReference.
        /// </summary>
        public bool IsAvailableDataTypeReference
        {
            get { return mIsAvailableDataTypeReference; }
        }

        public static InputDeviceTextItemInfo Read(XmlReader reader)
        {
            InputDeviceTextItemInfo about = new InputDeviceTextItemInfo();
            // If the reader is not already on a TextItem start tag, it moves to the first TextItem
            // below the current node. ReadStartElement then throws if none was found.
            if (!reader.IsStartElement(TAG_TextItem))
            {
                reader.ReadToDescendant(TAG_TextItem);
            }
            reader.ReadStartElement(TAG_TextItem);
            // The loop stops at the closing TextItem tag or at the end of input. The
            // ReadElementContentAs calls already move past the element they read, so only other
            // nodes need an explicit Read.
            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_TextItem) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_FieldLengthMax:
                            // Content that cannot be read as an integer here, or as a boolean in
                            // the cases below, makes the read throw.
                            about.mFieldLengthMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_IsAvailableDataTypeInput:
                            about.mIsAvailableDataTypeInput = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsAvailableDataTypeExChar:
                            about.mIsAvailableDataTypeExChar = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsAvailableDataTypeJoined:
                            about.mIsAvailableDataTypeJoined = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsAvailableDataTypeReference:
                            about.mIsAvailableDataTypeReference = reader.ReadElementContentAsBoolean();
                            break;
                        default:
                            // An unknown element is stepped into one node at a time rather than
                            // skipped. Its children are then examined by the same switch, so a
                            // matching name nested inside it is still read.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Consumes the closing TextItem tag and leaves the reader just after the item for the
            // caller.
            reader.ReadEndElement();
            return about;
        }
    }
}
