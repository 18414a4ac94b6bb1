/*
 * Copies project groups to and from clipboard data. SetGroups writes each group's layout, template
 * and preset files as zip-compressed entries in the inherited FileData dictionary, and stores a
 * project file describing the groups in ProjectData. GetGroups parses that project file back and
 * rebuilds the groups against the paste target's finder. It then attaches in-memory layouts and
 * presets decompressed from the entries. Entry keys are relative paths under the group name, built
 * the same way on both sides, so GetGroups reads only data that SetGroups has filled.
 */
using System;
using System.Collections.Generic;
using System.IO;

using DalleTro.Projects;
using DalleTro.Files;
using DalleTro.Elements;
using DalleTro.Finder;

namespace DalleTro.ClipboardData
{
    /// <summary>
    /// プロジェクトのグループのコピー 用のデータを提供するクラス。
    /// </summary>
    [Serializable()]
    public class ProjectGroupData : ProjectItemData
    {
        /// <summary>
        /// グループを、そのレイアウトとテンプレートのファイル データと共に設定する。
        /// </summary>
        /// <param name="groups"> グループ情報。</param>
        /// <param name="layoutSettings"> 配置設定。</param>
        /// <param name="projectArchive"> パス名でファイルをアクセスするための情報。</param>
        /// <returns> 設定できたグループの配列。</returns>
        public ProjectGroup[] SetGroups(ProjectGroup[] groups, LayoutSettings layoutSettings, ProjectArchive projectArchive)
        {
            List<ProjectGroup> groupList = new List<ProjectGroup>();
            PathUtils pathUtility = PathUtility;
            // The layout settings go into the new project file first; each stored group then adds
            // its own record to the same file, which becomes ProjectData at the end.
            ProjectFile projectFile = new ProjectFile();
            layoutSettings.SetProjectFile(projectFile);

            foreach (ProjectGroup group in groups)
            {
                // A group is stored whole or not at all: a cut deletes the returned groups, so one
                // unreadable layout, template or preset leaves the whole group out.
                try
                {
                    Dictionary<string, byte[]> groupFiles = new Dictionary<string, byte[]>();
                    foreach (ProjectLayout layout in group.Layouts)
                    {
                        // Keys start with the group name, so layouts of two groups never clash.
                        string layoutFileName = Path.Combine(group.Name, layout.FileName + pathUtility.LayoutExtension(layout.ProjectFinder.IsPresetTableProject));
                        // Example: layout L1 of group A gets the key A and L1 joined by
                        // Path.Combine, plus the layout extension; its data comes from
                        // GetLayoutFileData and is compressed under that same name.
                        groupFiles[layoutFileName] = CompressDataToZip(layoutFileName, GetLayoutFileData(layout, projectArchive));
                    }

                    ProjectTemplate template = group.Template;
                    if (template != null)
                    {
                        string templateFileName = Path.Combine(group.Name, template.FileName + pathUtility.TemplateExtension(template.ProjectFinder.IsPresetTableProject));
                        // The template's data also comes through GetLayoutFileData, so an open
                        // template contributes its in-memory contents.
                        groupFiles[templateFileName] = CompressDataToZip(templateFileName, GetLayoutFileData(template, projectArchive));

                        foreach (ProjectPreset preset in template.Presets)
                        {
                            LayoutPreset layoutPreset = preset.LayoutPresetReference;
                            // A loaded preset gives its in-memory data; otherwise the file is read
                            // from the archive by relative path, and missing data throws so the
                            // catch below drops the group.
                            byte[] presetFileData = layoutPreset == null ? GetFileData(preset.RelativePath, projectArchive) : layoutPreset.GetFileData();
                            if (presetFileData == null)
                            {
                                throw new FileNotFoundException();
                            }
                            // Presets sit one level deeper, under the group and template names, so
                            // presets of different templates never collide.
                            string presetFileName = Path.Combine(group.Name, template.FileName, preset.FileName + pathUtility.PresetExtension(preset.ProjectFinder.IsPresetTableProject));
                            groupFiles[presetFileName] = CompressDataToZip(presetFileName, presetFileData);
                        }
                    }

                    // Entries are staged in a local dictionary and copied only after every file of
                    // the group was read, so a failed group adds nothing to FileData.
                    foreach (KeyValuePair<string, byte[]> groupFile in groupFiles)
                    {
                        FileData[groupFile.Key] = groupFile.Value;
                    }
                    // The group writes its own record, with its layouts and template, into the
                    // project file.
                    group.SetProjectFile(projectFile);
                    groupList.Add(group);
                }
                catch
                {
                }
            }

            // ProjectData is set even when no group succeeds; it then describes no group.
            ProjectData = projectFile.GetData();
            return groupList.ToArray();
        }

