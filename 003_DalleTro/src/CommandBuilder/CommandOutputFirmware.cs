namespace DalleTro.CommandBuilder
{
    using System;
    using System.IO;
    using DalleTro.CommandBuilder;
    using DalleTro.PrinterInfos;

    /// <summary>
    /// Firmware file のコマンドです。
    /// </summary>
    public class CommandOutputFirmware
    {
        private string mFileRelativePath;

        // 出力先ディレクトリです。
        private string mOutputDirectory;

        // Firmwareとして定義されたディレクトリです。
        private string mFirmwareDirectory;

        private CommandOutputTypes mCommandOutputType;
        private InputDeviceFtpOutputFormatInfo mFtpOutputFormatInfo;
        private bool mIsOutputFileCreated;

        /// <summary>
        /// Initializes a new instance of the CommandOutputFirmware class.
        /// </summary>
        /// <param name="fileRelativePath">ファームウエアの相対パスです。</param>
        /// <param name="outputDirectory">出力先ディレクトリです。</param>
        /// <param name="firmwareDirectory">Firmwareとして定義されたディレクトリです。</param>
        /// <param name="commandOutputType">出力するタイプを指定します。</param>
        /// <param name="ftpOutputFormatInfo">FTP出力フォーマットに設定する情報です。</param>
        public CommandOutputFirmware(string fileRelativePath, string outputDirectory, string firmwareDirectory, CommandOutputTypes commandOutputType, InputDeviceFtpOutputFormatInfo ftpOutputFormatInfo)
        {
            this.mFileRelativePath = fileRelativePath;
            this.mOutputDirectory = outputDirectory;
            this.mFirmwareDirectory = firmwareDirectory;
            this.mCommandOutputType = commandOutputType;
            this.mFtpOutputFormatInfo = ftpOutputFormatInfo;
        }

        /// <summary>
        /// Gets a firmware relative path.
        /// </summary>
        public String FileRelativePath
        {
            get
            {
                return this.mFileRelativePath;
            }
        }

        /// <summary>
        /// Gets an output firmware file pathname.
        /// </summary>
        public String OutputFile
        {
            get
            {
                // Only the file name is kept; any folders in the relative path are dropped from
                // the output location.
                String outputName = Path.GetFileName(this.mFileRelativePath);
                if (this.mCommandOutputType == CommandOutputTypes.FtpUpload)
                {
                    // FTP uploads use an upper-case name, for example "taxprint.pgm" becomes
                    // "TAXPRINT.PGM".
                    outputName = outputName.ToUpperInvariant();
                }

                // ex: "{output_folder}/FIRMWARE/"
                String outputFirmware = Path.Combine(this.mOutputDirectory, this.mFirmwareDirectory ?? String.Empty);

                // ex: "{output_folder}/FIRMWARE/taxprint.pgm"
                String outputFirmwareFile = Path.Combine(outputFirmware, outputName);
                return outputFirmwareFile;
            }
        }

        /// <summary>
        /// Gets a maximum size of an output firmware file. If maximum size of an output firmware file is not fixed, 0 is returned.
        /// </summary>
        public Int32 OutputFileSizeMax
        {
            get
            {
                // A size limit applies only to FTP upload when format info is given; otherwise 0
                // means there is no fixed maximum.
                if (this.mFtpOutputFormatInfo != null && this.mCommandOutputType == CommandOutputTypes.FtpUpload)
                {
                    return this.mFtpOutputFormatInfo.FirmwareFileSizeMax;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Always true, so the firmware is treated as needing output every time.
        /// </summary>
        public Boolean IsNeedToUpdate
        {
            get { return true; }
        }

        /// <summary>
        /// Set from outside once the output file has been written; it starts as false.
        /// </summary>
        public Boolean IsOutputFileCreated
        {
            get
            {
                return this.mIsOutputFileCreated;
            }
            set
            {
                this.mIsOutputFileCreated = value;
            }
        }
    }
}
