/*
 * Describes one embedded font that is written as FNT_nnnn.ttf in <output>/<command data
 * folder>/TTF. It decides whether that file must be written again by comparing the source font
 * file and the output file with values stored in a DataRow of a header table. When difference-only
 * mode is off, IsNeedToUpdate is always true. Otherwise a missing row, or any change in source
 * path, font index, time or size, or in output time or size, makes it true. Update writes the
 * current values back into the row, adding a new row when there was none. It does this only after
 * IsOutputFileCreated has been set.
 */
using System;
using DalleTro.Files;
using System.IO;
using System.Xml.Serialization;
using System.Data;
using System.Globalization;
using DalleTro.FontInfo;

namespace DalleTro.CommandBuilder
{
	/// <summary>埋め込みフォント出力情報クラス</summary>
	public class CommandOutputEmbeddedFont
	{
		/// <summary>内蔵フォント用フォルダ名</summary>
		private const string FontDirectoryName = "TTF";
		/// <summary>埋め込みフォント用ファイル名出力形式</summary>
		private const string FontFileNameFormat = "FNT_{0:D4}.ttf";


		/// <summary>
		/// Used both in the file name and in the row's FontNo column. For example, 7 gives
		/// FNT_0007.ttf.
		/// </summary>
		private int mFontNo;
		private OpenTypeFontInfo mEmbeddedFont;
		private string mOutputDirectory;
		private string mCommandDataDirectory;
		/// <summary>
		/// Null means nothing was recorded for this font. Both difference checks then report true,
		/// and Update creates the row.
		/// </summary>
		private DataRow mDataRow;
		private bool mDifferenceOnly;
		/// <summary>
		/// Starts false, so Update does nothing until this is set to true.
		/// </summary>
		private bool mIsOutputFileCreated;


		/// <summary>コンストラクタ</summary>
		/// <param name="fontNo">フォント番号</param>
		/// <param name="embeddedFont">埋め込みフォント情報</param>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="commandDataDirectory">フォーマット版下のコマンドデータフォルダ</param>
		/// <param name="dataRow">中間コマンドデータのデータ行情報</param>
		/// <param name="differenceOnly">差分のみの場合true</param>
		public CommandOutputEmbeddedFont(int fontNo, OpenTypeFontInfo embeddedFont, string outputDirectory, string commandDataDirectory, DataRow dataRow, bool differenceOnly)
		{
			mFontNo = fontNo;
			mEmbeddedFont = embeddedFont;
			mOutputDirectory = outputDirectory;
			mCommandDataDirectory = commandDataDirectory;
			mDataRow = dataRow;
			mDifferenceOnly = differenceOnly;
		}


		/// <summary>フォント番号を取得</summary>
		public int FontNo
		{
			get { return mFontNo; }
		}

		/// <summary>OpenTypeフォント情報を取得</summary>
		public OpenTypeFontInfo FontInfo
		{
			get { return mEmbeddedFont; }
		}

		/// <summary>出力先ファイルパス名を取得</summary>
		public string OutputFile
		{
			get
			{
				string fileName = GetOutputFilePathName(mOutputDirectory, mCommandDataDirectory, mFontNo);
				return fileName;
			}
		}


		/// <summary>更新が必要な場合はtrue</summary>
		public bool IsNeedToUpdate
		{
			get
			{
				bool isUpdate = false;
				// The second check runs only when the first found no difference. The output file
				// is therefore examined only when the source matches the stored values.
				if (mDifferenceOnly)
				{	// 差分のみの場合
					if (!isUpdate)
						isUpdate = IsSourceFileDifference;

					if (!isUpdate)
						isUpdate = IsOutputFileDifference;
				}
				else
					isUpdate = true;

				return isUpdate;
			}
		}

		/// <summary>出力先ファイルの出力有効の場合 TRUE</summary>
		public bool IsOutputFileCreated
		{
			get { return mIsOutputFileCreated; }
			set { mIsOutputFileCreated = value; }
		}

		/// <summary>Source側のファイルに差分がある場合trueを返す。</summary>
		protected bool IsSourceFileDifference
		{
			get
			{
				bool result;

				if (mDataRow == null)
				{	// 情報が無い場合
					result = true;
				}
				else
				{
					// A null font gives a null path. File.Exists returns false for null, so
					// missing font info falls into the file-missing branch and counts as a
					// difference.
					string filePath = (mEmbeddedFont == null) ? null : mEmbeddedFont.FilePath;
					if (System.IO.File.Exists(filePath))
					{	// ファイルが存在する場合
						// パスとフォントインデックスを確認する。
						result = !string.Equals(mDataRow["SourceFilePath"] as string, filePath, StringComparison.OrdinalIgnoreCase)
							|| Convert.ToString(mDataRow["FontIndex"], CultureInfo.InvariantCulture) != Convert.ToString(mEmbeddedFont.FontIndex, CultureInfo.InvariantCulture);
						// The source path is compared case-insensitively. The font index is
						// compared as invariant-culture strings, so the type stored in the column
						// does not matter. Last-write time is checked next, then size, and each
						// only when everything before it matched.
						System.IO.FileInfo file = new System.IO.FileInfo(filePath);
						if (!result)
						{	// 最終更新日時を確認する。
							// The casts require these columns to hold a DateTime and a long.
							// Update always writes values of those types.
							DateTime dataValue = (DateTime)mDataRow["SourceFileLastWriteUtc"];
							result = (file.LastWriteTimeUtc != dataValue);
						}
						if (!result)
						{	// ファイルサイズを確認する。
							long dataValue = (long)mDataRow["SourceFileSize"];
							result = file.Length != dataValue;
						}
					}
					else
					{	// ファイルが無い場合
						result = true;
					}
				}

				return result;
			}
		}

