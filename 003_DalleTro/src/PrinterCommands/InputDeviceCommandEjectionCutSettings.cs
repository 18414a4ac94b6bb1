/*
 * Builds the ejection-cut settings command for a layout from a command format with two kinds of
 * parameters. The COMMAND parameter holds the printer's ejection-cut substitution command,
 * registered in the binary command table. DEFAULTVALUE holds the layout's ejection-cut flag as 1
 * or 0. Unlike the other builders here, a missing format returns null instead of throwing.
 */
using System.Data;

using DalleTro.Language;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.CommandBuilder;
using DalleTro.Files;

namespace DalleTro.PrinterCommands
{
	/// <summary>
	/// プリンタへの送信コマンドを作成するクラスです。
	/// </summary>
	public class InputDeviceCommandEjectionCutSettings : PrinterCommand
	{
		/// <summary>
		/// コマンドフォーマット
		/// </summary>
		private const string COMMAND = "COMMAND";

		/// <summary>
		/// デフォルト
		/// </summary>
		private const string DEFAULT_VALUE = "DEFAULTVALUE";

		/// <summary>
		/// プロパティテーブルで初期化します。
		/// </summary>
		/// <param name="dataCommand">プロパティテーブル</param>
		public InputDeviceCommandEjectionCutSettings(DataTable dataCommand)
			: base(dataCommand)
		{
		}

		/// <summary>
		/// プリンタコマンドフォーマットを作成します。
		/// </summary>
		/// <param name="layout">帳票設定</param>
		/// <param name="binaryCommandTable">コマンドテーブル</param>
		/// <returns>プリンタコマンド</returns>
		public string FormatCommand(Layout layout, BinaryCommandTable binaryCommandTable)
		{
			string formatCommand = null;

			//コマンドフォーマットを取得
			PrinterCommandFormat format = this.GetCommandFormat();
			// コマンドフォーマットが無い場合、Nullを返します
			if (format == null)
			{
				// Callers get null rather than an exception when no format is defined for this
				// command.
				return null;
			}//if

			LayoutSettings settings = layout.Settings;
			PrinterInfo printer = settings.PrinterInfo;

			foreach (PrinterCommandParameter parameter in format.Parameters)
			{
				switch (parameter.Name)
				{
					case COMMAND:
						//放出カットコマンド
						PrinterCommandEjectionCut command = printer.CommandEjectionCut;
						string value = command.FormatSubstitutionCommand(layout);
						// An empty or null substitution command is a build error (60002), because
						// the parameter has nothing to register.
						if (string.IsNullOrEmpty(value))
						{
							// エラーを表示
							int errCd = 60002;
							BuildStatus status = new BuildStatus(errCd, string.Empty, ErrorMessage.CommandBuildErrorHeader);
							throw new CommandFormatException(status);
						}//if
						// The parameter takes what AddCommand returns rather than the command text
						// itself.
						parameter.Value = binaryCommandTable.AddCommand(value);
						break;
					case DEFAULT_VALUE:
						// Example: with EjectionCut set, the parameter is 1; otherwise it is 0.
						if (settings.EjectionCut)
						{
							parameter.Value = 1;
						}
						else
						{
							parameter.Value = 0;
						}//if~else
						break;
					default:
						// Any other parameter name in the format stops the build with 60098.
						int errCdDefualt = 60098;
						BuildStatus statusDefault = new BuildStatus(errCdDefualt, string.Empty, ErrorMessage.CommandBuildErrorHeader);
						throw new CommandFormatException(statusDefault);
				}//switch
			}

			//コマンドフォーマットを作成する
			formatCommand = format.FormatCommand();

			return formatCommand;
		}
	}
}
