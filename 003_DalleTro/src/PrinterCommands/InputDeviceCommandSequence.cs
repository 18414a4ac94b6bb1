/*
 * Builds the printer command text that defines a sequence (numbering) field on an input device.
 * FormatCommand reads the item's edited text and trims it to the device's byte limit. It then
 * works out the field length, looks up the format row for the requested InputMode, and fills each
 * format parameter by name. The values come from the sequence item, the field list, the optional
 * preset table and the device's capabilities. Text values are registered in the shared
 * BinaryCommandTable. Copy-join parameters resolve field numbers through the field list and may
 * downgrade the join type for devices without the needed support. An edit error throws
 * InvalidOperationException. A missing format, an unresolved join field or an unknown parameter
 * name throws CommandFormatException.
 */
namespace DalleTro.PrinterCommands
{
	using DalleTro.CommandBuilder;
	using DalleTro.Edit;
	using DalleTro.Elements;
	using DalleTro.Files;
	using DalleTro.Language;
	using DalleTro.PrinterInfos;
	using System;
	using System.Data;
	using System.Globalization;
	using System.Text;

	/// <summary>
	/// 入力機器シーケンスコマンドのフォーマットを作成
	/// </summary>
	public class InputDeviceCommandSequence : PrinterCommand
	{
		#region シーケンスパラ

