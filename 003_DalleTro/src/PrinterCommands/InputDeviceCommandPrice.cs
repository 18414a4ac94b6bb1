/*
 * Builds the input-device command that defines a price field. It resolves the settings, device
 * info and preset table from the LayoutItemPrice, reads and byte-trims the edited text, picks the
 * command format row for the requested InputMode, and fills each named parameter before the format
 * renders the string. The currency symbol and separators come from the layout settings when the
 * device allows an arbitrary symbol, otherwise from device defaults. Up to four calculation-result
 * sub-fields are numbered right after this field's own number, and copy parameters resolve the
 * referenced field through the field list.
 */
using System;
using System.Data;
using System.Globalization;
using DalleTro.CommandBuilder;
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.Language;


namespace DalleTro.PrinterCommands {
	/// <summary>
	/// InputDeviceCommandPrice の概要の説明です。
	/// </summary>
	public class InputDeviceCommandPrice : PrinterCommand {
		/// <summary>
		/// Parameter names matched against PrinterCommandParameter.Name in FormatCommand; each must
		/// have a case there or the default branch throws 40498.
		/// </summary>
		private const string FieldNo = "FieldNo";
		private const string FieldLength = "FieldLength";
		private const string MinValue = "MinValue";
		private const string MaxValue = "MaxValue";
		private const string CurrencySymbol = "CurrencySymbol";
		private const string CurrencySymbolPosition = "CurrencySymbolPosition";
		private const string GroupSeparator = "GroupSeparator";
		private const string DigitGrouping = "DigitGrouping";
		private const string DecimalSeparator = "DecimalSeparator";
		private const string DecimalPosition = "DecimalPosition";
		private const string FieldNameLength = "FieldNameLength";
		private const string FieldName = "FieldName";
		private const string Calculation = "Calculation";
		private const string RoundingMethod = "RoundingMethod";
		private const string RoundingPlace = "RoundingPlace";
		private const string CalculationResultField1No = "CalculationResultField1No";
		private const string CalculationResultField1Name = "CalculationResultField1Name";
		private const string CalculationResultField2No = "CalculationResultField2No";
		private const string CalculationResultField2Name = "CalculationResultField2Name";
		private const string CalculationResultField3No = "CalculationResultField3No";
		private const string CalculationResultField3Name = "CalculationResultField3Name";
		private const string CalculationResultField4No = "CalculationResultField4No";
		private const string CalculationResultField4Name = "CalculationResultField4Name";
		private const string DefaultInputLength = "DefaultInputLength";
		private const string DefaultInputValue = "DefaultInputValue";
		private const string PresetTableNo = "PresetTableNo";
		private const string IS_SAVE_INPUT_VALUE = "ISSAVEINPUTVALUE";
		private const string CLEAR_TIMING_INPUT = "CLEARTIMINGINPUT";
		private const string CheckPassValue = "PASS_VALUE";
		protected const string COPY_FIELD_NO1_PRICE = "COPYFIELDNO1";
		protected const string COPY_LENGTH1_PRICE = "COPYLENGTH1";
		protected const string SUPPY1_PRICE = "SUPPLY1";
		protected const string JOINTYPE1_PRICE = "JOINTYPE1";

		private const string Split = "Split";
		private const string SplitResultField1Name = "SplitResultField1Name";

		/// <summary>
		/// GetCommandFormat puts the member name, not its number, into the row filter, so the
		/// InputMode column of the command table is matched against names such as InputDefault.
		/// </summary>
		public enum InputMode {
			Fix = 0,        //0:固定データ
			Input = 1,      //1:可変入力
			InputDefault = 2, //2:デフォルト値有りの可変入力
			FixPreset = 3,  //3:選択(固定値)
			InputPreset = 4, //4:選択(可変値)
			Copy1 = 5,      //5:コピー
		}

		#region 構築/消滅

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public InputDeviceCommandPrice(System.Data.DataTable dataCommand) : base(dataCommand) {
		}

		#endregion

