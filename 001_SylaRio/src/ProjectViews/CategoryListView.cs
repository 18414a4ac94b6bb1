/*
 * Shows a project's categories as a details list with three columns: 1-based display order, name
 * and number of layouts. SelectedCategory works as the current folder. When it is null, the
 * project's top-level categories are listed; otherwise the subcategories of the selected one are
 * listed. Changing the selection rebuilds the rows through UpdateListViewItem, which reuses
 * existing rows by their tagged category and rewrites their text. Assigning a different project
 * resets the selection to the top level. A right click shows one of two assignable context menus,
 * depending on whether any row is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace SylaRio.ProjectViews
{
    /// <summary>
    /// <see cref="DalleTro.Projects.ProjectCategory"/> 一覧用のリストビューです。
    /// </summary>
    public partial class CategoryListView : ProjectListView
    {
        /// <summary>
        /// Current folder category, where null means the top level; read it through
        /// SelectedCategory, whose getter may replace it.
        /// </summary>
        private DalleTro.Projects.ProjectCategory mSelectedCategory;

        /// <summary>
        /// 新しい <see cref="CategoryListView"/> クラスのインスタンスを初期化します。
        /// </summary>
        public CategoryListView()
            : base()
        {
            InitializeComponent();
            mSelectedCategory = null;
            // Double buffering reduces flicker while rows are rewritten.
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// 表示しているフォルダの種類を取得します。
        /// </summary>
        public override ProjectViewFolderTypes SelectedFolder
        {
            get
            {
                // Fixed for this view whatever category is selected.
                return ProjectViewFolderTypes.Category;
            }
        }

        /// <summary>
        /// プロジェクトを取得および設定します。
        /// </summary>
        public override DalleTro.Projects.Project Project
        {
            get
            {
                return base.Project;
            }
            set
            {
                DalleTro.Projects.Project lastProject = Project;
                // The selection is cleared only when a different project is assigned, and before
                // the base setter runs, so a category of the old project does not stay selected;
                // reassigning the same project keeps it.
                if (lastProject != value)
                {
                    mSelectedCategory = null;
                }
                base.Project = value;
            }
        }

        private ContextMenuStrip mContextMenuStripCategory;

        /// <summary>
        /// カテゴリが選択された際表示するコンテキストメニューを取得および設定します。
        /// </summary>
        public ContextMenuStrip ContextMenuStripCategory
        {
            get
            {
                return mContextMenuStripCategory;
            }
            set
            {
                mContextMenuStripCategory = value;
            }
        }

        private ContextMenuStrip mContextMenuStripNoSelection;

        /// <summary>
        /// カテゴリが未選択の際表示するコンテキストメニューを取得および設定します。
        /// </summary>
        public ContextMenuStrip ContextMenuStripNoSelection
        {
            get
            {
                return mContextMenuStripNoSelection;
            }
            set
            {
                mContextMenuStripNoSelection = value;
            }
        }

        /// <summary>
        /// 選択されたカテゴリを取得および設定します。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DalleTro.Projects.ProjectCategory SelectedCategory
        {
            get
            {
                DalleTro.Projects.ProjectCategory selectedCategory = mSelectedCategory;
                DalleTro.Projects.Project project = Project;
                if (project != null && selectedCategory != null)
                {
                    // The selection is clamped against the project's CategoryRecursiveCount. When
                    // the selected category has at least that many ancestors, it is replaced by
                    // the ancestor at index count - 1, or by null when the count is 0. For
                    // example, with a count of 2 and three ancestors, ancestors[1] becomes the
                    // selection; with one ancestor it stays unchanged.
                    int categoryCount = project.CategoryRecursiveCount;

                    IList<DalleTro.Projects.ProjectCategory> ancestors = selectedCategory.Ancestors;
                    if (ancestors != null && ancestors.Count >= categoryCount)
                    {
                        if ((categoryCount - 1) < 0)
                        {
                            selectedCategory = null;
                        }
                        else
                        {
                            selectedCategory = ancestors[categoryCount - 1];
                        }
                    }
                }

                // The clamped value is stored back, so merely reading the property can change the
                // remembered selection without a refresh.
                mSelectedCategory = selectedCategory;
                return selectedCategory;
            }
            set
            {
                // Rows are rebuilt only when the value actually changes; assigning the same
                // category does nothing.
                if (mSelectedCategory != value)
                {
                    mSelectedCategory = value;
                    UpdateListViewItem();
                }
            }
        }

        /// <summary>
        /// マウス ボタンが離されたときの処理を行います。
        /// </summary>
        /// <param name="e">イベントの情報を格納する <see cref="MouseEventArgs"/></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Base handling runs first; the menu is then chosen by whether any row is selected,
            // and nothing is shown when that menu is null.
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip contextMenuStrip;
                ListView.SelectedListViewItemCollection selectedItems = this.SelectedItems;


                if (selectedItems.Count > 0)
                {
                    contextMenuStrip = mContextMenuStripCategory;
                }
                else
                {
                    contextMenuStrip = mContextMenuStripNoSelection;
                }

                if (contextMenuStrip != null)
                {
                    // e.Location is in this control's coordinates, so the menu opens at the
                    // pointer.
                    contextMenuStrip.Show(this, e.Location);
                }
            }
        }

        /// <summary>
        /// プロジェクトのカテゴリのリストビュー要素を更新します。
        /// </summary>
        protected override void UpdateListViewItem()
        {
            DalleTro.Projects.Project project = Project;
            // Without a project all rows are removed and the method returns before the try block,
            // so no selection-changed notification is raised.
            if (project == null)
            {
                Items.Clear();
                return;
            }

            try
            {
                // The flag stays set for the whole rebuild and BeginUpdate suspends painting; the
                // finally block undoes both and raises OnSelectionChanged once, even if the
                // rebuild throws.
                mSelectionChanging = true;
                BeginUpdate();

                IList<DalleTro.Projects.ProjectCategory> categories;
                Dictionary<DalleTro.Projects.ProjectCategory, ListViewItem> categoryItemMap = new Dictionary<DalleTro.Projects.ProjectCategory, ListViewItem>();
                // Existing rows are indexed by the category in their Tag so they can be reused
                // instead of recreated.
                foreach (ListViewItem item in this.Items)
                {
                    DalleTro.Projects.ProjectCategory category = item.Tag as DalleTro.Projects.ProjectCategory;
                    if (category != null)
                    {
                        categoryItemMap[category] = item;
                    }
                }

                // Reading SelectedCategory here applies its clamp before choosing which level to
                // list.
                DalleTro.Projects.ProjectCategory selectedCategory = SelectedCategory;
                if (selectedCategory == null)
                {
                    categories = project.Categories;
                }
                else
                {
                    categories = selectedCategory.SubCategories;
                }

                int index = 0;
                foreach (DalleTro.Projects.ProjectCategory category in categories)
                {
                    ListViewItem item;
                    if (categoryItemMap.ContainsKey(category))
                    {
                        item = categoryItemMap[category];
                        // Removing the entry means a category appearing twice in the list is
                        // passed null the second time instead of the same item.
                        categoryItemMap.Remove(category);
                    }
                    else
                    {
                        item = null;
                    }

                    // Passes the reused row or null, the target position and the category name as
                    // key; the returned row is the one filled in below.
                    item = FindCreateItemByKey(item, index, category.Name, 0);

                    ListViewItem.ListViewSubItemCollection subItems = item.SubItems;
                    // Pads to three subitems so indexes 0 to 2 exist for the three columns.
                    while (subItems.Count < 3)
                    {
                        subItems.Add(new ListViewItem.ListViewSubItem());
                    }

                    // Display order is 1-based: the first category shows 1.
                    int order = index + 1;
                    int count;

                    // Preset-table projects count the category's preset rows, others its layouts;
                    // a null list counts as 0.
                    if (project.IsPresetTableProject)
                    {
                        IList<DataRow> layoutIds = category.PresetRows;
                        if (layoutIds == null)
                        {
                            count = 0;
                        }
                        else
                        {
                            count = layoutIds.Count;
                        }
                    }
                    else
                    {
                        IList<DalleTro.Projects.ProjectLayout> layoutIds = category.Layouts;
                        if (layoutIds == null)
                        {
                            count = 0;
                        }
                        else
                        {
                            count = layoutIds.Count;
                        }
                    }

                    // Numbers are formatted with the invariant culture, independent of the user's
                    // locale.
                    subItems[0].Text = order.ToString(CultureInfo.InvariantCulture);
                    subItems[1].Text = category.Name;
                    subItems[2].Text = count.ToString(CultureInfo.InvariantCulture);
                    // The Tag links the row back to its category, which is how the next rebuild
                    // finds it for reuse.
                    item.Tag = category;

                    index++;
                }

                // index now equals the number of categories written, and that count is passed to
                // RemoveNodeFrom.
                RemoveNodeFrom(index);

            }
            finally
            {
                EndUpdate();
                mSelectionChanging = false;
                OnSelectionChanged();
            }
        }
    }
}
