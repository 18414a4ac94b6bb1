/*
 * Undoable insertion of rows into a condition table held as a dictionary keyed by RecordNo.
 * Execute moves each existing row up by the number of inserted rows at or below its running
 * position. It then removes the moved rows from their old keys and stores the inserted rows and
 * the renumbered copies. The originals and their copies are kept in mOldRecords and mNewRecords so
 * that Undo can remove the inserted and moved keys and put the originals back. The dictionary
 * belongs to the caller and is changed in place.
 */
using System;
using System.Collections.Generic;
using DalleTro.Elements;

namespace DalleTro.Undo
{
    #region ConditionTableInsertRecordsCommand

    /// <summary>
    /// 条件テーブルのレコード挿入を行いアンドゥ・リドゥ操作クラス。
    /// </summary>
    internal class ConditionTableInsertRecordsCommand : UndoCommand
    {
        /// <summary>
        /// Entries are removed and restored by each item's RecordNo, so keys must equal those
        /// numbers.
        /// </summary>
        private IDictionary<int, LayoutConditionTableItem> mRecords;
        /// <summary>
        /// Copied from the constructor argument, so later changes to the caller's collection do not
        /// affect undo or redo.
        /// </summary>
        private List<LayoutConditionTableItem> mInsertedRecords;
        /// <summary>
        /// Filled by Execute: the originals that move, paired by position with their renumbered
        /// copies in mNewRecords.
        /// </summary>
        private List<LayoutConditionTableItem> mOldRecords;
        private List<LayoutConditionTableItem> mNewRecords;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="records">変更するレコードを含むレコード一覧。</param>
        /// <param name="insertedRecords">挿入するレコード一覧。</param>
        public ConditionTableInsertRecordsCommand(
            IDictionary<int, LayoutConditionTableItem> records,
            ICollection<LayoutConditionTableItem> insertedRecords)
        {
            mRecords = records;
            mInsertedRecords = new List<LayoutConditionTableItem>(insertedRecords);
            mOldRecords = new List<LayoutConditionTableItem>();
            mNewRecords = new List<LayoutConditionTableItem>();
        }

        /// <summary>
        /// アンドゥ処理を行います。
        /// </summary>
        public override void Undo()
        {
            foreach (var record in mInsertedRecords)
            {
                // Inserted and moved keys are removed before the originals are restored, because
                // an original's number can equal one of them. For example, after inserting at 2
                // into rows 1 to 3, key 2 holds the inserted row, so restoring old row 2 first
                // would then be deleted.
                mRecords.Remove(record.RecordNo);
            }

            foreach (var record in mNewRecords)
            {
                mRecords.Remove(record.RecordNo);
            }

            foreach (var record in mOldRecords)
            {
                mRecords[record.RecordNo] = record;
            }
        }

        /// <summary>
        /// Redo、Undoによる処理を行います。
        /// </summary>
        /// <param name="redo">再実行(redo)の場合はtrue、それ以外はfalse。</param>
        /// <returns>変更があった場合はtrue、それ以外はfalse。</returns>
        protected override bool Execute(bool redo)
        {
            // Cleared on each run, so a redo recomputes the moves from the table's current state.
            // The redo flag does not change the path taken.
            mOldRecords.Clear();
            mNewRecords.Clear();
            {
                var insertRecords = new List<LayoutConditionTableItem>(mInsertedRecords);
                // Ascending order matters because each increment is compared against the later
                // insert numbers. Inserting 2 and 3 into rows 1 to 3 moves row 2 to 4 and row 3 to
                // 5, whereas the order 3, 2 would move row 2 only to 3, on top of an inserted row.
                insertRecords.Sort(
                    delegate(LayoutConditionTableItem x, LayoutConditionTableItem y)
                    {
                        return x.RecordNo - y.RecordNo;
                    });

                int newRecordNo;
                // Only collects moves here. The dictionary is changed after the loop because it is
                // being enumerated.
                foreach (LayoutConditionTableItem record in mRecords.Values)
                {
                    newRecordNo = record.RecordNo;
                    foreach (var insertedRecord in insertRecords)
                    {
                        if (insertedRecord.RecordNo <= newRecordNo)
                        {
                            newRecordNo++;
                        }
                    }

                    // Rows below every insert point keep their number and get no copy.
                    if (newRecordNo != record.RecordNo)
                    {
                        var newRecord = new LayoutConditionTableItem(newRecordNo, record);
                        mOldRecords.Add(record);
                        mNewRecords.Add(newRecord);
                    }
                }

                bool isModified = false;
                bool isModifiedOldRecord;
                foreach (var oldRecord in mOldRecords)
                {
                    // Old keys are freed first so that the writes below are not erased.
                    isModifiedOldRecord = mRecords.Remove(oldRecord.RecordNo);
                    if (isModifiedOldRecord)
                    {
                        isModified = true;
                    }
                }

                foreach (var insertRecord in mInsertedRecords)
                {
                    // Null entries are skipped and do not count as a change.
                    if (insertRecord != null)
                    {
                        mRecords[insertRecord.RecordNo] = insertRecord;
                        isModified = true;
                    }
                }
                foreach (var newRecord in mNewRecords)
                {
                    if (newRecord != null)
                    {
                        mRecords[newRecord.RecordNo] = newRecord;
                        isModified = true;
                    }
                }
                // False only when nothing moved and no non-null row was inserted, for example with
                // an empty insert list.
                return isModified;
            }
        }
    }
    #endregion
}
