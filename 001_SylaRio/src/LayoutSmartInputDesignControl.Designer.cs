using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Undo;
using SylaRio.Language;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Edit = DalleTro.Edit;

namespace SylaRio
{
    public class LayoutSmartInputDesignControl : UserControl
    {
        #region Control definition
        private IContainer components;
        private Button buttonMoveDown;
        private Button buttonAdd;
        private Button buttonMoveUp;
        private Button buttonDelete;
        public DataGridViewEx dataGridViewInput;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumnKind;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumnName;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumnDisplayMode;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumnData;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///  Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutSmartInputDesignControl));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.buttonMoveDown = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonMoveUp = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.dataGridViewInput = new DataGridViewEx();
            this.dataGridViewTextBoxColumnKind = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumnName = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumnDisplayMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumnData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInput)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonMoveDown
            // 
            resources.ApplyResources(this.buttonMoveDown, "buttonMoveDown");
            this.buttonMoveDown.BackColor = System.Drawing.SystemColors.Control;
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.UseVisualStyleBackColor = false;
            this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.BackColor = System.Drawing.SystemColors.Control;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = false;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonMoveUp
            // 
            resources.ApplyResources(this.buttonMoveUp, "buttonMoveUp");
            this.buttonMoveUp.BackColor = System.Drawing.SystemColors.Control;
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.UseVisualStyleBackColor = false;
            this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.BackColor = System.Drawing.SystemColors.Control;
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.UseVisualStyleBackColor = false;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // dataGridViewInput
            // 
            this.dataGridViewInput.AllowUserToAddRows = false;
            this.dataGridViewInput.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dataGridViewInput, "dataGridViewInput");
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewInput.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewInput.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewInput.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumnKind,
            this.dataGridViewComboBoxColumnName,
            this.dataGridViewComboBoxColumnDisplayMode,
            this.dataGridViewTextBoxColumnData});
            this.dataGridViewInput.Name = "dataGridViewInput";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewInput.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewInput.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dataGridViewInput.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewInput_CellEnter);
            this.dataGridViewInput.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewInput_CellFormatting);
            this.dataGridViewInput.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewInput_CellPainting);
            this.dataGridViewInput.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewInput_CellValidating);
            this.dataGridViewInput.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewInput_DataError);
            this.dataGridViewInput.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewInput_EditingControlShowing);
            this.dataGridViewInput.SelectionChanged += new System.EventHandler(this.dataGridViewInput_SelectionChanged);
            // 
            // dataGridViewTextBoxColumnKind
            // 
            this.dataGridViewTextBoxColumnKind.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumnKind, "dataGridViewTextBoxColumnKind");
            this.dataGridViewTextBoxColumnKind.Name = "dataGridViewTextBoxColumnKind";
            this.dataGridViewTextBoxColumnKind.ReadOnly = true;
            this.dataGridViewTextBoxColumnKind.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewComboBoxColumnName
            // 
            this.dataGridViewComboBoxColumnName.AutoComplete = false;
            this.dataGridViewComboBoxColumnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewComboBoxColumnName.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumnName, "dataGridViewComboBoxColumnName");
            this.dataGridViewComboBoxColumnName.Name = "dataGridViewComboBoxColumnName";
            this.dataGridViewComboBoxColumnName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewComboBoxColumnDisplayMode
            // 
            this.dataGridViewComboBoxColumnDisplayMode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewComboBoxColumnDisplayMode.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumnDisplayMode, "dataGridViewComboBoxColumnDisplayMode");
            this.dataGridViewComboBoxColumnDisplayMode.Name = "dataGridViewComboBoxColumnDisplayMode";
            // 
            // dataGridViewTextBoxColumnData
            // 
            this.dataGridViewTextBoxColumnData.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumnData.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.dataGridViewTextBoxColumnData, "dataGridViewTextBoxColumnData");
            this.dataGridViewTextBoxColumnData.Name = "dataGridViewTextBoxColumnData";
            this.dataGridViewTextBoxColumnData.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // LayoutSmartInputDesignControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonMoveDown);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonMoveUp);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.dataGridViewInput);
            this.MinimumSize = new System.Drawing.Size(517, 0);
            this.Name = "LayoutSmartInputDesignControl";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInput)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Menu

        public delegate bool ChangeThemeDelegate(LayoutDesignWindow.FormThemeTypes theme, bool checkInput);
        public ChangeThemeDelegate ChangeTheme;

        public bool IsEnabledMenuCut
        {
            get
            {
                if (dataGridViewInput == null)
                {
                    return false;
                }
                if (!(dataGridViewInput.EditingControl is DataGridViewTextBoxEditingControl textBoxEditingControl))
                {
                    return false;
                }
                return textBoxEditingControl.SelectedText.Length > 0;
            }
        }
        public bool IsEnabledMenuCopy
        {
            get
            {
                if (dataGridViewInput == null)
                {
                    return false;
                }
                if (!(dataGridViewInput.EditingControl is DataGridViewTextBoxEditingControl textBoxEditingControl))
                {
                    return false;
                }
                return textBoxEditingControl.SelectedText.Length > 0;
            }
        }
        public bool IsEnabledMenuPaste
        {
            get
            {
                if (dataGridViewInput == null)
                {
                    return false;
                }
                if (dataGridViewInput.EditingControl == null)
                {
                    return false;
                }
                if (!(dataGridViewInput.EditingControl is DataGridViewTextBoxEditingControl textBoxEditingControl))
                {
                    return false;
                }
                IDataObject dataObject = Clipboard.GetDataObject();
                return dataObject.GetDataPresent(DataFormats.UnicodeText);
            }
        }

        /// <summary>
        /// 追加ボタンを有効にするかどうかを取得する。
        /// </summary>
        private bool IsEnabledButtonAdd
        {
            get
            {
                InputDeviceInfo inputDeviceInfo = mLayout.Settings.InputDeviceInfo;
                if (!(inputDeviceInfo != null && inputDeviceInfo.LcdInfo.LcdRowCount > 0))
                {
                    return false;
                }

                bool allowDisplay = false;
                bool allowReferenceToPrinterNo = Properties.Settings.Default.AllowToReferPrinterNo;
                foreach (LayoutItem item in mLayout.AllItems)
                {
                    if (!(item is LayoutItemField field))
                    {
                        continue;
                    }

                    if (field is LayoutItemLayoutNo || field is LayoutItemLayoutName)
                    {
                        allowDisplay = field.IsAllowDisplay;
                        if (allowDisplay)
                        {
                            if (field.LayoutFinder?.IsPresetLayout == true && !field.IsReferredTo)
                            {
                                allowDisplay = false;
                            }
                        }
                    }
                    else if (item is LayoutItemPrinterNo)
                    {
                        if (allowReferenceToPrinterNo)
                        {
                            allowDisplay = field.IsAllowDisplay;
                        }
                        else
                        {
                            allowDisplay = false;
                        }
                    }
                    else if (field is LayoutItemScanDataSetField scanDataSetField)
                    {
                        allowDisplay = scanDataSetField.IsReferredTo;
                    }
                    else
                    {
                        allowDisplay = field.IsAllowDisplay;
                    }
                    if (allowDisplay)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// 削除ボタンを有効にするかどうかを取得する。
        /// </summary>
        private bool IsEnabledButtonDelete
        {
            get
            {
                if (dataGridViewInput.SelectedRows.Count <= 0)
                {
                    return false;
                }

                LayoutInput layoutInput = mLayout.GetInput();
                IList<object> list = layoutInput.Items;
                DataGridViewRow row = dataGridViewInput.SelectedRows[0];
                LayoutInputSmartDisplay selectInput;
                if (row.Index >= 0 && row.Index < list.Count)
                {
                    selectInput = list[row.Index] as LayoutInputSmartDisplay;
                }
                else
                {
                    selectInput = null;
                }
                if (selectInput == null)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// 一つ前移動ボタンを有効にするかどうかを取得する。
        /// </summary>
        private bool IsEnabledButtonMoveUp
        {
            get
            {
                if (dataGridViewInput.SelectedRows.Count <= 0)
                {
                    return false;
                }

                DataGridViewRow row = dataGridViewInput.SelectedRows[0];
                LayoutInput layoutInput = mLayout.GetInput();
                IList<object> list = layoutInput.Items;
                return row.Index > 0 && row.Index < list.Count;
            }
        }

        /// <summary>
        /// 一つ後に移動ボタンを有効にするかどうかを取得する。
        /// </summary>
        private bool IsEnabledButtonMoveDown
        {
            get
            {
                if (dataGridViewInput.SelectedRows.Count <= 0)
                {
                    return false;
                }

                DataGridViewRow row = dataGridViewInput.SelectedRows[0];
                LayoutInput layoutInput = mLayout.GetInput();
                IList<object> list = layoutInput.Items;
                return row.Index >= 0 && row.Index < list.Count - 1;
            }
        }
        #endregion

        #region Initialize
        public LayoutSmartInputDesignControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Property
        private Layout mLayout;

        public Layout EditingLayout
        {
            get { return mLayout; }
            set { mLayout = value; }
        }
        #endregion

        #region ScaleControl override
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            if (this.ScaleChildren && (specified & BoundsSpecified.Width) == BoundsSpecified.Width)
            {
                dataGridViewInput.RowHeadersWidth = (int)(dataGridViewInput.RowHeadersWidth * factor.Width);
                foreach (DataGridViewColumn column in dataGridViewInput.Columns)
                {
                    if (column.AutoSizeMode == DataGridViewAutoSizeColumnMode.None ||
                        (column.AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet &&
                         dataGridViewInput.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None))
                    {
                        column.Width = (int)(column.Width * factor.Width);
                    }
                }
            }
        }
        #endregion

        #region DataGridView
        /// <summary>
        /// Allow to color the cell is read only.
        /// </summary>
        /// <param name="sender">The parameter is not used.</param>
        /// <param name="e">Event data</param>
        private void dataGridViewInput_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (dataGridViewInput.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly)
                {
                    e.CellStyle.BackColor = SystemColors.Window;
                }
                else
                {
                    if (SystemInformation.HighContrast)
                    {
                        e.CellStyle.BackColor = SystemColors.Window;
                    }
                    else
                    {
                        e.CellStyle.BackColor = Color.Moccasin;
                    }
                }
            }
            catch
            {
                // nop
            }
        }

        /// <summary>
        /// Enable or disable a button corresponding to a cursor moving position.
        /// </summary>
        /// <param name="sender">The parameter is not used.</param>
        /// <param name="e">Event data</param>
        private void dataGridViewInput_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                dataGridViewInput.SelectionChanged -= dataGridViewInput_SelectionChanged;
                try
                {
                    buttonDelete.Enabled = IsEnabledButtonDelete;
                    buttonMoveUp.Enabled = IsEnabledButtonMoveUp;
                    buttonMoveDown.Enabled = IsEnabledButtonMoveDown;
                }
                finally
                {
                    dataGridViewInput.SelectionChanged += dataGridViewInput_SelectionChanged;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// コンボボックス列のセルに入ったとき自動的に編集を開始します。
        /// </summary>
        /// <param name="sender">The parameter is not used.</param>
        /// <param name="e">Event data</param>
        private void dataGridViewInput_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (dataGridViewInput.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
                {
                    dataGridViewInput.BeginEdit(false);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// ドロップダウンリストを変更します。
        /// </summary>
        /// <param name="sender">The parameter is not used.</param>
        /// <param name="e">Event data</param>
        private void dataGridViewInput_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                if (e.Control is DataGridViewComboBoxEditingControl comboBox)
                {
                    DataGridViewColumn column = dataGridViewInput.Columns[dataGridViewInput.CurrentCell.ColumnIndex];
                    if (column == dataGridViewComboBoxColumnName)
                    {
                        SetupInputGridComboEditField(comboBox, dataGridViewInput.CurrentCell.RowIndex);
                    }
                    else if (column == dataGridViewComboBoxColumnDisplayMode)
                    {
                        SetupInputGridComboEditDisplayMode(comboBox, dataGridViewInput.CurrentCell.RowIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// コンボボックスの選択が変更されたとき、入力と照会フィールドのデータを変更します。
        /// </summary>
        /// <param name="sender">The parameter is not used.</param>
        /// <param name="e">Event data</param>
        private void dataGridViewInput_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                if (!dataGridViewInput[e.ColumnIndex, e.RowIndex].IsInEditMode)
                {
                    return;
                }

                object item;
                LayoutInput layoutInput = mLayout.GetInput();
                IList<object> list = layoutInput.Items;
                if (e.RowIndex >= 0 && e.RowIndex < list.Count)
                {
                    item = list[e.RowIndex];
                }
                else
                {
                    item = null;
                }
                string formattedValue = Convert.ToString(e.FormattedValue, CultureInfo.InvariantCulture);
                if (item is LayoutInputItem layoutInputItem)
                {
                    if (e.ColumnIndex == dataGridViewComboBoxColumnDisplayMode.Index)
                    {
                        layoutInputItem.DisplayMode = GetDisplayMode(formattedValue);
                        dataGridViewInput.InvalidateCell(dataGridViewInput[dataGridViewTextBoxColumnData.Index, e.RowIndex]);
                    }
                }
                else if (item is LayoutInputSmartDisplay layoutInputSmartDisplay)
                {
                    if (e.ColumnIndex == dataGridViewTextBoxColumnKind.Index)
                    {
                        return;
                    }
                    else if (e.ColumnIndex == dataGridViewComboBoxColumnName.Index)
                    {
                        LayoutItemField field = (LayoutItemField)mLayout.GetItem(formattedValue);
                        string beforeFieldName = layoutInputSmartDisplay.FieldName;
                        if (string.IsNullOrEmpty(beforeFieldName))
                        {
                            beforeFieldName = string.Empty;
                        }

                        if (beforeFieldName != formattedValue)
                        {
                            layoutInputSmartDisplay.FieldName = formattedValue;
                            if (!isSupportedDisplayMode(layoutInputSmartDisplay.SupportedDisplayModes, layoutInputSmartDisplay.DisplayMode))
                            {
                                layoutInputSmartDisplay.DisplayMode = DisplayModeTypes.DontCare;
                                dataGridViewInput.InvalidateCell(dataGridViewInput[dataGridViewTextBoxColumnData.Index, e.RowIndex]);
                            }
                            SetInputGrid(e.RowIndex, e.RowIndex + 1, layoutInputSmartDisplay);
                            Invalidate(true);
                        }
                    }
                    else if (e.ColumnIndex == dataGridViewComboBoxColumnDisplayMode.Index)
                    {
                        layoutInputSmartDisplay.DisplayMode = GetDisplayMode(formattedValue);
                        dataGridViewInput.InvalidateCell(dataGridViewInput[dataGridViewTextBoxColumnData.Index, e.RowIndex]);
                    }
                }
            }
            catch (Exception ex)
            {
                DialogResult dr = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (dr == DialogResult.Cancel)
                {
                    dataGridViewInput.RefreshEdit();
                }
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Suppress the data error and clear the cell value.
        /// </summary>
        /// <param name="sender">The parameter is not used.</param>
        /// <param name="e">Event data</param>
        private void dataGridViewInput_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            try
            {
                e.ThrowException = false;
                dataGridViewInput[e.ColumnIndex, e.RowIndex].Value = string.Empty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void dataGridViewInput_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= dataGridViewInput.Columns.Count)
            {
                return;
            }
            if (e.RowIndex < 0 || e.RowIndex >= dataGridViewInput.Rows.Count)
            {
                return;
            }

            if (dataGridViewInput.Columns[e.ColumnIndex] == dataGridViewTextBoxColumnData &&
                (e.PaintParts & DataGridViewPaintParts.ContentForeground) == DataGridViewPaintParts.ContentForeground)
            {
                LayoutItem? item;
                DisplayModeTypes displayMode;

                LayoutInput layoutInput = mLayout.GetInput();
                IList<object> layoutInputItems = layoutInput.Items;

                object target = layoutInputItems[e.RowIndex];
                if (target is LayoutInputItem tmp)
                {
                    item = tmp.Item;
                    displayMode = tmp.DisplayMode;
                }
                else if (target is LayoutInputSmartDisplay displayField)
                {
                    string? name = displayField.FieldName;
                    item = mLayout.GetItem(name);
                    displayMode = displayField.DisplayMode;
                }
                else
                {
                    item = null;
                    displayMode = DisplayModeTypes.DontCare;
                }

                Edit.EditGraphicField? result;
                if (item is LayoutItemGraphicField && displayMode == DisplayModeTypes.Thumbnail)
                {
                    LayoutItemField layoutItemField = (LayoutItemField)item;
                    result = (layoutItemField.GetEditField(LayoutItem.EditMode.Preview)) as Edit.EditGraphicField;
                }
                else
                {
                    result = null;
                }

                Bitmap? graphic;
                if (result == null)
                {
                    graphic = null;
                }
                else
                {
                    graphic = result.Graphic;
                }

                if (graphic != null)
                {
                    DataGridViewPaintParts parts = e.PaintParts & ~DataGridViewPaintParts.ContentForeground;
                    e.Paint(e.ClipBounds, parts);

                    Rectangle rect = e.CellBounds;
                    float rateX = (float)rect.Width / (float)graphic.Width;
                    float rateY = (float)rect.Height / (float)graphic.Height;
                    float minRate = Math.Min(rateX, rateY);
                    rect.Width = (int)(graphic!.Width * minRate);
                    rect.Height = (int)(graphic!.Height * minRate);
                    rect.X = e.CellBounds.X;
                    rect.Y = e.CellBounds.Y + (e.CellBounds.Height - rect.Height) / 2;
                    e.Graphics.DrawImage(graphic, rect);
                    e.Handled = true;
                }
            }
        }

        public bool UndoEditingControl()
        {
            if (dataGridViewInput.EditingControl == null)
            {
                return false;
            }

            DataGridViewTextBoxEditingControl? textBoxEditingControl = dataGridViewInput.EditingControl as DataGridViewTextBoxEditingControl;
            if (textBoxEditingControl == null)
            {
                return false;
            }

            textBoxEditingControl.Undo();
            return true;
        }

        public void Undone(LayoutInputUndoTransaction undoTransaction)
        {
            SetInputGrid();
            if (undoTransaction != null)
            {
                LayoutInput layoutInput = mLayout.GetInput();
                IList<object> list = layoutInput.Items;
                int rowIndex = list.IndexOf(undoTransaction.SelectedObject);
                DataGridViewColumn? column = GetInputGridColumn(undoTransaction.PropertyName);
                if (column == null)
                {
                    SelectInputGridRow(rowIndex);
                    return;
                }
                SelectInputGridCell(rowIndex, column);
            }
        }

        public void Redone(LayoutInputUndoTransaction undoTransaction)
        {
            Undone(undoTransaction);
        }

        public void Cut()
        {
            if (dataGridViewInput.EditingControl is DataGridViewTextBoxEditingControl textBoxEditingControl)
            {
                textBoxEditingControl.Cut();
            }
        }

        public void Copy()
        {
            if (dataGridViewInput.EditingControl is DataGridViewTextBoxEditingControl textBoxEditingControl)
            {
                textBoxEditingControl.Copy();
            }
        }

        public void Paste()
        {
            if (dataGridViewInput.EditingControl is DataGridViewTextBoxEditingControl textBoxEditingControl)
            {
                textBoxEditingControl.Paste();
            }
        }
        #endregion

        #region Button Event
        /// <summary>
        /// Push Add button.
        /// </summary>
        /// <param name="sender">The parameter is not used.</param>
        /// <param name="e">Event data</param>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                bool canConvert = false;
                int displayStartIndex;
                LayoutInput layoutInput = mLayout.GetInput();
                IList<object> list = layoutInput.Items;
                object last;
                if (list.Count > 0)
                {
                    last = list[list.Count - 1];
                    if (last is LayoutInputItem)
                    {
                        canConvert = ((LayoutInputItem)last).Item is LayoutItemPrintQuantity;
                    }
                    else
                    {
                        canConvert = false;
                    }
                }
                if (canConvert)
                {
                    displayStartIndex = list.Count - 1;
                }
                else
                {
                    displayStartIndex = list.Count;
                }

                IList<LayoutItemField> items = GetDisplayFields(displayStartIndex);
                DisplayItemSelectionDialog dialog = new DisplayItemSelectionDialog(items);
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    LayoutInputSmartDisplay displayItem = layoutInput.AddLayoutItemSmartDisplay(dialog.SelectedItemName);
                    SetInputGrid();
                    SelectInputGridCell(layoutInput.Items.IndexOf(displayItem), dataGridViewComboBoxColumnName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Push Delete button.
        /// </summary>
        /// <param name="sender">The parameter is not used.</param>
        /// <param name="e">Event data</param>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridViewInput.SelectedRows.Count <= 0)
                {
                    return;
                }

                LayoutInput layoutInput = mLayout.GetInput();
                IList<object> list = layoutInput.Items;
                DataGridViewRow row = dataGridViewInput.SelectedRows[0];
                LayoutInputSmartDisplay selectInput;
                if (row.Index >= 0 && row.Index < list.Count)
                {
                    selectInput = list[row.Index] as LayoutInputSmartDisplay;
                }
                else
                {
                    selectInput = null;
                }
                if (selectInput != null)
                {
                    layoutInput.RemoveLayoutItemSmartDisplay(selectInput);
                    SetInputGrid();
                    SelectInputGridRow(row.Index);
                    dataGridViewInput.Select();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Push MoveUp button.
        /// </summary>
        /// <param name="sender">The parameter is not used.</param>
        /// <param name="e">Event data</param>
        private void buttonMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridViewInput.SelectedRows.Count <= 0)
                {
                    return;
                }

                bool validDisplayItem;
                LayoutInput layoutInput = mLayout.GetInput();
                IList<object> list = layoutInput.Items;
                DataGridViewRow row = dataGridViewInput.SelectedRows[0];
                if (row.Index <= 0 || row.Index >= list.Count)
                {
                    return;
                }

                object item = list[row.Index];
                object moveUpItem = list[row.Index - 1];
                if (item is LayoutInputSmartDisplay selectFieldItem)
                {
                    if (moveUpItem is LayoutInputItem input)
                    {
                        IList<LayoutItemField> items = selectFieldItem.GetDataSourceFields();
                        if (!(input.Item is LayoutItemField disableItem))
                        {
                            validDisplayItem = true;
                        }
                        else
                        {
                            validDisplayItem = !items.Contains(disableItem);
                        }
                    }
                    else
                    {
                        validDisplayItem = true;
                    }
                }
                else if (item is LayoutInputItem selectItem)
                {
                    if (moveUpItem is LayoutInputItem input)
                    {
                        LayoutItemField? selectItemField = selectItem.Item as LayoutItemField;
                        LayoutItemField? disableItemField = input.Item as LayoutItemField;
                        if (selectItemField == null || disableItemField == null)
                        {
                            validDisplayItem = true;
                        }
                        else
                        {
                            IList<LayoutItemField> items = selectItemField.GetDataSourceFields();
                            validDisplayItem = !items.Contains(disableItemField);
                        }
                    }
                    else
                    {
                        validDisplayItem = true;
                    }
                }
                else
                {
                    validDisplayItem = false;
                }

                if (item != null)
                {
                    bool isNecessaryPrintQuantity = mLayout.Settings.InputDeviceInfo?.ExtendedCommandInfo.IsNecessaryPrintQuantity ?? false;
                    LayoutItemPrintQuantity? item1 = null;
                    if (item1 == null)
                    {
                        LayoutInputItem? layItem = item as LayoutInputItem;
                        if (layItem != null)
                        {
                            item1 = layItem.Item as LayoutItemPrintQuantity;
                        }
                    }
                    if (item1 == null)
                    {
                        LayoutInputItem? layItem = moveUpItem as LayoutInputItem;
                        if (layItem != null)
                        {
                            item1 = layItem.Item as LayoutItemPrintQuantity;
                        }
                    }
                    if (isNecessaryPrintQuantity && item1 != null)
                    {
                        string name = item1.Name.TrimStart(' ');
                        string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDisplayItemCannotMove, name);
                        MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        if (validDisplayItem)
                        {
                            layoutInput.UpInputItem(item);
                            SetInputGrid();
                            SelectInputGridRow(row.Index - 1);
                            dataGridViewInput.Select();
                        }
                        else
                        {
                            MessageBox.Show(ErrorMessage.InputDisplayItemCannotMoveUp, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Push MoveDown button.
        /// </summary>
        /// <param name="sender">The parameter is not used.</param>
        /// <param name="e">Event data</param>
        private void buttonMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridViewInput.SelectedRows.Count <= 0)
                {
                    return;
                }

                bool validDisplayItem;
                LayoutInput layoutInput = mLayout.GetInput();
                IList<object> list = layoutInput.Items;
                DataGridViewRow row = dataGridViewInput.SelectedRows[0];
                if (row.Index < 0 || row.Index >= list.Count - 1)
                {
                    return;
                }

                object item = list[row.Index];
                object moveDownItem = list[row.Index + 1];
                if (item is LayoutInputItem selectItem)
                {
                    if (moveDownItem is LayoutInputSmartDisplay input)
                    {
                        IList<LayoutItemField> items = input.GetDataSourceFields();
                        if (!(selectItem.Item is LayoutItemField disableItem))
                        {
                            validDisplayItem = true;
                        }
                        else
                        {
                            validDisplayItem = !items.Contains(disableItem);
                        }
                    }
                    else if (moveDownItem is LayoutInputItem input1)
                    {
                        LayoutItemField? selectItemField = selectItem.Item as LayoutItemField;
                        LayoutItemField? disableItemField = input1.Item as LayoutItemField;
                        if (selectItemField == null || disableItemField == null)
                        {
                            validDisplayItem = true;
                        }
                        else
                        {
                            IList<LayoutItemField> items = disableItemField.GetDataSourceFields();
                            validDisplayItem = !items.Contains(selectItemField);
                        }
                    }
                    else
                    {
                        validDisplayItem = true;
                    }
                }
                else if (item is LayoutInputSmartDisplay)
                {
                    validDisplayItem = true;
                }
                else
                {
                    validDisplayItem = false;
                }

                if (item != null)
                {
                    bool isNecessaryPrintQuantity = mLayout.Settings.InputDeviceInfo?.ExtendedCommandInfo.IsNecessaryPrintQuantity ?? false;
                    LayoutItemPrintQuantity? item1 = null;
                    if (item1 == null)
                    {
                        LayoutInputItem? layItem = item as LayoutInputItem;
                        if (layItem != null)
                        {
                            item1 = layItem.Item as LayoutItemPrintQuantity;
                        }
                    }
                    if (item1 == null)
                    {
                        LayoutInputItem? layItem = moveDownItem as LayoutInputItem;
                        if (layItem != null)
                        {
                            item1 = layItem.Item as LayoutItemPrintQuantity;
                        }
                    }
                    if (isNecessaryPrintQuantity && item1 != null)
                    {
                        string name = item1.Name.TrimStart(' ');
                        string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDisplayItemCannotMove, name);
                        MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        if (validDisplayItem)
                        {
                            layoutInput.DownInputItem(item);
                            SetInputGrid();
                            SelectInputGridRow(row.Index + 1);
                            dataGridViewInput.Select();
                        }
                        else
                        {
                            MessageBox.Show(ErrorMessage.InputDisplayItemCannotMoveDown, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        #endregion

        #region SmartInput
        /// <summary>
        /// validate display rule.
        /// </summary>
        /// <returns>return true if OK, otherwise return false.</returns>
        public bool CheckInputDisplay()
        {
            bool success = dataGridViewInput.EndEditWithValidating();
            if (!success)
            {
                return false;
            }

            try
            {
                LayoutInput layoutInput = mLayout.GetInput();
                IList<object> list = layoutInput.Items;
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] is LayoutInputSmartDisplay)
                    {
                        try
                        {
                            ((LayoutInputSmartDisplay)list[i]).CheckAll();
                        }
                        catch (ArgumentException ex)
                        {
                            dataGridViewInput.CellEnter -= dataGridViewInput_CellEnter;
                            try
                            {
                                ChangeTheme(LayoutDesignWindow.FormThemeTypes.Input, false);
                                DataGridViewColumn column = GetInputGridColumn(ex.ParamName);
                                if (column != null)
                                {
                                    DataGridViewCell cell = dataGridViewInput.Rows[i].Cells[column.Index];
                                    if (dataGridViewInput.CurrentCell == cell)
                                    {
                                        dataGridViewInput.CurrentCell = null;
                                    }
                                    dataGridViewInput.CurrentCell = cell;
                                }
                                ParentForm!.Activate();
                            }
                            finally
                            {
                                dataGridViewInput.CellEnter += dataGridViewInput_CellEnter;
                            }
                            string message = ex.Message.Remove(ex.Message.IndexOf(Environment.NewLine, StringComparison.Ordinal));
                            throw new ArgumentException(message);
                        }
                    }
                }

                layoutInput.CheckAll();
                return true;
            }
            catch (Exception ex)
            {
                dataGridViewInput.CellEnter -= dataGridViewInput_CellEnter;

                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                dataGridViewInput.CellEnter += dataGridViewInput_CellEnter;
                return false;
            }
        }

        /// <summary>
        /// Initialize input grid display.
        /// </summary>
        public void InitializeInput()
        {
            LayoutInput layoutInput = mLayout.GetInput();
            layoutInput.Refresh(mLayout.AllItems, false);
            SetInputGridCombo();
            SetInputGrid();

            DataGridViewColumn? dataGridViewColumn = null;
            foreach (DataGridViewColumn item in dataGridViewInput.Columns)
            {
                if (item.Visible)
                {
                    dataGridViewColumn = item;
                    break;
                }
            }
            SelectInputGridCell(0, dataGridViewColumn);

            setButtonAndColumnEnabled();
        }

        public void setButtonAndColumnEnabled()
        {
            InputDeviceInfo? inputDeviceInfo = mLayout.Settings.InputDeviceInfo;
            bool enableFlag = (inputDeviceInfo != null && inputDeviceInfo.LcdInfo.LcdRowCount > 0);

            dataGridViewTextBoxColumnKind.Visible = enableFlag;
            dataGridViewComboBoxColumnName.Visible = enableFlag;
            dataGridViewTextBoxColumnData.Visible = enableFlag;
            dataGridViewComboBoxColumnDisplayMode.Visible = enableFlag;

            buttonAdd.Visible = enableFlag;
            buttonDelete.Visible = enableFlag;

            if (enableFlag)
            {
                buttonAdd.Enabled = IsEnabledButtonAdd;
                buttonDelete.Enabled = IsEnabledButtonDelete;
            }
            buttonMoveUp.Enabled = IsEnabledButtonMoveUp;
            buttonMoveDown.Enabled = IsEnabledButtonMoveDown;
        }

        /// <summary>
        /// Create combobox items and set to input grid.
        /// </summary>
        private void SetInputGridCombo()
        {
            dataGridViewComboBoxColumnName.Items.Clear();
            dataGridViewComboBoxColumnName.Items.Add(string.Empty);
            foreach (LayoutItem item in mLayout.AllItems)
            {
                if (item is LayoutItemField field)
                {
                    dataGridViewComboBoxColumnName.Items.Add(field.Name);
                }
            }

            dataGridViewComboBoxColumnDisplayMode.Items.Clear();
            string textItem = GetDisplayModeString(DisplayModeTypes.DontCare);
            dataGridViewComboBoxColumnDisplayMode.Items.Add(string.Empty);
            dataGridViewComboBoxColumnDisplayMode.Items.Add(textItem);

            string receiptItem = GetDisplayModeString(DisplayModeTypes.Receipt);
            dataGridViewComboBoxColumnDisplayMode.Items.Add(receiptItem);

            string journalItem = GetDisplayModeString(DisplayModeTypes.Journal);
            dataGridViewComboBoxColumnDisplayMode.Items.Add(journalItem);

            string barcodeItem = GetDisplayModeString(DisplayModeTypes.Barcode);
            dataGridViewComboBoxColumnDisplayMode.Items.Add(barcodeItem);

            string graphicItem = GetDisplayModeString(DisplayModeTypes.Thumbnail);
            dataGridViewComboBoxColumnDisplayMode.Items.Add(graphicItem);

            string negativeTextItem = GetDisplayModeString(DisplayModeTypes.NegativeText);
            dataGridViewComboBoxColumnDisplayMode.Items.Add(negativeTextItem);

            // The modes that the input device offers are listed too: a cell whose value is not in
            // this list is cleared by dataGridViewInput_DataError.
            dataGridViewComboBoxColumnDisplayMode.Items.Add(GetDisplayModeString(DisplayModeTypes.NumberInput));
            dataGridViewComboBoxColumnDisplayMode.Items.Add(GetDisplayModeString(DisplayModeTypes.List));
            dataGridViewComboBoxColumnDisplayMode.Items.Add(GetDisplayModeString(DisplayModeTypes.NameDisplay));
            dataGridViewComboBoxColumnDisplayMode.Items.Add(GetDisplayModeString(DisplayModeTypes.Data));

            InputDeviceInfo? inputDeviceInfo = mLayout.Settings.InputDeviceInfo;
            bool mediaDisplaySupport = false;
            bool enableDateTimeFieldDisplayOption = false;
            if (inputDeviceInfo != null)
            {
                mediaDisplaySupport = inputDeviceInfo.FormatInfo.MediaDisplaySupport;
                enableDateTimeFieldDisplayOption = inputDeviceInfo.FormatInfo.EnableDateTimeFieldDisplayOption;
            }

            if (mediaDisplaySupport)
            {
                string mediaTextItem = GetDisplayModeString(DisplayModeTypes.MediaText);
                dataGridViewComboBoxColumnDisplayMode.Items.Add(mediaTextItem);

                string qrcodeItem = GetDisplayModeString(DisplayModeTypes.QRCode);
                dataGridViewComboBoxColumnDisplayMode.Items.Add(qrcodeItem);

                string negativeMediaTextItem = GetDisplayModeString(DisplayModeTypes.NegativeMediaText);
                dataGridViewComboBoxColumnDisplayMode.Items.Add(negativeMediaTextItem);

                dataGridViewComboBoxColumnDisplayMode.Items.Add(GetDisplayModeString(DisplayModeTypes.MediaImage));
                dataGridViewComboBoxColumnDisplayMode.Items.Add(GetDisplayModeString(DisplayModeTypes.MediaMovie));
                dataGridViewComboBoxColumnDisplayMode.Items.Add(GetDisplayModeString(DisplayModeTypes.MediaWeb));
            }

            if (enableDateTimeFieldDisplayOption)
            {
                string dateArrayTextItem = GetDisplayModeString(DisplayModeTypes.DateArray);
                dataGridViewComboBoxColumnDisplayMode.Items.Add(dateArrayTextItem);

                string dateJapaneseArrayTextItem = GetDisplayModeString(DisplayModeTypes.DateJapaneseArray);
                dataGridViewComboBoxColumnDisplayMode.Items.Add(dateJapaneseArrayTextItem);

                string timeArrayTextItem = GetDisplayModeString(DisplayModeTypes.TimeArray);
                dataGridViewComboBoxColumnDisplayMode.Items.Add(timeArrayTextItem);

                dataGridViewComboBoxColumnDisplayMode.Items.Add(GetDisplayModeString(DisplayModeTypes.AddValues));
                dataGridViewComboBoxColumnDisplayMode.Items.Add(GetDisplayModeString(DisplayModeTypes.DoramSelected));
                dataGridViewComboBoxColumnDisplayMode.Items.Add(GetDisplayModeString(DisplayModeTypes.Calendar));
            }
        }

        /// <summary>
        /// Setup combo edit field name.
        /// </summary>
        /// <param name="comboBox">combobox for editting</param>
        /// <param name="rowIndex">editting combobox index</param>
        private void SetupInputGridComboEditField(DataGridViewComboBoxEditingControl comboBox, int rowIndex)
        {
            comboBox.Items.Clear();
            IList<LayoutItemField> items = GetDisplayFields(rowIndex);
            foreach (LayoutItemField item in items)
            {
                comboBox.Items.Add(item.Name);
            }
            LayoutInput layoutInput = mLayout.GetInput();
            IList<object> list = layoutInput.Items;
            if (list.Count > 0)
            {
                if (list[rowIndex] is LayoutInputSmartDisplay input)
                {
                    int foundIndex = comboBox.Items.IndexOf(input.FieldName);
                    if (foundIndex >= 0)
                    {
                        comboBox.SelectedIndex = foundIndex;
                    }
                }
            }
        }

        /// <summary>
        /// ドロップダウンリストで選択が可能なリストを取得する。
        /// </summary>
        /// <param name="rowIndex">コンボボックスがあるインデックスの値</param>
        /// <returns>取得したリスト</returns>
        private IList<LayoutItemField> GetDisplayFields(int rowIndex)
        {
            List<LayoutItemField> hash = new List<LayoutItemField>();

            LayoutInput layoutInput = mLayout.GetInput();
            IList<object> input = layoutInput.Items;
            if (rowIndex >= 0 && rowIndex <= input.Count)
            {
                bool allowDisplay = false;
                bool allowReferenceToPrinterNo = Properties.Settings.Default.AllowToReferPrinterNo;
                foreach (LayoutItem item in mLayout.AllItems)
                {
                    if (!(item is LayoutItemField field))
                    {
                        continue;
                    }

                    if (field is LayoutItemLayoutNo || field is LayoutItemLayoutName)
                    {
                        allowDisplay = field.IsAllowDisplay;
                        if (allowDisplay)
                        {
                            if (field.LayoutFinder?.IsPresetLayout == true && !field.IsReferredTo)
                            {
                                allowDisplay = false;
                            }
                        }
                    }
                    else if (item is LayoutItemPrinterNo)
                    {
                        if (allowReferenceToPrinterNo)
                        {
                            allowDisplay = field.IsAllowDisplay;
                        }
                        else
                        {
                            allowDisplay = false;
                        }
                    }
                    else if (field is LayoutItemScanDataSetField scanDataSetField)
                    {
                        allowDisplay = scanDataSetField.IsReferredTo;
                    }
                    else
                    {
                        allowDisplay = field.IsAllowDisplay;
                    }
                    if (allowDisplay)
                    {
                        IList<LayoutItemField> allFields = field.GetDataSourceFields();
                        allFields.Add(field);
                        for (int i = rowIndex; i < input.Count && allowDisplay != false; i++)
                        {
                            if (!(input[i] is LayoutInputItem inputItem))
                            {
                                continue;
                            }
                            LayoutItemField? input_field = null;
                            if (!(inputItem.Item is LayoutItemField tmp))
                            {
                                continue;
                            }
                            else
                            {
                                input_field = tmp;
                            }
                            if (input_field != null)
                            {
                                if (allFields.Contains(input_field))
                                {
                                    allowDisplay = false;
                                }
                            }
                        }

                        foreach (LayoutItemField isInputField in allFields)
                        {
                            if (isInputField is LayoutItemPrintQuantity)
                            {
                                allowDisplay = false;
                                break;
                            }
                        }

                        if (allowDisplay)
                        {
                            hash.Add(field);
                        }
                    }
                }
            }

            return hash;
        }

        /// <summary>
        /// Setup combo display mode.
        /// </summary>
        /// <param name="comboBox">combobox for editting</param>
        /// <param name="rowIndex">editting combobox index</param>
        private void SetupInputGridComboEditDisplayMode(DataGridViewComboBoxEditingControl comboBox, int rowIndex)
        {
            comboBox.Items.Clear();
            LayoutInput layoutInput = mLayout.GetInput();
            IList<object> list = layoutInput.Items;

            if (rowIndex >= 0 && rowIndex < list.Count)
            {
                DisplayModeTypes[] supportedDisplayModes;
                DisplayModeTypes displayMode;
                object input = list[rowIndex];
                if (input is LayoutInputItem)
                {
                    LayoutInputItem displayItem = (LayoutInputItem)input;
                    supportedDisplayModes = displayItem.SupportedDisplayModes;
                    displayMode = displayItem.DisplayMode;
                }
                else if (input is LayoutInputSmartDisplay displayItem)
                {
                    supportedDisplayModes = displayItem.SupportedDisplayModes;
                    displayMode = displayItem.DisplayMode;
                }
                else
                {
                    supportedDisplayModes = new DisplayModeTypes[0];
                    displayMode = DisplayModeTypes.DontCare;
                }

                foreach (DisplayModeTypes type in supportedDisplayModes)
                {
                    string name = GetDisplayModeString(type, input);
                    comboBox.Items.Add(name);
                }

                string selectedDisplayMode = GetDisplayModeString(displayMode, input);
                int foundIndex = comboBox.Items.IndexOf(selectedDisplayMode);
                if (foundIndex >= 0)
                {
                    comboBox.SelectedIndex = foundIndex;
                }
            }
        }

        /// <summary>
        /// 制御文項目を入力グリッド（データビューグリッドコントロール）に設定
        /// </summary>
        public void SetInputGrid()
        {
            LayoutInput layoutInput = mLayout.GetInput();
            IList<object> list = layoutInput.Items;
            int rowIndex = 0;
            for (int i = 0; i < list.Count; i++)
            {
                object obj = list[i];
                int itemNo = i + 1;
                if (SetInputGrid(rowIndex, itemNo, obj))
                {
                    rowIndex++;
                }
            }

            while (dataGridViewInput.Rows.Count > rowIndex)
            {
                dataGridViewInput.Rows.RemoveAt(dataGridViewInput.Rows.Count - 1);
            }
        }

        /// <summary>
        /// showing input grid (LayoutInputItem, LayoutInputSmartDisplay).
        /// </summary>
        /// <param name="rowIndex">show row index</param>
        /// <param name="itemNo">input number</param>
        /// <param name="inputItem">LayoutInputItem or LayoutInputSmartDisplay</param>
        private bool SetInputGrid(int rowIndex, int itemNo, object inputItem)
        {
            if (inputItem is LayoutInputItem)
            {
                LayoutInputItem layoutInputItem = (LayoutInputItem)inputItem;
                string itemName;
                LayoutItem? layoutItem = layoutInputItem.Item;
                if (layoutItem == null)
                {
                    itemName = string.Empty;
                }
                else
                {
                    itemName = layoutItem.Name;
                }
                while (rowIndex >= dataGridViewInput.Rows.Count)
                {
                    dataGridViewInput.Rows.Add();
                }
                DataGridViewRow row = dataGridViewInput.Rows[rowIndex];
                row.HeaderCell.Value = itemNo.ToString(CultureInfo.InvariantCulture);
                row.Cells[dataGridViewComboBoxColumnName.Index].Value = itemName;
                row.Cells[dataGridViewTextBoxColumnKind.Index].Value = Strings.InputTypesInput;
                ShowFieldData(itemName, row.Cells[dataGridViewTextBoxColumnData.Index]);
                if (!isSupportedDisplayMode(layoutInputItem.SupportedDisplayModes, layoutInputItem.DisplayMode))
                {
                    layoutInputItem.DisplayMode = DisplayModeTypes.DontCare;
                }
                row.Cells[dataGridViewComboBoxColumnDisplayMode.Index].Value = GetDisplayModeString(layoutInputItem.DisplayMode, layoutItem);
                row.Cells[dataGridViewTextBoxColumnKind.Index].ReadOnly = true;
                row.Cells[dataGridViewComboBoxColumnName.Index].ReadOnly = true;
                row.Cells[dataGridViewTextBoxColumnData.Index].ReadOnly = true;
                DisplayModeTypes[] types = layoutInputItem.SupportedDisplayModes;
                row.Cells[dataGridViewComboBoxColumnDisplayMode.Index].ReadOnly = (types.Length <= 0);

                // セルに表示されるデータを更新
                dataGridViewInput.InvalidateRow(rowIndex);
                return true;
            }
            else if (inputItem is LayoutInputSmartDisplay displayItem)
            {
                string? item = displayItem.FieldName;
                while (rowIndex >= dataGridViewInput.Rows.Count)
                {
                    dataGridViewInput.Rows.Add();
                }
                DataGridViewRow row = dataGridViewInput.Rows[rowIndex];
                row.HeaderCell.Value = itemNo.ToString(CultureInfo.InvariantCulture);
                row.Cells[dataGridViewComboBoxColumnName.Index].Value = item;
                row.Cells[dataGridViewTextBoxColumnKind.Index].Value = Strings.InputTypesFieldReference;
                ShowFieldData(item, row.Cells[dataGridViewTextBoxColumnData.Index]);
                if (!isSupportedDisplayMode(displayItem.SupportedDisplayModes, displayItem.DisplayMode))
                {
                    displayItem.DisplayMode = DisplayModeTypes.DontCare;
                }
                row.Cells[dataGridViewComboBoxColumnDisplayMode.Index].Value = GetDisplayModeString(displayItem.DisplayMode, inputItem);
                row.Cells[dataGridViewTextBoxColumnKind.Index].ReadOnly = true;
                row.Cells[dataGridViewComboBoxColumnName.Index].ReadOnly = false;
                row.Cells[dataGridViewTextBoxColumnData.Index].ReadOnly = true;
                DisplayModeTypes[] types = displayItem.SupportedDisplayModes;
                row.Cells[dataGridViewComboBoxColumnDisplayMode.Index].ReadOnly = (types.Length <= 0);

                // セルに表示されるデータを更新
                dataGridViewInput.InvalidateRow(rowIndex);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Select the specified grid cell.
        /// </summary>
        /// <param name="rowIndex">set row index</param>
        /// <param name="column">set column</param>
        private void SelectInputGridCell(int rowIndex, DataGridViewColumn? column)
        {
            if (rowIndex < 0 || rowIndex >= dataGridViewInput.Rows.Count)
            {
                return;
            }

            DataGridViewRow row = dataGridViewInput.Rows[rowIndex];
            if (row != null && column != null)
            {
                DataGridViewCell cell = row.Cells[column.Index];
                if (cell.Visible)
                {
                    dataGridViewInput.CellEnter -= dataGridViewInput_CellEnter;

                    try
                    {
                        dataGridViewInput.Rows[cell.RowIndex].Selected = false;
                        if (dataGridViewInput.CurrentCell == cell)
                        {
                            dataGridViewInput.CurrentCell = null;
                        }
                        dataGridViewInput.CurrentCell = cell;
                        dataGridViewInput.Select();
                    }
                    finally
                    {
                        dataGridViewInput.CellEnter += dataGridViewInput_CellEnter;
                    }
                }
            }
        }

        /// <summary>
        /// Select the specified grid row.
        /// </summary>
        /// <param name="rowIndex">set row index</param>
        private void SelectInputGridRow(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= dataGridViewInput.Rows.Count)
            {
                return;
            }

            DataGridViewRow row = dataGridViewInput.Rows[rowIndex];
            if (row != null)
            {
                DataGridViewColumn? dataGridViewColumn = null;
                foreach (DataGridViewColumn item in dataGridViewInput.Columns)
                {
                    if (item.Visible)
                    {
                        dataGridViewColumn = item;
                        break;
                    }
                }
                if (dataGridViewColumn != null)
                {
                    dataGridViewInput.CurrentCell = row.Cells[dataGridViewColumn.Index];
                }
                row.Selected = false;
                row.Selected = true;
            }
        }

        /// <summary>
        /// 制御文項目の情報を取得し、表示する
        /// </summary>
        /// <param name="fieldName">フィールド名</param>
        /// <param name="cell">設定するセル</param>
        private void ShowFieldData(string fieldName, DataGridViewCell cell)
        {
            Edit.EditField? editField;
            Edit.EditField.EditResultType editResult;
            Color color;
            string text;

            LayoutItem? layoutItem = mLayout.GetItem(fieldName);
            LayoutItemField? field = layoutItem as LayoutItemField;
            if (field == null)
            {
                editField = null;
            }
            else
            {
                editField = field.GetEditField(LayoutItem.EditMode.Preview);
                if (field is LayoutItemBarcode barcode)
                {
                    if (editField.Result != Edit.EditField.EditResultType.Error)
                    {
                        Edit.EditField editBarcode = barcode.GetEditBarcode(LayoutItem.EditMode.Preview);
                        if (editBarcode.Result == Edit.EditField.EditResultType.Error)
                        {
                            editField = editBarcode;
                        }
                    }
                    if (editField.Result != Edit.EditField.EditResultType.Error)
                    {
                        if (barcode.OCR)
                        {
                            Edit.EditField editBarcodeOCR = barcode.GetEditBarcodeOCR(LayoutItem.EditMode.Preview);
                            if (editBarcodeOCR.Result == Edit.EditField.EditResultType.Error)
                            {
                                editField = editBarcodeOCR;
                            }
                        }
                    }
                }
            }

            if (editField == null)
            {
                text = string.Empty;
                editResult = Edit.EditField.EditResultType.Error;
            }
            else
            {
                try
                {
                    text = editField.Text;
                    editResult = editField.Result;
                }
                catch
                {
                    text = string.Empty;
                    editResult = Edit.EditField.EditResultType.Error;
                }
            }

            if (field == null)
            {
                color = Color.Black;
            }
            else if (field is LayoutItemPrintQuantity)
            {
                text = string.Empty;
                color = field.NoDataColor;
            }
            else if (editResult != Edit.EditField.EditResultType.Error)
            {
                if (string.IsNullOrEmpty(text.Trim()))
                {
                    if (field is LayoutItemLayoutName
                        || field is LayoutItemPresetName
                        || field is LayoutItemPrinterNo
                        || field is LayoutItemScanDataSetField)
                    {
                        text = field.Name.TrimStart(' ');
                    }
                    else
                    {
                        text = Edit.EditField.GetFieldName(field);
                    }
                    color = field.NoDataColor;
                }
                else
                {
                    color = field.PrintColor;
                }
            }
            else
            {
                text = Edit.EditField.GetErrorText();
                if (field == null)
                {
                    color = Color.Red;
                }
                else
                {
                    color = field.ErrorColor;
                }
            }
            cell.Value = text;
            cell.Style.ForeColor = color;
        }

        /// <summary>
        /// 拡張表示様式のEnum値を文字列に変換する
        /// </summary>
        /// <param name="displayMode">変換対象のEnum値</param>
        /// <returns>変換結果の文字列</returns>
        private string GetDisplayModeString(DisplayModeTypes displayMode)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(DisplayModeTypes));
            if (converter == null)
            {
                return string.Empty;
            }

            return converter.ConvertToString(displayMode)!;
        }

        /// <summary>
        /// 拡張表示様式のEnum値を、対象フィールドに応じて文字列に変換する
        /// </summary>
        /// <param name="displayMode">変換対象のEnum値</param>
        /// <param name="item">対象フィールド</param>
        /// <returns>変換結果の文字列</returns>
        private string GetDisplayModeString(DisplayModeTypes displayMode, object? item)
        {
            LayoutItemField? field = null;
            if (item is LayoutItemField field1)
            {
                field = field1;
            }
            else if (item is LayoutInputItem inputItem)
            {
                if (inputItem.Item is LayoutItemField field2)
                {
                    field = (LayoutItemField)field2;
                }
            }

            if (DisplayModeTypes.DontCare.Equals(displayMode))
            {
                if (field != null && field.TableConversion)
                {
                    return GetDisplayModeString(displayMode);
                }
                return string.Empty;
            }

            return GetDisplayModeString(displayMode);
        }

        /// <summary>
        /// 拡張表示様式の文字列をEnum値に変換する
        /// </summary>
        /// <param name="name">変換対象の文字列</param>
        /// <returns>変換結果のEnum値</returns>
        private DisplayModeTypes GetDisplayMode(string name)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(DisplayModeTypes));
            if (converter == null)
            {
                return DisplayModeTypes.DontCare;
            }

            return (DisplayModeTypes)converter.ConvertFromString(name)!;
        }

        private bool isSupportedDisplayMode(DisplayModeTypes[] supportedDisplayModes, DisplayModeTypes previousDisplayMode)
        {
            bool bRet = false;

            foreach (DisplayModeTypes item in supportedDisplayModes)
            {
                if (item == previousDisplayMode)
                {
                    bRet = true;
                    break;
                }
            }

            return bRet;
        }

        /// <summary>
        /// 移動する制御文項目グリッドの列の対象を取得する
        /// </summary>
        /// <param name="propertyName">プロパティ名（英語）</param>
        /// <returns>移動対象の列</returns>
        private DataGridViewColumn? GetInputGridColumn(string propertyName)
        {
            DataGridViewColumn? column;
            if (propertyName == "DisplayType")
            {
                column = dataGridViewTextBoxColumnKind;
            }
            else if (propertyName == "FieldName")
            {
                column = dataGridViewComboBoxColumnName;
            }
            else if (propertyName == "DisplayMode")
            {
                column = dataGridViewComboBoxColumnDisplayMode;
            }
            else
            {
                column = null;
            }
            return column;
        }
        #endregion
    }
}
