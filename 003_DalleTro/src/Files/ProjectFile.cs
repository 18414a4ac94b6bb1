/*
 * Holds a project's settings and its lists (PresetLayouts, Groups, Categories, Tables and others)
 * as one XML document rooted at Project, along with the file version it was saved at. Loading runs
 * Open, which gets a stream from the archive, then Create, which deserializes with a correcting
 * deserializer, records whether it corrected anything, and runs Upgrade and then Correct on the
 * default layout settings. Saving runs WriteFile, which stamps the running application's name and
 * version and the current file version before serializing. WriteBackupFile wraps WriteFile and
 * puts those stamps and the correction flag back afterwards. Clone gives a copy whose list and
 * object members are replaced by their own clones.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace DalleTro.Files
{
	/// <summary>
	/// プロジェクトファイルを表現するクラスです。
	/// </summary>
	[Serializable]
	[XmlRoot(Namespace = @"http://www.labelvendor.example/SylaRio/ProjectFile", ElementName = "Project")]
	public class ProjectFile : XmlFormattedFile
	{
		#region フィールド・プロパティ

		/// <summary>
		/// 現在のファイルバージョンです。
		/// </summary>
		[XmlIgnore]
		public const int CurrentFileVersion = 23;

		/// <summary>
		/// アプリケーションのプロダクト名を取得または設定するフィールドです。
		/// </summary>
		[XmlAttribute(AttributeName="CreatorProductName")]
		public string CreatorProductName;

		/// <summary>
		/// アプリケーションのプロダクトバージョンを取得または設定するフィールドです。
		/// </summary>
		[XmlAttribute(AttributeName="CreatorProductVersion")]
		public string CreatorProductVersion;

		/// <summary>
		/// 保存時のファイルバージョンを保持します。
		/// ツール側が要求するバージョンとプロジェクト側、あるいはファイル間でバージョンが異なる場合、要求バージョンに近い内容に変換します。
		/// </summary>
		[XmlElement(ElementName="FileVersion")]
		public int FileVersion;

		/// <summary>
		/// 取得または設定するフィールドです。
		/// </summary>
		[XmlAttribute(AttributeName="xml:space")]
		public string xmlspace = "preserve";

		/// <summary>
		/// プロジェクトファイルのデフォルト設定を取得、または設定する
		/// <seealso cref="LayoutFileSettings"/>プロパティです。
		/// </summary>
		[XmlElement(ElementName="DefaultLayoutSettings", IsNullable=false)]
		public LayoutFileSettings DefaultLayoutSettings;

		/// <summary>
		/// プリントヒストリファイルの出力可否を保持します。
		/// </summary>
		[XmlElement(ElementName = "PrintHistoryOutput")]
		public bool PrintHistoryOutput;

		/// <summary>
		/// 条件印字対応の表印字の出力可否を取得または設定します。
		/// </summary>
		[XmlElement(ElementName = "ConditionTableOutput")]
		public bool ConditionTableOutput;

		/// <summary>
		/// タグ一覧に画像表が追加されるかどうかを取得または設定します。
		/// </summary>
		[XmlElement(ElementName = "IsGraphicTableEnabled")]
		public bool IsGraphicTableEnabled;

		/// <summary>
		/// タグ一覧に日付時刻が追加されるかどうかを取得または設定します。
		/// </summary>
		[XmlElement(ElementName = "IsDateTimeEnabled")]
		public bool IsDateTimeEnabled;

		/// <summary>
		/// バーコードで検索（製品切替え）するとき、データ結合項目からも検索するかどうかを取得または設定します。
		/// </summary>
		[XmlElement(ElementName = "UseDataJoinedItemForSearchBarcode")]
		public bool UseDataJoinedItemForSearchBarcode;

		/// <summary>
		/// バーコードで検索（製品切替え）するとき、次の日以降の日時の日を順序数にして終端バーコードのキーと比較するかどうかを取得または設定します。
		/// </summary>
		[XmlElement(ElementName = "DateTimeAdditionalDayAsOrdinal")]
		public bool DateTimeAdditionalDayAsOrdinal;

		/// <summary>
		/// カテゴリ設定で列挙するカテゴリの再帰数を取得、または設定するプロパティ。-1:重複値除外は無効
		/// </summary>
		[XmlElement(ElementName = "CategoryRecursiveCount")]
		public int CategoryRecursiveCount;

		/// <summary>
		/// マルチレイアウト使用の可否を取得または設定します。
		/// </summary>
		[XmlElement(ElementName = "SelectMulitipleLayout")]
		public bool SelectMulitipleLayout;

		/// <summary>
		/// 選択レイアウトのデータ名が、SG600R.ini の Double_Tag に指定されているか。
		/// SG600R.ini の Print系-Tag2セクションの Double_Tag の値が、1 のとき true。
		/// </summary>
		[XmlElement(ElementName = "SelectedLayout")]
		public bool SelectedLayout;

		/// <summary>
		/// 非選択レイアウトのデータ名が、SG600R.ini の Clear_Tag に指定されているか。
		/// SG600R.ini の Print系-Tag2セクションの Clear_Tag の値が、1 のとき true。
		/// </summary>
		[XmlElement(ElementName = "ClearTimingSelectedLayout")]
		public ClearTimingSequenceTypes ClearTimingSelectedLayout;

		/// <summary>
		/// バーコードで検索するバーコードのタイプを取得または設定する。
		/// </summary>
		[XmlElement(ElementName = "SearchBarcodeMode")]
		public SearchBarcodeModes SearchBarcodeMode;

		/// <summary>
		/// バーコードで検索（製品切替え）するとき、複数の項目からキーワードをマイクロコンピュータへ問い合わせるかどうかを取得または設定します。
		/// </summary>
		[XmlElement(ElementName = "SearchByMultipleKeyword")]
		public bool SearchByMultipleKeyword;

		/// <summary>
		/// 可変税率1を取得または設定する
		/// </summary>
		[XmlElement(ElementName = "VariableTaxRate1")]
		public decimal VariableTaxRate1;

		/// <summary>
		/// 可変税率2を取得または設定する
		/// </summary>
		[XmlElement(ElementName = "VariableTaxRate2")]
		public decimal VariableTaxRate2;

		/// <summary>
		/// 印字回数を取得または設定する
		/// </summary>
		[XmlElement(ElementName = "PrintQuantityName")]
		public string PrintQuantityName;

		/// <summary>
		/// 取得または設定するフィールドです。
		/// 取得または設定するタグは予め登録された項目に使用しています。
		/// </summary>
		[XmlElement(ElementName = "PresetTable", IsNullable = true)]
		public ProjectFilePresetTable PresetTable;

		/// <summary>
		/// プロジェクトファイルのデフォルト設定を除くレイアウト情報を取得、または設定する
		/// <seealso cref="ProjectFileLayout"/>プロパティです。
		/// </summary>
		[XmlArray(ElementName="PresetLayouts")]
		public List<ProjectFileLayout> PresetLayouts;

		/// <summary>
		/// テーブル入力項目をグループ化した情報を取得、または設定する
		/// <seealso cref="ProjectFileGroup"/>プロパティです。
		/// </summary>
		[XmlArray(ElementName="Groups")]
		public List<ProjectFileGroup> Groups;

		/// <summary>
		/// カテゴリ入力項目情報を取得、または設定する。
		/// <seealso cref="ProjectFileCategory"/>プロパティ です。
		/// </summary>
		[XmlArray(ElementName="Categories")]
		public List<ProjectFileCategory> Categories;

		/// <summary>
		/// 特殊文字情報を取得、または設定する。
		/// <seealso cref="ProjectFileExChar"/>プロパティ です。
		/// </summary>
		[XmlArray(ElementName="ExChars")]
		public List<ProjectFileExChar> ExChars;

		/// <summary>
		/// 取得、または設定するプロパティ。
		/// </summary>
		[XmlArray(ElementName="Graphics")]
		public List<ProjectFileGraphic> Graphics;

		/// <summary>
		/// テーブル情報を取得、または設定する
		/// <seealso cref="ProjectFileTable"/>プロパティです。
		/// </summary>
		[XmlArray(ElementName="Tables")]
		public List<ProjectFileTable> Tables;

		/// <summary>
		/// システム項目情報を取得、または設定する
		/// <seealso cref="ProjectFileInternal"/>プロパティです。
		/// </summary>
		[XmlArray(ElementName="Internals", IsNullable=true)]
		public List<ProjectFileInternal> Internals;

		/// <summary>
		/// マイクロファームウェアサービス情報を取得、または設定する
		/// <seealso cref="ProjectFileFirmware"/>プロパティです。
		/// </summary>
		[XmlElement(ElementName="Firmware", IsNullable=true)]
		public ProjectFileFirmware Firmware;

		/// <summary>
		/// 周辺機器通信接続の使用可否を取得または設定します。
		/// </summary>
		[XmlElement(ElementName="ConnectionToPeripheralUse")]
		public bool ConnectionToPeripheralUse;

		/// <summary>
		/// 汎用印字コマンド入力の使用可否を取得または設定します。
		/// </summary>
		[XmlElement(ElementName="ExpandedParameterUse")]
		public bool ExpandedParameterUse;

		/// <summary>
		/// 汎用印字コマンド入力の設定値を取得または設定します。
		/// </summary>
		[XmlElement(ElementName="ExpandedParameter", IsNullable=true)]
		public ProjectFileExpandedParameter ExpandedParameter;

		/// <summary>
		/// 親タグ付きの入力タグを使用するか取得または設定します。
		/// </summary>
		[XmlElement(ElementName="SettingContainMaster", IsNullable=true)]
		public ProjectFileSettingContainMaster SettingContainMaster;

		/// <summary>
		/// テーブルの編集許可の有無を取得または設定します。
		/// 可の場合は Print系-システム項目-【Tag「予め登録された項目」】 を生成します。
		/// どの編集可タイプにも対応するようにします。
		/// 専用の編集可タイプの入力装置には今後実装予定がないため、 Print系-システム項目-【Tag「予め登録された項目」】 を生成は　⇒　生成できるように拡張します。
		/// </summary>
		[XmlElement(ElementName="IsEnableMasterEditPresetTable")]
		public bool IsEnableMasterEditPresetTable;

		/// <summary>
		/// 補正の実行状況を取得するフィールドです。
		/// 読み込み時、前回終了時からの LorveVel で補正が実行されたことを表しています。
		/// false は、保存時を含む実行していないことを表します。
		/// </summary>
		private bool mIsErrorCorrected;

		/// <summary>
		/// 補正の実行状況を取得するプロパティです。
		/// 読み込み時、前回終了時からの LorveVel で補正が実行されたことを表しています。
		/// false は、保存時を含む実行していないことを表します。
		/// </summary>
		public bool IsErrorCorrected
		{
			// The backing field is private, so only this class changes it: Create sets it from the
			// deserializer, WriteFile clears it, and WriteBackupFile restores its earlier value.
			get { return mIsErrorCorrected; }
		}
		#endregion

		#region コンストラクタ

		/// <summary>
		/// ProjectFile クラスの既定値のコンストラクタです。
		/// </summary>
		public ProjectFile() : base(null)
		{
			// コンストラクタ

			// Reset の中へ入れてもいい。
			DefaultLayoutSettings = new LayoutFileSettings();
			// The XML serializer calls this constructor when it builds an instance, so these
			// values are what a loaded project keeps for any element missing from the file.
			// FileVersion is not assigned here and stays 0, which Upgrade treats as older than
			// both 13 and 18, so a document with no FileVersion element gets every upgrade step.
			PrintHistoryOutput = true;
			ConditionTableOutput = true;
			IsGraphicTableEnabled = true;
			IsDateTimeEnabled = true;
			CategoryRecursiveCount = -1;
			ClearTimingSelectedLayout = ClearTimingSequenceTypes.None;
			SearchBarcodeMode = SearchBarcodeModes.selectPresetTableField;
			VariableTaxRate1 = 0;
			VariableTaxRate2 = 0;
			PrintQuantityName = string.Empty;
			ConnectionToPeripheralUse = false;
			ExpandedParameterUse = false;
			// Lists start empty rather than null. Internals is left null, as are PresetTable,
			// Firmware, ExpandedParameter and SettingContainMaster, and Clone skips any null
			// member.
			PresetLayouts = new List<ProjectFileLayout>();
			Groups = new List<ProjectFileGroup>();
			Categories = new List<ProjectFileCategory>();
			ExChars = new List<ProjectFileExChar>();
			Graphics = new List<ProjectFileGraphic>();
			Tables = new List<ProjectFileTable>();
			IsEnableMasterEditPresetTable = true;
		}

		/// <summary>
		/// ProjectFile クラスの指定値のコンストラクタです。
		/// </summary>
		/// <param name="projectArchive">対象のプロジェクトアーカイブ</param>
		public ProjectFile( ProjectArchive projectArchive ) : base(projectArchive)
		{
			// コンストラクタ

			FileVersion = CurrentFileVersion;

			// Reset の中へ入れてもいい。
			DefaultLayoutSettings = new LayoutFileSettings();
			// These defaults mirror the parameterless constructor. VariableTaxRate1,
			// VariableTaxRate2 and ExpandedParameterUse are not assigned, but they hold the same 0
			// and false as the field defaults. Because FileVersion was set to CurrentFileVersion
			// above, a project built this way answers 0 to CompareVersion and false to
			// UpdateSetTaxVersion.
			PrintHistoryOutput = true;
			ConditionTableOutput = true;
			IsGraphicTableEnabled = true;
			IsDateTimeEnabled = true;
			CategoryRecursiveCount = -1;
			ClearTimingSelectedLayout = ClearTimingSequenceTypes.None;
			SearchBarcodeMode = SearchBarcodeModes.selectPresetTableField;
			PrintQuantityName = string.Empty;
			ConnectionToPeripheralUse = false;
			PresetLayouts = new List<ProjectFileLayout>();
			Groups = new List<ProjectFileGroup>();
			Categories = new List<ProjectFileCategory>();
			ExChars = new List<ProjectFileExChar>();
			Graphics = new List<ProjectFileGraphic>();
			Tables = new List<ProjectFileTable>();
			IsEnableMasterEditPresetTable = true;
		}
		#endregion

		#region メソッド

		/// <summary>
		/// このインスタンスの複製を作成します。
		/// </summary>
		/// <returns>このインスタンスの複製</returns>
		/// <exception cref="System.Runtime.Serialization.SerializationException">対象が直列化可能ではありません。</exception>
		/// <exception cref="System.Security.SecurityException">呼び出し元に必要なアクセス許可がありません。</exception>
		public override object Clone()
		{
			// Starts from the base class copy. Each non-null member below is then swapped for the
			// result of its own Clone, so the two instances don't hold the same member objects.
			ProjectFile lProjectFile = (ProjectFile)base.Clone();
			if (DefaultLayoutSettings != null)
			{
				lProjectFile.DefaultLayoutSettings = (LayoutFileSettings)DefaultLayoutSettings.Clone();
			}
			if (PresetTable != null)
			{
				lProjectFile.PresetTable = (ProjectFilePresetTable)PresetTable.Clone();
			}
			if (PresetLayouts != null)
			{
				// A new list is built so that adding or removing entries on the copy leaves this
				// instance's list alone. Null entries are kept in place, so the copy has the same
				// count and indexes; for example [a, null, b] becomes [a', null, b'].
				lProjectFile.PresetLayouts = new List<ProjectFileLayout>();
				foreach (var lProjectFileLayout in PresetLayouts)
				{
					if (lProjectFileLayout == null)
					{
						lProjectFile.PresetLayouts.Add(null);
					}
					else
					{
						lProjectFile.PresetLayouts.Add((ProjectFileLayout)lProjectFileLayout.Clone());
					}
				}
			}
			if (Groups != null)
			{
				lProjectFile.Groups = new List<ProjectFileGroup>();
				foreach (var lProjectFileGroup in Groups)
				{
					if (lProjectFileGroup == null)
					{
						lProjectFile.Groups.Add(null);
					}
					else
					{
						lProjectFile.Groups.Add((ProjectFileGroup)lProjectFileGroup.Clone());
					}
				}
			}
			if (Categories != null)
			{
				lProjectFile.Categories = new List<ProjectFileCategory>();
				foreach (var lProjectFileCategory in Categories)
				{
					if (lProjectFileCategory == null)
					{
						lProjectFile.Categories.Add(null);
					}
					else
					{
						lProjectFile.Categories.Add((ProjectFileCategory)lProjectFileCategory.Clone());
					}
				}
			}
			if (Tables != null)
			{
				lProjectFile.Tables = new List<ProjectFileTable>();
				foreach (var lProjectFileTable in Tables)
				{
					if (lProjectFileTable == null)
					{
						lProjectFile.Tables.Add(null);
					}
					else
					{
						lProjectFile.Tables.Add((ProjectFileTable)lProjectFileTable.Clone());
					}
				}
			}
			if (Graphics != null)
			{
				lProjectFile.Graphics = new List<ProjectFileGraphic>();
				foreach (var lProjectFileGraphic in Graphics)
				{
					if (lProjectFileGraphic == null)
					{
						lProjectFile.Graphics.Add(null);
					}
					else
					{
						lProjectFile.Graphics.Add((ProjectFileGraphic)lProjectFileGraphic.Clone());
					}
				}
			}
			if (ExChars != null)
			{
				lProjectFile.ExChars = new List<ProjectFileExChar>();
				foreach (var lProjectFileExChar in ExChars)
				{
					if (lProjectFileExChar == null)
					{
						lProjectFile.ExChars.Add(null);
					}
					else
					{
						lProjectFile.ExChars.Add((ProjectFileExChar)lProjectFileExChar.Clone());
					}
				}
			}
			// Internals is the one list that neither constructor creates, so this null check
			// matters for newly built instances as well as for loaded ones.
			if (Internals != null)
			{
				lProjectFile.Internals = new List<ProjectFileInternal>();
				foreach (var lProjectFileInternal in Internals)
				{
					if (lProjectFileInternal == null)
					{
						lProjectFile.Internals.Add(null);
					}
					else
					{
						lProjectFile.Internals.Add((ProjectFileInternal)lProjectFileInternal.Clone());
					}
				}
			}
			// Single objects get the same null check. A null Firmware, ExpandedParameter or
			// SettingContainMaster is left as the base copy has it.
			if (Firmware != null)
			{
				lProjectFile.Firmware = (ProjectFileFirmware)Firmware.Clone();
			}
			if (ExpandedParameter != null)
			{
				lProjectFile.ExpandedParameter = (ProjectFileExpandedParameter)ExpandedParameter.Clone();
			}
			if (SettingContainMaster != null)
			{
				lProjectFile.SettingContainMaster = (ProjectFileSettingContainMaster)SettingContainMaster.Clone();
			}
			return lProjectFile;
		}

		/// <summary>
		/// 指定した相対パスのファイルを読み取り用に開いて、プロジェクトファイルを読み込みます。
		/// </summary>
		/// <param name="relativePath">プロジェクトアーカイブからの相対パス</param>
		/// <param name="projectArchive">対象のプロジェクトアーカイブ</param>
		/// <param name="readOnly">読み取り専用で開くかどうか</param>
		/// <returns>開いたプロジェクトファイル</returns>
		/// <exception cref="System.IO.FileNotFoundException">指定されたファイルが見つからないとき</exception>
		/// <exception cref="System.InvalidOperationException">反映エラーが発生したとき</exception>
		/// <exception cref="System.IO.IOException">IOエラーが発生したとき</exception>
		public static ProjectFile Open( string relativePath, ProjectArchive projectArchive, bool readOnly )
		{
			// 指定された名前で新しいファイルを開きます。
			ProjectFile lReturn;
			try
			{
				// The archive resolves the relative path and opens the file, and readOnly is
				// passed through unchanged.
				Stream lStream = projectArchive.OpenFile(relativePath, readOnly);
				try
				{
					// Create parses, upgrades and corrects the data. Only after that are the
					// archive and path attached to the result.
					lReturn = Create(lStream);
					lReturn.ProjectArchive = projectArchive;
					lReturn.RelativePath = relativePath;
				}
				catch
				{
					// If parsing or setup throws, the file is closed in the archive first, and the
					// exception is then rethrown to the outer handlers below.
					projectArchive.CloseFile(relativePath);
					throw;
				}
			}
			catch (FileNotFoundException lFileNotFoundException)
			{
				// Known exception types are rewrapped with a localized message, with the original
				// kept as the inner exception. This clause has to come before the IOException one
				// because FileNotFoundException derives from IOException.
				throw new FileNotFoundException(DalleTro.Language.ErrorMessage.FileNotFound, lFileNotFoundException);
			}
			catch (InvalidOperationException lInvalidOperationException)
			{
				// InvalidOperationException and other IOException cases get the load-failure
				// message instead of the not-found one.
				throw new InvalidOperationException(DalleTro.Language.ErrorMessage.FailedToLoadFile, lInvalidOperationException);
			}
			catch (IOException lIOException)
			{
				throw new IOException(DalleTro.Language.ErrorMessage.FailedToLoadFile, lIOException);
			}
			catch (Exception lException)
			{
				// Any other exception type goes on without a new message.
				throw lException;
			}
			return lReturn;
		}

		/// <summary>
		/// 指定したストリームからプロジェクトファイルを作成します。
		/// </summary>
		/// <param name="stream">対象のストリーム</param>
		/// <returns>対象のストリームから作成したプロジェクトファイル</returns>
		/// <exception cref="System.InvalidOperationException">反映エラーが発生したとき</exception>
		public static ProjectFile Create( Stream stream )
		{
			// The deserializer is kept in a variable because its ErrorCorrected flag is read after
			// Deserialize returns.
			XmlCorrectingDeserializer lDeserializer = new XmlCorrectingDeserializer( typeof(ProjectFile) );
			ProjectFile lProjectFile = (ProjectFile)lDeserializer.Deserialize( stream );
			// lProjectFile.CurrentFileVersion の変更が発生しなくても読込しなおし時は補正ずみの値を戻すためここに置く。
			lProjectFile.mIsErrorCorrected = lDeserializer.ErrorCorrected;
			// 読み込んだバージョンから最新のバージョンへ変換する。
			lProjectFile.Upgrade();
			// 値が正しくない場合は、修正する。
			lProjectFile.Correct();
			// FileVersion still holds the number read from the stream, because neither Upgrade nor
			// Correct changes it. It becomes CurrentFileVersion only when WriteFile runs, so
			// callers can still check the stored version after loading.
			return lProjectFile;
		}

		/// <summary>
		/// バージョンを比較します。
		/// </summary>
		/// <returns>ファイルバージョンと現在のバージョンとの差（大きい時は正、同じ時は0、小さい時は負）</returns>
		public int CompareVersion()
		{
			// Example: a file saved at version 20 gives 20 - 23 = -3, one at 23 gives 0, and one
			// saved at 25 gives 2.
			var lCompareValue = FileVersion - CurrentFileVersion;
			return lCompareValue;
		}

		/// <summary>
		/// SetTaxを更新する必要があるかどうかを取得する。戻るタイミングが多いから。利用者にわかるように
		/// </summary>
		/// <returns></returns>
		public bool UpdateSetTaxVersion()
		{
			// Reads the stored FileVersion, which keeps its loaded value until WriteFile runs: 17
			// gives true, and 18 or later gives false.
			return FileVersion < 18;
		}
		#endregion

		#region 内部メソッド

		/// <summary>
		/// 現在の状態をファイルに出力する。
		/// </summary>
		/// <param name="writer">配置（シリアル化）先の TextWriter</param>
		protected override void WriteFile(TextWriter writer)
		{
			// アプリケーションのバージョン情報をセットする。
			CreatorProductName = Application.ProductName;
			CreatorProductVersion = Application.ProductVersion;
			// 現在のバージョンにセットする。
			FileVersion = CurrentFileVersion;

			// FileVersion was set just before this, so the written document always carries
			// CurrentFileVersion, and afterwards the in-memory object reports the same value,
			// making CompareVersion return 0.
			XmlSerializer lSerializer = new XmlSerializer(typeof(ProjectFile));
			lSerializer.Serialize(writer, this);

			// この最初で補正を行っていないことになる。保存はシステムを終了したことになるため。
			mIsErrorCorrected = false;
		}

		/// <summary>
		/// 現在の状態をライター(バックアップファイルを想定）に出力する。
		/// </summary>
		/// <param name="writer">配置先</param>
		protected override void WriteBackupFile(TextWriter writer)
		{
			// アプリケーションのバージョンを保持する。
			string lCreatorProductName = CreatorProductName;
			// The four values that WriteFile overwrites are saved here and written back after it
			// returns, so a backup leaves the product name, product version, FileVersion and
			// correction flag as they were. For example, a project loaded at version 17 still
			// answers true to UpdateSetTaxVersion after a backup, even though the backup text says
			// 23.
			string lCreatorProductVersion = CreatorProductVersion;
			// ファイルのバージョンを保持する。
			int lCurrentFileVersion = FileVersion;
			// 補正の実行状況を保持する。
			bool lmIsErrorCorrected = mIsErrorCorrected;

			WriteFile( writer );

			// アプリケーションのバージョンを書き戻す。
			CreatorProductName = lCreatorProductName;
			CreatorProductVersion = lCreatorProductVersion;
			// ファイルのバージョンを書き戻す。
			FileVersion = lCurrentFileVersion;
			// 補正の実行状況を書き戻す。
			mIsErrorCorrected = lmIsErrorCorrected;
		}
		#endregion

		#region ユーティリティメソッド

		/// <summary>
		/// このプロジェクトファイルが含んでいるバージョンを、KeyBoがサポートしている最新のバージョンに変換します。
		/// </summary>
		protected void Upgrade()
		{
			// DefaultLayoutSettingsのバージョンアップを行う
			LayoutFileSettings lLayoutFileSettings = this.DefaultLayoutSettings;
			// DefaultLayoutSettings is dereferenced without a check, so it must be non-null here.
			// Its own Upgrade always runs before the version-gated steps.
			lLayoutFileSettings.Upgrade();
			// The gated steps add up: version 12 runs both, 15 runs only the step for versions
			// below 18, and 18 or later runs neither.
			if ( this.FileVersion < 13 )
			{
				// DefaultLayoutSettingsに対するSG600R用の追加コマンド補正
				lLayoutFileSettings.UpgradeDepthCommandForSG600R();
			}
			if ( this.FileVersion < 18 )
			{
				// DefaultLayoutSettingsに対する使用済実績項目BODYタグの最新化
				lLayoutFileSettings.UpgradeUsedRateTypesLayout();
			}
		}

		/// <summary>
		/// このプロジェクトファイルに含まれる値のうち、不正なものを可能な範囲で修正します。
		/// </summary>
		protected void Correct()
		{
			// DefaultSettingの不正値を可能な範囲で修正します。
			DefaultLayoutSettings.Correct();
		}
		#endregion
	}
}
