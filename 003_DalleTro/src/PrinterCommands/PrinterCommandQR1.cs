/*
 * Builds the printer command that prints a QR1 code. It follows the same steps as the PDF417
 * builder. It computes the print position, gets the edited data for the page and stops on an edit
 * error or a barcode outside its section. Then it fills the format's named parameters from the
 * barcode's QR settings, position and data. The data and its length go into the shared binary
 * command table as literal bytes or as XML field references.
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
    /// QR1を作成するクラス
    /// </summary>
    public class PrinterCommandQR1 : PrinterCommand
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
        /// QRコードエラー設定
        /// </summary>
        protected const string QR1_ERROR = "QR1ERROR";

        /// <summary>
        /// QRコードセルサイズ
        /// </summary>
        protected const string QR1_CEL_SIZE = "QR1CELSIZE";

        /// <summary>
        /// データ長パラメータ名
        /// </summary>
        protected const string DATA_LENGTH = "DATALENGTH";

        /// <summary>
        /// データのパラメータ名
        /// </summary>
        protected const string FONT_DATA = "FONTDATA";

        /// <summary>
        /// PrinterCommandQR1 のインスタンスを初期化します。
        /// </summary>
        /// <param name="dataCommand">文字列データ</param>
        public PrinterCommandQR1(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        /// <summary>
        /// QR1を実装するコマンドを作成します。
        /// </summary>
        /// <param name="barcode">QR1</param>
        /// <param name="editMode">編集モード</param>
        /// <param name="page">QR1のページ番号(0以下なら現在ページ番号)</param>
        /// <param name="fieldValueCommand">参照先</param>
        /// <param name="fieldLengthCommand">参照先(長さ)</param>
        /// <param name="binaryCommandTable">バイナリコマンドのテーブル</param>
        /// <returns>QR1を実装するコマンド</returns>
        public string FormatCommand(LayoutItemBarcode barcode, LayoutItem.EditMode editMode, int page, string fieldValueCommand, string fieldLengthCommand, BinaryCommandTable binaryCommandTable)
        {
            //オブジェクトの位置を取得
            LayoutSettings settings = barcode.Settings;
            Rectangle barcodeRectangle = barcode.GetBarcodeRectangle(editMode);
            Point barcodePoint = barcode.TransformPoint(barcodeRectangle.Location);
            // The barcode rectangle for this edit mode is transformed by the barcode, then
            // converted by the layout settings into command coordinates for its section.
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

            // A failed edit aborts the build with the edit's own message before anything is
            // registered in the binary table.
            if (editBarcode.Result == EditField.EditResultType.Error)
            {
                throw new System.InvalidOperationException(editBarcode.ErrorMessage);
            }

            //データを取得
            byte[] fieldData = editBarcode.Data;

            //はみ出し確認
            int printSection = barcode.Section;
            // The fit check runs only for a section of 0 or more. The head and tail checks must
            // both pass, and the thrown message is built from both results.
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

            //QR1を描画するコマンドを作成
            PrinterCommandFormat type = GetCommandFormat();
            // A missing format throws here, with a code different from the unknown-parameter case
            // below.
            if (type == null)
            {
                int buildErrorCode = 50602;
                BuildStatus status = new BuildStatus(buildErrorCode, barcode, ErrorMessage.CommandBuildErrorBody);
                throw new CommandFormatException(status);
            }

            foreach (PrinterCommandParameter parameter in type.Parameters)
            {
                switch (parameter.Name)
                {
                    case ROTATE:
                        parameter.Value = PrinterCommand.GetRotation(settings, barcode.Rotation);
                        break;
                    case VERTICAL:
                        parameter.Value = location.Y;
                        break;
                    case HORIZONTAL:
                        parameter.Value = location.X;
                        break;
                    case QR1_ERROR:
                        // The barcode's error-correction setting is converted to the command's
                        // value by the shared base helper.
                        parameter.Value = PrinterCommand.GetQRErrorCollection(barcode.QR_ErrorCollection);
                        break;
                    case QR1_CEL_SIZE:
                        parameter.Value = barcode.QR_CellSize;
                        break;
                    case DATA_LENGTH:
                        // With no length reference the byte count of the edited data is sent
                        // directly; for example, 20 bytes gives 20. Otherwise the XML reference is
                        // registered, so the length comes from the field.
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
                        // The raw edited bytes are registered only when no value reference is
                        // given; otherwise the XML reference replaces them.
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
                        // fill.
                        int buildErrorCode = 50698;
                        BuildStatus status = new BuildStatus(buildErrorCode, barcode, ErrorMessage.CommandBuildErrorBody);
                        throw new CommandFormatException(status);
                }
            }

            string commandText = type.FormatCommand();
            return commandText;
        }
    }
}
