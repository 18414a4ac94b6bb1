/*
 * Builds the printer command text for the speed-switch setting of a layout. FormatCommand takes
 * the command format from the base class and fills each named parameter. The values come from the
 * printer's speed command, a fixed placeholder, the layout's selected speed and the input device's
 * speed list. Each value is registered in the shared binary command table as it goes, and then the
 * format assembles the final text. Any parameter name it does not know raises a
 * CommandFormatException.
 */
namespace DalleTro.PrinterCommands
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using DalleTro.CommandBuilder;
    using DalleTro.Elements;
    using DalleTro.PrinterInfos;

    /// <summary>
    /// 速度切替コマンド
    /// </summary>
    public class InputDeviceCommandSpeedSettings : PrinterCommand
    {
        /// <summary>
        /// コマンドのパラメータ名
        /// </summary>
        private const string COMMAND = "COMMAND";

        /// <summary>
        /// 置換文字のパラメータ名
        /// </summary>
        private const string SUBSTITUTION_STRING = "SUBSTITUTIONSTRING";

        /// <summary>
        /// デフォルト値のパラメータ名
        /// </summary>
        private const string DEFAULT_VALUE = "DEFAULTVALUE";

        /// <summary>
        /// 速度リストのパラメータ名
        /// </summary>
        private const string SPEED_LIST = "SPEEDLIST";

        /// <summary>
        /// InputDeviceCommandSpeedSettings のインスタンスを初期化します。
        /// </summary>
        /// <param name="dataCommand">文字列データ</param>
        public InputDeviceCommandSpeedSettings(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        /// <summary>
        /// 速度を実装するコマンドを作成します。
        /// </summary>
        /// <param name="layout">用紙設定</param>
        /// <param name="binaryCommandTable">バイナリコマンドのテーブル</param>
        /// <returns>速度を実装するコマンド</returns>
        public string FormatCommand(DalleTro.Elements.Layout layout, BinaryCommandTable binaryCommandTable)
        {
            PrinterCommandFormat type = GetCommandFormat();
            if (type == null)
            {
                // Unlike the barcode builders, a missing format is not an error here. The caller
                // receives null, and nothing is registered in the binary command table.
                return null;
            }

            //固定値の情報を取得
            LayoutSettings settings = layout.Settings;
            PrinterInfo printerInfo = settings.PrinterInfo;
            PrinterOperationInfo operationInfo = printerInfo.OperationInfo;
            InputDeviceInfo inputDeviceInfo = settings.InputDeviceInfo;

            //固定値
            string replaceString = "{speed}";
            foreach (PrinterCommandParameter parameter in type.Parameters)
            {
                switch (parameter.Name)
                {
                    case COMMAND:
                        PrinterCommandSpeed commandSpeed = printerInfo.CommandSpeed;
                        string formatText = commandSpeed.FormatSubstitutionCommand(replaceString);
                        // An empty formatted command stops the build with a CommandFormatException
                        // that carries its own error code. No value has been set for this
                        // parameter at that point.
                        if (String.IsNullOrEmpty(formatText))
                        {
                            int commandErrorCode = 50002;
                            BuildStatus commandStatus = new BuildStatus(commandErrorCode, string.Empty, DalleTro.Language.ErrorMessage.CommandBuildErrorHeader);
                            throw new CommandFormatException(commandStatus);
                        }

                        // The value stored in the parameter is whatever the binary command table
                        // returns for the registered command; the same applies to AddString below.
                        parameter.Value = binaryCommandTable.AddCommand(formatText);
                        break;
                    case SUBSTITUTION_STRING:
                        parameter.Value = binaryCommandTable.AddString(replaceString);
                        break;
                    case DEFAULT_VALUE:
                        // With speed disabled the parameter gets null. Otherwise the entry of
                        // Speeds selected by settings.Speed supplies the command that is
                        // registered as a string.
                        if (settings.IsSpeedEnabled)
                        {
                            string command = operationInfo.Speeds[settings.Speed].Command;
                            parameter.Value = binaryCommandTable.AddString(command);
                        }
                        else
                        {
                            parameter.Value = null;
                        }

                        break;
                    case SPEED_LIST:
                        InputDeviceCommandSpeed inputDeviceSpeed = inputDeviceInfo.CommandSpeed;
                        // The input device returns the speed commands as separate pieces, which
                        // are joined in order with no separator into a single parameter value. It
                        // receives the same layout and binary table, so it can register its own
                        // entries.
                        IList<string> speedCommand = inputDeviceSpeed.FormatCommand(layout, binaryCommandTable);
                        StringBuilder buffer = new StringBuilder();
                        foreach (string s in speedCommand)
                        {
                            buffer.Append(s);
                        }

                        parameter.Value = buffer.ToString();
                        break;
                    default:
                        // Reached for any parameter name in the format that this class does not
                        // fill.
                        int buildErrorCode = 50098;
                        BuildStatus status = new BuildStatus(buildErrorCode, string.Empty, DalleTro.Language.ErrorMessage.CommandBuildErrorHeader);
                        throw new CommandFormatException(status);
                }
            }

            // The format builds the text from the parameter values set above, which were filled in
            // the format's own parameter order.
            string commandText = type.FormatCommand();
            return commandText;
        }
    }
}
