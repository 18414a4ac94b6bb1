/*
 * Models one file or folder held inside a project's archive as a node in a tree, with a parent,
 * child nodes and an optional ProjectFileInternal record that gives its archive-relative path and
 * name. A node without a record is an unsaved item known only by its source path on disk; SaveAs
 * copies its content into the archive and creates the record. Each node also keeps a working copy
 * under the archive's temporary directory, at the relative path minus its first segment. The
 * constructors, SaveTemporary, the Name setter and Remove keep that copy in step with the archive.
 * Whether a node is a file or a folder comes from the record (a name means file) or, without a
 * record, from the disk, and SetProjectFile writes the node tree back into the project file's
 * record tree.
 */
using System;
using System.Drawing.Design;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PropertyDisplay;

namespace DalleTro.Projects
{
    [Serializable]
    [TypeConverter(typeof(ProjectInternalConverter))]
    public class ProjectInternal : ProjectBase, IComparable<ProjectInternal>
    {
        #region Field
        /// <summary>
        /// Null until the item is saved into the archive; while it is null, most path properties
        /// return empty and renames do nothing.
        /// </summary>
        protected ProjectFileInternal mFileInternal;
        /// <summary>
        /// Path on disk the item was added from; empty for nodes built from a record alone.
        /// </summary>
        protected string mSourcePath;
        protected List<ProjectInternal> mSubInternals;
        protected ProjectInternal mParent;
        /// <summary>
        /// Flag telling SHGetFileInfo to fill in the file type description.
        /// </summary>
        private const uint SHGFI_TYPENAME = 0x000000400;
        /// <summary>
        /// Shell type description cached by GetFileTypeName; refreshed after renames and after
        /// SaveTemporary() makes a temporary copy.
        /// </summary>
        protected string mTypeName;
        #endregion

        #region Public & Private method
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);
        #endregion

        /// <summary>
        /// Creates an unsaved item from a disk path, with no record and no children.
        /// </summary>
        public ProjectInternal(string sourcePath, ProjectItemFinder projectFinder)
            : base(projectFinder)
        {
            mSourcePath = sourcePath;
            mFileInternal = null;
            mSubInternals = new List<ProjectInternal>();
            mParent = null;

            mTypeName = GetFileTypeName(sourcePath);
        }

        /// <summary>
        /// Wraps an existing record that also has a disk source. Children are built from the
        /// record's SubInternals through the record-only constructor, and their temporary copies
        /// are always made, whatever isSaveTemporary says for this node.
        /// </summary>
        public ProjectInternal(string sourcePath, ProjectFileInternal fileInternal, ProjectItemFinder projectFinder, bool isSaveTemporary)
            : base(projectFinder)
        {
            mSourcePath = sourcePath;
            mFileInternal = fileInternal;
            mParent = null;

            mTypeName = GetFileTypeName(sourcePath);

            if (isSaveTemporary)
            {
                SaveTemporary();
            }

            mSubInternals = new List<ProjectInternal>();
            foreach (ProjectFileInternal sub in fileInternal.SubInternals)
            {
                ProjectInternal pi = new ProjectInternal(sub, projectFinder, true);
                pi.Parent = this;
                mSubInternals.Add(pi);
            }
        }

        /// <summary>
        /// Builds a node and, recursively, its whole subtree from a record. The isSaveTemporary
        /// flag is passed down, so either every node in the subtree is copied to the temporary
        /// directory or none is.
        /// </summary>
        public ProjectInternal(ProjectFileInternal fileInternal, ProjectItemFinder projectFinder, bool isSaveTemporary)
            : base(projectFinder)
        {
            mSourcePath = string.Empty;
            mFileInternal = fileInternal;
            mParent = null;

            mTypeName = string.Empty;

            if (isSaveTemporary)
            {
                SaveTemporary();
            }

            mSubInternals = new List<ProjectInternal>();
            foreach (ProjectFileInternal sub in fileInternal.SubInternals)
            {
                ProjectInternal pi = new ProjectInternal(sub, projectFinder, isSaveTemporary);
                pi.Parent = this;
                mSubInternals.Add(pi);
            }
        }

