using System.ComponentModel;
using System.Windows.Forms;

namespace LorveVelEmu.GridTextEx
{
    /// <summary>
    /// Data of the PopupClosing event: setting Cancel keeps the calculator popup open.
    /// </summary>
    public class PopupCancelEventArgs : CancelEventArgs
    {
        private ToolStripDropDownCloseReason mCloseReason;

        public PopupCancelEventArgs(ToolStripDropDownCloseReason closeReason)
        {
            mCloseReason = closeReason;
        }

        /// <summary>
        /// Why the popup is closing.
        /// </summary>
        public ToolStripDropDownCloseReason CloseReason
        {
            get { return mCloseReason; }
        }
    }
}
