/*
 * Lists a project's internal data entries in a details view with name and type columns. When no
 * folder is selected it shows the project's top-level internals, and otherwise it shows the
 * selected folder's sub-internals. Setting SelectedInternal, directly or by double-clicking a
 * folder entry, rebuilds the rows through UpdateListViewItem, and changing Project clears the
 * selected folder first. A column click replaces ListViewItemSorter with a comparer for that
 * column and refreshes the header sort glyphs, and a rebuild keeps whichever sorter is in place. A
 * right-click opens one of two assignable context menus, depending on whether any row is selected.
 */
using DalleTro.Projects;
using SylaRio.Properties;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using LorveVelEmu;

namespace SylaRio.ProjectViews
{
    /// <summary>
    /// Shows internal data file/folder within the project.
    /// </summary>
    public partial class InternalListView : ProjectListView
    {
        /// <summary>
        /// Both menus are optional; when the menu that matches the current selection state is null,
        /// a right-click shows nothing.
        /// </summary>
        private ContextMenuStrip mContextMenuStripInternal;
        private ContextMenuStrip mContextMenuStripNoSelection;
        /// <summary>
        /// The folder whose contents are listed; null means the project's top-level internals are
        /// listed.
        /// </summary>
        private ProjectInternal mSelectedInternal;

        /// <summary>
        /// Constructor
        /// </summary>
        public InternalListView()
        {
            InitializeComponent();
            mSelectedInternal = null;

            // Icon registered in the order of the enum.
            imageListInternal.Images.Add(Resources.InternalDataFile16);
            imageListInternal.Images.Add(Resources.InternalDataFolder16);
            imageListInternal.Images.Add(Resources.InternalDataFileImage16);
            imageListInternal.Images.Add(Resources.InternalDataFileMovie16);
            // Each image's position must equal its ItemImageIndex value, so a sixth icon appended
            // here would need the enum value 5.
            imageListInternal.Images.Add(Resources.InternalDataFileWeb16);

            DoubleBuffered = true;
        }

        /// <summary>
        /// The root object to show as element.
        /// </summary>
        public override object RootObject
        {
            get { return SelectedInternal; }
        }

        /// <summary>
        /// 選択中のフォルダ種別取得
        /// </summary>
        public override ProjectViewFolderTypes SelectedFolder
        {
            get { return ProjectViewFolderTypes.Internal; }
        }

        /// <summary>
        /// Set/Get project to show.
        /// </summary>
        public override DalleTro.Projects.Project Project
        {
            get
            {
                return base.Project;
            }

            set
            {
                // Clearing the folder before base.Project is assigned means anything the base
                // setter runs already sees no folder from the previous project. Reassigning the
                // same project keeps the current folder.
                if (Project != value)
                {
                    //Reset the displayed folder.
                    mSelectedInternal = null;
                }
                base.Project = value; // The setting up the property of base class.
            }
        }

        /// <summary>
        /// 項目選択時のコンテキストメニュー
        /// </summary>
        public ContextMenuStrip ContextMenuStripInternal
        {
            get { return mContextMenuStripInternal; }
            set { mContextMenuStripInternal = value; }
        }

        /// <summary>
        /// Context menu shown when nothing is selected
        /// </summary>
        public ContextMenuStrip ContextMenuStripNoSelection
        {
            get { return mContextMenuStripNoSelection; }
            set { mContextMenuStripNoSelection = value; }
        }

        /// <summary>
        /// An internal data folder currently selected.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ProjectInternal SelectedInternal
        {
            get { return mSelectedInternal; }
            set
            {
                // Assigning the folder that is already shown does nothing, so it does not force a
                // rebuild; any other value, including null for the top level, relists the rows.
                if (mSelectedInternal != value)
                {
                    mSelectedInternal = value;
                    UpdateListViewItem();
                }
            }
        }

        /// <summary>
        /// The method for mouse event catching operation
        /// </summary>
        /// <param name="e">Mouse event arguments</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip menu;

