/*
 * Moves selected condition-table records down one position by swapping entries in the caller's
 * dictionary in place, and swaps them back on undo. Execute stores the RecordNo of each selected
 * item found among the records, then swaps each with its successor. Each moved entry is replaced
 * by a new item renumbered to its new key.
 */
using DalleTro.Elements;
using System;
using System.Collections.Generic;

namespace DalleTro.Undo
{
    internal class ConditionTableDownRecordCommand : UndoCommand
    {
        private IDictionary<int, LayoutConditionTableItem> mRecords;
        private List<LayoutConditionTableItem> mMovedownRecords;
        /// <summary>
        /// Record numbers swapped by the last Execute, which tell Undo which pairs to swap back.
        /// </summary>
        private List<int> mPreviousIndex;

        public ConditionTableDownRecordCommand(IDictionary<int, LayoutConditionTableItem> records, ICollection<DalleTro.Elements.LayoutConditionTableItem> movedownRecords)
        {
            this.mRecords = records;
            this.mMovedownRecords = new List<LayoutConditionTableItem>(movedownRecords);
            this.mPreviousIndex = new List<int>();
        }

        public override void Undo()
        {
            // Ascending order reverses Execute's descending order: for selections 2 and 3, Execute
            // swaps 3/4 then 2/3, and Undo swaps 2/3 then 3/4.
            mPreviousIndex.Sort();
            foreach ( var index in mPreviousIndex)
            {
                var movedownItem = mRecords[index + 1];
                var nowItem = mRecords[index];

                mRecords.Remove(index + 1);
                mRecords.Remove(index);

                var newMovedownItem = new LayoutConditionTableItem(index, movedownItem);
                var newNowItem = new LayoutConditionTableItem(index + 1, nowItem);

                mRecords.Add(index, newMovedownItem);
                mRecords.Add(index + 1, newNowItem);
            }
        }

        protected override bool Execute(bool redo)
        {
            mPreviousIndex.Clear();
            var movedownRecords = new List<LayoutConditionTableItem>(mMovedownRecords);
            // Descending order keeps adjacent selections from carrying one record down twice.
            movedownRecords.Sort((x, y) => y.RecordNo - x.RecordNo);
            foreach (var item in movedownRecords) {
                
                foreach (var record in mRecords.Values)
                {
                    if (item.RecordNo == record.RecordNo)
                    {
                        mPreviousIndex.Add(item.RecordNo);
                    }
                }
            }

            bool isExecuted = false;
            foreach (var index in mPreviousIndex)
            {
                // A record at index + 1 must exist, or the lookup throws.
                var oldItem = mRecords[index];
                var moveUpItem = mRecords[index + 1];

                mRecords.Remove(index);
                mRecords.Remove(index + 1);

                var newUpItem = new LayoutConditionTableItem(index + 1, oldItem);
                var newOldItem = new LayoutConditionTableItem(index, moveUpItem);

                mRecords.Add(index + 1, newUpItem);
                mRecords.Add(index, newOldItem);
                isExecuted = true;
            }

            return isExecuted;
        }
    }
}
