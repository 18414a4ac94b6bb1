/*
 * Shows or removes the sort arrow in one column header of a WinForms ListView through Win32
 * messages. SetSortGryph asks the list view for its header control, reads that column's format
 * into an HDITEM, changes only the sort-up and sort-down bits, and writes the item back, so the
 * header's text, width and alignment stay as they were.
 */
using System;
using System.Runtime.InteropServices;

using System.Windows.Forms;

namespace LorveVelEmu
{
    /// <summary>
    /// 指定のビューで ListView の動作を補助するクラスです。
    /// </summary>
    public class ListViewHelper
    {
        #region 定数
        private const int LVM_FIRST = 0x1000;
        /// <summary>
        /// Resolves to 0x101F; sent to the list view, it returns the handle of the list view's
        /// header control.
        /// </summary>
        private const int LVM_GETHEADER = LVM_FIRST + 31;
        /// <summary>
        /// Used as the mask, it limits both the read and the write to the fmt field.
        /// </summary>
        private const int HDI_FORMAT = 0x0004;
        public const int HDF_SORTDOWN = 0x200;
        public const int HDF_SORTUP = 0x400;
        public const int HDM_FIRST = 0x1200;
        public const int HDM_GETITEM = (HDM_FIRST + 11);
        public const int HDM_SETITEM = (HDM_FIRST + 12);
        #endregion

        #region 構造体定義
        /// <summary>
        /// Passed by reference to the native SendMessage, so the field order must keep matching the
        /// native header item layout.
        /// </summary>
        private struct HDITEM
        {
            public int mask;
            public int cxy;
            public System.String pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public int fmt;
            public IntPtr lParam;
            public int iImage;
            public int iOrder;
            public int type;
            public IntPtr pvFilter;
        }
        #endregion

        #region Win32 API Function Definitions
        [DllImport("user32", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(
            IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        [DllImport("user32", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern bool SendMessage(
            IntPtr hWnd, int msg, int wParam, ref HDITEM lParam);

        [DllImport("user32", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern bool SendMessage(
            IntPtr hWnd, int msg, int wParam, HDITEM lParam);		 
        #endregion

        #region メンバー変数
        /// <summary>
        /// Target list view; every call to SetSortGryph sends its messages to this control's
        /// header.
        /// </summary>
        private ListView mListView = null;
        #endregion
        #region 外部から呼び出されるメソッドの定義
        /// <summary>
        /// 指定のビューを持つ、<see cref="ListViewHelper" /> クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="listView">ソートグリフを表示するビュー。</param>
        public ListViewHelper( ListView listView )
        {
            mListView = listView;
        }

        /// <summary>
        /// Sets the glyph of one column only; an arrow already shown on another column stays until
        /// this is called for that column with SortOrder.None.
        /// </summary>
        public void SetSortGryph(int columnIndex, SortOrder sortOrder)
        {
            IntPtr hHeader = SendMessage(mListView.Handle, LVM_GETHEADER, 0, IntPtr.Zero);
            HDITEM hd = new HDITEM();
            hd.mask = HDI_FORMAT;
            hd.cxy = 0;
            hd.pszText = null;
            hd.hbm = System.IntPtr.Zero;
            hd.cchTextMax = 0;
            hd.fmt = 0;
            hd.lParam = System.IntPtr.Zero;
            hd.iImage = 0;
            hd.iOrder = 0;
            hd.type = 0;
            hd.pvFilter = System.IntPtr.Zero;
            // Loads the current fmt so that the switch below keeps every other format bit.
            SendMessage(hHeader, HDM_GETITEM, columnIndex, ref hd);
            // Example: fmt 0x200 with Ascending becomes 0x400; with None, both bits are cleared
            // and fmt becomes 0; the two flags are never left set together.
            switch (sortOrder)
            {
                case SortOrder.Ascending:
                    hd.fmt &= ~(HDF_SORTDOWN); 
                    hd.fmt |= HDF_SORTUP;
                    break;
                case SortOrder.Descending:
                    hd.fmt |= HDF_SORTDOWN;      
                    hd.fmt &= ~(HDF_SORTUP);
                    break;
                default:
                    hd.fmt &= ~(HDF_SORTDOWN);     
                    hd.fmt &= ~(HDF_SORTUP);
                    break;
            }
            SendMessage(hHeader, HDM_SETITEM, columnIndex, ref hd);
        }
        #endregion
    }
}
