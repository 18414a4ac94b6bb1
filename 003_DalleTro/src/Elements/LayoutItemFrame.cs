/*
 * Implements a rectangular frame element whose position, size, line width, corner radius and dot
 * pattern are stored in the LayoutFileItemFrame held in mLayoutFileItem. Each setter compares with
 * the stored value and, when it differs, writes through SetFieldValue between StartTransaction and
 * CommitTransaction, so each change is one undo step. Limits for size, line width and radius come
 * from each other and from the current PrinterInfo, so changing one, such as the radius, narrows
 * the others. On variable labels the frame's bottom can follow a text item named by
 * UnderlyingObjectHeight, with the gap kept in RelativeValueHeight; RelativeHeightDot and
 * RelativeHeightDotMinimumNumberOfLines turn that gap into a height, and the drawing code uses the
 * same checks to mark errors and draw guide lines and arrows. DrawItem renders either four
 * patterned strips or a rounded outline, and GetFrameRectangles sorts the shape into square,
 * circle, oval or rounded corner for callers that need its parts.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Drawing.Drawing2D;

using DalleTro.Language;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;
using DalleTro.Edit;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    /// <summary>
    /// LayoutItemFrameクラス
    /// 
    /// [説明]
    /// LayoutItemFrameクラスは、フレームレイアウト素材を扱います。
    /// LayoutItemFrameクラスは、LayoutItemクラスの派生クラスです。
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(LayoutItemFrameConverter))]
    public class LayoutItemFrame : LayoutItem
    {
        #region コンストラクタ
        ///--------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="layoutFinder">レイアウト素材検索クラス</param>
        /// <remarks>
        /// [説明]
        /// インスタンスを初期化します。
        /// </remarks>
        ///--------------------------------------------------------------
        public LayoutItemFrame(LayoutItemFinder layoutFinder) : base(layoutFinder) { }

        ///--------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileItemFrame">レイアウト素材データクラス[フレーム]</param>
        /// <param name="layoutFinder">レイアウト素材検索クラス</param>
        /// <remarks>
        /// [説明]
        /// インスタンスを初期化します。
        /// </remarks>
        ///--------------------------------------------------------------
        public LayoutItemFrame(LayoutFileItemFrame fileItemFrame, LayoutItemFinder layoutFinder) : base(fileItemFrame, layoutFinder) { }

        #endregion

        #region プロパティ
        ///--------------------------------------------------------------
        /// <summary>
        /// 既定の名称を取得します
        /// </summary>
        /// <value>既定の名称</value>
        /// <remarks>
        /// [説明]
        /// 名前が未入力状態のとき、リストボックスに表示するための名前を取得します。
        /// </remarks>
        ///--------------------------------------------------------------
        public override string DefaultName { get { return DisplayString.DefaultFrameName; } }

        ///------------------------------------------------------
        /// <summary>
        /// Y座標[ドット]を取得または設定します
        /// </summary>
        /// <value>Y座標[ドット]</value>
        /// <returns>Y座標[ドット]</returns>
        /// <remarks>
        /// [説明]
        /// Y座標[ドット]を取得または設定します。
        /// </remarks>
        ///------------------------------------------------------
        [Browsable(false)]
        public override int YDot
        {
            // Reads the stored dot value directly; relative positioning affects only the setter.
            get { return mLayoutFileItem.Y; }
            set
            {
                // The stored Y before any change; the final comparison against it decides whether
                // anything is written and recorded for undo.
                int baseY = mLayoutFileItem.Y;
                // RelativeYDot gives the position that the relative-position rules imply; when it
                // differs from the stored Y, that position wins over the requested value.
                int relativeY = RelativeYDot(this);

                // These flags and temporaries let the offsets be computed before the write but
                // applied only inside the transaction, and only when their base item was found.
                bool isRelativeY = false;
                decimal relativeY_tmp = 0;

                bool isRelativeHeight = false;
                decimal relativeHeight_tmp = 0;

                if (baseY != relativeY)
                {
                    // The requested value is dropped here, so an explicit move is overridden by
                    // the relative position, and neither stored offset is recomputed in this
                    // branch.
                    value = relativeY;
                }
                else
                {
                    // A manual move updates the stored offsets to the base items only when
                    // variable labels are in use.
                    if (IsVariableLabel)
                    {
                        LayoutItem baseObj = LayoutFinder.GetLayoutItem(UnderlyingObject);
                        if (baseObj != null)
                        {
                            // The new Y offset is the gap between the requested top and the base
                            // item's bottom, converted to the configured unit. Example: a base at
                            // YDot 100 with HeightDot 40 has its bottom at 140, so a value of 150
                            // stores a gap of 10 dots, expressed in that unit.
                            relativeY_tmp = ConvertMeasureTypeFromDot(value - (baseObj.YDot + baseObj.HeightDot),
                                LibraryConfiguration.Default.UnitOfLength);

                            isRelativeY = true;
                        }

                        // Moving the frame also moves its bottom, so the height offset to the
                        // UnderlyingObjectHeight item changes as well.
                        LayoutItem baseObj2 = LayoutFinder.GetLayoutItem(UnderlyingObjectHeight);
                        if (baseObj2 != null)
                        {
                            // The height offset is the frame's new bottom minus the base item's
                            // bottom. Example: a value of 150 with HeightDot 60 puts the bottom at
                            // 210, and a base bottom at 200 gives a gap of 10 dots before unit
                            // conversion.
                            relativeHeight_tmp = ConvertMeasureTypeFromDot((value + HeightDot) - (baseObj2.YDot + baseObj2.HeightDot),
                                LibraryConfiguration.Default.UnitOfLength);

                            isRelativeHeight = true;
                        }
                    }
                }

                // When the value equals the stored Y, including after the relative override,
                // nothing is written and no transaction is opened.
                if (baseY != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Y is written first, and the offsets follow within the same transaction,
                        // so one undo reverts the position and the offsets together.
                        SetFieldValue(transaction, mLayoutFileItem, "Y", value);

                        if (isRelativeY)
                        {
                            // Applied only after Y is written, and only when the base item for the
                            // Y offset was found.
                            RelativeValue = relativeY_tmp;
                        }

                        if (isRelativeHeight)
                        {
                            RelativeValueHeight = relativeHeight_tmp;
                        }

                        if (IsVariableLabel)
                        {
                            // After this frame moves, items positioned relative to it are re-laid
                            // out inside the same open transaction, so one undo reverts the whole
                            // chain.
                            ResetRelativePositionObject(this, LayoutFinder.UserRelativeItems, transaction, EditMode.Design, false);
                        }
                    }
                    finally
                    {
                        // The commit sits in finally, so the transaction is closed even if a
                        // setter or a check throws part way through.
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// 最小の横幅[ドット]を取得します
        /// </summary>
        public override int WidthDotMin
        {
            get
            {
                // The lower bound on width starts at 1 and is raised in turn by the printer's
                // horizontal minimum, twice the line width and twice the corner radius.
                const int min = 1;

                int result = min;

                // Without printer information the printer limit is skipped, and only the line
                // width and radius limits apply.
                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo != null)
                {
                    result = Math.Max(result, printerInfo.LineInfo.HorizontalLineLengthMin);
                }

                // 線幅の2倍以上とする
                result = Math.Max(result, LineWidthDot * 2);
                // Twice the radius keeps both rounded ends within the width. Example: a printer
                // minimum of 2, LineWidthDot 3 and CornerRadiusDot 5 give max(1, 2, 6, 10) = 10.
                result = Math.Max(result, CornerRadiusDot * 2);
                return result;
            }
        }
        /// <summary>
        /// 最大の横幅[ドット]を取得します
        /// </summary>
        public override int WidthDotMax
        {
            // The upper bound comes from the printer's horizontal line length limit alone; line
            // width and radius do not affect it.
            get { return PrinterInfo.LineInfo.HorizontalLineLengthMax; }
        }

        /// <summary>
        /// 最小の高さ[ドット]を取得します
        /// </summary>
        public override int HeightDotMin
        {
            get
            {
                // Same rule as WidthDotMin, using the printer's vertical limits; the HeightDot
                // setter and RelativeHeightDot clamp to this value.
                const int min = 1;
                int result = min;

                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo != null)
                {
                    result = Math.Max(result, printerInfo.LineInfo.VerticalLineLengthMin);
                }

                // 線幅の2倍以上とする
                result = Math.Max(result, LineWidthDot * 2);
                // Example: a vertical minimum of 4, LineWidthDot 2 and CornerRadiusDot 0 give
                // max(1, 4, 4, 0) = 4.
                result = Math.Max(result, CornerRadiusDot * 2);
                return result;
            }
        }
        /// <summary>
        /// 最大の高さ[ドット]を取得します
        /// </summary>
        public override int HeightDotMax
        {
            // The upper bound comes from the printer's vertical line length limit alone.
            get { return PrinterInfo.LineInfo.VerticalLineLengthMax; }
        }
        /// <summary>
        /// 高さ[ドット]を取得または設定します。
        /// </summary>
        /// <value>高さ[ドット]</value>
        /// <returns>高さ[ドット]</returns>
        /// <remarks>
        /// [説明]
        /// 高さ[ドット]を取得または設定します。
        /// </remarks>
        [Browsable(false)]
        public override int HeightDot
        {
            get { return mLayoutFileItem.Height; }
            set
            {
                int baseHeight = mLayoutFileItem.Height;

                bool isRelativeHeight = false;
                decimal relativeHeight_tmp = 0;

                // The height offset is computed from the requested value before any clamping, so
                // it reflects what was asked for even if the stored height is raised to the
                // minimum below.
                if (IsVariableLabel)
                {
                    LayoutItem baseObj2 = LayoutFinder.GetLayoutItem(UnderlyingObjectHeight);
                    if (baseObj2 != null)
                    {
                        // The offset is the new bottom (current YDot plus value) minus the base
                        // item's bottom. Example: YDot 100, a value of 80 and a base bottom at 170
                        // give 10 dots, which are then converted to the configured unit.
                        relativeHeight_tmp = ConvertMeasureTypeFromDot((YDot + value) - (baseObj2.YDot + baseObj2.HeightDot),
                            LibraryConfiguration.Default.UnitOfLength);

                        isRelativeHeight = true;
                    }
                }

                if (baseHeight != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Height is never stored below 1 dot; a zero or negative request becomes
                        // 1.
                        int temp = Math.Max(1, value);
                        LayoutItem objectHeight = LayoutFinder.GetLayoutItem(UnderlyingObjectHeight);
                        // HeightDotMin applies only while the frame follows an unrotated height
                        // base on a variable label; otherwise any height of at least 1 is
                        // accepted.
                        if (objectHeight != null && IsVariableLabel
                            && objectHeight.Rotation == RotationTypes.Rotation0)
                        {
                            temp = Math.Max(temp, HeightDotMin);
                        }

                        SetFieldValue(transaction, mLayoutFileItem, "Height", temp);

                        if (isRelativeHeight)
                        {
                            // Written with SetFieldValue directly, so the RelativeValueHeight
                            // setter and its input check do not run for this update.
                            SetFieldValue(transaction, mLayoutFileItem, "RelativeValueHeight", relativeHeight_tmp);
                        }
                        // SetSize runs after both fields are written and while the transaction is
                        // still open.
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        ///------------------------------------------------------
        /// <summary>
        /// 横と縦の座標を指定して、印字を行うエリアを指定します
        /// </summary>
        /// <value>印字を行うエリア(座標、横幅、高さ)</value>
        /// <returns>印字を行うエリア(座標、横幅、高さ)</returns>
        /// <remarks>
        /// [説明]
        /// 印字を行うエリア(座標、横幅、高さ)を取得します。
        /// </remarks>
        ///------------------------------------------------------
        [Browsable(false)]
        public override Rectangle Rectangle
        {
            // Built from the four dot properties; YDot and HeightDot return the stored fields
            // without relative adjustment.
            get { return new Rectangle(XDot, YDot, WidthDot, HeightDot); }
            set
            {
                // The current bounds are captured first; a value equal to them does nothing.
                Rectangle bouds = Rectangle;
                if (bouds != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Width and height are floored at 1 dot before use.
                        int width = Math.Max(1, value.Width);
                        int height = Math.Max(1, value.Height);

                        // X and Y go through their property setters, so the relative-position
                        // rules there may override the requested coordinates and store offsets.
                        XDot = value.X;
                        YDot = value.Y;
                        // Width is written straight to the field, while height goes through
                        // HeightDot so that its minimum clamp and offset update apply.
                        SetFieldValue(transaction, mLayoutFileItem, "Width", width);
                        HeightDot = height;

                        // The extra SetSize call depends on the bounds captured before any write,
                        // so it runs only when the size actually changed.
                        if (bouds.Width != width || bouds.Height != height)
                        {
                            SetSize();
                        }
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the frame height in dots that places the frame's bottom relativeValueHeightDot
        /// below the bottom of the given height base. It falls back to the current HeightDot when
        /// the frame is not on a variable label, when the base is not an unrotated LayoutItemText,
        /// or when the base fails the circular-reference check. Example: frame YDot 100, base YDot
        /// 120 and HeightDot 30, and an offset of 5 give 150 - 100 + 5 = 55. The
        /// RelativeValueHeight setter passes this result to its input check.
        /// </summary>
        public int RelativeHeightDot(LayoutItem underlyingObjectHeight, int relativeValueHeightDot)
        {
            int underlyingObjectHeightDotMax = HeightDot;
            // A base that is not a LayoutItemText becomes null here and takes the fallback path.
            LayoutItemText ov = underlyingObjectHeight as LayoutItemText;//基準となるオブジェクト

            // The list starts with this frame so the reference check can detect a chain that leads
            // back to it.
            List<LayoutItem> layoutItems = new List<LayoutItem>();
            layoutItems.Add(this);
            if (IsVariableLabel
                && LayoutItem.IsUseRelativePositionNotReferenceCircular(ov, layoutItems)
                && ov != null
                && ov.Rotation == RotationTypes.Rotation0)
            {
                underlyingObjectHeightDotMax = (ov.YDot + ov.HeightDot) - YDot + relativeValueHeightDot;

                // An empty base text with no data set and no data type can yield a height below
                // the minimum, so it is raised to HeightDotMin. A base with content keeps the
                // computed value even when it is below the minimum.
                if (!ov.DataSet && ov.DataType == DataTypes.None && String.IsNullOrEmpty(ov.Text)
                     && underlyingObjectHeightDotMax < HeightDotMin)
                {
                    underlyingObjectHeightDotMax = HeightDotMin;
                }
            }
            return underlyingObjectHeightDotMax;
        }

        /// <summary>
        /// Variant of RelativeHeightDot that sizes the base text by its minimum number of lines, or
        /// by one measured line for input or data-set items, rather than by its stored height. The
        /// result is the frame height needed when the text takes up that space. It falls back to
        /// HeightDot under the same conditions as RelativeHeightDot.
        /// </summary>
        public int RelativeHeightDotMinimumNumberOfLines(LayoutItemText underlyingObjectHeight, int relativeValueHeightDot)
        {
            int underlyingObjectHeightDotMax = HeightDot;

            List<LayoutItem> layoutItems = new List<LayoutItem>();
            layoutItems.Add(this);
            if (IsVariableLabel
                && LayoutItem.IsUseRelativePositionNotReferenceCircular(underlyingObjectHeight, layoutItems)
                && underlyingObjectHeight != null
                && underlyingObjectHeight.Rotation == RotationTypes.Rotation0)
            {
                int height;
                // Measuring happens on a clone, so GetTextExtent and GetEditField work on a copy
                // and leave the live base item untouched.
                LayoutItemText cloneObj = (LayoutItemText)underlyingObjectHeight.Clone();

                if (cloneObj.MinimumNumberOfLines > 0)
                {
                    // Builds a sample with one line per required line: a space followed by
                    // MinimumNumberOfLines - 1 newlines. For example, 3 gives a space and two
                    // newlines, which measures as three lines.
                    string s = " ";
                    for (int i = 1; i < cloneObj.MinimumNumberOfLines; i++)
                    {
                        s += "\n";
                    }
                    Size size = cloneObj.GetTextExtent(s, true, (EditText)cloneObj.GetEditField(EditMode.Design));
                    height = size.Height;

                    // When the base has no data set and no data type, its stored height is used
                    // instead if it is larger than the measured minimum.
                    if (!underlyingObjectHeight.DataSet && underlyingObjectHeight.DataType == DataTypes.None)
                    {
                        int underlyingObjectHeightDot = underlyingObjectHeight.HeightDot;
                        if (underlyingObjectHeightDot > height)
                        {
                            height = underlyingObjectHeightDot;
                        }
                    }
                }
                else if (cloneObj.IsInputFieldItem || cloneObj.DataSet)
                {
                    // With no minimum line count but an input field or a data set, the height of
                    // one measured line is used.
                    string s = " ";
                    height = cloneObj.GetTextExtent(s, true, (EditText)cloneObj.GetEditField(EditMode.Design)).Height;
                }
                else
                {
                    // Otherwise the base's stored height is used.
                    height = cloneObj.HeightDot;

                    // For an empty base with no data, the result is floored at HeightDotMin and
                    // returned early; if it is already at or above the minimum, the same value is
                    // computed again below.
                    if (!cloneObj.DataSet && cloneObj.DataType == DataTypes.None && String.IsNullOrEmpty(cloneObj.Text))
                    {
                        underlyingObjectHeightDotMax = (underlyingObjectHeight.YDot + height) - YDot + relativeValueHeightDot;
                        if (underlyingObjectHeightDotMax < HeightDotMin)
                        {
                            underlyingObjectHeightDotMax = HeightDotMin;
                            return underlyingObjectHeightDotMax;
                        }
                    }
                }

                // Example: base YDot 120, a measured height of 45, frame YDot 100 and an offset of
                // 0 give 120 + 45 - 100 = 65.
                underlyingObjectHeightDotMax = (underlyingObjectHeight.YDot + height) - YDot + relativeValueHeightDot;
            }
            return underlyingObjectHeightDotMax;
        }

        /// <summary>
        /// 丸みが有効かどうかを取得します
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledCornerRadius
        {
            get
            {
                // The null-conditional operator turns a missing PrinterInfo into a null arcInfo,
                // which counts as enabled.
                PrinterArcInfo arcInfo = PrinterInfo?.ArcInfo;

                // Enabled when there is no arc information, when either printer radius bound is
                // nonzero, or when the stored radius is already nonzero. It is disabled only when
                // the printer's minimum and maximum are both 0 and the radius is 0.
                bool result = arcInfo == null
                    || arcInfo.RadiusMin != 0 || arcInfo.RadiusMax != 0 || ((LayoutFileItemFrame)mLayoutFileItem).CornerRadius != 0;
                return result;
            }
        }
        /// <summary>
        /// 丸みを取得または設定します
        /// </summary>
        [LocalizedCategory("DisplayNameFrameCategoryFrame")]
        [LocalizedDisplayName("DisplayNameFrameCornerRadius")]
        [DefaultValue(typeof(decimal), "0")]
        public decimal CornerRadius
        {
            get
            {
                // The radius is stored in dots and converted to the configured unit on every read.
                int cornerRadius = ((LayoutFileItemFrame)mLayoutFileItem).CornerRadius;
                decimal result = ConvertMeasureTypeFromDot(cornerRadius, LibraryConfiguration.Default.UnitOfLength);
                return result;
            }
            set
            {
                // Compared against the current value in the configured unit; an equal value opens
                // no transaction.
                decimal curValue = CornerRadius;

                if (curValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        MeasureTypes mmToDot = LibraryConfiguration.Default.UnitOfLength;
                        // The value is converted to dots first, and the range check works on the
                        // dot value.
                        int dotValue = ConvertMeasureTypeToDot(value, mmToDot);
                        PropertyDescriptor thisProperty = TypeDescriptorUtility.GetProperty(this, "CornerRadius", false);
                        // The check runs before SetFieldValue, so the field is written only after
                        // CheckInputCornerRadius returns.
                        PropertyInputCheck.CheckInputCornerRadius(dotValue, this, mmToDot, thisProperty);

                        SetFieldValue(transaction, mLayoutFileItem, "CornerRadius", dotValue);
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }
        /// <summary>
        /// 丸みを取得または設定します(ドット単位)
        /// </summary>
        [Browsable(false)]
        public int CornerRadiusDot { get { return ((LayoutFileItemFrame)mLayoutFileItem).CornerRadius; } }
        /// <summary>
        /// 最小の丸みを取得します
        /// </summary>
        [Browsable(false)]
        public decimal CornerRadiusMin { get { return 0; } }
        /// <summary>
        /// 最小の丸みを取得します(ドット単位)
        /// </summary>
        [Browsable(false)]
        public int CornerRadiusDotMin
        {
            get
            {
                // Without printer information the minimum is the line width. With a nonzero
                // printer minimum it is the larger of the two. Example: line width 3 and printer
                // minimum 2 give 3.
                const int min = 0;
                int limit = LineWidthDot;

                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo != null)
                {
                    int printerMin = printerInfo.ArcInfo.RadiusMin;
                    // 丸みが0固定のプリンタなら線幅を無視して最小値を0にする
                    limit = printerMin == 0 ? min : Math.Max(limit, printerInfo.ArcInfo.RadiusMin);
                }

                return limit;
            }
        }

        /// <summary>
        /// 最大の丸みを取得します
        /// </summary>
        [Browsable(false)]
        public decimal CornerRadiusMax
        {
            get
            {
                // Derived from CornerRadiusDotMax, so it changes whenever width, height or the
                // printer changes.
                decimal result = ConvertMeasureTypeFromDot(CornerRadiusDotMax, LibraryConfiguration.Default.UnitOfLength);
                return result;
            }
        }
        /// <summary>
        /// 最大の丸みを取得します(ドット単位)
        /// </summary>
        [Browsable(false)]
        public int CornerRadiusDotMax
        {
            get
            {
                // The radius cannot exceed half the smaller side. Example: HeightDot 40 and
                // WidthDot 100 give 20, and a printer RadiusMax of 16 lowers it to 16. Odd sizes
                // round down, so a height of 41 also gives 20.
                int limit = Math.Min(HeightDot / 2, WidthDot / 2);

                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo != null)
                {
                    limit = Math.Min(limit, printerInfo.ArcInfo.RadiusMax);
                }

                return limit;
            }
        }

        /// <summary>
        /// 線幅が有効かどうかを取得します
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledLineWidth { get { return true; } }
        /// <summary>
        /// 線幅を取得または設定します
        /// </summary>
        [LocalizedCategory("DisplayNameFrameCategoryFrame")]
        [LocalizedDisplayName("DisplayNameFrameLineWidth")]
        public decimal LineWidth
        {
            get
            {
                // Stored in dots and converted to the configured unit on read.
                int lineWidth = ((LayoutFileItemFrame)mLayoutFileItem).LineWidth;
                decimal result = ConvertMeasureTypeFromDot(lineWidth, LibraryConfiguration.Default.UnitOfLength);
                return result;
            }
            set
            {
                decimal curValue = LineWidth;

                if (curValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        MeasureTypes mmToDot = LibraryConfiguration.Default.UnitOfLength;
                        int dotValue = ConvertMeasureTypeToDot(value, mmToDot);
                        if (value > 0)
                        {
                            // 指定値が0より大きいときは、切り捨てて誤って0にしないようにする
                            dotValue = Math.Max(dotValue, 1);
                        }

                        PropertyDescriptor thisProperty = TypeDescriptorUtility.GetProperty(this, "LineWidth", false);
                        // The range check runs on the dot value after the 1-dot floor and before
                        // the field is written.
                        PropertyInputCheck.CheckInputFrameLineWidth(dotValue, this, mmToDot, thisProperty);

                        SetFieldValue(transaction, mLayoutFileItem, "LineWidth", dotValue);
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }
        /// <summary>
        /// 線幅を取得します(ドット単位)
        /// </summary>
        [Browsable(false)]
        public int LineWidthDot { get { return ((LayoutFileItemFrame)mLayoutFileItem).LineWidth; } }
        /// <summary>
        /// 最小の線幅を取得します
        /// </summary>
        [Browsable(false)]
        public decimal LineWidthMin
        {
            get
            {
                // The minimum in the configured unit, derived from LineWidthDotMin.
                decimal result = ConvertMeasureTypeFromDot(LineWidthDotMin, LibraryConfiguration.Default.UnitOfLength);
                return result;
            }
        }
        /// <summary>
        /// 最小の線幅を取得します(ドット単位)
        /// </summary>
        [Browsable(false)]
        public int LineWidthDotMin
        {
            get
            {
                int result;
                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo == null)
                {
                    // 1 dot is the fallback lower bound when there is no printer information.
                    result = 1;
                }
                else
                {
                    //最小線幅はここから取ります
                    result = printerInfo.LineInfo.LineWidthMin;
                }

                return result;
            }
        }

        /// <summary>
        /// 最大の線幅を取得します
        /// </summary>
        [Browsable(false)]
        public decimal LineWidthMax
        {
            get
            {
                // The maximum in the configured unit, derived from LineWidthDotMax, so it follows
                // width, height, radius and printer changes.
                decimal result = ConvertMeasureTypeFromDot(LineWidthDotMax, LibraryConfiguration.Default.UnitOfLength);
                return result;
            }
        }
        /// <summary>
        /// 最大の線幅を取得します(ドット単位)
        /// </summary>
        [Browsable(false)]
        public int LineWidthDotMax
        {
            get
            {
                // 対象素材の幅と高さで線幅を制限する(6BL固定のため、円のときの残しも考慮する必要はないが一応制限する)
                int limit = Math.Min(HeightDot / 2, WidthDot / 2);

                // 丸みで線幅を制限する
                int corner = CornerRadiusDot;
                // A radius of 0 adds no limit; otherwise the line cannot be wider than the radius.
                // Example: HeightDot 40 and WidthDot 100 give 20, a radius of 8 lowers it to 8,
                // and a printer maximum of 6 lowers it to 6.
                if (corner > 0)
                {
                    limit = Math.Min(limit, corner);
                }

                // プリンタ情報の線幅の最大値で制限する(丸みの設定が変更不可能なプリンタでも大丈夫)
                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo != null)
                {
                    limit = Math.Min(limit, printerInfo.LineInfo.LineWidthMax);
                }

                return limit;
            }
        }
        /// <summary>
        /// 線パターンを取得または設定します
        /// </summary>
        [Browsable(false)]
        [LocalizedDisplayName("DisplayNameFramePattern")]
        [TypeConverter(typeof(LinePatternConverter))]
        [LocalizedCategory("DisplayNameFrameCategoryFrame")]
        public byte[] Pattern
        {
            get
            {
                // The stored pattern passes through LayoutItemLine.AdjustLinePattern with the
                // current printer, so the returned array may differ from the stored one.
                byte[] linePattern = ((LayoutFileItemFrame)mLayoutFileItem).Pattern;

                byte[] result = LayoutItemLine.AdjustLinePattern(linePattern, PrinterInfo);
                return result;
            }
            set
            {
                bool isValue;

                // The comparison is against the raw stored pattern, not the adjusted one that the
                // getter returns.
                byte[] curValue = ((LayoutFileItemFrame)mLayoutFileItem).Pattern;

                // The arrays count as equal only when their lengths match and every byte matches;
                // the loop stops at the first difference.
                if (curValue.Length == value.Length)
                {
                    isValue = true;
                    for (int i = 0; i < value.Length; i++)
                    {
                        if (curValue[i] != value[i])
                        {
                            isValue = false;
                            break;
                        }
                    }
                }
                else
                {
                    isValue = false;
                }

                if (!isValue)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        PropertyDescriptor thisProperty = TypeDescriptorUtility.GetProperty(this, "Pattern", false);
                        // The new pattern is checked against the current printer before it is
                        // written.
                        PropertyInputCheck.CheckInputLinePattern(value, PrinterInfo, thisProperty);

                        SetFieldValue(transaction, mLayoutFileItem, "Pattern", value);
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// 線パターンを取得または設定します(バイト配列の16進数表現)
        /// </summary>
        [LocalizedDisplayName("DisplayNameFramePattern")]
        [DefaultValue("FFFFFFFF")]
        [LocalizedCategory("DisplayNameFrameCategoryFrame")]
        public string PatternHexString
        {
            get
            {
                // Each byte becomes two uppercase hex digits in the invariant culture, joined in
                // array order; for example, bytes 0x0F and 0xA0 give "0FA0".
                string s = string.Empty;
                byte[] linePattern = Pattern;
                for (int i = 0; i < linePattern.Length; i++)
                {
                    s += linePattern[i].ToString("X2", CultureInfo.InvariantCulture);
                }

                return s;
            }
            set
            {
                // Compared with the hex form of the adjusted pattern. When it differs, the string
                // is parsed for the current printer and assigned through Pattern, which repeats
                // the byte comparison and runs the input check.
                string hexString = PatternHexString;

                if (hexString != value)
                {
                    byte[] linePattern = LayoutItemLine.ConvertLinePatternHexStringToBytes(value, PrinterInfo);
                    Pattern = linePattern;
                }
            }
        }

        /// <summary>
        /// 線パターンが有効かどうかを取得します
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledPattern
        {
            get
            {
                bool isPattern;
                int byteCount;

                PrinterInfo printerInfo = PrinterInfo;
                // With no printer information, patterns count as unavailable.
                if (printerInfo == null)
                {
                    isPattern = false;
                    byteCount = 0;
                }
                else
                {
                    PrinterLineInfo lineInfo = printerInfo.LineInfo;
                    isPattern = lineInfo.IsAvailablePattern;
                    byteCount = lineInfo.PatternByteCount;
                }

                // Requires both the printer's pattern flag and a positive pattern byte count.
                bool result = isPattern && (byteCount > 0);
                return result;
            }
        }

        /// <summary>
        /// Name of the item whose bottom the frame's height follows. The getter returns the stored
        /// name only when that item exists, is unrotated, passes IsSameLabel, and is a
        /// LayoutItemText with AutoAdjust on and neither FontVertical nor Reverse set. In every
        /// other case it returns null, so callers that resolve it through LayoutFinder get no base,
        /// while the stored name stays unchanged.
        /// </summary>
        [LocalizedDisplayName("DisplayNameUnderlyingObjectHeight")]
        [TypeConverter(typeof(UnderlyingObjectNameConverter))]
        public virtual string UnderlyingObjectHeight
        {
            get
            {
                LayoutFileItemFrame file = (LayoutFileItemFrame)mLayoutFileItem;

                //基準オブジェクト参照
                LayoutItem objHeight = LayoutFinder.GetLayoutItem(file.UnderlyingObjectHeight);
                if (objHeight != null)
                {
                    //基準オブジェクトが"90度回転","違うラベル上の座標"の場合は無効
                    if (objHeight.Rotation != RotationTypes.Rotation0 || IsSameLabel(objHeight) == false)
                    {
                        return null;
                    }

                    LayoutItemText text = objHeight as LayoutItemText;

                    //基準オブジェクトが"使用する","90度回転","文字サイズ縮小"の場合は無効
                    if (text == null ||
                        text.AutoAdjust == false || text.FontVertical || text.Reverse)
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }

                return file.UnderlyingObjectHeight;
            }
            set
            {
                LayoutFileItemFrame file = (LayoutFileItemFrame)mLayoutFileItem;

                string curUnderlyingObjectHeight = file.UnderlyingObjectHeight;
                // The setter compares against the raw stored name, not the filtered getter value.
                if (curUnderlyingObjectHeight != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        LayoutItem objHeight = LayoutFinder.GetLayoutItem(value);

                        // The name is stored even when it resolves to no item.
                        SetFieldValue(transaction, mLayoutFileItem, "UnderlyingObjectHeight", value);
                        // 基準オブジェクトがnullのときは、相対補正値を0に設定する
                        if (objHeight == null)
                        {
                            // Without a resolvable base, the offset is reset to 0.
                            RelativeValueHeight = 0;
                        }
                        else
                        {
                            // Otherwise the offset becomes the current gap between this frame's
                            // bottom and the base's bottom, so assigning a base leaves the frame
                            // where it is. Example: Y 10 and Height 20 against a base with Y 12
                            // and Height 15 give 30 - 27 = 3.
                            RelativeValueHeight = Y + Height - objHeight.Y - objHeight.Height;
                        }
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// A read-only view of the stored BasePositionHeight; nothing in this class assigns it.
        /// </summary>
        [Browsable(false)]
        public virtual BasePositionTypes BasePositionHeight
        {
            get
            {
                LayoutFileItemFrame file = (LayoutFileItemFrame)mLayoutFileItem;

                return file.BasePositionHeight;
            }
        }

        /// <summary>
        /// 相対補正値を取得または設定します
        /// </summary>
        [LocalizedDisplayName("DisplayNameCorrectionValue")]
        public virtual decimal RelativeValueHeight
        {
            get
            {
                LayoutFileItemFrame file = (LayoutFileItemFrame)mLayoutFileItem;

                return file.RelativeValueHeight;
            }
            set
            {
                LayoutFileItemFrame file = (LayoutFileItemFrame)mLayoutFileItem;
                decimal curRelativeValueHeight = file.RelativeValueHeight;

                // An equal value returns without opening a transaction.
                if (curRelativeValueHeight != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Resolved through the filtered UnderlyingObjectHeight getter, so a
                        // disqualified base gives null and RelativeHeightDot returns the current
                        // height.
                        LayoutItem relative = LayoutFinder.GetLayoutItem(UnderlyingObjectHeight);

                        PrinterBasicInfo bi = PrinterInfo.BasicInfo;
                        // The decimal offset is converted to dots with the printer's MmToDot and
                        // then turned into the resulting frame height, which
                        // CheckInputRelativeHeight validates before the field is written.
                        int relativeValueDot = bi.MmToDot((float)value);
                        int txtYDotMax = RelativeHeightDot(relative, relativeValueDot);
                        PropertyInputCheck.CheckInputRelativeHeight(txtYDotMax, this, DisplayString.DisplayNameHeight);
                        SetFieldValue(transaction, mLayoutFileItem, "RelativeValueHeight", value);
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }
        /// <summary>
        /// The dot form of RelativeValueHeight, converted with the printer's MmToDot the same way
        /// the setter converts it.
        /// </summary>
        [Browsable(false)]
        public int RelativeValueHeightDot
        {
            get
            {
                int relativeValueDot;
                PrinterBasicInfo bi = PrinterInfo.BasicInfo;
                relativeValueDot = bi.MmToDot((float)RelativeValueHeight);
                return relativeValueDot;
            }
        }

        #endregion

        #region メソッド
        ///----------------------------------------------------------------------------
        /// <summary>
        /// 相対位置の区分線と矢印を描画.
        /// </summary>
        /// <param name="g">描画を行うGraphicsオブジェクト</param>
        /// <param name="mode">描画モード</param>
        ///----------------------------------------------------------------------------
        public override void DrawDividingLineAndArrowRelativePosition(Graphics g, EditMode mode)
        {
            // The list starts with this frame so that both reference checks can detect a chain
            // that returns to it.
            List<LayoutItem> hierarchicalRelativeItems = new List<LayoutItem>();
            hierarchicalRelativeItems.Add(this);
            LayoutItem baseObject = LayoutFinder.GetLayoutItem(UnderlyingObject);
            LayoutItem baseYObject = LayoutFinder.GetLayoutItem(UnderlyingObjectHeight);
            bool isFrame = LayoutItem.IsUseRelativePositionNotReferenceCircular(baseObject, hierarchicalRelativeItems)
                && LayoutItem.IsUseRelativePositionNotReferenceCircular(baseYObject, hierarchicalRelativeItems);
            // Guides are drawn only in Design mode, on variable labels, and only when both base
            // references pass the circular check.
            if (!(IsVariableLabel && mode == EditMode.Design && isFrame))
            {
                return;
            }
            //相対位置が距離が足りない場合は区画線を引く
            if (baseObject != null)
            {
                // Guides for the UnderlyingObject position come from drawing methods outside this
                // class.
                DrawdividingLineRelativePosition(g, mode, baseObject);
                DrawArrowRelativePosition(g, mode, baseObject);
            }

            if (baseYObject != null)
            {
                // Height guides are drawn only for an unrotated frame.
                if (Rotation == RotationTypes.Rotation0)
                {
                    DrawdividingLineRelativeHeight(g, mode, baseYObject);
                    DrawArrowRelativeLength(g, mode, baseYObject);
                }
            }

        }

        ///----------------------------------------------------------------------------
        ///<summary>
        /// 必要となる高さの区分線を描画する
        ///</summary>
        ///<param name="g">描画を行うGraphicsオブジェクト</param>
        ///<param name="mode">描画モード</param>
        ///<param name="underlyingObject">高さに対して影響を与えるオブジェクト</param>
        ///----------------------------------------------------------------------------
        private void DrawdividingLineRelativeHeight(Graphics g, EditMode mode, LayoutItem underlyingObject)
        {
            // Both checks must return true for the guide to be drawn. The second runs only when
            // the first is true; otherwise it stays true, and the first already blocks drawing.
            // DrawItem and getAarrowDrawingRectangleForSetingRelativeLength repeat the same pair.
            bool isErrorRelativeValueUnderMinDot = IsErrorRelativeValueUnderMinDot(this);
            bool isErrorRelativeValueUnderMinDotMinimumNumberOfLines = true;
            if (isErrorRelativeValueUnderMinDot)
            {
                isErrorRelativeValueUnderMinDotMinimumNumberOfLines = LayoutItem.IsErrorRelativeValueUnderMinDotMinimumNumberOfLines(this);
            }

            if (underlyingObject == null || underlyingObject.Rotation != RotationTypes.Rotation0 ||
                !isErrorRelativeValueUnderMinDot || !isErrorRelativeValueUnderMinDotMinimumNumberOfLines)
            {
                return;
            }
            // The red line runs along the base item's bottom edge in client drawing coordinates
            // and is extended toward the frame when the two do not overlap horizontally.
            using (Pen pen = new Pen(Color.Red))
            {
                // When the base starts to the right of the frame, the line runs from the frame's
                // left edge to the base's right edge.
                if (underlyingObject.ClientDrawingRectangle.X > ClientDrawingRectangle.X)
                {

                    g.DrawLine(
                    pen,
                    ClientDrawingRectangle.X,
                    underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height,
                    underlyingObject.ClientDrawingRectangle.X + underlyingObject.ClientDrawingRectangle.Width,
                    underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height);
                    return;
                }
                // When the base ends left of the frame, the line runs from the base's left edge to
                // the frame's left edge.
                if (underlyingObject.ClientDrawingRectangle.X + underlyingObject.ClientDrawingRectangle.Width < ClientDrawingRectangle.X)
                {

                    g.DrawLine(
                    pen,
                    underlyingObject.ClientDrawingRectangle.X,
                    underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height,
                    ClientDrawingRectangle.X,
                    underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height);
                    return;
                }
                // When the two overlap horizontally, the line covers only the base's width.
                g.DrawLine(
                    pen,
                    underlyingObject.ClientDrawingRectangle.X,
                    underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height,
                    underlyingObject.ClientDrawingRectangle.X + underlyingObject.ClientDrawingRectangle.Width,
                    underlyingObject.ClientDrawingRectangle.Y + underlyingObject.ClientDrawingRectangle.Height);
            }
        }
        ///---------------------------------------------------------------------------
        /// <summary>
        ///必要となる長さの矢印を描画する.
        /// </summary>
        /// <param name="g">描画を行うGraphicsオブジェクト</param>
        /// <param name="mode">描画モード</param>
        /// <param name="underlyingObject">長さに対して影響を与えるオブジェクト</param>
        ///---------------------------------------------------------------------------
        private void DrawArrowRelativeLength(Graphics g, EditMode mode, LayoutItem underlyingObject)
        {
            // When the checks fail, the rectangle is all zero, so the line drawn below has zero
            // length.
            Rectangle rectangle = getAarrowDrawingRectangleForSetingRelativeLength(underlyingObject);
            using (Pen pen = new Pen(Color.Blue, 3))
            {
                // The ArrowAnchor start cap puts the head at rectangle.Y, the base's bottom, and
                // the 3-pixel blue shaft runs to rectangle.Bottom.
                pen.StartCap = LineCap.ArrowAnchor;
                g.DrawLine(pen, rectangle.X, rectangle.Y, rectangle.X, rectangle.Bottom);
            }
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// 矢印描画矩形
        /// </summary>
        /// <param name="underlyingObject">長さの定義を設定するオブジェクト</param>
        /// <returns>矢印描画矩形</returns>
        ///-----------------------------------------------------------------------------
        private Rectangle getAarrowDrawingRectangleForSetingRelativeLength(LayoutItem underlyingObject)
        {
            bool isErrorRelativeValueUnderMinDot = IsErrorRelativeValueUnderMinDot(this);
            bool isErrorRelativeValueUnderMinDotMinimumNumberOfLines = true;
            if (isErrorRelativeValueUnderMinDot)
            {
                isErrorRelativeValueUnderMinDotMinimumNumberOfLines = LayoutItem.IsErrorRelativeValueUnderMinDotMinimumNumberOfLines(this);
            }
            if (underlyingObject == null || underlyingObject.Rotation != RotationTypes.Rotation0 ||
                !isErrorRelativeValueUnderMinDot || !isErrorRelativeValueUnderMinDotMinimumNumberOfLines)
            {
                return new Rectangle(0, 0, 0, 0);
            }
            // The distance between the frame's bottom and the base's bottom, measured in
            // millimetres whatever the configured unit is.
            int bottom = YDot + HeightDot;
            decimal distance = ConvertMeasureTypeFromDot(bottom - (underlyingObject.YDot + underlyingObject.HeightDot), MeasureTypes.Mm);
            // A gap under 0.05 mm in either direction uses a fixed 0.05 mm height instead of the
            // actual gap; for example, both bottoms at 200 dots give a distance of 0 and this
            // fixed rectangle.
            if (Math.Abs(distance) < 0.05M)
            {
                return LayoutFinder.PrinterToDisplay
                    (new Rectangle(XDot,
                                   underlyingObject.YDot + underlyingObject.HeightDot,
                                   ConvertMeasureTypeToDot(3, MeasureTypes.Mm),
                                   ConvertMeasureTypeToDot(0.05M, MeasureTypes.Mm)));
            }
            // Otherwise the rectangle starts at the base's bottom, is 3 mm wide and is as tall as
            // the gap in dots. The height is negative when the frame's bottom lies above the
            // base's bottom. PrinterToDisplay converts the rectangle to display coordinates.
            return LayoutFinder.PrinterToDisplay
                (new Rectangle(XDot, underlyingObject.YDot + underlyingObject.HeightDot, ConvertMeasureTypeToDot(3, MeasureTypes.Mm), bottom - (underlyingObject.YDot + underlyingObject.HeightDot)));
        }
        /// <summary>
        /// フレームの描画矩形を取得する
        /// </summary>
        /// <returns>フレームの描画矩形</returns>
        private Rectangle GetFrameDrawingRectangle()
        {
            // The frame rectangle adjusted for the line width by LayoutItemTable.AdjustFrame;
            // DrawItem uses its width and height for the rounded outline.
            Rectangle result = LayoutItemTable.AdjustFrame(Rectangle, LineWidthDot);
            return result;
        }

        /// <summary>
        /// 素材の描画を行います
        /// </summary>
        /// <param name="g">描画を行うGraphicsオブジェクト</param>
        /// <param name="mode">描画モード</param>
        /// <param name="page">印刷ページ番号</param>
        /// <returns>素材描画結果</returns>
        /// <remarks>
        /// [説明]
        /// 素材の描画を行います。
        /// </remarks>
        public override DrawResult DrawItem(Graphics g, EditMode mode, int page)
        {
            bool inSheetX, inSheetY, inSectionX, inSectionY;

            Color drawingColor;

            // These are the same reference checks used by the guide drawing; a false result turns
            // the frame into an error.
            List<LayoutItem> hierarchicalRelativeItems = new List<LayoutItem>();
            hierarchicalRelativeItems.Add(this);
            LayoutItem baseObject = LayoutFinder.GetLayoutItem(UnderlyingObject);

            bool isBaseXReferenceCyclic = LayoutItem.IsUseRelativePositionNotReferenceCircular(baseObject, hierarchicalRelativeItems);
            LayoutItem baseYObject = LayoutFinder.GetLayoutItem(UnderlyingObjectHeight);
            bool isBaseYReferenceCyclic = LayoutItem.IsUseRelativePositionNotReferenceCircular(baseYObject, hierarchicalRelativeItems);

            // As in the guide methods, the second check runs only when the first passes.
            bool isErrorRelativeValueUnderMinDot = IsErrorRelativeValueUnderMinDot(this);
            bool isErrorRelativeValueUnderMinDotMinimumNumberOfLines = true;
            if (isErrorRelativeValueUnderMinDot)
            {
                isErrorRelativeValueUnderMinDotMinimumNumberOfLines = LayoutItem.IsErrorRelativeValueUnderMinDotMinimumNumberOfLines(this);
            }



            Rectangle rt = GetFrameDrawingRectangle();

            Rectangle bounds = Rectangle;
            Rectangle rt2 = bounds;
            // rt is shifted into coordinates relative to the frame's own top-left corner, and rt2
            // becomes the full bounds placed at the origin; both are used after ResetTransform
            // below.
            rt.X -= rt2.X;
            rt.Y -= rt2.Y;
            rt2.X = 0;
            rt2.Y = 0;
            // A non-printable frame skips the sheet and section checks and is treated as inside.
            bool printable = Printable;

            if (printable)
            {
                inSheetX = IsInSheet(false, mode);
                inSheetY = IsInSheet(true, mode);
            }
            else
            {
                inSheetX = true;
                inSheetY = true;
            }

            int section = Section;
            // A negative section number skips the section check.
            if (section >= 0 && printable != false)
            {
                inSectionX = IsInSection(section, false);
                inSectionY = IsInSection(section, true);
            }
            else
            {
                inSectionX = true;
                inSectionY = true;
            }

            // The stored Printable flag chooses between the print and no-print colours.
            if (mLayoutFileItem.Printable)
            {
                drawingColor = PrintColor;
            }
            else
            {
                drawingColor = NoPrintColor;
            }

            // Any failed check switches to ErrorColor, but only in Design and Preview; other modes
            // keep the normal colour.
            if (!inSheetX || !inSheetY || !inSectionX || !inSectionY || !isBaseXReferenceCyclic || !isBaseYReferenceCyclic
                || !isErrorRelativeValueUnderMinDot || !isErrorRelativeValueUnderMinDotMinimumNumberOfLines)
            {
                switch (mode)
                {
                    case EditMode.Design:
                    case EditMode.Preview:
                        drawingColor = ErrorColor;
                        break;
                }
            }

            // The graphics state is saved and the transform reset so that drawing uses
            // untransformed coordinates; finally restores the caller's state even if drawing
            // throws.
            GraphicsState state = g.Save();
            g.ResetTransform();
            try
            {
                LayoutSettings settings = LayoutFinder?.Settings;
                using (Brush brush = new SolidBrush(BackColor))
                {
                    // The whole bounds are filled with the background colour before the outline is
                    // drawn.
                    g.FillRectangle(brush, rt2);
                }

                int cornerRadius = CornerRadiusDot;
                // A radius of 0 draws four patterned strips; any other radius draws a solid
                // rounded outline with a pen, so the dot pattern is used only for square corners.
                if (cornerRadius == 0)
                {
                    using (Brush brush = new SolidBrush(drawingColor))
                    {
                        DrawPattern(g, brush, Pattern, bounds.Location, rt2, LineWidthDot, Rotation, settings);
                    }
                }
                else
                {
                    int lineWidth = ((LayoutFileItemFrame)mLayoutFileItem).LineWidth;
                    RoundRect rr = new RoundRect();

                    using (Pen pen = new Pen(drawingColor, lineWidth))
                    {
                        rr.LineColor = pen;

                        // The pen is centred on the path, so the outline is inset by half the line
                        // width. lineWidth / 2 is integer division, so a width of 3 gives an
                        // offset of (int)(1 + 0.5) = 1. The radius uses floating division: a
                        // radius of 10 with a width of 3 gives (int)(10 - 1.5 + 0.5) = 9.
                        rr.Rectangle = new Rectangle((int)(lineWidth / 2 + 0.5), (int)(lineWidth / 2 + 0.5), rt.Width, rt.Height);
                        rr.CornerRadius = (int)(cornerRadius - lineWidth / 2.0 + 0.5);
                        rr.DrawRoundRect(g);
                    }
                }
            }
            finally
            {
                g.Restore(state);
            }

            // Only one message is kept, chosen in this order: outside the sheet or section,
            // circular horizontal reference, circular height reference, relative value below the
            // minimum, then below the minimum-lines height. Outside Design mode the message is
            // cleared.
            if ((!inSheetX || !inSheetY || !inSectionX || !inSectionY) && mode == EditMode.Design)
            {
                mLastDrawingMessage = GetOutOfSheetMessage(inSheetX, inSheetY, inSectionX, inSectionY);
            }
            else if (!isBaseXReferenceCyclic && mode == EditMode.Design)
            {
                mLastDrawingMessage = String.Format(ErrorMessage.UnderlyingObjectReferenceCircular, (object)UnderlyingObject);
            }
            else if (!isBaseYReferenceCyclic && mode == EditMode.Design)
            {
                mLastDrawingMessage = String.Format(ErrorMessage.UnderlyingHeightOrLengthObjectReferenceCircular, (object)UnderlyingObjectHeight);
            }
            else if (!isErrorRelativeValueUnderMinDot && mode == EditMode.Design)
            {
                mLastDrawingMessage = String.Format(ErrorMessage.ErrorRelativeValueUnderMinDot, (object)DisplayString.DisplayNameHeight,
                    (object)HeightMin);
            }
            else if (!isErrorRelativeValueUnderMinDotMinimumNumberOfLines && mode == EditMode.Design)
            {
                mLastDrawingMessage = String.Format(ErrorMessage.ErrorRelativeValueUnderMinDotMinimumNumberOfLines, (object)DisplayString.DisplayNameHeight,
                    (object)HeightMin);
            }
            else
            {
                mLastDrawingMessage = null;
            }

            // The result carries the background colour and the chosen drawing colour with empty
            // text.
            return new DrawResult(BackColor, drawingColor, String.Empty);
        }
        /// <summary>
        /// Draws a rectangular frame as four strips of thickness lineWidth through
        /// LayoutItemLine.DrawPattern. The top and bottom strips are horizontal across the full
        /// width, and the left and right strips are vertical across the full height, so each corner
        /// square is covered twice. It reads no instance state, and each strip is passed a location
        /// along with its rectangle.
        /// </summary>
        public static void DrawPattern(Graphics g, Brush brush, byte[] pattern, Point location,
            Rectangle drawingRectangle, int lineWidth, RotationTypes rotation, LayoutSettings settings)
        {
            // 上
            Point pt1 = location;
            // Example: a 100 x 40 rectangle at the origin with lineWidth 3 gives top (0,0,100,3),
            // bottom (0,37,100,3), left (0,0,3,40) and right (97,0,3,40).
            Rectangle drawingRect1 = new Rectangle(drawingRectangle.X, drawingRectangle.Y, drawingRectangle.Width, lineWidth);
            LayoutItemLine.DrawPattern(g, brush, pattern, pt1, drawingRect1, LineDirectionTypes.Horizontal, rotation, settings);

            // 下
            Point pt2 = new Point(location.X, location.Y + drawingRectangle.Height - lineWidth);
            Rectangle drawingRect2 = new Rectangle(drawingRectangle.X, drawingRectangle.Y + drawingRectangle.Height - lineWidth,
                drawingRectangle.Width, lineWidth);
            LayoutItemLine.DrawPattern(g, brush, pattern, pt2, drawingRect2, LineDirectionTypes.Horizontal, rotation, settings);

            // 左
            Point pt3 = new Point(location.X, location.Y);
            Rectangle drawingRect3 = new Rectangle(drawingRectangle.X, drawingRectangle.Y, lineWidth, drawingRectangle.Height);
            LayoutItemLine.DrawPattern(g, brush, pattern, pt3, drawingRect3, LineDirectionTypes.Vertical, rotation, settings);

            // 右
            Rectangle drawingRect4 = new Rectangle(drawingRectangle.X + drawingRectangle.Width - lineWidth, drawingRectangle.Y,
                lineWidth, drawingRectangle.Height);
            LayoutItemLine.DrawPattern(g, brush, pattern, pt3, drawingRect4, LineDirectionTypes.Vertical, rotation, settings);
        }

        /// <summary>
        /// 指定したフレームデータから角丸長方形を表す位置とサイズを取得する(丸みが0か上下左右がサイズ以上指定されている場合)
        /// </summary>
        /// <returns>角丸長方形を表す位置とサイズの配列</returns>
        private Rectangle[] GetFrameRectangles()
        {
            List<Rectangle> arRt = new List<Rectangle>();

            int cornerRadius = CornerRadiusDot;

            Rectangle rt = Rectangle;
            // && binds tighter than ||, so this reads as radius 0, or twice the radius reaching
            // both height and width; in every other case the returned array is empty.
            if (cornerRadius == 0 || cornerRadius * 2 >= rt.Height && cornerRadius * 2 >= rt.Width)
            {
                //全体の矩形.
                Rectangle rtAll = new Rectangle(rt.X, rt.Y, rt.Width, rt.Height);
                arRt.Add(rtAll);
            }

            return arRt.ToArray();
        }
        /// <summary>
        /// 指定したフレームデータから角丸長方形を表す位置とレコードを取得する(丸みが0か上下左右がサイズ以上指定されている場合)
        /// </summary>
        /// <param name="type">タイプ</param>
        /// <returns>角丸長方形を表す位置とレコードの配列</returns>
        private Rectangle GetFrameArcRectangles(RoundRectPosType type)
        {
            // The decimal CornerRadius in the configured unit is compared with 0, and a zero
            // radius gives an empty Rectangle.
            if (CornerRadius == 0)
            {
                return new Rectangle();
            }

            // RoundRect works out the part for the requested position from the bounds, the dot
            // line width and the dot radius.
            RoundRect rr1 = new RoundRect();
            rr1.LineWidth = LineWidthDot;
            rr1.Rectangle = Rectangle;
            rr1.CornerRadius = CornerRadiusDot;
            return rr1.GetRoundRect(type);
        }

        /// <summary>
        /// 円や楕円を描画すべきかを判定する(丸みが0か上下左右がサイズ以上指定されている場合を扱う)
        /// </summary>
        /// <param name="frameRectangle">描画すべき矩形、不要なら作られない</param>
        /// <returns>角丸長方形の種類</returns>
        public RoundRectType GetFrameRectangles(out Rectangle[] frameRectangle)
        {
            // The order of the tests matters: radius 0 first, then variable labels always take the
            // eight-part rounded form, then circle, horizontal oval, vertical oval and the general
            // rounded corner. Example: a 100 x 40 frame with radius 20 has 2 x 20 = 40 reaching
            // the height but not the width, so it becomes a HorizontalOval with left and right
            // semicircles plus top and bottom parts.
            RoundRectType result;

            List<Rectangle> arRt = new List<Rectangle>();

            Rectangle rt = Rectangle;

            int cornerRadius = CornerRadiusDot;
            if (cornerRadius == 0)
            {
                result = RoundRectType.Square;
                // Square, like Circle below, returns the whole bounds as a single rectangle from
                // GetFrameRectangles.
                frameRectangle = GetFrameRectangles();
            }
            else if (LayoutFinder.Settings.IsEnabledVariableLabel)
            {
                // With variable labels enabled, the shape is always treated as RoundedCorner, even
                // when the radius would make a circle or an oval.
                result = RoundRectType.RoundedCorner;
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.TopLeft));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.TopRight));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.BottomLeft));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.BottomRight));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.Top));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.Bottom));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.Left));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.Right));
                frameRectangle = arRt.ToArray();
            }
            else if (cornerRadius * 2 >= rt.Height && cornerRadius * 2 >= rt.Width)
            {
                result = RoundRectType.Circle;
                frameRectangle = GetFrameRectangles();
            }
            else if (cornerRadius * 2 >= rt.Height)
            {
                result = RoundRectType.HorizontalOval;

                arRt.Add(GetFrameArcRectangles(RoundRectPosType.LeftSemicircle));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.RightSemicircle));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.Top));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.Bottom));
                frameRectangle = arRt.ToArray();
            }
            else if (cornerRadius * 2 >= rt.Width)
            {
                result = RoundRectType.VerticalOval;

                arRt.Add(GetFrameArcRectangles(RoundRectPosType.TopSemicircle));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.BottomSemicircle));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.Left));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.Right));
                frameRectangle = arRt.ToArray();
            }
            else
            {
                result = RoundRectType.RoundedCorner;
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.TopLeft));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.TopRight));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.BottomLeft));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.BottomRight));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.Top));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.Bottom));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.Left));
                arRt.Add(GetFrameArcRectangles(RoundRectPosType.Right));
                frameRectangle = arRt.ToArray();
            }

            return result;
        }

        /// <summary>
        ///  印字可能な素材かどうかを返す
        /// </summary>
        /// <returns>印字可能ならtrue、印字不可ならfalse</returns>
        public override bool IsPrintableItem(EditMode mode)
        {
            // Starts as printable; every branch below overwrites it.
            bool item = true;

            switch (mode)
            {
                case EditMode.Preview:
                case EditMode.DumpPreview:
                case EditMode.TestPrint:
                case EditMode.DumpPrint:
                    // In preview and print modes, a frame that follows an unrotated height base on
                    // a variable label takes its printability from that base rather than from its
                    // own Printable flag.
                    LayoutItem relative = LayoutFinder.GetLayoutItem(UnderlyingObjectHeight);

                    if (relative != null && IsVariableLabel && Rotation == RotationTypes.Rotation0)
                    {
                        LayoutItemField relativeField = relative as LayoutItemField;

                        if (relativeField != null)
                        {
                            string relativeText = relativeField.GetEditField(EditMode.Design).Text;

                            // A field base counts when its design-mode text is non-empty after
                            // trimming and the base is printable.
                            if (!String.IsNullOrEmpty(relativeText) && relativeText.Trim().Length != 0 && relativeField.Printable == true)
                            {
                                item = true;
                            }
                            else
                            {
                                if (relativeField is LayoutItemText)
                                {
                                    LayoutItemText relativeFieldText = relativeField as LayoutItemText;
                                    // A text base with no content still counts if it has an
                                    // enabled, nonzero minimum number of lines and is printable;
                                    // break leaves the switch with true and skips the false
                                    // assignment below.
                                    if (relativeFieldText.IsEnabledMinimumNumberOfLines == true && relativeFieldText.MinimumNumberOfLines != 0
                                        && relativeFieldText.Printable == true)
                                    {
                                        item = true;
                                        break;
                                    }
                                }
                                item = false;
                            }
                        }
                        else
                        {
                            // A non-field base decides through its own IsPrintableItem.
                            item = relative.IsPrintableItem(mode);
                        }
                    }
                    else
                    {
                        // Without a qualifying base, the frame's own Printable flag applies.
                        item = Printable;
                    }
                    break;
                case EditMode.ExCommand:
                case EditMode.Command:
                default:
                    // Command modes and all other modes use Printable directly.
                    item = Printable;
                    break;
            }

            return item;
        }
        #endregion

        #region protectedメソッド
        /// <summary>
        /// 新しいレイアウト素材データクラスを作成します
        /// </summary>
        /// <returns>レイアウト素材データクラス(デフォルトの状態)</returns>
        protected override LayoutFileItem CreateLayoutFileItem()
        {
            // The new data item starts in whatever default state LayoutFileItemFrame gives it.
            LayoutFileItemFrame newFileItem = new LayoutFileItemFrame();
            return newFileItem;
        }

        /// <summary>
        /// プリンタを変更します
        /// </summary>
        /// <param name="newDeviceInfo">入力装置付きの新しいプリンタ情報</param>
        public override OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
        {
            OperationMessageCollection messages = new OperationMessageCollection();

            // Nothing changes when both the printer number and the input device type match.
            if (newDeviceInfo.PrinterInfo.No != this.PrinterNo || newDeviceInfo.InputDeviceInfo.DeviceTypeString != this.InputDeviceType)
            {
                LayoutUndoTransaction transaction = StartTransaction();
                try
                {
                    // The current device info is looked up from the stored printer number and
                    // input device type to get the old head density.
                    DeviceInfo curDeviceInfo = DeviceInfo.GetDeviceInfo(this.PrinterNo, this.InputDeviceType);
                    PrinterInfo curPrinter = curDeviceInfo.PrinterInfo;
                    PrinterInfo newPrinter = newDeviceInfo.PrinterInfo;

                    //ドット密度
                    float curHeadDensity = curPrinter.BasicInfo.HeadDensity;
                    float newHeadDensity = newPrinter.BasicInfo.HeadDensity;

                    LayoutFileItemFrame file = (LayoutFileItemFrame)mLayoutFileItem;

                    // Line width and radius are rescaled from the old head density to the new one
                    // and bounded by the new printer's limits through ChangeDensity and
                    // ChangeDensityCornerRadius.
                    int newLineWidth = ChangeDensity(file.LineWidth, curHeadDensity, newHeadDensity,
                        newPrinter.LineInfo.LineWidthMin, newPrinter.LineInfo.LineWidthMax);
                    int newCornerRadius = ChangeDensityCornerRadius(file.CornerRadius, curHeadDensity, newHeadDensity,
                        newPrinter.ArcInfo.RadiusMin, newPrinter.ArcInfo.RadiusMax);

                    // 旧プリンタで有効で、新プリンタで無効になったときはメッセージを出す
                    if (file.CornerRadius > 0 && newCornerRadius == 0)
                    {
                        // A radius that was set before but becomes 0 on the new printer adds a
                        // Warning naming this element and the CornerRadius parameter; the change
                        // still goes ahead.
                        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, "CornerRadius", false);
                        string par = PropertyInputCheck.GetParameterName(property);
                        string message = String.Format(MessageString.ChangePrinterCornerRadiusUnavailable, par);
                        OperationMessage item = new OperationMessage(MessageSeverity.Warning, Name, String.Empty, message);
                        messages.Add(item);
                    }

                    // The frame's own fields are written before base.ChangePrinter, all in the
                    // same transaction, and the base's messages are added after this frame's
                    // warning.
                    SetFieldValue(transaction, mLayoutFileItem, "LineWidth", newLineWidth);
                    SetFieldValue(transaction, mLayoutFileItem, "CornerRadius", newCornerRadius);

                    OperationMessageCollection message2 = base.ChangePrinter(newDeviceInfo);
                    if (message2 != null)
                    {
                        messages.AddRange(message2);
                    }
                }
                finally
                {
                    CommitTransaction(transaction);
                }
            }

            return messages;
        }

        /// <summary>
        /// 線幅を取得します(ドット単位)
        /// </summary>
        /// <returns>線幅(ドット)</returns>
        public int GetLineWidthDot()
        {
            // The same dot value as LineWidthDot.
            return ((LayoutFileItemFrame)mLayoutFileItem).LineWidth;
        }
        #endregion

        /// <summary>
        /// このフレームが指定したレイアウト素材を参照しているか判定し、指定した、変数名が参照してる場合、新しい変数名に置き換える
        /// </summary>
        /// <param name="oldValue">古い変数名</param>
        /// <param name="newValue">新しい変数名</param>
        /// <returns>置き換えたらtrue,置き換えなかったらfalse</returns>
        public override bool ChangeReferenceFieldName(string oldValue, string newValue)
        {
            bool result;

            // The base renaming and the height-base renaming share one transaction, so a single
            // undo reverts both.
            LayoutUndoTransaction transaction = StartTransaction();
            try
            {
                result = base.ChangeReferenceFieldName(oldValue, newValue);

                LayoutFileItemFrame file = (LayoutFileItemFrame)mLayoutFileItem;

                // An exact string match; the result is true if either the base class or this check
                // replaced a name.
                if (file.UnderlyingObjectHeight == oldValue)
                {
                    SetFieldValue(transaction, mLayoutFileItem, "UnderlyingObjectHeight", newValue);
                    result = true;
                }
            }
            finally
            {
                CommitTransaction(transaction);
            }

            return result;
        }
    }
}
