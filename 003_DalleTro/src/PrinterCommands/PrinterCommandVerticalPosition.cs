/*
 * Builds the vertical print-position command from the format supplied through the base class. It
 * fills the one parameter it accepts, VerticalPosition, with either a number or caller-given text.
 * A format that names any other parameter makes both methods throw CommandFormatException. When
 * there is no format, both methods return null.
 */
using System.Data;
using DalleTro.CommandBuilder;
using DalleTro.Language;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// 印字位置指示コマンドの書式クラス
    /// </summary>
    public class PrinterCommandVerticalPosition : PrinterCommand
    {
        private const string VerticalPosition = "VerticalPosition";

        public PrinterCommandVerticalPosition(DataTable dataCommand)
            : base(dataCommand) { }

        /// <summary>
        /// 指定した位置でこのコマンドのフォーマットコマンド文字列を作成して返します。
        /// </summary>
        /// <param name="position">印字位置</param>
        /// <returns>印字位置指示コマンド</returns>
        public string FormatCommand(int position)
        {
            string result = null;
            // When GetCommandFormat returns null, the method returns null without throwing.
            var format = this.GetCommandFormat();
            if (format != null)
            {
                foreach (PrinterCommandParameter param in format.Parameters)
                {
                    switch (param.Name)
                    {
                        // Every parameter must be named VerticalPosition. A parameter with any
                        // other name stops the build with CommandFormatException, so no partly
                        // filled command is returned.
                        case VerticalPosition:
                            // The number is placed into the {0}-style slot by PrinterCommandFormat
                            // with invariant culture, so 350 appears as "350".
                            param.Value = position;
                            break;
                        default:
                            BuildStatus code = new BuildStatus(50098, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                            throw new CommandFormatException(code);
                    }
                }

                result = format.FormatCommand();
            }
            return result;
        }

        /// <summary>
        /// 位置を置換文字列にしてこのコマンドのフォーマットコマンド文字列を作成して返します。
        /// </summary>
        /// <param name="substitutionString">置換文字列</param>
        /// <returns>印字位置指示コマンド</returns>
        public string FormatSubstitutionCommand(string substitutionString)
        {
            string result = null;
            var format = this.GetCommandFormat();
            if (format != null)
            {
                foreach (PrinterCommandParameter param in format.Parameters)
                {
                    switch (param.Name)
                    {
                        case VerticalPosition:
                            // The text goes into the VerticalPosition slot exactly as given, so
                            // the output holds that string where a number would otherwise appear.
                            param.Value = substitutionString;
                            break;
                        default:
                            BuildStatus code = new BuildStatus(50098, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                            throw new CommandFormatException(code);
                    }
                }

                result = format.FormatCommand();
            }
            return result;
        }
    }
}
