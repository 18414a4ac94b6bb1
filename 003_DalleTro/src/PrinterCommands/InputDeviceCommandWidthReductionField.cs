/*
 * Fills the printer command format for one layout field item, for the width-reduction field
 * command. FormatCommand takes one command format and returns null if there is none. It then sets
 * each named parameter from the item: its name, font-outline and area sizes through the
 * GetPrintItem helpers, a length, an empty flag, and the bold, italic and horizontal-alignment
 * settings. The length and empty-flag rules depend on whether the item is data-fed or
 * table-converted, on its concrete item type and on whether its data type is Text. Any parameter
 * name outside the ten constants ends the build with a CommandFormatException.
 */
using System.Data;
using System.Globalization;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Language;

namespace DalleTro.PrinterCommands
{
    //***********************************************************************
    /// \ingroup LorveVel_cmd_api
    /// <summary>
    /// セパレータ間の幅圧縮するフィールドコマンドクラス
    /// </summary>
    //***********************************************************************
    public class InputDeviceCommandWidthReductionField : PrinterCommand
    {
        #region 定数定義
        /// <summary>印字項目名パラメータ名</summary>
        private const string PrintItemName = "PrintItemName";

        /// <summary>印字項目フォントアウトラインの高さパラメータ名</summary>
        private const string PrintItemFontOutlineHeight = "PrintItemFontOutlineHeight";

        /// <summary>印字項目フォントアウトラインの幅パラメータ名</summary>
        private const string PrintItemFontOutlineWidth = "PrintItemFontOutlineWidth";

        /// <summary>印字項目領域の高さパラメータ名</summary>
        private const string SizeHeight = "SizeHeight";
        /// <summary>印字項目領域の幅パラメータ名</summary>
        private const string SizeWidth = "SizeWidth";

        /// <summary>印字項目文字数パラメータ名</summary>
        private const string Length = "Length";
        /// <summary>印字項目が空欄(スペースのみ含む)パラメータ名</summary>
        private const string DefaultEmpty = "DefaultEmpty";

        /// <summary>印字項目太字フォント指定パラメータ名</summary>
        private const string IsBold = "IsBold";
        /// <summary>印字項目斜体フォント指定パラメータ名</summary>
        private const string IsItalic = "IsItalic";
        /// <summary>印字項目の水平方向アラインメントパラメータ名</summary>
        private const string HorizontalAlignmentType = "HorizontalAlignmentType";
        #endregion

        //*******************************************************************
        /// <summary>
        ///  コンストラクタ
        /// </summary>
        /// <param name="dataCommand">フィールドコマンドテーブル</param>
        //*******************************************************************
        public InputDeviceCommandWidthReductionField(DataTable dataCommand) : base(dataCommand)
        {
        }

