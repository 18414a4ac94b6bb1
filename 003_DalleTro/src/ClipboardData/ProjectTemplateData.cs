/*
 * Packs project templates, each a layout with its presets, into the clipboard payload and rebuilds
 * them from it. SetTemplates zips each template's layout bytes under the template file name plus
 * the template extension. It zips each preset under a path that joins the template file name with
 * the preset file name and preset extension, all in the inherited FileData map, and writes one
 * project group per packed template into a project file serialized to ProjectData. GetTemplates
 * parses ProjectData, rebuilds each group's template and layout, and then loads its presets
 * against that layout. Templates whose layout cannot be restored are dropped, while a preset that
 * fails to load stays with a null reference.
 */
using System.Collections.Generic;

    namespace DalleTro.ClipboardData
{
    /// <summary>
    /// プロジェクトのテンプレートのコピー 用のデータを提供するクラス。
    /// </summary>
    [System.Serializable]
    public class ProjectTemplateData : ProjectItemData
    {
        /// <summary>
        /// テンプレートを追加する。
        /// </summary>
        /// <param name="templates"> テンプレート情報。</param>
        /// <param name="layoutSettings"> 配置設定。</param>
        /// <param name="projectArchive"> パス名でファイルをアクセスするための情報。</param>
        /// <returns> 追加できたプロジェクトの配置。</returns>
        public Projects.ProjectTemplate[] SetTemplates(Projects.ProjectTemplate[] templates, Elements.LayoutSettings layoutSettings, Files.ProjectArchive projectArchive)
        {
            // Holds only templates whose layout bytes were packed; how their presets fared is not
            // reflected in this list.
            List<Projects.ProjectTemplate> templateList = new List<Projects.ProjectTemplate>();

        PathUtils pathUtility = PathUtility;
            Files.ProjectFile projectFile = new Files.ProjectFile();
            // Layout settings go into the shared project file before any template group.
            layoutSettings.SetProjectFile(projectFile);

            foreach (Projects.ProjectTemplate template in templates)
            {
                try
                {
                    // A loaded layout gives its bytes directly; otherwise they come from the
                    // archive by relative path. Null data throws, so the catch below skips the
                    // template.
                    Elements.Layout templateLayout = template.LayoutReference;
                    byte[] layoutFileData;
                    if (templateLayout == null)
                    {
                        layoutFileData = GetFileData(template.RelativePath, projectArchive);
                    }
                    else
                    {
                        layoutFileData = templateLayout.GetFileData();
                    }
                    if (layoutFileData == null)
                    {
                        throw new System.IO.FileNotFoundException();
                    }
                    // This key must match the one GetTemplates builds, or the layout cannot be
                    // found again.
                    string templateFileName = template.FileName + pathUtility.TemplateExtension(template.ProjectFinder.IsPresetTableProject);
                    byte[] templateFileData = CompressDataToZip(templateFileName, layoutFileData);
                    FileData[templateFileName] = templateFileData;

                    // Each template gets its own group in the project file, filled by
                    // SetProjectFile; GetTemplates later iterates these groups to recreate the
                    // templates.
                    Files.ProjectFileGroup projectGroup = new Files.ProjectFileGroup();
                    template.SetProjectFile(projectGroup);
                    projectFile.Groups.Add(projectGroup);

                    templateList.Add(template);
                }
                catch
                {
                }

                // Presets are packed outside the template's try block, so they are attempted even
                // when the template itself was skipped, and each preset failure is caught on its
                // own.
                foreach (Projects.ProjectPreset preset in template.Presets)
                {
                    try
                    {
                        Elements.LayoutPreset templatePreset = preset.LayoutPresetReference;
                        byte[] presetFileData;
                        if (templatePreset == null)
                        {
                            presetFileData = GetFileData(preset.RelativePath, projectArchive);
                        }
                        else
                        {
                            presetFileData = templatePreset.GetFileData();
                        }
                        if (presetFileData == null)
                        {
                            throw new System.IO.FileNotFoundException();
                        }
                        // Path.Combine places the preset under the template name: template "A" and
                        // preset "P" give "A", a separator, then "P" plus the preset extension,
                        // which keeps presets of different templates apart in FileData.
                        string presetFileName = System.IO.Path.Combine(template.FileName, preset.FileName + pathUtility.PresetExtension(preset.ProjectFinder.IsPresetTableProject));
                        byte[] templateFileData = CompressDataToZip(presetFileName, presetFileData);
                        FileData[presetFileName] = templateFileData;
                    }
                    catch
                    {
                    }
                }
            }

            // Serialized once after all templates, holding one group per packed template.
            ProjectData = projectFile.GetData();
            return templateList.ToArray();
        }

