/*
 * Builds the printer command that prints a PDF417 barcode. FormatCommand first works out the
 * barcode's print position and gets its edited data for the requested page. It rejects a barcode
 * whose edit failed or which lies outside its section. Only then does it take the command format
 * and fill each named parameter from the barcode's PDF417 settings, its position and its data. The
 * data and its length go into the shared binary command table either as literal bytes or as XML
 * references to a field, depending on whether reference strings are supplied.
 */
namespace DalleTro.PrinterCommands
{
    using System;
    using System.Data;
    using System.Drawing;
    using DalleTro.CommandBuilder;
    using DalleTro.Edit;
    using DalleTro.Elements;
    using DalleTro.Language;

    /// <summary>
    /// PDF417を作成するクラス
    /// </summary>
    public class PrinterCommandPdf417 : PrinterCommand
    {
        /// <summary>
        /// 回転のパラメータ名
        /// </summary>
        protected const string ROTATE = "ROTATE";

        /// <summary>
        /// 縦位置のパラメータ名
        /// </summary>
        protected const string VERTICAL = "VERTICAL";

        /// <summary>
        /// 横位置のパラメータ名
        /// </summary>
        protected const string HORIZONTAL = "HORIZONTAL";

        /// <summary>
        /// PDF417幅のパラメータ名
        /// </summary>
        protected const string PDF_WIDTH = "PDFWIDTH";

        /// <summary>
        /// PDF417高さのパラメータ名
        /// </summary>
        protected const string PDF_HEIGHT = "PDFHEIGHT";

        /// <summary>
        /// PDF417保証レベルのパラメータ名
        /// </summary>
        protected const string PDF_SECURITY = "PDFSECURITY";

        /// <summary>
        /// PDF417カラム数のパラメータ名
        /// </summary>
        protected const string PDF_COLUMN = "PDFCOLUMN";

        /// <summary>
        /// PDF417行数のパラメータ名
        /// </summary>
        protected const string PDF_LINE = "PDFLINE";

        /// <summary>
        /// PDF417縮小済みのパラメータ名
        /// </summary>
        protected const string PDF_SHORT = "PDFSHORT";

        /// <summary>
        /// データ長パラメータ名
        /// </summary>
        protected const string DATA_LENGTH = "DATALENGTH";

        /// <summary>
        /// データのパラメータ名
        /// </summary>
        protected const string FONT_DATA = "FONTDATA";

