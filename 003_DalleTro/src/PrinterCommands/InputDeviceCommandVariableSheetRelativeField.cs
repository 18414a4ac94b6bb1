/*
 * Builds the command that places one layout item relative to another item on a variable sheet. The
 * format row comes from the base class, and when there is none the method returns null instead of
 * throwing. Each named parameter is then filled from the item itself. Frames and lines supply a
 * second dimension, text and price items supply auto-adjust and line-count settings, and a
 * per-type rule decides whether the item counts as empty by default. An unknown parameter name
 * throws a CommandFormatException.
 */
using System;
using System.Data;
using System.Globalization;

using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.Edit;
using DalleTro.PrinterInfos;
using DalleTro.CommandBuilder;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// プリンタへのコマンドを作るクラス。
    /// </summary>
    public class InputDeviceCommandVariableSheetRelativeField : PrinterCommand
    {
        private const string PrintItemName = @"PrintItemName";
        private const string PrintItemHeight = @"PrintItemHeight";
        private const string PrintItemWidth = @"PrintItemWidth";
        private const string UnderlyingObject = @"UnderlyingObject";
        private const string BasePositionType = @"BasePositionType";
        private const string RelativeValue = @"RelativeValue";
        private const string UnderlyingObjectHeight = @"UnderlyingObjectHeight";
        private const string BasePositionHeight = @"BasePositionHeight";
        private const string RelativeValueHeight = @"RelativeValueHeight";

        private const string IsEnabledAutoAdjust = @"IsEnabledAutoAdjust";
        private const string MinimumNumberOfLines = @"MinimumNumberOfLines";
        private const string DefaultEmpty = @"DefaultEmpty";

        public InputDeviceCommandVariableSheetRelativeField(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        /// <summary>
        /// コマンドを生成します。
        /// </summary>
        public string FormatCommand(LayoutItem item)
        {
            PrinterCommandFormat cmd = this.GetCommandFormat();
            if (cmd == null)
            {
                // A missing format yields null rather than an exception, so callers must handle a
                // null command.
                return null;
            }

            LayoutSettings settings = item.Settings;
            var printerInfo = settings.PrinterInfo;

            foreach (PrinterCommandParameter param in cmd.Parameters)
            {
                switch (param.Name)
                {
                    case PrintItemName:
                        param.Value = item.Name;
                        break;

                    case PrintItemHeight:
                        param.Value = PrinterCommand.GetPrintItemHeight(item);
                        break;

                    case PrintItemWidth:
                        param.Value = PrinterCommand.GetPrintItemWidth(item);
                        break;

                    case UnderlyingObject:
                        param.Value = item.UnderlyingObject;
                        break;

                    case BasePositionType:
                        param.Value = item.BasePosition;
                        break;

                    case RelativeValue:
                        param.Value = item.RelativeValueDot;
                        break;

                    case UnderlyingObjectHeight:
                        // Frames report their underlying object's height and lines report its
                        // length. Any other item has no second dimension and gets null here.
                        if (item is LayoutItemFrame)
                        {
                            param.Value = ((LayoutItemFrame)item).UnderlyingObjectHeight;
                        }
                        else if (item is LayoutItemLine)
                        {
                            param.Value = ((LayoutItemLine)item).UnderlyingObjectLength;
                        }
                        else
                        {
                            param.Value = null;
                        }
                        break;

                    case BasePositionHeight:
                        // Items that are neither frames nor lines fall back to
                        // BasePositionTypes.UpperOfBorder for the second dimension.
                        if (item is LayoutItemFrame)
                        {
                            param.Value = ((LayoutItemFrame)item).BasePositionHeight;
                        }
                        else if (item is LayoutItemLine)
                        {
                            param.Value = ((LayoutItemLine)item).BasePosition;
                        }
                        else
                        {
                            param.Value = BasePositionTypes.UpperOfBorder;
                        }
                        break;

                    case RelativeValueHeight:
                        // The second-dimension offset is 0 for items that are neither frames nor
                        // lines, in line with the null and UpperOfBorder defaults above.
                        if (item is LayoutItemFrame)
                        {
                            param.Value = ((LayoutItemFrame)item).RelativeValueHeightDot;
                        }
                        else if (item is LayoutItemLine)
                        {
                            param.Value = ((LayoutItemLine)item).RelativeValueLengthDot;
                        }
                        else
                        {
                            param.Value = 0;
                        }
                        break;

                    case IsEnabledAutoAdjust:
                        // Only text and price items carry an auto-adjust flag. The cast to
                        // LayoutItemField relies on both being field items, and every other item
                        // sends false.
                        if (item is LayoutItemText || item is LayoutItemPrice)
                        {
                            param.Value = ((LayoutItemField)item).AutoAdjust;
                        }
                        else
                        {
                            param.Value = false;
                        }
                        break;
                    case MinimumNumberOfLines:
                        // Only text items have a minimum line count, and every other item sends 0.
                        if (item is LayoutItemText)
                        {
                            param.Value = ((LayoutItemText)item).MinimumNumberOfLines;
                        }
                        else
                        {
                            param.Value = 0;
                        }
                        break;
                    case DefaultEmpty:

                        // When the item's DataSet flag is set, only barcodes start empty. Without
                        // the flag, each item type decides from its own data type and content.
                        if (item.DataSet){
                            if(item is LayoutItemBarcode){
                                param.Value = true;
                            } else {
                                param.Value = false;
                            }
                        } else{
                            if (item is LayoutItemText)
                            {
                                // A text item counts as empty only if its data type is Input and
                                // its text is null or empty. Any other data type is never empty.
                                param.Value = (((((LayoutItemText)item).DataType == DataTypes.Input)) && (string.IsNullOrEmpty(((LayoutItemText)item).Text)));
                            }
                            else if (item is LayoutItemPrice)
                            {
                                // A price whose text reads as zero ("0", "0.00") also counts as empty;
                                // text that cannot be read as a number counts as not empty.
                                decimal priceValue;
                                // For example, an Input price with text "0.00" gives true and one
                                // with "12.5" gives false. A price whose data type is not Input
                                // gives false whatever its text.
                                param.Value = (((((LayoutItemPrice)item).DataType == DataTypes.Input)) && ((string.IsNullOrEmpty(((LayoutItemPrice)item).Text)) || (decimal.TryParse(((LayoutItemPrice)item).Text, NumberStyles.Number, CultureInfo.InvariantCulture, out priceValue) && priceValue == 0)));
                            }
                            else if (item is LayoutItemBarcode)
                            {
                                // Barcodes reverse the data-type test. A barcode whose data type
                                // is not Input is always empty, and an Input barcode is empty only
                                // when it has no text.
                                param.Value = ((((LayoutItemBarcode)item).DataType != DataTypes.Input)) || (string.IsNullOrEmpty(((LayoutItemBarcode)item).Text));
                            }
                            else if (item is LayoutItemSequence)
                            {
                                param.Value = (((((LayoutItemSequence)item).DataType == DataTypes.Input)) && (string.IsNullOrEmpty(((LayoutItemSequence)item).Text)));

                            }
                            else if (item is LayoutItemGraphic)
                            {
                                // Graphics use their graphic type and InputValue instead: only a
                                // Project-type graphic with no input value counts as empty.
                                param.Value = (((((LayoutItemGraphic)item).Type == GraphicTypes.Project)) && (string.IsNullOrEmpty(((LayoutItemGraphic)item).InputValue)));
                            }
                            else if (item is LayoutItemGraphicField)
                            {
                                param.Value = (((((LayoutItemGraphicField)item).DataType == DataTypes.Input)) && (string.IsNullOrEmpty(((LayoutItemGraphicField)item).Text)));
                            }
                            else
                            {
                                // Every other item type is reported as not empty.
                                param.Value = false;
                            }
                        }
                        break;
                    default:
                        // An unknown parameter name is reported with an empty item name under the
                        // header message.
                        int errorKey = 50098;
                        BuildStatus status = new BuildStatus(errorKey, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                        throw new CommandFormatException(status);
                }
            }

            string command = cmd.FormatCommand();
            return command;
        }
    }
}
