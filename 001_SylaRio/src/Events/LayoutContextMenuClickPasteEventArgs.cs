/*
 * Carries the project layout that a paste from the layout's context menu should go into. It is set
 * only in the constructor.
 */
using System;

namespace SylaRio.Events
{
    /// <summary>
    /// レイアウトへの貼り付け要求イベント引数
    /// </summary>
    public class LayoutContextMenuClickPasteEventArgs : EventArgs
    {
        private DalleTro.Projects.ProjectLayout mProjectLayout;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LayoutContextMenuClickPasteEventArgs(DalleTro.Projects.ProjectLayout projectLayout)
        {
            mProjectLayout = projectLayout;
        }

        /// <summary>
        /// 貼り付け先のレイアウト
        /// </summary>
        public DalleTro.Projects.ProjectLayout ProjectLayout
        {
            get { return mProjectLayout; }
        }
    }
}
