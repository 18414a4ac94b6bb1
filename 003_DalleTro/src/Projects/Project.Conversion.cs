/*
 * Keeps a project's in-memory items and its ProjectFile (mFile) consistent across batch edits,
 * saving, printer changes and renames, and exports preset table data to companion files.
 * ChangeRealTimePrinting applies one setting to every layout, records per-item failures and then
 * saves. SetProjectFile rebuilds mFile's lists from the live collections, and GetSaveItems lists
 * the same objects in a fixed order. Table creation, ChangePrinter and UpgradeInputDeviceVersion
 * read input-device information to add tables or fill in missing device settings. ChangePrinter
 * also reassigns several properties to themselves so their setters run again for the new printer.
 */
using System;
using System.Collections.Generic;

using System.Text;
using System.Data;
using System.Xml.Serialization;
using System.Globalization;
using System.IO;

using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Language;
using DalleTro.Finder;


namespace DalleTro.Projects
{

	public partial class Project : ICloneable
	{

		/// <summary>プロジェクトの保存種別です。</summary>
		[Flags]public enum SaveProjectType
		{
			/// <summary>上書保存</summary>
			Save = 0x0,
			/// <summary>名前を付けて保存</summary>
			SaveAs = 0x1,
			/// <summary>プリンタ変更</summary>
			ChangePrinter = 0x2,
			/// <summary>指定なし（上書保存）</summary>
			None = 0x4,
			/// <summary>通常の上書保存</summary>
			Normal = 0x8,
			/// <summary>上書きして保存</summary>
			Overwrite = 0x10,
			/// <summary>アーカイブとして保存</summary>
			Archive = 0x20,
			/// <summary>終了時にすべて保存（結果を表示）</summary>
			SaveAllReport = 0x40,
			/// <summary>拡張子を変更して名前を付けて保存</summary>
			SaveAsAndChangeExtension = 0x80,
			/// <summary>プロジェクトとテーブルをすべて保存</summary>
			All = 0x100,
			/// <summary>プロジェクトファイルを保存</summary>
			ProjectFile = 0x200,
			/// <summary>テンポラリフォルダへの保存</summary>
			OnlyToTemporarySaveFolder = 0x400,
			/// <summary>プロジェクトとテーブルを圧縮オプションに従って保存</summary>
			ProjectAndTableCompressOption = 0x800,
			/// <summary>上書きして保存（Overwrite と同じ）</summary>
			OverWrite = Overwrite,
		}

		#region 構造体

		/// <summary>ユーザー設定です</summary>
		public struct UserConfigurations
		{
			/// <summary>
			/// Plain public fields with no validation; because this is a struct, assigning it
			/// copies every field, so changing a copy leaves the original unchanged.
			/// </summary>
			public bool IsUsingWindowsFont;
			public bool IsAllowToReferPrinterNo;
			public string EraName;
			public int EraAdditionalValue;
			public bool IsShowPresetTableWhenCreateProjectByELabeDesignner;
			/// <summary>プロジェクトを保存するタイミングでプリセットテーブルファイル、プリセットテーブル定義ファイルを出力する場合はtrueを指定してください。</summary>
			public bool IsOutPutRelativeFilesToSOUKENKUNWhenSaveProjectFile;
			public bool UseMediaDisplay;
		}

		#endregion

		#region メソッド

		#region バッチ変換

