using System;

namespace SylaRio.Events
{
	/// <summary>
	/// Event data for a split-cell click, holding the one layout item it applies to.
	/// </summary>
	public class LayoutItemContextMenuClickSplitCellEventArgs : EventArgs
	{
		private DalleTro.Elements.LayoutItem mLayoutItem;
		
		public LayoutItemContextMenuClickSplitCellEventArgs(DalleTro.Elements.LayoutItem layoutItem)
		{
			mLayoutItem = layoutItem;
		}

		public DalleTro.Elements.LayoutItem LayoutItem
		{
			get { return mLayoutItem; }
		}
	}
}
