/*
 * Handlers on the main MDI frame for events raised by the property view, the layout design
 * windows, the grid editing controls, the menus and the "new" commands. Property-view handlers
 * share one gate: clear the status label, run ValidateActiveForm, stop if it fails, then hand the
 * single value to the active LayoutDesignWindow if that is the active MDI child. Layout design
 * events copy the window's selection into the property view and project window, then refresh the
 * edit menu and tool bars. Creation handlers build an object through a Create method, refresh the
 * project window with it, and for layouts open a design window. Most handlers turn any exception
 * into an error box titled with the application name, so no exception reaches the control that
 * raised the event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using WeifenLuo.WinFormsUI.Docking;
using SylaRio.Events;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio
{
    public partial class MdiMainFrame : Form, IProgress
    {
        #region イベント処理

        /// <summary>
        /// プロパティビューのイベント処理
        /// 文字数/行を設定する
        /// </summary>
        ///
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>設定値</para>
        /// </param>
        private void PropertyDataWindow_SetCharsPerLine(object sender, SetFontEventArgs e)
        {
            // The try covers validation as well as the call into the form, so a failure in either
            // ends as a message box and not as an exception thrown back into the property view.
            try
            {
                // Clearing the status label first drops any message left by an earlier command
                // before this change can post a new one.
                this.toolStripStatusLabel.Text = string.Empty;
                // When the active form fails validation the new value is dropped, and the design
                // window keeps its current setting until the user edits the property again.
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                // The as cast gives null when no child is active or the active child is another
                // kind of window, and then the value is ignored without a message.
                LayoutDesignWindow form = this.ActiveMdiChild as LayoutDesignWindow;
                if (form != null)
                {
                    // Only CharsPerLine is read from the shared SetFontEventArgs; the other fields
                    // it carries belong to the sibling handlers below.
                    form.SetCharsPerLine(e.CharsPerLine);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///  プロパティビューのイベント処理
        /// </summary>
        ///
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>設定値</para>
        /// </param>
        private void PropertyDataWindow_SetLineFeedPitch(object sender, SetFontEventArgs e)
        {
            // Same validate-then-forward gate as the chars-per-line handler, applied to the line
            // feed pitch.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                LayoutDesignWindow form = this.ActiveMdiChild as LayoutDesignWindow;
                if (form != null)
                {
                    // Only LineFeedPitch is forwarded; a missing or non-design active window makes
                    // this a no-op.
                    form.SetLineFeedPitch(e.LineFeedPitch);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// プロパティビューのイベント処理
        /// 改行文字列文字列を設定する
        /// </summary>
        ///
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>設定値</para>
        /// </param>
        private void PropertyDataWindow_SetLineFeedString(object sender, SetFontEventArgs e)
        {
            // Same gate; nothing is applied while the active form is invalid.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                LayoutDesignWindow form = this.ActiveMdiChild as LayoutDesignWindow;
                if (form != null)
                {
                    // Only LineFeedString is taken from the arguments.
                    form.SetLineFeedString(e.LineFeedString);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// プロパティビューのイベント処理
        /// 改行可能文字列文字列を設定する
        /// </summary>
        ///
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>設定値</para>
        /// </param>
        private void PropertyDataWindow_SetLineFeedableChars(object sender, SetFontEventArgs e)
        {
            // Same gate; the value reaches the window only after validation passes.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                LayoutDesignWindow form = this.ActiveMdiChild as LayoutDesignWindow;
                if (form != null)
                {
                    // Only LineFeedableChars is forwarded to the active design window.
                    form.SetLineFeedableChars(e.LineFeedableChars);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///  プロパティビューのイベント処理
        /// </summary>
        ///
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>設定値</para>
        /// </param>
        private void PropertyDataWindow_SetUseRectangleAdjust(object sender, SetFontEventArgs e)
        {
            // Same gate as the other property-view handlers.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                LayoutDesignWindow form = this.ActiveMdiChild as LayoutDesignWindow;
                if (form != null)
                {
                    // Only the UseRectangleAdjust flag is passed on; RectangleAdjust itself is set
                    // by the next handler.
                    form.SetUseRectangleAdjust(e.UseRectangleAdjust);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///  プロパティビューのイベント処理
        /// </summary>
        ///
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>設定値</para>
        /// </param>
        private void PropertyDataWindow_SetRectangleAdjust(object sender, SetFontEventArgs e)
        {
            // Same gate; the adjustment value and its on/off flag arrive through separate events.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                LayoutDesignWindow form = this.ActiveMdiChild as LayoutDesignWindow;
                if (form != null)
                {
                    // Only RectangleAdjust is forwarded.
                    form.SetRectangleAdjust(e.RectangleAdjust);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///  プロパティビューのイベント処理
        /// </summary>
        ///
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>設定値</para>
        /// </param>
        private void PropertyDataWindow_SetMinimumNumberOfLines(object sender, SetFontEventArgs e)
        {
            // Same gate as the other property-view handlers.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                LayoutDesignWindow form = this.ActiveMdiChild as LayoutDesignWindow;
                if (form != null)
                {
                    // Only MinimumNumberOfLines is forwarded to the active design window.
                    form.SetMinimumNumberOfLines(e.MinimumNumberOfLines);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        ///  プロパティビューのイベント処理
        /// </summary>
        ///
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>設定値</para>
        /// </param>
        private void PropertyDataWindow_SetPrintableOnlyWhenDump(object sender, SetFontEventArgs e)
        {
            // Same gate; an invalid active form leaves the flag unchanged.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                LayoutDesignWindow form = this.ActiveMdiChild as LayoutDesignWindow;
                if (form != null)
                {
                    // Only PrintableOnlyWhenDump is forwarded.
                    form.SetPrintableOnlyWhenDump(e.PrintableOnlyWhenDump);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///  プロパティビューのイベント処理
        /// </summary>
        ///
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>設定値</para>
        /// </param>
        private void PropertyDataWindow_SetTextEditingForLorveVelCompatibility(object sender, SetFontEventArgs e)
        {
            // Same gate as the other property-view handlers.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                LayoutDesignWindow form = this.ActiveMdiChild as LayoutDesignWindow;
                if (form != null)
                {
                    // Only TextEditingForLorveVelCompatibility is forwarded.
                    form.SetTextEditingForLorveVelCompatibility(e.TextEditingForLorveVelCompatibility);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// プロパティビューのイベント処理
        /// 基準オブジェクトを設定する
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>設定値</para>
        /// </param>
        private void PropertyDataWindow_SetUnderlyingObject(object sender, SetRelativePositionEventArgs e)
        {
            // Same gate, here for a SetRelativePositionEventArgs instead of the font arguments.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                LayoutDesignWindow form = this.ActiveMdiChild as LayoutDesignWindow;
                if (form != null)
                {
                    // Only UnderlyingObject is forwarded; the offset from it comes through
                    // SetRelativeValue.
                    form.SetUnderlyingObject(e.UnderlyingObject);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// プロパティビューのイベント処理
        /// 基準からの相対値を設定する
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>設定値</para>
        /// </param>
        private void PropertyDataWindow_SetRelativeValue(object sender, SetRelativePositionEventArgs e)
        {
            // Same gate; the relative value is applied only when validation passes.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                LayoutDesignWindow form = this.ActiveMdiChild as LayoutDesignWindow;
                if (form != null)
                {
                    // Only RelativeValue is forwarded to the active design window.
                    form.SetRelativeValue(e.RelativeValue);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///  プロパティビューのイベント処理
        /// </summary>
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// <param name="e">
        /// <para>現在値、取得した値でこの引数を上書きする</para>
        /// </param>
        private void PropertyDataWindow_GetSelectedItemsBasePointYDot(object sender, SetRelativePositionEventArgs e)
        {
            // This handler answers a query: it writes into e, which the property view reads after
            // the event returns.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                // 初期化
                e.RelativeValue = 0;

                // RelativeValue is already zeroed above, so an early return here still hands back
                // 0, while PositionY keeps whatever the caller put in it.
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                LayoutDesignWindow form = this.ActiveMdiChild as LayoutDesignWindow;
                if (form != null)
                {
                    Point point;
                    // The base point of the current selection is read from the window in dots;
                    // only its Y part is used here.
                    point = form.GetSelectedItemsBasePointDot(false);

                    // int.MinValue marks a missing Y, in which case PositionY keeps its incoming
                    // value; for example a point with Y = 120 sets PositionY to 120, while Y =
                    // int.MinValue changes nothing.
                    if (point.Y != int.MinValue)
                    {
                        e.PositionY = point.Y;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// 定型文セット画面のイベント処理
        /// 新規セットの場合、一覧を更新する
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void RegisterPreset_LayoutCreated(object sender, EventArgs e)
        {
            // Raised when the preset registration screen creates a new set; the project window is
            // refreshed so the new entry appears in its list.
            try
            {
                // Called with null, unlike the creation handlers further down which pass the newly
                // made object.
                this.UpdateProjectWindow(null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 各種レイアウト(各種ビュー)処理フォームのイベント処理
        /// レイアウト新規追加時に一覧を更新する
        /// </summary>
        ///
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void RegisterImportExtraData_LayoutCreated(object sender, EventArgs e)
        {
            // Same refresh as the preset handler, raised when an import creates a layout.
            try
            {
                // Null is passed here as well, so no single created object is handed to the
                // project window.
                this.UpdateProjectWindow(null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// レイアウトデザインフォームのイベント処理
        /// レイアウトデザインフォームのサイズを最小値に設定する
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>レイアウトデザインフォーム</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void LayoutDesign_FormAdjust(object sender, EventArgs e)
        {
            // The cast below throws if sender is not a LayoutDesignWindow; the catch turns that
            // into an error box.
            try
            {
                // Minimum width in pixels for a design window; narrower windows are widened to
                // this.
                const int minWidth = 470;

                LayoutDesignWindow form = (LayoutDesignWindow)sender;
                // The MDI client area is the bound the window's right edge is kept inside.
                MdiClient client = this.GetMdiClient();
                // Width is fixed first so the overflow test below measures the widened window.
                if (form.Width < minWidth)
                {
                    form.Width = minWidth;
                }
                // Overflow past the client's right edge is removed by moving the window left; e.g.
                // client right 1000, Left 700 and width raised to 470 gives Right 1170, so Left
                // drops by 170 to 530.
                if (form.Right > client.ClientRectangle.Right)
                {
                    form.Left -= form.Right - client.ClientRectangle.Right;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// レイアウトデザインフォームのイベント処理
        /// テーマ変更メッセージ受信
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>アイテム、ツール情報を持つレイアウトデザインフォーム</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void LayoutDesign_ThemeChanged(object sender, EventArgs e)
        {
            // Runs when the design window reports a theme change and resyncs every view that
            // depends on its selection.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                // Senders that are not design windows skip the selection sync but still get the
                // menu and tool refresh below.
                if (sender is LayoutDesignWindow)
                {
                    // The property view is pointed at the object the window chose for property
                    // display before the project window selection is rebuilt.
                    this.SetActiveObjectForProperty((sender as LayoutDesignWindow).SelectedObjectForProperty);

                    LayoutDesignWindow form = (LayoutDesignWindow)sender;
                    // The window's selection is copied into a new list so the project window does
                    // not hold the window's own collection.
                    IList<object> list = new List<object>();
                    foreach (object layoutItem in form.GetSelectedLayoutItems())
                    {
                        list.Add(layoutItem);
                    }
                    // With nothing selected the layout itself becomes the selection, so the
                    // project window never receives an empty list.
                    if (list.Count == 0)
                    {
                        list.Add(form.CurrentLayout);
                    }
                    mProjectWindow.SelectedObjects = list;
                }
                // Unlike the select handler, this path also refreshes the layout object menu.
                this.UpdateEditMenu();
                this.UpdatePositionTool();
                this.UpdateLayoutObjectMenu();
                this.UpdateFontTool();
                this.UpdateFaceAndAlignmentTool();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// レイアウトデザインフォームのイベント処理
        /// フォーカスが当たることを契機にビューを表すメッセージを受信する
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>アイテム、ツール情報を持つレイアウトデザインフォーム</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void LayoutDesign_AfterSelect(object sender, EventArgs e)
        {
            // Called when a design window gains focus; it keeps the property view and project
            // window in step with that window.
            try
            {
                if (sender is LayoutDesignWindow)
                {
                    // The property view receives the window's chosen object before the project
                    // window is updated.
                    object obj = ((LayoutDesignWindow)sender).SelectedObjectForProperty;
                    this.SetActiveObjectForProperty(obj);
                    LayoutDesignWindow form = (LayoutDesignWindow)sender;
                    IList<object> list = new List<object>();
                    // The loop variable is typed ILayoutLocatedItem, so each element of
                    // GetSelectedILayoutLocatedItems is cast to that interface as it is read.
                    foreach (ILayoutLocatedItem layoutItem in form.GetSelectedILayoutLocatedItems())
                    {
                        list.Add(layoutItem);
                    }
                    // With no selected items the current layout is selected instead, as in the
                    // theme handler.
                    if (list.Count == 0)
                    {
                        list.Add(form.CurrentLayout);
                    }
                    mProjectWindow.SelectedObjects = list;
                }
                // The status label is not cleared here, and the layout object menu is not
                // refreshed, unlike the theme handler.
                this.UpdateEditMenu();
                this.UpdatePositionTool();
                this.UpdateFontTool();
                this.UpdateFaceAndAlignmentTool();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// レイアウトデザインフォームのイベント処理
        /// 選択アイテム変更メッセージ受信
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>アイテム、ツール情報を持つレイアウトデザインフォーム</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void LayoutDesign_SelectedItemChanged(object sender, EventArgs e)
        {
            // Only menus and tools are refreshed; the property view and project window selection
            // are left as they are.
            try
            {
                this.UpdateEditMenu();
                this.UpdatePositionTool();
                this.UpdateFontTool();
                this.UpdateFaceAndAlignmentTool();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// レイアウトデザインフォームのイベント処理
        /// プロパティ変更メッセージ受信
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>アイテム、ツール情報を持つレイアウトデザインフォーム</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void LayoutDesign_PropertyItemChanged(object sender, EventArgs e)
        {
            // There is no try block here, so an exception from UpdateActiveObjectForProperty goes
            // back to the window that raised the event.
            if (sender is LayoutDesignWindow)
            {
                // UpdateActiveObjectForProperty is used, not SetActiveObjectForProperty, since
                // this event reports a changed value on the object already shown.
                this.UpdateActiveObjectForProperty((sender as LayoutDesignWindow).SelectedObjectForProperty);
            }
        }

        /// <summary>
        /// レイアウトデザインフォームのイベント処理
        /// コピーアイテム(クリップボード)変更メッセージ受信
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>アイテム、ツール情報を持つレイアウトデザインフォーム</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void LayoutDesign_CopyObject(object sender, EventArgs e)
        {
            // A new copy target changes what the edit menu can offer, so only that menu is
            // refreshed.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                this.UpdateEditMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// レイアウトデザインフォームのイベント処理
        /// レイアウト設定画面オープンメッセージ受信
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>アイテム、ツール情報を持つレイアウトデザインフォーム</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void LayoutDesign_OpenLayoutSettingRequest(object sender, OpenLayoutSettingsEventArgs e)
        {
            // The layout to configure comes from the event arguments, not from the active MDI
            // child.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                // The edit menu is refreshed only after ShowLayoutSettings returns.
                this.ShowLayoutSettings(e.ProjectLayout);
                this.UpdateEditMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// レイアウトデザインフォームのイベント処理
        /// テーブル作成メッセージ受信
        /// </summary>
        /// <param name="sender">
        /// <para>アイテム、ツール情報を持つレイアウトデザインフォーム</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>作成するテーブル番号</para>
        /// </param>
        private void LayoutDesign_CreateTableRequest(object sender, CreateTableEventArgs e)
        {
			// The wait cursor set here is reset in the finally block, which also runs on each
			// early return.
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				// A missing project, or one of type ProjectNoSave, cannot take a new table, so the
				// request is dropped without a message.
				Project project = this.ActiveProject;

				if (project == null || project is ProjectNoSave)
				{
					return;
				}

				ProjectTable table;

				// A table already present under this number ends the request silently, so repeated
				// requests never add a duplicate.
				table = project.GetTable(e.TableNo);
				if (table != null)
				{
					// テーブルに対応する項目はプロジェクトに存在しています
					// すでに作成されています
					return;
				}

				// Without input device information there is no table definition to build from.
				InputDeviceInfo inputDeviceInfo = project.InputDeviceInfo;

				if (inputDeviceInfo == null)
				{
					return;
				}

				InputDeviceTableInfo tableInfo = inputDeviceInfo.TableInfo;

				// Both lookups use the same table number; when a user table exists it is chosen
				// over the graphic table.
				InputDeviceUserTableInfo userTable = tableInfo.GetUserTable(e.TableNo);
				InputDeviceGraphicTableInfo graphicTable = tableInfo.GetGraphicTable(e.TableNo);

				// 項目ファインダー
				ProjectItemFinder itemFinder = new ProjectItemFinder(project);

				// 作成するテーブルの選択
				if (userTable != null)
				{
					// The finder built above is given to the new table so it can look up items in
					// this project.
					table = new ProjectTable(userTable, itemFinder);
				}
				else if (graphicTable != null)
				{
					// A graphic table is built only when no user table matched the number.
					table = new ProjectTable(graphicTable, itemFinder);
				}
				else
				{
					// A number matching neither kind leaves table null, so nothing is added and no
					// message is shown.
					table = null;
				}

				// From here on the new table is added, saved and shown, in that order.
				if (table != null)
				{
					// The status label is cleared only when a table is really created.
					this.toolStripStatusLabel.Text = string.Empty;

					// テーブルを保存
					project.AddTable(table, true);               // プロジェクトにテーブル追加
					// The table is saved after AddTable has put it into the project.
					project.SaveTable(table, true);              // テーブルファイル保存

					// プロジェクトウィンドウ更新
					this.UpdateProjectWindow(table);

					// めんどくさいので、各種レイアウトすべて更新
					this.LayoutDesignAllRefresh(table);

					// The message is formatted with the table's ToString text under the invariant
					// culture, and is shown only after all windows have been refreshed.
					string message = string.Format(CultureInfo.InvariantCulture, Language.MessageString.ProjectItemAdded, table.ToString());
					// メッセージ表示
					MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception ex)
			{
				// A failure in AddTable, SaveTable or the refreshes ends here, after any steps
				// that already ran.
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Runs on every exit path, including the early returns above.
				Cursor.Current = Cursors.Default;
			}
		}

        /// <summary>
        /// レイアウトデザインフォームのイベント処理
        ///直接入力モードに入ることを契機にビューを表すメッセージを受信する
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>アイテム、ツール情報を持つレイアウトデザインフォーム</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void LayoutDesign_EnterDirectInput(object sender, EventArgs e)
        {
            // Entering direct input changes which edit and position commands apply, so both are
            // refreshed.
            try
            {
                this.UpdateEditMenu();
                this.UpdatePositionTool();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// レイアウトデザインフォームのイベント処理
        /// 直接入力モードを抜けることを契機にビューを表すメッセージを受信する
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>アイテム、ツール情報を持つレイアウトデザインフォーム</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void LayoutDesign_LeaveDirectInput(object sender, EventArgs e)
        {
            // Leaving direct input mirrors the enter handler and refreshes the same two tools.
            try
            {
                this.UpdateEditMenu();
                this.UpdatePositionTool();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 入力項目レイアウト表示フォームのイベント処理
        /// 入力項目レイアウト表示フォーム、開始のタイミングを受信する
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>アイテム、ツール情報を持つレイアウトデザインフォーム</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void LayoutDesignInputDefine_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // DataGridView reuses its editing control between cells, so this runs each time
            // editing starts.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                if (sender is DataGridViewEx)
                {
                    // The sender is taken as the grid, and its current editing control is
                    // inspected.
                    DataGridViewEx cell = (DataGridViewEx)sender;
                    // The as cast gives null for editing controls that are not text boxes, and
                    // then no handlers are attached.
                    DataGridViewTextBoxEditingControl textBox = cell.EditingControl as DataGridViewTextBoxEditingControl;
                    if (textBox != null)
                    {
                        // Removing the handlers before adding them keeps each subscribed once even
                        // though the same control returns on every edit; removing a handler that
                        // is not attached does nothing.
                        textBox.MouseUp -= new MouseEventHandler(DataGridViewTextBox_MouseUp);
                        textBox.KeyUp -= new KeyEventHandler(dataGridViewTextBox_KeyUp);
                        textBox.MouseUp += new MouseEventHandler(DataGridViewTextBox_MouseUp);
                        textBox.KeyUp += new KeyEventHandler(dataGridViewTextBox_KeyUp);
                        // The whole cell text is selected when editing begins.
                        textBox.SelectAll();
                    }
                }
                // The edit menu is refreshed whether or not a text box was found.
                this.UpdateEditMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 入力項目レイアウト表示フォームのイベント処理
        /// 入力項目レイアウト表示フォーム、入力確定のタイミングを受信する
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>アイテム、ツール情報を持つレイアウトデザインフォーム</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void LayoutDesignInputDefine_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // e.Cancel is never set, so this handler never blocks a cell from being committed.
            try
            {
                this.UpdateEditMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 入力項目レイアウト表示フォームのイベント処理
        /// 編集中テキストボックスのマウスアップで編集メニューを更新する
        /// </summary>
        ///
        /// <param name="sender">
        /// <para>アイテム、ツール情報を持つレイアウトデザインフォーム</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void DataGridViewTextBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Attached to the grid's editing text box; a mouse release can change the text
            // selection, so the edit menu is refreshed.
            try
            {
                this.UpdateEditMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 入力項目レイアウト表示フォームのイベント処理
        /// 編集中テキストボックスのキーアップで編集メニューを更新する
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>アイテム、ツール情報を持つレイアウトデザインフォーム</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void dataGridViewTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Attached alongside the mouse handler; a key release can also change the text
            // selection.
            try
            {
                this.UpdateEditMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region メニュー処理

        /// <summary>
        /// メニューの開始(ドロップダウン)
        /// </summary>
        /// 
        /// <param name="sender">
        /// </param>
        /// 
        /// <param name="e">
        /// </param>
        private void MenuDropDown_Opening(object sender, CancelEventArgs e)
        {
            // Runs before a menu drops down and can stop it from opening.
            try
            {
                bool validated = this.ValidateActiveForm();
                // The OR keeps a cancel set by an earlier handler; a failed validation cancels the
                // drop-down too, while an exception leaves e.Cancel unchanged.
                e.Cancel = e.Cancel || !validated;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region 新規作成処理

        /// <summary>
        /// プロジェクト作成
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void AddNewProject_Click(object sender, EventArgs e)
        {
            // The wait cursor set here is reset in the finally block, including on the validation
            // return.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                // Settings start with null arguments and are initialized before the dialog edits
                // them.
                LayoutSettings layoutSettings = new LayoutSettings(null, null);
                layoutSettings.Initialize();

                // The same settings object is edited by the dialog and later handed to the new
                // Project.
                using (BasicSettingsDialog dialog = new BasicSettingsDialog(layoutSettings))
                {
                    // The cursor is saved before the modal dialog and restored after it, so the
                    // wait cursor stays in place for project creation.
                    Cursor current = Cursor.Current;
                    DialogResult result = dialog.ShowDialog(this);
                    Cursor.Current = current;

                    // A canceled dialog leaves the current project open.
                    if (result == DialogResult.OK)
                    {
                        // When CloseProject returns false the new project is not created and the
                        // current one remains.
                        bool closed = this.CloseProject(null);
                        if (closed)
                        {
                            Properties.Settings settings = Properties.Settings.Default;
                            Project.UserConfigurations config = settings.GetProjectUserConfiguration();

                            bool ifCreatePresetTable;
                            // Preset tables depend on the tool type: for ELabeDesigner the dialog
                            // must offer them, the default project type must be NoProject and the
                            // show flag must be on; otherwise availability plus a default of
                            // PresetTable is enough.
                            if (settings.ToolType == Properties.ToolTypes.ELabeDesigner)
                            {
                                ifCreatePresetTable = dialog.IsAvailablePresetTable && settings.DefaultProjectType == Properties.DefaultProjectTypes.NoProject && settings.IsShowPresetTableWhenCreateProjectByELabeDesignner;
                            }
                            else
                            {
                                ifCreatePresetTable = dialog.IsAvailablePresetTable && settings.DefaultProjectType == Properties.DefaultProjectTypes.PresetTable;
                            }
                            // The frame itself is passed as the last Project argument, along with
                            // the dialog's master setting and the user configuration.
                            this.CreateProject(new Project(layoutSettings, ifCreatePresetTable, dialog.SettingContainMaster, config, this));
                        }
                    }
                }
                // The file, data and tool menus are refreshed even when the dialog was canceled,
                // but not after a failed validation.
                this.UpdateFileMenu();
                this.UpdateDataMenu();
                this.UpdateToolMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// 定型文セット作成
        /// </summary>
        ///
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void AddNewPresetLayout_Click(object sender, EventArgs e)
        {
            // Wait cursor is set here and reset in finally.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                // A null result means no preset layout was made, and only the tool menu is
                // refreshed.
                ProjectPresetLayout newLayout = this.CreatePresetLayout();

                if (newLayout != null)
                {
                    // The project window is updated before the design window opens, and the tab
                    // count check runs after it opens.
                    this.UpdateProjectWindow(newLayout);

                    // 定型文セット表示
                    this.ShowLayoutDesign(newLayout);

                    // タブ数チェック
                    this.CheckLayoutEntryMax();
                }
                // Runs whether or not a layout was created.
                this.UpdateToolMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// グループ作成
        /// </summary>
        ///
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void AddNewGroup_Click(object sender, EventArgs e)
        {
            // Wait cursor is set here and reset in finally.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                // Only the project window shows the new group; no design window is opened.
                ProjectGroup newGroup = this.CreateGroup();

                if (newGroup != null)
                {
                    this.UpdateProjectWindow(newGroup);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// テンプレート作成
        /// </summary>
        /// 
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void AddNewTemplate_Click(object sender, EventArgs e)
        {
            // No wait cursor is set in this handler.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                // テンプレート作成
                ProjectTemplate newTemplate = this.CreateTemplate();

                // A null template means nothing was created, yet the three menus below are still
                // refreshed.
                if (newTemplate != null)
                {
                    // プロジェクトウィンドウ更新
                    this.UpdateProjectWindow(newTemplate);

                    // 定型文セット表示（単票）
                    this.ShowLayoutDesign(newTemplate);
                }

                // Menus are refreshed after a template may have been added.
                this.UpdateFileMenu();
                this.UpdateDataMenu();
                this.UpdateToolMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 定型文データ作成
        /// </summary>
        ///
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void AddNewPresetData_Click(object sender, EventArgs e)
        {
            // Passes validation, then opens the preset data view with both arguments null.
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                // Both arguments are null, so no existing preset is handed to ShowPreset.
                this.ShowPreset(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// レイアウト作成
        /// </summary>
        ///
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// 
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void AddNewLayout_Click(object sender, EventArgs e)
        {
            // Wait cursor is set here and reset in finally.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                // CreateLayout is called with null; null back means nothing was made.
                ProjectLayout newLayout = this.CreateLayout(null);

                // As for preset layouts, the project window is refreshed, then the design window
                // opens, then the tab count is checked.
                if (newLayout != null)
                {
                    this.UpdateProjectWindow(newLayout);

                    // 定型文セット表示
                    this.ShowLayoutDesign(newLayout);

                    // タブ数チェック
                    this.CheckLayoutEntryMax();
                }
                // The tool menu is refreshed whether or not a layout was created.
                this.UpdateToolMenu();
            }
            catch (ExceededMaximumNumberOfItemException ex)
            {
                // Hitting the item limit is shown as a warning, not an error; this clause must
                // stay before the general catch, since C# rejects a more specific clause placed
                // after it.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region テーブル作成処理

        /// <summary>
        /// 定量テーブル作成
        /// </summary>
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void AddNewTable_Click(object sender, EventArgs e)
        {
            // Wait cursor is set here and reset in finally.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                // CreateTable returns every table it made, possibly more than one.
                IList<ProjectTable> newTables = this.CreateTable();

                // The tables are copied into a List of object for UpdateProjectWindow; an empty
                // result still passes an empty list.
                List<object> tableList = new List<object>();
                foreach (ProjectTable table in newTables)
                {
                    tableList.Add(table);
                }
                this.UpdateProjectWindow(tableList);
            }
            catch (ExceededMaximumNumberOfItemException ex)
            {
                // The item limit is reported as a warning, as in AddNewLayout_Click.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// グラフィックテーブル作成
        /// </summary>
        /// <param name="sender">
        /// <para>this</para>
        /// </param>
        /// <param name="e">
        /// <para>未使用</para>
        /// </param>
        private void AddNewGraphicTable_Click(object sender, System.EventArgs e)
        {
            // Wait cursor is set here and reset in finally.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.toolStripStatusLabel.Text = string.Empty;
                bool validated = this.ValidateActiveForm();
                if (!validated)
                {
                    return;
                }

                // A null result means no graphic table was made, and the project window is left
                // unchanged.
                ProjectTable newTable = CreateGraphicTable();

                if (newTable != null)
                {
                    this.UpdateProjectWindow(newTable);
                }
            }
            catch (ExceededMaximumNumberOfItemException ex)
            {
                // The item limit is reported as a warning; any other failure falls to the error
                // box below.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion
    }
}
