/*
 * Keeps track of which embedded OpenType fonts have been written under a command output directory,
 * and saves per-font metadata in a DataTable that is stored as an XML list next to that output.
 * The constructor builds the table's typed schema and then loads the previous list.
 * SetEmbeddedFonts must run before Update. It either prunes rows and files for fonts that are
 * gone, or wipes every row and the whole font output directory, and then creates one
 * CommandOutputEmbeddedFont per font, paired with that font's stored row. Update hands the shared
 * table to each of those fonts and writes the table back to the list file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;

using DalleTro.Files;
using DalleTro.FontInfo;
using DalleTro.PrinterInfos;

namespace DalleTro.CommandBuilder
{
    /// <summary>
    /// コマンド出力設定時の作成フォントコレクションクラス
    /// </summary>
    public class CommandOutputEmbeddedFontCollection
    {
        /// <summary>
        /// テーブル名
        /// </summary>
        public const string TableName = "OutputFontList";
        /// <summary>
        /// フォント出力情報ファイル名
        /// </summary>
        public const string FontListFileName = "OutputFontList.xml";
        /// <summary>
        /// フォント番号のコラム名
        /// </summary>
        public const string ColumnNameFontNo = "FontNo";
        /// <summary>
        /// 出力元ファイルパスのコラム名
        /// </summary>
        public const string ColumnNameSourceFilePath = "SourceFilePath";
        /// <summary>
        /// フォントインデックスのコラム名
        /// </summary>
        public const string ColumnNameFontIndex = "FontIndex";
        /// <summary>
        /// 出力元ファイルのタイムスタンプのコラム名
        /// </summary>
        public const string ColumnNameSourceFileLastWriteUtc = "SourceFileLastWriteUtc";
        /// <summary>
        /// 出力元ファイルのサイズのコラム名
        /// </summary>
        public const string ColumnNameSourceFileSize = "SourceFileSize";
        /// <summary>
        /// 出力ファイルのタイムスタンプのコラム名
        /// </summary>
        public const string ColumnNameOutputFileLastWriteUtc = "OutputFileLastWriteUtc";
        /// <summary>
        /// 出力ファイルのサイズのコラム名
        /// </summary>
        public const string ColumnNameOutputFileSize = "OutputFileSize";

        private ProjectArchive mProjectArchive;
        private string mOutputDirectory;
        private DeviceInfo mDeviceInfo;
        /// <summary>
        /// When true, and a font collection is given, SetEmbeddedFonts keeps the rows and files of
        /// fonts that are still present instead of clearing everything.
        /// </summary>
        private bool mDifferenceOnly;
        private string mOutputListFileName;
        /// <summary>
        /// Holds the rows of font numbers output earlier; passed to every CommandOutputEmbeddedFont
        /// in Update and saved afterwards.
        /// </summary>
        private DataTable mFontOutputData;
        /// <summary>
        /// Rebuilt on every SetEmbeddedFonts call, so it mirrors only the most recent font
        /// collection.
        /// </summary>
        private List<CommandOutputEmbeddedFont> mOutputEmbeddedFonts;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="projectArchive">プロジェクトアーカイブ</param>
        /// <param name="outputDirectory">出力先ディレクトリ</param>
        /// <param name="deviceInfo">出力先デバイス情報</param>
        /// <param name="differenceOnly">包含差分出力のみ</param>
        public CommandOutputEmbeddedFontCollection(ProjectArchive projectArchive, string outputDirectory, DeviceInfo deviceInfo, bool differenceOnly)
        {
            mProjectArchive = projectArchive;
            mOutputDirectory = outputDirectory;
            mDeviceInfo = deviceInfo;
            mDifferenceOnly = differenceOnly;
            // The list file sits directly in the output directory, e.g. "C:\out" gives
            // "C:\out\OutputFontList.xml".
            mOutputListFileName = Path.Combine(outputDirectory, FontListFileName);

            // 出力フォントのデータを読み込む
            mFontOutputData = new DataTable(TableName);
            // Invariant culture, so comparisons and the Select filter built in AddOutputFont do
            // not depend on the user's regional settings.
            mFontOutputData.Locale = CultureInfo.InvariantCulture;

            // The schema is built before reading; ConstructTable adds only the columns that are
            // still missing.
            ConstructTable();

            // Any exception while reading the list is caught and ignored, so construction still
            // succeeds when no list can be read.
            try
            {
                CommandOutputSettings.ReadXmlToDataTable(mFontOutputData, projectArchive, mOutputListFileName);
            }
            catch
            {
            }

            // 出力フォントコレクションを構築
            mOutputEmbeddedFonts = new List<CommandOutputEmbeddedFont>();
        }

        /// <summary>
        /// 出力フォントコレクションを取得
        /// </summary>
        public IList<CommandOutputEmbeddedFont> OutputEmbeddedFonts => mOutputEmbeddedFonts.AsReadOnly();

        /// <summary>
        /// インプットデバイス情報を取得
        /// </summary>
        protected InputDeviceInfo InputDeviceInfo => mDeviceInfo?.InputDeviceInfo;

        /// <summary>
        /// 埋め込み OpenType フォントコレクションによって出力フォントコレクションを設定する
        /// </summary>
        /// <param name="embeddedFonts">埋め込みフォントコレクション</param>
        public void SetEmbeddedFonts(EmbeddedFontCollection embeddedFonts)
        {
            // 出力フォントコレクションを設定する
            if (mDifferenceOnly && (embeddedFonts != null))
            {
                // Difference mode deletes only the output files and rows whose font numbers are
                // absent from embeddedFonts.
                ClearDiffOutputFont(embeddedFonts);
            }
            else
            {
                // Full mode, or a null collection: every row is dropped and the whole font output
                // directory is removed.
                ClearAllOutputFont();
            }

            // Earlier wrappers are discarded so that fonts from a previous call are not updated
            // again.
            mOutputEmbeddedFonts.Clear();

            if (embeddedFonts != null)
            {
                // アウトプットフォント設定
                int fontNo;
                foreach (OpenTypeFontInfo embeddedFont in embeddedFonts)
                {
                    fontNo = embeddedFonts.GetFontNo(embeddedFont);
                    // Each font is paired with its stored row, if there is exactly one. Reading
                    // CommandDataDirectory requires device info with a non-null InputDeviceInfo;
                    // otherwise a NullReferenceException is thrown.
                    AddOutputFont(fontNo, embeddedFont, mOutputDirectory, InputDeviceInfo.CommandDataDirectory, true);
                }
            }
        }

        /// <summary>
        /// コマンド構造体出力フオント情報を更新する
        /// </summary>
        public void Update()
        {
            // Each font updates itself against the shared table. If SetEmbeddedFonts has not run,
            // the list is empty and only the table is written.
            foreach (CommandOutputEmbeddedFont embeddedFont in mOutputEmbeddedFonts)
            {
                embeddedFont.Update(mProjectArchive, mFontOutputData);
            }

            try
            {
                // Write failures are caught and ignored, so Update does not throw when the list
                // cannot be saved.
                CommandOutputSettings.WriteXmlFromDataTable(mFontOutputData, mProjectArchive, mOutputListFileName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// OpenTypeフォントを出力するディレクトリを削除する
        /// </summary>
        public void RemoveOutputDirectory()
        {
            // The path comes from CommandOutputEmbeddedFont, so the directory removed here is the
            // one the font files are written to.
            string directory = CommandOutputEmbeddedFont.GetEmbeddedFontOutputDirectory(mOutputDirectory, InputDeviceInfo.CommandDataDirectory);
            mProjectArchive.RemoveDirectory(directory);
        }

        /// <summary>
        /// テーブル作成
        /// </summary>
        protected void ConstructTable()
        {
            // Each of the seven columns is added only if it is absent. All are non-nullable and
            // non-unique, so duplicate FontNo values can exist in a loaded list.
            DataColumnCollection columns = mFontOutputData.Columns;
            if (columns.Contains(ColumnNameFontNo) == false)
            {
                // フォント番号
                DataColumn column = columns.Add(ColumnNameFontNo);
                column.AllowDBNull = false;
                column.DataType = typeof(int);
                column.Unique = false;
            }
            if (columns.Contains(ColumnNameSourceFilePath) == false)
            {
                // 出力するフォントファイルへのパス
                DataColumn column = columns.Add(ColumnNameSourceFilePath);
                column.AllowDBNull = false;
                column.DataType = typeof(string);
                column.Unique = false;
            }
            if (columns.Contains(ColumnNameFontIndex) == false)
            {
                // 出力するフォントのインデックス
                DataColumn column = columns.Add(ColumnNameFontIndex);
                column.AllowDBNull = false;
                column.DataType = typeof(int);
                column.Unique = false;
            }
            if (columns.Contains(ColumnNameSourceFileLastWriteUtc) == false)
            {
                // 出力するフォントファイルの最終書き込みタイムスタンプ
                DataColumn column = columns.Add(ColumnNameSourceFileLastWriteUtc);
                column.AllowDBNull = false;
                column.DataType = typeof(DateTime);
                column.Unique = false;
            }
            if (columns.Contains(ColumnNameSourceFileSize) == false)
            {
                // 出力するフォントファイルのサイズ
                DataColumn column = columns.Add(ColumnNameSourceFileSize);
                column.AllowDBNull = false;
                column.DataType = typeof(long);
                column.Unique = false;
            }
            if (columns.Contains(ColumnNameOutputFileLastWriteUtc) == false)
            {
                // 出力されたフォントファイルの最終書き込みタイムスタンプ
                DataColumn column = columns.Add(ColumnNameOutputFileLastWriteUtc);
                column.AllowDBNull = false;
                column.DataType = typeof(DateTime);
                column.Unique = false;
            }
            if (columns.Contains(ColumnNameOutputFileSize) == false)
            {
                // 出力されたフォントファイルのサイズ
                DataColumn column = columns.Add(ColumnNameOutputFileSize);
                column.AllowDBNull = false;
                column.DataType = typeof(long);
                column.Unique = false;
            }
        }

        /// <summary>
        /// 埋め込みフォント出力情報の差分更新
        /// </summary>
        /// <param name="embeddedFonts">埋め込みOpenTypeフォントコレクション</param>
        private void ClearDiffOutputFont(EmbeddedFontCollection embeddedFonts)
        {
            // Rows to drop are collected first because removing from Rows while it is being
            // enumerated would break the enumeration.
            List<DataRow> removeDataRow = new List<DataRow>();
            Dictionary<int, OpenTypeFontInfo> dicFonts = new Dictionary<int, OpenTypeFontInfo>();

            int fontNo;
            foreach (OpenTypeFontInfo embeddedFont in embeddedFonts)
            {
                fontNo = embeddedFonts.GetFontNo(embeddedFont);
                // The indexer is used so that a repeated font number keeps the last font instead
                // of throwing.
                dicFonts[fontNo] = embeddedFont;
            }

            InputDeviceInfo deviceInfo = InputDeviceInfo;

            string fileName;
            // Example: stored rows 1, 2, 3 and a new collection of 1 and 3 remove the output file
            // for 2 and drop row 2.
            foreach (DataRow dataRow in mFontOutputData.Rows)
            {
                // The try is per row: a row whose FontNo cannot be cast to int, or whose file
                // removal throws, is kept, and the remaining rows are still checked.
                try
                {
                    fontNo = (int)dataRow[ColumnNameFontNo];

                    if (dicFonts.ContainsKey(fontNo) == false)
                    {
                        // 埋め込みフォント一覧にない
                        fileName = CommandOutputEmbeddedFont.GetOutputFilePathName(mOutputDirectory, deviceInfo.CommandDataDirectory, fontNo);
                        mProjectArchive.RemoveFile(fileName);
                        removeDataRow.Add(dataRow);
                    }
                }
                catch
                {
                }
            }

            DataRowCollection rows = mFontOutputData.Rows;
            foreach (DataRow dataRow in removeDataRow)
            {
                rows.Remove(dataRow);
            }
        }

        /// <summary>
        /// 埋め込みフォント情報の全て初期化
        /// </summary>
        private void ClearAllOutputFont()
        {
            // 出力フォント一覧のデータをクリア
            mFontOutputData.Rows.Clear();

            // コマンド構造体出力フォント全削除
            RemoveOutputDirectory();
        }

        /// <summary>
        /// 出力フォントコレクションに出力フォント情報の追加
        /// </summary>
        /// <param name="fontNo">フォント番号</param>
        /// <param name="embeddedFont">OpenTypeフォント情報</param>
        /// <param name="outputDirectory">出力先ディレクトリ</param>
        /// <param name="commandDataDirectory">出力先バイナリサブディレクトリ</param>
        /// <param name="differenceOnly">差分更新フラグ</param>
        private void AddOutputFont(int fontNo, OpenTypeFontInfo embeddedFont, string outputDirectory, string commandDataDirectory, bool differenceOnly)
        {
            CultureInfo cultureInfo = CultureInfo.InvariantCulture;
            DataRow dataRow;
            string strFontNo = fontNo.ToString(cultureInfo);
            // Builds a filter such as "FontNo = 5", with the number formatted invariantly.
            string format = ColumnNameFontNo + " = {0}";
            string strSelect = string.Format(cultureInfo, format, strFontNo);
            DataRow[] dataRows = mFontOutputData.Select(strSelect);
            // Only a single match is reused; zero or several matches give null, so the wrapper
            // starts without a prior record.
            if (dataRows.Length == 1)
            {
                dataRow = dataRows[0];
            }
            else
            {
                dataRow = null;
            }
            CommandOutputEmbeddedFont outputFont = new CommandOutputEmbeddedFont(fontNo, embeddedFont, outputDirectory, commandDataDirectory, dataRow, differenceOnly);
            mOutputEmbeddedFonts.Add(outputFont);
        }
    }
}
