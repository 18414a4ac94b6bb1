/*
 * Undoable command that removes one display item, of either display type, from a shared item list
 * and restores it at the same position on Undo. Execute remembers the index the item had before
 * removal. Undo reinserts the item only when that index still fits the list.
 */
using System;
using System.Collections.Generic;

using DalleTro.Elements;


namespace DalleTro.Undo
{
    /// <summary>Rng[ฎo/߯ฝpฬ sฉฐc</summary>
    internal class LayoutInputRemoveDisplayCommand : UndoCommand
    {
        //--- tB[h ---

        private IList<object> mItems;


        /// <summary>
        /// Stored as object because the list holds objects and either display type can be removed.
        /// </summary>
        private object mRemovedDisplay;

        private int mIndex;


        //--- NXZ ---   

        //----- LayoutInputDisplay p -----

        /// <summary>pฬ sNNXฬVCX^X๐ฆ</summary>
        /// <param name="items">sสptB[hฬXg</param>
        /// <param name="removedDisplay">pptB[h</param>
        public LayoutInputRemoveDisplayCommand(IList<object> items, LayoutInputDisplay removedDisplay)
        {
            this.mItems = items;
            this.mRemovedDisplay = removedDisplay;

            // -1 marks that nothing has been removed, which keeps Undo from inserting before
            // Execute has run.
            this.mIndex = -1;
        }


        //----- LayoutInputSmartDisplay p -----

        /// <summary>pฬ sNNXฬVCX^X๐ฆ</summary>
        /// <param name="items">sสptB[hฬXg</param>
        /// <param name="removedDisplay">pptB[h</param>
        public LayoutInputRemoveDisplayCommand(IList<object> items, LayoutInputSmartDisplay removedDisplay)
        {
            this.mItems = items;
            this.mRemovedDisplay = removedDisplay;

            this.mIndex = -1;
        }


        //--- C^[tFCX StringUndoCommands ---

        /// <summary>Undo๐ฎsท้</summary>
        public override void Undo()
        {
            // An index equal to Count is allowed because Insert at Count appends. A larger index,
            // left after other changes shrank the list, skips the reinsert.
            if ((this.mRemovedDisplay != null) && (0 <= this.mIndex) && (this.mIndex <= this.mItems.Count))
            {
                this.mItems.Insert(this.mIndex, this.mRemovedDisplay);
            }
        }


        /// <summary>Command๐sคB</summary>
        /// <param name="redo">tTu</param>
        /// <returns>ไ}ชsณณืsณ๊้ๅมtB[htฉ, mFso๕ช๙ษb๑ๆWฝBmFsช๕ฬk[, Command๐sฝCจ6</returns>
        protected override bool Execute(bool redo)
        {
            bool rv;
            

            // If the item isn't in the list, the reference is dropped, so any later Execute call
            // also returns false.
            if ((this.mRemovedDisplay == null) || (this.mItems.Contains(this.mRemovedDisplay) == false))
            {
                this.mRemovedDisplay = null;
                this.mIndex = -1;


                rv = false;
            }
            else
            {
                // IndexOf and Remove both act on the first equal occurrence, so the saved index is
                // the position the item is taken from.
                this.mIndex = this.mItems.IndexOf(this.mRemovedDisplay);


                this.mItems.Remove(this.mRemovedDisplay);


                rv = true;
            }


            return rv;
        }
    }
}
