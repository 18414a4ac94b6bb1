/*
 * Carries a z-order change request from the layout element context menu. It holds either an item
 * or a group together with the kind of change. Both constructors always set ZOrder, but each sets
 * only one of the two element fields.
 */
using System;

namespace SylaRio.Events
{
    /// <summary>
    /// 要素項目コンテキストメニュー重なり順クリックイベント引数
    /// </summary>
    public class LayoutItemContextMenuClickZorderEventArgs : EventArgs
    {
        private DalleTro.Elements.LayoutItem mLayoutItem;
        private LayoutDesignWindow.ZOrderChangeType mZOrder;
        private DalleTro.Elements.LayoutGroup mLayoutGroup;

        /// <summary>
        /// コンストラクタ（項目）
        /// </summary>
        public LayoutItemContextMenuClickZorderEventArgs(DalleTro.Elements.LayoutItem layoutItem, LayoutDesignWindow.ZOrderChangeType zOrder)
        {
            mLayoutItem = layoutItem;
            // ZOrder is assigned in both constructors, so it is valid whichever element kind is
            // carried.
            mZOrder = zOrder;
        }

        /// <summary>
        /// コンストラクタ（グループ）
        /// </summary>
        public LayoutItemContextMenuClickZorderEventArgs(DalleTro.Elements.LayoutGroup layoutGroup, LayoutDesignWindow.ZOrderChangeType zOrder)
        {
            // LayoutItem stays null for a group request, and LayoutGroup stays null for an item
            // request; handlers branch on which one is non-null.
            mLayoutGroup = layoutGroup;
            mZOrder = zOrder;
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
        /// 重なり順の変更方法
        /// </summary>
        public LayoutDesignWindow.ZOrderChangeType ZOrder
        {
            get { return mZOrder; }
        }
    }
}
