/*
 * Builds the input-device command that sets a variable sheet size. FormatCommand takes the single
 * format row and fills its parameters from the printer's sheet-size command definition. A
 * placeholder token is embedded in the generated size command and also passed separately, so both
 * refer to the same string. Unlike the other builders, a missing format returns null instead of
 * throwing.
 */
namespace DalleTro.PrinterCommands
{
	using DalleTro.CommandBuilder;
	using DalleTro.Elements;
	using DalleTro.PrinterInfos;
	using System.Data;
	using DalleTro.Language;

	/// <summary>
	/// 入力機器可変長シーケンスコマンドのフォーマットを作成
	/// </summary>
	public class InputDeviceCommandVariableSheetSize : PrinterCommand
	{
		/// <summary>可変長　コマンド</summary>
		private const string Command = "Command";
		/// <summary>可変長　バーコード垂直置換え文字列</summary>
		private const string VerticalSubstitutionString = "VerticalSubstitutionString";
		/// <summary>可変長　長さ</summary>
		private const string Length = "Length";
		/// <summary>可変長　単位</summary>
		private const string Unit = "Unit";

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dataCommand">コマンドフォーマットテーブル</param>
		public InputDeviceCommandVariableSheetSize(DataTable dataCommand)
			: base(dataCommand)
		{
		}

		/// <summary>
		/// 入力機器可変長シーケンスコマンドを生成する
		/// </summary>
		/// <param name="layout">面付け前情報</param>
		/// <param name="binaryCommandTable">バイナリコマンド</param>
		/// <returns>フォーマットしたコマンド</returns>
		/// <exception cref="CommandFormatException">コマンドフォーマットでエラー</exception>
		public string FormatCommand(Layout layout, BinaryCommandTable binaryCommandTable)
		{
			PrinterCommandFormat commandFormat = this.GetCommandFormat();
			if (commandFormat == null)
			{
				// Null tells the caller that this printer has no such command, and nothing is
				// added to the binary table.
				return null;
			}
			LayoutSettings settings = layout.Settings;
			PrinterInfo printerInfo = settings.PrinterInfo;
			PrinterCommandSheetSize commandSheetSize = printerInfo.CommandSheetSize;

			// The same token is handed to FormatSubstitutionCommand and registered as
			// VerticalSubstitutionString, so the command text and that parameter always name the
			// same placeholder.
			string substitutionMagic = "{height}";

			//  展開
			foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
			{
				switch (parameter.Name)
				{
					case Command:
						string commandOut = commandSheetSize.FormatSubstitutionCommand(layout, substitutionMagic);
						// An empty sheet-size command is an error, code 50002. It is reported
						// under the header message with an empty item name, because no layout item
						// applies.
						if (string.IsNullOrEmpty(commandOut))
						{
							int errorCode = 50002;
							BuildStatus statusOut = new BuildStatus(errorCode, string.Empty, ErrorMessage.CommandBuildErrorHeader);
							throw new CommandFormatException(statusOut);
						}
						parameter.Value = binaryCommandTable.AddCommand(commandOut);
						break;
					case VerticalSubstitutionString:
						parameter.Value = binaryCommandTable.AddString(substitutionMagic);
						break;
					case Length:
						parameter.Value = commandSheetSize.GetSheetSizeLength();
						break;
					case Unit:
						PrinterCommandSheetSize.SheetSizeUnit units = commandSheetSize.GetSheetSizeUnit();
						// Millimetres are sent as 1, and any other unit as 0.
						if (units == PrinterCommandSheetSize.SheetSizeUnit.Mm)
						{
							parameter.Value = 1;
						}
						else
						{
							parameter.Value = 0;
						}
						break;
					default:
						// Any parameter name without a case here is rejected with code 50098.
						int errorCode2 = 50098;
						BuildStatus statusOut2 = new BuildStatus(errorCode2, string.Empty, ErrorMessage.CommandBuildErrorHeader);
						throw new CommandFormatException(statusOut2);
				}
			}

			//  コマンド作成
			return commandFormat.FormatCommand();
		}
	}
}
