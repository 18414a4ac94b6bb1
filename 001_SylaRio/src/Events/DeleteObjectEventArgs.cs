/*
 * Carries a delete request in one of two forms, chosen by constructor: a list of objects, or a
 * project-view folder type. Each constructor leaves the other field at its default.
 */
using System;
using System.Collections.Generic;

namespace SylaRio.Events
{
    /// <summary>
    /// 削除要求イベント引数
    /// </summary>
    public class DeleteObjectEventArgs : EventArgs
    {
        private IList<object> mDeleteObjects;
        private SylaRio.ProjectViews.ProjectViewFolderTypes mFolderType;

        /// <summary>
        /// コンストラクタ（オブジェクト）
        /// </summary>
        public DeleteObjectEventArgs(IList<object> deleteObjects)
        {
            // With this constructor FolderType keeps its enum default, the value 0, so handlers
            // should test DeleteObjects for null to tell the two forms apart.
            mDeleteObjects = deleteObjects;
        }

        /// <summary>
        /// コンストラクタ（フォルダ）
        /// </summary>
        public DeleteObjectEventArgs(SylaRio.ProjectViews.ProjectViewFolderTypes folderType)
        {
            mFolderType = folderType;
        }

        /// <summary>
        /// 削除するオブジェクト (フォルダ指定のときは null)
        /// </summary>
        public IList<object> DeleteObjects
        {
            get { return mDeleteObjects; }
        }

        /// <summary>
        /// 削除するフォルダの種類
        /// </summary>
        public SylaRio.ProjectViews.ProjectViewFolderTypes FolderType
        {
            get { return mFolderType; }
        }
    }
}
