/*
 * An undoable command that inserts an item into an item list at a fixed index. Execute inserts
 * only a non-null item that is not already in the list, and remembers it. Undo removes that item
 * by reference, so it comes out even if its position has shifted since.
 */
using System;
using System.Collections.Generic;

using DalleTro.Elements;
using DalleTro.Projects;
using DalleTro.Files;
using DalleTro.PrinterInfos;

namespace DalleTro.Undo {
	/// <summary>
	/// レイアウトにアイテムを追加するコマンドクラスです。
	/// 実行時には、追加するアイテムを挿入位置指定に基づいた位置に追加します。
	/// </summary>
	public class LayoutInsertItemCommand : UndoCommand {
		IList<LayoutItem> mItems;
		int mInsertingIndex;
		LayoutItem mInsertingItem;
		LayoutItem mInsertedItem;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="items">挿入するレイアウトアイテムの規定を含む配列オブジェクト</param>
		/// <param name="insertingIndex">挿入位置規定</param>
		/// <param name="insertingItem">追加するレイアウトアイテムのインスタンス</param>
		public LayoutInsertItemCommand(IList<LayoutItem> items, int insertingIndex, LayoutItem insertingItem) {
			this.mItems = items;
			this.mInsertingIndex = insertingIndex;
			this.mInsertingItem = insertingItem;
		}

		#region メンバメソッド

		/// <summary>
		/// Undo操作前の状態に戻します。
		/// </summary>
		/// <remarks>挿入したアイテムを取り除きます。</remarks>
		public override void Undo() {
			if (this.mInsertedItem != null) {
				this.mItems.Remove(this.mInsertedItem);
			}
		}

		/// <summary>
		/// Undo操作後の状態（Redo操作前の状態）に戻します。
		/// </summary>
		/// <remarks>アイテムを挿入します。</remarks>
		protected override bool Execute(bool redo) {
			bool result;

			// An item already in the list is not inserted a second time. mInsertedItem is cleared,
			// so a following Undo removes nothing.
			if (this.mInsertingItem == null || this.mItems.Contains(this.mInsertingItem)) {
				this.mInsertedItem = null;
				result = false;
			}
			else {
				// The index is the one given at construction. For a List<T>, an index greater than
				// Count throws ArgumentOutOfRangeException.
				this.mItems.Insert(this.mInsertingIndex, this.mInsertingItem);
				this.mInsertedItem = this.mInsertingItem;
				result = true;
			}

			// SetSize is called on the inserted item only on redo. The first execution does not
			// call it.
			if (redo) {
				if (this.mInsertedItem != null) {
					this.mInsertedItem.SetSize();
				}
			}

			return result;
		}
		#endregion
	}
}
