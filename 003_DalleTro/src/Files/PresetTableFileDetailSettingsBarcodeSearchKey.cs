/*
 * Stores how a search key is taken from a scanned barcode: the match type, whether a column is
 * used and which one, the separator, and the start position and length of the part to use. It is
 * serialized to XML and can be copied with Clone.
 */
using System;
using System.Xml.Serialization;

namespace DalleTro.Files
{
	#region "PresetTableFile.Detail.Settings.BarcodeSearchKey"

	/// <summary>
	/// バーコードが入力された時のフォーカス移動に使用する検索キーの設定を保持するクラス
	/// </summary>
	[Serializable]
	[XmlType(TypeName="PresetTableDetailSettingsBarcodeSearchKey")]
	public class PresetTableFileDetailSettingsBarcodeSearchKey : MarshalByRefObject, ICloneable
	{
		#region "Members"

		/// <summary>
		/// 検索キー項目
		/// </summary>
		[XmlElement(ElementName="BarcodeSearchType")]
		public GrantAttributeBarcodeSearchTypes BarcodeSearchType;

		/// <summary>
		/// 検索キー項目利用設定
		/// </summary>
		[XmlElement(ElementName="IsEnableColumn")]
		public bool IsEnableColumn;

		/// <summary>
		/// 使用する項目リストのインデックス
		/// </summary>
		[XmlElement(ElementName="ColumnIndex")]
		public int ColumnIndex;

		/// <summary>
		/// 区切り文字タイプ
		/// </summary>
		[XmlElement(ElementName="SeparateString")]
		public SeparateStringTypes SeparateStringType;

		/// <summary>
		/// 検索キーの切り出し開始位置
		/// </summary>
		[XmlElement(ElementName="StartIndex")]
		public int StartIndex;

		/// <summary>
		/// 取得文字数。ゼロだと検索キー全てを使用します。
		/// </summary>
		[XmlElement(ElementName="Length")]
		public int Length;

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PresetTableFileDetailSettingsBarcodeSearchKey()
			: base()
		{
			// The defaults are exact match, column 1, comma separator, start position 1 and length
			// 0. IsEnableColumn keeps its default of false.
			BarcodeSearchType = GrantAttributeBarcodeSearchTypes.ExactMatch;
			ColumnIndex = 1;
			SeparateStringType = SeparateStringTypes.Comma;
			StartIndex = 1;
			Length = 0;
		}

		/// <summary>
		/// コピーを作成します。
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// Every field is a value type or an enum, so the memberwise copy is already fully
			// independent of the original.
			PresetTableFileDetailSettingsBarcodeSearchKey searchKey = (PresetTableFileDetailSettingsBarcodeSearchKey)MemberwiseClone(false);
			return searchKey;
		}
	}

	#endregion
}
