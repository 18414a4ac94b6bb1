using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.Projects;
using SylaRio.Language;

namespace SylaRio.ProjectViews
{
	#region GraphicListView クラス
	/// <summary>
	/// イラストリスト ビュー
	/// </summary>
	public class GraphicListView : ProjectListView
	{
		#region GraphicListView - コンストラクタ
		/// <summary>
		/// イラストリスト ビューのコンストラクタ
		/// </summary>
		public GraphicListView() : base()
		{
			this.InitializeDetailsView(SylaRio.Properties.Resources.Graphic16);
			this.AddColumn(Strings.TableImportErrorNo, 60);
			this.AddColumn(ObjectStrings.Graphic, 200);
		}
		#endregion

		#region SelectedFolder - プロジェクト 内で選択されているフォルダ
		/// <summary>
		/// プロジェクト 内で選択されているフォルダ
		/// </summary>
		public override ProjectViewFolderTypes SelectedFolder
		{
			get { return ProjectViewFolderTypes.Graphic; }
		}
		#endregion

		#region プロパティ - ContextMenuStrip
		/// <summary>
		/// 項目が選択されているときのコンテキスト メニュー
		/// </summary>
		public ContextMenuStrip ContextMenuStripGraphic { get; set; }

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
			this.ShowContextMenu(e, this.ContextMenuStripGraphic, this.ContextMenuStripNoSelection);
		}
		#endregion

		#region OnColumnClick - ColumnClick イベントを発生させます。
		/// <summary>
		/// クリックした列で並び替えます。同じ列をもう一度クリックすると逆順にします。
		/// </summary>
		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			GraphicCompareTypes compareType;
			if (e.Column == 0)
			{
				compareType = GraphicCompareTypes.No;
			}
			else if (e.Column == 1)
			{
				compareType = GraphicCompareTypes.Name;
			}
			else
			{
				compareType = GraphicCompareTypes.None;
			}
			ListViewGraphicComparer comparer = this.ListViewItemSorter as ListViewGraphicComparer;
			bool sameColumn = (comparer != null) && (comparer.CompareType == compareType);
			SortOrder sortOrder = GetNextSortOrder(sameColumn, sameColumn ? comparer.SortOrder : SortOrder.None);
			this.ListViewItemSorter = new ListViewGraphicComparer(compareType, sortOrder);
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
			this.UpdateItems(project.Graphics, delegate (object obj)
			{
				ProjectGraphic graphic = (ProjectGraphic)obj;
				return new string[] { graphic.No.ToString(CultureInfo.InvariantCulture), graphic.Name };
			}, 0, new ListViewGraphicComparer(GraphicCompareTypes.No, SortOrder.Ascending));
		}
		#endregion
	}
	#endregion
}
