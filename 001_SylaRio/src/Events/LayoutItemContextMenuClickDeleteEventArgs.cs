/*
 * Carries the target of a delete chosen from the layout element context menu, either an item or a
 * group. Only the field matching the constructor used is set.
 */
using System;

namespace SylaRio.Events
{
    /// <summary>
    /// 要素項目コンテキストメニュー削除クリックイベント引数
    /// </summary>
    public class LayoutItemContextMenuClickDeleteEventArgs : EventArgs
    {
        private DalleTro.Elements.LayoutItem mLayoutItem;
        private DalleTro.Elements.LayoutGroup mLayoutGroup;

        /// <summary>
        /// コンストラクタ（項目）
        /// </summary>
        public LayoutItemContextMenuClickDeleteEventArgs(DalleTro.Elements.LayoutItem layoutItem)
        {
            // With this constructor LayoutGroup stays null, and with the other one LayoutItem
            // does, so handlers branch on which property is non-null.
            mLayoutItem = layoutItem;
        }

        /// <summary>
        /// コンストラクタ（グループ）
        /// </summary>
        public LayoutItemContextMenuClickDeleteEventArgs(DalleTro.Elements.LayoutGroup layoutGroup)
        {
            mLayoutGroup = layoutGroup;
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
    }
}
