/*
 * Holds the condition table of a layout file as a list of items serialized under "ConditionTable",
 * and supports deep copies of it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using DalleTro.Elements;

namespace DalleTro.Files
{
	/// <summary>
	/// レイアウトファイル(*.kbl)の条件テーブルを格納するクラスです。
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "ConditionTable")]
	public class LayoutFileConditionTableAction : MarshalByRefObject, ICloneable
	{
		/// <summary>
		/// Each list entry is serialized as an "Item" element.
		/// </summary>
		[XmlArrayItem(Type = typeof(LayoutFileConditionTableItemAction), ElementName = "Item")]
		public List<LayoutFileConditionTableItemAction> Items;

		/// <summary>
		/// 標準のコンストラクタです。
		/// </summary>
		public LayoutFileConditionTableAction()
		{
			this.Items = new List<LayoutFileConditionTableItemAction>();
		}
		/// <summary>
		/// 項目リストを指定して、LayoutFileConditionTableActionクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="items">条件テーブル項目で作成した項目リスト</param>
		public LayoutFileConditionTableAction(List<LayoutFileConditionTableItemAction> items)
		{
			// The given list is stored as is, so later changes the caller makes to it also appear
			// here.
			this.Items = items;
		}
		/// <summary>
		/// インスタンスの複製を作成します。
		/// </summary>
		/// <returns>このインスタンスの複製</returns>
		public Object Clone()
		{
			// MemberwiseClone(false) gives the copy its own remoting identity. The Items list is
			// then replaced, and each item is cloned into the new list, so original and copy share
			// no items.
			LayoutFileConditionTableAction conditionTable = (LayoutFileConditionTableAction)this.MemberwiseClone(false);
			if (this.Items != null)
			{
				conditionTable.Items = new List<LayoutFileConditionTableItemAction>();
				foreach (LayoutFileConditionTableItemAction item in this.Items)
				{
// 参照型のインスタンス変数はディープコピーします
					conditionTable.Items.Add((LayoutFileConditionTableItemAction)item.Clone());
				}
			}
			return conditionTable;
		}
	}
}
