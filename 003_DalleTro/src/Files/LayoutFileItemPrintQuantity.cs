/*
 * Describes the print-quantity item of a layout file, a field whose text and integer value give
 * the number of copies. It also holds a flag for range checking and a decimal minimum and maximum,
 * each serialized under the XML element name shown.
 */
using System;
using System.Xml.Serialization;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.Files
{
    //***********************************************************************
    /// \ingroup LorveVel_file
    /// <summary>
    /// レイアウトファイルアイテム発行部数クラス
    /// </summary>
    //***********************************************************************
	[Serializable()]
	[XmlType(TypeName = "Quantity")]
	public class LayoutFileItemPrintQuantity : LayoutFileItemField
	{
		//! 発行部数
		[XmlElement(ElementName = "PrintQuantity")]
		public int PrintQuantity;

		//! 発行部数上限下限チェック
		[XmlElement(ElementName = "IsCheckRangeValue")]
		public bool IsCheckRangeValue;

		//! シーケンス開始値
		[XmlElement(ElementName = "MinimumSequenceValue")]
		public decimal MinValue;

		//! シーケンス終了値
		[XmlElement(ElementName = "MaximumSequenceValue")]
		public decimal MaxValue;

		public LayoutFileItemPrintQuantity()
		{
			// Text and PrintQuantity both start at 1. Range checking starts off, with a range of 1
			// to 9999.
			Text = "1";
			PrintQuantity = 1;
			IsCheckRangeValue = false;
			MinValue = 1;
			MaxValue = 9999;

			// Marks the item as input data and makes its first join copy the field from position
			// 1, with no zero filling.
			this.DataType = Files.DataTypes.Input;
			Join[0].JoinType = JoinTypes.FieldCopy;
			Join[0].FieldCopyStart = 1;
			Join[0].Filling = FillingTypes.NotFill;	//0埋め無しで出力
		}
	}
}
