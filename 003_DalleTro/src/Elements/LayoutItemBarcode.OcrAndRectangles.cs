/*
 * Measures and draws the OCR text that accompanies a barcode, works out the rectangles the barcode
 * and its text occupy, and answers a few questions by barcode type. Sizes come from a dry run:
 * GetBarcodeRectangle draws the symbol through DummyDrawBarcode into a throwaway 1×1 bitmap, then
 * reads the mBarcodeSize and mLeftSpacing values the drawing leaves behind. In the NotDraw pass
 * DrawOCR enlarges the layout record to fit the text, so GetBarcodeRectangle saves the record's
 * width and height first and restores them afterwards. Other members supply OCR font defaults, the
 * default input text slice, and release of the cached QR bitmap.
 */
namespace DalleTro.Elements
{
    using DalleTro;
    using DalleTro.Edit;
    using DalleTro.Files;
    using DalleTro.Finder;
    using DalleTro.Language;
    using DalleTro.PrinterInfos;
    using DalleTro.Undo;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Text;

    public partial class LayoutItemBarcode : LayoutItemField
    {
        /// <summary>
        /// Returns how far wider OCR text extends left of the barcode. The result is zero when OCR
        /// is off, when the pass is not Draw, or when the text fits. In Draw mode the text is
        /// rendered below the bars; in NotDraw mode the layout record is enlarged instead.
        /// </summary>
        private int DrawOCR(string text, bool input, System.Drawing.Size barcodeSize, Graphics g, Color foreColor, Color backColor, BarcodeDrawType drawType, bool heightAdjust, int widthMagnification)
        {
            int num = 0;
            if (this.OCR)
            {
                string processString;
                bool isHyphenTrim;
                int lineFeedPitchDot = this.LineFeedPitchDot;
                // Input text and area-defined fields are measured padded with spaces to
                // FieldLength, so the full field width counts. Otherwise the raw text is measured
                // with hyphen trimming enabled.
                if (input || this.IsAreaDefined)
                {
                    processString = EditField.EditFilling(text, FillingTypes.AlignLeftWithSpace, this.FieldLength, this.Encoding);
                    isHyphenTrim = false;
                }
                else
                {
                    processString = text;
                    isHyphenTrim = true;
                }
                System.Drawing.Size textExtent = this.GetTextExtent(processString, isHyphenTrim, null);
                // The extent is scaled by the horizontal magnification so it can be compared with
                // the barcode width in the same units.
                textExtent.Width *= widthMagnification;

                if (drawType == BarcodeDrawType.Draw)
                {
                    using (DCText dcText = new DCText(g))
                    {
                        bool isPrinterFont = this.FontType == FontTypes.PrinterFont;
                        dcText.Font = this.GetLogFont();
                        dcText.TextCharacterExtra = this.CharPitchDotPrinterFontExpansion;
                        dcText.UseLogicalHeight = isPrinterFont;
                        dcText.UseNormalWidth = isPrinterFont;
                        dcText.BkColor = backColor;
                        dcText.TextColor = foreColor;
                        // The world transform stretches text horizontally by widthMagnification
                        // and leaves the height unscaled.
                        XFORM xform = new XFORM();
                        xform.eM11 = widthMagnification;
                        xform.eM22 = 1f;
                        dcText.Xform = xform;

                        // When the text is wider, Center and Even take half the excess, Right
                        // takes all of it, and other alignments take none. Example: text 120 wide
                        // over a barcode 100 wide gives 10 for Center and 20 for Right.
                        if (barcodeSize.Width < textExtent.Width)
                        {
                            switch (this.HorizontalAlignment)
                            {
                                case HorizontalAlignmentTypes.Center:
                                case HorizontalAlignmentTypes.Even:
                                    num = (textExtent.Width - barcodeSize.Width) / 2;
                                    break;

                                case HorizontalAlignmentTypes.Right:
                                    num = textExtent.Width - barcodeSize.Width;
                                    break;
                            }
                        }
                        System.Drawing.Rectangle displayArea = new System.Drawing.Rectangle();
                        displayArea.X = 0;
                        // The text box starts one line-feed pitch below the bars.
                        displayArea.Y = barcodeSize.Height + lineFeedPitchDot;
                        // The width is divided back by the magnification because the transform
                        // scales it up again when drawn. The decimal division rounds halves away
                        // from zero, so 301 at magnification 2 becomes 151.
                        displayArea.Width = (int)Math.Round((decimal)Math.Max(barcodeSize.Width, textExtent.Width) / (decimal)widthMagnification, 0, MidpointRounding.AwayFromZero);
                        displayArea.Height = textExtent.Height;
                        TextFormat textFormat = LayoutItemField.GetTextFormat(this.HorizontalAlignment, this.VerticalAlignment);
                        System.Drawing.Point point = this.GetPrinterFontDisplacement();
                        dcText.DrawText(text, displayArea, textFormat, point, null, false);
                    }
                }
                // Sizing pass: the record is widened to the text when the text overhangs, and if
                // requested its height is set to bars plus pitch plus text. Example: bars 80 high,
                // pitch 4 and text 20 give 104.
                if (drawType == BarcodeDrawType.NotDraw)
                {
                    if (barcodeSize.Width < textExtent.Width)
                    {
                        this.mLayoutFileItem.Width = textExtent.Width;
                    }
                    if (heightAdjust)
                    {
                        this.mLayoutFileItem.Height = barcodeSize.Height + textExtent.Height + lineFeedPitchDot;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Maps pure white to the background colour and pure black to the foreground colour for
        /// bitmaps drawn with these attributes. The caller owns the returned ImageAttributes and
        /// disposes it.
        /// </summary>
        private ImageAttributes GetAttribute(Color backColor, Color foreColor)
        {
            ImageAttributes attributes = new ImageAttributes();
            ColorMap[] map = new ColorMap[] { new ColorMap(), new ColorMap() };
            map[0].OldColor = Color.White;
            map[0].NewColor = backColor;
            map[1].OldColor = Color.Black;
            map[1].NewColor = foreColor;
            attributes.SetRemapTable(map, ColorAdjustType.Bitmap);
            return attributes;
        }

        public Rectangle GetBarcodeRectangle(LayoutItem.EditMode mode)
        {
            DalleTro.Edit.EditField field2;
            string str;
            byte[] barcodeData;
            BarcodeTypes barcodeType;
            Rectangle empty = new Rectangle();
            DataTypes dataType = this.DataType;
            // A reference field is measured as its referenced field's type. With no referenced
            // field it stays Reference and falls to the default case.
            if (dataType == DataTypes.Reference)
            {
                LayoutItemField referenceField = this.ReferenceField;
                if (referenceField != null)
                {
                    dataType = referenceField.DataType;
                }
            }
            switch (dataType)
            {
                case DataTypes.BinaryData:
                case DataTypes.Text:
                    {
                        // Text and binary fields are measured with their design-mode edit values,
                        // plus the design-mode OCR text when OCR is on.
                        DalleTro.Edit.EditBarcode editBarcode = (DalleTro.Edit.EditBarcode)this.GetEditBarcode(LayoutItem.EditMode.Design);
                        if (this.OCR)
                        {
                            field2 = this.GetEditBarcodeOCR(LayoutItem.EditMode.Design);
                            str = field2.Text;
                        }
                        else
                        {
                            str = string.Empty;
                        }
                        empty = this.GetBarcodeRectangle(editBarcode.Data, str, BarcodeDrawType.NotDraw);
                        break;
                    }
                default:
                    // Other data types are measured with the ASCII default barcode value and, with
                    // OCR on, a run of '0' characters as long as the OCR sub-item.
                    barcodeData = Encoding.ASCII.GetBytes(DalleTro.Edit.EditBarcode.GetDefaultValue(this, DalleTro.Edit.EditBarcode.BarcodeEditMode.Barcode));
                    if (this.OCR)
                    {
                        str = new string('0', this.SubItemBarcodeOcr.Length);
                    }
                    else
                    {
                        str = string.Empty;
                    }
                    empty = this.GetBarcodeRectangle(barcodeData, str, BarcodeDrawType.NotDraw);
                    break;
            }
            barcodeType = this.BarcodeType;
            // Extension types lose 20 from the height. UCC128 with OCR at the top moves down by
            // two OCR-B font heights plus UCC128_OCRGAP, but only when the printer has that font.
            // Example: a font height of 24 shifts Y by 48 plus the gap.
            if (IsExtensionBarcode(barcodeType))
            {
                empty.Height -= 20;
            }
            else if (barcodeType == DalleTro.PrinterInfos.BarcodeTypes.UCC128_OCR_Top)
            {
                PrinterFontInfo font = this.PrinterInfo.GetFont(PrinterSpecificFontType.OCR_B);
                if (font != null)
                {
                    empty.Y += (font.Height * 2) + UCC128_OCRGAP;
                }
            }
            // The left spacing left by the dummy draw is added to X last, after all type
            // adjustments.
            empty.X += this.mLeftSpacing;
            return empty;
        }

        /// <summary>
        /// drawType is passed through to the drawing routines. With NotDraw the record's size is
        /// restored in finally, even on failure, which undoes any enlargement DrawOCR made.
        /// </summary>
        protected Rectangle GetBarcodeRectangle(byte[] barcodeData, string ocr, BarcodeDrawType drawType)
        {
            Rectangle empty;
            int width = this.mLayoutFileItem.Width;
            int height = this.mLayoutFileItem.Height;
            try
            {
                // A 1×1 bitmap is enough because only the sizes computed while drawing are read
                // afterwards, not the pixels.
                using (Bitmap image = new Bitmap(1, 1))
                {
                    using (Graphics graphics = Graphics.FromImage(image))
                    {
                        this.DummyDrawBarcode(barcodeData, ocr, graphics, drawType);
                    }
                }
                Rectangle rectangle = this.Rectangle;
                // The result keeps the item's position and takes the barcode size from the dry
                // run, widened by the left spacing.
                empty = new Rectangle(rectangle.X, rectangle.Y, this.mBarcodeSize.Width + this.mLeftSpacing, this.mBarcodeSize.Height);
                // With OCR and alignment enabled, a barcode narrower than the item is shifted
                // within it. Center and Even add half the gap, with integer division done before
                // 0.5 is added, so a gap of 7 shifts by 3. Right aligns the right edges.
                if ((this.OCR && this.IsEnabledHorizontalAlignment) && (empty.Width < rectangle.Width))
                {
                    switch (this.HorizontalAlignment)
                    {
                        case HorizontalAlignmentTypes.Center:
                        case HorizontalAlignmentTypes.Even:
                            empty.X += (int)((rectangle.Width - empty.Width) / 2 + 0.5);
                            break;
                        case HorizontalAlignmentTypes.Right:
                            empty.X = rectangle.Right - empty.Width;
                            break;
                        default:
                            break;
                    }
                }
            }
            finally
            {
                if (drawType == BarcodeDrawType.NotDraw)
                {
                    this.mLayoutFileItem.Width = width;
                    this.mLayoutFileItem.Height = height;
                }
            }
            return empty;
        }

        /// <summary>
        /// Returns false when the chosen routine reports failure or throws; every exception is
        /// caught here. Every routine gets a white background, a black foreground and input false.
        /// NotDraw first resets mLeftSpacing to 0 so an earlier value is not carried into the
        /// measurement.
        /// </summary>
        public bool DummyDrawBarcode(byte[] barcodeData, string ocr, Graphics g, BarcodeDrawType drawType)
        {
            Rectangle rectangle = this.Rectangle;
            if (drawType == BarcodeDrawType.NotDraw)
            {
                this.mLeftSpacing = 0;
            }
            bool flag = true;
            try
            {
                // The RSS, QR, DataMatrix, MAXI and PDF417 types have their own routines; every
                // other type goes through DrawJAN.
                switch (this.BarcodeType)
                {
                    case DalleTro.PrinterInfos.BarcodeTypes.RSS14:
                    case DalleTro.PrinterInfos.BarcodeTypes.RSS14_Truncated:
                    case DalleTro.PrinterInfos.BarcodeTypes.RSS14_Stacked:
                    case DalleTro.PrinterInfos.BarcodeTypes.RSS14_Stacked_Omnidirectional:
                    case DalleTro.PrinterInfos.BarcodeTypes.RSS_Limited:
                    case DalleTro.PrinterInfos.BarcodeTypes.RSS_UPCA:
                    case DalleTro.PrinterInfos.BarcodeTypes.RSS_UPCE:
                    case DalleTro.PrinterInfos.BarcodeTypes.RSS_EAN13:
                    case DalleTro.PrinterInfos.BarcodeTypes.RSS_EAN8:
                    case DalleTro.PrinterInfos.BarcodeTypes.RSS_128_CCAB:
                    case DalleTro.PrinterInfos.BarcodeTypes.RSS_128_CCC:
                        flag = this.DrawRSS(barcodeData, ocr, false, g, rectangle, Color.White, Color.Black, drawType);
                        break;
                    case DalleTro.PrinterInfos.BarcodeTypes.QR1:
                    case DalleTro.PrinterInfos.BarcodeTypes.QR2:
                    case DalleTro.PrinterInfos.BarcodeTypes.MicroQR:
                        flag = this.DrawQR(barcodeData, false, g, rectangle, Color.White, Color.Black, drawType);
                        break;
                    case DalleTro.PrinterInfos.BarcodeTypes.DataMatrix:
                        flag = this.DrawDATA(barcodeData, false, g, rectangle, Color.White, Color.Black, drawType);
                        break;
                    case DalleTro.PrinterInfos.BarcodeTypes.MAXI:

                        // MAXI also takes the MAXI_PostCode value, encoded as ASCII bytes.
                        byte[] bPostCode = Encoding.ASCII.GetBytes(MAXI_PostCode);
                        flag = this.DrawMAXI(barcodeData, false, bPostCode, g, rectangle, Color.White, Color.Black, drawType);
                        break;
                    case DalleTro.PrinterInfos.BarcodeTypes.PDF417:
                        flag = this.DrawPDF(barcodeData, false, g, rectangle, Color.White, Color.Black, drawType);
                        break;
                    default:
                        flag = this.DrawJAN(barcodeData, ocr, false, g, rectangle, Color.White, Color.Black, drawType);
                        break;
                }
            }
            catch
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Takes the OCR rectangle for the current edit text at magnification 1, then maps only its
        /// location through TransformPoint; the size is not transformed.
        /// </summary>
        public override Rectangle GetCommandRectangle(LayoutItem.EditMode mode, bool areaDefinition)
        {
            DalleTro.Edit.EditField editBarcodeOCR = this.GetEditBarcodeOCR(mode);
            Rectangle ocrDrawRectangle = this.GetOcrDrawRectangle(editBarcodeOCR.Text, this.Rectangle, 1);
            Point point = this.TransformPoint(ocrDrawRectangle.Location);
            ocrDrawRectangle.X = point.X;
            ocrDrawRectangle.Y = point.Y;
            return ocrDrawRectangle;
        }

        /// <summary>
        /// Returns an empty rectangle for null or empty text. Otherwise the OCR box sits at the
        /// bottom of the barcode rectangle. When the box is at least as wide as the barcode, it
        /// keeps its own width and starts at the barcode's left edge.
        /// </summary>
        public Rectangle GetOcrDrawRectangle(string ocr, Rectangle barcodeRectangle, int widthResolutionMagnification)
        {
            Rectangle empty;
            if (string.IsNullOrEmpty(ocr))
            {
                empty = new Rectangle();
            }
            else
            {
                System.Drawing.Size ocrSize = this.GetOcrSize(ocr);
                ocrSize.Width *= widthResolutionMagnification;

                empty = new Rectangle(barcodeRectangle.X, (barcodeRectangle.Y + barcodeRectangle.Height) - ocrSize.Height, ocrSize.Width, ocrSize.Height);
                if (ocrSize.Width < barcodeRectangle.Width)
                {
                    // For the enum's default font type, the box spans the full barcode width when
                    // the settings enable font embedding. Otherwise it follows the alignment:
                    // Right aligns the right edges, Center adds half the gap (barcode 200 and text
                    // 150 give +25), Even spans the width, and any other alignment stays left.
                    // Every other font type spans the full width.
                    if (this.FontType == default(FontTypes))
                    {
                        LayoutSettings settings = this.Settings;
                        bool fontEmbedding = (settings != null) && settings.FontEmbedding;
                        if (fontEmbedding)
                        {
                            empty.Width = barcodeRectangle.Width;
                        }
                        else
                        {
                            switch (this.HorizontalAlignment)
                            {
                                case HorizontalAlignmentTypes.Right:
                                    empty.X = barcodeRectangle.Right - ocrSize.Width;
                                    break;

                                case HorizontalAlignmentTypes.Center:
                                    empty.X += (int)((barcodeRectangle.Width - ocrSize.Width) / 2 + 0.5);
                                    break;

                                case HorizontalAlignmentTypes.Even:
                                    empty.Width = barcodeRectangle.Width;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        empty.Width = barcodeRectangle.Width;
                    }
                }
            }
            return empty;
        }

        /// <summary>
        /// True for the ten JAN, UPC-A and JAN price types in either their extension or OCR form.
        /// GetBarcodeRectangle subtracts 20 from their height.
        /// </summary>
        public static bool IsExtensionBarcode(BarcodeTypes barcodeType)
        {
            bool flag;
            switch (barcodeType)
            {
                case BarcodeTypes.JAN8_Extension:
                case BarcodeTypes.JAN8_OCR:
                case BarcodeTypes.JAN13_Extension:
                case BarcodeTypes.JAN13_OCR:
                case BarcodeTypes.UPCA_2_Extension:
                case BarcodeTypes.UPCA_2_OCR:
                case BarcodeTypes.UPCA_Extension:
                case BarcodeTypes.UPCA_OCR:
                case BarcodeTypes.JAN13_Price_Extension:
                case BarcodeTypes.JAN13_Price_OCR:
                    flag = true;
                    break;

                default:
                    flag = false;
                    break;
            }
            return flag;
        }

        /// <summary>
        /// Covers the five OCR forms only; each type that returns true here also returns true from
        /// IsExtensionBarcode.
        /// </summary>
        public static bool IsExtensionOCRBarcode(BarcodeTypes barcodeType)
        {
            bool flag;
            switch (barcodeType)
            {
                case BarcodeTypes.JAN8_OCR:
                case BarcodeTypes.JAN13_OCR:
                case BarcodeTypes.UPCA_2_OCR:
                case BarcodeTypes.UPCA_OCR:
                case BarcodeTypes.JAN13_Price_OCR:
                    flag = true;
                    break;

                default:
                    flag = false;
                    break;
            }
            return flag;
        }

        /// <summary>
        /// True for the six two-dimensional symbologies: PDF417, DataMatrix, both QR types, MicroQR
        /// and MAXI.
        /// </summary>
        public static bool Is2DimensionSymbol(BarcodeTypes barcodeType)
        {
            bool flag;
            switch (barcodeType)
            {
                case BarcodeTypes.PDF417:
                case BarcodeTypes.DataMatrix:
                case BarcodeTypes.QR1:
                case BarcodeTypes.QR2:
                case BarcodeTypes.MicroQR:
                case BarcodeTypes.MAXI:
                    flag = true;
                    break;

                default:
                    flag = false;
                    break;
            }
            return flag;
        }

        /// <summary>
        /// True for NW7, CODE39, Interleaved2of5 and the four CODE128 types. Industrial2of5 and
        /// CODE93 are named but give false, as does every type not listed.
        /// </summary>
        public static bool IsVariableLength(BarcodeTypes barcodeType)
        {
            bool flag;
            switch (barcodeType)
            {
                case BarcodeTypes.NW7:
                case BarcodeTypes.CODE39:
                case BarcodeTypes.Interleaved2of5:
                case BarcodeTypes.CODE128:
                case BarcodeTypes.CODE128A:
                case BarcodeTypes.CODE128B:
                case BarcodeTypes.CODE128C:
                    flag = true;
                    break;
                case BarcodeTypes.Industrial2of5:
                case BarcodeTypes.CODE93:
                default:
                    flag = false;
                    break;
            }
            return flag;
        }

        /// <summary>
        /// The base font setup and the three OCR font fields are set inside one undo transaction,
        /// so a single undo reverts them together. The commit runs in finally even when a step
        /// throws.
        /// </summary>
        protected override void InitPrinterFont(PrinterDefaultBarcodeOCRFontInfo ocrFont, PrinterBasicInfo printerBasicInfo)
        {
            LayoutUndoTransaction undoTransaction = this.StartTransaction();
            try
            {
                base.InitPrinterFont(ocrFont, printerBasicInfo);
                this.SetFieldValue(undoTransaction, this.mLayoutFileItem, "OCRPrinterFontNo", ocrFont.DefaultFontNo);
                this.SetFieldValue(undoTransaction, this.mLayoutFileItem, "CharPitch", ocrFont.DefaultCharPitch);
                this.SetFieldValue(undoTransaction, this.mLayoutFileItem, "LineFeedPitch", ocrFont.DefaultLineFeedPitch);
            }
            finally
            {
                this.CommitTransaction(undoTransaction);
            }
        }

        /// <summary>
        /// Picks, among the printer's fonts marked for barcode OCR, the one with the smallest
        /// height, keeping the first on ties. Returns 0 when there is none.
        /// </summary>
        protected static int GetDefaultOCRPrinterFontNo(PrinterInfo printerInfo)
        {
            PrinterFontInfo info = null;
            foreach (PrinterFontInfo fontInfo in printerInfo.Fonts)
            {
                if (fontInfo.IsBarcodeOCR)
                {
                    if (info == null)
                    {
                        info = fontInfo;
                    }
                    else if (fontInfo.Height < info.Height)
                    {
                        info = fontInfo;
                    }
                }
            }
            return ((info != null) ? info.No : 0);
        }

        /// <summary>
        /// UCC128 with OCR at the top or bottom prefers the printer's OCR-B font and falls back to
        /// OCRPrinterFontNo. These types pass 1 and 2 where every other type passes 1 and 1.
        /// </summary>
        protected LOGFONT GetLogFontForOCR()
        {
            LOGFONT logfont;
            BarcodeTypes barcodeType = this.BarcodeType;
            if ((barcodeType != BarcodeTypes.UCC128_OCR_Top) && (barcodeType != BarcodeTypes.UCC128_OCR_Bottom))
            {
                logfont = LayoutItemField.GetPrinterLogFont(this.OCRPrinterFontNo, 1, 1, false, false, 0f, 0f, FontOutlineShapeTypes.Standard, false, this.PrinterInfo);
            }
            else
            {
                int no;
                PrinterFontInfo info = base.PrinterInfo.GetFont(PrinterSpecificFontType.OCR_B);
                if (info == null)
                {
                    no = this.OCRPrinterFontNo;
                }
                else
                {
                    no = info.No;
                }
                logfont = LayoutItemField.GetPrinterLogFont(no, 1, 2, false, false, 0f, 0f, FontOutlineShapeTypes.Standard, false, this.PrinterInfo);
            }
            return logfont;
        }
        /// <summary>
        /// Cuts the input part of Text by bytes in the field's encoding. InputStart is 1-based and
        /// must be at least 1, and the count is capped at the bytes left. Example with a
        /// single-byte encoding: Text ABCDEFG, InputStart 3 and InputLength 10 give index 2 and
        /// count min(10, 5) = 5, so the result is CDEFG. An InputStart past the end gives an empty
        /// string.
        /// </summary>
        protected string GetDefaultInputText()
        {
            string str;
            Encoding encoding = this.Encoding;
            byte[] bytes = encoding.GetBytes(this.Text);
            int index = this.InputStart - 1;
            int count = Math.Min(this.InputLength, bytes.Length - index);
            if (count <= 0)
            {
                str = string.Empty;
            }
            else
            {
                str = encoding.GetString(bytes, index, count);
            }
            return str;
        }

        /// <summary>
        /// Disposes the cached small QR bitmap and clears mData together with it. When no bitmap is
        /// cached, nothing happens and mData is left as it is, so repeated calls are harmless.
        /// </summary>
        public void DisposeQRBitmap()
        {
            if (this.mQrSmallBitmap != null)
            {
                this.mQrSmallBitmap.Dispose();
                this.mQrSmallBitmap = null;
                this.mData = null;
            }
        }
    }

    /// <summary>
    /// Warning-level exception type whose constructors only pass their arguments on to
    /// WarningException; the last one is the serialization constructor.
    /// </summary>
    public class BarWidthTooSmallException : WarningException
    {
        public BarWidthTooSmallException()
        {
        }

        public BarWidthTooSmallException(string message) : base(message)
        {
        }

        public BarWidthTooSmallException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public BarWidthTooSmallException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
