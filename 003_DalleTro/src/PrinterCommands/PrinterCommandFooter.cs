/*
 * Builds the trailing commands sent after a layout's print data, one string per applicable command
 * format row. GetCommandFormat filters the rows of the command table by their Type column against
 * three caller flags. FormatCommand then fills each format's named parameters from the layout
 * settings, printer info and input device info: rotation values, sizes converted from millimetres
 * to dots, the print quantity, and optional sheet-cut and ejection-cut sub-commands. Some values
 * are registered in the shared BinaryCommandTable, and the parameter receives what that table
 * returns. A parameter name without a case aborts the build with a CommandFormatException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.PrinterCommands
{
    /// <summary> 入力デバイスコマンド作成：後端 コマンドクラス </summary>
    public class PrinterCommandFooter : PrinterCommand
    {
        /// <summary> 入力デバイスコマンド作成：後端 種別 </summary>
        public enum CommandFooterType
        {
            /// <summary> 共通 </summary>
            Common,
            /// <summary> 終了移動量情報有り </summary>
            EndPosition,
            /// <summary> 印刷枚数情報有り </summary>
            Quantity,
            /// <summary> 非商用マーク情報有り </summary>
            NonCommercialUse,
        }

        ///<summary> 情報キー TAG名：回転0</summary>
        private const string Rotation0 = "Rotation0";
        ///<summary> 情報キー TAG名：回転90</summary>
        private const string Rotation90 = "Rotation90";
        ///<summary> 情報キー TAG名：回転180</summary>
        private const string Rotation180 = "Rotation180";
        ///<summary> 情報キー TAG名：回転270</summary>
        private const string Rotation270 = "Rotation270";
        ///<summary> 情報キー TAG名：用紙サイズY-裁断位置補正分(Dot数)</summary>
        private const string SheetSizeYDotMinus8 = "SheetSizeYDotMinus8";
        ///<summary> 情報キー TAG名：用紙中央(X方向Dot数)</summary>
        private const string HorizontalCenterDot = "HorizontalCenterDot";
        ///<summary> 情報キー TAG名：印刷可能範囲サイズX-1.5mm(Dot数)</summary>
        private const string SheetAvailableSizeXDotMinus1_5mm = "SheetAvailableSizeXDotMinus1_5mm";
        ///<summary> 情報キー TAG名：印刷可能範囲サイズY-1.5mm(Dot数)</summary>
        private const string SheetAvailableSizeYDotMinus1_5mm = "SheetAvailableSizeYDotMinus1_5mm";
        ///<summary> 情報キー TAG名：印刷枚数</summary>
        private const string Quantity = "Quantity";
        ///<summary> 情報キー TAG名：用紙カットコマンド</summary>
        private const string SheetCutCommand = "SheetCutCommand";
        ///<summary> 情報キー TAG名：排紙カットコマンド</summary>
        private const string EjectionCutCommand = "EjectionCutCommand";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCommand">データ</param>
        public PrinterCommandFooter(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        /// <summary>
        /// 入力デバイスコマンド作成：後端 文字列作成
        /// </summary>
        /// <param name="extendedCommand">コマンド拡張</param>
        /// <param name="endPosition">終了移動量情報有り</param>
        /// <param name="quantity">印刷枚数情報有り</param>
        /// <param name="nonCommercialUse">非商用マーク情報有り</param>
        /// <param name="layout">レイアウトデータ</param>
        /// <param name="page">印刷連結ページ(1=ページ1枚目、ページ2枚目)</param>
        /// <param name="pageCount">印刷連結ページ数</param>
        /// <param name="isHeadLabel">頭ラベルか</param>
        /// <param name="isTailLabel">尻尾ラベルか</param>
        /// <param name="isSetPrintEndLabel">セット印刷終了ラベルか</param>
        /// <param name="sheetCountValueCommand">用紙カット枚数設定コマンド</param>
        /// <param name="binaryCommandTable">バイナリコマンドテーブル</param>
        /// <param name="editMode">編集モード</param>
        /// <returns>後端コマンド</returns>
        public string[] FormatCommand(bool extendedCommand, bool endPosition, bool quantity, bool nonCommercialUse, Layout layout, int page, int pageCount, bool isHeadLabel, bool isTailLabel, bool isSetPrintEndLabel, string sheetCountValueCommand, BinaryCommandTable binaryCommandTable, LayoutItem.EditMode editMode)
        {
            // Collects one rendered string per applicable format, in the order the filtered
            // formats come back.
            List<string> commands = new List<string>();
            LayoutSettings layoutSettings = layout.Settings;
            PrinterInfo printerInfo = layoutSettings.PrinterInfo;
            PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
            PrinterOperationInfo printerOperationInfo = printerInfo.OperationInfo;
            InputDeviceInfo inputDeviceInfo = layoutSettings.InputDeviceInfo;

            // Formats come from rows whose Type matches a set flag, plus every row of any other
            // Type. A null result is reported as error 20002.
            PrinterCommandFormat[] commandFormats = GetCommandFormat(endPosition, quantity, nonCommercialUse);
            if (commandFormats == null)
            {
                int errorNumber = 20002;//２０００２…データベースからの取得に失敗しました。
                BuildStatus buildStatus = new BuildStatus(errorNumber, string.Empty, ErrorMessage.CommandBuildErrorFooter);
                throw new CommandFormatException(buildStatus);
            }
            foreach (PrinterCommandFormat commandFormat in commandFormats)
            {
                foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
                {
                    switch (parameter.Name)
                    {
                        case Rotation0:
                            // Each rotation tag gets the value PrinterCommand.GetRotation derives
                            // from the layout settings for that fixed rotation.
                            parameter.Value = PrinterCommand.GetRotation(layoutSettings, RotationTypes.Rotation0);
                            break;
                        case Rotation90:
                            parameter.Value = PrinterCommand.GetRotation(layoutSettings, RotationTypes.Rotation90);
                            break;
                        case Rotation180:
                            parameter.Value = PrinterCommand.GetRotation(layoutSettings, RotationTypes.Rotation180);
                            break;
                        case Rotation270:
                            parameter.Value = PrinterCommand.GetRotation(layoutSettings, RotationTypes.Rotation270);
                            break;
                        case SheetSizeYDotMinus8:
                            // The sheet height in mm for this edit mode is converted to dots and
                            // reduced by 8 dots, with 0 as the floor. For example, 400 dots gives
                            // 392, while 5 dots gives 0.
                            int sheetSizeYDotMinus8 = printerBasicInfo.MmToDot((float)layoutSettings.GetSheetSizeY(editMode));
                            parameter.Value = Math.Max(0, sheetSizeYDotMinus8 - 8);
                            break;
                        case HorizontalCenterDot:
                            // The horizontal centre is half the sheet width in dots, using integer
                            // division, so 801 dots gives 400.
                            int horizontalCenterDot = printerBasicInfo.MmToDot((float)layoutSettings.GetSheetSizeX());
                            parameter.Value = (horizontalCenterDot / 2);
                            break;
                        case SheetAvailableSizeXDotMinus1_5mm:
                            {
                                // The usable width is the smaller of the sheet width and the
                                // domain's right edge, minus 1.5 mm. With a 50 mm sheet and a
                                // right edge at 48 mm, this is 46.5 mm before conversion to dots.
                                decimal sheetAvailableSizeXMinus1_5mm = Math.Min(layoutSettings.SheetWidth, layoutSettings.DomainRight) - 1.5m;
                                int sheetAvailableSizeXDotMinus1_5mm = printerBasicInfo.MmToDot((float)sheetAvailableSizeXMinus1_5mm);
                                Point commandPoint1 = new Point(sheetAvailableSizeXDotMinus1_5mm, 0);
                                // The dot point is mapped into command coordinates for the last
                                // section (index SectionCount - 1). The X result is kept at 1 or
                                // more.
                                Point commandPoint2 = layoutSettings.CalculateCommandLocation(commandPoint1, (layoutSettings.SectionCount - 1), editMode);
                                parameter.Value = Math.Max(1, commandPoint2.X);
                            }
                            break;
                        case SheetAvailableSizeYDotMinus1_5mm:
                            {
                                // Same derivation as the X case, but from the sheet height and the
                                // domain's bottom edge. The mapped Y is taken and kept at 1 or
                                // more.
                                decimal sheetAvailableSizeYMinus1_5mm = Math.Min(layoutSettings.SheetHeight, layoutSettings.DomainBottom) - 1.5m;
                                int sheetAvailableSizeYDotMinus1_5mm = printerBasicInfo.MmToDot((float)sheetAvailableSizeYMinus1_5mm);
                                Point commandPoint1 = new Point(0, sheetAvailableSizeYDotMinus1_5mm);
                                Point commandPoint2 = layoutSettings.CalculateCommandLocation(commandPoint1, (layoutSettings.SectionCount - 1), editMode);
                                parameter.Value = Math.Max(1, commandPoint2.Y);
                            }
                            break;
                        case Quantity:
                            // A page of 0 or less means the output is not split into linked pages,
                            // so the layout's own quantity applies. On any linked page the
                            // quantity is fixed at 1.
                            if (page <= 0)
                            {
                                // Without a sheet count command, the quantity text is parsed as an
                                // invariant-culture integer. Text that does not parse, such as a
                                // blank field, is passed on as the raw string.
                                if (string.IsNullOrEmpty(sheetCountValueCommand))
                                {
                                    try
                                    {
                                        parameter.Value = int.Parse(layout.ItemPrintQuantity.Text, CultureInfo.InvariantCulture);
                                    }
                                    catch
                                    {
                                        parameter.Value = layout.ItemPrintQuantity.Text;
                                    }
                                }
                                else
                                {
                                    // Otherwise the sheet count command is registered in the
                                    // binary command table, and the parameter takes the value
                                    // AddXml returns.
                                    parameter.Value = binaryCommandTable.AddXml(sheetCountValueCommand);
                                }
                            }
                            else
                            {
                                parameter.Value = 1;
                            }
                            break;
                        case SheetCutCommand:
                            {
                                string sheetCutCommand = null;
                                // A sheet cut is emitted only when the printer supports it;
                                // otherwise the parameter is set to null.
                                if (printerOperationInfo.IsAvailableSheetCut)
                                {
                                    // With extended commands, the input device's own sheet cut
                                    // settings are tried first. An empty or null result falls back
                                    // to the printer's sheet cut command, which also receives the
                                    // page and label context.
                                    if (extendedCommand)
                                    {
                                        InputDeviceCommandSheetCutSettings commandSheetCutSettings = inputDeviceInfo.CommandSheetCutSettings;
                                        sheetCutCommand = commandSheetCutSettings.FormatCommand(layout, binaryCommandTable);
                                    }
                                    if (string.IsNullOrEmpty(sheetCutCommand))
                                    {
                                        PrinterCommandSheetCut commandSheetCut = printerInfo.CommandSheetCut;
                                        sheetCutCommand = commandSheetCut.FormatCommand(layout, page, pageCount, isHeadLabel, isTailLabel, isSetPrintEndLabel, binaryCommandTable);
                                    }
                                }
                                parameter.Value = sheetCutCommand;
                            }
                            break;
                        case EjectionCutCommand:
                            {
                                string ejectionCutCommand = null;
                                // Ejection cut follows the same support check and extended-first
                                // order as sheet cut. Whether the printer fallback is used is then
                                // decided by the rules below.
                                if (printerOperationInfo.IsAvailableEjectionCut)
                                {
                                    if (extendedCommand)
                                    {
                                        InputDeviceCommandEjectionCutSettings commandEjectionCutSettings = inputDeviceInfo.CommandEjectionCutSettings;
                                        ejectionCutCommand = commandEjectionCutSettings.FormatCommand(layout, binaryCommandTable);
                                    }
                                    if (string.IsNullOrEmpty(ejectionCutCommand))
                                    {
                                        // Starts from the layout's ejection cut setting, then
                                        // clears it on linked pages that do not meet the cut
                                        // conditions.
                                        bool isEjectionCut = layoutSettings.EjectionCut;
                                        if (0 < page)
                                        {
                                            // The flag is cleared unless this is the last page of
                                            // a positive page count and not a head label. For
                                            // example, page 2 of 3 is cleared, while page 3 of 3
                                            // goes on to the next checks.
                                            if (pageCount <= 0
                                                || (page != pageCount)
                                                || isHeadLabel)
                                            {
                                                isEjectionCut = false;
                                            }
                                            else if (layoutSettings.IsTailLabel
                                                && (!isTailLabel))
                                            {
                                                // When the layout uses tail labels, only the tail
                                                // label itself keeps the ejection cut.
                                                isEjectionCut = false;
                                            }
                                            else if (layoutSettings.IsSetPrint
                                                && !(layoutSettings.IsTailLabel)
                                                && (!isSetPrintEndLabel))
                                            {
                                                // For set printing without tail labels, only the
                                                // set-print end label keeps the ejection cut.
                                                isEjectionCut = false;
                                            }
                                        }
                                        //自動排紙カットの有無
                                        if (!extendedCommand
                                            || (0 < page))
                                        {
                                            // When not extended, or on a linked page, a printer
                                            // with automatic ejection cut also needs the layout's
                                            // IsEnabledEjectionCut. An extended command on an
                                            // unlinked page skips this extra check.
                                            if (isEjectionCut && printerInfo.OperationInfo.AutoEjectionCut)
                                            {
                                                isEjectionCut = isEjectionCut && layoutSettings.IsEnabledEjectionCut;
                                            }
                                        }
                                        if (isEjectionCut)
                                        {
                                            PrinterCommandEjectionCut commandEjectionCut = printerInfo.CommandEjectionCut;
                                            // The printer's ejection cut command is formatted only
                                            // when the flag survived every check; otherwise the
                                            // parameter stays null.
                                            ejectionCutCommand = commandEjectionCut.FormatCommand(layout, binaryCommandTable);
                                        }
                                    }
                                }
                                parameter.Value = ejectionCutCommand;
                            }
                            break;
                        default:
                            {
                                // A parameter name with no case stops the whole footer build with
                                // error 20098, so every tag in a selected footer format must be
                                // handled in this switch.
                                int errorNumber = 20098;//２００９８…プロパティの関連付けに失敗しました。
                                BuildStatus buildStatus = new BuildStatus(errorNumber, string.Empty, ErrorMessage.CommandBuildErrorFooter);
                                throw new CommandFormatException(buildStatus);
                            }
                    }
                }

                // Each format is rendered only after all its parameters are set.
                string command = commandFormat.FormatCommand();
                commands.Add(command);
            }

            return commands.ToArray();
        }

        /// <summary>
        /// 入力デバイスコマンド作成：後端コマンド書式取得
        /// </summary>
        /// <param name="endPosition">終了移動量情報有り</param>
        /// <param name="quantity">印刷枚数情報有り</param>
        /// <param name="nonCommercialUse">非商用マーク情報有り</param>
        /// <returns>コマンド書式</returns>
        protected PrinterCommandFormat[] GetCommandFormat(bool endPosition, bool quantity, bool nonCommercialUse)
        {
            List<PrinterCommandFormat> commandFormats = new List<PrinterCommandFormat>();
            // Select with no filter returns every row of the command table passed to the
            // constructor.
            DataRow[] rows = mCommand.Select();
            foreach (DataRow row in rows)
            {
                bool isAdd;
                // Type is compared as text to the enum member names, case-sensitively. Common, a
                // missing Type or any unrecognised Type falls to the final branch and is always
                // included.
                string type = Convert.ToString(row["Type"], CultureInfo.InvariantCulture);
                if (type == CommandFooterType.EndPosition.ToString())//終了移動量情報有り
                {
                    isAdd = endPosition;
                }
                else if (type == CommandFooterType.Quantity.ToString())//印刷枚数情報有り
                {
                    isAdd = quantity;
                }
                else if (type == CommandFooterType.NonCommercialUse.ToString())//非商用マーク情報有り
                {
                    isAdd = nonCommercialUse;
                }
                else//共通
                {
                    isAdd = true;
                }

                if (isAdd)
                {
                    // Builds the format for one row through the base class overload that takes a
                    // DataRow, keeping row order.
                    PrinterCommandFormat commandFormat = GetCommandFormat(row);
                    commandFormats.Add(commandFormat);
                }
            }

            return commandFormats.ToArray();
        }
    }
}
