/*
 * Checks values typed into property fields against the limits of the layout item, the project and
 * the input device, and throws an ArgumentException with a formatted ErrorMessage text at the
 * first rule broken; a valid value returns with no result. The single-value CheckInputEmulator
 * picks its rules by item type: a quantity range for print quantities, a graphic lookup for
 * graphics, and for fields either a table registration-number lookup or byte-length and
 * character-class checks followed by checks on reference fields fed by the field. The list
 * overloads re-check joined, table-converted fields whose sources are among the edited items,
 * using the joined preview value as the registration number. CheckInputLengthCheckType and
 * CheckInputCharacterCheckType are the shared length and character rules, and the remaining
 * methods check preset-table and number ranges. All methods are static and share no state, and
 * each message names the parameter with its leading spaces removed.
 */
namespace DalleTro.Elements
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using DalleTro.Edit;
	using DalleTro.Files;
	using DalleTro.Finder;
	using System.ComponentModel;
	using DalleTro.Language;
	using DalleTro.PrinterInfos;
	using System.Text;
	
	public partial class PropertyInputCheck
	{
		#region 入力チェック
		/// <summary>
		/// Checks one input string for one item. Items that are not a print quantity, graphic or
		/// field pass unchecked. testPrint switches the quantity limit to the device's test-print
		/// sheet maximum.
		/// </summary>
		public static void CheckInputEmulator(string inputValue, LayoutItem item, string parameterName, bool testPrint)
		{
			//指定値以外文言表示
			if(item is LayoutItemPrintQuantity)
			{
				//数量の場合は、現プロジェクトのデバイスが変更され、入力上限が変わることがあるため、実行時デバイスを参照して入力上限を算出する
				int inputMin = 1;
				int inputMax;
				PrinterInfo printerInfo = item.PrinterInfo;
				InputDeviceInfo inputDeviceInfo = item.InputDeviceInfo;
				// Without a printer or input device the range is 1 to 1, so only "1" passes and
				// the single-value message is used.
				if(printerInfo == null || inputDeviceInfo == null)
				{
					inputMax = 1;
				}
				else if(testPrint)
				{
					inputMax = inputDeviceInfo.FunctionInfo.TestPrintSheetCountMax;
				}
				else
				{
					// decimal.ToInt32 drops any fractional part of the maximum, toward zero.
					inputMax = decimal.ToInt32(((LayoutItemPrintQuantity)item).CheckRangeMaxValueMax);
				}
				// Keeps the upper bound at least 1 so the range is never empty; when both bounds
				// are equal the message names the single accepted value.
				inputMax = Math.Max(inputMin, inputMax);
				int ivalue;
				// Parse failures and the out-of-range throw below share one catch, so "abc", ""
				// and "0" all give the same range message. Example: a range of 1 to 99 with input
				// "100" gives InputRangeError with 1 and 99.
				try
				{
					ivalue = int.Parse(inputValue, CultureInfo.InvariantCulture);
					if(ivalue < inputMin || ivalue > inputMax)
					{
						throw new ArgumentException();
					}
				}
				catch
				{
					// Leading spaces are trimmed from the display name in every message this class
					// builds.
					string name = parameterName.TrimStart(' ');
					string message;
					if(inputMin == inputMax)
					{
						// Used when both bounds are equal, for example 1 and 1 when no device is
						// known.
						message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError, name, inputMin);
					}
					else
					{
						message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, name, inputMin, inputMax);
					}
					throw new ArgumentException(message);
				}
			}
			else if(item is LayoutItemGraphic)
			{
				// 数値に変換する
				int gaidNo;
				// A number that cannot be parsed and a number with no graphic give the same
				// message; only the parse failure keeps the inner exception.
				try
				{
					gaidNo = int.Parse(inputValue, CultureInfo.InvariantCulture);
				}
				catch (Exception e)
				{
					string nameNoSpace = parameterName.TrimStart(' ');
					string message = string.Format(
						CultureInfo.InvariantCulture,
						ErrorMessage.InputGraphicNoError,
						nameNoSpace);
					throw new ArgumentException(message, e);
				}
				
				// プロジェクトから、image_idで引いてGraphicが見つかるか取得する
				if (item.ProjectFinder.GetGraphic(gaidNo) == null) {
					string nameNoSpace = parameterName.TrimStart(' ');
					string message = string.Format(
						CultureInfo.InvariantCulture,
						ErrorMessage.InputGraphicNoError,
						nameNoSpace);
					throw new ArgumentException(message);
				}
			}
			else if (item is LayoutItemField)
			{
				//項目とセテイン系
				LayoutItemField field = (LayoutItemField)item;
				
				// With table conversion on, the input is a registration number in the field's
				// table, so the table must exist before any character or number check.
				if(field.TableConversion)
				{
					//テーブル変換ありの場合
					bool allowZeroPaddingRegistrationNo = field.InputDeviceInfo == null ? false : field.InputDeviceInfo.TableInfo.AllowZeroPaddingRegistrationNo;
					// The table comes from the field's own table number, and a project finder of
					// null counts as a missing table.
					int tableNo = field.TableNo;
					Table table = field.ProjectFinder == null ? null : field.ProjectFinder.GetTable(tableNo);
					if(table == null)
					{
						//テーブル番号指定ミス
						string name = parameterName.TrimStart(' ');
						string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputTableError, name);
						throw new ArgumentException(message);
					}
					
					//文字チェック
					CheckInputLengthCheckType(inputValue, field, parameterName);
					
					//テーブル登録No存在チェック
					string tableRegistrationData;
					// Any failure inside this block, including a parse error or a lookup error,
					// becomes one of two registration-number messages, chosen by whether the
					// device allows zero padding.
					try
					{
						// Empty input skips the lookup and yields an empty string, which passes
						// the null check below; whether empty input is allowed is left to the
						// length check above.
						if(string.IsNullOrEmpty(inputValue))
						{
							tableRegistrationData = string.Empty;
						}
						else
						{
							//テーブルの存在チェック
							int regNo = int.Parse(inputValue, CultureInfo.InvariantCulture);
							//文字をparseしてしまうと、0埋め文言での入力を比較することができないため、入力そのもので比較を行う
							if(inputValue != inputValue.Trim())
							{
								//入力値チェックに違反している(.NET Frameworkでは空白を含んでいても文字列型をint型に変換することが可能なためこちらで補正する)
								throw new ArgumentException();
							}
							if(!allowZeroPaddingRegistrationNo)
							{
								//機種の制約により0埋めの文言の入力が不可な場合は、入力値チェックに違反している
								string intStr = regNo.ToString(CultureInfo.InvariantCulture);
								// Example: "007" parses to 7, and "7" differs from "007", so it is
								// rejected when padding is not allowed and accepted when it is.
								if(inputValue != intStr)
								{
									throw new ArgumentException();
								}
							}
							//データ変換する際に、登録No.が入力コンソールにないデータを構成しているかチェックする
							bool isReferedPresetData = EditField.IsReferedTableDataInConsole(tableNo, regNo, field.InputDeviceInfo);
							
							//コンソールに登録されているデータであればチェックをスキップし、該当データの項目長をチェックし直さなくて済むようにする
							if(isReferedPresetData)
							{
								// Data registered on the console is given an empty string so that
								// it passes the null check below.
								tableRegistrationData = string.Empty;
							}
							else
							{
								tableRegistrationData = table.GetRegistrationData(tableNo, regNo);
							}
						}
					}
					catch(Exception e)
					{
						string pname = parameterName.TrimStart(' ');
						string message;
						// The padding flag chooses the message so that the message can say whether
						// leading zeros are permitted.
						if(allowZeroPaddingRegistrationNo)
						{
							message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputTableRegistrationNoInputError, pname);
						}
						else
						{
							message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputTableRegistrationNoInputWithoutZeroPaddingError, pname);
						}
						throw new ArgumentException(message, e);
					}
					// Null means the table has no data for this registration number; an empty
					// string from an empty input or console data passes.
					if(tableRegistrationData == null)
					{
						//テーブルの存在チェック
						string name = parameterName.TrimStart(' ');
						string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputTableRegistrationDataNotExist, name);
						throw new ArgumentException(message);
					}
				}
				else
				{
					//テーブル変換なしの場合
					Encoding enc = field.Encoding;
					// The byte limit depends on the kind of field; the branches below are checked
					// in order, so a barcode never gets the fixed-text reduction.
					int encNum;
					if(field is LayoutItemBarcode)
					{
						// Barcodes are limited by their own input length instead of the field
						// length.
						encNum = ((LayoutItemBarcode)field).InputLength;
					}
					else if(field is LayoutItemDateTime)
					{
						//frameworkとの整合が悪いため現在と同様の動作にとどめる
						encNum = int.MaxValue;
					}
					else if(field.DataType == DataTypes.Input && field.TextUseage == TextUseageTypes.Fixed)
					{
						// In input mode with fixed text, the fixed text's byte count is taken off
						// the field length. Example: length 10 and a 3-byte text leave 7 bytes for
						// input.
						encNum = field.Length - enc.GetByteCount(field.Text); //入力モード+固定使用なら前置文言を考慮
					}
					else
					{
						// All other fields use the plain field length in bytes.
						encNum = field.Length;
					}
					// Lengths are counted in bytes of the field's encoding, so a double-byte
					// character uses two units of the limit.
					int inputLen = enc.GetByteCount(inputValue);
					// Example: if each character takes 2 bytes in the field's encoding, six
					// characters count as 12 and fail a limit of 10.
					if(encNum < inputLen)
					{
						string name = parameterName.TrimStart(' ');
						// The message reports the byte limit in use, so for fixed text it shows
						// the reduced value.
						string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, name, encNum);
						throw new ArgumentException(message);
					}
					
					//文字チェック
					CheckInputLengthCheckType(inputValue, field, parameterName);
					
					//入力文字の範囲指定
					List<char> priceCheckedChars;
					// Price fields also accept '.', accept ',' on SmaPri devices, and accept '-'
					// only when the device allows negative prices.
					if(field is LayoutItemPrice)
					{
						// The character check runs per character, so these extras are accepted at
						// any position. For example, "12.5" passes a numeric check.
						priceCheckedChars = new List<char>();
						priceCheckedChars.Add('.');
						// The SmaPri device type is read from the item, which is the same object
						// as the field.
						if(item.InputDeviceInfo != null && item.InputDeviceInfo.DeviceType == DalleTro.PrinterInfos.InputDeviceInfo.InputDeviceTypes.SmaPri)
						{
							//SMAPRIの場合
							priceCheckedChars.Add(',');
						}
						InputDeviceInfo inputDeviceInfo = field.InputDeviceInfo;
						bool isAvailableNegativeValue = inputDeviceInfo == null ? false : inputDeviceInfo.PriceItemInfo.IsAvailableNegativeValue;
						if(isAvailableNegativeValue)
						{
							priceCheckedChars.Add('-');
						}
					}
					else
					{
						// Null means no extra characters, so only the field's character type
						// decides.
						priceCheckedChars = null;
					}
					
					//入力文字の範囲チェック
					CheckInputCharacterCheckType(inputValue, field.InputCharCheckType, priceCheckedChars, parameterName);
					
					//参照元参照先
					foreach(LayoutItemField toItem in field.GetDataDestinationDirectFields())
					{
						// The input also acts as a registration number in the table of each
						// reference field that is table-converted and lists this field as a
						// source, so that number must exist there too.
						if(toItem.DataType == DataTypes.Reference &&
						   toItem.TableConversion &&
						   toItem.GetDataSourceFields().Contains(field) //参照先の参照元が、一致
						  )
						{
							//テーブル番号
							int tableNo = toItem.TableNo;
							
							//テーブルの存在チェック
							Table table = toItem.ProjectFinder == null ? null : toItem.ProjectFinder.GetTable(tableNo);
							// This message names the reference field, not the edited parameter.
							if(table == null)
							{
								string message = string.Format(
									CultureInfo.InvariantCulture,
									ErrorMessage.InputTableReferenceTableError, toItem.Name);
								throw new ArgumentException(message);
							}
							
							//演出結果から、項目の値作成
							string toItemValue;
							// Any failure here gives one message that names both the edited
							// parameter and the reference field. The console check uses the source
							// field's device while the table comes from the reference field.
							try
							{
								// Unlike the branch above, zero padding is not checked here; only
								// surrounding white space is rejected.
								if(inputValue != inputValue.Trim())
								{
									//入力値チェックに違反している(.NET Frameworkでは空白を含んでいても文字列型をint型に変換することが可能なためこちらで補正する)
									throw new ArgumentException();
								}
								//文字列をparseしてしまうと0埋め文言での入力を比較することが困難となるため入力そのもので比較
								int regNo = int.Parse(inputValue, CultureInfo.InvariantCulture);
								
								//データ変換する際に、登録No.が入力コンソールにないデータを構成しているかチェックする
								bool isReferedPresetData = EditField.IsReferedTableDataInConsole(tableNo, regNo, field.InputDeviceInfo);
								//コンソールに登録されているデータであればチェックをスキップし、該当データの項目長をチェックし直さなくて済むようにする
								if(isReferedPresetData)
								{
									// Console data gets an empty string so that it skips the null
									// check below.
									toItemValue = string.Empty;
								}
								else
								{
									toItemValue = table.GetRegistrationData(tableNo, regNo);
								}
							}
							catch
							{
								throw new ArgumentException(string.Format(
										CultureInfo.InvariantCulture,
										ErrorMessage.InputTableReferenceRegistrationNoError,
										parameterName.TrimStart(' '),
										toItem.Name
									));
							}
							
							//toItemValueがnullでなければチェックしない
							if(toItemValue == null)
							{
								// A null value means the reference field's table has no data for
								// the typed number.
								throw new ArgumentException(string.Format(
										CultureInfo.InvariantCulture,
										ErrorMessage.InputTableReferenceRegistrationDataNotExist,
										parameterName.TrimStart(' '),
										toItem.Name
									));
							}
						}
					}
				}
			}
		}
		
		#region テーブルでの参照No入力時の、ジョインされている参照先への入力チェック
		/// <summary>
		/// 参照元表現項目で、テーブル変換あり＆引数の参照先項目が含まれるとき、
		/// 参照元表現が成立するか入力チェックする
		/// </summary>
		/// <param name="items"></param>
		/// <param name="layoutFinder"></param>
		/// <param name="propertyDescriptors"></param>
		public static void CheckInputEmulator(
			System.Collections.Generic.IList<LayoutItem> items,
			LayoutItemFinder layoutFinder,
			IList<PropertyDescriptor> propertyDescriptors)
		{
			//引数がテーブル変換なしでの設定を想定
			List<string> parameterNames = new List<string>();
			// Each descriptor becomes a display name in the same order, so the names keep the
			// descriptors' positions.
			foreach(PropertyDescriptor descriptor in propertyDescriptors)
			{
				string parameterName = GetParameterName(descriptor);
				parameterNames.Add(parameterName);
			}
			// The string-list overload does all the checking; this overload only supplies the
			// names.
			CheckInputEmulator(items, layoutFinder, parameterNames);
		}
		
		/// <summary>
		/// 参照元表現項目で、テーブル変換あり＆引数の参照先項目が含まれるとき、
		/// 参照元表現が成立するか入力チェックする
		/// </summary>
		/// <param name="items"></param>
		/// <param name="layoutFinder"></param>
		/// <param name="parameterNames"></param>
		public static void CheckInputEmulator(
			System.Collections.Generic.IList<LayoutItem> items,
			LayoutItemFinder layoutFinder,
			IList<string> parameterNames)
		{
			//テーブル変換あり＆引数の参照先項目が含まれる(引数が参照先になっている)ジョイン系をリストアップ
			List<LayoutItemField> targetValueFields = new List<LayoutItemField>();
			// Every user item in the layout is scanned, and each field that has at least one
			// source among the edited items is collected; the Contains guard keeps each field from
			// being added twice.
			foreach(LayoutItem userItem in layoutFinder.UserItems)
			{
				LayoutItemField targetField = userItem as LayoutItemField;
				if(targetField != null &&
				   /*ジョイン以外もありえるような記述*/
				   !targetValueFields.Contains(targetField))
				{
					System.Collections.Generic.IList<LayoutItemField> sourceFields = targetField.GetDataSourceFields();
					foreach(LayoutItemField sourceField in sourceFields)
					{
						if(items.Contains(sourceField))
						{
							targetValueFields.Add(targetField);
							// One matching source is enough, so the scan of this field's sources
							// stops.
							break;
						}
					}
				}
			}
			//↑ユーザーアイテム一つずつチェック対象に入れているのでスタンプなどでは、毎回検索が走ることに注意
			
			foreach(LayoutItemField targetField in targetValueFields)
			{
				// Of the collected fields, only joined fields with table conversion are checked;
				// the others are skipped.
				if(targetField.DataType == DataTypes.Joined && targetField.TableConversion)
				{
					//エラー表示用に参照元の項目名を連結
					string sourceFieldNamesExp = string.Empty;
					System.Collections.Generic.IList<LayoutItemField> sourceFields = targetField.GetDataSourceFields();
					foreach(LayoutItemField sourceField in sourceFields)
					{
						// Names come from parameterNames by position, so that list must line up
						// index for index with items.
						int index = items.IndexOf(sourceField);
						// Sources outside the edited items add no name to the message.
						if(index >= 0)
						{
							// Source names are joined as "[a][b]" and the outer brackets are then
							// stripped, giving "a][b" for two sources or "a" for one.
							sourceFieldNamesExp = sourceFieldNamesExp + "[" + parameterNames[index].TrimStart(' ') + "]";
						}
					}
					if(sourceFieldNamesExp.StartsWith("[", StringComparison.Ordinal))
					{
						sourceFieldNamesExp = sourceFieldNamesExp.Substring(1);
					}
					if(sourceFieldNamesExp.EndsWith("]", StringComparison.Ordinal))
					{
						sourceFieldNamesExp = sourceFieldNamesExp.Substring(0, sourceFieldNamesExp.Length - 1);
					}
					
					//Tableオブジェクト取得
					int tableNo = targetField.TableNo;
					// A missing table, or a project finder of null, stops the check with a message
					// that names the joined field.
					Table table = targetField.ProjectFinder == null ? null : targetField.ProjectFinder.GetTable(tableNo);
					if(table == null)
					{
						throw new ArgumentException(string.Format(
								CultureInfo.InvariantCulture,
								ErrorMessage.InputTableReferenceTableError, targetField.Name));
					}
					
					//ジョインの演出結果取得
					string registrationData;
					// Any failure in building, trimming, parsing or looking up the joined value
					// gives the registration-number message below, which names the sources and the
					// joined field.
					try
					{
						bool converted;
						// Builds the joined value as the preview would and treats the result as
						// the registration number to look up.
						EncodedString convJoinedData = EditField.EditJoin(
							targetField,
							targetField.LayoutFinder,
							LayoutItem.EditMode.Preview,
							1,
							null,
							out converted);
						// The edited values are not passed to EditJoin; only the joined field and
						// its layout finder are, so the result depends on the values those
						// currently hold.
						string sourceRegNoStr = convJoinedData.ToString();
						if(sourceRegNoStr != sourceRegNoStr.Trim())
						{
							throw new ArgumentException();
						}
						// Unlike the single-value branch, zero padding is not checked for joined
						// values.
						int sourceRegNo = int.Parse(sourceRegNoStr, CultureInfo.InvariantCulture);
						
						//データ変換する際に、登録No.が入力コンソールにないデータを構成しているかチェックする
						bool isReferedPresetData = EditField.IsReferedTableDataInConsole(tableNo, sourceRegNo, targetField.InputDeviceInfo);
						//コンソールに登録されているデータであればチェックをスキップし、該当データの項目長をチェックし直さなくて済むようにする
						if(isReferedPresetData)
						{
							// Console data is given an empty string so that it passes the null
							// check below.
							registrationData = string.Empty;
						}
						else
						{
							registrationData = table.GetRegistrationData(tableNo, sourceRegNo);
						}
					}
					catch
					{
						throw new ArgumentException(string.Format(
								CultureInfo.InvariantCulture,
								ErrorMessage.InputTableReferenceRegistrationNoError,
								sourceFieldNamesExp,
								targetField.Name));
					}
					
					//registrationDataがnullでなければチェックしない
					if(registrationData == null)
					{
						throw new ArgumentException(string.Format(
								CultureInfo.InvariantCulture,
								ErrorMessage.InputTableReferenceRegistrationDataNotExist,
								sourceFieldNamesExp,
								targetField.Name));
					}
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Checks a preset-table value in three steps, the byte length against the definition
		/// length, the definition's length rule, and its character type with no extra characters;
		/// the definition's display name is used in messages.
		/// </summary>
		public static void CheckInputPresetTableDataSet(string inputValue, PresetTableDefinition definition)
		{
			string pname = definition.DisplayName;
			// Falls back to the system default encoding when the definition has no printer or the
			// printer has no encoding.
			Encoding enc = definition.PrinterInfo == null ? null : definition.PrinterInfo.Encoding;
			if(enc == null)
			{
				// Encoding.Default is the system's active code page on .NET Framework, so byte
				// counts can differ between machines.
				enc = Encoding.Default;
			}
			
			int encNum = definition.Length;
			
			int inputLen = enc.GetByteCount(inputValue);
			// Example: a definition length of 8 and an input of 9 bytes fails, and the message
			// gives 8.
			if(encNum < inputLen)
			{
				string name = definition.DisplayName.TrimStart(' ');
				string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, name, encNum);
				throw new ArgumentException(message);
			}
			
			//文字チェック
			CheckInputLengthCheckType(inputValue, definition.InputLengthCheck, encNum, enc, pname);
			
			//入力文字の範囲チェック
			CheckInputCharacterCheckType(inputValue, definition.InputCharCheck, null, pname);
		}
		
		/// <summary>
		/// Works out the same byte length as the no-table branch of CheckInputEmulator, except that
		/// date-time fields get no special case, and then applies the field's length rule. A
		/// barcode uses its input length before any fixed-text reduction is considered.
		/// </summary>
		public static void CheckInputLengthCheckType(string inputValue, LayoutItemField field, string parameterName)
		{
			//Encodingを指定しないと、文字入力系フィールドで文字数が文字列の長さで計算されるため、全角で入力すると文字数が多く入力可能になる
			//→1byte = 30文字制限なのに30文字全角入力できるようになってしまうということ
			Encoding enc = field.Encoding;
			
			int fieldLength;
			LayoutItemBarcode barcode = field as LayoutItemBarcode;
			if(barcode == null)
			{
				if(field.DataType == DataTypes.Input && field.TextUseage == TextUseageTypes.Fixed)
				{
					// Example: a field length of 12 with a 4-byte fixed text leaves 8 bytes.
					fieldLength = field.Length - enc.GetByteCount(field.Text); //入力モード+固定使用なら前置文言を考慮
				}
				else
				{
					fieldLength = field.Length;
				}
			}
			else
			{
				//バーコード系の場合は、独自の項目長を使用
				fieldLength = barcode.InputLength;
			}
			CheckInputLengthCheckType(inputValue, field.InputLengthCheck, fieldLength, enc, parameterName);
		}
		
		/// <summary>
		/// inputValue must not be null, since GetByteCount throws on null. Length rule values not
		/// named in the switch pass with no check.
		/// </summary>
		public static void CheckInputLengthCheckType(string inputValue, InputLengthCheckTypes lengthCheckType, int length, Encoding encoding, string parameterName)
		{
			// Completion requires the byte count to equal the length exactly, and an empty input
			// fails whenever the length is not 0.
			int inputLen = encoding.GetByteCount(inputValue);
			switch(lengthCheckType)
			{
				case InputLengthCheckTypes.Completion:
					//完全一致
					if(length != inputLen)
					{
						string name = parameterName.TrimStart(' ');
						string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthError, name, length);
						throw new ArgumentException(message);
					}
					break;
				// Only null or empty input fails, so input made only of spaces passes this rule.
				case InputLengthCheckTypes.InputRequired:
					//入力文字
					if(string.IsNullOrEmpty(inputValue))
					{
						string name = parameterName.TrimStart(' ');
						string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, name);
						throw new ArgumentException(message);
					}
					break;
				// Null or empty input fails first, and input made only of zeros fails next.
				case InputLengthCheckTypes.NoZeroInput:
					//文字禁止
					if(string.IsNullOrEmpty(inputValue))
					{
						string name = parameterName.TrimStart(' ');
						string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.ZeroInputError, name);
						throw new ArgumentException(message);
					}
					// Rejects any input made only of '0' characters, such as "0" or "000"; "010"
					// passes.
					if(inputValue == new string('0', inputValue.Length))
					{
						string name = parameterName.TrimStart(' ');
						string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.ZeroInputError, name);
						throw new ArgumentException(message);
					}
					break;
			}
		}
		
		/// <summary>
		/// Checks each character in turn and throws at the first one outside the class chosen by
		/// characterCheckType. Empty input passes, and character types not named in the switch
		/// accept anything.
		/// </summary>
		public static void CheckInputCharacterCheckType(string inputValue, InputCharCheckTypes characterCheckType, IList<char> allowedCharacters, string parameterName)
		{
			// Only the ASCII digits are accepted, so full-width digits fail a numeric check.
			string numbers = "1234567890";
			// Only the ASCII letters A to Z, in upper and lower case, are accepted.
			string alphebets = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
			// Contains the space and the ASCII punctuation marks except the backquote, so a
			// backquote fails every symbolic check.
			string symbols = " !\"#$%&'()*+,-./:;<=>?@[\\]^_{|}~";
			// Half-width katakana, including small forms, voicing marks and the prolonged sound
			// mark; full-width katakana is not in the list.
			string kanas = "ｱｲｳｴｵｧｨｩｪｫｶｷｸｹｺｻｼｽｾｿﾀﾁﾂｯﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖｬｭｮﾗﾘﾙﾚﾛﾜｦﾝﾟﾞｰ";
			char[] chars = inputValue.ToCharArray();
			foreach(char c in chars)
			{
				// Allowed extra characters skip the class check completely.
				if(allowedCharacters == null ? false : allowedCharacters.Contains(c))
				{
					continue;
				}
				switch(characterCheckType)
				{
					case InputCharCheckTypes.Numeric:
						//数字
						if(numbers.IndexOf(c) < 0)
						{
							string name = parameterName.TrimStart(' ');
							string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputNumericError, name);
							throw new ArgumentException(message);
						}
						break;
					case InputCharCheckTypes.AlphaSymbolic:
						//英字記号
						if(alphebets.IndexOf(c) < 0 &&
						   symbols.IndexOf(c) < 0
						  )
						{
							string name = parameterName.TrimStart(' ');
							string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputAlphaSymbolicError, name);
							throw new ArgumentException(message);
						}
						break;
					case InputCharCheckTypes.Kana:
						//カタカナ
						if(kanas.IndexOf(c) < 0)
						{
							string name = parameterName.TrimStart(' ');
							string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputKanaError, name);
							throw new ArgumentException(message);
						}
						break;
					case InputCharCheckTypes.AlphaNumericSymbolic:
						//英数記号
						if(alphebets.IndexOf(c) < 0 &&
						   numbers.IndexOf(c) < 0 &&
						   symbols.IndexOf(c) < 0
						  )
						{
							string name = parameterName.TrimStart(' ');
							string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputAlphaNumericSymbolicError, name);
							throw new ArgumentException(message);
						}
						break;
					case InputCharCheckTypes.KanaNumeric:
						//カナ数
						if(numbers.IndexOf(c) < 0 &&
						   kanas.IndexOf(c) < 0
						  )
						{
							string name = parameterName.TrimStart(' ');
							string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputKanaNumericError, name);
							throw new ArgumentException(message);
						}
						break;
					case InputCharCheckTypes.KanaAlphaSymbolic:
						//カナ英記号
						if(alphebets.IndexOf(c) < 0 &&
						   symbols.IndexOf(c) < 0 &&
						   kanas.IndexOf(c) < 0
						  )
						{
							string name = parameterName.TrimStart(' ');
							string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputKanaAlphaSymbolicError, name);
							throw new ArgumentException(message);
						}
						break;
				}
			}
		}
		
		/// <summary>
		/// The parsed flag is not used; only whether the text parses matters, and null fails too.
		/// </summary>
		public static void CheckInputPresetTableDeliveryAvailability(string inputValue, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			bool flag;
			// Only text that bool.TryParse accepts, "True" or "False" in any letter case, is
			// valid.
			if(!bool.TryParse(inputValue, out flag))
			{
				string name = parameterName.TrimStart(' ');
				string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputNotBooleanError, name);
				throw new ArgumentException(message);
			}
		}
		
		public static void CheckInputPresetTableDeliveryStartDate(string inputValue, string inputEndDateValue, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			// An empty start date is allowed. The end date is compared only when it parses; an
			// unreadable end date is left to its own check.
			if(!string.IsNullOrEmpty(inputValue))
			{
				// The value set here is always replaced by the parse result or ends in the throw
				// below.
				DateTime startDateValue = DateTime.Today;
				try
				{
					// DateTime.Parse uses the current culture here, so which date strings are
					// accepted depends on the user's settings.
					startDateValue = DateTime.Parse(inputValue);
				}
				catch
				{
					string name = parameterName.TrimStart(' ');
					string message = string.Format(
						CultureInfo.InvariantCulture,
						ErrorMessage.InputNotDateOrSpaceError,
						name
					);
					throw new ArgumentException(message);
				}
				
				//プリセット送出終了日のチェック
				if(!string.IsNullOrEmpty(inputEndDateValue))
				{
					DateTime endDateValue = DateTime.Today;
					bool parsedEndDateValue = false;
					try
					{
						endDateValue = DateTime.Parse(inputEndDateValue);
						parsedEndDateValue = true;
					}
					catch
					{
						// An end date that cannot be parsed is not compared, and the start date
						// passes.
						parsedEndDateValue = false;
					}
					// Only a start strictly later than the end fails, so the same day for both
					// passes.
					if(parsedEndDateValue && startDateValue.CompareTo(endDateValue) > 0)
					{
						string paramName = parameterName.TrimStart(' ');
						string message = string.Format(
							CultureInfo.InvariantCulture,
							ErrorMessage.InputDeliveryStartDateError,
							paramName
						);
						throw new ArgumentException(message);
					}
				}
			}
		}
		
		public static void CheckInputPresetTableDeliveryEndDate(string inputValue, string inputStartDateValue, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			// Mirrors the start date check: an empty end date passes, and an end date equal to the
			// start date is allowed.
			if(!string.IsNullOrEmpty(inputValue))
			{
				DateTime endDateValue = DateTime.Today;
				try
				{
					endDateValue = DateTime.Parse(inputValue);
				}
				catch
				{
					string name = parameterName.TrimStart(' ');
					string message = string.Format(
						CultureInfo.InvariantCulture,
						ErrorMessage.InputNotDateOrSpaceError,
						name
					);
					throw new ArgumentException(message);
				}
				
				//プリセット送出開始日のチェック
				if(!string.IsNullOrEmpty(inputStartDateValue))
				{
					DateTime startDateValue = DateTime.Today;
					bool parsedStartDateValue = false;
					try
					{
						startDateValue = DateTime.Parse(inputStartDateValue);
						parsedStartDateValue = true;
					}
					catch
					{
						parsedStartDateValue = false;
					}
					// Only an end strictly earlier than the start fails.
					if(parsedStartDateValue && endDateValue.CompareTo(startDateValue) < 0)
					{
						string paramName = parameterName.TrimStart(' ');
						string message = string.Format(
							CultureInfo.InvariantCulture,
							ErrorMessage.InputDeliveryEndDateError,
							paramName
						);
						throw new ArgumentException(message);
					}
				}
			}
		}
		
		public static void CheckInputPresetTableDeliveryDistination(int inputValue, InputDeviceInfo inputDeviceInfo, string parameterName, int tableFieldNoLength)
		{
			InputDeviceTableInfo tableInfo = inputDeviceInfo.TableInfo;
			// Table number 90 is used as the preset table to look up the lower record number.
			int tableNo = 90; //プリセットテーブル
			// The lower bound comes from the device's table info, so inputDeviceInfo must not be
			// null.
			int lower = tableInfo.GetRecordNoMin(tableNo);
			//項目長が指定されていれば、それに合わせて上限を変更する
			int upper = 1;
			// The upper bound is the largest number with tableFieldNoLength digits. Example: 3
			// gives 10^3 - 1 = 999, and 0 gives 0, so only inputs between 0 and the lower bound
			// can pass.
			for(int i = 0; i < tableFieldNoLength; i++)
			{
				upper *= 10;
			}
			upper--;
			
			// The message gives both bounds, for example lower and 999 for a three-digit length.
			if(inputValue < lower || inputValue > upper)
			{
				string paramName = parameterName.TrimStart(' ');
				string message = string.Format(
					CultureInfo.InvariantCulture,
					ErrorMessage.InputCommaAndNumberFormatErrorOrNumberRangeError,
					paramName,
					lower,
					upper
				);
				throw new ArgumentException(message);
			}
		}
		
		/// <summary>
		/// Accepts 1 to the device's preset maximum. If that maximum is 1 the single-value message
		/// is used, and if it is below 1 every value fails with the range message.
		/// </summary>
		public static void CheckInputPresetTableDataNo(int inputValue, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			int lower = 1;
			int upper = inputDeviceInfo.PresetTableInfo.PresetNoMax;
			if(inputValue < lower || inputValue > upper)
			{
				string name = parameterName.TrimStart(' ');
				string message;
				if(lower == upper)
				{
					message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError, name, lower);
				}
				else
				{
					message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, name, lower, upper);
				}
				throw new ArgumentException(message);
			}
		}
		
		/// <summary>
		/// Resolves the descriptor to its display name and delegates to the string overload.
		/// </summary>
		public static void CheckInputPresetLayoutNo(int inputValue, InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			string name = GetParameterName(propertyDescriptor);
			CheckInputPresetLayoutNo(inputValue, inputDeviceInfo, name);
		}
		
		public static void CheckInputPresetLayoutNo(int inputValue, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			int lower = 1;
			// The upper bound is the device's preset format maximum, so inputDeviceInfo must not
			// be null.
			int upper = inputDeviceInfo.FormatInfo.PresetFormatNoMax;
			if(inputValue < lower || inputValue > upper)
			{
				string name = parameterName.TrimStart(' ');
				string message;
				if(lower == upper)
				{
					message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError, name, lower);
				}
				else
				{
					message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, name, lower, upper);
				}
				throw new ArgumentException(message);
			}
		}
		
		public static void CheckContainMasterRegNo(int inputValue, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			int lower = 1;
			int upper;
			// Builds a string of nines RecordNoDigit long, e.g. 4 gives "9999". At 10 or more
			// digits the value overflows int, so upper falls back to 1 and only 1 is accepted.
			string digits = 9.ToString().PadLeft(inputDeviceInfo.TableInfo.RecordNoDigit, '9');
			// A digit count of 0 or 1 leaves "9", so the range is 1 to 9.
			if(!int.TryParse(digits, out upper))
			{
				upper = lower;
			}
			if(inputValue < lower || inputValue > upper)
			{
				string name = parameterName.TrimStart(' ');
				string message;
				if(lower == upper)
				{
					message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError, name, lower);
				}
				else
				{
					message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, name, lower, upper);
				}
				throw new ArgumentException(message);
			}
		}
		
		/// <summary>
		/// Resolves the descriptor to its display name and delegates to the string overload.
		/// </summary>
		public static void CheckInputLayoutNo(int inputValue, InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			string name = GetParameterName(propertyDescriptor);
			CheckInputLayoutNo(inputValue, inputDeviceInfo, name);
		}
		
		public static void CheckInputLayoutNo(int inputValue, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			int lower = 1;
			// Print layout numbers use PrintFormatNoMax, while preset layout numbers use
			// PresetFormatNoMax.
			int upper = inputDeviceInfo.FormatInfo.PrintFormatNoMax;
			if(inputValue < lower || inputValue > upper)
			{
				string name = parameterName.TrimStart(' ');
				string message;
				if(lower == upper)
				{
					message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError, name, lower);
				}
				else
				{
					message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, name, lower, upper);
				}
				throw new ArgumentException(message);
			}
		}
		
		/// <summary>
		/// Resolves the descriptor to its display name and passes it to the string overload of
		/// CheckInputTableNo.
		/// </summary>
		public static void CheckInputTableNo(int inputValue, InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			string name = GetParameterName(propertyDescriptor);
			CheckInputTableNo(inputValue, inputDeviceInfo, name);
		}
		#endregion
	}
}
