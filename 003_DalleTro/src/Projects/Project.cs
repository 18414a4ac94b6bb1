/*
 * Holds one open project in memory: a ProjectArchive, a ProjectFile model, layout settings, and
 * editable wrappers for the preset table, preset layouts, categories, groups, tables, graphics,
 * external characters, internals, firmware and expanded parameter. One constructor builds a new
 * project from supplied settings. The other opens a project file or archive, converts each file
 * record into a wrapper and binds it to a ProjectItemFinder pointing at this project. Clone and
 * CloneProject copy the whole object graph and point every copied wrapper's finder at the copy.
 * Most properties report stored file flags only when the input device supports them, and setters
 * set mIsChanged only when a stored value actually changes.
 */
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using SystemPath = System.IO.Path;

namespace DalleTro.Projects
{
    [TypeConverterAttribute(typeof(ProjectConverter))]
    public partial class Project : ICloneable
    {
        /// <summary>
        /// Created first in both constructors so the catch blocks can dispose it if later steps
        /// throw; MemberwiseClone copies the reference, so a clone uses the same archive object.
        /// </summary>
        private ProjectArchive mProjectArchive;
        /// <summary>
        /// Parsed project file; property setters write their raw values here, and getters filter
        /// them through device capabilities.
        /// </summary>
        protected ProjectFile mFile;
        protected LayoutSettings mSettings;
        /// <summary>
        /// A non-null value is what makes IsPresetTableProject true, which in turn enables the
        /// preset-only flags further down.
        /// </summary>
        protected ProjectPresetTable mPresetTable;
        protected System.Collections.Generic.List<ProjectPresetLayout> mPresetLayouts;
        protected System.Collections.Generic.List<ProjectCategory> mCategories;
        protected System.Collections.Generic.List<ProjectGroup> mGroups;
        protected System.Collections.Generic.List<ProjectTable> mTables;
        protected System.Collections.Generic.List<ProjectGraphic> mGraphics;
        protected System.Collections.Generic.List<ProjectExChar> mExChars;
        /// <summary>
        /// Null when the loaded file has no internals, and never assigned by the settings-based
        /// constructor, so readers must handle null as well as an empty list.
        /// </summary>
        protected System.Collections.Generic.List<ProjectInternal> mInternals;
        protected ProjectFirmware mFirmware;
        protected SettingContainMaster mSettingContainMaster;
        protected ProjectExpandedParameter mExpandedParameter;
        /// <summary>
        /// Set by the setters below only when a stored value really changes, and cleared at the end
        /// of loading so that opening a file does not count as an edit.
        /// </summary>
        protected bool mIsChanged;
        private UserConfigurations mUserConfiguration;
        private IProgress mProgress;
        private bool mSuspectedRealTimeDataOFF;
        /// <summary>
        /// True only when the loading constructor had no device info and UpgradeInputDeviceVersion
        /// reported an upgrade; false whenever a device was supplied.
        /// </summary>
        private bool mIsInputDeviceVersionUpgraded;

