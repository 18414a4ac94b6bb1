/*
 * Collects the firmware files to write for one command output run. Either constructor first clears
 * the device's firmware folder under the output directory through the project archive. It then
 * builds one CommandOutputFirmware per relative path of the chosen firmware, passing each the
 * output directory, the firmware folder, the output type and the device's FTP output format.
 * FirmwareDirectory reads the stored device info again whenever the folder is needed. A null
 * device or input device info therefore gives no folder, no deletion and a null format, rather
 * than an exception.
 */
using System.Collections.Generic;
using System.IO;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.CommandBuilder
{
    public class CommandOutputFirmwareCollection
    {
        ProjectArchive mProjectArchive;
        string mOutputDirectory;
        /// <summary>
        /// Kept so FirmwareDirectory can be recomputed after construction, including by a later
        /// call to RemoveOutputDirectory.
        /// </summary>
        DeviceInfo mDeviceInfo;
        List<CommandOutputFirmware> mOutputFirmwares;

        public CommandOutputFirmwareCollection(
            ProjectArchive projectArchive,
            string outputDirectory, 
            CommandOutputSettings commandOutputSettings,
            DeviceInfo deviceInfo)
        {
            mProjectArchive = projectArchive;
            mOutputDirectory = outputDirectory;
            mDeviceInfo = deviceInfo;

            // Null-propagating chain: a missing device or input device info gives a null FTP
            // format, which is passed on to every firmware entry instead of failing here.
            InputDeviceInfo inputDeviceInfo = deviceInfo == null ? null : deviceInfo.InputDeviceInfo;
            InputDeviceFtpOutputFormatInfo ftpOutputFormatInfo = inputDeviceInfo == null ? null : inputDeviceInfo.FtpOutputFormatInfo;

            // 出力ディレクトリ以下の、関連ファイルを削除
            RemoveOutputDirectory();

            mOutputFirmwares = new List<CommandOutputFirmware>();
            // The settings decide which firmware, if any, is output. Null leaves the list empty,
            // although the old folder was already cleared above.
            ProjectFirmware firmware = commandOutputSettings.GetOutputFirmware();
            if (firmware != null)
            {
                // Read once outside the loop so every entry gets the same folder.
                string firmwareDirectory = FirmwareDirectory;
                foreach (string relativePath in firmware.RelativePathes)
                {
                    CommandOutputFirmware outputFirmware = new CommandOutputFirmware(
                        relativePath,
                        outputDirectory,
                        firmwareDirectory,
                        commandOutputSettings.CommandOutputType,
                        ftpOutputFormatInfo);
                    mOutputFirmwares.Add(outputFirmware);
                }
            }
        }

        public CommandOutputFirmwareCollection(
            ProjectArchive projectArchive,
            string outputDirectory,
            CommandOutputTypes commandOutputType,
            ProjectFirmware projectFirmware,
            DeviceInfo deviceInfo)
        {
            mProjectArchive = projectArchive;
            mOutputDirectory = outputDirectory;
            mDeviceInfo = deviceInfo;

            InputDeviceInfo inputDeviceInfo = deviceInfo == null ? null : deviceInfo.InputDeviceInfo;
            InputDeviceFtpOutputFormatInfo ftpOutputFormatInfo = inputDeviceInfo == null ? null : inputDeviceInfo.FtpOutputFormatInfo;

            // 出力ディレクトリ以下の、関連ファイルを削除
            RemoveOutputDirectory();

            mOutputFirmwares = new List<CommandOutputFirmware>();

            // Unlike the settings-based constructor, the caller supplies the firmware, so the
            // output type is checked here. A non-firmware type leaves the list empty even when a
            // firmware is given.
            bool isFirmwareOutput = CommandOutputSettings.IsFirmwareOutput(commandOutputType);
            if (isFirmwareOutput && projectFirmware != null)
            {
                string firmwareDirectory = FirmwareDirectory;
                foreach (string relativePath in projectFirmware.RelativePathes)
                {
                    CommandOutputFirmware outputFirmware = new CommandOutputFirmware(
                        relativePath,
                        outputDirectory,
                        firmwareDirectory,
                        commandOutputType,
                        ftpOutputFormatInfo);
                    mOutputFirmwares.Add(outputFirmware);
                }
            }
        }

        public IList<CommandOutputFirmware> OutputFirmwares
        {
            get
            {
                // Callers get a read-only wrapper: they cannot add or remove entries, but the
                // wrapper still views the same list.
                return mOutputFirmwares.AsReadOnly();
            }
        }

        private string FirmwareDirectory
        {
            get
            {
                InputDeviceInfo inputDeviceInfo = mDeviceInfo == null ? null : mDeviceInfo.InputDeviceInfo;
                string firmwareDirectory = inputDeviceInfo == null ? null : inputDeviceInfo.FirmwareDirectory;
                return firmwareDirectory;
            }
        }

        public void RemoveOutputDirectory()
        {
            string firmwareDirectory = FirmwareDirectory;
            // Path.Combine throws on a null folder name and returns the output directory itself
            // for an empty one, which would then be removed whole. With no folder configured,
            // nothing is deleted.
            if (string.IsNullOrEmpty(firmwareDirectory))
            {
                return;
            }

            // 出力ディレクトリ以下の該当ディレクトリごと削除
            string directory = Path.Combine(mOutputDirectory, firmwareDirectory);
            mProjectArchive.RemoveDirectory(directory);
        }
    }
}