        //*******************************************************************
        /// <summary>
        /// プリンタコマンド作成
        /// </summary>
        /// <param name="item">テキストフィールド情報</param>
        /// <returns>作成したプリンタコマンド</returns>
        /// <exception cref="DalleTro.PrinterCommands.CommandFormatException 書式作成例外</exception>
        //*******************************************************************
        public string FormatCommand(LayoutItemField item)
        {
            // A null format becomes a null command, not an exception.
            PrinterCommandFormat commandFormat = GetCommandFormat();
            if (commandFormat == null)
            {
                return null;
            }

            // The printer info is read here for its Encoding, which the Length case uses for text
            // items with fixed text.
            LayoutSettings layoutSettings = item.Settings;
            PrinterInfos.PrinterInfo printerInfo = layoutSettings.PrinterInfo;

            foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
            {
                switch (parameter.Name)
                {
                    case PrintItemName:
                        parameter.Value = item.Name;
                        break;

                    case PrintItemFontOutlineHeight:
                        parameter.Value = GetPrintItemFontOutlineHeight(item);
                        break;

                    case PrintItemFontOutlineWidth:
                        parameter.Value = GetPrintItemFontOutlineWidth(item);
                        break;

                    case SizeHeight:
                        parameter.Value = GetPrintItemHeight(item);
                        break;
                    case SizeWidth:
                        // Width goes through GetPrintItemWidthAddRectangleAdjust, while height
                        // uses GetPrintItemHeight.
                        parameter.Value = GetPrintItemWidthAddRectangleAdjust(item);
                        break;

                    // Data-fed or table-converted items use GetPrintItemLength. A LayoutItemText
                    // with the Text data type uses GetPrintItemLength only when
                    // FillingAlignRightWithZeroForGui is true, and otherwise uses the byte count
                    // of its text. All other cases use GetPrintItemLength.
                    case Length:
                        if (item.DataSet || item.TableConversion)
                        {
                            parameter.Value = GetPrintItemLength(item);
                        }
                        else if ((item is LayoutItemText) && (((LayoutItemText)item).DataType == Files.DataTypes.Text))
                        {
                            if (item.FillingAlignRightWithZeroForGui == true)
                            {
                                parameter.Value = GetPrintItemLength(item);
                            }
                            else
                            {
                                // This counts bytes in the printer's encoding, not characters. In
                                // UTF-8, "aあ" gives 4, while a single-byte encoding gives one per
                                // character. A null Text makes GetByteCount throw
                                // ArgumentNullException.
                                parameter.Value = printerInfo.Encoding.GetByteCount(((LayoutItemText)item).Text);
                            }
                        }
                        else
                        {
                            parameter.Value = GetPrintItemLength(item);
                        }
                        break;

                    // Data-fed items are checked first: a data-fed barcode counts as empty, and
                    // any other data-fed item as not empty. Otherwise the concrete type decides,
                    // testing text, price, barcode, sequence and graphic items in that order.
                    case DefaultEmpty:
                        if (item.DataSet)
                        {
                            if (item is LayoutItemBarcode)
                            {
                                parameter.Value = true;
                            }
                            else
                            {
                                parameter.Value = false;
                            }
                        }
                        else if (item is LayoutItemText)
                        {
                            if (((LayoutItemText)item).DataType == Files.DataTypes.Text)
                            {
                                // IsNullOrEmpty does not trim, so a text of "  " counts as not
                                // empty here.
                                parameter.Value = string.IsNullOrEmpty(((LayoutItemText)item).Text);
                            }
                            else
                            {
                                parameter.Value = false;
                            }
                        }
                        else if (item is LayoutItemPrice)
                        {
                            if (((LayoutItemPrice)item).DataType == Files.DataTypes.Text)
                            {
                                // Price text is parsed as a number, so text that cannot be read
                                // as a number counts as not empty; "0" and "000" both count as empty.
                                decimal priceValue;
                                // NumberStyles.Number accepts a sign, thousands separators and a
                                // decimal point. With the invariant culture, "1,000.50" reads as
                                // 1000.50 and "-0.00" reads as 0, which counts as empty.
                                parameter.Value =
                                    string.IsNullOrEmpty(((LayoutItemPrice)item).Text) ||
                                    (decimal.TryParse(((LayoutItemPrice)item).Text, NumberStyles.Number, CultureInfo.InvariantCulture, out priceValue) && priceValue == 0);
                            }
                            else
                            {
                                parameter.Value = false;
                            }
                        }
                        else if (item is LayoutItemBarcode)
                        {
                            if (((LayoutItemBarcode)item).DataType == Files.DataTypes.Text)
                            {
                                parameter.Value = string.IsNullOrEmpty(((LayoutItemBarcode)item).Text);
                            }
                            else
                            {
                                // A barcode whose data type is not Text always counts as empty,
                                // matching the data-fed barcode case above.
                                parameter.Value = true;
                            }
                        }
                        else if (item is LayoutItemSequence)
                        {
                            if (((LayoutItemSequence)item).DataType == Files.DataTypes.Text)
                            {
                                parameter.Value = string.IsNullOrEmpty(((LayoutItemSequence)item).Text);
                            }
                            else
                            {
                                parameter.Value = false;
                            }
                        }
                        else if (item is LayoutItemGraphicField)
                        {
                            if (((LayoutItemGraphicField)item).DataType == Files.DataTypes.Text)
                            {
                                parameter.Value = string.IsNullOrEmpty(((LayoutItemGraphicField)item).Text);
                            }
                            else
                            {
                                parameter.Value = false;
                            }
                        }
                        else
                        {
                            // Items of any other type are never treated as empty.
                            parameter.Value = false;
                        }
                        break;

                    // Bold, italic and horizontal alignment are copied from the item unchanged.
                    case IsBold:
                        parameter.Value = item.Bold;
                        break;

                    case IsItalic:
                        parameter.Value = item.Italic;
                        break;

                    case HorizontalAlignmentType:
                        parameter.Value = item.HorizontalAlignment;
                        break;
                    
                    // Any other parameter name stops the build with code 50098 and the header
                    // error message.
                    default:
                        int nCode = 50098; //バイナリデータ作成エラー
                        CommandBuilder.BuildStatus buildStatus = new CommandBuilder.BuildStatus(nCode, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                        throw new CommandFormatException(buildStatus);
                }
            }
            // Formats the command once every parameter of the format holds a value.
            return commandFormat.FormatCommand();
        }
    }
}
