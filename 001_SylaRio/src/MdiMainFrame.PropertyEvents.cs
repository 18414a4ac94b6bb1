/*
 * Event handlers on the main MDI frame that answer requests raised by the project window, the
 * property grid and the property data window. Most of them clear the status bar text, hand the
 * work to frame methods (the Delete*, Add* and Show*Settings methods, PropertyValueChanged) or to
 * setters on the active LayoutDesignWindow, and then refresh the menus the change affects. Every
 * handler catches exceptions and shows the message in an error box titled with the application
 * title, so no exception leaves an event. The delete, copy-path and add handlers also show a wait
 * cursor and restore it in a finally block. The font-size handlers pick a point-based or scaled
 * setter from the configured tool type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Files;
using DalleTro.Projects;
using WeifenLuo.WinFormsUI.Docking;
using SylaRio.Properties;
using SylaRio.ProjectViews;
using SylaRio.Events;
using ToolTypes = SylaRio.Properties.ToolTypes;


namespace SylaRio
{
    /// <summary>
    /// メインアプリケーションのウィンドウ
    /// </summary>
    public partial class MdiMainFrame : Form, IProgress
    {
        // イベント登録
        ////////////////////////////////////////////////////////////////
        #region イベント登録

        private void ProjectWindow_DeleteRequest(object sender, DeleteObjectEventArgs e)
        {
            // The request carries either a list of selected items (DeleteObjects) or, when that
            // list is null, only a folder type; the two cases take separate branches below, and
            // both end in the same menu refresh.
            try
            {
                // The wait cursor is set inside the try so that the finally block restores the
                // default cursor on every path, including the early return when there is no active
                // project and any exception.
                Cursor.Current = Cursors.WaitCursor;
                // Clearing the status label first keeps a message from an earlier operation from
                // standing next to the result of this one.
                this.toolStripStatusLabel.Text = string.Empty;

                Project project = this.ActiveProject;
                // With no active project the handler returns before the menu refresh; only the
                // finally block still runs.
                if (project == null) return;

                // A non-null list means individual items were selected; a null list means the
                // request came from a folder node and is handled in the else branch.
                if (e.DeleteObjects != null)
                {
                    // One list per kind lets each kind go to its Delete* method in a single call.
                    // The calls below run in a fixed order, whatever the selection order:
                    // categories, groups, preset layouts, templates, layouts, presets, tables,
                    // graphics, external characters, internals, then firmware. Each list is passed
                    // even when it is empty.
                    List<ProjectCategory> categories = new List<ProjectCategory>();
                    List<ProjectGroup> groups = new List<ProjectGroup>();
                    List<ProjectPresetLayout> presetLayouts = new List<ProjectPresetLayout>();
                    List<ProjectTemplate> templates = new List<ProjectTemplate>();
                    List<ProjectLayout> layouts = new List<ProjectLayout>();
                    List<ProjectPreset> presets = new List<ProjectPreset>();
                    List<ProjectTable> tables = new List<ProjectTable>();
                    List<ProjectGraphic> graphics = new List<ProjectGraphic>();
                    List<ProjectExChar> exChars = new List<ProjectExChar>();
                    List<ProjectInternal> internals = new List<ProjectInternal>();
                    // Firmware is held as a single reference, not a list, because DeleteFirmware
                    // takes no object; the reference only records whether a firmware item was
                    // selected.
                    ProjectFirmware firmware = null;

                    // Each object goes to the first type test it passes, so if one listed type
                    // derives from another listed earlier, its objects land in the earlier list.
                    // Objects that match none of the types are skipped without notice.
                    foreach (object del in e.DeleteObjects)
                    {
                        if (del is ProjectCategory)
                        {
                            categories.Add((ProjectCategory)del);
                        }
                        else if (del is ProjectGroup)
                        {
                            groups.Add((ProjectGroup)del);
                        }
                        else if (del is ProjectPresetLayout)
                        {
                            presetLayouts.Add((ProjectPresetLayout)del);
                        }
                        else if (del is ProjectTemplate)
                        {
                            templates.Add((ProjectTemplate)del);
                        }
                        else if (del is ProjectLayout)
                        {
                            layouts.Add((ProjectLayout)del);
                        }
                        else if (del is ProjectPreset)
                        {
                            presets.Add((ProjectPreset)del);
                        }
                        else if (del is ProjectTable)
                        {
                            tables.Add((ProjectTable)del);
                        }
                        else if (del is ProjectGraphic)
                        {
                            graphics.Add((ProjectGraphic)del);
                        }
                        else if (del is ProjectExChar)
                        {
                            exChars.Add((ProjectExChar)del);
                        }
                        else if (del is ProjectInternal)
                        {
                            internals.Add((ProjectInternal)del);
                        }
                        else if (del is ProjectFirmware)
                        {
                            // When several firmware items are selected, each one overwrites the
                            // last, but only the non-null check below uses the value.
                            firmware = (ProjectFirmware)del;
                        }
                    }

                    // 保管場所

                    this.DeleteCategories(categories, showConfirmMessage: true);

                    // 印字枠

                    this.DeleteGroups(groups, showConfirmMessage: true);

                    // プリセットレイアウト

                    this.DeletePresetLayouts(presetLayouts, showConfirmMessage: true);

                    // テンプレート

                    this.DeleteTemplates(templates, showConfirmMessage: true);

                    // レイアウト

                    this.DeleteLayouts(layouts, showConfirmMessage: true);

                    // プリセットデータ

                    this.DeletePresets(presets, showConfirmMessage: true);

                    // 条件内容データ

                    this.DeleteTables(tables, showConfirmMessage: true);

                    // グラフィック

                    this.DeleteGraphics(graphics, showConfirmMessage: true);

                    // 外字データ

                    this.DeleteExChars(exChars, showConfirmMessage: true);

                    // 記憶領域

                    this.DeleteInternals(internals, showConfirmMessage: true);

                    // ファームウェア

                    if (firmware != null)
                    {
                        // Runs after all other kinds have been deleted and only if at least one
                        // firmware item was in the selection.
                        this.DeleteFirmware(showConfirmMessage: true);
                    }
                }
                else
                {
                    // Folder-level requests are handled only for the Internal folder; any other
                    // folder type deletes nothing but still reaches the menu refresh below.
                    switch (e.FolderType)
                    {
                        case ProjectViewFolderTypes.Internal:
                            this.DeleteInternalFolder(showConfirmMessage: true);
                            break;
                    }
                }

                // 全メニュー、ツールバー更新
                this.UpdateFileMenu();
                // The file, edit, data and tool menus are refreshed after either branch, so they
                // are rebuilt against the project as it stands after the deletion.
                this.UpdateEditMenu();
                this.UpdateDataMenu();
                this.UpdateToolMenu();
            }
            catch (Exception exc)
            {
                // Exceptions from sorting, deleting or refreshing are shown here and not rethrown;
                // the deletions done before the failure are not undone by this handler, and the
                // menu refresh is skipped.
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path, including the early returns inside the try.
                Cursor.Current = Cursors.Default;
            }
        }

        private void ProjectWindow_CopyPathRequest(object sender, CopyPathObjectEventArgs e)
        {
            // Path copying is offered only for internal storage items, and the kind of the whole
            // request is decided by its first item.
            try
            {
                // The finally block restores this cursor even when the method returns early
                // because the list is null or empty.
                Cursor.Current = Cursors.WaitCursor;
                this.toolStripStatusLabel.Text = string.Empty;

                IList<object> copyPathObjects = e.CopyPathObjects;
                // A null or empty list returns before UpdateEditMenu, so the edit menu is left as
                // it was.
                if (copyPathObjects == null) return;
                if (copyPathObjects.Count <= 0) return;

                // Only the first item decides whether anything is copied. For example, with the
                // selection [internal A, layout L, internal B], CopyPathInternals receives [A, B];
                // with [L, A], nothing is copied because the first item is not a ProjectInternal,
                // though the edit menu is still refreshed.
                object firstCopyPathObject = copyPathObjects[0];
                if (firstCopyPathObject is ProjectInternal)
                {
                    List<ProjectInternal> copyPathInternals = new List<ProjectInternal>();
                    ProjectInternal presetLayout;

                    foreach (object curCopyPathObject in copyPathObjects)
                    {
                        // The as-cast gives null for any item that is not a ProjectInternal, and
                        // such items are left out of the list.
                        presetLayout = curCopyPathObject as ProjectInternal;
                        if (presetLayout != null)
                        {
                            copyPathInternals.Add(presetLayout);
                        }
                    }

                    // 記憶領域
                    this.CopyPathInternals(copyPathInternals);
                }

                // 編集メニュー更新
                this.UpdateEditMenu();
            }
            catch (Exception exc)
            {
                // Errors from collecting items, copying the paths or refreshing the edit menu are
                // reported here; the cursor is reset in the finally block.
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        void ProjectWindow_AddNewRequest(object sender, AddNewObjectEventArgs e)
        {
            // Adds a new internal storage item, either on a request from the Internal folder node
            // or on a request that carries a ProjectInternal, then passes the result to the
            // project window.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.toolStripStatusLabel.Text = string.Empty;

                // No active project means nothing is added and the project window is not updated.
                Project project = this.ActiveProject;
                if (project == null) return;

                // Stays null when no internal item is added; UpdateProjectWindow is still called
                // with that null.
                object addedNewObject = null;
                switch (e.FolderType)
                {
                    // The Internal case and the default share one body, so every folder type
                    // reaches the test below.
                    case ProjectViewFolderTypes.Internal:
                    default:
                        object objToAddNew = e.ObjectToAddNew;
                        // The body runs when the folder is Internal or the object is a
                        // ProjectInternal. For example, an Internal folder with a null object runs
                        // it with a null argument, any other folder with a ProjectInternal object
                        // runs it with that object, and any other folder with a null object skips
                        // it.
                        if (e.FolderType == ProjectViewFolderTypes.Internal || (objToAddNew != null && objToAddNew is ProjectInternal))
                        {
                            ProjectInternal projectInternal = null;
                            // When the request came from the Internal folder and carries no
                            // ProjectInternal, projectInternal stays null and AddNewInternal
                            // receives null.
                            if (objToAddNew != null && objToAddNew is ProjectInternal)
                            {
                                projectInternal = (ProjectInternal)objToAddNew;
                            }

                            // 記憶領域
                            ProjectInternal addedObject = this.AddNewInternal(projectInternal);
                            // Kept as object so the same UpdateProjectWindow call serves whatever
                            // was added, or null.
                            addedNewObject = addedObject;
                        }
                        break;
                }

                // プロジェクトウィンドウに記憶領域を追加
                this.UpdateProjectWindow(addedNewObject);
            }
            catch (Exception exc)
            {
                // Errors from adding or from updating the project window are shown here; the
                // cursor is reset in the finally block.
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// プロジェクトウィンドウの記憶領域を追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ProjectWindow_AddRequest(object sender, AddObjectEventArgs e)
        {
            // Works like ProjectWindow_AddNewRequest, except that AddInternal returns a list of
            // added items and only the first of them is passed to the project window.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.toolStripStatusLabel.Text = string.Empty;

                // No active project ends the handler before anything is added.
                Project project = this.ActiveProject;
                if (project == null) return;

                object addedNewObject = null;
                switch (e.FolderType)
                {
                    // As in the add-new handler, the Internal case and the default share one body,
                    // so the folder type alone does not rule the body out.
                    case ProjectViewFolderTypes.Internal:
                    default:
                        object objToAdd = e.ObjectToAdd;
                        if (e.FolderType == ProjectViewFolderTypes.Internal || (objToAdd != null && objToAdd is ProjectInternal))
                        {
                            ProjectInternal projectInternal = null;
                            // A folder-level request without a ProjectInternal object passes null
                            // to AddInternal.
                            if (objToAdd != null && objToAdd is ProjectInternal)
                            {
                                projectInternal = (ProjectInternal)objToAdd;
                            }

                            // 記憶領域
                            IList<ProjectInternal> addedObjects = this.AddInternal(projectInternal);
                            // A null or empty result leaves addedNewObject null. If three items
                            // come back, the project window receives only the first.
                            if (addedObjects != null && 0 < addedObjects.Count)
                            {
                                addedNewObject = addedObjects[0];
                            }
                        }
                        break;
                }

                // プロジェクトウィンドウに記憶領域を追加
                this.UpdateProjectWindow(addedNewObject);
            }
            catch (Exception exc)
            {
                // Exceptions from AddInternal or from the project window update are shown here,
                // and the cursor is reset in finally.
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void CloseLayoutFormRequest(object sender, CloseLayoutFormEventArgs e)
        {
            // Closes the design window that belongs to the given layout. Unlike the project-window
            // handlers, it neither changes the cursor nor clears the status label.
            try
            {
                // 開いたウィンドウの更新
                this.CloseLayoutDesignWindow(e.ProjectLayout);
            }
            catch (Exception exc)
            {
                // A failure while closing is shown to the user and the event returns normally.
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ProjectWindow_OpenProjectSettingsRequest(object sender, EventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                // The NotSet tab type is passed, so the dialog's starting tab is left to
                // ShowProjectSettings.
                this.ShowProjectSettings(BasicSettingsDialog.TabPageTypes.NotSet);

                // After the dialog, the file, layout object, data and tool menus are refreshed;
                // the edit menu is not refreshed on this path.
                this.UpdateFileMenu();
                this.UpdateLayoutObjectMenu();
                this.UpdateDataMenu();
                this.UpdateToolMenu();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ProjectWindow_OpenLayoutDefaultSettingsRequest(object sender, EventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                // No menu is refreshed after the layout default settings dialog.
                this.ShowLayoutDefaultSettings();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ProjectWindow_OpenLayoutSettingsRequest(object sender, OpenLayoutSettingsEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                // The layout comes from the event arguments, and only the edit menu is refreshed
                // afterward.
                this.ShowLayoutSettings(e.ProjectLayout);

                this.UpdateEditMenu();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles value edits made in the property grid and sends the edited object down the same
        /// PropertyValueChanged path the property data window uses.
        /// </summary>
        private void PropertyWindow_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                object curObj;
                // The edited object is read from the sender grid; a sender that is not a
                // PropertyGrid sends null to PropertyValueChanged.
                if (s is PropertyGrid)
                {
                    curObj = ((PropertyGrid)s).SelectedObject;
                }
                else
                {
                    curObj = null;
                }
                this.PropertyValueChanged(curObj);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Does the same steps as ProjectWindow_OpenProjectSettingsRequest for requests from the
        /// property data window, so the two menu refresh lists should be changed together.
        /// </summary>
        void PropertyDataWindow_OpenProjectSettingRequest(object sender, EventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                this.ShowProjectSettings(BasicSettingsDialog.TabPageTypes.NotSet);

                this.UpdateFileMenu();
                this.UpdateLayoutObjectMenu();
                this.UpdateDataMenu();
                this.UpdateToolMenu();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_OpenLayoutDefaultSettingsRequest(object sender, EventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                // Same as the project-window request for layout default settings: no menu refresh
                // follows.
                this.ShowLayoutDefaultSettings();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_OpenLayoutSettingRequest(object sender, OpenLayoutSettingsEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                // Same as the project-window layout settings request: open the dialog for
                // e.ProjectLayout, then refresh the edit menu.
                this.ShowLayoutSettings(e.ProjectLayout);

                this.UpdateEditMenu();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_OpenPrintHistorySettingsRequest(object sender, OpenLayoutSettingsEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                // The print history dialog is opened for the layout in the event arguments, and
                // the edit menu is refreshed afterward.
                this.ShowPrintHistorySettings(e.ProjectLayout);
                this.UpdateEditMenu();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_OpenConditionTableSettingsRequest(object sender, OpenLayoutSettingsEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                // The condition table dialog is opened for e.ProjectLayout, and the edit menu is
                // refreshed afterward.
                this.ShowConditionTableSettings(e.ProjectLayout);
                this.UpdateEditMenu();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_PropertyValueChanged(object sender, EventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                // Only a PropertyDataWindow sender refreshes the position tool; any other sender
                // only clears the status label.
                if(sender is PropertyDataWindow)
                {
                    object curObject = ((PropertyDataWindow)sender).CurrentObject;
                    // 座標ツール更新
                    this.UpdatePositionTool();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Passes the property data window's current object to PropertyValueChanged, the same path
        /// the property grid handler uses. Unlike that handler, it leaves the status label as it
        /// is.
        /// </summary>
        void PropertyDataWindow_ProjecWindowUpdateRequest(object sender, EventArgs e)
        {
            try
            {
                object curObj;
                if (sender is PropertyDataWindow)
                {
                    curObj = ((PropertyDataWindow)sender).CurrentObject;
                }
                else
                {
                    curObj = null;
                }
                this.PropertyValueChanged(curObj);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_SetFontName(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                // For the name, height, width and pitch handlers, failures while applying the
                // value are caught here and answered with UpdateFontTool instead of an error box;
                // the outer catch only sees exceptions from that call or from the status label.
                try
                {
                    string str = e.FontName;
                    LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                    // An empty name, or an active MDI child that is not a LayoutDesignWindow, sets
                    // nothing, but the property data window's Update still runs.
                    if (!string.IsNullOrEmpty(str) && curChild != null)
                    {
                        curChild.SetFontName(str);
                    }
                    // Among the font handlers, only the name handler calls Update on the property
                    // data window after applying the value.
                    this.mPropertyDataWindow.Update();
                }
                catch
                {
                    this.UpdateFontTool();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        void PropertyDataWindow_SetFontHeight(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                // Setting the height can fail inside the window; that failure leads to
                // UpdateFontTool, not to the message box.
                try
                {
                    string str = e.FontHeight;
                    LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                    if (!string.IsNullOrEmpty(str) && curChild != null)
                    {
                        // The setter depends on the configured tool type. FITool and
                        // BarlabeTempoTool always use the PtTimes setter, ELabeDesigner chooses by
                        // UsePt, and all other types use the Pt setter. For example, with
                        // ELabeDesigner, UsePt false and the text "12", SetFontHeightPtTimes("12")
                        // is called.
                        switch (Settings.Default.ToolType)
                        {
                            case ToolTypes.FITool:
                            case ToolTypes.BarlabeTempoTool:
                                curChild.SetFontHeightPtTimes(str);
                                break;
                            case ToolTypes.ELabeDesigner:
                                if (this.UsePt)
                                {
                                    curChild.SetFontHeightPt(str);
                                }
                                else
                                {
                                    curChild.SetFontHeightPtTimes(str);
                                }
                                break;
                            default:
                                curChild.SetFontHeightPt(str);
                                break;
                        }
                    }
                }
                catch
                {
                    this.UpdateFontTool();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_SetFontWidth(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                try
                {
                    // The width follows the same tool-type branching as the height handler; the
                    // two switches must stay matched, or height and width would be set in
                    // different units for the same tool.
                    string str = e.FontWidth;
                    LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                    if (!string.IsNullOrEmpty(str) && curChild != null)
                    {
                        // For example, with FITool and the text "8", SetFontWidthPtTimes("8") is
                        // called whatever UsePt holds.
                        switch (Settings.Default.ToolType)
                        {
                            case ToolTypes.FITool:
                            case ToolTypes.BarlabeTempoTool:
                                curChild.SetFontWidthPtTimes(str);
                                break;
                            case ToolTypes.ELabeDesigner:
                                if (this.UsePt)
                                {
                                    curChild.SetFontWidthPt(str);
                                }
                                else
                                {
                                    curChild.SetFontWidthPtTimes(str);
                                }
                                break;
                            default:
                                curChild.SetFontWidthPt(str);
                                break;
                        }
                    }
                }
                catch
                {
                    this.UpdateFontTool();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        void PropertyDataWindow_SetFontPitch(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                try
                {
                    // The pitch arrives as a decimal, so there is no empty-string check; the only
                    // condition is that the active MDI child is a LayoutDesignWindow.
                    decimal str = e.FontPitch;
                    LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                    if (curChild != null)
                    {
                        curChild.SetFontPitch(str);
                    }
                }
                catch
                {
                    this.UpdateFontTool();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_SetFontHorizontalAlignment(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                // From here on, the handlers check ValidateActiveForm first and return without any
                // change when it fails. They have no inner catch, so errors reach the message box
                // rather than UpdateFontTool.
                if (this.ValidateActiveForm() == false)
                {
                    return;
                }

                // Even after validation passes, the active child must be a LayoutDesignWindow;
                // with any other child active, the alignment is not applied.
                LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                if (curChild != null)
                {
                    curChild.SetHorizontalAlignment(e.HorizontalAlignmentType);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_SetFontFillingAlignRightWithZero(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                if (this.ValidateActiveForm() == false)
                {
                    return;
                }

                // Same validation and active-window steps as the horizontal alignment handler,
                // passing the right-align zero-fill flag from the event.
                LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                if (curChild != null)
                {
                    curChild.SetFontFillingAlignRightWithZero(e.IsFontFillingAlignRightWithZero);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_SetFontVertical(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                if (this.ValidateActiveForm() == false)
                {
                    return;
                }

                // The vertical writing value from the event is applied to the active design window
                // once validation passes.
                LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                if (curChild != null)
                {
                    curChild.SetFontVertical(e.FontVertical);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_SetAutoLineFeed(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                if (this.ValidateActiveForm() == false)
                {
                    return;
                }

                // Applies the automatic line feed setting after the same validation step.
                LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                if (curChild != null)
                {
                    curChild.SetAutoLineFeed(e.AutoLineFeed);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_SetAutoAdjust(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                if (this.ValidateActiveForm() == false)
                {
                    return;
                }

                // Applies the auto-adjust setting to the active design window after validation.
                LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                if (curChild != null)
                {
                    curChild.SetAutoAdjust(e.AutoAdjust);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_SetAutoWidthReduction(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                if (this.ValidateActiveForm() == false)
                {
                    return;
                }

                // Applies the automatic width reduction setting once the active form is validated.
                LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                if (curChild != null)
                {
                    curChild.SetAutoWidthReduction(e.AutoWidthReduction);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_SetReverse(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                if (this.ValidateActiveForm() == false)
                {
                    return;
                }

                // Applies the reverse setting, following the same order: clear status, validate,
                // apply.
                LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                if (curChild != null)
                {
                    curChild.SetReverse(e.Reverse);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_SetPrintable(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                if (this.ValidateActiveForm() == false)
                {
                    return;
                }

                // Applies the printable flag to the active design window after validation.
                LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                if (curChild != null)
                {
                    curChild.SetPrintable(e.Printable);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_SetFontBold(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                if (this.ValidateActiveForm() == false)
                {
                    return;
                }

                // Bold, italic, underline and proportional map to the SetFace* setters of the
                // design window, each taking the matching flag from the event.
                LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                if (curChild != null)
                {
                    curChild.SetFaceBold(e.FontBold);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        void PropertyDataWindow_SetFontItalic(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                if (this.ValidateActiveForm() == false)
                {
                    return;
                }

                // Italic uses the same validation and pass-through as bold.
                LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                if (curChild != null)
                {
                    curChild.SetFaceItalic(e.FontItalic);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        void PropertyDataWindow_SetFontUnderLine(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                if (this.ValidateActiveForm() == false)
                {
                    return;
                }

                // The underline flag from the event goes to SetFaceUnderline.
                LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                if (curChild != null)
                {
                    curChild.SetFaceUnderline(e.FontUnderLine);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        void PropertyDataWindow_SetFontProportional(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                if (this.ValidateActiveForm() == false)
                {
                    return;
                }

                // The proportional flag from the event goes to SetFaceProportional.
                LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                if (curChild != null)
                {
                    curChild.SetFaceProportional(e.FontProportional);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindow_SetVerticalAlignmentType(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                if (this.ValidateActiveForm() == false)
                {
                    return;
                }

                // Applies the vertical alignment type from the event, with the same checks as the
                // horizontal alignment handler.
                LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                if (curChild != null)
                {
                    curChild.SetVerticalAlignment(e.VerticalAlignmentType);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void PropertyDataWindowSetLineFeedTypes(object sender, SetFontEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel.Text = string.Empty;

                if (this.ValidateActiveForm() == false)
                {
                    return;
                }

                // The line feed type from the event is applied to the active design window after
                // validation, in the same pattern as the other setters in this group.
                LayoutDesignWindow curChild = this.ActiveMdiChild as LayoutDesignWindow;
                if (curChild != null)
                {
                    curChild.SetLineFeedType(e.LineFeedType);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
