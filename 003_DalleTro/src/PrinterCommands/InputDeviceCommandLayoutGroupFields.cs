/*
 * Builds the input-device command text for one layout group by looking up this command's format,
 * filling each of its parameters by name, and rendering the filled format. The group-name
 * parameter takes the group's name. The fields parameter takes the per-item commands from the
 * device's layout-group-field command, joined in AllLayoutItems order. A missing format or an
 * unrecognised parameter name throws CommandFormatException, each with its own code.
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
	/// 入力装置本体設定命令組みフィールドコマンド
	/// </summary>
	public class InputDeviceCommandLayoutGroupFields : PrinterCommand
	{
		/// <summary>
		/// 組みフィールド名パラメータ名
		/// </summary>
		protected const string GroupName = "GroupName";
		/// <summary>
		/// Name of the parameter that receives the joined per-item field commands.
		/// </summary>
		protected const string LayoutGroupFields = "LayoutGroupFields";

		public InputDeviceCommandLayoutGroupFields(DataTable dataCommand)
			: base(dataCommand)
		{
		}

		/// <summary>
		/// コマンドの値を決めて、実際に入力装置に送信するコマンドを作る
		/// </summary>
		/// <param name="layoutGroup">組みフィールド</param>
		/// <returns>入力装置に送信するコマンド</returns>
		public string FormatCommand(LayoutGroup layoutGroup)
		{
			LayoutSettings layoutSettings = layoutGroup.LayoutFinder.Settings;
			InputDeviceInfo inputDeviceInfo = layoutSettings.InputDeviceInfo;

			// コマンド名からコマンド書式を取得
			PrinterCommandFormat commandFormat = this.GetCommandFormat();
			// With no format there is nothing to fill, so building stops with code 41502 tied to
			// the group's name.
			if (commandFormat == null)
			{
				int code = 41502;
				BuildStatus status = new BuildStatus(code, layoutGroup.Name, ErrorMessage.CommandBuildErrorExCommand);
				throw new CommandFormatException(status);
			}

			// コマンドパラメータ配列数分ループ
			foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
			{
				// このコマンド固有のパラメータ
				switch (parameter.Name)
				{
					// 組みフィールド名
					case GroupName:
						{
							parameter.Value = layoutGroup.Name;
							break;
						}
					// 組みフィールド定義コマンド群
					case LayoutGroupFields:
						{
							InputDeviceCommandLayoutGroupField inputDeviceCommandLayoutGroupField = inputDeviceInfo.CommandLayoutGroupField;
							StringBuilder commands = new StringBuilder();
							foreach (LayoutItem layoutItem in layoutGroup.AllLayoutItems)
							{
								string command = inputDeviceCommandLayoutGroupField.FormatCommand(layoutItem);
								// An item whose field command comes back null adds nothing, so if
								// every item does, the parameter becomes an empty string.
								if (command != null)
								{
									commands.Append(command);
								}
							}
							parameter.Value = commands.ToString();
							break;
						}
					// Every parameter in the format must be one of the two names above; any other
					// name aborts the group with code 41598.
					default:
						{
							int code = 41598;
							BuildStatus status = new BuildStatus(code, layoutGroup.Name, ErrorMessage.CommandBuildErrorExCommand);
							throw new CommandFormatException(status);
						}
				}
			}

			// コマンドパラメータ設定済みのコマンド書式から実際に送信するコマンドを作る
			string command2 = commandFormat.FormatCommand();
			return command2;
		}
	}
}
