/*
 * Draws a scaled preview of one label or tag sheet onto a GDI+ Graphics. Millimetre values from
 * LayoutSettings become pixels through the printer's MmToPixel, using the Graphics DPI and a zoom
 * factor. The constructor stores the Graphics, settings, origin and zoom. The geometry properties
 * recompute from the settings on every read, and the Draw methods use them. Domain edges and
 * section borders are offsets from the sheet's top-left corner, so drawing code adds the sheet
 * rectangle's X or Y before use.
 */
using System.Collections.Generic;
using System.Drawing;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements {
public class LayoutSheet {
    #region Static Fields

    /// <summary>
    /// Shared by all instances. The constructor copies these into per-instance fields, so changing
    /// a default affects only sheets built afterwards.
    /// </summary>
    private static Color mDefaultDomainBorderColor = Color.Blue;
    private static Color mDefaultInvalidAreaColor = Color.LightPink;

    #endregion

    #region Fields

    private Color mBackColor;
    private Color mLineColor;
    /// <summary>
    /// Not set by the constructor, so it stays 0 until LineWidth is assigned.
    /// </summary>
    private float mLineWidth;
    private Color mDomainBorderColor;
    private Color mInvalidAreaColor;
    /// <summary>
    /// Serves as both the drawing target and the source of DpiX and DpiY for every mm-to-pixel
    /// conversion.
    /// </summary>
    private Graphics mGraphics;
    private LayoutSettings mLayoutSettings;
    /// <summary>
    /// Pixel position of the sheet's top-left corner. Every rectangle and line drawn here is placed
    /// relative to it.
    /// </summary>
    private PointF mOrigin;
    private float mZoom;
    #endregion

    #region Constructors

    public LayoutSheet(Graphics g, LayoutSettings layoutSettings, PointF origin, float zoom) {
        mBackColor = Color.White;
        mLineColor = Color.Black;
        mDomainBorderColor = DefaultDomainBorderColor;
        mInvalidAreaColor = DefaultInvalidAreaColor;
        mGraphics = g;
        mLayoutSettings = layoutSettings;
        mOrigin = origin;
        mZoom = zoom;
    }
    #endregion

    #region Public Properties
    public static Color DefaultDomainBorderColor {
        get { return mDefaultDomainBorderColor; }
        set {
            mDefaultDomainBorderColor = value;
        }
    }
    public static Color DefaultInvalidAreaColor {
        get { return mDefaultInvalidAreaColor; }
        set {
            mDefaultInvalidAreaColor = value;
        }
    }

    public Color BackColor {
        get { return mBackColor; }
        set {
            this.mBackColor = value;
        }
    }

    public Color LineColor {
        get { return mLineColor; }
        set {
            this.mLineColor = value;
        }
    }

    public float LineWidth {
        get { return mLineWidth; }
        set {
            this.mLineWidth = value;
        }
    }

    public Color DomainBorderColor {
        get { return mDomainBorderColor; }
        set {
            this.mDomainBorderColor = value;
        }
    }
    public Color InvalidAreaColor {
        get { return mInvalidAreaColor; }
        set {
            this.mInvalidAreaColor = value;
        }
    }
    /// <summary>
    /// Width uses DpiX and height uses DpiY. The height adds LabelMarginV to SheetHeight before
    /// converting, so a 40 mm sheet with a 2 mm margin converts 42 mm.
    /// </summary>
    public RectangleF SheetRectangle {
        get {
            var pInfo = mLayoutSettings.PrinterInfo;
            var basicInfo = pInfo.BasicInfo;
            var pw = basicInfo.MmToPixel((float)mLayoutSettings.SheetWidth, mGraphics.DpiX, mZoom);
            var ph = basicInfo.MmToPixel((float)mLayoutSettings.SheetHeight + (float)mLayoutSettings.LabelMarginV, mGraphics.DpiY, mZoom);
            var rect = new RectangleF(mOrigin.X, mOrigin.Y, pw, ph);
            return rect;
        }
    }
    /// <summary>
    /// An all-zero rectangle for every sheet type except CenterHoleTag, which lets DrawSheet skip
    /// the hole through IsEmpty.
    /// </summary>
    public RectangleF HoleRectangle {
        get {
            RectangleF hole;
            var pInfo = mLayoutSettings.PrinterInfo;
            var basicInfo = pInfo.BasicInfo;

            if (mLayoutSettings.SheetType != SheetTypes.CenterHoleTag) hole = new RectangleF(0, 0, 0, 0);
            else {
                var sheetRect = SheetRectangle;
                var holeDia = mLayoutSettings.HoleDiameter;

                // Centres the hole horizontally and places its vertical centre CutPosition
                // millimetres below the sheet top. For example, a 6 mm hole with CutPosition 10
                // starts 7 mm down and is 6 mm square. Half the diameter is taken in decimal
                // before the cast.
                var xo = sheetRect.X + sheetRect.Width / 2 - pInfo.BasicInfo.MmToPixel((float)(holeDia / 2.0M), mGraphics.DpiX, mZoom);
                var yo = sheetRect.Y + pInfo.BasicInfo.MmToPixel((float)(mLayoutSettings.CutPosition - holeDia / 2.0M), mGraphics.DpiY, mZoom);

                var wh = basicInfo.MmToPixel((float)holeDia, mGraphics.DpiX, mZoom);
                var hh = basicInfo.MmToPixel((float)holeDia, mGraphics.DpiY, mZoom);

                hole = new RectangleF(xo, yo, wh, hh);
            }
            return hole;
        }
    }

    /// <summary>
    /// Returns a pixel offset from the sheet's left edge, not an absolute x. DomainRight, DomainTop
    /// and DomainBottom work the same way, with top and bottom converted using DpiY.
    /// </summary>
    public float DomainLeft {
        get {
            var pInfo = mLayoutSettings.PrinterInfo;
            var basicInfo = pInfo.BasicInfo;
            var left = basicInfo.MmToPixel((float)mLayoutSettings.DomainLeft, mGraphics.DpiX, mZoom);
            return left;
        }
    }

    public float DomainRight {
        get {
            var pInfo = mLayoutSettings.PrinterInfo;
            var basicInfo = pInfo.BasicInfo;
            var right = basicInfo.MmToPixel((float)mLayoutSettings.DomainRight, mGraphics.DpiX, mZoom);
            return right;
        }
    }

    public float DomainTop {
        get {
            var pInfo = mLayoutSettings.PrinterInfo;
            var basicInfo = pInfo.BasicInfo;
            var top = basicInfo.MmToPixel((float)mLayoutSettings.DomainTop, mGraphics.DpiY, mZoom);
            return top;
        }
    }

    public float DomainBottom {
        get {
            var pInfo = mLayoutSettings.PrinterInfo;
            var basicInfo = pInfo.BasicInfo;
            var bottom = basicInfo.MmToPixel((float)mLayoutSettings.DomainBottom, mGraphics.DpiY, mZoom);
            return bottom;
        }
    }
    /// <summary>
    /// Offsets are cumulative section heights from the sheet top. For Divided3 with sections of 20
    /// and 15 mm, the offsets are 20 and 35 mm, converted to pixels. Any other sheet type gives an
    /// empty array.
    /// </summary>
    public float[] SectionBorders {
        get {
            var result = new List<float>();
            var pInfo = mLayoutSettings.PrinterInfo;
            var basicInfo = pInfo.BasicInfo;
            var st = mLayoutSettings.SheetType;
            var pos = 0f;
            if (st == SheetTypes.IntermediateImarkDivided2 || st == SheetTypes.IntermediateImarkDivided3 || 
            st == SheetTypes.IntermediateImarkDivided4) {
                pos += (float)mLayoutSettings.Section1Height;
                var p = basicInfo.MmToPixel(pos, mGraphics.DpiY, mZoom);
                result.Add(p);
                }
            if (st == SheetTypes.IntermediateImarkDivided3 || st == SheetTypes.IntermediateImarkDivided4) {
                pos += (float)mLayoutSettings.Section2Height;
                var p = basicInfo.MmToPixel(pos, mGraphics.DpiY, mZoom);
                result.Add(p);
                }
            if (st == SheetTypes.IntermediateImarkDivided4) {
                pos += (float)mLayoutSettings.Section3Height;
                var p = basicInfo.MmToPixel(pos, mGraphics.DpiY, mZoom);
                result.Add(p);
            }
            return result.ToArray();
        }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Only ImarkLabel, GapLabel and RAngleTag get rounded corners, and only when NonSeparatorLabel
    /// is false. Every other type is drawn as a plain filled and outlined rectangle.
    /// </summary>
    public void DrawSheet(Color baseColor) {
        bool isRoundSheet;
        var sheetType = mLayoutSettings.SheetType;
        switch (sheetType) {
            case SheetTypes.ImarkLabel:
            case SheetTypes.GapLabel:
            case SheetTypes.RAngleTag:
                isRoundSheet = !mLayoutSettings.NonSeparatorLabel;
                break;
            default:
                isRoundSheet = false;
                break;
        }

        if (isRoundSheet) {
            var rr = new RoundRect();
            using (var lpen = new Pen(mLineColor, mLineWidth)) {
                rr.BackColor = mBackColor;
                rr.LineColor = lpen;
                rr.Rectangle = SheetRectangle;
                // The radius is a fixed 10 pixels times zoom, not a millimetre value.
                // DrawInvalidLine uses the same radius for its arc test.
                rr.CornerRadius = 10f * mZoom;
                rr.FillRoundRect(mGraphics);
                rr.DrawRoundRect(mGraphics);
            }
            
        } else {
            var sheetRect = SheetRectangle;
            using (Brush bb = new SolidBrush(BackColor)) {
                mGraphics.FillRectangle(bb, sheetRect);
            }
            using (var pen = new Pen(LineColor, LineWidth)) {
                mGraphics.DrawRectangle(pen, sheetRect.X, sheetRect.Y, sheetRect.Width, sheetRect.Height);
            }
        }
        // The hole is outlined and then filled with the caller's colour, so the sheet's fill does
        // not show inside it.
        var hole = HoleRectangle;
        if (!hole.IsEmpty) {
            using (var pen = new Pen(mLineColor, mLineWidth)) {
                mGraphics.DrawEllipse(pen, hole);
            }
            using (Brush bb = new SolidBrush(baseColor)) {
                mGraphics.FillEllipse(bb, hole);
            };
        }
    }
    /// <summary>
    /// Draws domain limits in the border colour. Vertical lines are drawn at the left and right
    /// edges, and a horizontal line is drawn at the bottom only when variable labels are on.
    /// </summary>
    public void DrawInvalidLine() {
        var pInfo = mLayoutSettings.PrinterInfo;
        var basicInfo = pInfo.BasicInfo;

        var sm = SheetRectangle;
        var left = DomainLeft;
        var right = DomainRight;
        var trueBottom = DomainBottom + sm.Top;

        var rr = new RoundRect();
        rr.Rectangle = sm;
        rr.CornerRadius = 10f * mZoom;

        // 縦線（右）
        var gLineMargin = basicInfo.MmToPixel((float)(mLayoutSettings.LabelGapV / 2), mGraphics.DpiY, mZoom);
        // The pixel offset is converted back to millimetres so OnMount can test it. The line is
        // drawn only when that test passes.
        var lineRight = basicInfo.PixelToMm(right, mGraphics.DpiX, mZoom);
        if (mLayoutSettings.OnMount(lineRight)) {
            // By default the vertical lines run past the sheet's top and bottom by half of
            // LabelGapV. For RAngleTag, that margin is replaced by the negated GetOutsideofArc
            // value for this x offset, computed against the same rounded rectangle.
            if (mLayoutSettings.SheetType == SheetTypes.RAngleTag) {
                gLineMargin = -rr.GetOutsideofArc(right);
            }

            using (var pen = new Pen(mDomainBorderColor)) {
                mGraphics.DrawLine(pen, sm.X + right, sm.Y - gLineMargin, sm.X + right, sm.Bottom + gLineMargin);
            }
        }

        // 縦線（左）
        var lineLeft = basicInfo.PixelToMm(left, mGraphics.DpiX, mZoom);
        // This check repeats the right-edge logic. The RAngleTag branch recomputes the margin for
        // the left offset, so the value set for the right line is not carried over.
        if (mLayoutSettings.OnMount(lineLeft)) {
            if (mLayoutSettings.SheetType == SheetTypes.RAngleTag) {
                gLineMargin = -rr.GetOutsideofArc(left);
            }

            using (var pen = new Pen(mDomainBorderColor)) {
                mGraphics.DrawLine(pen, sm.X + left, sm.Y - gLineMargin, sm.X + left, sm.Bottom + gLineMargin);
            }
        }

        // 横線
        if (mLayoutSettings.IsEnabledVariableLabel) {
            // Requires the domain bottom to sit more than half a pixel above the sheet bottom.
            // This skips a line that would coincide with the sheet's own edge.
            if (sm.Bottom - trueBottom > 0.5f) {
                using (var pen = new Pen(mDomainBorderColor)) {
                    mGraphics.DrawLine(pen, sm.X, trueBottom, sm.X + sm.Width, trueBottom);
                }
            }
        }
    }

    /// <summary>
    /// Draws a dashed line (3 on, 2 off) across the full sheet width at each section offset.
    /// Nothing is drawn for undivided sheet types.
    /// </summary>
    public void DrawSectionBorder() {
        var sm = SheetRectangle;
        var secBorders = SectionBorders;
        if (secBorders.Length > 0) {
            using (var pen = new Pen(mDomainBorderColor)) {
                pen.DashPattern = new float[] { 3, 2 };
                foreach (var i in secBorders) {
                    float p = (float)i;
                    mGraphics.DrawLine(pen, sm.X, sm.Y + p, sm.Right, sm.Y + p);
                }
            }
        }
    }

    public void DrawLabelBorder() {
        if (mLayoutSettings == null) { return; }
        // Proceeds only for non-separator labels or journal paper. For all other sheets it returns
        // without drawing.
        if (!mLayoutSettings.NonSeparatorLabel && !mLayoutSettings.IsJournalPaper) { return; }
        var pInfo = mLayoutSettings.PrinterInfo;
        var basicInfo = pInfo.BasicInfo;
        var sheetRect = SheetRectangle;
        // A fixed 3 mm, converted with DpiY, by which the dashed line extends past the left and
        // right sides of the sheet.
        var marginV = basicInfo.MmToPixel(3, mGraphics.DpiY, mZoom);

        // 横線
        using (var pen = new Pen(mDomainBorderColor, 5)) {
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            // A 5-pixel dashed line along the bottom edge of the sheet rectangle. That edge
            // includes LabelMarginV.
            mGraphics.DrawLine(pen, sheetRect.X - marginV, sheetRect.Y + sheetRect.Height, sheetRect.Right + marginV, sheetRect.Y + sheetRect.Height);
        }
    }

    /// <summary>
    /// When variable labels are off, fills the bands above DomainTop and below DomainBottom with
    /// the invalid-area colour. Because these fills paint over the sheet edge, the outline is
    /// redrawn afterwards, but only if at least one band was filled.
    /// </summary>
    public void DrawInvalidAreaForNonSeparaterLabel() {
        var isInvalid = false;
        var pInfo = mLayoutSettings.PrinterInfo;
        var basicInfo = pInfo.BasicInfo;

        var sm = SheetRectangle;

        if (!mLayoutSettings.IsEnabledVariableLabel) {
            var top = DomainTop + sm.Top;
            // Adding and then subtracting sm.Top leaves DomainTop itself. The top band is filled
            // only when the domain starts more than half a pixel below the sheet top.
            if (top - sm.Top > 0.5f) {
                using (Brush bb = new SolidBrush(mInvalidAreaColor)) {
                    var rect = new RectangleF(sm.X, sm.Y, sm.Width, (top - sm.Top));
                    mGraphics.FillRectangle(bb, rect);
                }
                isInvalid = true;
            }
            var bottom = DomainBottom + sm.Top;
            // The bottom band runs from the domain bottom to the sheet bottom, including any
            // LabelMarginV. It is filled only when that gap exceeds half a pixel.
            if (sm.Bottom - bottom > 0.5f) {
                using (Brush bb = new SolidBrush(mInvalidAreaColor)) {
                    var rect = new RectangleF(sm.X, bottom, sm.Width, sm.Bottom - bottom);
                    mGraphics.FillRectangle(bb, rect);
                }
                isInvalid = true;
            }
        }

        if (isInvalid) {
            using (var pen = new Pen(LineColor, LineWidth)) {
                mGraphics.DrawRectangle(pen, sm.X, sm.Y, sm.Width, sm.Height);
            }
        }
    }
    #endregion
  }
}
