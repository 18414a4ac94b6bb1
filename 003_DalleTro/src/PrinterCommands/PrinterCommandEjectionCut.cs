/*
 * Produces the eject-and-cut command text directly from its template. Both methods return null
 * when no template exists. Both throw code 20098 as soon as the template has any parameter, so
 * only a template without parameters yields a command.
 */
using System.Data;
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.CommandBuilder;
using DalleTro.Language;

namespace DalleTro.PrinterCommands {
	public class PrinterCommandEjectionCut : PrinterCommand {

		public PrinterCommandEjectionCut(DataTable dataCommand) : base(dataCommand) {
		}

		public string FormatCommand(Layout layout, BinaryCommandTable binaryCommandTable) {
			PrinterCommandFormat cmdFormat;
			cmdFormat = GetCommandFormat();
			if (cmdFormat == null) {
				return null;
			}

			LayoutSettings settings;
			settings = layout.Settings;

			foreach (PrinterCommandParameter param in cmdFormat.Parameters) {
				switch (param.Name) {
					default:
						int errorCode;
						errorCode = 20098;
						BuildStatus status;
						status = new BuildStatus(errorCode, string.Empty, ErrorMessage.CommandBuildErrorHeader);
						throw new CommandFormatException(status);
				}
			}
			string strGraphicCommand;
			strGraphicCommand = cmdFormat.FormatCommand();
			return strGraphicCommand;
		}

		/// <summary>
		/// Applies the same checks and gives the same result as FormatCommand, but reads nothing
		/// from the layout.
		/// </summary>
		public string FormatSubstitutionCommand(Layout layout) {
			PrinterCommandFormat cmdFormat;
			cmdFormat = GetCommandFormat();
			if (cmdFormat == null) {
				return null;
			}

			foreach (PrinterCommandParameter param in cmdFormat.Parameters) {
				switch (param.Name) {
					default:
						int errorCode;
						errorCode = 20098;
						BuildStatus status;
						status = new BuildStatus(errorCode, string.Empty, ErrorMessage.CommandBuildErrorHeader);
						throw new CommandFormatException(status);
				}
			}
			string strCommand;
			strCommand = cmdFormat.FormatCommand();
			return strCommand;
		}
	}
}
