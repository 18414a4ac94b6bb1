/*
 * Writes one currency symbol's definition file and its font bitmaps into a project archive, and
 * decides whether that output must be made again. The constructor creates one font output object
 * for each font info of the item. Output writes those bitmaps first, hands the ones actually
 * written to CurrencySymbolBuilder, and saves the definition file. IsNeedToUpdate compares the
 * item name and the output file with the row recorded by the previous run. Output must come before
 * Update, because Update records the file's time and size only once the created flag is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using DalleTro.Elements;
using DalleTro.Files;

namespace DalleTro.CommandBuilder
{
	/// <summary>通貨符号1つ分の定義ファイルの出力情報クラス</summary>
	public class CommandOutputCurrencySymbol
	{
		/// <summary>通貨符号のフォルダ名</summary>
		private const string CurrencySymbolDirectoryName = "CUR";
		/// <summary>通貨符号定義ファイル名の形式</summary>
		private const string CurrencySymbolFileNameFormat = "CUR_{0:D2}.DAT";

		private ProjectArchive mProjectArchive;
		private int mNo;
		private CurrencySymbolItem mItem;
		private string mOutputDirectory;
		private string mCommandDataDirectory;
		/// <summary>
		/// Row for this symbol number from the previous run's list, or null when there was none;
		/// Update fills it in and adds it to the table when it is new.
		/// </summary>
		private DataRow mDataRow;
		private bool mDifferenceOnly;
		/// <summary>
		/// Set by Output after a successful save; the setter lets callers mark the file as created
		/// without calling Output.
		/// </summary>
		private bool mIsOutputFileCreated;
		private List<CommandOutputCurrencySymbolFont> mOutputCurrencySymbolFonts;

		/// <summary>コンストラクタ</summary>
		/// <param name="projectArchive">プロジェクトアーカイブ</param>
		/// <param name="no">通貨符号番号(1～)</param>
		/// <param name="item">通貨符号</param>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="commandDataDirectory">コマンドデータフォルダ</param>
		/// <param name="dataRow">前回出力の情報行(なければnull)</param>
		/// <param name="differenceOnly">差分のみの場合true</param>
		public CommandOutputCurrencySymbol(ProjectArchive projectArchive, int no, CurrencySymbolItem item, string outputDirectory, string commandDataDirectory, DataRow dataRow, bool differenceOnly)
		{
			mProjectArchive = projectArchive;
			mNo = no;
			mItem = item;
			mOutputDirectory = outputDirectory;
			mCommandDataDirectory = commandDataDirectory;
			mDataRow = dataRow;
			mDifferenceOnly = differenceOnly;
			mOutputCurrencySymbolFonts = new List<CommandOutputCurrencySymbolFont>();
			// Font entries keep the order of item.FontInfos, and the written fonts reach the
			// builder in that same order.
			foreach (CurrencySymbolFontInfo fontInfo in item.FontInfos)
			{
				mOutputCurrencySymbolFonts.Add(new CommandOutputCurrencySymbolFont(no, fontInfo, outputDirectory, commandDataDirectory));
			}
		}

		/// <summary>通貨符号番号</summary>
		public int No
		{
			get { return mNo; }
		}

		/// <summary>通貨符号</summary>
		public CurrencySymbolItem Item
		{
			get { return mItem; }
		}

		/// <summary>通貨符号のフォントの出力情報</summary>
		public IList<CommandOutputCurrencySymbolFont> OutputCurrencySymbolFonts
		{
			get { return mOutputCurrencySymbolFonts.AsReadOnly(); }
		}

		/// <summary>出力ファイルのプロジェクト相対パス</summary>
		public string OutputFile
		{
			get { return GetOutputFilePathName(mOutputDirectory, mCommandDataDirectory, mNo); }
		}

		/// <summary>出力が必要な場合true。差分のみでは、名前が変わったか出力ファイルが前回と異なる場合true。</summary>
		public bool IsNeedToUpdate
		{
			get
			{
				// A full run, or a symbol with no recorded row, always needs output.
				if (!mDifferenceOnly || mDataRow == null)
				{
					return true;
				}
				try
				{
					ProjectArchiveFileInfo outputFileInfo = mProjectArchive.GetFileInfo(OutputFile);
					// Any exception in this block lands in the catch, such as casting a DBNull
					// cell or failing to read the file info, so anything that cannot be compared
					// counts as changed.
					return (mItem.Name != (string)mDataRow["Name"])
						|| !outputFileInfo.IsTheSame((DateTime)mDataRow["OutputFileLastWriteUtc"], 2, (long)mDataRow["OutputFileSize"]);
				}
				catch
				{
					return true;
				}
			}
		}

		/// <summary>出力ファイルを作成した場合true</summary>
		public bool IsOutputFileCreated
		{
			get { return mIsOutputFileCreated; }
			set { mIsOutputFileCreated = value; }
		}

		/// <summary>通貨符号の出力ディレクトリを取得します。</summary>
		public static string GetCurrencySymbolOutputDirectory(string outputDirectory, string commandDataDirectory)
		{
			return Path.Combine(Path.Combine(outputDirectory, commandDataDirectory), CurrencySymbolDirectoryName);
		}

		/// <summary>通貨符号定義ファイルのプロジェクト相対パスを取得します。</summary>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="commandDataDirectory">コマンドデータフォルダ</param>
		/// <param name="no">通貨符号番号</param>
		public static string GetOutputFilePathName(string outputDirectory, string commandDataDirectory, int no)
		{
			// D2 is a minimum width: no 3 gives CUR_03.DAT and no 123 gives CUR_123.DAT. With
			// output directory OUT and command data folder CMD, the path is OUT, CMD, CUR and
			// CUR_03.DAT joined by the path separator.
			string fileName = string.Format(CultureInfo.InvariantCulture, CurrencySymbolFileNameFormat, no);
			return Path.Combine(GetCurrencySymbolOutputDirectory(outputDirectory, commandDataDirectory), fileName);
		}

		/// <summary>
		/// フォントのビットマップと、それを載せた通貨符号定義ファイルをアーカイブに書き込みます。
		/// </summary>
		public void Output()
		{
			List<CurrencySymbolFontData> fontDatas = new List<CurrencySymbolFontData>();
			foreach (CommandOutputCurrencySymbolFont font in mOutputCurrencySymbolFonts)
			{
				// Fonts without a bitmap are skipped, so the definition file lists only the
				// bitmaps written in this call.
				if (font.Output(mProjectArchive))
				{
					fontDatas.Add(font.FontData);
				}
			}
			CurrencySymbolBuilder builder = new CurrencySymbolBuilder(mNo, mItem, fontDatas);
			string outputFile = OutputFile;
			Stream stream = mProjectArchive.CreateFile(outputFile);
			try
			{
				builder.Save(stream);
			}
			finally
			{
				// CloseFile runs even when Save throws; in that case the created flag below stays
				// false and the exception propagates.
				mProjectArchive.CloseFile(outputFile);
			}
			mIsOutputFileCreated = true;
		}

		/// <summary>出力した場合、通貨符号出力一覧の情報行を更新(なければ追加)します。</summary>
		public void Update(ProjectArchive projectArchive, DataTable table)
		{
			// A symbol not written in this run keeps its previous row unchanged.
			if (!mIsOutputFileCreated)
			{
				return;
			}
			DateTime outputFileLastWriteUtc;
			long outputFileSize;
			try
			{
				ProjectArchiveFileInfo outputFileInfo = projectArchive.GetFileInfo(OutputFile);
				outputFileLastWriteUtc = outputFileInfo.LastModifiedUtc;
				outputFileSize = outputFileInfo.Length;
			}
			catch
			{
				// When the output file cannot be measured, the row records the default time and a
				// size of zero.
				outputFileLastWriteUtc = default(DateTime);
				outputFileSize = 0;
			}
			bool isNewRow = (mDataRow == null);
			if (isNewRow)
			{
				mDataRow = table.NewRow();
				// The number is written only into a new row, because an existing row already
				// carries it; the No column is unique.
				mDataRow["No"] = mNo;
			}
			mDataRow["Name"] = mItem.Name;
			mDataRow["OutputFileLastWriteUtc"] = outputFileLastWriteUtc;
			mDataRow["OutputFileSize"] = outputFileSize;
			if (isNewRow)
			{
				// The row joins the table only after every column has been filled.
				table.Rows.Add(mDataRow);
			}
		}
	}
}
