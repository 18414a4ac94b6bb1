/*
 * Carries the target of a cut from the layout element context menu, either a single item or a
 * group. Each constructor sets only its own field, so the other property stays null.
 */
using System;

namespace SylaRio.Events
{
    /// <summary>
    /// 要素項目コンテキストメニュー切り取りクリックイベント引数
    /// </summary>
    public class LayoutItemContextMenuClickCutEventArgs : EventArgs
    {
        private DalleTro.Elements.LayoutItem mLayoutItem;
        private DalleTro.Elements.LayoutGroup mLayoutGroup;

        /// <summary>
        /// コンストラクタ（項目）
        /// </summary>
        public LayoutItemContextMenuClickCutEventArgs(DalleTro.Elements.LayoutItem layoutItem)
        {
            // LayoutGroup remains null here; handlers test which of the two properties is non-null
            // to learn what was cut.
            mLayoutItem = layoutItem;
        }

        /// <summary>
        /// コンストラクタ（グループ）
        /// </summary>
        public LayoutItemContextMenuClickCutEventArgs(DalleTro.Elements.LayoutGroup layoutGroup)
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