		/// <summary>プロジェクトに登録されているリアルタイム印刷オプション項目の有効／無効を変更します</summary>
		/// <param name="newValue">有効／無効</param>
		/// <param name="progress">進捗表示に使用するプログレスバーオブジェクトの参照。不要な場合はnull。</param>
		/// <returns>変換エラーの情報のコレクション</returns>
		public List<BatchConversionError> ChangeRealTimePrinting(bool newValue, IProgress progress)
		{
			// Failures are collected per item rather than thrown, so one bad layout does not stop
			// the rest; the list is empty when every item succeeds.
			List<BatchConversionError> errors = new List<BatchConversionError>();
			try
			{
				// The progress object is optional. The 0..100 range is only a placeholder until
				// the item count is known further down.
				if (progress != null)
				{
					progress.Minimum = 0;
					progress.Maximum = 100;
					progress.Step = 1;
					progress.Value = 0;
					progress.Text = DisplayString.StatusChangingRealTimePrinting;
					progress.Show();
				}

				//処理対象の取得と処理対象数の取得
				List<ProjectLayout> itemList = new List<ProjectLayout>();
				//プリセットレイアウトを登録
				List<ProjectPresetLayout> presetLayouts = new List<ProjectPresetLayout>(PresetLayouts);
				// Sorting a new list leaves the order of PresetLayouts itself untouched. Items are
				// processed, and errors reported, in this order: preset layouts, then templates,
				// then each group's layouts, each block sorted by its own type's comparison.
				presetLayouts.Sort();
				foreach (ProjectPresetLayout preset in presetLayouts)
				{
					itemList.Add(preset);
				}
				//テンプレートを登録
				List<ProjectTemplate> templates = new List<ProjectTemplate>(Templates);
				templates.Sort();
				foreach (ProjectTemplate template in templates)
				{
					itemList.Add(template);
				}
				//レイアウトを登録
				foreach (ProjectGroup group in mGroups)
				{
					// Each group's layouts are copied and sorted separately, so layouts never mix
					// across groups.
					List<ProjectLayout> layouts = new List<ProjectLayout>(group.Layouts);
					layouts.Sort();
					foreach (ProjectLayout layout in layouts)
					{
						itemList.Add(layout);
					}
				}

				if (progress != null)
				{
					// Maximum becomes the item count, so each PerformStep below advances one item
					// and the bar ends full.
					progress.Maximum = itemList.Count;
				}
				foreach (ProjectLayout layout in itemList)
				{
					try
					{
						// An exception here is caught for this layout only and turned into a
						// BatchConversionError.
						layout.ChangeRealTimePrinting(newValue);
					}
					catch (Exception ex)
					{
						// Templates are reported without a group. For other layouts GetGroup is
						// tried, and when it finds none the error carries the layout alone.
						if (layout is ProjectTemplate)
						{
							errors.Add(new BatchConversionError(layout, ex.Message));
						}
						else
						{
							ProjectGroup group = this.GetGroup(layout);
							if (group == null)
							{
								errors.Add(new BatchConversionError(layout, ex.Message));
							}
							else
							{
								errors.Add(new BatchConversionError(group, layout, ex.Message));
							}
						}
					}
					if (progress != null)
					{
						// The step runs whether the item succeeded or failed, so the bar always
						// reaches Maximum.
						progress.PerformStep();
					}
				}
				//一括変換の後は自動で保存
				SaveProjectAndArchive();
				if (progress != null)
				{
					if (errors.Count > 0)
					{
						progress.Text = DisplayString.StatusChangingRealTimePrintingError;
					}
					else
					{
						progress.Text = DisplayString.StatusChangingRealTimePrintingCompleted;
					}
				}
			}
			catch
			{
				// The bare throw rethrows the exception with its original stack trace after the
				// status text is set.
				if (progress != null)
				{
					progress.Text = DisplayString.StatusChangingRealTimePrintingError;
				}
				throw;
			}
			finally
			{
				if (progress != null)
				{
					// Runs on both success and failure, so the progress display is always hidden
					// on exit.
					progress.Hide();
				}
			}
			return errors;
		}
		#endregion

		#region 保存時に作業ディレクトリファイルの情報保存を行う事前処理

		/// <summary>
		/// Returns preset layouts, the preset table, then per group the template's presets, the
		/// template and its layouts, then tables, graphics, extra characters, internals, firmware
		/// and the expanded parameter. Null entries and null single members are skipped, and
		/// mInternals may itself be null.
		/// </summary>
		protected IList<ProjectBase> GetSaveItems()
		{
			List<ProjectBase> saveItems = new List<ProjectBase>();
			foreach (ProjectPresetLayout presetLayout in mPresetLayouts)
			{
				if (presetLayout != null)
				{
					saveItems.Add(presetLayout);
				}
			}
			if (mPresetTable != null)
			{
				saveItems.Add(mPresetTable);
			}
			foreach (ProjectGroup group in mGroups)
			{
				ProjectTemplate template = group.Template;
				if (template != null)
				{
					// A template's presets are added before the template itself.
					foreach (ProjectPreset preset in template.Presets)
					{
						if (preset != null)
						{
							saveItems.Add(preset);
						}
					}
					saveItems.Add(template);
				}
				foreach (ProjectLayout layout in group.Layouts)
				{
					if (layout != null)
					{
						saveItems.Add(layout);
					}
				}
			}
			foreach (ProjectTable table in mTables)
			{
				if (table != null)
				{
					saveItems.Add(table);
				}
			}
			foreach (ProjectGraphic graphic in mGraphics)
			{
				if (graphic != null)
				{
					saveItems.Add(graphic);
				}
			}
			foreach (ProjectExChar exChars in mExChars)
			{
				if (exChars != null)
				{
					saveItems.Add(exChars);
				}
			}
			if (mInternals != null)
			{
				foreach (ProjectInternal internalItem in mInternals)
				{
					if (internalItem != null)
					{
						saveItems.Add(internalItem);
					}
				}
			}
			if (mFirmware != null)
			{
				saveItems.Add(mFirmware);
			}
			if (mExpandedParameter != null)
			{
				saveItems.Add(mExpandedParameter);
			}
			return saveItems;
		}

