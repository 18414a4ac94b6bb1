/*
 * Implements the project's operations for saving, looking up and creating its items: preset
 * layouts, templates, layouts, categories, groups, tables, graphics, individual characters,
 * internal data and expanded parameters. Each Save method rewrites an already saved item in place.
 * A new item is written under the project's default relative directory only once RootPath is set,
 * and the project file and shared archive can then be saved as well. The Get methods search the
 * project's lists in order and return the first match or null. The Create methods check the input
 * device's entry limits, build the item with a ProjectItemFinder bound to this project, add it and
 * save it. The CreateLoad methods first open a file, reject an unknown printer or input device,
 * ask the user before converting a different one, and convert the file to the project's device.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DalleTro.Elements;
using LayoutSettings = DalleTro.Elements.LayoutSettings;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.Projects
{

	public partial class Project : ICloneable
	{
		#region 仮想メソッド

		//保存

		/// <summary>印刷データのバックアップを保存します。</summary>
		public virtual void SaveLayoutBackup(ProjectArchive projectArchive, ProjectLayout layout)
		{
			// A layout without a loaded Layout object has nothing to back up, so the method
			// returns without writing anything.
			Layout lLayout = layout.LayoutReference;
			if (lLayout == null)
			{	//参照がない場合
				return;
			}

			// A loaded or saved layout already has a file location, so SaveBackup writes there; an
			// unsaved layout needs a relative path built below.
			if (lLayout.IsSaved)
			{	//ロード中または保存済みの場合
				layout.SaveBackup(projectArchive);
			}
			else
			{	//新規作成中のときはプロジェクトファイルが決まるまで保存しない
				// Until the project has a root path there is nowhere to put an unsaved layout, so
				// in that case the call writes nothing.
				if (!String.IsNullOrEmpty(this.RootPath))
				{	//保存パスが決まっているとき
					//ディレクトリー
					string relativeDirectoryPath;
					string extension;
					// Preset layouts use the project-level preset directory and the template
					// extension. All other layouts go under their group's directory.
					if (layout is ProjectPresetLayout)
					{	//プリセットレイアウト
						relativeDirectoryPath = ProjectPresetLayout.GetDefaultRelativeDirectoryPath(this.Name);

						extension = PathUtils.Default.TemplateExtension(layout.ProjectFinder.IsPresetTableProject);
					}
					else
					{
						// The layout must belong to a group. GetGroup returns null otherwise, and
						// reading group.Name would then throw.
						ProjectGroup group = this.GetGroup(layout);
						relativeDirectoryPath = ProjectLayout.GetDefaultRelativeDirectoryPath(this.Name, group.Name);

						//拡張子
						if (layout is ProjectTemplate)
						{	//テンプレート
							// Templates share the template extension with preset layouts; the
							// IsPresetTableProject flag of the layout's finder picks which form of
							// it is used.
							extension = PathUtils.Default.TemplateExtension(layout.ProjectFinder.IsPresetTableProject);
						}
						else
						{	//レイアウト
							// Ordinary layouts get the layout extension, chosen by the same
							// preset-table flag.
							extension = PathUtils.Default.LayoutExtension(layout.ProjectFinder.IsPresetTableProject);
						}
					}
					//相対パス
					string relativeFilePath = Path.Combine(relativeDirectoryPath, layout.FileName) + extension;

					// The extension is appended to the combined path exactly as returned, with no
					// separator added. For directory D, file name F and extension E, the path is
					// Path.Combine(D, F) followed directly by E.
					layout.SaveBackupAs(projectArchive, relativeFilePath);
				}
			}
		}

		/// <summary>プリセットのデータを保存します。</summary>
		public void SavePresetData(ProjectPreset preset, ProjectLayout template, bool saveProjectAndArchive)
		{
			// IsSaved covers both loaded and already saved presets, which are rewritten to their
			// existing file.
			if (preset.IsSaved)
			{	//ロード中または保存済みの場合
				preset.Save();
			}
			else
			{	//新規作成中のときはプロジェクトファイルが決まるまで保存しない
				// A new preset with no loaded LayoutPresetReference has no content to write and is
				// skipped.
				if (preset.LayoutPresetReference != null)
				{
					if (!String.IsNullOrEmpty(this.RootPath))
					{	//保存パスが決まっているとき
						//ディレクトリー
						//相対パス
						string relativeDirectoryPath = ProjectPreset.GetDefaultRelativeDirectoryPath(template.Name);
						// The directory comes from the template's name, so a preset's file sits
						// under the template it belongs to. The preset extension depends on the
						// preset-table flag of the preset's own finder.
						string relativeFilePath = Path.Combine(relativeDirectoryPath, preset.FileName) + PathUtils.Default.PresetExtension(preset.ProjectFinder.IsPresetTableProject);

						// SaveAs receives the template's own relative directory in addition to the
						// preset's file path.
						preset.SaveAs(template.RelativeDirectoryPath, relativeFilePath);
					}
				}
			}

			// The project and archive save runs whether or not the preset itself was written,
			// including when RootPath is still empty.
			if (saveProjectAndArchive)
			{	//プロジェクトと共有プロジェクトを保存する場合
				this.SaveProjectAndArchive();
			}
		}

		/// <summary>変換表を保存します。</summary>
		public void SaveTable(ProjectTable table, bool saveProjectAndArchive)
		{
			// Loaded or saved tables are rewritten in place; only new tables go through the path
			// building below.
			if (table.IsSaved)
			{	//ロード中または保存済みの場合
				table.Save();
			}
			else
			{	//新規作成中のときはプロジェクトファイルが決まるまで保存しない
				// A new table with no loaded TableReference has no content to write and is
				// skipped.
				if (table.TableReference != null)
				{
					if (!String.IsNullOrEmpty(this.RootPath))
					{	//保存パスが決まっているとき
						// The extension depends on the table type, the table's finder and the
						// project's preset-table flag, so tables of different types can take
						// different extensions.
						string exString = PathUtils.Default.GetTableExtension(table.TableType, table.ProjectFinder, this.IsPresetTableProject);
						//ディレクトリー
						//相対パス
						string relativeDirectoryPath = ProjectTable.GetDefaultRelativeDirectoryPath(this.Name);
						string relativeFilePath = Path.Combine(relativeDirectoryPath, table.FileName) + exString;

						table.SaveAs(relativeFilePath);
					}
				}
			}

			if (saveProjectAndArchive)
			{	//プロジェクトと共有プロジェクトを保存する場合
				this.SaveProjectAndArchive();
			}
		}

		/// <summary>グラフィックを保存します。</summary>
		public void SaveGraphic(ProjectGraphic graphic, bool saveProjectAndArchive)
		{
			// Loaded or saved graphics are rewritten in place; only new graphics need a path.
			if (graphic.IsSaved)
			{	//ロード中または保存済みの場合
				graphic.Save();
			}
			else
			{	//新規作成中のときはプロジェクトファイルが決まるまで保存しない
				if (graphic.GraphicReference != null)
				{
					// The graphic extension is one fixed value, independent of the preset-table
					// flag, unlike the extensions for layouts and tables.
					string exString = PathUtils.Default.GraphicExtension;
					if (!String.IsNullOrEmpty(this.RootPath))
					{	//保存パスが決まっているとき
						//ディレクトリー
						//相対パス
						string relativeDirectoryPath = ProjectGraphic.GetDefaultRelativeDirectoryPath(this.Name);
						string relativeFilePath = Path.Combine(relativeDirectoryPath, graphic.FileName) + exString;

						graphic.SaveAs(relativeFilePath);
					}
				}
			}

			if (saveProjectAndArchive)
			{	//プロジェクトと共有プロジェクトを保存する場合
				this.SaveProjectAndArchive();
			}
		}

		/// <summary>個別文字を保存します。</summary>
		public void SaveExChar(ProjectExChar exChar, bool saveProjectAndArchive)
		{
			// Loaded or saved individual characters are rewritten in place.
			if (exChar.IsSaved)
			{	//ロード中または保存済みの場合
				exChar.Save();
			}
			else
			{	//新規作成中のときはプロジェクトファイルが決まるまで保存しない
				if (exChar.ExCharReference != null)
				{
					if (!String.IsNullOrEmpty(this.RootPath))
					{	//保存パスが決まっているとき
						//ディレクトリー
						//相対パス
						string relativeDirectoryPath = ProjectExChar.GetDefaultRelativeDirectoryPath(this.Name);
						// Individual character files use FileName as is, with no extension
						// appended.
						string relativeFilePath = Path.Combine(relativeDirectoryPath, exChar.FileName);

						exChar.SaveAs(relativeFilePath);
					}
				}
			}

			if (saveProjectAndArchive)
			{	//プロジェクトと共有プロジェクトを保存する場合
				this.SaveProjectAndArchive();
			}
		}

		/// <summary>内部データファイルを保存します。</summary>
		public void SaveInternalDataFile(ProjectInternal projectInternal, ProjectInternal rootInternal, bool saveProjectAndArchive, bool checkFile)
		{
			// Internal data has no IsSaved branch: whenever a root path exists, the item is
			// written through SaveAs, even if it was saved before.
			if (!String.IsNullOrEmpty(this.RootPath))
			{	//保存パスが決まっているとき
				//ディレクトリー
				string relativeDirectoryPath;
				// Inside a hierarchy the file goes into the parent's relative path, which keeps
				// the nesting; rootInternal is the immediate parent passed in by
				// SaveInternalDataFolder.
				if (rootInternal != null)
				{	//階層内のときはルートを取得
					relativeDirectoryPath = rootInternal.RelativePath;
				}
				else
				{	//Setting、BoldText、ReadTable、Internal等のフォルダーにファイルを単独で登録したとき
					relativeDirectoryPath = ProjectInternal.GetDefaultRelativeDirectoryPath(this.Name);
				}
				//相対パス
				string relativeFilePath = Path.Combine(relativeDirectoryPath, projectInternal.FileName);
				// With checkFile, the path is replaced by one that does not clash with an existing
				// internal entry, and the name is then validated.
				if (checkFile)
				{
					//重複回避ファイルパスを取得
					relativeFilePath = GetNoDuplicatInternalPath(relativeFilePath, rootInternal, true);
					// Validation needs the shared archive's TemporaryDirectory, so it runs only
					// when an archive exists.
					if (this.ProjectArchive != null)
					{
						// The check works on the path with the project name removed, split into
						// its directory and file name, and compared against the default internal
						// directory inside the temporary directory.
						string relativePath = ProjectInternal.GetRelativePathWoProjectName(relativeFilePath);
						string relativeDirectory = Path.GetDirectoryName(relativePath);
						string relativeFileName = Path.GetFileName(relativePath);
						PropertyInputCheck.CheckInputInternalName(true, ProjectArchive.TemporaryDirectory, ProjectInternal.GetDefaultRelativeDirectoryPathWoProjectName(), relativeDirectory, relativeFileName, this.PrinterInfo);
					}
				}

				projectInternal.SaveAs(relativeFilePath);
			}

			if (saveProjectAndArchive)
			{	//プロジェクトと共有プロジェクトを保存する場合
				this.SaveProjectAndArchive();
			}
		}

		/// <summary>内部データ階層ディレクトリーを保存します。</summary>
		public void SaveInternalDataFolder(ProjectInternal projectInternal, ProjectInternal rootInternal, bool saveProjectAndArchive)
		{
			// Folder saving recurses. The folder entry itself is saved with duplicate checking,
			// then each child is saved with this folder as its root: files through
			// SaveInternalDataFile, subfolders through this method.
			if (!String.IsNullOrEmpty(this.RootPath))
			{	//保存パスが決まっているとき
				this.SaveInternalDataFile(projectInternal, rootInternal, saveProjectAndArchive, true);
				if (0 < projectInternal.SubInternals.Count)
				{
					foreach (ProjectInternal subInternal in projectInternal.SubInternals)
					{
						if (subInternal.IsTypeFile)
						{
							// Children pass false, so the project and archive are not saved once
							// per child; only the outermost call's flag triggers that save.
							this.SaveInternalDataFile(subInternal, projectInternal, false, true);
						}
						else
						{
							this.SaveInternalDataFolder(subInternal, projectInternal, false);
						}
					}
				}
			}

			if (saveProjectAndArchive)
			{	//プロジェクトと共有プロジェクトを保存する場合
				this.SaveProjectAndArchive();
			}
		}

		/// <summary>拡張パラメータを保存します。</summary>
		public void SaveExpandedParameter(ProjectExpandedParameter expandedParameter, bool saveProjectAndArchive)
		{
			// Loaded or saved expanded parameters are rewritten in place.
			if (expandedParameter.IsSaved)
			{	//ロード中または保存済みの場合
				expandedParameter.Save();
			}
			else
			{	//新規作成中のときはプロジェクトファイルが決まるまで保存しない
				if (!String.IsNullOrEmpty(this.RootPath))
				{	//保存パスが決まっているとき
					//ディレクトリー
					//相対パス
					string relativeDirectoryPath = ProjectExpandedParameter.GetDefaultRelativeDirectoryPath(this.Name);
					// Expanded parameter files use FileName as is, with no extension appended.
					string relativeFilePath = Path.Combine(relativeDirectoryPath, expandedParameter.FileName);

					expandedParameter.SaveAs(relativeFilePath);
				}
			}

			if (saveProjectAndArchive)
			{	//プロジェクトと共有プロジェクトを保存する場合
				// Unlike the other Save methods, this path writes the project file and archive
				// directly instead of calling SaveProjectAndArchive. It does nothing if the
				// project itself has never been saved.
				if (this.IsSaved)
				{	//保存済みの場合のみ保存
					// The project file is rewritten only when IsChanged is set; the archive is
					// saved in either case.
					if (this.IsChanged)
					{	//変更されている場合、保存する
						//プロジェクトファイルに割り付け
						if (this.mExpandedParameter == null)
						{	//本クラスに割り付け
							// A null mExpandedParameter clears the entry on the project file;
							// otherwise the current parameter attaches itself to the file before
							// the file is saved.
							this.mFile.ExpandedParameter = null;
						}
						else
						{	//プロジェクトファイルに割り付け
							this.mExpandedParameter.SetProjectFile(this.mFile);
						}

						//保存
						this.mFile.Save();
					}

					//共有プロジェクト保存
					this.mProjectArchive.NotRemoveDirectory = Path.Combine(mProjectArchive.TemporaryDirectory, ProjectInternal.GetDefaultRelativeDirectoryPathWoProjectName());
					// NotRemoveDirectory is pointed at the internal data directory inside the
					// archive's temporary directory, so it has to be assigned before Save(null)
					// for that save to use it.
					this.mProjectArchive.Save(null);
				}
			}
		}

		//プロジェクト
		
		/// <summary>プロジェクトを閉じます。</summary>
		public virtual void Close()
		{
			// The project file is closed first. Then every preset table, preset layout, template
			// and layout drops its loaded reference, and the shared archive is disposed last.
			this.mFile.Close();

			//プリセットテーブル
			if (this.mPresetTable != null)
			{
				this.mPresetTable.PresetTableReference = null;	//参照解除
			}

			//プリセットレイアウト
			foreach (ProjectPresetLayout presetLayout in this.mPresetLayouts)
			{
				// Null entries in the lists are skipped rather than dereferenced.
				if (presetLayout != null)
				{
					presetLayout.LayoutReference = null;	//参照解除
				}
			}

			//グループ・レイアウト
			foreach (ProjectGroup group in this.mGroups)
			{
				ProjectTemplate template = group.Template;
				if (template != null)
				{
					template.LayoutReference = null;	//参照解除
				}
				foreach (ProjectLayout layout in group.Layouts)
				{
					if (layout != null)
					{
						layout.LayoutReference = null;	//参照解除
					}
				}
			}

			//共有プロジェクト
			this.ProjectArchive.Dispose();
		}

		//プリセットレイアウト

		/// <summary>プリセットレイアウトを返します。</summary>
		/// <param name="presetLayoutNo">プリセット番号。</param>
		/// <returns>プリセットレイアウト。</returns>
		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		public ProjectPresetLayout GetPresetLayout(int presetLayoutNo)
		{
			// Linear search by No. The first match is returned, or null when no preset layout has
			// that number.
			ProjectPresetLayout presetLayout = null;
			foreach (ProjectPresetLayout item in this.PresetLayouts)
			{
				if (item.No == presetLayoutNo)
				{
					presetLayout = item;
					break;
				}
			}
			return presetLayout;
		}

		//カテゴリー

		/// <summary>カテゴリーのリストを返します。</summary>
		/// <returns>カテゴリーのリスト。</returns>
		public List<ProjectCategory> GetCategories()
		{
			// The live list is returned, so changes made by the caller affect the project
			// directly.
			return this.mCategories;
		}

		/// <summary>カテゴリーのリストを設定します。</summary>
		/// <param name="categories">カテゴリーのリスト。</param>
		public void SetCategories(List<ProjectCategory> categories)
		{
			//カテゴリーリスト
			this.mCategories = new List<ProjectCategory>(categories);
		}

		/// <summary>カテゴリー名称から、その位置にあるカテゴリーを返します。</summary>
		/// <param name="names">カテゴリー名称パス。</param>
		/// <returns>カテゴリー。見つからないとき<see langword="null"/>。</returns>
		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="ArgumentNullException"></exception>
		public ProjectCategory GetCategory(params string[] names)
		{
			// Walks a path of names starting at the root categories. Each name is matched
			// case-insensitively within the current level, and the match's SubCategories become
			// the next level. For ("A", "B") it finds A at the root, then B among A's children.
			// Once a step finds nothing, categories becomes null and every later step also yields
			// null. An empty names array returns null.
			IList<ProjectCategory> categories = this.mCategories;
			ProjectCategory category = null;
			foreach (string name in names)
			{
				category = null;
				if (categories != null)
				{
					foreach (ProjectCategory item in categories)
					{
						if (String.Compare(item.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
						{
							category = item;
							break;
						}
					}
				}
				if (category == null)
				{
					categories = null;
				}
				else
				{
					categories = category.SubCategories;
				}
			}
			return category;
		}

		//グループ

		/// <summary>グループを名前で選択し、返します。</summary>
		/// <param name="name">グループの名称。</param>
		/// <returns>グループ。見つからないとき<see langword="null"/>。</returns>
		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="ArgumentNullException"></exception>
		public ProjectGroup GetGroup(string name)
		{
			ProjectGroup group = null;
			foreach (ProjectGroup item in this.mGroups)
			{
				// Names are compared ordinally and case-insensitively, so "Group" and "GROUP"
				// match the same group; the first one in mGroups wins.
				int i = String.Compare(item.Name, name, StringComparison.OrdinalIgnoreCase);
				if (i == 0)
				{
					group = item;
					break;
				}
			}
			return group;
		}

		/// <summary>レイアウトからどのグループに属しているかを見つけます。</summary>
		/// <param name="layout">レイアウト。</param>
		/// <returns>グループ。</returns>
		/// <exception cref="ArgumentNullException"></exception>
		public ProjectGroup GetGroup(ProjectLayout layout)
		{
			ProjectGroup group = null;
			// Templates are compared by reference with each group's single Template; other layouts
			// are looked up in each group's Layouts list. Returns null when no group holds the
			// layout.
			if (layout is ProjectTemplate)
			{	//テンプレートの場合
				foreach (ProjectGroup item in this.mGroups)
				{
					if (item.Template == layout)
					{
						group = item;
						break;
					}
				}
			}
			else
			{
				foreach (ProjectGroup item in this.mGroups)
				{
					if (item.Layouts.Contains(layout))
					{
						group = item;
						break;
					}
				}
			}
			return group;
		}

		/// <summary>印刷データ番号を指定してレイアウトを求めて返します。</summary>
		/// <param name="layoutNo">印刷データ番号。</param>
		/// <returns>見つけたオブジェクト。番号が違って見つからないときは<see langword="null"/>を返まします。</returns>
		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		public ProjectLayout GetLayout(int layoutNo)
		{
			ProjectLayout layout = null;
			foreach (ProjectGroup item in this.mGroups)
			{
				// Each group searches its own layouts, and the first non-null result ends the
				// search.
				layout = item.GetLayout(layoutNo);
				if (layout != null)
				{
					break;
				}
			}
			return layout;
		}

		/// <summary>検索バーコードを指定して印刷データを求めて返します。</summary>
		/// <param name="searchBarcode">検索バーコード。</param>
		/// <returns>見つけたオブジェクトのリスト。バーコードが違って見つからないときは空のリストを返まします。</returns>
		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		public IList<ProjectLayout> GetLayoutBySearchBarcode(string searchBarcode)
		{
			List<ProjectLayout> layouts = new List<ProjectLayout>();

			// A null or empty barcode returns an empty list rather than null, so layouts without a
			// barcode are never matched.
			if (!String.IsNullOrEmpty(searchBarcode))
			{
				foreach (ProjectLayout layout in this.Layouts)
				{
					// The comparison is ordinal and case-sensitive, and every match is collected,
					// so several layouts can share one barcode.
					if (searchBarcode == layout.SearchBarcode)
					{
						layouts.Add(layout);
					}
				}
			}

			return layouts;
		}

		/// <summary>テンプレートを返します。</summary>
		/// <param name="preset">レイアウト。</param>
		/// <returns>見つけたオブジェクト。見つからないときは<see langword="null"/>を返します。</returns>
		/// <exception cref="ArgumentNullException"></exception>
		public ProjectTemplate GetTemplate(ProjectPreset preset)
		{
			ProjectTemplate template = null;
			// Presets are compared by reference.
			foreach (ProjectGroup group in this.mGroups)
			{
				ProjectTemplate item = group.Template;
				if (item != null)
				{
					foreach (ProjectPreset preset2 in item.Presets)
					{
						if (preset == preset2)
						{
							// The break leaves only the inner loop, so later groups are still
							// scanned, and the last template holding the preset is the one
							// returned.
							template = item;
							break;
						}
					}
				}
			}
			return template;
		}

		//テーブル

		/// <summary>テーブルを選択し、返します。</summary>
		/// <param name="no">番号。</param>
		/// <returns>オブジェクト。見つからないとき<see langword="null"/>。</returns>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		public ProjectTable GetTable(int no)
		{
			ProjectTable table = null;
			foreach (ProjectTable item in this.Tables)
			{
				// Only each table's Columns are searched, not the top-level tables themselves; the
				// outer break stops at the first table whose columns contain the number.
				IList<ProjectTable> subTables = item.Columns;
				foreach (ProjectTable subTable in subTables)
				{
					if (subTable.No == no)
					{
						table = subTable;
						break;
					}
				}
				if (table != null)
				{
					break;
				}
			}

			return table;
		}

		//グラフィック

		/// <summary>グラフィックを選択し、返します。</summary>
		/// <param name="no">番号。</param>
		/// <returns>オブジェクト。見つからないとき<see langword="null"/>。</returns>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		public ProjectGraphic GetGraphic(int no)
		{
			ProjectGraphic graphic = null;
			// Linear search by No over the graphics list; the first match wins, or null if none.
			foreach (ProjectGraphic item in this.mGraphics)
			{
				if (item.No == no)
				{
					graphic = item;
					break;
				}
			}
			return graphic;
		}

		//個別文字

		/// <summary>個別文字を選択し、返します。</summary>
		/// <param name="no">番号。</param>
		/// <returns>オブジェクト。見つからないとき<see langword="null"/>。</returns>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		public ProjectExChar GetExChar(int no)
		{
			ProjectExChar exChar = null;
			// Linear search by No over the individual characters; the first match wins, or null if
			// none.
			foreach (ProjectExChar item in this.mExChars)
			{
				if (item.No == no)
				{
					exChar = item;
					break;
				}
			}
			return exChar;
		}

		//内部データファイル

		/// <summary>内部データファイルを選択し、返します。</summary>
		/// <param name="relativePath">Project名から始まるTemporaryからの相対パス。</param>
		/// <returns>オブジェクト。見つからないとき<see langword="null"/>。</returns>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ArgumentException"></exception>
		public ProjectInternal GetInternal(string relativePath)
		{
			ProjectInternal projectInternal = null;
			foreach (ProjectInternal item in this.mInternals)
			{
				// Each top-level internal item searches its own hierarchy for the path, and the
				// first hit is returned.
				projectInternal = item.GetInternal(relativePath);
				if (projectInternal != null)
				{
					break;
				}
			}
			return projectInternal;
		}

		//プリセットテーブル

		/// <summary>プリセットテーブルを作成し、返します。</summary>
		/// <returns>作成したプリセットテーブル。</returns>
		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="NotSupportedException"></exception>
		public virtual ProjectPresetTable CreateLoadPresetTable(string fileName)
		{
			// On this class the call always throws; only an override can create a preset table.
			throw new NotSupportedException();
		}

		//プリセットレイアウト

		/// <summary>プリセットレイアウトを作成し、返します。</summary>
		/// <returns>作成したプリセットレイアウト。</returns>
		/// <exception cref="ArgumentException"></exception>
		public ProjectPresetLayout CreatePresetLayout()
		{
			// The limit check is skipped when the project has no input device info. With
			// PresetFormatNoMax 10 and 10 existing preset layouts, 10 <= 10 throws, so at most
			// PresetFormatNoMax preset layouts can be created this way.
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			if (inputDeviceInfo != null)
			{
				if (inputDeviceInfo.FormatInfo.PresetFormatNoMax <= this.PresetLayouts.Count)
				{
					throw new ExceededMaximumNumberOfItemException();
				}
			}

			//プロジェクトから探す場合
			ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);
			//プリセットレイアウト作成
			ProjectPresetLayout presetLayout = new ProjectPresetLayout(0, null, this.mSettings, projectItemFinder);
			//プロジェクトに追加
			this.AddPresetLayout(presetLayout, false);

			//保存
			this.SaveLayout(presetLayout, true);

			return presetLayout;
		}

		/// <summary>ファイルからレイアウトを作成し、プロジェクトに追加します。返します。</summary>
		/// <param name="fileName">ファイル名称。</param>
		/// <returns>作成したプリセットレイアウト。作成できなかったときは<see langword="null"/>を返します。</returns>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="FileNotFoundException"></exception>
		/// <exception cref="DirectoryNotFoundException"></exception>
		/// <exception cref="PathTooLongException"></exception>
		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="UnauthorizedAccessException"></exception>
		/// <exception cref="IOException"></exception>
		public virtual ProjectPresetLayout CreateLoadPresetLayout(string fileName, out OperationMessageCollection operationMessages)
		{
			// The same preset limit as in CreatePresetLayout is checked before the file is opened.
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			if (inputDeviceInfo != null)
			{
				if (inputDeviceInfo.FormatInfo.PresetFormatNoMax <= this.PresetLayouts.Count)
				{
					throw new ExceededMaximumNumberOfItemException();
				}
			}

			// The file is opened normally first. If access is denied, it is reopened read-only,
			// and the resulting item is marked ReadOnly at the end.
			Layout layout;
			bool isReadOnly;
			try
			{	//通常モードで開く試行
				//プロジェクトから探す場合
				ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);
				//開く
				layout = Layout.OpenFile(fileName, null, projectItemFinder, false);
				isReadOnly = false;
			}
			catch (UnauthorizedAccessException)
			{	//読み取り専用モードで開く
				//プロジェクトから探す場合
				ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);
				//開く
				layout = Layout.OpenFile(fileName, null, projectItemFinder, true);
				isReadOnly = true;
			}

			//開いた印刷データの状態を取得
			Layout sourceLayout = (Layout)layout.Clone();
			// Only the clone is kept; the opened layout is closed because the clone already holds
			// its content.
			layout.Close();	//保存されているので破棄

			//印刷データファイルの状態をプリセットレイアウトの状態に変換
			ProjectPresetLayout presetLayout = new ProjectPresetLayout(0, PathUtils.GetFileNameWithoutNumberAndExtension(fileName), sourceLayout, (ProjectPresetLayout)null);

			//印刷データとプリセットレイアウトの状態変換
			sourceLayout.SwapReferenceFieldDirectly(sourceLayout.ItemLayoutNo, sourceLayout.ItemPresetNo);
			sourceLayout.SwapReferenceFieldDirectly(sourceLayout.ItemLayoutName, sourceLayout.ItemPresetName);

			//設定チェック
			LayoutSettings layoutSettings = sourceLayout.Settings;
			// The file's printer number and input device type identify its device; a combination
			// that DeviceInfo does not know cannot be converted, and the method throws.
			int printerNo = layoutSettings.PrinterNo;
			string inputDeviceTypeString = layoutSettings.InputDeviceType;
			//機種情報
			DeviceInfo sourceDeviceInfo = DeviceInfo.GetDeviceInfo(printerNo, inputDeviceTypeString);
			if (sourceDeviceInfo == null)
			{
				throw new InvalidOperationException(ErrorMessage.NotSupportedPrinterFile);
			}
			//プロジェクト設定
			LayoutSettings projectSetttings = this.LayoutSettings;
			DeviceInfo projectDeviceInfo = projectSetttings.DeviceInfo;
			PrinterInfo projectPrinterInfo = projectDeviceInfo.PrinterInfo;
			InputDeviceInfo projectInputDeviceInfo = projectDeviceInfo.InputDeviceInfo;
			// A different printer number or a different input device type string both count as a
			// mismatch and prompt the user. Any answer other than OK returns null with
			// operationMessages set to null, before anything is added to the project.
			if ((printerNo != projectPrinterInfo.No) || (inputDeviceTypeString != projectInputDeviceInfo.DeviceTypeString))
			{	//プリンター・入力デバイスが違うとき
				String message = String.Format(CultureInfo.InvariantCulture, MessageString.AddFileDifferentPrinter, sourceDeviceInfo.PrinterInfo.Name, projectPrinterInfo.Name);
				DialogResult dlgResult = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				if (dlgResult != DialogResult.OK)
				{
					operationMessages = null;
					return null;
				}
			}

			//印刷データをプロジェクトに合わせて変換
			operationMessages = presetLayout.ChangePrinter(projectDeviceInfo);

			//プロジェクトに追加
			this.AddPresetLayout(presetLayout, false);

			//保存
			this.SaveLayout(presetLayout, true);

			// ReadOnly is set after the save, so the save runs before the item is marked
			// read-only.
			presetLayout.ReadOnly = isReadOnly;

			// Once the layout is saved, the in-memory layout is detached; an unsaved one keeps its
			// reference.
			if (presetLayout.LayoutReference.IsSaved)
			{
				presetLayout.LayoutReference = null;
			}
			return presetLayout;
		}

		//カテゴリー

		/// <summary>カテゴリーを作成し、返します。</summary>
		/// <param name="parent">親カテゴリー。ルートのカテゴリーの場合は<see langword="null"/>。</param>
		/// <returns>作成したカテゴリー。</returns>
		/// <exception cref="ArgumentException"></exception>
		public ProjectCategory CreateCategory(ProjectCategory parent)
		{
			// The limit applies per level: root categories are counted for a null parent,
			// otherwise the parent's subcategories. With EntryMax 8 and 8 existing siblings, the
			// call throws.
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			if (inputDeviceInfo != null)
			{
				int count;
				if (parent == null)
				{
					count = this.Categories.Count;
				}
				else
				{
					count = parent.SubCategories.Count;
				}
				if (inputDeviceInfo.CategoryInfo.EntryMax <= count)
				{
					throw new ExceededMaximumNumberOfItemException();
				}
			}

			//プロジェクトから探す場合
			ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);
			//カテゴリー作成
			ProjectCategory category = new ProjectCategory((string)null, projectItemFinder);
			//プロジェクトに追加
			this.AddCategory(category, parent);
			return category;
		}

		//グループ

		/// <summary>グループを作成し、返します。</summary>
		/// <returns>作成したグループ。</returns>
		public ProjectGroup CreateGroup()
		{
			//プロジェクトから探す場合
			ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);
			//グループ作成
			ProjectGroup group = new ProjectGroup((string)null, projectItemFinder);
			//プロジェクトに追加
			this.AddGroup(group);
			return group;
		}

		//テンプレート

		/// <summary>テンプレートを作成し、返します。</summary>
		/// <returns>作成したテンプレート。</returns>
		/// <exception cref="ArgumentException"></exception>
		public ProjectTemplate CreateTemplate()
		{
			//プロジェクトから探す場合
			ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);
			//テンプレート作成
			ProjectTemplate template = new ProjectTemplate(0, null, this.mSettings, projectItemFinder);
			//プロジェクトに追加
			this.AddTemplate(template);

			//保存
			this.SaveLayout(template, true);

			return template;
		}

		/// <summary>ファイルからテンプレートを作成し、プロジェクトに追加して返します。</summary>
		/// <param name="fileName">ファイル名称。</param>
		/// <returns>作成したテンプレート。作成できなかったときは<see langword="null"/>を返します。</returns>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="FileNotFoundException"></exception>
		/// <exception cref="DirectoryNotFoundException"></exception>
		/// <exception cref="PathTooLongException"></exception>
		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="UnauthorizedAccessException"></exception>
		/// <exception cref="IOException"></exception>
		public virtual ProjectTemplate CreateLoadTemplate(string fileName, out OperationMessageCollection operationMessages)
		{
			Layout layout;
			bool isReadOnly;
			try
			{	//通常モードで開く試行
				//プロジェクトから探す場合
				ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);
				//開く
				layout = Layout.OpenFile(fileName, null, projectItemFinder, false);
				isReadOnly = false;
			}
			catch (UnauthorizedAccessException)
			{	//読み取り専用モードで開く
				//プロジェクトから探す場合
				ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);
				//開く
				layout = Layout.OpenFile(fileName, null, projectItemFinder, true);
				isReadOnly = true;
			}

			//開いた印刷データの状態を取得
			Layout sourceLayout = (Layout)layout.Clone();
			// Only the clone is kept, and the opened layout is closed. Unlike the preset loader,
			// no entry limit is checked before a template file is opened, and the swaps below pass
			// the preset fields first.
			layout.Close();	//保存されているので破棄

			//印刷データファイルの状態をテンプレートの状態に変換
			ProjectTemplate template = new ProjectTemplate(0, PathUtils.GetFileNameWithoutNumberAndExtension(fileName), sourceLayout, (ProjectTemplate)null);

			//印刷データとテンプレートの状態変換
			sourceLayout.SwapReferenceFieldDirectly(sourceLayout.ItemPresetNo, sourceLayout.ItemLayoutNo);
			sourceLayout.SwapReferenceFieldDirectly(sourceLayout.ItemPresetName, sourceLayout.ItemLayoutName);

			//設定チェック
			LayoutSettings layoutSettings = sourceLayout.Settings;
			int printerNo = layoutSettings.PrinterNo;
			string inputDeviceTypeString = layoutSettings.InputDeviceType;
			//機種情報
			DeviceInfo sourceDeviceInfo = DeviceInfo.GetDeviceInfo(printerNo, inputDeviceTypeString);
			if (sourceDeviceInfo == null)
			{
				throw new InvalidOperationException(ErrorMessage.NotSupportedPrinterFile);
			}
			//プロジェクト設定
			LayoutSettings projectSetttings = this.LayoutSettings;
			DeviceInfo projectDeviceInfo = projectSetttings.DeviceInfo;
			PrinterInfo projectPrinterInfo = projectDeviceInfo.PrinterInfo;
			InputDeviceInfo projectInputDeviceInfo = projectDeviceInfo.InputDeviceInfo;
			if ((printerNo != projectPrinterInfo.No) || (inputDeviceTypeString != projectInputDeviceInfo.DeviceTypeString))
			{	//プリンター・入力デバイスが違うとき
				String message = String.Format(CultureInfo.InvariantCulture, MessageString.AddFileDifferentPrinter, sourceDeviceInfo.PrinterInfo.Name, projectPrinterInfo.Name);
				DialogResult dlgResult = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				if (dlgResult != DialogResult.OK)
				{
					operationMessages = null;
					return null;
				}
			}

			//印刷データをプロジェクトに合わせて変換
			operationMessages = template.ChangePrinter(projectDeviceInfo);

			//プロジェクトに追加
			this.AddTemplate(template);

			//保存
			this.SaveLayout(template, true);

			template.ReadOnly = isReadOnly;

			if (template.LayoutReference.IsSaved)
			{
				template.LayoutReference = null;
			}
			return template;
		}

		//レイアウト

		/// <summary>レイアウトを作成し、返します。</summary>
		/// <returns>作成したレイアウト。</returns>
		/// <exception cref="ArgumentException"></exception>
		public ProjectLayout CreateLayout(ProjectGroup group)
		{
			// Layouts are limited by PrintFormatNoMax against Layouts.Count; the check is skipped
			// without input device info.
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			if (inputDeviceInfo != null)
			{
				if (inputDeviceInfo.FormatInfo.PrintFormatNoMax <= this.Layouts.Count)
				{
					throw new ExceededMaximumNumberOfItemException();
				}
			}

			//プロジェクトから探す場合
			ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);
			//レイアウト作成
			ProjectLayout layout = new ProjectLayout(0, null, this.mSettings, projectItemFinder);
			//プロジェクトに追加
			this.AddLayout(layout, group);

			//保存
			this.SaveLayout(layout, true);

			return layout;
		}

		/// <summary>ファイルからレイアウトを作成し、プロジェクトに追加して返します。</summary>
		/// <param name="fileName">ファイル名称。</param>
		/// <returns>作成したレイアウト。作成できなかったときは<see langword="null"/>を返します。</returns>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="FileNotFoundException"></exception>
		/// <exception cref="DirectoryNotFoundException"></exception>
		/// <exception cref="PathTooLongException"></exception>
		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="UnauthorizedAccessException"></exception>
		/// <exception cref="IOException"></exception>
		public virtual ProjectLayout CreateLoadLayout(ProjectGroup group, string fileName, out OperationMessageCollection operationMessages)
		{
			// The same layout limit as in CreateLayout is checked before the file is opened.
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			if (inputDeviceInfo != null)
			{
				if (inputDeviceInfo.FormatInfo.PrintFormatNoMax <= this.Layouts.Count)
				{
					throw new ExceededMaximumNumberOfItemException();
				}
			}

			Layout layout;
			bool isReadOnly;
			try
			{	//通常モードで開く試行
				//プロジェクトから探す場合
				ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);
				//開く
				layout = Layout.OpenFile(fileName, null, projectItemFinder, false);
				isReadOnly = false;
			}
			catch (UnauthorizedAccessException)
			{	//読み取り専用モードで開く
				//プロジェクトから探す場合
				ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);
				//開く
				layout = Layout.OpenFile(fileName, null, projectItemFinder, true);
				isReadOnly = true;
			}

			//開いた印刷データの状態を取得
			Layout sourceLayout = (Layout)layout.Clone();
			layout.Close();	//保存されているので破棄

			//印刷データファイルの状態をレイアウトの状態に変換
			ProjectLayout convertedLayout = new ProjectLayout(0, PathUtils.GetFileNameWithoutNumberAndExtension(fileName), sourceLayout, (ProjectLayout)null);

			//設定チェック
			LayoutSettings layoutSettings = sourceLayout.Settings;
			// An ordinary layout file needs no field swap, so the device check follows the
			// wrapping directly.
			int printerNo = layoutSettings.PrinterNo;
			string inputDeviceTypeString = layoutSettings.InputDeviceType;
			//機種情報
			DeviceInfo sourceDeviceInfo = DeviceInfo.GetDeviceInfo(printerNo, inputDeviceTypeString);
			if (sourceDeviceInfo == null)
			{
				throw new InvalidOperationException(ErrorMessage.NotSupportedPrinterFile);
			}
			//プロジェクト設定
			LayoutSettings projectSetttings = this.LayoutSettings;
			DeviceInfo projectDeviceInfo = projectSetttings.DeviceInfo;
			PrinterInfo projectPrinterInfo = projectDeviceInfo.PrinterInfo;
			InputDeviceInfo projectInputDeviceInfo = projectDeviceInfo.InputDeviceInfo;
			if ((printerNo != projectPrinterInfo.No) || (inputDeviceTypeString != projectInputDeviceInfo.DeviceTypeString))
			{	//プリンター・入力デバイスが違うとき
				String message = String.Format(CultureInfo.InvariantCulture, MessageString.AddFileDifferentPrinter, sourceDeviceInfo.PrinterInfo.Name, projectPrinterInfo.Name);
				DialogResult dlgResult = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				if (dlgResult != DialogResult.OK)
				{
					operationMessages = null;
					return null;
				}
			}

			//印刷データをプロジェクトに合わせて変換
			operationMessages = convertedLayout.ChangePrinter(projectDeviceInfo);

			//プロジェクトに追加
			this.AddLayout(convertedLayout, group);

			//保存
			this.SaveLayout(convertedLayout, true);

			convertedLayout.ReadOnly = isReadOnly;

			if (convertedLayout.LayoutReference.IsSaved)
			{
				// Once the layout is saved, the in-memory layout is detached; an unsaved one keeps
				// its reference.
				convertedLayout.LayoutReference = null;
			}
			return convertedLayout;
		}

		//文字表

		/// <summary>文字表を作成し、返します。</summary>
		/// <param name="addToProject"><see langword="true"/>のときプロジェクトに追加。<see langword="false"/>のとき参照で紐付け、追加はしない。</param>
		/// <returns>作成したオブジェクト。</returns>
		/// <exception cref="ArgumentException"></exception>
		public ProjectTable CreateStringTable(bool addToProject)
		{
			// String tables are limited by TableInfo.EntryMax against the number of KanjiTables.
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			if (inputDeviceInfo != null)
			{
				if (inputDeviceInfo.TableInfo.EntryMax <= this.KanjiTables.Count)
				{
					throw new ExceededMaximumNumberOfItemException();
				}
			}

			//プロジェクトから探す場合
			ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);
			//設定
			ProjectTable projectTable = new ProjectTable(0, null, projectItemFinder);

			//プロジェクトに追加
			if (addToProject)
			{	//参照で紐づけ・自動的にプロジェクトに追加
				// With addToProject false, the table is only prepared for linking by reference and
				// is not added to the project here.
				this.AddTable(projectTable, false);
			}
			else
			{	//参照で紐づけるのみ
				this.PrepareToAddTable(projectTable, false);
			}

			return projectTable;
		}

		/// <summary>ファイルから文字表を作成し、プロジェクトに追加して返します。</summary>
		/// <param name="fileName">ファイル名称。</param>
		/// <returns>作成した文字表。</returns>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="FileNotFoundException"></exception>
		/// <exception cref="DirectoryNotFoundException"></exception>
		/// <exception cref="PathTooLongException"></exception>
		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="UnauthorizedAccessException"></exception>
		/// <exception cref="IOException"></exception>
		public virtual ProjectTable CreateLoadStringTable(string fileName)
		{
			//文字表に自身を設定
			StringTable stringTable = StringTable.LoadFile(fileName, null);

			//文字表から表を作成
			string tableName = PathUtils.GetFileNameWithoutNumberAndExtension(fileName);
			// This first wrapper only supplies the table type for the count check; the table that
			// gets added is a second wrapper, built after the conversion.
			ProjectTable projectTable = new ProjectTable(stringTable.LoadedTableNo, tableName, (Table)stringTable);

			//表数チェック
			this.CheckAddingTableCount(projectTable.TableType, 1);

			//プリンター・入力デバイスの状態取得
			int loadedPrinterNo = stringTable.LoadedPrinterNo;
			string loadedInputDeviceType = stringTable.LoadedInputDeviceType;
			// String tables carry their own loaded printer number and input device type; an
			// unknown combination throws.
			DeviceInfo sourceDeviceInfo = DeviceInfo.GetDeviceInfo(loadedPrinterNo, loadedInputDeviceType);
			if (sourceDeviceInfo == null)
			{
				throw new InvalidOperationException(ErrorMessage.NotSupportedPrinterFile);
			}
			//プロジェクト設定
			LayoutSettings projectSetttings = this.LayoutSettings;
			DeviceInfo projectDeviceInfo = projectSetttings.DeviceInfo;
			PrinterInfo projectPrinterInfo = projectDeviceInfo.PrinterInfo;
			InputDeviceInfo projectInputDeviceInfo = projectDeviceInfo.InputDeviceInfo;
			// A mismatch prompts the user, and cancelling returns null. This method has no out
			// parameter to clear.
			if ((loadedPrinterNo != projectPrinterInfo.No) || (loadedInputDeviceType != projectInputDeviceInfo.DeviceTypeString))
			{	//プリンター・入力デバイスが違うとき
				string message = String.Format(CultureInfo.InvariantCulture, MessageString.AddFileDifferentPrinter, sourceDeviceInfo.PrinterInfo.Name, projectPrinterInfo.Name);
				DialogResult dlgResult = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				if (dlgResult != DialogResult.OK)
				{
					return null;
				}
			}

			//文字表をプロジェクトに合わせて変換
			OperationMessageCollection operationMessages = stringTable.ChangePrinter(projectSetttings.DeviceInfo);

			// Any Error-severity message from the conversion aborts with an ArgumentException that
			// carries the message. Warnings and other severities pass, and the messages are not
			// returned.
			foreach (OperationMessage message in operationMessages)
			{	//エラーがある場合
				if (message.Severity == MessageSeverity.Error)
				{
					//中止
					throw new ArgumentException(message.Message);
				}
			}

			//ユーザーの場合は個別なプロジェクトから探す
			stringTable.ProjectFinder = new ProjectItemFinder(this);

			//文字表から表を作成
			ProjectTable projectTable2 = new ProjectTable(stringTable.LoadedTableNo, tableName, (Table)stringTable);

			//プロジェクトに追加
			bool isUserTable = (projectTable2.TableType == TableTypes.User);
			// The second AddTable argument is true only for user tables.
			this.AddTable(projectTable2, isUserTable);

			//相対パスをクリア
			StringTable addedStringTable = projectTable2.TableReference as StringTable;
			// The added table's relative path is cleared before SaveTable runs; the as-cast skips
			// this step when the reference is not a StringTable.
			if (addedStringTable != null)
			{
				addedStringTable.SetRelativePath(string.Empty);
			}

			//保存
			this.SaveTable(projectTable2, true);

			// Once the table is saved, it drops its in-memory reference.
			if (projectTable2.IsSaved)
			{
				projectTable2.TableReference = null;
			}

			return projectTable2;
		}

		/// <summary>グラフィック表を作成し、返します。</summary>
		/// <param name="addToProject"><see langword="true"/>のときプロジェクトに追加。<see langword="false"/>のとき参照で紐付け、追加はしない。</param>
		/// <returns>作成したオブジェクト。作成できないとき <see langword="null"/>。</returns>
		/// <exception cref="ArgumentException"></exception>
		public ProjectTable CreateGraphicTable(bool addToProject)
		{
			// Only the first graphic table description of the input device is used. With no input
			// device info, or an empty list, the method creates nothing and returns null.
			InputDeviceGraphicTableInfo graphicTableInfo;
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			if (inputDeviceInfo == null)
			{
				graphicTableInfo = null;
			}
			else
			{
				IList<InputDeviceGraphicTableInfo> graphicTabelInfos = inputDeviceInfo.TableInfo.GraphicTables;
				if (0 < graphicTabelInfos.Count)
				{
					graphicTableInfo = graphicTabelInfos[0];
				}
				else
				{
					graphicTableInfo = null;
				}
			}

			ProjectTable table;
			if (graphicTableInfo == null)
			{
				table = null;
			}
			else
			{
				//プロジェクトから探す場合
				ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);
				//テーブル
				table = new ProjectTable(graphicTableInfo, projectItemFinder);

				//プロジェクトに追加
				if (addToProject)
				{	//参照で紐づけ・自動的にプロジェクトに追加
					this.AddTable(table, false);
				}
				else
				{	//参照で紐づけるのみ
					// With addToProject false, the table is only prepared for linking and is not
					// added to the project here.
					this.PrepareToAddTable(table, false);
				}
			}

			return table;
		}

		/// <summary>ファイルからグラフィック表を作成し、プロジェクトに追加して返します。</summary>
		/// <param name="fileName">ファイル名称。</param>
		/// <returns>作成したグラフィック表を返します。作成できなかったときは<see langword="null"/>を返します。</returns>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="FileNotFoundException"></exception>
		/// <exception cref="DirectoryNotFoundException"></exception>
		/// <exception cref="PathTooLongException"></exception>
		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="UnauthorizedAccessException"></exception>
		/// <exception cref="IOException"></exception>
		public virtual ProjectTable CreateLoadGraphicTable(string fileName, out OperationMessageCollection operationMessages)
		{
			GraphicTable graphicBitmapTable;
			bool isReadOnly;
			// The file is opened normally first; if access is denied, it is reopened read-only and
			// the table is marked ReadOnly later.
			try
			{	//通常モードで開く試行
				//プロジェクトから探す場合
				ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);
				//開く
				graphicBitmapTable = GraphicTable.OpenFile(fileName, projectItemFinder, false);
				isReadOnly = false;
			}
			catch (UnauthorizedAccessException)
			{	//読み取り専用モードで開く
				//プロジェクトから探す場合
				ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);
				//開く
				graphicBitmapTable = GraphicTable.OpenFile(fileName, projectItemFinder, true);
				isReadOnly = true;
			}

			//開いた表の状態を取得
			GraphicTable sourceTable = (GraphicTable)graphicBitmapTable.Clone();
			// Only the clone is kept; the opened table is closed because the clone already holds
			// its content.
			graphicBitmapTable.Close();	//保存されているので破棄

			//文字表から表を作成
			string tableName = PathUtils.GetFileNameWithoutNumberAndExtension(fileName);
			// As with string tables, this first wrapper exists only for the count check by table
			// type.
			ProjectTable convertedTable = new ProjectTable(sourceTable.LoadedTableNo, tableName, (Table)sourceTable);

			//表数チェック
			this.CheckAddingTableCount(convertedTable.TableType, 1);

			//プリンター・入力デバイスの状態取得
			int loadedPrinterNo = sourceTable.LoadedPrinterNo;
			string loadedInputDeviceType = sourceTable.LoadedInputDeviceType;
			// An unknown printer and input device combination in the file throws.
			DeviceInfo sourceDeviceInfo = DeviceInfo.GetDeviceInfo(loadedPrinterNo, loadedInputDeviceType);
			if (sourceDeviceInfo == null)
			{
				throw new InvalidOperationException(ErrorMessage.NotSupportedPrinterFile);
			}
			//プロジェクト設定
			LayoutSettings projectSetttings = this.LayoutSettings;
			DeviceInfo projectDeviceInfo = projectSetttings.DeviceInfo;
			PrinterInfo projectPrinterInfo = projectDeviceInfo.PrinterInfo;
			InputDeviceInfo projectInputDeviceInfo = projectDeviceInfo.InputDeviceInfo;
			// A mismatch prompts the user; cancelling returns null with operationMessages null,
			// before the table is converted or added.
			if ((loadedPrinterNo != projectPrinterInfo.No) || (loadedInputDeviceType != projectInputDeviceInfo.DeviceTypeString))
			{	//プリンター・入力デバイスが違うとき
				string message = String.Format(CultureInfo.InvariantCulture, MessageString.AddFileDifferentPrinter, sourceDeviceInfo.PrinterInfo.Name, projectPrinterInfo.Name);
				DialogResult dlgResult = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				if (dlgResult != DialogResult.OK)
				{
					operationMessages = null;
					return null;
				}
			}

			//文字表をプロジェクトに合わせて変換
			operationMessages = sourceTable.ChangePrinter(projectSetttings.DeviceInfo);

			//ユーザーの場合は個別なプロジェクトから探す
			sourceTable.ProjectFinder = new ProjectItemFinder(this);

			//文字表から表を作成
			ProjectTable projectTable2 = new ProjectTable(sourceTable.LoadedTableNo, tableName, (Table)sourceTable);

			//プロジェクトに追加
			this.AddTable(projectTable2, true);

			//保存
			this.SaveTable(projectTable2, true);

			// Unlike CreateLoadStringTable, Error messages from the conversion do not abort. They
			// are returned through operationMessages, and the table is always added with true as
			// the second AddTable argument.
			projectTable2.ReadOnly = isReadOnly;

			// Once the table is saved, it drops its in-memory reference.
			if (projectTable2.IsSaved)
			{
				projectTable2.TableReference = null;
			}

			return projectTable2;
		}

		//グラフィック

		/// <summary>グラフィックを作成し、返します。</summary>
		/// <param name="bmp">グラフィックのビットマップ。</param>
		/// <param name="addToProject"><see langword="true"/>のときプロジェクトに追加。<see langword="false"/>のときプロジェクト以外に保存。反映は呼び出し側で行う必要があります。</param>
		/// <returns>作成したオブジェクト。</returns>
		/// <exception cref="ArgumentException"></exception>
		public ProjectGraphic CreateGraphic(Bitmap bmp, bool addToProject)
		{
			// Graphics are limited by FunctionInfo.GraphicEntryMax against Graphics.Count; the
			// check is skipped without input device info.
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			if (inputDeviceInfo != null)
			{
				if (inputDeviceInfo.FunctionInfo.GraphicEntryMax <= this.Graphics.Count)
				{
					throw new ExceededMaximumNumberOfItemException();
				}
			}

			//グラフィック
			ProjectGraphic projectGraphic;
			// A null bitmap creates an empty graphic; otherwise the bitmap is passed to the
			// constructor.
			if (bmp == null)
			{
				//プロジェクトから探す場合
				ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);

				//指定なし
				projectGraphic = new ProjectGraphic(0, null, projectItemFinder);
			}
			else
			{
				//プロジェクトから探す場合
				ProjectItemFinder projectItemFinder = new ProjectItemFinder(this);

				//画像指定
				projectGraphic = new ProjectGraphic(0, null, projectItemFinder, bmp);
			}

			//プロジェクトに追加
			if (addToProject)
			{	//参照で紐づけ・自動的にプロジェクトに追加
				// With addToProject false, the graphic is only prepared for linking and is not
				// added to the project here.
				this.AddGraphic(projectGraphic, false);
			}
			else
			{	//参照で紐づけるのみ
				this.PrepareToAddGraphic(projectGraphic, false);
			}

			return projectGraphic;
		}

		#endregion
	}
}