                SelectedListViewItemCollection items = SelectedItems;
                // The menu depends only on the selection, not on the row under the cursor: with
                // one or more rows selected the item menu opens, otherwise the no-selection menu
                // opens.
                if (items.Count > 0)
                {
                    menu = mContextMenuStripInternal;
                }
                else
                {
                    menu = mContextMenuStripNoSelection;
                }
                if (menu != null)
                {
                    // Open context menu on mouse position
                    menu.Show(this, e.Location);
                }
            }
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            InternalCompareTypes compareType;
            if (e.Column == columnHeaderName.Index)
            {
                compareType = InternalCompareTypes.Name;
            }
            else if (e.Column == columnHeaderType.Index)
            {
                compareType = InternalCompareTypes.TypeName;
            }
            else
            {
                compareType = InternalCompareTypes.None;
            }

            SortOrder sortOrder;
            ListViewInternalComparer comparer = ListViewItemSorter as ListViewInternalComparer;
            if (comparer != null)
            {
                // A comparer for a different column is discarded, so switching to another column
                // always starts in Ascending order.
                if (comparer.CompareType != compareType)
                {
                    comparer = null;
                }
            }
            if (comparer == null)
            {
                sortOrder = SortOrder.Ascending;
            }
            else
            {
                // Repeated clicks on one column alternate: Name ascending, then Name descending,
                // then ascending again. Any order other than Ascending, such as None, becomes
                // Ascending.
                switch (comparer.SortOrder)
                {
                    case SortOrder.Ascending:
                        sortOrder = SortOrder.Descending;
                        break;
                    default:
                        sortOrder = SortOrder.Ascending;
                        break;
                }
            }

            // A new comparer is assigned on every click; setting ListViewItemSorter makes the
            // ListView re-sort its rows, and the glyphs are then refreshed to match.
            this.ListViewItemSorter = new ListViewInternalComparer(compareType, sortOrder);
            UpdateSortGryph();

