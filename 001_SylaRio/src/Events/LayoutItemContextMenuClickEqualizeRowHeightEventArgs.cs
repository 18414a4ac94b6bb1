using System;
using DalleTro.Elements;

namespace SylaRio.Events
{
    /// <summary>
    /// The context menu item that relates to resizing the button height for
    /// all buttons of the row that the layout item is in.
    /// </summary>
    public class LayoutItemContextMenuClickEqualizeRowHeightEventArgs : EventArgs
    {
        /// <summary>
        /// Private variable
        /// </summary>
        private LayoutItem mLayoutItem;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="layoutItem">The layout item of the button that was clicked.</param>
        public LayoutItemContextMenuClickEqualizeRowHeightEventArgs(LayoutItem layoutItem)
        {
            // The reference is stored as given, with no null check. Handlers find the row from
            // this item, so they get whatever the raiser passed in.
            mLayoutItem = layoutItem;
        }

        /// <summary>
        /// Access a reference to the layout item that relates to the 
        /// context menu item that was clicked.
        /// </summary>
        public LayoutItem LayoutItem { get { return mLayoutItem; } }
    }
}
