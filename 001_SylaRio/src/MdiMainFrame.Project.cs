/*
 * Adds items to the active project from the main window: graphic tables, images, external
 * characters, firmware, internal data files and folders, and copies of sample layouts with the
 * tables they use. The file-adding methods follow one pattern. When the project has no archive
 * path but does have a root directory, they reject a path that matches an existing item. They then
 * check that the file can be read, and only after that ask the project to create the item. The
 * internal data methods first make sure the project is saved as an archive. ImportSampleLayout
 * clones a sample, picks a group, brings in referenced tables through ImportSampleTable, and then
 * adds, saves and shows the layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
namespace SylaRio
{
    partial class MdiMainFrame
    {
        #region Projectチェック


        /// <summary>
        /// Returns null when the path matches a table already in the project. Otherwise it checks
        /// the file and creates the table. Exceptions from the check or from creation are passed on
        /// to the caller.
        /// </summary>
        private ProjectTable AddGraphicTableFile(string filePath)
        {
            DalleTro.Projects.Project activeProject = this.ActiveProject;
            ProjectArchive projectArchive = activeProject.ProjectArchive;
            string rootDirectory = projectArchive.RootDirectory;
            // The duplicate check runs only when ArchivePath is empty and a root directory exists.
            // It compares case-insensitively against the root combined with each relative path.
            // For example, root "C:\p" and relative "t\a.tbl" give "C:\p\t\a.tbl", which matches
            // "c:\P\T\A.TBL".
            if (string.IsNullOrEmpty(projectArchive.ArchivePath) == true && string.IsNullOrEmpty(rootDirectory) == false)
            {
                foreach (DalleTro.Projects.ProjectTable targetTable in activeProject.Tables)
                {
                    string targetPath = Path.Combine(rootDirectory, targetTable.RelativePath);

                    int result = string.Compare(filePath, targetPath, StringComparison.OrdinalIgnoreCase);
                    if (result == 0)
                    {
                        MessageBox.Show(Language.ErrorMessage.SelectedFileAlreadyExist, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }
                }
            }
            ProjectItemFinder projectFinder = new ProjectItemFinder(activeProject);
            // The file is opened here only to be inspected; the finally block closes it whether or
            // not the checks pass.
            GraphicTable graphicTable = GraphicTable.OpenFile(filePath, projectFinder, true);
            try
            {
                // A null result means no device info exists for the file's printer number and
                // input device type. Throwing here still closes the table through the finally
                // block, and no table is created.
                DeviceInfo deviceInfo = DeviceInfo.GetDeviceInfo(graphicTable.LoadedPrinterNo, graphicTable.LoadedInputDeviceType);
                if (deviceInfo == null)
                {
                    throw new InvalidOperationException(Language.ErrorMessage.NotSupportedPrinterFile);
                }
                // A positive result comes with the creator's product version in the warning. The
                // user is only warned, and adding goes on.
                int result = graphicTable.CompareFileVersion(true);
                if (result > 0)
                {
                    string message = string.Format(CultureInfo.InvariantCulture, Language.MessageString.FileNewVersionWarningToAdd, graphicTable.CreatorProductVersion);
                    MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // A corrected error also produces only a warning and does not stop the add.
                bool isErrorCorrected = graphicTable.GetErrorCorrected(true);
                if (isErrorCorrected == true)
                {
                    MessageBox.Show(Language.MessageString.FileErrorCorrectedWarningToAdd, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                graphicTable.Close();
            }
            ProjectTable createTable = null;
            try
            {
                OperationMessageCollection messages;
                createTable = activeProject.CreateLoadGraphicTable(filePath, out messages);
                // The project window is updated with the new table before any creation messages
                // are shown.
                this.UpdateProjectWindow(createTable);
                // Messages are shown in a two-column grid of item name and text, and only when
                // they were not cancelled and at least one exists.
                if (messages != null && messages.Cancel == false && messages.Count > 0)
                {
                    DataTable errorTable = new DataTable();
                    errorTable.Locale = CultureInfo.InvariantCulture;
                    errorTable.Columns.Add(Language.Strings.AddFileItem);
                    errorTable.Columns.Add(Language.Strings.AddFileDescription);
                    foreach (OperationMessage message in messages)
                    {
                        string[] row = new string[2];
                        row[0] = message.ItemName;
                        row[1] = message.Message;
                        errorTable.Rows.Add(row);
                    }
                    using (MessageGridDialog dlg = new MessageGridDialog())
                    {
                        dlg.Text = Language.Strings.AddFileTitle;
                        dlg.DataSource = errorTable;
                        dlg.RowHeadersVisible = false;
                        dlg.ShowDialog();
                    }
                }
            }
            catch
            {
                // If anything fails after the table was created, its TableReference is cleared
                // before the exception is rethrown unchanged.
                if (createTable != null)
                {
                    createTable.TableReference = null;
                }
                throw;
            }
            return createTable;
        }

        /// <summary>
        /// Returns null for a path already used by a project graphic. It throws
        /// InvalidOperationException when the file does not load as a bitmap, and otherwise returns
        /// the created graphic.
        /// </summary>
        private ProjectGraphic AddGraphicFile(string filePath)
        {
            DalleTro.Projects.Project activeProject = this.ActiveProject;

            ProjectArchive projectArchive = activeProject.ProjectArchive;
            string rootDirectory = projectArchive.RootDirectory;
            if (string.IsNullOrEmpty(projectArchive.ArchivePath) == true && string.IsNullOrEmpty(rootDirectory) == false)
            {
                foreach (DalleTro.Projects.ProjectGraphic targetGraphic in activeProject.Graphics)
                {
                    string targetPath = Path.Combine(rootDirectory, targetGraphic.RelativePath);
                    int result = string.Compare(filePath, targetPath, StringComparison.OrdinalIgnoreCase);
                    if (result == 0)
                    {
                        MessageBox.Show(Language.ErrorMessage.SelectedFileAlreadyExist, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }
                }
            }
            try
            {
                // The bitmap is built and disposed at once, only to prove the file decodes as an
                // image. An ArgumentException is wrapped with the original as the inner exception,
                // and other exception types pass through unchanged.
                using (Bitmap bitmap = new Bitmap(filePath))
                {
                }
            }
            catch (ArgumentException e)
            {
                throw new InvalidOperationException(Language.ErrorMessage.NotSupportedFile, e);
            }
            ProjectGraphic createGraphic = activeProject.CreateLoadGraphic(filePath);
            return createGraphic;
        }

        /// <summary>
        /// Accepts either one file or a directory. For a directory, the files directly inside it
        /// (not in subdirectories) all become the source of one external character item.
        /// </summary>
        private DalleTro.Projects.ProjectExChar AddExCharFile(string filePath)
        {
            string[] filePaths;
            if (Directory.Exists(filePath))
            {
                filePaths = Directory.GetFiles(filePath);
            }
            else
            {
                filePaths = new string[] { filePath };
            }

            DalleTro.Projects.Project activeProject = this.ActiveProject;

            ProjectArchive projectArchive = activeProject.ProjectArchive;
            string rootDirectory = projectArchive.RootDirectory;
            if (string.IsNullOrEmpty(projectArchive.ArchivePath) == true && string.IsNullOrEmpty(rootDirectory) == false)
            {
                foreach (DalleTro.Projects.ProjectExChar targetExChar in activeProject.ExChars)
                {
                    string targetPath = Path.Combine(rootDirectory, targetExChar.RelativePath);
                    // Only the first targetPath.Length characters are compared, so a match means
                    // filePath begins with an existing item's path. For example, target "C:\p\ex"
                    // matches "C:\p\ex\a.bmp".
                    int result = string.Compare(filePath, 0, targetPath, 0, targetPath.Length, StringComparison.OrdinalIgnoreCase);
                    if (result == 0)
                    {
                        MessageBox.Show(Language.ErrorMessage.SelectedFileAlreadyExist, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }
                }
            }

            try
            {
                // Every path must decode as a bitmap. The first failure stops the method before
                // anything is created.
                foreach (string path in filePaths)
                {
                    using (Bitmap bitmap = new Bitmap(path))
                    {
                    }
                }
            }
            catch (ArgumentException e)
            {
                throw new InvalidOperationException(Language.ErrorMessage.NotSupportedFile, e);
            }
            ProjectExChar createGraphic = activeProject.CreateLoadExChar(filePaths);
            return createGraphic;
        }

        /// <summary>
        /// No duplicate check is done here. Any exception from creation is rewrapped, with its
        /// message put into the localized invalid-firmware text.
        /// </summary>
        private DalleTro.Projects.ProjectFirmware AddFirmwareFile(string filePath)
        {
            ProjectFirmware createFirmware;
            try
            {
                Project activeProject = this.ActiveProject;
                createFirmware = activeProject.CreateLoadFirmware(filePath);
            }
            catch (Exception e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InvalidFirmwareFile, e.Message);
                throw new InvalidOperationException(message, e);
            }
            return createFirmware;
        }

        #endregion


        /// <summary>
        /// Returns the created items. It returns null when the user declines to save, when the save
        /// returns a nonzero result, when the file dialog is cancelled, or when creation throws. In
        /// the last case the error is shown and not rethrown.
        /// </summary>
        private IList<DalleTro.Projects.ProjectInternal> AddInternal(DalleTro.Projects.ProjectInternal rootInternal)
        {
            IList<DalleTro.Projects.ProjectInternal> newInternals = null;
            // Internal data needs a saved project, so an unsaved one is saved as an archive first.
            // The wait cursor is restored in the finally block even if saving throws.
            if (this.ActiveProject.IsSaved == false)
            {
                DialogResult result = MessageBox.Show(Language.MessageString.SaveProjectForInternalDataFile, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    return null;
                }
                else
                {
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        int saveResult = SavingProjectHelper.SaveAll(this.ActiveProject, DalleTro.Projects.Project.SaveProjectType.Archive, this);
                        if (saveResult != 0)
                        {
                            return null;
                        }
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                    }
                }
            }

            try
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.FileName = string.Empty;
                    dlg.Filter = Language.Strings.FilterMediaFile;
                    dlg.Title = Language.Strings.TitleOpenAddFile;
                    dlg.InitialDirectory = SavingProjectHelper.GetInitialDirectory();
                    dlg.RestoreDirectory = true;
                    // With multiselect on, all chosen file names are passed together and created
                    // under rootInternal.
                    dlg.Multiselect = true;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        DalleTro.Projects.Project activeProject = this.ActiveProject;
                        newInternals = activeProject.CreateLoadInternalDataFile(dlg.FileNames, rootInternal);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return newInternals;
        }

        /// <summary>
        /// Uses the same save gate as AddInternal, then creates a folder named with the localized
        /// new-folder text under rootInternal. Failures are shown to the user and null is returned.
        /// </summary>
        private DalleTro.Projects.ProjectInternal AddNewInternal(DalleTro.Projects.ProjectInternal rootInternal)
        {
            DalleTro.Projects.ProjectInternal internalData = null;
            if (this.ActiveProject.IsSaved == false)
            {
                DialogResult result = MessageBox.Show(Language.MessageString.SaveProjectForInternalDataFolder, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    return null;
                }
                else
                {
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        int saveResult = SavingProjectHelper.SaveAll(this.ActiveProject, DalleTro.Projects.Project.SaveProjectType.Archive, this);
                        if (saveResult != 0)
                        {
                            return null;
                        }
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                    }
                }
            }
            try
            {
                DalleTro.Projects.Project activeProject = this.ActiveProject;
                string initialName = Language.Strings.NewFolder;
                internalData = activeProject.CreateLoadInternalDataFolder(initialName, rootInternal);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return internalData;
        }

        /// <summary>
        /// With no active project, the sample itself is returned. Otherwise the clone is returned,
        /// even when the user backs out at the group or table prompt; in that case the clone is
        /// never added to the project. It throws when an item limit is reached or the printer
        /// differs.
        /// </summary>
        private ProjectLayout ImportSampleLayout(ProjectLayout sampleLayout)
        {
            Project project = this.ActiveProject;
            if (project == null)
            {
                return sampleLayout;
            }
            InputDeviceInfo inputInfo = project.InputDeviceInfo;
            // Preset layouts are checked against PresetFormatNoMax and ordinary layouts against
            // PrintFormatNoMax; templates have no limit. For example, a maximum of 10 with 10
            // layouts already present throws. The check is skipped when there is no input device
            // info.
            if (sampleLayout is ProjectPresetLayout)
            {
                if (inputInfo != null && inputInfo.FormatInfo.PresetFormatNoMax <= project.PresetLayouts.Count)
                {
                    throw new ExceededMaximumNumberOfItemException();
                }
            }
            else if (sampleLayout is ProjectTemplate == false)
            {
                if (inputInfo != null && inputInfo.FormatInfo.PrintFormatNoMax <= project.Layouts.Count)
                {
                    throw new ExceededMaximumNumberOfItemException();
                }
            }
            ProjectLayout newLayout = (ProjectLayout)sampleLayout.Clone();
            // The clone's number is cleared so it does not keep the sample's layout number; its
            // file name keeps the sample's name without the number, which AddLayout numbers anew.
            newLayout.FileLayout.No = 0;
            newLayout.SetFileName(sampleLayout.Name);
            Layout eLabLayout = newLayout.GetLayout();
            DalleTro.Elements.LayoutSettings projectLayoutSettings = project.LayoutSettings;
            DalleTro.Elements.LayoutSettings clonedLayoutSettings = eLabLayout.Settings;
            // The sample must target the project's printer and input device type. Once it does,
            // the project's tax and discount rates replace the sample's.
            if (projectLayoutSettings.PrinterNo != clonedLayoutSettings.PrinterNo ||
                projectLayoutSettings.InputDeviceType != clonedLayoutSettings.InputDeviceType)
            {
                throw new ArgumentException(Language.ErrorMessage.ImportSampleLayoutDifferentPrinter);
            }
            clonedLayoutSettings.TaxRate = projectLayoutSettings.TaxRate;
            clonedLayoutSettings.TaxRate2 = projectLayoutSettings.TaxRate2;
            clonedLayoutSettings.DiscountRate = projectLayoutSettings.DiscountRate;

            ProjectGroup group;
            // Templates and preset layouts get no group. An ordinary layout needs a group without
            // a template, and a null choice ends the import without adding.
            if (newLayout is ProjectTemplate || newLayout is ProjectPresetLayout)
            {
                group = null;
            }
            else
            {
                group = this.SelectGroupWithoutTemplate();
                if (group == null)
                {
                    return newLayout;
                }
            }
            // Referenced tables are offered only when there is no input device info or EntryMax is
            // positive. When EntryMax is 0, the list stays empty.
            bool isTableLimited;
            if (inputInfo == null)
            {
                isTableLimited = true;
            }
            else
            {
                isTableLimited = inputInfo.TableInfo.EntryMax > 0;
            }
            List<ProjectTable> sampleTableList;
            if (isTableLimited == true)
            {
                sampleTableList = new List<ProjectTable>(eLabLayout.ReferencedTables);
                sampleTableList.Sort();
            }
            else
            {
                sampleTableList = new List<ProjectTable>();
            }
            if (sampleTableList.Count > 0)
            {
                DialogResult result = MessageBox.Show(Language.MessageString.ImportSampleTable, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Yes imports every referenced table, and No imports the layout with an empty
                // table list. Cancel or closing the box returns the clone without adding it.
                switch (result)
                {
                    case DialogResult.Yes:
                        break;
                    case DialogResult.No:
                        sampleTableList.Clear();
                        break;
                    default:
                        return newLayout;
                }
            }
            // A false result means the user cancelled an override dialog, so the layout is not
            // added. With an empty list the call still runs, and it sets every nonzero field table
            // number in the layout to 0.
            bool ret = this.ImportSampleTable(sampleTableList, eLabLayout);
            if (ret == true)
            {
                // The finder, delegates and layout finder are set before the layout joins the
                // project. After adding, the layout is saved, open designs are refreshed for the
                // imported tables, the project and archive are saved, and the design is shown.
                newLayout.ProjectFinder = new ProjectItemFinder(project);
                newLayout.SetDelegate();
                eLabLayout.ConstructLayoutFinder(newLayout);
                if (newLayout is ProjectPresetLayout)
                {
                    project.AddPresetLayout((ProjectPresetLayout)newLayout, false);
                }
                else if (newLayout is ProjectTemplate)
                {
                    project.AddTemplate((ProjectTemplate)newLayout);
                }
                else
                {
                    project.AddLayout(newLayout, group);
                }
                project.SaveLayout(newLayout, false);
                this.LayoutDesignAllRefresh(sampleTableList);
                project.SaveProjectAndArchive();
                this.ShowLayoutDesign(newLayout);

                if (newLayout is ProjectTemplate == false)
                {
                    this.CheckLayoutEntryMax();
                }
            }
            return newLayout;
        }

        /// <summary>
        /// For each sample table, decides whether it is added as new, overwrites an existing table,
        /// or is skipped. It then deletes the overwritten tables, adds clones, and points the
        /// layout's field items at the new numbers. Returns false only on cancel.
        /// </summary>
        private bool ImportSampleTable(IList<ProjectTable> tables, Layout referenceLayout)
        {
            int entryMax;
            Project project = this.ActiveProject;
            InputDeviceInfo inputInfo = project.InputDeviceInfo;
            if (inputInfo == null)
            {
                entryMax = 0;
            }
            else
            {
                entryMax = inputInfo.TableInfo.EntryMax;
            }
            Dictionary<int, ProjectTable> replaceMap = new Dictionary<int, ProjectTable>();
            List<ProjectTable> currentTableList = new List<ProjectTable>(project.Tables);
            currentTableList.Sort();
            List<ProjectTable> deleteTableList = new List<ProjectTable>();
            for (int i = 0; i < tables.Count; i++)
            {
                ProjectTable sampleTable = tables[i];
                // The override dialog appears only when EntryMax is positive and current plus
                // incoming tables exceed it. For example, with EntryMax 5, 4 current tables and 3
                // samples, the total is 7, which is more than 5. The first sample may then be
                // added as new (4+0<5), but the second may not (4+1 is not less than 5).
                if (entryMax > 0 && currentTableList.Count + tables.Count > entryMax)
                {
                    bool canSelectNewTable = currentTableList.Count + i < entryMax;
                    using (SampleTableOverrideDialog dlg = new SampleTableOverrideDialog(project, sampleTable, currentTableList, canSelectNewTable))
                    {
                        DialogResult dlgResult = dlg.ShowDialog();
                        switch (dlgResult)
                        {
                            // Yes with no table chosen adds the sample as new, with its number set
                            // to 0. Yes with a table chosen takes that table's number, and that
                            // table is queued for deletion and dropped from the candidates. Any
                            // other result except Cancel skips the sample.
                            case DialogResult.Yes:
                                ProjectTable dlgSelectTable = dlg.SelectedTable;
                                if (dlgSelectTable == null)
                                {
                                    // The map is keyed by the sample's number read before
                                    // FileTable.No is changed.
                                    replaceMap[sampleTable.No] = sampleTable;
                                    sampleTable.FileTable.No = 0;
                                }
                                else
                                {
                                    currentTableList.Remove(dlgSelectTable);
                                    deleteTableList.Add(dlgSelectTable);
                                    replaceMap[sampleTable.No] = sampleTable;
                                    sampleTable.FileTable.No = dlgSelectTable.No;
                                }
                                break;
                            case DialogResult.Cancel:
                                // Cancel returns before any deletion or addition, so the project
                                // is left unchanged.
                                return false;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    replaceMap[sampleTable.No] = sampleTable;
                    sampleTable.FileTable.No = 0;
                }
            }
            // Deletions wait until every dialog has been answered.
            foreach (ProjectTable projectTable in deleteTableList)
            {
                project.DeleteTable(projectTable, false);
            }

            Dictionary<int, ProjectTable> newSampleTables = new Dictionary<int, ProjectTable>();
            List<LayoutItemField> remappedItems = new List<LayoutItemField>();
            foreach (KeyValuePair<int, ProjectTable> pair in replaceMap)
            {
                ProjectTable sampleTable = pair.Value;
                ProjectTable newTable = (ProjectTable)sampleTable.Clone();
                newTable.ProjectFinder = new ProjectItemFinder(project);
                project.AddTable(newTable, true);
                int oldNo = pair.Key;
                int newNo = newTable.No;
                // The remappedItems list stops a field that was already moved from being moved
                // again. For example, if sample 1 becomes 2 and sample 2 becomes 3, a field moved
                // from 1 to 2 would otherwise then be moved to 3.
                foreach (LayoutItem layoutItem in referenceLayout.UserItems)
                {
                    LayoutItemField item = layoutItem as LayoutItemField;
                    if (item != null)
                    {
                        if (item.TableNo == oldNo && remappedItems.Contains(item) == false)
                        {
                            item.SetTableNo(newNo);
                            remappedItems.Add(item);
                        }
                    }
                }
                project.SaveTable(newTable, false);
                // The reference is cleared after saving, and the new table is recorded by its new
                // number for the final pass.
                newTable.TableReference = null;
                newSampleTables[newTable.No] = newTable;
            }
            // Any field whose nonzero table number is not one of the newly added tables is set to
            // 0. This detaches fields from skipped samples.
            foreach (LayoutItem layoutItem in referenceLayout.UserItems)
            {
                LayoutItemField item = layoutItem as LayoutItemField;
                if (item != null)
                {
                    int n = item.TableNo;
                    if (n != 0)
                    {
                        if (newSampleTables.ContainsKey(n) == false)
                        {
                            item.SetTableNo(0);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Considers only groups without a template. If there are none, the result of CreateGroup
        /// is used. If there is one, it is used without asking. If there are several, the user
        /// picks from the names in sorted order. Cancel returns null.
        /// </summary>
        private ProjectGroup SelectGroupWithoutTemplate()
        {
            ProjectGroup group;
            Project project = this.ActiveProject;
            List<ProjectGroup> groupList = new List<ProjectGroup>();
            foreach (ProjectGroup projectGroup in project.Groups)
            {
                if (projectGroup.Template == null)
                {
                    groupList.Add(projectGroup);
                }
            }
            groupList.Sort();
            if (groupList.Count <= 0)
            {
                group = this.CreateGroup();
            }
            else if (groupList.Count == 1)
            {
                group = groupList[0];
            }
            else
            {
                List<string> nameList = new List<string>();
                for (int i = 0; i < groupList.Count; i++)
                {
                    nameList.Add(groupList[i].Name);
                }
                using (GeneralComboBoxDialog dlg = new GeneralComboBoxDialog(nameList.ToArray()))
                {
                    // The dialog title reads as a folder when the project supports categories, and
                    // as a group otherwise.
                    if (project == null ? false : project.IsCategorySupported)
                    {
                        dlg.Text = Language.Strings.TitleSelectFolder;
                    }
                    else
                    {
                        dlg.Text = Language.Strings.TitleSelectGroup;
                    }

                    // The current cursor is saved before the modal dialog and put back after it.
                    Cursor colClusteeCursor = Cursor.Current;

                    DialogResult result = dlg.ShowDialog();

                    Cursor.Current = colClusteeCursor;
                    if (result == DialogResult.OK)
                    {
                        // nameList was built in the same order as the sorted groupList, so the
                        // index maps straight to a group. When names repeat, IndexOf picks the
                        // first one.
                        int index = nameList.IndexOf(dlg.SelectedText);
                        if (index >= 0)
                        {
                            group = groupList[index];
                        }
                        else
                        {
                            group = null;
                        }
                    }
                    else
                    {
                        group = null;
                    }
                }
            }
            return group;
        }
    }
}
