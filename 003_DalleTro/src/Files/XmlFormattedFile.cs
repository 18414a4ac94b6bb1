/*
 * Base for documents stored as XML text inside a ProjectArchive. Subclasses supply WriteFile and
 * WriteBackupFile, and this class decides where that text goes. An instance is bound to an archive
 * entry through RelativePath. Save rewrites that entry, SaveAs writes another entry and may
 * rebind, SaveBackup and SaveBackupAs write the backup form into a given archive, and GetData
 * renders the normal text into bytes. After each archive write the entry is closed and reopened
 * with OpenFile(path, false). Close and Dispose release the bound entry and any attached Stream.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// XML形式のファイルを定義するためのスーパークラス。
    /// スーパークラスのXmlFormattedFileと、サブクラス両方に[Serializable]属性付与が必要
    /// </summary>
    [Serializable]
    public abstract class XmlFormattedFile : MarshalByRefObject, ICloneable, IDisposable
    {
        /// <summary>
        /// プロジェクトアーカイブ
        /// </summary>
        [NonSerialized]
        private ProjectArchive mProjectArchive;
        /// <summary>
        /// ストリーム(Stream)
        /// </summary>
        [NonSerialized]
        private Stream mStream;
        /// <summary>
        /// 相対パス(Relative path)
        /// </summary>
        [NonSerialized]
        private string mRelativePath;

        /// <summary>
        /// Free the resource object
        /// </summary>
        [NonSerialized]
        private bool mDisposed;

        #region Abstract, prtedted method
        /// <summary>
        /// ファイル(file)の書き込み
        /// </summary>
        /// <param name="writer">ライター(writer)</param>
        protected abstract void WriteFile(TextWriter writer);

        /// <summary>
        /// ファイル(file)のバックアップ書き込み
        /// </summary>
        /// <param name="writer">ライター(writer)</param>
        protected abstract void WriteBackupFile(TextWriter writer);
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="projectArchive">プロジェクトアーカイブ</param>
        protected XmlFormattedFile(ProjectArchive projectArchive)
        {
            // An empty RelativePath means the instance is not bound to an entry. In that state
            // Save and SaveBackup throw FileNotOpenedException, and Close leaves the archive
            // alone.
            this.mProjectArchive = projectArchive;
            this.mRelativePath = string.Empty;
        }
        #endregion

        #region Destructor, Implementation of the Dispose method
        /// <summary>
        /// The finalizer passes false, so Close, which touches the archive and the Stream, is not
        /// run during finalization. It only marks the object disposed.
        /// </summary>
        ~XmlFormattedFile()
        {
            Dispose(false);
        }

        /// <summary>
        /// Implementation of the Clone methed
        /// </summary>
        /// <returns>複製したオブジェクト</returns>
        public virtual object Clone()
        {
            // MemberwiseClone copies references, so the clone shares the ProjectArchive and any
            // reference fields of the subclass. Stream, path and disposed flag are reset so that
            // the clone starts unbound and cannot close the source's entry or stream.
            XmlFormattedFile myObject = (XmlFormattedFile)this.MemberwiseClone();

            myObject.mStream = null;
            myObject.mRelativePath = string.Empty;
            myObject.mDisposed = false;

            return myObject;
        }

        /// <summary>
        /// Free the resource object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer is suppressed, so Dispose(false) does not
            // run again later.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Public property
        /// <summary>
        /// Project archive
        /// </summary>
        [XmlIgnore]
        public ProjectArchive ProjectArchive
        {
            get { return mProjectArchive; }
            set { mProjectArchive = value; }
        }
        /// <summary>
        /// Stream
        /// </summary>
        [XmlIgnore]
        public Stream Stream
        {
            get { return mStream; }
            set { mStream = value; }
        }
        /// <summary>
        /// 相対パス(Relative path)
        /// </summary>
        [XmlIgnore]
        public string RelativePath
        {
            get { return this.mRelativePath; }
            // The internal setter means only this assembly can bind an instance to an archive
            // entry.
            internal set { this.mRelativePath = value; }
        }
        #endregion

        #region Dispose method
        /// <summary>
        /// Implementation of the interface IDisposable
        /// </summary>
        /// <param name="disposing">Release manged resources and unmanaged resources</param>
        protected virtual void Dispose(bool disposing)
        {
            // Close runs at most once, and only on the first Dispose(true). The flag is set on
            // every path, so later calls from either Dispose or the finalizer do nothing.
            if (!mDisposed)
            {
                if (disposing)
                {
                    Close();
                }
            }

            mDisposed = true;
        }
        #endregion

        #region Operating method
        /// <summary>
        /// ファイルを閉じる。
        /// </summary>
        public void Close()
        {
            // The archive entry is released first. Then the attached Stream is disposed and
            // cleared, so a second Close skips the Stream and only repeats CloseFile when a path
            // is bound.
            if ( !string.IsNullOrEmpty(mRelativePath) )
            {
                mProjectArchive.CloseFile(mRelativePath);
            }

            if (this.mStream != null)
            {
                this.mStream.Dispose();
                this.mStream = null;
            }
        }
        /// <summary>
        /// 上書き保存
        /// </summary>
        /// <exception cref="FileNotOpenedException"/>
        public virtual void Save()
        {
            // Save needs a bound path and an entry the archive indexer can still return. A null
            // result becomes FileNotOpenedException, and any exception from the indexer is wrapped
            // in one.
            if ( string.IsNullOrEmpty(mRelativePath) )
            {
                throw new FileNotOpenedException();
            }

            Stream stream;
            try
            {
                stream = mProjectArchive[mRelativePath];
            }
            catch (Exception e)
            {
                throw new FileNotOpenedException(e);
            }

            if (stream == null)
            {
                throw new FileNotOpenedException();
            }

            // The entry is closed before CreateFile recreates it. Disposing the StreamWriter also
            // disposes newStream, and then the entry is closed and reopened so the archive holds
            // it again.
            mProjectArchive.CloseFile(mRelativePath);
            Stream newStream = mProjectArchive.CreateFile(mRelativePath);

            using (TextWriter writer = new StreamWriter(newStream))
            {
                WriteFile(writer);
            }

            mProjectArchive.CloseFile(mRelativePath);
            mProjectArchive.OpenFile(mRelativePath, false);
        }
        /// <summary>
        /// 別名保存
        /// </summary>
        /// <param name="relativePath">相対パス</param>
        /// <param name="isChangeRelativePath">相対パスの変更の有無</param>
        public void SaveAs(string relativePath, bool isChangeRelativePath)
        {
            // The currently bound entry is closed first. The target is then removed and recreated,
            // so an existing entry at relativePath is replaced.
            if (!string.IsNullOrEmpty(mRelativePath) )
            {
                mProjectArchive.CloseFile(mRelativePath);
            }

            mProjectArchive.RemoveFile(relativePath);
            Stream stream = mProjectArchive.CreateFile(relativePath);
            using (TextWriter writer = new StreamWriter(stream))
            {
                WriteFile(writer);
            }
            // When isChangeRelativePath is false the instance stays bound to its old path, which
            // is reopened below. An unbound instance that is not rebound ends with nothing
            // reopened.
            if (isChangeRelativePath)
            {
                mRelativePath = relativePath;
            }

            if (!string.IsNullOrEmpty(mRelativePath))   // ハンドル保持のため、再記入
            {
                mProjectArchive.CloseFile(mRelativePath);
                mProjectArchive.OpenFile(mRelativePath, false);
            }
        }
        /// <summary>
        /// バックアップファイル保存
        /// </summary>
        /// <param name="projectArchive">プロジェクトアーカイブ</param>
        /// <exception cref="FileNotOpenedException"/>
        public void SaveBackup(ProjectArchive projectArchive)
        {
            // Writes into the given archive, not the bound one, under the bound relative path.
            // Unlike Save, no existing entry is checked or closed first.
            if (string.IsNullOrEmpty(mRelativePath))
            {
                throw new FileNotOpenedException();
            }

            Stream newStream = projectArchive.CreateFile(mRelativePath);

            using (TextWriter writer = new StreamWriter(newStream))
            {
                WriteBackupFile(writer);
            }

            projectArchive.CloseFile(mRelativePath);
            projectArchive.OpenFile(mRelativePath, false);
        }
        /// <summary>
        /// バックアップファイルを別名保存
        /// </summary>
        /// <param name="projectArchive">プロジェクトアーカイブ</param>
        /// <param name="relativePath">相対パス</param>
        public void SaveBackupAs(ProjectArchive projectArchive, string relativePath)
        {
            // Access and I/O errors are caught, so the method returns normally when the backup
            // cannot be written. Any other exception type still propagates.
            try
            {

                Stream stream = projectArchive.CreateFile(relativePath);
                using (TextWriter writer = new StreamWriter(stream))
                {
                    WriteBackupFile(writer);
                }

                projectArchive.CloseFile(relativePath);
                projectArchive.OpenFile(relativePath, false);
            }
            catch (UnauthorizedAccessException) { /* Continue on error */ }
            catch (System.IO.IOException) { /* Continue on error */}
        }

        /// <summary>
        /// XmlFormattedfileの内容をバイト配列で取得
        /// </summary>
        /// <returns>ファイル内容のバイト配列</returns>
        public byte[] GetData()
        {
            byte[] bytes;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using  ( TextWriter writer = new StreamWriter(memoryStream) )
                {
                    WriteFile(writer);
                    // Flush moves the buffered text into the MemoryStream before ToArray reads it;
                    // without it the array could be empty or cut short. The same
                    // StreamWriter(Stream) constructor is used as in the save methods, so the
                    // bytes use the same default encoding.
                    writer.Flush();
                    bytes = memoryStream.ToArray();
                }
            }
            return bytes;
        }
        #endregion
    }
}
