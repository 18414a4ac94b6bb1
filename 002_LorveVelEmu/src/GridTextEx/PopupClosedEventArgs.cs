using System;
using System.Windows.Forms;

namespace LorveVelEmu.GridTextEx
{
    /// <summary>
    /// Data of the PopupClosed event.
    /// </summary>
    public class PopupClosedEventArgs : EventArgs
    {
        private ToolStripDropDownCloseReason mCloseReason;

        public PopupClosedEventArgs(ToolStripDropDownCloseReason closeReason)
        {
            mCloseReason = closeReason;
        }

        /// <summary>
        /// Why the popup closed.
        /// </summary>
        public ToolStripDropDownCloseReason CloseReason
        {
            get { return mCloseReason; }
        }
    }
}
