/*
 * Sends a project's generated printer command files to one of several destinations: an SD card or
 * other folder, an archive file, an FTP server or local FTP folder, a SAS destination, an MTP
 * portable device, or a USB printer. The public Run methods check that there is something to
 * output and ask the needed confirmations. They then collect a CommandOutputSettings from
 * CommandOutputDialog, and Run chooses one protected Output method by output type and transfer
 * type. Each Output method asks for its destination, lets OutputFileGenerator build the files in a
 * working directory, and stops on preset-table or expanded-parameter check errors. It then
 * transfers the files, cleans the working directory, saves it back into the project archive and
 * lists any command exceptions in a grid. A CommandOutputResult comes back only when the transfer
 * worked and no command exceptions were reported; a cancel or a reported failure gives null.
 */
namespace SylaRio
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Threading;
    using System.Windows.Forms;
    using DalleTro;
    using DalleTro.CommandBuilder;
    using DalleTro.Elements;
    using DalleTro.Files;
    using DalleTro.Projects;
    using DalleTro.PrinterInfos;
    using DalleTro.Transfer;
    using DalleTro.Transfer.Mtp;
    using DalleTro.Transfer.ProFiles;
    using DalleTro.Transfer.ProFiles.BaseData;
    using DalleTro.Transfer.ProFiles.DeviceAndDriveData;
    using DalleTro.Transfer.ProFiles.FtpData;
    using DalleTro.Transfer.ProFiles.SasData;
    using DalleTro.Transfer.Sas;
    using Microsoft.WindowsAPICodePack.Dialogs;
    using Microsoft.WindowsAPICodePack.Dialogs.Controls;
    
    /// <summary>コマンド出力クラス</summary>
    public class CommandOutput
    {
        /// <summary>後で使用する場合があるため、出力結果の情報を取っておく</summary>
        public class CommandOutputResult
        {
            /// <summary>出力形式</summary>
            private CommandOutputTypes mOutputType;

            /// <summary>出力日時(yyyyMMdd形式)</summary>
            private DateTime mOutputDateTime;

            /// <summary>アーカイブファイルの場合のファイルサイズ</summary>
            private long? mArchiveFileSize;

            /// <summary>コンストラクタ</summary>
            /// <param name="outputType">出力形式</param>
            /// <param name="outputDateTime">出力日時(yyyyMMdd形式)</param>
            /// <param name="archiveFileSize">アーカイブファイルの場合のファイルサイズ</param>
            public CommandOutputResult(
                CommandOutputTypes outputType,
                DateTime outputDateTime,
                long? archiveFileSize)
            {
                // The values are stored exactly as given. ArchiveFileSize is null for SD card, FTP
                // upload, USB and group archive results, and for archive results whose file length
                // could not be read after writing.
                this.mOutputType = outputType;
                this.mOutputDateTime = outputDateTime;
                this.mArchiveFileSize = archiveFileSize;
            }

            /// <summary>出力形式</summary>
            public CommandOutputTypes OutputType
            {
                get
                {
                    return this.mOutputType;
                }
            }

            /// <summary>出力日時(yyyyMMdd形式)</summary>
            public DateTime OutputDateTime
            {
                get
                {
                    // Callers get the generator's OutputDateTime of the run that produced this
                    // result. The paths that write an archive to a chosen local file name also
                    // stamp this time onto that file.
                    return this.mOutputDateTime;
                }
            }

            /// <summary>アーカイブファイルの場合のファイルサイズ</summary>
            public long? ArchiveFileSize
            {
                get
                {
                    // Callers must test HasValue. A value of 0 is a real measured length, while
                    // null means no length was measured for this output.
                    return this.mArchiveFileSize;
                }
            }
        }

        /// <summary>ファイル出力設定情報</summary>
        public struct ArchiveOutputSettings
        {
            /// <summary>ファイル名</summary>
            public string FileName;

            /// <summary>書体埋め込み</summary>
            public bool IsFontEmbedded;

            /// <summary>営業商品で出力を実行するかどうか</summary>
            public bool IsCommercialUse;
        }

        /// <summary>FTP転送設定情報</summary>
        public struct FtpUploadSettings
        {
            /// <summary>FTP転送設定情報</summary>
            public FtpTransferSettings TransferSettings;

            /// <summary>書体埋め込み</summary>
            public bool IsFontEmbedded;

            /// <summary>営業商品で出力を実行するかどうか</summary>
            public bool IsCommercialUse;
        }

        /// <summary>SAS転送設定情報</summary>
        public struct SasUploadSettings
        {
            /// <summary>SAS転送設定情報</summary>
            public TransferSettings TransferSettings;

            /// <summary>書体埋め込み</summary>
            public bool IsFontEmbedded;

            /// <summary>営業商品で出力を実行するかどうか</summary>
            public bool IsCommercialUse;
        }

        /// <summary>任意フォルダ出力情報情報定義ファイルのセクション名</summary>
        public const string CommandInfoSectionName = "CommandInfo";

        /// <summary>SKPLバージョン情報情報定義ファイルのセクション名</summary>
        public const string CommandInfoSKPLVersionEntryName = "SKPLVer";

        /// <summary>SBPLバージョン情報情報定義ファイルのセクション名</summary>
        private const string CommandInfoSBPLVersionEntryName = "SBPLVer";

        /// <summary>プリンタのタイプ情報定義ファイルのセクション名</summary>
        private const string CommandInfoPrinterTypeEntryName = "Printer";

        /// <summary>ツールのタイプ情報定義ファイルのセクション名</summary>
        private const string CommandInfoToolTypeEntryName = "ToolType";

        /// <summary>ツールのバージョン情報定義ファイルのセクション名</summary>
        private const string CommandInfoToolVersionEntryName = "ToolVer";

        /// <summary>日付情報情報定義ファイルのセクション名</summary>
        private const string CommandInfoDateEntryName = "Date";

        /// <summary>日時情報情報定義ファイルのセクション名のフォーマット</summary>
        private const string CommandInfoDateEntryFormat = "yyyy/MM/dd HH:mm:ss zzz";

        /// <summary>編集モード情報定義ファイルのセクション名</summary>
        public const string CommandInfoEditEntryName = "Edit";

        /// <summary>編集モード情報定義ファイルのセクション名の値</summary>
        public const string CommandInfoEditEntryValue = "PRNT";

        /// <summary>ファイル一覧ファイルのフォーマットの日時情報フォーマット</summary>
        private const string FileListDateEntryFormat = "yyyy/MM/dd HH:mm:ss";

        /// <summary>ファイル一覧ファイルのフォーマットのファイル数情報数値桁数</summary>
        private const int FileListFileCountLength = 4;

        /// <summary>補助表示画像フォルダを使用しない場合の最大帳票数</summary>
        private const int ChangeOnlyEnabledLayoutMax = 100;

        /// <summary>ツール基本チェックダイアログのヘルプ要求イベントを処理する</summary>
        /// <param name="sender">イベント ソース</param>
        /// <param name="hlpevent">イベント データ</param>
        private static void FtpUploadError_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // This handler is attached to the active form only while ShowFtpUploadError's message
            // box is open, so the help button of that box lands here. If the help topic cannot be
            // opened, the exception text is shown in an error box instead of leaving the event
            // handler.
            try
            {
                DalleTro.Help.HelpInfo.ShowHelp("FtpUploadErrorMessage");
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>コマンド出力</summary>
        /// <param name="project">プロジェクト</param>
        /// <param name="progress">進捗状況表示用パーツのインスタンス</param>
        /// <returns>出力形式に応じた情報</returns>
        public static CommandOutputResult Run(
            Project project,
            IProgress progress)
        {
            // The cursor in effect on entry is saved so it can be put back after
            // CommandOutputDialog closes, before the chosen Output method opens its own dialog.
            Cursor currentCursor = Cursor.Current;

            // Only a hidden progress part has its text cleared. A progress display that the caller
            // already shows keeps the text it has.
            if (progress != null && !progress.Visible)
            {
                progress.Text = string.Empty;
            }

            // Both the count limits and the handy-printer test below come from the project's input
            // device information.
            InputDeviceInfo inputDeviceInfo = project.InputDeviceInfo;
            bool isPresetTableProject = project.IsPresetTableProject;

            int outputFormatEntryCount;
            int outputFormatEntryMax;
            // Preset-table projects are measured by their preset layouts against the preset limit.
            // Other projects are measured by their layouts against the print-format limit. Both
            // limits come from the device's FormatInfo.
            if (isPresetTableProject)
            {
                outputFormatEntryCount = project.PresetLayouts.Count;
                outputFormatEntryMax = inputDeviceInfo.FormatInfo.PresetFormatEntryMax;
            }
            else
            {
                outputFormatEntryCount = project.Layouts.Count;
                int templateEntryCount = project.Templates.Count;
                outputFormatEntryMax = inputDeviceInfo.FormatInfo.PrintFormatEntryMax;
            }

            // Nothing to output means no layouts, no tables and no firmware. Preset-table projects
            // skip this test, so they reach the dialog even with zero preset layouts.
            if (!isPresetTableProject && outputFormatEntryCount == 0 &&
                project.Tables.Count == 0 && project.Firmware == null)
            {
                System.Windows.Forms.MessageBox.Show(
                    Language.MessageString.NoOutputData,
                    Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);

                return null;
            }

            // A handy printer with date-time enabled needs an explicit OK. Cancel, or closing the
            // box, ends the run with null before any file is generated.
            if (inputDeviceInfo.DeviceType == InputDeviceInfo.InputDeviceTypes.HandyPrinter &&
                project.IsDateTimeEnabled)
            {
                DialogResult dialogResult = DalleTro.MessageBoxCheck.Show(
                    Language.MessageString.DataOutputToLorveVelConfirmation,
                    Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OKCancel,
                    System.Windows.Forms.MessageBoxIcon.Exclamation,
                    "{376A5DC4-64C1-4752-B9DA-9F99860AD15D}");

                if (dialogResult != System.Windows.Forms.DialogResult.OK)
                {
                    return null;
                }
            }

            // A limit of 0 turns the check off. Going over the limit only warns. For example, with
            // a limit of 50 and 60 layouts the warning appears and the run still goes on to the
            // output dialog.
            if (outputFormatEntryMax > 0 && outputFormatEntryCount > outputFormatEntryMax)
            {
                string message;
                // Preset layouts and ordinary layouts have different message texts. The limit is
                // formatted into the chosen text with the invariant culture.
                if (isPresetTableProject)
                {
                    message = string.Format(
                        CultureInfo.InvariantCulture,
                        Language.MessageString.DataOutputPresetLayoutCountExceedsMax,
                        outputFormatEntryMax);
                    
                }
                else
                {
                    message = string.Format(
                        CultureInfo.InvariantCulture,
                        Language.MessageString.DataOutputLayoutCountExceedsMax,
                        outputFormatEntryMax);
                }

                System.Windows.Forms.MessageBox.Show(
                    message,
                    Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
            }

            // This flag is passed to CommandOutputDialog. It is true for preset-table projects
            // under the ELabeDesigner tool type, and for any device whose layout limit is above
            // ChangeOnlyEnabledLayoutMax (100). A limit of 200 sets it; a limit of 100 does not.
            bool enabledOnlyChangeOutput = (Properties.Settings.Default.ToolType ==
                Properties.ToolTypes.ELabeDesigner && isPresetTableProject) ||
                (outputFormatEntryMax > ChangeOnlyEnabledLayoutMax);

            // The transfer profiles are read for this run. Their stored passwords are passed
            // through DecryptString and written back onto the profile objects before the dialog
            // receives the profile file.
            TransferProFile transferProFile = new TransferProFile();
            if (transferProFile != null)
            {
                if (transferProFile.SasDataFiles() != null)
                {
                    // Each SAS profile has two secrets, the password and the proxy password, and
                    // both are decrypted.
                    foreach (SasDataFile sasDataFile in transferProFile.SasDataFiles())
                    {
                        sasDataFile.Password =
                            Properties.Settings.DecryptString(sasDataFile.Password);
                        sasDataFile.ProxyPassword =
                            Properties.Settings.DecryptString(sasDataFile.ProxyPassword);
                    }
                }

                if (transferProFile.FtpDataFiles() != null)
                {
                    // FTP profiles carry only the server password, which is decrypted the same
                    // way.
                    foreach (FtpDataFile ftpDataFile in transferProFile.FtpDataFiles())
                    {
                        ftpDataFile.FtpServerPassword =
                            Properties.Settings.DecryptString(ftpDataFile.FtpServerPassword);
                    }
                }
            }

            CommandOutputSettings commandOutputSettings;
            // The dialog is disposed when the using block ends, so the chosen settings have to be
            // read from it inside the block.
            using (CommandOutputDialog commandOutputDialog = new CommandOutputDialog(
                project,
                transferProFile,
                Language.Strings.DataOutput,
                enabledOnlyChangeOutput))
            {
                // The list of output types the dialog offers decides whether the user has to be
                // asked at all.
                IList<CommandOutputTypes> commandOutputTypes = commandOutputDialog.GetCommandOutputTypes();

                // With one output type and no restricted mode, the dialog is never shown and the
                // settings are read from it directly. With two or more types, or with
                // enabledOnlyChangeOutput set, the user must confirm with OK. A limit above 100
                // always sets enabledOnlyChangeOutput, so it forces the dialog through that flag
                // as well.
                if (outputFormatEntryMax > ChangeOnlyEnabledLayoutMax || commandOutputTypes.Count > 1 || enabledOnlyChangeOutput)
                {
                    DialogResult dialogResult = commandOutputDialog.ShowDialog();
                    if (dialogResult != DialogResult.OK)
                    {
                        // A cancelled dialog leaves the cancel status on the progress part, if
                        // there is one, and returns null before anything is generated.
                        if (progress != null)
                        {
                            progress.Text = Language.Strings.StatusDataOutputCancel;
                        }

                        return null;
                    }
                }

                // The settings carry the project, the output and transfer types and any chosen
                // profile, and every Output method below reads from them.
                commandOutputSettings = commandOutputDialog.GetCommandOutputSettings();
            }

            // The entry cursor is restored so the Output method's own destination dialog starts
            // with it.
            Cursor.Current = currentCursor;

            // SdCard and any output type not listed here go to OutputToSdCard. Archive output
            // branches a second time on the transfer type chosen in the dialog.
            switch (commandOutputSettings.CommandOutputType)
            {
                case CommandOutputTypes.SdCard:
                default:
                    return CommandOutput.OutputToSdCard(commandOutputSettings, progress);

                case CommandOutputTypes.FtpUpload:
                    return CommandOutput.OutputToFtpServer(commandOutputSettings, progress);

                case CommandOutputTypes.Archive:
                    {
                        // Each archive transfer type has its own method: device or drive folder,
                        // MTP device, SAS, or FTP. Any other value throws
                        // ArgumentOutOfRangeException to the caller.
                        switch (commandOutputSettings.TransferType)
                        {
                            case TransferTypes.DeviceAndDrive:
                                return CommandOutput.OutputToArchive(commandOutputSettings, progress);

                            case TransferTypes.Mtp:
                                return CommandOutput.OutputToArchiveForMtp(commandOutputSettings, progress);

                            case TransferTypes.Sas:
                                return CommandOutput.OutputToSas(commandOutputSettings, progress);

                            case TransferTypes.Ftp:
                                return CommandOutput.OutputArciveToFtp(commandOutputSettings, progress);

                            default:
                                throw new ArgumentOutOfRangeException("TransferType");
                        }
                    }

                // USB download goes to OutputToUsb, which looks for the printer itself and may
                // wait for one to be connected.
                case CommandOutputTypes.UsbDownload:
                    return CommandOutput.OutputToUsb(commandOutputSettings, progress);
            }
        }

        /// <summary>コマンド出力(SDカード出力)</summary>
        /// <param name="project">プロジェクト</param>
        /// <param name="progress">進捗状況表示用パーツのインスタンス</param>
        /// <returns>出力形式に応じた情報</returns>
        public static CommandOutputResult RunSdCardOutput(
            Project project,
            IProgress progress)
        {
            // The entry cursor is kept for restoring after the dialog, as in Run.
            Cursor currentCursor = Cursor.Current;

            if (progress != null && !progress.Visible)
            {
                progress.Text = string.Empty;
            }

            // The checks below follow Run but use the SD-card messages: empty project,
            // handy-printer date-time confirmation and the layout-limit warning.
            InputDeviceInfo inputDeviceInfo = project.InputDeviceInfo;
            bool isPresetTableProject = project.IsPresetTableProject;

            int outputFormatEntryCount;
            int outputFormatEntryMax;
            if (isPresetTableProject)
            {
                outputFormatEntryCount = project.PresetLayouts.Count;
                outputFormatEntryMax = inputDeviceInfo.FormatInfo.PresetFormatEntryMax;
            }
            else
            {
                outputFormatEntryCount = project.Layouts.Count;
                outputFormatEntryMax = inputDeviceInfo.FormatInfo.PrintFormatEntryMax;
            }

            // As in Run, preset-table projects skip the empty test, and firmware alone counts as
            // something to output.
            if (!isPresetTableProject && outputFormatEntryCount == 0 &&
                project.Tables.Count == 0 && project.Firmware == null)
            {
                System.Windows.Forms.MessageBox.Show(
                    Language.MessageString.NoSdCardOutputData,
                    Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);

                return null;
            }

            if (inputDeviceInfo.DeviceType == InputDeviceInfo.InputDeviceTypes.HandyPrinter &&
                project.IsDateTimeEnabled)
            {
                DialogResult dialogResult = DalleTro.MessageBoxCheck.Show(
                    Language.MessageString.SdCardOutputToLorveVelConfirmation,
                    Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OKCancel,
                    System.Windows.Forms.MessageBoxIcon.Exclamation,
                    "{3E0445C5-590B-4493-9A8D-F3E0FB28DB29}");

                if (dialogResult != System.Windows.Forms.DialogResult.OK)
                {
                    return null;
                }
            }

            // Over the limit this path also only warns; output continues to the dialog.
            if (outputFormatEntryMax > 0 && outputFormatEntryCount > outputFormatEntryMax)
            {
                string message;
                if (isPresetTableProject)
                {
                    message = string.Format(
                        CultureInfo.InvariantCulture,
                        Language.MessageString.SdCardOutputPresetLayoutCountExceedsMax,
                        outputFormatEntryMax);
                }
                else
                {
                    message = string.Format(
                        CultureInfo.InvariantCulture,
                        Language.MessageString.SdCardOutputLayoutCountExceedsMax,
                        outputFormatEntryMax);
                }

                System.Windows.Forms.MessageBox.Show(
                    message,
                    Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
            }

            // The profiles are loaded and decrypted as in Run, because the dialog receives them
            // even though the output type is fixed to SdCard.
            TransferProFile transferProFile = new TransferProFile();
            if (transferProFile != null)
            {
                if (transferProFile.SasDataFiles() != null)
                {
                    foreach (SasDataFile sasDataFile in transferProFile.SasDataFiles())
                    {
                        sasDataFile.Password =
                            Properties.Settings.DecryptString(sasDataFile.Password);
                        sasDataFile.ProxyPassword =
                            Properties.Settings.DecryptString(sasDataFile.ProxyPassword);
                    }
                }

                if (transferProFile.FtpDataFiles() != null)
                {
                    foreach (FtpDataFile ftpDataFile in transferProFile.FtpDataFiles())
                    {
                        ftpDataFile.FtpServerPassword =
                            Properties.Settings.DecryptString(ftpDataFile.FtpServerPassword);
                    }
                }
            }

            // Here restricted mode depends on the device rather than the tool type. It is set for
            // non-preset projects whose device cannot embed fonts, and never for preset-table
            // projects.
            bool enabledOnlyChangeOutput = !isPresetTableProject &&
                !inputDeviceInfo.ExtendedCommandInfo.IsAvailableFontEmbedding;

            CommandOutputSettings commandOutputSettings;
            // Unlike Run, this dialog is always shown and is fixed to the SdCard output type, so
            // the user must press OK for output to go on.
            using (CommandOutputDialog commandOutputDialog = new CommandOutputDialog(
                project,
                transferProFile,
                CommandOutputTypes.SdCard,
                Language.Strings.SDCardOutput,
                enabledOnlyChangeOutput))
            {
                DialogResult dialogResult = commandOutputDialog.ShowDialog();
                if (dialogResult != DialogResult.OK)
                {
                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusSDCardOutputCancel;
                    }

                    return null;
                }

                // The settings are read before the using block disposes the dialog.
                commandOutputSettings = commandOutputDialog.GetCommandOutputSettings();
            }

            Cursor.Current = currentCursor;

            // The output always goes through the SD-card path, whatever the dialog returned.
            return OutputToSdCard(commandOutputSettings, progress);
        }

        /// <summary>コマンド出力(SDカード出力)</summary>
        /// <param name="project">プロジェクト</param>
        /// <param name="group">プロジェクトグループ情報</param>
        /// <param name="destinationDirectoryPath">出力先ディレクトリパス</param>
        /// <param name="progress">進捗状況表示用パーツのインスタンス</param>
        /// <param name="editMode">帳票編集モード</param>
        /// <returns>出力形式に応じた情報</returns>
        public static CommandOutputResult RunSdCardOutput(
            Project project,
            ProjectGroup group,
            string destinationDirectoryPath,
            IProgress progress,
            LayoutItem.EditMode editMode)
        {
            // This overload outputs one project group to a folder the caller already knows,
            // without any settings or drive dialog.
            if (progress != null && !progress.Visible)
            {
                progress.Text = string.Empty;
            }

            // Only the group's own layouts count, so a group without layouts stops here with the
            // no-data message and null.
            if (group.Layouts.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(
                    Language.MessageString.NoSdCardOutputData,
                    Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);

                return null;
            }

            // Commands are generated under the project's folder name joined with the command
            // folder. The same relative path is later handed to SaveProjectDirectory.
            string commandDirectory = Path.Combine(
                Project.GetProjectFolderName(project.Name),
                PathUtils.CommandFolder);
            // The collection covers only this group and is built for SdCard output.
            CommandOutputCollection commandOutputCollection =
                CommandOutputCollection.CreateForSpecifiedGroupOutput(
                    project,
                    group,
                    commandDirectory,
                    CommandOutputTypes.SdCard);

            // The caller's visibility is saved so the finally block hides the progress part only
            // if it was hidden on entry.
            bool progressVisible = (progress == null) ? false : progress.Visible;
            int commandGenerationProgressValue;
            if (progress == null)
            {
                commandGenerationProgressValue = 0;
            }
            else
            {
                // Progress runs from 0 to ChangeOnlyEnabledLayoutMax (100). Generation may move it
                // up to commandGenerationProgressValue, and the copy then moves it up to Maximum.
                progress.Minimum = 0;
                progress.Maximum = CommandOutput.ChangeOnlyEnabledLayoutMax;
                progress.Step = 1;
                progress.Value = 0;
                progress.Text = Language.Strings.StatusSDCardOutputGeneratingCommands;
                progress.Show();

                // With Maximum at 100 this gives 50, so generation fills the first half of the
                // bar.
                commandGenerationProgressValue = progress.Maximum / 2;
            }

            // The finally at the end of this try restores the progress visibility on every exit,
            // including an exception from CreateCommand.
            try
            {
                OutputFileGenerator fileGenerator = new OutputFileGenerator(project);
                // CreateCommand returns the command exceptions as a list instead of throwing them.
                // The two true values sit where RunArchiveOutput passes its font-embedding and
                // commercial-use flags, so group SD output always passes true for both.
                IList<CommandOutputException> commandOutputExceptions =
                    fileGenerator.CreateCommand(
                        commandOutputCollection,
                        commandDirectory,
                        true,
                        true,
                        progress,
                        commandGenerationProgressValue,
                        editMode);

                // isSucceeded reflects only the copy. Command exceptions are judged separately
                // further down.
                bool isSucceeded;
                try
                {
                    int transferValue;
                    // Without a progress part the copy target is 0. Otherwise the copy may move
                    // the bar up to Maximum, and its status text is set first.
                    if (progress == null)
                    {
                        transferValue = 0;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusSDCardOutputCopyingFiles;
                        transferValue = progress.Maximum;
                    }

                    DeviceInfo deviceInfo = project.DeviceInfo;
                    // The destination subfolders come from the destination path, the device's
                    // command data directory and the contents of the collection; see
                    // GetOutputDirectories.
                    IList<string> outputDirectories = GetOutputDirectories(
                        destinationDirectoryPath,
                        deviceInfo.InputDeviceInfo.CommandDataDirectory,
                        project,
                        commandOutputCollection);
                    // FileTransfer copies from the command directory into the destination, limited
                    // to those subfolders. The SaveBackupWhenBuild setting is passed through to
                    // it.
                    FileTransfer fileTransfer = new FileTransfer(
                        commandDirectory,
                        destinationDirectoryPath,
                        outputDirectories,
                        project,
                        Properties.Settings.Default.SaveBackupWhenBuild);
                    fileTransfer.Run(progress, transferValue);
                    isSucceeded = true;
                }
                catch (Exception ex)
                {
                    // A failed copy is reported with the exception text and marked as failed. The
                    // method still goes on to clean up and to report command errors.
                    System.Windows.Forms.MessageBox.Show(
                        ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                    isSucceeded = false;
                }

                // Cleanup and saving run whether or not the copy worked. Any exception from them
                // is swallowed so that it cannot replace the copy result.
                try
                {
                    // Unneeded directories are removed first, then the command directory is
                    // written back through SaveProjectDirectory.
                    commandOutputCollection.RemoveUnnessesaryDirectory();

                    SaveProjectDirectory(project, commandDirectory);
                }
                catch
                {
                }

                // Only inner exceptions are counted, and warnings are left out. An outer exception
                // holding two warnings and one error gives a count of 1.
                int commandOutputExceptionCount = 0;
                foreach (CommandOutputException commandOutputException in commandOutputExceptions)
                {
                    foreach (CommandOutputException innerCommandOutputException in
                        commandOutputException.InnerCommandOutputExceptions)
                    {
                        if (!(innerCommandOutputException is CommandOutputWarningException))
                        {
                            ++commandOutputExceptionCount;
                        }
                    }
                }

                // The status becomes the error text when a non-warning command exception exists or
                // the copy failed. Warnings alone still give the complete text.
                if (progress != null)
                {
                    if (commandOutputExceptionCount > 0 || isSucceeded == false)
                    {
                        progress.Text = Language.Strings.StatusSDCardOutputError;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusSDCardOutputComplete;
                    }
                }

                // This tests the outer list, not the count. A run whose only problems are warnings
                // therefore still shows the grid and returns null, although its status text says
                // complete.
                if (commandOutputExceptions.Count > 0)
                {
                    // The caller's hidden state is restored before the modal grid opens. Otherwise
                    // the finally block would do it only after the grid closes.
                    if (progress != null && !progressVisible)
                    {
                        progress.Hide();
                    }

                    ShowCommandErrorDialog(
                        commandOutputExceptions,
                        Language.Strings.SDCardOutputResultTitle,
                        project);

                    return null;
                }
                else
                {
                    // A result needs both no command exceptions at all and a successful copy. It
                    // carries the generator's output time and no archive size.
                    if (isSucceeded)
                    {
                        return new CommandOutputResult(
                            CommandOutputTypes.SdCard,
                            fileGenerator.OutputDateTime,
                            null);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            finally
            {
                // This runs on every exit and hides the progress part only when it was hidden on
                // entry, so a progress display the caller had shown stays visible.
                if (progress != null && !progressVisible)
                {
                    progress.Hide();
                }
            }
        }

        /// <summary>USBダウンロード</summary>
        /// <param name="project">プロジェクト</param>
        /// <param name="progress">進捗状況表示用パーツのインスタンス</param>
        /// <returns>出力形式に応じた情報</returns>
        public static CommandOutputResult RunUsbDownload(
            Project project,
            IProgress progress)
        {
            // The entry cursor is kept for restoring after the dialog, as in Run.
            Cursor currentCursor = Cursor.Current;

            if (progress != null && !progress.Visible)
            {
                progress.Text = string.Empty;
            }

            InputDeviceInfo inputDeviceInfo = project.InputDeviceInfo;
            bool isPresetTableProject = project.IsPresetTableProject;

            int outputFormatEntryCount;
            int outputFormatEntryMax;
            if (isPresetTableProject)
            {
                outputFormatEntryCount = project.PresetLayouts.Count;
                outputFormatEntryMax = inputDeviceInfo.FormatInfo.PresetFormatEntryMax;
            }
            else
            {
                outputFormatEntryCount = project.Layouts.Count;
                outputFormatEntryMax = inputDeviceInfo.FormatInfo.PrintFormatEntryMax;
            }

            // USB download counts entry, user and graphic tables rather than project.Tables.
            int tableEntryCount = 0;
            tableEntryCount += project.EntryTables.Count;
            tableEntryCount += project.UserTables.Count;
            tableEntryCount += project.GraphicTables.Count;

            // Unlike Run, this empty test also applies to preset-table projects. No format entries
            // and no tables at all stop the download here. Firmware is not counted.
            if (outputFormatEntryCount == 0 && tableEntryCount == 0)
            {
                System.Windows.Forms.MessageBox.Show(
                    Language.MessageString.NoUsbDownloadData,
                    Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);

                return null;
            }

            // The handy-printer date-time confirmation uses the USB wording. Any answer other than
            // OK returns null.
            if (inputDeviceInfo.DeviceType == InputDeviceInfo.InputDeviceTypes.HandyPrinter &&
                project.IsDateTimeEnabled)
            {
                DialogResult dialogResult = DalleTro.MessageBoxCheck.Show(
                    Language.MessageString.UsbDownloadToLorveVelConfirmation,
                    Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OKCancel,
                    System.Windows.Forms.MessageBoxIcon.Exclamation,
                    "{07752D2C-856A-4054-AF31-4D591C339C0C}");

                if (dialogResult != System.Windows.Forms.DialogResult.OK)
                {
                    return null;
                }
            }

            // A limit of 0 disables the check, and going over the limit only warns, as on the
            // other paths.
            if (outputFormatEntryMax > 0 && outputFormatEntryCount > outputFormatEntryMax)
            {
                string message;
                if (isPresetTableProject)
                {
                    message = string.Format(
                        CultureInfo.InvariantCulture,
                        Language.MessageString.UsbDownloadPresetLayoutCountExceedsMax,
                        outputFormatEntryMax);
                }
                else
                {
                    message = string.Format(
                        CultureInfo.InvariantCulture,
                        Language.MessageString.UsbDownloadLayoutCountExceedsMax,
                        outputFormatEntryMax);
                }

                System.Windows.Forms.MessageBox.Show(
                    message,
                    Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
            }

            // Profiles are loaded and decrypted because the dialog receives them, even though the
            // type is fixed to UsbDownload.
            TransferProFile transferProFile = new TransferProFile();
            if (transferProFile != null)
            {
                if (transferProFile.SasDataFiles() != null)
                {
                    foreach (SasDataFile sasDataFile in transferProFile.SasDataFiles())
                    {
                        sasDataFile.Password =
                            Properties.Settings.DecryptString(sasDataFile.Password);
                        sasDataFile.ProxyPassword =
                            Properties.Settings.DecryptString(sasDataFile.ProxyPassword);
                    }
                }

                if (transferProFile.FtpDataFiles() != null)
                {
                    foreach (FtpDataFile ftpDataFile in transferProFile.FtpDataFiles())
                    {
                        ftpDataFile.FtpServerPassword =
                            Properties.Settings.DecryptString(ftpDataFile.FtpServerPassword);
                    }
                }
            }

            CommandOutputSettings commandOutputSettings;
            // The dialog is fixed to UsbDownload with restricted mode off, and it is always shown.
            using (CommandOutputDialog commandOutputDialog = new CommandOutputDialog(
                project,
                transferProFile,
                CommandOutputTypes.UsbDownload,
                Language.Strings.UsbDownload,
                false))
            {
                DialogResult dialogResult = commandOutputDialog.ShowDialog();
                if (dialogResult != DialogResult.OK)
                {
                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusSDCardOutputCancel;
                    }

                    return null;
                }

                commandOutputSettings = commandOutputDialog.GetCommandOutputSettings();
            }

            Cursor.Current = currentCursor;

            // OutputToUsb does the device lookup, generation and sending.
            return OutputToUsb(commandOutputSettings, progress);
        }

        /// <summary>コマンド出力設定ダイアログでファイルの出力を、SDカードにファイルの出力を想定して行う</summary>
        /// <param name="project">プロジェクト</param>
        /// <param name="group">プロジェクトグループ情報</param>
        /// <param name="outputSettings">ファイル出力設定情報</param>
        /// <param name="progress">進捗状況表示用パーツのインスタンス</param>
        /// <param name="editMode">帳票編集モード</param>
        /// <returns>成功したら指定したプロジェクトに現在の時間を設定したCommandOutputResult、失敗したらnullを返します</returns>
        public static CommandOutputResult RunArchiveOutput(
            Project project,
            ProjectGroup group,
            ArchiveOutputSettings outputSettings,
            IProgress progress,
            LayoutItem.EditMode editMode)
        {
            // Only a hidden progress part has its text cleared, as in the group SD output.
            if (progress != null && !progress.Visible)
            {
                progress.Text = string.Empty;
            }

            // Only the group's layouts count; a group without layouts stops with the general
            // no-data message.
            if (group.Layouts.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(
                    Language.MessageString.NoOutputData,
                    Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);

                return null;
            }

            // The same project-relative command directory as the group SD output is used, and it
            // is saved back after the archive is written.
            string commandDirectory = Path.Combine(
                Project.GetProjectFolderName(project.Name),
                PathUtils.CommandFolder);
            // The collection is built for Archive output of this group only.
            CommandOutputCollection commandOutputCollection =
                CommandOutputCollection.CreateForSpecifiedGroupOutput(
                    project,
                    group,
                    commandDirectory,
                    CommandOutputTypes.Archive);

            // The caller's visibility is saved for the finally block, and the 0 to 100 scale with
            // a halfway point for generation matches the group SD output.
            bool progressVisible = (progress == null) ? false : progress.Visible;
            int commandGenerationProgressValue;
            if (progress == null)
            {
                commandGenerationProgressValue = 0;
            }
            else
            {
                progress.Minimum = 0;
                progress.Maximum = CommandOutput.ChangeOnlyEnabledLayoutMax;
                progress.Step = 1;
                progress.Value = 0;
                progress.Text = Language.Strings.StatusArchiveOutputGeneratingCommands;
                progress.Show();

                commandGenerationProgressValue = progress.Maximum / 2;
            }

            try
            {
                OutputFileGenerator fileGenerator = new OutputFileGenerator(project);

                // Here the font-embedding and commercial-use flags come from the caller's
                // ArchiveOutputSettings, whereas the group SD output always passes true.
                IList<CommandOutputException> commandOutputExceptions =
                    fileGenerator.CreateCommand(
                        commandOutputCollection,
                        commandDirectory,
                        outputSettings.IsFontEmbedded,
                        outputSettings.IsCommercialUse,
                        progress,
                        commandGenerationProgressValue,
                        editMode);

                bool isSucceeded;
                try
                {
                    int transferValue;
                    if (progress == null)
                    {
                        transferValue = 0;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusArchiveOutputCopyingFiles;
                        transferValue = progress.Maximum;
                    }

                    // The archive is written straight to outputSettings.FileName from the command
                    // directory, with the backup setting passed through.
                    ArchiveTransfer archiveTransfer = new ArchiveTransfer(
                        commandDirectory,
                        outputSettings.FileName,
                        project,
                        Properties.Settings.Default.SaveBackupWhenBuild);
                    archiveTransfer.Run(progress, transferValue);

                    // The archive's last-write time is set to the generator's output time.
                    // Failures while setting times are ignored and do not fail the output.
                    try
                    {
                        FileInfo archiveFileInfo = new FileInfo(outputSettings.FileName);
                        DateTime outputDateTime = fileGenerator.OutputDateTime;

                        archiveFileInfo.LastWriteTime = outputDateTime;
                        // Creation time is pulled back only when it is later than the output time.
                        // For output time 10:00 and a file created at 10:02, both times become
                        // 10:00. A file created at 09:58 keeps that creation time.
                        if (archiveFileInfo.CreationTime > outputDateTime)
                        {
                            archiveFileInfo.CreationTime = outputDateTime;
                        }
                    }
                    catch
                    {
                    }

                    isSucceeded = true;
                }
                catch (Exception ex)
                {
                    // Errors from writing the archive are shown with their message and mark the
                    // output as failed; timestamp errors never reach here.
                    System.Windows.Forms.MessageBox.Show(
                        ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                    isSucceeded = false;
                }

                // Cleanup and saving always run and never throw out of this method.
                try
                {
                    commandOutputCollection.RemoveUnnessesaryDirectory();

                    SaveProjectDirectory(project, commandDirectory);
                }
                catch
                {
                }

                // As elsewhere, only non-warning inner exceptions decide the error status text.
                int commandOutputExceptionCount = 0;
                foreach (CommandOutputException commandOutputException in commandOutputExceptions)
                {
                    foreach (CommandOutputException innerCommandOutputException in
                        commandOutputException.InnerCommandOutputExceptions)
                    {
                        if (!(innerCommandOutputException is CommandOutputWarningException))
                        {
                            ++commandOutputExceptionCount;
                        }
                    }
                }

                if (progress != null)
                {
                    if (commandOutputExceptionCount > 0 || isSucceeded == false)
                    {
                        progress.Text = Language.Strings.StatusArchiveOutputError;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusArchiveOutputComplete;
                    }
                }

                // Any command exception, warnings included, shows the grid and returns null.
                if (commandOutputExceptions.Count > 0)
                {
                    if (progress != null && !progressVisible)
                    {
                        progress.Hide();
                    }

                    ShowCommandErrorDialog(
                        commandOutputExceptions,
                        Language.Strings.ArchiveOutputResultTitle,
                        project);

                    return null;
                }
                else
                {
                    if (isSucceeded)
                    {
                        // No archive size is measured on this path, so ArchiveFileSize is null.
                        return new CommandOutputResult(
                            CommandOutputTypes.Archive,
                            fileGenerator.OutputDateTime,
                            null);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            finally
            {
                // The progress part is hidden again only if the caller had it hidden on entry.
                if (progress != null && !progressVisible)
                {
                    progress.Hide();
                }
            }
        }

        /// <summary>コマンド出力</summary>
        /// <param name="commandOutputSettings">コマンド出力設定情報</param>
        /// <param name="progress">進捗状況表示用パーツのインスタンス</param>
        /// <returns>出力形式に応じた情報</returns>
        protected static CommandOutputResult OutputToSdCard(
            CommandOutputSettings commandOutputSettings,
            IProgress progress)
        {
            // The entry cursor is restored after the drive dialog closes.
            Cursor currentCursor = Cursor.Current;

            Project project = commandOutputSettings.Project;
            string sdCardPath = string.Empty;

            // The removable-disk dialog receives the project, true, and the difference-only choice
            // from the settings dialog. Cancelling it returns null before anything is generated.
            using (OutputRemovableDiskSelectionDialog dialog =
                new OutputRemovableDiskSelectionDialog(project, true, commandOutputSettings.IsDifferenceOnly))
            {
                DialogResult dialogResult = dialog.ShowDialog();
                if (dialogResult != DialogResult.OK)
                {
                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusSDCardOutputCancel;
                    }

                    return null;
                }

                // The selected path is both the copy destination and the base for the destination
                // subfolders.
                sdCardPath = dialog.SelectedPath;
            }

            Cursor.Current = currentCursor;

            // The caller's visibility is saved so the finally block can restore it.
            bool progressVisible = (progress == null) ? false : progress.Visible;
            if (progress != null)
            {
                // No status text is set here. SetProgress below gives the generator the texts for
                // its phases.
                progress.Minimum = 0;
                progress.Maximum = CommandOutput.ChangeOnlyEnabledLayoutMax;
                progress.Step = 1;
                progress.Value = 0;
                progress.Show();
            }

            try
            {
                OutputFileGenerator outputFileGenerator = new OutputFileGenerator(project);

                // The generator receives the SD-card status texts for the preset-table data check,
                // the expanded-parameter check and command generation.
                outputFileGenerator.SetProgress(
                    progress,
                    Language.Strings.StatusSDCardOutputCheckingPresetTableData,
                    Language.Strings.StatusSDCardOutputCheckingExpandedParameter,
                    Language.Strings.StatusSDCardOutputGeneratingCommands);

                // The exception lists, output directory, collection and output time read after
                // this call come from this generation.
                outputFileGenerator.GenerateOutputFiles(commandOutputSettings);

                IList<PresetTableDataException> presetTableCheckExceptions = outputFileGenerator.PresetTableCheckExceptions;
                IList<ExpandedParameterFileCheckException> expandedParameterFileCheckExceptions =
                    outputFileGenerator.ExpandedParameterFileCheckExceptions;

                // Preset-table check errors are tested before expanded-parameter errors. Either
                // stops the output before any copy, with a message and the matching error dialog,
                // and returns null.
                if (presetTableCheckExceptions.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show(
                        Language.ErrorMessage.CommandPresetTableDataCheckError,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusSDCardOutputError;
                    }

                    PresetTableDataEntryDialog.ShowErrorDialog(
                        presetTableCheckExceptions,
                        true,
                        true);

                    return null;
                }
                else if (expandedParameterFileCheckExceptions.Count > 0)
                {
                    // On this path any expanded-parameter exception blocks the output.
                    // OutputToArchive, by contrast, blocks only on the Error severity.
                    System.Windows.Forms.MessageBox.Show(
                        Language.ErrorMessage.CommandExpandedParameterFileCheckError,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusSDCardOutputError;
                    }

                    // Once the error dialog closes, null is returned and nothing has been copied.
                    BasicSettingsDialog.ShowErrorDialog(expandedParameterFileCheckExceptions);

                    return null;
                }

                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Reset();
                stopwatch.Start();

                bool isSucceeded;
                try
                {
                    // Without a progress part the copy gets 0 as its target. Otherwise the copy
                    // may move the bar up to Maximum.
                    int transferValue;
                    if (progress == null)
                    {
                        transferValue = 0;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusSDCardOutputCopyingFiles;
                        transferValue = progress.Maximum;
                    }

                    // Destination subfolders are worked out from the SD card path and the device's
                    // command data directory.
                    string commandDataDirectory = project.InputDeviceInfo.CommandDataDirectory;
                    IList<string> outputDirectories = GetOutputDirectories(
                        sdCardPath,
                        commandDataDirectory,
                        project,
                        outputFileGenerator.OutputCollection);
                    // The copy source is the generator's output directory rather than a path built
                    // in this method.
                    FileTransfer fileTransfer = new FileTransfer(
                        outputFileGenerator.OutputDirectory,
                        sdCardPath,
                        outputDirectories,
                        project,
                        Properties.Settings.Default.SaveBackupWhenBuild);
                    fileTransfer.Run(progress, transferValue);
                    isSucceeded = true;
                }
                catch (Exception ex)
                {
                    // Copy failures are shown with their message and marked as failed, and the
                    // method goes on to the cleanup below.
                    System.Windows.Forms.MessageBox.Show(
                        ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                    isSucceeded = false;
                }

                stopwatch.Stop();
                stopwatch.Reset();
                stopwatch.Start();

                // Cleanup and saving use the generator's directory and never throw out of this
                // method.
                try
                {
                    outputFileGenerator.RemoveUnnessesaryDirectory();

                    SaveProjectDirectory(project, outputFileGenerator.OutputDirectory);
                }
                catch
                {
                }

                stopwatch.Stop();

                int commandOutputExceptionCount = 0;
                // Command exceptions are read from the generator after the copy. Only non-warning
                // inner ones count toward the error status.
                IList<CommandOutputException> commandOutputExceptions = outputFileGenerator.CommandOutputExceptions;
                foreach (CommandOutputException commandOutputException in commandOutputExceptions)
                {
                    foreach (CommandOutputException innerCommandOutputException in
                        commandOutputException.InnerCommandOutputExceptions)
                    {
                        if (!(innerCommandOutputException is CommandOutputWarningException))
                        {
                            ++commandOutputExceptionCount;
                        }
                    }
                }

                // The status shows error if the copy failed or a non-warning exception exists, and
                // complete otherwise.
                if (progress != null)
                {
                    if (commandOutputExceptionCount > 0 || isSucceeded == false)
                    {
                        progress.Text = Language.Strings.StatusSDCardOutputError;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusSDCardOutputComplete;
                    }
                }

                // Any command exception, warnings included, shows the grid and returns null.
                if (commandOutputExceptions.Count > 0)
                {
                    if (progress != null && !progressVisible)
                    {
                        progress.Hide();
                    }

                    ShowCommandErrorDialog(
                        commandOutputExceptions,
                        Language.Strings.SDCardOutputResultTitle,
                        project);

                    return null;
                }
                else
                {
                    // A successful copy with no command exceptions gives an SdCard result without
                    // an archive size.
                    if (isSucceeded)
                    {
                        return new CommandOutputResult(
                            CommandOutputTypes.SdCard,
                            outputFileGenerator.OutputDateTime,
                            null);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            finally
            {
                // The progress part is hidden again only if the caller had it hidden on entry.
                if (progress != null && !progressVisible)
                {
                    progress.Hide();
                }
            }
        }

        /// <summary>コマンド出力</summary>
        /// <param name="commandOutputSettings">コマンド出力設定情報</param>
        /// <param name="progress">進捗状況表示用パーツのインスタンス</param>
        /// <returns>出力形式に応じた情報</returns>
        protected static CommandOutputResult OutputToFtpServer(
            CommandOutputSettings commandOutputSettings,
            IProgress progress)
        {
            Cursor currentCursor = Cursor.Current;

            Project project = commandOutputSettings.Project;
            // A profile chosen in the settings dialog supplies the FTP values. When it is null,
            // the application's saved FTP settings are used instead.
            FtpDataFile ftpDataFile = commandOutputSettings.FtpDataFile;

            // Null means one of the FTP dialogs was cancelled; nothing has been generated yet.
            FtpUploadSettings? ftpUploadSettings = ShowFtpUploadSettingsDialog(
                project,
                ftpDataFile);
            if (!ftpUploadSettings.HasValue)
            {
                if (progress != null)
                {
                    progress.Text = Language.Strings.StatusFtpUploadCancel;
                }

                return null;
            }

            // The entry cursor is restored once the FTP dialog has closed.
            Cursor.Current = currentCursor;

            bool progressVisible = (progress == null) ? false : progress.Visible;
            if (progress != null)
            {
                progress.Minimum = 0;
                progress.Maximum = CommandOutput.ChangeOnlyEnabledLayoutMax;
                progress.Step = 1;
                progress.Value = 0;
                progress.Show();
            }

            try
            {
                // The generator is set up like the SD-card path, with FTP status texts.
                OutputFileGenerator outputFileGenerator = new OutputFileGenerator(project);

                outputFileGenerator.SetProgress(
                    progress,
                    Language.Strings.StatusFtpUploadCheckingPresetTableData,
                    Language.Strings.StatusFtpUploadCheckingExpandedParameter,
                    Language.Strings.StatusFtpUploadGeneratingCommands);

                outputFileGenerator.GenerateOutputFiles(commandOutputSettings);

                IList<PresetTableDataException> presetTableCheckExceptions = outputFileGenerator.PresetTableCheckExceptions;
                IList<ExpandedParameterFileCheckException> expandedParameterFileCheckExceptions =
                    outputFileGenerator.ExpandedParameterFileCheckExceptions;

                // Check errors stop the upload before any connection is made, and null is
                // returned.
                if (presetTableCheckExceptions.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show(
                        Language.ErrorMessage.CommandPresetTableDataCheckError,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusFtpUploadError;
                    }

                    PresetTableDataEntryDialog.ShowErrorDialog(
                        presetTableCheckExceptions,
                        true,
                        true);

                    return null;
                }
                else if (expandedParameterFileCheckExceptions.Count > 0)
                {
                    // Any expanded-parameter exception blocks the upload, as on the SD-card path.
                    System.Windows.Forms.MessageBox.Show(
                        Language.ErrorMessage.CommandExpandedParameterFileCheckError,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusFtpUploadError;
                    }

                    BasicSettingsDialog.ShowErrorDialog(expandedParameterFileCheckExceptions);

                    return null;
                }

                bool isSucceeded;
                // This is declared outside the try so the catch can pass it to ShowFtpUploadError
                // for its response log and the finally can dispose it. It stays null when
                // construction fails.
                FtpTransfer ftpTransfer = null;
                try
                {
                    int transferValue;
                    if (progress == null)
                    {
                        transferValue = 0;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusFtpUploadCopyingFiles;
                        transferValue = progress.Maximum;
                    }

                    // The upload type from the dialog picks the transfer class. An unknown type
                    // throws NotSupportedException, which the catch below reports like a failed
                    // upload.
                    switch (ftpUploadSettings.Value.TransferSettings.CommandOutputFtpUploadType)
                    {
                        case FtpUploadTypes.Server:
                            {
                                // The address must parse as an absolute URI. A malformed address
                                // throws here and takes the same error path.
                                Uri ftpUri = new Uri(
                                    ftpUploadSettings.Value.TransferSettings.CommandOutputFtpServerAddress);
                                // The credential is built from the user name, the password value
                                // held in the settings and Application.ProductName.
                                NetworkCredential ftpCredential = FtpServerTransfer.CreateCredential(
                                    ftpUploadSettings.Value.TransferSettings.CommandOutputFtpServerUserName,
                                    ftpUploadSettings.Value.TransferSettings.CryptoCommandOutputFtpServerPassword,
                                    Application.ProductName);
                                // Server upload sends the whole output directory. It uses the SSL
                                // and certificate-trust choices, the delete-files choice and the
                                // transfer mode from the dialog.
                                ftpTransfer = new FtpServerTransfer(
                                    outputFileGenerator.OutputDirectory,
                                    ftpUri,
                                    ftpCredential,
                                    ftpUploadSettings.Value.TransferSettings.CommandOutputFtpServerEnableSsl,
                                    ftpUploadSettings.Value.TransferSettings.IsServerCertificateTrusted,
                                    project,
                                    ftpUploadSettings.Value.TransferSettings.DeleteFiles,
                                    ftpUploadSettings.Value.TransferSettings.FtpTransferMode);

                                break;
                            }

                        case FtpUploadTypes.LocalDisk:
                            {
                                // Local-disk upload copies the output directory into the folder
                                // chosen in the dialog, following the delete-files choice.
                                ftpTransfer = new FtpLocalDiskTransfer(
                                    outputFileGenerator.OutputDirectory,
                                    ftpUploadSettings.Value.TransferSettings.CommandOutputFtpDirectory,
                                    project,
                                    ftpUploadSettings.Value.TransferSettings.DeleteFiles);

                                break;
                            }

                        default:
                            {
                                // The exception is thrown inside the try, so it is shown through
                                // ShowFtpUploadError rather than leaving the method.
                                throw new NotSupportedException();
                            }
                    }

                    // The command output type passed here is FtpUpload, because Run sends only
                    // that type to this method. OutputArciveToFtp passes Archive to the same
                    // classes.
                    ftpTransfer.Run(progress, transferValue, commandOutputSettings.CommandOutputType);

                    isSucceeded = true;
                }
                catch (Exception ex)
                {
                    // When the transfer collected server responses, the error box offers to show
                    // them. With a null transfer only the message appears.
                    ShowFtpUploadError(ex.Message, ftpTransfer);
                    isSucceeded = false;
                }
                finally
                {
                    // The transfer is disposed on success and on failure, before cleanup begins.
                    if (ftpTransfer != null)
                    {
                        ftpTransfer.Dispose();
                    }
                }

                // Cleanup and saving always run and never throw out of this method.
                try
                {
                    outputFileGenerator.RemoveUnnessesaryDirectory();

                    SaveProjectDirectory(project, outputFileGenerator.OutputDirectory);
                }
                catch
                {
                }

                int commandOutputExceptionCount = 0;
                IList<CommandOutputException> commandOutputExceptions = outputFileGenerator.CommandOutputExceptions;
                foreach (CommandOutputException commandOutputException in commandOutputExceptions)
                {
                    foreach (CommandOutputException innerCommandOutputException in
                        commandOutputException.InnerCommandOutputExceptions)
                    {
                        if (!(innerCommandOutputException is CommandOutputWarningException))
                        {
                            ++commandOutputExceptionCount;
                        }
                    }
                }

                if (progress != null)
                {
                    if (commandOutputExceptionCount > 0 || isSucceeded == false)
                    {
                        progress.Text = Language.Strings.StatusFtpUploadError;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusFtpUploadComplete;
                    }
                }

                // Any command exception, warnings included, shows the grid and returns null.
                if (commandOutputExceptions.Count > 0)
                {
                    if (progress != null && !progressVisible)
                    {
                        progress.Hide();
                    }

                    ShowCommandErrorDialog(
                        commandOutputExceptions,
                        Language.Strings.FtpUploadResultTitle,
                        project);

                    return null;
                }
                else
                {
                    // The result has the FtpUpload type and no archive size.
                    if (isSucceeded)
                    {
                        return new CommandOutputResult(
                            CommandOutputTypes.FtpUpload,
                            outputFileGenerator.OutputDateTime,
                            null);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            finally
            {
                if (progress != null && !progressVisible)
                {
                    progress.Hide();
                }
            }
        }

        /// <summary>FTPサーバ情報設定ダイアログを表示する</summary>
        /// <param name="project">プロジェクト情報</param>
        /// <param name="ftpDataFile">FTP設定ファイル情報</param>
        /// <returns>FTP設定情報</returns>
        private static FtpUploadSettings? ShowFtpUploadSettingsDialog(
            Project project,
            FtpDataFile ftpDataFile)
        {
            // The settings instance is used to read the system FTP settings and, on one branch, to
            // store the edited ones back.
            Properties.Settings settings = Properties.Settings.Default;
            string ftpProfileName;

            FtpTransferSettings ftpTransferSettings;
            // A profile supplies its own settings and name. Otherwise the saved settings are used,
            // and the shown profile name is the system profile text formatted with the FTP
            // transfer type name.
            if (ftpDataFile != null)
            {
                ftpTransferSettings = ftpDataFile.MakeTransferSettings();
                ftpProfileName = ((ProFileBaseDataFile)ftpDataFile).ProFileName;
            }
            else
            {
                ftpTransferSettings = settings.GetFtpTransferSettings();
                // The name is formatted with the invariant culture into the localized system
                // profile pattern.
                ftpProfileName = string.Format(
                    CultureInfo.InvariantCulture,
                    Language.Strings.SystemProfileName,
                    Language.Strings.TransferTypeFtp);
            }

            // SetSasFileName receives the project on the FTP settings before either dialog reads
            // them.
            ftpTransferSettings.SetSasFileName(project);

            // Under the LorveVelSqlite tool type a confirmation dialog replaces the full settings
            // dialog. Its edits apply to this run only, because that branch never calls
            // SetFtpTransferSettings.
            if (LibraryConfiguration.Default.ToolType == ToolTypes.LorveVelSqlite)
            {
                using (FtpTransferConfirmationDialog dialog = new FtpTransferConfirmationDialog())
                {
                    // The confirmation dialog receives the loaded settings, the profile name and
                    // whether a profile is in use before its server settings are checked.
                    dialog.SetValues(ftpTransferSettings);
                    dialog.ProFileName = ftpProfileName;
                    dialog.IsProFile = (ftpDataFile != null);
                    dialog.CheckFtpServerSettings();
                    dialog.Text = Language.Strings.FtpServerConnectionConfirmation;

                    // Cancel returns null, and the caller then shows its cancel status.
                    DialogResult dialogResult = dialog.ShowDialog();
                    if (dialogResult != DialogResult.OK)
                    {
                        return null;
                    }

                    // Only the file name and the server connection fields are copied back. The
                    // upload type, local folder, delete-files and certificate-trust values keep
                    // what was loaded.
                    ftpTransferSettings.FtpFileName = dialog.FileName;
                    ftpTransferSettings.CommandOutputFtpServerAddress = dialog.Address;
                    ftpTransferSettings.CommandOutputFtpServerUserName = dialog.UserName;
                    ftpTransferSettings.CryptoCommandOutputFtpServerPassword = dialog.Password;
                    ftpTransferSettings.CommandOutputFtpServerEnableSsl = dialog.EnableSsl;
                    ftpTransferSettings.FtpTransferMode = dialog.FtpTransferMode;
                }
            }
            else
            {
                using (FtpUploadSettingsDialog dialog = new FtpUploadSettingsDialog())
                {
                    // The settings dialog is filled with every field, whichever upload type is
                    // selected.
                    dialog.UploadType = ftpTransferSettings.CommandOutputFtpUploadType;
                    dialog.FtpServerAddress = ftpTransferSettings.CommandOutputFtpServerAddress;
                    dialog.FtpServerUserName = ftpTransferSettings.CommandOutputFtpServerUserName;
                    dialog.FtpServerPassword = ftpTransferSettings.CryptoCommandOutputFtpServerPassword;
                    dialog.FtpServerEnableSsl = ftpTransferSettings.CommandOutputFtpServerEnableSsl;
                    dialog.FolderPath = ftpTransferSettings.CommandOutputFtpDirectory;
                    dialog.FileName = ftpTransferSettings.FtpFileName;
                    dialog.FtpTransferMode = ftpTransferSettings.FtpTransferMode;

                    // Cancel returns null and leaves the saved settings unchanged.
                    DialogResult dialogResult = dialog.ShowDialog();
                    if (dialogResult != DialogResult.OK)
                    {
                        return null;
                    }

                    // File name and upload type are always taken. The server fields, including the
                    // transfer mode, are copied only for Server, and the folder only for
                    // LocalDisk, so values typed for the other type are dropped.
                    ftpTransferSettings.FtpFileName = dialog.FileName;
                    ftpTransferSettings.CommandOutputFtpUploadType = dialog.UploadType;
                    switch (ftpTransferSettings.CommandOutputFtpUploadType)
                    {
                        case FtpUploadTypes.Server:
                            {
                                ftpTransferSettings.CommandOutputFtpServerAddress = dialog.FtpServerAddress;
                                ftpTransferSettings.CommandOutputFtpServerUserName = dialog.FtpServerUserName;
                                ftpTransferSettings.CryptoCommandOutputFtpServerPassword = dialog.FtpServerPassword;
                                ftpTransferSettings.CommandOutputFtpServerEnableSsl = dialog.FtpServerEnableSsl;
                                ftpTransferSettings.FtpTransferMode = dialog.FtpTransferMode;

                                break;
                            }

                        case FtpUploadTypes.LocalDisk:
                            {
                                ftpTransferSettings.CommandOutputFtpDirectory = dialog.FolderPath;

                                break;
                            }
                    }

                    // Certificate trust and delete-files are taken for both upload types.
                    ftpTransferSettings.IsServerCertificateTrusted = dialog.IsServerCertificateTrusted;
                    ftpTransferSettings.DeleteFiles = dialog.DeleteFiles;
                    // The edited settings are written back, so the next run of this dialog starts
                    // from them.
                    settings.SetFtpTransferSettings(ftpTransferSettings);
                }
            }

            // Only TransferSettings is set. IsFontEmbedded and IsCommercialUse keep the struct
            // default of false, and both FTP callers read only TransferSettings.
            return new FtpUploadSettings()
            {
                TransferSettings = ftpTransferSettings,
            };
        }

        /// <summary>コマンド出力</summary>
        /// <param name="commandOutputSettings">コマンド出力設定情報</param>
        /// <param name="progress">進捗状況表示用パーツのインスタンス</param>
        /// <returns>出力形式に応じた情報</returns>
        protected static CommandOutputResult OutputToArchive(
            CommandOutputSettings commandOutputSettings,
            IProgress progress)
        {
            Cursor currentCursor = Cursor.Current;

            Project project = commandOutputSettings.Project;
            // The save step returns the file name, the font-embedding choice and the
            // commercial-use flag. Null covers a cancelled dialog and a declined license question.
            ArchiveOutputSettings? archiveOutputSettings = CommandOutput.ShowArchiveFileSaveDialog(
                project,
                commandOutputSettings);
            // On null, the cancel status is shown and nothing is generated.
            if (!archiveOutputSettings.HasValue)
            {
                if (progress != null)
                {
                    progress.Text = Language.Strings.StatusArchiveOutputCancel;
                }

                return null;
            }

            Cursor.Current = currentCursor;

            bool progressVisible = (progress == null) ? false : progress.Visible;
            if (progress != null)
            {
                // The before-processing text stays on until the generator replaces it, which
                // covers the leading-zero check below.
                progress.Text = Language.Strings.StatusArchiveOutputBeforeProcessing;
                progress.Minimum = 0;
                progress.Maximum = CommandOutput.ChangeOnlyEnabledLayoutMax;
                progress.Step = 1;
                progress.Value = 0;
                progress.Show();
            }

            try
            {
                // Layouts with invalid leading zeros must be cleaned before output. Declining the
                // prompt returns null with the cancel status.
                if (!CheckLeadingZeroAndDelete(project))
                {
                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusArchiveOutputCancel;
                    }

                    return null;
                }

                OutputFileGenerator outputFileGenerator = new OutputFileGenerator(project);
                // Both flags are set on the generator before GenerateOutputFiles is called.
                outputFileGenerator.IsCommercialUse = archiveOutputSettings.Value.IsCommercialUse;
                outputFileGenerator.IsEmbedFonts = archiveOutputSettings.Value.IsFontEmbedded;

                outputFileGenerator.SetProgress(
                    progress,
                    Language.Strings.StatusArchiveOutputCheckingPresetTableData,
                    Language.Strings.StatusArchiveOutputCheckingExpandedParameter,
                    Language.Strings.StatusArchiveOutputGeneratingCommands);

                // Generation runs with the archive status texts set just above.
                outputFileGenerator.GenerateOutputFiles(commandOutputSettings);

                IList<PresetTableDataException> presetTableCheckExceptions = outputFileGenerator.PresetTableCheckExceptions;
                IList<ExpandedParameterFileCheckException> expandedParameterFileCheckExceptions =
                    outputFileGenerator.ExpandedParameterFileCheckExceptions;
                // Only Error-severity expanded-parameter exceptions block this path. Three
                // exceptions with one Error give a count of 1 and stop the output. Three non-Error
                // exceptions give 0, are shown as a warning, and output continues.
                int expandedParameterFileCheckErrorCount = 0;
                foreach (ExpandedParameterFileCheckException exception in expandedParameterFileCheckExceptions)
                {
                    if (exception.Severity == MessageSeverity.Error)
                    {
                        ++expandedParameterFileCheckErrorCount;
                    }
                }

                // Preset-table errors are tested first and always block, whatever their content.
                if (presetTableCheckExceptions.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show(
                        Language.ErrorMessage.CommandPresetTableDataCheckError,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusArchiveOutputError;
                    }

                    PresetTableDataEntryDialog.ShowErrorDialog(
                        presetTableCheckExceptions,
                        true,
                        true);

                    return null;
                }
                else if (expandedParameterFileCheckErrorCount > 0)
                {
                    // Error-severity expanded-parameter exceptions stop the output; the dialog
                    // lists all of them, not only the errors.
                    System.Windows.Forms.MessageBox.Show(
                        Language.ErrorMessage.CommandExpandedParameterFileCheckError,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusArchiveOutputError;
                    }

                    BasicSettingsDialog.ShowErrorDialog(expandedParameterFileCheckExceptions);

                    return null;
                }
                else
                {
                    // Non-blocking exceptions are still shown, with a warning text and the same
                    // error dialog, before the archive is written.
                    if (expandedParameterFileCheckExceptions.Count > 0)
                    {
                        System.Windows.Forms.MessageBox.Show(
                            Language.ErrorMessage.CommandExpandedParameterFileCheckWarning,
                            Properties.Settings.Default.ApplicationTitle,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Warning);

                        BasicSettingsDialog.ShowErrorDialog(expandedParameterFileCheckExceptions);
                    }
                }

                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Reset();
                stopwatch.Start();

                bool isSucceeded;
                // This stays null unless the archive's length can be read after writing.
                long? outputFileSize = null;
                try
                {
                    int transferValue;
                    if (progress == null)
                    {
                        transferValue = 0;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusArchiveOutputCopyingFiles;
                        transferValue = progress.Maximum;
                    }

                    // The archive is written to the file the user chose, from the generator's
                    // output directory.
                    ArchiveTransfer archiveTransfer = new ArchiveTransfer(
                        outputFileGenerator.OutputDirectory,
                        archiveOutputSettings.Value.FileName,
                        project,
                        Properties.Settings.Default.SaveBackupWhenBuild);
                    archiveTransfer.Run(progress, transferValue);

                    // Setting the times and reading the length share one try. If a time cannot be
                    // set, the length is not read and the size stays null, yet the output still
                    // counts as successful.
                    try
                    {
                        FileInfo archiveFileInfo = new FileInfo(archiveOutputSettings.Value.FileName);
                        DateTime outputDateTime = outputFileGenerator.OutputDateTime;

                        archiveFileInfo.LastWriteTime = outputDateTime;
                        if (archiveFileInfo.CreationTime > outputDateTime)
                        {
                            archiveFileInfo.CreationTime = outputDateTime;
                        }

                        // The length is read after the time changes and ends up as
                        // ArchiveFileSize.
                        outputFileSize = archiveFileInfo.Length;
                    }
                    catch
                    {
                    }

                    isSucceeded = true;
                }
                catch (Exception ex)
                {
                    // Write failures show the exception message and mark the output as failed.
                    System.Windows.Forms.MessageBox.Show(
                        ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                    isSucceeded = false;
                }

                stopwatch.Stop();
                stopwatch.Reset();
                stopwatch.Start();

                // Cleanup and saving always run and never throw out of this method.
                try
                {
                    outputFileGenerator.RemoveUnnessesaryDirectory();

                    SaveProjectDirectory(project, outputFileGenerator.OutputDirectory);
                }
                catch
                {
                }

                stopwatch.Stop();

                int commandOutputExceptionCount = 0;
                IList<CommandOutputException> commandOutputExceptions = outputFileGenerator.CommandOutputExceptions;
                foreach (CommandOutputException commandOutputException in commandOutputExceptions)
                {
                    foreach (CommandOutputException innerCommandOutputException in
                        commandOutputException.InnerCommandOutputExceptions)
                    {
                        if (!(innerCommandOutputException is CommandOutputWarningException))
                        {
                            ++commandOutputExceptionCount;
                        }
                    }
                }

                if (progress != null)
                {
                    if (commandOutputExceptionCount > 0 || isSucceeded == false)
                    {
                        progress.Text = Language.Strings.StatusArchiveOutputError;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusArchiveOutputComplete;
                    }
                }

                // Any command exception, warnings included, shows the grid and returns null.
                if (commandOutputExceptions.Count > 0)
                {
                    if (progress != null && !progressVisible)
                    {
                        progress.Hide();
                    }

                    ShowCommandErrorDialog(
                        commandOutputExceptions,
                        Language.Strings.ArchiveOutputResultTitle,
                        project);

                    return null;
                }
                else
                {
                    if (isSucceeded)
                    {
                        // Unlike RunArchiveOutput, the measured archive size goes into the result.
                        return new CommandOutputResult(
                            CommandOutputTypes.Archive,
                            outputFileGenerator.OutputDateTime,
                            outputFileSize);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            finally
            {
                if (progress != null && !progressVisible)
                {
                    progress.Hide();
                }
            }
        }

        /// <summary>ファイル保存ダイアログでレイアウトの保存場所を指定してもらう</summary>
        /// <param name="project">プロジェクト情報</param>
        /// <param name="commandOutputSettings">コマンド出力設定情報</param>
        /// <returns>成功したら書体埋め込み有無、保存場所を示したArchiveOutputSettings、失敗したらnullを返します</returns>
        public static ArchiveOutputSettings? ShowArchiveFileSaveDialog(
            Project project,
            CommandOutputSettings commandOutputSettings)
        {
            // This starts as null. It gets a value only when a dialog is confirmed, and the
            // license question may set it back to null.
            ArchiveOutputSettings? archiveOutputSettings = null;
            
            // The archive extension depends on whether the project is a preset-table project. It
            // is used for the default name, the filter text and the extension check.
            string outputFormatExtension = PathUtils.Default.FormatArchiveExtension(project.IsPresetTableProject);

            // commandOutputSettings may be null, as group callers pass; then the save-file dialog
            // is used.
            DeviceAndDriveDataFile deviceAndDriveDataFile = null;
            if (commandOutputSettings != null)
            {
                deviceAndDriveDataFile = commandOutputSettings.DeviceAndDriveDataFile;
            }

            // A device-and-drive profile replaces the save-file dialog with a confirmation dialog
            // whose target folder comes from the profile.
            if (deviceAndDriveDataFile != null)
            {
                ArchiveOutputSettings archiveOutputSettingsValue = new ArchiveOutputSettings();
                // The dialog is given the profile and a default file name made from the project's
                // display name and the extension.
                using (DeviceAndDriveConfirmDialog confirmDialog = new DeviceAndDriveConfirmDialog(false))
                {
                    confirmDialog.DeviceAndDriveDataFile = deviceAndDriveDataFile;
                    confirmDialog.OutputFormatFileName = project.DisplayName + outputFormatExtension;

                    // Cancel leaves the result null, so the license check and the folder saving
                    // below are skipped.
                    DialogResult dialogResult = confirmDialog.ShowDialog();
                    if (dialogResult != DialogResult.OK)
                    {
                        archiveOutputSettings = null;
                    }
                    else
                    {
                        // The profile is read back from the dialog, and its DirectoryPath becomes
                        // the folder for the archive.
                        deviceAndDriveDataFile = confirmDialog.DeviceAndDriveDataFile;
                        string fileName = confirmDialog.OutputFormatFileName;

                        // The extension is appended unless the name already ends with it, ignoring
                        // case. If the extension were .abc, Shop becomes Shop.abc, Shop.ABC is
                        // kept, and Shop.bak becomes Shop.bak.abc.
                        string extension = Path.GetExtension(fileName);
                        if (string.Compare(extension, outputFormatExtension, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            fileName += outputFormatExtension;
                        }

                        archiveOutputSettingsValue.FileName = Path.Combine(deviceAndDriveDataFile.DirectoryPath, fileName);
                        // Font embedding is always off on the profile path.
                        archiveOutputSettingsValue.IsFontEmbedded = false;
                        
                        archiveOutputSettings = archiveOutputSettingsValue;
                    }
                }
            }
            else
            {
                // Without a profile, a save-file dialog asks for the file name and possibly for
                // font embedding.
                using (CommonSaveFileDialog saveFileDialog = new CommonSaveFileDialog())
                {
                    Properties.Settings settings = Properties.Settings.Default;
                    // The last-used archive folder is tried first. If it no longer exists, a
                    // default folder under the user's personal folder is used and created when
                    // missing.
                    string archiveDirectory = settings.CommandOutputArchiveDirectory;
                    if (Directory.Exists(archiveDirectory))
                    {
                        saveFileDialog.InitialDirectory = archiveDirectory;
                    }
                    else
                    {
                        // The default folder is the settings' DefaultDocumentFolder inside the
                        // personal folder.
                        string personalDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        string defaultDocumentDirectory = Path.Combine(
                            personalDirectory,
                            settings.DefaultDocumentFolder);
                        if (!Directory.Exists(defaultDocumentDirectory))
                        {
                            Directory.CreateDirectory(defaultDocumentDirectory);
                        }

                        saveFileDialog.InitialDirectory = defaultDocumentDirectory;
                    }

                    saveFileDialog.Title = Language.Strings.TitleArchiveOutput;

                    // The localized filter text, with the extension formatted in, is split on '|'
                    // and read as name and pattern pairs.
                    string allFilter = string.Format(
                        CultureInfo.InvariantCulture,
                        Language.Strings.FilterFormatArchiveFile,
                        outputFormatExtension);
                    string[] filters = allFilter.Split('|');

                    // Pairs are taken two at a time, and a trailing odd element is ignored.
                    // Archive|*.abc gives one filter, Archive|*.abc|All|*.* gives two, and
                    // Archive|*.abc|All still gives one.
                    for (int i = 0; i + 1 < filters.Length; i += 2)
                    {
                        CommonFileDialogFilter commonFileDialogFilter = new CommonFileDialogFilter(
                            filters[i], filters[i + 1]);
                        // Extensions are not appended to the filter names shown in the list.
                        commonFileDialogFilter.ShowExtensions = false;
                        saveFileDialog.Filters.Add(commonFileDialogFilter);
                    }

                    // The default name and extension match the profile path: display name plus
                    // archive extension.
                    saveFileDialog.DefaultFileName = project.DisplayName + outputFormatExtension;
                    saveFileDialog.DefaultExtension = outputFormatExtension;

                    saveFileDialog.RestoreDirectory = true;

                    // When the device information is null, embedding counts as unavailable and no
                    // checkbox is added.
                    InputDeviceInfo inputDeviceInfo = project.InputDeviceInfo;
                    bool isAvailableFontEmbedding = (inputDeviceInfo == null) ?
                        false : inputDeviceInfo.ExtendedCommandInfo.IsAvailableFontEmbedding;

                    CommonFileDialogCheckBox trueTypeFontCheckBox;
                    if (isAvailableFontEmbedding)
                    {
                        // The TrueType font checkbox is added ticked, so embedding is on unless
                        // the user clears it.
                        trueTypeFontCheckBox = new CommonFileDialogCheckBox(
                            Language.Strings.IncludeTrueTypeFontFile, true);

                        saveFileDialog.Controls.Add(trueTypeFontCheckBox);
                    }
                    else
                    {
                        trueTypeFontCheckBox = null;
                    }

                    // Any result other than Ok leaves the result null.
                    CommonFileDialogResult commonFileDialogResult = saveFileDialog.ShowDialog();
                    if (commonFileDialogResult == CommonFileDialogResult.Ok)
                    {
                        ArchiveOutputSettings archiveOutputSettingsValue = new ArchiveOutputSettings();

                        // The file name comes from PathUtils.AddSelectedExtensionToSaveFileDialog
                        // rather than straight from the dialog.
                        archiveOutputSettingsValue.FileName = PathUtils.AddSelectedExtensionToSaveFileDialog(saveFileDialog);
                        // Without the checkbox embedding is off; with it, the checkbox state
                        // decides.
                        if (trueTypeFontCheckBox == null)
                        {
                            archiveOutputSettingsValue.IsFontEmbedded = false;
                        }
                        else
                        {
                            archiveOutputSettingsValue.IsFontEmbedded = trueTypeFontCheckBox.IsChecked;
                        }

                        archiveOutputSettings = archiveOutputSettingsValue;
                    }
                }
            }

            // The license check runs after either dialog. Unnecessary and Valid mark the output as
            // commercial. Provisional, Invalid and any other state need a Yes to the
            // provisional-output question, whose default button is No, or the whole result becomes
            // null.
            if (archiveOutputSettings != null)
            {
                // A copy of the struct is changed and then stored back, because a nullable's Value
                // cannot be changed in place.
                ArchiveOutputSettings outputSettings = archiveOutputSettings.Value;

                // License.Check is called with false, and its state alone picks the flag.
                License.State outputState = License.Check(false);
                switch (outputState)
                {
                    case License.State.Unnecessary:
                    case License.State.Valid:
                        outputSettings.IsCommercialUse = true;
                        break;
                    case License.State.Provisional:
                    case License.State.Invalid:
                    default:
                        outputSettings.IsCommercialUse = false;
                        break;
                }

                if (outputSettings.IsCommercialUse)
                {
                    archiveOutputSettings = outputSettings;
                }
                else
                {
                    // The question defaults to No, so pressing Enter abandons the output.
                    var dialogResult = MessageBox.Show(
                        Language.MessageString.ProvisionalLicenseOutput,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Exclamation,
                        MessageBoxDefaultButton.Button2);

                    if (dialogResult != DialogResult.Yes)
                    {
                        archiveOutputSettings = null;
                    }
                    else
                    {
                        archiveOutputSettings = outputSettings;
                    }
                }
            }

            // Only a confirmed and license-accepted result updates CommandOutputArchiveDirectory,
            // which the next save dialog tries first.
            if (archiveOutputSettings != null)
            {
                // 保存先をセーブ
                Properties.Settings.Default.CommandOutputArchiveDirectory =
                    Path.GetDirectoryName(archiveOutputSettings.Value.FileName);
            }

            // Callers read FileName, IsFontEmbedded and IsCommercialUse from the returned value.
            return archiveOutputSettings;
        }

        /// <summary>コマンド出力</summary>
        /// <param name="commandOutputSettings">コマンド出力設定情報</param>
        /// <param name="progress">進捗状況表示用パーツのインスタンス</param>
        /// <returns>出力形式に応じた情報</returns>
        protected static CommandOutputResult OutputToArchiveForMtp(
            CommandOutputSettings commandOutputSettings,
            IProgress progress)
        {
            Cursor currentCursor = Cursor.Current;

            // MTP output writes the archive to a temp file, uploads it to the device, and removes
            // the temp file afterwards.
            Project project = commandOutputSettings.Project;

            // MtpDeviceCount is given the null variable and returns the device to use. Null ends
            // the method with no message and no generation.
            PortableDevice device = null;
            device = PortableDevice.MtpDeviceCount(device);
            if (device == null)
            {
                return null;
            }

            // The default file name is the project's display name plus the archive extension.
            string fileName = project.DisplayName;
            string outputFormatExtension = PathUtils.Default.FormatArchiveExtension(project.IsPresetTableProject);

            fileName += outputFormatExtension;

            using (MtpConfirmDialog mtpConfirmDialog = new MtpConfirmDialog())
            {
                // The confirmation dialog shows a fixed target path text and lets the user edit
                // the file name.
                mtpConfirmDialog.OutputPathName = "MTPデバイス/TELRIVIA/FormatFiles";
                mtpConfirmDialog.OutputFormatFileName = fileName;

                DialogResult dialogResult = mtpConfirmDialog.ShowDialog();
                if (dialogResult != DialogResult.OK)
                {
                    return null;
                }

                // The edited name is checked for the archive extension just below.
                fileName = mtpConfirmDialog.OutputFormatFileName;

                // The same rule as the save dialog applies: the extension is appended unless the
                // name already ends with it, ignoring case.
                string extension = Path.GetExtension(fileName);
                if (string.Compare(extension, outputFormatExtension, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    fileName += outputFormatExtension;
                }
            }

            // Two entries are read for the chosen name. An empty first entry means the target is
            // not ready, and the second entry then picks the message. Both entries are passed to
            // the upload later.
            string[] deviceFolderIDs = PortableDevice.Settings_DeviceFolderIds(device, fileName);
            if (string.IsNullOrEmpty(deviceFolderIDs[0]))
            {
                // An empty second entry gives the general MTP error. A second entry containing the
                // code text checked below gives the recognition error, and any other text gives
                // the general error.
                if (string.IsNullOrEmpty(deviceFolderIDs[1]))
                {
                    MessageBox.Show(
                        Language.ErrorMessage.ErrorOutputMtpDevice,
                        Properties.Settings.Default.ApplicationTitle,
                       MessageBoxButtons.OK,
                       MessageBoxIcon.Error);
                }
                else if (deviceFolderIDs[1].Contains("0x802A0002"))
                {
                    MessageBox.Show(
                        Language.ErrorMessage.ErrorOutputMtpDeviceRecognized,
                        Properties.Settings.Default.ApplicationTitle,
                       MessageBoxButtons.OK,
                       MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(
                        Language.ErrorMessage.ErrorOutputMtpDevice,
                        Properties.Settings.Default.ApplicationTitle,
                       MessageBoxButtons.OK,
                       MessageBoxIcon.Error);
                }
                // After the message, null is returned before the progress part is touched or
                // anything is generated.
                return null;
            }

            Cursor.Current = currentCursor;

            // The caller's visibility is saved for the finally block.
            bool progressVisible = (progress == null) ? false : progress.Visible;
            if (progress != null)
            {
                progress.Text = Language.Strings.StatusMtpUploadBeforeProcessing;
                progress.Minimum = 0;
                progress.Maximum = CommandOutput.ChangeOnlyEnabledLayoutMax;
                progress.Step = 1;
                progress.Value = 0;
                progress.Show();
            }

            // GetTempFileName creates an empty file with a unique name. The archive path joins the
            // temp folder with the chosen name.
            string tempFile = System.IO.Path.GetTempFileName();
            // The archive keeps the user's file name inside the temp folder.
            string archiveFileName = Path.Combine(Path.GetDirectoryName(tempFile), fileName);
            if (File.Exists(archiveFileName))
            {
                File.Delete(archiveFileName);
            }

            // The temp file is renamed to the archive name. Any older file of that name was
            // deleted first, because File.Move fails when the target exists.
            File.Move(tempFile, archiveFileName);

            // No question is asked here. A provisional or invalid license simply turns commercial
            // use off, whereas the save-dialog and SAS paths ask first.
            License.State outputState = License.Check(false);
            bool isCommercialUse = false;
            switch (outputState)
            {
                case License.State.Unnecessary:
                case License.State.Valid:
                    isCommercialUse = true;
                    break;
                case License.State.Provisional:
                case License.State.Invalid:
                default:
                    isCommercialUse = false;
                    break;
            }

            // Fonts are never embedded for MTP output.
            bool isFontEmbedded = false;

            try
            {
                // 不正な前ゼロデータを確認
                if (!CheckLeadingZeroAndDelete(project))
                {
                    // A declined leading-zero prompt returns null. The finally block still
                    // disconnects the device and deletes the temp archive.
                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusArchiveOutputCancel;
                    }

                    return null;
                }

                OutputFileGenerator outputFileGenerator = new OutputFileGenerator(project);
                // Commercial use and embedding are set on the generator before generation.
                outputFileGenerator.IsCommercialUse = isCommercialUse;

                outputFileGenerator.IsEmbedFonts = isFontEmbedded;

                outputFileGenerator.SetProgress(
                    progress,
                    Language.Strings.StatusMtpUploadCheckingPresetTableData,
                    Language.Strings.StatusMtpUploadCheckingExpandedParameter,
                    Language.Strings.StatusMtpUploadGeneratingCommands);

                // Generation runs with the MTP status texts set just above.
                outputFileGenerator.GenerateOutputFiles(commandOutputSettings);

                IList<PresetTableDataException> presetTableCheckExceptions = outputFileGenerator.PresetTableCheckExceptions;
                IList<ExpandedParameterFileCheckException> expandedParameterFileCheckExceptions =
                    outputFileGenerator.ExpandedParameterFileCheckExceptions;

                // Preset-table errors stop the upload, and the finally block cleans up the device
                // and the temp file.
                if (presetTableCheckExceptions.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show(
                        Language.ErrorMessage.CommandPresetTableDataCheckError,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusMtpUploadError;
                    }

                    PresetTableDataEntryDialog.ShowErrorDialog(
                        presetTableCheckExceptions,
                        true,
                        true);

                    return null;
                }
                else if (expandedParameterFileCheckExceptions.Count > 0)
                {
                    // On this path any expanded-parameter exception blocks the upload, warnings
                    // included.
                    System.Windows.Forms.MessageBox.Show(
                        Language.ErrorMessage.CommandExpandedParameterFileCheckError,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusMtpUploadError;
                    }

                    BasicSettingsDialog.ShowErrorDialog(expandedParameterFileCheckExceptions);

                    return null;
                }

                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Reset();
                stopwatch.Start();

                // The size is set once the archive has been written.
                long? outputFileSize = null;

                bool isSucceeded;
                try
                {
                    int transferValue;
                    if (progress == null)
                    {
                        transferValue = 0;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusMtpUploadCopyingFiles;
                        transferValue = progress.Maximum;
                    }

                    // The archive is written over the renamed temp file. The copy may move
                    // progress only up to half of Maximum (50), which leaves room for the upload.
                    ArchiveTransfer archiveTransfer = new ArchiveTransfer(
                        outputFileGenerator.OutputDirectory,
                        archiveFileName,
                        project,
                        Properties.Settings.Default.SaveBackupWhenBuild);
                    // With Maximum 100 the archive step may reach 50.
                    archiveTransfer.Run(progress, transferValue / 2);

                    // The size is read right after writing. Unlike OutputToArchive, a failure here
                    // fails the whole output.
                    FileInfo archiveFileInfo = new FileInfo(archiveFileName);
                    outputFileSize = archiveFileInfo.Length;

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusMtpUploadUploading;
                        // Before the upload the bar jumps to three quarters: with Maximum 100, 100
                        // * 3 / 4 = 75.
                        progress.Value = transferValue * 3 / 4;
                    }
                    // The upload receives the archive path and both entries obtained earlier.
                    PortableDevice.UpLoadFiles(device, archiveFileName, deviceFolderIDs[0], deviceFolderIDs[1]);

                    isSucceeded = true;
                }
                catch (Exception)
                {
                    // Any failure, while writing or while uploading, gets the same general MTP
                    // message; the exception text is not shown.
                    System.Windows.Forms.MessageBox.Show(
                        Language.ErrorMessage.ErrorOutputMtpDevice,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                    isSucceeded = false;
                }

                stopwatch.Stop();
                stopwatch.Reset();
                stopwatch.Start();

                // Cleanup and saving always run and never throw out of this method.
                try
                {
                    outputFileGenerator.RemoveUnnessesaryDirectory();

                    SaveProjectDirectory(project, outputFileGenerator.OutputDirectory);
                }
                catch
                {
                }

                stopwatch.Stop();

                // Only non-warning inner exceptions decide the error status text.
                int commandOutputExceptionCount = 0;
                IList<CommandOutputException> commandOutputExceptions = outputFileGenerator.CommandOutputExceptions;
                foreach (CommandOutputException commandOutputException in commandOutputExceptions)
                {
                    foreach (CommandOutputException innerCommandOutputException in
                        commandOutputException.InnerCommandOutputExceptions)
                    {
                        if (!(innerCommandOutputException is CommandOutputWarningException))
                        {
                            ++commandOutputExceptionCount;
                        }
                    }
                }

                if (progress != null)
                {
                    if (commandOutputExceptionCount > 0 || isSucceeded == false)
                    {
                        progress.Text = Language.Strings.StatusMtpUploadError;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusMtpUploadComplete;
                    }
                }

                if (commandOutputExceptions.Count > 0)
                {
                    if (progress != null && !progressVisible)
                    {
                        progress.Hide();
                    }

                    ShowCommandErrorDialog(
                        commandOutputExceptions,
                        Language.Strings.MtpUploadResultTitle,
                        project);

                    return null;
                }
                else
                {
                    // A successful upload gives an Archive result carrying the archive size.
                    if (isSucceeded)
                    {
                        return new CommandOutputResult(
                            CommandOutputTypes.Archive,
                            outputFileGenerator.OutputDateTime,
                            outputFileSize);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            finally
            {
                // The device is disconnected and the temp archive deleted on every exit from the
                // try. An IOException from either is ignored, and an IOException from Disconnect
                // skips the delete.
                try
                {
                    if (device != null)
                    {
                        device.Disconnect();
                    }
                    File.Delete(archiveFileName);
                }
                catch (System.IO.IOException)
                {
                }
                // The progress part is hidden again only if the caller had it hidden on entry.
                if (progress != null && !progressVisible)
                {
                    progress.Hide();
                }
            }
        }

        /// <summary>
        /// 不正な前ゼロを含むレイアウトを確認し、ユーザーの指示に従ってレイアウトを削除
        /// </summary>
        /// <param name="project">プロジェクト</param>
        /// <returns>正常にチェックが行われたらtrue、ユーザーがキャンセルしたらfalse</returns>
        private static bool CheckLeadingZeroAndDelete(Project project)
        {
            // For each item this records whether its layout reference was null before GetLayout.
            bool isReferenceNull;
            
            // This becomes true once a layout reports leading zeros and the user agrees, and it
            // then selects the deletion passes.
            bool isLeadingZeroCheckEnd = false;
            
            // Preset-table projects check only their preset layouts. Other projects check
            // templates and then layouts.
            if (project.IsPresetTableProject)
            {
                // The scan stops at the first preset layout that reports leading zeros, so the
                // user is asked at most once.
                for (int i = 0; i < project.PresetLayouts.Count; i++)
                {
                    // GetLayout is called even when no reference is held.
                    isReferenceNull = project.PresetLayouts[i].LayoutReference == null;
                    Layout layout = project.PresetLayouts[i].GetLayout();
                    isLeadingZeroCheckEnd = layout.CheckLeadingZeros();
                    // The reference is set back to null if it was null before GetLayout, so
                    // checking leaves the item's reference state as it was found.
                    if (isReferenceNull)
                    {
                        project.PresetLayouts[i].LayoutReference = null;
                    }

                    // A flagged layout leads to one OK or Cancel question.
                    if (isLeadingZeroCheckEnd == true)
                    {
                        DialogResult dialogResult = MessageBox.Show(
                            Language.MessageString.DeleteLeadingZeroOutput,
                            Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Question);

                        // OK ends the scan and leads to deletion across all preset layouts. Cancel
                        // returns false and nothing is deleted.
                        if (dialogResult == DialogResult.OK)
                        {
                            break;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // The deletion pass covers every preset layout, not only the flagged one, with the
                // same reference reset.
                if (isLeadingZeroCheckEnd == true)
                {
                    for (int i = 0; i < project.PresetLayouts.Count; i++)
                    {
                        isReferenceNull = project.PresetLayouts[i].LayoutReference == null;
                        Layout layout = project.PresetLayouts[i].GetLayout();
                        layout.DeleteLeadingZeros();
                        if (isReferenceNull)
                        {
                            project.PresetLayouts[i].LayoutReference = null;
                        }
                    }
                }
            }
            else
            {
                // Non-preset projects scan templates first. Layouts are scanned only if no
                // template was flagged, so again at most one question is asked.
                for (int i = 0; i < project.Templates.Count; i++)
                {
                    isReferenceNull = project.Templates[i].LayoutReference == null;
                    Layout layout = project.Templates[i].GetLayout();
                    isLeadingZeroCheckEnd = layout.CheckLeadingZeros();
                    if (isReferenceNull)
                    {
                        project.Templates[i].LayoutReference = null;
                    }

                    if (isLeadingZeroCheckEnd == true)
                    {
                        DialogResult dialogResult = MessageBox.Show(
                            Language.MessageString.DeleteLeadingZeroOutput,
                            Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Question);

                        if (dialogResult == DialogResult.OK)
                        {
                            break;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // The flag is false here both when no template was flagged and when there are no
                // templates.
                if (isLeadingZeroCheckEnd == false)
                {
                    // The layout scan uses the same reference reset and the same question as the
                    // template scan.
                    for (int i = 0; i < project.Layouts.Count; i++)
                    {
                        isReferenceNull = project.Layouts[i].LayoutReference == null;
                        Layout layout = project.Layouts[i].GetLayout();
                        isLeadingZeroCheckEnd = layout.CheckLeadingZeros();
                        if (isReferenceNull)
                        {
                            project.Layouts[i].LayoutReference = null;
                        }

                        if (isLeadingZeroCheckEnd == true)
                        {
                            DialogResult dialogResult = MessageBox.Show(
                                Language.MessageString.DeleteLeadingZeroOutput,
                                Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question);

                            if (dialogResult == DialogResult.OK)
                            {
                                break;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }

                // After agreement, leading zeros are deleted from every template and every layout,
                // whichever list held the flagged one. Clean templates and a flagged third layout
                // still lead to deletion in all templates and all layouts.
                if (isLeadingZeroCheckEnd == true)
                {
                    for (int i = 0; i < project.Templates.Count; i++)
                    {
                        isReferenceNull = project.Templates[i].LayoutReference == null;
                        Layout layout = project.Templates[i].GetLayout();
                        layout.DeleteLeadingZeros();
                        if (isReferenceNull)
                        {
                            project.Templates[i].LayoutReference = null;
                        }
                    }
                }

                // The layout pass runs after the template pass, with the same reference reset.
                if (isLeadingZeroCheckEnd == true)
                {
                    for (int i = 0; i < project.Layouts.Count; i++)
                    {
                        isReferenceNull = project.Layouts[i].LayoutReference == null;
                        Layout layout = project.Layouts[i].GetLayout();
                        layout.DeleteLeadingZeros();
                        if (isReferenceNull)
                        {
                            project.Layouts[i].LayoutReference = null;
                        }
                    }
                }
            }

            // True means either nothing was flagged or the user agreed and the deletion ran.
            return true;
        }

        /// <summary>コマンド出力</summary>
        /// <param name="commandOutputSettings">コマンド出力設定情報</param>
        /// <param name="progress">進捗状況表示用パーツのインスタンス</param>
        /// <returns>出力形式に応じた情報</returns>
        protected static CommandOutputResult OutputToSas(
            CommandOutputSettings commandOutputSettings,
            IProgress progress)
        {
            Cursor currentCursor = Cursor.Current;

            Project project = commandOutputSettings.Project;
            // A SAS profile chosen in the settings dialog may be null; then the saved SAS settings
            // are used.
            SasDataFile sasDataFile = commandOutputSettings.SasDataFile;

            // Null means the SAS dialog was cancelled or the provisional-license question was not
            // answered with Yes.
            SasUploadSettings? sasUploadSettings = ShowSasUploadSettingsDialog(project, sasDataFile);
            if (!sasUploadSettings.HasValue)
            {
                if (progress != null)
                {
                    progress.Text = Language.Strings.StatusSasUploadCancel;
                }

                return null;
            }
            else if (sasUploadSettings.Value.TransferSettings.IsUseReceiveFileNotifications)
            {
                // When file-receive notifications are on, a further OK is needed. Cancel returns
                // null without a cancel status.
                DialogResult dialogResult = DalleTro.MessageBoxCheck.Show(
                    Language.MessageString.DataOutputToSasWithUseFileFileNotificationsConfirmation,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Exclamation,
                    "{AA1F989E-0740-4486-9ACA-1AA7AD81F361}");

                if (dialogResult != DialogResult.OK)
                {
                    return null;
                }
            }

            // The entry cursor is restored after the SAS dialogs close.
            Cursor.Current = currentCursor;

            bool progressVisible = (progress == null) ? false : progress.Visible;
            if (progress != null)
            {
                // The before-processing text stays until the generator sets its own texts.
                progress.Text = Language.Strings.StatusSasUploadBeforeProcessing;
                progress.Minimum = 0;
                progress.Maximum = CommandOutput.ChangeOnlyEnabledLayoutMax;
                progress.Step = 1;
                progress.Value = 0;
                progress.Show();
            }

            // The archive goes to a fresh temp file. Value returns a copy of the struct, but that
            // copy shares the TransferSettings object, so this path is what the writer, the size
            // read, the SAS transfer and the finally block all see.
            sasUploadSettings.Value.TransferSettings.LocalFilePath = System.IO.Path.GetTempFileName();

            // The finally block deletes this temp file on every exit from the try.
            try
            {
                // 不正な前ゼロデータを確認
                if (!CheckLeadingZeroAndDelete(project))
                {
                    // A declined leading-zero prompt shows the archive cancel status and returns
                    // null.
                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusArchiveOutputCancel;
                    }

                    return null;
                }

                OutputFileGenerator outputFileGenerator = new OutputFileGenerator(project);
                // The flags come from ShowSasUploadSettingsDialog, which never sets
                // IsFontEmbedded, so SAS output runs with embedding off.
                outputFileGenerator.IsCommercialUse = sasUploadSettings.Value.IsCommercialUse;
                outputFileGenerator.IsEmbedFonts = sasUploadSettings.Value.IsFontEmbedded;
                outputFileGenerator.SetProgress(
                    progress,
                    Language.Strings.StatusSasUploadCheckingPresetTableData,
                    Language.Strings.StatusSasUploadCheckingExpandedParameter,
                    Language.Strings.StatusSasUploadGeneratingCommands);

                // Generation runs with the SAS status texts set just above.
                outputFileGenerator.GenerateOutputFiles(commandOutputSettings);

                IList<PresetTableDataException> presetTableCheckExceptions = outputFileGenerator.PresetTableCheckExceptions;
                IList<ExpandedParameterFileCheckException> expandedParameterFileCheckExceptions =
                    outputFileGenerator.ExpandedParameterFileCheckExceptions;

                // Check errors stop before the archive is written; the temp file is still deleted
                // in the finally block.
                if (presetTableCheckExceptions.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show(
                        Language.ErrorMessage.CommandPresetTableDataCheckError,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusSasUploadError;
                    }

                    PresetTableDataEntryDialog.ShowErrorDialog(
                        presetTableCheckExceptions,
                        true,
                        true);

                    return null;
                }
                else if (expandedParameterFileCheckExceptions.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show(
                        Language.ErrorMessage.CommandExpandedParameterFileCheckError,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusSasUploadError;
                    }

                    BasicSettingsDialog.ShowErrorDialog(expandedParameterFileCheckExceptions);

                    return null;
                }

                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Reset();
                stopwatch.Start();

                // The size is set after the archive has been written.
                long? outputFileSize = null;

                bool isSucceeded;
                try
                {
                    int transferValue;
                    if (progress == null)
                    {
                        transferValue = 0;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusSasUploadCopyingFiles;
                        transferValue = progress.Maximum;
                    }

                    // The archive is written to the temp file from the generator's output
                    // directory.
                    ArchiveTransfer archiveTransfer = new ArchiveTransfer(
                        outputFileGenerator.OutputDirectory,
                        sasUploadSettings.Value.TransferSettings.LocalFilePath,
                        project,
                        Properties.Settings.Default.SaveBackupWhenBuild);
                    // Writing may move progress up to half of Maximum (50).
                    archiveTransfer.Run(progress, transferValue / 2);

                    // The size is read right after writing, and a failure here fails the output.
                    FileInfo archiveFileInfo = new FileInfo(sasUploadSettings.Value.TransferSettings.LocalFilePath);
                    outputFileSize = archiveFileInfo.Length;

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusSasUploadUploading;
                        // Before the upload the bar is set to 75 when Maximum is 100.
                        progress.Value = transferValue * 3 / 4;
                    }
                    // SasTransfer receives the settings with the temp file as its local file.
                    SasTransfer sasTransfer = new SasTransfer();
                    sasTransfer.SetTransferSettings(sasUploadSettings.Value.TransferSettings);
                    // The SAS transfer may move the bar from 75 up to the full Maximum.
                    sasTransfer.Run(progress, transferValue);

                    isSucceeded = true;
                }
                catch (DalleTro.Transfer.Sas.SasException e)
                {
                    // SAS failures show both the message and the detail text, formatted into one
                    // localized message.
                    string errorMessage = string.Format(
                        CultureInfo.InvariantCulture,
                        Language.ErrorMessage.SasUploadFailedWithDetail,
                        e.Message,
                        e.DetailMessage);

                    System.Windows.Forms.MessageBox.Show(
                        errorMessage,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                    isSucceeded = false;
                }
                catch (Exception ex)
                {
                    // Other exceptions show only their message.
                    System.Windows.Forms.MessageBox.Show(
                        ex.Message,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                    isSucceeded = false;
                }

                stopwatch.Stop();
                stopwatch.Reset();
                stopwatch.Start();

                // Cleanup and saving always run and never throw out of this method.
                try
                {
                    outputFileGenerator.RemoveUnnessesaryDirectory();

                    SaveProjectDirectory(project, outputFileGenerator.OutputDirectory);
                }
                catch
                {
                }

                stopwatch.Stop();

                int commandOutputExceptionCount = 0;
                IList<CommandOutputException> commandOutputExceptions = outputFileGenerator.CommandOutputExceptions;
                foreach (CommandOutputException commandOutputException in commandOutputExceptions)
                {
                    foreach (CommandOutputException innerCommandOutputException in
                        commandOutputException.InnerCommandOutputExceptions)
                    {
                        if (!(innerCommandOutputException is CommandOutputWarningException))
                        {
                            ++commandOutputExceptionCount;
                        }
                    }
                }

                if (progress != null)
                {
                    if (commandOutputExceptionCount > 0 || isSucceeded == false)
                    {
                        progress.Text = Language.Strings.StatusSasUploadError;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusSasUploadComplete;
                    }
                }

                // Any command exception, warnings included, shows the grid and returns null.
                if (commandOutputExceptions.Count > 0)
                {
                    if (progress != null && !progressVisible)
                    {
                        progress.Hide();
                    }

                    ShowCommandErrorDialog(
                        commandOutputExceptions,
                        Language.Strings.SasUploadResultTitle,
                        project);

                    return null;
                }
                else
                {
                    if (isSucceeded)
                    {
                        // A SAS result has the Archive type and carries the archive size.
                        return new CommandOutputResult(
                            CommandOutputTypes.Archive,
                            outputFileGenerator.OutputDateTime,
                            outputFileSize);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            finally
            {
                // HasValue is always true here, because the null case returned before the try. The
                // temp file is deleted and an IOException is ignored.
                if (sasUploadSettings.HasValue)
                {
                    try
                    {
                        File.Delete(sasUploadSettings.Value.TransferSettings.LocalFilePath);
                    }
                    catch (System.IO.IOException)
                    {
                    }
                }
                if (progress != null && !progressVisible)
                {
                    progress.Hide();
                }
            }
        }

        /// <summary>SAS転送情報情報設定ダイアログを表示する</summary>
        /// <param name="project">プロジェクト情報</param>
        /// <param name="sasDataFile">SAS設定ファイル情報</param>
        /// <returns>SAS設定情報</returns>
        public static SasUploadSettings? ShowSasUploadSettingsDialog(
            Project project,
            SasDataFile sasDataFile)
        {
            // The settings instance is read only when no profile is given.
            Properties.Settings settings = Properties.Settings.Default;

            TransferSettings transferSettings;
            // A profile supplies its own settings; otherwise the saved SAS settings are used.
            if (sasDataFile != null)
            {
                transferSettings = sasDataFile.MakeTransferSettings();
            }
            else
            {
                transferSettings = settings.GetSasTransferSettings();
            }

            // SetSasFileName receives the project before the dialog displays the settings.
            transferSettings.SetSasFileName(project);

            // The first argument tells the dialog whether a profile is in use, and the profile
            // name is set only in that case.
            using (SasConfirmDialog dialog = new SasConfirmDialog(sasDataFile != null, false))
            {
                dialog.TransferSettings = transferSettings;
                if (sasDataFile != null)
                {
                    dialog.ProFileName = sasDataFile.ProFileName;
                }

                // Cancel returns null, so the caller shows its cancel status.
                DialogResult dialogResult = dialog.ShowDialog();
                if (dialogResult != DialogResult.OK)
                {
                    return null;
                }

                // The dialog's settings replace the loaded ones. Unlike the FTP settings dialog,
                // nothing is written back to the application settings here.
                transferSettings = dialog.TransferSettings;
            }

            // Only TransferSettings and IsCommercialUse are filled; IsFontEmbedded keeps false.
            SasUploadSettings sasUploadSettings = new SasUploadSettings();
            sasUploadSettings.TransferSettings = transferSettings;

            // Unnecessary and Valid licenses mark the output as commercial; any other state turns
            // it off and asks below.
            License.State outputState = License.Check(false);
            switch (outputState)
            {
                case License.State.Unnecessary:
                case License.State.Valid:
                    sasUploadSettings.IsCommercialUse = true;
                    break;
                case License.State.Provisional:
                case License.State.Invalid:
                default:
                    sasUploadSettings.IsCommercialUse = false;
                    break;
            }

            // Without commercial use, the user has to answer Yes to the provisional-output
            // question, whose default is No, or null is returned.
            if (!sasUploadSettings.IsCommercialUse)
            {
                var dialogResult = MessageBox.Show(
                    Language.MessageString.ProvisionalLicenseOutput,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button2);

                if (dialogResult != DialogResult.Yes)
                {
                    return null;
                }
            }

            // The caller uses TransferSettings, IsCommercialUse and IsFontEmbedded from the
            // returned value.
            return sasUploadSettings;
        }

        /// <summary>コマンド出力</summary>
        /// <param name="commandOutputSettings">コマンド出力設定情報</param>
        /// <param name="progress">進捗状況表示用パーツのインスタンス</param>
        /// <returns>出力形式に応じた情報</returns>
        protected static CommandOutputResult OutputArciveToFtp(
            CommandOutputSettings commandOutputSettings,
            IProgress progress)
        {
            Cursor currentCursor = Cursor.Current;

            Project project = commandOutputSettings.Project;
            // A chosen FTP profile may be null; then the saved FTP settings are used.
            FtpDataFile ftpDataFile = commandOutputSettings.FtpDataFile;

            // This uses the same dialog as OutputToFtpServer. Null means cancelled, and nothing
            // has been generated.
            FtpUploadSettings? ftpUploadSettings = ShowFtpUploadSettingsDialog(
                project,
                ftpDataFile);
            if (!ftpUploadSettings.HasValue)
            {
                if (progress != null)
                {
                    progress.Text = Language.Strings.StatusFtpUploadCancel;
                }

                return null;
            }

            Cursor.Current = currentCursor;

            // The caller's visibility is saved for the finally block.
            bool progressVisible = (progress == null) ? false : progress.Visible;
            if (progress != null)
            {
                progress.Minimum = 0;
                progress.Maximum = CommandOutput.ChangeOnlyEnabledLayoutMax;
                progress.Step = 1;
                progress.Value = 0;
                progress.Show();
            }

            // A unique folder named by a new GUID is created under the temp path; GetTempPath ends
            // with a separator, so plain concatenation gives a valid path. Value copies the struct
            // but shares TransferSettings, so both paths stay set.
            ftpUploadSettings.Value.TransferSettings.LocalFolderPath = Directory.CreateDirectory(
                Path.GetTempPath() + Guid.NewGuid().ToString()).FullName;

            // The local archive is named after the FTP file name from the dialog, inside that
            // folder.
            ftpUploadSettings.Value.TransferSettings.LocalFilePath =
                Path.Combine(ftpUploadSettings.Value.TransferSettings.LocalFolderPath,
                ftpUploadSettings.Value.TransferSettings.FtpFileName);

            // The finally block deletes the archive and its folder on every exit from the try.
            try
            {
                // 不正な前ゼロデータを確認
                if (!CheckLeadingZeroAndDelete(project))
                {
                    // A declined leading-zero prompt shows the archive cancel status and returns
                    // null.
                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusArchiveOutputCancel;
                    }

                    return null;
                }

                // No commercial-use or font flags are set on this generator.
                OutputFileGenerator outputFileGenerator = new OutputFileGenerator(project);

                outputFileGenerator.SetProgress(
                    progress,
                    Language.Strings.StatusFtpUploadCheckingPresetTableData,
                    Language.Strings.StatusFtpUploadCheckingExpandedParameter,
                    Language.Strings.StatusFtpUploadGeneratingCommands);

                outputFileGenerator.GenerateOutputFiles(commandOutputSettings);

                IList<PresetTableDataException> presetTableCheckExceptions = outputFileGenerator.PresetTableCheckExceptions;
                IList<ExpandedParameterFileCheckException> expandedParameterFileCheckExceptions =
                    outputFileGenerator.ExpandedParameterFileCheckExceptions;

                // Check errors stop before the archive is written.
                if (presetTableCheckExceptions.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show(
                        Language.ErrorMessage.CommandPresetTableDataCheckError,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusFtpUploadError;
                    }

                    PresetTableDataEntryDialog.ShowErrorDialog(
                        presetTableCheckExceptions,
                        true,
                        true);

                    return null;
                }
                else if (expandedParameterFileCheckExceptions.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show(
                        Language.ErrorMessage.CommandExpandedParameterFileCheckError,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusFtpUploadError;
                    }

                    BasicSettingsDialog.ShowErrorDialog(expandedParameterFileCheckExceptions);

                    return null;
                }

                // The size is set after the archive has been written.
                long? outputFileSize = null;

                bool isSucceeded;
                FtpTransfer ftpTransfer = null;
                try
                {
                    int transferValue;

                    if (progress == null)
                    {
                        transferValue = 0;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusSasUploadCopyingFiles;
                        transferValue = progress.Maximum;
                    }

                    // The archive is written to the local file inside the temp folder.
                    ArchiveTransfer archiveTransfer = new ArchiveTransfer(
                        outputFileGenerator.OutputDirectory,
                        ftpUploadSettings.Value.TransferSettings.LocalFilePath,
                        project,
                        Properties.Settings.Default.SaveBackupWhenBuild);
                    // Writing may move progress up to half of Maximum (50).
                    archiveTransfer.Run(progress, transferValue / 2);

                    // The size is read right after writing, and a failure here fails the output.
                    FileInfo archiveFileInfo = new FileInfo(ftpUploadSettings.Value.TransferSettings.LocalFilePath);
                    outputFileSize = archiveFileInfo.Length;

                    // transferValue is set again to the same value. Only the status text changes
                    // to the FTP copying text.
                    if (progress == null)
                    {
                        transferValue = 0;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusFtpUploadCopyingFiles;
                        transferValue = progress.Maximum;
                    }

                    // As in OutputToFtpServer, the upload type picks the transfer class, but here
                    // the source is the single archive file.
                    switch (ftpUploadSettings.Value.TransferSettings.CommandOutputFtpUploadType)
                    {
                        case FtpUploadTypes.Server:
                            {
                                // The address must parse as an absolute URI; otherwise the
                                // exception takes the error path below.
                                Uri ftpUri = new Uri(
                                    ftpUploadSettings.Value.TransferSettings.CommandOutputFtpServerAddress);
                                NetworkCredential ftpCredential = FtpServerTransfer.CreateCredential(
                                    ftpUploadSettings.Value.TransferSettings.CommandOutputFtpServerUserName,
                                    ftpUploadSettings.Value.TransferSettings.CryptoCommandOutputFtpServerPassword,
                                    Application.ProductName);
                                // The single archive file is the source, for the server and for
                                // the local disk below.
                                ftpTransfer = new FtpServerTransfer(
                                    ftpUploadSettings.Value.TransferSettings.LocalFilePath,
                                    ftpUri,
                                    ftpCredential,
                                    ftpUploadSettings.Value.TransferSettings.CommandOutputFtpServerEnableSsl,
                                    ftpUploadSettings.Value.TransferSettings.IsServerCertificateTrusted,
                                    project,
                                    ftpUploadSettings.Value.TransferSettings.DeleteFiles,
                                    ftpUploadSettings.Value.TransferSettings.FtpTransferMode);

                                break;
                            }

                        case FtpUploadTypes.LocalDisk:
                            {
                                // A local-disk upload copies the archive file into the folder
                                // chosen in the dialog.
                                ftpTransfer = new FtpLocalDiskTransfer(
                                    ftpUploadSettings.Value.TransferSettings.LocalFilePath,
                                    ftpUploadSettings.Value.TransferSettings.CommandOutputFtpDirectory,
                                    project,
                                    ftpUploadSettings.Value.TransferSettings.DeleteFiles);

                                break;
                            }
                        default:
                            {
                                // The exception is thrown inside the try and is shown through
                                // ShowFtpUploadError.
                                throw new NotSupportedException();
                            }
                    }

                    // The output type passed here is Archive, since Run sends only archive output
                    // with the FTP transfer type to this method.
                    ftpTransfer.Run(progress, transferValue, commandOutputSettings.CommandOutputType);

                    isSucceeded = true;
                }
                catch (Exception ex)
                {
                    // The response log, if the transfer collected one, is offered along with the
                    // message.
                    ShowFtpUploadError(ex.Message, ftpTransfer);
                    isSucceeded = false;
                }
                finally
                {
                    // The transfer is disposed on success and on failure.
                    if (ftpTransfer != null)
                    {
                        ftpTransfer.Dispose();
                    }
                }

                // Cleanup and saving always run and never throw out of this method.
                try
                {
                    outputFileGenerator.RemoveUnnessesaryDirectory();

                    SaveProjectDirectory(project, outputFileGenerator.OutputDirectory);
                }
                catch
                {
                }

                int commandOutputExceptionCount = 0;
                IList<CommandOutputException> commandOutputExceptions = outputFileGenerator.CommandOutputExceptions;
                foreach (CommandOutputException commandOutputException in commandOutputExceptions)
                {
                    foreach (CommandOutputException innerCommandOutputException in
                        commandOutputException.InnerCommandOutputExceptions)
                    {
                        if (!(innerCommandOutputException is CommandOutputWarningException))
                        {
                            ++commandOutputExceptionCount;
                        }
                    }
                }

                if (progress != null)
                {
                    if (commandOutputExceptionCount > 0 || isSucceeded == false)
                    {
                        progress.Text = Language.Strings.StatusFtpUploadError;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusFtpUploadComplete;
                    }
                }

                if (commandOutputExceptions.Count > 0)
                {
                    if (progress != null && !progressVisible)
                    {
                        progress.Hide();
                    }

                    ShowCommandErrorDialog(
                        commandOutputExceptions,
                        Language.Strings.FtpUploadResultTitle,
                        project);

                    return null;
                }
                else
                {
                    if (isSucceeded)
                    {
                        // An FTP archive result has the Archive type and carries the size measured
                        // before upload.
                        return new CommandOutputResult(
                            CommandOutputTypes.Archive,
                            outputFileGenerator.OutputDateTime,
                            outputFileSize);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            finally
            {
                // The archive is deleted first, then the whole temp folder. An IOException from
                // either is ignored.
                if (ftpUploadSettings.HasValue)
                {
                    try
                    {
                        // If this delete throws an IOException, the folder delete below is
                        // skipped.
                        File.Delete(ftpUploadSettings.Value.TransferSettings.LocalFilePath);
                        Directory.Delete(ftpUploadSettings.Value.TransferSettings.LocalFolderPath, true);
                    }
                    catch (System.IO.IOException)
                    {
                    }
                }
                if (progress != null && !progressVisible)
                {
                    progress.Hide();
                }
            }
        }

        /// <summary>コマンド出力</summary>
        /// <param name="commandOutputSettings">コマンド出力設定情報</param>
        /// <param name="progress">進捗状況表示用パーツのインスタンス</param>
        /// <returns>出力形式に応じた情報</returns>
        protected static CommandOutputResult OutputToUsb(
            CommandOutputSettings commandOutputSettings,
            IProgress progress)
        {
            Cursor currentCursor = Cursor.Current;

            // The project is taken from the settings that the output dialog returned.
            Project project = commandOutputSettings.Project;

            // Connected USB print devices are looked up by the device's USB product ID.
            string productId = project.InputDeviceInfo.FunctionInfo.UsbId;
            string[] usbPrintDevicePathes = UsbWaitDialog.GetUsbPrintDevicePath(productId);
            // Two or more devices stop the download with a warning. Exactly one is used directly.
            // None means a wait dialog is shown while generation runs.
            if (usbPrintDevicePathes.Length >= 2)
            {
                System.Windows.Forms.MessageBox.Show(
                    Language.ErrorMessage.MultipleUsbPrintersToDownload,
                    Properties.Settings.Default.ApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);

                return null;
            }

            // The entry cursor is restored before progress is shown.
            Cursor.Current = currentCursor;

            // The caller's visibility is saved so the finally block can restore it.
            bool progressVisible = (progress == null) ? false : progress.Visible;
            if (progress != null)
            {
                progress.Minimum = 0;
                progress.Maximum = CommandOutput.ChangeOnlyEnabledLayoutMax;
                progress.Step = 1;
                progress.Value = 0;
                progress.Show();
            }

            try
            {
                // A TotalSizeMax of 0, or missing device information, turns the total size check
                // off.
                long outputFormatTotalSizeMax = project.InputDeviceInfo?.FormatInfo.TotalSizeMax ?? 0L;
                // This is filled at most once, either in the wait dialog's timer handler or after
                // generation, and is reused by the size error dialog.
                IDictionary<ProjectLayout, long> outputFormatSizes = null;

                // The generator receives the USB status texts before its thread starts.
                OutputFileGenerator outputFileGenerator = new OutputFileGenerator(project);
                outputFileGenerator.SetProgress(
                    progress,
                    Language.Strings.StatusUsbDownloadCheckingPresetTableData,
                    Language.Strings.StatusUsbDownloadCheckingExpandedParameter,
                    Language.Strings.StatusUsbDownloadGeneratingCommands);

                // Generation runs on a worker thread with the settings as its argument, so the UI
                // thread can show the wait dialog meanwhile.
                Thread commandGenerationThread = new Thread(outputFileGenerator.GenerateOutputFiles);
                commandGenerationThread.Start(commandOutputSettings);

                string devicePath;
                // With exactly one device, no wait dialog is shown and generation is simply waited
                // for below.
                if (usbPrintDevicePathes.Length == 1)
                {
                    devicePath = usbPrintDevicePathes[0];
                }
                else
                {
                    // With no device yet, the wait dialog runs for this product ID. OK gives its
                    // DevicePath; any other result leaves devicePath null.
                    using (UsbWaitDialog waitDialog = new UsbWaitDialog(productId, Language.Strings.UsbDownload))
                    {
                        // This flag is captured by the handler, so ticks after completion do
                        // nothing more.
                        bool commandGenerationCompleted = false;
                        // The handler runs on each TimerUpdate of the wait dialog and reports
                        // generation results early.
                        waitDialog.TimerUpdate += (object sender, EventArgs e) =>
                        {
                            if (!commandGenerationCompleted)
                            {
                                // Join(0) only tests whether the worker has finished, without
                                // blocking the UI.
                                commandGenerationCompleted = commandGenerationThread.Join(0);
                                if (commandGenerationCompleted)
                                {
                                    bool isOutputFormatTotalSizeError;
                                    // Check errors end the wait the same way an oversize output
                                    // does. The dialog is cancelled and the errors are reported
                                    // after it closes.
                                    if (outputFileGenerator.PresetTableCheckExceptions.Count > 0 ||
                                        outputFileGenerator.ExpandedParameterFileCheckExceptions.Count > 0)
                                    {
                                        isOutputFormatTotalSizeError = true;
                                    }
                                    else if (outputFormatTotalSizeMax > 0L)
                                    {
                                        // Sizes are taken once, from the generator's output
                                        // layouts and the project archive.
                                        if (outputFormatSizes == null)
                                        {
                                            outputFormatSizes = GetOutputFormatSizes(outputFileGenerator.OutputLayouts, project.ProjectArchive);
                                        }

                                        // The total adds the size of each layout's output file.
                                        long outputFormatTotalSize = 0L;
                                        int outputSize;

                                        foreach (long size in outputFormatSizes.Values)
                                        {
                                            outputSize = (int)size;
                                            outputFormatTotalSize += outputSize;
                                        }

                                        // With a limit of 1000 and sizes of 400 and 700, the total
                                        // is 1100 and over the limit, so waiting for a device
                                        // stops.
                                        isOutputFormatTotalSizeError = (outputFormatTotalSizeMax < outputFormatTotalSize);
                                    }
                                    else
                                    {
                                        isOutputFormatTotalSizeError = false;
                                    }

                                    if (isOutputFormatTotalSizeError)
                                    {
                                        // Setting DialogResult on a modal form closes it, so
                                        // ShowDialog returns Cancel and devicePath ends up null.
                                        waitDialog.DialogResult = DialogResult.Cancel;
                                        return;
                                    }

                                    // A successful generation updates the status while the user is
                                    // still connecting the printer.
                                    if (progress != null)
                                    {
                                        progress.Text = Language.Strings.StatusUsbDownloadGeneratingCommandsComplete;
                                    }
                                }
                            }
                        };

                        // The dialog stays open until a device is confirmed, the user cancels, or
                        // the handler cancels it.
                        DialogResult dialogResult = waitDialog.ShowDialog();
                        if (dialogResult == DialogResult.OK)
                        {
                            devicePath = waitDialog.DevicePath;
                        }
                        else
                        {
                            devicePath = null;
                        }
                    }
                }

                // The worker may still be running if a device was found first. It is waited on for
                // 100 ms, reusing the ChangeOnlyEnabledLayoutMax value as milliseconds, and then
                // in 10 ms steps.
                bool isJoined = commandGenerationThread.Join(CommandOutput.ChangeOnlyEnabledLayoutMax);
                while (!isJoined)
                {
                    // MessageUtility.DoSpecifiedEvent is called between the short waits while the
                    // worker finishes.
                    MessageUtility.DoSpecifiedEvent();

                    isJoined = commandGenerationThread.Join(10);
                }

                // Generator results are read only after the thread has finished.
                IList<PresetTableDataException> presetTableCheckExceptions = outputFileGenerator.PresetTableCheckExceptions;
                IList<ExpandedParameterFileCheckException> expandedParameterFileCheckExceptions =
                    outputFileGenerator.ExpandedParameterFileCheckExceptions;

                // Check errors are reported here even when they were the reason the wait dialog
                // was cancelled.
                if (presetTableCheckExceptions.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show(
                        Language.ErrorMessage.CommandPresetTableDataCheckError,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusUsbDownloadError;
                    }

                    PresetTableDataEntryDialog.ShowErrorDialog(
                        presetTableCheckExceptions,
                        true,
                        true);

                    return null;
                }
                else if (expandedParameterFileCheckExceptions.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show(
                        Language.ErrorMessage.CommandExpandedParameterFileCheckError,
                        Properties.Settings.Default.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    if (progress != null)
                    {
                        progress.Text = Language.Strings.StatusUsbDownloadError;
                    }

                    BasicSettingsDialog.ShowErrorDialog(expandedParameterFileCheckExceptions);

                    return null;
                }

                bool isOutputFormatTotalSizeError;
                // The size test is repeated because the timer handler may never have run, as when
                // a single device was found at once. Sizes already taken there are reused.
                if (outputFormatTotalSizeMax > 0L)
                {
                    if (outputFormatSizes == null)
                    {
                        outputFormatSizes = GetOutputFormatSizes(outputFileGenerator.OutputLayouts, project.ProjectArchive);
                    }

                    long outputFormatTotalSize = 0L;
                    int outputSize;

                    foreach (long size in outputFormatSizes.Values)
                    {
                        outputSize = (int)size;
                        outputFormatTotalSize += outputSize;
                    }

                    isOutputFormatTotalSizeError = (outputFormatTotalSizeMax < outputFormatTotalSize);
                }
                else
                {
                    isOutputFormatTotalSizeError = false;
                }

                bool isSucceeded;
                // Without a device, or with an oversize output, nothing is sent and isSucceeded is
                // false.
                if (devicePath == null || isOutputFormatTotalSizeError)
                {
                    isSucceeded = false;
                }
                else
                {
                    try
                    {
                        // Without a progress part the send target is 0; otherwise sending may move
                        // the bar up to Maximum.
                        int transferValue;
                        if (progress == null)
                        {
                            transferValue = 0;
                        }
                        else
                        {
                            progress.Text = Language.Strings.StatusUsbDownloadSendingFiles;
                            transferValue = progress.Maximum;
                        }

                        // The USB transfer is disposed at the end of the using block, whether Run
                        // succeeds or throws.
                        using (UsbTransfer usbTransfer = new UsbTransfer(
                            outputFileGenerator.OutputDirectory,
                            devicePath,
                            project))
                        {
                            usbTransfer.Run(progress, transferValue);
                        }

                        isSucceeded = true;
                    }
                    catch (Exception ex)
                    {
                        // Send failures show the exception message and mark the download as
                        // failed.
                        System.Windows.Forms.MessageBox.Show(
                            ex.Message,
                            Properties.Settings.Default.ApplicationTitle,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                        isSucceeded = false;
                    }
                }

                // Cleanup and saving run even when nothing was sent, and they never throw out of
                // this method.
                try
                {
                    outputFileGenerator.RemoveUnnessesaryDirectory();

                    SaveProjectDirectory(project, outputFileGenerator.OutputDirectory);
                }
                catch
                {
                }

                // Only non-warning inner exceptions decide the error status text.
                int commandOutputExceptionCount = 0;
                IList<CommandOutputException> commandOutputExceptions = outputFileGenerator.CommandOutputExceptions;
                foreach (CommandOutputException commandOutputException in commandOutputExceptions)
                {
                    foreach (CommandOutputException innerCommandOutputException in
                        commandOutputException.InnerCommandOutputExceptions)
                    {
                        if (!(innerCommandOutputException is CommandOutputWarningException))
                        {
                            ++commandOutputExceptionCount;
                        }
                    }
                }

                if (progress != null)
                {
                    // A missing device shows the cancel status only when no size overflow closed
                    // the wait dialog. An overflow shows the error status.
                    if (devicePath == null && !isOutputFormatTotalSizeError)
                    {
                        progress.Text = Language.Strings.StatusUsbDownloadCancel;
                    }
                    else if (commandOutputExceptionCount > 0 || isSucceeded == false)
                    {
                        progress.Text = Language.Strings.StatusUsbDownloadError;
                    }
                    else
                    {
                        progress.Text = Language.Strings.StatusUsbDownloadComplete;
                    }
                }

                // A size overflow is reported before command exceptions and shows each layout's
                // size against the limit.
                if (isOutputFormatTotalSizeError)
                {
                    if (progress != null && !progressVisible)
                    {
                        progress.Hide();
                    }

                    ShowOutputFormatTotalSizeError(
                        outputFormatSizes,
                        project,
                        outputFormatTotalSizeMax,
                        Language.Strings.UsbDownloadResultTitle);

                    return null;
                }
                else if (commandOutputExceptions.Count > 0)
                {
                    if (progress != null && !progressVisible)
                    {
                        progress.Hide();
                    }

                    ShowCommandErrorDialog(
                        commandOutputExceptions,
                        Language.Strings.UsbDownloadResultTitle,
                        project);

                    return null;
                }
                else
                {
                    // The result is null when nothing was sent, even without any command
                    // exceptions.
                    CommandOutputResult result;
                    if (isSucceeded)
                    {
                        result = new CommandOutputResult(
                            CommandOutputTypes.UsbDownload,
                            outputFileGenerator.OutputDateTime,
                            null);
                    }
                    else
                    {
                        result = null;
                    }

                    // With no device, the user is told the download was cancelled, and null is
                    // returned.
                    if (devicePath == null)
                    {
                        if (progress != null && !progressVisible)
                        {
                            progress.Hide();
                        }
                        MessageBox.Show(
                            Language.MessageString.UsbDownloadIsCanceled,
                            Properties.Settings.Default.ApplicationTitle,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Information);
                    }

                    // Only a completed send with no command exceptions returns a UsbDownload
                    // result.
                    return result;
                }
            }
            finally
            {
                // The progress part is hidden again only if the caller had it hidden on entry.
                if (progress != null && !progressVisible)
                {
                    progress.Hide();
                }
            }
        }

        /// <summary>出力対象を取得する</summary>
        /// <param name="outputDirectory">出力ディレクトリ</param>
        /// <param name="commandDataDirectory">ファイル出力ディレクトり</param>
        /// <param name="project">プロジェクト</param>
        /// <param name="commandOutputCollection">コマンド出力情報インスタンス</param>
        /// <returns>出力対象</returns>
        protected static IList<string> GetOutputDirectories(
            string outputDirectory,
            string commandDataDirectory,
            Project project,
            CommandOutputCollection commandOutputCollection)
        {
            // This builds the list of destination folders that FileTransfer is limited to,
            // skipping empty paths and duplicates.
            List<string> outputDirectories = new List<string>();

            bool isPresetTableProject = project.IsPresetTableProject;

            // Preset-table definition and data folders are added only for preset-table projects,
            // and they come first in the list.
            if (isPresetTableProject)
            {
                string outputPresetTableDefinitionDirectory = CommandOutputPresetTable.GetOutputPresetTableDefinitionDirectory(
                    outputDirectory, commandDataDirectory);
                if (!string.IsNullOrEmpty(outputPresetTableDefinitionDirectory) &&
                    !outputDirectories.Contains(outputPresetTableDefinitionDirectory))
                {
                    outputDirectories.Add(outputPresetTableDefinitionDirectory);
                }

                string outputPresetTableDataDirectory = CommandOutputPresetTable.GetOutputPresetTableDataDirectory(
                    outputDirectory, commandDataDirectory);
                if (!string.IsNullOrEmpty(outputPresetTableDataDirectory) &&
                    !outputDirectories.Contains(outputPresetTableDataDirectory))
                {
                    outputDirectories.Add(outputPresetTableDataDirectory);
                }
            }

            // The layout output folder is asked for twice, with true and then false as the third
            // argument; a repeated path is added once.
            string layoutOutputDirectory = CommandOutputLayout.GetLayoutOutputDirectory(
                outputDirectory, commandDataDirectory, true);
            if (!string.IsNullOrEmpty(layoutOutputDirectory) &&
                    !outputDirectories.Contains(layoutOutputDirectory))
            {
                outputDirectories.Add(layoutOutputDirectory);
            }
            
            // The second layout folder is added only if it is non-empty and differs from every
            // folder already listed.
            layoutOutputDirectory = CommandOutputLayout.GetLayoutOutputDirectory(
                outputDirectory, commandDataDirectory, false);
            if (!string.IsNullOrEmpty(layoutOutputDirectory) &&
                !outputDirectories.Contains(layoutOutputDirectory))
            {
                outputDirectories.Add(layoutOutputDirectory);
            }

            // Search index folders depend on the device. Name search and barcode search each add
            // their folder only when the device offers them, and without device information
            // neither is added.
            InputDeviceInfo inputDeviceInfo = project.InputDeviceInfo;
            if (inputDeviceInfo != null)
            {
                if (inputDeviceInfo.FunctionInfo.IsAvailableNameSearch)
                {
                    string outputSearchNameIndexDirectory = CommandOutputSearchIndex.GetOutputSearchNameIndexDirectory(
                        outputDirectory, commandDataDirectory, isPresetTableProject);
                    if (!string.IsNullOrEmpty(outputSearchNameIndexDirectory) &&
                        !outputDirectories.Contains(outputSearchNameIndexDirectory))
                    {
                        outputDirectories.Add(outputSearchNameIndexDirectory);
                    }
                }

                // The barcode index folder follows the same empty and duplicate tests as the name
                // index folder.
                if (inputDeviceInfo.FunctionInfo.IsAvailableBarcodeSearch)
                {
                    string outputSearchBarcodeIndexDirectory = CommandOutputSearchIndex.GetOutputSearchBarcodeIndexDirectory(
                        outputDirectory, commandDataDirectory, isPresetTableProject);
                    if (!string.IsNullOrEmpty(outputSearchBarcodeIndexDirectory) &&
                        !outputDirectories.Contains(outputSearchBarcodeIndexDirectory))
                    {
                        outputDirectories.Add(outputSearchBarcodeIndexDirectory);
                    }
                }
            }

            // The table folder is asked for on every project, whatever its type.
            string outputTableDirectory = CommandOutputTable.GetTableOutputDirectory(
                outputDirectory, commandDataDirectory);
            if (!string.IsNullOrEmpty(outputTableDirectory) &&
                !outputDirectories.Contains(outputTableDirectory))
            {
                outputDirectories.Add(outputTableDirectory);
            }

            // A currency symbol folder is added only when the device's price item uses the
            // Optional symbol type.
            if (inputDeviceInfo != null &&
                inputDeviceInfo.PriceItemInfo.SymbolType == CurrencySymbolTypes.Optional)
            {
                string outputCurrencySymbolDirectory = CommandOutputCurrencySymbol.GetCurrencySymbolOutputDirectory(
                outputDirectory, commandDataDirectory);
                if (!string.IsNullOrEmpty(outputCurrencySymbolDirectory) &&
                    !outputDirectories.Contains(outputCurrencySymbolDirectory))
                {
                    outputDirectories.Add(outputCurrencySymbolDirectory);
                }
            }

            // The firmware folder joins the output directory with the device's firmware directory.
            // It is added without the empty or duplicate test whenever the collection holds
            // firmware.
            if (inputDeviceInfo != null && commandOutputCollection.Firmwares.Count > 0)
            {
                string outputFirmwareDestination = Path.Combine(outputDirectory, inputDeviceInfo.FirmwareDirectory);
                outputDirectories.Add(outputFirmwareDestination);
            }

            // The order is preset folders, layout folders, search index folders, tables, currency
            // symbol, then firmware.
            return outputDirectories;
        }

        /// <summary>
        /// 帳票のリストからアーカイブ中の出力ファイルのサイズを帳票ごとに取得する
        /// </summary>
        /// <param name="outputLayouts">帳票コレクション</param>
        /// <param name="projectArchive">プロジェクトアーカイブ</param>
        /// <returns>帳票ごとのサイズ</returns>
        protected static IDictionary<ProjectLayout, long> GetOutputFormatSizes(
            IList<CommandOutputLayout> outputLayouts,
            ProjectArchive projectArchive)
        {
            // One entry is made per output layout, keyed by its ProjectLayout.
            Dictionary<ProjectLayout, long> outputFormatSizes = new Dictionary<ProjectLayout, long>();

            long outputSize;
            ProjectArchiveFileInfo outputFileInfo;
            // Each layout's output file is looked up in the project archive.
            foreach (CommandOutputLayout outputLayout in outputLayouts)
            {
                try
                {
                    outputFileInfo = projectArchive.GetFileInfo(outputLayout.OutputFile);
                    outputSize = outputFileInfo.Length;
                }
                catch
                {
                    // A missing or unreadable entry counts as size 0 instead of failing the size
                    // check.
                    outputSize = 0L;
                }

                // Dictionary.Add throws ArgumentException if the same ProjectLayout appears twice
                // in the list.
                outputFormatSizes.Add(outputLayout.ProjectLayout, outputSize);
            }

            // The sizes feed both the total size test and the size error dialog.
            return outputFormatSizes;
        }

        /// <summary>ディレクトリパスからプロジェクトファイルを更新する</summary>
        /// <param name="project">プロジェクト情報</param>
        /// <param name="saveDirectoryRelativePath">保存先の相対パス</param>
        protected static void SaveProjectDirectory(
            Project project,
            string saveDirectoryRelativePath)
        {
            // The archive path decides whether the project file may be written.
            ProjectArchive projectArchive = project.ProjectArchive;
            string archivePath = projectArchive.ArchivePath;

            // An empty path or a file that does not exist yet counts as writable.
            bool isReadOnly;
            if (string.IsNullOrEmpty(archivePath))
            {
                isReadOnly = false;
            }
            else
            {
                // Only an existing file with the ReadOnly attribute counts as read-only.
                if (File.Exists(archivePath))
                {
                    FileInfo fileInfo = new FileInfo(archivePath);
                    isReadOnly = (fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                }
                else
                {
                    isReadOnly = false;
                }
            }

            // A read-only archive, or one belonging to another application, is not saved. Instead
            // its record of created or removed files under this path is cleared.
            if (isReadOnly || project.IsBelongingToOtherApp)
            {
                projectArchive.ClearCreatedOrRemovedFiles(saveDirectoryRelativePath);
            }
            else
            {
                projectArchive.Save(saveDirectoryRelativePath);
            }
        }

        /// <summary>出力帳票の容量が最大容量を越えたダイアログを表示する</summary>
        /// <param name="outputFormatSizes">出力帳票の容量</param>
        /// <param name="project">プロジェクト情報</param>
        /// <param name="outputFormatTotalSizeMax">出力帳票の総容量比較用</param>
        /// <param name="title">ダイアログのタイトル</param>
        protected static void ShowOutputFormatTotalSizeError(IDictionary<ProjectLayout, long> outputFormatSizes, Project project, long outputFormatTotalSizeMax, string title)
        {
            // The dialog receives the per-layout sizes, the project and the limit; only its title
            // is set here.
            using (OutputFormatTotalSizeErrorDialog dialog = new OutputFormatTotalSizeErrorDialog(outputFormatSizes, project, outputFormatTotalSizeMax))
            {
                dialog.Text = title;
                dialog.ShowDialog();
            }
        }

        /// <summary>出力エラー一覧リストを表示する</summary>
        /// <param name="exceptions">例外一覧</param>
        /// <param name="title">ダイアログのタイトル</param>
        /// <param name="project">プロジェクト</param>
        protected static void ShowCommandErrorDialog(
            IList<CommandOutputException> exceptions,
            string title,
            Project project)
        {
            // Each inner exception becomes one grid row. Outer exceptions only group the inner
            // ones and add no row.
            DataTable dataTable = new DataTable();
            dataTable.Locale = CultureInfo.InvariantCulture;

            // The first column holds an image, and its caption is cleared so that its header shows
            // no text.
            DataColumn categoryColumn = dataTable.Columns.Add(
                SylaRio.Language.Strings.CommandOutputErrorCategory, typeof(Image));
            categoryColumn.Caption = string.Empty;
            // The name column header differs for preset layouts and ordinary layouts.
            if (project.IsPresetTableProject)
            {
                dataTable.Columns.Add(SylaRio.Language.Strings.CommandOutputErrorPresetLayoutName);
            }
            else
            {
                dataTable.Columns.Add(SylaRio.Language.Strings.CommandOutputErrorLayoutName);
            }

            dataTable.Columns.Add(SylaRio.Language.Strings.CommandOutputErrorCode);
            dataTable.Columns.Add(SylaRio.Language.Strings.CommandOutputErrorItem);
            dataTable.Columns.Add(SylaRio.Language.Strings.CommandOutputErrorDescription);

            // Both system icons are scaled to 16 by 16 pixels for the grid.
            Size bitmapSize = new Size(16, 16);

            // The scaled bitmap is a new copy made from the full-size icon bitmap.
            Bitmap warningBitmapOriginal = SystemIcons.Warning.ToBitmap();
            Bitmap warningBitmap = new Bitmap(warningBitmapOriginal, bitmapSize);
            // Each bitmap's Tag holds the localized word for warning or error, wrapped in square
            // brackets.
            warningBitmapOriginal.Tag = string.Format("[{0}]", SylaRio.Language.Strings.Warning);
            warningBitmap.Tag = string.Format("[{0}]", SylaRio.Language.Strings.Warning);

            Bitmap errorBitmapOriginal = SystemIcons.Error.ToBitmap();
            Bitmap errorBitmap = new Bitmap(errorBitmapOriginal, bitmapSize);
            errorBitmapOriginal.Tag = string.Format("[{0}]", SylaRio.Language.Strings.Error);
            errorBitmap.Tag = string.Format("[{0}]", SylaRio.Language.Strings.Error);

            // Five columns exist, so each row has five values: icon, layout name, error code,
            // field name and message.
            int columnCount = dataTable.Columns.Count;
            foreach (CommandOutputException exception in exceptions)
            {
                // Warnings and errors appear together, in the order of the list.
                foreach (CommandOutputException innerException in exception.InnerCommandOutputExceptions)
                {
                    object[] values = new object[columnCount];

                    int index = 0;
                    // Warning exceptions get the warning icon, and every other kind gets the error
                    // icon.
                    if (innerException is CommandOutputWarningException)
                    {
                        values[index] = warningBitmap;
                    }
                    else
                    {
                        values[index] = errorBitmap;
                    }

                    ++index;
                    values[index] = innerException.LayoutName;

                    ++index;
                    values[index] = innerException.ErrorCode;

                    ++index;
                    values[index] = innerException.FieldName;

                    ++index;
                    values[index] = innerException.Message;

                    ++index;

                    // The values fill the columns in the order they were added.
                    dataTable.Rows.Add(values);
                }
            }

            // The grid dialog is modal and is disposed after it closes.
            using (MessageGridDialog dgDialog = new MessageGridDialog())
            {
                dgDialog.Text = title;
                dgDialog.DataSource = dataTable;
                dgDialog.RowHeadersVisible = true;
                dgDialog.ShowDialog();
            }
        }

        /// <summary>FTP転送エラーメッセージダイアログを表示する</summary>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <param name="ftpTransfer">FTP転送インスタンス</param>
        protected static void ShowFtpUploadError(string errorMessage, FtpTransfer ftpTransfer)
        {
            // A response log exists only when a transfer object exists and reports IsResponse;
            // otherwise a plain error box is shown.
            IList<TransferResponse> responses =
                (ftpTransfer != null && ftpTransfer.IsResponse) ? ftpTransfer.Responses : null;

            // The help handler is attached to the active form only while the message box is open,
            // since the box's help button raises HelpRequested on that form.
            Form form = Form.ActiveForm;
            if (form != null)
            {
                // When no form is active, no handler is attached and the help button has nothing
                // to reach here.
                form.HelpRequested += FtpUploadError_HelpRequested;
            }

            try
            {
                // Without responses, only the error text is shown, with OK and a Help button.
                if (responses == null)
                {
                    // The 0 means no extra MessageBoxOptions, and the trailing true shows the Help
                    // button.
                    MessageBox.Show(
                    errorMessage,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1,
                        0,
                        true);
                }
                else
                {
                    // With responses, the message is wrapped in a question about showing the
                    // detail log.
                    string showMessage = string.Format(
                        CultureInfo.InvariantCulture,
                        Language.ErrorMessage.ErrorMessageWithShowingDetailLog,
                        errorMessage);

                    DialogResult dialogResult = MessageBox.Show(
                        showMessage,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1,
                        0,
                        true);

                    // Yes opens the response grid; No just closes the error box.
                    if (dialogResult == DialogResult.Yes)
                    {
                        ShowTransferResponseDialog(
                            responses,
                            Language.Strings.FtpUploadResponseLogTitle);
                    }
                }
            }
            finally
            {
                // The handler is removed on every exit, so repeated errors do not attach it more
                // than once.
                if (form != null)
                {
                    form.HelpRequested -= FtpUploadError_HelpRequested;
                }
            }
        }

        /// <summary>FTP転送レスポンスリストを表示する</summary>
        /// <param name="responces">レスポンス</param>
        /// <param name="title">タイトル</param>
        protected static void ShowTransferResponseDialog(
            IList<TransferResponse> responces,
            string title)
        {
            // The grid has two text columns: a description of each transfer step and the server's
            // reply.
            DataTable dataTable = new DataTable();
            dataTable.Locale = CultureInfo.InvariantCulture;

            // Headers come from the localized method and response texts.
            dataTable.Columns.Add(Language.Strings.CommandOutputTransferMethod);
            dataTable.Columns.Add(Language.Strings.CommandOutputTransferResponse);

            string method;
            string @string;
            foreach (TransferResponse response in responces)
            {
                // List steps show a fixed text. Delete and upload steps format their target into
                // the text, and any other method shows an empty description.
                switch (response.Method)
                {
                    case TransferMethod.List:
                        {
                            method = Language.Strings.CommandOutputTransferMethodList;
                            break;
                        }
                    case TransferMethod.DeleteFile:
                        {
                            method = string.Format(
                                CultureInfo.InvariantCulture,
                                Language.Strings.CommandOutputTransferMethodDeleteFile,
                                response.Target);
                            break;
                        }
                    case TransferMethod.Upload:
                        {
                            method = string.Format(
                                CultureInfo.InvariantCulture,
                                Language.Strings.CommandOutputTransferMethodUploadFile,
                                response.Target);
                            break;
                        }
                    default:
                        {
                            method = string.Empty;
                            break;
                        }
                }

                // The response message is preferred. If it is null or empty, the error message
                // fills the column.
                @string = response.ResponseMessage;
                if (string.IsNullOrEmpty(@string))
                {
                    @string = response.ErrorMessage;
                }

                // Rows follow the order of the response list.
                dataTable.Rows.Add(new object[] { method, @string });
            }

            // The response grid is modal and is disposed after it closes.
            using (MessageGridDialog dialog = new MessageGridDialog())
            {
                dialog.Text = title;
                dialog.DataSource = dataTable;
                dialog.RowHeadersVisible = true;
                dialog.ShowDialog();
            }
        }
    }
}
