/*
 * Event handlers for the layout design window: they move the view, paint the layout, style the
 * rotation button, set up the context menu and switch themes. The mouse wheel and both scroll bars
 * pass a new position to SetVScrollPosition or SetHScrollPosition, set mLayoutUpdate and call
 * Refresh. Paint then rebuilds the cached bitmap mLayoutBmpBuf only when that flag is set or no
 * bitmap exists, rotates it to SheetRotation and draws it. It then sets a matching transform so
 * trackers and the drag rectangle are drawn in layout coordinates. Each handler except Paint shows
 * any exception in a message box under the application title; Paint ignores exceptions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SylaRio
{
    public partial class LayoutDesignWindow : Form, IMessageFilter
    {
        // -------------
        // イベント処理
        // -------------

        private void LayoutDesignWindow_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                // The wheel scrolls only in the Layout, HeadLabel and TailLabel themes; in any
                // other theme, such as Input, it does nothing.
                if (mTheme == FormThemeTypes.Layout || mTheme == FormThemeTypes.HeadLabel || mTheme == FormThemeTypes.TailLabel)
                {
                    if (vScrollBarLayout.Enabled == false)
                    {
                        // 何もしない
                        return;
                    }

                    // スクロールバーの移動量を計算
                    // CAUSION: SystemInformation.MouseWheelScrollLinesは
                    // (System)設定->マウス->ホイール から設定できる
                    int quatity = e.Delta / SystemInformation.MouseWheelScrollDelta * SystemInformation.MouseWheelScrollLines;

                    // 設定上限及び下限に達した場合は設定値を補正する
                    int maximum = vScrollBarLayout.Maximum - vScrollBarLayout.LargeChange + 1;
                    // Wheel up gives a positive Delta, which lowers Value toward Minimum. Example:
                    // Delta 120, MouseWheelScrollDelta 120 and 3 scroll lines give quatity 3; with
                    // SmallChange 10, Value drops by 30. Integer division makes a partial notch,
                    // such as Delta 60, give 0 and no movement.
                    int value = vScrollBarLayout.Value - (vScrollBarLayout.SmallChange * quatity);
                    // The highest value a user can reach is Maximum - LargeChange + 1, for example
                    // 1000 - 100 + 1 = 901. Clamping to Minimum and to that limit keeps the Value
                    // setter from throwing for out-of-range values when the wheel overshoots
                    // either end.
                    value = Math.Max(value, vScrollBarLayout.Minimum);
                    value = Math.Min(value, maximum);
                    vScrollBarLayout.Value = value;

                    // スクロールバーを動かす
                    SetVScrollPosition(vScrollBarLayout.Value, maximum);

                    // mLayoutUpdate makes Paint redraw the cached bitmap for the new scroll
                    // position. Refresh paints at once, so the view moves with each wheel notch.
                    mLayoutUpdate = true;
                    Refresh();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Paint fills with SystemColors, and the cached bitmap would keep the old colours, so the
        /// flag forces a rebuild on the next paint.
        /// </summary>
        private void LayoutDesignWindow_SystemColorsChanged(object sender, EventArgs e)
        {
            try
            {
                mLayoutUpdate = true;
                // Invalidate only queues a repaint; the rebuild happens when that paint runs.
                Invalidate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Paint has two stages. The drawing stage runs only when one of the six layout toolbar
        /// buttons is checked. The printer-name stage runs on every paint.
        /// </summary>
        private void LayoutDesignWindow_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                if (toolStripButtonLayoutDesign.Checked ||
                    toolStripButtonLayoutDesignSetCount2.Checked ||
                    toolStripButtonLayoutDesignSetCount3.Checked ||
                    toolStripButtonLayoutDesignSetCount4.Checked ||
                    toolStripButtonHeadLabel.Checked ||
                    toolStripButtonTailLabel.Checked)
                {
                    // This is called in Design mode on every paint, before the scroll rectangle
                    // and bitmap size are measured.
                    mLayout.VarilableSheetHeightChange(DalleTro.Elements.LayoutItem.EditMode.Design);

                    // Layout 再描画判定用
                    var scrollRectangle = GetScrollRectangle();
                    var sheetRotation = SheetRotation;
                    // ResizeLayout runs at the current Zoom only when the scroll rectangle or
                    // rotation differs from the mPrevious values. This method reads those fields
                    // but never writes them.
                    if (mPreviousScrollRectangle != scrollRectangle ||
                        mPreviousSheetRotation != sheetRotation)
                    {
                        ResizeLayout(mLayout.Zoom);
                    }
                    var clientRectangle = ClientRectangle;
                    // The client rectangle is mapped to layout space to size the buffer. Math.Abs
                    // keeps both sides positive if the mapping gives a negative width or height.
                    var clientSizeOnPaper = ClientToLayout(clientRectangle, clientRectangle);
                    var bmpSize = new System.Drawing.Size(
                        Math.Abs(clientSizeOnPaper.Width),
                        Math.Abs(clientSizeOnPaper.Height));

                    // The cached bitmap is reused until mLayoutUpdate is set, so any change that
                    // alters the drawn layout must set the flag or the screen keeps showing the
                    // old image.
                    if (mLayoutBmpBuf == null || mLayoutUpdate)
                    {
                        if (mLayoutBmpBuf != null)
                        {
                            mLayoutBmpBuf.Dispose();
                            mLayoutBmpBuf = null;
                        }
                        if (mLayoutBmpBuf == null)
                        {
                            // The Bitmap constructor taking a Graphics gives the buffer the
                            // screen's resolution. A zero width or height makes the constructor
                            // throw, and the exception ends up in the empty catch below.
                            mLayoutBmpBuf = new System.Drawing.Bitmap(
                                bmpSize.Width, bmpSize.Height, e.Graphics);
                        }

                        // キャンバス更新
                        using (var g = System.Drawing.Graphics.FromImage(mLayoutBmpBuf))
                        {
                            // InitializeLayout prepares the buffer. The layout is then drawn on a
                            // second bitmap and composited on top, so the buffer's background
                            // shows through wherever the sheet colour becomes transparent.
                            InitializeLayout(g);
                            using (var layoutPaintBmpBuf = new System.Drawing.Bitmap(
                                bmpSize.Width, bmpSize.Height, e.Graphics))
                            {
                                // The layout is drawn in Design mode with
                                // mFormThemeLayoutSetPrintCount. The last two flags are true only
                                // in the HeadLabel or TailLabel theme.
                                mLayout.DrawItem(layoutPaintBmpBuf, DalleTro.Elements.LayoutItem.EditMode.Design, 1, mFormThemeLayoutSetPrintCount, mTheme == FormThemeTypes.HeadLabel, mTheme == FormThemeTypes.TailLabel);
                                // 拡大縮小を行うので透過色に変換
                                // （コレをしないと、シート色が元画像と合成されてしまう）
                                var attr = new System.Drawing.Imaging.ImageAttributes();
                                var map = new System.Drawing.Imaging.ColorMap();
                                // Every pixel in the sheet colour is remapped to transparent. Only
                                // the drawn items then cover what InitializeLayout put on the
                                // buffer.
                                map.OldColor = mLayout.SheetColor;
                                map.NewColor = System.Drawing.Color.Transparent;
                                var maps = new System.Drawing.Imaging.ColorMap[] { map };
                                attr.SetRemapTable(maps, System.Drawing.Imaging.ColorAdjustType.Bitmap);

                                var dstBounds = new System.Drawing.Rectangle(0, 0, bmpSize.Width, bmpSize.Height);
                                // Source and destination are the same size, so the image is copied
                                // one to one; only the colour remap changes it.
                                g.DrawImage(layoutPaintBmpBuf, dstBounds, 0, 0, bmpSize.Width, bmpSize.Height, System.Drawing.GraphicsUnit.Pixel, attr);
                            }
                        }
                        {
                            // Rotation90 turns the buffer 270° clockwise, which is 90°
                            // counterclockwise. Rotation270 turns it 90° clockwise. Both swap the
                            // bitmap's width and height. Rotation0 and unknown values leave it
                            // unchanged.
                            var sheetRotationType = SheetRotation;
                            switch (sheetRotationType)
                            {
                                case DalleTro.Files.SheetRotationTypes.Rotation90:
                                    mLayoutBmpBuf.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                                    break;
                                case DalleTro.Files.SheetRotationTypes.Rotation180:
                                    mLayoutBmpBuf.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                                    break;
                                case DalleTro.Files.SheetRotationTypes.Rotation270:
                                    mLayoutBmpBuf.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                                    break;
                                case DalleTro.Files.SheetRotationTypes.Rotation0:
                                    break;
                                default:
                                    break;
                            }
                            // LayoutInputBox and UpdateFieldCount run here only when the buffer
                            // was rebuilt, after the rotation is applied.
                            LayoutInputBox();
                            UpdateFieldCount();

                            // The flag is cleared only at the end of a rebuild with no exception.
                            // If a step throws, the flag stays set and the next paint tries again.
                            mLayoutUpdate = false;
                        }
                    }
                    // The whole surface is cleared before the buffer is drawn. The picture box's
                    // ClientRectangle starts at (0,0), so the Window-coloured fill covers the
                    // form's top-left corner at the size of the rotation button.
                    e.Graphics.Clear(SystemColors.AppWorkspace);
                    if (pictureBoxSheetRotation.Visible)
                    {
                        e.Graphics.FillRectangle(SystemBrushes.Window, pictureBoxSheetRotation.ClientRectangle);
                    }

                    // 描画領域を描く
                    e.Graphics.DrawImageUnscaled(mLayoutBmpBuf, clientRectangle.X, clientRectangle.Y);

                    // マッピングを調整
                    {
                        // The matrix maps layout coordinates onto the rotated bitmap, so trackers
                        // land on their items. For Rotation90, rotating by -90° sends (x, y) to
                        // (y, -x), and adding Height - 1 gives (y, H - 1 - x): with H = 400, point
                        // (10, 20) goes to (20, 389).
                        var rotationType = sheetRotation;
                        var transformMatrix = new System.Drawing.Drawing2D.Matrix();
                        switch (rotationType)
                        {
                            case DalleTro.Files.SheetRotationTypes.Rotation90:
                                transformMatrix.Rotate(-90.0f, System.Drawing.Drawing2D.MatrixOrder.Append);
                                transformMatrix.Translate(0.0f, (float)clientRectangle.Height, System.Drawing.Drawing2D.MatrixOrder.Append);
                                transformMatrix.Translate(0.0f, -1.0f, System.Drawing.Drawing2D.MatrixOrder.Append);
                                break;
                            case DalleTro.Files.SheetRotationTypes.Rotation180:
                                // Rotation180 sends (x, y) to (W - 1 - x, H - 1 - y). The -1 keeps
                                // the far edge on the last pixel index rather than one past it.
                                transformMatrix.Rotate(-180.0f, System.Drawing.Drawing2D.MatrixOrder.Append);
                                transformMatrix.Translate((float)clientRectangle.Width, (float)clientRectangle.Height, System.Drawing.Drawing2D.MatrixOrder.Append);
                                transformMatrix.Translate(-1.0f, -1.0f, System.Drawing.Drawing2D.MatrixOrder.Append);
                                break;
                            case DalleTro.Files.SheetRotationTypes.Rotation270:
                                // Rotating by -270° sends (x, y) to (-y, x), and the translation
                                // gives (W - 1 - y, x). This mirrors the Rotate90FlipNone applied
                                // to the bitmap.
                                transformMatrix.Rotate(-270.0f, System.Drawing.Drawing2D.MatrixOrder.Append);
                                transformMatrix.Translate((float)clientRectangle.Width, 0.0f, System.Drawing.Drawing2D.MatrixOrder.Append);
                                transformMatrix.Translate(-1.0f, 0.0f, System.Drawing.Drawing2D.MatrixOrder.Append);
                                break;
                            case DalleTro.Files.SheetRotationTypes.Rotation0:
                                // nothing
                                break;
                            default:
                                break;
                        }
                        // The client origin offset is appended last, so it applies after the
                        // rotation, matching where DrawImageUnscaled placed the buffer.
                        transformMatrix.Translate(clientRectangle.X, clientRectangle.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
                        // Any earlier transform is dropped so that only this mapping applies while
                        // trackers and the drag rectangle are drawn.
                        e.Graphics.ResetTransform();
                        e.Graphics.Transform = transformMatrix;
                        RefreshTracker(e.Graphics);
                        DrawDragRectangle(e.Graphics);
                    }
                }

                // ラベル印字枚数が変わる為、画面上を変更する
                UpdateFieldCount();

                // プリンタドライバ名画面上を変更
                var setLayoutTemp = mProjectLayout.GetLayout().ItemPrintQuantity;
                // The printer name depends on the print-quantity reference field. A parsable or
                // non-special value calls UpdatePrinterName; otherwise UpdatePrinterName_Plus gets
                // the field's name. With no reference field, neither is called.
                int count = 0;
                if (setLayoutTemp.ReferenceField != null)
                {
                    switch (setLayoutTemp.ReferenceField.DataType)
                    {
                        // For Integer fields, a value such as "12" parses and calls
                        // UpdatePrinterName. A value such as "" or "abc" does not parse and calls
                        // UpdatePrinterName_Plus.
                        case DalleTro.Files.DataTypes.Integer:
                            //値が空の場合は整数値
                            if (!int.TryParse(setLayoutTemp.ReferenceField.InputValue.ToString(), out count))
                            {
                                UpdatePrinterName_Plus(setLayoutTemp.ReferenceFieldName);
                                break;
                            }
                            UpdatePrinterName();
                            break;

                        // For Numeric fields, UpdatePrinterName is called only if the value parses
                        // as an int and InputCharCheckType is Numeric. For example, "3.5" fails
                        // the int parse and goes to the Plus branch.
                        case DalleTro.Files.DataTypes.Numeric:
                            //値が空の場合はnull値
                            if ((!int.TryParse(setLayoutTemp.ReferenceField.InputValue.ToString(), out count)) || setLayoutTemp.ReferenceField.InputCharCheckType != DalleTro.Files.InputCharCheckTypes.Numeric)
                            {
                                if (setLayoutTemp.ReferenceField.InputValue == null)
                                {
                                    break;
                                }
                                UpdatePrinterName_Plus(setLayoutTemp.ReferenceFieldName);
                                break;
                            }
                            UpdatePrinterName();
                            break;

                        // DateTime and Boolean reference fields always call
                        // UpdatePrinterName_Plus.
                        case DalleTro.Files.DataTypes.DateTime:
                        case DalleTro.Files.DataTypes.Boolean:
                            UpdatePrinterName_Plus(setLayoutTemp.ReferenceFieldName);
                            break;

                        // Any other data type uses the plain printer name.
                        default:
                            UpdatePrinterName();
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The rotation button shows three states through BackColor: Highlight at alpha 85 for
        /// hover, Highlight at alpha 170 for pressed, and the Window colour at rest.
        /// </summary>
        private void pictureBoxSheetRotation_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                var color = System.Drawing.Color.FromArgb(85, System.Drawing.SystemColors.Highlight);
                pictureBoxSheetRotation.BackColor = color;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void pictureBoxSheetRotation_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                pictureBoxSheetRotation.BackColor = System.Drawing.SystemColors.Window;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void pictureBoxSheetRotation_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // Only a left press sets Tag to true. MouseMove and MouseUp read Tag to know a
                    // press is in progress.
                    var color = System.Drawing.Color.FromArgb(170, System.Drawing.SystemColors.Highlight);
                    pictureBoxSheetRotation.BackColor = color;
                    pictureBoxSheetRotation.Tag = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void pictureBoxSheetRotation_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Tag is not a bool before the first press, and any non-bool value counts as not
                // pressed.
                bool isPress = (pictureBoxSheetRotation.Tag is bool) ? (bool)pictureBoxSheetRotation.Tag : false;
                if (isPress)
                {
                    // On release, the button shows the hover tint if the pointer is still over it,
                    // otherwise the rest colour. Tag is then reset so later moves stop tracking.
                    if (pictureBoxSheetRotation.ClientRectangle.Contains(e.Location))
                    {
                        var color = System.Drawing.Color.FromArgb(85, System.Drawing.SystemColors.Highlight);
                        pictureBoxSheetRotation.BackColor = color;
                    }
                    else
                    {
                        pictureBoxSheetRotation.BackColor = System.Drawing.SystemColors.Window;
                    }
                    pictureBoxSheetRotation.Tag = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void pictureBoxSheetRotation_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                bool isPress = (pictureBoxSheetRotation.Tag is bool) ? (bool)pictureBoxSheetRotation.Tag : false;
                if (isPress)
                {
                    // While pressed, moving off the button drops it to the hover tint rather than
                    // the rest colour; it only returns to rest on release.
                    if (pictureBoxSheetRotation.ClientRectangle.Contains(e.Location))
                    {
                        var color = System.Drawing.Color.FromArgb(170, System.Drawing.SystemColors.Highlight);
                        pictureBoxSheetRotation.BackColor = color;
                    }
                    else
                    {
                        var color = System.Drawing.Color.FromArgb(85, System.Drawing.SystemColors.Highlight);
                        pictureBoxSheetRotation.BackColor = color;
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void pictureBoxSheetRotation_Click(object sender, EventArgs e)
        {
            try
            {
                // Click may be raised with plain EventArgs instead of MouseEventArgs, and that
                // case counts as a left click.
                var mouseEvent = e as MouseEventArgs;
                MouseButtons mouseButton = (mouseEvent == null) ? MouseButtons.Left : mouseEvent.Button;
                if (mouseButton == System.Windows.Forms.MouseButtons.Left)
                {
                    // Each left click advances the rotation by 90° in the order 0, 90, 180, 270,
                    // 0. An unknown value resets to Rotation0.
                    switch (SheetRotation)
                    {
                        case DalleTro.Files.SheetRotationTypes.Rotation0:
                            SheetRotation = DalleTro.Files.SheetRotationTypes.Rotation90;
                            break;
                        case DalleTro.Files.SheetRotationTypes.Rotation90:
                            SheetRotation = DalleTro.Files.SheetRotationTypes.Rotation180;
                            break;
                        case DalleTro.Files.SheetRotationTypes.Rotation180:
                            SheetRotation = DalleTro.Files.SheetRotationTypes.Rotation270;
                            break;
                        case DalleTro.Files.SheetRotationTypes.Rotation270:
                        default:
                            SheetRotation = DalleTro.Files.SheetRotationTypes.Rotation0;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void contextMenuStripLayoutItem_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The context menu is rebuilt on each opening from the current selection in
                // mListTracker and the IsEnabled/IsVisible properties.
                toolStripMenuItemCut.Enabled = IsEnabledMenuCut;
                toolStripMenuItemCopy.Enabled = IsEnabledMenuCopy;
                toolStripMenuItemPaste.Enabled = IsEnabledMenuPaste;
                toolStripMenuItemDelete.Enabled = IsEnabledMenuDelete;
                //
                bool isVisible;
                // The table commands and their separator share one visibility flag. Their enabled
                // states are read only when the flag is true.
                isVisible = IsVisibleMenuTable;
                toolStripSeparator1.Visible = isVisible;
                toolStripMenuItemCombineCell.Visible = isVisible;
                toolStripMenuItemSplitCell.Visible = isVisible;
                toolStripMenuItemEqualizeRowHeight.Visible = isVisible;
                toolStripMenuItemEqualizeColumnWidth.Visible = isVisible;
                if (isVisible)
                {
                    toolStripMenuItemCombineCell.Enabled = IsEnabledMenuCombineCell;
                    toolStripMenuItemSplitCell.Enabled = IsEnabledMenuSplitCell;
                    toolStripMenuItemEqualizeRowHeight.Enabled = IsEnabledMenuEqualizeRowHeight;
                    toolStripMenuItemEqualizeColumnWidth.Enabled = IsEnableMenuEqualizeColumnWidth;
                }

                // The two conditions are the same, so both flags are true exactly when at least
                // one item is selected. The separator is shown whenever either group is shown.
                bool isVisibleGrouping = (mListTracker.Count > 0) ? true : false;
                bool isVisibleBringTo = (mListTracker.Count >= 1) ? true : false;
                toolStripSeparator2.Visible = (isVisibleBringTo || isVisibleGrouping);
                toolStripMenuItemGrouping.Visible = isVisibleGrouping;
                if (isVisibleGrouping)
                {
                    toolStripMenuItemGroup.Enabled = IsEnabledMenuGroup;
                    toolStripMenuItemUngroup.Enabled = IsEnabledMenuUngroup;
                    toolStripMenuItemRegroup.Enabled = IsEnabledMenuRegroup;
                }
                toolStripMenuItemBringToMostForward.Visible = isVisibleBringTo;
                toolStripMenuItemBringToMostBack.Visible = isVisibleBringTo;
                toolStripMenuItemBringToForward.Visible = isVisibleBringTo;
                toolStripMenuItemBringToBack.Visible = isVisibleBringTo;
                if (isVisibleBringTo)
                {
                    toolStripMenuItemBringToMostForward.Enabled = IsEnabledMenuBringToMostForward;
                    toolStripMenuItemBringToMostBack.Enabled = IsEnabledMenuBringToMostBack;
                    toolStripMenuItemBringToForward.Enabled = IsEnabledMenuBringToForward;
                    toolStripMenuItemBringToBack.Enabled = IsEnabledMenuBringToBack;
                }

                // Change object type is offered only when exactly one item is selected and it is a
                // text, price or date-time item. Any other selection hides it and its separator.
                if (mListTracker.Count == 1)
                {
                    var loacatedItem = mListTracker[0].LocatedItem;
                    if (loacatedItem is DalleTro.Elements.LayoutItemText)
                    {
                        isVisible = true;
                    }
                    else if (loacatedItem is DalleTro.Elements.LayoutItemPrice)
                    {
                        isVisible = true;
                    }
                    else if (loacatedItem is DalleTro.Elements.LayoutItemDateTime)
                    {
                        isVisible = true;
                    }
                    else
                    {
                        isVisible = false;
                    }
                }
                else
                {
                    isVisible = false;
                }
                toolStripSeparator3.Visible = isVisible;
                toolStripMenuItemChangeObjectType.Visible = isVisible;

                if (isVisible)
                {
                    toolStripMenuItemChangeObjectType.Enabled = IsEnabledMenuChangeObjectType;
                }


                // Layout settings are offered only when nothing is selected.
                isVisible = (mListTracker.Count <= 0) ? true : false;
                toolStripSeparator4.Visible = isVisible;
                toolStripMenuItemLayoutSetting.Visible = isVisible;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void vScrollBarLayout_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                // Only step, page and thumb-drag events move the view. EndScroll, ThumbPosition,
                // First and Last are ignored.
                switch (e.Type)
                {
                    case ScrollEventType.SmallDecrement:
                    case ScrollEventType.SmallIncrement:
                    case ScrollEventType.LargeDecrement:
                    case ScrollEventType.LargeIncrement:
                    case ScrollEventType.ThumbTrack:
                        SetFocus();

                        // The same reachable-maximum formula as the wheel handler: Maximum -
                        // LargeChange + 1.
                        int maximum = vScrollBarLayout.Maximum - vScrollBarLayout.LargeChange + 1;
                        // e.NewValue is passed as is. It is not clamped here because the scroll
                        // bar produces it.
                        SetVScrollPosition(e.NewValue, maximum);
                        mLayoutUpdate = true;
                        Refresh();
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void vScrollBarLayout_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Entering window chrome such as the scroll bars, toolbar, status bar or rulers
                // sets the form's cursor back to Arrow.
                Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void hScrollBarLayout_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                switch (e.Type)
                {
                    case ScrollEventType.SmallDecrement:
                    case ScrollEventType.SmallIncrement:
                    case ScrollEventType.LargeDecrement:
                    case ScrollEventType.LargeIncrement:
                    case ScrollEventType.ThumbTrack:
                        SetFocus();

                        int maximum = hScrollBarLayout.Maximum - hScrollBarLayout.LargeChange + 1;
                        SetHScrollPosition(e.NewValue, maximum);
                        mLayoutUpdate = true;
                        Refresh();
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void hScrollBarLayout_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void pictureBoxScrollBarSpacer_Click(object sender, EventArgs e)
        {
            try
            {
                SetFocus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripButtonLayoutDesign_Click(object sender, EventArgs e)
        {
            try
            {
                // The design button and the three set-count buttons share this handler. The sender
                // picks a print count of 1 to 4, and any other sender gets 1.
                int printCount = 1;
                if (sender == toolStripButtonLayoutDesignSetCount2)
                {
                    printCount = 2;
                }
                else if (sender == toolStripButtonLayoutDesignSetCount3)
                {
                    printCount = 3;
                }
                else if (sender == toolStripButtonLayoutDesignSetCount4)
                {
                    printCount = 4;
                }
                ChangeTheme(FormThemeTypes.Layout, printCount, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        private void toolStripButtonHeadLabel_Click(object sender, EventArgs e)
        {
            try
            {
                // HeadLabel and TailLabel use the same ChangeTheme overload, without a print
                // count.
                ChangeTheme(FormThemeTypes.HeadLabel, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripButtonTailLabel_Click(object sender, EventArgs e)
        {
            try
            {
                ChangeTheme(FormThemeTypes.TailLabel, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripButtonLayoutDesign_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripButtonInputDesign_Click(object sender, EventArgs e)
        {
            try
            {
                ChangeTheme(FormThemeTypes.Input, false);

                // The selection is cleared only if the theme is now Input. OnAfterSelect runs only
                // when something was actually selected, and Invalidate repaints without the
                // trackers.
                if (mTheme == FormThemeTypes.Input)
                {
                    if (mListTracker.Count > 0)
                    {
                        mListTracker.Clear();
                        OnAfterSelect();
                    }
                    Invalidate();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripButtonInputDesign_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripLayoutDesign_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                // The scroll bars and rulers are repositioned whenever the toolbar moves or
                // changes size.
                AdjustScrollbarAndRuler();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripLayoutDesign_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                AdjustScrollbarAndRuler();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripLayoutDesign_Click(object sender, EventArgs e)
        {
            try
            {
                SetFocus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripLayoutDesign_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void statusStripLayoutDesign_Click(object sender, EventArgs e)
        {
            try
            {
                SetFocus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void statusStripLayoutDesign_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void rulerH_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void rulerV_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripMenuItemCut_Click(object sender, EventArgs e)
        {
            try
            {
                Cut();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            try
            {
                Copy();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            try
            {
                Paste();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            try
            {
                Delete();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripMenuItemCombineCell_Click(object sender, EventArgs e)
        {
            try
            {
                // CombineCell(true) combines the selected cells; the split command calls the same
                // method with false.
                CombineCell(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripMenuItemSplitCell_Click(object sender, EventArgs e)
        {
            try
            {
                CombineCell(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
