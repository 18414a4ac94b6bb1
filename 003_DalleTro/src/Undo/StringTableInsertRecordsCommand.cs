/*
 * Undoable insertion of records into a string table keyed by record number. Execute renumbers
 * every existing record at or after an insertion point upward, then stores the inserted records.
 * It keeps the original and renumbered versions so that Undo can restore the table. The dictionary
 * is shared with the caller and is changed in place.
 */
using System;
using System.Collections.Generic;

using DalleTro.Elements;

namespace DalleTro.Undo
{
    /// <summary>
    /// 文字列テーブルのレコードの挿入のコマンド
    /// </summary>
    public class StringTableInsertRecordsCommand : UndoCommand
    {
        private IDictionary<int, StringTableRecord> mRecords;
        private List<StringTableRecord> mInsertedRecords;
        private List<StringTableRecord> mOldRecords;
        private List<StringTableRecord> mNewRecords;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="records">記録一覧</param>
        /// <param name="insertedRecords">挿入記録一覧</param>
        public StringTableInsertRecordsCommand(IDictionary<int, StringTableRecord> records, ICollection<StringTableRecord> insertedRecords)
        {
            mRecords = records;
            // Copied, so later changes to the caller's collection do not affect this command.
            mInsertedRecords = new List<StringTableRecord>(insertedRecords);

            mOldRecords = new List<StringTableRecord>();
            mNewRecords = new List<StringTableRecord>();
        }

        /// <summary>
        /// 文字列テーブルを元に戻す
        /// </summary>
        public override void Undo()
        {
            // Undo removes the inserted and renumbered keys first, then puts the original records
            // back under their old numbers.
            foreach (StringTableRecord record in mInsertedRecords)
            {
                mRecords.Remove(record.RecordNo);
            }

            foreach (StringTableRecord record in mNewRecords)
            {
                mRecords.Remove(record.RecordNo);
            }

            foreach (StringTableRecord record in mOldRecords)
            {
                mRecords[record.RecordNo] = record;
            }
        }

        /// <summary>
        /// 文字列テーブルのレコードを挿入する
        /// </summary>
        /// <param name="redo">再実行フラグ</param>
        /// <returns>成功的に挿入したならば true</returns>
        protected override bool Execute(bool redo)
        {
            // Cleared so that each redo recomputes the shifts from the current dictionary.
            mOldRecords.Clear();
            mNewRecords.Clear();

            List<StringTableRecord> insertedRecords = new List<StringTableRecord>(mInsertedRecords);
            // Ascending order is required. Inserting 2 and 3 moves existing record 2 to 3 and
            // then, since 3 <= 3, to 4. In descending order 3 <= 2 fails first and the record ends
            // at 3, colliding with an inserted record.
            insertedRecords.Sort((x, y) => x.RecordNo - y.RecordNo);

            foreach (StringTableRecord record in mRecords.Values)
            {
                int recordNo = record.RecordNo;
                foreach (StringTableRecord insertedRecord in insertedRecords)
                {
                    if (insertedRecord.RecordNo <= recordNo)
                    {
                        recordNo++;
                    }
                }

                if (recordNo != record.RecordNo)
                {
                    // The replacement is built from the old record with the new number.
                    StringTableRecord newRecord = new StringTableRecord(recordNo, record);
                    mOldRecords.Add(record);
                    mNewRecords.Add(newRecord);
                }
            }

            bool bRemove;

            bool bResult = false;
            // Old keys are removed before any insert, so a shifted record written to a number
            // another old record used is not deleted afterwards.
            foreach (StringTableRecord record in mOldRecords)
            {
                bRemove = mRecords.Remove(record.RecordNo);
                if (bRemove)
                {
                    bResult = true;
                }
            }

            foreach (StringTableRecord record in mInsertedRecords)
            {
                // Empty inserted records are not stored, but they still count when computing the
                // shifts above.
                if (record.IsEmpty == false)
                {
                    mRecords[record.RecordNo] = record;
                    bResult = true;
                }
            }

            foreach (StringTableRecord record in mNewRecords)
            {
                if (record.IsEmpty == false)
                {
                    mRecords[record.RecordNo] = record;
                    bResult = true;
                }
            }

            // Returns true only when some key was removed or a non-empty record was stored.
            return bResult;
        }
    }
}
