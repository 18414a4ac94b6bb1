/*
 * Builds the text of one field command: it looks up the command format row that matches a
 * FieldType in the command table, gives each named parameter of that format a value, and then asks
 * the format to render itself. The first FormatCommand works from a layout item. Before it walks
 * the parameters in the format's own order, it resolves the item's edit result (barcodes get a
 * barcode or OCR edit), its sequence info, the printer-font displacement and an auto line feed
 * flag. The second FormatCommand serves a child of a fixed-string element. It takes the child's
 * name and length from the caller and fills only the field-number, print-item, length, filling,
 * quantity and sequence parameters. Both overloads share GetCommandFormat, the field number list
 * and the binary command table. Any string added to the table is stored in its parameter as the
 * value the table returns. A missing format, a field number of zero or less, or a parameter name
 * the overload does not handle raises CommandFormatException.
 */
using System;
using System.Data;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Elements;
using DalleTro.CommandBuilder;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// フィールドコマンド情報クラス
    /// </summary>
    public class InputDeviceCommandField : PrinterCommand
    {
        /// <summary>
        /// フィールドコマンドタイプ
        /// </summary>
        public enum FieldType
        {
            /// <summary>
            /// GetCommandFormat turns each member name into text and matches it against the
            /// FieldType column of the command table, so renaming a member changes which row it
            /// finds, and a member with no row makes both FormatCommand overloads throw.
            /// </summary>
            Text,
            TextWithPrintItem,
            WrapText,
            WrapTextWithPrintItem,
            SequenceText,
            SequenceTextWithPrintItem,
            SequenceWrapText,
            SequenceWrapTextWithPrintItem,
            FontDrawing,
            FontDrawingWithPrintItem,
            SequenceFontDrawing,
            SequenceFontDrawingWithPrintItem,
            Graphic,
            GraphicWithPrintItem,
            Binary,
            BinaryWithPrintItem,
            SequenceBinary,
            SequenceBinaryWithPrintItem,
            Length,
            LengthWithPrintItem,
        }
        /// <summary>
        /// These are the parameter names a command format may contain; the switch statements below
        /// choose each parameter's value by these names, and a name outside an overload's cases
        /// raises CommandFormatException.
        /// </summary>
        private const string FieldNo = "FieldNo";
        private const string PrintItemName = "PrintItemName";
        private const string PrintItemType = "PrintItemType";
        private const string FieldLength = "FieldLength";
        private const string Filling = "Filling";
        private const string QuantityFlag = "QuantityFlag";
        private const string Encoding = "Encoding";
        private const string SequenceFieldNo = "SequenceFieldNo";
        private const string SequenceStartPosition = "SequenceStartPosition";
        private const string SequenceLength = "SequenceLength";
        private const string FieldHeight = "FieldHeight";
        private const string FieldWidth = "FieldWidth";
        private const string CharacterPitch = "CharacterPitch";
        private const string LineFeedPitch = "LineFeedPitch";
        private const string LineFeedString = "LineFeedString";
        private const string IsProportionalFont = "IsProportionalFont";
        private const string CharsPerLine = "CharsPerLine";
        private const string Magnification = "Magnification";
        private const string CharacterHeight = "CharacterHeight";
        private const string CharacterWidth = "CharacterWidth";
        private const string HorizontalDisplacement = "HorizontalDisplacement";
        private const string VerticalDisplacement = "VerticalDisplacement";
        private const string Vertical = "Vertical";
        private const string FontNo = "FontNo";
        private const string FontHeight = "FontHeight";
        private const string FontWidthScaleFactor = "FontWidthScaleFactor";
        private const string Bold = "Bold";
        private const string Italic = "Italic";
        private const string Underline = "Underline";
        private const string Strikethrough = "Strikethrough";
        private const string CharacterWrap = "CharacterWrap";
        private const string MaxByteCountPerLine = "MaxByteCountPerLine";
        private const string LineFeedableCharacters = "LineFeedableCharacters";
        private const string HorizontalAlignment = "HorizontalAlignment";
        private const string VerticalAlignment = "VerticalAlignment";
        private const string IsPreviewSendable = "IsPreviewSendable";

        /// <summary>
        /// コンストラクタ（フィールドコマンドクラス）
        /// </summary>
        /// <param name="dataCommand">機器データ（CommandField）</param>
        public InputDeviceCommandField(DataTable dataCommand) : base(dataCommand)
        {
        }

        /// <summary>
        /// フィールドコマンド作成
        /// </summary>
        /// <param name="layoutItem">レイアウト要素</param>
        /// <param name="type">フィールドコマンドタイプ</param>
        /// <param name="special">特別フィールド指示</param>
        /// <param name="fieldList">機器データ－フィールド番号リストの入力機器リスト項目</param>
        /// <param name="binaryCommandTable">機器データ－バイナリコマンドテーブルの入力機器リスト項目</param>
        /// <param name="embeddedFonts">機器データ－複数フォント名リストの入力機器リスト項目</param>
        /// <returns>フィールドコマンド生成</returns>
        /// <exception cref="CommandFormatException">印字項目が有効な場合に発生<para></para>スキップ扱いにするかは呼び出し側で判断する必要がある</exception>
        public string FormatCommand(LayoutItem layoutItem, FieldType type, bool special, ExtendedFieldList fieldList, BinaryCommandTable binaryCommandTable, EmbeddedFontCollection embeddedFonts)
        {
            // Both branches of the format check either throw or overwrite this, so the method
            // returns only rendered command text.
            string fieldText = "";
            bool printable = false;
            EditField editField = null;
            // itemField is null for layout items that are not fields; most parameters below then
            // fall back to zero, false, 1 or the item's own size.
            LayoutItemField itemField = layoutItem as LayoutItemField;
            if (itemField != null)
            {
                editField = itemField.GetEditField(LayoutItem.EditMode.Command);
                // The edit is made in Command mode, and an error result is thrown as
                // InvalidOperationException rather than CommandFormatException, so a caller that
                // catches only the latter will not handle it.
                if (editField.Result == EditField.EditResultType.Error)
                {
                    if (editField.Result == EditField.EditResultType.Error)
                    {
                        throw new System.InvalidOperationException(editField.ErrorMessage);
                    }
                }
                // For barcodes the general edit result is replaced: special selects the OCR edit,
                // otherwise the barcode edit is used, and later length and sequence values come
                // from that replacement.
                LayoutItemBarcode itemBarcode = layoutItem as LayoutItemBarcode;
                if (itemBarcode != null)
                {
                    if (special == true)
                    {
                        editField = itemBarcode.GetEditBarcodeOCR(LayoutItem.EditMode.Command) ;
                    }
                    else
                    {
                        editField = itemBarcode.GetEditBarcode(LayoutItem.EditMode.Command);
                    }
                }
            }
            // With no edit result there is no sequence info, and the three sequence parameters
            // then default to 1.
            EditSequenceInfo editSeq = null;
            if (editField == null)
            {
                editSeq = null;
            }
            else
            {
                editSeq = editField.SequenceInfo;
            }
            // layoutItem is dereferenced here, so it must not be null on entry even though a later
            // parameter case tests it.
            PrinterInfo printerInfo = layoutItem.PrinterInfo;
            InputDeviceInfo deviceInfo = layoutItem.InputDeviceInfo;
            // The format is looked up before any parameter is touched; null means the command
            // table has no row for this type.
            PrinterCommandFormat commandFormat = this.GetCommandFormat(type);
            if (commandFormat == null)
            {
                // With no format row, the failure is reported against the layout item, and no
                // parameter values are set.
                int errorNumber = 42102;
                BuildStatus status = new BuildStatus(errorNumber, layoutItem, ErrorMessage.CommandBuildErrorExCommand);
                throw new CommandFormatException(status);
            }
            else
            {
                //文字列の自動改行ありの設定のときには文字列の右寄せしかできないことを考慮に入れる
                LayoutItemField fontItem = null;
                // fontItem is the referenced field whose name supplies the field number. It stays
                // null for non-field items, and also for price items when the device says a price
                // format is available for reference; those items then look up their own name.
                if (itemField == null)
                {
                    fontItem = null;
                }
                else
                {
                    if (itemField is LayoutItemPrice)
                    {
                        if (deviceInfo.PriceItemInfo.IsAvailableSettingsPriceFormatForReference == true)
                        {
                            fontItem = null;
                        }
                        else
                        {
                            fontItem = itemField.ReferenceField;
                        }
                    }
                    else
                    {
                        fontItem = itemField.ReferenceField;
                    }
                }
                // The displacement and the auto line feed flag are worked out once, before the
                // loop, because several parameter cases read them (Filling, HorizontalDisplacement
                // and VerticalDisplacement).
                Point fontDisplacement;
                Boolean autoLineFeed;
                if (itemField == null)
                {
                    fontDisplacement = new Point();
                    autoLineFeed = false;
                }
                else
                {
                    // A displacement is taken only when bold mode is available with the selected
                    // printer font; otherwise it stays (0,0).
                    if (itemField.IsAvailableBoldModeWithSelectedPrinterFont == true)
                    {
                        fontDisplacement = itemField.GetPrinterFontDisplacement();
                        if (itemField.FontVertical == true)
                        {
                            // Vertical text rotates the offset so (x,y) becomes (-y,x), for
                            // example (3,5) becomes (-5,3). Point is a struct, so tmpDisp is a
                            // copy, and it keeps the original X for Y after X has been
                            // overwritten.
                            Point tmpDisp = fontDisplacement;
                            fontDisplacement.X = -(tmpDisp.Y);
                            fontDisplacement.Y = (tmpDisp.X);
                        }
                    }
                    else
                    {
                        fontDisplacement = new Point();
                    }
                    // autoLineFeed depends on the font type: printer fonts begin from whether an
                    // area is defined for the command, Windows fonts are always true, and any
                    // other type is false.
                    switch (itemField.FontType)
                    {
                        case FontTypes.PrinterFont:
                            {
                                autoLineFeed = itemField.IsAreaDefinedForCommand;
                                if (itemField is LayoutItemText)
                                {
                                    // Text items keep the area-based value only with line feed
                                    // type Pz. If that fails, the flag is set again when
                                    // compatibility editing is enabled but switched off and the
                                    // alignment is not Left.
                                    autoLineFeed = autoLineFeed && ((LayoutItemText)itemField).LineFeedType == LineFeedTypes.Pz;
                                    if (autoLineFeed == false)
                                    {
                                        autoLineFeed = (itemField.IsEnabledTextEditingForLorveVelCompatibility == true)
                                                               && (itemField.TextEditingForLorveVelCompatibility == false)
                                                               && (itemField.HorizontalAlignment != HorizontalAlignmentTypes.Left);
                                    }
                                }
                                else
                                {
                                    // For non-text fields without compatibility editing, the early
                                    // break keeps the area-defined value unchanged.
                                    if (itemField.IsEnabledTextEditingForLorveVelCompatibility == false)
                                    {
                                        break;
                                    }
                                    // Otherwise the area-defined value is kept only when
                                    // compatibility editing is switched off and the alignment is
                                    // not Left.
                                    autoLineFeed = autoLineFeed && (itemField.TextEditingForLorveVelCompatibility == false)
                                                          && (itemField.HorizontalAlignment != HorizontalAlignmentTypes.Left);
                                }
                                break;
                            }
                        case FontTypes.WindowsFont:
                            {
                                autoLineFeed = true;
                                break;
                            }
                        default:
                            {
                                autoLineFeed = false;
                                break;
                            }
                    }
                }
                // Each parameter of the format gets its value in the format's own order; the
                // format reads these values later in FormatCommand, so every case must assign
                // something or throw.
                foreach (PrinterCommandParameter item in commandFormat.Parameters)
                {
                    switch (item.Name)
                    {
                        case FieldNo:
                            {
                                bool tableConversion;
                                if (itemField == null)
                                {
                                    tableConversion = false;
                                }
                                else
                                {
                                    tableConversion = itemField.TableConversion;
                                }
                                // By default the field number comes from the item's own name;
                                // table conversion also forces the own name even when a referenced
                                // field exists.
                                if (fontItem == null || tableConversion == true)
                                {
                                    item.Value = fieldList.SearchFieldNo(layoutItem.Name, FieldNode.Owner);
                                }
                                else
                                {
                                    LayoutItem fieldItem;
                                    // Reaching this branch means itemField is not null, so for a
                                    // print quantity with reference data the item itself is used
                                    // rather than the referenced field.
                                    if ((layoutItem is LayoutItemPrintQuantity) && ((LayoutItemPrintQuantity)(layoutItem)).DataType == DataTypes.Reference)
                                    {
                                        fieldItem = itemField;
                                    }
                                    else
                                    {
                                        fieldItem = fontItem;
                                    }
                                    item.Value = fieldList.SearchFieldNo(fieldItem.Name, FieldNode.Owner);
                                }
                                // SearchFieldNo gives zero or a negative number when the name is
                                // not in the list, and that stops the build with
                                // CommandFormatException.
                                if ((int)item.Value <= 0)
                                {
                                    int errorNumber = 42131;
                                    BuildStatus status = new BuildStatus(errorNumber, layoutItem, ErrorMessage.CommandBuildErrorExCommand);
                                    throw new CommandFormatException(status);
                                }
                                break;
                            }
                        case PrintItemName:
                            {
                                String printItemName = PrinterCommand.GetPrintItemName(layoutItem);
                                // The print item name is added to the binary command table, and
                                // the parameter holds what AddString returns rather than the name
                                // itself.
                                item.Value = binaryCommandTable.AddString(printItemName);
                                break;
                            }
                        case PrintItemType:
                            {
                                item.Value = PrinterCommand.GetPrintItemType(layoutItem);
                                break;
                            }
                        case FieldLength:
                            {
                                // A missing edit result gives length 0, and print quantities
                                // always report 6 whatever their edit text.
                                if (editField == null)
                                {
                                    item.Value = 0;
                                    break;
                                }
                                if (layoutItem is LayoutItemPrintQuantity)
                                {
                                    item.Value = 6;
                                    break;
                                }
                                string text;
                                // Text items in special mode keep their full edit text; every
                                // other item is first trimmed against the device's maximum field
                                // length.
                                if ((layoutItem is LayoutItemText) && special == true)
                                {
                                    text = editField.Text;
                                }
                                else
                                {
                                    text = printerInfo.TrimByte(editField.Text, deviceInfo.FormatInfo.FieldLengthMax, true);
                                }
                                // The length is a byte count in the printer's encoding, so a
                                // character that encodes to two bytes adds 2, not 1.
                                item.Value = printerInfo.Encoding.GetByteCount(text);
                                break;
                            }
                        case Filling:
                            {
                                FillingTypes filling;
                                // 1D barcodes are padded only in special (OCR) mode, using the OCR
                                // filling; 2D symbols always use their own filling.
                                if (layoutItem is LayoutItemBarcode)
                                {
                                    LayoutItemBarcode itemBarcode = (LayoutItemBarcode)itemField;
                                    Boolean isSymbol2D = LayoutItemBarcode.Is2DimensionSymbol(itemBarcode.BarcodeType);
                                    if (isSymbol2D == false)
                                    {
                                        if (special == true)
                                        {
                                            filling = itemBarcode.OCRFilling;
                                        }
                                        else
                                        {
                                            filling = FillingTypes.NotFill;
                                        }
                                    }
                                    else
                                    {
                                        filling = itemBarcode.Filling;
                                    }
                                }
                                else
                                {
                                    // Date-time items are never padded, and print quantities in
                                    // special mode are always zero-filled to the right, which goes
                                    // with QuantityFlag being set below.
                                    if (layoutItem is LayoutItemDateTime)
                                    {
                                        filling = FillingTypes.NotFill;
                                    }
                                    else
                                    {
                                        if (layoutItem is LayoutItemPrintQuantity)
                                        {
                                            if (special == true)
                                            {
                                                filling = FillingTypes.AlignRightWithZero;
                                            }
                                            else
                                            {
                                                filling = ((LayoutItemPrintQuantity)layoutItem).Filling;
                                            }
                                        }
                                        else
                                        {
                                            if (layoutItem is LayoutItemField)
                                            {
                                                filling = itemField.Filling;
                                                // When lines wrap automatically, space padding on
                                                // the same side as the alignment is dropped: a
                                                // left-aligned field with AlignLeftWithSpace becomes
                                                // NotFill, while a left-aligned field with
                                                // AlignRightWithSpace keeps its filling.
                                                if (autoLineFeed == true)
                                                {
                                                    HorizontalAlignmentTypes alignment = itemField.HorizontalAlignment;
                                                    if ((alignment == HorizontalAlignmentTypes.Left) && (filling == FillingTypes.AlignLeftWithSpace))
                                                    {
                                                        filling = FillingTypes.NotFill;
                                                    }
                                                    if ((alignment == HorizontalAlignmentTypes.Right) && (filling == FillingTypes.AlignRightWithSpace))
                                                    {
                                                        filling = FillingTypes.NotFill;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                filling = FillingTypes.NotFill;
                                            }
                                        }
                                    }
                                }
                                // The numeric value of the enum is sent, so the order of
                                // FillingTypes members changes the command output.
                                item.Value = (int)filling;
                                break;
                            }
                        case QuantityFlag:
                            {
                                // The flag is 1 only for a print quantity in special mode and 0
                                // for everything else, including print quantities outside special
                                // mode.
                                if (layoutItem is LayoutItemPrintQuantity && special == true)
                                {
                                    item.Value = 1;
                                }
                                else
                                {
                                    item.Value = 0;
                                }
                                break;
                            }
                        case Encoding:
                            {
                                // Non-barcode fields send their font code page name, and
                                // non-fields send an empty string. A barcode outside special mode
                                // gets no assignment, so this parameter keeps whatever value it
                                // already held.
                                if (layoutItem is LayoutItemField)
                                {
                                    if (layoutItem is LayoutItemBarcode)
                                    {
                                        if (special == true)
                                        {
                                            item.Value = itemField.FontCodePageName;
                                        }
                                    }
                                    else
                                    {
                                        item.Value = itemField.FontCodePageName;
                                    }
                                }
                                else
                                {
                                    item.Value = "";
                                }
                                break;
                            }
                        case SequenceFieldNo:
                            {
                                // The sequence source is found by the sequence item's name in the
                                // field list, and it must exist (a number above zero) just like
                                // the main field number.
                                if (editSeq == null)
                                {
                                    item.Value = 1;
                                    break;
                                }
                                int fieldIndex = fieldList.SearchFieldNo(editSeq.SequenceItem.Name, FieldNode.Owner);
                                if (fieldIndex <= 0)
                                {
                                    int errorNumber = 42131;
                                    BuildStatus status = new BuildStatus(errorNumber, layoutItem, ErrorMessage.CommandBuildErrorExCommand);
                                    throw new CommandFormatException(status);
                                }
                                item.Value = fieldIndex;
                                break;
                            }
                        case SequenceStartPosition:
                            {
                                // Start position and length come straight from the sequence info;
                                // both are 1 when the edit result has no sequence.
                                if (editSeq == null)
                                {
                                    item.Value = 1;
                                    break;
                                }
                                item.Value = editSeq.StartPosition;
                                break;
                            }
                        case SequenceLength:
                            {
                                if (editSeq == null)
                                {
                                    item.Value = 1;
                                    break;
                                }
                                item.Value = editSeq.Length;
                                break;
                            }
                        case FieldHeight:
                            {
                                // Non-field items send their own height in dots. A free-size field
                                // sends its height, and a fixed-size field sends 0.
                                if (itemField == null)
                                {
                                    item.Value = layoutItem.HeightDot;
                                    break;
                                }
                                if (itemField.FreeSize == true)
                                {
                                    item.Value = itemField.HeightDot;
                                }
                                else
                                {
                                    item.Value = 0;
                                }
                                break;
                            }
                        case FieldWidth:
                            {
                                // Width follows the same rule as height: the item's width for
                                // non-fields, the field width when free size is set, and 0
                                // otherwise.
                                if (itemField == null)
                                {
                                    item.Value = layoutItem.WidthDot;
                                    break;
                                }
                                if (itemField.FreeSize == true)
                                {
                                    item.Value = itemField.WidthDot;
                                }
                                else
                                {
                                    item.Value = 0;
                                }
                                break;
                            }
                        case Vertical:
                            {
                                if (itemField == null)
                                {
                                    item.Value = 0;
                                    break;
                                }
                                // Vertical text is sent as 1 and horizontal text as 0; non-fields
                                // count as horizontal.
                                if (itemField.FontVertical == true)
                                {
                                    item.Value = 1;
                                }
                                else
                                {
                                    item.Value = 0;
                                }
                                break;
                            }
                        case CharacterPitch:
                            {
                                if (itemField == null)
                                {
                                    item.Value = 0;
                                    break;
                                }
                                // This is the field's character pitch in dots including the
                                // printer-font expansion, or 0 for non-fields.
                                item.Value = itemField.CharPitchDotPrinterFontExpansion;
                                break;
                            }
                        case LineFeedPitch:
                            {
                                // Only text items have a line feed pitch; every other item sends
                                // 0.
                                if (layoutItem is LayoutItemText)
                                {
                                    item.Value = ((LayoutItemText)(layoutItem)).LineFeedPitchDotCommand;
                                }
                                else
                                {
                                    item.Value = 0;
                                }
                                break;
                            }
                        case LineFeedString:
                            {
                                if (layoutItem is LayoutItemText)
                                {
                                    // The line feed string is added to the binary command table
                                    // and the returned value is sent; non-text items send an empty
                                    // string without adding anything.
                                    item.Value = binaryCommandTable.AddString(((LayoutItemText)(layoutItem)).LineFeedString);
                                }
                                else
                                {
                                    item.Value = string.Empty;
                                }
                                break;
                            }
                        case IsProportionalFont:
                            {
                                // The proportional flag is sent as 1 or 0, and non-fields count as
                                // not proportional.
                                Boolean proportional;
                                if (itemField == null)
                                {
                                    proportional = false;
                                }
                                else
                                {
                                    proportional = itemField.Proportional;
                                }
                                if (proportional == true)
                                {
                                    item.Value = 1;
                                }
                                else
                                {
                                    item.Value = 0;
                                }
                                break;
                            }
                        case CharsPerLine:
                            {
                                if (layoutItem is LayoutItemText)
                                {
                                    // Text items send their characters-per-line setting here; the
                                    // same value is also sent as MaxByteCountPerLine below.
                                    item.Value = ((LayoutItemText)(layoutItem)).CharsPerLine;
                                }
                                else
                                {
                                    item.Value = false;
                                }
                                break;
                            }
                        case Magnification:
                            {
                                if (layoutItem is LayoutItemText)
                                {
                                    // For vertical text the printer-font width multiplier is sent
                                    // in place of the height multiplier, because the glyph axes
                                    // are swapped.
                                    if (((LayoutItemText)(layoutItem)).FontVertical == true)
                                    {
                                        item.Value = ((LayoutItemText)(layoutItem)).PrinterFontWidth;
                                    }
                                    else
                                    {
                                        item.Value = ((LayoutItemText)(layoutItem)).PrinterFontHeight;
                                    }
                                }
                                else
                                {
                                    item.Value = false;
                                }
                                break;
                            }
                        case CharacterHeight:
                            {
                                if (itemField == null)
                                {
                                    item.Value = 0;
                                    break;
                                }
                                // The font is looked up by the field's printer font number.
                                // Windows fonts, or a number the printer does not know, give
                                // height 0.
                                PrinterFontInfo fontInfo = printerInfo.GetFont(itemField.PrinterFontNo);
                                if (itemField.FontType == FontTypes.PrinterFont && fontInfo != null)
                                {
                                    switch (fontInfo.FontFamily.Type)
                                    {
                                        case PrinterFontType.Outline:
                                        case PrinterFontType.Outline_Kanji:
                                        case PrinterFontType.Scalable:
                                            {
                                                // Outline and scalable fonts have no fixed cell, so
                                                // their height comes from the field's outline height
                                                // in dots.
                                                item.Value = itemField.PrinterFontOutlineHeightDot;
                                                break;
                                            }
                                        default:
                                            {
                                                // Bitmap fonts multiply the cell height by the
                                                // height multiplier; for example a 24-dot cell at ×2
                                                // gives 48.
                                                item.Value = fontInfo.Height * itemField.PrinterFontHeight;
                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    item.Value = 0;
                                }
                                break;
                            }
                        case CharacterWidth:
                            {
                                if (itemField == null)
                                {
                                    item.Value = 0;
                                    break;
                                }
                                PrinterFontInfo fontInfo = printerInfo.GetFont(itemField.PrinterFontNo);
                                if (itemField.FontType == FontTypes.PrinterFont && fontInfo != null)
                                {
                                    switch (fontInfo.FontFamily.Type)
                                    {
                                        // ANK shares its branch with default, so any font type
                                        // without its own case uses cell width × width multiplier,
                                        // for example 12 × 2 = 24.
                                        case PrinterFontType.ANK:
                                        default:
                                            {
                                                item.Value = fontInfo.Width * itemField.PrinterFontWidth;
                                                break;
                                            }
                                        case PrinterFontType.Outline:
                                        case PrinterFontType.Outline_Kanji:
                                            {
                                                var basicInfo = printerInfo.BasicInfo;
                                                // A width of 0 points means no separate width is
                                                // set, so the height in points is used instead.
                                                // Either size goes through point-to-dot and then
                                                // dot-to-outline-dot conversion.
                                                if (itemField.FontWidthPt == 0)
                                                {
                                                    item.Value = LayoutItemField.DotToOutlineDot(basicInfo.PtToDot((float)itemField.FontHeightPt));
                                                }
                                                else
                                                {
                                                    item.Value = LayoutItemField.DotToOutlineDot(basicInfo.PtToDot((float)itemField.FontWidthPt));
                                                }
                                                break;
                                            }
                                        case PrinterFontType.Scalable:
                                            {
                                                // Scalable fonts send half the outline width in
                                                // dots.
                                                item.Value = itemField.PrinterFontOutlineWidthDot / 2;
                                                break;
                                            }
                                        case PrinterFontType.Kanji:
                                            {
                                                // Kanji fonts send half of cell width × multiplier;
                                                // for example 24 × 2 / 2 = 24.
                                                item.Value = fontInfo.Width * itemField.PrinterFontWidth / 2;
                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    item.Value = 0;
                                }
                                break;
                            }
                        case HorizontalDisplacement:
                            // These two values are the offset worked out before the loop, already
                            // rotated for vertical text, or (0,0) when it does not apply.
                            item.Value = fontDisplacement.X;
                            break;
                        case VerticalDisplacement:
                            item.Value = fontDisplacement.Y;
                            break;
                        case FontNo:
                            {
                                // Without a field or a font collection the font number is 0.
                                // Otherwise Embed registers the name, bold and italic combination
                                // in the collection and returns the number used to refer to it.
                                if (itemField == null || embeddedFonts == null)
                                {
                                    item.Value = 0;
                                    break;
                                }
                                item.Value = embeddedFonts.Embed(itemField.FontName, itemField.FontBold, itemField.FontItalic);
                                break;
                            }
                        case FontHeight:
                            {
                                if (itemField == null)
                                {
                                    item.Value = 0;
                                    break;
                                }
                                // The point size is converted to printer dots and held to at least
                                // 1, so a size that converts to 0 dots is still sent as 1.
                                item.Value = Math.Max(printerInfo.BasicInfo.PtToDot(itemField.FontHeight), 1);
                                break;
                            }
                        case FontWidthScaleFactor:
                            {
                                if (itemField == null)
                                {
                                    item.Value = 0;
                                    break;
                                }
                                // The width scale factor is sent as the field holds it, or 0 for
                                // non-fields.
                                item.Value = itemField.FontWidthScaleFactor;
                                break;
                            }
                        case Bold:
                            {
                                // Bold, Italic, Underline and Strikethrough all follow one
                                // pattern: the field's flag is sent as 1 or 0, and non-fields send
                                // 0.
                                bool fontBold;
                                if (itemField == null)
                                {
                                    fontBold = false;
                                }
                                else
                                {
                                    fontBold = itemField.FontBold;
                                }
                                if (fontBold == true)
                                {
                                    item.Value = 1;
                                }
                                else
                                {
                                    item.Value = 0;
                                }
                                break;
                            }
                        case Italic:
                            {
                                bool fontItalic;
                                if (itemField == null)
                                {
                                    fontItalic = false;
                                }
                                else
                                {
                                    fontItalic = itemField.FontItalic;
                                }
                                if (fontItalic == true)
                                {
                                    item.Value = 1;
                                }
                                else
                                {
                                    item.Value = 0;
                                }
                                break;
                            }
                        case Underline:
                            {
                                bool fontUnderline;
                                if (itemField == null)
                                {
                                    fontUnderline = false;
                                }
                                else
                                {
                                    fontUnderline = itemField.FontUnderline;
                                }
                                if (fontUnderline == true)
                                {
                                    item.Value = 1;
                                }
                                else
                                {
                                    item.Value = 0;
                                }
                                break;
                            }
                        case Strikethrough:
                            {
                                bool fontStrikeOut;
                                if (itemField == null)
                                {
                                    fontStrikeOut = false;
                                }
                                else
                                {
                                    fontStrikeOut = itemField.FontStrikeOut;
                                }
                                if (fontStrikeOut == true)
                                {
                                    item.Value = 1;
                                }
                                else
                                {
                                    item.Value = 0;
                                }
                                break;
                            }
                        case CharacterWrap:
                            {
                                Boolean characterWrap;
                                // This reads the text item's own AutoLineFeed property, not the
                                // local autoLineFeed worked out before the loop, so the two can
                                // differ.
                                if (layoutItem is LayoutItemText)
                                {
                                    characterWrap = ((LayoutItemText)(layoutItem)).AutoLineFeed;
                                }
                                else
                                {
                                    characterWrap = false;
                                }
                                if (characterWrap == true)
                                {
                                    item.Value = 1;
                                }
                                else
                                {
                                    item.Value = 0;
                                }
                                break;
                            }
                        case MaxByteCountPerLine:
                            {
                                // The byte limit per line is the text item's characters-per-line
                                // value; non-text items send 0.
                                if (layoutItem is LayoutItemText)
                                {
                                    item.Value = ((LayoutItemText)(layoutItem)).CharsPerLine;
                                }
                                else
                                {
                                    item.Value = 0;
                                }
                                break;
                            }
                        case LineFeedableCharacters:
                            {
                                if (layoutItem is LayoutItemText)
                                {
                                    // The line-breakable characters are added to the binary
                                    // command table like the line feed string, and non-text items
                                    // send an empty string.
                                    item.Value = binaryCommandTable.AddString(((LayoutItemText)(layoutItem)).LineFeedableChars);
                                }
                                else
                                {
                                    item.Value = string.Empty;
                                }
                                break;
                            }
                        case HorizontalAlignment:
                            {
                                if (itemField == null)
                                {
                                    item.Value = 0;
                                    break;
                                }
                                // Alignments are sent as their enum numeric values, and 0 when
                                // there is no field.
                                item.Value = (int)itemField.HorizontalAlignment;
                                break;
                            }
                        case VerticalAlignment:
                            {
                                if (itemField == null)
                                {
                                    item.Value = 0;
                                    break;
                                }
                                item.Value = (int)itemField.VerticalAlignment;
                                break;
                            }
                        case IsPreviewSendable:
                            {
                                // Every item can be sent in preview except a command field item,
                                // which qualifies only when it adds a position or is sent with the
                                // data; the value is a boolean, not 1 or 0.
                                Boolean result = true;
                                if (layoutItem != null)
                                {
                                    if (layoutItem is LayoutItemCommandField)
                                    {
                                        LayoutItemCommandField commandFieldItem = layoutItem as LayoutItemCommandField;
                                        result = commandFieldItem.AddPosition || commandFieldItem.SendTiming == CommandFieldSendTimings.Data;
                                    }
                                }
                                item.Value = result;
                                break;
                            }
                        default:
                            {
                                // A parameter name with no case here stops the build, so adding a
                                // parameter to the command data requires a matching case in this
                                // switch.
                                int errorNumber = 42198;
                                BuildStatus status = new BuildStatus(errorNumber, layoutItem, ErrorMessage.CommandBuildErrorExCommand);
                                throw new CommandFormatException(status);
                            }
                    }
                }
                // The command is rendered only after the loop, because the format builds its text
                // from the values just assigned.
                fieldText = commandFormat.FormatCommand();
            }
            return fieldText;
        }

        /// <summary>
        /// フィールドコマンド作成
        /// </summary>
        /// <param name="field">固定文字列要素</param>
        /// <param name="type">フィールドコマンドタイプ</param>
        /// <param name="childName">子供の名称</param>
        /// <param name="fieldLength">フィールド長</param>
        /// <param name="fieldList">機器データ－フィールド番号リストの入力機器リスト項目</param>
        /// <param name="binaryCommandTable">機器データ－バイナリコマンドテーブルの入力機器リスト項目</param>
        /// <returns>フィールドコマンド生成</returns>
        /// <exception cref="CommandFormatException">印字項目が有効な場合に発生<para></para>スキップ扱いにするかは呼び出し側で判断する必要がある</exception>
        public string FormatCommand(LayoutItemField field, FieldType type, string childName, int fieldLength, ExtendedFieldList fieldList, BinaryCommandTable binaryCommandTable)
        {
            // This overload needs no edit result: the caller supplies the child's name for the
            // field-number lookup and the length to send.
            string fieldText = "";
            // The format is looked up by type exactly as in the other overload, and a missing row
            // is reported against the fixed-string element.
            PrinterCommandFormat commandFormat = this.GetCommandFormat(type);
            if (commandFormat == null)
            {
                int errorNumber = 42102;
                BuildStatus status = new BuildStatus(errorNumber, field, ErrorMessage.CommandBuildErrorExCommand);
                throw new CommandFormatException(status);
            }
            else
            {
                foreach (PrinterCommandParameter item in commandFormat.Parameters)
                {
                    switch (item.Name)
                    {
                        case FieldNo:
                            {
                                // The number is looked up by the child's name, not by the
                                // element's name, and zero or less raises the same error as a name
                                // that is not found.
                                int fieldNumber = fieldList.SearchFieldNo(childName, FieldNode.Owner);
                                if (fieldNumber <= 0)
                                {
                                    int errorNumber = 42131;
                                    BuildStatus status = new BuildStatus(errorNumber, field, ErrorMessage.CommandBuildErrorExCommand);
                                    throw new CommandFormatException(status);
                                }
                                item.Value = fieldNumber;
                                break;
                            }
                        case PrintItemName:
                            {
                                string printItemName = PrinterCommand.GetPrintItemName(field);
                                item.Value = binaryCommandTable.AddString(printItemName);
                                break;
                            }
                        case PrintItemType:
                            {
                                item.Value = PrinterCommand.GetPrintItemType(field);
                                break;
                            }
                        case FieldLength:
                            {
                                // The caller's length is sent unchanged; nothing is trimmed or
                                // measured here.
                                item.Value = fieldLength;
                                break;
                            }
                        case Filling:
                            {
                                // Barcodes send 0 here instead of a named filling; other fields
                                // send the numeric value of their filling.
                                if (field is LayoutItemBarcode)
                                {
                                    item.Value = 0;
                                }
                                else
                                {
                                    item.Value = (int)field.Filling;
                                }
                                break;
                            }
                        case QuantityFlag:
                            {
                                // Children never carry the quantity flag and never use a sequence,
                                // so these parameters get fixed values.
                                item.Value = 0;
                                break;
                            }
                        case SequenceFieldNo:
                            {
                                item.Value = 1;
                                break;
                            }
                        case SequenceStartPosition:
                            {
                                item.Value = 1;
                                break;
                            }
                        case SequenceLength:
                            {
                                item.Value = 1;
                                break;
                            }
                        // Only the names handled above are accepted, so a format used with this
                        // overload must not contain font, size or alignment parameters, or the
                        // build stops here.
                        default:
                            {
                                int errorNumber = 42198;
                                BuildStatus status = new BuildStatus(errorNumber, field, ErrorMessage.CommandBuildErrorExCommand);
                                throw new CommandFormatException(status);
                            }
                    }
                }

                // As in the other overload, rendering happens only once every parameter has its
                // value.
                fieldText = commandFormat.FormatCommand();
            }
            return fieldText;
        }

        /// <summary>
        /// フィールドコマンドタイプに対応するコマンドフォーマット取得
        /// </summary>
        /// <param name="type">フィールドコマンドタイプ</param>
        /// <returns>コマンドフォーマット（該当なしの場合はnull）</returns>
        protected PrinterCommandFormat GetCommandFormat(FieldType type)
        {
            PrinterCommandFormat commandFormat;
            // The enum member name is formatted with the invariant culture into a DataTable.Select
            // filter, for example FieldType = 'Text'.
            string filterFormat = "FieldType = '{0}'";
            string filter = string.Format(CultureInfo.InvariantCulture, filterFormat, type);
            // mCommand is the command table held by the base class; when several rows match, only
            // the first is used, and no match returns null so that the callers can report the
            // error.
            DataRow[] rows = mCommand.Select(filter);
            if (rows.Length > 0)
            {
                commandFormat = PrinterCommand.GetCommandFormat(rows[0]);
            }
            else
            {
                commandFormat = null;
            }
            return commandFormat;
        }
    }
}
