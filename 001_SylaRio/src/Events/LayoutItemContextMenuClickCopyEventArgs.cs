/*
 * Event data for the copy command on a layout element's context menu. It carries either a single
 * LayoutItem or a LayoutGroup, fixed at construction and read-only afterwards. Each constructor
 * fills exactly one of the two fields.
 */
using System;
using System.Windows.Forms;
using DalleTro.Elements;

namespace SylaRio.Events
{
    /// <summary>
    /// 要素項目コンテキストメニューコピークリックイベント引数
    /// </summary>
    public class LayoutItemContextMenuClickCopyEventArgs : EventArgs
    {
        // 要素項目（項目）
        private LayoutItem mLayoutItem;
        // 要素項目（グループ）
        private LayoutGroup mLayoutGroup;

        /// <summary>
        /// コンストラクタ（項目）
        /// </summary>
        /// <param name="layoutItem"></param>
        public LayoutItemContextMenuClickCopyEventArgs(LayoutItem layoutItem)
        {
            // The group field stays null here, and the item field stays null in the other
            // constructor, so a receiver can tell what was copied by which property is non-null.
            mLayoutItem = layoutItem;
        }

        /// <summary>
        /// コンストラクタ（グループ）
        /// </summary>
        /// <param name="layoutGroup"></param>
        public LayoutItemContextMenuClickCopyEventArgs(LayoutGroup layoutGroup)
        {
            mLayoutGroup = layoutGroup;
        }

        /// <summary>
        /// 要素項目（項目）
        /// </summary>
        public LayoutItem LayoutItem
        {
            get { return mLayoutItem; }
        }

        /// <summary>
        /// 要素項目（グループ）
        /// </summary>
        public LayoutGroup LayoutGroup
        {
            get { return mLayoutGroup; }
        }


    }
}
