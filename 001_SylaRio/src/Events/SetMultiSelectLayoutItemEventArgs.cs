using System;
using DalleTro.Elements;

namespace SylaRio.Events
{
    /// <summary>
    /// Set a layout item selected state in MultiSelect mode.
    /// </summary>
    public class SetMultiSelectLayoutItemEventArgs : EventArgs
    {
        /// <summary>
        /// Private variable
        /// </summary>
        private LayoutItem mLayoutItem;
        /// <summary>
        /// Private variable
        /// </summary>
        private LayoutGroup mLayoutGroup;
        /// <summary>
        /// Private variable
        /// </summary>
        private bool mIsSelect;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="layoutItem">The existing layout item being set.</param>
        /// <param name="isSelect">Whether the item is selected.</param>
        public SetMultiSelectLayoutItemEventArgs(LayoutItem layoutItem, bool isSelect)
        {
            // Only the item is set here, so LayoutGroup stays null. Handlers can tell an item
            // event from a group event by which property is non-null.
            mLayoutItem = layoutItem;
            mIsSelect = isSelect;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="layoutgroup">The existing layout group being set.</param>
        /// <param name="isSelect">Whether the item is selected.</param>
        public SetMultiSelectLayoutItemEventArgs(LayoutGroup layoutgroup, bool isSelect)
        {
            // Only the group is set here, so LayoutItem stays null. IsSelect has the same meaning
            // for a group as for an item: true selects and false deselects.
            mLayoutGroup = layoutgroup;
            mIsSelect = isSelect;
        }

        /// <summary>
        /// Access a reference to the selected LayoutItem object.
        /// </summary>
        public LayoutItem LayoutItem { get { return mLayoutItem; } }

        /// <summary>
        /// Access a reference to the selected LayoutGroup object.
        /// </summary>
        public LayoutGroup LayoutGroup { get { return mLayoutGroup; } }

        /// <summary>
        /// Access a bool that is true if the item is to be seletced.
        /// False if unselecting.
        /// </summary>
        public bool IsSelect { get { return mIsSelect; } }
    }
}
