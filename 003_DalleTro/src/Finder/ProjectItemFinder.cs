/*
 * Wraps one Project, which may be null, so that project items can read project settings and look
 * up other items without checking for a missing project themselves. Nearly every member forwards
 * to the project; when it is null, flags read false, counts and tax rates zero, single items null
 * and lists come back as new empty lists. Beyond forwarding, it walks the category tree to build
 * ancestor paths, searches groups and preset layouts for the holder of a Layout, and resolves
 * container master text to a record of table 94. The only other state is a settable temporary
 * layout.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.Finder {
	/// <summary>プロジェクトのアイテムを検索するクラス</summary>
	/// <remarks>
	/// プロジェクトの各アイテムが保持し、所属するプロジェクトの情報と他のアイテムを参照するために使う。
	/// プロジェクトがない場合(null)は、各プロパティは既定値を返す。
	/// </remarks>
	public class ProjectItemFinder : MarshalByRefObject {

		/// <summary>容器マスタのテーブル番号</summary>
		private const int ContainerMasterTableNo = 94;

		/// <summary>新しいインスタンスを生成する</summary>
		/// <param name="project">検索対象のプロジェクト(null可)</param>
		public ProjectItemFinder(Project project) {
			// The project is fixed at construction; null is allowed and makes each member fall
			// back to its default.
			this.mProject = project;
		}

		#region member var

		/// <summary>
		/// Never reassigned after the constructor, so a finder stays bound to one project.
		/// </summary>
		private Project mProject = null;
		private ProjectLayout mTemporaryLayout = null;

		#endregion

		#region project property

		/// <summary>プロジェクト</summary>
		public Project Project {
			get { return this.mProject; }
		}

		/// <summary>プロジェクトアーカイブ</summary>
		public ProjectArchive ProjectArchive {
			get { return this.mProject?.ProjectArchive; }
		}

		/// <summary>プロジェクト名</summary>
		public string ProjectName {
			get { return this.mProject?.Name; }
		}

		/// <summary>プリセットテーブルプロジェクトかどうか</summary>
		public bool IsPresetTableProject {
			get { return this.mProject != null && this.mProject.IsPresetTableProject; }
		}

		/// <summary>保存されるプロジェクト(アイテムファイルを開くための一時プロジェクト以外)かどうか</summary>
		public bool IsStandardProject {
			// A ProjectNoSave instance is not standard; any other non-null project is.
			get { return this.mProject != null && !(this.mProject is ProjectNoSave); }
		}

		/// <summary>他のアプリケーションのプロジェクトかどうか</summary>
		public bool IsBelongingToOtherApp {
			get { return this.mProject != null && this.mProject.IsBelongingToOtherApp; }
		}

		/// <summary>読み取り専用のプロジェクトかどうか</summary>
		public bool ReadOnly {
			get { return this.mProject != null && this.mProject.ReadOnly; }
		}

		/// <summary>プリンタ情報</summary>
		public PrinterInfo PrinterInfo {
			get { return this.mProject?.PrinterInfo; }
		}

		/// <summary>入力デバイス情報</summary>
		public InputDeviceInfo InputDeviceInfo {
			get { return this.mProject?.InputDeviceInfo; }
		}

		/// <summary>デバイス情報</summary>
		public DeviceInfo DeviceInfo {
			get { return this.mProject?.DeviceInfo; }
		}

		/// <summary>プロジェクトのレイアウト設定</summary>
		public LayoutSettings LayoutSettings {
			get { return this.mProject?.LayoutSettings; }
		}

		/// <summary>ユーザー設定</summary>
		public Project.UserConfigurations UserConfiguration {
			// Without a project a fresh default UserConfigurations is returned on each call, so
			// changes made to it are not kept.
			get { return this.mProject == null ? new Project.UserConfigurations() : this.mProject.UserConfiguration; }
		}

		/// <summary>進捗表示</summary>
		public IProgress Progress {
			get { return this.mProject?.Progress; }
		}

		/// <summary>印字履歴を出力するか</summary>
		public bool PrintHistoryOutput {
			get { return this.mProject != null && this.mProject.PrintHistoryOutput; }
		}

		/// <summary>条件テーブルを出力するか</summary>
		public bool ConditionTableOutput {
			get { return this.mProject != null && this.mProject.ConditionTableOutput; }
		}

		/// <summary>日付加算の日を序数で扱うか</summary>
		public bool DateTimeAdditionalDayAsOrdinal {
			get { return this.mProject != null && this.mProject.DateTimeAdditionalDayAsOrdinal; }
		}

		/// <summary>拡張パラメータを使用するか</summary>
		public bool ExpandedParameterUse {
			get { return this.mProject != null && this.mProject.ExpandedParameterUse; }
		}

		/// <summary>カテゴリをサポートするか</summary>
		public bool IsCategorySupported {
			get { return this.mProject != null && this.mProject.IsCategorySupported; }
		}

		/// <summary>カテゴリの階層数</summary>
		public int CategoryRecursiveCount {
			get { return this.mProject == null ? 0 : this.mProject.CategoryRecursiveCount; }
		}

		/// <summary>日時が有効か</summary>
		public bool IsDateTimeEnabled {
			get { return this.mProject != null && this.mProject.IsDateTimeEnabled; }
		}

		/// <summary>コンソールで編集可能か</summary>
		public bool IsEditableOnConsole {
			get { return this.mProject != null && this.mProject.IsEditableOnConsole; }
		}

		/// <summary>容器マスタの設定が有効か</summary>
		public bool IsEnableSettingContainMaster {
			get { return this.mProject != null && this.mProject.IsEnableSettingContainMaster; }
		}

		/// <summary>天地反転が無効か</summary>
		public bool IsFlipInvalidAround {
			get { return this.mProject != null && this.mProject.IsFlipInvalidAround; }
		}

		/// <summary>グラフィックテーブルが有効か</summary>
		public bool IsGraphicTableEnabled {
			get { return this.mProject != null && this.mProject.IsGraphicTableEnabled; }
		}

		/// <summary>複数税率か</summary>
		public bool IsMultiTaxRate {
			get { return this.mProject != null && this.mProject.IsMultiTaxRate; }
		}

		/// <summary>リアルタイム印字のOFFが疑われるか</summary>
		public bool SuspectedRealTimeDataOFF {
			get { return this.mProject != null && this.mProject.SuspectedRealTimeDataOFF; }
		}

		/// <summary>容器マスタテーブルを使用するか</summary>
		public bool UseContainerMasterTable {
			get { return this.mProject != null && this.mProject.UseContainerMasterTable; }
		}

		/// <summary>検索バーコードにデータ連結項目を使用するか</summary>
		public bool UseDataJoinedItemForSearchBarcode {
			get { return this.mProject != null && this.mProject.UseDataJoinedItemForSearchBarcode; }
		}

		/// <summary>複数レイアウトを選択するか</summary>
		public bool SelectMultipleLayoutValue {
			get { return this.mProject != null && this.mProject.SelectMultipleLayoutValue; }
		}

		/// <summary>複数キーワードで検索するか</summary>
		public bool SearchByMultipleKeywordsValue {
			get { return this.mProject != null && this.mProject.SearchByMultipleKeywordsValue; }
		}

		/// <summary>検索バーコードがFItoolPRO互換モードか</summary>
		public bool IsSearchBarcodeModeInterchangeableFItoolPRO {
			// True only for the FItoolPRO compatibility value of the search barcode mode; false
			// without a project.
			get { return this.mProject != null && this.mProject.SearchBarcodeModeValue == SearchBarcodeModes.compatibilityModeByFItoolPRO; }
		}

		/// <summary>発行枚数の名称</summary>
		public string PrintQuantityName {
			// Empty string rather than null without a project, unlike ProjectName.
			get { return this.mProject == null ? string.Empty : this.mProject.PrintQuantityName; }
		}

		/// <summary>変動税率1</summary>
		public decimal VariableTaxRate1Value {
			get { return this.mProject == null ? 0m : this.mProject.VariableTaxRate1; }
		}

		/// <summary>変動税率2</summary>
		public decimal VariableTaxRate2Value {
			get { return this.mProject == null ? 0m : this.mProject.VariableTaxRate2; }
		}

		/// <summary>一時的に扱っているレイアウト(番号の重複チェックなどから除く)</summary>
		public ProjectLayout TemporaryLayout {
			get { return this.mTemporaryLayout; }
			set { this.mTemporaryLayout = value; }
		}

		#endregion

		#region item lists

		/// <summary>カテゴリ(最上位)</summary>
		public IList<ProjectCategory> Categories {
			// Without a project each call returns a new empty list, so items added to it are lost;
			// with a project the project's own list is returned.
			get { return this.mProject == null ? new List<ProjectCategory>() : this.mProject.Categories; }
		}

		/// <summary>グループ</summary>
		public IList<ProjectGroup> Groups {
			get { return this.mProject == null ? new List<ProjectGroup>() : this.mProject.Groups; }
		}

		/// <summary>テンプレート</summary>
		public IList<ProjectTemplate> Templates {
			get { return this.mProject == null ? new List<ProjectTemplate>() : this.mProject.Templates; }
		}

		/// <summary>レイアウト</summary>
		public IList<ProjectLayout> Layouts {
			get { return this.mProject == null ? new List<ProjectLayout>() : this.mProject.Layouts; }
		}

		/// <summary>テーブル</summary>
		public IList<ProjectTable> Tables {
			get { return this.mProject == null ? new List<ProjectTable>() : this.mProject.Tables; }
		}

		/// <summary>プリセットレイアウト</summary>
		public IList<ProjectPresetLayout> PresetLayouts {
			get { return this.mProject == null ? new List<ProjectPresetLayout>() : this.mProject.PresetLayouts; }
		}

		/// <summary>外字</summary>
		public IList<ProjectExChar> ExChars {
			get { return this.mProject == null ? new List<ProjectExChar>() : this.mProject.ExChars; }
		}

		/// <summary>プリセットテーブル</summary>
		public ProjectPresetTable PresetTable {
			// A single item falls back to null rather than an empty object.
			get { return this.mProject?.PresetTable; }
		}

		#endregion

		#region category

		/// <summary>カテゴリ名称のパスからカテゴリを取得する</summary>
		public ProjectCategory GetCategory(params string[] names) {
			// names is the path from the top category downward; the lookup itself is done by the
			// project.
			return this.mProject?.GetCategory(names);
		}

		/// <summary>親カテゴリを取得する。最上位のカテゴリは null</summary>
		public ProjectCategory GetParentCategory(ProjectCategory category) {
			// Example: in the tree A > B > C, the ancestors of C are [A, B], so its parent is B; a
			// top-level category, or one not in the tree, gives an empty path and null.
			IList<ProjectCategory> ancestors = GetAncestorCategories(category);
			if (ancestors == null || ancestors.Count == 0) return null;
			return ancestors[ancestors.Count - 1];
		}

		/// <summary>最上位から親までのカテゴリを取得する(自身は含まない)。見つからない場合は空</summary>
		public IList<ProjectCategory> GetAncestorCategories(ProjectCategory category) {
			// The result is never null: an empty list means either a top-level category or one
			// that was not found.
			List<ProjectCategory> path = new List<ProjectCategory>();
			if (this.mProject != null) {
				FindCategoryPath(this.mProject.Categories, category, path);
			}
			return path;
		}

		/// <summary>カテゴリを探し、見つかったら祖先を path に残す</summary>
		private static bool FindCategoryPath(IList<ProjectCategory> categories, ProjectCategory target, List<ProjectCategory> path) {
			// Depth-first search with backtracking: each category is pushed onto path before its
			// subcategories are searched and popped if the target is not below it, so on success
			// path holds the chain from the top down to the parent.
			if (categories == null) return false;
			foreach (ProjectCategory category in categories) {
				if (category == null) continue;
				// Categories are compared with ==; the target itself is never added to path.
				if (category == target) return true;
				path.Add(category);
				if (FindCategoryPath(category.SubCategories, target, path)) return true;
				path.RemoveAt(path.Count - 1);
			}
			return false;
		}

		#endregion

		#region group, layout

		/// <summary>名前からグループを取得する</summary>
		public ProjectGroup GetProjectGroup(string name) {
			return this.mProject?.GetGroup(name);
		}

		/// <summary>テンプレートが所属するグループを取得する</summary>
		public ProjectGroup GetProjectGroupByTemplate(ProjectTemplate template) {
			// Groups falls back to an empty list, so without a project the loop does nothing and
			// null is returned.
			foreach (ProjectGroup group in Groups) {
				if (group != null && group.Template != null && group.Template == template) return group;
			}
			return null;
		}

		/// <summary>テンプレートのレイアウトが所属するグループを取得する</summary>
		public ProjectGroup GetProjectGroupByTemplate(Layout template) {
			foreach (ProjectGroup group in Groups) {
				// This overload compares the Layout held by each group's template, for callers
				// that have only the Layout object.
				if (group != null && group.Template != null && group.Template.LayoutReference == template) return group;
			}
			return null;
		}

		/// <summary>レイアウトを保持するプロジェクトレイアウト(レイアウト、テンプレート、プリセットレイアウト)を取得する</summary>
		public ProjectLayout GetProjectLayout(Layout layout) {
			// Search order: each group's template, then that group's layouts, then preset layouts;
			// the first holder found is returned.
			if (layout == null) return null;
			foreach (ProjectGroup group in Groups) {
				if (group == null) continue;
				if (group.Template != null && group.Template.LayoutReference == layout) return group.Template;
				foreach (ProjectLayout projectLayout in group.Layouts) {
					if (projectLayout != null && projectLayout.LayoutReference == layout) return projectLayout;
				}
			}
			return GetProjectPresetLayout(layout);
		}

		/// <summary>レイアウトを保持するプリセットレイアウトを取得する</summary>
		public ProjectPresetLayout GetProjectPresetLayout(Layout layout) {
			if (layout == null) return null;
			foreach (ProjectPresetLayout presetLayout in PresetLayouts) {
				if (presetLayout != null && presetLayout.LayoutReference == layout) return presetLayout;
			}
			return null;
		}

		/// <summary>検索バーコードが一致するレイアウトを取得する</summary>
		public IList<ProjectLayout> GetProjectLayoutBySearchBarcode(string searchBarcode) {
			// Several layouts may share a search barcode, so a list is returned; it is empty
			// without a project.
			return this.mProject == null ? new List<ProjectLayout>() : this.mProject.GetLayoutBySearchBarcode(searchBarcode);
		}

		/// <summary>レイアウト番号が使われているか</summary>
		public bool IsExistLayoutNo(int layoutNo) {
			return this.mProject != null && this.mProject.IsExistLayoutNo(layoutNo);
		}

		/// <summary>プリセットレイアウト番号が使われているか</summary>
		public bool IsExistPresetLayoutNo(int layoutNo) {
			return this.mProject != null && this.mProject.IsExistPresetLayoutNo(layoutNo);
		}

		#endregion

		#region table, graphic, exchar

		/// <summary>番号からプロジェクトテーブルを取得する</summary>
		public ProjectTable GetProjectTable(int no) {
			return this.mProject?.GetTable(no);
		}

		/// <summary>番号からテーブルを取得する</summary>
		public Table GetTable(int no) {
			// Null when there is no project or no table with that number.
			return GetProjectTable(no)?.GetTable();
		}

		/// <summary>テーブル番号が使われているか</summary>
		public bool IsExistTableNo(int tableNo) {
			return this.mProject != null && this.mProject.IsExistTableNo(tableNo);
		}

		/// <summary>番号からプロジェクトグラフィックを取得する</summary>
		public ProjectGraphic GetProjectGraphic(int no) {
			return this.mProject?.GetGraphic(no);
		}

		/// <summary>番号からグラフィックを取得する</summary>
		public Graphic GetGraphic(int no) {
			return GetProjectGraphic(no)?.GetGraphic();
		}

		/// <summary>番号からプロジェクト外字を取得する</summary>
		public ProjectExChar GetProjectExChar(int no) {
			return this.mProject?.GetExChar(no);
		}

		/// <summary>番号から外字を取得する</summary>
		public ExChar GetExChar(int no) {
			return GetProjectExChar(no)?.GetExChar();
		}

		/// <summary>
		/// 容器マスタのレコードを取得する。
		/// 容器マスタは登録番号のみ、または "[登録番号]データ" の形式。見つからない場合は null
		/// </summary>
		public StringTableRecord GetContainMasterRecord(string containerMaster) {
			// Null or empty text means no container master.
			if (string.IsNullOrEmpty(containerMaster)) return null;
			int registrationNo;
			// Accepted forms: a plain number such as "12", or a number in brackets such as
			// "[12]abc", which Split on '[' and ']' turns into "", "12", "abc", so the number is
			// parts[1]; text such as "abc" has no bracket, gives one part and yields null.
			if (!int.TryParse(containerMaster, NumberStyles.Integer, CultureInfo.InvariantCulture, out registrationNo)) {
				string[] parts = containerMaster.Split('[', ']');
				if (parts.Length < 2 || !int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out registrationNo)) return null;
			}
			// If table 94 is missing or is not a StringTable, there is no record.
			StringTable table = GetTable(ContainerMasterTableNo) as StringTable;
			if (table == null) return null;
			foreach (StringTableRecord record in table.GetRecords().Values) {
				// Returns the first record with the matching registration number and non-empty
				// Data; records with that number but no data are skipped.
				if (record != null && record.RegistrationNo == registrationNo
					&& record.Data != null && record.Data.Length > 0) {
					return record;
				}
			}
			return null;
		}

		#endregion

		#region internal

		/// <summary>内部データのパスが使われているか</summary>
		public bool IsExistInternalPath(string path, ProjectInternal rootInternal) {
			// Both internal-data checks go to the project; without one the path counts as unused
			// and the name check does nothing.
			return this.mProject != null && this.mProject.IsExistInternalPath(path, rootInternal);
		}

		/// <summary>内部データの名前をチェックする</summary>
		public void CheckInputInternalName(string path, ProjectInternal rootInternal) {
			if (this.mProject != null) this.mProject.CheckInputInternalName(path, rootInternal);
		}

		#endregion
	}
}
