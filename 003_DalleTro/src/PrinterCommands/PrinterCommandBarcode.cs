/*
 * Turns a barcode layout item into one printer command string. FormatCommand works out the item's
 * printer position and its edited data for the requested page, and it rejects edit errors and
 * items that fall outside their section. It then picks a command format row from the command
 * DataTable by barcode type and ratio. Each parameter of that format is filled according to its
 * name tag from the item's position, rotation, bar sizes and data. Text, XML and binary payloads
 * are registered in the BinaryCommandTable, and the parameter takes the value that the Add call
 * returns. A missing format row or an unrecognised parameter name raises a CommandFormatException.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Xml.Serialization;

using DalleTro;
using DalleTro.CommandBuilder;
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// プリンタのバーコード出力コマンド生成クラス
    /// </summary>
    public class PrinterCommandBarcode : PrinterCommand
    {
        /// <summary>
        /// バーコード比の列挙型
        /// </summary>
        public enum BarcodeRatio
        {
            /// <summary>
			/// 比なし
            /// </summary>
            RatioNone,
            /// <summary>
            /// 比 1:2
            /// </summary>
            Ratio1_2,
            /// <summary>
            /// 比 1:3
            /// </summary>
            Ratio1_3,
            /// <summary>
            /// 比 2:5
            /// </summary>
            Ratio2_5,
            /// <summary>
            /// 可変比
            /// </summary>
            RatioFree
        }

        /// <summary>
        /// 回転パラメータタグ
        /// </summary>
        protected const string ROTATE = "ROTATE";
        /// <summary>
        /// 垂直位置パラメータタグ
        /// </summary>
        protected const string VERTICAL = "VERTICAL";
        /// <summary>
        /// 水平位置パラメータタグ
        /// </summary>
        protected const string HORIZONTAL = "HORIZONTAL";
        /// <summary>
        /// 幅パラメータタグ
        /// </summary>
        protected const string LARGE = "LARGE";
        /// <summary>
        /// 高パラメータタグ
        /// </summary>
        protected const string HEIGHT = "HEIGHT";
        /// <summary>
        /// 狭スペースパラメータタグ
        /// </summary>
        protected const string NARROW_SPACE = "NARROWSPACE";
        /// <summary>
        /// 広スペースパラメータタグ
        /// </summary>
        protected const string WIDE_SPACE = "WIDESPACE";
        /// <summary>
        /// 狭バーパラメータタグ
        /// </summary>
        protected const string NARROW_BAR = "NARROWBAR";
        /// <summary>
        /// 広バーパラメータタグ
        /// </summary>
        protected const string WIDE_BAR = "WIDEBAR";
        /// <summary>
        /// 説明パラメータタグ
        /// </summary>
        protected const string DESCRIPTION = "DESCRIPTION";
        /// <summary>
        /// 拡張タイプパラメータタグ
        /// </summary>
        protected const string EXTENSION = "EXTENSION";
        /// <summary>
        /// データ長パラメータタグ
        /// </summary>
        protected const string DATA_LENGTH = "DATALENGTH";
        /// <summary>
        /// フォントデータパラメータタグ
        /// </summary>
        protected const string FONT_DATA = "FONTDATA";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCommand">プリンタコマンドデータテーブル</param>
        public PrinterCommandBarcode(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        /// <summary>
        /// バーコードタイプをもとに出力コマンドを生成する
        /// </summary>
        /// <param name="barcode">レイアウトアイテム</param>
        /// <param name="barcodeType">バーコードタイプ</param>
        /// <param name="ratio">バーコード比</param>
        /// <param name="editMode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="fieldValueCommandBarcode">バーコードフィールド値コマンド</param>
        /// <param name="fieldValueCommandOcr">OCRフィールド値コマンド</param>
        /// <param name="fieldLengthCommandBarcode">フィールド長コマンド</param>
        /// <param name="binaryCommandTable">バイナリ出力コマンドテーブル</param>
        /// <returns>コマンド文字列</returns>
		public string FormatCommand(LayoutItemBarcode barcode, BarcodeTypes barcodeType,
									BarcodeRatio ratio,
									LayoutItem.EditMode editMode, int page,
									string fieldValueCommandBarcode,
									string fieldValueCommandOcr,
									string fieldLengthCommandBarcode,
                                    BinaryCommandTable binaryCommandTable)
        {
            // The settings supply both the printer coordinate conversion below and the rotation
            // mapping used for the ROTATE parameter.
            LayoutSettings settings = barcode.Settings;

            // The rectangle depends on editMode. Its top-left corner is transformed by the item
            // and then converted by the settings into printer coordinates for the item's section;
            // the VERTICAL and HORIZONTAL parameters take Y and X from that result.
            Rectangle barcodeRectangle = barcode.GetBarcodeRectangle(editMode);
            Point barcodeLocation = barcode.TransformPoint(barcodeRectangle.Location);

            Point barcodeLocationPrinter = settings.CalculateCommandLocation(barcodeLocation,
                                                                             barcode.Section,
                                                                             editMode);
            EditBarcode barcodeEdit = null;
            // A page of zero or less selects the overload without a page argument, and a positive
            // page asks for that page's edit result; the OCR edit below follows the same rule.
            if (page <= 0)
            {
                barcodeEdit = (barcode.GetEditBarcode(editMode) as EditBarcode);
            }
            else
            {
                barcodeEdit = (barcode.GetEditBarcode(editMode, page) as EditBarcode);
            }

            // An edit result of Error stops generation with the edit's own message, before any
            // parameter is filled.
            if (barcodeEdit.Result == EditField.EditResultType.Error)
            {
                throw new InvalidOperationException(barcodeEdit.ErrorMessage);
            }

            // Only barcode types that IsExtensionOCRBarcode accepts get a second, OCR edit. For
            // all other types editBarcodeOCR stays null, and the EXTENSION case then falls back to
            // an empty value unless an OCR field command is given.
            bool isExtBarcode = LayoutItemBarcode.IsExtensionOCRBarcode(barcode.BarcodeType);
            EditField editBarcodeOCR;
            if (isExtBarcode)
            {
                if (page <= 0)
                {
                    editBarcodeOCR = barcode.GetEditBarcodeOCR(editMode);
                }
                else
                {
                    editBarcodeOCR = barcode.GetEditBarcodeOCR(editMode, page);
                }

                if (editBarcodeOCR.Result == EditField.EditResultType.Error)
                {
                    throw new InvalidOperationException(editBarcodeOCR.ErrorMessage);
                }
            }
            else
            {
                editBarcodeOCR = null;
            }

            // These edited bytes are the payload for FONT_DATA and also the default length for
            // DATA_LENGTH.
            byte[] barcodeData = barcodeEdit.Data;

            // セクション
			int section = barcode.Section;
			// A negative section skips the bounds check. IsInSection is asked separately for the
			// horizontal and vertical axes, and a false result on either one raises the error;
			// both flags are passed on so the message can name the failing axis.
			if (section >= 0)
			{
				bool isOutOfSliipX = barcode.IsInSection(section, false);
				bool isOutOfSliipY = barcode.IsInSection(section, true);

				// OutOfSliipはエラーとしてとして扱う
				if (   (isOutOfSliipX == false)
					|| (isOutOfSliipY == false))
				{
					string message = barcode.GetOutOfSheetMessage(true, true, isOutOfSliipX, isOutOfSliipY);
					throw new InvalidOperationException(message);
				}
			}

            // The format is chosen by barcode type and ratio; when no row matches, status 50302 is
            // thrown before any parameter is touched.
            PrinterCommandFormat commandFormat = GetCommandFormat(barcodeType, ratio);
            if (commandFormat == null)
            {
                int statusCode = 50302;

                // コマンド生成エラー '{0}'が発生しました。
                BuildStatus status = new BuildStatus(statusCode,
                                                     barcode,
                                                     ErrorMessage.CommandBuildErrorBody);
                throw new CommandFormatException(status);
            }
            else
            {
                // Parameters are filled in the order the format lists them. The values assigned
                // here are what commandFormat.FormatCommand reads when it builds the command
                // string.
                foreach (PrinterCommandParameter param in commandFormat.Parameters)
                {
                    switch (param.Name)
                    {
                        #region 座標
                        case ROTATE:
                            // 回転
                            int rotate = GetRotation(settings, barcode.Rotation);
                            param.Value = rotate;
                            break;

                        case VERTICAL:
                            // 垂直位置
                            param.Value = barcodeLocationPrinter.Y;
                            break;

                        case HORIZONTAL:
                            // 水平位置
                            param.Value = barcodeLocationPrinter.X;
                            break;
                        #endregion

                        #region 大きさ
                        case LARGE:
                            // 幅
                            param.Value = barcode.BarWidth;
                            break;

                        case HEIGHT:
                            // 高さ
                            param.Value = barcode.BarHeightDot;
                            break;

                        case NARROW_SPACE:
                            param.Value = barcode.NarrowSpace;
                            break;

                        case WIDE_SPACE:
                            param.Value = barcode.WideSpace;
                            break;

                        case NARROW_BAR:
                            param.Value = barcode.NarrowBar;
                            break;

                        case WIDE_BAR:
                            param.Value = barcode.WideBar;
                            break;
                        #endregion

                        #region テキスト
                        case DATA_LENGTH:
                            // Without a field length command, the length is the byte count of the
                            // edited data, e.g. 12 bytes gives 12. With one, the XML command is
                            // registered and the table's returned value is used instead.
                            if (string.IsNullOrEmpty(fieldLengthCommandBarcode))
                            {
                                param.Value = barcodeData.Length;
                            }
                            else
                            {
                                param.Value = binaryCommandTable.AddXml(fieldLengthCommandBarcode);
                            }
                            break;

                        case FONT_DATA:
                            // The edited bytes go into the table as binary unless a barcode field
                            // value command replaces them with XML.
                            if (string.IsNullOrEmpty(fieldValueCommandBarcode))
                            {
                                param.Value = binaryCommandTable.AddBinary(barcodeData);
                            }
                            else
                            {
                                param.Value = binaryCommandTable.AddXml(fieldValueCommandBarcode);
                            }
                            break;

                        case DESCRIPTION:
							// The OCR description text comes from the printer font selected by
							// OCRPrinterFontNo, not from the edit result.
							string ocrCommand = barcode.PrinterInfo.GetFont(barcode.OCRPrinterFontNo).BarcodeOCRCommand;
							param.Value = binaryCommandTable.AddString(ocrCommand);
                            break;

                        case EXTENSION:
                            // The order of preference is an explicit OCR field command, then the
                            // edited OCR text for extension-OCR types, then an empty string.
                            if (! string.IsNullOrEmpty(fieldValueCommandOcr))
                            {
                                param.Value = binaryCommandTable.AddXml(fieldValueCommandOcr);
                            }
                            else if (editBarcodeOCR != null)
                            {
                                param.Value = binaryCommandTable.AddString(editBarcodeOCR.Text);
                            }
                            else
                            {
                                param.Value = string.Empty;
                            }
                            break;
                        #endregion

                        default:
                        {
                            // Any parameter tag not handled above stops generation with status
                            // 50398, so no command is returned while a parameter is left
                            // unassigned.
                            int statusCode = 50398;

                            // コマンド生成エラー '{0}'が発生しました。
                            BuildStatus status = new BuildStatus(statusCode,
                            barcode,
                            ErrorMessage.CommandBuildErrorBody);
                            throw new CommandFormatException(status);
                        }
                    }
                }

                // This is reached only after every parameter in the format has been assigned.
                string command = commandFormat.FormatCommand();
                return command;
            }
        }

        /// <summary>
        /// バーコード比をもとにコマンドフォーマットを抽出する
        /// </summary>
        /// <param name="barcodeType">バーコードタイプ</param>
        /// <param name="ratio">バーコード比</param>
        /// <returns>コマンドフォーマット</returns>
        protected PrinterCommandFormat GetCommandFormat(
            BarcodeTypes barcodeType, BarcodeRatio ratio)
        {
            PrinterCommandFormat format;

            // The filter uses DataTable.Select expression syntax. Both enums are inserted by name,
            // so BarcodeRatio.Ratio1_3, for example, produces Ratio = 'Ratio1_3'. InvariantCulture
            // keeps the text the same on every system locale.
            string SQL = "Type = '{0}' And Ratio = '{1}'";
            string filter = string.Format(CultureInfo.InvariantCulture,
                                          SQL,
                                          barcodeType.ToString(),
                                          ratio);
            DataRow[] rows = mCommand.Select(filter);
            // When several rows match, the first row in the array returned by Select supplies the
            // format.
            if (rows.Length > 0)
            {
                format = PrinterCommand.GetCommandFormat(rows[0]);
            }
            else
            {
                format = null;
            }

            return format;
        }
    }
}
