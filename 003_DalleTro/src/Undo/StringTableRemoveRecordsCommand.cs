/*
 * Undoable removal of records from a string table keyed by record number. Execute deletes the
 * removed records and moves every record after a removed number down to close the gaps. It keeps
 * the original and renumbered versions so that Undo can restore the table. The dictionary is
 * shared with the caller and is changed in place.
 */
using System;
using System.Collections.Generic;

using DalleTro.Elements;

namespace DalleTro.Undo
{
    /// <summary>
    /// 文字列テーブルのレコードの除去コマンド
    /// </summary>
    public class StringTableRemoveRecordsCommand : UndoCommand
    {
        private IDictionary<int, StringTableRecord> mRecords;
        private List<StringTableRecord> mRemovedRecords;
        private List<StringTableRecord> mOldRecords;
        private List<StringTableRecord> mNewRecords;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="records">記録一覧</param>
        /// <param name="removedRecords">除去記録一覧</param>
        public StringTableRemoveRecordsCommand(IDictionary<int, StringTableRecord> records, ICollection<StringTableRecord> removedRecords)
        {
            mRecords = records;
            // Copied, so later changes to the caller's collection do not affect this command.
            mRemovedRecords = new List<StringTableRecord>(removedRecords);

            mOldRecords = new List<StringTableRecord>();
            mNewRecords = new List<StringTableRecord>();
        }

        /// <summary>
        /// 文字列テーブルを元に戻す
        /// </summary>
        public override void Undo()
        {
            // Undo removes the renumbered keys first, then restores the shifted originals and the
            // removed records under their old numbers.
            foreach (StringTableRecord record in mNewRecords)
            {
                mRecords.Remove(record.RecordNo);
            }

            foreach (StringTableRecord record in mOldRecords)
            {
                mRecords[record.RecordNo] = record;
            }

            foreach (StringTableRecord record in mRemovedRecords)
            {
                mRecords[record.RecordNo] = record;
            }
        }

        /// <summary>
        /// 文字列テーブルのレコードを除去する
        /// </summary>
        /// <param name="redo">再実行フラグ</param>
        /// <returns>成功的に削除したならば true</returns>
        protected override bool Execute(bool redo)
        {
            // Cleared so that each redo recomputes the shifts from the current dictionary.
            mOldRecords.Clear();
            mNewRecords.Clear();

            List<StringTableRecord> removedRecords = new List<StringTableRecord>(mRemovedRecords);
            // Descending order is required. Removing 2 and 4 moves record 5 to 4 and then to 3. In
            // ascending order it would drop to 4 after 2, and then 4 < 4 would fail, leaving it at
            // 4.
            removedRecords.Sort((x, y) => y.RecordNo - x.RecordNo);

            foreach (StringTableRecord record in mRecords.Values)
            {
                int recordNo1 = record.RecordNo;
                int recordNo2 = record.RecordNo;
                foreach (StringTableRecord removedRecord1 in removedRecords)
                {
                    int recordNo3 = removedRecord1.RecordNo;
                    // A record that is itself being removed keeps its number, so no renumbered
                    // copy is made for it.
                    if (recordNo3 == recordNo1)
                    {
                        recordNo2 = recordNo1;
                        break;
                    }
                    else if (recordNo3 < recordNo2)
                    {
                        recordNo2--;
                    }
                }

                if (recordNo2 != record.RecordNo)
                {
                    StringTableRecord newRecord = new StringTableRecord(recordNo2, record);
                    mOldRecords.Add(record);
                    mNewRecords.Add(newRecord);
                }
            }

            bool bRemove;

            bool bResult = false;
            // The removed keys are deleted first, then the old keys of shifted records.
            foreach (StringTableRecord record in mRemovedRecords)
            {
                bRemove = mRecords.Remove(record.RecordNo);
                if (bRemove)
                {
                    bResult = true;
                }
            }

            foreach (StringTableRecord record in mOldRecords)
            {
                bRemove = mRecords.Remove(record.RecordNo);
                if (bRemove)
                {
                    bResult = true;
                }
            }

            foreach (StringTableRecord record in mNewRecords)
            {
                // Empty renumbered records are not stored again, so they disappear from the table.
                if (record.IsEmpty == false)
                {
                    mRecords[record.RecordNo] = record;
                    bResult = true;
                }
            }

            // Returns true when any key was removed or a non-empty record was stored.
            return bResult;
        }
    }
}
