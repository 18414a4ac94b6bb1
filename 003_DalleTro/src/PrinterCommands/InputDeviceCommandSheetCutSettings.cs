/*
 * Builds the sheet-cut interval command for a layout's printer. FormatCommand returns null when no
 * command format exists or when the cutter action is NotUsed. Otherwise it fills each parameter by
 * name and formats one command string. The command parameter gets the printer's sheet-cut command
 * built from a single placeholder, and the substitution-string parameter gets that placeholder.
 * The maximum comes from the printer's operation info, and the default follows the cutter action
 * with the same mapping the footer uses for its cut count. An unknown parameter name, or an empty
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
    /// シートカット間隔コマンド書式
    /// </summary>
    //***********************************************************************
    public class InputDeviceCommandSheetCutSettings : PrinterCommand
    {
        #region 定数定義
        /// <summary>コマンドパラメータ名</summary>
        private const string COMMAND = "COMMAND";

        /// <summary>置換文字列パラメータ名</summary>
        private const string SUBSTITUTION_STRING = "SUBSTITUTIONSTRING";

        /// <summary>最大値パラメータ名</summary>
        private const string MAX_VALUE = "MAXVALUE";

        /// <summary>デフォルト値パラメータ名</summary>
        private const string DEFAULT_VALUE = "DEFAULTVALUE";
        #endregion

        //*******************************************************************
        /// <summary>
        ///  コンストラクタ
        /// </summary>
        /// <param name="dataCommand">コマンドテーブル</param>
        //*******************************************************************
        public InputDeviceCommandSheetCutSettings(DataTable dataCommand) : base(dataCommand)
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
            // The format lookup happens before the cutter check, so a missing format returns null
            // for every cutter action.
            PrinterCommandFormat commandFormat = GetCommandFormat();
            if (commandFormat == null)
            {
                return null;
            }

            LayoutSettings layoutSettings = layout.Settings;
            PrinterInfo printerInfo = layoutSettings.PrinterInfo;
            PrinterOperationInfo printerOperationInfo = printerInfo.OperationInfo;

            //切り替え文字列
            string substitutionString = "{sheetCut}";

            //カット指定なしの場合はnullを返す
			if(layoutSettings.CutterAction == Files.CutterActions.NotUsed)
			{
				// Returning before the loop means nothing is added to binaryCommandTable when the
				// cutter action is NotUsed.
				return null;
			}

            //取得したパラメータを書式に展開する
            foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
            {
                switch (parameter.Name)
                {
                    // The sheet-cut command is expanded with the single placeholder. An empty or
                    // null result stops the build with code 60002, the same code the footer uses
                    // for a missing format.
                    case COMMAND:
                        PrinterCommandSheetCut sheetCut = printerInfo.CommandSheetCut;
                        string commandSequence = sheetCut.FormatSubstitutionCommand(substitutionString);
                        if (string.IsNullOrEmpty(commandSequence))
                        {
                            //印字コマンドnull
                            int nCode = 60002;
                            BuildStatus buildStatus = new BuildStatus(nCode, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                            throw new CommandFormatException(buildStatus);
                        }

                        parameter.Value = binaryCommandTable.AddCommand(commandSequence);
                        break;

                    // Registers the placeholder that was passed to FormatSubstitutionCommand, so
                    // the two always match.
                    case SUBSTITUTION_STRING:
                        parameter.Value = binaryCommandTable.AddString(substitutionString);
                        break;

                    // The maximum interval comes unchanged from the printer's operation info.
                    case MAX_VALUE:
                        parameter.Value = printerOperationInfo.SheetCutMax;
                        break;

                    // NoCut gives 0, EachCut and EachSetCut give 1, and any other action gives
                    // CutSheets, so CutSheets 3 gives 3. NotUsed never reaches this point because
                    // of the early return.
                    case DEFAULT_VALUE:
                        int sheetCutDefault;
                        switch (layoutSettings.CutterAction)
                        {
                            case Files.CutterActions.NoCut:
								sheetCutDefault = 0;
                                break;

                            case Files.CutterActions.EachCut:
                            case Files.CutterActions.EachSetCut:
								sheetCutDefault = 1;
                                break;

                            default:
                                sheetCutDefault = layoutSettings.CutSheets;
                                break;
                        }
                        parameter.Value = sheetCutDefault;
                        break;

                    // Any other parameter name stops the build with code 60098 and the header
                    // error message.
                    default:
                        {
                            int nCode = 60098; //バイナリデータ作成エラー
                            BuildStatus buildStatus = new BuildStatus(nCode, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                            throw new CommandFormatException(buildStatus);
                        }
                }
            }
            // Formats the single command after every parameter has a value.
            return commandFormat.FormatCommand();
        }
    }
}
