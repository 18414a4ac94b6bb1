/*
 * Reads a SystemTable XML element into a name, a console-data flag and a list of table columns,
 * which are exposed through read-only properties. Read walks the element's children. It hands each
 * TableColumn element to InputDeviceTableColumnInfo.Read and the Name element to
 * PrinterInfo.ReadElementContentAsLanguage, and it leaves the reader just past the closing
 * SystemTable tag.
 */
using System.Collections.Generic;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    public class InputDeviceSystemTableInfo
    {
        public const string TAG_SystemTable = "SystemTable";
        private const string TAG_Name = "Name";
        private const string TAG_IsAvailableConsoleData = "IsAvailableConsoleData";

        private string mName;
        private bool mIsAvailableConsoleData;
        private List<InputDeviceTableColumnInfo> mTableColumns;

        public InputDeviceSystemTableInfo()
        {
            this.mName = string.Empty;
            this.mTableColumns = new List<InputDeviceTableColumnInfo>();
        }

        public string Name { get { return this.mName; } }
        public bool IsAvailableConsoleData { get { return this.mIsAvailableConsoleData; } }
        /// <summary>
        /// AsReadOnly wraps the internal list, so callers see the columns added by Read but cannot
        /// change them.
        /// </summary>
        public IList<InputDeviceTableColumnInfo> TableColumns { get { return this.mTableColumns.AsReadOnly(); } }

        public static InputDeviceSystemTableInfo Read(XmlReader reader)
        {
            var result = new InputDeviceSystemTableInfo();

            // If the reader is not already on a SystemTable start tag, it moves to the first
            // SystemTable descendant of the current node. ReadStartElement below throws
            // XmlException when none was found.
            if (!reader.IsStartElement(TAG_SystemTable)) {
                reader.ReadToDescendant(TAG_SystemTable);
            }

            reader.ReadStartElement(TAG_SystemTable);

            // The loop ends at the SystemTable end tag or at end of input. Each handled case
            // consumes its whole element, while other nodes are stepped over one node at a time.
            while (((reader.NodeType != XmlNodeType.EndElement) || (reader.Name != TAG_SystemTable)) && !reader.EOF) {
                if (reader.IsStartElement()) {
                    switch (reader.Name) {
                        case TAG_Name:
                            result.mName = PrinterInfo.ReadElementContentAsLanguage(reader);
                            break;
                        case TAG_IsAvailableConsoleData:
                            // Accepts XML Schema boolean text such as true, false, 1 or 0. When
                            // the element is absent, the flag stays false.
                            result.mIsAvailableConsoleData = reader.ReadElementContentAsBoolean();
                            break;
                        case "TableColumn":
                            result.mTableColumns.Add(InputDeviceTableColumnInfo.Read(reader));
                            break;
                        default:
                            reader.Read();
                            break;
                    }
                } else {
                    reader.Read();
                }
            }

            // Consumes the closing SystemTable tag. If the loop stopped at end of input instead,
            // this throws XmlException.
            reader.ReadEndElement();

            return result;
        }
    }
}
