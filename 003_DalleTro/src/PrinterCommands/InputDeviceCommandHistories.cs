/*
 * Builds the input-device command that carries a layout's print history. It takes the command
 * format from the base class and fills each named parameter from the history, the field list and
 * the device's history-field formatter, then lets the format render the final string. The
 * FieldList parameter is itself the joined output of one sub-command per history item, so item
 * formatting happens inside the parameter loop. A missing format or an unknown parameter name ends
 * in CommandFormatException.
 */
using System.Text;
using DalleTro.CommandBuilder;
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.Language;


namespace DalleTro.PrinterCommands {
	/// <summary>
	/// InputDeviceCommandHistories の概要の説明です。
	/// </summary>
	public class InputDeviceCommandHistories : PrinterCommand {
		/// <summary>
		/// Parameter names matched against PrinterCommandParameter.Name in FormatCommand; a name
		/// without a case there throws error 41098.
		/// </summary>
		protected const string FieldNo = "FieldNo";
		protected const string Length = "Length";
		protected const string Count = "Count";
		protected const string FieldList = "FieldList";

		#region 構築/消滅

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public InputDeviceCommandHistories(System.Data.DataTable dataCommand) : base(dataCommand) {
		}

		#endregion

		public string FormatCommand(LayoutPrintHistory printHistory, ExtendedFieldList fieldList, BinaryCommandTable binaryCommandTable) {
			LayoutSettings settings = printHistory.LayoutFinder.Settings;
			DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo = settings.InputDeviceInfo;

			PrinterCommandFormat commandFormat = GetCommandFormat();
			if(commandFormat == null) {
				// 41002 reports that no command format exists; like 41098 below, it is tied to the
				// history's Name.
				int code = 41002;
				BuildStatus bs = new BuildStatus(code, printHistory.Name,
					ErrorMessage.CommandBuildErrorExCommand);
				throw new CommandFormatException(bs);
			}
			foreach(PrinterCommandParameter p in commandFormat.Parameters) {
				switch(p.Name) {
					case FieldNo:
						p.Value = fieldList.FieldNo;
						break;
					case Length:
						p.Value = printHistory.TotalLength;
						break;
					case Count:
						p.Value = printHistory.Items.Count;
						break;
					case FieldList:
						InputDeviceCommandHistoryField field = inputDeviceInfo.CommandHistoryField;
						StringBuilder format = new StringBuilder();
						// Items whose formatter returns null add nothing; an empty Items list
						// gives an empty string here while Count sends 0.
						foreach(LayoutPrintHistoryItem item in printHistory.Items) {
							string text = field.FormatCommand(item, fieldList, binaryCommandTable);
							if(text != null) {
								format.Append(text);
							}
						}
						p.Value = format.ToString();
						break;
					default:
						int errorCode = 41098;
						BuildStatus errorStatus = new BuildStatus(errorCode, printHistory.Name,
							ErrorMessage.CommandBuildErrorExCommand);
						throw new CommandFormatException(errorStatus);

				}
			}
			string retval = commandFormat.FormatCommand();
			return retval;
		}
	}
}
