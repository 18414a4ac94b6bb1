/*
 * Carries project graphics through the clipboard in two parts. The project-file description goes
 * into ProjectData, and each image's bytes go into the FileData dictionary, compressed and keyed
 * by file name plus the graphic extension. SetGraphics takes the bytes either from an already
 * loaded Graphic or from the project archive. GetGraphics reverses this and rebuilds a Graphic
 * from each stored image. Both methods build the dictionary key the same way, so a pasted graphic
 * finds the bytes that were copied for it. In both directions, an item whose step throws is
 * dropped instead of failing the whole copy or paste.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Collections;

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
    public class ProjectGraphicData : ProjectItemData
    {
        /// <summary>
        /// プロジットコピペデータをZipアーカイブにして保存します。
        /// </summary>
        public ProjectGraphic[] SetGraphics(ProjectGraphic[] graphics, LayoutSettings layoutSettings, ProjectArchive projectArchive)
        {
            List<ProjectGraphic> resultGraphics = new List<ProjectGraphic>();
            PathUtils pathUtility = PathUtility;
            ProjectFile projectFile = new ProjectFile();

            layoutSettings.SetProjectFile(projectFile);

            foreach (ProjectGraphic graphic in graphics) {
                Graphic graphicReference;
                byte[] fileData;
                string fileName;
                byte[] zipData;

                try {
                    // A graphic with a loaded reference supplies its own bytes. Otherwise the
                    // bytes are read from the archive by the graphic's relative path.
                    graphicReference = graphic.GraphicReference;

                    if (graphicReference == null) {
                        fileData = GetFileData(graphic.RelativePath, projectArchive);
                    }
                    else {
                        fileData = graphicReference.GetFileData();
                    }

                    // Missing bytes are turned into an exception, so the catch below drops this
                    // graphic from the result.
                    if (fileData == null) {
                        throw new FileNotFoundException();
                    }
                    fileName = graphic.FileName + pathUtility.GraphicExtension;
                    zipData = CompressDataToZip(fileName, fileData);
                    // Assigning through the indexer replaces any earlier entry with the same name.
                    // Two graphics with the same FileName therefore share one stored image, and
                    // the later one wins.
                    this.FileData[fileName] = zipData;

                    // Only graphics whose image has been stored reach this point, so only they are
                    // written to the project file and returned.
                    graphic.SetProjectFile(projectFile);
                    resultGraphics.Add(graphic);
                }
                catch {
                }
            }

            // The project description is serialized after the loop, so it lists only the graphics
            // that succeeded.
            this.ProjectData = projectFile.GetData();

            return resultGraphics.ToArray();
        }

        /// <summary>
        /// プロジットコピペデータから、プロジットオブジェクト配列を返します。
        /// </summary>
        public ProjectGraphic[] GetGraphics(ProjectItemFinder projectFinder)
        {
            //ProjectFileを作る
            ProjectFile file;
            List<ProjectGraphic> graphics = new List<ProjectGraphic>();
            PathUtils pathUtility = PathUtility;
            byte[] projectData;
            IDictionary<string, byte[]> fileData;

            projectData = this.ProjectData;
            fileData = this.FileData;

            if (projectData == null) {
                return null;
            }

            using (MemoryStream stream = new MemoryStream(projectData)) {
                stream.Seek(0, SeekOrigin.Begin);

                file = ProjectFile.Create(stream);
            }
            foreach (ProjectFileGraphic fileGraphic in file.Graphics) {
                Graphic graphic;
                ProjectGraphic resultGraphic = new ProjectGraphic(fileGraphic, projectFinder);

                try {
                    string fileName = resultGraphic.FileName + pathUtility.GraphicExtension;
                    byte[] compressFileData;
                    byte[] fileDataTemp;
                    Bitmap bitmap;

                    // A graphic whose entry is missing, fails to decompress or fails to decode
                    // ends with graphic set to null and is left out. Any exception in these steps
                    // has the same result.
                    if (fileData.ContainsKey(fileName)) {
                        compressFileData = fileData[fileName];
                    }
                    else {
                        compressFileData = null;
                    }
                    if (compressFileData == null) {
                        fileDataTemp = null;
                    }
                    else {
                        fileDataTemp = UncompressDataFromZip(fileName, compressFileData);
                    }
                    if (fileDataTemp == null) {
                        bitmap = null;
                    }
                    else {
                        // The stream is left open, since the bitmap keeps reading from it after construction.
                        MemoryStream stream = new MemoryStream(fileDataTemp);
                        stream.Seek(0, SeekOrigin.Begin);
                        bitmap = new Bitmap(stream);
                    }
                    if (bitmap == null) {
                        graphic = null;
                    }
                    else {
                        graphic = new Graphic(bitmap, projectFinder);
                    }
                } 
                catch {
                    graphic = null;
                }

                if (graphic != null) {
                    // The image now lives in memory through GraphicReference, so the directory
                    // part of the path is cleared.
                    resultGraphic.RelativeDirectoryPath = string.Empty;
                    resultGraphic.GraphicReference = graphic;
                    graphics.Add(resultGraphic);
                }
            }

            return graphics.ToArray();
        }
    }
}
