/*
 * Builds a printer command that sets a variable vertical print position, using the printer's own
 * vertical-position command as the source for its pieces. The printer info's vertical-position
 * formatter supplies both a command with a substitution string in place of the value and a command
 * formatted for position zero. Each parameter in this command's format is then filled: the
 * substitution command and the substitution string are registered in the binary command table, the
 * raw position is passed through, and a length is derived by comparing the two formatted commands.
 * A missing format returns null, while an empty header or an unknown parameter throws.
 */
using System.Data;
using DalleTro.CommandBuilder;
using DalleTro.PrinterInfos;

namespace DalleTro.PrinterCommands
{
    public class InputDeviceCommandVariableVerticalPosition : PrinterCommand
    {
        #region 定数
        
        // パラメータ名
        private const string COMMAND = "Command";
        private const string VERTICAL_POSITION = "VerticalPosition";
        private const string VERTICAL_SUBSTITUTION_STRING = "VerticalSubstitutionString";
        private const string LENGTH = "Length";

        #endregion

        //-----------------------------------------------------------
        // コンストラクタ
        //-----------------------------------------------------------
        #region InputDeviceCommandVariableVerticalPosition
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCommand">セットデータ</param>
        public InputDeviceCommandVariableVerticalPosition(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        #endregion

        //-----------------------------------------------------------
        // メソッド
        //-----------------------------------------------------------
        #region FormatCommand
        
        /// <summary> 
        /// プリンタコマンドを作成します
        /// </summary>
        /// <param name="printerInfo">プリンタ情報</param>
        /// <param name="position">印字ドット位置</param>
        /// <param name="substitutionString">代替文字</param>
        /// <param name="binaryCommandTable">バイナリ文字列登録テーブル</param>
        /// <exception cref="CommandFormatException">コマンドの作成に失敗した場合</exception>
        public string FormatCommand(PrinterInfo printerInfo, int position, string substitutionString, BinaryCommandTable binaryCommandTable)
        {
            // Unlike the layout-group command, a missing format here is not an error; callers get
            // null and must check for it.
            PrinterCommandFormat printerCommandFormat = this.GetCommandFormat();

            if (printerCommandFormat == null)
            {
                return null;
            }

            PrinterCommandVerticalPosition printerCommandVerticalPosition = printerInfo.CommandVerticalPosition;

            printerCommandVerticalPosition.FormatCommand(position);	// 印字ドット位置
            // This version of the printer command has the substitution string where the position
            // value would go; it is reused by both COMMAND and LENGTH.
            string sCommand_sub = printerCommandVerticalPosition.FormatSubstitutionCommand(substitutionString);

            foreach (PrinterCommandParameter param in printerCommandFormat.Parameters)
            {
                switch (param.Name)
                {
                    case COMMAND:
                        // An empty substitution command means the printer cannot express a
                        // variable position, reported as header error 90002.
                        if (string.IsNullOrEmpty(sCommand_sub))
                        {
                            int errorNumber = 90002;	// ヘッダ作成に失敗した場合
                            BuildStatus result = new BuildStatus(errorNumber, string.Empty, Language.ErrorMessage.CommandBuildErrorHeader);

                            throw new CommandFormatException(result);
                        }

                        // The parameter receives whatever the table returns for the registered
                        // command, not the command text itself.
                        param.Value = binaryCommandTable.AddCommand(sCommand_sub);
                        break;

                    case VERTICAL_POSITION:
                        param.Value = position;
                        break;

                    case VERTICAL_SUBSTITUTION_STRING:
                        // The substitution string is registered as binary data in the same table
                        // as the command.
                        param.Value = binaryCommandTable.AddString(substitutionString);		// 代替文字列(文字列→バイナリ文字列)
                        break;

                    case LENGTH:
                        // Formatting position zero yields the printer command with a real numeric
                        // value, which is compared with the substitution form below.
                        string sCommand = printerCommandVerticalPosition.FormatCommand(0);
                        if ((string.IsNullOrEmpty(sCommand)) || (string.IsNullOrEmpty(sCommand_sub)))
                        {
                            int errorNumber = 90002;	// ヘッダ作成に失敗した場合
                            BuildStatus result = new BuildStatus(errorNumber, string.Empty, Language.ErrorMessage.CommandBuildErrorHeader);

                            throw new CommandFormatException(result);
                        }
                        // substitutionString must be non-empty and non-null here, because
                        // String.Replace rejects an empty or null old value.
                        string sCommand_ver = sCommand_sub.Replace(substitutionString, string.Empty);
                        // Removing every occurrence of the substitution string leaves the fixed
                        // bytes of the command; removing those fixed bytes from the zero-position
                        // command leaves only the value bytes. Example: substitution command AB$$
                        // with string $$ gives AB, and zero-position command AB0000 then gives
                        // 0000, length 4.
                        string sCommand_chg = sCommand.Replace(sCommand_ver, string.Empty);
                        // A leftover of zero or one character yields 0, so with a zero-position
                        // command of AB0 the length is 0, not 1.
                        if (sCommand_chg.Length <= 1)
                        {
                            param.Value = 0;
                        }
                        else
                        {
                            param.Value = sCommand_chg.Length;
                        }
                        break;

                    default:
                        // Any parameter name other than the four above aborts the build with error
                        // 90098.
                        int errNumber = 90098;	// パラメータ名に誤りがある場合
                        
                        BuildStatus bStatus = new BuildStatus(errNumber, string.Empty, Language.ErrorMessage.CommandBuildErrorHeader);

                        throw new CommandFormatException(bStatus);
                }
            }

            return printerCommandFormat.FormatCommand();
        }

        #endregion

    }
}
