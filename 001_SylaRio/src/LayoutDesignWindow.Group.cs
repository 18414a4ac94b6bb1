/*
 * Groups the selected layout items into one LayoutGroup or dissolves the selected groups, each
 * inside a single undo transaction whose recorded selection is the resulting set of objects. When
 * variable labels are enabled, Group first checks whether a selected item's UnderlyingObject names
 * an item that exists in the layout, and it warns and stops unless the user answers Yes. Ungroup
 * removes each selected group, adds its sub-groups back to the layout, reassigns the
 * UnderlyingObject of its items, and reselects them along with the non-group items that were
 * already selected.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Undo;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
    /// <summary>
    /// Layout編集用ウィンドウのクラス
    /// </summary>
    public partial class LayoutDesignWindow
    {
        /// <summary>
        /// 選択オブジェクトをグループ化
        /// </summary>
        public void Group()
        {
            // 選択オブジェクトがなければ抜ける
            if (mListTracker.Count <= 0) return;

            // The transaction opens before the warning dialog. If the user declines, the return
            // inside try still runs the finally block, which commits the transaction with an empty
            // selection list, and OnSelectedItemChanged is skipped.
            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction transation = undoManager.StartTransaction();
            List<ILayoutLocatedItem> selectedItemList = new List<ILayoutLocatedItem>();
            try
            {
                List<ILayoutLocatedItem> list = new List<ILayoutLocatedItem>();
                // Set by the first item that refers to an existing layout item; once it is true,
                // the remaining trackers are only collected and no longer checked.
                bool bNotificateRefferedToUnderlyingObject = false;
                foreach (Tracker tracker in mListTracker)
                {
                    list.Add(tracker.LocatedItem);
                    // 変換可能な変数をもつLayoutItemの場合か
                    if (mLayout.Settings.IsEnabledVariableLabel && !bNotificateRefferedToUnderlyingObject && tracker.LocatedItem is LayoutItem)
                    {
                        LayoutItem layoutItem = tracker.LocatedItem as LayoutItem;
                        // 図形が参照する変数名を持ってるか（nullだったら何もしない）
                        if (layoutItem != null && !string.IsNullOrEmpty(layoutItem.UnderlyingObject))
                        {
                            // Layoutに同じ名前の項目が存在するか
                            if (mLayout.GetItem(layoutItem.UnderlyingObject) != null)
                            {
                                bNotificateRefferedToUnderlyingObject = true;
                            }
                        }
                    }
                }

                // The warning's default is the second button, No, so simply confirming the dialog
                // cancels the grouping.
                DialogResult result = DialogResult.None;
                // 変数名を参照してるか
                if (bNotificateRefferedToUnderlyingObject)
                {
                    // グループ化して変数IDを変更すると、既存の参照が崩れるため、警告ダイアログを表示する
                    result =
                        MessageBox.Show(
                            MessageString.GroupLayoutItemRefferedToUnderlyingObject,
                            Settings.Default.ApplicationTitle,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button2);
                    // Yesじゃないなら、何もしない
                    if (result != DialogResult.Yes)
                    {
                        return;
                    }
                }
                // If CreateGroup returns null, only the items are selected; otherwise the new
                // group is placed first in the selection, ahead of its members.
                LayoutGroup group = mLayout.CreateGroup(list);
                if (group != null)
                {
                    selectedItemList.Add(group);
                }
                selectedItemList.AddRange(list);
                SelectLayoutObject(selectedItemList);
            }
            finally
            {
                transation.SelectedLocatedItems = selectedItemList;
                undoManager.CommitTransaction(transation);
            }
            OnSelectedItemChanged();
        }

        /// <summary>
        /// 選択オブジェクトのグループ化解除
        /// </summary>
        public void Ungroup()
        {
            // Only selected groups are gathered; if there are none, the method returns before any
            // transaction is opened.
            List<LayoutGroup> groups = new List<LayoutGroup>();
            // グループだけ抜き出す
            foreach (Tracker tracker in mListTracker)
            {
                LayoutGroup group = tracker.LocatedItem as LayoutGroup;
                if (group != null)
                {
                    groups.Add(group);
                }
            }
            if (groups.Count <= 0) return;

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction transation = undoManager.StartTransaction();
            List<ILayoutLocatedItem> list = new List<ILayoutLocatedItem>();
            try
            {
                foreach (LayoutGroup group in groups)
                {
                    IList<LayoutItem> groupedLayoutItems = group.LayoutItems;
                    IList<LayoutGroup> subGroups = group.SubGroups;
                    // The group's items and sub-groups were read into locals before RemoveGroup is
                    // called on it.
                    mLayout.RemoveGroup(group, true);
                    // Each sub-group is added back to the layout and selected, so ungrouping
                    // removes just one level of nesting.
                    foreach (LayoutGroup addGroup in subGroups)
                    {
                        mLayout.AddGroup(addGroup);
                        list.Add(addGroup);
                    }
                    foreach (LayoutItem layoutItem in groupedLayoutItems)
                    {
                        string underlyingObject = layoutItem.UnderlyingObject;
                        if (!string.IsNullOrEmpty(underlyingObject))
                        {
                            // Clearing the name and then setting it back runs the setter twice and
                            // ends with the same value; items with no name are left as they are.
                            layoutItem.UnderlyingObject = null;
                            layoutItem.UnderlyingObject = underlyingObject;
                        }
                        // グループ内にあった項目
                        list.Add(layoutItem);
                    }
                    // ungroup
                    list.Add(group);
                }
                // グループじゃない項目は、そのまま選択状態にしておく
                foreach (Tracker tracker in mListTracker)
                {
                    ILayoutLocatedItem item = tracker.LocatedItem;
                    LayoutGroup group = item as LayoutGroup;
                    // Every selected group was gathered above, so this skips all of them and keeps
                    // only the other selected items.
                    if (group != null && groups.Contains(group)) continue;
                    list.Add(item);
                }
                // The same list is shown as the new selection and then stored on the transaction
                // in the finally block.
                SelectLayoutObject(list);
            }
            finally
            {
                transation.SelectedLocatedItems = list;
                undoManager.CommitTransaction(transation);
            }
            OnSelectedItemChanged();
        }

    }

}
