/*
 * Describes an earlier layout field shape, read under the same XML type name Field and mostly the
 * same element names as LayoutFileItemField. It has no constructor or methods.
 * LayoutFileItemField's converting constructor reads its values and uses DataType, TableInputType
 * and TableReferenceFieldName to map table fields. Unlike the current class, it carries table
 * input and sequence settings. It lacks newer elements such as PrinterFontBoldMode, AutoAdjust and
 * TextUseage.
 */
using System;
using System.Xml.Serialization;
using DalleTro.Elements;
using DalleTro.PrinterInfos;

namespace DalleTro.Files
{
    [Serializable]
    [XmlType(TypeName = "Field")]
    public class LayoutFileItemFieldOld2 : LayoutFileItem
    {
        public const int JoinCount = 8;


        /// <summary>
        /// With no constructor here, strings such as FontName and Text are null, numbers are zero
        /// and enums take their zero value unless the XML sets them; the LayoutFileItem base fields
        /// still get their defaults.
        /// </summary>
        [XmlElement(ElementName = "VariableLength")]
        public bool VariableLength;


        [XmlElement(ElementName = "Length")]
        public int Length;


        [XmlElement(ElementName = "FontType")]
        public FontTypes FontType;


        [XmlElement(ElementName = "FontName")]
        public string FontName;


        [XmlElement(ElementName = "FontHeight")]
        public float FontHeight;


        [XmlElement(ElementName = "FontWidth")]
        public float FontWidth;


        [XmlElement(ElementName = "FontBold")]
        public bool FontBold;


        [XmlElement(ElementName = "FontItalic")]
        public bool FontItalic;


        [XmlElement(ElementName = "FontUnderline")]
        public bool FontUnderline;


        [XmlElement(ElementName = "FontStrikeOut")]
        public bool FontStrikeOut;


        [XmlElement(ElementName = "PrinterFontNo")]
        public int PrinterFontNo;

        [XmlElement(ElementName = "PrinterFontHeight")]
        public int PrinterFontHeight;

        [XmlElement(ElementName = "PrinterFontWidth")]
        public int PrinterFontWidth;

        [XmlElement(ElementName = "PrinterFontOutlineHeight")]
        public float PrinterFontOutlineHeight;


        [XmlElement(ElementName = "PrinterFontOutlineWidth")]
        public float PrinterFontOutlineWidth;


        [XmlElement(ElementName = "PrinterFontBold")]
        public bool PrinterFontBold;


        [XmlElement(ElementName = "PrinterFontSmoothing")]
        public bool PrinterFontSmoothing;


        [XmlElement(ElementName = "PrinterFontProportional")]
        public bool PrinterFontProportional;


        [XmlElement(ElementName = "PrinterFontOutlineShape")]
        public FontOutlineShapeTypes PrinterFontOutlineShape;

        [XmlElement(ElementName = "FontCharset")]
        public DalleTro.Files.FontCharSetTypes FontCharset;


        [XmlElement(ElementName = "FontVertical")]
        public bool FontVertical;


        [XmlElement(ElementName = "CharPitch")]
        public int CharPitch;


        [XmlElement(ElementName = "HorizontalAlignment")]
        public HorizontalAlignmentTypes HorizontalAlignment;


        [XmlElement(ElementName = "VerticalAlignment")]
        public VerticalAlignmentTypes VerticalAlignment;


        [XmlElement(ElementName = "Filling")]
        public FillingTypes Filling;

        [XmlElement(ElementName = "DataSet")]
        public bool DataSet;

        /// <summary>
        /// The converting constructor compares this with DataTypes.Table to decide whether to remap
        /// the field.
        /// </summary>
        [XmlElement(ElementName = "DataType")]
        public DataTypes DataType;


        [XmlElement(ElementName = "Text")]
        public string Text;



        [XmlElement(ElementName = "BinaryData")]
        public byte[] BinaryData;


        [XmlElement(ElementName = "ExCharNo")]
        public int ExCharNo;


        [XmlElement(ElementName = "TableNo")]
        public int TableNo;


        /// <summary>
        /// Used only when DataType is Table: FieldReference turns the converted field into
        /// Reference, and every other value turns it into Input.
        /// </summary>
        [XmlElement(ElementName = "TableInputType")]
        public TableInputTypes TableInputType;

        /// <summary>
        /// Carried into ReferenceFieldName of the converted field only in the FieldReference case.
        /// </summary>
        [XmlElement(ElementName = "TableReferenceFieldName")]
        public string TableReferenceFieldName;


        [XmlElement(ElementName = "InputCharCheckType")]
        public InputCharCheckTypes InputCharCheckType;

        [XmlElement(ElementName = "InputLengthCheck")]
        public InputLengthCheckTypes InputLengthCheck;



        /// <summary>
        /// Nothing allocates this array, so Join stays null unless the XML has a Join element, and
        /// then holds exactly the entries written there.
        /// </summary>
        [XmlArray(ElementName = "Join")]
        public LayoutFileItemJoin[] Join;


        [XmlElement(ElementName = "ReferenceFieldName")]
        public string ReferenceFieldName;


        /// <summary>
        /// Sequence through SequenceDigitType have no same-named field in LayoutFileItemField.
        /// </summary>
        [XmlElement(ElementName = "Sequence")]
        public bool Sequence;

        [XmlElement(ElementName = "SequenceCopy")]
        public int SequenceCopy;

        [XmlElement(ElementName = "SequenceChangeValue")]
        public int SequenceChangeValue;

        [XmlElement(ElementName = "SequenceLength")]
        public int SequenceLength;

        [XmlElement(ElementName = "SequenceLowerNoEffect")]
        public int SequenceLowerNoEffect;


        [XmlElement(ElementName = "SequenceDigitType")]
        public SequenceDigitTypes SequenceDigitType;

    }

}
