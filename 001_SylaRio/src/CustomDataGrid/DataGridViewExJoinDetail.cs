using System.Reflection;
using System.Windows.Forms;

namespace SylaRio.PropertyDataDialog
{
    /// <summary>
    /// 連結詳細ダイアログのデータグリッドビュー
    /// </summary>
    /// <remarks>
    /// The dialog refills its combo box columns' lists while a cell is being edited, which .NET
    /// allows. Mono, whenever a combo box column's list changes, refills the open combo box editor
    /// (of any column) from it and selects its selected item again, and throws when the editor has
    /// none (an empty cell, text typed into it, or a selection the refilled list lost). So no cell
    /// is edited before the grid is shown, and the dialog sets the editor aside while it refills
    /// the lists in a cell's validation.
    /// </remarks>
    public class DataGridViewExJoinDetail : DataGridViewEx
    {
        /// <summary>
        /// The grid's field holding its editing control.
        /// </summary>
        private static readonly FieldInfo EditingControlField = typeof(DataGridView).GetField("editingControl", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// The editing control set aside until the cell is validated.
        /// </summary>
        private Control mSetAside;

        /// <summary>
        /// 編集コントロールが編集している行 (現在のセルの行) を取得します。現在のセルがなければ -1 です。
        /// </summary>
        /// <remarks>
        /// Mono raises EditingControlShowing before it gives the editing control its row, so the
        /// row is the current cell's.
        /// </remarks>
        public int EditingControlRowIndex
        {
            get
            {
                return this.CurrentCell == null ? -1 : this.CurrentCell.RowIndex;
            }
        }

        /// <summary>
        /// CellBeginEdit を発生させます。グリッドが表示される前は編集を始めません。
        /// </summary>
        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            if (!this.IsHandleCreated)
            {
                e.Cancel = true;
                return;
            }
            base.OnCellBeginEdit(e);
        }

        /// <summary>
        /// 検証が終わるまで、編集コントロールをよけておきます (グリッドの EditingControl は null になります)。
        /// </summary>
        public void SetEditingControlAside()
        {
            if (this.mSetAside == null && EditingControlField != null)
            {
                this.mSetAside = this.EditingControl;
                EditingControlField.SetValue(this, null);
            }
        }

        /// <summary>
        /// CellValidating を発生させます。よけておいた編集コントロールは、その後に戻します。
        /// </summary>
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                base.OnCellValidating(e);
            }
            finally
            {
                if (this.mSetAside != null)
                {
                    EditingControlField.SetValue(this, this.mSetAside);
                    this.mSetAside = null;
                }
            }
        }
    }
}
