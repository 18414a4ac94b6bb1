/*
 * Turns a barcode layout item's edited data into printer-dot geometry, and then paints it, records
 * its size, or resizes the item to fit. Linear symbols become lists of alternating bar and space
 * widths, and 2D symbols become ZXing bit matrices. DrawBarcode picks a per-family method by
 * BarcodeType, and each method ends in PlaceSymbol (linear, with OCR text) or PlaceMatrixSymbol
 * (2D); both store mBarcodeSize and mLeftSpacing, and for NotDraw they overwrite the file item's
 * Width/Height. BarcodeDrawType sets the mode: Draw paints, NotDraw measures including OCR, and
 * SizeSet only records the symbol size, which MeasureSymbol reads back. SetSize may adjust bar
 * height and module size first, then runs a NotDraw pass and restores the file dimensions before
 * recording the new ones in the undo transaction.
 */
namespace DalleTro.Elements
{
    using DalleTro.Edit;
    using DalleTro.Files;
    using DalleTro.PrinterInfos;
    using DalleTro.Undo;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using ZXing;
    using ZXing.Common;

    /// <summary>
    /// バーコードアイテムの、編集結果の取得とシンボルの描画・寸法計算です。
    /// シンボルは ZXing.Net で符号化し、バー・セルをプリンタのドット単位で描画します。
    /// ZXing.Net に符号化器の無いシンボル(GS1 DataBar 単体・MaxiCode)は、公称寸法の枠と識別模様で代替します。
    /// </summary>
    public partial class LayoutItemBarcode : LayoutItemField
    {
        #region 定数

        /// <summary>EAN/UPC の本体とアドオンの間隔[モジュール]</summary>
        private const int ADDON_GAP_MODULES = 9;

        /// <summary>MaxiCode の公称寸法[mm]</summary>
        private const float MAXI_WIDTH_MM = 28.14f;
        /// <summary>
        /// DrawMAXI turns both values into dots with MmToDot when printer info exists; without
        /// printer info it uses the item rectangle's size instead.
        /// </summary>
        private const float MAXI_HEIGHT_MM = 26.91f;

        #endregion

        #region 生成

        /// <summary>
        /// 新しいレイアウト素材データクラスを作成します
        /// </summary>
        /// <returns>レイアウト素材データクラス(デフォルトの状態)</returns>
        protected override LayoutFileItem CreateLayoutFileItem()
        {
            // MeasureSymbol, SetSize and SetWizard cast mLayoutFileItem to LayoutFileItemBarcode
            // or LayoutFileItemField, so the object created here must stay a
            // LayoutFileItemBarcode.
            return new LayoutFileItemBarcode();
        }

        #endregion

        #region 編集結果

        /// <summary>
        /// 発行前確認のデータ編集結果を返します。
        /// </summary>
        public override EditField GetPreEditField(EditMode mode)
        {
            // The pre-issue check result comes from EditBarcode as well, but through
            // GetPreEditResult instead of the Field/Barcode modes used below.
            return EditBarcode.GetPreEditResult(this, mode);
        }

        /// <summary>
        /// フィールドとしてのデータ編集結果を返します。
        /// </summary>
        public override EditField GetEditField(EditMode mode)
        {
            // Overloads without a page use page 1. Field mode is the item's result as a field;
            // DrawItem and GetMeasurementData use the Barcode mode below for the symbol data
            // instead.
            return EditBarcode.GetEditResult(this, mode, 1, EditBarcode.BarcodeEditMode.Field);
        }

        /// <summary>
        /// フィールドとしてのデータ編集結果を返します。
        /// </summary>
        public override EditField GetEditField(EditMode mode, int page)
        {
            return EditBarcode.GetEditResult(this, mode, page, EditBarcode.BarcodeEditMode.Field);
        }

        /// <summary>
        /// バーコードとして描画・送信するデータの編集結果を返します。
        /// </summary>
        public EditField GetEditBarcode(EditMode mode)
        {
            return EditBarcode.GetEditResult(this, mode, 1, EditBarcode.BarcodeEditMode.Barcode);
        }

        /// <summary>
        /// バーコードとして描画・送信するデータの編集結果を返します。
        /// </summary>
        public EditField GetEditBarcode(EditMode mode, int page)
        {
            return EditBarcode.GetEditResult(this, mode, page, EditBarcode.BarcodeEditMode.Barcode);
        }

        /// <summary>
        /// バーコードの下に印字する文字(OCR)の編集結果を返します。
        /// </summary>
        public EditField GetEditBarcodeOCR(EditMode mode)
        {
            // OCR text is edited by the SubItemBarcodeOcr sub-item, not by EditBarcode, so its
            // length and content can differ from the encoded data.
            return SubItemBarcodeOcr.GetEditField(mode);
        }

        /// <summary>
        /// バーコードの下に印字する文字(OCR)の編集結果を返します。
        /// </summary>
        public EditField GetEditBarcodeOCR(EditMode mode, int page)
        {
            return SubItemBarcodeOcr.GetEditField(mode, page);
        }

        #endregion

        #region 描画

        /// <summary>
        /// バーコードを描画します。データに誤りがあるときやシンボルにできないときはエラー色で枠を描きます。
        /// </summary>
        public override DrawResult DrawItem(Graphics g, EditMode mode, int page)
        {
            // The OCR text is fetched only when OCR is on and the barcode data is not an error;
            // otherwise an empty string is passed on and no text is placed.
            EditField edit = GetEditBarcode(mode, page);
            string ocr = string.Empty;
            if (OCR && edit.Result != EditField.EditResultType.Error)
            {
                EditField ocrEdit = GetEditBarcodeOCR(mode, page);
                ocr = ocrEdit.Text ?? string.Empty;
            }

            // A non-printable item counts as inside the sheet, because the sheet checks are
            // skipped for it.
            bool printable = Printable;
            bool inSheetX = !printable || IsInSheet(false, mode);
            bool inSheetY = !printable || IsInSheet(true, mode);
            bool inSectionX = true;
            bool inSectionY = true;
            int section = Section;
            // Section bounds are checked only for a printable item assigned to a section (Section
            // >= 0); otherwise both section flags stay true.
            if (section >= 0 && printable)
            {
                inSectionX = IsInSection(section, false);
                inSectionY = IsInSection(section, true);
            }

            Color foreColor = GetDrawingColor(mode, edit.Result);
            // Going outside the sheet or section recolors the symbol only in Design and Preview;
            // at print time the normal color is kept.
            if ((!inSheetX || !inSheetY || !inSectionX || !inSectionY) && (mode == EditMode.Design || mode == EditMode.Preview))
            {
                foreColor = ErrorColor;
            }
            // The returned background color marks DataSet items in Design mode; it does not affect
            // the fill below.
            Color backColor = (mode == EditMode.Design && DataSet) ? DataSetColor : BackColor;

            Rectangle bounds = Rectangle;
            // The transform is reset below, so the extent starts at the origin. The width factor
            // from GetBarWidthResolutionMagnification is always 1, so this equals the item's own
            // size.
            Rectangle validExtent = new Rectangle(0, 0, bounds.Width * GetBarWidthResolutionMagnification(BarcodeType), bounds.Height);
            bool drawn = false;
            // Save/Restore wraps ResetTransform so the caller's transform is back in place
            // afterwards; the finally block restores it even if drawing throws.
            GraphicsState state = g.Save();
            g.ResetTransform();
            try
            {
                using (Brush brush = new SolidBrush(BackColor))
                {
                    // Fills with the item's BackColor property before any bars, so gaps between
                    // bars show this color.
                    g.FillRectangle(brush, validExtent);
                }
                // Error and NoData results draw no symbol; drawn stays false, which triggers the
                // dashed frame in Design mode.
                if (edit.Result != EditField.EditResultType.Error && edit.Result != EditField.EditResultType.NoData)
                {
                    EditBarcode editBarcode = edit as EditBarcode;
                    // A plain EditField has no byte data, so its text is turned into bytes with
                    // the item's Encoding. The MaxiCode post code exists only on EditBarcode.
                    byte[] data = (editBarcode == null) ? Encoding.GetBytes(edit.Text ?? string.Empty) : editBarcode.Data;
                    byte[] postCode = (editBarcode == null) ? null : editBarcode.MAXI_PostCode;
                    // Input results tell DrawOCR to size the text by the item length instead of
                    // the actual text.
                    bool input = edit.Result == EditField.EditResultType.Input;
                    drawn = DrawBarcode(data, ocr, input, postCode, g, bounds, Color.White, foreColor, BarcodeDrawType.Draw);
                }
                if (mode == EditMode.Design && (!drawn || edit.Result == EditField.EditResultType.Error))
                {
                    // シンボルにできないデータは、エラー色の枠で位置を示す
                    using (Pen pen = new Pen(edit.Result == EditField.EditResultType.NoData ? NoDataColor : ErrorColor))
                    {
                        pen.DashStyle = DashStyle.Dash;
                        // DrawRectangle covers width+1 pixels, so subtracting 1 keeps the right
                        // and bottom edges inside the item; Math.Max keeps a 0- or 1-dot item at a
                        // 1-dot frame.
                        g.DrawRectangle(pen, 0, 0, Math.Max(validExtent.Width - 1, 1), Math.Max(validExtent.Height - 1, 1));
                    }
                }
            }
            finally
            {
                g.Restore(state);
            }

            // An edit error message takes priority over out-of-sheet warnings; the latter are
            // reported only in Design mode, and any other case clears the last message.
            if (edit.Result == EditField.EditResultType.Error)
            {
                mLastDrawingMessage = edit.ErrorMessage;
            }
            else if ((!inSheetX || !inSheetY || !inSectionX || !inSectionY) && mode == EditMode.Design)
            {
                mLastDrawingMessage = GetOutOfSheetMessage(inSheetX, inSheetY, inSectionX, inSectionY);
            }
            else
            {
                mLastDrawingMessage = null;
            }

            return new DrawResult(backColor, foreColor, string.Empty);
        }

