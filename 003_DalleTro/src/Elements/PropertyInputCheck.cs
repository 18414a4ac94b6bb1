/*
 * Checks values typed for layout fields and barcodes, and throws ArgumentException, or a subclass
 * of it, with a formatted message that names the parameter when a value is rejected.
 * CheckInputText branches on the kind of field and on its data type. Table-linked fields parse a
 * registration number and check the table data it finds. Text, input and sequence fields get
 * character, length and printer-font checks, price fields are parsed as decimals, and
 * print-quantity fields are parsed as integers. Many paths end in CheckInputBinaryData, which
 * sends barcodes to CheckInputBinaryDataBarcode and other fields to CheckInputBinaryDataField, and
 * both of those end in CheckPrinterFontCharRange. Overloads that take a PropertyDescriptor get the
 * name from GetParameterName and forward to the overload that takes a string.
 */
using System;
using System.Text;
using DalleTro.Edit;

using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Language;
using System.Globalization;
using DalleTro.Elements;
using DalleTro.Finder;
using System.ComponentModel;

namespace DalleTro.Elements
{
	public partial class PropertyInputCheck
	{
		#region チェック
		/// <summary>
		/// フィールド、バーコードの入力文字列の入力チェックを行います。
		/// </summary>
		/// <param name="inputValue">入力文字列</param>
		/// <param name="field">フィールドオブジェクト</param>
		/// <param name="emulator">エミュレータかどうか ConsoleMainForm側のみ</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <param name="flag_edit">入力値チェック有(true)・無(false) ※編集属性入力値チェック用 ConsoleMainForm側のみ</param>
		public static void CheckInputText(string inputValue, LayoutItemField field, bool emulator, string parameterName, bool flag_edit)
		{
			// deviceInfo may be null, and every read of it below is guarded. Without device info,
			// zero padding, line-feed input and negative prices are all refused, and the sequence
			// length limit becomes 0, which means no limit.
			InputDeviceInfo deviceInfo = field.InputDeviceInfo;
			// This branch covers text fields not referenced to quantity or search, barcodes not
			// referenced to search, graphic fields and command fields. Fields that the reference
			// flags exclude here go on to the later else-if branches in the order they are
			// written.
			if ((field is LayoutItemText && !field.IsReferencedToQuantity && !field.IsReferencedToSearch)
				|| (field is LayoutItemBarcode && !field.IsReferencedToSearch)
				|| (field is LayoutItemGraphicField || field is LayoutItemCommandField))			// エミュレータ対策
			{
				// In this branch a null value is an error. Here and below, leading spaces are
				// trimmed from parameterName before it goes into a message.
				if (inputValue == null)
				{
					string paramName = parameterName.TrimStart(' ');

					string message = string.Format(CultureInfo.InvariantCulture,
						ErrorMessage.InputDataEmptyError,
						paramName);
					throw new ArgumentException(message);
				}

				// With table linkage the input is a registration number into a table, not the
				// printed data. The data found in the table is what later gets the binary checks.
				if (field.TableConversion)			// テーブル連動設定有
				{
					// An empty string skips every table check and is accepted.
					if (!String.IsNullOrEmpty(inputValue))
					{
						// Zero padding such as "007" is allowed only when the device info says so.
						bool flag_allow_zero_padding = deviceInfo == null ? false : deviceInfo.TableInfo.AllowZeroPaddingRegistrationNo;
						int tableNo = field.TableNo;
						// A missing project finder and a table that is not found both lead to
						// InputTableError.
						Table table = field.ProjectFinder == null ? null : field.ProjectFinder.GetTable(tableNo);
						if (table == null)
						{
							string paramName = parameterName.TrimStart(' ');
							string message = string.Format(CultureInfo.InvariantCulture,
								ErrorMessage.InputTableError,
								paramName);
							throw new ArgumentException(message);
						}

						string registrationData;
						bool isOk;
						// Any exception in this try, including the bare ArgumentExceptions below,
						// a parse failure or a failed lookup, is turned into one
						// registration-number error. Its wording depends on whether zero padding
						// is allowed, and the original exception is kept as the inner exception.
						try
						{
							// 文字列にスペースが混じっていたらNG
							if (inputValue != inputValue.Trim())
							{
								// Leading or trailing whitespace, as in " 12", is rejected here
								// because int.Parse on its own would accept it.
								throw new ArgumentException();
							}

							// int.Parse with the default integer style also accepts a leading
							// sign. Letters, or a value beyond the int range such as
							// "99999999999", throw and go to the catch below.
							int registrationNo = int.Parse(inputValue, CultureInfo.InvariantCulture);

							if (!flag_allow_zero_padding)
							{
								// ゼロ詰めを認めない場合は、元の文字列と変換接入との比較
								string new_value = registrationNo.ToString(CultureInfo.InvariantCulture);
								// Without zero padding the text must match the number's invariant
								// form. "007" parses to 7, formats as "7", does not match and is
								// rejected, and "+7" fails the same way, while "7" passes.
								if (inputValue != new_value)
								{
									throw new ArgumentException();
								}
							}

							// コンソールで参照否エリアかどうか
							isOk = EditField.IsReferedTableDataInConsole(tableNo,
								registrationNo,
								deviceInfo);
							// When IsReferedTableDataInConsole returns true, the table is not
							// read. The empty string then passes the null test below, and the
							// binary check is skipped because isOk is true.
							if (isOk)
							{
								// コンソールのときは取得しない
								registrationData = "";
							}
							else
							{
								// A null result means nothing is registered under this number, and
								// that is handled after the try.
								registrationData = table.GetRegistrationData(tableNo, registrationNo);
							}
						}
						catch (Exception ex)
						{
							string paramName = parameterName.TrimStart(' ');
							string message;
							if (flag_allow_zero_padding)
							{
								message = string.Format(CultureInfo.InvariantCulture,
									ErrorMessage.InputTableRegistrationNoInputError,
									paramName);
							}
							else
							{
								message = string.Format(CultureInfo.InvariantCulture,
									ErrorMessage.InputTableRegistrationNoInputWithoutZeroPaddingError,
									paramName);
							}
							throw new ArgumentException(message, ex);
						}

						// 入力された登録Noのデータが登録されているか
						if (registrationData == null)
						{
							// Reached when the table returned no data for a number that parsed
							// correctly.
							string paramName = parameterName.TrimStart(' ');

							string message = string.Format(CultureInfo.InvariantCulture,
								ErrorMessage.InputTableRegistrationDataNotExist,
								paramName);
							throw new ArgumentException(message);
						}

						// エミュレータで参照不可でないプリンタフォント以外のとき
						if (!isOk
							&& !(field is LayoutItemGraphicField))				// エミュレータ対策
						{
							// The data looked up in the table, not the typed number, is checked
							// for length, encoding and printer-font range. Graphic fields skip
							// this step.
							CheckInputBinaryData(registrationData, field, parameterName);
						}
					}
				}
				else		// テーブル連動設定無
				{
					// Without linkage only the Text and Input data types are checked. Any other
					// data type passes this branch with no further checks.
					switch (field.DataType)
					{
						case DataTypes.Text:
							// CheckInputTableReferencedText has an empty body, so for Text only
							// CheckInputBinaryData does any checking.
							CheckInputTableReferencedText(inputValue, field, parameterName);
							CheckInputBinaryData(inputValue, field, parameterName);
							break;

						case DataTypes.Input:
							// プリンタフォントの場合、改行メタ文字チェックを行わない
							switch (field.TextUseage)
							{
								// Fixed-use input gets only the character-type check. The
								// line-feed rule below applies to every other TextUseage value.
								case TextUseageTypes.Fixed:
									CheckInputCharacterCheckType(inputValue, field.InputCharCheckType, null, parameterName);
									break;

								default:
									// A "\n" is allowed only when the device reports line-feed
									// input. With no device info, any line feed is rejected.
									bool flag_lf = deviceInfo == null ? false : deviceInfo.FunctionInfo.IsAvailableLineFeedInput;
									if (!flag_lf)
									{
										// 折り返し改行有りで、改行データが含まれていたらNG
										if (inputValue.Contains("\n"))
										{
											string paramName = parameterName.TrimStart(' ');

											string message = string.Format(CultureInfo.InvariantCulture,
												ErrorMessage.InputNoReturnCodeError,
												paramName);
											throw new ArgumentException(message);
										}
									}
									break;
							}

							// Both TextUseage paths then go through the binary checks.
							CheckInputBinaryData(inputValue, field, parameterName);
							break;
					}
				}
			}
			else if (field is LayoutItemPrice)
			{
				LayoutItemPrice itemPrice = (LayoutItemPrice)field;

				// An empty price is accepted with no further checks.
				if (inputValue.Length == 0)
				{
					return;
				}

				CheckInputBinaryData(inputValue, field, parameterName);

				// A culture with an empty name gets LayoutItemPrice.DecimalSeparator as its
				// decimal separator. This lets TryParse and the IndexOf below agree on one
				// separator.
				CultureInfo culture = new CultureInfo(String.Empty, true);
				culture.NumberFormat.NumberDecimalSeparator = LayoutItemPrice.DecimalSeparator;

				// For the emulator, every comma is replaced with that separator before parsing.
				// Otherwise the value is parsed as typed.
				string num = emulator ? inputValue.Replace(",", culture.NumberFormat.NumberDecimalSeparator) : inputValue;

				// Only a leading sign and a decimal point are allowed, so thousands separators,
				// exponents and currency symbols make TryParse fail.
				NumberStyles style = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
				decimal dec;
				bool b = decimal.TryParse(num, style, culture, out dec);
				if (!b || num != num.Trim())
				{
					string paramName = parameterName.TrimStart(' ');

					string message = string.Format(CultureInfo.InvariantCulture,
						ErrorMessage.InputNotNumericError,
						paramName);
					throw new ArgumentException(message);
				}

				// Negative values pass only when the device info allows them.
				if (dec < 0)
				{
					bool flag_minus = deviceInfo == null ? false : deviceInfo.PriceItemInfo.IsAvailableNegativeValue;
					if (!flag_minus)
					{
						string paramName = parameterName.TrimStart(' ');

						string message = string.Format(CultureInfo.InvariantCulture,
							ErrorMessage.InputNoNegativeValueError,
							paramName);
						throw new ArgumentException(message);
					}
				}

				// 小数点の位置チェック
				int pos = num.IndexOf(LayoutItemPrice.DecimalSeparator);
				// A value that starts or ends with the separator is rejected as not numeric, even
				// though TryParse accepted it.
				if (pos == 0 || pos == num.Length - 1)
				{
					string paramName = parameterName.TrimStart(' ');

					string message = string.Format(CultureInfo.InvariantCulture,
						ErrorMessage.InputNotNumericError,
						paramName);
					throw new ArgumentException(message);
				}

				// 少数点以下の桁数
				int len_dec;
				if (pos < 0)
				{
					len_dec = 0;
				}
				else
				{
					// Counts the digits after the separator. For a 6-character value with the
					// separator at index 3, len_dec is 6 - 3 - 1 = 2.
					len_dec = num.Length - pos - 1;
				}

				// 少数点の位置のチェック
				int decPoint = itemPrice.DecimalPoint;
				// When DecimalPoint is above 0, extra fraction digits fail; with DecimalPoint 2,
				// three fraction digits are rejected. When it is 0 or less, any separator at all
				// fails.
				if (decPoint > 0)
				{
					if (len_dec > decPoint)
					{
						string paramName = parameterName.TrimStart(' ');
						string message = string.Format(CultureInfo.InvariantCulture,
							ErrorMessage.InvalidDecimalPlace,
							paramName, decPoint);
						throw new ArgumentException(message);
					}
				}
				else
				{
					if (pos >= 0)
					{
						string paramName = parameterName.TrimStart(' ');
						string message = string.Format(CultureInfo.InvariantCulture,
							ErrorMessage.InputNoDecimalPointError,
							paramName);
						throw new ArgumentException(message);
					}
				}

				// 値のチェック
				decimal min = itemPrice.MinValue;
				decimal max = itemPrice.MaxValue;
				// Both bounds are inclusive. When min equals max, the message names that single
				// allowed value instead of a range.
				if (dec < min || dec > max)
				{
					string paramName = parameterName.TrimStart(' ');
					string message;
					if (min == max)
					{
						message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError,
							paramName, min);
					}
					else
					{
						message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError,
							paramName, min, max);
					}
					throw new ArgumentException(message);
				}
			}
			else if (field is LayoutItemSequence)
			{
				// Sequence fields get the character-type, table-text and binary checks, and then a
				// byte-length limit.
				CheckInputCharacterCheckType(inputValue, field.InputCharCheckType, null, parameterName);

				CheckInputTableReferencedText(inputValue, field, parameterName);

				CheckInputBinaryData(inputValue, field, parameterName);

				int fieldLengthMax = deviceInfo == null ? 0 : deviceInfo.SequenceItemInfo.FieldLengthMax;
				// The length is counted in bytes of the field's encoding, so a multi-byte
				// character counts as more than one. A maximum of 0 means no limit.
				int nLength = field.Encoding.GetByteCount(inputValue);

				// プリンタエミュレータで最大桁数の制限をかける
				// 最大桁数が不明な場合は最大桁数以上でも印字可能
				if (fieldLengthMax > 0)
				{
					if (nLength > fieldLengthMax)
					{
						string paramName = parameterName.TrimStart(' ');
						string message = string.Format(CultureInfo.InvariantCulture,
							ErrorMessage.InputValueExceedMaximumDigitsError,
							paramName, fieldLengthMax);
						throw new ArgumentException(message);
					}
				}

				// 連番の加勢量・調整値の場合は、書込開始番号・終了番号の範囲をチェック
				if (((LayoutItemSequence)field).IsAditionalFunctionSequenceNumber)
				{
					// For additional-function sequence numbers, CheckInputRangeValue also checks
					// the value against a range.
					CheckInputRangeValue(inputValue, field, parameterName);
				}
			}
			else if (field is LayoutItemPrintQuantity)
			{
				// This branch is entered only for LayoutItemPrintQuantity, so this cast never
				// gives null.
				LayoutItemPrintQuantity itemPrintQuantity = field as LayoutItemPrintQuantity;     //印字部数ベース行

				// Only the Text and Input data types are checked. Any other data type is accepted.
				switch (field.DataType)
				{
					case DataTypes.Text:
						int value;
						// int.TryParse uses the current culture and accepts surrounding whitespace
						// and a sign.
						bool ret = int.TryParse(inputValue, out value);
						if (!ret)
						{
							string paramName = parameterName.TrimStart(' ');

							string message = string.Format(CultureInfo.InvariantCulture,
								ErrorMessage.InputNotNumericError,
								paramName);
							throw new ArgumentException(message);
						}

						// ベースフィールドの固有チェック ---------------------
						CheckInputTableReferencedText(value.ToString(), field, parameterName);

						// The checks run on the parsed value's text, so "0012" is checked as "12".
						CheckInputBinaryData(value.ToString(), field, parameterName);
						//-------------------------------------------------

						if (value < 1 || itemPrintQuantity.CheckRangeMaxValueMax < value)
						{
							// The valid range is 1 to CheckRangeMaxValueMax inclusive. The message
							// uses the field's DefaultName, not parameterName.
							string message = string.Format(CultureInfo.InvariantCulture,
								ErrorMessage.InputRangeError,
								field.DefaultName, 1, itemPrintQuantity.CheckRangeMaxValueMax);
							throw new ArgumentException(message);
						}
						break;

					case DataTypes.Input:
						// 入力値チェックを兼ねて右寄せ左空白の入力値を取得した場合にゼロ(0)セットします
						if (string.IsNullOrEmpty(inputValue))
						{
							// An empty value becomes "0" so that it parses below.
							inputValue = "0";
						}
						else
						{
							try
							{
								// int.Parse normalises the value, so " 05" becomes "5". On a
								// FormatException the spaces are removed, so "   " becomes "" and
								// "1 2" becomes "12".
								inputValue = int.Parse(inputValue).ToString();
							}
							catch (FormatException)
							{
								// スペースの場合 " " 値チェックに通すため
								inputValue = inputValue.Replace(" ", "");
							}
						}

						CheckInputBinaryData(inputValue, field, parameterName);
						// An Input print-quantity field must have the Numeric character-check
						// type, whatever value was typed.
						if (field.InputCharCheckType != InputCharCheckTypes.Numeric)
						{
							string message = string.Format(CultureInfo.InvariantCulture,
								ErrorMessage.EditPrintQuantityInputCheckError);
							throw new ArgumentException(message);
						}

						// A FormatException from the empty string left by removing spaces is
						// swallowed, so blank input passes. Any other unparsable text rethrows the
						// original FormatException. Only negative values fail here, and there is
						// no upper bound on this path.
						try
						{
							int v = int.Parse(inputValue);
							if (v < 0)
							{
								string message = string.Format(CultureInfo.InvariantCulture,
								ErrorMessage.InputRangeError,
								field.Name, 0, itemPrintQuantity.CheckRangeMaxValueMax);
								throw new ArgumentException(message);
							}

						}
						catch (FormatException)
						{
							// 空文字（スペースの場合です"" or " "）は、OK とします。
							if (!string.IsNullOrEmpty(inputValue))
							{
								throw;
							}
						}

						break;
				}
			}
			else if (field is LayoutItemText && field.IsReferencedToQuantity)
			{
				// The print-quantity item comes from the layout finder and is null when there is
				// no finder.
				LayoutItemPrintQuantity itemPrintQuantity = field.LayoutFinder == null ? null : field.LayoutFinder.ItemPrintQuantity;  //印字部数ベース行

				// When flag_edit is false, quantity-referenced text is accepted without checks.
				if (flag_edit)
				{
					switch (field.DataType)
					{
						case DataTypes.Text:
							int value;
							// Same rules as the print-quantity Text case, but without the
							// table-text and binary checks.
							bool ret = int.TryParse(inputValue, out value);
							if (!ret)
							{
								string paramName = parameterName.TrimStart(' ');

								string message = string.Format(CultureInfo.InvariantCulture,
									ErrorMessage.InputNotNumericError,
									paramName);
								throw new ArgumentException(message);
							}

							if (value < 1 || itemPrintQuantity.CheckRangeMaxValueMax < value)
							{
								string message = string.Format(CultureInfo.InvariantCulture,
									ErrorMessage.InputRangeError,
									field.DefaultName, 1, itemPrintQuantity.CheckRangeMaxValueMax);
								throw new ArgumentException(message);
							}
							break;

						case DataTypes.Input:
							// 入力値チェックを兼ねて右寄せ左空白の入力値を取得した場合にゼロ(0)セットします
							if (string.IsNullOrEmpty(inputValue))
							{
								inputValue = "0";
							}

							// When TryParse fails, value is 0. Input that becomes empty after
							// removing spaces therefore passes both the error test and the
							// negative test below.
							bool isnum = int.TryParse(inputValue, out value);
							if (!isnum)
							{
								inputValue = inputValue.Replace(" ", "");
								if (!string.IsNullOrEmpty(inputValue))
								{
									string paramName = parameterName.TrimStart(' ');

									string message = string.Format(CultureInfo.InvariantCulture,
										ErrorMessage.InputNotNumericError,
										paramName);
									throw new ArgumentException(message);
								}
							}

							// The Numeric character-check type is required here as well.
							if (field.InputCharCheckType != InputCharCheckTypes.Numeric)
							{
								string message = string.Format(CultureInfo.InvariantCulture,
									ErrorMessage.EditPrintQuantityInputCheckError);
								throw new ArgumentException(message);
							}

							// 入力があれば、チェックを行います。
							if (value < 0)
							{
								string message = string.Format(CultureInfo.InvariantCulture,
								ErrorMessage.InputRangeError,
								field.Name, 1, itemPrintQuantity.CheckRangeMaxValueMax);
								throw new ArgumentException(message);
							}
							break;
					}
				}
			}
			else if (field is LayoutItemText || field is LayoutItemBarcode)
			{
				if (flag_edit)
				{
					LayoutItemPrintQuantity itemPrintQuantity = field.LayoutFinder == null ? null : field.LayoutFinder.ItemPrintQuantity;

					// When flag_reference is true, the numeric checks below are skipped. It starts
					// true when the layout has no print-quantity item. It stays false for the
					// print-quantity reference field itself, compared by Name. Any other field
					// takes its value from IsReferencedToCalculateFunction.
					bool flag_reference = itemPrintQuantity == null;
					if (itemPrintQuantity != null)
					{
						LayoutItemField printQuantityReferenceField = itemPrintQuantity.PrintQuantityReferenceField;
						//印字部数参照フィールドの場合は、フィールド種別による入力チェックを行わない。
						if (!field.Name.Equals(printQuantityReferenceField.Name))
						{
							// 印字部数計算命令で計算式に使用されていないかをチェック
							flag_reference = field.IsReferencedToCalculateFunction;
						}
					}

					switch (field.DataType)
					{
						case DataTypes.Text:
							// テキストフィールドの必須入力チェック
							if (!flag_reference)
							{
								int value;
								bool ret = int.TryParse(inputValue, out value);
								if (!ret)
								{
									string paramName = parameterName.TrimStart(' ');

									string message = string.Format(CultureInfo.InvariantCulture,
										ErrorMessage.InputNotNumericError,
										paramName);
									throw new ArgumentException(message);
								}

								// Same range as the print-quantity field: 1 to
								// CheckRangeMaxValueMax inclusive.
								if (value < 1 || itemPrintQuantity.CheckRangeMaxValueMax < value)
								{
									string message = string.Format(CultureInfo.InvariantCulture,
										ErrorMessage.InputRangeError,
										field.DefaultName, 1, itemPrintQuantity.CheckRangeMaxValueMax);
									throw new ArgumentException(message);
								}
							}
							break;

						case DataTypes.Input:
							// 入力値チェックを兼ねて右寄せ左空白の入力値を取得した場合にゼロ(0)セットします
							if (string.IsNullOrEmpty(inputValue))
							{
								// An empty value becomes "0", which passes the checks below.
								inputValue = "0";
							}

							// バーコードフィールドの入力チェックを行わないケース
							if (!flag_reference)
							{
								int value;
								// When TryParse fails, value is 0, so input made only of spaces
								// passes once the spaces are removed.
								bool isnum = int.TryParse(inputValue, out value);
								if (!isnum)
								{
									inputValue = inputValue.Replace(" ", "");
									if (!string.IsNullOrEmpty(inputValue))
									{
										string paramName = parameterName.TrimStart(' ');

										string message = string.Format(CultureInfo.InvariantCulture,
											ErrorMessage.InputNotNumericError,
											paramName);
										throw new ArgumentException(message);
									}
								}

								// 入力があれば、チェックを行います。
								if (value < 0)
								{
									string message = string.Format(CultureInfo.InvariantCulture,
									ErrorMessage.InputRangeError,
									field.Name, 1, itemPrintQuantity.CheckRangeMaxValueMax);
									throw new ArgumentException(message);
								}
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Returns at once whatever it is given, so none of its calls in CheckInputText have any
		/// effect.
		/// </summary>
		protected static void CheckInputTableReferencedText(string inputValue, LayoutItemField field, string parameterName)
		{
		}


		/// <summary>
		/// テーブルデータの16進文字列での入力チェック（コンソール側にて使用）
		/// </summary>
		/// <param name="inputValue"></param>
		/// <param name="field"></param>
		/// <param name="propertyDescriptor"></param>
		/// <returns></returns>
		public static byte[] CheckInputBinaryDataString(string inputValue, LayoutItemField field, PropertyDescriptor propertyDescriptor)
		{
			// Gets the name from the property descriptor and forwards to the string overload.
			string parameterName = GetParameterName(propertyDescriptor);
			byte[] buff = CheckInputBinaryDataString(inputValue, field, parameterName);
			return buff;
		}

		/// <summary>
		/// テーブルデータの16進文字列での入力チェック
		/// </summary>
		/// <param name="inputValue"></param>
		/// <param name="field"></param>
		/// <param name="parameterName"></param>
		/// <returns></returns>
		protected static byte[] CheckInputBinaryDataString(string inputValue, LayoutItemField field, string parameterName)
		{
			// Each byte is two hex characters, so an odd length such as "ABC" is rejected before
			// any parsing.
			if (inputValue.Length % 2 != 0)
			{
				// 16進入力値の長さが不正です。[{0}]
				string message = string.Format(
					CultureInfo.InvariantCulture,
					ErrorMessage.InputBinaryDataLengthError,
					parameterName);
				throw new ArgumentException(message);
			}

			byte[] buff;
			try
			{
				// 文字列が空が来たら byte配列の長さ0で処理を行うように
				if (inputValue.Length <= 0)
				{
					// An empty string gives a zero-length array rather than an error.
					buff = new byte[0];
					return buff;
				}

				// "0A1F" gives 2 bytes: "0A" is 10 and "1F" is 31. HexNumber also allows
				// whitespace around a pair, so " A" parses as 10. A non-hex pair throws, and the
				// catch reports it without keeping the original exception.
				buff = new byte[inputValue.Length / 2];
				for (int i = 0; i < buff.Length; i++)
				{
					buff[i] = byte.Parse(inputValue.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				}
			}
			catch (Exception)
			{
				// 16進入力値内に不正な文字が存在します。[{0}]
				string message = string.Format(
					CultureInfo.InvariantCulture,
					ErrorMessage.InputBinaryDataHexCharError,
					parameterName);
				throw new ArgumentException(message);
			}

			return buff;
		}

		/// <summary>
		/// テーブルデータのバイナリ入力チェック
		/// </summary>
		/// <param name="inputValue"></param>
		/// <param name="field"></param>
		/// <param name="propertyDescriptor"></param>
		public static void CheckInputBinaryData(byte[] inputValue, LayoutItemField field, PropertyDescriptor propertyDescriptor)
		{
			// Gets the name from the property descriptor and forwards to the byte-array overload.
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputBinaryData(inputValue, field, parameterName);
		}

		/// <summary>
		/// 文字列の入力データのチェック
		/// </summary>
		/// <param name="inputValue"></param>
		/// <param name="field"></param>
		/// <param name="parameterName"></param>
		protected static void CheckInputBinaryData(string inputValue, LayoutItemField field, string parameterName)
		{
			// Barcodes go to the barcode check and every other field to the field check. preview
			// is passed as false, so check digits that depend on preview are not checked on this
			// path.
			LayoutItemBarcode b = field as LayoutItemBarcode;
			if (b == null)
			{
				CheckInputBinaryDataField(inputValue, field, parameterName);
				return;
			}

			CheckInputBinaryDataBarcode(inputValue, b, parameterName, false);
		}

		/// <summary>
		/// バイナリデータの入力チェック
		/// </summary>
		/// <param name="inputValue"></param>
		/// <param name="field"></param>
		/// <param name="parameterName"></param>
		public static void CheckInputBinaryData(byte[] inputValue, LayoutItemField field, string parameterName)
		{
			// Same routing as the string overload, but for raw bytes.
			LayoutItemBarcode b = field as LayoutItemBarcode;
			if (b == null)
			{
				CheckInputBinaryDataField(inputValue, field, parameterName);
				return;
			}

			CheckInputBinaryDataBarcode(inputValue, b, parameterName, false);
		}

		/// <summary>
		/// 文字列の入力データのチェック
		/// </summary>
		/// <param name="inputValue"></param>
		/// <param name="field"></param>
		/// <param name="parameterName"></param>
		protected static void CheckInputBinaryDataField(string inputValue, LayoutItemField field, string parameterName)
		{
			// The string is encoded with the field's encoding, so the length limit counts bytes.
			// The byte overload already runs the font check on the decoded text, and the check
			// runs again below on the original string.
			byte[] buff = field.Encoding.GetBytes(inputValue);

			// 文字としては異常ないのでバイナリデータのタイプでのチェックを行う
			CheckInputBinaryDataField(buff, field, parameterName);

			string str_value = inputValue;

			// プリンタフォントで文字範囲外のチェック
			// 改行だけはプリンタフォントでなくても改行として処理される
			string lf_string;
			if (field is LayoutItemText)
			{
				lf_string = ((LayoutItemText)field).LineFeedString;
			}
			else
			{
				lf_string = null;
			}
			// A text field's LineFeedString is replaced with "\n" before the font check. The
			// line-feed marker is then checked as one line feed, not as its own characters.
			if (!string.IsNullOrEmpty(lf_string))
			{
				str_value = str_value.Replace(lf_string, "\n");	// 内部では必ず半角
			}

			// プリンタフォントで文字範囲外のチェック
			CheckPrinterFontCharRange(str_value, field, parameterName);
		}

		/// <summary>
		/// バイナリデータの入力データのチェック
		/// </summary>
		/// <param name="inputValue"></param>
		/// <param name="field"></param>
		/// <param name="parameterName"></param>
		protected static void CheckInputBinaryDataField(byte[] inputValue, LayoutItemField field, string parameterName)
		{
			int maxLength;
			// Variable-length fields are limited by LengthMax and fixed-length fields by Length.
			// For Text, BinaryData and Input the limit is in bytes, so with Length 10 an 11-byte
			// value fails.
			if (field.VariableLength)
			{
				maxLength = field.LengthMax;
			}
			else
			{
				maxLength = field.Length;
			}

			switch (field.DataType)
			{
				case DataTypes.Text:
				case DataTypes.BinaryData:
				case DataTypes.Input:
					if (inputValue.Length > maxLength)
					{
						string paramName = parameterName.TrimStart(' ');

						string message = string.Format(CultureInfo.InvariantCulture,
							ErrorMessage.InputValueExceedMaximumDigitsError,
							paramName, maxLength);
						throw new ArgumentException(message);
					}
					break;
			}

			System.Text.Encoding enc = field.Encoding;
			// The bytes are decoded with the field's encoding so that the printer-font check can
			// work on text.
			string str_value = enc.GetString(inputValue);

			string lf_string;
			if (field is LayoutItemText)
			{
				lf_string = ((LayoutItemText)field).LineFeedString;
			}
			else
			{
				lf_string = null;
			}
			if (!string.IsNullOrEmpty(lf_string))
			{
				str_value = str_value.Replace(lf_string, "\n");	// 内部では必ず半角
			}

			// プリンタフォントで文字範囲外のチェック
			CheckPrinterFontCharRange(str_value, field, parameterName);
		}

		/// <summary>
		/// バーコードの入力データのチェック
		/// </summary>
		/// <param name="inputValue"></param>
		/// <param name="barcode"></param>
		/// <param name="parameterName"></param>
		/// <param name="preview">プレビュー印刷かどうか</param>
		public static void CheckInputBinaryDataBarcode(string inputValue, LayoutItemBarcode barcode, string parameterName, bool preview)
		{
			// エンコーディングに含まれていない文字列が入力されていないかのチェック。
			byte[] buff = CheckUnencodableCharacter(inputValue, barcode.Encoding, parameterName);
			// 文字としては異常ないのでバイナリデータのタイプでのチェックを行う
			CheckInputBinaryDataBarcode(buff, barcode, parameterName, preview);

			// プリンタフォントで文字範囲外のチェック
			CheckPrinterFontCharRange(inputValue, barcode, parameterName);
		}

		/// <summary>
		/// バーコードの入力データのチェック
		/// </summary>
		/// <param name="inputValue"></param>
		/// <param name="barcode"></param>
		/// <param name="parameterName"></param>
		/// <param name="preview">プレビュー印刷かどうか</param>
		public static void CheckInputBinaryDataBarcode(byte[] inputValue, LayoutItemBarcode barcode, string parameterName, bool preview)
		{
			System.Text.Encoding enc = barcode.Encoding;
			byte[] preByteArray = inputValue;
			// postByteArray starts empty; for text or binary data of an RSS composite type the
			// input is split at its '|' into the part before and the part after, which the length
			// check and the second range check read.
			byte[] postByteArray = new byte[0];

			// データ構造がテキストとバイナリの時にはデートの長さチェック及びバーコードチェック文字の入力チェックを行う
			switch (barcode.DataType)
			{
				case DataTypes.Text:
				case DataTypes.BinaryData:
					// Only barcode types whose enum value lies between RSS_UPCA and RSS_128_CCC
					// inclusive are split, at the first '|'. The bytes of "123|45" give a pre part
					// of "123" and a post part of "45". For other types, or when there is no '|',
					// preByteArray is the whole input.
					int separator = barcode.BarcodeType >= BarcodeTypes.RSS_UPCA && barcode.BarcodeType <= BarcodeTypes.RSS_128_CCC ? Array.IndexOf(inputValue, (byte)'|') : -1;
					if (separator >= 0)
					{
						preByteArray = new byte[separator];
						Array.Copy(inputValue, preByteArray, separator);
						// The post part is the length minus the separator index minus one. For
						// "123|45" that is 6 - 3 - 1 = 2.
						postByteArray = new byte[inputValue.Length - separator - 1];
						Array.Copy(inputValue, separator + 1, postByteArray, 0, postByteArray.Length);
					}
					// バーコードのデータ長のチェック
					CheckInputBarcodeLength(inputValue, preByteArray, postByteArray, barcode, parameterName, preview);
					break;
			}

			// バーコードキャラクター範囲外文字のチェック サイズが0の場合も
			PrinterBarcodeInfo barcodeInfo = barcode.BarcodeInfo;
			// Without barcode info both character-range checks are skipped. The pre part is
			// checked with IsInCharRange and the post part with IsInCharRange2, and an empty post
			// part is still checked.
			if (barcodeInfo != null)
			{
				if (preByteArray != null)
				{
					bool flag_ok = barcodeInfo.IsInCharRange(preByteArray, enc);
					if (!flag_ok)
					{
						string paramName = parameterName.TrimStart(' ');
						string message = string.Format(CultureInfo.InvariantCulture,
							ErrorMessage.InputCharOutOfRangeError,
							paramName);
						throw new ArgumentException(message);
					}
				}
				if (postByteArray != null)
				{
					bool flag_ok = barcodeInfo.IsInCharRange2(postByteArray, enc);
					if (!flag_ok)
					{
						string paramName = parameterName.TrimStart(' ');
						string message = string.Format(CultureInfo.InvariantCulture,
							ErrorMessage.InputCharOutOfRangeError,
							paramName);
						throw new ArgumentException(message);
					}
				}
			}

			// プリンタフォントで文字範囲外のチェック
			string str_value = enc.GetString(inputValue);
			// The whole input, '|' included, goes to the font check. That check returns early for
			// barcodes that are not OCR.
			CheckPrinterFontCharRange(str_value, barcode, parameterName);

			// チェック文字のチェック
			bool flag_check;
			// Decides whether the check digit is checked. Table-linked barcodes are checked only
			// in preview, and Text and BinaryData always. Fixed Input is checked once at least
			// Length bytes are entered, other Input only in preview, and any other data type
			// never.
			if (barcode.TableConversion)			// テーブル連動設定有
			{ 
				// テーブル連動設定ありはコンソールでラベル印刷時にチェック
				flag_check = preview;
			}
			else
			{
				switch (barcode.DataType)
				{
					case DataTypes.Text:
					case DataTypes.BinaryData:
						flag_check = true;
						break;

					case DataTypes.Input:
						// inputValue.Length is a byte count here, and it is compared with
						// barcode.Length.
						if (barcode.TextUseage == TextUseageTypes.Fixed && inputValue.Length >= barcode.Length)
						{
							// 固定のときは桁数以上入力されているときはチェックする
							flag_check = true;
						}
						else
						{
							// コンソールでラベル印刷時にチェック
							flag_check = preview;
						}
						break;

					default:
						flag_check = false;
						break;
				}
			}
			if (flag_check)
			{
				try
				{
					// CheckInput passes true and Generation passes false. Any other behaviour
					// skips the check-digit check.
					switch (barcode.CheckDigitBehavior)
					{
						case CheckDigitBehaviorTypes.CheckInput:
							CheckInputBarcodeCheckDigit(inputValue, barcode, parameterName, true, preview);
							break;

						case CheckDigitBehaviorTypes.Generation:
							CheckInputBarcodeCheckDigit(inputValue, barcode, parameterName, false, preview);
							break;
					}
				}
				catch (CheckDigitCharOutOfRangeException ex)          // 入力文字が漢字などのチェック文字の条件に合わないため入力チェックできない場合
				{
					// The exception is wrapped again with a message that names this parameter, and
					// the original is kept as the inner exception. Other exceptions pass through
					// unchanged.
					string paramName = parameterName.TrimStart(' ');
					string message = string.Format(CultureInfo.InvariantCulture,
						ErrorMessage.InputCharOutOfRangeCheckDigitError,
						paramName);
					throw new CheckDigitCharOutOfRangeException(message, ex);
				}
			}

		}

		/// <summary>
		/// 印字フォントの文字グループ内かどうかのチェック
		/// </summary>
		/// <param name="inputValue"></param>
		/// <param name="field"></param>
		/// <param name="parameterName"></param>
		public static void CheckPrinterFontCharRange(string inputValue, LayoutItemField field, string parameterName)
		{
			// The check applies only to printer fonts with a non-zero font number. OCR barcodes
			// and non-barcode fields are checked, command fields are not. A missing printer info,
			// font or font family lets the value pass.
			if (field.FontType != FontTypes.PrinterFont)
			{
				return;
			}
			if (field.PrinterFontNo == 0)
			{
				return;
			}

			// OCR以外のバーコードはチェックしない
			LayoutItemBarcode b = field as LayoutItemBarcode;
			if (b != null)
			{
				if (!b.OCR)
				{
					return;
				}
			}

			// 文字列印字命令の場合
			if (field is LayoutItemCommandField)
			{
				return;
			}

			PrinterInfo printerInfo = field.PrinterInfo;
			if (printerInfo == null)
			{
				return;
			}

			PrinterFontInfo printerFont = printerInfo.GetFont(field.PrinterFontNo);
			if (printerFont == null)
			{
				return;
			}

			PrinterFontFamilyInfo printerFontFamily = printerFont.FontFamily;
			if (printerFontFamily != null)
			{
				// The characters are checked against the font family's character groups using the
				// field's encoding.
				bool flag_ok = printerFontFamily.IsInCharRange(inputValue, field.Encoding);
				if (!flag_ok)
				{
					string paramName = parameterName.TrimStart(' ');

					// プリンタフォントの文字グループ範囲内の文字ではありません。[{0}]
					string message = string.Format(CultureInfo.InvariantCulture,
						ErrorMessage.InputCharOutOfRangePrinterFontError,
						paramName);
					throw new CharNotInRangePrinterFontException(message);    // プレビュー表示での問題のため、ConsoleExceptionHandler側にて個別エラー表示
				}
			}

		}

		/// <summary> 印字文字サイズが印字フォントの文字サイズの整数倍かチェック (外部用) </summary>
		/// <param name="inputValue">入力値 整数倍かチェックをする値</param>
		/// <param name="field">フィールドオブジェクト</param>
		/// <param name="measureType">指定単位</param>
		/// <param name="propertyDescriptor">パラメータ名取得用</param>
		public static void CheckInputCharPitch(int inputValue, LayoutItemField field, MeasureTypes measureType, PropertyDescriptor propertyDescriptor)
		{
			// Gets the name from the property descriptor and forwards to the overload that takes a
			// string name.
			string parameterName = GetParameterName(propertyDescriptor);

			// 印字文字サイズが印字フォントの文字サイズの整数倍かチェック
			CheckInputCharPitch(inputValue, field, measureType, parameterName);
		}
		#endregion チェック
	}
}
