/*
 * Turns one layout field into the text of an input-device command. FormatCommand first reduces the
 * field's ExCommand edit result to bytes and then to an uppercase hex string. It then picks the
 * command format row for the requested mode through GetCommandFormat and fills each parameter of
 * that format, by name, from the field, the extended field list and the binary command table. Up
 * to three join slots follow one pattern, with slots 1, 2 and 3 read from index 0, 1 and 2. A
 * missing format, an unresolved field number or an unknown parameter name ends in a
 * CommandFormatException.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Globalization;

using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.Edit;
using DalleTro.CommandBuilder;
using DalleTro.Files;
using DalleTro.Language;

namespace DalleTro.PrinterCommands
{
	/// <summary>
	/// Adds no fields of its own: only parameter-name constants, the command table passed to the
	/// base, and the per-call work in FormatCommand.
	/// </summary>
	public class InputDeviceCommandBinary : PrinterCommand
	{
		////////////////////////////////////////////////////////////////////////////////////////////
		#region バイナリーコマンドパラメーター名称定義

		protected const string FIELD_NO_STANDARD = "FIELDNO";                // パラメーター名称(フィールド番号)
		/// <summary>
		/// Each name is compared with PrinterCommandParameter.Name in the switch of FormatCommand,
		/// so a format parameter spelled any other way reaches the default branch and throws.
		/// </summary>
		protected const string FIX_DATA_STANDARD = "FIXFIELD";               // パラメーター名称(固定データ)
		protected const string NAME_STANDARD = "FIELDNAME";                  // パラメーター名称(フィールド名)

		/// <summary>
		/// The slot 1 names below repeat for slots 2 and 3 with only the trailing digit changed; a
		/// new per-slot parameter needs a constant and a case for each of the three slots.
		/// </summary>
		protected const string COPY_FIELD_NO1_STANDARD = "COPYFIELDNO1";     // パラメーター名称(転送先1フィールド番号)
		protected const string COPY_LENGTH1_STANDARD = "COPYLENGTH1";        // パラメーター名称(転送長1)
		protected const string COPY_SOURCE1_STANDARD = "COPYSSTART1";        // パラメーター名称(転送開始（元位置1))
		protected const string COPY_DESTINATION1_STANDARD = "COPYDSTART1";   // パラメーター名称(転送開始（先位置1))
		protected const string SUPPY1_STANDARD = "SUPPLY1";                  // パラメーター名称(余白指定1)
		protected const string EDITTYPE1_STANDARD = "EDITTYPE1";             // パラメーター名称(編集形式1)
		protected const string COLUMNNUMBER1_STANDARD = "COLUMNNUMBER1";     // パラメーター名称(桁列番号1)

		protected const string JOINTYPE1_STANDARD = "JOINTYPE1";			 // パラメーター名称(加工方法1)
		protected const string DATACOMPARETYPE1_STANDARD = "DATACOMPARETYPE1"; // パラメーター名称(データ比較方法1)
		protected const string DATEFORMAT1_STANDARD = "DATEFORMAT1";         // パラメーター名称(日時形式1)
		protected const string COMPAREDATA1_STANDARD = "COMPAREDATA1";       // パラメーター名称(比較データ列1)

		protected const string COPY_FIELD_NO2_STANDARD = "COPYFIELDNO2";     // パラメーター名称(転送先2フィールド番号)
		protected const string COPY_LENGTH2_STANDARD = "COPYLENGTH2";        // パラメーター名称(転送長2)
		protected const string COPY_SOURCE2_STANDARD = "COPYSSTART2";        // パラメーター名称(転送開始（元位置2))
		protected const string COPY_DESTINATION2_STANDARD = "COPYDSTART2";   // パラメーター名称(転送開始（先位置2))
		protected const string SUPPY2_STANDARD = "SUPPLY2";                  // パラメーター名称(余白指定2)
		protected const string EDITTYPE2_STANDARD = "EDITTYPE2";             // パラメーター名称(編集形式2)
		protected const string COLUMNNUMBER2_STANDARD = "COLUMNNUMBER2";     // パラメーター名称(桁列番号2)

		protected const string JOINTYPE2_STANDARD = "JOINTYPE2";			 // パラメーター名称(加工方法2)
		protected const string DATACOMPARETYPE2_STANDARD = "DATACOMPARETYPE2"; // パラメーター名称(データ比較方法2)
		protected const string DATEFORMAT2_STANDARD = "DATEFORMAT2";         // パラメーター名称(日時形式2)
		protected const string COMPAREDATA2_STANDARD = "COMPAREDATA2";       // パラメーター名称(比較データ列2)

		protected const string COPY_FIELD3_STANDARD = "COPYFIELDNO3";        // パラメーター名称(転送先3フィールド番号)
		protected const string COPY_LENGTH3_STANDARD = "COPYLENGTH3";        // パラメーター名称(転送長3)
		protected const string COPY_SOURCE3_STANDARD = "COPYSSTART3";        // パラメーター名称(転送開始（元位置3))
		protected const string COPY_DESTINATION3_STANDARD = "COPYDSTART3";   // パラメーター名称(転送開始（先位置3))
		protected const string SUPPY3_STANDARD = "SUPPLY3";                  // パラメーター名称(余白指定3)
		protected const string EDITTYPE3_STANDARD = "EDITTYPE3";             // パラメーター名称(編集形式3)
		protected const string COLUMNNUMBER3_STANDARD = "COLUMNNUMBER3";     // パラメーター名称(桁列番号3)

		protected const string JOINTYPE3_STANDARD = "JOINTYPE3";			 // パラメーター名称(加工方法3)
		protected const string DATACOMPARETYPE3_STANDARD = "DATACOMPARETYPE3"; // パラメーター名称(データ比較方法3)
		protected const string DATEFORMAT3_STANDARD = "DATEFORMAT3";         // パラメーター名称(日時形式3)
		protected const string COMPAREDATA3_STANDARD = "COMPAREDATA3";       // パラメーター名称(比較データ列3)
		#endregion
		////////////////////////////////////////////////////////////////////////////////////////////

		public InputDeviceCommandBinary(DataTable dataCommand)
			: base(dataCommand)
		{
		}

		/// <summary>
		/// Fills only the parameters that the chosen format lists, so a slot's join accessors are
		/// never called when the format has no parameter for that slot. Returns whatever the format
		/// renders once all values are set.
		/// </summary>
		public string FormatCommand(LayoutItemField field, InputMode mode, ExtendedFieldList fieldList, BinaryCommandTable binaryCommandTable)
		{
			PrinterInfo printerInfo = field.PrinterInfo;
			byte[] extCmdData;
			InputDeviceInfo info = field.InputDeviceInfo;
			EditField extCmdField = field.GetEditField(LayoutItem.EditMode.ExCommand);
			// An edit error stops the build before any format lookup, carrying the edit's own
			// message rather than a BuildStatus code.
			if (extCmdField.Result == EditField.EditResultType.Error)
			{
				throw new InvalidOperationException(extCmdField.ErrorMessage);
			}
			// These four edit kinds carry raw bytes, which are used as they are; every other kind
			// is reduced to its Text and encoded with the field's Encoding, so the resulting bytes
			// depend on that encoding.
			if (extCmdField is EditCommandField)
			{
				extCmdData = ((EditCommandField)extCmdField).Data;
			}
			else if (extCmdField is EditBarcode)
			{
				extCmdData = ((EditBarcode)extCmdField).Data;
			}
			else if (extCmdField is EditJoinField)
			{
				extCmdData = ((EditJoinField)extCmdField).Data;
			}
			else if (extCmdField is EditBinaryData)
			{
				extCmdData = ((EditBinaryData)extCmdField).Data;
			}
			else
			{
				Encoding encoding = field.Encoding;
				extCmdData = encoding.GetBytes(extCmdField.Text);
			}
			StringBuilder strBuilder = new StringBuilder();
			// Each byte becomes two uppercase hex digits with no separator; for example bytes 27
			// and 65 give "1B41", and an empty byte array gives an empty string.
			foreach (byte dat in extCmdData)
			{
				string tmp = dat.ToString("X2", CultureInfo.InvariantCulture);
				strBuilder.Append(tmp);
			}
			string extCmdString = strBuilder.ToString();

			// A null result means the command table has no row for this mode, which is reported
			// with its own status code.
			PrinterCommandFormat cmdFormat = GetCommandFormat(mode);
			if (cmdFormat == null)
			{
				int code = 41402;
				BuildStatus status = new BuildStatus(code, field, ErrorMessage.CommandBuildErrorExCommand);
				throw new CommandFormatException(status);
			}
			// Values are set in place on the format's parameter objects before it renders; they
			// are visited in the format's own order, not the order of the cases below.
			foreach (PrinterCommandParameter param in cmdFormat.Parameters)
			{
				string paramName = param.Name;
				switch (paramName)
				{
					case FIELD_NO_STANDARD:
						{
							param.Value = fieldList.FieldNo;
							break;
						}
					case FIX_DATA_STANDARD:
						{
							// The hex text is not stored in the parameter itself; the value is
							// whatever AddString returns for it, and the field name case does the
							// same with DisplayName.
							param.Value = binaryCommandTable.AddString(extCmdString);
							break;
						}
					case NAME_STANDARD:
						{
							param.Value = binaryCommandTable.AddString(field.DisplayName);
							break;
						}
					case COPY_FIELD_NO1_STANDARD:
						{
							int fieldNo;
							// For these three join types the slot points at another field, found
							// by Join1FieldName under the Owner node; for any other type the
							// number is looked up for this field's own Name under the Join1 node.
							switch (field.Join1JoinType)
							{
								case JoinTypes.Input:
								case JoinTypes.FieldCopy:
								case JoinTypes.FieldCopyUserDefinition:
									{
										fieldNo = fieldList.SearchFieldNo(field.Join1FieldName, FieldNode.Owner);
										break;
									}
								default:
									{
										fieldNo = fieldList.SearchFieldNo(field.Name, FieldNode.Join1);
										break;
									}
							}
							// Zero or a negative number means the lookup gave no usable field, and
							// the build stops with this slot's status code instead of sending that
							// number.
							if (fieldNo <= 0)
							{
								int code = 41431;
								BuildStatus status = new BuildStatus(code, field, ErrorMessage.CommandBuildErrorExCommand);
								throw new CommandFormatException(status);
							}
							param.Value = fieldNo;
							break;
						}
					case COPY_LENGTH1_STANDARD:
						{
							// Slot 1 maps to index 0 in the indexed accessors; slot 2 uses 1 and
							// slot 3 uses 2.
							int len = field.GetJoinFieldCopyLengthForCommand(0);
							param.Value = len;
							break;
						}
					case COPY_SOURCE1_STANDARD:
						{
							int start = field.GetJoinFieldCopyStartForCommand(0);
							param.Value = start;
							break;
						}
					case COPY_DESTINATION1_STANDARD:
						{
							int start = field.Join1FieldPasteStart;
							param.Value = start;
							break;
						}
					case SUPPY1_STANDARD:
						{
							// The cast values are sent as plain integers, so renumbering the
							// members behind them changes the command output.
							int type = (int)field.Join1Filling;
							param.Value = type;
							break;
						}
					case EDITTYPE1_STANDARD:
						{
							int type = (int)field.Join1FieldCopyEditType;
							param.Value = type;
							break;
						}
					case COLUMNNUMBER1_STANDARD:
						{
							int num = field.Join1FieldCopyColumnNumber;
							param.Value = num;
							break;
						}
					case JOINTYPE1_STANDARD:
						{
							// Reads JoinType[0], a different property from the Join1JoinType used
							// for the field number above.
							JoinTypes type = field.JoinType[0];
							// A user-defined copy falls back to plain FieldCopy when the device
							// format lacks support for its edit type: Maximum and Minimum need
							// JoinUserDefinitionMinMaxSupport, Calculation needs
							// JoinUserDefinitionCalculationSupport, and any other edit type keeps
							// FieldCopyUserDefinition.
							if (type == JoinTypes.FieldCopyUserDefinition)
							{
								switch (field.Join1FieldCopyEditType)
								{
									case EditTypes.Maximum:
									case EditTypes.Minimum:
										{
											if (info.FormatInfo.JoinUserDefinitionMinMaxSupport == false)
											{
												type = JoinTypes.FieldCopy;
											}
											break;
										}
									case EditTypes.Calculation:
										{
											if (info.FormatInfo.JoinUserDefinitionCalculationSupport == false)
											{
												type = JoinTypes.FieldCopy;
											}
											break;
										}
								}
							}
							param.Value = (int)type;
							break;
						}
					case DATACOMPARETYPE1_STANDARD:
						{
							int type = (int)field.GetJoinFieldCopyDataCompareType(0); ;
							param.Value = type;
							break;
						}
					case DATEFORMAT1_STANDARD:
						{
							string format = field.GetJoinFieldCopyDateFormat(0);
							param.Value = format;
							break;
						}
					case COMPAREDATA1_STANDARD:
						{
							// Compare data is built when the slot is a user-defined copy with
							// Maximum, or when its edit type is Minimum whatever the join type;
							// otherwise the parameter keeps whatever value it already had.
							if ((field.JoinType[0] == JoinTypes.FieldCopyUserDefinition && field.Join1FieldCopyEditType == EditTypes.Maximum)
								|| (field.Join1FieldCopyEditType == EditTypes.Minimum))
							{
								InputDeviceCommandCopyFieldCompareData commandCopyFieldCompare = info.CommandCopyFieldCompareData;
								StringBuilder merge = new StringBuilder();
								foreach (string compareData in field.GetJoinFieldCopyCompareDataList(0))
								{
									// Each compare entry is formatted on its own; entries that
									// format to null are dropped and the rest are joined with
									// nothing between them, so an empty list yields an empty
									// string.
									string compareDataCommand = commandCopyFieldCompare.FormatCommand(compareData);
									if (compareDataCommand != null)
									{
										merge.Append(compareDataCommand);
									}
								}
								param.Value = merge.ToString();
							}
							break;
						}
					// Same resolution as slot 1, using Join2JoinType, Join2FieldName or the Join2
					// node, and this slot's own status code.
					case COPY_FIELD_NO2_STANDARD:
						{
							int fieldNo;
							switch (field.Join2JoinType)
							{
								case JoinTypes.Input:
								case JoinTypes.FieldCopy:
								case JoinTypes.FieldCopyUserDefinition:
									{
										fieldNo = fieldList.SearchFieldNo(field.Join2FieldName, FieldNode.Owner);
										break;
									}
								default:
									{
										fieldNo = fieldList.SearchFieldNo(field.Name, FieldNode.Join2);
										break;
									}
							}
							if (fieldNo <= 0)
							{
								int code = 41432;
								BuildStatus status = new BuildStatus(code, field, ErrorMessage.CommandBuildErrorExCommand);
								throw new CommandFormatException(status);
							}
							param.Value = fieldNo;
							break;
						}
					case COPY_LENGTH2_STANDARD:
						{
							int len = field.GetJoinFieldCopyLengthForCommand(1);
							param.Value = len;
							break;
						}
					case COPY_SOURCE2_STANDARD:
						{
							int start = field.GetJoinFieldCopyStartForCommand(1);
							param.Value = start;
							break;
						}
					case COPY_DESTINATION2_STANDARD:
						{
							int start = field.Join2FieldPasteStart;
							param.Value = start;
							break;
						}
					case SUPPY2_STANDARD:
						{
							int type = (int)field.Join2Filling;
							param.Value = type;
							break;
						}
					case EDITTYPE2_STANDARD:
						{
							int type = (int)field.Join2FieldCopyEditType;
							param.Value = type;
							break;
						}
					case COLUMNNUMBER2_STANDARD:
						{
							int num = field.Join2FieldCopyColumnNumber;
							param.Value = num;
							break;
						}
					case JOINTYPE2_STANDARD:
						{
							// Same fallback as slot 1, applied to JoinType[1] and
							// Join2FieldCopyEditType.
							JoinTypes type = field.JoinType[1];
							if (type == JoinTypes.FieldCopyUserDefinition)
							{
								switch (field.Join2FieldCopyEditType)
								{
									case EditTypes.Maximum:
									case EditTypes.Minimum:
										{
											if (info.FormatInfo.JoinUserDefinitionMinMaxSupport == false)
											{
												type = JoinTypes.FieldCopy;
											}
											break;
										}
									case EditTypes.Calculation:
										{
											if (info.FormatInfo.JoinUserDefinitionCalculationSupport == false)
											{
												type = JoinTypes.FieldCopy;
											}
											break;
										}
								}
							}
							param.Value = (int)type;
							break;
						}
					case DATACOMPARETYPE2_STANDARD:
						{
							int type = (int)field.GetJoinFieldCopyDataCompareType(1); ;
							param.Value = type;
							break;
						}
					case DATEFORMAT2_STANDARD:
						{
							string format = field.GetJoinFieldCopyDateFormat(1);
							param.Value = format;
							break;
						}
					case COMPAREDATA2_STANDARD:
						{
							// Same condition and merging as slot 1, using index 1 and
							// Join2FieldCopyEditType.
							if ((field.JoinType[1] == JoinTypes.FieldCopyUserDefinition && field.Join2FieldCopyEditType == EditTypes.Maximum)
								|| (field.Join2FieldCopyEditType == EditTypes.Minimum))
							{
								InputDeviceCommandCopyFieldCompareData commandCopyFieldCompare = info.CommandCopyFieldCompareData;
								StringBuilder merge = new StringBuilder();
								foreach (string compareData in field.GetJoinFieldCopyCompareDataList(1))
								{
									string compareDataCommand = commandCopyFieldCompare.FormatCommand(compareData);
									if (compareDataCommand != null)
									{
										merge.Append(compareDataCommand);
									}
								}
								param.Value = merge.ToString();
							}
							break;
						}
					// Same resolution as slot 1, using Join3JoinType, Join3FieldName or the Join3
					// node, and this slot's own status code.
					case COPY_FIELD3_STANDARD:
						{
							int fieldNo;
							switch (field.Join3JoinType)
							{
								case JoinTypes.Input:
								case JoinTypes.FieldCopy:
								case JoinTypes.FieldCopyUserDefinition:
									{
										fieldNo = fieldList.SearchFieldNo(field.Join3FieldName, FieldNode.Owner);
										break;
									}
								default:
									{
										fieldNo = fieldList.SearchFieldNo(field.Name, FieldNode.Join3);
										break;
									}
							}
							if (fieldNo <= 0)
							{
								int code = 41433;
								BuildStatus status = new BuildStatus(code, field, ErrorMessage.CommandBuildErrorExCommand);
								throw new CommandFormatException(status);
							}
							param.Value = fieldNo;
							break;
						}
					case COPY_LENGTH3_STANDARD:
						{
							int len = field.GetJoinFieldCopyLengthForCommand(2); ;
							param.Value = len;
							break;
						}
					case COPY_SOURCE3_STANDARD:
						{
							int start = field.GetJoinFieldCopyStartForCommand(2);
							param.Value = start;
							break;
						}
					case COPY_DESTINATION3_STANDARD:
						{
							int start = field.Join3FieldPasteStart;
							param.Value = start;
							break;
						}
					case SUPPY3_STANDARD:
						{
							int type = (int)field.Join3Filling;
							param.Value = type;
							break;
						}
					case EDITTYPE3_STANDARD:
						{
							int type = (int)field.Join3FieldCopyEditType;
							param.Value = type;
							break;
						}
					case COLUMNNUMBER3_STANDARD:
						{
							int num = field.Join3FieldCopyColumnNumber;
							param.Value = num;
							break;
						}
					case JOINTYPE3_STANDARD:
						{
							// Same fallback as slot 1, applied to JoinType[2] and
							// Join3FieldCopyEditType.
							JoinTypes type = field.JoinType[2];
							if (type == JoinTypes.FieldCopyUserDefinition)
							{
								switch (field.Join3FieldCopyEditType)
								{
									case EditTypes.Maximum:
									case EditTypes.Minimum:
										{
											if (info.FormatInfo.JoinUserDefinitionMinMaxSupport == false)
											{
												type = JoinTypes.FieldCopy;
											}
											break;
										}
									case EditTypes.Calculation:
										{
											if (info.FormatInfo.JoinUserDefinitionCalculationSupport == false)
											{
												type = JoinTypes.FieldCopy;
											}
											break;
										}
								}
							}
							param.Value = (int)type;
							break;
						}
					case DATACOMPARETYPE3_STANDARD:
						{
							int type = (int)field.GetJoinFieldCopyDataCompareType(2);
							param.Value = type;
							break;
						}
					case DATEFORMAT3_STANDARD:
						{
							string format = field.GetJoinFieldCopyDateFormat(2);
							param.Value = format;
							break;
						}
					case COMPAREDATA3_STANDARD:
						{
							// Same condition and merging as slot 1, using index 2 and
							// Join3FieldCopyEditType.
							if ((field.JoinType[2] == JoinTypes.FieldCopyUserDefinition && field.Join3FieldCopyEditType == EditTypes.Maximum)
							|| (field.Join3FieldCopyEditType == EditTypes.Minimum))
							{
								InputDeviceCommandCopyFieldCompareData commandCopyFieldCompare = info.CommandCopyFieldCompareData;
								StringBuilder merge = new StringBuilder();
								foreach (string compareData in field.GetJoinFieldCopyCompareDataList(2))
								{
									string compareDataCommand = commandCopyFieldCompare.FormatCommand(compareData);
									if (compareDataCommand != null)
									{
										merge.Append(compareDataCommand);
									}
								}
								param.Value = merge.ToString();
							}
							break;
						}
					// A parameter name not handled above stops the build, so a format can never be
					// rendered with a parameter left unfilled by this method.
					default:
						{
							int code = 41498;
							BuildStatus status = new BuildStatus(code, field, ErrorMessage.CommandBuildErrorExCommand);
							throw new CommandFormatException(status);
						}
				}
			}
			// Rendering happens only after the loop, once every listed parameter has been filled.
			string tmpStr = cmdFormat.FormatCommand();
			return tmpStr;
		}

		/// <summary>
		/// Builds a DataTable filter on the InputMode column and takes the first matching row; any
		/// later rows with the same mode are ignored, and no match gives null.
		/// </summary>
		protected PrinterCommandFormat GetCommandFormat(InputMode mode)
		{
			PrinterCommandFormat printerCommandFormat;
			string WHERE = "InputMode = '{0}'";
			// The enum is formatted by its member name, so Copy12 gives the filter InputMode =
			// 'Copy12'; a match needs the rows to store mode names, not the numbers 0 to 7.
			string searchWhere = string.Format(CultureInfo.InvariantCulture, WHERE, mode);
			// mCommand is the command table held by the base class.
			DataRow[] rows = mCommand.Select(searchWhere);
			if (rows.Length > 0)
			{
				// The row is turned into a format by the base class's static GetCommandFormat,
				// which takes a DataRow rather than a mode.
				printerCommandFormat = PrinterCommand.GetCommandFormat(rows[0]);
			}
			else
			{
				printerCommandFormat = null;
			}
			return printerCommandFormat;
		}

		/// <summary>
		/// Chooses which command format row is used; the numbers are fixed, but only the member
		/// names take part in the row lookup in GetCommandFormat.
		/// </summary>
		public enum InputMode
		{
			Fix = 0,
			Copy1 = 1,
			Copy2 = 2,
			Copy3 = 3,
			Copy12 = 4,
			Copy13 = 5,
			Copy23 = 6,
			Copy123 = 7
		}
	}
}