        /// <summary>
        /// バーコードの種類に応じた描画処理を呼び出します。
        /// </summary>
        private bool DrawBarcode(byte[] data, string ocr, bool input, byte[] postCode, Graphics g, Rectangle rectangle, Color backColor, Color foreColor, BarcodeDrawType drawType)
        {
            // Every type not listed falls to DrawJAN; if EncodeLinear has no case for it, it
            // throws NotSupportedException, which DrawJAN catches and reports as false.
            switch (BarcodeType)
            {
                case BarcodeTypes.RSS14:
                case BarcodeTypes.RSS14_Truncated:
                case BarcodeTypes.RSS14_Stacked:
                case BarcodeTypes.RSS14_Stacked_Omnidirectional:
                case BarcodeTypes.RSS_Limited:
                case BarcodeTypes.RSS_UPCA:
                case BarcodeTypes.RSS_UPCE:
                case BarcodeTypes.RSS_EAN13:
                case BarcodeTypes.RSS_EAN8:
                case BarcodeTypes.RSS_128_CCAB:
                case BarcodeTypes.RSS_128_CCC:
                    return DrawRSS(data, ocr, input, g, rectangle, backColor, foreColor, drawType);
                case BarcodeTypes.QR1:
                case BarcodeTypes.QR2:
                case BarcodeTypes.MicroQR:
                    return DrawQR(data, input, g, rectangle, backColor, foreColor, drawType);
                case BarcodeTypes.DataMatrix:
                    return DrawDATA(data, input, g, rectangle, backColor, foreColor, drawType);
                case BarcodeTypes.MAXI:
                    return DrawMAXI(data, input, postCode, g, rectangle, backColor, foreColor, drawType);
                case BarcodeTypes.PDF417:
                    return DrawPDF(data, input, g, rectangle, backColor, foreColor, drawType);
                default:
                    return DrawJAN(data, ocr, input, g, rectangle, backColor, foreColor, drawType);
            }
        }

