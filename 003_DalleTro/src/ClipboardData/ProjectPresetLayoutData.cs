/*
 * Packs preset layouts into clipboard data and rebuilds them from it. SetPresetLayouts gets each
 * layout's file bytes and zip-compresses them into the inherited FileData dictionary. The bytes
 * come from the loaded Layout, or from the project archive by relative path when no Layout is
 * loaded. The dictionary key is the file name plus the template extension. The method passes one
 * shared ProjectFile to the layout settings and to each kept item, then stores that file's
 * serialized bytes in ProjectData. GetPresetLayouts reverses this: it parses ProjectData, looks up
 * and decompresses each layout's bytes under the same key, and returns only items whose Layout
 * could be built. An item that fails at any step is silently dropped in both directions rather
 * than aborting the whole operation.
 */
using System;
using System.Collections.Generic;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Projects;

namespace DalleTro.ClipboardData
{
    /// <summary>プリセット配置図のプロジェクトの項目のクリップボードデータを表します。</summary>
    [Serializable]
    public class ProjectPresetLayoutData : ProjectItemData
    {
        /// <summary>プロジェクトのデータを設定します。</summary>
        /// <param name="presetLayouts">使用しているプリセット配置図</param>
        /// <param name="layoutSettings">配置図設定</param>
        /// <param name="projectArchive">プロジェクトアーカイブ</param>
        /// <returns>使用しているプリセット配置図</returns>
        public ProjectPresetLayout[] SetPresetLayouts(ProjectPresetLayout[] presetLayouts,
            LayoutSettings layoutSettings, ProjectArchive projectArchive)
        {
            List<ProjectPresetLayout> result = new List<ProjectPresetLayout>();
            PathUtils pathUtility = PathUtility;
            ProjectFile projectFile = new ProjectFile();
            // The layout settings are attached to the same ProjectFile whose bytes become
            // ProjectData at the end, so they travel with the layouts.
            layoutSettings.SetProjectFile(projectFile);
            foreach (ProjectPresetLayout item in presetLayouts)
            {
                try
                {
                    // A null LayoutReference means the layout is not held in memory, so its bytes
                    // are read from the archive by relative path instead.
                    Layout layout = item.LayoutReference;
                    byte[] fileData;
                    if (layout == null)
                    {
                        fileData = GetFileData(item.RelativePath, projectArchive);
                    }
                    else
                    {
                        fileData = layout.GetFileData();
                    }
                    if (fileData == null)
                    {
                        // This exception is swallowed by the empty catch below, so an item without
                        // data is left out of the result, out of FileData and out of the
                        // ProjectFile.
                        throw new System.IO.FileNotFoundException();
                    }

                    // GetPresetLayouts builds the same key from FileName and the same extension
                    // rule, so both sides must stay in step or the later lookup misses.
                    string fileName = item.FileName + pathUtility.TemplateExtension(item.ProjectFinder.IsPresetTableProject);
                    byte[] compressedFileData = CompressDataToZip(fileName, fileData);
                    FileData[fileName] = compressedFileData;

                    // The item joins the ProjectFile only after its compressed bytes are stored,
                    // so every item recorded in ProjectData has a matching FileData entry.
                    item.SetProjectFile(projectFile);
                    result.Add(item);
                }
                catch { }
            }
            // ProjectData is written once, after the loop, so it describes only the items that got
            // through.
            ProjectData = projectFile.GetData();
            return result.ToArray();
        }

        /// <summary>プロジェクトのデータからプリセット配置図を取得します。</summary>
        /// <param name="projectFinder">プロジェクト検索</param>
        /// <returns>使用しているプリセット配置図</returns>
        public ProjectPresetLayout[] GetPresetLayouts(DalleTro.Finder.ProjectItemFinder projectFinder)
        {
            List<ProjectPresetLayout> result = new List<ProjectPresetLayout>();
            PathUtils pathUtility = PathUtility;
            Byte[] projectData = ProjectData;
            IDictionary<string, byte[]> fileData = FileData;
            // With no ProjectData the method returns null rather than an empty array, so callers
            // must handle both.
            if (projectData == null)
            {
                return null;
            }
            ProjectFile projectFile;
            using (System.IO.MemoryStream projectDataStream = new System.IO.MemoryStream(projectData))
            {
                projectDataStream.Seek(0, System.IO.SeekOrigin.Begin);
                projectFile = ProjectFile.Create(projectDataStream);
            }
            foreach (ProjectFileLayout projectFileLayout in projectFile.PresetLayouts)
            {
                ProjectPresetLayout projectPresetLayout = new ProjectPresetLayout(projectFileLayout, projectFinder);

                Layout layout;
                try
                {
                    string fileName = projectPresetLayout.FileName + pathUtility.TemplateExtension(projectFinder.IsPresetTableProject);
                    // A missing key gives null here, which leads to a null layout and the item
                    // being skipped.
                    byte[] compressedFileData = (fileData.ContainsKey(fileName)) ? fileData[fileName] : null;
                    byte[] uncompressedFileData = (compressedFileData == null) ? null : UncompressDataFromZip(fileName, compressedFileData);
                    LayoutFile layoutFile;
                    if (uncompressedFileData == null)
                    {
                        layoutFile = null;
                    }
                    else
                    {
                        using (System.IO.MemoryStream fileDataStream = new System.IO.MemoryStream(uncompressedFileData))
                        {
                            fileDataStream.Seek(0, System.IO.SeekOrigin.Begin);
                            layoutFile = LayoutFile.Create(fileDataStream);
                        }
                    }
                    if (layoutFile == null)
                    {
                        layout = null;
                    }
                    else
                    {
                        layout = new Layout(layoutFile, projectPresetLayout, projectFinder, false);
                    }
                }
                catch
                {
                    // Any failure while decompressing or parsing one layout drops only that item;
                    // the loop goes on with the next.
                    layout = null;
                }
                if (layout != null)
                {
                    // A restored item is bound to the in-memory Layout and carries an empty
                    // relative directory path.
                    projectPresetLayout.RelativeDirectoryPath = string.Empty;
                    projectPresetLayout.LayoutReference = layout;
                    result.Add(projectPresetLayout);
                }
            }
            return result.ToArray();
        }
    }
}
