/*
 * Gathers everything one command output run needs for a project: layouts, preset table, search
 * index, tables, currency symbols, embedded fonts, firmware, internal files, expanded parameters
 * and the project's category data. There are two factories. One is driven by CommandOutputSettings
 * for a standard output. The other covers a single group: it gives the preset table and firmware
 * null sources and forces the currency symbol and embedded font lists to difference-only. The list
 * properties hand out a fresh empty list when a collection field is null. Update,
 * RemoveUnnessesaryDirectory and SetEmbeddedFonts each forward only to the collections that are
 * present.
 */
using System.Collections.Generic;
using DalleTro.Projects;
using DalleTro.Elements;
using System.Collections;
using DalleTro.FontInfo;

namespace DalleTro.CommandBuilder
{
	/// <summary>中間ファイル出力情報リスト一式クラスクラス</summary>
	public class CommandOutputCollection
	{
		/// <summary>
		/// Set by both factories. On an instance made with the implicit default constructor, this
		/// field and every collection field keep their defaults, which is why the properties and
		/// methods below check for null.
		/// </summary>
		private CommandOutputTypes mOutputType;
		private CommandOutputPresetTable mPresetTable;
		private CommandOutputLayoutCollection mLayoutCollection;
		private CommandOutputSearchIndex mSearchIndex;
		private CommandOutputTableCollection mTableCollection;
		private CommandOutputCurrencySymbolCollection mCurrencySymbolCollection;
		private CommandOutputEmbeddedFontCollection mEmbeddedFontCollection;
		private CommandOutputFirmwareCollection mFirmwareCollection;
		private CommandOutputInternalCollection mInternalCollection;
		private CommandOutputExpandedParameter mExpandedParameter;
		/// <summary>
		/// Holds the project's own list reference, assigned as is, so changes made through the
		/// project's list are visible here.
		/// </summary>
		private IList<ProjectCategory> mCategories;
		private int mCategoryRecursiveCount;



		/// <summary>コンストラクタ</summary>
		/// <param name="project">情報行選択の出力プロジェクト</param>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="outputSettings">出力設定</param>
		/// <returns>情報行選択の中間ファイル出力情報リスト一式クラスのインスタンス</returns>
		public static CommandOutputCollection CreateForStandardOutput(Project project, string outputDirectory, CommandOutputSettings outputSettings)
		{
			// Fields are filled directly here. The parameterless constructor does nothing itself,
			// so the instance is only usable once this method has assigned every collection.
			CommandOutputCollection instance = new CommandOutputCollection();

			PrinterInfos.DeviceInfo deviceInfo = project.DeviceInfo;
			Files.ProjectArchive projectArchive = project.ProjectArchive;

			// プロパティ情報を設定
			instance.mOutputType = outputSettings.CommandOutputType;

			// 機能情報を作成
			instance.mLayoutCollection = new CommandOutputLayoutCollection(
				projectArchive,
				outputDirectory,
				outputSettings,
				deviceInfo);

			// プリセットテーブルのリストを作成
			if (project.IsPresetTableProject)
			{	// プリセットテーブルプロジェクトの場合
				// In a preset table project, the chosen preset layouts and the project's preset
				// table feed the preset table output. The search index is then built from that
				// preset table, not from plain layouts.
				IList<ProjectPresetLayout> outputLayouts = outputSettings.GetOutputPresetLayouts();
				ProjectPresetTable presetTable = project.PresetTable;

				instance.mPresetTable = new CommandOutputPresetTable(
					projectArchive,
					outputDirectory,
					outputSettings.CommandOutputType,
					presetTable,
					outputLayouts);

				// 検索索引を作成
				instance.mSearchIndex = new CommandOutputSearchIndex(
					projectArchive,
					outputDirectory,
					outputSettings.CommandOutputType,
					presetTable,
					deviceInfo);
			}
			else
			{	// 非プリセットテーブルプロジェクトの場合
				// Without preset tables, the preset table output still exists but gets null for
				// both the table and the layouts. The plain layouts only go to the search index,
				// because the layout collection above already read its layouts from
				// outputSettings.
				IList<ProjectLayout> outputLayouts = outputSettings.GetOutputLayouts();

				instance.mPresetTable = new CommandOutputPresetTable(
					projectArchive,
					outputDirectory,
					outputSettings.CommandOutputType,
					null,
					null);

				// 検索索引を作成
				instance.mSearchIndex = new CommandOutputSearchIndex(
					projectArchive,
					outputDirectory,
					outputSettings.CommandOutputType,
					outputLayouts,
					deviceInfo);
			}

			// テーブルのリストを作成
			instance.mTableCollection = new CommandOutputTableCollection(
				projectArchive,
				outputDirectory,
				outputSettings,
				deviceInfo);

			// 通貨符号のリストを作成
			instance.mCurrencySymbolCollection = new CommandOutputCurrencySymbolCollection(
				projectArchive,
				outputDirectory,
				deviceInfo,
				outputSettings.IsDifferenceOnly);

			// 埋め込みフォントのリストを作成
			instance.mEmbeddedFontCollection = new CommandOutputEmbeddedFontCollection(
				projectArchive,
				outputDirectory,
				deviceInfo,
				outputSettings.IsDifferenceOnly);

			// ファームウェアのリストを作成
			instance.mFirmwareCollection = new CommandOutputFirmwareCollection(
				projectArchive,
				outputDirectory,
				outputSettings,
				deviceInfo);

			// 内部情報のリストを作成
			instance.mInternalCollection = new CommandOutputInternalCollection(
				projectArchive,
				outputDirectory,
				project.Internals,
				deviceInfo);

			// 拡張パラメータ情報を作成
			instance.mExpandedParameter = new CommandOutputExpandedParameter(projectArchive, project.ExpandedParameter, outputDirectory, deviceInfo, project.ExpandedParameterUse);

			// カテゴリ情報を取得する。
			instance.mCategoryRecursiveCount = project.CategoryRecursiveCount;
			// Category data is copied as is from the project, the same way in both factories.
			instance.mCategories = project.Categories;

			return instance;
		}


