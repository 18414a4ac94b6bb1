/*
 * Decides where one layout's command output file goes and whether it must be rebuilt. The path is
 * built from the output directory, the command data folder, FMT or PRE depending on the
 * preset-table flag, a group folder for each 100 layout numbers, and a DAT or XML name chosen by
 * the input device's output format. In difference-only runs, IsNeedToUpdate compares the layout's
 * name, group, source file, boolean setting columns and existing output file with the row recorded
 * by the previous run. Update writes the current values into that row once the caller has set
 * IsOutputFileCreated, so the next run compares against them. Static members map file names back
 * to layout numbers and build patterns for matching output paths.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.CommandBuilder
{
    /// <summary>
    /// レイアウト1件分のコマンド出力ファイル情報クラス。
    /// 出力ファイルは「コマンドデータフォルダ\FMT(プリセットはPRE)\FMT_nn\FMT_nnnn.DAT(XML)」で、
    /// 100レイアウトごとのフォルダに分かれます。
    /// </summary>
    public class CommandOutputLayout
    {
        #region 定数
        /// <summary>レイアウトのフォルダ名</summary>
        private const string LayoutDirectoryName = "FMT";
        /// <summary>プリセットレイアウトのフォルダ名(プリセットテーブルのファイルも置く)</summary>
        private const string PresetLayoutDirectoryName = "PRE";
        /// <summary>100レイアウトごとのフォルダ名</summary>
        private const string LayoutGroupDirectoryNameFormat = "FMT_{0:D2}";
        /// <summary>フォルダ1つのレイアウト数</summary>
        private const int LayoutCountForEachDirectory = 100;
        /// <summary>
        /// Preset table projects use the same names with a leading P, so FMT and PFMT files can be
        /// told apart by name alone.
        /// </summary>
        private const string FormatBinaryFileNameFormat = "FMT_{0:D4}.DAT";
        private const string FormatXmlFileNameFormat = "FMT_{0:D4}.XML";
        private const string PresetFormatBinaryFileNameFormat = "PFMT_{0:D4}.DAT";
        private const string PresetFormatXmlFileNameFormat = "PFMT_{0:D4}.XML";
        /// <summary>ファイル名からレイアウトNo.を取り出すパターン</summary>
        private const string LayoutNoRegularExpression = @"P?FMT_([0-9]+)\.(DAT|XML)$";
        #endregion

        #region プライベート変数
        /// <summary>
        /// Switches the paths to PRE and the PFMT names, and makes the group name empty.
        /// </summary>
        private bool mIsPresetTableProject;
        private ProjectLayout mProjectLayout;
        private string mOutputDirectory;
        private string mCommandDataDirectory;
        /// <summary>
        /// Row from the previous run's layout output list, or null; Update fills it in and adds it
        /// when it is new.
        /// </summary>
        private DataRow mDataRow;
        private bool mDifferenceOnly;
        private bool mIsOutputFileCreated;
        #endregion

        #region コンストラクタ
        /// <summary>コンストラクタ</summary>
        /// <param name="isPresetTableProject">プリセットテーブルプロジェクトの場合true</param>
        /// <param name="projectLayout">出力するレイアウト</param>
        /// <param name="outputDirectory">出力先ディレクトリ</param>
        /// <param name="commandDataDirectory">コマンドデータフォルダ</param>
        /// <param name="dataRow">前回出力の情報行(なければnull)</param>
        /// <param name="differenceOnly">差分のみの場合true</param>
        public CommandOutputLayout(bool isPresetTableProject, ProjectLayout projectLayout, string outputDirectory, string commandDataDirectory, DataRow dataRow, bool differenceOnly)
        {
            mIsPresetTableProject = isPresetTableProject;
            mProjectLayout = projectLayout;
            mOutputDirectory = outputDirectory;
            mCommandDataDirectory = commandDataDirectory;
            mDataRow = dataRow;
            mDifferenceOnly = differenceOnly;
        }
        #endregion

        #region プロパティ
        /// <summary>出力するレイアウト</summary>
        public ProjectLayout ProjectLayout
        {
            get { return mProjectLayout; }
        }

        /// <summary>出力ファイルのプロジェクト相対パス</summary>
        public string OutputFile
        {
            // The layout's current number and format decide the path, so renumbering a layout or
            // switching its format changes which file is checked.
            get { return GetOutputFile(mOutputDirectory, mCommandDataDirectory, mProjectLayout.No, mIsPresetTableProject, IsXml); }
        }

        /// <summary>入力装置のコマンド形式がXMLの場合true</summary>
        protected bool IsXml
        {
            get
            {
                InputDeviceInfo inputDeviceInfo = mProjectLayout.InputDeviceInfo;
                // A layout with no input device counts as binary output.
                return (inputDeviceInfo != null) && (inputDeviceInfo.FormatInfo.OutputFormat == CommandOutputFormatTypes.Xml);
            }
        }

        /// <summary>
        /// 出力ファイルを作り直す必要がある場合true。差分のみでなければ常にtrue。
        /// 差分のみの場合は、レイアウトファイル、出力に関わる設定、出力ファイルのいずれかが前回と異なればtrue。
        /// </summary>
        public bool IsNeedToUpdate
        {
            get
            {
                if (!mDifferenceOnly)
                {
                    return true;
                }
                // The source check comes first and || short-circuits, so the output file info is
                // read only when the sources match.
                return IsSourceFileDifference || IsOutputFileDifference;
            }
        }

        /// <summary>出力ファイルを作成した場合true(Updateで情報行を更新する)</summary>
        public bool IsOutputFileCreated
        {
            get { return mIsOutputFileCreated; }
            set { mIsOutputFileCreated = value; }
        }

        /// <summary>レイアウトファイルや出力に関わる設定に前回との差がある場合true</summary>
        protected bool IsSourceFileDifference
        {
            get
            {
                string sourceRelativePath = mProjectLayout.RelativePath;
                // No recorded row, a layout flagged as changed, or no source path always counts as
                // a difference.
                if (mDataRow == null || mProjectLayout.IsChanged || mProjectLayout.IsContentsChanged || string.IsNullOrEmpty(sourceRelativePath))
                {
                    return true;
                }
                try
                {
                    // Casting a DBNull cell to string, or converting a DBNull bool cell, throws
                    // and falls to the catch, so incomplete rows count as changed.
                    bool difference = ((string)mDataRow[CommandOutputLayoutCollection.ColumnNameLayoutName] != mProjectLayout.Name)
                        || ((string)mDataRow[CommandOutputLayoutCollection.ColumnNameGroupName] != GroupName);
                    // Every bool column of the table is treated as a setting, and a column that
                    // GetSetting does not know is compared with false. Once a difference is found,
                    // || skips the remaining GetSetting calls.
                    foreach (DataColumn column in mDataRow.Table.Columns)
                    {
                        if (column.DataType == typeof(bool))
                        {
                            difference = difference || (Convert.ToBoolean(mDataRow[column]) != GetSetting(column.ColumnName));
                        }
                    }
                    // The recorded source time and size go through IsTheSame with the same
                    // arguments that the output file check uses.
                    ProjectArchiveFileInfo sourceFileInfo = ProjectArchive.GetFileInfo(sourceRelativePath);
                    DateTime sourceFileLastWriteUtc = (DateTime)mDataRow[CommandOutputLayoutCollection.ColumnNameSourceFileLastWriteUtc];
                    long sourceFileSize = (long)mDataRow[CommandOutputLayoutCollection.ColumnNameSourceFileSize];
                    return difference || !sourceFileInfo.IsTheSame(sourceFileLastWriteUtc, 2, sourceFileSize);
                }
                catch
                {
                    return true;
                }
            }
        }

        /// <summary>出力ファイルが前回の出力から変わっている(またはない)場合true</summary>
        protected bool IsOutputFileDifference
        {
            get
            {
                if (mDataRow == null)
                {
                    return true;
                }
                try
                {
                    // The path is recomputed from the current number and format, so a renamed or
                    // reformatted target is compared against the old row and usually differs.
                    ProjectArchiveFileInfo outputFileInfo = ProjectArchive.GetFileInfo(OutputFile);
                    DateTime outputFileLastWriteUtc = (DateTime)mDataRow[CommandOutputLayoutCollection.ColumnNameOutputFileLastWriteUtc];
                    long outputFileSize = (long)mDataRow[CommandOutputLayoutCollection.ColumnNameOutputFileSize];
                    return !outputFileInfo.IsTheSame(outputFileLastWriteUtc, 2, outputFileSize);
                }
                catch
                {
                    return true;
                }
            }
        }

        /// <summary>プロジェクトアーカイブ</summary>
        private ProjectArchive ProjectArchive
        {
            // A layout without a finder makes this throw; the difference checks catch that and
            // report a change.
            get { return mProjectLayout.ProjectFinder.ProjectArchive; }
        }

        /// <summary>レイアウトの属するグループ名(プリセットレイアウトは空文字列)</summary>
        private string GroupName
        {
            get
            {
                ProjectItemFinder finder = mProjectLayout.ProjectFinder;
                // Preset table projects, and layouts without a project or group, record an empty
                // group name. Moving a layout into another group therefore makes it differ from
                // its row.
                ProjectGroup group = (mIsPresetTableProject || finder == null || finder.Project == null) ? null : finder.Project.GetGroup(mProjectLayout);
                return (group == null) ? string.Empty : group.Name;
            }
        }
        #endregion

        #region Static Methods
        /// <summary>プリセットでないレイアウトの出力ファイル名のパターン(プロジェクト相対パスに対して照合)</summary>
        public static string FormatBinaryFileNameRegularExpression
        {
            // Matches FMT_, digits and .DAT as the last element of a path; XML output names are
            // not covered by this pattern.
            get { return GetFileNameRegularExpression(FormatBinaryFileNameFormat); }
        }

        /// <summary>プリセットレイアウトの出力ファイル名のパターン(プロジェクト相対パスに対して照合)</summary>
        public static string PresetFormatBinaryFileNameRegularExpression
        {
            get { return GetFileNameRegularExpression(PresetFormatBinaryFileNameFormat); }
        }

        /// <summary>レイアウトの出力ディレクトリを取得します。</summary>
        /// <param name="outputDirectory">出力先ディレクトリ</param>
        /// <param name="commandDataDirectory">コマンドデータフォルダ</param>
        /// <param name="isPresetTableProject">プリセットテーブルプロジェクトの場合true</param>
        public static string GetLayoutOutputDirectory(string outputDirectory, string commandDataDirectory, bool isPresetTableProject)
        {
            string commandDirectory = Path.Combine(outputDirectory, commandDataDirectory);
            return Path.Combine(commandDirectory, isPresetTableProject ? PresetLayoutDirectoryName : LayoutDirectoryName);
        }

        /// <summary>レイアウトの出力ファイルのプロジェクト相対パスを取得します。</summary>
        /// <param name="outputDirectory">出力先ディレクトリ</param>
        /// <param name="commandDataDirectory">コマンドデータフォルダ</param>
        /// <param name="layoutNo">レイアウトNo.</param>
        /// <param name="isPresetTableProject">プリセットテーブルプロジェクトの場合true</param>
        /// <param name="isXml">XML形式の場合true</param>
        public static string GetOutputFile(string outputDirectory, string commandDataDirectory, int layoutNo, bool isPresetTableProject, bool isXml)
        {
            string layoutDirectory = GetLayoutOutputDirectory(outputDirectory, commandDataDirectory, isPresetTableProject);
            // Integer division picks the group folder: layout 5 goes to FMT_00 as FMT_0005.DAT,
            // and layout 1234 goes to FMT_12 as FMT_1234.DAT, or as PFMT_1234.DAT under PRE in a
            // preset project. D2 and D4 are minimum widths, so layout 12345 gives FMT_123 and
            // FMT_12345.DAT.
            string groupDirectory = string.Format(CultureInfo.InvariantCulture, LayoutGroupDirectoryNameFormat, layoutNo / LayoutCountForEachDirectory);
            string format;
            if (isPresetTableProject)
            {
                format = isXml ? PresetFormatXmlFileNameFormat : PresetFormatBinaryFileNameFormat;
            }
            else
            {
                format = isXml ? FormatXmlFileNameFormat : FormatBinaryFileNameFormat;
            }
            string fileName = string.Format(CultureInfo.InvariantCulture, format, layoutNo);
            return Path.Combine(Path.Combine(layoutDirectory, groupDirectory), fileName);
        }

        /// <summary>出力ファイル名からレイアウトNo.を取得します。取得できない場合は-1。</summary>
        /// <param name="outputFile">出力ファイルのパス</param>
        public static int GetLayoutNo(string outputFile)
        {
            // Only the file name is matched, and case is ignored, so fmt_0042.xml and
            // PFMT_0042.DAT both give 42. The pattern is not anchored at the start, so any name
            // that ends with such a part also matches.
            Match match = Regex.Match(Path.GetFileName(outputFile ?? string.Empty), LayoutNoRegularExpression, RegexOptions.IgnoreCase);
            int layoutNo;
            // NumberStyles.None allows digits only. A number too large for int fails TryParse and
            // gives -1, as does a null path or a name that does not match.
            if (match.Success && int.TryParse(match.Groups[1].Value, NumberStyles.None, CultureInfo.InvariantCulture, out layoutNo))
            {
                return layoutNo;
            }
            return -1;
        }

        // ファイル名の書式から、パスの最後の要素として照合するパターンを作る(FMT_{0:D4}.DAT → (^|[\\/])FMT_[0-9]+\.DAT$)
        private static string GetFileNameRegularExpression(string fileNameFormat)
        {
            // The format must contain a placeholder; only the text before the first { and after
            // the first } is kept, and it is escaped.
            int start = fileNameFormat.IndexOf('{');
            int end = fileNameFormat.IndexOf('}');
            string head = Regex.Escape(fileNameFormat.Substring(0, start));
            string tail = Regex.Escape(fileNameFormat.Substring(end + 1));
            // Requiring the start of the string or a separator before the head keeps the FMT
            // pattern from matching PFMT_0001.DAT, where P comes before FMT.
            return @"(^|[\\/])" + head + "[0-9]+" + tail + "$";
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 出力ファイルを作成した場合、レイアウト出力一覧の情報行を現在の情報で更新(なければ追加)します。
        /// </summary>
        /// <param name="projectArchive">プロジェクトアーカイブ</param>
        /// <param name="table">レイアウト出力一覧のテーブル</param>
        public void Update(ProjectArchive projectArchive, DataTable table)
        {
            // A layout not written in this run keeps its old row, so the recorded values still
            // describe its previous output.
            if (!mIsOutputFileCreated)
            {
                return;
            }

            DateTime sourceFileLastWriteUtc;
            long sourceFileSize;
            string sourceRelativePath = mProjectLayout.RelativePath;
            try
            {
                // Update measures through the archive passed in, while the difference checks use
                // the archive reached through the layout's finder.
                ProjectArchiveFileInfo sourceFileInfo = projectArchive.GetFileInfo(sourceRelativePath);
                sourceFileLastWriteUtc = sourceFileInfo.LastModifiedUtc;
                sourceFileSize = sourceFileInfo.Length;
            }
            catch
            {
                // 測れないレイアウトファイルは次回必ず差分ありとなる値にする
                sourceFileLastWriteUtc = DateTime.UtcNow;
                sourceFileSize = 0;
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
                // An output file that cannot be measured is recorded with the default time and a
                // size of zero.
                outputFileLastWriteUtc = default(DateTime);
                outputFileSize = 0;
            }

            bool isNewRow = (mDataRow == null);
            if (isNewRow)
            {
                mDataRow = table.NewRow();
            }
            // Every column is rewritten, including the layout number, so an existing row follows
            // the layout's current number and name.
            mDataRow[CommandOutputLayoutCollection.ColumnNameLayoutNo] = mProjectLayout.No;
            mDataRow[CommandOutputLayoutCollection.ColumnNameLayoutName] = mProjectLayout.Name;
            mDataRow[CommandOutputLayoutCollection.ColumnNameGroupName] = GroupName;
            mDataRow[CommandOutputLayoutCollection.ColumnNameSourceFileLastWriteUtc] = sourceFileLastWriteUtc;
            mDataRow[CommandOutputLayoutCollection.ColumnNameSourceFileSize] = sourceFileSize;
            mDataRow[CommandOutputLayoutCollection.ColumnNameOutputFileLastWriteUtc] = outputFileLastWriteUtc;
            mDataRow[CommandOutputLayoutCollection.ColumnNameOutputFileSize] = outputFileSize;
            // Each bool column stores the current setting that IsSourceFileDifference compares
            // next time; a table with no such columns records no settings.
            foreach (DataColumn column in table.Columns)
            {
                if (column.DataType == typeof(bool))
                {
                    mDataRow[column.ColumnName] = GetSetting(column.ColumnName);
                }
            }
            if (isNewRow)
            {
                // The row joins the table only after all of its columns are filled.
                table.Rows.Add(mDataRow);
            }
        }

        // 出力内容に関わるプロジェクト・入力装置の設定(レイアウト出力一覧の真偽値の列)の現在値
        private bool GetSetting(string columnName)
        {
            ProjectItemFinder finder = mProjectLayout.ProjectFinder;
            InputDeviceInfo inputDeviceInfo = mProjectLayout.InputDeviceInfo;
            switch (columnName)
            {
                case CommandOutputLayoutCollection.ColumnNamePrintHistoryOutput:
                    // Project-level settings read as false when the layout has no finder.
                    return (finder != null) && finder.PrintHistoryOutput;
                case CommandOutputLayoutCollection.ColumnNameDateTimeAdditionalDayAsOrdinal:
                    return (finder != null) && finder.DateTimeAdditionalDayAsOrdinal;
                case CommandOutputLayoutCollection.ColumnNameUseContainerMaster:
                    // Container master counts only when the setting is available and also turned
                    // on.
                    return (finder != null) && finder.IsEnableSettingContainMaster && finder.UseContainerMasterTable;
                case CommandOutputLayoutCollection.ColumnNameJoinUserDefinitionSupport:
                    return (inputDeviceInfo != null) && inputDeviceInfo.FormatInfo.JoinUserDefinitionSupport;
                case CommandOutputLayoutCollection.ColumnNameStoreNameTableDefinitionSupport:
                    {
                        // A missing input device or a missing store-name user table reads as
                        // false.
                        InputDeviceUserTableInfo storeNameTable = (inputDeviceInfo == null) ? null : inputDeviceInfo.TableInfo.GetUserTable(CommandOutputLayoutCollection.NoStoreNameTable);
                        return (storeNameTable != null) && storeNameTable.IsEnableDefinition;
                    }
                default:
                    // Unknown column names read as false, which matches a stored false in the next
                    // comparison.
                    return false;
            }
        }
        #endregion
    }
}
