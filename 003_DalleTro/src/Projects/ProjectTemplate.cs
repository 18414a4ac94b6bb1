/*
 * A template layout within a project that owns a list of ProjectPreset objects, each pointing back
 * to this template. When loading, the list is built from the file layout's presets, and
 * SetProjectFile rebuilds the file-side list from it before saving. CreatePreset and AddPreset go
 * through PrepareToAddPreset, which gives a preset a unique default name when it has none or its
 * name clashes. The Name setter validates the new name, rejects duplicates among the project's
 * templates, and renames files through the project group while driving an optional progress
 * display. Clone copies presets, while CloneProject also re-points each copied preset at the new
 * template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Globalization;

using DalleTro.Language;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;

namespace DalleTro.Projects
{
    /// <summary>
    /// プロジェクトのテンプレートを表すクラス
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ProjectTemplateConverter))]
    public class ProjectTemplate : ProjectLayout, IComparable<ProjectTemplate>
    {
        #region メンバ変数
        /// <summary>プリセットのリスト</summary>
        private List<ProjectPreset> mPresets;
        #endregion

        #region 初期化等

        /// <summary>
        /// プロジェクトテンプレートを新規生成するコンストラクタです。
        /// <para>指定情報以外はデフォルトになります。</para>
        /// </summary>
        /// <remarks>テンプレート生成用として定義中
        /// <para>プロジェクトファイル作成時の初期作成用</para>
        /// </remarks>
        public ProjectTemplate(int no, string name, LayoutSettings settings, ProjectItemFinder projectFinder)
            : base(no, name, settings, projectFinder)
        {
            // Every constructor leaves mPresets as a non-null list, which Presets, GetPreset and
            // Remove rely on.
            mPresets = new List<ProjectPreset>();
        }

        /// <summary>
        /// プロジェクトファイルデータからの生成コンストラクタです。
        /// </summary>
        /// <param name="fileLayout">プロジェクトファイルレイアウトデータ</param>
        /// <param name="projectFinder">プロジェクトファインダー</param>
        public ProjectTemplate(ProjectFileLayout fileLayout, ProjectItemFinder projectFinder)
            : base(fileLayout, projectFinder)
        {
            mPresets = new List<ProjectPreset>();
            foreach (ProjectFilePreset filePreset in fileLayout.Presets)
            {
                // Each preset is created with this template as its owner, in the order of
                // fileLayout.Presets.
                mPresets.Add(new ProjectPreset(filePreset, projectFinder, this));
            }
        }

        /// <summary>
        /// ファイルからの情報を持つプロジェクトのテンプレートレイアウト情報を生成するコンストラクタです。
        /// </summary>
        /// <param name="no">プロジェクト内での帳票番号</param>
        /// <param name="fileName">帳票ファイル名</param>
        /// <param name="layout">帳票ファイルのデータ</param>
        /// <param name="baseProjectLayout">親プロジェクトのテンプレートレイアウト情報</param>
        public ProjectTemplate(int no, string fileName, Layout layout, ProjectTemplate baseProjectLayout)
            : base(no, fileName, layout, baseProjectLayout)
        {
            mPresets = new List<ProjectPreset>();
        }

        /// <summary>
        /// コピー用コンストラクタ
        /// </summary>
        /// <param name="copySource">コピー元</param>
        public ProjectTemplate(ProjectLayout copySource)
            : base(copySource)
        {
            mPresets = new List<ProjectPreset>();
        }

        /// <summary>
        /// クローンを作成します。プロジェクトへの参照のみ元のインスタンスの参照を保持するため、プロジェクトから独立していません。
        /// </summary>
        /// <returns>クローン</returns>
        public override object Clone()
        {
            // The clone gets its own list; null entries stay null at the same positions and other
            // presets are copied with Clone. Unlike CloneProject, the presets' template reference
            // is not reassigned here.
            ProjectTemplate clone = (ProjectTemplate)base.Clone();

            if (mPresets != null)
            {
                clone.mPresets = new List<ProjectPreset>();
                foreach (ProjectPreset preset in mPresets)
                {
                    if (preset == null)
                    {
                        clone.mPresets.Add(null);
                    }
                    else
                    {
                        clone.mPresets.Add((ProjectPreset)preset.Clone());
                    }
                }
            }
            return clone;
        }

        /// <summary>
        /// プロジェクトが保持するテンプレートレイアウト情報のプロジェクトに関するクローンを作成します。
        /// <para>プロジェクトへの参照も作成したクローンに差し替えられるため、プロジェクトから独立します。</para>
        /// </summary>
        /// <returns>クローン</returns>
        public override object CloneProject()
        {
            ProjectTemplate clone = (ProjectTemplate)base.CloneProject();

            if (mPresets == null)
            {
                clone.mPresets = null;
            }
            else
            {
                clone.mPresets = new List<ProjectPreset>();
                foreach (ProjectPreset preset in mPresets)
                {
                    if (preset == null)
                    {
                        clone.mPresets.Add(null);
                    }
                    else
                    {
                        ProjectPreset projectPreset = (ProjectPreset)preset.CloneProject();
                        clone.mPresets.Add(projectPreset);
                        // Re-pointing keeps each copied preset's owner inside the cloned project
                        // rather than at the original template.
                        projectPreset.ProjectTemplate = clone;
                    }
                }
            }
            return clone;
        }
        #endregion

        #region IComparable<ProjectTemplate> メンバー

        /// <summary>
        /// 値の大小比較を行います。
        /// </summary>
        /// <param name="other">比較対象のオブジェクト</param>
        /// <returns>比較結果</returns>
        public int CompareTo(ProjectTemplate other)
        {
            // Uses the current culture and ignores case, so the sort order of templates can differ
            // between UI languages. other must not be null, because other.Name is read directly.
            int result = String.Compare(this.Name, other.Name, StringComparison.CurrentCultureIgnoreCase);
            return result;
        }

        #endregion
        #region プロパティ

        /// <summary>
        /// プロジェクトファイル(DB)に記載する折り畳みフォルダ部分を含むテンプレートレイアウトファイルパスを取得します。
        /// </summary>
        [Browsable(false)]
        public override string RelativePath
        {
            get
            {
                string relativePath;
                string directory = RelativeDirectoryPath;
                string shortRelativePath = FileLayout.Name;

                // If either part is missing the path is empty, which callers such as
                // ChangeFileName treat as "no file yet".
                if (String.IsNullOrEmpty(directory) || String.IsNullOrEmpty(shortRelativePath))
                {
                    relativePath = String.Empty;
                }
                else
                {
                    PathUtils pathUtils = PathUtils.GetInstanceForProject(ProjectFinder.Project);
                    relativePath = Path.Combine(directory, shortRelativePath);
                    // For example, directory "Forms" and name "Sales" combine to "Forms\Sales" on
                    // Windows, and then the template extension is appended. Which extension is
                    // used depends on whether the project is a preset-table project.
                    relativePath += pathUtils.TemplateExtension(base.ProjectFinder.IsPresetTableProject);
                }
                return relativePath;
            }
        }

        /// <summary>
        /// テンプレートの名称
        /// </summary>
        [LocalizedDisplayName("DisplayNameTemplateName")]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                // 名称末尾に入っているスペースをトリム
                value = value.TrimEnd(' ', '\x3000');

                if (Name != value)
                {
                    ProjectItemFinder projectFinder = ProjectFinder;
                    IProgress progress = projectFinder?.Progress;
                    try
                    {
                        if (progress != null)
                        {
                            // プログレスバーのスタイル
                            progress.Minimum = 0;
                            progress.Maximum = 100;
                            progress.Step = 1;
                            progress.Value = 0;
                            progress.Text = DisplayString.StatusChangingTemplateName;
                            progress.Show();
                        }

                        // The descriptor lets validation and duplicate messages name the property
                        // as displayed.
                        PropertyDescriptor info = TypeDescriptorUtility.GetProperty(this, "Name", false);
                        // プロジェクトファインダーから参照している FormInfos, InputDeviceInfo が変更される可能性があるので、特定のインスタンスから取得
                        PropertyInputCheck.CheckInputTemplateName(value, PrinterInfo, InputDeviceInfo, info);

                        // テンプレートリストの名称にアクセスできるのはこのクラスだけなので、このクラスでチェック
                        foreach (ProjectTemplate template in projectFinder.Templates)
                        {
                            // This template is part of the list, so a change of letter case only
                            // (e.g. "Sales" to "SALES") also throws here.
                            if (string.Compare(template.Name, value, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // 大文字小文字の違いがないかぎり IgnoreCase しないケースはない（ウィンドウズなのでファイル名の大文字小文字の違いは禁止）
                                string parameterName = PropertyInputCheck.GetParameterName(info);
                                string errorMsg = string.Format(CultureInfo.InvariantCulture, ErrorMessage.DuplicateError, parameterName);
                                throw new ArgumentException(errorMsg);
                            }
                        }

                        try
                        {
                            // The group performs the actual file renames. A
                            // CancelChangingFileNameException is swallowed, so a cancelled rename
                            // returns normally and shows the completed status.
                            ProjectGroup projectGroup = projectFinder.GetProjectGroupByTemplate(this);
                            projectGroup.ChangeName(value, progress);
                        }
                        catch (CancelChangingFileNameException)
                        {
                        }

                        if (progress != null)
                        {
                            progress.Text = DisplayString.StatusChangingTemplateNameCompleted;
                        }
                    }
                    catch
                    {
                        // Any other failure, including validation and duplicate errors, sets the
                        // error status and rethrows. The finally block hides the progress display
                        // on every path.
                        if (progress != null)
                        {
                            progress.Text = DisplayString.StatusChangingTemplateNameError;
                        }
                        throw;
                    }
                    finally
                    {
                        if (progress != null)
                        {
                            progress.Hide();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// プロジェクト内部でのテンプレート番号
        /// </summary>
        [Browsable(false)]
        public override int No
        {
            get
            {
                return base.No;
            }
            set
            {
                base.No = value;
            }
        }

        /// <summary>
        /// 検索用の帳票名（変更すると FileLayout.IsChanged が true になる）
        /// </summary>
        [Browsable(false)]
        public override string SearchName
        {
            get
            {
                return base.SearchName;
            }
            set
            {
                base.SearchName = value;
            }
        }

        /// <summary>
        /// 検索用バーコード（変更すると FileLayout.IsChanged が true になる）
        /// </summary>
        public override string SearchBarcode
        {
            get
            {
                return base.SearchBarcode;
            }
            set
            {
                ProjectFileLayout fileLayout = FileLayout;
                // Only a changed value is validated. If validation throws, the old barcode and
                // IsChanged are left as they were.
                if (fileLayout.SearchBarcode != value)
                {
                    PropertyDescriptor info = TypeDescriptorUtility.GetProperty(this, "SearchBarcode", false);
                    PropertyInputCheck.CheckInputLayoutSearchBarcode(value, PrinterInfo, InputDeviceInfo, info);
                    fileLayout.SearchBarcode = value;

                    IsChanged = true;
                }
            }
        }

        /// <summary>
        /// プレセットのリスト
        /// </summary>
        [Browsable(false)]
        public IList<ProjectPreset> Presets
        {
            get
            {
                // A read-only wrapper over the live list: callers see later additions and removals
                // but cannot modify it. Go through AddPreset and DeletePreset instead.
                return mPresets.AsReadOnly();
            }
        }

        /// <summary>
        /// 参照情報の帳票が他のアプリケーションに属する場合に true を返す
        /// </summary>
        protected override bool IsInternalBelongingToOtherApp
        {
            get
            {
                string layoutRelativePath;
                Layout layout = LayoutReference;
                // Prefers the referenced layout's path and falls back to this template's own
                // RelativePath when there is no reference.
                if (layout == null)
                {
                    layoutRelativePath = RelativePath;
                }
                else
                {
                    layoutRelativePath = layout.RelativePath;
                }

                bool belongsToOtherApp;
                if (String.IsNullOrEmpty(layoutRelativePath))
                {
                    // With no path to inspect, the answer comes from the base class's
                    // InternalReadOnly.
                    belongsToOtherApp = base.InternalReadOnly;
                }
                else
                {
                    String extension = Path.GetExtension(layoutRelativePath);
                    PathUtils pathUtils = PathUtils.Default;
                    // The layout counts as another application's when its extension matches
                    // neither template extension, plain or preset-table, compared ignoring case.
                    belongsToOtherApp = (String.Compare(extension, pathUtils.TemplateExtension(false), StringComparison.OrdinalIgnoreCase) != 0);
                    belongsToOtherApp = (belongsToOtherApp && String.Compare(extension, pathUtils.TemplateExtension(true), StringComparison.OrdinalIgnoreCase) != 0);
                }

                return belongsToOtherApp;
            }
        }

        #endregion

        #region パブリック メソッド

        /// <summary>
        /// 自分自身を表す文字列を取得します。
        /// </summary>
        /// <returns>自分自身を表す文字列</returns>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// プロジェクトからテンプレートを除去します
        /// </summary>
        public override void Remove()
        {
            // The base removal runs first, then each preset is removed. The list itself is not
            // cleared.
            base.Remove();
            foreach (ProjectPreset preset in mPresets)
            {
                preset.Remove();
            }
        }

        /// <summary>
        /// プレセットを生成します
        /// </summary>
        /// <param name="addToProject">プレセットのリストに作成したプレセットを追加する場合 true を指定する。（FileNameプロパティが空になる可能性は無くなる）</param>
        /// <returns>プレセット</returns>
        public ProjectPreset CreatePreset(bool addToProject)
        {
            // The null file name makes PrepareToAddPreset assign a default name. When addToProject
            // is false the preset is named but kept out of both preset lists.
            ProjectPreset preset = new ProjectPreset((string)null, this.ProjectFinder, this);
            if (addToProject)
            {
                AddPreset(preset);
            }
            else
            {
                PrepareToAddPreset(preset);
            }

            return preset;
        }

        /// <summary>
        /// プレセットをリストに追加します
        /// </summary>
        /// <param name="preset">追加するプレセット</param>
        public void AddPreset(ProjectPreset preset)
        {
            // The name is resolved before the preset joins mPresets, so it is not compared against
            // itself. It is then added both to mPresets and to the file layout's list.
            PrepareToAddPreset(preset);

            mPresets.Add(preset);
            FileLayout.Presets.Add(preset.FilePreset);
            IsChanged = true;
        }

        /// <summary>
        /// プレセットをリストに追加するための準備を行う
        /// </summary>
        /// <param name="preset">追加するプレセット</param>
        public void PrepareToAddPreset(ProjectPreset preset)
        {
            string name = preset.Name;
            // Renaming happens only for an empty name or an ordinal case-insensitive clash;
            // otherwise the caller's name is kept.
            if (String.IsNullOrEmpty(name) || this.GetPreset(name) != null)
            {
                // The search starts at count + 1 and moves up until the name is free. For example,
                // with presets named PresetData+"1" and PresetData+"3", it starts at 3, finds that
                // taken, and assigns PresetData+"4".
                int number = mPresets.Count + 1;
                // "D" with the invariant culture gives plain digits without padding, e.g. 3
                // becomes "3".
                string index = number.ToString("D", CultureInfo.InvariantCulture);
                string defaultName = ObjectStrings.PresetData + index;
                while (this.GetPreset(defaultName) != null)
                {
                    number++;
                    index = number.ToString("D", CultureInfo.InvariantCulture);
                    defaultName = ObjectStrings.PresetData + index;
                }

                preset.SetFileName(defaultName);
            }
        }

        /// <summary>
        /// 指定した名称のプレセットを取得します。
        /// </summary>
        /// <param name="name">取得したいプレセットの名称</param>
        /// <returns>プレセット、見つからない場合は null</returns>
        public ProjectPreset GetPreset(string name)
        {
            ProjectPreset result = null;
            foreach (ProjectPreset preset in this.mPresets)
            {
                // Ordinal and case-insensitive, matching the check in PrepareToAddPreset. The
                // first match in list order is returned.
                int value = string.Compare(name, preset.Name, StringComparison.OrdinalIgnoreCase);
                if (value == 0)
                {
                    result = preset;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 指定したレイアウトプレセットに対応するプロジェクトプレセットを取得します。
        /// </summary>
        /// <param name="layoutPreset">レイアウトプレセット</param>
        /// <returns>プロジェクトプレセット、見つからない場合は null</returns>
        public ProjectPreset GetPreset(LayoutPreset layoutPreset)
        {
            ProjectPreset result = null;
            foreach (ProjectPreset preset in this.mPresets)
            {
                // Matches by reference identity, not by value, so only the exact LayoutPreset
                // instance is found.
                if (Object.ReferenceEquals(preset.LayoutPresetReference, layoutPreset))
                {
                    result = preset;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// プレセットを削除します。
        /// </summary>
        /// <param name="preset">削除するプレセット</param>
        /// <param name="saveProjectAndArchive">プロジェクトとアーカイブをファイルに保存する場合、trueを設定。</param>
        public void DeletePreset(ProjectPreset preset, bool saveProjectAndArchive)
        {
            // The preset is removed from the project before it is dropped from this template's
            // list. Saving the project and archive is optional.
            preset.Remove();
            mPresets.Remove(preset);
            IsChanged = true;
            if (saveProjectAndArchive)
            {
                mProjectFinder.Project.SaveProjectAndArchive();
            }
        }

        /// <summary>
        /// ファイル名を変更します
        /// </summary>
        /// <param name="newRelativeDirectoryName">新しい相対フォルダパス（変更しない場合 null）</param>
        /// <param name="newLayoutNo">新しい帳票番号（ProjectTemplateで非使用）</param>
        /// <param name="newLayoutName">新しい帳票名（変更しない場合 null）</param>
        /// <param name="delayed">遅延指示を行う場合、true を指定。</param>
        public override void ChangeFileName(string newRelativeDirectoryName, int newLayoutNo, string newLayoutName, bool delayed)
        {
            // The extension depends on whether the project is a preset-table project, so renames
            // keep the matching file type.
            string extension = PathUtils.Default.TemplateExtension(ProjectFinder.IsPresetTableProject);

            Layout layout = LayoutReference;
            if (layout == null)
            {
                // This must be read before RelativeDirectoryPath and FileLayout.Name change below,
                // because RelativePath is built from them. An empty path means there is no archive
                // entry to rename.
                string oldRelativePath = this.RelativePath;
                if (!String.IsNullOrEmpty(oldRelativePath))
                {
                    string newRelativePath = Layout.MakeRelativePath(oldRelativePath, newRelativeDirectoryName, newLayoutName, extension);
                    ProjectFinder.ProjectArchive.ChangeFileName(oldRelativePath, newRelativePath, delayed);
                }
            }
            else
            {
                // With a referenced layout, the layout performs the rename itself.
                layout.ChangeFileName(newRelativeDirectoryName, newLayoutName, extension, delayed);
            }

            // A null argument means "unchanged", so only the parts that were given are updated
            // after the file rename.
            if (newRelativeDirectoryName != null)
            {
                RelativeDirectoryPath = newRelativeDirectoryName;
            }

            if (newLayoutName != null)
            {
                FileLayout.Name = newLayoutName;
                IsChanged = true;
            }
        }

        /// <summary>
        /// メッセージに保持、出力時に表示するファイル情報を設定します。
        /// </summary>
        /// <param name="messages">帳票格納対象コレクション</param>
        override protected void SetMessageFileInfo(OperationMessageCollection messages)
        {
            messages.SetFileInfo(MessageFileTypes.Template, this.ToString());
        }

        /// <summary>
        /// プロジェクトに紐付ける情報を設定します。
        /// </summary>
        /// <param name="projectFileGroup">プロジェクトファイル情報格納クラス</param>
        override public void SetProjectFile(ProjectFileGroup projectFileGroup)
        {
            // Categories are cleared before the layout is handed to the project file group.
            mFileLayout.Categories.Clear();
            projectFileGroup.TemplateLayout = mFileLayout;

            // The file-side preset list is rebuilt from mPresets, in list order, on every save.
            mFileLayout.Presets.Clear();
            foreach (ProjectPreset preset in mPresets)
            {
                preset.SetProjectFile(mFileLayout);
            }
        }

        #endregion
    }
}
