/*
 * Undo command that deletes one record from a dictionary keyed by record number and can put it
 * back. The dictionary is the caller's own, so both Execute and Undo change it in place.
 */
using System.Collections;
using System.Collections.Generic;

using DalleTro.Elements;

namespace DalleTro.Undo
{
    /// <summary>
    /// グラフィックテーブルのレコード削除用のUndoコマンドクラス
    /// </summary>
    public class GraphicTableDeleteRecordCommand : UndoCommand
    {
        #region フィールド
        /// <summary>データスプレッド</summary>
        private IDictionary<int, GraphicTableRecord> mRecords;
        /// <summary>削除レコード</summary>
        private GraphicTableRecord mDeletedRecord;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ(常用)
        /// </summary>
        /// <param name="records">対象のレコード</param>
        /// <param name="deletedRecord">削除レコード</param>
        public GraphicTableDeleteRecordCommand(IDictionary<int, GraphicTableRecord> records, GraphicTableRecord deletedRecord)
        {
            mRecords = records;
            mDeletedRecord = deletedRecord;
        }
        #endregion

        #region 関数
        /// <summary>
        /// Undoの用メソッド
        /// </summary>
        public override void Undo()
        {
            if (mDeletedRecord != null)
            {
                int recordNo = mDeletedRecord.RecordNo;
                // Removing first means an empty deleted record leaves the number unoccupied
                // instead of keeping whatever record was there.
                mRecords.Remove(recordNo);      //無いとは思うけど・・・
                if (!mDeletedRecord.IsEmpty)    //デフォルトでは何も登録さえていないレコードは登録しない。
                {
                    // The indexer assignment adds the key, restoring the record under its original
                    // number.
                    mRecords[recordNo] = mDeletedRecord;
                }
            }
        }

        /// <summary>
        /// コマンドを実行する（レコードを削除する）
        /// </summary>
        /// <param name="redo">Redoのコマンドかどうか</param>
        protected override bool Execute(bool redo)
        {
            //リードオンリーで使っていると削除できないはず。
            bool result;
            // Returns false when no record has that number, and true only when one was removed.
            result = mRecords.Remove(mDeletedRecord.RecordNo);
            return result;
        }
        #endregion



    }
}
