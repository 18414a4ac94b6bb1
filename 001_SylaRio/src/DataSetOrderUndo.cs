/*
 * Keeps bounded undo and redo stacks of row-order changes on a DataTable, each entry a
 * DataSetOrderUndoOperation. A caller records each move with AddUndoOperation, which pushes the
 * entry onto the undo list and empties the redo list. UndoOperation and RedoOperation then move
 * the newest entry from one list to the other, ask it to revert or reapply itself, and return the
 * row index it reports. Both lists are used as stacks whose top is the last element. Each list is
 * capped at ten entries by dropping its oldest element. Callers can check CanUndoOperation or
 * CanRedoOperation first, or treat a return of -1 as nothing to do.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SylaRio
{
    /// <summary>
    /// DataSetの並び順を元に戻す操作の管理
    /// </summary>
    public class DataSetOrderUndo : MarshalByRefObject
    {
        #region Constructors
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataSetOrderUndo()
        {
            // Both lists start empty, so CanUndoOperation and CanRedoOperation report false until
            // a move is recorded.
            this.mUndoBuf = new List<DataSetOrderUndoOperation>();
            this.mRedoBuf = new List<DataSetOrderUndoOperation>();
        }
        #endregion

        #region Fields
        /// <summary>
        /// Undo用の操作を取っておき上限回数
        /// </summary>
        private const int UNDOMAX = 10;

        /// <summary>
        /// Undo用の操作を取っておくバッファ
        /// </summary>
        protected List<DataSetOrderUndoOperation> mUndoBuf;

        /// <summary>
        /// Redo用の操作を取っておくバッファ
        /// </summary>
        protected List<DataSetOrderUndoOperation> mRedoBuf;
        #endregion
        #region Methods
        /// <summary>
        /// Undo情報を追加する
        /// </summary>
        /// <param name="operation"></param>
        public void AddUndoOperation(DataSetOrderUndoOperation operation)
        {
            // バッファに溜める
            this.mUndoBuf.Add(operation);
            // 上限を超えた分を削除
            if (this.mUndoBuf.Count > DataSetOrderUndo.UNDOMAX)
            {
                // Index 0 holds the oldest entry, so with the cap of 10 an eleventh move drops the
                // first one and at most ten steps can be undone.
                this.mUndoBuf.RemoveAt(0);
            }
            // 一貫性を保つためにRedo情報を消去
            this.mRedoBuf.Clear();
        }

        /// <summary>
        /// Undo情報を追加する
        /// </summary>
        /// <param name="target">操作対象のテーブル</param>
        /// <param name="rowIndexFrom">操作したレコードの元々のインデックス</param>
        /// <param name="rowIndexTo">操作したレコードの変更結果のインデックス</param>
        public void AddUndoOperation(DataTable target, int rowIndexFrom, int rowIndexTo)
        {
            DataSetOrderUndoOperation operation;
            operation = new DataSetOrderUndoOperation(target, rowIndexFrom, rowIndexTo);
            // This overload only builds the entry; trimming the undo list and clearing the redo
            // list happen in the overload it calls.
            this.AddUndoOperation(operation);
        }

        /// <summary>
        /// Undo操作が可能か？
        /// </summary>
        /// <returns></returns>
        public bool CanUndoOperation()
        {
            return this.mUndoBuf.Count > 0;
        }

        /// <summary>
        /// Undo操作を実行する
        /// </summary>
        /// <returns>data tableのインデックス</returns>
        public int UndoOperation()
        {
            if (this.mUndoBuf.Count <= 0)
            {   // 実行できる操作が無い
                // -1 cannot be a DataTable row index, so it tells the caller that nothing was
                // undone.
                return -1;
            }
            DataSetOrderUndoOperation operation;
            operation = this.mUndoBuf[this.mUndoBuf.Count - 1];

            // 現在の状態をRedo用として退避する
            this.mRedoBuf.Add(operation);
            // 上限を超えた分を削除
            if (this.mRedoBuf.Count > DataSetOrderUndo.UNDOMAX)
            {
                this.mRedoBuf.RemoveAt(0);
            }

            // 操作に応じて結果を戻す
            int index;
            // The entry is pushed onto the redo list before it is asked to revert, and it is
            // removed from the undo list only after that call returns.
            index = operation.UndoOperation();

            // 操作情報を実行バッファから削除
            this.mUndoBuf.RemoveAt(this.mUndoBuf.Count - 1);

            return index;
        }

        /// <summary>
        /// Redo操作が可能か？
        /// </summary>
        /// <returns></returns>
        public bool CanRedoOperation()
        {
            return this.mRedoBuf.Count > 0;
        }

        /// <summary>
        /// Redo操作を実行
        /// </summary>
        /// <returns>data tableのインデックス</returns>
        public int RedoOperation()
        {
            if (this.mRedoBuf.Count <= 0)
            {   // 実行できる操作が無い
                return -1;
            }
            DataSetOrderUndoOperation operation;
            // This mirrors UndoOperation: the newest redo entry goes back onto the undo list under
            // the same ten-entry cap, so a redone step can be undone again.
            operation = this.mRedoBuf[this.mRedoBuf.Count - 1];

            // 現在の状態をUndo用として退避する
            this.mUndoBuf.Add(operation);
            // 上限を超えた分を削除
            if (this.mUndoBuf.Count > DataSetOrderUndo.UNDOMAX)
            {
                this.mUndoBuf.RemoveAt(0);
            }

            // 操作に応じて結果を戻す
            int index;
            index = operation.RedoOperation();

            // 操作情報を実行バッファから削除
            this.mRedoBuf.RemoveAt(this.mRedoBuf.Count - 1);

            return index;
        }
        #endregion
    }
}