            base.OnColumnClick(e);
        }

        /// <summary>
        /// Draws a sort arrow only on the column that matches the comparer's CompareType. Every
        /// other column, and every column when no ListViewInternalComparer is set, gets
        /// SortOrder.None.
        /// </summary>
        private void UpdateSortGryph()
        {
            ListViewHelper helper = new ListViewHelper(this);
            ListViewInternalComparer comparer = ListViewItemSorter as ListViewInternalComparer;
            int n = Columns.Count;
            for (int i = 0; i < n; i++)
            {
                SortOrder sortOrder;
                if (comparer == null)
                {
                    sortOrder = SortOrder.None;
                }
                else
                {
                    ColumnHeader col = Columns[i];
                    if (col == columnHeaderName)
                    {
                        sortOrder = (comparer.CompareType == InternalCompareTypes.Name) ? comparer.SortOrder : SortOrder.None;
                    }
                    else if (col == columnHeaderType)
                    {
                        sortOrder = (comparer.CompareType == InternalCompareTypes.TypeName) ? comparer.SortOrder : SortOrder.None;
                    }
                    else
                    {
                        sortOrder = SortOrder.None;
                    }
                }
                helper.SetSortGryph(i, sortOrder);
            }
        }

        protected override void UpdateListViewItem()
        {
            Project project = Project;
            // Without a project all rows are dropped and the method returns before the try block,
            // so selection-change handling does not run in that case.
            if (project == null)
            {
                Items.Clear();
                return;
            }

            try
            {
                BeginUpdate();
                mSelectionChanging = true;

                // The sorter is detached during the rebuild so that rows stay where they are
                // placed, then reattached at the end, which re-sorts them.
                IComparer sorter;
                sorter = ListViewItemSorter;
                ListViewItemSorter = null;

                // Existing rows are indexed by the object in their Tag, so rows for objects that
                // are still present are reused instead of recreated. A reused row is removed from
                // the map so that it is matched at most once.
                Dictionary<ProjectInternal, ListViewItem> map = new Dictionary<ProjectInternal, ListViewItem>();
                foreach (ListViewItem item in Items)
                {
                    ProjectInternal s = item.Tag as ProjectInternal;
                    if (s != null)
                    {
                        map[s] = item;
                    }
                }

                IList<ProjectInternal> list;
                {
                    ProjectInternal folder = this.SelectedInternal;
                    if (folder == null)
                    {
                        list = project.Internals;
                    }
                    else
                    {
                        list = folder.SubInternals;
                    }
                }
                // listPos counts the entries placed so far and is the target index for each one.
                // For example, a folder with three sub-internals ends with listPos 3, which is
                // then passed to RemoveNodeFrom.
                int listPos = 0;
                if (list != null)
                {
                    foreach (ProjectInternal internalObj in list)
                    {
                        ListViewItem lvi;
                        if (map.ContainsKey(internalObj))
                        {
                            lvi = map[internalObj];
                            map.Remove(internalObj);
                        }
                        else
                        {
                            lvi = null;
                        }
                        lvi = FindCreateItemByKey(lvi, listPos, internalObj.Name, 0);

                        ListViewItem.ListViewSubItemCollection subitems = lvi.SubItems;
                        // Two subitems are needed, index 0 for the name and index 1 for the type,
                        // to match the two column headers.
                        while (subitems.Count < 2)
                        {
                            subitems.Add(new ListViewItem.ListViewSubItem());
                        }

                        subitems[0].Text = internalObj.Name;
                        subitems[1].Text = internalObj.TypeName;
                        // Non-file entries get the folder icon. For files, the image, movie and
                        // web checks are tried in that order and the first true one decides; a
                        // file that matches none gets the generic file icon.
                        if (internalObj.IsTypeFile)
                        {
                            if (internalObj.IsTypeFileImage)
                            {
                                lvi.ImageIndex = (int)ItemImageIndex.InternalDataFileImage;
                            }
                            else if (internalObj.IsTypeFileMovie)
                            {
                                lvi.ImageIndex = (int)ItemImageIndex.InternalDataFileMovie;
                            }
                            else if (internalObj.IsTypeFileWeb)
                            {
                                lvi.ImageIndex = (int)ItemImageIndex.InternalDataFileWeb;
                            }
                            else
                            {
                                lvi.ImageIndex = (int)ItemImageIndex.InternalDataFile;
                            }
                        }
                        else
                        {
                            lvi.ImageIndex = (int)ItemImageIndex.InternalDataFolder;
                        }
                        // The Tag links the row back to its object, which the reuse map relies on
                        // in the next rebuild and the double-click handler relies on.
                        lvi.Tag = internalObj;
                        listPos++;
                    }
                }
                RemoveNodeFrom(listPos);

                bool sorterCreated = false;
                // When no sorter was set, Name ascending becomes the default and its glyphs are
                // drawn. An existing sorter is reattached unchanged, without redrawing the glyphs.
                if (sorter == null)
                {
                    sorter = new ListViewInternalComparer(InternalCompareTypes.Name, SortOrder.Ascending);
                    sorterCreated = true;
                }
                ListViewItemSorter = sorter;
                if (sorterCreated)
                {
                    UpdateSortGryph();
                }
            }
            finally
            {
                // This runs even if the rebuild throws, so updating resumes, mSelectionChanging is
                // cleared and OnSelectionChanged is raised once per rebuild.
                EndUpdate();
                mSelectionChanging = false;
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Indexes into imageListInternal, in the order in which the constructor adds the icons.
        /// </summary>
        enum ItemImageIndex
        {
            InternalDataFile = 0,
            InternalDataFolder = 1,
            InternalDataFileImage = 2,
            InternalDataFileMovie = 3,
            InternalDataFileWeb = 4,
        }

        private void InternalListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = null;
            ListView lv = sender as ListView;
            if (0 < lv.SelectedItems.Count)
            {
                item = lv.SelectedItems[0];
            }
            if (item != null)
            {
                ProjectInternal s = item.Tag as ProjectInternal;
                if (s != null)
                {
                    // Only folder entries navigate: making one the SelectedInternal relists its
                    // sub-internals, while a double-click on a file changes nothing here.
                    if (s.IsTypeFolder)
                    {
                        this.SelectedInternal = s;
                    }
                }
            }
            // The view is refreshed after every double-click, whether or not a folder was opened,
            // but only when the parent is a ProjectWindow.
            ProjectWindow prjWin = this.Parent as ProjectWindow;
            if (prjWin != null)
            {
                prjWin.UpdateView();
            }
        }
    }
}