        /// <summary>
        /// Deep-copies the file, settings, preset table, firmware and every element list. Members
        /// that are not reassigned here come from MemberwiseClone unchanged, so the archive,
        /// setting contain master, expanded parameter, user configuration, progress and flags are
        /// the same objects in both projects.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies only the list references, so each list is rebuilt below. If
            // the lists were shared, adding or removing an item in one project would also change
            // the other.
            Project newProject = (Project)MemberwiseClone();
            if (mFile != null)
            {
                newProject.mFile = (ProjectFile)mFile.Clone();
            }
            if (mPresetTable != null)
            {
                ProjectPresetTable item = (ProjectPresetTable)mPresetTable.Clone();
                // A cloned item would still carry a finder bound to the source project; a fresh
                // finder makes its lookups resolve against newProject instead.
                item.ProjectFinder = new ProjectItemFinder(newProject);
                newProject.mPresetTable = item;
            }
            if (mPresetLayouts != null)
            {
                newProject.mPresetLayouts = new System.Collections.Generic.List<ProjectPresetLayout>();
                foreach (ProjectPresetLayout layout in mPresetLayouts)
                {
                    // Null entries are copied as null so every item keeps its index; for example,
                    // a source list [A, null, B] becomes [A', null, B'].
                    if (layout == null)
                    {
                        newProject.mPresetLayouts.Add(null);
                    }
                    else
                    {
                        ProjectPresetLayout item = (ProjectPresetLayout)layout.Clone();
                        item.ProjectFinder = new ProjectItemFinder(newProject);
                        newProject.mPresetLayouts.Add(item);
                    }
                }
            }
            if (mCategories != null)
            {
                newProject.mCategories = new System.Collections.Generic.List<ProjectCategory>();
                foreach (ProjectCategory category in mCategories)
                {
                    if (category == null)
                    {
                        newProject.mCategories.Add(null);
                    }
                    else
                    {
                        ProjectCategory item = (ProjectCategory)category.Clone();
                        item.ProjectFinder = new ProjectItemFinder(newProject);
                        newProject.mCategories.Add(item);
                    }
                }
            }
            if (mGroups != null)
            {
                newProject.mGroups = new System.Collections.Generic.List<ProjectGroup>();
                foreach (ProjectGroup group in mGroups)
                {
                    if (group == null)
                    {
                        newProject.mGroups.Add(null);
                    }
                    else
                    {
                        ProjectGroup item = (ProjectGroup)group.Clone();
                        item.ProjectFinder = new ProjectItemFinder(newProject);
                        newProject.mGroups.Add(item);
                    }
                }
            }
            if (mTables != null)
            {
                newProject.mTables = new System.Collections.Generic.List<ProjectTable>();
                foreach (ProjectTable table in mTables)
                {
                    if (table == null)
                    {
                        newProject.mTables.Add(null);
                    }
                    else
                    {
                        ProjectTable item = (ProjectTable)table.Clone();
                        item.ProjectFinder = new ProjectItemFinder(newProject);
                        newProject.mTables.Add(item);
                    }
                }
            }
            if (mExChars != null)
            {
                newProject.mExChars = new System.Collections.Generic.List<ProjectExChar>();
                foreach (ProjectExChar exChar in mExChars)
                {
                    if (exChar == null)
                    {
                        newProject.mExChars.Add(null);
                    }
                    else
                    {
                        ProjectExChar item = (ProjectExChar)exChar.Clone();
                        item.ProjectFinder = new ProjectItemFinder(newProject);
                        newProject.mExChars.Add(item);
                    }
                }
            }
            if (mGraphics != null)
            {
                newProject.mGraphics = new System.Collections.Generic.List<ProjectGraphic>();
                foreach (ProjectGraphic graphic in mGraphics)
                {
                    if (graphic == null)
                    {
                        newProject.mGraphics.Add(null);
                    }
                    else
                    {
                        ProjectGraphic item = (ProjectGraphic)graphic.Clone();
                        item.ProjectFinder = new ProjectItemFinder(newProject);
                        newProject.mGraphics.Add(item);
                    }
                }
            }
            if (mInternals != null)
            {
                newProject.mInternals = new System.Collections.Generic.List<ProjectInternal>();
                foreach (ProjectInternal internal_ in mInternals)
                {
                    if (internal_ == null)
                    {
                        newProject.mInternals.Add(null);
                    }
                    else
                    {
                        ProjectInternal item = (ProjectInternal)internal_.Clone();
                        item.ProjectFinder = new ProjectItemFinder(newProject);
                        newProject.mInternals.Add(item);
                    }
                }
            }
            // Firmware is a single optional object rather than a list, but it gets the same
            // re-bound finder as the list items.
            if (mFirmware != null)
            {
                ProjectFirmware item = (ProjectFirmware)mFirmware.Clone();
                item.ProjectFinder = new ProjectItemFinder(newProject);
                newProject.mFirmware = item;
            }
            // Settings are cloned but their finder is not replaced here, unlike the element items
            // above.
            if (mSettings != null)
            {
                newProject.mSettings = (LayoutSettings)mSettings.Clone();
            }
            return newProject;
        }

        /// <summary>
        /// Same wiring as Clone, except that the preset table, groups, tables, external characters,
        /// graphics, internals and firmware are copied with their own CloneProject. The file,
        /// preset layouts, categories and settings still use plain Clone.
        /// </summary>
        public object CloneProject()
        {
            Project newProject = (Project)MemberwiseClone();
            if (mFile != null)
            {
                newProject.mFile = (ProjectFile)mFile.Clone();
            }
            if (mPresetTable != null)
            {
                ProjectPresetTable item = (ProjectPresetTable)mPresetTable.CloneProject();
                item.ProjectFinder = new ProjectItemFinder(newProject);
                newProject.mPresetTable = item;
            }
            if (mPresetLayouts != null)
            {
                newProject.mPresetLayouts = new System.Collections.Generic.List<ProjectPresetLayout>();
                foreach (ProjectPresetLayout layout in mPresetLayouts)
                {
                    if (layout == null)
                    {
                        newProject.mPresetLayouts.Add(null);
                    }
                    else
                    {
                        ProjectPresetLayout item = (ProjectPresetLayout)layout.Clone();
                        item.ProjectFinder = new ProjectItemFinder(newProject);
                        newProject.mPresetLayouts.Add(item);
                    }
                }
            }
            if (mCategories != null)
            {
                newProject.mCategories = new System.Collections.Generic.List<ProjectCategory>();
                foreach (ProjectCategory category in mCategories)
                {
                    if (category == null)
                    {
                        newProject.mCategories.Add(null);
                    }
                    else
                    {
                        ProjectCategory item = (ProjectCategory)category.Clone();
                        item.ProjectFinder = new ProjectItemFinder(newProject);
                        newProject.mCategories.Add(item);
                    }
                }
            }
            if (mGroups != null)
            {
                newProject.mGroups = new System.Collections.Generic.List<ProjectGroup>();
                foreach (ProjectGroup group in mGroups)
                {
                    if (group == null)
                    {
                        newProject.mGroups.Add(null);
                    }
                    else
                    {
                        ProjectGroup item = (ProjectGroup)group.CloneProject();
                        item.ProjectFinder = new ProjectItemFinder(newProject);
                        newProject.mGroups.Add(item);
                    }
                }
            }
            if (mTables != null)
            {
                newProject.mTables = new System.Collections.Generic.List<ProjectTable>();
                foreach (ProjectTable table in mTables)
                {
                    if (table == null)
                    {
                        newProject.mTables.Add(null);
                    }
                    else
                    {
                        ProjectTable item = (ProjectTable)table.CloneProject();
                        item.ProjectFinder = new ProjectItemFinder(newProject);
                        newProject.mTables.Add(item);
                    }
                }
            }
            if (mExChars != null)
            {
                newProject.mExChars = new System.Collections.Generic.List<ProjectExChar>();
                foreach (ProjectExChar exChar in mExChars)
                {
                    if (exChar == null)
                    {
                        newProject.mExChars.Add(null);
                    }
                    else
                    {
                        ProjectExChar item = (ProjectExChar)exChar.CloneProject();
                        item.ProjectFinder = new ProjectItemFinder(newProject);
                        newProject.mExChars.Add(item);
                    }
                }
            }
            if (mGraphics != null)
            {
                newProject.mGraphics = new System.Collections.Generic.List<ProjectGraphic>();
                foreach (ProjectGraphic graphic in mGraphics)
                {
                    if (graphic == null)
                    {
                        newProject.mGraphics.Add(null);
                    }
                    else
                    {
                        ProjectGraphic item = (ProjectGraphic)graphic.CloneProject();
                        item.ProjectFinder = new ProjectItemFinder(newProject);
                        newProject.mGraphics.Add(item);
                    }
                }
            }
            if (mInternals != null)
            {
                newProject.mInternals = new System.Collections.Generic.List<ProjectInternal>();
                foreach (ProjectInternal internal_ in mInternals)
                {
                    if (internal_ == null)
                    {
                        newProject.mInternals.Add(null);
                    }
                    else
                    {
                        ProjectInternal item = (ProjectInternal)internal_.CloneProject();
                        item.ProjectFinder = new ProjectItemFinder(newProject);
                        newProject.mInternals.Add(item);
                    }
                }
            }
            if (mFirmware != null)
            {
                ProjectFirmware item = (ProjectFirmware)mFirmware.CloneProject();
                item.ProjectFinder = new ProjectItemFinder(newProject);
                newProject.mFirmware = item;
            }
            if (mSettings != null)
            {
                newProject.mSettings = (LayoutSettings)mSettings.Clone();
            }
            return newProject;
        }

