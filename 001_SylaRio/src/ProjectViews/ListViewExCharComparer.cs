using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace SylaRio.ProjectViews
{
	/// <summary>
	/// 外字一覧の比較クラス
	/// </summary>
	public class ListViewExCharComparer : IComparer
	{
		private ExCharCompareTypes mCompareType;
		private SortOrder mSortOrder;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="compareType">比較種別</param>
		/// <param name="sortOrder">並び順</param>
		public ListViewExCharComparer(ExCharCompareTypes compareType, SortOrder sortOrder)
		{
			this.mCompareType = compareType;
			this.mSortOrder = sortOrder;
		}

		/// <summary>
		/// 比較種別
		/// </summary>
		public ExCharCompareTypes CompareType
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
		/// 比較処理 (Tag が DalleTro.Projects.ProjectExChar でない項目は後ろへ)
		/// </summary>
		public int Compare(object x, object y)
		{
			DalleTro.Projects.ProjectExChar itemX = ((ListViewItem)x).Tag as DalleTro.Projects.ProjectExChar;
			DalleTro.Projects.ProjectExChar itemY = ((ListViewItem)y).Tag as DalleTro.Projects.ProjectExChar;

			int result;
			if (itemX == null || itemY == null)
			{
				result = (itemX == null ? 1 : 0) - (itemY == null ? 1 : 0);
			}
			else
			{
				switch (this.mCompareType)
				{
				case ExCharCompareTypes.No:
					result = itemX.No.CompareTo(itemY.No);
					break;
				case ExCharCompareTypes.Name:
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