		/// <summary>特定グループのコマンド出力情報リスト一式クラスを作成する。</summary>
		/// <param name="project">特定グループの出力プロジェクト</param>
		/// <param name="group">対象グループ</param>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="outputType">出力方式</param>
		public static CommandOutputCollection CreateForSpecifiedGroupOutput(Project project, ProjectGroup group, string outputDirectory, CommandOutputTypes outputType)
		{
			// Builds the output for one group. Unlike the standard factory, nothing here comes
			// from CommandOutputSettings; only the output type is passed in.
			CommandOutputCollection instance = new CommandOutputCollection();
			PrinterInfos.DeviceInfo deviceInfo = project.DeviceInfo;
			Files.ProjectArchive projectArchive = project.ProjectArchive;

			// プロパティ情報を設定
			instance.mOutputType = outputType;

			// プリセットテーブルのリストを作成
			instance.mPresetTable = new CommandOutputPresetTable(
				projectArchive,
				outputDirectory,
				outputType,
				null,
				null);

			// 機能情報を作成
			List<ProjectGroup> groups = new List<ProjectGroup>();
			// The layout collection constructor takes a project and a list of groups, so the
			// single group is wrapped in a one-item list. The search index built next still
			// receives all of project.Layouts, not just this group's layouts.
			groups.Add(group);
			instance.mLayoutCollection = new CommandOutputLayoutCollection(
				project,
				outputDirectory,
				groups,
				deviceInfo);

			// 検索索引を作成
			instance.mSearchIndex = new CommandOutputSearchIndex(
				projectArchive,
				outputDirectory,
				outputType,
				project.Layouts,
				deviceInfo);

			//新テーブル情報を作成
			List<ProjectTable> tables=new List<ProjectTable>();
			// The table list always holds the entry tables first, then the user tables. Graphic
			// tables are appended last, and only when the project enables them, so with graphics
			// disabled they never reach the table collection.
			tables.AddRange(project.EntryTables);
			tables.AddRange(project.UserTables);
			if(project.IsGraphicTableEnabled)
				tables.AddRange(project.GraphicTables);

			// テーブルのリストを作成
			instance.mTableCollection = new CommandOutputTableCollection(
				projectArchive,
				outputDirectory,
				outputType,
				tables,
				deviceInfo);

			// 通貨符号のリストを作成
			instance.mCurrencySymbolCollection = new CommandOutputCurrencySymbolCollection(
				projectArchive,
				outputDirectory,
				deviceInfo,
				true);

			// 埋め込みフォントのリストを作成
			instance.mEmbeddedFontCollection = new CommandOutputEmbeddedFontCollection(
				projectArchive,
				outputDirectory,
				deviceInfo,
				true);	// 差分のみ

			// ファームウェアのリストを作成
			instance.mFirmwareCollection = new CommandOutputFirmwareCollection(
				projectArchive,
				outputDirectory,
				outputType,
				null,
				deviceInfo);

			// 内部情報のリストを作成
			instance.mInternalCollection = new CommandOutputInternalCollection(
				projectArchive,
				outputDirectory,
				project.Internals,
				deviceInfo);

			// 拡張パラメータ情報を作成
			instance.mExpandedParameter = new CommandOutputExpandedParameter(projectArchive, project.ExpandedParameter, outputDirectory, deviceInfo, project.ExpandedParameterUse);

			// カテゴリ情報を取得する。
			instance.mCategoryRecursiveCount = project.CategoryRecursiveCount;
			// Same category handling as the standard factory.
			instance.mCategories = project.Categories;

			return instance;
		}