        /// <summary>
        /// 一次元バーコード(JAN/EAN/UPC、NW7、CODE39/93/128、2of5、MSI ほか)を描画または計測します。
        /// </summary>
        /// <param name="data">バーコードデータ(バーコードのエンコーディング)</param>
        /// <param name="ocr">バーコードの下に印字する文字</param>
        /// <param name="input">入力項目かどうか(文字の幅を項目長で計る)</param>
        /// <param name="g">描画先(素材の座標)</param>
        /// <param name="rectangle">素材の矩形</param>
        /// <param name="backColor">背景色</param>
        /// <param name="foreColor">バーの色</param>
        /// <param name="drawType">描画するか計測だけか</param>
        /// <returns>シンボルにできたらtrue</returns>
        public bool DrawJAN(byte[] data, string ocr, bool input, Graphics g, Rectangle rectangle, Color backColor, Color foreColor, BarcodeDrawType drawType)
        {
            try
            {
                // Null data is treated as empty text. Non-ASCII bytes cannot be linear data here
                // and decode to '?'.
                string text = System.Text.Encoding.ASCII.GetString(data ?? new byte[0]);
                List<int> addOn;
                // EncodeLinear already returns widths in dots, scaled by BarWidth or the two-width
                // ratios, so Sum gives the symbol width directly.
                List<int> elements = EncodeLinear(BarcodeType, text, out addOn);
                int barHeight = Math.Max(BarHeightDot, 1);
                int width = Sum(elements);
                int addOnX = width;
                if (addOn != null)
                {
                    // The add-on starts a 9-module gap after the main symbol. Example: main 190
                    // dots, BarWidth 2 → gap 18, add-on at x 208; a 20-module add-on adds 40 dots
                    // for a total width of 248.
                    addOnX = width + ADDON_GAP_MODULES * Math.Max(BarWidth, 1);
                    width = addOnX + Sum(addOn);
                }
                Size barcodeSize = new Size(width, barHeight);
                // The returned offset shifts the bars right when the OCR text is wider than the
                // symbol.
                int offset = PlaceSymbol(ocr, input, barcodeSize, g, foreColor, backColor, drawType);
                if (drawType == BarcodeDrawType.Draw)
                {
                    using (Brush brush = new SolidBrush(foreColor))
                    {
                        DrawBars(g, elements, offset, 0, barHeight, brush);
                        if (addOn != null)
                        {
                            // Add-on bars start lap dots lower and are lap dots shorter than the
                            // main bars. The clamp keeps them at least 1 dot tall; for example,
                            // barHeight 5 gives lap at most 4 and 1-dot add-on bars.
                            int lap = Math.Min(EXTENSIONLAP, barHeight - 1);
                            DrawBars(g, addOn, offset + addOnX, lap, barHeight - lap, brush);
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// GS1 DataBar(RSS) を描画または計測します。
        /// 合成シンボルは一次元部分(EAN/UPC、GS1-128)を描き、DataBar 単体は公称寸法の枠と斜線で代替します。
        /// </summary>
        public bool DrawRSS(byte[] data, string ocr, bool input, Graphics g, Rectangle rectangle, Color backColor, Color foreColor, BarcodeDrawType drawType)
        {
            try
            {
                string text = System.Text.Encoding.ASCII.GetString(data ?? new byte[0]);
                // Only the text before the first '|' is used; the composite part after it is not
                // encoded or drawn.
                int separator = text.IndexOf('|');
                string linearText = (separator >= 0) ? text.Substring(0, separator) : text;
                int module = Math.Max(BarWidth, 1);
                int barHeight = Math.Max(BarHeightDot, 1);

                BarcodeTypes linearType;
                switch (BarcodeType)
                {
                    case BarcodeTypes.RSS_UPCA: linearType = BarcodeTypes.UPCA; break;
                    case BarcodeTypes.RSS_UPCE: linearType = BarcodeTypes.UPCE; break;
                    case BarcodeTypes.RSS_EAN13: linearType = BarcodeTypes.JAN13; break;
                    case BarcodeTypes.RSS_EAN8: linearType = BarcodeTypes.JAN8; break;
                    case BarcodeTypes.RSS_128_CCAB:
                    case BarcodeTypes.RSS_128_CCC: linearType = BarcodeTypes.UCC128; break;
                    default: linearType = BarcodeType; break;
                }

                List<int> elements = null;
                Size barcodeSize;
                // A changed type means a linear component exists; any add-on found while encoding
                // it is dropped.
                if (linearType != BarcodeType)
                {
                    List<int> addOn;
                    elements = EncodeLinear(linearType, linearText, out addOn);
                    barcodeSize = new Size(Sum(elements), barHeight);
                }
                else
                {
                    // DataBar の公称モジュール数(幅)
                    int modules;
                    switch (BarcodeType)
                    {
                        case BarcodeTypes.RSS14_Stacked:
                        case BarcodeTypes.RSS14_Stacked_Omnidirectional: modules = 50; break;
                        case BarcodeTypes.RSS_Limited: modules = 74; break;
                        default: modules = 96; break;
                    }
                    // Width is the nominal module count times BarWidth; for example, default 96
                    // modules at BarWidth 2 gives a 192-dot frame. Height is the bar height, as
                    // for linear symbols.
                    barcodeSize = new Size(modules * module, barHeight);
                }

                int offset = PlaceSymbol(ocr, input, barcodeSize, g, foreColor, backColor, drawType);
                if (drawType == BarcodeDrawType.Draw)
                {
                    using (Brush brush = new SolidBrush(foreColor))
                    {
                        if (elements != null)
                        {
                            DrawBars(g, elements, offset, 0, barHeight, brush);
                        }
                        else
                        {
                            DrawStandInSymbol(g, brush, new Rectangle(offset, 0, barcodeSize.Width, barcodeSize.Height), false);
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// QRコード(マイクロQRはモデル2で代替)を描画または計測します。1セルは QR_CellSize ドットです。
        /// </summary>
        public bool DrawQR(byte[] data, bool input, Graphics g, Rectangle rectangle, Color backColor, Color foreColor, BarcodeDrawType drawType)
        {
            try
            {
                Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
                // MARGIN 0 drops the quiet zone, so matrix dimensions equal the symbol's module
                // count and the item size holds only the symbol.
                hints[EncodeHintType.MARGIN] = 0;
                // The writer gets the same character set that decodes the bytes on the next lines,
                // so the characters round-trip to the intended bytes.
                hints[EncodeHintType.CHARACTER_SET] = Encoding.WebName;
                ZXing.QrCode.Internal.ErrorCorrectionLevel level;
                // Every setting without its own case, including M, falls to level M.
                switch (QR_ErrorCollection)
                {
                    case QR_ErrorCollectionTypes.L_7: level = ZXing.QrCode.Internal.ErrorCorrectionLevel.L; break;
                    case QR_ErrorCollectionTypes.Q_25: level = ZXing.QrCode.Internal.ErrorCorrectionLevel.Q; break;
                    case QR_ErrorCollectionTypes.H_30: level = ZXing.QrCode.Internal.ErrorCorrectionLevel.H; break;
                    default: level = ZXing.QrCode.Internal.ErrorCorrectionLevel.M; break;
                }
                hints[EncodeHintType.ERROR_CORRECTION] = level;
                // Requesting 0×0 keeps the writer from enlarging the matrix; DrawMatrix scales
                // each module to the cell size afterwards.
                BitMatrix matrix = new MultiFormatWriter().encode(Encoding.GetString(data ?? new byte[0]), BarcodeFormat.QR_CODE, 0, 0, hints);
                // A cell size below 1 is raised to 1 so the symbol never has zero size; mCellSize
                // records the value used.
                int cell = Math.Max(QR_CellSize, 1);
                mCellSize = (short)cell;
                return DrawMatrix(matrix, cell, cell, g, foreColor, drawType);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// データマトリックスを描画または計測します。セルの大きさは DataMatrix_CellSizeH/V ドットです。
        /// </summary>
        public bool DrawDATA(byte[] data, bool input, Graphics g, Rectangle rectangle, Color backColor, Color foreColor, BarcodeDrawType drawType)
        {
            try
            {
                Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
                hints[EncodeHintType.MARGIN] = 0;
                // A minimum size is passed only when both cells-per-line and line count are
                // positive; otherwise the writer chooses the smallest size that fits.
                if (DataMatrix_CellPerLine > 0 && DataMatrix_LineCount > 0)
                {
                    hints[EncodeHintType.MIN_SIZE] = new Dimension(DataMatrix_CellPerLine, DataMatrix_LineCount);
                }
                BitMatrix matrix = new MultiFormatWriter().encode(Encoding.GetString(data ?? new byte[0]), BarcodeFormat.DATA_MATRIX, 0, 0, hints);
                // Horizontal and vertical cell sizes are separate, so the cells may be
                // rectangular; each is at least 1 dot.
                return DrawMatrix(matrix, Math.Max(DataMatrix_CellSizeH, 1), Math.Max(DataMatrix_CellSizeV, 1), g, foreColor, drawType);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// PDF417 を描画または計測します。モジュール幅は PDF417_MinModuleWidth、行の高さは PDF417_MinModulePitch ドットです。
        /// </summary>
        public bool DrawPDF(byte[] data, bool input, Graphics g, Rectangle rectangle, Color backColor, Color foreColor, BarcodeDrawType drawType)
        {
            try
            {
                Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
                hints[EncodeHintType.MARGIN] = 0;
                hints[EncodeHintType.CHARACTER_SET] = Encoding.WebName;
                hints[EncodeHintType.PDF417_ASPECT_RATIO] = ZXing.PDF417.Internal.PDF417AspectRatio.A1;
                hints[EncodeHintType.PDF417_COMPACT] = PDF417_Reduced;
                // The level is clamped to 0..8 and turned into the enum name; for example, 12
                // becomes "L8" and -1 becomes "L0".
                int securityLevel = Math.Min(Math.Max(PDF417_SecurityLevel, 0), 8);
                hints[EncodeHintType.ERROR_CORRECTION] = (ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel)Enum.Parse(
                    typeof(ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel), "L" + securityLevel.ToString(System.Globalization.CultureInfo.InvariantCulture));
                // When either count is set, it is fixed exactly and the unset one gets a range.
                // Example: 5 data codewords and line count 0 → columns 5..5, rows 3..90. With
                // neither set, the writer chooses.
                if (PDF417_DataCodeWord > 0 || PDF417_SymbolLineCount > 0)
                {
                    int columns = (PDF417_DataCodeWord > 0) ? PDF417_DataCodeWord : 30;
                    int rows = (PDF417_SymbolLineCount > 0) ? PDF417_SymbolLineCount : 90;
                    hints[EncodeHintType.PDF417_DIMENSIONS] = new ZXing.PDF417.Internal.Dimensions(
                        (PDF417_DataCodeWord > 0) ? columns : 1, columns, (PDF417_SymbolLineCount > 0) ? rows : 3, rows);
                }
                BitMatrix matrix = new MultiFormatWriter().encode(Encoding.GetString(data ?? new byte[0]), BarcodeFormat.PDF_417, 0, 0, hints);
                // Module width and row pitch are scaled separately from the same matrix, so each
                // row's height is the pitch setting.
                return DrawMatrix(matrix, Math.Max(PDF417_MinModuleWidth, 1), Math.Max(PDF417_MinModulePitch, 1), g, foreColor, drawType);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// マキシコードを描画または計測します。ZXing.Net に符号化器が無いので、公称寸法の枠と中央の同心円で代替します。
        /// </summary>
        public bool DrawMAXI(byte[] data, bool input, byte[] postCode, Graphics g, Rectangle rectangle, Color backColor, Color foreColor, BarcodeDrawType drawType)
        {
            try
            {
                PrinterInfo printerInfo = PrinterInfo;
                // MmToDot turns the nominal size into dots at the printer's resolution, so the
                // frame is the same physical size on any printer.
                Size size = (printerInfo == null)
                    ? new Size(rectangle.Width, rectangle.Height)
                    : new Size(printerInfo.BasicInfo.MmToDot(MAXI_WIDTH_MM), printerInfo.BasicInfo.MmToDot(MAXI_HEIGHT_MM));
                return PlaceMatrixSymbol(size, g, drawType, delegate(Graphics graphics)
                {
                    using (Brush brush = new SolidBrush(foreColor))
                    {
                        DrawStandInSymbol(graphics, brush, new Rectangle(Point.Empty, size), true);
                    }
                });
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// OCR文字の大きさ(ドット)を返します。空の文字列は大きさ0です。
        /// </summary>
        public Size GetOcrSize(string ocr)
        {
            // Null counts as empty, so callers can pass an unset OCR string without checking.
            if (string.IsNullOrEmpty(ocr))
            {
                return Size.Empty;
            }
            return GetTextExtent(ocr, true, null);
        }

        /// <summary>
        /// バー幅の描画解像度の倍率を返します。バーはプリンタの整数ドットで描くので、どの種類も1倍です。
        /// </summary>
        public static int GetBarWidthResolutionMagnification(BarcodeTypes barcodeType)
        {
            // Always returns 1 for every type, so DrawItem's extent and the width passed to
            // DrawOCR are the plain dot width.
            return 1;
        }

        /// <summary>
        /// 指定した種類の既定のスタートキャラクタ(プリンタ情報の先頭の候補、無ければ空)を返します。
        /// </summary>
        public string GetDefaultStartChar(BarcodeTypes barcodeType)
        {
            // Null printer info, a type the printer lacks, or an empty candidate list all give an
            // empty string.
            PrinterBarcodeInfo info = PrinterInfo?.GetBarcode(barcodeType);
            return (info != null && info.IsAvailableStartChar && info.StartChars.Count > 0) ? info.StartChars[0] : string.Empty;
        }

        /// <summary>
        /// 指定した種類の既定のストップキャラクタ(プリンタ情報の先頭の候補、無ければ空)を返します。
        /// </summary>
        public string GetDefaultStopChar(BarcodeTypes barcodeType)
        {
            PrinterBarcodeInfo info = PrinterInfo?.GetBarcode(barcodeType);
            return (info != null && info.IsAvailableStopChar && info.StopChars.Count > 0) ? info.StopChars[0] : string.Empty;
        }

        /// <summary>
        /// ウィザードで選んだ書式を設定します。
        /// 書式の各項目を連結項目(入力・価格・価格チェックディジット)にし、項目長の合計をフィールドの長さにします。
        /// </summary>
        /// <param name="formatInfo">バーコードの書式</param>
        public void SetWizard(PrinterBarcodeFormatInfo formatInfo)
        {
            // All changes go into one undo transaction, which is committed in finally even if a
            // step throws.
            LayoutUndoTransaction transaction = StartTransaction();
            try
            {
                IList<PrinterBarcodeFormatItemInfo> items = formatInfo.FormatItemList;
                // The join array has a fixed length: format items beyond it are ignored, and joins
                // beyond the format's item count are disabled, touching only the ones that are
                // still enabled.
                LayoutFileItemJoin[] joins = ((LayoutFileItemField)mLayoutFileItem).Join;
                int totalLength = 0;
                for (int i = 0; i < joins.Length; i++)
                {
                    LayoutFileItemJoin join = joins[i];
                    if (i < items.Count)
                    {
                        PrinterBarcodeFormatItemInfo item = items[i];
                        // Only PriceCheckDigit items keep their own join type; every other format
                        // item type, price included, becomes an Input join.
                        JoinTypes joinType = (item.ItemType == BarcodeFormatItemTypes.PriceCheckDigit) ? JoinTypes.PriceCheckDigit : JoinTypes.Input;
                        SetFieldValue(transaction, join, "Enabled", true);
                        SetFieldValue(transaction, join, "JoinType", joinType);
                        SetFieldValue(transaction, join, "Name", item.Name);
                        SetFieldValue(transaction, join, "Text", string.Empty);
                        // Each join copies its field from position 1 for the item's length, so
                        // every join supplies exactly its own digits.
                        SetFieldValue(transaction, join, "FieldCopyStart", 1);
                        SetFieldValue(transaction, join, "FieldCopyLength", item.Length);
                        totalLength += item.Length;
                    }
                    else if (join.Enabled)
                    {
                        SetFieldValue(transaction, join, "Enabled", false);
                    }
                }
                SetFieldValue(transaction, mLayoutFileItem, "Wizard", true);
                SetFieldValue(transaction, mLayoutFileItem, "DataType", DataTypes.Joined);
                // Field length is the sum of item lengths; for example, items of 2, 10 and 1 give
                // 13.
                SetFieldValue(transaction, mLayoutFileItem, "Length", totalLength);
                // Resizes the item for the new format while the transaction is still open.
                SetSize();
            }
            finally
            {
                CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// バーコードの大きさをシンボルとOCR文字から決めます。
        /// 利用者が幅・高さを変えた場合は、それに近いバー幅(二次元はセルの大きさ)・バーの高さに直してから計ります。
        /// </summary>
        public override IList<LayoutItem> SetSize(EditMode mode, int page, IList<LayoutItem> excludedItems, bool force, IList<LayoutItem> allItems, bool isRelativeSettingForce)
        {
            IList<LayoutItem> result;
            LayoutUndoTransaction transaction = StartTransactionIfWorking();
            try
            {
                LayoutFileItemBarcode file = (LayoutFileItemBarcode)mLayoutFileItem;
                byte[] data;
                string ocr;
                // Measurement uses real data only when it is fixed and valid; otherwise it uses a
                // default value of the right shape.
                GetMeasurementData(out data, out ocr);

                // OCR height includes the line-feed pitch between the bars and the text, so the
                // bar height computed below leaves room for it.
                int ocrHeight = OCR ? GetOcrSize(ocr).Height + LineFeedPitchDot : 0;
                // Only linear symbols take their height from the item: for example, item height
                // 120 with OCR height 24 gives 96. The result is raised to the minimum, and capped
                // at the maximum only when the maximum is not below the minimum.
                if (mHeightResize && !Is2DimensionSymbol(BarcodeType))
                {
                    int barHeight = Math.Max(file.Height - ocrHeight, BarHeightDotMin);
                    int barHeightMax = BarHeightDotMax;
                    if (barHeightMax >= BarHeightDotMin)
                    {
                        barHeight = Math.Min(barHeight, barHeightMax);
                    }
                    SetFieldValue(transaction, mLayoutFileItem, "BarHeight", barHeight);
                }
                if (mWidthResize)
                {
                    // Runs after the bar height change, so the width fit measures the symbol with
                    // the new settings.
                    FitModuleSizeToWidth(transaction, data, file.Width);
                }

                int width = file.Width;
                int height = file.Height;
                int newWidth;
                int newHeight;
                try
                {
                    // A 1×1 bitmap supplies a Graphics for measuring text; nothing is kept from
                    // the picture.
                    using (Bitmap image = new Bitmap(1, 1))
                    {
                        using (Graphics graphics = Graphics.FromImage(image))
                        {
                            DummyDrawBarcode(data, ocr, graphics, BarcodeDrawType.NotDraw);
                        }
                    }
                    // DummyDrawBarcode in NotDraw mode has written the fitted size straight into
                    // file.Width/Height. It is read here, and the finally block puts the old
                    // values back so the change goes through SetFieldValue and the undo record.
                    newWidth = Math.Max(file.Width, 1);
                    newHeight = Math.Max(file.Height, 1);
                }
                finally
                {
                    file.Width = width;
                    file.Height = height;
                }
                SetFieldValue(transaction, mLayoutFileItem, "Width", newWidth);
                SetFieldValue(transaction, mLayoutFileItem, "Height", newHeight);

                // Variable labels move the items positioned relative to this one, since its size
                // may have changed.
                if (IsVariableLabel)
                {
                    ResetRelativePositionObject(this, LayoutFinder.UserRelativeItems, transaction, mode, isRelativeSettingForce);
                }
                // The returned items are those whose layout depends on this item's new size.
                result = SetSizeDestinationItems(mode, page, excludedItems, allItems);
            }
            finally
            {
                CommitTransaction(transaction);
            }
            return result;
        }

        #endregion

        #region 描画の下請け

        /// <summary>
        /// 寸法を計るデータとOCR文字を求めます(固定・バイナリデータは編集結果、それ以外は既定値)。
        /// </summary>
        private void GetMeasurementData(out byte[] data, out string ocr)
        {
            DataTypes dataType = DataType;
            // A reference item is treated by its referenced field's data type.
            if (dataType == DataTypes.Reference && ReferenceField != null)
            {
                dataType = ReferenceField.DataType;
            }
            EditBarcode editBarcode = null;
            // Only fixed text and binary data are known at design time; other types have no stable
            // value, so a default of the right shape is measured.
            if (dataType == DataTypes.Text || dataType == DataTypes.BinaryData)
            {
                editBarcode = GetEditBarcode(EditMode.Design) as EditBarcode;
            }
            if (editBarcode != null && editBarcode.Result != EditField.EditResultType.Error)
            {
                data = editBarcode.Data;
                ocr = OCR ? (GetEditBarcodeOCR(EditMode.Design).Text ?? string.Empty) : string.Empty;
            }
            else
            {
                // The default value is encoded as ASCII, like linear data in DrawJAN.
                data = System.Text.Encoding.ASCII.GetBytes(EditBarcode.GetDefaultValue(this, EditBarcode.BarcodeEditMode.Barcode));
                // Placeholder OCR text is Length zeros, so the measured text width matches a
                // full-length value.
                ocr = OCR ? new string('0', SubItemBarcodeOcr.Length) : string.Empty;
            }
        }

        /// <summary>
        /// 利用者が指定した幅に近くなるように、バー幅(一次元)またはセルの大きさ(QR)を決めます。
        /// </summary>
        private void FitModuleSizeToWidth(LayoutUndoTransaction transaction, byte[] data, int width)
        {
            BarcodeTypes barcodeType = BarcodeType;
            if (barcodeType == BarcodeTypes.QR1 || barcodeType == BarcodeTypes.QR2 || barcodeType == BarcodeTypes.MicroQR)
            {
                int cellSize = QR_CellSize;
                // Setting the cell size to 1 first makes the measured width equal the module
                // count. Example: 25 modules, target width 80 → 3.2 → 3, then clamped to the
                // min/max range. If measuring fails, the previous cell size is written back.
                SetFieldValue(transaction, mLayoutFileItem, "QR_CellSize", 1);
                Size symbol;
                if (MeasureSymbol(data, out symbol) && symbol.Width > 0)
                {
                    // MidpointRounding.AwayFromZero rounds exact halves up; for example, 62.5/25 =
                    // 2.5 becomes 3.
                    cellSize = Math.Min(Math.Max((int)Math.Round((double)width / symbol.Width, MidpointRounding.AwayFromZero), QR_CellSizeMin), QR_CellSizeMax);
                }
                SetFieldValue(transaction, mLayoutFileItem, "QR_CellSize", cellSize);
            }
            else if (!Is2DimensionSymbol(barcodeType) && !IsTwoWidthSymbology(barcodeType))
            {
                int barWidth = BarWidth;
                // Two-width symbologies and 2D types other than QR keep their settings. Their
                // widths do not scale with a single bar width, so they are left out.
                SetFieldValue(transaction, mLayoutFileItem, "BarWidth", 1);
                Size symbol;
                if (MeasureSymbol(data, out symbol) && symbol.Width > 0)
                {
                    // Example: a symbol 95 dots wide at bar width 1 and a target of 200 → 2.105 →
                    // 2. The maximum applies only when it is not below the minimum.
                    barWidth = (int)Math.Round((double)width / symbol.Width, MidpointRounding.AwayFromZero);
                    barWidth = Math.Max(barWidth, BarWidthMin);
                    if (BarWidthMax >= BarWidthMin)
                    {
                        barWidth = Math.Min(barWidth, BarWidthMax);
                    }
                }
                SetFieldValue(transaction, mLayoutFileItem, "BarWidth", barWidth);
            }
        }

        /// <summary>
        /// OCR文字を除いたシンボルの大きさを計ります。
        /// </summary>
        private bool MeasureSymbol(byte[] data, out Size size)
        {
            // OCR is turned off on the file item for the duration of the call and restored in
            // finally, so the measured size holds the symbol only.
            bool ocr = ((LayoutFileItemBarcode)mLayoutFileItem).OCR;
            ((LayoutFileItemBarcode)mLayoutFileItem).OCR = false;
            try
            {
                // SizeSet mode never touches the Graphics in PlaceSymbol or PlaceMatrixSymbol, so
                // null is acceptable here. If encoding fails before placement, mBarcodeSize still
                // holds an older value, which is why callers check the result.
                bool result = DrawBarcode(data, string.Empty, false, null, null, Rectangle, Color.White, Color.Black, BarcodeDrawType.SizeSet);
                size = mBarcodeSize;
                return result;
            }
            finally
            {
                ((LayoutFileItemBarcode)mLayoutFileItem).OCR = ocr;
            }
        }

        /// <summary>
        /// OCR文字を描画または計測し、シンボルの大きさと左の余白を記録します。
        /// 計測(NotDraw)では素材の大きさをシンボルとOCR文字が収まる大きさにします。
        /// </summary>
        /// <returns>OCR文字がシンボルより広い場合の、シンボルの左の余白</returns>
        private int PlaceSymbol(string ocr, bool input, Size barcodeSize, Graphics g, Color foreColor, Color backColor, BarcodeDrawType drawType)
        {
            // Set in every mode; MeasureSymbol reads it back after a SizeSet pass.
            mBarcodeSize = barcodeSize;
            if (drawType == BarcodeDrawType.NotDraw)
            {
                // The item starts at the symbol's size; DrawOCR then handles the OCR text in the
                // same NotDraw pass.
                mLayoutFileItem.Width = barcodeSize.Width;
                mLayoutFileItem.Height = barcodeSize.Height;
            }
            int offset = 0;
            // SizeSet skips DrawOCR, so the offset stays 0 and the Graphics may be null.
            if (drawType == BarcodeDrawType.Draw || drawType == BarcodeDrawType.NotDraw)
            {
                offset = DrawOCR(ocr, input, barcodeSize, g, foreColor, backColor, drawType, true, GetBarWidthResolutionMagnification(BarcodeType));
            }
            mLeftSpacing = offset;
            return offset;
        }

        /// <summary>
        /// 二次元シンボルのセルを描画または計測します。
        /// </summary>
        private bool DrawMatrix(BitMatrix matrix, int cellWidth, int cellHeight, Graphics g, Color foreColor, BarcodeDrawType drawType)
        {
            // Symbol size is modules times cell size; for example, a 21×21 matrix with 4-dot cells
            // is 84×84 dots.
            Size size = new Size(matrix.Width * cellWidth, matrix.Height * cellHeight);
            return PlaceMatrixSymbol(size, g, drawType, delegate(Graphics graphics)
            {
                using (Brush brush = new SolidBrush(foreColor))
                {
                    for (int y = 0; y < matrix.Height; y++)
                    {
                        int runStart = -1;
                        // x runs one past the last column so a run reaching the right edge is
                        // closed by the virtual "off" cell. Example: row on,on,off,on with 3-dot
                        // cells fills x 0 width 6 and x 9 width 3.
                        for (int x = 0; x <= matrix.Width; x++)
                        {
                            bool on = x < matrix.Width && matrix[x, y];
                            if (on && runStart < 0)
                            {
                                runStart = x;
                            }
                            else if (!on && runStart >= 0)
                            {
                                graphics.FillRectangle(brush, runStart * cellWidth, y * cellHeight, (x - runStart) * cellWidth, cellHeight);
                                runStart = -1;
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// OCR文字を持たない二次元シンボルの大きさを記録し、描画の場合は描画処理を呼び出します。
        /// </summary>
        private bool PlaceMatrixSymbol(Size size, Graphics g, BarcodeDrawType drawType, Action<Graphics> draw)
        {
            mBarcodeSize = size;
            // 2D symbols have no OCR text, so there is never a left offset.
            mLeftSpacing = 0;
            // SizeSet falls through both branches and only records the size.
            if (drawType == BarcodeDrawType.NotDraw)
            {
                mLayoutFileItem.Width = size.Width;
                mLayoutFileItem.Height = size.Height;
            }
            else if (drawType == BarcodeDrawType.Draw)
            {
                draw(g);
            }
            return true;
        }

        /// <summary>
        /// バーとスペースの幅(ドット、バーから交互)の並びを描画します。
        /// </summary>
        private static void DrawBars(Graphics g, IList<int> elements, int x, int y, int height, Brush brush)
        {
            // Even positions are bars and odd positions spaces, and x advances for both. Example:
            // [2,1,3] at x 10 fills 10–11 and 13–15.
            for (int i = 0; i < elements.Count; i++)
            {
                if ((i % 2) == 0)
                {
                    g.FillRectangle(brush, x, y, elements[i], height);
                }
                x += elements[i];
            }
        }

        /// <summary>
        /// 符号化器の無いシンボルの代替として、枠と識別模様(斜線、またはマキシコードの同心円)を描画します。
        /// </summary>
        private static void DrawStandInSymbol(Graphics g, Brush brush, Rectangle area, bool bullseye)
        {
            // Pen width is 1/40 of the shorter side, at least 1; for example, 192×50 gives 1 and
            // 400×400 gives 10.
            using (Pen pen = new Pen(brush, Math.Max(1, Math.Min(area.Width, area.Height) / 40)))
            {
                g.DrawRectangle(pen, area.X, area.Y, Math.Max(area.Width - 1, 1), Math.Max(area.Height - 1, 1));
                if (bullseye)
                {
                    int cx = area.X + area.Width / 2;
                    int cy = area.Y + area.Height / 2;
                    // The three rings have radii of 1, 2 and 3 steps, a step being 1/18 of the
                    // shorter side; for example, 330 dots gives radii 18, 36 and 54 around the
                    // center.
                    int step = Math.Max(Math.Min(area.Width, area.Height) / 18, 1);
                    for (int r = step; r <= step * 3; r += step)
                    {
                        g.DrawEllipse(pen, cx - r, cy - r, r * 2, r * 2);
                    }
                }
                else
                {
                    // Diagonals rise at 45° from bottom-left to top-right. Starting one height
                    // left of the area lets the first line cover the bottom-left corner. Spacing
                    // is a quarter of the height, at least 2 dots.
                    for (int x = area.Left - area.Height; x < area.Right; x += Math.Max(area.Height / 4, 2))
                    {
                        g.DrawLine(pen, x, area.Bottom, x + area.Height, area.Top);
                    }
                }
            }
        }

        /// <summary>
        /// Total width in dots of an element list; an empty list gives 0.
        /// </summary>
        private static int Sum(IList<int> values)
        {
            int sum = 0;
            foreach (int value in values)
            {
                sum += value;
            }
            return sum;
        }

        #endregion

        #region 一次元シンボルの符号化

        /// <summary>
        /// 太いバー・細いバーの二種類の幅で表すシンボルかどうか
        /// </summary>
        private static bool IsTwoWidthSymbology(BarcodeTypes barcodeType)
        {
            // Decides whether EncodeLinear reduces module runs to wide/narrow flags, and
            // FitModuleSizeToWidth skips these types.
            switch (barcodeType)
            {
                case BarcodeTypes.NW7:
                case BarcodeTypes.NW7_Short:
                case BarcodeTypes.NW7_SATOC:
                case BarcodeTypes.CODE39:
                case BarcodeTypes.Interleaved2of5:
                case BarcodeTypes.Industrial2of5:
                case BarcodeTypes.Matrix2of5:
                case BarcodeTypes.CODE11:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 細いバー・太いバー・細いスペース・太いスペースの幅(ドット)を返します。
        /// 比率が任意の場合は個別の設定値を、それ以外はバー幅を単位にした比率を使います。
        /// </summary>
        private void GetTwoWidths(out int narrowBar, out int wideBar, out int narrowSpace, out int wideSpace)
        {
            // Ratios use BarWidth as the unit; for example, Narrow2_Wide5 with BarWidth 3 gives 6
            // and 15 dots.
            int unit = Math.Max(BarWidth, 1);
            switch (BarRatio)
            {
                case BarRatioTypes.Narrow1_Wide2:
                    narrowBar = narrowSpace = unit;
                    wideBar = wideSpace = unit * 2;
                    break;
                case BarRatioTypes.Narrow1_Wide3:
                    narrowBar = narrowSpace = unit;
                    wideBar = wideSpace = unit * 3;
                    break;
                case BarRatioTypes.Narrow2_Wide5:
                    narrowBar = narrowSpace = unit * 2;
                    wideBar = wideSpace = unit * 5;
                    break;
                default:
                    // In the individual-width case, a value of zero or less falls back to the unit
                    // for narrow elements and three units for wide ones.
                    narrowBar = (NarrowBar > 0) ? NarrowBar : unit;
                    wideBar = (WideBar > 0) ? WideBar : unit * 3;
                    narrowSpace = (NarrowSpace > 0) ? NarrowSpace : unit;
                    wideSpace = (WideSpace > 0) ? WideSpace : unit * 3;
                    break;
            }
        }

        /// <summary>
        /// 一次元シンボルを、バーとスペースの幅(ドット、バーから交互)の並びに符号化します。
        /// EAN/UPC のアドオン(2桁・5桁)は addOn に別に返します。
        /// </summary>
        private List<int> EncodeLinear(BarcodeTypes barcodeType, string text, out List<int> addOn)
        {
            // Stays null unless an EAN/UPC body is followed by add-on digits.
            addOn = null;
            bool[] modules;
            string addOnText = null;
            switch (barcodeType)
            {
                case BarcodeTypes.JAN13:
                case BarcodeTypes.JAN13_Extension:
                case BarcodeTypes.JAN13_OCR:
                case BarcodeTypes.JAN13_Price:
                case BarcodeTypes.JAN13_Price_Extension:
                case BarcodeTypes.BookLand:
                    // Body lengths 12, 7 and 11 exclude the check digit; EncodeUpcEan uses them to
                    // split off any add-on.
                    modules = EncodeUpcEan(BarcodeFormat.EAN_13, 12, text, out addOnText);
                    break;
                case BarcodeTypes.JAN8:
                case BarcodeTypes.JAN8_Extension:
                case BarcodeTypes.JAN8_OCR:
                    modules = EncodeUpcEan(BarcodeFormat.EAN_8, 7, text, out addOnText);
                    break;
                case BarcodeTypes.UPCA:
                case BarcodeTypes.UPCA_Extension:
                case BarcodeTypes.UPCA_OCR:
                case BarcodeTypes.UPCA_2:
                case BarcodeTypes.UPCA_2_Extension:
                case BarcodeTypes.UPCA_2_OCR:
                    modules = EncodeUpcEan(BarcodeFormat.UPC_A, 11, text, out addOnText);
                    break;
                case BarcodeTypes.UPCE:
                    // Only the digits are passed, so separators in the data are ignored.
                    modules = new ZXing.OneD.UPCEWriter().encode(Digits(text));
                    break;
                case BarcodeTypes.UPCAddOn:
                    modules = EncodeEanAddOn(Digits(text));
                    break;
                case BarcodeTypes.CODE93:
                    modules = new ZXing.OneD.Code93Writer().encode(text);
                    break;
                case BarcodeTypes.MSI:
                    modules = new ZXing.OneD.MSIWriter().encode(Digits(text));
                    break;
                case BarcodeTypes.CODE128A:
                case BarcodeTypes.CODE128B:
                case BarcodeTypes.CODE128C:
                case BarcodeTypes.CODE128:
                case BarcodeTypes.UCC128:
                case BarcodeTypes.UCC128_OCR_Top:
                case BarcodeTypes.UCC128_OCR_Bottom:
                case BarcodeTypes.EAN128:
                    {
                        Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
                        // The CODE128 A/B/C variants force one code set; plain CODE128 lets the
                        // writer choose.
                        if (barcodeType == BarcodeTypes.CODE128A) hints[EncodeHintType.FORCE_CODE_SET] = "A";
                        if (barcodeType == BarcodeTypes.CODE128B) hints[EncodeHintType.FORCE_CODE_SET] = "B";
                        if (barcodeType == BarcodeTypes.CODE128C) hints[EncodeHintType.FORCE_CODE_SET] = "C";
                        // GS1 variants switch on GS1 format and strip parentheses from the AI
                        // notation; for example, "(01)123" becomes "01123".
                        if (barcodeType != BarcodeTypes.CODE128 && barcodeType != BarcodeTypes.CODE128A
                            && barcodeType != BarcodeTypes.CODE128B && barcodeType != BarcodeTypes.CODE128C)
                        {
                            hints[EncodeHintType.GS1_FORMAT] = true;
                            text = text.Replace("(", string.Empty).Replace(")", string.Empty);
                        }
                        modules = new ZXing.OneD.Code128Writer().encode(text, hints);
                    }
                    break;
                case BarcodeTypes.NW7:
                case BarcodeTypes.NW7_Short:
                case BarcodeTypes.NW7_SATOC:
                    modules = new ZXing.OneD.CodaBarWriter().encode(text);
                    break;
                case BarcodeTypes.CODE39:
                    modules = new ZXing.OneD.Code39Writer().encode(text.Trim('*'));
                    break;
                case BarcodeTypes.Interleaved2of5:
                    {
                        string digits = Digits(text);
                        // ITF encodes digits in pairs, so an odd count gets a leading zero; for
                        // example, "123" becomes "0123".
                        modules = new ZXing.OneD.ITFWriter().encode(((digits.Length % 2) == 0) ? digits : "0" + digits);
                    }
                    break;
                case BarcodeTypes.Industrial2of5:
                    // These encoders build wide/narrow flags themselves, so they return here and
                    // skip the run conversion below.
                    return ToTwoWidthElements(EncodeIndustrial2of5(Digits(text)));
                case BarcodeTypes.Matrix2of5:
                    return ToTwoWidthElements(EncodeMatrix2of5(Digits(text)));
                case BarcodeTypes.CODE11:
                    return ToTwoWidthElements(EncodeCode11(text));
                default:
                    // The exception is caught by the Draw methods and shown as a symbol that could
                    // not be drawn.
                    throw new NotSupportedException(barcodeType.ToString());
            }

            if (!string.IsNullOrEmpty(addOnText))
            {
                addOn = ToModuleElements(EncodeEanAddOn(addOnText));
            }
            // Two-width types take the writer's module runs, keep only whether each run is wide,
            // and rebuild widths from the configured ratios. Single-width types multiply each run
            // by BarWidth.
            return IsTwoWidthSymbology(barcodeType) ? ToTwoWidthElements(Runs(modules)) : ToModuleElements(modules);
        }

        /// <summary>
        /// EAN/UPC の本体を符号化し、本体の後ろの2桁または5桁をアドオンとして返します。
        /// チェックディジットが合わない本体は、チェックディジットを除いて符号化し直します。
        /// </summary>
        private static bool[] EncodeUpcEan(BarcodeFormat format, int bodyLength, string text, out string addOnText)
        {
            string digits = Digits(text);
            addOnText = null;
            // By default the body carries its check digit. If the digits exceed the body by
            // exactly 2 or 5, the check digit is absent and the rest is the add-on. EAN-13
            // examples: 14 digits → 12 + 2, 17 → 12 + 5, 15 → 13 + 2, 18 → 13 + 5.
            int mainLength = bodyLength + 1;
            int rest = digits.Length - bodyLength;
            if (rest == 2 || rest == 5)
            {
                mainLength = bodyLength;
            }
            if (digits.Length > mainLength)
            {
                addOnText = digits.Substring(mainLength);
                digits = digits.Substring(0, mainLength);
            }
            // UPC-A は先頭に0を付けた EAN-13 と同じシンボルになる
            string prefix = (format == BarcodeFormat.UPC_A) ? "0" : string.Empty;
            // UPC-A is encoded with the EAN-13 writer using the zero prefix above; the 8-digit
            // form uses the EAN-8 writer.
            ZXing.OneD.UPCEANWriter writer = (format == BarcodeFormat.EAN_8)
                ? (ZXing.OneD.UPCEANWriter)new ZXing.OneD.EAN8Writer()
                : new ZXing.OneD.EAN13Writer();
            try
            {
                return writer.encode(prefix + digits);
            }
            catch (ArgumentException)
            {
                // The retry happens only when the body was given with a check digit; any other
                // length rethrows, so a wrong digit count still fails.
                if (digits.Length != bodyLength + 1)
                {
                    throw;
                }
                return writer.encode(prefix + digits.Substring(0, bodyLength));
            }
        }

        /// <summary>
        /// EAN/UPC のアドオン(2桁・5桁)を符号化します。
        /// </summary>
        private static bool[] EncodeEanAddOn(string digits)
        {
            // Each digit has a 7-module pattern in both tables; the parity string picks a table
            // for each position.
            string[] lCodes = { "0001101", "0011001", "0010011", "0111101", "0100011", "0110001", "0101111", "0111011", "0110111", "0001011" };
            string[] gCodes = { "0100111", "0110011", "0011011", "0100001", "0011101", "0111001", "0000101", "0010001", "0001001", "0010111" };
            string parity;
            if (digits.Length == 2)
            {
                string[] parities = { "LL", "LG", "GL", "GG" };
                // Two-digit parity comes from the value mod 4; for example, "34" → 2 → "GL".
                parity = parities[int.Parse(digits, System.Globalization.CultureInfo.InvariantCulture) % 4];
            }
            else if (digits.Length == 5)
            {
                string[] parities = { "GGLLL", "GLGLL", "GLLGL", "GLLLG", "LGGLL", "LLGGL", "LLLGG", "LGLGL", "LGLLG", "LLGLG" };
                int sum = 0;
                for (int i = 0; i < 5; i++)
                {
                    // Weights alternate 3 and 9; for example, "12345" gives 3+18+9+36+15 = 81 → 1
                    // → "GLGLL".
                    sum += (digits[i] - '0') * (((i % 2) == 0) ? 3 : 9);
                }
                parity = parities[sum % 10];
            }
            else
            {
                // Any other length throws, which DrawJAN reports as false.
                throw new ArgumentException(digits);
            }
            // Length is 4 + 7n + 2(n−1) modules: 20 for two digits and 47 for five.
            System.Text.StringBuilder pattern = new System.Text.StringBuilder("1011");
            for (int i = 0; i < digits.Length; i++)
            {
                if (i > 0)
                {
                    pattern.Append("01");
                }
                int d = digits[i] - '0';
                pattern.Append(parity[i] == 'L' ? lCodes[d] : gCodes[d]);
            }
            bool[] result = new bool[pattern.Length];
            for (int i = 0; i < pattern.Length; i++)
            {
                result[i] = pattern[i] == '1';
            }
            return result;
        }

        /// <summary>2of5 系の数字のパターン(N:細 W:太)</summary>
        private static readonly string[] TwoOfFivePatterns = { "NNWWN", "WNNNW", "NWNNW", "WWNNN", "NNWNW", "WNWNN", "NWWNN", "NNNWW", "WNNWN", "NWNWN" };

        /// <summary>
        /// インダストリアル 2of5 を、要素(バーから交互、true:太い)の並びに符号化します。バーだけで数字を表し、スペースは細です。
        /// </summary>
        private static List<bool> EncodeIndustrial2of5(string digits)
        {
            // Each pattern letter becomes a bar plus a narrow space; start "WWN" and stop "WNW"
            // use the same form. The digit is used directly as a table index, which holds because
            // callers pass only Digits output.
            List<bool> elements = new List<bool>();
            AppendBars(elements, "WWN");
            foreach (char c in digits)
            {
                AppendBars(elements, TwoOfFivePatterns[c - '0']);
            }
            AppendBars(elements, "WNW");
            // The last narrow space after the stop bar is removed so the sequence ends on a bar,
            // as DrawBars and Sum expect.
            elements.RemoveAt(elements.Count - 1);
            return elements;
        }

        private static void AppendBars(List<bool> elements, string bars)
        {
            foreach (char b in bars)
            {
                elements.Add(b == 'W');
                elements.Add(false);
            }
        }

        /// <summary>
        /// マトリックス 2of5 を、要素(バーから交互、true:太い)の並びに符号化します。
        /// 1文字は3本のバーと3つのスペース(最後は細い文字間)です。
        /// </summary>
        private static List<bool> EncodeMatrix2of5(string digits)
        {
            // Patterns are added as alternating bar/space elements, and a narrow space follows the
            // start and each digit, giving six elements per character.
            List<bool> elements = new List<bool>();
            AppendElements(elements, "WNNNN");
            elements.Add(false);
            foreach (char c in digits)
            {
                AppendElements(elements, TwoOfFivePatterns[c - '0']);
                elements.Add(false);
            }
            AppendElements(elements, "WNNNN");
            return elements;
        }

        private static void AppendElements(List<bool> elements, string pattern)
        {
            foreach (char e in pattern)
            {
                elements.Add(e == 'W');
            }
        }

        /// <summary>
        /// CODE11 を、要素(バーから交互、true:太い)の並びに符号化します。文字の間は細いスペースです。
        /// </summary>
        private static List<bool> EncodeCode11(string text)
        {
            // Only digits and '-' are valid; any other character throws, so the item fails to
            // draw.
            const string chars = "0123456789-";
            string[] patterns = { "NNNNW", "WNNNW", "NWNNW", "WWNNN", "NNWNW", "WNWNN", "NWWNN", "NNNWW", "WNNWN", "WNNNN", "NNWNN" };
            const string startStop = "NNWWN";
            List<bool> elements = new List<bool>();
            AppendElements(elements, startStop);
            foreach (char c in text)
            {
                int index = chars.IndexOf(c);
                if (index < 0)
                {
                    throw new ArgumentException(text);
                }
                // A narrow gap goes before each character and another before the stop pattern,
                // keeping the bar/space alternation.
                elements.Add(false);
                AppendElements(elements, patterns[index]);
            }
            elements.Add(false);
            AppendElements(elements, startStop);
            return elements;
        }

        /// <summary>
        /// モジュールの並びを、連続するモジュール数の並び(バーから)にします。
        /// </summary>
        private static List<int> Runs(bool[] modules)
        {
            List<int> runs = new List<int>();
            int start = 0;
            // Leading quiet-zone modules are skipped so the first run is a bar.
            while (start < modules.Length && !modules[start])
            {
                start++;
            }
            bool current = true;
            int count = 0;
            for (int i = start; i < modules.Length; i++)
            {
                if (modules[i] == current)
                {
                    count++;
                }
                else
                {
                    runs.Add(count);
                    current = modules[i];
                    count = 1;
                }
            }
            // A trailing space run is dropped, so the list starts and ends with a bar. Example:
            // [F,T,T,F,T,F,F] → [2,1,1]. Empty or all-space input gives an empty list.
            if (count > 0 && current)
            {
                runs.Add(count);
            }
            return runs;
        }

        /// <summary>
        /// 一種類の幅のシンボルの要素幅[ドット](1モジュール = バー幅)を返します。
        /// </summary>
        private List<int> ToModuleElements(bool[] modules)
        {
            int unit = Math.Max(BarWidth, 1);
            // Example: runs [2,1,1] with BarWidth 3 become [6,3,3] dots.
            List<int> elements = Runs(modules);
            for (int i = 0; i < elements.Count; i++)
            {
                elements[i] *= unit;
            }
            return elements;
        }

        /// <summary>
        /// 二種類の幅のシンボルの要素幅[ドット]を返します(連続が2モジュール以上なら太い要素)。
        /// </summary>
        private List<int> ToTwoWidthElements(List<int> runs)
        {
            List<bool> wide = new List<bool>();
            foreach (int run in runs)
            {
                // Any run longer than one module counts as wide; for example, [1,2,1] becomes
                // narrow, wide, narrow.
                wide.Add(run > 1);
            }
            return ToTwoWidthElements(wide);
        }

        /// <summary>
        /// 二種類の幅のシンボルの要素幅[ドット]を返します。
        /// </summary>
        private List<int> ToTwoWidthElements(List<bool> wideElements)
        {
            int narrowBar, wideBar, narrowSpace, wideSpace;
            GetTwoWidths(out narrowBar, out wideBar, out narrowSpace, out wideSpace);
            List<int> elements = new List<int>();
            for (int i = 0; i < wideElements.Count; i++)
            {
                // Even positions are bars, odd positions spaces, so bars and spaces can get
                // different narrow and wide widths.
                bool bar = (i % 2) == 0;
                elements.Add(wideElements[i] ? (bar ? wideBar : wideSpace) : (bar ? narrowBar : narrowSpace));
            }
            return elements;
        }

        /// <summary>
        /// Keeps only ASCII digits in order; for example, "49-1234" becomes "491234", and text
        /// without digits becomes empty.
        /// </summary>
        private static string Digits(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            foreach (char c in text)
            {
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        #endregion
    }
}
