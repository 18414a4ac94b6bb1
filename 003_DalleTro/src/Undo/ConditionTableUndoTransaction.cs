/*
 * Undo transaction for the condition table that carries the grid's selected cell and selected rows
 * alongside its recorded commands.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DalleTro.Undo
{
    /// <summary>
    /// Undoトランザクションクラス
    /// </summary>
    public class ConditionTableUndoTransaction : UndoTransaction
    {
        #region フィールド

        /// <summary>選択CELL（複数行選択時は最初の行）</summary>
        private DataGridViewCell mSelectedCell;

        /// <summary>選択行(ソート順は考慮しない）</summary>
        private List<DataGridViewRow> mSelectedRows;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public ConditionTableUndoTransaction()
            : base()
        {
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 選択CELLプロパティ
        /// </summary>
        public DataGridViewCell SelectedCell
        {
            get { return mSelectedCell; }
            set { mSelectedCell = value; }
        }

        /// <summary>
        /// 選択行プロパティ
        /// </summary>
        /// <remarks>リードオンリーのリストを返却する。</remarks>
        public IList<DataGridViewRow> SelectedRows
        {
            // The getter wraps the stored list read-only, so callers can read the rows but not add
            // or remove them; null stays null.
            get { return mSelectedRows == null ? ((IList<DataGridViewRow>)null) : mSelectedRows.AsReadOnly(); }
            set
            {
                if (value == null) { mSelectedRows = null; return; }
                // The setter copies the given rows, so later changes to the caller's list do not
                // alter what this transaction holds.
                mSelectedRows = new List<DataGridViewRow>(value);
            }
        }
        #endregion
    }
}
