/*
 * Wraps a stored table record as an editable layout item. Each property reads stored dot values
 * and converts them to the configured length unit or to display coordinates. Each setter validates
 * the input, converts it back to dots and writes the stored fields inside an undo transaction. The
 * stored size arrays hold one entry fewer than the row or column count, because the last row's
 * height and the last column's width are whatever the table size leaves after the frame line; most
 * limits and clamps recompute that remainder. Combine flags are flat arrays indexed row by row,
 * and resizing the grid rewrites them with the new strides. DrawItem and GetTableRectangles build
 * one line segment per cell boundary, drop the ones hidden by combined cells, join the rest, and
 * draw or split the frame according to the corner radius.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.ComponentModel;

using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;

namespace DalleTro.Elements
{
    /// <summary>
    /// テーブル レイアウトアイテムクラス
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(LayoutItemTableConverter))]
    public class LayoutItemTable : LayoutItem
    {
        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="layoutFinder">各種情報必要取得用串刺しクラスのインスタンス</param>
        public LayoutItemTable(LayoutItemFinder layoutFinder)
            : base(layoutFinder)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileItemTable">レイアウトファイルアイテムテーブルクラスのインスタンス</param>
        /// <param name="layoutFinder">各種情報必要取得用串刺しクラスのインスタンス</param>
        public LayoutItemTable(LayoutFileItemTable fileItemTable, LayoutItemFinder layoutFinder)
            : base(fileItemTable, layoutFinder)
        {
        }

        /// <summary>
        /// デフォルトの要素名を取得する。
        /// </summary>
        public override string DefaultName
        {
            get { return DisplayString.DefaultTableName; }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 幅(ミリ、インチ、ポイントいずれか)。
        /// UIにおいては、当該プロパティを非表示とし、TableWidthのみ表示する。
        /// </summary>
        [Browsable(false)]
        public override decimal Width
        {
            // The accessors only forward to the base, so what this override adds is
            // Browsable(false): the property grid shows TableWidth, which excludes the frame line,
            // instead of this outer width.
            get	{ return base.Width; }
            set { base.Width = value; }
        }
        /// <summary>
        /// 幅最小(ドット)
        /// </summary>
        public override int WidthDotMin
        {
            // The lower bound in dots is the largest of 1, the printer's shortest horizontal line,
            // two frame line widths and two corner radii, so both frame lines and both corner arcs
            // fit across the width. With frame 4, radius 10 and a printer minimum of 8 the result
            // is 20.
            get
            {
                int widthMin = 1;
                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo != null)
                {
                    widthMin = Math.Max(widthMin, printerInfo.LineInfo.HorizontalLineLengthMin);
                }
                widthMin = Math.Max(widthMin, FrameLineWidthDot * 2);
                widthMin = Math.Max(widthMin, CornerRadiusDot * 2);
                return widthMin;
            }
        }
        /// <summary>
        /// 幅最大(ドット)
        /// </summary>
        public override int WidthDotMax
        {
            // The upper bound in dots is the printer's longest horizontal line; no other term
            // limits it.
            get { return PrinterInfo.LineInfo.HorizontalLineLengthMax; }
        }

        /// <summary>
        /// テーブルの幅(ミリ、インチ、ポイントいずれか)
        /// </summary>
        [Category("Layout")]
        [LocalizedDisplayName("DisplayNameWidth")]
        public decimal TableWidth
        {
            get
            {
                // The width shown to the user is the outer width less one frame line width, both
                // in the configured unit, so an outer 26 mm with a 1 mm frame reads as 25 mm.
                decimal val = Width - FrameLineWidth;
                return val;
            }
            set
            {
                // Comparing against the current table width first means an unchanged value opens
                // no undo transaction and writes nothing.
                decimal val = TableWidth;
                if (val != value)
                {
                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        MeasureTypes type = LibraryConfiguration.Default.UnitOfLength;
                        // ConvertMeasureTypeToDot can round a small positive length down to 0
                        // dots. The Math.Max below raises any positive input to at least 1 dot,
                        // while zero or negative input reaches the input check unchanged.
                        int valDot = ConvertMeasureTypeToDot(value, type);
                        if (value > 0)
                        {
                            valDot = Math.Max(valDot, 1);
                        }
                        System.ComponentModel.PropertyDescriptor prop =
                            TypeDescriptorUtility.GetProperty(this, "TableWidth", false);
                        // The check works on the dot value of the inner width and runs before any
                        // field is written, so the stored Width only changes after it returns.
                        PropertyInputCheck.CheckInputTableWidth(valDot, this, type, prop);
                        // The stored Width is the outer size, so the frame line width in dots is
                        // added back: an inner width of 100 dots with a 4-dot frame is stored as
                        // 104.
                        int val2 = valDot + FrameLineWidthDot;
                        SetFieldValue(tr, mLayoutFileItem, "Width", val2);
                        // SetSize runs inside the same transaction, after the new Width is in the
                        // stored item.
                        SetSize();
                    }
                    finally
                    {
                        // CommitTransaction sits in finally, so the transaction opened above is
                        // closed on every exit, including an exception thrown by the input check.
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// テーブルの幅最小値(ミリ、インチ、ポイントいずれか)
        /// </summary>
        [Browsable(false)]
        public decimal TableWidthMin
        {
            get
            {
                // The limits for the inner width are the outer limits shifted by one frame line
                // width, matching the TableWidth getter.
                decimal val = WidthMin - FrameLineWidth;
                return val;
            }
        }
        /// <summary>
        /// テーブルの幅最大値(ミリ、インチ、ポイントいずれか)
        /// </summary>
        [Browsable(false)]
        public decimal TableWidthMax
        {
            get
            {
                decimal val = WidthMax - FrameLineWidth;
                return val;
            }
        }

        /// <summary>
        /// 高さ(ミリ、インチ、ポイントいずれか)。
        /// UIにおいては、当該プロパティを非表示とし、TableHeightのみ表示する。
        /// </summary>
        [Browsable(false)]
        public override decimal Height
        {
            // Like Width, this override only forwards to the base; Browsable(false) leaves
            // TableHeight as the height shown in the property grid.
            get	{ return base.Height; }
            set { base.Height = value; }
        }
        /// <summary>
        /// 高さ最小(ドット)
        /// </summary>
        public override int HeightDotMin
        {
            // Mirrors WidthDotMin on the vertical axis: the largest of 1, the printer's shortest
            // vertical line, two frame widths and two corner radii.
            get
            {
                int heightMin = 1;
                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo != null)
                {
                    heightMin = Math.Max(heightMin, printerInfo.LineInfo.VerticalLineLengthMin);
                }
                heightMin = Math.Max(heightMin, FrameLineWidthDot * 2);
                heightMin = Math.Max(heightMin, CornerRadiusDot * 2);
                return heightMin;
            }
        }
        /// <summary>
        /// 高さ最大(ドット)
        /// </summary>
        public override int HeightDotMax
        {
            // The upper bound in dots is the printer's longest vertical line.
            get { return PrinterInfo.LineInfo.VerticalLineLengthMax; }
        }

        /// <summary>
        /// テーブルの高さ(ミリ、インチ、ポイントいずれか)
        /// </summary>
        [Category("Layout")]
        [LocalizedDisplayName("DisplayNameHeight")]
        public decimal TableHeight
        {
            get
            {
                // The inner height as shown to the user is the stored outer height less one frame
                // line width.
                decimal val = Height - FrameLineWidth;
                return val;
            }
            set
            {
                decimal val = TableHeight;
                if (val != value)
                {
                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        MeasureTypes type = LibraryConfiguration.Default.UnitOfLength;
                        // Uses the same conversion and 1-dot floor as TableWidth, so any positive
                        // input keeps at least one dot after rounding.
                        int valDot = ConvertMeasureTypeToDot(value, type);
                        if (value > 0)
                        {
                            valDot = Math.Max(valDot, 1);
                        }
                        System.ComponentModel.PropertyDescriptor prop =
                            TypeDescriptorUtility.GetProperty(this, "TableHeight", false);
                        PropertyInputCheck.CheckInputTableHeight(valDot, this, type, prop);
                        // The frame width is added back because the stored Height is the outer
                        // size; 60 inner dots with a 4-dot frame are stored as 64.
                        int val2 = valDot + FrameLineWidthDot;
                        SetFieldValue(tr, mLayoutFileItem, "Height", val2);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// テーブルの高さ最小値(ミリ、インチ、ポイントいずれか)
        /// </summary>
        [Browsable(false)]
        public decimal TableHeightMin
        {
            get
            {
                // The height limits are shifted by one frame line width, the same way TableHeight
                // is derived from Height.
                decimal val = HeightMin - FrameLineWidth;
                return val;
            }
        }
        /// <summary>
        /// テーブルの高さ最大値(ミリ、インチ、ポイントいずれか)
        /// </summary>
        [Browsable(false)]
        public decimal TableHeightMax
        {
            get
            {
                decimal val = HeightMax - FrameLineWidth;
                return val;
            }
        }

        /// <summary>
        /// UI上で四隅の半径が有効であるか。
        /// True=有効
        /// False=無効
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledCornerRadius
        {
            get
            {
                // With no printer or no arc info, the radius is always editable.
                PrinterArcInfo arcInfo = PrinterInfo?.ArcInfo;
                bool value;
                if (arcInfo == null)
                {
                    value = true;
                }
                else
                {
                    // With arc info present, the radius is editable if the printer allows any
                    // non-zero radius limit or if the item already carries a radius. An existing
                    // radius can therefore still be changed even when both printer limits are
                    // zero.
                    value = (arcInfo.RadiusMin != 0)
                        || (arcInfo.RadiusMax != 0)
                        || (((LayoutFileItemTable)mLayoutFileItem).CornerRadius != 0);
                }
                return value;
            }
        }
        /// <summary>
        /// 四隅の半径(ミリ、インチ、ポイントいずれか)
        /// </summary>
        [DefaultValue(typeof(decimal), "0")]
        [LocalizedCategory("DisplayNameTableCategoryTable")]
        [LocalizedDisplayName("DisplayNameFrameCornerRadius")]
        public decimal CornerRadius
        {
            get
            {
                // The radius is stored in dots and converted to the configured unit on every read.
                int valDot = ((LayoutFileItemTable)mLayoutFileItem).CornerRadius;
                decimal val = ConvertMeasureTypeFromDot(valDot, LibraryConfiguration.Default.UnitOfLength);
                return val;
            }
            set
            {
                decimal val = CornerRadius;
                if (val != value)
                {
                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        MeasureTypes type = LibraryConfiguration.Default.UnitOfLength;
                        // Unlike the width, height and line-width setters, this setter has no
                        // 1-dot floor. A positive length that rounds to 0 dots is checked and
                        // stored as 0, which means square corners.
                        int valDot = ConvertMeasureTypeToDot(value, type);
                        System.ComponentModel.PropertyDescriptor prop =
                            TypeDescriptorUtility.GetProperty(this, "CornerRadius", false);
                        PropertyInputCheck.CheckInputTableCornerRadius(valDot, this, type, prop);
                        SetFieldValue(tr, mLayoutFileItem, "CornerRadius", valDot);
                    }
                    finally
                    {
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// 四隅の半径(ドット)
        /// </summary>
        [Browsable(false)]
        public int CornerRadiusDot
        {
            get
            {
                // Returns the raw stored radius in dots. The size limits, drawing and frame
                // splitting all read this value rather than the converted CornerRadius.
                int val = ((LayoutFileItemTable)mLayoutFileItem).CornerRadius;
                return val;
            }
        }
        /// <summary>
        /// 四隅の半径の最小値(ミリ、インチ、ポイントいずれか)
        /// </summary>
        [Browsable(false)]
        public decimal CornerRadiusMin
        {
            // The length-unit minimum is fixed at 0 and does not follow CornerRadiusDotMin.
            get { return 0; }
        }
        /// <summary>
        /// 四隅の半径の最小値(ドット)
        /// </summary>
        [Browsable(false)]
        public int CornerRadiusDotMin
        {
            get
            {
                // フレーム線の幅を取得する。
                int minCornerRadius = FrameLineWidthDot;
                // 設定最小に関係無く、0は設定を許容する。
                PrinterInfo printerInfo = PrinterInfo;
                // Without printer info, the minimum stays at the frame line width.
                if (printerInfo != null)
                {
                    int minSetData = printerInfo.ArcInfo.RadiusMin;
                    // A printer minimum of 0 lowers the minimum to 0 outright, which drops the
                    // frame line width bound as well.
                    if (minSetData == 0)
                    {
                        minCornerRadius = 0;
                    }
                    else
                    {
                        // Otherwise the minimum is the larger of the frame line width and the
                        // printer minimum. Frame 4 with a printer minimum of 6 gives 6; frame 4
                        // with a printer minimum of 2 gives 4.
                        minCornerRadius = Math.Max(minCornerRadius, printerInfo.ArcInfo.RadiusMin);
                    }
                }
                return minCornerRadius;
            }
        }
        /// <summary>
        /// 四隅の半径の最大値(ミリ、インチ、ポイントいずれか)
        /// </summary>
        [Browsable(false)]
        public decimal CornerRadiusMax
        {
            get
            {
                // The dot maximum is converted to the configured unit; every limit in
                // CornerRadiusDotMax is applied in dots first.
                decimal val = ConvertMeasureTypeFromDot(CornerRadiusDotMax, LibraryConfiguration.Default.UnitOfLength);
                return val;
            }
        }
        /// <summary>
        /// 四隅の半径の最大値(ドット)
        /// </summary>
        [Browsable(false)]
        public int CornerRadiusDotMax
        {
            get
            {
                // Ｙ方向の半径の上限
                int diffY;
                // Ｘ方向の半径の上限
                int diffX;

                // These are copies of the stored arrays. They hold RowCount-1 and ColCount-1
                // entries because the last row and the last column have no stored size.
                int[] rowHeightDot = RowHeightDot;
                int[] colWidthDot = ColWidthDot;

                // A single-row table has no inner lines, so the vertical limit is half the outer
                // height in dots.
                if (RowCount <= 1)
                {
                    diffY = HeightDot / 2;
                }
                else
                {
                    // 先頭行の高さを取得する。
                    int heightStart = rowHeightDot[0];
                    // 最後の行の高さを取得する。
                    int heightEnd = HeightDot - FrameLineWidthDot;
                    // The last row's height is derived as the inner height minus every stored row.
                    // With HeightDot 104, frame 4 and rows [30, 40] it is 100 - 70 = 30, so diffY
                    // = min(30, 30) = 30.
                    for (int iRow = 0; iRow < RowCount - 1; iRow++)
                    {
                        heightEnd -= rowHeightDot[iRow];
                    }
                    // The corners on the vertical axis lie in the first and last rows, so the
                    // radius cannot exceed the smaller of the two.
                    diffY = Math.Min(heightStart, heightEnd);
                }
                if (ColCount <= 1)
                {
                    // The same rule applies across the columns: half the outer width for a single
                    // column, otherwise the smaller of the first column and the derived last
                    // column.
                    diffX = WidthDot / 2;
                }
                else
                {
                    // 先頭列の幅を取得する。
                    int widthStart = colWidthDot[0];
                    // 最後の列の幅を取得する。
                    int widthEnd = WidthDot - FrameLineWidthDot;
                    for (int iCol = 0; iCol < ColCount - 1; iCol++)
                    {
                        widthEnd -= colWidthDot[iCol];
                    }
                    diffX = Math.Min(widthStart, widthEnd);
                }
                // The radius must fit both axes. When printer info is available, the printer's
                // RadiusMax then caps it.
                int maxCornerRadius = Math.Min(diffY, diffX);

                //設定可能な半径の最大値とテーブルサイズの最小を比較して、小さい方。
                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo != null)
                {
                    maxCornerRadius = Math.Min(maxCornerRadius, printerInfo.ArcInfo.RadiusMax);
                }
                return maxCornerRadius;
            }
        }

        /// <summary>
        /// テーブルの左上角の円の描画エリア（画面の表示単位位）
        /// </summary>
        [Browsable(false)]
        public Rectangle ClientCornerCircleLeftTop
        {
            get
            {
                // Each corner box is a square of side twice the radius, offset inward by half the
                // frame line. With the item at (100, 50), frame 4 and radius 10, Rotation0 gives
                // (102, 52, 20, 20) in dots before conversion.
                LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                Rectangle frameRectangle = new Rectangle();
                // The rotation decides which stored corner holds the table's left-top corner. The
                // box is placed against the stored item's edges using fileItem.Width and Height,
                // then converted by RectangleToDisplay.
                switch (Rotation)
                {
                    case RotationTypes.Rotation0:
                    default:
                        frameRectangle.X = XDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Y = YDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                    // After a 90° rotation the left-top corner sits at the stored right-top, so X
                    // is pushed to the far edge: Width less half the frame and less the box side.
                    case RotationTypes.Rotation90:
                        frameRectangle.X = XDot + fileItem.Width - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Y = YDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                    case RotationTypes.Rotation180:
                        frameRectangle.X = XDot + fileItem.Width - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Y = YDot + fileItem.Height - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                    case RotationTypes.Rotation270:
                        frameRectangle.X = XDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Y = YDot + fileItem.Height - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                }
                // Positions are built in printer dots and converted to display units only at the
                // end.
                return RectangleToDisplay(frameRectangle);
            }
        }
        /// <summary>
        /// テーブルの右上角の円の描画エリア（画面の表示単位位）
        /// </summary>
        [Browsable(false)]
        public Rectangle ClientCornerCircleRightTop
        {
            get
            {
                LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                Rectangle frameRectangle = new Rectangle();
                // Built the same way as ClientCornerCircleLeftTop with the corners advanced one
                // step: right-top maps to the stored right-bottom at 90°, left-bottom at 180° and
                // left-top at 270°.
                switch (Rotation)
                {
                    case RotationTypes.Rotation0:
                    default:
                        frameRectangle.X = XDot + fileItem.Width - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Y = YDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                    case RotationTypes.Rotation90:
                        frameRectangle.X = XDot + fileItem.Width - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Y = YDot + fileItem.Height - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                    case RotationTypes.Rotation180:
                        frameRectangle.X = XDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Y = YDot + fileItem.Height - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                    case RotationTypes.Rotation270:
                        frameRectangle.X = XDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Y = YDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                }
                return RectangleToDisplay(frameRectangle);
            }
        }
        /// <summary>
        /// テーブルの左下角の円の描画エリア（画面の表示単位位）
        /// </summary>
        [Browsable(false)]
        public Rectangle ClientCornerCircleLeftBottom
        {
            get
            {
                LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                Rectangle frameRectangle = new Rectangle();
                // Left-bottom maps to the stored left-top at 90°, right-top at 180° and
                // right-bottom at 270°.
                switch (Rotation)
                {
                    case RotationTypes.Rotation0:
                    default:
                        frameRectangle.X = XDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Y = YDot + fileItem.Height - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                    case RotationTypes.Rotation90:
                        frameRectangle.X = XDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Y = YDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                    case RotationTypes.Rotation180:
                        frameRectangle.X = XDot + fileItem.Width - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Y = YDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                    case RotationTypes.Rotation270:
                        frameRectangle.X = XDot + fileItem.Width - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Y = YDot + fileItem.Height - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                }
                return RectangleToDisplay(frameRectangle);
            }
        }
        /// <summary>
        /// テーブルの右下角の円の描画エリア（画面の表示単位位）
        /// </summary>
        [Browsable(false)]
        public Rectangle ClientCornerCircleRightBottom
        {
            get
            {
                LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                Rectangle frameRectangle = new Rectangle();
                // Right-bottom maps to the stored left-bottom at 90°, left-top at 180° and
                // right-top at 270°.
                switch (Rotation)
                {
                    case RotationTypes.Rotation0:
                    default:
                        frameRectangle.X = XDot + fileItem.Width - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Y = YDot + fileItem.Height - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                    case RotationTypes.Rotation90:
                        frameRectangle.X = XDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Y = YDot + fileItem.Height - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                    case RotationTypes.Rotation180:
                        frameRectangle.X = XDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Y = YDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                    case RotationTypes.Rotation270:
                        frameRectangle.X = XDot + fileItem.Width - fileItem.FrameLineWidth / 2 - fileItem.CornerRadius * 2;
                        frameRectangle.Y = YDot + fileItem.FrameLineWidth / 2;
                        frameRectangle.Width = fileItem.CornerRadius * 2;
                        frameRectangle.Height = fileItem.CornerRadius * 2;
                        break;
                }
                return RectangleToDisplay(frameRectangle);
            }
        }

        /// <summary>
        /// 行数
        /// </summary>
        [LocalizedCategory("DisplayNameTableCategoryTable")]
        [LocalizedDisplayName("DisplayNameTableRowCount")]
        public int RowCount
        {
            get { return ((LayoutFileItemTable)mLayoutFileItem).RowCount; }
            set
            {
                LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                int val = fileItem.RowCount;
                // Setting the current count does nothing and opens no transaction.
                if (val != value)
                {
                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        System.ComponentModel.PropertyDescriptor prop =
                            TypeDescriptorUtility.GetProperty(this, "RowCount", false);
                        // The count is validated before any array is rebuilt or stored.
                        PropertyInputCheck.CheckInputTableRowCount(value, this, prop);
                        int columnNum = ColCount;
                        // The new arrays follow the grid shape: RowCount-1 stored heights (the
                        // last row is derived), LowerCombine with (rows-1)×cols flags and
                        // RightCombine with rows×(cols-1) flags. With value 1, the heights and
                        // LowerCombine are empty.
                        int[] rowNewArr = new int[value - 1];
                        bool[] combineNewArrY = new bool[(value - 1) * columnNum];
                        bool[] combineNewArrX = new bool[value * (columnNum - 1)];
                        int[] rowOrgArr = fileItem.RowHeight;
                        int copyNum = Math.Min(rowOrgArr.Length, rowNewArr.Length);
                        // In both combine layouts the stride of one row of flags does not depend
                        // on the row count. A flat prefix copy therefore keeps the kept rows
                        // aligned and drops or zero-fills rows at the end; new heights start at 0.
                        Array.Copy(rowOrgArr, rowNewArr, copyNum);
                        bool[] combineOrgArrY = fileItem.LowerCombine;
                        int copyNumCombine = Math.Min(combineOrgArrY.Length, combineNewArrY.Length);
                        Array.Copy(combineOrgArrY, combineNewArrY, copyNumCombine);
                        bool[] combineOrgArrX = fileItem.RightCombine;
                        int copyNumCombineX = Math.Min(combineOrgArrX.Length, combineNewArrX.Length);
                        Array.Copy(combineOrgArrX, combineNewArrX, copyNumCombineX);
                        // The count is written before any height is computed below. While the old,
                        // smaller count is still stored, GetRowHeightDotMax rejects index value-2
                        // and would return 0.
                        SetFieldValue(tr, mLayoutFileItem, "RowCount", value);
                        SetFieldValue(tr, mLayoutFileItem, "RowHeight", rowNewArr);
                        SetFieldValue(tr, mLayoutFileItem, "LowerCombine", combineNewArrY);
                        SetFieldValue(tr, mLayoutFileItem, "RightCombine", combineNewArrX);
                        // Only growth needs new heights; on shrinking, the derived last row
                        // absorbs the truncated rows.
                        if (val < value)
                        {
                            int heightSize;
                            // Without a corner radius, the old last row (the inner height minus
                            // the old stored rows) is split evenly among itself and the new rows.
                            if (CornerRadius == 0)
                            {
                                // テーブルの高さ(ドット単位。外枠の線の中央線)
                                heightSize = HeightDot - FrameLineWidthDot;
                                for (int iRow = 0; iRow < val - 1; iRow++)
                                {
                                    // Example: HeightDot 104, frame 4, one stored row of 50,
                                    // growing from 2 to 4 rows. Then heightSize = 100 - 50 = 50
                                    // and setVal = 50 / 3 = 16; the new stored rows 1 and 2 get 16
                                    // each and the derived last row keeps 18.
                                    heightSize -= rowOrgArr[iRow];
                                }
                            }
                            else
                            {
                                // 行の高さの最大値
                                heightSize = GetRowHeightDotMax(value - 2);
                            }
                            // 均等に割り当てる場合の値
                            int setVal = heightSize / (value - val + 1);
                            // With a corner radius, the amount to split is instead the current
                            // maximum of the last stored row. Either way, setVal is that amount
                            // divided by the number of new rows plus one.
                            for (int i = val - 1; i < value - 1; i++)
                            {
                                // 割り当てる値が、最大値の場合、最大値に再度設定する。
                                int maxVal = GetRowHeightDotMax(value - 2);
                                // The cap is recomputed on each pass because each write shrinks
                                // the derived last row. With the figures above and a first-row
                                // minimum of 3, the cap is 47 for row 1 and 31 for row 2, so 16 is
                                // kept both times.
                                int minVal = Math.Min(setVal, maxVal);
                                SetFieldValue(tr, mLayoutFileItem, "RowHeight", i, minVal);
                            }
                        }
                    }
                    finally
                    {
                        // Closing in finally keeps the count, arrays and heights written above in
                        // one transaction on every exit path.
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// UI上で行数が有効であるか。
        /// True=有効, False=無効
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledRowCount
        {
            // Row and column counts, row heights, column widths and line widths are always
            // reported as editable.
            get { return true; }
        }
        /// <summary>
        /// 行数の最大値
        /// </summary>
        [Browsable(false)]
        public int RowCountMax { get { return 99; } }
        /// <summary>
        /// 行数の最小値
        /// </summary>
        [Browsable(false)]
        public int RowCountMin { get { return 1; } }

        /// <summary>
        /// 列数
        /// </summary>
        [LocalizedCategory("DisplayNameTableCategoryTable")]
        [LocalizedDisplayName("DisplayNameTableColCount")]
        public int ColCount
        {
            get { return ((LayoutFileItemTable)mLayoutFileItem).ColCount; }
            set
            {
                // Resizes the column side of the grid the way RowCount resizes rows, except that
                // the combine flags must be copied row by row.
                LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                int val = fileItem.ColCount;
                if (val != value)
                {
                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        System.ComponentModel.PropertyDescriptor prop =
                            TypeDescriptorUtility.GetProperty(this, "ColCount", false);
                        PropertyInputCheck.CheckInputTableRowCount(value, this, prop);
                        int rowNum = RowCount;
                        // The stored widths become value-1 entries; LowerCombine gets
                        // (rows-1)×value flags and RightCombine gets rows×(value-1) flags.
                        int[] columnNewArr = new int[value - 1];
                        bool[] combineNewArrY = new bool[(rowNum - 1) * value];
                        bool[] combineNewArrX = new bool[rowNum * (value - 1)];
                        int[] columnOrgArr = fileItem.ColWidth;
                        int copyNum = Math.Min(columnOrgArr.Length, columnNewArr.Length);
                        // The stored widths are copied as a prefix; new columns start at width 0
                        // until they are filled below.
                        Array.Copy(columnOrgArr, columnNewArr, copyNum);
                        bool[] combineOrgArrY = fileItem.LowerCombine;
                        int copyNumCombine = Math.Min(val, value);
                        // LowerCombine's index is row*cols+col, so the flags are copied row by
                        // row with the old and new column counts as strides.
                        for (int iRow = 0; iRow < rowNum - 1; iRow++)
                        {
                            Array.Copy(combineOrgArrY, iRow * val, combineNewArrY, iRow * value, copyNumCombine);
                        }
                        bool[] combineOrgArrX = fileItem.RightCombine;
                        // RightCombine's row stride is the column count minus one. Growing from 3
                        // to 4 columns copies 2 flags per row from offset row×2 to offset row×3,
                        // leaving the new last flag of each row false.
                        int copyNumCombineX = Math.Min(val, value) - 1;
                        for (int iRow = 0; iRow < rowNum; iRow++)
                        {
                            Array.Copy(combineOrgArrX, iRow * (val - 1), combineNewArrX, iRow * (value - 1), copyNumCombineX);
                        }
                        SetFieldValue(tr, mLayoutFileItem, "ColCount", value);
                        SetFieldValue(tr, mLayoutFileItem, "ColWidth", columnNewArr);
                        SetFieldValue(tr, mLayoutFileItem, "LowerCombine", combineNewArrY);
                        SetFieldValue(tr, mLayoutFileItem, "RightCombine", combineNewArrX);
                        // As for rows: on growth, the old derived last column is shared evenly, or
                        // with a corner radius the current maximum of the last stored column is
                        // shared. On shrinking, the derived last column absorbs the dropped
                        // widths.
                        if (val < value)
                        {
                            int widthSize;
                            if (CornerRadius == 0)
                            {
                                // テーブルの幅(ドット単位。外枠の線の中央線)
                                widthSize = WidthDot - FrameLineWidthDot;
                                for (int iCol = 0; iCol < val - 1; iCol++)
                                {
                                    widthSize -= columnOrgArr[iCol];
                                }
                            }
                            else
                            {
                                // 列の幅の最大値
                                widthSize = GetColWidthDotMax(value - 2);
                            }
                            // 均等に割り当てる場合の値
                            int setVal = widthSize / (value - val + 1);
                            for (int i = val - 1; i < value - 1; i++)
                            {
                                // 割り当てる値が、最大値の場合、最大値に再度設定する。
                                int maxVal = GetColWidthDotMax(value - 2);
                                // Each new width is capped by GetColWidthDotMax for the last
                                // stored column, recomputed after every write. ColCount was stored
                                // earlier, so index value-2 passes its range check.
                                int minVal = Math.Min(setVal, maxVal);
                                SetFieldValue(tr, mLayoutFileItem, "ColWidth", i, minVal);
                            }
                        }
                    }
                    finally
                    {
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// UI上で列数が有効であるか。
        /// True=有効, False=無効
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledColCount
        {
            get { return true; }
        }
        /// <summary>
        /// 列数の最大値
        /// </summary>
        [Browsable(false)]
        public int ColCountMax { get { return 99; } }
        /// <summary>
        /// 列数の最小値
        /// </summary>
        [Browsable(false)]
        public int ColCountMin { get { return 1; } }

        /// <summary>
        /// UI上で行の高さが有効であるか。
        /// True=有効
        /// False=無効
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledRowHeight
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 行の高さの配列(ドット)
        /// </summary>
        [Browsable(false)]
        public int[] RowHeightDot
        {
            get
            {
                int[] dest;
                // A null stored array reads as empty, and any other array is returned as a clone.
                // A caller editing the result does not change the stored item until it assigns the
                // array back.
                if (((LayoutFileItemTable)mLayoutFileItem).RowHeight == null)
                {
                    dest = new int[0];
                }
                else
                {
                    dest = (int[])((LayoutFileItemTable)mLayoutFileItem).RowHeight.Clone();
                }
                return dest;
            }
            set
            {
                LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                int[] srcarray = fileItem.RowHeight;
                if (srcarray == null)
                {
                    srcarray = new int[0];
                }
                if (value == null)
                {
                    value = new int[0];
                }
                // Arrays of different length count as different; otherwise the elements are
                // compared one by one until the first mismatch. An equal array opens no
                // transaction.
                bool flg = (srcarray.Length == value.Length);
                for (int i = 0; (i < srcarray.Length) && (flg != false); i++)
                {
                    if (srcarray[i] != value[i])
                    {
                        flg = false;
                    }
                }
                if (!flg)
                {
                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        // The incoming array is cloned before storing, so the caller's array and
                        // the stored one stay separate.
                        int[] dest = (int[])value.Clone();
                        SetFieldValue(tr, mLayoutFileItem, "RowHeight", dest);
                    }
                    finally
                    {
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// UI上で列の幅が有効であるか。
        /// True=有効
        /// False=無効
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledColWidth
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 列幅の配列(ドット)
        /// </summary>
        [Browsable(false)]
        public int[] ColWidthDot
        {
            get
            {
                int[] dest;
                // Follows the same null-to-empty and clone rules as RowHeightDot, for the
                // ColCount-1 stored column widths.
                if (((LayoutFileItemTable)mLayoutFileItem).ColWidth == null)
                {
                    dest = new int[0];
                }
                else
                {
                    dest = (int[])((LayoutFileItemTable)mLayoutFileItem).ColWidth.Clone();
                }
                return dest;
            }
            set
            {
                LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                int[] srcarray = fileItem.ColWidth;
                if (srcarray == null)
                {
                    srcarray = new int[0];
                }
                if (value == null)
                {
                    value = new int[0];
                }
                // Uses the same element-wise comparison as RowHeightDot; only a differing array is
                // cloned and written in a transaction.
                bool flg = (srcarray.Length == value.Length);
                for (int i = 0; (i < srcarray.Length) && (flg != false); i++)
                {
                    if (srcarray[i] != value[i])
                    {
                        flg = false;
                    }
                }
                if (!flg)
                {
                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        int[] dest = (int[])value.Clone();
                        SetFieldValue(tr, mLayoutFileItem, "ColWidth", dest);
                    }
                    finally
                    {
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// Ｙ方向について、上下に隣接するセル同士が１つのセルとして結合されているかどうか。
        /// index：行 × 列数 + 列 (行=0～行数-2、列=0～列数-1)。
        /// value：結合するかどうか（True=セルを結合する、False=セルを結合しない）。
        /// </summary>
        [Browsable(false)]
        public bool[] LowerCombine
        {
            get
            {
                bool[] dest;
                // Follows the same read rules as the size arrays; the flat index is row × cols +
                // col.
                if (((LayoutFileItemTable)mLayoutFileItem).LowerCombine == null)
                {
                    dest = new bool[0];
                }
                else
                {
                    dest = (bool[])((LayoutFileItemTable)mLayoutFileItem).LowerCombine.Clone();
                }
                return dest;
            }
            set
            {
                LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                bool[] srcarray = fileItem.LowerCombine;
                if (srcarray == null)
                {
                    srcarray = new bool[0];
                }
                if (value == null)
                {
                    value = new bool[0];
                }
                // An unchanged flag array opens no transaction; a changed one is stored as a
                // clone.
                bool flg = (srcarray.Length == value.Length);
                for (int i = 0; (i < srcarray.Length) && (flg != false); i++)
                {
                    if (srcarray[i] != value[i])
                    {
                        flg = false;
                    }
                }
                if (!flg)
                {

                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        bool[] dest = (bool[])value.Clone();
                        SetFieldValue(tr, mLayoutFileItem, "LowerCombine", dest);
                    }
                    finally
                    {
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// Ｘ方向について、左右に隣接するセル同士が１つのセルとして結合されているかどうか。
        /// index：行 × (列数-1) + 列 (行=0～行数-1、列=0～列数-2)。
        /// value：結合するかどうか（True=セルを結合する、False=セルを結合しない）。
        /// </summary>
        [Browsable(false)]
        public bool[] RightCombine
        {
            get
            {
                bool[] dest;
                // Returns a read copy of the side-by-side flags, indexed row × (cols-1) + col.
                if (((LayoutFileItemTable)mLayoutFileItem).RightCombine == null)
                {
                    dest = new bool[0];
                }
                else
                {
                    dest = (bool[])((LayoutFileItemTable)mLayoutFileItem).RightCombine.Clone();
                }
                return dest;
            }
            set
            {
                LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                bool[] srcarray = fileItem.RightCombine;
                if (srcarray == null)
                {
                    srcarray = new bool[0];
                }
                if (value == null)
                {
                    value = new bool[0];
                }
                bool flg = (srcarray.Length == value.Length);
                for (int i = 0; (i < srcarray.Length) && (flg != false); i++)
                {
                    if (srcarray[i] != value[i])
                    {
                        flg = false;
                    }
                }
                if (!flg)
                {
                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        bool[] dest = (bool[])value.Clone();
                        SetFieldValue(tr, mLayoutFileItem, "RightCombine", dest);
                    }
                    finally
                    {
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// 各行の境界線のクライアント上の座標(Ｙ方向の座標)。
        /// </summary>
        [Browsable(false)]
        public int[] ClientRowLinePos
        {
            get
            {
                int val;
                // Boundary positions start from half the frame width, and each entry adds one more
                // stored row height. With frame 4 and rows [30, 40] the offsets are 32 and 72 dots
                // from the item origin.
                int[] src = ((LayoutFileItemTable)mLayoutFileItem).RowHeight;
                if (src == null)
                {
                    src = new int[0];
                }
                // Only the stored rows produce a boundary, so the result has RowCount-1 entries
                // and never includes the bottom frame line.
                int[] dest = new int[src.Length];
                val = ((LayoutFileItemTable)mLayoutFileItem).FrameLineWidth / 2;
                for (int i = 0; i < src.Length; i++)
                {
                    val += src[i];
                    switch (Rotation)
                    {
                        // Each offset is placed on the axis the rotation assigns to rows (Y at 0°
                        // and 180°, X at 90° and 270°), and only that coordinate of the converted
                        // rectangle is kept.
                        case RotationTypes.Rotation0:
                        default:
                            {
                                Rectangle area = new Rectangle(0, YDot + val, 0, 0);
                                Rectangle dst = LayoutFinder.PrinterToDisplay(area);
                                dest[i] = dst.Y;
                            }
                            break;
                        case RotationTypes.Rotation90:
                            {
                                Rectangle area = new Rectangle(XDot + val, 0, 0, 0);
                                Rectangle dst = LayoutFinder.PrinterToDisplay(area);
                                dest[i] = dst.X;
                            }
                            break;
                        // At 180° and 270° the offset is subtracted from the item coordinate, so
                        // boundaries run toward smaller screen coordinates from YDot or XDot.
                        case RotationTypes.Rotation180:
                            {
                                Rectangle area = new Rectangle(0, YDot - val, 0, 0);
                                Rectangle dst = LayoutFinder.PrinterToDisplay(area);
                                dest[i] = dst.Y;
                            }
                            break;
                        case RotationTypes.Rotation270:
                            {
                                Rectangle area = new Rectangle(XDot - val, 0, 0, 0);
                                Rectangle dst = LayoutFinder.PrinterToDisplay(area);
                                dest[i] = dst.X;
                            }
                            break;
                    }
                }
                return dest;
            }
            set
            {
                LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                // The current positions are read through the getter, so a caller can hand back an
                // edited copy of ClientRowLinePos and only the changed entries are applied.
                int[] srcarray = ClientRowLinePos;
                if (srcarray == null)
                {
                    srcarray = new int[0];
                }
                if (value == null)
                {
                    value = new int[0];
                }
                // Unchanged positions open no transaction.
                bool flg = (srcarray.Length == value.Length);
                for (int i = 0; (i < srcarray.Length) && (flg != false); i++)
                {
                    if (srcarray[i] != value[i])
                    {
                        flg = false;
                    }
                }
                if (!flg)
                {

                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        // Positions are compared up to the shorter length; extra entries in either
                        // array are ignored.
                        for (int i = 0; i < srcarray.Length && i < value.Length; i++)
                        {
                            if (srcarray[i] != value[i])
                            {
                                int valDot;
                                // The screen movement becomes a dot movement by converting a
                                // size-only rectangle. At 180° and 270° the difference is negated
                                // because positions there run opposite to row order, so a positive
                                // valDot always makes row i taller.
                                switch (Rotation)
                                {
                                    case RotationTypes.Rotation0:
                                    default:
                                        {
                                            Rectangle dst = new Rectangle(0, 0, 0, (value[i] - srcarray[i]));
                                            Rectangle area = LayoutFinder.DisplayToPrinter(dst);
                                            valDot = area.Height;
                                        }
                                        break;
                                    case RotationTypes.Rotation90:
                                        {
                                            Rectangle dst = new Rectangle(0, 0, (value[i] - srcarray[i]), 0);
                                            Rectangle area = LayoutFinder.DisplayToPrinter(dst);
                                            valDot = area.Width;
                                        }
                                        break;
                                    case RotationTypes.Rotation180:
                                        {
                                            Rectangle dst = new Rectangle(0, 0, 0, (srcarray[i] - value[i]));
                                            Rectangle area = LayoutFinder.DisplayToPrinter(dst);
                                            valDot = area.Height;
                                        }
                                        break;
                                    case RotationTypes.Rotation270:
                                        {
                                            Rectangle dst = new Rectangle(0, 0, (srcarray[i] - value[i]), 0);
                                            Rectangle area = LayoutFinder.DisplayToPrinter(dst);
                                            valDot = area.Width;
                                        }
                                        break;
                                }
                                // 場合分け
                                // ・移動＋行の高さが正
                                //   → 指定通りに移動する。
                                // ・移動＋行の高さがマイナス
                                //   → 移動をガードする。

                                if (i == 0)
                                {
                                    // Example: rows [30, 40], radius 10 and a move of -25 on
                                    // boundary 0. Since 30 - 25 = 5 < 10, the move becomes 10 - 30
                                    // = -20 and the rows end as [10, 60].
                                    if (fileItem.RowHeight[i] + valDot < fileItem.CornerRadius)
                                    {
                                        // 1行目(位置を変更する行)の高さがCRになるまで。
                                        valDot = fileItem.CornerRadius - fileItem.RowHeight[i];
                                    }
                                }
                                else if (fileItem.RowHeight[i] + valDot < 0)
                                {
                                    // 対象の行の高さがゼロになるまで。
                                    valDot = -fileItem.RowHeight[i];
                                }
                                // The row below the boundary gives up what row i gains, so it may
                                // not go below 0. When i is the last stored boundary, the row
                                // below is the derived last row, which must keep at least the
                                // corner radius.
                                if (i + 1 < fileItem.RowHeight.Length)
                                {
                                    if (fileItem.RowHeight[i + 1] - valDot < 0)
                                    {
                                        // 下の行の高さがゼロになるまで。
                                        valDot = fileItem.RowHeight[(i + 1)];
                                    }
                                }
                                else
                                {
                                    int sizeMinus = 0;
                                    for (int ii = 0; ii < fileItem.RowHeight.Length; ii++)
                                    {
                                        sizeMinus = sizeMinus + fileItem.RowHeight[ii];
                                    }
                                    // The derived last row is Height minus all stored rows minus
                                    // the frame width. With Height 104, frame 4, rows [30, 40] and
                                    // radius 10, the test 30 - valDot < 10 limits valDot to 20.
                                    if (fileItem.Height - sizeMinus - fileItem.FrameLineWidth - valDot < fileItem.CornerRadius)
                                    {
                                        // 最終行の高さがCRになるまで。
                                        valDot = fileItem.Height - sizeMinus - fileItem.FrameLineWidth - fileItem.CornerRadius;
                                    }
                                }

                                // Row i and the row below change by opposite amounts, so the
                                // table's total height stays fixed. For the last boundary only row
                                // i is written, and the derived last row absorbs the change.
                                int newVal = fileItem.RowHeight[i] + valDot;
                                SetFieldValue(tr, mLayoutFileItem, "RowHeight", i, newVal);
                                if (i + 1 < fileItem.RowHeight.Length)
                                {
                                    int nextVal = fileItem.RowHeight[i + 1] - valDot;
                                    SetFieldValue(tr, mLayoutFileItem, "RowHeight", (i + 1), nextVal);
                                }
                            }
                        }
                    }
                    finally
                    {
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// 各列の境界線のクライアント上の座標(Ｘ方向の座標)。
        /// </summary>
        [Browsable(false)]
        public int[] ClientColLinePos
        {
            get
            {
                int val;
                // Builds column positions the same way ClientRowLinePos builds row positions: half
                // the frame width plus each stored width, giving ColCount-1 boundary positions.
                int[] src = ((LayoutFileItemTable)mLayoutFileItem).ColWidth;
                if (src == null)
                {
                    src = new int[0];
                }
                int[] dest = new int[src.Length];
                val = ((LayoutFileItemTable)mLayoutFileItem).FrameLineWidth / 2;
                for (int i = 0; i < src.Length; i++)
                {
                    val += src[i];
                    switch (Rotation)
                    {
                        case RotationTypes.Rotation0:
                        default:
                            {
                                Rectangle area = new Rectangle(XDot + val, 0, 0, 0);
                                Rectangle dst = LayoutFinder.PrinterToDisplay(area);
                                dest[i] = dst.X;
                            }
                            break;
                        // Columns use X at 0° and 180° and Y at 90° and 270°. At 90° the offset is
                        // subtracted from YDot and at 270° it is added, the reverse of the row
                        // case.
                        case RotationTypes.Rotation90:
                            {
                                Rectangle area = new Rectangle(0, YDot - val, 0, 0);
                                Rectangle dst = LayoutFinder.PrinterToDisplay(area);
                                dest[i] = dst.Y;
                            }
                            break;
                        case RotationTypes.Rotation180:
                            {
                                Rectangle area = new Rectangle(XDot - val, 0, 0, 0);
                                Rectangle dst = LayoutFinder.PrinterToDisplay(area);
                                dest[i] = dst.X;
                            }
                            break;
                        case RotationTypes.Rotation270:
                            {
                                Rectangle area = new Rectangle(0, YDot + val, 0, 0);
                                Rectangle dst = LayoutFinder.PrinterToDisplay(area);
                                dest[i] = dst.Y;
                            }
                            break;
                    }
                }
                return dest;
            }
            set
            {
                LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                int[] srcarray = ClientColLinePos;
                if (srcarray == null)
                {
                    srcarray = new int[0];
                }
                if (value == null)
                {
                    value = new int[0];
                }
                bool flg = (srcarray.Length == value.Length);
                for (int i = 0; (i < srcarray.Length) && (flg != false); i++)
                {
                    if (srcarray[i] != value[i])
                    {
                        flg = false;
                    }
                }
                if (!flg)
                {
                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        for (int i = 0; i < srcarray.Length && i < value.Length; i++)
                        {
                            if (srcarray[i] != value[i])
                            {
                                int valDot;
                                // Sign handling mirrors ClientRowLinePos: at 90° and 180° a
                                // smaller screen coordinate means a wider column i, so the
                                // difference is negated.
                                switch (Rotation)
                                {
                                    case RotationTypes.Rotation0:
                                    default:
                                        {
                                            Rectangle dst = new Rectangle(0, 0, (value[i] - srcarray[i]), 0);
                                            Rectangle area = LayoutFinder.DisplayToPrinter(dst);
                                            valDot = area.Width;
                                        }
                                        break;
                                    case RotationTypes.Rotation90:
                                        {
                                            Rectangle dst = new Rectangle(0, 0, 0, (srcarray[i] - value[i]));
                                            Rectangle area = LayoutFinder.DisplayToPrinter(dst);
                                            valDot = area.Height;
                                        }
                                        break;
                                    case RotationTypes.Rotation180:
                                        {
                                            Rectangle dst = new Rectangle(0, 0, (srcarray[i] - value[i]), 0);
                                            Rectangle area = LayoutFinder.DisplayToPrinter(dst);
                                            valDot = area.Width;
                                        }
                                        break;
                                    case RotationTypes.Rotation270:
                                        {
                                            Rectangle dst = new Rectangle(0, 0, 0, (value[i] - srcarray[i]));
                                            Rectangle area = LayoutFinder.DisplayToPrinter(dst);
                                            valDot = area.Height;
                                        }
                                        break;
                                }
                                // 場合分け
                                // ・移動＋列の幅が正
                                //   → 指定通りに移動する。
                                // ・移動＋列の幅がマイナス
                                //   → 移動をガードする。

                                if (i == 0)
                                {
                                    // The clamps match the rows: column 0 keeps at least the
                                    // corner radius, other columns and the column to the right
                                    // keep at least 0, and the derived last column keeps at least
                                    // the corner radius.
                                    if (fileItem.ColWidth[i] + valDot < fileItem.CornerRadius)
                                    {
                                        // 1列目(位置を変更する列)の幅がCRになるまで。
                                        valDot = fileItem.CornerRadius - fileItem.ColWidth[i];
                                    }
                                }
                                else if (fileItem.ColWidth[i] + valDot < 0)
                                {
                                    // 対象の列の幅がゼロになるまで。
                                    valDot = -fileItem.ColWidth[i];
                                }

                                if (i + 1 < fileItem.ColWidth.Length)
                                {
                                    if (fileItem.ColWidth[i + 1] - valDot < 0)
                                    {
                                        // 右の列の幅がゼロになるまで。
                                        valDot = fileItem.ColWidth[(i + 1)];
                                    }
                                }
                                else
                                {
                                    int sizeMinus = 0;
                                    for (int ii = 0; ii < fileItem.ColWidth.Length; ii++)
                                    {
                                        sizeMinus = sizeMinus + fileItem.ColWidth[ii];
                                    }
                                    if (fileItem.Width - sizeMinus - fileItem.FrameLineWidth - valDot < fileItem.CornerRadius)
                                    {
                                        // 最終列の幅がCRになるまで。
                                        valDot = fileItem.Width - sizeMinus - fileItem.FrameLineWidth - fileItem.CornerRadius;
                                    }
                                }

                                // Column i and its right neighbour change by opposite amounts,
                                // which keeps the total width fixed.
                                int newVal = fileItem.ColWidth[i] + valDot;
                                SetFieldValue(tr, mLayoutFileItem, "ColWidth", i, newVal);
                                if (i + 1 < fileItem.ColWidth.Length)
                                {
                                    int nextVal = fileItem.ColWidth[i + 1] - valDot;
                                    SetFieldValue(tr, mLayoutFileItem, "ColWidth", (i + 1), nextVal);
                                }
                            }
                        }
                    }
                    finally
                    {
                        CommitTransaction(tr);
                    }
                }
            }
        }

        /// <summary>
        /// マス目の範囲のクライアント上の座標(ドット) ※大は行、※小は列。
        /// </summary>
        [Browsable(false)]
        public Rectangle[,] ClientCellRectangles
        {
            get
            {
                int val;
                // Builds one rectangle per cell, rows on the first index and columns on the
                // second, including the derived last row and column, then converts each to display
                // units.
                int[] srcArrayY = ((LayoutFileItemTable)mLayoutFileItem).RowHeight;
                int[] srcArrayX = ((LayoutFileItemTable)mLayoutFileItem).ColWidth;
                // The dimensions are the stored lengths plus one, i.e. RowCount by ColCount, since
                // the last row and column have no stored size.
                Rectangle[,] retval = new Rectangle[srcArrayY.Length + 1, srcArrayX.Length + 1];

                // Column origins start at half the frame width, the same origin as
                // ClientColLinePos; every cell in column i gets the same X and width.
                val = ((LayoutFileItemTable)mLayoutFileItem).FrameLineWidth / 2;
                for (int i = 0; i < srcArrayX.Length; i++)
                {
                    for (int j = 0; j <= srcArrayY.Length; j++)
                    {
                        retval[j, i].X = val + XDot;
                        retval[j, i].Width = srcArrayX[i];
                    }
                    val += srcArrayX[i];
                }
                int lastColumn = srcArrayX.Length;
                for (int j = 0; j <= srcArrayY.Length; j++)
                {
                    retval[j, lastColumn].X = val + XDot;
                    // The last column's width is what remains of the stored outer Width after the
                    // preceding columns and half the frame. Width 104, frame 4 and widths [30, 40]
                    // give 104 - 72 - 2 = 30.
                    retval[j, lastColumn].Width = mLayoutFileItem.Width - val - ((LayoutFileItemTable)mLayoutFileItem).FrameLineWidth / 2;
                }

                // The same walk is repeated on the vertical axis, writing Y and Height into
                // rectangles whose X and Width are already set.
                val = ((LayoutFileItemTable)mLayoutFileItem).FrameLineWidth / 2;
                for (int i = 0; i < srcArrayY.Length; i++)
                {
                    for (int j = 0; j <= srcArrayX.Length; j++)
                    {
                        retval[i, j].Y = val + YDot;
                        retval[i, j].Height = srcArrayY[i];
                    }
                    val += srcArrayY[i];
                }
                int lastRow = srcArrayY.Length;
                for (int j = 0; j <= srcArrayX.Length; j++)
                {
                    retval[lastRow, j].Y = val + YDot;
                    // The derived last row's height is Height less the accumulated offset less
                    // half the frame width.
                    retval[lastRow, j].Height = mLayoutFileItem.Height - val - ((LayoutFileItemTable)mLayoutFileItem).FrameLineWidth / 2;
                }

                for (int i = 0; i <= srcArrayY.Length; i++)
                {
                    for (int j = 0; j <= srcArrayX.Length; j++)
                    {
                        // The cells are converted one by one, so rounding can leave neighbouring
                        // display rectangles overlapping or a pixel apart. The rotation blocks
                        // below make every pair of neighbours meet exactly.
                        retval[i, j] = RectangleToDisplay(retval[i, j]);
                    }
                }
                // 上下左右の４枠がシェイプされるので、行の片側が途切れたマスの上下左右を長くする。
                switch (Rotation)
                {
                    case RotationTypes.Rotation0:
                    default:
                        // At 0° rows stack downward: the bottom of row i in column 0 is compared
                        // with the top of row i+1, and the correction is applied to every column
                        // of the pair.
                        for (int i = 0; i < srcArrayY.Length; i++)
                        {
                            int aboveLow = retval[i, 0].Bottom;
                            int belowTop = retval[i + 1, 0].Top;
                            if (aboveLow != belowTop)
                            {
                                for (int j = 0; j <= srcArrayX.Length; j++)
                                {
                                    // On overlap, row i is shortened to end where row i+1 begins.
                                    // On a gap, row i+1 is moved up to row i's bottom and grown by
                                    // the gap, so its own bottom stays put.
                                    if (aboveLow > belowTop)
                                    {
                                        retval[i, j].Height = belowTop - retval[i, j].Top;
                                    }
                                    else
                                    {
                                        retval[i + 1, j].Y = aboveLow;
                                        retval[i + 1, j].Height += belowTop - aboveLow;
                                    }
                                }
                            }
                        }
                        // Columns are joined the same way along X, with row 0 used to measure the
                        // mismatch.
                        for (int j = 0; j < srcArrayX.Length; j++)
                        {
                            int leftRight = retval[0, j].Right;
                            int rightLeft = retval[0, j + 1].Left;
                            if (leftRight != rightLeft)
                            {
                                for (int i = 0; i <= srcArrayY.Length; i++)
                                {
                                    if (leftRight > rightLeft)
                                    {
                                        retval[i, j].Width = rightLeft - retval[i, j].Left;
                                    }
                                    else
                                    {
                                        retval[i, j + 1].X = leftRight;
                                        retval[i, j + 1].Width += rightLeft - leftRight;
                                    }
                                }
                            }
                        }
                        break;
                    // At 90° rows run left to right on screen, so row i's Right is matched to row
                    // i+1's Left, and X and Width are adjusted instead of Y and Height.
                    case RotationTypes.Rotation90:
                        for (int i = 0; i < srcArrayY.Length; i++)
                        {
                            int aboveLow = retval[i, 0].Right;
                            int belowTop = retval[i + 1, 0].Left;
                            if (aboveLow != belowTop)
                            {
                                for (int j = 0; j <= srcArrayX.Length; j++)
                                {
                                    if (aboveLow > belowTop)
                                    {
                                        retval[i, j].Width = belowTop - retval[i, j].Left;
                                    }
                                    else
                                    {
                                        retval[i + 1, j].X = aboveLow;
                                        retval[i + 1, j].Width += belowTop - aboveLow;
                                    }
                                }
                            }
                        }
                        // At 90° columns run upward, so column j+1's Bottom is matched to column
                        // j's Top.
                        for (int j = 0; j < srcArrayX.Length; j++)
                        {
                            int leftRight = retval[0, j + 1].Bottom;
                            int rightLeft = retval[0, j].Top;
                            if (leftRight != rightLeft)
                            {
                                for (int i = 0; i <= srcArrayY.Length; i++)
                                {
                                    if (leftRight > rightLeft)
                                    {
                                        retval[i, j].Height = rightLeft - retval[i, j].Top;
                                    }
                                    else
                                    {
                                        retval[i, j + 1].Y = leftRight;
                                        retval[i, j + 1].Height += rightLeft - leftRight;
                                    }
                                }
                            }
                        }
                        break;
                    // At 180° row i+1 lies above row i, so row i+1's Bottom is compared with row
                    // i's Top; columns likewise run right to left.
                    case RotationTypes.Rotation180:
                        for (int i = 0; i < srcArrayY.Length; i++)
                        {
                            int aboveLow = retval[i + 1, 0].Bottom;
                            int belowTop = retval[i, 0].Top;
                            if (aboveLow != belowTop)
                            {
                                for (int j = 0; j <= srcArrayX.Length; j++)
                                {
                                    if (aboveLow > belowTop)
                                    {
                                        retval[i, j].Height = belowTop - retval[i, j].Top;
                                    }
                                    else
                                    {
                                        retval[i + 1, j].Y = aboveLow;
                                        retval[i + 1, j].Height += belowTop - aboveLow;
                                    }
                                }
                            }
                        }
                        for (int j = 0; j < srcArrayX.Length; j++)
                        {
                            int leftRight = retval[0, j + 1].Right;
                            int rightLeft = retval[0, j].Left;
                            if (leftRight != rightLeft)
                            {
                                for (int i = 0; i <= srcArrayY.Length; i++)
                                {
                                    if (leftRight > rightLeft)
                                    {
                                        retval[i, j].Width = rightLeft - retval[i, j].Left;
                                    }
                                    else
                                    {
                                        retval[i, j + 1].X = leftRight;
                                        retval[i, j + 1].Width += rightLeft - leftRight;
                                    }
                                }
                            }
                        }
                        break;
                    // At 270° rows run right to left (row i+1's Right against row i's Left) and
                    // columns run downward.
                    case RotationTypes.Rotation270:
                        for (int i = 0; i < srcArrayY.Length; i++)
                        {
                            int aboveLow = retval[i + 1, 0].Right;
                            int belowTop = retval[i, 0].Left;
                            if (aboveLow != belowTop)
                            {
                                for (int j = 0; j <= srcArrayX.Length; j++)
                                {
                                    if (aboveLow > belowTop)
                                    {
                                        retval[i, j].Width = belowTop - retval[i, j].Left;
                                    }
                                    else
                                    {
                                        retval[i + 1, j].X = aboveLow;
                                        retval[i + 1, j].Width += belowTop - aboveLow;
                                    }
                                }
                            }
                        }
                        for (int j = 0; j < srcArrayX.Length; j++)
                        {
                            int leftRight = retval[0, j].Bottom;
                            int rightLeft = retval[0, j + 1].Top;
                            if (leftRight != rightLeft)
                            {
                                for (int i = 0; i <= srcArrayY.Length; i++)
                                {
                                    if (leftRight > rightLeft)
                                    {
                                        retval[i, j].Height = rightLeft - retval[i, j].Top;
                                    }
                                    else
                                    {
                                        retval[i, j + 1].Y = leftRight;
                                        retval[i, j + 1].Height += rightLeft - leftRight;
                                    }
                                }
                            }
                        }
                        break;
                }
                return retval;
            }
        }
        /// <summary>
        /// 四角を丸める制限のＸ座標(画面の表示単位)。
        /// </summary>
        [Browsable(false)]
        public int ClientCornerRadiusLimitX
        {
            get
            {
                int val;
                LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                // The limit is how far the rounded corner reaches inward from the item edge: half
                // the frame plus the radius. Frame 4 and radius 10 give 12 dots, converted as a
                // width to display units.
                val = fileItem.FrameLineWidth / 2 + fileItem.CornerRadius;
                return LayoutFinder.PrinterToDisplay(new Rectangle(0, 0, val, 0)).Width;
            }
        }
        /// <summary>
        /// 四角を丸める制限のＹ座標(画面の表示単位)。
        /// </summary>
        [Browsable(false)]
        public int ClientCornerRadiusLimitY
        {
            get
            {
                int val;
                LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                // The same reach is converted through the height of a rectangle, so the vertical
                // display scale applies.
                val = fileItem.FrameLineWidth / 2 + fileItem.CornerRadius;
                return LayoutFinder.PrinterToDisplay(new Rectangle(0, 0, 0, val)).Height;
            }
        }

        /// <summary>
        /// UI上で枠線の幅が有効であるか。
        /// True=有効
        /// False=無効
        /// [Read]
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledFrameLineWidth
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 枠線の幅（ミリ、インチ、ポイントいずれか）
        /// </summary>
        [LocalizedCategory("DisplayNameTableCategoryTable")]
        [LocalizedDisplayName("DisplayNameTableFrameLineWidth")]
        public decimal FrameLineWidth
        {
            get
            {
                int valueDot = ((LayoutFileItemTable)mLayoutFileItem).FrameLineWidth;
                decimal val = ConvertMeasureTypeFromDot(valueDot, LibraryConfiguration.Default.UnitOfLength);
                return val;
            }
            set
            {
                decimal val = FrameLineWidth;
                if (val != value)
                {
                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        MeasureTypes type = LibraryConfiguration.Default.UnitOfLength;
                        // Applies the same 1-dot floor for positive input as the other width
                        // setters.
                        int valDot = ConvertMeasureTypeToDot(value, type);
                        if (value > 0)
                        {
                            valDot = Math.Max(valDot, 1);
                        }
                        System.ComponentModel.PropertyDescriptor prop =
                            TypeDescriptorUtility.GetProperty(this, "FrameLineWidth", false);
                        PropertyInputCheck.CheckInputTableFrameLineWidth(valDot, this, type, prop);
                        LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                        // Row and column offsets start at half the frame width, so that origin
                        // moves by half the change. Shrinking the first row and column by that
                        // half keeps every inner line in place: from 4 to 8 dots, diffSize = 2,
                        // the origin moves from 2 to 4, and a first row of 30 becomes 28, so its
                        // boundary stays at 32.
                        int diffSize = (valDot - fileItem.FrameLineWidth) / 2;
                        // An odd change of one dot gives diffSize 0 through integer division,
                        // which matches FrameLineWidth / 2 not changing either; going from 4 to 5
                        // dots leaves both at 2.
                        if (diffSize != 0)
                        {
                            int[] rowHeight = fileItem.RowHeight;
                            int[] colWidth = fileItem.ColWidth;
                            if (rowHeight == null)
                            {
                                rowHeight = new int[0];
                            }
                            if (colWidth == null)
                            {
                                colWidth = new int[0];
                            }
                            if (rowHeight.Length > 0)
                            {
                                int rowHeight0 = rowHeight[0] - diffSize;
                                SetFieldValue(tr, mLayoutFileItem, "RowHeight", 0, rowHeight0);
                            }
                            if (colWidth.Length > 0)
                            {
                                int colWidth0 = colWidth[0] - diffSize;
                                SetFieldValue(tr, mLayoutFileItem, "ColWidth", 0, colWidth0);
                            }
                        }
                        // The frame width is written after the row and column adjustment, in the
                        // same transaction.
                        SetFieldValue(tr, mLayoutFileItem, "FrameLineWidth", valDot);
                    }
                    finally
                    {
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// 枠線の幅（ドット）
        /// </summary>
        [Browsable(false)]
        public int FrameLineWidthDot
        {
            get
            {
                // Returns the stored frame line width in dots, which most size limits in this
                // class use.
                int val = ((LayoutFileItemTable)mLayoutFileItem).FrameLineWidth;
                return val;
            }
        }

        /// <summary>
        /// テーブル線の幅の最小値(ミリ、インチ、ポイントいずれか)
        /// </summary>
        [Browsable(false)]
        public decimal TableLineWidthMin
        {
            get
            {
                decimal val = ConvertMeasureTypeFromDot(TableLineWidthDotMin, LibraryConfiguration.Default.UnitOfLength);
                return val;
            }
        }
        /// <summary>
        /// テーブル線の幅の最小値(ドット)
        /// </summary>
        [Browsable(false)]
        public int TableLineWidthDotMin
        {
            get
            {
                PrinterInfo printerInfo = PrinterInfo;
                int tableLineMin;
                // Without printer info, the minimum falls back to 1 dot.
                if (printerInfo == null) // フィールドが設定されていないとき。
                {
                    tableLineMin = 1;
                }
                else
                {
                    tableLineMin = printerInfo.LineInfo.LineWidthMin;
                }
                return tableLineMin;
            }
        }

        /// <summary>
        /// テーブル線の幅の最大値(ミリ、インチ、ポイントいずれか)
        /// </summary>
        [Browsable(false)]
        public decimal TableLineWidthMax
        {
            get
            {
                decimal val = ConvertMeasureTypeFromDot(TableLineWidthDotMax, LibraryConfiguration.Default.UnitOfLength);
                return val;
            }
        }
        /// <summary>
        /// テーブル線の幅の最大値(ドット)
        /// </summary>
        [Browsable(false)]
        public int TableLineWidthDotMax
        {
            get
            {
                // The upper bound starts at half of the smaller outer dimension in dots.
                int max = Math.Min(HeightDot / 2, WidthDot / 2);
                LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
                if (fileItem.RowCount >= 2)
                {
                    int[] rowHeight = RowHeightDot;
                    int size0 = rowHeight[0];
                    // 最終行の高さ
                    int sizeSum = fileItem.Height - fileItem.FrameLineWidth;
                    for (int i = 0; i < fileItem.RowCount - 1; i++)
                    {
                        sizeSum -= rowHeight[i];
                    }
                    // 行の高さ
                    int val = Math.Min(size0, sizeSum);
                    max = Math.Min(max, val + (fileItem.FrameLineWidth - fileItem.HorizontalLineWidth) / 2);
                }
                // Columns add the same bound, using the vertical line width.
                if (fileItem.ColCount >= 2)
                {
                    int[] colWidth = ColWidthDot;
                    int size0 = colWidth[0];
                    // 最終列の幅
                    int sizeSum = fileItem.Width - fileItem.FrameLineWidth;
                    for (int i = 0; i < fileItem.ColCount - 1; i++)
                    {
                        sizeSum -= colWidth[i];
                    }
                    // 列の幅
                    int val = Math.Min(size0, sizeSum);
                    max = Math.Min(max, val + (fileItem.FrameLineWidth - fileItem.VerticalLineWidth) / 2);
                }
                int cor = CornerRadiusDot;
                // A non-zero corner radius also caps the line width; a zero radius sets no cap.
                if (cor > 0)
                {
                    max = Math.Min(max, cor);
                }
                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo != null)
                {
                    // The printer's maximum line width is applied last, when printer info is
                    // available.
                    max = Math.Min(max, printerInfo.LineInfo.LineWidthMax);
                }
                return max;
            }
        }

        /// <summary>
        /// 枠線の高さ（クライアント上の座標）
        /// </summary>
        [Browsable(false)]
        public int ClientHorizontalFrameLineWidth
        {
            get
            {
                int retVal;
                Rectangle area = new Rectangle();
                // The dot width is placed on the axis the code picks for this rotation, converted,
                // and read back from that same axis: Height at 0° and 180°, Width at 90° and 270°.
                switch (Rotation)
                {
                    case RotationTypes.Rotation0:
                    case RotationTypes.Rotation180:
                    default:
                        area.Height = ((LayoutFileItemTable)mLayoutFileItem).FrameLineWidth;
                        break;
                    case RotationTypes.Rotation90:
                    case RotationTypes.Rotation270:
                        area.Width = ((LayoutFileItemTable)mLayoutFileItem).FrameLineWidth;
                        break;
                }
                area = LayoutFinder.PrinterToDisplay(area);
                switch (Rotation)
                {
                    case RotationTypes.Rotation0:
                    case RotationTypes.Rotation180:
                    default:
                        retVal = area.Height;
                        break;
                    case RotationTypes.Rotation90:
                    case RotationTypes.Rotation270:
                        retVal = area.Width;
                        break;
                }
                return retVal;
            }
        }
        /// <summary>
        /// 枠線の幅（クライアント上の座標）
        /// </summary>
        [Browsable(false)]
        public int ClientVerticalFrameLineWidth
        {
            get
            {
                int retVal;
                Rectangle area = new Rectangle();
                // Uses the opposite axis from ClientHorizontalFrameLineWidth: Width at 0° and
                // 180°, Height at 90° and 270°.
                switch (Rotation)
                {
                    case RotationTypes.Rotation0:
                    case RotationTypes.Rotation180:
                    default:
                        area.Width = ((LayoutFileItemTable)mLayoutFileItem).FrameLineWidth;
                        break;
                    case RotationTypes.Rotation90:
                    case RotationTypes.Rotation270:
                        area.Height = ((LayoutFileItemTable)mLayoutFileItem).FrameLineWidth;
                        break;
                }
                area = LayoutFinder.PrinterToDisplay(area);
                switch (Rotation)
                {
                    case RotationTypes.Rotation0:
                    case RotationTypes.Rotation180:
                    default:
                        retVal = area.Width;
                        break;
                    case RotationTypes.Rotation90:
                    case RotationTypes.Rotation270:
                        retVal = area.Height;
                        break;
                }
                return retVal;
            }
        }
        /// <summary>
        /// UI上で横線の幅が有効であるか。
        /// True=有効
        /// False=無効
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledHorizontalLineWidth
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 横線の幅（ミリ、インチ、ポイントいずれか）
        /// </summary>
        [LocalizedCategory("DisplayNameTableCategoryTable")]
        [LocalizedDisplayName("DisplayNameTableHorizontalLineWidth")]
        public decimal HorizontalLineWidth
        {
            get
            {
                int valueDot = ((LayoutFileItemTable)mLayoutFileItem).HorizontalLineWidth;
                decimal val = ConvertMeasureTypeFromDot(valueDot, LibraryConfiguration.Default.UnitOfLength);
                return val;
            }
            set
            {
                decimal val = HorizontalLineWidth;
                if (val != value)
                {
                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        MeasureTypes type = LibraryConfiguration.Default.UnitOfLength;
                        // Positive input keeps at least one dot after rounding, as for the frame
                        // width.
                        int valDot = ConvertMeasureTypeToDot(value, type);
                        if (value > 0)
                        {
                            valDot = Math.Max(valDot, 1);
                        }
                        System.ComponentModel.PropertyDescriptor prop =
                            TypeDescriptorUtility.GetProperty(this, "HorizontalLineWidth", false);
                        PropertyInputCheck.CheckInputTableFrameLineWidth(valDot, this, type, prop);
                        // Only the stored horizontal line width changes; row heights are not
                        // adjusted the way they are for the frame width.
                        SetFieldValue(tr, mLayoutFileItem, "HorizontalLineWidth", valDot);
                    }
                    finally
                    {
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// 横線の幅（ドット）
        /// </summary>
        [Browsable(false)]
        public int HorizontalLineWidthDot
        {
            get
            {
                int val = ((LayoutFileItemTable)mLayoutFileItem).HorizontalLineWidth;
                return val;
            }
        }
        /// <summary>
        /// 横線の高さ（クライアント上の座標）
        /// </summary>
        [Browsable(false)]
        public int ClientHorizontalLineWidth
        {
            get
            {
                int retVal;
                Rectangle area = new Rectangle();
                // Makes the same axis choice as ClientHorizontalFrameLineWidth, applied to the
                // horizontal inner line width.
                switch (Rotation)
                {
                    case RotationTypes.Rotation0:
                    case RotationTypes.Rotation180:
                    default:
                        area.Height = ((LayoutFileItemTable)mLayoutFileItem).HorizontalLineWidth;
                        break;
                    case RotationTypes.Rotation90:
                    case RotationTypes.Rotation270:
                        area.Width = ((LayoutFileItemTable)mLayoutFileItem).HorizontalLineWidth;
                        break;
                }
                area = LayoutFinder.PrinterToDisplay(area);
                switch (Rotation)
                {
                    case RotationTypes.Rotation0:
                    case RotationTypes.Rotation180:
                    default:
                        retVal = area.Height;
                        break;
                    case RotationTypes.Rotation90:
                    case RotationTypes.Rotation270:
                        retVal = area.Width;
                        break;
                }
                return retVal;
            }
        }

        /// <summary>
        /// UI上で縦線の幅が有効であるか。
        /// True=有効
        /// False=無効
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledVerticalLineWidth
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 縦線の幅（ミリ、インチ、ポイントいずれか）
        /// </summary>
        [LocalizedCategory("DisplayNameTableCategoryTable")]
        [LocalizedDisplayName("DisplayNameTableVerticalLineWidth")]
        public decimal VerticalLineWidth
        {
            get
            {
                int valueDot = ((LayoutFileItemTable)mLayoutFileItem).VerticalLineWidth;
                decimal val = ConvertMeasureTypeFromDot(valueDot, LibraryConfiguration.Default.UnitOfLength);
                return val;
            }
            set
            {
                decimal val = VerticalLineWidth;
                if (val != value)
                {
                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        MeasureTypes type = LibraryConfiguration.Default.UnitOfLength;
                        int valDot = ConvertMeasureTypeToDot(value, type);
                        if (value > 0)
                        {
                            valDot = Math.Max(valDot, 1);
                        }
                        System.ComponentModel.PropertyDescriptor prop =
                            TypeDescriptorUtility.GetProperty(this, "VerticalLineWidth", false);
                        PropertyInputCheck.CheckInputTableFrameLineWidth(valDot, this, type, prop);
                        SetFieldValue(tr, mLayoutFileItem, "VerticalLineWidth", valDot);
                    }
                    finally
                    {
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// 縦線の幅（ドット）
        /// </summary>
        [Browsable(false)]
        public int VerticalLineWidthDot
        {
            get
            {
                int val = ((LayoutFileItemTable)mLayoutFileItem).VerticalLineWidth;
                return val;
            }
        }
        /// <summary>
        /// 縦線の高さ（クライアント上の座標）
        /// </summary>
        [Browsable(false)]
        public int ClientVerticalLineWidth
        {
            get
            {
                int retVal;
                Rectangle area = new Rectangle();
                // Makes the same axis choice as ClientVerticalFrameLineWidth, applied to the
                // vertical inner line width.
                switch (Rotation)
                {
                    case RotationTypes.Rotation0:
                    case RotationTypes.Rotation180:
                    default:
                        area.Width = ((LayoutFileItemTable)mLayoutFileItem).VerticalLineWidth;
                        break;
                    case RotationTypes.Rotation90:
                    case RotationTypes.Rotation270:
                        area.Height = ((LayoutFileItemTable)mLayoutFileItem).VerticalLineWidth;
                        break;
                }
                area = LayoutFinder.PrinterToDisplay(area);
                switch (Rotation)
                {
                    case RotationTypes.Rotation0:
                    case RotationTypes.Rotation180:
                    default:
                        retVal = area.Width;
                        break;
                    case RotationTypes.Rotation90:
                    case RotationTypes.Rotation270:
                        retVal = area.Height;
                        break;
                }
                return retVal;
            }
        }

        /// <summary>
        /// 枠線の線種
        /// </summary>
        [LocalizedCategory("DisplayNameTableCategoryTable")]
        [TypeConverter(typeof(LinePatternConverter))]
        [LocalizedDisplayName("DisplayNameTableFramePattern")]
        [Browsable(false)]
        public byte[] FramePattern
        {
            get
            {
                byte[] srcPattern = ((LayoutFileItemTable)mLayoutFileItem).FramePattern;
                // The stored pattern is passed through LayoutItemLine.AdjustLinePattern with the
                // current printer info, so what is read may differ from what is stored.
                byte[] dstPattern = LayoutItemLine.AdjustLinePattern(srcPattern, PrinterInfo);
                return dstPattern;
            }
            set
            {
                // The incoming pattern is compared with the stored bytes, not with the adjusted
                // ones the getter returns. Only a difference opens a transaction, runs the printer
                // check and stores the array as given.
                byte[] srcpattern = ((LayoutFileItemTable)mLayoutFileItem).FramePattern;
                bool flg;
                if (srcpattern.Length == value.Length)
                {
                    flg = true;
                    for (int i = 0; i < value.Length; i++)
                    {
                        if (srcpattern[i] != value[i])
                        {
                            flg = false;
                            break;
                        }
                    }
                }
                else
                {
                    flg = false;
                }
                if (!flg)
                {
                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        System.ComponentModel.PropertyDescriptor prop =
                            TypeDescriptorUtility.GetProperty(this, "FramePattern", false);
                        PropertyInputCheck.CheckInputLinePattern(value, PrinterInfo, prop);
                        SetFieldValue(tr, mLayoutFileItem, "FramePattern", value);
                    }
                    finally
                    {
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// 枠線の線種(16進文字列)
        /// </summary>
        [LocalizedCategory("DisplayNameTableCategoryTable")]
        [DefaultValue("FFFFFFFF")]
        [LocalizedDisplayName("DisplayNameTableFramePattern")]
        public string FramePatternHexString
        {
            get
            {
                // Each byte becomes two uppercase hex digits formatted with the invariant culture,
                // so the bytes FF and 0F read as "FF0F".
                string val = string.Empty;
                byte[] srcPattern = FramePattern;
                for (int i = 0; i < srcPattern.Length; i++)
                {
                    val += srcPattern[i].ToString("X2", CultureInfo.InvariantCulture);
                }
                return val;
            }
            set
            {
                string val = FramePatternHexString;
                if (val != value)
                {
                    // The string is converted using the printer info and assigned through
                    // FramePattern, so the byte setter's comparison, input check and transaction
                    // all apply.
                    byte[] dstPattern = LayoutItemLine.ConvertLinePatternHexStringToBytes(value, PrinterInfo);
                    FramePattern = dstPattern;
                }
            }
        }

        /// <summary>
        /// 横線の線種
        /// </summary>
        [LocalizedCategory("DisplayNameTableCategoryTable")]
        [TypeConverter(typeof(LinePatternConverter))]
        [LocalizedDisplayName("DisplayNameTableHorizontalLinePattern")]
        [Browsable(false)]
        public byte[] HorizontalLinePattern
        {
            get
            {
                byte[] srcPattern = ((LayoutFileItemTable)mLayoutFileItem).HorizontalLinePattern;
                // Reads the adjusted pattern the same way FramePattern does, for horizontal inner
                // lines.
                byte[] dstPattern = LayoutItemLine.AdjustLinePattern(srcPattern, PrinterInfo);
                return dstPattern;
            }
            set
            {
                byte[] srcpattern = ((LayoutFileItemTable)mLayoutFileItem).HorizontalLinePattern;
                bool flg;
                if (srcpattern.Length == value.Length)
                {
                    flg = true;
                    for (int i = 0; i < value.Length; i++)
                    {
                        if (srcpattern[i] != value[i])
                        {
                            flg = false;
                            break;
                        }
                    }
                }
                else
                {
                    flg = false;
                }
                if (!flg)
                {
                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        System.ComponentModel.PropertyDescriptor prop =
                            TypeDescriptorUtility.GetProperty(this, "HorizontalLinePattern", false);
                        PropertyInputCheck.CheckInputLinePattern(value, PrinterInfo, prop);
                        SetFieldValue(tr, mLayoutFileItem, "HorizontalLinePattern", value);
                    }
                    finally
                    {
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// 横線の線種(16進文字列)
        /// </summary>
        [LocalizedCategory("DisplayNameTableCategoryTable")]
        [DefaultValue("FFFFFFFF")]
        [LocalizedDisplayName("DisplayNameTableHorizontalLinePattern")]
        public string HorizontalLinePatternHexString
        {
            get
            {
                string val = string.Empty;
                // Built from the adjusted bytes, two hex digits per byte, as in
                // FramePatternHexString.
                byte[] srcPattern = HorizontalLinePattern;
                for (int i = 0; i < srcPattern.Length; i++)
                {
                    val += srcPattern[i].ToString("X2", CultureInfo.InvariantCulture);
                }
                return val;
            }
            set
            {
                string val = HorizontalLinePatternHexString;
                if (val != value)
                {
                    // Routed through HorizontalLinePattern, so the comparison, check and
                    // transaction of the byte setter apply.
                    byte[] dstPattern = LayoutItemLine.ConvertLinePatternHexStringToBytes(value, PrinterInfo);
                    HorizontalLinePattern = dstPattern;
                }
            }
        }

        /// <summary>
        /// 縦線の線種
        /// </summary>
        [LocalizedCategory("DisplayNameTableCategoryTable")]
        [TypeConverter(typeof(LinePatternConverter))]
        [LocalizedDisplayName("DisplayNameTableVerticalLinePattern")]
        [Browsable(false)]
        public byte[] VerticalLinePattern
        {
            get
            {
                byte[] srcPattern = ((LayoutFileItemTable)mLayoutFileItem).VerticalLinePattern;
                // Reads the adjusted pattern the same way FramePattern does, for vertical inner
                // lines.
                byte[] dstPattern = LayoutItemLine.AdjustLinePattern(srcPattern, PrinterInfo);
                return dstPattern;
            }
            set
            {
                byte[] srcpattern = ((LayoutFileItemTable)mLayoutFileItem).VerticalLinePattern;
                bool flg;
                if (srcpattern.Length == value.Length)
                {
                    flg = true;
                    for (int i = 0; i < value.Length; i++)
                    {
                        if (srcpattern[i] != value[i])
                        {
                            flg = false;
                            break;
                        }
                    }
                }
                else
                {
                    flg = false;
                }
                if (!flg)
                {
                    LayoutUndoTransaction tr = StartTransaction();
                    try
                    {
                        System.ComponentModel.PropertyDescriptor prop =
                            TypeDescriptorUtility.GetProperty(this, "VerticalLinePattern", false);
                        PropertyInputCheck.CheckInputLinePattern(value, PrinterInfo, prop);
                        SetFieldValue(tr, mLayoutFileItem, "VerticalLinePattern", value);
                    }
                    finally
                    {
                        CommitTransaction(tr);
                    }
                }
            }
        }
        /// <summary>
        /// 縦線の線種(16進文字列)
        /// </summary>
        [LocalizedCategory("DisplayNameTableCategoryTable")]
        [DefaultValue("FFFFFFFF")]
        [LocalizedDisplayName("DisplayNameTableVerticalLinePattern")]
        public string VerticalLinePatternHexString
        {
            get
            {
                string val = string.Empty;
                byte[] srcPattern = VerticalLinePattern;
                for (int i = 0; i < srcPattern.Length; i++)
                {
                    val += srcPattern[i].ToString("X2", CultureInfo.InvariantCulture);
                }
                return val;
            }
            set
            {
                string val = VerticalLinePatternHexString;
                if (val != value)
                {
                    // Routed through VerticalLinePattern, so the comparison, check and transaction
                    // of the byte setter apply.
                    byte[] dstPattern = LayoutItemLine.ConvertLinePatternHexStringToBytes(value, PrinterInfo);
                    VerticalLinePattern = dstPattern;
                }
            }
        }

        /// <summary>
        /// UI上で線種が有効であるか。
        /// True=有効, False=無効
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledPattern
        {
            get
            {
                bool available;
                int byteCount;
                PrinterInfo printerInfo = PrinterInfo;
                // Without printer info, patterns are unavailable.
                if (printerInfo == null)
                {
                    available = false;
                    byteCount = 0;
                }
                else
                {
                    PrinterLineInfo lineInfo = printerInfo.LineInfo;
                    available = lineInfo.IsAvailablePattern;
                    byteCount = lineInfo.PatternByteCount;
                }
                // Patterns are enabled only when the printer reports them available and uses at
                // least one pattern byte.
                bool value = available && (byteCount > 0);
                return value;
            }
        }

        #endregion

        #region メソッド
        /// <summary>
        /// 指定された行の境界線の指定座標を取得する。
        /// </summary>
        /// <param name="index">行位置(0～行数-2)</param>
        /// <returns>上端位置(mm,inch,points)</returns>
        public decimal GetHorizontalLinePosition(int index)
        {
            // An index outside 0..RowCount-2 is not a stored boundary and reads as 0.
            if (index < 0 || index >= RowCount - 1)
            {
                return 0;
            }
            int[] rowHeight = RowHeightDot;
            int horizontalLinePosition = 0;
            for (int i = 0; i <= index; i++)
            {
                horizontalLinePosition += rowHeight[i];
            }
            int horizontalTopPosition = horizontalLinePosition
                + (int)((double)FrameLineWidthDot / 2 + 0.5)
                - HorizontalLineWidthDot / 2;
            decimal val = ConvertMeasureTypeFromDot(horizontalTopPosition, LibraryConfiguration.Default.UnitOfLength);
            return val;
        }

        /// <summary>
        /// 指定された行の境界線を正確な位置（ドット）に変更する。
        /// </summary>
        /// <param name="index">行位置(0～行数-2)</param>
        /// <param name="position">位置(mm,inch,points)</param>
        public void SetHorizontalLinePosition(int index, decimal position)
        {
            // An out-of-range index and missing printer info both leave the table unchanged.
            if (index < 0 || index >= RowCount - 1)
            {
                return;
            }
            PrinterInfo printerInfo = PrinterInfo;
            if (printerInfo == null)
            {
                return;
            }
            int[] height = RowHeightDot;
            LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
            // orgPosDot is the requested position in dots and newPosDot the current one. Both pass
            // through the same conversion, so their difference val is the move in dots.
            decimal orgPos = GetHorizontalLinePosition(index);
            MeasureTypes type = LibraryConfiguration.Default.UnitOfLength;
            int orgPosDot = ConvertMeasureTypeToDot(position, type);
            int newPosDot = ConvertMeasureTypeToDot(orgPos, type);
            int val = orgPosDot - newPosDot;
            if (val != 0)
            {
                // 場合分け
                // ・移動＋行の高さが正
                //   → 指定通りに移動する。
                // ・移動＋行の高さがマイナス
                //   → 移動をガードする。

                if (index == 0)
                {
                    // The clamps match the ClientRowLinePos setter: row 0 keeps at least the
                    // corner radius, other rows and the row below keep at least 0, and the derived
                    // last row keeps at least the corner radius.
                    if (fileItem.RowHeight[index] + val < fileItem.CornerRadius)
                    {
                        // 1行目(位置を変更する行)の高さがCRになるまで。
                        val = fileItem.CornerRadius - fileItem.RowHeight[index];
                    }
                }
                else if (fileItem.RowHeight[index] + val < 0)
                {
                    // 対象の行の高さがゼロになるまで。
                    val = -fileItem.RowHeight[index];
                }
                if (index + 1 < fileItem.RowHeight.Length)
                {
                    if (fileItem.RowHeight[index + 1] - val < 0)
                    {
                        // 下の行の高さがゼロになるまで。
                        val = fileItem.RowHeight[(index + 1)];
                    }
                }
                else
                {
                    int sizeMinus = 0;
                    for (int ii = 0; ii < fileItem.RowHeight.Length; ii++)
                    {
                        sizeMinus = sizeMinus + fileItem.RowHeight[ii];
                    }
                    if (fileItem.Height - sizeMinus - fileItem.FrameLineWidth - val < fileItem.CornerRadius)
                    {
                        // 最終行の高さがCRになるまで。
                        val = fileItem.Height - sizeMinus - fileItem.FrameLineWidth - fileItem.CornerRadius;
                    }
                }

                // 対象の行の高さの更新。
                height[index] += val;
                // 次の行の高さの更新。
                if (index + 1 < fileItem.RowHeight.Length)
                {
                    height[(index + 1)] -= val;
                }
                // The edited copy is assigned through RowHeightDot, which compares it, clones it
                // and stores it in its own transaction.
                RowHeightDot = height;
            }
            else
            {
                // A request smaller than one dot gives val 0 and stores nothing; OnRedrawItem
                // still runs when the requested value differs from the current one.
                if (position != orgPos)
                {
                    OnRedrawItem();
                }
            }
        }

        /// <summary>
        /// 指定された行の行の高さの最大値(px)を取得する。
        /// </summary>
        /// <param name="index">行位置(0～行数-2)</param>
        /// <returns>行の高さの最大値(px)</returns>
        public int GetRowHeightDotMax(int index)
        {
            // Indexes outside the stored rows read as 0.
            if (index < 0 || index >= RowCount - 1)
            {
                return 0;
            }

            int retVal;
            int[] value = RowHeightDot;
            // For the last stored row, the derived last row gives up its whole height except
            // GetRowHeightDotMin(0). With HeightDot 104, frame 4, rows [30, 40] and a minimum of
            // 10, the remainder is 30, so the maximum is 40 + 30 - 10 = 60.
            if (index == RowCount - 2)
            {
                // 最終行の最大値の場合。
                // 最終行までの行の高さを計算して、テーブル高さから削る。
                // その後、行の最小値から削る。
                int sizeMinus = HeightDot - FrameLineWidthDot;
                for (int i = 0; i < RowCount - 1; i++)
                {
                    sizeMinus = sizeMinus - value[i];
                }
                retVal = value[index] + sizeMinus - GetRowHeightDotMin(0);
            }
            else
            {
                // For other rows, the maximum is the row plus the row below, less one horizontal
                // line width kept for the row below; rows of 30 and 40 with a 2-dot line give 68.
                retVal = value[index] + value[index + 1] - HorizontalLineWidthDot;
            }
            return retVal;
        }

        /// <summary>
        /// 指定された行の境界線の指定座標の制限範囲を取得する。
        /// </summary>
        /// <param name="index">行位置0～行数-2</param>
        /// <returns>上端位置の最大値(mm,inch,points)</returns>
        public decimal GetHorizontalLinePositionMax(int index)
        {
            int valDot = GetHorizontalLinePositionDotMax(index);
            decimal val = ConvertMeasureTypeFromDot(valDot, LibraryConfiguration.Default.UnitOfLength);
            return val;
        }

        /// <summary>
        /// 指定された行の境界線の指定座標の制限範囲を取得する。
        /// </summary>
        /// <param name="index">行位置0～行数-2</param>
        /// <returns>上端位置の最大値(ドット)</returns>
        public int GetHorizontalLinePositionDotMax(int index)
        {
            if (index < 0 || index >= RowCount - 1)
            {
                return 0;
            }
            // Gives the line's top edge at the largest allowed row height: the preceding rows plus
            // that maximum, shifted by half the frame rounded up and back by half the line width,
            // as in GetHorizontalLinePosition.
            int rowMax = GetRowHeightDotMax(index);
            int[] rowHeight = RowHeightDot;
            int maxValue = rowMax;
            for (int i = 0; i < index; i++)
            {
                maxValue += rowHeight[i];
            }
            int horizontalTop = maxValue
                + (int)((double)FrameLineWidthDot / 2 + 0.5)
                - HorizontalLineWidthDot / 2;
            return horizontalTop;
        }

        /// <summary>
        /// 指定された行の行の高さの最小値(px)を取得する。
        /// </summary>
        /// <param name="index">行位置(0～行数-2)</param>
        /// <returns>行の高さの最小値(px)</returns>
        public int GetRowHeightDotMin(int index)
        {
            if (index < 0 || index >= RowCount - 1)
            {
                return 0;
            }

            int retVal;
            if (index == 0)
            {
                int borderLineWidthDot = (FrameLineWidthDot + HorizontalLineWidthDot) / 2;
                retVal = Math.Max(CornerRadiusDot, borderLineWidthDot);
            }
            else
            {
                // Other rows only need room for one horizontal line.
                retVal = HorizontalLineWidthDot;
            }
            return retVal;
        }

        /// <summary>
        /// 指定された行の境界線の指定座標の制限範囲を取得する。
        /// </summary>
        /// <param name="index">行位置0～行数-2</param>
        /// <returns>上端位置の最小値(mm,inch,points)</returns>
        public decimal GetHorizontalLinePositionMin(int index)
        {
            int valDot = GetHorizontalLinePositionDotMin(index);
            decimal val = ConvertMeasureTypeFromDot(valDot, LibraryConfiguration.Default.UnitOfLength);
            return val;
        }

        /// <summary>
        /// 指定された行の境界線の指定座標の制限範囲を取得する。
        /// </summary>
        /// <param name="index">行位置0～行数-2</param>
        /// <returns>上端位置の最小値(ドット)</returns>
        public int GetHorizontalLinePositionDotMin(int index)
        {
            if (index < 0 || index >= RowCount - 1)
            {
                return 0;
            }
            // Uses the same offset arithmetic as GetHorizontalLinePositionDotMax, with the minimum
            // height in place of the maximum.
            int rowMin = GetRowHeightDotMin(index);
            int[] rowHeight = RowHeightDot;
            int minValue = rowMin;
            for (int i = 0; i < index; i++)
            {
                minValue += rowHeight[i];
            }
            int horizontalTop = minValue
                + (int)((double)FrameLineWidthDot / 2 + 0.5)
                - HorizontalLineWidthDot / 2;
            return horizontalTop;
        }

        /// <summary>
        /// 指定された列の境界線の指定座標を取得する。
        /// </summary>
        /// <param name="index">位置(0～列数-2)</param>
        /// <returns>左端位置(mm,inch,points)</returns>
        public decimal GetVerticalLinePosition(int index)
        {
            // The column counterpart of GetHorizontalLinePosition: the left edge of vertical line
            // index, from the summed widths, half the frame rounded half up, and half the vertical
            // line width.
            if (index < 0 || index >= ColCount - 1)
            {
                return 0;
            }
            int[] colWidth = ColWidthDot;
            int vertialLinePosition = 0;
            for (int i = 0; i <= index; i++)
            {
                vertialLinePosition += colWidth[i];
            }
            int verticalLeftPosition = vertialLinePosition
                + (int)((double)FrameLineWidthDot / 2 + 0.5)
                - VerticalLineWidthDot / 2;
            decimal val = ConvertMeasureTypeFromDot(verticalLeftPosition, LibraryConfiguration.Default.UnitOfLength);
            return val;
        }

        /// <summary>
        /// 指定された列の境界線を正確な位置（ドット）に変更する。
        /// </summary>
        /// <param name="index">列位置(0～列数-2)</param>
        /// <param name="position">位置(mm,inch,points)</param>
        public void SetVerticalLinePosition(int index, decimal position)
        {
            // The column counterpart of SetHorizontalLinePosition: the dot difference between the
            // requested and current positions is clamped as in the ClientColLinePos setter and
            // applied to column index and its right neighbour.
            if (index < 0 || index >= ColCount - 1)
            {
                return;
            }
            PrinterInfo printerInfo = PrinterInfo;
            if (printerInfo == null)
            {
                return;
            }
            int[] width = ColWidthDot;
            LayoutFileItemTable fileItem = (LayoutFileItemTable)mLayoutFileItem;
            decimal orgPos = GetVerticalLinePosition(index);
            MeasureTypes type = LibraryConfiguration.Default.UnitOfLength;
            int orgPosDot = ConvertMeasureTypeToDot(position, type);
            int newPosDot = ConvertMeasureTypeToDot(orgPos, type);
            int val = orgPosDot - newPosDot;
            if (val != 0)
            {
                // 場合分け
                // ・移動＋列の幅が正
                //   → 指定通りに移動する。
                // ・移動＋列の幅がマイナス
                //   → 移動をガードする。

                if (index == 0)
                {
                    if (fileItem.ColWidth[index] + val < fileItem.CornerRadius)
                    {
                        // 1列目(位置を変更する列)の幅がCRになるまで。
                        val = fileItem.CornerRadius - fileItem.ColWidth[index];
                    }
                }
                else if (fileItem.ColWidth[index] + val < 0)
                {
                    // 対象の列の幅がゼロになるまで。
                    val = -fileItem.ColWidth[index];
                }
                if (index + 1 < fileItem.ColWidth.Length)
                {
                    if (fileItem.ColWidth[index + 1] - val < 0)
                    {
                        // 右の列の幅がゼロになるまで。
                        val = fileItem.ColWidth[(index + 1)];
                    }
                }
                else
                {
                    int sizeMinus = 0;
                    for (int ii = 0; ii < fileItem.ColWidth.Length; ii++)
                    {
                        sizeMinus = sizeMinus + fileItem.ColWidth[ii];
                    }
                    if (fileItem.Width - sizeMinus - fileItem.FrameLineWidth - val < fileItem.CornerRadius)
                    {
                        // 最終列の幅がCRになるまで。
                        val = fileItem.Width - sizeMinus - fileItem.FrameLineWidth - fileItem.CornerRadius;
                    }
                }
                // 対象の列幅の更新。
                width[index] += val;
                // 次の列幅の更新。
                if (index + 1 < fileItem.ColWidth.Length)
                {
                    width[(index + 1)] -= val;
                }
                // Assigned through ColWidthDot, which stores a clone in its own transaction.
                ColWidthDot = width;
            }
            else
            {
                // A sub-dot request stores nothing but still triggers OnRedrawItem when the value
                // differs.
                if (position != orgPos)
                {
                    OnRedrawItem();
                }
            }
        }

        /// <summary>
        /// 指定された列の列の幅の最大値(px)を取得する。
        /// </summary>
        /// <param name="index">列位置(0～列数-2)</param>
        /// <returns>列の幅の最大値(px)</returns>
        public int GetColWidthDotMax(int index)
        {
            if (index < 0 || index >= ColCount - 1)
            {
                return 0;
            }
            int retVal;
            int[] value = ColWidthDot;
            // For the last stored column: its width plus the derived last column, less
            // GetColWidthDotMin(0). For other columns: this width plus the next, less one vertical
            // line width.
            if (index == ColCount - 2)
            {
                // 最終列の最大値の場合。
                // 最終列までの列の幅を計算して、テーブル幅から削る。
                // その後、列の最小値から削る。
                int sizeMinus = WidthDot - FrameLineWidthDot;
                for (int i = 0; i < ColCount - 1; i++)
                {
                    sizeMinus = sizeMinus - value[i];
                }
                retVal = value[index] + sizeMinus - GetColWidthDotMin(0);
            }
            else
            {
                retVal = value[index] + value[index + 1] - VerticalLineWidthDot;
            }
            return retVal;
        }

        /// <summary>
        /// 指定された列の境界線の指定座標の制限範囲を取得する。
        /// </summary>
        /// <param name="index">列位置0～列数-2</param>
        /// <returns>左端位置の最大値(mm,inch,points)</returns>
        public decimal GetVerticalLinePositionMax(int index)
        {
            int valDot = GetVerticalLinePositionDotMax(index);
            decimal val = ConvertMeasureTypeFromDot(valDot, LibraryConfiguration.Default.UnitOfLength);
            return val;
        }

        /// <summary>
        /// 指定された列の境界線の指定座標の制限範囲を取得する。
        /// </summary>
        /// <param name="index">列位置0～列数-2</param>
        /// <returns>左端位置の最大値(ドット)</returns>
        public int GetVerticalLinePositionDotMax(int index)
        {
            if (index < 0 || index >= ColCount - 1)
            {
                return 0;
            }
            // Gives the left edge of the vertical line at the largest allowed column width.
            int colMax = GetColWidthDotMax(index);
            int[] colWidth = ColWidthDot;
            int maxValue = colMax;
            for (int i = 0; i < index; i++)
            {
                maxValue += colWidth[i];
            }
            int horizontalleft = maxValue
                + (int)((double)FrameLineWidthDot / 2 + 0.5)
                - VerticalLineWidthDot / 2;
            return horizontalleft;
        }

        /// <summary>
        /// 指定された列の列の幅の最小値(px)を取得する。
        /// </summary>
        /// <param name="index">列位置(0～列数-2)</param>
        /// <returns>列の幅の最小値(px)</returns>
        public int GetColWidthDotMin(int index)
        {
            if (index < 0 || index >= ColCount - 1)
            {
                return 0;
            }
            int retVal;
            if (index == 0)
            {
                // Column 0 must hold the corner radius and half of the frame plus vertical line
                // width; other columns need one vertical line width.
                int borderLineWidthDot = (FrameLineWidthDot + VerticalLineWidthDot) / 2;
                retVal = Math.Max(CornerRadiusDot, borderLineWidthDot);
            }
            else
            {
                retVal = VerticalLineWidthDot;
            }
            return retVal;
        }

        /// <summary>
        /// 指定された列の境界線の指定座標の制限範囲を取得する。
        /// </summary>
        /// <param name="index">列位置0～列数-2</param>
        /// <returns>左端位置の最小値(mm,inch,points)</returns>
        public decimal GetVerticalLinePositionMin(int index)
        {
            int valDot = GetVerticalLinePositionDotMin(index);
            decimal val = ConvertMeasureTypeFromDot(valDot, LibraryConfiguration.Default.UnitOfLength);
            return val;
        }

        /// <summary>
        /// 指定された列の境界線の指定座標の制限範囲を取得する。
        /// </summary>
        /// <param name="index">列位置0～列数-2</param>
        /// <returns>左端位置の最小値(ドット)</returns>
        public int GetVerticalLinePositionDotMin(int index)
        {
            if (index < 0 || index >= ColCount - 1)
            {
                return 0;
            }
            // Gives the left edge of the vertical line at the smallest allowed column width.
            int colMin = GetColWidthDotMin(index);
            int[] colWidth = ColWidthDot;
            int minValue = colMin;
            for (int i = 0; i < index; i++)
            {
                minValue += colWidth[i];
            }
            int horizontalleft = minValue
                + (int)((double)FrameLineWidthDot / 2 + 0.5)
                - VerticalLineWidthDot / 2;
            return horizontalleft;
        }

        /// <summary>
        /// 縦線の先頭座標をすべて取得する。
        /// </summary>
        private int[] GetVerticalX(Rectangle frameRectangle)
        {
            // Returns boundary offsets inside frameRectangle: 0, the running sum of stored widths,
            // then the frame width as the far edge. Widths [30, 40] with a frame width of 100 give
            // [0, 30, 70, 100].
            int[] colWidth = ColWidthDot; // テーブルの中に入る列の『幅』配列
            int[] retVal = new int[colWidth.Length + 2];
            retVal[0] = 0;
            for (int i = 0; i < colWidth.Length; i++)
            {
                retVal[i + 1] = retVal[i] + colWidth[i];
            }
            retVal[retVal.Length - 1] = frameRectangle.Width;
            return retVal;
        }

        /// <summary>
        /// 横線の先頭座標をすべて取得する。
        /// </summary>
        private int[] GetHorizontalY(Rectangle frameRectangle)
        {
            int[] rowHeight = RowHeightDot; // テーブルの中に入る行の『高さ』配列
            // Uses the same layout for rows, with valueArray[0] left at 0 from array creation;
            // rows [30, 40] with a height of 100 give [0, 30, 70, 100].
            int[] valueArray = new int[rowHeight.Length + 2];
            for (int i = 0; i < rowHeight.Length; i++)
            {
                valueArray[i + 1] = valueArray[i] + rowHeight[i];
            }
            valueArray[valueArray.Length - 1] = frameRectangle.Height;
            return valueArray;
        }

        /// <summary>
        /// 均等に行の高さを配置した場合の全行の高さ一覧を取得する。
        /// </summary>
        public int[] GetEqualizedRowHeightAll()
        {
            // Computes, without storing, stored-row heights that share the inner height evenly;
            // the derived last row takes what is left.
            int[] size = RowHeightDot;
            if (RowCount >= 2)
            {
                int parentSize = Rectangle.Height - FrameLineWidthDot;
                for (int ii = 0; ii < size.Length; ii++)
                {
                    // Each row gets the remaining height divided by the rows still left, rounded
                    // half up. An inner height of 100 with three rows gives 100/3 → 33, then 67/2
                    // = 33.5 → 34, leaving 33 for the derived last row.
                    int val = (int)((double)parentSize / (RowCount - ii) + 0.5);
                    if (ii == 0)
                    {
                        // 1行目の場合は、最小値の場合の狭さの場合、収まるまで減らす。
                        int minValue = GetRowHeightDotMin(0);
                        if (val < minValue)
                        {
                            // When row 0 must be widened to its minimum, the rest is reduced
                            // accordingly. With two rows no further stored row follows.
                            if (RowCount > 2)
                            {
                                // With three rows, an inner height of 100 and a row-0 minimum of
                                // 40: val 33 < 40, so parentSize becomes 100 - (40 - 20) = 80 and
                                // row 0 gets 40. Row 1 then gets 40/2 = 20, leaving 40 for the
                                // last row.
                                parentSize -= minValue - (parentSize - (minValue * 2)) / (RowCount - 2);
                            }
                            val = minValue;
                        }
                    }
                    size[ii] = val;
                    parentSize -= val;
                }
            }
            return size;
        }

        /// <summary>
        /// 均等に列の幅を配置した場合の全列の幅一覧を取得する。
        /// </summary>
        public int[] GetEqualizedColWidthAll()
        {
            // The column counterpart of GetEqualizedRowHeightAll, using the outer width and
            // GetColWidthDotMin(0).
            int[] size = ColWidthDot;
            if (ColCount >= 2)
            {
                int parentSize = Rectangle.Width - FrameLineWidthDot;
                for (int ii = 0; ii < size.Length; ii++)
                {
                    int val = (int)((double)parentSize / (ColCount - ii) + 0.5);
                    if (ii == 0)
                    {
                        // 1列目の場合は、最小値の場合の狭さの場合、収まるまで減らす。
                        int minValue = GetColWidthDotMin(0);
                        if (val < minValue)
                        {
                            if (ColCount > 2)
                            {
                                parentSize -= minValue - (parentSize - (minValue * 2)) / (ColCount - 2);
                            }
                            val = minValue;
                        }
                    }
                    size[ii] = val;
                    parentSize -= val;
                }
            }
            return size;
        }
        /// <summary>
        /// 内枠線(描画の際の枠線補正)の座標・範囲を取得する。
        /// </summary>
        private Rectangle GetFrameDrawingRectangle()
        {
            // Returns the item rectangle shrunk to the inside of the frame line, which is the base
            // for line segments and the rounded frame.
            Rectangle retval = Rectangle;
            retval = AdjustFrame(retval, ((LayoutFileItemTable)mLayoutFileItem).FrameLineWidth);
            return retval;
        }

        /// <summary>
        /// 内枠線(描画の際の枠線補正)の座標・範囲を取得する。
        /// </summary>
        /// <param name="frameRectangle">枠線の場所・大きさ情報</param>
        /// <param name="lineWidth">枠線の幅</param>
        public static Rectangle AdjustFrame(Rectangle frameRectangle, int lineWidth)
        {
            // The origin moves in by half the line width rounded half up, and the size shrinks by
            // the full width, so (0, 0, 100, 50) with a 3-dot line becomes (2, 2, 97, 47).
            frameRectangle.Y = (int)(frameRectangle.Y + ((double)lineWidth / 2) + 0.5);
            frameRectangle.Height = frameRectangle.Height - lineWidth;
            frameRectangle.X = (int)(frameRectangle.X + ((double)lineWidth / 2) + 0.5);
            frameRectangle.Width = frameRectangle.Width - lineWidth;
            return frameRectangle;
        }
        #endregion

        #region IDrawingItem Member
        /// <summary>
        /// オブジェクトを描画する
        /// </summary>
        /// <param name="g">描画するGraphics</param>
        /// <param name="mode">レイアウトファイル編集モード</param>
        /// <param name="page">表示するページ</param>
        /// <returns>描画設定(背景色、文字色、エラーメッセージ)</returns>
        public override DrawResult DrawItem(Graphics g, EditMode mode, int page)
        {
            bool inHSheet;
            bool inVSheet;
            bool inHSection;
            bool inVSection;
            Color lineColor;

            // 使用される横線・縦線が、操作可能範囲か計算。
            List<LayoutItem> conditionItems = new List<LayoutItem>();
            conditionItems.Add(this);
            LayoutItem original = LayoutFinder.GetLayoutItem(UnderlyingObject);
            // The circular-reference check is given this item in its list. A false result later
            // colours the lines with ErrorColor and sets the circular-reference message.
            bool inReference = IsUseRelativePositionNotReferenceCircular(original, conditionItems);

            Rectangle baseRectangle = Rectangle;
            Rectangle clientRoot = baseRectangle;
            Rectangle baseFrame = GetFrameDrawingRectangle();
            // baseFrame is made relative to the item, whose own rectangle becomes clientRoot at
            // (0, 0), so the segment rectangles below start at the item origin.
            baseFrame.X = baseFrame.X - clientRoot.X;
            baseFrame.Y = baseFrame.Y - clientRoot.Y;
            clientRoot.X = 0;
            clientRoot.Y = 0;
            // The sheet tests apply only to printable items; a non-printable item counts as
            // inside.
            bool visible = Printable;
            if (visible)
            {
                inHSheet = IsInSheet(false, mode);
                inVSheet = IsInSheet(true, mode);
            }
            else
            {
                inHSheet = true;
                inVSheet = true;
            }
            // A negative Section, or a non-printable item, skips the section test.
            int section = Section;
            if ((section >= 0) && (visible))
            {
                inHSection = IsInSection(section, false);
                inVSection = IsInSection(section, true);
            }
            else
            {
                inHSection = true;
                inVSection = true;
            }
            // The normal line colour follows the stored Printable flag.
            if (mLayoutFileItem.Printable)
            {
                lineColor = PrintColor;
            }
            else
            {
                lineColor = NoPrintColor;
            }

            // Any failed test switches to ErrorColor only in Design and Preview; other modes keep
            // the normal colour.
            if ((!inHSheet) || (!inVSheet) || (!inHSection) || (!inVSection) || (!inReference))
            {
                switch (mode)
                {
                    case EditMode.Design:
                    case EditMode.Preview:
                        lineColor = ErrorColor;
                        break;
                }
            }
            // The graphics state is saved and the transform reset so the drawing below works in
            // untransformed coordinates; Restore in finally puts the caller's state back.
            System.Drawing.Drawing2D.GraphicsState sp = g.Save();
            g.ResetTransform();
            try
            {
                LayoutItemFinder finder = LayoutFinder;
                LayoutSettings set = null;
                if (finder != null)
                {
                    set = finder.Settings;
                }
                // 背景(余白含む)を描画する
                using (Brush backBrush = new SolidBrush(BackColor))
                {
                    // The background covers the whole item, including the frame area.
                    g.FillRectangle(backBrush, clientRoot);
                }

                int rowNum = RowCount;
                int columnNum = ColCount;
                bool[] combineArrayX = RightCombine;
                bool[] combineArrayY = LowerCombine;
                float rotateAngle;
                // The rotation becomes a negative angle about the item's location. Only each
                // segment's start point is rotated with it; the segment rectangle and Rotation go
                // to DrawPattern unchanged.
                switch (Rotation)
                {
                    case RotationTypes.Rotation90:
                        rotateAngle = -90;
                        break;
                    case RotationTypes.Rotation180:
                        rotateAngle = -180;
                        break;
                    case RotationTypes.Rotation270:
                        rotateAngle = -270;
                        break;
                    case RotationTypes.Rotation0:
                    default:
                        rotateAngle = 0;
                        break;
                }
                Matrix matrixRotation = new Matrix();
                matrixRotation.RotateAt(rotateAngle, baseRectangle.Location);
                // Holds one segment per row for each inner column boundary, indexed row × (cols-1)
                // + col like RightCombine.
                Rectangle[] rectY = CalculateVerticalLines(baseFrame); // 全部
                List<Rectangle> updatedRectY = new List<Rectangle>();
                for (int iX = 0; iX < columnNum - 1; iX++)
                {
                    Rectangle unionRect = Rectangle.Empty;
                    for (int iY = 0; iY < rowNum; iY++)
                    {
                        // A set flag means the cells on either side of this segment are merged, so
                        // the line breaks here and any run collected so far is emitted. Unset
                        // segments in the column are joined with Rectangle.Union into one run.
                        if (combineArrayX[iY * (columnNum - 1) + iX])
                        {
                            if (!unionRect.IsEmpty)
                            {
                                updatedRectY.Add(unionRect);
                                unionRect = Rectangle.Empty;
                            }
                        }
                        else
                        {
                            Rectangle targetVerticalLineRectangle = rectY[iY * (columnNum - 1) + iX];
                            if (unionRect.IsEmpty)
                            {
                                unionRect = targetVerticalLineRectangle;
                            }
                            else
                            {
                                unionRect = Rectangle.Union(unionRect, targetVerticalLineRectangle);
                            }
                        }
                    }
                    // The run that reaches the last row is emitted after the loop; for example,
                    // three rows where only the middle flag is set produce two runs.
                    if (!unionRect.IsEmpty)
                    {
                        updatedRectY.Add(unionRect);
                    }
                }
                using (Brush vLinesBrush = new SolidBrush(lineColor))
                {
                    foreach (Rectangle vLineRect in updatedRectY)
                    {
                        Point[] startPos = { vLineRect.Location };
                        // The run's start is moved from item-relative to page coordinates and
                        // rotated about the item location before drawing.
                        startPos[0].Offset(baseRectangle.Location);
                        matrixRotation.TransformPoints(startPos);
                        LayoutItemLine.DrawPattern(g, vLinesBrush, VerticalLinePattern,
                            startPos[0], vLineRect, LineDirectionTypes.Vertical, Rotation, set);
                    }
                }
                // Horizontal segments are indexed row × cols + col like LowerCombine and are
                // joined along each inner row boundary the same way.
                Rectangle[] rectX = CalculateHorizontalLines(baseFrame); // 全部
                List<Rectangle> updatedRectX = new List<Rectangle>();
                for (int iY = 0; iY < rowNum - 1; iY++)
                {
                    Rectangle unionRect = Rectangle.Empty;
                    for (int iX = 0; iX < columnNum; iX++)
                    {
                        if (combineArrayY[iY * columnNum + iX])
                        {
                            if (!unionRect.IsEmpty)
                            {
                                updatedRectX.Add(unionRect);
                                unionRect = Rectangle.Empty;
                            }
                        }
                        else
                        {
                            Rectangle targetHorizontalLineRectangle = rectX[iY * columnNum + iX];
                            if (unionRect.IsEmpty)
                            {
                                unionRect = targetHorizontalLineRectangle;
                            }
                            else
                            {
                                unionRect = Rectangle.Union(unionRect, targetHorizontalLineRectangle);
                            }
                        }
                    }
                    if (!unionRect.IsEmpty)
                    {
                        updatedRectX.Add(unionRect);
                    }
                }
                using (Brush hLinesBrush = new SolidBrush(lineColor))
                {
                    foreach (Rectangle hLineRect in updatedRectX)
                    {
                        Point[] startPos = { hLineRect.Location };
                        startPos[0].Offset(baseRectangle.Location);
                        matrixRotation.TransformPoints(startPos);
                        LayoutItemLine.DrawPattern(g, hLinesBrush, HorizontalLinePattern,
                            startPos[0], hLineRect, LineDirectionTypes.Horizontal, Rotation, set);
                    }
                }
                // Without a corner radius, the frame is drawn as a patterned rectangle around
                // clientRoot, using the frame width in dots.
                int radius = CornerRadiusDot;
                if (radius == 0)
                {
                    using (Brush vLinesBrush = new SolidBrush(lineColor))
                    {
                        LayoutItemFrame.DrawPattern(g, vLinesBrush, FramePattern,
                            baseRectangle.Location, clientRoot, FrameLineWidthDot, Rotation, set);
                    }
                }
                else
                {
                    // With a radius, the frame is drawn as a solid round rectangle with a pen as
                    // wide as the frame line; FramePattern is not used on this path.
                    int frameLineWith = ((LayoutFileItemTable)mLayoutFileItem).FrameLineWidth;
                    RoundRect retVal = new RoundRect();
                    using (Pen framePen = new Pen(lineColor, frameLineWith))
                    {
                        retVal.LineColor = framePen;
                        retVal.Rectangle = new Rectangle(
                            (int)((frameLineWith / 2) + 0.5),
                            (int)((frameLineWith / 2) + 0.5),
                            baseFrame.Width,
                            baseFrame.Height);
                        // The radius is taken at the frame's centre line: a radius of 10 with a
                        // 3-dot frame gives (int)(10 - 1.5 + 0.5) = 9.
                        retVal.CornerRadius = (int)(radius - (frameLineWith / 2d) + 0.5);
                        retVal.DrawRoundRect(g);
                    }
                }
            }
            finally
            {
                g.Restore(sp);
            }
            // The message for the last drawing is set only in design mode. Sheet or section
            // problems take precedence over a circular reference; otherwise the message is
            // cleared.
            if (((!inHSheet) || (!inVSheet) || (!inHSection) || (!inVSection)) && (mode == EditMode.Design))
            {
                mLastDrawingMessage = GetOutOfSheetMessage(inHSheet, inVSheet, inHSection, inVSection);
            }
            else if ((!inReference) && (mode == EditMode.Design))
            {
                mLastDrawingMessage = string.Format(ErrorMessage.UnderlyingObjectReferenceCircular,
                    UnderlyingObject);
            }
            else
            {
                mLastDrawingMessage = null;
            }
            // The result carries the back colour and the line colour actually used, including
            // ErrorColor when it was chosen.
            return new DrawResult(BackColor, lineColor, string.Empty);
        }

        /// <summary>
        /// テーブルの縦線の矩形を、結合を反映してつなげた一覧として算出する。
        /// </summary>
        private Rectangle[] CalculateVerticalLines()
        {
            // Uses GetFrameDrawingRectangle directly, without the shift to the item origin that
            // DrawItem applies.
            Rectangle baseFrame = GetFrameDrawingRectangle();
            Rectangle[] allRectY = CalculateVerticalLines(baseFrame);

            List<Rectangle> results = new List<Rectangle>();
            List<Rectangle> bridgedRectY = new List<Rectangle>();
            for (int iX = 0; iX < allRectY.Length; iX++)
            {
                // Segments whose RightCombine flag is set are dropped; the flat index of allRectY
                // matches RightCombine's layout.
                if (!RightCombine[iX])
                {
                    results.Add(allRectY[iX]);
                }
            }
            // Each remaining segment not already inside an earlier joined line starts a new line
            // and absorbs every later segment with the same X whose top reaches its current
            // bottom. Segments are listed row by row, so a gap left by a dropped segment stops the
            // joining.
            for (int i = 0; i < results.Count; i++)
            {
                bool isIncludeMe = false;
                foreach (Rectangle bridgedY in bridgedRectY)
                {
                    if (bridgedY.Contains(results[i]))
                    {
                        isIncludeMe = true;
                        break;
                    }
                }
                if (!isIncludeMe)
                {
                    // i番目の長方形とX座標が重なっているものを探す
                    Rectangle bridged = results[i];
                    for (int j = i + 1; j < results.Count; j++)
                    {
                        Rectangle toBridge = results[j];
                        if (toBridge.X == bridged.X
                            && toBridge.Top <= bridged.Bottom)
                        {
                            bridged = Rectangle.Union(bridged, toBridge);
                        }
                    }
                    bridgedRectY.Add(bridged);
                }
            }
            return bridgedRectY.ToArray();
        }

        /// <summary>
        /// テーブルの縦線の矩形を算出する。
        /// </summary>
        /// <param name="frameRectangle">テーブルの内部矩形(枠線の内側)</param>
        /// <returns>テーブルの縦線の矩形</returns>
        protected Rectangle[] CalculateVerticalLines(Rectangle frameRectangle)
        {
            //
            //　テーブルの縦線を算出する場合 
            //　　・表の行数、列数
            //　　・表の四角から見て左から何列目か
            //　　・表の四角から見て上から何行目か
            //　　・棒線の幅
            //　　を取得してテーブルの縦線の矩形一覧を算出する。
            Rectangle[] rectangles =
                new Rectangle[(((LayoutFileItemTable)mLayoutFileItem).ColCount - 1) * ((LayoutFileItemTable)mLayoutFileItem).RowCount];
            // widths and heights hold the boundary offsets from GetVerticalX and GetHorizontalY,
            // each with one more entry than there are columns or rows.
            int[] widths = GetVerticalX(frameRectangle);
            int[] heights = GetHorizontalY(frameRectangle);
            int vLineWidth = VerticalLineWidthDot;
            int hLineWidth = HorizontalLineWidthDot;
            int rowCount = RowCount;    // テーブルの行数
            int colCount = ColCount;   // テーブルの列数
            for (int row = 0; row < rowCount; row++)
            {
                for (int col = 0; col < colCount - 1; col++)
                {
                    int idx = row * (colCount - 1) + col;
                    // 結合線の参照の為、一次元配列とする
                    rectangles[idx].X = frameRectangle.X + widths[col + 1] - vLineWidth / 2;
                    // Each segment spans its row and is centred on the column boundary, with X at
                    // the boundary minus half the vertical line width.
                    rectangles[idx].Y = frameRectangle.Y + heights[row];
                    rectangles[idx].Width = vLineWidth;
                    rectangles[idx].Height = heights[row + 1] - heights[row];
                    // Segments below the first row reach up by half the horizontal line width, so
                    // they meet the segment above across the horizontal line.
                    if (row > 0)
                    {
                        rectangles[idx].Y -= hLineWidth / 2;
                        rectangles[idx].Height += hLineWidth / 2;
                    }
                    if (row < rowCount - 1)
                    {
                        // ずっと、(hLineWidth/2) + (0.5)を入れていたが、hLineWidth＝１の時に有効にならず、うまく描画されない。
                        // hLineWidth/2 - 0.5　線が短くなる場合+2,+1,(0)線の場合 -1,-2で有効になるが、
                        // hLineWidth/2 + 0.5　線が短くなる場合+2,+1線の場合 -2,-3で有効になった
                        rectangles[idx].Height += Math.Max(0, (hLineWidth - 1) / 2);
                    }
                }
            }
            return rectangles;
        }

        /// <summary>
        /// テーブルの横線の矩形を、結合を反映してつなげた一覧として算出する。
        /// </summary>
        private Rectangle[] CalculateHorizontalLines()
        {
            Rectangle baseFrame = GetFrameDrawingRectangle();
            // The row counterpart of the parameterless CalculateVerticalLines: LowerCombine flags
            // drop segments, and segments on the same Y are joined while the next one's left edge
            // reaches the current right edge.
            Rectangle[] allRectX = CalculateHorizontalLines(baseFrame);

            List<Rectangle> results = new List<Rectangle>();
            List<Rectangle> bridgedRectX = new List<Rectangle>();
            for (int iX = 0; iX < allRectX.Length; iX++)
            {
                if (!LowerCombine[iX])
                {
                    results.Add(allRectX[iX]);
                }
            }
            for (int i = 0; i < results.Count; i++)
            {
                bool isIncludeMe = false;
                foreach (Rectangle bridgedY in bridgedRectX)
                {
                    if (bridgedY.Contains(results[i]))
                    {
                        isIncludeMe = true;
                        break;
                    }
                }
                if (!isIncludeMe)
                {
                    // i番目の長方形とY座標が重なっているものを探す
                    Rectangle bridged = results[i];
                    for (int j = i + 1; j < results.Count; j++)
                    {
                        Rectangle toBridge = results[j];
                        if (toBridge.Y == bridged.Y
                            && toBridge.Left <= bridged.Right)
                        {
                            bridged = Rectangle.Union(bridged, toBridge);
                        }
                    }
                    bridgedRectX.Add(bridged);
                }
            }
            return bridgedRectX.ToArray();
        }

        /// <summary>
        /// テーブルの横線の矩形を算出する。
        /// </summary>
        /// <param name="frameRectangle">テーブルの内部矩形(枠線の内側)</param>
        /// <returns>テーブルの横線の矩形</returns>
        private Rectangle[] CalculateHorizontalLines(Rectangle frameRectangle)
        {
            //テーブルの横線を算出する場合
            //・表の行数、列数
            //・表の四角から見て左から何列目か
            //・表の四角から見て上から何行目か
            //・棒線の幅
            //を取得してテーブルの横線の矩形一覧を算出する。
            Rectangle[] rectangles =
                new Rectangle[((LayoutFileItemTable)mLayoutFileItem).ColCount * (((LayoutFileItemTable)mLayoutFileItem).RowCount - 1)];
            int[] widths = GetVerticalX(frameRectangle);
            int[] heights = GetHorizontalY(frameRectangle);
            int vLineWidth = VerticalLineWidthDot;
            int hLineWidth = HorizontalLineWidthDot;
            int rowCount = RowCount;    // テーブルの行数
            int colCount = ColCount;   // テーブルの列数
            for (int row = 0; row < rowCount - 1; row++)
            {
                for (int col = 0; col < colCount; col++)
                {
                    // The index row × cols + col matches LowerCombine; each segment spans one
                    // column and is centred on the row boundary.
                    int idx = row * colCount + col;
                    // 結合線の参照の為、一次元配列とする
                    rectangles[idx].X = frameRectangle.X + widths[col];
                    rectangles[idx].Y = frameRectangle.Y + heights[row + 1] - hLineWidth / 2;
                    rectangles[idx].Width = widths[col + 1] - widths[col];
                    rectangles[idx].Height = hLineWidth;
                    // Segments right of the first column reach left by half the vertical line
                    // width and, except in the last column, right by (vLineWidth - 1) / 2,
                    // mirroring the vertical segments.
                    if (col > 0)
                    {
                        rectangles[idx].X -= vLineWidth / 2;
                        rectangles[idx].Width += vLineWidth / 2;
                    }
                    if (col < colCount - 1)
                    {
                        rectangles[idx].Width += Math.Max(0, (vLineWidth - 1) / 2);
                    }
                }
            }
            return rectangles;
        }
        #endregion

        #region ILayoutItem Member
        /// <summary>
        /// マス目を設定する
        /// </summary>
        public void SetDefaultCells()
        {
            // Writes every stored row height and column width in one transaction, without touching
            // the counts.
            LayoutUndoTransaction tr = StartTransaction();
            try
            {
                Rectangle rect = Rectangle;
                int[] rowArray = RowHeightDot;
                int[] columnArray = ColWidthDot;
                // テーブルの全部の行の高さの平均をとって、行の高さを均等に設定する。
                int avrHeight = (rect.Height - FrameLineWidthDot) / RowCount;
                // The sizes are the integer average of the inner size over the count, and the
                // derived last row or column takes the remainder: an inner height of 100 with 3
                // rows stores 33 and 33, leaving 34 for the last row.
                int avrWidth = (rect.Width - FrameLineWidthDot) / ColCount;
                for (int i = 0; i < rowArray.Length; i++)
                {
                    SetFieldValue(tr, mLayoutFileItem, "RowHeight", i, avrHeight);
                }
                for (int i = 0; i < columnArray.Length; i++)
                {
                    SetFieldValue(tr, mLayoutFileItem, "ColWidth", i, avrWidth);
                }
            }
            finally
            {
                CommitTransaction(tr);
            }
        }

        /// <summary>
        /// 角丸め用の矩形一覧を取得する。
        /// </summary>
        /// <remarks>
        /// 角丸めの矩形のみ対応の為に使用する。
        /// </remarks>
        private Rectangle[] GetFrameRectangles()
        {
            // Returns the whole item rectangle as the only entry when the frame is square or a
            // full circle; in every other case the list stays empty.
            List<Rectangle> rectangles = new List<Rectangle>();
            int radius = CornerRadiusDot;
            Rectangle rect = Rectangle;
            if ((radius == 0) || ((radius * 2 >= rect.Height) && (radius * 2 >= rect.Width)))
            {
                int left = rect.X;
                int top = rect.Y;
                int width = rect.Width;
                int height = rect.Height;
                Rectangle tmp = new Rectangle(left, top, width, height);
                rectangles.Add(tmp);
            }
            return rectangles.ToArray();
        }

        /// <summary>
        /// 角丸め用の矩形を取得する。
        /// </summary>
        /// <param name="type">半円か円弧全体か(位置で判断する)</param>
        /// <remarks>
        /// 角丸めの矩形のみ対応の為に使用する。
        /// </remarks>
        private Rectangle GetFrameArcRectangles(RoundRectPosType type)
        {
            Rectangle retval;
            // A zero radius gives an empty rectangle. Otherwise a RoundRect set up with the frame
            // width, item rectangle and radius supplies the piece named by type.
            if (CornerRadiusDot == 0)
            {
                retval = new Rectangle();
            }
            else
            {
                RoundRect shape = new RoundRect();
                shape.LineWidth = FrameLineWidthDot;
                shape.Rectangle = Rectangle;
                shape.CornerRadius = CornerRadiusDot;
                retval = shape.GetRoundRect(type);
            }
            return retval;
        }

        /// <summary>
        /// テーブルを構成する矩形一覧を取得する。
        /// </summary>
        /// <param name="frameRectangle">枠線の矩形一覧(座標が相対座標)</param>
        /// <param name="verticalLines">縦線の矩形一覧(座標が相対座標)</param>
        /// <param name="horizontalLines">横線の矩形一覧(座標が相対座標)</param>
        /// <returns>角丸めの種類</returns>
        public RoundRectType GetTableRectangles(out Rectangle[] frameRectangle,
            out Rectangle[] verticalLines, out Rectangle[] horizontalLines)
        {
            // Both line lists come from the joined variants that respect the combine flags; the
            // frame pieces and shape kind come from the private overload.
            verticalLines = CalculateVerticalLines();
            horizontalLines = CalculateHorizontalLines();
            return GetFrameRectangles(out frameRectangle);
        }

        /// <summary>
        /// 枠線を構成する矩形一覧を取得する。
        /// </summary>
        /// <param name="frameRectangle">枠線の矩形一覧(座標が相対座標)</param>
        /// <returns>角丸めの種類</returns>
        private RoundRectType GetFrameRectangles(out Rectangle[] frameRectangle)
        {
            RoundRectType retval;
            List<Rectangle> retvalList = new List<Rectangle>();
            Rectangle rect = Rectangle;
            int radius = CornerRadiusDot;
            // The shape is chosen by comparing twice the radius with the item size. A 100×40 item
            // with radius 20 has 40 ≥ the height but less than the width, so it is a horizontal
            // oval split into two semicircles plus the top and bottom edges.
            if (radius == 0)
            {
                retval = RoundRectType.Square;
                frameRectangle = GetFrameRectangles();
            }
            else if ((radius * 2 >= rect.Height) && (radius * 2 >= rect.Width))
            {
                // When the diameter covers both dimensions, the frame is a circle and is returned
                // as the single item rectangle.
                retval = RoundRectType.Circle;
                frameRectangle = GetFrameRectangles();
            }
            else if (radius * 2 >= rect.Height)
            {
                retval = RoundRectType.HorizontalOval;
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.LeftSemicircle));
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.RightSemicircle));
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.Top));
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.Bottom));
                frameRectangle = retvalList.ToArray();
            }
            else if (radius * 2 >= rect.Width)
            {
                retval = RoundRectType.VerticalOval;
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.TopSemicircle));
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.BottomSemicircle));
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.Left));
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.Right));
                frameRectangle = retvalList.ToArray();
            }
            else
            {
                // Otherwise the frame splits into four corner arcs and four straight edges.
                retval = RoundRectType.RoundedCorner;
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.TopLeft));
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.TopRight));
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.BottomLeft));
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.BottomRight));
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.Top));
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.Bottom));
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.Left));
                retvalList.Add(GetFrameArcRectangles(RoundRectPosType.Right));
                frameRectangle = retvalList.ToArray();
            }
            return retval;
        }

        /// <summary>
        /// レイアウトファイルアイテムクラスのインスタンスを作成する。
        /// </summary>
        protected override LayoutFileItem CreateLayoutFileItem()
        {
            // The item's stored form is a LayoutFileItemTable; every cast of mLayoutFileItem in
            // this class relies on that.
            return new LayoutFileItemTable();
        }

        /// <summary>
        /// 使用するプリンタを変更する。
        /// </summary>
        /// <param name="newDeviceInfo">使用予定のプリンタの装置情報。</param>
        /// <returns>変更結果を示すメッセージ。</returns>
        public override OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
        {
            OperationMessageCollection messages = new OperationMessageCollection();
            // Nothing is converted when both the printer number and the input device type are
            // unchanged.
            if ((newDeviceInfo.PrinterInfo.No != PrinterNo)
                || (newDeviceInfo.InputDeviceInfo.DeviceTypeString != InputDeviceType))
            {
                LayoutUndoTransaction tr = StartTransaction();
                try
                {
                    // The old device info is looked up from the item's current printer number and
                    // input device type, to get the old head density.
                    DeviceInfo oldDeviceInfo = DeviceInfo.GetDeviceInfo(PrinterNo, InputDeviceType);
                    PrinterInfo orgPrinterInfo = oldDeviceInfo.PrinterInfo;
                    PrinterInfo newPrinterInfo = newDeviceInfo.PrinterInfo;
                    // Every dot size is rescaled through ChangeDensity using the old and new head
                    // densities; line widths are also kept within the new printer's line width
                    // limits.
                    float orgValue = orgPrinterInfo.BasicInfo.HeadDensity;
                    float newValue = newPrinterInfo.BasicInfo.HeadDensity;
                    // 枠線の幅は、ドットサイズ変換を行う。
                    LayoutFileItemTable fileItemTable = (LayoutFileItemTable)mLayoutFileItem;
                    PrinterLineInfo lineInfo = newPrinterInfo.LineInfo;
                    int frameLineWidth = ChangeDensity(fileItemTable.FrameLineWidth, orgValue, newValue,
                        lineInfo.LineWidthMin, lineInfo.LineWidthMax);
                    int horizontalLineWidth = ChangeDensity(fileItemTable.HorizontalLineWidth, orgValue, newValue,
                        lineInfo.LineWidthMin, lineInfo.LineWidthMax);
                    int verticalLineWidth = ChangeDensity(fileItemTable.VerticalLineWidth, orgValue, newValue,
                        lineInfo.LineWidthMin, lineInfo.LineWidthMax);
                    // 四隅の半径は、ドットサイズ変換を行う。
                    PrinterArcInfo arcInfo = newPrinterInfo.ArcInfo;
                    // The radius uses its own conversion and the new printer's radius limits. A
                    // positive radius that comes out as 0 adds a warning naming the property's
                    // parameter.
                    int cornerRadius = ChangeDensityCornerRadius(fileItemTable.CornerRadius, orgValue, newValue,
                        arcInfo.RadiusMin, arcInfo.RadiusMax);
                    if ((fileItemTable.CornerRadius > 0)
                        && (cornerRadius == 0))
                    {
                        // 四隅の半径が指定されていたが、変更の結果が0になった。
                        System.ComponentModel.PropertyDescriptor prop =
                            TypeDescriptorUtility.GetProperty(this, "CornerRadius", false);
                        string pName = PropertyInputCheck.GetParameterName(prop);
                        string message = string.Format(MessageString.ChangePrinterCornerRadiusUnavailable, pName);
                        OperationMessage addMessage = new OperationMessage(MessageSeverity.Warning, Name,
                            string.Empty, message);
                        messages.Add(addMessage);
                    }
                    // テーブルの列幅は、ドットサイズ変換を行う。
                    int[] colWidth = new int[fileItemTable.ColWidth.Length];
                    for (int i = 0; i < colWidth.Length; i++)
                    {
                        // Column widths and row heights are rescaled without limits by passing the
                        // full int range.
                        colWidth[i] = ChangeDensity(fileItemTable.ColWidth[i], orgValue, newValue,
                            int.MinValue, int.MaxValue);
                    }
                    // テーブルの行の高さは、ドットサイズ変換を行う。
                    int[] rowHeight = new int[fileItemTable.RowHeight.Length];
                    for (int i = 0; i < rowHeight.Length; i++)
                    {
                        rowHeight[i] = ChangeDensity(fileItemTable.RowHeight[i], orgValue, newValue,
                            int.MinValue, int.MaxValue);
                    }
                    // レイアウトファイルアイテムの元テーブルにドットサイズ変換したテーブルの幅と高さを設定する。
                    SetFieldValue(tr, mLayoutFileItem, "FrameLineWidth", frameLineWidth);
                    SetFieldValue(tr, mLayoutFileItem, "HorizontalLineWidth", horizontalLineWidth);
                    SetFieldValue(tr, mLayoutFileItem, "VerticalLineWidth", verticalLineWidth);
                    SetFieldValue(tr, mLayoutFileItem, "CornerRadius", cornerRadius);
                    SetFieldValue(tr, mLayoutFileItem, "ColWidth", colWidth);
                    SetFieldValue(tr, mLayoutFileItem, "RowHeight", rowHeight);
                    // 基底クラスの処理。
                    OperationMessageCollection baseMessages = base.ChangePrinter(newDeviceInfo);
                    if (baseMessages != null)
                    {
                        messages.AddRange(baseMessages);
                    }
                }
                finally
                {
                    CommitTransaction(tr);
                }
            }
            return messages;
        }
        #endregion
    }
}
