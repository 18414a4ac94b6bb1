/*
 * Undoable removal of one group from a layout's group list. Execute records the group's position
 * before removing it, and Undo reinserts the group there. RemovedIndex is -1 until a removal
 * succeeds, and while it is -1, Undo does nothing.
 */
using System;
using System.Collections.Generic;
using DalleTro.Elements;

namespace DalleTro.Undo
{
    public class LayoutRemoveGroupCommand : UndoCommand
    {
        private IList<LayoutGroup> mGroups;
        private LayoutGroup mRemovingGroup;
        private int mRemovedIndex;


        public LayoutRemoveGroupCommand( IList<LayoutGroup> groups, LayoutGroup removingGroup )
        {
            this.mGroups = groups;
            this.mRemovingGroup = removingGroup;
            this.mRemovedIndex = -1;
        }

        public int RemovedIndex
        {
            get
            {
                return this.mRemovedIndex;
            }
        }

        public override void Undo()
        {
            if( this.mRemovingGroup != null && this.mRemovedIndex >= 0 )
            {
                // If the list has shrunk since the removal, the group is appended instead; for
                // example, index 1 with the list now [A] adds it at the end.
                if( this.mRemovedIndex < this.mGroups.Count )
                {
                    this.mGroups.Insert( this.mRemovedIndex, this.mRemovingGroup );
                }
                else
                {
                    this.mGroups.Add( this.mRemovingGroup );
                }
            }
        }

        /// <summary>
        /// Redo runs this again and looks the group up afresh; a group present twice is removed at
        /// its first position. With [A, B, C] and B, the index is 1 and the list becomes [A, C].
        /// </summary>
        protected override bool Execute( bool redo )
        {
            this.mRemovedIndex = this.mGroups.IndexOf( this.mRemovingGroup );

            // レイアウト情報に削除するグループが含まれていなければfalseで戻る
            if( this.mRemovingGroup == null || this.mRemovedIndex < 0 )
            {
                this.mRemovedIndex = -1;
                return false;
            }
            this.mGroups.RemoveAt( this.mRemovedIndex );

            return true;
        }

    }
}
