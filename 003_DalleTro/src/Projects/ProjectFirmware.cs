/*
 * Represents a firmware item in a project: a directory in the project archive holding one firmware
 * version's files, described by a ProjectFileFirmware with path, version and file names. Load
 * builds an item from a zip file. It reads the version from the main file, collects every file in
 * the main file's folder, clears the target directory and copies those files into the archive.
 * SaveAs moves the files to another directory and Remove deletes the directory. SetProjectFile
 * hands the same description object to a ProjectFile, so later path changes made through this item
 * show there too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.Language;
using Util.Zip;

namespace DalleTro.Projects
{
    /// <summary>
    ///  ファームウェア アイテムを表現するクラスです。
    /// </summary>
    [Serializable]
    public class ProjectFirmware : ProjectBase
    {
        //======================================================================
        //      Class メンバフィールド
        //======================================================================
        private const string MainFileNameLorveVel = @"SID_PROG.bin";
        /// <summary>
        /// Load compares the main file's name with these two names, ignoring case, to choose the
        /// version reader. SID_PROG.bin uses GetFirmwareVersionLorveVel and Mainc128.bin uses
        /// GetFirmwareVersionFI. Any other name ends in FormatException.
        /// </summary>
        private const string MainFileNameFI = @"Mainc128.bin";

        //======================================================================
        //      Private メンバフィールド
        //======================================================================
        private ProjectFileFirmware mFileFirmware;

        //======================================================================
        //      public メソッド
        //======================================================================
        /// <summary>
        ///  コンストラクタです。
        /// </summary>
        /// <param name="fileFirmware">ファームウェアプロジェクトファイル情報</param>
        /// <param name="projectFinder">アイテムファインダー インスタンス</param>
        public ProjectFirmware(
                ProjectFileFirmware fileFirmware,
                ProjectItemFinder projectFinder)
                    : base(projectFinder)
        {
            // Version, Files, RelativeDirectoryPath and RelativePathes read straight through this
            // object, so it must be non-null before they are used.
            mFileFirmware = fileFirmware;
        }

        //----------------------------------------------------------------------
        //      ProjectFirmware public メソッド
        //----------------------------------------------------------------------
        /// <summary>
        ///  オブジェクトを複製します。
        /// </summary>
        /// <returns>新しいオブジェクト</returns>
        public override object Clone()
        {
            // The firmware description is cloned as well, so changing the copy's path or files
            // leaves this item unchanged.
            var obj = (ProjectFirmware)base.Clone();
            if (mFileFirmware != null) {
                obj.mFileFirmware = (ProjectFileFirmware)mFileFirmware.Clone();
            }

            return obj;
        }

        public virtual object CloneProject()
        {
            // Same as Clone, except that the source's Path is assigned to the cloned description
            // afterwards. The copy therefore points at the same archive directory whatever
            // ProjectFileFirmware.Clone does with Path.
            var obj = (ProjectFirmware)base.Clone();
            if (mFileFirmware != null) {
                obj.mFileFirmware = (ProjectFileFirmware)mFileFirmware.Clone();
                obj.mFileFirmware.Path = mFileFirmware.Path;
            }

            return obj;
        }

        /// <summary>
        ///  プロジェクトへの相対パスを取得。指定はディレクトリ名とする
        /// </summary>
        public override string RelativePath
        {
            get
            {
                // The item's relative path is its directory, not any single file in it.
                return RelativeDirectoryPath;
            }
        }

        /// <summary>
        ///  ファームウェアプロジェクトへの相対パスのリストを取得。
        /// </summary>
        [Browsable(false)]
        public string[] RelativePathes
        {
            get
            {
                // Each listed file name is joined to the directory. For example, directory
                // "P\Firmware" and file "a.bin" give "P\Firmware\a.bin".
                var basePath = RelativeDirectoryPath;
                var files = mFileFirmware.Files;
                var length = files.Length;
                var array = new string[length];
                for (int i = 0; i < length; i++) {
                    array[i] = Path.Combine(basePath, files[i]);
                }

                return array;
            }
        }

        /// <summary>
        ///  ファームウェアプロジェクトへの相対パスを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public string RelativeDirectoryPath
        {
            get
            {
                return mFileFirmware.Path;
            }
            set
            {
                // Setting this changes only the recorded path. Files in the archive stay where
                // they are, which is why SaveAs copies them after assigning it.
                mFileFirmware.Path = value;
            }
        }

        [Browsable(false)]
        public string Version
        {
            get
            {
                return mFileFirmware.Version;
            }
        }

        [Browsable(false)]
        public string[] Files
        {
            get
            {
                return mFileFirmware.Files;
            }
        }

        /// <summary>
        ///  このアイテムをユーザーに表示するときの文字列を取得します
        /// </summary>
        /// <remarks>
        ///  ファームウェア等のリソースが置いてあるバージョン
        /// </remarks>
        /// <returns>ユーザーに表示する文字列</returns>
        public override string ToString()
        {
            // The result is the ObjectStrings.Firmware text followed by the version in
            // parentheses, so version "01.02.03" ends the text with "(01.02.03)".
            var str = ObjectStrings.Firmware + "({0})";
            var result = string.Format(CultureInfo.InvariantCulture, str, Version);
            return result;
        }

        /// <summary>
        ///  デフォルトの相対ディレクトリ名を取得します。
        /// </summary>
        /// <param name="projectName">プロジェクト名</param>
        public static string GetDefaultRelativeDirectoryPath(string projectName)
        {
            // The default firmware directory is the project's folder name joined with
            // PathUtils.FirmwareFolder, one level below the project folder.
            var folderName = Project.GetProjectFolderName(projectName);
            var relativePath = Path.Combine(folderName, PathUtils.FirmwareFolder);

            return relativePath;
        }

        /// <summary>
        ///  ファームウェアのzip形式ファイルを読み込み、ProjectFirmwareを作成します。
        /// </summary>
        /// <param name="zipArchivePath">読み込み対象のzip形式ファイルのフルパス</param>
        /// <param name="firmwareMainFileRelativePath">対象ファームウェアのメインファイルへの相対パス</param>
        /// <param name="relativeDirectoryPath">プロジェクトへの相対パス</param>
        /// <param name="projectFinder">アイテムファインダー インスタンス</param>
        /// <returns>読み込んだファームウェア</returns>
        public static ProjectFirmware Load(
            string zipArchivePath,
            string firmwareMainFileRelativePath,
            string relativeDirectoryPath,
            ProjectItemFinder projectFinder)
        {
            ProjectFirmware projectFirmware;
            var files = new List<string>();
            string version = null;

            // The archive is taken from the finder before the zip is opened. It receives the
            // directory removal and the file copies once the zip has been scanned.
            var projectArchive = projectFinder.ProjectArchive;

            using (var fs = File.OpenRead(zipArchivePath))
            using (var zipStream = new ZipStream(fs, false)) {
                // メイン ファイルの取り出し
                {
                    // Zip entry names use '/', so the platform separator in the given path is
                    // converted before the lookup. A missing entry raises FileNotFoundException
                    // naming the path as passed in.
                    var firmwareMainEntryName = firmwareMainFileRelativePath.Replace(
                            Path.DirectorySeparatorChar, '/');
                    var firmwareMainEntry = zipStream.GetEntry(firmwareMainEntryName);
                    if (firmwareMainEntry == null) {
                        var message = string.Format(CultureInfo.InvariantCulture,
                                            ErrorMessage.FileNotFoundWithFileName,
                                            firmwareMainFileRelativePath);
                        throw new FileNotFoundException(message);
                    }

                    try {
                        // 一時的にメモリに読み込み、バージョンを取得する
                        using (var tempStream = new MemoryStream()) {
                            // The entry is read in 8192-byte chunks until Read returns 0. This
                            // puts the whole main file in memory so the version readers can seek
                            // back from its end.
                            var readOut = new byte[8192];
                            var readLength = zipStream.Read(readOut);
                            while (readLength > 0) {
                                tempStream.Write(readOut, 0, readLength);
                                readLength = zipStream.Read(readOut);
                            }

                            var firmareFileName = Path.GetFileName(firmwareMainFileRelativePath);
                            // File names are compared ignoring case, so "sid_prog.BIN" still
                            // selects the first reader.
                            if (string.Compare(
                                    firmareFileName,
                                    MainFileNameLorveVel,
                                    true,
                                    CultureInfo.InvariantCulture)
                                        == 0) {
                                version = GetFirmwareVersionLorveVel(tempStream);
                            }
                            else if (string.Compare(
                                    firmareFileName,
                                    MainFileNameFI,
                                    true,
                                    CultureInfo.InvariantCulture)
                                        == 0) {
                                version = GetFirmwareVersionFI(tempStream);
                            }
                            else {
                                version = null;
                            }
                            // An unrecognised main file name and a reader that finds no version
                            // both end here with FormatException.
                            if (string.IsNullOrEmpty(version)) {
                                var message = string.Format(CultureInfo.InvariantCulture,
                                                    ErrorMessage.FirmwareVersionRetrievingError,
                                                    firmwareMainFileRelativePath);
                                throw new FormatException(message);
                            }
                            else {
                                // Only letters, digits and dots are accepted. For example,
                                // "01.02.03" passes, while "V 1/2" fails because of its space and
                                // slash.
                                foreach (var chr in version) {
                                    if (!char.IsLetterOrDigit(chr) && chr != '.')
                                        throw new FormatException(ErrorMessage.FirmwareVersionInvalidError);
                                }
                            }
                        }
                    }
                    finally {
                        // Closing in finally closes the entry whether or not version reading
                        // throws, so the scan below starts with no entry open.
                        zipStream.CloseEntry();
                    }
                }

                // パスの取り出し
                {
                    // This is the main file's folder inside the zip. A main file at the zip root
                    // gives an empty string, which matches entries that are also at the root.
                    var dt = Path.GetDirectoryName(firmwareMainFileRelativePath);

                    // メインファイルと同じフォルダにあるファイルをZipエントリから取り出す
                    for (var entry = zipStream.GetFirstEntry(); entry != null; entry = zipStream.GetNextEntry()) {
                        if (!entry.IsDirectory) {
                            var filePath = entry.Name.Replace('/', Path.DirectorySeparatorChar);
                            var fileDirectoryPath = Path.GetDirectoryName(filePath);

                            if (string.Compare(
                                        fileDirectoryPath,
                                        dt,
                                        true,
                                        CultureInfo.InvariantCulture)
                                    == 0) {
                                var fileName = Path.GetFileName(filePath);
                                // A name ending in a separator has no file name and is skipped.
                                if (!string.IsNullOrEmpty(fileName)) {
                                    files.Add(fileName);
                                }
                            }
                        }
                    }
                }

                // The target directory is cleared before the new item is created and the files are
                // copied, so only files from this zip remain there.
                projectArchive.RemoveDirectory(relativeDirectoryPath);

                // The description records the target directory, the version read above and the
                // collected names. The copy loop below walks the same names.
                projectFirmware = new ProjectFirmware(
                        new ProjectFileFirmware()
                        {
                            Path = relativeDirectoryPath,
                            Version = version,
                            Files = files.ToArray()
                        },
                        projectFinder);

                // Each collected file is found again in the zip, read fully into memory and
                // written into the target directory with the entry's timestamp.
                foreach (var fileName in files) {
                    var readOut = new byte[8192];
                    using (var tempStream = new MemoryStream()) {
                        var dt = Path.GetDirectoryName(firmwareMainFileRelativePath);
                        // The entry name is rebuilt from the main file's folder and the file name,
                        // with separators switched back to '/'.
                        var sourcePath = Path.Combine(dt, fileName);
                        var sourceEntryName = sourcePath.Replace(Path.DirectorySeparatorChar, '/');
                        var sourceEntry = zipStream.GetEntry(sourceEntryName);
                        var readLength = zipStream.Read(readOut);
                        while (readLength > 0) {
                            tempStream.Write(readOut, 0, readLength);
                            readLength = zipStream.Read(readOut);
                        }

                        var destPath = Path.Combine(relativeDirectoryPath, fileName);
                        projectArchive.CopyFileFrom(tempStream, destPath, sourceEntry.Time);
                    }
                }
            }

            return projectFirmware;
        }

        /// <summary>
        ///  このアイテムを別のパスにコピーして保存します。
        /// </summary>
        /// <param name="relativeDirectoryPath">プロジェクトフォルダからの相対パス</param>
        public void SaveAs(string relativeDirectoryPath)
        {
            // The old directory is captured before the path is reassigned, because the loop needs
            // both locations.
            var oldRelativePath = RelativeDirectoryPath;
            RelativeDirectoryPath = relativeDirectoryPath;
            var projectArchive = ProjectFinder.ProjectArchive;
            foreach (var fileName in Files) {
                var oldFilePath = Path.Combine(oldRelativePath, fileName);
                var newFilePath = Path.Combine(relativeDirectoryPath, fileName);
                projectArchive.CopyFile(oldFilePath, newFilePath);
                // The old file is removed only when the new path differs ignoring case. Saving to
                // the same directory therefore keeps the only copy.
                if (string.Compare(oldFilePath, newFilePath, true, CultureInfo.InvariantCulture) != 0) {
                    projectArchive.RemoveFile(oldFilePath);
                }
            }
        }

        /// <summary>
        ///  このアイテムを削除します。
        /// </summary>
        public override void Remove()
        {
            var projectArchive = mProjectFinder.ProjectArchive;

            // Deletes the item's whole directory in one call rather than file by file.
            projectArchive.RemoveDirectory(RelativeDirectoryPath);
        }

        /// <summary>
        /// プロジェクトの情報を指定したプロジェクトファイルに反映します
        /// </summary>
        /// <param name="projectFile">プロジェクトファイル情報</param>
        public void SetProjectFile(ProjectFile projectFile)
        {
            // The same description object is handed over, not a copy, so later changes to this
            // item's path also appear in projectFile.
            projectFile.Firmware = mFileFirmware;

            return;
        }

        /// <summary>
        /// Looks for the version in the last 64 bytes of the file, decoded as ASCII and split at
        /// NUL bytes. Scanning the pieces from last to first, the first piece made of three
        /// slash-separated two-character numbers marks the spot. The piece just before it, with
        /// trailing spaces trimmed, is the version: pieces "V1.20   ", "12/34/56" give "V1.20". The
        /// method returns null when nothing matches.
        /// </summary>
        private static string GetFirmwareVersionLorveVel(Stream stream)
        {
            string version = null;

            byte[] readOut = new byte[64];
            // A file shorter than the buffer would make this seek land before the start of the
            // stream, and MemoryStream rejects that with IOException.
            stream.Seek(-readOut.Length, SeekOrigin.End);
            stream.Read(readOut, 0, readOut.Length);
            var text = Encoding.ASCII.GetString(readOut);

            var texts = text.Split('\0');
            // The loop stops at index 1 so that texts[count - 1] always exists.
            for (var count = texts.Length - 1; count >= 1; --count) {
                var subTexts = texts[count].Split('/');
                if (subTexts.Length == 3) {
                    var isHit = true;
                    foreach (var subText in subTexts) {
                        // Each part must be exactly two characters and parse as an int. "12/34/56"
                        // matches, while "12/3/56" and "ab/34/56" do not.
                        if (subText.Length == 2) {
                            var number = 0;
                            var hasResult = int.TryParse(subText, out number);
                            if (!hasResult) {
                                isHit = false;
                                break;
                            }
                        }
                        else {
                            isHit = false;
                            break;
                        }
                    }
                    if (isHit) {
                        version = texts[count - 1].TrimEnd(' ');
                        break;
                    }
                }
            }

            return version;
        }

        /// <summary>
        /// Looks in the last 128 bytes for the second-to-last "ROM1:" marker, takes the text after
        /// it, trims trailing spaces and regroups that text into dot-separated pairs. The method
        /// returns null when fewer than two markers are found.
        /// </summary>
        private static string GetFirmwareVersionFI(Stream stream)
        {
            string version = null;

            byte[] readOut = new byte[128];
            stream.Seek(-readOut.Length, SeekOrigin.End);
            stream.Read(readOut, 0, readOut.Length);
            var text = Encoding.ASCII.GetString(readOut);

            int endPosition = text.LastIndexOf("ROM1:");
            if (0 <= endPosition) {
                // The backward search starts just before the last marker, so it finds the previous
                // one.
                int startPosition = text.LastIndexOf("ROM1:", endPosition - 1, endPosition);
                if (0 <= startPosition) {
                    // Sixteen minus the five-character marker leaves 11 characters of version
                    // text.
                    string firmwareVersion = text.Substring(startPosition + "ROM1:".Length, 16 - "ROM1:".Length);
                    firmwareVersion = firmwareVersion.TrimEnd(' ');
                    version = string.Empty;
                    for (int i = 0; i < 4; i++) {
                        if ((i < 3) && (firmwareVersion.Length > (i * 2 + 2))) {
                            version += firmwareVersion.Substring((i * 2), 2);
                            version += ".";
                        } else if (firmwareVersion.Length > (i * 2)) {
                            version += firmwareVersion.Substring(i * 2);
                        }
                    }
                }
            }

            return version;
        }
    }
}
