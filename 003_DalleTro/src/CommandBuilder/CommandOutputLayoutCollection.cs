/*
 * Keeps a record of which layouts have had command data written and reconciles it with the layouts
 * chosen for the next output. The record is a DataTable with one row per layout number, typed by
 * ConstructTable and loaded from OutputLayoutList.xml in the output directory through the project
 * archive. Each constructor loads the record, deletes the output files and rows of layouts no
 * longer selected (or everything when differences are not wanted), then wraps each selected layout
 * in a CommandOutputLayout together with its matching row, if any. Update passes the archive and
 * the shared table to each of those, then writes the table back to the same file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.CommandBuilder
{
    public class CommandOutputLayoutCollection
    {
        /// <summary>
        /// These names are the schema keys used by ConstructTable and by the row lookups below, so
        /// renaming one changes the stored list format. The GroupName filters in
        /// ClearDiffOutputLayout and ClearAllOutputGroup spell the name literally and must stay in
        /// step.
        /// </summary>
        public const string TableName = "OutputLayoutList";
        public const string LayoutListFileName = "OutputLayoutList.xml";
        public const string ColumnNameLayoutNo = "LayoutNo";
        public const string ColumnNameLayoutName = "LayoutName";
        public const string ColumnNameGroupName = "GroupName";
        public const string ColumnNamePrintHistoryOutput = "PrintHistoryOutput";
        public const string ColumnNameDateTimeAdditionalDayAsOrdinal = "DateTimeAdditionalDayAsOrdinal";
        public const string ColumnNameSourceFileLastWriteUtc = "SourceFileLastWriteUtc";
        public const string ColumnNameSourceFileSize = "SourceFileSize";
        public const string ColumnNameOutputFileLastWriteUtc = "OutputFileLastWriteUtc";
        public const string ColumnNameOutputFileSize = "OutputFileSize";
        public const string ColumnNameUseContainerMaster = "UseContainerMaster";    // 第二コンテナマスタを使用する
        public const string ColumnNameJoinUserDefinitionSupport = "ColumnNameJoinUserDefinitionSupport";
        public const string ColumnNameStoreNameTableDefinitionSupport = "ColumnNameStoreNameTableDefinitionSupport";

        public const int NoStoreNameTable = 90;

        ProjectArchive mProjectArchive;
        /// <summary>
        /// True when layouts come from preset tables instead of groups. It is passed to every
        /// CommandOutputLayout and to every path helper, so file paths are always derived for the
        /// same project kind.
        /// </summary>
        bool mIsPresetTableProject;
        string mOutputListFileName;
        /// <summary>
        /// The record itself; rows are looked up by LayoutNo, which ConstructTable makes unique.
        /// </summary>
        DataTable mLayoutOutputData;
        List<CommandOutputLayout> mOutputLayouts;
        IDictionary<int, CommandOutputLayout> mExistingLayouts;

        public CommandOutputLayoutCollection(Project project, string outputDirectory, IList<ProjectGroup> projectGroups, DeviceInfo deviceInfo)
        {
            InputDeviceInfo deviceInputDeviceInfo = deviceInfo == null ? null : deviceInfo.InputDeviceInfo;

            mProjectArchive = project.ProjectArchive;
            // A null group list marks a preset table project. In that case no rows are cleared and
            // no output layouts are added; only the existing ones are collected.
            mIsPresetTableProject = projectGroups == null;
            mOutputListFileName = Path.Combine(outputDirectory, LayoutListFileName);

            mLayoutOutputData = new DataTable(TableName);
            // An invariant locale keeps filter expressions and value conversions in the table
            // independent of the machine's culture.
            mLayoutOutputData.Locale = CultureInfo.InvariantCulture;
            // Built before the read so the table has its typed columns whether or not a list file
            // is loaded.
            ConstructTable();

            // An exception while reading is swallowed, so a missing or unreadable list just gives
            // fewer or no recorded rows.
            try
            {
                CommandOutputSettings.ReadXmlToDataTable(mLayoutOutputData, mProjectArchive, mOutputListFileName);
            }
            catch
            { }

            // 指定以外のグループ内の結果を削除
            if (projectGroups != null)
            {
                foreach (ProjectGroup projectGroup in projectGroups)
                {
                    // For each given group, rows of that group whose layout is no longer in the
                    // group lose their files and row. Groups absent from the list are not touched
                    // here.
                    ClearDiffOutputLayout(outputDirectory, deviceInputDeviceInfo.CommandDataDirectory, projectGroup, projectGroup.Layouts);
                }
            }

            // Collected after the clearing so removed rows do not come back. differenceOnly is
            // always true on this path.
            mExistingLayouts = GetExistingLayouts(project, outputDirectory, deviceInputDeviceInfo.CommandDataDirectory, true);
            mOutputLayouts = new List<CommandOutputLayout>();
            if (projectGroups != null)
            {
                foreach (ProjectGroup projectGroup in projectGroups)
                {
                    IList<ProjectLayout> projectLayouts = projectGroup.Layouts;
                    foreach (ProjectLayout projectLayout in projectLayouts)
                    {
                        // Each chosen layout is paired with its recorded row and then dropped from
                        // the existing set, leaving only recorded layouts that are not being
                        // output. Example: rows for layouts 1, 2 and 3 and chosen layouts 2 and 4
                        // leave 1 and 3 as existing, if the project still resolves them.
                        AddOutputLayout(projectLayout, outputDirectory, deviceInputDeviceInfo.CommandDataDirectory, true);
                        int layoutNo = projectLayout.No;
                        if (mExistingLayouts.ContainsKey(layoutNo))
                        {
                            mExistingLayouts.Remove(layoutNo);
                        }
                    }
                }
            }
        }

        public CommandOutputLayoutCollection(ProjectArchive projectArchive, string outputDirectory, CommandOutputSettings commandOutputSettings, DeviceInfo deviceInfo)
        {
            InputDeviceInfo deviceInputDeviceInfo = deviceInfo == null ? null : deviceInfo.InputDeviceInfo;

            mProjectArchive = projectArchive;
            // Here the preset flag comes from the settings rather than from a null group list.
            mIsPresetTableProject = commandOutputSettings.IsPresetTableProject;
            mOutputListFileName = Path.Combine(outputDirectory, LayoutListFileName);

            mLayoutOutputData = new DataTable(TableName);
            mLayoutOutputData.Locale = CultureInfo.InvariantCulture;
            ConstructTable();

            try
            {
                CommandOutputSettings.ReadXmlToDataTable(mLayoutOutputData, projectArchive, mOutputListFileName);
            }
            catch
            { }

            // In difference mode only stale records are cleared. Otherwise every row and the whole
            // layout output directory are removed before the layouts are added.
            bool differenceOnly = commandOutputSettings.IsDifferenceOnly;
            if (differenceOnly)
            {
                IList<ProjectGroup> groups = commandOutputSettings.GetAllGroups();
                // Whole-group clearing is skipped for preset projects; their rows are handled by
                // the pass with an empty group name below.
                if (!mIsPresetTableProject)
                {
                    // 指定以外のグループ内の結果を削除
                    ClearDiffOutputGroup(outputDirectory, deviceInputDeviceInfo.CommandDataDirectory, groups);
                }
                // Within each still-selected group, recorded layouts that are not among that
                // group's chosen layouts are removed.
                foreach (ProjectGroup group in groups)
                {
                    IList<ProjectLayout> layouts = commandOutputSettings.GetOutputLayouts(group);
                    // 指定以外のグループ内の結果を削除
                    ClearDiffOutputLayout(outputDirectory, deviceInputDeviceInfo.CommandDataDirectory, group, layouts);
                }

                // 指定以外のグループ内の結果を削除
                List<ProjectLayout> layoutsInGroup = new List<ProjectLayout>();
                IList<ProjectPresetLayout> presetLayouts = commandOutputSettings.GetOutputPresetLayouts();
                foreach (ProjectPresetLayout presetLayout in presetLayouts)
                {
                    layoutsInGroup.Add(presetLayout);
                }
                // A null group searches rows whose GroupName is empty, so recorded preset layouts
                // that are not chosen are removed. This pass runs for group projects too.
                ClearDiffOutputLayout(outputDirectory, deviceInputDeviceInfo.CommandDataDirectory, null, layoutsInGroup);
            }
            else
            {
                ClearAllOutputLayout(outputDirectory, deviceInputDeviceInfo.CommandDataDirectory);
            }

            // レイアウトを取得
            List<ProjectLayout> projectLayouts = new List<ProjectLayout>();
            {
                // Preset projects output the chosen preset layouts; group projects output the
                // chosen layouts of every group, in group order.
                if (mIsPresetTableProject)
                {
                    IList<ProjectPresetLayout> presetLayouts = commandOutputSettings.GetOutputPresetLayouts();
                    foreach (ProjectPresetLayout presetLayout in presetLayouts)
                    {
                        projectLayouts.Add(presetLayout);
                    }
                }
                else
                {
                    IList<ProjectGroup> groups = commandOutputSettings.GetAllGroups();
                    foreach (ProjectGroup group in groups)
                    {
                        IList<ProjectLayout> layouts = commandOutputSettings.GetOutputLayouts(group);
                        projectLayouts.AddRange(layouts);
                    }
                }
                // No existing-layouts set is built on this path, so ExistingLayouts returns an
                // empty list.
                mExistingLayouts = new Dictionary<int, CommandOutputLayout>();
                mOutputLayouts = new List<CommandOutputLayout>();
                foreach (ProjectLayout projectLayout in projectLayouts)
                {
                    // The settings' difference flag is passed on. When it is false,
                    // ClearAllOutputLayout has already emptied the table, so every layout gets a
                    // null row.
                    AddOutputLayout(projectLayout, outputDirectory, deviceInputDeviceInfo.CommandDataDirectory, differenceOnly);
                }
            }
        }


        public IList<CommandOutputLayout> ExistingLayouts
        {
            get
            {
                // A fresh list is copied from the dictionary values, so callers may change it
                // without affecting the collection; the order follows the dictionary.
                List<CommandOutputLayout> result = new List<CommandOutputLayout>(mExistingLayouts.Values);
                return result;
            }
        }

        public IList<CommandOutputLayout> OutputLayouts
        {
            get
            {
                // Read-only wrapper over the same list; entries cannot be added or removed through
                // it.
                return mOutputLayouts.AsReadOnly();
            }
        }

        /// <summary>
        /// Every layout is updated against the shared table before the table is written, so the
        /// saved list reflects this run. A write failure is swallowed, so Update never reports it.
        /// </summary>
        public void Update()
        {
            foreach (CommandOutputLayout commandOutputLayout in mOutputLayouts)
            {
                commandOutputLayout.Update(mProjectArchive, mLayoutOutputData);
            }

            try
            {
                CommandOutputSettings.WriteXmlFromDataTable(mLayoutOutputData, mProjectArchive, mOutputListFileName);
            }
            catch
            { }
        }

        /// <summary>
        /// Adds each column only if it is not already present, leaving existing columns as they
        /// are. Every column rejects nulls, and LayoutNo is the one unique column, which allows at
        /// most one row per layout number.
        /// </summary>
        private void ConstructTable()
        {
            if (!mLayoutOutputData.Columns.Contains(ColumnNameLayoutNo))
            {
                DataColumn columnLayoutNo = mLayoutOutputData.Columns.Add(ColumnNameLayoutNo);
                columnLayoutNo.AllowDBNull = false;
                columnLayoutNo.DataType = typeof(int);
                columnLayoutNo.Unique = true;
            }
            if (!mLayoutOutputData.Columns.Contains(ColumnNameLayoutName))
            {
                DataColumn columnLayoutName = mLayoutOutputData.Columns.Add(ColumnNameLayoutName);
                columnLayoutName.AllowDBNull = false;
                columnLayoutName.DataType = typeof(string);
                columnLayoutName.Unique = false;
            }
            if (!mLayoutOutputData.Columns.Contains(ColumnNameGroupName))
            {
                DataColumn columnGroupName = mLayoutOutputData.Columns.Add(ColumnNameGroupName);
                columnGroupName.AllowDBNull = false;
                columnGroupName.DataType = typeof(string);
                columnGroupName.Unique = false;
            }
            if (!mLayoutOutputData.Columns.Contains(ColumnNamePrintHistoryOutput))
            {
                DataColumn columnPrintHistoryOutput = mLayoutOutputData.Columns.Add(ColumnNamePrintHistoryOutput);
                columnPrintHistoryOutput.AllowDBNull = false;
                columnPrintHistoryOutput.DataType = typeof(bool);
                columnPrintHistoryOutput.Unique = false;
            }
            if (!mLayoutOutputData.Columns.Contains(ColumnNameDateTimeAdditionalDayAsOrdinal))
            {
                DataColumn columnDateTimeAdditionalDayAsOrdinal = mLayoutOutputData.Columns.Add(ColumnNameDateTimeAdditionalDayAsOrdinal);
                columnDateTimeAdditionalDayAsOrdinal.AllowDBNull = false;
                columnDateTimeAdditionalDayAsOrdinal.DataType = typeof(bool);
                columnDateTimeAdditionalDayAsOrdinal.Unique = false;
            }
            if (!mLayoutOutputData.Columns.Contains(ColumnNameSourceFileLastWriteUtc))
            {
                DataColumn columnSourceFileLastWriteUtc = mLayoutOutputData.Columns.Add(ColumnNameSourceFileLastWriteUtc);
                columnSourceFileLastWriteUtc.AllowDBNull = false;
                columnSourceFileLastWriteUtc.DataType = typeof(DateTime);
                columnSourceFileLastWriteUtc.Unique = false;
            }
            if (!mLayoutOutputData.Columns.Contains(ColumnNameSourceFileSize))
            {
                DataColumn columnSourceFileSize = mLayoutOutputData.Columns.Add(ColumnNameSourceFileSize);
                columnSourceFileSize.AllowDBNull = false;
                columnSourceFileSize.DataType = typeof(long);
                columnSourceFileSize.Unique = false;
            }
            if (!mLayoutOutputData.Columns.Contains(ColumnNameOutputFileLastWriteUtc))
            {
                DataColumn columnOutputFileLastWriteUtc = mLayoutOutputData.Columns.Add(ColumnNameOutputFileLastWriteUtc);
                columnOutputFileLastWriteUtc.AllowDBNull = false;
                columnOutputFileLastWriteUtc.DataType = typeof(DateTime);
                columnOutputFileLastWriteUtc.Unique = false;
            }
            if (!mLayoutOutputData.Columns.Contains(ColumnNameOutputFileSize))
            {
                DataColumn columnOutputFileSize = mLayoutOutputData.Columns.Add(ColumnNameOutputFileSize);
                columnOutputFileSize.AllowDBNull = false;
                columnOutputFileSize.DataType = typeof(long);
                columnOutputFileSize.Unique = false;
            }
            if (!mLayoutOutputData.Columns.Contains(ColumnNameUseContainerMaster))
            {
                DataColumn columnJoinUserDefinitionSupport = mLayoutOutputData.Columns.Add(ColumnNameUseContainerMaster);
                columnJoinUserDefinitionSupport.AllowDBNull = false;
                columnJoinUserDefinitionSupport.DataType = typeof(bool);
                columnJoinUserDefinitionSupport.Unique = false;
            }
            if (!mLayoutOutputData.Columns.Contains(ColumnNameJoinUserDefinitionSupport))
            {
                DataColumn columnJoinUserDefinitionSupport = mLayoutOutputData.Columns.Add(ColumnNameJoinUserDefinitionSupport);
                columnJoinUserDefinitionSupport.AllowDBNull = false;
                columnJoinUserDefinitionSupport.DataType = typeof(bool);
                columnJoinUserDefinitionSupport.Unique = false;
            }
            if (!mLayoutOutputData.Columns.Contains(ColumnNameStoreNameTableDefinitionSupport))
            {
                DataColumn columnStoreNameTableDefinitionSupport = mLayoutOutputData.Columns.Add(ColumnNameStoreNameTableDefinitionSupport);
                columnStoreNameTableDefinitionSupport.AllowDBNull = false;
                columnStoreNameTableDefinitionSupport.DataType = typeof(bool);
                columnStoreNameTableDefinitionSupport.Unique = false;
            }
        }

        /// <summary>
        /// Removes the files and rows of every recorded layout whose group name matches none of the
        /// given groups, comparing names exactly and case-sensitively. Rows are gathered first and
        /// removed after the loop, because removing from Rows while enumerating it throws.
        /// </summary>
        private void ClearDiffOutputGroup(string outputDirectory, string commandDataDirectory, IList<ProjectGroup> projectGroups)
        {
            List<DataRow> removeTarget = new List<DataRow>();
            foreach (DataRow dataRow in mLayoutOutputData.Rows)
            {
                // A row that fails a cast or whose file removal throws is skipped and kept, so one
                // bad entry does not stop the rest.
                try
                {
                    string groupName = (string)dataRow[ColumnNameGroupName];

                    bool hasGroup = false;
                    foreach (ProjectGroup projectGroup in projectGroups)
                    {
                        if (groupName == projectGroup.Name)
                        {
                            hasGroup = true;
                            break;
                        }
                    }
                    if (!hasGroup)
                    {
                        int layoutNo = (int)dataRow[ColumnNameLayoutNo];

                        // Both the output file and the latest file derived for the layout number
                        // are removed, and only then is the row queued.
                        string outputFile = CommandOutputLayout.GetOutputFile(outputDirectory, commandDataDirectory, layoutNo, mIsPresetTableProject, false);
                        mProjectArchive.RemoveFile(outputFile);

                        string latestFile = CommandOutputLayout.GetOutputFile(outputDirectory, commandDataDirectory, layoutNo, mIsPresetTableProject, true);
                        mProjectArchive.RemoveFile(latestFile);

                        removeTarget.Add(dataRow);
                    }
                }
                catch
                { }
            }

            {
                DataRowCollection rows = mLayoutOutputData.Rows;
                foreach (DataRow dataRow in removeTarget)
                {
                    rows.Remove(dataRow);
                }
            }
        }


        /// <summary>
        /// Within one group, removes the files and rows of recorded layouts whose number is not
        /// among the given layouts. Example: rows for layouts 3 and 5 with only 5 selected remove
        /// layout 3's two files and its row, while 5 stays.
        /// </summary>
        private void ClearDiffOutputLayout(string outputDirectory, string commandDataDirectory, ProjectGroup projectGroup, IList<ProjectLayout> projectLayouts)
        {
            string groupNameOfSearch = projectGroup == null ? string.Empty : projectGroup.Name;

            List<DataRow> removeTarget = new List<DataRow>();
            // Single quotes are doubled to escape them in the filter literal, e.g. a group named
            // Shop's becomes 'Shop''s'. convert makes the match a string comparison, and a null
            // group searches for the empty name.
            DataRow[] dataRows = mLayoutOutputData.Select("convert(GroupName, 'System.String') = '" + groupNameOfSearch.Replace("'", "''") + "'");
            foreach (DataRow dataRow in dataRows)
            {
                try
                {
                    int layoutNo = (int)dataRow[ColumnNameLayoutNo];

                    bool hasLayout = false;
                    foreach (ProjectLayout projectLayout in projectLayouts)
                    {
                        if (layoutNo == projectLayout.No)
                        {
                            hasLayout = true;
                            break;
                        }
                    }
                    if (!hasLayout)
                    {
                        string outputFile = CommandOutputLayout.GetOutputFile(outputDirectory, commandDataDirectory, layoutNo, mIsPresetTableProject, false);
                        mProjectArchive.RemoveFile(outputFile);

                        string latestFile = CommandOutputLayout.GetOutputFile(outputDirectory, commandDataDirectory, layoutNo, mIsPresetTableProject, true);
                        mProjectArchive.RemoveFile(latestFile);

                        removeTarget.Add(dataRow);
                    }
                }
                catch
                { }
            }

            {
                // Only rows whose files were removed without an exception were queued, so a failed
                // row keeps its record.
                DataRowCollection rows = mLayoutOutputData.Rows;
                foreach (DataRow dataRow in removeTarget)
                {
                    rows.Remove(dataRow);
                }
            }
        }


        /// <summary>
        /// Removes files and rows for every recorded layout in the named group, regardless of
        /// selection. Its filter compares GroupName directly, without convert.
        /// </summary>
        private void ClearAllOutputGroup(string outputDirectory, string commandDataDirectory, ProjectGroup projectGroup)
        {
            List<DataRow> removeTarget = new List<DataRow>();
            DataRow[] dataRows = mLayoutOutputData.Select("GroupName = '" + (projectGroup.Name.Replace("'", "''")) + "'");
            foreach (DataRow dataRow in dataRows)
            {
                try
                {
                    int layoutNo = (int)dataRow[ColumnNameLayoutNo];

                    string outputFile = CommandOutputLayout.GetOutputFile(outputDirectory, commandDataDirectory, layoutNo, mIsPresetTableProject, false);
                    mProjectArchive.RemoveFile(outputFile);

                    string latestFile = CommandOutputLayout.GetOutputFile(outputDirectory, commandDataDirectory, layoutNo, mIsPresetTableProject, true);
                    mProjectArchive.RemoveFile(latestFile);

                    removeTarget.Add(dataRow);
                }
                catch
                { }
            }

            {
                DataRowCollection rows = mLayoutOutputData.Rows;
                foreach (DataRow dataRow in removeTarget)
                {
                    rows.Remove(dataRow);
                }
            }
        }

        /// <summary>
        /// Empties the record and deletes the layout output directory in one call instead of file
        /// by file, so anything under that directory goes, recorded or not.
        /// </summary>
        private void ClearAllOutputLayout(string outputDirectory, string commandDataDirectory)
        {
            mLayoutOutputData.Rows.Clear();

            string directory = CommandOutputLayout.GetLayoutOutputDirectory(outputDirectory, commandDataDirectory, mIsPresetTableProject);
            mProjectArchive.RemoveDirectory(directory);
        }

        /// <summary>
        /// Looks up the recorded row by layout number and hands it, or null when there is none, to
        /// a new CommandOutputLayout that is appended to the output list.
        /// </summary>
        private void AddOutputLayout(ProjectLayout projectLayout, string outputDirectory, string commandDataDirectory, bool differenceOnly)
        {
            // Invariant formatting keeps the number plain digits for the filter; e.g. layout 12
            // gives the filter LayoutNo = 12.
            string layoutNoString = projectLayout.No.ToString(CultureInfo.InvariantCulture);
            string searchFilter = ColumnNameLayoutNo + " = " + layoutNoString;
            DataRow[] dataRows = mLayoutOutputData.Select(searchFilter);
            DataRow dataRow;
            // LayoutNo is unique, so Select finds zero or one row; any other count is treated as
            // no record.
            if (dataRows.Length == 1)
            {
                dataRow = dataRows[0];
            }
            else
            {
                dataRow = null;
            }

            CommandOutputLayout commandOutputLayout = new CommandOutputLayout(mIsPresetTableProject, projectLayout, outputDirectory, commandDataDirectory, dataRow, differenceOnly);
            mOutputLayouts.Add(commandOutputLayout);
        }

        /// <summary>
        /// Wraps every recorded row whose layout number the project still resolves. Rows for
        /// layouts the project no longer has are skipped here but stay in the table.
        /// </summary>
        private IDictionary<int, CommandOutputLayout> GetExistingLayouts(Project project, string outputDirectory, string commandDataDirectory, bool differenceOnly)
        {
            Dictionary<int, CommandOutputLayout> result = new Dictionary<int, CommandOutputLayout>();
            foreach (DataRow dataRow in mLayoutOutputData.Rows)
            {
                int layoutNo = (int)dataRow[ColumnNameLayoutNo];

                ProjectLayout projectLayout = project.GetLayout(layoutNo);
                if (projectLayout != null)
                {
                    result[layoutNo] = new CommandOutputLayout(mIsPresetTableProject, projectLayout, outputDirectory, commandDataDirectory, dataRow, differenceOnly);
                }
            }
            return result;
        }
    }
}
