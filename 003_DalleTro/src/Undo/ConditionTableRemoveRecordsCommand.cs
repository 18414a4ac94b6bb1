/*
 * Undoable removal of rows from a condition table held as a dictionary keyed by RecordNo. For each
 * surviving row, Execute counts the removed numbers below it and moves the row down by that count.
 * It then deletes the removed rows and the moved rows' old keys and writes the renumbered copies.
 * Undo deletes the copies and restores both the moved originals and the removed rows at their own
 * numbers. The dictionary belongs to the caller and is changed in place.
 */
using System;
using System.Collections.Generic;
using DalleTro.Elements;

namespace DalleTro.Undo
{
    /// <summary>
    /// 条件テーブルのレコード削除を行いアンドゥ・リドゥ操作クラス。
    /// </summary>
    internal class ConditionTableRemoveRecordsCommand : UndoCommand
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
        private List<LayoutConditionTableItem> mRemovedRecords;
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
        /// <param name="removedRecords">削除するレコード一覧。</param>
        public ConditionTableRemoveRecordsCommand(
            IDictionary<int, LayoutConditionTableItem> records,
            ICollection<LayoutConditionTableItem> removedRecords)
        {
            mRecords = records;
            mRemovedRecords = new List<LayoutConditionTableItem>(removedRecords);
            mOldRecords = new List<LayoutConditionTableItem>();
            mNewRecords = new List<LayoutConditionTableItem>();
        }

        /// <summary>
        /// アンドゥ処理を行います。
        /// </summary>
        public override void Undo()
        {
            foreach (var record in mNewRecords)
            {
                // Copies are removed first because each one sits on an original's or a removed
                // row's old number. For example, after removing 2 and 4 from rows 1 to 5, copies
                // sit at 2 and 3 and must go before old rows 2 to 5 are restored.
                mRecords.Remove(record.RecordNo);
            }

            foreach (var record in mOldRecords)
            {
                mRecords[record.RecordNo] = record;
            }

            foreach (var record in mRemovedRecords)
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
                var removedRecords = new List<LayoutConditionTableItem>(mRemovedRecords);
                // Descending order matters because each decrement lowers newRecordNo before the
                // smaller removed numbers are compared. Removing 2 and 4 from rows 1 to 5 moves
                // row 5 to 3 and row 3 to 2; in ascending order, row 5 would stop at 4.
                removedRecords.Sort(
                    delegate(LayoutConditionTableItem x, LayoutConditionTableItem y)
                    {
                        return y.RecordNo - x.RecordNo;
                    });

                int currentRecordNo;
                int newRecordNo;
                int removedRecordNo;
                foreach (LayoutConditionTableItem record in mRecords.Values)
                {
                    currentRecordNo = record.RecordNo;
                    newRecordNo = record.RecordNo;
                    foreach (var removedRecord in removedRecords)
                    {
                        removedRecordNo = removedRecord.RecordNo;
                        // A row that is itself being removed keeps its number and gets no copy.
                        // Larger removed numbers seen before it cannot have lowered newRecordNo,
                        // since they lie above it.
                        if (removedRecordNo == currentRecordNo)
                        {
                            newRecordNo = currentRecordNo;
                            break;
                        }
                        else if (removedRecordNo < newRecordNo)
                        {
                            newRecordNo--;
                        }
                    }

                    // Rows below every removed number keep their number and get no copy.
                    if (newRecordNo != record.RecordNo)
                    {
                        var newRecord = new LayoutConditionTableItem(newRecordNo, record);
                        mOldRecords.Add(record);
                        mNewRecords.Add(newRecord);
                    }
                }

                bool isModified = false;
                bool isRemovedRecord;
                foreach (var removeRecord in mRemovedRecords)
                {
                    // A removed row whose number is missing from the table is skipped without
                    // counting as a change.
                    isRemovedRecord = mRecords.Remove(removeRecord.RecordNo);
                    if (isRemovedRecord)
                    {
                        isModified = true;
                    }
                }

                bool isRemovedOldRecord;
                foreach (var oldRecord in mOldRecords)
                {
                    // Old keys are removed before copies are written; otherwise the copy placed at
                    // 3 from row 5 would be deleted when old row 3's key is removed.
                    isRemovedOldRecord = mRecords.Remove(oldRecord.RecordNo);
                    if (isRemovedOldRecord)
                    {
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
                // False only when no removed number was present in the table and no row moved.
                return isModified;
            }
        }
    }
}
