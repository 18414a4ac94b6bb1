/*
 * Carries the LayoutItem on which the context menu's change-object-type command was clicked. The
 * item is fixed at construction and exposed read-only, so event handlers can tell which item the
 * command applies to.
 */
using System;

namespace SylaRio.Events
{
    /// <summary>
    /// LayoutItem用コンテキストメニュークリック時オブジェクト種別変更
    /// イベントのイベント引数クラスです。
    /// </summary>
    public class LayoutItemContextMenuClickChangeObjectTypeEventArgs : EventArgs
    {
        private DalleTro.Elements.LayoutItem mLayoutItem;

        /// <summary>
        /// イベント引数インスタンスを初期化します。
        /// </summary>
        /// <param name="layoutItem">Layoutアイテム。</param>
        public LayoutItemContextMenuClickChangeObjectTypeEventArgs(DalleTro.Elements.LayoutItem layoutItem)
        {
            mLayoutItem = layoutItem;
        }

        /// <summary>
        /// Layoutアイテムを取得します。
        /// </summary>
        public DalleTro.Elements.LayoutItem LayoutItem
        {
            get { return mLayoutItem; }
        }
    }
}
