using System;
using System.Xml.Serialization;

namespace DalleTro.Files
{
	#region "LayoutFile.PrintHistory.PrintHistoryItem"

	/// <summary>
	/// 印刷履歴を保持するクラス
	/// </summary>
	[Serializable]
	[XmlType(TypeName="PrintHistoryItem")]
	public class LayoutFilePrintHistoryItem : MarshalByRefObject, ICloneable
	{
		#region "Members"

		/// <summary>
		/// 入力データのフィールド名
		/// </summary>
		[XmlElement(ElementName="FieldName")]
		public string FieldName;

		/// <summary>
		/// 開始位置
		/// </summary>
		[XmlElement(ElementName="Start")]
		public int Start;

		/// <summary>
		/// 文字数
		/// </summary>
		[XmlElement(ElementName="Length")]
		public int Length;

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LayoutFilePrintHistoryItem()
			: base()
		{
			// FieldName starts empty rather than null so that XmlSerializer writes the element.
			FieldName = string.Empty;
			Start = 0;
			Length = 0;
		}

		/// <summary>
		/// コピーを作成します。
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// All fields are ints and an immutable string, so the member-wise copy needs nothing
			// further.
			object item = MemberwiseClone(false);
			return item;
		}
	}

	#endregion
}
