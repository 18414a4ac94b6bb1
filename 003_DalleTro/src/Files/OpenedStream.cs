using System.IO;

namespace DalleTro.Files
{
    /// <summary>
    /// Class that manages file stream.
    /// </summary>
    public class OpenedStream
    {
        /// <summary>
        /// A member variable that stores RelativePath.
        /// </summary>
        private string mRelativePath;

        /// <summary>
        /// A member variable that stores FilePath.
        /// </summary>
        private string mFilePath;

        /// <summary>
        /// A member variable that stores ReadOnly.
        /// </summary>
        private bool mReadOnly;

        /// <summary>
        /// A member variable that stores the stream.
        /// </summary>
        private Stream mStream;

        /// <summary>
        /// Initialize an object.
        /// </summary>
        /// <param name="relativePath">A relative path from the project folder</param>
        /// <param name="filePath">A path of the file to open a stream</param>
        /// <param name="readOnly">The value that indicates whether to open with ReadOnly or not</param>
        /// <param name="openFile">The value that indicates whether to open the file immediately or not</param>
        public OpenedStream(string relativePath, string filePath, bool readOnly, bool openFile)
        {
            // The file is opened only when openFile is true; otherwise Stream stays null until
            // OpenFile is called.
            mRelativePath = relativePath;
            mFilePath = filePath;
            mReadOnly = readOnly;
            if (openFile)
            {
                OpenFile();
            }
        }

        /// <summary>
        /// Initialize an object.
        /// </summary>
        /// <param name="relativePath">A relative path from the project folder</param>
        /// <param name="stream">A stream</param>
        /// <param name="readOnly">The value that indicates whether to open with ReadOnly or not</param>
        public OpenedStream(string relativePath, Stream stream, bool readOnly)
        {
            mRelativePath = relativePath;
            // An empty file path marks a stream-backed instance, so OpenFile, CloseFile and
            // DeleteFile do nothing for it and the caller keeps ownership of the stream.
            mFilePath = string.Empty;
            mReadOnly = readOnly;
            mStream = stream;
        }

        /// <summary>
        /// Gets RelativePath.
        /// </summary>
        public string RelativePath
        {
            get { return mRelativePath; }
        }

        /// <summary>
        /// Gets FilePath.
        /// </summary>
        public string FilePath
        {
            get { return mFilePath; }
        }

        /// <summary>
        /// Gets or sets ReadOnly.
        /// </summary>
        public bool ReadOnly
        {
            get { return mReadOnly; }
            set { mReadOnly = value; }
        }

        /// <summary>
        /// Gets a stream.
        /// </summary>
        public Stream Stream
        {
            get { return mStream; }
        }

        /// <summary>
        /// Open the file and get a stream.
        /// </summary>
        public void OpenFile()
        {
            // Calling this twice is harmless because an existing stream is kept; an empty path
            // never opens anything.
            if (!string.IsNullOrEmpty(mFilePath) && mStream == null)
            {
                if (mReadOnly)
                {
                    // Read-only mode needs the file to exist, so FileMode.Open throws
                    // FileNotFoundException for a missing file instead of creating it.
                    mStream = new FileStream(mFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                else
                {
                    // Writable mode creates the file when absent; FileShare.Read lets other
                    // readers open it while writers are refused.
                    mStream = new FileStream(mFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
                }
            }
        }

        /// <summary>
        /// Close the file.
        /// </summary>
        public void CloseFile()
        {
            // Streams passed in through the stream constructor are never closed here, because
            // their file path is empty.
            if (!string.IsNullOrEmpty(mFilePath) && mStream != null)
            {
                mStream.Close();
                mStream = null;
            }
        }

        /// <summary>
        /// Delete the file.
        /// </summary>
        public void DeleteFile()
        {
            if (!string.IsNullOrEmpty(mFilePath))
            {
                // The stream is closed first because File.Delete fails while this instance still
                // holds the file open.
                CloseFile();
                if (File.Exists(mFilePath))
                {
                    FileAttributes fileAttribute = File.GetAttributes(mFilePath);
                    // File.Delete throws UnauthorizedAccessException on a read-only file, so the
                    // attribute is cleared before deleting.
                    if ((fileAttribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        File.SetAttributes(mFilePath, fileAttribute & ~FileAttributes.ReadOnly);
                    }
                    File.Delete(mFilePath);
                }
            }
        }
    }
}
