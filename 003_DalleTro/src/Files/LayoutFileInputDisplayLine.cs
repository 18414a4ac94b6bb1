/*
 * Holds one display line of a layout file's input section as public fields that are serialized as
 * XML elements: a field name, literal text, a start position, a character count and a fill
 * setting. Clone copies the line.
 */
using System;
using System.Xml.Serialization;
using Language = DalleTro.Language;
using PrinterInfos = DalleTro.PrinterInfos;

namespace DalleTro.Files {
	/// <summary>レイアウトファイル用-入力表示</summary>
	[Serializable]
	[XmlTypeAttribute(TypeName = "InputDisplayLine")]
	public class LayoutFileInputDisplayLine : MarshalByRefObject, ICloneable {/*表示書式管理クラス*/

		/// <summary>新しいインスタンスを生成する</summary>
		public LayoutFileInputDisplayLine() {
			this.FieldName = String.Empty;
			this.Text = String.Empty;
			// StartPos and Count start at -1 until they are set, and Filling starts as NotFill.
			this.StartPos = -1;
			this.Count = -1;
			this.Filling = PrinterInfos.FillingTypes.NotFill;
		}

		#region シリアライズ用メンバ

		/// <summary>フィールド名</summary>
		[XmlElement(ElementName = "FieldName")]
		public string FieldName;

		/// <summary>データ表示する文字列</summary>
		[XmlElement(ElementName = "Text")]
		public string Text;

		/// <summary>データ表示開始位置</summary>
		[XmlElement(ElementName = "StartPos")]
		public int StartPos;

		/// <summary>表示文字数</summary>
		[XmlElement(ElementName = "Count")]
		public int Count;

		/// <summary>足りない文字を埋める設定</summary>
		[XmlElement(ElementName = "Filling")]
		public PrinterInfos.FillingTypes Filling;

		#endregion

		#region ICloneable メンバ

		/// <summary>クローンを作成</summary>
		/// <returns>作成されたクローン</returns>
		public object Clone() {
			//MemberwiseClone : 現在のObjectの簡易タイプのコピーを作成
			object clone = this.MemberwiseClone(false);
			// MemberwiseClone(false) copies every field into a new object but does not carry over
			// the remoting identity. The fields are strings, ints and an enum, so the copy shares
			// no mutable state with the original.
			return clone;
		}

		#endregion
	}
}
