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
    public class LayoutFileItemPriceOld2 : LayoutFileItemFieldOld2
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
        /// <para>既定コンストラクタ（Old2ファイル変換専用）</para>
        /// </summary>
        public LayoutFileItemPriceOld2()
        {}
        #endregion
    }
}
