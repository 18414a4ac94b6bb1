/*
 * Holds one input item of a layout file, made up of a field name and how that field is displayed
 * on screen. It is serialized as XML and copied through Clone.
 */
using System;
using System.Xml.Serialization;
using Language = DalleTro.Language;

namespace DalleTro.Files {
	/// <summary>レイアウトファイル用-入力項目</summary>
	[Serializable]
	[XmlTypeAttribute(TypeName = "InputItem")]
	public class LayoutFileInputItem : MarshalByRefObject, ICloneable {
		/// <summary>新しいインスタンスを生成する</summary>
		public LayoutFileInputItem() {
			// DisplayMode keeps the default value of DisplayModeTypes.
			this.FieldName = String.Empty;
		}

		#region シリアライズ用メンバ

		/// <summary>フィールド名</summary>
		[XmlElement(ElementName = "FieldName")]
		public string FieldName;

		/// <summary>画面に表示するフィールドの種類</summary>
		[XmlElement(ElementName = "DisplayMode")]
		public DisplayModeTypes DisplayMode;

		#endregion

		#region ICloneable メンバ

		/// <summary>クローンを作成</summary>
		/// <returns>作成されたクローン</returns>
		public object Clone() {
			//MemberwiseClone : 現在のObjectの簡易タイプのコピーを作成
			object clone = this.MemberwiseClone(false);
			// The copy is shallow and gets no remoting identity of its own.
			return clone;
		}

		#endregion
	}
}
