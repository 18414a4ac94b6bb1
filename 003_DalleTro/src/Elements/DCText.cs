/*
 * Measures and draws multi-line text with Win32 GDI on a device context borrowed from a GDI+
 * Graphics. It supports extra character spacing, even-pitch layout and inline bitmap "extended
 * characters" that replace single chars. The properties only store settings. Each measuring or
 * drawing call creates a font from the stored LOGFONT, selects it together with the map mode,
 * world transform, colors and alignment, and restores the previous DC state in finally blocks.
 * DrawText narrows the box vertically using the GetTextExtent measurement, then DrawTextFormat
 * splits the text on '\n' and sends each line to TextOutWithExChar or DrawLineTextEP, and finally
 * maps the union rectangle through the world transform. GetTextExtendedExtentPoint is the shared
 * measuring step, and disposal returns the HDC to the Graphics.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    public class DCText : IDisposable
    {
        /// <summary>
        /// Set at the end of Dispose; checked inside the lock so the HDC and graphics mode are
        /// handed back at most once.
        /// </summary>
        private bool mDisposed;

        /// <summary>
        /// Graphics whose HDC is borrowed in the constructor and returned with ReleaseHdc in
        /// Dispose.
        /// </summary>
        private Graphics mGraphics;

        /// <summary>
        /// HDC obtained from mGraphics.GetHdc; every GDI call in the instance methods targets it.
        /// </summary>
        private IntPtr mhDC;
        private IntPtr mhBitmap;
        /// <summary>
        /// Graphics mode returned by SetGraphicsMode in the constructor, written back in Dispose.
        /// </summary>
        private int mGraphicsModeOld;

        /// <summary>
        /// Mapping mode set on the DC for the duration of each measure or draw call and then
        /// restored.
        /// </summary>
        private MappingMode mMapMode;

        /// <summary>
        /// Applied as the world transform only inside DrawText; its eM11 and eM12 magnitudes also
        /// decide the one-pixel height trim, and WorldTransformRectangle uses it to map the drawn
        /// rectangle.
        /// </summary>
        private XFORM mXform;

        /// <summary>
        /// Passed to SetBkColor during DrawText, while the background mode is set to TRANSPARENT.
        /// </summary>
        private Color mBkColor;
        /// <summary>
        /// Used by SetTextColor for glyphs and as the colour that black pixels of
        /// extended-character bitmaps are remapped to.
        /// </summary>
        private Color mTextColor;

        /// <summary>
        /// Flags handed to SetTextAlign during DrawText; the constructor default TA_NOUPDATECP
        /// makes TextOut draw at the coordinates given instead of at the DC's current position.
        /// </summary>
        private TextAlignTypes mTextAlign;

        /// <summary>
        /// Extra pixels between characters. The DC's own setting is forced to 0 around every call,
        /// and the code adds this gap itself. A nonzero value also makes run scanning advance one
        /// character at a time.
        /// </summary>
        private int mTextCharacterExtra;

        /// <summary>
        /// Added to the height, or to the Y position, after each line except the last.
        /// </summary>
        private int mLineFeedPitch;
        /// <summary>
        /// Added once for every line, the last included, but only when the text has two or more
        /// lines.
        /// </summary>
        private int mAdditionalLineFeedPitch;

        /// <summary>
        /// When true, each measured height is replaced by the absolute value of mFont.lfHeight.
        /// </summary>
        private bool mUseLogicalHeight;
        /// <summary>
        /// When true, measurement uses an FW_NORMAL copy of mFont, and DrawText additionally
        /// corrects the drawing font's width and height.
        /// </summary>
        private bool mUseNormalWidth;

        /// <summary>
        /// Font description from which every GDI font handle is created on demand; each handle is
        /// deleted before the creating method returns.
        /// </summary>
        private LOGFONT mFont;

        #region Win32API

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern bool DeleteObject(IntPtr hObject);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern int SetGraphicsMode(IntPtr hdc, int iMode);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern int SetMapMode(IntPtr hdc, int fnMapMode);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern int SetBkMode(IntPtr hdc, int iBkMode);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern int SetBkColor(IntPtr hdc, int crColor);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern int SetTextColor(IntPtr hdc, int crColor);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern uint SetTextAlign(IntPtr hdc, uint nFlags);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern int SetTextCharacterExtra(IntPtr hdc, int nCharExtra);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern unsafe bool GetWorldTransform(IntPtr hdc, XFORM* lpXform);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern unsafe bool ModifyWorldTransform(IntPtr hdc, XFORM* lpXform, int iMode);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern unsafe bool SetWorldTransform(IntPtr hdc, XFORM* lpXform);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern unsafe bool GetTextExtentPoint32(IntPtr hdc, char* lpString, int cbString, SIZE* lpSize);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern unsafe bool GetCharABCWidths(IntPtr hdc, uint uFirstChar, uint uLastChar, ABC* lpabc);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern bool SetTextJustification(IntPtr hdc, int nBreakExtra, int nBreakCount);

        [DllImport("User32.dll", CharSet=CharSet.Unicode)]
        protected static extern unsafe int DrawText(IntPtr hdc, char* lpString, int nCount, RECT* lpRect, uint uFormat);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern unsafe bool TextOut(IntPtr hdc, int nXStart, int nYStart, char* lpString, int cbString);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern bool DeleteDC(IntPtr hdc);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern StretchBltModes SetStretchBltMode(IntPtr hdc, StretchBltModes iStretchMode);

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern bool StretchBlt(IntPtr hdcDest, int nXOriginDest, int nYOriginDest,
            int nWidthDest, int nHeightDest, IntPtr hdcSrc, int nXOriginSrc, int nYOriginSrc,
            int nWidthSrc, int nHeightSrc, RasterOperationCode dwRop);

        /// <summary>
        /// Used to stretch extended-character bitmaps onto the DC while skipping one key colour.
        /// </summary>
        [DllImport("Msimg32.dll", CharSet=CharSet.Unicode)]
        protected static extern bool TransparentBlt(
            IntPtr hdcDest,        // handle to destination DC
            int nXOriginDest,   // x-coord of destination upper-left corner
            int nYOriginDest,   // y-coord of destination upper-left corner
            int nWidthDest,     // width of destination rectangle
            int hHeightDest,    // height of destination rectangle
            IntPtr hdcSrc,         // handle to source DC
            int nXOriginSrc,    // x-coord of source upper-left corner
            int nYOriginSrc,    // y-coord of source upper-left corner
            int nWidthSrc,      // width of source rectangle
            int nHeightSrc,     // height of source rectangle
            uint crTransparent   // color to make transparent
            );

        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest,
            int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, RasterOperationCode dwRop);

        /// <summary>
        /// Called through the LOGFONT wrapper further down; the returned handle belongs to the
        /// caller, who must free it with DeleteObject.
        /// </summary>
        [DllImport("Gdi32.dll", CharSet=CharSet.Unicode)]
        protected static extern unsafe IntPtr CreateFont(int nHeight, int nWidth, int nEscapement, int nOrientation,
           int fnWeight, uint fdwItalic, uint fdwUnderline, uint fdwStrikeOut, uint fdwCharSet,
           uint fdwOutputPrecision, uint fdwClipPrecision, uint fdwQuality, uint fdwPitchAndFamily,
           char* lpszFace);

        [DllImport("GDI32.dll", CharSet=CharSet.Unicode)]
        protected static extern bool GetTextMetrics(IntPtr hdc, out TEXTMETRIC lptm);

        #endregion

        /// <summary>
        /// The HDC is taken here and held until Dispose, so GDI+ drawing on the same Graphics
        /// should wait until ReleaseHdc has been called.
        /// </summary>
        public DCText(Graphics g)
        {
            mDisposed = false;

            mGraphics = g;
            mhDC = mGraphics.GetHdc();
            mhBitmap = (IntPtr)0;

            mMapMode = MappingMode.MM_TEXT;
            mXform = XFORM.Default;
            mBkColor = Color.White;
            mTextColor = Color.Black;
            mTextAlign = TextAlignTypes.TA_NOUPDATECP;
            mTextCharacterExtra = 0;
            mLineFeedPitch = 0;
            mAdditionalLineFeedPitch = 0;
            mUseLogicalHeight = false;
            mUseNormalWidth = false;

            // GM_ADVANCED is required for SetWorldTransform in DrawText to take effect; the
            // previous mode is kept so Dispose can restore it.
            mGraphicsModeOld = SetGraphicsMode(mhDC, NativeConstants.GM_ADVANCED);
        }

        #region IDisposable メンバ

        /// <summary>
        /// The finalizer path passes false, so mGraphics is left assigned but the HDC is still
        /// released.
        /// </summary>
        ~DCText()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Implemented explicitly, so Dispose is reachable only through IDisposable, for example
        /// from a using block.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Undoes the constructor: restores the graphics mode, returns the HDC and deletes
        /// mhBitmap. The lock serializes concurrent calls, and mDisposed makes later calls do
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            lock (this)
            {
                if (!mDisposed)
                {
                    // The graphics mode must be restored while the HDC is still valid, so this
                    // step comes before ReleaseHdc.
                    SetGraphicsMode(mhDC, mGraphicsModeOld);

                    if (mGraphics == null)
                    {
                        DCText.DeleteDC(mhDC);
                    }
                    else
                    {
                        mGraphics.ReleaseHdc(mhDC);
                    }

                    DeleteObject(mhBitmap);

                    if (disposing)
                    {
                        mGraphics = null;
                    }
                }
                mDisposed = true;
            }
        }

        #endregion

        #region プロパティー

        public MappingMode MapMode
        {
            get { return mMapMode; }
            set { mMapMode = value; }
        }

        public Color BkColor
        {
            get { return mBkColor; }
            set { mBkColor = value; }
        }

        public Color TextColor
        {
            get { return mTextColor; }
            set { mTextColor = value; }
        }

        public TextAlignTypes TextAlign
        {
            get { return mTextAlign; }
            set { mTextAlign = value; }
        }

        public int TextCharacterExtra
        {
            get { return mTextCharacterExtra; }
            set { mTextCharacterExtra = value; }
        }

        /// <summary>
        /// Example: with three lines, a LineFeedPitch of 4 and an AdditionalLineFeedPitch of 2, the
        /// lines are separated by 2 × 4 = 8 and 3 × 2 = 6 is added, giving 14 extra pixels.
        /// </summary>
        public int LineFeedPitch
        {
            get { return mLineFeedPitch; }
            set { mLineFeedPitch = value; }
        }

        public int AdditionalLineFeedPitch
        {
            get { return mAdditionalLineFeedPitch; }
            set { mAdditionalLineFeedPitch = value; }
        }

        /// <summary>
        /// Gives every line and segment a uniform height taken from the logical font, whatever GDI
        /// measures.
        /// </summary>
        public bool UseLogicalHeight
        {
            get { return mUseLogicalHeight; }
            set { mUseLogicalHeight = value; }
        }

        public bool UseNormalWidth
        {
            get { return mUseNormalWidth;; }
            set { mUseNormalWidth = value; }
        }

        public LOGFONT Font
        {
            get { return mFont; }
            set { mFont = value; }
        }

        /// <summary>
        /// Example of the height trim: a 90-degree rotation has eM11 = 0 and eM12 = 1, so |eM11|
        /// &lt; |eM12| and a measured height of 20 becomes 19; a height of 1 stays 1.
        /// </summary>
        public XFORM Xform
        {
            get { return mXform; }
            set { mXform = value; }
        }

        #endregion

        #region 平均文字サイズ

        /// <summary>
        /// Creates a temporary font, selects it with the configured map mode and zero character
        /// extra, reads TEXTMETRIC and restores the DC. The height excludes internal leading: for
        /// tmHeight 16 and tmInternalLeading 3 the result height is 13.
        /// </summary>
        public Size GetAverageCharacterSize()
        {
            TEXTMETRIC tm;

            // Only the local copy is changed to FW_NORMAL; mFont keeps its weight.
            LOGFONT logFont = mFont;
            if (mUseNormalWidth)
            {
                logFont.lfWeight = NativeConstants.FW_NORMAL;
            }

            IntPtr hFont = CreateFont(logFont);
            if (hFont == IntPtr.Zero)
            {
                throw new InvalidOperationException(Language.ErrorMessage.DCTextInvalidFont);
            }

            // SetMapMode returns the previous mode, which the finally block puts back.
            int mapModeOld = SetMapMode(mhDC, (int)mMapMode);
            // SetTextCharacterExtra returns 0x80000000 on failure, which is why that value is
            // checked rather than zero.
            int textCharacterExtraOld = SetTextCharacterExtra(mhDC, 0);
            if ((uint)textCharacterExtraOld == 0x80000000u)
            {
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            }
            // The font is selected just before the try block, so the finally block can put back
            // the previous font before the temporary one is deleted.
            IntPtr hFontOld = SelectObject(mhDC, hFont);
            try
            {
                bool bResult = GetTextMetrics(mhDC, out tm);
                if (! bResult)
                {
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }
            }
            finally
            {
                // Restoring runs in the reverse order of setup, so the temporary font is
                // deselected before DeleteObject frees it.
                SelectObject(mhDC, hFontOld);
                SetTextCharacterExtra(mhDC, textCharacterExtraOld);
                SetMapMode(mhDC, mapModeOld);
                DeleteObject(hFont);
            }

            return new Size(tm.tmAveCharWidth, tm.tmHeight - tm.tmInternalLeading);
        }

        #endregion

        #region 文字列サイズ

        /// <summary>
        /// Owns the font handle for the measurement: it builds the font, with weight forced to
        /// FW_NORMAL when UseNormalWidth is set, delegates to the handle-taking overload and
        /// deletes the handle even if measuring throws.
        /// </summary>
        public Size GetTextExtent(string text, IList<Edit.EditExCharInfo> exCharInfos)
        {
            Size size = new Size(0, 0);

            LOGFONT logFont = mFont;
            if (mUseNormalWidth)
            {
                logFont.lfWeight = NativeConstants.FW_NORMAL;
            }

            IntPtr hFont = CreateFont(logFont);
            if (hFont == IntPtr.Zero)
            {
                throw new InvalidOperationException(Language.ErrorMessage.DCTextInvalidFont);
            }
            try
            {
                size = this.GetTextExtent(text, exCharInfos, hFont);
            }
            finally
            {
                DeleteObject(hFont);
            }

            return size;
        }

        /// <summary>
        /// Returns the widest line as width and the sum of line heights plus line pitches as
        /// height. Each line is cut into plain-text runs, measured with GetTextExtendedExtentPoint,
        /// and extended characters, sized as bitmap size times their multipliers. The caller owns
        /// hFont; this overload only selects and deselects it.
        /// </summary>
        protected Size GetTextExtent(string text, IList<Edit.EditExCharInfo> exCharInfos, IntPtr hFont)
        {
            SIZE size;

            // Null entries are skipped, and a later entry with the same ExChar replaces an earlier
            // one. Lookup is by a single UTF-16 char, so a surrogate pair can never be a key.
            Dictionary<char, Edit.EditExCharInfo> targets = new Dictionary<char, Edit.EditExCharInfo>();
            if (exCharInfos != null)
            {
                foreach (Edit.EditExCharInfo info in exCharInfos)
                {
                    if (info == null)
                    {
                        continue;
                    }
                    targets[info.ExChar] = info;
                }
            }

            size.cx = 0;
            size.cy = 0;

            // Same save, zero and restore pattern as GetAverageCharacterSize, so GDI never adds
            // its own spacing on top of mTextCharacterExtra.
            int mapModeOld = SetMapMode(mhDC, (int)mMapMode);
            int textCharacterExtraOld = SetTextCharacterExtra(mhDC, 0);
            if ((uint)textCharacterExtraOld == 0x80000000u)
            {
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            }
            IntPtr hFontOld = SelectObject(mhDC, hFont);
            try
            {
                // テキスト測定
                {
                    // Only '\n' splits lines; a preceding '\r' stays in the line and is measured
                    // as part of it.
                    string[] lines = text.Split('\n');
                    int lineCount = lines.Length;
                    for (int index = 0; index < lineCount; ++index)
                    {
                        // An empty line is replaced by "\n" so it still gets a measured height
                        // from the font instead of contributing zero.
                        if (lines[index].Length <= 0)
                        {
                            lines[index] = "\n";
                        }

                        char[] chars = lines[index].ToCharArray();
                        SIZE lineSize;
                        lineSize.cx = 0;
                        lineSize.cy = 0;
                        // exFirst marks the start of the current plain run and i its end. After
                        // each step exFirst catches up with i, so every char is measured exactly
                        // once.
                        for (int i = 0, exFirst = 0; i < chars.Length; )
                        {
                            // With nonzero character extra, a non-extended char or surrogate pair
                            // is consumed alone, so every run is one character long. With zero
                            // extra, the inner loop scans ahead to the next extended char or the
                            // end of the line, so a run can be many characters.
                            Edit.EditExCharInfo exChar = null;

                            // 拡張文字を探す
                            if (mTextCharacterExtra != 0)
                            {
                                // 何かキーが存在すれば返る、キーが見つからなかったら null が返る
                                char c = chars[i];
                                if (targets.ContainsKey(c))
                                {
                                    exChar = targets[c];
                                }
                                else
                                {
                                    exChar = null;
                                }
                                if (exChar == null)
                                {
                                    // A surrogate pair is consumed as one unit so its two halves
                                    // are never measured apart.
                                    if (i + 1 < chars.Length
                                        && Char.IsSurrogatePair(chars[i], chars[i + 1]))
                                    {
                                        i += 2;
                                    }
                                    else
                                    {
                                        ++i;
                                    }
                                }
                            }
                            else
                            {
                                // The surrogate-pair check is skipped here because the whole run
                                // up to the next extended char is measured in one call.
                                exChar = null;
                                while (i < chars.Length && exChar == null)
                                {
                                    // 何かキーが存在すれば返る、キーが見つからなかったら null が返る
                                    char c = chars[i];
                                    if (targets.ContainsKey(c))
                                    {
                                        exChar = targets[c];
                                    }
                                    if (exChar == null)
                                    {
                                        ++i;
                                    }
                                }
                            }

                            // 拡張文字まで or 文字列最後まで
                            if ((i - exFirst) > 0)
                            {
                                // テキストを幅を計算する
                                string text2 = lines[index].Substring(exFirst, i - exFirst);
                                // Only the run that ends the line asks for the last glyph's
                                // overhang, so that overhang is counted once per line.
                                bool isLastChar = (i >= chars.Length);
                                Size textSize = GetTextExtendedExtentPoint(mhDC, text2,
                                    mTextCharacterExtra, isLastChar);

                                // 論理フォントサイズを補正する
                                if (mUseLogicalHeight)
                                {
                                    // mFont is read here, not the local normal-weight copy; both
                                    // have the same lfHeight.
                                    textSize.Height = Math.Abs(mFont.lfHeight);
                                }

                                // 高さを補正する
                                if (Math.Abs(mXform.eM11) < Math.Abs(mXform.eM12))
                                {
                                    // Trims one pixel when the transform maps the x axis mostly
                                    // onto y, with a floor of 1.
                                    textSize.Height = Math.Max(1, textSize.Height - 1);
                                }

                                // 累積する
                                lineSize.cx += textSize.Width;
                                // A gap is added before every run except the first on the line.
                                // Combined with the gaps GetTextExtendedExtentPoint adds inside a
                                // run, every adjacent pair of chars gets one gap. Example: "ab"
                                // with widths 7 and 8 and extra 3 gives 7 + 3 + 8 = 18.
                                if (exFirst > 0)
                                {
                                    lineSize.cx += mTextCharacterExtra;
                                }
                                lineSize.cy = Math.Max(lineSize.cy, textSize.Height);
                            }

                            // 拡張文字を処理する
                            if (exChar != null)
                            {
                                Bitmap bitmap = exChar.Bitmap;
                                if (bitmap == null)
                                {
                                    throw new InvalidOperationException(Language.ErrorMessage.DCTextInvalidExChar);
                                }

                                // 文字の実際の表示幅と高さを設定する
                                lineSize.cx += bitmap.Width * exChar.Width;
                                // Because exFirst never exceeds i, this is true whenever the
                                // extended char is not the first char of the line.
                                if (exFirst + i > 0)
                                {
                                    lineSize.cx += mTextCharacterExtra;
                                }
                                // The multipliers scale the bitmap. Example: an 8×12 bitmap with
                                // Width 2 and Height 1 occupies 16×12.
                                lineSize.cy = Math.Max(lineSize.cy, bitmap.Height * exChar.Height);

                                // An extended char always replaces exactly one UTF-16 char.
                                ++i;
                            }

                            // 次の開始点は今回の終了点である
                            exFirst = i;
                        }

                        size.cx = Math.Max(size.cx, lineSize.cx);
                        size.cy += lineSize.cy;

                        // 行ピッチ
                        if (index < (lineCount - 1))
                        {
                            size.cy += mLineFeedPitch;
                        }

                        // 加算標準行ピッチ
                        if (lineCount >= 2)
                        {
                            size.cy += mAdditionalLineFeedPitch;
                        }
                    }
                }
            }
            finally
            {
                SelectObject(mhDC, hFontOld);
                SetTextCharacterExtra(mhDC, textCharacterExtraOld);
                SetMapMode(mhDC, mapModeOld);
            }

            return new Size(size.cx, size.cy);
        }

        #endregion

        #region 文字列描画

        /// <summary>
        /// Passes the values straight to GDI on the held HDC; they affect later text output on that
        /// DC.
        /// </summary>
        public bool SetTextJustification(int breakExtra, int breakCount)
        {
            bool result = DCText.SetTextJustification(mhDC, breakExtra, breakCount);
            return result;
        }

        /// <summary>
        /// Draws text into rect and returns the covered area after it has been mapped through
        /// mXform. It builds the drawing font, corrected by CorrectFontWidth when UseNormalWidth is
        /// set, and sets map mode, transform, colours, zero extra, font and alignment. It then
        /// narrows rect vertically, draws line by line and restores everything in the inner
        /// finally. The outer finally deletes the fonts.
        /// </summary>
        public unsafe Rectangle DrawText(string text, Rectangle rect, TextFormat format, Point displacement, IList<Edit.EditExCharInfo> exCharInfos, bool isScarableAdjustDecrease)
        {
            Rectangle drawingRectangle = new Rectangle(0, 0, 0, 0);

            IntPtr hFont;

            // TEXTFORMAT.DT_EVENPITCH の為
            if (mUseNormalWidth)
            {
                // Corrects the bold font's size so its overall extent comes closer to the
                // normal-weight font's extent.
                LOGFONT correctedFont = CorrectFontWidth(mFont, mhDC, mMapMode);
                hFont = CreateFont(correctedFont);
            }
            else
            {
                hFont = CreateFont(mFont);
            }
            if (hFont == IntPtr.Zero)
            {
                throw new InvalidOperationException(Language.ErrorMessage.DCTextInvalidFont);
            }
            // A normal-weight handle is created only when UseNormalWidth is set and the font is
            // not already FW_NORMAL. Otherwise it stays zero, and DrawTextFormat then lays lines
            // out with plain TextOut.
            IntPtr hFontForExtent;

            // 文字間隔を揃える為
            if (mUseNormalWidth && mFont.lfWeight != NativeConstants.FW_NORMAL)
            {
                LOGFONT font = mFont;
                font.lfWeight = NativeConstants.FW_NORMAL;
                hFontForExtent = CreateFont(font);
            }
            else
            {
                hFontForExtent = IntPtr.Zero;
            }
            try
            {
                // The map mode is set before the transform is read, so both apply to the same
                // coordinate setup that is restored later.
                int mapModeOld = SetMapMode(mhDC, (int)mMapMode);
                XFORM xformOld;
                // Saves the DC's current world transform so the inner finally block can put it
                // back.
                bool bResult = GetWorldTransform(mhDC, &xformOld);
                if (! bResult)
                {
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }
                unsafe
                {
                    // mXform is a field of a heap object, so it must be pinned before its address
                    // is passed to GDI.
                    fixed (XFORM* ptr = &mXform)
                    {
                        bResult = SetWorldTransform(mhDC, ptr);
                    }
                }
                if (! bResult)
                {
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }

                // Transparent background mode keeps TextOut from filling a box behind each glyph.
                int bkModeOld = SetBkMode(mhDC, NativeConstants.TRANSPARENT);
                // GDI colours are COLORREF values laid out as 0x00BBGGRR, so blue goes in bits
                // 16–23 and red in the low byte. Example: R=0x12, G=0x34, B=0x56 gives 0x563412.
                int bkColor = (mBkColor.B << 16 | mBkColor.G << 8 | mBkColor.R) & 16777215;
                int bkColorOld = SetBkColor(mhDC, bkColor);
                int textColor = mTextColor.B << 16 | mTextColor.G << 8 | mTextColor.R;
                int textColorOld = SetTextColor(mhDC, textColor);
                // Any failure to save the extra setting stops the call before the font is
                // selected.
                int textCharacterExtraOld = SetTextCharacterExtra(mhDC, 0);
                if ((uint)textCharacterExtraOld == 0x80000000u)
                {
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }
                IntPtr hFontOld = SelectObject(mhDC, hFont);
                uint textAlignOld = SetTextAlign(mhDC, (uint)mTextAlign);
                try
                {
                    // The vertical adjustment measures with the drawing font just selected, so it
                    // happens before drawing moves anything.
                    rect = AdjustVRectangle(text, rect, format, exCharInfos, hFont);
                    drawingRectangle = DrawTextFormat(text, rect, format, hFontForExtent, displacement, exCharInfos, isScarableAdjustDecrease);
                    // Lines are drawn in world coordinates, so the union rectangle is mapped here
                    // to report where it landed under mXform.
                    drawingRectangle = WorldTransformRectangle(drawingRectangle);
                }
                finally
                {
                    // 元に戻す
                    {
                        // Restores every DC setting changed above, including the world transform
                        // saved from the DC before drawing.
                        SelectObject(mhDC, hFontOld);
                        unsafe
                        {
                            SetWorldTransform(mhDC, &xformOld);
                        }
                        SetTextCharacterExtra(mhDC, textCharacterExtraOld);
                        SetTextAlign(mhDC, textAlignOld);
                        SetTextColor(mhDC, textColorOld);
                        SetBkColor(mhDC, bkColorOld);
                        SetBkMode(mhDC, bkModeOld);
                        SetMapMode(mhDC, mapModeOld);
                    }
                }
            }
            finally
            {
                // Both fonts are deleted after the inner finally has deselected them.
                DeleteObject(hFont);
                if (hFontForExtent != IntPtr.Zero)
                {
                    DeleteObject(hFontForExtent);
                }
            }

            return drawingRectangle;
        }

        /// <summary>
        /// Measures "1234567890" once at FW_NORMAL and once at the requested weight. It then
        /// shrinks the requested font's lfWidth by the average per-char width difference and its
        /// lfHeight by the total height difference. A font already at FW_NORMAL is returned
        /// unchanged. The DC's map mode, extra and font are restored after each measurement.
        /// </summary>
        static unsafe protected LOGFONT CorrectFontWidth(LOGFONT font,
            IntPtr hdc, MappingMode mapMode)
        {
            SIZE standard;
            SIZE desired;

            // Only the copy is changed; the caller's LOGFONT stays as passed.
            LOGFONT corrected = font;
            if (corrected.lfWeight == NativeConstants.FW_NORMAL)
            {
                return corrected;
            }

            // 基準にするフォント拡大率を測定
            string text = "1234567890";
            // The same ten chars are measured with both fonts, so the widths can be compared
            // directly and divided per char.
            int textLength = text.Length;
            corrected.lfWeight = NativeConstants.FW_NORMAL;
            IntPtr hFont = CreateFont(corrected);
            if (hFont == IntPtr.Zero)
            {
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            }
            try
            {
                int mapModeOld = SetMapMode(hdc, (int)mapMode);
                int textCharacterExtraOld = SetTextCharacterExtra(hdc, 0);
                if ((uint)textCharacterExtraOld == 0x80000000u)
                {
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }
                IntPtr hFontOld = SelectObject(hdc, hFont);
                if (hFontOld == IntPtr.Zero)
                {
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }
                try
                {
                    bool bResult;
                    // The char array is pinned only for the native call; the count comes from
                    // text.Length.
                    fixed (char* ptr = text.ToCharArray())
                    {
                        bResult = GetTextExtentPoint32(hdc, ptr, text.Length, &standard);
                    }
                    if (! bResult)
                    {
                        throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                    }
                }
                finally
                {
                    SelectObject(hdc, hFontOld);
                    SetTextCharacterExtra(hdc, textCharacterExtraOld);
                    SetMapMode(hdc, mapModeOld);
                }
            }
            finally
            {
                DeleteObject(hFont);
            }

            // 比較対象のフォント拡大率を測定
            corrected.lfWeight = font.lfWeight;
            // The copy gets back the requested weight, so this second measurement uses the font
            // that will be corrected.
            IntPtr hFontCorrected = CreateFont(corrected);
            if (hFontCorrected == IntPtr.Zero)
            {
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            }
            try
            {
                int mapModeOld = SetMapMode(hdc, (int)mapMode);
                int textCharacterExtraOld = SetTextCharacterExtra(hdc, 0);
                if ((uint)textCharacterExtraOld == 0x80000000u)
                {
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }
                IntPtr hFontOld = SelectObject(hdc, hFontCorrected);
                if (hFontOld == IntPtr.Zero)
                {
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }
                try
                {
                    bool bResult;
                    fixed (char* ptr = text.ToCharArray())
                    {
                        bResult = GetTextExtentPoint32(hdc, ptr, text.Length, &desired);
                    }
                    if (! bResult)
                    {
                        throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                    }
                }
                finally
                {
                    SelectObject(hdc, hFontOld);
                    SetTextCharacterExtra(hdc, textCharacterExtraOld);
                    SetMapMode(hdc, mapModeOld);
                }
            }
            finally
            {
                DeleteObject(hFontCorrected);
            }

            // 補正幅を測定し、補正する
            if (textLength > 0)
            {
                // Integer division truncates: standard 100 and desired 110 over 10 chars give 1,
                // but a difference of 9 gives 0 and no width change.
                int deltaWidth = ((desired.cx - standard.cx) / textLength);
                // An lfWidth of 0 is left alone. Otherwise the value moves toward zero by the
                // delta whatever its sign: with delta 1, 8 becomes 7 and -8 becomes -7.
                if (corrected.lfWidth != 0)
                {
                    if (corrected.lfWidth > 0)
                    {
                        corrected.lfWidth -= deltaWidth;
                    }
                    else
                    {
                        corrected.lfWidth += deltaWidth;
                    }
                }
                // Height uses the whole difference without dividing by the char count. Example: cy
                // of 20 normal and 21 bold changes lfHeight -24 to -23, or 24 to 23.
                int deltaHeight = (desired.cy - standard.cy);
                if (corrected.lfHeight > 0)
                {
                    corrected.lfHeight -= deltaHeight;
                }
                else
                {
                    corrected.lfHeight += deltaHeight;
                }
            }

            return corrected;
        }

        /// <summary>
        /// Flattens a LOGFONT into the CreateFont arguments. Returns the native handle, zero on
        /// failure, which the caller must free with DeleteObject.
        /// </summary>
        unsafe static protected IntPtr CreateFont(LOGFONT logfont)
        {
            IntPtr hFont;
            // The face-name chars are pinned only for the duration of the CreateFont call.
            fixed (char* ptr = logfont.lfFaceName.ToCharArray())
            {
                hFont = CreateFont(logfont.lfHeight,
                    logfont.lfWidth,
                    logfont.lfEscapement,
                    logfont.lfOrientation,
                    logfont.lfWeight,
                    logfont.lfItalic,
                    logfont.lfUnderline,
                    logfont.lfStrikeOut,
                    logfont.lfCharSet,
                    logfont.lfOutPrecision,
                    logfont.lfClipPrecision,
                    logfont.lfQuality,
                    logfont.lfPitchAndFamily,
                    ptr);
            }
            return hFont;
        }

        /// <summary>
        /// Returns rect unchanged unless DT_VCENTER or DT_BOTTOM is set. When both are set, the
        /// DT_VCENTER branch is taken. If the content is as tall as the box or taller, rect is
        /// returned unchanged.
        /// </summary>
        protected Rectangle AdjustVRectangle(string text, Rectangle rect, TextFormat format, IList<Edit.EditExCharInfo> exCharInfos, IntPtr hFont)
        {
            // VCENTER or BOTTOM アラインメント指定の時は、矩形を調整する
            if ((format & (TextFormat.DT_VCENTER | TextFormat.DT_BOTTOM)) != 0)
            {
                Size contentSize = this.GetTextExtent(text, exCharInfos, hFont);
                int height = contentSize.Height;
                // Adjusts only when the content is shorter than the box. For example, with a
                // height of 100 and content of 40, DT_VCENTER moves Y down by 30 and DT_BOTTOM moves
                // Y down by 60, and the height becomes 40.
                if (height < rect.Height)
                {
                    if ((format & TextFormat.DT_VCENTER) != 0)
                    {
                        rect.Y += (rect.Height - height) / 2;
                    }
                    else if ((format & TextFormat.DT_BOTTOM) != 0)
                    {
                        rect.Y += rect.Height - height;
                    }
                    rect.Height = height;
                }
            }
            return rect;
        }

        /// <summary>
        /// Draws each '\n'-separated line at drawingRectangle.Y, moving Y down by each line's drawn
        /// height plus pitches. It returns the union of the drawn line rectangles. Empty lines only
        /// move Y.
        /// </summary>
        protected Rectangle DrawTextFormat(string text, Rectangle drawingRectangle, TextFormat textFormat, IntPtr fontHandleForExtent, Point displacement, IList<Edit.EditExCharInfo> exCharInfos, bool isScarableAdjustDecrease)
        {
            Rectangle result = new Rectangle(0, 0, 0, 0);

            // The saved value is restored in the finally block even though the callers have
            // already zeroed the setting.
            int textCharacterExtraOld = SetTextCharacterExtra(mhDC, 0);
            if ((uint)textCharacterExtraOld == 0x80000000u)
            {
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            }
            try
            {
                // テキスト出力
                string[] lines = text.Split('\n');
                int lineCount = lines.Length;
                for (int index = 0; index < lineCount; ++index)
                {
                    // An empty line draws nothing and adds nothing to the result; it only advances
                    // Y by one line height.
                    if (lines[index].Length <= 0)
                    {
                        // 改行が入力された場合は行送りのみを行う

                        Size lineSize;
                        // Only Height is set, so the width of this size is 0.
                        if (mUseLogicalHeight)
                        {
                            lineSize = new Size();
                            lineSize.Height = Math.Abs(mFont.lfHeight);
                        }
                        else
                        {
                            lineSize = GetTextExtendedExtentPoint(mhDC, "\n", 0, true);
                        }

                        // XFORM による高さの補正
                        {
                            // The same one-pixel trim as in measurement keeps drawn line positions
                            // consistent with GetTextExtent.
                            if (Math.Abs(mXform.eM11) < Math.Abs(mXform.eM12))
                            {
                                lineSize.Height = Math.Max(1, lineSize.Height - 1);
                            }
                        }

                        // The line pitches below still apply, so empty lines are spaced like drawn
                        // ones.
                        drawingRectangle.Y += lineSize.Height;
                    }
                    else
                    {
                        Rectangle textRect;
                        // Even pitch spreads the line's chars across the full width of the drawing
                        // rectangle.
                        if ((textFormat & TextFormat.DT_EVENPITCH) != 0)
                        {
                            textRect = this.DrawLineTextEP(lines[index], drawingRectangle, displacement, exCharInfos);
                        }
                        else
                        {
                            // fontOld stays zero when no normal-weight handle exists, and the
                            // finally block then skips restoring the font.
                            IntPtr fontOld;
                            // 文字の幅を校正する為に NORMAL な文字サイズを適用する
                            if (fontHandleForExtent == IntPtr.Zero)
                            {
                                fontOld = IntPtr.Zero;
                            }
                            else
                            {
                                // Temporarily swaps in the normal-weight font so the line width
                                // used for alignment is the normal-weight width.
                                fontOld = SelectObject(mhDC, fontHandleForExtent);
                                if (fontOld == IntPtr.Zero)
                                {
                                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                                }
                            }
                            Size lineSize;
                            try
                            {
                                // The whole line is the last run, so the final glyph's overhang is
                                // included in the width used to align it.
                                lineSize = GetTextExtendedExtentPoint(mhDC, lines[index], mTextCharacterExtra, true);
                            }
                            finally
                            {
                                if (fontOld != IntPtr.Zero)
                                {
                                    SelectObject(mhDC, fontOld);
                                }
                            }

                            // 論理フォントサイズを適用する
                            if (mUseLogicalHeight)
                            {
                                lineSize.Height = Math.Abs(mFont.lfHeight);
                            }

                            // XFORM による高さの補正
                            {
                                if (Math.Abs(mXform.eM11) < Math.Abs(mXform.eM12))
                                {
                                    lineSize.Height = Math.Max(1, lineSize.Height - 1);
                                }
                            }

                            // X 座標
                            int drawingRectangleX;
                            // スケーラブルフォントで、且つ縮小する場合は最大値 or 正規値を元に描画する
                            if (isScarableAdjustDecrease)
                            {
                                // When isScarableAdjustDecrease is set, alignment flags are
                                // ignored and the line starts at the left edge.
                                drawingRectangleX = drawingRectangle.X;
                            }
                            else
                            {
                                if ((textFormat & TextFormat.DT_CENTER) != 0)
                                {
                                    // Example: X 10, width 100 and line width 60 give 10 + 20 =
                                    // 30. A line wider than the box gets a start left of X.
                                    drawingRectangleX = drawingRectangle.X + (drawingRectangle.Width - lineSize.Width) / 2;
                                }
                                else if ((textFormat & TextFormat.DT_RIGHT) != 0)
                                {
                                    drawingRectangleX = drawingRectangle.X + drawingRectangle.Width - lineSize.Width;
                                }
                                else
                                {
                                    drawingRectangleX = drawingRectangle.X;
                                }
                            }
                            // Without a normal-weight handle, the line is drawn as is at the
                            // aligned X.
                            if (fontHandleForExtent == IntPtr.Zero)
                            {
                                textRect = this.TextOutWithExChar(mhDC,
                                    drawingRectangleX, drawingRectangle.Y,
                                    lines[index],
                                    displacement.X, displacement.Y,
                                    exCharInfos);
                            }
                            else
                            {
                                // With a normal-weight handle, the line is drawn by DrawLineTextEP
                                // in a box exactly as wide as the normal-weight text. The glyphs
                                // of the selected drawing font are then spread to the
                                // normal-weight positions.
                                Rectangle layout = new Rectangle(drawingRectangleX, drawingRectangle.Y, lineSize.Width, lineSize.Height);
                                textRect = this.DrawLineTextEP(lines[index], layout, displacement, exCharInfos);
                            }
                        }
                        // 透過スペース描画
                        this.DrawTransparentSpaces(textRect);

                        // 累積
                        if (index == 0)
                        {
                            // The first line's rectangle starts the accumulation; later lines are
                            // merged with Rectangle.Union.
                            result = textRect;
                        }
                        else
                        {
                            result = Rectangle.Union(result, textRect);
                        }
                        // Y advances by the height actually drawn, taken from the returned
                        // rectangle, not by the measured lineSize.
                        drawingRectangle.Y += textRect.Height;
                    }

                    // 行ピッチ
                    if (index < (lineCount - 1))
                    {
                        // Same pitch rules as GetTextExtent, so the drawn height matches the
                        // measured height.
                        drawingRectangle.Y += mLineFeedPitch;
                    }

                    // 加算標準行ピッチ
                    if (lineCount >= 2)
                    {
                        drawingRectangle.Y += mAdditionalLineFeedPitch;
                    }
                }
            }
            finally
            {
                // Restores the saved setting even if drawing throws.
                SetTextCharacterExtra(mhDC, textCharacterExtraOld);
            }

            return result;
        }

        /// <summary>
        /// Draws one line so its units, each a char or surrogate pair, are spread evenly across
        /// rect.Width. A first pass measures every unit and sums the widths. A second pass draws
        /// each unit and moves x by its width plus an even share of the width left over.
        /// </summary>
        protected Rectangle DrawLineTextEP(string text, Rectangle rect, Point displacement, IList<Edit.EditExCharInfo> exCharInfos)
        {
            Rectangle result = new Rectangle(0, 0, 0, 0);

            // x is the pen position for the next unit; it is reset to a centered position when the
            // line has a single unit.
            int x = rect.X;

            // 文字間隔を揃える為
            int textCharacterExtraOld = SetTextCharacterExtra(mhDC, 0);
            if ((uint)textCharacterExtraOld == 0x80000000u)
            {
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            }
            try
            {
                // Sized to the char count; count, the number of units, never exceeds it, because a
                // surrogate pair fills one slot.
                Size[] sizes = new Size[text.Length];
                int count = 0;
                int totalWidth = 0;
                int maxHeight = 0;
                {
                    int index = 0;
                    while (index < text.Length)
                    {
                        int length;
                        if (index + 1 < text.Length
                            && Char.IsSurrogatePair(text[index], text[index + 1]))
                        {
                            length = 2;
                        }
                        else
                        {
                            length = 1;
                        }

                        string substr = text.Substring(index, length);
                        // Only the final unit asks for the trailing overhang.
                        bool addLastCWidth = ((index + length) >= text.Length);

                        // A single unit has no inner gap, so mTextCharacterExtra adds nothing
                        // here; spacing comes only from the leftover width shared out below.
                        sizes[count] = GetTextExtendedExtentPoint(mhDC, substr, mTextCharacterExtra, addLastCWidth);
                        if (mUseLogicalHeight)
                        {
                            sizes[count].Height = Math.Abs(mFont.lfHeight);
                        }

                        // XFORM による高さの補正
                        {
                            if (Math.Abs(mXform.eM11) < Math.Abs(mXform.eM12))
                            {
                                sizes[count].Height = Math.Max(1, sizes[count].Height - 1);
                            }
                        }

                        totalWidth += sizes[count].Width;
                        maxHeight = Math.Max(maxHeight, sizes[count].Height);

                        ++count;
                        index += length;
                    }
                }

                // Clamped at 0, so a line wider than rect gets no extra spacing and simply
                // overruns.
                int remainingWidth = Math.Max(0, rect.Width - totalWidth);
                int nth = 0;
                for (int index = 0; index < text.Length; )
                {
                    int length;
                    if (index + 1 < text.Length
                        && Char.IsSurrogatePair(text[index], text[index + 1]))
                    {
                        length = 2;
                    }
                    else
                    {
                        length = 1;
                    }

                    // 幅の配分
                    // 文字列の長さが 1 の場合は センター に見える も、
                    // 一応 remainingWidth も配分する
                    if (text.Length == length)
                    {
                        // A single unit is centered: rect width 50 and unit width 20 put it at X +
                        // 15.
                        x = rect.X + (rect.Width - totalWidth) / 2;
                    }
                    int width = 0;
                    if ((nth + 1) < count)
                    {
                        // The leftover is divided by the number of gaps still ahead. Example:
                        // width 100 with three units of 20 leaves 40. The first gap gets 40 / 2 =
                        // 20 and the second 20 / 1 = 20, so the units start at X, X + 40 and X +
                        // 80.
                        width = remainingWidth / (count - (nth + 1));
                    }

                    string substr = text.Substring(index, length);
                    Rectangle textRect = this.TextOutWithExChar(mhDC,
                        x, rect.Y,
                        substr,
                        displacement.X, displacement.Y,
                        exCharInfos);

                    if (index == 0)
                    {
                        result = textRect;
                    }
                    else
                    {
                        result = Rectangle.Union(result, textRect);
                    }

                    // x moves on only when more chars follow; the last unit gets no share, because
                    // nth + 1 equals count there.
                    if ((index + 1) < text.Length)
                    {
                        // 幅の配分
                        x += sizes[nth].Width;
                        x += width;
                        remainingWidth -= width;
                    }

                    ++nth;
                    index += length;
                }
            }
            finally
            {
                SetTextCharacterExtra(mhDC, textCharacterExtraOld);
            }

            return result;
        }

        /// <summary>
        /// Draws text starting at (xStart, yStart) and returns the covered rectangle. Plain runs
        /// are drawn with TextOut. Extended chars are drawn as recoloured, stretched bitmaps. Runs
        /// are cut exactly as in GetTextExtent, and xStart advances past each piece. Copies drawn
        /// for the displacement are not counted in the returned size.
        /// </summary>
        unsafe protected Rectangle TextOutWithExChar(IntPtr hdc, int xStart, int yStart, string text,
            int xDisplacement, int yDisplacement, IList<Edit.EditExCharInfo> exCharInfos)
        {
            Rectangle result = new Rectangle(xStart, yStart, 0, 0);

            // Built again on every call, with the same rules as in GetTextExtent: null entries are
            // skipped and the last entry for a char wins.
            Dictionary<char, Edit.EditExCharInfo> targets = new Dictionary<char,Edit.EditExCharInfo>();
            if (exCharInfos != null)
            {
                foreach (Edit.EditExCharInfo info in exCharInfos)
                {
                    if (info == null)
                    {
                        continue;
                    }
                    targets[info.ExChar] = info;
                }
            }

            // Zeroing the DC extra keeps TextOut from adding its own spacing on top of the gaps
            // this method adds.
            int textCharacterExtraOld = SetTextCharacterExtra(hdc, 0);
            if ((uint)textCharacterExtraOld == 0x80000000u)
            {
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            }
            try
            {
                char[] chars = text.ToCharArray();
                // Same run cutting as in GetTextExtent: one char at a time when the character
                // extra is nonzero, up to the next extended char otherwise.
                for (int i = 0, exFirst = 0; i < chars.Length; )
                {
                    Edit.EditExCharInfo exChar = null;

                    // 拡張文字を探す
                    if (mTextCharacterExtra != 0)
                    {
                        // 何かキーが存在すれば返る、キーが見つからなかったら null が返る
                        char c = chars[i];
                        if (targets.ContainsKey(c))
                        {
                            exChar = targets[c];
                        }
                        else
                        {
                            exChar = null;
                        }
                        if (exChar == null)
                        {
                            if (i + 1 < chars.Length
                                && Char.IsSurrogatePair(chars[i], chars[i + 1]))
                            {
                                i += 2;
                            }
                            else
                            {
                                ++i;
                            }
                        }
                    }
                    else
                    {
                        exChar = null;
                        while (i < chars.Length && exChar == null)
                        {
                            // 何かキーが存在すれば返る、キーが見つからなかったら null が返る
                            char c = chars[i];
                            if (targets.ContainsKey(c))
                            {
                                exChar = targets[c];
                            }
                            if (exChar == null)
                            {
                                ++i;
                            }
                        }
                    }

                    // テキスト出力
                    if ((i - exFirst) > 0)
                    {
                        bool bResult;
                        fixed (char* ptr = &chars[exFirst])
                        {
                            // 指定された現在位置を使用してテキストを描画する
                            // 但し、xDisplacement, yDisplacement 値が指定された場合は
                            // 白文字で下地描画（太らせて描画）を行う
                            {
                                // With a negative displacement, the base copy moves the opposite
                                // way by the same amount, so the farthest copy lands back at
                                // xStart or yStart.
                                int x = xStart;
                                if (xDisplacement < 0)
                                {
                                    x -= xDisplacement;
                                }
                                int y = yStart;
                                if (yDisplacement < 0)
                                {
                                    y -= yDisplacement;
                                }

                                // The length passed is the run length in UTF-16 units, starting at
                                // the pinned exFirst position.
                                bResult = TextOut(hdc, x, y, ptr, (i - exFirst));
                                if (! bResult)
                                {
                                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                                }

                                // 下地
                                int count = Math.Max(Math.Abs(xDisplacement), Math.Abs(yDisplacement));
                                // Draws count more copies stepping toward the displacement.
                                // Example: x -2 and y 1 give x = xStart + 2, then copies at
                                // offsets (-1, 0) and (-2, 1). With zero displacement, count is 0
                                // and nothing extra is drawn.
                                for (int index = 1; index <= count; ++index)
                                {
                                    int dx = (xDisplacement * index) / count;
                                    int dy = (yDisplacement * index) / count;
                                    bResult = TextOut(hdc, x + dx, y + dy, ptr, (i - exFirst));
                                    if (! bResult)
                                    {
                                        throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                                    }
                                }
                            }
                        }
                        string text2 = text.Substring(exFirst, i - exFirst);
                        // The overhang is added only when this run ends the string.
                        bool isLastChar = (i >= chars.Length);
                        Size textSize = GetTextExtendedExtentPoint(hdc, text2,
                            mTextCharacterExtra, isLastChar);
                        if (mUseLogicalHeight)
                        {
                            textSize.Height = Math.Abs(mFont.lfHeight);
                        }

                        // A gap is counted before every run except a run that starts the string.
                        if (exFirst > 0)
                        {
                            result.Width += mTextCharacterExtra;
                        }
                        result.Width += textSize.Width;
                        result.Height = Math.Max(result.Height, textSize.Height);

                        // The pen moves past the run and one gap, so the next piece starts after
                        // the same gap that was counted in the width.
                        xStart += textSize.Width + mTextCharacterExtra;
                    }

                    // 拡張文字出力
                    if (exChar != null)
                    {
                        // A face name beginning with '@' is treated as a vertical font, which
                        // rotates the bitmap and swaps the multipliers.
                        bool isVertical = mFont.lfFaceName.StartsWith("@", System.StringComparison.Ordinal);
                        using (Bitmap bitmap = this.GetExCharBitmap(exChar, isVertical))
                        {
                            int bitmapWidth = bitmap.Width;
                            int bitmapHeight = bitmap.Height;
                            int rateWidth;
                            int rateHeight;
                            // The rotated bitmap from GetExCharBitmap already has its sides
                            // swapped, so the multipliers are swapped to match.
                            if (isVertical)
                            {
                                rateWidth = exChar.Height;
                                rateHeight = exChar.Width;
                            }
                            else
                            {
                                rateWidth = exChar.Width;
                                rateHeight = exChar.Height;
                            }
                            // Destination box: the bitmap size scaled by the multipliers, placed
                            // at the current pen position.
                            Rectangle rect = new Rectangle(
                                xStart, yStart,
                                bitmapWidth * rateWidth, bitmapHeight * rateHeight);

                            // A memory DC holds a GDI copy of the bitmap for blitting. If either
                            // handle could not be created, the one that exists is freed before
                            // throwing.
                            IntPtr hdcExCharBitmap = CreateCompatibleDC(hdc);
                            IntPtr hbitmap = bitmap.GetHbitmap();
                            if (hdcExCharBitmap == IntPtr.Zero || hbitmap == IntPtr.Zero)
                            {
                                if (hdcExCharBitmap != IntPtr.Zero)
                                {
                                    DeleteDC(hdcExCharBitmap);
                                }
                                if (hbitmap != IntPtr.Zero)
                                {
                                    DeleteObject(hbitmap);
                                }
                                throw new InvalidOperationException(Language.ErrorMessage.DCTextInternalErrorToDrawExChar);
                            }
                            IntPtr hbitmapOld = SelectObject(hdcExCharBitmap, hbitmap);

                            // BLACKONWHITE stretch mode is set for the scaled copy and restored
                            // right after it. TransparentBlt skips pixels of colour 0x00FFFFFF,
                            // which is white in COLORREF.
                            StretchBltModes stretchBltModeOld = SetStretchBltMode(hdc, StretchBltModes.BLACKONWHITE);

                            // 透過色で拡大描画する
                            TransparentBlt(hdc,
                                        rect.X, rect.Y, rect.Width, rect.Height,
                                        hdcExCharBitmap, 0, 0, bitmapWidth, bitmapHeight,
                                        0x00FFFFFFu);

                            // Cleanup order: restore the stretch mode, deselect the bitmap from
                            // the memory DC, then delete the DC and the bitmap.
                            SetStretchBltMode(hdc, stretchBltModeOld);
                            SelectObject(hdcExCharBitmap, hbitmapOld);
                            DeleteDC(hdcExCharBitmap);
                            DeleteObject(hbitmap);

                            // Width is counted with exChar.Width, and a gap is added unless this
                            // extended char is the first char of the string.
                            result.Width += bitmapWidth * exChar.Width;
                            if (exFirst + i > 0)
                            {
                                result.Width += mTextCharacterExtra;
                            }
                            result.Height = Math.Max(result.Height, bitmapHeight * rateHeight);

                            // The pen moves past the stretched bitmap and one gap.
                            xStart += bitmapWidth * rateWidth + mTextCharacterExtra;
                        }

                        // The extended char consumes exactly one UTF-16 char, and exFirst then
                        // starts the next run after it.
                        ++i;
                    }

                    // 次の開始地点
                    exFirst = i;
                }
            }
            finally
            {
                SetTextCharacterExtra(hdc, textCharacterExtraOld);
            }

            return result;
        }

        /// <summary>
        /// Measures one space with the currently selected font, then outputs as many spaces as fit
        /// across the rectangle width at its top-left, with transparent background mode. Example:
        /// width 95 and space width 10 give 9 spaces; a width below one space outputs nothing.
        /// </summary>
        unsafe protected void DrawTransparentSpaces(Rectangle drawingRectangle)
        {
            SIZE size;
            char[] spaces = new char[] { ' ' };
            fixed (char* ptr = spaces)
            {
                bool bResult = GetTextExtentPoint32(mhDC, ptr, spaces.Length, &size);
                if (! bResult)
                {
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }
            }
            int count = drawingRectangle.Width / size.cx;
            if (count > 0)
            {
                char[] spaces2 = new char[count];
                for (int index = 0; index < count; ++index)
                {
                    spaces2[index] = ' ';
                }
                // Sets transparent mode itself and restores the previous mode afterwards, rather
                // than relying on the caller's DC state.
                int bkModeOld = SetBkMode(mhDC, NativeConstants.TRANSPARENT);
                try
                {
                    fixed (char* ptr = spaces2)
                    {
                        TextOut(mhDC, drawingRectangle.X, drawingRectangle.Y, ptr, spaces2.Length);
                    }
                }
                finally
                {
                    SetBkMode(mhDC, bkModeOld);
                }
            }
        }

        /// <summary>
        /// Maps the top-left and bottom-right corners through mXform's affine formula and rebuilds
        /// a rectangle from the two mapped points. Left/right and top/bottom are swapped where
        /// needed, so width and height are never negative.
        /// </summary>
        protected Rectangle WorldTransformRectangle(Rectangle rect)
        {
            RectangleF rectf;
            rectf = new RectangleF();
            // Example with a 90-degree rotation (eM11 0, eM12 1, eM21 -1, eM22 0): rect (10, 20,
            // 30, 40) has corners (10, 20) and (40, 60), which map to (-20, 10) and (-60, 40).
            float left = (rect.X * mXform.eM11 + rect.Y * mXform.eM21 + mXform.eDx);
            float top = (rect.X * mXform.eM12 + rect.Y * mXform.eM22 + mXform.eDy);
            float right = (rect.Right * mXform.eM11 + rect.Bottom * mXform.eM21 + mXform.eDx);
            float bottom = (rect.Right * mXform.eM12 + rect.Bottom * mXform.eM22 + mXform.eDy);
            // Continuing the example: left -20 is greater than right -60, so X becomes -60 with
            // width 40, and Y becomes 10 with height 30.
            if (left <= right)
            {
                rectf.X = left;
                rectf.Width = right - left;
            }
            else
            {
                rectf.X = right;
                rectf.Width = left - right;
            }
            if (top <= bottom)
            {
                rectf.Y = top;
                rectf.Height = bottom - top;
            }
            else
            {
                rectf.Y = bottom;
                rectf.Height = top - bottom;
            }
            // Rectangle.Round rounds each float value to the nearest integer.
            return Rectangle.Round(rectf);
        }

        #endregion

        #region 拡張文字ビットマップ描画

        /// <summary>
        /// Returns a new bitmap, owned and disposed by the caller, in which black pixels of the
        /// source are redrawn in mTextColor. When vertical is true the bitmap is turned a quarter
        /// turn, so width and height swap. Throws when the info has no bitmap.
        /// </summary>
        protected Bitmap GetExCharBitmap(Edit.EditExCharInfo exCharInfo, bool vertical)
        {
            Bitmap bitmap = exCharInfo.Bitmap;
            if (bitmap == null)
            {
                throw new InvalidOperationException(Language.ErrorMessage.DCTextInvalidExChar);
            }

            int width;
            int height;
            // Vertical output swaps the sides: a 10×4 source produces a 4×10 result.
            if (vertical)
            {
                width = bitmap.Height;
                height = bitmap.Width;
            }
            else
            {
                width = bitmap.Width;
                height = bitmap.Height;
            }

            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                Matrix matrix;
                Rectangle dstArea = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                if (vertical)
                {
                    // The three points are where the source's upper-left, upper-right and
                    // lower-left corners land. The top edge is sent to the left edge, running
                    // upward, and the left edge to the bottom edge.
                    Point[] destPara = new Point[3];
                    {
                        destPara[0] = new Point(0, height);
                        destPara[1] = new Point(0, 0);
                        destPara[2] = new Point(width, height);
                    }
                    matrix = new Matrix(dstArea, destPara);
                }
                else
                {
                    matrix = new Matrix();
                }
                g.Transform = matrix;

                // Only pure black is remapped; every other colour is copied unchanged.
                ImageAttributes imageAttributes = new ImageAttributes();
                ColorMap[] colorMap = new ColorMap[1];
                colorMap[0] = new ColorMap();
                colorMap[0].OldColor = Color.Black;
                colorMap[0].NewColor = mTextColor;
                imageAttributes.SetRemapTable(colorMap, ColorAdjustType.Bitmap);

                g.DrawImage(bitmap, dstArea, 0, 0, dstArea.Width, dstArea.Height, GraphicsUnit.Pixel, imageAttributes);
            }
            return result;
        }

        #endregion

        #region ユーティリティ

        /// <summary>
        /// Measures a string with characterExtra pixels between units (chars or surrogate pairs)
        /// and, optionally, the last glyph's negative right overhang. Null or empty input gives 0×0
        /// without calling GDI. The DC's own extra is zeroed during the call, so GDI does not add
        /// spacing twice.
        /// </summary>
        unsafe static protected Size GetTextExtendedExtentPoint(IntPtr hdc, string measuredString, int characterExtra, bool addLastCWidth)
        {
            Size size;
            if (String.IsNullOrEmpty(measuredString))
            {
                size = new Size();
            }
            else
            {
                int textCharacterExtraOld = SetTextCharacterExtra(hdc, 0);
                if ((uint)textCharacterExtraOld == 0x80000000u)
                {
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }
                try
                {
                    char[] chars = measuredString.ToCharArray();
                    fixed (char* ptr = chars)
                    {
                        // With no extra, one GetTextExtentPoint32 call measures the whole string.
                        if (characterExtra == 0)
                        {
                            SIZE result;
                            bool bResult;
                            {
                                bResult = GetTextExtentPoint32(hdc, ptr, measuredString.Length, &result);
                            }
                            if (! bResult)
                            {
                                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                            }
                            size = new Size(result.cx, result.cy);
                        }
                        else
                        {
                            size = new Size();
                            // With extra, each unit is measured separately and the gap is added
                            // before every unit but the first. Example: "ab" with widths 7 and 8
                            // and extra 2 gives 7 + 2 + 8 = 17; the height is the largest unit
                            // height.
                            for (int i = 0; i < chars.Length;)
                            {
                                int length;
                                if (i + 1 < measuredString.Length
                                    && Char.IsSurrogatePair(chars[i], chars[i + 1]))
                                {
                                    length = 2;
                                }
                                else
                                {
                                    length = 1;
                                }

                                SIZE tmp;
                                bool bResult = GetTextExtentPoint32(hdc, ptr + i, length, &tmp);
                                if (! bResult)
                                {
                                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                                }

                                if (i > 0)
                                {
                                    size.Width += characterExtra;
                                }
                                size.Width += tmp.cx;
                                size.Height = Math.Max(size.Height, tmp.cy);

                                i += length;
                            }
                        }
                    }
                    // GetCharABCWidths reports the last char's C width. A negative C means the
                    // glyph ends past its advance, so its magnitude is added: C = -2 widens the
                    // result by 2.
                    if (addLastCWidth)
                    {
                        ABC abc;
                        char c = measuredString[measuredString.Length - 1];
                        bool bResult = GetCharABCWidths(hdc, c, c, &abc);
                        if (! bResult)
                        {
                            throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                        }
                        if (abc.abcC < 0)
                        {
                            size.Width -= abc.abcC;
                        }
                    }
                }
                finally
                {
                    SetTextCharacterExtra(hdc, textCharacterExtraOld);
                }
            }

            return size;
        }

        #endregion
    }
}
