using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GridTextCombo
{
    /// <summary>
    /// Editing control of DataGridViewTextComboImageCell. By the type of the edited value it shows
    /// an image with a "..." button (Image), a list of the type converter's standard values (for
    /// example an enum), or a text box (anything else).
    /// </summary>
    public class DataGridViewTextComboImageEditingControl : UserControl, IDataGridViewEditingControl
    {
        #region Field

        /// <summary>
        /// Kind of editor shown
        /// </summary>
        private enum EditorTypes
        {
            /// <summary>
            /// Text box
            /// </summary>
            Text,
            /// <summary>
            /// List of the standard values
            /// </summary>
            Combo,
            /// <summary>
            /// Image with the "..." button
            /// </summary>
            Image,
        }

        /// <summary>
        /// The "..." button of an image value; the cell relays its click as CellContentClick.
        /// </summary>
        public Button button;

        /// <summary>
        /// Editor of a text value
        /// </summary>
        private TextBox mTextBox;

        /// <summary>
        /// Editor of a value with standard values
        /// </summary>
        private ComboBox mComboBox;

        /// <summary>
        /// Display of an image value
        /// </summary>
        private PictureBox mPictureBox;

        /// <summary>
        /// Kind of editor shown
        /// </summary>
        private EditorTypes mEditorType;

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
        /// Set while a value from the cell is being shown
        /// </summary>
        private bool mUpdating;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DataGridViewTextComboImageEditingControl()
        {
            button = new Button();
            button.Dock = DockStyle.Right;
            button.Width = 24;
            button.Text = "...";

            mTextBox = new TextBox();
            mTextBox.BorderStyle = BorderStyle.None;
            mTextBox.Dock = DockStyle.Fill;
            mTextBox.TextChanged += new EventHandler(Editor_ValueChanged);

            mComboBox = new ComboBox();
            mComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            mComboBox.Dock = DockStyle.Fill;
            mComboBox.SelectedIndexChanged += new EventHandler(Editor_ValueChanged);

            mPictureBox = new PictureBox();
            mPictureBox.Dock = DockStyle.Fill;
            mPictureBox.SizeMode = PictureBoxSizeMode.Zoom;

            Controls.Add(mTextBox);
            Controls.Add(mComboBox);
            Controls.Add(mPictureBox);
            Controls.Add(button);

            // Keys pressed in the text editors are seen by handlers attached to this control.
            foreach (Control control in new Control[] { mTextBox, mComboBox })
            {
                control.KeyDown += new KeyEventHandler(Editor_KeyDown);
                control.PreviewKeyDown += new PreviewKeyDownEventHandler(Editor_PreviewKeyDown);
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Chooses the editor for the value type and sets the value to edit.
        /// </summary>
        /// <param name="initialFormattedValue">Initial formatted value</param>
        /// <param name="valueType">Type of the edited value</param>
        public void Initialize(object initialFormattedValue, Type valueType)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(valueType);
            if (typeof(Image).IsAssignableFrom(valueType))
            {
                mEditorType = EditorTypes.Image;
            }
            else if (valueType != typeof(string) && converter.GetStandardValuesSupported())
            {
                mEditorType = EditorTypes.Combo;
                mComboBox.Items.Clear();
                foreach (object value in converter.GetStandardValues())
                {
                    mComboBox.Items.Add(converter.ConvertToString(value));
                }
            }
            else
            {
                mEditorType = EditorTypes.Text;
            }

            mTextBox.Visible = (mEditorType == EditorTypes.Text);
            mComboBox.Visible = (mEditorType == EditorTypes.Combo);
            mPictureBox.Visible = (mEditorType == EditorTypes.Image);
            button.Visible = (mEditorType == EditorTypes.Image);
            ActiveControl = (mEditorType == EditorTypes.Text) ? mTextBox : (mEditorType == EditorTypes.Combo) ? (Control)mComboBox : button;

            UpdateValue(initialFormattedValue);
        }

        /// <summary>
        /// Shows a value stored in the cell, without marking the cell as changed.
        /// </summary>
        /// <param name="formattedValue">Formatted value of the cell</param>
        public void UpdateValue(object formattedValue)
        {
            mUpdating = true;
            try
            {
                switch (mEditorType)
                {
                    case EditorTypes.Image:
                        mPictureBox.Image = formattedValue as Image;
                        break;
                    case EditorTypes.Combo:
                        mComboBox.SelectedIndex = mComboBox.Items.IndexOf(formattedValue as string);
                        break;
                    default:
                        mTextBox.Text = formattedValue as string ?? string.Empty;
                        break;
                }
            }
            finally
            {
                mUpdating = false;
            }
            mValueChanged = false;
        }

        #endregion

        #region Property

        /// <summary>
        /// The text being edited (null for an image)
        /// </summary>
        public override string Text
        {
            get
            {
                switch (mEditorType)
                {
                    case EditorTypes.Image:
                        return null;
                    case EditorTypes.Combo:
                        return mComboBox.Text;
                    default:
                        // base.Text only while the constructor has not made the text box yet
                        return (mTextBox == null) ? base.Text : mTextBox.Text;
                }
            }
            set { base.Text = value; }
        }

        #endregion

        #region Event

        /// <summary>
        /// Value changed in the text box or the list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Editor_ValueChanged(object sender, EventArgs e)
        {
            // An image is set through the cell value, so only text and list edits make the cell
            // dirty.
            if (!mUpdating && !mValueChanged)
            {
                mValueChanged = true;
                mDataGridView?.NotifyCurrentCellDirty(true);
            }
        }

        /// <summary>
        /// Key pressed in an editor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        /// <summary>
        /// Key previewed in an editor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Editor_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Passes the focus on to the editor shown
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            ActiveControl?.Focus();
        }

        /// <summary>
        /// A character that the grid forwards to this control, when typing starts the edit, goes
        /// into the text box.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && mEditorType == EditorTypes.Text && !char.IsControl(e.KeyChar))
            {
                mTextBox.Focus();
                mTextBox.SelectedText = e.KeyChar.ToString();
                e.Handled = true;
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
        /// Formatted value being edited (the image for an image value, else the text)
        /// </summary>
        public object EditingControlFormattedValue
        {
            get { return (mEditorType == EditorTypes.Image) ? (object)mPictureBox.Image : Text; }
            set { UpdateValue(value); }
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
            get { return Cursors.Default; }
        }

        /// <summary>
        /// Whether the control is placed again when the value changes
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        /// <summary>
        /// Takes the font and colours of the cell style
        /// </summary>
        /// <param name="dataGridViewCellStyle">Cell style</param>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            BackColor = Color.FromArgb(255, dataGridViewCellStyle.BackColor);
            mTextBox.BackColor = BackColor;
            mTextBox.ForeColor = dataGridViewCellStyle.ForeColor;
            mPictureBox.BackColor = BackColor;
        }

        /// <summary>
        /// Whether a key goes to the editor rather than to the grid
        /// </summary>
        /// <param name="keyData">Key pressed</param>
        /// <param name="dataGridViewWantsInputKey">Whether the grid wants the key</param>
        /// <returns>True when the editor takes the key</returns>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                    return mEditorType == EditorTypes.Text;
                case Keys.Up:
                case Keys.Down:
                    return mEditorType == EditorTypes.Combo && mComboBox.DroppedDown;
                case Keys.F4:
                    return mEditorType == EditorTypes.Combo;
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
            if (mEditorType == EditorTypes.Text)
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
        }

        #endregion
    }
}
