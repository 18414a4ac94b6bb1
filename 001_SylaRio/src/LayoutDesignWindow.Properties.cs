/*
 * Builds the layout design form and exposes its events, an application-wide mouse message filter,
 * and the state properties that menus and tool buttons read to decide what is allowed. The
 * constructor binds the form to a project layout, sizes the window and rulers, sizes the user
 * items, and then clears undo history and the changed flag, so it runs before any property here is
 * read. Most properties get their answer from three pieces of shared state: mTheme, whether
 * textBoxInput (direct text input) is visible, and mListTracker, the trackers of the selected
 * items. The rotation and zoom setters write through to mLayout and then request a repaint or call
 * ResizeLayout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Resources;

namespace SylaRio
{
    public partial class LayoutDesignWindow : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
    {
        /// <summary>
        /// Each event keeps its subscribers in a private delegate field through explicit add and
        /// remove accessors, so other members of the partial class can invoke that field directly.
        /// </summary>
        public event EventHandler SelectedItemChanged
        {
            add { mSelectedItemChangedHandler += value; }
            remove { mSelectedItemChangedHandler -= value; }
        }
        public event EventHandler PropertyItemChanged
        {
            add { mPropertyItemChangedHandler += value; }
            remove { mPropertyItemChangedHandler -= value; }
        }
        public event EventHandler CopyObject
        {
            add { mCopyObjectHandler += value; }
            remove { mCopyObjectHandler -= value; }
        }
        public event EventHandler<Events.OpenLayoutSettingsEventArgs> OpenLayoutSettingRequest
        {
            add { mOpenLayoutSettingsHandler += value; }
            remove { mOpenLayoutSettingsHandler -= value; }
        }
        public event EventHandler<Events.CreateTableEventArgs> CreateTableRequest
        {
            add { mCreateTableHandler += value; }
            remove { mCreateTableHandler -= value; }
        }
        public event EventHandler EnterDirectInput
        {
            add { mEnterDirectInputHandler += value; }
            remove { mEnterDirectInputHandler -= value; }
        }
        public event EventHandler LeaveDirectInput
        {
            add { mLeaveDirectInputHandler += value; }
            remove { mLeaveDirectInputHandler -= value; }
        }

        #region サムネールのアイコン

        /// <summary>
        /// Returns an Icon that owns its own copy of the 16-pixel template image. The one made by
        /// Icon.FromHandle does not own the handle from GetHicon.
        /// </summary>
        private static Icon CreateTemplateIcon()
        {
            IntPtr hicon = SylaRio.Properties.Resources.Template16.GetHicon();
            try
            {
                // Clone makes an icon that does not depend on hicon, so it stays usable after the
                // handle is destroyed below.
                return (Icon)Icon.FromHandle(hicon).Clone();
            }
            finally
            {
                // The handle from GetHicon is released in finally, so it is freed even if cloning
                // throws.
                DestroyIcon(hicon);
            }
        }

        /// <summary>
        /// Same pattern as CreateTemplateIcon, using the Layout16 image.
        /// </summary>
        private static Icon CreateLayoutIcon()
        {
            IntPtr hicon = SylaRio.Properties.Resources.Layout16.GetHicon();
            try
            {
                return (Icon)Icon.FromHandle(hicon).Clone();
            }
            finally
            {
                DestroyIcon(hicon);
            }
        }

        #endregion

        #region フォームの作成(破棄)

        /// <summary>
        /// Binds the form to one project layout. It puts the editor state into its starting values,
        /// sizes the window, configures the rulers, sizes the items, and registers the message
        /// filter. The order matters: items are sized before the undo history and changed flag are
        /// cleared.
        /// </summary>
        public LayoutDesignWindow(DalleTro.Projects.ProjectLayout layout)
        {
            InitializeComponent();
            MouseWheel += new MouseEventHandler(this.LayoutDesignWindow_MouseWheel);

            //レイアウトの初期設定
            mTheme = FormThemeTypes.Init;
            // mTheme starts as Init, so the theme-based menu properties below fall to their
            // default case and return false until the theme changes.
            mFormThemeLayoutSetPrintCount = 1;
            mUserResizing = false;
            mDragMode = false;
            mIsOnTracker = false;
            mLayoutOffset = new System.Drawing.PointF(0, 0);

            mProjectLayout = layout;
            // mLayout is the editable layout taken from the project layout. From here on, every
            // property reads mLayout.
            mLayout = mProjectLayout.GetLayout();
            // PBXRefresh runs whenever the layout raises Refresh. Edit mode and a 100% zoom are
            // set before the window size is worked out from the zoom.
            mLayout.Refresh += new EventHandler<DalleTro.Elements.RefreshEventArgs>(this.PBXRefresh);
            mLayout.IsOnEditMode = true;
            mLayout.Zoom = 100f;

            // フォームサイズを100%レイアウトサイズを元に作成
            int bwidth = (int)(425 * mLayout.Zoom / 100) * 150 / 100;
            // Worked at the zoom of 100 set above: width is (int)(425*100/100)=425, then
            // 425*150/100=637 with integer division. Height is 400*150/100=600.
            int bheight = (int)(400 * mLayout.Zoom / 100) * 150 / 100;
            this.Size = new Size(bwidth, bheight);
            this.Icon = null;

            //線尺表示設定
            DalleTro.PrinterInfos.DeviceInfo device = mLayout.Settings.DeviceInfo;
            // Both rulers share the printer device info and the zoom of the layout, so their
            // scales match the drawn sheet.
            rulerH.DeviceInfo = device;
            rulerH.Zoom = mLayout.Zoom;
            rulerH.RulerEnabled = true;
            rulerV.DeviceInfo = device;
            rulerV.Zoom = mLayout.Zoom;
            rulerV.RulerEnabled = true;

            //プリンタ情報の表示
            UpdatePrinterName();
            toolStripStatusLabelLayout.Text = " ";
            toolStripStatusLabelMousePos.Text = string.Empty;

            //細かい設定をごにょごにょ
            SetToolStripLayoutDesign(false);

            // An empty previous scroll rectangle, a null bitmap buffer and mLayoutUpdate set to
            // true leave nothing cached, so the first paint starts from scratch.
            mPreviousScrollRectangle = RectangleF.Empty;
            mPreviousSheetRotation = DalleTro.Files.SheetRotationTypes.Rotation0;
            mLayoutBmpBuf = null;
            mLayoutUpdate = true;

            //アイテムの大きさを確保するよっと
            IList<DalleTro.Elements.LayoutItem> allItems = mLayout.AllItems;
            List<DalleTro.Elements.LayoutItem> updateItem = new List<DalleTro.Elements.LayoutItem>();
            foreach (DalleTro.Elements.LayoutItem layoutItem in mLayout.UserItems)
            {
                if (updateItem.Contains(layoutItem) == false)
                {
                    IList<DalleTro.Elements.LayoutItem> setted = layoutItem.SetSize(updateItem, allItems);
                    updateItem.Add(layoutItem);
                    updateItem.AddRange(setted);
                }
            }

            // Both input design controls edit the same layout object. They call back into
            // ChangeTheme on this form to switch themes.
            inputDesignControl.EditingLayout = mLayout;
            inputDesignControl.ChangeTheme = new LayoutInputDesignControl.ChangeThemeDelegate(this.ChangeTheme);
            smartInputDesignControl.EditingLayout = mLayout;
            smartInputDesignControl.ChangeTheme = new LayoutSmartInputDesignControl.ChangeThemeDelegate(this.ChangeTheme);

            //アンドゥクリア
            mLayout.UndoManager.Clear();

            //未編集
            mLayout.IsChanged = false;

            //イベントハンドラ・セット
            Application.AddMessageFilter(this);
            this.Disposed += new EventHandler(LayoutDesignWindow_Disposed);
        }

        #endregion
        /// <summary>
        /// Runs before any control gets the message. For a mouse button press outside this form
        /// while one of its controls is active, it validates that control first.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x00A1: //WM_NCLBUTTONDOWN:
                case 0x00A7:  //WM_NCMBUTTONDOWN:
                case 0x00A4:  //WM_NCRBUTTONDOWN:
                case 0x0201:    //WM_LBUTTONDOWN:
                case 0x0207:    //WM_MBUTTONDOWN:
                case 0x0204:    //WM_RBUTTONDOWN:
                    // The form's outline in screen coordinates is compared with the current cursor
                    // position, not with coordinates taken from the message.
                    if (this.Disposing == false)
                    {
                        Size size = this.Size;
                        Rectangle rect = this.RectangleToScreen(new Rectangle(0, 0, size.Width, size.Height));
                        if (this.ActiveControl != null && rect.Contains(Cursor.Position) == false)
                        {
                            // Validate(true) runs validation on the active control. If it fails,
                            // returning true swallows the click so it never reaches its target,
                            // and focus stays in the control that failed.
                            bool validated = this.Validate(true);
                            if (validated == false)
                            {
                                return true;
                            }
                        }
                    }
                    break;
            }
            // False lets every other message, and every click that passed validation, go on as
            // normal.
            return false;
        }
        /// <summary>
        /// Start and end points of a mouse drag. Both are empty until a drag begins.
        /// </summary>
        private Point mDragStartPoint = Point.Empty;
        private Point mDragEndPoint = Point.Empty;
        /// <summary>
        /// The zoom mode starts as Adjustment. Setting ZoomRate switches it to Fixed.
        /// </summary>
        private ZoomTypes mZoomType = ZoomTypes.Adjustment;

        #region フィールド
        /// <summary>
        /// One Tracker per selected item, in selection order. Its count picks the property grid
        /// target and turns most menu items on or off.
        /// </summary>
        List<Tracker> mListTracker = new List<Tracker>();	// レイアウトアイテムをトラック
        #endregion
        /// <summary>
        /// The drawing area left once rulers, scroll bars and strips are taken away. Example: base
        /// 800x600, with a vertical ruler 20 wide and a scroll bar 17 wide, gives X=20 and
        /// Width=763. Y moves only past the horizontal ruler, but the height also loses the scroll
        /// bar, tool strip and status strip heights.
        /// </summary>
        public Rectangle ClientRectangle
        {
            get
            {
                Rectangle size = base.ClientRectangle;
                size.X += rulerV.Width;
                size.Width -= rulerV.Width + vScrollBarLayout.Width;
                size.Y += rulerH.Height;
                size.Height -= rulerH.Height + hScrollBarLayout.Height + toolStripLayoutDesign.Height + statusStripLayoutDesign.Height;

                return size;
            }
        }

        /// <summary>
        /// テーマ
        /// </summary>
        public FormThemeTypes FormTheme { get { return mTheme; } }

        /// <summary>
        /// 現在編集しているレイアウト
        /// </summary>
        public DalleTro.Projects.ProjectLayout CurrentLayout { get { return mProjectLayout; } }

        /// <summary>
        /// シートの回転情報を取得/設定
        /// </summary>
        public DalleTro.Files.SheetRotationTypes SheetRotation
        {
            get
            {
                // With no layout or no settings, it reports Rotation0 instead of throwing.
                return mLayout == null || mLayout.Settings == null ? DalleTro.Files.SheetRotationTypes.Rotation0 : mLayout.Settings.SheetRotation;
            }
            set
            {
                // Setting a rotation does nothing if there is no layout or settings, or if the
                // value is unchanged. This avoids redundant redraws and change events.
                if (mLayout != null && mLayout.Settings != null)
                {
                    DalleTro.Files.SheetRotationTypes rotationTypes = mLayout.Settings.SheetRotation;
                    if (value != rotationTypes)
                    {
                        mLayout.Settings.SheetRotation = value;
                        // The property grid shows the project layout only when nothing is
                        // selected, so only then does it need telling that a layout setting
                        // changed.
                        if (this.SelectedObjectForProperty == this.mProjectLayout)
                        {
                            this.OnPropertyItemChanged();
                        }

                        // mLayoutUpdate, the same flag the constructor sets, is raised before
                        // Invalidate queues a repaint in the new orientation.
                        mLayoutUpdate = true;
                        this.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// ズーム比率(%)を取得/設定
        /// </summary>
        public float ZoomRate
        {
            get { return mLayout.Zoom; }
            set
            {
                // The value is clamped to the MinLargeRate..MaxLargeRate range from user settings.
                // Example: with a maximum of 400, a request of 500 becomes 400.
                float rate = value;
                rate = Math.Max(rate, SylaRio.Properties.Settings.Default.MinLargeRate);
                rate = Math.Min(rate, SylaRio.Properties.Settings.Default.MaxLargeRate);
                // The unclamped value is compared with the current zoom. Any set also forces Fixed
                // mode, so asking for the current zoom while in another mode still switches to
                // Fixed and resizes.
                if (mLayout.Zoom != value || mZoomType != ZoomTypes.Fixed)
                {
                    mZoomType = ZoomTypes.Fixed;
                    this.ResizeLayout(rate);
                }
            }
        }

        /// <summary>
        /// ズーム方法を取得/設定
        /// </summary>
        public ZoomTypes ZoomType
        {
            get
            {
                return mZoomType;
            }
            set
            {
                // Changing the mode calls ResizeLayout again at the current zoom, so the new mode
                // takes effect at once.
                if (mZoomType != value)
                {
                    mZoomType = value;
                    this.ResizeLayout(mLayout.Zoom);
                }
            }
        }

        /// <summary>
        /// グリッド表示設定を取得
        /// </summary>
        public bool Grid
        {
            get
            {
                // Read straight from user settings, so every design window shares it.
                return SylaRio.Properties.Settings.Default.DisplayGrid;
            }
        }

        /// <summary>
        /// グリッド間隔(X)を取得
        /// </summary>
        public double GridIntervalX
        {
            get
            {
                // The configured spacing is kept at no less than 2 printer dots. Example: if
                // MmToDot gave 8 dots per mm, a 0.1 mm setting is 0.8 dots, which is under 2, so
                // the spacing becomes DotToMm(2), which is 0.25 mm.
                DalleTro.PrinterInfos.PrinterBasicInfo basicInfo = this.mLayout.Settings.PrinterInfo.BasicInfo;
                double interval = SylaRio.Properties.Settings.Default.GridIntervalX;
                if (basicInfo.MmToDot((float)interval) < 2)
                {
                    interval = basicInfo.DotToMm(2);
                }
                return interval;
            }
        }

        /// <summary>
        /// グリッド間隔(Y)を取得
        /// </summary>
        public double GridIntervalY
        {
            get
            {
                // Same 2-dot minimum as GridIntervalX, applied to the vertical spacing setting.
                DalleTro.PrinterInfos.PrinterBasicInfo basicInfo = this.mLayout.Settings.PrinterInfo.BasicInfo;
                double interval = SylaRio.Properties.Settings.Default.GridIntervalY;
                if (basicInfo.MmToDot((float)interval) < 2)
                {
                    interval = basicInfo.DotToMm(2);
                }
                return interval;
            }
        }

        /// <summary>
        /// 編集のために開いているレイアウトを取得
        /// </summary>
        public DalleTro.Elements.Layout LayoutObject
        {
            get { return mLayout; }
        }

        /// <summary>
        /// The object the property grid should show. With no selection it is the project layout,
        /// with one selection the item itself, and with several the collection from
        /// GetSelectedILayoutLocatedItems.
        /// </summary>
        public object SelectedObjectForProperty
        {
            get
            {
                switch (this.mListTracker.Count)
                {
                    case 0:
                        return this.mProjectLayout;
                    case 1:
                        return mListTracker[0].LocatedItem;
                    default:
                        return this.GetSelectedILayoutLocatedItems();
                }
            }
        }

        public bool IsEnabledMenuUndo
        {
            get
            {
                // While direct text input is visible, Undo applies to the text box instead of the
                // layout.
                if (textBoxInput.Visible)
                {
                    return textBoxInput.CanUndo;
                }
                return mLayout == null ? false : mLayout.IsEnabledUndo;
            }
        }
        public bool IsEnabledMenuRedo
        {
            get
            {
                // Redo is always off during direct text input. Otherwise it follows the layout,
                // and it is false when there is no layout.
                return textBoxInput.Visible ? false : mLayout == null ? false : mLayout.IsEnabledRedo;
            }
        }
        public bool IsEnabledMenuCut
        {
            get
            {
                // In the three layout-editing themes, Cut follows the selected text during direct
                // input and the item selection otherwise. In the Input theme it defers to
                // whichever input design control is visible, checking inputDesignControl first.
                switch (this.mTheme)
                {
                    case FormThemeTypes.Layout:
                    case FormThemeTypes.HeadLabel:
                    case FormThemeTypes.TailLabel:
                        if (textBoxInput.Visible)
                        {
                            return !string.IsNullOrEmpty(textBoxInput.SelectedText);
                        }
                        else
                        {
                            return !mListTracker.Count.Equals(0);
                        }
                    case FormThemeTypes.Input:
                        if (inputDesignControl.Visible)
                        {
                            return inputDesignControl.IsEnabledMenuCut;
                        }
                        else if (smartInputDesignControl.Visible)
                        {
                            return smartInputDesignControl.IsEnabledMenuCut;
                        }
                        else
                        {
                            return false;
                        }
                    default:
                        return false;
                }
            }
        }
        public bool IsEnabledMenuCopy
        {
            get
            {
                // Same rules as IsEnabledMenuCut, using the Copy state of the input design
                // controls.
                switch (this.mTheme)
                {
                    case FormThemeTypes.Layout:
                    case FormThemeTypes.HeadLabel:
                    case FormThemeTypes.TailLabel:
                        if (textBoxInput.Visible)
                        {
                            return !string.IsNullOrEmpty(textBoxInput.SelectedText);
                        }
                        else
                        {
                            return !mListTracker.Count.Equals(0);
                        }
                    case FormThemeTypes.Input:
                        if (inputDesignControl.Visible)
                        {
                            return inputDesignControl.IsEnabledMenuCopy;
                        }
                        else if (smartInputDesignControl.Visible)
                        {
                            return smartInputDesignControl.IsEnabledMenuCopy;
                        }
                        else
                        {
                            return false;
                        }
                    default:
                        return false;
                }
            }
        }
        public bool IsEnabledMenuPaste
        {
            get
            {
                switch (this.mTheme)
                {
                    case FormThemeTypes.Layout:
                    case FormThemeTypes.HeadLabel:
                    case FormThemeTypes.TailLabel:
                        // Paste is off during direct text input. Otherwise it is on only when the
                        // clipboard holds LayoutLocatedItemData, the format this editor uses for
                        // copied items.
                        if (textBoxInput.Visible)
                        {
                            return false;
                        }
                        else
                        {
                            System.Windows.Forms.IDataObject dataObject = Clipboard.GetDataObject();
                            return dataObject != null && dataObject.GetDataPresent(typeof(DalleTro.ClipboardData.LayoutLocatedItemData));
                        }
                    case FormThemeTypes.Input:
                        if (inputDesignControl.Visible)
                        {
                            return inputDesignControl.IsEnabledMenuPaste;
                        }
                        else if (smartInputDesignControl.Visible)
                        {
                            return smartInputDesignControl.IsEnabledMenuPaste;
                        }
                        else
                        {
                            return false;
                        }
                    default:
                        return false;
                }
            }
        }
        public bool IsEnabledMenuDelete
        {
            get
            {
                // Delete needs at least one selected item, no direct input, and one of the three
                // layout-editing themes.
                switch (this.mTheme)
                {
                    case FormThemeTypes.Layout:
                    case FormThemeTypes.HeadLabel:
                    case FormThemeTypes.TailLabel:
                        return mListTracker.Count != 0 && !textBoxInput.Visible;
                    case FormThemeTypes.Input:
                        return false;
                    default:
                        return false;
                }
            }
        }
        public bool IsEnabledToolPosition
        {
            get
            {
                switch (this.mTheme)
                {
                    case FormThemeTypes.Layout:
                    case FormThemeTypes.HeadLabel:
                    case FormThemeTypes.TailLabel:
                        // True as soon as one selected item either is not a LayoutItem or lets X
                        // or Y be edited. With no selection it is false.
                        if (textBoxInput.Visible)
                        {
                            return false;
                        }
                        else
                        {
                            bool enable = false;
                            foreach (Tracker tracker in mListTracker)
                            {
                                DalleTro.Elements.LayoutItem layoutItem = tracker.LocatedItem as DalleTro.Elements.LayoutItem;
                                if (layoutItem == null)
                                {
                                    enable = true;
                                    break;
                                }
                                else
                                {
                                    if ((layoutItem.IsEnabledX == true) || (layoutItem.IsEnabledY == true))
                                    {
                                        enable = true;
                                        break;
                                    }
                                }
                            }
                            return enable;
                        }
                    case FormThemeTypes.Input:
                    default:
                        return false;
                }
            }
        }
        public bool IsEnabledMenuRotate
        {
            get
            {
                // Rotate does not check the theme. It is on if any selected item allows rotation,
                // and off with no selection or during direct input.
                if (textBoxInput.Visible)
                {
                    return false;
                }
                else
                {
                    bool enable = false;
                    foreach (Tracker tracker in mListTracker)
                    {
                        if (tracker.LocatedItem.IsEnabledRotation == true)
                        {
                            enable = true;
                            break;
                        }
                    }
                    return enable;
                }
            }
        }
        /// <summary>
        /// The align commands need two or more selected items. The even-spacing commands (HEven and
        /// VEven) need three. All of them are off during direct input.
        /// </summary>
        public bool IsEnabledMenuLocateLeft { get { return textBoxInput.Visible ? false : mListTracker.Count >= 2; } }
        public bool IsEnabledMenuLocateRight { get { return textBoxInput.Visible ? false : mListTracker.Count >= 2; } }
        public bool IsEnabledMenuLocateCenter { get { return textBoxInput.Visible ? false : mListTracker.Count >= 2; } }
        public bool IsEnabledMenuLocateHEven { get { return textBoxInput.Visible ? false : mListTracker.Count >= 3; } }
        public bool IsEnabledMenuLocateTop { get { return textBoxInput.Visible ? false : mListTracker.Count >= 2; } }
        public bool IsEnabledMenuLocateBottom { get { return textBoxInput.Visible ? false : mListTracker.Count >= 2; } }
        public bool IsEnabledMenuLocateMiddle { get { return textBoxInput.Visible ? false : mListTracker.Count >= 2; } }
        public bool IsEnabledMenuLocateVEven { get { return textBoxInput.Visible ? false : mListTracker.Count >= 3; } }
        /// <summary>
        /// Group needs two or more selected items and is not blocked by direct input.
        /// </summary>
        public bool IsEnabledMenuGroup { get { return (mListTracker.Count >= 2); } }
        public bool IsEnabledMenuUngroup
        {
            get
            {
                // Ungroup is on when at least one selected item is itself a LayoutGroup.
                bool hasGroup = false;
                foreach (Tracker tracker in mListTracker)
                {
                    DalleTro.Elements.LayoutGroup layoutGroup = tracker.LocatedItem as DalleTro.Elements.LayoutGroup;
                    if (layoutGroup != null)
                    {
                        hasGroup = true;
                        break;
                    }
                }
                return hasGroup;
            }
        }
        public bool IsEnabledMenuRegroup
        {
            get
            {
                // Regroup is on when any selected item is a child of a group in
                // mLayout.RemovedGroups.
                bool hasGroup = false;
                foreach (Tracker tracker in mListTracker)
                {
                    foreach (DalleTro.Elements.LayoutGroup layoutGroup in mLayout.RemovedGroups)
                    {
                        if (layoutGroup.ContainsChild(tracker.LocatedItem))
                        {
                            hasGroup = true;
                            break;
                        }
                    }
                    if (hasGroup == true) break;
                }
                return hasGroup;
            }
        }
        public bool IsEnabledMenuBringToMostForward
        {
            get
            {
                if (textBoxInput.Visible)
                {
                    return false;
                }
                else
                {
                    // count is how many selected items appear in LocatedItems. If every one
                    // already fills the last count slots, the command would change nothing.
                    // Example: 5 items, selected at indices 3 and 4, count 2, so the limit is 3
                    // and neither index is below it, giving false. Selecting indices 1 and 4 gives
                    // true.
                    IList<DalleTro.Elements.ILayoutLocatedItem> locatedItems = mLayout.LocatedItems;
                    int count = 0;
                    foreach (Tracker tracker in mListTracker)
                    {
                        if (locatedItems.Contains(tracker.LocatedItem))
                        {
                            count++;
                        }
                    }
                    if (count <= 0)
                    {
                        return false;
                    }
                    else
                    {
                        bool enabled = false;
                        foreach (Tracker tracker in mListTracker)
                        {
                            int index = locatedItems.IndexOf(tracker.LocatedItem);
                            if (index >= 0 && index < locatedItems.Count - count)
                            {
                                enabled = true;
                                break;
                            }
                        }
                        return enabled;
                    }
                }
            }
        }
        public bool IsEnabledMenuBringToMostBack
        {
            get
            {
                if (textBoxInput.Visible)
                {
                    return false;
                }
                else
                {
                    // The mirror of IsEnabledMenuBringToMostForward: true if any selected item
                    // sits at an index of count or more, meaning it is not already in the first
                    // count slots. Example: selected at 0 and 1 with count 2 gives false.
                    IList<DalleTro.Elements.ILayoutLocatedItem> locatedItems = mLayout.LocatedItems;
                    int count = 0;
                    foreach (Tracker tracker in mListTracker)
                    {
                        if (locatedItems.Contains(tracker.LocatedItem))
                        {
                            count++;
                        }
                    }
                    if (count <= 0)
                    {
                        return false;
                    }
                    else
                    {
                        bool enabled = false;
                        foreach (Tracker tracker in mListTracker)
                        {
                            int index = locatedItems.IndexOf(tracker.LocatedItem);
                            if (index >= count)
                            {
                                enabled = true;
                                break;
                            }
                        }
                        return enabled;
                    }
                }
            }
        }
        public bool IsEnabledMenuBringToForward
        {
            get
            {
                if (textBoxInput.Visible)
                {
                    return false;
                }
                else if (this.mListTracker.Count == 0)
                {
                    return false;
                }
                else
                {
                    // Finds the highest index of the selected items in LocatedItems. The command
                    // is off when that item is already last. If no selected item is in the list,
                    // index stays 0, so the result is true unless the list has exactly one entry.
                    IList<DalleTro.Elements.ILayoutLocatedItem> locatedItems = mLayout.LocatedItems;
                    int index = 0;
                    foreach (Tracker tracker in mListTracker)
                    {
                        int i = locatedItems.IndexOf(tracker.LocatedItem);
                        if (i >= 0)
                        {
                            index = Math.Max(index, i);
                        }
                    }
                    return !(index == locatedItems.Count - 1);
                }
            }
        }
        public bool IsEnabledMenuBringToBack
        {
            get
            {
                if (textBoxInput.Visible)
                {
                    return false;
                }
                else if (this.mListTracker.Count == 0)
                {
                    return false;
                }
                else
                {
                    // Finds the lowest index of the selected items. The command is off when it is
                    // already 0. If none is found, index stays at Count-1, so the result is true
                    // unless that is 0.
                    IList<DalleTro.Elements.ILayoutLocatedItem> locatedItems = mLayout.LocatedItems;
                    int index = locatedItems.Count - 1;
                    foreach (Tracker tracker in mListTracker)
                    {
                        int i = locatedItems.IndexOf(tracker.LocatedItem);
                        if (i >= 0)
                        {
                            index = Math.Min(index, i);
                        }
                    }
                    return !(index == 0);
                }
            }
        }
        public bool IsEnabledMenuChangeObjectType
        {
            get
            {
                // Also off during direct text input and with any selection other than exactly one
                // item.
                if (textBoxInput.Visible)
                {
                    return false;
                }
                else if (this.mListTracker.Count != 1)
                {
                    return false;
                }
                else
                {
                    DalleTro.Elements.LayoutItemField item = mListTracker[0].LocatedItem as DalleTro.Elements.LayoutItemField;
                    if (item == null)
                    {
                        return false;
                    }
                    else
                    {
                        DalleTro.Files.DataTypes dataType = item.DataType;
                        // Type change needs exactly one field item that holds Text or TimeStamp
                        // data and is a text, price or date-time item.
                        if (dataType == DalleTro.Files.DataTypes.Text || dataType == DalleTro.Files.DataTypes.TimeStamp)
                        {
                            if (item is DalleTro.Elements.LayoutItemText)
                            {
                                return true;
                            }
                            else if (item is DalleTro.Elements.LayoutItemPrice)
                            {
                                return true;
                            }
                            else if (item is DalleTro.Elements.LayoutItemDateTime)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
        }
        public bool IsVisibleMenuTable
        {
            get
            {
                // The table menu is shown only when the selection is not empty and every selected
                // item is a LayoutItemTable.
                if (this.mListTracker.Count <= 0)
                {
                    return false;
                }
                else
                {
                    bool visible = true;
                    foreach (Tracker tracker in this.mListTracker)
                    {
                        if (tracker.LocatedItem is DalleTro.Elements.LayoutItemTable == false)
                        {
                            visible = false;
                            break;
                        }
                    }
                    return visible;
                }
            }
        }
        public bool IsEnabledMenuCombineCell
        {
            get
            {
                // Any non-table in the selection ends the loop with false. Otherwise this is true
                // if some entry inside a table's selected cell range is false.
                bool enable = false;
                foreach (Tracker tracker in mListTracker)
                {
                    DalleTro.Elements.LayoutItemTable layoutItemTable = tracker.LocatedItem as DalleTro.Elements.LayoutItemTable;
                    if (layoutItemTable == null)
                    {
                        enable = false;
                        break;
                    }

                    Tracker.SelectingTableCellRange rng = tracker.SelectingTableCell;
                    bool[] lowerCombine = layoutItemTable.LowerCombine;
                    // LowerCombine is read row-major with ColCount entries per row, for rows from
                    // the start row up to but not including the end row. Example: ColCount 3, rows
                    // 0-1 and cols 0-1 check entries 0 and 1.
                    for (int a = rng.SelectedRowStartIndex; a < rng.SelectedRowEndIndex && !enable; a++)
                    {
                        for (int b = rng.SelectedColStartIndex; b <= rng.SelectedColEndIndex && !enable; b++)
                        {
                            if (lowerCombine[a * layoutItemTable.ColCount + b] == false)
                            {
                                enable = true;
                                break;
                            }
                        }
                        if (enable == true) break;
                    }
                    bool[] rightCombine = layoutItemTable.RightCombine;
                    // RightCombine has ColCount-1 entries per row, read for columns from the start
                    // column up to but not including the end column. Example: ColCount 3, rows 0-1
                    // and col 0 check entries 0 and 2.
                    for (int a = rng.SelectedColStartIndex; a < rng.SelectedColEndIndex && !enable; a++)
                    {
                        for (int b = rng.SelectedRowStartIndex; b <= rng.SelectedRowEndIndex && !enable; b++)
                        {
                            if (rightCombine[b * (layoutItemTable.ColCount - 1) + a] == false)
                            {
                                enable = true;
                                break;
                            }
                        }
                        if (enable == true) break;
                    }
                }
                return enable;
            }
        }
        public bool IsEnabledMenuSplitCell
        {
            get
            {
                // Same scan as IsEnabledMenuCombineCell over the same ranges, but it looks for an
                // entry that is true.
                bool enable = false;
                foreach (Tracker tracker in mListTracker)
                {
                    DalleTro.Elements.LayoutItemTable layoutItemTable = tracker.LocatedItem as DalleTro.Elements.LayoutItemTable;
                    if (layoutItemTable == null)
                    {
                        enable = false;
                        break;
                    }

                    Tracker.SelectingTableCellRange rng = tracker.SelectingTableCell;
                    bool[] lowerCombine = layoutItemTable.LowerCombine;
                    for (int a = rng.SelectedRowStartIndex; a < rng.SelectedRowEndIndex && !enable; a++)
                    {
                        for (int b = rng.SelectedColStartIndex; b <= rng.SelectedColEndIndex && !enable; b++)
                        {
                            if (lowerCombine[a * layoutItemTable.ColCount + b] == true)
                            {
                                enable = true;
                                break;
                            }
                        }
                        if (enable == true) break;
                    }
                    bool[] rightCombine = layoutItemTable.RightCombine;
                    for (int a = rng.SelectedColStartIndex; a < rng.SelectedColEndIndex && !enable; a++)
                    {
                        for (int b = rng.SelectedRowStartIndex; b <= rng.SelectedRowEndIndex && !enable; b++)
                        {
                            if (rightCombine[b * (layoutItemTable.ColCount - 1) + a] == true)
                            {
                                enable = true;
                                break;
                            }
                        }
                        if (enable == true) break;
                    }
                }
                return enable;
            }
        }
        public bool IsEnabledMenuEqualizeRowHeight
        {
            get
            {
                // Per table, true when two or more rows are selected, or when no rows are selected
                // and the table has two or more rows. A non-table in the selection sets false and
                // stops.
                bool enable = false;
                foreach (Tracker tracker in mListTracker)
                {
                    DalleTro.Elements.LayoutItemTable layoutItemTable = tracker.LocatedItem as DalleTro.Elements.LayoutItemTable;
                    if (layoutItemTable == null)
                    {
                        enable = false;
                        break;
                    }
                    Tracker.SelectingTableCellRange area = tracker.SelectingTableCell;
                    if (area.SelectedRowCount >= 2)
                    {
                        enable = true;
                    }
                    else if (area.SelectedRowCount <= 0 && layoutItemTable.RowCount >= 2)
                    {
                        enable = true;
                    }
                }
                return enable;
            }
        }
        public bool IsEnableMenuEqualizeColumnWidth
        {
            get
            {
                // Column version of IsEnabledMenuEqualizeRowHeight, using SelectedColCount and
                // ColCount.
                bool enable = false;
                foreach (Tracker tracker in mListTracker)
                {
                    DalleTro.Elements.LayoutItemTable layoutItemTable = tracker.LocatedItem as DalleTro.Elements.LayoutItemTable;
                    if (layoutItemTable == null)
                    {
                        enable = false;
                        break;
                    }
                    Tracker.SelectingTableCellRange area = tracker.SelectingTableCell;
                    if (area.SelectedColCount >= 2)
                    {
                        enable = true;
                    }
                    else if (area.SelectedColCount <= 0 && layoutItemTable.ColCount >= 2)
                    {
                        enable = true;
                    }
                }
                return enable;
            }
        }
    }
}
