/*
 * Shows label layouts page by page in a print preview, with page navigation, a choice between
 * alternative layouts, zoom and scrolling. The window is built either from a list of PreviewLayout
 * objects, whose original Layout references are saved and put back on close, or from a preset
 * table with its data rows. On Shown, SetPage picks the ProjectLayout for the page, clones it and
 * hands it to SetLayout, which builds mLayout and calls ResizeLayout to set the zoom, the layout
 * origin and the scroll bar ranges. Paint renders mLayout into the cached bitmap mLayoutBmpBuf,
 * rebuilt only when mLayoutUpdate is set, and rotates it to the sheet rotation. Scroll bars and
 * the mouse wheel move mLayout.Origin through SetHScrollPosition and SetVScrollPosition, with the
 * axes swapped for 90 and 270 degree rotation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using LorveVelEmu.Language;
using LorveVelEmu.Properties;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Help;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace LorveVelEmu
{
    public partial class PreviewWindow : Form
    {
        /// <summary>
        /// How ResizeLayout chooses mZoom: Fixed keeps the value set by the zoom buttons, and
        /// Adjustment recomputes it on every resize so the sheet fits the visible area.
        /// </summary>
        public enum ZoomTypes
        {
            /// <summary>
            /// ResizeLayout also falls back to this type when a fitted zoom had to be clamped to
            /// the configured minimum or maximum.
            /// </summary>
            Fixed,
            Adjustment,
        }

        /// <summary>
        /// Base origin that the scroll positions are measured from; SetHScrollPosition and
        /// SetVScrollPosition add or subtract the bar value from it to get mLayout.Origin. It stays
        /// (0,0) until the first ResizeLayout, which treats an empty offset as the first display.
        /// </summary>
        PointF mLayoutOffset;
        /// <summary>
        /// Fixed or Adjustment; switched by the zoom buttons and forced back to Fixed by
        /// ResizeLayout when a fitted value is clamped.
        /// </summary>
        ZoomTypes mZoomType;
        /// <summary>
        /// Zoom in percent, where 100 is actual size; ResizeLayout keeps it between
        /// Settings.MinLargeRate and Settings.MaxLargeRate.
        /// </summary>
        float mZoom;

        /// <summary>
        /// Layouts to preview, one entry per page in dump mode; stays null when the window is built
        /// from a preset table.
        /// </summary>
        List<PreviewLayout> mPreviewLayouts;
        /// <summary>
        /// Maps each selectable ProjectLayout to the Layout it referenced at construction.
        /// SetLayout and FormClosed use it to put the original object back after a clone has
        /// replaced it; it is null for preset previews, so those restore paths are skipped.
        /// </summary>
        Dictionary<ProjectLayout, Layout> mLayoutReferences;

        /// <summary>
        /// Preset table and rows used instead of mPreviewLayouts; both stay null when the window is
        /// built from preview layouts.
        /// </summary>
        PresetTable mPresetTable;
        List<DataRow> mPresetData;

        /// <summary>
        /// The layout that is drawn, possibly a CombinedLayout or a SetPrintLayout wrapper; null
        /// until SetPage first calls SetLayout. Paint, GetScrollRectangle and UpdateToolButtonPage
        /// read it without a null check, and the exceptions this causes are caught by their
        /// callers.
        /// </summary>
        ILayoutPreview mLayout;
        LayoutItem.EditMode mEditMode;
        /// <summary>
        /// Scroll rectangle and rotation from the last ResizeLayout; Paint compares the current
        /// values with these to know when a resize is due.
        /// </summary>
        RectangleF mPreviousScrollRectangle;
        SheetRotationTypes mPreviousSheetRotation;
        /// <summary>
        /// Cached rendering of the sheet in screen orientation, drawn unscaled below the toolbar on
        /// each paint and freed in PreviewWindow_Disposed.
        /// </summary>
        Bitmap mLayoutBmpBuf;
        /// <summary>
        /// Set whenever the zoom, page, scroll position or colours change, so the next Paint
        /// rebuilds mLayoutBmpBuf instead of reusing it.
        /// </summary>
        bool mLayoutUpdate;

        /// <summary>
        /// True between ResizeBegin and ResizeEnd, so the Resize events raised during a drag skip
        /// ResizeLayout and ResizeEnd does the work once.
        /// </summary>
        bool mUserResizing;
        /// <summary>
        /// Format string for the page count label, passed to string.Format with the total as its
        /// only argument; taken from one part of the label's resource text in Initialize.
        /// </summary>
        string mPageCountFormatString;
        /// <summary>
        /// Page shown now: 1-based, with 0 for the head label page and PageCount + 1 for the tail
        /// label page. In dump mode it indexes the layouts first and then the preset rows. It
        /// starts at 0 so that the first SetPage(1) counts as a change.
        /// </summary>
        int mCurrentPage;

        /// <summary>
        /// Builds a preview over the given layouts. The layout order gives the dump page order, and
        /// the layout references found here are the ones FormClosed restores.
        /// </summary>
        public PreviewWindow(IList<PreviewLayout> previewLayouts, LayoutItem.EditMode editMode, bool isUsingMultipleLayouts)
        {
            InitializeComponent();

            // Initialize is given the edit mode as a parameter because mEditMode is only assigned
            // at the end of the constructor.
            Initialize(editMode, null);
            
            // The list is copied, so later changes to the caller's list do not change the pages of
            // this window.
            mPreviewLayouts = new List<PreviewLayout>(previewLayouts);

            mLayoutReferences = new Dictionary<ProjectLayout, Layout>();
            foreach (var pl in mPreviewLayouts)
            {
                foreach (var l in pl.SelectableLayouts)
                {
                    // The indexer is used instead of Add, so a ProjectLayout listed by more than
                    // one PreviewLayout does not throw; the last reference seen is kept.
                    mLayoutReferences[l] = l.LayoutReference;
                }
            }
            
            mEditMode = editMode;
        }

        /// <summary>
        /// Builds a preview over preset rows; mLayoutReferences stays null, so no layout references
        /// are put back on close.
        /// </summary>
        public PreviewWindow(PresetTable presetTable, IList<DataRow> presetData, LayoutItem.EditMode editMode, int selectedLayout)
        {
            InitializeComponent();

            // Passing the preset table makes Initialize pick the preset variant of the dump label
            // text.
            Initialize(editMode, presetTable);

            mPresetTable = presetTable;
            // The rows are copied, so the page list is fixed for the life of the window.
            mPresetData = new List<DataRow>(presetData);

            mEditMode = editMode;
        }

        /// <summary>
        /// Hides Form.ClientRectangle with the area left for the sheet: the full client area minus
        /// the toolbar at the top, the vertical bar at the right and the horizontal bar at the
        /// bottom. For example, a 600x400 client with 17-pixel bars and a 25-pixel toolbar gives
        /// (0, 25, 583, 358). Code that reads base.ClientRectangle, as AdjustScrollbar does, still
        /// gets the full area.
        /// </summary>
        new public Rectangle ClientRectangle
        {
            get
            {
                Rectangle rectangle = base.ClientRectangle;

                rectangle.Width -= vScrollBarPreview.Width;
                rectangle.Y += toolStripPreview.Height;
                rectangle.Height -= (hScrollBarPreview.Height + toolStripPreview.Height);

                return rectangle;
            }
        }

        public SheetRotationTypes SheetRotation
        {
            get
            {
                // Falls back to no rotation while no layout is set, so the drawing and coordinate
                // code can run before the first page is loaded.
                LayoutSettings settings = mLayout == null ? null : mLayout.Settings;
                return settings == null ? SheetRotationTypes.Rotation0 : settings.SheetRotation;
            }
        }

        /// <summary>
        /// Number of content pages, without the head and tail label pages; callers add 1 to it for
        /// the tail page.
        /// </summary>
        public int PageCount
        {
            get
            {
                int total;
                // Any failure, for example an input value that is not a number, makes the count 1,
                // so navigation still has a single page to show.
                try
                {
                    // In dump mode every layout and every preset row is one page, so the count is
                    // their sum; with 3 layouts and no preset data it is 3.
                    if (mEditMode == LayoutItem.EditMode.DumpPreview)
                    {
                        // Dump
                        total = 0;

                        if (mPreviewLayouts != null)
                        {
                            // LAYOUT
                            total += mPreviewLayouts.Count;
                        }
                        if (mPresetData != null)
                        {
                            // PRESET
                            total += mPresetData.Count;
                        }
                        
                        return total;
                    }
                    else
                    {
                        // In preview mode the count is the layout's print quantity, read from its
                        // text input value; "12" gives 12 pages, and an empty text throws and is
                        // turned into 1 by the catch below.
                        if (mLayout == null)
                        {
                            return 0;
                        }
                        else
                        {
                            return int.Parse(mLayout.ItemPrintQuantity.InputValue, CultureInfo.InvariantCulture);
                        }
                    }
                }
                catch
                {
                    return 1;
                }
            }
        }

        public int CurrentPage
        {
            get { return mCurrentPage; }
        }

        /// <summary>
        /// Connected in Initialize; frees the cached sheet bitmap when the form is disposed.
        /// </summary>
        void PreviewWindow_Disposed(object sender, EventArgs e)
        {
            try
            {
                if (mLayoutBmpBuf != null)
                {
                    mLayoutBmpBuf.Dispose();
                    mLayoutBmpBuf = null;
                }
            }
            catch
            {
            }
        }

        // Operating an object
        void PreviewWindow_Load(object sender, EventArgs e)
        {
            // The scroll bars are sized to the system metrics before the first layout is shown; if
            // that fails the error is shown and the window closes.
            try
            {
                AdjustScrollbar();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }

        /// <summary>
        /// The finally block fills the page list, the page count label and the button states even
        /// when SetPage(1) throws, so the toolbar is in a known state; any error that escapes is
        /// shown and the window closes.
        /// </summary>
        void PreviewWindow_Shown(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    SetPage(1);
                }
                finally
                {
                    SetTotalPages(PageCount);

                    UpdateToolButtonPage();
                    UpdateToolButton();

                    // With a variable label SetLayout has already resized the items and the sheet
                    // height, so the layout is resized once more with the current zoom after the
                    // toolbar has been set up.
                    if (mLayout != null && mLayout.Settings != null
                        && mLayout.Settings.IsEnabledVariableLabel)
                    {
                        ResizeLayout(mZoom);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }

        /// <summary>
        /// Puts every selectable layout's original LayoutReference back from mLayoutReferences,
        /// replacing the clones that SetPage and SetLayout assigned while the window was open.
        /// </summary>
        void PreviewWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (mPreviewLayouts != null && mLayoutReferences != null)
                {
                    foreach (PreviewLayout pl in mPreviewLayouts)
                    {
                        foreach (ProjectLayout l in pl.SelectableLayouts)
                        {
                            l.LayoutReference = mLayoutReferences[l];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Scrolls vertically by SmallChange times the system wheel line count for each wheel
        /// notch. With e.Delta 120, a scroll delta of 120 and 3 lines, delta is 3 and the value
        /// moves up by 30. Because of integer division, a delta smaller than one notch moves
        /// nothing.
        /// </summary>
        void PreviewWindow_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                // With the bar disabled the sheet fits vertically, so the wheel has nothing to
                // scroll.
                if (!(vScrollBarPreview.Enabled))
                {
                    return;
                }

                int delta = e.Delta / SystemInformation.MouseWheelScrollDelta
                    * SystemInformation.MouseWheelScrollLines;
                // The highest value a WinForms bar reaches through its own UI is Maximum -
                // LargeChange + 1, so the wheel is clamped to the same limit; with Maximum 416 and
                // LargeChange 100 that is 317.
                int maximumPosition = vScrollBarPreview.Maximum - vScrollBarPreview.LargeChange + 1;
                int newValue = vScrollBarPreview.Value - vScrollBarPreview.SmallChange * delta;

                newValue = Math.Max(newValue, vScrollBarPreview.Minimum);
                newValue = Math.Min(newValue, maximumPosition);
                vScrollBarPreview.Value = newValue;

                // The origin is updated from the clamped bar value, not from newValue, so the bar
                // and the layout agree.
                SetVScrollPosition(vScrollBarPreview.Value, maximumPosition);

                // Refresh repaints at once, and the flag makes that paint rebuild the buffer at
                // the new origin.
                mLayoutUpdate = true;
                Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PreviewWindow_ResizeBegin(object sender, EventArgs e)
        {
            try
            {
                mUserResizing = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The resize skipped during the drag is done once here, before the flag is cleared.
        /// </summary>
        void PreviewWindow_ResizeEnd(object sender, EventArgs e)
        {
            try
            {
                ResizeLayout(mZoom);
                mUserResizing = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PreviewWindow_Resize(object sender, EventArgs e)
        {
            try
            {
                // Resize events also come from maximizing, restoring or the initial layout, when
                // no drag is running; they resize only once a layout exists.
                if (!mUserResizing && mLayout != null)
                {
                    ResizeLayout(mZoom);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PreviewWindow_SystemColorsChanged(object sender, EventArgs e)
        {
            try
            {
                // The buffer holds colours taken from the old system palette, so it is rebuilt on
                // the next paint.
                mLayoutUpdate = true;
                Invalidate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Drawing
        void PreviewWindow_Paint(object sender, PaintEventArgs e)
        {
            // Any exception in this handler, for example while no layout is set yet, skips drawing
            // for this paint.
            try
            {
                RectangleF currentScrollRectangle = GetScrollRectangle();

                // Resize when the scroll area or the sheet rotation has changed
                SheetRotationTypes sheetRotation = SheetRotation;

                // A resize is also triggered from paint, because a new scroll area or rotation can
                // come from the layout itself and not only from the window size.
                if (mPreviousScrollRectangle != currentScrollRectangle ||
                    mPreviousSheetRotation != sheetRotation)
                {
                    ResizeLayout(mZoom);
                }

                Rectangle clientRect = ClientRectangle;
                // The client area is turned into layout orientation, so for 90 and 270 degrees the
                // width and height swap. A 583x358 area at 90 degrees gives a size of (-358, 583),
                // and the Abs calls turn it into 358x583.
                Rectangle layoutRect = ClientToLayout(clientRect, clientRect);
                Size clientSize = new Size(Math.Abs(layoutRect.Width), Math.Abs(layoutRect.Height));

                // The time of becoming invalid (Invalidate) and the time of redrawing
                if (mLayoutBmpBuf == null || mLayoutUpdate)
                {
                    // Each rebuild makes a fresh bitmap, since the client size may have changed
                    // since the last one.
                    if (mLayoutBmpBuf != null)
                    {
                        mLayoutBmpBuf.Dispose();
                        mLayoutBmpBuf = null;
                    }

                    if (mLayoutBmpBuf == null)
                    {
                        // Creating the bitmap from e.Graphics gives it the resolution of the
                        // screen the form is drawn on.
                        mLayoutBmpBuf = new Bitmap(clientSize.Width, clientSize.Height, e.Graphics);
                    }

                    using (Graphics g = Graphics.FromImage(mLayoutBmpBuf))
                    {
                        // Draws the mount background into the buffer first and updates the
                        // rotation icon; the layout items are laid over it below.
                        InitializeLayout(g);

                        using (Bitmap bmp = new Bitmap(clientSize.Width, clientSize.Height, e.Graphics))
                        {
                            // In dump mode every page is a different layout, so each is drawn as
                            // its own first page; in preview the current page number decides
                            // variable content.
                            int currentPage;
                            if (mEditMode == LayoutItem.EditMode.DumpPreview)
                            {
                                currentPage = 1;
                            }
                            else
                            {
                                currentPage = mCurrentPage;
                            }
                            // Page 0 is the head label page and PageCount + 1 the tail label page;
                            // for example, with 3 pages the tail label page is 4.
                            bool isHeadLabel = (currentPage == 0);
                            bool isTailLabel = (currentPage == PageCount + 1);
                            // The items are drawn into a separate bitmap, so its background can be
                            // made transparent before it is laid over the mount.
                            mLayout.DrawItem(bmp, mEditMode, currentPage, 1, isHeadLabel, isTailLabel);

                            ImageAttributes attr = new ImageAttributes();
                            ColorMap colorMap = new ColorMap();
                            // Pixels exactly equal to the layout's sheet colour become
                            // transparent, so only the drawn items cover the mount drawn in the
                            // buffer.
                            colorMap.OldColor = mLayout.SheetColor;
                            colorMap.NewColor = Color.Transparent;
                            ColorMap[] colorMaps = { colorMap };
                            attr.SetRemapTable(colorMaps, ColorAdjustType.Bitmap);

                            Rectangle destRect = new Rectangle(0, 0, clientSize.Width, clientSize.Height);
                            g.DrawImage(bmp, destRect, 0, 0, clientSize.Width, clientSize.Height, GraphicsUnit.Pixel, attr);
                        }
                    }

                    // Rotation of sheet
                    switch (SheetRotation)
                    {
                        // The buffer is drawn in layout orientation and turned to screen
                        // orientation here; a 90 degree sheet is turned 270 degrees clockwise, and
                        // a 270 degree sheet 90 degrees clockwise. Afterwards its size matches the
                        // client area again.
                        case SheetRotationTypes.Rotation90:
                            mLayoutBmpBuf.RotateFlip(RotateFlipType.Rotate270FlipNone);
                            break;

                        case SheetRotationTypes.Rotation180:
                            mLayoutBmpBuf.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            break;

                        case SheetRotationTypes.Rotation270:
                            mLayoutBmpBuf.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            break;

                        case SheetRotationTypes.Rotation0:
                            break;
                    }

                    // Cleared only after a full rebuild, so later paints reuse the buffer until
                    // something sets the flag again.
                    mLayoutUpdate = false;
                }

                // The buffer is drawn at the sheet area's top-left, below the toolbar;
                // AppWorkspace fills any part of the window it does not cover.
                e.Graphics.Clear(SystemColors.AppWorkspace);
                e.Graphics.DrawImageUnscaled(mLayoutBmpBuf, clientRect.X, clientRect.Y);
            }
            catch
            {
            }
        }

        void PreviewWindow_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the request handled stops it from reaching parent controls, so only this
                // window's help topic opens.
                hlpevent.Handled = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void toolStripButtonGoToPrevious_Click(object sender, EventArgs e)
        {
            try
            {
                // SetPage clamps the page, so stepping below the first page stays on the first
                // one.
                SetPage(mCurrentPage - 1);
                UpdateToolButtonPage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void toolStripButtonGoToNext_Click(object sender, EventArgs e)
        {
            try
            {
                // SetPage clamps the page, so stepping past the last page stays on the last one.
                SetPage(mCurrentPage + 1);
                UpdateToolButtonPage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void toolStripButtonGoToTop_Click(object sender, EventArgs e)
        {
            try
            {
                // Reading the settings throws while no layout is set, and the catch below shows
                // the error instead.
                bool isHeadLabel = mLayout.Settings.IsHeadLabel;

                int page;
                switch (mEditMode)
                {
                    case LayoutItem.EditMode.Preview:
                        // In preview with a head label the first page is the head label page 0;
                        // otherwise it is page 1.
                        page = isHeadLabel ? 0 : 1;
                        break;
                    case LayoutItem.EditMode.DumpPreview:
                    default:
                        page = 1;
                        break;
                }

                SetPage(page);
                UpdateToolButtonPage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void toolStripButtonGoToEnd_Click(object sender, EventArgs e)
        {
            try
            {
                bool isTailLabel = mLayout.Settings.IsTailLabel;

                int total = PageCount;
                int page;
                switch (mEditMode)
                {
                    case LayoutItem.EditMode.Preview:
                        // In preview with a tail label the last page is the tail label page total
                        // + 1; with 5 pages that is 6.
                        page = isTailLabel ? total + 1 : total;
                        break;
                    case LayoutItem.EditMode.DumpPreview:
                    default:
                        page = total;
                        break;
                }

                SetPage(page);
                UpdateToolButtonPage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void toolStripComboBoxCurrentPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                int page;

                // The item text is parsed first; text that is not a number, such as the head or
                // tail label text, makes int.Parse throw and is handled in the catch.
                string selectedItem = toolStripComboBoxCurrentPage.SelectedItem as string;

                // Page switching processing method selection
                try
                {
                    // A value converted from a character string was set for page switching processing
                    int num = int.Parse(selectedItem, CultureInfo.InvariantCulture);
                    // In dump mode the items are layout numbers, which can repeat and are not page
                    // numbers, so the page is the item's position; the third item is page 3.
                    if (mEditMode == LayoutItem.EditMode.DumpPreview)
                    {
                        // In dump mode the item text is the number, the page is the index
                        page = toolStripComboBoxCurrentPage.SelectedIndex + 1;
                        // SelectedIndex -1 gives page 0, which is not a dump page, so the current
                        // page is kept.
                        if (page <= 0)
                        {
                            // For insurance
                            page = mCurrentPage;
                        }
                    }
                    else
                    {
                        // Use the page number that was entered
                        page = num;
                    }
                }
                catch
                {
                    // Set the page switch process to the current page
                    page = mCurrentPage;

                    // Head label selected: page 0; tail label selected: page PageCount + 1
                    if (mLayout != null && mEditMode != LayoutItem.EditMode.DumpPreview)
                    {
                        // The label texts map to the extra pages: with head and tail labels and 3
                        // pages, the items are head, 1, 2, 3, tail, and choosing tail gives page
                        // 4.
                        if (mLayout.Settings.IsHeadLabel
                            && String.Equals(selectedItem, Strings.HeadLabel))
                        {
                            page = 0;
                        }
                        else if (mLayout.Settings.IsTailLabel
                            && String.Equals(selectedItem, Strings.TailLabel))
                        {
                            page = PageCount + 1;
                        }
                    }
                }

                // The page is clamped inside SetPage, and an out-of-range number lands on the
                // nearest valid page.
                SetPage(page);

                UpdateToolButtonPage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lets the user type a page into the combo box and confirm with Enter; other keys are left
        /// to the default handling.
        /// </summary>
        void toolStripComboBoxCurrentPage_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Keys keyData = e.KeyData;
                if (keyData == Keys.Return)
                {
                    //page switching process
                    string text = toolStripComboBoxCurrentPage.Text;

                    // Page switching processing method selection
                    int page;
                    // In preview the typed number is the page itself, even past the 100 entries
                    // the list holds; in dump mode it is matched against the listed layout
                    // numbers.
                    try
                    {
                        // A value converted from a character string was set for page switching processing
                        int num = int.Parse(text, CultureInfo.InvariantCulture);
                        if (mEditMode == LayoutItem.EditMode.DumpPreview)
                        {
                            // Look up the entered number in the list;
                            // if it is not found, stay on the current page
                            page = 0;
                            // The first item with the typed number wins. With items "5", "12",
                            // "5", typing 5 goes to page 1, and items that are not numbers are
                            // skipped by the inner catch.
                            var items = toolStripComboBoxCurrentPage.Items;
                            var itemCount = items.Count;
                            for (int i = 0; i < itemCount; ++i)
                            {
                                try
                                {
                                    int itemNumber = int.Parse(items[i] as string);
                                    if (itemNumber == num)
                                    {
                                        page = i + 1;
                                        break;
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // Page 0 means no item matched, so the current page stays.
                            if (page <= 0)
                            {
                                // For insurance
                                page = mCurrentPage;
                            }
                        }
                        else
                        {
                            // Use the page number that was entered
                            page = num;
                        }
                    }
                    catch
                    {
                        // Set the page switch process to the current page
                        page = mCurrentPage;
                    }
                    // On a parse failure page is mCurrentPage, so SetPage only puts the current
                    // page's text back in the box.
                    SetPage(page);

                    UpdateToolButtonPage();
                    
                    e.Handled = true;   // Ding sound measures
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void toolStripComboBoxLayout_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The preset branch and the dump layout branch look up the page's entry by
            // mCurrentPage - 1, which assumes the current page is 1 or higher.
            if (mPreviewLayouts != null)
            {
                // LAYOUT

                PreviewLayout previewLayout = mPreviewLayouts[mEditMode == LayoutItem.EditMode.DumpPreview ? mCurrentPage - 1 : 0];
                // The choice is stored on the PreviewLayout, so SetLayoutNames and later visits to
                // the page show the same selection.
                previewLayout.SelectedLayoutIndex = toolStripComboBoxLayout.SelectedIndex;

                // The selected ProjectLayout is passed without the cloning SetPage does; SetLayout
                // clones its Layout only when it is still the saved original in mLayoutReferences.
                SetLayout(previewLayout.SelectedLayout);
            }
            else if (mPresetTable != null && mPresetData != null)
            {
                // PRESET

                DataRow dataRow = mPresetData[mCurrentPage - 1];

                // The combo items were built in SetLayoutNames from the same row, so this rebuilds
                // the same candidate list to find the chosen one.
                List<ProjectPresetLayout> projectPresetLayouts;
                if (mPresetTable.UseMultipleLayout)
                {
                    projectPresetLayouts = mPresetTable.GetProjectPresetLayoutList(dataRow);
                }
                else
                {
                    projectPresetLayouts = new List<ProjectPresetLayout>(new ProjectPresetLayout[] { mPresetTable.GetProjectPresetLayout(dataRow) });
                }

                // The candidates are matched by their text, because the combo holds the
                // ProjectPresetLayout objects whose ToString gives that text; the first match wins
                // and no match leaves the layout unchanged.
                string layoutNo = toolStripComboBoxLayout.SelectedItem.ToString();
                foreach (ProjectPresetLayout projectPresetLayout in projectPresetLayouts)
                {
                    if (projectPresetLayout.ToString() == layoutNo)
                    {
                        // Fills the row's data into the chosen preset layout before it is shown.
                        ProjectPresetLayout projectLayout = mPresetTable.SetDataToPresetLayout(dataRow, projectPresetLayout, mEditMode);
                                     
                        SetLayout(projectLayout);
                        break;
                    }
                }
            }
        }

        // Enlarging and reduction
        void toolStripButtonZoomIn_Click(object sender, EventArgs e)
        {
            // Raises the zoom by Settings.IncreaseLargeRate, capped at MaxLargeRate. For example,
            // with a step of 25 and a cap of 400, 390 becomes 400 and 400 stays 400.
            try
            {
                Settings settings = Settings.Default;

                float zoom = mZoom + settings.IncreaseLargeRate;
                zoom = Math.Min(zoom, settings.MaxLargeRate);

                // Also leaves fit-to-window mode when the value does not change, so clicking at
                // the cap still fixes the fitted zoom.
                if (mZoom != zoom || mZoomType != ZoomTypes.Fixed)
                {
                    mZoomType = ZoomTypes.Fixed;
                    ResizeLayout(zoom);
                }

                UpdateToolButton();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void toolStripButtonZoomOut_Click(object sender, EventArgs e)
        {
            try
            {
                Settings settings = Settings.Default;

                // Lowers the zoom by the same step, held at MinLargeRate; in fit mode it steps
                // from the fitted value that ResizeLayout stored in mZoom.
                float zoom = mZoom - settings.IncreaseLargeRate;
                zoom = Math.Max(zoom, settings.MinLargeRate);

                if (mZoom != zoom || mZoomType != ZoomTypes.Fixed)
                {
                    mZoomType = ZoomTypes.Fixed;
                    ResizeLayout(zoom);
                }

                UpdateToolButton();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void toolStripButtonZoomNormal_Click(object sender, EventArgs e)
        {
            try
            {
                // 100 percent is actual size; the check below skips the resize when the zoom is
                // already fixed at 100.
                float zoom = 100.0f;

                if (mZoom != zoom || mZoomType != ZoomTypes.Fixed)
                {
                    mZoomType = ZoomTypes.Fixed;
                    ResizeLayout(zoom);
                }

                UpdateToolButton();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void toolStripButtonZoomAdjust_Click(object sender, EventArgs e)
        {
            try
            {
                // The value passed to ResizeLayout does not matter here, because in fit mode it
                // computes the zoom from the window and sheet sizes.
                if (mZoomType != ZoomTypes.Adjustment)
                {
                    mZoomType = ZoomTypes.Adjustment;
                    ResizeLayout(mZoom);
                }

                UpdateToolButton();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void toolStripButtonShowHelp_Click(object sender, EventArgs e)
        {
            try
            {
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// e.NewValue is used because Value still holds the old position while the Scroll event
        /// runs.
        /// </summary>
        void vScrollBarPreview_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                // Same reachable maximum as in the wheel handler; the 180 and 270 degree mappings
                // use it to turn the direction around.
                int maximumPosition = vScrollBarPreview.Maximum - vScrollBarPreview.LargeChange + 1;

                SetVScrollPosition(e.NewValue, maximumPosition);

                mLayoutUpdate = true;
                Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same as the vertical handler for the horizontal bar; which layout axis moves depends on
        /// the rotation in SetHScrollPosition.
        /// </summary>
        void hScrollBarPreview_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                int maximumPosition = hScrollBarPreview.Maximum - hScrollBarPreview.LargeChange + 1;

                SetHScrollPosition(e.NewValue, maximumPosition);

                mLayoutUpdate = true;
                Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Sets the fields to their start values and picks the resource text variants for the edit
        /// mode. It runs before the data fields are set, so it uses its parameters and not
        /// mEditMode or mPresetTable.
        /// </summary>
        void Initialize(LayoutItem.EditMode editMode, PresetTable presetTable)
        {
            // Event linkage
            MouseWheel += new MouseEventHandler(PreviewWindow_MouseWheel);

            // Main window icon
            Icon = Settings.Default.ApplicationIcon;

            // Method selection for sheet image display
            mUserResizing = false;

            // LAYOUT Settings for image display magnification
            mZoom = 100.0f;

            // Display the origin of the layout drawing coordinate system with respect to the upper left of the sheet image display area
            mLayoutOffset = new PointF();

            // Display resolution 150dpi Layout Display Size Calculation
            int width = (int)(425.0f * mZoom / 100.0f * 150.0f / 100.0f);
            // With mZoom at 100 the start size is 637x600 pixels: 425 * 1.5 = 637.5 is truncated
            // to 637, and 400 * 1.5 gives 600.
            int height = (int)(400.0f * mZoom / 100.0f * 150.0f / 100.0f);
            Size = new Size(width, height);

            // Sheet image area
            mPreviousScrollRectangle = RectangleF.Empty;

            // To the previous sheet rotation method
            mPreviousSheetRotation = SheetRotationTypes.Rotation0;

            // Sheet image area for display buffer
            mLayoutBmpBuf = null;

            // Sheet image area redrawing method determination method
            mLayoutUpdate = true;

            // Variable to connect functions to controls
            if (editMode == LayoutItem.EditMode.DumpPreview)
            {
                // # Dump
                string[] nameItems = toolStripLabelDumpNo.Text.Split('|');
                // The label's resource text holds variants split by '|': with "A|B", layout dumps
                // show A and preset dumps show B.
                string name;
                switch (nameItems.Length)
                {
                    case 0:
                        name = string.Empty;
                        break;
                    case 1:
                        name = nameItems[0];
                        break;
                    default:
                        if (presetTable == null)
                        {
                            name = nameItems[0];
                        }
                        else
                        {
                            name = nameItems[1];
                        }
                        break;
                }

                // The dump number label is only shown in dump mode, where the page list holds
                // layout numbers and not page numbers.
                toolStripLabelDumpNo.Text = name;
                toolStripLabelDumpNo.Visible = true;
            }
            else
            {
                toolStripLabelDumpNo.Visible = false;
            }

            // Same '|' scheme for the page count label: the first part is used in preview and the
            // second in dump mode.
            string[] pageItems = toolStripLabelPageCount.Text.Split('|');
            switch (pageItems.Length)
            {
                case 0:
                    mPageCountFormatString = string.Empty;
                    break;
                case 1:
                    mPageCountFormatString = pageItems[0];
                    break;
                default:
                    if (editMode == LayoutItem.EditMode.DumpPreview)
                    {
                        mPageCountFormatString = pageItems[1];
                    }
                    else
                    {
                        mPageCountFormatString = pageItems[0];
                    }
                    break;
            }

            // LAYOUT class
            mLayout = null;

            // Print page
            mCurrentPage = 0;

            // The bitmap buffer is freed on Disposed and not in the designer's Dispose override.
            Disposed += new EventHandler(PreviewWindow_Disposed);
        }

        /// <summary>
        /// Called for each buffer rebuild, so the rotation icon follows the current layout's
        /// settings.
        /// </summary>
        void InitializeLayout(Graphics g)
        {
            UpdateSheetRotation();

            // Draws the mount for the head label page (0) or the tail label page (PageCount + 1)
            // when one of those is current.
            mLayout.DrawMount(g, true, 1, mCurrentPage == 0, mCurrentPage == PageCount + 1);
        }

        /// <summary>
        /// A rotation outside the four known values clears the icon.
        /// </summary>
        void UpdateSheetRotation()
        {
            switch (SheetRotation)
            {
                case SheetRotationTypes.Rotation0:
                    pictureBoxSheetRotation.Image = Resources.SheetRotation0;
                    break;
                case SheetRotationTypes.Rotation90:
                    pictureBoxSheetRotation.Image = Resources.SheetRotation90;
                    break;
                case SheetRotationTypes.Rotation180:
                    pictureBoxSheetRotation.Image = Resources.SheetRotation180;
                    break;
                case SheetRotationTypes.Rotation270:
                    pictureBoxSheetRotation.Image = Resources.SheetRotation270;
                    break;
                default:
                    pictureBoxSheetRotation.Image = null;
                    break;
            }
        }

        /// <summary>
        /// Lays out the bars from the full client area: the horizontal bar along the bottom left of
        /// the vertical bar, the vertical bar from under the toolbar down to the horizontal bar,
        /// and a spacer in the corner between them. With a 600x400 client and 17-pixel bars the
        /// horizontal bar starts at y 383 and the vertical bar at x 583.
        /// </summary>
        void AdjustScrollbar()
        {
            Rectangle clientRectangle = base.ClientRectangle;

            hScrollBarPreview.Height = SystemInformation.HorizontalScrollBarHeight;
            hScrollBarPreview.Top = clientRectangle.Height - hScrollBarPreview.Height;
            hScrollBarPreview.Width = clientRectangle.Width - vScrollBarPreview.Width;

            vScrollBarPreview.Width = SystemInformation.VerticalScrollBarWidth;
            vScrollBarPreview.Left = clientRectangle.Width - vScrollBarPreview.Width;
            vScrollBarPreview.Top = toolStripPreview.Height;
            vScrollBarPreview.Height = hScrollBarPreview.Top - vScrollBarPreview.Top;

            pictureBoxScrollBarSpacer.Top = hScrollBarPreview.Top;
            pictureBoxScrollBarSpacer.Left = hScrollBarPreview.Left
                + hScrollBarPreview.Width;
            // The spacer is a square as wide as the vertical bar and as tall as the horizontal
            // one.
            pictureBoxScrollBarSpacer.Width = hScrollBarPreview.Height;
            pictureBoxScrollBarSpacer.Height = vScrollBarPreview.Width;
        }

        /// <summary>
        /// Sets mZoom, mLayoutOffset, mLayout.Origin and both scroll bars for the current layout,
        /// and then requests a repaint. In fit mode the zoom argument is ignored, and with no
        /// layout only the repaint is requested.
        /// </summary>
        void ResizeLayout(float zoom)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                // A minimized window has a size of 0, which makes the drawing functions throw an ArgumentException
                return;
            }

            // Without a layout there is no scroll area, so only the redraw below runs.
            if (mLayout != null)
            {
                ScrollBar vScrollBar;
                ScrollBar hScrollBar;

                // Zoom setting value before reduction
                float preZoom = mZoom;

                // Calculation of sheet image display area
                Rectangle rectangle = ClientRectangle;
                // preZoom keeps the old zoom so the code below can tell a zoom change and keep the
                // view centre; the client size is taken in layout orientation, as in Paint.
                Rectangle layoutRectangle = ClientToLayout(rectangle, rectangle);
                Size clientSize = new Size(Math.Abs(layoutRectangle.Width), Math.Abs(layoutRectangle.Height));

                // Zoom value fit
                if (mZoomType == ZoomTypes.Adjustment)
                {
                    // Ideal sheet image display size (recording paper, paper size area)

                    SizeF sheetSize;
                    // The sheet and mount size is measured at 100 percent, so the ratio below
                    // turns directly into a zoom percentage.
                    using (Graphics graphics = CreateGraphics())
                    {
                        sheetSize = mLayout.GetSheetAndMountSizePixel(graphics, 100.0f, mCurrentPage == 0, mCurrentPage == PageCount + 1, 1);
                    }

                    // Sheet image display Client area margin
                    Size interval = new Size(6, 6);
                    // The margin is 6 pixels on each side plus one: widthCI is the client width
                    // minus the sheet width minus 13.
                    float widthCI = clientSize.Width - sheetSize.Width - (interval.Width * 2 + 1);
                    float heightCI = clientSize.Height - sheetSize.Height - (interval.Height * 2 + 1);

                    // Reduction rate that fits the sheet into the display area
                    float widthReduction = (sheetSize.Width + widthCI) / sheetSize.Width * 100.0f;
                    // Each ratio simplifies to (client - 13) / sheet * 100. A 583x358 area and a
                    // 400x600 sheet give 142.5 and 57.5, and the smaller one, 57.5, is used so the
                    // whole sheet fits.
                    float heightReduction = (sheetSize.Height + heightCI) / sheetSize.Height * 100.0f;
                    mZoom = Math.Min(widthReduction, heightReduction);
                }
                else
                {
                    mZoom = zoom;
                }

                // Fitting variable Zoom
                Settings settings = Settings.Default;
                // The fitted value is kept unclamped for the check below; if clamping changes it,
                // for example a fit of 5 with a minimum of 10, the mode falls back to Fixed so the
                // fit button no longer shows as checked.
                float unclampedZoom = mZoom;
                mZoom = Math.Max(mZoom, settings.MinLargeRate);
                mZoom = Math.Min(mZoom, settings.MaxLargeRate);

                // Changing the sheet image display magnification
                mLayout.Zoom = mZoom;
                if (unclampedZoom != mZoom)
                {
                    mZoomType = ZoomTypes.Fixed;
                }

                // Cutting origin initialization necessity flag
                bool isOffsetEmpty = mLayoutOffset.IsEmpty;

                // Scroll area of the sheet image
                RectangleF rectangleF = GetScrollRectangle();

                // At 90 and 270 degrees the layout's X axis runs along the screen's vertical, so
                // the vertical bar scrolls layout X and the horizontal bar layout Y.
                SheetRotationTypes sheetRotation = SheetRotation;
                switch (sheetRotation)
                {
                    case SheetRotationTypes.Rotation0:
                    default:
                        vScrollBar = vScrollBarPreview;
                        hScrollBar = hScrollBarPreview;
                        break;

                    case SheetRotationTypes.Rotation90:
                    case SheetRotationTypes.Rotation270:
                        vScrollBar = hScrollBarPreview;
                        hScrollBar = vScrollBarPreview;
                        break;
                }

                // The origin of the sheet image

                if (rectangleF.Width <= clientSize.Width)
                {
                    // If the padded scroll area fits across, it is centred and the bar is
                    // disabled. With a client width of 583 and a 412-wide area starting at -6, the
                    // offset is 171 / 2 + 6 = 91.5.
                    mLayoutOffset.X = (clientSize.Width - rectangleF.Width) / 2.0f - rectangleF.X;
                    mLayout.Origin = new PointF(mLayoutOffset.X, mLayout.Origin.Y);

                    hScrollBar.Enabled = false;
                }
                else
                {
                    // The origin is recomputed on the first display, when the bar was off, after a
                    // zoom change or when the area or rotation changed; otherwise the user's
                    // scroll position is kept.
                    bool isScrollRectangleChanged = mPreviousScrollRectangle != rectangleF
                        || mPreviousSheetRotation != SheetRotation;

                    // At the start of the layout display, or when the layout display size has changed
                    if (isOffsetEmpty || !hScrollBar.Enabled || preZoom != mZoom
                        || isScrollRectangleChanged)
                    {
                        float x;

                        // On a first display at a fixed zoom the area's left edge is put at the
                        // left of the view, so scrolling starts at 0.
                        if (mZoomType != ZoomTypes.Adjustment && isOffsetEmpty != false)
                        {
                            x = -rectangleF.X;
                        }
                        else if (mZoomType == ZoomTypes.Adjustment || isOffsetEmpty || !hScrollBar.Enabled)
                        {
                            // In fit mode, or when the bar was disabled, the sheet itself (not the
                            // padded area) is centred in the view.
                            SizeF sheetSize = GetSheetClientSize();
                            x = (clientSize.Width - sheetSize.Width) / 2.0f;
                        }
                        else
                        {
                            // After a zoom change the point at the view's centre stays in place:
                            // with a centre of 200, an origin of -100 and a zoom from 100 to 200,
                            // x = 200 - 300 * 2 = -400.
                            float centerValue = clientSize.Width / 2.0f;
                            float tempValue = centerValue - (centerValue - mLayout.Origin.X) * mZoom / preZoom;
                            x = (int)Math.Round(tempValue, 0, MidpointRounding.ToEven);
                        }

                        mLayout.Origin = new PointF(x, mLayout.Origin.Y);

                        // With the offset at -X, a bar value of 0 puts the area's left edge at the
                        // view's left.
                        mLayoutOffset.X = -rectangleF.X;
                    }

                    hScrollBar.Enabled = true;
                }

                if (rectangleF.Height <= clientSize.Height)
                {
                    // The vertical direction works like the horizontal one above, using heights
                    // and the Y coordinates.
                    mLayoutOffset.Y = (clientSize.Height - rectangleF.Height) / 2.0f - rectangleF.Y;
                    mLayout.Origin = new PointF(mLayout.Origin.X, mLayoutOffset.Y);

                    vScrollBar.Enabled = false;
                }
                else
                {
                    bool isScrollRectangleChanged = mPreviousScrollRectangle != rectangleF
                        || mPreviousSheetRotation != SheetRotation;

                    if (isOffsetEmpty || !vScrollBar.Enabled || preZoom != mZoom
                        || isScrollRectangleChanged)
                    {
                        float y;

                        if (mZoomType != ZoomTypes.Adjustment && isOffsetEmpty != false)
                        {
                            y = -rectangleF.Y;
                        }
                        else if (mZoomType == ZoomTypes.Adjustment || isOffsetEmpty || !vScrollBar.Enabled)
                        {
                            SizeF sheetSize = GetSheetClientSize();
                            y = (clientSize.Height - sheetSize.Height) / 2.0f;
                        }
                        else
                        {
                            float centerValue = clientSize.Height / 2.0f;
                            float tempValue = centerValue - (centerValue - mLayout.Origin.Y) * mZoom / preZoom;
                            y = (int)Math.Round(tempValue, 0, MidpointRounding.ToEven);
                        }

                        mLayout.Origin = new PointF(mLayout.Origin.X, y);

                        mLayoutOffset.Y = -rectangleF.Y;
                    }

                    vScrollBar.Enabled = true;
                }

                // Sets each enabled bar's range and value from the area and the origin. Maximum is
                // the overflow plus LargeChange - 1, so the top reachable value equals the
                // overflow: a 900-wide area in a 583-wide view with LargeChange 100 gives Maximum
                // 416 and a top value of 317.
                switch (SheetRotation)
                {
                    case SheetRotationTypes.Rotation0:
                    default:
                        if (hScrollBarPreview.Enabled)
                        {
                            hScrollBarPreview.Maximum = (int)(rectangleF.Width - clientSize.Width
                                + hScrollBarPreview.LargeChange - 1.0f);
                            int maximumPosition = hScrollBarPreview.Maximum - hScrollBarPreview.LargeChange + 1;

                            // The value is how far the origin lies left of the offset; clamping it
                            // and writing it back through SetHScrollPosition keeps the origin
                            // inside the scroll range.
                            int newValue = (int)Math.Round(mLayoutOffset.X - mLayout.Origin.X);
                            newValue = Math.Max(newValue, hScrollBarPreview.Minimum);
                            newValue = Math.Min(newValue, maximumPosition);
                            hScrollBarPreview.Value = newValue;

                            SetHScrollPosition(hScrollBarPreview.Value, maximumPosition);
                        }

                        if (vScrollBarPreview.Enabled)
                        {
                            vScrollBarPreview.Maximum = (int)(rectangleF.Height - clientSize.Height
                                + vScrollBarPreview.LargeChange - 1.0f);
                            int maximumPosition = vScrollBarPreview.Maximum - vScrollBarPreview.LargeChange + 1;

                            int newValue = (int)Math.Round(mLayoutOffset.Y - mLayout.Origin.Y);
                            newValue = Math.Max(newValue, vScrollBarPreview.Minimum);
                            newValue = Math.Min(newValue, maximumPosition);
                            vScrollBarPreview.Value = newValue;

                            SetVScrollPosition(vScrollBarPreview.Value, maximumPosition);
                        }
                        break;

                    // At 90 degrees the vertical bar drives layout X in reverse, so its value is
                    // origin.X - offset.X + top value, the inverse of the 90 degree case of
                    // SetVScrollPosition.
                    case SheetRotationTypes.Rotation90:
                        if (vScrollBarPreview.Enabled)
                        {
                            vScrollBarPreview.Maximum = (int)(rectangleF.Width - clientSize.Width
                                + vScrollBarPreview.LargeChange - 1.0f);
                            int maximumPosition = vScrollBarPreview.Maximum - vScrollBarPreview.LargeChange + 1;

                            PointF origin = mLayout.Origin;
                            int newValue = (int)Math.Round(origin.X - mLayoutOffset.X + maximumPosition,
                                0, MidpointRounding.AwayFromZero);
                            newValue = Math.Max(newValue, vScrollBarPreview.Minimum);
                            newValue = Math.Min(newValue, maximumPosition);
                            vScrollBarPreview.Value = newValue;

                            SetVScrollPosition(vScrollBarPreview.Value, maximumPosition);
                        }

                        if (hScrollBarPreview.Enabled)
                        {
                            hScrollBarPreview.Maximum = (int)(rectangleF.Height - clientSize.Height
                                + hScrollBarPreview.LargeChange - 1.0f);
                            int maximumPosition = hScrollBarPreview.Maximum - hScrollBarPreview.LargeChange + 1;

                            // The horizontal bar drives layout Y directly here, matching origin.Y
                            // = offset.Y - value in SetHScrollPosition.
                            int newValue = (int)Math.Round(mLayoutOffset.Y - mLayout.Origin.Y,
                                0, MidpointRounding.AwayFromZero);
                            newValue = Math.Max(newValue, hScrollBarPreview.Minimum);
                            newValue = Math.Min(newValue, maximumPosition);
                            hScrollBarPreview.Value = newValue;

                            SetHScrollPosition(hScrollBarPreview.Value, maximumPosition);
                        }
                        break;

                    // At 180 degrees both bars run in reverse, so both values add the top value,
                    // the inverse of the 180 degree cases of the set methods.
                    case SheetRotationTypes.Rotation180:
                        if (hScrollBarPreview.Enabled)
                        {
                            hScrollBarPreview.Maximum = (int)(rectangleF.Width - clientSize.Width
                                + hScrollBarPreview.LargeChange - 1.0f);
                            int maximumPosition = hScrollBarPreview.Maximum - hScrollBarPreview.LargeChange + 1;

                            PointF origin = mLayout.Origin;
                            int newValue = (int)Math.Round(origin.X - mLayoutOffset.X + maximumPosition,
                                0, MidpointRounding.AwayFromZero);
                            newValue = Math.Max(newValue, hScrollBarPreview.Minimum);
                            newValue = Math.Min(newValue, maximumPosition);
                            hScrollBarPreview.Value = newValue;

                            SetHScrollPosition(hScrollBarPreview.Value, maximumPosition);
                        }

                        if (vScrollBarPreview.Enabled)
                        {
                            vScrollBarPreview.Maximum = (int)(rectangleF.Height - clientSize.Height
                                + vScrollBarPreview.LargeChange - 1.0f);
                            int maximumPosition = vScrollBarPreview.Maximum - vScrollBarPreview.LargeChange + 1;

                            PointF origin = mLayout.Origin;
                            int newValue = (int)Math.Round(origin.Y - mLayoutOffset.Y + maximumPosition,
                                0, MidpointRounding.AwayFromZero);
                            newValue = Math.Max(newValue, vScrollBarPreview.Minimum);
                            newValue = Math.Min(newValue, maximumPosition);
                            vScrollBarPreview.Value = newValue;

                            SetVScrollPosition(vScrollBarPreview.Value, maximumPosition);
                        }
                        break;

                    // At 270 degrees the vertical bar drives layout X directly and the horizontal
                    // bar drives layout Y in reverse.
                    case SheetRotationTypes.Rotation270:
                        if (vScrollBarPreview.Enabled)
                        {
                            vScrollBarPreview.Maximum = (int)(rectangleF.Width - clientSize.Width
                                + vScrollBarPreview.LargeChange - 1.0f);
                            int maximumPosition = vScrollBarPreview.Maximum - vScrollBarPreview.LargeChange + 1;

                            int newValue = (int)Math.Round(mLayoutOffset.X - mLayout.Origin.X,
                                0, MidpointRounding.AwayFromZero);
                            newValue = Math.Max(newValue, vScrollBarPreview.Minimum);
                            newValue = Math.Min(newValue, maximumPosition);
                            vScrollBarPreview.Value = newValue;

                            SetVScrollPosition(vScrollBarPreview.Value, maximumPosition);
                        }

                        if (hScrollBarPreview.Enabled)
                        {
                            hScrollBarPreview.Maximum = (int)(rectangleF.Height - clientSize.Height
                                + hScrollBarPreview.LargeChange - 1.0f);
                            int maximumPosition = hScrollBarPreview.Maximum - hScrollBarPreview.LargeChange + 1;

                            int newValue = (int)Math.Round(mLayout.Origin.Y - mLayoutOffset.Y + maximumPosition,
                                0, MidpointRounding.AwayFromZero);
                            newValue = Math.Max(newValue, hScrollBarPreview.Minimum);
                            newValue = Math.Min(newValue, maximumPosition);
                            hScrollBarPreview.Value = newValue;

                            SetHScrollPosition(hScrollBarPreview.Value, maximumPosition);
                        }
                        break;
                }

                if (hScrollBarPreview.Enabled)
                {
                    int maximumPosition = hScrollBarPreview.Maximum - hScrollBarPreview.LargeChange + 1;
                    SetHScrollPosition(hScrollBarPreview.Value, maximumPosition);
                }
                if (vScrollBarPreview.Enabled)
                {
                    int maximumPosition = vScrollBarPreview.Maximum - vScrollBarPreview.LargeChange + 1;
                    SetVScrollPosition(vScrollBarPreview.Value, maximumPosition);
                }

                // Stored for Paint, which resizes again when either of these has changed.
                mPreviousScrollRectangle = rectangleF;
                mPreviousSheetRotation = SheetRotation;
            }

            // Set even without a layout, so the next paint does not reuse a stale buffer.
            mLayoutUpdate = true;

            Invalidate();
        }

        /// <summary>
        /// Turns a horizontal bar value into the layout origin for the current rotation: 0 and 90
        /// degrees subtract the value from the offset, and 180 and 270 degrees run in reverse from
        /// the top value. At 180 degrees with an offset of 6 and a top value of 317, value 0 gives
        /// X = -311 and value 317 gives X = 6.
        /// </summary>
        void SetHScrollPosition(int scrollPosition, int maximumPosition)
        {
            if (mLayout == null)
            {
                return;
            }

            PointF origin = mLayout.Origin;
            switch (SheetRotation)
            {
                case SheetRotationTypes.Rotation0:
                default:
                    origin.X = mLayoutOffset.X - scrollPosition;
                    break;

                case SheetRotationTypes.Rotation90:
                    origin.Y = mLayoutOffset.Y - scrollPosition;
                    break;

                case SheetRotationTypes.Rotation180:
                    origin.X = mLayoutOffset.X + scrollPosition - maximumPosition;
                    break;

                case SheetRotationTypes.Rotation270:
                    origin.Y = mLayoutOffset.Y + scrollPosition - maximumPosition;
                    break;
            }

            mLayout.Origin = origin;
        }

        /// <summary>
        /// Vertical counterpart of SetHScrollPosition: at 90 and 270 degrees this bar moves layout
        /// X, with 90 degrees running in reverse.
        /// </summary>
        void SetVScrollPosition(int scrollPosition, int maximumPosition)
        {
            if (mLayout == null)
            {
                return;
            }

            PointF origin = mLayout.Origin;
            switch (SheetRotation)
            {
                case SheetRotationTypes.Rotation0:
                default:
                    origin.Y = mLayoutOffset.Y - scrollPosition;
                    break;

                case SheetRotationTypes.Rotation90:
                    origin.X = mLayoutOffset.X + scrollPosition - maximumPosition;
                    break;

                case SheetRotationTypes.Rotation180:
                    origin.Y = mLayoutOffset.Y + scrollPosition - maximumPosition;
                    break;

                case SheetRotationTypes.Rotation270:
                    origin.X = mLayoutOffset.X - scrollPosition;
                    break;
            }

            mLayout.Origin = origin;
        }

        /// <summary>
        /// Area that can be scrolled over: the layout's largest rectangle for the current page,
        /// turned from printer dots into screen pixels at the current zoom and padded by 6 pixels
        /// on each side. A 400x600 pixel area at (0,0) becomes (-6, -6, 412, 612). Used in Paint
        /// and ResizeLayout, and it throws while no layout is set.
        /// </summary>
        RectangleF GetScrollRectangle()
        {
            LayoutSettings settings = mLayout.Settings;
            PrinterBasicInfo printerBasicInfo = settings.PrinterInfo.BasicInfo;
            Rectangle rectangle = mLayout.GetMaxRectangle(mCurrentPage == 0, mCurrentPage == PageCount + 1, 1, mEditMode);
            RectangleF rectangleF;
            using (Graphics graphics = CreateGraphics())
            {
                rectangleF = printerBasicInfo.DotToPixel(rectangle, graphics, mZoom / 100.0f);
            }

            SizeF sizeF = new SizeF(6.0f, 6.0f);
            rectangleF.X -= sizeF.Width;
            rectangleF.Width += sizeF.Width * 2.0f;
            rectangleF.Y -= sizeF.Height;
            rectangleF.Height += sizeF.Height * 2.0f;

            return rectangleF;
        }

        /// <summary>
        /// Size of the sheet alone at the current zoom, without the extras of the maximum
        /// rectangle; ResizeLayout uses it to centre the sheet.
        /// </summary>
        SizeF GetSheetClientSize()
        {
            LayoutSettings settings = mLayout.Settings;
            Size sheetSize = new Size(settings.SheetWidthDot, settings.SheetHeightDot);
            PrinterBasicInfo printerBasicInfo = settings.PrinterInfo.BasicInfo;
            SizeF size;
            using (Graphics graphics = CreateGraphics())
            {
                size = printerBasicInfo.DotToPixel(sheetSize, graphics, mZoom / 100.0f);
            }

            return size;
        }

        /// <summary>
        /// A point is handled as a rectangle of size zero, so it follows the same rotation rules.
        /// </summary>
        Point ClientToLayout(Point location, Rectangle clientRectangle)
        {
            Rectangle rectangle = new Rectangle(location.X, location.Y, 0, 0);

            return ClientToLayout(rectangle, clientRectangle).Location;
        }

        /// <summary>
        /// Maps a rectangle from client coordinates into layout orientation by undoing the sheet
        /// rotation. At 90 degrees in a 583x358 area the point (10, 20) becomes (338, 10). Rotated
        /// sizes come out negative, and callers take Math.Abs when they only need the size.
        /// </summary>
        Rectangle ClientToLayout(Rectangle rectangle, Rectangle clientRectangle)
        {
            Point point;
            Size size;

            Point location = rectangle.Location;
            location.Offset(-clientRectangle.X, -clientRectangle.Y);
            Size clientSize = clientRectangle.Size;

            switch (SheetRotation)
            {
                case SheetRotationTypes.Rotation0:
                default:
                    point = location;
                    size = rectangle.Size;
                    break;
                case SheetRotationTypes.Rotation90:
                    point = new Point(clientSize.Height - location.Y, location.X);
                    size = new Size(-rectangle.Height, rectangle.Width);
                    break;
                case SheetRotationTypes.Rotation180:
                    point = new Point(clientSize.Width - location.X, clientSize.Height - location.Y);
                    size = new Size(-rectangle.Width, -rectangle.Height);
                    break;
                case SheetRotationTypes.Rotation270:
                    point = new Point(location.Y, clientSize.Width - location.X);
                    size = new Size(rectangle.Height, -rectangle.Width);
                    break;
            }

            return new Rectangle(point, size);
        }

        void SetTotalPages(int total)
        {
            // The format string comes from Initialize; the total excludes the head and tail label
            // pages.
            toolStripLabelPageCount.Text = string.Format(CultureInfo.InvariantCulture, mPageCountFormatString, total);

            ComboBox.ObjectCollection items = toolStripComboBoxCurrentPage.Items;
            // The list is rebuilt from scratch, so entries from an earlier call do not remain.
            items.Clear();

            if (mEditMode == LayoutItem.EditMode.DumpPreview)
            {
                // # Dump

                if (mPreviewLayouts != null)
                {
                    // LAYOUT
                    foreach (PreviewLayout pl in mPreviewLayouts)
                    {
                        // In dump mode each item is the layout number of the page's selected
                        // layout, in page order, so an item's position is its page.
                        ProjectLayout layout = pl.SelectedLayout;
                        int layoutNo = layout.No;
                        string layoutNoCapture = layoutNo.ToString(CultureInfo.InvariantCulture);
                        items.Add(layoutNoCapture);
                    }
                }

                if (mPresetTable != null && mPresetData != null)
                {
                    // PRESET
                    PresetTableDefinition definition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.LayoutNo);
                    // Preset rows are listed by their value in the layout number column; without
                    // that column no rows are listed, although PageCount still counts them.
                    if (definition != null)
                    {
                        foreach (var dr in mPresetData)
                        {
                            items.Add(dr[definition.Name].ToString());
                        }
                    }
                }
            }
            else
            {
                // Head label entry before the pages
                if (mLayout != null
                    && mLayout.Settings.IsHeadLabel && mEditMode != LayoutItem.EditMode.DumpPreview)
                {
                    // In preview the list is the head label text, the page numbers and the tail
                    // label text, in page order.
                    items.Add(Strings.HeadLabel);
                }

                // At most 100 numbers are listed; with 250 pages the list stops at 100, and later
                // pages are reached by typing the number and pressing Enter.
                for (int i = 1; i <= total && i <= 100; i++)
                {
                    string page = i.ToString(CultureInfo.InvariantCulture);

                    items.Add(page);
                }

                // Tail label entry after the pages
                if (mLayout != null
                    && mLayout.Settings.IsTailLabel && mEditMode != LayoutItem.EditMode.DumpPreview)
                {
                    items.Add(Strings.TailLabel);
                }
            }
        }

        /// <summary>
        /// Moves to the given page after clamping it: it finds the page's layout or preset row,
        /// clones the layout, makes it the shown layout through SetLayout and refreshes the layout
        /// list. On failure it puts the current page back in the combo box and rethrows for the
        /// caller to show. Without a failure it always ends by setting the page text.
        /// </summary>
        void SetPage(int page)
        {
            string pageString;

            try
            {
                PreviewLayout previewLayout;
                DataRow dataRow;

                // leastValue drops to 0 with a head label and total grows by 1 with a tail label,
                // so both label pages can be chosen in preview.
                int total = PageCount;

                // The smallest value to set the page can be set
                int leastValue = 1;

                // The first header / last header will be mounted mount
                bool headLabelHeaderSetFlag = false;
                bool tailLabelTailSetFlag = false;

                if (mLayout != null)
                {
                    if (mLayout.Settings.IsHeadLabel && mEditMode != LayoutItem.EditMode.DumpPreview)
                    {
                        headLabelHeaderSetFlag = true;
                        leastValue--;
                        
                    }

                    if (mLayout.Settings.IsTailLabel && mEditMode != LayoutItem.EditMode.DumpPreview)
                    {
                        tailLabelTailSetFlag = true;
                        total++;
                    }
                }

                // Limit within range that allows Page setting value
                page = Math.Max(page, leastValue);
                // Page 1 is never clamped to the total, so it stays valid when the count is 0.
                // With 5 pages and a tail label, 9 becomes 6; with a head label, -3 becomes 0.
                if (page != 1)
                {
                    page = Math.Min(page, total);
                }

                if (mEditMode == LayoutItem.EditMode.DumpPreview)
                {
                    // Because # Dump
                    // display

                    // Existing LAYOUT "# Dump" Corresponding character string
                    if (mPreviewLayouts == null)
                    {
                        // Dump pages list the layouts first; a page past their count is looked up
                        // in the preset rows below.
                        previewLayout = null;
                    }
                    else if (page - 1 < mPreviewLayouts.Count)
                    {
                        previewLayout = mPreviewLayouts[page - 1];
                    }
                    else
                    {
                        previewLayout = null;
                    }

                    // Existing PRESET "# Dump" Corresponding character string
                    if (mPresetTable == null || mPresetData == null)
                    {
                        dataRow = null;
                    }
                    else
                    {
                        // Preset rows come after the layouts, so their index is shifted by the
                        // layout count: with 3 layouts and 2 rows, page 5 uses row 5 - 3 - 1 = 1.
                        int offset;
                        if (mPreviewLayouts == null)
                        {
                            offset = 0;
                        }
                        else
                        {
                            offset = mPreviewLayouts.Count;
                        }

                        if (page - offset - 1 < mPresetData.Count)
                        {
                            dataRow = mPresetData[page - offset - 1];
                        }
                        else
                        {
                            dataRow = null;
                        }
                    }

                    // Calculate the character string of "# Dump"
                    if (previewLayout != null)
                    {
                        // LAYOUT
                        pageString = previewLayout.SelectedLayout.No.ToString(CultureInfo.InvariantCulture);
                    }
                    else if (dataRow != null && mPresetTable != null)
                    {
                        // PRESET
                        PresetTableDefinition definition = mPresetTable.GetDefinition(PresetTableDefinitionTypes.LayoutNo);
                        // The box shows the row's layout number; without a layout number column it
                        // stays empty.
                        if (definition == null)
                        {
                            pageString = string.Empty;
                        }
                        else
                        {
                            pageString = dataRow[definition.Name].ToString();
                        }
                    }
                    else
                    {
                        pageString = string.Empty;
                    }
                }
                else
                {
                    // With several preview layouts no single one is chosen, so SetLayout later
                    // combines them all.
                    if (mPreviewLayouts.Count == 1)
                    {
                        previewLayout = mPreviewLayouts[0];
                    }
                    else
                    {
                        previewLayout = null;
                    }
                    dataRow = null;

                    // The page number, except for the head label and the tail label
                    pageString = page.ToString(CultureInfo.InvariantCulture);

                    // The label texts replace the number only for the extra pages that exist; page
                    // 0 without a head label keeps the text "0".
                    if (page == 0 && headLabelHeaderSetFlag)
                    {
                        pageString = Strings.HeadLabel;
                    }
                    else if (page == PageCount + 1)
                    {
                        if (tailLabelTailSetFlag)
                        {
                            pageString = Strings.TailLabel;
                        }
                    }
                }

                // Choosing the page already shown skips reloading and only rewrites the combo box
                // text below.
                if (mCurrentPage != page)
                {
                    ProjectLayout layout = null;
                    // When GetSelectedLayoutIndex returns a positive index, it is written to
                    // SelectedLayoutIndex before SelectedLayout is read.
                    if (previewLayout != null && dataRow == null)
                    {
                        // LAYOUT
                        if (previewLayout.GetSelectedLayoutIndex() > 0)
                        {
                            previewLayout.SelectedLayoutIndex = previewLayout.GetSelectedLayoutIndex();
                        }

                        layout = previewLayout.SelectedLayout;
                    }

                    // A preset row is turned into a layout filled with that row's data.
                    if (previewLayout == null && dataRow != null)
                    {
                        // PRESET
                        layout = mPresetTable.SetDataToPresetLayout(dataRow, null, mEditMode);
                    }

                    // Serialization hack
                    ProjectLayout clonedLayout = null;
                    // With no single layout to show, SetLayout combines all preview layouts.
                    if (layout != null)
                    {
                        // The displayed layout is a clone, so the ProjectLayout held by the caller
                        // is not the one SetLayout shows.
                        clonedLayout = (ProjectLayout)layout.Clone();
                        var layoutReference = clonedLayout.LayoutReference;

                        bool isMounted = false;
                        // If the original has no LayoutReference yet, GetLayout is called so there
                        // is one to pass to JudgmentPrintable; afterwards it is set back to null,
                        // which leaves the original as it was.
                        if (layout.LayoutReference == null)
                        {
                            layout.GetLayout();
                            isMounted = true;
                        }
                        layoutReference.JudgmentPrintable(layout.LayoutReference, mEditMode);
                        if (isMounted)
                        {
                            layout.LayoutReference = null;
                        }

                        clonedLayout.LayoutReference = layoutReference;
                    }
                    // Serialization hack (end)

                    mCurrentPage = page;
                    // mCurrentPage is set first because SetLayout, ResizeLayout and SetLayoutNames
                    // read it for the head and tail flags and to index the page's entries.
                    SetLayout(clonedLayout);

                    SetLayoutNames();
                }
            }
            catch
            {
                // Cancel the page switch processing level event
                toolStripComboBoxCurrentPage.SelectedIndexChanged -= 
                    new EventHandler(toolStripComboBoxCurrentPage_SelectedIndexChanged);
                // The handler is detached while the text is restored, so the change does not call
                // SetPage again from inside the error path.
                try
                {
                    // Set to the currently selected page
                    if (mEditMode == LayoutItem.EditMode.DumpPreview)
                    {
                        // In dump mode the current page is selected by index; with no valid page
                        // yet, such as page 0 on the first call, the box is cleared.
                        if (mCurrentPage - 1 < 0 || mCurrentPage - 1 >= toolStripComboBoxCurrentPage.Items.Count)
                        {
                            toolStripComboBoxCurrentPage.Text = string.Empty;
                        }
                        else
                        {
                            toolStripComboBoxCurrentPage.SelectedIndex = mCurrentPage - 1;
                        }
                    }
                    else
                    {
                        toolStripComboBoxCurrentPage.Text = mCurrentPage.ToString();
                    }
                }
                finally
                {
                    // Page switch event restored
                    toolStripComboBoxCurrentPage.SelectedIndexChanged +=
                        new EventHandler(toolStripComboBoxCurrentPage_SelectedIndexChanged);
                }
                // Selecting the text lets the user type a new page over it.
                if (toolStripComboBoxCurrentPage.Focused)
                {
                    toolStripComboBoxCurrentPage.SelectAll();
                }
                throw;
            }

            // Display the page
            toolStripComboBoxCurrentPage.SelectedIndexChanged -=
                    new EventHandler(toolStripComboBoxCurrentPage_SelectedIndexChanged);
            // The same detach as in the error path keeps writing the page text from raising
            // SelectedIndexChanged and calling SetPage again.
            try
            {
                toolStripComboBoxCurrentPage.Text = pageString;
            }
            finally
            {
                // Page switch event restored
                toolStripComboBoxCurrentPage.SelectedIndexChanged +=
                    new EventHandler(toolStripComboBoxCurrentPage_SelectedIndexChanged);
            }
            if (toolStripComboBoxCurrentPage.Focused)
            {
                toolStripComboBoxCurrentPage.SelectAll();
            }
        }
        
        /// <summary>
        /// Fills the layout combo box with the current page's alternative layouts and selects the
        /// one in use. The handler is detached meanwhile, so selecting an item does not reload the
        /// layout through SetLayout.
        /// </summary>
        void SetLayoutNames()
        {
            try
            {
                toolStripComboBoxLayout.SelectedIndexChanged -= new EventHandler(toolStripComboBoxLayout_SelectedIndexChanged);

                ComboBox.ObjectCollection items = toolStripComboBoxLayout.Items;
                items.Clear();

                if (mPreviewLayouts != null)
                {
                    // LAYOUT
                    PreviewLayout previewLayout = mPreviewLayouts[mEditMode == LayoutItem.EditMode.DumpPreview ? mCurrentPage - 1 : 0];
                    // Dump mode lists the current page's choices; normal mode those of the first preview layout.
                    items.AddRange(previewLayout.SelectableLayouts);

                    // An index is taken from the preview layout only when it is positive and the
                    // list holds more than one item; otherwise the first item is selected.
                    int index = 0;
                    if (previewLayout.SelectableLayouts.Count() > 0
                        && previewLayout.GetSelectedLayoutIndex() > 0
                        && toolStripComboBoxLayout.Items.Count > 1)
                    {
                        // Whether there is more than one item in the ComboBox
                        index = previewLayout.GetSelectedLayoutIndex();
                    }

                    // The list must not be empty here, since SelectedIndex 0 throws on an empty
                    // list.
                    toolStripComboBoxLayout.SelectedIndex = index;
                }
                else if (mPresetTable != null && mPresetData != null)
                {
                    // PRESET

                    DataRow dataRow = mPresetData[mCurrentPage - 1];

                    List<ProjectPresetLayout> projectPresetLayouts;
                    if (mPresetTable.UseMultipleLayout)
                    {
                        projectPresetLayouts = mPresetTable.GetProjectPresetLayoutList(dataRow);
                    }
                    else
                    {
                        projectPresetLayouts = new List<ProjectPresetLayout>(new ProjectPresetLayout[] { mPresetTable.GetProjectPresetLayout(dataRow) });
                    }

                    items.AddRange(projectPresetLayouts.ToArray());

                    {
                        int index = 0;
                        {
                            if (mPresetTable.UseMultipleLayout)
                            {
                                // With several layouts per row the row's default layout number is
                                // selected; if no candidate has that number, Find returns null,
                                // IndexOf gives -1 and the first entry is used.
                                int defaultLayoutNo = PresetTableDataEntryHelper.GetDefaultLayoutFromDataRow(dataRow);
                                var ppl = projectPresetLayouts.Find(i => i.No == defaultLayoutNo);
                                index = projectPresetLayouts.IndexOf(ppl);
                                if (index < 0)
                                {
                                    index = 0;
                                }
                            }
                        }

                        toolStripComboBoxLayout.SelectedIndex = index;
                    }
                }

                {
                    // The layout choice is only enabled when there is more than one layout to
                    // choose from.
                    bool enabled = 1 < items.Count;
                    toolStripLabelLayout.Enabled = enabled;
                    toolStripComboBoxLayout.Enabled = enabled;
                }
            }
            finally
            {
                toolStripComboBoxLayout.SelectedIndexChanged += new EventHandler(toolStripComboBoxLayout_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Makes the given ProjectLayout the shown layout, or a combination of all preview layouts
        /// when it is null, and keeps the sheet centre where it was on screen. It adjusts variable
        /// labels, then applies the zoom and calls ResizeLayout.
        /// </summary>
        void SetLayout(ProjectLayout displayedProjectLayout)
        {
            using (Graphics g = CreateGraphics())
            {
                PointF origin;
                origin = new PointF();
                if (mLayout != null)
                {
                    // The old sheet centre in client coordinates is the old origin plus half the
                    // sheet size: an origin of (10, 20) and a 400x600 sheet give (210, 320).
                    SizeF sheetSize = mLayout.GetSheetSizePixel(g, mZoom, mCurrentPage == 0, mCurrentPage == PageCount + 1, 1);
                    PointF beforeOrigin = mLayout.Origin;

                    float x = sheetSize.Width / 2;
                    float y = sheetSize.Height / 2;
                    
                    origin.X = beforeOrigin.X + x;
                    origin.Y = beforeOrigin.Y + y;
                }

                // Restore the original layout reference of the layout displayed so far.
                if (mLayout != null && mPreviewLayouts != null && mPreviewLayouts.Count > 1)
                {
                    // With several preview layouts the one whose LayoutReference is the shown
                    // object gets its saved original back, so the clone does not stay attached
                    // when another page is shown.
                    ProjectLayout targetLayout = null;
                    foreach (PreviewLayout pl in mPreviewLayouts)
                    {
                        ProjectLayout pjl = pl.SelectedLayout;
                        if (mLayout == pjl.LayoutReference)
                        {
                            targetLayout = pjl;

                            break;
                        }
                    }

                    if (targetLayout != null && mLayoutReferences != null)
                    {
                        targetLayout.LayoutReference = mLayoutReferences[targetLayout];
                    }
                }

                mLayout = null;

                if (mLayout == null)
                {
                    if (displayedProjectLayout == null)
                    {
                        // With no single layout, the preview objects of every preview layout's
                        // selection are shown together in one CombinedLayout.
                        List<Layout> layouts = new List<Layout>();
                        foreach (PreviewLayout pl in mPreviewLayouts)
                        {
                            ProjectLayout pjl = pl.SelectedLayout;
                            layouts.Add(pjl.LayoutObjectForPreview);
                        }
                        mLayout = new CombinedLayout(layouts);
                    }
                    else
                    {
                        mLayout = displayedProjectLayout.LayoutObjectForPreview;
                        // Set printing and head or tail labels need the SetPrintLayout wrapper,
                        // which is given the edit mode.
                        if (mLayout.Settings.IsSetPrint
                            || mLayout.Settings.IsHeadLabel
                            || mLayout.Settings.IsTailLabel)
                        {
                            mLayout = new SetPrintLayout(displayedProjectLayout.LayoutObjectForPreview, mEditMode);
                        }

                        // Serialization hack - Begin
                        if (mLayoutReferences != null && mLayoutReferences.ContainsKey(displayedProjectLayout))
                        {
                            // If the preview object is still the saved original, it is cloned and
                            // the clone becomes the ProjectLayout's reference and the shown
                            // layout, wrapped again when needed; the original stays in
                            // mLayoutReferences for FormClosed to put back.
                            Layout originalLayout = mLayoutReferences[displayedProjectLayout];
                            Layout currentLayout = mLayout as Layout;
                            if (currentLayout != null && currentLayout == originalLayout)
                            {
                                currentLayout = (Layout)currentLayout.Clone();
                                displayedProjectLayout.LayoutReference = currentLayout;

                                if (currentLayout.Settings.IsSetPrint
                            || mLayout.Settings.IsHeadLabel
                            || mLayout.Settings.IsTailLabel)
                                {
                                    mLayout = new SetPrintLayout(currentLayout, mEditMode);
                                }
                                else
                                {
                                    mLayout = currentLayout;
                                }
                            }
                        }
                        // Serialization hack - End
                    }

                    if (mLayout != null && mLayout.Settings != null && mLayout.Settings.IsEnabledVariableLabel)
                    {   // Automatic adjustment to variable Label
                        // For variable labels every user item is resized for the current page;
                        // items not in UserRelativeItems are passed as the fixed list, and then
                        // the sheet height is changed for the edit mode.
                        IList<LayoutItem> itemList = mLayout.UserItems;
                        IList<LayoutItem> userRelativeItems = mLayout.UserRelativeItems;

                        List<LayoutItem> immutableItems = new List<LayoutItem>();
                        foreach (LayoutItem item in itemList)
                        {
                            // Items that are not in UserRelativeItems are passed to SetSize as the
                            // excluded list.
                            if (!userRelativeItems.Contains(item))
                            {
                                immutableItems.Add(item);
                            }
                        }
                        immutableItems.AsReadOnly();

                        foreach (LayoutItem item in itemList)
                        {
                            item.SetSize(mEditMode, mCurrentPage, immutableItems, false, userRelativeItems, true);
                        }

                        mLayout.VarilableSheetHeightChange(mEditMode);
                    }

                    if (!origin.IsEmpty)
                    {
                        // The new origin is the kept centre minus half the new sheet size: a
                        // centre of (210, 320) and a 300x500 sheet give (60, 70). No previous
                        // layout leaves origin empty, and the new layout keeps its own origin.
                        SizeF sheetSize = mLayout.GetSheetSizePixel(g, mZoom, mCurrentPage == 0, mCurrentPage == PageCount + 1, 1);
                        float x = sheetSize.Width / 2;
                        float y = sheetSize.Height / 2;
                        PointF layoutOrigin = new PointF();
                        layoutOrigin.X = origin.X - x;
                        layoutOrigin.Y = origin.Y - y;

                        mLayout.Origin = layoutOrigin;
                    }

                    // The current zoom is applied before ResizeLayout, which may still move the
                    // origin and change the zoom in fit mode.
                    mLayout.Zoom = mZoom;

                    ResizeLayout(mZoom);
                }
            }

            mLayoutUpdate = true;
            Invalidate();
        }

        /// <summary>
        /// Enables the navigation controls from the current page and the extra label pages. In
        /// preview with head and tail labels and 3 pages, page 0 turns off previous and first, and
        /// page 4 turns off next and last. It throws while no layout is set.
        /// </summary>
        void UpdateToolButtonPage()
        {
            bool isHeadLabel = mLayout.Settings.IsHeadLabel;
            bool isTailLabel = mLayout.Settings.IsTailLabel;
            int total = PageCount;

            switch (mEditMode)
            {
                case LayoutItem.EditMode.Preview:
                    toolStripButtonGoToPrevious.Enabled = isHeadLabel ? mCurrentPage >= 1 : mCurrentPage > 1;
                    toolStripButtonGoToTop.Enabled = isHeadLabel ? mCurrentPage >= 1 : mCurrentPage > 1;
                    toolStripButtonGoToNext.Enabled = isTailLabel ? mCurrentPage <= total : mCurrentPage < total;
                    toolStripButtonGoToEnd.Enabled = isTailLabel ? mCurrentPage <= total : mCurrentPage < total;
                    // With a head or tail label even one page leaves something to choose, so the
                    // box needs only one page; otherwise it needs two.
                    toolStripComboBoxCurrentPage.Enabled = (isHeadLabel || isTailLabel) ? (total >= 1) : (total > 1);
                    break;

                case LayoutItem.EditMode.DumpPreview:
                    toolStripButtonGoToPrevious.Enabled = (mCurrentPage > 1);
                    toolStripButtonGoToTop.Enabled = (mCurrentPage > 1);
                    toolStripButtonGoToNext.Enabled = (mCurrentPage < total);
                    toolStripButtonGoToEnd.Enabled = (mCurrentPage < total);
                    // Dump mode has no label pages, so the plain 1 to total range applies.
                    toolStripComboBoxCurrentPage.Enabled = (total > 1);
                    break;

                default:
                    toolStripComboBoxCurrentPage.Enabled = false;
                    toolStripButtonGoToTop.Enabled = false;
                    toolStripButtonGoToPrevious.Enabled = false;
                    toolStripButtonGoToEnd.Enabled = false;
                    toolStripButtonGoToNext.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// The exact comparison with 100 matches after the 100 percent button or a zoom step that
        /// lands exactly on 100.
        /// </summary>
        void UpdateToolButton()
        {
            // The 100% button is checked at a zoom of 100% unless the zoom fits the window
            toolStripButtonZoomNormal.Checked = (mZoom == 100.0f && mZoomType != ZoomTypes.Adjustment);

            // Adjustment button enter
            toolStripButtonZoomAdjust.Checked = (mZoomType == ZoomTypes.Adjustment);
        }

        /// <summary>
        /// Opens the help topic for the mode, "PreviewWindow.Dump" or "PreviewWindow.Preview",
        /// built from the class name.
        /// </summary>
        void ShowHelp()
        {
            string helpKey;
            if (mEditMode == LayoutItem.EditMode.DumpPreview)
            {
                helpKey = typeof(PreviewWindow).Name + '.' + "Dump";
            }
            else
            {
                helpKey = typeof(PreviewWindow).Name + '.' + "Preview";
            }
            
            HelpInfo.ShowHelp(helpKey);
        }
    }
}
