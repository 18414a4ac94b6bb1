/*
 * Holds the settings of a text item in a saved layout, which XML serialization reads and writes
 * under the type name Text, adding line-feed, line-width and minimum-line options to the field
 * data it inherits. Each public field maps to one XML element of the same name. The parameterless
 * constructor sets the line-feed type to Pz and both strings to empty. A second constructor takes
 * an older-format text item and passes it to the base constructor as its older field type.
 */
using System;

namespace DalleTro.Files {
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "Text")]
    public class LayoutFileItemText : LayoutFileItemField {
        // XmlElement のみをシリアル化する（XmlArray等を使わない）
        [System.Xml.Serialization.XmlElement(ElementName = "LineFeedType")]
        public LineFeedTypes LineFeedType;

        /// <summary>
        /// AutoLineFeed, LineFeedPitch, LineFeedString, LineFeedableChars and CharsPerLine also
        /// exist in LayoutFileItemTextOld2 under the same element names.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "AutoLineFeed")]
        public bool AutoLineFeed;

        [System.Xml.Serialization.XmlElement(ElementName = "LineFeedPitch")]
        public int LineFeedPitch;

        [System.Xml.Serialization.XmlElement(ElementName = "LineFeedString")]
        public string LineFeedString;

        [System.Xml.Serialization.XmlElement(ElementName = "LineFeedableChars")]
        public string LineFeedableChars;

        [System.Xml.Serialization.XmlElement(ElementName = "CharsPerLine")]
        public int CharsPerLine;

        [System.Xml.Serialization.XmlElement(ElementName = "AutoWidthReduction")]
        public bool AutoWidthReduction;

        [System.Xml.Serialization.XmlElement(ElementName = "MinimumNumberOfLines")]
        public int MinimumNumberOfLines;

        [System.Xml.Serialization.XmlElement(ElementName = "PrintableOnlyWhenDump")]
        public bool PrintableOnlyWhenDump;

        public LayoutFileItemText() : base() {
            // XmlSerializer runs this constructor before it assigns element values, so these
            // starting values remain only for elements the XML omits.
            LineFeedType = LineFeedTypes.Pz;
            LineFeedString = string.Empty;
            LineFeedableChars= string.Empty;
        }

        /// <summary>
        /// Converts the old format through the base field conversion, which starts from this type's
        /// defaults (LineFeedType Pz) and copies every field of the old item, the text ones included.
        /// </summary>
        public LayoutFileItemText(LayoutFileItemTextOld2 old) : base((LayoutFileItemFieldOld2)old) {
        }
    }
}