		/// <summary>中間コマンド出力方式取得</summary>
		public CommandOutputTypes OutputType
		{
			get { return mOutputType; }
		}

		/// <summary>シーケンスコマンド情報を取得</summary>
		public CommandOutputPresetTable PresetTable
		{
			get { return mPresetTable; }
		}

		/// <summary>出力するファイル情報を取得</summary>
		public IList<CommandOutputLayout> OutputLayouts
		{
			get
			{
				IList<CommandOutputLayout> list;
				// When the layout collection is missing, a new empty list is made on each call.
				// Items added to it are not kept anywhere.
				if (mLayoutCollection == null)
					list = new List<CommandOutputLayout>();
				else
					list = mLayoutCollection.OutputLayouts;
				return list;
			}
		}

		/// <summary>存在するファイル情報を取得</summary>
		public IList<CommandOutputLayout> ExistingLayouts
		{
			get
			{
				IList<CommandOutputLayout> list;
				if (mLayoutCollection == null)
					list = new List<CommandOutputLayout>();
				else
					list = mLayoutCollection.ExistingLayouts;
				return list;
			}
		}

		/// <summary>検索索引情報を取得</summary>
		public CommandOutputSearchIndex SearchIndex
		{
			get { return mSearchIndex; }
		}

		/// <summary>中間ファイル出力情報リスト（テーブル情報）を参照</summary>
		public IList<CommandOutputTable> Tables
		{
			get
			{
				IList<CommandOutputTable> list;
				if (mTableCollection == null)
					list = new List<CommandOutputTable>();
				else
					list = mTableCollection.OutputTables;
				return list;
			}
		}

		/// <summary>中間ファイル出力情報リスト（グラフィック文字情報）を参照</summary>
		public IList<CommandOutputTableGraphic> TableGraphics
		{
			get
			{
				IList<CommandOutputTableGraphic> list;
				if (mTableCollection == null)
					list = new List<CommandOutputTableGraphic>();
				else
					list = mTableCollection.OutputTableGraphics;
				return list;
			}
		}

		/// <summary>通貨符号出力情報のリストを取得</summary>
		public IList<CommandOutputCurrencySymbol> CurrencySymbols
		{
			get
			{
				IList<CommandOutputCurrencySymbol> list;
				if (mCurrencySymbolCollection == null)
					list = new List<CommandOutputCurrencySymbol>();
				else
					list = mCurrencySymbolCollection.OutputCurrencySymbols;
				return list;
			}
		}

