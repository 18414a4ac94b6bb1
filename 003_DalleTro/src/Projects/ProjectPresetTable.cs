/*
 * Represents the project's preset table as a project item. It keeps three things in step: a
 * ProjectFilePresetTable record that is stored in the project file and holds the table's name,
 * directory and settings; a PresetTable document that is opened from the project archive only when
 * GetPresetTable needs it; and wrappers for data column and import settings built over the
 * record's settings. Properties combine these: the path comes from the record, while read-only
 * state and master-edit come from the opened table when there is one. Saving, backups and printer
 * changes go through the opened table, opening it on demand. SetProjectFile writes the settings
 * back into the record before handing it to the project file.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PropertyDisplay;
using DalleTro.Language;

namespace DalleTro.Projects
{
    [Serializable]
    [TypeConverter(typeof(DalleTro.Elements.ProjectPresetTableConverter))]
    public class ProjectPresetTable : ProjectBase
    {
        #region Instance Constructor/Destructor

        /// <summary>
        /// Creates a fresh file record and an in-memory PresetTable, so the table counts as open
        /// from the start.
        /// </summary>
        public ProjectPresetTable(ProjectItemFinder projectFinder)
            : base(projectFinder)
        {
            this.mFilePresetTable = new ProjectFilePresetTable();
            // The file name in the preset folder; saving writes <folder>/PresetTable and the
            // file record keeps both, so the table is read back.
            this.mFilePresetTable.Name = "PresetTable";
            this.mPresetTable = new PresetTable(projectFinder);
            this.mDataColumnSettings = new ProjectDataColumnSettings(
                this.mFilePresetTable.DataColumnSettings);
            this.mImportSettings = new ProjectTableImportSettings(
                this.mFilePresetTable.ImportSettings);
        }

        /// <summary>
        /// Wraps a record read from the project file; the table itself stays closed until
        /// GetPresetTable opens it from the record's path.
        /// </summary>
        public ProjectPresetTable(ProjectFilePresetTable filePresetTable, 
            ProjectItemFinder projectFinder)
            : base(projectFinder)
        {
            this.mFilePresetTable = filePresetTable;
            this.mPresetTable = null;
            this.mDataColumnSettings = new ProjectDataColumnSettings(
                this.mFilePresetTable.DataColumnSettings);
            this.mImportSettings = new ProjectTableImportSettings(
                this.mFilePresetTable.ImportSettings);
        }

        /// <summary>
        /// Wraps an already open table with a new file record, so the record's name and path are
        /// those of a fresh ProjectFilePresetTable, not taken from presetTable.
        /// </summary>
        public ProjectPresetTable(PresetTable presetTable)
            : base(presetTable.ProjectFinder)
        {
            this.mFilePresetTable = new ProjectFilePresetTable();
            this.mPresetTable = presetTable;
            this.mDataColumnSettings = new ProjectDataColumnSettings(
                this.mFilePresetTable.DataColumnSettings);
            this.mImportSettings = new ProjectTableImportSettings(
                this.mFilePresetTable.ImportSettings);
        }

        #endregion

        #region ICloneable メンバ

        /// <summary>
        /// Deep copy in which each part is cloned when present. GetPresetTable is used instead of
        /// the field, so cloning an item whose table has not been opened yet opens it from the
        /// archive first, and the copy gets its own cloned table.
        /// </summary>
        public override object Clone()
        {
            ProjectPresetTable presetTable = (ProjectPresetTable)base.Clone();

            if (this.mFilePresetTable != null)
            {
                presetTable.mFilePresetTable = (ProjectFilePresetTable)this.mFilePresetTable.Clone();
            }

            PresetTable targetPresetTable = this.GetPresetTable();
            if (targetPresetTable != null)
            {
                presetTable.mPresetTable = (PresetTable)targetPresetTable.Clone();
            }

            if (this.mDataColumnSettings != null)
            {
                presetTable.mDataColumnSettings = (ProjectDataColumnSettings)this.mDataColumnSettings.Clone();
            }

            if (this.mImportSettings != null)
            {
                presetTable.mImportSettings = (ProjectTableImportSettings)this.mImportSettings.Clone();
            }

            return presetTable;
        }

        /// <summary>
        /// Copies the project-level data without the table: the copy's PresetTable is null, so it
        /// reopens from the same path on first use.
        /// </summary>
        public virtual object CloneProject()
        {
            ProjectPresetTable projectPresetTable = (ProjectPresetTable)base.Clone();   // 参照はコピーしない.

            if (this.mFilePresetTable != null)
            {
                projectPresetTable.mFilePresetTable = (ProjectFilePresetTable)this.mFilePresetTable.Clone();
                // The record's Path is assigned from the source after cloning so the copy points
                // at the same directory.
                projectPresetTable.mFilePresetTable.Path = this.mFilePresetTable.Path;
            }

            projectPresetTable.mPresetTable = null;

            if (this.mDataColumnSettings != null)
            {
                projectPresetTable.mDataColumnSettings = (ProjectDataColumnSettings)this.mDataColumnSettings.Clone();
            }

            if (this.mImportSettings != null)
            {
                projectPresetTable.mImportSettings = (ProjectTableImportSettings)this.mImportSettings.Clone();
            }

            return projectPresetTable;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// Empty when either the directory or the name is missing. Otherwise, for example,
        /// directory "Proj\Preset" and name "PresetTable" give "Proj\Preset\PresetTable" plus the
        /// extension PathUtils returns for whether this is a preset-table project.
        /// </summary>
        [Browsable(false)]
        public override string RelativePath
        {
            get
            {
                string relativePath;
                string relativeDirectoryPath = this.RelativeDirectoryPath;
                string name = this.mFilePresetTable.Name;
                if (string.IsNullOrEmpty(relativeDirectoryPath) || string.IsNullOrEmpty(name))
                {
                    relativePath = string.Empty;
                }
                else
                {
                    PathUtils utils = PathUtils.GetInstanceForProject(this.ProjectFinder.Project);
                    relativePath = Path.Combine(relativeDirectoryPath, name);
                    relativePath += utils.PresetTableExtension(this.ProjectFinder.IsPresetTableProject);
                }

                return relativePath;
            }
        }

        [LocalizedDisplayName("DisplayNameTableName")]
        [Browsable(true)]
        [ReadOnly(true)]
        public string DisplayName
        {
            get
            {
                return ObjectStrings.PresetTable;
            }
        }

        /// <summary>
        /// Assigning null closes the current table before dropping it; assigning another table
        /// replaces the reference without closing the old one.
        /// </summary>
        [Browsable(false)]
        public PresetTable PresetTableReference
        {
            get
            {
                return this.mPresetTable;
            }
            set
            {
                if (value == null && this.mPresetTable != null)
                {
                    this.mPresetTable.Close();
                }
                this.mPresetTable = value;
            }
        }

        /// <summary>
        /// Keeps an open table pointing at the same finder as this item.
        /// </summary>
        [Browsable(false)]
        public override ProjectItemFinder ProjectFinder
        {
            get
            {
                return base.ProjectFinder;
            }
            set
            {
                base.ProjectFinder = value;
                if (this.mPresetTable != null)
                {
                    this.mPresetTable.ProjectFinder = this.mProjectFinder;
                }
            }
        }

        [Browsable(false)]
        public override string FileName
        {
            get
            {
                return this.mFilePresetTable.Name;
            }
        }

        /// <summary>
        /// Directory of the table inside the project, stored in the file record; only a real change
        /// sets IsChanged.
        /// </summary>
        [Browsable(false)]
        public string RelativeDirectoryPath
        {
            get
            {
                return this.mFilePresetTable.Path;
            }
            set
            {
                string oldValue = this.mFilePresetTable.Path;
                if (oldValue != value)
                {
                    this.mFilePresetTable.Path = value;
                    this.IsChanged = true;
                }
            }
        }

        /// <summary>
        /// Reports true while the table is not open, and a set is ignored in that state; only a
        /// change on an open table marks this item changed.
        /// </summary>
        [LocalizedDisplayName("DisplayNameIsEnabledMasterEdit")]
        [Browsable(true)]
        public bool IsEnabledMasterEdit
        {
            get
            {
                return this.mPresetTable == null || this.mPresetTable.IsEnabledMasterEdit;
            }
            set
            {
                if (this.mPresetTable != null)
                {
                    bool oldValue = this.mPresetTable.IsEnabledMasterEdit;
                    if (oldValue != value)
                    {
                        this.mPresetTable.IsEnabledMasterEdit = value;
                        this.IsChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the read-only flag in the project archive, using the open table's path or, when
        /// nothing is open, the computed path. Without a path it uses the base value, and any
        /// exception from the archive lookup is treated as not read-only.
        /// </summary>
        protected override bool InternalReadOnly
        {
            get
            {
                string fullName;
                if (this.mPresetTable == null)
                {
                    fullName = this.RelativePath;
                }
                else
                {
                    fullName = this.mPresetTable.RelativePath;
                }

                bool isReadOnly;
                if (string.IsNullOrEmpty(fullName))
                {
                    isReadOnly = base.InternalReadOnly;
                }
                else
                {
                    try
                    {
                        ProjectArchive projectArchive = this.mProjectFinder.ProjectArchive;
                        ProjectArchiveFileInfo projectArchiveFileInfo = projectArchive.GetFileInfo(fullName);
                        isReadOnly = projectArchiveFileInfo.IsReadOnly;
                    }
                    catch
                    {
                        // 内部情報なし.
                        isReadOnly = false;
                    }
                }

                return isReadOnly;
            }
        }

        /// <summary>
        /// Decides by extension: a path whose extension matches neither of the two preset table
        /// extensions, compared case-insensitively, belongs to another application. Without a path
        /// it defers to the base class.
        /// </summary>
        protected override bool IsInternalBelongingToOtherApp
        {
            get
            {
                string fullName;
                if (this.mPresetTable == null)
                {
                    fullName = this.RelativePath;
                }
                else
                {
                    fullName = this.mPresetTable.RelativePath;
                }

                bool isOtherApp;
                if (string.IsNullOrEmpty(fullName))
                {
                    isOtherApp = base.InternalReadOnly;
                }
                else
                {
                    string extension = Path.GetExtension(fullName);
                    PathUtils utils = PathUtils.Default;
                    isOtherApp = !(
                        string.Compare(extension, utils.PresetTableExtension(false), StringComparison.OrdinalIgnoreCase) == 0
                        || string.Compare(extension, utils.PresetTableExtension(true), StringComparison.OrdinalIgnoreCase) == 0);
                }

                return isOtherApp;
            }
        }

        /// <summary>
        /// The item counts as changed if the item itself or either settings wrapper is changed.
        /// Setting false clears all three; setting true marks only the item.
        /// </summary>
        public override bool IsChanged
        {
            get
            {
                bool isChanged = base.IsChanged;
                if (!isChanged)
                {
                    isChanged = this.mDataColumnSettings.IsChanged;
                }
                if (!isChanged)
                {
                    isChanged = this.mImportSettings.IsChanged;
                }
                return isChanged;
            }
            set
            {
                base.IsChanged = value;
                if (!value)
                {
                    this.mDataColumnSettings.IsChanged = value;
                    this.mImportSettings.IsChanged = value;
                }
            }
        }

        /// <summary>
        /// True only when a table is open and has a path; an unopened table counts as unsaved.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsSaved
        {
            get
            {
                return this.mPresetTable != null && !string.IsNullOrEmpty(this.mPresetTable.RelativePath);
            }
        }

        [Browsable(false)]
        public ProjectDataColumnSettings DataColumnSettings
        {
            get
            {
                return this.mDataColumnSettings;
            }
        }

        [Browsable(false)]
        public ProjectTableImportSettings ImportSettings
        {
            get
            {
                return this.mImportSettings;
            }
        }

        #endregion

        public override string ToString()
        {
            return ObjectStrings.PresetTable;
        }

        /// <summary>
        /// Combines the folder name Project derives for projectName with PathUtils.PresetFolder.
        /// </summary>
        public static string GetDefaultRelativeDirectoryPath(string projectName)
        {
            string projectFolderName = Project.GetProjectFolderName(projectName);
            string relativeDirectoryPath = Path.Combine(
                projectFolderName,
                 PathUtils.PresetFolder);
            return relativeDirectoryPath;
        }

        /// <summary>
        /// Opens the table lazily from RelativePath and caches it; returns null when there is no
        /// path and nothing is open. The open is first tried with the last argument false and
        /// repeated with true when access is denied. A table from another application is converted
        /// to the project's printer and input device when either differs, and the change flags are
        /// then cleared so the conversion is not treated as an edit.
        /// </summary>
        public PresetTable GetPresetTable()
        {
            if (this.mPresetTable == null)
            {
                string fullName = this.RelativePath;
                if (!string.IsNullOrEmpty(fullName))
                {
                    try
                    {
                        this.mPresetTable = PresetTable.Open(this.RelativePath,
                            this.mProjectFinder, false);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        this.mPresetTable = PresetTable.Open(this.RelativePath,
                            this.mProjectFinder, true);
                    }

                    if (this.IsBelongingToOtherApp)
                    {
                        // 他アプリのデータなら、プリンタが異なる場合がある.
                        PrinterInfos.DeviceInfo projectDeviceInfo = this.ProjectFinder.DeviceInfo;
                        PrinterInfos.DeviceInfo presetTableDeviceInfo = mPresetTable.DeviceInfo;

                        if (projectDeviceInfo != null && presetTableDeviceInfo != null)
                        {
                            // Printers are compared by number and input devices by their type
                            // string; both device infos must be non-null for the comparison to
                            // run.
                            bool printerChanged = projectDeviceInfo.PrinterInfo.No != presetTableDeviceInfo.PrinterInfo.No;
                            bool inputDeviceChanged = projectDeviceInfo.InputDeviceInfo.DeviceTypeString != presetTableDeviceInfo.InputDeviceInfo.DeviceTypeString;
                            if (printerChanged || inputDeviceChanged)
                            {
                                // ChangePrinter calls GetPresetTable again, which returns the
                                // table just cached in mPresetTable without reopening it.
                                this.ChangePrinter(projectDeviceInfo);
                                this.IsChanged = false;
                                this.mPresetTable.IsChanged = false;
                            }
                        }
                    }
                }
            }
            return this.mPresetTable;
        }

        /// <summary>
        /// Does nothing when the table was never opened.
        /// </summary>
        public void Save()
        {
            if (this.mPresetTable != null)
            {
                this.mPresetTable.Save();
                this.mPresetTable.IsChanged = false;
            }
        }

        /// <summary>
        /// Saves the table under a new location. Only the directory part of relativePath is kept in
        /// the record; the file name stays mFilePresetTable.Name. An open table is converted to the
        /// project's printer if needed and saved through PresetTable.SaveAs; when no table is open,
        /// the archive copies the file from the old path to relativePath instead.
        /// </summary>
        public void SaveAs(string relativePath)
        {
            PresetTable unsavedPresetTable;
            PresetTable savedPresetTable = this.PresetTableReference;
            // The old path is read before RelativeDirectoryPath changes below, because afterwards
            // RelativePath already points at the new directory.
            string relativePath_ = this.RelativePath;
            if (string.IsNullOrEmpty(relativePath_))
            {
                // With no current path, GetPresetTable cannot open anything and returns only a
                // table already held in memory, which may be null.
                unsavedPresetTable = this.GetPresetTable();
            }
            else
            {
                unsavedPresetTable = savedPresetTable;
            }

            if (unsavedPresetTable != null)
            {
                PrinterInfos.DeviceInfo projectDeviceInfo = this.ProjectFinder.DeviceInfo;
                PrinterInfos.DeviceInfo presetTableDeviceInfo = unsavedPresetTable.DeviceInfo;
                if (projectDeviceInfo.PrinterInfo.No != presetTableDeviceInfo.PrinterInfo.No
                    || projectDeviceInfo.InputDeviceInfo.DeviceTypeString != presetTableDeviceInfo.InputDeviceInfo.DeviceTypeString)
                {
                    this.ChangePrinter(projectDeviceInfo);
                    this.IsChanged = false;
                    this.mPresetTable.IsChanged = false;
                }
            }

            this.RelativeDirectoryPath = Path.GetDirectoryName(relativePath);
            if (unsavedPresetTable == null)
            {
                ProjectArchive projectArchive = this.mProjectFinder.ProjectArchive;
                projectArchive.CreateFileToSaveAs(relativePath_, relativePath);
            }
            else
            {
                unsavedPresetTable.SaveAs(relativePath);
            }

            if (savedPresetTable == null)
            {
                this.PresetTableReference = null;   // 直接閉じなくていいので注意.
            }
        }

        public void SaveBackup(ProjectArchive projectArchive)
        {
            if (this.mPresetTable != null)
            {
                this.mPresetTable.SaveBackup(projectArchive);
            }
        }

        /// <summary>
        /// Opens the table if needed, writes its backup into the given archive at relativePath and
        /// copies this item's read-only state onto that entry. A table opened only for this call is
        /// closed and dropped afterwards.
        /// </summary>
        public void SaveBackupAs(ProjectArchive projectArchive, string relativePath)
        {
            PresetTable savedPresetTable = this.PresetTableReference;
            PresetTable presetTable = this.GetPresetTable();

            presetTable.SaveBackupAs(projectArchive, relativePath);
            // Evaluated while the table is open, so InternalReadOnly uses the open table's own
            // path.
            projectArchive.SetReadOnly(relativePath, this.InternalReadOnly);
            if (savedPresetTable == null)
            {
                if (this.mPresetTable != null)
                {
                    this.mPresetTable.Close();
                }
                this.mPresetTable = null;
            }
        }

        /// <summary>
        /// Preset table items cannot be removed; every call throws.
        /// </summary>
        public override void Remove()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Copies the current settings objects into the record before giving it to the project
        /// file, so the project file receives the settings as they are at the time of this call.
        /// </summary>
        public void SetProjectFile(ProjectFile projectFile)
        {
            this.mFilePresetTable.DataColumnSettings = this.mDataColumnSettings.FileDataColumnSettings;
            this.mFilePresetTable.ImportSettings = this.mImportSettings.FileTableImportSettings;
            projectFile.PresetTable = this.mFilePresetTable;
        }

        /// <summary>
        /// Opens the table first, so the conversion also works on an item whose table was never
        /// opened. The returned messages are tagged with the preset table type and display name.
        /// </summary>
        public override OperationMessageCollection ChangePrinter(PrinterInfos.DeviceInfo newDeviceInfo)
        {
            this.GetPresetTable();

            OperationMessageCollection messages = this.mPresetTable.ChangePrinter(newDeviceInfo);

            this.SetMessageFileInfo(messages);

            return messages;
        }

        /// <summary>
        /// Virtual so a derived item can tag messages with a different file type or name.
        /// </summary>
        protected virtual void SetMessageFileInfo(OperationMessageCollection messages)
        {
            messages.SetFileInfo(MessageFileTypes.PresetTable, this.ToString());
        }

        /// <summary>
        /// The file record kept in the project file; every constructor sets it.
        /// </summary>
        private Files.ProjectFilePresetTable mFilePresetTable;
        /// <summary>
        /// Null until the table is opened or assigned; use GetPresetTable when the table must be
        /// available.
        /// </summary>
        private Elements.PresetTable mPresetTable;
        private ProjectDataColumnSettings mDataColumnSettings;
        private ProjectTableImportSettings mImportSettings;
    }
}