		#region フォーマット実行
		/// <summary>
		/// フォーマットコマンドの実行
		/// </summary>
		public string FormatCommand(LayoutItemPrice price, InputMode mode, ExtendedFieldList fieldList, BinaryCommandTable binaryCommandTable) {
			// レイアウト情報を取得
			DalleTro.Elements.LayoutSettings settings;
			DalleTro.PrinterInfos.PrinterInfo printInfo = price.PrinterInfo;

			DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo = price.InputDeviceInfo;
			DalleTro.Elements.PresetTableDefinition presetTableDefinition = price.PresetTableDefinition;

			#region レイアウトファインダーから設定情報を取得
			DalleTro.Finder.LayoutItemFinder layoutFinder = price.LayoutFinder;
			string displayName = price.DisplayName;
			// Without a finder there are no layout settings, which makes the currency cases below
			// fall back to the device defaults.
			if(layoutFinder == null) {
				settings = null;
			} else {
				settings = layoutFinder.Settings;
			}
			#endregion

			// 編集フィールドに入力／設定されている内容
			EditField e = price.GetEditField(LayoutItem.EditMode.ExCommand);
			// A failed edit stops the build before any format lookup, and the edit field's own
			// message is passed on.
			if(e.Result == DalleTro.Edit.EditField.EditResultType.Error) {
				throw new InvalidOperationException(e.ErrorMessage);
			}
			// The trimmed text feeds FieldLength, DefaultInputLength and DefaultInputValue, so all
			// three describe the same content.
			string text = printInfo.TrimByte(e.Text, inputDeviceInfo.PriceItemInfo.FieldLengthMax, true);

			// このアイテムに対応するコマンドフォーマットを取得
			PrinterCommandFormat commandFormat = GetCommandFormat(mode);
			// コマンドフォーマットが取得できないなら例外
			if(commandFormat == null) {
				// 40402 reports that no format row exists for the given mode.
				int code = 40402;
				BuildStatus bs = new BuildStatus(code, price,
					ErrorMessage.CommandBuildErrorExCommand);
				throw new CommandFormatException(bs);
			}

			// パラメータをセットする
			foreach(PrinterCommandParameter p in commandFormat.Parameters) {
				// Each parameter of the chosen format is resolved by name; the format decides
				// which of these cases run and in what order.
				switch(p.Name) {
					case FieldNo:
						p.Value = fieldList.FieldNo;
						break;
					case FieldLength:
						// Variable-length fields send the byte count of the trimmed text in the
						// printer encoding, e.g. 4 for "1200" in an encoding with one byte per
						// ASCII digit; fixed-length fields send the configured Length.
						if(price.VariableLength) {
							p.Value = printInfo.Encoding.GetByteCount(text);
						} else {
							p.Value = price.Length;
						}
						break;
					case MinValue:
						p.Value = price.MinValue;
						break;
					case MaxValue:
						p.Value = price.MaxValue;
						break;
					case CurrencySymbol:
						//テンポラリ文字列が存在する場合、優先する
						string symbol;
						// The settings value is used only when the device's symbol type is
						// ArbitrarilySpecified and settings exist; a null or empty result on
						// either path falls back to DefaultCurrencySymbol. The group and decimal
						// separators below follow the same two-step rule.
						if(inputDeviceInfo.PriceItemInfo.SymbolType == DalleTro.PrinterInfos.CurrencySymbolTypes.ArbitrarilySpecified && settings != null) {
							symbol = settings.CurrencySymbol;
						} else {
							symbol = null;
						}
						if(string.IsNullOrEmpty(symbol)) {
							symbol = inputDeviceInfo.PriceItemInfo.DefaultCurrencySymbol;
						}
						// String parameters carry the value returned by AddString on the shared
						// binary command table rather than the text itself.
						p.Value = binaryCommandTable.AddString(symbol);
						break;
					case CurrencySymbolPosition:
						// Enum-valued settings such as SymbolPosition, Calculation, RoundType and
						// RoundPoint are sent as their underlying integers.
						p.Value = (int)price.SymbolPosition;
						break;
					case GroupSeparator:
						//テンポラリ文字列が存在する場合、優先する
						string separator;
						if(inputDeviceInfo.PriceItemInfo.SymbolType == DalleTro.PrinterInfos.CurrencySymbolTypes.ArbitrarilySpecified && settings != null) {
							separator = settings.CurrencyGroupSeparator;
						} else {
							separator = null;
						}
						if(string.IsNullOrEmpty(separator)) {
							separator = inputDeviceInfo.PriceItemInfo.DefaultGroupSeparator;
						}
						p.Value = binaryCommandTable.AddString(separator);
						break;
					case DigitGrouping:
						if(price.CommaFormat) {
							p.Value = 1;
						} else {
							p.Value = 0; //カンマ区切りの設定
						}
						break;
					case DecimalSeparator:
						//テンポラリ文字列が存在する場合、優先する
						string decimalSeparator;
						if(inputDeviceInfo.PriceItemInfo.SymbolType == DalleTro.PrinterInfos.CurrencySymbolTypes.ArbitrarilySpecified && settings != null) {
							decimalSeparator = settings.CurrencyDecimalSeparator;
						} else {
							decimalSeparator = null;
						}
						if(string.IsNullOrEmpty(decimalSeparator)) {
							decimalSeparator = inputDeviceInfo.PriceItemInfo.DefaultDecimalSeparator;
						}
						p.Value = binaryCommandTable.AddString(decimalSeparator);
						break;
					case DecimalPosition:
						p.Value = price.DecimalPoint;
						break;
					case FieldNameLength:
						// The name length is counted in bytes of the printer encoding, not in
						// characters.
						p.Value = printInfo.Encoding.GetByteCount(displayName);
						break;
					case FieldName:
						p.Value = binaryCommandTable.AddString(displayName);
						break;
					case Calculation:
						p.Value = (int)price.Calculation;
						break;
					case RoundingMethod:
						p.Value = (int)price.RoundType;
						break;
					case RoundingPlace:
						p.Value = (int)price.RoundPoint;
						break;
					// Result field n is numbered FieldNo + n when that sub-result exists and 0
					// otherwise; with FieldNo 10 and only results 1 and 3 present, the four
					// numbers are 11, 0, 13, 0. The cases for fields 2 to 4 follow the same
					// pattern.
					case CalculationResultField1No:
						LayoutItemPriceCalcResult calcResult1;
						calcResult1 = price.SubItemPriceCalcResult1;

						int calcResultFieldNo1 = 0;
						if(calcResult1 != null) {
							calcResultFieldNo1 = fieldList.FieldNo + 1;
						}
						p.Value = calcResultFieldNo1;
						break;
					case CalculationResultField1Name:
						LayoutItemPriceCalcResult nameResult1 = price.SubItemPriceCalcResult1;
						string calcResultName1;
						// A missing sub-result, or one whose DisplayName is null, sends an empty
						// string, so AddString receives a non-null value on this path; the other
						// three name cases do the same.
						if(nameResult1 != null) {
							calcResultName1 = nameResult1.DisplayName;
						} else {
							calcResultName1 = null;
						}
						if(calcResultName1 == null) {
							calcResultName1 = string.Empty;
						}
						p.Value = binaryCommandTable.AddString(calcResultName1);
						break;
					case CalculationResultField2No:
						LayoutItemPriceCalcResult calcResult2;
						calcResult2 = price.SubItemPriceCalcResult2;

						int calcResultFieldNo2 = 0;
						if(calcResult2 != null) {
							calcResultFieldNo2 = fieldList.FieldNo + 2;
						}
						p.Value = calcResultFieldNo2;
						break;
					case CalculationResultField2Name:
						LayoutItemPriceCalcResult nameResult2 = price.SubItemPriceCalcResult2;
						string calcResultName2;
						if(nameResult2 != null) {
							calcResultName2 = nameResult2.DisplayName;
						} else {
							calcResultName2 = null;
						}
						if(calcResultName2 == null) {
							calcResultName2 = string.Empty;
						}
						p.Value = binaryCommandTable.AddString(calcResultName2);
						break;
					case CalculationResultField3No:
						LayoutItemPriceCalcResult calcResult3;
						calcResult3 = price.SubItemPriceCalcResult3;

						int calcResultFieldNo3 = 0;
						if(calcResult3 != null) {
							calcResultFieldNo3 = fieldList.FieldNo + 3;
						}
						p.Value = calcResultFieldNo3;
						break;
					case CalculationResultField3Name:
						LayoutItemPriceCalcResult nameResult3 = price.SubItemPriceCalcResult3;
						string calcResultName3;
						if(nameResult3 != null) {
							calcResultName3 = nameResult3.DisplayName;
						} else {
							calcResultName3 = null;
						}
						if(calcResultName3 == null) {
							calcResultName3 = string.Empty;
						}
						p.Value = binaryCommandTable.AddString(calcResultName3);
						break;
					case CalculationResultField4No:
						LayoutItemPriceCalcResult calcResult4;
						calcResult4 = price.SubItemPriceCalcResult4;

						int calcResultFieldNo4 = 0;
						if(calcResult4 != null) {
							calcResultFieldNo4 = fieldList.FieldNo + 4;
						}
						p.Value = calcResultFieldNo4;
						break;
					case CalculationResultField4Name:
						LayoutItemPriceCalcResult nameResult4 = price.SubItemPriceCalcResult4;
						string calcResultName4;
						if(nameResult4 != null) {
							calcResultName4 = nameResult4.DisplayName;
						} else {
							calcResultName4 = null;
						}
						if(calcResultName4 == null) {
							calcResultName4 = string.Empty;
						}
						p.Value = binaryCommandTable.AddString(calcResultName4);
						break;
					case DefaultInputLength:
						// Without a preset table the default length is the byte count of the
						// trimmed text; with one it is the item's DataSetLength.
						if(presetTableDefinition == null) {
							p.Value = printInfo.Encoding.GetByteCount(text);
						} else {
							p.Value = price.DataSetLength;
						}
						break;
					case DefaultInputValue:
						p.Value = binaryCommandTable.AddString(text);
						break;
					case PresetTableNo:
						// 0 is sent when no preset table is assigned.
						if(presetTableDefinition == null) {
							p.Value = 0;
						} else {
							p.Value = presetTableDefinition.No;
						}
						break;
					case IS_SAVE_INPUT_VALUE:
						p.Value = price.SaveInputValue;
						break;
					case CLEAR_TIMING_INPUT:
						p.Value = (int)price.ClearTimingInput;
						break;
					case CheckPassValue:
						p.Value = price.SetPassCheckValue;
						break;
					case COPY_FIELD_NO1_PRICE:
						string copyReferenceName = price.ReferenceFieldName;
						// When the reference is a split result, the copy points at the field that
						// was split, found by its parent's Name.
						if(price.ReferenceField is LayoutItemSplitResult) {
							copyReferenceName = ((LayoutItemSplitResult)price.ReferenceField).Parent.Name;
						}
						int copyFieldno = fieldList.SearchFieldNo(copyReferenceName, FieldNode.Owner);
						// A name the field list cannot resolve yields 0 or less and aborts with
						// 40431.
						if(copyFieldno <= 0) {
							int code = 40431;
							BuildStatus bs = new BuildStatus(code, price,
							ErrorMessage.CommandBuildErrorExCommand);
							throw new CommandFormatException(bs);
						}
						p.Value = copyFieldno;
						break;
					case COPY_LENGTH1_PRICE:
						int length = price.Length;
						LayoutItemSplitResult referenceCopy = price.ReferenceField as LayoutItemSplitResult;
						// Only a DecimalPart split result that has a parent takes the parent's
						// FieldLength; every other reference keeps the price's own Length.
						if(referenceCopy != null && referenceCopy.Type == LayoutItemSplitResult.SplitResultTypes.DecimalPart && referenceCopy.Parent != null) {
							length = referenceCopy.Parent.FieldLength;
						}
						p.Value = length;
						break;
					case SUPPY1_PRICE:
						//ブランクは未指定
						p.Value = 0;
						break;
					case JOINTYPE1_PRICE:
						p.Value = 4;
						break;
					case Split:
						int referenceType = 0;
						LayoutItem referenceSplit = price.ReferenceField;
						// Split results send their Type as an int, price and calculation-result
						// references keep 0, and anything else sends 3, including a null
						// reference, since "is" is false for null.
						if(referenceSplit is LayoutItemSplitResult) {
							referenceType = (int)((LayoutItemSplitResult)referenceSplit).Type;
						} else if(referenceSplit is LayoutItemPrice || referenceSplit is LayoutItemPriceCalcResult) {
							//商品参照しているとき
						} else {
							referenceType = 3;
						}
						p.Value = referenceType;
						break;
					case SplitResultField1Name:
						// Empty string when the reference is not a split result or has no display
						// name.
						LayoutItemSplitResult reference = price.ReferenceField as LayoutItemSplitResult;
						string referenceName;
						if(reference != null) {
							referenceName = reference.DisplayName;
						} else {
							referenceName = null;
						}
						if(referenceName == null) {
							referenceName = string.Empty;
						}
						p.Value = binaryCommandTable.AddString(referenceName);
						break;
					default:
						int errorCode = 40498;
						BuildStatus errorStatus = new BuildStatus(errorCode, price,
							ErrorMessage.CommandBuildErrorExCommand);
						throw new CommandFormatException(errorStatus);
				}
			}
			// Rendering happens only after every parameter has been assigned, so a throw in any
			// case returns no partial command.
			string retval = commandFormat.FormatCommand();
			return retval;
		}
		#endregion

		#region InputModeに対するフォーマットエントリを取得する

		/// <summary>
		/// Finds the first command table row whose InputMode column equals the mode's name and
		/// converts it with the row-based GetCommandFormat overload; returns null when no row
		/// matches, which FormatCommand turns into error 40402.
		/// </summary>
		protected PrinterCommandFormat GetCommandFormat(InputMode mode) {
			PrinterCommandFormat retval;

			string expression = "InputMode = '{0}'";
			// Formatting an enum gives its name: InputMode.Copy1 yields the filter InputMode =
			// 'Copy1'. InvariantCulture keeps the text independent of the current culture.
			expression = string.Format(CultureInfo.InvariantCulture, expression, mode);

			DataRow[] rows = this.mCommand.Select(expression);

			// If several rows match, only the first is used.
			if(rows.Length > 0) {
				retval = GetCommandFormat(rows[0]);
			} else {
				retval = null;
			}

			return retval;
		}

		#endregion

	}

}
