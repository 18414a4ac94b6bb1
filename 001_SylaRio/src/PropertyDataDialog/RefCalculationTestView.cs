/*
 * Lets the user try out a calculation formula against sample inputs. On load the formula is shown
 * read-only, and SetGrid builds one row per non-null used field, seeding each field's
 * InputValueCaluclationTest from EditReferenceField. Edits in the input column are parsed in
 * CellParsing and CellValidating and written back to that property by SetInputValue. Tab and Enter
 * hop between input cells, both in the grid and inside the editing text box. Test runs the formula
 * on mField in CalculateTest mode and shows either the result or the error in a message box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.Files;

namespace SylaRio.PropertyDataDialog
{
    /// <summary>
    /// 計算式のテストを行う画面です。
    /// </summary>
    public partial class RefCalculationTestView : DetailForm
    {
        /// <summary>
        /// True only while LoadProperty fills the formula box. The finally block resets it even
        /// when SetText throws.
        /// </summary>
        private bool mDataLoading;
        private bool mCurrentObjectChanging;
        private LayoutItemField mField;
        private INotifyPropertyValueChanged mDataWindowNotify;
        private string mFormulaText;
        /// <summary>
        /// This is the caller's list. Grid rows follow its order and null entries get no row. Its
        /// field objects are modified in place, because SetGrid and SetInputValue write their
        /// InputValueCaluclationTest.
        /// </summary>
        private List<LayoutItemField> mUsedFieldEntries;
        private Form mActiveForm;

        /// <summary>
        /// 画面を初期化します。
        /// </summary>
        /// <param name="field">計算式を持つフィールド。</param>
        /// <param name="notify">プロパティ値変更通知先。</param>
        /// <param name="str">計算式。</param>
        /// <param name="oUsedFieldEntries">計算式で使用するフィールド一覧。</param>
        public RefCalculationTestView(LayoutItemField field, INotifyPropertyValueChanged notify, string str, List<LayoutItemField> oUsedFieldEntries)
            : base(field, notify)
        {
            InitializeComponent();
            // Taken after InitializeComponent has applied the designer size, so the window can be
            // enlarged but not shrunk below its designed size.
            this.MinimumSize = this.Size;
            mField = field;
            mDataWindowNotify = notify;
            mFormulaText = str;
            mUsedFieldEntries = oUsedFieldEntries;
        }

        private void RefCalculationTestView_Load(object sender, EventArgs e)
        {
            try
            {
                LoadProperty();
                // Row headers hold the 1-based numbers set in SetGrid, so the corner cell labels
                // that column.
                dataGridViewLayoutItemField.TopLeftHeaderCell.Value = "No";
                SetGrid();
                dataGridViewLayoutItemField.Select();
                DataGridViewRowCollection rows = dataGridViewLayoutItemField.Rows;
                // SetGrid tags every row it adds, so this picks the input cell of the first row
                // when the grid has any. With no rows, no cell is chosen.
                for (int rowIndex = 0, count = rows.Count; rowIndex < count; rowIndex++)
                {
                    if (rows[rowIndex].Tag != null)
                    {
                        dataGridViewLayoutItemField.CurrentCell = dataGridViewLayoutItemField[dataGridViewTextComboImageColumnInputValue.Index, rowIndex];
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// プロパティを画面に読み込みます。
        /// </summary>
        public override void LoadProperty()
        {
            if (mCurrentObjectChanging)
            {
                return;
            }
            try
            {
                mDataLoading = true;
                SetText();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                mDataLoading = false;
            }
        }

        private void SetText()
        {
            // Emptying the box first means the next assignment changes Text even if the box
            // already showed the same formula, unless the formula itself is empty.
            TextBoxFormula.Text = string.Empty;
            TextBoxFormula.Text = mFormulaText;
        }

        private void dataGridViewInput_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Tab and Enter are handled, and only while the current cell is in the input
                // column. Any other key or column falls through to the grid's normal handling.
                if (e.KeyCode != Keys.Tab && e.KeyCode != Keys.Return)
                {
                    return;
                }
                DataGridViewCell currentCell = dataGridViewLayoutItemField.CurrentCell;
                if (currentCell.ColumnIndex != dataGridViewTextComboImageColumnInputValue.Index)
                {
                    return;
                }
                DataGridViewRowCollection rows = dataGridViewLayoutItemField.Rows;
                if (e.Shift)
                {
                    // Walks upward from the row above the current one and stops at the first
                    // tagged row, using e.Handled as the loop exit. From row 3, Shift+Tab lands on
                    // row 2's input cell.
                    for (int rowIndex = currentCell.RowIndex - 1; rowIndex >= 0 && !e.Handled; rowIndex--)
                    {
                        if (rows[rowIndex].Tag != null)
                        {
                            dataGridViewLayoutItemField.CurrentCell = dataGridViewLayoutItemField[currentCell.ColumnIndex, rowIndex];
                            e.Handled = true;
                        }
                    }
                    if (e.Handled)
                    {
                        return;
                    }
                    // When there is no earlier input row, Shift+Tab moves focus to the previous
                    // visible tab-stop control in the form's tab order. It gives up if the walk
                    // comes back around to the grid.
                    if (e.KeyCode == Keys.Tab)
                    {
                        for (Control control = this.GetNextControl(dataGridViewLayoutItemField, false); control != dataGridViewLayoutItemField; control = this.GetNextControl(control, false))
                        {
                            if (control != null && control.TabStop && control.Visible)
                            {
                                control.Select();
                                break;
                            }
                        }
                    }
                    // Marked handled even when nothing moved, so Shift+Enter on the first input
                    // row is swallowed rather than reaching the grid.
                    e.Handled = true;
                }
                else
                {
                    // Forward search. When no later tagged row exists, e.Handled stays false, so
                    // on the last row Tab or Enter keep the grid's default behaviour.
                    for (int rowIndex = currentCell.RowIndex + 1, count = rows.Count; rowIndex < count && !e.Handled; rowIndex++)
                    {
                        if (rows[rowIndex].Tag != null)
                        {
                            dataGridViewLayoutItemField.CurrentCell = dataGridViewLayoutItemField[currentCell.ColumnIndex, rowIndex];
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Layoutアイテムの種別名を取得します。
        /// </summary>
        /// <param name="layoutItem">Layoutアイテム。</param>
        /// <returns>種別名。</returns>
        public static string GetLayoutItemTypeName(LayoutItem layoutItem)
        {
            string typeName;
            // Because is also matches derived types, the first true test wins. Placing
            // LayoutItemGraphicField before LayoutItemGraphic decides the name for any item that
            // matches both.
            if (layoutItem is LayoutItemText)
            {
                typeName = SylaRio.Language.Strings.LayoutItemText;
            }
            else if (layoutItem is LayoutItemBarcode)
            {
                typeName = SylaRio.Language.Strings.LayoutItemBarcode;
            }
            else if (layoutItem is LayoutItemPrice)
            {
                typeName = SylaRio.Language.Strings.LayoutItemPrice;
            }
            else if (layoutItem is LayoutItemDateTime)
            {
                typeName = SylaRio.Language.Strings.LayoutItemDateTime;
            }
            else if (layoutItem is LayoutItemSequence)
            {
                typeName = SylaRio.Language.Strings.LayoutItemSequence;
            }
            else if (layoutItem is LayoutItemGraphicField)
            {
                typeName = SylaRio.Language.Strings.LayoutItemGraphicField;
            }
            else if (layoutItem is LayoutItemGraphic)
            {
                typeName = SylaRio.Language.Strings.LayoutItemGraphic;
            }
            else if (layoutItem is LayoutItemJoinInput)
            {
                // Join inputs take their parent's type name by recursion. An unlisted type, or
                // null, yields an empty string.
                typeName = GetLayoutItemTypeName(((LayoutItemJoinInput)layoutItem).Parent);
            }
            else
            {
                typeName = string.Empty;
            }
            return typeName;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void buttonTest_Click(object sender, EventArgs e)
        {
            try
            {
                string result;
                string errorMessage;
                bool flag = false;
                List<LayoutFileItemCalculateOperator> operators;
                List<LayoutFileItemCalculateOperator> operands;
                // Evaluates the stored formula text in CalculateTest mode. The operator, operand
                // and flag outputs are not used here.
                if (mField.RunExpression(mFormulaText, string.Empty, null, null, LayoutItem.EditMode.CalculateTest, 1, out result, out errorMessage, ref flag, out operators, out operands))
                {
                    TextBoxResult.Text = result;
                }
                else
                {
                    // The error text is thrown so the catch below can show it. TextBoxResult keeps
                    // its previous value on failure.
                    throw new Exception(errorMessage);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void dataGridViewInput_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                // The grid reuses its editing control between edits. Removing each handler before
                // adding it keeps exactly one subscription, instead of gaining one more per edit.
                e.Control.KeyDown -= new KeyEventHandler(dataGridViewInput_KeyDown);
                e.Control.KeyDown += new KeyEventHandler(dataGridViewInput_KeyDown);
                e.Control.PreviewKeyDown -= new PreviewKeyDownEventHandler(EditingControl_PreviewKeyDown);
                e.Control.PreviewKeyDown += new PreviewKeyDownEventHandler(EditingControl_PreviewKeyDown);
                // Column 2 is the input-value column, the third in the designer's AddRange order.
                // A field Length of 20 limits typing to 20 characters, while zero or less leaves
                // MaxLength as it is.
                if (dataGridViewLayoutItemField.CurrentCell.ColumnIndex == 2 && dataGridViewLayoutItemField.CurrentCell.RowIndex >= 0)
                {
                    TextBox textBox = e.Control as TextBox;
                    LayoutItemField field = dataGridViewLayoutItemField.Rows[dataGridViewLayoutItemField.CurrentCell.RowIndex].Tag as LayoutItemField;
                    if (field != null)
                    {
                        int length = field.Length;
                        if (length > 0)
                        {
                            textBox.MaxLength = length;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void EditingControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Only Tab is pre-processed: the edited text is written to the field before the grid
            // moves on. EndEdit runs only if that write succeeded, so a failing value leaves the
            // cell in edit mode.
            if (e.KeyCode != Keys.Tab)
            {
                return;
            }
            bool failed = false;
            try
            {
                SetInputValue(dataGridViewLayoutItemField.CurrentCell.RowIndex, dataGridViewLayoutItemField.EditingControl.Text);
            }
            catch
            {
                failed = true;
            }
            if (!failed)
            {
                dataGridViewLayoutItemField.EndEdit();
            }
        }

        private void dataGridViewInput_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                DataGridViewCell cell = dataGridViewLayoutItemField[e.ColumnIndex, e.RowIndex];
                // Cells not being edited are skipped, so moving through cells without typing
                // writes nothing back.
                if (!cell.IsInEditMode)
                {
                    return;
                }
                object oldValue = cell.Value;
                object newValue;
                if (e.FormattedValue is string)
                {
                    // Strings are parsed with the cell's own style; any other value type is taken
                    // as it is.
                    newValue = cell.ParseFormattedValue(e.FormattedValue, cell.Style, null, null);
                }
                else
                {
                    newValue = e.FormattedValue;
                }
                // An empty result becomes an empty string, except on rows tagged with a
                // LayoutItemGraphic, which keep null. SetInputValue ignores null, so such rows
                // leave the field unchanged.
                if (newValue == null && !(dataGridViewLayoutItemField.Rows[e.RowIndex].Tag is LayoutItemGraphic))
                {
                    newValue = string.Empty;
                }
                // This compares object references, so an equal string held in a different instance
                // still counts as a change and is written again.
                if (oldValue != newValue)
                {
                    SetInputValue(e.RowIndex, newValue);
                }
            }
            catch (Exception ex)
            {
                // On a rejected value the user chooses: OK keeps the typed text for correction,
                // and Cancel restores the cell's stored value through RefreshEdit. In both cases
                // e.Cancel keeps the cell in edit mode.
                DialogResult dialogResult = MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                if (dialogResult == DialogResult.Cancel)
                {
                    dataGridViewLayoutItemField.RefreshEdit();
                }
                e.Cancel = true;
            }
        }

        private void dataGridViewInput_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            try
            {
                // Runs only if no earlier step parsed the value. A parse result that is a
                // different reference replaces e.Value and marks parsing as applied.
                if (!e.ParsingApplied)
                {
                    DataGridViewCell cell = dataGridViewLayoutItemField[e.ColumnIndex, e.RowIndex];
                    object value;
                    if (e.Value is string)
                    {
                        value = cell.ParseFormattedValue(e.Value, cell.Style, null, null);
                    }
                    else
                    {
                        value = e.Value;
                    }
                    if (e.Value != value)
                    {
                        e.Value = value;
                        e.ParsingApplied = true;
                    }
                }
                // Applies the same null rule as CellValidating, so non-graphic cells store an
                // empty string rather than null.
                if (e.Value == null && !(dataGridViewLayoutItemField.Rows[e.RowIndex].Tag is LayoutItemGraphic))
                {
                    e.Value = string.Empty;
                    e.ParsingApplied = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// コントロールのスケーリングを行います。
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            // Applies only when child scaling covers width. For example, a factor of 1.5 turns a
            // 41-pixel row header into 61, since the cast truncates 61.5. Auto-sized columns are
            // left to size themselves.
            if (this.ScaleChildren && (specified & BoundsSpecified.Width) == BoundsSpecified.Width)
            {
                dataGridViewLayoutItemField.RowHeadersWidth = (int)(dataGridViewLayoutItemField.RowHeadersWidth * factor.Width);
                foreach (DataGridViewColumn column in dataGridViewLayoutItemField.Columns)
                {
                    if (column.AutoSizeMode == DataGridViewAutoSizeColumnMode.None
                        || (column.AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet && dataGridViewLayoutItemField.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None))
                    {
                        column.Width = (int)(column.Width * factor.Width);
                    }
                }
            }
        }

        private void SetGrid()
        {
            // Rebuilt from scratch on each call, with one row per non-null entry in list order.
            dataGridViewLayoutItemField.Rows.Clear();
            for (int index = 0; index < mUsedFieldEntries.Count; index++)
            {
                LayoutItemField field = mUsedFieldEntries[index];
                if (field == null)
                {
                    continue;
                }
                string typeName = GetLayoutItemTypeName(field);
                DataGridViewRowCollection rows = dataGridViewLayoutItemField.Rows;
                string displayName = field.DisplayName;
                // Fixed-text fields show their fixed text appended to the name through the
                // localized TextUseageFixed format.
                if (field.DataType == DataTypes.Text && field.TextUseage == TextUseageTypes.Fixed)
                {
                    displayName += string.Format(CultureInfo.InvariantCulture, SylaRio.Language.Strings.TextUseageFixed, field.Text);
                }
                bool flag = false;
                List<LayoutItemField> referencedFields = new List<LayoutItemField>();
                try
                {
                    // Seeds the field's test input with its design-mode edited value. A throw is
                    // swallowed, leaving whatever value the property held before.
                    field.InputValueCaluclationTest = EditField.EditReferenceField(field, LayoutItem.EditMode.Design, 1, referencedFields, (IList<EditExCharInfo>)null, ref flag).ToString();
                }
                catch
                {
                }
                int rowIndex = rows.Add(new object[] { displayName, typeName, field.InputValueCaluclationTest });
                DataGridViewRow row = rows[rowIndex];
                // The number is the entry's 1-based position in mUsedFieldEntries, so skipped
                // nulls leave gaps: [A, null, B] gives headers 1 and 3.
                row.HeaderCell.Value = (index + 1).ToString(CultureInfo.InvariantCulture);
                // The Tag links the row back to its field. SetInputValue, the MaxLength lookup and
                // the Tab navigation all rely on it, and navigation treats tagged rows as input
                // rows.
                row.Tag = field;
            }
        }

        private void SetInputValue(int index, object value)
        {
            LayoutItemField field = dataGridViewLayoutItemField.Rows[index].Tag as LayoutItemField;
            string text = value as string;
            // Only string values are stored. Null or other types, and untagged rows, leave the
            // field unchanged.
            if (field != null && text != null)
            {
                field.InputValueCaluclationTest = text;
            }
        }
    }
}
