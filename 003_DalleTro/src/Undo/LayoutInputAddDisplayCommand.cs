/*
 * Adds a display item to a list of layout input items, as an undoable command. If the last item
 * wraps a print-quantity item, the new display is inserted before it so that item stays last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalleTro.Elements;

namespace DalleTro.Undo
{
	/// <summary>
	/// 印刷レイアウト入力項目表示項目追加。
	/// </summary>
	internal class LayoutInputAddDisplayCommand : UndoCommand
	{
		IList<object> mItems;
		/// <summary>
		/// This is typed as object so it can hold either display type. Execute may set it to null,
		/// and a null value makes Undo do nothing.
		/// </summary>
		object mAddedDisplay;

		/// <summary>
		/// 印刷レイアウト入力項目表示項目追加を初期化します。
		/// </summary>
		/// <param name="items">項目のコレクション。</param>
		/// <param name="addedDisplay">追加される表示項目。</param>
		public LayoutInputAddDisplayCommand(IList<object> items, LayoutInputDisplay addedDisplay)
		{
			mItems = items;
			mAddedDisplay = addedDisplay;
		}

		/// <summary>
		/// 印刷レイアウト入力項目表示項目追加を初期化します。
		/// </summary>
		/// <param name="items">項目のコレクション。</param>
		/// <param name="addedDisplay">追加される表示項目。</param>
		public LayoutInputAddDisplayCommand(IList<object> items, LayoutInputSmartDisplay addedDisplay)
		{
			mItems = items;
			mAddedDisplay = addedDisplay;
		}

		/// <summary>
		/// データを元に戻します。
		/// </summary>
		public override void Undo()
		{
			if (mAddedDisplay != null)
			{
				mItems.Remove(mAddedDisplay);
			}
		}

		/// <summary>
		/// 処理を実行します。
		/// </summary>
		/// <param name="redo">再実行のフラグ。</param>
		/// <returns>結果。</returns>
		protected override bool Execute(bool redo)
		{
			bool result;
			// A null display or one already in the list adds nothing. Clearing the field stops
			// Undo from removing the item that was already there, and a later redo also returns
			// false.
			if ((mAddedDisplay == null) || mItems.Contains(mAddedDisplay))
			{
				mAddedDisplay = null;
				result = false;
			}
			else
			{
				bool requireSetParentLast = false;
				if (mItems.Count > 0)
				{
					object itemLast = mItems[mItems.Count - 1];
					if (itemLast is LayoutInputItem)
					{
						// For [a, quantity], the display goes to index 1, giving [a, new,
						// quantity].
						requireSetParentLast = ((LayoutInputItem)itemLast).Item is LayoutItemPrintQuantity;
					}
					else
					{
						requireSetParentLast = false;
					}
				}

				if(requireSetParentLast)
				{
					mItems.Insert(mItems.Count - 1, mAddedDisplay);
				}
				else
				{
					// An empty list, or any other last item, means the display is simply appended.
					mItems.Add(mAddedDisplay);
				}

				result = true;
			}

			return result;
		}
	}
}
