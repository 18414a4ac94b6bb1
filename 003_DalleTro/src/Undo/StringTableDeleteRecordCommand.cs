/*
 * Undoable command that deletes a string-table record from a dictionary keyed by record number and
 * puts it back on Undo.
 */
using System.Collections.Generic;

using DalleTro.Elements;


namespace DalleTro.Undo
{
    /// <summary>StringTabolR}hNX</summary>
    public class StringTableDeleteRecordCommand : UndoCommand
    {
        //--- tB[h ---

        private IDictionary<int, StringTableRecord> mRecords;


        private StringTableRecord mDeletedRecord;


        //--- NXZ ---

        /// <summary>Xgค[Xฦศฤ้๐ฎusNXฬVCX^X๐ฆ</summary>
        /// <param name="records">StringTableRecordฬXg</param>
        /// <param name="deletedRecord">ๆะUDeviceEnvironment</param>
        public StringTableDeleteRecordCommand(IDictionary<int, StringTableRecord> records, StringTableRecord deletedRecord)
        {
            this.mRecords = records;

            this.mDeletedRecord = deletedRecord;
        }


        //--- C^[tFCX StringUndoCommands ---

        /// <summary>Undo๐ฎsท้</summary>
        public override void Undo()
        {
            if (this.mDeletedRecord != null)
            {
                int recordNo = mDeletedRecord.RecordNo;


                // Clears whatever now holds the number before restoring, so Undo also discards a
                // record added there after the delete.
                this.mRecords.Remove(recordNo);

                //--- f[^U(*** SUBIOGTฬ๊)ฬl๐X ---

                if (this.mDeletedRecord.IsEmpty == false)
                {
                    // An empty record is not put back, so undoing the deletion of an empty record
                    // leaves the number free.
                    this.mRecords[recordNo] = this.mDeletedRecord;
                }
            }
        }


        /// <summary>Command๐sคB</summary>
        /// <param name="redo">tTu</param>
        /// <returns>ไ}ชsณณืsณ๊้ๅมtB[htฉ, mFso๕ช๙ษb๑ๆWฝBmFsช๕ฬk[, Command๐sฝCจ6</returns>
        protected override bool Execute(bool redo)
        {
            bool rv;


            {
                int recordNo = mDeletedRecord.RecordNo;


                // Remove returns false when no record had that number, so the command then reports
                // no change.
                rv = this.mRecords.Remove(recordNo);
            }


            return rv;
        }
    }
}
