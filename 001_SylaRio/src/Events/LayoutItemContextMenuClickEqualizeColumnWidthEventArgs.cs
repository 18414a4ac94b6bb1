/*
 * Carries the layout item on which the equalize-column-widths context menu command was chosen. It
 * is fixed at construction and exposed through a getter.
 */
using System;

namespace SylaRio.Events
{
    /// <summary>
    /// 要素項目コンテキストメニュー列幅を揃えるクリックイベント引数
    /// </summary>
    public class LayoutItemContextMenuClickEqualizeColumnWidthEventArgs : EventArgs
    {
        private DalleTro.Elements.LayoutItem mLayoutItem;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LayoutItemContextMenuClickEqualizeColumnWidthEventArgs(DalleTro.Elements.LayoutItem layoutItem)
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
