/*
 * Lists the project's templates by name in a single-column details list. Unlike the other project
 * lists, it sorts with the ListView's own Sorting property rather than a custom comparer. It
 * rebuilds its rows from project.Templates whenever Project is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.Projects;
using SylaRio.Language;

namespace SylaRio.ProjectViews
{
	#region TemplateListView クラス
	/// <summary>
	/// テンプレートリスト ビュー
	/// </summary>
	public class TemplateListView : ProjectListView
	{
		#region TemplateListView - コンストラクタ
		/// <summary>
		/// テンプレートリスト ビューのコンストラクタ
		/// </summary>
		public TemplateListView() : base()
		{
			this.InitializeDetailsView(SylaRio.Properties.Resources.Template16);
			this.AddColumn(ObjectStrings.Template, 260);
		}
		#endregion

		#region SelectedFolder - プロジェクト 内で選択されているフォルダ
		/// <summary>
		/// プロジェクト 内で選択されているフォルダ
		/// </summary>
		public override ProjectViewFolderTypes SelectedFolder
		{
			get { return ProjectViewFolderTypes.Template; }
		}
		#endregion

		#region プロパティ - ContextMenuStrip
		/// <summary>
		/// 項目が選択されているときのコンテキスト メニュー
		/// </summary>
		public ContextMenuStrip ContextMenuStripTemplate { get; set; }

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
			this.ShowContextMenu(e, this.ContextMenuStripTemplate, this.ContextMenuStripNoSelection);
		}
		#endregion

		#region OnColumnClick - ColumnClick イベントを発生させます。
		/// <summary>
		/// クリックした列で並び替えます。同じ列をもう一度クリックすると逆順にします。
		/// </summary>
		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			// With no ListViewItemSorter installed, the built-in sort orders rows by their text.
			// The first click goes from None to Ascending, and each further click flips the
			// direction.
			this.Sorting = (this.Sorting == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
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
			// Passing null as the default comparer keeps ListViewItemSorter empty after each
			// rebuild, so only the Sorting property orders the rows.
			this.UpdateItems(project.Templates, delegate (object obj)
			{
				ProjectTemplate template = (ProjectTemplate)obj;
				// The name alone is both the key and the only column.
				return new string[] { template.Name };
			}, 0, null);
		}
		#endregion
	}
	#endregion
}
