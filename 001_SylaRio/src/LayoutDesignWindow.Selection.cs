/*
 * Handles selection on the layout design surface and bulk edits of the selected items. Each setter
 * collects the selection, opens an undo transaction, changes the items that allow the setting,
 * stores them as the transaction's selected items, commits in a finally block, and then calls
 * OnSelectedItemChanged. The selection itself lives in mListTracker, a list of Tracker objects
 * that each wrap an ILayoutLocatedItem. The SelectLayoutObject overloads turn hit tests or tree
 * clicks into a list of items, then rebuild mListTracker in layout order, reusing trackers that
 * already exist. RefreshTracker draws the trackers and drops any whose item has left the layout,
 * Undone restores the theme and selection after an undo step, and SetCursor finds the item under
 * the mouse.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Undo;
using SylaRio.Language;

namespace SylaRio
{
	/// <summary>
	/// レイアウトデザインウィンドウのクラス
	/// </summary>
	public partial class LayoutDesignWindow : Form, IMessageFilter
	{
		#region *** メソッド ***
		#region *** 水平ベースライン揃え ***
		/// <summary>
		/// 行数最小値の設定
		/// </summary>
		/// <param name="minimumNumberOfLines"></param>
		public void SetMinimumNumberOfLines(int minimumNumberOfLines)
		{
			// With nothing selected the method returns before StartTransaction, so no empty undo
			// step is recorded.
			IList<LayoutItem> selectedItems = GetSelectedLayoutItems();
			if (selectedItems.Count <= 0) return;

			LayoutUndoManager undoManager = mLayout.UndoManager;
			// Committing in finally means an exception inside the loop still closes the
			// transaction, with the items changed up to that point recorded.
			LayoutUndoTransaction transaction = undoManager.StartTransaction();
			List<ILayoutLocatedItem> selectedLocatedItems = new List<ILayoutLocatedItem>();
			try
			{
				foreach (LayoutItem item in selectedItems)
				{
					LayoutItemText vItemText = item as LayoutItemText;
					if (vItemText != null)
					{
						// Text items whose minimum-line setting is disabled are skipped, and they
						// are not added to the selection the transaction restores.
						if (vItemText.IsEnabledMinimumNumberOfLines)
						{
							vItemText.MinimumNumberOfLines = minimumNumberOfLines;
							selectedLocatedItems.Add(vItemText);
						}
					}
				}
			}
			finally
			{
				// Undone reads SelectedLocatedItems back from this transaction to choose the theme
				// and reselect these items.
				transaction.SelectedLocatedItems = selectedLocatedItems;
				undoManager.CommitTransaction(transaction);
			}
			// Called only after the commit, and never when the selection was empty.
			OnSelectedItemChanged();
		}
		/// <summary>
		/// ダンプ時に印刷のみの設定
		/// </summary>
		/// <param name="printableOnlyWhenDump"></param>
		public void SetPrintableOnlyWhenDump(bool printableOnlyWhenDump)
		{
			// Follows the same pattern as SetMinimumNumberOfLines, but applies the
			// print-only-when-dump flag.
			IList<LayoutItem> selectedItems = GetSelectedLayoutItems();
			if (selectedItems.Count <= 0) return;

			LayoutUndoManager undoManager = mLayout.UndoManager;
			LayoutUndoTransaction transaction = undoManager.StartTransaction();
			List<ILayoutLocatedItem> selectedLocatedItems = new List<ILayoutLocatedItem>();
			try
			{
				foreach (LayoutItem item in selectedItems)
				{
					LayoutItemText vItemText = item as LayoutItemText;
					if (vItemText != null)
					{
						// Only text items that allow this flag are changed and recorded. Other
						// item types and disabled items are ignored.
						if (vItemText.IsEnabledPrintableOnlyWhenDump)
						{
							vItemText.PrintableOnlyWhenDump = printableOnlyWhenDump;
							selectedLocatedItems.Add(vItemText);
						}
					}
				}
			}

			finally
			{
				transaction.SelectedLocatedItems = selectedLocatedItems;
				undoManager.CommitTransaction(transaction);
			}
			OnSelectedItemChanged();
		}
		/// <summary>
		/// KeyBo互換のテキスト編集の設定
		/// </summary>
		/// <param name="textEditingForLorveVelCompatibility"></param>
		public void SetTextEditingForLorveVelCompatibility(bool textEditingForLorveVelCompatibility)
		{
			IList<LayoutItem> selectedItems = GetSelectedLayoutItems();
			if (selectedItems.Count <= 0) return;

			LayoutUndoManager undoManager = mLayout.UndoManager;
			LayoutUndoTransaction transaction = undoManager.StartTransaction();
			List<ILayoutLocatedItem> selectedLocatedItems = new List<ILayoutLocatedItem>();
			try
			{
				// IsChanged records whether any field's value actually differed. For example,
				// setting true on two fields that are already true changes nothing, so no message
				// box appears.
				bool IsChanged = false;
				foreach (LayoutItem item in selectedItems)
				{
					// Only LayoutItemField instances qualify, despite the variable name. Plain
					// text items are skipped.
					LayoutItemField vItemText = item as LayoutItemField;
					if (vItemText != null)
					{
						if (vItemText.IsEnabledTextEditingForLorveVelCompatibility)
						{
							IsChanged |= (vItemText.TextEditingForLorveVelCompatibility != textEditingForLorveVelCompatibility);
							vItemText.TextEditingForLorveVelCompatibility = textEditingForLorveVelCompatibility;
							selectedLocatedItems.Add(vItemText);
						}
					}
				}
				// The message box is shown inside the try block, so the transaction stays open
				// until the user dismisses it. The text depends on the new value, not on the
				// previous value.
				if (IsChanged)
				{
					if (textEditingForLorveVelCompatibility)
					{
						MessageBox.Show(MessageString.WarningTextEditingForLorveVelCompatibilityON, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show(MessageString.WarningTextEditingForLorveVelCompatibilityOFF, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			finally
			{
				transaction.SelectedLocatedItems = selectedLocatedItems;
				undoManager.CommitTransaction(transaction);
			}
			OnSelectedItemChanged();
		}
		/// <summary>
		/// 基準オブジェクトの設定
		/// </summary>
		public void SetUnderlyingObject(string underlyingObjectName)
		{
			// The base item is looked up by name before the empty check. An unknown name leaves
			// baseItem null, so only the name is stored and RelativeValue keeps its old value.
			IList<LayoutItem> selectedItems = GetSelectedLayoutItemsWithOutLayoutGroup();
			LayoutItem baseItem = null;

			if (null != mLayout)
			{
				baseItem = mLayout.GetItem(underlyingObjectName);
			}

			if (selectedItems.Count <= 0) return;

			LayoutUndoManager undoManager = mLayout.UndoManager;
			LayoutUndoTransaction transaction = undoManager.StartTransaction();
			List<ILayoutLocatedItem> selectedLocatedItems = new List<ILayoutLocatedItem>();
			try
			{
				foreach (LayoutItem item in selectedItems)
				{
					// Command fields and items whose printable setting is disabled are left
					// untouched and are not recorded in the transaction.
					if (item.IsEnabledPrintable && !(item is LayoutItemCommandField))
					{
						item.UnderlyingObject = underlyingObjectName;
						if (baseItem != null)
						{
							// The relative value is the gap from the bottom of the base object to
							// this item's top, in mm. For example, with the base at Y 100 dots
							// and 40 dots high, an item at Y 160 gets a 20-dot gap, stored in mm as
							// the item reads it back.
							item.RelativeValue = item.ConvertMeasureTypeFromDot(item.YDot - baseItem.YDot - baseItem.HeightDot, MeasureTypes.Mm);
						}
						// Each eligible item is recorded even when no base item was found.
						selectedLocatedItems.Add(item);
					}
				}
			}
			finally
			{
				transaction.SelectedLocatedItems = selectedLocatedItems;
				undoManager.CommitTransaction(transaction);
			}

			OnSelectedItemChanged();
		}
		/// <summary>
		/// 相対値の設定
		/// </summary>
		public void SetRelativeValue(decimal relativeValue)
		{
			IList<LayoutItem> selectedItems = GetSelectedLayoutItemsWithOutLayoutGroup();
			if (selectedItems.Count <= 0) return;

			LayoutUndoManager undoManager = mLayout.UndoManager;
			LayoutUndoTransaction transaction = undoManager.StartTransaction();
			List<ILayoutLocatedItem> selectedLocatedItems = new List<ILayoutLocatedItem>();
			try
			{
				foreach (LayoutItem item in selectedItems)
				{
					if (item.IsEnabledPrintable && !(item is LayoutItemCommandField))
					{
						// The value is added, not assigned. An item at 5 given 2 becomes 7, and a
						// negative argument moves it back. Units match those stored by
						// SetUnderlyingObject.
						item.RelativeValue += relativeValue;
						selectedLocatedItems.Add(item);
					}
				}
			}
			finally
			{
				transaction.SelectedLocatedItems = selectedLocatedItems;
				undoManager.CommitTransaction(transaction);
			}

			OnSelectedItemChanged();
		}
		#endregion

		#region *** 抽象メソッドのオーバーライド ***
		/// <summary>
		/// トラッカーの再描画
		/// </summary>
		/// <param name="g"></param>
		private void RefreshTracker(Graphics g)
		{
			// A tracker stays valid when its item is either a top-level located item or a user
			// item of the layout.
			IList<ILayoutLocatedItem> list = mLayout.LocatedItems;
			IList<LayoutItem> userList = mLayout.UserItems;

			int index = 0;
			// While textBoxInput is visible, only the dividing line and relative-position arrow
			// are drawn. Stale trackers are skipped but not removed in this branch.
			if (textBoxInput.Visible)
			{
				while (index < mListTracker.Count)
				{
					Tracker tracker = mListTracker[index];
					if (list.Contains(tracker.LocatedItem))
					{
						tracker.DrawDividingLineAndArrowRelativePosition(g);
						index++;
					}
					else if (userList.Contains(tracker.LocatedItem as LayoutItem))
					{
						tracker.DrawDividingLineAndArrowRelativePosition(g);
						index++;
					}
					else
					{
						index++;
					}
				}
			}
			else
			{
				bool removedFlag = false;
				// The index only advances when a tracker is kept. After RemoveAt, the same index
				// already holds the next tracker.
				while (index < mListTracker.Count)
				{
					Tracker tracker = mListTracker[index];
					if (list.Contains(tracker.LocatedItem))
					{
						tracker.Draw(g);
						index++;
					}
					else if (userList.Contains(tracker.LocatedItem as LayoutItem))
					{
						tracker.Draw(g);
						index++;
					}
					else
					{
						mListTracker.RemoveAt(index);
						removedFlag = true;
					}
				}
				// OnAfterSelect runs once after pruning, however many trackers were dropped.
				if (removedFlag)
				{
					OnAfterSelect();
				}
			}
		}
		#endregion

		#region *** オブジェクト選択状態の操作 ***
		/// <summary>
		/// レイアウトオブジェクトの選択
		/// </summary>
		private bool SelectLayoutObject(int layoutX, int layoutY, bool plura, int setCount, bool isHeadLabel, bool isTailLabel)
		{
			bool selected;
			ILayoutLocatedItem lastSelectedItem = null;
			// The previous item is passed to HitTest only when exactly one item is selected.
			// Otherwise it is null.
			if ((mListTracker != null) && (mListTracker.Count == 1))
			{
				lastSelectedItem = mListTracker[0].LocatedItem;
			}
			ILayoutLocatedItem hitItem = mLayout.HitTest(new Point(layoutX, layoutY), lastSelectedItem, plura, setCount, isHeadLabel, isTailLabel);
			// In multi mode the click toggles the hit item within the current selection. In single
			// mode it replaces the selection.
			if (plura)
			{
				if (hitItem != null)
				{
					List<ILayoutLocatedItem> selectList = new List<ILayoutLocatedItem>(mListTracker.Count);
					foreach (Tracker tracker in mListTracker)
					{
						ILayoutLocatedItem trackerItem = tracker.LocatedItem;
						LayoutItem trackerLayoutItem = trackerItem as LayoutItem;
						// A selected member of a group is lifted to its group, since the selection
						// holds groups rather than their members. Only the first containing group
						// counts.
						if (trackerItem != hitItem && trackerLayoutItem != null)
						{
							foreach (LayoutGroup group in mLayout.Groups)
							{
								bool gropuContains = group.Contains(trackerLayoutItem);
								if (gropuContains)
								{
									// When the hit item is that member's group itself, the member
									// is dropped, so the toggle below can remove the group
									// cleanly.
									if (hitItem == group)
									{
										trackerItem = null;
									}
									else
									{
										trackerItem = group;
									}
									break;
								}
							}
						}
						if (trackerItem != null)
						{
							selectList.Add(trackerItem);
						}
					}
					// Toggle rule: with A and B selected, a multi-click on B leaves only A, and a
					// multi-click on C gives A, B and C.
					if (selectList.Contains(hitItem))
					{
						selectList.Remove(hitItem);
					}
					else
					{
						selectList.Add(hitItem);
					}
					selected = SelectLayoutObject(selectList);
				}
				else
				{
					// A miss in multi mode keeps the current selection and reports no change.
					selected = false;
				}
			}
			else
			{
				// In single mode a miss yields an empty list, so clicking empty space clears the
				// selection.
				List<ILayoutLocatedItem> selectList = new List<ILayoutLocatedItem>();
				if (hitItem != null)
				{
					selectList.Add(hitItem);
				}
				selected = SelectLayoutObject(selectList);
			}
			return selected;
		}
		/// <summary>
		/// レイアウトオブジェクトの選択
		/// </summary>
		private bool SelectLayoutObject(Rectangle layoutRectangle, bool plura)
		{
			bool selected;
			List<ILayoutLocatedItem> selectList = new List<ILayoutLocatedItem>();
			// The rectangle hit test uses the window's current set print count and head or tail
			// label theme.
			IList<ILayoutLocatedItem> hitItems = mLayout.HitTest(layoutRectangle, mFormThemeLayoutSetPrintCount, mTheme == FormThemeTypes.HeadLabel, mTheme == FormThemeTypes.TailLabel);
			if (plura)
			{
				if (hitItems.Count > 0)
				{
					foreach (Tracker tracker in mListTracker)
					{
						ILayoutLocatedItem trackerItem = tracker.LocatedItem;
						LayoutItem trackerLayoutItem = trackerItem as LayoutItem;
						// Current trackers are all kept, with grouped members lifted to their
						// group unless the member itself was hit. A rectangle can add to a multi
						// selection but never removes from it.
						bool trackerItemContains = hitItems.Contains(trackerItem);
						if (!trackerItemContains && trackerLayoutItem != null)
						{
							foreach (LayoutGroup group in mLayout.Groups)
							{
								bool gropuContains = group.Contains(trackerLayoutItem);
								if (gropuContains)
								{
									trackerItem = group;
									break;
								}
							}
						}
						selectList.Add(trackerItem);
					}
					// Hits already in the list are not appended again, so no item appears twice.
					foreach (ILayoutLocatedItem hitItem in hitItems)
					{
						bool trackerItemContains = selectList.Contains(hitItem);
						if (!trackerItemContains)
						{
							selectList.Add(hitItem);
						}
					}
					selected = SelectLayoutObject(selectList);
				}
				else
				{
					selected = false;
				}
			}
			else
			{
				// In single mode the selection becomes exactly the items inside the rectangle, or
				// nothing.
				selected = SelectLayoutObject(hitItems);
			}
			return selected;
		}
		/// <summary>
		/// レイアウトオブジェクトの選択
		/// </summary>
		public bool SelectLayoutObject(IList<ILayoutLocatedItem> selectingItems)
		{
			// Rebuilds mListTracker in the order of the layout's located items and returns true
			// only when the set of trackers changed.
			IList<ILayoutLocatedItem> layoutItems;
			IList<LayoutItem> layoutUserItems;
			if (mLayout == null)
			{
				layoutItems = new List<ILayoutLocatedItem>();
				layoutUserItems = new List<LayoutItem>();
			}
			else
			{
				layoutItems = mLayout.LocatedItems;
				layoutUserItems = mLayout.UserItems;
			}
			// Slots are indexed by position in LocatedItems. A later item that lands in an
			// occupied slot overwrites the earlier tracker there.
			Tracker[] layoutTracker = new Tracker[layoutItems.Count];
			bool selected = false;
			if (selectingItems != null)
			{
				foreach (ILayoutLocatedItem item in selectingItems)
				{
					ILayoutLocatedItem trackerItem = item;
					Tracker tracker = null;
					// A matching tracker is taken out of mListTracker for reuse. Whatever remains
					// in the list afterwards belongs to deselected items.
					for (int index = 0; index < mListTracker.Count && tracker == null; index++)
					{
						if (mListTracker[index].LocatedItem == item)
						{
							tracker = mListTracker[index];
							mListTracker.RemoveAt(index);
						}
					}
					int layoutIndex = layoutItems.IndexOf(item);
					if (layoutIndex < 0)
					{
						LayoutItem layoutItem = item as LayoutItem;
						if (layoutItem != null)
						{
							// A lone item that is only in UserItems goes into slot 0. This also
							// puts it first when other slots are filled.
							if (selectingItems.Count == 1)
							{
								if (layoutUserItems.Contains(layoutItem))
								{
									layoutIndex = 0;
								}
							}
							else
							{
								// With several items, a member of a top-level group is replaced by
								// that group in the group's slot. The member's own tracker is
								// discarded and a new one is made for the group.
								for (int groupIndex = 0; groupIndex < layoutItems.Count; groupIndex++)
								{
									LayoutGroup layoutGroup = layoutItems[groupIndex] as LayoutGroup;
									if (layoutGroup != null)
									{
										IList<LayoutItem> groupLayoutItems = layoutGroup.AllLayoutItems;
										if (groupLayoutItems.Contains(layoutItem))
										{
											layoutIndex = groupIndex;
											trackerItem = layoutGroup;
											tracker = null;
											break;
										}
									}
								}
							}
						}
					}
					// A newly created tracker counts as a change. So does a removed tracker whose
					// item no longer has a slot in the layout.
					if (layoutIndex >= 0)
					{
						if (tracker == null)
						{
							tracker = new Tracker(trackerItem);
							selected = true;
						}
						layoutTracker[layoutIndex] = tracker;
					}
					else if (tracker != null)
					{
						selected = true;
					}
				}
			}
			// Leftover trackers mean items were deselected, so they are cleared and counted as a
			// change.
			if (mListTracker.Count > 0)
			{
				mListTracker.Clear();
				selected = true;
			}
			for (int layoutIndex = 0; layoutIndex < layoutTracker.Length; layoutIndex++)
			{
				if (layoutTracker[layoutIndex] != null)
				{
					mListTracker.Add(layoutTracker[layoutIndex]);
				}
			}
			// Reselecting the same items reuses every tracker and leaves nothing over, so no event
			// or repaint happens and false is returned.
			if (selected)
			{
				OnAfterSelect();
				this.Invalidate();
			}
			return selected;
		}
		/// <summary>
		/// レイアウトオブジェクトの選択
		/// </summary>
		public bool SelectLayoutObjectForTreeView(object selectObject, bool isEnableMulti)
		{
			IList<ILayoutLocatedItem> layoutItems;
			IList<LayoutItem> layoutUserItems;
			List<ILayoutLocatedItem> selectingItems = new List<ILayoutLocatedItem>();
			bool selected = false;
			if (mLayout == null)
			{
				layoutItems = new List<ILayoutLocatedItem>();
				layoutUserItems = new List<LayoutItem>();
			}
			else
			{
				layoutItems = mLayout.LocatedItems;
				layoutUserItems = mLayout.UserItems;
			}
			if (selectObject != null)
			{
				if (selectObject is LayoutItem || selectObject is LayoutGroup)
				{
					LayoutItem layoutItem = selectObject as LayoutItem;
					LayoutGroup layoutGroup = selectObject as LayoutGroup;
					bool vHeadLabelItem = false;
					bool vTailLabelItem = false;
					int vSetPrintCount = 1;
					bool vSetMode = false;
					if (layoutItem != null)
					{
						vSetMode = true;
						vHeadLabelItem = layoutItem.HeadLabelItem;
						vTailLabelItem = layoutItem.TailLabelItem;
						vSetPrintCount = layoutItem.SetPrintCount;
					}
					else if (layoutGroup != null)
					{
						vSetMode = true;
						vHeadLabelItem = layoutGroup.HeadLabelItem;
						vTailLabelItem = layoutGroup.TailLabelItem;
						vSetPrintCount = layoutGroup.SetPrintCount;
					}
					if (vSetMode)
					{
						// Head label is checked first, then tail label, then the layout theme with
						// the object's set print count. A theme switch alone already counts as a
						// change.
						if (mTheme != FormThemeTypes.HeadLabel && vHeadLabelItem == true)
						{
							ChangeTheme(FormThemeTypes.HeadLabel, false);
							selected = true;
						}
						else if (mTheme != FormThemeTypes.TailLabel && vTailLabelItem == true)
						{
							ChangeTheme(FormThemeTypes.TailLabel, false);
							selected = true;
						}
						else if (!vHeadLabelItem && !vTailLabelItem)
						{
							if (mFormThemeLayoutSetPrintCount != vSetPrintCount || mTheme != FormThemeTypes.Layout)
							{
								ChangeTheme(FormThemeTypes.Layout, vSetPrintCount, false);
								selected = true;
							}
						}
					}
					// In multi mode the current selection is carried over only when no theme
					// switch happened. The clicked object is appended unless already present, so a
					// second click does not deselect it.
					if (isEnableMulti)
					{
						IList<ILayoutLocatedItem> items = new List<ILayoutLocatedItem>();
						if (!selected)
						{
							items = GetSelectedILayoutLocatedItems();
						}
						foreach (ILayoutLocatedItem item in items)
						{
							selectingItems.Add(item);
						}
						if (layoutItem != null && !items.Contains(layoutItem))
						{
							selectingItems.Add(layoutItem);
						}
						else if (layoutGroup != null && !items.Contains(layoutGroup))
						{
							selectingItems.Add(layoutGroup);
						}
					}
					// Single mode, or multi mode that produced nothing, selects just the clicked
					// object.
					if (selectingItems.Count == 0)
					{
						if (layoutItem != null)
						{
							selectingItems.Add(layoutItem);
						}
						else if (layoutGroup != null)
						{
							selectingItems.Add(layoutGroup);
						}
					}
				}
			}

			Tracker[] layoutTracker = new Tracker[layoutItems.Count];
			if (selectingItems != null)
			{
				foreach (ILayoutLocatedItem item in selectingItems)
				{
					ILayoutLocatedItem trackerItem = item;
					Tracker tracker = null;
					for (int index = 0; index < mListTracker.Count && tracker == null; index++)
					{
						if (mListTracker[index].LocatedItem == item)
						{
							tracker = mListTracker[index];
							mListTracker.RemoveAt(index);
						}
					}
					int layoutIndex = layoutItems.IndexOf(item);
					if (layoutIndex < 0)
					{
						LayoutItem layoutItem = item as LayoutItem;
						if (layoutItem != null)
						{
							if (selectingItems.Count == 1)
							{
								if (layoutUserItems.Contains(layoutItem))
								{
									layoutIndex = 0;
								}
							}
							else
							{
								for (int groupIndex = 0; groupIndex < layoutItems.Count; groupIndex++)
								{
									LayoutGroup layoutGroup = layoutItems[groupIndex] as LayoutGroup;
									if (layoutGroup != null)
									{
										IList<LayoutItem> groupLayoutItems = layoutGroup.AllLayoutItems;
										if (groupLayoutItems.Contains(layoutItem))
										{
											layoutIndex = groupIndex;
											trackerItem = layoutGroup;
											tracker = null;
											break;
										}
									}
								}
							}
						}
					}
					if (layoutIndex >= 0)
					{
						if (tracker == null)
						{
							tracker = new Tracker(trackerItem);
							selected = true;
						}
						layoutTracker[layoutIndex] = tracker;
					}
					else if (tracker != null)
					{
						selected = true;
					}
				}
			}
			// In multi mode, unmatched trackers stay in mListTracker ahead of the rebuilt ones.
			// Only single mode clears them.
			if (mListTracker.Count > 0)
			{
				if (!isEnableMulti)
				{
					mListTracker.Clear();
				}
				selected = true;
			}
			for (int layoutIndex = 0; layoutIndex < layoutTracker.Length; layoutIndex++)
			{
				if (layoutTracker[layoutIndex] != null)
				{
					mListTracker.Add(layoutTracker[layoutIndex]);
				}
			}
			if (selected)
			{
				OnAfterSelect();
				this.Invalidate();
			}
			return selected;
		}

		#region *** オブジェクトの削除 ***
		/// <summary>
		/// レイアウトアイテムの削除
		/// </summary>
		/// <param name="item"></param>
		public void RemoveLayoutItem(LayoutItem item)
		{
			// Drops the selection tracker for an item without changing the layout. OnAfterSelect
			// and the repaint always run, even when nothing was tracked.
			IList<ILayoutLocatedItem> layoutItems;
			IList<LayoutItem> layoutUserItems;
			List<ILayoutLocatedItem> selectList = new List<ILayoutLocatedItem>();
			if (mLayout == null)
			{
				layoutItems = new List<ILayoutLocatedItem>();
				layoutUserItems = new List<LayoutItem>();
			}
			else
			{
				layoutItems = mLayout.LocatedItems;
				layoutUserItems = mLayout.UserItems;
			}
			if (item != null)
			{
				// If the item is in a group, the group's tracker is the one removed, since grouped
				// members are tracked through their group.
				foreach (LayoutGroup group in mLayout.Groups)
				{
					bool gropuContains = group.Contains(item);
					if (gropuContains)
					{
						selectList.Add(group);
						break;
					}
				}
				if (selectList.Count == 0)
				{
					selectList.Add(item);
				}
			}
			Tracker[] layoutTracker = new Tracker[layoutItems.Count];
			if (selectList != null)
			{
				foreach (ILayoutLocatedItem select in selectList)
				{
					Tracker tracker = null;
					// Only the first tracker matching each entry is removed.
					for (int index = 0; index < mListTracker.Count && tracker == null; index++)
					{
						if (mListTracker[index].LocatedItem == select)
						{
							tracker = mListTracker[index];
							mListTracker.RemoveAt(index);
						}
					}
				}
			}
			OnAfterSelect();
			this.Invalidate();
		}
		/// <summary>
		/// レイアウトグループの削除
		/// </summary>
		/// <param name="group"></param>
		public void RemoveLayoutGroup(LayoutGroup group)
		{
			IList<ILayoutLocatedItem> layoutItems;
			IList<LayoutItem> layoutUserItems;
			List<ILayoutLocatedItem> selectList = new List<ILayoutLocatedItem>();
			if (mLayout == null)
			{
				layoutItems = new List<ILayoutLocatedItem>();
				layoutUserItems = new List<LayoutItem>();
			}
			else
			{
				layoutItems = mLayout.LocatedItems;
				layoutUserItems = mLayout.UserItems;
			}
			// A null group leaves the list empty, so only the notification and repaint happen.
			if (group != null)
			{
				selectList.Add(group);
			}
			Tracker[] layoutTracker = new Tracker[layoutItems.Count];
			if (selectList != null)
			{
				foreach (ILayoutLocatedItem select in selectList)
				{
					Tracker tracker = null;
					for (int index = 0; index < mListTracker.Count && tracker == null; index++)
					{
						if (mListTracker[index].LocatedItem == select)
						{
							tracker = mListTracker[index];
							mListTracker.RemoveAt(index);
						}
					}
				}
			}
			OnAfterSelect();
			this.Invalidate();
		}
		#endregion
		#endregion

		#region *** 操作の逆実行 ***
		/// <summary>
		/// 操作の逆実行
		/// </summary>
		/// <param name="transaction"></param>
		private void Undone(UndoTransaction transaction)
		{
			bool vFind;
			// The theme is taken from the first restored item: head label, tail label, or layout
			// with that item's set print count. Otherwise the current theme is kept.
			if (transaction is LayoutUndoTransaction)
			{
				LayoutUndoTransaction vLayoutTransaction = transaction as LayoutUndoTransaction;
				IList<ILayoutLocatedItem> vLocatedItems;
				if (vLayoutTransaction == null)
				{
					vLocatedItems = new List<ILayoutLocatedItem>();
				}
				else
				{
					vLocatedItems = vLayoutTransaction.SelectedLocatedItems;
				}

				FormThemeTypes vTheme = mTheme;
				int vSetPrintCount = mFormThemeLayoutSetPrintCount;
				if (vLocatedItems != null && vLocatedItems.Count > 0)
				{
					if (vLocatedItems[0].HeadLabelItem)
					{
						vTheme = FormThemeTypes.HeadLabel;
					}
					else if (vLocatedItems[0].TailLabelItem)
					{
						vTheme = FormThemeTypes.TailLabel;
					}
					else if (vLocatedItems[0] is LayoutItem)
					{
						LayoutItem vItem = vLocatedItems[0] as LayoutItem;
						vTheme = FormThemeTypes.Layout;
						vSetPrintCount = vItem.SetPrintCount;
					}
				}
				// A field-change command for HeadLabelItem, TailLabelItem or SetPrintCount
				// overrides that choice. The first such command wins, and SetPrintCount uses the
				// command's new value.
				foreach (UndoCommand vUndoCommand in vLayoutTransaction.UndoCommands)
				{
					LayoutChangeItemFieldCommand vChangeField = vUndoCommand as LayoutChangeItemFieldCommand;
					if (vChangeField != null)
					{
						string vFieldName = vChangeField.GetFieldName();
						if (string.Equals("HeadLabelItem", vFieldName))
						{
							vTheme = FormThemeTypes.HeadLabel;
							break;
						}
						else if (string.Equals("TailLabelItem", vFieldName))
						{
							vTheme = FormThemeTypes.TailLabel;
							break;
						}
						else if (string.Equals("SetPrintCount", vFieldName))
						{
							vTheme = FormThemeTypes.Layout;
							vSetPrintCount = (int)vChangeField.GetNewValue();
							break;
						}
					}
				}
				// The theme is switched before reselecting, so the restored items are selected
				// under the theme they belong to.
				ChangeTheme(vTheme, vSetPrintCount, false);
				vFind = SelectLayoutObject(vLocatedItems);
				// When the selection did not change, the event is still raised so the restored
				// values are reported.
				if (!vFind)
				{
					OnSelectedItemChanged();
				}
			}
			else if (transaction is LayoutInputUndoTransaction)
			{
				// Input-side undo steps switch to the input theme and are passed to whichever
				// input design control is visible. If neither is visible, only the event is
				// raised.
				if (mTheme != FormThemeTypes.Input)
				{
					ChangeTheme(FormThemeTypes.Input, false);
				}
				LayoutInputUndoTransaction vLayoutInputTransaction = transaction as LayoutInputUndoTransaction;
				if (inputDesignControl.Visible)
				{
					inputDesignControl.Undone(vLayoutInputTransaction);
				}
				else if (smartInputDesignControl.Visible)
				{
					smartInputDesignControl.Undone(vLayoutInputTransaction);
				}
				OnSelectedItemChanged();
			}
		}
		#endregion

		#region *** マウスイベント ***
		/// <summary>
		/// カーソルの設定
		/// </summary>
		private ILayoutLocatedItem SetCursor(object sender, MouseEventArgs e)
		{
			// Selected trackers are checked from last to first. Each receives the mouse event and
			// sheet rotation, and the first that reports a valid rectangle is returned.
			ILayoutLocatedItem foundItem = null;
			SheetRotationTypes vSheetRotation = this.SheetRotation;
			for (int layoutIndex = mListTracker.Count - 1; layoutIndex >= 0 && foundItem == null; layoutIndex--)
			{
				Tracker tracker = mListTracker[layoutIndex];
				bool isValidRectangle = tracker.MouseMove(sender, e, vSheetRotation);
				if (isValidRectangle)
				{
					foundItem = tracker.LocatedItem;
				}
			}
			// The cursor is set here only when no tracker matched.
			if (foundItem == null)
			{
				IList<LayoutItem> userList = mLayout.UserItems;
				// User items are scanned from the end, and only those belonging to the current
				// theme count. That means head label items in the head theme, tail label items in
				// the tail theme, and plain items with the matching set print count in the layout
				// theme.
				for (int index = userList.Count - 1; index >= 0 && foundItem == null; index--)
				{
					if (userList[index].ClientRectangle.Contains(e.Location))
					{
						if (mTheme == FormThemeTypes.HeadLabel && userList[index].HeadLabelItem)
						{
							foundItem = userList[index];
						}
						else if (mTheme == FormThemeTypes.TailLabel && userList[index].TailLabelItem)
						{
							foundItem = userList[index];
						}
						else if (
							!userList[index].HeadLabelItem && !userList[index].TailLabelItem &&
							mTheme == FormThemeTypes.Layout && userList[index] != null &&
							userList[index].SetPrintCount == mFormThemeLayoutSetPrintCount)
						{
							foundItem = userList[index];
						}
					}
				}
				if (foundItem == null)
				{
					// An arrow shows over empty space, and SizeAll shows over a user item that can
					// be moved.
					this.Cursor = Cursors.Arrow;
				}
				else
				{
					this.Cursor = Cursors.SizeAll;
				}
			}

			return foundItem;
		}
		#endregion
		#endregion
	}
}