		/// <summary>入力機器シーケンス　ＦｉｅｌｄＮｏ</summary>
		protected const string FIELD_NO_SEQUENCE = "FIELDNO";
		/// <summary>入力機器シーケンス　ＦｉｅｌｄＬｅｎｇｔｈ</summary>
		protected const string FIELD_LENGTH_SEQUENCE = "FIELDLENGTH";
		/// <summary>入力機器シーケンス　ＣｈｅｃｋＦｉｅｌｄ</summary>
		protected const string DATA_CHECK_SEQUENCE = "CHECKFIELD";
		/// <summary>長さチェック</summary>
		protected const string LengthCheckSequence = "LengthCheck";
		/// <summary>入力機器シーケンス　ＳＥＱＵＥＮＣＥＭＡＸ</summary>
		protected const string SEQUENCE_MAX = "SEQUENCEMAX";
		/// <summary>入力機器シーケンス　ＳＥＱＵＥＮＣＥＤＩＲＥＣＴＩＯＮ</summary>
		protected const string SEQUENCE_DIRECTION_SEQUENCE = "SEQUENCEDIRECTION";
		/// <summary>入力機器シーケンス　ＦＩＸＬＥＮＧＴＨ</summary>
		protected const string FIX_LENGTH_SEQUENCE = "FIXLENGTH";
		/// <summary>入力機器シーケンス　ＦＩＸＦＩＥＬＤ</summary>
		protected const string FIX_DATA_SEQUENCE = "FIXFIELD";
		/// <summary>入力機器シーケンス　ＦＩＥＬＤＮＡＭＥＬＥＮＧＴＨ</summary>
		protected const string NAME_LENGTH_SEQUENCE = "FIELDNAMELENGTH";
		/// <summary>入力機器シーケンス　ＦＩＥＬＤＮＡＭＥ</summary>
		protected const string NAME_SEQUENCE = "FIELDNAME";
		/// <summary>入力機器シーケンス　ＤＥＦＩＮＰＵＴＬＥＮＧＴＨ</summary>
		protected const string DEFAULT_DATA_LENGTH_SEQUENCE = "DEFINPUTLENGTH";
		/// <summary>入力機器シーケンス　ＤＥＦＩＮＰＵＴ</summary>
		protected const string DEFAULT_DATA_SEQUENCE = "DEFINPUT";
		/// <summary>入力機器シーケンス　ＣＯＰＹＦＩＥＬＤＮＯ１</summary>
		protected const string COPY_FIELD_NO1_SEQUENCE = "COPYFIELDNO1";
		/// <summary>入力機器シーケンス　ＣＯＰＹＬＥＮＧＴＨ１</summary>
		protected const string COPY_LENGTH1_SEQUENCE = "COPYLENGTH1";
		/// <summary>入力機器シーケンス　ＣＯＰＹＳＳＴＡＲＴ１</summary>
		protected const string COPY_SOURCE1_SEQUENCE = "COPYSSTART1";
		/// <summary>入力機器シーケンス　ＣＯＰＹＤＳＴＡＲＴ１</summary>
		protected const string COPY_DESTINATION1_SEQUENCE = "COPYDSTART1";
		/// <summary>入力機器シーケンス　ＳＵＰＰＬＹ１</summary>
		protected const string SUPPY1_SEQUENCE = "SUPPLY1";
		/// <summary>入力機器シーケンス　ＥＤＩＴＴＹＰＥ１</summary>
		protected const string EDITTYPE1_SEQUENCE = "EDITTYPE1";
		/// <summary>入力機器シーケンス　ＣＯＬＵＭＮＮＵＭＢＥＲ１</summary>
		protected const string COLUMNNUMBER1_SEQUENCE = "COLUMNNUMBER1";
		/// <summary>入力機器シーケンス　ＪＯＩＮＴＹＰＥ１</summary>
		protected const string JOINTYPE1_SEQUENCE = "JOINTYPE1";
		/// <summary>入力機器シーケンス　ＤＡＴＡＣＯＭＰＡＲＥＴＹＰＥ１</summary>
		protected const string DATACOMPARETYPE1_SEQUENCE = "DATACOMPARETYPE1";
		/// <summary>入力機器シーケンス　ＤＡＴＥＦＯＲＭＡＴ１</summary>
		protected const string DATEFORMAT1_SEQUENCE = "DATEFORMAT1";
		/// <summary>入力機器シーケンス　ＣＯＭＰＡＲＥＤＡＴＡ１</summary>
		protected const string COMPAREDATA1_SEQUENCE = "COMPAREDATA1";
		/// <summary>入力機器シーケンス　PCB管理　プリセットテーブルNo</summary>
		protected const string PRESET_TABLE_NO_SEQUENCE = "PRESETTABLENO";
		/// <summary>連続印字時の加減</summary>
		protected const string ADD_AND_SUB_SEQUENCE = "ADDANDSUB";
		/// <summary>連続印字時の退避</summary>
		protected const string SAVE_SEQUENCE = "SAVE";
		/// <summary>前回最終を無効にする回数</summary>
		protected const string CLEAR_TIMING_SEQUENCE = "CLEARTIMING";
		/// <summary>追加印字回数</summary>
		protected const string NUMBER_OF_PRINTS_SEQUENCE = "NUMBEROFPRINTS";
		/// <summary>入力機器シーケンス　MINIMUM</summary>
		protected const string MINIMUM_SEQUENCE = "MINIMUM";
		/// <summary>入力機器シーケンス　MAXIMUM</summary>
		protected const string MAXIMUM_SEQUENCE = "MAXIMUM";
		/// <summary>入力機器シーケンス　PassValue</summary>
		protected const string PASS_VALUE_SEQUENCE = "PASS_VALUE";
		/// <summary>入力機器シーケンス　IsHeadLabelItem</summary>
		protected const string IS_HEAD_LABEL_ITEM = "IS_HEAD_LABEL_ITEM";
		/// <summary>入力機器シーケンス　IsTailLabelItem</summary>
		protected const string IS_TAIL_LABEL_ITEM = "IS_TAIL_LABEL_ITEM";
		/// <summary>入力機器シーケンス　SetPrintCount</summary>
		protected const string SET_PRINT_COUNT = "SET_PRINT_COUNT";

		#endregion

		/// <summary>
		/// 入力機器シーケンスのモード
		/// </summary>
		public enum InputMode
		{
			/// <summary>固定</summary>
			Fix,
			/// <summary>入力可能</summary>
			Input,
			/// <summary>入力可能（初期データあり）</summary>
			InputDefault,
			/// <summary>マーキング複写</summary>
			Copy1,
			/// <summary>固定/ＰＣＢ管理</summary>
			FixPreset,
			/// <summary>入力可能/ＰＣＢ管理</summary>
			InputPreset
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dataCommand">コマンドフォーマットテーブル</param>
		public InputDeviceCommandSequence(DataTable dataCommand)
			: base(dataCommand)
		{
		}

