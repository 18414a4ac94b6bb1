/*
 * A DataGridView text cell that edits through DataGridViewTextExEditingControl and decides, row by
 * row, whether that control gets a calculator dropdown. The choice comes from an editing mode
 * fixed at construction and carried across clones, and when editing ends the control is detached
 * before the base cell lets it go.
 */
using System;
using System.Windows.Forms;
using DalleTro.Elements;

namespace LorveVelEmu.GridTextEx
{
    public class DataGridViewTextExCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Read only by InitializeEditingControl; set by the constructors and copied by Clone.
        /// </summary>
        private ExtraEditingMode mExtraEditingMode;

        public DataGridViewTextExCell()
        {
            mExtraEditingMode = ExtraEditingMode.All;
        }

        public DataGridViewTextExCell(ExtraEditingMode mode)
        {
            mExtraEditingMode = mode;
        }

        #region Clone

        /// <summary>
        /// The base clone does not know this field, so it is copied here; without this, a copied
        /// cell would keep whatever mode its own constructor set.
        /// </summary>
        public override object Clone()
        {
            object baseReselt = base.Clone();
            DataGridViewTextExCell cell = baseReselt as DataGridViewTextExCell;
            if (cell != null)
            {
                cell.mExtraEditingMode = this.mExtraEditingMode;
            }

            return baseReselt;
        }

        #endregion

        #region Edit control
        /// <summary>
        /// Type to be used for the editing contorl
        /// </summary>
        public override Type EditType
        {
            get
            {
                return typeof(DataGridViewTextExEditingControl);
            }
        }

        /// <summary>
        /// Decalre initialize for editing
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="initialFormattedValue"></param>
        /// <param name="dataGridViewCellStyle"></param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            DataGridViewTextExEditingControl control = this.DataGridView?.EditingControl as DataGridViewTextExEditingControl;
            if (control != null)
            {
                bool isAddCalculatorDropdown;
                // LayoutItemOnly adds the dropdown only when the row's Tag is a LayoutItemText;
                // All and every other mode always add it.
                switch (mExtraEditingMode)
                {
                    case ExtraEditingMode.LayoutItemOnly:
                        {
                            LayoutItemText item = this.DataGridView.Rows[rowIndex].Tag as LayoutItemText;
                            isAddCalculatorDropdown = (item != null);
                        }
                        break;
                    default:
                        isAddCalculatorDropdown = true;
                        break;
                }

                control.Initialize(initialFormattedValue, isAddCalculatorDropdown);
            }
        }

        /// <summary>
        /// Declare detach for editing
        /// </summary>
        public override void DetachEditingControl()
        {
            DataGridViewTextExEditingControl control = (this.DataGridView?.EditingControl) as DataGridViewTextExEditingControl;
            // The control is detached first, while the grid still reports it as its editing
            // control.
            control?.Detach();

            base.DetachEditingControl();
        }
        #endregion
    }
}
