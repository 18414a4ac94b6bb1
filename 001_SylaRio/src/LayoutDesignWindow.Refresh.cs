/*
 * Partial class of the layout design window that handles menu and toolbar commands, the in-place
 * text box used to edit a layout field's text, and the repaint path that runs when project or
 * layout data changes. Menu handlers forward to editing operations and show any exception in a
 * message box instead of letting it escape. Hiding the edit box always clears its Tag and text and
 * calls OnLeaveDirectInput. The overload of PBXRefresh that takes changed project objects works
 * out which layout items they affect, resizes those items and passes them to the other overload.
 * That overload updates the toolbar, the frame items, the input grids and the property panel, then
 * sets mLayoutUpdate and repaints. Shared helpers keep the field count, the printer name, the
 * sheet rotation icon and the scroll bar and ruler geometry in step with mLayout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;

using DalleTro;
using DalleTro.Files;
using DalleTro.Elements;
using RefreshEventArgs = DalleTro.Elements.RefreshEventArgs;
using DalleTro.Projects;
using DalleTro.PrinterInfos;
using SylaRio.Language;
using SylaRio.Events;
using System.Linq;

namespace SylaRio
{
    // レイアウトデザイン画面
    public partial class LayoutDesignWindow : Form, IMessageFilter
    {
        #region レイアウトデザイン画面ツールストリップボタンイベント

        // 表の高さを揃える
        private void toolStripMenuItemEqualizeRowHeight_Click(object sender, EventArgs e)
        {
            // Every click handler in this region wraps one editing operation so that any exception
            // it throws is shown in an error box titled with the application title rather than
            // escaping from the event handler.
            try
            {
                EqualizeRowHeight();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // 表の幅揃える
        private void toolStripMenuItemEqualizeColumnWidth_Click(object sender, EventArgs e)
        {
            try
            {
                EqualizeColumnWidth();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // グループ化する
        private void toolStripMenuItemGroup_Click(object sender, EventArgs e)
        {
            try
            {
                Group();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // グループ解除する
        private void toolStripMenuItemUngroup_Click(object sender, EventArgs e)
        {
            try
            {
                Ungroup();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        // グループ再設定する
        private void toolStripMenuItemRegroup_Click(object sender, EventArgs e)
        {
            try
            {
                Regroup();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Zオーダーを最前面へ移動
        private void toolStripMenuItemBringToMostForward_Click(object sender, EventArgs e)
        {
            try
            {
                SetZorderSelectedItems(ZOrderChangeType.MostForward);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Zオーダーを最背面へ移動
        private void toolStripMenuItemBringToMostBack_Click(object sender, EventArgs e)
        {
            try
            {
                SetZorderSelectedItems(ZOrderChangeType.MostBack);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Zオーダーを前面へ移動
        private void toolStripMenuItemBringToForward_Click(object sender, EventArgs e)
        {
            try
            {
                SetZorderSelectedItems(ZOrderChangeType.Forward);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Zオーダーを背面へ移動
        private void toolStripMenuItemBringToBack_Click(object sender, EventArgs e)
        {
            try
            {
                SetZorderSelectedItems(ZOrderChangeType.Back);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // 固定文字、改行、フィールドの切り替え
        private void toolStripMenuItemChangeObjectType_Click(object sender, EventArgs e)
        {
            try
            {
                ChangeObjectType();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // レイアウト設定ウインドウを開く
        private void toolStripMenuItemLayoutSetting_Click(object sender, EventArgs e)
        {
            try
            {
                // The settings request is raised only while a project layout is attached; with
                // none attached the click does nothing.
                if (mProjectLayout != null)
                {
                    OnOpenLayoutSettingRequest(mProjectLayout);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region 直接編集テキストボックスイベント

        private void textBoxInput_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // Only a plain Return with no modifier commits the edit: Validate raises
                // Validating on the edit box, which writes the text back to the field.
                if (e.KeyData == Keys.Return && e.Modifiers == Keys.None)
                {
                    Validate();
                }
                else if (e.KeyData == Keys.Escape)
                {
                    // Escape discards the edit: Tag is cleared first, then the box is hidden, so
                    // the field is never assigned the typed text.
                    textBoxInput.Tag = null;
                    textBoxInput.Visible = false;
                    Invalidate();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void textBoxInput_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // The carriage return character is marked handled so the Return that commits an
                // edit is not also inserted into the box as text.
                if (e.KeyChar == "\r".ToCharArray()[0]) e.Handled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void textBoxInput_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The box is resized on every text change so it keeps fitting what has been typed.
                AdjustInputBoxSize();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void textBoxInput_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // A hidden box has nothing pending to commit, so validation passes straight
                // through.
                if (!textBoxInput.Visible) return;

                // If the box is not bound to a field, it is just hidden and no text is written
                // anywhere.
                if (!(textBoxInput.Tag is LayoutItemField))
                {
                    textBoxInput.Visible = false;
                    return;
                }

                LayoutItemField item = textBoxInput.Tag as LayoutItemField;

                if (item != null && item.IsEnabledText)
                {
                    try
                    {
                        // フィールドの場合、最大バイト数に従ってテキスト更新
                        item.Text = textBoxInput.Text.Replace("\r\n", "\n");
                    }
                    catch (Exception ex)
                    {
                        // The field's Text setter may throw, for example when the text is too
                        // long. OK keeps the typed text so the user can go on editing, while
                        // Cancel restores the field's current text. In both cases the text is
                        // selected and validation is cancelled, so the box stays open.
                        DialogResult result = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        if (result != System.Windows.Forms.DialogResult.OK)
                        {
                            textBoxInput.Text = item.Text.Replace("\n", "\r\n");
                        }
                        textBoxInput.SelectAll();
                        e.Cancel = true;
                    }
                }

                // The box is closed only after a successful write or when no write was needed; a
                // cancelled validation leaves it open.
                if (!e.Cancel)
                {
                    textBoxInput.Visible = false;
                    Invalidate();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void textBoxInput_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // Every path that hides the box (Escape, a successful Validating, a non-field Tag)
                // ends here, so the binding and the text are cleared and the leave notification is
                // raised in one place.
                if (!textBoxInput.Visible)
                {
                    textBoxInput.Tag = null;
                    textBoxInput.Text = string.Empty;
                    OnLeaveDirectInput();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        // ツールストリップ テーマ別表記切り替え
        void SetToolStripLayoutDesign(bool isChangeTheme)
        {
            // The buttons for sets 2 to 4 are shown only when set printing is on and the
            // configured set count reaches that number; for example, a count of 3 shows the
            // buttons for sets 2 and 3 and hides the one for set 4.
            toolStripButtonLayoutDesignSetCount2.Visible = mLayout.Settings.IsSetPrint && mLayout.Settings.SetPrintCount >= 2;
            toolStripButtonLayoutDesignSetCount3.Visible = mLayout.Settings.IsSetPrint && mLayout.Settings.SetPrintCount >= 3;
            toolStripButtonLayoutDesignSetCount4.Visible = mLayout.Settings.IsSetPrint && mLayout.Settings.SetPrintCount >= 4;

            toolStripButtonLayoutDesign.Text = mLayout.Settings.IsSetPrint ? Strings.LayoutDesignTextForSetPrint : Strings.LayoutDesignText;
            toolStripButtonHeadLabel.Visible = mLayout.Settings.IsHeadLabel;
            toolStripButtonTailLabel.Visible = mLayout.Settings.IsTailLabel;

            // When the theme may have changed, a checked button that has just become hidden is
            // unchecked and the view falls back to the plain layout theme. Only the first such
            // button in the else-if chain is unchecked in one call. For example, if the set count
            // drops from 4 to 2 while set 3 is checked, set 3 is unchecked, the layout button is
            // checked and ChangeTheme switches to FormThemeTypes.Layout.
            if (isChangeTheme)
            {
                bool refreshView = false;
                if (toolStripButtonLayoutDesignSetCount2.Checked && !toolStripButtonLayoutDesignSetCount2.Visible)
                {
                    toolStripButtonLayoutDesignSetCount2.Checked = false;
                    refreshView = true;
                }
                else if (toolStripButtonLayoutDesignSetCount3.Checked && !toolStripButtonLayoutDesignSetCount3.Visible)
                {
                    toolStripButtonLayoutDesignSetCount3.Checked = false;
                    refreshView = true;
                }
                else if (toolStripButtonLayoutDesignSetCount4.Checked && !toolStripButtonLayoutDesignSetCount4.Visible)
                {
                    toolStripButtonLayoutDesignSetCount4.Checked = false;
                    refreshView = true;
                }
                else if (toolStripButtonHeadLabel.Checked && !toolStripButtonHeadLabel.Visible)
                {
                    toolStripButtonHeadLabel.Checked = false;
                    refreshView = true;
                }
                else if (toolStripButtonTailLabel.Checked && !toolStripButtonTailLabel.Visible)
                {
                    toolStripButtonTailLabel.Checked = false;
                    refreshView = true;
                }

                if (refreshView)
                {
                    toolStripButtonLayoutDesign.Checked = true;
                    ChangeTheme(FormThemeTypes.Layout, false);
                }
                else
                {
                    // When no fallback is needed, only the form text is updated to match the
                    // current theme, the set-print mode and the selected set count.
                    FormTextChange(
                        mTheme == FormThemeTypes.HeadLabel,
                        mTheme == FormThemeTypes.TailLabel,
                        mLayout.Settings.IsSetPrint,
                        mFormThemeLayoutSetPrintCount);
                }
            }
        }

        // 再描画（更新情報通知）
        public void PBXRefresh(object sender, RefreshEventArgs e)
        {
            //ラベルが1面かセットプリントか分かるようにする
            SetToolStripLayoutDesign(true);

            // プロジェクト情報更新
            bool refreshFrame = false;
            bool refreshPrintCount = false;

            // Read once before the loop so that each target object can be compared by reference
            // against the print quantity item.
            LayoutItemPrintQuantity itemPrintQuantity = mLayout.ItemPrintQuantity;

            foreach(object item in e.TargetObjects)
            {
                if (item == mProjectLayout)
                {
                    // The project layout itself among the targets means frame-level settings
                    // changed, so the items whose size depends on them must be measured again.
                    refreshFrame = true;
                }
                else if (item == itemPrintQuantity)
                {
                    refreshPrintCount = true;
                }
            }

            if (refreshFrame)
            {
                IList<LayoutItem> items = mLayout.AllItems;
                LayoutItemLayoutNo itemLayoutNo = mLayout.ItemLayoutNo;
                // Each item is resized against all items with an empty list of already refreshed
                // items, so none is skipped.
                if (itemLayoutNo != null) itemLayoutNo.SetSize(new List<LayoutItem>(), items);
                LayoutItemLayoutName itemLayoutName = mLayout.ItemLayoutName;
                if (itemLayoutName != null) itemLayoutName.SetSize(new List<LayoutItem>(), items);
            }

            // A print-count change rebuilds the input grid, but only in the Input theme, and only
            // for whichever of the two input design controls is visible.
            if(refreshPrintCount && mTheme == FormThemeTypes.Input)
            {
                if (inputDesignControl.Visible)
                {
                    inputDesignControl.SetInputGrid();
                }
                else if (smartInputDesignControl.Visible)
                {
                    smartInputDesignControl.SetInputGrid();
                }
            }

            // 画面再描画
            object selectObject = SelectedObjectForProperty;
            if (selectObject != null)
            {
                // An empty target list is treated as a change of unknown scope: the property panel
                // is always refreshed, and the smart input control's buttons and grid are rebuilt
                // too when it is visible. Otherwise the panel is refreshed only when the selected
                // object is one of the targets.
                if (e.TargetObjects.Count <= 0)
                {
                    OnPropertyItemChanged();
                    if(smartInputDesignControl.Visible){
                        smartInputDesignControl.setButtonAndColumnEnabled();
                        smartInputDesignControl.SetInputGrid();
                    }
                }
                else if (e.TargetObjects.Contains(selectObject))
                {
                    OnPropertyItemChanged();
                }
            }

            // mLayoutUpdate is set before Invalidate so that the paint pass that follows knows the
            // layout has changed.
            mLayoutUpdate = true;
            Invalidate();
        }

        // 画面再描画
        public void PBXRefresh(object sender, RefreshLayoutFormEventArgs e)
        {
            // Maps project-level objects such as tables, external characters, graphics and the
            // project itself to the user layout items whose content depends on them, then reuses
            // the other overload with that list.
            List<object> targetObjects = new List<object>();
            List<object> objects = e.SelectedObjects;
            IList<LayoutItem> allItems = mLayout.AllItems;
            List<LayoutItem> refreshItems = new List<LayoutItem>();
            foreach (LayoutItem item in mLayout.UserItems)
            {
                bool add = false;
                // The checks run in this order and the first type test that matches decides add
                // for that object. The loop stops at the first object that marks the item; a table
                // object can also set add back to false when the field has no table conversion.
                foreach (object obj in objects)
                {
                    if(obj is ProjectPresetTable)
                    {
                        LayoutItemField field = item as LayoutItemField;
                        if (field != null && field.DataSet)
                        {
                            add = true;
                        }
                    }
                    else if (obj is ProjectExChar)
                    {
                        LayoutItemField field = item as LayoutItemField;
                        if (field != null && field.IsIncludeExChar)
                        {
                            add = true;
                        }
                    }
                    else if (obj is ProjectTable)
                    {
                        LayoutItemField field = item as LayoutItemField;
                        if (field != null)
                        {
                            add = field.TableConversion;
                        }
                    }
                    else if (obj is ProjectGraphic)
                    {
                        add = item is LayoutItemGraphic;
                    }
                    else if (obj is Project)
                    {
                        add = item is LayoutItemPrice;
                    }

                    if(add)
                    {
                        break;
                    }
                }

                if (add)
                {
                    // SetSize returns the other items it resized as a side effect. Those are added
                    // to refreshItems so that a later match does not resize them again, but only
                    // the matched item itself becomes a target object.
                    bool exist = refreshItems.Contains(item);
                    if (!exist)
                    {
                        IList<LayoutItem> lists = item.SetSize(refreshItems, allItems);
                        targetObjects.Add(item);
                        refreshItems.Add(item);
                        refreshItems.AddRange(lists);
                    }
                }
            }
            
            // The refresh is always sent as a View refresh; when no item matched, the target list
            // is empty, which the other overload treats as a change of unknown scope.
            this.PBXRefresh(sender, new RefreshEventArgs(RefreshEventArgs.RefreshType.View, targetObjects));
        }

        #region レイアウトデザイン・入力デバイスデザイン共通

        // フィールド数表示更新
        void UpdateFieldCount()
        {
            // -1 means no input device format is set; in that case the field count label is left
            // blank and no limit is checked.
            int maxFieldCount =
                mLayout == null || mLayout.Settings == null || mLayout.Settings.InputDeviceInfo == null
                ? -1 : mLayout.Settings.InputDeviceInfo.FormatInfo.FieldCountMax;
            int fieldCount = mLayout.FieldCount;
            toolStripLabelFieldCount.Text =
                maxFieldCount < 0 ? string.Empty
                : string.Format(CultureInfo.InvariantCulture, Strings.FieldCountStatus, fieldCount, maxFieldCount);

            // The warning icon acts as a latch: the message box appears only when the icon is
            // first set. For example, with a maximum of 10, a count of 11 sets the icon and warns,
            // a count of 12 does not warn again, and a count of 9 clears the icon so that going
            // over again warns once more.
            if (maxFieldCount >= 0 && fieldCount > maxFieldCount)
            {
                if (toolStripLabelFieldCount.Image == null)
                {
                    toolStripLabelFieldCount.Image = SystemIcons.Warning.ToBitmap();
                    MessageBox.Show(ErrorMessage.WarningOverFieldMax, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else if (toolStripLabelFieldCount.Image != null)
            {
                toolStripLabelFieldCount.Image = null;
            }
        }

        void UpdatePrinterName()
        {
            // With no layout, no settings or no printer info, both the prefix and the name are a
            // single space.
            PrinterInfo info = mLayout == null || mLayout.Settings == null ? null : mLayout.Settings.PrinterInfo;
            string printerName = info == null ? " " : info.Name;
            string find;

            if (info == null)
            {
                find = " ";
            }
            else
            {
                // The prefix shows in parentheses whether the printer is set as a compatible
                // printer or as a standard printer.
                if (info.EnabledIsSettingsLorveVelCompatiblePrinter)
                {
                    find = "(" + Strings.LorveVelPrinter + ") ";
                }
                else
                {
                    find = "(" + Strings.StandardPrinter + ") ";
                }
            }

            toolStripStatusLabelPrinterName.Text = find + printerName;
        }

        public void UpdatePrinterName_Plus(string str)
        {
            // Same text as UpdatePrinterName with a fixed message appended after the printer name.
            // The message embeds str and states that the reference for the issue count is invalid.
            string printerName = "　発行枚数の参照【" + str + "】が不正です。";

            PrinterInfo info = mLayout == null || mLayout.Settings == null ? null : mLayout.Settings.PrinterInfo;
            string printerNames = info == null ? " " : info.Name;
            string find;

            if (info == null)
            {
                find = " ";
            }
            else
            {
                if (info.EnabledIsSettingsLorveVelCompatiblePrinter)
                {
                    find = "(" + Strings.LorveVelPrinter + ") ";
                }
                else
                {
                    find = "(" + Strings.StandardPrinter + ") ";
                }
            }

            toolStripStatusLabelPrinterName.Text = find + printerNames + printerName;
        }

        // 保存せずのクローズ
        public void CloseWithoutSave()
        {
            if (mProjectLayout != null)
            {
                // The project's layout reference is dropped only when the layout reports it is
                // saved; an unsaved layout keeps the reference.
                if (mLayout.IsSaved) mProjectLayout.LayoutReference = null;
            }
            // mProjectLayout is cleared before Close, so it is already null while the form closes.
            mProjectLayout = null;
            Close();
        }

        // キャンバスのサイズ・表示領域です変更
        void InitializeLayout(Graphics g)
        {
            // Zoom is set on both rulers while they are disabled, and both are enabled again only
            // after each has its new zoom.
            rulerH.RulerEnabled = false;
            rulerV.RulerEnabled = false;
            rulerH.Zoom = mLayout.Zoom;
            rulerV.Zoom = mLayout.Zoom;
            rulerH.RulerEnabled = true;
            rulerV.RulerEnabled = true;
            UpdateSheetRotation();

            // 取付枠編集
            int printCount = 1; // 取付枠編集では１とする
            if (mTheme == FormThemeTypes.Layout)
            {
                printCount = mFormThemeLayoutSetPrintCount; // セットプリント数
            }
            mLayout.DrawMount(g, false, printCount, mTheme == FormThemeTypes.HeadLabel, mTheme == FormThemeTypes.TailLabel);

            // 格子線描画
            if (Grid)
            {
                mLayout.DrawGrid((float)GridIntervalX, (float)GridIntervalY, g);
            }
        }

        // 用紙、フォーマットの向きを更新
        void UpdateSheetRotation()
        {
            // Each rotation value has its own icon; any value outside the four cases clears the
            // image.
            switch (SheetRotation)
            {
            case SheetRotationTypes.Rotation0:
                pictureBoxSheetRotation.Image = Properties.Resources.SheetRotation0;
                break;
            case SheetRotationTypes.Rotation90:
                pictureBoxSheetRotation.Image = Properties.Resources.SheetRotation90;
                break;
            case SheetRotationTypes.Rotation180:
                pictureBoxSheetRotation.Image = Properties.Resources.SheetRotation180;
                break;
            case SheetRotationTypes.Rotation270:
                pictureBoxSheetRotation.Image = Properties.Resources.SheetRotation270;
                break;
            default:
                pictureBoxSheetRotation.Image = null;
                break;
            }
        }

        // スクロールバーとルーラーの位置・サイズ調整
        void AdjustScrollbarAndRuler()
        {
            Rectangle rect = base.ClientRectangle;

            // The horizontal bar sits directly above the bottom toolstrip and leaves room on the
            // right for the vertical bar. For example, with a client width of 800 and a vertical
            // bar 17 wide, it is 783 wide.
            hScrollBarLayout.Height = SystemInformation.HorizontalScrollBarHeight;
            hScrollBarLayout.Top = toolStripLayoutDesign.Top - hScrollBarLayout.Height;
            hScrollBarLayout.Width = rect.Width - vScrollBarLayout.Width;

            vScrollBarLayout.Width = SystemInformation.VerticalScrollBarWidth;
            vScrollBarLayout.Left = rect.Width - vScrollBarLayout.Width;
            // The vertical bar runs from its current top down to the top of the horizontal bar, so
            // this height depends on hScrollBarLayout.Top having been set first.
            vScrollBarLayout.Height = hScrollBarLayout.Top - vScrollBarLayout.Top;

            // The spacer fills the corner square where the two scroll bars meet, sized by the
            // horizontal bar's height and the vertical bar's width.
            pictureBoxScrollBarSpacer.Top = hScrollBarLayout.Top;
            pictureBoxScrollBarSpacer.Left = hScrollBarLayout.Left + hScrollBarLayout.Width;
            pictureBoxScrollBarSpacer.Width = hScrollBarLayout.Height;
            pictureBoxScrollBarSpacer.Height = vScrollBarLayout.Width;

            // Each ruler is shortened by the thickness of the other ruler so that the two do not
            // overlap at the corner.
            rulerH.Width = hScrollBarLayout.Width - rulerV.Width;
            rulerV.Height = vScrollBarLayout.Height - rulerH.Height;
        }
        #endregion
    }
}
