/*
 * Positions and scrolls the layout sheet in the design window, and converts points and rectangles
 * between client and layout coordinates for the four sheet rotations. ResizeLayout picks a zoom,
 * either fitting the sheet to the window or taking the given value, and clamps it to the settings
 * range. For each axis it then centers the sheet if it fits, or enables a scroll bar and chooses a
 * new origin. It then sets each bar's Maximum and Value, and SetHScrollPosition and
 * SetVScrollPosition turn the bar values back into mLayout.Origin and ruler zero positions. These
 * methods share mLayout.Origin, mLayoutOffset, mZoomType and the previous scroll rectangle and
 * rotation, and at 90 and 270 degrees the vertical bar drives the layout X axis. DrawRuler uses
 * the same conversions to mark the rulers during drags and to show the mouse position in the
 * configured unit.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using WeifenLuo.WinFormsUI.Docking;
using DalleTro;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.Files;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio
{
    /// <summary>
    /// ﾚｲｱｳﾄ設計画面
    /// </summary>
    public partial class LayoutDesignWindow : Form, IMessageFilter
    {
        #region

        /// <summary>
        /// 表示位置を更新
        /// </summary>
        private void ResizeLayout(float zoom)
        {
            // 最小化時にサイズ変更して表示の不具合を発生させるのを防止
            if (MdiParent != null && MdiParent.WindowState == FormWindowState.Minimized)
                return;
            // Both this form and its MDI parent are checked, and if either is minimized the method
            // returns at once, so neither mLayoutUpdate nor Invalidate at the end runs.
            if (WindowState == FormWindowState.Minimized)
                return ;

            // With no layout loaded, the zoom and scroll work is skipped, but the redraw flag and
            // Invalidate at the end still run.
            if (mLayout != null)
            {
                FormThemeTypes theme = mTheme;
                // Zoom and scroll are recalculated only for the layout, head-label and tail-label
                // themes; any other theme only gets the redraw at the end.
                if (theme == FormThemeTypes.Layout || theme == FormThemeTypes.HeadLabel || theme == FormThemeTypes.TailLabel)
                {
                    // The zoom before this call is kept to detect a zoom change and to scale the
                    // origin about the view center in the proportional branch below.
                    float oldZoom = mLayout.Zoom;
                    Rectangle rectangle = ClientRectangle;
                    // Converting the client rectangle against itself swaps width and height at 90
                    // and 270 degrees and may give negative sizes, so Abs yields the visible area
                    // in layout axes; e.g. an 800x600 client at Rotation90 gives (-600, 800), so
                    // smallClientSize is 600x800.
                    Rectangle clientRectangle = ClientToLayout(rectangle, rectangle);
                    Size smallClientSize = new Size(Math.Abs(clientRectangle.Width), Math.Abs(clientRectangle.Height));
                    float zoomValue;
                    // Adjustment mode fits the whole sheet into the window; any other mode uses
                    // the zoom passed in.
                    if (mZoomType == ZoomTypes.Adjustment)
                    {
                        // ｺﾝﾃﾝﾂｻｲｽﾞ
                        SizeF sheetClientSize;
                        using (Graphics graphics = CreateGraphics())
                        {
                            // The sheet and mount size is measured at 100 percent, so the ratio of
                            // available pixels to this size, times 100, is directly the zoom
                            // percentage that fits.
                            sheetClientSize = mLayout.GetSheetAndMountSizePixel(graphics, 100f,
                                                                                mTheme == FormThemeTypes.HeadLabel,
                                                                                mTheme == FormThemeTypes.TailLabel,
                                                                                mFormThemeLayoutSetPrintCount);
                        }

                        // ｻｲｽﾞ変更ﾊﾝﾄﾞﾙ(片方)のｻｲｽﾞ
                        Tracker dragTracker = new Tracker(null);
                        // A tracker built with no item is used only to read the handle size, which
                        // is reserved on both sides of the sheet.
                        Size sipSizeNormal = dragTracker.SIPSizeNormal;

                        // ｻｲｽﾞ変更ﾊﾝﾄﾞﾙを除いた表示可能なｻｲｽﾞから縦横の小さい方の倍率を求める
                        float layoutZoomX = (smallClientSize.Width - (sipSizeNormal.Width * 2 + 1)) / sheetClientSize.Width * 100f;
                        // Two handles plus one pixel are taken off each axis; e.g. with a 5x5
                        // handle, an 800x600 view and a 400x300 sheet, X = 789/400*100 = 197.25
                        // and Y = 589/300*100 = 196.33, so the fit zoom is 196.33.
                        float layoutZoomY = (smallClientSize.Height - (sipSizeNormal.Height * 2 + 1)) / sheetClientSize.Height * 100f;
                        // The smaller of the two ratios is used so that the sheet fits on both
                        // axes.
                        zoomValue = Math.Min(layoutZoomX, layoutZoomY);
                    }
                    else
                    {
                        zoomValue = zoom;
                    }
                    Properties.Settings settingsDefault = Properties.Settings.Default;
                    float largeRate = zoomValue;
                    // The zoom is clamped to MinLargeRate..MaxLargeRate from the application
                    // settings before it is stored in the layout.
                    largeRate = Math.Max(largeRate, settingsDefault.MinLargeRate);
                    largeRate = Math.Min(largeRate, settingsDefault.MaxLargeRate);
                    mLayout.Zoom = largeRate;
                    // If clamping changed the value, the mode becomes Fixed; e.g. a fit of 1000
                    // against a maximum of 800 stores 800, and later calls stop refitting and skip
                    // the adjustment branches below.
                    if (largeRate != zoomValue)
                    {
                        mZoomType = ZoomTypes.Fixed;
                    }

                    // An offset with both coordinates zero is taken as first display; this flag
                    // steers which origin branch runs for each axis.
                    bool scrollSizeUpdate = mLayoutOffset.IsEmpty;
                    // This has to run after Zoom is stored, because the scroll rectangle is
                    // converted to pixels at the current zoom.
                    RectangleF scrollRectangle = GetScrollRectangle();

                    // ｽｸﾛｰﾙﾊﾞｰ情報更新
                    SheetRotationTypes sheetRotation = SheetRotation;
                    ScrollBar scrollBar;
                    ScrollBar anotherScrollBar;
                    // At 90 and 270 degrees the layout X axis runs vertically on screen, so
                    // scrollBar (layout X) is the vertical bar and anotherScrollBar (layout Y) is
                    // the horizontal one.
                    switch (sheetRotation)
                    {
                        default:
                        {
                            scrollBar = hScrollBarLayout;
                            anotherScrollBar = vScrollBarLayout;
                            break;
                        }
                        case SheetRotationTypes.Rotation90:
                        case SheetRotationTypes.Rotation270:
                        {
                            scrollBar = vScrollBarLayout;
                            anotherScrollBar = hScrollBarLayout;
                            break;
                        }
                    }
                    // 横
                    if (scrollRectangle.Width <= smallClientSize.Width)
                    {
                        // When the content fits, it is centered and the bar disabled; e.g. an 800
                        // wide view and a 500 wide scroll rectangle at X -5 give an offset of 150
                        // + 5 = 155, used as origin X and ruler zero.
                        mLayoutOffset.X = (smallClientSize.Width - scrollRectangle.Width) / 2f - scrollRectangle.X;
                        mLayout.Origin = new PointF(mLayoutOffset.X, mLayout.Origin.Y);
                        rulerH.ZeroPosition = mLayoutOffset.X;
                        scrollBar.Enabled = false;
                    }
                    else
                    {
                        // The current scroll rectangle and rotation are compared with the values
                        // saved at the end of the previous call.
                        bool scrollRectangleUpdate = (mPreviousScrollRectangle != scrollRectangle)
                                                  || (mPreviousSheetRotation != sheetRotation);
                        // The origin is recomputed only on first display, when the bar was off,
                        // when the zoom changed or when the scroll area or rotation changed;
                        // otherwise the origin set by scrolling is kept.
                        if (scrollSizeUpdate || !scrollBar.Enabled || oldZoom != mLayout.Zoom || scrollRectangleUpdate)
                        {
                            // On first display outside adjustment mode, the left edge of the
                            // scroll rectangle is placed at the view's left edge.
                            if (mZoomType != ZoomTypes.Adjustment && scrollSizeUpdate != false)
                            { // ﾚｲｱｳﾄ表示ｻｲｽﾞぴったりｽｸﾛｰﾙ無し
                                mLayout.Origin = new PointF(-scrollRectangle.X, mLayout.Origin.Y);
                                mLayoutOffset.X = -scrollRectangle.X;
                            }
                            else if (mZoomType == ZoomTypes.Adjustment || scrollSizeUpdate || !scrollBar.Enabled)
                            { // ぴったり表示又は初期表示
                                // In adjustment mode, or when the bar was off, the sheet itself is
                                // centered using GetSheetClientSize rather than the padded scroll
                                // rectangle, so origin X goes negative when the sheet is wider
                                // than the view.
                                SizeF sheetClientSize = GetSheetClientSize();
                                mLayout.Origin = new PointF((smallClientSize.Width - sheetClientSize.Width) / 2f, mLayout.Origin.Y);
                                mLayoutOffset.X = -scrollRectangle.X;
                            }
                            else
                            { // ｽｸﾛｰﾙﾊﾞｰの位置を拡率に応じて変更
                                float layoutCenterPos = smallClientSize.Width / 2f;
                                // Keeps the layout point under the view center fixed while
                                // zooming; e.g. a center of 400, origin 100 and zoom going from
                                // 100 to 200 give 400 - 300*2 = -200.
                                float newOriginX = layoutCenterPos - (layoutCenterPos - mLayout.Origin.X) * mLayout.Zoom / oldZoom;
                                // The new origin is rounded to a whole pixel, with halves rounded
                                // away from zero.
                                float xy = (int)Math.Round(newOriginX, 0, MidpointRounding.AwayFromZero);
                                mLayout.Origin = new PointF(xy, mLayout.Origin.Y);
                                mLayoutOffset.X = -scrollRectangle.X;
                            }
                        }
                        // The bar is enabled only after the origin work, so the next call's check
                        // on Enabled still sees whether the bar was off before.
                        scrollBar.Enabled = true;
                    }

                    // 縦
                    if (scrollRectangle.Height <= smallClientSize.Height)
                    {
                        // Same centering as the horizontal case, applied to layout Y, the other
                        // bar and the vertical ruler.
                        mLayoutOffset.Y = (smallClientSize.Height - scrollRectangle.Height) / 2f - scrollRectangle.Y;
                        mLayout.Origin = new PointF(mLayout.Origin.X, mLayoutOffset.Y);
                        rulerV.ZeroPosition = mLayoutOffset.Y;
                        anotherScrollBar.Enabled = false;
                    }
                    else
                    {
                        // Same change test as the horizontal axis, repeated for layout Y.
                        bool scrollRectangleUpdate = (mPreviousScrollRectangle != scrollRectangle)
                                                  || (mPreviousSheetRotation != sheetRotation);
                        // Recomputes the Y origin only under the same conditions as X, but checks
                        // the bar that shows layout Y.
                        if (scrollSizeUpdate || !anotherScrollBar.Enabled || oldZoom != mLayout.Zoom || scrollRectangleUpdate)
                        {
                            if (mZoomType != ZoomTypes.Adjustment && scrollSizeUpdate != false)
                            { // ﾚｲｱｳﾄ表示ｻｲｽﾞぴったりｽｸﾛｰﾙ無し
                                mLayout.Origin = new PointF(mLayout.Origin.X, -scrollRectangle.Y);
                                mLayoutOffset.Y = -scrollRectangle.Y;
                            }
                            else if (mZoomType == ZoomTypes.Adjustment || scrollSizeUpdate || !anotherScrollBar.Enabled)
                            { // ぴったり表示又は初期表示
                                SizeF sheetClientSize = GetSheetClientSize();
                                // The sheet is centered vertically using its own height, not the
                                // padded scroll rectangle.
                                mLayout.Origin = new PointF(mLayout.Origin.X, (smallClientSize.Height - sheetClientSize.Height) / 2f);
                                mLayoutOffset.Y = -scrollRectangle.Y;
                            }
                            else
                            { // ｽｸﾛｰﾙﾊﾞｰの位置を拡率に応じて変更
                                float layoutCenterPos = smallClientSize.Height / 2f;
                                // Keeps the layout point at the vertical view center fixed under a
                                // zoom change, rounded to a whole pixel as on the X axis.
                                float newOriginY = layoutCenterPos - (layoutCenterPos - mLayout.Origin.Y) * mLayout.Zoom / oldZoom;
                                float xy = (int)Math.Round(newOriginY, 0, MidpointRounding.AwayFromZero);
                                mLayout.Origin = new PointF(mLayout.Origin.X, xy);
                                mLayoutOffset.Y = -scrollRectangle.Y;
                            }
                        }
                        anotherScrollBar.Enabled = true;
                    }

                    // ｽｸﾛｰﾙﾊﾞｰの情報を更新
                    switch (sheetRotation)
                    {
                        // No rotation: the horizontal bar scrolls layout X and the vertical bar
                        // scrolls layout Y, both in the same direction.
                        default:
                        {
                            if (hScrollBarLayout.Enabled)
                            {
                                // A WinForms bar can reach only Maximum - LargeChange + 1, so
                                // adding LargeChange - 1 makes the reachable end equal the
                                // overflow; e.g. a 1200 wide scroll area, an 800 view and
                                // LargeChange 10 give Maximum 409 and an end of 400.
                                hScrollBarLayout.Maximum = (int)(scrollRectangle.Width - smallClientSize.Width + hScrollBarLayout.LargeChange - 1);
                                int maximumHScrollPosition = hScrollBarLayout.Maximum - hScrollBarLayout.LargeChange + 1;
                                // The bar position is how far the origin has moved back from the
                                // offset, clamped to the bar range because a Value outside
                                // Minimum..Maximum throws.
                                int scrollPosition = (int)Math.Round(mLayoutOffset.X - mLayout.Origin.X);
                                scrollPosition = Math.Max(scrollPosition, hScrollBarLayout.Minimum);
                                scrollPosition = Math.Min(scrollPosition, maximumHScrollPosition);
                                hScrollBarLayout.Value = scrollPosition;
                                // Writing the clamped Value back through SetHScrollPosition keeps
                                // the origin and the ruler in step with the bar.
                                SetHScrollPosition(hScrollBarLayout.Value, maximumHScrollPosition);
                            }
                            else
                            {
                                // With the bar off, the ruler counts forward from the centered
                                // offset.
                                rulerH.Reverse = false;
                                rulerH.ZeroPosition = mLayoutOffset.X;
                            }

                            if (vScrollBarLayout.Enabled)
                            {
                                // Same range and position calculation as the horizontal bar,
                                // applied to layout Y.
                                vScrollBarLayout.Maximum = (int)(scrollRectangle.Height - smallClientSize.Height + vScrollBarLayout.LargeChange - 1);
                                int maximumVScrollPosition = vScrollBarLayout.Maximum - vScrollBarLayout.LargeChange + 1;
                                int scrollPosition = (int)Math.Round(mLayoutOffset.Y - mLayout.Origin.Y);
                                scrollPosition = Math.Max(scrollPosition, vScrollBarLayout.Minimum);
                                scrollPosition = Math.Min(scrollPosition, maximumVScrollPosition);
                                vScrollBarLayout.Value = scrollPosition;
                                SetVScrollPosition(vScrollBarLayout.Value, maximumVScrollPosition);
                            }
                            else
                            {
                                rulerV.Reverse = false;
                                rulerV.ZeroPosition = mLayoutOffset.Y;
                            }
                            break;
                        }
                        // At 90 degrees layout X is on the vertical bar and runs reversed, while
                        // layout Y is on the horizontal bar and runs forward.
                        case SheetRotationTypes.Rotation90:
                        {
                            if (vScrollBarLayout.Enabled)
                            {
                                vScrollBarLayout.Maximum = (int)(scrollRectangle.Width - smallClientSize.Width + vScrollBarLayout.LargeChange - 1);
                                int maximumVScrollPosition = vScrollBarLayout.Maximum - vScrollBarLayout.LargeChange + 1;
                                PointF pt = mLayout.Origin;
                                // Reversed axis: an origin equal to the offset maps to the bar's
                                // end, and origin = offset - max maps to 0; e.g. with max 400 and
                                // origin X equal to offset X the value is 400.
                                int scrollPosition = (int)Math.Round(pt.X - mLayoutOffset.X + maximumVScrollPosition, 0, MidpointRounding.AwayFromZero);
                                scrollPosition = Math.Max(scrollPosition, vScrollBarLayout.Minimum);
                                scrollPosition = Math.Min(scrollPosition, maximumVScrollPosition);
                                vScrollBarLayout.Value = scrollPosition;
                                SetVScrollPosition(vScrollBarLayout.Value, maximumVScrollPosition);
                            }
                            else
                            {
                                // With the bar off, the vertical ruler counts layout X backwards
                                // from the offset.
                                rulerV.Reverse = true;
                                rulerV.ZeroPosition = mLayoutOffset.X;
                            }

                            if (hScrollBarLayout.Enabled)
                            {
                                // The horizontal bar's range here comes from the scroll height,
                                // because the bar scrolls layout Y.
                                hScrollBarLayout.Maximum = (int)(scrollRectangle.Height - smallClientSize.Height + hScrollBarLayout.LargeChange - 1);
                                int maximumHScrollPosition = hScrollBarLayout.Maximum - hScrollBarLayout.LargeChange + 1;
                                // Layout Y runs forward on this bar, so the position is measured
                                // the same way as in the unrotated case.
                                int scrollPosition = (int)Math.Round(mLayoutOffset.Y - mLayout.Origin.Y, 0, MidpointRounding.AwayFromZero);
                                scrollPosition = Math.Max(scrollPosition, hScrollBarLayout.Minimum);
                                scrollPosition = Math.Min(scrollPosition, maximumHScrollPosition);
                                hScrollBarLayout.Value = scrollPosition;
                                SetHScrollPosition(hScrollBarLayout.Value, maximumHScrollPosition);
                            }
                            else
                            {
                                rulerH.Reverse = false;
                                rulerH.ZeroPosition = mLayoutOffset.Y;
                            }
                            break;
                        }
                        // At 180 degrees both axes stay on their own bars, but both run reversed.
                        case SheetRotationTypes.Rotation180:
                        {
                            if (hScrollBarLayout.Enabled)
                            {
                                hScrollBarLayout.Maximum = (int)(scrollRectangle.Width - smallClientSize.Width + hScrollBarLayout.LargeChange - 1);
                                int maximumHScrollPosition = hScrollBarLayout.Maximum - hScrollBarLayout.LargeChange + 1;
                                PointF pt = mLayout.Origin;
                                // Like the 90 degree X axis, the position is counted from the
                                // bar's end, here for the horizontal bar.
                                int scrollPosition = (int)Math.Round(pt.X - mLayoutOffset.X + maximumHScrollPosition, 0, MidpointRounding.AwayFromZero);
                                scrollPosition = Math.Max(scrollPosition, hScrollBarLayout.Minimum);
                                scrollPosition = Math.Min(scrollPosition, maximumHScrollPosition);
                                hScrollBarLayout.Value = scrollPosition;
                                SetHScrollPosition(hScrollBarLayout.Value, maximumHScrollPosition);
                            }
                            else
                            {
                                rulerH.Reverse = true;
                                rulerH.ZeroPosition = mLayoutOffset.X;
                            }

                            if (vScrollBarLayout.Enabled)
                            {
                                vScrollBarLayout.Maximum = (int)(scrollRectangle.Height - smallClientSize.Height + vScrollBarLayout.LargeChange - 1);
                                int maximumVScrollPosition = vScrollBarLayout.Maximum - vScrollBarLayout.LargeChange + 1;
                                PointF pt = mLayout.Origin;
                                // Layout Y is also counted from the bar's end at this rotation.
                                int scrollPosition = (int)Math.Round(pt.Y - mLayoutOffset.Y + maximumVScrollPosition, 0, MidpointRounding.AwayFromZero);
                                scrollPosition = Math.Max(scrollPosition, vScrollBarLayout.Minimum);
                                scrollPosition = Math.Min(scrollPosition, maximumVScrollPosition);
                                vScrollBarLayout.Value = scrollPosition;
                                SetVScrollPosition(vScrollBarLayout.Value, maximumVScrollPosition);
                            }
                            else
                            {
                                rulerV.Reverse = true;
                                rulerV.ZeroPosition = mLayoutOffset.Y;
                            }
                            break;
                        }
                        // At 270 degrees layout X is on the vertical bar and runs forward, while
                        // layout Y is on the horizontal bar and runs reversed.
                        case SheetRotationTypes.Rotation270:
                        {
                            if (vScrollBarLayout.Enabled)
                            {
                                vScrollBarLayout.Maximum = (int)(scrollRectangle.Width - smallClientSize.Width + vScrollBarLayout.LargeChange - 1);
                                int maximumVScrollPosition = vScrollBarLayout.Maximum - vScrollBarLayout.LargeChange + 1;
                                // Forward direction, so the position is offset minus origin X, as
                                // in the unrotated horizontal case.
                                int scrollPosition = (int)Math.Round(mLayoutOffset.X - mLayout.Origin.X, 0, MidpointRounding.AwayFromZero);
                                scrollPosition = Math.Max(scrollPosition, vScrollBarLayout.Minimum);
                                scrollPosition = Math.Min(scrollPosition, maximumVScrollPosition);
                                vScrollBarLayout.Value = scrollPosition;
                                SetVScrollPosition(vScrollBarLayout.Value, maximumVScrollPosition);
                            }
                            else
                            {
                                rulerV.Reverse = false;
                                rulerV.ZeroPosition = mLayoutOffset.X;
                            }

                            if (hScrollBarLayout.Enabled)
                            {
                                hScrollBarLayout.Maximum = (int)(scrollRectangle.Height - smallClientSize.Height + hScrollBarLayout.LargeChange - 1);
                                int maximumHScrollPosition = hScrollBarLayout.Maximum - hScrollBarLayout.LargeChange + 1;
                                // Reversed direction for layout Y, counted from the bar's end;
                                // SetHScrollPosition's Rotation270 case inverts this.
                                int scrollPosition = (int)Math.Round(mLayout.Origin.Y - mLayoutOffset.Y + maximumHScrollPosition, 0, MidpointRounding.AwayFromZero);
                                scrollPosition = Math.Max(scrollPosition, hScrollBarLayout.Minimum);
                                scrollPosition = Math.Min(scrollPosition, maximumHScrollPosition);
                                hScrollBarLayout.Value = scrollPosition;
                                SetHScrollPosition(hScrollBarLayout.Value, maximumHScrollPosition);
                            }
                            else
                            {
                                rulerH.Reverse = true;
                                rulerH.ZeroPosition = mLayoutOffset.Y;
                            }
                            break;
                        }
                    }

                    // 値の範囲が変更されてもﾊﾞｰは移動しないので最大値を再設定
                    if (hScrollBarLayout.Enabled)
                    {
                        // Runs after both bars have their final Maximum and Value, so each enabled
                        // bar's origin is derived again from its settled range.
                        int maximumHScrollPosition = hScrollBarLayout.Maximum - hScrollBarLayout.LargeChange + 1;
                        SetHScrollPosition(hScrollBarLayout.Value, maximumHScrollPosition);
                    }
                    if (vScrollBarLayout.Enabled)
                    {
                        int maximumVScrollPosition = vScrollBarLayout.Maximum - vScrollBarLayout.LargeChange + 1;
                        SetVScrollPosition(vScrollBarLayout.Value, maximumVScrollPosition);
                    }

                    // Saved only when the recalculation ran, for the change tests above in the
                    // next call.
                    mPreviousScrollRectangle = scrollRectangle;
                    mPreviousSheetRotation = sheetRotation;
                }
            }

            // The redraw flag and Invalidate run for every call that was not stopped by
            // minimizing, including when no layout is loaded or the theme is skipped.
            mLayoutUpdate = true;
            Invalidate();
        }

        /// <summary>
        /// ｽｸﾛｰﾙ位置設定
        /// </summary>
        private void SetHScrollPosition(int scrollPosition, int maximumPosition)
        {
            // Turns the horizontal bar value into one origin coordinate. At 0 and 180 degrees it
            // is layout X, at 90 and 270 degrees layout Y. Reversed rotations count from the end:
            // position max gives the offset, and 0 gives offset - max. Only that coordinate
            // changes, and the ruler zero follows it.
            PointF pt = mLayout.Origin;
            switch (SheetRotation)
            {
                default:
                {
                    pt.X = mLayoutOffset.X - scrollPosition;
                    rulerH.Reverse = false;
                    rulerH.ZeroPosition = pt.X;
                    break;
                }
                case SheetRotationTypes.Rotation90:
                {
                    pt.Y = mLayoutOffset.Y - scrollPosition;
                    rulerH.Reverse = false;
                    rulerH.ZeroPosition = pt.Y;
                    break;
                }
                case SheetRotationTypes.Rotation180:
                {
                    pt.X = mLayoutOffset.X + scrollPosition - maximumPosition;
                    rulerH.Reverse = true;
                    rulerH.ZeroPosition = pt.X;
                    break;
                }
                case SheetRotationTypes.Rotation270:
                {
                    pt.Y = mLayoutOffset.Y + scrollPosition - maximumPosition;
                    rulerH.Reverse = true;
                    rulerH.ZeroPosition = pt.Y;
                    break;
                }
            }
            mLayout.Origin = pt;
        }

        /// <summary>
        /// ｽｸﾛｰﾙ位置設定
        /// </summary>
        private void SetVScrollPosition(int scrollPosition, int maximumPosition)
        {
            // Turns the vertical bar value into one origin coordinate. It is layout Y at 0 and 180
            // degrees and layout X at 90 and 270 degrees. The 90 and 180 degree cases count from
            // the end, which inverts the reversed positions set in ResizeLayout.
            PointF pt = mLayout.Origin;
            switch (SheetRotation)
            {
                default:
                {
                    pt.Y = mLayoutOffset.Y - scrollPosition;
                    rulerV.Reverse = false;
                    rulerV.ZeroPosition = pt.Y;
                    break;
                }
                case SheetRotationTypes.Rotation90:
                {
                    pt.X = mLayoutOffset.X + scrollPosition - maximumPosition;
                    rulerV.Reverse = true;
                    rulerV.ZeroPosition = pt.X;
                    break;
                }
                case SheetRotationTypes.Rotation180:
                {
                    pt.Y = mLayoutOffset.Y + scrollPosition - maximumPosition;
                    rulerV.Reverse = true;
                    rulerV.ZeroPosition = pt.Y;
                    break;
                }
                case SheetRotationTypes.Rotation270:
                {
                    pt.X = mLayoutOffset.X - scrollPosition;
                    rulerV.Reverse = false;
                    rulerV.ZeroPosition = pt.X;
                    break;
                }
            }
            mLayout.Origin = pt;
        }

        /// <summary>
        /// ｽｸﾛｰﾙ可能座標範囲を返します。
        /// </summary>
        private RectangleF GetScrollRectangle()
        {
            // The scroll area is built from the layout's largest rectangle in design mode, for the
            // current head, tail or set-print page.
            LayoutSettings settings = mLayout.Settings;
            PrinterBasicInfo printerBasicInfo = settings.PrinterInfo.BasicInfo;
            Rectangle layoutMaxRectangle = mLayout.GetMaxRectangle(mTheme == FormThemeTypes.HeadLabel,
                                                                   mTheme == FormThemeTypes.TailLabel,
                                                                   mFormThemeLayoutSetPrintCount,
                                                                   LayoutItem.EditMode.Design);

            RectangleF scrollRectangle;
            using (Graphics graphics = CreateGraphics())
            {
                // Zoom is a percentage, so dividing by 100 gives the scale; e.g. 150 gives 1.5
                // when converting printer dots to screen pixels.
                scrollRectangle = printerBasicInfo.DotToPixel(layoutMaxRectangle, graphics, mLayout.Zoom / 100);
            }

            // ｻｲｽﾞ変更ﾊﾝﾄﾞﾙを前後左右に少し拡げておく
            // ｺﾝﾄﾛｰﾙで隠れたﾊﾝﾄﾞﾙを見やすくする
            Tracker dragTracker = new Tracker(null);
            Size sipSizeNormal = dragTracker.SIPSizeNormal;
            // Pads each side by one handle; e.g. with a 5 pixel handle, a rectangle spanning
            // 0..400 becomes -5..405, so handles on the sheet edge can still be scrolled into
            // view.
            scrollRectangle.X -= sipSizeNormal.Width;
            scrollRectangle.Width += (sipSizeNormal.Width * 2);
            scrollRectangle.Y -= sipSizeNormal.Height;
            scrollRectangle.Height += (sipSizeNormal.Height * 2);

            return scrollRectangle;
        }

        /// <summary>
        /// ｺﾝﾃﾝﾂｻｲｽﾞを返します。
        /// </summary>
        private SizeF GetSheetClientSize()
        {
            // Works on the result of Clone rather than on mLayout.Settings directly; only that
            // result's SheetHeight is changed.
            LayoutSettings sizeSettings = (LayoutSettings)mLayout.Settings.Clone();
            if (sizeSettings.IsEnabledVariableLabel)
            {
                // For variable labels with set print or head or tail labels, the height comes from
                // SelectSheetHeight for the current theme page and set-print count; otherwise the
                // configured sheet height is used.
                if (sizeSettings.IsSetPrint || sizeSettings.IsHeadLabel || sizeSettings.IsTailLabel)
                {
                    bool isHeadLabelPage = mTheme == FormThemeTypes.HeadLabel;
                    bool isTailLabelPage = mTheme == FormThemeTypes.TailLabel;
                    sizeSettings.SheetHeight = sizeSettings.SelectSheetHeight(isHeadLabelPage, isTailLabelPage, mFormThemeLayoutSetPrintCount);
                }
            }
            // The sheet size is taken in printer dots and converted to pixels at the current zoom,
            // so it depends on Zoom having been stored first.
            Size sheetDotSize = new Size(sizeSettings.SheetWidthDot, sizeSettings.SheetHeightDot);

            PrinterBasicInfo printerBasicInfo = sizeSettings.PrinterInfo.BasicInfo;
            SizeF sheetClientSize;
            using (Graphics graphics = CreateGraphics())
            {
                sheetClientSize = printerBasicInfo.DotToPixel(sheetDotSize, graphics, mLayout.Zoom / 100);
            }

            return sheetClientSize;
        }

        /// <summary>
        /// ｸﾗｲｱﾝﾄ座標をﾚｲｱｳﾄ座標に変換します。
        /// </summary>
        private Point ClientToLayout(Point location, Rectangle clientRectangle)
        {
            // A point is treated as a zero-size rectangle so that the rectangle overload does the
            // rotation.
            Rectangle locationRectangle = new Rectangle(location.X, location.Y, 0, 0);
            return ClientToLayout(locationRectangle, clientRectangle).Location;
        }

        /// <summary>
        /// ｸﾗｲｱﾝﾄ座標をﾚｲｱｳﾄ座標に変換します。
        /// </summary>
        private Rectangle ClientToLayout(Rectangle rectangle, Rectangle clientRectangle)
        {
            // The location is first made relative to clientRectangle, then rotated; at 90, 180 and
            // 270 degrees one axis is reflected as size minus coordinate.
            Point clientLocation = rectangle.Location;
            clientLocation.Offset(-clientRectangle.X, -clientRectangle.Y);
            Size clientSize = clientRectangle.Size;
            Point layoutLocation;
            Size layoutSize;
            switch (SheetRotation)
            {
                default:
                {
                    layoutLocation = clientLocation;
                    layoutSize = rectangle.Size;
                    break;
                }
                case SheetRotationTypes.Rotation90:
                {
                    // At 90 degrees, e.g. client point (100, 50) in an 800x600 area maps to (550,
                    // 100); the width comes out negative, which is why callers use Abs.
                    layoutLocation = new Point(clientSize.Height - clientLocation.Y, clientLocation.X);
                    layoutSize = new Size(-rectangle.Height, rectangle.Width);
                    break;
                }
                case SheetRotationTypes.Rotation180:
                {
                    // At 180 degrees both axes are reflected; e.g. (100, 50) in 800x600 maps to
                    // (700, 550).
                    layoutLocation = new Point(clientSize.Width - clientLocation.X, clientSize.Height - clientLocation.Y);
                    layoutSize = new Size(-rectangle.Width, -rectangle.Height);
                    break;
                }
                case SheetRotationTypes.Rotation270:
                {
                    // At 270 degrees, e.g. (100, 50) in 800x600 maps to (50, 700).
                    layoutLocation = new Point(clientLocation.Y, clientSize.Width - clientLocation.X);
                    layoutSize = new Size(rectangle.Height, -rectangle.Width);
                    break;
                }
            }
            return new Rectangle(layoutLocation, layoutSize);
        }

        /// <summary>
        /// ﾚｲｱｳﾄ座標をｸﾗｲｱﾝﾄ座標に変換します。
        /// </summary>
        private Point LayoutToClient(Point location, Rectangle clientRectangle)
        {
            Rectangle locationRectangle = new Rectangle(location.X, location.Y, 0, 0);
            return LayoutToClient(locationRectangle, clientRectangle).Location;
        }

        /// <summary>
        /// ﾚｲｱｳﾄ座標をｸﾗｲｱﾝﾄ座標に変換します。
        /// </summary>
        private Rectangle LayoutToClient(Rectangle rectangle, Rectangle clientRectangle)
        {
            // This is the inverse of ClientToLayout. Here the rotation is applied first and the
            // clientRectangle offset is added last, while ClientToLayout subtracts the offset
            // first.
            Size clientSize = clientRectangle.Size;
            Point clientLocation;
            Size clientRectangleSize;
            switch (SheetRotation)
            {
                default:
                {
                    clientLocation = rectangle.Location;
                    clientRectangleSize = rectangle.Size;
                    break;
                }
                case SheetRotationTypes.Rotation90:
                {
                    // Inverts the 90 degree case; e.g. layout (550, 100) in 800x600 gives client
                    // (100, 50).
                    clientLocation = new Point(rectangle.Y, clientSize.Height - rectangle.X);
                    clientRectangleSize = new Size(rectangle.Height, -rectangle.Width);
                    break;
                }
                case SheetRotationTypes.Rotation180:
                {
                    clientLocation = new Point(clientSize.Width - rectangle.X, clientSize.Height - rectangle.Y);
                    clientRectangleSize = new Size(-rectangle.Width, -rectangle.Height);
                    break;
                }
                case SheetRotationTypes.Rotation270:
                {
                    // Inverts the 270 degree case; e.g. layout (50, 700) in 800x600 gives client
                    // (100, 50).
                    clientLocation = new Point(clientSize.Width - rectangle.Y, rectangle.X);
                    clientRectangleSize = new Size(-rectangle.Height, rectangle.Width);
                    break;
                }
            }
            clientLocation.Offset(clientRectangle.X, clientRectangle.Y);
            return new Rectangle(clientLocation, clientRectangleSize);
        }
        #endregion

        #region

        /// <summary>
        /// ﾙｰﾗｰと印刷座標を描く
        /// </summary>
        private void DrawRuler(object sender, MouseEventArgs e)
        {
            // ﾄﾗｯｶｰ
            Rectangle rectangle = ClientRectangle;
            // The list is searched from the end and the search stops at the first tracker that is
            // dragging or waiting to drag.
            Tracker readOnlyTracker = null;
            for (int i = mListTracker.Count - 1; i >= 0 && readOnlyTracker == null; i--)
            {
                // ﾏｳｽﾎﾞﾀﾝを離していないならﾄﾗｯｶｰは一つだけしかない筈
                Tracker tracker = mListTracker[i];
                if (tracker.IsDragWaiting || tracker.IsDragging)
                {
                    readOnlyTracker = tracker;
                }
            }

            // 現在のﾏｳｽ座標を表示
            rulerH.DrawCurrentLine(e.X - rulerH.Location.X);
            // Mouse coordinates are made ruler-local by subtracting each ruler's location.
            rulerV.DrawCurrentLine(e.Y - rulerV.Location.Y);

            // With no drag in progress, range marks are turned off and only the cursor lines
            // remain.
            if (readOnlyTracker == null)
            {
                rulerH.RangeEnabled = false;
                rulerV.RangeEnabled = false;
            }
            else
            {
                // LocatedItem may not be a table; the column and row cases then break and leave
                // the cursor lines drawn above.
                LayoutItemTable layoutItemTable = readOnlyTracker.LocatedItem as LayoutItemTable;
                switch (readOnlyTracker.MovingMode)
                {
                    // The moving column boundary is shown on the horizontal ruler for an unrotated
                    // table and on the vertical ruler when the table is turned 90 or 270 degrees;
                    // the ruler on the other axis has its line hidden.
                    case Tracker.MovingModeTypes.TableColWidthChange:
                    {
                        if (layoutItemTable == null)
                            break;
                        rulerH.RangeEnabled = false;
                        rulerV.RangeEnabled = false;
                        switch (layoutItemTable.Rotation)
                        {
                            default:
                            {
                                rulerV.LineEnabled = false;
                                // MovingTableLinePos is shifted by the client rectangle origin and
                                // then made ruler-local.
                                rulerH.DrawCurrentLine(readOnlyTracker.MovingTableLinePos + rectangle.X - rulerH.Location.X); 
                                break;
                            }
                            case RotationTypes.Rotation90:
                            case RotationTypes.Rotation270:
                            {
                                rulerV.DrawCurrentLine(readOnlyTracker.MovingTableLinePos + rectangle.Y - rulerV.Location.Y); 
                                rulerH.LineEnabled = false;
                                break;
                            }
                        }
                        break;
                    }
                    // Row height changes mirror the column case: the vertical ruler for an
                    // unrotated table, the horizontal ruler when it is turned.
                    case Tracker.MovingModeTypes.TableRowHeightChange:
                    {
                        if (layoutItemTable == null)
                            break;
                        rulerH.RangeEnabled = false;
                        rulerV.RangeEnabled = false;
                        switch (layoutItemTable.Rotation)
                        {
                            default:
                            {
                                rulerH.LineEnabled = false;
                                rulerV.DrawCurrentLine(readOnlyTracker.MovingTableLinePos + rectangle.Y - rulerV.Location.Y); 
                                break;
                            }
                            case RotationTypes.Rotation90:
                            case RotationTypes.Rotation270:
                            {
                                rulerV.LineEnabled = false;
                                rulerH.DrawCurrentLine(readOnlyTracker.MovingTableLinePos + rectangle.X - rulerH.Location.X); 
                                break;
                            }
                        }
                        break;
                    }
                    default:
                    {
                        // Other drags show the moving rectangle as a range on both rulers; it is
                        // converted to client coordinates first, and Abs handles sizes made
                        // negative by rotation.
                        Rectangle movingRectangle = LayoutToClient(readOnlyTracker.MovingRectangle, rectangle);

                        rulerH.LineEnabled = false;
                        rulerV.LineEnabled = false;
                        rulerH.DrawCurrentRange(movingRectangle.X - rulerH.Location.X, Math.Abs(movingRectangle.Width));
                        rulerV.DrawCurrentRange(movingRectangle.Y - rulerV.Location.Y, Math.Abs(movingRectangle.Height));
                        break;
                    }
                }
            }
            // Update repaints the rulers immediately instead of waiting for the next paint cycle.
            rulerH.Update();
            rulerV.Update();

            // ｶﾚﾝﾄﾏｳｽ座標を求める
            Point mousePosition = ClientToLayout(e.Location, rectangle);
            SheetRotationTypes sheetRotation = SheetRotation;
            // ClientToLayout reflects an axis as size minus coordinate, mapping client 0..size-1
            // to 1..size. Subtracting one from each reflected axis gives 0..size-1 (X at 90, both
            // at 180, Y at 270).
            switch (sheetRotation)
            {
                case SheetRotationTypes.Rotation90:
                {
                    mousePosition.X -= 1;
                    break;
                }
                case SheetRotationTypes.Rotation180:
                {
                    mousePosition.X -= 1;
                    mousePosition.Y -= 1;
                    break;
                }
                case SheetRotationTypes.Rotation270:
                {
                    mousePosition.Y -= 1;
                    break;
                }
            }
            // The result is in printer dots: the Dot case prints it directly, and the mm and inch
            // cases convert it.
            Point position = mLayout.DisplayToPrinter(mousePosition);
            // With no settings there is no printer info, and the mm and inch cases then clear the
            // status text.
            PrinterInfo printerInfo = ((mLayout.Settings != null) ? mLayout.Settings.PrinterInfo : null);

            // {0} is X, {1} is Y, and the unit string {2} follows both values.
            string statusText = "X: {0} {2} Y: {1} {2}";
            MeasureTypes unitOfLength = LibraryConfiguration.Default.UnitOfLength;
            int decimalPlaces = LayoutSettings.GetDecimalPlacesOfCoordinate(unitOfLength);
            string unitString = LayoutSettings.GetUnitStringOfLength(unitOfLength);
            switch (unitOfLength)
            {
                case MeasureTypes.Mm:
                {
                    if (printerInfo != null)
                    {
                        PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
                        PointF mmPosition = printerBasicInfo.DotToMm(position);
                        // Builds a fixed-point format such as "F2" from the unit's decimal places;
                        // e.g. 12.3456 prints as "12.35".
                        string stringFormat = string.Format("F{0}", decimalPlaces);
                        // Invariant culture keeps a period as the decimal separator whatever the
                        // user's locale.
                        string xText = mmPosition.X.ToString(stringFormat, CultureInfo.InvariantCulture);
                        string yText = mmPosition.Y.ToString(stringFormat, CultureInfo.InvariantCulture);
                        toolStripStatusLabelMousePos.Text = string.Format(CultureInfo.InvariantCulture, statusText, xText, yText, unitString);
                    }
                    else
                    {
                        toolStripStatusLabelMousePos.Text = string.Empty;
                    }
                    break;
                }
                case MeasureTypes.Dot:
                {
                    // Dot positions are whole numbers and are printed without a decimal format.
                    toolStripStatusLabelMousePos.Text = string.Format(CultureInfo.InvariantCulture, statusText, position.X, position.Y, unitString);
                    break;
                }
                case MeasureTypes.Inch:
                {
                    if (printerInfo != null)
                    {
                        PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
                        PointF inchPosition = printerBasicInfo.DotToInch(position);
                        // The same fixed-point format as the mm case is used for inches.
                        string stringFormat = string.Format("F{0}", decimalPlaces);
                        string xText = inchPosition.X.ToString(stringFormat, CultureInfo.InvariantCulture);
                        string yText = inchPosition.Y.ToString(stringFormat, CultureInfo.InvariantCulture);
                        toolStripStatusLabelMousePos.Text = string.Format(CultureInfo.InvariantCulture, statusText, xText, yText, unitString);
                    }
                    else
                    {
                        toolStripStatusLabelMousePos.Text = string.Empty;
                    }
                    break;
                }
                default:
                {
                    // Any other unit clears the status text.
                    toolStripStatusLabelMousePos.Text = string.Empty;
                    break;
                }
            }
        }
        #endregion
    }
}
