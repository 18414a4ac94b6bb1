using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using WeifenLuo.WinFormsUI.Docking;
using DalleTro;
using DalleTro.Projects;
using DalleTro.Elements;
using SylaRio.Events;

namespace SylaRio
{
    /// <summary>
    /// MDIメインフレーム
    /// </summary>
    public partial class MdiMainFrame : Form, DalleTro.IProgress
    {
        #region ProjectWindow_CreateGroupRequest

        /// <summary>
        /// Creates a new project group and adds it to the project tree; when CreateGroup returns
        /// null the tree is left as it is.
        /// </summary>
        private void ProjectWindow_CreateGroupRequest(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is set before any work starts, and the finally block puts back
                // the default cursor on success, on a null result and on an exception.
                Cursor.Current = Cursors.WaitCursor;

                // Clears any text left in the status label by an earlier operation before this one
                // begins.
                toolStripStatusLabel.Text = String.Empty;
                // CreateGroup is defined in another part of this class; a null result is the only
                // case handled without an exception.
                ProjectGroup group = CreateGroup();
                if (group != null)
                {
                    UpdateProjectWindow(group);
                }
            }
            catch (System.Exception ex)
            {
                // Any exception, including one thrown from UpdateProjectWindow, ends up here and
                // is not rethrown, so the project window that raised the event keeps running.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region ProjectWindow_CreateTemplateLayoutRequest

        /// <summary>
        /// Creates a template and opens it directly in a layout designer; unlike the other create
        /// handlers it does not switch to the wait cursor.
        /// </summary>
        private void ProjectWindow_CreateTemplateLayoutRequest(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = String.Empty;
                ProjectTemplate template = CreateTemplate();
                if (template != null)
                {
                    // The new template is added to the project tree first, and then its layout
                    // designer is shown.
                    UpdateProjectWindow(template);
                    ShowLayoutDesign(template);
                }
                // These three menu refreshes run whether or not a template was created, so the
                // File, Data and Tool menus match the current state in either case.
                UpdateFileMenu();
                UpdateDataMenu();
                UpdateToolMenu();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_CreateLayoutRequest

        /// <summary>
        /// Creates a layout inside the group carried by the event arguments, adds it to the tree
        /// and opens it in a designer.
        /// </summary>
        private void ProjectWindow_CreateLayoutRequest(object sender, CreateLayoutEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                toolStripStatusLabel.Text = String.Empty;
                // e.Group is handed straight to CreateLayout; this handler does no null check on
                // it.
                ProjectLayout layout = CreateLayout(e.Group);
                if (layout != null)
                {
                    UpdateProjectWindow(layout);
                    ShowLayoutDesign(layout);
                    // CheckLayoutEntryMax runs only after a layout was actually created, and only
                    // after the designer for it has been shown.
                    CheckLayoutEntryMax();
                }
                // The Tool menu is refreshed even when CreateLayout returns null.
                UpdateToolMenu();
            }
            catch (ExceededMaximumNumberOfItemException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region ProjectWindow_CreatePresetDataRequest

        /// <summary>
        /// Opens the preset data view for the template in the event arguments, passing null as the
        /// second argument; the tree and the menus are not refreshed here.
        /// </summary>
        private void ProjectWindow_CreatePresetDataRequest(object sender, CreatePresetDataEventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = String.Empty;
                ShowPreset(e.Template, null);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_CreateTableRequest

        /// <summary>
        /// Creates one or more tables, adds them to the project tree and refreshes every open
        /// layout designer with them.
        /// </summary>
        private void ProjectWindow_CreateTableRequest(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                toolStripStatusLabel.Text = String.Empty;
                // CreateTable returns a list; when the list is empty, an empty list is still
                // passed to both refresh calls.
                IList<ProjectTable> tables = CreateTable();
                // IList<ProjectTable> cannot be converted to List<object> because C# generic lists
                // are invariant, so the tables are copied one by one into a new object list.
                List<object> projects = new List<object>();
                foreach (ProjectTable table in tables)
                {
                    projects.Add(table);
                }
                // The tree is updated before the designers, and both calls receive the same copied
                // list.
                UpdateProjectWindow(projects);
                LayoutDesignAllRefresh(projects);
            }
            catch (ExceededMaximumNumberOfItemException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region ProjectWindow_CreateGraphicTableRequest

        /// <summary>
        /// Creates a single graphic table; the tree and the open designers are refreshed only when
        /// a table was returned.
        /// </summary>
        private void ProjectWindow_CreateGraphicTableRequest(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                toolStripStatusLabel.Text = String.Empty;
                ProjectTable table = CreateGraphicTable();
                if (table != null)
                {
                    UpdateProjectWindow(table);
                    // LayoutDesignAllRefresh gets the single table here, while the table-list
                    // handler above passes a list.
                    LayoutDesignAllRefresh(table);
                }
            }
            catch (ExceededMaximumNumberOfItemException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region ProjectWindow_CreateGraphicRequest

        /// <summary>
        /// Creates a graphic item; it follows the same pattern as the graphic table handler,
        /// including the warning for an item-count overflow.
        /// </summary>
        private void ProjectWindow_CreateGraphicRequest(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                toolStripStatusLabel.Text = String.Empty;
                ProjectGraphic graphic = CreateGraphic();
                if (graphic != null)
                {
                    UpdateProjectWindow(graphic);
                    LayoutDesignAllRefresh(graphic);
                }
            }
            catch (ExceededMaximumNumberOfItemException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region ProjectWindow_CreateExCharRequest

        /// <summary>
        /// Creates a ProjectExChar, adds it to the tree and refreshes the open designers with it; a
        /// null result skips both steps.
        /// </summary>
        private void ProjectWindow_CreateExCharRequest(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                toolStripStatusLabel.Text = String.Empty;
                ProjectExChar project = CreateExChar();
                if (project != null)
                {
                    UpdateProjectWindow(project);
                    LayoutDesignAllRefresh(project);
                }
            }
            catch (ExceededMaximumNumberOfItemException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region ProjectWindow_CreateInternalRequest

        /// <summary>
        /// Creates internal items as a list; only the project tree is refreshed, and there is no
        /// designer refresh and no separate item-count warning here.
        /// </summary>
        private void ProjectWindow_CreateInternalRequest(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                toolStripStatusLabel.Text = String.Empty;
                IList<ProjectInternal> projects = CreateInternals();
                if (projects != null)
                {
                    // The cast to object makes the static type object, so the UpdateProjectWindow
                    // overload taking object is chosen for the whole list.
                    UpdateProjectWindow((object)projects);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region ProjectWindow_OpenObjectRequest

        /// <summary>
        /// Opens whatever object the project tree asked for, by way of OpenObject.
        /// </summary>
        private void ProjectWindow_OpenObjectRequest(object sender, OpenObjectEventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = String.Empty;
                OpenObject(e.ObjectToOpen);
                // The status label is cleared again after OpenObject returns normally, which wipes
                // any text set while opening; when OpenObject throws, this line is skipped.
                toolStripStatusLabel.Text = String.Empty;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_OpenPresetTableDefinitionRequest

        /// <summary>
        /// Shows the definition of the preset table from the event arguments, then refreshes every
        /// open layout designer with that table.
        /// </summary>
        private void ProjectWindow_OpenPresetTableDefinitionRequest(object sender, OpenPresetTableEventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = String.Empty;
                ShowPresetTableDefinition(e.PresetTable);
                // This refresh runs only when ShowPresetTableDefinition returns without throwing.
                LayoutDesignAllRefresh(e.PresetTable);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_OpenUserTableDefinitionRequest

        /// <summary>
        /// Shows the user table definition, then refreshes every open designer with that table;
        /// this mirrors the preset table handler.
        /// </summary>
        private void ProjectWindow_OpenUserTableDefinitionRequest(object sender, OpenUserTableEventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = String.Empty;
                ShowUserTableDefinition(e.UserTable);
                LayoutDesignAllRefresh(e.UserTable);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_OpenDefineExternalDataRequest

        /// <summary>
        /// Opens the external-data definition for the template in the event arguments; no tree or
        /// menu refresh follows.
        /// </summary>
        private void ProjectWindow_OpenDefineExternalDataRequest(object sender, OpenTemplateSettingsEventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = String.Empty;
                ShowDefineExternalData(e.Template);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_OpenImportExternalDataRequest

        /// <summary>
        /// Opens the external-data import for the given template; any exception is shown as an
        /// error.
        /// </summary>
        private void ProjectWindow_OpenImportExternalDataRequest(object sender, OpenTemplateSettingsEventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = String.Empty;
                ShowImportExternalData(e.Template);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_OpenDefineDatasetOrderRequest

        /// <summary>
        /// Opens the dataset order definition for the template; an InvalidOperationException from
        /// it is reported as a warning and all other exceptions as errors.
        /// </summary>
        private void ProjectWindow_OpenDefineDatasetOrderRequest(object sender, OpenTemplateSettingsEventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = String.Empty;
                ShowDefineDatasetOrder(e.Template);
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region LayoutWindow Event

        #region ProjectWindow_LayoutPaste

        /// <summary>
        /// Pastes into a layout chosen in the project tree. If the layout's designer is not open
        /// yet, it is opened first and the paste goes to it.
        /// </summary>
        private void ProjectWindow_LayoutPaste(object sender, LayoutContextMenuClickPasteEventArgs e)
        {
            try
            {
                ProjectLayout project = e.ProjectLayout;
                if (project != null)
                {
                    // When a designer is already open, it gets focus before Paste is called.
                    LayoutDesignWindow window = GetLayoutDesignWindow(project);
                    if (window != null)
                    {
                        window.SetFocus();
                        window.Paste();
                    }
                    else
                    {
                        // OpenObject creates the designer window, so the lookup has to be repeated
                        // afterwards; when it still finds nothing, the paste is silently skipped.
                        OpenObject(project);
                        window = GetLayoutDesignWindow(project);
                        if (window != null)
                        {
                            // No SetFocus call is made in this branch, unlike the branch for an
                            // already open window.
                            window.Paste();
                        }
                    }
                }
                // The File, Data and Tool menus are refreshed even when no layout was given; the
                // Edit menu is not refreshed by this handler.
                toolStripStatusLabel.Text = String.Empty;
                UpdateFileMenu();
                UpdateDataMenu();
                UpdateToolMenu();
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_SetContextMenuStrip

        /// <summary>
        /// Fills in the project tree's context menu for a layout item or group, addressing the
        /// entries by fixed index 0 to 16, so the code depends on the menu keeping that order. The
        /// menu is cancelled when no layout or designer window can be found. When both item and
        /// group are null, or the menu itself is null, nothing is changed and nothing is cancelled.
        /// </summary>
        private void ProjectWindow_SetContextMenuStrip(object sender, SetLayoutMenuItemContextMenuEventArgs e)
        {
            try
            {
                LayoutItem layoutItem = e.LayoutItem;
                LayoutGroup layoutGroup = e.LayoutGroup;
                ContextMenuStrip contextMenuStrip = e.ContextMenuStrip;
                CancelEventArgs cancelEvent = e.CancelEventArgs;
                if (layoutItem != null || layoutGroup != null)
                {
                    if (contextMenuStrip != null)
                    {
                        ProjectLayout projectLayout = null;
                        // When both are set, the item wins, because the group is consulted only
                        // when the item is null.
                        if (layoutItem != null)
                        {
                            projectLayout = layoutItem.LayoutFinder.Parent;
                        }
                        else if (layoutGroup != null)
                        {
                            projectLayout = layoutGroup.LayoutFinder.Parent;
                        }

                        if (projectLayout != null)
                        {
                            LayoutDesignWindow window = GetLayoutDesignWindow(projectLayout);
                            if (window != null)
                            {
                                // The designer's tracker count drives the group, z-order and
                                // object-type sections further down.
                                int count = window.getListTrackerCount();

                                // 切り取り
                                contextMenuStrip.Items[0].Visible = true;
                                // コピー
                                contextMenuStrip.Items[1].Visible = true;
                                // 貼り付け
                                contextMenuStrip.Items[2].Visible = true;
                                // 削除
                                contextMenuStrip.Items[3].Visible = true;

                                // Items 0 to 3 are always shown, and their enabled state is taken
                                // from the designer's current selection.
                                contextMenuStrip.Items[0].Enabled = window.IsEnabledMenuCut;
                                contextMenuStrip.Items[1].Enabled = window.IsEnabledMenuCopy;
                                contextMenuStrip.Items[2].Enabled = window.IsEnabledMenuPaste;
                                contextMenuStrip.Items[3].Enabled = window.IsEnabledMenuDelete;

                                // 表選択メニュー表示状態
                                bool isVisibleTable = window.IsVisibleMenuTable;

                                // 結合
                                contextMenuStrip.Items[4].Visible = isVisibleTable;
                                // セルを結合
                                contextMenuStrip.Items[5].Visible = isVisibleTable;
                                // セルの分割
                                contextMenuStrip.Items[6].Visible = isVisibleTable;
                                // 行の高さを等間隔にする
                                contextMenuStrip.Items[7].Visible = isVisibleTable;
                                // 列の幅を等間隔にする
                                contextMenuStrip.Items[8].Visible = isVisibleTable;

                                // Item 4 only has its visibility set here; its enabled state is
                                // left untouched.
                                if (isVisibleTable)
                                {
                                    contextMenuStrip.Items[5].Enabled = window.IsEnabledMenuCombineCell;
                                    contextMenuStrip.Items[6].Enabled = window.IsEnabledMenuSplitCell;
                                    contextMenuStrip.Items[7].Enabled = window.IsEnabledMenuEqualizeRowHeight;
                                    contextMenuStrip.Items[8].Enabled = window.IsEnableMenuEqualizeColumnWidth;
                                }

                                // グループ表示制限
                                bool isVisibleGroup = ((count > 0) && ((layoutItem != null) || (layoutGroup != null)));
                                // Both flags use the same expression, and inside this branch the
                                // item or the group is non-null, so each flag reduces to count >
                                // 0; with count 0, items 9 to 14 are all hidden.
                                bool isVisibleOther = ((count > 0) && ((layoutItem != null) || (layoutGroup != null)));

                                // Item 9 is shown when either flag is true.
                                contextMenuStrip.Items[9].Visible = (isVisibleOther ? true : isVisibleGroup);
                                // グループ
                                contextMenuStrip.Items[10].Visible = isVisibleGroup ;

                                if (isVisibleGroup)
                                {
                                    // The as-cast gives null when item 10 is not a
                                    // ToolStripMenuItem, and then its drop-down states are left as
                                    // they are; drop-down entry 2 is never touched here.
                                    ToolStripMenuItem menuGroup = (contextMenuStrip.Items[10] as ToolStripMenuItem);
                                    if (menuGroup != null)
                                    {
                                        menuGroup.DropDownItems[0].Enabled = window.IsEnabledMenuGroup;
                                        menuGroup.DropDownItems[1].Enabled = window.IsEnabledMenuUngroup;
                                        menuGroup.DropDownItems[3].Enabled = window.IsEnabledMenuRegroup;
                                    }
                                }

                                // 最前面へ移動
                                contextMenuStrip.Items[11].Visible = isVisibleOther;
                                // 最背面へ移動
                                contextMenuStrip.Items[12].Visible = isVisibleOther;
                                // 前面へ移動
                                contextMenuStrip.Items[13].Visible = isVisibleOther;
                                // 背面へ移動
                                contextMenuStrip.Items[14].Visible = isVisibleOther;

                                // The z-order entries are enabled from the designer only when they
                                // are shown; hidden entries keep their previous enabled state.
                                if (isVisibleOther)
                                {
                                    contextMenuStrip.Items[11].Enabled = window.IsEnabledMenuBringToMostForward;
                                    contextMenuStrip.Items[12].Enabled = window.IsEnabledMenuBringToMostBack;
                                    contextMenuStrip.Items[13].Enabled = window.IsEnabledMenuBringToForward;
                                    contextMenuStrip.Items[14].Enabled = window.IsEnabledMenuBringToBack;
                                }

                                // 配置オブジェクトのタイプ変更制限
                                bool isVisibleObjectType =
                                    ((count == 1) && (layoutItem != null) &&
                                     ((layoutItem is LayoutItemText) || (layoutItem is LayoutItemPrice) ||
                                     (layoutItem is LayoutItemDateTime)));

                                // オブジェクト表示
                                contextMenuStrip.Items[15].Visible = isVisibleObjectType;
                                // オブジェクト変更
                                contextMenuStrip.Items[16].Visible = isVisibleObjectType;

                                // The object-type entries appear only for exactly one tracker and
                                // an item that is LayoutItemText, LayoutItemPrice or
                                // LayoutItemDateTime. For example, count 2, or a right-click on a
                                // group, hides items 15 and 16; only item 16 gets an enabled
                                // state.
                                if (isVisibleObjectType)
                                {
                                    contextMenuStrip.Items[16].Enabled = window.IsEnabledMenuChangeObjectType;
                                }
                            }
                            else
                            {
                                // With no designer open for the layout, the menu is cancelled so
                                // it is not shown.
                                cancelEvent.Cancel = true;
                            }
                        }
                        else
                        {
                            // With no parent layout found through LayoutFinder, the menu is
                            // cancelled as well.
                            cancelEvent.Cancel = true;
                        }
                    }
                }
                // This line runs in every path that does not throw, including the cancelled ones.
                toolStripStatusLabel.Text = String.Empty;
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_SetMultiSelectLayoutItem

        /// <summary>
        /// Adds the tree's item or group to, or removes it from, the selection in the owning layout
        /// designer, according to e.IsSelect. The item takes precedence, and the group is used only
        /// when the item is null.
        /// </summary>
        private void ProjectWindow_SetMultiSelectLayoutItem(object sender, SetMultiSelectLayoutItemEventArgs e)
        {
            try
            {
                LayoutItem layoutItem = e.LayoutItem;
                LayoutGroup layoutGroup = e.LayoutGroup;
                bool isSelect = e.IsSelect;
                if (layoutItem != null)
                {
                    ProjectLayout projectLayout = layoutItem.LayoutFinder.Parent;
                    if (projectLayout != null)
                    {
                        // マルチ選択をサポート
                        LayoutDesignWindow window = GetLayoutDesignWindow(projectLayout);
                        if (window != null)
                        {
                            // Selecting goes through SelectLayoutObjectForTreeView with true as
                            // the second argument, while deselecting calls RemoveLayoutItem
                            // directly.
                            if (isSelect)
                            {
                                window.SelectLayoutObjectForTreeView(layoutItem, true);
                            }
                            else
                            {
                                // Deselecting removes the item from the designer through
                                // RemoveLayoutItem.
                                window.RemoveLayoutItem(layoutItem);
                            }
                        }
                    }
                }
                else if (layoutGroup != null)
                {
                    // The group branch does the same as the item branch, finding the layout
                    // through the group's LayoutFinder.
                    ProjectLayout projectLayout = layoutGroup.LayoutFinder.Parent;
                    if (projectLayout != null)
                    {
                        // マルチ選択をサポート
                        LayoutDesignWindow window = GetLayoutDesignWindow(projectLayout);
                        if (window != null)
                        {
                            if (isSelect)
                            {
                                window.SelectLayoutObjectForTreeView(layoutGroup, true);
                            }
                            else
                            {
                                // RemoveLayoutGroup is the group counterpart of RemoveLayoutItem
                                // above.
                                window.RemoveLayoutGroup(layoutGroup);
                            }
                        }
                    }
                }

                // The status label is cleared even when no designer was found and nothing was
                // changed.
                toolStripStatusLabel.Text = String.Empty;
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_LayoutItemCut

        /// <summary>
        /// Cut takes no arguments, so what gets cut is decided by the designer window's own
        /// selection; the event's item or group serves only to find which layout's designer to use.
        /// </summary>
        private void ProjectWindow_LayoutItemCut(object sender, LayoutItemContextMenuClickCutEventArgs e)
        {
            try
            {
                LayoutItem layoutItem = e.LayoutItem;
                LayoutGroup layoutGroup = e.LayoutGroup;
                ProjectLayout project = null;
                if (layoutItem != null)
                {
                    project = layoutItem.LayoutFinder.Parent;
                }
                else if (layoutGroup != null)
                {
                    project = layoutGroup.LayoutFinder.Parent;
                }
                if (project != null)
                {
                    LayoutDesignWindow window = GetLayoutDesignWindow(project);
                    if (window != null)
                    {
                        // No SetFocus call is made before Cut, unlike Paste and Delete.
                        window.Cut();
                    }
                }
                toolStripStatusLabel.Text = String.Empty;
                // Cut refreshes the File, Edit, Data and Tool menus, because it both changes the
                // layout and fills the clipboard state that the Edit menu reads.
                UpdateFileMenu();
                UpdateEditMenu();
                UpdateDataMenu();
                UpdateToolMenu();
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_LayoutItemCopy

        /// <summary>
        /// Copies the designer's current selection; the item or group in the event arguments only
        /// identifies the layout.
        /// </summary>
        private void ProjectWindow_LayoutItemCopy(object sender, LayoutItemContextMenuClickCopyEventArgs e)
        {
            try
            {
                LayoutItem layoutItem = e.LayoutItem;
                LayoutGroup layoutGroup = e.LayoutGroup;
                ProjectLayout project = null;
                if (layoutItem != null)
                {
                    project = layoutItem.LayoutFinder.Parent;
                }
                else if (layoutGroup != null)
                {
                    project = layoutGroup.LayoutFinder.Parent;
                }
                if (project != null)
                {
                    LayoutDesignWindow window = GetLayoutDesignWindow(project);
                    if (window != null)
                    {
                        window.Copy();
                    }
                }
                toolStripStatusLabel.Text = String.Empty;
                // Only the Edit menu is refreshed after Copy, since copying leaves the layout
                // itself unchanged.
                UpdateEditMenu();
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_LayoutItemPaste

        /// <summary>
        /// Pastes into the designer of the clicked item's layout. Unlike ProjectWindow_LayoutPaste,
        /// it does not open the designer when none is open, and in that case nothing happens.
        /// </summary>
        private void ProjectWindow_LayoutItemPaste(object sender, LayoutItemContextMenuClickPasteEventArgs e)
        {
            try
            {
                LayoutItem layoutItem = e.LayoutItem;
                LayoutGroup layoutGroup = e.LayoutGroup; 
                ProjectLayout project = null;
                if (layoutItem != null)
                {
                    project = layoutItem.LayoutFinder.Parent;
                }
                else if (layoutGroup != null)
                {
                    project = layoutGroup.LayoutFinder.Parent;
                }
                if (project != null)
                {
                    LayoutDesignWindow window = GetLayoutDesignWindow(project);
                    if (window != null)
                    {
                        window.SetFocus();
                        window.Paste();
                    }
                }
                // The File, Data and Tool menus are refreshed after the paste; the Edit menu is
                // not.
                toolStripStatusLabel.Text = String.Empty;
                UpdateFileMenu();
                UpdateDataMenu();
                UpdateToolMenu();
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_LayoutItemDelete

        /// <summary>
        /// Deletes the designer's current selection after giving that window focus.
        /// </summary>
        private void ProjectWindow_LayoutItemDelete(object sender, LayoutItemContextMenuClickDeleteEventArgs e)
        {
            try
            {
                LayoutItem layoutItem = e.LayoutItem;
                LayoutGroup layoutGroup = e.LayoutGroup;
                ProjectLayout project = null;
                if (layoutItem != null)
                {
                    project = layoutItem.LayoutFinder.Parent;
                }
                else if (layoutGroup != null)
                {
                    project = layoutGroup.LayoutFinder.Parent;
                }
                if (project != null)
                {
                    LayoutDesignWindow window = GetLayoutDesignWindow(project);
                    if (window != null)
                    {
                        window.SetFocus();
                        window.Delete();
                    }
                }
                toolStripStatusLabel.Text = String.Empty;
                // Delete refreshes the same four menus as Cut.
                UpdateFileMenu();
                UpdateEditMenu();
                UpdateDataMenu();
                UpdateToolMenu();
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_LayoutItemZorder

        /// <summary>
        /// Applies the z-order change carried in the event arguments to the designer's selected
        /// items, and not only to the clicked item or group.
        /// </summary>
        private void ProjectWindow_LayoutItemZorder(object sender, LayoutItemContextMenuClickZorderEventArgs e)
        {
            try
            {
                LayoutItem layoutItem = e.LayoutItem;
                LayoutGroup layoutGroup = e.LayoutGroup;
                LayoutDesignWindow.ZOrderChangeType zorder = e.ZOrder;
                ProjectLayout project = null;
                if (layoutItem != null)
                {
                    project = layoutItem.LayoutFinder.Parent;
                }
                else if (layoutGroup != null)
                {
                    project = layoutGroup.LayoutFinder.Parent;
                }
                if (project != null)
                {
                    LayoutDesignWindow window = GetLayoutDesignWindow(project);
                    if (window != null)
                    {
                        window.SetZorderSelectedItems(zorder);
                    }
                }
                // No menus are refreshed after a z-order change.
                toolStripStatusLabel.Text = String.Empty;
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_LayoutItemChangeObjectType

        /// <summary>
        /// Only e.LayoutItem is considered here, so a request for a group does nothing; this
        /// matches the context menu, which shows the object-type entries only for single items.
        /// </summary>
        private void ProjectWindow_LayoutItemChangeObjectType(object sender, LayoutItemContextMenuClickChangeObjectTypeEventArgs e)
        {
            try
            {
                LayoutItem layoutItem = e.LayoutItem;
                if (layoutItem != null)
                {
                    ProjectLayout project = layoutItem.LayoutFinder.Parent;
                    if (project != null)
                    {
                        LayoutDesignWindow window = GetLayoutDesignWindow(project);
                        if (window != null)
                        {
                            // ChangeObjectType takes no arguments and works on whatever the
                            // designer has selected.
                            window.ChangeObjectType();
                        }
                    }
                }
                toolStripStatusLabel.Text = String.Empty;
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ProjectWindow_LayoutItemGrouping

        /// <summary>
        /// Groups the designer's current selection; like the z-order handler it refreshes no menus
        /// afterwards.
        /// </summary>
        private void ProjectWindow_LayoutItemGrouping(object sender, LayoutItemContextMenuClickGroupingEventArgs e)
        {
            try
            {
                LayoutItem layoutItem = e.LayoutItem;
                LayoutGroup layoutGroup = e.LayoutGroup;
                ProjectLayout project = null;
                if (layoutItem != null)
                {
                    project = layoutItem.LayoutFinder.Parent;
                }
                else if (layoutGroup != null)
                {
                    project = layoutGroup.LayoutFinder.Parent;
                }
                if (project != null)
                {
                    LayoutDesignWindow window = GetLayoutDesignWindow(project);
                    if (window != null)
                    {
                        // Group is called without SetFocus, so it acts on the designer's selection
                        // as it stands.
                        window.Group();
                    }
                }
                toolStripStatusLabel.Text = String.Empty;
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #endregion
    }
}
