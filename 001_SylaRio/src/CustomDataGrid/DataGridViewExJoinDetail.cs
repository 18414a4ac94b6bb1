using System.Windows.Forms;

namespace SylaRio.PropertyDataDialog
{
    /// <summary>
    /// 連結詳細ダイアログのデータグリッドビュー
    /// </summary>
    public class DataGridViewExJoinDetail : DataGridViewEx
    {
        /// <summary>
        /// 編集コントロールが編集している行を取得します。編集中でなければ現在のセルの行、現在のセルもなければ -1 です。
        /// </summary>
        public int EditingControlRowIndex
        {
            get
            {
                IDataGridViewEditingControl control = this.EditingControl as IDataGridViewEditingControl;
                if (control != null)
                {
                    return control.EditingControlRowIndex;
                }
                return this.CurrentCell == null ? -1 : this.CurrentCell.RowIndex;
            }
        }
    }
}
