/*
 * Undoable command that moves one item one position down in a list and restores its old position
 * on undo. Execute records the item's index before moving it, and Undo relies on that index. For
 * [A, B, C], moving A gives [B, A, C]; undo removes A and reinserts it at 0, giving [A, B, C].
 */
using System.Collections.Generic;
namespace DalleTro.Undo
{
    internal class LayoutInputMoveDownItemCommand : UndoCommand
    {
        IList<object> mItems;
        object mMovedDownItem;
        int mPreviousIndex;

        public LayoutInputMoveDownItemCommand(IList<object> items, object movedDownItem)
        {
            mItems = items;
            mMovedDownItem = movedDownItem;
            // -1 marks that no move has been recorded, which Undo treats as nothing to restore.
            mPreviousIndex = -1;
        }

        public override void Undo()
        {
            if (mMovedDownItem != null && 0 <= mPreviousIndex && mPreviousIndex < mItems.Count)
            {
                mItems.Remove(mMovedDownItem);
                mItems.Insert(mPreviousIndex, mMovedDownItem);
            }
        }

        protected override bool Execute(bool redo)
        {
            bool result;
            // An item that is null or no longer in the list clears the recorded state, so a later
            // Undo does nothing.
            if (mMovedDownItem == null || !mItems.Contains(mMovedDownItem))
            {
                mMovedDownItem = null;
                mPreviousIndex = -1;
                result = false;
            }
            else
            {
                mPreviousIndex = mItems.IndexOf(mMovedDownItem);
                // The last item cannot move down; its index is still recorded, and reinserting it
                // at that same index in Undo leaves the order unchanged.
                if (mPreviousIndex >= mItems.Count - 1)
                {
                    result = false;
                }
                else
                {
                    mItems.Remove(mMovedDownItem);
                    mItems.Insert(mPreviousIndex + 1, mMovedDownItem);
                    result = true;
                }
            }
            return result;
        }
    }
}
