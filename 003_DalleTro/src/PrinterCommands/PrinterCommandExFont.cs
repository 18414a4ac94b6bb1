/*
 * Builds the command that registers one external-character glyph for a given dot size. The
 * character is encoded with the printer's encoding, and the format row for the font type is found
 * in the command table. Its two parameters receive the character code byte and the glyph bitmap,
 * both stored in the binary table. A missing format row or an unexpected parameter name throws
 * CommandFormatException.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Edit;
using System.Data;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// 外字フォント設定のコマンドを作成するクラスです。
    /// </summary>
    public class PrinterCommandExFont : PrinterCommand
    {
        /// <summary>
        /// 外字フォントのタイプを表します。
        /// </summary>
        public enum ExFontType
        {
            /// <summary>
            /// 16ドットフォント
            /// </summary>
            Dot16,

            /// <summary>
            /// 22ドットフォント
            /// </summary>
            Dot22,

            /// <summary>
            /// 24ドットフォント
            /// </summary>
            Dot24,

            /// <summary>
            /// 32ドットフォント
            /// </summary>
            Dot32,

            /// <summary>
            /// 40ドットフォント
            /// </summary>
            Dot40,
        }
        #region - 内部変数 -

        /// <summary>
        /// 外字フォントコード文字列
        /// </summary>
        protected const string EX_FONT_CODE = "EXFONTCODE";

        /// <summary>
        /// 外字フォントドット文字列
        /// </summary>
        protected const string EX_FONT_BIT = "EXFONTBIT";
        #endregion

        #region - メソッド -
        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        public PrinterCommandExFont(DataTable dataCommand) : base(dataCommand)
        {
        }

        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        /// <param name="editExChar">外字データ</param>
        /// <param name="type">外字フォント</param>
        /// <param name="printerInfo">プリンタ情報</param>
        /// <param name="binaryCommandTable">バイナリデータテーブル</param>
        public string FormatCommand(EditExCharInfo editExChar, ExFontType type, PrinterInfo printerInfo, BinaryCommandTable binaryCommandTable)
        {
            // ToString with the invariant culture turns the single character into a one-character
            // string for encoding.
            string charStr = editExChar.ExChar.ToString(CultureInfo.InvariantCulture);
            // The printer's own encoding decides the byte sequence, so the code byte depends on
            // the configured printer.
            byte[] bytes = printerInfo.Encoding.GetBytes(charStr);
            // The format is looked up by font type through the overload below, not by the
            // base-class lookup.
            PrinterCommandFormat printerCommandExFont = GetCommandFormat(type);
            if (printerCommandExFont == null)
            {
                int errorNo = 30002;
                BuildStatus status = new BuildStatus(errorNo, string.Empty, ErrorMessage.CommandBuildErrorExFont);
                throw new CommandFormatException(status);
            }

            foreach (PrinterCommandParameter parameter in printerCommandExFont.Parameters)
            {
                switch (parameter.Name)
                {
                    case EX_FONT_CODE:
                        // 2byte文字は2byte目を利用する
                        parameter.Value = binaryCommandTable.AddBinary(new byte[] { bytes[1] });
                        break;

                    case EX_FONT_BIT:
                        // The glyph bitmap in editExChar.Data is handed to the binary table
                        // unchanged.
                        parameter.Value = binaryCommandTable.AddBinary(editExChar.Data);
                        break;

                    // Only the code and bitmap parameters are allowed; any other name stops the
                    // build.
                    default:
                        int errorNo = 30098;
                        BuildStatus status = new BuildStatus(errorNo, string.Empty, ErrorMessage.CommandBuildErrorExFont);
                        throw new CommandFormatException(status);
                }
            }
            string command = printerCommandExFont.FormatCommand();
            return command;
        }

        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        /// <param name="type">外字フォント</param>
        protected PrinterCommandFormat GetCommandFormat(ExFontType type)
        {
            PrinterCommandFormat command;

            // 外字フォントのコマンドを取得
            string filter = "Type = '{0}'";
            // The enum name becomes the filter value, so Dot24 gives Type = 'Dot24'.
            filter = string.Format(CultureInfo.InvariantCulture, filter, type);
            DataRow[] row = mCommand.Select(filter);
            // The first matching row is used. When there is none the result is null, which
            // FormatCommand reports as an error.
            if (row.Length > 0)
            {
                command = GetCommandFormat(row[0]);
            }
            else
            {
                command = null;
            }
            return command;
        }
        #endregion
    }
}
