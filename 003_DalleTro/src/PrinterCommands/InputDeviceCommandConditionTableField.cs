/*
 * Builds the printer command text for one condition table entry by filling each parameter of the
 * command format with that entry's values. FormatCommand reads the format, then sets each
 * parameter by its name: free-text values are escaped, judgment settings are passed through as
 * they are, and the Actions parameter is the joined output of the action-field command for each
 * action item. A missing format, or a parameter name with no matching case, ends the build with a
 * CommandFormatException.
 */
using System.Data;
using System.Text;

using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.CommandBuilder;
using DalleTro.Language;

namespace DalleTro.PrinterCommands
{
	/// <summary>
	/// 条件テーブルフィールドのコマンドを作成するクラスです。
	/// </summary>
	public class InputDeviceCommandConditionTableField : PrinterCommand
	{
		/// <summary>
		/// フィールド名
		/// </summary>
		protected const string FieldName = "FieldName";

		/// <summary>
		/// フィールド値
		/// </summary>
		protected const string FieldValue = "FieldValue";

		/// <summary>
		/// 書式判別
		/// </summary>
		protected const string JudgmentFormatType = "JudgmentFormatType";

		/// <summary>
		/// 判別条件
		/// </summary>
		protected const string JudgmentCondition = "JudgmentCondition";

		/// <summary>
		/// 判別方式
		/// </summary>
		protected const string JudgmentValueType = "JudgmentValueType";

		/// <summary>
		/// 判別値１
		/// </summary>
		protected const string JudgmentValue1 = "JudgmentValue1";

		/// <summary>
		/// 判別値２
		/// </summary>
		protected const string JudgmentValue2 = "JudgmentValue2";

		/// <summary>
		/// 動作
		/// </summary>
		protected const string Actions = "Actions";

		/// <summary>
		/// プロパティテーブルで初期化します。
		/// </summary>
		/// <param name="dataCommand">プロパティテーブル</param>
		public InputDeviceCommandConditionTableField(DataTable dataCommand)
			: base(dataCommand)
		{
		}

		/// <summary>
		/// プリンタコマンドを作成します。
		/// </summary>
		/// <param name="conditionTableItem">条件テーブルの項目</param>
		/// <param name="fieldList">フィールドリスト</param>
		/// <param name="binaryCommandTable">コマンドテーブル</param>
		/// <returns>プリンタコマンド</returns>
		public string FormatCommand(LayoutConditionTableItem conditionTableItem, ExtendedFieldList fieldList,
			BinaryCommandTable binaryCommandTable)
		{
			// The input device info supplies the action-field command used for the Actions
			// parameter below.
			LayoutSettings settings = conditionTableItem.LayoutFinder.Settings;
			InputDeviceInfo inputDevice = settings.InputDeviceInfo;

			//コマンドフォーマットを取得
			PrinterCommandFormat format = this.GetCommandFormat();

			//コマンドフォーマットが無い場合、コマンド作成エラー
			if (format == null)
			{
				// Without a format no parameters can be filled, so the build stops here and the
				// error names the entry's parent.
				int nErrCd = 41502;

				BuildStatus okStatus = new BuildStatus(
						nErrCd,
						conditionTableItem.Parent.Name,
						ErrorMessage.CommandBuildErrorExCommand);

				throw new CommandFormatException(okStatus);
			}//if

			//パラメータの値（Value）を設定する
			foreach (PrinterCommandParameter parameter in format.Parameters)
			{
				// Parameter names come from the format, so every name it contains must have a case
				// below or the default branch throws.
				switch (parameter.Name)
				{
					case FieldName:
						// Text values are XML-escaped and double quotes are turned into &quot;, so
						// user text cannot close an attribute value in the command.
						parameter.Value = PrinterCommandBuilder
							.EscapeXml(conditionTableItem.FieldName)
							.Replace("\"", "&quot;");
						break;
					case FieldValue:
						parameter.Value = PrinterCommandBuilder
							.EscapeXml(conditionTableItem.FieldValue)
							.Replace("\"", "&quot;");
						break;
					case JudgmentFormatType:
						// The judgment settings are assigned without XML escaping, unlike the
						// free-text values above and below.
						parameter.Value = conditionTableItem.JudgmentFormatType;
						break;
					case JudgmentCondition:
						parameter.Value = conditionTableItem.JudgmentCondition;
						break;
					case JudgmentValueType:
						parameter.Value = conditionTableItem.JudgmentValueType;
						break;
					case JudgmentValue1:
						parameter.Value = PrinterCommandBuilder
							.EscapeXml(conditionTableItem.JudgmentValue1)
							.Replace("\"", "&quot;");
						break;
					case JudgmentValue2:
						parameter.Value = PrinterCommandBuilder
							.EscapeXml(conditionTableItem.JudgmentValue2)
							.Replace("\"", "&quot;");
						break;
					case Actions:
						// The Actions value is the concatenated output of the action-field
						// command, one piece per action item.
						InputDeviceCommandConditionTableActionField fieldActionCommand = inputDevice.CommandConditionTableActionField;

						StringBuilder builder = new StringBuilder();
						
						if (conditionTableItem.LayoutConditionTableAction == null)
						{
							// The action list is built from the entry's Actions data only on first
							// use and stored on the entry, so later calls reuse the same object.
							conditionTableItem.LayoutConditionTableAction = 
								new LayoutConditionTableAction(
								new Files.LayoutFileConditionTableAction(conditionTableItem.Actions),
								conditionTableItem.LayoutFinder);

						}//if

						foreach (LayoutConditionTableActionItem actionItem in conditionTableItem.LayoutConditionTableAction.Items)
						{
							string actionCommand = fieldActionCommand.FormatCommand(actionItem, fieldList, binaryCommandTable);
							
							// An action item whose command comes back null adds nothing; if every
							// item does, Actions becomes an empty string.
							if (actionCommand != null)
							{
								builder.Append(actionCommand);
							}//if
						}//foreach

						parameter.Value = builder.ToString();

						break;
					default:
						// Reached for any parameter name the switch does not know, e.g. a format
						// row naming a parameter added elsewhere.
						int nErrCd = 41598;

						BuildStatus okStatus = new BuildStatus(
								nErrCd,
								conditionTableItem.Parent.Name,
								ErrorMessage.CommandBuildErrorExCommand);

						throw new CommandFormatException(okStatus);
				}//switch
			}//foreach

			//コマンドフォーマットを作成する
			string command = format.FormatCommand();
			return command;
		}//FormatCommand
	}//InputDeviceCommandConditionTableField
}
