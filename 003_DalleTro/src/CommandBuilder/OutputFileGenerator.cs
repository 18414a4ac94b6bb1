/*
 * Runs one command output of a project into the command folder of its archive. GenerateOutputFiles
 * clears the previous errors and checks the preset table data, stopping before any file is written
 * if the check finds errors. It then builds the CommandOutputCollection and hands it to
 * CreateCommand. CreateCommand writes the output in a fixed order: layouts, preset table, search
 * indexes, tables and graphics, currency symbols, embedded fonts, copied files and meta
 * information. Each step after the layouts runs through Run, so one failure becomes a recorded
 * error and the rest still run. Finally collection.Update stores what was written, and progress
 * calls reach a control's thread through BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.FontInfo;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.CommandBuilder
{
	/// <summary>
	/// プロジェクトのコマンド出力ファイル(レイアウト、プリセットテーブル、索引、テーブル、グラフィック、
	/// 通貨符号、埋め込みフォント、ファームウェア、内部ファイル、拡張パラメータ、メタ情報)を
	/// プロジェクトアーカイブのコマンドフォルダに作成するクラスです。
	/// </summary>
	public class OutputFileGenerator
	{
		#region 定数
		/// <summary>メタ情報ファイルのセクション名</summary>
		private const string CommandInfoSection = "[CommandInfo]";
		/// <summary>コマンド出力の共通エラー番号(出力ファイルの作成に失敗した)</summary>
		private const string OutputErrorCode = "90099";
		#endregion

		#region プライベート変数
		private Project mProject;
		private bool mIsCommercialUse;
		private bool mIsEmbedFonts;
		private IProgress mProgress;
		private string mCheckingPresetText;
		private string mCheckingExpandedParamText;
		private string mGeneratingText;
		/// <summary>
		/// Each entry is a container exception holding one child exception per problem of one
		/// layout or output item.
		/// </summary>
		private List<CommandOutputException> mCommandOutputExceptions;
		private List<PresetTableDataException> mPresetTableCheckExceptions;
		private List<ExpandedParameterFileCheckException> mExpandedParameterFileCheckExceptions;
		private CommandOutputCollection mOutputCollection;
		/// <summary>
		/// Reset at the start of each GenerateOutputFiles run; used as the creation time of both
		/// search indexes.
		/// </summary>
		private DateTime mOutputDateTime;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// 出力するプロジェクトを指定して初期化します。既定では商用利用・フォント埋め込みありです。
		/// </summary>
		/// <param name="project">出力するプロジェクト</param>
		public OutputFileGenerator(Project project)
		{
			mProject = project;
			mIsCommercialUse = true;
			mIsEmbedFonts = true;
			mCommandOutputExceptions = new List<CommandOutputException>();
			mPresetTableCheckExceptions = new List<PresetTableDataException>();
			mExpandedParameterFileCheckExceptions = new List<ExpandedParameterFileCheckException>();
			mOutputDateTime = DateTime.Now;
		}
		#endregion

		#region プロパティ
		/// <summary>商用利用の場合true(falseでは非商用のコマンドを付ける)</summary>
		public bool IsCommercialUse
		{
			set { mIsCommercialUse = value; }
		}

		/// <summary>Windowsフォントを埋め込む場合true</summary>
		public bool IsEmbedFonts
		{
			set { mIsEmbedFonts = value; }
		}

		/// <summary>コマンド作成のエラー(レイアウトごとの入れ物)</summary>
		public IList<CommandOutputException> CommandOutputExceptions
		{
			get { return mCommandOutputExceptions.AsReadOnly(); }
		}

		/// <summary>プリセットテーブルデータのチェックのエラー</summary>
		public IList<PresetTableDataException> PresetTableCheckExceptions
		{
			get { return mPresetTableCheckExceptions.AsReadOnly(); }
		}

		/// <summary>拡張パラメータファイルのチェックのエラー</summary>
		public IList<ExpandedParameterFileCheckException> ExpandedParameterFileCheckExceptions
		{
			get { return mExpandedParameterFileCheckExceptions.AsReadOnly(); }
		}

		/// <summary>出力情報の一覧(GenerateOutputFiles の後で有効)</summary>
		public CommandOutputCollection OutputCollection
		{
			get { return mOutputCollection; }
		}

		/// <summary>出力するレイアウト(GenerateOutputFiles の後で有効)</summary>
		public IList<CommandOutputLayout> OutputLayouts
		{
			// Before GenerateOutputFiles has built a collection, an empty list is returned instead
			// of null.
			get { return (mOutputCollection == null) ? new List<CommandOutputLayout>() : mOutputCollection.OutputLayouts; }
		}

		/// <summary>出力先(プロジェクトアーカイブ内のコマンドフォルダ)の相対パス</summary>
		public string OutputDirectory
		{
			get { return Path.Combine(Project.GetProjectFolderName(mProject.Name), PathUtils.CommandFolder); }
		}

		/// <summary>出力した日時</summary>
		public DateTime OutputDateTime
		{
			get { return mOutputDateTime; }
		}
		#endregion

		#region メソッド
		/// <summary>
		/// プロジェクトアーカイブのファイル名からプロジェクト名を取得します。
		/// </summary>
		/// <param name="projectArchive">プロジェクトアーカイブ</param>
		public static string GetProjectName(ProjectArchive projectArchive)
		{
			string path = projectArchive.ArchivePath;
			if (string.IsNullOrEmpty(path))
			{
				// Without an archive path the root directory is used; trailing separators are
				// trimmed so "C:\work\Proj\" gives "Proj" rather than an empty name.
				path = projectArchive.RootDirectory ?? string.Empty;
			}
			path = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			return Path.GetFileNameWithoutExtension(path);
		}

		/// <summary>
		/// 進捗の表示先と、各段階で表示する文字列を設定します。
		/// </summary>
		public void SetProgress(IProgress progress, string checkingPresetText, string checkingExpandedParamText, string generatingText)
		{
			mProgress = progress;
			mCheckingPresetText = checkingPresetText;
			mCheckingExpandedParamText = checkingExpandedParamText;
			mGeneratingText = generatingText;
		}

		/// <summary>
		/// 出力設定に従って出力ファイルを作成します。プリセットテーブルデータのチェックでエラーがあれば、
		/// ファイルは作成しません。別スレッドでも実行できます(引数は CommandOutputSettings)。
		/// </summary>
		/// <param name="commandOutputSettings">出力設定(CommandOutputSettings)</param>
		public void GenerateOutputFiles(object commandOutputSettings)
		{
			// The object parameter fits ParameterizedThreadStart; any other argument type makes
			// this cast throw.
			CommandOutputSettings settings = (CommandOutputSettings)commandOutputSettings;
			mOutputDateTime = DateTime.Now;
			mCommandOutputExceptions.Clear();
			mPresetTableCheckExceptions.Clear();
			mExpandedParameterFileCheckExceptions.Clear();

			// プリセットテーブルデータのチェック
			if (mProject.IsPresetTableProject && mProject.PresetTable != null)
			{
				SetProgressText(mCheckingPresetText);
				PresetTable presetTable = mProject.PresetTable.PresetTableReference;
				if (presetTable != null)
				{
					// Rows are keyed by their position: the first row gets 0, the third gets 2.
					Dictionary<int, DataRow> rows = new Dictionary<int, DataRow>();
					foreach (DataRow row in presetTable.Data.Rows)
					{
						rows[rows.Count] = row;
					}
					mPresetTableCheckExceptions.AddRange(presetTable.CheckData(rows));
				}
				// Returning here leaves mOutputCollection as it was before this run.
				if (mPresetTableCheckExceptions.Count > 0)
				{
					return;
				}
			}
			// 拡張パラメータファイルは、出力時にそのままコピーする
			SetProgressText(mCheckingExpandedParamText);

			SetProgressText(mGeneratingText);
			string outputDirectory = this.OutputDirectory;
			mOutputCollection = CommandOutputCollection.CreateForStandardOutput(mProject, outputDirectory, settings);
			// With a progress display the target is its Maximum; CreateCommand moves the bar from
			// its current value up to that target.
			int progressValue = (mProgress == null) ? 0 : mProgress.Maximum;
			IList<CommandOutputException> exceptions = CreateCommand(mOutputCollection, outputDirectory, mIsEmbedFonts, mIsCommercialUse, mProgress, progressValue, LayoutItem.EditMode.Command);
			mCommandOutputExceptions.AddRange(exceptions);
		}

		/// <summary>
		/// 出力情報の一覧に従って、コマンドフォルダに出力ファイルを作成します。
		/// </summary>
		/// <param name="collection">出力情報の一覧</param>
		/// <param name="commandDirectory">コマンドフォルダ(プロジェクトアーカイブ内の相対パス)</param>
		/// <param name="embedFonts">Windowsフォントを埋め込む場合true</param>
		/// <param name="commercialUse">商用利用の場合true</param>
		/// <param name="progress">進捗の表示先(なければnull)</param>
		/// <param name="progressValue">作成完了時の進捗の値</param>
		/// <param name="editMode">レイアウトの編集モード</param>
		/// <returns>作成できなかったもののエラー(レイアウトごとの入れ物)</returns>
		public IList<CommandOutputException> CreateCommand(CommandOutputCollection collection, string commandDirectory, bool embedFonts, bool commercialUse, IProgress progress, int progressValue, LayoutItem.EditMode editMode)
		{
			List<CommandOutputException> exceptions = new List<CommandOutputException>();
			ProjectArchive projectArchive = mProject.ProjectArchive;
			InputDeviceInfo inputDeviceInfo = mProject.InputDeviceInfo;
			// Layout progress is spread between this starting value and progressValue.
			int progressStart = (progress == null) ? 0 : GetProgressValue(progress);

			// レイアウト(埋め込みフォントの番号を揃えるため、すべてのレイアウトを作成する)
			EmbeddedFontCollection embeddedFonts = embedFonts ? new EmbeddedFontCollection() : null;
			IList<CommandOutputLayout> outputLayouts = collection.OutputLayouts;
			int index = 0;
			foreach (CommandOutputLayout outputLayout in outputLayouts)
			{
				ProjectLayout projectLayout = outputLayout.ProjectLayout;
				string layoutName = projectLayout.ToString();
				try
				{
					PrinterCommandBuilder builder = new PrinterCommandBuilder(projectLayout, embeddedFonts);
					// A successful build is written only when the layout needs updating;
					// IsOutputFileCreated then tells collection.Update to record it.
					if (builder.BuildExtendedCommand(!commercialUse, editMode))
					{
						if (outputLayout.IsNeedToUpdate)
						{
							WriteFile(projectArchive, outputLayout.OutputFile, builder.Save);
							outputLayout.IsOutputFileCreated = true;
						}
					}
					else
					{
						// A failed build becomes one container exception with a child per
						// BuildStatus, whose error code is the status number as an invariant
						// string.
						CommandOutputException exception = new CommandOutputException();
						foreach (BuildStatus status in builder.Status)
						{
							string code = status.No.ToString(CultureInfo.InvariantCulture);
							exception.Add(new CommandOutputException(layoutName, code, status.ItemName, status.Description));
						}
						exceptions.Add(exception);
						// 作成できなかったレイアウトの古い出力は残さない
						projectArchive.RemoveFile(outputLayout.OutputFile);
					}
				}
				catch (Exception ex)
				{
					// An unexpected exception becomes a single entry with the common output error
					// code and the exception message.
					exceptions.Add(CreateException(layoutName, ex));
				}
				index++;
				if (progress != null && outputLayouts.Count > 0)
				{
					// Multiplication comes before division, so integer math stays exact; from
					// start 20 to target 100 over 4 layouts the bar reads 40, 60, 80 and 100.
					SetProgressValue(progress, progressStart + (progressValue - progressStart) * index / outputLayouts.Count);
				}
			}

			// プリセットテーブル
			CommandOutputPresetTable presetTable = collection.PresetTable;
			// Skipped when there is no preset table output or it has no preset table.
			if (presetTable != null && presetTable.PresetTable != null)
			{
				Run(exceptions, presetTable.PresetTable.ToString(), delegate { OutputPresetTable(projectArchive, presetTable); });
			}

			// 名称検索・コード検索の索引
			CommandOutputSearchIndex searchIndex = collection.SearchIndex;
			if (searchIndex != null)
			{
				if (searchIndex.IsNeedToOutputSearchNameIndex)
				{
					Run(exceptions, Path.GetFileName(searchIndex.OutputSearchNameIndexFile), delegate { searchIndex.OutputSearchNameIndex(mOutputDateTime); });
				}
				if (searchIndex.IsNeedToOutputSearchBarcodeIndex)
				{
					Run(exceptions, Path.GetFileName(searchIndex.OutputSearchBarcodeIndexFile), delegate { searchIndex.OutputSearchBarcodeIndex(mOutputDateTime); });
				}
			}

			// テーブル
			foreach (CommandOutputTable table in collection.Tables)
			{
				// A table is written only when it is both enabled and changed; graphic tables are
				// handled separately just below.
				if (table.IsEnabled && table.IsNeedToUpdate)
				{
					Run(exceptions, table.ProjectTable.ToString(), delegate { OutputTable(projectArchive, table); });
				}
			}
			foreach (CommandOutputTableGraphic graphic in collection.TableGraphics)
			{
				if (graphic.IsNeedToUpdate)
				{
					Run(exceptions, graphic.ProjectTable.ToString(), delegate { graphic.Output(projectArchive); });
				}
			}

			// 通貨符号
			foreach (CommandOutputCurrencySymbol currencySymbol in collection.CurrencySymbols)
			{
				if (currencySymbol.IsNeedToUpdate)
				{
					Run(exceptions, currencySymbol.Item.Name, delegate { currencySymbol.Output(); });
				}
			}

			// 埋め込みフォント
			collection.SetEmbeddedFonts(embeddedFonts);
			foreach (CommandOutputEmbeddedFont font in collection.EmbeddedFonts)
			{
				if (font.IsNeedToUpdate && font.FontInfo != null)
				{
					Run(exceptions, font.FontInfo.FilePath, delegate
					{
						WriteFile(projectArchive, font.OutputFile, delegate (Stream stream)
						{
							// The font at the given index is extracted from the font file straight
							// into the output stream.
							OpenTypeFontInfo.ExtractFont(font.FontInfo.FilePath, font.FontInfo.FontIndex, stream, false);
						});
						font.IsOutputFileCreated = true;
					});
				}
			}

			// ファームウェア・内部ファイル・拡張パラメータ(プロジェクト内のファイルをそのままコピーする)
			foreach (CommandOutputFirmware firmware in collection.Firmwares)
			{
				Run(exceptions, firmware.FileRelativePath, delegate
				{
					projectArchive.CopyFile(firmware.FileRelativePath, firmware.OutputFile);
					firmware.IsOutputFileCreated = true;
				});
			}
			foreach (CommandOutputInternal outputInternal in collection.Internals)
			{
				if (outputInternal.IsEnabled)
				{
					Run(exceptions, outputInternal.ProjectInternal.ToString(), delegate { projectArchive.CopyFile(outputInternal.ProjectInternal.RelativePath, outputInternal.OutputFile); });
				}
			}
			CommandOutputExpandedParameter expandedParameter = collection.ExpandedParameter;
			if (expandedParameter != null && expandedParameter.ProjectExpandedParameter != null && expandedParameter.IsEnabled)
			{
				Run(exceptions, expandedParameter.ProjectExpandedParameter.FileName, delegate { projectArchive.CopyFile(expandedParameter.ProjectExpandedParameter.RelativePath, expandedParameter.OutputFile); });
			}

			// メタ情報(出力したコマンドの SKPL のバージョン)
			if (inputDeviceInfo != null && !string.IsNullOrEmpty(inputDeviceInfo.CommandMetaInfoPath))
			{
				// The text is a section line followed by "SKPLVer=" and the project's version,
				// each line ending in CR LF, written as ASCII.
				string metaInfo = CommandInfoSection + "\r\nSKPLVer=" + mProject.SkplVersion + "\r\n";
				Run(exceptions, Path.GetFileName(inputDeviceInfo.CommandMetaInfoPath), delegate
				{
					// The meta info path is relative to the command folder passed in.
					WriteFile(projectArchive, Path.Combine(commandDirectory, inputDeviceInfo.CommandMetaInfoPath), delegate (Stream stream)
					{
						byte[] bytes = Encoding.ASCII.GetBytes(metaInfo);
						stream.Write(bytes, 0, bytes.Length);
					});
				});
			}

			// Runs even after errors; items whose created flag was never set keep their previous
			// rows.
			collection.Update();
			if (progress != null)
			{
				// The bar ends at the target value whatever happened to individual layouts.
				SetProgressValue(progress, progressValue);
			}
			return exceptions;
		}

		/// <summary>
		/// コマンドフォルダに作成した出力のうち、不要になったフォルダを削除します。
		/// </summary>
		public void RemoveUnnessesaryDirectory()
		{
			if (mOutputCollection != null)
			{
				mOutputCollection.RemoveUnnessesaryDirectory();
			}
		}

		// プリセットテーブルの定義・ヘッダ・データのファイルを作成する
		private void OutputPresetTable(ProjectArchive projectArchive, CommandOutputPresetTable outputPresetTable)
		{
			DeviceInfo deviceInfo = mProject.DeviceInfo;
			PresetTable presetTable = outputPresetTable.PresetTable.PresetTableReference;
			IList<PresetTableDefinition> userDefinitions = presetTable.UserDefinitions;

			if (outputPresetTable.IsNeedToOutputPresetTableDefinition1)
			{
				PresetTableDefinition1Builder builder = new PresetTableDefinition1Builder(deviceInfo);
				foreach (PresetTableDefinition definition in userDefinitions)
				{
					builder.AddPresetTableDefinition(definition);
				}
				builder.Build();
				WriteFile(projectArchive, outputPresetTable.OutputPresetTableDefinition1File, builder.Save);
			}
			if (outputPresetTable.IsNeedToOutputPresetTableDefinition2)
			{
				PresetTableDefinition2Builder builder = new PresetTableDefinition2Builder(deviceInfo);
				foreach (ProjectPresetLayout presetLayout in outputPresetTable.OutputPresetLayouts)
				{
					builder.AddProjectLayout(presetLayout);
				}
				foreach (PresetTableDefinition definition in userDefinitions)
				{
					builder.AddPresetTableDefinition(definition);
				}
				builder.Build();
				WriteFile(projectArchive, outputPresetTable.OutputPresetTableDefinition2File, builder.Save);
			}
			if (outputPresetTable.IsNeedToOutputPresetTableHeader)
			{
				PresetTableHeaderBuilder builder = new PresetTableHeaderBuilder(deviceInfo);
				foreach (PresetTableDefinition definition in userDefinitions)
				{
					builder.AddPresetTableDefinition(definition);
				}
				builder.Build(outputPresetTable.PresetTableHeaderFormat);
				WriteFile(projectArchive, outputPresetTable.OutputPresetTableHeaderFile, builder.Save);
			}
			if (outputPresetTable.IsNeedToOutputPresetTableData)
			{
				PresetTableDataBuilder builder = new PresetTableDataBuilder(
					presetTable.GetDefinition(PresetTableDefinitionTypes.PresetNo),
					presetTable.GetDefinition(PresetTableDefinitionTypes.PresetName),
					presetTable.GetDefinition(PresetTableDefinitionTypes.LayoutNo),
					userDefinitions, deviceInfo, presetTable.UseMultipleLayout);
				foreach (DataRow record in presetTable.Data.Rows)
				{
					builder.AddPresetTableRecord(record);
				}
				builder.Build(outputPresetTable.PresetTableDataFormat);
				WriteFile(projectArchive, outputPresetTable.OutputPresetTableDataFile, builder.Save);
			}
		}

		// テーブルのファイルを作成する(入力装置の形式に合わせて、XML・固定長・タブ区切り)
		private void OutputTable(ProjectArchive projectArchive, CommandOutputTable outputTable)
		{
			ProjectTable projectTable = outputTable.ProjectTable;
			Table table = projectTable.GetTable();
			InputDeviceInfo inputDeviceInfo = projectTable.InputDeviceInfo;
			PrinterInfo printerInfo = projectTable.PrinterInfo;
			// Without printer information the system default encoding is used.
			Encoding encoding = (printerInfo == null) ? Encoding.Default : printerInfo.Encoding;
			TableOutputFormatTypes outputFormatType = (projectTable.TableType == TableTypes.Graphic)
				? inputDeviceInfo.TableInfo.GraphicTableOutputFormat
				: inputDeviceInfo.TableInfo.StringTableOutputFormat;
			// XML is used when the device asks for it for this table type; otherwise the table's
			// own fixed-table format decides between tab-delimited and fixed-length.
			OutputFormatTypes format = (outputFormatType == TableOutputFormatTypes.Xml) ? OutputFormatTypes.Xml : outputTable.FixedTableFormat;
			int recordCount;

			// 複数の列のテーブルは同じファイルに出力するので、ファイルごとに1回だけ書き込む
			List<string> written = new List<string>();
			// The keys are output table numbers and the values are file paths; when two numbers
			// share a path, only the first one is written.
			foreach (KeyValuePair<int, string> outputFile in outputTable.OutputFiles)
			{
				if (written.Contains(outputFile.Value))
				{
					continue;
				}
				written.Add(outputFile.Value);
				switch (format)
				{
					case OutputFormatTypes.Xml:
						{
							// The XML data is built for the key's table number and encoded as
							// UTF-8.
							string xml = table.GetCommandXmlFormatData(outputFile.Key, projectTable.Name, inputDeviceInfo.TableInfo.RecordNoDigit, projectTable.IsEnabledMasterEdit, true, '\r', out recordCount);
							byte[] bytes = Encoding.UTF8.GetBytes(xml);
							WriteFile(projectArchive, outputFile.Value, delegate (Stream stream) { stream.Write(bytes, 0, bytes.Length); });
						}
						break;
					case OutputFormatTypes.TabDelimited:
						{
							// Tab-delimited lines use a tab separator and a line break per line;
							// the fixed-length branch below joins fields with nothing and adds no
							// line break.
							IList<string[]> lines = table.GetCommandTabDelimitedFormatData(projectTable.Name, true, '\r', out recordCount);
							WriteFile(projectArchive, outputFile.Value, delegate (Stream stream) { WriteFields(stream, encoding, lines, "\t", true); });
						}
						break;
					default:
						{
							IList<string[]> lines = table.GetCommandFixedFormatData(projectTable.Name, true, '\r', out recordCount);
							WriteFile(projectArchive, outputFile.Value, delegate (Stream stream) { WriteFields(stream, encoding, lines, string.Empty, false); });
						}
						break;
				}
			}
			// Set only after every file is written; an exception leaves the flag false, so the
			// table is not recorded as output.
			outputTable.IsOutputFileCreated = true;
		}

		private static void WriteFields(Stream stream, Encoding encoding, IList<string[]> lines, string delimiter, bool lineBreak)
		{
			using (TextFieldWriter writer = new TextFieldWriter(stream, encoding))
			{
				writer.Delimiter = delimiter;
				writer.LineBreak = lineBreak;
				// Fields are written without enclosing quotes.
				writer.Enclosed = false;
				writer.WriteFields(lines);
			}
		}

		// アーカイブにファイルを作り直して書き込む
		private static void WriteFile(ProjectArchive projectArchive, string relativePath, Action<Stream> write)
		{
			// Same create, write and always-close pattern as the search index writer, for any
			// relative path in the archive.
			Stream stream = projectArchive.CreateFile(relativePath);
			try
			{
				write(stream);
			}
			finally
			{
				projectArchive.CloseFile(relativePath);
			}
		}

		// 出力を1つ実行し、失敗をエラーとして記録する
		private static void Run(IList<CommandOutputException> exceptions, string name, Action action)
		{
			try
			{
				// An exception from one output is turned into an error entry named after the item,
				// and the caller moves on to the next output.
				action();
			}
			catch (Exception ex)
			{
				exceptions.Add(CreateException(name, ex));
			}
		}

		private static CommandOutputException CreateException(string name, Exception ex)
		{
			CommandOutputException exception = new CommandOutputException();
			// The child entry has no field name and carries the exception message as its
			// description.
			exception.Add(new CommandOutputException(name, OutputErrorCode, string.Empty, ex.Message));
			return exception;
		}

		// 進捗の表示(別スレッドからは表示のスレッドで実行する)
		private void SetProgressText(string text)
		{
			if (mProgress != null && text != null)
			{
				// Null text is skipped, so a stage with no text leaves the previous text shown.
				InvokeProgress(mProgress, delegate { mProgress.Text = text; });
			}
		}

		private static void SetProgressValue(IProgress progress, int value)
		{
			// The value is clamped to the display range: 120 with a maximum of 100 becomes 100.
			InvokeProgress(progress, delegate { progress.Value = Math.Max(progress.Minimum, Math.Min(progress.Maximum, value)); });
		}

		private static int GetProgressValue(IProgress progress)
		{
			// 読むだけなので表示のスレッドを待たない
			return progress.Value;
		}

		private static void InvokeProgress(IProgress progress, MethodInvoker action)
		{
			Control control = progress.Control;
			if (control != null && control.InvokeRequired)
			{
				// 待たずに頼む: 表示のスレッドは作成スレッドの終了を Join で待っていることがある
				control.BeginInvoke(action);
			}
			else
			{
				// With no control, or on the control's own thread, the action runs at once.
				action();
			}
		}
		#endregion
	}
}
