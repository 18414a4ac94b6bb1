/*
 * Builds the printer command that registers a scan-data input field. It gets the command format,
 * fills each named parameter from the layout item, the field list and the binary table, and then
 * formats the text. A missing format, or any parameter name outside the four handled ones, ends
 * the build with a CommandFormatException that carries the item.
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
    /// スキャンデータ入力欄フィールド登録コマンドを作成するクラスです。
    /// </summary>
    public class InputDeviceCommandScanDataSetField : PrinterCommand
    {
        #region - 内部変数 -

        /// <summary>
        /// フィールド番号を表します。
        /// </summary>
        protected const string FIELD_NO = "FIELDNO";

        /// <summary>
        /// デフォルト値を表します。
        /// </summary>
        protected const string DEFAULT_VALUE = "VALUE";

        /// <summary>
        /// フィールド長を表します。
        /// </summary>
        protected const string FIELD_LENGTH = "FIELDLENGTH";

        /// <summary>
        /// フィールド名を表します。
        /// </summary>
        protected const string FIELD_NAME = "FIELDNAME";

        #endregion

        #region - メソッド -
        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        public InputDeviceCommandScanDataSetField(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        /// <param name="scanDataSetField">フィールド情報</param>
        /// <param name="fieldList">結合データの情報</param>
        /// <param name="binaryCommandTable">バイナリデータテーブル</param>
        public string FormatCommand(LayoutItemScanDataSetField scanDataSetField, ExtendedFieldList fieldList, BinaryCommandTable binaryCommandTable)
        {
            PrinterCommandFormat printerCommandFont = GetCommandFormat();

            // Without a format for this printer there is nothing to fill, so the build stops here
            // instead of returning an empty command.
            if (printerCommandFont == null)
            {
                int errorNo = 42202;
                BuildStatus status = new BuildStatus(errorNo, scanDataSetField, ErrorMessage.CommandBuildErrorExCommand);
                throw new CommandFormatException(status);
            }

            foreach (PrinterCommandParameter parameter in printerCommandFont.Parameters)
            {
                switch (parameter.Name)
                {
                    case FIELD_NO:
                        // The field number comes from the field list, not from the layout item.
                        parameter.Value = fieldList.FieldNo;
                        break;

                    // The default value is written as an empty string, so the field starts blank
                    // whatever the layout holds.
                    case DEFAULT_VALUE:
                        parameter.Value = string.Empty;
                        break;

                    case FIELD_LENGTH:
                        parameter.Value = scanDataSetField.Length;
                        break;

                    // The display name is not placed in the text directly. It is registered with
                    // the binary table, and the parameter holds the value AddString returns.
                    case FIELD_NAME:
                        parameter.Value = binaryCommandTable.AddString(scanDataSetField.DisplayName);
                        break;

                    // An unknown parameter name is an error here, so every parameter in the format
                    // must be one of the four above.
                    default:
                        int errorNo = 42298;
                        BuildStatus status = new BuildStatus(errorNo, scanDataSetField, ErrorMessage.CommandBuildErrorExCommand);
                        throw new CommandFormatException(status);
                }
            }
            string command = printerCommandFont.FormatCommand();
            return command;
        }
        #endregion
    }
}
