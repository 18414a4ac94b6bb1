/*
 * Carries a request to add an existing item: the project-view folder type to add into and the
 * object to add. Both values are fixed in the constructor and exposed read-only.
 */
using System;

namespace SylaRio.Events
{
    /// <summary>
    /// 既存ファイル追加要求イベント引数
    /// </summary>
    public class AddObjectEventArgs : EventArgs
    {
        private SylaRio.ProjectViews.ProjectViewFolderTypes mFolderType;
        /// <summary>
        /// Typed as object, so a handler must cast it to the type it expects for the given folder
        /// type.
        /// </summary>
        private object mObjectToAdd;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AddObjectEventArgs(SylaRio.ProjectViews.ProjectViewFolderTypes folderType, object objectToAdd)
        {
            mFolderType = folderType;
            mObjectToAdd = objectToAdd;
        }

        /// <summary>
        /// 追加先フォルダの種類
        /// </summary>
        public SylaRio.ProjectViews.ProjectViewFolderTypes FolderType
        {
            get { return mFolderType; }
        }

        /// <summary>
        /// 追加先オブジェクト
        /// </summary>
        public object ObjectToAdd
        {
            get { return mObjectToAdd; }
        }
    }
}
