/*
 * Handles the layout editor form's lifecycle and its keyboard and mouse input. On load it sets the
 * title and icon from the kind of project and shows load-time warnings. On closing it decides
 * whether the window may close and offers to save changes. Key and mouse handlers convert pointer
 * positions to layout coordinates, shift them by one unit on rotated sheets, and pass them to each
 * Tracker in mListTracker. MouseDown, MouseMove and MouseUp share drag state (mDragMode,
 * mDragStartPoint, mDragEndPoint, mIsOnTracker): the press starts a drag, moves update its end
 * point, and the release either selects by rectangle or creates a new layout object.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Projects;

using SylaRio.Language;

namespace SylaRio
{
    /// <summary>
    /// Layout エディタ
    /// </summary>
    public partial class LayoutDesignWindow : Form, IMessageFilter
    {
        #region /// プロパティ

        /// <summary>
        /// フォーカスを持つ子コントロールがあるか否か
        /// </summary>
        public bool FocusedInChild
        {
            // Looks at the form's direct children first, then at the direct children of
            // inputDesignControl and smartInputDesignControl. Control.Focused is true only for the
            // control that holds input focus itself, so the two containers report false while
            // their grids are focused, and must be scanned separately. Controls nested deeper than
            // that are not checked.
            get
            {
                // Each later scan runs only while result is still false, so the first match found
                // ends the search.
                bool result = false;

                // 子コントロール 1 階層目にフォーカスがあるか否か
                if (!result)
                {
                    foreach (Control control in this.Controls)
                    {
                        if (control.Focused)
                        {
                            result = true;
                            break;
                        }
                    }
                }

                /* ColumnList を個々に見る */
                if (!result)
                {
                    // The column-list editors are scanned child by child, because focus sits on a
                    // child and not on the container.
                    foreach (Control control in inputDesignControl.Controls)
                    {
                        if (control.Focused)
                        {
                            result = true;
                            break;
                        }
                    }
                }
                if (!result)
                {
                    foreach (Control control in smartInputDesignControl.Controls)
                    {
                        if (control.Focused)
                        {
                            result = true;
                            break;
                        }
                    }
                }

                // If no direct child of these three containers is focused, the result is false.
                return result;
            }
        }

        /// <summary>
        /// DataGridView のリスト
        /// </summary>
        public IList<DataGridView> DataGridViews
        {
            // Builds a new list on every get, holding the two input grids in a fixed order:
            // inputDesignControl first, then smartInputDesignControl.
            get
            {
                DataGridView[] Array = 
                {
                    inputDesignControl.dataGridViewInput,
                    smartInputDesignControl.dataGridViewInput,
                };
                // AsReadOnly wraps the new list, so callers can read the grids but cannot add or
                // remove entries.
                return new List<DataGridView>(Array).AsReadOnly();
            }
        }

        #endregion

        #region /// 公開メソッド

        /// <summary>
        /// ウィンドウプロシージャ（オーバーライド）
        /// </summary>
        /// <param name="msg"></param>
        protected override void WndProc(ref Message msg)
        {
            // On WM_CHILDACTIVATE the form calls SetFocus first. If no child holds focus
            // afterwards, the message is swallowed and default processing never sees it. The
            // message goes on to base.WndProc only when a child is focused.
            if(msg.Msg == WM_CHILDACTIVATE)
            {   // 子がアクティブになったら
                SetFocus();
                if(!FocusedInChild)
                {
                    return;
                }
            }

            // Every other message, and a child activation that left a child focused, gets default
            // processing here.
            base.WndProc(ref msg);

            // Runs after default handling, so this.Focused reflects where focus ended up. SetFocus
            // is called only when the form itself holds focus rather than one of its children.
            if(msg.Msg == 0x0007 /* WM_SETFOCUS */)
            {   // フォーカス取得時
                if(this.Focused)
                {   // 自身のウィンドウにフォーカスがある
                    SetFocus();
                }
            }
        }

        /// <summary>
        /// キー処理前（オーバーライド）
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // True means this method consumed the key, and base.ProcessCmdKey is skipped.
            bool result = false;

            try
            {
                // keyData includes modifier bits, so only the exact combinations listed match. For
                // example, Shift+Left matches no case and falls through to base processing.
                switch(keyData)
                {
                    /* ポジションツール カーソルキー */
                    case Keys.Left:
                    case Keys.Right:
                    case Keys.Up:
                    case Keys.Down:
                    case Keys.Left | Keys.Control:
                    case Keys.Right | Keys.Control:
                    case Keys.Up | Keys.Control:
                    case Keys.Down | Keys.Control:
                        // Arrow nudging applies only in the Layout, HeadLabel and TailLabel
                        // themes, only while the inline text box is hidden (otherwise the arrows
                        // belong to the text being edited), and only when the position tool is
                        // enabled. If SetSelectedPosition returns false, the key still goes to
                        // base processing.
                        if (
                            (mTheme == FormThemeTypes.Layout ||
                             mTheme == FormThemeTypes.HeadLabel ||
                             mTheme == FormThemeTypes.TailLabel) &&
                            !(textBoxInput.Visible) &&
                            IsEnabledToolPosition)
                        {
                            if (SetSelectedPosition(keyData))
                            {
                                result = true;
                            }
                        }
                        break;

                    /* 次のアイテムを選択 */
                    case Keys.Tab:
                    case Keys.Tab | Keys.Shift:
                        // Tab and Shift+Tab step through the items in the same three themes.
                        // SelectNextItem receives true exactly when Shift is held.
                        if (mTheme == FormThemeTypes.Layout ||
                            mTheme == FormThemeTypes.HeadLabel ||
                            mTheme == FormThemeTypes.TailLabel)
                        {
                            // While the inline text box is visible, Tab is not handled here, so
                            // normal focus movement applies.
                            if (!(textBoxInput.Visible))
                            {
                                if (SelectNextItem((keyData & Keys.Shift) == Keys.Shift))
                                {
                                    result = true;
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception leaves result false, so the key is still passed to base processing
                // after the error is shown.
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Returns true when the key was handled here; otherwise the base class decides.
            return result ? result : base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region

        /// <summary>
        /// フォームリソース開放後
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutDesignWindow_Disposed(object sender, EventArgs e)
        {
            // Unregisters this form from the application's message filters, so the application
            // stops routing messages to a disposed form. All exceptions in this teardown are
            // swallowed.
            try
            {
                /* [2013/11/4]
                 *  Application に登録した IMessageFilter を削除する。
                 *  この手法は DataGridView 対策で以下を参照した。
                 *  http://social.msdn.microsoft.com/Forums/ja-JP/0d202fee-4b72-41f6-922d-e4a84e38717b/
                 */
                Application.RemoveMessageFilter(this);

                //描画バッファー ビットマップ
                if (mLayoutBmpBuf != null)
                {
                    // The off-screen drawing bitmap is disposed once. Nulling the field makes a
                    // repeated disposal skip it.
                    mLayoutBmpBuf.Dispose();
                    mLayoutBmpBuf = null;
                }

                //ウインドウアイコン
                this.Icon = null;
            }
            catch
            {
                /* None */
            }
        }

        /// <summary>
        /// フォーム読み込み後
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutDesignWindow_Load(object sender, EventArgs e)
        {
            try
            {
                // Tooltips are created from this form's controls before the theme is applied
                // below.
                this.mAlternativeToolTips = AlternativeToolTipOnToolStrip.CreateFromControl(this);

                //テキスト
                if (mProjectLayout is ProjectPresetLayout)
                {   // プリセットレイアウト
                    // The title is the project layout's ToString plus a kind label. The preset
                    // check comes first, so an object that is both a ProjectPresetLayout and a
                    // ProjectTemplate gets the preset title. Presets and templates share
                    // TemplateIcon.
                    this.Text = mProjectLayout.ToString() + " - " + ObjectStrings.PresetLayout;
                    this.Icon = TemplateIcon;
                }
                else if (mProjectLayout is ProjectTemplate)
                {   // テンプレート
                    this.Text = mProjectLayout.ToString() + " - " + ObjectStrings.Template;
                    this.Icon = TemplateIcon;
                }
                else
                {
                    // Any other project layout is titled as a plain layout and gets LayoutIcon.
                    this.Text = mProjectLayout.ToString() + " - " + ObjectStrings.Layout;
                    this.Icon = LayoutIcon;
                }

                //カスタムレンダラー
                toolStripLayoutDesign.Renderer = new SylaRio.CustomComponent.CustomToolStripRenderer();

                //テーマ
                ChangeTheme(FormThemeTypes.Layout, false);

                // 警告メッセージ
                #region // プロジェクトが別ソフトに所属していて、C-Labelと相互運用できない
                if (mProjectLayout.IsBelongingToOtherApp)
                {
                    // The first three warnings form an if/else-if/else chain, so at most one of
                    // them appears: other-application project, then read-only file, then newer
                    // file version. For an other-application project, the message names that
                    // application, whose title is built from the project's tool type and edition.
                    PathUtils pathUtils = PathUtils.GetInstanceForProject(mProjectLayout.ProjectFinder.Project);
                    string appName = Properties.Settings.GetApplicationTitle(
                        pathUtils.ToolType,
                        pathUtils.Edition,
                        Properties.Settings.Default.InstalledForJapan);
                    // Inserts the application title into the localized warning text, formatted
                    // with the invariant culture.
                    string message = string.Format(CultureInfo.InvariantCulture, MessageString.ProjectBelongingToOtherAppWarning, appName);
                    MessageBox.Show(message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                #endregion
                #region // ファイルが読み取り専用なので、情報が保存できない
                else if (mProjectLayout.ReadOnly)
                {
                    // The read-only warning is checked only when the project does not belong to
                    // another application.
                    MessageBox.Show(
                        MessageString.FileReadOnlyWarning,
                        SylaRio.Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
                #endregion
                #region // ファイルのバージョンが上です
                else
                {
                    // A result above zero from CompareFileVersion(false) is treated as "the file
                    // was written by a newer version". The warning then shows the creator's
                    // product version.
                    int NewVersion = mLayout.CompareFileVersion(false);
                    if (NewVersion > 0)
                    {
                        string message = string.Format(CultureInfo.InvariantCulture, MessageString.FileNewVersionWarning, mLayout.CreatorProductVersion);
                        MessageBox.Show(message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                #endregion
                #region // ファイルにエラー訂正記録がかかれていた場合
                {
                    // This block is outside the chain, so the error-correction warning can appear
                    // in addition to one of the warnings above.
                    bool errorCorrection = mLayout.GetErrorCorrected(false);
                    if (errorCorrection)
                    {
                        MessageBox.Show(MessageString.FileErrorCorrectedWarning, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // An exception stops the remaining load steps. For example, a failure while
                // building the title means the renderer and theme are never set.
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// フォーム表示後
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutDesignWindow_Shown(object sender, EventArgs e)
        {
            // Runs once the window is on screen, so the layout is sized to the real client area at
            // the layout's current zoom.
            try
            {
                // レイアウトリサイズ 
                ResizeLayout(this.mLayout.Zoom);
                // The font check runs after the resize, once the window is already displayed.
                CheckWindowsFont();   // 表示後に Font を調整する
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ウィンドウ終了前時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutDesignWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close decision is a chain: pre-closing hook, no project, non-user close, no
            // changes, unsavable project, and finally the save prompt. Only the last two can
            // cancel the close.
            try
            {
                // OnPreFormClosing may already have cancelled the close. In that case nothing else
                // runs, so no prompt appears over a cancelled close.
                OnPreFormClosing(sender, e);

                /* 前のイベントでキャンセルされたか否か */
                if (e.Cancel)
                {
                    return;
                }

                // Without a project there is nothing to save. DialogResult is set to No and the
                // close goes ahead.
                if (mProjectLayout == null)
                {
                    DialogResult = DialogResult.No;
                }
                else
                #region // フォームからの操作によりウィンドウを閉じるとき
                    /* プログラムから閉じるときは
                     * カレントプロジェクト設定などで
                     * 既に終了処理済のため、ここでは何もしない。
                     */
                    if(e.CloseReason != CloseReason.UserClosing)
                {
                }
                else
                #region // 情報に変更がない場合
                if(!mLayout.IsChanged)
                {
                }
                else
                #region // 保存できない場合
                if(mProjectLayout.ReadOnly || mProjectLayout.IsBelongingToOtherApp)
                {
                    // A project that is read-only or belongs to another application cannot be
                    // saved. The user confirms discarding the changes: OK closes the window, and
                    // Cancel (the default button, Button2) keeps it open.
                    string message;
                    if (mProjectLayout.IsBelongingToOtherApp)
                    {
                        // Builds the other application's title the same way the load-time warning
                        // does.
                        PathUtils pathUtils = PathUtils.GetInstanceForProject(mProjectLayout.ProjectFinder.Project);
                        string appName = Properties.Settings.GetApplicationTitle(
                            pathUtils.ToolType,
                            pathUtils.Edition,
                            Properties.Settings.Default.InstalledForJapan);
                        message = string.Format(CultureInfo.InvariantCulture, MessageString.ProjectBelongingToOtherAppResult, appName);
                    }
                    else
                    {
                        message = MessageString.FileReadOnlyResult;
                    }
                    // Button2 makes Cancel the default, so pressing Enter keeps the window and its
                    // unsaved changes.
                    DialogResult Result = MessageBox.Show(message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    // Any answer other than OK, including closing the message box, cancels the
                    // close.
                    if (Result != DialogResult.OK)
                    {
                        e.Cancel = true;
                    }
                }
                else
                #region // 保存する場合
                {
                    /* プロジェクトが未保存のとき */
                    Project project = mProjectLayout.ProjectFinder.Project;
                    MessageBoxButtons MessageButtons;
                    // When the project has been saved, the prompt offers Yes, No and Cancel.
                    // Otherwise it offers only OK and Cancel, so closing without saving the layout
                    // is not offered.
                    if(project.IsSaved)
                    {
                        MessageButtons = MessageBoxButtons.YesNoCancel;
                    }
                    else
                    {
                        MessageButtons = MessageBoxButtons.OKCancel;
                    }

                    /* 保存確認ダイアログを表示する */
                    DialogResult result = MessageBox.Show(MessageString.SaveChangeToLayout, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageButtons, MessageBoxIcon.Question);
                    switch (result)
                    {   // "よい" or "Yes" が選択された
                        case DialogResult.OK:
                        case DialogResult.Yes:
                            // OK and Yes both save. If Save returns false, the save was
                            // interrupted and the window stays open.
                            bool stateSave = this.Save();
                            if (!stateSave)
                            {   // 保存が中断された
                                e.Cancel = true;
                            }
                            break;

                        // No closes the window without saving.
                        case DialogResult.No:
                            break;
                        
                        // Cancel, or any other result, keeps the window open.
                        default:
                            e.Cancel = true;
                            break;
                    }
                }
                #endregion
                #endregion
                #endregion
                #endregion
            }
            catch(Exception ex)
            {
                // After an exception, e.Cancel keeps whatever value it had at that point, so the
                // close may still proceed.
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// フォームクローズ後
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutDesignWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (mLayout != null)
                {
                    // Edit mode is cleared whenever a layout exists, whether or not it was saved.
                    mLayout.IsOnEditMode = false;

                    if (mProjectLayout != null)
                    {
                        if (mLayout.IsSaved)
                        {
                            // The project's reference to the layout object is dropped only when
                            // the layout is saved. An unsaved layout stays referenced by the
                            // project.
                            mProjectLayout.LayoutReference = null;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// リサイズ開始時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutDesignWindow_ResizeBegin(object sender, EventArgs e)
        {
            try
            {
                // Marks an interactive resize so that the Resize handler skips relayout for every
                // intermediate size.
                mUserResizing = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// リサイズ終了時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void LayoutDesignWindow_ResizeEnd(object sender, EventArgs e)
        {
            // Public, so the same relayout can be triggered from outside the form.
            try
            {
                // レイアウトリサイズ 
                ResizeLayout(this.mLayout.Zoom);

                // The flag is cleared after the single relayout at the final size. From then on,
                // Resize events relayout again.
                mUserResizing = false;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// フォームリサイズ時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutDesignWindow_Resize(object sender, EventArgs e)
        {
            try
            {
                // Resizes that are not user drags, such as maximize or restore, relayout
                // immediately. Relayout is skipped while a drag-resize is in progress or while
                // mLayout is null.
                if (!mUserResizing && mLayout != null)
                {
                    // レイアウトリサイズ 
                    ResizeLayout(this.mLayout.Zoom);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// フォームキー成立時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutDesignWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Key events carry no pointer position, so the current cursor position is read and
            // converted from screen to client and then to layout coordinates.
            try
            {
                //クライアント領域上の座標
                Point clientPosition = this.PointToClient(Cursor.Position);
                Point layoutPosition = ClientToLayout(clientPosition, this.ClientRectangle);
                
                //原稿回転
                SheetRotationTypes SheetRotation = this.SheetRotation;     // 原稿回転
                // Rotated sheets need a one-unit shift of the converted point. Rotation90 lowers
                // X, Rotation180 lowers both X and Y, and Rotation270 lowers Y. For example, (10,
                // 20) on a Rotation180 sheet becomes (9, 19). The same table appears in every
                // pointer handler and must stay identical in all of them.
                switch (SheetRotation)
                {   /* 座標変換 (0.3mm 回転させた時の:
                     * *原稿右上の座標は変わらない点を原点とした場合の座標を、
                     * 左上の位置にあるもの(主に0mm)を原点とした場合にする)
                     */
                    case SheetRotationTypes.Rotation90:
                        layoutPosition.X -= 1;
                        break;
                    case SheetRotationTypes.Rotation180:
                        layoutPosition.X -= 1;
                        layoutPosition.Y -= 1;
                        break;
                    case SheetRotationTypes.Rotation270:
                        layoutPosition.Y -= 1;
                        break;
                    default /*Rotation0*/:
                        // Nop.
                        break;
                }

                // イベント (Tracker 毎)
                foreach(Tracker tracker in mListTracker)
                {
                    /* KeyDown で OnMove  */
                    tracker.KeyDown(sender, e, layoutPosition, SheetRotation);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// フォームキー解除時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutDesignWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // Same conversion as KeyDown. The corrected position and the rotation go to every
            // tracker's KeyUp.
            try
            {
                //クライアント領域上の座標
                Point clientPosition = this.PointToClient(Cursor.Position);
                Point layoutPosition = ClientToLayout(clientPosition, this.ClientRectangle);
                
                //原稿回転
                SheetRotationTypes SheetRotation = this.SheetRotation;     // 原稿回転
                // Same one-unit shift per rotation as in the other handlers.
                switch (SheetRotation)
                {   /* 座標変換 (0.3mm 回転させた時の:
                     * *原稿右上の座標は変わらない点を原点とした場合の座標を、
                     * 左上の位置にあるもの(主に0mm)を原点とした場合にする)
                     */
                    case SheetRotationTypes.Rotation90:
                        layoutPosition.X -= 1;
                        break;
                    case SheetRotationTypes.Rotation180:
                        layoutPosition.X -= 1;
                        layoutPosition.Y -= 1;
                        break;
                    case SheetRotationTypes.Rotation270:
                        layoutPosition.Y -= 1;
                        break;
                    default /*Rotation0*/:
                        // Nop.
                        break;
                }

                // イベント (Tracker 毎)
                foreach(Tracker tracker in mListTracker)
                {
                    /* KeyUp で OnMove */
                    tracker.KeyUp(sender, e, layoutPosition, SheetRotation);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// マウスボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutDesignWindow_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                //位置調整: クライアント → レイアウト 
                Point LayoutPos = this.ClientToLayout(e.Location, this.ClientRectangle);
                SheetRotationTypes SheetRotation = this.SheetRotation;     // 原稿回転
                switch (SheetRotation)
                {   /* 座標変換 (0.3mm 回転させた時の:
                     * *原稿右上の座標は変わらない点を原点とした場合の座標を、
                     * 左上の位置にあるもの(主に0mm)を原点とした場合にする)
                     */
                    case SheetRotationTypes.Rotation90:
                        LayoutPos.X -= 1;
                        break;
                    case SheetRotationTypes.Rotation180:
                        LayoutPos.X -= 1;
                        LayoutPos.Y -= 1;
                        break;
                    case SheetRotationTypes.Rotation270:
                        LayoutPos.Y -= 1;
                        break;
                    default /*Rotation0*/:
                        // Nop.
                        break;
                }
                // Replaces the client-coordinate event with one in layout coordinates. Button,
                // click count and wheel delta are kept.
                MouseEventArgs LayoutMouseEvent = new MouseEventArgs(e.Button, e.Clicks, LayoutPos.X, LayoutPos.Y, e.Delta);

                //フォーカス
                SetFocus();

                //テキストボックスはフォーカスを外す
                if (this.textBoxInput.Visible)
                {
                    // While the inline text box is open, a click only runs validation. No
                    // selection or drag starts, so the following MouseUp stops at its mDragMode
                    // check.
                    this.Validate();
                }
                else if (e.Button == MouseButtons.Left)
                {
                    bool IsOnTracker;
                    // LayoutObjectMode None means selection mode. Any other value means an object
                    // is about to be created by dragging.
                    if (((MdiMainFrame)(this.ParentForm)).LayoutObjectMode == MdiMainFrame.LayoutObjectType.None)
                    {
                        // マウスカーソル更新
                        ILayoutLocatedItem SelectedItem = this.SetCursor(sender, LayoutMouseEvent);

                        // Tracker に対するマウスが押下
                        IsOnTracker = false;
                        // The item returned by SetCursor is matched against each tracker's
                        // LocatedItem. Only a tracker attached to that item gets the press.
                        if(SelectedItem != null)
                        {   // Tracker 逆順に当たり判定
                            // Trackers are tried from last to first, and the loop stops at the
                            // first one whose MouseDown returns true.
                            for(int indexTracker = mListTracker.Count - 1;
                                indexTracker >= 0 && !IsOnTracker;
                                indexTracker--)
                            {
                                if(mListTracker[indexTracker].LocatedItem == SelectedItem)
                                {
                                    IsOnTracker = mListTracker[indexTracker].MouseDown(sender, LayoutMouseEvent, true, SheetRotation);
                                }
                            }
                        }
                        // Stored for MouseUp, which uses it to tell a plain click on the current
                        // selection from a drag.
                        mIsOnTracker = IsOnTracker;

                        //キー押下状態
                        Keys stateKey = Control.ModifierKeys;
                        bool isShiftPressed = (stateKey & Keys.Shift) == Keys.Shift;
                        bool isCtrlPressed = (stateKey & Keys.Control) == Keys.Control;

                        // ピッカー起動要件
                        bool requiresPicker =
                            mListTracker.Count == 1 &&
                            SelectedItem is LayoutGroup;

                        // 左クリック：
                        // (1) 追跡取得失敗
                        // (2) Shift のみ押されている (グループ単独選択時を除く)
                        //  → アイテム取得実行 (選択しなおし)
                        //
                        if (!IsOnTracker || isShiftPressed && !isCtrlPressed && !requiresPicker)
                        {
                            // Shift is passed through, and the print count plus the head-label and
                            // tail-label theme flags go with the point.
                            bool IsSelected = this.SelectLayoutObject(LayoutMouseEvent.X, LayoutMouseEvent.Y, isShiftPressed, this.mFormThemeLayoutSetPrintCount, mTheme == FormThemeTypes.HeadLabel, mTheme == FormThemeTypes.TailLabel);
                            if(IsSelected)
                            {   // アイテム取得成功
                                // After a successful selection, every tracker is tried from last
                                // to first, with false as the third argument and without matching
                                // the item. The first one that accepts the press marks it as on a
                                // tracker.
                                for (int indexTracker = mListTracker.Count - 1;
                                    indexTracker >= 0 && !IsOnTracker;
                                    indexTracker--)
                                {
                                    IsOnTracker = mListTracker[indexTracker].MouseDown(sender, LayoutMouseEvent, false, SheetRotation);
                                }
                            }
                        }
                    }
                    else
                    {
                        // In creation mode the current selection is dropped. OnAfterSelect runs
                        // only if something was actually selected.
                        IsOnTracker = false;

                        // Tracker 解除
                        if (mListTracker.Count > 0)
                        {
                            mListTracker.Clear();
                            this.OnAfterSelect();
                        }
                    }

                    // ドラグ モード初期化
                    if (!IsOnTracker)
                    {
                        // A press that no tracker took starts a drag. Start and end begin at the
                        // press point, and MouseMove moves the end.
                        mDragMode = true;
                        mDragStartPoint = LayoutMouseEvent.Location;
                        mDragEndPoint = LayoutMouseEvent.Location;
                    }
                }

                //描画
                this.Invalidate();

                //ルーラー
                this.DrawRuler(sender, e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// マウスボタン解除時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutDesignWindow_MouseUp(object sender, MouseEventArgs e)
        {
            // The release is converted to layout coordinates with the same rotation shift as
            // MouseDown, so both ends of a drag share one coordinate space.
            try
            {
                Rectangle ClientRect = this.ClientRectangle;

                // クライアント座標 → レイアウト座標 
                Point layoutPosition = this.ClientToLayout(e.Location, ClientRect);
                SheetRotationTypes SheetRotation = this.SheetRotation;     // 原稿回転
                switch (SheetRotation)
                {   /* 座標変換 (0.3mm 回転させた時の:
                     * *原稿右上の座標は変わらない点を原点とした場合の座標を、
                     * 左上の位置にあるもの(主に0mm)を原点とした場合にする)
                     */
                    case SheetRotationTypes.Rotation90:
                        layoutPosition.X -= 1;
                        break;
                    case SheetRotationTypes.Rotation180:
                        layoutPosition.X -= 1;
                        layoutPosition.Y -= 1;
                        break;
                    case SheetRotationTypes.Rotation270:
                        layoutPosition.Y -= 1;
                        break;
                    default /*Rotation0*/:
                        // Nop.
                        break;
                }
                // Layout-coordinate copy of the event, sent to EndDrag, the trackers and the
                // selection.
                MouseEventArgs LayoutMouseEvent = new MouseEventArgs(e.Button, e.Clicks, layoutPosition.X, layoutPosition.Y, e.Delta);

                // ドラグ終了
                bool IsEndDrag = this.EndDrag(LayoutMouseEvent);

                // イベント (Tracker 毎)
                foreach(Tracker tracker in mListTracker)
                {
                    // Each tracker receives MouseUp, then a MouseMove at the same point and sheet
                    // rotation.
                    tracker.MouseUp(sender, LayoutMouseEvent);     /* MouseUp で OnMove */
                    tracker.MouseMove(sender, LayoutMouseEvent, SheetRotation);  /* MouseMoveも送信する */
                }

                //キー押下状態
                Keys stateKey = Control.ModifierKeys;
                bool isShiftPressed = (stateKey & Keys.Shift) == Keys.Shift;
                bool isCtrlPressed = (stateKey & Keys.Control) == Keys.Control;
                // A release that ended no drag, with Shift up, on a press that started on a
                // tracker, counts as a click. Only Ctrl+click then selects again at the point.
                // isShiftPressed is always false in that call.
                if (!IsEndDrag && !isShiftPressed && this.mIsOnTracker)
                {   // 左クリック確定：一覧から再選択
                    if (isCtrlPressed)
                    {
                        SelectLayoutObject(
                            LayoutMouseEvent.X,
                            LayoutMouseEvent.Y,
                            isShiftPressed,
                            this.mFormThemeLayoutSetPrintCount,
                            mTheme == FormThemeTypes.HeadLabel,
                            mTheme == FormThemeTypes.TailLabel);
                    }
                }
                // Cleared on every release, so the next press starts without tracker state.
                this.mIsOnTracker = false;

                // レイアウトオブジェクト選択状態
                MdiMainFrame.LayoutObjectType layoutObjectMode = ((MdiMainFrame)(this.ParentForm)).LayoutObjectMode;

                // ToolTip
                this.SetToolTip(LayoutMouseEvent.Location, layoutObjectMode, true);

                // With no drag in progress (the press landed on a tracker, or the text box was
                // open), nothing is selected or created, and this path skips the final Invalidate.
                if (!mDragMode)
                {   // [2013/11/8] 応急処置
                    return;
                }

                //ドラグ終了
                mDragMode = false;

                //テキストボックスを隠す
                textBoxInput.Visible = false;

                if (layoutObjectMode == MdiMainFrame.LayoutObjectType.None)
                {
                    // レイアウトオブジェクト選択 
                    int Left = Math.Min(mDragStartPoint.X, mDragEndPoint.X);
                    int Width = Math.Abs(mDragEndPoint.X - mDragStartPoint.X);
                    int Top = Math.Min(mDragStartPoint.Y, mDragEndPoint.Y);
                    int Height = Math.Abs(mDragEndPoint.Y - mDragStartPoint.Y);
                    Rectangle rectangle = new Rectangle(Left, Top, Width, Height);
                    this.SelectLayoutObject(rectangle, isShiftPressed);
                }
                else
                {
                    // パラメータ
                    RotationTypes Rotation;
                    // The sheet rotation maps to the opposite item rotation: Rotation90 gives
                    // Rotation270, and Rotation270 gives Rotation90. For 90 and 270, width and
                    // height are swapped. For example, a drag from (10, 5) to (40, 25) on a
                    // Rotation90 sheet gives X 40, Y 5, Width 20, Height 30.
                    Rectangle Rect = new Rectangle();
                    switch (SheetRotation)
                    {
                        default /*Rotation0*/:
                            Rotation = RotationTypes.Rotation0;
                            Rect.X = Math.Min(mDragStartPoint.X, mDragEndPoint.X);
                            Rect.Y = Math.Min(mDragStartPoint.Y, mDragEndPoint.Y);
                            Rect.Width = Math.Abs(mDragEndPoint.X - mDragStartPoint.X);
                            Rect.Height = Math.Abs(mDragEndPoint.Y - mDragStartPoint.Y);
                            break;

                        case SheetRotationTypes.Rotation90:
                            Rotation = RotationTypes.Rotation270;
                            Rect.X = Math.Max(mDragStartPoint.X, mDragEndPoint.X);
                            Rect.Y = Math.Min(mDragStartPoint.Y, mDragEndPoint.Y);
                            Rect.Width = Math.Abs(mDragEndPoint.Y - mDragStartPoint.Y);
                            Rect.Height = Math.Abs(mDragEndPoint.X - mDragStartPoint.X);
                            break;

                        case SheetRotationTypes.Rotation180:
                            Rotation = RotationTypes.Rotation180;
                            Rect.X = Math.Max(mDragStartPoint.X, mDragEndPoint.X);
                            Rect.Y = Math.Max(mDragStartPoint.Y, mDragEndPoint.Y);
                            Rect.Width = Math.Abs(mDragEndPoint.X - mDragStartPoint.X);
                            Rect.Height = Math.Abs(mDragEndPoint.Y - mDragStartPoint.Y);
                            break;

                        case SheetRotationTypes.Rotation270:
                            Rotation = RotationTypes.Rotation90;
                            Rect.X = Math.Min(mDragStartPoint.X, mDragEndPoint.X);
                            Rect.Y = Math.Max(mDragStartPoint.Y, mDragEndPoint.Y);
                            Rect.Width = Math.Abs(mDragEndPoint.Y - mDragStartPoint.Y);
                            Rect.Height = Math.Abs(mDragEndPoint.X - mDragStartPoint.X);
                            break;
                    }

                    // (3) レイアウトオブジェクト生成
                    MdiMainFrame.LayoutObjectType Item = ((MdiMainFrame)(this.ParentForm)).LayoutObjectMode;
                    this.CreateLayoutObject(Item, Rect, Rotation);
                }

                //描画
                this.Invalidate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                //選択解除
                ((MdiMainFrame)(this.ParentForm)).SetDesignMode(MdiMainFrame.LayoutObjectType.None);
            }
        }

        /// <summary>
        /// マウスクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutDesignWindow_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // Uses the client coordinates of the original event. The menu opens for a
                    // right click anywhere on the form.
                    this.contextMenuStripLayoutItem.Show(this, e.X, e.Y);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// マウスダブルクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutDesignWindow_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Inline editing needs exactly one selected item and no Ctrl key. The selected
                // item must be a LayoutItemField; any other item type is ignored.
                if (e.Button == MouseButtons.Left)
                {
                    // フィールドが1つ選択されていることが必要
                    if (mListTracker.Count != 1)
                    {
                        return;
                    }

                    // 修飾キーの状態を調べる
                    Keys stateKey = Control.ModifierKeys;
                    bool isCtrlPressed = (stateKey & Keys.Control) == Keys.Control;
                    if (isCtrlPressed)
                    {
                        return;
                    }

                    // 選択されているフィールドが文字列かチェックして、編集ボックスを出す
                    LayoutItemField field = mListTracker[0].LocatedItem as LayoutItemField;
                    if (field != null)
                    {
                        // Opens the inline input box for that field. While it is visible, arrow
                        // and Tab keys and mouse presses are handled differently elsewhere.
                        this.ShowInputBox(field);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// マウス移動時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutDesignWindow_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // True when MoveDrag reports that tracker-driven changes happened. This also
                // decides below whether a synthetic MouseUp is sent.
                bool IsChanged;

                // クライアント座標 → レイアウト座標 
                Point LayoutPos = this.ClientToLayout(e.Location, this.ClientRectangle);
                SheetRotationTypes SheetRotation = this.SheetRotation;     // 原稿回転
                switch (SheetRotation)
                {   /* 座標変換 (0.3mm 回転させた時の:
                     * *原稿右上の座標は変わらない点を原点とした場合の座標を、
                     * 左上の位置にあるもの(主に0mm)を原点とした場合にする)
                     */
                    case SheetRotationTypes.Rotation90:
                        LayoutPos.X -= 1;
                        break;
                    case SheetRotationTypes.Rotation180:
                        LayoutPos.X -= 1;
                        LayoutPos.Y -= 1;
                        break;
                    case SheetRotationTypes.Rotation270:
                        LayoutPos.Y -= 1;
                        break;
                    default /*Rotation0*/:
                        // Nop.
                        break;
                }
                // Layout-coordinate event with the same one-unit rotation shift as the other
                // pointer handlers.
                MouseEventArgs LayoutMouseEvent = new MouseEventArgs(e.Button, e.Clicks, LayoutPos.X, LayoutPos.Y, e.Delta);

                // 作成モードを取得
                MdiMainFrame.LayoutObjectType Mode = ((MdiMainFrame)(this.ParentForm)).LayoutObjectMode;

                // 選択 or 追跡
                if (Mode == MdiMainFrame.LayoutObjectType.None)
                {
                    // ドラグ移動
                    IsChanged = this.MoveDrag(sender, LayoutMouseEvent);

                    // 状態表示更新
                    if(IsChanged)
                    {
                        // 描画更新
                        this.Invalidate();
                    }
                    else
                    {   // マウスカーソル更新
                        this.SetCursor(sender, LayoutMouseEvent);
                    }
                }
                else
                {
                    IsChanged = false;
                    // In creation mode the cursor is always a cross, and MoveDrag is not called.
                    this.Cursor = Cursors.Cross;
                }

                // ToolTip
                this.SetToolTip(LayoutPos, Mode, false);

                // ドラグ時の座標           
                if(mDragMode)
                {
                    // 座標更新
                    mDragEndPoint = LayoutPos;

                    // 付近は同値に変更する
                    Size SafeArea = SystemInformation.DragSize;
                    // An axis moved less than SystemInformation.DragSize from the start snaps back
                    // to the start value, compared in layout units. For example, start (100, 100),
                    // pointer (102, 130) and a DragSize of 4×4 give end (100, 130).
                    if(Math.Abs(mDragEndPoint.X - mDragStartPoint.X) < SafeArea.Width)
                    {   // X
                        mDragEndPoint.X = mDragStartPoint.X;
                    }
                    if(Math.Abs(mDragEndPoint.Y - mDragStartPoint.Y) < SafeArea.Height)
                    {   // Y
                        mDragEndPoint.Y = mDragStartPoint.Y;
                    }

                    // 描画更新
                    this.Invalidate();
                }

                // 再描画
                this.Update();

                //ルーラー
                this.DrawRuler(sender, e);

                // 以下の場合、MouseUpを送信する
                // --- Tracker 操作
                // --- マウスが押下されたままウインドウが非フォーカス状態になった場合
                if( IsChanged || mDragMode)
                {
                    // If a tracker change or a drag is active but the left button is no longer
                    // down, for example when it was released outside the window, the form's
                    // MouseUp event is raised with the client-coordinate event so the release is
                    // still processed.
                    if(e.Button != MouseButtons.Left)
                    {
                        this.OnMouseUp(e);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// マウス アウトフォーカス状態発生時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutDesignWindow_MouseLeave(object sender, EventArgs e)
        {
            /* 応急処置 */

            try
            {
                // Hides both ruler guide lines and clears the pointer-position label while the
                // pointer is outside the form.
                this.rulerH.LineEnabled = false;
                this.rulerH.Invalidate();

                this.rulerV.LineEnabled = false;
                this.rulerV.Invalidate();

                this.toolStripStatusLabelMousePos.Text = string.Empty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
    }
}
