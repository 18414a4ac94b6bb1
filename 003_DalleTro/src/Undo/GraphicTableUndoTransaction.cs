/*
 * Undo transaction for the graphic table that carries the grid's selected cell, selected rows and
 * the sort state before and after a change alongside its recorded commands. Nothing here applies
 * these values to a grid.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DalleTro.Undo
{
    /// <summary>
    /// Undoトランザクションクラス
    /// </summary>
    public class GraphicTableUndoTransaction : UndoTransaction
    {
        #region フィールド

        /// <summary>選択CELL（複数行選択時は最初の行）</summary>
        private DataGridViewCell mSelectedCell;

        /// <summary>選択行(ソート順は考慮しない）</summary>
        private List<DataGridViewRow> mSelectedRows;

        /// <summary>旧ソート状態</summary>
        private DataGridViewSortState mOldSortState;

        /// <summary>新ソート状態</summary>
        private DataGridViewSortState mNewSortState;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public GraphicTableUndoTransaction()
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
            // Returns a read-only wrapper, or null when no rows were set, so callers cannot change
            // the stored list.
            get { return mSelectedRows == null ? ((IList<DataGridViewRow>)null) : mSelectedRows.AsReadOnly(); }
            set
            {
                if (value == null) { mSelectedRows = null; return; }
                // Copies the incoming rows so later edits to the caller's own list do not leak
                // into the transaction.
                mSelectedRows = new List<DataGridViewRow>(value);
            }
        }

        /// <summary>
        /// 旧ソート状態プロパティ
        /// </summary>
        public DataGridViewSortState OldSortState
        {
            // DataGridViewSortState is None, Ascending or Descending; until a setter is called,
            // both old and new states are None, the enum's default.
            get { return mOldSortState; }
            set { mOldSortState = value; }
        }

        /// <summary>
        /// 新ソート状態プロパティ
        /// </summary>
        public DataGridViewSortState NewSortState
        {
            get { return mNewSortState; }
            set { mNewSortState = value; }
        }
        #endregion
    }
}
