/*
 * Describes a text item in an older layout format, deserialized from XML under the same type name
 * Text as the current text item. It adds line-feed and characters-per-line settings to its base
 * field data and is the input of LayoutFileItemText's converting constructor.
 */
using System;
namespace DalleTro.Files {
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "Text")]
    public class LayoutFileItemTextOld2 : LayoutFileItemFieldOld2 {
        // XmlElement のみをシリアル化する（XmlArray等を使わない）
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
    }
}
