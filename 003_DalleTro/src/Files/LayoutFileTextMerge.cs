/*
 * Holds text-merge settings serialized to XML: the delimiter format, the header and numbering
 * flags, how existing data is handled, one column-mapping item for each fixed field, and a list
 * for any further fields. Clone returns a deep copy, so changes made to the copy never reach the
 * original.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalleTro.Files
{
	#region "LayoutFile.TextMerge"

	/// <summary>
	/// テキストマージの設定を保持するクラス
	/// </summary>
	[Serializable]
	[XmlType(TypeName="TextMerge")]
	public class LayoutFileTextMerge : MarshalByRefObject, ICloneable
	{
		#region "Members"

		/// <summary>
		/// ファイルの区切り文字形式
		/// </summary>
		[XmlElement(ElementName="Type")]
		public TextMergeType Type;

		/// <summary>
		/// 項目名行を使用するか
		/// </summary>
		[XmlElement(ElementName="UseHeader")]
		public bool UseHeader;

		/// <summary>
		/// 枝番号を使用するか
		/// </summary>
		[XmlElement(ElementName="AutomaticNumbering")]
		public bool AutomaticNumbering;

		/// <summary>
		/// 既存データの取り扱い
		/// </summary>
		[XmlElement(ElementName="ExistingDataHandling")]
		public ExistingDataHandlingType ExistingDataHandling;

		/// <summary>
		/// 品番の項目情報
		/// </summary>
		[XmlElement(ElementName="LayoutNo")]
		public LayoutFileTextMergeItem LayoutNo;

		/// <summary>
		/// 品名の項目情報
		/// </summary>
		[XmlElement(ElementName="LayoutName")]
		public LayoutFileTextMergeItem LayoutName;

		/// <summary>
		/// 検索品名の項目情報
		/// </summary>
		[XmlElement(ElementName="SearchName")]
		public LayoutFileTextMergeItem SearchName;

		/// <summary>
		/// 大分類の項目情報
		/// </summary>
		[XmlElement(ElementName="CategoryLarge")]
		public LayoutFileTextMergeItem CategoryLarge;

		/// <summary>
		/// 中分類の項目情報
		/// </summary>
		[XmlElement(ElementName="CategoryMiddle")]
		public LayoutFileTextMergeItem CategoryMiddle;

		/// <summary>
		/// 小分類の項目情報
		/// </summary>
		[XmlElement(ElementName="CategorySmall")]
		public LayoutFileTextMergeItem CategorySmall;

		/// <summary>
		/// フォルダーの項目情報
		/// </summary>
		[XmlElement(ElementName="ContainerMaster")]
		public LayoutFileTextMergeItem ContainerMaster;

		/// <summary>
		/// その他項目の情報
		/// </summary>
		[XmlArrayItem(Type=typeof(LayoutFileTextMergeItem), ElementName="Item")]
		public List<LayoutFileTextMergeItem> Items;

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LayoutFileTextMerge()
			: base()
		{
			// The defaults are comma-separated input, a header row in use, existing data removed,
			// and an empty list of extra items. AutomaticNumbering stays false and the seven fixed
			// items stay null until they are set. When XmlSerializer reads the object, any
			// elements present overwrite these defaults.
			Type = TextMergeType.CommaSeparated;
			UseHeader = true;
			ExistingDataHandling = ExistingDataHandlingType.Remove;
			Items = new List<LayoutFileTextMergeItem>();
		}

		/// <summary>
		/// コピーを作成します。
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// The shallow copy already carries the enum and bool values. Each reference field is
			// then replaced below, so the copy shares no item object with the original.
			LayoutFileTextMerge textMerge = (LayoutFileTextMerge)MemberwiseClone(false);

			// A null item stays null in the copy, and each item that is present is cloned through
			// its own Clone.
			if (LayoutNo != null) { textMerge.LayoutNo = (LayoutFileTextMergeItem)LayoutNo.Clone(); }
			if (LayoutName != null) { textMerge.LayoutName = (LayoutFileTextMergeItem)LayoutName.Clone(); }
			if (SearchName != null) { textMerge.SearchName = (LayoutFileTextMergeItem)SearchName.Clone(); }
			if (CategoryLarge != null) { textMerge.CategoryLarge = (LayoutFileTextMergeItem)CategoryLarge.Clone(); }
			if (CategoryMiddle != null) { textMerge.CategoryMiddle = (LayoutFileTextMergeItem)CategoryMiddle.Clone(); }
			if (CategorySmall != null) { textMerge.CategorySmall = (LayoutFileTextMergeItem)CategorySmall.Clone(); }
			if (ContainerMaster != null) { textMerge.ContainerMaster = (LayoutFileTextMergeItem)ContainerMaster.Clone(); }
			// A new list is built even when Items is empty, and elements are cloned in order, so
			// indexes match the original. A null Items stays null.
			if (Items != null)
			{
				textMerge.Items = new List<LayoutFileTextMergeItem>();
				for (int i = 0; i < Items.Count; i++)
				{
					textMerge.Items.Add((LayoutFileTextMergeItem)Items[i].Clone());
				}
			}

			return textMerge;
		}
	}

	#endregion
}
