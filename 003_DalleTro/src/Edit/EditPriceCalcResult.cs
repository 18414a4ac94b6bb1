/*
 * Computes and formats a value derived from a parent price item: an amount after tax or discount,
 * the tax or discount itself, or, for TaxIncludedDecimal, the integer and fractional parts of a
 * taxed amount. PerformPreEdit validates settings with CheckCalcSettings, picks the rate, and runs
 * EditCalcResult on the parent's text or input limits. PerformEdit reruns that pre-edit, then
 * applies zero suppression, EditPriceCalcResultFormat and field filling according to the edit
 * mode. Both instance methods catch failures and record them in Result and ErrorMessage instead of
 * throwing. Round and GetDecimalPoint use the same round-point scale.
 */
namespace DalleTro.Edit
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Globalization;
	using System.ComponentModel;
	using DalleTro.Elements;
	using DalleTro.Files;
	using DalleTro.PrinterInfos;
	using DalleTro.Projects;
	using DalleTro.Language;

	/// <summary>
	/// 計算結果編集クラス
	/// </summary>
	public class EditPriceCalcResult : EditField, IEditExChar
	{
		#region メンバ変数

		/// <summary>
		/// 通貨記号情報
		/// </summary>
		protected IList<EditExCharInfo>		mCurrencySymbolInfos;
		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="priceCalcResult">計算結果レイアウト印字文字</param>
		/// <param name="mode">モード</param>
		public EditPriceCalcResult(LayoutItemPriceCalcResult priceCalcResult, LayoutItem.EditMode mode)
			: base(priceCalcResult, mode)
		{
			// The list starts empty and is handed out as-is by ExCharInfos.
			this.mCurrencySymbolInfos = new List<EditExCharInfo>();
		}
		#endregion

		#region 編集

		/// <summary>
		/// 事前編集結果取得
		/// </summary>
		/// <param name="priceCalcResult">計算結果レイアウト印字文字</param>
		/// <param name="mode">モード</param>
		/// <param name="replaceDecimalSeparator">小数点区切り記号を置換するか</param>
		/// <returns>事前編集結果</returns>
		public static EditPriceCalcResult GetPreEditResult(LayoutItemPriceCalcResult priceCalcResult, LayoutItem.EditMode mode, bool replaceDecimalSeparator)
		{
			// Builds a fresh instance and runs only the pre-edit; callers read Text, Result and
			// ErrorMessage, because failures are caught and never rethrown.
			EditPriceCalcResult ret = new EditPriceCalcResult(priceCalcResult, mode);
			ret.PerformPreEdit(replaceDecimalSeparator);

			return ret;
		}

		/// <summary>
		/// 編集結果取得
		/// </summary>
		/// <param name="priceCalcResult">計算結果レイアウト印字文字</param>
		/// <param name="mode">モード</param>
		/// <returns>事前編集結果</returns>
		public static EditPriceCalcResult GetEditResult(LayoutItemPriceCalcResult priceCalcResult, LayoutItem.EditMode mode)
		{
			// Font type comes from the parent price item when there is one, else from this item.
			// PerformEdit uses it only to decide whether the alternative currency symbol is
			// wanted.
			FontTypes fontType;
			EditPriceCalcResult ret = new EditPriceCalcResult(priceCalcResult, mode);
			LayoutItemPrice priceItem = priceCalcResult.Parent;
			if (priceItem == null) {
				fontType = priceCalcResult.FontType;
			} else {
				fontType = priceItem.FontType;
			}
			ret.PerformEdit(fontType);

			return ret;
		}

		/// <summary>
		/// 事前編集実行
		/// </summary>
		/// <param name="replaceDecimalSeparator">小数点区切り記号を置換するか</param>
		public void PerformPreEdit(bool replaceDecimalSeparator)
		{
			try {
				string fromString, toString, fromStringResult, toStringResult;
				LayoutItemPriceCalcResult priceCalcResult = (LayoutItemPriceCalcResult)this.Field;
				// Validation runs first, so a device or rate mismatch becomes an Error result
				// before any parsing or arithmetic happens.
				CheckCalcSettings(priceCalcResult);

				LayoutItemPrice priceItem = priceCalcResult.Parent;
				if (priceItem == null) {
					throw new InvalidOperationException(Language.ErrorMessage.EditPriceNoCalcSourceError);
				}

				// Two source strings are computed so that, for input fields in Command mode, both
				// the minimum and maximum input limits go through the calculation and the longer
				// output can be kept.
				switch (priceItem.DataType) {
					case DataTypes.Text: {
							fromString = priceItem.Text;
							toString = priceItem.Text;
							this.Result = EditResultType.Normal;
							break;
						}

					case DataTypes.Input: {
							if (this.Mode == LayoutItem.EditMode.Command) {
								// An empty culture name gives the invariant culture; its decimal
								// separator is set to LayoutItemPrice.DecimalSeparator so the
								// limits come out in the form EditCalcResult searches for.
								CultureInfo iCulture = new CultureInfo(string.Empty, true);
								iCulture.NumberFormat.NumberDecimalSeparator = LayoutItemPrice.DecimalSeparator;

								fromString = priceItem.InputLimitMin.ToString(iCulture);
								toString = priceItem.InputLimitMax.ToString(iCulture);
							} else {
								fromString = priceItem.Text;
								toString = priceItem.Text;
							}
							this.Result = EditResultType.Input;
							break;
						}

					default:
						throw new InvalidOperationException(Language.ErrorMessage.EditPriceCalculationSourceDataTypeError);
				}

				LayoutSettings settings = priceCalcResult.Settings;
				if (settings == null) {
					throw new InvalidOperationException(Language.ErrorMessage.EditPriceTaxRateError);
				}

				Project project = priceItem.ProjectFinder.Project;
				decimal rate;
				// Rates are stored as percentages and divided by 100, e.g. a TaxRate of 10 gives
				// 0.1. With multiple tax rates, CalcResult3 and CalcResult4 use the second rate
				// and every other type uses the first; Variable picks the project's rates instead
				// of the settings.
				if (settings.RateType == RateTypes.Tax) {
					if (settings.IsMultipleTaxRate) {
						switch (priceCalcResult.Type) {
							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult1:
							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult2:
							default: { // 分類1,2
									rate = (settings.UsedRateType == UsedRateTypes.Variable) ? (project.VariableTaxRate1 / 100) : (settings.TaxRate / 100) ;
									break;
								}

							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult3:
							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult4: { // 分類3,4
									rate = (settings.UsedRateType == UsedRateTypes.Variable) ? (project.VariableTaxRate2 / 100) : (settings.TaxRate2 / 100);
									break;
								}
						}
					} else { // 単数なら分類1と2は共通
						rate = (settings.UsedRateType == UsedRateTypes.Variable) ? (project.VariableTaxRate1 / 100) : (settings.TaxRate / 100);
					}
				} else {
					// Every non-tax rate type takes TaxDiscountRate here.
					rate = settings.TaxDiscountRate / 100; // 割引率
				}

				// An empty source yields an empty result without calling EditCalcResult, which
				// would otherwise fail to parse it.
				if (string.IsNullOrEmpty(fromString)) {
					fromStringResult = string.Empty;
				} else {
					fromStringResult = EditCalcResult(fromString, rate, priceItem.DecimalPoint, priceItem.Calculation, priceCalcResult.Type, priceItem.RoundPoint, priceItem.RoundType);
				}

				if (string.IsNullOrEmpty(toString)) {
					toStringResult = string.Empty;
				} else {
					toStringResult = EditCalcResult(toString, rate, priceItem.DecimalPoint, priceItem.Calculation, priceCalcResult.Type, priceItem.RoundPoint, priceItem.RoundType);
				}

				// Without printer or input device info the current culture's currency decimal
				// separator is used, after ClearCachedData so changed system settings are reread.
				// Otherwise the device default applies, unless the symbol type is
				// ArbitrarilySpecified and the settings give a non-empty separator.
				if (replaceDecimalSeparator) {
					string currencyDecimalSeparator;
					PrinterInfo printerInfo = priceItem.PrinterInfo;
					InputDeviceInfo inputDeviceInfo = priceItem.InputDeviceInfo;
					if (printerInfo == null || inputDeviceInfo == null) {
						CultureInfo.CurrentCulture.ClearCachedData();
						NumberFormatInfo numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
						currencyDecimalSeparator = numberFormatInfo.CurrencyDecimalSeparator;
					} else {
						InputDevicePriceItemInfo info = inputDeviceInfo.PriceItemInfo;
						if (info.SymbolType == CurrencySymbolTypes.ArbitrarilySpecified) {
							currencyDecimalSeparator = settings.CurrencyDecimalSeparator;
							if (string.IsNullOrEmpty(currencyDecimalSeparator)) {
								currencyDecimalSeparator = info.DefaultDecimalSeparator;
							}
						} else {
							currencyDecimalSeparator = info.DefaultDecimalSeparator;
						}
					}

					// Both separators are replaced because EditCalcResult keeps whichever one the
					// source string used.
					fromStringResult = fromStringResult.Replace(LayoutItemPrice.DecimalSeparator, currencyDecimalSeparator);
					fromStringResult = fromStringResult.Replace(",", currencyDecimalSeparator);
					toStringResult = toStringResult.Replace(LayoutItemPrice.DecimalSeparator, currencyDecimalSeparator);
					toStringResult = toStringResult.Replace(",", currencyDecimalSeparator);
				}

				// The longer result wins and a tie goes to the maximum side; e.g. limits 5 and
				// 1000 at 10% tax give "5.5" or "1100" depending on rounding, and the wider one
				// sizes the field.
				if (fromStringResult.Length <= toStringResult.Length) {
					this.Text = toStringResult;
				} else {
					this.Text = fromStringResult;
				}
			} catch (Exception ex) {
				// Text keeps whatever was assigned before the failure; only Result and
				// ErrorMessage mark the error.
				this.Result = EditResultType.Error;
				this.ErrorMessage = ex.Message;
			}
		}

		/// <summary>
		/// 編集実行
		/// </summary>
		/// <param name="destinationFontType">出力先フォント種類</param>
		public void PerformEdit(FontTypes destinationFontType)
		{
			// Read outside the try so the catch block can still pad the error output to the field
			// length with this encoding.
			LayoutItemPriceCalcResult priceCalcResult = (LayoutItemPriceCalcResult)this.Field;
			Encoding encoding = priceCalcResult.Encoding;

			try {
				LayoutItemPrice priceItem = priceCalcResult.Parent;
				if (priceItem == null) {
					throw new InvalidOperationException(Language.ErrorMessage.EditPriceNoCalcSourceError);
				}

				// When the input device reports a reference price format, the formatting and
				// filling steps below are skipped and the raw calculated text is kept.
				bool availableSettingsPriceFormat = false;
				if (priceItem.InputDeviceInfo != null) {
					availableSettingsPriceFormat = priceItem.InputDeviceInfo.PriceItemInfo.IsAvailableSettingsPriceFormatForReference;
				}

				// Command mode on a Price field emits only a blank field of FieldLength; no
				// calculation runs, though Result may still become Input further down.
				if (this.Mode == LayoutItem.EditMode.Command && priceItem.FieldType == FieldTypes.Price) {
					this.Text = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, priceCalcResult.FieldLength, encoding);
					this.Result = EditResultType.Normal;
				} else {
					if (priceCalcResult.DataType == DataTypes.Input) {
						switch (this.Mode) {
							case LayoutItem.EditMode.DumpPreview:
							case LayoutItem.EditMode.DumpPrint:
								// In dump modes an input field needs a valid default value; the
								// dedicated exception is caught below and turns into an empty text
								// with DumpDefaultInputValue.
								if (!priceCalcResult.IsValidDumpInputDefaultValue) {
									throw new DumpInputDefaultValueRequiredException();
								}
								break;
						}
					}

					// The pre-edit runs with replaceDecimalSeparator false; separator handling is
					// passed to the formatting step instead, which gets its own flag.
					EditPriceCalcResult edit = EditPriceCalcResult.GetPreEditResult(priceCalcResult, this.Mode, false);
					this.Text = edit.Text;
					this.Result = edit.Result;
					if (this.Result == EditResultType.Error) {
						// Rethrowing the pre-edit message sends it through the outer catch, which
						// writes a blank padded field.
						throw new InvalidOperationException(edit.ErrorMessage);
					}

					switch (this.Mode) {
						case LayoutItem.EditMode.Design:
						case LayoutItem.EditMode.Preview:
						case LayoutItem.EditMode.DumpPreview:
						case LayoutItem.EditMode.TestPrint:
						case LayoutItem.EditMode.DumpPrint: {
								try {
									LayoutSettings settings = priceCalcResult.Settings;
									// Zero suppression is on unless settings exist and allow zero
									// printing. It tests the parent's price, not the calculated
									// value, so a parent price of 0 blanks this field too.
									bool zeroPricePrinting = (settings == null) ? false : settings.ZeroPricePrinting;
									if (zeroPricePrinting == false) {
										// 0なら非印字
										CultureInfo iCulture = new CultureInfo(string.Empty, true);
										iCulture.NumberFormat.NumberDecimalSeparator = LayoutItemPrice.DecimalSeparator;

										// Commas are mapped to the decimal separator so a text
										// such as "1,5" parses as 1.5. Any parse failure is
										// swallowed by the empty catch, leaving the text
										// unchanged.
										string priceString = priceItem.Text.Replace(",", iCulture.NumberFormat.NumberDecimalSeparator);
										decimal price = decimal.Parse(priceString, iCulture);
										if (price == (decimal)0) {
											this.Text = string.Empty;
										}
									}
								} catch {
								}
								break;
							}
					}

					// Text blanked by zero suppression is not formatted.
					if (this.Text.Length > 0) {
						switch (this.Mode) {
							case LayoutItem.EditMode.ExCommand: {
									// ExCommand output gets no grouping, no symbol, no separator
									// replacement and no alternative symbol, only the bare digits.
									this.Text = EditPriceCalcResultFormat(this.Text, false, CurrencySymbolPositionTypes.NoSymbol, false, priceCalcResult, false);
									break;
								}

							default: {
									// The alternative symbol is requested only when the
									// destination font is the printer font.
									bool useAlternativeSymbol = (destinationFontType == FontTypes.PrinterFont);
									if (!availableSettingsPriceFormat) {
										this.Text = EditPriceCalcResultFormat(this.Text, priceItem.CommaFormat, priceItem.SymbolPosition, true, priceCalcResult, useAlternativeSymbol);
									}
									break;
								}
						}
					}

					// Fixed-length fields are padded with the parent's filling type, except in
					// ExCommand mode or when the device reference format applies.
					if ((this.Mode != LayoutItem.EditMode.ExCommand) && (priceCalcResult.VariableLength == false) && !availableSettingsPriceFormat) {
						this.Text = EditField.EditFilling(this.Text, priceItem.Filling, priceCalcResult.FieldLength, encoding);
					}
				}

				// The parent's data type decides the final result: Input overrides whatever Result
				// was set above, and any type other than Text or Input becomes an error.
				switch (priceItem.DataType) {
					case DataTypes.Text: {
							break;
						}

					case DataTypes.Input: {
							this.Result = EditResultType.Input;
							break;
						}

					default:
						throw new InvalidOperationException(Language.ErrorMessage.EditDataTypeError);
				}
			} catch (DumpInputDefaultValueRequiredException) {
				this.Text = string.Empty;
				this.Result = EditField.EditResultType.DumpDefaultInputValue;
			} catch (Exception ex) {
				// On failure the field is still emitted as spaces of FieldLength, aligned left.
				this.Text = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, priceCalcResult.FieldLength, encoding);
				this.Result = EditResultType.Error;
				this.ErrorMessage = ex.Message;
			}

			// A successful edit that produced no text, for example after zero suppression, is
			// reported as NoData.
			if (string.IsNullOrEmpty(this.Text) && (this.Result == EditResultType.Normal)) {
				this.Result = EditResultType.NoData;
			}
		}
		#endregion

		#region プロパティ

		/// <summary>
		/// 拡張文字情報取得
		/// </summary>
		public IList<EditExCharInfo> ExCharInfos
		{
			// Gives callers the currency symbol list this instance holds.
			get
			{
				return this.mCurrencySymbolInfos;
			}
		}
		#endregion

		#region 静的メソッド

		/// <summary>
		/// 計算設定確認
		/// </summary>
		/// <param name="priceCalcResult">計算結果レイアウト印字文字</param>
		public static void CheckCalcSettings(LayoutItemPriceCalcResult priceCalcResult)
		{
			// Checks run in a fixed order and the first failure throws. When InputDeviceInfo is
			// null, every device capability check is skipped.
			LayoutItemPrice priceItem = priceCalcResult.Parent;
			if (priceItem == null) {
				throw new InvalidOperationException(Language.ErrorMessage.EditPriceNoCalcSourceError);
			}

			InputDeviceInfo inputDeviceInfo = priceItem.InputDeviceInfo;
			PriceCalculationType calculation = priceItem.Calculation;
			// TaxIncludedDecimal and RoundUpFirstDecimalPlace are rejected only when a device is
			// known and reports them unsupported.
			if (calculation == PriceCalculationType.TaxIncludedDecimal && inputDeviceInfo != null && !inputDeviceInfo.PriceItemInfo.IsAvailableCalculationTaxIncludedDecimal) {
				throw new InvalidOperationException(Language.ErrorMessage.EditPriceCalculationTypeError);
			}

			PriceRoundTypes roundType = priceItem.RoundType;
			if (roundType == PriceRoundTypes.RoundUpFirstDecimalPlace && inputDeviceInfo != null && !inputDeviceInfo.PriceItemInfo.IsAvailableCalculationRoundUpFirstDecimalPlaceValue) {
				throw new InvalidOperationException(Language.ErrorMessage.EditPriceRoundTypeError);
			}

			LayoutSettings settings = priceCalcResult.Settings;
			if (settings == null) {
				throw new InvalidOperationException(Language.ErrorMessage.EditPriceTaxRateError);
			}

			// Tax-based calculation types need a Tax rate type and DiscountPercent needs a
			// Discount rate type. Other calculation types pass this check.
			switch (calculation) {
				case PriceCalculationType.TaxIncluded:
				case PriceCalculationType.TaxExcluded:
				case PriceCalculationType.TaxIncludedDecimal: {
						if (settings.RateType != RateTypes.Tax) {
							throw new InvalidOperationException(Language.ErrorMessage.EditPriceTaxRateError);
						}
						break;
					}

				case PriceCalculationType.DiscountPercent: {
						if (settings.RateType != RateTypes.Discount) {
							throw new InvalidOperationException(Language.ErrorMessage.EditPriceTaxRateError);
						}
						break;
					}
			}

			switch (calculation) {
				case PriceCalculationType.TaxIncluded:
				case PriceCalculationType.TaxExcluded:
				case PriceCalculationType.TaxIncludedDecimal: {
						// The rate must be a whole number: 8.5 truncates to 8, differs, and the
						// error message shows 8.5.
						decimal taxRate = settings.TaxRate;
						int intTaxRate = (int)taxRate;
						if (taxRate != intTaxRate) {
							string errorString = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.EditPriceTaxRateWithDecimalPointError, taxRate);
							throw new InvalidOperationException(errorString);
						}
						break;
					}

				case PriceCalculationType.DiscountPercent: {
						decimal discountRate = settings.DiscountRate;
						decimal intDiscountRate = (int)discountRate;
						if (discountRate != intDiscountRate) {
							string errorString = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.EditPriceDiscountRateWithDecimalPointError, discountRate);
							throw new InvalidOperationException(errorString);
						}
						break;
					}
			}

			// 端数処理設定
			if (inputDeviceInfo != null) {
				InputDevicePriceItemInfo info = inputDeviceInfo.PriceItemInfo;
				RoundPointTypes roundPoint = priceItem.RoundPoint;
				bool available;
				switch (roundPoint) {
					case RoundPointTypes.TensPlace                 : available = info.IsAvailableRoundPointTensPlace          && !(priceItem.DecimalPoint > 0); break;
					case RoundPointTypes.OnesPlace                 : available = info.IsAvailableRoundPointOnesPlace          && !(priceItem.DecimalPoint > 0); break;
					case RoundPointTypes.OnePlaceofDecimals        : available = info.IsAvailableRoundPointOnePlaceOfDecimals && !(priceItem.DecimalPoint > 0); break;
					case RoundPointTypes.TwoPlacesofDecimals       : available = info.IsAvailableRoundPointTwoPlacesOfDecimals && !(priceItem.DecimalPoint > 1); break;
					case RoundPointTypes.ThreePlacesofDecimals     : available = info.IsAvailableRoundPointThreePlacesOfDecimals || priceItem.Calculation == PriceCalculationType.TaxIncludedDecimal; available = available && !(priceItem.DecimalPoint > 2); break;
					default: available = false; break;
				}

				if (!available) {
					string minpPoint;
					// The message lists alternatives by asking the RoundPoint property's
					// TypeConverter for its standard values in this item's context and dropping
					// the current value. If exactly one alternative remains it is named; otherwise
					// the generic round point error is used.
					PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(priceItem, "RoundPoint", false);
					TypeConverter converter = (descriptor == null) ? null : descriptor.Converter;
					TypeDescriptorContext context = (converter == null) ? null : new TypeDescriptorContext(null, priceItem, descriptor);
					TypeConverter.StandardValuesCollection values = (converter == null || !converter.GetStandardValuesSupported(context)) ? null : converter.GetStandardValues(context);
					List<RoundPointTypes> availableRoundPoints = new List<RoundPointTypes>();
					if (values != null) {
						foreach (RoundPointTypes rp in values) {
							if (rp != roundPoint) {
								availableRoundPoints.Add(rp);
							}
						}
					}

					if (availableRoundPoints.Count == 1) {
						string availableRoundPointString = converter.ConvertToString(availableRoundPoints[0]);
						minpPoint = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.EditPriceRoundPointOnlyValueError, availableRoundPointString);
					} else {
						minpPoint = Language.ErrorMessage.EditPriceRoundPointError;
					}
					throw new InvalidOperationException(minpPoint);
				}
			}
		}

		/// <summary>
		/// 計算結果編集
		/// </summary>
		/// <param name="priceString">価格データ文字列</param>
		/// <param name="rate">税率又は割引率(%)</param>
		/// <param name="decimalPoint">小数点桁数</param>
		/// <param name="calclationType">計算方法</param>
		/// <param name="calcResultType">計算結果種類</param>
		/// <param name="roundPointType">端数処理位置種類</param>
		/// <param name="roundType">端数処理種類</param>
		/// <returns>編集結果</returns>
		public static string EditCalcResult(string priceString, decimal rate, int decimalPoint, PriceCalculationType calclationType, LayoutItemPriceCalcResult.CalcResultTypes calcResultType, RoundPointTypes roundPointType, PriceRoundTypes roundType)
		{
			string separator;
			decimal price;

			// データ文字列から単価取得
			int separatorIndex = priceString.LastIndexOf(LayoutItemPrice.DecimalSeparator);
			if (separatorIndex < 0) {
				separatorIndex = priceString.LastIndexOf(",");
			}

			if ((separatorIndex >= 0) && ((priceString.Length - separatorIndex - 1) > decimalPoint)) {
				string dpString = Language.ErrorMessage.EditPriceDecimalPointError;
				throw new InvalidOperationException(dpString);
			}

			// The separator found is reused for the output, so the result keeps the source's
			// style; with none, LayoutItemPrice.DecimalSeparator is used.
			if (separatorIndex < 0) {
				separator = LayoutItemPrice.DecimalSeparator;
			} else {
				separator = priceString[separatorIndex].ToString();
			}

			try {
				CultureInfo iCulture = new CultureInfo(string.Empty, true);
				iCulture.NumberFormat.NumberDecimalSeparator = LayoutItemPrice.DecimalSeparator;
				// Commas become the culture's separator before parsing, so both spellings parse
				// the same way. A parse failure is rethrown as the source input error with the
				// original exception inside.
				string convPriceString = priceString.Replace(",", iCulture.NumberFormat.NumberDecimalSeparator);
				price = decimal.Parse(convPriceString, iCulture);
			} catch (Exception ex) {
				string sourceString = Language.ErrorMessage.EditPriceSourceInputError;
				throw new InvalidOperationException(sourceString, ex);
			}

			decimal result = EditCalcResult(price, rate, decimalPoint, calclationType, calcResultType, roundPointType, roundType);
			string format;
			// Output digits follow the round point, not the source's decimalPoint.
			// TaxIncludedDecimal uses the integer "D" format, which pads with leading zeros; other
			// types use fixed-point "F", e.g. TwoPlacesofDecimals gives F1 and 110 prints as
			// "110.0" with the kept separator.
			int calcDecimalPoint = GetDecimalPoint(roundPointType);
			switch (calclationType) {
				case PriceCalculationType.TaxIncludedDecimal: {
						format = "D" + calcDecimalPoint.ToString(CultureInfo.InvariantCulture);
						break;
					}

				default: {
						format = "F" + calcDecimalPoint.ToString(CultureInfo.InvariantCulture);
						break;
					}
			}

			CultureInfo oCulture = new CultureInfo(string.Empty, true);
			oCulture.NumberFormat.NumberDecimalSeparator = separator;

			string resultString;
			if (format.StartsWith("D")) {
				// The cast to long drops any fraction before "D" formatting; for a fractional part
				// of 5 and D2 the output is "05".
				resultString = ((long)result).ToString(format, oCulture);
			} else {
				resultString = result.ToString(format, oCulture);
			}

			return resultString;
		}

		/// <summary>
		/// 計算結果編集
		/// </summary>
		/// <param name="price">価格</param>
		/// <param name="rate">税率又は割引率(%)</param>
		/// <param name="decimalPoint">小数点桁数</param>
		/// <param name="calclationType">計算方法</param>
		/// <param name="calcResultType">計算結果種類</param>
		/// <param name="roundPointType">端数処理位置種類</param>
		/// <param name="roundType">端数処理種類</param>
		/// <returns>編集結果</returns>
		public static decimal EditCalcResult(decimal price, decimal rate, int decimalPoint, PriceCalculationType calclationType, LayoutItemPriceCalcResult.CalcResultTypes calcResultType, RoundPointTypes roundPointType, PriceRoundTypes roundType)
		{
			decimal result;

			switch (calclationType) {
				case PriceCalculationType.TaxIncluded: {
						// Tax is price times rate, rounded: 1000 at 0.1 with OnePlaceofDecimals
						// gives a tax of 100, so CalcResult1 or CalcResult3 yields 1100 and
						// CalcResult2 or CalcResult4 yields 100.
						decimal roundTax = Round(price * rate, roundPointType, roundType); // 消費税(円未満処理済み)
						switch (calcResultType) {
							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult1: // 計算後金額
							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult3: // 計算後金額
								{
									result = price + roundTax; // 計算後金額(円未満処理済み + 消費税(円未満処理済み))
									break;
								}

							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult2: // 消費税額
							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult4: // 消費税額
								{
									result = roundTax; // 消費税(円未満処理済み)
									break;
								}

							default:
								throw new InvalidOperationException(Language.ErrorMessage.EditPriceCalculationResultTypeError);
						}
						break;
					}

				case PriceCalculationType.TaxIncludedDecimal: {
						// The taxed amount is kept with its fraction. For 99 at 0.08 with
						// ThreePlacesofDecimals and RoundDown, 7.92 gives 106.92; the amount types
						// return 106 and the tax types return the fraction times 100, i.e. 92.
						// Math.Abs keeps that part positive for negative amounts.
						decimal calc = price + Round(price * rate, roundPointType, roundType); // 小数課税計算値
						switch (calcResultType) {
							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult1: // 計算後金額
							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult3: // 計算後金額
								{
									result = Math.Truncate(calc); // 小数課税計算値整数部
									break;
								}

							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult2: // 消費税額
							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult4: // 消費税額
								{
									result = Math.Abs(calc - Math.Truncate(calc)) * 100; // 小数課税計算値小数部
									break;
								}

							default:
								throw new InvalidOperationException(Language.ErrorMessage.EditPriceCalculationResultTypeError);
						}
						break;
					}

				case PriceCalculationType.TaxExcluded: {
						// Price already includes tax, so tax is price × rate / (1 + rate): 1100 at
						// 0.1 gives 100, the amount types yield 1000 and the tax types yield 100.
						decimal roundTax = Round((price * rate / (1 + rate)), roundPointType, roundType); // 消費税(円未満処理済み)
						switch (calcResultType) {
							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult1: // 計算後金額
							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult3: // 計算後金額
								{
									result = price - roundTax; // 計算後金額(円未満処理済み - 消費税(円未満処理済み))
									break;
								}

							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult2: // 消費税額
							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult4: // 消費税額
								{
									result = roundTax; // 消費税(円未満処理済み)
									break;
								}

							default:
								throw new InvalidOperationException(Language.ErrorMessage.EditPriceCalculationResultTypeError);
						}
						break;
					}

				case PriceCalculationType.DiscountPercent: {
						// Discount supports only CalcResult1 and CalcResult2; CalcResult3 and
						// CalcResult4 throw. For 1000 at 0.2, CalcResult1 yields 800 and
						// CalcResult2 yields 200.
						decimal discount = Round(price * rate, roundPointType, roundType); // 割引(円未満処理済み)
						switch (calcResultType) {
							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult1: // 計算後金額
								{
									result = price - discount; // 計算後金額(円未満処理済み)
									break;
								}
							case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult2: // 割引額
								{
									result = discount;
									break;
								}

							default:
								throw new InvalidOperationException(Language.ErrorMessage.EditPriceCalculationResultTypeError);
						}
						break;
					}

				default:
					throw new InvalidOperationException(Language.ErrorMessage.EditPriceCalculationTypeError);
			}

			return result;
		}

		/// <summary>
		/// 計算結果フォーマット編集
		/// </summary>
		/// <param name="text">テキスト</param>
		/// <param name="groupFormat">3桁区切りをするか</param>
		/// <param name="symbolPosition">通貨記号位置</param>
		/// <param name="replaceDecimalSeparator">小数点区切り記号を置換するか</param>
		/// <param name="priceCalcResult">計算結果レイアウト印字文字</param>
		/// <param name="useAlternativeSymbol">代替記号を使用するか</param>
		/// <returns>編集結果</returns>
		public static string EditPriceCalcResultFormat(string text, bool groupFormat, CurrencySymbolPositionTypes symbolPosition, bool replaceDecimalSeparator, LayoutItemPriceCalcResult priceCalcResult, bool useAlternativeSymbol)
		{
			string ret;
			LayoutItemPrice priceItem = priceCalcResult.Parent;
			// Decimal digits come from the parent's round point through GetDecimalPoint, matching
			// the digits EditCalcResult produced.
			int decimalPoint = GetDecimalPoint(priceItem.RoundPoint);
			if (priceItem.Calculation == PriceCalculationType.TaxIncludedDecimal) {
				switch (priceCalcResult.Type) {
					case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult1: // 計算後金額
					case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult3: // 計算後金額
					default: {
							// The integer part of a TaxIncludedDecimal amount is formatted with
							// zero decimals. Any type other than CalcResult2 and CalcResult4 takes
							// this path.
							ret = EditPrice.EditPriceFormat(text, groupFormat, symbolPosition, 0, replaceDecimalSeparator, priceCalcResult, useAlternativeSymbol);
							break;
						}

					case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult2: // 消費税額
					case LayoutItemPriceCalcResult.CalcResultTypes.CalcResult4: { // 消費税額
							// The fractional-part digits print only when the round point leaves
							// decimals. NumberStyles.None accepts digits only, and the zero format
							// pads them, e.g. "5" with 2 digits becomes "05".
							if (decimalPoint <= 0) {
								ret = string.Empty;
							} else {
								decimal result = decimal.Parse(text, NumberStyles.None);
								string format = new string('0', decimalPoint);
								ret = result.ToString(format);
							}
							break;
						}
				}
			} else {
				ret = EditPrice.EditPriceFormat(text, groupFormat, symbolPosition, decimalPoint, replaceDecimalSeparator, priceCalcResult, useAlternativeSymbol);
			}

			return ret;
		}

		/// <summary>
		/// 四捨五入値取得
		/// </summary>
		/// <param name="value">値</param>
		/// <param name="roundPoint">四捨五入位置</param>
		/// <param name="roundType">四捨五入種類</param>
		/// <returns>値</returns>
		protected static decimal Round(decimal value, RoundPointTypes roundPoint, PriceRoundTypes roundType)
		{
			decimal round;
			switch (roundPoint) {
				// The step is the unit the result is rounded to, so TensPlace rounds to multiples
				// of 100 and OnePlaceofDecimals to whole units. With 1234, TensPlace and RoundUp:
				// 12.34 becomes 13, then 1300.
				case RoundPointTypes.TensPlace         : round = 100;    break;
				case RoundPointTypes.OnesPlace         : round = 10;     break;
				case RoundPointTypes.OnePlaceofDecimals: round = 1;      break;
				case RoundPointTypes.TwoPlacesofDecimals: round = 0.1M;   break;
				case RoundPointTypes.ThreePlacesofDecimals: round = 0.01M; break;
				default: throw new InvalidOperationException(Language.ErrorMessage.EditPriceRoundPointError);
			}

			value /= round;

			switch (roundType) {
				case PriceRoundTypes.RoundDown: value = Math.Truncate(value); break;
				case PriceRoundTypes.RoundUp  : value = Math.Ceiling(value);  break;
				// Digits past the first decimal of the scaled value are dropped before rounding
				// up: 12.34 becomes 123, then 12.3, then 13, while 12.04 becomes 12.0 and stays
				// 12.
				case PriceRoundTypes.RoundUpFirstDecimalPlace: value = Math.Truncate(value * 10M); value = Math.Ceiling(value / 10M); break;
				// Halves round away from zero, so 2.5 becomes 3 and -2.5 becomes -3. Any other
				// round type leaves the scaled value unchanged.
				case PriceRoundTypes.RoundedNearest: value = Math.Round(value, 0, MidpointRounding.AwayFromZero); break;
			}

			value *= round;

			return value;
		}

		/// <summary>
		/// 小数点桁数取得
		/// </summary>
		/// <param name="roundPointType">端数処理位置種類</param>
		/// <returns>小数点桁数</returns>
		public static int GetDecimalPoint(RoundPointTypes roundPointType)
		{
			int decimalPoint;
			switch (roundPointType) {
				case RoundPointTypes.TensPlace         :
				case RoundPointTypes.OnesPlace         :
				// The digit count matches the step in Round: a step of 1 or more gives 0 decimals,
				// 0.1 gives 1 and 0.01 gives 2. An unknown type also gives 0.
				case RoundPointTypes.OnePlaceofDecimals: decimalPoint = 0; break;
				case RoundPointTypes.TwoPlacesofDecimals: decimalPoint = 1; break;
				case RoundPointTypes.ThreePlacesofDecimals: decimalPoint = 2; break;
				default: decimalPoint = 0; break;
			}

			return decimalPoint;
		}
		#endregion
	}
}
