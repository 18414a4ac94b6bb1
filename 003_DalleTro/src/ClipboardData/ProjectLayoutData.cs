/*
 * Packs project layouts into clipboard data and unpacks them again. SetLayouts gets each layout's
 * file bytes, either from its loaded Layout or from the project archive. It zips them into the
 * inherited FileData dictionary under the layout's file name plus extension, and serializes a
 * ProjectFile listing those layouts into ProjectData. GetLayouts reverses this: it parses
 * ProjectData, looks up and unzips each listed layout's bytes, and rebuilds Layout objects, so
 * both methods must form file names the same way. A layout whose bytes can't be found or read is
 * dropped on either side; the rest of the operation goes on.
 */
using System;
using System.Collections.Generic;
using System.IO;

using DalleTro.Files;

using DalleTro.Projects;
using DalleTro.Elements;
using DalleTro.Finder;


namespace DalleTro.ClipboardData
{
    /// <summary>ert</summary>
    [Serializable()]
    public class ProjectLayoutData: ProjectItemData
    {
        //==================== ProjectLayoutDataNX(Defoค^) ====================

        //----- vWFNgfฬIoล๐น -----

        /// <summary>vWFNgCAEgปptB[hฬXg๐DalleTro.Files.ProjectFileษช[ht(Defo) </summary>
        /// <param name="layouts">vWFNgฬCAEgSAWFNgSฬXg(Defoค NULLฬห, NULLI๊ฉ็Execute</param>
        /// <param name="layoutSettings">vWFNgCAEgvpeB</param>
        /// <param name="projectArchive">ๆพฬArCu</param>
        /// <returns>ืฦฯคDalleTro.Project.ProjectLayoutฬฟ</returns>
        public ProjectLayout[] SetLayouts(ProjectLayout[] layouts, LayoutSettings layoutSettings, ProjectArchive projectArchive)
        {
            // Collects only the layouts whose data was stored, and this is what the caller gets
            // back.
            List<ProjectLayout> newLayouts = new List<ProjectLayout>();
            PathUtils pu = PathUtility;


            //--- vWFNgCAEgvpewb_ฬ[ & Xg­zคZblg ---

            ProjectFile projectFile = new ProjectFile();


            //--- vWFNgCAEgvpepฬ[ ---

            layoutSettings.SetProjectFile(projectFile);


            //--- vWFNgCAEgOผ ---

            ProjectFileGroup group = new ProjectFileGroup();


            //--- vWFNgCAEgฬ[ ---

            foreach (ProjectLayout layout in layouts)
            {
                //--- tฦ๐ขฟsู vWFNgCAEg4OQcฬcๆ่ ---

                try
                {
                    Layout layoutReference = layout.LayoutReference;
                    byte[] fileData;


                    // A loaded layout (non-null LayoutReference) supplies its bytes directly; an
                    // unloaded one is read from the archive at its RelativePath.
                    if (layoutReference == null)
                    {
                        fileData = GetFileData(layout.RelativePath, projectArchive);
                    }
                    else
                    {
                        fileData = layoutReference.GetFileData();
                    }

                    //--- ฟM๔Xg ---

                    if (fileData == null)
                    {
                        // Missing bytes end this layout's iteration through the empty catch below,
                        // so the layout is left out of both FileData and the returned array.
                        throw new FileNotFoundException();
                    }


                    //--- vWFNgCAEgCAEgt@C๐kRpXg ---

                    string fileName = layout.FileName + pu.LayoutExtension(layout.ProjectFinder.IsPresetTableProject);
                    byte[] zipData = CompressDataToZip(fileName, fileData);


                    //--- ๐Rs[Cc }๐ ---

                    FileData[fileName] = zipData;


                    //--- Xg[v ---

                    layout.SetProjectFile(group);
                    // The layout is added only after its zip is stored and it has been registered
                    // in the group, so the result lists exactly the layouts that were packed
                    // without an exception.
                    newLayouts.Add(layout);
                }
                catch
                {
                }
            }


            // The group is attached only when it holds at least one layout, so copying nothing
            // yields a ProjectFile with the settings but no groups.
            if (newLayouts.Count > 0)
            {
                projectFile.Groups.Add(group);
            }


            //--- R[hฬZbg ---

            ProjectData = projectFile.GetData();


            // Returns an empty array, not null, when the input was empty or every layout failed.
            return newLayouts.ToArray();
        }