        /// <summary>
        /// Deep-copies the record and the child list by calling Clone on each child, keeping null
        /// entries in place; other state comes from base.Clone.
        /// </summary>
        public override object Clone()
        {
            ProjectInternal prInternal = (ProjectInternal)base.Clone();

            if (mFileInternal != null)
                prInternal.mFileInternal = (ProjectFileInternal)mFileInternal.Clone();

            if (mSubInternals != null)
            {
                prInternal.mSubInternals = new List<ProjectInternal>();
                foreach (ProjectInternal projectInternal in mSubInternals)
                {
                    if (projectInternal == null)
                    {
                        prInternal.mSubInternals.Add(null);
                    }
                    else
                    {
                        ProjectInternal projectInternalClone = (ProjectInternal)projectInternal.Clone();
                        prInternal.mSubInternals.Add(projectInternalClone);
                    }
                }
            }

            return prInternal;
        }

        /// <summary>
        /// Builds the same copy as Clone, through base.Clone and child Clone calls, but is not an
        /// override.
        /// </summary>
        public object CloneProject()
        {
            ProjectInternal prInternal = (ProjectInternal)base.Clone();

            if (mFileInternal != null)
                prInternal.mFileInternal = (ProjectFileInternal)mFileInternal.Clone();

            if (mSubInternals != null)
            {
                prInternal.mSubInternals = new List<ProjectInternal>();
                foreach (ProjectInternal projectInternal in mSubInternals)
                {
                    if (projectInternal == null)
                    {
                        prInternal.mSubInternals.Add(null);
                    }
                    else
                    {
                        ProjectInternal projectInternalClone = (ProjectInternal)projectInternal.Clone();
                        prInternal.mSubInternals.Add(projectInternalClone);
                    }
                }
            }

            return prInternal;
        }

        /// <summary>
        /// Orders items by FileName with a culture-sensitive, case-sensitive comparison.
        /// </summary>
        public int CompareTo(ProjectInternal other)
        {
            return string.Compare(this.FileName, other.FileName);
        }

        #region Propery
        [Browsable(false)]
        public ProjectFileInternal FileInternal
        {
            get { return mFileInternal; }
        }

        [Browsable(false)]
        public string SourcePath
        {
            get { return mSourcePath; }
        }

        [Browsable(false)]
        public ProjectInternal Parent
        {
            get { return mParent; }
            set { mParent = value; }
        }

        [Browsable(false)]
        public IList<ProjectInternal> SubInternals
        {
            get { return mSubInternals; }
        }

        /// <summary>
        /// Joins the record path with the record name; a folder's name is empty, so the result is
        /// the folder path. For example, Path Proj\Internal and Name a.png give
        /// Proj\Internal\a.png.
        /// </summary>
        public override string RelativePath
        {
            get
            {
                string relativePath;
                if (mFileInternal != null)
                {
                    relativePath = Path.Combine(mFileInternal.Path, mFileInternal.Name);
                }
                else
                {
                    relativePath = string.Empty;
                }
                return relativePath;
            }
        }

        [Browsable(false)]
        public string RelativePathWoProjectName
        {
            get { return GetRelativePathWoProjectName(this.RelativePath); }
        }

        public override ProjectItemFinder ProjectFinder
        {
            get
            {
                return base.ProjectFinder;
            }
            set
            {
                base.ProjectFinder = value;
            }
        }

        /// <summary>
        /// True exactly when a record exists; SaveAs creates one for unsaved items.
        /// </summary>
        [Browsable(false)]
        public bool IsSaved
        {
            get
            {
                bool result;
                if (mFileInternal == null)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
                return result;
            }
        }

        public override string ToString()
        {
            return FileName;
        }

