/*
 * Builds the input-device command text that reports one printer-history field. FormatCommand takes
 * the command format from the PrinterCommand base class and fills each of its parameters by name
 * from the history item and the field list. The format then produces the final string. A missing
 * format, a missing field or an unknown parameter name stops the build with a
 * CommandFormatException, whose BuildStatus carries a status code and the name of the history
 * item's parent.
 */
using DalleTro.Elements;
using DalleTro.CommandBuilder;
using System.Data;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// 入力機器コマンド：プリンタヒストリーのフィールド情報給
    /// </summary>
    public class InputDeviceCommandHistoryField : PrinterCommand
    {
        #region コマンドパラメータ：パラメータ名

        // 送信項目番号: LogFieldNo
        protected const string LogFieldNo = "LogFieldNo";
        // 送信項目名: LogFieldName
        protected const string LogFieldName = "LogFieldName";
        // 送信データ長: LogLength
        protected const string LogLength = "LogLength";
        // 送信オフセット位置: LogStart
        protected const string LogStart = "LogStart";
        #endregion コマンドパラメータ：パラメータ名

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCommand">コマンド管理情報</param>
        public InputDeviceCommandHistoryField(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        #region メソッド

        /// <summary>
        /// 入力機器コマンドをフォーマットする。
        /// </summary>
        /// <param name="printHistoryItem">プリンタヒストリーアイテム情報</param>
        /// <param name="fieldList">フィールドリスト</param>
        /// <param name="binaryCommandTable">コマンドボディ文字列と置換文字列のテーブル情報</param>
        /// <returns>整形した入力プリンタコマンド</returns>
        public string FormatCommand(LayoutPrintHistoryItem printHistoryItem, ExtendedFieldList fieldList,
            BinaryCommandTable binaryCommandTable)
        {
            // A null format is reported with status 41002 before any parameter is touched.
            PrinterCommandFormat commandFormat = GetCommandFormat();
            if (commandFormat == null)
            {
                int StatusCode = 41002;
                BuildStatus buildStatus = new BuildStatus(StatusCode, printHistoryItem.Parent.Name, Language.ErrorMessage.CommandBuildErrorExCommand);
                throw new CommandFormatException(buildStatus);
            }

            // コマンドの実装値を設定する。
            foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
            {
                // Parameters are filled in the order the format lists them; a failure on any one
                // of them throws before any formatting happens.
                switch (parameter.Name)
                {
                    case LogFieldNo:
                        // The field number is looked up by the history item's field name; zero or
                        // a negative result counts as not found and ends the build with status
                        // 41031.
                        int fieldNo = fieldList.SearchFieldNo(printHistoryItem.FieldName, FieldNode.Owner);
                        if (fieldNo <= 0)
                        {
                            int StatusCode = 41031;
                            BuildStatus buildStatus = new BuildStatus(StatusCode, printHistoryItem.Parent.Name, Language.ErrorMessage.CommandBuildErrorExCommand);
                            throw new CommandFormatException(buildStatus);
                        }
                        parameter.Value = fieldNo;
                        break;

                    case LogFieldName:
                        LayoutItemField field = printHistoryItem.Field;
                        if (field == null)
                        {
                            // Status 41031 is shared with the field-number case, so a missing
                            // field is reported the same way for both parameters.
                            int StatusCode = 41031;
                            BuildStatus buildStatus = new BuildStatus(StatusCode, printHistoryItem.Parent.Name, Language.ErrorMessage.CommandBuildErrorExCommand);
                            throw new CommandFormatException(buildStatus);
                        }

                        string binaryString = string.Empty;
                        // Every field type, date-time part and date-time additional-value fields
                        // included, sets the field name.
                        parameter.Value = field.Name;
                        break;

                    case LogLength:
                        // Length and start are taken exactly as the history item supplies them for
                        // the command, with no range checks here.
                        parameter.Value = printHistoryItem.LengthForCommand;
                        break;

                    case LogStart:
                        parameter.Value = printHistoryItem.StartForCommand;
                        break;

                    default:
                        // A parameter name outside the four known ones fails with status 41098, so
                        // every parameter of the format must be one of them.
                        int StatusCode1 = 41098;
                        BuildStatus buildStatus1 = new BuildStatus(StatusCode1, printHistoryItem.Parent.Name, Language.ErrorMessage.CommandBuildErrorExCommand);
                        throw new CommandFormatException(buildStatus1);
                }
            }

            // コマンドをフォーマットする。
            string formatCommand = commandFormat.FormatCommand();

            // The returned text is the format's rendering of the parameter values assigned in the
            // loop above.
            return (formatCommand);
        }

        #endregion メソッド
    }   // public class InputDeviceCommandHistoryField : PrinterCommand
}
