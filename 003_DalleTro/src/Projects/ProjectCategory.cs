/*
 * Represents one node of a project's category tree. It wraps a ProjectFileCategory that holds its
 * name and mirrors that object's sub-categories as ProjectCategory children. Queries for parents,
 * ancestors, layouts and preset rows go through the shared ProjectItemFinder. Layouts and preset
 * rows are matched by comparing the category path (large, middle, small) with their own category
 * fields, ignoring case. Renaming checks sibling names and rewrites the matching category field of
 * each affected layout. SetProjectFile writes the live tree back into a ProjectFile, cut off at
 * the finder's depth limit.
 */
namespace DalleTro.Projects
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.Text;
    using DalleTro.Elements;
    using DalleTro.Finder;
    using DalleTro.Files;
    using DalleTro.Language;

    /// <summary>
    /// プロジェクトのカテゴリを表すクラス
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(ProjectCategoryConverter))]
    public class ProjectCategory : ProjectBase
    {
        /// <summary>
        /// プロジェクトファイルのカテゴリ
        /// </summary>
        protected ProjectFileCategory mFileCategory;

        /// <summary>
        /// サブカテゴリ
        /// </summary>
        protected List<ProjectCategory> mSubCategories;

        /// <summary>
        /// ProjectCategoryのインスタンスを初期化します。
        /// </summary>
        /// <param name="name">カテゴリ名</param>
        public ProjectCategory(string name, ProjectItemFinder projectFinder)
            : base(projectFinder)
        {
            // A new category starts with an empty file category and no children; only its name is
            // set.
            this.mFileCategory = new ProjectFileCategory();
            this.mSubCategories = new List<ProjectCategory>();
            this.mFileCategory.Name = name;
        }

        /// <summary>
        /// ProjectCategoryのインスタンスを初期化します。
        /// </summary>
        /// <param name="fileCategory">プロジェクトファイルのカテゴリ</param>
        public ProjectCategory(ProjectFileCategory fileCategory, ProjectItemFinder projectFinder)
            : base(projectFinder)
        {
            // The given file category object itself is stored, not copied, so later renames
            // through this instance write into it. A child ProjectCategory is built for each of
            // its sub-categories, recursively, and each child gets the same finder.
            this.mFileCategory = fileCategory;
            this.mSubCategories = new List<ProjectCategory>();
            foreach (ProjectFileCategory subCategory in fileCategory.SubCategories)
            {
                ProjectCategory category = new ProjectCategory(subCategory, projectFinder);
                mSubCategories.Add(category);
            }
        }

        /// <summary>
        /// オブジェクトの複製を作成します。
        /// </summary>
        /// <returns>複製されたProjectCategory</returns>
        public override object Clone()
        {
            // The copy gets its own clone of the file category and a new list of cloned
            // sub-categories. Edits to the copy's tree therefore do not reach this one. Null
            // entries are kept at their positions.
            ProjectCategory category = (ProjectCategory)base.Clone();
            if (this.mFileCategory != null)
            {
                category.mFileCategory = (ProjectFileCategory)this.mFileCategory.Clone();
            }
            if (this.mSubCategories != null)
            {
                category.mSubCategories = new List<ProjectCategory>();
                foreach (ProjectCategory subCategory in this.mSubCategories)
                {
                    if (subCategory == null)
                    {
                        category.mSubCategories.Add(null);
                    }
                    else
                    {
                        ProjectCategory subCategoryClone = (ProjectCategory)subCategory.Clone();
                        category.mSubCategories.Add(subCategoryClone);
                    }
                }
            }

            return category;
        }

        /// <summary>
        /// オブジェクトの複製を作成します。(突合割当コピー用)
        /// </summary>
        /// <returns>複製されたProjectCategory</returns>
        public object CloneProject()
        {
            // Produces the same deep copy as Clone: the file category is cloned, and each
            // sub-category is cloned through Clone.
            ProjectCategory category = (ProjectCategory)base.Clone();
            if (this.mFileCategory != null)
            {
                category.mFileCategory = (ProjectFileCategory)this.mFileCategory.Clone();
            }
            if (this.mSubCategories != null)
            {
                category.mSubCategories = new List<ProjectCategory>();
                foreach (ProjectCategory subCategory in this.mSubCategories)
                {
                    if (subCategory == null)
                    {
                        category.mSubCategories.Add(null);
                    }
                    else
                    {
                        ProjectCategory subCategoryClone = (ProjectCategory)subCategory.Clone();
                        category.mSubCategories.Add(subCategoryClone);
                    }
                }
            }

            return category;

        }

        /// <summary>
        /// プロジェクトファイルのカテゴリを取得します。
        /// </summary>
        [Browsable(false)]
        internal ProjectFileCategory FileCategory
        {
            get
            {
                return this.mFileCategory;
            }
        }

        /// <summary>
        /// このカテゴリを含むプロジェクトを管理するオブジェクトを取得します。
        /// </summary>
        public override ProjectItemFinder ProjectFinder
        {
            get
            {
                return base.ProjectFinder;
            }

            set
            {
                // Setting the finder pushes it down the whole tree recursively, skipping null
                // children, so every node in the tree queries the same project.
                base.ProjectFinder = value;
                if (mSubCategories != null)
                {
                    foreach (ProjectCategory category in mSubCategories)
                    {
                        if (category != null)
                        {
                            category.ProjectFinder = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 祖先のカテゴリの一覧を取得します。
        /// </summary>
        [Browsable(false)]
        public IList<ProjectCategory> Ancestors
        {
            get
            {
                IList<ProjectCategory> retval;
                // Without a finder, Ancestors is null rather than an empty list. The methods below
                // treat null as having no ancestors.
                if (this.mProjectFinder == null)
                {
                    retval = null;
                }
                else
                {
                    retval = this.mProjectFinder.GetAncestorCategories(this);
                }

                return retval;
            }
        }

        /// <summary>
        /// 親のカテゴリを取得します。
        /// </summary>
        [Browsable(false)]
        public ProjectCategory Parent
        {
            get
            {
                ProjectCategory retVal;
                // Also null without a finder. With one, the finder looks up the parent.
                if (this.mProjectFinder == null)
                {
                    retVal = null;
                }
                else
                {
                    retVal = this.mProjectFinder.GetParentCategory(this);
                }

                return retVal;
            }
        }

        /// <summary>
        /// サブカテゴリの一覧を取得します。
        /// </summary>
        [Browsable(false)]
        public IList<ProjectCategory> SubCategories
        {
            get
            {
                // Returns a read-only wrapper over the live list, so callers see later changes.
                // They must use AddSubCategory, DeleteSubCategory or the move methods to change
                // the list.
                return this.mSubCategories.AsReadOnly();
            }
        }

        /// <summary>
        /// レイアウトの一覧を取得します。
        /// </summary>
        [Browsable(false)]
        public IList<ProjectLayout> Layouts
        {
            get
            {
                // The result is an empty list, not null, when there is no finder.
                List<ProjectLayout> layouts = new List<ProjectLayout>();
                ProjectItemFinder finder = ProjectFinder;
                if (finder != null)
                {
                    //フィルターを作成
                    List<ProjectCategory> filter = new List<ProjectCategory>();
                    IList<ProjectCategory> ancestors = Ancestors;    //親(祖・曾祖は省略) これにthisを加えたものでフィルター
                    if (ancestors != null)
                    {
                        filter.AddRange(ancestors);
                    }
                    // The filter is the path from the top category down to this one.
                    // IsContainsLayout compares index 0 with the large category field, index 1
                    // with the middle field and index 2 with the small field.
                    filter.Add(this);

                    //レイアウトが所属しているかを比較しながら、リストを作成
                    bool contains;
                    // A layout matches when every level of the path equals its field. Deeper
                    // fields are not checked, so a large category also collects the layouts filed
                    // under its middle and small categories.
                    foreach (ProjectLayout layout in finder.Layouts)
                    {
                        contains = IsContainsLayout(layout, filter);
                        if (contains)
                        {
                            layouts.Add(layout);
                        }
                    }
                }

                return layouts;
            }
        }

        /// <summary>
        /// プリセット文字列のデータ行の一覧を取得します。
        /// </summary>
        [Browsable(false)]
        public IList<DataRow> PresetRows
        {
            get
            {
                // The result is an empty list when there is no finder, no preset table, or
                // GetPresetTable returns null.
                List<DataRow> presetRows = new List<DataRow>();
                ProjectItemFinder finder = ProjectFinder;
                if (finder != null)
                {
                    //フィルターを作成
                    List<ProjectCategory> filter = new List<ProjectCategory>();
                    IList<ProjectCategory> ancestors = Ancestors;    //親(祖・曾祖は省略) これにthisを加えたものでフィルター
                    if (ancestors != null)
                    {
                        filter.AddRange(ancestors);
                    }
                    filter.Add(this);

                    //プリセット文字列の情報を取得
                    ProjectPresetTable presetProjectTable = finder.PresetTable;
                    if (presetProjectTable != null)
                    {
                        PresetTable presetTable = presetProjectTable.GetPresetTable();
                        if (presetTable != null)
                        {
                            //プリセット文字列が所属しているかを比較しながら、リストを作成
                            bool contains;
                            // Rows are matched against the same top-down path as layouts, using
                            // each row's large, middle and small values read through the preset
                            // table.
                            foreach (DataRow dataRow in presetTable.Data.Rows)
                            {
                                contains = IsContainsPreset(presetTable, dataRow, filter);
                                if (contains)
                                {
                                    presetRows.Add(dataRow);
                                }
                            }
                        }
                    }
                }

                return presetRows;
            }
        }

        /// <summary>
        /// カテゴリを文字列に変換します。
        /// </summary>
        /// <returns>カテゴリ名</returns>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// カテゴリ名を取得または設定します。
        /// </summary>
        [Browsable(true)]
        public override string Name
        {
            get
            {
                return this.mFileCategory.Name;
            }

            set
            {
                // Trailing ASCII and full-width spaces are trimmed first; for example, "Box  "
                // becomes "Box". The comparison that follows is case-sensitive, so a change of
                // letter case alone still goes through ChangeName.
                value = value.TrimEnd(' ', '　');
                if (this.mFileCategory.Name != value)
                {
                    ChangeName(value);
                }
            }
        }

        /// <summary>
        /// 変更されているかどうかを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public override bool IsChanged
        {
            get
            {
                // True when this node is changed or when any sub-category reports a change. Each
                // sub-category checks its own children in turn, so the check covers the whole
                // subtree.
                bool changed = base.IsChanged;
                if (!changed)
                {
                    //サブカテゴリに1つでもtrueがあるか検索
                    foreach (ProjectCategory subCategory in this.mSubCategories)
                    {
                        if (subCategory.IsChanged)
                        {
                            changed = true;
                            break;
                        }
                    }
                }

                return changed;
            }

            set
            {
                // Setting true marks only this node. Setting false also clears every sub-category
                // recursively.
                base.IsChanged = value;
                if (!value)
                {
                    //サブカテゴリを含めて、falseに変更
                    foreach (ProjectCategory subCategory in this.mSubCategories)
                    {
                        subCategory.IsChanged = false;
                    }
                }
            }
        }

        /// <summary>
        /// カテゴリ名を変更します。
        /// </summary>
        /// <param name="newName">新しいカテゴリ名</param>
        public void ChangeName(string newName)
        {
            // Validation runs before anything changes: first the input check with the project's
            // printer and input device info, then the sibling duplicate check. Either check can
            // throw, and the name and layouts are left untouched when it does.
            ProjectItemFinder finder = ProjectFinder;
            PropertyDescriptor member = TypeDescriptorUtility.GetProperty(this, "Name", false);
            PropertyInputCheck.CheckInputCategoryName(newName, finder.PrinterInfo, finder.InputDeviceInfo, member);

            //階層構造の兄弟のカテゴリを取得
            List<ProjectCategory> siblings = new List<ProjectCategory>();
            bool exist = false;
            // Being in the finder's top-level list decides whether this is a top-level category.
            // If it is, its siblings are the other top-level categories. Otherwise they are the
            // parent's other children, or none if no parent is found.
            foreach (ProjectCategory category in finder.Categories)
            {
                if (category == this)
                {
                    exist = true;
                    break;
                }
            }

            if (exist)
            {
                //親カテゴリがない時(プロジェクト直下のカテゴリの場合)
                foreach (ProjectCategory category in finder.Categories)
                {
                    if (category != this)
                    {
                        siblings.Add(category);
                    }
                }
            }
            else
            {
                //親カテゴリがある時
                ProjectCategory parent = finder.GetParentCategory(this);
                if (parent != null)
                {
                    foreach (ProjectCategory category in parent.SubCategories)
                    {
                        if (category != this)
                        {
                            siblings.Add(category);
                        }
                    }
                }
            }

            //兄弟カテゴリと重複しているか確認
            bool duplicate = false;
            foreach (ProjectCategory sibling in siblings)
            {
                // Names are compared ordinally and ignoring case, so renaming to "box" next to a
                // sibling "Box" counts as a duplicate.
                if (String.Compare(sibling.Name, newName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    duplicate = true;
                    break;
                }
            }

            if (duplicate)
            {
                //重複がある場合
                string name = PropertyInputCheck.GetParameterName(member);
                string message = String.Format(CultureInfo.InvariantCulture, ErrorMessage.DuplicateError, name);
                throw new ArgumentException(message);
            }

            try
            {
                //フォルダ名を変更
                string oldName = this.mFileCategory.Name;
                this.mFileCategory.Name = newName;

                //所属するレイアウトの分類を変更
                IList<ProjectCategory> ancestors = Ancestors;
                // The number of ancestors gives this category's level: none means large, one means
                // middle and two means small. Layouts must match the levels above and the old name
                // at this level, ignoring case. A category with more than two ancestors changes no
                // layout.
                if (ancestors != null)
                {
                    foreach (ProjectLayout layout in finder.Layouts)
                    {
                        if (ancestors.Count == 0)
                        {
                            //大分類
                            bool contains = true;
                            contains = contains && (String.Compare(layout.CategoryLarge, oldName, StringComparison.OrdinalIgnoreCase) == 0);
                            if (contains)
                            {
                                // The middle and small values are read before the large value is
                                // set and written back after it, so they keep their values across
                                // the change.
                                string middle = layout.CategoryMiddle;
                                string small = layout.CategorySmall;
                                layout.CategoryLarge = newName;
                                layout.CategoryMiddle = middle;
                                layout.CategorySmall = small;
                            }
                        }
                        else if (ancestors.Count == 1)
                        {
                            //中分類
                            bool contains = true;
                            contains = contains && (String.Compare(layout.CategoryLarge, ancestors[0].Name, StringComparison.OrdinalIgnoreCase) == 0);
                            contains = contains && (String.Compare(layout.CategoryMiddle, oldName, StringComparison.OrdinalIgnoreCase) == 0);
                            if (contains)
                            {
                                string small = layout.CategorySmall;
                                layout.CategoryMiddle = newName;
                                layout.CategorySmall = small;
                            }
                        }
                        else if (ancestors.Count == 2)
                        {
                            //小分類
                            bool contains = true;
                            contains = contains && (String.Compare(layout.CategoryLarge, ancestors[0].Name, StringComparison.OrdinalIgnoreCase) == 0);
                            contains = contains && (String.Compare(layout.CategoryMiddle, ancestors[1].Name, StringComparison.OrdinalIgnoreCase) == 0);
                            contains = contains && (String.Compare(layout.CategorySmall, oldName, StringComparison.OrdinalIgnoreCase) == 0);
                            if (contains)
                            {
                                layout.CategorySmall = newName;
                            }
                        }
                    }

                    // The change flag is set only on this path, where Ancestors was not null.
                    IsChanged = true;
                }
            }
            catch
            {
                //エラー
                string message = String.Format(CultureInfo.InvariantCulture, ErrorMessage.NameChangeError, ObjectStrings.Category);
                // Any exception from the rename or the layout updates is replaced by a general
                // exception carrying the name-change message; the original exception is not
                // attached.
                throw new System.Exception(message);
            }
        }

        /// <summary>
        /// 指定したカテゴリをサブカテゴリに追加します。
        /// </summary>
        /// <param name="category">追加するカテゴリ</param>
        public void AddSubCategory(ProjectCategory category)
        {
            // No name or duplicate check is made here, unlike ChangeName, and the change flag is
            // raised on this node.
            this.mSubCategories.Add(category);
            IsChanged = true;
        }

        /// <summary>
        /// 指定したカテゴリのコピー名を設定します。
        /// </summary>
        /// <param name="category">コピー元のカテゴリ</param>
        public static void SetCopyName(ProjectCategory category, IList<ProjectCategory> siblings, ProjectItemFinder projectFinder)
        {
            //カテゴリ名の最大長を取得
            Encoding encoding = (projectFinder.PrinterInfo == null) ? null : projectFinder.PrinterInfo.Encoding;
            if (encoding == null)
            {
                encoding = Encoding.Default;
            }

            // Without input device info the name length has no limit (Int32.MaxValue). Otherwise
            // the limit comes from the device's maximum format-name length.
            int lengthMax = (projectFinder.InputDeviceInfo == null) ? Int32.MaxValue : projectFinder.InputDeviceInfo.FormatInfo.FormatNameLengthMax;

            // Each attempt trims the original name, not the previous attempt, so suffixes never
            // pile up. Example with lengthMax 8 and a single-byte encoding: "Foo" clashes, and
            // "(1)" takes 3 bytes, leaving 5, so the first try is "Foo(1)". If that also clashes,
            // the next try is "Foo(2)". A longer name such as "Category" would be cut to
            // "Categ(1)".
            string originalName = category.Name;
            int addValue = 1;
            // The loop ends once the name matches no sibling, so a name that is already unique is
            // left as it is.
            while (ProjectCategory.IsExistCategoryName(category.Name, siblings))
            {
                //文字列版
                string addString = addValue.ToString(CultureInfo.InvariantCulture);
                string suffix = "(" + addString + ")";

                int maxRestByteCount = lengthMax - encoding.GetByteCount(suffix);
                // Without printer info the base name is trimmed by the fallback encoding chosen above.
                string copyName = (projectFinder.PrinterInfo == null) ? TrimByteCount(originalName, maxRestByteCount, encoding) : projectFinder.PrinterInfo.TrimByte(originalName, maxRestByteCount, true);
                string newName = copyName + suffix;

                // SetFileName writes the file category name directly and does not run the checks
                // in Name or ChangeName.
                category.SetFileName(newName);
                addValue++;
            }
        }

        /// <summary>
        /// 指定したサブカテゴリを削除します。
        /// </summary>
        /// <param name="category">削除するカテゴリ</param>
        public void DeleteSubCategory(ProjectCategory category, bool saveProjectAndArchive)
        {
            //CSVの削除
            category.Remove();

            //情報を削除
            this.mSubCategories.Remove(category);
            // The list removal happens even if Remove did nothing; List.Remove simply returns
            // false when the category is not a child. The project is saved and archived through
            // the finder's project only when asked.
            IsChanged = true;

            //XMLファイルを再構築
            if (saveProjectAndArchive)
            {
                this.mProjectFinder.Project.SaveProjectAndArchive();
            }
        }

        /// <summary>
        /// CSVを削除します。
        /// </summary>
        public override void Remove()
        {
            //保存領域が決まっていないため何も処理しない
        }

        /// <summary>
        /// 保存時のファイル名を指定します。
        /// </summary>
        /// <param name="name">保存時のファイル名</param>
        public override void SetFileName(string name)
        {
            this.mFileCategory.Name = name;
        }

        /// <summary>
        /// カテゴリの一覧を上に移動します。
        /// </summary>
        /// <param name="movingCategories">移動するカテゴリの一覧</param>
        public void MoveUpSubCategories(IList<ProjectCategory> movingCategories)
        {
            // The loop works on a snapshot of the current order, so moves made during the loop do
            // not disturb the iteration. Nothing moves unless every category to move is a child.
            // Selected children move up one place, working from the top down, which keeps their
            // relative order: in [A,B,C,D], moving B and C gives [B,C,A,D]. If the topmost
            // selected child is already first, nothing moves; for example, moving A and C leaves
            // the list unchanged.
            List<ProjectCategory> orderCategories = new List<ProjectCategory>(this.mSubCategories);

            //カテゴリの一覧がすべて含まれているかを確認
            bool containsFlug = true;
            foreach (ProjectCategory current in movingCategories)
            {
                if (!orderCategories.Contains(current))
                {
                    containsFlug = false;
                    break;
                }
            }

            if (containsFlug)
            {
                //何かのインデックスを変更すると一緒に入れ替わるため
                foreach (ProjectCategory orderCategory in orderCategories)
                {
                    if (movingCategories.Contains(orderCategory))
                    {
                        int index = mSubCategories.IndexOf(orderCategory);
                        int newIndex = index - 1;
                        if (newIndex < 0)
                        {
                            //最上位に選択されているレイアウトがある(これ以上上には移動できないため終了)
                            break;
                        }
                        else
                        {
                            //移動
                            mSubCategories.RemoveAt(index);
                            mSubCategories.Insert(index - 1, orderCategory);
                            IsChanged = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// カテゴリの一覧を下に移動します。
        /// </summary>
        /// <param name="movingCategories">移動するカテゴリの一覧</param>
        public void MoveDownSubCategories(IList<ProjectCategory> movingCategories)
        {
            List<ProjectCategory> orderCategories = new List<ProjectCategory>(this.mSubCategories);

            //カテゴリの一覧がすべて含まれているかを確認
            bool containsFlug = true;
            foreach (ProjectCategory current in movingCategories)
            {
                if (!orderCategories.Contains(current))
                {
                    containsFlug = false;
                    break;
                }
            }

            if (containsFlug)
            {
                // This mirrors the upward move. The snapshot is reversed so that selected children
                // move down one place, working from the bottom up. In [A,B,C,D], moving B and C
                // gives [A,D,B,C]. If the lowest selected child is already last, as when moving C
                // and D, nothing moves.
                orderCategories.Reverse();
                //何かのインデックスを変更すると一緒に入れ替わるため
                foreach (ProjectCategory orderCategory in orderCategories)
                {
                    if (movingCategories.Contains(orderCategory))
                    {
                        int index = mSubCategories.IndexOf(orderCategory);
                        int newIndex = index + 1;
                        if (newIndex >= mSubCategories.Count)
                        {
                            //最下位に選択されているレイアウトがある(これ以下には移動できないため終了)
                            break;
                        }
                        else
                        {
                            //移動
                            mSubCategories.RemoveAt(index);
                            mSubCategories.Insert(index + 1, orderCategory);
                            IsChanged = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 指定したレイアウトがこのインスタンスに属するか調べます。
        /// </summary>
        /// <param name="layout">レイアウト</param>
        /// <returns>指定したレイアウトが属する場合はtrue</returns>
        public bool IsContainsLayout(ProjectLayout layout)
        {
            // Builds the same top-down path filter that Layouts uses and tests a single layout
            // against it.
            List<ProjectCategory> filter = new List<ProjectCategory>();
            IList<ProjectCategory> ancestors = Ancestors;    //親(祖・曾祖は省略) これにthisを加えたものでフィルター
            if (ancestors != null)
            {
                filter.AddRange(ancestors);
            }
            filter.Add(this);

            bool retVal = IsContainsLayout(layout, filter);
            return retVal;
        }

        private static bool IsContainsLayout(ProjectLayout layout, IList<ProjectCategory> categories)
        {
            // Starts true and checks only as many levels as the path has, so an empty path matches
            // every layout. For example, the path [A, B] matches a layout with large "a" and
            // middle "b", whatever its small category is.
            bool retVal = true;
            if (retVal && categories.Count > 0)
            {
                retVal = (String.Compare(categories[0].Name, layout.CategoryLarge, StringComparison.OrdinalIgnoreCase) == 0);
            }
            if (retVal && categories.Count > 1)
            {
                retVal = (String.Compare(categories[1].Name, layout.CategoryMiddle, StringComparison.OrdinalIgnoreCase) == 0);
            }
            if (retVal && categories.Count > 2)
            {
                retVal = (String.Compare(categories[2].Name, layout.CategorySmall, StringComparison.OrdinalIgnoreCase) == 0);
            }

            return retVal;
        }

        private static bool IsContainsPreset(PresetTable presetTable, DataRow presetTableDataRow, IList<ProjectCategory> categories)
        {
            // The same level-by-level match as for layouts, reading the category values from the
            // preset row through the preset table.
            bool retVal = true;
            if (retVal && categories.Count > 0)
            {
                retVal = (String.Compare(categories[0].Name, presetTable.GetCategoryLarge(presetTableDataRow), StringComparison.OrdinalIgnoreCase) == 0);
            }
            if (retVal && categories.Count > 1)
            {
                retVal = (String.Compare(categories[1].Name, presetTable.GetCategoryMidlle(presetTableDataRow), StringComparison.OrdinalIgnoreCase) == 0);
            }
            if (retVal && categories.Count > 2)
            {
                retVal = (String.Compare(categories[2].Name, presetTable.GetCategorySmall(presetTableDataRow), StringComparison.OrdinalIgnoreCase) == 0);
            }

            return retVal;
        }

        internal static string TrimByteCount(string value, int maxByteCount, Encoding encoding)
        {
            // Drops one character at a time from the end until the encoded size fits. For example,
            // "ABCDE" with a limit of 3 in a single-byte encoding gives "ABC". A negative limit
            // yields an empty string.
            string result = value;
            while (result.Length > 0 && encoding.GetByteCount(result) > maxByteCount)
            {
                result = result.Substring(0, result.Length - 1);
            }

            return result;
        }

        public static bool IsExistCategoryName(string name, IList<ProjectCategory> siblings)
        {
            // Compares each sibling's name ordinally, ignoring case. An empty sibling list gives
            // false.
            bool retVal = false;
            foreach (ProjectCategory sibling in siblings)
            {
                int compare = String.Compare(sibling.Name, name, StringComparison.OrdinalIgnoreCase);
                if (compare == 0)
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// プリンタを変更します。
        /// </summary>
        /// <param name="newDeviceInfo">新しい機種情報</param>
        /// <returns>メッセージ</returns>
        public override OperationMessageCollection ChangePrinter(DalleTro.PrinterInfos.DeviceInfo newDeviceInfo)
        {
            // Returns a new, empty message collection and changes nothing in the category for the
            // new device.
            OperationMessageCollection messages = new OperationMessageCollection();

            return messages;
        }

        /// <summary>
        /// プロジェクトファイルを設定します。
        /// </summary>
        /// <param name="projectFile">プロジェクトファイル</param>
        public void SetProjectFile(ProjectFile projectFile)
        {
            // Without a finder there is no depth limit. A negative limit leaves this category out
            // of the project file. Otherwise this category is added at the top, and its children
            // are written starting at depth 1.
            int categoryRecursiveCount;
            ProjectItemFinder finder = ProjectFinder;
            if (finder == null)
            {
                categoryRecursiveCount = Int32.MaxValue;
            }
            else
            {
                categoryRecursiveCount = finder.CategoryRecursiveCount;
            }

            // The saved list is cleared first, so it is rebuilt from mSubCategories rather than
            // appended to. This way adds, deletes and moves all reach the file.
            this.mFileCategory.SubCategories.Clear();
            if (categoryRecursiveCount >= 0)
            {
                foreach (ProjectCategory category in this.mSubCategories)
                {
                    category.SetProjectFile(this.mFileCategory, 1, categoryRecursiveCount);
                }

                projectFile.Categories.Add(this.mFileCategory);
            }
        }

        private void SetProjectFile(ProjectFileCategory parent, int recursiveCount, int recursiveCountMax)
        {
            this.mFileCategory.SubCategories.Clear();
            // A node deeper than the limit is left out, together with everything below it, though
            // its own saved list is still cleared. Example with a limit of 1: this top category
            // and its children at depth 1 are written, but grandchildren at depth 2 are not.
            // Children are added in mSubCategories order, so their order in the file follows the
            // moves.
            if (recursiveCount <= recursiveCountMax)
            {
                foreach (ProjectCategory category in this.mSubCategories)
                {
                    category.SetProjectFile(this.mFileCategory, recursiveCount + 1, recursiveCountMax);
                }

                parent.SubCategories.Add(this.mFileCategory);
            }
        }
    }
}
