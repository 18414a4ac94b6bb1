using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SylaRio.CustomDataGrid {
    /// <summary>
    /// A text cell that holds a DateTime and edits it through CalendarEditingControl. Back or
    /// Delete empties it to DBNull.
    /// </summary>
    public class CalendarCell : DataGridViewTextBoxCell {

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// The "d" format shows the value as a short date in the current culture.
        /// </summary>
        public CalendarCell() {
            // Use the short date format.
            this.Style.Format = "d";
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle) {
            // Set the value of the editing control to the current cell value.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The "as" cast gives null if the grid's editing control is some other type, and the
            // next assignments would then throw.
            CalendarEditingControl ctl = DataGridView.EditingControl as CalendarEditingControl;

            // An empty cell opens the editor on the current time, so it never starts blank. The
            // value is written to the cell only if the user commits the edit.
            if (this.Value == null || this.Value == DBNull.Value || this.Value.ToString() == "") {
                ctl.Value = System.DateTime.Now;
                ctl.Checked = true;
            }
            else {
                if (this.Value is string) {
                    // Parses a string value using the current culture and throws FormatException
                    // if it is not a date.
                    ctl.Value = System.DateTime.Parse(this.Value.ToString());
                }
                else {
                    ctl.Value = (DateTime)this.Value;
                }
                ctl.Checked = true;
            }
        }

        // Return the type of the editing contol that CalendarCell uses.
        public override Type EditType {
            get {
                return typeof(CalendarEditingControl);
            }
        }

        // Return the type of the value that CalendarCell contains.
        public override Type ValueType {
            get {
                return typeof(DateTime);
            }
        }

        // The paint logic is essentially handled by the base
        // DataGridViewTextBoxCell class.
        
        // Use an empty value as the default value.
        public override object DefaultNewRowValue {
            get {
                return DBNull.Value;
            }
        }

        //Back/Deleteキーが押されたときに値をクリアします
        protected override void OnKeyDown(KeyEventArgs e, int rowIndex) {
            // After the base handling, Back and Delete store DBNull. This matches
            // DefaultNewRowValue, so a cleared cell looks the same as a new row.
            base.OnKeyDown(e, rowIndex);
            switch (e.KeyCode) {
                case Keys.Back:
                case Keys.Delete:
                    this.Value = DBNull.Value;
                    break;
            }
        }

    }

}
