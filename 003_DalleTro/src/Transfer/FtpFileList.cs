/*
 * Parses the text of an FTP directory listing into FtpFileListRecord objects and exposes them as a
 * list. The constructor splits the text into lines and settles the listing style from the first
 * line that FtpFileListRecord.AnalyzeStyle recognises. Every following line is then parsed with
 * that style. The list reports itself as read-only, and Add, Insert, RemoveAt and the indexer
 * setter throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DalleTro.Transfer
{
    public class FtpFileList : IList<FtpFileListRecord>
    {
        #region data members.
        private string mFileListString;
        private List<FtpFileListRecord> mRecords;
        #endregion

        #region public methods.
        #region constructors.
        public FtpFileList(string fileListString)
        {
            this.mFileListString = fileListString;

            // Splitting on Environment.NewLine drops blank lines. On Windows that separator is
            // "\r\n", so lines ending in a bare "\n" stay joined in one entry.
            string[] fileInfoList = fileListString.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            FtpFileListStyle style = FtpFileListStyle.Unknown;

            mRecords = new List<FtpFileListRecord>();

            foreach (string fileInfo in fileInfoList)
            {
                // Lines before the first one with a recognised style are discarded. Once a style
                // is found, it is kept for all later lines without checking them again.
                if (style == FtpFileListStyle.Unknown)
                {
                    style = FtpFileListRecord.AnalyzeStyle(fileInfo);
                }
                if (style != FtpFileListStyle.Unknown)
                {
                    FtpFileListRecord record = new FtpFileListRecord(fileInfo, style);

                    this.mRecords.Add(record);
                }
            }
        }
        #endregion

        #region IList<FtpFileListRecord> メンバ
        public IEnumerator<FtpFileListRecord> GetEnumerator()
        {
            return (IEnumerator<FtpFileListRecord>)this.mRecords.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (System.Collections.IEnumerator)this.mRecords.GetEnumerator();
        }
        public int Count
        {
            get
            {
                return this.mRecords.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        public void Add(FtpFileListRecord item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool Contains(FtpFileListRecord item)
        {
            // Lookups use the default equality of FtpFileListRecord over the parsed records.
            bool result = this.mRecords.Contains(item);

            return result;
        }

        public void CopyTo(FtpFileListRecord[] array, int arrayIndex)
        {
            this.mRecords.CopyTo(array, arrayIndex);
        }

        public bool Remove(FtpFileListRecord item)
        {
            bool result = this.mRecords.Remove(item);

            return result;
        }

        public FtpFileListRecord this[int index]
        {
            get
            {
                // Index order follows the order of the lines in the listing, not counting
                // discarded lines.
                return this.mRecords[index];
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public int IndexOf(FtpFileListRecord item)
        {
            int result = this.mRecords.IndexOf(item);

            return result;
        }

        public void Insert(int index, FtpFileListRecord item)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }
        #endregion
        #endregion
    }
}
