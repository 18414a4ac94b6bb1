/*
 * Shows a list of ProFileBaseDataFile entries in a details-view ListView and reports selection
 * changes through one SelectionChanged event. Assigning ProFileBaseDataFiles or a different
 * SelectedProFile rebuilds the rows through UpdateListViewItem. That method reuses existing rows
 * matched by their Tag, moves them into list order with FindCreateItemByKey and trims leftovers
 * with RemoveNodeFrom. Per-item selection notifications are held back during a rebuild or while a
 * key or mouse button is down, and one SelectionChanged is raised afterwards. A right mouse
 * release opens one of two optional context menus, depending on whether any row is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using DalleTro.Transfer.ProFiles.BaseData;

namespace SylaRio.CustomComponent
{
    public class ProFileListVIew : ListView
    {

        /// <summary>
        /// Carries no data; handlers must inspect the control to learn what is selected.
        /// </summary>
        public event EventHandler SelectionChanged;

        private ContextMenuStrip mContextMenuStripSelectProFile;
        private ContextMenuStrip mContextMenuStripNoSelection;
        private ProFileBaseDataFile mSelectedProFile;
        private IList<ProFileBaseDataFile> mProFileBaseDataFiles;

        
        /// <summary>
        /// Set when the selection changes while a key or mouse button is down. OnKeyUp or OnMouseUp
        /// then raises SelectionChanged once and clears this flag.
        /// </summary>
        private bool mUserOperatingUnderSelectedChanging;
        /// <summary>
        /// True from a key or mouse press until its release; OnItemSelectionChanged checks it to
        /// decide whether to defer the event.
        /// </summary>
        private bool mUserOperating;
        /// <summary>
        /// True while UpdateListViewItem rebuilds rows, so the selections it sets do not each raise
        /// SelectionChanged.
        /// </summary>
        protected bool mSelectionChanging;

        private IContainer components;
        private ListView listView1;



        public ProFileListVIew()
        {
            InitializeComponent();
            mSelectedProFile = null;
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Menu shown on right mouse release when at least one row is selected; null shows nothing.
        /// </summary>
        public ContextMenuStrip ContextMenuStripSelectProFile
        {
            get
            {
                return mContextMenuStripSelectProFile;
            }
            set
            {
                mContextMenuStripSelectProFile = value;
            }
        }
        /// <summary>
        /// Menu shown on right mouse release when no row is selected; null shows nothing.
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

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList<ProFileBaseDataFile> ProFileBaseDataFiles
        {
            get
            {
                return mProFileBaseDataFiles;
            }
            set
            {
                // Any assignment, even of the same list, rebuilds the rows; null is treated as an
                // empty list, which removes every row.
                mProFileBaseDataFiles = value;
                UpdateListViewItem();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ProFileBaseDataFile SelectedProFile
        {
            get
            {
                return mSelectedProFile;
            }
            set
            {
                // Only a different value triggers a rebuild; the rebuild selects the row whose Tag
                // matches this value and deselects all others, so null clears the selection.
                if (mSelectedProFile != value)
                {
                    mSelectedProFile = value;
                    UpdateListViewItem();
                }
            }
        }

        /// <summary>
        /// Returns existingItem moved to index and retitled, or a new item placed there when
        /// existingItem is null; a negative index appends a new item or leaves an existing one
        /// where it is. Example: an existing item at index 3 with index 1 is removed and reinserted
        /// at 1, shifting former items 1 and 2 to 2 and 3. imageIndex applies only to new items.
        /// </summary>
        protected ListViewItem FindCreateItemByKey(ListViewItem existingItem, int index, string text, int imageIndex)
        {
            ListViewItem result;
            ListView.ListViewItemCollection items = this.Items;
            if (existingItem == null)
            {
                if (index < 0)
                {
                    result = items.Add(text, imageIndex);
                }
                else
                {
                    result = items.Insert(index, text, imageIndex);
                }
            }
            else
            {
                result = existingItem;
                if ((index >= 0) && (index != result.Index))
                {
                    ListViewItem itemFromIndex;
                    if (index < items.Count)
                    {
                        itemFromIndex = items[index];
                    }
                    else
                    {
                        itemFromIndex = null;
                    }
                    if (itemFromIndex != result)
                    {
                        items.RemoveAt(result.Index);
                        items.Insert(index, result);
                    }
                }
                result.Text = text;
            }
            return result;
        }
        /// <summary>
        /// Removes every item at or after indexFrom, walking from the end so the remaining indices
        /// stay valid; an indexFrom at or past Count removes nothing.
        /// </summary>
        protected void RemoveNodeFrom(int indexFrom)
        {
            ListView.ListViewItemCollection items = this.Items;
            for (int i = (items.Count - 1); i >= indexFrom; i--)
            {
                items.RemoveAt(i);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            mUserOperating = true;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // A selection change during this press was deferred; report it once now.
            if (mUserOperatingUnderSelectedChanging)
            {
                OnSelectionChanged();
                mUserOperatingUnderSelectedChanging = false;
            }
            mUserOperating = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mUserOperating = true;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (mUserOperatingUnderSelectedChanging)
            {
                OnSelectionChanged();
                mUserOperatingUnderSelectedChanging = false;
            }
            mUserOperating = false;
            // The menu is picked after the deferred event has fired, so handlers have already seen
            // the new selection; it opens at the cursor.
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip contextMenuStrip;
                ListView.SelectedListViewItemCollection selectedItems = this.SelectedItems;
                if (selectedItems.Count > 0)
                {
                    contextMenuStrip = mContextMenuStripSelectProFile;
                }
                else
                {
                    contextMenuStrip = mContextMenuStripNoSelection;
                }
                if(contextMenuStrip != null)
                {
                    contextMenuStrip.Show(this, e.Location); 
                }
            }
        }

        /// <summary>
        /// ListView raises this once per item whose state changes, so moving a selection usually
        /// yields a deselect and a select; routing both through the flags turns them into one
        /// SelectionChanged.
        /// </summary>
        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            base.OnItemSelectionChanged(e);
            if (mUserOperating)
            {
                mUserOperatingUnderSelectedChanging = true;
            }
            else
            {
                if (!mSelectionChanging)
                {
                    OnSelectionChanged();
                }
            }
        }

        protected virtual void OnSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Reconciles rows with ProFileBaseDataFiles in place, so a file that stays in the list
        /// keeps its ListViewItem. Each entry is put at its list index in turn, pushing unmatched
        /// old rows past the last used index, where RemoveNodeFrom deletes them. Example: rows A,
        /// B, C and list C, A: C moves to 0, A is then already at 1, and B at 2 is removed.
        /// </summary>
        protected virtual void UpdateListViewItem()
        {
            try
            {
                mSelectionChanging = true;
                BeginUpdate();
                IList<ProFileBaseDataFile> proFileBaseDataFiles;

                Dictionary<ProFileBaseDataFile, ListViewItem> waityForDelete = new Dictionary<ProFileBaseDataFile, ListViewItem>();

                foreach (ListViewItem lvitemTemp in Items)
                {
                    ProFileBaseDataFile proFileTemp = lvitemTemp.Tag as ProFileBaseDataFile;
                    if (proFileTemp != null)
                    {
                        // Rows whose Tag is not a ProFileBaseDataFile are never matched and end up
                        // removed; if two rows share a Tag, only the later one can be reused.
                        waityForDelete[proFileTemp] = lvitemTemp;
                    }
                }

                ProFileBaseDataFile selectedProFile = this.SelectedProFile;
                proFileBaseDataFiles = ProFileBaseDataFiles ?? new List<ProFileBaseDataFile>();
                ListViewItem existingItem;
                int itemIndex = 0;
                foreach (ProFileBaseDataFile proFileTemp in proFileBaseDataFiles)
                {
                    if (waityForDelete.ContainsKey(proFileTemp))
                    {
                        existingItem = waityForDelete[proFileTemp];
                        // Removing the key means a file listed twice gets a fresh row for its
                        // second occurrence.
                        waityForDelete.Remove(proFileTemp);
                    }
                    else
                    {
                        existingItem = null;
                    }
                    existingItem = FindCreateItemByKey(existingItem, itemIndex, proFileTemp.ProFileName, 0);
                    existingItem.Tag = proFileTemp;
                    // Set while mSelectionChanging is true, so these changes raise no event of
                    // their own.
                    existingItem.Selected = (proFileTemp == selectedProFile);
                    itemIndex++;
                }
                RemoveNodeFrom(itemIndex);

            }
            finally
            {
                // Runs even if the rebuild throws, so drawing resumes, suppression ends and
                // SelectionChanged is raised once per rebuild.
                EndUpdate();
                mSelectionChanging = false;
                OnSelectionChanged();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Details view with full-row selection; HideSelection false keeps selected rows
        /// highlighted when focus leaves.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(121, 97);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            // 
            // ProFileListVIew
            // 
            this.FullRowSelect = true;
            this.HideSelection = false;
            this.View = System.Windows.Forms.View.Details;
            this.ResumeLayout(false);
        }
    }

}
