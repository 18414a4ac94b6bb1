/*
 * Models a horizontal or vertical ruled line on a layout. Its stored width and height hold either
 * length or thickness, depending on the direction. Property setters convert between user units and
 * dots, check printer-specific limits, and write fields inside undo transactions. A vertical line
 * can take its length from a text item above it (UnderlyingObjectLength plus RelativeValueLength),
 * so the Y, height and relative values are recomputed together. The dash pattern is a bit array
 * that is fitted to the printer's pattern length, converted to and from hex text, and drawn by
 * DrawPattern with a phase taken from printer coordinates. Drawing also records error messages for
 * design mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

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
    /// LayoutItemLineクラス
    /// 
    /// [説明]
    /// 罫線(横線・縦線)のレイアウト素材を扱います。
    /// 横線は幅が長さ、高さが太さを表し、縦線は高さが長さ、幅が太さを表します。
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(LayoutItemLineConverter))]
    public class LayoutItemLine : LayoutItem
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="direction">線の方向</param>
        /// <param name="layoutFinder">レイアウト素材検索クラス</param>
        public LayoutItemLine(LineDirectionTypes direction, LayoutItemFinder layoutFinder) : base(layoutFinder)
        {
            ((LayoutFileItemLine)mLayoutFileItem).Direction = direction;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileItemLine">レイアウト素材データクラス[線]</param>
        /// <param name="layoutFinder">レイアウト素材検索クラス</param>
        public LayoutItemLine(LayoutFileItemLine fileItemLine, LayoutItemFinder layoutFinder) : base(fileItemLine, layoutFinder) { }

        #endregion

        #region プロパティ

        /// <summary>
        /// 既定の名称を取得します
        /// </summary>
        public override string DefaultName { get { return DisplayString.DefaultLineName; } }

        /// <summary>
        /// Typed view of the file item. Every cast in this class relies on mLayoutFileItem being a
        /// LayoutFileItemLine, which CreateLayoutFileItem returns.
        /// </summary>
        private LayoutFileItemLine FileItemLine { get { return (LayoutFileItemLine)mLayoutFileItem; } }

        /// <summary>
        /// 線の方向を取得または設定します。方向を変えると長さと太さを保ったまま幅と高さを入れ替えます。
        /// </summary>
        [LocalizedCategory("DisplayNameLineCategoryLine")]
        [LocalizedDisplayName("DisplayNameLineDirection")]
        [TypeConverter(typeof(LineDirectionTypesConverter))]
        public LineDirectionTypes Direction
        {
            get { return FileItemLine.Direction; }
            set
            {
                // Assigning the current direction does nothing, so no empty undo step is recorded.
                if (FileItemLine.Direction != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Width and height are read before any write so they can be swapped. A
                        // horizontal 200×3 line becomes a vertical line with Width 3 and Height
                        // 200, keeping length 200 and thickness 3.
                        int width = mLayoutFileItem.Width;
                        int height = mLayoutFileItem.Height;
                        SetFieldValue(transaction, mLayoutFileItem, "Direction", value);
                        SetFieldValue(transaction, mLayoutFileItem, "Width", height);
                        SetFieldValue(transaction, mLayoutFileItem, "Height", width);
                        // 縦線以外は長さの相対指定を持たない
                        if (value == LineDirectionTypes.Horizontal && FileItemLine.UnderlyingObjectLength != null)
                        {
                            SetFieldValue(transaction, mLayoutFileItem, "UnderlyingObjectLength", null);
                            SetFieldValue(transaction, mLayoutFileItem, "RelativeValueLength", 0M);
                        }
                        // SetSize runs after direction and size are written, so it sees the final
                        // dimensions.
                        SetSize();
                    }
                    finally
                    {
                        // The transaction is committed in finally, so changes written before an
                        // exception are still grouped into one undo step.
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// 線の方向が有効かどうかを取得します
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledDirection { get { return true; } }

        /// <summary>
        /// 線の長さ[ドット]
        /// </summary>
        private int LineLengthDot
        {
            // The length axis follows the direction: width for horizontal lines, height for
            // vertical ones. LineWidthDot below uses the other axis.
            get { return (Direction == LineDirectionTypes.Horizontal) ? mLayoutFileItem.Width : mLayoutFileItem.Height; }
        }

        /// <summary>
        /// 線の太さ[ドット]
        /// </summary>
        private int LineWidthDot
        {
            get { return (Direction == LineDirectionTypes.Horizontal) ? mLayoutFileItem.Height : mLayoutFileItem.Width; }
        }

        /// <summary>
        /// 線の長さを取得または設定します
        /// </summary>
        [LocalizedCategory("DisplayNameLineCategoryLine")]
        [LocalizedDisplayName("DisplayNameLineLineLength")]
        public decimal LineLength
        {
            // Converts the stored dot value into the unit currently chosen in the library
            // configuration.
            get { return ConvertMeasureTypeFromDot(LineLengthDot, LibraryConfiguration.Default.UnitOfLength); }
            set
            {
                if (LineLength != value)
                {
                    // Only the axis that holds the length is written: Width for a horizontal line,
                    // Height for a vertical one. PropertyInputCheck.CheckInputLineLength validates
                    // the value first.
                    SetLineSize(value, "LineLength", (Direction == LineDirectionTypes.Horizontal) ? "Width" : "Height", PropertyInputCheck.CheckInputLineLength);
                }
            }
        }

        /// <summary>
        /// 線の長さまたは太さを、入力チェックをしてから元に戻せるように設定します
        /// </summary>
        /// <param name="value">設定する値(単位はライブラリ設定の長さの単位)</param>
        /// <param name="propertyName">入力チェックで表示するプロパティ名</param>
        /// <param name="fieldName">ドット値を設定するファイル要素のフィールド名</param>
        /// <param name="check">入力チェック</param>
        private void SetLineSize(decimal value, string propertyName, string fieldName, Action<int, LayoutItemLine, MeasureTypes, PropertyDescriptor> check)
        {
            LayoutUndoTransaction transaction = StartTransaction();
            try
            {
                MeasureTypes unitOfLength = LibraryConfiguration.Default.UnitOfLength;
                // The value is in the configured unit and is converted to whole dots.
                int dotValue = ConvertMeasureTypeToDot(value, unitOfLength);
                // Without this, a small positive value such as one that converts to 0 dots would
                // make the line vanish. It is raised to 1 dot. A value of 0 or less is passed to
                // the check unchanged.
                if (value > 0)
                {
                    // 指定値が0より大きいときは、切り捨てて誤って0にしないようにする
                    dotValue = Math.Max(dotValue, 1);
                }

                // The check runs before the field is written. If it throws, neither the field nor
                // SetSize changes, and the finally still commits the transaction.
                PropertyDescriptor thisProperty = TypeDescriptorUtility.GetProperty(this, propertyName);
                check(dotValue, this, unitOfLength, thisProperty);

                SetFieldValue(transaction, mLayoutFileItem, fieldName, dotValue);
                SetSize();
            }
            finally
            {
                CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// 線の長さが有効かどうかを取得します
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledLineLength { get { return true; } }

        /// <summary>
        /// 最小の線の長さを取得します
        /// </summary>
        [Browsable(false)]
        public decimal LineLengthMin
        {
            get { return ConvertMeasureTypeFromDot(LineLengthDotMin, LibraryConfiguration.Default.UnitOfLength); }
        }

        /// <summary>
        /// 最大の線の長さを取得します
        /// </summary>
        [Browsable(false)]
        public decimal LineLengthMax
        {
            get { return ConvertMeasureTypeFromDot(LineLengthDotMax, LibraryConfiguration.Default.UnitOfLength); }
        }

        /// <summary>
        /// 最小の線の長さ[ドット]を取得します(プリンタ情報の方向別の最小値)
        /// </summary>
        [Browsable(false)]
        public int LineLengthDotMin
        {
            get
            {
                // With no printer information the minimum is 1 dot.
                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo == null)
                {
                    return 1;
                }
                PrinterLineInfo lineInfo = printerInfo.LineInfo;
                // The printer's minimum for the line's direction is clamped to at least 1, so a
                // printer reporting 0 still yields 1.
                int result = (Direction == LineDirectionTypes.Horizontal) ? lineInfo.HorizontalLineLengthMin : lineInfo.VerticalLineLengthMin;
                return Math.Max(result, 1);
            }
        }

        /// <summary>
        /// 最大の線の長さ[ドット]を取得します(プリンタ情報が無い場合は0:上限なし)
        /// </summary>
        [Browsable(false)]
        public int LineLengthDotMax
        {
            get
            {
                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo == null)
                {
                    // 0 stands for "no upper limit" when no printer information exists. The
                    // per-direction maximum is used otherwise.
                    return 0;
                }
                PrinterLineInfo lineInfo = printerInfo.LineInfo;
                return (Direction == LineDirectionTypes.Horizontal) ? lineInfo.HorizontalLineLengthMax : lineInfo.VerticalLineLengthMax;
            }
        }

        /// <summary>
        /// 線の太さを取得または設定します
        /// </summary>
        [LocalizedCategory("DisplayNameLineCategoryLine")]
        [LocalizedDisplayName("DisplayNameLineLineWidth")]
        public decimal LineWidth
        {
            get { return ConvertMeasureTypeFromDot(LineWidthDot, LibraryConfiguration.Default.UnitOfLength); }
            set
            {
                if (LineWidth != value)
                {
                    // Thickness lives on the axis opposite the length: Height for horizontal lines
                    // and Width for vertical ones.
                    SetLineSize(value, "LineWidth", (Direction == LineDirectionTypes.Horizontal) ? "Height" : "Width", PropertyInputCheck.CheckInputLineWidth);
                }
            }
        }

        /// <summary>
        /// 線の太さが有効かどうかを取得します
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledLineWidth { get { return true; } }

        /// <summary>
        /// 最小の線の太さを取得します
        /// </summary>
        [Browsable(false)]
        public decimal LineWidthMin
        {
            get { return ConvertMeasureTypeFromDot(LineWidthDotMin, LibraryConfiguration.Default.UnitOfLength); }
        }

        /// <summary>
        /// 最大の線の太さを取得します
        /// </summary>
        [Browsable(false)]
        public decimal LineWidthMax
        {
            get { return ConvertMeasureTypeFromDot(LineWidthDotMax, LibraryConfiguration.Default.UnitOfLength); }
        }

        /// <summary>
        /// 最小の線の太さ[ドット]を取得します(プリンタ情報の方向別の最小値)
        /// </summary>
        [Browsable(false)]
        public int LineWidthDotMin
        {
            get
            {
                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo == null)
                {
                    // Without printer information the minimum thickness is 1 dot. Otherwise the
                    // printer's per-direction minimum is raised to at least 1.
                    return 1;
                }
                PrinterLineInfo lineInfo = printerInfo.LineInfo;
                int result = (Direction == LineDirectionTypes.Horizontal) ? lineInfo.HorizontalLineWidthMin : lineInfo.VerticalLineWidthMin;
                return Math.Max(result, 1);
            }
        }

        /// <summary>
        /// 最大の線の太さ[ドット]を取得します(プリンタ情報が無い場合は0:上限なし)
        /// </summary>
        [Browsable(false)]
        public int LineWidthDotMax
        {
            get
            {
                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo == null)
                {
                    // Returns 0 (no limit) without printer information, otherwise the printer's
                    // maximum thickness for this direction.
                    return 0;
                }
                PrinterLineInfo lineInfo = printerInfo.LineInfo;
                return (Direction == LineDirectionTypes.Horizontal) ? lineInfo.HorizontalLineWidthMax : lineInfo.VerticalLineWidthMax;
            }
        }

        /// <summary>
        /// 最小の横幅[ドット]を取得します
        /// </summary>
        public override int WidthDotMin
        {
            // Maps length and thickness limits onto the width and height axes. A horizontal line's
            // width limits are its length limits. A vertical line's width limits are its thickness
            // limits. The height limits below are the reverse.
            get { return (Direction == LineDirectionTypes.Horizontal) ? LineLengthDotMin : LineWidthDotMin; }
        }

        /// <summary>
        /// 最大の横幅[ドット]を取得します
        /// </summary>
        public override int WidthDotMax
        {
            get { return (Direction == LineDirectionTypes.Horizontal) ? LineLengthDotMax : LineWidthDotMax; }
        }

        /// <summary>
        /// 最小の高さ[ドット]を取得します
        /// </summary>
        public override int HeightDotMin
        {
            get { return (Direction == LineDirectionTypes.Horizontal) ? LineWidthDotMin : LineLengthDotMin; }
        }

        /// <summary>
        /// 最大の高さ[ドット]を取得します
        /// </summary>
        public override int HeightDotMax
        {
            get { return (Direction == LineDirectionTypes.Horizontal) ? LineWidthDotMax : LineLengthDotMax; }
        }

        /// <summary>
        /// 線パターンを取得または設定します(現在のプリンタのパターン長に合わせた値)
        /// </summary>
        [Browsable(false)]
        [LocalizedDisplayName("DisplayNameLinePattern")]
        [TypeConverter(typeof(LinePatternConverter))]
        [LocalizedCategory("DisplayNameLineCategoryLine")]
        public byte[] Pattern
        {
            // Always returns a new array fitted to the current printer, never the stored array
            // itself and never null.
            get { return AdjustLinePattern(FileItemLine.Pattern, PrinterInfo); }
            set
            {
                // A stored null counts as an empty pattern. Assigning null therefore never counts
                // as the same value, even against an empty stored pattern, and still goes through
                // the check and write.
                byte[] curValue = FileItemLine.Pattern ?? new byte[0];
                bool isSame = (value != null) && curValue.Length == value.Length;
                // Element-by-element comparison: an equal array skips the transaction so no undo
                // step is recorded.
                for (int i = 0; isSame && i < value.Length; i++)
                {
                    isSame = curValue[i] == value[i];
                }

                if (!isSame)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        PropertyDescriptor thisProperty = TypeDescriptorUtility.GetProperty(this, "Pattern");
                        // The pattern is checked against the current printer before it is written.
                        // If the check throws, the stored pattern is unchanged.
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
        [LocalizedDisplayName("DisplayNameLinePattern")]
        [DefaultValue("FFFFFFFF")]
        [LocalizedCategory("DisplayNameLineCategoryLine")]
        public string PatternHexString
        {
            // Pattern never returns null, so the conversion always has an array to read. An empty
            // array gives an empty string.
            get { return ConvertLinePatternBytesToHexString(Pattern); }
            set
            {
                if (PatternHexString != value)
                {
                    // The hex text is parsed against the current printer and goes through the
                    // Pattern setter, so it gets the same check and undo handling. Malformed hex
                    // throws before anything is written.
                    Pattern = ConvertLinePatternHexStringToBytes(value, PrinterInfo);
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
                PrinterInfo printerInfo = PrinterInfo;
                // Requires printer information, pattern support, and a positive pattern byte
                // count. A printer that supports patterns but reports 0 bytes still counts as
                // disabled.
                return printerInfo != null && printerInfo.LineInfo.IsAvailablePattern && printerInfo.LineInfo.PatternByteCount > 0;
            }
        }

        /// <summary>
        /// 縦線の長さを決める基準オブジェクトの名前を取得または設定します。
        /// 基準オブジェクトが長さを決められない場合(回転している・別のラベル上・自動調整しない文字列など)はnullを返します。
        /// </summary>
        [LocalizedDisplayName("DisplayNameUnderlyingObjectLength")]
        [TypeConverter(typeof(UnderlyingObjectNameConverter))]
        public virtual string UnderlyingObjectLength
        {
            get
            {
                LayoutFileItemLine file = FileItemLine;
                // The stored name is looked up each time. A name that no longer matches an item
                // gives null, as does any direction other than vertical.
                LayoutItem objLength = LayoutFinder.GetLayoutItem(file.UnderlyingObjectLength);
                if (objLength == null || Direction != LineDirectionTypes.Vertical)
                {
                    return null;
                }
                // A rotated base item, or one on another label, cannot set the length.
                if (objLength.Rotation != RotationTypes.Rotation0 || IsSameLabel(objLength) == false)
                {
                    return null;
                }
                LayoutItemText text = objLength as LayoutItemText;
                // Only a text item with AutoAdjust on, not vertical and not reversed, can set the
                // length. Any other item makes the getter report null even though the name stays
                // stored.
                if (text == null || text.AutoAdjust == false || text.FontVertical || text.Reverse)
                {
                    return null;
                }
                return file.UnderlyingObjectLength;
            }
            set
            {
                if (FileItemLine.UnderlyingObjectLength != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // The item is looked up from the incoming name, before the stored name is
                        // replaced.
                        LayoutItem objLength = LayoutFinder.GetLayoutItem(value);

                        // The name is written before RelativeValueLength is assigned. That
                        // setter's minimum-length check then resolves the new base item through
                        // UnderlyingObjectLength.
                        SetFieldValue(transaction, mLayoutFileItem, "UnderlyingObjectLength", value);
                        if (objLength == null)
                        {
                            // Clearing the base, or naming an item that does not exist, resets the
                            // correction to 0.
                            RelativeValueLength = 0;
                        }
                        else
                        {
                            // 線の下端と基準オブジェクトの下端の差を、相対補正値にする
                            RelativeValueLength = Y + Height - objLength.Y - objLength.Height;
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
        /// 長さの相対補正値[mm]を取得または設定します
        /// </summary>
        [LocalizedDisplayName("DisplayNameCorrectionValue")]
        public virtual decimal RelativeValueLength
        {
            get { return FileItemLine.RelativeValueLength; }
            set
            {
                if (FileItemLine.RelativeValueLength != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Validation happens only while a usable base item exists. Without one,
                        // any value is stored as is.
                        LayoutItem relative = LayoutFinder.GetLayoutItem(UnderlyingObjectLength);
                        if (relative != null)
                        {
                            // The mm value is turned into dots with the current printer's
                            // conversion, then into the resulting line length via
                            // RelativeHeightDot.
                            int relativeValueDot = PrinterInfo.BasicInfo.MmToDot((float)value);
                            int lengthDot = RelativeHeightDot(relative, relativeValueDot);
                            // A correction that would make the line shorter than the printer
                            // minimum throws before the field is written, so the stored value
                            // stays unchanged.
                            if (lengthDot < LineLengthDotMin)
                            {
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.ErrorRelativeValueUnderMinDot,
                                    DisplayString.DisplayNameLineLineLength, LineLengthMin);
                                throw new ArgumentException(message);
                            }
                        }
                        SetFieldValue(transaction, mLayoutFileItem, "RelativeValueLength", value);
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// 長さの相対補正値[ドット]を取得します
        /// </summary>
        [Browsable(false)]
        public int RelativeValueLengthDot
        {
            get
            {
                PrinterInfo printerInfo = PrinterInfo;
                // Without printer information the dot value is 0. Otherwise the mm correction is
                // converted with the printer's resolution.
                return (printerInfo == null) ? 0 : printerInfo.BasicInfo.MmToDot((float)RelativeValueLength);
            }
        }

        /// <summary>
        /// Y座標[ドット]を取得または設定します。
        /// 可変ラベルでは、基準オブジェクトからの相対値と、長さの相対補正値を同じ取り消し単位で記録し直します。
        /// </summary>
        [Browsable(false)]
        public override int YDot
        {
            get { return mLayoutFileItem.Y; }
            set
            {
                int baseY = mLayoutFileItem.Y;
                // RelativeYDot gives the Y that the relative positioning calls for. When it
                // differs from the stored Y, it replaces the requested value.
                int relativeY = RelativeYDot(this);

                bool isRelativeY = false;
                decimal relativeYValue = 0;
                bool isRelativeLength = false;
                decimal relativeLengthValue = 0;

                // Only when the stored Y already matches the relative position does the requested
                // Y stay, and then the offsets are derived from it.
                if (baseY != relativeY)
                {
                    value = relativeY;
                }
                else if (IsVariableLabel)
                {
                    LayoutItem baseObj = LayoutFinder.GetLayoutItem(UnderlyingObject);
                    if (baseObj != null)
                    {
                        // Offset from the bottom of the position base item, in the configured
                        // unit. A base bottom at 120 dots and a new Y of 130 gives 10 dots,
                        // converted.
                        relativeYValue = ConvertMeasureTypeFromDot(value - (baseObj.YDot + baseObj.HeightDot),
                            LibraryConfiguration.Default.UnitOfLength);
                        isRelativeY = true;
                    }
                    LayoutItem lengthObj = LayoutFinder.GetLayoutItem(UnderlyingObjectLength);
                    if (lengthObj != null)
                    {
                        // The length correction uses the line's new bottom edge (value +
                        // HeightDot) against the length base item's bottom edge, so moving the
                        // line keeps its length consistent with the stored correction.
                        relativeLengthValue = ConvertMeasureTypeFromDot((value + HeightDot) - (lengthObj.YDot + lengthObj.HeightDot),
                            LibraryConfiguration.Default.UnitOfLength);
                        isRelativeLength = true;
                    }
                }

                // Compared after any replacement above, so a value that ends up equal to the
                // stored Y records nothing.
                if (baseY != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Y is written first, then the two relative values are applied inside the
                        // same transaction, so one undo restores all three.
                        SetFieldValue(transaction, mLayoutFileItem, "Y", value);
                        if (isRelativeY)
                        {
                            RelativeValue = relativeYValue;
                        }
                        if (isRelativeLength)
                        {
                            RelativeValueLength = relativeLengthValue;
                        }
                        if (IsVariableLabel)
                        {
                            // After moving, items that are positioned relative to this one are
                            // placed again within the same transaction.
                            ResetRelativePositionObject(this, LayoutFinder.UserRelativeItems, transaction, EditMode.Design, false);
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
        /// 高さ[ドット]を取得または設定します。
        /// 長さの基準オブジェクトを持つ縦線は、長さの相対補正値も同じ取り消し単位で記録し直します。
        /// </summary>
        [Browsable(false)]
        public override int HeightDot
        {
            get { return mLayoutFileItem.Height; }
            set
            {
                if (mLayoutFileItem.Height != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Heights below 1 are raised to 1 dot, e.g. 0 becomes 1, so the line never
                        // collapses.
                        int height = Math.Max(1, value);
                        SetFieldValue(transaction, mLayoutFileItem, "Height", height);
                        if (IsVariableLabel)
                        {
                            LayoutItem lengthObj = LayoutFinder.GetLayoutItem(UnderlyingObjectLength);
                            if (lengthObj != null)
                            {
                                // The length correction is recomputed from the new bottom edge
                                // (YDot + height) against the base item's bottom edge.
                                decimal relativeLengthValue = ConvertMeasureTypeFromDot((YDot + height) - (lengthObj.YDot + lengthObj.HeightDot),
                                    LibraryConfiguration.Default.UnitOfLength);
                                // Written straight to the field, not through RelativeValueLength,
                                // so the minimum-length check in that setter is not applied here.
                                SetFieldValue(transaction, mLayoutFileItem, "RelativeValueLength", relativeLengthValue);
                            }
                        }
                        // SetSize runs after height and correction are both stored.
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 線の下端を、基準となる文字列の下端から relativeValueHeightDot だけ離す長さ[ドット]を返します。
        /// 基準が使えない場合は現在の高さを返します。
        /// </summary>
        public int RelativeHeightDot(LayoutItem underlyingObjectHeight, int relativeValueHeightDot)
        {
            // Starts from the current height, which is returned unchanged unless every condition
            // below holds.
            int result = HeightDot;
            LayoutItemText ov = underlyingObjectHeight as LayoutItemText;

            // The list holds this line as the starting point for the circular-reference check on
            // the base item.
            List<LayoutItem> layoutItems = new List<LayoutItem>();
            layoutItems.Add(this);
            if (IsVariableLabel
                && LayoutItem.IsUseRelativePositionNotReferenceCircular(ov, layoutItems)
                && ov != null
                && ov.Rotation == RotationTypes.Rotation0)
            {
                // The length reaches from the line's top to the text's bottom plus the offset. A
                // text at YDot 50 with HeightDot 40 (bottom 90), a line at YDot 20 and an offset
                // of 5 give 75.
                result = (ov.YDot + ov.HeightDot) - YDot + relativeValueHeightDot;

                // データの無い空の文字列では短くなりすぎるので、最小の長さにする
                if (!ov.DataSet && ov.DataType == DataTypes.Text && String.IsNullOrEmpty(ov.Text)
                     && result < LineLengthDotMin)
                {
                    result = LineLengthDotMin;
                }
            }
            return result;
        }

        /// <summary>
        /// RelativeHeightDot と同じですが、最小行数を持つ基準の文字列はその行数の高さで計ります。
        /// </summary>
        public int RelativeHeightDotMinimumNumberOfLines(LayoutItemText underlyingObjectHeight, int relativeValueHeightDot)
        {
            int result = HeightDot;

            List<LayoutItem> layoutItems = new List<LayoutItem>();
            layoutItems.Add(this);
            if (IsVariableLabel
                && LayoutItem.IsUseRelativePositionNotReferenceCircular(underlyingObjectHeight, layoutItems)
                && underlyingObjectHeight != null
                && underlyingObjectHeight.Rotation == RotationTypes.Rotation0)
            {
                int height;
                // Measurements are taken on a clone, so computing text extents does not touch the
                // real text item.
                LayoutItemText cloneObj = (LayoutItemText)underlyingObjectHeight.Clone();

                if (cloneObj.MinimumNumberOfLines > 0)
                {
                    // The measuring string is one space plus one newline per extra line. A minimum
                    // of 3 lines gives " \n\n", which measures three lines.
                    string s = " ";
                    for (int i = 1; i < cloneObj.MinimumNumberOfLines; i++)
                    {
                        s += "\n";
                    }
                    height = cloneObj.GetTextExtent(s, true, (EditText)cloneObj.GetEditField(EditMode.Design)).Height;
                    // For text that does not come from a data set, the line height is never less
                    // than the text item's current height.
                    if (!underlyingObjectHeight.DataSet && underlyingObjectHeight.DataType == DataTypes.Text)
                    {
                        height = Math.Max(height, underlyingObjectHeight.HeightDot);
                    }
                }
                else if (cloneObj.IsInputFieldItem || cloneObj.DataSet)
                {
                    // Input fields and data-set items measure a single line, since their text at
                    // print time is not known here.
                    height = cloneObj.GetTextExtent(" ", true, (EditText)cloneObj.GetEditField(EditMode.Design)).Height;
                }
                else
                {
                    height = cloneObj.HeightDot;
                    // Empty plain text: if the resulting length falls below the printer minimum,
                    // the minimum is returned at once. Otherwise the same formula below yields the
                    // result.
                    if (!cloneObj.DataSet && cloneObj.DataType == DataTypes.Text && String.IsNullOrEmpty(cloneObj.Text))
                    {
                        result = (underlyingObjectHeight.YDot + height) - YDot + relativeValueHeightDot;
                        if (result < LineLengthDotMin)
                        {
                            return LineLengthDotMin;
                        }
                    }
                }

                // The common formula for all three branches: the text top plus the measured
                // height, minus the line top, plus the offset.
                result = (underlyingObjectHeight.YDot + height) - YDot + relativeValueHeightDot;
            }
            return result;
        }

        /// <summary>
        /// 素材の描画を行います
        /// </summary>
        /// <param name="g">描画を行うGraphicsオブジェクト</param>
        /// <param name="mode">描画モード</param>
        /// <param name="page">印刷ページ番号</param>
        /// <returns>素材描画結果</returns>
        public override DrawResult DrawItem(Graphics g, EditMode mode, int page)
        {
            bool printable = Printable;
            // Items that do not print skip the sheet and section checks and count as inside.
            bool inSheetX = !printable || IsInSheet(false, mode);
            bool inSheetY = !printable || IsInSheet(true, mode);
            int section = Section;
            bool inSectionX = true;
            bool inSectionY = true;
            // Section limits apply only for a non-negative section on a printable item.
            if (section >= 0 && printable)
            {
                inSectionX = IsInSection(section, false);
                inSectionY = IsInSection(section, true);
            }

            List<LayoutItem> hierarchicalRelativeItems = new List<LayoutItem>();
            hierarchicalRelativeItems.Add(this);
            // Both relative references are checked for circularity from this line. The same list
            // instance is passed to both calls.
            bool isBaseReferenceOk = LayoutItem.IsUseRelativePositionNotReferenceCircular(LayoutFinder.GetLayoutItem(UnderlyingObject), hierarchicalRelativeItems);
            bool isLengthReferenceOk = LayoutItem.IsUseRelativePositionNotReferenceCircular(LayoutFinder.GetLayoutItem(UnderlyingObjectLength), hierarchicalRelativeItems);
            // A false result from this call is treated as a length error, both for the color and
            // for the message below.
            bool isLengthOk = IsErrorRelativeValueUnderMinDot(this);

            Color drawingColor = mLayoutFileItem.Printable ? PrintColor : NoPrintColor;
            bool isError = !inSheetX || !inSheetY || !inSectionX || !inSectionY || !isBaseReferenceOk || !isLengthReferenceOk || !isLengthOk;
            // The error color is used only in design and preview. Other modes draw in the normal
            // print or non-print color.
            if (isError && (mode == EditMode.Design || mode == EditMode.Preview))
            {
                drawingColor = ErrorColor;
            }

            Rectangle bounds = Rectangle;
            // The graphics state is saved and the transform reset before drawing, then restored in
            // finally, so the caller's transform survives even if drawing throws.
            GraphicsState state = g.Save();
            g.ResetTransform();
            try
            {
                using (Brush brush = new SolidBrush(drawingColor))
                {
                    // The rectangle's own location becomes the pattern phase, while drawing uses a
                    // rectangle starting at the origin with the item's size.
                    DrawPattern(g, brush, Pattern, bounds.Location, new Rectangle(0, 0, bounds.Width, bounds.Height),
                        Direction, Rotation, LayoutFinder?.Settings);
                }
            }
            finally
            {
                g.Restore(state);
            }

            // Messages are kept only in design mode. The checks run in a fixed order, and only the
            // first failing one is reported: sheet or section, then base reference, then length
            // reference, then minimum length.
            if (mode != EditMode.Design)
            {
                mLastDrawingMessage = null;
            }
            else if (!inSheetX || !inSheetY || !inSectionX || !inSectionY)
            {
                mLastDrawingMessage = GetOutOfSheetMessage(inSheetX, inSheetY, inSectionX, inSectionY);
            }
            else if (!isBaseReferenceOk)
            {
                mLastDrawingMessage = String.Format(ErrorMessage.UnderlyingObjectReferenceCircular, (object)UnderlyingObject);
            }
            else if (!isLengthReferenceOk)
            {
                mLastDrawingMessage = String.Format(ErrorMessage.UnderlyingHeightOrLengthObjectReferenceCircular, (object)UnderlyingObjectLength);
            }
            else if (!isLengthOk)
            {
                mLastDrawingMessage = String.Format(ErrorMessage.ErrorRelativeValueUnderMinDot, (object)DisplayString.DisplayNameLineLineLength, (object)LineLengthMin);
            }
            else
            {
                mLastDrawingMessage = null;
            }

            return new DrawResult(BackColor, drawingColor, String.Empty);
        }

        /// <summary>
        /// 線パターンを描画します(画面の見本用)。パターンの位相は offset ドット目から始まります。
        /// </summary>
        /// <param name="g">描画を行うGraphicsオブジェクト</param>
        /// <param name="brush">線のブラシ</param>
        /// <param name="pattern">線パターン</param>
        /// <param name="offset">パターンの開始位置(ドット)</param>
        /// <param name="drawingRectangle">描画する矩形</param>
        /// <param name="direction">線の方向</param>
        /// <param name="reverse">線の終点側からパターンを並べる場合true</param>
        public static void DrawPattern(Graphics g, Brush brush, byte[] pattern, int offset,
            Rectangle drawingRectangle, LineDirectionTypes direction, bool reverse)
        {
            // The same offset is used for both axes, so the phase is correct whichever axis the
            // line runs along. Reverse maps to a 180° rotation, which steps through the pattern
            // backwards.
            DrawPattern(g, brush, pattern, new Point(offset, offset), drawingRectangle, direction,
                reverse ? RotationTypes.Rotation180 : RotationTypes.Rotation0, null);
        }

        /// <summary>
        /// 線パターンを描画します。
        /// パターンの各ビット(先頭バイトの上位ビットから)が線の方向の1ドットの印字・非印字を表し、繰り返します。
        /// パターンの位相はプリンタ上の座標(location、回転後の向き)で決まるので、連続する線のパターンはつながります。
        /// 空のパターンは実線です。
        /// </summary>
        /// <param name="g">描画を行うGraphicsオブジェクト</param>
        /// <param name="brush">線のブラシ</param>
        /// <param name="pattern">線パターン</param>
        /// <param name="location">線の始点のプリンタ上の座標</param>
        /// <param name="drawingRectangle">描画する矩形(素材の座標)</param>
        /// <param name="direction">線の方向(素材の座標での向き)</param>
        /// <param name="rotation">素材の回転</param>
        /// <param name="settings">レイアウトの設定</param>
        public static void DrawPattern(Graphics g, Brush brush, byte[] pattern, Point location,
            Rectangle drawingRectangle, LineDirectionTypes direction, RotationTypes rotation, LayoutSettings settings)
        {
            // An empty or inverted rectangle draws nothing.
            if (drawingRectangle.Width <= 0 || drawingRectangle.Height <= 0)
            {
                return;
            }
            // Each byte gives 8 dots of pattern. A null or empty pattern, or one made only of 0xFF
            // bytes, is filled as a solid rectangle.
            int bitCount = (pattern == null) ? 0 : pattern.Length * 8;
            bool solid = true;
            for (int i = 0; pattern != null && i < pattern.Length; i++)
            {
                solid &= (pattern[i] == 0xFF);
            }
            if (bitCount == 0 || solid)
            {
                g.FillRectangle(brush, drawingRectangle);
                return;
            }

            bool horizontal = (direction == LineDirectionTypes.Horizontal);
            int length = horizontal ? drawingRectangle.Width : drawingRectangle.Height;

            // 素材の座標で線に沿って進むとき、プリンタ上の座標がどの軸をどちらに進むか
            bool printerAxisX;
            int step;
            // For each rotation, the switch picks the printer axis that carries the pattern and
            // the direction the phase moves. With 90°, a horizontal line advances along printer Y
            // with step +1, and a vertical line along printer X with step −1.
            switch (rotation)
            {
                case RotationTypes.Rotation90:
                    printerAxisX = !horizontal;
                    step = horizontal ? 1 : -1;
                    break;
                case RotationTypes.Rotation180:
                    printerAxisX = horizontal;
                    step = -1;
                    break;
                case RotationTypes.Rotation270:
                    printerAxisX = !horizontal;
                    step = horizontal ? -1 : 1;
                    break;
                default:
                    printerAxisX = horizontal;
                    step = 1;
                    break;
            }
            // The phase is the start coordinate on that printer axis, so touching lines continue
            // the same dash sequence.
            int phase = printerAxisX ? location.X : location.Y;

            int runStart = -1;
            // The loop runs one step past the end. At i == length "on" is false, which flushes a
            // run still open at the end of the line.
            for (int i = 0; i <= length; i++)
            {
                bool on = false;
                if (i < length)
                {
                    // C# % can be negative when step is −1, e.g. a phase of 0 at i = 1 gives −1,
                    // which is shifted to bitCount − 1.
                    int bit = (phase + step * i) % bitCount;
                    if (bit < 0)
                    {
                        bit += bitCount;
                    }
                    // Bits are read from the high bit of each byte first. With pattern {0xF0}, bit
                    // 3 is on and bit 4 is off. From phase 3 over 6 dots, the bits visited are 3,
                    // 4, 5, 6, 7, 0, so runs are drawn at dots 0 and 5.
                    on = ((pattern[bit / 8] >> (7 - (bit % 8))) & 1) != 0;
                }
                if (on && runStart < 0)
                {
                    runStart = i;
                }
                else if (!on && runStart >= 0)
                {
                    // Each run of set bits becomes one filled rectangle spanning the line's full
                    // thickness.
                    if (horizontal)
                    {
                        g.FillRectangle(brush, drawingRectangle.X + runStart, drawingRectangle.Y, i - runStart, drawingRectangle.Height);
                    }
                    else
                    {
                        g.FillRectangle(brush, drawingRectangle.X, drawingRectangle.Y + runStart, drawingRectangle.Width, i - runStart);
                    }
                    runStart = -1;
                }
            }
        }

        /// <summary>
        /// 線パターンをプリンタのパターン長に合わせます。
        /// 空のパターンは実線(全ビット1)、短いパターンは繰り返し、長いパターンは切り詰めます。
        /// パターンを扱えないプリンタでは空のパターンを返します。プリンタ情報が無い場合はそのまま返します。
        /// </summary>
        /// <param name="pattern">線パターン</param>
        /// <param name="printerInfo">プリンタ情報</param>
        /// <returns>プリンタに合わせた線パターン(新しい配列)</returns>
        public static byte[] AdjustLinePattern(byte[] pattern, PrinterInfo printerInfo)
        {
            byte[] source = pattern ?? new byte[0];
            if (printerInfo == null)
            {
                // Without printer information the pattern is returned as a copy, or as an empty
                // array for null.
                return (byte[])source.Clone();
            }
            PrinterLineInfo lineInfo = printerInfo.LineInfo;
            // Printers that cannot use patterns get a length of 0, and so an empty array that
            // DrawPattern draws solid.
            int count = lineInfo.IsAvailablePattern ? lineInfo.PatternByteCount : 0;
            byte[] result = new byte[Math.Max(count, 0)];
            for (int i = 0; i < result.Length; i++)
            {
                // Bytes repeat cyclically to fill the printer length. {0xF0} fitted to 4 bytes
                // gives four 0xF0 bytes, and a longer source is cut off. An empty source fills
                // every byte with 0xFF.
                result[i] = (source.Length == 0) ? (byte)0xFF : source[i % source.Length];
            }
            return result;
        }

        /// <summary>
        /// 16進数表現の線パターンをバイト配列に変換します。空白は無視し、空の文字列はプリンタの実線パターンになります。
        /// </summary>
        /// <param name="hexString">16進数表現(2文字で1バイト)</param>
        /// <param name="printerInfo">プリンタ情報</param>
        /// <returns>線パターン</returns>
        /// <exception cref="System.ArgumentException">16進数でない文字を含む、または桁数が奇数</exception>
        public static byte[] ConvertLinePatternHexStringToBytes(string hexString, PrinterInfo printerInfo)
        {
            // Spaces are removed first, so "F0 0F" is read as "F00F". Null counts as empty text.
            string hex = (hexString ?? string.Empty).Replace(" ", string.Empty);
            if (hex.Length == 0)
            {
                // Empty input gives the printer's solid pattern: 0xFF bytes of the printer's
                // length, or an empty array without printer information.
                return AdjustLinePattern(null, printerInfo);
            }
            // Each byte needs two hex digits, so odd lengths such as "F0F" are rejected before
            // parsing.
            if ((hex.Length % 2) != 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputBinaryDataHexCharError, hexString));
            }
            byte[] result = new byte[hex.Length / 2];
            for (int i = 0; i < result.Length; i++)
            {
                // Each pair is parsed straight into the result. Any non-hex pair throws with the
                // original, unstripped text in the message.
                if (!byte.TryParse(hex.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out result[i]))
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputBinaryDataHexCharError, hexString));
                }
            }
            return result;
        }

        /// <summary>
        /// 線パターンを16進数表現(大文字、1バイト2文字)にします。
        /// </summary>
        private static string ConvertLinePatternBytesToHexString(byte[] pattern)
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            foreach (byte b in pattern)
            {
                // "X2" writes each byte as two uppercase digits, so the output parses back through
                // ConvertLinePatternHexStringToBytes.
                s.Append(b.ToString("X2", CultureInfo.InvariantCulture));
            }
            return s.ToString();
        }

        /// <summary>
        /// 印字可能な素材かどうかを返します。
        /// プレビュー・印字では、長さの基準オブジェクトを持つ縦線はその基準オブジェクトが印字されるときだけ印字します。
        /// </summary>
        public override bool IsPrintableItem(EditMode mode)
        {
            switch (mode)
            {
                case EditMode.Preview:
                case EditMode.DumpPreview:
                case EditMode.TestPrint:
                case EditMode.DumpPrint:
                    // In preview and print modes, a variable-label line at 0° with a length base
                    // item prints only when that base item prints. Design and other modes use
                    // Printable alone.
                    LayoutItem relative = LayoutFinder.GetLayoutItem(UnderlyingObjectLength);
                    if (relative != null && IsVariableLabel && Rotation == RotationTypes.Rotation0)
                    {
                        return Printable && relative.IsPrintableItem(mode);
                    }
                    return Printable;
                default:
                    return Printable;
            }
        }

        /// <summary>
        /// このオブジェクトが参照している素材名を置き換えます
        /// </summary>
        /// <param name="oldValue">古い変数名</param>
        /// <param name="newValue">新しい変数名</param>
        /// <returns>置き換えたらtrue,置き換えなかったらfalse</returns>
        public override bool ChangeReferenceFieldName(string oldValue, string newValue)
        {
            bool result;
            LayoutUndoTransaction transaction = StartTransaction();
            try
            {
                // The base class renames its own references first. The length reference is then
                // checked separately, and a match turns the result true even if the base found
                // nothing.
                result = base.ChangeReferenceFieldName(oldValue, newValue);
                if (FileItemLine.UnderlyingObjectLength == oldValue)
                {
                    SetFieldValue(transaction, mLayoutFileItem, "UnderlyingObjectLength", newValue);
                    result = true;
                }
            }
            finally
            {
                CommitTransaction(transaction);
            }
            return result;
        }

        /// <summary>
        /// プリンタを変更します。位置と大きさの換算に加えて、線パターンを新しいプリンタのパターン長に合わせます。
        /// </summary>
        /// <param name="newDeviceInfo">入力装置付きの新しいプリンタ情報</param>
        public override OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
        {
            OperationMessageCollection messages = new OperationMessageCollection();
            // Nothing happens unless the printer number or input device type differs. The
            // unchanged case returns an empty collection.
            if (newDeviceInfo.PrinterInfo.No != this.PrinterNo || newDeviceInfo.InputDeviceInfo.DeviceTypeString != this.InputDeviceType)
            {
                LayoutUndoTransaction transaction = StartTransaction();
                try
                {
                    byte[] pattern = FileItemLine.Pattern;
                    // A stored null or empty pattern is left alone, so it keeps meaning a solid
                    // line on the new printer. Other patterns are fitted to the new printer's
                    // length.
                    if (pattern != null && pattern.Length > 0)
                    {
                        SetFieldValue(transaction, mLayoutFileItem, "Pattern", AdjustLinePattern(pattern, newDeviceInfo.PrinterInfo));
                    }
                    // The base conversion of position and size runs in the same transaction as the
                    // pattern change, and its messages are added to the result.
                    OperationMessageCollection baseMessages = base.ChangePrinter(newDeviceInfo);
                    if (baseMessages != null)
                    {
                        messages.AddRange(baseMessages);
                    }
                }
                finally
                {
                    CommitTransaction(transaction);
                }
            }
            return messages;
        }

        #endregion

        #region protectedメソッド

        /// <summary>
        /// 新しいレイアウト素材データクラスを作成します
        /// </summary>
        /// <returns>レイアウト素材データクラス(デフォルトの状態)</returns>
        protected override LayoutFileItem CreateLayoutFileItem()
        {
            // Items created without a file item get an empty line file item, which the casts in
            // this class expect.
            return new LayoutFileItemLine();
        }

        #endregion
    }
}
