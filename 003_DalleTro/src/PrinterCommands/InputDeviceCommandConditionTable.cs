/*
 * Builds the printer command text for a layout condition table on an input-device printer.
 * FormatCommand gets this command's format and checks that every parameter is named
 * ConditionTable. It fills each such parameter with the concatenated output of the device's
 * condition-table field formatter, one piece per table item, and then formats the command. A
 * missing format or any other parameter name raises CommandFormatException with a result code and
 * the table name.
 */
using System.Data;
using System.Text;

using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.PrinterCommands
{
	/// <summary>
	/// 入力器プリンタ（リモートキーボード）条件テーブル用プリンタコマンドです。
	/// </summary>
	public class InputDeviceCommandConditionTable : PrinterCommand
	{
		/// <summary>
		/// The parameter name that FormatCommand accepts.
		/// </summary>
		protected const string ConditionTable = "ConditionTable";

		public InputDeviceCommandConditionTable(DataTable dataCommand) : base(dataCommand)
		{
		}
		public string FormatCommand(LayoutConditionTable conditionTable, ExtendedFieldList fieldList, BinaryCommandTable binaryCommandTable)
		{
			LayoutSettings layoutSettings = conditionTable.LayoutFinder.Settings;
			InputDeviceInfo inputDeviceInfo = layoutSettings.InputDeviceInfo;

			PrinterCommandFormat format = this.GetCommandFormat();
			// No format for this command yields result code 41502.
			if (format == null)
			{
				int resultCode = 41502;
				BuildStatus status = new BuildStatus(resultCode, conditionTable.Name, ErrorMessage.CommandBuildErrorExCommand);
				throw new CommandFormatException(status);
			}
			foreach (PrinterCommandParameter parameter in format.Parameters)
			{
				switch (parameter.Name)
				{
				case ConditionTable:
					InputDeviceCommandConditionTableField conditionTableField =
						inputDeviceInfo.CommandConditionTableField;
					StringBuilder builder = new StringBuilder();
					// Item outputs are appended in the table's item order; items whose formatter
					// returns null add nothing. An empty table gives an empty string.
					foreach (LayoutConditionTableItem item in conditionTable.Items)
					{
						string formattedCommand = conditionTableField.FormatCommand(item, fieldList, binaryCommandTable);
						if (formattedCommand != null)
						{
							builder.Append(formattedCommand);
						}
					}
					parameter.Value = builder.ToString();
					break;
				// Any other parameter name fails with 41598, so the format may contain only
				// ConditionTable parameters.
				default:
					int resultCode = 41598;
					BuildStatus status = new BuildStatus(resultCode, conditionTable.Name, ErrorMessage.CommandBuildErrorExCommand);
					throw new CommandFormatException(status);
				}
			}
			return format.FormatCommand();
		}

	}
}
