/*
 * Undoable placement of a record into a dictionary keyed by record number. Execute remembers
 * whichever record held that number before writing the new one. Undo removes the new record's
 * entry and puts the remembered record back, so Execute must have run before Undo can restore
 * anything.
 */
using System.Collections.Generic;

using DalleTro.Elements;

namespace DalleTro.Undo
{
    /// <summary>
    /// 条件テーブルのレコード設定用のUndoコマンドクラス
    /// </summary>
    public class ConditionTableSetRecordCommand : UndoCommand
    {
        #region フィールド
        /// <summary>対象のレコード</summary>
        private IDictionary<int, LayoutConditionTableItem> mRecords;
        /// <summary>置き換えられたレコード</summary>
        private LayoutConditionTableItem mOldRecord;
        /// <summary>設定するレコード</summary>
        private LayoutConditionTableItem mNewRecord;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="records">対象のレコード</param>
        /// <param name="newRecord">設定するレコード</param>
        public ConditionTableSetRecordCommand(IDictionary<int, LayoutConditionTableItem> records, LayoutConditionTableItem newRecord)
        {
            mRecords = records;
            mNewRecord = newRecord;
        }
        #endregion

        #region 関数
        /// <summary>
        /// Undoの用メソッド（置き換えたレコードを戻す）
        /// </summary>
        public override void Undo()
        {
            // The entry is removed by the new record's number, so an undo where nothing was
            // replaced leaves that number empty.
            mRecords.Remove(mNewRecord.RecordNo);
            if (mOldRecord != null)
            {
                // The old record goes back under its own RecordNo.
                mRecords[mOldRecord.RecordNo] = mOldRecord;
            }
        }

        /// <summary>
        /// コマンドを実行する（レコード番号の位置にレコードを設定する）
        /// </summary>
        /// <param name="redo">Redoのコマンドかどうか</param>
        /// <returns>常にtrue</returns>
        protected override bool Execute(bool redo)
        {
            int recordNo = mNewRecord.RecordNo;
            LayoutConditionTableItem oldRecord;
            // The capture happens on every Execute, including redo, so the remembered record
            // matches the latest replacement. When the number was free, null makes Undo only
            // remove the entry.
            mOldRecord = mRecords.TryGetValue(recordNo, out oldRecord) ? oldRecord : null;
            mRecords[recordNo] = mNewRecord;
            return true;
        }
        #endregion
    }
}
