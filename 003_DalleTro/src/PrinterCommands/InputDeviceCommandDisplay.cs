/*
 * Builds the command text that sets what an input device's LCD shows, using the command table held
 * by the base class. Each FormatCommand overload picks one command format row by display mode
 * through GetCommandFormat. It then walks that format's parameters and fills each one from the
 * layout: fixed text is stored in the binary command table, field names become field numbers, and
 * position, length and fill values are copied. A missing format, an unresolved field or a
 * parameter name the switch does not handle raises CommandFormatException with a numbered
 * BuildStatus. Otherwise the filled format renders the final string.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.CommandBuilder;
using DalleTro.PrinterInfos;
using DalleTro.Language;

namespace DalleTro.PrinterCommands {
    public class InputDeviceCommandDisplay : PrinterCommand {
        /// <summary>
        /// Parameter names as they appear in the command table. Each LCD row N has fixed data,
        /// field number, display position, display length and SUPPLY entries, all ending in N.
        /// </summary>
        protected const string FIX_DATA_LCD1 = "FIXDATA1";
        protected const string FIELD_NO_LCD1 = "FIELDNO1";
        protected const string DISP_POS_LCD1 = "DISPPOS1";
        protected const string DISP_LENGTH_LCD1 = "DISPLENGTH1";
        protected const string SUPPLY_LCD1 = "SUPPLY1";
        protected const string FIX_DATA_LCD2 = "FIXDATA2";
        protected const string FIELD_NO_LCD2 = "FIELDNO2";
        protected const string DISP_POS_LCD2 = "DISPPOS2";
        protected const string DISP_LENGTH_LCD2 = "DISPLENGTH2";
        protected const string SUPPLY_LCD2 = "SUPPLY2";
        protected const string FIX_DATA_LCD3 = "FIXDATA3";
        protected const string FIELD_NO_LCD3 = "FIELDNO3";
        protected const string DISP_POS_LCD3 = "DISPPOS3";
        protected const string DISP_LENGTH_LCD3 = "DISPLENGTH3";
        protected const string SUPPLY_LCD3 = "SUPPLY3";

        /// <summary>
        /// Parameter name handled only by the smart-display overload, which takes a mode value from
        /// the layout instead of per-row data.
        /// </summary>
        protected const string DisplayModeValue = "DisplayModeValue";

        /// <summary>
        /// The name of each member is matched as text against the Mode column of the command table,
        /// so renaming a member changes which row is found.
        /// </summary>
        public enum DisplayMode {
            Display1,
            Display2,
            Display3,
            Display12,
            Display13,
            Display23,
            Display123
        }

        public InputDeviceCommandDisplay(DataTable dataCommand)
            : base(dataCommand) {
        }

        /// <summary>
        /// Fills the command for a multi-row LCD display. Lines are read by fixed index 0, 1 and 2,
        /// and only when the chosen format asks for that row's parameters, so inputDisplay.Lines
        /// needs at least as many entries as the highest row the format refers to.
        /// </summary>
        public string FormatCommand(LayoutInputDisplay inputDisplay, DisplayMode mode, ExtendedFieldList fieldList, BinaryCommandTable binaryCommandTable) {
            PrinterInfo printerInfo = inputDisplay.PrinterInfo;
            InputDeviceInfo inputInfo = inputDisplay.InputDeviceInfo;
            IList<LayoutInputDisplayLine> lines = inputDisplay.Lines;

            PrinterCommandFormat cmdFmt;

            cmdFmt = this.GetCommandFormat(mode);
            // A null format means the table has no row for this mode, which is reported as error
            // 41102.
            if (cmdFmt == null) {
                // エラー：該当条件を満たすコマンドが見つかりません
                int errNo = 41102;
                BuildStatus status = new BuildStatus(errNo, string.Empty, ErrorMessage.CommandBuildErrorExCommand);
                throw new CommandFormatException(status);
            }

            // The parameter set comes from the table row, not from the mode, so the switch must
            // know every name the row can hold. An unknown name falls to the default case and
            // aborts with 41198.
            foreach (PrinterCommandParameter param in cmdFmt.Parameters) {
                switch (param.Name) {
                    // LCD1 -- 1行目
                    case FIX_DATA_LCD1:
                        // The fixed text is passed together with the length of the matching LCD
                        // row from the device info before it is stored.
                        string text = printerInfo.PadRightByte(lines[0].Text, inputInfo.LcdInfo.LcdRows[0].Length);
                        // The parameter receives the value that AddString returns for the stored
                        // string, not the text itself.
                        param.Value = binaryCommandTable.AddString(text);
                        break;
                    case FIELD_NO_LCD1:
                        // A result of zero or less counts as not found and stops the build with
                        // 41131. Rows 2 and 3 use 41132 and 41133.
                        int fieldNo = fieldList.SearchFieldNo(lines[0].FieldName, FieldNode.Owner);
                        if (fieldNo <= 0) {
                            // エラー：該当条件を満たすコマンドが見つかりません
                            int errNo = 41131;
                            BuildStatus status = new BuildStatus(errNo, string.Empty, ErrorMessage.CommandBuildErrorExCommand);
                            throw new CommandFormatException(status);
                        }
                        param.Value = fieldNo;
                        break;
                    case DISP_POS_LCD1:
                        param.Value = lines[0].StartPos;
                        break;
                    case DISP_LENGTH_LCD1:
                        param.Value = lines[0].Count;
                        break;
                    case SUPPLY_LCD1:
                        // Filling goes into the command as its integer enum value.
                        param.Value = (int)lines[0].Filling;
                        break;
                    // LCD2 -- 2行目
                    case FIX_DATA_LCD2:
                        // Rows 2 and 3 repeat the row 1 handling with line indexes 1 and 2 and LCD
                        // rows 1 and 2.
                        string text_Lcd2 = printerInfo.PadRightByte(lines[1].Text, inputInfo.LcdInfo.LcdRows[1].Length);
                        param.Value = binaryCommandTable.AddString(text_Lcd2);
                        break;
                    case FIELD_NO_LCD2:
                        int fieldNo_Lcd2 = fieldList.SearchFieldNo(lines[1].FieldName, FieldNode.Owner);
                        if (fieldNo_Lcd2 <= 0) {
                            // エラー：該当条件を満たすコマンドが見つかりません
                            int errNo = 41132;
                            BuildStatus status = new BuildStatus(errNo, string.Empty, ErrorMessage.CommandBuildErrorExCommand);
                            throw new CommandFormatException(status);
                        }
                        param.Value = fieldNo_Lcd2;
                        break;
                    case DISP_POS_LCD2:
                        param.Value = lines[1].StartPos;
                        break;
                    case DISP_LENGTH_LCD2:
                        param.Value = lines[1].Count;
                        break;
                    case SUPPLY_LCD2:
                        param.Value = (int)lines[1].Filling;
                        break;
                    // LCD3 -- 3行目
                    case FIX_DATA_LCD3:
                        string text_Lcd3 = printerInfo.PadRightByte(lines[2].Text, inputInfo.LcdInfo.LcdRows[2].Length);
                        param.Value = binaryCommandTable.AddString(text_Lcd3);
                        break;
                    case FIELD_NO_LCD3:
                        int fieldNo_Lcd3 = fieldList.SearchFieldNo(lines[2].FieldName, FieldNode.Owner);
                        if (fieldNo_Lcd3 <= 0) {
                            // エラー：該当条件を満たすコマンドが見つかりません
                            int errNo = 41133;
                            BuildStatus status = new BuildStatus(errNo, string.Empty, ErrorMessage.CommandBuildErrorExCommand);
                            throw new CommandFormatException(status);
                        }
                        param.Value = fieldNo_Lcd3;
                        break;
                    case DISP_POS_LCD3:
                        param.Value = lines[2].StartPos;
                        break;
                    case DISP_LENGTH_LCD3:
                        param.Value = lines[2].Count;
                        break;
                    case SUPPLY_LCD3:
                        param.Value = (int)lines[2].Filling;
                        break;
                    default:
                        // エラー：該当条件を満たすコマンドが見つかりません
                        int errNo_Default = 41198;
                        BuildStatus status_Default = new BuildStatus(errNo_Default, string.Empty, ErrorMessage.CommandBuildErrorExCommand);
                        throw new CommandFormatException(status_Default);
                }
            }

            // This point is reached only when every parameter got a value, because any unhandled
            // name throws inside the loop.
            string retVal2 = cmdFmt.FormatCommand();

            return retVal2;
        }

        /// <summary>
        /// Fills the command for a smart display. It always uses the Display1 format row and needs
        /// only a field number and the layout's display mode, so the layout's lines are not read.
        /// </summary>
        public string FormatCommand(LayoutInputSmartDisplay inputDisplay, ExtendedFieldList fieldList, BinaryCommandTable binaryCommandTable) {
            PrinterInfo printerInfo = inputDisplay.PrinterInfo;
            InputDeviceInfo inputInfo = inputDisplay.InputDeviceInfo;

            PrinterCommandFormat cmdFmt;

            // Because the smart display reuses the Display1 row, that row's parameters must be
            // limited to FIELDNO1 and DisplayModeValue, or the default case throws 41198.
            cmdFmt = this.GetCommandFormat(DisplayMode.Display1);
            if (cmdFmt == null) {
                // エラー：該当条件を満たすコマンドが見つかりません
                int errNo = 41102;
                BuildStatus status = new BuildStatus(errNo, string.Empty, ErrorMessage.CommandBuildErrorExCommand);
                throw new CommandFormatException(status);
            }

            foreach (PrinterCommandParameter param in cmdFmt.Parameters) {
                switch (param.Name) {
                    case FIELD_NO_LCD1:
                        // Here the field name comes from the display itself rather than from a
                        // line, and the not-found case uses the same error 41131 as LCD row 1.
                        int fieldNo = fieldList.SearchFieldNo(inputDisplay.FieldName, FieldNode.Owner);
                        if (fieldNo <= 0) {
                            // エラー：該当条件を満たすコマンドが見つかりません
                            int errNo = 41131;
                            BuildStatus status = new BuildStatus(errNo, string.Empty, ErrorMessage.CommandBuildErrorExCommand);
                            throw new CommandFormatException(status);
                        }
                        param.Value = fieldNo;
                        break;
                    case DisplayModeValue:
                        // The layout's display mode is passed to the command as an integer.
                        param.Value = (int)inputDisplay.DisplayMode;
                        break;
                    default:
                        // エラー：該当条件を満たすコマンドが見つかりません
                        int errNo_Default = 41198;
                        BuildStatus status_Default = new BuildStatus(errNo_Default, string.Empty, ErrorMessage.CommandBuildErrorExCommand);
                        throw new CommandFormatException(status_Default);
                }
            }

            string retVal2 = cmdFmt.FormatCommand();

            return retVal2;
        }

        /// <summary>
        /// Returns the format built from the first table row whose Mode column equals the enum
        /// name. For example, Display12 builds the filter Mode = 'Display12'. Later matching rows
        /// are ignored, and no match returns null, which both callers turn into error 41102.
        /// </summary>
        protected PrinterCommandFormat GetCommandFormat(DisplayMode mode) {
            // Invariant culture keeps the filter text the same whatever the user's locale.
            String findCondition = String.Format(CultureInfo.InvariantCulture, "Mode = '{0}'", mode);
            // mCommand is the DataTable held by the base class. Select applies the filter
            // expression to its rows.
            DataRow[] rows = mCommand.Select(findCondition);
            if (rows.Length > 0) {
                return PrinterCommand.GetCommandFormat(rows[0]);
            }
            else {
                return null;
            }
        }
    }
}
