/*
 * Undo transaction for layout operations that can carry the items to select once the undo
 * completes. Null means no selection is made. The setter copies the given list, and the getter
 * returns a read-only wrapper, so callers cannot change the stored selection.
 */
using System.Collections.Generic;
using DalleTro.Elements;

namespace DalleTro.Undo
{
	/// <summary>
	/// レイアウトの操作Undoトランザクションクラス
	/// </summary>
	public class LayoutUndoTransaction : UndoTransaction
	{
		private List<ILayoutLocatedItem> mSelectedLocatedItems;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LayoutUndoTransaction()
		{
		}


		#region プロパティ

		/// <summary>選択する指定の配置情報。nullの場合は選択処理を行わない。(Undo処理完了時)</summary>
		public IList<ILayoutLocatedItem> SelectedLocatedItems
		{
			get { return mSelectedLocatedItems == null ? null : mSelectedLocatedItems.AsReadOnly(); }
			set
			{
				if (value == null)
				{
					mSelectedLocatedItems = null;
				}
				else
				{
					mSelectedLocatedItems = new List<ILayoutLocatedItem>(value);
				}
			}
		}

		#endregion
	}
}
