/*
 * Creates string-table undo transactions and passes each one to AddWorkingTransaction before
 * returning it to the caller.
 */
namespace DalleTro.Undo
{
    public class StringTableUndoManager : UndoManager
    {
        public StringTableUndoTransaction StartTransaction()
        {
            StringTableUndoTransaction stringTableUndoTransaction = new StringTableUndoTransaction();
            AddWorkingTransaction(stringTableUndoTransaction);
            return stringTableUndoTransaction;
        }
    }
}
