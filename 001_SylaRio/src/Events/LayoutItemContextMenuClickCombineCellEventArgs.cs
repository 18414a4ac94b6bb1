/*
 * Carries the layout item on which the combine-cells context menu command was chosen. It is stored
 * once and read back through LayoutItem.
 */
using System;

namespace SylaRio.Events
{
    /// <summary>
    /// 要素項目コンテキストメニューセル結合クリックイベント引数
    /// </summary>
    public class LayoutItemContextMenuClickCombineCellEventArgs : EventArgs
    {
        private DalleTro.Elements.LayoutItem mLayoutItem;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LayoutItemContextMenuClickCombineCellEventArgs(DalleTro.Elements.LayoutItem layoutItem)
        {
            mLayoutItem = layoutItem;
        }

        /// <summary>
        /// 要素項目
        /// </summary>
        public DalleTro.Elements.LayoutItem LayoutItem
        {
            get { return mLayoutItem; }
        }
    }
}