        [LocalizedDisplayName("DisplayNameInternalName")]
        [Browsable(true)]
        public override string Name
        {
            // Without a record this reports the internal folder name, so an unsaved item shows as
            // that folder; FileName instead falls back to the source path.
            get
            {
                string name = string.Empty;
                if (mFileInternal != null)
                {
                    if (IsTypeFile)
                    {
                        name = mFileInternal.Name;
                    }
                    else
                    {
                        name = Path.GetFileName(mFileInternal.Path);
                    }
                }
                else
                {
                    name = PathUtils.InternalFolder;
                }
                return name;
            }
            set
            {
                // 名称の末尾の半角・全角スペースを除去する
                value = value.TrimEnd(new[] { ' ', '\u3000' });

                // Renaming needs a record; an unsaved item keeps its name and no error is raised.
                if ((mFileInternal != null) &&
                    (this.Name != value))
                {
                    // The old paths are read before the record changes, because both are derived
                    // from it and are needed afterwards to move the temporary copy.
                    string oldRelativePath = RelativePath;
                    string oldTemporaryPath = TemporaryPath;
                    string relativePath;

                    // A file keeps its folder and swaps its name; a folder has its last path
                    // segment replaced.
                    if (IsTypeFile)
                    {
                        relativePath = Path.Combine(mFileInternal.Path, value);
                    }
                    else
                    {
                        relativePath = Path.Combine(Path.GetDirectoryName(mFileInternal.Path), value);
                    }

                    string newTemporaryPath = Path.Combine(mProjectFinder.ProjectArchive.TemporaryDirectory, GetRelativePathWoProjectName(relativePath));
                    string defaultDirPath = Path.Combine(mProjectFinder.ProjectArchive.TemporaryDirectory, GetDefaultRelativeDirectoryPathWoProjectName());

                    // The test ignores case, so a rename that differs only in case returns here
                    // and changes nothing.
                    if (oldRelativePath.Equals(relativePath, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return;
                    }

                    ProjectItemFinder finder = ProjectFinder;
                    if (finder != null)
                    {
                        // A sibling with the same relative path under the same parent makes the
                        // rename fail with ArgumentException before any state changes.
                        if (finder.IsExistInternalPath(relativePath, mParent))
                        {
                            string errorValue = value;
                            string errorMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, ErrorMessage.DuplicateError, errorValue);
                            throw new ArgumentException(errorMessage);
                        }
                    }

                    PropertyInputCheck.CheckInputInternalName(IsTypeFile, newTemporaryPath, defaultDirPath, value, finder.PrinterInfo);

                    if (!IsTypeFile)
                    {
                        if (finder != null)
                        {
                            finder.CheckInputInternalName(relativePath, this);
                        }
                    }

                    // The order matters: the record and archive entries move first, then the
                    // project updates its references, and only then is the temporary path
                    // recomputed from the updated record.
                    ChangeRelativePath(relativePath, false);
                    ProjectFinder.Project.ChangeNameInternal(oldRelativePath, relativePath, IsTypeFile, false);
                    newTemporaryPath = TemporaryPath;

                    if (IsTypeFile)
                    {
                        if (File.Exists(oldTemporaryPath))
                        {
                            if (File.Exists(newTemporaryPath))
                            {
                                // 移動先が存在していた場合は移動先を優先する
                                File.Delete(oldTemporaryPath);
                            }
                            else
                            {
                                File.Move(oldTemporaryPath, newTemporaryPath);
                            }
                        }
                    }
                    else
                    {
                        // When the destination folder already exists, the old folder is deleted
                        // with its contents rather than merged into it.
                        if (Directory.Exists(oldTemporaryPath))
                        {
                            if (Directory.Exists(newTemporaryPath))
                            {
                                Directory.Delete(oldTemporaryPath, true);
                            }
                            else
                            {
                                Directory.Move(oldTemporaryPath, newTemporaryPath);
                            }
                        }
                    }
                    // The type name is queried on the new temporary path after the move.
                    mTypeName = GetFileTypeName(newTemporaryPath);
                }
            }
        }

        /// <summary>
        /// Managed mirror of the shell's SHFILEINFOW. The field order and the fixed sizes of 260
        /// and 80 characters must match the native layout, because Marshal.SizeOf of this struct is
        /// passed as the buffer size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        /// <summary>
        /// Uses the same choice as Name for saved items; an unsaved item reports its source file
        /// name, or empty when it has none.
        /// </summary>
        public override string FileName
        {
            get
            {
                string fileName = string.Empty;
                if (mFileInternal != null)
                {
                    if (IsTypeFile)
                    {
                        fileName = mFileInternal.Name;
                    }
                    else
                    {
                        fileName = Path.GetFileName(mFileInternal.Path);
                    }
                }
                else if (!string.IsNullOrEmpty(mSourcePath))
                {
                    fileName = Path.GetFileName(mSourcePath);
                }
                return fileName;
            }
        }

