/*
 * Provides the abstract base for anything placed on a label layout, whose persisted geometry and
 * attributes live in a LayoutFileItem while this class exposes them in printer dots, in the
 * configured unit of length and, through the LayoutItemFinder, in display pixels with rotation
 * applied. Most setters compare against the stored value, open an undo transaction from the
 * finder's UndoManager, write through SetFieldValue as a named-field command and commit in a
 * finally block; with no undo manager the change applies at once and raises ReDrawItem. In
 * variable-label layouts an item can sit a relative distance below an UnderlyingObject, and moves
 * or resizes ripple to dependent items through SetSize and ResetRelativePositionObject, guarded by
 * IsUseRelativePositionNotReferenceCircular. Renaming an item rewrites references to its name in
 * other items, groups, input displays, print history, condition tables and the search-barcode
 * setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using DalleTro.PrinterInfos;
using DalleTro.Files;
using DalleTro.PropertyDisplay;
using DalleTro.Finder;
using DalleTro.Undo;
using DalleTro.Language;
using DalleTro.Projects;

namespace DalleTro.Elements
{
    /// <summary>
    /// Serializable, but the finder link and the change flags are NonSerialized, so after
    /// deserialization LayoutFinder must be assigned before anything that goes through Settings,
    /// UndoManager or the coordinate conversions. Settings and most finder lookups return null or
    /// zero without it, but members such as XDotMin, Section and ClientRectangle dereference it
    /// directly.
    /// </summary>
    [Serializable]
    public abstract class LayoutItem : MarshalByRefObject, ILayoutLocatedItem, ICloneable
    {
        /// <summary>
        /// Raised only by OnRedrawItem, which SetFieldValue calls when a change is applied without
        /// an undo transaction; with a transaction, the transaction handles the change and no
        /// redraw is raised here. ClearDelegate drops all subscribers at once.
        /// </summary>
        public event System.EventHandler ReDrawItem;
        //図形のレイアウト情報
        [NonSerialized()]
        LayoutItemFinder mLayoutFinder;

        //親レイアウトファイル
        protected LayoutFileItem mLayoutFileItem;

        /// <summary>
        /// Set to true by SetFieldValue whenever a field command reports success, and only cleared
        /// from outside through IsChanged, so it accumulates across any number of edits until a
        /// caller resets it.
        /// </summary>
        [NonSerialized()]
        protected bool mIsChanged = false;
        /// <summary>
        /// The detail-dialog flags and the difference value are only stored and exposed through the
        /// IsChangedDetailDialog* properties; no logic in this class reads them.
        /// </summary>
        [NonSerialized()]
        protected bool mIsChangedDetailDialogItalic = false;
        [NonSerialized()]
        protected bool mIsChangedDetailDialogItalicValue = false;
        [NonSerialized()]
        protected bool mIsChangedDetailDialogBold = false;
        [NonSerialized()]
        protected bool mIsChangedDetailDialogUseRectangleAdjust = false;
        [NonSerialized()]
        protected bool mIsChangedDetailDialogRectangleAdjust = false;
        /// <summary>
        /// Holds an int despite the IsChanged prefix; it is exposed through
        /// changedDetailDialogRectangleAdjustDifference.
        /// </summary>
        [NonSerialized()]
        protected int mIsChangedDetailDialogRectangleAdjustDifference = 0;
        /// <summary>
        /// Printer number of the device the stored dot values were laid out for. ChangePrinter
        /// compares it with the new device and rewrites it through SetFieldValue by the literal
        /// field name "mPrinterNo", so renaming this field would break that undoable write.
        /// </summary>
        protected int mPrinterNo;
        /// <summary>
        /// Device type string paired with mPrinterNo; empty when no input device is configured.
        /// ChangePrinter writes it by the literal name "mInputDeviceType", so the field name must
        /// stay as it is.
        /// </summary>
        protected string mInputDeviceType;

        //印刷条件の色
        Color mPrintColor;
        /// <summary>
        /// Together with mPrintColor these colours form the palette for print-condition states;
        /// both constructors set the same defaults and the properties below overwrite them freely.
        /// This class only stores them and never reads them itself.
        /// </summary>
        Color mNoPrintColor;
        Color mNoDataColor;
        Color mErrorColor;
        Color mDataSetColor;
        Color mSearchBarcodeColor;

        /// <summary>
        /// Plain flag toggled by callers through IsDragging; nothing in this class reads it.
        /// </summary>
        bool mIsDragging;

        /// <summary>
        /// Builds an item with a fresh file item. mLayoutFinder is assigned first because the
        /// PrinterInfo and InputDeviceInfo lookups below go through Settings, which reads the
        /// finder.
        /// </summary>
        public LayoutItem(LayoutItemFinder layoutFinder)
        {
            mLayoutFinder = layoutFinder;
            // Calls the abstract factory from the constructor, so a derived override runs before
            // the derived constructor body and cannot rely on its own instance fields being
            // initialised yet.
            mLayoutFileItem = this.CreateLayoutFileItem();
            mIsChanged = false;

            mIsChangedDetailDialogItalic = false;
            mIsChangedDetailDialogItalicValue = false;
            mIsChangedDetailDialogBold = false;
            mIsChangedDetailDialogUseRectangleAdjust = false;
            mIsChangedDetailDialogRectangleAdjust = false;
            mIsChangedDetailDialogRectangleAdjustDifference = 0;

            // 印刷条件の色
            mPrintColor = Color.Black;
            mNoPrintColor = Color.Gray;
            mNoDataColor = Color.Blue;
            mErrorColor = Color.Red;
            mDataSetColor = Color.Yellow;
            mSearchBarcodeColor = Color.Green;

            // No drawing has happened yet, so there is no message to report.
            mLastDrawingMessage = null;

            //デバイスOFFの印字設定で印字するとプリンタ番号と入力デバイス名がクリアされるので現在の値に入れておく
            PrinterInfo printerInfo = this.PrinterInfo;
            // With no finder, no settings or no printer, the number falls back to 0; ChangePrinter
            // later uses this value to look up the current density.
            if (printerInfo == null) mPrinterNo = 0;
            else mPrinterNo = printerInfo.No;

            // An absent input device leaves the type as String.Empty, which ChangePrinter compares
            // against the new device's DeviceTypeString.
            InputDeviceInfo currentInputDeviceInfo = this.InputDeviceInfo;
            if (currentInputDeviceInfo == null) mInputDeviceType = String.Empty;
            else mInputDeviceType = currentInputDeviceInfo.DeviceTypeString;

            mIsDragging = false;
        }

        /// <summary>
        /// Wraps an existing file item, for example one read from a layout file; the reference is
        /// kept as given, so edits through this item change that same object. The detail-dialog
        /// flags keep their field-initialiser values of false.
        /// </summary>
        public LayoutItem(LayoutFileItem fileItem, LayoutItemFinder layoutFinder)
        {
            mLayoutFinder = layoutFinder;
            mLayoutFileItem = fileItem;
            mIsChanged = false;

            // 印刷条件の色
            mPrintColor = Color.Black;
            mNoPrintColor = Color.Gray;
            mNoDataColor = Color.Blue;
            mErrorColor = Color.Red;
            mDataSetColor = Color.Yellow;
            mSearchBarcodeColor = Color.Green;

            mLastDrawingMessage = null;

            //デバイスOFFの印字設定で印字するとプリンタ番号と入力デバイス名がクリアされるので現在の値に入れておく
            PrinterInfo printerInfo = this.PrinterInfo;
            if (printerInfo == null) mPrinterNo = 0;
            else mPrinterNo = printerInfo.No;

            InputDeviceInfo currentInputDeviceInfo = this.InputDeviceInfo;
            if (currentInputDeviceInfo == null) mInputDeviceType = String.Empty;
            else mInputDeviceType = currentInputDeviceInfo.DeviceTypeString;

            mIsDragging = false;
        }

        /// <summary>
        /// MarshalByRefObject.MemberwiseClone(false) gives the copy a new remoting identity; every
        /// other field is copied shallowly, so the clone shares the finder and starts with the same
        /// ReDrawItem invocation list.
        /// </summary>
        public virtual object Clone()
        {
            LayoutItem obj = (LayoutItem)this.MemberwiseClone(false);

            // The file item is cloned separately so that geometry and name changes on the clone do
            // not write into the original's persisted data.
            if (mLayoutFileItem != null) obj.mLayoutFileItem = (LayoutFileItem)mLayoutFileItem.Clone();
            return obj;
        }

        /// <summary>
        /// Only the single-argument constructor uses this factory; the other constructor receives
        /// its file item ready-made.
        /// </summary>
        protected abstract LayoutFileItem CreateLayoutFileItem();

        /// <summary>
        /// Supplied by each concrete item type; nothing in this class reads it.
        /// </summary>
        [Browsable(false)]
        public abstract string DefaultName
        {
            get;
        }

        /// <summary>
        /// The setter re-links an item to a finder, for example after deserialization, since the
        /// field is not serialized.
        /// </summary>
        [Browsable(false)]
        public LayoutItemFinder LayoutFinder
        {
            get { return mLayoutFinder; }
            set { mLayoutFinder = value; }
        }

        /// <summary>
        /// Identifies which set-print page an ordinary item belongs to. HitTest, IsSameLabel,
        /// IsInSheet and SetLayoutFile all compare or branch on this value, and IsSetPrintItem
        /// treats any value other than 1 as a set-print item.
        /// </summary>
        [Browsable(false)]
        public int SetPrintCount
        {
            get { return mLayoutFileItem.SetPrintCount; }
            set
            {
                int oldSetPrintCount = mLayoutFileItem.SetPrintCount;
                if (oldSetPrintCount != value)
                {
                    // StartTransaction returns null when there is no finder or undo manager;
                    // SetFieldValue then applies the command directly and CommitTransaction
                    // ignores the null, so the same code path works with and without undo.
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        // The field is addressed by its name string, so this literal must match
                        // the LayoutFileItem member for the command to find it and for undo to
                        // restore it.
                        this.SetFieldValue(transaction, mLayoutFileItem, "SetPrintCount", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }

        /// <summary>
        /// Marks the item as part of the head label. HitTest and IsSameLabel check this flag before
        /// TailLabelItem, and SetLayoutFile files such items under AnotherItems.
        /// </summary>
        [Browsable(false)]
        public bool HeadLabelItem
        {
            get { return mLayoutFileItem.HeadLabelItem; }
            set
            {
                bool wkHeadLabelItem = mLayoutFileItem.HeadLabelItem;
                if (wkHeadLabelItem != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        this.SetFieldValue(transaction, mLayoutFileItem, "HeadLabelItem", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }

        /// <summary>
        /// Marks the item as part of the tail label; it is only consulted when HeadLabelItem is
        /// false, both in HitTest and in IsSameLabel.
        /// </summary>
        [Browsable(false)]
        public bool TailLabelItem
        {
            get { return mLayoutFileItem.TailLabelItem; }
            set
            {
                bool wkTailLabelItem = mLayoutFileItem.TailLabelItem;
                if (wkTailLabelItem != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        this.SetFieldValue(transaction, mLayoutFileItem, "TailLabelItem", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }
        /// <summary>
        /// True for any count other than 1, so 0 and 2 both count as set-print items, while 1 marks
        /// an ordinary single-page item.
        /// </summary>
        [Browsable(false)]
        public bool IsSetPrintItem
        {
            get { return this.SetPrintCount != 1; }
        }
        /// <summary>
        /// Convenience test for an item on either the head or the tail label.
        /// </summary>
        [Browsable(false)]
        public bool IsHeadOrTailLabelItem
        {
            get { return this.HeadLabelItem || this.TailLabelItem; }
        }

        /// <summary>
        /// Returns the stored X shifted right by the printer's unprintable margin minus the label
        /// gap, on the side chosen by print direction: InvalidRight when printing backward,
        /// InvalidLeft when printing forward, and only when the printer's base point is Left. For
        /// example, a 2.0 mm margin minus a 0.5 mm gap leaves 1.5 mm; at 8 dots per mm that adds 12
        /// dots, turning a stored 100 into 112. The setter subtracts the same amount, so the two
        /// directions round-trip.
        /// </summary>
        [Browsable(false)]
        public int XDot
        {
            get
            {
                PrintDirections currentPrintDirection;
                LayoutSettings layoutSetting = Settings;
                bool isFlipInvalidAround;
                // Without settings the direction defaults to Forward, but both branches below also
                // require non-null settings, so the raw stored X is returned unchanged.
                if (layoutSetting == null)
                {
                    currentPrintDirection = PrintDirections.Forward;
                    isFlipInvalidAround = false;
                }
                else
                {
                    currentPrintDirection = layoutSetting.PrintDirection;
                    isFlipInvalidAround = layoutSetting.IsFlipInvalidAround;
                }
                int retX = mLayoutFileItem.X;
                if (currentPrintDirection == PrintDirections.Backward && layoutSetting != null)
                {
                    PrinterInfo printerInfo = layoutSetting.PrinterInfo;
                    if (printerInfo != null)
                    {
                        decimal invalidForRightOrBottom;
                        PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
                        // A base point other than Left zeroes the margin, so no shift is applied
                        // at all.
                        if (printerBasicInfo.BasePoint(isFlipInvalidAround) == PrinterBasePointType.Left)
                        {
                            invalidForRightOrBottom = printerInfo.AreaInfo.InvalidRight(isFlipInvalidAround);
                        }
                        else
                        {
                            invalidForRightOrBottom = 0;
                        }
                        // The gap is subtracted only from a positive margin, and the second test
                        // drops a result that is zero or negative, so the shift can only move X
                        // right and never left.
                        if (invalidForRightOrBottom > 0)
                        {
                            invalidForRightOrBottom -= layoutSetting.LabelGapL;
                        }
                        if (invalidForRightOrBottom > 0)
                        {
                            retX += printerBasicInfo.MmToDot((float)invalidForRightOrBottom);
                        }
                    }
                }
                else if (currentPrintDirection == PrintDirections.Forward && layoutSetting != null)
                {
                    PrinterInfo printerInfo = layoutSetting.PrinterInfo;
                    if (printerInfo != null)
                    {
                        decimal invalidForLeft;
                        PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
                        if (printerBasicInfo.BasePoint(isFlipInvalidAround) == PrinterBasePointType.Left)
                        {
                            invalidForLeft = printerInfo.AreaInfo.InvalidLeft(isFlipInvalidAround);
                        }
                        else
                        {
                            invalidForLeft = 0;
                        }
                        if (invalidForLeft > 0)
                        {
                            invalidForLeft -= layoutSetting.LabelGapL;
                        }
                        if (invalidForLeft > 0)
                        {
                            retX += printerBasicInfo.MmToDot((float)invalidForLeft);
                        }
                    }
                }
                return retX;
            }
            // Inverse of the getter: the same margin-minus-gap shift is removed from the requested
            // value before it is compared with and written to the stored X.
            set
            {
                PrintDirections currentPrintDirection;
                LayoutSettings layoutSetting = Settings;
                bool isFlipInvalidAround;
                if (layoutSetting == null)
                {
                    currentPrintDirection = PrintDirections.Forward;
                    isFlipInvalidAround = false;
                }
                else
                {
                    currentPrintDirection = layoutSetting.PrintDirection;
                    isFlipInvalidAround = layoutSetting.IsFlipInvalidAround;
                }
                if (currentPrintDirection == PrintDirections.Backward && layoutSetting != null)
                {
                    PrinterInfo printerInfo = layoutSetting.PrinterInfo;
                    if (printerInfo != null)
                    {
                        decimal invalidForRightOrBottom;
                        PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
                        if (printerBasicInfo.BasePoint(isFlipInvalidAround) == PrinterBasePointType.Left)
                        {
                            invalidForRightOrBottom = printerInfo.AreaInfo.InvalidRight(isFlipInvalidAround);
                        }
                        else
                        {
                            invalidForRightOrBottom = 0;
                        }
                        if (invalidForRightOrBottom > 0)
                        {
                            invalidForRightOrBottom -= layoutSetting.LabelGapL;
                        }
                        if (invalidForRightOrBottom > 0)
                        {
                            value -= printerBasicInfo.MmToDot((float)invalidForRightOrBottom);
                        }
                    }
                }
                else if (currentPrintDirection == PrintDirections.Forward && layoutSetting != null)
                {
                    PrinterInfo printerInfo = layoutSetting.PrinterInfo;
                    if (printerInfo != null)
                    {
                        decimal invalidForLeft;
                        PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
                        if (printerBasicInfo.BasePoint(isFlipInvalidAround) == PrinterBasePointType.Left)
                        {
                            invalidForLeft = printerInfo.AreaInfo.InvalidLeft(isFlipInvalidAround);
                        }
                        else
                        {
                            invalidForLeft = 0;
                        }
                        if (invalidForLeft > 0)
                        {
                            invalidForLeft -= layoutSetting.LabelGapL;
                        }
                        if (invalidForLeft > 0)
                        {
                            value -= printerBasicInfo.MmToDot((float)invalidForLeft);
                        }
                    }
                }

                // The comparison uses the de-offset value, so assigning back the XDot that was
                // just read is a no-op and opens no transaction.
                int oldX = mLayoutFileItem.X;
                if (oldX != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        this.SetFieldValue(transaction, mLayoutFileItem, "X", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }

        /// <summary>
        /// Allows placement up to one full sheet width to the left of the origin. Settings must be
        /// non-null here because SheetWidth is read before any null check; for a 50 mm sheet at 8
        /// dots per mm this gives -400.
        /// </summary>
        [Browsable(false)]
        public int XDotMin
        {
            get
            {
                return -(this.ConvertMeasureTypeToDot(this.Settings.SheetWidth, MeasureTypes.Mm));
            }
        }

        /// <summary>
        /// Allows placement up to two sheet widths to the right; for the same 50 mm sheet at 8 dots
        /// per mm the limit is 800 dots.
        /// </summary>
        [Browsable(false)]
        public int XDotMax
        {
            get
            {
                return (this.ConvertMeasureTypeToDot(this.Settings.SheetWidth * 2, MeasureTypes.Mm));
            }
        }

        /// <summary>
        /// Unlike XDot, the getter returns the stored Y with no print-direction offset.
        /// </summary>
        [Browsable(false)]
        public virtual int YDot
        {
            get
            {
                return mLayoutFileItem.Y;
            }
            // In variable-label layouts the requested Y is not always honoured. If the stored Y
            // differs from the position derived from the underlying object, the item snaps to that
            // derived position; otherwise the request is accepted and a new RelativeValue is
            // derived from it, so dragging an item changes its gap rather than detaching it.
            set
            {
                // 可変ラベルで下から上に移動（移動後の座標が負）の場合、置くY座標は0以下を許容
                int oldY = mLayoutFileItem.Y;
                // RelativeYDot returns the current YDot unless the layout is variable, the
                // reference chain has no cycle and the underlying object exists, in which case it
                // returns that object's bottom plus RelativeValue in dots.
                int tempRelativeYDot = this.RelativeYDot(this);
                bool isSubForRelativeValue = false;
                decimal relativeValue = 0;

                if (oldY != tempRelativeYDot)
                {
                    // The stored position is stale against its reference, so the item is re-placed
                    // there and the caller's value is discarded.
                    value = tempRelativeYDot;
                }
                else
                {
                    if (this.IsVariableLabel)
                    {
                        LayoutItem wkUnderlyingObject = this.LayoutFinder.GetLayoutItem(this.UnderlyingObject);
                        if (wkUnderlyingObject != null)
                        {
                            // The new gap is measured from the underlying object's bottom edge.
                            // With an underlying Y of 100 and height 40 (bottom 140), a requested
                            // Y of 160 gives 20 dots, which is 2.5 mm at 8 dots per mm.
                            relativeValue = this.ConvertMeasureTypeFromDot(value - (wkUnderlyingObject.YDot + wkUnderlyingObject.HeightDot), MeasureTypes.Mm);
                            isSubForRelativeValue = true;
                        }
                    }
                }

                if (oldY != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        // Y is written before RelativeValue so that the RelativeValue setter,
                        // which re-derives YDot from the gap, compares against the new position
                        // instead of the old one.
                        this.SetFieldValue(transaction, mLayoutFileItem, "Y", value);
                        if (isSubForRelativeValue)
                        {
                            this.RelativeValue = relativeValue;
                        }
                        // Items placed relative to this one are moved too, in Design mode and
                        // within the same transaction, so one undo step covers the whole chain.
                        if (this.IsVariableLabel)
                        {
                            this.ResetRelativePositionObject(
                                    this,
                                    this.LayoutFinder.UserRelativeItems,
                                    transaction,
                                    EditMode.Design,
                                    false);
                        }
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }

        /// <summary>
        /// One sheet height above the origin is the lowest allowed Y; Settings must be non-null.
        /// </summary>
        [Browsable(false)]
        public int YDotMin
        {
            get
            {
                return -(this.ConvertMeasureTypeToDot(this.Settings.SheetHeight, MeasureTypes.Mm));
            }
        }

        /// <summary>
        /// Variable labels may grow up to SheetHeightMax, so the allowed range is widened to that
        /// maximum; other layouts allow twice the sheet height.
        /// </summary>
        [Browsable(false)]
        public int YDotMax
        {
            get
            {
                // 可変ラベルの場合、設定可能範囲を上限値まで拡げてリアルタイムで確認できるようする（実サイズを超える範囲の指定はエラー扱い）
                if (this.IsVariableLabel)
                {
                    return (this.ConvertMeasureTypeToDot(this.Settings.SheetHeightMax, MeasureTypes.Mm));
                }
                else
                {
                    return (this.ConvertMeasureTypeToDot(this.Settings.SheetHeight * 2, MeasureTypes.Mm));
                }
            }
        }

        /// <summary>
        /// Design-time form of the relative position: it checks this item's IsVariableLabel, but
        /// walks targetItem's UnderlyingObject. The reference list starts with the target itself,
        /// so an underlying object that refers back to the target through any chain is rejected as
        /// circular, and the target's current YDot is returned unchanged.
        /// </summary>
        protected int RelativeYDot(LayoutItem targetItem)
        {
            int retVal = targetItem.YDot;
            if (this.IsVariableLabel)
            {
                LayoutItem wkUnderlyingObject = this.LayoutFinder.GetLayoutItem(targetItem.UnderlyingObject);
                List<LayoutItem> wkReferenceItems = new List<LayoutItem>();
                wkReferenceItems.Add(targetItem);
                if (IsUseRelativePositionNotReferenceCircular(wkUnderlyingObject, wkReferenceItems))
                {
                    if (wkUnderlyingObject != null)
                    {
                        // Bottom of the underlying object plus the gap in dots; for example Y 100,
                        // height 40 and a 2 mm gap at 8 dots per mm give 156.
                        retVal = wkUnderlyingObject.YDot + wkUnderlyingObject.HeightDot + this.ConvertMeasureTypeToDot(targetItem.RelativeValue, MeasureTypes.Mm);
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// YDotの計算のうち、印字時か、プレビュー（印字時または印字以外の可変的な場合か）で計算方法を変えるメソッド
        /// </summary>
        /// <param name="targetItem"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        private int RelativeYDot(LayoutItem targetItem, EditMode mode)
        {
            // Mode-aware form used when rippling positions. When the underlying object will print,
            // the target goes to its bottom plus the gap. When it will not print in a preview or
            // print mode, the target moves up to the underlying object's top and the gap is
            // dropped, and the underlying height is added back only for a text item with a
            // non-zero minimum line count. With Y 100, height 40 and a 2 mm gap at 8 dots per mm,
            // this gives 156 when printable and 100 or 140 otherwise.
            int retVal = targetItem.YDot;
            if (this.IsVariableLabel)
            {
                LayoutItem wkUnderlyingObject = this.LayoutFinder.GetLayoutItem(targetItem.UnderlyingObject);
                List<LayoutItem> wkReferenceItems = new List<LayoutItem>();
                wkReferenceItems.Add(targetItem);
                if (IsUseRelativePositionNotReferenceCircular(wkUnderlyingObject, wkReferenceItems))
                {
                    if (wkUnderlyingObject != null)
                    {
                        // 下オブジェクトが印字時になければ、下オブジェクトの印字時の状態を位置にして、プレビューの状態は関係残すためにmodeで考える処理を追加。
                        if (!this.IsUnderlyingObjectPrintable(wkUnderlyingObject, mode))
                        {
                            //編集モード（プレビュー）の場合
                            if (mode != EditMode.Design)
                            {
                                // 下オブジェクトが印字時にない場合は、下オブジェクトの印字時を考えるため、下オブジェクトの印字時（V印字時）のみの計算とする
                                retVal = wkUnderlyingObject.YDot;
                                // 最小行数が関連しているときは、その行数分を足した形を計算（最大の行＋１行くらいの値が理想だが、現在のサイズが最大とみなして計算している（印字時の高さを考慮したものではないので、最大の高さにはなっていない可能性あり）ので、現在の高さの値を足すようにしている）
                                LayoutItemText lit = wkUnderlyingObject as LayoutItemText;
                                // The underlying object's current height stands in for the height
                                // of its minimum lines, so the slot it reserves stays open even
                                // when it prints nothing.
                                if (lit != null)
                                {
                                    if (lit.IsEnabledMinimumNumberOfLines &&
                                        lit.MinimumNumberOfLines != 0)
                                    {
                                        retVal += wkUnderlyingObject.HeightDot;
                                    }
                                }
                            }
                            else
                            {
                                retVal = wkUnderlyingObject.YDot + this.ConvertMeasureTypeToDot(targetItem.RelativeValue, MeasureTypes.Mm);
                            }
                        }
                        else
                        {
                            // Same formula as the protected overload: the underlying object's
                            // bottom plus the gap converted to dots.
                            retVal = wkUnderlyingObject.YDot + wkUnderlyingObject.HeightDot + this.ConvertMeasureTypeToDot(targetItem.RelativeValue, MeasureTypes.Mm);
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// 指定したオブジェクト（詳しくは可変のオブジェクトのUnderlyingObject）が明細印字、設定印字ときに印字があるかの返却
        /// </summary>
        /// <param name="underlyingObject"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public bool IsUnderlyingObjectPrintable(LayoutItem underlyingObject, EditMode mode)
        {
            // Design mode and a null object always count as printable, so the relative-layout math
            // at design time ignores data. In other modes, text items are judged by the text they
            // would show in that mode, and any other type falls back to IsPrintableItem.
            bool retVal = true;
            if (underlyingObject != null && mode != EditMode.Design)
            {
                // メソッドのIsPrintableItemは、EditModeがDesignのときは、電子チェックを考慮しないようになっている。
                // LayoutItemTextのEditModeがPreviewとDesignのときで値が違うので、独自対応として下記追加。
                LayoutItemText lt = underlyingObject as LayoutItemText;
                if (lt != null)
                {
                    // GetEditField(mode) supplies the text for the given mode, which can differ
                    // between Preview and Design for the same item.
                    string wkText = lt.GetEditField(mode).Text;
                    // Whitespace-only text counts as empty; for example "  " trims to length 0.
                    if (string.IsNullOrEmpty(wkText) || wkText.Trim().Length == 0)
                    {
                        // Empty text with no minimum line count means the item disappears, while a
                        // positive minimum reserves lines and so defers to the item's own
                        // Printable flag.
                        if (lt.MinimumNumberOfLines <= 0)
                        {
                            retVal = false;
                        }
                        else
                        {
                            retVal = lt.Printable;
                        }
                    }
                    else
                    {
                        retVal = lt.Printable;
                    }
                }
                else
                {
                    // Non-text items use their virtual IsPrintableItem, which in this base class
                    // just returns Printable.
                    retVal = underlyingObject.IsPrintableItem(mode);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Raw stored width in printer dots; it ignores rotation, so it is the unrotated extent.
        /// </summary>
        [Browsable(false)]
        public virtual int WidthDot
        {
            get
            {
                return mLayoutFileItem.Width;
            }
            set
            {
                // The change test uses the unclamped value, so assigning 0 or a negative number
                // when the width is already 1 still writes 1 and runs SetSize.
                int oldWidth = mLayoutFileItem.Width;
                if (oldWidth != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        // 最小１ドット
                        int limitWidth = Math.Max(1, value);
                        this.SetFieldValue(transaction, mLayoutFileItem, "Width", limitWidth);
                        // SetSize runs inside the open transaction so that positions of items
                        // placed below this one are recomputed from the new size and recorded with
                        // it.
                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }
 
       /// <summary>
       /// Raw stored height in dots, clamped to at least 1 on write in the same way as WidthDot;
       /// the relative-layout code also assigns this property directly for frames and lines.
       /// </summary>
       [Browsable(false)]
        public virtual int HeightDot
        {
            get
            {
                return mLayoutFileItem.Height;
            }
            set
            {
                int oldHeight = mLayoutFileItem.Height;
                if (oldHeight != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        // 最小１ドット
                        int limitHeight = Math.Max(1, value);
                        this.SetFieldValue(transaction, mLayoutFileItem, "Height", limitHeight);
                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }
        /// <summary>
        /// Unrotated bounds in printer dots; X goes through XDot and therefore includes the
        /// print-direction offset.
        /// </summary>
        [Browsable(false)]
        public virtual Rectangle Rectangle
        {
            get
            {
                return (new Rectangle(this.XDot, this.YDot, this.WidthDot, this.HeightDot));
            }
            set
            {
                // The comparison uses the offset-adjusted rectangle, matching what the getter
                // returns.
                Rectangle oldRect = this.Rectangle;
                if (oldRect != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        int limitWidth = Math.Max(1, value.Width);
                        int limitHeight = Math.Max(1, value.Height);
                        // Position goes through the XDot and YDot setters so that the direction
                        // offset is removed and the variable-label snapping applies; YDot may
                        // therefore ignore value.Y when the item is tied to an underlying object.
                        this.XDot = value.X;
                        this.YDot = value.Y;
                        this.SetFieldValue(transaction, mLayoutFileItem, "Width", limitWidth);
                        this.SetFieldValue(transaction, mLayoutFileItem, "Height", limitHeight);
                        // SetSize is skipped for a pure move, since only a size change affects
                        // dependent positions here.
                        if (oldRect.Width != limitWidth || oldRect.Height != limitHeight)
                        {
                            this.SetSize();
                        }
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }
        /// <summary>
        /// Rotates the dot rectangle about the item origin and converts it to display pixels,
        /// giving what the user sees on screen.
        /// </summary>
        [Browsable(false)]
        public virtual Rectangle ClientRectangle
        {
            get
            {
                Rectangle printerRectangle = this.GetRotatedRectangle(this.Rectangle);
                Rectangle clientRectangle = this.LayoutFinder.PrinterToDisplay(printerRectangle);
                return clientRectangle;
            }
            // Converts an edited on-screen rectangle back to stored dot geometry. The display
            // rectangle is first re-anchored at the corner that holds the item origin for the
            // current rotation, with width and height swapped for 90 and 270, and then converted
            // to dots. Edges the user did not move get their exact stored dot values back, so
            // pixel rounding does not creep; a size that lands exactly on the on-screen minimum or
            // maximum snaps to the dot limit while keeping the opposite edge fixed.
            set
            {
                Rectangle oldClientRectangle = this.ClientRectangle;
                if (oldClientRectangle != value)
                {
                    Rectangle limitClientRectangle;
                    // Origin corners in display space follow GetRotatedRectangle: top-left for
                    // Rotation0, bottom-left for Rotation90, bottom-right for Rotation180 and
                    // top-right for Rotation270.
                    switch (this.Rotation)
                    {
                        case RotationTypes.Rotation0:
                            limitClientRectangle = value;
                            break;
                        case RotationTypes.Rotation90:
                            limitClientRectangle = new Rectangle(
                                value.X,
                                value.Y + value.Height,
                                value.Height,
                                value.Width);
                            break;
                        case RotationTypes.Rotation180:
                            limitClientRectangle = new Rectangle(
                                value.X + value.Width,
                                value.Y + value.Height,
                                value.Width,
                                value.Height);
                            break;
                        case RotationTypes.Rotation270:
                            limitClientRectangle = new Rectangle(
                                value.X + value.Width,
                                value.Y,
                                value.Height,
                                value.Width);
                            break;
                        default:
                            limitClientRectangle = value;
                            break;
                    }

                    // After this conversion, position and size carry pixel-to-dot rounding, which
                    // the next switch corrects edge by edge.
                    Rectangle printerRectangle = this.LayoutFinder.DisplayToPrinter(limitClientRectangle);

                    // Exact equality with these sizes is how a drag that hit the size limit is
                    // detected, since the on-screen size is clamped to them.
                    Size minClientSize = this.ClientSizeMin;
                    Size maxClientSize = this.ClientSizeMax;
                    // In each case "unchanged" is tested on the edge that corresponds to the
                    // stored origin, for example the bottom edge (Y plus Height) for Rotation90.
                    switch (this.Rotation)
                    {
                        case RotationTypes.Rotation0:
                            // The left edge did not move, so the exact stored X is kept instead of
                            // the value round-tripped through pixels.
                            if (oldClientRectangle.X == value.X)
                            {
                                printerRectangle.X = this.XDot;
                            }
                            if (oldClientRectangle.Y == value.Y)
                            {
                                printerRectangle.Y = this.YDot;
                            }
                            if (oldClientRectangle.Width == value.Width)
                            {
                                printerRectangle.Width = this.WidthDot;
                            }
                            else if (value.Width == minClientSize.Width)
                            {
                                // The left edge moved while the width hit its minimum, so X is set
                                // to keep the right edge in place; with XDot 100, WidthDot 80 and
                                // a minimum of 1, X becomes 179 and the right edge stays at 180.
                                if (oldClientRectangle.X != value.X)
                                {
                                    printerRectangle.X = this.XDot + this.WidthDot - this.WidthDotMin;
                                }
                                printerRectangle.Width = this.WidthDotMin;
                            }
                            else if (value.Width == maxClientSize.Width)
                            {
                                if (oldClientRectangle.X != value.X)
                                {
                                    printerRectangle.X = this.XDot + this.WidthDot - this.WidthDotMax;
                                }
                                printerRectangle.Width = this.WidthDotMax;
                            }
                            if (oldClientRectangle.Height == value.Height)
                            {
                                printerRectangle.Height = this.HeightDot;
                            }
                            else if (value.Height == minClientSize.Height)
                            {
                                if (oldClientRectangle.Y != value.Y)
                                {
                                    printerRectangle.Y = this.YDot + this.HeightDot - this.HeightDotMin;
                                }
                                printerRectangle.Height = this.HeightDotMin;
                            }
                            else if (value.Height == maxClientSize.Height)
                            {
                                if (oldClientRectangle.Y != value.Y)
                                {
                                    printerRectangle.Y = this.YDot + this.HeightDot - this.HeightDotMax;
                                }
                                printerRectangle.Height = this.HeightDotMax;
                            }
                            break;
                        // With Rotation90 the on-screen height is the item width and the on-screen
                        // width is the item height, so the height checks set
                        // printerRectangle.Width and the width checks set printerRectangle.Height.
                        case RotationTypes.Rotation90:
                            if (oldClientRectangle.X == value.X)
                            {
                                printerRectangle.X = this.XDot;
                            }
                            // For Rotation90 the origin lies on the bottom edge, so Y is kept when
                            // the bottom edge did not move.
                            if (oldClientRectangle.Y + oldClientRectangle.Height == value.Y + value.Height)
                            {
                                printerRectangle.Y = this.YDot;
                            }
                            if (oldClientRectangle.Height == value.Height)
                            {
                                printerRectangle.Width = this.WidthDot;
                            }
                            else if (value.Height == minClientSize.Height)
                            {
                                // The bottom edge moved, so Y is chosen to keep the top edge,
                                // which sits at YDot minus WidthDot, fixed on screen.
                                if (oldClientRectangle.Y + oldClientRectangle.Height != value.Y + value.Height)
                                {
                                    printerRectangle.Y = this.YDot - this.WidthDot + this.WidthDotMin;
                                }
                                printerRectangle.Width = this.WidthDotMin;
                            }
                            else if (value.Height == maxClientSize.Height)
                            {
                                if (oldClientRectangle.Y + oldClientRectangle.Height != value.Y + value.Height)
                                {
                                    printerRectangle.Y = this.YDot - this.WidthDot + this.WidthDotMax;
                                }
                                printerRectangle.Width = this.WidthDotMax;
                            }
                            if (oldClientRectangle.Width == value.Width)
                            {
                                printerRectangle.Height = this.HeightDot;
                            }
                            else if (value.Width == minClientSize.Width)
                            {
                                if (oldClientRectangle.X != value.X)
                                {
                                    // Keeps the on-screen right edge, at XDot plus HeightDot,
                                    // fixed while the left edge moves to the minimum height.
                                    printerRectangle.X = this.XDot + this.HeightDot - this.HeightDotMin;
                                }
                                printerRectangle.Height = this.HeightDotMin;
                            }
                            else if (value.Width == maxClientSize.Width)
                            {
                                if (oldClientRectangle.X != value.X)
                                {
                                    printerRectangle.X = this.XDot + this.HeightDot - this.HeightDotMax;
                                }
                                printerRectangle.Height = this.HeightDotMax;
                            }
                            break;
                        // With Rotation180 the origin is the bottom-right corner, so the right and
                        // bottom edges are the ones compared, and size changes pull the origin
                        // instead of the far edge.
                        case RotationTypes.Rotation180:
                            // The right edge is unchanged, so the exact stored X is kept.
                            if (oldClientRectangle.X + oldClientRectangle.Width == value.X + value.Width)
                            {
                                printerRectangle.X = this.XDot;
                            }
                            if (oldClientRectangle.Y + oldClientRectangle.Height == value.Y + value.Height)
                            {
                                printerRectangle.Y = this.YDot;
                            }
                            if (oldClientRectangle.Width == value.Width)
                            {
                                printerRectangle.Width = this.WidthDot;
                            }
                            else if (value.Width == minClientSize.Width)
                            {
                                if (oldClientRectangle.X + oldClientRectangle.Width != value.X + value.Width)
                                {
                                    // Keeps the left edge, at XDot minus WidthDot, fixed while the
                                    // right edge moves.
                                    printerRectangle.X = this.XDot - this.WidthDot + this.WidthDotMin;
                                }
                                printerRectangle.Width = this.WidthDotMin;
                            }
                            else if (value.Width == maxClientSize.Width)
                            {
                                if (oldClientRectangle.X + oldClientRectangle.Width != value.X + value.Width)
                                {
                                    printerRectangle.X = this.XDot - this.WidthDot + this.WidthDotMax;
                                }
                                printerRectangle.Width = this.WidthDotMax;
                            }
                            if (oldClientRectangle.Height == value.Height)
                            {
                                printerRectangle.Height = this.HeightDot;
                            }
                            else if (value.Height == minClientSize.Height)
                            {
                                if (oldClientRectangle.Y + oldClientRectangle.Height != value.Y + value.Height)
                                {
                                    printerRectangle.Y = this.YDot - this.HeightDot + this.HeightDotMin;
                                }
                                printerRectangle.Height = this.HeightDotMin;
                            }
                            else if (value.Height == maxClientSize.Height)
                            {
                                if (oldClientRectangle.Y + oldClientRectangle.Height != value.Y + value.Height)
                                {
                                    printerRectangle.Y = this.YDot - this.HeightDot + this.HeightDotMax;
                                }
                                printerRectangle.Height = this.HeightDotMax;
                            }
                            break;
                        // With Rotation270 the origin is the top-right corner, and width and
                        // height swap as they do for Rotation90.
                        case RotationTypes.Rotation270:
                            // The right edge carries the origin, so X is kept when it did not
                            // move.
                            if (oldClientRectangle.X + oldClientRectangle.Width == value.X + value.Width)
                            {
                                printerRectangle.X = this.XDot;
                            }
                            if (oldClientRectangle.Y == value.Y)
                            {
                                printerRectangle.Y = this.YDot;
                            }
                            if (oldClientRectangle.Height == value.Height)
                            {
                                printerRectangle.Width = this.WidthDot;
                            }
                            else if (value.Height == minClientSize.Height)
                            {
                                if (oldClientRectangle.Y != value.Y)
                                {
                                    // The top edge moved, so Y is chosen to keep the bottom edge,
                                    // at YDot plus WidthDot, fixed.
                                    printerRectangle.Y = this.YDot + this.WidthDot - this.WidthDotMin;
                                }
                                printerRectangle.Width = this.WidthDotMin;
                            }
                            else if (value.Height == maxClientSize.Height)
                            {
                                if (oldClientRectangle.Y != value.Y)
                                {
                                    printerRectangle.Y = this.YDot + this.WidthDot - this.WidthDotMax;
                                }
                                printerRectangle.Width = this.WidthDotMax;
                            }
                            if (oldClientRectangle.Width == value.Width)
                            {
                                printerRectangle.Height = this.HeightDot;
                            }
                            else if (value.Width == minClientSize.Width)
                            {
                                if (oldClientRectangle.X + oldClientRectangle.Width != value.X + value.Width)
                                {
                                    // Keeps the on-screen left edge, at XDot minus HeightDot,
                                    // fixed while the right edge moves.
                                    printerRectangle.X = this.XDot - this.HeightDot + this.HeightDotMin;
                                }
                                printerRectangle.Height = this.HeightDotMin;
                            }
                            else if (value.Width == maxClientSize.Width)
                            {
                                if (oldClientRectangle.X + oldClientRectangle.Width != value.X + value.Width)
                                {
                                    printerRectangle.X = this.XDot - this.HeightDot + this.HeightDotMax;
                                }
                                printerRectangle.Height = this.HeightDotMax;
                            }
                            break;
                    }

                    // Delegates to the Rectangle setter, which opens its own transaction and runs
                    // SetSize only when the size changed.
                    this.Rectangle = printerRectangle;
                }
            }
        }

        /// <summary>
        /// Display size of the item at its minimum dot size with rotation applied; the
        /// ClientRectangle setter compares drag sizes against it for exact equality.
        /// </summary>
        [Browsable(false)]
        public Size ClientSizeMin
        {
            get
            {
                // Current position combined with minimum size; only the resulting Size is used, so
                // the position only affects how PrinterToDisplay rounds.
                Rectangle printerRectangle = new Rectangle(this.XDot, this.YDot, this.WidthDotMin, this.HeightDotMin);
                Rectangle rotatedPrinterRectangle = this.GetRotatedRectangle(printerRectangle);
                return (this.LayoutFinder.PrinterToDisplay(rotatedPrinterRectangle).Size);
            }
        }

        /// <summary>
        /// Display size at the maximum dot size; with the base WidthDotMax and HeightDotMax of 0
        /// this is normally an empty size.
        /// </summary>
        [Browsable(false)]
        public Size ClientSizeMax
        {
            get
            {
                Rectangle printerRectangle = new Rectangle(this.XDot, this.YDot, this.WidthDotMax, this.HeightDotMax);
                Rectangle rotatedPrinterRectangle = this.GetRotatedRectangle(printerRectangle);
                return (this.LayoutFinder.PrinterToDisplay(rotatedPrinterRectangle).Size);
            }
        }

        /// <summary>
        /// Rotation is refused when the type disallows it or when any group in the finder's Groups
        /// reports that it contains this item. Subgroups are not searched here, unlike
        /// IsGroupInItem.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledRotation
        {
            get
            {
                bool retVal = this.IsAllowToRotate;
                if (retVal)
                {
                    LayoutItemFinder layoutFinder = this.LayoutFinder;
                    if (layoutFinder != null)
                    {
                        // The scan stops at the first containing group, since one is enough to
                        // disable rotation.
                        foreach (LayoutGroup group in layoutFinder.Groups)
                        {
                            if (group.Contains(this))
                            {
                                retVal = false;
                                break;
                            }
                        }
                    }
                }
                return (retVal);
            }
        }

        /// <summary>
        /// Virtual default that lets every item type rotate; derived types may override it to
        /// return false.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsAllowToRotate
        {
            get
            {
                return (true);
            }
        }

        [Browsable(false)]
        public virtual bool IsAllowConditionTable
        {
            get
            {
                return (true);
            }
        }

        /// <summary>
        /// 回転を考えた矩形を返す
        /// </summary>
        /// <param name="rectangle">回転前の矩形</param>
        /// <returns>回転後の矩形</returns>
        public Rectangle GetRotatedRectangle(Rectangle rectangle)
        {
            // Rotates an arbitrary dot rectangle about the item origin (XDot, YDot), taking the
            // rectangle's coordinates relative to that origin. For an item at (100, 50) with
            // Rotation90, the rectangle (100, 50, 80, 20) becomes (100, -30, 20, 80). Unknown
            // rotation values fall into the Rotation0 case and are returned unchanged.
            Rectangle r = new Rectangle();
            switch (this.Rotation)
            {
                case RotationTypes.Rotation0:
                default:
                    r.X = rectangle.X;
                    r.Y = rectangle.Y;
                    r.Width = rectangle.Width;
                    r.Height = rectangle.Height;
                    break;
                // A 90-degree turn maps an offset (dx, dy) from the origin to (dy, -dx) and swaps
                // width and height, so the item extends upward from its origin on screen.
                case RotationTypes.Rotation90:
                    r.X = this.XDot + (rectangle.Y - this.YDot);
                    r.Y = this.YDot - (rectangle.X - this.XDot) - rectangle.Width;
                    r.Width = rectangle.Height;
                    r.Height = rectangle.Width;
                    break;
                case RotationTypes.Rotation180:
                    r.X = this.XDot - (rectangle.X - this.XDot) - rectangle.Width;
                    r.Y = this.YDot - (rectangle.Y - this.YDot) - rectangle.Height;
                    r.Width = rectangle.Width;
                    r.Height = rectangle.Height;
                    break;
                case RotationTypes.Rotation270:
                    r.X = this.XDot - (rectangle.Y - this.YDot) - rectangle.Height;
                    r.Y = this.YDot + (rectangle.X - this.XDot);
                    r.Width = rectangle.Height;
                    r.Height = rectangle.Width;
                    break;
            }
            return (r);
        }

        /// <summary>
        /// Turns the item a quarter turn about the centre of its current on-screen rectangle and
        /// advances Rotation by one step, wrapping 270 back to 0. Position and rotation change
        /// inside one transaction, so a single undo restores both.
        /// </summary>
        public virtual void Rotate90Degrees()
        {
            LayoutUndoTransaction transaction = this.StartTransaction();
            try
            {
                // The unrotated location is the point rotated, because the stored origin is what
                // moves; the rotated rectangle only supplies the centre.
                Rectangle oldRectangle = this.Rectangle;
                Rectangle oldRotatedRectangle = this.GetRotatedRectangle(this.Rectangle);
                float rotateCenterX = oldRotatedRectangle.X + oldRotatedRectangle.Width / 2f;
                float rotateCenterY = oldRotatedRectangle.Y + oldRotatedRectangle.Height / 2f;

                // Half-dot centres from odd sizes are rounded with Floor or Ceiling depending on
                // the current rotation, because the origin corner sits at a different corner of
                // the rectangle in each rotation. At Rotation0 with rectangle (10, 20, 5, 3), the
                // centre (12.5, 21.5) becomes (12, 21).
                switch (this.Rotation)
                {
                    case RotationTypes.Rotation0:
                        rotateCenterX = (float)Math.Floor(rotateCenterX);
                        rotateCenterY = (float)Math.Floor(rotateCenterY);
                        break;
                    case RotationTypes.Rotation90:
                        rotateCenterX = (float)Math.Floor(rotateCenterX);
                        rotateCenterY = (float)Math.Ceiling(rotateCenterY);
                        break;
                    case RotationTypes.Rotation180:
                        rotateCenterX = (float)Math.Ceiling(rotateCenterX);
                        rotateCenterY = (float)Math.Ceiling(rotateCenterY);
                        break;
                    case RotationTypes.Rotation270:
                        rotateCenterX = (float)Math.Ceiling(rotateCenterX);
                        rotateCenterY = (float)Math.Floor(rotateCenterY);
                        break;
                }
                PointF rotateCenter = new PointF(rotateCenterX, rotateCenterY);
                // RotateAt(-90) maps an offset (dx, dy) to (dy, -dx); continuing the example,
                // origin (10, 20) with offset (-2, -1) lands on (11, 23).
                Matrix rotateMatrix = new Matrix();
                rotateMatrix.RotateAt(-90, rotateCenter);
                Point[] points = new Point[] { oldRectangle.Location };
                rotateMatrix.TransformPoints(points);
                Point afterLocation = points[0];

                // The new position goes through the XDot and YDot setters, so the direction offset
                // is removed and variable-label snapping can still override Y.
                this.XDot = afterLocation.X;
                this.YDot = afterLocation.Y;
                // Rotation is changed after the move; the Rotation setter also calls SetSize.
                switch (this.Rotation)
                {
                    case RotationTypes.Rotation0:
                    default:
                        this.Rotation = RotationTypes.Rotation90;
                        break;
                    case RotationTypes.Rotation90:
                        this.Rotation = RotationTypes.Rotation180;
                        break;
                    case RotationTypes.Rotation180:
                        this.Rotation = RotationTypes.Rotation270;
                        break;
                    case RotationTypes.Rotation270:
                        this.Rotation = RotationTypes.Rotation0;
                        break;
                }
            }
            finally
            {
                this.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// A point hit needs the display rectangle to contain the point and the item to belong to
        /// the label being edited: the head, the tail, or an ordinary item whose SetPrintCount
        /// equals the page shown.
        /// </summary>
        public bool HitTest(Point point, int setPrintCount, bool isHeadLabel, bool isTailLabel)
        {
            Rectangle rect = this.ClientRectangle;
            bool ok = rect.Contains(point);
            if (ok)
            {
                // Head takes precedence over tail; when neither is being edited, head and tail
                // items are excluded so they cannot be picked on an ordinary page.
                if (isHeadLabel)
                {
                    ok &= this.HeadLabelItem;
                }
                else if (isTailLabel)
                {
                    ok &= this.TailLabelItem;
                }
                else
                {
                    ok &= (!this.HeadLabelItem && !this.TailLabelItem && setPrintCount == this.SetPrintCount);
                }
            }
            return (ok);
        }
        /// <summary>
        /// Rubber-band form: the item's whole display rectangle must lie inside the selection, and
        /// the same label filter is applied.
        /// </summary>
        public bool HitTest(Rectangle rectangle, int setPrintCount, bool isHeadLabel, bool isTailLabel)
        {
            bool ok = rectangle.Contains(this.ClientRectangle);
            if (ok)
            {
                if (isHeadLabel)
                {
                    ok &= this.HeadLabelItem;
                }
                else if (isTailLabel)
                {
                    ok &= this.TailLabelItem;
                }
                else
                {
                    ok &= (!this.HeadLabelItem && !this.TailLabelItem && setPrintCount == this.SetPrintCount);
                }
            }
            return (ok);
        }

        /// <summary>
        /// オブジェクト参照フィールドのフィールド名を変更する
        /// </summary>
        /// <param name="oldValue">変更前のフィールド名</param>
        /// <param name="newValue">変更後のフィールド名</param>
        /// <returns>変更できたならtrue失敗は例外</returns>
        public virtual bool ChangeReferenceFieldName(string oldValue, string newValue)
        {
            // Base form handles only the UnderlyingObject reference and returns true when it was
            // rewritten; derived types may override it to cover more references. The stored name
            // is compared directly, bypassing the filtering UnderlyingObject getter.
            bool retValue = false;

            // A transaction is opened even when nothing matches; committing an unchanged
            // transaction still records this item as the selection.
            LayoutUndoTransaction transaction = this.StartTransaction();
            try
            {
                // 罫線オブジェクト参照フィールド（上）
                if (mLayoutFileItem.UnderlyingObject == oldValue)
                {
                    this.SetFieldValue(transaction, mLayoutFileItem, "UnderlyingObject", newValue);
                    retValue = true;
                }
            }
            finally
            {
                this.CommitTransaction(transaction);
            }

            return (retValue);
        }

        /// <summary>
        /// Returns the live file item, not a copy, so writes through it bypass undo and change
        /// tracking.
        /// </summary>
        [Browsable(false)]
        public LayoutFileItem FileItem
        {
            get { return (mLayoutFileItem); }
        }

        [Browsable(false)]
        public DeviceInfo DeviceInfo
        {
            // All of these lookups return null when there is no finder or the finder has no
            // settings.
            get
            {
                return (Settings == null ? null : Settings.DeviceInfo);
            }
        }

        [Browsable(false)]
        public PrinterInfo PrinterInfo
        {
            get
            {
                return (Settings == null ? null : Settings.PrinterInfo);
            }
        }

        [Browsable(false)]
        public InputDeviceInfo InputDeviceInfo
        {
            get
            {
                return (Settings == null ? null : Settings.InputDeviceInfo);
            }
        }

        /// <summary>
        /// Central link to layout settings; nearly every conversion in this class passes through it
        /// and degrades to zero or null when it is missing.
        /// </summary>
        [Browsable(false)]
        public LayoutSettings Settings
        {
            get
            {
                if (mLayoutFinder == null) return (null);
                return mLayoutFinder.Settings;
            }
        }

        /// <summary>
        /// Unlike IsEnabledRotation and IsEnabledX, this searches subgroups too and checks
        /// AllLayoutItems; a true result makes the UnderlyingObject getter return null.
        /// </summary>
        [Browsable(false)]
        public bool IsGroupInItem
        {
            get
            {
                bool retVal = false;
                if (this.LayoutFinder != null)
                {
                    foreach (LayoutGroup wkGroup in this.LayoutFinder.GroupsIncludeSubGroup)
                    {
                        if (wkGroup.AllLayoutItems.Contains(this))
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Null unless both the finder and its Layout exist.
        /// </summary>
        [Browsable(false)]
        public ProjectItemFinder ProjectFinder
        {
            get
            {
                if (mLayoutFinder == null) return (null);
                if (mLayoutFinder.Layout == null) return (null);
                return (mLayoutFinder.Layout.ProjectFinder);
            }
        }

        /// <summary>
        /// Plain accessors; ChangePrinter writes the fields by name through an undoable command
        /// instead of using these setters.
        /// </summary>
        [Browsable(false)]
        public int PrinterNo { get { return (mPrinterNo); } set { mPrinterNo = value; } }
        [Browsable(false)]
        public string InputDeviceType { get { return (mInputDeviceType); } set { mInputDeviceType = value; } }

        /// <summary>
        /// Sheet colour from the finder, or white when the item is detached; DrawItemTagBitmap
        /// fills its background with it.
        /// </summary>
        [Browsable(false)]
        public Color BackColor
        {
            get
            {
                if (mLayoutFinder == null)
                {
                    return Color.White;
                }
                return mLayoutFinder.SheetColor;
            }
        }

        /// <summary>
        /// Plain colour accessors with no change tracking or undo.
        /// </summary>
        [Browsable(false)]
        public Color PrintColor { get { return (mPrintColor); } set { mPrintColor = value; } }
        [Browsable(false)]
        public Color NoPrintColor { get { return (mNoPrintColor); } set { mNoPrintColor = value; } }
        [Browsable(false)]
        public Color NoDataColor { get { return (mNoDataColor); } set { mNoDataColor = value; } }
        [Browsable(false)]
        public Color ErrorColor { get { return (mErrorColor); } set { mErrorColor = value; } }
        [Browsable(false)]
        public Color DataSetColor { get { return (mDataSetColor); } set { mDataSetColor = value; } }
        [Browsable(false)]
        public Color SearchBarcodeColor { get { return (mSearchBarcodeColor); } set { mSearchBarcodeColor = value; } }

        /// <summary>
        /// Set and cleared by callers during a drag; never consulted here.
        /// </summary>
        [Browsable(false)]
        public bool IsDragging { get { return (mIsDragging); } set { mIsDragging = value; } }

        /// <summary>
        /// Renaming validates the new name, writes it, then rewrites every reference to the old
        /// name across the layout: other items, special fields of field items, joined-field lists
        /// and expressions, groups including removed ones, input displays, print history, condition
        /// tables and their actions, and the search-barcode field. Everything runs in one
        /// transaction, so a single undo reverts the rename and all of its propagated changes.
        /// </summary>
        [PropertyDisplay.LocalizedDisplayName("DisplayNameItemName")]
        public virtual string Name
        {
            get { return mLayoutFileItem.Name; }
            set
            {
                // string.Equals treats two nulls as equal and is case-sensitive, so a case-only
                // rename still propagates.
                string currentName = mLayoutFileItem.Name;
                if (string.Equals(currentName, value) == false)
                {
                    // All propagation below shares this transaction where the callee accepts one.
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        // 入力制限も行う

                        IList<LayoutItemSpecialField> items;
                        {
                            // Only field items carry special fields; other types get an empty
                            // list, which turns every special-name loop below into a no-op.
                            LayoutItemField wkItemField = this as LayoutItemField;
                            if (wkItemField == null)
                            {
                                items = new List<LayoutItemSpecialField>();
                            }
                            else
                            {
                                items = wkItemField.SpecialFields;
                            }
                        }

                        // Captured before the rename because the special fields are read again
                        // afterwards. oldReferSpecilaNames holds SpecialName values and
                        // oldSpecialNames holds Name values, paired by index with newSpecialNames
                        // and newReferSpecilaNames.
                        string[] oldReferSpecilaNames = new string[items.Count];
                        for (int i = 0; i < items.Count; i++)
                        {
                            oldReferSpecilaNames[i] = items[i].SpecialName;
                        }
                        string[] oldSpecialNames = new string[items.Count];
                        for (int i = 0; i < items.Count; i++)
                        {
                            oldSpecialNames[i] = items[i].Name;
                        }

                        // Validation happens before the write; if CheckInputName throws, nothing
                        // has been changed and the finally block commits an empty transaction.
                        System.ComponentModel.PropertyDescriptor pdItemName = TypeDescriptorUtility.GetProperty(this, "Name", false);
                        PropertyInputCheck.CheckInputName(value, this, pdItemName);

                        // From this point the file item carries the new name, so lookups by the
                        // old name no longer find this item.
                        this.SetFieldValue(transaction, mLayoutFileItem, "Name", value);

                        // ルール
                        // 自身の名称で参照している全てのオブジェクトを、自分の名称参照を変更する
                        // 自身の名称で参照している印刷履歴を、自分の名称参照を変更する
                        // 自身の名称で参照している条件テーブルを、自分の名称参照を変更する
                        string[] newSpecialNames = new string[items.Count];
                        // Post-rename values, read in the same order so index i still refers to
                        // the same special field.
                        for (int i = 0; i < items.Count; i++)
                        {
                            newSpecialNames[i] = items[i].SpecialName;
                        }
                        string[] newReferSpecilaNames = new string[items.Count];
                        for (int i = 0; i < items.Count; i++)
                        {
                            newReferSpecilaNames[i] = items[i].Name;
                        }

                        // 入力オブジェクト参照を変更する
                        // 画像など他項目を参照している可能性のある項目はここでから外す
                        if (mLayoutFinder != null)
                        {
                            // The list includes this item itself, so its own UnderlyingObject is
                            // rewritten if it pointed at its old name.
                            IList<LayoutItem> allItems = mLayoutFinder.AllItems;
                            foreach (LayoutItem item in allItems)
                            {
                                // Each item's ChangeReferenceFieldName rewrites only exact matches
                                // of the old name.
                                item.ChangeReferenceFieldName(currentName, value);

                                for (int i = 0; i < items.Count; i++)
                                {
                                    // Special fields are remapped twice: old SpecialName to new
                                    // SpecialName, then old Name to new Name.
                                    item.ChangeReferenceFieldName(oldReferSpecilaNames[i], newSpecialNames[i]);
                                    item.ChangeReferenceFieldName(oldSpecialNames[i], newReferSpecilaNames[i]);
                                }

                                // フィールド演算（結合）で自身を結合している場合は結合名も修正
                                if (item is LayoutItemField)
                                {
                                    LayoutItemField field = (LayoutItemField)item;
                                    // Only Joined fields have join arrays; each enabled
                                    // FieldCopyUserDefinition entry is updated in one of two ways
                                    // depending on its edit type.
                                    if (field.DataType == DataTypes.Joined)
                                    {
                                        int count = field.Join.Length;
                                        for (int i = 0; i < count; ++i)
                                        {
                                            if (field.JoinEnabled[i])
                                            {
                                                if (field.JoinType[i] == JoinTypes.FieldCopyUserDefinition)
                                                {
                                                    if (field.JoinFieldCopyEditType[i] == EditTypes.Maximum
                                                        || field.JoinFieldCopyEditType[i] == EditTypes.Minimum)
                                                    {
                                                        // Maximum and Minimum compare lists are copied,
                                                        // matched exactly against the old name (or, failing
                                                        // that, against each special field's old Name,
                                                        // stopping at the first match) and written back as a
                                                        // new list.
                                                        string[] wkOldValues = new string[field.JoinFieldCopyCompareDataList[i].Count];
                                                        field.JoinFieldCopyCompareDataList[i].CopyTo(wkOldValues);
                                                        for (int j = 0; j < wkOldValues.Length; j++)
                                                        {
                                                            if (wkOldValues[j] == currentName)
                                                            {
                                                                wkOldValues[j] = value;
                                                            }
                                                            else
                                                            {
                                                                for (int k = 0; k < oldSpecialNames.Length; k++)
                                                                {
                                                                    if (wkOldValues[j] == oldSpecialNames[k])
                                                                    {
                                                                        wkOldValues[j] = newReferSpecilaNames[k];
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        field.SetJoinFieldCopyCompareDataList(i, new List<string>(wkOldValues));
                                                    }
                                                    else if (field.JoinFieldCopyEditType[i] == EditTypes.Calculation)
                                                    {
                                                        // Calculation expressions are edited on a clone and
                                                        // handed back through SetJoinFieldCalculateSettings.
                                                        // Only the bracketed forms "[name," and "[name]" are
                                                        // replaced, so renaming Price to Cost turns
                                                        // "[Price]*2" into "[Cost]*2" and "[Price,3]" into
                                                        // "[Cost,3]" while leaving "[PriceTotal]" alone.
                                                        LayoutFileItemCalculateSettings calcSettings = (LayoutFileItemCalculateSettings)field.JoinFieldCalculateSettings[i].Clone();
                                                        calcSettings.Expression = calcSettings.Expression.Replace("[" + currentName + ",", "[" + value + ",");
                                                        calcSettings.Expression = calcSettings.Expression.Replace("[" + currentName + "]", "[" + value + "]");
                                                        // Special fields are matched by their old Name here,
                                                        // not by SpecialName, in the same way as the compare
                                                        // lists.
                                                        for (int k = 0; k < oldSpecialNames.Length; k++)
                                                        {
                                                            calcSettings.Expression = calcSettings.Expression.Replace("[" + oldSpecialNames[k] + ",", "[" + newReferSpecilaNames[k] + ",");
                                                            calcSettings.Expression = calcSettings.Expression.Replace("[" + oldSpecialNames[k] + "]", "[" + newReferSpecilaNames[k] + "]");
                                                        }
                                                        field.SetJoinFieldCalculateSettings(i, calcSettings);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // 全印字設定のグループアイテムの名称を再設定する
                        {
                            // グループの名称変更
                            if (mLayoutFinder != null)
                            {
                                // Removed groups are renamed too, so a group that is restored
                                // later still refers to the new name.
                                List<LayoutGroup> groups = new List<LayoutGroup>();
                                groups.AddRange(mLayoutFinder.Groups);
                                groups.AddRange(mLayoutFinder.RemovedGroups);

                                // 新規印刷枚数追加で消えた印字枚数も変更元アイテム使用枚数と比較判断するため、
                                // 全グループに対して名称変更する必要があるため。
                                foreach (LayoutGroup group in groups)
                                {
                                    if (group != null)
                                    {
                                        group.ChangeReferenceFieldName(currentName, value);
                                    }
                                }
                            }


                            // 入力アイテムの変更
                            if (mLayoutFinder != null)
                            {
                                // Only LayoutInputDisplay and LayoutInputSmartDisplay entries are
                                // updated; other input item types are skipped.
                                foreach (var item in mLayoutFinder.InputItems)
                                {
                                    if (item is LayoutInputDisplay)
                                    {
                                        LayoutInputDisplay obj = (LayoutInputDisplay)item;
                                        obj.ChangeReferenceFieldName(transaction, currentName, value);
                                    }
                                    else if (item is LayoutInputSmartDisplay)
                                    {
                                        LayoutInputSmartDisplay obj = (LayoutInputSmartDisplay)item;
                                        obj.ChangeReferenceFieldName(transaction, currentName, value);
                                    }
                                }
                            }

                            // 印刷履歴の名称変更
                            if (mLayoutFinder != null)
                            {
                                // Print history updates the item name and the SpecialName pairs,
                                // but not the special fields' Name pairs.
                                foreach (LayoutPrintHistoryItem item in mLayoutFinder.PrintHistoryItems)
                                {
                                    if (item != null)
                                    {
                                        item.ChangeReferenceFieldName(transaction, currentName, value);
                                        for (int i = 0; i < items.Count; i++)
                                        {
                                            item.ChangeReferenceFieldName(transaction, oldReferSpecilaNames[i], newSpecialNames[i]);
                                        }
                                    }
                                }
                            }

                            // 条件テーブルの名称変更
                            if (mLayoutFinder != null)
                            {
                                // Condition tables and each of their action items get the same two
                                // kinds of update as print history.
                                foreach (LayoutConditionTableItem item in mLayoutFinder.ConditionTableItems)
                                {
                                    if (item != null)
                                    {
                                        item.ChangeReferenceFieldName(transaction, currentName, value);
                                        for (int i = 0; i < items.Count; i++)
                                        {
                                            item.ChangeReferenceFieldName(transaction, oldReferSpecilaNames[i], newSpecialNames[i]);
                                        }
                                        // 条件テーブル内アクションアイテム
                                        if (item.LayoutConditionTableAction != null)
                                        {
                                            foreach (LayoutConditionTableActionItem wkItem in item.LayoutConditionTableAction.Items)
                                            {
                                                wkItem.ChangeReferenceFieldName(transaction, currentName, value);
                                                for (int i = 0; i < items.Count; i++)
                                                {
                                                    wkItem.ChangeReferenceFieldName(transaction, oldReferSpecilaNames[i], newSpecialNames[i]);
                                                }
                                            }
                                        }
                                    }
                                }
                            }


                            // The search-barcode setting lives on the parent ProjectLayout and is
                            // updated only when the old name was non-empty.
                            ProjectLayout parentFileForSearchBarcode = null;
                            if (this.mLayoutFinder != null)
                            {
                                parentFileForSearchBarcode = this.mLayoutFinder.Parent;
                            }
                            // 型番の項目をバーコードで検索欄で設定してあれば変更実施
                            if (parentFileForSearchBarcode != null && !string.IsNullOrEmpty(currentName))
                            {
                                // WarningException from this call is swallowed, so it never aborts
                                // the rename.
                                try
                                {
                                    parentFileForSearchBarcode.ChangeSearchBarcodeFieldName(transaction, currentName, value);
                                }
                                catch (System.ComponentModel.WarningException)
                                {
                                    // 参照フィールド名をチェックし、更新する
                                    // 重複名チェックなので起きない
                                }
                            }



                            // SetSize re-evaluates relative positions after the rename, since
                            // references such as UnderlyingObject are matched by name.
                            SetSize();
                        }
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }

        [Browsable(false)]
        public virtual bool IsEnabledName
        {
            get { return (true); }
        }

        /// <summary>
        /// Shortens the name to the input device's field-name byte limit using
        /// PrinterInfo.TrimByte; the full name is returned when either device is missing, the limit
        /// is off or the limit is zero.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public virtual string DisplayName
        {
            get
            {
                string retVal = this.Name;
                InputDeviceFormatInfo formatInfo = this.InputDeviceInfo == null ? null : this.InputDeviceInfo.FormatInfo;
                if (formatInfo != null && this.PrinterInfo != null)
                {
                    if (formatInfo.FieldNameLengthOutputLimitation && formatInfo.FieldNameLengthMax > 0)
                    {
                        retVal = this.PrinterInfo.TrimByte(retVal, formatInfo.FieldNameLengthMax, true);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// フィールドファイル内での名称
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public virtual string FileFieldName
        {
            get
            {
                return this.Name;
            }
        }

        /// <summary>
        /// Position in the configured unit of length, derived from XDot, so it includes the
        /// print-direction offset; it reads as 0 without settings.
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        public decimal X
        {
            get
            {
                decimal retVal = this.ConvertMeasureTypeFromDot(this.XDot, LibraryConfiguration.Default.UnitOfLength);
                return retVal;
            }
            set
            {
                // Compared in the display unit, so a change too small to alter the displayed
                // decimal value opens no transaction.
                decimal oldX = this.X;
                if (oldX != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        MeasureTypes unitOfLength = LibraryConfiguration.Default.UnitOfLength;
                        // Without settings this conversion returns 0 for any input.
                        int valueDot = this.ConvertMeasureTypeToDot(value, unitOfLength);

                        // CheckInputX validates the dot value against this item's X property
                        // before anything is written.
                        System.ComponentModel.PropertyDescriptor pdX = TypeDescriptorUtility.GetProperty(this, "X", false);
                        PropertyInputCheck.CheckInputX(valueDot, this, unitOfLength, pdX);

                        // Written through XDot, so the direction offset is removed and XDot's own
                        // transaction nests inside this one.
                        this.XDot = valueDot;
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }

        /// <summary>
        /// Moving is disabled for any item directly held by a group in Groups, so the group is
        /// moved as a whole.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledX
        {
            get
            {
                bool retVal = true;
                LayoutItemFinder layoutFinder = this.LayoutFinder;
                if (layoutFinder != null)
                {
                    foreach (LayoutGroup group in layoutFinder.Groups)
                    {
                        if (group.Contains(this))
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
                return (retVal);
            }
        }

        /// <summary>
        /// Same flow as X, but YDot has no direction offset and can snap to a relative position.
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        public decimal Y
        {
            get
            {
                decimal retVal = this.ConvertMeasureTypeFromDot(this.YDot, LibraryConfiguration.Default.UnitOfLength);
                return retVal;
            }
            set
            {
                decimal oldY = this.Y;
                if (oldY != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        MeasureTypes unitOfLength = LibraryConfiguration.Default.UnitOfLength;
                        int valueDot = this.ConvertMeasureTypeToDot(value, unitOfLength);

                        System.ComponentModel.PropertyDescriptor pdY = TypeDescriptorUtility.GetProperty(this, "Y", false);
                        PropertyInputCheck.CheckInputY(valueDot, this, unitOfLength, pdY);

                        this.YDot = valueDot;
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }

        /// <summary>
        /// Y shares the X rule because grouping locks both coordinates together.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledY
        {
            get
            {
                return this.IsEnabledX;
            }
        }

        /// <summary>
        /// Size in the configured unit; the setter writes the file item directly rather than
        /// through WidthDot, so validation, not clamping, is what limits it.
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        [PropertyDisplay.LocalizedDisplayName("DisplayNameWidth")]
        public virtual decimal Width
        {
            get
            {
                decimal retVal = this.ConvertMeasureTypeFromDot(this.WidthDot, LibraryConfiguration.Default.UnitOfLength);
                return retVal;
            }
            set
            {
                decimal oldWidth = this.Width;
                if (oldWidth != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        MeasureTypes unitOfLength = LibraryConfiguration.Default.UnitOfLength;
                        int valueDot = this.ConvertMeasureTypeToDot(value, unitOfLength);
                        // 最小１ドット
                        if (value > 0)
                        {
                            // Only a positive request is lifted to at least 1 dot; for example
                            // 0.01 mm might convert to 0 dots and becomes 1. Zero or negative
                            // values pass through unchanged for CheckInputWidth to judge.
                            valueDot = Math.Max(valueDot, 1);
                        }

                        System.ComponentModel.PropertyDescriptor pdWidth = TypeDescriptorUtility.GetProperty(this, "Width", false);
                        PropertyInputCheck.CheckInputWidth(valueDot, this, unitOfLength, pdWidth);

                        // SetSize follows in the same transaction so dependents re-position from
                        // the new width.
                        this.SetFieldValue(transaction, mLayoutFileItem, "Width", valueDot);
                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }

        [Browsable(false)]
        public virtual decimal WidthMin
        {
            get
            {
                return (this.ConvertMeasureTypeFromDot(this.WidthDotMin, LibraryConfiguration.Default.UnitOfLength));
            }
        }

        /// <summary>
        /// Base minimum of 1 dot matches the clamping in WidthDot and the Rectangle setter.
        /// </summary>
        [Browsable(false)]
        public virtual int WidthDotMin
        {
            get
            {
                return 1;
            }
        }

        [Browsable(false)]
        public virtual decimal WidthMax
        {
            get
            {
                return (this.ConvertMeasureTypeFromDot(this.WidthDotMax, LibraryConfiguration.Default.UnitOfLength));
            }
        }

        /// <summary>
        /// Base maximum of 0 is below the minimum, which LimitRectToMinMaxSize and ChangeDensity
        /// treat as "no upper limit" because they clamp to the maximum only when min is at most
        /// max.
        /// </summary>
        [Browsable(false)]
        public virtual int WidthDotMax
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Virtual default allowing width edits; derived types may disable them.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledWidth
        {
            get
            {
                return (true);
            }
        }

        [System.ComponentModel.Category("Layout")]
        [PropertyDisplay.LocalizedDisplayName("DisplayNameHeight")]
        public virtual decimal Height
        {
            get
            {
                decimal retVal = this.ConvertMeasureTypeFromDot(this.HeightDot, LibraryConfiguration.Default.UnitOfLength);
                return retVal;
            }
            set
            {
                decimal oldHeight = this.Height;
                if (oldHeight != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        MeasureTypes unitOfLength = LibraryConfiguration.Default.UnitOfLength;
                        int valueDot = this.ConvertMeasureTypeToDot(value, unitOfLength);
                        // 最小１ドット
                        if (value > 0)
                        {
                            valueDot = Math.Max(valueDot, 1);
                        }

                        System.ComponentModel.PropertyDescriptor pdHeight = TypeDescriptorUtility.GetProperty(this, "Height", false);
                        PropertyInputCheck.CheckInputHeight(valueDot, this, unitOfLength, pdHeight);

                        this.SetFieldValue(transaction, mLayoutFileItem, "Height", valueDot);
                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }

        [Browsable(false)]
        public virtual decimal HeightMin
        {
            get
            {
                return (this.ConvertMeasureTypeFromDot(this.HeightDotMin, LibraryConfiguration.Default.UnitOfLength));
            }
        }

        [Browsable(false)]
        public virtual int HeightDotMin
        {
            get
            {
                return 1;
            }
        }

        [Browsable(false)]
        public virtual decimal HeightMax
        {
            get
            {
                return (this.ConvertMeasureTypeFromDot(this.HeightDotMax, LibraryConfiguration.Default.UnitOfLength));
            }
        }

        [Browsable(false)]
        public virtual int HeightDotMax
        {
            get
            {
                return 0;
            }
        }

        [Browsable(false)]
        public virtual bool IsEnabledHeight
        {
            get
            {
                return (true);
            }
        }

        /// <summary>
        /// Base drawing bounds equal the layout bounds; derived types can override it, and
        /// ClientDrawingRectangle and the relative-position guides use this value.
        /// </summary>
        [Browsable(false)]
        public virtual Rectangle DrawingRectangle
        {
            get
            {
                return this.Rectangle;
            }
        }

        /// <summary>
        /// Rotated and converted to display pixels in the same way as ClientRectangle, but based on
        /// DrawingRectangle.
        /// </summary>
        [Browsable(false)]
        public virtual Rectangle ClientDrawingRectangle
        {
            get
            {
                Rectangle printerRectangle = this.GetRotatedRectangle(this.DrawingRectangle);
                Rectangle clientRectangle = this.LayoutFinder.PrinterToDisplay(printerRectangle);
                return clientRectangle;
            }
        }

        /// <summary>
        /// Returns -1 for sheet types without divided intermediate marks. For divided sheets it
        /// picks the first section whose available rectangle bottom lies below the item's top edge
        /// (section 0 also accepts an exact match), and falls back to the last section for the
        /// sheet type. With section bottoms of 300, 600 and 900 on a three-way sheet, a top of 600
        /// gives section 2.
        /// </summary>
        [Browsable(false)]
        public int Section
        {
            get
            {
                int retSection = -1; // +1にして扱うとOnになる
                // Reads the finder without a null check, so the item must be attached.
                SheetTypes sheetType = this.mLayoutFinder.Settings.SheetType;
                switch (sheetType)
                {
                    // 分割IMARK
                    case SheetTypes.IntermediateImarkDivided2:
                    case SheetTypes.IntermediateImarkDivided3:
                    case SheetTypes.IntermediateImarkDivided4:
                        {
                            // Only the top edge decides the section; an item may extend past the
                            // section's bottom.
                            int itemTop = this.YDot;
                            if (retSection < 0)
                            {
                                Rectangle available = this.mLayoutFinder.GetSectionAvailableRectangleDot(0);
                                // Section 0 uses <=, so an item starting exactly on its bottom
                                // edge still belongs to it, while later sections use <.
                                if (itemTop <= available.Bottom)
                                {
                                    retSection = 0;
                                }
                            }
                            if (retSection < 0)
                            {
                                Rectangle available = this.mLayoutFinder.GetSectionAvailableRectangleDot(1);
                                if (itemTop < available.Bottom)
                                {
                                    retSection = 1;
                                }
                            }
                            if (retSection < 0)
                            {
                                Rectangle available = this.mLayoutFinder.GetSectionAvailableRectangleDot(2);
                                if (itemTop < available.Bottom)
                                {
                                    retSection = 2;
                                }
                            }
                            if (retSection < 0)
                            {
                                Rectangle available = this.mLayoutFinder.GetSectionAvailableRectangleDot(3);
                                if (itemTop < available.Bottom)
                                {
                                    retSection = 3;
                                }
                            }
                            // An item below every checked section is assigned to the last section
                            // of its sheet type rather than left at -1.
                            if (retSection < 0)
                            {
                                // 該当なし
                                if (sheetType == SheetTypes.IntermediateImarkDivided2)
                                {
                                    retSection = 1;
                                }
                                else if (sheetType == SheetTypes.IntermediateImarkDivided3)
                                {
                                    retSection = 2;
                                }
                                else if (sheetType == SheetTypes.IntermediateImarkDivided4)
                                {
                                    retSection = 3;
                                }
                            }
                            break;
                        }
                }
                return (retSection);
            }
        }

        /// <summary>
        /// Stored flag; IsPrintableItem and IsUnderlyingObjectPrintable consult it for the print
        /// decision.
        /// </summary>
        [PropertyDisplay.LocalizedDisplayName("DisplayNameItemPrintable")]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.TypeConverter(typeof(BoolTypeConverter))]
        public virtual bool Printable
        {
            get { return (mLayoutFileItem.Printable); }
            set
            {
                bool oldPrintable = mLayoutFileItem.Printable;
                if (oldPrintable != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        this.SetFieldValue(transaction, mLayoutFileItem, "Printable", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }

        [Browsable(false)]
        public virtual bool IsEnabledPrintable
        {
            get { return (true); }
        }

        /// <summary>
        /// When IsEnabledReverse is false the getter reports false, while the stored flag keeps its
        /// value and the setter can still change it.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [PropertyDisplay.LocalizedDisplayName("DisplayNameItemReverse")]
        [System.ComponentModel.TypeConverter(typeof(BoolTypeConverter))]
        public virtual bool Reverse
        {
            get
            {
                if (!this.IsEnabledReverse)
                {
                    return (false);
                }
                return (mLayoutFileItem.Reverse);
            }
            set
            {
                bool oldReverse = mLayoutFileItem.Reverse;
                if (oldReverse != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        this.SetFieldValue(transaction, mLayoutFileItem, "Reverse", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }

        [Browsable(false)]
        public virtual bool IsEnabledReverse
        {
            get { return (true); }
        }

        /// <summary>
        /// Stored rotation; changes go through a transaction, and GetRotatedRectangle,
        /// ClientRectangle and the drawing helpers all branch on it.
        /// </summary>
        [PropertyDisplay.LocalizedDisplayName("DisplayNameRotation")]
        public virtual RotationTypes Rotation
        {
            get
            {
                return (mLayoutFileItem.Rotation);
            }
            set
            {
                RotationTypes oldRotation = mLayoutFileItem.Rotation;
                if (oldRotation != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        this.SetFieldValue(transaction, mLayoutFileItem, "Rotation", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
                // SetSize runs on every assignment, even when the rotation is unchanged and no
                // transaction was opened.
                this.SetSize();
            }
        }

        /// <summary>
        /// Returns the stored reference only when it can serve as a relative-position base;
        /// otherwise null, even though the stored name is kept. Code that needs the raw name reads
        /// mLayoutFileItem.UnderlyingObject directly.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(UnderlyingObjectNameConverter))]
        [PropertyDisplay.LocalizedDisplayName("DisplayNameUnderlyingObject")]
        public virtual string UnderlyingObject
        {
            get
            {
                // Grouped items never report an underlying object.
                if (this.IsGroupInItem) return (null);
                LayoutItem underlyingObject = this.LayoutFinder.GetLayoutItem(mLayoutFileItem.UnderlyingObject);
                if (underlyingObject != null)
                {
                    // The reference must be unrotated and on the same label (head, tail or
                    // set-print page) as this item.
                    if (underlyingObject.Rotation != RotationTypes.Rotation0 ||
                        !this.IsSameLabel(underlyingObject))
                    {
                        return (null);
                    }
                    // Only auto-adjusting, horizontal, non-reversed text can be a base, because
                    // the relative offset is measured from its bottom edge.
                    LayoutItemText itemText = underlyingObject as LayoutItemText;
                    if (itemText == null ||
                        !itemText.AutoAdjust ||
                        itemText.FontVertical ||
                        itemText.Reverse)
                    {
                        return (null);
                    }
                }
                else
                {
                    return (null);
                }
                return (mLayoutFileItem.UnderlyingObject);
            }
            // Setting a reference keeps the item where it is: in variable-label layouts the gap
            // becomes the current distance below the new base, otherwise the gap resets to 0.
            set
            {
                string oldUnderlyingObject = mLayoutFileItem.UnderlyingObject;
                if (oldUnderlyingObject != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        // The raw name is stored without validation, so the getter may still
                        // report null if the target fails its checks.
                        this.SetFieldValue(transaction, mLayoutFileItem, "UnderlyingObject", value);

                        LayoutItem wkItem = this.LayoutFinder.GetLayoutItem(value);
                        if (wkItem != null && this.IsVariableLabel)
                        {
                            // With a target at Y 100 and height 40 and this item at Y 160, the gap
                            // is 20 dots, which is 2.5 mm at 8 dots per mm. The RelativeValue
                            // setter then recomputes the position from it.
                            this.RelativeValue = wkItem.ConvertMeasureTypeFromDot(
                                            this.YDot - wkItem.YDot - wkItem.HeightDot,
                                            MeasureTypes.Mm);
                        }
                        else
                        {
                            // No target or a fixed-size layout leaves no base to measure from.
                            this.RelativeValue = 0;
                        }
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }


        /// <summary>
        /// Fixed to UnderOfBorder in the base class; derived types may override it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public virtual BasePositionTypes BasePosition
        {
            get
            {
                // 常に下方向にしておく
                // 上方向は特定オブジェクトのみ
                return (BasePositionTypes.UnderOfBorder);
            }
        }

        /// <summary>
        /// Gap in millimetres between the underlying object's bottom and this item's top;
        /// variable-label layouts keep YDot consistent with it.
        /// </summary>
        [PropertyDisplay.LocalizedDisplayName("DisplayNameRelativeValue")]
        public virtual decimal RelativeValue
        {
            get
            {
                return (mLayoutFileItem.RelativeValue);
            }
            set
            {
                decimal oldRelativeValue = mLayoutFileItem.RelativeValue;
                if (oldRelativeValue != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        // The gap is stored first so that RelativeYDot below reads the new value.
                        this.SetFieldValue(transaction, mLayoutFileItem, "RelativeValue", value);

                        // 相対位置値を手打ちしても相対位置に反映する
                        int tempRelativeYDot = this.RelativeYDot(this);
                        // Moves the item to match the gap; YDot's setter finds the stored Y
                        // already off the relative position and snaps to it.
                        if (tempRelativeYDot != this.YDot && this.IsVariableLabel)
                        {
                            this.YDot = tempRelativeYDot;
                        }
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }

                }
            }
        }

        /// <summary>
        /// Gap in dots via the printer's MmToDot; PrinterInfo must be non-null because it is
        /// dereferenced directly.
        /// </summary>
        [Browsable(false)]
        public int RelativeValueDot
        {
            get
            {
                int retRelativeDot;
                {
                    PrinterBasicInfo wkPrinterBasicInfo = this.PrinterInfo.BasicInfo;
                    retRelativeDot = wkPrinterBasicInfo.MmToDot((float)this.RelativeValue);
                }
                return retRelativeDot;
            }
        }

        /// <summary>
        /// 相対位置を基準とした位置を合わせをが分かり易いように赤線を引いたり、矢印を書いて分かり易いようにしているメソッド
        /// </summary>
        /// <param name="g"></param>
        /// <param name="mode"></param>
        public virtual void DrawDividingLineAndArrowRelativePosition(Graphics g, EditMode mode)
        {
            // Guides are drawn only while designing a variable-label layout whose reference chain
            // has no cycle: a red line at the base's bottom edge and an orange arrow spanning the
            // gap.
            List<LayoutItem> wkReferenceItems = new List<LayoutItem>();
            wkReferenceItems.Add(this);
            LayoutItem wkUnderlyingObject = this.LayoutFinder.GetLayoutItem(this.UnderlyingObject);
            // The list seeded with this item lets the cycle check reject a base that leads back to
            // this item.
            if (!this.IsVariableLabel ||
                mode != EditMode.Design ||
                !IsUseRelativePositionNotReferenceCircular(wkUnderlyingObject, wkReferenceItems)) return;   // 以下どっちか満たしてなかったら処理抜く
            // Passing the cycle check with a null base is allowed, so the null check here is what
            // skips drawing.
            if (wkUnderlyingObject != null)
            {
                this.DrawdividingLineRelativePosition(g, mode, wkUnderlyingObject);
                this.DrawArrowRelativePosition(g, mode, wkUnderlyingObject);
            }
        }

        /// <summary>
        /// 相対位置を基準とした位置を比較が分かり易いように赤線を引いたメソッド。
        /// </summary>
        /// <param name="g"></param>
        /// <param name="mode"></param>
        protected void DrawdividingLineRelativePosition(Graphics g, EditMode mode, LayoutItem underlyingObject)
        {
            // Draws a red horizontal line along the base's bottom edge in display pixels, extended
            // to reach the item's origin edge when the item lies beside the base. For a base
            // spanning x 200 to 300 with its bottom at y 150 and an unrotated item whose left edge
            // is at 120, the line runs from 120 to 300 at y 150. A rotated base gets no line.
            if (underlyingObject == null || underlyingObject.Rotation != RotationTypes.Rotation0) return;
            // 可変フレーム等だと線の開始位置、終了位置が分かり難いように改良
            using (Pen wkPen = new Pen(Color.Red))
            {
                // For Rotation180 and Rotation270 the origin is on the item's right side on
                // screen, so the right edge (X plus Width) is the reference instead of X.
                if (this.Rotation == RotationTypes.Rotation180 || this.Rotation == RotationTypes.Rotation270)
                {
                    if (underlyingObject.ClientDrawingRectangle.X > this.ClientDrawingRectangle.X + this.ClientDrawingRectangle.Width)
                    {
                        g.DrawLine(wkPen,
                                this.ClientDrawingRectangle.X + this.ClientDrawingRectangle.Width,
                                underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height,
                                underlyingObject.ClientDrawingRectangle.X + underlyingObject.ClientDrawingRectangle.Width,
                                underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height);
                    }
                    else if (underlyingObject.ClientDrawingRectangle.X + underlyingObject.ClientDrawingRectangle.Width < this.ClientDrawingRectangle.X + this.ClientDrawingRectangle.Width)
                    {
                        g.DrawLine(wkPen,
                                underlyingObject.ClientDrawingRectangle.X,
                                underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height,
                                this.ClientDrawingRectangle.X + this.ClientDrawingRectangle.Width,
                                underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height);
                    }
                    else
                    {
                        g.DrawLine(wkPen,
                                underlyingObject.ClientDrawingRectangle.X,
                                underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height,
                                underlyingObject.ClientDrawingRectangle.X + underlyingObject.ClientDrawingRectangle.Width,
                                underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height);
                    }
                }
                else
                {
                    // Three cases: the base starts right of the item, the base ends left of it, or
                    // they overlap, in which case only the base's own span is drawn.
                    if (underlyingObject.ClientDrawingRectangle.X > this.ClientDrawingRectangle.X)
                    {
                        g.DrawLine(wkPen,
                                this.ClientDrawingRectangle.X,
                                underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height,
                                underlyingObject.ClientDrawingRectangle.X + underlyingObject.ClientDrawingRectangle.Width,
                                underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height);
                    }
                    else if (underlyingObject.ClientDrawingRectangle.X + underlyingObject.ClientDrawingRectangle.Width < this.ClientDrawingRectangle.X)
                    {
                        g.DrawLine(wkPen,
                                underlyingObject.ClientDrawingRectangle.X,
                                underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height,
                                this.ClientDrawingRectangle.X,
                                underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height);
                    }
                    else
                    {
                        g.DrawLine(wkPen,
                                underlyingObject.ClientDrawingRectangle.X,
                                underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height,
                                underlyingObject.ClientDrawingRectangle.X + underlyingObject.ClientDrawingRectangle.Width,
                                underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height);
                    }
                }
            }
        }
        /// <summary>
        /// 相対位置を基準とした位置の差の表記をして分かり易いように矢印を描く
        /// </summary>
        /// <param name="g"></param>
        /// <param name="mode"></param>
        protected void DrawArrowRelativePosition(Graphics g, EditMode mode, LayoutItem underlyingObject)
        {
            // The arrow is a vertical 3-pixel orange line at the computed X, drawn from Y to
            // Bottom; the rectangle's width is not used here.
            Rectangle wkRect = this.getAarrowDrawingRectangleForSetingRelativePosition(underlyingObject, mode);
            using (Pen wkPen = new Pen(Color.Orange, 3))
            {
                // The arrowhead goes on the start point, which is the Y the rectangle supplies.
                wkPen.StartCap = LineCap.ArrowAnchor;
                g.DrawLine(wkPen,
                        wkRect.X, wkRect.Y,
                        wkRect.X, wkRect.Bottom);
            }
        }
        /// <summary>
        /// 相対位置を設定しているときの矢印の描く場所を返却する
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        private Rectangle getAarrowDrawingRectangleForSetingRelativePosition(LayoutItem underlyingObject, EditMode mode)
        {
            // Builds the arrow's span in dots and converts it to display pixels. Gaps between 0
            // and 0.05 mm are drawn at a fixed 0.05 mm so the arrow stays visible; larger gaps in
            // either direction span from the base's bottom to this item's top, and for a negative
            // gap that height is negative so Bottom lies above Y. A rotated or missing base yields
            // an empty rectangle.
            if (underlyingObject == null || underlyingObject.Rotation != RotationTypes.Rotation0) return new Rectangle(0, 0, 0, 0);
             // 回転はまだ考えていない

            // 矢印描画のx,y,height
            // heightが原点から使用しているy座標でははないので注意
            decimal heightValue = this.RelativeValue;
            // Gaps of zero or more take the first two branches; negative gaps fall through to the
            // last two.
            if (heightValue >= 0)
            {
                // For example a 2 mm gap spans exactly from the base's bottom to this item's top.
                if (heightValue > 0.05M)
                {
                    return LayoutFinder.PrinterToDisplay(
                                            new Rectangle(this.XDot,
                                                underlyingObject.YDot + underlyingObject.HeightDot,
                                                this.ConvertMeasureTypeToDot(3, MeasureTypes.Mm),
                                                this.YDot - (underlyingObject.YDot + underlyingObject.HeightDot)));
                }
                // A gap such as 0.02 mm would otherwise convert to very few dots, so a fixed 0.05
                // mm height is drawn.
                return LayoutFinder.PrinterToDisplay(
                                            new Rectangle(this.XDot,
                                                underlyingObject.YDot + underlyingObject.HeightDot,
                                                this.ConvertMeasureTypeToDot(3, MeasureTypes.Mm),
                                                this.ConvertMeasureTypeToDot(0.05M, MeasureTypes.Mm)));
            }
            // A gap below -0.05 mm spans the actual overlap, giving a negative height.
            if (heightValue < -0.05M)
            {
                return LayoutFinder.PrinterToDisplay(
                                            new Rectangle(this.XDot,
                                                underlyingObject.YDot + underlyingObject.HeightDot,
                                                this.ConvertMeasureTypeToDot(3, MeasureTypes.Mm),
                                                this.YDot - (underlyingObject.YDot + underlyingObject.HeightDot)));
            }
            // Small negative gaps start from the base's top edge and use a height of -0.05 mm in
            // dots.
            return LayoutFinder.PrinterToDisplay(
                        new Rectangle(this.XDot,
                            underlyingObject.YDot,
                            this.ConvertMeasureTypeToDot(3, MeasureTypes.Mm),
                            this.ConvertMeasureTypeToDot(-0.05M, MeasureTypes.Mm)));
        }


        /// <summary>
        /// Base items have no data-set value; the setter ignores assignments and derived types may
        /// override both.
        /// </summary>
        [Browsable(false)]
        public virtual bool DataSet
        {
            get
            {
                return (false);
            }
            set
            {

            }
        }

        [Browsable(false)]
        public virtual int DataSetLength
        {
            get
            {
                return (0);
            }
        }

        /// <summary>
        /// Base items take no input, so reads give an empty string and writes are discarded.
        /// </summary>
        [Browsable(false)]
        public virtual string InputValue
        {
            get
            {
                return string.Empty;
            }
            set
            {

            }
        }

        /// <summary>
        /// Together with IsInputFieldItem and IsReferenceFieldItem, these default to false so only
        /// derived types opt in.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsInputItem
        {
            get
            {
                return (false);
            }
        }

        [Browsable(false)]
        public virtual bool IsInputFieldItem
        {
            get
            {
                return (false);
            }
        }

        /// <summary>
        /// 参照可能フィールド（配列をひとまとめにしてあるオブジェクトもこれ）
        /// オブジェクト参照フィールドのオブジェクトの返却条件はUnderlyingObject 参照
        /// </summary>
        [Browsable(false)]
        public virtual bool IsReferenceFieldItem
        {
            // Defaults to the input-field test, so only input field items can be referenced unless
            // a derived type overrides it.
            get
            {
                return (this.IsInputFieldItem);
            }
        }

        /// <summary>
        /// One field for an input field item and zero otherwise, unless a derived type overrides
        /// it.
        /// </summary>
        [Browsable(false)]
        public virtual int FieldCount
        {
            get
            {
                if (IsInputFieldItem)
                {
                    return (1);
                }
                return (0);
            }
        }

        /// <summary>
        /// Base items have no field type.
        /// </summary>
        [Browsable(false)]
        public virtual FieldTypes FieldType
        {
            get
            {
                return (FieldTypes.None);
            }
        }

        /// <summary>
        /// Read and cleared by callers; SetFieldValue is the only place here that sets it.
        /// </summary>
        [Browsable(false)]
        public bool IsChanged { get { return (mIsChanged); } set { mIsChanged = value; } }

        //EditTexDetailDialogで使用
        [Browsable(false)]
        public bool IsChangedDetailDialogItalic { get { return (mIsChangedDetailDialogItalic); } set { mIsChangedDetailDialogItalic = value; } }
        [Browsable(false)]
        public bool IsChangedDetailDialogItalicValue { get { return (mIsChangedDetailDialogItalicValue); } set { mIsChangedDetailDialogItalicValue = value; } }
        [Browsable(false)]
        public bool IsChangedDetailDialogBold { get { return (mIsChangedDetailDialogBold); } set { mIsChangedDetailDialogBold = value; } }
        [Browsable(false)]
        public bool IsChangedDetailDialogUseRectangleAdjust { get { return (mIsChangedDetailDialogUseRectangleAdjust); } set { mIsChangedDetailDialogUseRectangleAdjust = value; } }
        [Browsable(false)]
        public bool IsChangedDetailDialogRectangleAdjust { get { return (mIsChangedDetailDialogRectangleAdjust); } set { mIsChangedDetailDialogRectangleAdjust = value; } }
        /// <summary>
        /// Lower-case name exposing the int difference for the detail dialog.
        /// </summary>
        [Browsable(false)]
        public int changedDetailDialogRectangleAdjustDifference { get { return (mIsChangedDetailDialogRectangleAdjustDifference); } set { mIsChangedDetailDialogRectangleAdjustDifference = value; } }

        /// <summary>
        /// 最後に描画メソッドを使った時のエラーメッセージを返却する。なければnull;
        /// </summary>
        [NonSerialized()]
        protected string mLastDrawingMessage;

        /// <summary>
        /// 最後に描画メソッドを使った時のエラーメッセージを返却する。なければnull;
        /// </summary>
        [Browsable(false)]
        public string LastDrawingMessage
        {
            // Read-only; derived DrawItem implementations are expected to set the protected field,
            // and both constructors clear it to null.
            get
            {
                return (mLastDrawingMessage);
            }
        }

        /// <summary>
        /// オブジェクトを描画する
        /// </summary>
        /// <param name="g">Graphicsインスタンス</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">印刷枚数（設定印刷無しの場合は１）</param>
        /// <returns>描画したRectangle</returns>
        public abstract DrawResult DrawItem(Graphics g, EditMode mode, int page);

        /// <summary>
        /// List and combo displays show the item name; a null name gives null.
        /// </summary>
        public override string ToString()
        {
            return (this.Name);
        }

        /// <summary>
        /// Design is interactive editing; the rest are preview and output modes. Relative-position
        /// rippling is skipped in Preview, DumpPreview, DumpPrint and TestPrint unless forced, and
        /// printability checks only consult data outside Design.
        /// </summary>
        public enum EditMode
        {
            Design,
            Preview,
            DumpPreview,
            ExCommand,
            Command,
            TestPrint,
            DumpPrint,
            CalculateTest
        }

        /// <summary>
        /// プレビュー可能の範囲内かを取得します
        /// </summary>
        /// <param name="offset"></param>
        /// <returns>範囲内ならばTrue、範囲外はFalse</returns>
        public virtual bool IsInSheet(bool offset, EditMode mode)
        {
            // True when the rotated bounds fit entirely inside the printable area. That area is
            // the sheet's available rectangle, or the per-label rectangle for variable labels,
            // pushed down in set-print previews by TotalHeightDotForSelectSheet. A detached item,
            // or an area that comes back as Rectangle.Empty, counts as inside.
            Rectangle available;
            if (this.mLayoutFinder == null)
            {
                available = Rectangle.Empty;
            }
            else
            {
                // The finder's Settings is dereferenced without a check, so a finder with no
                // settings fails here.
                available = this.mLayoutFinder.SheetAvailableRectangleDot;
                // Head, tail and set-print pages of a variable label each have their own available
                // rectangle.
                if (this.mLayoutFinder.Settings.IsEnabledVariableLabel)
                {
                    available = this.mLayoutFinder.SelectSheetAvailableRectangleDot(
                        this.HeadLabelItem,
                        this.TailLabelItem,
                        this.SetPrintCount);
                }

                // ●可変ラベルで下側にずらした場所に印字するときの範囲チェック
                if (mode == EditMode.Preview && this.mLayoutFinder.Settings.IsSetPrint)
                {
                    // In preview, a set-print page's area is moved down by the height
                    // TotalHeightDotForSelectSheet returns for this page, so the check matches
                    // where the page is drawn.
                    available.Y += this.mLayoutFinder.Settings.TotalHeightDotForSelectSheet(
                        false, false, this.SetPrintCount, mode);
                }
            }

            // The offset shifts the area by minus the print offset, which is equivalent to moving
            // the item by the offset; with a 1 mm X offset at 8 dots per mm, an area from 0 to 400
            // becomes -8 to 392.
            if (offset && !available.IsEmpty)
            {
                LayoutSettings s = this.Settings;
                PrinterInfo info = this.PrinterInfo;
                int sx, sy;
                if (s == null || info == null)
                {
                    sx = 0;
                    sy = 0;
                }
                else
                {
                    PrinterBasicInfo basic = info.BasicInfo;
                    sx = basic.MmToDot((float)s.OffsetX);
                    sy = basic.MmToDot((float)s.OffsetY);
                }
                // Continuing the example, an item from x 395 to 400 fits without the offset but
                // not with it.
                available.Offset(-sx, -sy);
            }

            bool inSprecial;
            // Rectangle.IsEmpty is true only when X, Y, Width and Height are all zero, and that
            // case is treated as "no limit".
            if (available.IsEmpty)
            {
                inSprecial = true;
            }
            else
            {
                // Rotated bounds are used because a rotated item occupies a different area than
                // its stored rectangle.
                Rectangle rect = this.GetRotatedRectangle(this.Rectangle);
                inSprecial = available.Contains(rect);
            }
            return (inSprecial);
        }

        /// <summary>
        /// 指定した区画内か返す
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public bool IsInSection(int section, bool offset)
        {
            // Same containment test as IsInSheet, but against the given section's available
            // rectangle, with no variable-label or preview adjustment.
            Rectangle available;
            if (this.mLayoutFinder == null)
            {
                available = Rectangle.Empty;
            }
            else
            {
                available = this.mLayoutFinder.GetSectionAvailableRectangleDot(section);
            }

            // The print offset shifts the section exactly as it shifts the sheet area in
            // IsInSheet.
            if (offset && !available.IsEmpty)
            {
                LayoutSettings s = this.Settings;
                PrinterInfo info = this.PrinterInfo;
                int sx, sy;
                if (s == null || info == null)
                {
                    sx = 0;
                    sy = 0;
                }
                else
                {
                    PrinterBasicInfo basic = info.BasicInfo;
                    sx = basic.MmToDot((float)s.OffsetX);
                    sy = basic.MmToDot((float)s.OffsetY);
                }
                available.Offset(-sx, -sy);
            }

            bool inSprecial;
            // An all-zero section rectangle, for example from a detached item, counts as
            // containing the item.
            if (available.IsEmpty)
            {
                inSprecial = true;
            }
            else
            {
                Rectangle rect = this.GetRotatedRectangle(this.Rectangle);
                inSprecial = available.Contains(rect);
            }
            return (inSprecial);
        }

        /// <summary>
        /// 印刷可能なアイテムかどうかを返却する
        /// </summary>
        /// <returns></returns>
        public virtual bool IsPrintableItem(EditMode mode)
        {
            // Base printability ignores the mode and returns the stored flag; derived types may
            // consider data.
            return (this.Printable);
        }

        /// <summary>
        /// 値の設定を行う
        /// エラーが発生する場合のみメッセージ返却
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetInputValueWithCheck(string value, bool testPrint)
        {
        }

        /// <summary>
        /// オブジェクトのWidthとHeightを最小＋最大に収まるようにする
        /// </summary>
        /// <returns></returns>
        public Rectangle LimitRectToMinMaxSize(Rectangle rect)
        {
            // The lower bound is always applied, while the upper bound only applies when min is at
            // most max, so the base maxima of 0 leave sizes uncapped. For example, a width of 0
            // becomes 1 and a width of 5000 stays 5000.
            int widthMin = WidthDotMin;
            int widthMax = WidthDotMax;
            int heightMin = HeightDotMin;
            int heightMax = HeightDotMax;

            if (rect.Width < widthMin)
            {
                rect.Width = widthMin;
            }
            else if (widthMin <= widthMax && rect.Width > widthMax)
            {
                rect.Width = widthMax;
            }
            // Height is limited independently from width using the same rule.
            if (rect.Height < heightMin)
            {
                rect.Height = heightMin;
            }
            else if (heightMin <= heightMax && rect.Height > heightMax)
            {
                rect.Height = heightMax;
            }

            return rect;
        }

        /// <summary>
        /// Picks the error text for an item outside the printable region. When the item fits
        /// without the print offset but not with it, the message reports the offset in the user's
        /// unit; otherwise a plain out-of-section or out-of-sheet text is chosen by
        /// isInSectionWithOffset.
        /// </summary>
        public string GetOutOfSheetMessage(
            bool isInSheet,
            bool isInSheetWithOffset,
            bool isInSection,
            bool isInSectionWithOffset)
        {
            string message;
            LayoutSettings setting = this.Settings;
            // Fitting without the offset but not with it pins the cause on the offset, in either
            // the sheet test or the section test.
            if ((isInSheet && !isInSheetWithOffset) || (isInSection && !isInSectionWithOffset))
            {
                if (setting != null)
                {
                    MeasureTypes unit;
                    {
                        // Without a printer the unit is forced to millimetres, so the Dot and Inch
                        // cases below always have a printer to convert with.
                        PrinterInfo printer = setting.PrinterInfo;
                        if (printer == null)
                        {
                            unit = MeasureTypes.Mm;
                        }
                        else
                        {
                            unit = LibraryConfiguration.Default.UnitOfLength;
                        }
                    }
                    decimal offsetY;
                    decimal offsetX;
                    // Offsets are stored in millimetres and converted to the display unit here.
                    switch (unit)
                    {
                        default:
                        case MeasureTypes.Mm:
                            offsetY = setting.OffsetY;
                            offsetX = setting.OffsetX;
                            break;
                        case MeasureTypes.Dot:
                            {
                                PrinterBasicInfo basic = this.PrinterInfo.BasicInfo;
                                offsetY = basic.MmToDot((float)setting.OffsetY);
                                offsetX = basic.MmToDot((float)setting.OffsetX);
                                break;
                            }
                        case MeasureTypes.Inch:
                            {
                                PrinterBasicInfo basic = this.PrinterInfo.BasicInfo;
                                offsetY = (decimal)basic.MmToInch((float)setting.OffsetY);
                                offsetX = (decimal)basic.MmToInch((float)setting.OffsetX);
                                break;
                            }
                    }
                    // Rounded away from zero to the sheet-size precision; with 2 places, 0.125
                    // becomes 0.13.
                    int decimalPlaces = LayoutSettings.GetDecimalPlacesOfSheetSize(unit);
                    offsetY = Math.Round(offsetY, decimalPlaces, MidpointRounding.AwayFromZero);
                    offsetX = Math.Round(offsetX, decimalPlaces, MidpointRounding.AwayFromZero);
                    string unitString = LayoutSettings.GetUnitStringOfLength(unit);
                    if (!isInSectionWithOffset)
                    {
                        message = string.Format(ErrorMessage.ItemOutOfSheetWithOffset, offsetY, offsetX, unitString);
                    }
                    else
                    {

                        message = string.Format(ErrorMessage.ItemOutOfSheetWithOffset, offsetY, offsetX, unitString);
                    }
                }
                else
                {
                    // Without settings the offset cannot be shown, so the plain texts are used.
                    if (!isInSectionWithOffset)
                    {
                        message = ErrorMessage.ItemOutOfSection;
                    }
                    else
                    {
                        message = ErrorMessage.ItemOutOfSheet;
                    }
                }
            }
            else
            {
                // No offset involvement: the section text is used when the section test failed,
                // otherwise the sheet text.
                if (!isInSectionWithOffset)
                {
                    message = ErrorMessage.ItemOutOfSection;
                }
                else
                {
                    message = ErrorMessage.ItemOutOfSheet;
                }
            }
            return message;
        }

        /// <summary>
        /// アイテムのタグビットマップを配置する
        /// </summary>
        /// <param name="g"></param>
        /// <param name="origin"></param>
        /// <param name="zoom"></param>
        /// <param name="tagZoomX"></param>
        /// <param name="tagZoomY"></param>
        /// <param name="tagBitmaps"></param>
        public void DrawItemTagBitmap(Graphics g, Point origin, float zoom, float tagZoomX, float tagZoomY, IList<Bitmap> tagBitmaps)
        {
            // Lays tag bitmaps out side by side on a background box, rotated with the item. The
            // box width is the sum of the scaled bitmap widths and its height the tallest one,
            // then both are scaled by the zoom percentage and reduced by one pixel. For example,
            // two 16 x 16 bitmaps at tag zoom 1 and zoom 150 give a 47 x 23 box.
            Size size;
            size = new Size();
            // Each bitmap is rounded on its own before summing, matching the per-bitmap rounding
            // used when drawing.
            foreach (Bitmap bmp in tagBitmaps)
            {
                size.Width += (int)Math.Round((bmp.Width * tagZoomX), MidpointRounding.AwayFromZero);
                size.Height = Math.Max(size.Height, (int)Math.Round((bmp.Height * tagZoomY), MidpointRounding.AwayFromZero));
            }

            // The +0.5 rounds half up, and the -1 sizes the box for FillRectangle's inclusive
            // coordinates.
            int width = (int)(size.Width * zoom / 100 + 0.5) - 1;
            int height = (int)(size.Height * zoom / 100 + 0.5) - 1;
            Rectangle r = new Rectangle(0, 0, width, height);
            // Rotates the graphics so the box and bitmaps follow the item's rotation.
            this.ControlDrawPosition(ref g, r, zoom);
            try
            {
                // The background uses the sheet colour so the tags hide whatever lies beneath
                // them.
                using (Brush backBr = new SolidBrush(this.BackColor))
                {
                    g.FillRectangle(backBr, r);
                }
                Rectangle destRect;
                destRect = new Rectangle();
                // Bitmaps are drawn at tag scale from the origin, each starting where the previous
                // one ended.
                foreach (Bitmap bmp in tagBitmaps)
                {
                    destRect.Width = (int)Math.Round((bmp.Width * tagZoomX), MidpointRounding.AwayFromZero);
                    destRect.Height = (int)Math.Round((bmp.Height * tagZoomY), MidpointRounding.AwayFromZero);
                    g.DrawImage(bmp, destRect, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
                    destRect.X += destRect.Width;
                }
            }
            finally
            {
                // ResetTransform restores the identity matrix, discarding any transform the caller
                // had set before the call as well as the rotation added here.
                g.ResetTransform();
            }
        }

        /// <summary>
        /// Null when detached or without an undo manager; every caller passes the result to
        /// CommitTransaction, which accepts null.
        /// </summary>
        protected virtual LayoutUndoTransaction StartTransaction()
        {
            return (this.LayoutFinder == null || this.LayoutFinder.UndoManager == null ?
                null : this.LayoutFinder.UndoManager.StartTransaction());
        }

        /// <summary>
        /// Joins undo only when the undo manager reports a transaction already in progress;
        /// otherwise it returns null, so SetSize triggered outside an edit applies its ripple
        /// without recording undo.
        /// </summary>
        protected virtual LayoutUndoTransaction StartTransactionIfWorking()
        {
            return (this.LayoutFinder == null || this.LayoutFinder.UndoManager == null ?
                null :
                (this.LayoutFinder.UndoManager.IsTransactionWorking ? this.LayoutFinder.UndoManager.StartTransaction() : null));
        }

        /// <summary>
        /// Records this item as the selection to restore on undo and redo, then hands the
        /// transaction to the undo manager. A null transaction does nothing.
        /// </summary>
        protected void CommitTransaction(LayoutUndoTransaction undoTransaction)
        {
            if (undoTransaction == null) return;

            //選択オブジェクトセット
            List<ILayoutLocatedItem> items = new List<ILayoutLocatedItem>();
            // Only this item is recorded, so undoing a multi-item ripple selects just the item
            // that started it.
            items.Add(this);
            undoTransaction.SelectedLocatedItems = items;

            // The selection is attached before the detachment checks, so a detached item still
            // marks the transaction.
            if (this.LayoutFinder == null) return;
            if (this.LayoutFinder.UndoManager == null) return;
            this.LayoutFinder.UndoManager.CommitTransaction(undoTransaction);
        }

        /// <summary>
        /// Null-safe counterpart to CommitTransaction that discards the transaction through the
        /// undo manager.
        /// </summary>
        protected void RollbackTransaction(LayoutUndoTransaction undoTransaction)
        {
            if (undoTransaction == null) return;
            if (this.LayoutFinder == null) return;
            if (this.LayoutFinder.UndoManager == null) return;
            this.LayoutFinder.UndoManager.RollbackTransaction(undoTransaction);
        }


        /// <summary>
        /// Changes one named field through a LayoutChangeItemFieldCommand. Without a transaction
        /// the command runs immediately and ReDrawItem fires; with one, the transaction executes
        /// and records it. A successful command, in either path, sets mIsChanged.
        /// </summary>
        protected void SetFieldValue(LayoutUndoTransaction undoTransaction, object target, string fieldName, object value)
        {
            bool retVal;
            // The target can be the file item or this object, which is how ChangePrinter undoably
            // rewrites private fields.
            LayoutChangeItemFieldCommand command = new LayoutChangeItemFieldCommand(target, fieldName, value);
            // Only the direct path raises ReDrawItem; with a transaction, no redraw is requested
            // here.
            if (undoTransaction == null)
            {
                retVal = command.Execute();
                this.OnRedrawItem();
            }
            else
            {
                retVal = undoTransaction.ExecuteCommand(command);
            }
            // A command that reports failure leaves mIsChanged as it was.
            if (retVal)
            {
                mIsChanged = true;
            }
        }

        /// <summary>
        /// Indexed variant for array-valued fields, with the same execution, redraw and change-flag
        /// rules.
        /// </summary>
        protected void SetFieldValue(LayoutUndoTransaction undoTransaction, object target, string fieldName, int index, object value)
        {
            bool retVal;
            LayoutChangeItemFieldCommand command = new LayoutChangeItemFieldCommand(target, fieldName, index, value);
            if (undoTransaction == null)
            {
                retVal = command.Execute();
                this.OnRedrawItem();
            }
            else
            {
                retVal = undoTransaction.ExecuteCommand(command);
            }
            if (retVal)
            {
                mIsChanged = true;
            }
        }
        /// <summary>
        /// Returns 0 when detached, so unit properties read as zero for an item without settings.
        /// </summary>
        public decimal ConvertMeasureTypeFromDot(int dot, MeasureTypes measureType)
        {
            decimal retVal;
            LayoutSettings setting = this.Settings;
            if (setting == null)
            {
                retVal = 0;
            }
            else
            {
                retVal = setting.ConvertMeasureTypeFromDot(dot, measureType);
            }
            return retVal;
        }
        /// <summary>
        /// Also returns 0 when detached, so a unit setter on a detached item writes 0 dots.
        /// </summary>
        public int ConvertMeasureTypeToDot(decimal value, MeasureTypes measureType)
        {
            int retVal;
            LayoutSettings setting = this.Settings;
            if (setting == null)
            {
                retVal = 0;
            }
            else
            {
                retVal = setting.ConvertMeasureTypeToDot(value, measureType);
            }
            return retVal;
        }

        /// <summary>
        /// Graphics rotation (clockwise degrees in GDI+) for drawing an item. Rotation90 maps to
        /// 270, a counterclockwise quarter turn matching GetRotatedRectangle, and vertical fonts
        /// add a further 90, giving 90, 0, 270 and 180 for rotations 0, 90, 180 and 270.
        /// </summary>
        public static float GetDrawingRotationDegree(RotationTypes rotation, bool fontVertical)
        {
            float degree;
            switch (rotation)
            {
                default:
                    if (fontVertical)
                    {
                        degree = 90;
                    }
                    else
                    {
                        degree = 0;
                    }
                    break;
                case RotationTypes.Rotation90:
                    if (fontVertical)
                    {
                        degree = 0;
                    }
                    else
                    {
                        degree = 270;
                    }
                    break;
                case RotationTypes.Rotation180:
                    if (fontVertical)
                    {
                        degree = 270;
                    }
                    else
                    {
                        degree = 180;
                    }
                    break;
                case RotationTypes.Rotation270:
                    if (fontVertical)
                    {
                        degree = 180;
                    }
                    else
                    {
                        degree = 90;
                    }
                    break;
            }
            return (degree);
        }

        /// <summary>
        /// Rotates the graphics for the item's rotation and then shifts the result back into
        /// positive coordinates so content drawn from (0, 0) stays inside drawRct.
        /// </summary>
        protected void ControlDrawPosition(ref Graphics g, Rectangle drawRct, float zoom)
        {
            // RotateTransform prepends the rotation, so it acts before any transform the graphics
            // already carries.
            g.RotateTransform(GetDrawingRotationDegree(this.Rotation, false));
            // The translation is appended, so it is applied last. For Rotation90, a rotation of
            // 270 maps (x, y) to (y, -x), putting x values 0 to W at y values -W to 0, and
            // shifting by W brings them back to 0 to W.
            switch (this.Rotation)
            {
                case RotationTypes.Rotation90:
                    g.TranslateTransform(0, drawRct.Width, MatrixOrder.Append);
                    break;
                case RotationTypes.Rotation180:
                    g.TranslateTransform(drawRct.Width, drawRct.Height, MatrixOrder.Append);
                    break;
                case RotationTypes.Rotation270:
                    g.TranslateTransform(drawRct.Height, 0, MatrixOrder.Append);
                    break;
            }
        }

        /// <summary>
        /// 指定されたドット点を、アイテム自身の回転角度に応じて移動する（回転考慮した点の算出）
        /// </summary>
        /// <param name="pointDot"></param>
        /// <returns></returns>
        public Point TransformPoint(Point pointDot)
        {
            // Rotates a dot point about the item origin using the same mapping as
            // GetRotatedRectangle; for an item at (100, 50) with Rotation90, the point (110, 50)
            // becomes (100, 40). Unknown rotations leave the point unchanged.
            float angle;
            switch (this.Rotation)
            {
                default:
                    angle = 0;
                    break;
                case RotationTypes.Rotation90:
                    angle = 270;
                    break;
                case RotationTypes.Rotation180:
                    angle = 180;
                    break;
                case RotationTypes.Rotation270:
                    angle = 90;
                    break;
            }
            // TransformPoints on a Point array rounds the results back to integers.
            Matrix rotateMatrix = new Matrix();
            rotateMatrix.RotateAt(
                angle,
                new PointF(this.XDot, this.YDot));
            Point[] afterLocations = new Point[] { pointDot };
            rotateMatrix.TransformPoints(afterLocations);
            return afterLocations[0];
        }
        /// <summary>
        /// 指定されたアイテム内の座標（ドット）のうち、アイテムの回転角度を考慮して移動した座標（ドット）を、カーソルからの相対座標（ピクセル）に変換
        /// </summary>
        /// <param name="pDot"></param>
        /// <returns></returns>
        public Point PointToDisplay(Point pDot)
        {
            // An empty-sized rectangle lets the point use the rectangle-based PrinterToDisplay
            // conversion; only the location is kept.
            Rectangle r = new Rectangle(this.TransformPoint(pDot), Size.Empty);
            r = this.mLayoutFinder.PrinterToDisplay(r);
            return r.Location;
        }
        /// <summary>
        /// 指定された矩形（ドット）を、指定アイテムの回転角度に応じて移動後、カーソルからの相対位置矩形（ピクセル）に変換
        /// </summary>
        /// <param name="rectDot"></param>
        public Rectangle RectangleToDisplay(Rectangle rectDot)
        {
            // Both corners are transformed separately, and the result is rebuilt with Min and Abs
            // because rotation can swap which corner is top-left, for example at Rotation180.
            Point p1 = rectDot.Location;
            Point p2 = new Point(rectDot.Right, rectDot.Bottom);
            p1 = PointToDisplay(p1);
            p2 = PointToDisplay(p2);
            return new Rectangle()
            {
                X = Math.Min(p1.X, p2.X),
                Y = Math.Min(p1.Y, p2.Y),
                Width = Math.Abs(p2.X - p1.X),
                Height = Math.Abs(p2.Y - p1.Y)
            };
        }

        /// <summary>
        /// Base validation accepts any value; derived types may throw to reject one.
        /// </summary>
        public virtual void CanInputDataSetValue(string checkValue)
        {
        }

        /// <summary>
        /// Removes every ReDrawItem subscriber, for example before an item is discarded or cloned.
        /// </summary>
        public void ClearDelegate()
        {
            ReDrawItem = null;
        }

        /// <summary>
        /// アイテムのサイズに依存する情報をリセットする
        /// </summary>
        public IList<LayoutItem> SetSize()
        {
            // Design-mode ripple for page 1 with nothing excluded, run against every item in the
            // finder or null when detached.
            IList<LayoutItem> allItems;
            {
                LayoutItemFinder finder = this.LayoutFinder;
                if (finder == null)
                {
                    allItems = null;
                }
                else
                {
                    allItems = finder.AllItems;
                }
            }
            // A fresh empty list is passed so that callees never see a shared exclusion list.
            List<LayoutItem> emptyExcludedItems = new List<LayoutItem>();
            IList<LayoutItem> items = this.SetSize(
                    EditMode.Design,
                    1,
                    emptyExcludedItems,
                    false,
                    allItems,
                    false);
            return (items);
        }

        /// <summary>
        /// アイテムのサイズに依存する情報をリセットする
        /// </summary>
        public IList<LayoutItem> SetSize(IList<LayoutItem> excludedItems, IList<LayoutItem> allItems)
        {
            // Lets the caller supply the exclusions and the item list, still in Design mode for
            // page 1.
            IList<LayoutItem> items = this.SetSize(
                    EditMode.Design,
                    1,
                    excludedItems,
                    false,
                    allItems,
                    false);
            return (items);
        }

        /// <summary>
        /// アイテムのサイズに依存する情報をリセットする
        /// </summary>
        public IList<LayoutItem> SetSize(EditMode mode, int page, IList<LayoutItem> allItems)
        {
            // For preview and printing: the caller chooses mode and page, and nothing is excluded.
            List<LayoutItem> emptyExcludedItems = new List<LayoutItem>();
            IList<LayoutItem> items = this.SetSize(
                    mode,
                    page,
                    emptyExcludedItems,
                    false,
                    allItems,
                    false);
            return (items);
        }

        /// <summary>
        /// アイテムのサイズに依存する情報をリセットする
        /// </summary>
        public virtual IList<LayoutItem> SetSize(EditMode mode, int page, IList<LayoutItem> excludedItems, bool force, IList<LayoutItem> allItems, bool isRelativeSettingForce)
        {
            // Recomputes the positions of items placed relative to this one when the layout is
            // variable, then returns the items reported by SetSizeDestinationItems.
            // IsVariableLabel is false whenever LayoutFinder is null, so the finder dereference
            // inside is safe.
            if (IsVariableLabel)
            {
                // Joins undo only if a transaction is already running, so calls from drawing or
                // preview do not create undo steps.
                LayoutUndoTransaction transaction = this.StartTransactionIfWorking();
                try
                {
                    // isRelativeSettingForce allows the ripple even in the preview and print modes
                    // that otherwise skip it.
                    this.ResetRelativePositionObject(
                                this,
                                this.LayoutFinder.UserRelativeItems,
                                transaction,
                                mode,
                                isRelativeSettingForce);
                }
                finally
                {
                    this.CommitTransaction(transaction);
                }
            }
            // Derived types supply the affected items; the base returns none.
            IList<LayoutItem> items = SetSizeDestinationItems(
                 mode,
                 page,
                 excludedItems,
                 allItems);
            return (items);
        }
        /// <summary>
        /// SetSizeの要因となるオブジェクトを返却
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="page"></param>
        /// <param name="excludedItems"></param>
        /// <param name="allItems"></param>
        /// <returns></returns>
        protected virtual IList<LayoutItem> SetSizeDestinationItems(EditMode mode, int page, IList<LayoutItem> excludedItems, IList<LayoutItem> allItems)
        {
            // Read-only empty list, so callers cannot add to a shared result.
            List<LayoutItem> lstItems = new List<LayoutItem>();
            return lstItems.AsReadOnly();
        }

        /// <summary>
        /// プレビュー前に必要な処理
        /// </summary>
        public virtual void PrepareToPreview()
        {
        }

        /// <summary>
        /// アイテムに選択したプリンタと入力デバイスを設定する
        /// </summary>
        /// <param name="newDeviceInfo"></param>
        /// <returns></returns>
        public virtual OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
        {
            // Rescales stored X, Y, Width and Height from the old printer density to the new one
            // and records the new printer number and device type, all in one transaction. Nothing
            // changes when both already match. The returned collection is always empty in this
            // base implementation.
            OperationMessageCollection messages = new OperationMessageCollection();
            // Both the printer number and the input device type must match to skip the rescale.
            if (newDeviceInfo.PrinterInfo.No != this.PrinterNo ||
                newDeviceInfo.InputDeviceInfo.DeviceTypeString != this.InputDeviceType)
            {
                //全体のIMARKなし以外かつ、全体のIMARKなし以外からのデバイスOFF変更の場合、ドット数が今のデバイスのドット密度状で設定されてしまっているので新しいデバイスのドット密度状になるように再設定。
                //この一文はデバイスOFF設定したが、これから保存した後に再設定（useRectなしは除く。）の後でもドット数ははずれてしまうので必要。
                LayoutUndoTransaction transaction = this.StartTransaction();
                try
                {
                    // The old density comes from the stored printer number and device type rather
                    // than from Settings, so it reflects the device the dots were last laid out
                    // for.
                    DeviceInfo currentDeviceInfo = DeviceInfo.GetDeviceInfo(this.PrinterNo, this.InputDeviceType);
                    float currentDensity = currentDeviceInfo.PrinterInfo.BasicInfo.HeadDensity;
                    float newDensity = newDeviceInfo.PrinterInfo.BasicInfo.HeadDensity;

                    // Position limits are scaled by the same ratio before clamping; going from 8
                    // to 12 dots per mm turns an XDotMax of 800 into 1200.
                    int newMaxX = (int)Math.Round(this.XDotMax * newDensity / currentDensity, 0, MidpointRounding.AwayFromZero);
                    int newMinX = (int)Math.Round(this.XDotMin * newDensity / currentDensity, 0, MidpointRounding.AwayFromZero);
                    int newMaxY = (int)Math.Round(this.YDotMax * newDensity / currentDensity, 0, MidpointRounding.AwayFromZero);
                    int newMinY = (int)Math.Round(this.YDotMin * newDensity / currentDensity, 0, MidpointRounding.AwayFromZero);
                    // Stored X is used rather than XDot, so the print-direction offset is not
                    // scaled into the saved value.
                    int newX = ChangeDensity(mLayoutFileItem.X, currentDensity, newDensity, newMinX, newMaxX);
                    int newY = ChangeDensity(mLayoutFileItem.Y, currentDensity, newDensity, newMinY, newMaxY);
                    // With the base limits of 1 and 0, the minimum exceeds the maximum and
                    // ChangeDensity applies no clamping to width or height.
                    int newWidth = ChangeDensity(mLayoutFileItem.Width, currentDensity, newDensity, this.WidthDotMin, this.WidthDotMax);
                    int newHeight = ChangeDensity(mLayoutFileItem.Height, currentDensity, newDensity, this.HeightDotMin, this.HeightDotMax);

                    // Fields are written directly, bypassing the property setters, so no
                    // validation, snapping or SetSize runs during the rescale.
                    this.SetFieldValue(transaction, mLayoutFileItem, "X", newX);
                    this.SetFieldValue(transaction, mLayoutFileItem, "Y", newY);
                    this.SetFieldValue(transaction, mLayoutFileItem, "Width", newWidth);
                    this.SetFieldValue(transaction, mLayoutFileItem, "Height", newHeight);

                    // This object is the command target, so the private fields are changed
                    // undoably by name.
                    this.SetFieldValue(transaction, this, "mPrinterNo", newDeviceInfo.PrinterInfo.No);
                    this.SetFieldValue(transaction, this, "mInputDeviceType", newDeviceInfo.InputDeviceInfo.DeviceTypeString);
                }
                finally
                {
                    this.CommitTransaction(transaction);
                }
            }
            return (messages);
        }

        /// <summary>
        /// fileのアイテムに自身を追加する
        /// </summary>
        /// <param name="file"></param>
        public void SetLayoutFile(LayoutFile layoutFile)
        {
            // Files the item in the layout file's list: head, tail and set-print pages above 1 go
            // to AnotherItems, everything else (including a count of 0) to Items. An item without
            // a file item is skipped.
            if (mLayoutFileItem != null)
            {
                if (mLayoutFileItem.HeadLabelItem || mLayoutFileItem.TailLabelItem || mLayoutFileItem.SetPrintCount > 1)
                {
                    layoutFile.AnotherItems.Add(mLayoutFileItem);
                }
                else
                {
                    layoutFile.Items.Add(mLayoutFileItem);
                }
            }
        }
        /// <summary>
        /// 密度から密度に自身のポジションを変更する
        /// </summary>
        /// <param name="value"></param>
        /// <param name="oldDensity"></param>
        /// <param name="newDensity"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public static int ChangeDensity(int value, float oldDensity, float newDensity, int newMinValue, int newMaxValue)
        {
            // Rounds half away from zero; 101 dots going from 8 to 12 dots per mm gives 151.5,
            // which becomes 152.
            int ret = (int)Math.Round(value * newDensity / oldDensity, 0, MidpointRounding.AwayFromZero);
            // Clamping applies only when the limits are ordered, so a maximum below the minimum
            // means "unbounded".
            if (newMinValue <= newMaxValue)
            {
                ret = Math.Max(ret, newMinValue);
                ret = Math.Min(ret, newMaxValue);
            }
            return ret;
        }

        /// <summary>
        /// 角R専用の計算メソッド。（密度から密度に自身のCornerRadiusを変更。）
        /// </summary>
        /// <param name="cornerRadius"></param>
        /// <param name="oldDensity"></param>
        /// <param name="newDensity"></param>
        /// <param name="newMinValue"></param>
        /// <param name="newMaxValue"></param>
        /// <returns></returns>
        public static int ChangeDensityCornerRadius(int value, float oldDensity, float newDensity, int newMinValue, int newMaxValue)
        {
            // Same rescale as ChangeDensity, but a radius that rounds to 0 stays 0 so that square
            // corners remain square; with limits of 2 to 50, a result of 0 stays 0 and a result of
            // 1 becomes 2.
            int ret = (int)Math.Round(value * newDensity / oldDensity, 0, MidpointRounding.AwayFromZero);
            // Non-zero radii are clamped without checking the order of the limits, so when min is
            // greater than max the result ends up at max.
            if (ret != 0)
            {
                ret = Math.Max(ret, newMinValue);
                ret = Math.Min(ret, newMaxValue);
            }
            return ret;
        }

        /// <summary>
        /// ReDrawItem発行メソッド
        /// </summary>
        protected void OnRedrawItem()
        {
            // Skips raising the event when there are no subscribers.
            if (ReDrawItem != null)
            {
                ReDrawItem(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 相対位置の値をここにあるオブジェクトを参考にしてfalseでなければ（再）設定する処理が可能ならtrue
        /// </summary>
        /// <param name="underlyingObject">相対位置値の参照</param>
        /// <param name="referenceItems"></param>
        /// <returns></returns>
        public static bool IsUseRelativePositionNotReferenceCircular(LayoutItem underlyingObject, IList<LayoutItem> referenceItems)
        {
            // 参照オブジェクトに自身及び配列省略の中に自身が存在するかで円参照しているか確認：無限ループ防止
            // 参照オブジェクトがない場合もとけれるのでok
            if (referenceItems.Contains(underlyingObject)) return false;
            // Walks the chain of references from this object depth-first and returns false when an
            // object shows up twice on the current path. Each step extends a copy of the path, so
            // two branches may share a target without counting as a cycle. For example, with A
            // under B and B under A, the path [A] visits B and then finds A already present.
            List<LayoutItem> newReferenceItems = new List<LayoutItem>(referenceItems);
            newReferenceItems.Add(underlyingObject);
            // A null or non-variable reference ends the walk as acceptable.
            if (underlyingObject == null || !underlyingObject.IsVariableLabel) return true;
            LayoutItemFrame frame = underlyingObject as LayoutItemFrame;
            LayoutItemLine line = underlyingObject as LayoutItemLine;
            bool retBool = true;
            // The filtering UnderlyingObject getter is used, so grouped, rotated or non-text bases
            // end the chain here.
            LayoutItem downUnderlyingObject = underlyingObject.LayoutFinder.GetLayoutItem(underlyingObject.UnderlyingObject);
            retBool = IsUseRelativePositionNotReferenceCircular(downUnderlyingObject, newReferenceItems);
            // Frames also depend on their height reference, and lines on their length reference,
            // so those chains must be acyclic too.
            if (frame != null)
            {
                // プロパティでnullチェックはされている事は仕様として許容
                LayoutItem widthTotalObejct = frame.LayoutFinder.GetLayoutItem(frame.UnderlyingObjectHeight);
                retBool = retBool && IsUseRelativePositionNotReferenceCircular(widthTotalObejct, newReferenceItems);
            }
            else if (line != null)
            {
                LayoutItem lengthTotalObejct = line.LayoutFinder.GetLayoutItem(line.UnderlyingObjectLength);
                retBool = retBool && IsUseRelativePositionNotReferenceCircular(lengthTotalObejct, newReferenceItems);
            }
            return retBool;
        }

        /// <summary>
        /// 相対位置の値が指定したオブジェクトのサイズをアンダー行っていないかの判定（アンダーならtrue、しなければfalse）
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool IsErrorRelativeValueUnderMinDot(LayoutItem item)
        {
            // Returns true unless a frame or line computes a relative size below its minimum;
            // items that are missing, non-variable, of another type or without a size reference
            // yield true.
            bool retBool = true;
            // プロパティでnullチェックはされている事は仕様として許容
            if (item == null || !item.IsVariableLabel) return (retBool);
            // Frames are checked on height against HeightDotMin and lines on length against
            // LineLengthDotMin.
            LayoutItemFrame frame = item as LayoutItemFrame;
            LayoutItemLine line = item as LayoutItemLine;
            if (frame != null)
            {
                // プロパティでnullチェックはされている事は仕様として許容
                LayoutItem totalFrameObejct = frame.LayoutFinder.GetLayoutItem(frame.UnderlyingObjectHeight);
                if (totalFrameObejct != null)
                {
                    // RelativeHeightDot combines the reference item with the frame's relative
                    // height in dots.
                    int calculatedDot = frame.RelativeHeightDot(totalFrameObejct, frame.RelativeValueHeightDot);
                    retBool = calculatedDot >= frame.HeightDotMin;
                }
            }
            else if (line != null)
            {
                LayoutItem totalLineObejct = line.LayoutFinder.GetLayoutItem(line.UnderlyingObjectLength);
                if (totalLineObejct != null)
                {
                    int calculatedDot = line.RelativeHeightDot(totalLineObejct, line.RelativeValueLengthDot);
                    retBool = calculatedDot >= line.LineLengthDotMin;
                }
            }
            return (retBool);
        }

        /// <summary>
        /// Like the method above, but only applies when the size reference is a text item, and then
        /// uses its minimum-line height; any other reference yields true.
        /// </summary>
        public static bool IsErrorRelativeValueUnderMinDotMinimumNumberOfLines(LayoutItem item)
        {
            bool retBool = true;
            // プロパティでnullチェックはされている事は仕様として許容
            if (item == null || !item.IsVariableLabel)
            {
                return (retBool);
            }
            LayoutItemFrame frame = item as LayoutItemFrame;
            LayoutItemLine line = item as LayoutItemLine;
            if (frame != null)
            {
                // プロパティでnullチェックはされている事は仕様として許容
                LayoutItem totalFrameObejct = frame.LayoutFinder.GetLayoutItem(frame.UnderlyingObjectHeight);
                // Non-text size references are not checked by this variant.
                if (totalFrameObejct != null && totalFrameObejct is LayoutItemText)
                {
                    int calculatedDot = frame.RelativeHeightDotMinimumNumberOfLines(totalFrameObejct as LayoutItemText, frame.RelativeValueHeightDot);
                    retBool = calculatedDot >= frame.HeightDotMin;
                }
            }
            else if (line != null)
            {
                // プロパティでnullチェックはされている事は仕様として許容
                LayoutItem totalLineObejct = line.LayoutFinder.GetLayoutItem(line.UnderlyingObjectLength);
                if (totalLineObejct != null && totalLineObejct is LayoutItemText)
                {
                    int calculatedDot = totalLineObejct == null ? 0 : line.RelativeHeightDotMinimumNumberOfLines(totalLineObejct as LayoutItemText, line.RelativeValueLengthDot);
                    retBool = calculatedDot >= line.LineLengthDotMin;
                }
            }
            return (retBool);
        }

        /// <summary>
        /// 指定した参照用のオブジェクトが相対位置を使っているオブジェクトに対して行数変更を通知。
        /// </summary>
        /// <param name="thisItem"></param>
        public void ResetRelativePositionObject(LayoutItem thisItem, IList<LayoutItem> usersItem, LayoutUndoTransaction transaction, EditMode mode, bool isRelativeSettingForce)
        {
            // Repositions, recursively, every item in usersItem that is placed below or sized from
            // thisItem. Since && binds tighter than ||, the ripple runs in Design, ExCommand,
            // Command and CalculateTest, and in the other four modes only when forced.
            if (this.IsVariableLabel)
            {
                if (mode != EditMode.Preview &&
                    mode != EditMode.DumpPreview &&
                    mode != EditMode.DumpPrint &&
                    mode != EditMode.TestPrint ||
                    isRelativeSettingForce)
                {
                    // Each user item is tested twice: once for a position tied to thisItem and
                    // once for a height or length tied to it.
                    foreach (LayoutItem item in usersItem)
                    {
                        // True when the item's Y moved because it sits under thisItem.
                        if (this.ResetRelativePositionObject(thisItem, item, transaction, mode))
                        {
                            // 横の関係ある縦の人がさらに関係あるを変更
                            LayoutItemFrame frame = item as LayoutItemFrame;
                            LayoutItemLine line = item as LayoutItemLine;
                            // A moved frame or line also re-evaluates its height or length against
                            // its own size reference.
                            if (frame != null)
                            {
                                // プロパティでnullチェックはされている事は仕様として許容
                                this.ResetRelativePositionHeightAndLengthObject(frame.LayoutFinder.GetLayoutItem(frame.UnderlyingObjectHeight), item);
                            }
                            else if (line != null)
                            {
                                this.ResetRelativePositionHeightAndLengthObject(line.LayoutFinder.GetLayoutItem(line.UnderlyingObjectLength), item);
                            }
                            // The moved item becomes the new source, so items below it follow in
                            // turn.
                            this.ResetRelativePositionObject(item, usersItem, transaction, mode, isRelativeSettingForce);
                        }
                        // 横参照オブジェクトだったらさらに関係ある可変オブジェクトを変更
                        if (this.ResetRelativePositionHeightAndLengthObject(thisItem, item))
                        {
                            // After a height or length change, the item's own Y is re-derived
                            // against its underlying object, then items below it are rippled.
                            this.ResetRelativePositionObject(item.LayoutFinder.GetLayoutItem(item.UnderlyingObject), item, transaction, mode);
                            this.ResetRelativePositionObject(item, usersItem, transaction, mode, isRelativeSettingForce);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 指定した参照用のオブジェクトが相対位置を使っているかを調べて、返却。
        /// </summary>
        /// <param name="referenceItem"></param>
        private bool ResetRelativePositionObject(LayoutItem referenceItem, LayoutItem target, LayoutUndoTransaction transaction, EditMode mode)
        {
            // Applies only when target names reference as its (filtered) underlying object and the
            // two are different items.
            if (referenceItem != null && target != null &&
                referenceItem != target &&
                string.Equals(referenceItem.Name, target.UnderlyingObject))
            {
                // The mode-aware calculation lets previews collapse the space of an object that
                // prints nothing.
                int calculatedDot = this.RelativeYDot(target, mode);
                // Nothing is written when the target is already in place, which is what stops the
                // ripple.
                if (target.YDot != calculatedDot)
                {
                    // In preview modes, or when the base will not print, Y is written directly so
                    // the stored gap is preserved and the YDot setter does not derive a new gap
                    // from a collapsed position.
                    if (!target.IsUnderlyingObjectPrintable(target.LayoutFinder.GetLayoutItem(target.UnderlyingObject), mode) ||
                        mode != EditMode.Design)
                    {
                        // 印字しないかつ、プレビュー等のときは、元に戻す可能性はなく、相対位置値などを加算しちゃうとYDotがマイナス値になったとき、処理的に上に表示できなくて意味がなくなるのでプレビュー時はYDot直接変更しないように修正。
                        this.SetFieldValue(transaction, target.mLayoutFileItem, "Y", calculatedDot);
                    }
                    else
                    {
                        // In Design with a printable base, the YDot setter runs so the move goes
                        // through the normal snapping and ripples further.
                        target.YDot = calculatedDot;
                    }
                    return (true);
                }
            }
            return (false);
        }

        /// <summary>
        /// 指定した参照用のオブジェクトが相対位置を使っているかを調べて、返却。
        /// </summary>
        /// <param name="referenceItem"></param>
        private bool ResetRelativePositionHeightAndLengthObject(LayoutItem referenceItem, LayoutItem target)
        {
            // Recomputes a frame's height or a line's length from the size reference it names,
            // returning true only when that size actually changed.
            LayoutItemFrame frame = target as LayoutItemFrame;
            LayoutItemLine line = target as LayoutItemLine;
            if (referenceItem != null)
            {
                if (frame != null)
                {
                    // Matched by name against UnderlyingObjectHeight; an item never resizes
                    // against itself.
                    if (referenceItem != target && string.Equals(referenceItem.Name, frame.UnderlyingObjectHeight))
                    {
                        LayoutItem underlyingObject = frame.LayoutFinder.GetLayoutItem(frame.UnderlyingObjectHeight);
                        // The frame is resized from the reference and its relative height in dots.
                        int withHeightDot = frame.RelativeHeightDot(underlyingObject, frame.RelativeValueHeightDot);
                        if (frame.HeightDot != withHeightDot)
                        {
                            // Assigned through HeightDot, which clamps to 1 dot and runs SetSize,
                            // so dependents of the frame follow.
                            frame.HeightDot = withHeightDot;
                            return (true);
                        }
                    }
                }
                else if (line != null)
                {
                    if (referenceItem != target && string.Equals(referenceItem.Name, line.UnderlyingObjectLength))
                    {
                        LayoutItem underlyingObject = line.LayoutFinder.GetLayoutItem(line.UnderlyingObjectLength);
                        int withHeightDot = line.RelativeHeightDot(underlyingObject, line.RelativeValueLengthDot);
                        if (line.HeightDot != withHeightDot)
                        {
                            line.HeightDot = withHeightDot;
                            return (true);
                        }
                    }
                }
            }
            return (false);
        }


        /// <summary>
        /// 指定アイテムを（深さ位置調整含めて）アイテムを上方向に位置へと移動するためのメソッド。（PreviewFormから使用）
        /// </summary>
        /// <param name="value"></param>
        public void AddYdotForPreviewSetPrint(int value)
        {
            // Shifts the stored Y by value as one undoable step, bypassing the YDot setter, so no
            // snapping or gap recalculation happens; Y 120 with value -40 becomes 80.
            LayoutUndoTransaction transaction = this.StartTransaction();
            try
            {
                this.SetFieldValue(transaction, mLayoutFileItem, "Y", this.YDot + value);
            }
            finally
            {
                this.CommitTransaction(transaction);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsVariableLabel
        {
            // False when detached; otherwise the finder decides.
            get
            {
                bool retBool = false;
                if (this.LayoutFinder != null)
                {
                    retBool = this.LayoutFinder.IsEnabledVariableLabel;
                }
                return (retBool);
            }
        }

        /// <summary>
        /// 指定したオブジェクトが同じラベル（HeadLabel, TailLabel, SPrint...のいずれかが同じ）かを返却
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public bool IsSameLabel(LayoutItem target)
        {
            // True when target shares this item's label. A head item requires target to be a head
            // item too, a tail item a tail item, and an ordinary item in a set-print layout
            // requires an ordinary target with the same SetPrintCount. Outside set-print layouts
            // an ordinary item matches any target, and without a finder the result is always true.
            bool retBool = true;
            if (this.LayoutFinder != null)
            {
                // Only this item's flags choose the rule; target's own head or tail status is
                // compared, not matched both ways.
                if (this.HeadLabelItem)
                {
                    retBool = this.HeadLabelItem == target.HeadLabelItem;
                }
                else if (this.TailLabelItem)
                {
                    retBool = this.TailLabelItem == target.TailLabelItem;
                }
                else if (this.LayoutFinder.Settings.IsSetPrint)
                {
                    // Head and tail items never share a set-print page; for example, ordinary
                    // pages 2 and 1 give false.
                    if (!target.HeadLabelItem && !target.TailLabelItem)
                    {
                        retBool = this.SetPrintCount == target.SetPrintCount;
                    }
                    else
                    {
                        retBool = false;
                    }
                }
            }
            return (retBool);
        }
    }
}
