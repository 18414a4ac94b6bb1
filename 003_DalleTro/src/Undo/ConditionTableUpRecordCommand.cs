/*
 * Undoable command that moves selected condition-table records up one position. It swaps each one
 * with the record numbered one below it, in a shared dictionary keyed by record number. Execute
 * records which numbers it swapped. Undo swaps the same pairs back in reverse order, so it relies
 * on the list filled by the last Execute.
 */
using System;
using System.Collections.Generic;

using DalleTro.Elements;


namespace DalleTro.Undo
{
    /// <summary>rolค}eชฃMศ eถฑ๏ศปไ}ๅเสผ ORฬฎ 1Asch[vท้casoChgUp,ChgDown</summary>
    internal class ConditionTableUpRecordCommand : UndoCommand
    {
        //--- tB[h ---

        private IDictionary<int, LayoutConditionTableItem> mRecords;


        /// <summary>rolค</summary>
        private List<LayoutConditionTableItem> mMoveupRecords;


        /// <summary>}ผ ตฝช 1AeฬWoฬต</summary>
        private List<int> mPreviousIndex;


        //--- NXZ ---

        /// <summary>C^[tFCXฬVCX^X๐ฆ</summary>
        /// <param name="records">rolค๎ๅCAEgIuWFNgฬระCA/โ</param>
        /// <param name="moveupRecords">V}ผ คตฝCA/โ</param>
        public ConditionTableUpRecordCommand(IDictionary<int, LayoutConditionTableItem> records, ICollection<LayoutConditionTableItem> moveupRecords)
        {
            this.mRecords = records;

            // The list is copied so later changes to the caller's collection don't change which
            // records move.
            this.mMoveupRecords = new List<LayoutConditionTableItem>(moveupRecords);
            this.mPreviousIndex = new List<int>();
        }


        //--- C^[tFCX StringUndoCommands ---

        /// <summary>Undo๐ฎsท้</summary>
        public override void Undo()
        {
            // Undo works highest number first, the reverse of Execute. Example: records 2:B, 3:C,
            // 4:D with 3 and 4 moved. Execute swaps 2/3 then 3/4, giving C, D, B. Undo swaps 3/4
            // then 2/3, restoring B, C, D.
            this.mPreviousIndex.Sort(delegate(int x, int y) { return y - x; });


            foreach (int index in this.mPreviousIndex)
            {
                // New items are built from the two records with the swapped indices passed in, and
                // are stored under those keys.
                LayoutConditionTableItem precord = this.mRecords[index - 1];
                LayoutConditionTableItem nrecord = this.mRecords[index];


                // Both keys are removed first because Add throws when the key already exists.
                this.mRecords.Remove(index - 1);
                this.mRecords.Remove(index);


                LayoutConditionTableItem pnrecord = new LayoutConditionTableItem(index, precord);
                LayoutConditionTableItem nnrecord = new LayoutConditionTableItem(index - 1, nrecord);


                this.mRecords.Add(index, pnrecord);
                this.mRecords.Add(index - 1, nnrecord);
            }
        }


        /// <summary>Command๐sคB</summary>
        /// <param name="redo">tTu</param>
        /// <returns>ไ}ชsณณืsณ๊้ๅมtB[htฉ, mFso๕ช๙ษb๑ๆWฝBmFsช๕ฬk[, Command๐sฝCจ6</returns>
        protected override bool Execute(bool redo)
        {
            // Cleared so a redo records fresh indices instead of appending to those of the
            // previous run.
            this.mPreviousIndex.Clear();


            List<LayoutConditionTableItem> mrecords = new List<LayoutConditionTableItem>(this.mMoveupRecords);


            // An ascending sort keeps adjacent selected records in order: with 3 and 4 selected, 3
            // moves to 2 first, then 4 moves to 3.
            mrecords.Sort(delegate(LayoutConditionTableItem x, LayoutConditionTableItem y)
            {
                return x.RecordNo - y.RecordNo;
            });


            foreach (LayoutConditionTableItem mrecord in mrecords)
            {
                foreach (LayoutConditionTableItem crecord in this.mRecords.Values)
                {
                    // An index is recorded once for each current record with that number. Every
                    // index needs a record at index - 1, or the lookup below throws
                    // KeyNotFoundException.
                    if (mrecord.RecordNo == crecord.RecordNo)
                    {
                        this.mPreviousIndex.Add(mrecord.RecordNo);
                    }
                }
            }



            bool rv = false;


            foreach (int index in this.mPreviousIndex)
            {
                LayoutConditionTableItem precord = this.mRecords[index - 1];
                LayoutConditionTableItem nrecord = this.mRecords[index];


                this.mRecords.Remove(index - 1);
                this.mRecords.Remove(index);


                LayoutConditionTableItem pnrecord = new LayoutConditionTableItem(index, precord);
                LayoutConditionTableItem nnrecord = new LayoutConditionTableItem(index - 1, nrecord);


                this.mRecords.Add(index, pnrecord);
                this.mRecords.Add(index - 1, nnrecord);


                rv = true;
            }

            // True when at least one pair was swapped.
            return rv;
        }
    }
}
