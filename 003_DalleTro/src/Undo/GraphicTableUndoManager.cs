/*
 * Hides the base StartTransaction so that it creates a graphic-table transaction and registers it
 * as in progress before returning it. A call made through an UndoManager reference still reaches
 * the base method.
 */
namespace DalleTro.Undo
{
    /// <summary>
    /// グラフィックテーブル用のUndoマネージャクラス
    /// </summary>
    public class GraphicTableUndoManager : UndoManager
    {
        /// <summary>
        /// トランザクションを開始する。作成したトランザクションは実行中としてマネージャに登録してから返す。
        /// </summary>
        public new GraphicTableUndoTransaction StartTransaction()
        {
            GraphicTableUndoTransaction transaction = new GraphicTableUndoTransaction();
            AddWorkingTransaction(transaction);
            return transaction;
        }
    }
}
