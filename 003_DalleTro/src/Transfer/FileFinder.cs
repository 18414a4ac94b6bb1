/*
 * Looks up file metadata through the Win32 FindFirstFile and FindNextFile calls and caches the
 * results per instance. GetFileInfo scans the file's directory once, storing every non-directory
 * entry in a dictionary keyed by upper-cased full path, then answers from that dictionary. Later
 * calls for the same directory reuse the cache, so changes made on disk after the first scan are
 * not seen. FileInfo wraps one raw find record and turns its split 32-bit fields into a size and
 * DateTime values.
 */
namespace DalleTro.Transfer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;

    public class FileFinder
    {
        /// <summary>
        /// This bit in dwFileAttributes marks an entry as a directory; entries with it set are left
        /// out of the cache.
        /// </summary>
        public const int FILE_ATTRIBUTE_DIRECTORY = 0x00000010;

        private IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        /// <summary>
        /// Holds the upper-cased directory paths already scanned; a directory in this list is never
        /// scanned again by this instance.
        /// </summary>
        private List<string> mFoundDirectories;

        /// <summary>
        /// Keys are upper-cased full paths, so lookups ignore case: C:\Data\a.txt and c:\data\A.TXT
        /// share the key C:\DATA\A.TXT.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, FileInfo> mFoundFiles;

        /// <summary>
        /// Managed mirror of the Win32 find record, filled in place by FindFirstFile and
        /// FindNextFile; CharSet.Auto lets the marshaller pick the string encoding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class WIN32_FIND_DATA
        {
            public uint dwFileAttributes;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public int dwReserved0;
            public int dwReserved1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
            // not using this
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string cAlternateFileName;

            public WIN32_FIND_DATA()
            {
            }
        }

        /// <summary>
        /// Holds the directory name and one find record; each property computes its value from that
        /// record on every read.
        /// </summary>
        public class FileInfo
        {
            private string mDirectoryName;
            private WIN32_FIND_DATA mFindData;

            public FileInfo(string directoryName, WIN32_FIND_DATA findData)
            {
                this.mDirectoryName = directoryName;
                this.mFindData = findData;
            }

            public string FullName
            {
                get
                {
                    string result = Path.Combine(this.mDirectoryName, this.mFindData.cFileName);
                    return result;
                }
            }

            public long Length
            {
                get
                {
                    ulong fileSizeLow = this.mFindData.nFileSizeLow;
                    ulong fileSizeHigh = this.mFindData.nFileSizeHigh;
                    // The size arrives as two 32-bit halves; for example, high 1 and low 5 give
                    // 4294967301 bytes.
                    long result = (long)fileSizeLow | ((long)fileSizeHigh << 32);
                    return result;
                }
            }

            public DateTime CreationTime
            {
                get
                {
                    // FILETIME halves are signed ints, so each is cast to uint first; otherwise a
                    // low half such as -1 would sign-extend over the high half.
                    ulong creationTimeLow = (uint)this.mFindData.ftCreationTime.dwLowDateTime;
                    ulong creationTimeHigh = (uint)this.mFindData.ftCreationTime.dwHighDateTime;
                    long fileTime = (long)creationTimeLow | ((long)creationTimeHigh << 32);
                    // FromFileTime returns local time; the Utc properties convert that result back
                    // to UTC.
                    DateTime dateTime = DateTime.FromFileTime(fileTime);
                    return dateTime;
                }
            }

            public DateTime CreationTimeUtc
            {
                get
                {
                    DateTime dateTime = this.CreationTime.ToUniversalTime();
                    return dateTime;
                }
            }

            public DateTime LastAccessTime
            {
                get
                {
                    ulong lastAccessTimeLow = (uint)this.mFindData.ftLastAccessTime.dwLowDateTime;
                    ulong lastAccessTimeHigh = (uint)this.mFindData.ftLastAccessTime.dwHighDateTime;
                    long fileTime = (long)lastAccessTimeLow | ((long)lastAccessTimeHigh << 32);
                    DateTime dateTime = DateTime.FromFileTime(fileTime);
                    return dateTime;
                }
            }

            public DateTime LastAccessTimeUtc
            {
                get
                {
                    DateTime dateTime = this.LastAccessTime.ToUniversalTime();
                    return dateTime;
                }
            }

            public DateTime LastWriteTime
            {
                get
                {
                    ulong lastWriteTimeLow = (uint)this.mFindData.ftLastWriteTime.dwLowDateTime;
                    ulong lastWriteTimeHigh = (uint)this.mFindData.ftLastWriteTime.dwHighDateTime;
                    long fileTime = (long)lastWriteTimeLow | ((long)lastWriteTimeHigh << 32);
                    DateTime dateTime = DateTime.FromFileTime(fileTime);
                    return dateTime;
                }
            }

            public DateTime LastWriteTimeUtc
            {
                get
                {
                    DateTime dateTime = this.LastWriteTime.ToUniversalTime();
                    return dateTime;
                }
            }
        }

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        protected static extern IntPtr FindFirstFile(
            string lpFileName,
            [In] [Out] WIN32_FIND_DATA lpFindFileData);

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        protected static extern bool FindNextFile(
            IntPtr hFindFile,
            [In] [Out] WIN32_FIND_DATA lpFindFileData);

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        protected static extern bool FindClose(
            IntPtr hFindFile);

        public FileFinder()
        {

            this.mFoundDirectories = new List<string>();
            this.mFoundFiles = new System.Collections.Generic.Dictionary<string, FileInfo>();
        }

        public FileInfo GetFileInfo(string fileName)
        {
            FileInfo result;

            // The file's directory is scanned first unless it has already been scanned; only then
            // is the dictionary asked.
            string directory = Path.GetDirectoryName(fileName);
            this.FindFile(directory);

            string key = fileName.ToUpperInvariant();
            bool exists = this.mFoundFiles.ContainsKey(key);
            if (exists)
            {
                result = this.mFoundFiles[key];
            }
            else
            {
                // The result is null when the file is absent from the directory, when the name is
                // a directory, or when the directory could not be scanned.
                result = null;
            }
            return result;
        }

        private int FindFile(string directory)
        {
            int count = 0; // 検出ファイル数
            // Combining with * and taking the directory back gives the key form: C:\Data becomes
            // C:\Data\* and then C:\Data, which is cached as C:\DATA.
            string searchPath = Path.Combine(directory, "*");
            string directoryName = Path.GetDirectoryName(searchPath);
            string key = directoryName.ToUpperInvariant();
            bool found = this.mFoundDirectories.Contains(key);
            if (found)
            {
                return 0;
            }
            else
            {
                // The directory is marked as scanned before the search runs, so a directory that
                // fails to open is not retried.
                this.mFoundDirectories.Add(key);
            }

            var findData = new WIN32_FIND_DATA();
            // The first matching entry is written into findData; an invalid handle means nothing
            // could be enumerated and there is no handle to close.
            IntPtr findHandle = FindFirstFile(searchPath, findData);
            if (findHandle == this.INVALID_HANDLE_VALUE)
            {
                return 0;
            }

            try
            {
                bool found1 = true;
                while (found1)
                {
                    // Entries with the directory bit set, such as . and .., are not stored.
                    bool directoryFound = (findData.dwFileAttributes & FILE_ATTRIBUTE_DIRECTORY) == FILE_ATTRIBUTE_DIRECTORY;
                    if (!directoryFound) // ファイルならば
                    {
                        var fileInfo = new FileInfo(directoryName, findData);
                        string key1 = fileInfo.FullName.ToUpperInvariant();
                        // Indexer assignment is used rather than Add, so a repeated key overwrites
                        // the entry instead of throwing.
                        this.mFoundFiles[key1] = fileInfo;
                        count++;
                    }
                    // A fresh record is needed for each step because each stored FileInfo keeps a
                    // reference to the record it was built from; reusing one record would change
                    // every earlier entry.
                    findData = new WIN32_FIND_DATA();
                    found1 = FindNextFile(findHandle, findData);
                }
            }
            finally
            {
                // The handle is closed even if an exception interrupts the loop.
                FindClose(findHandle);
            }
            return count;
        }
    }
}
