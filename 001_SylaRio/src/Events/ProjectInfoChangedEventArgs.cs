/*
 * Event data carrying the project object that changed. It is typed as ProjectBase, so any subclass
 * can be passed. The value is set once in the constructor and exposed read-only; a null argument
 * is kept as null.
 */
using System;
using DalleTro.Projects;


namespace SylaRio.Events
{
    /// <summary>
    /// プロジェクト情報が変更された
    /// </summary>
    public class ProjectInfoChangedEventArgs : EventArgs
    {
        private ProjectBase mChangedObject = null;

        /// <summary>
        /// コンストラクタ(プロジェクトレイアウト変更)
        /// </summary>
        public ProjectInfoChangedEventArgs(ProjectBase changedObject)
        {
            mChangedObject = changedObject;
        }

        /// <summary>
        /// レイアウトオブジェクト
        /// </summary>
        public ProjectBase ChangedObject
        {
            get { return mChangedObject; }
        }
    }
}
