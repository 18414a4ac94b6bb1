/*
 * Abstract base for one item on a layout, holding its name, position, size, rotation and print
 * flags as public fields that XmlSerializer writes under the element names in the attributes. The
 * constructor sets the defaults an item gets when built in code. Clone gives a shallow copy, which
 * subclasses extend for their own reference fields.
 */
namespace DalleTro.Files
{
    using System;
    using System.Xml.Serialization;
    using DalleTro.PrinterInfos;

    [System.SerializableAttribute]
    [XmlType(TypeName = "Item")]
    public abstract class LayoutFileItem : MarshalByRefObject, ICloneable
    {
        [XmlElement(ElementName = "Name")]
        public string Name;

        [XmlElement(ElementName = "X")]
        public int X;

        [XmlElement(ElementName = "Y")]
        public int Y;

        [XmlElement(ElementName = "Width")]
        public int Width;

        [XmlElement(ElementName = "Height")]
        public int Height;

        [XmlElement(ElementName = "Rotation")]
        public RotationTypes Rotation;

        [XmlElement(ElementName = "Reverse")]
        public bool Reverse;

        [XmlElement(ElementName = "Printable")]
        public bool Printable;

        [XmlElement(ElementName = "UnderlyingObject")]
        public string UnderlyingObject;

        [XmlElement(ElementName = "RelativeValue")]
        public decimal RelativeValue;


        [XmlElement(ElementName = "SetPrintCount")]
        public int SetPrintCount;


        [XmlElement(ElementName = "HeadLabelItem")]
        public bool HeadLabelItem;


        [XmlElement(ElementName = "TailLabelItem")]
        public bool TailLabelItem;


        /// <summary>
        /// XmlSerializer runs this parameterless constructor before it fills fields, so any element
        /// missing from the XML keeps these values, such as Printable true and SetPrintCount 1.
        /// </summary>
        public LayoutFileItem()
        {
            this.Name = string.Empty;
            this.X = 0;
            this.Y = 0;
            this.Width = 0;
            this.Height = 0;
            this.Rotation = RotationTypes.Rotation0;
            this.Reverse = false;
            this.Printable = true;
            this.UnderlyingObject = string.Empty;
            this.RelativeValue = 0;
            this.SetPrintCount = 1;
            HeadLabelItem = false;
            TailLabelItem = false;
        }


        #region ICloneable メンバ

        public virtual object Clone()
        {
            // MemberwiseClone copies each field as it stands, so reference fields are shared
            // between the copy and the original until an override replaces them.
            object item = this.MemberwiseClone();

            return item;
        }

        #endregion
    }
}
