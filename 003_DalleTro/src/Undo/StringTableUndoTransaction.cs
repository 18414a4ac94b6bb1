/*
 * Adds grid state around a string table edit to an undo transaction: the cell and rows selected
 * before the edit, and the sort state before and after it. Every member is a plain reference
 * except SelectedRows, which copies its input on set and hands out a read-only view.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DalleTro.Undo
{
    /// <summary>文字列テーブル編集のトランザクション情報です。</summary>
    public class StringTableUndoTransaction : UndoTransaction
    {
        /// <summary>編集操作前に選択していたセルへの参照。</summary>
        private DataGridViewCell mSelectedCell;
        /// <summary>編集操作前に選択していた行のコレクションへの参照。</summary>
        private List<DataGridViewRow> mSelectedRows;
        /// <summary>編集操作前のソート状態を表すオブジェクトへの参照。</summary>
        private DataGridViewSortState mOldSortState;
        /// <summary>編集操作後のソート状態を表すオブジェクトへの参照。</summary>
        private DataGridViewSortState mNewSortState;

        /// <summary>編集操作前に選択していたセルを取得または設定します。</summary>
        /// <value>編集操作前に選択していたセル。</value>
        public DataGridViewCell SelectedCell
        {
            get { return mSelectedCell; }
            set { mSelectedCell = value; }
        }

        /// <summary>編集操作前に選択していた行のコレクションを取得または設定します。</summary>
        /// <value>編集操作前に選択していた行のコレクション。</value>
        public IList<DataGridViewRow> SelectedRows
        {
            // Returns a read-only wrapper over the stored list, so callers cannot add or remove
            // rows, though the row objects themselves are shared.
            get { return mSelectedRows == null ? null : mSelectedRows.AsReadOnly(); }
            set
            {
                if (value == null)
                {
                    mSelectedRows = null;
                }
                else
                {
                    // Copies the caller's collection, so later changes to that collection do not
                    // alter what was recorded; null stays null rather than becoming empty.
                    mSelectedRows = new List<DataGridViewRow>(value);
                }
            }
        }

        /// <summary>編集操作前のソート状態を取得または設定します。</summary>
        /// <value>編集操作前のソート状態。</value>
        public DataGridViewSortState OldSortState
        {
            // Stored by reference, so changing the same object later changes the recorded state
            // too.
            get { return mOldSortState; }
            set { mOldSortState = value; }
        }

        /// <summary>編集操作後のソート状態を取得または設定します。</summary>
        /// <value>編集操作後のソート状態。</value>
        public DataGridViewSortState NewSortState
        {
            get { return mNewSortState; }
            set { mNewSortState = value; }
        }
    }
}
