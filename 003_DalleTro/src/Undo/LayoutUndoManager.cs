/*
 * Creates layout-specific undo transactions and registers each on the inherited working list,
 * after which it must be ended through CommitTransaction or RollbackTransaction.
 */
namespace DalleTro.Undo
{
    public class LayoutUndoManager : UndoManager
    {
        /// <summary>
        /// トランザクションを追加する。
        /// </summary>
        public new LayoutUndoTransaction StartTransaction()
        {
            // This method hides the base one with new, so a call through an UndoManager reference
            // still creates a plain UndoTransaction.
            LayoutUndoTransaction t = new LayoutUndoTransaction();
            AddWorkingTransaction(t);

            return t;
        }

        /// <summary>
        /// 入力系トランザクションを追加する。
        /// </summary>
        public LayoutInputUndoTransaction StartInputTransaction()
        {
            LayoutInputUndoTransaction t = new LayoutInputUndoTransaction();
            AddWorkingTransaction(t);

            return t;
        }
    }
}