        //----- vWFNgfฬIoน -----

        /// <summary>vWFNgฬฟZbgแๆพ</summary>
        /// <param name="projectFinder">XvWFNgIuWFNg</param>
        /// <returns>ื^vWFNgฬฟ, NULL่ทปฆ๎๊dbq</returns>
        /// <exception cref="System.ArgumentNullException">projectFindeNULLฬห, ๚ปobWFNgX๐ฦฏศห</exception>
        public ProjectLayout[] GetLayouts(ProjectItemFinder projectFinder)
        {
            List<ProjectLayout> layouts = new List<ProjectLayout>();
            PathUtils pu = PathUtility;
            ProjectFile projectFile;


            //--- [Xฬๆพ ---

            byte[] projectData = this.ProjectData;
            IDictionary<string, byte[]> fileData = this.FileData;


            // No project description means nothing was packed, so null (not an empty array) is
            // returned; callers must tell these two cases apart.
            if (projectData == null)
            {
                return null;
            }


            //--- vWFNgฬv ---

            using (MemoryStream ms = new MemoryStream(projectData))
            {
                ms.Seek(0, SeekOrigin.Begin);

                // This parses the description written by SetLayouts. It is outside the per-layout
                // try, so a malformed stream throws out of this method instead of just dropping
                // layouts.
                projectFile = ProjectFile.Create(ms);
            }


            //--- vWFNgCAEgปฬiโ ---

            foreach (ProjectFileGroup projectFileGroup in projectFile.Groups)
            {
                foreach (ProjectFileLayout projectFileLayout in projectFileGroup.Layouts)
                {
                    Layout tempLayout;
                    // Each listed layout is first built from its project-file entry and bound to
                    // the destination finder; it is kept only if its data loads.
                    ProjectLayout projectLayout = new ProjectLayout(projectFileLayout, projectFinder);


                    //--- CAEgf[^xIuWFNg ---

                    try
                    {
                        // The extension comes from the destination finder's IsPresetTableProject
                        // flag, while SetLayouts used the source layout's finder. The key matches
                        // only when both give the same extension.
                        string fileName = projectLayout.FileName + pu.LayoutExtension(projectFinder.IsPresetTableProject);
                        byte[] data1;
                        byte[] fileDataTemp = null;
                        LayoutFile layoutFile;


                        //--- tฦ๐฿ ---

                        if (fileData.ContainsKey(fileName))
                        {
                            data1 = fileData[fileName];
                        }
                        else
                        {
                            data1 = null;
                        }


                        //--- kRp ---

                        if (data1 != null)
                        {
                            // Any failure from here up to building the Layout, including a corrupt
                            // zip, falls to the catch. That catch sets tempLayout to null and
                            // drops this layout; a missing entry drops it the same way through the
                            // null checks.
                            fileDataTemp = UncompressDataFromZip(fileName, data1);
                        }


                        //--- t@Cฉ็CAEgIuWFNgทปป ---

                        if (fileDataTemp != null)
                        {
                            using (MemoryStream lms = new MemoryStream(fileDataTemp))
                            {
                                lms.Seek(0, System.IO.SeekOrigin.Begin);

                                layoutFile = LayoutFile.Create(lms);
                            }
                        }
                        else
                        {
                            layoutFile = null;
                        }


                        //--- CAEgIuWFNgฬๆพ ---

                        if (layoutFile != null)
                        {
                            tempLayout = new Layout(layoutFile, projectLayout, projectFinder, false);
                        }
                        else
                        {
                            tempLayout = null;
                        }
                    }
                    catch
                    {
                        tempLayout = null;
                    }


                    //--- XgษTๆ ---

                    if (tempLayout != null)
                    {
                        // The relative directory is cleared and the rebuilt Layout is attached as
                        // LayoutReference, so a later SetLayouts call takes its bytes from that
                        // reference instead of the archive.
                        projectLayout.RelativeDirectoryPath = string.Empty;
                        projectLayout.LayoutReference = tempLayout;
                        layouts.Add(projectLayout);
                    }
                }
            }


            //--- Cu๐[Xvpeฦndbq ---

            return layouts.ToArray();
        }
    }
}
