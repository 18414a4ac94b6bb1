/*
 * Models a group of printed layout items as a tree. Direct members are stored by name in a
 * file-backed group record, and nested groups are held as child objects. Members are resolved by
 * name through a shared finder, so position, size, label flags and print count are computed from
 * the members rather than stored. Moves, rotations, renames and removals run inside undo
 * transactions from the finder's undo manager, and fall back to direct command execution when no
 * transaction can be started. Before saving, the nested group records are rebuilt from the child
 * list, and the root record is placed into one of two lists of the layout file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using System.Drawing;
using System.ComponentModel;

namespace DalleTro.Elements
{
    /// <summary>
    /// レイアウトのグループを扱うクラスです。
    /// </summary>
    [Serializable]
    public class LayoutGroup : MarshalByRefObject, ILayoutLocatedItem, ICloneable
    {
        /// <summary>
        /// レイアウト上の印刷物の情報へ接続するクラスです。
        /// </summary>
        [NonSerialized]
        private DalleTro.Finder.LayoutItemFinder mLayoutFinder;

        /// <summary>
        /// ファイル上のレイアウトのグループを扱うクラスです。
        /// </summary>
        private DalleTro.Files.LayoutFileGroup mLayoutFileGroup = null;

        /// <summary>
        /// 配下のグループのコレクションを取得します。
        /// </summary>
        private List<LayoutGroup> mSubGroups = null;

        /// <summary>
        /// 変更が行われたかを示す値です。
        /// </summary>
        [NonSerialized]
        protected bool mIsChanged = false;

        /// <summary>
        /// 指定されたアイテムのリストからレイアウトのグループを初期化します。
        /// </summary>
        /// <param name="items">アイテムのリスト</param>
        /// <param name="layoutFinder">印刷物に接続するクラス</param>
        public LayoutGroup(IEnumerable<ILayoutLocatedItem> items, DalleTro.Finder.LayoutItemFinder layoutFinder)
        {
            // The finder field is not serialized, so a deserialized group has none until the
            // LayoutFinder property assigns one. That property also pushes the finder down to
            // every subgroup.
            this.mLayoutFinder = layoutFinder;
            // A fresh file record is created here. Its Groups array stays unset until
            // SetLayoutFileGroup fills it from the child list at save time.
            this.mLayoutFileGroup = new Files.LayoutFileGroup();
            this.mSubGroups = new List<LayoutGroup>();
            List<LayoutItem> layoutItems = new List<LayoutItem>();
            // Each member is sorted by runtime type: items are kept only by name, groups are kept
            // as objects, and any other ILayoutLocatedItem type is dropped. Example: passing item
            // A, group G and item B gives ItemNames {A, B} and one subgroup G.
            foreach (ILayoutLocatedItem item in items)
            {
                if (item is LayoutItem)
                {
                    layoutItems.Add((LayoutItem)item);
                }
                else if (item is LayoutGroup)
                {
                    this.mSubGroups.Add((LayoutGroup)item);
                }
            }

            // Names are copied in the order the items appeared in the input, so the stored order
            // follows the caller's sequence.
            int itemCount = layoutItems.Count;
            this.mLayoutFileGroup.ItemNames = new string[itemCount];
            for (int i = 0; i < itemCount; i++)
            {
                this.mLayoutFileGroup.ItemNames[i] = layoutItems[i].Name;
            }
        }

        /// <summary>
        /// レイアウトのグループを XML ファイルの項目から初期化します。
        /// </summary>
        /// <param name="fileGroup">XML ファイルの項目</param>
        /// <param name="layoutFinder">印刷物に接続するクラス</param>
        public LayoutGroup(Files.LayoutFileGroup fileGroup, DalleTro.Finder.LayoutItemFinder layoutFinder)
        {
            // The given record is stored as the group's own record, so edits made through this
            // group change that same record object.
            this.mLayoutFinder = layoutFinder;
            this.mLayoutFileGroup = fileGroup;
            this.mSubGroups = new List<LayoutGroup>();
            // Builds the child objects recursively from the record's nested Groups, and each child
            // shares the same finder. Groups must not be null here, because foreach over null
            // throws.
            foreach (Files.LayoutFileGroup group in fileGroup.Groups)
            {
                LayoutGroup subGroup = new LayoutGroup(group, layoutFinder);
                this.mSubGroups.Add(subGroup);
            }
        }

        public object Clone()
        {
            // MemberwiseClone(false) copies every field without creating a new remoting identity,
            // so the finder reference and the change flag carry over as they are. The two
            // reference fields below are then replaced.
            LayoutGroup clone = (LayoutGroup)this.MemberwiseClone(false);
            if (this.mLayoutFileGroup != null)
            {
                // Gives the clone its own record object, as produced by that record's Clone,
                // instead of sharing this group's record.
                clone.mLayoutFileGroup = (Files.LayoutFileGroup)this.mLayoutFileGroup.Clone();
            }
            if (this.mSubGroups != null)
            {
                // Subgroups are cloned recursively into a new list. Adding or removing children on
                // the clone therefore does not alter this group's list.
                clone.mSubGroups = new List<LayoutGroup>();
                foreach (LayoutGroup subGroup in this.mSubGroups)
                {
                    LayoutGroup cloneSubGroup = (LayoutGroup)subGroup.Clone();
                    clone.mSubGroups.Add(cloneSubGroup);
                }
            }
            return clone;
        }

        /// <summary>
        /// レイアウトのグループの印刷物を管理するクラスです。
        /// </summary>
        [Browsable(false)]
        public DalleTro.Finder.LayoutItemFinder LayoutFinder
        {
            get { return this.mLayoutFinder; }
            set
            {
                // Assigning recursively keeps the whole subtree pointed at one finder. Without
                // this, subgroups would keep resolving names against their previous finder or
                // against none.
                this.mLayoutFinder = value;
                foreach (LayoutGroup group in this.mSubGroups)
                {
                    group.LayoutFinder = value;
                }
            }
        }

        /// <summary>
        /// グループの設定枚数を取得、または設定します。
        /// </summary>
        [Browsable(false)]
        public int SetPrintCount
        {
            get
            {
                // Returns the print count of the first direct item that resolves, otherwise the
                // first subgroup's count, otherwise 1. No other members are compared. Example:
                // items with counts 3 and 5 give 3, and a group whose names resolve to nothing and
                // that has no subgroups gives 1.
                int printCount = 1;
                foreach (DalleTro.Elements.LayoutItem item in this.LayoutItems)
                {
                    printCount = item.SetPrintCount;
                    return printCount;
                }
                foreach (DalleTro.Elements.LayoutGroup group in mSubGroups)
                {
                    printCount = group.SetPrintCount;
                    return printCount;
                }
                return printCount;
            }
            set
            {
                // Writes straight into each direct item's file record and recursively into each
                // subgroup, outside any undo transaction.
                foreach (DalleTro.Elements.LayoutItem item in this.LayoutItems)
                {
                    item.FileItem.SetPrintCount = value;
                }
                foreach (DalleTro.Elements.LayoutGroup group in mSubGroups)
                {
                    group.SetPrintCount = value;
                }
            }
        }

        /// <summary>
        /// レイアウトのグループが先頭ラベルかどうかを取得、または設定します。
        /// </summary>
        [Browsable(false)]
        public bool HeadLabelItem
        {
            get
            {
                // Returns true as soon as one direct item or one subgroup reports a head label,
                // checking items before subgroups. An empty group gives false.
                bool result = false;
                foreach (DalleTro.Elements.LayoutItem item in this.LayoutItems)
                {
                    result |= item.HeadLabelItem;
                    if (result)
                    {
                        return result;
                    }
                }
                foreach (DalleTro.Elements.LayoutGroup group in mSubGroups)
                {
                    result |= group.HeadLabelItem;
                    if (result)
                    {
                        return result;
                    }
                }
                return result;
            }
            set
            {
                // Sets the flag on every direct item's file record and recursively on all
                // subgroups, outside any undo transaction.
                foreach (DalleTro.Elements.LayoutItem item in this.LayoutItems)
                {
                    item.FileItem.HeadLabelItem = value;
                }
                foreach (DalleTro.Elements.LayoutGroup group in mSubGroups)
                {
                    group.HeadLabelItem = value;
                }
            }
        }

        /// <summary>
        /// レイアウトのグループが末尾ラベルかどうかを取得、または設定します。
        /// </summary>
        [Browsable(false)]
        public bool TailLabelItem
        {
            get
            {
                // Uses the same any-member rule as HeadLabelItem, applied to the tail flag.
                bool result = false;
                foreach (DalleTro.Elements.LayoutItem item in this.LayoutItems)
                {
                    result |= item.TailLabelItem;
                    if (result)
                    {
                        return result;
                    }
                }
                foreach (DalleTro.Elements.LayoutGroup group in mSubGroups)
                {
                    result |= group.TailLabelItem;
                    if (result)
                    {
                        return result;
                    }
                }
                return result;
            }
            set
            {
                // Uses the same propagation as HeadLabelItem's setter, applied to the tail flag.
                foreach (DalleTro.Elements.LayoutItem item in this.LayoutItems)
                {
                    item.FileItem.TailLabelItem = value;
                }
                foreach (DalleTro.Elements.LayoutGroup group in mSubGroups)
                {
                    group.TailLabelItem = value;
                }
            }
        }

        /// <summary>
        /// レイアウトのグループが設定枚数ラベルだけかどうかを取得します。
        /// </summary>
        [Browsable(false)]
        public bool IsSetPrintItem
        {
            // SetPrintCount reads only the first member, so this reflects that member's count. An
            // empty group yields 1 and therefore false.
            get { return this.SetPrintCount != 1; }
        }

        /// <summary>
        /// レイアウトのグループが先頭ラベルまたは末尾ラベルかどうかを取得します。
        /// </summary>
        [Browsable(false)]
        public bool IsHeadOrTailLabelItem
        {
            get
            {
                // HeadLabelItem is evaluated first and short-circuits, so TailLabelItem is
                // computed only when no member is a head label.
                return this.HeadLabelItem || this.TailLabelItem;
            }
        }

        /// <summary>
        /// レイアウトのグループの X 座標を取得、または設定します。
        /// </summary>
        [Browsable(false)]
        public int XDot
        {
            get
            {
                // The position is the left edge of the union rectangle of all members, recomputed
                // on every read.
                return this.Rectangle.X;
            }
            set
            {
                // The group moves by shifting all members through the Rectangle setter by the
                // difference. Example: Rectangle.X is 40 and value is 55, so every member moves 15
                // dots right and Y stays. Nothing happens when the value equals the current X, or
                // when no finder is set, because the Rectangle setter needs one.
                Rectangle myRectangle = this.Rectangle;
                int x = myRectangle.X;
                if (x != value)
                {
                    int xPoint = value - x;
                    Rectangle itemRectangle = myRectangle;
                    itemRectangle.Offset(xPoint, 0);
                    this.Rectangle = itemRectangle;
                }
            }
        }

        #region IRegionItem メンバ

        /// <summary>
        /// レイアウトのグループの表示エリアの X 座標の最小値を取得します。
        /// </summary>
        [Browsable(false)]
        public int XDotMin
        {
            get
            {
                // Finds the lowest X the group may take while every member stays at or above its
                // own minimum. Each member's minimum is shifted by its offset from the group's
                // left edge, and the largest result wins. Example: group X 100 and an item at X
                // 130 with XDotMin 50 give 50 - 30 = 20. With no members the result stays
                // int.MinValue.
                Rectangle groupRectangle = this.Rectangle;
                int minValue = int.MinValue;
                foreach (LayoutItem item in this.LayoutItems)
                {
                    int relativeXPoint = item.XDot - groupRectangle.X;
                    int temp = item.XDotMin - relativeXPoint;
                    minValue = Math.Max(minValue, temp);
                }
                foreach (LayoutGroup group in this.mSubGroups)
                {
                    int relativeXPoint = group.XDot - groupRectangle.X;
                    int temp = group.XDotMin - relativeXPoint;
                    minValue = Math.Max(minValue, temp);
                }
                return minValue;
            }
        }

        /// <summary>
        /// レイアウトのグループの表示エリアの X 座標の最大値を取得します。
        /// </summary>
        [Browsable(false)]
        public int XDotMax
        {
            get
            {
                // Mirrors XDotMin: each member's maximum is shifted by its offset from the group's
                // left edge, and the smallest result wins, so no member passes its own maximum.
                // Example: group X 100 and an item at X 130 with XDotMax 500 give 470. With no
                // members the result stays int.MaxValue.
                Rectangle groupRectangle = this.Rectangle;
                int maxValue = int.MaxValue;
                foreach (LayoutItem item in this.LayoutItems)
                {
                    int relativeXPoint = item.XDot - groupRectangle.X;
                    int temp = item.XDotMax - relativeXPoint;
                    maxValue = Math.Min(maxValue, temp);
                }
                foreach (LayoutGroup group in this.mSubGroups)
                {
                    int relativeXPoint = group.XDot - groupRectangle.X;
                    int temp = group.XDotMax - relativeXPoint;
                    maxValue = Math.Min(maxValue, temp);
                }
                return maxValue;
            }
        }

        /// <summary>
        /// レイアウトのグループの Y 座標を取得、または設定します。
        /// </summary>
        [Browsable(false)]
        public int YDot
        {
            get
            {
                // The position is the top edge of the union rectangle of all members.
                return this.Rectangle.Y;
            }
            set
            {
                // Uses the same relative move as the XDot setter, along Y only. Members are
                // shifted by the value minus the current top.
                Rectangle myRectangle = this.Rectangle;
                int y = myRectangle.Y;
                if (y != value)
                {
                    int yPoint = value - y;
                    Rectangle itemRectangle = myRectangle;
                    itemRectangle.Offset(0, yPoint);
                    this.Rectangle = itemRectangle;
                }
            }
        }

        /// <summary>
        /// レイアウトのグループの表示エリアの Y 座標の最小値を取得します。
        /// </summary>
        [Browsable(false)]
        public int YDotMin
        {
            get
            {
                // Applies the XDotMin rule to Y offsets, giving the tightest lower bound over all
                // members, or int.MinValue when there are none.
                Rectangle groupRectangle = this.Rectangle;
                int minValue = int.MinValue;
                foreach (LayoutItem item in this.LayoutItems)
                {
                    int relativeYPoint = item.YDot - groupRectangle.Y;
                    int temp = item.YDotMin - relativeYPoint;
                    minValue = Math.Max(minValue, temp);
                }
                foreach (LayoutGroup group in this.mSubGroups)
                {
                    int relativeYPoint = group.YDot - groupRectangle.Y;
                    int temp = group.YDotMin - relativeYPoint;
                    minValue = Math.Max(minValue, temp);
                }
                return minValue;
            }
        }

        /// <summary>
        /// レイアウトのグループの表示エリアの Y 座標の最大値を取得します。
        /// </summary>
        [Browsable(false)]
        public int YDotMax
        {
            get
            {
                // Applies the XDotMax rule to Y offsets, giving the tightest upper bound over all
                // members, or int.MaxValue when there are none.
                Rectangle groupRectangle = this.Rectangle;
                int maxValue = int.MaxValue;
                foreach (LayoutItem item in this.LayoutItems)
                {
                    int relativeYPoint = item.YDot - groupRectangle.Y;
                    int temp = item.YDotMax - relativeYPoint;
                    maxValue = Math.Min(maxValue, temp);
                }
                foreach (LayoutGroup group in this.mSubGroups)
                {
                    int relativeYPoint = group.YDot - groupRectangle.Y;
                    int temp = group.YDotMax - relativeYPoint;
                    maxValue = Math.Min(maxValue, temp);
                }
                return maxValue;
            }
        }

        /// <summary>
        /// レイアウトのグループの幅を取得、または設定します。
        /// </summary>
        [Browsable(false)]
        public int WidthDot
        {
            get
            {
                // The width is derived from the members' union. The setter below ignores its
                // value, so the width changes only when members move or change.
                return this.Rectangle.Width;
            }
            set { }
        }

        /// <summary>
        /// レイアウトのグループの高さを取得、または設定します。
        /// </summary>
        [Browsable(false)]
        public int HeightDot
        {
            get
            { 
                // The height is derived from the members' union, and the setter below likewise
                // ignores its value.
                return this.Rectangle.Height;
            }
            set { }
        }

        /// <summary>
        /// グループの始点と終点の X, Y 座標を取得、または設定します。
        /// </summary>
        [Browsable(false)]
        public Rectangle Rectangle
        {
            get
            {
                // Builds the bounding box of the direct items, using their rotated rectangles, and
                // of the subgroups. Rectangle.Empty means "nothing yet", so a member whose
                // rectangle equals Empty is replaced by the next member rather than united with
                // it. Example: items at (0,0,10,10) and (20,5,10,10) give (0,0,30,15). An empty
                // group returns Rectangle.Empty.
                Rectangle groupRectangle = Rectangle.Empty;
                foreach (DalleTro.Elements.LayoutItem item in this.LayoutItems)
                {
                    Rectangle itemRectangle = item.GetRotatedRectangle(item.Rectangle);

                    if (groupRectangle == Rectangle.Empty)
                    {
                        groupRectangle = itemRectangle;
                    }
                    else
                    {
                        groupRectangle = Rectangle.Union(groupRectangle, itemRectangle);
                    }
                }
                foreach (DalleTro.Elements.LayoutGroup group in this.mSubGroups)
                {
                    Rectangle subGroupRectangle = group.Rectangle;

                    if (groupRectangle == Rectangle.Empty)
                    {
                        groupRectangle = subGroupRectangle;
                    }
                    else
                    {
                        groupRectangle = Rectangle.Union(groupRectangle, subGroupRectangle);
                    }
                }
                return groupRectangle;
            }
            set
            {
                // Only the change in location is applied; the Width and Height of value are not
                // used. Example: an old location of (10,20) and a new one of (15,18) shift every
                // member by (5,-2). Nothing moves without a finder, because members are resolved
                // through it.
                Rectangle oldRectangle = this.Rectangle;
                if (oldRectangle != value && this.mLayoutFinder != null)
                {
                    /* 変更前後で幅と高さを変更させないため、余白が出る場合でも X, Y 座標を変更する */

                    Undo.LayoutUndoTransaction undoTransaction = this.StartTransaction();

                    // All member moves are grouped in one transaction. The finally block commits
                    // it even if a member setter throws.
                    try
                    {
                        int xPoint = value.X - oldRectangle.X;
                        int yPoint = value.Y - oldRectangle.Y;
                        foreach (LayoutItem item in this.LayoutItems)
                        {
                            // Items are shifted through their unrotated Rectangle. A pure
                            // translation moves their rotated bounds by the same amount.
                            Rectangle itemRectangle = item.Rectangle;
                            itemRectangle.Offset(xPoint, yPoint);
                            item.Rectangle = itemRectangle;
                        }
                        foreach (LayoutGroup subGroup in this.mSubGroups)
                        {
                            // Subgroups move through their own Rectangle setter, which recurses
                            // down to their items and opens its own transaction.
                            Rectangle itemRectangle = subGroup.Rectangle;
                            itemRectangle.Offset(xPoint, yPoint);
                            subGroup.Rectangle = itemRectangle;
                        }
                    }
                    finally
                    {
                        this.CommitTransaction(undoTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// 表示上のグループの領域を取得、または設定します。
        /// </summary>
        [Browsable(false)]
        public Rectangle ClientRectangle
        {
            get
            {
                // LayoutFinder must be set here, because the printer-to-display conversion is
                // called on it without a null check. GetRotatedRectangle returns the same values,
                // so the group's printer rectangle is converted directly.
                Rectangle printerRectangle = this.GetRotatedRectangle(this.Rectangle);
                Rectangle displayRectangle = this.LayoutFinder.PrinterToDisplay(printerRectangle);
                return displayRectangle;
            }
            set
            {
                // Compares in display coordinates, then converts the value back to printer
                // coordinates and moves the group by the location difference. The size of value is
                // not applied.
                Rectangle oldDisplayRectangle = this.ClientRectangle;
                if (oldDisplayRectangle != value && this.mLayoutFinder != null)
                {
                    Rectangle printerRectangle = this.mLayoutFinder.DisplayToPrinter(value);
                    this.Rectangle = printerRectangle;
                }
            }
        }

        /// <summary>
        /// 表示上のグループの領域の大きさの最小値を取得します。
        /// </summary>
        [Browsable(false)]
        public Size ClientSizeMin
        {
            get
            {
                // Both the minimum and the maximum report the current display size, so the allowed
                // size range is exactly the present size.
                Size displaySize = this.ClientRectangle.Size;
                return displaySize;
            }
        }

        /// <summary>
        /// 表示上のグループの領域の大きさの最大値を取得します。
        /// </summary>
        [Browsable(false)]
        public Size ClientSizeMax
        {
            get
            {
                // Returns the same value as ClientSizeMin.
                Size displaySize = this.ClientRectangle.Size;
                return displaySize;
            }
        }

        #endregion

        #region ILayoutLocatedItem メンバ

        /// <summary>
        /// グループが回転できるかを示す値を取得します。
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledRotation
        {
            get
            {
                // A group can rotate only if every item in the whole subtree allows rotation. An
                // empty group returns true.
                bool result = true;
                if (result)
                {
                    foreach (LayoutItem item in this.AllLayoutItems)
                    {
                        if (!item.IsAllowToRotate)
                        {
                            result = false;
                            break;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// グループの最後の描画時に表示するメッセージを取得します。
        /// </summary>
        [Browsable(false)]
        public string LastDrawingMessage
        {
            get
            {
                // Joins the messages of all nested items that have one. Each entry is the item
                // name, a colon and a newline, then the text, with a blank line between entries.
                // Example: item A with "x" and item B with "y" give "A:\nx\n\nB:\ny". Items
                // without a message are skipped, and if none has one the result is an empty
                // string.
                string message = string.Empty;
                foreach (LayoutItem item in this.AllLayoutItems)
                {
                    string itemMessage = item.LastDrawingMessage;
                    if (!string.IsNullOrEmpty(itemMessage))
                    {
                        if (!string.IsNullOrEmpty(message))
                        {
                            message += "\n\n";
                        }
                        message = message + item.Name + ":\n";
                        message += itemMessage;
                    }
                }
                return message;
            }
        }

        /// <summary>
        /// 指定された長方形の回転後の領域を取得します。
        /// </summary>
        /// <param name="rectangle">始点の座標とグループの大きさ</param>
        /// <returns>回転が反映されたグループの領域</returns>
        public Rectangle GetRotatedRectangle(Rectangle rectangle)
        {
            // Returns a new rectangle with the same location and size as the argument. The group
            // applies no rotation to its own bounds; rotation is carried by each item.
            Rectangle result = new Rectangle();
            result.X = rectangle.X;
            result.Y = rectangle.Y;
            result.Width = rectangle.Width;
            result.Height = rectangle.Height;

            return result;
        }

        /// <summary>
        /// レイアウトのグループを右 90 度に回転させます。
        /// </summary>
        public void Rotate90Degrees()
        {
            // Items are collected once from the whole subtree. Nested subgroups are not rotated as
            // units; their items are moved directly and the subgroup bounds follow.
            var items = this.AllLayoutItems;
            // If any item refuses rotation, the method returns before a transaction is opened, and
            // every item is left unchanged.
            foreach (LayoutItem item in items)
            {
                if (!item.IsAllowToRotate)
                {
                    return;
                }
            }

            Undo.LayoutUndoTransaction undoTransaction = this.StartTransaction();
            try
            {
                // The pivot is the group's center, rounded to whole dots. Only the first item's
                // current rotation chooses the rounding direction. Example: a rectangle of
                // (0,0,101,40) has its center at (50.5,20); at Rotation0, flooring yields (50,20).
                Rectangle groupRectangle = this.Rectangle;
                float middleXPoint = groupRectangle.X + groupRectangle.Width / 2.0f;
                float middleYPoint = groupRectangle.Y + groupRectangle.Height / 2.0f;
                if (items.Count > 0)
                {
                    var firstItem = items[0];
                    switch (firstItem.Rotation)
                    {
                        case Files.RotationTypes.Rotation0:
                            middleXPoint = (float)Math.Floor(middleXPoint);
                            middleYPoint = (float)Math.Floor(middleYPoint);
                            break;
                        case Files.RotationTypes.Rotation90:
                            middleXPoint = (float)Math.Floor(middleXPoint);
                            middleYPoint = (float)Math.Ceiling(middleYPoint);
                            break;
                        case Files.RotationTypes.Rotation180:
                            middleXPoint = (float)Math.Ceiling(middleXPoint);
                            middleYPoint = (float)Math.Ceiling(middleYPoint);
                            break;
                        case Files.RotationTypes.Rotation270:
                            middleXPoint = (float)Math.Ceiling(middleXPoint);
                            middleYPoint = (float)Math.Floor(middleYPoint);
                            break;
                    }
                }
                PointF point = new PointF(middleXPoint, middleYPoint);

                // Rotating the group's top-left corner by -90 degrees about the pivot gives the
                // new reference corner. Example: a group at (0,0,100,40) with pivot (50,20) gives
                // x' = 50 + (0 - 20) = 30 and y' = 20 - (0 - 50) = 70, so the corner becomes
                // (30,70). A whole-number pivot keeps the result whole, so the integer point
                // transform does not round.
                System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
                matrix.RotateAt(-90, point);

                Point[] groupPoint = new Point[] { groupRectangle.Location };
                matrix.TransformPoints(groupPoint);
                Point newStartPoint = groupPoint[0];

                // Each item's offset from the old corner is turned a quarter: the Y offset becomes
                // the new X offset, and the X offset is subtracted from the new Y. Example: with
                // the corner (0,0) going to (30,70), an item at (10,5) moves to (35,60), the same
                // as rotating its point about the pivot.
                foreach (LayoutItem item in items)
                {
                    int relativeIntermediaryXPoint = item.XDot - groupRectangle.X;
                    int relativeIntermediaryYPoint = item.YDot - groupRectangle.Y;
                    item.XDot = newStartPoint.X + relativeIntermediaryYPoint;
                    item.YDot = newStartPoint.Y - relativeIntermediaryXPoint;

                    Files.RotationTypes newRotation;
                    // Advances each item a quarter turn, from 0 to 90 to 180 to 270 and back to 0.
                    // Any other value is treated as 0 and becomes 90.
                    switch (item.Rotation)
                    {
                        case Files.RotationTypes.Rotation0:
                        default:
                            newRotation = Files.RotationTypes.Rotation90;
                            break;
                        case Files.RotationTypes.Rotation90:
                            newRotation = Files.RotationTypes.Rotation180;
                            break;
                        case Files.RotationTypes.Rotation180:
                            newRotation = Files.RotationTypes.Rotation270;
                            break;
                        case Files.RotationTypes.Rotation270:
                            newRotation = Files.RotationTypes.Rotation0;
                            break;
                    }
                    item.Rotation = newRotation;
                }
            }
            finally
            {
                // The transaction is committed in finally, so it is closed even when an item
                // setter throws.
                this.CommitTransaction(undoTransaction);
            }
        }

        /// <summary>
        /// 指定された座標の位置に印刷物が残るかテストします。
        /// </summary>
        /// <param name="point">テストを行う座標</param>
        /// <param name="setPrintCount">設定枚数</param>
        /// <param name="isHeadLabel">先頭ラベルのテストを行う場合は true、他ラベルまたは印字ラベルのテストを行う場合は false</param>
        /// <param name="isTailLabel">末尾ラベルのテストを行う場合は true、他ラベルまたは印字ラベルのテストを行う場合は false</param>
        /// <returns>true の場合は印刷物が残る、false の場合は印刷物が残らない</returns>
        public bool HitTest(Point point, int setPrintCount, bool isHeadLabel, bool isTailLabel)
        {
            bool result = false;
            if (!result)
            {
                // A point hit on any direct item ends the search. Subgroups are checked only when
                // no direct item matched, each recursively with the same arguments.
                foreach (LayoutItem item in this.LayoutItems)
                {
                    bool itemHitTest = item.HitTest(point, setPrintCount, isHeadLabel, isTailLabel);
                    if (itemHitTest)
                    {
                        result = true;
                        break;
                    }
                }
            }
            if (!result)
            {
                foreach (LayoutGroup group in this.mSubGroups)
                {
                    bool groupHitTest = group.HitTest(point, setPrintCount, isHeadLabel, isTailLabel);
                    if (groupHitTest)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 指定された長方形の領域と印刷物が交わるかテストします。
        /// </summary>
        /// <param name="rectangle">テストを行う領域</param>
        /// <param name="setPrintCount">設定枚数</param>
        /// <param name="isHeadLabel">先頭ラベルのテストを行う場合は true、他ラベルまたは印字ラベルのテストを行う場合は false</param>
        /// <param name="isTailLabel">末尾ラベルのテストを行う場合は true、他ラベルまたは印字ラベルのテストを行う場合は false</param>
        /// <returns>true の場合は印刷物が残る、false の場合は印刷物が残らない</returns>
        public bool HitTest(Rectangle rectangle, int setPrintCount, bool isHeadLabel, bool isTailLabel)
        {
            // The whole group, in display coordinates, must lie inside the rectangle, so a finder
            // is needed. A label filter then applies: a head test wants a head group, otherwise a
            // tail test wants a tail group, otherwise the group must have neither flag and the
            // same print count. Example: a plain group with count 3 is rejected by a test with
            // count 1.
            bool isHited = rectangle.Contains(this.ClientRectangle);
            if (isHited)
            {
                if (isHeadLabel)
                {
                    isHited &= this.HeadLabelItem;
                }
                else if (isTailLabel)
                {
                    isHited &= this.TailLabelItem;
                }
                else
                {
                    isHited &= !this.HeadLabelItem && !this.TailLabelItem && setPrintCount == this.SetPrintCount;
                }
            }
            return isHited;
        }

        public bool ChangeReferenceFieldName(string oldValue, string newValue)
        {
            // Renames references in this group and in all nested groups. The result is true if any
            // replacement command reported that it ran.
            bool result = false;

            Undo.LayoutUndoTransaction undoTransaction = this.StartTransaction();
            try
            {
                // Each matching entry is replaced at its own index, so every duplicate of oldValue
                // is renamed and the order of names is kept.
                int count = this.mLayoutFileGroup.ItemNames.Length;
                for (int i = 0; i < count; i++)
                {
                    string itemName = this.mLayoutFileGroup.ItemNames[i];
                    if (itemName == oldValue)
                    {
                        Undo.LayoutChangeItemFieldCommand command = new Undo.LayoutChangeItemFieldCommand(this.mLayoutFileGroup, "ItemNames", i, newValue);
                        bool isExecute = undoTransaction.ExecuteCommand(command);
                        if (isExecute)
                        {
                            result = true;
                        }
                    }
                }
                foreach (LayoutGroup group in this.mSubGroups)
                {
                    if (group != null)
                    {
                        // Each subgroup opens its own transaction, and null entries in the child
                        // list are skipped.
                        bool isExecute = group.ChangeReferenceFieldName(oldValue, newValue);
                        if (isExecute)
                        {
                            result = true;
                        }
                    }
                }
            }
            finally
            {
                this.CommitTransaction(undoTransaction);
            }

            return result;
        }

        /// <summary>
        /// グループの名称を取得します。
        /// </summary>
        [Browsable(false)]
        public string DefaultName
        {
            get
            {
                return Language.DisplayString.DefaultGroupName;
            }
        }

        /// <summary>
        /// ファイル上のグループの情報を扱うクラスを取得します。
        /// </summary>
        [Browsable(false)]
        public Files.LayoutFileGroup FileItem
        {
            get { return this.mLayoutFileGroup; }
        }

        #endregion

        /// <summary>
        /// このインスタンスを表す文字列を取得します。
        /// </summary>
        /// <returns>このインスタンスを表す文字列</returns>
        public override string ToString()
        {
            return this.Name;
        }

        #region ILayoutNamedItem メンバ

        /// <summary>
        /// グループの名称を表す文字列を取得、または設定します。
        /// </summary>
        [PropertyDisplay.LocalizedDisplayName("DisplayNameItemName")]
        public virtual string Name
        {
            get
            {
                return this.mLayoutFileGroup.Name;
            }
            set
            {
                string oldName = this.mLayoutFileGroup.Name;
                if (oldName != value)
                {
                    Undo.LayoutUndoTransaction undoTransaction = this.StartTransaction();

                    try
                    {
                        // The new name is checked before anything changes. If the check throws,
                        // the finally block still commits the open transaction and the stored name
                        // stays as it was.
                        System.ComponentModel.PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, "Name", false);
                        PropertyInputCheck.CheckInputName(value, this, property);

                        // The name is written through an undo command, and the change flag is set
                        // only when that command reports it ran.
                        this.SetFieldValue(undoTransaction, this.mLayoutFileGroup, "Name", value);

                        if (this.mLayoutFinder != null)
                        {
                            // Every group the finder knows, both current and removed, has its
                            // ItemNames entries equal to the old name replaced with the new one.
                            List<LayoutGroup> allGroups = new List<LayoutGroup>();
                            allGroups.AddRange(this.mLayoutFinder.Groups);
                            allGroups.AddRange(this.mLayoutFinder.RemovedGroups);
                            foreach (var group in allGroups)
                            {
                                if (group != null)
                                {
                                    group.ChangeReferenceFieldName(oldName, value);
                                }
                            }
                        }
                        if (this.mLayoutFinder != null)
                        {
                            // Condition table actions that refer to the old name are updated
                            // inside the same transaction as the rename.
                            foreach (LayoutConditionTableItem tableItem in this.mLayoutFinder.ConditionTableItems)
                            {
                                if (tableItem.LayoutConditionTableAction != null)
                                {
                                    foreach (LayoutConditionTableActionItem actionItem in tableItem.LayoutConditionTableAction.Items)
                                    {
                                        actionItem.ChangeReferenceFieldName(undoTransaction, oldName, value);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        this.CommitTransaction(undoTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// グループが名称を持てるかを取得します。
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledName
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 指定された値を指定されたオブジェクトのフィールドに値をセットします。
        /// </summary>
        /// <param name="undoTransaction">Undo/Redo の管理オブジェクト</param>
        /// <param name="target">ターゲットとなるオブジェクト</param>
        /// <param name="fieldName">フィールドの名称</param>
        /// <param name="value">フィールドにセットする値</param>
        protected void SetFieldValue(
            DalleTro.Undo.LayoutUndoTransaction undoTransaction
            , object target
            , string fieldName
            , object value
            )
        {
            // Without a transaction the command runs directly and outside any undo transaction.
            // The change flag is set only when the command reports that it ran.
            bool isExecute = false;
            var command = new Undo.LayoutChangeItemFieldCommand(target, fieldName, value);
            if (undoTransaction == null)
            {
                isExecute = command.Execute();
            }
            else
            {
                isExecute = undoTransaction.ExecuteCommand(command);
            }

            if (isExecute)
            {
                this.mIsChanged = true;
            }
        }

        #endregion

        /// <summary>
        /// レイアウトの設定を取得します。
        /// </summary>
        [Browsable(false)]
        public LayoutSettings Settings
        {
            get
            {
                // Returns null when no finder is attached, as after deserialization.
                LayoutSettings result;
                if (this.mLayoutFinder == null)
                {
                    result = null;
                }
                else
                {
                    result = this.mLayoutFinder.Settings;
                }
                return result;
            }
        }

        /// <summary>
        /// グループの直属のアイテムの名称を取得します。
        /// </summary>
        [Browsable(false)]
        public IList<string> ItemNames
        {
            get
            {
                // Copies the stored name array into a new list and returns a read-only view of it,
                // so callers cannot change the record through the result.
                List<string> itemNames = new List<string>(this.mLayoutFileGroup.ItemNames);
                return itemNames.AsReadOnly();
            }
        }

        /// <summary>
        /// グループの直属のアイテムの名称を再帰的に取得します。
        /// </summary>
        [Browsable(false)]
        public IList<string> AllItemNames
        {
            get
            {
                // Lists this group's names first, then each subgroup's full list in child order,
                // depth-first.
                List<string> itemNames = new List<string>(this.ItemNames);
                foreach (LayoutGroup subGroup in this.mSubGroups)
                {
                    itemNames.AddRange(subGroup.AllItemNames);
                }
                return itemNames.AsReadOnly();
            }
        }

        /// <summary>
        /// グループの直属のアイテムのコレクションを取得します。
        /// </summary>
        [Browsable(false)]
        public IList<LayoutItem> LayoutItems
        {
            get
            {
                // Names are resolved through the finder on every read, and names with no matching
                // item are skipped. Without a finder the list is empty, so bounds, flags and print
                // count then see only subgroups.
                List<LayoutItem> layoutItems = new List<LayoutItem>();
                if (this.mLayoutFinder != null)
                {
                    foreach (string itemName in this.mLayoutFileGroup.ItemNames)
                    {
                        LayoutItem item = this.mLayoutFinder.GetLayoutItem(itemName);
                        if (item != null)
                        {
                            layoutItems.Add(item);
                        }
                    }
                }
                return new ReadOnlyCollection<LayoutItem>(layoutItems);
            }
        }

        /// <summary>
        /// グループの直属のアイテムのコレクションを再帰的に取得します。
        /// </summary>
        [Browsable(false)]
        public IList<LayoutItem> AllLayoutItems
        {
            get
            {
                // Lists the direct items first, then each subgroup's items recursively, in child
                // order.
                List<LayoutItem> layoutItems = new List<LayoutItem>(this.LayoutItems);
                foreach (LayoutGroup subGroup in this.mSubGroups)
                {
                    layoutItems.AddRange(subGroup.AllLayoutItems);
                }
                return new ReadOnlyCollection<LayoutItem>(layoutItems);
            }
        }

        /// <summary>
        /// 配下のグループのコレクションを取得します。
        /// </summary>
        [Browsable(false)]
        public IList<LayoutGroup> SubGroups
        {
            get
            {
                // Returns a read-only view of the live child list, so it reflects later additions
                // and removals.
                return this.mSubGroups.AsReadOnly();
            }
        }

        /// <summary>
        /// グループまたは配下のアイテムが指定されたアイテムを持っているか判定します。
        /// </summary>
        /// <param name="item">判定を行うアイテム</param>
        /// <returns>指定されたアイテムを持っている場合は true、持っていない場合は false</returns>
        public bool Contains(ILayoutLocatedItem item)
        {
            // Checks direct membership first, then searches each subgroup recursively and stops at
            // the first hit.
            bool result = ContainsChild(item);
            if (!result)
            {
                foreach (LayoutGroup subGroup in this.mSubGroups)
                {
                    bool isRemoved = subGroup.Contains(item);
                    if (isRemoved)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// グループの直属のアイテムが指定されたアイテムを持っているか判定します。
        /// </summary>
        /// <param name="item">判定を行うアイテム</param>
        /// <returns>指定されたアイテムを持っている場合は true、持っていない場合は false</returns>
        public bool ContainsChild(ILayoutLocatedItem item)
        {
            bool result = false;
            // Items are matched by name against the stored list, not by object reference. Groups
            // are matched through the child list, so only direct children count here.
            if (item is LayoutItem)
            {
                string itemName = ((LayoutItem)item).Name;
                foreach (string name in this.mLayoutFileGroup.ItemNames)
                {
                    if (name == itemName)
                    {
                        result = true;
                        break;
                    }
                }
            }
            else if (item is LayoutGroup)
            {
                result = this.mSubGroups.Contains((LayoutGroup)item);
            }
            return result;
        }

        /// <summary>
        /// グループの直属のアイテムのコレクションから指定された印刷物を削除します。
        /// </summary>
        /// <param name="layoutItem">削除を行うアイテム</param>
        /// <returns>true の場合は印刷物が削除される、false の場合は印刷物が削除されない</returns>
        public bool RemoveLayoutItem(LayoutItem layoutItem)
        {
            bool result = false;

            // StartTransaction returns null when there is no finder or no undo manager. In that
            // case the work goes to the overload that runs its commands directly.
            Undo.LayoutUndoTransaction undoTransaction = this.StartTransaction();
            if (undoTransaction == null)
            {
                return this.RemoveLayoutItem(layoutItem, false);
            }

            try
            {
                // List.Remove drops only the first entry with that name. The shortened array then
                // replaces the stored one through an undo command.
                List<string> layoutItems = new List<string>(this.mLayoutFileGroup.ItemNames);
                bool isRemoved = layoutItems.Remove(layoutItem.Name);
                if (isRemoved)
                {
                    string[] newItemNames = layoutItems.ToArray();
                    var command = new Undo.LayoutChangeItemFieldCommand(this.mLayoutFileGroup, "ItemNames", newItemNames);
                    undoTransaction.ExecuteCommand(command);
                    result = true;
                }

                List<LayoutGroup> removeGroups = new List<LayoutGroup>();
                // Every subgroup is processed recursively and then checked. One that now holds at
                // most one member in total, counting names and child groups, is marked for
                // dissolving, whether or not it lost an item in this call.
                foreach (LayoutGroup subGroup in this.mSubGroups)
                {
                    bool isRemoveSubGroups = subGroup.RemoveLayoutItem(layoutItem);
                    if (isRemoveSubGroups)
                    {
                        result = true;
                    }
                    if (subGroup.ItemNames.Count + subGroup.SubGroups.Count <= 1)
                    {
                        removeGroups.Add(subGroup);
                    }
                }
                // Dissolving runs after the loop, because changing mSubGroups while enumerating it
                // would throw. A dissolved subgroup's remaining names are appended to this group's
                // names, and its child groups move up before it is removed. Example: a subgroup
                // with names {A, B} loses A and keeps {B}, so B is appended here and the subgroup
                // disappears.
                foreach (LayoutGroup removeGroup in removeGroups)
                {
                    IList<string> removeGroupItemNames = removeGroup.ItemNames;
                    if (removeGroupItemNames.Count > 0)
                    {
                        List<string> intermediaryItemNames = new List<string>(this.mLayoutFileGroup.ItemNames);
                        intermediaryItemNames.AddRange(removeGroupItemNames);
                        string[] newItemNames = intermediaryItemNames.ToArray();
                        var setCommand = new Undo.LayoutChangeItemFieldCommand(this.mLayoutFileGroup, "ItemNames", newItemNames);
                        undoTransaction.ExecuteCommand(setCommand);
                    }
                    foreach (LayoutGroup removeSubGroup in removeGroup.SubGroups)
                    {
                        var addCommand = new Undo.LayoutAddGroupCommand(this.mSubGroups, removeSubGroup);
                        undoTransaction.ExecuteCommand(addCommand);
                    }
                    var removeCommand = new Undo.LayoutRemoveGroupCommand(this.mSubGroups, removeGroup);
                    undoTransaction.ExecuteCommand(removeCommand);
                }
            }
            finally
            {
                this.CommitTransaction(undoTransaction);
            }

            return result;
        }

        /// <summary>
        /// グループの直属のアイテムのコレクションから指定された印刷物を削除します。
        /// </summary>
        /// <param name="layoutItem">削除を行うアイテム</param>
        /// <param name="isUseTransaction">トランザクションを使用する場合は true、そうでない場合は false</param>
        /// <returns>true の場合は印刷物が削除される、false の場合は印刷物が削除されない</returns>
        public bool RemoveLayoutItem(LayoutItem layoutItem, bool isUseTransaction)
        {
            if (isUseTransaction)
            {
                // When a transaction is requested, the other overload is used. That overload calls
                // back here with false only when no transaction can be started, so the two
                // overloads do not call each other endlessly.
                return RemoveLayoutItem(layoutItem);
            }
            bool result = false;

            // Performs the same steps as the transactional overload, but each command executes
            // directly, outside any undo transaction.
            List<string> layoutItems = new List<string>(this.mLayoutFileGroup.ItemNames);
            bool isRemoved = layoutItems.Remove(layoutItem.Name);
            if (isRemoved)
            {
                string[] newItemNames = layoutItems.ToArray();
                var command = new Undo.LayoutChangeItemFieldCommand(this.mLayoutFileGroup, "ItemNames", newItemNames);
                command.Execute();
                result = true;
            }

            List<LayoutGroup> removeGroups = new List<LayoutGroup>();
            foreach (LayoutGroup subGroup in this.mSubGroups)
            {
                // Passes false down, so the whole subtree also runs without transactions.
                bool isRemoveSubGroups = subGroup.RemoveLayoutItem(layoutItem, isUseTransaction);
                if (isRemoveSubGroups)
                {
                    result = true;
                }
                if (subGroup.ItemNames.Count + subGroup.SubGroups.Count <= 1)
                {
                    removeGroups.Add(subGroup);
                }
            }
            foreach (LayoutGroup removeGroup in removeGroups)
            {
                IList<string> removeGroupItemNames = removeGroup.ItemNames;
                if (removeGroupItemNames.Count > 0)
                {
                    List<string> intermediaryItemNames = new List<string>(this.mLayoutFileGroup.ItemNames);
                    intermediaryItemNames.AddRange(removeGroupItemNames);
                    string[] newItemNames = intermediaryItemNames.ToArray();
                    var setCommand = new Undo.LayoutChangeItemFieldCommand(this.mLayoutFileGroup, "ItemNames", newItemNames);
                    setCommand.Execute();
                }
                foreach (LayoutGroup removeSubGroup in removeGroup.SubGroups)
                {
                    var addCommand = new Undo.LayoutAddGroupCommand(this.mSubGroups, removeSubGroup);
                    addCommand.Execute();
                }
                var removeCommand = new Undo.LayoutRemoveGroupCommand(this.mSubGroups, removeGroup);
                removeCommand.Execute();
            }

            return result;
        }

        /// <summary>
        /// レイアウトのグループの配下のコレクションから指定されたグループを削除します。
        /// </summary>
        /// <param name="group">削除を行うグループ</param>
        /// <returns>true の場合は印刷物が削除される、false の場合は印刷物が削除されない</returns>
        public bool RemoveSubGroup(LayoutGroup group)
        {
            bool result = false;

            Undo.LayoutUndoTransaction undoTransaction = this.StartTransaction();

            try
            {
                // The result reflects only removal from this group's direct list. The group is
                // then also removed recursively from every subgroup, each in its own transaction.
                var command = new Undo.LayoutRemoveGroupCommand(this.mSubGroups, group);
                result = undoTransaction.ExecuteCommand(command);

                foreach (LayoutGroup subGroup in this.mSubGroups)
                {
                    subGroup.RemoveSubGroup(group);
                }
            }
            finally
            {
                this.CommitTransaction(undoTransaction);
            }

            return result;
        }

        /// <summary>
        /// ラベルの設定を XML ファイルに保存するクラスをセットします。
        /// </summary>
        /// <param name="layoutFile">ラベルの設定を XML ファイルに保存するクラス</param>
        public void SetLayoutFile(Files.LayoutFile layoutFile)
        {
            if (this.mLayoutFileGroup != null)
            {
                // Rebuilds the nested Groups arrays from the current child objects before the
                // record is handed to the file.
                this.SetLayoutFileGroup(this.mLayoutFileGroup);

                if (this.mLayoutFileGroup != null)
                {
                    // Groups with a head or tail label, or a print count above 1, go into
                    // AnotherGroups; all others go into Groups. Subgroups are not added
                    // separately, because they are reached through the rebuilt Groups array.
                    if (this.HeadLabelItem || this.TailLabelItem || this.SetPrintCount > 1)
                    {
                        layoutFile.AnotherGroups.Add(mLayoutFileGroup);
                    }
                    else
                    {
                        layoutFile.Groups.Add(mLayoutFileGroup);
                    }
                }
            }
        }

        /// <summary>
        /// 指定された XML ファイルの項目を部分的にセットします。
        /// </summary>
        /// <param name="layoutFileGroup">セット対象の XML ファイルの項目</param>
        private void SetLayoutFileGroup(Files.LayoutFileGroup layoutFileGroup)
        {
            // The Groups array is replaced with a new one sized to the child list. Each child
            // record is rebuilt depth-first and stored at the same index as its child object.
            int count = this.mSubGroups.Count;
            layoutFileGroup.Groups = new Files.LayoutFileGroup[count];

            for (int i = 0; i < count; i++)
            {
                Files.LayoutFileGroup groupItem = this.mSubGroups[i].mLayoutFileGroup;
                this.mSubGroups[i].SetLayoutFileGroup(groupItem);
                layoutFileGroup.Groups[i] = groupItem;
            }
        }

        /// <summary>
        /// Undo/Redo 処理を開始します。
        /// </summary>
        protected virtual Undo.LayoutUndoTransaction StartTransaction()
        {
            // Returns null when the group has no finder or the finder has no undo manager, and
            // callers then run their commands without a transaction.
            return this.LayoutFinder?.UndoManager?.StartTransaction();
        }

        /// <summary>
        /// Undo/Redo 処理を確定します。
        /// </summary>
        /// <param name="undoTransaction">トランザクションを管理するクラス</param>
        protected void CommitTransaction(Undo.LayoutUndoTransaction undoTransaction)
        {
            // A null transaction means nothing was started, so there is nothing to commit.
            if (undoTransaction == null)
            {
                return;
            }
            // The group itself is recorded as the only selected item on the transaction before it
            // is handed back to the undo manager.
            List<ILayoutLocatedItem> selectedLocatedItems = new List<ILayoutLocatedItem>();
            selectedLocatedItems.Add(this);
            undoTransaction.SelectedLocatedItems = selectedLocatedItems;

            this.LayoutFinder?.UndoManager?.CommitTransaction(undoTransaction);
        }


        /// <summary>
        /// Counts this group plus every nested group. Example: a group with one child that has its
        /// own child, plus a second plain child, gives 1 + (1 + 1) + 1 = 4.
        /// </summary>
        [Browsable(false)]
        public int CountIncludingSubGroup
        {
            get
            {
                int count = 1;
                foreach (var g in SubGroups)
                {
                    count += g.CountIncludingSubGroup;
                }
                return count;
            }

        }

        /// <summary>
        /// Lists every nested group in depth-first pre-order, each parent before its descendants,
        /// excluding this group itself.
        /// </summary>
        [Browsable(false)]
        public IList<LayoutGroup> AllSubGroup
        {
            get
            {
                List<LayoutGroup> groups = new List<LayoutGroup>();

                foreach (var g in SubGroups)
                {
                    groups.Add(g);
                    foreach (var g2 in g.AllSubGroup)
                    {
                        groups.Add(g2);
                    }
                }
                return groups.AsReadOnly();

            }

        }

        /// <summary>
        /// 配置位置設定用の区切り線と矢印を描画する。
        /// </summary>
        /// <param name="g"></param>
        /// <param name="underlyingObject"></param>
        public virtual void DrawDividingLineAndArrowRelativePosition(System.Drawing.Graphics g, Elements.LayoutItem underlyingObject)
        {
            // LayoutFinder must be set here. Nothing is drawn when variable labels are disabled or
            // no underlying item is given.
            if (!LayoutFinder.IsEnabledVariableLabel) return;
            if (underlyingObject != null)
            {
                DrawdividingLineRelativePosition(g, underlyingObject);
                DrawArrowRelativePosition(g, underlyingObject);
            }

        }
        /// <summary>
        /// 区切り線を描画する
        /// </summary>
        protected void DrawdividingLineRelativePosition(System.Drawing.Graphics g, Elements.LayoutItem underlyingObject)
        {
            // The line is drawn only for an unrotated underlying item. It is red and runs along
            // the bottom edge of that item's display drawing rectangle, with its ends chosen by
            // how the item lies relative to the group's left edge.
            if (underlyingObject == null || underlyingObject.Rotation != Files.RotationTypes.Rotation0) return;
            using (Pen pen = new Pen(Color.Red))
            {
                // When the item starts to the right of the group's left edge, the line starts at
                // that edge and ends at the item's right edge.
                if (underlyingObject.ClientDrawingRectangle.X > ClientRectangle.X)
                {
                    g.DrawLine(pen, ClientRectangle.X, underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height,

                                underlyingObject.ClientDrawingRectangle.X + underlyingObject.ClientDrawingRectangle.Width,
                                underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height);
                }
                else if (underlyingObject.ClientDrawingRectangle.X + underlyingObject.ClientDrawingRectangle.Width < ClientRectangle.X)
                {
                    // When the whole item lies to the left of the group, the line runs from the
                    // item's left edge to the group's left edge.
                    g.DrawLine(pen, underlyingObject.ClientDrawingRectangle.X, underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height,
                                    ClientRectangle.X,
                                    underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height);
                }
                else
                {
                    // Otherwise the line spans only the item's own width.
                    g.DrawLine(pen, underlyingObject.ClientDrawingRectangle.X, underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height,
                                                                     underlyingObject.ClientDrawingRectangle.X + underlyingObject.ClientDrawingRectangle.Width,
                                                                     underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height);
                }
            }
        }
        /// <summary>
        /// 配置位置設定用の矢印を描画する
        /// </summary>
        protected void DrawArrowRelativePosition(System.Drawing.Graphics g, Elements.LayoutItem underlyingObject)
        {
            // The arrow is a red line of width 3 at the rectangle's left X, running from its top Y
            // to its Bottom, with the arrowhead at the starting end.
            Rectangle arrowDrawingRectangle = getAarrowDrawingRectangleForSetingRelativePosition(underlyingObject);

            using (Pen pen = new Pen(Color.Red, 3))
            {
                pen.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                g.DrawLine(pen, arrowDrawingRectangle.X,
                                arrowDrawingRectangle.Y,
                                arrowDrawingRectangle.X,
                                arrowDrawingRectangle.Bottom);
            }



        }

        /// <summary>
        /// 配置位置設定用の矢印の描画矩形を取得する。
        /// </summary>
        private Rectangle getAarrowDrawingRectangleForSetingRelativePosition(Elements.LayoutItem underlyingObject)
        {
            // Returns an empty rectangle for a missing or rotated underlying item.
            if (underlyingObject == null || underlyingObject.Rotation != Files.RotationTypes.Rotation0) return new Rectangle(0, 0, 0, 0);

            // The vertical gap from the underlying item's bottom edge to the group's top is
            // converted to millimetres to choose one of four cases, with 0.05 mm as the threshold.
            // Example: an item at YDot 100 with height 50 and a group at YDot 180 give a gap of 30
            // dots.
            decimal yDifferenceRealValue = underlyingObject.ConvertMeasureTypeFromDot(YDot - (underlyingObject.YDot + underlyingObject.HeightDot), MeasureTypes.Mm);
            if (yDifferenceRealValue >= 0)
            {
                // A gap over 0.05 mm uses the real gap in dots as the height. A gap from 0 to 0.05
                // mm uses a fixed height of 0.05 mm converted to dots.
                if (yDifferenceRealValue > 0.05m)
                {
                    // The rectangle starts at the group's X and the item's bottom edge, is 3 mm
                    // wide in dots, and is converted to display coordinates through the finder.
                    return LayoutFinder.PrinterToDisplay(new Rectangle(XDot,
                                                            underlyingObject.YDot + underlyingObject.HeightDot,
                                                            underlyingObject.ConvertMeasureTypeToDot(3, MeasureTypes.Mm),
                                                            (int)(YDot - (underlyingObject.YDot + underlyingObject.HeightDot))));
                }
                else
                {
                    return LayoutFinder.PrinterToDisplay(new Rectangle(XDot,
                                                            underlyingObject.YDot + underlyingObject.HeightDot,
                                                            underlyingObject.ConvertMeasureTypeToDot(3, MeasureTypes.Mm),
                                                            underlyingObject.ConvertMeasureTypeToDot(0.05m, MeasureTypes.Mm)));
                }
            }
            else
            {
                // A negative gap beyond -0.05 mm gives a negative height equal to the gap, still
                // starting at the item's bottom edge.
                if (yDifferenceRealValue < -0.05m)
                {
                    return LayoutFinder.PrinterToDisplay(new Rectangle(XDot,
                                                            underlyingObject.YDot + underlyingObject.HeightDot,
                                                            underlyingObject.ConvertMeasureTypeToDot(3, MeasureTypes.Mm),
                                                            (int)(YDot - (underlyingObject.YDot + underlyingObject.HeightDot))));

                }
                else
                {
                    // A small negative gap, down to -0.05 mm, starts at the item's top edge
                    // instead and uses a height of -0.05 mm converted to dots.
                    return LayoutFinder.PrinterToDisplay(new Rectangle(XDot,
                                                            underlyingObject.YDot,
                                                            underlyingObject.ConvertMeasureTypeToDot(3, MeasureTypes.Mm),
                                                            underlyingObject.ConvertMeasureTypeToDot(-0.05m, MeasureTypes.Mm)));
                }

            }

        }

    }
}
