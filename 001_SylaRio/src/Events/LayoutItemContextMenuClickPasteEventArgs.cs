/*
 * Event data for a paste click on a layout context menu, naming either the layout item or the
 * layout group as the paste target.
 */
using System;

namespace SylaRio.Events
{
    public class LayoutItemContextMenuClickPasteEventArgs : EventArgs
    {
        private DalleTro.Elements.LayoutItem mLayoutItem;
        private DalleTro.Elements.LayoutGroup mLayoutGroup;
        
        /// <summary>
        /// Only the field matching the constructor used is filled; the other property returns null.
        /// </summary>
        public LayoutItemContextMenuClickPasteEventArgs(DalleTro.Elements.LayoutItem layoutItem)
        {
            mLayoutItem = layoutItem;
        }
        public LayoutItemContextMenuClickPasteEventArgs(DalleTro.Elements.LayoutGroup layoutGroup)
        {
            mLayoutGroup = layoutGroup;
        }

        public DalleTro.Elements.LayoutItem LayoutItem
        {
            get { return mLayoutItem; }
        }
        public DalleTro.Elements.LayoutGroup LayoutGroup
        {
            get { return mLayoutGroup; }
        }
    }
}
