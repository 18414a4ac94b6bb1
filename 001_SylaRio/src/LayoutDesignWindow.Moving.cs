/*
 * Handles mouse and keyboard work on the selected layout objects in the design window. It sets the
 * tooltip for the selected item under the mouse, previews and then applies tracker drags, nudges
 * the selection with the arrow keys (snapping to the grid), and moves the selection to the next
 * object. The shared state is mListTracker, which holds one Tracker per selected located item.
 * Every method reads it; EndDrag and SelectNextItem can replace its contents. MoveDrag only shifts
 * the trackers as a preview while the mouse moves, and EndDrag later turns the same rectangle
 * difference into real moves inside one undo transaction. EndDrag and SetSelectedPosition both
 * keep a frame's height or a line's length tied to a linked item: they save its relative value
 * before moving and recompute its dot size afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Undo;
using System.Text;

namespace SylaRio
{
    public partial class LayoutDesignWindow : Form, IMessageFilter
    {
        #region プライベートメソッド

        /// <summary>
        /// Picks the tooltip text for the point under the mouse and writes it to the form's tooltip
        /// only when it differs from what is shown. layoutMouseLocation is compared against each
        /// item's ClientRectangle, so it must be in layout coordinates. With reset true, an
        /// existing tip is cleared first, so the same text is set anew instead of being skipped.
        /// </summary>
        private void SetToolTip(Point layoutMouseLocation, MdiMainFrame.LayoutObjectType layoutObjectMode, bool reset)
        {
            string newString;
            ILayoutLocatedItem foundItem = null;
            // Items are looked up only while no drag is running and no object-placing mode is
            // active; in every other case the tip ends up empty.
            if (!mDragMode && layoutObjectMode == MdiMainFrame.LayoutObjectType.None)
            {
                var items = mLayout.LocatedItemsAddQuantity;
                int count = items.Count;
                // The scan runs from the end of the list, so later items win over earlier ones,
                // and it stops as soon as any item has been found.
                for (int i = count - 1; i >= 0 && foundItem == null; i--)
                {
                    ILayoutLocatedItem item = items[i];
                    // A top-level item counts only if it is under the mouse and is also the
                    // LocatedItem of one of the current trackers.
                    if (item.ClientRectangle.Contains(layoutMouseLocation))
                    {
                        foreach (Tracker tmp in mListTracker)
                        {
                            if (tmp.LocatedItem == item)
                            {
                                foundItem = item;
                                break;
                            }
                        }
                    }
                    // When nothing is selected, the reverse scan stops at the first print-quantity
                    // item it reaches, and that item's message becomes the tip.
                    if (item is LayoutItemPrintQuantity && mListTracker.Count == 0)
                    {
                        foundItem = item;
                        break;
                    }
                    // A selected member of a group also counts, so a tip can come from a single
                    // child whose group is not itself the tracked item.
                    LayoutGroup group = item as LayoutGroup;
                    if (foundItem == null && group != null)
                    {
                        foreach (LayoutItem tmpItem in group.AllLayoutItems)
                        {
                            if (tmpItem.ClientRectangle.Contains(layoutMouseLocation))
                            {
                                foreach (Tracker tmp in mListTracker)
                                {
                                    if (tmp.LocatedItem == tmpItem)
                                    {
                                        foundItem = tmpItem;
                                        break;
                                    }
                                }
                            }
                            // Leaves the member loop once a member matched; the outer loop
                            // condition then ends the item scan too.
                            if (foundItem != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            if (foundItem == null)
            {
                newString = string.Empty;
            }
            else
            {
                // LastDrawingMessage is text kept from the item's last drawing; a null value gives
                // an empty tip.
                string oldString = foundItem.LastDrawingMessage;
                if (oldString == null)
                {
                    newString = string.Empty;
                }
                else
                {
                    try
                    {
                        // Each existing line is wrapped separately, so explicit breaks survive,
                        // and the wrapped lines are joined with '\n' again with none after the
                        // last line.
                        var splitStrings = oldString.Split('\n');
                        int count = splitStrings.Length;
                        newString = string.Empty;
                        for (int i = 0; i < count; i++)
                        {
                            newString += BreakLineForEachSpecifiedBytes(splitStrings[i], SylaRio.Properties.Settings.Default.ToolTipLineLength);
                            if (i < count - 1)
                            {
                                newString += '\n';
                            }
                        }
                    }
                    catch
                    {
                        // Any exception while wrapping falls back to the unwrapped message, so the
                        // tip is still shown.
                        newString = oldString;
                    }
                }
            }
            // The text already on the form is read first so that identical text does not cause
            // another SetToolTip call.
            string currentString = this.toolTip.GetToolTip(this);
            if (reset && !string.IsNullOrEmpty(currentString))
            {
                this.toolTip.SetToolTip(this, string.Empty);
                currentString = string.Empty;
            }
            // When reset cleared the tip, currentString is empty here, so any non-empty text is
            // set again.
            if (currentString != newString)
            {
                this.toolTip.SetToolTip(this, newString);
            }
        }

        /// <summary>
        /// Wraps one line so that each piece fits within specifiedByteCount bytes in
        /// Encoding.Default, placing '\n' between pieces and none after the last. It prefers to
        /// break after a space and falls back to a byte-counted cut when no piece ending at a space
        /// fits. Example with one byte per character and a limit of 5: "ab cd ef" becomes "ab \ncd
        /// ef". The first pass keeps "ab " (3 bytes) because "ab cd " needs 6; the second keeps the
        /// remainder "cd ef" (5 bytes).
        /// </summary>
        private string BreakLineForEachSpecifiedBytes(string source, int specifiedByteCount)
        {
            string result = string.Empty;
            // Bytes, not characters, are counted, so any character that this encoding stores in
            // more than one byte uses up more of the limit.
            Encoding encoding = Encoding.Default;
            int startPos = 0;
            int sourceLength = source.Length;
            // Each pass of this loop emits one piece and advances startPos by its length.
            while (startPos < sourceLength)
            {
                int length = 0;
                int byteCount = 0;
                // The inner loop tries ever longer candidates that end at a space and keeps in
                // length the longest one that fits. It ends when a candidate exceeds the limit or
                // no space is left to try.
                int spacePos = source.IndexOf(' ', startPos);
                while (spacePos >= 0 && byteCount <= specifiedByteCount)
                {
                    // The candidate runs from startPos through the space at spacePos, so the space
                    // stays at the end of the current piece.
                    string subStr = source.Substring(startPos, (spacePos - startPos) + 1);
                    byteCount = encoding.GetByteCount(subStr);
                    if (byteCount <= specifiedByteCount)
                    {
                        length = subStr.Length;
                    }
                    // When no later space exists, spacePos is set to the last character so that
                    // the whole remainder is tried once as a final candidate. Once the last
                    // character has been tried, -1 ends the loop.
                    if (spacePos + 1 < sourceLength)
                    {
                        spacePos = source.IndexOf(' ', spacePos + 1);
                        if (spacePos < 0)
                        {
                            spacePos = sourceLength - 1;
                        }
                    }
                    else
                    {
                        spacePos = -1;
                    }
                }
                // No candidate ending at a space fit, or the remainder has no space at all, so the
                // piece is cut by byte count instead.
                if (length == 0)
                {
                    // Starts from half the limit in characters, never more than what is left, then
                    // grows one character at a time until the byte count reaches the limit or the
                    // text runs out.
                    length = Math.Min(specifiedByteCount / 2, sourceLength - startPos);
                    string subStr = source.Substring(startPos, length);
                    int checkByteCount = encoding.GetByteCount(subStr);
                    while (checkByteCount < specifiedByteCount && startPos + length < sourceLength)
                    {
                        length++;
                        subStr = source.Substring(startPos, length);
                        checkByteCount = encoding.GetByteCount(subStr);
                    }
                    // The last step can pass the limit, for example when a character needing two
                    // bytes is added with one byte left, so that character is given back.
                    if (checkByteCount > specifiedByteCount)
                    {
                        length--;
                    }
                }
                // A following space, or a closing or separating punctuation mark in ASCII or
                // full-width form, is pulled onto this piece so that no line starts with it. This
                // can make the piece one character longer than the limit.
                if (startPos + length < sourceLength)
                {
                    char nextChar = source[startPos + length];
                    switch (nextChar)
                    {
                        case ' ':
                        case ',':
                        case '.':
                        case ':':
                        case ';':
                        case '>':
                        case '?':
                        case ']':
                        case '}':
                        case '\u3000':
                        case '、':
                        case '。':
                        case '」':
                        case '，':
                        case '．':
                        case '：':
                        case '；':
                        case '＞':
                        case '？':
                        case '］':
                        case '｝':
                            length++;
                            break;
                    }
                }
                // An opening bracket at the end of a piece is pushed to the next piece so it stays
                // with what it opens. A one-character piece is left alone.
                if (length > 1)
                {
                    char prevChar = source[startPos + length - 1];
                    switch (prevChar)
                    {
                        case '<':
                        case '[':
                        case '{':
                        case '「':
                        case '＜':
                        case '［':
                        case '｛':
                            length--;
                            break;
                    }
                }
                string subString = source.Substring(startPos, length);
                // Only a piece that has more text after it gets a line break, so the result never
                // ends with '\n'.
                if (startPos + length < sourceLength)
                {
                    subString += '\n';
                }
                result += subString;
                startPos += length;
            }
            return result;
        }

        /// <summary>
        /// Runs on mouse move during a drag. Returns false when no tracker is waiting for a drag,
        /// so the caller can handle the move another way. The last such tracker in the list drives
        /// the drag and receives the raw mouse event together with the sheet rotation.
        /// </summary>
        private bool MoveDrag(object sender, MouseEventArgs e)
        {
            Tracker tracker = null;
            for (int i = mListTracker.Count - 1; i >= 0 && tracker == null; i--)
            {
                tracker = mListTracker[i];
                if (!tracker.IsDragWaiting)
                {
                    tracker = null;
                }
            }
            if (tracker == null)
            {
                return false;
            }
            tracker.MouseMove(sender, e, this.SheetRotation);
            // In move mode, the difference between the driver's moving and target rectangles is
            // passed to every tracker, the driver included, so that all selected items follow as a
            // preview. Example: target at (10,20) and moving at (14,18), both the same size, give
            // Moving(4, -2, 0, 0). In other modes, only the driver's own MouseMove runs.
            if (tracker.MovingMode == Tracker.MovingModeTypes.Move)
            {
                Rectangle target = tracker.TargetRectangle;
                Rectangle moving = tracker.MovingRectangle;
                foreach (Tracker tmp in mListTracker)
                {
                    tmp.Moving(moving.X - target.X, moving.Y - target.Y, moving.Width - target.Width, moving.Height - target.Height);
                }
            }
            // True tells the caller the mouse move belonged to a drag.
            return true;
        }

        /// <summary>
        /// Finishes a drag on mouse-up. If a tracker is dragging, its result is applied to the
        /// layout inside one undo transaction. Otherwise, a click on a selected group without Shift
        /// or Ctrl selects the group member under the mouse. Returns true when either of these
        /// happened.
        /// </summary>
        private bool EndDrag(MouseEventArgs layoutMouseEventArgs)
        {
            Tracker tracker = null;
            LayoutItem selectedLayoutItem = null;
            bool result = false;
            // Shift and Ctrl are read from the current keyboard state, not from the mouse event.
            Keys modifierKeys = Control.ModifierKeys;
            bool shiftKeyState = (modifierKeys & Keys.Shift) == Keys.Shift;
            bool ctrlKeyState = (modifierKeys & Keys.Control) == Keys.Control;
            // The dragging tracker is searched from the end of the list; at most one is used.
            for (int i = mListTracker.Count - 1; i >= 0 && tracker == null; i--)
            {
                tracker = mListTracker[i];
                if (!tracker.IsDragging)
                {
                    tracker = null;
                }
            }
            // Looks for a click into a group. For a group tracker that saw the mouse-down,
            // UserItems is scanned from the end, and the first member of that group hit by the
            // mouse is kept. HitTest also gets the print count and whether the theme is a head or
            // tail label.
            for (int i = mListTracker.Count - 1; i >= 0 && selectedLayoutItem == null; i--)
            {
                Tracker tmpTracker = mListTracker[i];
                LayoutGroup tmpGroup = tmpTracker.LocatedItem as LayoutGroup;
                if (tmpTracker.IsMouseDownExisting && tmpGroup != null && !shiftKeyState && !ctrlKeyState)
                {
                    var userItems = this.mLayout.UserItems;
                    for (int j = userItems.Count - 1; j >= 0 && selectedLayoutItem == null; j--)
                    {
                        LayoutItem layoutItem = userItems[j];
                        bool inclusion = tmpGroup.Contains(layoutItem);
                        bool mouseOver = layoutItem.HitTest(layoutMouseEventArgs.Location, this.mFormThemeLayoutSetPrintCount, mTheme == FormThemeTypes.HeadLabel, mTheme == FormThemeTypes.TailLabel);
                        if (inclusion)
                        {
                            if (mouseOver)
                            {
                                selectedLayoutItem = layoutItem;
                            }
                        }
                    }
                }
            }
            // A running drag takes precedence over the click into a group.
            if (tracker != null)
            {
                result = true;
                LayoutUndoManager undoManager = this.mLayout.UndoManager;
                // Every change below is recorded in this transaction. The finally block commits it
                // even if a step throws, together with the items to reselect.
                LayoutUndoTransaction trans = undoManager.StartTransaction();
                List<ILayoutLocatedItem> selectedLocatedItems = new List<ILayoutLocatedItem>();
                try
                {
                    Tracker.MovingModeTypes movingMode = tracker.MovingMode;
                    switch (movingMode)
                    {
                        case Tracker.MovingModeTypes.Move:
                            Rectangle target = tracker.TargetRectangle;
                            Rectangle moving = tracker.MovingRectangle;
                            // selectedItems decides whether an item's link target is moving with
                            // it. changedSizes stores the relative sizes that this move must leave
                            // unchanged.
                            var selectedItems = GetSelectedLayoutItems();
                            Dictionary<LayoutItem, decimal> changedSizes = new Dictionary<LayoutItem, decimal>();
                            foreach (Tracker tmp in this.mListTracker)
                            {
                                bool passThroug = false;
                                bool soloDrag = false;
                                LayoutItem item = tmp.LocatedItem as LayoutItem;
                                LayoutGroup group = tmp.LocatedItem as LayoutGroup;
                                if (item != null)
                                {
                                    // An item placed relative to another item is handled according
                                    // to whether that linked item is also being dragged.
                                    if (item.LayoutFinder.IsEnabledVariableLabel)
                                    {
                                        LayoutItem linkedItem = item.LayoutFinder.GetLayoutItem(item.UnderlyingObject);
                                        if (linkedItem != null)
                                        {
                                            if (!selectedItems.Contains(linkedItem))
                                            {
                                                // The linked item stays where it is, so the gap from
                                                // its bottom to this item's top (YDot - linked YDot
                                                // - linked HeightDot) is stored in mm as
                                                // RelativeValue. This uses YDot as it stands before
                                                // this item's Moved call further down.
                                                item.RelativeValue = item.ConvertMeasureTypeFromDot(item.YDot - linkedItem.YDot - linkedItem.HeightDot, MeasureTypes.Mm);
                                            }
                                            else
                                            {
                                                // The linked item moves too, so only the horizontal
                                                // shift and the size change are applied here. The
                                                // vertical delta is dropped, and passThroug stops a
                                                // second move below.
                                                passThroug = true;
                                                tmp.Moved(moving.X - target.X, 0, moving.Width - target.Width, moving.Height - target.Height);
                                            }
                                        }
                                        // A frame whose height is tied to a selected item keeps
                                        // its relative height when that item's height may vary or
                                        // when the drag did not resize anything. The saved value
                                        // is put back after all moves.
                                        if (item is LayoutItemFrame)
                                        {
                                            LayoutItemFrame frameItem = item as LayoutItemFrame;
                                            LayoutItem linkedItemHeight = frameItem.LayoutFinder.GetLayoutItem(frameItem.UnderlyingObjectHeight);
                                            if (linkedItemHeight != null && selectedItems.Contains(linkedItemHeight) && (linkedItemHeight.IsEnabledHeight || moving.Height == target.Height))
                                            {
                                                changedSizes.Add(frameItem, frameItem.RelativeValueHeight);
                                            }
                                        }
                                        else if (item is LayoutItemLine)
                                        {
                                            // The same applies to a line's length, but only for
                                            // unrotated lines in Slash direction.
                                            LayoutItemLine lineItem = item as LayoutItemLine;
                                            LayoutItem linkedItemLength = lineItem.LayoutFinder.GetLayoutItem(lineItem.UnderlyingObjectLength);
                                            if (linkedItemLength != null &&
                                                lineItem.Rotation == RotationTypes.Rotation0 &&
                                                lineItem.Direction == LineDirectionTypes.Slash &&
                                                selectedItems.Contains(linkedItemLength) && (linkedItemLength.IsEnabledHeight || moving.Height == target.Height))
                                            {
                                                changedSizes.Add(lineItem, lineItem.RelativeValueLength);
                                            }
                                        }
                                    }
                                }
                                else if (group != null)
                                {
                                    // For a group, soloDrag is set once any member has a resolved
                                    // link; the group is then moved without its vertical delta.
                                    // Members in normalItems (unlinked, or linked to an unselected
                                    // item) get the vertical delta themselves. Linked members
                                    // whose linked item is selected get no vertical shift here.
                                    List<LayoutItem> normalItems = new List<LayoutItem>();
                                    foreach (LayoutItem childItem in group.AllLayoutItems)
                                    {
                                        if (childItem.LayoutFinder.IsEnabledVariableLabel)
                                        {
                                            LayoutItem linkedItem = childItem.LayoutFinder.GetLayoutItem(childItem.UnderlyingObject);
                                            if (linkedItem != null)
                                            {
                                                if (!selectedItems.Contains(linkedItem))
                                                {
                                                    normalItems.Add(childItem);
                                                    soloDrag = true;
                                                }
                                                else
                                                {
                                                    soloDrag = true;
                                                }
                                            }
                                            else
                                            {
                                                normalItems.Add(childItem);
                                            }
                                        }
                                        else
                                        {
                                            normalItems.Add(childItem);
                                        }
                                    }
                                    if (soloDrag)
                                    {
                                        foreach (LayoutItem childItem in normalItems)
                                        {
                                            // This Tracker is created only to apply Moved to one
                                            // member and is not added to mListTracker.
                                            Tracker tracker2 = new Tracker(childItem);
                                            tracker2.Moved(0, moving.Y - target.Y, 0, 0);
                                        }
                                    }
                                }
                                // Items already moved in the linked-item branch above are skipped
                                // here.
                                if (!passThroug)
                                {
                                    try
                                    {
                                        if (soloDrag)
                                        {
                                            tmp.Moved(moving.X - target.X, 0, moving.Width - target.Width, moving.Height - target.Height);
                                        }
                                        else
                                        {
                                            tmp.Moved(moving.X - target.X, moving.Y - target.Y, moving.Width - target.Width, moving.Height - target.Height);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failing move is shown in a message box and the loop
                                        // continues, so the other trackers are still moved and the
                                        // transaction still commits.
                                        MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    }
                                }
                                // Every tracked item is listed for reselection, whether its move
                                // succeeded or not.
                                selectedLocatedItems.Add(tmp.LocatedItem);
                            }
                            // After all moves, the saved relative values are restored and
                            // HeightDot is recomputed from the linked item, so the frame's height
                            // or the line's length follows its link rather than the drag.
                            foreach (LayoutItem item in changedSizes.Keys)
                            {
                                if (item is LayoutItemFrame)
                                {
                                    LayoutItemFrame frameItem = item as LayoutItemFrame;
                                    frameItem.RelativeValueHeight = changedSizes[item];
                                    frameItem.HeightDot = frameItem.RelativeHeightDot(frameItem.LayoutFinder.GetLayoutItem(frameItem.UnderlyingObjectHeight), frameItem.RelativeValueHeightDot);
                                }
                                else if (item is LayoutItemLine)
                                {
                                    LayoutItemLine lineItem = item as LayoutItemLine;
                                    lineItem.RelativeValueLength = changedSizes[item];
                                    lineItem.HeightDot = lineItem.RelativeHeightDot(lineItem.LayoutFinder.GetLayoutItem(lineItem.UnderlyingObjectLength), lineItem.RelativeValueLengthDot);
                                }
                            }
                            break;
                        // Column and row resizing act only on the driving tracker's item, by the
                        // distance its table line moved.
                        case Tracker.MovingModeTypes.TableColWidthChange:
                            int target2 = tracker.TargetTableLinePos;
                            int moving2 = tracker.MovingTableLinePos;
                            tracker.MovedTableColWidth(moving2 - target2);
                            selectedLocatedItems.Add(tracker.LocatedItem);
                            break;
                        case Tracker.MovingModeTypes.TableRowHeightChange:
                            int target3 = tracker.TargetTableLinePos;
                            int move = tracker.MovingTableLinePos;
                            tracker.MovedTableRowHeight(move - target3);
                            selectedLocatedItems.Add(tracker.LocatedItem);
                            break;
                    }
                }
                finally
                {
                    // Runs even after an exception, so the undo step and its reselection list are
                    // always recorded.
                    trans.SelectedLocatedItems = selectedLocatedItems;
                    undoManager.CommitTransaction(trans);
                }
                // Listeners are notified and the window is repainted only after the transaction
                // has been committed.
                this.OnSelectedItemChanged();
                this.Invalidate();
            }
            else if (selectedLayoutItem != null)
            {
                // Click into a group: the selection becomes that single member.
                result = true;
                List<ILayoutLocatedItem> tmpList = new List<ILayoutLocatedItem>();
                tmpList.Add(selectedLayoutItem);
                SelectLayoutObject(tmpList);
            }
            return result;
        }

        /// <summary>
        /// Nudges the selection with the arrow keys. A plain arrow moves the selection's bounding
        /// box to the next grid line in that direction; Ctrl plus an arrow moves it by one dot.
        /// Returns false with no change when nothing is selected or the key is not one of these
        /// eight combinations.
        /// </summary>
        private bool SetSelectedPosition(Keys key)
        {
            if (mListTracker.Count <= 0)
            {
                return false;
            }
            // Remaps the arrow so that it moves along the sheet as displayed. Only the KeyCode
            // bits are replaced, so modifiers such as Control stay. At 90 degrees Left becomes Up,
            // Up becomes Right, and so on; 180 reverses each direction, and 270 undoes the
            // 90-degree mapping.
            switch (this.SheetRotation)
            {
                case SheetRotationTypes.Rotation0:
                default:
                    break;
                case SheetRotationTypes.Rotation90:
                    switch (key & Keys.KeyCode)
                    {
                        case Keys.Left:
                            key &= ~Keys.KeyCode;
                            key |= Keys.Up;
                            break;
                        case Keys.Up:
                            key &= ~Keys.KeyCode;
                            key |= Keys.Right;
                            break;
                        case Keys.Right:
                            key &= ~Keys.KeyCode;
                            key |= Keys.Down;
                            break;
                        case Keys.Down:
                            key &= ~Keys.KeyCode;
                            key |= Keys.Left;
                            break;
                    }
                    break;
                case SheetRotationTypes.Rotation180:
                    switch (key & Keys.KeyCode)
                    {
                        case Keys.Left:
                            key &= ~Keys.KeyCode;
                            key |= Keys.Right;
                            break;
                        case Keys.Up:
                            key &= ~Keys.KeyCode;
                            key |= Keys.Down;
                            break;
                        case Keys.Right:
                            key &= ~Keys.KeyCode;
                            key |= Keys.Left;
                            break;
                        case Keys.Down:
                            key &= ~Keys.KeyCode;
                            key |= Keys.Up;
                            break;
                    }
                    break;
                case SheetRotationTypes.Rotation270:
                    switch (key & Keys.KeyCode)
                    {
                        case Keys.Left:
                            key &= ~Keys.KeyCode;
                            key |= Keys.Down;
                            break;
                        case Keys.Up:
                            key &= ~Keys.KeyCode;
                            key |= Keys.Left;
                            break;
                        case Keys.Right:
                            key &= ~Keys.KeyCode;
                            key |= Keys.Up;
                            break;
                        case Keys.Down:
                            key &= ~Keys.KeyCode;
                            key |= Keys.Right;
                            break;
                    }
                    break;
            }
            int xOffsetDot = 0;
            int yOffsetDot = 0;
            PrinterBasicInfo basicInfo = mLayout.Settings.PrinterInfo.BasicInfo;
            // The full key including modifiers is matched, so Shift or Alt combinations reach
            // default and return false.
            switch (key)
            {
                default:
                    return false;
                case Keys.Left:
                    // Example, assuming 10 dots per mm and GridIntervalX of 2 mm: a left edge at
                    // 45 dots is 4.5 mm. floor(2.25) = 2 gives a grid line at 4 mm = 40 dots, so
                    // the offset is 40 - 45 + 1 = -4 and the edge lands at 41, one dot past the
                    // grid dot.
                    Rectangle rectangleDot = GetSelectedItemsRectangleDot();
                    int leftInterval = (int)Math.Floor(basicInfo.DotToMm(rectangleDot.Left) / this.GridIntervalX);
                    double leftPos = this.GridIntervalX * leftInterval;
                    xOffsetDot = basicInfo.MmToDot((float)leftPos) - rectangleDot.Left + 1;
                    // Zero or a positive value means the edge is already at that grid line; with
                    // the edge at 41 in the example the offset is 0. The grid line one interval
                    // further left is used instead: 2 mm = 20 dots, offset -20.
                    if (xOffsetDot >= 0)
                    {
                        leftPos = this.GridIntervalX * (leftInterval - 1);
                        xOffsetDot = basicInfo.MmToDot((float)leftPos) - rectangleDot.Left + 1;
                    }
                    // If rounding still gives no leftward move, a single-dot step is used so the
                    // key always moves something.
                    if (xOffsetDot >= 0)
                    {
                        xOffsetDot = -1;
                    }
                    break;
                case Keys.Left | Keys.Control:
                    xOffsetDot = -1;
                    break;
                case Keys.Up:
                    // Same as Left, for the top edge with GridIntervalY.
                    rectangleDot = GetSelectedItemsRectangleDot();
                    int topInterval = (int)Math.Floor(basicInfo.DotToMm(rectangleDot.Top) / this.GridIntervalY);
                    double topPos = this.GridIntervalY * topInterval;
                    yOffsetDot = basicInfo.MmToDot((float)topPos) - rectangleDot.Top + 1;
                    if (yOffsetDot >= 0)
                    {
                        topPos = this.GridIntervalY * (topInterval - 1);
                        yOffsetDot = basicInfo.MmToDot((float)topPos) - rectangleDot.Top + 1;
                    }
                    if (yOffsetDot >= 0)
                    {
                        yOffsetDot = -1;
                    }
                    break;
                case Keys.Up | Keys.Control:
                    yOffsetDot = -1;
                    break;
                case Keys.Right:
                    // Right uses Ceiling and the exclusive Right edge. With 10 dots per mm and a 2
                    // mm grid, Right at 45 gives ceil(2.25) = 3, 6 mm = 60 dots and an offset of
                    // 16, so Right becomes 61. Zero or less moves on one more interval, and
                    // failing that the step is +1.
                    rectangleDot = GetSelectedItemsRectangleDot();
                    int rightInterval = (int)Math.Ceiling(basicInfo.DotToMm(rectangleDot.Right) / this.GridIntervalX);
                    double rightPos = this.GridIntervalX * rightInterval;
                    xOffsetDot = basicInfo.MmToDot((float)rightPos) - rectangleDot.Right + 1;
                    if (xOffsetDot <= 0)
                    {
                        rightPos = this.GridIntervalX * (rightInterval + 1);
                        xOffsetDot = basicInfo.MmToDot((float)rightPos) - rectangleDot.Right + 1;
                    }
                    if (xOffsetDot <= 0)
                    {
                        xOffsetDot = 1;
                    }
                    break;
                case Keys.Right | Keys.Control:
                    xOffsetDot = 1;
                    break;
                case Keys.Down:
                    // Same as Right, for the bottom edge with GridIntervalY.
                    rectangleDot = GetSelectedItemsRectangleDot();
                    int bottomInterval = (int)Math.Ceiling(basicInfo.DotToMm(rectangleDot.Bottom) / this.GridIntervalY);
                    double bottomPos = this.GridIntervalY * bottomInterval;
                    yOffsetDot = basicInfo.MmToDot((float)bottomPos) - rectangleDot.Bottom + 1;
                    if (yOffsetDot <= 0)
                    {
                        bottomPos = this.GridIntervalY * (bottomInterval + 1);
                        yOffsetDot = basicInfo.MmToDot((float)bottomPos) - rectangleDot.Bottom + 1;
                    }
                    if (yOffsetDot <= 0)
                    {
                        yOffsetDot = 1;
                    }
                    break;
                case Keys.Down | Keys.Control:
                    yOffsetDot = 1;
                    break;
            }
            if (xOffsetDot == 0 && yOffsetDot == 0)
            {
                return false;
            }

            // As in EndDrag, one transaction records the whole nudge and is committed in finally
            // together with the items to reselect.
            LayoutUndoManager undoManager = this.mLayout.UndoManager;
            LayoutUndoTransaction trans = undoManager.StartTransaction();
            List<ILayoutLocatedItem> selectedLocatedItems = new List<ILayoutLocatedItem>();
            try
            {
                var selectedItems = GetSelectedLayoutItems();
                Dictionary<LayoutItem, decimal> changedSizes = new Dictionary<LayoutItem, decimal>();
                foreach (Tracker tracker in this.mListTracker)
                {
                    ILayoutLocatedItem item = tracker.LocatedItem;

                    // A horizontal shift is added directly to each item's XDot.
                    if (xOffsetDot != 0)
                    {
                        item.XDot += xOffsetDot;
                    }

                    // For a vertical shift, linked frame heights and line lengths are saved before
                    // the move and restored afterwards. A nudge never resizes, so unlike the drag
                    // path no IsEnabledHeight check is needed.
                    if (yOffsetDot != 0)
                    {
                        LayoutItem testItem = item as LayoutItem;
                        if (testItem is LayoutItemFrame)
                        {
                            LayoutItemFrame frameItem = testItem as LayoutItemFrame;
                            LayoutItem linkedItemHeight = frameItem.LayoutFinder.GetLayoutItem(frameItem.UnderlyingObjectHeight);
                            if (linkedItemHeight != null && selectedItems.Contains(linkedItemHeight))
                            {
                                changedSizes.Add(frameItem, frameItem.RelativeValueHeight);
                            }
                        }
                        else if (testItem is LayoutItemLine)
                        {
                            LayoutItemLine lineItem = testItem as LayoutItemLine;
                            LayoutItem linkedItemLength = lineItem.LayoutFinder.GetLayoutItem(lineItem.UnderlyingObjectLength);
                            if (linkedItemLength != null &&
                                lineItem.Rotation == RotationTypes.Rotation0 &&
                                lineItem.Direction == LineDirectionTypes.Slash &&
                                selectedItems.Contains(linkedItemLength))
                            {
                                changedSizes.Add(lineItem, lineItem.RelativeValueLength);
                            }
                        }
                        // The vertical shift goes through MoveYDot instead of adding to YDot
                        // directly.
                        this.MoveYDot(yOffsetDot, item);
                    }
                    selectedLocatedItems.Add(item);
                }

                // Restores the saved relative sizes and recomputes HeightDot from each linked
                // item, as EndDrag does.
                foreach (LayoutItem item in changedSizes.Keys)
                {
                    if (item is LayoutItemFrame)
                    {
                        LayoutItemFrame frameItem = item as LayoutItemFrame;
                        frameItem.RelativeValueHeight = changedSizes[item];
                        frameItem.HeightDot = frameItem.RelativeHeightDot(frameItem.LayoutFinder.GetLayoutItem(frameItem.UnderlyingObjectHeight), frameItem.RelativeValueHeightDot);
                    }
                    else if (item is LayoutItemLine)
                    {
                        LayoutItemLine lineItem = item as LayoutItemLine;
                        lineItem.RelativeValueLength = changedSizes[item];
                        lineItem.HeightDot = lineItem.RelativeHeightDot(lineItem.LayoutFinder.GetLayoutItem(lineItem.UnderlyingObjectLength), lineItem.RelativeValueLengthDot);
                    }
                }
            }
            finally
            {
                trans.SelectedLocatedItems = selectedLocatedItems;
                undoManager.CommitTransaction(trans);
            }

            this.OnSelectedItemChanged();
            return true;
        }

        /// <summary>
        /// Moves the selection to the next object, or to the previous one when reverse is true;
        /// this works by reversing copies of LocatedItems and UserItems so the same forward logic
        /// serves both. The selection is replaced by one tracker. When there is no next object, it
        /// returns false and leaves the selection unchanged.
        /// </summary>
        private bool SelectNextItem(bool reverse)
        {
            ILayoutLocatedItem itemNext;
            var itemsLocated = new List<ILayoutLocatedItem>(this.mLayout.LocatedItems);
            var itemsUser = new List<LayoutItem>(this.mLayout.UserItems);
            if (reverse)
            {
                itemsLocated.Reverse();
                itemsUser.Reverse();
            }
            ILayoutLocatedItem itemCurrent = null;
            // The current item is the one some tracker holds. It is looked up first among the
            // located items, then among the user items (which include group members). Both scans
            // run from the end of their list.
            for (int i = itemsLocated.Count - 1; i >= 0 && itemCurrent == null; i--)
            {
                ILayoutLocatedItem tmpItem = itemsLocated[i];
                foreach (Tracker tmpTracker in this.mListTracker)
                {
                    if (tmpItem == tmpTracker.LocatedItem)
                    {
                        itemCurrent = tmpItem;
                    }
                }
            }
            for (int i = itemsUser.Count - 1; i >= 0 && itemCurrent == null; i--)
            {
                LayoutItem tmpItem = itemsUser[i];
                foreach (Tracker tmpTracker in this.mListTracker)
                {
                    if (tmpItem == tmpTracker.LocatedItem)
                    {
                        itemCurrent = tmpItem;
                    }
                }
            }
            if (itemCurrent is LayoutGroup)
            {
                // A group that is the only selection is entered: the next object is the member
                // that comes earliest in itemsUser order, or none if no member is listed there.
                if (mListTracker.Count == 1)
                {
                    LayoutGroup group = (LayoutGroup)itemCurrent;
                    int currentIndex = int.MaxValue;
                    foreach (LayoutItem tmpItem in group.AllLayoutItems)
                    {
                        int tmpIndex = itemsUser.IndexOf(tmpItem);
                        if (tmpIndex >= 0)
                        {
                            currentIndex = Math.Min(currentIndex, tmpIndex);
                        }
                    }
                    if (currentIndex == int.MaxValue)
                    {
                        itemNext = null;
                    }
                    else
                    {
                        itemNext = itemsUser[currentIndex];
                    }
                }
                else
                {
                    // With several objects selected, the object after the group among the located
                    // items is chosen, wrapping to the first.
                    int currentIndex = itemsLocated.IndexOf(itemCurrent);
                    if (currentIndex >= 0)
                    {
                        int nextIndex = currentIndex + 1;
                        if (nextIndex >= itemsLocated.Count)
                        {
                            nextIndex = 0;
                        }
                        itemNext = itemsLocated[nextIndex];
                    }
                    else
                    {
                        itemNext = null;
                    }
                }
            }
            else if (itemCurrent is LayoutItem)
            {
                // A top-level item moves on to the next located item, wrapping back to index 0
                // after the last one.
                int currentIndex = itemsLocated.IndexOf(itemCurrent);
                if (currentIndex >= 0)
                {
                    int nextIndex = Math.Max(0, currentIndex + 1);
                    if (nextIndex >= itemsLocated.Count)
                    {
                        nextIndex = 0;
                    }
                    itemNext = itemsLocated[nextIndex];
                }
                else
                {
                    // An item that is not among the located items is treated as a group member,
                    // and its group is found in mLayout.Groups.
                    LayoutGroup parentGroup = null;
                    foreach (LayoutGroup tmpGroup in mLayout.Groups)
                    {
                        if (tmpGroup.Contains(itemCurrent))
                        {
                            parentGroup = tmpGroup;
                            break;
                        }
                    }
                    if (parentGroup == null)
                    {
                        itemNext = null;
                    }
                    else
                    {
                        // The next object is the member with the smallest user index after the
                        // current one. Example: members at indexes 2, 5 and 7 with current 5 give
                        // 7; with current 7 nothing is later, so the group is left.
                        int nextUserIndex = int.MaxValue;
                        int parentIndex = itemsUser.IndexOf((LayoutItem)itemCurrent);
                        foreach (LayoutItem tmpItem in parentGroup.AllLayoutItems)
                        {
                            int tmpIndex = itemsUser.IndexOf(tmpItem);
                            if (parentIndex < tmpIndex)
                            {
                                nextUserIndex = Math.Min(nextUserIndex, tmpIndex);
                            }
                        }
                        if (nextUserIndex == int.MaxValue)
                        {
                            // Leaving the group: the object after the parent group among the
                            // located items is chosen, wrapping to the first.
                            int groupIndex = itemsLocated.IndexOf(parentGroup);
                            if (groupIndex >= 0)
                            {
                                int nextIndex = groupIndex + 1;
                                if (nextIndex >= itemsLocated.Count)
                                {
                                    nextIndex = 0;
                                }
                                itemNext = itemsLocated[nextIndex];
                            }
                            else
                            {
                                itemNext = null;
                            }
                        }
                        else
                        {
                            itemNext = itemsUser[nextUserIndex];
                        }
                    }
                }
            }
            else
            {
                // With nothing selected, the first located item is chosen; when reverse is true
                // this is the last one in original order.
                if (itemsLocated.Count > 0)
                {
                    itemNext = itemsLocated[0];
                }
                else
                {
                    itemNext = null;
                }
            }
            if (itemNext == null)
            {
                return false;
            }
            else
            {
                // The whole selection is replaced by a single tracker for the chosen object, then
                // OnAfterSelect runs and the window is repainted.
                this.mListTracker.Clear();
                new Tracker(itemNext);
                this.mListTracker.Add(new Tracker(itemNext));
                this.OnAfterSelect();
                this.Invalidate();
                return true;
            }
        }
        #endregion
    }
}
