/*
 * Writes the bitmap files of one graphic table into the shared table output directory and records
 * that output for the next difference check. IsNeedToUpdate compares the table's source file with
 * the previous row: name, modification time and size. Output first deletes every file in that
 * directory whose name fits the table's bitmap name pattern, then writes one bitmap per non-empty
 * record and sets IsOutputFileCreated. Update, called later by the collection, copies the source
 * file state into the previous row, or into a new row it adds, only if output happened.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.CommandBuilder
{
	/// <summary>
	/// グラフィックテーブル1つ分のグラフィック(ビットマップ)ファイルの出力情報クラス。
	/// ファイルはテーブルの出力フォルダに、入力装置のビットマップファイル名の書式で登録番号ごとに置きます。
	/// </summary>
	public class CommandOutputTableGraphic
	{
		#region 定数
		/// <summary>入力装置にビットマップファイル名の書式がない場合の書式</summary>
		private const string DefaultBitmapFileNameFormat = "GRP_{0:D4}.BMP";
		#endregion

		#region プライベート変数
		private ProjectTable mProjectTable;
		private string mOutputDirectory;
		private string mCommandDataDirectory;
		/// <summary>
		/// Null when no previous output was recorded; Update replaces it with a new row.
		/// </summary>
		private DataRow mDataRow;
		private bool mDifferenceOnly;
		/// <summary>
		/// Set by Output, or through the property, and read by Update to decide whether to record
		/// this run.
		/// </summary>
		private bool mIsOutputFileCreated;
		#endregion

		#region コンストラクタ
		/// <summary>コンストラクタ</summary>
		/// <param name="projectTable">グラフィックテーブル</param>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="commandDataDirectory">コマンドデータフォルダ</param>
		/// <param name="dataRow">前回出力の情報行(なければnull)</param>
		/// <param name="differenceOnly">差分のみの場合true</param>
		public CommandOutputTableGraphic(ProjectTable projectTable, string outputDirectory, string commandDataDirectory, DataRow dataRow, bool differenceOnly)
		{
			mProjectTable = projectTable;
			mOutputDirectory = outputDirectory;
			mCommandDataDirectory = commandDataDirectory;
			mDataRow = dataRow;
			mDifferenceOnly = differenceOnly;
		}
		#endregion

		#region プロパティ
		/// <summary>グラフィックテーブル</summary>
		public ProjectTable ProjectTable
		{
			get { return mProjectTable; }
		}

		/// <summary>入力装置のグラフィックテーブル情報</summary>
		public InputDeviceGraphicTableInfo GraphicTableInfo
		{
			get
			{
				InputDeviceInfo inputDeviceInfo = mProjectTable.InputDeviceInfo;
				// Without an input device this is null, and the default bitmap name format is
				// used.
				return (inputDeviceInfo == null) ? null : inputDeviceInfo.TableInfo.GetGraphicTable(mProjectTable.No);
			}
		}

		/// <summary>出力が必要な場合true。差分のみでなければ常にtrue、差分のみではテーブルファイルが前回と異なる場合true。</summary>
		public bool IsNeedToUpdate
		{
			get
			{
				// Output is needed without any comparison for a full output, for a first output,
				// for unsaved table changes, or when the table has no file path.
				if (!mDifferenceOnly || mDataRow == null || mProjectTable.IsChanged || string.IsNullOrEmpty(mProjectTable.RelativePath))
				{
					return true;
				}
				try
				{
					ProjectArchiveFileInfo sourceFileInfo = mProjectTable.ProjectFinder.ProjectArchive.GetFileInfo(mProjectTable.RelativePath);
					DateTime sourceFileLastWriteUtc = (DateTime)mDataRow["SourceFileLastWriteUtc"];
					long sourceFileSize = (long)mDataRow["SourceFileSize"];
					// A rename alone triggers output; otherwise IsTheSame compares the file's time
					// (with the argument 2) and size against the stored values. Any failure, such
					// as a missing file or a DBNull field, counts as changed.
					return (mProjectTable.Name != (string)mDataRow["TableName"]) || !sourceFileInfo.IsTheSame(sourceFileLastWriteUtc, 2, sourceFileSize);
				}
				catch
				{
					return true;
				}
			}
		}

		/// <summary>出力ファイルを作成した場合true(Updateで情報行を更新する)</summary>
		public bool IsOutputFileCreated
		{
			get { return mIsOutputFileCreated; }
			set { mIsOutputFileCreated = value; }
		}
		#endregion

		#region Static Methods
		/// <summary>グラフィックファイルの出力ディレクトリ(テーブルの出力ディレクトリ)を取得します。</summary>
		public static string GetTableGraphicOutputDirectory(string outputDirectory, string commandDataDirectory)
		{
			return CommandOutputTable.GetTableOutputDirectory(outputDirectory, commandDataDirectory);
		}

		/// <summary>登録番号のグラフィックファイルのプロジェクト相対パスを取得します。</summary>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="commandDataDirectory">コマンドデータフォルダ</param>
		/// <param name="registrationNo">登録番号</param>
		/// <param name="graphicTableInfo">入力装置のグラフィックテーブル情報</param>
		public static string GetOutputFile(string outputDirectory, string commandDataDirectory, int registrationNo, InputDeviceGraphicTableInfo graphicTableInfo)
		{
			// Example: with the default format and registration number 7 this gives "GRP_0007.BMP"
			// in the table output directory.
			string fileName = string.Format(CultureInfo.InvariantCulture, GetBitmapFileNameFormat(graphicTableInfo), registrationNo);
			return Path.Combine(GetTableGraphicOutputDirectory(outputDirectory, commandDataDirectory), fileName);
		}

		/// <summary>グラフィックファイル名(パスを除く)に照合するパターンを取得します。</summary>
		/// <param name="graphicTableInfo">入力装置のグラフィックテーブル情報</param>
		public static string GetTableGraphicFileNameRegularExpression(InputDeviceGraphicTableInfo graphicTableInfo)
		{
			string format = GetBitmapFileNameFormat(graphicTableInfo);
			int start = format.IndexOf('{');
			// Looks for '}' only after '{'; Math.Max keeps the start index at 0 when there is no
			// '{'.
			int end = format.IndexOf('}', Math.Max(start, 0));
			if (start < 0 || end < 0)
			{
				// Without a placeholder the pattern matches only the exact file name.
				return "^" + Regex.Escape(format) + "$";
			}
			// Example: "GRP_{0:D4}.BMP" becomes "^GRP_[0-9]+\.BMP$", which matches any number of
			// digits, not only four; only the first placeholder is turned into digits.
			return "^" + Regex.Escape(format.Substring(0, start)) + "[0-9]+" + Regex.Escape(format.Substring(end + 1)) + "$";
		}

		// ビットマップファイル名の書式
		private static string GetBitmapFileNameFormat(InputDeviceGraphicTableInfo graphicTableInfo)
		{
			string format = (graphicTableInfo == null) ? null : graphicTableInfo.OutputBitmapFileName;
			// A null info or an empty format both fall back to the default format.
			return string.IsNullOrEmpty(format) ? DefaultBitmapFileNameFormat : format;
		}
		#endregion

		#region メソッド
		/// <summary>
		/// このテーブルの古いグラフィックファイルを消し、空でないレコードのグラフィックを書き込みます。
		/// </summary>
		/// <param name="projectArchive">プロジェクトアーカイブ</param>
		public void Output(ProjectArchive projectArchive)
		{
			InputDeviceGraphicTableInfo graphicTableInfo = this.GraphicTableInfo;
			string directory = GetTableGraphicOutputDirectory(mOutputDirectory, mCommandDataDirectory);
			// Case is ignored, so "grp_0001.bmp" is deleted as well as "GRP_0001.BMP".
			Regex regex = new Regex(GetTableGraphicFileNameRegularExpression(graphicTableInfo), RegexOptions.IgnoreCase);
			// Deleting before writing removes the files of records that have become empty since
			// the last output; subfolders are left alone.
			foreach (string file in projectArchive.GetFiles(directory, SearchOption.TopDirectoryOnly))
			{
				if (regex.IsMatch(Path.GetFileName(file)))
				{
					projectArchive.RemoveFile(file);
				}
			}

			// If the table is not a GraphicTable, old files are still deleted and nothing is
			// written.
			GraphicTable graphicTable = mProjectTable.GetTable() as GraphicTable;
			if (graphicTable != null)
			{
				int maxRecordNo = graphicTable.MaxRecordNo;
				// Record numbers run from 0 to MaxRecordNo inclusive.
				for (int recordNo = 0; recordNo <= maxRecordNo; recordNo++)
				{
					GraphicTableRecord record = graphicTable.GetRecord(recordNo);
					if (record.IsEmpty)
					{
						continue;
					}
					// The file name uses the record's registration number, not its position in the
					// table.
					string outputFile = GetOutputFile(mOutputDirectory, mCommandDataDirectory, record.RegistrationNo, graphicTableInfo);
					Stream stream = projectArchive.CreateFile(outputFile);
					try
					{
						new TableGraphicBuilder(record).Save(stream);
					}
					finally
					{
						projectArchive.CloseFile(outputFile);
					}
				}
			}
			// Set even when no record was written, so Update still records the source state.
			mIsOutputFileCreated = true;
		}

		/// <summary>出力した場合、グラフィック出力一覧の情報行を更新(なければ追加)します。</summary>
		/// <param name="projectArchive">プロジェクトアーカイブ</param>
		/// <param name="table">グラフィック出力一覧のテーブル</param>
		public void Update(ProjectArchive projectArchive, DataTable table)
		{
			// Without output this run, the previous row is left as it was.
			if (!mIsOutputFileCreated)
			{
				return;
			}
			DateTime sourceFileLastWriteUtc;
			long sourceFileSize;
			try
			{
				ProjectArchiveFileInfo sourceFileInfo = projectArchive.GetFileInfo(mProjectTable.RelativePath);
				sourceFileLastWriteUtc = sourceFileInfo.LastModifiedUtc;
				sourceFileSize = sourceFileInfo.Length;
			}
			catch
			{
				// When the source file cannot be read, the current time and a size of 0 are stored
				// so the row can still be filled.
				sourceFileLastWriteUtc = DateTime.UtcNow;
				sourceFileSize = 0;
			}
			// Only a new row needs TableNo, the unique key; an existing row keeps its number.
			bool isNewRow = (mDataRow == null);
			if (isNewRow)
			{
				mDataRow = table.NewRow();
				mDataRow["TableNo"] = mProjectTable.No;
			}
			mDataRow["TableName"] = mProjectTable.Name;
			mDataRow["SourceFileLastWriteUtc"] = sourceFileLastWriteUtc;
			mDataRow["SourceFileSize"] = sourceFileSize;
			if (isNewRow)
			{
				// The row is added only after every required column is set, since those columns
				// reject DBNull.
				table.Rows.Add(mDataRow);
			}
		}
		#endregion
	}
}
