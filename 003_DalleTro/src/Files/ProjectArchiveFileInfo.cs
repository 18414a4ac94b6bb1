using System;
using System.IO;
using Util.Zip;

namespace DalleTro.Files
{
    /// <summary>
    /// Class that collects member variables required for FromProject.
    /// </summary>
    public class ProjectArchiveFileInfo
    {
        /// <summary>
        /// A member variable that stores the last update date and time.
        /// </summary>
        private DateTime mLastModified;

        /// <summary>
        /// A member variable that stores the file length.
        /// </summary>
        private long mLength;

        /// <summary>
        /// A member variable that stores IsReadOnly.
        /// </summary>
        private bool mIsReadOnly;

        /// <summary>
        /// Initialize an object.
        /// </summary>
        /// <param name="filePath">file path</param>
        /// <param name="openedStream">Opened stream(If it is null, get it from the file path.)</param>
        public ProjectArchiveFileInfo(string filePath, Stream openedStream)
        {
            // FileInfo does not throw for a missing file, but Length then throws
            // FileNotFoundException when no stream is given.
            var fileInfo = new FileInfo(filePath);
            mLastModified = fileInfo.LastWriteTime;
            if (openedStream == null)
            {
                mLength = fileInfo.Length;
            }
            else
            {
                // An open stream takes precedence because its length can differ from the size
                // saved on disk.
                mLength = openedStream.Length;
            }
            mIsReadOnly = (fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
        }

        /// <summary>
        /// Initialize an object.
        /// </summary>
        /// <param name="archivePath">archive file path</param>
        /// <param name="openedStream">Opened stream(If it is null, get it from the zip entry.)</param>
        /// <param name="zipEntry">zip entry</param>
        public ProjectArchiveFileInfo(string archivePath, Stream openedStream, ZipEntry zipEntry)
        {
            // The archive path is not used; time, size and read-only state come from the zip
            // entry.
            mLastModified = zipEntry.Time;
            if (openedStream == null)
            {
                mLength = zipEntry.Size;
            }
            else
            {
                mLength = openedStream.Length;
            }
            mIsReadOnly = ProjectArchive.IsZipEntryReadOnly(zipEntry);
        }

        /// <summary>
        /// Gets the last update date and time.
        /// </summary>
        public DateTime LastModified
        {
            get { return mLastModified; }
        }

        /// <summary>
        /// Gets the last updated date and time of the standard time.
        /// </summary>
        public DateTime LastModifiedUtc
        {
            get
            {
                // ToUniversalTime treats an Unspecified kind as local time, so entry times without
                // a kind are converted as if local.
                var modifiedUtc = mLastModified.ToUniversalTime();
                return modifiedUtc;
            }
        }

        /// <summary>
        /// Gets the file length.
        /// </summary>
        public long Length
        {
            get { return mLength; }
        }

        /// <summary>
        /// Gets IsReadOnly.
        /// </summary>
        public bool IsReadOnly
        {
            get { return mIsReadOnly; }
        }

        /// <summary>
        /// Check whether the date and length are the same as this file or not.
        /// </summary>
        /// <param name="dateTime">Date to check</param>
        /// <param name="errorSecond">Error seconds</param>
        /// <param name="length">Length to be checked</param>
        /// <returns>Whether it is the same date or not</returns>
        public bool IsTheSame(DateTime dateTime, double errorSecond, long length)
        {
            DateTime dateTimeUtc;
            // Utc and Unspecified values are used as they are; only Local values are converted
            // before comparing.
            if(dateTime.Kind == DateTimeKind.Local)
            {
                dateTimeUtc = dateTime.ToUniversalTime();
            }
            else
            {
                dateTimeUtc = dateTime;
            }
            var span = dateTimeUtc - LastModifiedUtc;
            // Both conditions must hold. For example, a time 1.5 seconds off with errorSecond 2
            // and the same length counts as the same; a difference of one byte never does.
            var isTheSame = Math.Abs(span.TotalSeconds) <= errorSecond && length == mLength;
            return isTheSame;
        }
    }
}
