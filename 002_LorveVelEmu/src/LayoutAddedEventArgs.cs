using System;

namespace LorveVelEmu
{
    /// <summary>
    /// レイアウト追加イベントに関連付けられたデータを格納します。
    /// </summary>
    public class LayoutAddedEventArgs : EventArgs
    {
        /// <summary>
        /// 追加されたレイアウトクラスです。
        /// </summary>
        private DalleTro.Projects.ProjectLayout mLayout;

        /// <summary>
        /// LayoutAddedEventArgs クラスの新しいインスタンスを指定の初期値で初期化します。
        /// </summary>
        /// <param name="layout">追加された ProjectLayout クラス</param>
        public LayoutAddedEventArgs(DalleTro.Projects.ProjectLayout layout)
        {
            // The layout is set only here, so the Layout property stays the same for the whole
            // event.
            mLayout = layout;
        }

        /// <summary>
        /// 追加されたレイアウトクラスを取得します。
        /// </summary>
        public DalleTro.Projects.ProjectLayout Layout
        {
            // Read-only, so handlers cannot replace the layout in the event data.
            get
            {
                return mLayout;
            }
        }
    }
}
