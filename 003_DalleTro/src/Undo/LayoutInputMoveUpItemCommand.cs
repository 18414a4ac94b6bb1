using System.Collections.Generic;
namespace DalleTro.Undo
{
    /// <summary>
    /// Undo command that moves one item a single place toward the start of a list and can put it
    /// back at its earlier index.
    /// </summary>
    internal class LayoutInputMoveUpItemCommand : UndoCommand
    {
        IList<object> mItems;
        object mMovedUpItem;
        int mPreviousIndex;

        public LayoutInputMoveUpItemCommand(IList<object> items, object movedUpItem)
        {
            mItems = items;
            mMovedUpItem = movedUpItem;
            // -1 means nothing has been moved yet, so Undo does nothing until Execute has
            // succeeded.
            mPreviousIndex = -1;
        }

        public override void Undo()
        {
            if (mMovedUpItem != null && 0 <= mPreviousIndex && mPreviousIndex < mItems.Count)
            {
                mItems.Remove(mMovedUpItem);
                mItems.Insert(mPreviousIndex, mMovedUpItem);
            }
        }

        protected override bool Execute(bool redo)
        {
            bool result;
            if (mMovedUpItem == null || !mItems.Contains(mMovedUpItem))
            {
                mMovedUpItem = null;
                mPreviousIndex = -1;
                result = false;
            }
            else
            {
                mPreviousIndex = mItems.IndexOf(mMovedUpItem);
                // The first item cannot move up.
                if (mPreviousIndex <= 0)
                {
                    result = false;
                }
                else
                {
                    mItems.Remove(mMovedUpItem);
                    mItems.Insert(mPreviousIndex - 1, mMovedUpItem);
                    result = true;
                }
            }
            return result;
        }
    }
}
