using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace LorveVelEmu.GridTextEx
{
    /// <summary>
    /// Editing control of DataGridViewTextExCell: a text box with an optional drop-down button
    /// that opens a calculator. The calculator takes an expression such as "12*3+4"; Enter writes
    /// its result into the text box, Escape closes it unchanged.
    /// </summary>
    public class DataGridViewTextExEditingControl : UserControl, IDataGridViewEditingControl
    {
        #region Field

        /// <summary>
        /// Text box that holds the edited text
        /// </summary>
        private TextBox mTextBox;

        /// <summary>
        /// Drop-down button that opens the calculator
        /// </summary>
        private Button mButtonDropDown;

        /// <summary>
        /// Calculator popup (made on first use)
        /// </summary>
        private ToolStripDropDown mPopup;

        /// <summary>
        /// Expression box of the calculator
        /// </summary>
        private TextBox mTextBoxExpression;

        /// <summary>
        /// Grid that hosts this control
        /// </summary>
        private DataGridView mDataGridView;

        /// <summary>
        /// Row index of the edited cell
        /// </summary>
        private int mRowIndex;

        /// <summary>
        /// Whether the value was changed by the user
        /// </summary>
        private bool mValueChanged;

        /// <summary>
        /// Set while the value of the cell is being set
        /// </summary>
        private bool mInitializing;

        #endregion

        #region Event

        /// <summary>
        /// Raised before the calculator popup closes; Cancel keeps it open.
        /// </summary>
        public event PopupCancelEventHandler PopupClosing;

        /// <summary>
        /// Raised after the calculator popup has closed.
        /// </summary>
        public event PopupClosedEventHandler PopupClosed;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DataGridViewTextExEditingControl()
        {
            mTextBox = new TextBox();
            mTextBox.BorderStyle = BorderStyle.None;
            mTextBox.Dock = DockStyle.Fill;
            mTextBox.TextChanged += new EventHandler(TextBox_TextChanged);

            mButtonDropDown = new Button();
            mButtonDropDown.Dock = DockStyle.Right;
            mButtonDropDown.Width = 18;
            mButtonDropDown.Text = "v";
            mButtonDropDown.TabStop = false;
            mButtonDropDown.Click += new EventHandler(ButtonDropDown_Click);

            Controls.Add(mTextBox);
            Controls.Add(mButtonDropDown);
            ActiveControl = mTextBox;
        }

        #endregion

        #region Property

        /// <summary>
        /// The text box that holds the edited text.
        /// </summary>
        public TextBox TextBox
        {
            get { return mTextBox; }
        }

        #endregion

        #region Method

        /// <summary>
        /// Sets the text to edit and shows or hides the calculator drop-down button.
        /// </summary>
        /// <param name="initialFormattedValue">Initial formatted value</param>
        /// <param name="isAddCalculatorDropdown">Whether the calculator drop-down button is shown</param>
        public void Initialize(object initialFormattedValue, bool isAddCalculatorDropdown)
        {
            mInitializing = true;
            mTextBox.Text = initialFormattedValue as string ?? string.Empty;
            mInitializing = false;
            mButtonDropDown.Visible = isAddCalculatorDropdown;
            mValueChanged = false;
        }

        /// <summary>
        /// Closes the calculator before the grid takes the control away.
        /// </summary>
        public void Detach()
        {
            if (mPopup != null && mPopup.Visible)
            {
                mPopup.Close(ToolStripDropDownCloseReason.CloseCalled);
            }
        }

        #endregion

        #region Calculator

        /// <summary>
        /// Drop-down button click: opens the calculator with the edited text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonDropDown_Click(object sender, EventArgs e)
        {
            if (mPopup == null)
            {
                mTextBoxExpression = new TextBox();
                mTextBoxExpression.KeyDown += new KeyEventHandler(TextBoxExpression_KeyDown);
                ToolStripControlHost host = new ToolStripControlHost(mTextBoxExpression);
                host.AutoSize = false;
                host.Margin = Padding.Empty;
                host.Padding = Padding.Empty;
                mPopup = new ToolStripDropDown();
                mPopup.Padding = Padding.Empty;
                mPopup.Items.Add(host);
                mPopup.Closing += new ToolStripDropDownClosingEventHandler(Popup_Closing);
                mPopup.Closed += new ToolStripDropDownClosedEventHandler(Popup_Closed);
            }
            mTextBoxExpression.Width = Math.Max(Width, 120);
            mPopup.Items[0].Size = mTextBoxExpression.Size;
            mTextBoxExpression.Text = mTextBox.Text;
            mPopup.Show(this, new Point(0, Height));
            mTextBoxExpression.Focus();
            mTextBoxExpression.SelectAll();
        }

        /// <summary>
        /// Key pressed in the calculator: Enter computes, Escape closes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxExpression_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    try
                    {
                        object result;
                        using (DataTable table = new DataTable())
                        {
                            table.Locale = CultureInfo.InvariantCulture;
                            result = table.Compute(mTextBoxExpression.Text, null);
                        }
                        mTextBox.Text = Convert.ToString(result, CultureInfo.InvariantCulture);
                        mPopup.Close(ToolStripDropDownCloseReason.Keyboard);
                    }
                    catch (Exception)
                    {
                        // An expression that cannot be computed leaves the popup open for correction.
                        mTextBoxExpression.SelectAll();
                    }
                    break;
                case Keys.Escape:
                    e.Handled = true;
                    mPopup.Close(ToolStripDropDownCloseReason.Keyboard);
                    break;
            }
        }

        /// <summary>
        /// Calculator closing: raises PopupClosing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Popup_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            PopupCancelEventArgs args = new PopupCancelEventArgs(e.CloseReason);
            PopupClosing?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        /// <summary>
        /// Calculator closed: raises PopupClosed and gives the focus back to the text box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            PopupClosed?.Invoke(this, new PopupClosedEventArgs(e.CloseReason));
            mTextBox.Focus();
        }

        #endregion

        #region Keys, focus and text

        /// <summary>
        /// Passes the focus on to the text box
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            mTextBox.Focus();
        }

        /// <summary>
        /// A character that the grid forwards to this control, when typing starts the edit, goes
        /// into the text box.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !char.IsControl(e.KeyChar))
            {
                mTextBox.Focus();
                mTextBox.SelectedText = e.KeyChar.ToString();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Text changed in the text box: marks the cell as changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            if (!mValueChanged && !mInitializing)
            {
                mValueChanged = true;
                mDataGridView?.NotifyCurrentCellDirty(true);
            }
        }

        #endregion

        #region IDataGridViewEditingControl

        /// <summary>
        /// Grid that hosts this control
        /// </summary>
        public DataGridView EditingControlDataGridView
        {
            get { return mDataGridView; }
            set { mDataGridView = value; }
        }

        /// <summary>
        /// Text being edited
        /// </summary>
        public object EditingControlFormattedValue
        {
            get { return mTextBox.Text; }
            set { mTextBox.Text = value as string ?? string.Empty; }
        }

        /// <summary>
        /// Row index of the edited cell
        /// </summary>
        public int EditingControlRowIndex
        {
            get { return mRowIndex; }
            set { mRowIndex = value; }
        }

        /// <summary>
        /// Whether the value was changed by the user
        /// </summary>
        public bool EditingControlValueChanged
        {
            get { return mValueChanged; }
            set { mValueChanged = value; }
        }

        /// <summary>
        /// Cursor of the editing panel
        /// </summary>
        public Cursor EditingPanelCursor
        {
            get { return Cursors.IBeam; }
        }

        /// <summary>
        /// Whether the control is placed again when the value changes
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        /// <summary>
        /// Takes the font, colours and wrap mode of the cell style
        /// </summary>
        /// <param name="dataGridViewCellStyle">Cell style</param>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            mTextBox.Font = dataGridViewCellStyle.Font;
            mTextBox.ForeColor = dataGridViewCellStyle.ForeColor;
            mTextBox.BackColor = Color.FromArgb(255, dataGridViewCellStyle.BackColor);
            BackColor = mTextBox.BackColor;
            bool wrap = dataGridViewCellStyle.WrapMode == DataGridViewTriState.True;
            mTextBox.Multiline = wrap;
            mTextBox.WordWrap = wrap;
        }

        /// <summary>
        /// Whether a key goes to the text box rather than to the grid
        /// </summary>
        /// <param name="keyData">Key pressed</param>
        /// <param name="dataGridViewWantsInputKey">Whether the grid wants the key</param>
        /// <returns>True when the text box takes the key</returns>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                    return true;
                case Keys.Up:
                case Keys.Down:
                    return mTextBox.Multiline;
                case Keys.Enter:
                    // Shift+Enter starts a new line in a wrapping cell.
                    return mTextBox.Multiline && (keyData & Keys.Shift) == Keys.Shift;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        /// <summary>
        /// Acquire the formatted value being edited
        /// </summary>
        /// <param name="context">Error context</param>
        /// <returns>Formatted value</returns>
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        /// <summary>
        /// Prepares the text box for editing
        /// </summary>
        /// <param name="selectAll">Whether the whole text is selected</param>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
            {
                mTextBox.SelectAll();
            }
            else
            {
                mTextBox.SelectionStart = mTextBox.Text.Length;
            }
        }

        #endregion
    }
}
