/*
 * Main MDI form partial that handles the form's own events, its docked tool windows and the
 * project tree, and keeps three pieces of shared state in step: the open project, the active child
 * or docked form (mActiveForm), and the object shown in the property views. Load refreshes all
 * menus and toolbars, restores toolstrip and dock layout, then opens a project according to
 * StartupFileType. FormClosing settles unsaved changes and writes layout settings only when the
 * close goes ahead. Each Enter handler sets mActiveForm first, and ActiveLayout and the selection
 * code read it afterwards. Most handlers catch every exception and show it in a message box
 * instead of letting it leave the event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.Help;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.Sample;
using SylaRio.Language;
using SylaRio.Properties;
using Microsoft.Win32;
using WeifenLuo.WinFormsUI.Docking;


namespace SylaRio
{
    public partial class MdiMainFrame : System.Windows.Forms.Form, IProgress
    {
        /// <summary>
        /// The setter passes the new project to the window title, the project window, the layout
        /// object menu, the graphic sample directory setting and HelpInfo, in that order.
        /// </summary>
        public Project ActiveProject
        {
            get
            {
                return this.mProject;
            }
            set
            {
                // Stored before the refresh calls below, so any of them that read ActiveProject
                // already see the new value.
                this.mProject = value;

                this.UpdateWindowTitle();

                // Skips the project window when it was never created or is already disposed, so
                // assigning a project during teardown does not touch a dead window.
                if (this.mProjectWindow != null && !this.mProjectWindow.IsDisposed)
                {
                    this.mProjectWindow.CurrentProject = value;
                }

                this.UpdateLayoutObjectMenu();

                // A null project leaves GraphicSampleDirectory unchanged, so the previous
                // project's directory stays in the setting.
                if (value != null)
                {
                    PrinterInfo printerInfo = value.PrinterInfo;
                    // The directory is looked up by the printer number. With no printer info, or
                    // no path info for that number, the setting is cleared to an empty string
                    // rather than left as it was.
                    SamplePathInfo pathInfo = (printerInfo == null) ? null : SampleInfo.GetPathInfo(printerInfo.No);
                    Settings.Default.GraphicSampleDirectory = (pathInfo == null) ? string.Empty : pathInfo.GraphicDirectory;
                }

                // HelpInfo gets the value even when it is null.
                HelpInfo.ActiveProject = value;
            }
        }

        /// <summary>
        /// Derives the layout from whichever form mActiveForm holds. A design window gives its own
        /// layout. The project window gives one only when exactly one object is selected and that
        /// object is a ProjectLayout. The property windows give their current object when it is a
        /// layout, or the parent of a layout item's finder. Any other form, or no active form,
        /// gives null.
        /// </summary>
        public ProjectLayout ActiveLayout
        {
            get
            {
                if(this.mActiveForm is LayoutDesignWindow)
                {
                    return (this.mActiveForm as LayoutDesignWindow).CurrentLayout;
                }
                else if(this.mActiveForm is ProjectWindow)
                {
                    IList<object> selectedObjects = (this.mActiveForm as ProjectWindow).SelectedObjects;
                    // For example, two selected layouts give null, and a single selected
                    // LayoutItem also gives null because the as cast fails.
                    return (selectedObjects.Count == 1) ? (selectedObjects[0] as ProjectLayout) : null;
                }
                else if((this.mActiveForm is PropertyDataWindow) || (this.mActiveForm is PropertyWindow))
                {
                    // The outer test already admits only the two property windows, so this picks
                    // the current object of whichever one is active.
                    object currentObject = (this.mActiveForm is PropertyDataWindow)
                            ? (this.mActiveForm as PropertyDataWindow).CurrentObject
                            : ((this.mActiveForm is PropertyWindow)
                                    ? (this.mActiveForm as PropertyWindow).CurrentObject
                                    : null);

                    if (currentObject is ProjectLayout)
                    {
                        return (ProjectLayout)currentObject;
                    }
                    else if (currentObject is LayoutItem)
                    {
                        // An item with no finder gives null rather than throwing.
                        LayoutItemFinder finder = (currentObject as LayoutItem).LayoutFinder;

                        return (finder == null) ? null : finder.Parent;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Picks the style of output command by counting how many output routes are available. With
        /// no device or no input device on the project, the flags come from the enabled devices as
        /// a whole. Otherwise they come from the project's input device.
        /// </summary>
        public MdiMainFrame.CommandOutputType DataOutputType
        {
            get
            {
                Project activeProject = this.ActiveProject;
                DeviceInfo activeDevice = (activeProject == null) ? null : activeProject.DeviceInfo;
                InputDeviceInfo inputDevice = (activeDevice == null) ? null : activeDevice.InputDeviceInfo;
                bool isPresetTableProject = (activeProject == null) ? false : activeProject.IsPresetTableProject;

                bool availableTemplate;
                bool availableSdCardOutput;
                bool availableSdCard;
                bool availableArchiveOutput;
                bool availableUsbDownload;

                if (activeDevice == null || inputDevice == null)
                {
                    availableTemplate = DeviceInfo.IsAvailableTemplateOfEnabledDevices;
                    availableSdCardOutput = DeviceInfo.IsAvailableSDCardOutputOfEnabledDevices;
                    // The SD card route counts only when SD output exists and the project is a
                    // preset table project, so availableSdCard is true only if
                    // availableSdCardOutput is also true.
                    availableSdCard = (availableSdCardOutput) ? isPresetTableProject : false;
                    availableArchiveOutput = DeviceInfo.IsAvailableArchiveOutputOfEnabledDevices;
                    availableUsbDownload = DeviceInfo.IsAvailableUsbDownloadOfEnabledDevices;
                }
                else
                {
                    InputDeviceFunctionInfo inputDeviceFunction = inputDevice.FunctionInfo;
                    InputDeviceTableInfo inputDeviceTable = inputDevice.TableInfo;
                    availableTemplate = inputDevice.IsAvailableTemplate;
                    availableSdCardOutput = inputDeviceFunction.IsAvailableSDCardOutput;
                    availableSdCard = (availableSdCardOutput) ? isPresetTableProject : false;
                    availableArchiveOutput = inputDeviceFunction.IsAvailableArchiveOutput;
                    // USB download is available only when the function info carries a non-empty
                    // USB id.
                    availableUsbDownload = (string.IsNullOrEmpty(inputDeviceFunction.UsbId)) ? false : true;
                }

                // Tallies the routes. A preset table project with SD output counts twice, once for
                // the output and once for the card.
                int count = 0;

                if (availableSdCardOutput)
                {
                    count++;
                }

                if (availableSdCard)
                {
                    count++;
                }

                if (availableArchiveOutput)
                {
                    count++;
                }

                if (availableUsbDownload)
                {
                    count++;
                }

                // Worked cases. SD output alone, on a project that is not a preset table project,
                // gives count 1 and SdCardOutput. USB alone gives UsbDownload. SD output plus USB
                // gives count 2 and General. Archive output alone gives General. A preset table
                // project with SD output gives General. No route at all gives General.
                if (count > 1 || availableSdCard || availableArchiveOutput)
                {
                    return SylaRio.MdiMainFrame.CommandOutputType.General;
                }
                else if (availableSdCardOutput)
                {
                    return SylaRio.MdiMainFrame.CommandOutputType.SdCardOutput;
                }
                else if (availableUsbDownload)
                {
                    return SylaRio.MdiMainFrame.CommandOutputType.UsbDownload;
                }
                else
                {
                    return SylaRio.MdiMainFrame.CommandOutputType.General;
                }
            }
        }

        /// <summary>
        /// Maps a persist string from a saved dock layout to one of the three existing tool windows
        /// by full type name, so the same instances are reused. Unknown strings give null. Renaming
        /// or moving these window classes stops older saved layouts from matching them.
        /// </summary>
        private IDockContent GetContentFromPersistString(string persistString)
        {
            if (persistString == typeof(ProjectWindow).ToString())
            {
                return this.mProjectWindow;
            }
            else if (persistString == typeof(PropertyWindow).ToString())
            {
                return this.mPropertyWindow;
            }
            else if (persistString == typeof(PropertyDataWindow).ToString())
            {
                return this.mPropertyDataWindow;
            }

            return null;
        }

        /// <summary>
        /// Startup sequence: show the wait cursor, refresh the UI, restore the toolstrip and dock
        /// layout, open the startup project or file, refresh the UI again, set the status text, and
        /// finally run the option dialog step.
        /// </summary>
        private void MdiMainFrame_Load(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                this.SuspendLayout();

                // This first refresh puts every menu and tool into a no-project state before any
                // layout is restored.
                this.UpdateFileMenu();
                this.UpdateEditMenu();
                this.UpdatePositionTool();
                this.UpdateFontTool();
                this.UpdateFaceAndAlignmentTool();
                this.UpdateViewMenu();
                this.UpdateLayoutObjectMenu();
                this.UpdateDataMenu();
                this.UpdateToolMenu();
                this.UpdateWindowMenu();
                this.UpdateHelpMenu();

                // Load bar config
                try
                {
                    // Saved toolstrip settings are applied first, then SetDefaultToolStrip(false)
                    // runs on top of them.
                    ToolStripManager2.LoadSettings(this);

                    this.SetDefaultToolStrip(false);

                    // Load XmlDock
                    try
                    {
                        // Uses the configured dock config path when that file exists. Otherwise it
                        // falls back to a file of the same name in the application's startup
                        // directory.
                        string path = MdiMainFrame.DockConfigFileName;

                        if (!File.Exists(path))
                        {
                            path = Path.Combine(Application.StartupPath, Path.GetFileName(path));
                        }

                        // Any error while reading the dock layout is swallowed. The finally block
                        // below makes sure the key windows end up shown anyway.
                        this.dockPanel.LoadFromXml(path, this.mDeserializeDockContent);
                    }
                    catch
                    {
                        // Do nothing.
                    }
                    finally
                    {
                        // DockState.Unknown means the window has not been placed on the panel, for
                        // example when no layout was loaded. It is then docked on the right by
                        // default.
                        if (mProjectWindow.DockState == DockState.Unknown)
                        {
                            mProjectWindow.Show(this.dockPanel, DockState.DockRight);
                        }

                        // A hidden window is restored by taking its pane's dock state, so it is
                        // visible after startup. Only the project window and the property data
                        // window get this repair; the property window keeps whatever state the
                        // layout gave it.
                        if (mProjectWindow.DockState == DockState.Hidden)
                        {
                            mProjectWindow.DockState = mProjectWindow.Pane.DockState;
                        }

                        if (mPropertyDataWindow.DockState == DockState.Unknown)
                        {
                            mPropertyDataWindow.Show(this.dockPanel, DockState.DockRight);
                        }

                        if (mPropertyDataWindow.DockState == DockState.Hidden)
                        {
                            mPropertyDataWindow.DockState = mPropertyDataWindow.Pane.DockState;
                        }
                    }
                }
                finally
                {
                    // Runs even if loading the toolstrip settings threw, so layout is always
                    // resumed and all four toolstrip panels are made visible.
                    this.ResumeLayout(true);

                    toolStripPanelLeft.Visible = true;
                    toolStripPanelRight.Visible = true;
                    toolStripPanelBottom.Visible = true;
                    toolStripPanelTop.Visible = true;
                }

                // Read once here and shared by both branches that open a project.
                Project.UserConfigurations userConfiguration = Settings.Default.GetProjectUserConfiguration();

                // NoFile shows the project selection dialog. Archive and Project open the startup
                // path as a full project. Any other file type is treated as a single item file and
                // opened inside a ProjectNoSave wrapper.
                switch (this.StartupFileType)
                {
                    case FileType.NoFile:
                        using (ProjectSelectionDialog d = new ProjectSelectionDialog(this))
                        {
                            // Saves the cursor around the dialog and restores it afterwards, so
                            // the wait cursor stays on for the rest of the load.
                            Cursor cursor = System.Windows.Forms.Cursor.Current;
                            DialogResult dialogResult = d.ShowDialog();
                            System.Windows.Forms.Cursor.Current = cursor;

                            // Cancelling the dialog leaves no project open. Load still continues
                            // to the final refresh.
                            if (dialogResult == DialogResult.OK)
                            {
                                if (d.CurrentProjectType == ProjectSelectionDialog.ProjectType.NewProject)
                                {
                                    CreateProject(d.CurrentProject);
                                }
                                else
                                {
                                    OpenProject(d.CurrentProject);
                                }
                            }
                        }
                        break;

                    case FileType.Archive:
                    case FileType.Project:
                        this.OpenProject(Project.Open(this.mStartupFilePath, userConfiguration, this));
                        break;

                    default:
                        ProjectNoSave p = new ProjectNoSave(userConfiguration, this);
                        this.OpenProjectForProjectItemFile(p, this.mStartupFilePath);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere above, including Project.Open, is reported, and
                // CloseProject(null) returns the frame to the no-project state.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.CloseProject(null);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }

            // Second refresh, run after the try, so menus match whatever project ended up open or
            // closed, even after an error.
            this.UpdateFileMenu();
            this.UpdateEditMenu();
            this.UpdatePositionTool();
            this.UpdateFontTool();
            this.UpdateFaceAndAlignmentTool();
            this.UpdateViewMenu();
            this.UpdateLayoutObjectMenu();
            this.UpdateDataMenu();
            this.UpdateToolMenu();
            this.UpdateWindowMenu();
            this.UpdateHelpMenu();

            // The status text is formatted with the invariant culture and the application title.
            this.toolStripStatusLabel.Text = string.Format(CultureInfo.InvariantCulture, Strings.StatusBasicLoad, Settings.Default.ApplicationTitle);

            // Runs last, after the menus reflect the final state of the startup.
            this.startShowDialogForOption();
        }

        /// <summary>
        /// Only the edit menu is refreshed when the main form regains activation. A failure is
        /// shown and not rethrown.
        /// </summary>
        private void MdiMainFrame_Activated(object sender, EventArgs e)
        {
            try
            {
                this.UpdateEditMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Settles whether the main form may close. The outcome depends on any pending process, on
        /// whether the project has unsaved changes, on whether it can be saved here, and on the
        /// close reason. Toolstrip and dock settings are written only if the close is not
        /// cancelled.
        /// </summary>
        private void MdiMainFrame_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // While MessageUtility.InProcess is true, closing is refused.
                if (MessageUtility.InProcess)
                {
                    e.Cancel = true;
                }

                // Also honours a cancel set earlier. Returning here skips the settings save at the
                // end, because the return leaves the whole method.
                if (e.Cancel)
                {
                    return;
                }

                Project project = this.ActiveProject;
                if (project != null)
                {
                    // Either kind of change counts as unsaved. A project with neither goes to the
                    // plain exit confirmation further down.
                    if (project.IsChanged || project.IsContentsChanged)
                    {
                        bool isReadOnly = project.ReadOnly;
                        bool otherApp = project.IsBelongingToOtherApp;
                        // A read-only project, or one that belongs to another application, is not
                        // saved here. The user can only discard the changes with OK or keep the
                        // form open with Cancel, and Cancel is the default button.
                        if (isReadOnly || otherApp)
                        {
                            string message;
                            if (otherApp)
                            {
                                PathUtils p = PathUtils.GetInstanceForProject(project);
                                // The warning names the owning application, with its title built
                                // from the project's tool type and edition.
                                string applicationTitle = Settings.GetApplicationTitle(p.ToolType, p.Edition, Settings.Default.InstalledForJapan);
                                message = string.Format(CultureInfo.InvariantCulture, MessageString.ProjectBelongingToOtherAppResult, applicationTitle);
                            }
                            else
                            {
                                message = MessageString.FileReadOnlyResult;
                            }
                            DialogResult result = MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                            switch (result)
                            {
                                case DialogResult.OK:
                                    project.Close();
                                    break;
                                default:
                                    e.Cancel = true;
                                    break;
                            }
                        }
                        else
                        {
                            string message;

                            // The save prompt names a layout or a template when the app was
                            // started on that single file. For anything else it asks about the
                            // whole project.
                            switch (this.StartupFileType)
                            {
                                case FileType.IssueLayout:
                                    message = string.Format(CultureInfo.InvariantCulture, MessageString.SaveChange, ObjectStrings.Layout);
                                    break;

                                case FileType.TemplateLayout:
                                    message = string.Format(CultureInfo.InvariantCulture, MessageString.SaveChange, ObjectStrings.Template);
                                    break;

                                default:
                                    message = Strings.MessageChangeProject;
                                    break;
                            }

                            // During Windows shutdown the user gets Yes or No. Yes cancels the
                            // close. No lets it go ahead, and this branch neither saves nor calls
                            // project.Close.
                            if (e.CloseReason == CloseReason.WindowsShutDown)
                            {
                                message += "\n\n" + MessageString.MessageWindowsShutDown;

                                DialogResult result = MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                                if (result == DialogResult.Yes)
                                {
                                    e.Cancel = true;
                                }
                            }
                            else
                            {
                                // Yes validates and saves, No closes the project without saving,
                                // and Cancel or any other result keeps the form open.
                                DialogResult dialogResult = MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                                switch (dialogResult)
                                {
                                    case DialogResult.Yes:
                                        // Check for all input layout forms
                                        foreach (Form f in this.MdiChildren)
                                        {
                                            // Each open layout design window must pass
                                            // CheckInputDisplay before saving. The first failure
                                            // cancels the close and stops the loop.
                                            if (f is LayoutDesignWindow)
                                            {
                                                LayoutDesignWindow child = (LayoutDesignWindow)f;
                                                if (!child.CheckInputDisplay())
                                                {
                                                    e.Cancel = true;
                                                    break;
                                                }
                                            }
                                        }

                                        if (!e.Cancel)
                                        {
                                            // SaveAll returns 0 on success. Any other value keeps
                                            // the form open and leaves the project unclosed.
                                            int saveResult = SavingProjectHelper.SaveAll(project, Project.SaveProjectType.SaveAllReport, this);

                                            if (saveResult == 0)
                                            {
                                                project.Close();
                                            }
                                            else
                                            {
                                                e.Cancel = true;
                                            }
                                        }
                                        break;

                                    case DialogResult.No:
                                        project.Close();
                                        break;

                                    default:
                                        e.Cancel = true;
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With nothing unsaved, only a user-initiated close asks for confirmation.
                        // Other close reasons close the project without a prompt.
                        if (e.CloseReason == CloseReason.UserClosing)
                        {
                            DialogResult dialogResult = MessageBox.Show(Strings.MessageApplicationExit, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                            switch (dialogResult)
                            {
                                case DialogResult.Yes:
                                    project.Close();
                                    break;

                                default:
                                    e.Cancel = true;
                                    break;
                            }
                        }
                        else
                        {
                            project.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere above cancels the close, so a failed save or dialog keeps
                // the application running.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }

            try
            {
                // Settings are saved only when the close really proceeds. Errors are ignored so
                // they cannot block the exit. The dock layout is always written to
                // DockConfigFileName, not to the startup-directory fallback that Load may read.
                if (!e.Cancel)
                {
                    ToolStripManager2.SaveSettings(this);

                    // Save XmlDock
                    this.dockPanel.SaveAsXml(MdiMainFrame.DockConfigFileName);
                }
            }
            catch
            {
                // Do nothing.
            }
        }

        /// <summary>
        /// Refreshes menus and tools when the active MDI child changes. The data and tool menus are
        /// not part of this set.
        /// </summary>
        private void MdiMainFrame_MdiChildActivate(object sender, EventArgs e)
        {
            try
            {
                this.UpdateFileMenu();
                this.UpdateEditMenu();
                this.UpdatePositionTool();
                this.UpdateViewMenu();
                this.UpdateFontTool();
                this.UpdateFaceAndAlignmentTool();
                this.UpdateLayoutObjectMenu();
                this.UpdateWindowMenu();
                this.UpdateHelpMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Turns off AutoSize on the first item of the layout object toolstrip while the form is
        /// minimized. It turns AutoSize back on after a restore, and only when it is currently off.
        /// </summary>
        private void MdiMainFrame_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.toolStripLayoutObject.Items[0].AutoSize = false;
            }
            else if (!this.toolStripLayoutObject.Items[0].AutoSize)
            {
                this.toolStripLayoutObject.Items[0].AutoSize = true;
            }
        }

        /// <summary>
        /// When the window that was hidden is the active form, mActiveForm is cleared. ActiveLayout
        /// and the menus then stop reading from a form the user can no longer see.
        /// </summary>
        private void DockContent_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.mActiveForm == sender && !this.mActiveForm.Visible)
                {
                    this.mActiveForm = null;

                    this.UpdateFileMenu();
                    this.UpdateEditMenu();
                    this.UpdatePositionTool();
                    this.UpdateFaceAndAlignmentTool();
                }

                // The view and layout object menus are refreshed for any visibility change, not
                // only for the active form.
                this.UpdateViewMenu();
                this.UpdateLayoutObjectMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Records the entered dock window as mActiveForm. When that window is the project window,
        /// it also settles what the property views should show by reconciling the tree's selection
        /// with the selection in the matching layout design window.
        /// </summary>
        private void DockContent_Enter(object sender, EventArgs e)
        {
            try
            {
                if (sender is Form)
                {
                    this.mActiveForm = (Form)sender;
                }
                else
                {
                    this.mActiveForm = null;
                }

                if (this.mActiveForm is ProjectWindow)
                {
                    object activeObject;
                    IList<object> selectedObjects = (this.mActiveForm as ProjectWindow).SelectedObjects;

                    // Only a single selected tree object is reconciled. Zero or several selected
                    // objects clear the property target.
                    if (selectedObjects.Count == 1)
                    {
                        activeObject = selectedObjects[0];
                        LayoutItem layoutItem = activeObject as LayoutItem;
                        LayoutGroup layoutGroup = activeObject as LayoutGroup;

                        if (layoutItem != null)
                        {
                            // This relies on the item having a finder, and on
                            // GetLayoutDesignWindow returning a window, because the result is used
                            // without a null check.
                            ProjectLayout projectLayout = layoutItem.LayoutFinder.Parent;

                            LayoutDesignWindow f = GetLayoutDesignWindow(projectLayout);

                            // When the tree's item is not among the design window's selected
                            // items, the design window's selection wins and the tree is rewritten
                            // to match it.
                            if (!f.GetSelectedLayoutItems().Contains(layoutItem))
                            {
                                // Exactly one tracker. If exactly one item is selected, it becomes
                                // the single tree selection; otherwise all selected items are
                                // copied into the tree.
                                if (f.getListTrackerCount() == 1)
                                {
                                    IList<LayoutItem> anotherLayoutItems = f.GetSelectedLayoutItems();
                                    if (anotherLayoutItems.Count == 1)
                                    {
                                        activeObject = anotherLayoutItems[0];

                                        IList<object> selectedObjectsImplicit = new List<object>();
                                        selectedObjectsImplicit.Add(activeObject);
                                        (this.mActiveForm as ProjectWindow).SelectedObjects = selectedObjectsImplicit;
                                    }
                                    else
                                    {
                                        activeObject = null;
                                        IList<object> selectedObjectsExplicit = new List<object>();
                                        foreach (LayoutItem lItem in anotherLayoutItems)
                                        {
                                            selectedObjectsExplicit.Add(lItem);
                                        }
                                        (this.mActiveForm as ProjectWindow).SelectedObjects = selectedObjectsExplicit;
                                    }
                                    // Returns early, so SetActiveObjectForProperty and the menu
                                    // refreshes at the end of this handler are skipped on this
                                    // path.
                                    return;
                                }
                                else
                                {
                                    // No tracker means nothing is selected in the designer, so the
                                    // tree selects the layout itself. This path also returns
                                    // early.
                                    if (f.getListTrackerCount() == 0)
                                    {
                                        activeObject = projectLayout;
                                        IList<object> selectedObjectsLayout = new List<object>();
                                        selectedObjectsLayout.Add(activeObject);
                                        (this.mActiveForm as ProjectWindow).SelectedObjects = selectedObjectsLayout;
                                        return;
                                    }
                                    else
                                    {
                                        // Several trackers: the tree gets all selected items.
                                        // activeObject stays null, so the property target is
                                        // cleared further down.
                                        activeObject = null;
                                        IList<LayoutItem> anotherLayoutItems = f.GetSelectedLayoutItems();
                                        IList<object> selectedObjectsExplicit = new List<object>();
                                        foreach (LayoutItem lItem in anotherLayoutItems)
                                        {
                                            selectedObjectsExplicit.Add(lItem);
                                        }
                                        (this.mActiveForm as ProjectWindow).SelectedObjects = selectedObjectsExplicit;
                                    }
                                }
                            }
                            else
                            {

                                // The tree's item is already selected in the designer. The
                                // property target may widen to the whole selection or to a group.
                                IList<ILayoutLocatedItem> anotherObjects = f.GetSelectedILayoutLocatedItems();

                                // With more than one selected object, the list itself becomes the
                                // property target.
                                if (anotherObjects.Count > 1)
                                {
                                    activeObject = anotherObjects;
                                }
                                else if (anotherObjects.Count == 1)
                                {
                                    // A single selected group that contains this item becomes the
                                    // target. Any other single selection keeps the item.
                                    if (anotherObjects[0] is LayoutGroup && activeObject is LayoutItem && (anotherObjects[0] as LayoutGroup).AllLayoutItems.Contains(activeObject as LayoutItem))
                                    {
                                        activeObject = anotherObjects[0];
                                    }
                                }
                                else
                                {
                                    // Nothing selected in the designer falls back to the window's
                                    // LayoutObject.
                                    activeObject = f.LayoutObject;
                                }
                            }
                        }
                        else if (layoutGroup != null)
                        {
                            // A selected group follows the same rule as an item, but the tree
                            // selection is not rewritten. With exactly one object selected in the
                            // designer, the group itself stays the target.
                            ProjectLayout projectLayout = layoutGroup.LayoutFinder.Parent;

                            LayoutDesignWindow f = GetLayoutDesignWindow(projectLayout);

                            IList<ILayoutLocatedItem> anotherObjects = f.GetSelectedILayoutLocatedItems();

                            if (anotherObjects.Count > 1)
                            {
                                activeObject = anotherObjects;
                            }
                            else if (anotherObjects.Count < 1)
                            {
                                activeObject = f.LayoutObject;
                            }
                        }
                    }
                    else
                    {
                        activeObject = null;
                    }

                    // A null activeObject clears the property views. The list cases pass a whole
                    // selection.
                    this.SetActiveObjectForProperty(activeObject);
                }

                // Unlike MdiChild_Enter, this handler does not refresh the font tool.
                this.UpdateFileMenu();
                this.UpdateEditMenu();
                this.UpdatePositionTool();
                this.UpdateFaceAndAlignmentTool();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Records the entered MDI child as mActiveForm. For a layout design window, it pushes that
        /// window's property object to the property views and mirrors its selection into the
        /// project tree.
        /// </summary>
        private void MdiChild_Enter(object sender, EventArgs e)
        {
            try
            {
                // Layout Mdi child
                if (sender is Form)
                {
                    this.mActiveForm = (Form)sender;
                }
                else
                {
                    this.mActiveForm = null;
                }

                if (this.mActiveForm is LayoutDesignWindow)
                {
                    LayoutDesignWindow f = (LayoutDesignWindow)this.mActiveForm;

                    this.SetActiveObjectForProperty(f.SelectedObjectForProperty);

                    List<object> selectedObjects = new List<object>();
                    IList<ILayoutLocatedItem> objs = f.GetSelectedILayoutLocatedItems();
                    // A null or empty selection makes the tree show the layout itself instead.
                    if (objs != null && objs.Count >= 1)
                    {
                        foreach (ILayoutLocatedItem item in objs)
                        {
                            selectedObjects.Add(item);
                        }
                    }
                    else
                    {
                        selectedObjects.Add(f.CurrentLayout);
                    }
                    // mActiveForm already points at the design window here. If this assignment
                    // raises the tree's selection event, that handler ignores it, since it acts
                    // only when the project window is active.
                    this.mProjectWindow.SelectedObjects = selectedObjects;
                }

                this.UpdateFileMenu();
                this.UpdateEditMenu();
                this.UpdatePositionTool();
                this.UpdateFontTool();
                this.UpdateFaceAndAlignmentTool();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lets validation veto closing a child. The check is skipped when the close is already
        /// cancelled. An exception is reported and leaves e.Cancel as it was.
        /// </summary>
        private void MdiChild_PreFormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (!e.Cancel)
                {
                    bool result = this.ValidateActiveForm();

                    e.Cancel = !result;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Cleans up after a child closes: moves the tree selection, fixes the property target, and
        /// closes the project in the single-layout startup modes.
        /// </summary>
        private void MdiChild_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // When the user closes a design window, the project tree selects that window's
                // layout.
                if (sender is LayoutDesignWindow && e.CloseReason == CloseReason.UserClosing)
                {
                    LayoutDesignWindow f = (LayoutDesignWindow)sender;

                    IList<object> selObj = new List<object>();
                    selObj.Add(f.CurrentLayout);

                    this.mProjectWindow.SelectedObjects = selObj;
                }

                // Closing the active form clears both mActiveForm and the property views. Any
                // other child closed by the user makes the property target be recomputed.
                if (sender == this.mActiveForm)
                {
                    this.mActiveForm = null;
                    this.SetActiveObjectForProperty(null);
                }
                else if (e.CloseReason == CloseReason.UserClosing)
                {
                    this.UpdateActiveObjectForProperty();
                }

                // When the app was started on a single layout or template, closing its design
                // window also closes the project.
                switch (this.StartupFileType)
                {
                    case FileType.IssueLayout:
                    case FileType.TemplateLayout:
                        if (sender is LayoutDesignWindow)
                        {
                            CloseProject(sender);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Turns a tree selection into a designer selection and a property target. It acts only
        /// while the project window is the active form, so selection changes made programmatically
        /// while another form is active are ignored.
        /// </summary>
        private void ProjectWindow_SelectedObjectsChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.mActiveForm is ProjectWindow)
                {
                    object selObj;
                    ProjectWindow projWindow = (ProjectWindow)this.mActiveForm;
                    IList<object> selObjs = projWindow.SelectedObjects;

                    // Only a single selection is handled. Several or no selected objects clear the
                    // property target further down.
                    if (selObjs.Count == 1)
                    {
                        selObj = selObjs[0];
                    }
                    else
                    {
                        selObj = null;
                    }

                    if (selObj != null)
                    {
                        bool result = true;

                        LayoutItem layoutItem = selObj as LayoutItem;

                        if (layoutItem != null)
                        {
                            // Whether Shift is held is passed as the flag to the activation call.
                            if (Control.ModifierKeys == Keys.Shift)
                            {
                                result = this.ActivateLayoutDesignWindowSelectItem(layoutItem, true);
                            }
                            else
                            {
                                result = this.ActivateLayoutDesignWindowSelectItem(layoutItem, false);
                            }

                            // After the design window call succeeds, focus is put back on the
                            // project window.
                            if (result)
                            {
                                (projWindow as System.Windows.Forms.Control).Select();
                            }
                        }

                        LayoutGroup layoutGroup = selObj as LayoutGroup;

                        if (layoutGroup != null)
                        {
                            if (Control.ModifierKeys == Keys.Shift)
                            {
                                result = this.ActivateLayoutDesignWindowSelectGroup(layoutGroup, true);
                            }
                            else
                            {
                                result = this.ActivateLayoutDesignWindowSelectGroup(layoutGroup, false);
                            }

                            if (result)
                            {
                                (projWindow as System.Windows.Forms.Control).Select();
                            }
                        }

                        // result stays true for objects that are neither an item nor a group, so
                        // those go straight to the plain property assignment.
                        if (result)
                        {
                            ProjectLayout findProjectLayout = null;
                            if (layoutItem != null)
                            {
                                findProjectLayout = layoutItem.LayoutFinder.Parent;
                            }
                            else if (layoutGroup != null)
                            {
                                findProjectLayout = layoutGroup.LayoutFinder.Parent;
                            }

                            if (findProjectLayout != null)
                            {
                                LayoutDesignWindow f = GetLayoutDesignWindow(findProjectLayout);

                                // One tracker shows the tree's object. More than one shows the
                                // design window's full selection as a list. None clears the
                                // property views.
                                if (f.getListTrackerCount() == 1)
                                {
                                    SetActiveObjectForProperty(selObj);
                                }
                                else if (f.getListTrackerCount() > 1)
                                {
                                    SetActiveObjectForProperty(f.GetSelectedILayoutLocatedItems());
                                }
                                else
                                {
                                    SetActiveObjectForProperty(null);
                                }
                            }
                            else
                            {
                                // Objects without a layout, such as a layout or a category, are
                                // shown as they are.
                                this.SetActiveObjectForProperty(selObj);
                            }
                        }
                        else
                        {
                            this.SetActiveObjectForProperty(null);
                        }
                        // A selected layout also activates its design window, after the property
                        // target has been set. Focus then returns to the tree.
                        ProjectLayout projectLayout = selObj as ProjectLayout;

                        if (projectLayout != null)
                        {
                            this.ActivateLayoutDesignWindow(projectLayout);
                            (projWindow as System.Windows.Forms.Control).Select();
                        }
                    }
                    else
                    {
                        this.SetActiveObjectForProperty(null);
                    }

                    this.UpdateFileMenu();
                    this.UpdateEditMenu();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates a preset layout, adds it to the tree, opens its designer and checks the layout
        /// entry limit. A null result skips those steps. The tool menu is refreshed either way.
        /// Reaching the item limit is shown as a warning rather than an error.
        /// </summary>
        private void ProjectWindow_CreatePresetLayoutRequest(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                //Status bar blank
                this.toolStripStatusLabel.Text = string.Empty;

                ProjectPresetLayout newPresetLayout = this.CreatePresetLayout();

                if (newPresetLayout != null)
                {
                    this.UpdateProjectWindow(newPresetLayout);
                    this.ShowLayoutDesign(newPresetLayout);
                    this.CheckLayoutEntryMax();
                }

                this.UpdateToolMenu();
            }
            catch (ExceededMaximumNumberOfItemException ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Creates a category under e.Parent and shows it in the tree. A null result adds nothing.
        /// Reaching the item limit is shown as a warning. Unlike preset layout creation, this
        /// handler does not refresh the tool menu.
        /// </summary>
        private void ProjectWindow_CreateCategoryRequest(object sender, SylaRio.Events.CreateCategoryEventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                //Status bar blank
                this.toolStripStatusLabel.Text = string.Empty;

                ProjectCategory newCategory = this.CreateCategory(e.Parent);

                if (newCategory != null)
                {
                    this.UpdateProjectWindow(newCategory);
                }
            }
            catch (ExceededMaximumNumberOfItemException ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }
    }
}
