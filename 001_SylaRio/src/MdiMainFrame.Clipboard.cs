namespace SylaRio
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO.Compression;
    using System.Windows.Forms;
    using DalleTro;
    using DalleTro.ClipboardData;
    using DalleTro.Elements;
    using DalleTro.Finder;
    using DalleTro.Projects;
    using SylaRio.Events;
    using SylaRio.Language;
    using SylaRio.Properties;
    using WeifenLuo.WinFormsUI.Docking;
    using WinForms = System.Windows.Forms;

    /// <summary>
    /// MDI親フォームクラス
    /// </summary>
    public partial class MdiMainFrame : WinForms.Form, DalleTro.IProgress
    {
        /// <summary>
        /// LayoutItem UnGroupingイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">LayoutItem UnGroupingイベント情報</param>
        private void ProjectWindow_LayoutItemUnGrouping(object sender, LayoutItemContextMenuClickUnGroupingEventArgs e)
        {
            // Exceptions from the lookup or from Ungroup are shown to the user rather than
            // propagated to the project window that raised the event.
            try
            {
                // プロジェクトレイアウト取得
                LayoutItem layoutItem = e.LayoutItem;
                // The event may carry a LayoutItem, a LayoutGroup, both or neither; either one is
                // enough to reach the owning layout.
                LayoutGroup layoutGroup = e.LayoutGroup;

                ProjectLayout targetProjectLayout = null;                
                // The item is tested first, so when both are set the group is ignored and only the
                // item's LayoutFinder is used.
                if (layoutItem != null)
                {
                    targetProjectLayout = layoutItem.LayoutFinder.Parent;
                }
                else if (layoutGroup != null)
                {
                    targetProjectLayout = layoutGroup.LayoutFinder.Parent;
                }

                // With neither item nor group, or with a null Parent, no command is sent and the
                // handler only clears the status text.
                if (targetProjectLayout != null)
                {
                    // A null design window for this layout skips the command silently, without any
                    // message.
                    LayoutDesignWindow layoutDesignWindow = GetLayoutDesignWindow(targetProjectLayout);
                    if (layoutDesignWindow != null)
                    {
                        // Ungroup takes no argument: the event's item or group is used only to
                        // find the window and is not passed on to it.
                        layoutDesignWindow.Ungroup();
                    }
                }

                // Reached only when nothing threw; on an exception the catch runs instead and the
                // previous status text stays.
                toolStripStatusLabel.Text = string.Empty;

            }
            catch (InvalidOperationException ex)
            {
                // InvalidOperationException is caught before the general Exception so that it gets
                // a warning icon, while every other failure gets an error icon.
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Error);
            }
            
        }

        /// <summary>
        /// LayoutItem ReGroupingイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">LayoutItem ReGroupingイベント情報</param>
        private void ProjectWindow_LayoutItemReGrouping(object sender, LayoutItemContextMenuClickReGroupingEventArgs e)
        {
            // Same flow as the ungroup handler, ending in Regroup instead of Ungroup, with the
            // same two-level warning and error reporting.
            try
            {
                // プロジェクトレイアウト取得
                LayoutItem layoutItem = e.LayoutItem;
                LayoutGroup layoutGroup = e.LayoutGroup;

                // Stays null when the event carries neither an item nor a group, which skips the
                // command below.
                ProjectLayout targetProjectLayout = null;                
                // As in ungrouping, a non-null item wins over the group when both are present.
                if (layoutItem != null)
                {
                    targetProjectLayout = layoutItem.LayoutFinder.Parent;
                }
                else if (layoutGroup != null)
                {
                    targetProjectLayout = layoutGroup.LayoutFinder.Parent;
                }

                if (targetProjectLayout != null)
                {
                    LayoutDesignWindow layoutDesignWindow = GetLayoutDesignWindow(targetProjectLayout);
                    if (layoutDesignWindow != null)
                    {
                        // Regroup receives no argument, so the event objects only select which
                        // design window receives the call.
                        layoutDesignWindow.Regroup();
                    }
                }

                // Cleared only after a successful run; the catch blocks leave the status text
                // unchanged.
                toolStripStatusLabel.Text = string.Empty;

            }
            catch (InvalidOperationException ex)
            {
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// LayoutItem CombineCellイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">LayoutItem CombineCellイベント情報</param>
        private void ProjectWindow_LayoutItemCombineCell(object sender, LayoutItemContextMenuClickCombineCellEventArgs e)
        {
            // Combining cells works only from a LayoutItem; unlike ungroup and regroup, this
            // handler never reads a LayoutGroup from the event.
            try
            {
                // プロジェクトレイアウト取得
                LayoutItem layoutItem = e.LayoutItem;
                
                // A null item means no layout can be found, so the handler only clears the status
                // text.
                if (layoutItem != null)
                {
                    ProjectLayout targetProjectLayout = layoutItem.LayoutFinder.Parent;
                    if (targetProjectLayout != null)
                    {
                        LayoutDesignWindow layoutDesignWindow = GetLayoutDesignWindow(targetProjectLayout);
                        if (layoutDesignWindow != null)
                        {
                            // CombineCell is shared with the split handler: true here requests
                            // combining, and the split handler passes false.
                            layoutDesignWindow.CombineCell(true);
                        }
                    }
                }
                
                // Reached only on success, since any exception skips straight to a catch.
                toolStripStatusLabel.Text = string.Empty;

            }
            catch (InvalidOperationException ex)
            {
                // Warning for InvalidOperationException, error for anything else, which is the
                // same split as in the grouping handlers.
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// LayoutItem SplitCellイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">LayoutItem SplitCellイベント情報</param>
        private void ProjectWindow_LayoutItemSplitCell(object sender, LayoutItemContextMenuClickSplitCellEventArgs e)
        {
            // Splitting follows the combine handler step for step; only the flag passed to
            // CombineCell differs.
            try
            {
                // プロジェクトレイアウト取得
                LayoutItem layoutItem = e.LayoutItem;
                
                if (layoutItem != null)
                {
                    ProjectLayout targetProjectLayout = layoutItem.LayoutFinder.Parent;
                    if (targetProjectLayout != null)
                    {
                        LayoutDesignWindow layoutDesignWindow = GetLayoutDesignWindow(targetProjectLayout);
                        if (layoutDesignWindow != null)
                        {
                            // false selects the split direction of CombineCell; passing true here
                            // would merge cells instead.
                            layoutDesignWindow.CombineCell(false);
                        }
                    }
                }
                
                // Cleared only after the call returns without an exception.
                toolStripStatusLabel.Text = string.Empty;

            }
            catch (InvalidOperationException ex)
            {
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// LayoutItem EqualizeRowHeightイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">LayoutItem EqualizeRowHeightイベント情報</param>
        private void ProjectWindow_LayoutItemEqualizeRowHeight(object sender, LayoutItemContextMenuClickEqualizeRowHeightEventArgs e)
        {
            // Item-only lookup as in the combine and split handlers; a group in the event is not
            // consulted.
            try
            {
                // プロジェクトレイアウト取得
                LayoutItem layoutItem = e.LayoutItem;
                
                if (layoutItem != null)
                {
                    ProjectLayout targetProjectLayout = layoutItem.LayoutFinder.Parent;
                    if (targetProjectLayout != null)
                    {
                        LayoutDesignWindow layoutDesignWindow = GetLayoutDesignWindow(targetProjectLayout);
                        if (layoutDesignWindow != null)
                        {
                            // EqualizeRowHeight takes no argument, so the item only determines
                            // which design window is addressed.
                            layoutDesignWindow.EqualizeRowHeight();
                        }
                    }
                }
                
                toolStripStatusLabel.Text = string.Empty;

            }
            catch (InvalidOperationException ex)
            {
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// LayoutItem EqualizeColumnWidthイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">LayoutItem EqualizeColumnWidthイベント情報</param>
        private void ProjectWindow_LayoutItemEqualizeColumnWidth(object sender, LayoutItemContextMenuClickEqualizeColumnWidthEventArgs e)
        {
            // Identical to the row-height handler except that it calls EqualizeColumnWidth.
            try
            {
                // プロジェクトレイアウト取得
                LayoutItem layoutItem = e.LayoutItem;
                
                if (layoutItem != null)
                {
                    ProjectLayout targetProjectLayout = layoutItem.LayoutFinder.Parent;
                    if (targetProjectLayout != null)
                    {
                        LayoutDesignWindow layoutDesignWindow = GetLayoutDesignWindow(targetProjectLayout);
                        if (layoutDesignWindow != null)
                        {
                            // The column counterpart of EqualizeRowHeight, reached through the
                            // same item, layout and window lookup chain.
                            layoutDesignWindow.EqualizeColumnWidth();
                        }
                    }
                }
                
                toolStripStatusLabel.Text = string.Empty;

            }
            catch (InvalidOperationException ex)
            {
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// プロジェクトウィンドウカットリクエストのイベント処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">カット対象イベント情報</param>
        private void ProjectWindow_CutRequest(object sender, CutObjectEventArgs e)
        {
            // A single try with a general catch covers every branch, so a failure in any Copy or
            // Delete call becomes an error box instead of escaping the event.
            try
            {
                // The wait cursor is reset in finally, which also runs on each of the early
                // returns below.
                Cursor.Current = Cursors.WaitCursor;
                this.toolStripStatusLabel.Text = string.Empty;

                Project project = this.ActiveProject;
                // Cut does nothing without an active project; the copy handler has no such check.
                if (project == null)
                {
                    // Early returns skip the menu updates at the end, which is harmless because
                    // nothing changed.
                    return;
                }

                IList<object> cutObjects = e.CutObjects;
                if (cutObjects == null)
                {
                    return;
                }
                // An empty selection returns here, so indexing the first element below cannot go
                // out of range.
                if (cutObjects.Count <= 0)
                {
                    return;
                }
                
                // The first object alone decides which kind is cut; objects of any other type are
                // dropped by the as-cast filter. For example, a selection of a ProjectTable
                // followed by a ProjectGraphic cuts only the table.
                object top = cutObjects[0];
                // Branch order matters: the preset-layout and template tests come before the plain
                // layout test, so those kinds are handled by their own Copy and Delete pairs.
                if (top is ProjectCategory)
                {
                    List<ProjectCategory> categories = new List<ProjectCategory>();
                    foreach (object cutObject in cutObjects)
                    {
                        ProjectCategory category = cutObject as ProjectCategory;
                        if (category != null)
                        {
                            categories.Add(category);
                        }
                    }

                    // A cut is a copy followed by a delete. If copying throws, the delete never
                    // runs and nothing is removed from the project.
                    IList<ProjectCategory> copyCategories = this.CopyCategories(categories);
                    // The list returned by CopyCategories is what gets deleted, not the original
                    // selection, so only items that the copy step returned are removed.
                    this.DeleteCategories(copyCategories, false);
                }
                else if (top is ProjectGroup)
                {
                    List<ProjectGroup> groups = new List<ProjectGroup>();
                    foreach (object cutObject in cutObjects)
                    {
                        ProjectGroup group = cutObject as ProjectGroup;
                        if (group != null)
                        {
                            groups.Add(group);
                        }
                    }

                    IList<ProjectGroup> copyGroups = this.CopyGroups(groups);
                    // Same copy-then-delete order as categories, using the list returned by
                    // CopyGroups.
                    this.DeleteGroups(copyGroups, false);
                }
                else if (top is ProjectPresetLayout)
                {
                    List<ProjectPresetLayout> presetLayouts = new List<ProjectPresetLayout>();
                    foreach (object cutObject in cutObjects)
                    {
                        ProjectPresetLayout presetLayout = cutObject as ProjectPresetLayout;
                        if (presetLayout != null)
                        {
                            presetLayouts.Add(presetLayout);
                        }
                    }

                    IList<ProjectPresetLayout> copyPresetLayouts = this.CopyPresetLayouts(presetLayouts);
                    // Deletes only what CopyPresetLayouts returned.
                    this.DeletePresetLayouts(copyPresetLayouts, false);
                }
                else if (top is ProjectTemplate)
                {
                    List<ProjectTemplate> templates = new List<ProjectTemplate>();
                    foreach (object cutObject in cutObjects)
                    {
                        ProjectTemplate template = cutObject as ProjectTemplate;
                        if (template != null)
                        {
                            templates.Add(template);
                        }
                    }
                    
                    IList<ProjectTemplate> copyTemplates = this.CopyTemplates(templates);
                    // Deletes only what CopyTemplates returned.
                    this.DeleteTemplates(copyTemplates, false);
                }
                else if (top is ProjectLayout)
                {
                    List<ProjectLayout> layouts = new List<ProjectLayout>();
                    foreach (object cutObject in cutObjects)
                    {
                        ProjectLayout layout = cutObject as ProjectLayout;
                        // Templates and preset layouts are excluded even when they appear after a
                        // plain layout, so a mixed selection led by a layout never removes them
                        // here.
                        if (layout != null && !(layout is ProjectTemplate) && !(layout is ProjectPresetLayout))
                        {
                            layouts.Add(layout);
                        }
                    }

                    IList<ProjectLayout> copyLayouts = this.CopyLayouts(layouts);
                    // Deletes the list returned by CopyLayouts, with the same false argument
                    // passed to every Delete call in this handler.
                    this.DeleteLayouts(copyLayouts, false);
                }
                else if (top is ProjectTable)
                {
                    List<ProjectTable> tables = new List<ProjectTable>();
                    foreach (object cutObject in cutObjects)
                    {
                        ProjectTable table = cutObject as ProjectTable;
                        if (table != null)
                        {
                            tables.Add(table);
                        }
                    }

                    IList<ProjectTable> copyTables = this.CopyTables(tables);
                    // Deletes only what CopyTables returned.
                    this.DeleteTables(copyTables, false);
                }
                else if (top is ProjectGraphic)
                {
                    List<ProjectGraphic> graphics = new List<ProjectGraphic>();
                    foreach (object cutObject in cutObjects)
                    {
                        ProjectGraphic graphic = cutObject as ProjectGraphic;
                        if (graphic != null)
                        {
                            graphics.Add(graphic);
                        }
                    }

                    IList<ProjectGraphic> copyGraphics = this.CopyGraphics(graphics);
                    // Deletes only what CopyGraphics returned.
                    this.DeleteGraphics(copyGraphics, false);
                }
                else if (top is ProjectExChar)
                {
                    List<ProjectExChar> exChars = new List<ProjectExChar>();
                    foreach (object cutObject in cutObjects)
                    {
                        ProjectExChar exChar = cutObject as ProjectExChar;
                        if (exChar != null)
                        {
                            exChars.Add(exChar);
                        }
                    }

                    IList<ProjectExChar> copyExChars = this.CopyExChars(exChars);
                    // Deletes only what CopyExChars returned.
                    this.DeleteExChars(copyExChars, false);
                }
                else if (top is ProjectInternal)
                {
                    List<ProjectInternal> projectInternals = new List<ProjectInternal>();
                    foreach (object cutObject in cutObjects)
                    {
                        ProjectInternal internalData = cutObject as ProjectInternal;
                        if (internalData != null)
                        {
                            projectInternals.Add(internalData);
                        }
                    }
                    // Internal items use a dedicated CutInternals call instead of the
                    // copy-then-delete pair used by every other kind.
                    this.CutInternals(projectInternals);
                }

                // Cut changes project contents, so four menus are refreshed; copy refreshes only
                // the edit menu. A first object of an unmatched type still reaches these updates
                // without cutting anything.
                this.UpdateFileMenu();
                this.UpdateEditMenu();
                this.UpdateDataMenu();
                this.UpdateToolMenu();
            }
            catch (Exception ex)
            {
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// プロジェクトウィンドウコピーリクエストのイベント処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">コピー対象イベント情報</param>
        private void ProjectWindow_CopyRequest(object sender, CopyObjectEventArgs e)
        {
            // Copy leaves the project unchanged, so the handler only gathers the selection and
            // calls a Copy method.
            try
            {
                // Reset in finally on every exit path, including the two early returns.
                Cursor.Current = Cursors.WaitCursor;

                this.toolStripStatusLabel.Text = string.Empty;

                // A null or empty selection returns before the first element is read.
                IList<object> copyObjects = e.CopyObjects;
                if (copyObjects == null)
                {
                    return;
                }
                if (copyObjects.Count <= 0)
                {
                    return;
                }

                // As in cut, the first object picks the kind and the as-cast filter drops objects
                // of other types.
                object top = copyObjects[0];
                if (top is ProjectCategory)
                {
                    List<ProjectCategory> projectCategories = new List<ProjectCategory>();
                    foreach (object copyObject in copyObjects)
                    {
                        ProjectCategory category = copyObject as ProjectCategory;
                        if (category != null)
                        {
                            projectCategories.Add(category);
                        }
                    }
                    // The list returned by CopyCategories is discarded here; only cut uses it.
                    this.CopyCategories(projectCategories);
                }
                else if (top is ProjectGroup)
                {
                    List<ProjectGroup> projectGroups = new List<ProjectGroup>();
                    foreach (object copyObject in copyObjects)
                    {
                        ProjectGroup group = copyObject as ProjectGroup;
                        if (group != null)
                        {
                            projectGroups.Add(group);
                        }
                    }
                    this.CopyGroups(projectGroups);
                }
                else if (top is ProjectPresetLayout)
                {
                    // The preset-layout test precedes the template and layout tests, so a preset
                    // layout at the head of the selection is copied through CopyPresetLayouts.
                    List<ProjectPresetLayout> projectPrestLayouts = new List<ProjectPresetLayout>();
                    foreach (object copyObject in copyObjects)
                    {
                        ProjectPresetLayout presetLayout = copyObject as ProjectPresetLayout;
                        if (presetLayout != null)
                        {
                            projectPrestLayouts.Add(presetLayout);
                        }
                    }
                    this.CopyPresetLayouts(projectPrestLayouts);
                }
                else if (top is ProjectTemplate)
                {
                    List<ProjectTemplate> projectTemplates = new List<ProjectTemplate>();
                    foreach (object copyObject in copyObjects)
                    {
                        ProjectTemplate template = copyObject as ProjectTemplate;
                        if (template != null)
                        {
                            projectTemplates.Add(template);
                        }
                    }
                    this.CopyTemplates(projectTemplates);
                }
                else if (top is ProjectLayout)
                {
                    List<ProjectLayout> projectLayouts = new List<ProjectLayout>();
                    foreach (object copyObject in copyObjects)
                    {
                        ProjectLayout layout = copyObject as ProjectLayout;
                        // Same exclusion as in cut, so a layout-led copy never includes templates
                        // or preset layouts.
                        if (layout != null && !(layout is ProjectTemplate) && !(layout is ProjectPresetLayout))
                        {
                            projectLayouts.Add(layout);
                        }
                    }
                    this.CopyLayouts(projectLayouts);
                }
                else if (top is ProjectTable)
                {
                    List<ProjectTable> projectTables = new List<ProjectTable>();
                    foreach (object copyObject in copyObjects)
                    {
                        ProjectTable table = copyObject as ProjectTable;
                        if (table != null)
                        {
                            projectTables.Add(table);
                        }
                    }
                    this.CopyTables(projectTables);
                }
                else if (top is ProjectGraphic)
                {
                    List<ProjectGraphic> projectGraphics = new List<ProjectGraphic>();
                    foreach (object copyObject in copyObjects)
                    {
                        ProjectGraphic graphic = copyObject as ProjectGraphic;
                        if (graphic != null)
                        {
                            projectGraphics.Add(graphic);
                        }
                    }
                    this.CopyGraphics(projectGraphics);
                }
                else if (top is ProjectExChar)
                {
                    List<ProjectExChar> projectExChars = new List<ProjectExChar>();
                    foreach (object copyObject in copyObjects)
                    {
                        ProjectExChar exChar = copyObject as ProjectExChar;
                        if (exChar != null)
                        {
                            projectExChars.Add(exChar);
                        }
                    }
                    this.CopyExChars(projectExChars);
                }
                else if (top is ProjectInternal)
                {
                    List<ProjectInternal> projectInternals = new List<ProjectInternal>();
                    foreach (object copyObject in copyObjects)
                    {
                        ProjectInternal internalData = copyObject as ProjectInternal;
                        if (internalData != null)
                        {
                            projectInternals.Add(internalData);
                        }
                    }
                    // Internals are copied by CopyInternals, which pairs with the dedicated
                    // CutInternals used by the cut handler.
                    this.CopyInternals(projectInternals);
                }

                // Only the edit menu is refreshed, since copying changes no project contents.
                this.UpdateEditMenu();
            }
            catch (Exception ex)
            {
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// プロジェクトウィンドウペーストリクエストのイベント処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ペースト対象イベント情報</param>
        private void ProjectWindow_PasteRequest(object sender, PasteObjectEventArgs e)
        {
            // Each data type gets its own branch, and every branch leaves messageCollection set,
            // so it is always assigned before it is read after the branches.
            try
            {
                // Reset in finally, including when the data is null and the method returns early.
                Cursor.Current = Cursors.WaitCursor;
                
                toolStripStatusLabel.Text = string.Empty;

                ProjectItemData projectItemData = e.ProjectItemData;
                // With no clipboard data nothing is pasted and no menu is updated.
                if (projectItemData == null)
                {
                    return;
                }
                
                // Definite assignment requires every branch below to set this; the graphic,
                // extra-character and internal branches set it to null, so they never show the
                // message dialog.
                OperationMessageCollection messageCollection;
                // This list comes from the event, and the handler appends to it. It must therefore
                // be non-null whenever the data yields items, or the Add call throws and the
                // general catch reports it.
                IList<object> pastedObjects = e.PastedObjects;
                
                // Type tests run in this order and the first match wins, so the preset-layout and
                // template data checks come before the layout data check.
                if (projectItemData is ProjectCategoryData)
                {
                    ProjectCategoryData projectCategoryData = (ProjectCategoryData)projectItemData;
                    // A fresh ProjectItemFinder on the active project is built in each branch and
                    // is used by the data object to produce the items.
                    ProjectItemFinder projectItemFinder = new ProjectItemFinder(this.ActiveProject);
                    ProjectCategory[] pasteCategories = projectCategoryData.GetCategories(projectItemFinder);
                    // A null array from the data object pastes nothing and produces no messages,
                    // but the menus are still refreshed.
                    if (pasteCategories == null)
                    {
                        messageCollection = null;
                    }
                    else
                    {
                        // The selected tree object becomes the paste target only if it is a
                        // ProjectCategory; any other selection is turned into null by the as-cast.
                        messageCollection = this.PasteCategories(pasteCategories, e.SelectedObject as ProjectCategory);
                        foreach (ProjectCategory pastedCategory in pasteCategories)
                        {
                            // The same array instances passed to PasteCategories are reported back
                            // through PastedObjects, after the paste has run.
                            pastedObjects.Add(pastedCategory);
                        }
                    }
                }
                else if (projectItemData is ProjectGroupData)
                {
                    ProjectGroupData projectGroupData = (ProjectGroupData)projectItemData;
                    ProjectItemFinder projectItemFinder = new ProjectItemFinder(this.ActiveProject);
                    ProjectGroup[] pasteGroups = projectGroupData.GetGroups(projectItemFinder);
                    if (pasteGroups == null)
                    {
                        messageCollection = null;
                    }
                    else
                    {
                        // Groups are pasted without a target argument, unlike categories, layouts
                        // and internals.
                        messageCollection = this.PasteGroups(pasteGroups);
                        foreach (ProjectGroup pastedGroup in pasteGroups)
                        {
                            pastedObjects.Add(pastedGroup);
                        }
                    }
                }
                else if (projectItemData is ProjectPresetLayoutData)
                {
                    ProjectPresetLayoutData projectPresetLayoutData = (ProjectPresetLayoutData)projectItemData;
                    ProjectItemFinder projectItemFinder = new ProjectItemFinder(this.ActiveProject);
                    ProjectPresetLayout[] pastePresetLayouts = projectPresetLayoutData.GetPresetLayouts(projectItemFinder);
                    if (pastePresetLayouts == null)
                    {
                        messageCollection = null;
                    }
                    else
                    {
                        // The returned messages, if any, are shown in the grid dialog after all
                        // branches.
                        messageCollection = this.PastePresetLayouts(pastePresetLayouts);
                        foreach (ProjectPresetLayout pastedPresetLayout in pastePresetLayouts)
                        {
                            pastedObjects.Add(pastedPresetLayout);
                        }
                    }
                }
                else if (projectItemData is ProjectTemplateData)
                {
                    ProjectTemplateData projectTemplateData = (ProjectTemplateData)projectItemData;
                    ProjectItemFinder projectItemFinder = new ProjectItemFinder(this.ActiveProject);
                    ProjectTemplate[] pasteTemplates = projectTemplateData.GetTemplates(projectItemFinder);
                    if (pasteTemplates == null)
                    {
                        messageCollection = null;
                    }
                    else
                    {
                        // Same pattern as preset layouts: paste, keep the messages, then report
                        // each template.
                        messageCollection = this.PasteTemplates(pasteTemplates);
                        foreach (ProjectTemplate pastedTemplate in pasteTemplates)
                        {
                            pastedObjects.Add(pastedTemplate);
                        }
                    }
                }
                else if (projectItemData is ProjectLayoutData)
                {
                    ProjectLayoutData projectLayoutData = (ProjectLayoutData)projectItemData;
                    ProjectItemFinder projectItemFinder = new ProjectItemFinder(this.ActiveProject);
                    ProjectLayout[] pasteLayout = projectLayoutData.GetLayouts(projectItemFinder);
                    if (pasteLayout == null)
                    {
                        messageCollection = null;
                    }
                    else
                    {
                        // Layouts are pasted under the selected object only when it is a
                        // ProjectGroup; otherwise null is passed.
                        messageCollection = this.PasteLayouts(pasteLayout, e.SelectedObject as ProjectGroup);
                        foreach (ProjectLayout pastedLayout in pasteLayout)
                        {
                            pastedObjects.Add(pastedLayout);
                        }
                    }
                }
                else if (projectItemData is ProjectTableData)
                {
                    ProjectTableData projectTableData = (ProjectTableData)projectItemData;
                    ProjectItemFinder projectItemFinder = new ProjectItemFinder(this.ActiveProject);
                    ProjectTable[] pasteTable = projectTableData.GetTables(projectItemFinder);
                    if (pasteTable == null)
                    {
                        messageCollection = null;
                    }
                    else
                    {
                        // Tables return a message collection, like the other kinds above, which
                        // may feed the dialog.
                        messageCollection = this.PasteTables(pasteTable);
                        foreach (ProjectTable pastedTable in pasteTable)
                        {
                            pastedObjects.Add(pastedTable);
                        }
                    }
                }
                else if (projectItemData is ProjectGraphicData)
                {
                    ProjectGraphicData projectGraphicData = (ProjectGraphicData)projectItemData;
                    ProjectItemFinder projectItemFinder = new ProjectItemFinder(this.ActiveProject);
                    ProjectGraphic[] pasteGraphic = projectGraphicData.GetGraphics(projectItemFinder);
                    if (pasteGraphic == null)
                    {
                        messageCollection = null;
                    }
                    else
                    {
                        // The return value of PasteGraphics is not read, and messageCollection is
                        // set to null, so no dialog follows.
                        this.PasteGraphics(pasteGraphic);
                        messageCollection = null;
                        foreach (ProjectGraphic pastedGraphic in pasteGraphic)
                        {
                            pastedObjects.Add(pastedGraphic);
                        }
                    }
                }
                else if (projectItemData is ProjectExCharData)
                {
                    ProjectExCharData projectExCharData = (ProjectExCharData)projectItemData;
                    ProjectItemFinder projectItemFinder = new ProjectItemFinder(this.ActiveProject);
                    ProjectExChar[] pasteExChar = projectExCharData.GetExChars(projectItemFinder);
                    if (pasteExChar == null)
                    {
                        messageCollection = null;
                    }
                    else
                    {
                        // As with graphics, any result of PasteExChars is ignored and no message
                        // dialog is shown.
                        this.PasteExChars(pasteExChar);
                        messageCollection = null;
                        foreach (ProjectExChar pastedExChar in pasteExChar)
                        {
                            pastedObjects.Add(pastedExChar);
                        }
                    }
                }
                else if (projectItemData is ProjectInternalData)
                {
                    ProjectInternalData projectInternalData = (ProjectInternalData)projectItemData;
                    ProjectItemFinder projectItemFinder = new ProjectItemFinder(this.ActiveProject);
                    ProjectInternal[] pasteInternals = projectInternalData.GetInternals(projectItemFinder);
                    if (pasteInternals == null)
                    {
                        messageCollection = null;
                    }
                    else
                    {
                        // Internals are pasted relative to the selected object when it is a
                        // ProjectInternal, otherwise relative to null.
                        this.PasteInternals(pasteInternals, e.SelectedObject as ProjectInternal);
                        // When the clipboard data records a cut request, the source items are
                        // removed only after the paste, so a paste that throws leaves them in
                        // place.
                        if (projectInternalData.IsRequestCut)
                        {
                            // Runs after PasteInternals returns, which completes the cut that was
                            // started on the copy side.
                            this.DeletePasteInternals(pasteInternals, false);
                        }

                        messageCollection = null;
                        foreach (ProjectInternal pastedInternals in pasteInternals)
                        {
                            pastedObjects.Add(pastedInternals);
                        }
                    }
                }
                else
                {
                    // Unrecognized data types paste nothing, but the menu updates below still run.
                    messageCollection = null;
                }

                // Paste refreshes the file, data and tool menus but not the edit menu, unlike cut.
                this.UpdateFileMenu();
                this.UpdateDataMenu();
                this.UpdateToolMenu();

                // Short-circuit evaluation makes the null check guard the Cancel and Count reads,
                // so the dialog appears only for a non-cancelled, non-empty message list.
                if (messageCollection != null && !messageCollection.Cancel &&
                    messageCollection.Count > 0)
                {
                    // Invariant locale keeps formatting in the table independent of the user's
                    // culture; the three column captions come from the localized Strings resource.
                    DataTable dispTable = new DataTable();
                    dispTable.Locale = CultureInfo.InvariantCulture;
                    dispTable.Columns.Add(Strings.PasteName);
                    dispTable.Columns.Add(Strings.PasteItem);
                    dispTable.Columns.Add(Strings.PasteDescription);

                    foreach (OperationMessage message in messageCollection)
                    {
                        // One row per message, with the array order matching the column order:
                        // file name, item name, then message text.
                        string[] messageArgs = new string[3];
                        messageArgs[0] = message.FileName;
                        messageArgs[1] = message.ItemName;
                        messageArgs[2] = message.Message;
                        dispTable.Rows.Add(messageArgs);
                    }

                    // The using block disposes the dialog after ShowDialog returns, and the modal
                    // call blocks until the user closes it.
                    using (MessageGridDialog dlg = new MessageGridDialog())
                    {
                        dlg.Text = Strings.PasteTitle;
                        dlg.DataSource = dispTable;
                        dlg.RowHeadersVisible = false;
                        dlg.ShowDialog();
                    }
                }
            }
            catch (ExceededMaximumNumberOfItemException ex)
            {
                // Exceeding the item limit and unsupported clipboard formats are reported as
                // warnings. These catches must precede the general Exception catch, which shows
                // everything else as an error.
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Warning);
            }
            catch (NotSupportedFormatException ex)
            {
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                WinForms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit, including the early return for null data and after any
                // catch.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
