using System;
using System.Collections.Generic;

namespace SylaRio.Events
{
    /// <summary>
    /// コピー要求イベント引数
    /// </summary>
    public class CopyObjectEventArgs : EventArgs
    {
        private IList<object> mCopyObjects;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CopyObjectEventArgs(IList<object> copyObjects)
        {
            // Keeps the caller's list reference rather than a copy, so later changes to that list
            // show through CopyObjects.
            mCopyObjects = copyObjects;
        }

        /// <summary>
        /// コピーするオブジェクト
        /// </summary>
        public IList<object> CopyObjects
        {
            get { return mCopyObjects; }
        }
    }
}
