/*
 * Lets the user edit the items of a LayoutConditionTableAction in a grid of four combo-box
 * columns, with one row per item and blank rows where new items can be added. The constructor
 * fixes the number of rows, and LoadConditionTableAction fills the grid from the action's items.
 * When a cell starts editing, CellBeginEdit rebuilds that cell's list of choices. When the cell is
 * validated, the chosen text is converted back through the property's TypeConverter, written
 * straight into the item, and the row is redrawn from the item. Insert, Delete and OK act on the
 * action object itself, and OK hands it to the Save delegate. The mDataLoading flag is shared by
 * all of these paths; while it is set, the grid events the code itself triggers are ignored.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Globalization;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.Help;
using DalleTro.Files;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
    public partial class ConditionTableActionWindow : Form
    {
        #region Attributions
        /// <summary>
        /// Delegates
        /// </summary>
        public delegate bool SaveDelegate(LayoutConditionTableAction conditionTableAction);

        /// <summary>
        /// Events
        /// </summary>
        public SaveDelegate Save;

        /// <summary>
        /// Number of grid rows, set once in the constructor and never changed, so Insert and Delete
        /// change the items but not how many rows are shown.
        /// </summary>
        readonly int RowCount;

        /// <summary>
        /// The action being edited. Each validated cell, insert or delete changes this object at
        /// once, not only when OK is pressed.
        /// </summary>
        private LayoutConditionTableAction mConditionTableAction;

        private LayoutItemFinder mLayoutFinder;

        /// <summary>
        /// True while the code is filling or selecting grid cells. CellBeginEdit, CellValidating
        /// and UpdateRowOperationButtons return early while it is set. The loading methods save and
        /// restore it, so a nested call does not clear it for its caller.
        /// </summary>
        private bool mDataLoading = false;

        private ConditionTableActionWindow mConditionTableActionWindow;

        #endregion

        #region Constructors
        /// <summary>
        /// Either argument may be null. A null action leaves the grid with no rows, and a null
        /// finder counts as zero user items and groups.
        /// </summary>
        public ConditionTableActionWindow(LayoutConditionTableAction layoutConditionTableAction, LayoutItemFinder layoutFinder)
        {
            InitializeComponent();

            // The designer size becomes the smallest size the user can shrink the dialog to.
            MinimumSize = Size;

            mConditionTableAction = layoutConditionTableAction;

            mLayoutFinder = layoutFinder;

            // Counts the existing items and the possible objects, because the grid must fit
            // whichever of the two is larger.
            int tableConditionItems = 0;
            if (mConditionTableAction != null)
            {
                tableConditionItems = mConditionTableAction.Items.Count;
            }
            int layoutFinderItems = 0;
            if (mLayoutFinder != null)
            {
                layoutFinderItems = mLayoutFinder.UserItems.Count;
                layoutFinderItems += mLayoutFinder.Groups.Count;
            }
            // Example: 3 items, 5 user items and 2 groups give 7 rows, so up to 4 new items can be
            // added in the blank rows.
            RowCount = Math.Max(tableConditionItems, layoutFinderItems);

            // Runs last because filling the grid reads RowCount and both fields set above.
            LoadConditionTableAction();
        }
        #endregion

        #region Method

        /// <summary>
        /// Generate Condition Table Action
        /// </summary>
        protected void LoadConditionTableAction()
        {
            // The flag covers the whole fill, so the CellBeginEdit and CellValidating handlers
            // ignore the cell changes made while filling.
            try
            {
                mDataLoading = true;
                InitializeDataGridView();
                UpdateDataGridViewConditionTableActionData();
            }
            finally
            {
                mDataLoading = false;
            }

            // Runs only after the flag is cleared, because it returns at once while mDataLoading
            // is true.
            UpdateRowOperationButtons();
        }

        private void InitializeDataGridView()
        {
            // Saves the caller's flag value and puts it back in finally, so calling this from
            // inside another loading method keeps that method's flag set.
            bool tmpDataLoading = mDataLoading;
            try
            {
                mDataLoading = true;

                // Shows the localized grid title in the header cell at the top left.
                dataGridViewConditionTable.TopLeftHeaderCell.Value = Strings.GridRowHeaderTitle;

                // Fills the Object column's own list before any rows exist.
                SetComboBoxFieldItems();
            }
            finally
            {
                mDataLoading = tmpDataLoading;
            }
        }

        /// <summary>
        /// Fills the Object column's list with every user item name, followed by every group name
        /// when group output is available. This is the column-wide list; each cell's list is
        /// rebuilt separately later.
        /// </summary>
        private void SetComboBoxFieldItems()
        {
            // Both the action and the finder are needed; if either is null the list stays empty.
            if (mConditionTableAction == null)
                return;
            if (mLayoutFinder == null)
                return;

            DataGridViewComboBoxCell.ObjectCollection colActionItem = dataGridViewComboBoxColumnObject.Items;

            // Every value of the setting takes the single default branch.
            switch (Settings.Default.AllowToReferPrinterNo)
            {
                default:
                    {
                        IList<LayoutItem> userLayoutItems = mLayoutFinder.UserItems;
                        foreach (LayoutItem layoutElem in userLayoutItems)
                        {
                            colActionItem.Add(layoutElem.Name);
                        }

                        // If the finder has no settings or no input device info, group output is
                        // treated as unavailable and no group names are added.
                        bool isAvailableGroupOutput = false;
                        if (mLayoutFinder.Settings != null && mLayoutFinder.Settings.InputDeviceInfo != null)
                        {
                            isAvailableGroupOutput = mLayoutFinder.Settings.InputDeviceInfo.FormatInfo.IsAvailableGroupOutput;
                        }
                        if (isAvailableGroupOutput)
                        {
                            foreach (LayoutGroup group in mLayoutFinder.Groups)
                            {
                                colActionItem.Add(group.Name);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// DataView
        /// </summary>
        protected void UpdateDataGridViewConditionTableActionData()
        {
            // Resizes the grid and redraws every row from the action. A null action leaves zero
            // rows.
            bool tmpDataLoading = mDataLoading;
            try
            {
                mDataLoading = true;

                if (mConditionTableAction == null)
                {
                    dataGridViewConditionTable.RowCount = 0;

                    return;
                }

                // Rows past the end of Items get no item from GetConditionTableActionItem, so they
                // are shown blank and act as slots for new items.
                dataGridViewConditionTable.RowCount = RowCount;

                for (int rowIndx = 0; rowIndx < RowCount; rowIndx++)
                {
                    UpdateDataGridViewConditionTableActionData(rowIndx);
                }
            }
            finally
            {
                mDataLoading = tmpDataLoading;
            }
        }

        /// <summary>
        /// DataView
        /// </summary>
        protected void UpdateDataGridViewConditionTableActionData(int rowIndx)
        {
            // Redraws one row from its item. A missing or unavailable item blanks all four cells
            // and skips the list rebuild below.
            bool tmpDataLoading = mDataLoading;
            try
            {
                mDataLoading = true;

                DataGridViewRow rowData = dataGridViewConditionTable.Rows[rowIndx];
                // Row headers are numbered from 1 in invariant culture, e.g. row index 0 is shown
                // as "1".
                rowData.HeaderCell.Value = (rowIndx + 1).ToString("D", CultureInfo.InvariantCulture);

                LayoutConditionTableActionItem conditionTableActionItem = GetConditionTableActionItem(rowIndx);
                if (conditionTableActionItem != null)
                {
                    // An item marked unavailable is shown the same way as a row with no item.
                    if (conditionTableActionItem.IsAvailable == false)
                    {
                        conditionTableActionItem = null;
                    }
                }

                if (conditionTableActionItem == null)
                {
                    foreach (DataGridViewColumn column in dataGridViewConditionTable.Columns)
                    {
                        rowData.Cells[column.Index].Value = null;
                    }
                    return;
                }
                // Rebuilds the four per-cell lists before setting the values, so each value
                // written below can be matched in its own cell's list.
                InitializeDataGridView(rowIndx);

                // The Object cell holds the raw item or group name. The other three cells hold
                // enum values converted to display text.
                string cellValue = conditionTableActionItem.ActionItemName;
                rowData.Cells[dataGridViewComboBoxColumnObject.Index].Value = cellValue;

                setDataGridViewRowActionType(conditionTableActionItem, rowData);
                setDataGridViewRowActionFixOrReferenceTypes(conditionTableActionItem, rowData);
                setDataGridViewRowActionIsPrintable(conditionTableActionItem, rowData);
            }
            finally
            {
                mDataLoading = tmpDataLoading;
            }
        }

        /// <summary>
        /// Looks up the ActionType property descriptor on the item and uses its TypeConverter, with
        /// a context whose instance is the whole action, to turn the enum into text for the current
        /// UI culture. If the property is not found, the cell keeps its old value.
        /// </summary>
        private void setDataGridViewRowActionType(LayoutConditionTableActionItem conditionTableActionItem, DataGridViewRow dataGridViewRow)
        {
            TypeConverter converter = null;
            TypeDescriptorContext context = null;
            PropertyDescriptor property = TypeDescriptorUtility.GetProperty(conditionTableActionItem, "ActionType", false);
            if (property != null)
            {
                converter = property.Converter;
                context = new TypeDescriptorContext(this.Site, mConditionTableAction, property);
            }
            if ((converter != null) && (context != null))
            {
                dataGridViewRow.Cells[dataGridViewComboBoxColumnAction.Index].Value = converter.ConvertTo(context, CultureInfo.CurrentUICulture, conditionTableActionItem.ActionType, typeof(string));
            }
        }

        /// <summary>
        /// Does the same as setDataGridViewRowActionType, but for ActionFixOrReferenceTypes in the
        /// Type column.
        /// </summary>
        private void setDataGridViewRowActionFixOrReferenceTypes(LayoutConditionTableActionItem conditionTableActionItem, DataGridViewRow dataGridViewRow)
        {
            TypeConverter converter = null;
            TypeDescriptorContext context = null;
            PropertyDescriptor property = TypeDescriptorUtility.GetProperty(conditionTableActionItem, "ActionFixOrReferenceTypes", false);
            if (property != null)
            {
                converter = property.Converter;
                context = new TypeDescriptorContext(this.Site, mConditionTableAction, property);
            }
            if ((converter != null) && (context != null))
            {
                dataGridViewRow.Cells[DataGridViewComboBoxColumnType.Index].Value = converter.ConvertTo(context, CultureInfo.CurrentUICulture, conditionTableActionItem.ActionFixOrReferenceTypes, typeof(string));
            }
        }

        /// <summary>
        /// Does the same as setDataGridViewRowActionType, but for ActionIsPrintable in the Value
        /// column.
        /// </summary>
        private void setDataGridViewRowActionIsPrintable(LayoutConditionTableActionItem conditionTableActionItem, DataGridViewRow dataGridViewRow)
        {
            TypeConverter converter = null;
            TypeDescriptorContext context = null;
            PropertyDescriptor property = TypeDescriptorUtility.GetProperty(conditionTableActionItem, "ActionIsPrintable", false);
            if (property != null)
            {
                converter = property.Converter;
                context = new TypeDescriptorContext(this.Site, mConditionTableAction, property);
            }
            if ((converter != null) && (context != null))
            {
                dataGridViewRow.Cells[DataGridViewComboBoxColumnValue.Index].Value = converter.ConvertTo(context, CultureInfo.CurrentUICulture, conditionTableActionItem.ActionIsPrintable, typeof(string));
            }
        }

        /// <summary>
        /// Returns null, never throwing, for a null action, null Items, a negative index or an
        /// index past the end. For example, -1 or Items.Count both give null, so callers can probe
        /// a row above or below freely.
        /// </summary>
        private LayoutConditionTableActionItem GetConditionTableActionItem(int index)
        {
            IList<LayoutConditionTableActionItem> conditionTableActionItems = mConditionTableAction == null ? null : mConditionTableAction.Items;
            return conditionTableActionItems == null ? null : (index >= 0 && index < conditionTableActionItems.Count ? conditionTableActionItems[index] : null);
        }
        #endregion


        #region EventHandler
        /// <summary>
        /// Removes this handler from mConditionTableActionWindow and drops the reference. Any
        /// exception is shown in a message box.
        /// </summary>
        private void ConditionTableActionWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                mConditionTableActionWindow.FormClosed -= ConditionTableActionWindow_FormClosed;
                mConditionTableActionWindow = null;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// KeyPreview is set in the designer, so the form sees Escape before the focused grid or
        /// button does. Setting DialogResult closes the modal dialog with Cancel.
        /// </summary>
        private void ConditionTableActionWindow_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Escape)
                {
                    DialogResult = DialogResult.Cancel;
                    e.Handled = true;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The designer gives this button DialogResult OK. The handler decides what Save receives
        /// and whether the result is reset.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (mConditionTableAction != null)
                {
                    // Removes unavailable items first, so neither Save nor the caller sees the
                    // blank or invalid entries left by editing.
                    mConditionTableAction.RemoveAllUnavailableItems();
                }
                if (Save == null)
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    // With a null action, Save is not called and the result stays true.
                    bool result = true;
                    if (mConditionTableAction != null)
                    {
                        result = Save(mConditionTableAction);
                    }
                    if (result)
                    {
                        this.DialogResult = DialogResult.OK;
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Setting None keeps the modal dialog open after an error, instead of closing with
                // the OK result set by the button.
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Decides whether a cell may be edited and fills its choice list just before the drop-down
        /// opens.
        /// </summary>
        private void dataGridViewConditionTable_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (mDataLoading)
            {
                return;
            }

            try
            {
                LayoutConditionTableActionItem selectedConditionTable = this.GetConditionTableActionItem(e.RowIndex);
                if (selectedConditionTable != null)
                {
                    string actionItemName = selectedConditionTable.ActionItemName;
                }

                // Cells in a row selected as a whole, as Insert and Delete leave it, cannot be
                // edited until the selection moves.
                if (dataGridViewConditionTable.Rows[e.RowIndex].Selected == true)
                {
                    e.Cancel = true;
                    return;
                }

                // A row with no item may be started only in the Object column, and only when it is
                // the first row or the row above holds an available item. Items are therefore
                // appended in order without gaps. Example: with 2 items, row index 2 may be
                // started and row index 3 may not.
                LayoutConditionTableActionItem conditionTableActionItem = GetConditionTableActionItem(e.RowIndex);
                if (conditionTableActionItem == null)
                {
                    if ((e.RowIndex - 1 >= 0 && GetConditionTableActionItem(e.RowIndex - 1) != null && GetConditionTableActionItem(e.RowIndex - 1).IsAvailable == true) ||
                        (e.RowIndex - 1 < 0))
                    {

                        if (e.ColumnIndex != dataGridViewComboBoxColumnObject.Index)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            setComboBoxLayoutItemObjectList(e.RowIndex, e.ColumnIndex);
                        }
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    // For an existing item, only the edited cell's list is rebuilt, because the
                    // other rows' choices may have changed since the row was drawn.
                    if (e.ColumnIndex == dataGridViewComboBoxColumnObject.Index)
                    {
                        setComboBoxLayoutItemObjectList(e.RowIndex, e.ColumnIndex);
                    }
                    else
                    if (e.ColumnIndex == dataGridViewComboBoxColumnAction.Index)
                    {
                        setComboBoxActionTypes(e.RowIndex, e.ColumnIndex);
                    }
                    else
                    if (e.ColumnIndex == DataGridViewComboBoxColumnType.Index)
                    {
                        setComboBoxFixOrReferenceType(e.RowIndex, e.ColumnIndex);
                    }
                    else
                    if (e.ColumnIndex == DataGridViewComboBoxColumnValue.Index)
                    {
                        setComboBoxValueTypes(e.RowIndex, e.ColumnIndex);
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills one Object cell with the names not yet used by other rows. A user item is left out
        /// if another row names it, or if it is among the LayoutItems of a group named in another
        /// row. A group is left out if another row names it or a group it is a sub-group of, or if
        /// any of its AllLayoutItems is named in another row. The edited row is excluded from the
        /// scan, so its own current value stays selectable.
        /// </summary>
        private void setComboBoxLayoutItemObjectList(int selectedRowIndex, int selectedColumnIndex)
        {
            DataGridViewCell cell = dataGridViewConditionTable[selectedColumnIndex, selectedRowIndex];
            DataGridViewComboBoxCell comboBoxCell = cell as DataGridViewComboBoxCell;
            DataGridViewComboBoxCell.ObjectCollection colActionItem = comboBoxCell.Items;
            colActionItem.Clear();

            // The column index is passed through but does not affect either list.
            IList<LayoutItem> selectedLayoutItemList = getSelectedLayoutItemsList(selectedRowIndex, selectedColumnIndex);
            IList<LayoutGroup> selectedLayoutGroupList = getSelectedLayoutGroupList(selectedRowIndex, selectedColumnIndex);

            IList<LayoutItem> userLayoutItems = new List<LayoutItem>(mLayoutFinder.UserItems);
            foreach (LayoutItem item in userLayoutItems)
            {
                bool alreadySelected = false;
                if (selectedLayoutItemList.Contains(item) == false)
                {
                    foreach (LayoutGroup selectedLayoutGroup in selectedLayoutGroupList)
                    {
                        if (selectedLayoutGroup.LayoutItems.Contains(item) == true)
                        {
                            alreadySelected = true;
                            break;
                        }
                    }
                    if (alreadySelected == false)
                    {
                        colActionItem.Add(item.Name);
                    }
                }
            }

            // Groups are offered only under the same group-output condition as in
            // SetComboBoxFieldItems.
            bool isAvailableGroupOutput = false;
            if (mLayoutFinder.Settings != null && mLayoutFinder.Settings.InputDeviceInfo != null)
            {
                isAvailableGroupOutput = mLayoutFinder.Settings.InputDeviceInfo.FormatInfo.IsAvailableGroupOutput;
            }
            if (isAvailableGroupOutput)
            {
                foreach (LayoutGroup group in mLayoutFinder.Groups)
                {
                    if (selectedLayoutGroupList.Contains(group) == false)
                    {
                        bool alreadySelected = false;
                        foreach (LayoutItem selectedLayoutItem in selectedLayoutItemList)
                        {
                            if (group.AllLayoutItems.Contains(selectedLayoutItem) == true)
                            {
                                alreadySelected = true;
                            }
                        }
                        if (alreadySelected == false)
                        {
                            colActionItem.Add(group.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the distinct layout items named by every grid row except the given one. The
        /// name is read from Items at the same index; rows past the end of Items count as empty.
        /// Names that the finder does not resolve to an item, such as group names, are skipped.
        /// </summary>
        private IList<LayoutItem> getSelectedLayoutItemsList(int selectedRowIndex, int selectedColumnIndex)
        {
            IList<LayoutItem> selectedLayoutItemList = new List<LayoutItem>();
            if (mConditionTableAction == null)
            {
                return selectedLayoutItemList;
            }
            for (int rowIndex = 0; rowIndex < dataGridViewConditionTable.RowCount; rowIndex++)
            {
                if (rowIndex != selectedRowIndex)
                {
                    string actionItemName = string.Empty;
                    if (mConditionTableAction.Items.Count > rowIndex)
                    {
                        actionItemName = mConditionTableAction.Items[rowIndex].ActionItemName;
                    }
                    if (string.IsNullOrEmpty(actionItemName) == false)
                    {
                        LayoutItem layoutItem = mLayoutFinder.GetLayoutItem(actionItemName);
                        if (layoutItem != null)
                        {
                            if (selectedLayoutItemList.Contains(layoutItem) == false)
                            {
                                selectedLayoutItemList.Add(layoutItem);
                            }
                        }
                    }
                }
            }
            return selectedLayoutItemList;
        }

        /// <summary>
        /// Collects the distinct groups named by every row except the given one, plus every group
        /// in each one's AllSubGroup. A group nested inside a named group therefore also counts as
        /// used. Example: if row 0 names group G, which has sub-group H, then neither G nor H is
        /// offered in row 1.
        /// </summary>
        private IList<LayoutGroup> getSelectedLayoutGroupList(int selectedRowIndex, int selectedColumnIndex)
        {
            IList<LayoutGroup> selectedLayoutGroupList = new List<LayoutGroup>();
            if (mConditionTableAction == null)
            {
                return selectedLayoutGroupList;
            }
            for (int rowIndex = 0; rowIndex < dataGridViewConditionTable.RowCount; rowIndex++)
            {
                if (rowIndex != selectedRowIndex)
                {
                    string actionItemName = string.Empty;
                    if (mConditionTableAction.Items.Count > rowIndex)
                    {
                        actionItemName = mConditionTableAction.Items[rowIndex].ActionItemName;
                    }
                    if (string.IsNullOrEmpty(actionItemName) == false)
                    {
                        LayoutGroup group = mLayoutFinder.GetLayoutGroup(actionItemName);
                        if (group != null)
                        {
                            if (selectedLayoutGroupList.Contains(group) == false)
                            {
                                selectedLayoutGroupList.Add(group);

                                foreach (LayoutGroup subGrp in group.AllSubGroup)
                                {
                                    if (selectedLayoutGroupList.Contains(subGrp) == false)
                                    {
                                        selectedLayoutGroupList.Add(subGrp);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return selectedLayoutGroupList;
        }

        /// <summary>
        /// Clears the Action cell's list and offers one choice, the text for Item. The row must
        /// hold an item, because Items is indexed directly. Both callers check this first.
        /// </summary>
        private void setComboBoxActionTypes(int selectedRowIndex, int selectedColumnIndex)
        {
            DataGridViewCell cell = dataGridViewConditionTable[selectedColumnIndex, selectedRowIndex];
            DataGridViewComboBoxCell comboBoxCell = cell as DataGridViewComboBoxCell;
            DataGridViewComboBoxCell.ObjectCollection colActionTypes = comboBoxCell.Items;
            colActionTypes.Clear();

            if (mConditionTableAction == null)
                return;

            TypeConverter converter = null;
            TypeDescriptorContext context = null;
            PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mConditionTableAction.Items[selectedRowIndex], "ActionType", false);
            if (property != null)
            {
                converter = property.Converter;
                context = new TypeDescriptorContext(this.Site, mConditionTableAction, property);
            }
            if ((converter != null) && (context != null))
            {
                // Item
                colActionTypes.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableActionTypes.Item, typeof(string)));
            }
        }

        /// <summary>
        /// Clears the Type cell's list and offers one choice, the text for Reference. The row must
        /// hold an item.
        /// </summary>
        private void setComboBoxFixOrReferenceType(int selectedRowIndex, int selectedColumnIndex)
        {
            DataGridViewCell cell = dataGridViewConditionTable[selectedColumnIndex, selectedRowIndex];
            DataGridViewComboBoxCell comboBoxCell = cell as DataGridViewComboBoxCell;
            DataGridViewComboBoxCell.ObjectCollection colTypes = comboBoxCell.Items;
            colTypes.Clear();

            if (mConditionTableAction == null)
                return;

            TypeConverter converter = null;
            TypeDescriptorContext context = null;
            PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mConditionTableAction.Items[selectedRowIndex], "ActionFixOrReferenceTypes", false);
            if (property != null)
            {
                converter = property.Converter;
                context = new TypeDescriptorContext(this.Site, mConditionTableAction, property);
            }
            if ((converter != null) && (context != null))
            {
                // Reference
                colTypes.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableActionFixOrReferenceTypes.Reference, typeof(string)));
            }
        }

        /// <summary>
        /// Offers three choices in this order: Print, DoNotPrint and UsePropertyIsPrint. The row
        /// must hold an item.
        /// </summary>
        private void setComboBoxValueTypes(int selectedRowIndex, int selectedColumnIndex)
        {
            DataGridViewCell cell = dataGridViewConditionTable[selectedColumnIndex, selectedRowIndex];
            DataGridViewComboBoxCell comboBoxCell = cell as DataGridViewComboBoxCell;
            DataGridViewComboBoxCell.ObjectCollection colValueTypes = comboBoxCell.Items;
            colValueTypes.Clear();

            if (mConditionTableAction == null)
                return;

            TypeConverter converter = null;
            TypeDescriptorContext context = null;
            PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mConditionTableAction.Items[selectedRowIndex], "ActionIsPrintable", false);
            if (property != null)
            {
                converter = property.Converter;
                context = new TypeDescriptorContext(this.Site, mConditionTableAction, property);
            }
            if ((converter != null) && (context != null))
            {
                // Print
                colValueTypes.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableActionValueTypes.Print, typeof(string)));
                colValueTypes.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableActionValueTypes.DoNotPrint, typeof(string)));
                colValueTypes.Add(converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableActionValueTypes.UsePropertyIsPrint, typeof(string)));
            }
        }

        /// <summary>
        /// Rebuilds the choice lists of all four cells in a row. The row must hold an item, because
        /// three of the four calls index Items directly.
        /// </summary>
        private void InitializeDataGridView(int rowIndex)
        {
            setComboBoxLayoutItemObjectList(rowIndex, dataGridViewComboBoxColumnObject.Index);
            setComboBoxActionTypes(rowIndex, dataGridViewComboBoxColumnAction.Index);
            setComboBoxFixOrReferenceType(rowIndex, DataGridViewComboBoxColumnType.Index);
            setComboBoxValueTypes(rowIndex, DataGridViewComboBoxColumnValue.Index);
        }

        /// <summary>
        /// Writes the edited cell back into its item, then redraws the row from the item, so the
        /// grid shows what the model actually holds. This includes a newly added item and its
        /// default values.
        /// </summary>
        private void dataGridViewCondtionTable_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (mDataLoading)
            {
                return;
            }

            try
            {
                if (e.ColumnIndex == dataGridViewComboBoxColumnObject.Index)
                {
                    cellValidatingDataGridViewComboBoxColumnObject(e);
                }
                else
                if (e.ColumnIndex == dataGridViewComboBoxColumnAction.Index)
                {
                    cellValidatingDataGridViewComboBoxColumnAction(e);
                }
                else
                if (e.ColumnIndex == DataGridViewComboBoxColumnType.Index)
                {
                    cellValidatingDataGridViewComboBoxColumnType(e);
                }
                else
                if (e.ColumnIndex == DataGridViewComboBoxColumnValue.Index)
                {
                    cellValidatingDataGridViewComboBoxColumnValue(e);
                }

                UpdateDataGridViewConditionTableActionData(e.RowIndex);
            }
            catch (Exception exc)
            {
                // In the Object column the only button is OK, and the edit is always reverted. In
                // the other columns Cancel reverts the edit and OK keeps the entered text. In both
                // cases validation is cancelled, so focus stays in the cell.
                DialogResult dr;
                if (e.ColumnIndex == dataGridViewComboBoxColumnObject.Index)
                {
                    MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    dr = DialogResult.Cancel;
                }
                else
                {
                    dr = MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                }
                if (dr == DialogResult.Cancel)
                {
                    // Reloads the editing control from the cell's stored value, which drops the
                    // user's entry.
                    dataGridViewConditionTable.RefreshEdit();
                }

                e.Cancel = true;
            }
        }

        /// <summary>
        /// For a row with no item, a non-empty name creates a new item through AddNewItem with the
        /// finder, and an empty one changes nothing. For an existing item, the name is assigned as
        /// given, even when it is null or empty.
        /// </summary>
        private void cellValidatingDataGridViewComboBoxColumnObject(DataGridViewCellValidatingEventArgs e)
        {
            LayoutConditionTableActionItem conditionTableActionItem = GetConditionTableActionItem(e.RowIndex);
            string objectName = e.FormattedValue == null ? null : e.FormattedValue.ToString();

            if (conditionTableActionItem == null)
            {
                if (string.IsNullOrEmpty(objectName) == false)
                {
                    if (mConditionTableAction != null)
                    {
                        conditionTableActionItem = mConditionTableAction.AddNewItem(objectName, mLayoutFinder);
                    }
                }
                return;
            }

            conditionTableActionItem.ActionItemName = objectName;
        }

        /// <summary>
        /// Converts the selected text back into ConditionTableActionTypes through the property's
        /// converter. Any exception from ConvertFrom reaches the catch in CellValidating. Context
        /// and converter come from the same property, so both are set or both are null.
        /// </summary>
        private void cellValidatingDataGridViewComboBoxColumnAction(DataGridViewCellValidatingEventArgs e)
        {
            LayoutConditionTableActionItem conditionTableActionItem = GetConditionTableActionItem(e.RowIndex);
            if (conditionTableActionItem != null)
            {
                string type;
                TypeConverter converter = null;
                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mConditionTableAction.Items[e.RowIndex], "ActionType", false);
                TypeDescriptorContext context = null;
                if (property != null)
                {
                    converter = property.Converter;
                    context = new TypeDescriptorContext(this.Site, mConditionTableAction, property);
                }

                // An empty selection is replaced by the converter's text for the default value before it
                // is converted back into the property value.
                if (null == e.FormattedValue || e.FormattedValue.ToString().Equals(""))
                {
                    if (context != null)
                    {
                        type = (string)converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableActionTypes.PrintingStatus, typeof(string));
                    }
                    else
                    {
                        type = e.FormattedValue.ToString();
                    }
                }
                else
                {
                    type = e.FormattedValue.ToString();
                }

                if (converter != null)
                {
                    conditionTableActionItem.ActionType = (ConditionTableActionTypes)converter.ConvertFrom(context, CultureInfo.CurrentUICulture, type);
                }
            }
        }

        /// <summary>
        /// Does the same as the Action column, but a cleared cell stores Fixed, which is not among
        /// the choices the cell offers.
        /// </summary>
        private void cellValidatingDataGridViewComboBoxColumnType(DataGridViewCellValidatingEventArgs e)
        {
            LayoutConditionTableActionItem conditionTableActionItem = GetConditionTableActionItem(e.RowIndex);
            if (conditionTableActionItem != null)
            {
                string type;
                TypeConverter converter = null;
                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mConditionTableAction.Items[e.RowIndex], "ActionFixOrReferenceTypes", false);
                TypeDescriptorContext context = null;
                if (property != null)
                {
                    converter = property.Converter;
                    context = new TypeDescriptorContext(this.Site, mConditionTableAction, property);
                }

                if (null == e.FormattedValue || e.FormattedValue.ToString().Equals(""))
                {
                    if (context != null)
                    {
                        type = (string)converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableActionFixOrReferenceTypes.Fixed, typeof(string));
                    }
                    else
                    {
                        type = e.FormattedValue.ToString();
                    }
                }
                else
                {
                    type = e.FormattedValue.ToString();
                }

                if (converter != null)
                {
                    conditionTableActionItem.ActionFixOrReferenceTypes = (ConditionTableActionFixOrReferenceTypes)converter.ConvertFrom(context, CultureInfo.CurrentUICulture, type);
                }
            }
        }

        /// <summary>
        /// Does the same as the Action column, but a cleared cell stores UsePropertyIsPrint.
        /// </summary>
        private void cellValidatingDataGridViewComboBoxColumnValue(DataGridViewCellValidatingEventArgs e)
        {
            LayoutConditionTableActionItem conditionTableActionItem = GetConditionTableActionItem(e.RowIndex);
            if (conditionTableActionItem != null)
            {
                string type;
                TypeConverter converter = null;
                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mConditionTableAction.Items[e.RowIndex], "ActionIsPrintable", false);
                TypeDescriptorContext context = null;
                if (property != null)
                {
                    converter = property.Converter;
                    context = new TypeDescriptorContext(this.Site, mConditionTableAction, property);
                }

                if (null == e.FormattedValue || e.FormattedValue.ToString().Equals(""))
                {
                    if (context != null)
                    {
                        type = (string)converter.ConvertTo(context, CultureInfo.CurrentUICulture, ConditionTableActionValueTypes.UsePropertyIsPrint, typeof(string));
                    }
                    else
                    {
                        type = e.FormattedValue.ToString();
                    }
                }
                else
                {
                    type = e.FormattedValue.ToString();
                }

                if (converter != null)
                {
                    conditionTableActionItem.ActionIsPrintable = (ConditionTableActionValueTypes)converter.ConvertFrom(context, CultureInfo.CurrentUICulture, type);
                }
            }
        }

        /// <summary>
        /// Suppresses grid data errors, such as a value missing from the cell's list, and blanks
        /// that cell instead of throwing.
        /// </summary>
        private void dataGridViewConditionTable_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;

            dataGridViewConditionTable[e.ColumnIndex, e.RowIndex].Value = null;
        }

        /// <summary>
        /// Inserts a blank item at the row of the first selected cell, redraws all rows and selects
        /// that row. Nothing happens if there is no action or no selected cell.
        /// </summary>
        private void buttonInsertRows_Click(object sender, EventArgs e)
        {
            try
            {
                if (mConditionTableAction == null)
                    return;

                DataGridViewSelectedCellCollection selectedCells = dataGridViewConditionTable.SelectedCells;
                if (selectedCells.Count <= 0)
                    return;

                int rowIndex = selectedCells[0].RowIndex;
                mConditionTableAction.InsertNewItem(rowIndex, null, mLayoutFinder);

                try
                {
                    // The flag stops CellBeginEdit and UpdateRowOperationButtons from reacting to
                    // the redraw and the selection changes. The buttons are then updated once
                    // afterwards.
                    mDataLoading = true;
                    UpdateDataGridViewConditionTableActionData();
                    dataGridViewConditionTable[0, rowIndex].Selected = true;
                    dataGridViewConditionTable.Rows[rowIndex].Selected = true;
                }
                finally
                {
                    // Resets the flag to false instead of restoring it, so this must not run from
                    // inside another loading method.
                    mDataLoading = false;
                }

                UpdateRowOperationButtons();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes the item at the first selected row, then drops unavailable items left at the
        /// end, redraws the grid and selects a nearby row.
        /// </summary>
        private void buttonDeleteRows_Click(object sender, EventArgs e)
        {
            try
            {
                if (mConditionTableAction == null)
                    return;

                DataGridViewSelectedCellCollection selectedCells = dataGridViewConditionTable.SelectedCells;
                if (selectedCells.Count <= 0)
                    return;

                int rowIndex = selectedCells[0].RowIndex;
                mConditionTableAction.RemoveItemAt(rowIndex);
                mConditionTableAction.RemoveLastUnavailableItems();

                try
                {
                    mDataLoading = true;
                    UpdateDataGridViewConditionTableActionData();
                    // Clamps the selection to the last remaining item. Example: with 4 items,
                    // deleting index 3 leaves 3 and selects min(3, 2) = 2. If no items remain, Max
                    // moves -1 up to row 0.
                    int row = Math.Min(rowIndex, mConditionTableAction.Items.Count - 1);
                    row = Math.Max(row, 0);

                    dataGridViewConditionTable[0, row].Selected = true;
                    dataGridViewConditionTable.Rows[row].Selected = true;
                }
                finally
                {
                    mDataLoading = false;
                }

                UpdateRowOperationButtons();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Both buttons are off when nothing is selected or the selected row has no item. Delete is
        /// on for any row that holds an item. Insert is on only when the last grid row does not
        /// hold an available item, so there is a row free to shift into. Example: with RowCount 5
        /// and 5 available items, Insert is off.
        /// </summary>
        private void UpdateRowOperationButtons()
        {
            if (mDataLoading)
            {
                return;
            }

            int index;
            LayoutConditionTableActionItem conditionTableActionObj;
            DataGridViewSelectedCellCollection collection = dataGridViewConditionTable.SelectedCells;
            if (collection.Count == 0)
            {
                index = -1;
                conditionTableActionObj = null;
            }
            else
            {
                index = collection[0].RowIndex;
                conditionTableActionObj = GetConditionTableActionItem(index);
            }

            if (conditionTableActionObj != null)
            {
                buttonInsertRows.Enabled = !(GetConditionTableActionItem(dataGridViewConditionTable.RowCount - 1) != null && GetConditionTableActionItem(dataGridViewConditionTable.RowCount - 1).IsAvailable == true);
                buttonDeleteRows.Enabled = true;
            }
            else
            {
                buttonInsertRows.Enabled = false;
                buttonDeleteRows.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps the buttons in step with the selection. Selection changes made while loading are
        /// ignored inside UpdateRowOperationButtons.
        /// </summary>
        private void dataGridViewCondtionTable_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateRowOperationButtons();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Help

        /// <summary>
        /// Cancelling stops the title-bar help button from entering its default help-cursor mode,
        /// and the help topic is shown instead.
        /// </summary>
        private void ConditionTableActionWindow_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                e.Cancel = true;

                ShowHelp();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles F1 help. Marking it handled stops the request from also reaching the parent.
        /// </summary>
        private void ConditionTableActionWindow_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                hlpevent.Handled = true;
                ShowHelp();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the help topic registered under this dialog's key.
        /// </summary>
        private static void ShowHelp()
        {
            // HTML Help
            HelpInfo.ShowHelp("ConditionTableActionDialog");
        }
        #endregion

    }
}
