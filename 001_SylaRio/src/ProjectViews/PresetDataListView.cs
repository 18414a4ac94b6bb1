/*
 * Lists the presets of every template in the current project as a two-column details list showing
 * the preset name and its template's name, with one shared icon. The base class rebuilds the rows
 * through UpdateListViewItem whenever Project is set. Header clicks install a
 * ListViewPresetDataComparer, and a right-click picks one of two menus depending on whether
 * anything is selected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.Projects;
using SylaRio.Language;

namespace SylaRio.ProjectViews
{
	#region PresetDataListView クラス
	/// <summary>
	/// プリセットデータリスト ビュー
	/// </summary>
	public class PresetDataListView : ProjectListView
	{
		#region PresetDataListView - コンストラクタ
		/// <summary>
		/// プリセットデータリスト ビューのコンストラクタ
		/// </summary>
		public PresetDataListView() : base()
		{
			this.InitializeDetailsView(SylaRio.Properties.Resources.Preset16);
			this.AddColumn(Strings.PresetTableDataErrorPresetName, 200);
			this.AddColumn(ObjectStrings.Template, 160);
		}
		#endregion

		#region SelectedFolder - プロジェクト 内で選択されているフォルダ
		/// <summary>
		/// プロジェクト 内で選択されているフォルダ
		/// </summary>
		public override ProjectViewFolderTypes SelectedFolder
		{
			// Reports the template folder, the same value TemplateListView reports, because the
			// presets shown are read from the templates.
			get { return ProjectViewFolderTypes.Template; }
		}
		#endregion

		#region プロパティ - ContextMenuStrip
		/// <summary>
		/// 項目が選択されているときのコンテキスト メニュー
		/// </summary>
		public ContextMenuStrip ContextMenuStripPreset { get; set; }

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
			this.ShowContextMenu(e, this.ContextMenuStripPreset, this.ContextMenuStripNoSelection);
		}
		#endregion

		#region OnColumnClick - ColumnClick イベントを発生させます。
		/// <summary>
		/// クリックした列で並び替えます。同じ列をもう一度クリックすると逆順にします。
		/// </summary>
		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			PresetDataCompareTypes compareType;
			if (e.Column == 0)
			{
				compareType = PresetDataCompareTypes.Name;
			}
			else if (e.Column == 1)
			{
				compareType = PresetDataCompareTypes.TemplateName;
			}
			else
			{
				compareType = PresetDataCompareTypes.None;
			}
			ListViewPresetDataComparer comparer = this.ListViewItemSorter as ListViewPresetDataComparer;
			// A click counts as repeated only when the installed sorter is already a preset
			// comparer of the same type. The first click on a column therefore sorts ascending and
			// the next one descending.
			bool sameColumn = (comparer != null) && (comparer.CompareType == compareType);
			SortOrder sortOrder = GetNextSortOrder(sameColumn, sameColumn ? comparer.SortOrder : SortOrder.None);
			this.ListViewItemSorter = new ListViewPresetDataComparer(compareType, sortOrder, 1);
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
			// Presets are gathered template by template, so before sorting they appear grouped in
			// the order of project.Templates.
			List<ProjectPreset> presets = new List<ProjectPreset>();
			foreach (ProjectTemplate template in project.Templates)
			{
				presets.AddRange(template.Presets);
			}
			this.UpdateItems(presets, delegate (object obj)
			{
				ProjectPreset preset = (ProjectPreset)obj;
				// A preset with no owning template shows an empty template column instead of
				// failing. Its name is both the first column and the item key.
				return new string[] { preset.Name, (preset.ProjectTemplate == null) ? string.Empty : preset.ProjectTemplate.Name };
			}, 0, new ListViewPresetDataComparer(PresetDataCompareTypes.Name, SortOrder.Ascending, 1));
		}
		#endregion
	}
	#endregion
}
