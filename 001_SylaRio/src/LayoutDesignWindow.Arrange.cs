/*
 * Aligns and evenly spaces the selected layout items, with each change inside one undo
 * transaction. The public methods without the InLayoutCoordinate suffix read SheetRotation and
 * hand off to the layout-coordinate method that matches the direction seen on screen, so a turned
 * sheet swaps horizontal with vertical or mirrors the sides. Each layout-coordinate method first
 * measures the drawn rectangles of the items in mListTracker and finds a shared edge, centre or
 * spacing. It then opens a transaction and writes XDot or YDot for each item according to that
 * item's own rotation. It commits in a finally block with the moved items as the recorded
 * selection, and last calls OnSelectedItemChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Undo;

namespace SylaRio
{
    /// <summary>
    /// Layout編集用ウィンドウのクラス
    /// </summary>
    public partial class LayoutDesignWindow
    {
        /// <summary>
        /// 選択オブジェクトを右に整列
        /// </summary>
        public void LocateRightInLayoutCoordinate()
        {
            // Aligning needs at least two items; with zero or one selected nothing moves and no
            // transaction is opened.
            if (mListTracker.Count < 2) return;

            // Seeding with the lowest int lets the first rectangle's Right always replace it, so
            // the loop ends with the furthest drawn right edge in the selection.
            int right = Int32.MinValue;

            foreach (Tracker tracker in mListTracker)
            {
                ILayoutLocatedItem item = tracker.LocatedItem;
                // GetRotatedRectangle gives the rectangle as drawn after the item's rotation, so
                // edges of items turned different ways are compared in the same layout
                // coordinates.
                Rectangle rect = item.GetRotatedRectangle(item.Rectangle);
                right = Math.Max(right, rect.Right);
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            // Every move below goes into this one transaction, so a single undo returns all the
            // items together.
            LayoutUndoTransaction transation = undoManager.StartTransaction();
            // Collects the moved items, which are stored on the transaction as its selection when
            // it is committed.
            List<ILayoutLocatedItem> list = new List<ILayoutLocatedItem>();
            try
            {
                foreach (Tracker tracker in mListTracker)
                {
                    ILayoutLocatedItem item = tracker.LocatedItem;
                    LayoutItem layoutItem = item as LayoutItem;
                    // Items that are not a LayoutItem carry no rotation and are handled as Rotation0,
                    // the unrotated case.
                    RotationTypes rotation = (layoutItem == null) ? RotationTypes.Rotation0 : layoutItem.Rotation;
                    // XDot is the item's anchor, which moves with the rotation; each case turns
                    // the shared right edge back into an anchor. For Rotation0, width 30 and right 100
                    // give XDot 70.
                    switch (rotation)
                    {
                        case RotationTypes.Rotation0:
                            item.XDot = right - item.WidthDot;
                            break;
                        case RotationTypes.Rotation90:
                            // Rotation90 swaps width and height on the sheet, so the drawn width here is
                            // HeightDot.
                            item.XDot = right - item.HeightDot;
                            break;
                        case RotationTypes.Rotation180:
                        case RotationTypes.Rotation270:
                            // For Rotation180 and Rotation270 the anchor already sits on the drawn right edge,
                            // so it takes the edge value unchanged.
                            item.XDot = right;
                            break;
                    }
                    list.Add(item);
                }
            }
            finally
            {
                // The finally block runs even if a setter throws part way through, so the
                // transaction is still committed, holding the items moved up to that point.
                transation.SelectedLocatedItems = list;
                undoManager.CommitTransaction(transation);
            }

            // Raised only after the commit, so handlers see the final positions.
            OnSelectedItemChanged();
        }

        /// <summary>
        /// 選択オブジェクトを中央に整列（シートの表示向きに合わせて整列）
        /// </summary>
        public void LocateCenter()
        {
            // On a sheet shown at 90 or 270 degrees the screen's horizontal runs along the
            // layout's vertical axis, so centring left to right on screen is a middle alignment in
            // layout coordinates; at 0 or 180 the axes match.
            switch (SheetRotation)
            {
                case SheetRotationTypes.Rotation0:
                case SheetRotationTypes.Rotation180:
                    LocateCenterInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation90:
                case SheetRotationTypes.Rotation270:
                    LocateMiddleInLayoutCoordinate();
                    break;
            }
        }

        /// <summary>
        /// 選択オブジェクトを中央に整列
        /// </summary>
        public void LocateCenterInLayoutCoordinate()
        {
            // Same two-item minimum as the other alignments; fewer items leave the layout
            // untouched.
            if (mListTracker.Count < 2) return;

            // The MaxValue and MinValue seeds let the first rectangle set both bounds, and the
            // loop widens them to span every drawn rectangle.
            int left = Int32.MaxValue;
            int right = Int32.MinValue;

            foreach (Tracker tracker in mListTracker)
            {
                ILayoutLocatedItem item = tracker.LocatedItem;
                Rectangle rect = item.GetRotatedRectangle(item.Rectangle);
                left = Math.Min(left, rect.Left);
                right = Math.Max(right, rect.Right);
            }

            // Integer division truncates: left 10 and right 101 give centerX 55, and an item of
            // width 31 at Rotation0 then gets XDot 55 - 15 = 40.
            int centerX = (left + right) / 2;

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction transation = undoManager.StartTransaction();
            List<ILayoutLocatedItem> list = new List<ILayoutLocatedItem>();
            try
            {
                foreach (Tracker tracker in mListTracker)
                {
                    ILayoutLocatedItem item = tracker.LocatedItem;
                    LayoutItem layoutItem = item as LayoutItem;
                    RotationTypes rotation = (layoutItem == null) ? RotationTypes.Rotation0 : layoutItem.Rotation;
                    switch (rotation)
                    {
                        case RotationTypes.Rotation0:
                            item.XDot = centerX - item.WidthDot / 2;
                            break;
                        case RotationTypes.Rotation90:
                            // Rotation90 keeps its anchor on the drawn left edge but swaps the
                            // sides, so half of HeightDot, the drawn width, is taken away.
                            item.XDot = centerX - item.HeightDot / 2;
                            break;
                        case RotationTypes.Rotation180:
                            // For Rotation180 the anchor is on the drawn right edge, so half the width
                            // is added rather than taken away.
                            item.XDot = centerX + item.WidthDot / 2;
                            break;
                        case RotationTypes.Rotation270:
                            // Rotation270 has its anchor on the drawn right edge like Rotation180,
                            // but its drawn width is HeightDot, so half of that is added.
                            item.XDot = centerX + item.HeightDot / 2;
                            break;
                    }
                    list.Add(item);
                }
            }
            finally
            {
                transation.SelectedLocatedItems = list;
                undoManager.CommitTransaction(transation);
            }

            OnSelectedItemChanged();
        }

        /// <summary>
        /// 選択オブジェクトを水平方向に等距離に整列（シートの表示向きに合わせて整列）
        /// </summary>
        public void LocateHEven()
        {
            // As with LocateCenter, spacing along the screen's horizontal on a sheet turned 90 or
            // 270 degrees means spacing along the layout's vertical axis.
            switch (SheetRotation)
            {
                case SheetRotationTypes.Rotation0:
                case SheetRotationTypes.Rotation180:
                    LocateHEvenInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation90:
                case SheetRotationTypes.Rotation270:
                    LocateVEvenInLayoutCoordinate();
                    break;
            }
        }

        /// <summary>
        /// 選択オブジェクトを水平方向に等距離に整列
        /// </summary>
        public void LocateHEvenInLayoutCoordinate()
        {
            // Even spacing needs three items: the two outermost stay where they are and only the
            // items between them move.
            if (mListTracker.Count < 3) return;

            // mListTrackerを座標順にソート
            List<ILayoutLocatedItem> sortedList = new List<ILayoutLocatedItem>();
            // Builds sortedList by insertion sort on the horizontal centre of each drawn
            // rectangle, so neighbours in the list are neighbours left to right.
            foreach (Tracker tracker in mListTracker)
            {
                ILayoutLocatedItem item = tracker.LocatedItem;
                Rectangle rect = item.GetRotatedRectangle(item.Rectangle);
                // The centre uses integer halving, so a rectangle at X 10 with width 5 has centre
                // 12.
                int center = rect.X + rect.Width / 2;
                int i = 0;
                bool inserted = false;
                // 座標順にするために、配置先を探す
                while (i < sortedList.Count && !inserted)
                {
                    ILayoutLocatedItem sortedItem = sortedList[i];
                    Rectangle sortedRect = sortedItem.GetRotatedRectangle(sortedItem.Rectangle);
                    // The strict less-than places a new item after any already-sorted item with
                    // the same centre, so equal centres keep their selection order.
                    if (center < sortedRect.X + sortedRect.Width / 2)
                    {
                        // 配置先が見つかったら、そこに挿入（図形の中心座標が小さい順に並ぶ）
                        inserted = true;
                    }
                    else
                    {
                        ++i;
                    }
                }
                if (inserted)
                {
                    sortedList.Insert(i, item);
                }
                else
                {
                    sortedList.Add(item);
                }
            }

            // すき間の合計長さを求める
            int dotsOfSpace = 0;
            // Sums the gaps between neighbours in sorted order; overlapping neighbours give a
            // negative gap that lowers the total. Rectangles spanning 0 to 10, 15 to 25 and 40 to
            // 50 give 5 + 15 = 20.
            for (int i = 0; i < sortedList.Count - 1; i++)
            {
                ILayoutLocatedItem item0 = sortedList[i];
                Rectangle rect0 = item0.GetRotatedRectangle(item0.Rectangle);
                ILayoutLocatedItem item1 = sortedList[i + 1];
                Rectangle rect1 = item1.GetRotatedRectangle(item1.Rectangle);
                dotsOfSpace += rect1.Left - rect0.Right;
            }

            // 0番目と最後の図形以外の図形を等間隔で配置
            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction transation = undoManager.StartTransaction();
            List<ILayoutLocatedItem> list = new List<ILayoutLocatedItem>();
            try
            {
                // Index 0 and the last index are skipped, so the outer items keep their positions
                // and only the ones between them are placed.
                for (int i = 1; i < sortedList.Count - 1; i++)
                {
                    ILayoutLocatedItem item0 = sortedList[i - 1];
                    // The left neighbour's rectangle is read on every pass, after the previous
                    // pass has moved it, so each item is placed from its neighbour's new right
                    // edge.
                    Rectangle rect0 = item0.GetRotatedRectangle(item0.Rectangle);
                    // There are n - i gaps still to fill, and dividing the remaining space by that
                    // count lets the remainder of the integer division fall to later gaps: four
                    // items with 10 dots of space give 3, then 7 / 2 = 3, leaving 4 for the last
                    // gap before the fixed end item.
                    int spaceWidth = dotsOfSpace / (sortedList.Count - i);  //現在i番目の図形の左のすき間
                    int left = rect0.Right + spaceWidth;
                    ILayoutLocatedItem item = sortedList[i];
                    LayoutItem layoutItem = item as LayoutItem;
                    RotationTypes rotation = (layoutItem == null) ? RotationTypes.Rotation0 : layoutItem.Rotation;
                    switch (rotation)
                    {
                        case RotationTypes.Rotation0:
                        case RotationTypes.Rotation90:
                            // For Rotation0 and Rotation90 XDot is the drawn left edge, so the
                            // target left edge is used as it is.
                            item.XDot = left;
                            break;
                        case RotationTypes.Rotation180:
                            // For Rotation180 the anchor is the drawn right edge, so the item's width is
                            // added to the target left edge.
                            item.XDot = left + item.WidthDot;
                            break;
                        case RotationTypes.Rotation270:
                            // Rotation270 also has its anchor on the drawn right edge, but its
                            // drawn width is HeightDot.
                            item.XDot = left + item.HeightDot;
                            break;
                    }
                    // Taking off the gap just used keeps dotsOfSpace equal to the space still
                    // shared among the gaps not yet placed.
                    dotsOfSpace -= spaceWidth;
                    // Only the items between the ends are added, so the fixed outer items are not
                    // part of the transaction's recorded selection.
                    list.Add(item);
                }
            }
            finally
            {
                transation.SelectedLocatedItems = list;
                undoManager.CommitTransaction(transation);
            }

            OnSelectedItemChanged();
        }

        /// <summary>
        /// 選択オブジェクトを上に整列
        /// </summary>
        public void LocateTop()
        {
            // The screen's top maps to a different layout side for each sheet rotation: layout
            // right at 90 degrees, layout bottom at 180 and layout left at 270.
            switch (SheetRotation)
            {
                case SheetRotationTypes.Rotation0:
                    LocateTopInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation90:
                    LocateRightInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation180:
                    LocateBottomInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation270:
                    LocateLeftInLayoutCoordinate();
                    break;
            }
        }

        /// <summary>
        /// 選択オブジェクトを上に整列
        /// </summary>
        public void LocateTopInLayoutCoordinate()
        {
            if (mListTracker.Count < 2) return;

            // Seeding with the largest int lets the first rectangle's Top replace it, so the loop
            // ends with the highest drawn top edge.
            int top = Int32.MaxValue;

            foreach (Tracker tracker in mListTracker)
            {
                ILayoutLocatedItem item = tracker.LocatedItem;
                Rectangle rect = item.GetRotatedRectangle(item.Rectangle);
                top = Math.Min(top, rect.Top);
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction transation = undoManager.StartTransaction();
            List<ILayoutLocatedItem> list = new List<ILayoutLocatedItem>();
            try
            {
                foreach (Tracker tracker in mListTracker)
                {
                    ILayoutLocatedItem item = tracker.LocatedItem;
                    LayoutItem layoutItem = item as LayoutItem;
                    RotationTypes rotation = (layoutItem == null) ? RotationTypes.Rotation0 : layoutItem.Rotation;
                    switch (rotation)
                    {
                        case RotationTypes.Rotation0:
                        case RotationTypes.Rotation270:
                            // For Rotation0 and Rotation270 the anchor is the drawn top edge, so
                            // YDot takes the shared top unchanged.
                            item.YDot = top;
                            break;
                        case RotationTypes.Rotation90:
                            // For Rotation90 the anchor is on the drawn bottom edge, so the drawn height,
                            // WidthDot, is added to the top.
                            item.YDot = top + item.WidthDot;
                            break;
                        case RotationTypes.Rotation180:
                            // Rotation180 has its anchor on the drawn bottom and keeps HeightDot
                            // as its drawn height, so the full height is added.
                            item.YDot = top + item.HeightDot;
                            break;
                    }
                    list.Add(item);
                }
            }
            finally
            {
                transation.SelectedLocatedItems = list;
                undoManager.CommitTransaction(transation);
            }

            OnSelectedItemChanged();
        }

        /// <summary>
        /// 選択オブジェクトを下に整列
        /// </summary>
        public void LocateBottom()
        {
            // The mapping mirrors LocateTop: the screen's bottom is layout left at 90 degrees,
            // layout top at 180 and layout right at 270.
            switch (SheetRotation)
            {
                case SheetRotationTypes.Rotation0:
                    LocateBottomInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation90:
                    LocateLeftInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation180:
                    LocateTopInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation270:
                    LocateRightInLayoutCoordinate();
                    break;
            }
        }

        /// <summary>
        /// 選択オブジェクトを下に整列
        /// </summary>
        public void LocateBottomInLayoutCoordinate()
        {
            if (mListTracker.Count < 2) return;

            // Seeding with the lowest int lets the first rectangle's Bottom replace it, so the
            // loop ends with the lowest drawn bottom edge.
            int bottom = Int32.MinValue;

            foreach (Tracker tracker in mListTracker)
            {
                ILayoutLocatedItem item = tracker.LocatedItem;
                Rectangle rect = item.GetRotatedRectangle(item.Rectangle);
                bottom = Math.Max(bottom, rect.Bottom);
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction transation = undoManager.StartTransaction();
            List<ILayoutLocatedItem> list = new List<ILayoutLocatedItem>();
            try
            {
                foreach (Tracker tracker in mListTracker)
                {
                    ILayoutLocatedItem item = tracker.LocatedItem;
                    LayoutItem layoutItem = item as LayoutItem;
                    RotationTypes rotation = (layoutItem == null) ? RotationTypes.Rotation0 : layoutItem.Rotation;
                    switch (rotation)
                    {
                        case RotationTypes.Rotation0:
                            // Only Rotation0 needs its drawn height taken away; Rotation90 and Rotation180 already
                            // have their anchor on the bottom edge.
                            item.YDot = bottom - item.HeightDot;
                            break;
                        case RotationTypes.Rotation90:
                        case RotationTypes.Rotation180:
                            item.YDot = bottom;
                            break;
                        case RotationTypes.Rotation270:
                            // Rotation270 has its anchor on the drawn top, and its drawn height is
                            // WidthDot: bottom 100 and width 30 give YDot 70.
                            item.YDot = bottom - item.WidthDot;
                            break;
                    }
                    list.Add(item);
                }
            }
            finally
            {
                transation.SelectedLocatedItems = list;
                undoManager.CommitTransaction(transation);
            }

            OnSelectedItemChanged();
        }

        /// <summary>
        /// 選択オブジェクトを上下に整列
        /// </summary>
        public void LocateMiddle()
        {
            // On a sheet turned 90 or 270 degrees, centring top to bottom on screen runs along the
            // layout's horizontal axis, so LocateCenterInLayoutCoordinate is used.
            switch (SheetRotation)
            {
                case SheetRotationTypes.Rotation0:
                case SheetRotationTypes.Rotation180:
                    LocateMiddleInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation90:
                case SheetRotationTypes.Rotation270:
                    LocateCenterInLayoutCoordinate();
                    break;
            }
        }

        /// <summary>
        /// 選択オブジェクトを上下に整列
        /// </summary>
        public void LocateMiddleInLayoutCoordinate()
        {
            // Same two-item minimum as the other alignments.
            if (mListTracker.Count < 2) return;

            int top = Int32.MaxValue;
            int bottom = Int32.MinValue;

            foreach (Tracker tracker in mListTracker)
            {
                ILayoutLocatedItem item = tracker.LocatedItem;
                Rectangle rect = item.GetRotatedRectangle(item.Rectangle);
                top = Math.Min(top, rect.Top);
                bottom = Math.Max(bottom, rect.Bottom);
            }

            // Integer midpoint of the selection's vertical span: top 0 and bottom 100 give 50, so
            // a Rotation0 item of height 20 gets YDot 40, and a Rotation180 item of the same
            // height gets 60.
            int middle = (top + bottom) / 2;

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction transation = undoManager.StartTransaction();
            List<ILayoutLocatedItem> list = new List<ILayoutLocatedItem>();
            try
            {
                foreach (Tracker tracker in mListTracker)
                {
                    ILayoutLocatedItem item = tracker.LocatedItem;
                    LayoutItem layoutItem = item as LayoutItem;
                    RotationTypes rotation = (layoutItem == null) ? RotationTypes.Rotation0 : layoutItem.Rotation;
                    switch (rotation)
                    {
                        case RotationTypes.Rotation0:
                            item.YDot = middle - item.HeightDot / 2;
                            break;
                        case RotationTypes.Rotation90:
                            // The anchor sits on the drawn bottom for Rotation90 and Rotation180, so half the
                            // drawn height is added; for Rotation0 and Rotation270 it sits on the top and half
                            // is taken away.
                            item.YDot = middle + item.WidthDot / 2;
                            break;
                        case RotationTypes.Rotation180:
                            item.YDot = middle + item.HeightDot / 2;
                            break;
                        case RotationTypes.Rotation270:
                            item.YDot = middle - item.WidthDot / 2;
                            break;
                    }
                    list.Add(item);
                }
            }
            finally
            {
                transation.SelectedLocatedItems = list;
                undoManager.CommitTransaction(transation);
            }

            OnSelectedItemChanged();
        }

        /// <summary>
        /// 選択オブジェクトを垂直方向に等距離に整列（シートの表示向きに合わせて整列）
        /// </summary>
        public void LocateVEven()
        {
            // Spacing top to bottom on a sheet turned 90 or 270 degrees runs along the layout's
            // horizontal axis, so the horizontal spacing method is used.
            switch (SheetRotation)
            {
                case SheetRotationTypes.Rotation0:
                case SheetRotationTypes.Rotation180:
                    LocateVEvenInLayoutCoordinate();
                    break;
                case SheetRotationTypes.Rotation90:
                case SheetRotationTypes.Rotation270:
                    LocateHEvenInLayoutCoordinate();
                    break;
            }
        }

        /// <summary>
        /// 選択オブジェクトを垂直方向に等距離に整列
        /// </summary>
        public void LocateVEvenInLayoutCoordinate()
        {
            // As in the horizontal case, three items are the minimum because the two outermost
            // never move.
            if (mListTracker.Count < 3) return;

            // mListTrackerを座標順にソート
            List<ILayoutLocatedItem> sortedList = new List<ILayoutLocatedItem>();
            // The same insertion sort as in LocateHEvenInLayoutCoordinate, keyed on the vertical
            // centre, so ties keep their selection order.
            foreach (Tracker tracker in mListTracker)
            {
                ILayoutLocatedItem item = tracker.LocatedItem;
                Rectangle rect = item.GetRotatedRectangle(item.Rectangle);
                int center = rect.Y + rect.Height / 2;
                int i = 0;
                bool inserted = false;
                // 座標順にするために、配置先を探す
                while (i < sortedList.Count && !inserted)
                {
                    ILayoutLocatedItem sotrtedItem = sortedList[i];
                    Rectangle sortedRect = sotrtedItem.GetRotatedRectangle(sotrtedItem.Rectangle);
                    if (center < sortedRect.Y + sortedRect.Height / 2)
                    {
                        // 配置先が見つかったら、そこに挿入（図形の中心座標が小さい順に並ぶ）
                        inserted = true;
                    }
                    else
                    {
                        ++i;
                    }
                }
                if (inserted)
                {
                    sortedList.Insert(i, item);
                }
                else
                {
                    sortedList.Add(item);
                }
            }

            // すき間の合計長さを求める
            int dotsOfSpace = 0;
            for (int i = 0; i < sortedList.Count - 1; i++)
            {
                ILayoutLocatedItem item0 = sortedList[i];
                Rectangle rect0 = item0.GetRotatedRectangle(item0.Rectangle);
                ILayoutLocatedItem item1 = sortedList[i + 1];
                Rectangle rect1 = item1.GetRotatedRectangle(item1.Rectangle);
                // Adds the gap from each item's drawn bottom to the next item's drawn top;
                // overlaps count as negative.
                dotsOfSpace += rect1.Top - rect0.Bottom;
            }

            // 0番目と最後の図形以外の図形を等間隔で配置
            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction transation = undoManager.StartTransaction();
            List<ILayoutLocatedItem> list = new List<ILayoutLocatedItem>();
            try
            {
                for (int i = 1; i < sortedList.Count - 1; i++)
                {
                    ILayoutLocatedItem item0 = sortedList[i - 1];
                    Rectangle rect0 = item0.GetRotatedRectangle(item0.Rectangle);
                    // Worked case: three items with 9 dots of space leave 2 gaps, so the middle
                    // item gets 9 / 2 = 4 above it and the remaining 5 falls below it.
                    int spaceWidth = dotsOfSpace / (sortedList.Count - i);  //現在i番目の図形の上のすき間
                    // The upper neighbour's rectangle is read after that neighbour was moved in
                    // the previous pass, so the new top builds on its updated bottom.
                    int top = rect0.Bottom + spaceWidth;
                    ILayoutLocatedItem item = sortedList[i];
                    LayoutItem layoutItem = item as LayoutItem;
                    RotationTypes rotation = (layoutItem == null) ? RotationTypes.Rotation0 : layoutItem.Rotation;
                    switch (rotation)
                    {
                        case RotationTypes.Rotation0:
                        case RotationTypes.Rotation270:
                            // For Rotation0 and Rotation270 the anchor is the drawn top edge, so
                            // the target top is used as it is.
                            item.YDot = top;
                            break;
                        case RotationTypes.Rotation90:
                            // Rotation90 has its anchor on the drawn bottom, and its drawn height
                            // is WidthDot, so that is added to the target top.
                            item.YDot = top + item.WidthDot;
                            break;
                        case RotationTypes.Rotation180:
                            item.YDot = top + item.HeightDot;
                            break;
                    }
                    // Keeps dotsOfSpace equal to the space still left for the gaps not yet placed.
                    dotsOfSpace -= spaceWidth;
                    list.Add(item);
                }
            }
            finally
            {
                transation.SelectedLocatedItems = list;
                undoManager.CommitTransaction(transation);
            }

            // Raised after the commit, as in the other alignment methods.
            OnSelectedItemChanged();
        }

    }

}
