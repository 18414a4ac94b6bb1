/*
 * Shows the project's preset layouts as a details list with a number column and a name column.
 * Rows are rebuilt from project.PresetLayouts whenever the base class calls UpdateListViewItem.
 * Clicking a header sorts with ListViewLayoutComparer, by No for the first column and by Name for
 * the second, and repeated clicks toggle the direction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.Projects;
using SylaRio.Language;

namespace SylaRio.ProjectViews
{
	#region PresetLayoutListView クラス
	/// <summary>
	/// プリセットレイアウトリスト ビュー
	/// </summary>
	public class PresetLayoutListView : ProjectListView
	{
		#region PresetLayoutListView - コンストラクタ
		/// <summary>
		/// プリセットレイアウトリスト ビューのコンストラクタ
		/// </summary>
		public PresetLayoutListView() : base()
		{
			this.InitializeDetailsView(SylaRio.Properties.Resources.Template16);
			this.AddColumn(Strings.BatchConversionLayoutNo, 60);
			this.AddColumn(ObjectStrings.PresetLayout, 200);
		}
		#endregion

		#region SelectedFolder - プロジェクト 内で選択されているフォルダ
		/// <summary>
		/// プロジェクト 内で選択されているフォルダ
		/// </summary>
		public override ProjectViewFolderTypes SelectedFolder
		{
			get { return ProjectViewFolderTypes.PresetLayout; }
		}
		#endregion

		#region プロパティ - ContextMenuStrip
		/// <summary>
		/// 項目が選択されているときのコンテキスト メニュー
		/// </summary>
		public ContextMenuStrip ContextMenuStripPresetLayout { get; set; }

		/// <summary>
		/// 項目が選択されていないときのコンテキスト メニュー
		/// </summary>
		public ContextMenuStrip ContextMenuStripNoSelection { get; set; }
		#endregion

		#region OnMouseUp - マウス ボタンが押し上げられたときに発生します。
		/// <summary>
		/// 右クリックでコンテキスト メニューを表示します。
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this.ShowContextMenu(e, this.ContextMenuStripPresetLayout, this.ContextMenuStripNoSelection);
		}
		#endregion

		#region OnColumnClick - ColumnClick イベントを発生させます。
		/// <summary>
		/// クリックした列で並び替えます。同じ列をもう一度クリックすると逆順にします。
		/// </summary>
		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			LayoutCompareTypes compareType;
			if (e.Column == 0)
			{
				compareType = LayoutCompareTypes.No;
			}
			else if (e.Column == 1)
			{
				compareType = LayoutCompareTypes.Name;
			}
			else
			{
				// Clicks past the second column give None, which the layout comparer treats as all
				// rows being equal.
				compareType = LayoutCompareTypes.None;
			}
			ListViewLayoutComparer comparer = this.ListViewItemSorter as ListViewLayoutComparer;
			bool sameColumn = (comparer != null) && (comparer.CompareType == compareType);
			// Example: clicking column 1 while sorted by No ascending starts Name ascending, and
			// clicking column 1 again gives Name descending.
			SortOrder sortOrder = GetNextSortOrder(sameColumn, sameColumn ? comparer.SortOrder : SortOrder.None);
			this.ListViewItemSorter = new ListViewLayoutComparer(compareType, sortOrder);
			base.OnColumnClick(e);
		}
		#endregion

		#region UpdateListViewItem - 表示情報を更新します。
		/// <summary>
		/// プロジェクト 項目の表示情報を更新します。
		/// </summary>
		protected override void UpdateListViewItem()
		{
			Project project = this.Project;
			if (project == null)
			{
				this.Items.Clear();
				return;
			}
			// When no sorter has been set yet, the rows are ordered by No ascending after the
			// rebuild.
			this.UpdateItems(project.PresetLayouts, delegate (object obj)
			{
				ProjectPresetLayout layout = (ProjectPresetLayout)obj;
				// No is formatted with the invariant culture, so the key is plain digits such as
				// 12 whatever the user's locale.
				return new string[] { layout.No.ToString(CultureInfo.InvariantCulture), layout.Name };
			}, 0, new ListViewLayoutComparer(LayoutCompareTypes.No, SortOrder.Ascending));
		}
		#endregion
	}
	#endregion
}
