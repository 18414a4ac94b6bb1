/*
 * Undoable removal of one condition-table record from a dictionary keyed by record number. Execute
 * removes the entry under the deleted record's RecordNo and reports whether one existed. Undo
 * writes the record back under that same number.
 */
using System.Collections.Generic;

using DalleTro.Elements;

namespace DalleTro.Undo
{
    /// <summary>
    /// 条件テーブルのレコード削除用のUndoコマンドクラス
    /// </summary>
    public class ConditionTableDeleteRecordCommand : UndoCommand
    {
        #region フィールド
        /// <summary>対象のレコード</summary>
        private IDictionary<int, LayoutConditionTableItem> mRecords;
        /// <summary>削除レコード</summary>
        private LayoutConditionTableItem mDeletedRecord;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="records">対象のレコード</param>
        /// <param name="deletedRecord">削除レコード</param>
        public ConditionTableDeleteRecordCommand(IDictionary<int, LayoutConditionTableItem> records, LayoutConditionTableItem deletedRecord)
        {
            mRecords = records;
            mDeletedRecord = deletedRecord;
        }
        #endregion

        #region 関数
        /// <summary>
        /// Undoの用メソッド（削除したレコードを元の番号に戻す）
        /// </summary>
        public override void Undo()
        {
            if (mDeletedRecord != null)
            {
                // Assigning through the indexer restores the record even if another record has
                // since taken that number, and that other record is overwritten.
                mRecords[mDeletedRecord.RecordNo] = mDeletedRecord;
            }
        }

        /// <summary>
        /// コマンドを実行する（レコードを削除する）
        /// </summary>
        /// <param name="redo">Redoのコマンドかどうか</param>
        /// <returns>削除した場合はtrue</returns>
        protected override bool Execute(bool redo)
        {
            // A missing key makes Remove return false instead of throwing. mDeletedRecord must not
            // be null here, because RecordNo is read without the null check that Undo makes.
            return mRecords.Remove(mDeletedRecord.RecordNo);
        }
        #endregion
    }
}
