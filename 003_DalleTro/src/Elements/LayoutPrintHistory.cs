/*
 * Keeps the editable, ordered list of data print history items for a layout and syncs it with a
 * LayoutFilePrintHistory file object. Items are built from the file items on load, or start empty,
 * and are written back into that same file object by SetLayoutFile. The change flag combines this
 * object's own flag with each item's flag. The finder is not serialized, so it must be set again
 * through LayoutFinder after deserialization.
 */
using System;
using System.Collections.Generic;

using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Language;

namespace DalleTro.Elements
{
	/// <summary>
	/// データ印字履歴のリストを管理するクラス
	/// </summary>
	[Serializable]
	public class LayoutPrintHistory : MarshalByRefObject, ICloneable
	{
		/// <summary>
		/// 保存対象のデータ印字履歴ファイルへの参照
		/// </summary>
		private LayoutFilePrintHistory mLayoutFilePrintHistory;

		/// <summary>
		/// データ印字履歴のリスト
		/// </summary>
		private List<LayoutPrintHistoryItem> mItems;

		/// <summary>
		/// レイアウト内要素へのアクセスを可能にするオブジェクト
		/// </summary>
		[NonSerialized]
		private LayoutItemFinder mLayoutFinder;

		/// <summary>
		/// 変更の有無を示すフラグ
		/// </summary>
		[NonSerialized]
		private bool mIsChanged;

		/// <summary>
		/// データ印字履歴のリストを管理するインスタンスを構築する
		/// </summary>
		/// <param name="layoutFinder">レイアウト内要素へのアクセスを可能にするオブジェクト</param>
		public
			LayoutPrintHistory(LayoutItemFinder layoutFinder)
		{
			mLayoutFinder = layoutFinder;

			// A fresh, empty file object is created so that SetLayoutFile always has an object to
			// fill.
			mLayoutFilePrintHistory = new LayoutFilePrintHistory();
			mItems = new List<LayoutPrintHistoryItem>();
			mIsChanged = false;
		}

		/// <summary>
		/// 引数で指定したファイルを参照してデータ印字履歴のリストを管理するインスタンスを構築する
		/// </summary>
		/// <param name="filePrintHistory">参照するファイル</param>
		/// <param name="layoutFinder">レイアウト内要素へのアクセスを可能にするオブジェクト</param>
		public
			LayoutPrintHistory(LayoutFilePrintHistory filePrintHistory, LayoutItemFinder layoutFinder)
		{
			mLayoutFinder = layoutFinder;

			mLayoutFilePrintHistory = filePrintHistory;
			mItems = new List<LayoutPrintHistoryItem>();

			// Each file item is wrapped in one view item that points back to this instance. The
			// view list keeps the file's order and count.
			foreach (LayoutFilePrintHistoryItem hisItem in filePrintHistory.Items)
			{
				mItems.Add(new LayoutPrintHistoryItem(this, layoutFinder, hisItem));
			}

			mIsChanged = false;
		}

		#region ICloneable メンバ

		public object Clone()
		{
			// MemberwiseClone(false) gives the clone a new remoting identity. mLayoutFinder stays
			// shared with the original and mIsChanged is copied. The file object and every item
			// are then cloned so that edits on one copy do not reach the other.
			LayoutPrintHistory cloneObj = (LayoutPrintHistory)MemberwiseClone(false);

			if (mLayoutFilePrintHistory != null)
			{
				cloneObj.mLayoutFilePrintHistory = (LayoutFilePrintHistory)mLayoutFilePrintHistory.Clone();
			}

			if (mItems != null)
			{
				cloneObj.mItems = new List<LayoutPrintHistoryItem>();
				foreach (LayoutPrintHistoryItem item in mItems)
				{
					cloneObj.mItems.Add((LayoutPrintHistoryItem)item.Clone());
				}
			}

			return (cloneObj);
		}

		#endregion ICloneable メンバ

		/// <summary>
		/// レイアウト内要素へのアクセスを可能にするオブジェクトを設定・取得する
		/// </summary>
		public LayoutItemFinder LayoutFinder
		{
			get
			{
				return (mLayoutFinder);
			}
			set
			{
				mLayoutFinder = value;
				// Pushes the finder into every item. After deserialization, the NonSerialized
				// finder field is null in both this object and its items until it is set here.
				foreach (LayoutPrintHistoryItem historyItem in mItems)
				{
					if (historyItem != null)
					{
						historyItem.LayoutFinder = value;
					}
				}
			}
		}


