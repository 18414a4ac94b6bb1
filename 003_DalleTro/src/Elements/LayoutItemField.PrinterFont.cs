/*
 * Exposes the font properties of a layout field and reads and writes each one through the
 * LayoutFileItemField held in mLayoutFileItem. Getters first consult an availability check, which
 * depends on FontType and on either the Windows font family's available styles or the selected
 * printer font's family type; when the check fails they return a fixed fallback instead of the
 * stored value. Setters compare against a current value and, only when it differs, open an undo
 * transaction, write the field by name through SetFieldValue, call SetSize for everything except
 * underline and strike-out, and commit in a finally block. Bold, Italic and Underline dispatch to
 * the Windows-font or printer-font variant by FontType, so callers need not know which kind is
 * active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using DalleTro.Language;

using DalleTro.Files;
using DalleTro.Undo;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    public abstract partial class LayoutItemField : LayoutItem
    {
        #region "プロパティ"

        /// <summary>
        /// Effective italic flag. For a Windows font it comes from the faces the named family
        /// actually offers, and the stored flag matters only when both upright and italic faces
        /// exist. Printer fonts and any other FontType always read false here; printer-font italic
        /// is expressed through Italic and the outline shape instead.
        /// </summary>
        [Browsable(false)]
        [LocalizedDisplayName("DisplayNameFieldFontItalic")]
        public virtual bool FontItalic
        {
            get
            {
                switch (FontType)
                {
                    case FontTypes.WindowsFont:
                        LayoutSettings settings = Settings;
                        bool embedding = false;
                        // Embedding is taken from the layout settings when they exist; with no
                        // settings every style check runs with embedding false.
                        if (settings != null) { embedding = settings.FontEmbedding; }

                        bool regular = false;
                        bool italic = false;
                        // An upright face counts if Regular or Bold is available, and an italic
                        // face if Italic or Bold|Italic is. For example, a family offering only
                        // Bold and Bold Italic gives regular=true and italic=true. If constructing
                        // the FontFamily throws, for instance because FontName names no installed
                        // family, the exception is swallowed and both flags stay false, so the
                        // getter returns false.
                        try
                        {
                            FontFamily family = new FontFamily(FontName);
                            regular = regular || IsWindowsFontStyleAvailable(family, FontStyle.Regular, embedding);
                            regular = regular || IsWindowsFontStyleAvailable(family, FontStyle.Bold, embedding);
                            italic = italic || IsWindowsFontStyleAvailable(family, FontStyle.Italic, embedding);
                            italic = italic || IsWindowsFontStyleAvailable(family, FontStyle.Bold | FontStyle.Italic, embedding);
                        }
                        catch { }

                        bool italicIsEnabled = false;
                        // Of the three cases, only the first reads the stored flag. An italic-only
                        // family forces true and a family without italic faces forces false,
                        // whatever is stored, so the getter can disagree with the file item.
                        if (regular && italic)
                        {//通常とイタリックの種類が存在しているとき

                            //現在選択されているFontStyleを取得
                            italicIsEnabled = ((LayoutFileItemField)this.mLayoutFileItem).FontItalic;
                        }
                        else if (italic)
                        {//通常はなく、イタリックの種類のみが存在しているとき
                            //強制的にイタリックに変更する
                            italicIsEnabled = true;
                        }
                        else
                        {//通常とイタリックの種類が存在していないとき
                            //強制的にイタリックをfalseに変更する
                            italicIsEnabled = false;
                        }

                        return italicIsEnabled;
                    case FontTypes.PrinterFont:
                    default:
                        return false;
                }
            }
            set
            {
                // The comparison uses the stored flag on the file item, not the getter. Because
                // the getter may force true or false, a write is still recorded when the stored
                // value differs, even if the effective value would not change.
                LayoutFileItemField item = (LayoutFileItemField)this.mLayoutFileItem;
                bool flag = item.FontItalic;
                if (flag != value)
                {
                    LayoutUndoTransaction hTransaction = StartTransaction();
                    try
                    {
                        // The detail-dialog italic flag and its pending value are raised only
                        // while the value is written and the size recalculated. The finally block
                        // clears both after the commit, even if SetFieldValue or SetSize throws,
                        // so they are never left set once the setter returns.
                        IsChangedDetailDialogItalic = true;
                        mIsChangedDetailDialogItalicValue = value;
                        SetFieldValue(hTransaction, mLayoutFileItem, "FontItalic", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(hTransaction);
                        IsChangedDetailDialogItalic = false;
                        mIsChangedDetailDialogItalicValue = false;
                    }
                }
            }
        }

        /// <summary>
        /// True only for a Windows font accepted by IsEnabledWindowsFont whose family offers both
        /// an upright face (Regular or Bold) and an italic face. This is exactly the case where
        /// FontItalic honours the stored flag, so a user choice has an effect. A failing FontFamily
        /// lookup yields false, as do printer fonts.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledFontItalic
        {
            get
            {
                if (FontType == FontTypes.WindowsFont && IsEnabledWindowsFont)
                {
                    LayoutSettings settings = Settings;

                    bool embedding = false;
                    if (settings != null) { embedding = settings.FontEmbedding; }

                    bool regular = false;
                    bool italic = false;
                    try
                    {
                        FontFamily family = new FontFamily(FontName);
                        regular = regular || IsWindowsFontStyleAvailable(family, FontStyle.Regular, embedding);
                        regular = regular || IsWindowsFontStyleAvailable(family, FontStyle.Bold, embedding);
                        italic = italic || IsWindowsFontStyleAvailable(family, FontStyle.Italic, embedding);
                        italic = italic || IsWindowsFontStyleAvailable(family, FontStyle.Bold | FontStyle.Italic, embedding);
                    }
                    catch { }

                    return (regular && italic);
                }
                return false;
            }
        }

        /// <summary>
        /// Reads the stored underline flag only while IsEnabledFontUnderline holds, and false
        /// otherwise. The setter compares against the raw stored value rather than the gated
        /// getter, and writes without calling SetSize.
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldFontUnderline")]
        [Browsable(false)]
        public virtual bool FontUnderline
        {
            get
            {
                if (IsEnabledFontUnderline == false) { return false; }
                return ((LayoutFileItemField)this.mLayoutFileItem).FontUnderline;
            }
            set
            {
                LayoutFileItemField item = (LayoutFileItemField)this.mLayoutFileItem;
                bool flag = item.FontUnderline;
                if (flag != value)
                {
                    LayoutUndoTransaction hTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(hTransaction, mLayoutFileItem, "FontUnderline", value);
                    }
                    finally
                    {
                        CommitTransaction(hTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// Enabled for any Windows font that IsEnabledWindowsFont accepts, independent of which
        /// faces the family has; printer fonts and other FontType values are never enabled.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledFontUnderline
        {
            get
            {
                if (FontType == FontTypes.WindowsFont && IsEnabledWindowsFont)
                {//選択されているフォントもWindowsで使用可能な場合

                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Same pattern as FontUnderline: the gated getter falls back to false, and the setter
        /// compares with the stored flag and writes without resizing.
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldFontStrikeOut")]
        [Browsable(false)]
        public virtual bool FontStrikeOut
        {
            get
            {
                if (IsEnabledFontStrikeOut == false) { return false; }
                return ((LayoutFileItemField)this.mLayoutFileItem).FontStrikeOut;
            }
            set
            {
                LayoutFileItemField item = (LayoutFileItemField)this.mLayoutFileItem;
                bool flag = item.FontStrikeOut;
                if (flag != value)
                {
                    LayoutUndoTransaction hTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(hTransaction, mLayoutFileItem, "FontStrikeOut", value);
                    }
                    finally
                    {
                        CommitTransaction(hTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors IsEnabledFontUnderline: only a usable Windows font enables strike-out.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledFontStrikeOut
        {
            get
            {
                if (FontType == FontTypes.WindowsFont && IsEnabledWindowsFont)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// A stored 0 means no font number has been chosen, and it reads as the printer's default
        /// font number. For example, with 0 stored and a default of 5, the getter returns 5.
        /// </summary>
        [Browsable(false)]
        public virtual int PrinterFontNo
        {
            get
            {
                LayoutFileItemField item = (LayoutFileItemField)this.mLayoutFileItem;

                if (item.PrinterFontNo == 0) { return PrinterInfo.DefaultFontInfo.DefaultFontNo; }

                return item.PrinterFontNo;
            }
            set
            {
                // The setter compares against the raw stored number, not the getter. With 0 stored
                // and a default of 5, assigning 5 therefore still writes 5 and resizes.
                LayoutFileItemField item = (LayoutFileItemField)this.mLayoutFileItem;
                int flag = item.PrinterFontNo;
                if (flag != value)
                {
                    LayoutUndoTransaction hTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(hTransaction, mLayoutFileItem, "PrinterFontNo", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(hTransaction);
                    }

                    // The text check runs after the transaction has committed, so the new font
                    // number is already stored when it runs. Only a text item holding text data is
                    // rechecked against the new font through PropertyInputCheck.CheckInputText.
                    try
                    {
                        if (DataType == DataTypes.Text && this is LayoutItemText)
                        {

                            PropertyDescriptor propertyDescriptor = TypeDescriptorUtility.GetProperty(this, "Text", false);
                            PropertyInputCheck.CheckInputText(Text, this, false, propertyDescriptor);
                        }
                    }
                    catch (CharNotInRangePrinterFontException exp)
                    {
                        // A CharNotInRangePrinterFontException reaches the caller of the setter;
                        // the catch-all after it swallows any other exception from the check.
                        throw exp;
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// When the input device's format info says scalable font height magnification is one, and
        /// the selected printer font is scalable or outline, the getter reports 1 instead of the
        /// stored height. In all other cases it returns the stored height.
        /// </summary>
        [Browsable(false)]
        public virtual int PrinterFontHeight
        {
            get
            {
                var info = Settings.InputDeviceInfo;
                if (info?.FormatInfo.ScalableFontHeightMagnificationIsOne == true)
                {
                    if (IsScalableFont || IsOutlineFont)
                    {
                        return 1;
                    }
                }


                return ((LayoutFileItemField)this.mLayoutFileItem).PrinterFontHeight;
            }
            set
            {
                LayoutFileItemField LayoutFileItemField = (LayoutFileItemField)this.mLayoutFileItem;
                // The comparison uses the stored height, not the getter, so a scalable font that
                // reads as 1 can still take a new stored height.
                int hPrinterFontHeight = LayoutFileItemField.PrinterFontHeight;
                if (hPrinterFontHeight != value)
                {
                    LayoutUndoTransaction hTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(hTransaction, mLayoutFileItem, "PrinterFontHeight", value);

                        // For a character-wrapping text item, the line feed pitch is clamped into
                        // [LineFeedPitchPtMin, LineFeedPitchPtMax]. The bounds are read only after
                        // the new height has been stored, and SetSize runs afterwards so it sees
                        // the clamped pitch. Example: pitch 30 with a max of 24 becomes 24; pitch
                        // 2 with a min of 4 becomes 4; a pitch inside the range is left alone.
                        if (this is LayoutItemText layoutItemText)
                        {
                            if (layoutItemText.LineFeedType == LineFeedTypes.CharacterWrap)
                            {
                                if (layoutItemText.LineFeedPitchPt > layoutItemText.LineFeedPitchPtMax)
                                {
                                    layoutItemText.LineFeedPitchPt = layoutItemText.LineFeedPitchPtMax;
                                }
                                else if (layoutItemText.LineFeedPitchPt < layoutItemText.LineFeedPitchPtMin)
                                {
                                    layoutItemText.LineFeedPitchPt = layoutItemText.LineFeedPitchPtMin;
                                }
                            }
                        }
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(hTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// Plain stored width with no gating; a change is written and the size recomputed.
        /// </summary>
        [Browsable(false)]
        public virtual int PrinterFontWidth
        {
            get
            {
                return ((LayoutFileItemField)this.mLayoutFileItem).PrinterFontWidth;
            }
            set
            {
                LayoutFileItemField item = (LayoutFileItemField)this.mLayoutFileItem;
                int flag = item.PrinterFontWidth;
                if (flag != value)
                {
                    LayoutUndoTransaction hTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(hTransaction, mLayoutFileItem, "PrinterFontWidth", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(hTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// Outline height in points, converted to dots by PrinterFontOutlineHeightDot. The setter
        /// validates the new value against PrinterInfo and the current font number before writing.
        /// </summary>
        [Browsable(false)]
        [LocalizedDisplayName("DisplayNameFieldFontHeight")]
        public virtual float PrinterFontOutlineHeight
        {
            get
            {
                return ((LayoutFileItemField)this.mLayoutFileItem).PrinterFontOutlineHeight;
            }
            set
            {
                LayoutFileItemField item = (LayoutFileItemField)this.mLayoutFileItem;
                float flag = item.PrinterFontOutlineHeight;
                if (flag != value)
                {
                    LayoutUndoTransaction hTransaction = StartTransaction();
                    try
                    {
                        // Validation runs inside the try block. If
                        // CheckInputPrinterFontOutlineSize throws, nothing has been written, the
                        // empty transaction is still committed by the finally block, and the
                        // exception reaches the caller.
                        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, "PrinterFontOutlineHeight", false);
                        PropertyInputCheck.CheckInputPrinterFontOutlineSize(value, PrinterInfo, PrinterFontNo, property);

                        SetFieldValue(hTransaction, mLayoutFileItem, "PrinterFontOutlineHeight", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(hTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// Converts the outline height to printer dots. It throws InvalidOperationException when no
        /// PrinterInfo is available.
        /// </summary>
        [Browsable(false)]
        public virtual int PrinterFontOutlineHeightDot
        {
            get
            {
                PrinterInfo info = PrinterInfo;

                if (info == null)
                {
                    throw new InvalidOperationException(ErrorMessage.PrinterInfoDoesntExist);
                }

                // プリンター仕様により、スケーラブルフォントを選択しているかチェック
                if (IsScalableFont)
                {
                    // Scalable fonts use PtToEvenDot, passing the family's OutlineSizeMin and
                    // OutlineSizeMax - 1; other fonts use PtToDot. In both cases Math.Max floors
                    // the result at 1, so a zero or negative conversion still yields one dot.
                    return Math.Max(info.BasicInfo.PtToEvenDot(PrinterFontOutlineHeight, info.GetFont(PrinterFontNo).FontFamily.OutlineSizeMin, info.GetFont(PrinterFontNo).FontFamily.OutlineSizeMax - 1), 1);
                }
                else
                {
                    return Math.Max(info.BasicInfo.PtToDot(PrinterFontOutlineHeight), 1);
                }
            }
        }

        /// <summary>
        /// Outline width in points. A value of 0 is treated by PrinterFontOutlineWidthDot as unset.
        /// The setter validates through the same outline-size check as the height before writing
        /// and resizing.
        /// </summary>
        [Browsable(false)]
        [LocalizedDisplayName("DisplayNameFieldFontWidth")]
        public virtual float PrinterFontOutlineWidth
        {
            get
            {
                return ((LayoutFileItemField)this.mLayoutFileItem).PrinterFontOutlineWidth;
            }
            set
            {
                LayoutFileItemField item = (LayoutFileItemField)this.mLayoutFileItem;
                float flag = item.PrinterFontOutlineWidth;
                if (flag != value)
                {
                    LayoutUndoTransaction hTransaction = StartTransaction();
                    try
                    {
                        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, "PrinterFontOutlineWidth", false);
                        PropertyInputCheck.CheckInputPrinterFontOutlineSize(value, PrinterInfo, PrinterFontNo, property);

                        SetFieldValue(hTransaction, mLayoutFileItem, "PrinterFontOutlineWidth", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(hTransaction);
                    }

                }
            }
        }

        /// <summary>
        /// Dot width used for output. Like the height version, it throws when there is no
        /// PrinterInfo and floors the result at 1.
        /// </summary>
        [Browsable(false)]
        public virtual int PrinterFontOutlineWidthDot
        {
            get
            {
                PrinterInfo info = PrinterInfo;

                if (info == null)
                {
                    throw new System.InvalidOperationException(ErrorMessage.PrinterInfoDoesntExist);
                }

                // PrinterFontのPrinterFontOutlineWidthが指定されていなくてPrinterFontOutlineHeightが指定されている場合は
                // PrinterFontOutlineWidthにPrinterFontOutlineHeightと同じ値を入れる
                float outlineWidth = PrinterFontOutlineWidth;
                // Example: stored width 0 and height 12 give outlineWidth 12, so a glyph with
                // unset width is converted as if square.
                if (outlineWidth == 0.0)
                {
                    outlineWidth = PrinterFontOutlineHeight;
                }

                // プリンター仕様により、スケーラブルフォントを選択しているかチェック
                if (IsScalableFont)
                {
                    // Same scalable/non-scalable split as the height conversion, applied to the
                    // possibly substituted width.
                    return Math.Max(info.BasicInfo.PtToEvenDot(outlineWidth, info.GetFont(PrinterFontNo).FontFamily.OutlineSizeMin, info.GetFont(PrinterFontNo).FontFamily.OutlineSizeMax - 1), 1);
                }
                else
                {
                    return Math.Max(info.BasicInfo.PtToDot(outlineWidth), 1);
                }
            }
        }

        /// <summary>
        /// Bold for printer fonts. The getter yields the stored flag only while
        /// IsEnabledPrinterFontBold holds, and false otherwise.
        /// </summary>
        [Browsable(false)]
        public virtual bool PrinterFontBold
        {
            get
            {
                if (IsEnabledPrinterFontBold == false) { return false; }

                return ((LayoutFileItemField)this.mLayoutFileItem).PrinterFontBold;
            }
            // The old value is taken from the gated getter, so when bold is disabled it compares
            // against false, not against the stored value. IsChangedDetailDialogBold is raised only
            // while the value is written and the size recalculated; the finally block clears it.
            set
            {
                bool flag = PrinterFontBold;
                if (flag != value)
                {
                    LayoutUndoTransaction hTransaction = StartTransaction();
                    try
                    {
                        IsChangedDetailDialogBold = true;
                        SetFieldValue(hTransaction, mLayoutFileItem, "PrinterFontBold", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(hTransaction);
                        IsChangedDetailDialogBold = false;
                    }
                }
            }
        }

        /// <summary>
        /// Bold is available only for an enabled printer font whose number resolves in PrinterInfo.
        /// Outline families never allow it and scalable families always do. For any other family it
        /// depends on whether the current height and width form a size the font accepts for bold
        /// printing, so changing PrinterFontHeight or PrinterFontWidth can switch this on or off.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledPrinterFontBold
        {
            get
            {
                if (FontType == FontTypes.PrinterFont && IsEnabledPrinterFont)
                {
                    var font = PrinterInfo?.GetFont(PrinterFontNo);

                    if (font == null) { return false; }
                    switch (font.FontFamily.Type)
                    {
                        case PrinterFontType.Outline:
                        case PrinterFontType.Outline_Kanji:
                            return false;

                        case PrinterFontType.Scalable:
                            return true;

                        default:
                            // フォントのサイズにより、強調印字が選択できるかを判断する。
                            return font.IsAvailableBoldFontSize(PrinterFontHeight, PrinterFontWidth);
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Bold mode is read without gating. The setter compares against this ungated getter, so
        /// the comparison is effectively against the stored value, and a change triggers a resize.
        /// </summary>
        [Browsable(false)]
        public virtual FontBoldModes PrinterFontBoldMode
        {
            get
            {
                FontBoldModes hBoldModes = ((LayoutFileItemField)this.mLayoutFileItem).PrinterFontBoldMode;

                return hBoldModes;
            }
            set
            {
                FontBoldModes hBoldModes = PrinterFontBoldMode;
                if (hBoldModes != value)
                {
                    LayoutUndoTransaction hTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(hTransaction, mLayoutFileItem, "PrinterFontBoldMode", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(hTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// Requires both that the printer's modification info supports bold mode and that the
        /// selected font allows it with bold turned on. A null PrinterInfo gives false.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledPrinterFontBoldMode
        {
            get
            {
                bool enabled = (PrinterInfo?.ModificationInfo.IsAvailableBoldMode ?? false) && IsAvailableBoldModeWithSelectedPrinterFont;

                return enabled;
            }
        }

        /// <summary>
        /// 現在、選択しているプリンターフォントが、プリンター情報内で、強調印字モード変更可能となっているかを調べる。
        /// </summary>
        [Browsable(false)]
        public bool IsAvailableBoldModeWithSelectedPrinterFont
        {
            get
            {
                // Because this also requires PrinterFontBold, which is itself gated, bold mode
                // becomes unavailable when bold is off, when the font is outline, or when the
                // current size rules out bold. A font number that does not resolve gives false.
                var font = PrinterInfo?.GetFont(PrinterFontNo);

                return font != null
                    ? font.IsAvailableBoldMode && PrinterFontBold
                    : false;
            }
        }

        /// <summary>
        /// Smoothing is read through its own availability check and falls back to false. The setter
        /// compares against that gated value, so while smoothing is unavailable, assigning false is
        /// a no-op and assigning true writes true.
        /// </summary>
        [Browsable(false)]
        public virtual bool PrinterFontSmoothing
        {
            get
            {
                if (IsEnabledPrinterFontSmoothing == false) { return false; }
                return ((LayoutFileItemField)this.mLayoutFileItem).PrinterFontSmoothing;
            }
            set
            {
                bool flag = PrinterFontSmoothing;
                if (flag != value)
                {
                    LayoutUndoTransaction hTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(hTransaction, mLayoutFileItem, "PrinterFontSmoothing", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(hTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// Smoothing is available only for an enabled printer font whose number resolves, and only
        /// at a height and width the font accepts for smoothing; Windows fonts never enable it.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledPrinterFontSmoothing
        {
            get
            {
                if (FontType == FontTypes.PrinterFont && IsEnabledPrinterFont)
                {
                    var font = PrinterInfo?.GetFont(PrinterFontNo);

                    if (font == null) { return false; }
                    return font.IsAvailableSmoothingFontSize(PrinterFontHeight, PrinterFontWidth);
                }
                return false;
            }
        }
        [Browsable(false)]
        public virtual bool PrinterFontProportional
        {
            // When proportional spacing is not selectable, the getter returns IsScalableFont
            // rather than false: a scalable printer font always reads as proportional, and other
            // disabled cases read false.
            get
            {
                if (IsEnabledPrinterFontProportional == false) { return IsScalableFont; }
                return ((LayoutFileItemField)this.mLayoutFileItem).PrinterFontProportional;
            }
            set
            {
                // The comparison uses the gated getter. For a scalable font, assigning true is a
                // no-op, while assigning false writes false to the stored field even though the
                // getter keeps returning true.
                bool flag = PrinterFontProportional;
                if (flag != value)
                {
                    LayoutUndoTransaction hTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(hTransaction, mLayoutFileItem, "PrinterFontProportional", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(hTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// Scalable families are excluded, matching the getter that already reports them as
        /// proportional. Other resolvable printer fonts follow their family's
        /// IsAvailableProportional, and an unresolvable number gives false.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledPrinterFontProportional
        {
            get
            {
                if (FontType == FontTypes.PrinterFont && IsEnabledPrinterFont)
                {
                    PrinterFontInfo font = PrinterInfo?.GetFont(PrinterFontNo);

                    if (font == null) { return false; }
                    if (font.FontFamily?.Type == PrinterFontType.Scalable) { return false; }
                    return font.FontFamily.IsAvailableProportional;
                }
                return false;
            }
        }

        /// <summary>
        /// True only for an enabled printer font whose number resolves in PrinterInfo and whose
        /// family type is Scalable. A missing PrinterInfo or an unknown font number gives false
        /// instead of throwing.
        /// </summary>
        [Browsable(false)]
        public bool IsScalableFont
        {
            get
            {
                bool retValue = false;

                if (FontType == FontTypes.PrinterFont && IsEnabledPrinterFont)
                {
                    PrinterInfo info = PrinterInfo;
                    if (info != null)
                    {
                        PrinterFontInfo font = info.GetFont(PrinterFontNo);
                        if (font != null)
                        {
                            PrinterFontFamilyInfo family = font.FontFamily;
                            if (family.Type == PrinterFontType.Scalable)
                            {
                                retValue = true;
                            }
                        }
                    }
                }

                return retValue;
            }
        }

        /// <summary>
        /// Same lookup chain as IsScalableFont, but matching the Outline and Outline_Kanji family
        /// types.
        /// </summary>
        [Browsable(false)]
        public bool IsOutlineFont
        {
            get
            {
                bool retValue = false;

                if (FontType == FontTypes.PrinterFont && IsEnabledPrinterFont)
                {

                    PrinterInfo info = PrinterInfo;
                    if (info != null)
                    {
                        PrinterFontInfo font = info.GetFont(PrinterFontNo);
                        if (font != null)
                        {
                            PrinterFontFamilyInfo family = font.FontFamily;
                            if (family.Type == PrinterFontType.Outline || family.Type == PrinterFontType.Outline_Kanji)
                            {
                                retValue = true;
                            }
                        }
                    }
                }

                return retValue;
            }
        }

        /// <summary>
        /// Same lookup chain again, delegating the decision to the family's own IsRasterFont flag
        /// rather than to its type.
        /// </summary>
        [Browsable(false)]
        public bool IsRasterFont
        {
            get
            {
                var retValue = false;

                if (this.FontType == FontTypes.PrinterFont && IsEnabledPrinterFont)
                {
                    var info = PrinterInfo;

                    if (info != null)
                    {
                        var font = info.GetFont(PrinterFontNo);

                        if (font != null)
                        {
                            var family = font.FontFamily;
                            retValue = family.IsRasterFont;
                        }
                    }
                }

                return retValue;
            }
        }

        /// <summary>
        /// Stored outline shape, read without gating. Italic reads it through the current
        /// PrinterFont, and a change here is written and the size recomputed.
        /// </summary>
        [Browsable(false)]
        [LocalizedCategory("DisplayCategoryPrinterFont"), LocalizedDisplayName("DisplayNamePrinterFontOutlineType"), LocalizedDescription("DisplayDescriptionPrinterFontOutlineType"), DefaultValue(FontOutlineShapeTypes.Standard), PropertyOrder(48)]
        [ExternalParameterCondition(EditMode.Design)]
        public virtual FontOutlineShapeTypes PrinterFontOutlineShape
        {
            get
            {
                LayoutFileItemField item = (LayoutFileItemField)this.mLayoutFileItem;
                return item.PrinterFontOutlineShape;
            }
            set
            {
                LayoutFileItemField item = (LayoutFileItemField)this.mLayoutFileItem;

                FontOutlineShapeTypes hColor = item.PrinterFontOutlineShape;
                if (hColor != value)
                {
                    LayoutUndoTransaction hTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(hTransaction, mLayoutFileItem, "PrinterFontOutlineShape", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(hTransaction);
                    }
                }
            }
        }

        [Browsable(false)]
        public virtual IList<PrinterFontType> AvailablePrinterFontTypes
        {
            // Starts from all five printer font types and removes those that the current settings
            // or the device rule out. List.Remove on an absent item just returns false, so the
            // overlapping removals below are harmless. Example: vertical writing on and no
            // scalable font advertised gives the list [Kanji].
            get
            {
                List<PrinterFontType> list = new List<PrinterFontType>();
                list.Add(PrinterFontType.ANK);
                list.Add(PrinterFontType.Kanji);
                list.Add(PrinterFontType.Outline);
                list.Add(PrinterFontType.Outline_Kanji);
                list.Add(PrinterFontType.Scalable);

                if (IsIncludeExChar)
                {
                    // ＪＩＳ外字印字 チェック On
                    // → プリンタフォント中「漢字」のみ設定可能。
                    // （それ以外は選択できないように制御。）
                    list.Remove(PrinterFontType.ANK);
                    list.Remove(PrinterFontType.Outline);
                    list.Remove(PrinterFontType.Outline_Kanji);
                    list.Remove(PrinterFontType.Scalable);
                }

                if (FontVertical)
                {
                    // 縦書き印字　チェック On
                    // → プリンタフォント中「漢字」のみ設定可能。
                    // （それ以外は選択できないように制御。）
                    list.Remove(PrinterFontType.ANK);
                    list.Remove(PrinterFontType.Outline);
                    list.Remove(PrinterFontType.Outline_Kanji);
                    list.Remove(PrinterFontType.Scalable);
                }

                // 指定されたプリンターからは、スケーラブルフォントがNegotiationで挙げられてきていないということ。>プリンター情報XML
                if (InputDeviceInfo.ExtendedCommandInfo.IsAvailableScalableFont == false)
                {
                    list.Remove(PrinterFontType.Scalable);
                }

                // 指定されたプリンターからは、アウトラインフォントがNegotiationで挙げられてきていないということ。>プリンター情報XML
                if (InputDeviceInfo.ExtendedCommandInfo.IsAvailableOutLineFont == false && PrinterInfo.EnabledIsSettingsLorveVelCompatiblePrinter == false)
                {
                    list.Remove(PrinterFontType.Outline);
                    list.Remove(PrinterFontType.Outline_Kanji);
                }

                return list;
            }
        }

        /// <summary>
        /// 太字
        /// </summary>
        [Browsable(false)]
        [LocalizedCategory("DisplayCategoryWindowsFont"), LocalizedDisplayName("DisplayNameFontBold"), LocalizedDescription("DisplayDescriptionFontBold"), DefaultValue(false), PropertyOrder(49)]
        public bool Bold
        {
            // Windows fonts map to FontBold and printer fonts to PrinterFontBold. Any other
            // FontType reads false and ignores writes.
            get
            {
                switch (FontType)
                {
                    case FontTypes.WindowsFont:
                        return FontBold;
                    case FontTypes.PrinterFont:
                        return PrinterFontBold;
                    default:
                        return false;
                }
            }
            set
            {
                switch (FontType)
                {
                    case FontTypes.WindowsFont:
                        FontBold = value;
                        break;
                    case FontTypes.PrinterFont:
                        PrinterFontBold = value;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Availability counterpart of Bold, dispatched the same way by FontType.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledBold
        {
            get
            {
                switch (FontType)
                {
                    case FontTypes.WindowsFont:
                        return IsEnabledFontBold;
                    case FontTypes.PrinterFont:
                        return IsEnabledPrinterFontBold;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// 斜体
        /// </summary>
        [Browsable(false)]
        [LocalizedCategory("DisplayCategoryWindowsFont"), LocalizedDisplayName("DisplayNameFontItalic"), LocalizedDescription("DisplayDescriptionFontItalic"), DefaultValue(false), PropertyOrder(50)]
        public bool Italic
        {
            // For printer fonts, italic comes from the current PrinterFont outline shape rather
            // than a stored flag. Outline families count both Italic and Reverse_Shade_Italic,
            // scalable families count only Italic, and other families or an unresolvable font
            // number read false.
            get
            {
                switch (FontType)
                {
                    case FontTypes.WindowsFont:
                        return FontItalic;
                    case FontTypes.PrinterFont:
                        var selectedFont = PrinterInfo?.GetFont(PrinterFontNo);
                        if (selectedFont == null) { return false; }
                        switch (selectedFont.FontFamily.Type)
                        {
                            case PrinterFontType.Outline:
                            case PrinterFontType.Outline_Kanji:
                                switch (this.PrinterFont.OutlineShape)
                                {
                                    case FontOutlineShapeTypes.Italic:
                                    case FontOutlineShapeTypes.Reverse_Shade_Italic:
                                        return true;

                                    default:
                                        return false;
                                }

                            case PrinterFontType.Scalable:
                                if (this.PrinterFont.OutlineShape == FontOutlineShapeTypes.Italic) { return true; }
                                return false;

                            default:
                                return false;
                        }

                    default:
                        return false;
                }
            }
            // Toggling italic on a printer font moves between paired outline shapes: Standard and
            // Italic, or Reverse_Shade and Reverse_Shade_Italic. Other shapes are left unchanged,
            // and the modified shape is assigned back through PrinterFont in one step.
            set
            {
                switch (FontType)
                {
                    case FontTypes.WindowsFont:
                        FontItalic = value;
                        break;
                    case FontTypes.PrinterFont:
                        var curFont = this.PrinterFont;

                        switch (curFont.OutlineShape)
                        {
                            case FontOutlineShapeTypes.Standard:
                                // Only the Standard/Italic pair also sets FontItalic, which runs
                                // its own compare-and-write of the stored italic flag. Example:
                                // Standard with true becomes Italic and stores FontItalic true;
                                // Reverse_Shade with true becomes Reverse_Shade_Italic and leaves
                                // FontItalic alone.
                                if (value)
                                {
                                    curFont.OutlineShape = FontOutlineShapeTypes.Italic;
                                    FontItalic = true;
                                }

                                break;

                            case FontOutlineShapeTypes.Italic:
                                if (!value)
                                {
                                    curFont.OutlineShape = FontOutlineShapeTypes.Standard;
                                    FontItalic = false;
                                }

                                break;

                            case FontOutlineShapeTypes.Reverse_Shade:
                                if (value) { curFont.OutlineShape = FontOutlineShapeTypes.Reverse_Shade_Italic; }
                                break;

                            case FontOutlineShapeTypes.Reverse_Shade_Italic:
                                if (!value) { curFont.OutlineShape = FontOutlineShapeTypes.Reverse_Shade; }
                                break;
                        }

                        this.PrinterFont = curFont;

                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// For printer fonts, italic can be toggled for outline and scalable families whatever the
        /// current shape is. Windows fonts defer to IsEnabledFontItalic, and other cases give
        /// false.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledItalic
        {
            get
            {
                switch (FontType)
                {
                    case FontTypes.WindowsFont:
                        return IsEnabledFontItalic;
                    case FontTypes.PrinterFont:
                        var selectedFont = PrinterInfo?.GetFont(PrinterFontNo);
                        if (selectedFont == null) { return false; }
                        switch (selectedFont.FontFamily.Type)
                        {
                            case PrinterFontType.Outline:
                            case PrinterFontType.Outline_Kanji:
                            case PrinterFontType.Scalable:
                                return true;

                            default:
                                return false;
                        }
                    default:
                        return false;
                }
            }
        }
        /// <summary>
        /// 下線(フォントに下線が付与されているか)
        /// </summary>
        [Browsable(false)]
        [LocalizedCategory("DisplayCategoryWindowsFont"), LocalizedDisplayName("DisplayNameFontUnderline"), LocalizedDescription("DisplayDescriptionFontUnderline"), DefaultValue(false), PropertyOrder(51)]
        public bool Underline
        {
            // Underline exists only for Windows fonts. For printer fonts the getter returns false
            // and the setter ignores the value.
            get
            {
                switch (FontType)
                {
                    case FontTypes.WindowsFont:
                        return FontUnderline;
                    case FontTypes.PrinterFont:
                        return false;
                    default:
                        return false;
                }
            }
            set
            {
                switch (FontType)
                {
                    case FontTypes.WindowsFont:
                        FontUnderline = value;
                        break;
                    case FontTypes.PrinterFont:
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
    }
}
