/*
 * Keeps undo history in three lists of transactions: open ones still being recorded, committed
 * ones that can be undone, and undone ones that can be redone. Starting a transaction appends it
 * to the working list, and open transactions nest by list position. Committing or rolling back one
 * first folds in the commands of every transaction opened after it. Only an outermost commit that
 * holds commands enters the undo list; that commit clears the redo list and raises
 * AllTransactionCommitted. Undo and Redo move the last transaction between the two lists and do
 * nothing while any transaction is open.
 */
using System;
using System.Collections.Generic;

namespace DalleTro.Undo
{
    public abstract class UndoManager
    {
        /// <summary>
        /// Maximum number of committed transactions kept; the eleventh commit evicts the oldest.
        /// </summary>
        private const int DefaultUndoCountMax = 10;

        private int mUndoCountMax;
        private List<UndoTransaction> mUndoTransactions;
        private List<UndoTransaction> mRedoTransactions;
        /// <summary>
        /// Open transactions in start order; each later entry is treated as nested inside the
        /// earlier ones.
        /// </summary>
        private List<UndoTransaction> mWorkingTransactions;
        public event EventHandler AllTransactionCommitted;

        public UndoManager()
        {
            mUndoCountMax = DefaultUndoCountMax;

            mUndoTransactions = new List<UndoTransaction>();
            mRedoTransactions = new List<UndoTransaction>();
            mWorkingTransactions = new List<UndoTransaction>();
        }

        /// <summary>
        /// Undoが可能な状態か否かを取得する
        /// </summary>
        public bool IsEnabledUndo
        {
            get
            {
                bool ret = (mUndoTransactions.Count > 0);
                return ret;
            }
        }

        /// <summary>
        /// Redoが可能な状態か否かを取得する。
        /// </summary>
        public bool IsEnabledRedo
        {
            get
            {
                bool ret = (mRedoTransactions.Count > 0);
                return ret;
            }
        }

        /// <summary>
        /// 現在トランザクションを実行中か否か。
        /// </summary>
        public bool IsTransactionWorking
        {
            get
            {
                bool ret = (mWorkingTransactions.Count > 0);
                return ret;
            }
        }

        /// <summary>
        /// トランザクションの開始
        /// </summary>
        public UndoTransaction StartTransaction()
        {
            UndoTransaction retTransaction = new UndoTransaction();
            AddWorkingTransaction(retTransaction);

            return retTransaction;
        }

        /// <summary>
        /// トランザクションの完了
        /// </summary>
        public void CommitTransaction(UndoTransaction transaction)
        {
            // A transaction that is not open, such as one already committed or rolled back, is
            // ignored.
            int index = mWorkingTransactions.IndexOf(transaction);
            if (index < 0)
            {
                return;
            }

            // Folds every transaction opened after this one into it; with working list [A, B, C],
            // committing A appends B's and then C's commands to A and leaves the list empty.
            while (index + 1 < mWorkingTransactions.Count)
            {
                UndoTransaction child = mWorkingTransactions[index + 1];
                foreach (UndoCommand c in child.UndoCommands)
                {
                    transaction.AddUndoCommand(c);
                }
                mWorkingTransactions.RemoveAt(index + 1);
            }

            mWorkingTransactions.RemoveAt(index);

            // While an outer transaction is still open, these commands are copied into the last
            // remaining one instead of becoming a separate undo step.
            if (mWorkingTransactions.Count > 0)
            {
                UndoTransaction parent = mWorkingTransactions[mWorkingTransactions.Count - 1];
                foreach (UndoCommand c in transaction.UndoCommands)
                {
                    parent.AddUndoCommand(c);
                }
            }
            else if (transaction.UndoCommands.Count > 0)
            {
                // Reached only for an outermost commit that recorded commands; an empty one is
                // discarded without touching history or raising the event.
                mUndoTransactions.Add(transaction);
                if (mUndoTransactions.Count > mUndoCountMax)
                {
                    mUndoTransactions.RemoveAt(0);
                }

                // A new step makes previously undone steps unreachable, so the redo history is
                // discarded.
                mRedoTransactions.Clear();

                OnAllTransactionCommitted();
            }
        }

        /// <summary>
        /// トランザクションのキャンセル
        /// </summary>
        public void RollbackTransaction(UndoTransaction transaction)
        {
            int i = mWorkingTransactions.IndexOf(transaction);
            if (i < 0)
            {
                return;
            }

            // Nested transactions are merged in before undoing, so their changes are reverted
            // together with this one's.
            while (i + 1 < mWorkingTransactions.Count)
            {
                UndoTransaction childTransaction = mWorkingTransactions[i + 1];
                foreach (UndoCommand c in childTransaction.UndoCommands)
                {
                    transaction.AddUndoCommand(c);
                }
                mWorkingTransactions.RemoveAt(i + 1);
            }

            mWorkingTransactions.RemoveAt(i);

            // Rolled-back changes are undone immediately and never enter the undo or redo lists.
            transaction.Undo();
        }

        /// <summary>
        /// Undoを実行する
        /// </summary>
        public UndoTransaction Undo()
        {
            // 実行中のトランザクションがあれば処理を中止
            if (mWorkingTransactions.Count > 0)
            {
                return null;
            }

            // 実行できるトランザクションが無ければ処理を中止
            int count = mUndoTransactions.Count;
            if (count <= 0)
            {
                return null;
            }

            // 直前のトランザクションを処理し、Redoトランザクションリストに移動
            UndoTransaction t = mUndoTransactions[count - 1];
            mUndoTransactions.Remove(t);

            t.Undo();

            mRedoTransactions.Add(t);

            return t;
        }

        /// <summary>
        /// Redoを実行する
        /// </summary>
        public UndoTransaction Redo()
        {
            // 実行中のトランザクションがあれば処理を中止
            if (mWorkingTransactions.Count > 0)
            {
                return null;
            }

            // 実行できるトランザクションが無ければ処理を中止
            int count = mRedoTransactions.Count;
            if (count <= 0)
            {
                return null;
            }

            // 直前のトランザクションを処理し、Undoトランザクションリストに移動
            UndoTransaction t = mRedoTransactions[count - 1];
            mRedoTransactions.Remove(t);

            t.Redo();

            mUndoTransactions.Add(t);

            return t;
        }

        /// <summary>
        /// 全てのトランザクションを削除し、クリアする。
        /// </summary>
        public void Clear()
        {
            mUndoTransactions.Clear();
            mRedoTransactions.Clear();
            // Clearing the working list abandons open transactions without undoing their commands,
            // and no event is raised.
            mWorkingTransactions.Clear();
        }

        /// <summary>
        /// トランザクションを追加する。
        /// </summary>
        protected void AddWorkingTransaction(UndoTransaction transaction)
        {
            mWorkingTransactions.Add(transaction);
        }

        protected void OnAllTransactionCommitted()
        {
            // The delegate is read once into a local so that the null check and the call see the
            // same value.
            EventHandler handler = AllTransactionCommitted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
