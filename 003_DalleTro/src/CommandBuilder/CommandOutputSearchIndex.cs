/*
 * Builds the name-search and code-search index files for a command output and writes them into the
 * project archive. The two constructors choose the source of the index: a preset table, where
 * mLayouts stays null, or a copied list of layouts. IsPresetTableProject tests exactly that null.
 * A caller checks IsNeedToOutputSearchNameIndex or IsNeedToOutputSearchBarcodeIndex and then calls
 * the matching Output method with a creation time. The format comes from the output type and the
 * input device, and the file path comes from that format. The static helpers compute the same
 * directories and file names without an instance, including every format variant of each index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.CommandBuilder
{
	/// <summary>
	/// 名称検索・コード検索の索引ファイルの出力情報クラス。
	/// 索引はプリセットテーブルプロジェクトではプリセットテーブルのレコードから、
	/// それ以外ではレイアウトの検索名称・検索コードから作ります。
	/// </summary>
	public class CommandOutputSearchIndex
	{
		#region 定数
		/// <summary>索引のフォルダ名(プリセットテーブルプロジェクトはプリセットのフォルダ)</summary>
		private const string SearchIndexDirectoryName = "IDX";
		private const string SearchNameIndexFixedLengthFileName = "SRCH_NM.DAT";
		private const string SearchNameIndexTabDelimitedFileName = "SRCH_NM.TAB";
		private const string SearchBarcodeIndexFixedLengthFileName = "SRCH_BC.DAT";
		private const string SearchBarcodeIndexTabDelimitedFileName = "SRCH_BC.TAB";
		/// <summary>
		/// Only the code index has an XML file; the name index maps every format other than
		/// tab-delimited, Xml included, to its fixed-length file.
		/// </summary>
		private const string SearchBarcodeIndexXmlFileName = "SRCH_BC.XML";
		#endregion

		#region プライベート変数
		private ProjectArchive mProjectArchive;
		private string mOutputDirectory;
		private CommandOutputTypes mCommandOutputType;
		private ProjectPresetTable mPresetTable;
		/// <summary>
		/// Null only when the preset-table constructor is used; everything that branches on the
		/// index source reads this null through IsPresetTableProject.
		/// </summary>
		private List<ProjectLayout> mLayouts;
		private DeviceInfo mDeviceInfo;
		#endregion

		#region コンストラクタ
		/// <summary>プリセットテーブルプロジェクトの索引出力情報を作成します。</summary>
		/// <param name="projectArchive">プロジェクトアーカイブ</param>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="commandOutputType">出力方式</param>
		/// <param name="presetTable">プリセットテーブル(なければnull)</param>
		/// <param name="deviceInfo">出力先デバイス情報</param>
		public CommandOutputSearchIndex(ProjectArchive projectArchive, string outputDirectory, CommandOutputTypes commandOutputType, ProjectPresetTable presetTable, DeviceInfo deviceInfo)
		{
			mProjectArchive = projectArchive;
			mOutputDirectory = outputDirectory;
			mCommandOutputType = commandOutputType;
			mPresetTable = presetTable;
			// Leaving the layout list null is what marks this instance as a preset table index.
			mLayouts = null;
			mDeviceInfo = deviceInfo;
		}

		/// <summary>レイアウトから索引を作る出力情報を作成します。</summary>
		/// <param name="projectArchive">プロジェクトアーカイブ</param>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="commandOutputType">出力方式</param>
		/// <param name="layouts">索引に載せるレイアウト</param>
		/// <param name="deviceInfo">出力先デバイス情報</param>
		public CommandOutputSearchIndex(ProjectArchive projectArchive, string outputDirectory, CommandOutputTypes commandOutputType, IList<ProjectLayout> layouts, DeviceInfo deviceInfo)
		{
			mProjectArchive = projectArchive;
			mOutputDirectory = outputDirectory;
			mCommandOutputType = commandOutputType;
			mPresetTable = null;
			// The list is copied, so later changes to the caller's list do not change the index; a
			// null argument becomes an empty list so IsPresetTableProject stays false.
			mLayouts = (layouts == null) ? new List<ProjectLayout>() : new List<ProjectLayout>(layouts);
			mDeviceInfo = deviceInfo;
		}
		#endregion

		#region プロパティ
		/// <summary>プリセットテーブルプロジェクトの索引の場合true</summary>
		protected bool IsPresetTableProject
		{
			get { return mLayouts == null; }
		}

		/// <summary>入力装置情報</summary>
		protected InputDeviceInfo InputDeviceInfo
		{
			get { return (mDeviceInfo == null) ? null : mDeviceInfo.InputDeviceInfo; }
		}

		/// <summary>名称検索索引を出力する場合true</summary>
		public bool IsNeedToOutputSearchNameIndex
		{
			get
			{
				InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
				// Requires a device with name search available, and for preset table projects a
				// preset table as well; a layout-based instance with zero layouts still returns
				// true and builds an index from no layouts.
				return (inputDeviceInfo != null) && inputDeviceInfo.FunctionInfo.IsAvailableNameSearch
					&& (!IsPresetTableProject || mPresetTable != null);
			}
		}

		/// <summary>コード検索索引を出力する場合true</summary>
		public bool IsNeedToOutputSearchBarcodeIndex
		{
			get
			{
				InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
				return (inputDeviceInfo != null) && inputDeviceInfo.FunctionInfo.IsAvailableBarcodeSearch
					&& (!IsPresetTableProject || mPresetTable != null);
			}
		}

		/// <summary>名称検索索引の出力形式(FTPは入力装置の指定、それ以外は固定長)</summary>
		public OutputFormatTypes SearchNameIndexFormat
		{
			get
			{
				InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
				// Only FTP upload takes the format from the input device; any other output type,
				// or no input device, gives FixedLength.
				if (mCommandOutputType == CommandOutputTypes.FtpUpload && inputDeviceInfo != null)
				{
					return inputDeviceInfo.FtpOutputFormatInfo.SearchNameFileFormat;
				}
				return OutputFormatTypes.FixedLength;
			}
		}

		/// <summary>コード検索索引の出力形式(FTPは入力装置の指定、それ以外は固定長)</summary>
		public OutputFormatTypes SearchBarcodeIndexFormat
		{
			get
			{
				InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
				if (mCommandOutputType == CommandOutputTypes.FtpUpload && inputDeviceInfo != null)
				{
					return inputDeviceInfo.FtpOutputFormatInfo.SearchBarcodeFileFormat;
				}
				return OutputFormatTypes.FixedLength;
			}
		}

		/// <summary>名称検索索引の出力ファイル</summary>
		public string OutputSearchNameIndexFile
		{
			// Combines the output directory, the device's command data directory, the index source
			// and the current format; for a layout project with TabDelimited this gives
			// outputDirectory/commandDataDirectory/IDX/SRCH_NM.TAB.
			get { return GetOutputSearchNameIndexFile(mOutputDirectory, InputDeviceInfo.CommandDataDirectory, IsPresetTableProject, SearchNameIndexFormat); }
		}

		/// <summary>コード検索索引の出力ファイル</summary>
		public string OutputSearchBarcodeIndexFile
		{
			get { return GetOutputSearchBarcodeIndexFile(mOutputDirectory, InputDeviceInfo.CommandDataDirectory, IsPresetTableProject, SearchBarcodeIndexFormat); }
		}
		#endregion

		#region Static Methods
		/// <summary>名称検索索引の出力ディレクトリを取得します。</summary>
		public static string GetOutputSearchNameIndexDirectory(string outputDirectory, string commandDataDirectory, bool isPresetTableProject)
		{
			if (isPresetTableProject)
			{
				// Preset table projects put the index in the layout output directory (the true
				// argument) instead of an IDX subfolder.
				return CommandOutputLayout.GetLayoutOutputDirectory(outputDirectory, commandDataDirectory, true);
			}
			// Example: outputDirectory "P/CMD" and commandDataDirectory "DATA" give
			// "P/CMD/DATA/IDX".
			return Path.Combine(Path.Combine(outputDirectory, commandDataDirectory), SearchIndexDirectoryName);
		}

		/// <summary>コード検索索引の出力ディレクトリを取得します。</summary>
		public static string GetOutputSearchBarcodeIndexDirectory(string outputDirectory, string commandDataDirectory, bool isPresetTableProject)
		{
			// Both indexes share one directory, so the name and code files always sit side by
			// side.
			return GetOutputSearchNameIndexDirectory(outputDirectory, commandDataDirectory, isPresetTableProject);
		}

		/// <summary>名称検索索引のすべての形式のファイルを取得します。</summary>
		public static string[] GetAllSearchNameIndexFiles(string outputDirectory, string commandDataDirectory, bool isPresetTableProject)
		{
			string directory = GetOutputSearchNameIndexDirectory(outputDirectory, commandDataDirectory, isPresetTableProject);
			// Returns both possible name index files whatever format is set now, so a caller can
			// find one written in an earlier format.
			return new string[] {
				Path.Combine(directory, SearchNameIndexFixedLengthFileName),
				Path.Combine(directory, SearchNameIndexTabDelimitedFileName) };
		}

		/// <summary>コード検索索引のすべての形式のファイルを取得します。</summary>
		public static string[] GetAllSearchBarcodeIndexFiles(string outputDirectory, string commandDataDirectory, bool isPresetTableProject)
		{
			string directory = GetOutputSearchBarcodeIndexDirectory(outputDirectory, commandDataDirectory, isPresetTableProject);
			return new string[] {
				Path.Combine(directory, SearchBarcodeIndexFixedLengthFileName),
				Path.Combine(directory, SearchBarcodeIndexTabDelimitedFileName),
				Path.Combine(directory, SearchBarcodeIndexXmlFileName) };
		}

		/// <summary>名称検索索引の出力ファイルを取得します。タブ区切り以外は固定長のファイルです。</summary>
		public static string GetOutputSearchNameIndexFile(string outputDirectory, string commandDataDirectory, bool isPresetTableProject, OutputFormatTypes format)
		{
			string directory = GetOutputSearchNameIndexDirectory(outputDirectory, commandDataDirectory, isPresetTableProject);
			string fileName = (format == OutputFormatTypes.TabDelimited) ? SearchNameIndexTabDelimitedFileName : SearchNameIndexFixedLengthFileName;
			return Path.Combine(directory, fileName);
		}

		/// <summary>コード検索索引の出力ファイルを取得します。</summary>
		public static string GetOutputSearchBarcodeIndexFile(string outputDirectory, string commandDataDirectory, bool isPresetTableProject, OutputFormatTypes format)
		{
			string directory = GetOutputSearchBarcodeIndexDirectory(outputDirectory, commandDataDirectory, isPresetTableProject);
			string fileName;
			// Unlisted formats, FixedLength included, fall to SRCH_BC.DAT.
			switch (format)
			{
				case OutputFormatTypes.TabDelimited:
					fileName = SearchBarcodeIndexTabDelimitedFileName;
					break;
				case OutputFormatTypes.Xml:
					fileName = SearchBarcodeIndexXmlFileName;
					break;
				default:
					fileName = SearchBarcodeIndexFixedLengthFileName;
					break;
			}
			return Path.Combine(directory, fileName);
		}
		#endregion

		#region メソッド
		/// <summary>名称検索索引を作成してアーカイブに書き込みます。</summary>
		/// <param name="creationTime">作成日時</param>
		public void OutputSearchNameIndex(DateTime creationTime)
		{
			OutputFormatTypes format = SearchNameIndexFormat;
			string outputFile = OutputSearchNameIndexFile;
			// The preset branch dereferences mPresetTable, so call this only when
			// IsNeedToOutputSearchNameIndex is true, which guarantees a preset table in this case.
			if (IsPresetTableProject)
			{
				PresetTable presetTable = mPresetTable.PresetTableReference;
				// The builder receives the search name, preset number and preset name column
				// definitions, then one call per record in table row order.
				PresetTableSearchNameIndexBuilder builder = new PresetTableSearchNameIndexBuilder(
					presetTable.GetDefinition(PresetTableDefinitionTypes.SearchName),
					presetTable.GetDefinition(PresetTableDefinitionTypes.PresetNo),
					presetTable.GetDefinition(PresetTableDefinitionTypes.PresetName),
					mDeviceInfo);
				foreach (DataRow record in presetTable.Data.Rows)
				{
					builder.AddPresetTableRecord(record);
				}
				// Build must run before Save; Write then hands builder.Save the freshly created
				// archive stream.
				builder.Build(format, creationTime);
				Write(outputFile, builder.Save);
			}
			else
			{
				SearchNameIndexBuilder builder = new SearchNameIndexBuilder(mDeviceInfo);
				foreach (ProjectLayout layout in mLayouts)
				{
					builder.AddLayout(layout);
				}
				builder.Build(format, creationTime);
				Write(outputFile, builder.Save);
			}
		}

		/// <summary>コード検索索引を作成してアーカイブに書き込みます。</summary>
		/// <param name="creationTime">作成日時</param>
		public void OutputSearchBarcodeIndex(DateTime creationTime)
		{
			OutputFormatTypes format = SearchBarcodeIndexFormat;
			string outputFile = OutputSearchBarcodeIndexFile;
			if (IsPresetTableProject)
			{
				PresetTable presetTable = mPresetTable.PresetTableReference;
				// Unlike the name builder, this one receives the whole preset table and the format
				// at construction, and the format again in Build.
				PresetTableSearchBarcodeIndexBuilder builder = new PresetTableSearchBarcodeIndexBuilder(presetTable, format);
				foreach (DataRow record in presetTable.Data.Rows)
				{
					builder.AddPresetTableRecord(record);
				}
				// Records are added in table row order before Build, then saved through Write like
				// the name index.
				builder.Build(format, creationTime);
				Write(outputFile, builder.Save);
			}
			else
			{
				SearchBarcodeIndexBuilder builder = new SearchBarcodeIndexBuilder(mDeviceInfo);
				foreach (ProjectLayout layout in mLayouts)
				{
					builder.AddLayout(layout);
				}
				builder.Build(format, creationTime);
				Write(outputFile, builder.Save);
			}
		}

		// 出力ファイルを作り直して書き込む(他の形式の古いファイルは消す)
		private void Write(string outputFile, Action<Stream> save)
		{
			// The archive file is closed in finally, so a save that throws still releases the file
			// it created.
			Stream stream = mProjectArchive.CreateFile(outputFile);
			try
			{
				save(stream);
			}
			finally
			{
				mProjectArchive.CloseFile(outputFile);
			}
		}
		#endregion
	}
}
