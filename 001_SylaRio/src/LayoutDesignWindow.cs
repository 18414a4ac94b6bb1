/*
 * Holds the fields, Win32 constants and disposal logic of a Windows Forms window that also
 * implements IMessageFilter, so it can inspect window messages before they are dispatched. The
 * message identifiers cover mouse-button presses inside and outside the client area, plus focus
 * and child-activation notices. The form keeps designer-created controls, drawing and layout
 * state, and a set of stored event-handler delegates. Dispose releases the designer component
 * container first, then lets the base Form tear down its window and child controls.
 */
using SylaRio.Events;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Projects;

namespace SylaRio
{
    /// <summary>
    /// レイアウト設計ウィンドウクラス
    /// </summary>
    public partial class LayoutDesignWindow : Form, IMessageFilter
    {
        /// <summary>
        /// Win32 identifiers for left, right and middle button presses in the client area; as an
        /// IMessageFilter the form can compare Message.Msg in PreFilterMessage against these
        /// values.
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_MBUTTONDOWN = 0x0207;
        /// <summary>
        /// Non-client variants of the same presses, sent when the button goes down over the title
        /// bar or border rather than the client area.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0x00A1;
        private const int WM_NCRBUTTONDOWN = 0x00A4;
        private const int WM_NCMBUTTONDOWN = 0x00A7;
        /// <summary>
        /// WM_SETFOCUS arrives when a window gains keyboard focus; WM_CHILDACTIVATE is sent to an
        /// MDI child window when it is activated, moved or resized.
        /// </summary>
        private const int WM_SETFOCUS = 0x0007;
        private const int WM_CHILDACTIVATE = 0x0022;

        /// <summary>
        /// Frees an unmanaged icon handle. An HICON from Bitmap.GetHicon is not released by the
        /// garbage collector or by disposing an Icon built with Icon.FromHandle, so it must be
        /// passed here exactly once; the call returns false on failure.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "DestroyIcon", CharSet = CharSet.Auto)]
        private static extern bool DestroyIcon(IntPtr handle);

        /// <summary>
        /// Theme state starts at the Init member of FormThemeTypes, and the set count starts at 1
        /// rather than 0.
        /// </summary>
        private FormThemeTypes mTheme = FormThemeTypes.Init;
        private int mFormThemeLayoutSetPrintCount = 1;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.StatusStrip statusStripLayoutDesign;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLayout;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelMousePos;
        private SylaRio.RulerH rulerH;
        private SylaRio.RulerV rulerV;
        private System.Windows.Forms.ToolStrip toolStripLayoutDesign;
        private System.Windows.Forms.ToolStripButton toolStripButtonLayoutDesign;
        private System.Windows.Forms.ToolStripButton toolStripButtonInputDesign;
        private System.Windows.Forms.HScrollBar hScrollBarLayout;
        private System.Windows.Forms.VScrollBar vScrollBarLayout;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripLayoutItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCut;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPaste;
        private System.Windows.Forms.PictureBox pictureBoxScrollBarSpacer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCombineCell;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSplitCell;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBringToForward;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBringToBack;
        private System.Windows.Forms.ToolStripLabel toolStripLabelFieldCount;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEqualizeRowHeight;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEqualizeColumnWidth;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItemLayoutSetting;
        private ToolStripMenuItem toolStripMenuItemBringToMostForward;
        private ToolStripMenuItem toolStripMenuItemBringToMostBack;
        private PictureBox pictureBoxSheetRotation;
        private ToolStripMenuItem toolStripMenuItemChangeObjectType;
        private ToolStripSeparator toolStripSeparator4;
        /// <summary>
        /// Unlike the other controls this field is public, so code outside the form can read or
        /// change the input box directly.
        /// </summary>
        public TextBox textBoxInput;
        private ToolTip toolTip;
        private ToolStripMenuItem toolStripMenuItemGrouping;
        private ToolStripMenuItem toolStripMenuItemGroup;
        private ToolStripMenuItem toolStripMenuItemUngroup;
        private ToolStripSeparator toolStripSeparatorGroup1;
        private ToolStripMenuItem toolStripMenuItemRegroup;
        private ImageList imageListSheetRotation;
        private LayoutInputDesignControl inputDesignControl;
        private LayoutSmartInputDesignControl smartInputDesignControl;
        private ToolStripStatusLabel toolStripStatusLabelPrinterName;
        private ToolStripButton toolStripButtonHeadLabel;
        private ToolStripButton toolStripButtonTailLabel;
        private ToolStripButton toolStripButtonLayoutDesignSetCount2;
        private ToolStripButton toolStripButtonLayoutDesignSetCount3;
        private ToolStripButton toolStripButtonLayoutDesignSetCount4;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースが破棄される場合は true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed objects are released only on an explicit Dispose, where disposing is true;
            // on a finalizer pass they may already have been collected and must not be touched.
            if (disposing)
            {
                // The container stays null unless designer code creates one for non-control
                // components such as ToolTip or ImageList, so the check avoids a
                // NullReferenceException.
                if (this.components != null)
                    this.components.Dispose();
            }
            // Runs last, so Form destroys its window handle and disposes the controls in its
            // Controls collection after the component container has been cleaned up.
            base.Dispose(disposing);
        }