        [Browsable(false)]
        public bool IsTypeFile
        {
            // True for a record with a name or, with no record, for an existing file at the source
            // path. A node can be neither a file nor a folder, for example with no record and a
            // missing source path.
            get
            {
                bool result = false;
                if (mFileInternal != null)
                {
                    if (!string.IsNullOrEmpty(mFileInternal.Name))
                    {
                        result = true;
                    }
                }
                else if (!string.IsNullOrEmpty(mSourcePath))
                {
                    result = File.Exists(mSourcePath);
                }
                return result;
            }
        }
        [Browsable(false)]
        public bool IsTypeFolder
        {
            // True for a record with a path but no name or, with no record, for an existing
            // directory at the source path.
            get
            {
                bool result = false;
                if (mFileInternal != null)
                {
                    if ((!string.IsNullOrEmpty(mFileInternal.Path)) &&
                        (string.IsNullOrEmpty(mFileInternal.Name)))
                    {
                        result = true;
                    }
                }
                else if (!string.IsNullOrEmpty(mSourcePath))
                {
                    result = Directory.Exists(mSourcePath);
                }
                return result;
            }
        }

        [Browsable(false)]
        public bool IsTypeFileImage
        {
            // Path.GetExtension keeps the dot, giving ".PNG" for "a.PNG", and the match against
            // the image extension list ignores case. A folder or a missing source file yields no
            // extension and so false. The movie and web checks below follow the same steps with
            // their own lists.
            get
            {
                bool result = false;
                string extension = string.Empty;
                if (mFileInternal != null)
                {
                    if (!string.IsNullOrEmpty(mFileInternal.Name))
                    {
                        extension = Path.GetExtension(mFileInternal.Name);
                    }
                }
                else if ((!string.IsNullOrEmpty(mSourcePath)) && (File.Exists(mSourcePath)))
                {
                    extension = Path.GetExtension(mSourcePath);
                }
                if (!string.IsNullOrEmpty(extension))
                {
                    foreach (string imExtension in PathUtils.InternalImageExtensions)
                    {
                        if (extension.Equals(imExtension, StringComparison.CurrentCultureIgnoreCase))
                        {
                            result = true;
                            break;
                        }
                    }
                }
                return result;
            }
        }
        [Browsable(false)]
        public bool IsTypeFileMovie
        {
            get
            {
                bool result = false;
                string extension = string.Empty;
                if (mFileInternal != null)
                {
                    if (!string.IsNullOrEmpty(mFileInternal.Name))
                    {
                        extension = Path.GetExtension(mFileInternal.Name);
                    }
                }
                else if ((!string.IsNullOrEmpty(mSourcePath)) && (File.Exists(mSourcePath)))
                {
                    extension = Path.GetExtension(mSourcePath);
                }
                if (!string.IsNullOrEmpty(extension))
                {
                    foreach (string imExtension in PathUtils.InternalMovieExtensions)
                    {
                        if (extension.Equals(imExtension, StringComparison.CurrentCultureIgnoreCase))
                        {
                            result = true;
                            break;
                        }
                    }
                }
                return result;
            }
        }
        [Browsable(false)]
        public bool IsTypeFileWeb
        {
            get
            {
                bool result = false;
                string extension = string.Empty;
                if (mFileInternal != null)
                {
                    if (!string.IsNullOrEmpty(mFileInternal.Name))
                    {
                        extension = Path.GetExtension(mFileInternal.Name);
                    }
                }
                else if ((!string.IsNullOrEmpty(mSourcePath)) && (File.Exists(mSourcePath)))
                {
                    extension = Path.GetExtension(mSourcePath);
                }
                if (!string.IsNullOrEmpty(extension))
                {
                    foreach (string exten in PathUtils.InternalWebExtensions)
                    {
                        if (extension.Equals(exten, StringComparison.CurrentCultureIgnoreCase))
                        {
                            result = true;
                            break;
                        }
                    }
                }
                return result;
            }
        }

        [Browsable(false)]
        public string TemporaryPath
        {
            // Joins the archive's temporary directory with the relative path minus its first
            // segment. With temporary directory T and relative path Proj\Internal\a.png, this
            // gives T\Internal\a.png. Without a record the result is empty.
            get
            {
                string temporaryPath;
                string rawTemporaryPath = RelativePathWoProjectName;
                if (!string.IsNullOrEmpty(rawTemporaryPath))
                {
                    temporaryPath = Path.Combine(mProjectFinder.ProjectArchive.TemporaryDirectory, rawTemporaryPath);
                }
                else
                {
                    temporaryPath = string.Empty;
                }
                return temporaryPath;
            }
        }

