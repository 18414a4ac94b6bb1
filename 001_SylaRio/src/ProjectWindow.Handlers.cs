/*
 * Event handlers for the project window. They switch the item view, move through a category
 * hierarchy with three breadcrumb buttons, and reorder categories or step through internal items.
 * They also manage multi-selection of layout items and groups in the project tree, open objects,
 * prepare context menus and forward creation commands. Handlers that change what is shown usually
 * finish by calling UpdateView. Three flags pass state between handlers: mVisibleUpdateView defers
 * a refresh until the window becomes visible, and mCancelTreeNodeSelect and
 * mRunningTreeNodeMouseClick let the tree's click, BeforeSelect and Leave handlers cooperate. Most
 * handlers catch any exception, show its message in an error box titled with the ApplicationTitle
 * setting, and do not rethrow it, so one failed command never closes the window.
 */
namespace SylaRio
{
    using DalleTro.Elements;
    using DalleTro.Projects;
    using SylaRio.ProjectViews;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using WeifenLuo.WinFormsUI.Docking;

    public partial class ProjectWindow : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        #region VIEW

        /// <summary>
        /// Switches the list to the Graphic view through the ViewType setter. If the setter throws,
        /// the error box reports it and the click ends there.
        /// </summary>
        private void toolStripMenuItemGraphicView_Click(Object sender, EventArgs e)
        {
            try
            {
                ViewType = ProjectViewTypes.Graphic;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Same pattern as the Graphic menu item, but selects the ExChar view.
        /// </summary>
        private void toolStripMenuItemExCharView_Click(Object sender, EventArgs e)
        {
            try
            {
                ViewType = ProjectViewTypes.ExChar;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Same pattern as the Graphic menu item, but selects the Internal view.
        /// </summary>
        private void toolStripMenuItemInternalView_Click(Object sender, EventArgs e)
        {
            try
            {
                ViewType = ProjectViewTypes.Internal;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The move buttons are enabled from the new selection before listeners are told the
        /// selection changed, so both see the same selection.
        /// </summary>
        private void ProjectView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateCategoryMoveButtonEnabled();
                OnSelectedObjectsChanged();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Performs a refresh that was deferred through mVisibleUpdateView. The flag is cleared
        /// only after UpdateView returns. If UpdateView throws, the flag stays set and the next
        /// visibility change tries again. Once the flag is false, later visibility changes do not
        /// refresh.
        /// </summary>
        private void ProjectWindow_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.mVisibleUpdateView)
                {
                    this.UpdateView();
                    this.mVisibleUpdateView = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The largest breadcrumb step returns the list to the top level and selects the outermost
        /// entry on the path to the current category. Example: for category D with ancestors [A, B,
        /// C], the top level is shown with A selected. Without a current category, only the view is
        /// refreshed.
        /// </summary>
        private void toolStripButtonBreadcrumbLarge_Click(object sender, EventArgs e)
        {
            try
            {
                ProjectCategory parent = this.categoryListView.SelectedCategory;
                if (parent != null)
                {
                    // カテゴリを一段階上げて表示します
                    IList<object> selectedObjects = new List<object>();
                    // A null Ancestors list leaves selectedObjects empty, so the top level is
                    // shown with nothing selected.
                    IList<ProjectCategory> ancestors = parent.Ancestors;
                    if (ancestors != null)
                    {
                        // Index 0 is treated as the outermost ancestor. The middle and small
                        // buttons read indexes 1 and 2 in the same way.
                        if (ancestors.Count > 0)
                        {
                            selectedObjects.Add(ancestors[0]);
                        }
                        else if(ancestors.Count+1 > 0)
                        {
                            selectedObjects.Add(parent);
                        }
                    }
                    // A null SelectedCategory shows the top level. The selection is assigned after
                    // that switch.
                    this.categoryListView.SelectedCategory = null;
                    this.categoryListView.SelectedObjects = selectedObjects;
                }
                // This runs even when no category was selected, so the button always refreshes the
                // view.
                this.UpdateView();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Shows the contents of the outermost ancestor and selects the next entry toward the
        /// current category. Example: for D with ancestors [A, B, C], A is shown with B selected.
        /// For E with ancestors [A], A is shown with E itself selected.
        /// </summary>
        private void toolStripButtonBreadcrumbMiddle_Click(object sender, EventArgs e)
        {
            try
            {
                ProjectCategory parent = this.categoryListView.SelectedCategory;
                IList<ProjectCategory> ancestors = (parent == null) ? null : parent.Ancestors;
                // A top-level category, with zero ancestors, has nothing to go up to. The display
                // stays as it is and is only refreshed.
                if (ancestors != null && ancestors.Count > 0)
                {
                    // カテゴリを 2 階層分まで上げて表示します
                    IList<object> selectedObjects = new List<object>();
                    if (ancestors.Count > 1)
                    {
                        selectedObjects.Add(ancestors[1]);
                    }
                    else if (ancestors.Count+1 > 1)
                    {
                        selectedObjects.Add(parent);
                    }
                    this.categoryListView.SelectedCategory = ancestors[0];
                    this.categoryListView.SelectedObjects = selectedObjects;
                }
                this.UpdateView();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Shows the second ancestor level and selects the third. At least two ancestors are
        /// required. Example: for D with ancestors [A, B, C], B is shown with C selected. For F
        /// with ancestors [A, B], B is shown with F selected.
        /// </summary>
        private void toolStripButtonBreadcrumbSmall_Click(object sender, EventArgs e)
        {
            try
            {
                ProjectCategory parent = this.categoryListView.SelectedCategory;
                IList<ProjectCategory> ancestors = (parent == null) ? null : parent.Ancestors;
                if (ancestors != null && ancestors.Count > 1)
                {
                    // カテゴリを 3 階層分まで上げて表示します
                    IList<object> selectedObjects = new List<object>();
                    if (ancestors.Count > 2)
                    {
                        selectedObjects.Add(ancestors[2]);
                    }
                    else if (ancestors.Count+1 > 2)
                    {
                        selectedObjects.Add(parent);
                    }
                    this.categoryListView.SelectedCategory = ancestors[1];
                    this.categoryListView.SelectedObjects = selectedObjects;
                }
                this.UpdateView();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Opens a modal filter dialog for the current project, preloaded with the layout list's
        /// current category filter.
        /// </summary>
        private void toolStripButtonCategoryFilter_Click(object sender, EventArgs e)
        {
            try
            {
                CategoryFilterSettingsDialog dialog = new CategoryFilterSettingsDialog(this.mCurrentProject);
                dialog.Filter = this.layoutListView.CategoryFilter;
                DialogResult result = dialog.ShowDialog();
                // Only OK applies the edited filter and refreshes. Cancel or close leaves the old
                // filter and the view as they were.
                if (result == DialogResult.OK)
                {
                    this.layoutListView.CategoryFilter = dialog.Filter;
                    this.UpdateView();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Each path button carries its ProjectInternal in Tag. A tag that is null or of another
        /// type sets SelectedInternal to null. A sender that is not a ToolStripButton is ignored.
        /// This handler has no try/catch, so an exception from UpdateView is not reported here.
        /// </summary>
        private void toolStripButtonInternalRootPath_Click(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;
            if (button != null)
            {
                ProjectInternal parent = button.Tag as ProjectInternal;
                // The refresh runs only when the chosen item differs from the current
                // SelectedInternal, so clicking the button for the current level does nothing.
                if (this.internalListView.SelectedInternal != parent)
                {
                    this.internalListView.SelectedInternal = parent;
                    this.UpdateView();
                }
            }
        }

        #endregion

        #region CONTROL

        /// <summary>
        /// What this button does depends on which list is visible. In category mode it moves the
        /// selected categories up. In internal mode it moves the list up one level instead of
        /// reordering anything. When neither list is visible it only refreshes.
        /// </summary>
        private void toolStripButtonMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.categoryListView.Visible)
                {
                    List<ProjectCategory> categories = new List<ProjectCategory>();
                    // Only ProjectCategory entries are collected, so other selected objects are
                    // ignored. An empty list is still passed on to the project.
                    foreach (object selectedObject in this.SelectedObjects)
                    {
                        ProjectCategory category = selectedObject as ProjectCategory;
                        if (category != null)
                        {
                            categories.Add(category);
                        }
                    }
                    // Without a current project nothing is moved, but the view is still refreshed
                    // below.
                    if (this.mCurrentProject != null)
                    {
                        this.mCurrentProject.MoveUpCategories(categories);
                    }
                }
                else if (this.internalListView.Visible)
                {
                    // Going up means showing the parent of the item whose contents are displayed.
                    // When nothing is displayed, nothing changes.
                    ProjectInternal parent = this.internalListView.SelectedInternal;
                    if (parent != null)
                    {
                        this.internalListView.SelectedInternal = parent.Parent;
                    }
                }
                this.UpdateView();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Counterpart of the move-up handler. In category mode the selected categories move down.
        /// In internal mode the list moves down into the current object.
        /// </summary>
        private void toolStripButtonMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.categoryListView.Visible)
                {
                    List<ProjectCategory> categories = new List<ProjectCategory>();
                    foreach (object selectedObject in this.SelectedObjects)
                    {
                        ProjectCategory category = selectedObject as ProjectCategory;
                        if (category != null)
                        {
                            categories.Add(category);
                        }
                    }
                    // Without a current project nothing is moved, but the view is still refreshed.
                    if (this.mCurrentProject != null)
                    {
                        this.mCurrentProject.MoveDownCategories(categories);
                    }
                }
                else if (this.internalListView.Visible)
                {
                    // Moving down reads CurrentObject, not SelectedInternal, so the list goes into
                    // the item under the cursor. It does nothing when that object is not a
                    // ProjectInternal.
                    ProjectInternal parent = this.CurrentObject as ProjectInternal;
                    if (parent != null)
                    {
                        this.internalListView.SelectedInternal = parent;
                    }
                }
                this.UpdateView();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region PROJECT

        /// <summary>
        /// Handles left clicks on layout item and layout group nodes. Shift+click adds a node to
        /// the multi-selection or removes it, using owner-drawn text. A plain click on an item
        /// returns to normal drawing and selects that single item, unless the item belongs to a
        /// layout group. Other node types and other mouse buttons get no special handling here.
        /// </summary>
        private void projectTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Set before any work so that a Leave event raised during the click does not clear the
            // cancel flag. It is reset after the try/catch, so it is cleared even when the body
            // throws.
            this.mRunningTreeNodeMouseClick = true;
            try
            {
                // Each click starts with selection allowed. Only a removing Shift+click below sets
                // the cancel flag again.
                this.mCancelTreeNodeSelect = false;
                if ((e.Node.Tag is LayoutItem) && (e.Button == MouseButtons.Left))
                {
                    if (Control.ModifierKeys == Keys.Shift)
                    {
                        // Shift + Click は複数オブジェクトの選択。

                        // カスタム描画(OnDrawNode)
                        this.projectTreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;

                        // The node's ImageIndex decides whether the item is removed from or added
                        // to the multi-selection. For removal, the cancel flag is also set, so
                        // BeforeSelect stops the tree from making this node its selected node.
                        if (e.Node.ImageIndex == 30)
                        {
                            // 選択済みのアイテムの除外。
                            this.mCancelTreeNodeSelect = true;
                            this.OnSetMultiSelectLayoutItemRequest((e.Node.Tag as LayoutItem), false);
                        }
                        else
                        {
                            // 未選択のアイテムの追加。
                            this.OnSetMultiSelectLayoutItemRequest((e.Node.Tag as LayoutItem), true);
                        }
                    }
                    else
                    {
                        // 標準の表示に戻す
                        this.projectTreeView.DrawMode = TreeViewDrawMode.Normal;

                        // グループに含まれているかのチェック
                        LayoutItem item = e.Node.Tag as LayoutItem;
                        Boolean IsInGroup = false;
                        // Every group in the item's LayoutFinder is checked, with no early exit.
                        // The result only records whether any group contains the item.
                        if (item.LayoutFinder.Groups.Count > 0)
                        {
                            foreach (LayoutGroup group in item.LayoutFinder.Groups)
                            {
                                if (group.Contains(item))
                                {
                                    IsInGroup = true;
                                }
                            }
                        }
                        // An item that belongs to a group is left out of single selection here. A
                        // plain click on it changes no selection in this handler.
                        if (IsInGroup == false)
                        {
                            // When the clicked node is already the tree's selected node,
                            // SelectedObjects is not reassigned. The change notification is raised
                            // directly so listeners still react to the click.
                            if(this.projectTreeView.SelectedNode == e.Node)
                            {
                                this.OnSelectedObjectsChanged();
                            }
                            else
                            {
                                // A one-element list replaces the whole selection, which discards
                                // any earlier multi-selection.
                                IList<object> lst = new List<object>();
                                lst.Add(e.Node.Tag);
                                this.SelectedObjects = lst;
                            }
                        }
                    }
                }
                else if ((e.Node.Tag is LayoutGroup) && (e.Button == MouseButtons.Left) && (Control.ModifierKeys == Keys.Shift))
                {
                    // Shift + Click は複数オブジェクトの選択。

                    // カスタム描画(OnDrawNode)
                    this.projectTreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;

                    // Same add-or-remove rule as for layout items, with the same cancel flag, but
                    // through the group request. A plain click on a group node is not handled
                    // here.
                    if (e.Node.ImageIndex == 30)
                    {
                        // 選択済みのアイテムの除外。
                        this.mCancelTreeNodeSelect = true;
                        this.OnSetMultiSelectLayoutGroupRequest((e.Node.Tag as LayoutGroup), false);
                    }
                    else
                    {
                        // 未選択のアイテムの追加。
                        this.OnSetMultiSelectLayoutGroupRequest((e.Node.Tag as LayoutGroup), true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after the catch block, so the running flag never stays set after an exception.
            this.mRunningTreeNodeMouseClick = false;
        }
        /// <summary>
        /// Opens CurrentObject rather than e.Node. The double-clicked node's object is used only if
        /// it is already current. With no current object, nothing opens.
        /// </summary>
        private void projectTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                object obj = this.CurrentObject;
                if (obj != null)
                {
                    this.OnOpenObjectRequest(obj);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Only layout item and layout group nodes can be blocked. For them, a removing Shift+click
        /// sets mCancelTreeNodeSelect. Other node types can always be selected.
        /// </summary>
        private void projectTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if ((e.Node.Tag is LayoutItem) || (e.Node.Tag is LayoutGroup))
            {
                e.Cancel = this.mCancelTreeNodeSelect;
            }
        }

        private void projectTreeView_Leave(object sender, EventArgs e)
        {
            // どこか別のコントロールにフォーカスが移った時。
            // どこか別のコントロールにフォーカスが移ろうとしている時。ではないので BeforeSelect と整合性があまりよくない。
            if (this.mRunningTreeNodeMouseClick == false)
            {
                this.mCancelTreeNodeSelect = false;
            }
        }

        #endregion PROJECT

        #region LIST

        /// <summary>
        /// Opens the current list object. In breadcrumb mode an opened category also becomes the
        /// displayed level, but only within the project's depth limit.
        /// </summary>
        private void ListView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                object obj = this.CurrentObject;
                if (obj != null)
                {
                    // Open
                    this.OnOpenObjectRequest(obj);

                    // Breadcrumb モードでカテゴリを開く場合は、表示パスを掘り下げる
                    ProjectCategory category = obj as ProjectCategory;
                    if ((category != null) && this.categoryListView.Visible)
                    {
                        // The category's ancestor count must be below CategoryRecursiveCount.
                        // Example: with a limit of 3, a category with 2 ancestors is drilled into
                        // (2 < 3), and one with 3 ancestors is opened without changing the
                        // display. Without a project or an ancestor list, the display is not
                        // changed.
                        bool isValidCategory = (category.Ancestors != null) && (this.mCurrentProject != null) && (category.Ancestors.Count < this.mCurrentProject.CategoryRecursiveCount);
                        if (isValidCategory)
                        {
                            this.categoryListView.SelectedCategory = category;
                            this.UpdateView();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion LIST

        #region CONTEXT MENU

        /// <summary>
        /// Each Opening handler rebuilds its menu's items from the current state just before the
        /// menu appears. If the update throws, the error is shown and e.Cancel is left as it was,
        /// so the menu still opens.
        /// </summary>
        private void contextMenuStripProject_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UpdateProjectContextMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripCategoryFolder_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UpdateCategoryFolderContextMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripCategory_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UpdateCategoryContextMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// The folder menu update returns false when the current object does not suit this menu.
        /// The menu is then cancelled and does not appear. The other folder handlers that test a
        /// bool use the same rule.
        /// </summary>
        private void contextMenuStripPresetLayoutFolder_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                bool IsValidObject = this.UpdatePresetLayoutFolderContextMenu();
                if (IsValidObject == false)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripPresetLayout_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UpdatePresetLayoutContextMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripTemplateFolder_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                bool IsValidObject = this.UpdateTemplateFolderContextMenu();
                if (IsValidObject == false)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripTemplate_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UpdateTemplateContextMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripPresetFolder_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                bool IsValidObject = this.UpdatePresetFolderContextMenu();
                if (IsValidObject == false)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripPreset_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UpdatePresetContextMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// The group folder and layout folder updates return no result, so these menus are never
        /// cancelled here.
        /// </summary>
        private void contextMenuStripGroupFolder_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UpdateGroupFolderContextMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripLayoutFolder_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UpdateLayoutFolderContextMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripTemplateGroup_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UpdateTemplateLayoutGroupContextMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripLayoutGroup_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UpdateLayoutGroupContextMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripLayout_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UpdateLayoutContextMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Item and group are tested in that order against the same CurrentObject. Both are passed
        /// to one request method, and the menu is cancelled when the object is neither.
        /// </summary>
        private void contextMenuStripLayoutItem_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                LayoutItem item = this.CurrentObject as LayoutItem;
                LayoutGroup group = this.CurrentObject as LayoutGroup;
                if (item != null)
                {
                    // The event arguments are forwarded, so the request handler can also fill or
                    // cancel the menu.
                    this.OnSetLayoutItemContextMenuRequest(item, e);
                }
                else if (group != null)
                {
                    this.OnSetLayoutItemContextMenuRequest(group, e);
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripTableFolder_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                bool IsValidObject = this.UpdateTableFolderContextMenu();
                if (IsValidObject == false)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripTable_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UpdateTableContextMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripGraphicFolder_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                bool IsValidObject = this.UpdateGraphicFolderContextMenu();
                if (IsValidObject == false)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripGraphic_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UpdateGraphicContextMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripExCharFolder_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                bool IsValidObject = this.UpdateExCharFolderContextMenu();
                if (IsValidObject == false)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripExChar_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UpdateExCharContextMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripInternalFolder_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                bool IsValidObject = this.UpdateInternalFolderContextMenu();
                if (IsValidObject == false)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contextMenuStripInternal_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UpdateInternalContextMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// The creation commands below forward to request methods and differ only in the context
        /// they pass. Failures are reported through the error box.
        /// </summary>
        private void AddNewPresetLayout_Click(object sender, EventArgs e)
        {
            try
            {
                this.OnCreatePresetLayoutRequest();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void AddNewCategory_Click(object sender, EventArgs e)
        {
            try
            {
                // The new category's parent is the category currently shown in the breadcrumb
                // list. At the top level this is null.
                this.OnCreateCategoryRequest(this.categoryListView.SelectedCategory);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void AddNewGroup_Click(object sender, EventArgs e)
        {
            try
            {
                this.OnCreateGroupRequest();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void AddNewTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                this.OnCreateTemplateLayoutRequest();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void AddNewPresetData_Click(object sender, EventArgs e)
        {
            try
            {
                // The as-cast passes null when the current object is not a ProjectTemplate. The
                // request method is called in either case.
                this.OnCreatePresetDataRequest(this.CurrentObject as ProjectTemplate);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void AddNewLayout_Click(object sender, EventArgs e)
        {
            try
            {
                // A null parent is passed to request a layout outside any group. GroupAddNewLayout
                // below passes the current group instead.
                this.OnCreateLayoutRequest(null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void GroupAddNewLayout_Click(object sender, EventArgs e)
        {
            try
            {
                // Creates a layout under the current group. Nothing happens when the current
                // object is not a ProjectGroup.
                ProjectGroup parent = this.CurrentObject as ProjectGroup;
                if (parent != null)
                {
                    this.OnCreateLayoutRequest(parent);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void AddNewTable_Click(object sender, EventArgs e)
        {
            try
            {
                this.OnCreateTableRequest();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void AddNewGraphicTable_Click(object sender, EventArgs e)
        {
            try
            {
                this.OnCreateGraphicTableRequest();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void AddNewGraphic_Click(object sender, EventArgs e)
        {
            try
            {
                this.OnCreateGraphicRequest();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void AddNewExChar_Click(object sender, EventArgs e)
        {
            try
            {
                this.OnCreateExCharRequest();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void AddNewInternal_Click(object sender, EventArgs e)
        {
            try
            {
                this.OnCreateInternalRequest();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Like the list double-click, but without the depth check. An opened category always
        /// becomes the displayed breadcrumb level while the category list is visible.
        /// </summary>
        private void Open_Click(object sender, EventArgs e)
        {
            try
            {
                object obj = this.CurrentObject;
                if (obj != null)
                {
                    // Open
                    this.OnOpenObjectRequest(obj);

                    // Breadcrumb モードでカテゴリを開く場合は、そのカテゴリを表示する
                    ProjectCategory category = obj as ProjectCategory;
                    if ((category != null) && this.categoryListView.Visible)
                    {
                        this.categoryListView.SelectedCategory = category;
                        this.UpdateView();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
    }
}
