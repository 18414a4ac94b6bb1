using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace SylaRio.ProjectViews
{
	/// <summary>
	/// プリセットレイアウト一覧の比較クラス
	/// </summary>
	public class ListViewPresetLayoutComparer : IComparer
	{
		private PresetLayoutCompareTypes mCompareType;
		private SortOrder mSortOrder;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="compareType">比較種別</param>
		/// <param name="sortOrder">並び順</param>
		public ListViewPresetLayoutComparer(PresetLayoutCompareTypes compareType, SortOrder sortOrder)
		{
			this.mCompareType = compareType;
			this.mSortOrder = sortOrder;
		}

		/// <summary>
		/// 比較種別
		/// </summary>
		public PresetLayoutCompareTypes CompareType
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
		/// 比較処理 (Tag が DalleTro.Projects.ProjectPresetLayout でない項目は後ろへ)
		/// </summary>
		public int Compare(object x, object y)
		{
			DalleTro.Projects.ProjectPresetLayout itemX = ((ListViewItem)x).Tag as DalleTro.Projects.ProjectPresetLayout;
			DalleTro.Projects.ProjectPresetLayout itemY = ((ListViewItem)y).Tag as DalleTro.Projects.ProjectPresetLayout;

			int result;
			if (itemX == null || itemY == null)
			{
				result = (itemX == null ? 1 : 0) - (itemY == null ? 1 : 0);
			}
			else
			{
				switch (this.mCompareType)
				{
				case PresetLayoutCompareTypes.No:
					result = itemX.No.CompareTo(itemY.No);
					break;
				case PresetLayoutCompareTypes.Name:
					result = string.Compare(itemX.Name, itemY.Name, StringComparison.CurrentCultureIgnoreCase);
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