        [Browsable(false)]
        public string RelativePathFromRoot
        {
            // Walks up the Parent chain joining file names, so child a.png under a top-level
            // folder img gives img\a.png. A parent without a record contributes an empty path.
            get
            {
                string relativePathFromRoot;
                if (mFileInternal != null)
                {
                    if (Parent != null)
                    {
                        relativePathFromRoot = Path.Combine(Parent.RelativePathFromRoot, FileName);
                    }
                    else
                    {
                        relativePathFromRoot = FileName;
                    }
                }
                else
                {
                    relativePathFromRoot = string.Empty;
                }
                return relativePathFromRoot;
            }
        }

        [Browsable(false)]
        public string TypeName
        {
            get { return mTypeName; }
        }
        #endregion

        #region Method
        /// <summary>
        /// Saves in place only for items that already have a record; unsaved items need SaveAs.
        /// </summary>
        public void Save()
        {
            if (!string.IsNullOrEmpty(RelativePath))
            {
                SaveAs(RelativePath);
            }
        }

        public void SaveAs(string relativePath)
        {
            try
            {
                // Prefers an existing temporary copy, then the existing disk source, and otherwise
                // uses the temporary path even though no file is there. RelativePath is passed as
                // the old location because the record has not been updated yet.
                ProjectArchive projectArchive = mProjectFinder.ProjectArchive;
                string sourcePath = string.Empty;
                string temporaryPath = TemporaryPath;
                if (!string.IsNullOrEmpty(temporaryPath) && File.Exists(temporaryPath))
                {
                    sourcePath = temporaryPath;
                }
                else if (!string.IsNullOrEmpty(mSourcePath) && File.Exists(mSourcePath))
                {
                    sourcePath = mSourcePath;
                }
                else
                {
                    sourcePath = temporaryPath;
                }

                projectArchive.CopyFileFrom(sourcePath, relativePath, GetRelativePathWoProjectName(relativePath), RelativePath);

                // The record is created or moved only after CopyFileFrom returns, so if the copy
                // throws, the record is left as it was.
                if (mFileInternal == null)
                {
                    mFileInternal = new ProjectFileInternal(relativePath);
                }
                else
                {
                    mFileInternal.SetRelativePath(relativePath, IsTypeFile, ProjectFileInternal.PathTypes.ProjectNameWith);
                }

                // Refreshes the temporary copy at the location TemporaryPath now derives from the
                // updated record.
                SaveTemporary(sourcePath);
            }
            catch (Exception e)
            {
                // Every failure reaches callers as an InvalidOperationException with the original
                // as its inner exception; both SaveTemporary overloads do the same.
                throw new InvalidOperationException(ErrorMessage.FileSaveError, e);
            }
        }

        /// <summary>
        /// Creates the working copy from the archive: a file is copied out of its archive entry,
        /// while a folder is only created. The type name is then read from the temporary path.
        /// </summary>
        public void SaveTemporary()
        {
            try
            {
                string temporaryPath = TemporaryPath;

                if (IsTypeFile)
                {
                    ProjectArchive projectArchive = mProjectFinder.ProjectArchive;
                    string relativePath = RelativePath;
                    projectArchive.CopyFileTo(relativePath, temporaryPath);
                }
                else if (IsTypeFolder)
                {
                    Directory.CreateDirectory(temporaryPath);
                }
                mTypeName = GetFileTypeName(temporaryPath);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(ErrorMessage.FileSaveError, e);
            }
        }

        /// <summary>
        /// Copies from a given disk file instead of the archive. A missing source file is skipped
        /// without error, and the parent folder is created first because File.Copy does not create
        /// it.
        /// </summary>
        public void SaveTemporary(string sourcePath)
        {
            try
            {
                string temporaryPath = TemporaryPath;

                if (IsTypeFile)
                {
                    if (File.Exists(sourcePath))
                    {
                        string parentPath = Path.GetDirectoryName(temporaryPath);
                        if (!Directory.Exists(parentPath))
                        {
                            Directory.CreateDirectory(parentPath);
                        }

                        // Copying a file onto itself would fail, so a source already at the
                        // temporary path is left alone; the comparison ignores case, as Windows
                        // paths do.
                        if (!sourcePath.Equals(temporaryPath, StringComparison.CurrentCultureIgnoreCase))
                        {
                            File.Copy(sourcePath, temporaryPath, true);
                        }
                    }
                }
                else if (IsTypeFolder)
                {
                    if (!Directory.Exists(temporaryPath))
                    {
                        Directory.CreateDirectory(temporaryPath);
                    }
                }
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(ErrorMessage.FileSaveError, e);
            }
        }

