/*
 * Sorts ListView rows that carry a ProjectPreset in their Tag. Compare reads both presets and,
 * when both exist, compares them by preset name or by the text of a template-name subitem,
 * according to the compare type. It then reverses the sign for descending order. Equal template
 * text falls back to the name comparison. Compare type, sort order and column index are fixed at
 * construction and are only read afterwards.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DalleTro.Projects;

namespace SylaRio.ProjectViews
{
	/// <summary>
	/// プリセットデータ用リストビュー比較クラス
	/// </summary>
	public class ListViewPresetDataComparer : System.Collections.IComparer
	{
		private PresetDataCompareTypes mCompareType;
		private System.Windows.Forms.SortOrder mSortOrder;
		/// <summary>
		/// Subitem column that holds the template name; any index outside the row's subitems gives
		/// a null template name for that row.
		/// </summary>
		private int mTemplateNameColumnIndex;

		public ListViewPresetDataComparer( PresetDataCompareTypes compareType, SortOrder sortOrder, int templateNameColumnIndex )
		{
			mCompareType = compareType;
			mSortOrder = sortOrder;
			mTemplateNameColumnIndex = templateNameColumnIndex;
		}

		public int Compare( object x, object y )
		{
			int result;

			ListViewItem x2 = x as ListViewItem;
			ListViewItem y2 = y as ListViewItem;

			// プリセットデータ取得
			ProjectPreset xPreset = x2.Tag as ProjectPreset;
			ProjectPreset yPreset = y2.Tag as ProjectPreset;
			// Rows without a preset go after rows with one in ascending order; the descending step
			// below moves them to the front.
			if( ( xPreset == null ) && ( yPreset == null ) )
			{
				result = 0;
			}
			else if( xPreset == null )
			{
				result = 1;
			}
			else if( yPreset == null )
			{
				result = -1;
			}
			else
			{
				switch( mCompareType )
				{
					case PresetDataCompareTypes.Name:
						result = CompareByNameAscending( xPreset, yPreset );
						break;
					case PresetDataCompareTypes.TemplateName:
						string xTemplateName;
						// This bounds check makes a row with too few subitems count as a null
						// template name instead of throwing.
						if ((0 <= mTemplateNameColumnIndex) && (mTemplateNameColumnIndex < x2.SubItems.Count)) {
							xTemplateName = x2.SubItems[mTemplateNameColumnIndex].Text;
						} else {
							xTemplateName = null;
						}
						string yTemplateName;
						if ((0 <= mTemplateNameColumnIndex) && (mTemplateNameColumnIndex < y2.SubItems.Count)) {
							yTemplateName = y2.SubItems[mTemplateNameColumnIndex].Text;
						} else {
							yTemplateName = null;
						}
						result = CompareByTemplateNameAscending(xPreset, xTemplateName, yPreset, yTemplateName);
						break;
					case PresetDataCompareTypes.None:
					default:
						result = 0;
						break;
				}
			}

			// ソート順序を考慮
			switch( mSortOrder )
			{
				case SortOrder.Ascending:
					break;

				// Any sign is reduced to a unit value and inverted; for example, a compare result
				// of 3 becomes -1 and -2 becomes 1.
				case SortOrder.Descending:
					if( result < 0 )
					{
						result = 1;
					}
					else if( result == 0 )
					{
						result = 0;
					}
					else
					{
						result = -1;
					}
					break;

				// With no order, every pair counts as equal.
				case SortOrder.None:
				default:
					result = 0;
					break;
			}

			return result;
		}

		// PUBLIC FUNCTIONS /////////
		public PresetDataCompareTypes CompareType {
			get { return mCompareType; }
		}

		public SortOrder SortOrder {
			get { return mSortOrder; }
		}

		private static int CompareByNameAscending( ProjectPreset x, ProjectPreset y )
		{
			int result;

			string xName = x.Name;
			string yName = y.Name;
			// A null name sorts before any non-null name, the reverse of how a missing preset is
			// placed.
			if( ( xName == null ) && ( yName == null ) )
			{
				result = 0;
			}
			else if( xName == null )
			{
				result = -1;
			}
			else if( yName == null )
			{
				result = 1;
			}
			else
			{
				result = System.String.Compare( xName, yName, StringComparison.CurrentCultureIgnoreCase );
			}

			return result;
		}

		private static int CompareByTemplateNameAscending( ProjectPreset x, string xTemplateName, ProjectPreset y, string yTemplateName )
		{
			int result;

			if( ( xTemplateName == null ) && ( yTemplateName == null ) )
			{
				result = 0;
			}
			else if( xTemplateName == null )
			{
				result = -1;
			}
			else if( yTemplateName == null )
			{
				result = 1;
			}
			else
			{
				result = System.String.Compare( xTemplateName, yTemplateName, StringComparison.CurrentCultureIgnoreCase );
			}
			// Equal template names, including two nulls, are ordered by preset name, so rows
			// sharing a template stay alphabetical.
			if( result == 0 )
			{
				result = CompareByNameAscending( x, y );
			}

			return result;
		}
	}
}