		/// <summary>
		/// プロジェクトファイルにプロジェクトが内部保持しているオブジェクトの情報を保存する。
		/// プロジェクトファイルがワークディレクトリファイルの読み込みに使用している情報を
		/// 現在のプロジェクトの編集状態に合わせて更新することで、プロジェクトと
		/// ワークディレクトリファイルが内部保持しているオブジェクトを同期を取る。
		/// このメソッドは直接ファイルを操作することはない。
		/// </summary>
		protected void SetProjectFile()
		{
			// Single-valued members are set to null in mFile when absent, so a file never keeps an
			// entry for an item the project has dropped.
			if (mPresetTable == null)
			{
				mFile.PresetTable = null;
			}
			else
			{
				mPresetTable.SetProjectFile(mFile);
			}
			// Each list is cleared before the loop, so mFile keeps only what the current items'
			// SetProjectFile calls write and nothing from removed items.
			mFile.PresetLayouts.Clear();
			foreach (ProjectPresetLayout os in mPresetLayouts)
			{
				os.SetProjectFile(mFile);
			}
			mFile.Categories.Clear();
			foreach ( ProjectCategory category in mCategories)
			{
				category.SetProjectFile(mFile);
			}
			mFile.Groups.Clear();
			foreach (ProjectGroup group in mGroups)
			{
				group.SetProjectFile(mFile);
			}
			mFile.Tables.Clear();
			foreach (ProjectTable table in mTables)
			{
				table.SetProjectFile(mFile);
			}
			mFile.Graphics.Clear();
			foreach (ProjectGraphic graphic in mGraphics)
			{
				graphic.SetProjectFile(mFile);
			}
			mFile.ExChars.Clear();
			foreach (ProjectExChar exChar in mExChars)
			{
				exChar.SetProjectFile(mFile);
			}
			// A null Internals stays null in the file, while a non-null one gives a list that may
			// be empty, so null and empty remain distinct.
			if (this.Internals == null)
			{
				mFile.Internals = null;
			}
			else
			{
				if (mFile.Internals == null)
				{
					mFile.Internals = new List<ProjectFileInternal>();
				}
				else
				{
					mFile.Internals.Clear();
				}
				foreach (ProjectInternal internalItem in this.Internals)
				{
					internalItem.SetProjectFile(mFile);
				}
			}
			if (mFirmware == null)
			{
				mFile.Firmware = null;
			}
			else
			{
				mFirmware.SetProjectFile(mFile);
			}
			if (mExpandedParameter == null)
			{
				mFile.ExpandedParameter = null;
			}
			else
			{
				mExpandedParameter.SetProjectFile(mFile);
			}
			// mSettings is written with no null check, so it must be set before this method runs.
			mSettings.SetProjectFile(mFile);
			if (this.mSettingContainMaster == null)
			{
				mFile.SettingContainMaster = null;
			}
			else
			{
				mSettingContainMaster.SetProjectFile(mFile);
			}
		}
		#endregion

		#region エディタテーブルの作成

		/// <summary>
		/// Adds tables described by the device's initial-use lists to mTables and returns only the
		/// ones added here. A table whose No already exists is skipped, and a null inputDeviceInfo
		/// returns an empty list.
		/// </summary>
		protected IList<ProjectTable> CreateInitialUseTables(InputDeviceInfo inputDeviceInfo)
		{
			List<ProjectTable> initialUseTables = new List<ProjectTable>();
			if (inputDeviceInfo != null)
			{
				InputDeviceTableInfo tableInfo = inputDeviceInfo.TableInfo;
				//初期使用ユーザーテーブル
				foreach (InputDeviceUserTableInfo userTableInfo in tableInfo.InitialUseUserTables)
				{
					// The user table whose name equals the literal is added only when
					// PrinterInfo.OperationInfo.ContainerMasters is non-null; every other user
					// table is always considered.
					if (userTableInfo.Name != "容器マスタテーブル")
					{
						// Each new table gets its own finder bound to this project.
						ProjectItemFinder newFinder = new ProjectItemFinder(this);
						ProjectTable newTable = new ProjectTable(userTableInfo, newFinder);
						// Duplicates are detected by the No of the freshly built table, so the
						// table object is created even when it is then discarded.
						ProjectTable projectTable = GetTable(newTable.No);
						if (projectTable == null)
						{
							mTables.Add(newTable);
							initialUseTables.Add(newTable);
						}
					}
					else if (PrinterInfo.OperationInfo.ContainerMasters != null)
					{
						ProjectItemFinder newFinder = new ProjectItemFinder(this);
						ProjectTable newTable = new ProjectTable(userTableInfo, newFinder);
						ProjectTable projectTable = GetTable(newTable.No);
						if (projectTable == null)
						{
							mTables.Add(newTable);
							initialUseTables.Add(newTable);
						}
					}
				}
				//初期使用グラフィックテーブル
				foreach (InputDeviceGraphicTableInfo graphicTableInfo in tableInfo.InitialUseGraphicTables)
				{
					// Graphic tables follow the same rule: added only when no table has the same
					// No.
					ProjectItemFinder newFinder = new ProjectItemFinder(this);
					ProjectTable newTable = new ProjectTable(graphicTableInfo, newFinder);
					ProjectTable projectTable = GetTable(newTable.No);
					if (projectTable == null)
					{
						mTables.Add(newTable);
						initialUseTables.Add(newTable);
					}
				}
			}
			return initialUseTables;
		}
		/// <summary>
		/// Creates tables from the device's system table list with the same No-based duplicate
		/// check, adding them to mTables and returning only the new ones.
		/// </summary>
		protected IList<ProjectTable> CreateFixedTables(InputDeviceInfo inputDeviceInfo)
		{
			List<ProjectTable> fixedTables = new List<ProjectTable>();
			if (inputDeviceInfo != null)
			{
				foreach (InputDeviceSystemTableInfo systemTableInfo in inputDeviceInfo.TableInfo.SystemTables)
				{
					ProjectItemFinder newFinder = new ProjectItemFinder(this);
					ProjectTable newTable = new ProjectTable(systemTableInfo, newFinder);
					ProjectTable table = GetTable(newTable.No);
					if (table == null)
					{
						mTables.Add(newTable);
						fixedTables.Add(newTable);
					}
				}
			}
			return fixedTables;
		}
		#endregion