		/// <summary>通貨符号に対応するフォント出力情報のリストを取得</summary>
		public IList<CommandOutputCurrencySymbolFont> CurrencySymbolFonts
		{
			get
			{
				List<CommandOutputCurrencySymbolFont> list = new List<CommandOutputCurrencySymbolFont>();
				// Reads through the CurrencySymbols property, so a missing currency collection
				// yields an empty result. The fonts of all symbols are flattened into one new list
				// on each call and returned read-only. For example, two symbols with 2 and 3 fonts
				// give 5 entries, in symbol order.
				foreach (CommandOutputCurrencySymbol outputCurrencySymbol in CurrencySymbols)
				{
					list.AddRange(outputCurrencySymbol.OutputCurrencySymbolFonts);
				}
				return list.AsReadOnly();
			}
		}

		/// <summary>埋め込みフォント出力情報のリストを取得</summary>
		public IList<CommandOutputEmbeddedFont> EmbeddedFonts
		{
			get
			{
				IList<CommandOutputEmbeddedFont> list;
				if (mEmbeddedFontCollection == null)
					list = new List<CommandOutputEmbeddedFont>();
				else
					list = mEmbeddedFontCollection.OutputEmbeddedFonts;
				return list;
			}
		}

		/// <summary>ファームウェア出力情報のリストを取得</summary>
		public IList<CommandOutputFirmware> Firmwares
		{
			get
			{
				IList<CommandOutputFirmware> list;
				if (mFirmwareCollection == null)
					list = new List<CommandOutputFirmware>();
				else
					list = mFirmwareCollection.OutputFirmwares;
				return list;
			}
		}

		/// <summary>内部情報出力情報のリストを取得</summary>
		public IList<CommandOutputInternal> Internals
		{
			get
			{
				IList<CommandOutputInternal> list;
				if (mInternalCollection == null)
					list = new List<CommandOutputInternal>();
				else
					list = mInternalCollection.OutputInternals;
				return list;
			}
		}

		/// <summary>拡張パラメータ出力情報を取得する。</summary>
		public CommandOutputExpandedParameter ExpandedParameter
		{
			get { return mExpandedParameter; }
		}

		/// <summary>カテゴリの再帰数を取得</summary>
		public int CategoryRecursiveCount
		{
			get { return mCategoryRecursiveCount; }
		}

		/// <summary>カテゴリ情報を取得</summary>
		public IList<ProjectCategory> Categories
		{
			get { return mCategories; }
		}


		#region メソッド

		/// <summary>元となる内蔵フォント情報を設定する。</summary>
		/// <param name="embeddedFonts">内蔵フォント情報のリスト</param>
		public void SetEmbeddedFonts(EmbeddedFontCollection embeddedFonts)
		{
			// Does nothing when no embedded font collection exists, so the font sources are
			// silently dropped in that case.
			if (mEmbeddedFontCollection != null)
				mEmbeddedFontCollection.SetEmbeddedFonts(embeddedFonts);
		}

		/// <summary>不要な中間コマンドデータ格納ディレクトリを削除する。</summary>
		public void RemoveUnnessesaryDirectory()
		{
			// Only the embedded font, firmware and internal collections have output directories
			// removed. Layout, table and currency directories are not touched here.
			if (mEmbeddedFontCollection != null)
				mEmbeddedFontCollection.RemoveOutputDirectory();
			if (mFirmwareCollection != null)
				mFirmwareCollection.RemoveOutputDirectory();
			if (mInternalCollection != null)
				mInternalCollection.RemoveOutputDirectory();
		}

		/// <summary>中間ファイルに書き出す中間コマンドデータを更新する</summary>
		public void Update()
		{
			// Only the layout, table, currency symbol and embedded font collections are updated.
			// The preset table, search index, firmware, internals and expanded parameter are left
			// as they are.
			if (mLayoutCollection != null)
				mLayoutCollection.Update();
			if (mTableCollection != null)
				mTableCollection.Update();
			if (mCurrencySymbolCollection != null)
				mCurrencySymbolCollection.Update();
			if (mEmbeddedFontCollection != null)
				mEmbeddedFontCollection.Update();
		}
		#endregion
	}
}
