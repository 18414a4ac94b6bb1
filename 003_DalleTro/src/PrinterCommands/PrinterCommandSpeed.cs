/*
 * Builds the print-speed header command from the layout's speed setting. FormatSubstitutionCommand
 * builds a version whose speed slot holds a caller-given string instead. Both methods return null
 * when the printer has no speed format. Both throw CommandFormatException when the format contains
 * any parameter other than SPEED.
 */
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Edit;
using System.Data;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// 速度設定のコマンドを作成するクラスです。
    /// </summary>
    public class PrinterCommandSpeed : PrinterCommand
    {
        #region - 内部変数 -
        /// <summary>
        /// 速度設定文字列を表します。
        /// </summary>
        private const string SPEED = "SPEED";

        #endregion

        #region - メソッド -
        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        public PrinterCommandSpeed(DataTable dataCommand) : base(dataCommand)
        {
        }

        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        /// <param name="layout">レイアウト</param>
        /// <param name="binaryCommandTable">バイナリデータテーブル</param>
        public string FormatCommand(Layout layout, BinaryCommandTable binaryCommandTable)
        {
            PrinterCommandFormat printerCommandFormat = GetCommandFormat();
            if (printerCommandFormat == null)
            {
                // No format means no speed command, and the null is returned to the caller rather
                // than raised as an error.
                return null;
            }

            LayoutSettings settings = layout.Settings;
            PrinterInfo printerInfo = settings.PrinterInfo;

            foreach (PrinterCommandParameter parameter in printerCommandFormat.Parameters)
            {
                switch (parameter.Name)
                {
                    case SPEED:
                        // settings.Speed is used as an index into the printer's Speeds list. That
                        // entry's command string is registered in the binary table, and the
                        // parameter holds what AddString returns.
                        string speedCommand = printerInfo.OperationInfo.Speeds[settings.Speed].Command;
                        parameter.Value = binaryCommandTable.AddString(speedCommand);
                        break;

                    // SPEED is the only accepted parameter; any other name stops the build.
                    default:
                        int errorNo = 10098;
                        BuildStatus status = new BuildStatus(errorNo, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                        throw new CommandFormatException(status);
                }
            }

            string command = printerCommandFormat.FormatCommand();
            return command;
        }

        /// <summary>
        /// 置換コマンドをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        /// <param name="substitutionString">置換文字列</param>
        public string FormatSubstitutionCommand(string substitutionString)
        {
            PrinterCommandFormat printerCommandFormat = GetCommandFormat();
            if (printerCommandFormat == null)
            {
                // Same rule as FormatCommand: a printer without a speed format gets null.
                return null;
            }

            foreach (PrinterCommandParameter parameter in printerCommandFormat.Parameters)
            {
                switch (parameter.Name)
                {
                    case SPEED:
                        // The substitution string is written as is, without going through the
                        // binary table, unlike the normal command above.
                        parameter.Value = substitutionString;
                        break;

                    default:
                        // As in FormatCommand, an unexpected parameter name aborts with a header
                        // build error.
                        int errorNo = 10098;
                        BuildStatus status = new BuildStatus(errorNo, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                        throw new CommandFormatException(status);
                }
            }

            string command = printerCommandFormat.FormatCommand();
            return command;
        }
        #endregion
    }
}
