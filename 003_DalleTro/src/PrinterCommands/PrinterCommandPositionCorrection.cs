/*
 * Fills a two-parameter position-correction command, one parameter horizontal and one vertical,
 * and renders it as text. FormatCommand writes fixed correction values as signed strings
 * registered in the binary command table. FormatSubstitutionCommand puts caller-supplied strings
 * straight into the same two parameters. Both return null when no command format is available and
 * raise error 10098 for any other parameter name.
 */
using System.Data;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.Language;

namespace DalleTro.PrinterCommands
{
    /// <summary> 入力デバイスコマンド作成：位置補正 コマンドクラス </summary>
    public class PrinterCommandPositionCorrection : PrinterCommand
    {
        ///<summary> 情報キー TAG名：水平位置補正量</summary>
        private const string HORIZONTAL_POSITION_CORRECTION = "HORIZONTALPOSITIONCORRECTION";
        ///<summary> 情報キー TAG名：垂直位置補正量</summary>
        private const string VERTICAL_POSITION_CORRECTION = "VERTICALPOSITIONCORRECTION";
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCommand">データ</param>
        public PrinterCommandPositionCorrection(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        /// <summary>
        /// 入力デバイスコマンド作成：位置補正 文字列作成
        /// </summary>
        /// <param name="layout">レイアウトデータ</param>
        /// <returns>位置補正コマンド</returns>
        public string FormatCommand(Layout layout, BinaryCommandTable binaryCommandTable)
        {
            // A null format makes the method return null rather than throw, leaving the caller to
            // handle the absent command.
            PrinterCommandFormat commandFormat = GetCommandFormat();
            if (commandFormat == null)
            {
                return null;
            }
            LayoutSettings layoutSettings = layout.Settings;
            PrinterInfo printerInfo = layoutSettings.PrinterInfo;
            foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
            {
                switch (parameter.Name)
                {
                    case HORIZONTAL_POSITION_CORRECTION:
                        // The horizontal correction is fixed at 0 here, so the string built below
                        // is always "+0".
                        int horizontalPositionCorrection = 0;
                        string horizontalPositionCorrectionString = horizontalPositionCorrection.ToString();
                        // Non-negative values get an explicit plus sign; a negative value would
                        // already carry its minus sign from ToString.
                        if (horizontalPositionCorrection >= 0)
                        {
                            horizontalPositionCorrectionString = "+" + horizontalPositionCorrectionString;
                        }
                        // The signed text is stored in the binary command table, and the parameter
                        // receives the value AddString returns, not the text itself.
                        parameter.Value = binaryCommandTable.AddString(horizontalPositionCorrectionString);
                        break;
                    case VERTICAL_POSITION_CORRECTION:
                        // The vertical correction goes through the same steps and also yields
                        // "+0".
                        int verticalPositionCorrection = 0;
                        string verticalPositionCorrectionString = verticalPositionCorrection.ToString();
                        if (verticalPositionCorrection >= 0)
                        {
                            verticalPositionCorrectionString = "+" + verticalPositionCorrectionString;
                        }
                        parameter.Value = binaryCommandTable.AddString(verticalPositionCorrectionString);
                        break;
                    default:
                        {
                            // Any other parameter name raises error 10098 with the header build
                            // error message.
                            int errorNumber = 10098;//１００９８…プロパティの関連付けに失敗しました。
                            BuildStatus buildStatus = new BuildStatus(errorNumber, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                            throw new CommandFormatException(buildStatus);
                        }
                }
            }
            return commandFormat.FormatCommand();
        }

        /// <summary>
        /// 入力デバイスコマンド作成：位置補正 文字列作成
        /// </summary>
        /// <param name="horizontalSubstitutionString">水平置換文字列</param>
        /// <param name="verticalSubstitutionString">垂直置換文字列</param>
        /// <returns>位置補正コマンド</returns>
        public string FormatSubstitutionCommand(string horizontalSubstitutionString, string verticalSubstitutionString)
        {
            // Same format lookup and null return as FormatCommand.
            PrinterCommandFormat commandFormat = GetCommandFormat();
            if (commandFormat == null)
            {
                return null;
            }
            foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
            {
                switch (parameter.Name)
                {
                    case HORIZONTAL_POSITION_CORRECTION:
                        // Substitution strings are assigned as given, with no sign prefix and
                        // without going through the binary command table.
                        parameter.Value = horizontalSubstitutionString;
                        break;
                    case VERTICAL_POSITION_CORRECTION:
                        parameter.Value = verticalSubstitutionString;
                        break;
                    default:
                        {
                            int errorNumber = 10098;//１００９８…プロパティの関連付けに失敗しました。
                            BuildStatus buildStatus = new BuildStatus(errorNumber, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                            throw new CommandFormatException(buildStatus);
                        }
                }
            }
            return commandFormat.FormatCommand();
        }
    }
}
