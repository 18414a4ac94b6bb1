using System;
using System.Collections.Generic;
using System.IO;
using DalleTro.Files;
using DalleTro.Projects;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DalleTro.CommandBuilder
{
    /// <summary>
    /// internal file のコマンドです。
    /// </summary>
    public class CommandOutputInternalCollection
    {
        private ProjectArchive mProjectArchive;
        private string mOutputDirectory;
        private PrinterInfos.DeviceInfo mDeviceInfo;
        private List<CommandOutputInternal> mOutputInternal;

        /// <summary>
        /// Initializes a new instance of the CommandOutputInternalCollection
        /// </summary>
        /// <param name="projectArchive">zip 操作用のプロジェクト アーカイブクラスです。</param>
        /// <param name="outputDirectory">出力先ディレクトリです。</param>
        /// <param name="projectInternals">internal file を収集する Internal クラスです。</param>
        /// <param name="deviceInfo">アウトプット先デバイスの情報です。</param>
        public CommandOutputInternalCollection(ProjectArchive projectArchive, string outputDirectory, IList<ProjectInternal> projectInternals, PrinterInfos.DeviceInfo deviceInfo)
        {
            // The fields must be set before RemoveOutputDirectory, which reads the output
            // directory, device and archive.
            this.mProjectArchive = projectArchive;
            this.mOutputDirectory = outputDirectory;
            this.mDeviceInfo = deviceInfo;

            // outputDirectory にある INTERNAL ディレクトリを削除する
            this.RemoveOutputDirectory();

            // OutputInternal リストを作成する
            this.mOutputInternal = CreateCommandOutputInternalCollection(outputDirectory, projectInternals, deviceInfo);
        }

        /// <summary>
        /// Create CommandOutputInternal instance collection.
        /// </summary>
        /// <param name="outputDirectory">出力先ディレクトリです。</param>
        /// <param name="projectInternals">internal file を収集する Internal クラスです。</param>
        /// <param name="deviceInfo">アウトプット先デバイスの情報です。</param>
        /// <returns>CommandOutputInternal list</returns>
        private static List<CommandOutputInternal> CreateCommandOutputInternalCollection(string outputDirectory, IList<ProjectInternal> projectInternals, PrinterInfos.DeviceInfo deviceInfo)
        {
            // Walks the tree depth first: file entries become commands and folders are expanded in
            // place, so the result follows tree order.
            List<CommandOutputInternal> outputInternal = new List<CommandOutputInternal>();
            // A null list, at the top or in SubInternals, gives an empty result instead of an
            // exception.
            if (projectInternals != null)
            {
                foreach (ProjectInternal projectInternal in projectInternals)
                {
                    if (projectInternal.IsTypeFile)
                    {
                        outputInternal.Add(new CommandOutputInternal(projectInternal, outputDirectory, deviceInfo));
                    }
                    else
                    {
                        outputInternal.AddRange(CreateCommandOutputInternalCollection(outputDirectory, projectInternal.SubInternals, deviceInfo));
                    }
                }
            }
            return outputInternal;
        }

        /// <summary>
        ///  internal file のコマンドリストを取得します。
        /// </summary>
        public IList<CommandOutputInternal> OutputInternals
        {
            get
            {
                // Callers get a read-only view; the list itself can only be changed inside this
                // class.
                return this.mOutputInternal.AsReadOnly();
            }
        }
        #region Property
        /// <summary>
        /// Gets a internal directory.
        /// </summary>
        private string InternalDirectory
        {
            get
            {
                // NOTE: ファイルツリーには "INTERNAL" が表示される。これは変更しようがないので、zip ファイル名とworkspace directory名には "INTERNAL" を使っている
                return "INTERNAL";
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Removes a INTERNAL directory of an output destination.
        /// </summary>
        public void RemoveOutputDirectory()
        {
            String internalDirectory = this.InternalDirectory;
            if (String.IsNullOrEmpty(internalDirectory))
            { // internal dir が特定できない時は削除しない
                return;
            }
            // With no target device there is no command data directory, so nothing is deleted.
            if (this.mDeviceInfo == null || this.mDeviceInfo.InputDeviceInfo == null)
            { // 出力先デバイスが指定されていない時は削除しない
                return;
            }

            // ex: "{output_folder}/_SD_CARD_/INTERNAL/"
            String commandDataDirectory = Path.Combine(this.mOutputDirectory, this.mDeviceInfo.InputDeviceInfo.CommandDataDirectory);

            // ex:  "{output_folder}/_SD_CARD_/INTERNAL/INTERNAL/"
            String foundInternalDirectory = Path.Combine(commandDataDirectory, internalDirectory);

            // Deletion goes through the project archive rather than the file system.
            this.mProjectArchive.RemoveDirectory(foundInternalDirectory);
        }

        #endregion
    }
}
