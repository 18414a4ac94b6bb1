/*
 * Holds project-file data that is read and written with XmlSerializer. ProjectFileInternal records
 * one path inside the project as a directory part, a file name and a PathTypes value, and it can
 * nest further entries in SubInternals to form a tree. Its constructors and SetRelativePath split
 * a file path into directory and name, or keep a folder path whole with an empty name.
 * ProjectFileTableImportSettings holds the choice for existing data when a table is imported. Both
 * types can be cloned, and ProjectFileInternal copies its whole tree.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// プロジェクトファイルの内部ファイルパス情報を格納するクラス
    /// </summary>
    [Serializable, XmlType(TypeName = "Internal", IncludeInSchema = true)]
    public class ProjectFileInternal : MarshalByRefObject, ICloneable
    {
        #region Public fields

        /// <summary>
        /// ファイルの絶対パス
        /// </summary>
        [XmlElement(ElementName = "Path")]
        public string Path;

        /// <summary>
        /// ファイル名
        /// </summary>
        [XmlElement(ElementName = "Name")]
        public string Name;

        /// <summary>
        /// パスの形式
        /// </summary>
        [XmlElement(ElementName = "PathType")]
        public PathTypes PathType;
        #endregion
        #region Defined types
        public enum PathTypes
        {
            /// <summary>
            /// プロジェクトファイル名(ファイルパスに最初に含まれるフォルダ名)を含む絶対パスで格納
            /// </summary>
            ProjectNameWith,
            /// <summary>
            /// プロジェクトファイル名(ファイルパスに最初に含まれるフォルダ名)を含まない絶対パスで格納
            /// </summary>
            ProjectNameWithOut
        }
        #endregion

        /// <summary>
        /// Child entries, serialized as repeated Internal elements; the parameterless constructor
        /// leaves this list null, while the other constructors and SetRelativePath start it as an
        /// empty list.
        /// </summary>
        [XmlArrayItem(ElementName = "Internal", Type = typeof(ProjectFileInternal))]
        public List<ProjectFileInternal> SubInternals;

        #region Constructors
        /// <summary>
        /// Parameterless form used by XmlSerializer; the strings start empty and PathType starts as
        /// ProjectNameWith.
        /// </summary>
        public ProjectFileInternal()
        {
            Path = string.Empty;
            Name = string.Empty;
            PathType = PathTypes.ProjectNameWith;
        }

        public ProjectFileInternal(string path)
        {
            // Splits with System.IO.Path: folder\sub\a.dat gives Path folder\sub and Name a.dat,
            // and a bare a.dat gives an empty Path.
            Path = System.IO.Path.GetDirectoryName(path);
            Name = System.IO.Path.GetFileName(path);
            PathType = PathTypes.ProjectNameWith;

            SubInternals = new List<ProjectFileInternal>();
        }

        public ProjectFileInternal(string path, bool isFile)
        {
            // With isFile false the whole string is kept as Path and Name stays empty, so a folder
            // entry has no name part.
            if (isFile)
            {
                Path = System.IO.Path.GetDirectoryName(path);
                Name = System.IO.Path.GetFileName(path);
            }
            else
            {
                Path = path;
                Name = string.Empty;
            }
            PathType = PathTypes.ProjectNameWith;

            SubInternals = new List<ProjectFileInternal>();
        }

        public ProjectFileInternal(string path, bool isFile, PathTypes pathType)
        {
            if (isFile)
            {
                Path = System.IO.Path.GetDirectoryName(path);
                Name = System.IO.Path.GetFileName(path);
            }
            else
            {
                Path = path;
                Name = string.Empty;
            }
            PathType = pathType;

            SubInternals = new List<ProjectFileInternal>();
        }

        /// <summary>
        /// Overwrites this entry in place with the same split as the constructors and replaces
        /// SubInternals with a new empty list, so any child entries are dropped.
        /// </summary>
        public void SetRelativePath(string relativePath, bool isFile, PathTypes pathType)
        {
            if (isFile)
            {
                Path = System.IO.Path.GetDirectoryName(relativePath);
                Name = System.IO.Path.GetFileName(relativePath);
            }
            else
            {
                Path = relativePath;
                Name = string.Empty;
            }
            PathType = pathType;

            SubInternals = new List<ProjectFileInternal>();
        }

        #endregion

        #region ICloneable メンバ
        public object Clone()
        {
            // MemberwiseClone copies the strings and the enum; the list is rebuilt so the clone
            // owns it, and each child is cloned recursively, with null entries kept as null at the
            // same positions.
            ProjectFileInternal projectFileInternal = (ProjectFileInternal)base.MemberwiseClone();

            if (SubInternals != null)
            {
                projectFileInternal.SubInternals = new List<ProjectFileInternal>();
                foreach (ProjectFileInternal internalFile in SubInternals)
                {
                    if (internalFile == null)
                    {
                        projectFileInternal.SubInternals.Add(null);
                    }
                    else
                    {
                        ProjectFileInternal internalClone = (ProjectFileInternal)internalFile.Clone();
                        projectFileInternal.SubInternals.Add(internalClone);
                    }
                }
            }

            return projectFileInternal;
        }
        #endregion
    }

    /// <summary>
    /// プロジェクトファイルの表のインポート設定情報を格納するクラス
    /// </summary>
    [Serializable, XmlType(TypeName = "TableImportSettings")]
    public class ProjectFileTableImportSettings : MarshalByRefObject, ICloneable
    {
        #region Public fields
        /// <summary>
        /// 文字表のインポート設定
        /// </summary>
        [XmlElement(ElementName = "ExistingDataHandling")]
        public ExistingDataHandlingType ExistingDataHandling;
        #endregion
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectFileTableImportSettings()
        {
            // A new settings object defaults to Remove for existing data.
            ExistingDataHandling = ExistingDataHandlingType.Remove;
        }
        #endregion
        #region ICloneable メンバ
        public object Clone()
        {
            // A memberwise copy is enough because the only field is an enum value.
            ProjectFileTableImportSettings clone = (ProjectFileTableImportSettings)base.MemberwiseClone();

            return clone;
        }
        #endregion
    }
}
