/*
 * Represents one preset under a project template. It pairs the persisted ProjectFilePreset record
 * with two objects built on demand: a LayoutPreset made from the template's layout, and a
 * LayoutTextMerge import setting. Name, directory, timestamps and size are stored in the file
 * record, and changing them raises IsChanged, which also reflects the import and data-column
 * settings. Renaming, saving, removal and the read-only checks act through the layout preset when
 * one is loaded, and otherwise directly on the project archive using RelativePath. SetProjectFile
 * writes the import and column settings back into the record before adding it to the project's
 * file layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PropertyDisplay;
using DalleTro.Language;

namespace DalleTro.Projects
{
    /// <summary>
    /// mProjectTemplate is excluded from serialization, so a deserialized instance has no template
    /// until the ProjectTemplate property is assigned, and RelativePath needs that template.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ProjectPresetConverter))]
    public class ProjectPreset : ProjectBase, IComparable<ProjectPreset>
    {
        /// <summary>
        /// This persisted record owns the preset name and directory that RelativePath and FileName
        /// read.
        /// </summary>
        protected ProjectFilePreset mFilePreset;

        [NonSerialized]
        protected ProjectTemplate mProjectTemplate;

        /// <summary>
        /// Null until GetLayoutPreset or LayoutPresetReference supplies one. Save, Remove, SaveAs,
        /// ChangeFileName and the read-only checks all branch on whether it is set.
        /// </summary>
        protected LayoutPreset mLayoutPreset;
        /// <summary>
        /// Built lazily by GetImportSetting and discarded whenever LayoutPresetReference is
        /// replaced.
        /// </summary>
        private LayoutTextMerge mImportSetting;
        private ProjectDataColumnSettings mDataColumnSettings;


        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">バインド情報ファイル名</param>
        /// <param name="template"></param>
        public ProjectPreset(string name,ProjectItemFinder projectFinder, ProjectTemplate template)
            : base(projectFinder)
        {
            // A brand-new preset gets an empty file record and an immediately created layout
            // preset. Unlike the record-based constructor, it therefore starts with a loaded
            // layout preset. Column settings start from the new record's defaults.
            this.mFilePreset = new ProjectFilePreset();
            this.mProjectTemplate = template;
           
            // とりあえず 親のレイアウトの情報からはじまり
            this.mLayoutPreset = new LayoutPreset(template.GetLayout(),projectFinder);
            // Columnにデフォルト値をつっこんでおく
            this.mDataColumnSettings = new ProjectDataColumnSettings(this.mFilePreset.DataColumnSettings);
            // プリセット指定はそのまま
            this.mFilePreset.Name = name;
        }

        /// <summary>
        /// Wraps a record that already exists. The layout preset is left null so that
        /// GetLayoutPreset loads it from the archive only when it is first needed.
        /// </summary>
        public ProjectPreset(
            ProjectFilePreset filePreset,
            ProjectItemFinder projectFinder, ProjectTemplate template)
            : base(projectFinder)
        {
            this.mFilePreset = filePreset;
            this.mProjectTemplate = template;
            this.mLayoutPreset = null;

            this.mDataColumnSettings = new ProjectDataColumnSettings(
                filePreset.DataColumnSettings);
        }
     
        public ProjectPreset()
            : base(null)
        {
        }

        /// <summary>
        /// Each non-null owned component is replaced with its own Clone, so editing the copy's
        /// record, layout preset, import setting or column settings does not touch the original's.
        /// The template reference is not replaced here.
        /// </summary>
        public override object Clone()
        {
            ProjectPreset clone = (ProjectPreset)base.Clone();

            if (mFilePreset != null)
            {
                clone.mFilePreset = (ProjectFilePreset)mFilePreset.Clone();
            }

            if (mLayoutPreset != null)
            {
                clone.mLayoutPreset = (LayoutPreset)mLayoutPreset.Clone();
            }

            if (mImportSetting != null)
            {
                clone.mImportSetting = (LayoutTextMerge)mImportSetting.Clone();
            }

            if (mDataColumnSettings != null)
            {
                clone.mDataColumnSettings = (ProjectDataColumnSettings)mDataColumnSettings.Clone();
            }


            return clone;
        }

        /// <summary>
        /// Differs from Clone in three ways. It first writes this instance's import setting into
        /// this instance's own file record, so the cloned record carries it. It sets the directory
        /// path explicitly. It drops the layout preset, so the copy reloads it lazily.
        /// </summary>
        public object CloneProject()
        {
            ProjectPreset clone = (ProjectPreset)base.Clone();

            if (mFilePreset != null)
            {
                if (mImportSetting != null)
                {
                    mImportSetting.SetProjectPresetFile(mFilePreset);
                }
                clone.mFilePreset = (ProjectFilePreset)mFilePreset.Clone();
                // Assigned again after cloning so the copy's record keeps this preset's directory.
                clone.mFilePreset.Path = mFilePreset.Path;
            }

            clone.mLayoutPreset = null;

            if (mImportSetting != null)
            {
                clone.mImportSetting = (LayoutTextMerge)mImportSetting.Clone();
            }

            if (mDataColumnSettings != null)
            {
                clone.mDataColumnSettings = (ProjectDataColumnSettings)mDataColumnSettings.Clone();
            }


            return clone;
        }

        #endregion

        #region IComparable Member

        public int CompareTo(ProjectPreset other)
        {
            // Ordering is by preset name, ignoring case.
            return String.Compare(this.Name, other.Name, true);
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// プロジェクトフォルダからの相対パス
        /// </summary>
        [Browsable(false)]
        public override string RelativePath
        {
            // Combines the template directory, the preset directory and the name, then appends the
            // preset extension chosen by whether the project is a preset-table project. For
            // example, "T1", "Presets" and "A" give Path.Combine of those parts plus that
            // extension. If any part is empty, the result is empty, which callers treat as a
            // preset with no stored file.
            get
            {
                string result;
                string templateRelativePath = this.mProjectTemplate.RelativeDirectoryPath;
                string relativePath = RelativeDirectoryPath;
                string fileName = Name;

                if (String.IsNullOrEmpty(templateRelativePath) ||
                    String.IsNullOrEmpty(relativePath) ||
                    String.IsNullOrEmpty(fileName))
                {
                    result = String.Empty;
                }
                else
                {
                    PathUtils pathUtils =
                        PathUtils.GetInstanceForProject(this.ProjectFinder.Project);

                    result = Path.Combine(templateRelativePath, relativePath);
                    result = Path.Combine(result, fileName);
                    result += pathUtils.PresetExtension(this.ProjectFinder.IsPresetTableProject);
                }

                return result;
            }
         }

        /// <summary>
        /// 保存ファイル
        /// </summary>
        [Browsable(false)]
        public ProjectFilePreset FilePreset
        {
            get
            {
                return this.mFilePreset;
            }
        }

        /// <summary>
        /// 親のテンプレート
        /// テンプレートとは１対１の関係となる
        /// </summary>
        [Browsable(false)]
        public ProjectTemplate ProjectTemplate
        {
            get
            {
                return this.mProjectTemplate;
            }
            // Also points a loaded layout preset at the new template's layout, so the two always
            // refer to the same template.
            set
            {
                this.mProjectTemplate = value;

                // レイアウトの持つ親も差し替えておかねば
                if (this.mLayoutPreset != null)
                {
                    this.mLayoutPreset.Template = value.GetLayout();
                }
            }
        }

        /// <summary>
        /// プロジェクトのEndDeviceinfo,プリンタとの接続情報
        /// 親のプロジェクトから持ってくる
        /// </summary>
        public override ProjectItemFinder ProjectFinder
        {
            get
            {
                return base.ProjectFinder;
            }
            // Propagates the finder to the import setting and the layout preset so all three
            // resolve against the same project.
            set
            {
                base.ProjectFinder = value;
                if (this.mImportSetting != null)
                {
                    this.mImportSetting.ProjectFinder = value;
                }
                if (this.mLayoutPreset != null)
                {
                    this.mLayoutPreset.ProjectFinder = value;
                }
            }
        }

        /// <summary>
        /// バインド情報ファイル名
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName("DisplayNamePresetName")]
        public override string Name
        {
            get
            {
                return FileName;
            }
            // Does nothing when the name is unchanged. Otherwise it validates the name, rejects it
            // if the template already holds a different preset by that name, renames the file with
            // delayed set, and saves the project. A CancelChangingFileNameException from either
            // call ends the setter without an error.
            set
            {
                if (this.mFilePreset.Name != value)
                {
                    ProjectItemFinder projectFinder = this.ProjectFinder;
                    PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, "Name", false);
                    Elements.PropertyInputCheck.CheckInputPresetName(value, projectFinder.PrinterInfo, projectFinder.InputDeviceInfo, property);

                    ProjectPreset preset = mProjectTemplate.GetPreset(value);

                    // Finding this same preset is not a conflict; only a different preset with the
                    // name is rejected.
                    if ((preset != null) && (preset != this))
                    {
                        string parameterName = Elements.PropertyInputCheck.GetParameterName(property);
                        string message = string.Format(
                            CultureInfo.InvariantCulture,
                            ErrorMessage.DuplicateError,
                            parameterName);

                        throw new ArgumentException(message);
                    }

                    try
                    {
                        // A null directory argument keeps the current directory and changes only
                        // the file name.
                        ChangeFileName(null, value, true);
                        projectFinder.Project.SaveProjectAndArchive();
                    }
                    catch (Elements.CancelChangingFileNameException)
                    {
                    }
                }
            }
        }

        public override string FileName
        {
            get
            {
                return this.mFilePreset.Name;
            }
        }

        protected override bool InternalReadOnly
        {
            get
            {
                string relativePath;
                // Uses the loaded layout preset's path when there is one, otherwise the computed
                // RelativePath. An empty path falls back to the base value. Any failure in the
                // archive lookup is treated as not read-only.
                if (mLayoutPreset == null)
                {
                    relativePath = RelativePath;
                }
                else
                {
                    relativePath = mLayoutPreset.RelativePath;
                }

                if (String.IsNullOrEmpty(relativePath))
                {
                    return base.InternalReadOnly;
                }

                bool readOnly;
                try
                {
                    ProjectArchive archive = mProjectFinder.ProjectArchive;
                    ProjectArchiveFileInfo projectArchiveFileInfo = archive.GetFileInfo(relativePath);
                    readOnly = projectArchiveFileInfo.IsReadOnly;
                }
                catch
                {
                    readOnly = false;
                }

                return readOnly;
            }
        }

        protected override bool IsInternalBelongingToOtherApp
        {
            get
            {
                // Reports true when the file's extension differs, ignoring case, from the preset
                // extension this project expects. An empty path falls back to the base
                // InternalReadOnly value.
                string relativePath;
                if (mLayoutPreset == null)
                {
                    relativePath = RelativePath;
                }
                else
                {
                    relativePath = mLayoutPreset.RelativePath;
                }

                if (String.IsNullOrEmpty(relativePath))
                {
                    return base.InternalReadOnly;
                }

                string extension = Path.GetExtension(relativePath);
                PathUtils pathUtils = PathUtils.Default;

                return (String.Compare(
                    extension, pathUtils.PresetExtension(base.ProjectFinder.IsPresetTableProject),
                    StringComparison.OrdinalIgnoreCase) != 0);
            }
        }

        /// <summary>
        /// 親のプロジェクトのあるディレクトリからの相対パス
        /// </summary>
        [Browsable(false)]
        public string RelativeDirectoryPath
        {
            get
            {
                return this.mFilePreset.Path;
            }
            set
            {
                // The preset is marked changed only when the stored directory actually differs
                // from the new value.
                string oldValue = this.mFilePreset.Path;
                if (oldValue != value)
                {
                    this.mFilePreset.Path = value;

                    IsChanged = true;
                }
            }

        }

        public override bool IsChanged
        {
            get
            {
                // Reports true if the base flag, the import setting or the column settings report
                // a change.
                bool changed = base.IsChanged;
                
                if (!changed && mImportSetting != null && mImportSetting.IsChanged)
                {
                    changed = true;
                }

                if (!changed && mDataColumnSettings.IsChanged)
                {
                    changed = true;
                }

                return changed;
            }
            set
            {
                // Setting true marks only the base flag. Setting false also clears the import
                // setting and the column settings, so a save resets every part.
                base.IsChanged = value;
                if (!value)
                {
                    if (mImportSetting != null)
                    {
                        mImportSetting.IsChanged = false;
                    }

                    mDataColumnSettings.IsChanged = value;
                }
            }
        }

        /// <summary>
        /// 既に保存済みであるか
        /// </summary>
        [Browsable(false)]
        public bool IsSaved
        {
            get
            {
                // True only when a layout preset is loaded and has a path. A preset with a file
                // that has not been loaded yet reports false.
                return (mLayoutPreset != null) && (!String.IsNullOrEmpty(mLayoutPreset.RelativePath));
            }

        }

        /// <summary>
        /// レイアウト保存時のタイムスタンプ
        /// </summary>
        [Browsable(false)]
        public DateTime LastLayoutFileModifiedTimeUtc
        {
            get
            {
                return mFilePreset.LastLayoutFileModifiedTimeUtc;
            }
            set
            {
                // Like the other record-backed setters, this marks the preset changed only when
                // the value differs.
                if (mFilePreset.LastLayoutFileModifiedTimeUtc != value)
                {
                    mFilePreset.LastLayoutFileModifiedTimeUtc = value;
                    IsChanged = true;
                }
            }
        }

        /// <summary>
        /// レイアウト保存時のサイズ
        /// </summary>
        [Browsable(false)]
        public long LastLayoutFileSize
        {
            get
            {
                return mFilePreset.LastLayoutFileSize;
            }
            set
            {
                if (mFilePreset.LastLayoutFileSize != value)
                {
                    mFilePreset.LastLayoutFileSize = value;
                    IsChanged = true;
                }
            }
        }

        /// <summary>
        /// 保存時にレイアウトを作成していなかったか
        /// </summary>
        [Browsable(false)]
        public bool SavedWithoutCreatingLayout
        {
            get
            {
                return mFilePreset.SavedWithoutCreatingLayout;
            }
            set
            {
                if (mFilePreset.SavedWithoutCreatingLayout != value)
                {
                    mFilePreset.SavedWithoutCreatingLayout = value;
                    IsChanged = true;
                }
            }
        }

        /// <summary>
        /// データ列の設定
        /// </summary>
        [Browsable(false)]
        public ProjectDataColumnSettings DataColumnSettings
        {
            get
            {
                return mDataColumnSettings;
            }
        }



        [Browsable(false)]
        public LayoutPreset LayoutPresetReference
        {
            get { return this.mLayoutPreset; }
            set 
            {
                // A different layout preset discards the import setting, so the next
                // GetImportSetting call rebuilds it against the new template.
                if (this.mLayoutPreset != value)
                {
                    this.mLayoutPreset = value;
                    this.mImportSetting = null;
                }
            }
        }
        #endregion

        public override string ToString()
        {
            return Name;
        }

        public static string GetDefaultRelativeDirectoryPath(string templateName)
        {
            return PathUtils.PresetFolder;
        }

        #region プリセットレイアウト操作

        /// <summary>
        /// プリセットレイアウトを取り出す
        /// 存在していない場合は新たに作成する
        /// </summary>
        /// <returns>プリセットレイアウト</returns>
        public LayoutPreset GetLayoutPreset()
        {
            // Created on first use from the template's layout. The path is set and the data loaded
            // only when RelativePath is non-empty, so an unsaved preset gets a layout preset with
            // no path.
            if (mLayoutPreset == null)
            {
                // 無い場合は、新たに作る
                mLayoutPreset = new LayoutPreset(mProjectTemplate.GetLayout(), mProjectFinder);
                string relativePath = RelativePath;
                if (!String.IsNullOrEmpty(relativePath))
                {
                    mLayoutPreset.RelativePath = relativePath;
                    mLayoutPreset.GetPresetData();
                }
            }

            return mLayoutPreset;
        }

        /// <summary>
        /// レイアウトを取り出す
        /// </summary>
        /// <returns>レイアウト</returns>
        public LayoutTextMerge GetImportSetting()
        {
            // On the first call with a layout, the import setting is built from the stored
            // text-merge record, or fresh from the layout's user items when the record has none.
            // Later calls refresh it with the current user items. The layout's own text merge is
            // then merged in, and the fixed DataName values are reassigned. Finally, item field
            // names are checked for uniqueness.
            Layout layout = mLayoutPreset.Template;

            // 参照がnullでない場合は、情報を更新する
            if (layout != null)
            {
                if (mImportSetting == null && mLayoutPreset != null)
                {
                    LayoutFileTextMerge fileTextMerge = mFilePreset.ImportSetting;
                    if (fileTextMerge == null)
                    {
                        mImportSetting = new LayoutTextMerge(
                            layout.UserItems,
                            mProjectFinder);
                    }
                    else
                    {
                        mImportSetting = new LayoutTextMerge(
                            layout.UserItems,
                            fileTextMerge, mProjectFinder);
                    }
               }
                else
                {
                    mImportSetting.Refresh(layout.UserItems);
                }

                try
                {
                    LayoutTextMerge template = layout.GetTextMerge();
                    if (template != null)
                    {
                        mImportSetting.Refresh(template);
                    }
                }
                catch 
                {
                    // データファイルが無いなどは問題ないため、
                    // テキストマージで補う(テンプレートを作る可能性もあり空であることが多い）
                }

                // These fixed identifier strings are assigned on every call, overwriting whatever
                // DataName the file record or a refresh left on these items.
                mImportSetting.LayoutNo.DataName = "{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}";
                mImportSetting.LayoutName.DataName = "{439D9064-9B49-485b-BDBA-96F33E2712D8}";
                mImportSetting.SearchName.DataName = "{C9FFA1FC-C434-4221-8CF3-27ED448138F9}";
                mImportSetting.CategoryLarge.DataName = "{185B0DC3-23DD-40FD-920B-5B3A9DCCF549}";
                mImportSetting.CategoryMiddle.DataName = "{25BCD80A-00B9-4AE5-B1C3-85C5D7219431}"; 
                mImportSetting.CategorySmall.DataName = "{4D3BCAEB-A686-4A6E-B322-19DED2606C5F}"; 
                mImportSetting.ContainerMaster.DataName = "{E5AEB9E5-99A8-E383-9EE3-82B9E382BF}";
            }

            if (mImportSetting != null)
            {
                // Any repeated field name throws. For example, two items both named Code throw on
                // the second, naming Code in the message.
                IList<string> names = new List<string>();
                foreach (LayoutTextMergeItem item in mImportSetting.Items)
                {
                    if (names.Contains(item.ItemFieldName))
                    {
                        string message = string.Format(
                            CultureInfo.InvariantCulture,
                            ErrorMessage.DuplicateError,
                            item.ItemFieldName);

                        throw new InvalidOperationException(message);
                    }
                    names.Add(item.ItemFieldName);
                }
            }

            return mImportSetting;
        }

        /// <summary>
        /// ファイル保存
        /// </summary>
        public void Save()
        {
            // Does nothing when no layout preset is loaded, because the record alone is saved with
            // the project.
            if (mLayoutPreset != null)
            {
                mLayoutPreset.Save();
            }
        }


        /// <summary>
        /// プリセットレイアウトを指定した名前で保存
        /// </summary>
        /// <param name="templateRelativePath"></param>
        /// <param name="relativePath"></param>
        public void SaveAs(string templateRelativePath, string relativePath)
        {
            LayoutPreset presetToUse;

            // The old preset and old RelativePath are captured before RelativeDirectoryPath
            // changes, because RelativePath is derived from that directory.
            LayoutPreset oldPreset = LayoutPresetReference;
            string oldRelativePath = RelativePath;
            string relativePathToSave = Path.Combine(
                templateRelativePath,
                relativePath);

            // An unsaved preset, with an empty path, gets a layout preset to write out. A saved
            // preset uses the loaded one, if any.
            if (String.IsNullOrEmpty(oldRelativePath))
            {
                presetToUse = GetLayoutPreset();
            }
            else
            {
                presetToUse = oldPreset;
            }

            // Only the directory part of the new path is stored. For example, "Presets/A.ext"
            // keeps "Presets", and the name itself is unchanged.
            RelativeDirectoryPath = Path.GetDirectoryName(relativePath);

            // With no loaded layout preset, the archive creates the target from the existing file
            // at the old path.
            if (presetToUse == null)
            {
                ProjectArchive archive = ProjectFinder.ProjectArchive;
                archive.CreateFileToSaveAs(oldRelativePath, relativePathToSave);
            }
            else
            {
                presetToUse.SaveAs(relativePathToSave);
            }

            // A layout preset created only for this save is released again, so the preset returns
            // to lazy loading.
            if (oldPreset == null)
            {
                LayoutPresetReference = null;
            }
        }

        #endregion

        /// <summary>
        /// プロジェクトのフォルダからプリセットファイルを削除する
        /// </summary>
        public override void Remove()
        {
            // A loaded layout preset removes its own file and is then dropped. Otherwise the
            // archive removes the file at RelativePath. An unsaved preset removes nothing.
            string relativePath = RelativePath;
            if (mLayoutPreset == null)
            {
                relativePath = RelativePath;
                if (!String.IsNullOrEmpty(relativePath))
                {
                    mProjectFinder.ProjectArchive.RemoveFile(relativePath);
                }
            }
            else
            {
                mLayoutPreset.Remove();
                mLayoutPreset = null;
            }
        }

        public override void SetFileName(string name)
        {
            // Sets the name directly, without validation, renaming or marking the preset changed.
            mFilePreset.Name = name;
        }

        /// <summary>
        /// A null template directory passes null on, keeping the current location. Otherwise the
        /// new template directory is combined with this preset's own directory. A loaded layout
        /// preset renames itself, and an unloaded one has its archive file renamed through
        /// MakeRelativePath. A null newFileName leaves the recorded name unchanged.
        /// </summary>
        public void ChangeFileName(string newTemplateRelativeDirectoryName, string newFileName, bool delayed)
        {
            string relativeDirectoryPath;
            if (newTemplateRelativeDirectoryName == null)
            {
                relativeDirectoryPath = null;
            }
            else
            {
                relativeDirectoryPath = Path.Combine(newTemplateRelativeDirectoryName, RelativeDirectoryPath);
            }

            string extension = PathUtils.Default.PresetExtension(base.ProjectFinder.IsPresetTableProject);

            LayoutPreset presetInternal = LayoutPresetReference;
            if (presetInternal == null)
            {
                string relativePath = RelativePath;
                if (!String.IsNullOrEmpty(relativePath))
                {
                    string newRelativePath = LayoutPreset.MakeRelativePath(
                        relativePath,
                        relativeDirectoryPath,
                        newFileName,
                        extension);

                    ProjectFinder.ProjectArchive.ChangeFileName(
                        relativePath,
                        newRelativePath,
                        delayed);
                }
            }
            else
            {
                presetInternal.ChangeFileName(
                    relativeDirectoryPath,
                    newFileName,
                    extension,
                    delayed);
            }

            if (newFileName != null)
            {
                mFilePreset.Name = newFileName;
                IsChanged = true;
            }
        }

        public virtual void SetProjectFile(ProjectFileLayout projectFileLayout)
        {
            // The import setting and column settings are copied into the record before it is
            // added, so the saved project file carries their current values.
            if (mImportSetting != null)
            {
                mImportSetting.SetProjectPresetFile(mFilePreset);
            }

            mFilePreset.DataColumnSettings = mDataColumnSettings.FileDataColumnSettings;
            
            projectFileLayout.Presets.Add(mFilePreset);
        }
    }
}
