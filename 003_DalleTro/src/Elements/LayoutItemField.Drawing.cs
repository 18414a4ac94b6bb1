/*
 * Measures, draws and re-targets a field item's text for a layout. Text size comes from one of two
 * paths. Printer raster, scalable and non-proportional outline fonts are sized by arithmetic on
 * cell metrics, encoded byte counts and pitches. Other fonts are measured by a DCText on a
 * throwaway bitmap. DrawItem paints the edited text into the item's rectangle moved to (0,0), then
 * sets mLastDrawingMessage and returns the colours and placeholder text for display. ChangePrinter
 * rescales the item's stored values inside one undo transaction and uses ChangePrinterFont to pick
 * the closest font on the new printer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace DalleTro.Elements
{
    /// <summary>
    /// アイテム：フィールド を表します。
    /// </summary>
    public abstract partial class LayoutItemField : LayoutItem
    {
        #region メソッド protected

        /// <summary>
        /// 指定文字列再テキストのサイズを返します。
        /// </summary>
        /// <param name="measurementText">サイズを調べる文字列。</param>
        /// <param name="scarableWidth">横方向の文字のドットサイズ(指定フォントのLogicalHeight)。</param>
        /// <param name="scarableHeight">縦方向の文字のドットサイズ(指定フォントのLogicalWidth)。</param>
        /// <param name="charPitch">文字の横間隔(ドット)。</param>
        /// <param name="adjustCharPitchToString">文字列に合わせて文字間隔を調整するか。</param>
        /// <param name="lineFeedPitch">改行の量(ドット)。</param>
        /// <param name="additionalLineFeedPitch">追加改行の量(ドット)。</param>
        /// <param name="vertical">縦書きかどうか。</param>
        /// <param name="editExChar">特殊文字情報。</param>
        /// <returns>サイズを表す Sizeオブジェクト。</returns>
        protected Size GetTextExtent(
            string measurementText,
            int scarableWidth,
            int scarableHeight,
            int charPitch,
            bool adjustCharPitchToString,
            int lineFeedPitch,
            int additionalLineFeedPitch,
            bool vertical,
            Edit.IEditExChar editExChar)
        {
            // Null or empty text returns a zero size at once, so no font lookup or measuring
            // context is created for it.
            if (string.IsNullOrEmpty(measurementText))
            {
                return new Size(0, 0);
            }

            Size result;

            // The printer font entry is looked up only when the item uses the printer font type
            // and a printer is attached. In every other case fontInfo stays null and the GDI
            // measuring path below is taken.
            PrinterInfos.PrinterFontInfo fontInfo;
            PrinterInfos.PrinterInfo printerInfo = PrinterInfo;
            // checkFlg also sets the DCText logical-height and normal-width switches further down,
            // even when no font entry was found.
            bool checkFlg = FontType == PrinterInfos.FontTypes.PrinterFont;
            if (printerInfo == null || checkFlg == false)
            {
                fontInfo = null;
            }
            else
            {
                fontInfo = printerInfo.GetFont(PrinterFontNo);
            }

            bool usePrinterFont;
            if (fontInfo == null)
            {
                usePrinterFont = false;
            }
            else
            {
                // The arithmetic path covers raster and scalable families, and outline families
                // only when not proportional. A proportional outline font therefore goes to GDI
                // measurement, which keeps it away from the InvalidOperationException thrown at
                // the top of GetTextExtentPrinterRasterFont.
                usePrinterFont = (fontInfo.FontFamily.IsRasterFont
                    || fontInfo.FontFamily.IsScalable
                    || (fontInfo.FontFamily.IsOutline && !PrinterFontProportional));
            }

            if (usePrinterFont)
            {
                result = GetTextExtentPrinterRasterFont(
                    measurementText,
                    fontInfo,
                    scarableWidth,
                    scarableHeight,
                    charPitch,
                    adjustCharPitchToString,
                    lineFeedPitch,
                    additionalLineFeedPitch,
                    vertical,
                    Encoding);
            }
            else
            {
                // Special-character info is used only by the GDI path; the arithmetic path never
                // sees editExChar.
                IList<Edit.EditExCharInfo> exCharInfos;
                if (editExChar == null)
                {
                    exCharInfos = null;
                }
                else
                {
                    exCharInfos = editExChar.ExCharInfos;
                }

                // The 1x1 bitmap exists only to give a Graphics for measuring. The nested using
                // blocks dispose the DCText first, then the Graphics, then the bitmap.
                using (Bitmap image = new Bitmap(1, 1))
                {
                    using (Graphics measurementGraphics = Graphics.FromImage(image))
                    {
                        using (DCText dc = new DCText(measurementGraphics))
                        {
                            dc.Font = GetLogFont();
                            dc.TextCharacterExtra = charPitch;
                            dc.LineFeedPitch = lineFeedPitch;
                            dc.AdditionalLineFeedPitch = additionalLineFeedPitch;
                            dc.UseLogicalHeight = checkFlg;
                            dc.UseNormalWidth = checkFlg;

                            // DCText is configured the same way DrawItem configures it, apart from
                            // the colours. This keeps measured and drawn sizes consistent.
                            result = dc.GetTextExtent(measurementText, exCharInfos);
                        }
                    }
                }
            }

            // The printer font displacement is added as an absolute value to both axes, whichever
            // path produced the size. For example, a displacement of (-2, 1) turns a 100x24 extent
            // into 102x25. DrawItem passes the same displacement as its drawing offset.
            if (IsAvailableBoldModeWithSelectedPrinterFont)
            {
                Point adjustPoint = GetPrinterFontDisplacement();
                result.Width += Math.Abs(adjustPoint.X);
                result.Height += Math.Abs(adjustPoint.Y);
            }

            return result;
        }

        /// <summary>
        /// プリンターフォントのラスターフォントの指定文字列のサイズを返します。
        /// </summary>
        /// <param name="measurementText">サイズを調べる文字列。</param>
        /// <param name="fontInfo">プリンターフォント情報。</param>
        /// <param name="scarableWidth">横方向の文字のドットサイズ(指定フォントのLogicalHeight)。</param>
        /// <param name="scarableHeight">縦方向の文字のドットサイズ(指定フォントのLogicalWidth)。</param>
        /// <param name="charPitch">文字の横間隔(ドット)。</param>
        /// <param name="adjustCharPitchToString">文字列に合わせて文字間隔を調整するか。</param>
        /// <param name="lineFeedPitch">改行の量(ドット)。</param>
        /// <param name="additionalLineFeedPitch">追加改行の量(ドット)。</param>
        /// <param name="vertical">縦書きかどうか。</param>
        /// <param name="encoding">エンコード方式。</param>
        /// <returns>サイズを表す Sizeオブジェクト。</returns>
        public Size GetTextExtentPrinterRasterFont(
            string measurementText,
            PrinterInfos.PrinterFontInfo fontInfo,
            int scarableWidth,
            int scarableHeight,
            int charPitch,
            bool adjustCharPitchToString,
            int lineFeedPitch,
            int additionalLineFeedPitch,
            bool vertical,
            Encoding encoding)
        {
            // Callers must not pass a proportional outline font; GetTextExtent routes that case to
            // GDI measurement instead.
            if (fontInfo.FontFamily.IsOutline && PrinterFontProportional)
            {
                throw new InvalidOperationException();
            }

            int height;

            // 文字列のサイズを調べる
            int width = fontInfo.Width;
            // Start from the font's own cell size. Scalable fonts replace it with the caller's
            // sizes. Outline fonts convert only the width through DotToOutlineDot and keep the
            // caller's height unchanged.
            int charHeight = fontInfo.Height;
            if (fontInfo.FontFamily.IsScalable)
            {
                width = scarableWidth;
                charHeight = scarableHeight;
            }
            else if (fontInfo.FontFamily.IsOutline)
            {
                width = DotToOutlineDot(scarableWidth);
                charHeight = scarableHeight;
            }

            // Kanji and scalable sizes describe a full-width character, while the width is later
            // multiplied by the encoded byte count. The size along the text direction is therefore
            // halved to give a per-byte advance. For example, 24 becomes 12, and 25 becomes 13
            // because halves round away from zero. When vertical, the height is halved instead,
            // before the swap below.
            if (fontInfo.FontFamily.Type == PrinterInfos.PrinterFontType.Kanji
                || fontInfo.FontFamily.IsScalable)
            {
                if (vertical)
                {
                    charHeight = (int) Math.Round((decimal) charHeight / new decimal(2), 0, MidpointRounding.AwayFromZero);
                }
                else
                {
                    width = (int) Math.Round((decimal) width / new decimal(2), 0, MidpointRounding.AwayFromZero);
                }
            }

            if (PrinterFontProportional
                && fontInfo.FontFamily.IsRasterFont)
            {
                if (vertical)
                {
                    // new decimal(5, 0, 0, false, 2) is 0.05, so the proportional advance is the
                    // cell size times PROPORTIONAL_WIDTH_RATE plus 0.05, rounded half away from
                    // zero.
                    charHeight = (int) Math.Round((decimal) charHeight * (PROPORTIONAL_WIDTH_RATE + new decimal(5, 0, 0, false, 2)), 0, MidpointRounding.AwayFromZero);
                }
                else
                {
                    width = (int)Math.Round((decimal)width * (PROPORTIONAL_WIDTH_RATE + new decimal(5, 0, 0, false, 2)), 0, MidpointRounding.AwayFromZero);
                }
            }

            // Only raster fonts take the integer magnifications. For example, a 12x24 cell with
            // width x2 and height x1 becomes 24x24. Scalable and outline sizes are already final.
            if (fontInfo.FontFamily.IsScalable == false
                && fontInfo.FontFamily.IsOutline == false)
            {
                width *= PrinterFontWidth;
                charHeight *= PrinterFontHeight;
            }

            // After the swap, width is always the advance per byte along the text direction and
            // charHeight the thickness of one line. The returned Size is therefore expressed in
            // text-direction terms rather than page axes.
            if (vertical)
            {
                // 縦書きの場合は幅と高さが逆
                int temp = width;
                width = charHeight;
                charHeight = temp;
            }

            // Lines are split on LF only. A CR left in a line is encoded and counted like any
            // other character.
            string[] lines = measurementText.Split('\n');

            int lines_len = lines.Length;

            if (lines_len <= 0)
            {
                height = 0;
            }
            else
            {
                // For example, charHeight 24, three lines, lineFeedPitch 4 and
                // additionalLineFeedPitch 2 give 24*3 + 4*2 = 80, plus 2*3 = 86. A single line
                // gives charHeight with no pitch added.
                height = charHeight * lines_len + lineFeedPitch * (lines_len - 1);
                if (lines_len >= 2)
                {
                    // 続けての改行が存在するかもしれないので、改行が併存する場合は改行（1文字分）が加わる。
                    height += additionalLineFeedPitch * lines_len;
                }
            }

            int resultWidth = 0;
            foreach (string line in lines)
            {
                int w;
                // Width is driven by encoded bytes, not characters, so a double-byte character
                // takes two half-width advances. Only the widest line sets resultWidth.
                int byteCount = encoding.GetByteCount(line);
                int length = line.Length;
                if (byteCount <= 0)
                {
                    w = 0;
                }
                else
                {
                    // For example, advance 12 and "AB" encoded in two bytes gives 24 before the
                    // pitch is added.
                    w = width * byteCount;
                    // With adjustCharPitchToString, the pitch is added once per gap between
                    // characters. Otherwise it is added per gap between bytes, so "AB" with pitch
                    // 2 gives 24 + 2 = 26.
                    if (adjustCharPitchToString)
                    {
                        if (length > 1)
                        {
                            w += charPitch * (length - 1);
                        }
                    }
                    else
                    {
                        if (byteCount > 1)
                        {
                            if (charPitch >= 0)
                            {
                                w += charPitch * (byteCount - 1);
                            }
                            else
                            {
                                // A negative pitch is applied per byte pair, rounding an odd byte
                                // up. For example, 5 bytes give 5/2 - 1 + 1 = 3 gaps, so a pitch
                                // of -1 subtracts 3. 4 bytes give 1 gap.
                                w += charPitch * ((byteCount / 2) - 1 + (byteCount % 2));
                            }
                        }
                    }
                }

                resultWidth = Math.Max(resultWidth, w);
            }

            // 強調モードの場合は少し長くする。
            if (IsAdjustBoldItalic
                && fontInfo.FontFamily.IsScalable
                && Bold)
            {
                // Bold adds 5% of the scalable width, rounded up: 30 gives 1.5, which becomes 2
                // extra dots.
                resultWidth += (int)Math.Ceiling((double)scarableWidth * 0.05);
            }

            // 斜体モードの場合は長くする。
            if (IsAdjustBoldItalic
                && fontInfo.FontFamily.IsScalable
                && Italic)
            {
                // Italic adds the horizontal lean of a glyph slanted 15 degrees over its height,
                // rounded up. For example, height 24 gives 24 * 0.2588, about 6.21, which becomes
                // 7.
                resultWidth += (int)Math.Ceiling(Math.Sin(15 * Math.PI / 180) * scarableHeight);
            }
            else if (fontInfo.FontFamily.IsOutline && Italic)
            {
                // Reached only when the scalable italic adjustment above did not apply. Non-text
                // items always take the lean. Text items take it only when they have no
                // characters-per-line limit, no automatic line feed and an empty line feed string.
                bool candidate = false;
                LayoutItemText itemText = this as LayoutItemText;
                if (itemText != null)
                {
                    candidate = itemText.CharsPerLine == 0
                        && !itemText.AutoLineFeed
                        && string.Equals(string.Empty, itemText.LineFeedString);
                }
                else
                {
                    candidate = true;
                }

                if (candidate)
                {
                    resultWidth += (int)Math.Ceiling(Math.Sin(15 * Math.PI / 180) * scarableHeight);
                }
            }

            return new Size(resultWidth, height);
        }

        /// <summary>
        /// どの幅かにあわせてプリンタのスケーラブルフォントのサイズを調整します。
        /// </summary>
        /// <param name="fontInfo">プリンターフォント情報。</param>
        /// <param name="maxWidth">設定する幅。</param>
        /// <param name="scarableWidth">横サイズ。</param>
        /// <param name="scarableHeight">縦サイズ。</param>
        /// <param name="byteCount">文字列のバイト数。</param>
        /// <returns>調整したサイズ。</returns>
        public int GetWidthReductionPrinterFontSize(
            PrinterInfos.PrinterFontInfo fontInfo,
            int maxWidth,
            int scarableWidth,
            int scarableHeight,
            int byteCount)
        {
            // Returns a full-width scalable size whose half-width cells fit maxWidth. The starting
            // value, times the raster magnification for raster fonts, is returned only when
            // byteCount is zero or less.
            int result = scarableWidth;
            if (fontInfo.FontFamily.IsScalable == false
                && fontInfo.FontFamily.IsOutline == false)
            {
                result *= PrinterFontWidth;
            }

            if (byteCount > 0)
            {
                // Integer division first, then doubling, so the result is always even. For
                // example, maxWidth 100 and 7 bytes give 14, which becomes 28.
                result = maxWidth / byteCount;
                result = (int) (result * 2m);
            }

            // スケーラブルフォントの場合は強調と斜体も考慮する。
            if (fontInfo.FontFamily.IsScalable)
            {
                // Mirrors the arithmetic measuring: a half-width advance per byte plus the bold
                // and italic growth. For example, 28 * 7 / 2 = 98, and bold adds ceil(1.4) = 2,
                // giving exactly 100. Unlike GetTextExtentPrinterRasterFont, bold here uses the
                // candidate size rather than scarableWidth, and the IsAdjustBoldItalic flag is not
                // checked.
                int w = (result * byteCount) / 2;
                if (Bold)
                {
                    w += (int)Math.Ceiling((double)result * 0.05);
                }

                if (Italic)
                {
                    w += (int)Math.Ceiling(Math.Sin(15 * Math.PI / 180) * scarableHeight);
                }

                // Shrinks in steps of 2 so the size stays even, recomputing the full width each
                // time until it is at most maxWidth.
                while (w > maxWidth)
                {
                    result -= 2;
                    w = (result * byteCount) / 2;
                    if (Bold)
                    {
                        w += (int)Math.Ceiling((double)result * 0.05);
                    }

                    if (Italic)
                    {
                        w += (int)Math.Ceiling(Math.Sin(15 * Math.PI / 180) * scarableHeight);
                    }
                }
            }

            return result;
        }

        #endregion

        #region メソッド public

        /// <summary>
        /// 背景色を除きアイテムを描画します。
        /// </summary>
        /// <param name="g">描画先の Graphicsオブジェクト。</param>
        /// <param name="mode">編集モード。</param>
        /// <param name="page">ページ番号(ヘルプの出力先に指定)。</param>
        /// <returns>描画結果。</returns>
        public override DrawResult DrawItem(Graphics g, EditMode mode, int page)
        {
            // The visited list starts with this item so the relative-position check on
            // UnderlyingObject can notice a chain that leads back here.
            List<LayoutItem> drawObjects = new List<LayoutItem>();
            drawObjects.Add(this);
            LayoutItem underlyingObject = LayoutFinder.GetLayoutItem(UnderlyingObject);
            // True means the reference is usable. False is treated below as a circular reference:
            // error colour and the UnderlyingObjectReferenceCircular message.
            bool referenceCircular = IsUseRelativePositionNotReferenceCircular(
                underlyingObject,
                drawObjects);

            // The item's size is placed at (0,0). Because the transform is reset below, both the
            // fill and the text use the Graphics' untransformed coordinates.
            Rectangle validExtent = Rectangle;
            validExtent.X = 0;
            validExtent.Y = 0;

            Edit.EditField edit = this.GetEditField(mode, page);

            // Items that are not printable, and items with a negative section, skip the sheet and
            // section checks and count as inside.
            bool fieldPrintable = Printable;
            bool isInTopSheetX, isInTopSheetY;
            if (fieldPrintable)
            {
                isInTopSheetX = IsInSheet(false, mode);
                isInTopSheetY = IsInSheet(true, mode);
            }
            else
            {
                isInTopSheetX = true;
                isInTopSheetY = true;
            }

            bool isInSectionX, isInSectionY;
            int fieldSection = Section;
            if ((fieldSection >= 0) && (fieldPrintable == true))
            {
                isInSectionX = IsInSection(fieldSection, false);
                isInSectionY = IsInSection(fieldSection, true);
            }
            else
            {
                isInSectionX = true;
                isInSectionY = true;
            }

            // The colour depends on mode and edit result. It can be replaced by ErrorColor before
            // drawing, or by the placeholder colours after drawing for the returned DrawResult.
            Color fontColor = GetDrawingColor(mode, edit.Result);
            // The caller's graphics state is saved and restored in finally, so its transform
            // survives even if drawing throws.
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            g.ResetTransform();
            try
            {
                Color backColor = BackColor;
                using (Brush brush = new SolidBrush(backColor))
                {
                    // The background is painted with BackColor even when there is no data.
                    // DataSetColor only affects the returned DrawResult.
                    g.FillRectangle(brush, validExtent);
                }

                // With NoData, only the background and the design frame are drawn.
                if (edit.Result != Edit.EditField.EditResultType.NoData)
                {
                    if ((isInTopSheetX == false)
                        || (isInTopSheetY == false)
                        || (isInSectionX == false)
                        || (isInSectionY == false)
                        || (referenceCircular == false))
                    {
                        // The error colour is forced only in Design and Preview. Other modes draw
                        // with the normal colour even when the item is out of range or circular.
                        switch (mode)
                        {
                            case EditMode.Design:
                            case EditMode.Preview:
                                fontColor = ErrorColor;
                                break;
                        }
                    }
                    using (DCText dc = new DCText(g))
                    {
                        // The same switches as in GetTextExtent keep the drawn size matching the
                        // measured size.
                        bool bUsDevice = (FontType == PrinterInfos.FontTypes.PrinterFont);
                        dc.Font = this.GetLogFont();
                        dc.TextCharacterExtra = CharPitchDotPrinterFontExpansion;
                        dc.UseLogicalHeight = bUsDevice;
                        dc.UseNormalWidth = bUsDevice;
                        dc.BkColor = backColor;
                        dc.TextColor = fontColor;
                        Edit.IEditExChar exChar = edit as Edit.IEditExChar;
                        IList<Edit.EditExCharInfo> exCharInfos;
                        if (exChar == null)
                        {
                            exCharInfos = null;
                        }
                        else
                        {
                            exCharInfos = exChar.ExCharInfos;
                        }

                        TextFormat textFormat = GetTextFormat(HorizontalAlignment, VerticalAlignment);
                        // DT_NOCLIP lets text run past validExtent instead of being cut at the
                        // item edge.
                        textFormat |= TextFormat.DT_NOCLIP;

                        Point offset = GetPrinterFontDisplacement();

                        // True only for a scalable font with an enabled negative rectangle
                        // adjustment. The flag is passed straight to DrawText.
                        bool dfr = IsScalableFont && IsEnabledRectangleAdjust && RectangleAdjust < 0;
                        dc.DrawText(edit.Text, validExtent, textFormat, offset, exCharInfos, dfr);
                    }
                }

                if (mode == EditMode.Design)
                {
                    DrawDesignFrame(g, validExtent, edit, this);
                }
            }
            finally
            {
                g.Restore(state);
            }


            // Message priority runs from edit error, to out of sheet or section in Design with
            // data, to circular reference in Design, to none. Preview and other modes only ever
            // keep an edit error message.
            if (edit.Result == Edit.EditField.EditResultType.Error)
            {
                mLastDrawingMessage = edit.ErrorMessage;
            }
            else if ((isInTopSheetX == false)
                || (isInTopSheetY == false)
                || (isInSectionX == false)
                || (isInSectionY == false))
            {
                if ((mode == EditMode.Design) && (edit.Result != Edit.EditField.EditResultType.NoData))
                {
                    mLastDrawingMessage = GetOutOfSheetMessage(
                            isInTopSheetX,
                            isInTopSheetY,
                            isInSectionX,
                            isInSectionY);
                }
                else if ((referenceCircular == false)
                    && (mode == EditMode.Design))
                {
                    mLastDrawingMessage = string.Format(
                        Language.ErrorMessage.UnderlyingObjectReferenceCircular,
                        UnderlyingObject);
                }
                else
                {
                    mLastDrawingMessage = null;
                }
            }
            else
            {
                if ((referenceCircular == false) && (mode == EditMode.Design))
                {
                    mLastDrawingMessage = string.Format(
                        Language.ErrorMessage.UnderlyingObjectReferenceCircular,
                        UnderlyingObject);
                }
                else
                {
                    mLastDrawingMessage = null;
                }
            }

            // デザインモードでデータセットの場合はバックグラウンド色を変える。
            Color previewColor;
            // In Design, a data-set item reports DataSetColor as its background in the result.
            // Every other case reports BackColor.
            if (mode == LayoutItem.EditMode.Design && this.DataSet == true)
            {
                previewColor = this.DataSetColor;
            }
            else
            {
                previewColor = this.BackColor;
            }
            // editValue stays empty unless placeholder text is needed. An error with blank text
            // gets the generic error text. In Design, blank text or NoData gets the field name,
            // coloured NoDataColor, or ErrorColor when the reference is circular.
            string editValue = string.Empty;
            if (edit.Result == Edit.EditField.EditResultType.Error)
            {
                if (string.IsNullOrEmpty(edit.Text.Trim()))
                {
                    editValue = Edit.EditField.GetErrorText();
                }
            }
            else if (mode == EditMode.Design)
            {
                if (string.IsNullOrEmpty(edit.Text.Trim()) || edit.Result == Edit.EditField.EditResultType.NoData)
                {
                    editValue = Edit.EditField.GetFieldName(this);
                    if ((isInTopSheetX && isInTopSheetY && isInSectionX && isInSectionY) || edit.Result == Edit.EditField.EditResultType.NoData)
                    {
                        if (referenceCircular)
                        {
                            fontColor = this.NoDataColor;
                        }
                        else
                        {
                            fontColor = this.ErrorColor;
                        }
                    }
                }
            }

            return new DrawResult(previewColor, fontColor, editValue);
        }

        /// <summary>
        /// アイテム置き場を考慮した位置を返します。
        /// </summary>
        /// <param name="rotation">回転方向。</param>
        /// <param name="origin">加算位置。</param>
        /// <param name="drawHight">変形後の描画サイズ高さ。</param>
        /// <param name="drawWidth">変形後の描画サイズ幅。</param>
        /// <param name="zoom">倍率。</param>
        /// <returns>変形結果。</returns>
        protected XFORM ControlDrawPosition(
            Files.RotationTypes rotation,
            Point origin,
            ref int drawHight,
            ref int drawWidth,
            float zoom)
        {
            // eM11..eM22 form the usual 2D rotation matrix for the drawing angle. eDx and eDy
            // translate to origin plus the item position, scaled by zoom as a percentage, so 150
            // means 1.5.
            double drawAngle = GetDrawingRotationDegree(rotation, FontVertical);
            double radian = (Math.PI / 180) * drawAngle;

            XFORM xForm = new XFORM();
            xForm.eM11 = (float) Math.Cos(radian);
            xForm.eM12 = (float) Math.Sin(radian);
            xForm.eM21 = -(float) Math.Sin(radian);
            xForm.eM22 = (float) Math.Cos(radian);

            if (FontVertical == false)
            {
                xForm.eDx = (origin.X + Rectangle.X) * zoom / 100f;
                xForm.eDy = (origin.Y + Rectangle.Y) * zoom / 100f;
            }
            else
            {
                // Vertical text starts from a different corner for each rotation. For example,
                // Rotation0 anchors at the right edge (X + Width). The other rotations shift one
                // axis by the width, and unknown values fall back to the Rotation0 anchor.
                switch (rotation)
                {
                    case Files.RotationTypes.Rotation0:
                        xForm.eDx = (origin.X + Rectangle.X + Rectangle.Width) * zoom / 100f;
                        xForm.eDy = (origin.Y + Rectangle.Y) * zoom / 100f;
                        break;
                    case Files.RotationTypes.Rotation90:
                        xForm.eDx = (origin.X + Rectangle.X) * zoom / 100f;
                        xForm.eDy = (origin.Y + Rectangle.Y - Rectangle.Width) * zoom / 100f;
                        break;
                    case Files.RotationTypes.Rotation180:
                        xForm.eDx = (origin.X + Rectangle.X - Rectangle.Width) * zoom / 100f;
                        xForm.eDy = (origin.Y + Rectangle.Y) * zoom / 100f;
                        break;
                    case Files.RotationTypes.Rotation270:
                        xForm.eDx = (origin.X + Rectangle.X) * zoom / 100f;
                        xForm.eDy = (origin.Y + Rectangle.Y + Rectangle.Width) * zoom / 100f;
                        break;
                    default:
                        xForm.eDx = (origin.X + Rectangle.X + Rectangle.Width) * zoom / 100f;
                        xForm.eDy = (origin.Y + Rectangle.Y) * zoom / 100f;
                        break;
                }

                // Vertical text swaps the drawing extent, rounding to the nearest dot. For
                // example, Width 100, Height 40 and zoom 150 give drawHight 150 and drawWidth 60.
                // Horizontal text leaves both ref values unchanged.
                drawHight = (int) (Rectangle.Width * zoom / 100f + 0.5);
                drawWidth = (int) (Rectangle.Height * zoom / 100f + 0.5);
            }

            return xForm;
        }

        /// <summary>
        /// データセット値が有効かを調べます。
        /// </summary>
        /// <param name="checkValue">調べる値。</param>
        public override void CanInputDataSetValue(string checkValue)
        {
            // Each data type has its own check. Text and input values go through the text check.
            // Binary data is first encoded with the item's Encoding so the byte form is checked.
            // ExChar and any other type are not checked.
            switch (DataType)
            {
                case Files.DataTypes.Text:
                case Files.DataTypes.Input:
                    PropertyInputCheck.CheckInputDataSetText(checkValue, this, Name);
                    break;
                case Files.DataTypes.BinaryData:
                    {
                        byte[] bytes = Encoding.GetBytes(checkValue);
                        PropertyInputCheck.CheckInputBinaryData(bytes, this, Name);
                    }
                    break;
                case Files.DataTypes.ExChar:
                    break;
            }
        }

        /// <summary>
        /// WindowsのOSフォントで描画を行い、描画結果の矩形を返します。
        /// </summary>
        /// <param name="g">描画先の Graphicsオブジェクト。</param>
        /// <param name="edit">編集情報。</param>
        /// <returns>描画結果。</returns>
        public virtual Rectangle DrawWindowsFont(Graphics g, Edit.EditField edit)
        {
            Rectangle result = Rectangle;
            // The origin is the negated item position, so the translation cancels it. Horizontal
            // text gets eDx = eDy = 0. Vertical Rotation0 text gets eDx = Width, the right edge of
            // the item-sized box.
            Point origin = new Point(-result.X, -result.Y);
            int drawHight = result.Height;
            int drawWidth = result.Width;
            XFORM xForm = ControlDrawPosition(Files.RotationTypes.Rotation0,
                origin, ref drawHight, ref drawWidth, 100f);

            // The rectangle is moved to (0,0) and takes the possibly swapped drawing size. The
            // rectangle DrawText returns then replaces it.
            result.X = 0;
            result.Y = 0;
            result.Width = drawWidth;
            result.Height = drawHight;
            
            using (DCText dc = new DCText(g))
            {
                dc.Font = GetLogFont();
                dc.TextCharacterExtra = CharPitchDotPrinterFontExpansion;
                dc.Xform = xForm;
                TextFormat textFormat = GetTextFormat(HorizontalAlignment, VerticalAlignment);
                textFormat |= TextFormat.DT_NOCLIP;

                Point offset = new Point();

                bool dfr = IsScalableFont && IsEnabledRectangleAdjust && RectangleAdjust < 0;
                // Unlike DrawItem, no special-character info and no printer font displacement are
                // applied here.
                result = dc.DrawText(edit.Text, result, textFormat, offset,
                    (IList<Edit.EditExCharInfo>) null, dfr);
            }

            return result;
        }

        /// <summary>
        /// GDIのDrawTextに渡すTextFormatを取得します。
        /// </summary>
        /// <param name="horizontalAlignment">横位置。</param>
        /// <param name="verticalAlignment">縦位置。</param>
        /// <returns>設定内容をあらわすTextFormat。</returns>
        public static TextFormat GetTextFormat(Files.HorizontalAlignmentTypes horizontalAlignment,
            Files.VerticalAlignmentTypes verticalAlignment)
        {
            // The horizontal and vertical flags are chosen separately and OR-ed together. Unknown
            // values of either axis fall back to DT_TOP.
            TextFormat horizontal;
            switch (horizontalAlignment)
            {
                case Files.HorizontalAlignmentTypes.Left:
                    horizontal = TextFormat.DT_TOP;
                    break;
                case Files.HorizontalAlignmentTypes.Center:
                    horizontal = TextFormat.DT_CENTER;
                    break;
                case Files.HorizontalAlignmentTypes.Right:
                    horizontal = TextFormat.DT_RIGHT;
                    break;
                case Files.HorizontalAlignmentTypes.Even:
                    horizontal = TextFormat.DT_EVENPITCH;
                    break;
                default:
                    horizontal = TextFormat.DT_TOP;
                    break;
            }

            TextFormat virtical;
            switch (verticalAlignment)
            {
                case Files.VerticalAlignmentTypes.Top:
                    virtical = TextFormat.DT_TOP;
                    break;
                case Files.VerticalAlignmentTypes.Middle:
                    virtical = TextFormat.DT_VCENTER;
                    break;
                case Files.VerticalAlignmentTypes.Bottom:
                    virtical = TextFormat.DT_BOTTOM;
                    break;
                default:
                    virtical = TextFormat.DT_TOP;
                    break;
            }

            return horizontal | virtical;
        }

        public Rectangle GetCommandRectangle(EditMode mode)
        {
            // Defaults to a non-area definition, so a vertical printer font item may be narrowed
            // to its first line.
            Rectangle result = GetCommandRectangle(mode, false);

            return result;
        }

        /// <summary>
        /// 縦書きの文の描画領域をコマンドでの指定形式で返します。
        /// </summary>
        /// <param name="mode">編集モード。</param>
        /// <param name="areaDefinition">文字領域指定かどうか。</param>
        /// <returns>印字領域。</returns>
        public virtual Rectangle GetCommandRectangle(EditMode mode, bool areaDefinition)
        {
            // The rectangle is changed only for a vertical printer font item that is not an area
            // definition and is fixed-size or on a device with character wrap. Every other item
            // returns Rectangle unchanged.
            Rectangle result = Rectangle;
            if (FontType == PrinterInfos.FontTypes.PrinterFont)
            {
                bool charCompleteMode;
                PrinterInfos.InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
                if (inputDeviceInfo == null)
                {
                    charCompleteMode = false;
                }
                else
                {
                    charCompleteMode = inputDeviceInfo.ExtendedCommandInfo.IsAvailableCharacterWrap;
                }

                if (FontVertical
                    && (areaDefinition == false))
                {
                    if (FreeSize == false || charCompleteMode)
                    {
                        string editText;
                        // Page 1 is used, so the command rectangle reflects the data of the first
                        // page break.
                        Edit.EditField edits = GetEditField(mode, 1/*コマンド指定には最初の改ページに入っている情報を使用する*/);
                        switch (mode)
                        {
                            case EditMode.ExCommand:
                            case EditMode.Command:
                            case EditMode.TestPrint:
                                editText = edits.Text;
                                break;
                            default:
                                // Command, ExCommand and TestPrint use the text as it is. Other
                                // modes pass it through SwapCrLf before the first line is cut at
                                // '\r'.
                                editText = Edit.EditText.SwapCrLf(edits.Text);
                                break;
                        }
                        // 最初の行だけでサイズを求める。
                        int c = editText.IndexOf('\r');
                        // A text that starts with '\r' has an empty first line. A single space is
                        // measured instead so the line still has a thickness.
                        if (c == 0)
                        {
                            editText = " ";
                        }
                        else if (c > 0)
                        {
                            editText = editText.Substring(0, c);
                        }

                        Size textSize = GetTextExtent(editText, true, edits as Edit.IEditExChar);

                        // Vertical lines stack horizontally, so the measured height becomes the
                        // width, kept against the right edge. For example, X 100 and Width 60 with
                        // a height of 24 give X 136 and Width 24. The location is then passed
                        // through TransformPoint.
                        result.X = result.X + result.Width - textSize.Height;
                        result.Width = textSize.Height;
                        Point tranceform = TransformPoint(result.Location);
                        result.X = tranceform.X;
                        result.Y = tranceform.Y;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 表番号を設定します。
        /// </summary>
        /// <param name="tableNo">表番号。</param>
        public void SetTableNo(int tableNo)
        {
            ((Files.LayoutFileItemField) mLayoutFileItem).TableNo = tableNo;
        }

        /// <summary>
        /// プリンタを変更します。
        /// </summary>
        /// <param name="newDeviceInfo">新しいプリンター情報。</param>
        /// <returns>操作結果。</returns>
        public override OperationMessageCollection ChangePrinter(
            DalleTro.PrinterInfos.DeviceInfo newDeviceInfo)
        {
            OperationMessageCollection result = new OperationMessageCollection();
            // Nothing changes, and an empty collection is returned, when both the printer number
            // and the input device type string match.
            if ((newDeviceInfo.PrinterInfo.No != PrinterNo)
                || (newDeviceInfo.InputDeviceInfo.DeviceTypeString
                    != this.InputDeviceType))
            {
                // Every value change, including base.ChangePrinter, joins one undo transaction.
                // The transaction is committed in finally, so changes made before an exception are
                // committed too.
                Undo.LayoutUndoTransaction transaction = StartTransaction();
                try
                {
                    PrinterInfos.DeviceInfo oldDevice
                        = DalleTro.PrinterInfos.DeviceInfo.GetDeviceInfo(
                            PrinterNo, InputDeviceType);
                    PrinterInfos.PrinterInfo oldPrinterInfo
                        = oldDevice.PrinterInfo;
                    PrinterInfos.PrinterInfo newPrinterInfo
                        = newDeviceInfo.PrinterInfo;
                    float oldDensity = oldPrinterInfo.BasicInfo.HeadDensity;
                    float newDensity = newPrinterInfo.BasicInfo.HeadDensity;

                    Files.LayoutFileItemField itemField
                        = (Files.LayoutFileItemField) mLayoutFileItem;

                    {
                        // 文字数の調整
                        int newLength = itemField.Length;
                        // The stored length is clamped into LengthMin..LengthMax; for example,
                        // above LengthMax it becomes LengthMax.
                        newLength = Math.Max(newLength, LengthMin);
                        newLength = Math.Min(newLength, LengthMax);
                        SetFieldValue(transaction, mLayoutFileItem, "Length", newLength);
                    }

                    {
                        // 文字間隔の調整
                        int oldCharPitch = itemField.CharPitch;
                        // The pitch in dots is rescaled from the old head density to the new one
                        // and then clamped to the allowed dot range.
                        int newCharPitch = ChangeDensity(oldCharPitch, oldDensity,
                            newDensity,
                            CharPitchDotMin, CharPitchDotMax);
                        SetFieldValue(transaction, mLayoutFileItem, "CharPitch", newCharPitch);
                    }

                    // プリンターフォントの置き換え
                    {
                        PrinterInfos.PrinterFontInfo oldFont
                            = oldPrinterInfo.GetFont(itemField.PrinterFontNo);
                        PrinterInfos.PrinterFontInfo newFont = ChangePrinterFont(
                            oldFont,
                            newPrinterInfo.Fonts,
                            oldPrinterInfo,
                            newPrinterInfo);
                        // A null replacement leaves the font number and outline sizes unchanged.
                        if (newFont != null)
                        {
                            SetFieldValue(transaction, mLayoutFileItem, "PrinterFontNo", newFont.No);
                            PrinterInfos.PrinterFontFamilyInfo family = newFont.FontFamily;
                            if (family.IsRasterFont == false)
                            {
                                PrinterInfos.PrinterBasicInfo info = newPrinterInfo.BasicInfo;
                                // The family's outline limits are converted from dots to points
                                // and rounded to 0.1 pt. The item's outline height and width are
                                // then clamped into that range.
                                decimal min = (decimal) (float) info.DotToPt(family.OutlineSizeMin);
                                decimal max = (decimal) (float) info.DotToPt(family.OutlineSizeMax);
                                min = Math.Round(min, 1, MidpointRounding.AwayFromZero);
                                max = Math.Round(max, 1, MidpointRounding.AwayFromZero);
                                float height = PrinterFontOutlineHeight;
                                height = (float) Math.Max(height, (float) min);
                                height = (float) Math.Min(height, (float) max);
                                float width = PrinterFontOutlineWidth;
                                width = (float) Math.Max(width, (float) min);
                                width = (float) Math.Min(width, (float) max);
                                SetFieldValue(transaction, mLayoutFileItem, "PrinterFontOutlineHeight", height);
                                // The width is written only when the current width is positive, so
                                // a zero width stays zero.
                                if (PrinterFontOutlineWidth > 0)
                                {
                                    SetFieldValue(transaction, mLayoutFileItem, "PrinterFontOutlineWidth", width);
                                }
                            }
                        }
                    }

                    if (TableConversion
                        && ((this is LayoutItemGraphicField) == false))
                    {
                        // Items without input device info count as having no expanded table
                        // support.
                        bool isExpansionCommand99 = false;
                        if (this.InputDeviceInfo != null)
                        {
                            isExpansionCommand99 = this.InputDeviceInfo.ExtendedCommandInfo.IsTableExpansion99;
                        }

                        bool isNewInfoExpansionCommand99 = newDeviceInfo.InputDeviceInfo.ExtendedCommandInfo.IsTableExpansion99;

                        // Table numbers are remapped only when switching to a printer with
                        // expanded 99-table support, from this designer tool and a LorveVel device:
                        // 11-99 become 111-199 and 100 becomes 80. A null InputDeviceInfo is not
                        // remapped.
                        if (isExpansionCommand99 != isNewInfoExpansionCommand99)
                        {
                            if (isNewInfoExpansionCommand99 == true
                                && ProjectFinder.IsBelongingToOtherApp == false
                                && PathUtils.GetInstanceForProject(ProjectFinder.Project).ToolType == ToolTypes.ELabeDesigner
                                && this.InputDeviceInfo != null
                                && this.InputDeviceInfo.DeviceType == PrinterInfos.InputDeviceInfo.InputDeviceTypes.LorveVel)
                            {
                                if (TableNo > 10 && TableNo < 100)
                                {
                                    SetFieldValue(transaction, mLayoutFileItem, "TableNo", TableNo + 100);
                                }
                                else if (TableNo == 100)
                                {
                                    SetFieldValue(transaction, mLayoutFileItem, "TableNo", 80);
                                }
                            }
                        }
                    }

                    // Base-class printer handling runs last, inside the same transaction, and its
                    // messages are appended after this method's own.
                    OperationMessageCollection conv = base.ChangePrinter(newDeviceInfo);
                    if (conv != null)
                    {
                        result.AddRange(conv);
                    }
                }
                finally
                {
                    CommitTransaction(transaction);
                }
            }

            return result;
        }

        /// <summary>
        /// プリンターフォントを変更します。
        /// </summary>
        /// <param name="oldFont">前の書体。</param>
        /// <param name="newFontList">新しい書体一覧。</param>
        /// <param name="oldPrinterInfo">前のプリンタ情報。</param>
        /// <param name="newPrinterInfo">新しいプリンタ情報。</param>
        /// <returns>新しい書体一覧。</returns>
        protected PrinterInfos.PrinterFontInfo ChangePrinterFont(
            PrinterInfos.PrinterFontInfo oldFont,
            IList<PrinterInfos.PrinterFontInfo> newFontList,
            PrinterInfos.PrinterInfo oldPrinterInfo,
            PrinterInfos.PrinterInfo newPrinterInfo)
        {
            PrinterInfos.PrinterFontInfo result;
            // A null old font returns null, not the new printer's default font.
            if (oldFont == null)
            {
                result = null;
            }
            else
            {
                // 既存の物をそのまま使える場合は使用する。
                float oldDensity = oldPrinterInfo.BasicInfo.HeadDensity;
                float newDensity = newPrinterInfo.BasicInfo.HeadDensity;
                // The old cell size is converted to dots at the new density. For example, 24 dots
                // going from density 200 to 300 gives 36. These floats are compared exactly below.
                float oldHeight = (float) ((oldFont.Height * newDensity) / oldDensity);
                float oldWidth = (float) ((oldFont.Width * newDensity) / oldDensity);

                result = null;
                int fontNo = oldFont.No;
                // 同じ番号のプリンタフォントで同じサイズのものがあればそのまま流用する。
                foreach (PrinterInfos.PrinterFontInfo fontInfo in newFontList)
                {
                    // Only the first entry with the same number is examined. It is reused when any
                    // member of its family, looked up on the new printer, has exactly the
                    // converted size. The entry is returned, not the member.
                    if (fontNo == fontInfo.No)
                    {
                        foreach (PrinterInfos.PrinterFontMemberInfo fontMember in fontInfo.FontFamily.FontMembers)
                        {
                            PrinterInfos.PrinterFontInfo newFont = newPrinterInfo.GetFont(fontMember.No);
                            if (oldHeight == newFont.Height
                                && oldWidth == newFont.Width)
                            {
                                result = fontInfo;
                                break;
                            }
                        }

                        break;
                    }
                }

                if (result == null)
                {
                    Encoding oldEncoding = oldPrinterInfo.Encoding;
                    Encoding newEncoding = newPrinterInfo.Encoding;
                    string numberText = "123456789";
                    string alphabetUpperText = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                    string alphabetLowerText = "abcdefghijklmnopqrstuvwxyz";
                    string commaText = ",";
                    // 前の文字の書体の情報を取得する。
                    PrinterInfos.PrinterFontFamilyInfo oldFontFamily = oldFont.FontFamily;
                    // These flags record which character classes the old family covers. The number
                    // flag is true only when the old family has no character ranges at all, and
                    // then the new family must have none either.
                    bool calibrationA02Number = oldFontFamily.CharRanges.Count == 0;
                    bool calibrationA02AlphabetUpper = oldFontFamily.IsInCharRange(alphabetUpperText, oldEncoding);
                    bool calibrationA02AlphabetLower = oldFontFamily.IsInCharRange(alphabetLowerText, oldEncoding);
                    bool calibrationA02Comma = oldFontFamily.IsInCharRange(commaText, oldEncoding);
                    bool calibrationNumber = oldFontFamily.IsInCharRange(numberText, oldEncoding);
                    // 同タイプのプリンタフォントを取得する。
                    List<PrinterInfos.PrinterFontInfo> typedFont = new List<PrinterInfos.PrinterFontInfo>();
                    PrinterInfos.PrinterFontType oldFontType = oldFontFamily.Type;
                    foreach (PrinterInfos.PrinterFontInfo fontInfo in newFontList)
                    {
                        // Candidates are limited to fonts of the same font type as the old one.
                        if (oldFontType == fontInfo.FontFamily.Type)
                        {
                            typedFont.Add(fontInfo);
                        }
                    }

                    // 文字の範囲が対応する書体を取得する。
                    List<PrinterInfos.PrinterFontInfo> correspondingFonts
                        = new List<PrinterInfos.PrinterFontInfo>();
                    foreach (PrinterInfos.PrinterFontInfo fontInfo in typedFont)
                    {
                        PrinterInfos.PrinterFontFamilyInfo newFontFamily = fontInfo.FontFamily;
                        // A candidate survives only if it covers every class the old family
                        // covered, checked with the new printer's encoding.
                        bool result2 = true;
                        if (result2)
                        {
                            if (calibrationA02Number)
                            {
                                if (newFontFamily.CharRanges.Count != 0)
                                {
                                    result2 = false;
                                }
                            }
                        }

                        if (result2)
                        {
                            if (calibrationA02AlphabetUpper)
                            {
                                if (newFontFamily.IsInCharRange(alphabetUpperText, newEncoding) == false)
                                {
                                    result2 = false;
                                }
                            }
                        }

                        if (result2)
                        {
                            if (calibrationA02AlphabetLower)
                            {
                                if (newFontFamily.IsInCharRange(alphabetLowerText, newEncoding) == false)
                                {
                                    result2 = false;
                                }
                            }
                        }

                        if (result2)
                        {
                            if (calibrationA02Comma)
                            {
                                if (newFontFamily.IsInCharRange(commaText, newEncoding) == false)
                                {
                                    result2 = false;
                                }
                            }
                        }

                        if (result2)
                        {
                            if (calibrationNumber)
                            {
                                if (newFontFamily.IsInCharRange(numberText, newEncoding) == false)
                                {
                                    result2 = false;
                                }
                            }
                        }

                        if (result2)
                        {
                            correspondingFonts.Add(fontInfo);
                        }
                    }

                    // If no same-type font covers the old classes, every same-type font stays a
                    // candidate.
                    if (correspondingFonts.Count <= 0)
                    {
                        correspondingFonts.AddRange(typedFont);
                    }

                    // 極限までドット数を近づける
                    foreach (PrinterInfos.PrinterFontInfo fontInfo in correspondingFonts)
                    {
                        // The closest candidate is chosen by squared distance between (height,
                        // width) and the converted old size. Ties keep the earlier one: for a
                        // 36x18 target, 32x16 and 40x20 both score 20, so 32x16 wins.
                        if (result == null)
                        {
                            result = fontInfo;
                        }
                        else
                        {
                            double oldDistanceHeight
                                = Math.Pow(result.Height - oldHeight, 2)
                                + Math.Pow(result.Width - oldWidth, 2);
                            double newDistanceHeight
                                = Math.Pow(fontInfo.Height - oldHeight, 2)
                                + Math.Pow(fontInfo.Width - oldWidth, 2);
                            if (newDistanceHeight < oldDistanceHeight)
                            {
                                result = fontInfo;
                            }
                        }
                    }
                }

                // 紐付く物がない場合はデフォルトを使用する。
                if (result == null)
                {
                    // Reached only when the new printer has no font of the old type; its default
                    // font is used.
                    result = newPrinterInfo.GetFont(
                        newPrinterInfo.DefaultFontInfo.DefaultFontNo);
                }
            }

            return result;
        }

        #endregion
    }
}