		/// <summary>
		/// 入力機器シーケンスコマンドを生成する
		/// </summary>
		/// <param name="sequence">レイアウトアイテム</param>
		/// <param name="mode">入力機器シーケンスのモード</param>
		/// <param name="fieldList">入力機器使用情報</param>
		/// <param name="binaryCommandTable">バイナリコマンド</param>
		/// <returns>フォーマットしたコマンド</returns>
		/// <exception cref="CommandFormatException">コマンドフォーマットでエラー</exception>
		public string FormatCommand(LayoutItemSequence sequence, 
			InputDeviceCommandSequence.InputMode mode,
			ExtendedFieldList fieldList,
			BinaryCommandTable binaryCommandTable)
		{
			//  設定を取得する
			PrinterInfo printerInfo = sequence.PrinterInfo;
			// Device info may be null. Without it, the text is not trimmed and the
			// extended-function flag stays false.
			InputDeviceInfo inputDeviceInfo = sequence.InputDeviceInfo;
			// A null preset definition means the item is not under preset-table control, which
			// changes FIXLENGTH, DEFINPUTLENGTH and PRESETTABLENO below.
			PresetTableDefinition presetDefinition = sequence.PresetTableDefinition;
			string name = sequence.DisplayName;

			//  データを取得
			EditField dataField = sequence.GetEditField(LayoutItem.EditMode.ExCommand);
			// An edit error aborts before any trimming or formatting, carrying the edit's own
			// message.
			if (dataField.Result == EditField.EditResultType.Error)
			{
				throw new InvalidOperationException(dataField.ErrorMessage);
			}
			// When device info is present, text is cut to the device's maximum field length in bytes,
			// with the printer encoding deciding how many characters fit.
			string data = inputDeviceInfo == null ? dataField.Text : printerInfo.TrimByte(dataField.Text,
				inputDeviceInfo.SequenceItemInfo.FieldLengthMax,
				true);
			// The default data is taken from the same edited text with the same trim, so DEFINPUT
			// and FIXFIELD receive the same content.
			string defaultData = inputDeviceInfo == null ? dataField.Text : printerInfo.TrimByte(dataField.Text,
				inputDeviceInfo.SequenceItemInfo.FieldLengthMax,
				true);

			//  バイト数を取得
			int length;
			// A variable-length item uses the byte count of the trimmed data in the printer
			// encoding, where a character stored in two bytes counts as 2. A fixed-length item
			// uses its configured Length whatever the data holds.
			if (sequence.VariableLength)
			{
				length = printerInfo.Encoding.GetByteCount(data);
			}
			else
			{
				length = sequence.Length;
			}

			//固有機能有無
			bool existExtended = false;
			if (inputDeviceInfo != null)
			{
				// This flag is passed to getDirection and getAddAndSubSequenceValue, which adjust
				// their values when the device has the extended sequence function.
				existExtended = inputDeviceInfo.ExtendedCommandInfo.IsAditionalFunctionSequenceNumber;
			}

			//  コマンドフォーマット配置
			PrinterCommandFormat commandFormat = this.GetCommandFormat(mode);
			if (commandFormat == null)
			{
				// A mode with no matching row in the command table stops the build with code
				// 40902.
				int errorCode = 40902;
				BuildStatus statusOut = new BuildStatus(errorCode,
					sequence,
					ErrorMessage.CommandBuildErrorExCommand);
				throw new CommandFormatException(statusOut);
			}

			//  展開
			foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
			{
				switch (parameter.Name)
				{
					case FIELD_NO_SEQUENCE:
						parameter.Value = fieldList.FieldNo;
						break;
					case FIELD_LENGTH_SEQUENCE:
						parameter.Value = length;
						break;
					case DATA_CHECK_SEQUENCE:
						parameter.Value = (int)sequence.InputCharCheckType;
						break;
					case LengthCheckSequence:
						parameter.Value = (int)sequence.SequenceInputLengthCheck;
						break;
					case SEQUENCE_MAX:
						// The upper limit is as many '9' digits as the field length. A length of 4
						// gives "9999", and 0 gives an empty string.
						string dataMax = new string('9', length);
						parameter.Value = dataMax;
						break;
					case SEQUENCE_DIRECTION_SEQUENCE:
						// The direction enum is sent as its integer value, chosen with the
						// device's extended flag in mind.
						parameter.Value = (int)sequence.getDirection(existExtended);
						break;
					case FIX_LENGTH_SEQUENCE:
						if (presetDefinition == null)
						{
							//プリセットテーブルのバイト長0の場合
							parameter.Value = printerInfo.Encoding.GetByteCount(data);
						}
						else
						{
							//PCB管理テーブルのバイト長は31なのでcommandから取得した値
							parameter.Value = sequence.DataSetLength;
						}
						break;
					case FIX_DATA_SEQUENCE:
						//Shift-JIS表記を元に戻すためにここで変換
						parameter.Value = binaryCommandTable.AddString(data);
						break;
					case NAME_LENGTH_SEQUENCE:
						// The name's length is counted in printer-encoding bytes, not characters,
						// so it pairs with the FIELDNAME entry.
						parameter.Value = printerInfo.Encoding.GetByteCount(name);
						break;
					case NAME_SEQUENCE:
						//Shift-JIS表記を元に戻すためにここで変換
						parameter.Value = binaryCommandTable.AddString(name);
						break;
					case DEFAULT_DATA_LENGTH_SEQUENCE:
						if (presetDefinition == null)
						{
							//プリセットテーブルのバイト長0の場合
							parameter.Value = printerInfo.Encoding.GetByteCount(defaultData);
						}
						else
						{
							//PCB管理テーブルのバイト長は31なのでcommandから取得した値
							parameter.Value = sequence.DataSetLength;
						}
						break;
					case DEFAULT_DATA_SEQUENCE:
						//Shift-JIS表記を元に戻すためにここで変換
						parameter.Value = binaryCommandTable.AddString(defaultData);
						break;
					case COPY_FIELD_NO1_SEQUENCE:
						// The field number the copy reads from depends on the first join's type.
						// Input and the two copy types look up the joined field's name as an owner
						// node. Every other type looks up this item's own Name under the Join1
						// node.
						int searchResult;
						switch (sequence.Join1JoinType)
						{
							case JoinTypes.Input:
							case JoinTypes.FieldCopy:
							case JoinTypes.FieldCopyUserDefinition:
								searchResult = fieldList.SearchFieldNo(sequence.Join1FieldName, FieldNode.Owner);
								break;
							default:
								searchResult = fieldList.SearchFieldNo(sequence.Name, FieldNode.Join1);
								break;
						}
						// A lookup result of 0 or below means no matching field was found, and the
						// build stops with code 40931.
						if (searchResult <= 0)
						{
							int errorCode = 40931;
							BuildStatus statusOut = new BuildStatus(errorCode,
								sequence,
								ErrorMessage.CommandBuildErrorExCommand);
							throw new CommandFormatException(statusOut);
						}
						parameter.Value = searchResult;
						break;
					case COPY_LENGTH1_SEQUENCE:
						// Index 0 selects the first join, matching the "1" in these parameter
						// names.
						parameter.Value = sequence.GetJoinFieldCopyLengthForCommand(0);
						break;
					case COPY_SOURCE1_SEQUENCE:
						parameter.Value = sequence.GetJoinFieldCopyStartForCommand(0);
						break;
					case COPY_DESTINATION1_SEQUENCE:
						parameter.Value = sequence.Join1FieldPasteStart;
						break;
					case SUPPY1_SEQUENCE:
						parameter.Value = (int)sequence.Join1Filling;
						break;
					case EDITTYPE1_SEQUENCE:
						parameter.Value = (int)sequence.Join1FieldCopyEditType;
						break;
					case COLUMNNUMBER1_SEQUENCE:
						parameter.Value = sequence.Join1FieldCopyColumnNumber;
						break;
					case JOINTYPE1_SEQUENCE:
						// The value sent can differ from the item's setting. A user-definition
						// copy whose edit type the device does not support is sent as a plain
						// field copy, and every other join type goes through unchanged.
						JoinTypes joinType = sequence.JoinType[0];
						if (joinType == JoinTypes.FieldCopyUserDefinition)
						{
							switch (sequence.Join1FieldCopyEditType)
							{
								case EditTypes.Maximum:
								case EditTypes.Minimum:
									// This path reads inputDeviceInfo.FormatInfo, so it needs
									// device info to be present.
									if (!inputDeviceInfo.FormatInfo.JoinUserDefinitionMinMaxSupport)
									{
										// 未対応バージョンでは「データコピー」として処理
										joinType = JoinTypes.FieldCopy;
									}
									break;
								case EditTypes.Calculation:
									if (!inputDeviceInfo.FormatInfo.JoinUserDefinitionCalculationSupport)
									{
										// 未対応バージョンでは「データコピー」として処理
										joinType = JoinTypes.FieldCopy;
									}
									break;
							}
						}
						parameter.Value = (int)joinType;
						break;
					case DATACOMPARETYPE1_SEQUENCE:
						parameter.Value = (int)sequence.GetJoinFieldCopyDataCompareType(0);
						break;
					case DATEFORMAT1_SEQUENCE:
						parameter.Value = sequence.GetJoinFieldCopyDateFormat(0);
						break;
					case COMPAREDATA1_SEQUENCE:
						// The check uses the item's own join type, not the possibly downgraded
						// one. For anything other than a Maximum or Minimum user-definition copy,
						// continue skips the parameter and leaves its Value as it was.
						if (sequence.JoinType[0] != JoinTypes.FieldCopyUserDefinition
							|| (sequence.Join1FieldCopyEditType != EditTypes.Maximum
								&& sequence.Join1FieldCopyEditType != EditTypes.Minimum))
						{
							continue;
						}
						InputDeviceCommandCopyFieldCompareData compareData = inputDeviceInfo.CommandCopyFieldCompareData;

						StringBuilder compareCommands = new StringBuilder();
						foreach (string conpareDataItem in sequence.GetJoinFieldCopyCompareDataList(0))
						{
							// Each compare item is formatted by the device's compare-data command,
							// and items that format to null are dropped. An empty list therefore
							// yields an empty string.
							string buffCompareData = compareData.FormatCommand(conpareDataItem);
							if (buffCompareData != null)
							{
								compareCommands.Append(buffCompareData);
							}
						}
						parameter.Value = compareCommands.ToString();
						break;
					case PRESET_TABLE_NO_SEQUENCE:
						if (presetDefinition == null)
						{
							// Zero stands for no preset table.
							parameter.Value = 0;
						}
						else
						{
							parameter.Value = presetDefinition.No;
						}
						break;
					case ADD_AND_SUB_SEQUENCE:
						//固有機能を見て設定値を変更
						parameter.Value = sequence.getAddAndSubSequenceValue(existExtended);
						break;
					case SAVE_SEQUENCE:
						parameter.Value = sequence.SaveSequenceValue;
						break;
					case CLEAR_TIMING_SEQUENCE:
						parameter.Value = (int)sequence.ClearTimingSequence;
						break;
					case NUMBER_OF_PRINTS_SEQUENCE:
						parameter.Value = sequence.NumberOfPrints;
						break;
					case MINIMUM_SEQUENCE:
						parameter.Value = sequence.MinimumSequenceValue;
						break;
					case MAXIMUM_SEQUENCE:
						parameter.Value = sequence.MaximumSequenceValue;
						break;
					case PASS_VALUE_SEQUENCE:
						parameter.Value = sequence.SetPassCheckValue;
						break;
					case IS_HEAD_LABEL_ITEM:
						parameter.Value = sequence.HeadLabelItem;
						break;
					case IS_TAIL_LABEL_ITEM:
						parameter.Value = sequence.TailLabelItem;
						break;
					case SET_PRINT_COUNT:
						parameter.Value = sequence.SetPrintCount;
						break;
					default:
						// Any parameter name without a case here is rejected with code 40998.
						int errorCode2 = 40998;
						BuildStatus statusOut2 = new BuildStatus(errorCode2, sequence, ErrorMessage.CommandBuildErrorExCommand);
						throw new CommandFormatException(statusOut2);
				}
			}

			//  コマンド作成
			return commandFormat.FormatCommand();
		}

		/// <summary>
		/// 設定されたモードの入力機器シーケンスコマンドを取得する
		/// </summary>
		/// <param name="mode">モード</param>
		/// <returns>対象の入力機器シーケンスコマンド</returns>
		protected PrinterCommandFormat GetCommandFormat(InputDeviceCommandSequence.InputMode mode)
		{
			PrinterCommandFormat commandFormat;
			string modeCriteria = "InputMode = '{0}'";
			// The enum is formatted by its member name, which produces a filter such as "InputMode
			// = 'Copy1'".
			string dataCriteria = string.Format(CultureInfo.InvariantCulture, modeCriteria, mode);
			DataRow[] dataRowList = mCommand.Select(dataCriteria);
			if (dataRowList.Length > 0)
			{
				// If several rows match, only the first one is used.
				commandFormat = PrinterCommand.GetCommandFormat(dataRowList[0]);
			}
			else
			{
				// Null tells FormatCommand that the mode has no format, which it turns into error
				// 40902.
				commandFormat = null;
			}

			return commandFormat;
		}
	}
}