        /// <summary>
        /// Drops the first path segment: Proj\Internal\a.png gives Internal\a.png. Either slash
        /// counts as a separator. A path with no separator comes back unchanged, because IndexOfAny
        /// returns -1 and Substring(0) keeps the whole string; null or empty gives empty.
        /// </summary>
        public static string GetRelativePathWoProjectName(string relativePath)
        {
            string innerPath = string.Empty;
            string path = relativePath;

            if (!string.IsNullOrEmpty(path))
            {
                char[] splitChars = new char[] { '\\', '/' };
                int pos = path.IndexOfAny(splitChars);
                innerPath = path.Substring(pos + 1);
            }

            return innerPath;
        }

        /// <summary>
        /// Drops basePath and the next segment after it. With basePath T and fullPath
        /// T\Proj\Internal\a.png, the search starts at index 2, finds the separator at 6 and
        /// returns Internal\a.png. A fullPath that does not start with basePath gives empty, and a
        /// fullPath equal to basePath makes IndexOfAny throw because the start index lies past the
        /// end.
        /// </summary>
        public static string GetPathBelowProjectName(string fullPath, string basePath)
        {
            string downPath = string.Empty;

            if (fullPath.StartsWith(basePath))
            {
                char[] splitChars = new char[] { '\\', '/' };
                int pos = fullPath.IndexOfAny(splitChars, basePath.Length + 1);
                downPath = fullPath.Substring(pos + 1);
            }

            return downPath;
        }

        /// <summary>
        /// Joins the project folder name with the internal folder name, giving the archive-relative
        /// directory where internal items live by default.
        /// </summary>
        public static string GetDefaultRelativeDirectoryPath(string projectName)
        {
            string projectFolderName = Project.GetProjectFolderName(projectName);
            string relativePath = Path.Combine(projectFolderName, GetDefaultRelativeDirectoryPathWoProjectName());
            return relativePath;
        }

        public static string GetDefaultRelativeDirectoryPathWoProjectName()
        {
            return PathUtils.InternalFolder;
        }

        /// <summary>
        /// Strips the default internal directory plus a trailing separator from RelativePath, so
        /// items under it come back relative to it. Other paths are returned unchanged, including
        /// the default folder itself, which lacks the trailing separator. The prefix test is
        /// case-sensitive.
        /// </summary>
        public string substringDefaultRelativeDirectoryPath(string projectName)
        {
            string relativePath;
            string defaultRelativePath = GetDefaultRelativeDirectoryPath(projectName);
            defaultRelativePath += Path.DirectorySeparatorChar;

            string myRelativePath = RelativePath;
            if (myRelativePath.StartsWith(defaultRelativePath))
            {
                relativePath = myRelativePath.Substring(defaultRelativePath.Length);
            }
            else
            {
                relativePath = myRelativePath;
            }
            return relativePath;
        }
        #endregion

        #region override
        /// <summary>
        /// Removes the children first, depth first, then this item's archive entry and its
        /// temporary copy. Any exception ends the removal at that point and is swallowed, so
        /// callers see no error.
        /// </summary>
        public override void Remove()
        {
            try
            {
                if (0 < mSubInternals.Count)
                {
                    // サブ要素を全て削除する
                    foreach (ProjectInternal internl in mSubInternals)
                    {
                        internl.Remove();
                    }
                    mSubInternals.Clear();
                }

                ProjectArchive projectArchive = mProjectFinder.ProjectArchive;
                string relativePath = RelativePath;
                string temporaryPath = TemporaryPath;
                if (IsTypeFile)
                {
                    projectArchive.RemoveFile(relativePath);
                    projectArchive.RemoveNormalFile(temporaryPath);
                }
                else if (IsTypeFolder)
                {
                    projectArchive.RemoveDirectory(relativePath);
                    projectArchive.RemoveNormalDirectory(temporaryPath);
                }
            }
            catch
            {
                // Do nothing
            }
        }

