/*
 * Keeps the list of tables and graphic tables to output, together with a record of the previous
 * output. That record is held in two DataTables, loaded from and saved to XML list files in the
 * output directory. The constructor loads both lists and ignores read failures. For a full
 * (non-difference) output it also empties them and deletes the table output directory. It then
 * creates one CommandOutputTable per table, with the previous rows whose table numbers belong to
 * it, and one CommandOutputTableGraphic per graphic table. After output, Update lets every item
 * write its own row into the shared DataTables, then saves both lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.CommandBuilder
{
	/// <summary>
	/// 出力するテーブルとグラフィックテーブルのグラフィックの一覧。
	/// 前回の出力は出力先ディレクトリの OutputTableList.xml と OutputTableGraphicList.xml に記録します。
	/// </summary>
	public class CommandOutputTableCollection
	{
		public const string TableName = "OutputTableList";
		public const string TableListFileName = "OutputTableList.xml";
		public const string GraphicTableName = "OutputTableGraphicList";
		public const string GraphicListFileName = "OutputTableGraphicList.xml";

		private ProjectArchive mProjectArchive;
		private string mOutputListFileName;
		private string mGraphicListFileName;
		private DataTable mTableOutputData;
		private DataTable mGraphicOutputData;
		private List<CommandOutputTable> mOutputTables;
		private List<CommandOutputTableGraphic> mOutputTableGraphics;

		/// <summary>
		/// 出力設定で選んだテーブルの一覧を作成します。差分のみでない場合は、前回の出力をすべて消します。
		/// </summary>
		public CommandOutputTableCollection(ProjectArchive projectArchive, string outputDirectory, CommandOutputSettings commandOutputSettings, DeviceInfo deviceInfo)
			: this(projectArchive, outputDirectory, commandOutputSettings.CommandOutputType, commandOutputSettings.GetOutputTables(), deviceInfo, commandOutputSettings.IsDifferenceOnly)
		{
		}

		/// <summary>
		/// 指定したテーブルの一覧を、差分のみの出力として作成します。
		/// </summary>
		public CommandOutputTableCollection(ProjectArchive projectArchive, string outputDirectory, CommandOutputTypes commandOutputType, IList<ProjectTable> tables, DeviceInfo deviceInfo)
			: this(projectArchive, outputDirectory, commandOutputType, tables, deviceInfo, true)
		{
		}

		/// <summary>
		/// Both public constructors end here; the table-list form always passes true for
		/// difference-only output.
		/// </summary>
		private CommandOutputTableCollection(ProjectArchive projectArchive, string outputDirectory, CommandOutputTypes commandOutputType, IList<ProjectTable> tables, DeviceInfo deviceInfo, bool differenceOnly)
		{
			InputDeviceInfo inputDeviceInfo = (deviceInfo == null) ? null : deviceInfo.InputDeviceInfo;
			string commandDataDirectory = inputDeviceInfo.CommandDataDirectory;

			mProjectArchive = projectArchive;
			mOutputListFileName = Path.Combine(outputDirectory, TableListFileName);
			mGraphicListFileName = Path.Combine(outputDirectory, GraphicListFileName);

			mTableOutputData = new DataTable(TableName);
			mTableOutputData.Locale = CultureInfo.InvariantCulture;
			// Columns are created before reading, so the loaded rows take these types, and TableNo
			// is already unique.
			ConstructTable(mTableOutputData, true);
			mGraphicOutputData = new DataTable(GraphicTableName);
			mGraphicOutputData.Locale = CultureInfo.InvariantCulture;
			ConstructTable(mGraphicOutputData, false);
			try
			{
				// A missing or unreadable list leaves an empty table, so no item finds a previous
				// row and every item counts as needing output.
				CommandOutputSettings.ReadXmlToDataTable(mTableOutputData, projectArchive, mOutputListFileName);
			}
			catch
			{ }
			try
			{
				CommandOutputSettings.ReadXmlToDataTable(mGraphicOutputData, projectArchive, mGraphicListFileName);
			}
			catch
			{ }

			if (!differenceOnly)
			{
				// 全出力では前回の出力をすべて消す
				mTableOutputData.Rows.Clear();
				mGraphicOutputData.Rows.Clear();
				// Removes the earlier table files too, so a full output never mixes in files from
				// a previous run.
				projectArchive.RemoveDirectory(CommandOutputTable.GetTableOutputDirectory(outputDirectory, commandDataDirectory));
			}

			mOutputTables = new List<CommandOutputTable>();
			mOutputTableGraphics = new List<CommandOutputTableGraphic>();
			foreach (ProjectTable table in (tables ?? new List<ProjectTable>()))
			{
				// このテーブルの出力ファイルのテーブル番号の行
				List<DataRow> rows = new List<DataRow>();
				// One project table can map to several output table numbers; the keys of its
				// fixed-length output file names are those numbers, and every previous row with
				// one of them belongs to this table.
				ICollection<int> tableNos = inputDeviceInfo.TableInfo.GetOutputFileNames(table.No, OutputFormatTypes.FixedLength).Keys;
				foreach (DataRow row in mTableOutputData.Rows)
				{
					if (tableNos.Contains((int)row["TableNo"]))
					{
						rows.Add(row);
					}
				}
				// The item gets only its own previous rows; its Update writes into
				// mTableOutputData through these shared DataRow objects.
				mOutputTables.Add(new CommandOutputTable(table, outputDirectory, commandDataDirectory, commandOutputType, rows.ToArray(), differenceOnly));

				if (table.TableType == TableTypes.Graphic)
				{
					DataRow graphicRow = null;
					foreach (DataRow row in mGraphicOutputData.Rows)
					{
						// Graphic rows are matched on the project table number alone, and TableNo
						// is unique, so the first match is the only one.
						if ((int)row["TableNo"] == table.No)
						{
							graphicRow = row;
							break;
						}
					}
					mOutputTableGraphics.Add(new CommandOutputTableGraphic(table, outputDirectory, commandDataDirectory, graphicRow, differenceOnly));
				}
			}
		}

		/// <summary>出力するテーブル</summary>
		public IList<CommandOutputTable> OutputTables
		{
			// Read-only wrappers; items cannot be added or removed from outside.
			get { return mOutputTables.AsReadOnly(); }
		}

		/// <summary>出力するグラフィックテーブルのグラフィック</summary>
		public IList<CommandOutputTableGraphic> OutputTableGraphics
		{
			get { return mOutputTableGraphics.AsReadOnly(); }
		}

		/// <summary>
		/// 出力した分の情報行を更新し、一覧を保存します。保存の失敗は無視します。
		/// </summary>
		public void Update()
		{
			// Rows are updated first and saved second; every item decides for itself, from its
			// created flag, whether to touch its row.
			foreach (CommandOutputTable table in mOutputTables)
			{
				table.Update(mProjectArchive, mTableOutputData);
			}
			foreach (CommandOutputTableGraphic graphic in mOutputTableGraphics)
			{
				graphic.Update(mProjectArchive, mGraphicOutputData);
			}
			try
			{
				// A failed save is swallowed, so the next run reads the old list and treats the
				// affected tables as changed.
				CommandOutputSettings.WriteXmlFromDataTable(mTableOutputData, mProjectArchive, mOutputListFileName);
				CommandOutputSettings.WriteXmlFromDataTable(mGraphicOutputData, mProjectArchive, mGraphicListFileName);
			}
			catch
			{ }
		}

		// 一覧の列を作る(ない列だけ追加する)
		private static void ConstructTable(DataTable table, bool withOutputFile)
		{
			// TableNo, TableName and the source file time and size are the fields that difference
			// checks compare against the source file.
			AddColumn(table, "TableNo", typeof(int), false);
			AddColumn(table, "TableName", typeof(string), false);
			AddColumn(table, "SourceFileLastWriteUtc", typeof(DateTime), false);
			AddColumn(table, "SourceFileSize", typeof(long), false);
			if (withOutputFile)
			{
				AddColumn(table, "OutputFileLastWriteUtc", typeof(DateTime), false);
				AddColumn(table, "OutputFileSize", typeof(long), false);
				// 古い一覧にない列は DBNull で読まれ、false として扱われる
				AddColumn(table, "DefinitionSupport", typeof(bool), true);
				AddColumn(table, "EnableMasterEditOnthePrintingTerminalSupport", typeof(bool), true);
			}
			// A unique TableNo keeps at most one row per table number in each list.
			table.Columns["TableNo"].Unique = true;
		}

		private static void AddColumn(DataTable table, string name, Type type, bool allowDBNull)
		{
			if (!table.Columns.Contains(name))
			{
				// Required columns reject DBNull, so a row must have every such field set before
				// it is added to the table.
				DataColumn column = table.Columns.Add(name, type);
				column.AllowDBNull = allowDBNull;
			}
		}
	}
}
