/*
 * Hides the base StartTransaction so that it creates a condition-table transaction and registers
 * it as in progress before returning it. A call made through an UndoManager reference still
 * reaches the base method.
 */
namespace DalleTro.Undo
{
    /// <summary>
    /// 条件テーブル用のUndoマネージャクラス
    /// </summary>
    public class ConditionTableUndoManager : UndoManager
    {
        /// <summary>
        /// トランザクションを開始する。作成したトランザクションは実行中としてマネージャに登録してから返す。
        /// </summary>
        public new ConditionTableUndoTransaction StartTransaction()
        {
            ConditionTableUndoTransaction transaction = new ConditionTableUndoTransaction();
            AddWorkingTransaction(transaction);
            return transaction;
        }
    }
}