        public void ChangeRelativePath(string newRelativePath, bool delayed)
        {
            ChangeRelativePathNext(newRelativePath, delayed);
        }

        /// <summary>
        /// Updates the record, renames the archive entry with the delayed flag passed through, then
        /// repeats for each child at the new parent path plus the child's own file name. Does
        /// nothing without a record.
        /// </summary>
        protected void ChangeRelativePathNext(string newRelativePath, bool delayed)
        {
            if (mFileInternal != null)
            {
                // Captured before the record is rewritten, since it is the old name in the archive
                // rename.
                string oldRelativePath = RelativePath;
                if (IsTypeFile)
                {
                    mFileInternal.Path = Path.GetDirectoryName(newRelativePath);
                    mFileInternal.Name = Path.GetFileName(newRelativePath);
                }
                else if (IsTypeFolder)
                {
                    mFileInternal.Path = newRelativePath;
                }

                ProjectFinder.ProjectArchive.ChangeFileName(oldRelativePath, newRelativePath, delayed);

                string newSubRelativePath;
                foreach (ProjectInternal internl in SubInternals)
                {
                    // Child paths are rebuilt under the new parent path, so renaming folder img to
                    // pics moves img\a.png to pics\a.png.
                    newSubRelativePath = Path.Combine(newRelativePath, internl.FileName);
                    internl.ChangeRelativePathNext(newSubRelativePath, delayed);
                }
            }
        }

        /// <summary>
        /// Depth-first search by RelativePath that ignores case; it returns the first match, or
        /// null when neither this node nor any descendant matches. An unsaved node has an empty
        /// RelativePath, so a search for an empty path matches it.
        /// </summary>
        public ProjectInternal GetInternal(string relativePath)
        {
            ProjectInternal findPr = null;
            if (RelativePath.Equals(relativePath, StringComparison.CurrentCultureIgnoreCase))
            {
                findPr = this;
            }
            else
            {
                foreach (ProjectInternal pri in mSubInternals)
                {
                    findPr = pri.GetInternal(relativePath);
                    if (findPr != null)
                    {
                        break;
                    }
                }
            }
            return findPr;
        }

        /// <summary>
        /// Rebuilds the record tree from the node tree. This record's children are cleared and
        /// refilled by the child nodes, then the record is appended to the project file's
        /// Internals, which is created first if null. An unsaved node throws ArgumentNullException.
        /// </summary>
        public void SetProjectFile(ProjectFile projectFile)
        {
            if (mFileInternal != null)
            {
                mFileInternal.SubInternals.Clear();
                if (projectFile.Internals == null)
                {
                    projectFile.Internals = new List<ProjectFileInternal>();
                }

                foreach (ProjectInternal subInternal in mSubInternals)
                {
                    subInternal.SetProjectFile(mFileInternal);
                }
                projectFile.Internals.Add(mFileInternal);
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Performs the same rebuild for a child, placing its record under the parent record; a
        /// child without a record, or a null parent, is skipped together with its whole subtree.
        /// </summary>
        public void SetProjectFile(ProjectFileInternal parent)
        {
            if ((parent != null) && (mFileInternal != null))
            {
                mFileInternal.SubInternals.Clear();
                foreach (ProjectInternal subInternal in mSubInternals)
                {
                    subInternal.SetProjectFile(mFileInternal);
                }
                parent.SubInternals.Add(mFileInternal);
            }
        }
        #endregion

        #region Private
        /// <summary>
        /// Asks the shell for the type description of the path. Both strings are prefilled before
        /// marshalling, and ByValTStr copies at most the fixed sizes of 260 and 80 characters.
        /// </summary>
        protected string GetFileTypeName(string path)
        {
            string type = string.Empty;
            SHFILEINFO shfi = new SHFILEINFO();
            shfi.szDisplayName = new string(Convert.ToChar(0), 1024);
            shfi.szTypeName = new string(Convert.ToChar(0), 1024);

            SHGetFileInfo(path, 0, ref shfi, (uint)Marshal.SizeOf(shfi), SHGFI_TYPENAME);

            type = shfi.szTypeName;
            return type;
        }
        #endregion
    }
}
