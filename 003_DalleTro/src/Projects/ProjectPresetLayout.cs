/*
 * Represents a preset layout registered in a project, whose file always carries the template
 * extension. Changing its number validates the value and renames the layout file through
 * ChangeFileName. For layouts other than the finder's temporary one, it then saves the project and
 * archive. ChangeFileName builds the new file name from the number and name, renames either the
 * loaded layout or the archive entry at the current RelativePath, and only then updates the stored
 * directory, number and file name.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;

using DalleTro.Elements;
using DalleTro.Language;
using DalleTro.Finder;
using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.PropertyDisplay;

namespace DalleTro.Projects
{
    /// <summary>
    /// プロジェクトの登録済みレイアウトを扱います。
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ProjectPresetLayoutConverter))]
    public class ProjectPresetLayout : ProjectLayout, IComparable<ProjectPresetLayout>
    {
        /// <summary>
        /// 指定した初期化情報でインスタンスを初期化します。
        /// </summary>
        /// <param name="no">レイアウトのプロジェクト内での番号</param>
        /// <param name="name">レイアウトの表示名</param>
        /// <param name="settings">レイアウト情報</param>
        /// <param name="projectFinder">参照先のプロジェクト情報</param>
        public ProjectPresetLayout(int no, string name, LayoutSettings settings, ProjectItemFinder projectFinder)
            : base(no, name, settings, projectFinder)
        {
        }

        ///<summary>
        /// 指定した初期化情報でインスタンスを初期化します。
        /// </summary>
        /// <param name="fileLayout">レイアウトのファイル情報</param>
        /// <param name="projectFinder">参照先のプロジェクト情報</param>
        public ProjectPresetLayout(ProjectFileLayout fileLayout, ProjectItemFinder projectFinder)
            : base(fileLayout, projectFinder)
        {
        }

        public ProjectPresetLayout(int no, string fileName, Layout layout, ProjectPresetLayout baseProjectLayout)
            : base(no, fileName, layout, (ProjectLayout)baseProjectLayout)
        {
        }

        /// <summary>
        /// 他のオブジェクトと比較します。
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(ProjectPresetLayout other)
        {
            int result = base.CompareTo(other);

            return result;
        }

        #region プロパティ
        /// <summary>
        /// レイアウトNo.
        /// </summary>
        [LocalizedDisplayName("DisplayNamePresetLayoutNo")]
        public override int No
        {
            get { return base.No; }
            set
            {
                // Setting the current number again does nothing, so no check, rename or save
                // happens.
                if (mFileLayout.No != value)
                {
                    ProjectItemFinder finder = ProjectFinder;

                    PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, "No", false);
                    // The input check uses the input device info and the property's descriptor.
                    // The duplicate check after it is skipped for the finder's temporary layout,
                    // and a number already in use throws with the parameter's display name in the
                    // message.
                    PropertyInputCheck.CheckInputPresetLayoutNo(value, InputDeviceInfo, property);
                    if ((this != finder.TemporaryLayout) && (finder.IsExistPresetLayoutNo(value)))
                    {
                        string parameterName = PropertyInputCheck.GetParameterName(property);
                        string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.DuplicateError, parameterName);
                        throw new ArgumentException(message);
                    }

                    // A CancelChangingFileNameException is swallowed. When ChangeFileName raises
                    // it, the save is skipped and the setter returns without error.
                    try
                    {
                        // The temporary layout is renamed at once and not saved. Any other layout
                        // gets a delayed rename followed by a save of the project and its archive.
                        bool isTemporaryLayout = this == finder.TemporaryLayout;

                        // Only the number changes here, because a null directory and a null name
                        // tell ChangeFileName to keep the current ones.
                        this.ChangeFileName(newRelativeDirectoryName: null, newLayoutNo: value, newLayoutName: null,
                            delayed: !isTemporaryLayout);

                        if (!isTemporaryLayout)
                        {
                            finder.Project.SaveProjectAndArchive();
                        }
                    }
                    catch (CancelChangingFileNameException)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// レイアウトNo.の最大値を取得します。
        /// </summary>
        [Browsable(false)]
        public override int NoMax
        {
            get
            {
                int lastPresetLayoutNo;
                var inputDeviceInfo = this.InputDeviceInfo;
                // Without input device info the maximum falls back to NoMin, so the maximum equals
                // the minimum.
                if (inputDeviceInfo == null)
                {
                    lastPresetLayoutNo = NoMin;
                }
                else
                {
                    lastPresetLayoutNo = inputDeviceInfo.FormatInfo.PresetFormatNoMax;
                }
                return lastPresetLayoutNo;
            }
        }

        /// <summary>
        /// Overridden only to attach the preset layout display name; reading and writing go to the
        /// base.
        /// </summary>
        [LocalizedDisplayName("DisplayNamePresetLayoutName")]
        public override string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        /// <summary>
        /// プロジェクト内の相対パスを取得します。
        /// </summary>
        [Browsable(false)]
        public override string RelativePath
        {
            get
            {
                string path;

                string relativeDirectoryPath = RelativeDirectoryPath;
                string layoutFileName = FileLayout.Name;
                // An empty directory or file name gives an empty path rather than a partial one.
                if (string.IsNullOrEmpty(relativeDirectoryPath) || string.IsNullOrEmpty(layoutFileName))
                {
                    path = string.Empty;
                }
                else
                {
                    // RelativePathがプリセットレイアウトのパスを示すときがあるので、プリセットレイアウト用拡張子で作る。
                    PathUtils creator = PathUtils.GetInstanceForProject(ProjectFinder.Project);
                    // For example, directory "Proj\Preset" and file name "001_Sample" combine to
                    // "Proj\Preset\001_Sample". The template extension is then appended, chosen by
                    // whether the project is a preset-table project.
                    path = Path.Combine(relativeDirectoryPath, layoutFileName);
                    path += creator.TemplateExtension(this.ProjectFinder.IsPresetTableProject);  //拡張子を付与する
                }
                return path;
            }
        }
        /// <summary>
        /// 検索用名称を取得または設定します。
        /// </summary>
        [Browsable(false)]
        public override string SearchName
        {
            // Preset layouts have no search name: the getter always returns an empty string and
            // assignments are ignored.
            get { return String.Empty; }
            set { }
        }

        /// <summary>
        /// 他のアプリから編集可能なコピーであるかどうかを示す値を取得します。
        /// </summary>
        protected override bool IsInternalBelongingToOtherApp
        {
            get
            {
                string extension;
                bool internalBelongingToOtherApp;

                // The loaded layout's path is preferred, and this layout's own RelativePath is
                // used when none is loaded.
                Layout layout = this.LayoutReference;
                if (layout == null)
                {
                    extension = this.RelativePath;
                }
                else
                {
                    extension = layout.RelativePath;
                }
                if (string.IsNullOrEmpty(extension))
                {
                    internalBelongingToOtherApp = this.InternalReadOnly;
                }
                else
                {
                    extension = Path.GetExtension(extension);
                    PathUtils cr = PathUtils.Default;
                    // Any extension other than the template extension, compared ignoring case,
                    // marks the file as belonging to another application. The template extension
                    // itself gives false.
                    internalBelongingToOtherApp = !(string.Compare(extension, cr.TemplateExtension(this.ProjectFinder.IsPresetTableProject), StringComparison.OrdinalIgnoreCase) == 0);
                }
                return internalBelongingToOtherApp;
            }
        }

        /// <summary>
        /// 複数レイアウトデフォルトレイアウトかどうかを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public bool IsDefaultLayoutForMultipleLayouts
        {
            get;
            set;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// プロジェクト名から初期のプリセットレイアウトのディレクトリを取得する。
        /// </summary>
        /// <param name="projectName">プロジェクト名</param>
        /// <returns></returns>
        public static string GetDefaultRelativeDirectoryPath(string projectName)
        {
            string folderName = Project.GetProjectFolderName(projectName);
            // The preset folder sits directly under the folder derived from the project name.
            string path = Path.Combine(folderName, PathUtils.PresetFolder);
            return path;
        }

        /// <summary>
        /// レイアウトNo.、レイアウト名称・フォルダから出力するファイル名を確定する。
        /// </summary>
        /// <param name="newRelativeDirectoryName">新しく設定するフォルダ名</param>
        /// <param name="newLayoutNo">新しく設定するレイアウトNo.</param>
        /// <param name="newLayoutName">新しく設定するレイアウト名称</param>
        public override void ChangeFileName(string newRelativeDirectoryName, int newLayoutNo, string newLayoutName, bool delayed)
        {
            string newFileName;
            // A number of 0 or less means keep the current number, and a null name means keep the
            // current name. If both are kept, newFileName stays null and only the directory can
            // change.
            if (newLayoutNo <= 0 && newLayoutName == null)
            {
                newFileName = null;
            }
            else
            {
                int layoutNo;
                if (newLayoutNo <= 0)
                {
                    layoutNo = this.No;
                }
                else
                {
                    layoutNo = newLayoutNo;
                }
                string layoutName;
                if (newLayoutName == null)
                {
                    layoutName = this.Name;
                }
                else
                {
                    layoutName = newLayoutName;
                }
                // For example, newLayoutNo 5 with a null newLayoutName formats
                // LayoutFileNameFormat with 5 and the current Name. The result becomes
                // FileLayout.Name below.
                newFileName = string.Format(CultureInfo.InvariantCulture, LayoutFileNameFormat,
                    layoutNo, layoutName);
            }

            // プリセットレイアウトはテンプレートしかない。
            var pathUtils = PathUtils.Default;
            string extension = pathUtils.TemplateExtension(this.ProjectFinder.IsPresetTableProject);

            Layout layout = this.LayoutReference;
            if (layout == null)
            {
                // RelativePath is read before FileLayout is updated below, so it still names the
                // old file that the archive renames. With no path, nothing is renamed.
                string relativePath = this.RelativePath;
                if (!string.IsNullOrEmpty(relativePath))
                {
                    string newPath = Layout.MakeRelativePath(relativePath, newRelativeDirectoryName,
                        newFileName, extension);
                    this.ProjectFinder.ProjectArchive.ChangeFileName(relativePath, newPath, delayed);
                }
            }
            else
            {
                layout.ChangeFileName(newRelativeDirectoryName, newFileName, extension, delayed);
            }

            // The stored values change only after the rename call returns, so an exception from
            // the rename leaves them as they were.
            if (newRelativeDirectoryName != null)
            {
                this.RelativeDirectoryPath = newRelativeDirectoryName;
            }

            if (newLayoutNo > 0)
            {
                this.FileLayout.No = newLayoutNo;
                // IsChanged is set only when a number or file name was supplied. A directory
                // change alone does not set it.
                IsChanged = true;
            }
            if (newFileName != null)
            {
                this.FileLayout.Name = newFileName;
                IsChanged = true;
            }
        }

        protected override void SetMessageFileInfo(OperationMessageCollection messages)
        {
            // Tags operation messages as coming from a preset layout, with this layout's ToString
            // as the file description.
            messages.SetFileInfo(MessageFileTypes.PresetLayout, this.ToString());
        }

        /// <summary>
        /// ProjectFileに関するプロパティを設定する
        /// </summary>
        /// <param name="projectFile"></param>
        public void SetProjectFile(ProjectFile projectFile)
        {
            // The file entry's categories are emptied before it is added, so the preset entry
            // joins the project file without categories.
            mFileLayout.Categories.Clear();
            projectFile.PresetLayouts.Add(mFileLayout);
        }

        #endregion
    }
}
