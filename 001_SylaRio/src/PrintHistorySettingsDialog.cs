/*
 * Lets the user edit a print history list in a fixed-height grid, one row per item: a field chosen
 * from a combo box, a start byte, a byte length and a read-only sample of the bytes those select.
 * Each cell edit is written directly into the LayoutPrintHistory passed to the constructor during
 * CellValidating, not when OK is pressed. After every change the affected rows, the total length
 * label and the row buttons are refreshed from that object. The Add, Delete, Up and Down buttons
 * change the item list, then rebuild the whole grid. OK checks every available item, drops
 * unavailable ones and hands the list to the Save delegate. The shared mDataLoading flag is raised
 * while code fills the grid, so the edit and selection handlers ignore the events that filling
 * raises.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace SylaRio
{
	public class PrintHistorySettingsDialog : Form
	{
		/// <summary>
		/// Returning true lets OK close the dialog with DialogResult.OK; returning false keeps it
		/// open.
		/// </summary>
		public delegate bool SaveDelegate(DalleTro.Elements.LayoutPrintHistory printHistory);

		/// <summary>
		/// When no handler is assigned, OK closes the dialog without any save callback.
		/// </summary>
		public SaveDelegate Save;

		/// <summary>
		/// Number of grid rows, which is fixed no matter how many items exist; item i is always
		/// shown in row i.
		/// </summary>
		private int RowCount;
		private DalleTro.Elements.LayoutPrintHistory mPrintHistory;
		/// <summary>
		/// True while code is writing to the grid; CellBeginEdit, CellValidating and
		/// UpdateRowOperationButtons return at once while it is set.
		/// </summary>
		private bool mDataLoading;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer generated code

		/// <summary>
		/// Users cannot add or delete grid rows, so rows come only from RowCount in code;
		/// EditOnEnter starts editing as soon as a cell gets focus, which is when CellBeginEdit
		/// applies its rules.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintHistorySettingsDialog));
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonUp = new System.Windows.Forms.Button();
			this.buttonDown = new System.Windows.Forms.Button();
			this.labelTotalLength = new System.Windows.Forms.Label();
			this.labelTotalUnit = new System.Windows.Forms.Label();
			this.labelTotalTitle = new System.Windows.Forms.Label();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewItems = new SylaRio.DataGridViewEx();
			this.dataGridViewComboBoxColumnFieldName = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.dataGridViewTextBoxColumnStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumnLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumnSample = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewItems)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.CausesValidation = false;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonAdd
			// 
			resources.ApplyResources(this.buttonAdd, "buttonAdd");
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonDelete
			// 
			resources.ApplyResources(this.buttonDelete, "buttonDelete");
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonUp
			// 
			resources.ApplyResources(this.buttonUp, "buttonUp");
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.UseVisualStyleBackColor = true;
			this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
			// 
			// buttonDown
			// 
			resources.ApplyResources(this.buttonDown, "buttonDown");
			this.buttonDown.Name = "buttonDown";
			this.buttonDown.UseVisualStyleBackColor = true;
			this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
			// 
			// labelTotalLength
			// 
			resources.ApplyResources(this.labelTotalLength, "labelTotalLength");
			this.labelTotalLength.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelTotalLength.Name = "labelTotalLength";
			// 
			// labelTotalUnit
			// 
			resources.ApplyResources(this.labelTotalUnit, "labelTotalUnit");
			this.labelTotalUnit.Name = "labelTotalUnit";
			// 
			// labelTotalTitle
			// 
			resources.ApplyResources(this.labelTotalTitle, "labelTotalTitle");
			this.labelTotalTitle.Name = "labelTotalTitle";
			// 
			// dataGridViewTextBoxColumn1
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn2
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn3
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewItems
			// 
			this.dataGridViewItems.AllowUserToAddRows = false;
			this.dataGridViewItems.AllowUserToDeleteRows = false;
			resources.ApplyResources(this.dataGridViewItems, "dataGridViewItems");
			this.dataGridViewItems.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			this.dataGridViewItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewComboBoxColumnFieldName,
            this.dataGridViewTextBoxColumnStart,
            this.dataGridViewTextBoxColumnLength,
            this.dataGridViewTextBoxColumnSample});
			this.dataGridViewItems.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dataGridViewItems.MultiSelect = false;
			this.dataGridViewItems.Name = "dataGridViewItems";
			this.dataGridViewItems.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewItems_CellBeginEdit);
			this.dataGridViewItems.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewItems_CellValidating);
			this.dataGridViewItems.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewItems_DataError);
			this.dataGridViewItems.SelectionChanged += new System.EventHandler(this.dataGridViewItems_SelectionChanged);
			// 
			// dataGridViewComboBoxColumnFieldName
			// 
			this.dataGridViewComboBoxColumnFieldName.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
			resources.ApplyResources(this.dataGridViewComboBoxColumnFieldName, "dataGridViewComboBoxColumnFieldName");
			this.dataGridViewComboBoxColumnFieldName.Name = "dataGridViewComboBoxColumnFieldName";
			// 
			// dataGridViewTextBoxColumnStart
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumnStart, "dataGridViewTextBoxColumnStart");
			this.dataGridViewTextBoxColumnStart.Name = "dataGridViewTextBoxColumnStart";
			this.dataGridViewTextBoxColumnStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumnLength
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumnLength, "dataGridViewTextBoxColumnLength");
			this.dataGridViewTextBoxColumnLength.Name = "dataGridViewTextBoxColumnLength";
			this.dataGridViewTextBoxColumnLength.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumnSample
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumnSample, "dataGridViewTextBoxColumnSample");
			this.dataGridViewTextBoxColumnSample.Name = "dataGridViewTextBoxColumnSample";
			this.dataGridViewTextBoxColumnSample.ReadOnly = true;
			this.dataGridViewTextBoxColumnSample.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// PrintHistorySettingsDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AcceptButton = this.buttonOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelTotalTitle);
			this.Controls.Add(this.labelTotalUnit);
			this.Controls.Add(this.labelTotalLength);
			this.Controls.Add(this.dataGridViewItems);
			this.Controls.Add(this.buttonDown);
			this.Controls.Add(this.buttonUp);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.HelpButton = true;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintHistorySettingsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PrintHistorySettingsDialog_KeyDown);
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.PrintHistorySettingsDialog_HelpButtonClicked);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.PrintHistorySettingsDialog_HelpRequested);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewItems)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();		
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonUp;
		private System.Windows.Forms.Button buttonDown;
		private DataGridViewEx dataGridViewItems;
		private System.Windows.Forms.Label labelTotalLength;
		private System.Windows.Forms.Label labelTotalUnit;
		private System.Windows.Forms.Label labelTotalTitle;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumnFieldName;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnStart;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnLength;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnSample;
		#endregion

		/// <summary>
		/// readOnly is applied only by disabling the OK button.
		/// </summary>
		public PrintHistorySettingsDialog(DalleTro.Elements.LayoutPrintHistory printHistory, bool readOnly)
		{
			InitializeComponent();

			// Taken after InitializeComponent has applied the resources, so the designed size
			// becomes the smallest size the user can drag to.
			MinimumSize = Size;

			mPrintHistory = printHistory;

			Properties.Settings settings = Properties.Settings.Default;
			if (settings.ToolType == Properties.ToolTypes.ELabeDesigner)
			{
				RowCount = 99;
			}
			else
			{
				RowCount = 16;
			}

			buttonOK.Enabled = !readOnly;

			// This must come after mPrintHistory and RowCount are set, because the grid is sized
			// from RowCount and filled from mPrintHistory.
			LoadPrintHistory();
		}

		/// <summary>
		/// KeyPreview is on, so Escape reaches the form even while a grid cell is being edited.
		/// </summary>
		private void PrintHistorySettingsDialog_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == Keys.Escape)
				{
					DialogResult = DialogResult.Cancel;
					e.Handled = true;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void PrintHistorySettingsDialog_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			try
			{
				// Cancelling stops the default context-help cursor mode, so the help opens
				// straight away.
				e.Cancel = true;

				ShowHelp();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void PrintHistorySettingsDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			try
			{
				// Marking it handled keeps the request from being passed on to parent controls.
				hlpevent.Handled = true;

				ShowHelp();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void dataGridViewItems_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				UpdateRowOperationButtons();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Decides which cells may enter edit mode; returning with e.Cancel set to true keeps the
		/// cell read-only for this attempt.
		/// </summary>
		private void dataGridViewItems_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (mDataLoading)
			{
				return;
			}

			try
			{
				// A fully selected row, the state the row buttons leave behind, is not edited.
				if (dataGridViewItems.Rows[e.RowIndex].Selected)
				{
					e.Cancel = true;
					return;
				}

				DalleTro.Elements.LayoutPrintHistoryItem printHistoryItem = GetPrintHistoryItem(e.RowIndex);
				// Past the last item, only the first empty row can be started, and only through
				// the field-name column. For example, with three available items, row 3 may take a
				// field name, but row 4 is refused because row 3 still has no item.
				if (printHistoryItem == null)
				{
					if (((e.RowIndex - 1) < 0) || (GetPrintHistoryItem(e.RowIndex - 1)?.IsAvailable ?? false))
					{
						if (e.ColumnIndex != dataGridViewComboBoxColumnFieldName.Index)
						{
							e.Cancel = true;
							return;
						}
					}
					else
					{
						e.Cancel = true;
						return;
					}
				}
				else if (e.ColumnIndex == dataGridViewTextBoxColumnStart.Index)
				{
					if (!printHistoryItem.IsEnabledItemStart)
					{
						e.Cancel = true;
						return;
					}

					// This limits how many characters can be typed, not the numeric value. For
					// example, a StartMax of 120 gives "120", so at most 3 characters.
					int startMax = printHistoryItem.StartMax;
					string start = startMax.ToString("D", CultureInfo.InvariantCulture);

					DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)dataGridViewItems[dataGridViewTextBoxColumnStart.Index, e.RowIndex];
					cell.MaxInputLength = start.Length;
				}
				else if (e.ColumnIndex == dataGridViewTextBoxColumnLength.Index)
				{
					if (!printHistoryItem.IsEnabledItemLength)
					{
						e.Cancel = true;
						return;
					}

					int lengthMax = printHistoryItem.LengthMax;
					string length = lengthMax.ToString("D", CultureInfo.InvariantCulture);

					DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)dataGridViewItems[dataGridViewTextBoxColumnLength.Index, e.RowIndex];
					cell.MaxInputLength = length.Length;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Pushes the typed value into the model before the grid accepts it; setters that throw are
		/// reported below and keep the cell in edit mode.
		/// </summary>
		private void dataGridViewItems_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if (mDataLoading)
			{
				return;
			}

			try
			{
				DalleTro.Elements.LayoutPrintHistoryItem printHistoryItem = GetPrintHistoryItem(e.RowIndex);

				if (e.ColumnIndex == dataGridViewComboBoxColumnFieldName.Index)
				{
					string fieldName = (e.FormattedValue != null) ? e.FormattedValue.ToString() : null;

					if (printHistoryItem == null)
					{
						// A non-empty name on an empty row creates the item; an empty name on such
						// a row creates nothing.
						if (!string.IsNullOrEmpty(fieldName) && (mPrintHistory != null))
						{
							printHistoryItem = mPrintHistory.AddNewItem(fieldName);
						}
					}
					else
					{
						printHistoryItem.FieldName = fieldName;
					}
				}
				else if (e.ColumnIndex == dataGridViewTextBoxColumnStart.Index)
				{
					if (printHistoryItem != null)
					{
						int start;
						try
						{
							// Text that does not convert, such as letters or an empty string, is
							// stored as 0 rather than rejected.
							start = Convert.ToInt32(e.FormattedValue, CultureInfo.InvariantCulture);
						}
						catch
						{
							start = 0;
						}

						printHistoryItem.Start = start;
					}
				}
				else if (e.ColumnIndex == dataGridViewTextBoxColumnLength.Index)
				{
					if (printHistoryItem != null)
					{
						int length;
						try
						{
							length = Convert.ToInt32(e.FormattedValue, CultureInfo.InvariantCulture);
						}
						catch
						{
							length = 0;
						}

						printHistoryItem.Length = length;
					}
				}

				// Other cells in the row depend on this value, so the sample and the total length
				// are recomputed after every accepted edit.
				UpdateDataGridViewPrintHistoryData(e.RowIndex);
				UpdateTotalLength();
			}
			catch (Exception ex)
			{
				// For a field-name error, only an OK-only warning is shown and the cell is always
				// reverted. For start or length errors, the user can choose OK to go on editing
				// the typed text, or Cancel to revert it.
				DialogResult result;

				if (e.ColumnIndex == dataGridViewComboBoxColumnFieldName.Index)
				{
					MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					result = DialogResult.Cancel;
				}
				else
				{
					result = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
						MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				}

				if (result == DialogResult.Cancel)
				{
					//セルが未入力状態だと、入力セルにフォーカスが設定できなくなることがあるため、編集状態を解除する。
					dataGridViewItems.RefreshEdit();
				}

				e.Cancel = true;
			}
		}

		/// <summary>
		/// Raised when the grid cannot format or parse a value, such as a name not in the combo
		/// list; the cell is cleared instead of showing an exception.
		/// </summary>
		private void dataGridViewItems_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			//エラーを発生させないように、エラー時はNULLとする。
			e.ThrowException = false;
			dataGridViewItems[e.ColumnIndex, e.RowIndex].Value = null;
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			try
			{
				// Each row button works only on the first selected row; with no history or no
				// selection it does nothing.
				if (mPrintHistory == null)
				{
					return;
				}

				DataGridViewSelectedRowCollection rows = dataGridViewItems.SelectedRows;
				if (rows.Count <= 0)
				{
					return;
				}

				int index = rows[0].Index;

				// Inserts an empty item at the selected position, pushing that item and those
				// after it down one row.
				mPrintHistory.InsertNewItem(index, null);

				try
				{
					mDataLoading = true;
					UpdateDataGridViewPrintHistoryData();

					// Selecting the cell and then the row leaves the new item's row highlighted at
					// the same index; mDataLoading is still raised so these selections do not run
					// the button logic early.
					dataGridViewItems[0, index].Selected = true;
					dataGridViewItems.Rows[index].Selected = true;
				}
				finally
				{
					mDataLoading = false;
				}

				UpdateRowOperationButtons();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void buttonDelete_Click(object sender, EventArgs e)
		{
			try
			{
				if (mPrintHistory == null)
				{
					return;
				}

				DataGridViewSelectedRowCollection rows = dataGridViewItems.SelectedRows;
				if (rows.Count <= 0)
				{
					return;
				}

				int index = rows[0].Index;

				mPrintHistory.RemoveItemAt(index);
				// After the removal, any trailing unavailable items are dropped as well.
				mPrintHistory.RemoveLastUnavailableItems();

				try
				{
					mDataLoading = true;
					UpdateDataGridViewPrintHistoryData();

					// Keeps the selection on the same row index, clamped to the last item and then
					// to 0. For example, deleting index 2 of 3 items selects row 1; deleting the
					// only item gives Math.Min(0, -1) = -1, raised to 0.
					int selectedIndex = Math.Min(index, mPrintHistory.Items.Count - 1);
					selectedIndex = Math.Max(selectedIndex, 0);
					dataGridViewItems[0, selectedIndex].Selected = true;
					dataGridViewItems.Rows[selectedIndex].Selected = true;
				}
				finally
				{
					mDataLoading = false;
				}

				UpdateRowOperationButtons();
				UpdateTotalLength();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void buttonUp_Click(object sender, EventArgs e)
		{
			try
			{
				if (mPrintHistory == null)
				{
					return;
				}

				DataGridViewSelectedRowCollection rows = dataGridViewItems.SelectedRows;
				if (rows.Count <= 0)
				{
					return;
				}

				int index = rows[0].Index;

				// The Up button is enabled only when the row index is greater than 0, so index - 1
				// is a valid row.
				mPrintHistory.MoveItemUp(index);
				mPrintHistory.RemoveLastUnavailableItems();

				try
				{
					mDataLoading = true;
					UpdateDataGridViewPrintHistoryData();

					dataGridViewItems[0, index - 1].Selected = true;
					dataGridViewItems.Rows[index - 1].Selected = true;
				}
				finally
				{
					mDataLoading = false;
				}

				UpdateRowOperationButtons();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void buttonDown_Click(object sender, EventArgs e)
		{
			try
			{
				if (mPrintHistory == null)
				{
					return;
				}

				DataGridViewSelectedRowCollection rows = dataGridViewItems.SelectedRows;
				if (rows.Count <= 0)
				{
					return;
				}

				int index = rows[0].Index;

				// The Down button is enabled only below the last grid row, so index + 1 is a valid
				// row.
				mPrintHistory.MoveItemDown(index);

				try
				{
					mDataLoading = true;
					UpdateDataGridViewPrintHistoryData();

					dataGridViewItems[0, index + 1].Selected = true;
					dataGridViewItems.Rows[index + 1].Selected = true;
				}
				finally
				{
					mDataLoading = false;
				}

				UpdateRowOperationButtons();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Checks field name, start and length of each available item in row order. The first
		/// failure selects that cell, opens it for editing, shows the message and sets DialogResult
		/// to None to keep the dialog open.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				int rowCount = dataGridViewItems.RowCount;
				for (int i = 0; i < rowCount; i++)
				{
					DalleTro.Elements.LayoutPrintHistoryItem printHistoryItem = GetPrintHistoryItem(i);
					if (printHistoryItem?.IsAvailable == true)
					{
						try
						{
							printHistoryItem.ValidateFieldName();
						}
						catch (Exception ex)
						{
							dataGridViewItems[dataGridViewComboBoxColumnFieldName.Index, i].Selected = true;
							dataGridViewItems.BeginEdit(true);
							MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							DialogResult = DialogResult.None;
							return;
						}

						try
						{
							printHistoryItem.ValidateStart();
						}
						catch (Exception ex)
						{
							dataGridViewItems[dataGridViewTextBoxColumnStart.Index, i].Selected = true;
							dataGridViewItems.BeginEdit(true);
							MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							DialogResult = DialogResult.None;
							return;
						}

						try
						{
							printHistoryItem.ValidateLength();
						}
						catch (Exception ex)
						{
							dataGridViewItems[dataGridViewTextBoxColumnLength.Index, i].Selected = true;
							dataGridViewItems.BeginEdit(true);
							MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							DialogResult = DialogResult.None;
							return;
						}
					}
				}

				// This runs before Save, so the items are already removed from mPrintHistory even
				// if Save returns false and the dialog stays open.
				mPrintHistory?.RemoveAllUnavailableItems();

				if (Save == null)
				{
					DialogResult = DialogResult.OK;
				}
				else
				{
					if (Save(mPrintHistory))
					{
						DialogResult = DialogResult.OK;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.None;
			}
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);

			// The grid scales everything except the row header and fixed-width columns, so those
			// are scaled here. For example, a factor of 1.5 turns a 40-pixel header into 60
			// pixels.
			if (ScaleChildren && ((specified & BoundsSpecified.Width) == BoundsSpecified.Width))
			{
				//ヘッダを除く部分は自動でリサイズされるようだ。
				dataGridViewItems.RowHeadersWidth = (int)((double)dataGridViewItems.RowHeadersWidth * factor.Width);
				foreach (DataGridViewColumn column in dataGridViewItems.Columns)
				{
					// Columns are scaled when they are None, or when they are NotSet and the grid
					// itself does no auto-sizing; && binds before ||.
					if ((column.AutoSizeMode == DataGridViewAutoSizeColumnMode.None)
						|| ((column.AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet))
							&& (dataGridViewItems.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None))
					{
						column.Width = (int)((double)column.Width * factor.Width);
					}
				}
			}
		}

		/// <summary>
		/// The combo items are filled before the rows, so the field-name values written into the
		/// rows can match a combo entry.
		/// </summary>
		protected void LoadPrintHistory()
		{
			try
			{
				mDataLoading = true;
				InitializeDataGridView();
				UpdateDataGridViewPrintHistoryData();
			}
			finally
			{
				mDataLoading = false;
			}

			UpdateRowOperationButtons();
			UpdateTotalLength();
		}

		private void InitializeDataGridView()
		{
			// Saving and restoring the flag lets this run inside another loading block without
			// clearing the flag early.
			bool dataLoading = mDataLoading;
			try
			{
				mDataLoading = true;
				dataGridViewItems.TopLeftHeaderCell.Value = Language.Strings.GridRowHeaderTitle;
				SetComboBoxFieldItems();
			}
			finally
			{
				mDataLoading = dataLoading;
			}
		}

		/// <summary>
		/// Fills the field-name combo with the names of layout fields that may be selected for
		/// print history. Nothing is added if there is no history or no finder.
		/// </summary>
		private void SetComboBoxFieldItems()
		{
			if (mPrintHistory == null)
			{
				return;
			}

			DalleTro.Finder.LayoutItemFinder finder = mPrintHistory.LayoutFinder;
			if (finder == null)
			{
				return;
			}

			DataGridViewComboBoxCell.ObjectCollection items = dataGridViewComboBoxColumnFieldName.Items;

			bool allowPrinterNo = Properties.Settings.Default.AllowToReferPrinterNo;

			IList<DalleTro.Elements.LayoutItem> layoutItems = finder.AllItems;

			bool exitsDateTime = false;

			foreach (DalleTro.Elements.LayoutItem layoutItem in layoutItems)
			{
				DalleTro.Elements.LayoutItemField layoutItemField = layoutItem as DalleTro.Elements.LayoutItemField;
				if (layoutItemField == null)
				{
					continue;
				}

				bool enabled;
				if ((layoutItem is DalleTro.Elements.LayoutItemLayoutNo) || (layoutItem is DalleTro.Elements.LayoutItemLayoutName))
				{
					enabled = layoutItemField.IsAllowPrintHistory;

					// Layout number and layout name need IsAllowPrintHistory first. In a preset
					// layout, the name also has to be referred to, and the number is then kept. In
					// a normal layout, the number is excluded.
					if (enabled)
					{
						if (finder?.IsPresetLayout ?? false)
						{
							if (!layoutItemField.IsReferredTo)
							{
								enabled = false;
							}

							//プリセット印刷では常にレイアウト番号を印刷できる（半分の4バイトは0を印刷）。
							if (layoutItem is DalleTro.Elements.LayoutItemLayoutNo)
							{
								enabled = true;
							}
						}
						else
						{
							//通常印刷時は従来とおり常に印刷できない。
							if (layoutItem is DalleTro.Elements.LayoutItemLayoutNo)
							{
								enabled = false;
							}
						}
					}
				}
				else if (layoutItem is DalleTro.Elements.LayoutItemPrinterNo)
				{
					// The printer number is offered only when the AllowToReferPrinterNo setting is
					// on and the field allows print history.
					if (allowPrinterNo)
					{
						enabled = layoutItemField.IsAllowPrintHistory;
					}
					else
					{
						enabled = false;
					}
				}
				else
				{
					enabled = layoutItemField.IsAllowPrintHistory;

					if (layoutItemField is DalleTro.Elements.LayoutItemDateTime)
					{
						exitsDateTime = true;
					}
				}

				if (enabled)
				{
					items.Add(layoutItemField.Name);
				}
			}

			// Without any date-time field, the base-date entry is taken back out of the list; the
			// new LayoutItemBaseDate is built only to get its name.
			if (!exitsDateTime)
			{
				var layoutItemBaseDate = new DalleTro.Elements.LayoutItemBaseDate(finder);
				items.Remove(layoutItemBaseDate.Name);
			}
		}

		/// <summary>
		/// Always shows RowCount rows; rows with no item are blank, and with no history the grid is
		/// emptied.
		/// </summary>
		protected void UpdateDataGridViewPrintHistoryData()
		{
			bool dataLoading = mDataLoading;
			try
			{
				mDataLoading = true;

				if (mPrintHistory == null)
				{
					dataGridViewItems.RowCount = 0;
					return;
				}

				dataGridViewItems.RowCount = RowCount;
				for (int i = 0; i < RowCount; i++)
				{
					UpdateDataGridViewPrintHistoryData(i);
				}
			}
			finally
			{
				mDataLoading = dataLoading;
			}
		}

		/// <summary>
		/// Fills one row: a 1-based row number in the header, the item values and a colored sample
		/// taken from the field's design-mode value.
		/// </summary>
		protected void UpdateDataGridViewPrintHistoryData(int index)
		{
			bool dataLoading = mDataLoading;
			try
			{
				mDataLoading = true;

				DataGridViewRow row = dataGridViewItems.Rows[index];

				row.HeaderCell.Value = (index + 1).ToString("D", CultureInfo.InvariantCulture);

				DalleTro.Elements.LayoutPrintHistoryItem printHistoryItem = GetPrintHistoryItem(index);
				// An unavailable item is shown as a blank row, the same as a missing one.
				if ((printHistoryItem != null) && !printHistoryItem.IsAvailable)
				{
					printHistoryItem = null;
				}

				if (printHistoryItem == null)
				{
					foreach (DataGridViewColumn col in dataGridViewItems.Columns)
					{
						row.Cells[col.Index].Value = null;
					}
					return;
				}

				string fieldName = printHistoryItem.FieldName;
				row.Cells[dataGridViewComboBoxColumnFieldName.Index].Value = fieldName;

				row.Cells[dataGridViewTextBoxColumnStart.Index].Value = printHistoryItem.Start;
				row.Cells[dataGridViewTextBoxColumnLength.Index].Value = printHistoryItem.Length;

				DalleTro.Elements.LayoutItemField layoutItemField = printHistoryItem.Field;
				DalleTro.Edit.EditField editField;
				if (layoutItemField == null)
				{
					editField = null;
				}
				else
				{
					// For barcodes, a barcode or OCR check that reports an error replaces the
					// field result, so the sample shows that error.
					editField = layoutItemField.GetEditField(DalleTro.Elements.LayoutItem.EditMode.Design);
					DalleTro.Elements.LayoutItemBarcode layoutItemBarcode = layoutItemField as DalleTro.Elements.LayoutItemBarcode;
					if (layoutItemBarcode != null)
					{
						if (editField.Result != DalleTro.Edit.EditField.EditResultType.Error)
						{
							DalleTro.Edit.EditField editBarcode = layoutItemBarcode.GetEditBarcode(DalleTro.Elements.LayoutItem.EditMode.Design);
							if (editBarcode.Result == DalleTro.Edit.EditField.EditResultType.Error)
							{
								editField = editBarcode;
							}
						}

						if ((editField.Result != DalleTro.Edit.EditField.EditResultType.Error) && layoutItemBarcode.OCR)
						{
							DalleTro.Edit.EditField editBarcodeOCR = layoutItemBarcode.GetEditBarcodeOCR(DalleTro.Elements.LayoutItem.EditMode.Design);
							if (editBarcodeOCR.Result == DalleTro.Edit.EditField.EditResultType.Error)
							{
								editField = editBarcodeOCR;
							}
						}
					}
				}

				string fieldString;
				DalleTro.Edit.EditField.EditResultType result;
				if (editField == null)
				{
					fieldString = string.Empty;
					result = DalleTro.Edit.EditField.EditResultType.Error;
				}
				else
				{
					try
					{
						bool fieldUsed;
						DalleTro.Edit.EncodedString fieldValue =
							DalleTro.Edit.EditField.EditReferenceField(layoutItemField,
								DalleTro.Elements.LayoutItem.EditMode.Design, 1, null, out fieldUsed);
						fieldString = fieldValue.ToString();
						result = editField.Result;
					}
					catch
					{
						fieldString = string.Empty;
						result = DalleTro.Edit.EditField.EditResultType.Error;
					}
				}

				Color color;
				bool valid;

				// A base date that is still in the combo list is shown as valid with its own text
				// even when editing fails; otherwise the row shows the error text in the field's
				// error color, or red when there is no field.
				if ((editField == null) || (result == DalleTro.Edit.EditField.EditResultType.Error))
				{
					bool canInsert = false;
					if (layoutItemField is DalleTro.Elements.LayoutItemBaseDate)
					{
						canInsert = dataGridViewComboBoxColumnFieldName.Items
							.Contains(layoutItemField.Name);
					}

					if (canInsert)
					{
						//レイアウトデータに各時刻項目がないときも、基準日付項目は常に選択可能。
						var layoutItemBaseDate = layoutItemField as DalleTro.Elements.LayoutItemBaseDate;
						fieldString = layoutItemBaseDate.Text;
						result = DalleTro.Edit.EditField.EditResultType.Normal;
						color = dataGridViewItems.ForeColor;
						valid = true;
					}
					else
					{
						if (layoutItemField is DalleTro.Elements.LayoutItemBaseDate)
						{
							// A base date not in the combo list has its name cell blanked.
							row.Cells[dataGridViewComboBoxColumnFieldName.Index].Value = string.Empty;
						}
						fieldString = DalleTro.Edit.EditField.GetErrorText();
						color = (layoutItemField != null) ? layoutItemField.ErrorColor : Color.Red;
						valid = false;
					}
				}
				else if (string.IsNullOrEmpty(fieldString.Trim())) //スペースのみは空扱い
				{
					if ((layoutItemField is DalleTro.Elements.LayoutItemLayoutName)
						|| (layoutItemField is DalleTro.Elements.LayoutItemPresetName)
						|| (layoutItemField is DalleTro.Elements.LayoutItemPrinterNo)
						|| (layoutItemField is DalleTro.Elements.LayoutItemLayoutNo))
					{
						//レイアウト名は名前を表示
						fieldString = layoutItemField.Name.TrimStart(' ');
					}
					else
					{
						//通常はフィールド名
						fieldString = DalleTro.Edit.EditField.GetFieldName(layoutItemField);
					}

					color = layoutItemField.NoDataColor;
					valid = false;
				}
				else
				{
					color = dataGridViewItems.ForeColor;
					valid = true; //縮小による文字切れは判定しない
				}

				if (layoutItemField != null)
				{
					if (valid)
					{
						// Only real values are cut to the item's start and length, so the sample
						// shows exactly the bytes that will be taken.
						fieldString = SubstringOfSample(fieldString, printHistoryItem, layoutItemField.Encoding);
					}
				}

				row.Cells[dataGridViewTextBoxColumnSample.Index].Value = fieldString;
				row.Cells[dataGridViewTextBoxColumnSample.Index].Style.ForeColor = color;
			}
			finally
			{
				mDataLoading = dataLoading;
			}
		}

		private void UpdateTotalLength()
		{
			string text = (mPrintHistory != null) ?
				mPrintHistory.TotalLength.ToString("D", CultureInfo.InvariantCulture) : string.Empty;
			labelTotalLength.Text = text;
		}

		/// <summary>
		/// Sets the button states for the selected row: all four stay off when the row has no item.
		/// </summary>
		private void UpdateRowOperationButtons()
		{
			if (mDataLoading)
			{
				return;
			}

			int rowIndex;
			DalleTro.Elements.LayoutPrintHistoryItem printHistoryItem;

			DataGridViewSelectedRowCollection rows = dataGridViewItems.SelectedRows;
			if (rows.Count == 0)
			{
				rowIndex = -1;
				printHistoryItem = null;
			}
			else
			{
				rowIndex = rows[0].Index;
				printHistoryItem = GetPrintHistoryItem(rowIndex);
			}

			if (printHistoryItem != null)
			{
				// Add is disabled when the last grid row holds an available item, since inserting
				// would push that item past the fixed rows. For example, with RowCount 16 and an
				// item in row 15, Add is off.
				buttonAdd.Enabled = !(GetPrintHistoryItem(dataGridViewItems.RowCount - 1)?.IsAvailable ?? false);
				buttonDelete.Enabled = true;

				if (printHistoryItem.IsAvailable)
				{
					// Up and Down are enabled only for available items, and not at the top row or
					// the bottom grid row.
					buttonUp.Enabled = rowIndex > 0;
					buttonDown.Enabled = rowIndex < (dataGridViewItems.Rows.Count - 1);
				}
				else
				{
					buttonUp.Enabled = false;
					buttonDown.Enabled = false;
				}
			}
			else
			{
				buttonAdd.Enabled = false;
				buttonDelete.Enabled = false;
				buttonUp.Enabled = false;
				buttonDown.Enabled = false;
			}
		}

		/// <summary>
		/// Row index and item index are the same. A negative index, an index past the end, or a
		/// missing history gives null.
		/// </summary>
		private DalleTro.Elements.LayoutPrintHistoryItem GetPrintHistoryItem(int index)
		{
			IList<DalleTro.Elements.LayoutPrintHistoryItem> printHistoryItems =
				mPrintHistory?.Items;

			return ((printHistoryItems != null) && (index >= 0) && (index < printHistoryItems.Count)) ?
				printHistoryItems[index] : null;
		}
		#region Static Functions

		/// <summary>
		/// Start is a 1-based byte position and Length a byte count, clipped to the bytes that
		/// remain. For example, with 10 bytes, Start 3 and Length 20: Math.Min(10 - 3 + 1, 20) = 8,
		/// so bytes 3 to 10 are used; Start 12 gives -1 and an empty sample.
		/// </summary>
		private static string SubstringOfSample(string fieldString, DalleTro.Elements.LayoutPrintHistoryItem printHistoryItem, Encoding encoding)
		{
			string sample;

			byte[] bytes = encoding.GetBytes(fieldString);

			int start = printHistoryItem.Start;
			int length = Math.Min((bytes.Length - start) + 1, printHistoryItem.Length);

			if ((length <= 0) || (start < 1))
			{
				sample = string.Empty;
			}
			else
			{
				byte[] sub = new byte[length];
				// Start - 1 turns the 1-based start byte into an array offset. A Start below 1
				// gives an empty sample above, so this offset is never negative.
				Array.Copy(bytes, (start - 1), sub, 0, length);

				sample = encoding.GetString(sub);
			}

			return sample;
		}
		#endregion

		private void ShowHelp()
		{
			// The string is the help topic key for this dialog.
			DalleTro.Help.HelpInfo.ShowHelp("PrintHistorySettingsDialog");
		}
	}
}
