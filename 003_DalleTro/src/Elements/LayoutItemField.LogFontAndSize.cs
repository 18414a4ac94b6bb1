/*
 * Works out how a layout field's text is sized, coloured, framed and drawn, turning its font
 * settings into a GDI LOGFONT for either a Windows font or a printer font number with zoom and
 * outline sizes. DrawItemText renders text with a LOGFONT passed in, such as one from GetLogFont
 * or GetDefaultLogFont, which call GetPrinterLogFont for printer fonts. SetSize measures the
 * field's edit text with GetTextExtent and stores Width and Height. SetSizeDestinationItems then
 * resizes the fields that receive data from this one, keeping a shared exclusion list so no field
 * is revisited. Property writes go through SetFieldValue inside undo transactions that are
 * committed in finally blocks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using System.Security.Permissions;


using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Undo;

namespace DalleTro.Elements
{
    public abstract partial class LayoutItemField : LayoutItem
    {
        #region プロパティとメソッド

        /// <summary>
        /// True only for printer fonts when the printer supports area definition or the input
        /// device supports character wrap, and the alignment is not Left. A null PrinterInfo or
        /// InputDeviceInfo counts as no support, and Windows fonts or unknown font types always
        /// give false.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsAreaDefined
        {
            get
            {
                switch (FontType)
                {
                case FontTypes.PrinterFont:
                    bool? isAvailableAreaDefinition = PrinterInfo?.ModificationInfo.IsAvailableAreaDefinition;
                    bool? isAvailableCharacterWrap = InputDeviceInfo?.ExtendedCommandInfo.IsAvailableCharacterWrap;
                    // Example: the device supports character wrap but the printer lacks area
                    // definition. With Center alignment the result is true; with Left alignment it
                    // is false whatever the support.
                    return ((isAvailableAreaDefinition ?? false) || (isAvailableCharacterWrap ?? false)) && (HorizontalAlignment != HorizontalAlignmentTypes.Left);
                case FontTypes.WindowsFont:
                default:
                    return false;
                }
            }
        }

        /// <summary>
        /// A narrower test than IsAreaDefined. The printer itself must support area definition,
        /// because character wrap alone is not enough here, and the compatibility text-editing
        /// switch can turn it off.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsAreaDefinedForCommand
        {
            get
            {
                bool isAvailableAreaDefinition = PrinterInfo?.ModificationInfo.IsAvailableAreaDefinition ?? false;
                // Example: no printer area definition, input device wraps, alignment Right.
                // IsAreaDefined is true, but this is false because the first operand already
                // fails.
                bool isAreaDefinedForCommand = isAvailableAreaDefinition && IsAreaDefined;
                if (isAreaDefinedForCommand)
                {
                    // For fonts where LorveVel-compatible text editing is possible, switching it on
                    // turns off the area command.
                    if (IsOutlineFont || IsEnabledTextEditingForLorveVelCompatibility)
                    {
                        isAreaDefinedForCommand &= !TextEditingForLorveVelCompatibility;
                    }
                }
                return isAreaDefinedForCommand;
            }
        }

        /// <summary>
        /// Only Windows fonts are free-sized. SetSize always remeasures printer-font fields, but
        /// remeasures Windows-font fields only when forced or when AutoAdjust is on.
        /// </summary>
        [Browsable(false)]
        public virtual bool FreeSize
        {
            get
            {
                switch (FontType)
                {
                case FontTypes.PrinterFont:
                    return false;
                case FontTypes.WindowsFont:
                    return true;
                default:
                    return false;
                }
            }
        }

        /// <summary>
        /// Turns a zero-based index into a one-based property name: 0 gives "Join1" and 2 gives
        /// "Join3". The invariant culture keeps the digits the same on every locale.
        /// </summary>
        public static string GetJoinPropertyName(int index)
        {
            string join_no = (index + 1).ToString("D", CultureInfo.InvariantCulture);
            string name = "Join" + join_no;
            return name;
        }

        /// <summary>
        /// Rejects fields that have nothing to print before asking the base class. For Text fields,
        /// empty text with no filling skips the base check entirely, and the answer depends only on
        /// Printable and DataSet.
        /// </summary>
        public override bool IsPrintableItem(EditMode mode)
        {
            switch (DataType)
            {
            case DataTypes.Text:
                if (Length <= 0) {
                    return false;
                }
                if (String.IsNullOrEmpty(Text) && Filling == FillingTypes.NotFill)
                {
                    return (Printable && DataSet);
                } else
                {
                    return base.IsPrintableItem(mode);
                }
            // An empty binary payload is never printable, whatever the base class would say.
            case DataTypes.BinaryData:
                if (BinaryData.Length <= 0)
                {
                    return false;
                }
                return base.IsPrintableItem(mode);
            // Input, joined and reference fields all need a positive Length before the base rules
            // apply.
            case DataTypes.Input:
            case DataTypes.Joined:
            case DataTypes.Reference:
                if (Length <= 0)
                {
                    return false;
                }
                return base.IsPrintableItem(mode);
            default:
                return base.IsPrintableItem(mode);
            }
        }

        /// <summary>
        /// Validates and stores the value in one undo transaction. The commit runs in finally, so
        /// it still happens when a check throws. For fixed Input fields the checks see Text +
        /// value, but only value is stored and Text is kept. Example: Text "AB" and value "12" are
        /// checked as "AB12", and mInputValue becomes "12".
        /// </summary>
        public override void SetInputValueWithCheck(string value, bool testPrint)
        {
            LayoutUndoTransaction transaction = StartTransaction();
            try
            {
                string str;
                if (DataType == DataTypes.Input && TextUseage == TextUseageTypes.Fixed)
                {
                    str = Text + value;
                }
                else
                {
                    str = value;
                }

                // The emulator check gets only the new value, while the text check gets the
                // combined string built above.
                PropertyInputCheck.CheckInputEmulator(value, this, Name, testPrint);
                PropertyInputCheck.CheckInputText(str, this, true, Name, false);

                // Both branches store mInputValue. Only the non-fixed branch also overwrites Text,
                // so the fixed prefix survives.
                if (DataType == DataTypes.Input && TextUseage == TextUseageTypes.Fixed)
                {
                    SetFieldValue(transaction, this, "mInputValue", value);
                }
                else
                {
                    SetFieldValue(transaction, this, "mInputValue", value);
                    this.Text = value;
                }
            }
            finally
            {
                CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Builds "name, size+unit" and, when any style bit is set, appends ", label=" followed by
        /// the style names in Bold, Italic, Underline, Strikeout order, separated by ", ". The size
        /// goes through decimal and the invariant culture, so 10.5 always prints as "10.5" with a
        /// dot.
        /// </summary>
        public static string FormatWindowsFontDisplayString(string fontName, float sizeInPoints, FontStyle style)
        {
            string stringFontType =  fontName;
            stringFontType += ", ";
            stringFontType += ((decimal)sizeInPoints).ToString(CultureInfo.InvariantCulture);
            stringFontType += DisplayString.FontSizeUnitPt;

            bool isFirstStyleString = true;
            // Regular is zero, so a plain font gets no style section at all. isFirstStyleString
            // suppresses the separator before the first style name only.
            if (style != 0)
            {
                isFirstStyleString = true;
                stringFontType += ", ";
                stringFontType += DisplayString.DisplayNameFieldFontStyle;
                stringFontType += '=';
                if ((style & FontStyle.Bold) == FontStyle.Bold)
                {
                    if (!isFirstStyleString) stringFontType += ", ";
                    stringFontType += DisplayString.DisplayNameFieldFontBold;
                    isFirstStyleString = false;
                }
                if ((style & FontStyle.Italic) == FontStyle.Italic)
                {
                    if (!isFirstStyleString) stringFontType += ", ";
                    stringFontType += DisplayString.DisplayNameFieldFontItalic;
                    isFirstStyleString = false;
                }
                if ((style & FontStyle.Underline) == FontStyle.Underline)
                {
                    if (!isFirstStyleString) stringFontType += ", ";
                    stringFontType += DisplayString.DisplayNameFieldFontUnderline;
                    isFirstStyleString = false;
                }
                if ((style & FontStyle.Strikeout) == FontStyle.Strikeout)
                {
                    if (!isFirstStyleString) stringFontType += ", ";
                    stringFontType += DisplayString.DisplayNameFieldFontStrikeOut;
                    isFirstStyleString = false;
                }
            }

            return stringFontType;
        }

        /// <summary>
        /// Non-printable fields always get NoPrintColor. For printable fields, the barcode-search
        /// colour takes precedence except on errors. Otherwise the edit result chooses between the
        /// no-data colour (design mode only), the error colour and the print colour.
        /// </summary>
        public virtual Color GetDrawingColor(EditMode mode, EditField.EditResultType editResult)
        {
            Color drawingColor;

            if (Printable)
            {
                // In design mode, a field used for barcode search gets its own colour, unless
                // editing failed, in which case the error colour wins.
                if (editResult != EditField.EditResultType.Error && mode == EditMode.Design && IsSearchBarcode)
                {
                    drawingColor = SearchBarcodeColor;
                }
                else
                {
                    switch (editResult)
                    {
                    case EditField.EditResultType.NoData:
                    case EditField.EditResultType.Input:
                        // Missing or pending input is marked with the no-data colour only while
                        // editing in design mode. In other modes it draws like printed text.
                        drawingColor = (mode == EditMode.Design) ? NoDataColor : PrintColor;
                        break;
                    case EditField.EditResultType.Error:
                        drawingColor = ErrorColor;
                        break;
                    case EditField.EditResultType.DumpDefaultInputValue:
                    // DumpDefaultInputValue, Normal and any unlisted result all draw in the print
                    // colour.
                    default:
                        drawingColor = PrintColor;
                        break;
                    }
                }
            }
            else
            {
                drawingColor = NoPrintColor;
            }

            return drawingColor;
        }

        /// <summary>
        /// True only when a project finder exists, the tool type is ELabeDesigner, the project is
        /// not in the interchangeable search-barcode mode, and the project is a preset table
        /// project. Without a finder it returns false.
        /// </summary>
        public bool IsSearchBarcodePresetTableField()
        {
            bool isSearchBarcodePresetTableField = false;
            ProjectItemFinder projectFinder = ProjectFinder;
            if (projectFinder != null)
            {
               isSearchBarcodePresetTableField = LibraryConfiguration.Default.ToolType == ToolTypes.ELabeDesigner && !projectFinder.IsSearchBarcodeModeInterchangeableFItoolPRO && projectFinder.IsPresetTableProject;
            }
            return isSearchBarcodePresetTableField;
        }

        /// <summary>
        /// Decides whether to draw the dashed design frame. A non-empty edit text made only of
        /// whitespace always gets a frame, so a blank-looking field stays visible. DataSet comes
        /// from the reference field when there is one. FontType and IsAreaDefined are read from the
        /// field argument, not from this.
        /// </summary>
        public void DrawDesignFrame(Graphics g, Rectangle drawingRectangle, EditField edit, LayoutItemField field)
        {
            bool isEnabled;
            string s = edit.Text;
            if (!String.IsNullOrEmpty(s) && String.IsNullOrEmpty(s.Trim()))
            {
                isEnabled = true;
            }
            else
            {
                bool dataSet;
                if (this.ReferenceField == null)
                {
                    dataSet = DataSet;
                }
                else
                {
                    dataSet = ReferenceField.DataSet;
                }
                switch (edit.Result)
                {
                case EditField.EditResultType.NoData:
                    // A no-data field still gets a frame when it uses a Windows font, has an area
                    // defined, or has data set, so its box remains visible while empty.
                    isEnabled = field.FontType == FontTypes.WindowsFont || field.IsAreaDefined || dataSet;
                    break;
                case EditField.EditResultType.Input:
                case EditField.EditResultType.Error:
                    isEnabled = true;
                    break;
                // Normal and default-dump results are framed only when data is set.
                case EditField.EditResultType.Normal:
                case EditField.EditResultType.DumpDefaultInputValue:
                default:
                    isEnabled = dataSet;
                    break;
                }
            }

            if (isEnabled)
            {
                // The transform is cleared so the rectangle is drawn in untransformed coordinates.
                // Restore in finally gives the caller back its transform even if drawing throws.
                GraphicsState context = g.Save();
                g.ResetTransform();
                try
                {
                    // GDI+ DrawRectangle outlines one pixel beyond Width and Height, so each is
                    // shrunk by one to stay inside the area. Example: width 50 becomes 49 and
                    // covers 50 pixels, while width 1 stays 1 because of Math.Max.
                    drawingRectangle.Width = Math.Max(drawingRectangle.Width - 1, 1);
                    drawingRectangle.Height = Math.Max(drawingRectangle.Height - 1, 1);
                    using (Pen framePen = new Pen(mFrameColor))
                    {
                        framePen.DashStyle = DashStyle.Dash;
                        g.DrawRectangle(framePen, drawingRectangle);
                    }
                }
                finally
                {
                    g.Restore(context);
                }
            }
        }

        /// <summary>
        /// The item size is scaled by the zoom percentage, rounded half up, then reduced by one.
        /// Example: width 200 at zoom 150 gives (int)(300 + 0.5) - 1 = 299.
        /// </summary>
        public void DrawItemText(Graphics g, Point origin, float zoom, string text, LOGFONT logFont, int textCharacterExtra, Color textColor)
        {
            Rectangle rectangle = Rectangle;
            int itemWidth = (int)(rectangle.Width * zoom / 100.0F + 0.5) - 1;
            int itemHeight = (int)(rectangle.Height * zoom / 100.0F + 0.5) - 1;
            Rectangle itemRectangle = new Rectangle(0, 0, itemWidth, itemHeight);

            ControlDrawPosition(ref g, itemRectangle, zoom);

            // The background is filled through Graphics, positioned by the first
            // ControlDrawPosition call, before the text device context is created.
            using (Brush backgroundBrush = new SolidBrush(BackColor))
            {
                g.FillRectangle(backgroundBrush, itemRectangle);
            }
            // The GDI+ transform is cleared here. Text position and rotation are carried by the
            // XFORM from the rotation overload, which can also update itemWidth and itemHeight
            // through ref; the text rectangle uses those updated values.
            g.ResetTransform();

            XFORM xform = ControlDrawPosition(Rotation, origin, ref itemHeight, ref itemWidth, zoom);

            Rectangle actuallyRect = new Rectangle(itemRectangle.X, itemRectangle.Y, itemWidth, itemHeight);

            using (DCText dc = new DCText(g))
            {
                dc.Font = logFont;
                dc.TextCharacterExtra = textCharacterExtra;
                dc.BkColor = BackColor;
                dc.TextColor = textColor;
                dc.Xform = xform;

                TextFormat flags;
                // Vertical text is bottom-aligned. Both cases use DT_NOCLIP, so glyphs are not cut
                // at the rectangle edge.
                if (FontVertical)
                {
                    flags = TextFormat.DT_BOTTOM | TextFormat.DT_NOCLIP;
                }
                else
                {
                    flags = TextFormat.DT_NOCLIP;
                }

                Point displacement = GetPrinterFontDisplacement();

                List<EditExCharInfo> editExCharInfos = new List<EditExCharInfo>();
                // Rectangle adjustment applies only to scalable fonts with adjustment enabled and
                // a negative RectangleAdjust. The extended-character list passed to DrawText
                // starts empty.
                bool rectangleAdjust = IsScalableFont && IsEnabledRectangleAdjust && RectangleAdjust < 0;
                dc.DrawText(text, actuallyRect, flags, displacement, editExCharInfos, rectangleAdjust);
            }
        }

        /// <summary>
        /// Keeps the size and style fields from GetLogFont but swaps in the configured default face
        /// at FontHeightPt, with charset 1. Because the face name is replaced, the "@" prefix that
        /// vertical fonts get is lost.
        /// </summary>
        public LOGFONT GetDefaultLogFont()
        {
            LOGFONT logFont = GetLogFont();
            Font defaultFont = new Font(FontSetting.DefaultFont, (float)FontHeightPt);
            logFont.lfFaceName = defaultFont.Name;
            logFont.lfCharSet = 1;
            return logFont;
        }

        /// <summary>
        /// Windows fonts are converted from points to printer dots through the printer's basic
        /// info. Printer fonts are resolved by GetPrinterLogFont from their number, zoom and
        /// outline settings.
        /// </summary>
        public LOGFONT GetLogFont()
        {
            LOGFONT logFont;
            switch (FontType)
            {
            case FontTypes.WindowsFont:
                Font font;
                // If WindowsFont throws, a font is rebuilt from FontName and FontHeightPt only.
                // That font is Regular, so every style flag below ends up 0.
                try
                {
                    font = WindowsFont;
                }
                catch
                {
                    font = new Font(FontName, (float)FontHeightPt);
                }
                PrinterBasicInfo basicInfo = PrinterInfo.BasicInfo;
                // A negative lfHeight asks GDI for character height rather than cell height.
                // Math.Max keeps it at least one dot even for very small point sizes.
                logFont.lfHeight = -Math.Max(basicInfo.PtToDot(font.SizeInPoints), 1);
                logFont.lfWidth = basicInfo.PtToDot(FontWidth);
                logFont.lfEscapement = 0;
                logFont.lfOrientation = 0;
                // Each FontStyle bit maps to its own LOGFONT field: weight 700 for bold, normal
                // weight otherwise, and 1 or 0 for italic, underline and strikeout.
                if ((font.Style & FontStyle.Bold) == FontStyle.Bold)
                {
                    logFont.lfWeight = 700;
                }
                else
                {
                    logFont.lfWeight = NativeConstants.FW_NORMAL;
                }
                if ((font.Style & FontStyle.Italic) == FontStyle.Italic)
                {
                    logFont.lfItalic = 1;
                }
                else
                {
                    logFont.lfItalic = 0;
                }
                if ((font.Style & FontStyle.Underline) == FontStyle.Underline)
                {
                    logFont.lfUnderline = 1;
                }
                else
                {
                    logFont.lfUnderline = 0;
                }
                if ((font.Style & FontStyle.Strikeout) == FontStyle.Strikeout)
                {
                    logFont.lfStrikeOut = 1;
                }
                else
                {
                    logFont.lfStrikeOut = 0;
                }
                logFont.lfCharSet = (byte)FontCharset;
                logFont.lfOutPrecision = 4;
                logFont.lfClipPrecision = 0;
                logFont.lfQuality = 3;
                logFont.lfPitchAndFamily = 0;
                // An "@" before the face name selects GDI's vertical-writing variant of that face.
                if (FontVertical)
                {
                    logFont.lfFaceName = "@" + font.Name;
                }
                else
                {
                    logFont.lfFaceName = font.Name;
                }
                break;
            case FontTypes.PrinterFont:
            default:
                // For text items, the outline width is first passed through
                // WidthReductionForFontSize; other field kinds use PrinterFontOutlineWidth
                // unchanged.
                float outlineWidth = PrinterFontOutlineWidth;
                LayoutItemText itemText = this as LayoutItemText;
                if (itemText != null)
                {
                    outlineWidth = itemText.WidthReductionForFontSize(outlineWidth);
                }
                logFont = GetPrinterLogFont(PrinterFontNo, PrinterFontWidth, PrinterFontHeight,
                    PrinterFontBold,
                    PrinterFontProportional,
                    outlineWidth, PrinterFontOutlineHeight,
                    PrinterFontOutlineShape,
                    FontVertical,
                    PrinterInfo);
                break;
            }
            return logFont;
        }

        /// <summary>
        /// Looks up the printer font by number and fills the LOGFONT according to the font family
        /// type. If the number is unknown, it falls back to the configured default font and uses
        /// only the bold and vertical arguments.
        /// </summary>
        protected static LOGFONT GetPrinterLogFont(int fontNo, int width, int height, 
                                                   bool bold, bool proportional,
                                                   float outlineWidth, float outlineHeight,
                                                   FontOutlineShapeTypes outlineShape, bool vertical,
                                                   PrinterInfo printerInfo)
        {
            LOGFONT logFont = new LOGFONT();
            PrinterFontInfo printerFontInfo = printerInfo.GetFont(fontNo);
            if (printerFontInfo != null)
            {
                int outlineHeightDot, outlineWidthDot;
                switch (printerFontInfo.FontFamily.Type)
                {
                // For outline fonts, a zero width means "same as height". Height becomes negative
                // dots of at least 1, and width is at least one dot before DotToOutlineDot
                // converts it.
                case PrinterFontType.Outline:
                case PrinterFontType.Outline_Kanji:
                    if (outlineWidth == 0.0F)
                    {
                        outlineWidth = outlineHeight;
                    }
                    outlineHeightDot = -Math.Max(printerInfo.BasicInfo.PtToDot(outlineHeight), 1);
                    outlineWidthDot = Math.Max(printerInfo.BasicInfo.PtToDot(outlineWidth), 1);
                    outlineWidthDot = DotToOutlineDot(outlineWidthDot);
                    logFont.lfWidth = outlineWidthDot;
                    logFont.lfHeight = outlineHeightDot;
                    // The proportional rate scales the width, rounding halves away from zero. The
                    // scalable branch below never applies this rate.
                    if (proportional)
                    {
                        logFont.lfWidth = (int)Math.Round(logFont.lfWidth * PROPORTIONAL_WIDTH_RATE, 0, MidpointRounding.AwayFromZero);
                    }
                    switch (outlineShape)
                    {
                    case FontOutlineShapeTypes.Italic:
                    case FontOutlineShapeTypes.Reverse_Shade_Italic:
                        logFont.lfItalic = 1;
                        break;
                    default:
                        logFont.lfItalic = 0;
                        break;
                    }
                    break;
                // Scalable sizes are snapped by PtToEvenDot within the family's minimum and its
                // maximum minus one. Width is then half that value: equal sizes of 48 dots give
                // lfWidth 24 and lfHeight -48.
                case PrinterFontType.Scalable:
                    if (outlineWidth == 0.0F)
                    {
                        outlineWidth = outlineHeight;
                    }
                    outlineWidthDot = printerInfo.BasicInfo.PtToEvenDot(outlineWidth, printerFontInfo.FontFamily.OutlineSizeMin, (printerFontInfo.FontFamily.OutlineSizeMax - 1));
                    outlineHeightDot = printerInfo.BasicInfo.PtToEvenDot(outlineHeight, printerFontInfo.FontFamily.OutlineSizeMin, (printerFontInfo.FontFamily.OutlineSizeMax - 1));
                    logFont.lfWidth = Math.Max(outlineWidthDot / 2, 1);
                    logFont.lfHeight = -Math.Max(outlineHeightDot, 1);
                    switch (outlineShape)
                    {
                    case FontOutlineShapeTypes.Italic:
                    case FontOutlineShapeTypes.Reverse_Shade_Italic:
                        logFont.lfItalic = 1;
                        break;
                    default:
                        logFont.lfItalic = 0;
                        break;
                    }
                    break;
                // Other font types multiply the font's base LOGFONT size by the zoom factors, and
                // vertical text swaps which zoom applies. Example: base 8x16 with width zoom 2 and
                // height zoom 3 gives 16x48 horizontally and 24x32 vertically.
                default:
                    if (vertical)
                    {
                        logFont.lfWidth = printerFontInfo.LogFontWidth * height;
                        logFont.lfHeight = printerFontInfo.LogFontHeight * width;
                    }
                    else
                    {
                        logFont.lfWidth = printerFontInfo.LogFontWidth * width;
                        logFont.lfHeight = printerFontInfo.LogFontHeight * height;
                    }
                    if (proportional)
                    {
                        logFont.lfWidth = (int)Math.Round(logFont.lfWidth * PROPORTIONAL_WIDTH_RATE, 0, MidpointRounding.AwayFromZero);
                    }
                    logFont.lfItalic = (byte)printerFontInfo.LogFontItalic;
                    break;
                }
                // Escapement, weight, underline, strikeout, charset and the other attributes
                // always come from the printer font info, whatever the family type.
                logFont.lfEscapement = printerFontInfo.LogFontEscapement;
                logFont.lfOrientation = printerFontInfo.LogFontOrientation;
                logFont.lfWeight = printerFontInfo.LogFontWeight;
                logFont.lfUnderline = (byte)printerFontInfo.LogFontUnderline;
                logFont.lfStrikeOut = (byte)printerFontInfo.LogFontStrikeOut;
                logFont.lfCharSet = (byte)printerFontInfo.LogFontCharSet;

                logFont.lfOutPrecision = (byte)printerFontInfo.LogFontOutPrecision;
                logFont.lfOutPrecision = 4;

                logFont.lfClipPrecision = (byte)printerFontInfo.LogFontClipPrecision;
                logFont.lfQuality = (byte)printerFontInfo.LogFontQuality;
                logFont.lfPitchAndFamily = (byte)printerFontInfo.LogFontPitchAndFamily;
                // The proportional face is used only when proportional is requested and the
                // regular face name is non-empty. The vertical "@" prefix is then added for every
                // family type.
                if (proportional && printerFontInfo.LogFontFaceName.Length != 0)
                {
                    logFont.lfFaceName = printerFontInfo.LogFontFaceNameP;
                }
                else
                {
                    logFont.lfFaceName = printerFontInfo.LogFontFaceName;
                }
                if (vertical)
                {
                    logFont.lfFaceName = "@" + logFont.lfFaceName;
                }
            }
            else
            {
                // float.Parse with the invariant culture needs FontSetting.Size to use a dot as
                // its decimal separator, otherwise it throws. Charset 1 and the vertical flag are
                // passed straight to the Font constructor.
                float defaultFontHeight = float.Parse(FontSetting.Size, CultureInfo.InvariantCulture);
                FontStyle commonStyle;
                if (bold)
                {
                    commonStyle = FontStyle.Bold;
                }
                else
                {
                    commonStyle = FontStyle.Regular;
                }
                Font defaultFont = new Font(FontSetting.DefaultFont, defaultFontHeight, commonStyle, GraphicsUnit.Point, (byte)1, vertical);
                // LOGFONT is a struct, so it is boxed once and then unboxed after the call.
                // ToLogFont fills that box, which a direct struct argument would not allow.
                object fontLOGFONTObject = (object)(new LOGFONT());
                defaultFont.ToLogFont(fontLOGFONTObject);
                logFont = (LOGFONT)fontLOGFONTObject;
            }
            return logFont;
        }

        /// <summary>
        /// Uses the initial-select font when one is given. If that font resolves to a scalable
        /// family, the input device must also support scalable fonts. An unresolved font or a null
        /// PrinterInfo still counts as available. Otherwise the printer default font is used, and
        /// both paths reset bold, smoothing, proportional and outline shape.
        /// </summary>
        protected void InitPrinterFont(PrinterDefaultFontInfo defaultFont, PrinterInitialSelectFontInfo initialSelectFontInfo, PrinterBasicInfo printerBasicInfo)
        {
            LayoutUndoTransaction transaction = StartTransaction();
            try
            {
                bool available = false;

                if (initialSelectFontInfo != null)
                {
                    available = true;
                    
                    PrinterInfo printerInfo = PrinterInfo;
                    if (printerInfo != null)
                    {
                        PrinterFontInfo printerFontInfo = printerInfo.GetFont(initialSelectFontInfo.InitialSelectFontNo);
                        if (printerFontInfo != null)
                        {
                            PrinterFontFamilyInfo printerFontFamilyInfo = printerFontInfo.FontFamily;
                            if (printerFontFamilyInfo.Type == PrinterFontType.Scalable)
                            {
                                available = InputDeviceInfo.ExtendedCommandInfo.IsAvailableScalableFont;
                            }
                        }
                    }
                }
                if (available)
                {
                    SetFieldValue(transaction, mLayoutFileItem, "FontType", FontTypes.PrinterFont);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontNo", initialSelectFontInfo.InitialSelectFontNo);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontHeight", initialSelectFontInfo.InitialSelectFontHeightZoom);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontWidth", initialSelectFontInfo.InitialSelectFontWidthZoom);
                    var fontOutlineHeight = printerBasicInfo.DotToPt(initialSelectFontInfo.InitialSelectOutlineFontHeight);
                    // IsScalableFont is read after FontType and PrinterFontNo have been written
                    // above. For scalable fonts the height is rounded to one decimal, halves away
                    // from zero: 10.25 pt becomes 10.3. Width is never rounded.
                    if (IsScalableFont) {
                        fontOutlineHeight = (float)Math.Round(fontOutlineHeight, 1, MidpointRounding.AwayFromZero);
                    }
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontOutlineHeight", fontOutlineHeight);
                    var fontOutlineWidth = printerBasicInfo.DotToPt(initialSelectFontInfo.InitialSelectOutlineFontWidth);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontOutlineWidth", fontOutlineWidth);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontBold", false);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontSmoothing", false);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontProportional", false);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontOutlineShape", FontOutlineShapeTypes.Standard);
                }
                else
                {
                    SetFieldValue(transaction, mLayoutFileItem, "FontType", FontTypes.PrinterFont);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontNo", defaultFont.DefaultFontNo);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontHeight", defaultFont.DefaultFontHeightZoom);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontWidth", defaultFont.DefaultFontWidthZoom);
                    float defaultOutlineFontHeight = printerBasicInfo.DotToPt(defaultFont.DefaultOutlineFontHeight);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontOutlineHeight", defaultOutlineFontHeight);
                    float defaultOutlineFontWidth = printerBasicInfo.DotToPt(defaultFont.DefaultOutlineFontWidth);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontOutlineWidth", defaultOutlineFontWidth);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontBold", false);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontSmoothing", false);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontProportional", false);
                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontOutlineShape", FontOutlineShapeTypes.Standard);
                }
            }
            finally
            {
                CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// The OCR font defaults are applied unconditionally, with no availability check, as one
        /// undoable group.
        /// </summary>
        protected virtual void InitPrinterFont(PrinterDefaultBarcodeOCRFontInfo ocrFont, PrinterBasicInfo printerBasicInfo)
        {
            LayoutUndoTransaction transaction = StartTransaction();
            try
            {
                SetFieldValue(transaction, mLayoutFileItem, "FontType", FontTypes.PrinterFont);
                SetFieldValue(transaction, mLayoutFileItem, "PrinterFontNo", ocrFont.DefaultFontNo);
                SetFieldValue(transaction, mLayoutFileItem, "PrinterFontHeight", ocrFont.DefaultFontHeightZoom);
                SetFieldValue(transaction, mLayoutFileItem, "PrinterFontWidth", ocrFont.DefaultFontWidthZoom);
                SetFieldValue(transaction, mLayoutFileItem, "PrinterFontBold", false);
                SetFieldValue(transaction, mLayoutFileItem, "PrinterFontSmoothing", false);
                SetFieldValue(transaction, mLayoutFileItem, "PrinterFontProportional", false);
                float defaultOutlineFontHeight = printerBasicInfo.DotToPt(ocrFont.DefaultOutlineFontHeight);
                SetFieldValue(transaction, mLayoutFileItem, "PrinterFontOutlineHeight", defaultOutlineFontHeight);
                float defaultOutlineFontWidth = printerBasicInfo.DotToPt(ocrFont.DefaultOutlineFontWidth);
                SetFieldValue(transaction, mLayoutFileItem, "PrinterFontOutlineWidth", defaultOutlineFontWidth);
                SetFieldValue(transaction, mLayoutFileItem, "PrinterFontOutlineShape", FontOutlineShapeTypes.Standard);
            }
            finally
            {
                CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// AutoAdjust on a free-sized field counts as forcing. So printer-font fields are always
        /// remeasured, and Windows-font fields only when forced or auto-adjusting. Destination
        /// fields are resized even when this field was not.
        /// </summary>
        public override IList<LayoutItem> SetSize(EditMode mode, int page, IList<LayoutItem> excludedItems, bool force, IList<LayoutItem> allItems, bool isRelativeSettingForce)
        {
            IList<LayoutItem> data;

            LayoutUndoTransaction transaction = StartTransactionIfWorking();
            try
            {
                force |= (AutoAdjust && FreeSize);

                if (force || !FreeSize)
                {
                    bool dataSet;
                    if (this.ReferenceField == null)
                    {
                        dataSet = DataSet;
                    }
                    else
                    {
                        dataSet = this.ReferenceField.DataSet;
                    }

                    var editField = GetEditField(mode, page);
                    string measurementText;
                    bool isEditResultNoData;
                    // Pending input, a defined area or set data measure the filled text.
                    // Auto-adjusting free-sized fields use NotFill so the size follows the actual
                    // text; other fields are padded left-aligned to FieldLength. Otherwise the raw
                    // text is measured and flagged as no data.
                    if (editField.Result == EditField.EditResultType.Input || IsAreaDefined || dataSet)
                    {
                        if (AutoAdjust && FreeSize)
                        {
                            measurementText = EditField.EditFilling(editField.Text, FillingTypes.NotFill, FieldLength, this.Encoding);
                        }
                        else
                        {
                            measurementText = EditField.EditFilling(editField.Text, FillingTypes.AlignLeftWithSpace, FieldLength, this.Encoding);
                        }
                        isEditResultNoData = false;
                    }
                    else
                    {
                        measurementText = editField.Text;
                        isEditResultNoData = true;
                    }
                    // An empty measurement text falls back to the field name, so the item never
                    // collapses to nothing.
                    if (string.IsNullOrEmpty(measurementText))
                    {
                        measurementText = EditField.GetFieldName(this);
                    }
                    Size textSize = GetTextExtent(measurementText, isEditResultNoData, editField as DalleTro.Edit.IEditExChar);
                    SetFieldValue(transaction, mLayoutFileItem, "Width", textSize.Width);
                    SetFieldValue(transaction, mLayoutFileItem, "Height", textSize.Height);
                }
                if (IsVariableLabel)
                {
                    ResetRelativePositionObject(this, LayoutFinder.UserRelativeItems, transaction, mode, isRelativeSettingForce);
                }

                data = SetSizeDestinationItems(mode, page, excludedItems, allItems);
            }
            finally
            {
                CommitTransaction(transaction);
            }

            return data;
        }

        /// <summary>
        /// Fields come from allItems when it is given, otherwise from the layout finder, and a
        /// missing finder gives an empty list. excludedItems must not be null, because the List
        /// constructor rejects null.
        /// </summary>
        protected override IList<LayoutItem> SetSizeDestinationItems(EditMode mode, int page, IList<LayoutItem> excludedItems, IList<LayoutItem> allItems)
        {
            IList<LayoutItemField> allFields;
            if (allItems == null)
            {
                LayoutItemFinder layoutFinder = LayoutFinder;
                if (layoutFinder == null)
                {
                    allFields = new List<LayoutItemField>();
                }
                else
                {
                    allFields = layoutFinder.AllFields;
                }
            }
            else
            {
                allFields = new List<LayoutItemField>();
                foreach (LayoutItem item in allItems)
                {
                    LayoutItemField field = item as LayoutItemField;
                    if (field != null)
                    {
                        allFields.Add(field);
                    }
                }
            }

            // 自身の再クリアによる二重再帰回避用リスト
            List<LayoutItem> repeatPreventionItems = new List<LayoutItem>(excludedItems);
            {
                // This field is added to the exclusion list so a destination that leads back here
                // cannot recurse into it again.
                bool isUsed = repeatPreventionItems.Contains(this);
                if (!isUsed)
                {
                    repeatPreventionItems.Add(this);
                }

                List<LayoutItem> workList = new List<LayoutItem>();

                IList<LayoutItemField> direct = GetDataDestinationDirectFields(allFields);
                // Items that each recursive call resized are added to the exclusion list. Example:
                // with A→B, A→C and B→C, resizing B returns [C], so C is then skipped when A
                // reaches it. A's result is [B, C].
                foreach (LayoutItemField field in direct)
                {
                    if (repeatPreventionItems.Contains(field))
                    {
                        continue;
                    }
                    workList.Add(field);

                    IList<LayoutItem> data;
                    data = field.SetSize(mode, page, repeatPreventionItems, false, allItems, false);
                    workList.AddRange(data);
                    repeatPreventionItems.AddRange(data);
                }
                // Callers get a read-only view, so they cannot alter the list built here.
                return workList.AsReadOnly();
            }
        }

        /// <summary>
        /// Measures with the printer font's outline dot sizes and character pitch. SetSize passes
        /// its no-data flag as adjustCharPitchToString, and the remaining arguments are fixed at 0,
        /// 0 and false.
        /// </summary>
        public virtual Size GetTextExtent(string measurementText, bool adjustCharPitchToString, DalleTro.Edit.IEditExChar editExChar)
        {
            return GetTextExtent(measurementText, PrinterFontOutlineWidthDot, PrinterFontOutlineHeightDot, CharPitchDotPrinterFontExpansion, adjustCharPitchToString, 0, 0, false, editExChar);
        }

        #endregion
    }
}
