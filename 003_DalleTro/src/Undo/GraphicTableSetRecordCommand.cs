/*
 * Undoable command that puts one graphic-table record into a dictionary keyed by record number,
 * replacing any record with the same number. An empty new record acts as a deletion. Execute saves
 * the replaced record, so Undo can remove the new one and put the old one back.
 */
using System.Collections.Generic;

using DalleTro.Elements;


namespace DalleTro.Undo
{
    /// <summary>Rejto</summary>
    public class GraphicTableSetRecordCommand : UndoCommand
    {
        //--- tB[h ---

        private IDictionary<int, GraphicTableRecord> mRecords;


        private GraphicTableRecord mOldRecord;
        private GraphicTableRecord mNewRecord;


        //--- NXZ ---

        /// <summary>Csถztไsฯ NXฬVCX^X๐ฆ</summary>
        /// <param name="records">GraphicTableRecordฬXg</param>
        /// <param name="newRecord">ๆะUDeviceEnvironment</param>
        public GraphicTableSetRecordCommand(IDictionary<int, GraphicTableRecord> records, GraphicTableRecord newRecord)
        {
            this.mRecords = records;

            this.mNewRecord = newRecord;
        }


        //--- C^[tFCX StringUndoCommands ---

        /// <summary>Undo๐ฎsท้</summary>
        public override void Undo()
        {
            // Removes whatever is under the new record's number; this does nothing when an empty
            // new record was never inserted.
            this.mRecords.Remove(this.mNewRecord.RecordNo);


            // A null old record means the number was free before Execute, so Undo leaves it free.
            if (this.mOldRecord != null)
            {
                this.mRecords[this.mOldRecord.RecordNo] = this.mOldRecord;
            }
        }


        /// <summary>Command๐sคB</summary>
        /// <param name="redo">tTu</param>
        /// <returns>ไ}ชsณณืsณ๊้ๅมtB[htฉ, mFso๕ช๙ษb๑ๆWฝBmFsช๕ฬk[, Command๐sฝCจ6</returns>
        protected override bool Execute(bool redo)
        {
            bool rv = false;
            int recordNo = this.mNewRecord.RecordNo;


            if (this.mRecords.ContainsKey(recordNo) == true)
            {
                this.mOldRecord = this.mRecords[recordNo];


                this.mRecords.Remove(recordNo);


                rv = true;
            }
            else
            {
                this.mOldRecord = null;
            }


            //--- f[^U(*** SUBIOGTฬ๊)ฬl๐X ---

            if (this.mNewRecord.IsEmpty == false)
            {
                // Only a non-empty record is stored; an empty one leaves the number removed.
                this.mRecords[recordNo] = this.mNewRecord;


                rv = true;
            }


            // True when a record was removed, added or both; false only for an empty record on a
            // free number.
            return rv;
        }
    }
}
