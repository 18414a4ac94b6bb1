using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// Class that stores calculation operator information.
    /// </summary>
    [Serializable]
    [XmlType("CalculateOperator")]
    public class LayoutFileItemCalculateOperator : MarshalByRefObject, ICloneable, IComparer<LayoutFileItemCalculateOperator>
    {
        /// <summary>
        /// Initialize an object.
        /// </summary>
        public LayoutFileItemCalculateOperator()
        {
            // These defaults are also what XmlSerializer leaves in place for elements missing from
            // a saved layout.
            Token = string.Empty;
            PrecedenceLevel = PrecedenceLevels.NONE;
            TokenClass = TokenClasses.KEYWORD;
            FieldName = string.Empty;
            // Copy start and length both default to 1, and the start looks one-based; this class
            // does not check the range.
            FieldCopyStart = 1;
            FieldCopyLength = 1;
            IsDesignatedCopyLength = false;
            CalculateOrder = 0;
            ReferencedSectionNo = 0;
            FirstArgumentReferenceNo = 0;
            SecondArgumentReferenceNo = 0;
            ThirdArgumentReferenceNo = 0;
            IsMinus = false;
            IsPlus = false;
        }

        /// <summary>
        /// The operator string.
        /// </summary>
        [XmlElement("Token")]
        public string Token;

        /// <summary>
        /// An enumeration value that indicates the operator level.
        /// </summary>
        [XmlElement("PrecedenceLevel")]
        public PrecedenceLevels PrecedenceLevel;

        /// <summary>
        /// An enumeration value represents the token type.
        /// </summary>
        [XmlElement("TokenClass")]
        public TokenClasses TokenClass;

        /// <summary>
        /// A field name.
        /// </summary>
        [XmlElement("FieldName")]
        public string FieldName;

        /// <summary>
        /// Copy start position.
        /// </summary>
        [XmlElement("FieldCopyStart")]
        public int FieldCopyStart;

        /// <summary>
        /// Copy length.
        /// </summary>
        [XmlElement("FieldCopyLength")]
        public int FieldCopyLength;

        /// <summary>
        /// A value indicates the designation of copy length
        /// </summary>
        [XmlElement("IsDesignatedCopyLength")]
        public bool IsDesignatedCopyLength;

        /// <summary>
        /// The operation order of the token.
        /// </summary>
        [XmlElement("CalculateOrder")]
        public int CalculateOrder;

        /// <summary>
        /// A token that defines the section reference operation.
        /// </summary>
        [XmlElement("ReferencedSectionNo")]
        public int ReferencedSectionNo;

        /// <summary>
        /// Argument reference operator as token.
        /// </summary>
        [XmlElement("FirstArgumentReferenceNo")]
        public int FirstArgumentReferenceNo;

        /// <summary>
        /// Argument reference operator as token.
        /// </summary>
        [XmlElement("SecondArgumentReferenceNo")]
        public int SecondArgumentReferenceNo;

        /// <summary>
        /// Argument reference operator as token.
        /// </summary>
        [XmlElement("ThirdArgumentReferenceNo")]
        public int ThirdArgumentReferenceNo;

        /// <summary>
        /// The flag that indicates token is a "-" operator.
        /// </summary>
        [XmlElement("IsMinus")]
        public bool IsMinus;

        /// <summary>
        /// The flag that indicates token is a "+" operator.
        /// </summary>
        [XmlElement("IsPlus")]
        public bool IsPlus;

        /// <summary>
        /// Get a clone.
        /// </summary>
        /// <returns>Copied object</returns>
        public object Clone()
        {
            // MemberwiseClone(false) gives the copy a new remoting identity. Every field is a
            // value or an immutable string, so the shallow copy shares no mutable state.
            var copy = (LayoutFileItemCalculateOperator)MemberwiseClone(false);
            return copy;
        }

        /// <summary>
        /// Perform a comparison.
        /// </summary>
        /// <param name="x">Objects to compare</param>
        /// <param name="y">Objects to compare</param>
        /// <returns>
        /// -1:x is smaller  0:x and y are the same
        /// 1:x is bigger
        /// </returns>
        public int Compare(LayoutFileItemCalculateOperator x, LayoutFileItemCalculateOperator y)
        {
            // A null argument or a null Token throws NullReferenceException.
            // The order is by Token first, using culture-sensitive string comparison, then by
            // PrecedenceLevel. Other fields are ignored, so operators that differ only in other
            // fields compare as equal.
            if (x.Token.CompareTo(y.Token) > 0) { return 1; }
            else if (x.Token.CompareTo(y.Token) < 0) { return -1; }
            if (x.PrecedenceLevel > y.PrecedenceLevel) { return 1; }
            else if (x.PrecedenceLevel < y.PrecedenceLevel) { return -1; }
            return 0;
        }
    }
}