        /// <summary>
        /// プロジェクトのグループを取得する。
        /// </summary>
        /// <param name="projectFinder"> 貼り付け先のプロジェクトのファインダ。</param>
        /// <returns> グループ情報。データが無い場合は NULL。</returns>
        public ProjectGroup[] GetGroups(ProjectItemFinder projectFinder)
        {
            List<ProjectGroup> groupList = new List<ProjectGroup>();
            PathUtils pathUtility = PathUtility;
            byte[] projectFileData = ProjectData;
            // Without stored project data the result is null, unlike the empty array returned when
            // every group fails.
            if (projectFileData == null)
            {
                return null;
            }

            ProjectFile projectFile;
            using (MemoryStream memoryStream = new MemoryStream(projectFileData))
            {
                memoryStream.Seek(0, SeekOrigin.Begin);
                projectFile = ProjectFile.Create(memoryStream);
            }

            foreach (ProjectFileGroup projectFileGroup in projectFile.Groups)
            {
                // The group is built outside the try, so an error here is not caught and ends the
                // whole call.
                ProjectGroup group = new ProjectGroup(projectFileGroup, projectFinder);
                // A group whose data cannot all be restored is left out, as it was stored whole.
                try
                {
                    foreach (ProjectLayout layout in group.Layouts)
                    {
                        // The extension comes from the paste target's finder, while SetGroups used
                        // each item's own finder; the key is found only when both give the same
                        // extension, else GetUncompressedData throws and the group is dropped.
                        string layoutFileName = Path.Combine(group.Name, layout.FileName + pathUtility.LayoutExtension(projectFinder.IsPresetTableProject));
                        Layout layoutReference = new Layout(LayoutFile.Create(new MemoryStream(GetUncompressedData(layoutFileName))), layout, projectFinder, false);
                        // Pasted layouts are in no project folder yet and carry their layout in memory.
                        layout.RelativeDirectoryPath = string.Empty;
                        layout.LayoutReference = layoutReference;
                    }

                    ProjectTemplate template = group.Template;
                    if (template != null)
                    {
                        string templateFileName = Path.Combine(group.Name, template.FileName + pathUtility.TemplateExtension(projectFinder.IsPresetTableProject));
                        Layout templateLayout = new Layout(LayoutFile.Create(new MemoryStream(GetUncompressedData(templateFileName))), template, projectFinder, false);
                        template.RelativeDirectoryPath = string.Empty;
                        template.LayoutReference = templateLayout;

                        // Presets are loaded against the template layout restored just above.
                        foreach (ProjectPreset preset in template.Presets)
                        {
                            string presetFileName = Path.Combine(group.Name, template.FileName, preset.FileName + pathUtility.PresetExtension(projectFinder.IsPresetTableProject));
                            LayoutPreset layoutPreset = LayoutPreset.Load(new MemoryStream(GetUncompressedData(presetFileName)), templateLayout, projectFinder);
                            preset.RelativeDirectoryPath = string.Empty;
                            preset.LayoutPresetReference = layoutPreset;
                        }
                    }

                    groupList.Add(group);
                }
                catch
                {
                }
            }

            return groupList.ToArray();
        }

        /// <summary>
        /// レイアウトのファイル データを取得する。開いているレイアウトは現在のデータを返す。
        /// </summary>
        private static byte[] GetLayoutFileData(ProjectLayout layout, ProjectArchive projectArchive)
        {
            Layout layoutReference = layout.LayoutReference;
            // An open layout, one with a non-null LayoutReference, yields its current data;
            // otherwise the stored file is read from the archive.
            byte[] fileData = layoutReference == null ? GetFileData(layout.RelativePath, projectArchive) : layoutReference.GetFileData();
            if (fileData == null)
            {
                // The caller's catch turns this into leaving out the whole group.
                throw new FileNotFoundException();
            }
            return fileData;
        }

        /// <summary>
        /// 指定したファイルの解凍したデータを取得する。
        /// </summary>
        private byte[] GetUncompressedData(string fileName)
        {
            byte[] zipData;
            // A missing key and a null decompression result both end in FileNotFoundException
            // carrying the name, which the catch in GetGroups turns into dropping the group.
            byte[] data = FileData.TryGetValue(fileName, out zipData) ? UncompressDataFromZip(fileName, zipData) : null;
            if (data == null)
            {
                throw new FileNotFoundException(fileName);
            }
            return data;
        }
    }
}
