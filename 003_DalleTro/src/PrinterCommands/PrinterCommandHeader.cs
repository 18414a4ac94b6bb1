/*
 * Builds the header command strings for a layout from the command-format rows held by the base
 * class. FormatCommand asks GetCommandFormat which rows apply. Optional rows are filtered by the
 * caller's flags and by whether the layout settings carry sheet-type or label-subtype commands.
 * FormatCommand then fills every parameter of each chosen format from the layout settings, printer
 * info and input-device info, and renders one string per format in row order. Speed, depth,
 * sheet-size and position-correction sub-commands come from their own formatters, which share the
 * caller's BinaryCommandTable. A parameter name the switch does not recognise aborts the whole
 * build.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Resources;

using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// The string constants below are the parameter names that FormatCommand matches. Each must
    /// equal a parameter name used in the command table, because any other name reaches the default
    /// branch and fails the build with code 10098.
    /// </summary>
    public class PrinterCommandHeader : PrinterCommand
    {
        private const string Rotation0 = "Rotation0";
        private const string Rotation90 = "Rotation90";
        private const string Rotation180 = "Rotation180";
        private const string Rotation270 = "Rotation270";
        private const string AvailableXDotPlus1_5mm = "AvailableXDotPlus1_5mm";
        private const string AvailableYDotPlus1_5mm = "AvailableYDotPlus1_5mm";
        private const string SpeedCommand = "SpeedCommand";
        private const string DepthCommand = "DepthCommand";
        private const string SheetSizeCommand = "SheetSizeCommand";
        private const string PositionCorrectionCommand = "PositionCorrectionCommand";
        private const string SensorType = "SensorType";
        private const string ImarkBehavior = "ImarkBehavior";
        private const string CutPositionSign = "CutPositionSign";
        private const string CutPosition = "CutPosition";
        private const string SheetType = "SheetType";
        private const string LabelSubType = "LabelSubType";

        #region Constructors

        /// <summary>
        /// The DataTable is handed to the base class, and GetCommandFormat later enumerates it
        /// through mCommand.
        /// </summary>
        public PrinterCommandHeader(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns one string per applicable format, in the order GetCommandFormat yields them.
        /// extendedCommand lets the input-device formatters (speed, depth, variable sheet size,
        /// position correction) take part. isHeadLabel, isTailLabel and editMode are forwarded to
        /// the sheet-size formatter, and editMode also goes to the coordinate mapping.
        /// </summary>
        public string[] FormatCommand(bool extendedCommand,
            bool sensorType, bool imarkBehavior, bool sortMark, bool nonCommercialUse,
            ProjectLayout projectLayout,
            Layout layout, BinaryCommandTable binaryCommandTable,
            bool isHeadLabel, bool isTailLabel, LayoutItem.EditMode editMode)
        {
            List<string> layoutCmdStrings = new List<string>();
            LayoutSettings layoutSettings = layout.Settings;
            PrinterInfo printerInfo = layoutSettings.PrinterInfo;
            PrinterOperationInfo printerOperationInfo = printerInfo.OperationInfo;
            PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
            InputDeviceInfo inputDeviceInfo = layoutSettings.InputDeviceInfo;

            // Runs before any format is selected or filled, so the sensor and i-mark command
            // values read later come from settings that have already been validated.
            layoutSettings.ValidateSensorType();

            // コマンド先頭に格納する、レイアウトが印刷可能フォーマットか判定するためのコマンドを取得します。
            PrinterCommandFormat[] commandFormats = this.GetCommandFormat(
                sensorType, imarkBehavior, sortMark, nonCommercialUse, layoutSettings);

            // A null result stops the build with error code 10002. An empty array instead skips
            // both loops and returns an empty result.
            if (commandFormats == null)
            {
                int errCode = 10002;
                BuildStatus bs = new BuildStatus(errCode, String.Empty,
                    ErrorMessage.CommandBuildErrorHeader);
                throw new CommandFormatException(bs);
            }

            // コマンドに設定する各値を格納する
            foreach (PrinterCommandFormat format in commandFormats)
            {
                // Each parameter's Value is written in place on the format object, so
                // format.FormatCommand below renders exactly the values assigned in this loop.
                foreach (PrinterCommandParameter parameter in format.Parameters)
                {
                    switch (parameter.Name)
                    {
                        // Each rotation parameter takes GetRotation's value for its own fixed
                        // angle, independent of the other three.
                        case Rotation0:
                            parameter.Value =
                                GetRotation(layoutSettings, RotationTypes.Rotation0);
                            break;
                        case Rotation90:
                            parameter.Value =
                                GetRotation(layoutSettings, RotationTypes.Rotation90);
                            break;
                        case Rotation180:
                            parameter.Value =
                                GetRotation(layoutSettings, RotationTypes.Rotation180);
                            break;
                        case Rotation270:
                            parameter.Value =
                                GetRotation(layoutSettings, RotationTypes.Rotation270);
                            break;
                        case AvailableXDotPlus1_5mm:
                            // Takes the left domain edge in mm, clamps negatives to zero, and adds
                            // 1.5 mm. For example, DomainLeft -2 gives 0 + 1.5 = 1.5 mm, and
                            // DomainLeft 3 gives 4.5 mm, before conversion to dots.
                            decimal availableXMmPlus1_5mm =
                                Math.Max(0m, layoutSettings.DomainLeft) + 1.5m;

                            int availableXDotPlus1_5mm =
                                printerBasicInfo.MmToDot((float)availableXMmPlus1_5mm);

                            Point availableXPlus1_5mm = new Point(availableXDotPlus1_5mm, 0);
                            // The dot offset is converted from layout coordinates into command
                            // coordinates for the current edit mode, and only the X component is
                            // used.
                            Point availableCommandXPlus1_5mm =
                                layoutSettings.CalculateCommandLocation(
                                    availableXPlus1_5mm, -1, editMode);
                            // Clamped so the parameter is at least 1, even when the mapped
                            // coordinate is zero or negative.
                            parameter.Value = Math.Max(1, availableCommandXPlus1_5mm.X);
                            break;

                        case AvailableYDotPlus1_5mm:
                            // Same derivation as the X case, using DomainTop and the Y component
                            // of the mapped point.
                            decimal availableYMmPlus1_5mm =
                                Math.Max(0m, layoutSettings.DomainTop) + 1.5m;
                            int availableYDotPlus1_5mm =
                                printerBasicInfo.MmToDot((float)availableYMmPlus1_5mm);

                            Point availableYPlus1_5mm = new Point(0, availableYDotPlus1_5mm);
                            Point availableCommandYPlus1_5mm =
                                layoutSettings.CalculateCommandLocation(
                                    availableYPlus1_5mm, -1, editMode);

                            parameter.Value = Math.Max(1, availableCommandYPlus1_5mm.Y);
                            break;

                        // Speed is emitted only when the printer lists at least one speed. With
                        // extendedCommand the input device's formatter is tried first. If that
                        // yields null or empty and speed is enabled in the layout, the printer's
                        // own speed formatter is used. When neither applies, the parameter is set
                        // to null.
                        case SpeedCommand:
                            string speedCommand = null;

                            if (printerOperationInfo.Speeds.Count > 0)
                            {
                                if (extendedCommand)
                                {
                                    InputDeviceCommandSpeedSettings commandSpeedSettings =
                                        inputDeviceInfo.CommandSpeedSettings;

                                    speedCommand =
                                        commandSpeedSettings.FormatCommand(
                                            layout, binaryCommandTable);
                                }

                                if (String.IsNullOrEmpty(speedCommand) &&
                                    layout.Settings.IsSpeedEnabled)
                                {
                                    PrinterCommandSpeed commandSpeed =
                                        printerInfo.CommandSpeed;

                                    speedCommand =
                                        commandSpeed.FormatCommand(
                                            layout, binaryCommandTable);
                                }
                            }

                            parameter.Value = speedCommand;
                            break;

                        // Depth follows the same fallback as speed: an input-device formatter is
                        // tried first, then the printer formatter if depth is enabled, and the
                        // parameter is null when the printer lists no depths.
                        case DepthCommand:
                            string depthCommand = null;

                            if (printerOperationInfo.Depths.Count > 0)
                            {
                                if (extendedCommand)
                                {
                                    InputDeviceCommandDepthSettings commandDepthSettings =
                                        inputDeviceInfo.CommandDepthSettings;

                                    depthCommand =
                                        commandDepthSettings.FormatCommand(
                                            layout, binaryCommandTable);
                                }

                                if (String.IsNullOrEmpty(depthCommand) &&
                                    layout.Settings.IsDepthEnabled)
                                {
                                    PrinterCommandDepth commandDepth =
                                        printerInfo.CommandDepth;

                                    depthCommand =
                                        commandDepth.FormatCommand(
                                            layout, binaryCommandTable);
                                }
                            }

                            parameter.Value = depthCommand;
                            break;

                        case SheetSizeCommand:
                            // The value is built from two parts. The first is the printer
                            // sheet-size command, which is always formatted. The second is an
                            // input-device command, added only for extended commands on
                            // variable-size journal sheets. Each non-empty part is registered in
                            // the binary command table, and the returned entries are concatenated
                            // with the printer part first.
                            string sheetSizeCommand;
                            string sheetSizeXmlCommand;

                            PrinterCommandSheetSize printerCommandSheetSize =
                                printerInfo.CommandSheetSize;

                            sheetSizeCommand = printerCommandSheetSize.FormatCommand(
                                layout, binaryCommandTable,
                                isHeadLabel, isTailLabel, editMode);

                            if (extendedCommand && (layoutSettings.SheetType == SheetTypes.JournalVariableSize))
                            {
                                InputDeviceCommandVariableSheetSize variableSheetSizeCommand =
                                    inputDeviceInfo.CommandVariableSheetSize;

                                sheetSizeXmlCommand =
                                    variableSheetSizeCommand.FormatCommand(layout, binaryCommandTable);
                            }
                            else
                            {
                                sheetSizeXmlCommand = null;
                            }

                            // Starts from null so the parameter stays null when both parts come
                            // out empty.
                            parameter.Value = null;

                            if (!String.IsNullOrEmpty(sheetSizeCommand))
                            {
                                parameter.Value = binaryCommandTable.AddCommand(sheetSizeCommand);                                
                            }

                            if (!String.IsNullOrEmpty(sheetSizeXmlCommand))
                            {
                                // When no printer sheet-size command was added, the value is
                                // seeded with an empty string so that the appended entry alone
                                // forms the value.
                                if (parameter.Value == null)
                                {
                                    parameter.Value = String.Empty;
                                }

                                // The device's output format decides whether the variable
                                // sheet-size text is registered as XML or as a plain command.
                                if (inputDeviceInfo.FormatInfo.OutputFormat == CommandOutputFormatTypes.Xml)
                                {
                                    parameter.Value += binaryCommandTable.AddXml(sheetSizeXmlCommand);
                                }
                                else
                                {
                                    parameter.Value += binaryCommandTable.AddCommand(sheetSizeXmlCommand);
                                }
                            }

                            break;

                        case PositionCorrectionCommand:

                            // The sheetSizeCommand local is reused here to hold the
                            // position-correction text. It stays null unless the printer supports
                            // position correction and extendedCommand is set.
                            sheetSizeCommand = null;

                            if (printerOperationInfo.IsAvailablePositionCorrection && extendedCommand)
                            {
                                InputDeviceCommandPositionCorrectionSettings cmdPositionCorrectionSetting;

                                cmdPositionCorrectionSetting =
                                    inputDeviceInfo.CommandPositionCorrectionSettings;

                                sheetSizeCommand =
                                    cmdPositionCorrectionSetting.FormatCommand(
                                        layout, binaryCommandTable);
                            }

                            parameter.Value = sheetSizeCommand;
                            break;


                        case SensorType:
                            // Sensor, i-mark, sheet-type and label-subtype parameters copy
                            // ready-made command values straight from the layout settings.
                            parameter.Value = layoutSettings.SensorCommand;
                            break;

                        case ImarkBehavior:
                            parameter.Value = layoutSettings.ImarkBehaviorCommand;
                            break;

                        case CutPositionSign:
                            // Labels always use "+". Other sheets get their sign from
                            // GetIncreaseDecrease, which depends on the print direction.
                            if (layoutSettings.IsLabel)
                            {
                                parameter.Value = "+";
                            }
                            else
                            {
                                parameter.Value = GetIncreaseDecrease(layoutSettings);
                            }
                            break;

                        case CutPosition:
                            // Labels send 0. Otherwise only the magnitude in dots is sent, and the
                            // sign travels separately in CutPositionSign. For example, a
                            // CutPosition of -3 mm is converted to dots and sent as a positive
                            // count.
                            if (layoutSettings.IsLabel)
                            {
                                parameter.Value = 0;
                            }
                            else
                            {
                                parameter.Value = Math.Abs(printerBasicInfo.MmToDot((float)layoutSettings.CutPosition));
                            }
                            break;

                        case SheetType:
                            parameter.Value = layoutSettings.SheetTypeCommand;
                            break;

                        case LabelSubType:
                            parameter.Value = layoutSettings.LabelSubTypeCommand;
                            break;

                        default:
                            // An unrecognised parameter name aborts the build with code 10098, so
                            // parameters added to the table must also get a case here.
                            int errCode = 10098;
                            BuildStatus bs = new BuildStatus(errCode, String.Empty,
                                ErrorMessage.CommandBuildErrorHeader);
                            throw new CommandFormatException(bs);
                    }
                }

                // Rendered only after every parameter of this format has been assigned.
                string layoutCmdString = format.FormatCommand();
                layoutCmdStrings.Add(layoutCmdString);
            }

            return layoutCmdStrings.ToArray();
        }

        #endregion

        #region For Proto

        /// <summary>
        /// Walks mCommand.Select() in order. A row whose Type is SensorType, ImarkBehavior,
        /// SortMark or NonCommercialUse is kept only when the matching flag is true. SheetType and
        /// LabelSubType rows are kept only when the settings hold a non-empty command of that kind.
        /// Every other Type value is always kept. Each kept row becomes a format through the
        /// single-row overload.
        /// </summary>
        protected PrinterCommandFormat[] GetCommandFormat(bool sensorType, bool imarkBehavior, bool sortMark, bool nonCommercialUse, LayoutSettings layoutSettings)
        {
            List<PrinterCommandFormat> printerCommandFormat = new List<PrinterCommandFormat>();
            bool isSheetTypeCommand = !String.IsNullOrEmpty(layoutSettings.SheetTypeCommand);
            bool isLabelSubTypeCommand = !String.IsNullOrEmpty(layoutSettings.LabelSubTypeCommand);
            foreach (DataRow row in this.mCommand.Select())
            {
                bool used;
                switch (Convert.ToString(row["Type"], CultureInfo.InvariantCulture))
                {
                    case "SensorType":
                        used = sensorType;
                        break;
                    case "ImarkBehavior":
                        used = imarkBehavior;
                        break;
                    case "SortMark":
                        used = sortMark;
                        break;
                    case "NonCommercialUse":
                        used = nonCommercialUse;
                        break;
                    case "SheetType":
                        used = isSheetTypeCommand;
                        break;
                    case "LabelSubType":
                        used = isLabelSubTypeCommand;
                        break;
                    default:
                        used = true;
                        break;
                }

                if (used)
                {
                    PrinterCommandFormat format = GetCommandFormat(row);
                    printerCommandFormat.Add(format);
                }
            }

            return printerCommandFormat.ToArray();
        }

        /// <summary>
        /// The members mirror the Type strings matched in GetCommandFormat, with Common standing
        /// for rows that are always included.
        /// </summary>
        public enum CommandHeaderType
        {
            Common,
            SensorType,
            ImarkBehavior,
            SortMark,
            NonCommercialUse,
            SheetType,
            LabelSubType
        }

        /// <summary>
        /// Forward printing maps a negative cut position to "-" and zero or positive to "+".
        /// Backward printing reverses this, so a CutPosition of -2 with Backward gives "+", and 0
        /// with Backward gives "-".
        /// </summary>
        public static string GetIncreaseDecrease(LayoutSettings layoutSettings)
        {
            string result;

            // 送り方向というものが増えた。
            // 背面送りの場合は、位置情報を大きくすると、用紙に近づき、単位が 1.5mmであるため、
            // プロジェクトで入力した値と逆になるので注意が必要
            if (layoutSettings.PrintDirection == PrintDirections.Backward)
            {
                result = (layoutSettings.CutPosition < 0m) ? "+" : "-";
            }
            else
            {
                result = (layoutSettings.CutPosition < 0m) ? "-" : "+";
            }

            return result;
        }

        #endregion

    }
}
