/*
 * Carries project categories through the clipboard as serialized project-file bytes. SetCategories
 * writes the given categories into a fresh ProjectFile and stores that file's data in the
 * inherited ProjectData. GetCategories reads those bytes back into a ProjectFile and builds one
 * ProjectCategory for each stored category.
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
    /// プロジットコピペ用クリップボードデータをもつクラスです。
    /// </summary>
    [Serializable()]
    public class ProjectCategoryData : ProjectItemData
    {
        /// <summary>
        /// プロジットコピペデータをZipアーカイブにして保存します。
        /// </summary>
        /// <returns>ProjectFileに設定できたカテゴリの配列を返します。</returns>
        public ProjectCategory[] SetCategories(ProjectCategory[] categories, LayoutSettings layoutSettings)
        {
            List<ProjectCategory> resultCategories = new List<ProjectCategory>();
            ProjectFile projectFile = new ProjectFile();

            // Layout settings are written into the same ProjectFile as the categories, so the
            // copied data carries both.
            layoutSettings.SetProjectFile(projectFile);

            foreach (ProjectCategory category in categories) {
                // A category whose SetProjectFile throws is skipped without notice and left out of
                // the returned array. With three inputs where the second fails, the result holds
                // the first and the third.
                try {
                    category.SetProjectFile(projectFile);
                    resultCategories.Add(category);
                }
                catch {
                }
            }

            this.ProjectData = projectFile.GetData();

            return resultCategories.ToArray();
        }

        /// <summary>
        /// プロジットコピペデータから、プロジットオブジェクト配列を返します。
        /// </summary>
        public ProjectCategory[] GetCategories(ProjectItemFinder projectFinder)
        {
            //ProjectFileを作る
            ProjectFile file;
            List<ProjectCategory> categories = new List<ProjectCategory>();
            byte[] projectData;

            projectData = this.ProjectData;

            // If nothing has been stored yet, null is returned rather than an empty array.
            if (projectData == null) {
                return null;
            }

            using (MemoryStream stream = new MemoryStream(projectData)) {
                stream.Seek(0, SeekOrigin.Begin);

                file = ProjectFile.Create(stream);
            }
            foreach (ProjectFileCategory fileCategory in file.Categories) {
                // Each rebuilt category is bound to the finder passed in by the caller.
                ProjectCategory resultCategory = new ProjectCategory(fileCategory, projectFinder);
                categories.Add(resultCategory);
            }

            return categories.ToArray();
        }
    }
}
