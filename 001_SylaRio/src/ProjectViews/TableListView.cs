/*
 * Shows the project's tables as a details list of number and name. Rows come from project.Tables
 * through UpdateItems whenever Project is set. Header clicks install a ListViewTableComparer built
 * from the compare type, the next sort direction and the current project, and a right-click shows
 * one of two menus depending on the selection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.Projects;
using SylaRio.Language;

namespace SylaRio.ProjectViews
{
	#region TableListView クラス
	/// <summary>
	/// テーブルリスト ビュー
	/// </summary>
	public class TableListView : ProjectListView
	{
		#region TableListView - コンストラクタ
		/// <summary>
		/// テーブルリスト ビューのコンストラクタ
		/// </summary>
		public TableListView() : base()
		{
			this.InitializeDetailsView(SylaRio.Properties.Resources.Table16);
			this.AddColumn(Strings.TableImportErrorNo, 60);
			this.AddColumn(ObjectStrings.Table, 200);
		}
		#endregion

		#region SelectedFolder - プロジェクト 内で選択されているフォルダ
		/// <summary>
		/// プロジェクト 内で選択されているフォルダ
		/// </summary>
		public override ProjectViewFolderTypes SelectedFolder
		{
			get { return ProjectViewFolderTypes.Table; }
		}
		#endregion

		#region プロパティ - ContextMenuStrip
		/// <summary>
		/// 項目が選択されているときのコンテキスト メニュー
		/// </summary>
		public ContextMenuStrip ContextMenuStripTable { get; set; }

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
			this.ShowContextMenu(e, this.ContextMenuStripTable, this.ContextMenuStripNoSelection);
		}
		#endregion

		#region OnColumnClick - ColumnClick イベントを発生させます。
		/// <summary>
		/// クリックした列で並び替えます。同じ列をもう一度クリックすると逆順にします。
		/// </summary>
		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			TableCompareTypes compareType;
			if (e.Column == 0)
			{
				compareType = TableCompareTypes.No;
			}
			else if (e.Column == 1)
			{
				compareType = TableCompareTypes.Name;
			}
			else
			{
				compareType = TableCompareTypes.None;
			}
			ListViewTableComparer comparer = this.ListViewItemSorter as ListViewTableComparer;
			bool sameColumn = (comparer != null) && (comparer.CompareType == compareType);
			// Clicks toggle only when the installed sorter is already a table comparer of the same
			// type. After a rebuild the default No-ascending sorter is installed, so the first
			// click on column 0 gives Descending.
			SortOrder sortOrder = GetNextSortOrder(sameColumn, sameColumn ? comparer.SortOrder : SortOrder.None);
			// The project passed here is the one current at click time. A later Project change
			// rebuilds the rows but keeps this comparer, because UpdateItems keeps an existing
			// sorter.
			this.ListViewItemSorter = new ListViewTableComparer(compareType, sortOrder, this.Project);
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
			this.UpdateItems(project.Tables, delegate (object obj)
			{
				ProjectTable table = (ProjectTable)obj;
				// The number is rendered with the invariant culture and serves as the row key.
				return new string[] { table.No.ToString(CultureInfo.InvariantCulture), table.Name };
			}, 0, new ListViewTableComparer(TableCompareTypes.No, SortOrder.Ascending, project));
		}
		#endregion
	}
	#endregion
}
