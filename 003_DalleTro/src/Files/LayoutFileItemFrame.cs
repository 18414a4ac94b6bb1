/*
 * Holds a frame print item: line width, a dash pattern as raw bytes, corner radius and the height
 * settings tied to an underlying object, serialized as XML elements under the type name Frame.
 * Clone extends the base copy by giving the clone its own pattern array.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

using StreamingContext = System.Runtime.Serialization.StreamingContext;
using SerializationException = System.Runtime.Serialization.SerializationException;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using ISerializable = System.Runtime.Serialization.ISerializable;

using DisplayString = DalleTro.Language.DisplayString;


namespace DalleTro.Files
{
	/// <summary>
	/// 枠情報クラス。
	/// </summary>
	[Serializable()]
	[XmlType(TypeName = "Frame")]
	public class LayoutFileItemFrame : LayoutFileItem
	{
		#region フィールド
		/// <summary>
		/// 線の太さ。[ 1～7 ]
		/// </summary>
		[XmlElement(ElementName = "LineWidth")]
		public int LineWidth;

		/// <summary>
		/// 線の種類。
		/// </summary>
		[XmlElement(ElementName = "Pattern", DataType = "hexBinary")]
		public Byte[] Pattern;

		/// <summary>
		/// 角丸半径 X。
		/// </summary>
		[XmlElement(ElementName = "CornerRadius")]
		public int CornerRadius;


		/// <summary>
		/// 下地オブジェクト高さ。
		/// </summary>
		[XmlElement(ElementName = "UnderlyingObjectHeight")]
		public String UnderlyingObjectHeight;

		/// <summary>
		/// 基準位置（高さ）。
		/// </summary>
		[XmlElement(ElementName = "BasePositionHeight")]
		public BasePositionTypes BasePositionHeight;

		/// <summary>
		/// 相対値（高さ）。
		/// </summary>
		[XmlElement(ElementName = "RelativeValueHeight")]
		public decimal RelativeValueHeight;
		#endregion



		#region メソッド
		/// <summary>
		/// 初期化。
		/// </summary>
		public LayoutFileItemFrame()
			: base()
		{
			this.LineWidth = 2;
			// An empty array rather than null is copied by Clone and written as an empty hexBinary
			// element.
			this.Pattern = new Byte[0];
			this.CornerRadius = 0;
			// A null height is omitted by XmlSerializer when the item is written.
			this.UnderlyingObjectHeight = null;
			this.BasePositionHeight = BasePositionTypes.UnderOfBorder;
			this.RelativeValueHeight = new decimal(0);
		}
		#endregion

		
		
		#region IClonable メンバ
		/// <summary>
		/// このインスタンスの複製を作成する。
		/// </summary>
		/// <remarks>
		/// ディープコピーを実行
		/// </remarks>
		/// <returns>このインスタンスの複製</returns>
		public override object Clone()
		{
			// The cast requires base.Clone to return an instance of this runtime type; every other
			// field comes over as the base copy made it.
			LayoutFileItemFrame layoutFileItemFrame = (LayoutFileItemFrame) base.Clone();
			// Allocates and fills a separate array so editing the clone's pattern cannot change
			// the original; a null pattern stays as base.Clone left it.
			if (this.Pattern != null)
			{
				layoutFileItemFrame.Pattern = new byte[Pattern.Length];
				Pattern.CopyTo(layoutFileItemFrame.Pattern, 0);
			}

			return layoutFileItemFrame;
		}
		#endregion
	}
}
