/*
 * Holds the settings of a calculated layout field: a GUI and simulation expression, the
 * ScandExpression string and two lists of operator entries, each mapped to an XML element for
 * serialization.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace DalleTro.Files
{
    //***********************************************************************
    /// \ingroup LorveVel_file
    /// <summary>
    /// 計算フィールド情報格納クラス
	/// <p>計算式と演算子情報を格納します</p>
    /// </summary>
    //***********************************************************************
	[Serializable()]
	[XmlType(TypeName="Calculate")]
	public class LayoutFileItemCalculateSettings : MarshalByRefObject, ICloneable
	{
		//! GUI・シミュレーション計算式
		[XmlElement(ElementName="Expression")]
		public string Expression;

		//! スキャンモードにて4桁以下の数値に付与している符号とデータを結合した計算式
		//  例：+1,-1,+100,-100,123,-123,+ab,-ab,+12,-12,12+,12-,+12+,-12+,+12-,-12-
		[XmlElement(ElementName = "ScandExpression")]
		public string ScandExpression;

		//! 単位計算フィールドの演算子情報
		//  +length+mi+4+1+2
		[XmlArray(ElementName="CalculateOperators")]
		public List<LayoutFileItemCalculateOperator> CalculateOperators;

		//! 出力時の計算フィールドの演算子情報
		//  ; 0-1111|0|4|4|JanCode,; 0-2222|1|12|12|Description
		[XmlArray(ElementName="OutputCalculateOperators")]
		public List<LayoutFileItemCalculateOperator> OutputCalculateOperators;

		/// <summary>
		/// Sets both strings to empty and both lists to new empty lists, so a fresh instance never
		/// holds null in these fields; an element missing from deserialized XML keeps these
		/// defaults.
		/// </summary>
		public LayoutFileItemCalculateSettings()
		{
			Expression = string.Empty;
			ScandExpression = string.Empty;
			CalculateOperators = new List<LayoutFileItemCalculateOperator>();
			OutputCalculateOperators = new List<LayoutFileItemCalculateOperator>();
		}

		public object Clone()
		{
			// MemberwiseClone makes a shallow copy, so the clone and the original share the same
			// CalculateOperators and OutputCalculateOperators list instances. Passing false means
			// the clone does not keep the original's remoting identity.
			LayoutFileItemCalculateSettings cloneClass = (LayoutFileItemCalculateSettings)base.MemberwiseClone(false);
			return cloneClass;
		}
	}
}
