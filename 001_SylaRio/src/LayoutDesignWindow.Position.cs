/*
 * These methods are the layout editor's commands on the current selection, the trackers in
 * mListTracker, each wrapping one located item. They equalize row heights or column widths in
 * selected tables, rotate items by 90 degrees, save the layout, report the selection's bounding
 * rectangle, base point and allowed position range, move the selection to a given point, and align
 * items to the left or right edge. Every command that edits items starts an undo transaction
 * before its first change. It commits that transaction in a finally block with the list of items
 * it touched, then calls OnSelectedItemChanged. Moves in Y and rotations also keep each item's
 * variable-label binding, an item's reference to another item by name plus a relative value,
 * consistent with its new geometry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using System.Globalization;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Projects;
using DalleTro.Undo;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
    public partial class LayoutDesignWindow : Form, IMessageFilter
    {
        /// <summary>
        /// 選択している表の各セルの高さを均等にする。
        /// 表以外のラベル部品に対しては何も処理しない。
        /// </summary>
        public void EqualizeRowHeight()
        {
            // With nothing selected the method returns before an undo transaction is opened, so no
            // empty transaction is committed.
            if (mListTracker.Count <= 0)
            {
                return;
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            // The transaction is committed in the finally block, so if a step throws, the changes
            // made so far are still recorded together with the tables already collected in
            // locatedItemList.
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            List<ILayoutLocatedItem> locatedItemList = new List<ILayoutLocatedItem>();

            try
            {
                foreach (Tracker tracker in mListTracker)
                {
                    // Anything that is not a LayoutItemTable gives null from the as-cast and is
                    // skipped entirely; it is neither changed nor added to the undo item list.
                    LayoutItemTable layoutTable = tracker.LocatedItem as LayoutItemTable;
                    if (layoutTable != null)
                    {
                        //表の各セルの高さを均等にする。
                        int[] heightDots;

                        //選択範囲が存在する。
                        Tracker.SelectingTableCellRange selectingTableCell = tracker.SelectingTableCell;
                        // A row count of zero means no cell range is selected, and the else branch
                        // then equalizes every row of the table.
                        if (selectingTableCell.SelectedRowCount > 0)
                        {
                            // Selecting every row gives the same result as having no range: all
                            // rows are equalized by the table itself.
                            if (selectingTableCell.SelectedRowCount == layoutTable.RowCount)
                            {
                                int[] equalizedHeights = layoutTable.GetEqualizedRowHeightAll();
                                layoutTable.RowHeightDot = equalizedHeights;
                            }
                            else if (selectingTableCell.SelectedRowCount >= 2)
                            {
                                // Only a range of two or more rows is redistributed here. A
                                // one-row range changes nothing, but the table is still added to
                                // locatedItemList below. The stored height array can be shorter
                                // than the row count, and any index past its end is treated as the
                                // row that takes the remaining height.
                                heightDots = layoutTable.RowHeightDot;
                                int totalHeightDot = 0;
                                // Sums the current heights of the selected rows to get the total
                                // that will be shared out evenly among them.
                                for (int i = selectingTableCell.SelectedRowStartIndex; i <= selectingTableCell.SelectedRowEndIndex; i++)
                                {
                                    if (i < heightDots.Length)
                                    {
                                        totalHeightDot += heightDots[i];
                                    }
                                    else
                                    {
                                        int lastHeightDot = layoutTable.Rectangle.Height - layoutTable.FrameLineWidthDot;
                                        for (int j = 0; j < heightDots.Length; j++)
                                        {
                                            lastHeightDot -= heightDots[j];
                                        }
                                        totalHeightDot += lastHeightDot;
                                    }
                                }

                                //選択範囲の最下行まで選択している。
                                if (selectingTableCell.SelectedRowEndIndex == layoutTable.RowCount - 1)
                                {
                                    //表の行数が多いので,選択範囲分割時、1行最下限以下にならないように調整する。
                                    int averhigh = (int)(((double)totalHeightDot / (double)selectingTableCell.SelectedRowCount) + 0.5);
                                    // The average is rounded half up by adding 0.5 before
                                    // truncating. The minimum of row 0 is used as the reference
                                    // minimum for every row. Example: total 30 over 3 rows gives
                                    // average 10; with a minimum of 12 the branch below runs.
                                    int minHeight = layoutTable.GetRowHeightDotMin(0);
                                    if (averhigh < minHeight)
                                    {
                                        // Shrinks the total when the even share would fall below
                                        // the minimum, using integer division. Continuing the
                                        // example: (30 - 12) / 2 = 9, 12 - 9 = 3, so the total
                                        // becomes 27.
                                        totalHeightDot -= minHeight - ((totalHeightDot - minHeight) / (selectingTableCell.SelectedRowCount - 1));
                                    }
                                }
                                // Each row gets the remaining total divided by the number of rows
                                // still left, rounded half up, and that share is then subtracted.
                                // Rounding residue therefore moves to later rows, and the shares
                                // add up to the total. Example: 100 over 3 rows gives 33, then 67
                                // / 2 = 33.5 rounded to 34, then 33.
                                for (int i = selectingTableCell.SelectedRowStartIndex; i <= selectingTableCell.SelectedRowEndIndex; i++)
                                {
                                    int heightDot = (int)(((double)totalHeightDot / (double)(selectingTableCell.SelectedRowEndIndex - i + 1)) + 0.5);
                                    // Only row 0 is raised to its minimum. Any extra it takes is
                                    // subtracted from the running total, so the rows after it
                                    // share less.
                                    if (i == 0)
                                    {
                                        int minHeightDot = layoutTable.GetRowHeightDotMin(0);
                                        heightDot = Math.Max(heightDot, minHeightDot);
                                    }
                                    // The remainder row has no slot in the array. Its share is
                                    // still subtracted from the total but is not written anywhere.
                                    if (i < heightDots.Length)
                                    {
                                        heightDots[i] = heightDot;
                                    }
                                    totalHeightDot -= heightDot;
                                }
                                // The edited array is assigned back through RowHeightDot so that
                                // the table receives the new heights.
                                layoutTable.RowHeightDot = heightDots;
                            }
                        }
                        else
                        {
                            //表の各セルの高さを均等にする。
                            int[] equalizedHeights = layoutTable.GetEqualizedRowHeightAll();
                            layoutTable.RowHeightDot = equalizedHeights;
                        }

                        // Every table under a tracker is recorded, even one whose heights did not
                        // change, so that the undo transaction selects all of them.
                        locatedItemList.Add(layoutTable);
                    }
                }
            }
            finally
            {
                undoTransaction.SelectedLocatedItems = locatedItemList;
                undoManager.CommitTransaction(undoTransaction);
            }

            this.OnSelectedItemChanged();

            return;
        }

        /// <summary>
        /// 選択している表の各セルの幅を均等にする。
        /// 表以外のラベル部品に対しては何も処理しない。
        /// </summary>
        public void EqualizeColumnWidth()
        {
            // The column version follows the same sequence as EqualizeRowHeight, working on
            // widths, ColCount and the column minimum. An empty selection returns before any
            // transaction is opened.
            if (mListTracker.Count <= 0)
            {
                return;
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            // The transaction is opened before the first change and committed in the finally
            // block, together with every table collected up to that point.
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            List<ILayoutLocatedItem> locatedItemList = new List<ILayoutLocatedItem>();

            try
            {
                foreach (Tracker tracker in mListTracker)
                {
                    // Items that are not tables are skipped and not added to the undo list.
                    LayoutItemTable layoutTable = tracker.LocatedItem as LayoutItemTable;
                    if (layoutTable != null)
                    {
                        //表の各セルの幅を均等にする。
                        int[] widthDots;

                        //選択範囲が存在する。
                        Tracker.SelectingTableCellRange selectingTableCell = tracker.SelectingTableCell;
                        // With no column range selected, the else branch equalizes every column;
                        // selecting all columns does the same through the first branch.
                        if (selectingTableCell.SelectedColCount > 0)
                        {
                            if (selectingTableCell.SelectedColCount == layoutTable.ColCount)
                            {
                                int[] equalizedWidths = layoutTable.GetEqualizedColWidthAll();
                                layoutTable.ColWidthDot = equalizedWidths;
                            }
                            else if (selectingTableCell.SelectedColCount >= 2)
                            {
                                // Only two or more selected columns, fewer than all of them, are
                                // redistributed. A single selected column leaves the widths
                                // unchanged. Indices past the end of the stored width array stand
                                // for the column that takes the remaining width.
                                widthDots = layoutTable.ColWidthDot;
                                int totalWidthDot = 0;
                                for (int i = selectingTableCell.SelectedColStartIndex; i <= selectingTableCell.SelectedColEndIndex; i++)
                                {
                                    if (i < widthDots.Length)
                                    {
                                        totalWidthDot += widthDots[i];
                                    }
                                    else
                                    {
                                        int lastWidthDot = layoutTable.Rectangle.Width - layoutTable.FrameLineWidthDot;
                                        for (int j = 0; j < widthDots.Length; j++)
                                        {
                                            lastWidthDot -= widthDots[j];
                                        }
                                        totalWidthDot += lastWidthDot;
                                    }
                                }

                                //選択範囲の最右列まで選択している。
                                if (selectingTableCell.SelectedColEndIndex == layoutTable.ColCount - 1)
                                {
                                    //表の列数が多いので,選択範囲分割時、１列最下限以下にならないように調整する。
                                    int averhigh = (int)(((double)totalWidthDot / (double)selectingTableCell.SelectedColCount) + 0.5);
                                    // When the range reaches the last column and the rounded
                                    // average is below the column-0 minimum, the total is reduced.
                                    // Example: total 30 over 3 columns with a minimum of 12 gives
                                    // an average of 10, (30 - 12) / 2 = 9, and the total drops by
                                    // 3 to 27.
                                    int minWidth = layoutTable.GetColWidthDotMin(0);
                                    if (averhigh < minWidth)
                                    {
                                        totalWidthDot -= minWidth - ((totalWidthDot - minWidth) / (selectingTableCell.SelectedColCount - 1));
                                    }
                                }
                                // Each column takes the remaining total divided by the columns
                                // left, rounded half up, so the shares add up to the total.
                                // Example: 100 over 3 columns gives 33, 34 and 33. Only column 0
                                // is raised to its minimum, and the excess is taken from later
                                // columns.
                                for (int i = selectingTableCell.SelectedColStartIndex; i <= selectingTableCell.SelectedColEndIndex; i++)
                                {
                                    int widthDot = (int)(((double)totalWidthDot / (double)(selectingTableCell.SelectedColEndIndex - i + 1)) + 0.5);
                                    if (i == 0)
                                    {
                                        int minWidthDot = layoutTable.GetColWidthDotMin(0);
                                        widthDot = Math.Max(widthDot, minWidthDot);
                                    }
                                    // The remainder column has no array slot. Its share is
                                    // subtracted from the total but not stored.
                                    if (i < widthDots.Length)
                                    {
                                        widthDots[i] = widthDot;
                                    }
                                    totalWidthDot -= widthDot;
                                }
                                layoutTable.ColWidthDot = widthDots;
                            }
                        }
                        else
                        {
                            int[] equalizedWidths = layoutTable.GetEqualizedColWidthAll();
                            layoutTable.ColWidthDot = equalizedWidths;
                        }

                        // The table is recorded for undo whether or not its widths changed.
                        locatedItemList.Add(layoutTable);
                    }
                }
            }
            finally
            {
                undoTransaction.SelectedLocatedItems = locatedItemList;
                undoManager.CommitTransaction(undoTransaction);
            }

            this.OnSelectedItemChanged();

            return;
        }

        /// <summary>
        /// 選択している部品を90°回転させる。
        /// </summary>
        public void RotateSelectedItems()
        {
            // With no selection the method returns without opening a transaction or showing any
            // warning.
            if (mListTracker.Count <= 0)
            {
                return;
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            List<ILayoutLocatedItem> locatedItemList = new List<ILayoutLocatedItem>();

            try
            {
                // For each tracker, six dictionaries record the bindings of other user items that
                // refer to the item being rotated by name. These cover text references,
                // frame-height references and line-length references, each with its relative
                // value. The bindings are detached before the rotation and restored afterwards.
                // The dictionaries are new for each tracker.
                foreach (Tracker tracker in mListTracker)
                {
                    // 可変テキストID
                    Dictionary<LayoutItem, string> prevTextId = new Dictionary<LayoutItem, string>();
                    // テキストの差込計算
                    Dictionary<LayoutItem, decimal> prevTextValue = new Dictionary<LayoutItem, decimal>();
                    // 可変サイズID設定抵触
                    Dictionary<LayoutItemFrame, string> prevRectId = new Dictionary<LayoutItemFrame, string>();
                    // サイズの差込計算
                    Dictionary<LayoutItem, decimal> prevRectValue = new Dictionary<LayoutItem, decimal>();
                    // 可変線長ID設定抵触
                    Dictionary<LayoutItemLine, string> prevLineId = new Dictionary<LayoutItemLine, string>();
                    // 線長の差込計算
                    Dictionary<LayoutItem, decimal> prevLineValue = new Dictionary<LayoutItem, decimal>();

                    // When variable labels are disabled, no references are checked and no dialog
                    // is shown; the dictionaries stay empty and the item is simply rotated.
                    if (mLayout.Settings.IsEnabledVariableLabel)
                    {
                        ILayoutLocatedItem locatedItem = tracker.LocatedItem;
                        bool is_Buiied = false;
                        string rulename = string.Empty;
                        DialogResult r = DialogResult.None;

                        List<LayoutItem> tItemList = new List<LayoutItem>();
                        // A single item is checked by itself; for a group, every item in
                        // AllLayoutItems is checked.
                        if (locatedItem is LayoutItem)
                        {
                            tItemList.Add((LayoutItem)locatedItem);
                        }
                        else if (locatedItem is LayoutGroup)
                        {
                            LayoutGroup item = (LayoutGroup)locatedItem;
                            foreach (LayoutItem tItem in item.AllLayoutItems)
                            {
                                tItemList.Add(tItem);
                            }
                        }

                        if(tItemList.Count > 0)
                        {
                            foreach (LayoutItem tItem in tItemList)
                            {
                                // 回転対象が参照されているか確認し参照されていたら覚えておく
                                foreach (LayoutItem layoutItem in mLayout.UserItems)
                                {
                                    // Scans all user items for one whose UnderlyingObject, or
                                    // whose frame-height or line-length reference, equals the
                                    // rotated item's name, and saves that binding with its
                                    // relative value.
                                    if (tItem.Name.Equals(layoutItem.UnderlyingObject))
                                    {
                                        is_Buiied = true;
                                        // rulename keeps the name of the last matched item, with
                                        // leading spaces removed, for use in the warning text.
                                        rulename = tItem.Name.TrimStart(new char[] { ' ' });
                                        prevTextId.Add(layoutItem, layoutItem.UnderlyingObject);
                                        prevTextValue.Add(layoutItem, layoutItem.RelativeValue);
                                    }
                                    if (layoutItem is LayoutItemFrame)
                                    {
                                        LayoutItemFrame lifItem = layoutItem as LayoutItemFrame;
                                        if (tItem.Name.Equals(lifItem.UnderlyingObjectHeight))
                                        {
                                            is_Buiied = true;
                                            rulename = tItem.Name.TrimStart(new char[] { ' ' });
                                            // 可変サイズID設定抵触
                                            prevRectId.Add(lifItem, lifItem.UnderlyingObjectHeight);
                                            // サイズの差込計算
                                            prevRectValue.Add(lifItem, lifItem.RelativeValueHeight);
                                        }
                                    }
                                    if (layoutItem is LayoutItemLine)
                                    {
                                        LayoutItemLine lilItem = layoutItem as LayoutItemLine;
                                        if (tItem.Name.Equals(lilItem.UnderlyingObjectLength))
                                        {
                                            is_Buiied = true;
                                            rulename = tItem.Name.TrimStart(new char[] { ' ' });
                                            // 可変線長ID設定抵触
                                            prevLineId.Add(lilItem, lilItem.UnderlyingObjectLength);
                                            // 線長の差込計算
                                            prevLineValue.Add(lilItem, lilItem.RelativeValueLength);
                                        }
                                    }
                                }
                                // is_Buiied is not cleared between items, so once it is set a
                                // warning is shown for each later item as well. The variable r
                                // keeps only the answer to the last dialog.
                                if (is_Buiied)
                                {
                                    string meg = String.Format(CultureInfo.InvariantCulture,
                                        MessageString.RotateLayoutItemRefferedToUnderlyingObject,
                                        rulename);
                                    // The second button, No, is the default, so pressing Enter
                                    // skips this item rather than rotating it.
                                    r = MessageBox.Show(meg,
                                        Settings.Default.ApplicationTitle,
                                            MessageBoxButtons.YesNoCancel,
                                            MessageBoxIcon.Warning,
                                            MessageBoxDefaultButton.Button2);
                                }
                            }
                        }
                        
                        // The second round of warnings runs only if no dialog has been shown yet
                        // or the last answer was Yes. Each dialog shown here overwrites r again.
                        if (r == DialogResult.None || r == DialogResult.Yes)
                        {
                            //選択されたすべてのアイテムで警告
                            foreach (LayoutItem tItem in tItemList)
                            {
                                // A line is warned about only if it is at rotation 0, runs
                                // vertically and has a length binding.
                                if (tItem is LayoutItemLine)
                                {
                                    LayoutItemLine lilItem = tItem as LayoutItemLine;
                                    
                                    // 基準角度0度固定の縦方向
                                    if (lilItem.Rotation == RotationTypes.Rotation0 &&
                                        lilItem.Direction == LineDirectionTypes.Vertical &&
                                        !string.IsNullOrEmpty(lilItem.UnderlyingObjectLength))
                                    {
                                        string meg = String.Format(CultureInfo.InvariantCulture,
                                                                   MessageString.RotateLayoutItemRefferedToUnderlyingObjectLength,
                                                                   tItem.Name);
                                        r = MessageBox.Show(meg,
                                            Settings.Default.ApplicationTitle,
                                                MessageBoxButtons.YesNoCancel,
                                                MessageBoxIcon.Warning,
                                                MessageBoxDefaultButton.Button2);
                                    }
                                }
                                // A frame is warned about only if it is at rotation 0 and has a
                                // height binding.
                                if(tItem is LayoutItemFrame)
                                {
                                    LayoutItemFrame lifItem = tItem as LayoutItemFrame;

                                    // 基準角度0度固定の縦方向
                                    if (lifItem.Rotation == RotationTypes.Rotation0 &&
                                        !string.IsNullOrEmpty(lifItem.UnderlyingObjectHeight))
                                    {
                                        string meg = String.Format(CultureInfo.InvariantCulture,
                                                                   MessageString.RotateLayoutItemRefferedToUnderlyingObjectHeight,
                                                                   tItem.Name);
                                        r = MessageBox.Show(meg,
                                            Settings.Default.ApplicationTitle,
                                                MessageBoxButtons.YesNoCancel,
                                                MessageBoxIcon.Warning,
                                                MessageBoxDefaultButton.Button2);
                                    }
                                }
                            }
                        }

                        // No skips this tracker completely: it is not rotated, its bindings stay
                        // untouched, and it is not added to the undo list. The next tracker starts
                        // again with fresh state.
                        if (r == DialogResult.No)
                        {
                            continue;
                        }
                        // Cancel leaves the method. The finally block still commits the trackers
                        // rotated so far, but OnSelectedItemChanged is not called.
                        if (r == DialogResult.Cancel)
                        {
                            return;
                        }

                        //差し込みの情報を消去する。
                        foreach (LayoutItem item in prevTextId.Keys)
                        {
                            // The saved bindings are cleared before Rotate90Degrees and restored
                            // right after it, so each referring item ends up with the same
                            // reference and relative value it had before the rotation.
                            item.UnderlyingObject = null;
                        }
                        foreach (LayoutItemFrame item in prevRectId.Keys)
                        {
                            item.UnderlyingObjectHeight = null;
                        }
                        foreach (LayoutItemLine item in prevLineId.Keys)
                        {
                            item.UnderlyingObjectLength = null;
                        }
                    }
                    //回転する。
                    tracker.LocatedItem.Rotate90Degrees();

                    // 差し込みを元に戻す
                    foreach (LayoutItem item in prevTextId.Keys)
                    {
                        // The restore runs even when variable labels are off; the dictionaries are
                        // then empty and nothing happens.
                        item.UnderlyingObject = prevTextId[item];
                        item.RelativeValue = prevTextValue[item];
                    }
                    foreach (LayoutItemFrame item in prevRectId.Keys)
                    {
                        item.UnderlyingObjectHeight = prevRectId[item];
                        item.RelativeValueHeight = prevRectValue[item];
                    }
                    foreach (LayoutItemLine item in prevLineId.Keys)
                    {
                        item.UnderlyingObjectLength = prevLineId[item];
                        item.RelativeValueLength = prevLineValue[item];
                    }
                    // Only trackers that were actually rotated reach this line and are added to
                    // the undo selection.
                    locatedItemList.Add(tracker.LocatedItem);
                }
            }
            finally
            {
                undoTransaction.SelectedLocatedItems = locatedItemList;
                undoManager.CommitTransaction(undoTransaction);
            }

            this.OnSelectedItemChanged();

            return;
        }

        #region ファイルの保存
        /// <summary>
        /// レイアウトの保存
        /// </summary>
        private bool Save()
        {
            bool ret = false;

            // If CheckInputDisplay returns false, nothing is saved and the method reports failure.
            bool c = CheckInputDisplay();
            if (!c)
            {
                return false;
            }

            Project project = mProjectLayout.ProjectFinder.Project;
            // A project that has already been saved gets only this layout written. Otherwise the
            // user is asked whether the whole project should be saved.
            if (project.IsSaved)
            {
                project.SaveLayout(mProjectLayout, true);
                ret = true;
            }
            else
            {
                DialogResult result =
                    MessageBox.Show(
                        MessageString.SaveProjectForLayoutFile,
                        Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question);
                if (result == DialogResult.OK)
                {
                    // The as-cast gives null when the parent form does not implement IProgress,
                    // and that value is passed on to SaveAll.
                    IProgress progress = this.ParentForm as IProgress;
                    int r = SavingProjectHelper.SaveAll(
                        project,
                        Project.SaveProjectType.OverWrite,
                        progress);
                    // A return code of 0 from SaveAll counts as success; any other value makes
                    // Save return false.
                    ret = r == 0;
                }
                else
                {
                    ret = false;
                }
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// Returns the union of the rotated rectangles of all selected items, or Rectangle.Empty
        /// when there are none. Example: rectangles {0,0,10,10} and {20,5,10,10} give {0,0,30,15}.
        /// </summary>
        public Rectangle GetSelectedItemsRectangleDot()
        {
            Rectangle ret = Rectangle.Empty;

            foreach (Tracker tracker in mListTracker)
            {
                ILayoutLocatedItem item = tracker.LocatedItem;

                if (item != null)
                {
                    Rectangle r = item.GetRotatedRectangle(item.Rectangle);
                    if (ret.IsEmpty)
                    {
                        ret = r;
                    }
                    else
                    {
                        ret = Rectangle.Union(ret, r);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the selection's reference point, the corner of the union rectangle that
        /// positions are measured from. When isContainGroup is false, groups are left out. If
        /// nothing remains, it returns (Int32.MinValue, Int32.MinValue), which callers check as a
        /// "no selection" value.
        /// </summary>
        public Point GetSelectedItemsBasePointDot(bool isContainGroup)
        {
            //基準点から相対的に描画を行う部品
            LayoutItem baseItem;

            List<ILayoutLocatedItem> itemList = new List<ILayoutLocatedItem>();
            Rectangle itemRect = Rectangle.Empty;
            foreach (Tracker tracker in mListTracker)
            {
                ILayoutLocatedItem item = tracker.LocatedItem;
                if (!isContainGroup && item is LayoutGroup)
                {
                    item = null;
                }

                if (item != null)
                {
                    itemList.Add(item);

                    Rectangle r = item.GetRotatedRectangle(item.Rectangle);
                    if (itemRect.IsEmpty)
                    {
                        itemRect = r;
                    }
                    else
                    {
                        itemRect = Rectangle.Union(itemRect, r);
                    }
                }
            }

            Point position = new Point(Int32.MinValue, Int32.MinValue);
            if (!itemRect.IsEmpty)
            {
                // Only a single selected LayoutItem uses its own base-point corner. Several items,
                // or a single group where the as-cast gives null, use the top-left corner.
                if (itemList.Count == 1)
                {
                    baseItem = itemList[0] as LayoutItem;
                }
                else
                {
                    baseItem = null;
                }

                Tracker.ResizeBorderTypes borderType;
                if (baseItem == null)
                {
                    borderType = Tracker.ResizeBorderTypes.TopLeft;
                }
                else
                {
                    borderType = Tracker.GetBasePointBorderType(baseItem);
                }

                // Example: a union rectangle {X=10, Y=20, W=30, H=40} with BottomRight gives (40,
                // 60), because Right = X + Width and Bottom = Y + Height. Any other border type
                // leaves the sentinel point in place.
                switch (borderType)
                {
                    case Tracker.ResizeBorderTypes.TopLeft:
                        {
                            position.X = itemRect.Left;
                            position.Y = itemRect.Top;
                            break;
                        }
                    case Tracker.ResizeBorderTypes.TopRight:
                        {
                            position.X = itemRect.Right;
                            position.Y = itemRect.Top;
                            break;
                        }
                    case Tracker.ResizeBorderTypes.BottomLeft:
                        {
                            position.X = itemRect.Left;
                            position.Y = itemRect.Bottom;
                            break;
                        }
                    case Tracker.ResizeBorderTypes.BottomRight:
                        {
                            position.X = itemRect.Right;
                            position.Y = itemRect.Bottom;
                            break;
                        }
                }
            }

            return position;
        }

        /// <summary>
        /// Starts from Int32.MinValue and keeps the largest XDotMin and YDotMin, which is the
        /// tightest lower bound that every selected item allows. With no items, the sentinel is
        /// returned unchanged.
        /// </summary>
        public Point GetSelectedItemsMinPositionDot()
        {
            Point ret = new Point(Int32.MinValue, Int32.MinValue);
            foreach (Tracker tracker in mListTracker)
            {
                ILayoutLocatedItem item = tracker.LocatedItem;

                if (item != null)
                {
                    ret.X = Math.Max(ret.X, item.XDotMin);
                    ret.Y = Math.Max(ret.Y, item.YDotMin);
                }
            }

            return ret;
        }

        /// <summary>
        /// The mirror of the minimum: starts from Int32.MaxValue and keeps the smallest XDotMax and
        /// YDotMax over the selection.
        /// </summary>
        public Point GetSelectedItemsMaxPositionDot()
        {
            Point ret = new Point(Int32.MaxValue, Int32.MaxValue);
            foreach (Tracker tracker in mListTracker)
            {
                ILayoutLocatedItem item = tracker.LocatedItem;

                if (item != null)
                {
                    ret.X = Math.Min(ret.X, item.XDotMax);
                    ret.Y = Math.Min(ret.Y, item.YDotMax);
                }
            }

            return ret;
        }

        /// <summary>
        /// Moves the whole selection so that its base point, groups included, lands on position.
        /// Only the axes flagged in type are used. Example: base point (40, 60), target (50, 70)
        /// and only the X flag give a move of (10, 0).
        /// </summary>
        public void SetSelectedItemsPosition(Point position, SetPositionType type)
        {
            int movedistX;
            int movedistY;

            Point itemBasePoint = GetSelectedItemsBasePointDot(true);
            // The sentinel means nothing is selected, so the method returns before opening a
            // transaction.
            if (itemBasePoint.X == Int32.MinValue && itemBasePoint.Y == Int32.MinValue)
            {
                return;
            }

            if ((type & SetPositionType.X) == SetPositionType.X)
            {
                movedistX = position.X - itemBasePoint.X;
            }
            else
            {
                movedistX = 0;
            }

            if ((type & SetPositionType.Y) == SetPositionType.Y)
            {
                movedistY = (position.Y) - itemBasePoint.Y;
            }
            else
            {
                movedistY = 0;
            }

            // A zero move on both axes returns early, so no empty undo transaction is committed.
            if (movedistX == 0 && movedistY == 0)
            {
                return;
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            List<ILayoutLocatedItem> locatedItemList = new List<ILayoutLocatedItem>();

            try
            {
                // The selected items are collected first so it can be checked whether an item's
                // reference item is being moved as well.
                IList<LayoutItem> slctLayoutItemList = GetSelectedLayoutItems();
                //差し込み基準線が選択されている部品の差込値
                Dictionary<LayoutItem, decimal> prevTextValue = new Dictionary<LayoutItem, decimal>();
                foreach (Tracker tracker in mListTracker)
                {
                    ILayoutLocatedItem item = tracker.LocatedItem;

                    if (movedistX != 0)
                    {
                        // A move in X is applied directly to every item; only a move in Y goes
                        // through the binding-aware MoveYDot.
                        item.XDot += movedistX;
                    }
                    if (movedistY != 0)
                    {
                        LayoutItem item2 = item as LayoutItem;
                        //大きさの差し込み
                        if (item2 is LayoutItemFrame)
                        {
                            LayoutItemFrame frameitem = item2 as LayoutItemFrame;
                            // The frame's height reference is looked up by name. When that
                            // reference item is also selected, the frame's current relative height
                            // is saved so it can be re-applied after everything has moved.
                            LayoutItem contractionItem = frameitem.LayoutFinder.GetLayoutItem(frameitem.UnderlyingObjectHeight);
                            //差し込み基準線がある場合
                            if (contractionItem != null && slctLayoutItemList.Contains(contractionItem))
                            {
                                prevTextValue.Add(frameitem, frameitem.RelativeValueHeight);
                            }
                        }
                        else if (item2 is LayoutItemLine)
                        {
                            LayoutItemLine lineitem = item2 as LayoutItemLine;
                            // A line's length binding is saved only for a vertical line at
                            // rotation 0 whose reference item is also selected.
                            LayoutItem contractionItem = lineitem.LayoutFinder.GetLayoutItem(lineitem.UnderlyingObjectLength);
                            //差し込み基準線がある場合
                            if (contractionItem != null
                                && lineitem.Rotation == RotationTypes.Rotation0
                                && lineitem.Direction == LineDirectionTypes.Vertical
                                && slctLayoutItemList.Contains(contractionItem))
                            {
                                prevTextValue.Add(lineitem, lineitem.RelativeValueLength);
                            }
                        }

                        MoveYDot(movedistY, item);
                    }

                    locatedItemList.Add(item);
                }
                //差し込みMOVE
                foreach (LayoutItem lymItem in prevTextValue.Keys)
                {
                    // This runs after every item has moved, so each height is recomputed against
                    // the reference item's new position, using the saved relative value.
                    if (lymItem is LayoutItemFrame)
                    {
                        LayoutItemFrame frameitem = lymItem as LayoutItemFrame;
                        frameitem.RelativeValueHeight = prevTextValue[lymItem];
                        frameitem.HeightDot = frameitem.RelativeHeightDot(frameitem.LayoutFinder.GetLayoutItem(frameitem.UnderlyingObjectHeight), frameitem.RelativeValueHeightDot);
                    }
                    else if (lymItem is LayoutItemLine)
                    {
                        LayoutItemLine lineitem = lymItem as LayoutItemLine;
                        lineitem.RelativeValueLength = prevTextValue[lymItem];
                        lineitem.HeightDot = lineitem.RelativeHeightDot(lineitem.LayoutFinder.GetLayoutItem(lineitem.UnderlyingObjectLength), lineitem.RelativeValueLengthDot);
                    }
                }
            }
            finally
            {
                undoTransaction.SelectedLocatedItems = locatedItemList;
                undoManager.CommitTransaction(undoTransaction);
            }

            this.OnSelectedItemChanged();

            return;
        }
        /// <summary>
        /// Y座標移動処理
        /// 対象の部品が可変テキストの場合
        /// 可変テキストの場合は、対象座標ではなく、基準線(可変文字があるもの)からの差込座標を計算させる。
        /// </summary>
        private void MoveYDot(int moveYDot, ILayoutLocatedItem locatedItem)
        {
            // contractionFlag means the item's reference item is also selected. groupFlag means at
            // least one child of a group has a reference item. Either one stops the plain move at
            // the end.
            bool contractionFlag = false;
            bool groupFlag = false;
            // 対象が可変テキストの場合は可変を優先
            LayoutItem containerItem = locatedItem as LayoutItem;
            LayoutGroup containerLayoutItemGroup = locatedItem as LayoutGroup;
            IList<LayoutItem> slctLayoutItemList = GetSelectedLayoutItems();

            if (containerItem != null)
            {
                if (containerItem.LayoutFinder.IsEnabledVariableLabel)
                {
                    // Applies only when the item has variable labels enabled and its
                    // UnderlyingObject names an existing item.
                    LayoutItem contractionRule = containerItem.LayoutFinder.GetLayoutItem(containerItem.UnderlyingObject);
                    if (contractionRule != null)
                    {   //差し込みルールが選択アイテムではない場合
                        if (!slctLayoutItemList.Contains(contractionRule))
                        {
                            // The relative value is the gap from the reference item's bottom edge
                            // to this item's top, converted to mm. It is computed from the
                            // position before the move below. Example: YDot 50, reference YDot 20
                            // and HeightDot 10 give a gap of 20 dots.
                            containerItem.RelativeValue =
                                containerItem.ConvertMeasureTypeFromDot((containerItem.YDot - contractionRule.YDot - contractionRule.HeightDot), MeasureTypes.Mm);
                        }
                        else
                        {
                            // The item is not moved here, because its reference item is part of
                            // the selection.
                            contractionFlag = true;
                        }
                    }
                }
            }
            // グループの場合は対象グループの子オブジェクトを参照
            else if (containerLayoutItemGroup != null)
            {
                // Items collects the children to move one by one: those without variable labels,
                // those without a reference item, and those whose reference item is not selected.
                // Children whose reference item is selected are left out.
                List<LayoutItem> Items = new List<LayoutItem>();
                foreach (LayoutItem item in containerLayoutItemGroup.AllLayoutItems)
                {
                    if (item.LayoutFinder.IsEnabledVariableLabel)
                    {
                        LayoutItem contractionRule = item.LayoutFinder.GetLayoutItem(item.UnderlyingObject);
                        if (contractionRule != null)
                        {   //差し込みルールが選択アイテムではない場合
                            if (!slctLayoutItemList.Contains(contractionRule))
                            {
                                Items.Add(item);
                                groupFlag = true;
                            }
                            else
                            {
                                groupFlag = true;
                            }
                        }
                        else
                        {
                            Items.Add(item);
                        }
                    }
                    else
                    {
                        Items.Add(item);
                    }
                }
                // If any child has a reference item, the listed children are moved individually
                // and the group itself is not moved. If none has one, the group moves as a whole
                // below.
                if (groupFlag)
                {
                    foreach (LayoutItem Item in Items)
                    {
                        Item.YDot += moveYDot;
                    }
                }
            }
            // 対象が可変テキストじゃない場合は、対象部品を座標移動
            if (!contractionFlag && !groupFlag)
            {
                // Reached by a plain item, by an item without a reference item, and by a group
                // whose children have no reference items.
                locatedItem.YDot += moveYDot;
            }

            return;
        }
        #region 左
        public void LocateLeft()
        {
            // Maps "left" as seen on the rotated sheet to an edge in layout coordinates: at 90
            // degrees it is the top, at 180 the right and at 270 the bottom.
            switch (SheetRotation)
            {
                case SheetRotationTypes.Rotation0:
                    this.LocateLeftInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation90:
                    this.LocateTopInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation180:
                    this.LocateRightInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation270:
                    this.LocateBottomInLayoutCoordinate();
                    break;
            }

            return;
        }

        public void LocateLeftInLayoutCoordinate()
        {
            // Aligning needs at least two selected items; with fewer the method returns without a
            // transaction.
            if (mListTracker.Count < 2)
            {
                return;
            }

            // The target is the smallest left edge among the rotated rectangles, found before the
            // transaction is opened.
            int locate = int.MaxValue;
            foreach (Tracker tracker in mListTracker)
            {
                ILayoutLocatedItem item = tracker.LocatedItem;
                Rectangle r = item.GetRotatedRectangle(item.Rectangle);
                locate = Math.Min(locate, r.Left);
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            List<ILayoutLocatedItem> locatedItemList = new List<ILayoutLocatedItem>();

            try
            {
                foreach (Tracker tracker in mListTracker)
                {
                    ILayoutLocatedItem item = tracker.LocatedItem;
                    RotationTypes rotationType;
                    // Anything that is not a LayoutItem, such as a group, is treated as unrotated.
                    LayoutItem layoutItem = item as LayoutItem;
                    if (layoutItem == null)
                    {
                        rotationType = RotationTypes.Rotation0;
                    }
                    else
                    {
                        rotationType = layoutItem.Rotation;
                    }
                    // At 0 and 90 degrees XDot is set to the target. At 180 the width is added,
                    // and at 270 the height is added. Example: a 180-degree item of width 30 with
                    // target 10 gets XDot 40.
                    switch (rotationType)
                    {
                        case RotationTypes.Rotation0:
                            {
                                item.XDot = locate;
                                break;
                            }
                        case RotationTypes.Rotation90:
                            {
                                item.XDot = locate;
                                break;
                            }
                        case RotationTypes.Rotation180:
                            {
                                item.XDot = locate + item.WidthDot;
                                break;
                            }
                        case RotationTypes.Rotation270:
                            {
                                item.XDot = locate + item.HeightDot;
                                break;
                            }
                    }

                    // Every selected item is recorded for undo, including those already at the
                    // target.
                    locatedItemList.Add(item);
                }
            }
            finally
            {
                undoTransaction.SelectedLocatedItems = locatedItemList;
                undoManager.CommitTransaction(undoTransaction);
            }

            this.OnSelectedItemChanged();

            return;
        }
        #endregion

        #region 右
        public void LocateRight()
        {
            // Mirrors LocateLeft: "right" on the rotated sheet maps to the bottom at 90 degrees,
            // the left at 180 and the top at 270.
            switch (SheetRotation)
            {
                case SheetRotationTypes.Rotation0:
                    this.LocateRightInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation90:
                    this.LocateBottomInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation180:
                    this.LocateLeftInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation270:
                    this.LocateTopInLayoutCoordinate();
                    break;
            }

            return;
        }
        #endregion
    }
}