		/// <summary>Output側のファイルに差分がある場合trueを返す。</summary>
		protected bool IsOutputFileDifference
		{
			get
			{
				bool result;

				if (mDataRow == null)
				{	// 情報が無い場合
					result = true;
				}
				else
				{
					string filePath = OutputFile;
					if (System.IO.File.Exists(filePath))
					{	// ファイルが存在する場合
						// For the output file, existence alone is not a difference. Only a changed
						// last-write time or size counts.
						result = false;
						System.IO.FileInfo file = new System.IO.FileInfo(filePath);
						if (!result)
						{	// 最終更新日時を確認する。
							DateTime dataValue = (DateTime)mDataRow["OutputFileLastWriteUtc"];
							result = (file.LastWriteTimeUtc != dataValue);
						}
						if (!result)
						{	// ファイルサイズを確認する。
							long dataValue = (long)mDataRow["OutputFileSize"];
							result = file.Length != dataValue;
						}
					}
					else
					{	// ファイルが無い場合
						result = true;
					}
				}

				return result;
			}
		}


		/// <summary>出力先ファイルパス名を取得</summary>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="commandDataDirectory">フォーマット版下のコマンドデータフォルダ</param>
		/// <param name="fontNo">フォント番号</param>
		/// <returns>出力先ファイルパス名</returns>
		public static string GetOutputFilePathName(string outputDirectory, string commandDataDirectory, int fontNo)
		{
			string outputDir = GetEmbeddedFontOutputDirectory(outputDirectory, commandDataDirectory);
			// D4 sets a minimum of four digits. 42 becomes FNT_0042.ttf, while 12345 stays
			// FNT_12345.ttf.
			string fileName = string.Format(CultureInfo.InvariantCulture, FontFileNameFormat, fontNo);
			string resultFileName = Path.Combine(outputDir, fileName);
			return resultFileName;
		}

		/// <summary>埋め込みフォントデータのディレクトリを取得する。</summary>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="commandDataDirectory">フォーマット版下のコマンドデータフォルダ</param>
		/// <returns>埋め込みフォントデータのディレクトリ</returns>
		public static string GetEmbeddedFontOutputDirectory(string outputDirectory, string commandDataDirectory)
		{
			// The result is outputDirectory/commandDataDirectory/TTF.
			string commandDataDir = System.IO.Path.Combine(outputDirectory, commandDataDirectory);
			string dir = System.IO.Path.Combine(commandDataDir, FontDirectoryName);
			return dir;
		}


		/// <summary>中間ファイルに書き出す中間コマンドデータを更新する</summary>
		/// <param name="projectArchive">プロジェクトアーカイブ情報</param>
		/// <param name="table">HEADER情報テーブル</param>
		public void Update(ProjectArchive projectArchive, DataTable table)
		{
			// Also skips fonts without font info, since every column written below reads from
			// mEmbeddedFont.
			if (!mIsOutputFileCreated || mEmbeddedFont == null)
			{	// 出力が無効、または内蔵フォントで無い場合
				return;
			}

			// Source側の情報を取得
			DateTime sourceFileLastWrite;
			long sourceFileSize;
			try
			{
				FileInfo file = new FileInfo(mEmbeddedFont.FilePath);
				sourceFileLastWrite = file.LastWriteTimeUtc;
				sourceFileSize = file.Length;
			}
			catch
			{
				// If the source file cannot be read, the current UTC time and a size of 0 are
				// recorded in place of its real values.
				sourceFileLastWrite = DateTime.UtcNow;
				sourceFileSize = 0;
			}

			// Output側の情報を取得
			string fileName = OutputFile;
			DateTime outputFileLastWrite;
			long outputFileSize;
			try
			{
				// Output values come from the project archive's file info, while
				// IsOutputFileDifference reads the file system directly.
				ProjectArchiveFileInfo fileInfo = projectArchive.GetFileInfo(fileName);
				outputFileLastWrite = fileInfo.LastModifiedUtc;
				outputFileSize = fileInfo.Length;
			}
			catch
			{
				// A failed lookup records DateTime.MinValue and a size of 0.
				outputFileLastWrite = new DateTime();
				outputFileSize = 0;
			}

			bool isNewRow;
			if (mDataRow == null)
			{	// 情報無しの場合
				// NewRow gives a detached row that takes the table's columns. It is added to the
				// table only after all its values are set.
				mDataRow = table.NewRow();
				mDataRow["FontNo"] = mFontNo;
				isNewRow = true;
			}
			else
			{
				isNewRow = false;
			}
			mDataRow["SourceFilePath"] = mEmbeddedFont.FilePath;
			mDataRow["FontIndex"] = mEmbeddedFont.FontIndex;
			mDataRow["SourceFileLastWriteUtc"] = sourceFileLastWrite;
			mDataRow["SourceFileSize"] = sourceFileSize;
			mDataRow["OutputFileLastWriteUtc"] = outputFileLastWrite;
			mDataRow["OutputFileSize"] = outputFileSize;
			if (isNewRow)
				table.Rows.Add(mDataRow);
		}
	}
}
