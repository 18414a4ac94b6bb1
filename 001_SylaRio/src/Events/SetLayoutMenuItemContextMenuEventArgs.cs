/*
 * Carries what is needed to fill in the context menu for a layout element: the item or group, the
 * menu strip to set up, and the cancel arguments. Each constructor sets only one of the two
 * element fields. The menu strip and cancel arguments are the caller's own instances, so changes a
 * handler makes to them act on the caller's menu.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SylaRio.Events
{
    /// <summary>
    /// 要素項目コンテキストメニュー設定要求イベント引数
    /// </summary>
    public class SetLayoutMenuItemContextMenuEventArgs : EventArgs
    {
        private DalleTro.Elements.LayoutItem mLayoutItem;
        private ContextMenuStrip mContextMenuStrip;
        private CancelEventArgs mCancelEventArgs;
        private DalleTro.Elements.LayoutGroup mLayoutGroup;

        /// <summary>
        /// コンストラクタ（項目）
        /// </summary>
        public SetLayoutMenuItemContextMenuEventArgs(DalleTro.Elements.LayoutItem layoutItem, ContextMenuStrip contextMenuStrip, CancelEventArgs cancelEventArgs)
        {
            mLayoutItem = layoutItem;
            mContextMenuStrip = contextMenuStrip;
            // The CancelEventArgs reference is shared with the raiser, so a handler setting its
            // Cancel property affects the caller's decision on whether to open the menu.
            mCancelEventArgs = cancelEventArgs;
        }

        /// <summary>
        /// コンストラクタ（グループ）
        /// </summary>
        public SetLayoutMenuItemContextMenuEventArgs(DalleTro.Elements.LayoutGroup layoutGroup, ContextMenuStrip contextMenuStrip, CancelEventArgs cancelEventArgs)
        {
            // LayoutItem remains null with this constructor; handlers check which element property
            // is non-null.
            mLayoutGroup = layoutGroup;
            mContextMenuStrip = contextMenuStrip;
            mCancelEventArgs = cancelEventArgs;
        }

        /// <summary>
        /// 要素項目（項目）
        /// </summary>
        public DalleTro.Elements.LayoutItem LayoutItem
        {
            get { return mLayoutItem; }
        }

        /// <summary>
        /// 要素項目（グループ）
        /// </summary>
        public DalleTro.Elements.LayoutGroup LayoutGroup
        {
            get { return mLayoutGroup; }
        }

        /// <summary>
        /// 設定するコンテキストメニュー
        /// </summary>
        public ContextMenuStrip ContextMenuStrip
        {
            get { return mContextMenuStrip; }
        }

        /// <summary>
        /// メニューを開くかどうか
        /// </summary>
        public CancelEventArgs CancelEventArgs
        {
            get { return mCancelEventArgs; }
        }
    }
}
