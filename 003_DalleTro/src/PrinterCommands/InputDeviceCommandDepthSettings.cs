/*
 * Builds the input-device command that carries the depth settings. When no template exists it
 * returns null. Each template parameter is filled in the template's own order. COMMAND,
 * SUBSTITUTION_STRING and DEFAULT_VALUE register their values in binaryCommandTable and store the
 * value it returns, so table entries are added in that same order.
 */
using System.Text;
using System.Collections.Generic;
using System.Data;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.PrinterCommands {
	public class InputDeviceCommandDepthSettings : PrinterCommand {
		private const string COMMAND = "COMMAND";
		private const string SUBSTITUTION_STRING = "SUBSTITUTIONSTRING";
		private const string DEFAULT_VALUE = "DEFAULTVALUE";
		private const string DEPTH_LIST = "DEPTHLIST";		

		public InputDeviceCommandDepthSettings(DataTable dataCommand) : base(dataCommand) {
		}

		public string FormatCommand(Layout layout, BinaryCommandTable binaryCommandTable) {
			PrinterCommandFormat cmdFormat;
			cmdFormat = GetCommandFormat();
			if (cmdFormat == null) {
				return null;
			}

			LayoutSettings settings;
			settings = layout.Settings;
			PrinterInfo printerInfo;
			printerInfo = settings.PrinterInfo;
			PrinterOperationInfo operationInfo;
			operationInfo = printerInfo.OperationInfo;

			InputDeviceInfo inputDeviceInfo;
			inputDeviceInfo = settings.InputDeviceInfo;
			// The same placeholder builds the printer depth command and is registered as
			// SUBSTITUTION_STRING, which keeps the two matched.
			const string substitutionString = "{depth}";

			foreach (PrinterCommandParameter param in cmdFormat.Parameters) {
				switch (param.Name) {
					case COMMAND:
						PrinterCommandDepth dCommand;
						dCommand = printerInfo.CommandDepth;
						string depthCommand;
						depthCommand = dCommand.FormatSubstitutionCommand(substitutionString);
						// A null or empty depth command from the printer info stops the build with
						// code 50002.
						if (string.IsNullOrEmpty(depthCommand)) {
							int errorCode;
							errorCode = 50002;
							BuildStatus status;
							status = new BuildStatus(errorCode, string.Empty, ErrorMessage.CommandBuildErrorHeader);
							throw new CommandFormatException(status);
						}
						param.Value = binaryCommandTable.AddCommand(depthCommand);
						break;

					case SUBSTITUTION_STRING:
						param.Value = binaryCommandTable.AddString(substitutionString);
						break;

					case DEFAULT_VALUE:
						// settings.Depth selects the entry in operationInfo.Depths whose Command
						// becomes the default; when depth is disabled the parameter gets null.
						if (settings.IsDepthEnabled) {
							string value;
							value = operationInfo.Depths[settings.Depth].Command;
							param.Value = binaryCommandTable.AddString(value);
						}
						else {
							param.Value = null;
						}
						break;
					case DEPTH_LIST:
						InputDeviceCommandDepth iddCommand;
						iddCommand = inputDeviceInfo.CommandDepth;
						IList<string> depthCommands;
						// The input device's depth commands receive the same binaryCommandTable,
						// so any entries they add share the table with the ones above.
						depthCommands = iddCommand.FormatCommand(layout, binaryCommandTable);
						StringBuilder buf;
						buf = new StringBuilder();
						// The commands are joined in list order with no separator; an empty list
						// gives an empty string.
						foreach (string listCommand in depthCommands) {
							buf.Append(listCommand);
						}
						param.Value = buf.ToString();
						break;
					default:
						// Any parameter name not handled above stops the build with code 50098.
						int ecode;
						ecode = 50098;
						BuildStatus stat;
						stat = new BuildStatus(ecode, string.Empty, ErrorMessage.CommandBuildErrorHeader);
						throw new CommandFormatException(stat);
				}
			}
			string strTransmissionDevice;
			strTransmissionDevice = cmdFormat.FormatCommand();
			return strTransmissionDevice;
		}
	}
}
