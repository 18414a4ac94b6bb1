/*
 * Builds the positioning command that goes before a command item in the printer output.
 * FormatCommand turns the origin of the item's layout rectangle into command coordinates through
 * the item's layout settings. It then fills the parameters of the command format supplied by the
 * base class and has that format render the final string. Both failure cases raise
 * CommandFormatException carrying a BuildStatus that names the item.
 */
using System;
using System.Data;
using System.Drawing;

using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Language;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// コマンド項目の前に置く位置指定のプリンターコマンドを作成するクラスです。
    /// </summary>
    public class PrinterCommandLocate : PrinterCommand
    {
        #region Private fields

        /// <summary>
        /// コマンド書式のパラメータ名
        /// </summary>
        const string VerticalPosition = "VerticalPosition";
        const string HorizontalPosition = "HorizontalPosition";

        #endregion

        #region Constructors

        public PrinterCommandLocate(DataTable dataCommand)
            : base(dataCommand)
        { }

        #endregion

        /// <summary>
        /// 項目の位置(コマンド座標)を指定するコマンドを作成します。
        /// </summary>
        /// <param name="item">コマンド項目(LayoutItemCommandField または LayoutItemCommand)</param>
        /// <param name="binaryCommandTable">バイナリデータテーブル</param>
        /// <param name="editMode">編集モード</param>
        /// <returns>位置指定コマンド</returns>
        /// <exception cref="CommandFormatException">コマンド定義がない、不明なパラメータ</exception>
        public string FormatCommand(LayoutItem item, BinaryCommandTable binaryCommandTable, LayoutItem.EditMode editMode)
        {
            LayoutSettings layoutSettings = item.Settings;
            // Command coordinates come from the layout settings rather than straight from the
            // rectangle, with the item's section and the edit mode as inputs; this one point feeds
            // both parameters below.
            Point location = layoutSettings.CalculateCommandLocation(item.Rectangle.Location, item.Section, editMode);

            PrinterCommandFormat commandFormat = this.GetCommandFormat();
            // Without a format definition nothing can be produced, so the build stops with a
            // missing-command status instead of returning an empty command.
            if (commandFormat == null)
            {
                BuildStatus buildStatus = new BuildStatus(
                    BuildStatus.STANDARD_COMMAND + BuildStatus.LOCATE_STANDARD + BuildStatus.NOTHING_COMMAND_ERROR,
                    item, ErrorMessage.CommandBuildErrorBody);
                throw new CommandFormatException(buildStatus);
            }
            // Every parameter in the definition must be one of the two position names, with Y
            // going to the vertical one and X to the horizontal one. For example, a location of
            // (120, 45) sets VerticalPosition to 45 and HorizontalPosition to 120.
            foreach (PrinterCommandParameter param in commandFormat.Parameters)
            {
                switch (param.Name)
                {
                    case VerticalPosition:
                        param.Value = location.Y;
                        break;
                    case HorizontalPosition:
                        param.Value = location.X;
                        break;
                    // Any other parameter name cannot be filled from a location, so the whole
                    // command fails rather than being formatted with an unset value.
                    default:
                        {
                            BuildStatus buildStatus = new BuildStatus(
                                BuildStatus.STANDARD_COMMAND + BuildStatus.LOCATE_STANDARD + BuildStatus.INVALID_PARAM_ERROR,
                                item, ErrorMessage.CommandBuildErrorBody);
                            throw new CommandFormatException(buildStatus);
                        }
                }
            }
            // Formatting runs only after the loop has assigned every parameter in the definition.
            return commandFormat.FormatCommand();
        }
    }
}
