/*
 * Builds the print-position correction command for a layout's printer. FormatCommand takes one
 * command format; if there is none it returns null instead of raising an error. Each parameter is
 * then filled by name. The command parameter gets the result of passing two placeholder strings to
 * the printer's FormatSubstitutionCommand. The two substitution-string parameters get those same
 * placeholders. The four limit parameters get the horizontal and vertical minimum and maximum from
 * the printer's operation info. Strings are registered in the BinaryCommandTable, and the value
 * each Add method returns becomes the parameter value. An unknown parameter name, or an empty
 * command sequence, ends the build with a CommandFormatException.
 */
using System.Data;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.PrinterCommands
{
    //***********************************************************************
    /// \ingroup LorveVel_cmd_api
    /// <summary>
    /// 印面位置補正コマンド書式
    /// </summary>
    //***********************************************************************
    public class InputDeviceCommandPositionCorrectionSettings : PrinterCommand
    {
        #region 定数定義
        /// <summary>コマンドパラメータ名</summary>
        private const string COMMAND = "COMMAND";

        /// <summary>水平補正置換文字列パラメータ名</summary>
        private const string HORIZONTAL_SUBSTITUTION_STRING = "HORIZONTALSUBSTITUTIONSTRING";

        /// <summary>水平補正最小値パラメータ名</summary>
        private const string HORIZONTAL_MIN_VALUE = "HORIZONTALMINVALUE";

        /// <summary>水平補正最大値パラメータ名</summary>
        private const string HORIZONTAL_MAX_VALUE = "HORIZONTALMAXVALUE";

        /// <summary>垂直補正置換文字列パラメータ名</summary>
        private const string VERTICAL_SUBSTITUTION_STRING = "VERTICALSUBSTITUTIONSTRING";

        /// <summary>垂直補正最小値パラメータ名</summary>
        private const string VERTICAL_MIN_VALUE = "VERTICALMINVALUE";

        /// <summary>垂直補正最大値パラメータ名</summary>
        private const string VERTICAL_MAX_VALUE = "VERTICALMAXVALUE";
        #endregion

        //*******************************************************************
        /// <summary>
        ///  コンストラクタ
        /// </summary>
        /// <param name="dataCommand">コマンドテーブル</param>
        //*******************************************************************
        public InputDeviceCommandPositionCorrectionSettings(DataTable dataCommand) : base(dataCommand)
        {
        }

        //*******************************************************************
        /// <summary>
        /// プリンタコマンド作成
        /// </summary>
        /// <param name="layout">レイアウト編集クラス</param>
        /// <param name="binaryCommandTable">置換文字列キャッシュ</param>
        /// <returns>作成したプリンタコマンド</returns>
        /// <exception cref="DalleTro.PrinterCommands.CommandFormatException 書式作成例外</exception>
        //*******************************************************************
        public string FormatCommand(Layout layout, BinaryCommandTable binaryCommandTable)
        {
            // A null format is handed back to the caller as a null command, not as an exception.
            PrinterCommandFormat commandFormat = GetCommandFormat();
            if (commandFormat == null)
            {
                return null;
            }

            // The printer info supplies both the correction command and its operation limits.
            LayoutSettings layoutSettings = layout.Settings;
            PrinterInfo printerInfo = layoutSettings.PrinterInfo;
            PrinterOperationInfo printerOperationInfo = printerInfo.OperationInfo;

            //切り替え文字列
            string horizontalSubstitutionString = "{horizontalPositionCorrection}";
            // Both placeholders are built once and shared by the COMMAND case and the
            // substitution-string cases. This keeps the command and the parameters that name its
            // placeholders in agreement.
            string verticalSubstitutionString = "{verticalPositionCorrection}";

            //取得したパラメータを書式に展開する
            foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
            {
                switch (parameter.Name)
                {
                    // An empty or null expanded command stops the build with code 50002, so an
                    // empty sequence is never registered.
                    case COMMAND:
                        PrinterCommandPositionCorrection positionCorrection = printerInfo.CommandPositionCorrection;
                        string commandSequence = positionCorrection.FormatSubstitutionCommand(
                                                    horizontalSubstitutionString, verticalSubstitutionString);
                        if (string.IsNullOrEmpty(commandSequence))
                        {
                            //印字コマンドnull
                            int nCode = 50002;
                            BuildStatus buildStatus = new BuildStatus(nCode, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                            throw new CommandFormatException(buildStatus);
                        }

                        // The expanded command goes through AddCommand, while the placeholders
                        // below go through AddString.
                        parameter.Value = binaryCommandTable.AddCommand(commandSequence);
                        break;

                    // Registers the horizontal placeholder, which is the same text passed to
                    // FormatSubstitutionCommand above.
                    case HORIZONTAL_SUBSTITUTION_STRING:
                        parameter.Value = binaryCommandTable.AddString(horizontalSubstitutionString);
                        break;

                    case VERTICAL_SUBSTITUTION_STRING:
                        parameter.Value = binaryCommandTable.AddString(verticalSubstitutionString);
                        break;

                    // The four limit cases copy the printer's horizontal and vertical correction
                    // ranges without changing them.
                    case HORIZONTAL_MIN_VALUE:
                        parameter.Value = printerOperationInfo.HorizontalPositionCorrectionMin;
                        break;

                    case HORIZONTAL_MAX_VALUE:
                        parameter.Value = printerOperationInfo.HorizontalPositionCorrectionMax;
                        break;

                    case VERTICAL_MIN_VALUE:
                        parameter.Value = printerOperationInfo.VerticalPositionCorrectionMin;
                        break;

                    case VERTICAL_MAX_VALUE:
                        parameter.Value = printerOperationInfo.VerticalPositionCorrectionMax;
                        break;

                    // Any other parameter name stops the build with code 50098. Both error codes
                    // in this class are reported with the header error message.
                    default:
                        {
                            int nCode = 50098; //バイナリデータ作成エラー
                            BuildStatus buildStatus = new BuildStatus(nCode, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                            throw new CommandFormatException(buildStatus);
                        }
                }
            }
            // Formats the single command only after every parameter has been filled.
            return commandFormat.FormatCommand();
        }
    }
}
