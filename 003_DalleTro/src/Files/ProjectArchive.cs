/*
 * Keeps a project's files in a plain root directory or in one ZIP archive, and stages each change
 * in a per-instance temporary directory until Save writes it back. Four dictionaries hold the
 * state: files created or copied into the temporary directory, files opened in place or as
 * in-memory copies of archive entries, paths pending deletion, and pending renames. Lookups check
 * pending deletions, then created files, then opened ones, and only then the root directory or the
 * archive. A null mArchive selects the folder branch everywhere. Archive saves rename the archive
 * to a backup, write a new one from the backup plus the staged files, and restore the backup on
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using System.Diagnostics;
using Util.Zip;
using DalleTro.Language;

namespace DalleTro.Files
{
    /// <summary>
    /// プロジェクトアーカイブです。
    /// 基本的には標準のファイル操作処理を使用しますが、ファイルアーカイブ内も操作でき、
    /// また、ファイルの変更はすぐにファイルシステムに反映されないため
    /// セーブせずにアプリケーションを終了する・セーブ中にエラーが発生する等のとき
    /// にか不用意に既存ファイルに書き込まれないように配慮しています。
    /// </summary>
    public class ProjectArchive : IDisposable
    {
        /// <summary>
        /// Working directory made for this instance under the system temp path. New, copied and
        /// renamed files are written here first and only moved to the root or into the archive by
        /// the save methods. Dispose deletes it and sets this field to null.
        /// </summary>
        private string mTemporaryDirectory;
        /// <summary>
        /// Directory that relative paths resolve against. It is empty after the parameterless
        /// constructor, and in that case CreateFile and CreateFileToSaveAs accept rooted paths and
        /// keep only their file name inside the working directory.
        /// </summary>
        private string mRootDirectory;
        /// <summary>
        /// File name of the archive inside mRootDirectory. ArchivePath is only non-empty when both
        /// this and the root are set.
        /// </summary>
        private string mArchiveFileName;
        /// <summary>
        /// Open archive, or null in folder mode. Nearly every method branches on this being null to
        /// choose between the file system under mRootDirectory and the entries of the archive.
        /// </summary>
        private ZipStream mArchive;
        /// <summary>
        /// Set at the end of Dispose(bool) so a second Dispose, or the finalizer after an explicit
        /// Dispose, does nothing.
        /// </summary>
        private bool mDisposed;
        /// <summary>
        /// Full path that the temporary-directory cleanup keeps. RemoveAllContentsInDirectory skips
        /// it, and AddCreatedFilesToArchive does not delete staged files whose path starts with it.
        /// </summary>
        private string mNotRemoveDirectory;
        /// <summary>
        /// Files living in the working directory that are not saved yet, keyed by ToUpperInvariant
        /// of the relative path so lookups ignore case. When a key is here and also in
        /// mOpenedFiles, lookups use this entry first.
        /// </summary>
        private Dictionary<string, OpenedStream> mCreatedFiles = new Dictionary<string, OpenedStream>();
        /// <summary>
        /// Paths pending deletion, keyed upper-case with the original-case path as value.
        /// GetFileInfo, OpenFile and the copy methods treat these as missing, and the save methods
        /// delete them from the root or leave them out of the new archive.
        /// </summary>
        private Dictionary<string, string> mRemovedFiles = new Dictionary<string, string>();
        /// <summary>
        /// Files opened where they are: a stream on the file under the root in folder mode, or a
        /// read-only in-memory copy of an archive entry in archive mode. Keyed upper-case like the
        /// other dictionaries.
        /// </summary>
        private Dictionary<string, OpenedStream> mOpenedFiles = new Dictionary<string, OpenedStream>();
        /// <summary>
        /// Pending renames from ChangeFileName, keyed by the old path exactly as given, without
        /// upper-casing, and mapped to the new path. Save applies and clears them before writing.
        /// </summary>
        private Dictionary<string, string> mChangingFileNames = new Dictionary<string, string>();

        #region コンストラクタ

        /// <summary>
        /// ファイルアーカイブを操作せずに ProjectArchive クラスの新しいインスタンスを初期化します。
        /// </summary>
        public ProjectArchive()
        {
            // Each instance gets its own working directory right away, even without a root. A
            // rooted path given to CreateFile is then staged by its file name only.
            mTemporaryDirectory = CreateTemporaryDirectory();
            mRootDirectory = string.Empty;
            mArchiveFileName = string.Empty;
            mNotRemoveDirectory = string.Empty;
        }

        /// <summary>
        /// 指定したディレクトリを親ディレクトリにする作業ファイルを操作する
        /// ProjectArchive クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="rootDirectory">親とするディレクトリ</param>
        public ProjectArchive(string rootDirectory)
        {
            // Folder mode: mArchive stays null, so reads and in-place opens go straight to files
            // under rootDirectory.
            mTemporaryDirectory = CreateTemporaryDirectory();
            mRootDirectory = rootDirectory;
            mArchiveFileName = string.Empty;
            mNotRemoveDirectory = string.Empty;
        }

        /// <summary>
        /// 指定したディレクトリを親ディレクトリにするファイルアーカイブを操作する
        /// ProjectArchive クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="rootDirectory">親とするディレクトリ</param>
        /// <param name="archiveFileName">ファイルアーカイブのファイル名</param>
        public ProjectArchive(string rootDirectory, string archiveFileName)
        {
            // Creating the working directory first means it exists even if opening the archive
            // below throws. Only the finalizer then removes it, because the constructor did not
            // finish.
            mTemporaryDirectory = CreateTemporaryDirectory();
            mRootDirectory = rootDirectory;
            mArchiveFileName = archiveFileName;
            // Opens the archive at once through ArchivePath. A missing archive file makes the
            // FileStream in ReOpenArchive throw, so this constructor fails for a path that does
            // not exist.
            mArchive = ReOpenArchive(ArchivePath);
            mNotRemoveDirectory = string.Empty;
        }

        #endregion コンストラクタ

        #region デストラクタ・破棄メソッド

        /// <summary>
        /// オブジェクトが破棄されたときに実行する処理を設定します。
        /// </summary>
        ~ProjectArchive()
        {
            // Finalizer path: disposing is false, so the archive stream is left alone, but the
            // tracked streams are still closed and the working directory is still removed.
            Dispose(false);
        }

        /// <summary>
        /// このインスタンスが使用した全てのリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // The finalizer is not needed once the explicit cleanup has run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// マネージドリソースとアンマネージリソースを解放します。
        /// </summary>
        /// <param name="disposing">マネージドとアンマネージの両方のリソースを解放する場合は true。
        /// アンマネージリソースのみを解放する場合は false。</param>
        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated calls harmless, as Dispose() and the finalizer can both reach here.
            if (mDisposed)
            {
                return;
            }

            // The archive is only closed on an explicit Dispose, and the reference is cleared so
            // later code sees folder mode.
            if (disposing)
            {
                // マネージドリソースを解放
                if (mArchive != null)
                {
                    mArchive.Dispose();
                    mArchive = null;
                }
            }

            // Streams are closed before the working directory is deleted, because a file that is
            // still open cannot be removed.
            foreach (OpenedStream stream in mOpenedFiles.Values)
            {
                stream.CloseFile();
            }
            mOpenedFiles.Clear();

            foreach (OpenedStream stream in mCreatedFiles.Values)
            {
                stream.CloseFile();
            }
            // Created entries are dropped without being saved, so any unsaved staged work is lost
            // here. Only the working directory holds it, and that is deleted next.
            mCreatedFiles.Clear();
            mRemovedFiles.Clear();

            // 作業ディレクトリを削除
            try
            {
                // Any error while deleting the working directory, such as a file still locked by
                // another process, is swallowed so Dispose itself never throws from this step.
                string path = TemporaryDirectory;
                if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
                {
                    RemoveNormalDirectory(path);
                }
            }
            catch
            {
            }
            mTemporaryDirectory = null;
            mDisposed = true;
        }

        #endregion デストラクタ・破棄メソッド

        /// <summary>
        /// 親のディレクトリパスを取得します。
        /// </summary>
        public string RootDirectory
        {
            get { return mRootDirectory; }
        }

        /// <summary>
        /// ファイルアーカイブのパスを取得します。
        /// </summary>
        public string ArchivePath
        {
            get
            {
                string archivePath;
                // Both parts must be present. For example, root "C:\work" and file "p.zip" give
                // "C:\work\p.zip", and an empty root gives an empty path, which GetFileInfo's
                // archive branch uses as the file path it reports.
                if (string.IsNullOrEmpty(mRootDirectory) || string.IsNullOrEmpty(mArchiveFileName))
                {
                    archivePath = string.Empty;
                }
                else
                {
                    archivePath = Path.Combine(mRootDirectory, mArchiveFileName);
                }
                return archivePath;
            }
        }

        /// <summary>
        /// 一時的に作成した作業ディレクトリへのパスを取得します。
        /// </summary>
        public string TemporaryDirectory
        {
            get { return mTemporaryDirectory; }
        }

        /// <summary>
        /// 削除しないディレクトリを取得または設定します。
        /// </summary>
        public string NotRemoveDirectory
        {
            get { return mNotRemoveDirectory; }
            set { mNotRemoveDirectory = value; }
        }

        /// <summary>
        /// 親ディレクトリからの相対パスを指定してファイルの情報を取得します。
        /// </summary>
        /// <param name="relativePath">親ディレクトリからの相対パス</param>
        /// <returns>ファイルの情報</returns>
        public ProjectArchiveFileInfo GetFileInfo(string relativePath)
        {
            ProjectArchiveFileInfo fileInfo;

            string fullPath;
            Stream stream;
            // Resolution order: a pending deletion throws, a created file reports its staged path
            // and stream, and an opened or untracked file resolves to the root path in folder mode
            // or to an archive lookup (empty fullPath) in archive mode.
            string relativePathUpper = relativePath.ToUpperInvariant();
            if (mRemovedFiles.ContainsKey(relativePathUpper))
            {
                throw new FileNotFoundException();
            }
            if (mCreatedFiles.ContainsKey(relativePathUpper))
            {
                OpenedStream openedStream = mCreatedFiles[relativePathUpper];
                fullPath = openedStream.FilePath;
                stream = openedStream.Stream;
            }
            else if (mOpenedFiles.ContainsKey(relativePathUpper))
            {
                OpenedStream openedStream = mOpenedFiles[relativePathUpper];
                if (mArchive == null)
                {
                    // Opened files in folder mode are reported at their real location under the
                    // root, together with the stream that is already open.
                    fullPath = Path.Combine(mRootDirectory, relativePath);
                }
                else
                {
                    // An empty fullPath is the signal used below to look the entry up in the
                    // archive.
                    fullPath = string.Empty;
                }
                stream = openedStream.Stream;
            }
            else
            {
                if (mArchive == null)
                {
                    fullPath = Path.Combine(mRootDirectory, relativePath);
                }
                else
                {
                    fullPath = string.Empty;
                }
                stream = null;
            }

            // Archive branch, which is reached only when mArchive is set, because folder mode
            // always builds a non-empty fullPath from the root.
            if (string.IsNullOrEmpty(fullPath))
            {
                // アーカイブの場合
                string filePath = ArchivePath;
                // ZIP entry names use '/', so on Windows "img\a.png" is looked up as "img/a.png".
                string zipPath = relativePath.Replace(Path.DirectorySeparatorChar, '/');
                ZipEntry zipEntry = mArchive.GetEntry(zipPath);
                if (zipEntry == null)
                {
                    throw new FileNotFoundException();
                }
                Stream openedStream;
                // The key is rebuilt from the entry's stored name, converted back to the platform
                // separator and upper-cased, so a file opened through OpenFile is found and its
                // in-memory stream goes into the file info.
                string zipPathUpper = zipEntry.Name.Replace('/', System.IO.Path.DirectorySeparatorChar).
                    ToUpperInvariant();
                if (mOpenedFiles.ContainsKey(zipPathUpper))
                {
                    openedStream = mOpenedFiles[zipPathUpper].Stream;
                }
                else
                {
                    openedStream = null;
                }
                fileInfo = new ProjectArchiveFileInfo(filePath, openedStream, zipEntry);
            }
            else if (Path.IsPathRooted(fullPath))
            {
                if (File.Exists(fullPath))
                {
                    fileInfo = new ProjectArchiveFileInfo(fullPath, stream);
                }
                else
                {
                    throw new FileNotFoundException();
                }
            }
            else
            {
                throw new FileNotFoundException();
            }

            return fileInfo;
        }

        /// <summary>
        /// 指定したディレクトリに含まれる下位ディレクトリ内のすべてのファイルの相対パスの配列を、検索オプションを使用して返します。
        /// </summary>
        /// <param name="relativeDirectoryPath">親ディレクトリからの相対パスに含める検索パターン。</param>
        /// <param name="option">検索対象に下位ディレクトリを含めるかどうかを指定する列挙値の 1 つ。</param>
        /// <returns>相対パスの配列</returns>
        public string[] GetFiles(string relativeDirectoryPath, SearchOption option)
        {
            // A null extension turns off the extension filter in IsTheSameDirectoryAndExtension
            // and gives the "*" pattern on disk.
            string[] paths = GetFiles(relativeDirectoryPath, null, option);
            return paths;
        }

        /// <summary>
        /// 指定したディレクトリに含まれる下位ディレクトリ内のすべてのファイルの相対パスの配列を、検索オプションを使用して返します。
        /// </summary>
        /// <param name="relativeDirectoryPath">親ディレクトリからの相対パスに含める検索パターン。</param>
        /// <param name="extension">絞り込む拡張子。</param>
        /// <param name="option">検索対象に下位ディレクトリを含めるかどうかを指定する列挙値の 1 つ。</param>
        /// <returns>相対パスの配列</returns>
        public string[] GetFiles(string relativeDirectoryPath, string extension, SearchOption option)
        {
            // Collects candidates from three places (created files, opened files, then either the
            // directory under the root or the archive entries), then removes duplicates and
            // pending deletions in one pass at the end.
            List<string> paths = new List<string>();

            foreach (OpenedStream openedStream in mCreatedFiles.Values)
            {
                string path = openedStream.RelativePath;
                // A null relativeDirectoryPath skips the directory test, so every tracked file
                // that passes the extension test is listed.
                if (IsTheSameDirectoryAndExtension(path, relativeDirectoryPath, extension, option))
                {
                    paths.Add(path);
                }
            }
            foreach (OpenedStream openedStream in mOpenedFiles.Values)
            {
                string path = openedStream.RelativePath;
                if (IsTheSameDirectoryAndExtension(path, relativeDirectoryPath, extension, option))
                {
                    paths.Add(path);
                }
            }
            if (mArchive == null)
            {
                // Folder mode: the real files on disk are listed, and staged files are already in
                // the list from the loops above.
                string directoryPath = Path.Combine(mRootDirectory, relativeDirectoryPath);
                string[] fullPaths;
                if (Directory.Exists(directoryPath))
                {
                    string filter;
                    if (string.IsNullOrEmpty(extension))
                    {
                        filter = "*";
                    }
                    else
                    {
                        // The extension is expected with its leading dot, as Path.GetExtension
                        // returns it. For example ".png" becomes the pattern "*.png".
                        filter = "*" + extension;
                    }
                    fullPaths = Directory.GetFiles(directoryPath, filter, option);
                }
                else
                {
                    fullPaths = new string[0];
                }

                foreach (string fullPath in fullPaths)
                {
                    string newPath;
                    if (string.IsNullOrEmpty(mRootDirectory))
                    {
                        newPath = fullPath;
                    }
                    else if (fullPath.StartsWith(mRootDirectory, StringComparison.OrdinalIgnoreCase))
                    {
                        newPath = fullPath.Remove(0, mRootDirectory.Length);
                    }
                    else
                    {
                        // A path outside the root, or any path when the root is empty, is kept as
                        // the full path Directory.GetFiles returned.
                        newPath = fullPath;
                    }
                    string separateString = System.IO.Path.DirectorySeparatorChar.
                        ToString(CultureInfo.InvariantCulture);
                    if (newPath.StartsWith(separateString, StringComparison.Ordinal))
                    {
                        newPath = newPath.Remove(0, separateString.Length);
                    }
                    paths.Add(newPath);
                }
            }
            else
            {
                // Archive mode: every entry is walked with GetFirstEntry/GetNextEntry, which moves
                // the archive's current entry.
                ZipEntry zipEntry = mArchive.GetFirstEntry();
                while (zipEntry != null)
                {
                    string oldPath = zipEntry.Name;
                    if (!string.IsNullOrEmpty(oldPath))
                    {
                        // Directory entries are skipped, so only files are returned, each with '/'
                        // turned into the platform separator.
                        if (!zipEntry.IsDirectory)
                        {
                            string path = oldPath.Replace('/', System.IO.Path.DirectorySeparatorChar);
                            if (IsTheSameDirectoryAndExtension(path, relativeDirectoryPath, extension, option))
                            {
                                paths.Add(path);
                            }
                        }
                    }
                    zipEntry = mArchive.GetNextEntry();
                }
            }

            // Deduplicates case-insensitively. A file that is both on disk and created appears
            // once, with the spelling found first. Upper-case keys also filter out pending
            // deletions.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (string path in paths)
            {
                string key = path.ToUpperInvariant();
                if (!mRemovedFiles.ContainsKey(key))
                {
                    if (!dic.ContainsKey(key))
                    {
                        dic.Add(key, path);
                    }
                }
            }
            string[] pathArray = new string[dic.Count];
            dic.Values.CopyTo(pathArray, 0);
            return pathArray;
        }

        /// <summary>
        /// 指定した相対パスに新しいファイルを作成します。
        /// </summary>
        /// <param name="relativePath">新しいファイルの相対パス</param>
        /// <returns>新しいファイルのストリーム</returns>
        /// <remarks>
        /// 既存のファイルにはデータを書き込みません。
        /// 新しいファイルは作業ディレクトリに作成され、保存時に実際の場所へ反映されます。
        /// データの不一致を防ぐため、Stream へのデータを書き込み終わった場合は、CloseFile メソッドを実行してください。
        /// </remarks>
        public Stream CreateFile(string relativePath)
        {
            // The staged file gets the same relative path inside the working directory as its
            // target.
            return CreateFile(relativePath, relativePath);
        }

        /// <summary>
        /// 指定した相対パスに新しいファイルを作成し、
        /// そのストリームを返します。
        /// </summary>
        /// <param name="relativePath">新しいファイルの相対パス</param>
        /// <param name="relativeTempPath">新しいファイルの作業ファイルの相対パス</param>
        /// <returns>新しいファイルのストリーム</returns>
        /// <remarks>
        /// 既存のファイルにはデータを書き込みません。
        /// 新しいファイルは作業ディレクトリに作成され、保存時に実際の場所へ反映されます。
        /// データの不一致を防ぐため、Stream へのデータを書き込み終わった場合は、CloseFile メソッドを実行してください。
        /// </remarks>
        public Stream CreateFile(string relativePath, string relativeTempPath)
        {
            string path;
            // relativeTempPath only decides where the staged file lives. The file is still
            // registered and later saved under relativePath.
            string relativePathUpper = relativePath.ToUpperInvariant();

            // 削除・再作成を考慮して、属性のチェック
            if (!mRemovedFiles.ContainsKey(relativePathUpper))
            {
                try
                {
                    ProjectArchiveFileInfo fileInfo = GetFileInfo(relativePath);
                    if (fileInfo.IsReadOnly)
                    {
                        string message = string.Format(CultureInfo.InvariantCulture,
                            ErrorMessage.UnauthorizedAccessError, relativePath);
                        throw new UnauthorizedAccessException(message);
                    }
                }
                catch (FileNotFoundException)
                {
                }
            }

            if (string.IsNullOrEmpty(mRootDirectory))
            {
                // No root and a rooted target: only the file name is kept. For example
                // "C:\x\a.txt" is staged as "<working directory>\a.txt".
                if (Path.IsPathRooted(relativePath))
                {
                    path = Path.Combine(TemporaryDirectory, Path.GetFileName(relativeTempPath));
                }
                else
                {
                    path = Path.Combine(TemporaryDirectory, relativeTempPath);
                }
            }
            else
            {
                path = Path.Combine(TemporaryDirectory, relativeTempPath);
            }
            OpenedStream openedStream;
            // Creating the same path twice discards the earlier staged file and its entry, so the
            // new stream always starts empty.
            if (mCreatedFiles.ContainsKey(relativePathUpper))
            {
                openedStream = mCreatedFiles[relativePathUpper];
                openedStream.DeleteFile();
                mCreatedFiles.Remove(relativePathUpper);
            }

            // Staged paths may contain subdirectories, such as "img\a.png", that do not exist yet
            // in the working directory.
            string directory = Path.GetDirectoryName(path);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            // The last argument is true here, which is why the returned Stream is open for the
            // caller to write.
            openedStream = new OpenedStream(relativePath, path, false, true);
            mCreatedFiles.Add(relativePathUpper, openedStream);
            // Re-creating a path removed earlier cancels the deletion, so Save writes the new file
            // instead of deleting it.
            if (mRemovedFiles.ContainsKey(relativePathUpper))
            {
                mRemovedFiles.Remove(relativePathUpper);
            }
            // An in-place open of the same path is closed and forgotten, so the created entry is
            // the only one left and lookups cannot return stale content.
            if (mOpenedFiles.ContainsKey(relativePathUpper))
            {
                OpenedStream existStream = mOpenedFiles[relativePathUpper];
                existStream.CloseFile();
                mOpenedFiles.Remove(relativePathUpper);
            }

            return openedStream.Stream;
        }

        /// <summary>
        /// 現在のファイルを元に、指定した相対パスに新しいファイルを作成します。
        /// </summary>
        /// <param name="oldRelativePath">現在のファイルの相対パス</param>
        /// <param name="newRelativePath">新しいファイルの相対パス</param>
        public void CreateFileToSaveAs(string oldRelativePath, string newRelativePath)
        {
            // The staged copy keeps the same relative path as the new target.
            CreateFileToSaveAs(oldRelativePath, newRelativePath, newRelativePath);
        }

        /// <summary>
        /// 現在のファイルを元に、指定した相対パスに新しいファイルを作成します。
        /// </summary>
        /// <param name="oldRelativePath">現在のファイルの相対パス</param>
        /// <param name="newRelativePath">新しいファイルの相対パス</param>
        /// <param name="newRelativeTempPath">新しいファイルの作業ファイルの相対パス</param>
        public void CreateFileToSaveAs(string oldRelativePath, string newRelativePath, string newRelativeTempPath)
        {
            // Moves the file's state to a new relative path inside the working directory: a staged
            // file is moved, an in-place open or untracked file is copied from the root or
            // extracted from the archive, and the result is registered as created under
            // newRelativePath.
            string newPath;
            string oldRelativePathUpper = oldRelativePath.ToUpperInvariant();
            string newRelativePathUpper = newRelativePath.ToUpperInvariant();
            // A source pending deletion is treated as missing before anything is created on disk.
            if (mRemovedFiles.ContainsKey(oldRelativePathUpper))
            {
                throw new FileNotFoundException();
            }
            if (string.IsNullOrEmpty(mRootDirectory))
            {
                if (Path.IsPathRooted(newRelativePath))
                {
                    // As in CreateFile, with no root a rooted target keeps only its file name
                    // inside the working directory.
                    newPath = Path.Combine(TemporaryDirectory, Path.GetFileName(newRelativeTempPath));
                }
                else
                {
                    newPath = Path.Combine(TemporaryDirectory, newRelativeTempPath);
                }
            }
            else
            {
                newPath = Path.Combine(TemporaryDirectory, newRelativeTempPath);
            }
            string directory = Path.GetDirectoryName(newPath);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            // Taken before the source leaves the dictionaries so its read-only flag and time are
            // known. It also throws FileNotFoundException when the source does not exist.
            ProjectArchiveFileInfo fileInfo = GetFileInfo(oldRelativePath);

            OpenedStream oldOpenedStream;
            // The source entry is removed from its dictionary and its data moves to the new path.
            // The old path is not added to the pending deletions, so the existing file at the old
            // path is kept.
            if (mCreatedFiles.ContainsKey(oldRelativePathUpper))
            {
                oldOpenedStream = mCreatedFiles[oldRelativePathUpper];
                mCreatedFiles.Remove(oldRelativePathUpper);
            }
            else if (mOpenedFiles.ContainsKey(oldRelativePathUpper))
            {
                oldOpenedStream = mOpenedFiles[oldRelativePathUpper];
                mOpenedFiles.Remove(oldRelativePathUpper);
            }
            else if (mArchive == null)
            {
                string path = Path.Combine(mRootDirectory, oldRelativePath);
                // File.Copy without overwrite throws IOException if a staged file already exists
                // at newPath.
                File.Copy(path, newPath);
                oldOpenedStream = new OpenedStream(oldRelativePath, newPath, fileInfo.IsReadOnly, false);
            }
            else
            {
                // The entry is read into a read-only memory stream that has no file path, so it
                // takes the byte-copy branch below.
                oldOpenedStream = GetZipFileEntry(oldRelativePath, fileInfo.IsReadOnly);
                if (oldOpenedStream == null)
                {
                    throw new FileNotFoundException();
                }
                oldOpenedStream.CloseFile();
            }

            string oldPath = oldOpenedStream.FilePath;
            OpenedStream newOpenedStream;
            // An empty path means the data is only in memory, as for an archive entry, and is
            // copied to the new staged file with an 8 KB buffer.
            if (string.IsNullOrEmpty(oldPath))
            {
                using (FileStream newFileStream = File.Open(newPath,
                    FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    Stream oldStream = oldOpenedStream.Stream;
                    oldStream.Seek(0, SeekOrigin.Begin);
                    byte[] buf = new byte[8192];
                    int size = oldStream.Read(buf, 0, buf.Length);
                    while (size > 0)
                    {
                        newFileStream.Write(buf, 0, size);
                        size = oldStream.Read(buf, 0, buf.Length);
                    }
                }
                // The time and read-only flag are set after the FileStream is closed. Setting
                // read-only first would block the write.
                FileInfo newFileInfo = new FileInfo(newPath);
                newFileInfo.LastWriteTimeUtc = fileInfo.LastModifiedUtc;
                newFileInfo.IsReadOnly = fileInfo.IsReadOnly;

                newOpenedStream = new OpenedStream(newRelativePath, newPath, fileInfo.IsReadOnly, false);
            }
            else
            {
                // Remembers whether the source was open so the new entry is opened again with the
                // same state.
                bool stream = (oldOpenedStream.Stream != null);
                if (stream)
                {
                    oldOpenedStream.CloseFile();
                }
                // The comparison ignores case, so a staged file that already sits at the target
                // path, differing at most in letter case, is not moved onto itself.
                if (string.Compare(oldPath, newPath, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    File.Move(oldPath, newPath);
                }
                newOpenedStream = new OpenedStream(newRelativePath, newPath, fileInfo.IsReadOnly, stream);
            }
            // Uses the indexer rather than Add, so an existing created entry for the new path is
            // replaced instead of throwing.
            mCreatedFiles[newRelativePathUpper] = newOpenedStream;
        }

        /// <summary>
        /// 指定したファイルを開き、そのファイルにアクセスするときに使用される Stream を返します。
        /// </summary>
        /// <param name="relativePath">親ディレクトリからの相対パス</param>
        /// <param name="readOnly">ファイルを読み取り専用として開く場合は true。</param>
        /// <returns>指定したファイルへのアクセスに使用される Stream オブジェクト。</returns>
        /// <exception cref="System.IO.IOException">ファイルは既にこの ProjectArchive オブジェクト上で開かれているため、IOException が発生する</exception>
        /// <remarks>データの不一致を防ぐため、Stream へのデータを書き込み終わった場合は、CloseFile メソッドを実行してください。</remarks>
        public Stream OpenFile(string relativePath, bool readOnly)
        {
            OpenedStream openedStream;
            // A path may be open only once per instance. A second OpenFile throws IOException
            // while the first is still registered, and CloseFile must be called in between.
            string relativePathUpper = relativePath.ToUpperInvariant();
            // 削除されていたファイルなら FileNotFoundException を発生させる
            if (mRemovedFiles.ContainsKey(relativePathUpper))
            {
                throw new FileNotFoundException();
            }
            if (mOpenedFiles.ContainsKey(relativePathUpper))
            {
                throw new IOException();
            }

            // A created file stays registered after CloseFile, so it is only reopened here when
            // its stream is closed.
            if (mCreatedFiles.ContainsKey(relativePathUpper))
            {
                openedStream = mCreatedFiles[relativePathUpper];
                if (openedStream.Stream != null)
                {
                    throw new IOException();
                }
                openedStream.OpenFile();
            }
            else
            {
                if (mArchive == null)
                {
                    // Folder mode opens the real file under the root; readOnly decides the access.
                    string path = Path.Combine(mRootDirectory, relativePath);
                    openedStream = new OpenedStream(relativePath, path, readOnly, true);
                }
                else
                {
                    // Archive mode returns a read-only in-memory copy of the entry. It throws
                    // UnauthorizedAccessException when write access is asked for an entry marked
                    // read-only, and null means there is no such entry.
                    openedStream = GetZipFileEntry(relativePath, readOnly);
                    if (openedStream == null)
                    {
                        throw new FileNotFoundException();
                    }
                }
                mOpenedFiles.Add(relativePathUpper, openedStream);
            }
            Stream stream = openedStream.Stream;
            // Every stream handed out starts at position 0, including a reused created file.
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        /// <summary>
        /// 指定したディレクトリに含まれる下位ディレクトリ内のすべてのファイルを削除します。
        /// </summary>
        /// <param name="relativeDirectoryPath">親ディレクトリからの相対パスに含める検索パターン。</param>
        /// <remarks>
        /// 削除は保存時に反映されます。
        /// </remarks>
        public void RemoveDirectory(string relativeDirectoryPath)
        {
            // Nothing is deleted on disk here. Each file that GetFiles reports under the
            // directory, including staged ones, is marked through RemoveFile and only goes away
            // when Save runs.
            string[] paths = GetFiles(relativeDirectoryPath, SearchOption.AllDirectories);
            foreach (string path in paths)
            {
                RemoveFile(path);
            }
        }

        /// <summary>
        /// 指定した相対パスに存在するファイルを削除します。
        /// </summary>
        /// <param name="relativePath">親ディレクトリからの相対パス</param>
        /// <remarks>
        /// 削除は保存時に反映されます。
        /// </remarks>
        public void RemoveFile(string relativePath)
        {
            bool created;
            string relativePathUpper = relativePath.ToUpperInvariant();
            // A file created in this session has its staged file deleted at once, while an
            // in-place open is just closed.
            if (mCreatedFiles.ContainsKey(relativePathUpper))
            {
                OpenedStream openedStream = mCreatedFiles[relativePathUpper];
                openedStream.DeleteFile();
                mCreatedFiles.Remove(relativePathUpper);
                created = true;
            }
            else if (mOpenedFiles.ContainsKey(relativePathUpper))
            {
                OpenedStream openedStream = mOpenedFiles[relativePathUpper];
                openedStream.CloseFile();
                mOpenedFiles.Remove(relativePathUpper);
                created = true;
            }
            else
            {
                created = false;
            }
            // The path is recorded even for a file that existed only in the working directory, so
            // Save also deletes any file with that name under the root or in the archive. Removing
            // a path twice adds nothing.
            if (!mRemovedFiles.ContainsKey(relativePathUpper))
            {
                mRemovedFiles.Add(relativePathUpper, relativePath);
            }
        }

        /// <summary>
        /// 指定したディレクトリを、含まれる下位ディレクトリとファイルごと属性に関係なく削除します。
        /// </summary>
        /// <param name="directoryPath">削除対象のディレクトリパス。</param>
        /// <remarks>
        /// ファイルを開いている場合は削除できません。
        /// </remarks>
        public void RemoveNormalDirectory(string directoryPath)
        {
            // Removes a real directory tree at once, unlike RemoveDirectory. A missing directory
            // is a no-op.
            if (!Directory.Exists(directoryPath))
            {
                return;
            }

            string[] filePaths = Directory.GetFiles(directoryPath);
            foreach (string filePath in filePaths)
            {
                // Setting Normal clears read-only and other attributes that would make File.Delete
                // fail.
                File.SetAttributes(filePath, FileAttributes.Normal);
                File.Delete(filePath);
            }
            string[] directoryPaths = Directory.GetDirectories(directoryPath);
            foreach (string path in directoryPaths)
            {
                RemoveNormalDirectory(path);
            }
            // Non-recursive delete, because the files and subdirectories were already removed
            // above. A locked file makes one of the earlier calls throw instead.
            Directory.Delete(directoryPath, false);
        }

        /// <summary>
        /// 指定したパスのファイルを属性に関係なく削除します。
        /// </summary>
        /// <param name="filePath">削除対象のファイルパス。</param>
        /// <remarks>
        /// ファイルを開いている場合は削除できません。
        /// </remarks>
        public void RemoveNormalFile(string filePath)
        {
            // A missing file is ignored; an existing one loses read-only before being deleted.
            if (!File.Exists(filePath))
            {
                return;
            }

            File.SetAttributes(filePath, FileAttributes.Normal);
            File.Delete(filePath);
        }

        /// <summary>
        /// 指定した相対パスのファイルへのアクセスに使用される Stream を返します。
        /// </summary>
        /// <param name="relativePath">ファイルの相対パス</param>
        /// <returns>指定したファイルへのアクセスに使用される Stream。</returns>
        /// <exception cref="FileNotOpenedException">指定した相対パスファイルは、このオブジェクトで開いていないため、例外が発生する。</exception>
        /// <remarks>データの不一致を防ぐため、Stream へのデータを書き込み終わった場合は、CloseFile メソッドを実行してください。</remarks>
        public Stream this[string relativePath]
        {
            get
            {
                // Returns the stream of a file already opened through CreateFile or OpenFile,
                // checking created files first. A path in neither dictionary makes the dictionary
                // lookup throw KeyNotFoundException.
                string relativePathUpper = relativePath.ToUpperInvariant();
                OpenedStream openedStream;
                if (mCreatedFiles.ContainsKey(relativePathUpper))
                {
                    openedStream = mCreatedFiles[relativePathUpper];
                }
                else
                {
                    openedStream = mOpenedFiles[relativePathUpper];
                }
                // A created file that has been closed is still registered, so it is reported as
                // not opened rather than returning a null stream.
                if (openedStream.Stream == null)
                {
                    throw new FileNotOpenedException();
                }
                return openedStream.Stream;
            }
        }

        /// <summary>
        /// 指定したファイルを閉じます。
        /// </summary>
        /// <param name="relativePath">親ディレクトリからの相対パス</param>
        public void CloseFile(string relativePath)
        {
            string key = relativePath.ToUpperInvariant();
            // A created file stays registered after closing because its content still waits for
            // Save; only its stream is closed.
            if (mCreatedFiles.ContainsKey(key))
            {
                mCreatedFiles[key].CloseFile();
            }
            else if (mOpenedFiles.ContainsKey(key))
            {
                // An in-place open is forgotten entirely, so the next OpenFile reads it fresh from
                // disk or from the archive.
                OpenedStream openedStream = mOpenedFiles[key];
                openedStream.CloseFile();
                mOpenedFiles.Remove(key);
            }
        }

        /// <summary>
        /// 指定したファイルを、指定した場所にコピーする
        /// </summary>
        /// <param name="sourceRelativePath">親ディレクトリからの相対パス (コピー元)</param>
        /// <param name="destinationRelativePath">親ディレクトリからの相対パス (コピー先)</param>
        public void CopyFile(string sourceRelativePath, string destinationRelativePath)
        {
            // The staged copy keeps the same relative path as the destination.
            CopyFile(sourceRelativePath, destinationRelativePath, destinationRelativePath);
        }

        /// <summary>
        /// 指定したファイルを、指定した場所にコピーする
        /// </summary>
        /// <param name="sourceRelativePath">親ディレクトリからの相対パス (コピー元)</param>
        /// <param name="destinationRelativePath">親ディレクトリからの相対パス (コピー先)</param>
        /// <param name="destinationRelativeTempPath">一時的に使用する作業ディレクトリからの相対パス</param>
        public void CopyFile(string sourceRelativePath, string destinationRelativePath,
            string destinationRelativeTempPath)
        {
            // Copies inside the project: the destination is staged as a new closed file in the
            // working directory and only reaches the root or archive on Save.
            string sourcePath;
            string sourceRelativePathUpper = sourceRelativePath.ToUpperInvariant();
            string destinationRelativePathUpper = destinationRelativePath.ToUpperInvariant();
            if (mRemovedFiles.ContainsKey(sourceRelativePathUpper))
            {
                throw new FileNotFoundException();
            }
            // A source that is open in place is refused, and so is a created file that still has
            // an open stream (IOException), so a copy is never taken from a file that may be half
            // written.
            if (mOpenedFiles.ContainsKey(sourceRelativePathUpper))
            {
                throw new FileNotFoundException();
            }

            if (mCreatedFiles.ContainsKey(sourceRelativePathUpper))
            {
                OpenedStream openedStream = mCreatedFiles[sourceRelativePathUpper];
                if (openedStream.Stream != null)
                {
                    throw new IOException();
                }
                sourcePath = openedStream.FilePath;
            }
            else if (mArchive == null)
            {
                sourcePath = Path.Combine(mRootDirectory, sourceRelativePath);
            }
            else
            {
                // An empty source path marks an archive source, which is extracted through
                // GetZipFileEntry below.
                sourcePath = string.Empty;
            }
            string destPath = Path.Combine(TemporaryDirectory, destinationRelativeTempPath);
            if (string.IsNullOrEmpty(sourcePath))
            {
                ProjectArchiveFileInfo fileInfo = GetFileInfo(sourceRelativePath);
                if (fileInfo == null)
                {
                    throw new FileNotFoundException();
                }
                // Extraction asks for the entry with its own read-only flag, so the read-only
                // check in GetZipFileEntry does not throw here.
                OpenedStream zipFileEntry = GetZipFileEntry(sourceRelativePath, fileInfo.IsReadOnly);
                if (zipFileEntry == null)
                {
                    throw new FileNotFoundException();
                }
                string directoryPath = Path.GetDirectoryName(destPath);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }
                using (FileStream fileStream = File.Open(destPath, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    Stream zipStream = zipFileEntry.Stream;
                    zipStream.Seek(0, SeekOrigin.Begin);
                    byte[] buf = new byte[8192];
                    int size = zipStream.Read(buf, 0, buf.Length);
                    while (size > 0)
                    {
                        fileStream.Write(buf, 0, size);
                        size = zipStream.Read(buf, 0, buf.Length);
                    }
                }
                FileInfo newFileInfo = new FileInfo(destPath);
                // Timestamp and read-only flag come from the source, and are set after the
                // FileStream is closed, as in CreateFileToSaveAs.
                newFileInfo.LastWriteTimeUtc = fileInfo.LastModifiedUtc;
                newFileInfo.IsReadOnly = fileInfo.IsReadOnly;
            }
            else
            {
                string directoryPath = Path.GetDirectoryName(destPath);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }
                // File.Copy keeps the source attributes. It throws IOException when a staged file
                // already exists at the destination.
                File.Copy(sourcePath, destPath);
            }

            // Registered closed. Add throws ArgumentException when the destination is already a
            // created file, and in that case the copy is on disk but not tracked.
            OpenedStream destStream = new OpenedStream(destinationRelativePath, destPath, false, false);
            mCreatedFiles.Add(destinationRelativePathUpper, destStream);
            // Copying onto a path pending deletion cancels that deletion, and an in-place open of
            // the destination is closed so the staged copy takes its place.
            if (mRemovedFiles.ContainsKey(destinationRelativePathUpper))
            {
                mRemovedFiles.Remove(destinationRelativePathUpper);
            }
            if (mOpenedFiles.ContainsKey(destinationRelativePathUpper))
            {
                OpenedStream existStream = mOpenedFiles[destinationRelativePathUpper];
                existStream.CloseFile();
                mOpenedFiles.Remove(destinationRelativePathUpper);
            }
        }

        /// <summary>
        /// 指定したファイルを、指定した場所にコピーする
        /// </summary>
        /// <param name="sourcePath">コピー元のファイルパス</param>
        /// <param name="destinationRelativePath">親ディレクトリからの相対パス (コピー先)</param>
        public void CopyFileFrom(string sourcePath, string destinationRelativePath)
        {
            // The staged copy keeps the same relative path as the destination.
            CopyFileFrom(sourcePath, destinationRelativePath, destinationRelativePath);
        }

        /// <summary>
        /// 指定したファイルを、指定した場所にコピーする
        /// </summary>
        /// <param name="sourcePath">コピー元のファイルパス</param>
        /// <param name="destinationRelativePath">親ディレクトリからの相対パス (コピー先)</param>
        /// <param name="destinationRelativeTempPath">一時的に使用する作業ディレクトリからの相対パス</param>
        public void CopyFileFrom(string sourcePath, string destinationRelativePath, string destinationRelativeTempPath)
        {
            // With no previous destination path nothing else is dropped from the created files.
            CopyFileFrom(sourcePath, destinationRelativePath, destinationRelativeTempPath, null);
        }

        /// <summary>
        /// 指定したファイルを、指定した場所にコピーする
        /// </summary>
        /// <param name="sourcePath">コピー元のファイルパス</param>
        /// <param name="destinationRelativePath">親ディレクトリからの相対パス (コピー先)</param>
        /// <param name="destinationRelativeTempPath">一時的に使用する作業ディレクトリからの相対パス</param>
        /// <param name="destinationRelativePathOld">親ディレクトリからの相対パス (コピー先の以前のパス)</param>
        public void CopyFileFrom(string sourcePath, string destinationRelativePath, string destinationRelativeTempPath,
            string destinationRelativePathOld)
        {
            // Imports a file from outside the project into the working directory and registers it
            // as created under destinationRelativePath.
            string destinationRelativePathUpper = destinationRelativePath.ToUpperInvariant();
            string destPath = Path.Combine(TemporaryDirectory, destinationRelativeTempPath);

            string directoryPath = Path.GetDirectoryName(destPath);
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
            // Skips the copy when the caller already wrote the file directly at its staged
            // location, compared without regard to case. Otherwise File.Copy throws if a staged
            // file is already there.
            if (!sourcePath.Equals(destPath, StringComparison.CurrentCultureIgnoreCase))
            {
                File.Copy(sourcePath, destPath);
            }

            OpenedStream destStream = new OpenedStream(destinationRelativePath, destPath, false, false);
            mCreatedFiles.Add(destinationRelativePathUpper, destStream);
            // When the destination has been renamed (a different old path given), the created
            // entry under the old path is closed and dropped so Save does not also write the file
            // under its old name.
            if ((!string.IsNullOrEmpty(destinationRelativePathOld)) &&
                (!destinationRelativePathOld.Equals(destinationRelativePath, StringComparison.CurrentCultureIgnoreCase)))
            {
                string destinationRelativePathOldUpper = destinationRelativePathOld.ToUpperInvariant();
                if (mCreatedFiles.ContainsKey(destinationRelativePathOldUpper))
                {
                    OpenedStream existStream = mCreatedFiles[destinationRelativePathOldUpper];
                    existStream.CloseFile();
                    mCreatedFiles.Remove(destinationRelativePathOldUpper);
                }
            }
            if (mRemovedFiles.ContainsKey(destinationRelativePathUpper))
            {
                mRemovedFiles.Remove(destinationRelativePathUpper);
            }
            if (mOpenedFiles.ContainsKey(destinationRelativePathUpper))
            {
                OpenedStream existStream = mOpenedFiles[destinationRelativePathUpper];
                existStream.CloseFile();
                mOpenedFiles.Remove(destinationRelativePathUpper);
            }
        }

        /// <summary>
        /// 指定したファイルへのアクセスに使用される Stream を元に、
        /// 指定した場所にファイルを作成する
        /// </summary>
        /// <param name="source">コピー元のストリーム</param>
        /// <param name="destinationRelativePath">親ディレクトリからの相対パス (コピー先)</param>
        /// <param name="lastWriteTime">書き込み日</param>
        public void CopyFileFrom(Stream source, string destinationRelativePath, DateTime lastWriteTime)
        {
            CopyFileFrom(source, destinationRelativePath, lastWriteTime, destinationRelativePath);
        }

        /// <summary>
        /// 指定したファイルへのアクセスに使用される Stream を元に、
        /// 指定した場所にファイルを作成する
        /// </summary>
        /// <param name="source">コピー元のストリーム</param>
        /// <param name="destinationRelativePath">親ディレクトリからの相対パス (コピー先)</param>
        /// <param name="lastWriteTime">書き込み日</param>
        /// <param name="destinationRelativeTempPath">一時的に使用する作業ディレクトリからの相対パス</param>
        public void CopyFileFrom(Stream source, string destinationRelativePath, DateTime lastWriteTime,
            string destinationRelativeTempPath)
        {
            string destinationRelativePathUpper = destinationRelativePath.ToUpperInvariant();
            string destPath = Path.Combine(TemporaryDirectory, destinationRelativeTempPath);

            string directoryPath = Path.GetDirectoryName(destPath);
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
            // The whole source is copied from the start whatever its current position, so the
            // source stream must support seeking.
            source.Seek(0, SeekOrigin.Begin);
            using (FileStream outStream = File.Create(destPath))
            {
                byte[] buf = new byte[8192];
                int size = source.Read(buf, 0, buf.Length);
                while (size > 0)
                {
                    outStream.Write(buf, 0, size);
                    size = source.Read(buf, 0, buf.Length);
                }
            }
            // SetLastWriteTime takes local time, so lastWriteTime is treated as local.
            File.SetLastWriteTime(destPath, lastWriteTime);

            // Registered as a closed created file. As in CopyFile, Add throws if the destination
            // is already staged.
            OpenedStream destStream = new OpenedStream(destinationRelativePath, destPath, false, false);
            mCreatedFiles.Add(destinationRelativePathUpper, destStream);
            if (mRemovedFiles.ContainsKey(destinationRelativePathUpper))
            {
                mRemovedFiles.Remove(destinationRelativePathUpper);
            }
            if (mOpenedFiles.ContainsKey(destinationRelativePathUpper))
            {
                OpenedStream existStream = mOpenedFiles[destinationRelativePathUpper];
                existStream.CloseFile();
                mOpenedFiles.Remove(destinationRelativePathUpper);
            }
        }

        /// <summary>
        /// 指定したファイルを取り出して、指定した場所にコピーする
        /// </summary>
        /// <param name="relativePath">親ディレクトリからの相対パス</param>
        /// <param name="destinationPath">ファイルパス</param>
        public void CopyFileTo(string relativePath, string destinationPath)
        {
            // Exports one project file to an outside path right away, from its staged file, from
            // the root, or from the archive.
            string sourcePath;
            string relativePathUpper = relativePath.ToUpperInvariant();
            string destinationDirectory = Path.GetDirectoryName(destinationPath);
            if (mRemovedFiles.ContainsKey(relativePathUpper))
            {
                throw new FileNotFoundException();
            }
            // A file open in place is refused, and so is an open created file (IOException below),
            // as in CopyFile.
            if (mOpenedFiles.ContainsKey(relativePathUpper))
            {
                throw new FileNotFoundException();
            }

            if (mCreatedFiles.ContainsKey(relativePathUpper))
            {
                OpenedStream openedStream = mCreatedFiles[relativePathUpper];
                if (openedStream.Stream != null)
                {
                    throw new IOException();
                }
                sourcePath = openedStream.FilePath;
            }
            else if (mArchive == null)
            {
                sourcePath = Path.Combine(mRootDirectory, relativePath);
            }
            else
            {
                sourcePath = string.Empty;
            }
            // Archive source: the entry is extracted into a memory copy and written with
            // FileMode.Create, which overwrites an existing destination.
            if (string.IsNullOrEmpty(sourcePath))
            {
                ProjectArchiveFileInfo fileInfo = GetFileInfo(relativePath);
                if (fileInfo == null)
                {
                    throw new FileNotFoundException();
                }
                OpenedStream zipFileEntry = GetZipFileEntry(relativePath, fileInfo.IsReadOnly);
                if (zipFileEntry == null)
                {
                    throw new FileNotFoundException();
                }
                if (!Directory.Exists(destinationDirectory))
                {
                    Directory.CreateDirectory(destinationDirectory);
                }
                using (FileStream fileStream = File.Open(destinationPath,
                    FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    Stream zipStream = zipFileEntry.Stream;
                    zipStream.Seek(0, SeekOrigin.Begin);
                    byte[] buf = new byte[8192];
                    int size = zipStream.Read(buf, 0, buf.Length);
                    while (size > 0)
                    {
                        fileStream.Write(buf, 0, size);
                        size = zipStream.Read(buf, 0, buf.Length);
                    }
                }
                FileInfo fileInfoInfo = new FileInfo(destinationPath);
                fileInfoInfo.LastWriteTimeUtc = fileInfo.LastModifiedUtc;
                fileInfoInfo.IsReadOnly = fileInfo.IsReadOnly;
                // The archive branch ends here. The code below copies a file on disk.
                return;
            }
            if (!Directory.Exists(destinationDirectory))
            {
                Directory.CreateDirectory(destinationDirectory);
            }
            // File.Copy does not overwrite, so an existing destination is deleted first, with
            // read-only cleared so the delete succeeds.
            if (File.Exists(destinationPath))
            {
                // 読み取り専用なら削除できないため属性を変更
                FileAttributes attr = File.GetAttributes(destinationPath);
                if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(destinationPath, attr & ~FileAttributes.ReadOnly);
                }
                File.Delete(destinationPath);
            }
            File.Copy(sourcePath, destinationPath);
        }

        /// <summary>
        /// ファイル名の変更を行います。
        /// </summary>
        /// <param name="oldRelativePath">現在の親ディレクトリからの相対パス</param>
        /// <param name="newRelativePath">新しい親ディレクトリからの相対パス</param>
        /// <param name="delayed">変更を保存時まで遅らせる場合は true。</param>
        public void ChangeFileName(string oldRelativePath, string newRelativePath, bool delayed)
        {
            // A second rename of the same old path replaces the first target. Keys keep the
            // caller's spelling, so old paths differing only in case are separate entries.
            mChangingFileNames[oldRelativePath] = newRelativePath;
            // A delayed rename waits until Save or the next immediate rename, and then every
            // queued pair is applied in one batch.
            if (!delayed)
            {
                ChangeFileNames(mChangingFileNames);
                mChangingFileNames.Clear();
            }
        }

        /// <summary>
        /// ファイルに対する読み取り専用の設定を行います。
        /// </summary>
        /// <param name="relativePath">現在の親ディレクトリからの相対パス</param>
        /// <param name="readOnly">ファイルを読み取り専用に設定する場合は true、それ以外は false。</param>
        public void SetReadOnly(string relativePath, bool readOnly)
        {
            // Throws FileNotFoundException for a missing file before anything changes, and returns
            // early when the flag already matches.
            ProjectArchiveFileInfo fileInfo = GetFileInfo(relativePath);
            if (fileInfo.IsReadOnly == readOnly)
            {
                return;
            }

            OpenedStream openedStream;
            string fullPath;
            string relativePathUpper = relativePath.ToUpperInvariant();

            // The upper-case path is encoded and decoded with the system default code page, so
            // characters the code page cannot hold are replaced. The result is a second key that
            // still matches an entry name which went through that code page.
            System.Text.Encoding encoder = System.Text.Encoding.Default;
            byte[] intermediateBytes = encoder.GetBytes(relativePathUpper);
            string relativePathUpper2nd = encoder.GetString(intermediateBytes);

            if (mRemovedFiles.ContainsKey(relativePathUpper))
            {
                throw new FileNotFoundException();
            }
            if (mCreatedFiles.ContainsKey(relativePathUpper))
            {
                openedStream = mCreatedFiles[relativePathUpper];
                fullPath = openedStream.FilePath;
            }
            else if (mOpenedFiles.ContainsKey(relativePathUpper))
            {
                openedStream = mOpenedFiles[relativePathUpper];
                fullPath = openedStream.FilePath;
            }
            else
            {
                openedStream = null;
                if (mArchive == null)
                {
                    fullPath = Path.Combine(mRootDirectory, relativePath);
                }
                else
                {
                    fullPath = string.Empty;
                }
            }
            // A non-empty path means a real file, either a staged one or one under the root in
            // folder mode, whose attribute can be changed directly.
            if (!string.IsNullOrEmpty(fullPath))
            {
                // ファイルパスが存在するなら、ファイルアーカイブではなくフォルダなので、
                // ファイルをクローズしてから属性を変更して、再度開く。
                bool opened = false;
                // An open stream is closed first so the file is reopened below with access that
                // fits the new flag.
                if ((openedStream != null) && (openedStream.Stream != null))
                {
                    openedStream.CloseFile();
                    opened = true;
                }
                FileAttributes attribute = File.GetAttributes(fullPath);
                if (readOnly)
                {
                    attribute |= FileAttributes.ReadOnly;
                }
                else
                {
                    attribute &= ~FileAttributes.ReadOnly;
                }
                File.SetAttributes(fullPath, attribute);

                // Only a file that was open is reopened, now with the updated ReadOnly value.
                if (opened)
                {
                    openedStream.ReadOnly = readOnly;
                    openedStream.OpenFile();
                }
            }
            else
            {
                // アーカイブファイル処理。
                // 一旦、アーカイブをバックアップの名前に変更してから、元の名前で新しいアーカイブを作成し、
                // 対象のエントリだけ読み取り専用属性を変更して書き込む。その後、バックアップを削除する。

                // 元のファイルを編集できるかをチェックしておく
                string archivePath = ArchivePath;
                FileInfo archiveFileInfo = new FileInfo(archivePath);
                // A read-only archive file cannot be rewritten, so the call fails before anything
                // is moved.
                if ((archiveFileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    throw new InvalidOperationException();
                }

                // The archive stream must be closed before the file can be renamed below.
                mArchive.Close();
                mArchive = null;

                string currentBackupPath = GetCurrentArchiveBackupFileName(archivePath);

                // 作成したバックアップ ファイルの名前に変更
                try
                {
                    // If the rename to a backup fails, the archive is reopened as it was and the
                    // error is passed on.
                    File.Move(archivePath, currentBackupPath);
                }
                catch
                {
                    mArchive = ReOpenArchive(archivePath);
                    throw;
                }
                try
                {
                    // A fresh file at the original archive path receives the rewritten entries,
                    // while the backup is read as the source.
                    FileStream archiveStream = new FileStream(archivePath,
                        FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
                    try
                    {
                        mArchive = new ZipStream(archiveStream, false);
                        using (FileStream inputStream = new FileStream(currentBackupPath, FileMode.Open, FileAccess.Read))
                        {
                            using (ZipStream currentArchive = new ZipStream(inputStream, true))
                            {
                                // Tracks names already written. A repeated entry name gets ".@1",
                                // ".@2" and so on appended, so a name seen twice, "a.txt", is
                                // written the second time as "a.txt.@1".
                                Dictionary<string, string> names = new Dictionary<string, string>();
                                ZipEntry zipEntry = currentArchive.GetFirstEntry();
                                while (zipEntry != null)
                                {
                                    string oldPath = zipEntry.Name;
                                    if ((!string.IsNullOrEmpty(oldPath)) && (!zipEntry.IsDirectory))
                                    {
                                        string entryPath = oldPath.Replace('/', System.IO.Path.DirectorySeparatorChar);
                                        string entryPathUpper1 = entryPath.ToUpperInvariant();
                                        int count = 1;
                                        string oldPath2 = oldPath;
                                        while (names.ContainsKey(oldPath))
                                        {
                                            oldPath = oldPath2 + ".@" + count.ToString();
                                            count++;
                                        }
                                        names.Add(oldPath, oldPath2);
                                        // The target entry is matched against both the plain
                                        // upper-case key and the code-page round-trip key from
                                        // above.
                                        if ((entryPathUpper1 == relativePathUpper) ||
                                            (entryPathUpper1 == relativePathUpper2nd))
                                        {
                                            if (string.IsNullOrEmpty(oldPath))
                                            {
                                                throw new IOException(ErrorMessage.ProjectArchiveNoEntryName);
                                            }
                                            // Only the matching entry is rebuilt, with Deflate,
                                            // its original time, and new extra data that carries
                                            // the requested flag. Its content is copied from the
                                            // current entry of the backup.
                                            ZipEntry newZipEntry = new ZipEntry(oldPath);
                                            newZipEntry.Method = CompressionMethodType.Deflated;
                                            newZipEntry.Time = zipEntry.Time;
                                            newZipEntry.Extra = CreateZipEntryExtraData(oldPath, readOnly);
                                            mArchive.PutNextEntry(newZipEntry);
                                            CompressZipEntry(currentArchive, mArchive);
                                        }
                                        else
                                        {
                                            // Every other entry is copied over as it is.
                                            mArchive.PutNextEntry(currentArchive);
                                        }
                                    }
                                    zipEntry = currentArchive.GetNextEntry();
                                }
                            }
                        }
                        // An in-memory open of the entry is told its new flag; its data does not
                        // change.
                        if (openedStream != null)
                        {
                            // 読み取り属性の変更
                            openedStream.ReadOnly = readOnly;
                        }

                        mArchive.Flush();

                        // バックアップのファイルを削除
                        try
                        {
                            // A leftover backup file is tolerated; failure to delete it does not
                            // undo the save.
                            File.Delete(currentBackupPath);
                        }
                        catch
                        {
                            // なにもしない
                        }
                    }
                    catch
                    {
                        // The new archive stream is closed before the outer handler deletes the
                        // partial file and moves the backup back.
                        archiveStream.Close();
                        throw;
                    }
                }
                catch
                {
                    // アーカイブパスのファイルを削除し、一時的なアーカイブを元の名前に置き換える
                    try
                    {
                        // The half-written archive is deleted if possible, then the backup takes
                        // its name again and is reopened, so the instance is left with the archive
                        // it had before the call.
                        File.Delete(archivePath);
                    }
                    catch
                    {
                        // なにもしない
                    }
                    File.Move(currentBackupPath, archivePath);
                    mArchive = ReOpenArchive(archivePath);
                    throw;
                }
            }
        }

        /// <summary>
        /// 一時的に作成したフォルダのファイルをアーカイブやルートディレクトリに保存します。
        /// </summary>
        /// <param name="relativeDirectory">親ディレクトリからの相対パス</param>
        public void Save(string relativeDirectory)
        {
            // Queued renames are applied first, because they move files into the created and
            // removed sets that the save then writes.
            if (mChangingFileNames.Count > 0)
            {
                ChangeFileNames(mChangingFileNames);
                mChangingFileNames.Clear();
            }

            if (mArchive == null)
            {
                SaveStandardFiles(relativeDirectory);
            }
            else
            {
                SaveArchive(relativeDirectory);
            }
        }

        /// <summary>
        /// 作成、削除だけの状態になっているファイルをクリアします。
        /// </summary>
        /// <param name="relativeDirectory">親ディレクトリからの相対パス</param>
        public void ClearCreatedOrRemovedFiles(string relativeDirectory)
        {
            // Discards pending state instead of saving it. A null or empty relativeDirectory
            // clears everything; otherwise the test is a case-insensitive prefix of the path
            // string, so "img" also matches "img2\a.png".
            List<string> keys = new List<string>(mRemovedFiles.Keys);
            foreach (string key in keys)
            {
                bool remove;
                if (string.IsNullOrEmpty(relativeDirectory))
                {
                    remove = true;
                }
                else
                {
                    remove = key.StartsWith(relativeDirectory, StringComparison.OrdinalIgnoreCase);
                }
                if (remove)
                {
                    mRemovedFiles.Remove(key);
                }
            }

            // Keys are copied into lists first because entries are removed while looping.
            keys = new List<string>(mCreatedFiles.Keys);
            foreach (string key in keys)
            {
                bool remove;
                if (string.IsNullOrEmpty(relativeDirectory))
                {
                    remove = true;
                }
                else
                {
                    remove = key.StartsWith(relativeDirectory, StringComparison.OrdinalIgnoreCase);
                }
                if (remove)
                {
                    OpenedStream openedStream = mCreatedFiles[key];
                    // Staged files are deleted from the working directory as their entries are
                    // dropped.
                    openedStream.DeleteFile();
                    mCreatedFiles.Remove(key);
                }
            }
        }

        /// <summary>
        /// ファイルを通常のファイルで保存します。
        /// </summary>
        /// <param name="relativeDirectory">親ディレクトリからの相対パス</param>
        private void SaveStandardFiles(string relativeDirectory)
        {
            // Writes folder-mode changes in three steps: delete the pending removals under
            // relativeDirectory, remove directories that became empty, then move the staged files
            // into the root.
            Dictionary<string, string> directories = new Dictionary<string, string>();
            foreach (string relativePath in mRemovedFiles.Values)
            {
                bool remove;
                if (string.IsNullOrEmpty(relativeDirectory))
                {
                    remove = true;
                }
                else
                {
                    remove = relativePath.StartsWith(relativeDirectory, StringComparison.OrdinalIgnoreCase);
                }
                if (remove)
                {
                    // Read-only is cleared first so File.Delete can remove the file, and each
                    // parent directory of a deleted file is remembered for the cleanup below.
                    string path = Path.Combine(mRootDirectory, relativePath);
                    try
                    {
                        FileAttributes attribute = File.GetAttributes(path);
                        if ((attribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            File.SetAttributes(path, attribute & ~FileAttributes.ReadOnly);
                        }
                        File.Delete(path);

                        string directory = Path.GetDirectoryName(relativePath);
                        if (!string.IsNullOrEmpty(directory))
                        {
                            if (!directories.ContainsKey(directory))
                            {
                                directories.Add(directory, directory);
                            }
                        }
                    }
                    catch
                    {
                        // 存在しないファイルを削除しようとしたときにこの例外が発生する。
                        // なにもしない。
                    }
                }

                // 画面のメッセージが止まるのを防ぐ
                MessageUtility.DoSpecifiedEvent();
            }
            // Pending deletions under relativeDirectory are cleared. Those outside it stay
            // pending.
            List<string> removedKeys = new List<string>(mRemovedFiles.Keys);
            // Iterates over a copy of the keys because entries are removed inside the loop.
            foreach (string key in removedKeys)
            {
                if (string.IsNullOrEmpty(relativeDirectory) ||
                    mRemovedFiles[key].StartsWith(relativeDirectory, StringComparison.OrdinalIgnoreCase))
                {
                    mRemovedFiles.Remove(key);
                }
            }

            // Directories that will receive staged files are collected upper-case so they are not
            // deleted just before files are moved into them.
            Dictionary<string, string> actualDirectories = new Dictionary<string, string>();
            foreach (OpenedStream openedStream in mCreatedFiles.Values)
            {
                string path = openedStream.RelativePath;
                if (string.IsNullOrEmpty(path))
                {
                    continue;
                }
                string directory = Path.GetDirectoryName(path);
                string directprUpper = directory.ToUpperInvariant();
                bool accept;
                if (string.IsNullOrEmpty(relativeDirectory))
                {
                    accept = true;
                }
                else
                {
                    accept = directory.StartsWith(relativeDirectory, StringComparison.OrdinalIgnoreCase);
                }
                if (accept)
                {
                    actualDirectories[directprUpper] = directory;
                }
            }

            // Directory.Delete without recursion only removes empty directories. A failure is
            // retried once after all others are tried, so with "a" and "a\b" both listed, a failed
            // "a" can succeed once "a\b" is gone.
            List<string> removeDirs = new List<string>();
            foreach (string directory in directories.Keys)
            {
                string path = Path.Combine(mRootDirectory, directory);
                try
                {
                    string directoryUpper = directory.ToUpperInvariant();
                    if (!actualDirectories.ContainsKey(directoryUpper))
                    {
                        Directory.Delete(path);
                    }
                }
                catch
                {
                    removeDirs.Add(path);
                }
                MessageUtility.DoSpecifiedEvent();
            }
            foreach (string path in removeDirs)
            {
                try
                {
                    Directory.Delete(path);
                }
                catch
                {
                }
                MessageUtility.DoSpecifiedEvent();
            }

            // Moves staged files into the original root.
            SaveCreatedStandardFiles(mRootDirectory, relativeDirectory);
        }

        /// <summary>
        /// すべてのファイルを通常のファイルとして保存します。
        /// </summary>
        /// <param name="rootDirectory">親ディレクトリ</param>
        public void SaveStandardFilesAs(string rootDirectory)
        {
            // Each top-level directory in the working directory is deleted under the new root
            // first, errors ignored, so for example staged "img" replaces "<rootDirectory>\img" as
            // a whole instead of being merged into it.
            string[] temporaryDirectories = Directory.GetDirectories(TemporaryDirectory);
            foreach (string directory in temporaryDirectories)
            {
                try
                {
                    string temporaryRelativePath = GetTemporaryRelativePath(directory);
                    if (!string.IsNullOrEmpty(temporaryRelativePath))
                    {
                        string dest = Path.Combine(rootDirectory, temporaryRelativePath);
                        Directory.Delete(dest, true);
                    }
                }
                catch
                {
                    // なにもしない。
                }
            }
            // A null relativeDirectory moves every staged file.
            SaveCreatedStandardFiles(rootDirectory, null);

            // After this the instance works in folder mode on the new root. The archive is closed,
            // pending deletions are dropped, and ArchivePath becomes empty.
            mRemovedFiles.Clear();
            if (mArchive != null)
            {
                mArchive.Close();
                mArchive = null;
            }
            mArchiveFileName = string.Empty;
            mRootDirectory = rootDirectory;
        }

        /// <summary>
        /// 一時的に作成したフォルダのファイルをルートディレクトリに保存します。
        /// </summary>
        /// <param name="rootDirectory">親ディレクトリ</param>
        /// <param name="relativeDirectory">親ディレクトリからの相対パス</param>
        private void SaveCreatedStandardFiles(string rootDirectory, string relativeDirectory)
        {
            // The working-directory subfolder to clean is the same relative path as the saved
            // directory.
            SaveCreatedStandardFiles(rootDirectory, relativeDirectory, relativeDirectory);
        }

        /// <summary>
        /// 一時的に作成したフォルダのファイルをルートディレクトリに保存します。
        /// </summary>
        /// <param name="rootDirectory">親ディレクトリ</param>
        /// <param name="relativeDirectory">親ディレクトリからの相対パス</param>
        /// <param name="relativeTempDirectory">作業ディレクトリからの相対パス</param>
        private void SaveCreatedStandardFiles(string rootDirectory, string relativeDirectory, string relativeTempDirectory)
        {
            // Moves staged files under relativeDirectory from the working directory to
            // rootDirectory. Files that were open come back as in-place opens at their new
            // location.
            Dictionary<string, OpenedStream> createdStreams = new Dictionary<string, OpenedStream>();
            try
            {
                foreach (OpenedStream openedStream in mCreatedFiles.Values)
                {
                    string filePath = openedStream.RelativePath;
                    string filePathUpper = filePath.ToUpperInvariant();

                    bool save;
                    if (string.IsNullOrEmpty(relativeDirectory))
                    {
                        save = true;
                    }
                    else
                    {
                        save = filePath.StartsWith(relativeDirectory, StringComparison.OrdinalIgnoreCase);
                    }
                    if (save)
                    {
                        bool opened;
                        // An open file cannot be moved, so it is closed here and reopened
                        // afterwards.
                        if (openedStream.Stream == null)
                        {
                            opened = false;
                        }
                        else
                        {
                            opened = true;
                            openedStream.CloseFile();
                        }

                        string newPath = Path.Combine(rootDirectory, filePath);
                        try
                        {
                            // 読み取り専用なら削除できないため属性を変更
                            if (File.Exists(newPath))
                            {
                                FileAttributes attr = File.GetAttributes(newPath);
                                if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                {
                                    File.SetAttributes(newPath, attr & ~FileAttributes.ReadOnly);
                                }
                                File.Delete(newPath);
                            }
                            string directoryPath = Path.GetDirectoryName(newPath);
                            if (!Directory.Exists(directoryPath))
                            {
                                Directory.CreateDirectory(directoryPath);
                            }
                            File.Move(openedStream.FilePath, newPath);
                        }
                        catch (Exception ex)
                        {
                            // On failure the staged file is reopened so the caller's state matches
                            // what it was before the error, and the exception is passed on.
                            if (opened)
                            {
                                openedStream.OpenFile();
                            }
                            throw ex;
                        }
                        // Moved entries are collected and removed from mCreatedFiles in the
                        // finally block, because the dictionary cannot change while it is being
                        // enumerated.
                        createdStreams.Add(filePath, openedStream);
                        if (opened)
                        {
                            // 保存先のファイルを開いて新しい Stream で初期化
                            OpenedStream newStream = new OpenedStream(filePath, newPath, openedStream.ReadOnly, true);
                            // A file that was open is opened again at its saved location and
                            // tracked as an in-place open. Add throws if that path is already open
                            // in place.
                            mOpenedFiles.Add(filePathUpper, newStream);
                        }
                    }

                    // 画面のメッセージが止まるのを防ぐ
                    MessageUtility.DoSpecifiedEvent();
                }

                string removeDirectory;
                if (string.IsNullOrEmpty(relativeDirectory))
                {
                    removeDirectory = TemporaryDirectory;
                }
                else
                {
                    removeDirectory = Path.Combine(TemporaryDirectory, relativeTempDirectory);
                }
                // Clears the staged area that was just saved, apart from mNotRemoveDirectory.
                RemoveAllContentsInDirectory(removeDirectory, mNotRemoveDirectory);
            }
            finally
            {
                // Runs even when a later file fails, so every file already moved stops being
                // tracked as created. Keys are upper-cased to match mCreatedFiles.
                foreach (string key in createdStreams.Keys)
                {
                    mCreatedFiles.Remove(key.ToUpperInvariant());
                }
            }
        }

        /// <summary>
        /// 一時的に作成したフォルダのファイルをアーカイブに保存します。
        /// </summary>
        /// <param name="relativeDirectory">親ディレクトリからの相対パス</param>
        private void SaveArchive(string relativeDirectory)
        {
            // Rebuilds the archive in place: close it, rename it to a free ".bak" name, write a
            // new archive at the original path from the backup plus staged changes, then delete
            // the backup.
            string archivePath = ArchivePath;

            // The stream must be closed before the file can be renamed.
            mArchive.Close();
            mArchive = null;

            string currentBackupPath = GetCurrentArchiveBackupFileName(archivePath);

            // 作成したバックアップ ファイルの名前に変更
            try
            {
                File.Move(archivePath, currentBackupPath);
            }
            catch
            {
                // If the rename fails nothing has changed yet, so the archive is reopened and the
                // error passed on.
                mArchive = ReOpenArchive(archivePath);
                throw;
            }
            try
            {
                using (FileStream currentArchiveStream = new FileStream(
                    currentBackupPath, FileMode.Open, FileAccess.ReadWrite))
                {
                    // Read from the backup; CreateNewArchive removes its partial output itself if
                    // writing fails.
                    mArchive = CreateNewArchive(currentArchiveStream, archivePath, relativeDirectory);
                }

                try
                {
                    // バックアップのファイルを削除
                    File.Delete(currentBackupPath);
                }
                catch
                {
                    // なにもしない
                }
            }
            catch
            {
                // 一時的なアーカイブを元の名前に置き換える
                File.Move(currentBackupPath, archivePath);
                mArchive = ReOpenArchive(archivePath);
                throw;
            }
        }

        /// <summary>
        /// 指定したパスにファイルアーカイブを保存します。
        /// </summary>
        /// <param name="archivePath">ファイルアーカイブのパス</param>
        public void SaveArchiveAs(string archivePath)
        {
            // Writes a new archive at archivePath that holds only the staged files, and switches
            // the instance to it on success.
            string archiveBackupPath;
            bool archiveOpened = (mArchive != null);
            string currentArchiveFileName = ArchivePath;
            int notEqual = string.Compare(currentArchiveFileName, archivePath, StringComparison.OrdinalIgnoreCase);
            bool newFileExist = File.Exists(archivePath);
            // An existing different file at the target is set aside as a backup instead of being
            // overwritten, so it can be restored if writing fails.
            if ((notEqual != 0) && (newFileExist != false))
            {
                archiveBackupPath = GetCurrentArchiveBackupFileName(archivePath);
                File.Move(archivePath, archiveBackupPath);
            }
            else
            {
                archiveBackupPath = string.Empty;
            }

            if (mArchive != null)
            {
                mArchive.Close();
                mArchive = null;
            }
            try
            {
                // Passing no current archive stream means no existing entries are copied; the new
                // archive contains only the created files.
                mArchive = CreateNewArchive(null, archivePath, null);
                // The instance now points at the new archive, so later Saves rewrite it.
                mRootDirectory = Path.GetDirectoryName(archivePath);
                mArchiveFileName = Path.GetFileName(archivePath);

                // 成功したらバックアップを削除する
                try
                {
                    if (!string.IsNullOrEmpty(archiveBackupPath))
                    {
                        FileAttributes attribute = File.GetAttributes(archiveBackupPath);
                        if ((attribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            File.SetAttributes(archiveBackupPath, attribute & ~FileAttributes.ReadOnly);
                        }
                        File.Delete(archiveBackupPath);
                    }
                }
                catch
                {
                    // なにもしない
                }
            }
            catch
            {
                // On failure the previous archive is reopened, if there was one, and the root and
                // file name are set back from the old path.
                if (archiveOpened && !string.IsNullOrEmpty(currentArchiveFileName))
                {
                    mArchive = ReOpenArchive(currentArchiveFileName);
                }
                if (string.IsNullOrEmpty(currentArchiveFileName))
                {
                    mRootDirectory = string.Empty;
                    mArchiveFileName = string.Empty;
                }
                else
                {
                    mRootDirectory = Path.GetDirectoryName(currentArchiveFileName);
                    mArchiveFileName = Path.GetFileName(currentArchiveFileName);
                }

                // エラーが発生したら一時的なアーカイブを元の名前に置き換える
                try
                {
                    if (!string.IsNullOrEmpty(archiveBackupPath))
                    {
                        // The set-aside target file gets its name back; errors here are ignored so
                        // the original exception is the one passed on.
                        File.Move(archiveBackupPath, archivePath);
                    }
                }
                catch
                {
                    // なにもしない
                }
                throw;
            }
        }

        /// <summary>
        /// 指定したパスにファイルアーカイブのバックアップを保存します。
        /// </summary>
        /// <param name="projectArchive">作業ディレクトリのファイルが含まれるファイルアーカイブ</param>
        /// <param name="relativePathes">親ディレクトリからの相対パス</param>
        /// <param name="backupArchivePath">保存するファイルアーカイブのパス</param>
        public void SaveArchiveBackup(ProjectArchive projectArchive, IList<string> relativePathes, string backupArchivePath)
        {
            // Writes the listed paths of projectArchive into a new archive at backupArchivePath
            // and makes that archive this instance's mArchive. This instance's own created files
            // take priority over those of projectArchive.
            if (mArchive != null)
            {
                mArchive.Close();
                mArchive = null;
            }
            ZipStream zipOutputStream;
            FileStream fileOutputStream = new FileStream(backupArchivePath, FileMode.Create, FileAccess.ReadWrite);
            try
            {
                zipOutputStream = new ZipStream(fileOutputStream, false);
                // The mode of the source instance, not this one, decides whether files are read
                // from disk or copied from its archive entries.
                if (projectArchive.mArchive == null)
                {
                    SaveArchiveBackupFromStandardFiles(projectArchive, relativePathes, zipOutputStream);
                }
                else
                {
                    SaveArchiveBackupFromArchive(projectArchive, relativePathes, zipOutputStream);
                }

                zipOutputStream.Flush();
            }
            catch
            {
                // 途中でエラーが起きた場合は、作成途中のファイルを削除する
                try
                {
                    // A partial backup file is deleted before the error is passed on; mArchive
                    // stays null in that case.
                    File.Delete(backupArchivePath);
                }
                catch
                {
                }
                throw;
            }
            mArchive = zipOutputStream;
        }

        /// <summary>
        /// 一時的に作成したフォルダのファイルをすべて含む、
        /// 新しいファイルアーカイブを作成して、それを返します。
        /// </summary>
        /// <param name="currentArchive">現在のファイルアーカイブのストリーム</param>
        /// <param name="newArchivePath">新しいファイルアーカイブのパス</param>
        /// <param name="relativeDirectory">親ディレクトリからの相対パス</param>
        /// <returns>新しいファイルアーカイブのストリーム</returns>
        private ZipStream CreateNewArchive(Stream currentArchive, string newArchivePath, string relativeDirectory)
        {
            // Builds a new archive at newArchivePath: unchanged entries are copied from
            // currentArchive, and staged files under relativeDirectory are then added.
            // FileMode.Create truncates any file already at that path.
            ZipStream newArchive;
            FileStream newArchiveStream = new FileStream(
                newArchivePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
            try
            {
                newArchive = new ZipStream(newArchiveStream, false);

                ZipStream currentArchiveStream;
                if (currentArchive == null)
                {
                    currentArchiveStream = null;
                }
                else
                {
                    currentArchiveStream = new ZipStream(currentArchive, true);
                }
                try
                {
                    if (currentArchiveStream != null)
                    {
                        // 作業ファイルで置き換えるファイル
                        List<string> keepRelativePathes = new List<string>();
                        foreach (OpenedStream openedStream in mCreatedFiles.Values)
                        {
                            string filePath = openedStream.RelativePath;
                            bool keep;
                            if (string.IsNullOrEmpty(relativeDirectory))
                            {
                                keep = true;
                            }
                            else
                            {
                                keep = filePath.StartsWith(relativeDirectory, StringComparison.OrdinalIgnoreCase);
                            }
                            if (keep)
                            {
                                keepRelativePathes.Add(filePath);
                            }

                            // 画面のメッセージが止まるのを防ぐ
                            MessageUtility.DoSpecifiedEvent();
                        }

                        // 削除対象
                        List<string> removeRelativePathes = new List<string>();
                        foreach (string filePath in mRemovedFiles.Values)
                        {
                            bool remove;
                            if (string.IsNullOrEmpty(relativeDirectory))
                            {
                                remove = true;
                            }
                            else
                            {
                                remove = filePath.StartsWith(relativeDirectory, StringComparison.OrdinalIgnoreCase);
                            }
                            if (remove)
                            {
                                removeRelativePathes.Add(filePath);
                            }

                            // 画面のメッセージが止まるのを防ぐ
                            MessageUtility.DoSpecifiedEvent();
                        }
                        // Both lists act as exclusions; a null copy list means every other entry
                        // is copied.
                        List<string> relativePathes = new List<string>();
                        relativePathes.AddRange(keepRelativePathes);
                        relativePathes.AddRange(removeRelativePathes);

                        CopyArchiveEntry(currentArchiveStream, newArchive, null, relativePathes);

                        // Deletions under relativeDirectory are now applied, so they stop being
                        // pending.
                        foreach (string filePath in removeRelativePathes)
                        {
                            mRemovedFiles.Remove(filePath.ToUpperInvariant());
                        }
                    }

                    // 作業ファイル分を追加
                    AddCreatedFilesToArchive(newArchive, relativeDirectory);
                }
                finally
                {
                    if (currentArchiveStream != null)
                    {
                        // The reading side is closed even when copying fails.
                        currentArchiveStream.Close();
                    }
                }

                newArchive.Flush();
            }
            catch
            {
                // 途中でエラーが起きた場合は、作成途中のファイルを削除する
                newArchiveStream.Close();
                try
                {
                    File.Delete(newArchivePath);
                }
                catch
                {
                }
                throw;
            }
            return newArchive;
        }

        /// <summary>
        /// Opens an existing archive for further work. A read-only file is opened for reading only
        /// so it can still be read, otherwise for read and write; FileShare.Read lets other readers
        /// open it too.
        /// </summary>
        private static ZipStream ReOpenArchive(string archivePath)
        {
            FileStream archiveStream;
            FileInfo archiveFileInfo = new FileInfo(archivePath);
            if ((archiveFileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                archiveStream = new FileStream(archivePath,
                    FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            else
            {
                archiveStream = new FileStream(archivePath,
                    FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
            }
            ZipStream archive = new ZipStream(archiveStream, false);
            return archive;
        }

        private static void CopyArchiveEntry(ZipStream zipInputStream, ZipStream zipOutputStream,
            IList<string> copyingRelativePathes, IList<string> removingRelativePathes)
        {
            // Copies entries from the input archive to the output. A null copy list means all
            // entries qualify, and a null removal list excludes none.
            Dictionary<string, string> copyingRelativePathesDic;
            System.Text.Encoding encoder = System.Text.Encoding.Default;
            if (copyingRelativePathes == null)
            {
                copyingRelativePathesDic = null;
            }
            else
            {
                copyingRelativePathesDic = new Dictionary<string, string>();
                foreach (string path in copyingRelativePathes)
                {
                    string pathUpper = path.ToUpperInvariant();

                    copyingRelativePathesDic[pathUpper] = path;

                    // Each path is also stored under its default code-page round trip, so entry
                    // names that lost characters through that code page still match.
                    byte[] intermediateBytes = encoder.GetBytes(pathUpper);
                    string pathUpper2nd = encoder.GetString(intermediateBytes);
                    copyingRelativePathesDic[pathUpper2nd] = path;
                }
            }

            Dictionary<string, string> removingRelativePathesDic;
            if (removingRelativePathes == null)
            {
                removingRelativePathesDic = null;
            }
            else
            {
                removingRelativePathesDic = new Dictionary<string, string>();
                foreach (string path in removingRelativePathes)
                {
                    string pathUpper = path.ToUpperInvariant();

                    removingRelativePathesDic[pathUpper] = path;

                    byte[] intermediateBytes = encoder.GetBytes(pathUpper);
                    string pathUpper2nd = encoder.GetString(intermediateBytes);
                    removingRelativePathesDic[pathUpper2nd] = path;
                }
            }

            ZipEntry zipEntry = zipInputStream.GetFirstEntry();
            while (zipEntry != null)
            {
                string oldPath = zipEntry.Name;
                if ((!string.IsNullOrEmpty(oldPath)) && (!zipEntry.IsDirectory))
                {
                    // Entry names are compared in platform-separator, upper-case form, the same
                    // form as the keys built above.
                    string oldRelativePathUpper = oldPath.Replace('/', System.IO.Path.DirectorySeparatorChar).
                        ToUpperInvariant();
                    bool write = true;
                    if (copyingRelativePathesDic != null)
                    {
                        write = write && (copyingRelativePathesDic.ContainsKey(oldRelativePathUpper));
                    }
                    if (removingRelativePathesDic != null)
                    {
                        write = write && (!removingRelativePathesDic.ContainsKey(oldRelativePathUpper));
                    }
                    if (write)
                    {
                        // Copies the input's current entry as it is into the output.
                        zipOutputStream.PutNextEntry(zipInputStream);
                    }
                }
                zipEntry = zipInputStream.GetNextEntry();

                // 画面のメッセージが止まるのを防ぐ
                MessageUtility.DoSpecifiedEvent();
            }
        }

        /// <summary>
        /// 作成した作業ファイルをアーカイブに格納し、ファイルを削除する。
        /// </summary>
        /// <param name="zipOutputStream">格納先のストリーム</param>
        /// <param name="relativeDirectory">親ディレクトリからの相対パス</param>
        private void AddCreatedFilesToArchive(ZipStream zipOutputStream, string relativeDirectory)
        {
            // The working-directory subfolder to clean has the same relative path as the saved
            // directory.
            AddCreatedFilesToArchive(zipOutputStream, relativeDirectory, relativeDirectory);
        }

        /// <summary>
        /// 作成した作業ファイルをアーカイブに格納し、ファイルを削除する。
        /// </summary>
        /// <param name="zipOutputStream">格納先のストリーム</param>
        /// <param name="relativeDirectory">親ディレクトリからの相対パス</param>
        /// <param name="relativeTempDirectory">作業ディレクトリからの相対パス</param>
        private void AddCreatedFilesToArchive(ZipStream zipOutputStream, string relativeDirectory, string relativeTempDirectory)
        {
            // Writes each staged file under relativeDirectory into the archive, deletes the staged
            // file, and keeps files that were open available as in-memory opens.
            Dictionary<string, OpenedStream> createdStreams = new Dictionary<string, OpenedStream>();
            try
            {
                foreach (OpenedStream openedStream in mCreatedFiles.Values)
                {
                    string filePath = openedStream.RelativePath;
                    string filePathUpper = filePath.ToUpperInvariant();
                    bool save;
                    if (string.IsNullOrEmpty(relativeDirectory))
                    {
                        save = true;
                    }
                    else
                    {
                        save = filePath.StartsWith(relativeDirectory, StringComparison.OrdinalIgnoreCase);
                    }
                    // A created entry whose staged file does not exist is skipped and stays in
                    // mCreatedFiles.
                    if (save && File.Exists(openedStream.FilePath))
                    {
                        bool opened;
                        if (openedStream.Stream == null)
                        {
                            opened = false;
                        }
                        else
                        {
                            opened = true;
                            openedStream.CloseFile();
                        }

                        try
                        {
                            FileInfo fileInfo = new FileInfo(openedStream.FilePath);
                            // The read-only flag is taken from the staged file's attribute and
                            // stored in the entry's extra data.
                            bool fileReadOnly = (fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                            using (FileStream fileStream = new FileStream(openedStream.FilePath,
                                FileMode.Open, FileAccess.Read, FileShare.Read))
                            {
                                // AddZipFileEntry also returns a read-only memory copy of the
                                // data; it replaces the closed file stream for files that were
                                // open and is discarded otherwise.
                                Stream newStream = AddZipFileEntry(fileStream, filePath, fileInfo.LastWriteTime,
                                    fileReadOnly, zipOutputStream);
                                if (opened)
                                {
                                    // 開いていたファイルは新しい Stream で開いた状態にする
                                    mOpenedFiles.Add(filePathUpper, new OpenedStream(filePath, newStream, fileReadOnly));
                                }
                                else
                                {
                                    newStream.Close();
                                }
                            }
                        }
                        catch
                        {
                            // The staged file is reopened on failure so the caller keeps a usable
                            // stream, then the error is passed on.
                            if (opened)
                            {
                                openedStream.OpenFile();
                            }
                            throw;
                        }

                        // 一時ファイルが読み取り専用になっていた場合、
                        // 削除できなくなるため、必要なら属性変更
                        FileAttributes attribute = File.GetAttributes(openedStream.FilePath);
                        if ((attribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            File.SetAttributes(openedStream.FilePath, attribute & ~FileAttributes.ReadOnly);
                        }
                        // Staged files under mNotRemoveDirectory are kept after being archived;
                        // the test is a case-insensitive prefix of the full path.
                        if ((string.IsNullOrEmpty(mNotRemoveDirectory)) ||
                            (!openedStream.FilePath.StartsWith(mNotRemoveDirectory, StringComparison.CurrentCultureIgnoreCase)))
                        {
                            File.Delete(openedStream.FilePath);
                        }

                        // 参照が残らないように忘れるようにする
                        createdStreams.Add(filePathUpper, openedStream);
                    }

                    // 画面のメッセージが止まるのを防ぐ
                    MessageUtility.DoSpecifiedEvent();
                }

                string removeDirectory;
                if (string.IsNullOrEmpty(relativeDirectory))
                {
                    removeDirectory = TemporaryDirectory;
                }
                else
                {
                    removeDirectory = Path.Combine(TemporaryDirectory, relativeTempDirectory);
                }
                // Clears the saved part of the working directory, keeping mNotRemoveDirectory.
                RemoveAllContentsInDirectory(removeDirectory, mNotRemoveDirectory);
            }
            finally
            {
                foreach (string key in createdStreams.Keys)
                {
                    mCreatedFiles.Remove(key);
                }
            }
        }

        /// <summary>
        /// 標準ファイルを指定したファイルアーカイブのバックアップに格納する。
        /// </summary>
        /// <param name="projectArchive">作業ディレクトリのファイルが含まれるファイルアーカイブ</param>
        /// <param name="relativePathes">格納する親ディレクトリからの相対パス</param>
        /// <param name="zipOutputStream">格納先のストリーム</param>
        private void SaveArchiveBackupFromStandardFiles(ProjectArchive projectArchive, IList<string> relativePathes, ZipStream zipOutputStream)
        {
            // For each path the data comes from this instance's created file, then
            // projectArchive's created or opened file, and otherwise from the file under
            // projectArchive's root.
            foreach (string relativePath in relativePathes)
            {
                string relativePathUpper = relativePath.ToUpperInvariant();
                Stream currentFileStream = null;
                bool currentExtraStreamOpened = false;

                OpenedStream openedStream;
                if (mCreatedFiles.ContainsKey(relativePathUpper))
                {
                    openedStream = mCreatedFiles[relativePathUpper];
                }
                else if (projectArchive.mCreatedFiles.ContainsKey(relativePathUpper))
                {
                    openedStream = projectArchive.mCreatedFiles[relativePathUpper];
                }
                else if (projectArchive.mOpenedFiles.ContainsKey(relativePathUpper))
                {
                    openedStream = projectArchive.mOpenedFiles[relativePathUpper];
                }
                else
                {
                    openedStream = null;
                }

                string filePath;
                if (openedStream == null)
                {
                    filePath = Path.Combine(projectArchive.RootDirectory, relativePath);
                    currentFileStream =
                        new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    currentExtraStreamOpened = true;
                }
                else
                {
                    filePath = openedStream.FilePath;
                    currentFileStream = openedStream.Stream;
                    // An already open stream is used directly and not closed here; AddZipFileEntry
                    // reads it from position 0, so its position moves.
                    if (currentFileStream == null)
                    {
                        currentFileStream = new FileStream(openedStream.FilePath,
                            FileMode.Open, FileAccess.Read, FileShare.Read);
                        currentExtraStreamOpened = true;
                    }
                }

                try
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    bool readOnly = (fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                    Stream newStream = AddZipFileEntry(currentFileStream, relativePath,
                        fileInfo.LastWriteTime, readOnly, zipOutputStream);
                    newStream.Close();
                }
                finally
                {
                    // Only streams opened in this method are closed.
                    if (currentExtraStreamOpened)
                    {
                        currentFileStream.Close();
                    }
                }

                // 画面のメッセージが止まるのを防ぐ
                MessageUtility.DoSpecifiedEvent();
            }
        }

        /// <summary>
        /// ファイルアーカイブのファイルを指定したファイルアーカイブのバックアップに格納する。
        /// </summary>
        /// <param name="projectArchive">作業ディレクトリのファイルとアーカイブのファイルが含まれるファイルアーカイブ</param>
        /// <param name="relativePathes">格納する親ディレクトリからの相対パス</param>
        /// <param name="zipOutputStream">格納先のストリーム</param>
        private void SaveArchiveBackupFromArchive(ProjectArchive projectArchive, IList<string> relativePathes, ZipStream zipOutputStream)
        {
            // Paths with a staged file are written from disk, and all others are copied as they
            // are from the source's archive entries.
            Dictionary<string, OpenedStream> createdStreams = new Dictionary<string, OpenedStream>();
            try
            {
                List<OpenedStream> writingOpenedStreams = new List<OpenedStream>();
                List<string> copyingRelativePathes = new List<string>();
                foreach (string relativePath in relativePathes)
                {
                    string relativePathUpper = relativePath.ToUpperInvariant();
                    if (mCreatedFiles.ContainsKey(relativePathUpper))
                    {
                        writingOpenedStreams.Add(mCreatedFiles[relativePathUpper]);
                    }
                    else if (projectArchive.mCreatedFiles.ContainsKey(relativePathUpper))
                    {
                        writingOpenedStreams.Add(projectArchive.mCreatedFiles[relativePathUpper]);
                    }
                    else
                    {
                        copyingRelativePathes.Add(relativePath);
                    }
                }

                // With only a copy list, exactly those entries of the source archive are copied; a
                // listed path without an entry is skipped.
                CopyArchiveEntry(projectArchive.mArchive, zipOutputStream, copyingRelativePathes, null);

                foreach (OpenedStream openedStream in writingOpenedStreams)
                {
                    // An open staged file is closed so it can be read from disk.
                    bool opened;
                    if (openedStream.Stream == null)
                    {
                        opened = false;
                    }
                    else
                    {
                        opened = true;
                        openedStream.CloseFile();
                    }

                    string filePath = openedStream.FilePath;
                    string relativePath = openedStream.RelativePath;
                    string relativePathUpper = relativePath.ToUpperInvariant();

                    try
                    {
                        FileInfo fileInfo = new FileInfo(filePath);
                        bool readOnly = (fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                        using (FileStream fileStream = new FileStream(openedStream.FilePath,
                            FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            Stream newStream = AddZipFileEntry(fileStream, relativePath,
                                fileInfo.LastWriteTime, readOnly, zipOutputStream);
                            newStream.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        // On failure a file owned by this instance is reopened before the error is
                        // passed on; one owned by projectArchive is reopened in the finally block
                        // either way.
                        if (opened && mCreatedFiles.ContainsKey(relativePathUpper))
                        {
                            openedStream.OpenFile();
                        }
                        throw ex;
                    }
                    finally
                    {
                        if (opened && projectArchive.mCreatedFiles.ContainsKey(relativePathUpper))
                        {
                            openedStream.OpenFile();
                        }
                    }

                    // This instance's own staged files are deleted after archiving, with read-only
                    // cleared, and forgotten in the finally block; the source's files are left in
                    // place.
                    if (mCreatedFiles.ContainsKey(relativePathUpper))
                    {
                        OpenedStream writingStream = mCreatedFiles[relativePathUpper];
                        writingStream.CloseFile();
                        string writingFilePath = writingStream.FilePath;

                        FileAttributes attribute = File.GetAttributes(writingFilePath);
                        if ((attribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            File.SetAttributes(writingFilePath, attribute & ~FileAttributes.ReadOnly);
                        }
                        File.Delete(writingFilePath);

                        // 参照が残らないように忘れるようにする
                        createdStreams.Add(relativePathUpper, openedStream);
                    }

                    // 画面のメッセージが止まるのを防ぐ
                    MessageUtility.DoSpecifiedEvent();
                }

                // The whole working directory is cleared apart from mNotRemoveDirectory.
                RemoveAllContentsInDirectory(TemporaryDirectory, mNotRemoveDirectory);
            }
            finally
            {
                foreach (string key in createdStreams.Keys)
                {
                    mCreatedFiles.Remove(key);
                }
            }
        }


        /// <summary>
        /// ファイル名の変更を行います。
        /// </summary>
        /// <param name="relativePathes">
        /// 引数のキーが現在の親ディレクトリからの相対パス
        /// 値が新しい親ディレクトリからの相対パス
        /// </param>
        private void ChangeFileNames(IDictionary<string, string> relativePathes)
        {
            // Pairs whose old and new names differ only in case are dropped, and any old path
            // pending deletion fails the whole batch before any file is touched.
            Dictionary<string, string> allRelativePathes = new Dictionary<string, string>(relativePathes);
            foreach (KeyValuePair<string, string> pair in relativePathes)
            {
                string oldPathUpper = pair.Key.ToUpperInvariant();
                string newPathUpper = pair.Value.ToUpperInvariant();
                if (oldPathUpper == newPathUpper)
                {
                    allRelativePathes.Remove(pair.Key);
                }
                if (mRemovedFiles.ContainsKey(oldPathUpper))
                {
                    throw new FileNotFoundException();
                }
            }

            // 作成してから保存していないファイルの名前を変更
            foreach (KeyValuePair<string, string> pair in relativePathes)
            {
                if (!allRelativePathes.ContainsKey(pair.Key))
                {
                    continue;
                }
                string oldPath = pair.Key;
                string newPath = pair.Value;
                string oldPathUpper = pair.Key.ToUpperInvariant();
                string newPathUpper = pair.Value.ToUpperInvariant();
                if (!mCreatedFiles.ContainsKey(oldPathUpper))
                {
                    continue;
                }

                OpenedStream openedStream = mCreatedFiles[oldPathUpper];
                bool stream;
                if (openedStream.Stream == null)
                {
                    stream = false;
                }
                else
                {
                    stream = true;
                    openedStream.CloseFile();
                }
                string fullOldPath = openedStream.FilePath;
                // The relative tail is cut off the staged path and the new name appended, so
                // staged "C:\T\App12\img\a.png" with old "img\a.png" and new "img\b.png" becomes
                // "C:\T\App12\img\b.png".
                string preString = fullOldPath.Remove(fullOldPath.Length - oldPath.Length);
                string fullNewPath = preString + newPath;
                // The staged path may be a directory or a file; a file's new parent directory is
                // created first.
                if (Directory.Exists(fullOldPath))
                {
                    Directory.Move(fullOldPath, fullNewPath);
                }
                else if (File.Exists(fullOldPath))
                {
                    string newFileDirectory = Path.GetDirectoryName(fullNewPath);
                    if (!Directory.Exists(newFileDirectory))
                    {
                        Directory.CreateDirectory(newFileDirectory);
                    }
                    File.Move(fullOldPath, fullNewPath);
                }
                // The last argument reopens the renamed file when it was open before.
                OpenedStream newOpenedStream = new OpenedStream(newPath, fullNewPath,
                    openedStream.ReadOnly, stream);
                mCreatedFiles.Remove(oldPathUpper);
                mCreatedFiles.Add(newPathUpper, newOpenedStream);
                allRelativePathes.Remove(oldPath);
                // Renaming onto a path pending deletion cancels that deletion.
                if (mRemovedFiles.ContainsKey(newPathUpper))
                {
                    mRemovedFiles.Remove(newPathUpper);
                }
            }

            // What is left are files that exist only in the root or the archive.
            if (mArchive == null)
            {
                // 標準ファイル処理
                ChangeFileNamesExistingFiles(allRelativePathes);
            }
            else
            {
                // アーカイブファイル処理。
                // 対象のエントリを新しい名前で作業ディレクトリに展開し、
                // 元の名前を削除対象として登録する。
                ChangeFileNamesArchiveFiles(allRelativePathes);
            }
        }

        private void ChangeFileNamesExistingFiles(IDictionary<string, string> relativePathes)
        {
            // Staged names are the same as the new relative names.
            ChangeFileNamesExistingFiles(relativePathes, relativePathes);
        }

        private void ChangeFileNamesExistingFiles(IDictionary<string, string> relativePathes,
            IDictionary<string, string> relativeTempPathes)
        {
            // A root file cannot be renamed before Save, so it is copied under its new name into
            // the working directory, the old path is marked for deletion, and the copy is
            // registered as created.
            foreach (KeyValuePair<string, string> pair in relativePathes)
            {
                string oldRelativePath = pair.Key;
                string newRelativePath = pair.Value;
                string oldRelativePathUpper = oldRelativePath.ToUpperInvariant();
                string newRelativePathUpper = newRelativePath.ToUpperInvariant();
                OpenedStream openedStreamOld;
                if (mOpenedFiles.ContainsKey(oldRelativePathUpper))
                {
                    openedStreamOld = mOpenedFiles[oldRelativePathUpper];
                }
                else
                {
                    openedStreamOld = null;
                }
                bool oldStream;
                if (openedStreamOld == null)
                {
                    oldStream = false;
                }
                else if (openedStreamOld.Stream != null)
                {
                    oldStream = true;
                    openedStreamOld.CloseFile();
                }
                else
                {
                    oldStream = false;
                }

                string oldFullPath = Path.Combine(mRootDirectory, oldRelativePath);
                string newFullPath = Path.Combine(TemporaryDirectory, newRelativePath);
                // relativeTempPathes may give a different staged location for the new file, looked
                // up by the old path.
                if (relativeTempPathes.ContainsKey(oldRelativePath))
                {
                    newFullPath = Path.Combine(TemporaryDirectory, relativeTempPathes[oldRelativePath]);
                }
                // 新しい名前の作業ファイルを作成する
                string newFileDirectory = Path.GetDirectoryName(newFullPath);
                if (!Directory.Exists(newFileDirectory))
                {
                    Directory.CreateDirectory(newFileDirectory);
                }
                // File.Copy throws if a staged file already exists at the new location.
                File.Copy(oldFullPath, newFullPath);
                if (openedStreamOld != null)
                {
                    mOpenedFiles.Remove(oldRelativePathUpper);
                }
                // Add throws ArgumentException if the old path is already pending deletion;
                // ChangeFileNames checks this before calling.
                mRemovedFiles.Add(oldRelativePathUpper, oldRelativePath);

                FileAttributes newAttrib = File.GetAttributes(newFullPath);
                bool currentReadonly = ((newAttrib & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
                bool newReadOnly;
                // Read-only comes from the copied file, and is forced on when the file had been
                // opened read-only.
                if (openedStreamOld == null)
                {
                    newReadOnly = currentReadonly;
                }
                else if (openedStreamOld.ReadOnly)
                {
                    newReadOnly = true;
                }
                else
                {
                    newReadOnly = currentReadonly;
                }
                // Reopened under the new name when the old file was open.
                OpenedStream openedStreamNew = new OpenedStream(newRelativePath, newFullPath, newReadOnly, oldStream);
                mCreatedFiles.Add(newRelativePathUpper, openedStreamNew);
                if (mRemovedFiles.ContainsKey(newRelativePathUpper))
                {
                    mRemovedFiles.Remove(newRelativePathUpper);
                }
            }
        }

        private void ChangeFileNamesArchiveFiles(IDictionary<string, string> relativePathes)
        {
            // Staged names are the same as the new relative names.
            ChangeFileNamesArchiveFiles(relativePathes, relativePathes);
        }

        private void ChangeFileNamesArchiveFiles(IDictionary<string, string> relativePathes,
            IDictionary<string, string> relativeTempPathes)
        {
            // Builds a lookup from entry-style names ('/' separators, upper-case, plus the default
            // code-page round trip) back to the caller's old path.
            System.Text.Encoding encoder = System.Text.Encoding.Default;

            Dictionary<string, string> oldRelativePathes = new Dictionary<string, string>();
            foreach (string key in relativePathes.Keys)
            {
                string oldRelativePath = key.Replace('\\', '/');
                string relativePathUpper = oldRelativePath.ToUpperInvariant();
                oldRelativePathes[relativePathUpper] = key;

                byte[] intermediateBytes = encoder.GetBytes(relativePathUpper);
                string relativePathUpper2nd = encoder.GetString(intermediateBytes);
                oldRelativePathes[relativePathUpper2nd] = key;
            }

            // Walks all entries; each one matching a rename is extracted under its new name into
            // the working directory, the old path is marked for deletion, and the extracted file
            // is registered as created.
            ZipEntry zipEntry = mArchive.GetFirstEntry();
            while (zipEntry != null)
            {
                string oldRelativePath = null;
                string oldPath = zipEntry.Name;
                if ((!string.IsNullOrEmpty(oldPath)) && (!zipEntry.IsDirectory))
                {
                    // Entry names keep '/', which matches the keys built above without converting
                    // separators.
                    string oldRelativePathUpper = oldPath.ToUpperInvariant();
                    if (oldRelativePathes.ContainsKey(oldRelativePathUpper))
                    {
                        oldRelativePath = oldRelativePathes[oldRelativePathUpper];
                    }
                }
                if (!string.IsNullOrEmpty(oldRelativePath))
                {
                    string newRelativePath = relativePathes[oldRelativePath];
                    string oldFullPath = Path.Combine(TemporaryDirectory, oldRelativePath);
                    string newFullPath = Path.Combine(TemporaryDirectory, relativeTempPathes[oldRelativePath]);
                    string oldRelativePathUpper = oldRelativePath.ToUpperInvariant();
                    string newRelativePathUpper = newRelativePath.ToUpperInvariant();

                    // 開いているファイルの確認とクローズ
                    OpenedStream openedStreamOld;
                    if (mOpenedFiles.ContainsKey(oldRelativePathUpper))
                    {
                        openedStreamOld = mOpenedFiles[oldRelativePathUpper];
                    }
                    else
                    {
                        openedStreamOld = null;
                    }
                    bool oldStream;
                    if (openedStreamOld == null)
                    {
                        oldStream = false;
                    }
                    else if (openedStreamOld.Stream != null)
                    {
                        oldStream = true;
                        openedStreamOld.CloseFile();
                    }
                    else
                    {
                        oldStream = false;
                    }

                    // エントリを新しい名前で展開する
                    string newFileDirectory = Path.GetDirectoryName(newFullPath);
                    if (!Directory.Exists(newFileDirectory))
                    {
                        Directory.CreateDirectory(newFileDirectory);
                    }
                    using (FileStream fileStream = File.Open(newFullPath,
                        FileMode.Create, FileAccess.Write, FileShare.Read))
                    {
                        // Extracts the current entry, the one just returned by GetFirstEntry or
                        // GetNextEntry.
                        ExtractZipEntry(mArchive, fileStream);

                        // A staged file that already exists at the old name in the working
                        // directory is removed.
                        if (File.Exists(oldFullPath))
                        {
                            File.Delete(oldFullPath);
                        }
                    }
                    FileInfo newFileInfo = new FileInfo(newFullPath);
                    // The extracted file takes the entry's time and its read-only flag from the
                    // extra data; read-only is set only after the write stream is closed.
                    newFileInfo.LastWriteTime = zipEntry.Time;
                    newFileInfo.IsReadOnly = ProjectArchive.IsZipEntryReadOnly(zipEntry);
                    if (openedStreamOld != null)
                    {
                        mOpenedFiles.Remove(oldRelativePathUpper);
                    }
                    mRemovedFiles.Add(oldRelativePathUpper, oldRelativePath);

                    bool newReadOnly;
                    if (openedStreamOld == null)
                    {
                        newReadOnly = newFileInfo.IsReadOnly;
                    }
                    else
                    {
                        // Read-only is forced on when the file had been opened read-only.
                        newReadOnly = openedStreamOld.ReadOnly ? true : newFileInfo.IsReadOnly;
                    }
                    mCreatedFiles.Add(newRelativePathUpper, new OpenedStream(newRelativePath, newFullPath,
                        newReadOnly, oldStream));
                    if (mRemovedFiles.ContainsKey(newRelativePathUpper))
                    {
                        mRemovedFiles.Remove(newRelativePathUpper);
                    }
                }
                zipEntry = mArchive.GetNextEntry();
            }
        }

        /// <summary>
        /// Adds one entry named after relativePath to zipOutputStream and returns a read-only
        /// memory copy of the input data. The input must support seeking, because it is read twice
        /// from position 0.
        /// </summary>
        public static Stream AddZipFileEntry(Stream inputStream, string relativePath,
            DateTime lastModifiedTime, bool readOnly, ZipStream zipOutputStream)
        {
            byte[] bytes;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                try
                {
                    // A path that is empty after conversion cannot name an entry.
                    string zipPath = relativePath.Replace(System.IO.Path.DirectorySeparatorChar, '/');
                    if (string.IsNullOrEmpty(zipPath))
                    {
                        throw new IOException(ErrorMessage.ProjectArchiveNoEntryName);
                    }

                    ZipEntry zipEntry = new ZipEntry(zipPath);
                    zipEntry.Method = CompressionMethodType.Deflated;
                    zipEntry.Time = lastModifiedTime;
                    // The extra data stores the read-only flag and the UTF-8 name, see
                    // CreateZipEntryExtraData.
                    zipEntry.Extra = CreateZipEntryExtraData(zipPath, readOnly);
                    zipOutputStream.PutNextEntry(zipEntry);

                    CompressZipEntry(inputStream, zipOutputStream);

                    // Second pass over the input, filling the memory copy that is returned to the
                    // caller.
                    byte[] buf = new byte[8192];
                    inputStream.Seek(0, SeekOrigin.Begin);
                    int size = inputStream.Read(buf, 0, buf.Length);
                    while (size > 0)
                    {
                        memoryStream.Write(buf, 0, size);
                        size = inputStream.Read(buf, 0, buf.Length);
                    }
                }
                finally
                {
                    // The entry is closed even when copying throws, so the output archive is not
                    // left in the middle of an entry.
                    zipOutputStream.CloseEntry();
                }
                bytes = memoryStream.ToArray();
            }
            MemoryStream newStream = new MemoryStream(bytes, false);
            return newStream;
        }

        public OpenedStream GetZipFileEntry(string relativePath, bool readOnly)
        {
            // Returns an in-memory copy of the entry, or null when the archive has no entry with
            // this path.
            OpenedStream openedStream;
            string zipPath = relativePath.Replace(System.IO.Path.DirectorySeparatorChar, '/');
            ZipEntry zipEntry = mArchive.GetEntry(zipPath);
            if (zipEntry == null)
            {
                openedStream = null;
            }
            else
            {
                // Writable access to an entry whose extra data marks it read-only is refused with
                // UnauthorizedAccessException.
                if ((readOnly == false) && (ProjectArchive.IsZipEntryReadOnly(zipEntry)))
                {
                    string message = string.Format(CultureInfo.InvariantCulture,
                        ErrorMessage.UnauthorizedAccessError, relativePath);
                    throw new UnauthorizedAccessException(message);
                }
                // 後で ZipStream を閉じるとデータがなくなるため、
                // メモリに展開した上で、その内容をコピーした
                // 読み取り専用の MemoryStream を返却する
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    ExtractZipEntry(mArchive, memoryStream);
                    MemoryStream newMemoryStream = new MemoryStream(memoryStream.ToArray(), false);
                    openedStream = new OpenedStream(relativePath, newMemoryStream, readOnly);
                }
            }
            return openedStream;
        }

        /// <summary>
        /// Copies the input's current entry to the output until Read returns 0; the caller must
        /// first move to the entry with GetEntry, GetFirstEntry or GetNextEntry.
        /// </summary>
        public static void ExtractZipEntry(ZipStream zipInputStream, Stream outputStream)
        {
            byte[] buf = new byte[8192];
            int size = zipInputStream.Read(buf);
            while (size > 0)
            {
                outputStream.Write(buf, 0, size);
                size = zipInputStream.Read(buf);
            }
        }
        /// <summary>
        /// Copies the current entry of one archive into the current entry of another, which the
        /// caller must have started with PutNextEntry.
        /// </summary>
        public static void CompressZipEntry(ZipStream zipInputStream, ZipStream zipOutputStream)
        {
            byte[] buf = new byte[8192];
            int size = zipInputStream.Read(buf);
            while (size > 0)
            {
                zipOutputStream.Write(buf, 0, size);
                size = zipInputStream.Read(buf);
            }
        }
        /// <summary>
        /// The input is rewound first, so the whole stream is written whatever its position.
        /// </summary>
        public static void CompressZipEntry(Stream inputStream, ZipStream zipOutputStream)
        {
            byte[] buf = new byte[8192];
            inputStream.Seek(0, SeekOrigin.Begin);
            int size = inputStream.Read(buf, 0, buf.Length);
            while (size > 0)
            {
                zipOutputStream.Write(buf, 0, size);
                size = inputStream.Read(buf, 0, buf.Length);
            }
        }
        /// <summary>
        /// Builds two extra-data blocks. The first has header ID 0, a little-endian size of 1, and
        /// one flag byte (1 for read-only). The second follows the Info-ZIP Unicode Path extra
        /// field: header bytes 'u','p', size, version 1, CRC-32 of the name in the default code
        /// page, then the UTF-8 name.
        /// </summary>
        public static byte[] CreateZipEntryExtraData(string entryName, bool readOnly)
        {
            System.Text.Encoding utf8Encoder = System.Text.Encoding.UTF8;
            byte[] utf8Bytes = utf8Encoder.GetBytes(entryName);
            int readOnlySize = 5;
            // For "a.txt" (5 UTF-8 bytes) utf8Size is 9 + 5 = 14, the total is 5 + 14 = 19 bytes,
            // and the second block's size field is 14 - 4 = 10.
            int utf8Size = 9 + utf8Bytes.Length;
            int extraDataSize = readOnlySize + utf8Size;
            byte[] extraData = new byte[extraDataSize];

            int index = 0;
            // Sizes stored in the blocks exclude their own 4-byte header, so the first block
            // records 1.
            int readOnlyExtraDataSize = readOnlySize - 4;
            extraData.SetValue((byte)0, index);
            extraData.SetValue((byte)0, index + 1);
            extraData.SetValue((byte)(readOnlyExtraDataSize & 0xFF), index + 2);
            extraData.SetValue((byte)((readOnlyExtraDataSize >> 8) & 0xFF), index + 3);
            if (readOnly)
            {
                extraData[index + 4] = 1;
            }
            else
            {
                extraData[index + 4] = 0;
            }

            System.Text.Encoding defaultEncoder = System.Text.Encoding.Default;
            byte[] defEncodeBytes = defaultEncoder.GetBytes(entryName);
            Crc32 crc = new Crc32();
            crc.Update(defEncodeBytes);
            long fileNameCrc32Value = crc.Value;

            index = readOnlySize;
            int utf8ExtraDataSize = utf8Size - 4;
            extraData.SetValue((byte)'u', index);
            extraData.SetValue((byte)'p', index + 1);
            extraData.SetValue((byte)(utf8ExtraDataSize & 0xFF), index + 2);
            extraData.SetValue((byte)((utf8ExtraDataSize >> 8) & 0xFF), index + 3);
            extraData.SetValue((byte)1, index + 4);
            extraData.SetValue((byte)(fileNameCrc32Value & 0xFF), index + 5);
            extraData.SetValue((byte)((fileNameCrc32Value >> 8) & 0xFF), index + 6);
            extraData.SetValue((byte)((fileNameCrc32Value >> 16) & 0xFF), index + 7);
            extraData.SetValue((byte)((fileNameCrc32Value >> 24) & 0xFF), index + 8);
            Buffer.BlockCopy(utf8Bytes, 0, extraData, index + 9, utf8Bytes.Length);


            return extraData;
        }

        /// <summary>
        /// Reads the flag written by CreateZipEntryExtraData. The block with header ID 0 is
        /// searched first, and the whole raw extra field is used when that search finds nothing.
        /// </summary>
        public static bool IsZipEntryReadOnly(ZipEntry zipEntry)
        {
            bool isReadOnly;
            byte[] extraData = zipEntry.FindExtraData((ushort)0);
            if (extraData == null)
            {
                byte[] rawExtraData = zipEntry.Extra;
                if (rawExtraData != null)
                {
                    extraData = new byte[rawExtraData.Length];
                    Buffer.BlockCopy(rawExtraData, 0, extraData, 0, rawExtraData.Length);
                }
            }
            // Only a one-byte payload decides: a nonzero byte means read-only. No extra data or
            // any other length counts as writable.
            if (extraData == null)
            {
                isReadOnly = false;
            }
            else if (extraData.Length == 1)
            {
                if (extraData[0] == 0)
                {
                    isReadOnly = false;
                }
                else
                {
                    isReadOnly = true;
                }
            }
            else
            {
                isReadOnly = false;
            }
            return isReadOnly;
        }

        /// <summary>
        /// Name is the temp path plus process name plus a number that starts at the process ID.
        /// With process "App" and ID 12, the result is "&lt;temp&gt;App12", or "&lt;temp&gt;App13"
        /// if that one exists. Path.GetTempPath ends with a separator, so plain concatenation is
        /// enough.
        /// </summary>
        private static string CreateTemporaryDirectory()
        {
            Process currentProcess = Process.GetCurrentProcess();
            string processName = Path.GetFileNameWithoutExtension(currentProcess.ProcessName);
            string temporaryDirectoryBase = Path.GetTempPath() + processName;
            int processId = currentProcess.Id;
            string temporaryDirectory = string.Empty;
            while (string.IsNullOrEmpty(temporaryDirectory))
            {
                string temporarySuffix = processId.ToString("D", CultureInfo.InvariantCulture);
                temporaryDirectory = temporaryDirectoryBase + temporarySuffix;
                if (Directory.Exists(temporaryDirectory))
                {
                    temporaryDirectory = string.Empty;
                }
                else
                {
                    try
                    {
                        Directory.CreateDirectory(temporaryDirectory);
                    }
                    catch
                    {
                        temporaryDirectory = string.Empty;
                    }
                }

                // Wraps to 1 instead of overflowing, and retries until a directory is created;
                // existing directories and failed creations are skipped.
                if (processId == int.MaxValue)
                {
                    processId = 1;
                }
                else
                {
                    processId++;
                }
            }
            return temporaryDirectory;
        }

        /// <summary>
        /// "C:\p\a.zip" gives "C:\p\a.bak"; if that exists, "a.bak1", "a.bak2" and so on until a
        /// free name is found.
        /// </summary>
        private static string GetCurrentArchiveBackupFileName(string archiveFileName)
        {
            string archiveFileNameBody = Path.GetFileNameWithoutExtension(archiveFileName);
            string directory = Path.GetDirectoryName(archiveFileName);
            string path = Path.Combine(directory, archiveFileNameBody);
            string extension = ".bak";
            string currentBackupPath = path + extension;
            int count = 1;
            bool exists = File.Exists(currentBackupPath);
            while (exists)
            {
                string suffix = count.ToString("D", CultureInfo.InvariantCulture);
                currentBackupPath = path + extension + suffix;
                count++;
                exists = File.Exists(currentBackupPath);
            }
            return currentBackupPath;
        }

        private string GetTemporaryRelativePath(string temporaryPath)
        {
            string relativeTempPath;
            string tempPath = TemporaryDirectory;
            // The working directory and one leading separator are removed, so "<temp>App12\img"
            // gives "img". A path outside it is returned whole, minus a leading separator.
            if (temporaryPath.StartsWith(tempPath, StringComparison.OrdinalIgnoreCase))
            {
                relativeTempPath = temporaryPath.Remove(0, tempPath.Length);
            }
            else
            {
                // temporaryPathが、tempPathから始まらない場合
                relativeTempPath = temporaryPath;
            }
            string separateString = System.IO.Path.DirectorySeparatorChar.
                ToString(CultureInfo.InvariantCulture);
            if (relativeTempPath.StartsWith(separateString, StringComparison.Ordinal))
            {
                relativeTempPath = relativeTempPath.Remove(0, separateString.Length);
            }
            return relativeTempPath;
        }

        /// <summary>
        /// A null directory or extension skips that test. The extension is compared with its dot
        /// and without regard to case, so ".PNG" matches ".png".
        /// </summary>
        private static bool IsTheSameDirectoryAndExtension(string path, string directory, string extension, SearchOption option)
        {
            bool accept = true;
            if (accept && (directory != null))
            {
                string currentDirectory = Path.GetDirectoryName(path);
                accept = ProjectArchive.IsTheSameDirectory(currentDirectory, directory, option);
            }
            if (accept && (extension != null))
            {
                string currentExtension = Path.GetExtension(path);
                int notEqual = string.Compare(currentExtension, extension, StringComparison.OrdinalIgnoreCase);
                if (notEqual != 0)
                {
                    accept = false;
                }
            }
            return accept;
        }

        /// <summary>
        /// With AllDirectories a file matches if any parent of its directory equals
        /// compareDirectory, found by walking up: "img\sub" is tested as "img\sub" and then "img".
        /// An empty directory or a parent that becomes empty gives false.
        /// </summary>
        private static bool IsTheSameDirectory(string targetDirectory, string compareDirectory, SearchOption option)
        {
            bool isTheSame;
            int notEqual = string.Compare(targetDirectory, compareDirectory, StringComparison.OrdinalIgnoreCase);
            if (notEqual == 0)
            {
                isTheSame = true;
            }
            else
            {
                switch (option)
                {
                    case SearchOption.AllDirectories:
                        if (string.IsNullOrEmpty(targetDirectory))
                        {
                            isTheSame = false;
                            break;
                        }
                        string parentDirectory = Path.GetDirectoryName(targetDirectory);
                        if (string.IsNullOrEmpty(parentDirectory))
                        {
                            isTheSame = false;
                            break;
                        }
                        isTheSame = IsTheSameDirectory(parentDirectory, compareDirectory, option);
                        break;
                    case SearchOption.TopDirectoryOnly:
                    default:
                        isTheSame = false;
                        break;
                }
            }
            return isTheSame;
        }

        /// <summary>
        /// 指定したディレクトリに含まれる下位ディレクトリ内のすべてのファイルを削除します。
        /// </summary>
        /// <param name="directory">削除対象のディレクトリ</param>
        private static void RemoveAllContentsInDirectory(string directory)
        {
            // Deletes the files and subdirectories of directory and keeps the directory itself.
            // The first error stops the loop and is swallowed.
            try
            {
                string[] filePaths = Directory.GetFiles(directory);
                string[] directoryPaths = Directory.GetDirectories(directory);
                foreach (string filePath in filePaths)
                {
                    FileAttributes attribute = File.GetAttributes(filePath);
                    if ((attribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        File.SetAttributes(filePath, attribute & ~FileAttributes.ReadOnly);
                    }
                    File.Delete(filePath);
                }
                foreach (string path in directoryPaths)
                {
                    Directory.Delete(path, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 指定したディレクトリに含まれる下位ディレクトリ内のすべてのファイルを、削除しないディレクトリを除いて削除します。
        /// </summary>
        /// <param name="directory">削除対象のディレクトリ</param>
        /// <param name="notRemoveDirectory">削除しないディレクトリ</param>
        /// <returns>削除しないディレクトリが含まれていた場合は true。</returns>
        private static bool RemoveAllContentsInDirectory(string directory, string notRemoveDirectory)
        {
            // Returns true when directory equals notRemoveDirectory, compared as full paths
            // without regard to case, or contains it somewhere below.
            bool notRemove = false;
            try
            {
                notRemove = directory.Equals(notRemoveDirectory, StringComparison.CurrentCultureIgnoreCase);
                // Files at this level are always deleted; the kept directory itself is left
                // untouched.
                if (!notRemove)
                {
                    string[] filePaths = Directory.GetFiles(directory);
                    string[] directoryPaths = Directory.GetDirectories(directory);
                    foreach (string filePath in filePaths)
                    {
                        FileAttributes attribute = File.GetAttributes(filePath);
                        if ((attribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            File.SetAttributes(filePath, attribute & ~FileAttributes.ReadOnly);
                        }
                        File.Delete(filePath);
                    }
                    foreach (string path in directoryPaths)
                    {
                        // A subdirectory holding the kept directory is not deleted, but its other
                        // contents were already removed by the recursive call. With
                        // "<temp>App12\keep" kept, "img" is deleted while "keep" and its parent
                        // remain.
                        bool notRemoveDirectoryName = RemoveAllContentsInDirectory(path, notRemoveDirectory);
                        if (!notRemoveDirectoryName)
                        {
                            Directory.Delete(path, true);
                        }
                        else
                        {
                            notRemove = true;
                        }
                    }
                }
            }
            catch
            {
            }
            return notRemove;
        }
    }
}