        #region Constructor, Destructor

        /// <summary>
        /// Builds a new, unsaved project. When presetTable is true, an empty preset table bound to
        /// this project is created, and that makes it a preset-table project. Internals, firmware
        /// and the expanded parameter stay null, and mIsChanged keeps its default of false.
        /// </summary>
        public Project(LayoutSettings settings, bool presetTable, SettingContainMaster settingContainMaster, UserConfigurations userConfiguration, IProgress progress)
        {
            try
            {
                mProjectArchive = new ProjectArchive();
                // The file model is attached to the archive created just above, so the archive
                // must exist before the file is built.
                mFile = new ProjectFile(mProjectArchive);
                mSettings = settings;
                if (presetTable)
                {
                    // The finder holds a reference to this project before construction finishes;
                    // the preset table keeps it for later lookups.
                    ProjectItemFinder projectFinder = new ProjectItemFinder(this);
                    mPresetTable = new ProjectPresetTable(projectFinder);
                }
                else
                {
                    mPresetTable = null;
                }
                mPresetLayouts = new System.Collections.Generic.List<ProjectPresetLayout>();
                mCategories = new System.Collections.Generic.List<ProjectCategory>();
                mGroups = new System.Collections.Generic.List<ProjectGroup>();
                mTables = new System.Collections.Generic.List<ProjectTable>();
                mExChars = new System.Collections.Generic.List<ProjectExChar>();
                mGraphics = new System.Collections.Generic.List<ProjectGraphic>();
                mUserConfiguration = userConfiguration;
                mProgress = progress;

                mSettingContainMaster = settingContainMaster;

                // With null settings, the four file flags keep their ProjectFile defaults and no
                // initial or fixed tables are created.
                if (mSettings != null)
                {
                    InputDeviceInfo inputDeviceInfo = mSettings.InputDeviceInfo;
                    mFile.PrintHistoryOutput = inputDeviceInfo.FormatInfo.IsAvailablePrintHistory;
                    mFile.ConditionTableOutput = inputDeviceInfo.FormatInfo.IsAvailableConditionTable;
                    mFile.IsGraphicTableEnabled = inputDeviceInfo.IsAvailableGraphicField;
                    mFile.IsDateTimeEnabled = inputDeviceInfo.IsAvailableDateTime;

                    // Initial-use tables are created before the fixed tables, and both receive the
                    // same device info that set the flags above.
                    CreateInitialUseTables(inputDeviceInfo);
                    CreateFixedTables(inputDeviceInfo);
                }
            }
            catch (Exception exception)
            {
                // Releases the archive created at the start before the exception propagates, so a
                // failed construction leaves no open archive behind.
                if (mProjectArchive != null)
                {
                    mProjectArchive.Dispose();
                    mProjectArchive = null;
                }
                throw exception;
            }
        }

