/*
 * Turns one layout field into a preset command for the input device. The field's ExCommand edit
 * result is checked first. A format row is then chosen by the requested InputMode, and each named
 * parameter in that format is filled from the field list number, the field's display name or its
 * length. The format is then rendered to a string. Any other parameter name, or a mode with no
 * row, ends in a CommandFormatException.
 */
using System;
using System.Data;

using DalleTro.CommandBuilder;
using System.Globalization;
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.Files;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// プリンタへのコマンドを作るクラス。
    /// Commandテーブルのテキスト列をコマンドに変換して扱います。
    /// </summary>
    public class InputDeviceCommandPreset : PrinterCommand
    {
        /// <summary>
        /// 印字に関するモード
        /// </summary>
        public enum InputMode
        {
            PresetNo,
            PresetName,
            PrinterNo
        }

        protected const string FieldNoPreset = @"FieldNo";
        protected const string FieldNamePreset = @"FieldName";
        protected const string FieldLengthPreset = @"FieldLength";

        public InputDeviceCommandPreset(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        /// <summary>
        /// コマンドを生成します。
        /// </summary>
        public string FormatCommand(LayoutItemField field, InputMode mode,
            ExtendedFieldList fieldList, BinaryCommandTable binaryCommandTable)
        {
            EditField textHandler = field.GetEditField(LayoutItem.EditMode.ExCommand);
            // An edit error is raised before any format lookup and carries the edit field's own
            // message.
            if (textHandler.Result == EditField.EditResultType.Error)
            {
                throw new InvalidOperationException(textHandler.ErrorMessage);
            }

            PrinterCommandFormat cmd = GetCommandFormat(mode);
            if (cmd == null)
            {
                int errorKey = 41202;
                BuildStatus status = new BuildStatus(errorKey, field, Language.ErrorMessage.CommandBuildErrorExCommand);
                throw new CommandFormatException(status);
            }

            foreach (PrinterCommandParameter param in cmd.Parameters)
            {
                switch (param.Name)
                {
                    case FieldNoPreset:
                        param.Value = fieldList.FieldNo;
                        break;

                    case FieldNamePreset:
                        param.Value = field.DisplayName;
                        break;

                    case FieldLengthPreset:
                        param.Value = field.Length;
                        break;

                    default:
                        int errorKey = 41298;
                        BuildStatus status = new BuildStatus(errorKey, field, Language.ErrorMessage.CommandBuildErrorExCommand);
                        throw new CommandFormatException(status);
                }
        }

            string command = cmd.FormatCommand();
            return command;
        }

        /// <summary>
        /// 印字に関するモードからコマンドのテーブルの行を取得する。
        /// </summary>
        /// <param name="mode">印字の送信モード</param>
        protected PrinterCommandFormat GetCommandFormat(InputMode mode)
        {
            PrinterCommandFormat command;

            // string.Format writes the enum by its name, so PresetName yields the filter InputMode
            // = 'PresetName'. If several rows match, only the first is used.
            string filter = @"InputMode = '{0}'";
            string commandFilter = string.Format(CultureInfo.InvariantCulture, filter, mode);
            DataRow[] fi = mCommand.Select(commandFilter);
            if (fi.Length > 0)
            {
                command = PrinterCommand.GetCommandFormat(fi[0]);
            }
            else
            {
                // Returning null lets the caller report a missing row as its own build error.
                command = null;
            }
            return command;
        }
    }
}