        /// <summary>
        /// PrinterCommandPdf417 のインスタンスを初期化します。
        /// </summary>
        /// <param name="dataCommand">文字列データ</param>
        public PrinterCommandPdf417(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        /// <summary>
        /// PDF417を実装するコマンドを作成します。
        /// </summary>
        /// <param name="barcode">PDF417</param>
        /// <param name="editMode">編集モード</param>
        /// <param name="page">PDF417のページ番号(0以下なら現在ページ番号)</param>
        /// <param name="fieldValueCommand">参照先</param>
        /// <param name="fieldLengthCommand">参照先(長さ)</param>
        /// <param name="binaryCommandTable">バイナリコマンドのテーブル</param>
        /// <returns>PDF417を実装するコマンド</returns>
        public string FormatCommand(LayoutItemBarcode barcode, LayoutItem.EditMode editMode, int page, string fieldValueCommand, string fieldLengthCommand, BinaryCommandTable binaryCommandTable)
        {
            //オブジェクトの位置を取得
            LayoutSettings settings = barcode.Settings;
            // The position starts from the barcode's rectangle for this edit mode. The barcode
            // then transforms it, and the layout settings convert it into command coordinates for
            // the barcode's section.
            Rectangle barcodeRectangle = barcode.GetBarcodeRectangle(editMode);
            Point barcodePoint = barcode.TransformPoint(barcodeRectangle.Location);
            Point location = settings.CalculateCommandLocation(barcodePoint, barcode.Section, editMode);

            //オブジェクトの情報を取得
            EditBarcode editBarcode;
            if (page <= 0)
            {
                editBarcode = barcode.GetEditField(editMode) as EditBarcode;
            }
            else
            {
                editBarcode = barcode.GetEditField(editMode, page) as EditBarcode;
            }

            // An edit that ended in error aborts the build with the edit's own message, before any
            // parameter is registered in the binary table.
            if (editBarcode.Result == EditField.EditResultType.Error)
            {
                throw new System.InvalidOperationException(editBarcode.ErrorMessage);
            }

            //データを取得
            byte[] fieldData = editBarcode.Data;

            //はみ出し確認
            int printSection = barcode.Section;
            // A negative section skips the fit check. Otherwise both the head and tail checks must
            // pass. If either fails, the message is built from the two results, so it reflects
            // which end is out, and the build stops.
            if (printSection >= 0)
            {
                bool isInHeadNoHeight = barcode.IsInSection(printSection, false);
                bool isInTailNoHeight = barcode.IsInSection(printSection, true);
                if ((!isInHeadNoHeight) || (!isInTailNoHeight))
                {
                    string message = barcode.GetOutOfSheetMessage(true, true, isInHeadNoHeight, isInTailNoHeight);
                    throw new System.InvalidOperationException(message);
                }
            }

            //PDF417を描画するコマンドを作成
            PrinterCommandFormat type = GetCommandFormat();
            // A missing format is an error for barcodes, unlike the speed-switch command, which
            // returns null in that case.
            if (type == null)
            {
                int buildErrorCode = 50402;
                BuildStatus status = new BuildStatus(buildErrorCode, barcode, ErrorMessage.CommandBuildErrorBody);
                throw new CommandFormatException(status);
            }

            foreach (PrinterCommandParameter parameter in type.Parameters)
            {
                switch (parameter.Name)
                {
                    case ROTATE:
                        // Rotation combines the layout settings with the barcode's own rotation
                        // through the shared base helper.
                        parameter.Value = PrinterCommand.GetRotation(settings, barcode.Rotation);
                        break;
                    case VERTICAL:
                        // VERTICAL takes Y and HORIZONTAL takes X of the converted location.
                        parameter.Value = location.Y;
                        break;
                    case HORIZONTAL:
                        parameter.Value = location.X;
                        break;
                    case PDF_WIDTH:
                        parameter.Value = barcode.PDF417_MinModuleWidth;
                        break;
                    case PDF_HEIGHT:
                        parameter.Value = barcode.PDF417_MinModulePitch;
                        break;
                    case PDF_SECURITY:
                        parameter.Value = barcode.PDF417_SecurityLevel;
                        break;
                    case PDF_COLUMN:
                        parameter.Value = barcode.PDF417_DataCodeWord;
                        break;
                    case PDF_LINE:
                        parameter.Value = barcode.PDF417_SymbolLineCount;
                        break;
                    case PDF_SHORT:
                        // The reduced flag is sent as the number 1 or 0, not as a boolean.
                        if (barcode.PDF417_Reduced)
                        {
                            parameter.Value = 1;
                        }
                        else
                        {
                            parameter.Value = 0;
                        }

                        break;
                    case DATA_LENGTH:
                        // Without a length reference the literal byte count is sent; for example,
                        // 12 bytes of edited data gives 12. With a reference, the XML string is
                        // registered instead, so the length is taken from the referenced field.
                        if (String.IsNullOrEmpty(fieldLengthCommand))
                        {
                            parameter.Value = fieldData.Length;
                        }
                        else
                        {
                            parameter.Value = binaryCommandTable.AddXml(fieldLengthCommand);
                        }

                        break;
                    case FONT_DATA:
                        // The edited bytes are registered as binary only when no value reference
                        // is given. fieldData is read in every case but is used only here and in
                        // DATALENGTH.
                        if (String.IsNullOrEmpty(fieldValueCommand))
                        {
                            parameter.Value = binaryCommandTable.AddBinary(fieldData);
                        }
                        else
                        {
                            parameter.Value = binaryCommandTable.AddXml(fieldValueCommand);
                        }

                        break;
                    default:
                        // Reached for any parameter name in the format that this class does not
                        // fill; the code differs from the missing-format code above.
                        int buildErrorCode = 50498;
                        BuildStatus status = new BuildStatus(buildErrorCode, barcode, ErrorMessage.CommandBuildErrorBody);
                        throw new CommandFormatException(status);
                }
            }

            // The format builds the final text from the parameter values set above, in its own
            // parameter order.
            string commandText = type.FormatCommand();
            return commandText;
        }
    }
}
