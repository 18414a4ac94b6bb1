/*
 * Event data for a grouping click on a layout context menu, built around either a layout item or a
 * layout group.
 */
using System;

namespace SylaRio.Events {
    public class LayoutItemContextMenuClickGroupingEventArgs : EventArgs {
        private DalleTro.Elements.LayoutItem mLayoutItem;
		private DalleTro.Elements.LayoutGroup mLayoutGroup;

		/// <summary>
		/// Each constructor fills only one field, leaving the other null, so a handler must check
		/// which property is set.
		/// </summary>
		public LayoutItemContextMenuClickGroupingEventArgs(DalleTro.Elements.LayoutItem layoutItem) {
            mLayoutItem = layoutItem;
        }
        public LayoutItemContextMenuClickGroupingEventArgs(DalleTro.Elements.LayoutGroup layoutGroup) {
            mLayoutGroup = layoutGroup;
        }
        public DalleTro.Elements.LayoutItem LayoutItem {
            get { return mLayoutItem; }
        }
		public DalleTro.Elements.LayoutGroup LayoutGroup {
            get { return mLayoutGroup; }
        }
    }
}
