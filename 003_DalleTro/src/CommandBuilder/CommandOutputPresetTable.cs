/*
 * Decides which preset table files to produce for one command output and where they are written.
 * The constructor captures the archive, output directory, output type, preset table and the
 * layouts to output. The IsNeedToOutput properties check the input device behind the preset
 * table's finder, together with the output type. The format properties pick fixed-length,
 * tab-delimited or XML output for each output type. The path properties pass the device's command
 * data directory and the chosen format to public static helpers, which join a layout output
 * directory with fixed file names. Because those helpers are static, callers that only know the
 * directories can compute the same paths.
 */
using System.Collections.Generic;
using System.IO;

using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.CommandBuilder
{
    /// <summary>
    /// プリセットテーブルを出力するためのクラスです。
    /// </summary>
    public class CommandOutputPresetTable
    {
        /// <summary>
        /// プリセットテーブル定義その1のファイル名
        /// </summary>
        private const string PresetTableDefinition1FileName = "PRE_DEF1.DAT";
        /// <summary>
        /// プリセットテーブル定義その2のファイル名
        /// </summary>
        private const string PresetTableDefinition2FileName = "PRE_DEF2.DAT";
        /// <summary>
        /// プリセットテーブルヘッダのファイル名(固定長データ)
        /// </summary>
        private const string PresetTableHeaderFixedLengthFileName = "PRE_HED.DAT";
        /// <summary>
        /// プリセットテーブルヘッダのファイル名(TAB区切り)
        /// </summary>
        private const string PresetTableHeaderTabDelimitedFileName = "PRE_HED.TAB";
        /// <summary>
        /// プリセットテーブルデータのファイル名(固定長データ)
        /// </summary>
        private const string PresetTableDataFixedLengthFileName = "PRE_TBL.DAT";
        /// <summary>
        /// プリセットテーブルデータのファイル名(TAB区切り)
        /// </summary>
        private const string PresetTableDataTabDelimitedFileName = "PRE_TBL.TAB";
        /// <summary>
        /// プリセットテーブルデータのファイル名(XML)
        /// </summary>
        private const string PresetTableDataXmlFileName = "PRESETTABLE.XML";


        /// <summary>
        /// DalleTroライブラリAPIによるアーカイブ操作クラス
        /// </summary>
        private ProjectArchive mProjectArchive;
        /// <summary>
        /// 出力先のディレクトリ
        /// </summary>
        private string mOutputDirectory;
        /// <summary>
        /// プリセットテーブル
        /// </summary>
        private ProjectPresetTable mPresetTable;
        /// <summary>
        /// 出力する画面構成の配列
        /// </summary>
        private List<ProjectPresetLayout> mOutputPresetLayouts;
        /// <summary>
        /// コマンド出力先のタイプ
        /// </summary>
        private CommandOutputTypes mCommandOutputType;

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="projectArchive">DalleTroライブラリAPIによるアーカイブ操作クラス</param>
        /// <param name="outputDirectory">出力先のディレクトリ</param>
        /// <param name="commandOutputType">コマンド出力先</param>
        /// <param name="presetTable">プリセットテーブル</param>
        /// <param name="outputPresetLayouts">出力する画面構成の配列</param>
        public CommandOutputPresetTable(ProjectArchive projectArchive, string outputDirectory, CommandOutputTypes commandOutputType,
            ProjectPresetTable presetTable, IList<ProjectPresetLayout> outputPresetLayouts)
        {
            this.mProjectArchive = projectArchive;
            this.mOutputDirectory = outputDirectory;
            this.mCommandOutputType = commandOutputType;
            this.mPresetTable = presetTable;
            // A null layout list becomes an empty one. A non-null list is copied, so later changes
            // to the caller's list do not reach this object.
            if (outputPresetLayouts == null) {
                this.mOutputPresetLayouts = new List<ProjectPresetLayout>();
            } else {
                this.mOutputPresetLayouts = new List<ProjectPresetLayout>(outputPresetLayouts);
            }
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// プリセットテーブル定義その1を出力するかを示すブール値を取得します。
        /// </summary>
        /// <remarks>入力デバイス情報がない場合、または選択されたコマンド出力先を介した編集をサポートしていない場合は出力しません。</remarks>
        public bool IsNeedToOutputPresetTableDefinition1 {
            get {
                ProjectItemFinder projectFinder;
                InputDeviceInfo inputDeviceInfo;
                bool isEditableOnConsoleThroughCommandOutput;

                // If the preset table, finder or device info is null, the result is false and the
                // output type is not examined.
                projectFinder = this.mPresetTable == null ? null : this.mPresetTable.ProjectFinder;
                inputDeviceInfo = projectFinder == null ? null : projectFinder.InputDeviceInfo;
                if (inputDeviceInfo == null) {
                    isEditableOnConsoleThroughCommandOutput = false;
                }
                else {
                    // Only SD card, USB download and FTP upload can enable the definition files.
                    // Any other type, Archive included, yields false.
                    switch(this.mCommandOutputType) {
                    case CommandOutputTypes.SdCard:
                        //SDカードを介したプリセットテーブルプロジェクト編集をサポートしている時のみ出力対象とする
                        isEditableOnConsoleThroughCommandOutput = inputDeviceInfo.PresetTableInfo.IsEditableOnConsoleThroughSDCard;
                        break;
                    case CommandOutputTypes.UsbDownload:
                        //USBを介したプリセットテーブルプロジェクト編集をサポートしている時のみ出力対象とする
                        isEditableOnConsoleThroughCommandOutput = inputDeviceInfo.PresetTableInfo.IsEditableOnConsoleThroughUsb;
                        break;
                    case CommandOutputTypes.FtpUpload:
                        //FTPを介したプリセットテーブルプロジェクト編集をサポートしている時のみ出力対象とする
                        isEditableOnConsoleThroughCommandOutput = inputDeviceInfo.PresetTableInfo.IsEditableOnConsoleThroughFtp;
                        break;
                    default:
                        isEditableOnConsoleThroughCommandOutput = false;
                        break;
                    }
                }

                //ここから先は、選択されたコマンド出力先に対して、コンソールでプロジットの編集可能(ProjectItemFinder.IsEditableOnConsole)かを考慮する
                if (projectFinder != null) {
                    // Both conditions must hold. For example, SD card output with
                    // IsEditableOnConsoleThroughSDCard true, but a finder whose
                    // IsEditableOnConsole is false, gives false.
                    isEditableOnConsoleThroughCommandOutput = isEditableOnConsoleThroughCommandOutput && projectFinder.IsEditableOnConsole;
                }
                return isEditableOnConsoleThroughCommandOutput;
            }
        }

        /// <summary>
        /// プリセットテーブル定義その2を出力するかを示すブール値を取得します。
        /// </summary>
        /// <remarks>入力デバイス情報がない場合、または選択されたコマンド出力先を介した編集をサポートしていない場合は出力しません。</remarks>
        public bool IsNeedToOutputPresetTableDefinition2 {
            get {
                // Definition 2 follows exactly the same rule as definition 1, so the two files are
                // produced together or not at all.
                return this.IsNeedToOutputPresetTableDefinition1;
            }
        }

        /// <summary>
        /// プリセットテーブルヘッダを出力するかを示すブール値を取得します。
        /// </summary>
        public bool IsNeedToOutputPresetTableHeader {
            get {
                ProjectItemFinder projectFinder;
                bool isNeedToOutput = false;
                // A header is wanted for every device type except FX3, provided a preset table and
                // a finder exist.
                if (this.mPresetTable != null) {
                    projectFinder = this.mPresetTable.ProjectFinder;
                    if (projectFinder != null &&
                        projectFinder.InputDeviceInfo.DeviceType != InputDeviceInfo.InputDeviceTypes.FX3) {
                        isNeedToOutput = true;
                    }
                }
                return isNeedToOutput;
            }
        }

        /// <summary>
        /// プリセットテーブルデータを出力するかを示すブール値を取得します。
        /// </summary>
        public bool IsNeedToOutputPresetTableData {
            get {
                ProjectItemFinder projectFinder;
                bool isNeedToOutput = false;
                // This is the same test as for the header: data files are produced for devices
                // other than FX3.
                if (this.mPresetTable != null) {
                    projectFinder = this.mPresetTable.ProjectFinder;
                    if (projectFinder != null &&
                        projectFinder.InputDeviceInfo.DeviceType != InputDeviceInfo.InputDeviceTypes.FX3) {
                        isNeedToOutput = true;
                    }
                }
                return isNeedToOutput;
            }
        }

        /// <summary>
        /// プリセットテーブルを出力するかを示すブール値を取得します。
        /// </summary>
        public bool IsNeedToOutputPresetTable {
            get {
                ProjectItemFinder projectFinder;
                bool isNeedToOutput = false;
                // This is the inverse of the header and data tests: only an FX3 device gets the
                // single preset table file. For a given finder, either this file or the header and
                // data pair is chosen, never both.
                if (this.mPresetTable != null) {
                    projectFinder = this.mPresetTable.ProjectFinder;
                    if (projectFinder != null &&
                        projectFinder.InputDeviceInfo.DeviceType == InputDeviceInfo.InputDeviceTypes.FX3) {
                        isNeedToOutput = true;
                    }
                }
                return isNeedToOutput;
            }
        }

        /// <summary>
        /// プリセットテーブルヘッダの出力ファイルフォーマット
        /// </summary>
        public OutputFormatTypes PresetTableHeaderFormat {
            get {
                OutputFormatTypes format;

                // FTP takes the header format from the device's FTP format info and falls back to
                // tab-delimited when there is no device info. Every other type, Archive included,
                // uses fixed length.
                switch (this.mCommandOutputType) {
                case CommandOutputTypes.FtpUpload:
                    InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
                    format = inputDeviceInfo == null ? OutputFormatTypes.TabDelimited : inputDeviceInfo.FtpOutputFormatInfo.PresetTableHeaderFileFormat;
                    break;
                case CommandOutputTypes.SdCard:
                case CommandOutputTypes.UsbDownload:
                default:
                    format = OutputFormatTypes.FixedLength;
                    break;
                }

                return format;
            }
        }

        /// <summary>
        /// プリセットテーブルデータの出力ファイルフォーマット
        /// </summary>
        public OutputFormatTypes PresetTableDataFormat {
            get {
                OutputFormatTypes format;

                // Unlike the header, the Archive type selects XML here. FTP reads the device's
                // data format with tab-delimited as the fallback, and the remaining types use
                // fixed length.
                switch (this.mCommandOutputType) {
                case CommandOutputTypes.FtpUpload:
                {
                    InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
                    if (inputDeviceInfo == null) {
                        format = OutputFormatTypes.TabDelimited;
                    }
                    else {
                        format = inputDeviceInfo.FtpOutputFormatInfo.PresetTableDataFileFormat;
                    }
                }
                    break;
                case CommandOutputTypes.Archive:
                    //プリセットテーブルの場合、コマンドフォーマットがXMLのため、出力ファイルフォーマットも必ずXMLを採用する
                    format = OutputFormatTypes.Xml;
                    break;
                case CommandOutputTypes.SdCard:
                case CommandOutputTypes.UsbDownload:
                default:
                    format = OutputFormatTypes.FixedLength;
                    break;
                }

                return format;
            }
        }

        /// <summary>
        /// プリセットテーブル定義の出力フォルダから、「.DAT」と「.TAB」のファイル名を取得します。
        /// </summary>
        public string[] AllPresetTableDefinitionFiles {
            get {
                // These path properties read CommandDataDirectory from InputDeviceInfo directly,
                // so they expect a preset table that has a finder and device info.
                return GetAllPresetTableDefinitionFiles(this.mOutputDirectory, this.InputDeviceInfo.CommandDataDirectory);
            }
        }

        /// <summary>
        /// プリセットテーブル定義その1の出力ファイルのパスを取得します。
        /// </summary>
        public string OutputPresetTableDefinition1File {
            get {
                return GetOutputPresetTableDefinition1File(this.mOutputDirectory, this.InputDeviceInfo.CommandDataDirectory);
            }
        }

        /// <summary>
        /// プリセットテーブル定義その2の出力ファイルのパスを取得します。
        /// </summary>
        public string OutputPresetTableDefinition2File {
            get {
                return GetOutputPresetTableDefinition2File(this.mOutputDirectory, this.InputDeviceInfo.CommandDataDirectory);
            }
        }

        /// <summary>
        /// プリセットテーブルヘッダの出力フォルダから、「.DAT」と「.TAB」のファイル名を取得します。
        /// </summary>
        public string[] AllPresetTableHeaderFiles {
            get {
                return GetAllPresetTableHeaderFiles(this.mOutputDirectory, this.InputDeviceInfo.CommandDataDirectory);
            }
        }

        /// <summary>
        /// プリセットテーブルヘッダの出力ファイルのパスを取得します。
        /// </summary>
        public string OutputPresetTableHeaderFile {
            get {
                // The header path follows the output type through PresetTableHeaderFormat. FTP
                // with a tab-delimited device format gives PRE_HED.TAB, while SD card output gives
                // PRE_HED.DAT.
                return GetOutputPresetTableHeaderFile(this.mOutputDirectory, this.InputDeviceInfo.CommandDataDirectory, this.PresetTableHeaderFormat);
            }
        }

        /// <summary>
        /// プリセットテーブルデータの出力フォルダから、全てのファイル名を取得します。
        /// </summary>
        public string[] AllPresetTableDataFiles {
            get {
                return GetAllPresetTableDataFiles(this.mOutputDirectory, this.InputDeviceInfo.CommandDataDirectory);
            }
        }

        /// <summary>
        /// プリセットテーブルデータの出力ファイルのパスを取得します。
        /// </summary>
        public string OutputPresetTableDataFile {
            get {
                // Archive output gives PRESETTABLE.XML here, FTP follows the device format, and SD
                // card and USB give PRE_TBL.DAT.
                return GetOutputPresetTableDataFile(this.mOutputDirectory, this.InputDeviceInfo.CommandDataDirectory, this.PresetTableDataFormat);
            }
        }

        /// <summary>
        /// プリセットテーブルデータの出力フォルダから、全てのファイル名を取得します。
        /// </summary>
        public string[] AllPresetTableFiles {
            get {
                // Includes all three data file names, XML among them, unlike
                // AllPresetTableDataFiles, which lists only the .DAT and .TAB names.
                return GetAllPresetTableFiles(this.mOutputDirectory, this.InputDeviceInfo.CommandDataDirectory);
            }
        }

        /// <summary>
        /// プリセットテーブルの出力ファイルのパスを取得します。
        /// </summary>
        public string OutputPresetTableFile {
            get {
                // The preset table path helper always gives PRESETTABLE.XML, whatever the output type.
                return GetOutputPresetTableFile(this.mOutputDirectory, this.InputDeviceInfo.CommandDataDirectory, this.PresetTableDataFormat);
            }
        }

        /// <summary>
        /// プリセットテーブルを取得します。
        /// </summary>
        public ProjectPresetTable PresetTable {
            get {
                return this.mPresetTable;
            }
        }

        /// <summary>
        /// 出力するプロジットの配列を取得します。
        /// </summary>
        public IList<ProjectPresetLayout> OutputPresetLayouts {
            get {
                // Callers get a read-only view over the internal list, so they can see the layouts
                // chosen at construction but cannot change them.
                return this.mOutputPresetLayouts.AsReadOnly();
            }
        }

        /// <summary>
        /// 入力デバイス情報を取得します。
        /// </summary>
        protected InputDeviceInfo InputDeviceInfo {
            get {
                // Returns null when the preset table has no finder.
                return this.mPresetTable.ProjectFinder == null ? null : this.mPresetTable.ProjectFinder.InputDeviceInfo;
            }
        }
        #endregion

        #region パスの取得
        /// <summary>
        /// プリセットテーブル定義の出力ディレクトリを取得します。
        /// </summary>
        /// <param name="outputDirectory">出力先のディレクトリ</param>
        /// <param name="commandDataDirectory">入力デバイス側のファイルのディレクトリ名</param>
        public static string GetOutputPresetTableDefinitionDirectory(string outputDirectory, string commandDataDirectory)
        {
            // Both directory helpers make the same call with true, so definition, header and data
            // files all land in one layout output directory.
            return CommandOutputLayout.GetLayoutOutputDirectory(outputDirectory, commandDataDirectory, true);
        }

        /// <summary>
        /// プリセットテーブルデータの出力ディレクトリを取得します。
        /// </summary>
        /// <param name="outputDirectory">出力先のディレクトリ</param>
        /// <param name="commandDataDirectory">入力デバイス側のファイルのディレクトリ名</param>
        public static string GetOutputPresetTableDataDirectory(string outputDirectory, string commandDataDirectory)
        {
            return CommandOutputLayout.GetLayoutOutputDirectory(outputDirectory, commandDataDirectory, true);
        }

        /// <summary>
        /// プリセットテーブル定義の出力フォルダから、「.DAT」と「.TAB」のファイル名を取得します。
        /// </summary>
        /// <param name="outputDirectory">出力先のディレクトリ</param>
        /// <param name="commandDataDirectory">入力デバイス側のファイルのディレクトリ名</param>
        public static string[] GetAllPresetTableDefinitionFiles(string outputDirectory, string commandDataDirectory)
        {
            string outputDeviceDirectory = GetOutputPresetTableDefinitionDirectory(outputDirectory, commandDataDirectory);
            // With a device directory D, the result is D joined with PRE_DEF1.DAT, followed by D
            // joined with PRE_DEF2.DAT, in that order.
            string[] fileNames = new string[] {
                PresetTableDefinition1FileName,
                PresetTableDefinition2FileName };
            int length = fileNames.Length;
            string[] results = new string[length];

            for (int i = 0; i < length; i++) {
                results[i] = Path.Combine(outputDeviceDirectory, fileNames[i]);
            }

            return results;
        }

        /// <summary>
        /// プリセットテーブル定義その1の出力ファイルのパスを取得します。
        /// </summary>
        /// <param name="outputDirectory">出力先のディレクトリ</param>
        /// <param name="commandDataDirectory">入力デバイス側のファイルのディレクトリ名</param>
        public static string GetOutputPresetTableDefinition1File(string outputDirectory, string commandDataDirectory)
        {
            string outputDeviceDirectory = GetOutputPresetTableDefinitionDirectory(outputDirectory, commandDataDirectory);

            string result = Path.Combine(outputDeviceDirectory, PresetTableDefinition1FileName);

            return result;
        }

        /// <summary>
        /// プリセットテーブル定義その2の出力ファイルのパスを取得します。
        /// </summary>
        /// <param name="outputDirectory">出力先のディレクトリ</param>
        /// <param name="commandDataDirectory">入力デバイス側のファイルのディレクトリ名</param>
        public static string GetOutputPresetTableDefinition2File(string outputDirectory, string commandDataDirectory)
        {
            string outputDeviceDirectory = GetOutputPresetTableDefinitionDirectory(outputDirectory, commandDataDirectory);

            string result = Path.Combine(outputDeviceDirectory, PresetTableDefinition2FileName);

            return result;
        }

        /// <summary>
        /// プリセットテーブルヘッダの出力フォルダから、「.DAT」と「.TAB」のファイル名を取得します。
        /// </summary>
        /// <param name="outputDirectory">出力先のディレクトリ</param>
        /// <param name="commandDataDirectory">入力デバイス側のファイルのディレクトリ名</param>
        public static string[] GetAllPresetTableHeaderFiles(string outputDirectory, string commandDataDirectory)
        {
            // Header files are placed through the definition directory helper, which resolves to
            // the same folder as the data directory helper.
            string outputDeviceDirectory = GetOutputPresetTableDefinitionDirectory(outputDirectory, commandDataDirectory);
            string[] fileNames = new string[] {
                PresetTableHeaderFixedLengthFileName,
                PresetTableHeaderTabDelimitedFileName };
            int length = fileNames.Length;
            string[] results = new string[length];

            for (int i = 0; i < length; i++) {
                results[i] = Path.Combine(outputDeviceDirectory, fileNames[i]);
            }

            return results;
        }

        /// <summary>
        /// プリセットテーブルヘッダの出力ファイルのパスを取得します。
        /// </summary>
        /// <param name="outputDirectory">出力先のディレクトリ</param>
        /// <param name="commandDataDirectory">入力デバイス側のファイルのディレクトリ名</param>
        /// <param name="format">出力ファイルフォーマット</param>
        public static string GetOutputPresetTableHeaderFile(string outputDirectory, string commandDataDirectory, OutputFormatTypes format)
        {
            string fileName;
            string outputDeviceDirectory = GetOutputPresetTableDefinitionDirectory(outputDirectory, commandDataDirectory);

            // Only TabDelimited picks the .TAB name. FixedLength, Xml and any other value all fall
            // through to PRE_HED.DAT, since there is no XML header name here.
            switch (format) {
            case OutputFormatTypes.TabDelimited:
                fileName = PresetTableHeaderTabDelimitedFileName;
                break;
            case OutputFormatTypes.FixedLength:
            default:
                fileName = PresetTableHeaderFixedLengthFileName;
                break;
            }

            string result = Path.Combine(outputDeviceDirectory, fileName);

            return result;
        }

        /// <summary>
        /// プリセットテーブルデータの出力フォルダから、全てのファイル名を取得します。
        /// </summary>
        /// <param name="outputDirectory">出力先のディレクトリ</param>
        /// <param name="commandDataDirectory">入力デバイス側のファイルのディレクトリ名</param>
        public static string[] GetAllPresetTableDataFiles(string outputDirectory, string commandDataDirectory)
        {
            string outputDeviceDirectory = GetOutputPresetTableDataDirectory(outputDirectory, commandDataDirectory);
            string[] fileNames = new string[] {
                PresetTableDataFixedLengthFileName,
                PresetTableDataTabDelimitedFileName };
            int length = fileNames.Length;
            string[] results = new string[length];

            for (int i = 0; i < length; i++) {
                results[i] = Path.Combine(outputDeviceDirectory, fileNames[i]);
            }

            return results;
        }

        /// <summary>
        /// プリセットテーブルデータの出力フォルダから、全てのファイル名を取得します。
        /// </summary>
        /// <param name="outputDirectory">出力先のディレクトリ</param>
        /// <param name="commandDataDirectory">入力デバイス側のファイルのディレクトリ名</param>
        public static string[] GetAllPresetTableFiles(string outputDirectory, string commandDataDirectory)
        {
            string outputDeviceDirectory = GetOutputPresetTableDataDirectory(outputDirectory, commandDataDirectory);
            // Lists every data file name this class knows, in this order: fixed-length,
            // tab-delimited, then XML.
            string[] fileNames = new string[] {
                PresetTableDataFixedLengthFileName,
                PresetTableDataTabDelimitedFileName,
                PresetTableDataXmlFileName };
            int length = fileNames.Length;
            string[] results = new string[length];

            for (int i = 0; i < length; i++) {
                results[i] = Path.Combine(outputDeviceDirectory, fileNames[i]);
            }

            return results;
        }

        /// <summary>
        /// プリセットテーブルデータの出力ファイルのパスを取得します。
        /// </summary>
        /// <param name="outputDirectory">出力先のディレクトリ</param>
        /// <param name="commandDataDirectory">入力デバイス側のファイルのディレクトリ名</param>
        /// <param name="format">出力ファイルフォーマット</param>
        public static string GetOutputPresetTableDataFile(string outputDirectory, string commandDataDirectory, OutputFormatTypes format)
        {
            string fileName;
            string outputDeviceDirectory = GetOutputPresetTableDataDirectory(outputDirectory, commandDataDirectory);

            // TabDelimited maps to PRE_TBL.TAB and Xml to PRESETTABLE.XML. FixedLength and any
            // other value map to PRE_TBL.DAT.
            switch (format) {
            case OutputFormatTypes.TabDelimited:
                fileName = PresetTableDataTabDelimitedFileName;
                break;
            case OutputFormatTypes.Xml:
                fileName = PresetTableDataXmlFileName;
                break;
            case OutputFormatTypes.FixedLength:
            default:
                fileName = PresetTableDataFixedLengthFileName;
                break;
            }

            string result = Path.Combine(outputDeviceDirectory, fileName);

            return result;
        }

        /// <summary>
        /// プリセットテーブルの出力ファイルのパスを取得します。
        /// </summary>
        /// <param name="outputDirectory">出力先のディレクトリ</param>
        /// <param name="commandDataDirectory">入力デバイス側のファイルのディレクトリ名</param>
        /// <param name="format">出力ファイルフォーマット</param>
        public static string GetOutputPresetTableFile(string outputDirectory, string commandDataDirectory, OutputFormatTypes format)
        {
            string fileName;
            string outputDeviceDirectory = GetOutputPresetTableDataDirectory(outputDirectory, commandDataDirectory);

            // Unlike GetOutputPresetTableDataFile, nothing here switches on the format, so passing
            // FixedLength still yields the XML name.
            fileName = PresetTableDataXmlFileName;

            string result = Path.Combine(outputDeviceDirectory, fileName);

            return result;
        }
        #endregion
    }
}