        /// <summary>
        /// ユーザがフォームのサイズ変更を行っているか
        /// </summary>
        private bool mUserResizing;

        /// <summary>
        /// ドラッグモードであるか
        /// </summary>
        private bool mDragMode;

        /// <summary>
        /// トラッカーがオンであるか
        /// </summary>
        private bool mIsOnTracker;

        /// <summary>
        /// レイアウトオフセット
        /// </summary>
        private PointF mLayoutOffset;

        /// <summary>
        /// プロジェクトレイアウト
        /// </summary>
        private ProjectLayout mProjectLayout;

        /// <summary>
        /// レイアウト
        /// </summary>
        private DalleTro.Elements.Layout mLayout;

        /// <summary>
        /// 以前のスクロール矩形
        /// </summary>
        private RectangleF mPreviousScrollRectangle;

        /// <summary>
        /// 以前のシート回転
        /// </summary>
        private SheetRotationTypes mPreviousSheetRotation;

        /// <summary>
        /// レイアウトビットマップバッファ
        /// </summary>
        private Bitmap mLayoutBmpBuf;

        /// <summary>
        /// レイアウト更新有無
        /// </summary>
        private bool mLayoutUpdate;

        /// <summary>
        /// 代替ツールチップ
        /// </summary>
        private IList<AlternativeToolTipOnToolStrip> mAlternativeToolTips;

        #region イベント デリゲート

        /// <summary>
        /// Keeping each delegate in a field lets the exact same instance be passed to -= later. A
        /// newly created lambda or method group would be a different delegate, so the handler would
        /// stay attached and keep the form reachable.
        /// </summary>
        private FormClosingEventHandler mClosingHandler;

        private EventHandler mNotifyHandler1;

        private EventHandler mNotifyHandler2;

        private EventHandler mSelectedItemChangedHandler;

        private EventHandler mPropertyItemChangedHandler;

        private EventHandler mCopyObjectHandler;

        /// <summary>
        /// These generic handlers carry typed arguments, so subscribers receive
        /// OpenLayoutSettingsEventArgs or CreateTableEventArgs instead of plain EventArgs.
        /// </summary>
        private EventHandler<OpenLayoutSettingsEventArgs> mOpenLayoutSettingsHandler;

        private EventHandler<CreateTableEventArgs> mCreateTableHandler;

        /// <summary>
        /// Enter and leave handlers for direct input are kept as a pair so both can be attached and
        /// detached together.
        /// </summary>
        private EventHandler mEnterDirectInputHandler;

        private EventHandler mLeaveDirectInputHandler;

        #endregion
    }
}
