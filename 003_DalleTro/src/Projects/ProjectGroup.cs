/*
 * Represents a project group at run time by wrapping the ProjectFileGroup record saved in the
 * project file, together with live ProjectLayout and ProjectTemplate objects built from it, all
 * sharing one ProjectItemFinder. The name lives in that record. Setting Name runs ChangeName,
 * which checks the name, moves the files of every layout, preset and template to the new folder
 * path, and saves the project. The layout list changes only through this class, and SetProjectFile
 * rebuilds the record's layout list from the live objects when saving. Helpers find layouts by
 * number, compute used and free layout numbers, and make copied names unique.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Elements;
using System.Reflection;
using System.ComponentModel;
using System.Globalization;
using DalleTro.PrinterInfos;

namespace DalleTro.Projects
{
    //----------------------------------
    // プロジェクトグループ
    [Serializable]
    [TypeConverter(typeof(ProjectGroupConverter))]
    public class ProjectGroup : ProjectBase, IComparable<ProjectGroup>
    {
        #region [フィールド]

        /// <summary>
        /// グループファイル
        /// </summary>
        protected ProjectFileGroup mFileGroup;

        /// <summary>
        /// テンプレート
        /// </summary>
        protected ProjectTemplate mTemplate;

        /// <summary>
        /// レイアウトのリスト
        /// </summary>
        protected List<ProjectLayout> mLayouts;

        #endregion
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProjectGroup(string name, ProjectItemFinder projectFinder)
            : base(projectFinder)
        {
            // A new group starts with an empty record and no template. The name is then written
            // into the record, which is where Name reads it from.
            this.mFileGroup = new ProjectFileGroup();
            this.mLayouts = new List<ProjectLayout>();
            this.mTemplate = null;

            // グループの作成

            this.mFileGroup.Name = name;
        }

        /// <summary>
        /// コンストラクタ (プロジェクトからの読み込み)
        /// </summary>
        public ProjectGroup(ProjectFileGroup fileGroup, ProjectItemFinder projectFinder)
            : base(projectFinder)
        {
            // The record passed in is kept, not copied, so later name changes and SetProjectFile
            // write into the caller's object.
            this.mFileGroup = fileGroup;
            if (fileGroup.TemplateLayout == null)
            {
                this.mTemplate = null;
            }
            else
            {
                this.mTemplate = new ProjectTemplate(fileGroup.TemplateLayout, this.mProjectFinder);
            }

            this.mLayouts = new List<ProjectLayout>();
            // fileGroup.Layouts must not be null. Each saved layout record is wrapped in a
            // ProjectLayout, in the same order.
            for (int count = 0; count < fileGroup.Layouts.Count; count++)
            {
                this.mLayouts.Add(new ProjectLayout(fileGroup.Layouts[count], mProjectFinder));
            }
        }

        #region [IProjectListItem メンバ]

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // 参照をコピー (Cloneしない) 

            ProjectGroup cl = (ProjectGroup)base.Clone();

            // The base copy still points at this group's record, template and list, so each is
            // replaced with its own copy. Without this, editing the clone would change the
            // original.
            if (mFileGroup != null)
            {
                cl.mFileGroup = (ProjectFileGroup)mFileGroup.Clone();
            }

            if (mTemplate != null)
            {
                cl.mTemplate = (ProjectTemplate)mTemplate.Clone();
                // Each cloned template and layout has its delegates cleared right after cloning,
                // and SetDelegateAll can connect them again.
                cl.mTemplate.ClearDelegate();
            }

            if (mLayouts != null)
            {
                cl.mLayouts = new List<ProjectLayout>();
                foreach (ProjectLayout item in mLayouts)
                {
                    if (item == null)
                    {
                        // Null entries are kept so the copy has the same positions as the original
                        // list.
                        cl.mLayouts.Add(null);
                    }
                    else
                    {
                        ProjectLayout layout = (ProjectLayout)item.Clone();
                        cl.mLayouts.Add(layout);
                        layout.ClearDelegate();
                    }
                }
            }
            return cl;
        }

        /// <summary>
        /// プロジェクトフォルダにファイルコピー用の複製
        /// </summary>
        /// <returns></returns>
        public object CloneProject()
        {
            // 参照をコピー (Cloneしない) 

            ProjectGroup cl = (ProjectGroup)base.Clone();

            if (mFileGroup != null)
            {
                cl.mFileGroup = (ProjectFileGroup)mFileGroup.Clone();
            }

            if (mTemplate != null)
            {
                // Copies the same three members as Clone, but through CloneProject, and leaves the
                // delegates of the copies as CloneProject returns them.
                cl.mTemplate = (ProjectTemplate)mTemplate.CloneProject();
            }

            if (mLayouts != null)
            {
                cl.mLayouts = new List<ProjectLayout>();
                foreach (ProjectLayout item in mLayouts)
                {
                    if (item == null)
                    {
                        cl.mLayouts.Add(null);
                    }
                    else
                    {
                        cl.mLayouts.Add((ProjectLayout)item.CloneProject());
                    }
                }
            }
            return cl;
        }

        #endregion

        //---------------
        #region [Region]

        public int CompareTo(ProjectGroup other)
        {
            // The comparison is culture-aware and case-insensitive, so "Group" and "GROUP" compare
            // equal. A null other throws a NullReferenceException.
            return string.Compare(this.Name, other.Name, StringComparison.CurrentCultureIgnoreCase);
        }

        #endregion
        //---------------

        /// <summary>
        /// ファイルグループウィンドウの保持用の
        /// プロジェクトグループファイル参照プロパティ
        /// </summary>
        [Browsable(false)]
        internal ProjectFileGroup FileGroup
        {
            get
            {
                // Returns the live record itself, so changes made through it reach this group.
                return this.mFileGroup;
            }
        }

        #region [Region]

        /// <summary>
        /// プロジェクトグループの相対フォルダパスを取得 (規定の値)
        /// </summary>
        public override string RelativePath
        {
            get
            {
                string path;
                string projectName = this.mProjectFinder.ProjectName;
                string groupName = this.Name;
                // An empty project name or group name yields an empty path instead of a partial
                // one.
                if (string.IsNullOrEmpty(projectName) || string.IsNullOrEmpty(groupName))
                {
                    path = string.Empty;
                }
                else
                {
                    path = GetDefaultDirectoryRelativePath(projectName);
                    // The group folder sits directly under the project folder. With a project
                    // folder of Proj and a group named G1, Path.Combine gives Proj\G1 on Windows.
                    path = System.IO.Path.Combine(path, groupName);
                }
                return path;
            }
        }

        /// <summary>
        /// プロジェクトアイテム検索の参照、設定プロパティ
        /// </summary>
        public override ProjectItemFinder ProjectFinder
        {
            get
            {
                return base.ProjectFinder;
            }
            set
            {
                // The new finder is passed to the template and to every non-null layout, so the
                // whole group resolves names and paths through the same finder.
                base.ProjectFinder = value;
                if (this.mTemplate != null)
                {
                    this.mTemplate.ProjectFinder = value;
                }
                if (this.mLayouts != null)
                {
                    // レイアウトにプロジェクトファインダの設定
                    foreach (ProjectLayout layout in this.mLayouts)
                    {
                        if (layout != null)
                        {
                            layout.ProjectFinder = value;
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// プロジェクトテンプレートのプロパティ
        /// </summary>
        [Browsable(false)]
        public ProjectTemplate Template
        {
            get
            {
                return this.mTemplate;
            }
        }

        /// <summary>
        /// プロジェクトレイアウトのリストのプロパティ
        /// </summary>
        [Browsable(false)]
        public IList<ProjectLayout> Layouts
        {
            get
            {
                // Callers get a read-only view, so adding or removing layouts must go through
                // AddLayout and DeleteLayout, which also set IsChanged. The view still shows later
                // changes to the list.
                return this.mLayouts.AsReadOnly();
            }
        }

        #region [プロジェクトグループの名前]

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// プロパティの名前を返すプロパティ。値の設定。
        /// </summary>
        [Browsable(true)]
        public override string Name
        {
            get
            {
                return mFileGroup.Name;
            }
            set
            {
                // Trailing half-width and full-width spaces are cut before the comparison. A name
                // that differs only by trailing spaces therefore changes nothing, and a null value
                // throws here.
                value = value.TrimEnd(new char[] { ' ', '　' });

                if (this.mFileGroup.Name != value)
                {
                    // メッセージ表示ウィンドウを取得
                    IProgress progress = null;
                    bool isFolder = false;
                    // The finder supplies the progress window and whether groups are shown as
                    // folders. With no finder there is no progress display.
                    ProjectItemFinder finder = this.ProjectFinder;
                    if (finder != null)
                    {
                        progress = finder.Progress;
                        isFolder = finder.IsCategorySupported;
                    }

                    try
                    {
                        if (progress != null)
                        {
                            // 初期化
                            progress.Minimum = 0;	
                            // ChangeName later sets Maximum to its own step count.
                            progress.Maximum = 100;
                            progress.Step = 1;
                            progress.Value = 0;
                            // 見えるように設定
                            if (isFolder == true)
                            {
                                progress.Text = Language.DisplayString.StatusChangingFolderName;
                            }
                            else
                            {
                                progress.Text = Language.DisplayString.StatusChangingGroupName;
                            }
                            progress.Show();

                        }

                        // グループに付与された名前を変更
                        this.ChangeName(value, progress);
                        

                        // 名前変更完了メッセージ設定
                        if (progress != null)
                        {
                            if (isFolder == true)
                            {
                                progress.Text = Language.DisplayString.StatusChangingFolderNameCompleted;
                            }
                            else
                            {
                                progress.Text = Language.DisplayString.StatusChangingGroupNameCompleted;
                            }
                        }
                    }
                    catch
                    {
                        // On failure the error text is set and the exception is rethrown
                        // unchanged. The finally block hides the progress window whether the
                        // rename succeeded or failed.
                        if (progress != null)
                        {
                            if (isFolder == true)
                            {
                                progress.Text = Language.DisplayString.StatusChangingFolderNameError;
                            }
                            else
                            {
                                progress.Text = Language.DisplayString.StatusChangingGroupNameError;
                            }
                        }
                        throw;
                    }
                    finally
                    {
                        if (progress != null)
                        {
                            // 非表示に設定
                            progress.Hide();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// グループの名前 (名称変更)
        /// </summary>
        /// <param name="newName"></param>
        /// <param name="progress"></param>
        public void ChangeName(string newName, IProgress progress)
        {
            // 入力チェック
            ProjectItemFinder finder = this.ProjectFinder;
            // The descriptor of Name serves the input check and also supplies the field name shown
            // in the duplicate error.
            PropertyDescriptor pd = TypeDescriptorUtility.GetProperty(this, "Name", false);
            PropertyInputCheck.CheckInputGroupName(
                newName, finder.PrinterInfo, finder.InputDeviceInfo, pd);

            // 同一グループ名判定チェック
            ProjectGroup g = finder.GetProjectGroup(newName);
            // Finding this same group is not a duplicate. The cast to object makes this a
            // reference comparison.
            if (g != null && (object) g != this)
            {
                String fieldName = PropertyInputCheck.GetParameterName(pd);
                String message = String.Format(CultureInfo.InvariantCulture,
                    Language.ErrorMessage.DuplicateError,
                    fieldName);
                // Input errors and duplicate errors are thrown before the try block, so they reach
                // the caller unchanged rather than as the general rename error.
                throw new ArgumentException(message);
            }

            try
            {
                // プログレスのステップ数を設定
                if (progress != null)
                {
                    // The count is one step per layout, one per preset and one for the template
                    // itself, matching the PerformStep calls below. For example, 3 layouts and a
                    // template with 2 presets give 3 + 2 + 1 = 6 steps.
                    int sum = this.mLayouts.Count;
                    if (this.mTemplate != null)
                    {
                        sum += this.mTemplate.Presets.Count + 1;
                    }
                    progress.Minimum = 0;
                    progress.Maximum = sum;
                }

                // フォルダパスの作成
                string path = ProjectLayout.GetDefaultRelativeDirectoryPath(finder.ProjectName, newName);

                // フォルダの名前を変更
                foreach (ProjectLayout layout in this.mLayouts)
                {
                    // Every layout is renamed into the folder built from the new group name before
                    // the group's own name changes.
                    layout.ChangeFileName(path, 0, null, true);
                    // プログレスを1ステップ進める
                    if (progress != null)
                    {
                        progress.PerformStep();
                    }
				}
                if (this.mTemplate != null)
                {
                    // テンプレートのプレセット構造のフォルダの名前を変更
                    foreach (ProjectPreset preset in mTemplate.Presets)
                    {
                        // The presets are renamed before the template itself.
                        preset.ChangeFileName(path, null, true);
                        // プログレスを1ステップ進める
                        if (progress != null)
                        {
                            progress.PerformStep();
                        }
                    }

                    // 下層のテンプレートを変更
                    mTemplate.ChangeFileName(path, 0, newName, true);
                    // プログレスを1ステップ進める
                    if (progress != null)
                    {
                        progress.PerformStep();
                    }
                }

                // 名前を変更
                this.mFileGroup.Name = newName;
                // The record gets the new name only after every rename call has returned, and the
                // project is then saved with that name.
                this.IsChanged = true;

                // プロジェクトの保存
                finder.Project.SaveProjectAndArchive();
            }
            catch
            {
                // Any failure inside the try block, including a failure while saving, is replaced
                // by a general Exception whose message names a folder or a group. The original
                // exception is not kept as its inner exception.
                string name; // 名称変更する項目名
                bool isFolder = false;
                if (this.mProjectFinder != null)
                {
                    isFolder = this.mProjectFinder.IsCategorySupported;
                }

                // 名前変更エラーメッセージ
                if (isFolder == true)
                {
                    // カテゴリ
                    name = Language.ObjectStrings.Folder;
                }
                else
                {
                    // グループ
                    name = Language.ObjectStrings.Group;
                }
                String message = String.Format(CultureInfo.InvariantCulture,
                    Language.ErrorMessage.NameChangeError, name);
                throw new Exception(message);
            }
        }

        #endregion

        /// <summary>
        /// デフォルトのプロジェクトグループの相対フォルダパスを取得
        /// </summary>
        /// <param name="projectName">プロジェクト名称</param>
        /// <returns>デフォルトのプロジェクトグループの相対フォルダパス</returns>
        public static string GetDefaultDirectoryRelativePath(string projectName)
        {
        	// The group's default folder is the project folder given by
        	// Project.GetProjectFolderName.
        	return Project.GetProjectFolderName(projectName); 
        }

        #region [レイアウトの追加、削除]

        /// <summary>
        /// レイアウトの追加
        /// </summary>
        public void AddLayout(ProjectLayout layout, bool canDuplicateName)
        {
            // When canDuplicateName is false, SetCopyName may rename the layout before it is
            // added.
            if (!canDuplicateName)
            {
                // コピーしたレイアウトの名前を重複しないように設定している。
                this.SetCopyName(layout);
            }

            // フォルダパスの作成
            string path = ProjectLayout.GetDefaultRelativeDirectoryPath(this.mProjectFinder.ProjectName, this.Name);
            // The layout's folder is set from the current project name and group name, so a layout
            // moved in from another group points at this group's folder.
            layout.RelativeDirectoryPath = path;

            // リストに追加
            this.mLayouts.Add(layout);
            this.IsChanged = true;
        }

        /// <summary>
        /// レイアウトとコピーまたは移動先のグループ内にあるレイアウトまたはテンプレートと同じ No または Name があるか。
        /// </summary>
        /// <param name="layout"></param>
        public void SetCopyName(ProjectLayout layout)
        {
            // Name lengths are counted in bytes of the printer's encoding. Encoding.Default is
            // used when there is no printer information or it has no encoding.
            Encoding encoding = null;
            PrinterInfo pinfo = this.mProjectFinder.PrinterInfo;
            if (pinfo != null)
            {
                encoding = pinfo.Encoding;
            }
            if (encoding == null)
            {
                encoding = Encoding.Default;
            }
            int nameLengthMax;
            InputDeviceInfo dinfo = this.mProjectFinder.InputDeviceInfo;
            if (dinfo == null)
            {
                // Without input device information there is no length limit.
                nameLengthMax = int.MaxValue;
            }
            else
            {
                nameLengthMax = dinfo.FormatInfo.FormatNameLengthMax;
            }

            // 重複するか。
            bool isTemplate = (layout is ProjectTemplate);
            int no = layout.No;
            // The original name is kept so suffixes do not pile up: Label becomes Label(1), then
            // Label(2), never Label(1)(2).
            string name = layout.Name;
            int suffix = 1;
            // The loop ends only once layout.Name matches no layout in this group, so each
            // SetFileName call must change what Name returns.
            while (this.IsExistLayoutName(layout.Name))
            {
                // 重複する場合は枝番を付ける。
                string sNumber = suffix.ToString(CultureInfo.InvariantCulture);
                string append = "(" + sNumber + ")";
                // Room is left for the suffix. With a 20-byte limit and one byte per character,
                // (1) takes 3 bytes and the name is cut to 17 bytes; from (10) on it is cut to 16.
                int newMaxNumberOfBytes = nameLengthMax - encoding.GetByteCount(append);
                // Without printer info the name is cut by byte count in the encoding chosen above.
                string trimmedName = (pinfo != null)
                    ? pinfo.TrimByte(name, newMaxNumberOfBytes, true)
                    : ProjectCategory.TrimByteCount(name, newMaxNumberOfBytes, encoding);
                string newName = trimmedName + append;
                string newFileName;
                if (isTemplate)
                {
                    newFileName = newName;
                }
                else
                {
                    // Layout file names carry the number padded to four digits, so No 7 with the
                    // name Label(1) gives #0007_Label(1). Templates use the bare name.
                    newFileName = String.Format(CultureInfo.InvariantCulture, "#{0:D4}_{1}", no, newName);
                }
                // Name in the project file is set, but the file name is not changed.
                // The file name is created at the time saving the project file.
                layout.SetFileName(newFileName);
                suffix++;
            }
        }
        
        /// <summary>
        /// テンプレートの削除
        /// </summary>
        public void DeleteTemplate(bool saveProjectAndArchive)
        {
            // 下層のプレセットも削除
            List<ProjectPreset> presets = new List<ProjectPreset>(this.mTemplate.Presets);
            // The presets are copied into a separate list first, so DeletePreset can change
            // mTemplate.Presets without invalidating this enumeration. A group without a template
            // throws a NullReferenceException on the line above.
            foreach (ProjectPreset preset in presets)
            {
                this.mTemplate.DeletePreset(preset, false);
            }

            // テンプレートを削除する
            this.mTemplate.Remove();
            // The field is cleared after Remove, so Template reports no template afterwards.
            // Saving happens once at the end, only when requested.
            this.mTemplate = null;
            this.IsChanged = true;

            if (saveProjectAndArchive)
            {
                // プロジェクトファイルアイテムの追加処理
                this.mProjectFinder.Project.SaveProjectAndArchive();
            }
        }

        /// <summary>
        /// レイアウトの削除
        /// </summary>
        public void DeleteLayout(ProjectLayout layout, bool saveProjectAndArchive)
        {
            // The layout's Remove runs before the layout leaves the list. IsChanged marks the
            // group whether or not the project is saved here.
            layout.Remove();
            this.mLayouts.Remove(layout);
            this.IsChanged = true;

            // プロジェクトファイルアイテムの追加処理
            if (saveProjectAndArchive)
            {
                // プロジェクトファイルアイテムの追加処理
                this.mProjectFinder.Project.SaveProjectAndArchive();
            }
        }
        
        #endregion
        
        /// <summary>
        /// テンプレートの設定
        /// </summary>
        public void SetTemplate(ProjectTemplate template)
        {
            // A null template clears the field. Unlike DeleteTemplate, this method does not remove
            // the old template.
            this.mTemplate = template;
            if (template != null)
            {
                // フォルダパスの作成
                string path = ProjectLayout.GetDefaultRelativeDirectoryPath(this.mProjectFinder.ProjectName, this.Name);
                // A non-null template is pointed at this group's folder.
                template.RelativeDirectoryPath = path;
            }
            this.IsChanged = true;
        }

        /// <summary>
        /// 指定したレイアウトNo、テンプレートNoのレイアウトオブジェクトを取得する。
        /// </summary>
        /// <param name="no"></param>
        /// <returns></returns>
        public ProjectLayout GetLayout(int no)
        {
            ProjectLayout layout = null;
            foreach (ProjectLayout item in mLayouts)
            {
                // Layouts are searched before the template, so if a layout and the template share
                // a number, the layout is returned. The method returns null when nothing matches.
                if (item.No == no)
                {
                    layout = item;
                    break;
                }
            }
            if (layout == null)
            {
                if (mTemplate != null
                    && no == mTemplate.No)
                {
                    layout = mTemplate;
                }
            }
            return layout;
        }

        #region [IProjectListItem メンバ]

        /// <summary>
        /// リムーブ処理
        /// </summary>
        public override void Remove()
        {
            // オーバーライド用
        }
        
        #endregion
        
        /// <summary>
        /// レイアウトとテンプレートのデリゲートを繋げた状態にする。
        /// </summary>
        public void SetDelegateAll()
        {
            // デリゲートを繋げた状態にする。
            foreach (ProjectLayout template in mLayouts)
            {
                // Connects the delegates of every layout and then of the template;
                // ClearDelegateAll undoes this.
                template.SetDelegate();
            }

            if (mTemplate != null)
            {
                mTemplate.SetDelegate();
            }
        }

        /// <summary>
        /// レイアウトとテンプレートのデリゲートを繋げない状態にする。
        /// </summary>
        public void ClearDelegateAll()
        {
            // デリゲートを繋げない状態にする。
            // (コピー時は、元のレイアウトに影響を与えないようにする。) 
            foreach (ProjectLayout layout in mLayouts)
            {
                layout.ClearDelegate();
            }

            if (mTemplate != null)
            {
                mTemplate.ClearDelegate();
            }
        }

        /// <summary>
        /// ファイルのフルパスの名前を設定する。
        /// 保存時にコールする。
        /// </summary>
        /// <param name="name"></param>
        public override void SetFileName(string name)
        {
            // The record's name is set directly, without the trimming, checks, file renames or
            // IsChanged of the Name setter. The same name is passed to the template.
            mFileGroup.Name = name;
            if (mTemplate != null)
            {
                mTemplate.SetFileName(name);
            }
        }

        /// <summary>
        /// プリンタの機種名称を変更した場合に、レイアウトの設定で気になる部分をチェックします。
        /// </summary>
        /// <param name="newDeviceInfo"></param>
        public override OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
        {
            // Messages from all layouts come first, followed by the template's messages.
            OperationMessageCollection msgs = new OperationMessageCollection();
            foreach (ProjectLayout layout in this.mLayouts)
            {
                OperationMessageCollection msgc = layout.ChangePrinter(newDeviceInfo);
                msgs.AddRange(msgc);
            }
            if (mTemplate != null)
            {
                OperationMessageCollection msgc = mTemplate.ChangePrinter(newDeviceInfo);
                msgs.AddRange(msgc);
            }
            return msgs;
        }

        /// <summary>
        /// このグループに登録されているレイアウトの中で、
        /// レイアウトＮｏの最小値を返します。
        /// </summary>
        /// <returns></returns>
        public int GetMinInUseLayoutNo()
        {
            int no = 0;
            foreach (ProjectLayout layout in mLayouts)
            {
                // The value 0 marks that no number has been taken yet, so an empty group gives 0.
                // For Nos 5, 3 and 9 the result is 3.
                if (no == 0)
                {
                    no = layout.No;
                }
                else
                {
                    no = Math.Min(no, layout.No);
                }
            }
            return no;
        }

        /// <summary>
        /// このグループに登録されているレイアウトの中で、
        /// レイアウトＮｏの最大値を返します。
        /// </summary>
        /// <returns></returns>
        public int GetMaxInUseLayoutNo()
        {
            int no = 0;
            foreach (ProjectLayout layout in mLayouts)
            {
                // Because the start is 0, an empty group gives 0. For Nos 2, 8 and 4 the result is
                // 8.
                no = Math.Max(no, layout.No);
            }
            return no;
        }

        /// <summary>
        /// このグループで未使用のレイアウトＮｏを返します。
        /// (規定は、Ｎｏの最大値+1、間番がある場合は、その番号)
        /// </summary>
        /// <returns></returns>
        public int GetNotInUseLayoutNo()
        {
            int no;
            List<ProjectLayout> layouts = new List<ProjectLayout>(this.mLayouts);
            // The gap search compares neighbours, so it relies on Sort ordering the layouts by
            // ascending No.
            layouts.Sort();
            if (layouts.Count <= 0)
            {
                no = 1;
            }
            else
            {
                // With no gap, the result is the highest No plus 1, and the loop stops at the
                // first gap. Nos 1, 2, 4 give 3 and Nos 1, 2, 3 give 4. Nos 3, 4 give 5, because
                // numbers below the lowest are not filled. An empty group gives 1.
                no = layouts[layouts.Count - 1].No + 1;
                bool isFound = true;
                for (int count = 1; count < layouts.Count && isFound != false; count++)
                {
                    if (layouts[count].No - layouts[count - 1].No != 1)
                    {
                        no = layouts[count - 1].No + 1;
                        isFound = false;
                    }
                }
            }
            return no;
        }

        /// <summary>
        /// このグループに属しているレイアウトと同じ name があるか。
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool IsExistLayoutName(string name)
        {
            bool isFound = false;
            foreach (ProjectLayout item in this.mLayouts)
            {
                // The match is ordinal and case-insensitive, so Label and LABEL count as the same.
                // Only the layouts in mLayouts are checked, not the template.
                int diff = String.Compare(item.Name, name, StringComparison.OrdinalIgnoreCase);
                if (diff == 0)
                {
                    isFound = true;
                    break;
                }
            }
            return isFound;
        }
        
        /// <summary>
        /// Project.xml のファイルに書き込み
        /// </summary>
        /// <param name="projectFile"></param>
        public void SetProjectFile(ProjectFile projectFile)
        {
            // The record's layout list is cleared first so that repeated saves do not add the same
            // layouts twice. Each layout is then handed the record.
            this.mFileGroup.Layouts.Clear();
            foreach (ProjectLayout layout in this.mLayouts)
            {
                layout.SetProjectFile(this.mFileGroup);
            }
            if (mTemplate == null)
            {
                // With no template, the record's template is cleared so an earlier template is not
                // saved again.
                this.mFileGroup.TemplateLayout = null;
            }
            else
            {
                mTemplate.SetProjectFile(this.mFileGroup);
            }
            // The record is appended to the project file's groups, so the groups appear in the
            // order this method is called.
            projectFile.Groups.Add(this.mFileGroup);
        }
    }
}