		protected void RemoveSystemTables(PrinterInfo printerInfo)
		{
		}

		/// <summary>プリンタを変更した場合のプロジェクト情報の整合性を取ります</summary>
		protected void ChangePrinter()
		{
			// 変更後のプリンタに合わせて各設定値を再設定する
			// 印刷履歴
			PrintHistoryOutput = PrintHistoryOutput;
			// 条件テーブル
			ConditionTableOutput = ConditionTableOutput;
			// グラフィック
			IsGraphicTableEnabled = IsGraphicTableEnabled;
			// 印刷日時
			IsDateTimeEnabled = IsDateTimeEnabled;
			// 枚数入力欄名が使用できない場合は入力済みの文字列を削除
			if (IsEnabledPrintQuantityName == false)
			{
				// When the new printer does not allow a quantity field name, any text already
				// entered is cleared.
				PrintQuantityName = string.Empty;
			}

			// 容器マスタテーブル
			ProjectTable containerMasterTable = null;

			// The container master table is located by this fixed number, and the first table with
			// that No is taken.
			int container_master_table_no = 94;

			foreach (ProjectTable table in Tables)
			{
				if (table.No == container_master_table_no)
				{
					containerMasterTable = table;
					break;
				}
			}

			// With the setting disabled, the table present and the project not belonging to
			// another app, the table is deleted. With the setting enabled and no table, it is
			// created. In every other case nothing changes.
			if ((IsEnableSettingContainMaster == false) && (containerMasterTable != null) && (IsBelongingToOtherApp == false))
			{
				this.DeleteTable(containerMasterTable, false);
			}
			else if ((IsEnableSettingContainMaster == true) && (containerMasterTable == null))
			{
				InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
				if (inputDeviceInfo != null)
				{
					//初期使用ユーザーテーブル
					foreach (InputDeviceUserTableInfo userTableInfo in inputDeviceInfo.TableInfo.InitialUseUserTables)
					{
						// The table is matched by the localized name from PrinterInfoLanguage and
						// is added through AddTable rather than straight into mTables.
						if (userTableInfo.Name == PrinterInfoLanguage.GetName(PrinterInfo.UserTableNames.ContainerMaster))
						{
							ProjectItemFinder newFinder = new ProjectItemFinder(this);
							ProjectTable newTable = new ProjectTable(userTableInfo, newFinder);
							ProjectTable projectTable = GetTable(newTable.No);
							if (projectTable == null)
							{
								AddTable(newTable, false);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills in device settings missing from a loaded file's DefaultLayoutSettings. It returns
		/// true only when the subtype and version are written, so an update to InputDeviceType
		/// alone reports false.
		/// </summary>
		private static bool UpgradeInputDeviceVersion(ProjectFile file)
		{
			bool isChanged;
			LayoutFileSettings settings = file.DefaultLayoutSettings;
			// When the type is empty, GetDeviceInfo is called with that empty value, and the type
			// string is written only if a device is found.
			if (string.IsNullOrEmpty(settings.InputDeviceType))
			{
				//入力デバイスの種類の値を更新
				DeviceInfo deviceInfo = DeviceInfo.GetDeviceInfo(settings.PrinterNo, settings.InputDeviceType);
				if (deviceInfo != null)
				{
					settings.InputDeviceType = deviceInfo.InputDeviceInfo.DeviceTypeString;
				}
			}
			// Runs only when both subtype and version are empty, using the InputDeviceType that
			// may have just been filled in above.
			if (string.IsNullOrEmpty(settings.InputDeviceSubtype) && string.IsNullOrEmpty(settings.InputDeviceVersion))
			{
				//入力デバイスバージョンの設定値を更新
				IList<InputDeviceInfo> displayInputDeviceVersionInfoList;
				DeviceInfo deviceInfo = DeviceInfo.GetDeviceInfo(settings.PrinterNo, settings.InputDeviceType);
				if (deviceInfo == null)
				{
					displayInputDeviceVersionInfoList = new List<InputDeviceInfo>();
				}
				else
				{
					displayInputDeviceVersionInfoList = deviceInfo.EnabledInputDeviceVersions;
				}
				//フラグのデフォルト値は有効状態
				bool isHistoryOutput = true;
				bool isConditionOutput = true;
				bool isGraphicOutput = true;
				bool isDateTimeOutput = true;
				//先頭の設定値
				bool firstHistoryOutput = false;
				bool firstConditionOutput = false;
				bool firstGraphicOutput = false;
				bool firstDateTimeOutput = false;
				//対象値の取得
				for (int index = 0; index < displayInputDeviceVersionInfoList.Count; index++)
				{
					InputDeviceInfo inputDeviceInfo = displayInputDeviceVersionInfoList[index];
					// The first version sets the baseline that the later versions are compared
					// with.
					if (index == 0)
					{
						//初期値設定
						firstHistoryOutput = inputDeviceInfo.FormatInfo.IsAvailablePrintHistory;
						firstConditionOutput = inputDeviceInfo.FormatInfo.IsAvailableConditionTable;
						firstGraphicOutput = inputDeviceInfo.IsAvailableGraphicField;
						firstDateTimeOutput = inputDeviceInfo.IsAvailableDateTime;
					}
					else
					{
						//設定の有効無効判定
						//先頭と異なる状態があれば無効扱いとする
						if (firstHistoryOutput != inputDeviceInfo.FormatInfo.IsAvailablePrintHistory)
						{
							//印刷履歴は無効状態
							isHistoryOutput = false;
						}
						if (firstConditionOutput != inputDeviceInfo.FormatInfo.IsAvailableConditionTable)
						{
							//条件テーブルは無効状態
							isConditionOutput = false;
						}
						if (firstGraphicOutput != inputDeviceInfo.IsAvailableGraphicField)
						{
							//グラフィック印刷は無効状態
							isGraphicOutput = false;
						}
						if (firstDateTimeOutput != inputDeviceInfo.IsAvailableDateTime)
						{
							//印刷日時は無効状態
							isDateTimeOutput = false;
						}
					}
				}
				//条件にあった設定値を指定する
				List<InputDeviceInfo> targetList = new List<InputDeviceInfo>();
				//対象値の取得
				foreach (InputDeviceInfo inputInfo in displayInputDeviceVersionInfoList)
				{
					// A version is excluded when the file has a feature switched off, the versions
					// disagree on it, and this version supports it. For example, if version A has
					// print history and B does not, and file.PrintHistoryOutput is false, A is
					// dropped and B remains.
					bool isTarget = true;
					//設定の有効無効判定
					if (!file.PrintHistoryOutput && !isHistoryOutput)
					{
						if (inputInfo.FormatInfo.IsAvailablePrintHistory)
						{
							isTarget = false;
						}
					}
					if (!file.ConditionTableOutput && !isConditionOutput)
					{
						if (inputInfo.FormatInfo.IsAvailableConditionTable)
						{
							isTarget = false;
						}
					}
					if (!file.IsGraphicTableEnabled && !isGraphicOutput)
					{
						if (inputInfo.IsAvailableGraphicField)
						{
							isTarget = false;
						}
					}
					if (!file.IsDateTimeEnabled && !isDateTimeOutput)
					{
						if (inputInfo.IsAvailableDateTime)
						{
							isTarget = false;
						}
					}

					//設定値の追加
					if (isTarget)
					{
						targetList.Add(inputInfo);
					}
				}
				//設定の指定
				if (targetList.Count > 0)
				{
					// The last remaining candidate is used, in the order
					// EnabledInputDeviceVersions returned them.
					InputDeviceInfo useInputDeviceInfo = targetList[targetList.Count - 1];
					settings.InputDeviceSubtype = useInputDeviceInfo.Subtype;
					settings.InputDeviceVersion = useInputDeviceInfo.DeviceVersion;
					isChanged = true;
				}

				else
				{
					// No candidate survived the filter, so settings are left unchanged.
					isChanged = false;
				}
			}
			else
			{
				isChanged = false;
			}
			return isChanged;
		}

		#region プロジェクト出力系

		/// <summary>関連設定ファイルの出力</summary>
		/// <param name="filePath">ファイルパス</param>
		/// <param name="fileName">ファイル名</param>
		private void SaveRelativeProjectFile(string filePath, string fileName)
		{
			//[SAVE-LOAD]ユーザー設定が可能なら、プロジェクトが内部で持っているオブジェクトを基にファイルの保存を行う
			if ((mUserConfiguration.IsOutPutRelativeFilesToSOUKENKUNWhenSaveProjectFile) && (this.IsPresetTableProject) && (string.IsNullOrEmpty(filePath) == false) && (string.IsNullOrEmpty(fileName) == false))
			{
				// フルパスの作成
				string saveFilePath = System.IO.Path.Combine(filePath, fileName);
				// 出力
				SaveRelativeProjectFile(saveFilePath);
			}
		}
		/// <summary>関連設定ファイルの出力</summary>
		/// <param name="fullFilePath">フルパス</param>
		private void SaveRelativeProjectFile(string fullFilePath)
		{
			//[SAVE-LOAD]ユーザー設定が可能なら、プロジェクトが内部で持っているオブジェクトを基にファイルの保存を行う
			if ((mUserConfiguration.IsOutPutRelativeFilesToSOUKENKUNWhenSaveProjectFile) && (this.IsPresetTableProject) && (string.IsNullOrEmpty(fullFilePath) == false))
			{
				// The .csv and .xml files share the project file's folder and base name; for
				// example dir/name.abc gives dir/name.csv and dir/name.xml.
				string projectFilePath = fullFilePath; 
				//[SAVE-LOAD]プロジェクトファイルのパスを元にプリセットテーブルファイルのパスを作成する
				string presetTableDataFilePath = System.IO.Path.ChangeExtension(projectFilePath, ".csv");
				// [SAVE-LOAD]プロジェクトが保持するプリセットテーブルの情報をもとにプリセットテーブルファイルを保存する
				SavePresetTableFile(presetTableDataFilePath);
				//[SAVE-LOAD]プロジェクトファイルのパスを元にプリセットテーブル定義ファイルのパスを作成する
				string presetTableDefinitionFilePath = System.IO.Path.ChangeExtension(projectFilePath, ".xml");
				// [SAVE-LOAD]プロジェクトが保持するプリセットテーブルの情報をもとにプリセットテーブル定義ファイルを保存する
				SavePresetTableDefinitionFile(presetTableDefinitionFilePath);
			}
		}
		/// <summary>プリセットテーブルを出力します。</summary>
		/// <param name="filePath">ファイルパス</param>
		private void SavePresetTableFile(string filePath)
		{
			// プロジェクトが使用していない状態であれば何もしない
			if (this.PresetTable == null || string.IsNullOrEmpty(filePath) == true)
			{
				// Returns quietly when there is no preset table or no path, so there is nothing to
				// write.
				return;
			}

			// プロジェクトに保存しているプリセットテーブルの情報
			DataTable copyDataTable = this.PresetTable.GetPresetTable().Data;

			// 対象なし
			if (copyDataTable == null)
			{
				return;
			}
			// DataTable.Copy copies both schema and rows, so writing works on a snapshot and
			// leaves the project's table untouched.
			DataTable data = copyDataTable.Copy();

			// Paths from SaveRelativeProjectFile end in .csv, so they get comma delimiters.
			DelimiterTypes delimitersType = Project.GetDelimitersType(filePath);

			// CSVファイルに出力
			TextFileUtility.WriteDataTable(filePath, data, delimitersType, true, Encoding.Default ,true);
		}
		/// <summary>ファイルの拡張子から区切り文字の種類を取得します。</summary>
		/// <param name="filePath">ファイルパス</param>
		private static DelimiterTypes GetDelimitersType(string filePath)
		{
			// Only an exact, case-sensitive ".txt" extension selects tab. ".TXT", ".csv" or no
			// extension all fall back to comma.
			DelimiterTypes delimitersType;
			string extension = System.IO.Path.GetExtension(filePath);
			if (extension == ".txt")
			{
				delimitersType = DelimiterTypes.Tab;
			}
			else
			{
				delimitersType = DelimiterTypes.Comma;
			}
			return delimitersType;
		}
		/// <summary>プリセットテーブル定義ファイルを出力します。</summary>
		/// <param name="filePath">ファイルパス</param>
		private void SavePresetTableDefinitionFile(string filePath)
		{
			// プロジェクトが使用していない状態であれば何もしない
			if (mPresetTable == null || string.IsNullOrEmpty(filePath) == true)
			{
				// Returns without creating a file when there is no preset table or path; the later
				// null check on GetPresetTable does the same.
				return;
			}

			PresetTable presetTable = mPresetTable.GetPresetTable();

			if (presetTable == null)
			{
				return;
			}

			PresetTableDefinitionImportExportFile presetTableDefinitionImportExportFile = new PresetTableDefinitionImportExportFile();

			//システム定義
			foreach (PresetTableDefinition systemDefinition in presetTable.SystemDefinitions)
			{
				// System definitions also receive SelectMultipleLayoutValue; user definitions
				// below are added without it.
				systemDefinition.SetPresetTableSystemDefinitionImporExportFile(presetTableDefinitionImportExportFile, this.SelectMultipleLayoutValue);
			}

			//ユーザー定義
			foreach (PresetTableDefinition userDefinition in presetTable.UserDefinitions)
			{
				userDefinition.SetPresetTableUserDefinitionImporExportFile(presetTableDefinitionImportExportFile);
			}

			// FileMode.Create replaces any existing file at this path.
			Stream stream = new FileStream(filePath, FileMode.Create);

			// XMLファイル生成用
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(PresetTableDefinitionImportExportFile));
			TextWriter textWriter = new StreamWriter(stream);

			// 名前空間
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
			// The empty prefix and namespace stop XmlSerializer from writing its default xsi and
			// xsd declarations on the root element.
			ns.Add( "", "" );

			// XMLファイルの出力
			xmlSerializer.Serialize( textWriter, presetTableDefinitionImportExportFile, ns );
			// Closing the StreamWriter also closes the FileStream under it and flushes the XML to
			// disk.
			textWriter.Close();
		}

		#endregion

		#region プリセットテーブル前提時のレイアウト系の整合性をユーザー情報なしで行う

		#region カテゴリ

		/// <summary>プリセットテーブルのカテゴリ列を基にプロジェクトのカテゴリを設定します</summary>
		public void setProjectCategoryForPreset()
		{
			// 対象外のプロジェクトなら処理をする必要無し
			if (this.IsCategorySupportedForSortByPresetTable == false)
			{
				// カテゴリを削除して終了する
				this.DeleteAllCategory();
				// On projects without category sorting, every category is removed before
				// returning, not just left as it was.
				return;
			}
			if (mPresetTable == null)
			{
				// プリセットテーブルを使用していないなら処理をする必要がない
				return;
			}
			PresetTable presetTable = mPresetTable.GetPresetTable();
			if (presetTable == null)
			{
				// プリセットテーブルを使用していないなら処理をする必要がない
				return;
			}
			// The three category levels are read from the columns named by the CategoryLarge,
			// CategoryMiddle and CategorySmall definitions.
			DataRowCollection dataRows = presetTable.Data.Rows;
			PresetTableDefinition categoryDefinitionLarge = presetTable.GetDefinition(PresetTableDefinitionTypes.CategoryLarge);
			string categoryLarge = categoryDefinitionLarge.Name;
			PresetTableDefinition categoryDefinitionMiddle = presetTable.GetDefinition(PresetTableDefinitionTypes.CategoryMiddle);
			string categoryMiddle = categoryDefinitionMiddle.Name;
			PresetTableDefinition categoryDefinitionSmall = presetTable.GetDefinition(PresetTableDefinitionTypes.CategorySmall);
			string categorySmall = categoryDefinitionSmall.Name;
			foreach (DataRow dataRow in dataRows)
			{
				//データテーブル上の大中小のカテゴリと名前を取得する
				string categoryLargeName = null;
				string categoryMiddleName = null;
				string categorySmallName = null;
				ProjectCategory projectCategoryLarge = null;
				ProjectCategory projectCategoryMiddle = null;
				ProjectCategory projectCategorySmall = null;

				//削除済みの行は対象外
				if (dataRow.RowState != DataRowState.Deleted)
				{
					// Columns are scanned in table order. A middle or small value is used only
					// when the higher-level name was already read from this row, so the large
					// column must come before the middle one and the middle before the small.
					foreach (DataColumn column in dataRow.Table.Columns)
					{
						if ((string.IsNullOrEmpty(categoryLarge) == false) && (column.ColumnName == categoryLarge))
						{
							categoryLargeName = Convert.ToString(dataRow[column], CultureInfo.InvariantCulture);
							if (string.IsNullOrEmpty(categoryLargeName) == false)
							{
								//大カテゴリのプロジェクトへの反映
								projectCategoryLarge = this.GetCategory(categoryLargeName);
								if (projectCategoryLarge == null)
								{
									try
									{
										// A missing top-level category is created without a parent
										// and then renamed to the row value.
										projectCategoryLarge = this.CreateCategory( null );
										projectCategoryLarge.ChangeName(categoryLargeName);
									}
									catch (ExceededMaximumNumberOfItemException exceededEx)
									{
										// The overflow is rethrown with a message naming this
										// level's DisplayName and keeping the original's
										// InnerException. Categories created before the failure
										// stay in the project.
										string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.CategoryExceedsMaxError, new object[] { categoryDefinitionLarge.DisplayName });
										ExceededMaximumNumberOfItemException exception = new ExceededMaximumNumberOfItemException(message, exceededEx.InnerException);
										throw exception;
									}
								}
							}
						}
						else if ((string.IsNullOrEmpty(categoryLargeName) == false) && (string.IsNullOrEmpty(categoryMiddle) == false) && (column.ColumnName == categoryMiddle))
						{
							categoryMiddleName = Convert.ToString(dataRow[column], CultureInfo.InvariantCulture);
							if ((projectCategoryLarge != null) && (string.IsNullOrEmpty(categoryMiddleName) == false))
							{
								//中カテゴリのプロジェクトへの反映
								projectCategoryMiddle = this.GetCategory( categoryLargeName, categoryMiddleName );
								if (projectCategoryMiddle == null)
								{
									try
									{
										// The new middle category is created under the large
										// category resolved earlier in this row.
										projectCategoryMiddle = this.CreateCategory( projectCategoryLarge);
										projectCategoryMiddle.ChangeName(categoryMiddleName);
									}
									catch (ExceededMaximumNumberOfItemException exceededEx)
									{
										string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.CategoryExceedsMaxError, new object[] { categoryDefinitionMiddle.DisplayName });
										ExceededMaximumNumberOfItemException exception = new ExceededMaximumNumberOfItemException(message, exceededEx.InnerException);
										throw exception;
									}
								}
							}
						}
						else if ((string.IsNullOrEmpty(categoryLargeName) == false) && (string.IsNullOrEmpty(categoryMiddleName) == false) && (string.IsNullOrEmpty(categorySmall) == false) && (column.ColumnName == categorySmall))
						{
							categorySmallName = Convert.ToString(dataRow[column], CultureInfo.InvariantCulture);
							if ((projectCategoryLarge != null) && (projectCategoryMiddle != null) && (string.IsNullOrEmpty(categorySmallName) == false))
							{
								//小カテゴリのプロジェクトへの反映
								projectCategorySmall = this.GetCategory( categoryLargeName, categoryMiddleName, categorySmallName );
								if (projectCategorySmall == null)
								{
									try
									{
										projectCategorySmall = this.CreateCategory(projectCategoryMiddle);
										projectCategorySmall.ChangeName(categorySmallName);
									}
									catch (ExceededMaximumNumberOfItemException exceededEx)
									{
										string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.CategoryExceedsMaxError, new object[] { categoryDefinitionSmall.DisplayName });
										ExceededMaximumNumberOfItemException exception = new ExceededMaximumNumberOfItemException(message, exceededEx.InnerException);
										throw exception;
									}
								}
							}
						}
					}
				}
			}
		}

		#endregion

		#endregion
		#region 名前の変更に関するもの(プロテクト的な意味があるのでここで定義すること)

		/// <summary>プロジェクト内部の保存対象ファイルの名称を変更する</summary>
		/// <param name="oldRelativePath">変更前の名前</param>
		/// <param name="newRelativePath">変更後の名前</param>
		/// <param name="isFile">フォルダ(false)の移動の場合は配下のファイルが全て更新される</param>
		/// <param name="delayed">遅延処理の有無</param>
		public void ChangeNameInternal(string oldRelativePath, string newRelativePath, bool isFile ,bool delayed)
		{
			// Updates the relative paths of internal items after a rename; when mInternals is null
			// nothing changes and mIsChanged is left as it was.
			try
			{
				if (mInternals != null)
				{
					//ファイルの場合はRelativePathと直接比較を行う
					//フォルダの場合はRelativePathの中身で比較を行う必要がある
					if (isFile)
					{
						string filePath = oldRelativePath;
						foreach (ProjectInternal projectInternal in mInternals)
						{
							// Every item whose path equals the old name, ignoring case under the
							// current culture, is renamed, not just the first.
							if (projectInternal.RelativePath.Equals(filePath, StringComparison.CurrentCultureIgnoreCase))
							{
								projectInternal.ChangeRelativePath(newRelativePath, delayed);
							}
						}
					}
					else
					{
						// The trailing separator makes old "a" match "a\x" but not "ab\x" or "a"
						// itself.
						string oldFolderGetForeachFilterPath = string.Concat(new object[] { oldRelativePath, Path.DirectorySeparatorChar });
						foreach (ProjectInternal projectInternal in mInternals)
						{
							if (projectInternal.RelativePath.StartsWith(oldFolderGetForeachFilterPath, StringComparison.CurrentCultureIgnoreCase))
							{
								//先頭のフォルダ部分のみを置き換える
								string editRelativePath = newRelativePath + projectInternal.RelativePath.Substring(oldRelativePath.Length);
								projectInternal.ChangeRelativePath(editRelativePath, delayed);
							}
						}
					}
					// A rename that changes only letter case does not mark the project as changed.
					if (!oldRelativePath.Equals(newRelativePath, StringComparison.CurrentCultureIgnoreCase))
					{
						mIsChanged = true;
					}
				}
			}
			catch
			{
				//プロジェクト側のファイルを変更する必要が無いので、リスローが必要になるケースは考えなくていい
				return;
			}
		}

		#endregion

		#endregion
	}
}
