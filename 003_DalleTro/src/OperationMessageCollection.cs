/*
 * Keeps a list of OperationMessage objects with a cancellation flag and per-severity tallies. Code
 * that runs an operation appends messages to the list. It can set Cancel to signal that processing
 * should stop, and callers can ask how many messages are Information, Warning or Error.
 * SetFileInfo stamps a file type and name onto the messages already in the list, so messages added
 * afterwards do not receive it. Every constructor starts with Cancel false, including the one that
 * copies an existing sequence.
 */
using System.Collections.Generic;

namespace DalleTro
{
    /// <summary>
    /// メッセージコレクション
    /// </summary>
    public class OperationMessageCollection : List<OperationMessage>
    {
        /// <summary>
        /// Only the Cancel setter changes this flag; inherited list operations such as Clear or
        /// AddRange leave it as it is.
        /// </summary>
        private bool mCancel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OperationMessageCollection()
            : base()
        {
            mCancel = false;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OperationMessageCollection(IEnumerable<OperationMessage> collection)
            : base(collection)
        {
            mCancel = false;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OperationMessageCollection(int capacity)
            : base(capacity)
        {
            mCancel = false;
        }

        /// <summary>
        /// 処理中断
        /// </summary>
        /// <remarks>
        /// true:中断 false:継続
        /// </remarks>
        public bool Cancel
        {
            get { return mCancel; }
            set { mCancel = value; }
        }

        /// <summary>
        /// Infoメッセージ数
        /// </summary>
        public int InformationCount
        {
            get
            {
                // Each count property scans the whole list on every read, so the cost grows with
                // the number of messages; caching a count would go stale as soon as the list
                // changes.
                int count = 0;
                foreach (OperationMessage message in this)
                {
                    // A message with any severity other than the three tallied here is counted by
                    // none of these properties, so their sum can be less than Count.
                    if (message.Severity == MessageSeverity.Information)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Warningメッセージ数
        /// </summary>
        public int WarningCount
        {
            get
            {
                int count = 0;
                foreach (OperationMessage message in this)
                {
                    if (message.Severity == MessageSeverity.Warning)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Errorメッセージ数
        /// </summary>
        public int ErrorCount
        {
            get
            {
                int count = 0;
                foreach (OperationMessage message in this)
                {
                    if (message.Severity == MessageSeverity.Error)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// ファイル情報を更新する
        /// </summary>
        /// <param name="fileType">ファイルタイプ</param>
        /// <param name="fileName">ファイル名</param>
        public void SetFileInfo(MessageFileTypes fileType, string fileName)
        {
            // Applies the same file type and name to every current message, overwriting whatever
            // file information each message held before.
            foreach (OperationMessage message in this)
            {
                message.SetFileInfo(fileType, fileName);
            }
        }
    }
}
