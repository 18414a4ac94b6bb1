/*
 * Defines the XML-serialized price field of a layout. It adds the value range, currency symbol
 * placement, digit grouping, decimal places, calculation and rounding settings to the base field
 * item, and each is written as an element named by its XmlElement attribute. The parameterless
 * constructor sets defaults, some of which override base field values. The conversion constructor
 * only passes the older price item to the base constructor, and none of the price settings are
 * copied in this class.
 */
using System;
using DalleTro.PrinterInfos;
using System.Xml;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// <para>LayoutFileItem価格オブジェクトクラス</para>
    /// <para>LayoutFileItem price object class</para>
    /// </summary>
    [Serializable]
    [XmlType(TypeName="Price")]
    public class LayoutFileItemPrice : LayoutFileItemField
    {
        /// <summary>
        /// <para>最小値</para>
        /// </summary>
        [XmlElement(ElementName="MinValue")]
        public decimal MinValue;
        /// <summary>
        /// <para>最大値</para>
        /// </summary>
        [XmlElement(ElementName = "MaxValue")]
        public decimal MaxValue;
        /// <summary>
        /// <para>CurrencySymbolPositionTypesで指定</para>
        /// </summary>
        [XmlElement(ElementName = "SymbolPosition")]
        public CurrencySymbolPositionTypes SymbolPosition;
        /// <summary>
        /// <para>位取りを行う</para>
        /// </summary>
        [XmlElement(ElementName = "CommaFormat")]
        public bool CommaFormat;
        /// <summary>
        /// <para>桁数</para>
        /// </summary>
        [XmlElement(ElementName = "DecimalPoint")]
        public int DecimalPoint;
        /// <summary>
        /// <para>計算方</para>
        /// </summary>
        [XmlElement(ElementName = "Calculation")]
        public PriceCalculationType Calculation;
        /// <summary>
        /// <para>切捨</para>
        /// </summary>
        [XmlElement(ElementName = "RoundType")]
        public PriceRoundTypes RoundType;
        /// <summary>
        /// <para>RoundPointTypesで指定</para>
        /// </summary>
        [XmlElement(ElementName = "RoundPoint")]
        public RoundPointTypes RoundPoint;
        /// <summary>
        /// <para>設定値記録オブジェクトを参照する</para>
        /// </summary>
        [XmlElement(ElementName = "ExtendReferenceObject")]
        public bool ExtendReferenceObject;

        #region コンストラクタ
        /// <summary>
        /// <para>既定値コンストラクタ</para>
        /// </summary>
        public LayoutFileItemPrice()
        {
            // Default Values
            this.Length = 6;
            // Alignment and filling are set to right alignment with space filling for prices,
            // replacing whatever the base field chose, together with a six-character Length.
            this.HorizontalAlignment = HorizontalAlignmentTypes.Right;
            this.Filling = FillingTypes.AlignRightWithSpace;
            this.MinValue = 0;
            // The long literal converts implicitly to decimal, so the accepted range runs from 0
            // up to 9,999,999,999.
            this.MaxValue = 9999999999L;
            this.SymbolPosition = CurrencySymbolPositionTypes.Prefix;
            this.CommaFormat = true;
            // DecimalPoint 0 makes whole amounts the default.
            this.DecimalPoint = 0;
            // Calculation starts at NoCalculation, but rounding is still given concrete defaults:
            // round to nearest at one decimal place.
            this.Calculation = PriceCalculationType.NoCalculation;
            this.RoundType = PriceRoundTypes.RoundedNearest;
            this.RoundPoint = RoundPointTypes.OnePlaceofDecimals;
            // ExtendReferenceObject starts false, so a new price item does not refer to the
            // setting record object unless it is switched on.
            this.ExtendReferenceObject = false;
        }
        /// <summary>
        /// <para>値変換コンストラクタ</para>
        /// </summary>
        /// <param name="old">Old Data</param>
        public LayoutFileItemPrice(LayoutFileItemPriceOld2 old) : base(old)
        {}
        #endregion
    }
}
