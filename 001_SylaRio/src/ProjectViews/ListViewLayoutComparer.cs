/*
 * Orders the rows of the layout ListViews when set as their item sorter, taking the ProjectLayout
 * from each item's Tag. No compares numbers, while Name and GroupName compare text ignoring case
 * under the current culture and fall back to No on ties. Descending negates the result, and
 * SortOrder.None makes all rows equal.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace SylaRio.ProjectViews
{
	/// <summary>
	/// レイアウト一覧の比較クラス
	/// </summary>
	public class ListViewLayoutComparer : IComparer
	{
		private LayoutCompareTypes mCompareType;
		private SortOrder mSortOrder;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="compareType">比較種別</param>
		/// <param name="sortOrder">並び順</param>
		public ListViewLayoutComparer(LayoutCompareTypes compareType, SortOrder sortOrder)
		{
			this.mCompareType = compareType;
			this.mSortOrder = sortOrder;
		}

		/// <summary>
		/// 比較種別
		/// </summary>
		public LayoutCompareTypes CompareType
		{
			get { return this.mCompareType; }
		}

		/// <summary>
		/// 並び順
		/// </summary>
		public SortOrder SortOrder
		{
			get { return this.mSortOrder; }
		}

		/// <summary>
		/// 比較処理 (Tag が DalleTro.Projects.ProjectLayout でない項目は後ろへ)
		/// </summary>
		public int Compare(object x, object y)
		{
			DalleTro.Projects.ProjectLayout itemX = ((ListViewItem)x).Tag as DalleTro.Projects.ProjectLayout;
			DalleTro.Projects.ProjectLayout itemY = ((ListViewItem)y).Tag as DalleTro.Projects.ProjectLayout;

			int result;
			if (itemX == null || itemY == null)
			{
				// As in the illustration comparer, 1 - 0 = 1 puts a row without a layout after one
				// with a layout when ascending, and two such rows tie.
				result = (itemX == null ? 1 : 0) - (itemY == null ? 1 : 0);
			}
			else
			{
				switch (this.mCompareType)
				{
				case LayoutCompareTypes.No:
					result = itemX.No.CompareTo(itemY.No);
					break;
				case LayoutCompareTypes.Name:
					result = string.Compare(itemX.Name, itemY.Name, StringComparison.CurrentCultureIgnoreCase);
					if (result == 0) result = itemX.No.CompareTo(itemY.No);
					break;
				case LayoutCompareTypes.GroupName:
					// GroupName reads the displayed text of the third column rather than the
					// layout object, so each item must have at least three sub-items when this
					// type is chosen.
					result = string.Compare(((ListViewItem)x).SubItems[2].Text, ((ListViewItem)y).SubItems[2].Text, StringComparison.CurrentCultureIgnoreCase);
					if (result == 0) result = itemX.No.CompareTo(itemY.No);
					break;
				default:
					result = 0;
					break;
				}
			}

			switch (this.mSortOrder)
			{
			case SortOrder.Ascending:
				return result;
			case SortOrder.Descending:
				return -result;
			default:
				return 0;
			}
		}
	}
}