        /// <summary>
        /// Opens an existing project. projectFileName is either a plain project file under
        /// rootDirectory or an archive that contains one. If deviceInfo is given, its input device
        /// replaces the type, subtype and version stored in the file. Every file record is then
        /// converted into an editable wrapper bound to this project.
        /// </summary>
        public Project(string rootDirectory, string projectFileName, bool readOnly, UserConfigurations userConfiguration,
                IProgress progress, DeviceInfo deviceInfo)
        {
            try
            {
                InputDeviceInfo inputDeviceInfo;
                string ext = SystemPath.GetExtension(projectFileName);
                PathUtils pathUtils = PathUtils.Default;
                string archivePath = null;
                // A case-insensitive extension match means projectFileName is itself a project
                // file: the archive wraps rootDirectory, and the name is used directly as the path
                // to open.
                foreach (string basicExt in pathUtils.ReadableProjectExtensions)
                {
                    int i = string.Compare(ext, basicExt, StringComparison.OrdinalIgnoreCase);
                    if (i == 0)
                    {
                        mProjectArchive = new ProjectArchive(rootDirectory);
                        archivePath = projectFileName;
                        break;
                    }
                }
                // No match means the name is treated as an archive, and the project file is looked
                // up among its top-level entries.
                if (string.IsNullOrEmpty(archivePath))
                {
                    try
                    {
                        mProjectArchive = new ProjectArchive(rootDirectory, projectFileName);
                        System.Collections.Generic.List<string> projectFilePaths = new System.Collections.Generic.List<string>();
                        foreach (string bext in pathUtils.ReadableProjectExtensions)
                        {
                            string[] paths = mProjectArchive.GetFiles(string.Empty, bext, SearchOption.TopDirectoryOnly);
                            if (paths != null)
                            {
                                projectFilePaths.AddRange(paths);
                            }
                        }
                        // Exactly one candidate across all readable extensions is accepted. For
                        // example, one hit gives that path, while zero or two hits leave
                        // archivePath empty.
                        if (projectFilePaths.Count == 1)
                        {
                            archivePath = projectFilePaths[0];
                        }
                        else
                        {
                            archivePath = string.Empty;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while opening or scanning the archive is rethrown as an
                        // IOException. A non-empty inner message is appended on a new line in
                        // parentheses, such as the base message followed by "\n(Access denied)".
                        string message = ErrorMessage.FailedToLoadFile;
                        if (!string.IsNullOrEmpty(ex.Message))
                        {
                            message += "\n(" + ex.Message + ")";
                        }
                        throw new IOException(message, ex);
                    }
                }

                // Read project file.
                mFile = ProjectFile.Open(archivePath, mProjectArchive, readOnly);
                // A null deviceInfo and a deviceInfo without input device info both take the
                // upgrade path.
                if (deviceInfo == null)
                {
                    inputDeviceInfo = null;
                }
                else
                {
                    inputDeviceInfo = deviceInfo.InputDeviceInfo;
                }
                if (inputDeviceInfo == null)
                {
                    // Upgrade input deivce version
                    mIsInputDeviceVersionUpgraded = UpgradeInputDeviceVersion(mFile);
                }
                else
                {
                    // Merge with given criteria.
                    LayoutFileSettings projectSettings = mFile.DefaultLayoutSettings;
                    // The supplied device's identity overrides what the file recorded. These
                    // writes happen before the LayoutSettings construction below reads
                    // mFile.DefaultLayoutSettings.
                    projectSettings.InputDeviceType = inputDeviceInfo.DeviceTypeString;
                    projectSettings.InputDeviceSubtype = inputDeviceInfo.Subtype;
                    projectSettings.InputDeviceVersion = inputDeviceInfo.DeviceVersion;
                    mIsInputDeviceVersionUpgraded = false;
                }

                // Convert layout file to element layout.
                ProjectItemFinder finder = new ProjectItemFinder(this);
                if (mFile.PresetTable == null)
                {
                    mPresetTable = null;
                }
                else
                {
                    mPresetTable = new ProjectPresetTable(mFile.PresetTable, finder);
                }
                // Both properties checked a few lines below read through this object, so it must
                // be assigned before that check.
                mSettings = new LayoutSettings(mFile.DefaultLayoutSettings, deviceInfo, finder);
                // The setting contain master is built only if the file has one; otherwise the
                // field stays null, and the related flags report false.
                if (mFile.SettingContainMaster != null)
                {
                    mSettingContainMaster = new SettingContainMaster(mFile.SettingContainMaster, mSettings.DeviceInfo);
                }

                PrinterInfo printerInfo = PrinterInfo;
                InputDeviceInfo idInfo = InputDeviceInfo;
                // A file whose settings yield no printer or no input device is rejected. The outer
                // catch disposes the archive before rethrowing.
                if (printerInfo == null || idInfo == null)
                {
                    throw new ArgumentException(ErrorMessage.NotSupportedPrinterFile);
                }
                mPresetLayouts = new System.Collections.Generic.List<ProjectPresetLayout>();
                // Each loop keeps the file's record order, so wrapper indices match the record
                // indices in mFile.
                foreach (ProjectFileLayout fileLayout in mFile.PresetLayouts)
                {
                    ProjectPresetLayout layout = new ProjectPresetLayout(fileLayout, finder);
                    mPresetLayouts.Add(layout);
                }
                mCategories = new System.Collections.Generic.List<ProjectCategory>();
                foreach (ProjectFileCategory fileCategory in mFile.Categories)
                {
                    ProjectCategory category = new ProjectCategory(fileCategory, finder);
                    mCategories.Add(category);
                }
                mGroups = new System.Collections.Generic.List<ProjectGroup>();
                foreach (ProjectFileGroup fileGroup in mFile.Groups)
                {
                    ProjectGroup group = new ProjectGroup(fileGroup, finder);
                    mGroups.Add(group);
                }
                mTables = new System.Collections.Generic.List<ProjectTable>();
                foreach (ProjectFileTable fileTable in mFile.Tables)
                {
                    ProjectTable table = new ProjectTable(fileTable, finder);
                    mTables.Add(table);
                }
                mGraphics = new System.Collections.Generic.List<ProjectGraphic>();
                foreach (ProjectFileGraphic fileGraphic in mFile.Graphics)
                {
                    ProjectGraphic graphic = new ProjectGraphic(fileGraphic, finder);
                    mGraphics.Add(graphic);
                }
                mExChars = new System.Collections.Generic.List<ProjectExChar>();
                foreach (ProjectFileExChar fileExChar in mFile.ExChars)
                {
                    ProjectExChar exChar = new ProjectExChar(fileExChar, finder);
                    mExChars.Add(exChar);
                }
                // Null and empty are both stored as null, so a file with zero internals leaves
                // mInternals null rather than an empty list.
                if (mFile.Internals == null || mFile.Internals.Count == 0)
                {
                    mInternals = null;
                }
                else
                {
                    mInternals = new System.Collections.Generic.List<ProjectInternal>();
                    foreach (ProjectFileInternal fileInternal in mFile.Internals)
                    {
                        // Each internal is built with an empty first argument and true as its last
                        // argument.
                        ProjectInternal internal_ = new ProjectInternal(string.Empty, fileInternal, finder, true);
                        mInternals.Add(internal_);
                    }
                }
                if (mFile.Firmware == null)
                {
                    mFirmware = null;
                }
                else
                {
                    mFirmware = new ProjectFirmware(mFile.Firmware, finder);
                }

                if (mFile.ExpandedParameter == null)
                {
                    mExpandedParameter = null;
                }
                else
                {
                    mExpandedParameter = new ProjectExpandedParameter(mFile.ExpandedParameter, finder);
                    // The expanded parameter's source is redirected to
                    // TemporaryExpandedParameterFile.FileName.
                    mExpandedParameter.SourcePath = TemporaryExpandedParameterFile.FileName;
                }
                // mSettings was assigned by new above, so this check passes here. Only the fixed
                // tables are created; unlike the other constructor, initial-use tables are not.
                if (mSettings != null)
                {
                    CreateFixedTables(mSettings.InputDeviceInfo);
                }

                // Cleared after the device override and all conversions so that loading itself
                // never marks the project as changed.
                mIsChanged = false;

                mUserConfiguration = userConfiguration;
                mProgress = progress;
                mSuspectedRealTimeDataOFF = false;
                // NotRemoveDirectory is set to the archive's temporary directory combined with
                // ProjectInternal's default relative directory.
                mProjectArchive.NotRemoveDirectory = SystemPath.Combine(
                    mProjectArchive.TemporaryDirectory,
                    ProjectInternal.GetDefaultRelativeDirectoryPathWoProjectName());
            }
            catch (Exception exception)
            {
                // Same cleanup as the other constructor: disposes and clears the archive, whether
                // the failure came from opening it, from a rejected printer file, or from a
                // conversion.
                if (mProjectArchive != null)
                {
                    mProjectArchive.Dispose();
                    mProjectArchive = null;
                }
                throw exception;
            }
        }
        #endregion

        #region Property

        [Browsable(false)]
        public string CreatorProductVersion
        {
            // Read straight from the parsed file, with no fallback.
            get { return mFile.CreatorProductVersion; }
        }

        [Browsable(false)]
        public ProjectArchive ProjectArchive
        {
            get { return mProjectArchive; }
        }

        [Browsable(false)]
        public string RootPath
        {
            get { return mProjectArchive.RootDirectory; }
        }

        [Browsable(false)]
        public virtual string FilePath
        {
            // An archive-backed project reports the archive path. Otherwise the path is the root
            // directory joined with the file's relative path.
            get
            {
                string path = mProjectArchive.ArchivePath;
                if (string.IsNullOrEmpty(path))
                {
                    path = SystemPath.Combine(mProjectArchive.RootDirectory, mFile.RelativePath);
                }
                return path;
            }
        }

        /// <summary>
        /// Gets a flag whether this project belongs to other application.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsBelongingToOtherApp
        {
            // True only when FilePath's extension matches none of the four known forms, which are
            // the archive and project extensions each requested with false and with true. The
            // comparison ignores case. For example, ".txt" gives true, while a path with one of
            // the four extensions gives false. An empty path gives false.
            get
            {
                bool ret;
                string filePath = FilePath;
                if (string.IsNullOrEmpty(filePath))
                {
                    ret = false;
                }
                else
                {
                    string ext = SystemPath.GetExtension(filePath);
                    PathUtils pathUtils = PathUtils.Default;
                    ret = true;
                    // Each later comparison runs only while ret is still true, so the first
                    // matching extension settles the result as false.
                    ret = ret && string.Compare(ext, pathUtils.ProjectArchiveExtension(false), StringComparison.OrdinalIgnoreCase) != 0;
                    if (ret)
                    {
                        ret = ret && string.Compare(ext, pathUtils.ProjectArchiveExtension(true), StringComparison.OrdinalIgnoreCase) != 0;
                    }
                    ret = ret && string.Compare(ext, pathUtils.ProjectExtension(false), StringComparison.OrdinalIgnoreCase) != 0;
                    if (ret)
                    {
                        ret = ret && string.Compare(ext, pathUtils.ProjectExtension(true), StringComparison.OrdinalIgnoreCase) != 0;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Gets a flag whether this project is project preset table or not.
        /// </summary>
        [Browsable(false)]
        public bool IsPresetTableProject
        {
            // A project is a preset-table project exactly when mPresetTable is non-null. This is
            // decided at construction or when cloning.
            get
            {
                bool ret;
                if (mPresetTable == null)
                {
                    ret = false;
                }
                else
                {
                    ret = true;
                }
                return ret;
            }
        }

        [Browsable(false)]
        public string Name
        {
            // Uses only the file's relative path and ignores the archive. For example, a relative
            // path of "Job1.ext" gives "Job1", and an empty one falls back to the localized
            // project string.
            get
            {
                string ret;
                string relativePath = mFile.RelativePath;
                if (string.IsNullOrEmpty(relativePath))
                {
                    ret = ObjectStrings.Project;
                }
                else
                {
                    ret = SystemPath.GetFileNameWithoutExtension(relativePath);
                }
                return ret;
            }
        }

        [LocalizedDisplayName("DisplayNameProjectName")]
        [ReadOnly(true)]
        public string DisplayName
        {
            // Unlike Name, this prefers the archive's file name. Archive "Job1.ext" shows "Job1"
            // even when the inner file has another name; without an archive it matches Name.
            get
            {
                string displayName;
                string archivePath = mProjectArchive.ArchivePath;
                if (string.IsNullOrEmpty(archivePath))
                {
                    string relativePath = mFile.RelativePath;
                    if (string.IsNullOrEmpty(relativePath))
                    {
                        displayName = ObjectStrings.Project;
                    }
                    else
                    {
                        displayName = SystemPath.GetFileNameWithoutExtension(relativePath);
                    }
                }
                else
                {
                    displayName = SystemPath.GetFileNameWithoutExtension(archivePath);
                }
                return displayName;
            }
        }

        [Browsable(false)]
        public LayoutSettings LayoutSettings
        {
            get { return mSettings; }
            // The new value is stored first, so the InputDeviceInfo read below reflects the new
            // settings. The four file flags are then resynced from the new device. mIsChanged is
            // not set here.
            set
            {
                mSettings = value;
                InputDeviceInfo deviceInfo = InputDeviceInfo;
                // With null settings or no input device, the file flags keep their previous
                // values.
                if (deviceInfo != null)
                {
                    mFile.PrintHistoryOutput = deviceInfo.FormatInfo.IsAvailablePrintHistory;
                    mFile.ConditionTableOutput = deviceInfo.FormatInfo.IsAvailableConditionTable;
                    mFile.IsGraphicTableEnabled = deviceInfo.IsAvailableGraphicField;
                    mFile.IsDateTimeEnabled = deviceInfo.IsAvailableDateTime;
                }
            }
        }

        [Browsable(false)]
        public DeviceInfo DeviceInfo
        {
            // Null-safe pass-through; PrinterInfo and InputDeviceInfo below follow the same
            // pattern.
            get
            {
                DeviceInfo ret;
                if (mSettings == null)
                {
                    ret = null;
                }
                else
                {
                    ret = mSettings.DeviceInfo;
                }
                return ret;
            }
        }

        [Browsable(false)]
        public PrinterInfo PrinterInfo
        {
            get
            {
                PrinterInfo ret;
                if (mSettings == null)
                {
                    ret = null;
                }
                else
                {
                    ret = mSettings.PrinterInfo;
                }
                return ret;
            }
        }

        [Browsable(false)]
        public InputDeviceInfo InputDeviceInfo
        {
            get
            {
                InputDeviceInfo ret;
                if (mSettings == null)
                {
                    ret = null;
                }
                else
                {
                    ret = mSettings.InputDeviceInfo;
                }
                return ret;
            }
        }

        [Browsable(false)]
        public bool IsInputDeviceVersionUpgraded
        {
            get { return mIsInputDeviceVersionUpgraded; }
        }

        [LocalizedDisplayName(
                "DisplayNameProjectPrinterModelName")]
        public string PrinterModelName
        {
            // Returns an empty string rather than null when there are no settings or no printer.
            get
            {
                string printerModelName;
                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo == null)
                {
                    printerModelName = string.Empty;
                }
                else
                {
                    printerModelName = printerInfo.Name;
                }
                return printerModelName;
            }
        }

        /// <summary>
        /// Printer history output
        /// </summary>
        [Browsable(false)]
        public bool PrintHistoryOutput
        {
            // The stored flag is reported only when the input device supports print history. For
            // example, stored true on a device without it reads as false. The stored value itself
            // is left untouched.
            get
            {
                InputDeviceInfo inputDeviceInfo;
                if (mSettings == null)
                {
                    inputDeviceInfo = null;
                }
                else
                {
                    inputDeviceInfo = mSettings.InputDeviceInfo;
                }
                bool available;
                if (inputDeviceInfo == null)
                {
                    available = false;
                }
                else
                {
                    available = inputDeviceInfo.FormatInfo.IsAvailablePrintHistory;
                }
                bool ret;
                if (available)
                {
                    ret = mFile.PrintHistoryOutput;
                }
                else
                {
                    ret = false;
                }
                return ret;
            }
            // Writes the raw value whatever the device supports, so the getter can still return
            // false after true is set.
            set
            {
                if (mFile.PrintHistoryOutput != value)
                {
                    mFile.PrintHistoryOutput = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// Condition table output
        /// </summary>
        [Browsable(false)]
        public bool ConditionTableOutput
        {
            // Gated the same way as PrintHistoryOutput, but on the device's condition-table
            // capability.
            get
            {
                InputDeviceInfo inputDeviceInfo;
                if (mSettings == null)
                {
                    inputDeviceInfo = null;
                }
                else
                {
                    inputDeviceInfo = mSettings.InputDeviceInfo;
                }
                bool available;
                if (inputDeviceInfo == null)
                {
                    available = false;
                }
                else
                {
                    available = inputDeviceInfo.FormatInfo.IsAvailableConditionTable;
                }
                bool ret;
                if (available)
                {
                    ret = mFile.ConditionTableOutput;
                }
                else
                {
                    ret = false;
                }
                return ret;
            }
            // A change is recorded only when the stored value differs; setting the current value
            // again leaves mIsChanged as it is.
            set
            {
                if (mFile.ConditionTableOutput != value)
                {
                    mFile.ConditionTableOutput = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// Gets a value whether the console has a setting of the container master.
        /// </summary>
        [Browsable(false)]
        public bool IsEnableSettingContainMaster
        {
            // False when there is no setting contain master; otherwise its own flag is returned.
            get
            {
                bool ret;
                if (SettingContainMaster == null)
                {
                    ret = false;
                }
                else
                {
                    ret = SettingContainMaster.IsEnableSettingContainMaster;
                }
                return ret;
            }
        }

        /// <summary>
        /// Gets whether use container master table.
        /// </summary>
        [Browsable(false)]
        public bool UseContainerMasterTable
        {
            // Same null fallback to false as IsEnableSettingContainMaster.
            get
            {
                bool ret;
                if (SettingContainMaster == null)
                {
                    ret = false;
                }
                else
                {
                    ret = SettingContainMaster.UseContainerMasterTable;
                }
                return ret;
            }
        }

        /// <summary>
        /// Gets whether flip invalid lines around.
        /// </summary>
        [Browsable(false)]
        public bool IsFlipInvalidAround
        {
            // Same null fallback to false as the two properties above.
            get
            {
                bool ret;
                if (SettingContainMaster == null)
                {
                    ret = false;
                }
                else
                {
                    ret = SettingContainMaster.IsFlipInvalidAround;
                }
                return ret;
            }
        }

        /// <summary>
        /// Graphic Table availability for layout
        /// </summary>
        [Browsable(false)]
        public bool IsGraphicTableEnabled
        {
            // Returns the device capability alone. The value stored in mFile is not consulted, so
            // the setter does not change what this getter returns.
            get
            {
                InputDeviceInfo inputDeviceInfo;
                if (mSettings == null)
                {
                    inputDeviceInfo = null;
                }
                else
                {
                    inputDeviceInfo = mSettings.InputDeviceInfo;
                }
                bool ret;
                if (inputDeviceInfo == null)
                {
                    ret = false;
                }
                else
                {
                    ret = inputDeviceInfo.IsAvailableGraphicField;
                }
                return ret;
            }
            // Writes the stored file flag and marks the project changed if that flag differs, even
            // though the getter ignores it.
            set
            {
                if (mFile.IsGraphicTableEnabled != value)
                {
                    mFile.IsGraphicTableEnabled = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// Date and time availability for layout
        /// </summary>
        [Browsable(false)]
        public bool IsDateTimeEnabled
        {
            // Like IsGraphicTableEnabled, this reflects only the device's date-time capability and
            // ignores the stored flag.
            get
            {
                InputDeviceInfo inputDeviceInfo;
                if (mSettings == null)
                {
                    inputDeviceInfo = null;
                }
                else
                {
                    inputDeviceInfo = mSettings.InputDeviceInfo;
                }
                bool ret;
                if (inputDeviceInfo == null)
                {
                    ret = false;
                }
                else
                {
                    ret = inputDeviceInfo.IsAvailableDateTime;
                }
                return ret;
            }
            set
            {
                if (mFile.IsDateTimeEnabled != value)
                {
                    mFile.IsDateTimeEnabled = value;
                    mIsChanged = true;
                }
            }
        }

        [Browsable(false)]
        public bool UseDataJoinedItemForSearchBarcode
        {
            // Projects without a preset table always get true. For preset-table projects, the
            // stored flag is used when the device lets the preset table be edited on the console,
            // or when the running tool type is ELabeDesigner.
            get
            {
                bool ret;
                if (IsPresetTableProject)
                {
                    InputDeviceInfo inputDeviceInfo;
                    if (mSettings == null)
                    {
                        inputDeviceInfo = null;
                    }
                    else
                    {
                        inputDeviceInfo = mSettings.InputDeviceInfo;
                    }
                    bool ev;
                    if (inputDeviceInfo == null)
                    {
                        ev = false;
                    }
                    else
                    {
                        ev = inputDeviceInfo.PresetTableInfo.IsEditableOnConsole;
                    }
                    bool isELabe = LibraryConfiguration.Default.ToolType == ToolTypes.ELabeDesigner;
                    if (ev || isELabe)
                    {
                        ret = mFile.UseDataJoinedItemForSearchBarcode;
                    }
                    else
                    {
                        // If input device isn't editable, 
                        // always use data joined item for search barcode.
                        ret = true;
                    }
                }
                else
                {
                    ret = true;
                }
                return ret;
            }
            // The stored flag can be changed on any project, but only preset-table projects on a
            // qualifying device or tool read it back.
            set
            {
                if (mFile.UseDataJoinedItemForSearchBarcode != value)
                {
                    mFile.UseDataJoinedItemForSearchBarcode = value;
                    mIsChanged = true;
                }
            }
        }

        [Browsable(false)]
        public bool UseDataJoinedItemForSearchBarcodeRawValue
        {
            // The unfiltered stored flag, without the preset-table, device and tool checks applied
            // by the property above.
            get { return mFile.UseDataJoinedItemForSearchBarcode; }
        }

        [Browsable(false)]
        public bool SelectMultipleLayoutValue
        {
            // The stored flag is reported only for preset-table projects whose device allows
            // selecting multiple layouts; every other case gives false.
            get
            {
                bool ret;
                if (IsPresetTableProject)
                {
                    InputDeviceInfo inputDeviceInfo;
                    if (mSettings == null)
                    {
                        inputDeviceInfo = null;
                    }
                    else
                    {
                        inputDeviceInfo = mSettings.InputDeviceInfo;
                    }
                    bool available;
                    if (inputDeviceInfo == null)
                    {
                        available = false;
                    }
                    else
                    {
                        available = inputDeviceInfo.PresetTableInfo.IsSelectableMultipleLayout;
                    }
                    if (available)
                    {
                        // The file member's spelling is used as it stands.
                        ret = mFile.SelectMulitipleLayout;
                    }
                    else
                    {
                        ret = false;
                    }
                }
                else
                {
                    ret = false;
                }
                return ret;
            }
            set
            {
                if (mFile.SelectMulitipleLayout != value)
                {
                    mFile.SelectMulitipleLayout = value;
                    mIsChanged = true;
                }
            }
        }

        [Browsable(false)]
        public bool SelectMultipleLayoutRawValue
        {
            // The unfiltered stored flag, without the preset-table and device checks.
            get { return mFile.SelectMulitipleLayout; }
        }

        [Browsable(false)]
        public bool SelectedLayoutValue
        {
            // The stored flag counts only for preset-table projects whose device can save the
            // selected layout; otherwise the result is false.
            get
            {
                bool ret;
                if (IsPresetTableProject)
                {
                    InputDeviceInfo inputDeviceInfo;
                    if (mSettings == null)
                    {
                        inputDeviceInfo = null;
                    }
                    else
                    {
                        inputDeviceInfo = mSettings.InputDeviceInfo;
                    }
                    bool available;
                    if (inputDeviceInfo == null)
                    {
                        available = false;
                    }
                    else
                    {
                        available = inputDeviceInfo.FormatInfo.EnableSaveSelectedLayout;
                    }
                    if (available)
                    {
                        ret = mFile.SelectedLayout;
                    }
                    else
                    {
                        ret = false;
                    }
                }
                else
                {
                    ret = false;
                }
                return ret;
            }
            set
            {
                if (mFile.SelectedLayout != value)
                {
                    mFile.SelectedLayout = value;
                    mIsChanged = true;
                }
            }
        }

        [Browsable(false)]
        public bool SelectedLayoutRawValue
        {
            // The unfiltered stored flag, without the preset-table and save-selected-layout
            // checks.
            get { return mFile.SelectedLayout; }
        }

        [Browsable(false)]
        public ClearTimingSequenceTypes ClearTimingSelectedLayoutValue
        {
            // Uses the same save-selected-layout gate as SelectedLayoutValue. When the gate fails,
            // the fallback is ClearTimingSequenceTypes.None rather than false.
            get
            {
                ClearTimingSequenceTypes ret;
                if (IsPresetTableProject)
                {
                    InputDeviceInfo inputDeviceInfo;
                    if (mSettings == null)
                    {
                        inputDeviceInfo = null;
                    }
                    else
                    {
                        inputDeviceInfo = mSettings.InputDeviceInfo;
                    }
                    bool available;
                    if (inputDeviceInfo == null)
                    {
                        available = false;
                    }
                    else
                    {
                        available = inputDeviceInfo.FormatInfo.EnableSaveSelectedLayout;
                    }
                    if (available)
                    {
                        ret = mFile.ClearTimingSelectedLayout;
                    }
                    else
                    {
                        ret = ClearTimingSequenceTypes.None;
                    }
                }
                else
                {
                    ret = ClearTimingSequenceTypes.None;
                }
                return ret;
            }
            // Like the other setters, this stores the value unconditionally and marks the project
            // changed only on a real difference.
            set
            {
                if (mFile.ClearTimingSelectedLayout != value)
                {
                    mFile.ClearTimingSelectedLayout = value;
                    mIsChanged = true;
                }
            }
        }

        [Browsable(false)]
        public ClearTimingSequenceTypes ClearTimingSelectedLayoutRawValue
        {
            // The stored clear timing, without the preset-table and device checks.
            get { return mFile.ClearTimingSelectedLayout; }
        }
        #endregion
    }
}
