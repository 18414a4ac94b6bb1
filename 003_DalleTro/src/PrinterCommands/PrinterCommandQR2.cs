/*
 * Builds the print command for a QR-type barcode item. It first derives the barcode's command
 * position from its rectangle for the edit mode. It then obtains the barcode's edit result, for
 * one page when a positive page is given, and checks that the barcode lies inside its section, all
 * before any format lookup. The format parameters are filled with rotation, position,
 * error-correction level, cell size, data length and data. The data either goes into the binary
 * command table as raw bytes or is replaced by caller-supplied field commands.
 */
using System;
using System.Data;
using System.Drawing;

using DalleTro.CommandBuilder;
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Language;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// プリンタへのコマンドを作るクラス。
    /// </summary>
    public class PrinterCommandQR2 : PrinterCommand
    {
        protected const string ROTATE = @"ROTATE";
        protected const string VERTICAL = @"VERTICAL";
        protected const string HORIZONTAL = @"HORIZONTAL";
        protected const string QR2_ERROR = @"QR2ERROR";
        protected const string QR2_CEL_SIZE = @"QR2CELSIZE";
        protected const string DATA_LENGTH = @"DATALENGTH";
        protected const string FONT_DATA = @"FONTDATA";

        public PrinterCommandQR2(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        /// <summary>
        /// コマンドを生成します。
        /// </summary>
        public string FormatCommand(LayoutItemBarcode barcode, LayoutItem.EditMode editMode, int page,
            string fieldValueCommand, string fieldLengthCommand, BinaryCommandTable binaryCommandTable)
        {
            LayoutSettings settings = barcode.Settings;
            // 最小単元に変換する。
            Rectangle barcodeRectangle = barcode.GetBarcodeRectangle(editMode);
            // The location is first transformed by the barcode, then converted by the settings
            // into command coordinates for the barcode's section and edit mode. VERTICAL and
            // HORIZONTAL take the Y and X of this result.
            Point locationTransformed = barcode.TransformPoint(barcodeRectangle.Location);
            Point position = settings.CalculateCommandLocation(locationTransformed, barcode.Section, editMode);

            EditBarcode field;
            // A page of 0 or less means no specific page, so the edit result is built without a
            // page argument.
            if (page <= 0)
            {
                field = barcode.GetEditField(editMode) as EditBarcode;
            }
            else
            {
                field = barcode.GetEditField(editMode, page) as EditBarcode;
            }

            if (field.Result == EditField.EditResultType.Error)
            {
                throw new InvalidOperationException(field.ErrorMessage);
            }

            byte[] codeData = field.Data;

            int section = barcode.Section;
            // A negative section skips the bounds check. Otherwise both the horizontal and
            // vertical tests must pass, and the message is built from which of the two failed.
            if (section >= 0)
            {
                bool isXOK = barcode.IsInSection(section, false);
                bool isYOK = barcode.IsInSection(section, true);
                if (!isXOK || !isYOK)
                {
                    string message = barcode.GetOutOfSheetMessage(true, true, isXOK, isYOK);
                    throw new InvalidOperationException(message);
                }
            }

            PrinterCommandFormat cmd = GetCommandFormat();
            if (cmd == null)
            {
                int errorKey = 50702;
                BuildStatus status = new BuildStatus(errorKey, barcode, ErrorMessage.CommandBuildErrorBody);
                throw new CommandFormatException(status);
            }

            foreach (PrinterCommandParameter param in cmd.Parameters)
            {
                switch (param.Name)
                {
                    case ROTATE:
                        param.Value = PrinterCommand.GetRotation(settings, barcode.Rotation);
                        break;

                    case VERTICAL:
                        param.Value = position.Y;
                        break;

                    case HORIZONTAL:
                        param.Value = position.X;
                        break;

                    case QR2_ERROR:
                        param.Value = PrinterCommand.GetQRErrorCollection(barcode.QR_ErrorCollection);
                        break;

                    case QR2_CEL_SIZE:
                        param.Value = barcode.QR_CellSize;
                        break;

                    case DATA_LENGTH:
                        // With no length command, the byte count of the encoded data is sent
                        // directly. Otherwise the value is whatever the binary table returns for
                        // the added XML length command.
                        if (string.IsNullOrEmpty(fieldLengthCommand))
                        {
                            param.Value = codeData.Length;
                        }
                        else
                        {
                            param.Value = binaryCommandTable.AddXml(fieldLengthCommand);
                        }
                        break;

                    case FONT_DATA:
                        // The same codeData array feeds both DATA_LENGTH and FONT_DATA, so the
                        // sent length matches the bytes added here unless a field command replaces
                        // one of them.
                        if (string.IsNullOrEmpty(fieldValueCommand))
                        {
                            param.Value = binaryCommandTable.AddBinary(codeData);
                        }
                        else
                        {
                            param.Value = binaryCommandTable.AddXml(fieldValueCommand);
                        }
                        break;

                    default:
                        int errorKey = 50798;
                        BuildStatus status = new BuildStatus(errorKey, barcode, ErrorMessage.CommandBuildErrorBody);                        throw new CommandFormatException(status);
                }
            }

            string command = cmd.FormatCommand();
            return command;
        }
    }
}
