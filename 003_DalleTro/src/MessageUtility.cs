/*
 * Pumps the calling thread's pending window messages on demand, so a long task can keep the UI
 * painting without letting the user interact. DoSpecifiedEvent removes every queued message with
 * PeekMessage and dispatches it unless it is keyboard input, a mouse click or wheel event, tablet
 * input, or a close, destroy or system-command message. Those filtered messages are taken off the
 * queue and dropped. The shared static InProcess flag is true only while a native peek or dispatch
 * call is running. The Enabled flag turns the whole pump off.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DalleTro
{
    /// <summary>
    /// メッセージ処理ユーティリティクラスです。
    /// </summary>
    public class MessageUtility
    {
        // static
        private static bool mEnabled = true;
        /// <summary>
        /// Set around each PeekMessage and DispatchMessage call and cleared in finally, so it reads
        /// false again even if the call throws.
        /// </summary>
        private static bool mInProcess = false;

        /// <summary>Windows message structure</summary>
        private struct MSG
        {
            public IntPtr hWnd;
            public Int32 message;
            public IntPtr wParam;
            public IntPtr lParam;
            public Int32 time;
            public MSGPOINT pt;
        }

        /// <summary>Point structure of a Windows message</summary>
        private struct MSGPOINT
        {
            public Int32 x;
            public Int32 y;
        }

        /// <summary>
        /// Only PM_REMOVE is used below, so each peeked message is taken off the queue whether or
        /// not it is dispatched.
        /// </summary>
        [Flags]
        private enum PeekMsgOption : int
        {
            PM_NOREMOVE = 0X0000,
            PM_REMOVE = 0X0001,
            PM_NOYIELD = 0X0002
        }

        private const int WM_CLOSE = 16;
        private const int WM_DESTROY = 2;
        private const int WM_NCDESTROY = 130;

        /// <summary>
        /// Mouse moves are listed on their own so the checks below can let hover messages through
        /// while blocking clicks and wheel messages in the same ranges.
        /// </summary>
        private const int WM_NCMOUSEMOVE = 160;
        private const int WM_NCMOUSE_FIRST = 160;
        private const int WM_NCMOUSE_LAST = 169;

        private const int WM_SYSCOMMAND = 274;

        private const int WM_KEYFIRST = 256;
        private const int WM_KEYLAST = 264;

        private const int WM_MOUSEMOVE = 512;
        private const int WM_MOUSEFIRST = 512;
        private const int WM_MOUSELAST = 525;

        private const int WM_TABLET_FIRST = 704;
        private const int WM_TABLET_LAST = 735;

        /// <summary>
        /// With a zero window handle and a 0 to 0 filter range, PeekMessage returns any message for
        /// any window of the calling thread.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool PeekMessage(ref MSG lpMsg, IntPtr hWnd, Int32 wMsgFilterMin, Int32 wMsgFilterMax, PeekMsgOption wRemoveMsg);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int DispatchMessage(ref MSG lpMsg);

        /// <summary>
        /// メッセージ処理ユーティリティの有効/無効を設定します。
        /// </summary>
        public static bool Enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; }
        }

        /// <summary>
        /// Readable by other code to see whether a native message call is in progress right now.
        /// </summary>
        public static bool InProcess
        {
            get { return mInProcess;}
            set { mInProcess = value ;}
        }



        /// <summary>
        /// 指定したメッセージを該当の処理に渡します。
        /// </summary>
        public static void DoSpecifiedEvent()
        {
            // メッセージ処理ユーティリティが無効の場合 Peek しない
            if (!mEnabled)
            {
                return;
            }
            bool bRtn;
            // The cursor is saved because dispatched messages can change it, and it is restored
            // after the queue is drained.
            Cursor curCursor = Cursor.Current;
            MSG uMsg = new MSG();
            // InProcessフラグをTrueにして、Peek実行。
            // 戻りで、False変更
            // この間、他のスレッドで、InProcessがTrue場合は、スリープをし、
            // 終了するまで待機する。
            try
            {
                InProcess = true;
                bRtn = PeekMessage(ref uMsg, IntPtr.Zero, 0, 0, PeekMsgOption.PM_REMOVE);
            }
            finally
            {
                InProcess = false;
            }

            // Loops until PeekMessage reports an empty queue, so a single call processes
            // everything already queued, including messages posted by dispatched handlers.
            while (bRtn)
            {
                int value = uMsg.message;
                // Message numbers 256 through 264 are keyboard input and are discarded.
                if (!(value >= WM_KEYFIRST && value <= WM_KEYLAST))
                {
                    // Non-client mouse messages 160 through 169 are discarded, except 160 itself,
                    // the non-client mouse move.
                    if (!(value >= WM_NCMOUSE_FIRST && value <= WM_NCMOUSE_LAST && value != WM_NCMOUSEMOVE))
                    {
                        // Client mouse messages 512 through 525 are discarded, except 512, the
                        // plain mouse move; for example 513, a left button press, is dropped.
                        if (!(value >= WM_MOUSEFIRST && value <= WM_MOUSELAST && value != WM_MOUSEMOVE))
                        {
                            // Tablet and pen messages 704 through 735 are discarded as a whole
                            // range.
                            if (!(value >= WM_TABLET_FIRST && value <= WM_TABLET_LAST))
                            {
                                // Close, destroy and system-command messages are dropped, so a
                                // window cannot be closed or moved from the system menu while the
                                // pump runs.
                                if (!(value == WM_CLOSE
                                        || value == WM_DESTROY
                                        || value == WM_NCDESTROY
                                        || value == WM_SYSCOMMAND))
                                {
                                    try
                                    {
                                        InProcess = true;
                                        // Anything not filtered above, such as paint and timer
                                        // messages, reaches its window procedure here.
                                        DispatchMessage(ref uMsg);
                                    }
                                    finally
                                    { 
                                        InProcess=false; 
                                    }
                                }
                            }
                        }
                    }
                }
                try
                {
                    InProcess = true;
                    bRtn = PeekMessage(ref uMsg, IntPtr.Zero, 0, 0, PeekMsgOption.PM_REMOVE);
                }
                finally
                {
                    InProcess = false;
                }
            }
            try
            {
                // Restoring the saved cursor can fail, for example if the window is gone; in that
                // case the default arrow is used instead.
                Cursor.Current = curCursor;
            }
            catch (Exception)
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
