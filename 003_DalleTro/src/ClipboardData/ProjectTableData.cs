/*
 * Packs project tables into a serializable clipboard payload and rebuilds them from it. SetTables
 * gets each table's raw bytes and zips them under a name made of the table's file name plus an
 * extension chosen by table type. It stores them in the inherited FileData map and serializes a
 * project file describing the tables into ProjectData. GetTables reverses this: it parses
 * ProjectData, finds each listed table's zipped bytes by the same naming rule, then unzips and
 * loads them into a string or graphic table element. Both methods skip a table whose processing
 * throws, so the returned arrays can be shorter than the input.
 */
using System.Collections.Generic;

    namespace DalleTro.ClipboardData
{
    /// <summary>
    /// プロジェクトのテーブルのコピー 用のデータを提供するクラス。
    /// </summary>
    [System.Serializable]
    public class ProjectTableData : ProjectItemData
    {
        /// <summary>
        /// テーブルを追加する。
        /// </summary>
        /// <param name="tables"> テーブル情報。</param>
        /// <param name="layoutSettings"> 配置設定。</param>
        /// <param name="projectArchive"> パス名でファイルをアクセスするための情報。</param>
        /// <returns> 追加できたプロジェクトテーブル。</returns>
        public Projects.ProjectTable[] SetTables(Projects.ProjectTable[] tables, Elements.LayoutSettings layoutSettings, Files.ProjectArchive projectArchive)
        {
            // Collects only the tables whose data was packed; this list, not the input, is
            // returned, so the caller learns what was actually copied.
            List<Projects.ProjectTable> tableList = new List<Projects.ProjectTable>();

            PathUtils pathUtility = PathUtility;
            // One project file is shared by all tables: the layout settings are written into it
            // first, each successful table adds its own entry through SetProjectFile, and the file
            // is serialized once after the loop.
            Files.ProjectFile projectFile = new Files.ProjectFile();
            layoutSettings.SetProjectFile(projectFile);

            foreach (Projects.ProjectTable table in tables)
            {
                try
                {
                    // A loaded table element supplies its bytes directly; otherwise the bytes are
                    // read from the archive by the table's relative path.
                    Elements.Table tableReference = table.TableReference;
                    byte[] tableFileData;
                    if (tableReference == null)
                    {
                        tableFileData = GetFileData(table.RelativePath, projectArchive);
                    }
                    else
                    {
                        tableFileData = tableReference.GetFileData(table.Name);
                    }
                    // Missing data is turned into an exception so the empty catch below skips this
                    // table: nothing is added to FileData, the project file or the result.
                    if (tableFileData == null)
                    {
                        throw new System.IO.FileNotFoundException();
                    }
                    string extension;
                    Projects.TableTypes tableType = table.TableType;
                    // Graphic tables get the graphic extension and every other table type gets the
                    // string-table extension; the preset-table flag of the table's own finder also
                    // affects it. GetTables must build the same names to find the data again.
                    if (tableType == Projects.TableTypes.Graphic)
                    {
                        extension = pathUtility.GraphicTableExtension(table.ProjectFinder.IsPresetTableProject);
                    }
                    else
                    {
                        extension = pathUtility.StringTableExtension(table.ProjectFinder.IsPresetTableProject);
                    }
                    // For a string table whose FileName is "T1", the key is "T1" followed by the
                    // string-table extension; the indexer below means a later table with the same
                    // key replaces the earlier entry.
                    string tableFileName = table.FileName + extension ;
                    byte[] tableCompressedFileData = CompressDataToZip(tableFileName, tableFileData);
                    FileData[tableFileName] = tableCompressedFileData;

                    // Registered in the project file only after its data is stored, so a table
                    // skipped by an earlier step gets no entry in ProjectData.
                    table.SetProjectFile(projectFile);
                    tableList.Add(table);
                }
                catch
                {
                }
            }
            // Serialized once after the loop, even when every table was skipped; GetTables returns
            // null only when ProjectData itself is null.
            ProjectData = projectFile.GetData();
            return tableList.ToArray();
        }

        /// <summary>
        /// プロジェクトのテーブルを取得する。
        /// </summary>
        /// <returns> テーブル情報。</returns>
        public Projects.ProjectTable[] GetTables(Finder.ProjectItemFinder projectFinder)
        {
            List<Projects.ProjectTable> tableList = new List<Projects.ProjectTable>();

            PathUtils pathUtility = PathUtility;
            byte[] projectFileData = ProjectData;
            IDictionary<string, byte[]> fileData = FileData;
            // Null ProjectData means nothing was set; the caller then gets null, not the empty
            // array returned when entries exist but none load.
            if (projectFileData == null)
            {
                return null;
            }

            Files.ProjectFile projectFile;
            // The project file is rebuilt from the bytes SetTables wrote, and its table entries
            // decide which files are looked up.
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(projectFileData))
            {
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                projectFile = Files.ProjectFile.Create(memoryStream);
            }

            foreach (Files.ProjectFileTable projectTable in projectFile.Tables)
            {
                // The entry is not checked for its table type here, so both the string-table name
                // and the graphic-table name are tried.
                Projects.ProjectTable table = new Projects.ProjectTable(projectTable, projectFinder);
                try
                {
                    string tableFileName = table.FileName + pathUtility.StringTableExtension(projectFinder.IsPresetTableProject);
                    byte[] tableFileData;
                    // TryGetValue leaves null on a miss, so an absent file gives null rather than
                    // an exception.
                    fileData.TryGetValue(tableFileName, out tableFileData);
                    byte[] tableUncompressedFileData = tableFileData == null ? null : UncompressDataFromZip(tableFileName, tableFileData);

                    tableFileName = table.FileName + pathUtility.GraphicTableExtension(projectFinder.IsPresetTableProject);
                    fileData.TryGetValue(tableFileName, out tableFileData);
                    byte[] graphicFileData = tableFileData == null ? null : UncompressDataFromZip(tableFileName, tableFileData);

                    // String data wins when both names are present; graphic data is used only when
                    // no string data exists.
                    if (tableUncompressedFileData != null)
                    {
                        Elements.StringTable stringTable;
                        try
                        {
                            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(tableUncompressedFileData))
                            {
                                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                                stringTable = Elements.StringTable.Load(memoryStream, projectFinder);
                            }
                        }
                        catch
                        {
                            stringTable = null;
                        }

                        // The directory path from the entry is cleared; the contents are now
                        // carried by TableReference rather than by a file location.
                        table.RelativeDirectoryPath = string.Empty;
                        table.TableReference = stringTable;

                        tableList.Add(table);
                    }
                    else if (graphicFileData != null)
                    {
                        Files.GraphicTableFile graphicTableFile;
                        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(graphicFileData))
                        {
                            memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                            graphicTableFile = Files.GraphicTableFile.Create(memoryStream);
                        }
                        // Unlike the string branch, a graphic table that cannot be built is left
                        // out of the result.
                        Elements.GraphicTable graphicTable = graphicTableFile == null ? null :
                            new Elements.GraphicTable(graphicTableFile, projectFinder);
                        if (graphicTable != null)
                        {
                            table.RelativeDirectoryPath = string.Empty;
                            table.TableReference = graphicTable;

                            tableList.Add(table);
                        }
                    }
                }
                catch
                {
                }
            }

            return tableList.ToArray();
        }
    }
}
