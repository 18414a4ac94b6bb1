/*
 * Carries the parent category under which a new category is to be created. It is stored in the
 * constructor, and a null argument is kept as is.
 */
using System;

namespace SylaRio.Events
{
    /// <summary>
    /// カテゴリ作成要求イベント引数
    /// </summary>
    public class CreateCategoryEventArgs : EventArgs
    {
        private DalleTro.Projects.ProjectCategory mParent;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CreateCategoryEventArgs(DalleTro.Projects.ProjectCategory parent)
        {
            mParent = parent;
        }

        /// <summary>
        /// 親カテゴリ
        /// </summary>
        public DalleTro.Projects.ProjectCategory Parent
        {
            get { return mParent; }
        }
    }
}
