/*
 * Carries the project group a new layout is to be created in. The constructor stores it and
 * nothing can change it afterwards.
 */
using System;

namespace SylaRio.Events
{
    /// <summary>
    /// レイアウト作成要求イベント引数
    /// </summary>
    public class CreateLayoutEventArgs : EventArgs
    {
        private DalleTro.Projects.ProjectGroup mGroup;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CreateLayoutEventArgs(DalleTro.Projects.ProjectGroup group)
        {
            mGroup = group;
        }

        /// <summary>
        /// 作成先のグループ
        /// </summary>
        public DalleTro.Projects.ProjectGroup Group
        {
            get { return mGroup; }
        }
    }
}
