/*
 * Undo command that removes one layout item from a list and can reinsert it at its former
 * position. Execute records the index it removed from, and Undo uses that index, appending instead
 * when the list has since shrunk.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using DalleTro.Elements;

namespace DalleTro.Undo
{
    /// <summary>
    /// レイアウトアイテム削除用のUndoコマンドクラス
    /// </summary>
    public class LayoutRemoveItemCommand : UndoCommand
    {
        #region フィールド
        /// <summary>対象アイテムスプレッド</summary>
        private IList<LayoutItem> mItems;
        /// <summary>削除アイテム</summary>
        private LayoutItem mRemovingItem;
        /// <summary>削除したインデックス</summary>
        private int mRemovedIndex;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ(常用)
        /// </summary>
        /// <param name="items">対象アイテムのリスト</param>
        /// <param name="removingItem">削除アイテム</param>
        public LayoutRemoveItemCommand(IList<LayoutItem> items, LayoutItem removingItem)
        {
            mItems = items;
            mRemovingItem = removingItem;
            // -1 marks that nothing has been removed yet, which makes Undo do nothing.
            mRemovedIndex = -1;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 削除したインデックス
        /// </summary>
        public int RemovedIndex
        {
            get { return mRemovedIndex; }
        }
        #endregion

        #region 関数

        /// <summary>
        /// Undoする（削除されたアイテムを元に戻す）
        /// </summary>
        public override void Undo()
        {
            if (mRemovingItem != null && mRemovedIndex >= 0)
            {
                // If the list is now shorter, for example index 5 with 3 items left, the item is
                // appended at position 3 instead of throwing.
                if (mRemovedIndex < mItems.Count)
                {
                    mItems.Insert(mRemovedIndex, mRemovingItem);
                }
                else
                {
                    mItems.Add(mRemovingItem);
                }
                mRemovingItem.SetSize();
            }
        }

        /// <summary>
        /// コマンドを実行する（対象アイテムを削除する）
        /// </summary>
        /// <param name="redo">Redoのコマンドかどうか</param>
        protected override bool Execute(bool redo)
        {
            // IndexOf finds only the first occurrence, so if the item appears twice only the
            // earlier copy is removed; each run, including a redo, takes a fresh index.
            mRemovedIndex = mItems.IndexOf(mRemovingItem);
            bool res;
            if (mRemovingItem == null || mRemovedIndex < 0)
            {
                mRemovedIndex = -1;
                res = false;
            }
            else
            {
                mItems.RemoveAt(mRemovedIndex);
                res = true;
            }

            return res;
        }
        #endregion



    }
}
