/*
 * Records one move of a row within a DataTable that it shares with the caller. RedoOperation moves
 * the row from mRowIndexFrom to mRowIndexTo, and UndoOperation moves it back. Each returns the
 * index where the row ends up, so the caller can select it.
 */
using System;
using System.Data;

namespace SylaRio
{
    /// <summary>
    /// DataSetの並び順を変更した1回分の操作
    /// </summary>
    public class DataSetOrderUndoOperation : MarshalByRefObject
    {
        #region Constructors
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="target">操作対象のテーブル</param>
        /// <param name="rowIndexFrom">操作したレコードの元々のインデックス</param>
        /// <param name="rowIndexTo">操作したレコードの変更結果のインデックス</param>
        public DataSetOrderUndoOperation(DataTable target, int rowIndexFrom, int rowIndexTo)
        {
            this.mTarget = target;
            this.mRowIndexFrom = rowIndexFrom;
            this.mRowIndexTo = rowIndexTo;
        }
        #endregion

        #region Fields
        /// <summary>
        /// 操作対象のテーブル
        /// </summary>
        private DataTable mTarget;

        /// <summary>
        /// 操作したレコードの元々のインデックス
        /// </summary>
        private int mRowIndexFrom;

        /// <summary>
        /// 操作したレコードの変更結果のインデックス
        /// </summary>
        private int mRowIndexTo;
        #endregion

        #region Methods
        /// <summary>
        /// 操作を元に戻す
        /// </summary>
        /// <returns>レコードの移動先のインデックス</returns>
        public int UndoOperation()
        {
            // This uses the stored indices in reverse, so it is valid only while the table is in
            // the state that the matching Redo left it in.
            MoveRow(this.mRowIndexTo, this.mRowIndexFrom);
            return this.mRowIndexFrom;
        }

        /// <summary>
        /// 元に戻した操作をやり直す
        /// </summary>
        /// <returns>レコードの移動先のインデックス</returns>
        public int RedoOperation()
        {
            MoveRow(this.mRowIndexFrom, this.mRowIndexTo);
            return this.mRowIndexTo;
        }

        /// <summary>
        /// レコードを移動する
        /// </summary>
        private void MoveRow(int indexFrom, int indexTo)
        {
            // The values are copied into a new row, the old row is removed, and the new row is
            // inserted at indexTo, which counts positions after the removal. For rows A, B, C,
            // moving 0 to 1 gives B, A, C, and moving 1 back to 0 restores A, B, C.
            DataRow row = this.mTarget.Rows[indexFrom];
            DataRow newRow = this.mTarget.NewRow();
            newRow.ItemArray = row.ItemArray;
            this.mTarget.Rows.Remove(row);
            this.mTarget.Rows.InsertAt(newRow, indexTo);
        }
        #endregion
    }
}
