/*
 * Keeps a working copy of a parameter file and tells whether it has been written since, by
 * recording the file's UTC last-write time when the object is made and comparing the current time
 * against it in IsChanged. The copy comes from a plain file path or from a path inside a
 * ProjectArchive, or an existing file is adopted with an optional known time.
 */
using System;
using System.IO;

namespace DalleTro.Files
{
    /// <summary>
    /// 実行時のテンポラリファイル
    /// create: 2011/08/05
    /// </summary>
    public class TemporaryExpandedParameterFile : IDisposable
    {
        /// <summary>
        /// 元のファイルパスからテンポラリファイルを作る。
        /// </summary>
        /// <param name="sourcePath">もとになるパラメータファイルパス</param>
        /// <param name="tempFileName">テンポラリファイル名</param>
        public TemporaryExpandedParameterFile(string sourcePath, string tempFileName)
        {
            mFileName = tempFileName;
            // Overwrite is true, so a temp file of the same name is replaced instead of raising an
            // error.
            File.Copy(sourcePath, mFileName, true);
            FileInfo fi = new FileInfo(mFileName);
            // The baseline is read after the copy, so the copy's own write does not count as a
            // change.
            mCreationTime = fi.LastWriteTimeUtc;
        }

        /// <summary>
        /// プロジェクトアーカイブからテンポラリファイルを作る。
        /// </summary>
        /// <param name="projectArchive">プロジェクトアーカイブ</param>
        /// <param name="basePath">アーカイブ上でのパス</param>
        /// <param name="tempFileName">テンポラリファイル名</param>
        public TemporaryExpandedParameterFile(ProjectArchive projectArchive, string basePath, string tempFileName)
        {
            mFileName = tempFileName;
            // A leftover temp file is removed before the archive copies into that name.
            if (File.Exists(mFileName)) File.Delete(mFileName);
            projectArchive.CopyFileTo(basePath, mFileName);
            FileInfo fi = new FileInfo(mFileName);
            mCreationTime = fi.LastWriteTimeUtc;
        }

        /// <summary>
        /// 既に有るテンポラリファイルから情報を作る。
        /// </summary>
        /// <param name="tempPath">テンポラリファイルパス</param>
        /// <param name="creationTime">作成時刻（null の場合はファイルの更新時刻）</param>
        public TemporaryExpandedParameterFile(string tempPath, DateTime? creationTime)
        {
            mFileName = tempPath;
            // A supplied time becomes the baseline instead of the file's own last-write time.
            if (creationTime != null) mCreationTime = (DateTime)creationTime;
            else
            {
                FileInfo fi = new FileInfo(mFileName);
                mCreationTime = fi.LastWriteTimeUtc;
            }
        }

        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName
        {
            get { return mFileName; }
        }

        /// <summary>
        /// 変更されているかどうか
        /// </summary>
        public bool IsChanged
        {
            get
            {
                FileInfo fi = new FileInfo(mFileName);
                // Any difference, earlier or later, counts as changed; both sides are UTC, so
                // time-zone shifts do not affect it.
                bool bRet = fi.LastWriteTimeUtc != mCreationTime;
                return bRet;
            }
        }

        ~TemporaryExpandedParameterFile()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the first call sets the flag; later calls return at once.
            if (mDisposed) return;
            mDisposed = true;
        }

        private string mFileName;
        private DateTime mCreationTime;
        private bool mDisposed;
    }
}