		public string Name
		{
			get
			{
				string NAME = DisplayString.DisplayNamePrintHistory;
				return (NAME);
			}
		}

		/// <summary>
		/// データ印字履歴のリストを読み込み専用で取得する
		/// </summary>
		public IList<LayoutPrintHistoryItem> Items
		{
			get
			{
				// Re-points every item's Parent to this instance on each read, so items that were
				// cloned or deserialized report this object as their parent.
				foreach (LayoutPrintHistoryItem historyItem in mItems)
				{
					if (historyItem != null)
					{
						historyItem.Parent = this;
					}
				}

				return (mItems.AsReadOnly());
			}
		}

		/// <summary>
		/// データ印字履歴の総文字数を取得する
		/// </summary>
		public int TotalLength
		{
			get
			{
				// Only available items are counted. Example: an available item of length 3 and an
				// unavailable one of length 5 give 3.
				int length = 0;

				foreach (LayoutPrintHistoryItem historyItem in mItems)
				{
					if (historyItem != null && historyItem.IsAvailable)
					{
						length += historyItem.Length;
					}
				}

				return (length);
			}
		}

		/// <summary>
		/// 変更の有無を設定・取得する
		/// </summary>
		/// <exception cref="ArgumentException">無効な値を設定しようとしました</exception>
		public bool IsChanged
		{
			get
			{
				// Reports a change if the own flag is set or any item reports one. Setting true
				// marks only this object, while setting false also clears the flag on every item.
				bool changed = mIsChanged;

				if (!changed)
				{
					foreach (LayoutPrintHistoryItem historyItem in mItems)
					{
						if (historyItem != null && historyItem.IsChanged)
						{
							changed = true;
							break;
						}
					}
				}

				return (changed);
			}
			set
			{
				if (value)
				{
					mIsChanged = true;
				}
				else
				{
					mIsChanged = false;

					foreach (LayoutPrintHistoryItem historyItem in mItems)
					{
						if (historyItem != null)
						{
							historyItem.IsChanged = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// 新規のデータ印字履歴オブジェクトを既存のリストの末尾に追加する
		/// </summary>
		/// <param name="fieldName">設定するフィールド名（指定がない場合、null）</param>
		/// <returns>追加したデータ印字履歴オブジェクト</returns>
		public LayoutPrintHistoryItem
			AddNewItem(string fieldName)
		{
			// A null or empty fieldName leaves the new item's default field name unchanged.
			LayoutPrintHistoryItem newItem = new LayoutPrintHistoryItem(this, mLayoutFinder);

			if (!string.IsNullOrEmpty(fieldName))
			{
				newItem.FieldName = fieldName;
			}

			mItems.Add(newItem);
			mIsChanged = true;

			return (newItem);
		}

		/// <summary>
		/// 既存の履歴リストの指定の位置に新規のデータ印字履歴オブジェクトを挿入する
		/// </summary>
		/// <param name="index">挿入位置のインデックス</param>
		/// <param name="fieldName">設定するフィールド名（指定がない場合、null）</param>
		/// <returns>挿入したデータ印字履歴オブジェクト</returns>
		public LayoutPrintHistoryItem
			InsertNewItem(int index, string fieldName)
		{
			LayoutPrintHistoryItem newItem = new LayoutPrintHistoryItem(this, mLayoutFinder);

			if (!string.IsNullOrEmpty(fieldName))
			{
				newItem.FieldName = fieldName;
			}

			// index must be between 0 and Count. Otherwise List.Insert throws
			// ArgumentOutOfRangeException and the list is left as it was.
			mItems.Insert(index, newItem);
			mIsChanged = true;

			return (newItem);
		}

		/// <summary>
		/// 指定の位置の履歴オブジェクトをリストから削除する
		/// </summary>
		/// <param name="index">履歴オブジェクトのインデックス</param>
		public void
			RemoveItemAt(int index)
		{
			mItems.RemoveAt(index);

			mIsChanged = true;
		}

		/// <summary>
		/// リスト末尾の削除可能な要素をリストから削除する
		/// </summary>
		public void
			RemoveLastUnavailableItems()
		{
			bool lastFound = false;

			// Trims from the end until an available item is found; null items count as removable.
			// Example: [A available, B unavailable, null] becomes [A]. On an empty list nothing
			// happens and the flag stays unchanged.
			while (mItems.Count > 0 && !lastFound)
			{
				int index = mItems.Count - 1;
				LayoutPrintHistoryItem lastItem = mItems[index];

				if (lastItem == null)
				{
					lastFound = false;
				}
				else
				{
					lastFound = lastItem.IsAvailable;
				}

				if (!lastFound)
				{
					mItems.RemoveAt(index);

					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 削除可能な要素をすべてリストから削除する
		/// </summary>
		public void
			RemoveAllUnavailableItems()
		{
			// i advances only when the item is kept, because RemoveAt shifts the next item into
			// position i.
			for (int i = 0; i < mItems.Count; )
			{
				bool cont;
				LayoutPrintHistoryItem item = mItems[i];

				if (item == null)
				{
					cont = false;
				}
				else
				{
					cont = item.IsAvailable;
				}

				if (!cont)
				{
					mItems.RemoveAt(i);

					mIsChanged = true;
				}
				else
				{
					++i;
				}
			}
		}

		/// <summary>
		/// 指定の位置の履歴オブジェクトをリスト内で一つ上へ移動する
		/// </summary>
		/// <param name="index">履歴オブジェクトのインデックス</param>
		public void
			MoveItemUp(int index)
		{
			// Reverse over two elements swaps index-1 and index, so index must be at least 1.
			mItems.Reverse(index - 1, 2);

			mIsChanged = true;
		}

		/// <summary>
		/// 指定の位置の履歴オブジェクトをリスト内で一つ下へ移動する
		/// </summary>
		/// <param name="index">履歴オブジェクトのインデックス</param>
		public void
			MoveItemDown(int index)
		{
			// For the last item a blank item is appended first so the swap has a partner. Example:
			// with Count 3 and index 2, a blank item goes in at 3, then 2 and 3 swap, so the list
			// grows to 4 with the blank item at 2.
			if (index == (mItems.Count - 1))
			{
				// 最後の要素が移動対象の場合、最後に空要素を追加する
				mItems.Add(new LayoutPrintHistoryItem(this, mLayoutFinder));
			}

			mItems.Reverse(index, 2);

			mIsChanged = true;
		}

		/// <summary>
		/// データ印字履歴ファイルに印字履歴の内容を設定する
		/// </summary>
		/// <param name="layoutFile">データ印字履歴ファイルを含むファイルオブジェクト</param>
		public void
			SetLayoutFile(LayoutFile layoutFile)
		{
			// The layout file is handed this instance's own file object, which is then emptied and
			// refilled from the non-null items in list order.
			layoutFile.PrintHistory = mLayoutFilePrintHistory;    // 参照保管先の更新

			mLayoutFilePrintHistory.Items.Clear();

			foreach (LayoutPrintHistoryItem historyItem in mItems)
			{
				if (historyItem != null)
				{
					historyItem.SetLayoutFile(mLayoutFilePrintHistory);
				}
			}

			// 変更フラグは保存が確定した時点でクリアします
		}

		/// <summary>
		/// 印字履歴データ（ラベルデータ使用）各アイテムのプリンタ設定情報を再設定する
		/// </summary>
		/// <param name="newDeviceInfo">新しいプリンタの新しい設定情報</param>
		public void ChangePrinter(DeviceInfo newDeviceInfo)
		{
			// The new device info is passed to each non-null item, whether or not the item is
			// available.
			foreach (LayoutPrintHistoryItem historyItem in mItems)
			{
				if (historyItem != null) {
					historyItem.ChangePrinter(newDeviceInfo);
				}
			}
		}

		/// <summary>
		/// 各データ印字履歴アイテムの検証
		/// </summary>
		/// <exception cref="Exception">検証処理が失敗しました。</exception>
		public void Validate()
		{
			// Only available items are validated. The first exception an item throws stops the
			// loop and propagates to the caller.
			foreach (LayoutPrintHistoryItem item in mItems)
			{
				if (item != null && item.IsAvailable)
				{
					item.Validate();
				}
			}
		}
	}
}
