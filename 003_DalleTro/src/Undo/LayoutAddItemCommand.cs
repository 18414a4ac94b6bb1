/*
 * Undoable append of one layout item to a list. Execute adds the item at the end unless it is null
 * or already present, and remembers what it actually added. Undo removes only that remembered
 * item.
 */
using System.Collections.Generic;

using DalleTro.Elements;

namespace DalleTro.Undo {
	/// <summary>
	/// レイアウトにアイテムを追加するコマンドクラスです。
	/// 実行時には、追加するアイテムをリストの末尾に追加します。
	/// </summary>
	public class LayoutAddItemCommand : UndoCommand {
		IList<LayoutItem> mItems;
		LayoutItem mAddingItem;
		LayoutItem mAddedItem;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="items">追加先のレイアウトアイテムのリスト</param>
		/// <param name="addingItem">追加するレイアウトアイテムのインスタンス</param>
		public LayoutAddItemCommand(IList<LayoutItem> items, LayoutItem addingItem) {
			this.mItems = items;
			this.mAddingItem = addingItem;
		}

		#region メンバメソッド

		/// <summary>
		/// Undo操作前の状態に戻します。
		/// </summary>
		/// <remarks>追加したアイテムを取り除きます。</remarks>
		public override void Undo() {
			if (this.mAddedItem != null) {
				// IList.Remove takes out the first entry equal to the item, and Execute's Contains
				// check means this command never adds a second copy.
				this.mItems.Remove(this.mAddedItem);
			}
		}

		/// <summary>
		/// Undo操作後の状態（Redo操作前の状態）に戻します。
		/// </summary>
		/// <remarks>アイテムを末尾に追加します。既にリストにあるアイテムは追加しません。</remarks>
		protected override bool Execute(bool redo) {
			bool result;
			// A null or duplicate item leaves mAddedItem null, so a later Undo removes nothing.
			if (this.mAddingItem == null || this.mItems.Contains(this.mAddingItem)) {
				this.mAddedItem = null;
				result = false;
			}
			else {
				this.mItems.Add(this.mAddingItem);
				this.mAddedItem = this.mAddingItem;
				result = true;
			}

			// サイズの再計算はRedoの時だけ行います。
			if (redo && this.mAddedItem != null) {
				this.mAddedItem.SetSize();
			}

			return result;
		}
		#endregion
	}
}
