/*
 * Represents a layout field item: its length, font, printer-font, alignment, data-source,
 * input-check and join settings, serialized under the XML type name Field. The parameterless
 * constructor fills in defaults, including JoinCount separate join entries. The second constructor
 * builds a current item from a LayoutFileItemFieldOld2. It lays the old values over a fresh
 * default instance, then maps the old Table data type onto Reference or Input. Clone adds fresh
 * copies of the byte array and the join entries to the base shallow copy.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using DalleTro.PrinterInfos;

namespace DalleTro.Files
{
    [SerializableAttribute]
    [XmlType(TypeName = "Field")]
    public class LayoutFileItemField : LayoutFileItem
    {
        /// <summary>
        /// Size of the Join array the parameterless constructor allocates, so an item built in code
        /// starts with 30 non-null join entries.
        /// </summary>
        public const int JoinCount = 30;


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


        [XmlElement(ElementName = "PrinterFontBoldMode")]
        public FontBoldModes PrinterFontBoldMode;


        [XmlElement(ElementName = "PrinterFontSmoothing")]
        public bool PrinterFontSmoothing;


        [XmlElement(ElementName = "PrinterFontProportional")]
        public bool PrinterFontProportional;


        [XmlElement(ElementName = "PrinterFontOutlineShape")]
        public FontOutlineShapeTypes PrinterFontOutlineShape;

        [XmlElement(ElementName = "FontCharset")]
        public FontCharSetTypes FontCharset;


        [XmlElement(ElementName = "FontVertical")]
        public bool FontVertical;

        [XmlElement(ElementName = "AutoAdjust")]
        public bool AutoAdjust;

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

        [XmlElement(ElementName = "PresetTableDefinitionName")]
        public string PresetTableDefinitionName;

        [XmlElement(ElementName = "DataType")]
        public DataTypes DataType;


        [XmlElement(ElementName = "Text")]
        public string Text;

        [XmlElement(ElementName = "TextUseage")]
        public TextUseageTypes TextUseage;



        [XmlElement(ElementName = "BinaryData")]
        public byte[] BinaryData;


        [XmlElement(ElementName = "ExCharNo")]
        public int ExCharNo;


        [XmlElement(ElementName = "TableConversion")]
        public bool TableConversion;


        [XmlElement(ElementName = "TableNo")]
        public int TableNo;


        [XmlElement(ElementName = "InputCharCheckType")]
        public InputCharCheckTypes InputCharCheckType;

        [XmlElement(ElementName = "InputLengthCheck")]
        public InputLengthCheckTypes InputLengthCheck;

        [XmlElement(ElementName = "SequenceInputLengthCheck")]
        public SequenceInputLengthCheckTypes SequenceInputLengthCheck;

        [XmlElement(ElementName = "UseRectangleAdjust")]
        public bool UseRectangleAdjust;
        [XmlElement(ElementName = "RectangleAdjust")]
        public int RectangleAdjust;

        [XmlElement(ElementName = "TextEditingForLorveVelCompatibility")]
        public bool TextEditingForLorveVelCompatibility;

        /// <summary>
        /// XmlArray wraps the entries in one Join element. A deserialized item holds as many
        /// entries as the XML lists, which need not be JoinCount.
        /// </summary>
        [XmlArray(ElementName = "Join")]
        public LayoutFileItemJoin[] Join;


        [XmlElement(ElementName = "ReferenceFieldName")]
        public string ReferenceFieldName;



        [XmlElement(ElementName = "SaveInputValue")]
        public bool SaveInputValue;



        [XmlElement(ElementName = "ClearTimingInput")]
        public ClearTimingSequenceTypes ClearTimingInput;



        [XmlElement(ElementName = "SetPassCheckValue")]
        public bool SetPassCheckValue;


        public LayoutFileItemField()
        {
            this.VariableLength = true;
            this.Length = 10;
            this.FontType = FontTypes.PrinterFont;
            this.FontName = Language.FontSetting.DefaultFont;
            // Parsing with the invariant culture treats a period as the decimal point on every
            // machine, so "10.5" gives 10.5 everywhere. A non-numeric size string throws
            // FormatException here.
            this.FontHeight = float.Parse(Language.FontSetting.Size, CultureInfo.InvariantCulture);
            this.PrinterFontHeight = 1;
            this.PrinterFontWidth = 1;
            this.PrinterFontOutlineHeight = 12;
            this.PrinterFontOutlineWidth = 12;
            this.PrinterFontBoldMode = FontBoldModes.Right;
            this.PrinterFontOutlineShape = FontOutlineShapeTypes.Standard;
            this.FontCharset = FontCharSetTypes.Default;
            this.HorizontalAlignment = HorizontalAlignmentTypes.Left;
            this.VerticalAlignment = VerticalAlignmentTypes.Top;
            this.Filling = FillingTypes.NotFill;
            this.PresetTableDefinitionName = string.Empty;
            this.DataType = DataTypes.Text;
            this.Text = string.Empty;
            this.TextUseage = TextUseageTypes.Default;
            this.BinaryData = new byte[0];
            this.InputCharCheckType = InputCharCheckTypes.DontCare;
            this.InputLengthCheck = InputLengthCheckTypes.DontCare;
            // Each slot gets its own instance, so no entry is null and no two entries share an
            // object; Clone depends on this when it clones every element.
            this.Join = new LayoutFileItemJoin[JoinCount];
            for (int i = 0; i < Join.Length; i++)
            {
                this.Join[i] = new LayoutFileItemJoin();
            }

            this.UseRectangleAdjust = false;
            this.RectangleAdjust = 0;


            this.ReferenceFieldName = string.Empty;
            this.SequenceInputLengthCheck = SequenceInputLengthCheckTypes.InputRequired;
            this.SaveInputValue = false;
            this.ClearTimingInput = ClearTimingSequenceTypes.None;

            this.SetPassCheckValue = false;
        }
        // Olde 形式ファイル読み込み時、バージョンに応じて読み替えを行うポイント
        public LayoutFileItemField(LayoutFileItemFieldOld2 old)
        {
            // 現在の型のインスタンスを初期状態で生成
            Type useType = this.GetType();
            // This constructor does not chain to the parameterless one, so the type's own defaults
            // are missing. A default instance of the runtime type supplies them. Because GetType
            // is used, a derived type yields its own defaults, but it must have a public
            // parameterless constructor.
            object parent = Activator.CreateInstance(useType);

            // The copy from the defaults runs first and the copy from old second, so whatever the
            // second call writes replaces the default value.
            FieldCopyUtility.CopyFields(parent, this);
            FieldCopyUtility.CopyFields(old, this);

            // TableおよびReferenceは無くなりInput & DataSetとして新UIは表現する。
            if (old.DataType == DataTypes.Table)
            {
                // For example, an old field with DataType Table and TableInputType FieldReference
                // becomes Reference, taking ReferenceFieldName from TableReferenceFieldName, and
                // TableConversion records that it came from Table.
                this.TableConversion = true;

                switch (old.TableInputType)
                {
                    case TableInputTypes.FieldReference:
                        this.DataType = DataTypes.Reference;
                        this.ReferenceFieldName = old.TableReferenceFieldName;
                        break;
                    // Input and every other table input type, including values the switch does not
                    // name, become Input.
                    case TableInputTypes.Input:
                    default:
                        this.DataType = DataTypes.Input;
                        break;
                }
            }
            else
            {
                // Every item whose old type was not Table ends with TableConversion false,
                // whatever the copies left.
                this.TableConversion = false;
            }
            

        }

        #region ICloneable メンバ

        public override object Clone()
        {
            // The base copy is shallow, so without the steps below the clone and the original
            // would share one BinaryData array and one Join array, and editing either would change
            // both.
            LayoutFileItemField itemField = (LayoutFileItemField)base.Clone();
            // A null array stays null in the clone, and an empty one gives a new empty array.
            if (this.BinaryData != null)
            {
                itemField.BinaryData = new byte[this.BinaryData.Length];
                this.BinaryData.CopyTo(itemField.BinaryData, 0);
            }

            if (this.Join != null)
            {
                itemField.Join = new LayoutFileItemJoin[this.Join.Length];

                for (int i = 0; i < this.Join.Length; i++)
                {
                    // Each entry is cloned through its own Clone, so every element must be
                    // non-null or a NullReferenceException is thrown. The new array copies the
                    // source length, which may differ from JoinCount after deserialization.
                    itemField.Join[i] =
                        (LayoutFileItemJoin)this.Join[i].Clone();
                }
            }

            return itemField;
        }

        #endregion

    }
}