        /// <summary>
        /// プロジェクトのテンプレートを取得する。
        /// </summary>
        /// <returns> テンプレート情報。</returns>
        public Projects.ProjectTemplate[] GetTemplates(Finder.ProjectItemFinder projectFinder)
        {
            List<Projects.ProjectTemplate> templateList = new List<Projects.ProjectTemplate>();

            PathUtils pathUtility = PathUtility;
            byte[] projectFileData = ProjectData;
            IDictionary<string, byte[]> fileData = FileData;
            // Null ProjectData returns null instead of an empty array.
            if (projectFileData == null)
            {
                return null;
            }

            Files.ProjectFile projectFile;
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(projectFileData))
            {
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                projectFile = Files.ProjectFile.Create(memoryStream);
            }

            foreach (Files.ProjectFileGroup projectGroup in projectFile.Groups)
            {
                // Built from the group's template layout entry and the finder passed in by the
                // caller.
                Projects.ProjectTemplate template = new Projects.ProjectTemplate(projectGroup.TemplateLayout, projectFinder);
                Elements.Layout layout;
                // Any failure in lookup, unzip, parse or construction is caught and treated the
                // same as missing data.
                try
                {
                    string templateFileName = template.FileName + pathUtility.TemplateExtension(projectFinder.IsPresetTableProject) ;
                    byte[] templateFileData;
                    // A missing key leaves templateFileData null, which flows through to a null
                    // layout rather than an exception.
                    fileData.TryGetValue(templateFileName, out templateFileData);
                    byte[] layoutFileData = templateFileData == null ? null : UncompressDataFromZip(templateFileName, templateFileData);
                    Files.LayoutFile layoutFile;
                    if (layoutFileData == null)
                    {
                        layoutFile = null;
                    }
                    else
                    {
                        using (System.IO.MemoryStream layoutStream = new System.IO.MemoryStream(layoutFileData))
                        {
                            layoutStream.Seek(0, System.IO.SeekOrigin.Begin);
                            layoutFile = Files.LayoutFile.Create(layoutStream);
                        }
                    }
                    layout = layoutFile == null ? null : new Elements.Layout(layoutFile, template, projectFinder, /*acceptReadOnly*/false);
                }
                catch
                {
                    layout = null;
                }

                // Without a layout the presets have nothing to attach to, so the whole template,
                // presets included, is left out.
                if (layout == null)
                {
                    continue;
                }

                // The directory path is cleared; the template's content now lives in
                // LayoutReference.
                template.RelativeDirectoryPath = string.Empty;
                template.LayoutReference = layout;

                // Added before its presets are loaded, so a preset failure never removes the
                // template from the result.
                templateList.Add(template);

                foreach (Projects.ProjectPreset preset in template.Presets)
                {
                    Elements.LayoutPreset layoutPreset;
                    try
                    {
                        // Same key that SetTemplates built: the template file name combined with
                        // the preset file name and extension.
                        string presetFileName = System.IO.Path.Combine(template.FileName, preset.FileName + pathUtility.PresetExtension(preset.ProjectFinder.IsPresetTableProject));
                        byte[] presetFileData;
                        fileData.TryGetValue(presetFileName, out presetFileData);
                        byte[] layoutPresetFileData = presetFileData == null ? null : UncompressDataFromZip(presetFileName, presetFileData);
                        if (layoutPresetFileData == null)
                        {
                            layoutPreset = null;
                        }
                        else
                        {
                            using (System.IO.MemoryStream presetStream = new System.IO.MemoryStream(layoutPresetFileData))
                            {
                                presetStream.Seek(0, System.IO.SeekOrigin.Begin);
                                // Each preset is loaded against the layout just restored, so the
                                // layout must exist first.
                                layoutPreset = Elements.LayoutPreset.Load(
                                        presetStream,
                                        layout,
                                        projectFinder);
                            }
                        }
                    }
                    catch
                    {
                        layoutPreset = null;
                    }
                    // Every preset is updated even when loading failed, in which case its
                    // reference becomes null.
                    preset.RelativeDirectoryPath = string.Empty;
                    preset.LayoutPresetReference = layoutPreset;
                }
            }

            return templateList.ToArray();
        }
    }
}
