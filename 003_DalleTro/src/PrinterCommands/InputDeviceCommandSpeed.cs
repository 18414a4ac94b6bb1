/*
 * Produces one speed-setting confirmation command for each speed listed in the printer's operation
 * info, reusing a single command format. For each speed, the format's parameters are overwritten
 * with that speed's mm-per-second value and its command string, and then formatted. The returned
 * array therefore follows the order of the Speeds collection. When no format exists, the result is
 * an empty array instead of null or an exception.
 */
using System.Collections.Generic;
using System.Linq;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Edit;
using System.Data;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// 速度設定確認データ送信コマンドを作成するクラスです。
    /// </summary>
    public class InputDeviceCommandSpeed : PrinterCommand
    {
        #region - 内部変数 -
        /// <summary>
        /// 印刷速度を表します。
        /// </summary>
        private const string SPEED_VALUE = "SPEEDVALUE";

        /// <summary>
        /// 速度設定文字列を表します。
        /// </summary>
        private const string SETTING_VALUE = "SETTINGVALUE";

        #endregion

        #region - メソッド -
        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        public InputDeviceCommandSpeed(DataTable dataCommand) : base(dataCommand)
        {
        }

        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        /// <param name="layout">レイアウト情報</param>
        /// <param name="binaryCommandTable">バイナリデータテーブル</param>
        public string[] FormatCommand(Layout layout, BinaryCommandTable binaryCommandTable)
        {
            List<string> sendCommandTexts = new List<string>();

            PrinterCommandFormat printerCommandFormat = GetCommandFormat();
            // A null format yields an empty array, so callers get no commands rather than an
            // error.
            if (printerCommandFormat != null)
            {
                LayoutSettings settings = layout.Settings;
                PrinterInfo printerInfo = settings.PrinterInfo;

                foreach (PrinterSpeedInfo speedInfo in printerInfo.OperationInfo.Speeds)
                {
                    // The same parameter objects are reused across speeds. Each pass sets every
                    // parameter again before FormatCommand, because any name the switch does not
                    // handle throws.
                    foreach (PrinterCommandParameter parameter in printerCommandFormat.Parameters)
                    {
                        switch (parameter.Name)
                        {
                            case SPEED_VALUE:
                                // Example: with two listed speeds the loop sets SPEEDVALUE twice
                                // and formats twice, giving an array of two command strings.
                                parameter.Value = speedInfo.MmpsValue;
                                break;

                            case SETTING_VALUE:
                                // The speed's command string goes through the binary table, and
                                // the parameter keeps the value AddString returns.
                                parameter.Value = binaryCommandTable.AddString(speedInfo.Command);
                                break;

                            default:
                                int errorNo = 50098;
                                BuildStatus status = new BuildStatus(errorNo, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                                throw new CommandFormatException(status);
                        }
                    }
                    string command = printerCommandFormat.FormatCommand();
                    sendCommandTexts.Add(command);
                }
            }
            return sendCommandTexts.ToArray();
        }
        #endregion
    }
}
