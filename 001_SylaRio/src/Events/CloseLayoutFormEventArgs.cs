/*
 * Carries the project layout whose design window is to be closed. The reference is stored once in
 * the constructor and only read afterwards.
 */
using System;

namespace SylaRio.Events
{
    /// <summary>
    /// レイアウト設計画面を閉じる要求イベント引数
    /// </summary>
    public class CloseLayoutFormEventArgs : EventArgs
    {
        private DalleTro.Projects.ProjectLayout mProjectLayout;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CloseLayoutFormEventArgs(DalleTro.Projects.ProjectLayout projectLayout)
        {
            mProjectLayout = projectLayout;
        }

        /// <summary>
        /// 閉じるレイアウト
        /// </summary>
        public DalleTro.Projects.ProjectLayout ProjectLayout
        {
            get { return mProjectLayout; }
        }
    }
}
