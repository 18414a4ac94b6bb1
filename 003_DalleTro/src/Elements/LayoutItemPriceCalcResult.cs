/*
 * Represents one calculated price value (results 1 to 4) that hangs off a LayoutItemPrice parent
 * and takes almost all of its layout behaviour from that parent. The displayed value, the input
 * limits and the field widths are recomputed on every read: the parent's value or limit is
 * combined with a tax or discount rate chosen from the item settings or the project, then
 * converted by EditPriceCalcResult. Most setters ignore their value, so these properties cannot be
 * changed on the child directly. Each property checks for a missing parent and returns a fixed
 * fallback instead.
 */
namespace DalleTro.Elements
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Globalization;
	using System.Text;

	using DalleTro.Edit;
	using DalleTro.Finder;
	using DalleTro.Files;
	using DalleTro.Language;
	using DalleTro.PrinterInfos;
	using DalleTro.Projects;

	/// <summary>
	/// Child field of a LayoutItemPrice that shows one calculated result. Its identity comes from
	/// the parent plus the CalcResultTypes value given at construction, and neither can change
	/// afterwards. Results 1 and 2 use the first rate (project VariableTaxRate1 or the item's own
	/// rate setting), and results 3 and 4 use the second rate (VariableTaxRate2 or TaxRate2).
	/// Serialization keeps the parent reference, so the parent is stored along with the child.
	/// </summary>
	[Serializable]
	public class LayoutItemPriceCalcResult : LayoutItemSpecialField, ILayoutItemChildField
	{

		#region メンバ変数・定数
		/// <summary>
		/// 税転名称ＩＤ文字列（計算結果①）
		/// </summary>
		public const string NameGuid1 = "{A290DB27-CDE0-41f3-8B98-0494E5A58D72}1";
		/// <summary>
		/// 税転名称ＩＤ文字列（計算結果②）
		/// </summary>
		public const string NameGuid2 = "{A290DB27-CDE0-41f3-8B98-0494E5A58D72}2";
		/// <summary>
		/// 表示名（計算結果①）
		/// </summary>
		public static string DisplayNamePriceCalcResult1 = DisplayString.DisplayNameSpecialFieldNamePriceCalcResult1;

		/// <summary>
		/// 表示名（計算結果②）
		/// </summary>
		public static string DisplayNamePriceCalcResult2 = DisplayString.DisplayNameSpecialFieldNamePriceCalcResult2;

		/// <summary>
		/// 税転名称ＩＤ文字列（計算結果③）
		/// </summary>
		public const string NameGuid3 = "{A290DB27-CDE0-41f3-8B98-0494E5A58D72}3";
		/// <summary>
		/// 税転名称ＩＤ文字列（計算結果④）
		/// </summary>
		public const string NameGuid4 = "{A290DB27-CDE0-41f3-8B98-0494E5A58D72}4";

		/// <summary>
		/// 表示名（計算結果③）
		/// </summary>
		public static string DisplayNamePriceCalcResult3 = DisplayString.DisplayNameSpecialFieldNamePriceCalcResult1;

		/// <summary>
		/// 表示名（計算結果④）
		/// </summary>
		public static string DisplayNamePriceCalcResult4 = DisplayString.DisplayNameSpecialFieldNamePriceCalcResult2;

		/// <summary>
		/// 計算結果種別
		/// </summary>
		public enum CalcResultTypes
		{
			/// <summary>
			/// 計算結果①
			/// </summary>
			CalcResult1 = 1,

			/// <summary>
			/// 計算結果②
			/// </summary>
			CalcResult2 = 2,

			/// <summary>
			/// 計算結果③
			/// </summary>
			CalcResult3 = 3,

			/// <summary>
			/// 計算結果④
			/// </summary>
			CalcResult4 = 4,
		}

		/// <summary>
		/// 親項目
		/// </summary>
		private LayoutItemPrice mParent;

		/// <summary>
		/// 計算結果種別
		/// </summary>
		private CalcResultTypes mCalcResultType;
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="layoutFinder">レイアウト検索</param>
		/// <param name="parent">親項目</param>
		/// <param name="type">計算結果種別</param>
		public LayoutItemPriceCalcResult(LayoutItemFinder layoutFinder, LayoutItemPrice parent, CalcResultTypes type)
			: base(layoutFinder)
		{
			// Both values are kept exactly as passed, and a null parent is accepted. Every
			// property below tests mParent for null and returns a neutral value instead of
			// failing.
			this.mParent = parent;
			this.mCalcResultType = type;
		}

		#region プロパティ
		/// <summary>
		/// 親項目
		/// </summary>
		LayoutItemField ILayoutItemChildField.Parent
		{
			// Explicit interface member that exposes the same parent as the public Parent
			// property, typed as the general LayoutItemField.
			get { return mParent; }
		}

		/// <summary>
		/// 親項目
		/// </summary>
		[Browsable(false)]
		public LayoutItemPrice Parent
		{
			get { return mParent; }
		}

		/// <summary>
		/// 初期時の名称
		/// </summary>
		public override string DefaultName
		{
			get
			{
				// Results 3 and 4 reuse the display names of results 1 and 2. Any other enum
				// value, such as a value cast from an integer, yields an empty name.
				switch (this.mCalcResultType)
				{
				case CalcResultTypes.CalcResult1: return DisplayNamePriceCalcResult1;
				case CalcResultTypes.CalcResult2: return DisplayNamePriceCalcResult2;
				case CalcResultTypes.CalcResult3: return DisplayNamePriceCalcResult1;
				case CalcResultTypes.CalcResult4: return DisplayNamePriceCalcResult2;
				default: return string.Empty;
				}
			}
		}

		/// <summary>
		/// 特殊名
		/// </summary>
		public override string SpecialName
		{
			get
			{
				// Without a parent there is nothing to build the special name from, so it is
				// empty.
				if (this.mParent == null)
				{
					return string.Empty;
				}

				// Each result type maps to its own NameGuid constant, which is appended to the
				// parent's name to form a key that is distinct per parent and per result.
				string nameGuid;
				switch (this.mCalcResultType)
				{
				case CalcResultTypes.CalcResult1: nameGuid = NameGuid1; break;
				case CalcResultTypes.CalcResult2: nameGuid = NameGuid2; break;
				case CalcResultTypes.CalcResult3: nameGuid = NameGuid3; break;
				case CalcResultTypes.CalcResult4: nameGuid = NameGuid4; break;
				default: nameGuid = string.Empty; break;
				}

				if (string.IsNullOrEmpty(nameGuid))
				{
					return string.Empty;
				}
				else
				{
					// With a parent named P and result 3, this returns P followed by NameGuid3.
					// Renaming the parent therefore changes the special name of all its children.
					return this.mParent.Name + nameGuid;
				}
			}
		}

		/// <summary>
		/// 名称
		/// </summary>
		[Browsable(false)]
		public override string Name
		{
			get
			{
				if (this.mParent == null)
				{
					return string.Empty;
				}
				else
				{
					string baseName;
					// The base label depends on the parent's calculation type first and on the
					// result type second. For every calculation type, results 3 and 4 reuse the
					// labels of results 1 and 2.
					switch (this.mParent.Calculation)
					{
					case PriceCalculationType.TaxIncluded:
						switch (this.mCalcResultType)
						{
						case CalcResultTypes.CalcResult1: baseName = DisplayString.DisplayNameSpecialFieldNamePriceTaxIncluded1; break;
						case CalcResultTypes.CalcResult2: baseName = DisplayString.DisplayNameSpecialFieldNamePriceTaxIncluded2; break;
						case CalcResultTypes.CalcResult3: baseName = DisplayString.DisplayNameSpecialFieldNamePriceTaxIncluded1; break;
						case CalcResultTypes.CalcResult4: baseName = DisplayString.DisplayNameSpecialFieldNamePriceTaxIncluded2; break;
						default: baseName = string.Empty; break;
						}
						break;

					case PriceCalculationType.TaxIncludedDecimal:
						switch (this.mCalcResultType)
						{
						case CalcResultTypes.CalcResult1: baseName = DisplayString.DisplayNameSpecialFieldNamePriceTaxIncludedDecimal1; break;
						case CalcResultTypes.CalcResult2: baseName = DisplayString.DisplayNameSpecialFieldNamePriceTaxIncludedDecimal2; break;
						case CalcResultTypes.CalcResult3: baseName = DisplayString.DisplayNameSpecialFieldNamePriceTaxIncludedDecimal1; break;
						case CalcResultTypes.CalcResult4: baseName = DisplayString.DisplayNameSpecialFieldNamePriceTaxIncludedDecimal2; break;
						default: baseName = string.Empty; break;
						}
						break;

					case PriceCalculationType.TaxExcluded:
						switch (this.mCalcResultType)
						{
						case CalcResultTypes.CalcResult1: baseName = DisplayString.DisplayNameSpecialFieldNamePriceTaxExcluded1; break;
						case CalcResultTypes.CalcResult2: baseName = DisplayString.DisplayNameSpecialFieldNamePriceTaxExcluded2; break;
						case CalcResultTypes.CalcResult3: baseName = DisplayString.DisplayNameSpecialFieldNamePriceTaxExcluded1; break;
						case CalcResultTypes.CalcResult4: baseName = DisplayString.DisplayNameSpecialFieldNamePriceTaxExcluded2; break;
						default: baseName = string.Empty; break;
						}
						break;

					// For the discount-percent calculation, only results 1 and 2 have labels.
					// Results 3 and 4 get an empty baseName, so the whole Name becomes empty. The
					// default branch below works the same way.
					case PriceCalculationType.DiscountPercent:
						switch (this.mCalcResultType)
						{
						case CalcResultTypes.CalcResult1: baseName = DisplayString.DisplayNameSpecialFieldNamePriceDiscountPercent1; break;
						case CalcResultTypes.CalcResult2: baseName = DisplayString.DisplayNameSpecialFieldNamePriceDiscountPercent2; break;
						default: baseName = string.Empty; break;
						}
						break;

					default:
						switch (this.mCalcResultType)
						{
						case CalcResultTypes.CalcResult1: baseName = DisplayString.DisplayNameSpecialFieldNamePriceCalcResult1; break;
						case CalcResultTypes.CalcResult2: baseName = DisplayString.DisplayNameSpecialFieldNamePriceCalcResult2; break;
						default: baseName = string.Empty; break;
						}
						break;
					}

					// The project is read before the empty check, but it is only used when the
					// rate type is Variable.
					Project project = this.ProjectFinder.Project;

					if (string.IsNullOrEmpty(baseName))
					{
						return string.Empty;
					}
					else
					{
						string calcBaseName;
						// Builds the rate prefix. Results 1 and 2 use the first tax-rate format,
						// results 3 and 4 the second, and both groups use the discount-rate format
						// when the rate type is not Tax. Each number is formatted with the
						// invariant culture, so it always uses a period for decimals.
						switch (this.mCalcResultType)
						{
						case CalcResultTypes.CalcResult1:
						case CalcResultTypes.CalcResult2:
							// For a Variable rate type the rate comes from the project, and
							// otherwise from this item's settings. The two sources differ for each
							// result group.
							if (this.Settings.RateType == RateTypes.Tax)
							{
								if (this.Settings.UsedRateType == UsedRateTypes.Variable)
								{
									calcBaseName = string.Format(CultureInfo.InvariantCulture, DisplayString.DisplayNameSpecialFieldNamePriceTaxRate1, project.VariableTaxRate1);
								}
								else
								{
									calcBaseName = string.Format(CultureInfo.InvariantCulture, DisplayString.DisplayNameSpecialFieldNamePriceTaxRate1, this.Settings.TaxRate);
								}
							}
							else
							{
								calcBaseName = string.Format(CultureInfo.InvariantCulture, DisplayString.DisplayNameSpecialFieldNamePriceDiscountRate, this.Settings.TaxDiscountRate);
							}
							break;

						case CalcResultTypes.CalcResult3:
						case CalcResultTypes.CalcResult4:
							if (this.Settings.RateType == RateTypes.Tax)
							{
								if (this.Settings.UsedRateType == UsedRateTypes.Variable)
								{
									calcBaseName = string.Format(CultureInfo.InvariantCulture, DisplayString.DisplayNameSpecialFieldNamePriceTaxRate2, project.VariableTaxRate2);
								}
								else
								{
									calcBaseName = string.Format(CultureInfo.InvariantCulture, DisplayString.DisplayNameSpecialFieldNamePriceTaxRate2, this.Settings.TaxRate2);
								}
							}
							else
							{
								calcBaseName = string.Format(CultureInfo.InvariantCulture, DisplayString.DisplayNameSpecialFieldNamePriceDiscountRate, this.Settings.TaxDiscountRate);
							}
							break;

						default: calcBaseName = string.Empty; break;
						}

						// The final name is a leading space, then the rate label, then the
						// parent's name, then the base label. The leading space is part of the
						// returned string.
						return " " + calcBaseName + this.mParent.Name + baseName;
					}
				}
			}
			// Name is always derived from the parent and the settings, so an assigned value is
			// discarded.
			set
			{
			}
		}

		/// <summary>
		/// 入力項目フラグ
		/// </summary>
		public override bool IsInputItem
		{
			// A calculated result is never an input item itself. Input always goes to the parent.
			get { return false; }
		}

		/// <summary>
		/// 可変長項目フラグ
		/// </summary>
		[Browsable(false)]
		public override bool VariableLength
		{
			get
			{
				if (this.mParent == null)
				{
					return false;
				}
				else
				{
					// Variable length follows the parent, and with no parent the field counts as
					// fixed-length.
					return this.mParent.VariableLength;
				}
			}
			set
			{
			}
		}

		/// <summary>
		/// 文字数
		/// </summary>
		[Browsable(false)]
		public override int Length
		{
			get
			{
				string inputText;
				string dataText;
				// When the parent holds user input and is variable length, the width is measured
				// from the current computed text. Otherwise it is measured from the converted
				// minimum and maximum limits, so the width covers the widest value allowed.
				if (this.DataType == DataTypes.Input && this.VariableLength)
				{
					inputText = this.Text;
					dataText = this.Text;
				}
				else
				{
					if (this.mParent == null)
					{
						inputText = string.Empty;
						dataText = string.Empty;
					}
					else
					{
						decimal min = this.InputLimitMin;
						decimal max = this.InputLimitMax;
						// Whole numbers lose their scale so that they format without trailing
						// decimals. For example, 100.00 becomes 100 and prints as "100", while
						// 12.50 is not whole and keeps "12.50".
						if (min == decimal.Truncate(min))
						{
							min = decimal.Truncate(min);
						}
						if (max == decimal.Truncate(max))
						{
							max = decimal.Truncate(max);
						}
						// A new culture built from the empty name is invariant but writable, which
						// allows the decimal separator to be replaced with the one shared by
						// LayoutItemPrice.
						CultureInfo culture = new CultureInfo(string.Empty, true);
						culture.NumberFormat.NumberDecimalSeparator = LayoutItemPrice.DecimalSeparator;
						string input = min.ToString(culture);
						string data = max.ToString(culture);
						// Length formats without comma grouping and without a currency symbol.
						// This is the plain character width, unlike FieldLength below.
						inputText = EditPriceCalcResult.EditPriceCalcResultFormat(input, false, PrinterInfos.CurrencySymbolPositionTypes.NoSymbol, false, this, false);
						dataText = EditPriceCalcResult.EditPriceCalcResultFormat(data, false, PrinterInfos.CurrencySymbolPositionTypes.NoSymbol, false, this, false);
					}
				}

				// The width is a byte count in the item's encoding, not a character count. Empty
				// text counts as 0.
				Encoding encoding = this.Encoding;
				int inputLength;
				if (string.IsNullOrEmpty(inputText))
				{
					inputLength = 0;
				}
				else
				{
					inputLength = encoding.GetByteCount(inputText);
				}
				int dataLength;
				if (string.IsNullOrEmpty(dataText))
				{
					dataLength = 0;
				}
				else
				{
					dataLength = encoding.GetByteCount(dataText);
				}
				// The larger of the two byte counts wins. For example, with one byte per
				// character, "5" and "1000" give a width of 4.
				int length = Math.Max(inputLength, dataLength);

				return length;
			}
			set
			{
			}
		}

		/// <summary>
		/// フィールド長
		/// </summary>
		public override int FieldLength
		{
			get
			{
				string inputText;
				string dataText;
				// Follows the same source choice as Length, but here the texts are formatted later
				// with the parent's comma setting and symbol position, so grouping separators and
				// symbols add to the width.
				if (this.DataType == DataTypes.Input && this.VariableLength)
				{
					inputText = this.Text;
					dataText = this.Text;
				}
				else
				{
					if (this.mParent == null)
					{
						inputText = string.Empty;
						dataText = string.Empty;
					}
					else
					{
						decimal min = this.InputLimitMin;
						decimal max = this.InputLimitMax;
						if (min == decimal.Truncate(min))
						{
							min = decimal.Truncate(min);
						}
						if (max == decimal.Truncate(max))
						{
							max = decimal.Truncate(max);
						}
						CultureInfo culture = new CultureInfo(string.Empty, true);
						culture.NumberFormat.NumberDecimalSeparator = LayoutItemPrice.DecimalSeparator;
						inputText = min.ToString(culture);
						dataText = max.ToString(culture);
					}
				}
				// Tells the formatter whether the parent prints in a printer font, because that
				// can change how the formatted text is built.
				bool isFontPrinterFont = this.mParent != null && this.mParent.FontType == FontTypes.PrinterFont;

				string inputString;
				if (string.IsNullOrEmpty(inputText))
				{
					inputString = string.Empty;
				}
				else
				{
					if (this.mParent == null)
					{
						inputString = inputText;
					}
					else
					{
						// The formatter is called only when a parent exists. Without a parent the
						// raw text is measured, although in that case both texts are already
						// empty.
						inputString = EditPriceCalcResult.EditPriceCalcResultFormat(inputText, this.mParent.CommaFormat, this.mParent.SymbolPosition, true, this, isFontPrinterFont);
					}
				}

				string dataString;
				if (string.IsNullOrEmpty(dataText))
				{
					dataString = string.Empty;
				}
				else
				{
					if (this.mParent == null)
					{
						dataString = dataText;
					}
					else
					{
						dataString = EditPriceCalcResult.EditPriceCalcResultFormat(dataText, this.mParent.CommaFormat, this.mParent.SymbolPosition, true, this, isFontPrinterFont);
					}
				}

				Encoding encoding = this.Encoding;
				int inputLength;
				if (string.IsNullOrEmpty(inputString))
				{
					inputLength = 0;
				}
				else
				{
					inputLength = encoding.GetByteCount(inputString);
				}
				int dataLength;
				if (string.IsNullOrEmpty(dataString))
				{
					dataLength = 0;
				}
				else
				{
					dataLength = encoding.GetByteCount(dataString);
				}
				int length = Math.Max(inputLength, dataLength);

				return length;
			}
		}

		/// <summary>
		/// 参照時フィールド長
		/// </summary>
		public override int ReferenceFieldLength
		{
			// The width used when the item is referenced is the plain Length, without comma or
			// symbol formatting.
			get { return this.Length; }
		}

		/// <summary>
		/// 横方向配置
		/// </summary>
		[Browsable(false)]
		public override  HorizontalAlignmentTypes HorizontalAlignment
		{
			get
			{
				// Alignment, filling, data-set flag, preset table and data type all mirror the
				// parent. Each has a fixed fallback when there is no parent, and each ignores
				// assignments.
				if (this.mParent == null)
				{
					return HorizontalAlignmentTypes.Left;
				}
				else
				{
					return this.mParent.HorizontalAlignment;
				}
			}
			set
			{
			}
		}

		/// <summary>
		/// 文字飾り
		/// </summary>
		[Browsable(false)]
		public override FillingTypes Filling
		{
			get
			{
				if (this.mParent == null)
				{
					return FillingTypes.NotFill;
				}
				else
				{
					return this.mParent.Filling;
				}
			}
			set
			{
			}
		}

		/// <summary>
		/// データ設定フラグ
		/// </summary>
		[Browsable(false)]
		public override bool DataSet
		{
			get
			{
				if (this.mParent == null)
				{
					return false;
				}
				else
				{
					return this.mParent.DataSet;
				}
			}
			set
			{
			}
		}

		/// <summary>
		/// プリセット用テーブル定義名称
		/// </summary>
		[Browsable(false)]
		public override string PresetTableDefinitionName
		{
			get
			{
				if (this.mParent == null)
				{
					return string.Empty;
				}
				else
				{
					return this.mParent.PresetTableDefinitionName;
				}
			}
			set
			{
			}
		}

		/// <summary>
		/// データ種別
		/// </summary>
		[Browsable(false)]
		public override DataTypes DataType
		{
			get
			{
				if (this.mParent == null)
				{
					// With no parent the item reports plain Text data, so the input-specific
					// branches elsewhere are not taken.
					return DataTypes.Text;
				}
				else
				{
					return this.mParent.DataType;
				}
			}
			set
			{
			}
		}

		/// <summary>
		/// 入力／参考テキスト
		/// </summary>
		[Browsable(false)]
		public override string Text
		{
			get
			{
				string inputText;
				// The parent's text is the source value. Null or empty parent text gives an empty
				// result before any rate is looked up.
				if (this.mParent == null)
				{
					inputText = null;
				}
				else
				{
					inputText = this.mParent.Text;
				}

				if (string.IsNullOrEmpty(inputText))
				{
					return string.Empty;
				}
				else
				{
					try
					{
						Project project = this.ProjectFinder.Project;

						decimal rate;
						// The rate is always picked by result group here, with no
						// multiple-tax-rate check, unlike InputLimitMin and InputLimitMax.
						switch (this.Type)
						{
						case CalcResultTypes.CalcResult1:
						case CalcResultTypes.CalcResult2:
							if (this.Settings.UsedRateType == UsedRateTypes.Variable)
							{
								// Rates are stored as percentages and turned into fractions. For
								// example, a project rate of 10 becomes 0.10.
								rate = project.VariableTaxRate1 / 100;
							}
							else
							{
								rate = this.Settings.TaxDiscountRate / 100;
							}
							break;

						case CalcResultTypes.CalcResult3:
						case CalcResultTypes.CalcResult4:
							if (this.Settings.UsedRateType == UsedRateTypes.Variable)
							{
								rate = project.VariableTaxRate2 / 100;
							}
							else
							{
								rate = this.Settings.TaxRate2 / 100;
							}
							break;

						default:
							if (this.Settings.UsedRateType == UsedRateTypes.Variable)
							{
								rate = project.VariableTaxRate1 / 100;
							}
							else
							{
								rate = this.Settings.TaxDiscountRate / 100;
							}
							break;
						}

						// The conversion also uses the parent's decimal places, calculation type,
						// rounding position and rounding type, so changing any of these on the
						// parent changes every child's text.
						return EditPriceCalcResult.EditCalcResult(inputText, rate, this.mParent.DecimalPoint, this.mParent.Calculation, this.Type, this.mParent.RoundPoint, this.mParent.RoundType);
					}
					catch
					{
						// Any failure, including unparsable parent text or a missing project,
						// shows up as empty text instead of an exception.
						return string.Empty;
					}
				}
			}
			set
			{
			}
		}

		/// <summary>
		/// データ設定用テキスト
		/// </summary>
		[Browsable(false)]
		public override string DataSetText
		{
			// A calculated field never supplies its own data-set text.
			get { return string.Empty; }
			set
			{
			}
		}

		/// <summary>
		/// 入力項目デフォルト値有効フラグ
		/// </summary>
		public override bool IsValidDumpInputDefaultValue
		{
			get
			{
				// For input data, the default value is valid only when the calculation produced
				// text. Any other data type always counts as valid.
				if (this.DataType == DataTypes.Input)
				{
					return !string.IsNullOrEmpty(this.Text);
				}
				else
				{
					return true;
				}
			}
		}

		/// <summary>
		/// 入力項目の入力文字チェック種別
		/// </summary>
		[Browsable(false)]
		public override InputCharCheckTypes InputCharCheckType
		{
			// The calculated value is always checked as numeric, and assignments are ignored.
			get { return InputCharCheckTypes.Numeric; }
			set
			{
			}
		}

		/// <summary>
		/// 入力項目取得対象フラグ
		/// </summary>
		public override bool IsInputFieldItem
		{
			get
			{
				// Whether the field counts as an input field is taken entirely from the parent,
				// and it is false when there is no parent.
				if (this.mParent == null)
				{
					return false;
				}
				else if (this.mParent.IsInputFieldItem)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// 参考項目取得対象フラグ
		/// </summary>
		public override bool IsReferenceFieldItem
		{
			get
			{
				if (this.mParent == null)
				{
					return false;
				}
				else if (this.mParent.IsReferenceFieldItem)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// 一覧表示対象フラグ
		/// </summary>
		public override bool IsAllowDisplay
		{
			get
			{
				if (this.mParent == null)
				{
					return false;
				}
				else
				{
					// Listing, print history and table-condition eligibility all follow the
					// parent's input-field flag, not its own list flags.
					return this.mParent.IsInputFieldItem;
				}
			}
		}

		/// <summary>
		/// 入力履歴印刷対象フラグ
		/// </summary>
		public override bool IsAllowPrintHistory
		{
			get
			{
				if (this.mParent == null)
				{
					return false;
				}
				else
				{
					return this.mParent.IsInputFieldItem;
				}
			}
		}

		/// <summary>
		/// 展開テーブル条件取得対象フラグ
		/// </summary>
		public override bool IsAllowConditionTable
		{
			get
			{
				if (this.mParent == null)
				{
					return false;
				}
				else
				{
					return this.mParent.IsInputFieldItem;
				}
			}
		}

		/// <summary>
		/// フィールド種別
		/// </summary>
		public override FieldTypes FieldType
		{
			get
			{
				// Standard is returned only for an input-field item with input data whose parent
				// is missing or is not of Price field type. Every other case yields None.
				if (this.IsInputFieldItem)
				{
					if (this.DataType == DataTypes.Input)
					{
						if (this.mParent == null)
						{
							return FieldTypes.Standard;
						}
						else
						{
							// When the parent is itself a Price field, this child reports None.
							if (this.mParent.FieldType == FieldTypes.Price)
							{
								return FieldTypes.None;
							}
							else
							{
								return FieldTypes.Standard;
							}
						}
					}
					else
					{
						return FieldTypes.None;
					}
				}
				else
				{
					return FieldTypes.None;
				}
			}
		}

		/// <summary>
		/// 計算結果種別
		/// </summary>
		[Browsable(false)]
		public CalcResultTypes Type
		{
			get { return this.mCalcResultType; }
		}

		/// <summary>
		/// 入力制限値（最小）
		/// </summary>
		[Browsable(false)]
		public decimal InputLimitMin
		{
			get
			{
				// With no parent the limit starts at 0. The conversion below then dereferences the
				// null parent, and the catch returns that 0.
				decimal inputText;
				if (this.mParent == null)
				{
					inputText = 0;
				}
				else
				{
					inputText = this.mParent.InputLimitMin;
				}

				try
				{
					Project project = this.ProjectFinder.Project;

					decimal rate;
					// Only when multiple tax rates are enabled do results 3 and 4 switch to the
					// second rate. Otherwise every result uses the first rate.
					if (this.Settings.IsMultipleTaxRate)
					{
						switch (this.Type)
						{
						case CalcResultTypes.CalcResult1:
						case CalcResultTypes.CalcResult2:
							if (this.Settings.UsedRateType == UsedRateTypes.Variable)
							{
								rate = project.VariableTaxRate1 / 100;
							}
							else
							{
								rate = this.Settings.TaxDiscountRate / 100;
							}
							break;

						case CalcResultTypes.CalcResult3:
						case CalcResultTypes.CalcResult4:
							if (this.Settings.UsedRateType == UsedRateTypes.Variable)
							{
								rate = project.VariableTaxRate2 / 100;
							}
							else
							{
								rate = this.Settings.TaxRate2 / 100;
							}
							break;

						default:
							if (this.Settings.UsedRateType == UsedRateTypes.Variable)
							{
								rate = project.VariableTaxRate1 / 100;
							}
							else
							{
								rate = this.Settings.TaxDiscountRate / 100;
							}
							break;
						}
					}
					else
					{
						if (this.Settings.UsedRateType == UsedRateTypes.Variable)
						{
							rate = project.VariableTaxRate1 / 100;
						}
						else
						{
							rate = this.Settings.TaxDiscountRate / 100;
						}
					}

					// Converts the parent's limit with the same routine as Text, so the limits are
					// in the same units as the displayed value.
					return EditPriceCalcResult.EditCalcResult(inputText, rate, this.mParent.DecimalPoint, this.mParent.Calculation, this.Type, this.mParent.RoundPoint, this.mParent.RoundType);
				}
				catch
				{
					// On any failure the parent's limit is returned unconverted.
					return inputText;
				}
			}
		}

		/// <summary>
		/// 入力制限値（最大）
		/// </summary>
		[Browsable(false)]
		public decimal InputLimitMax
		{
			get
			{
				// Same as InputLimitMin, except that it reads the parent's maximum. The two must
				// stay in step, because Length and FieldLength measure both.
				decimal inputText;
				if (this.mParent == null)
				{
					inputText = 0;
				}
				else
				{
					inputText = this.mParent.InputLimitMax;
				}

				try
				{
					Project project = this.ProjectFinder.Project;

					decimal rate;
					if (this.Settings.IsMultipleTaxRate)
					{
						switch (this.Type)
						{
						case CalcResultTypes.CalcResult1:
						case CalcResultTypes.CalcResult2:
							if (this.Settings.UsedRateType == UsedRateTypes.Variable)
							{
								rate = project.VariableTaxRate1 / 100;
							}
							else
							{
								rate = this.Settings.TaxDiscountRate / 100;
							}
							break;

						case CalcResultTypes.CalcResult3:
						case CalcResultTypes.CalcResult4:
							if (this.Settings.UsedRateType == UsedRateTypes.Variable)
							{
								rate = project.VariableTaxRate2 / 100;
							}
							else
							{
								rate = this.Settings.TaxRate2 / 100;
							}
							break;

						default:
							if (this.Settings.UsedRateType == UsedRateTypes.Variable)
							{
								rate = project.VariableTaxRate1 / 100;
							}
							else
							{
								rate = this.Settings.TaxDiscountRate / 100;
							}
							break;
						}
					}
					else
					{
						if (this.Settings.UsedRateType == UsedRateTypes.Variable)
						{
							rate = project.VariableTaxRate1 / 100;
						}
						else
						{
							rate = this.Settings.TaxDiscountRate / 100;
						}
					}

					return EditPriceCalcResult.EditCalcResult(inputText, rate, this.mParent.DecimalPoint, this.mParent.Calculation, this.Type, this.mParent.RoundPoint, this.mParent.RoundType);
				}
				catch
				{
					return inputText;
				}
			}
		}
		#endregion

		#region フィールドプロパティメソッド
		/// <summary>
		/// 処理前要求用フィールド
		/// </summary>
		/// <param name="mode">編集方式</param>
		/// <returns>処理前要求用フィールドを返す。</returns>
		public override Edit.EditField GetPreEditField(LayoutItem.EditMode mode)
		{
			// Builds the pre-processing edit field through EditPriceCalcResult, always passing
			// false for its final flag.
			Edit.EditPriceCalcResult editField = EditPriceCalcResult.GetPreEditResult(this, mode, false);
			return editField;
		}

		/// <summary>
		/// 通常データ要求用フィールド
		/// </summary>
		/// <param name="mode">編集方式</param>
		/// <returns>通常データ要求用フィールドを返す。</returns>
		public override Edit.EditField GetEditField(LayoutItem.EditMode mode)
		{
			// Builds the edit field for normal data requests from this item and the edit mode.
			Edit.EditPriceCalcResult editField = EditPriceCalcResult.GetEditResult(this, mode);
			return editField;
		}

		/// <summary>
		/// 指定複製データ要求用フィールド
		/// </summary>
		/// <param name="mode">編集方式</param>
		/// <param name="page">複製するページ番号</param>
		/// <returns>指定複製データ要求用フィールドを返す。</returns>
		public override Edit.EditField GetEditField(LayoutItem.EditMode mode, int page)
		{
			// Built by the same call as the single-argument overload, from this item and the mode.
			EditPriceCalcResult editField = EditPriceCalcResult.GetEditResult(this, mode);
			return editField;
		}
		#endregion

		/// <summary>
		/// データソース取得用直接依存フィールド取得メソッド
		/// </summary>
		/// <param name="allFields">全レイアウト項目</param>
		/// <returns>直接依存フィールドを返す。</returns>
		protected override IList<LayoutItemField> GetDataSourceDirectFields(IList<LayoutItemField> allFields)
		{
			// The base dependencies are copied into a new list, so the list returned by the base
			// class is not changed.
			IList<LayoutItemField> baseFields = base.GetDataSourceDirectFields(allFields);
			List<LayoutItemField> fields = new List<LayoutItemField>(baseFields);

			// 親項目を依存フィールドに含める
			if (this.mParent != null)
			{
				// The parent is added only when it is not already present, which keeps it to a
				// single entry in the dependency list.
				bool exists = fields.Contains(this.mParent);
				if (!exists)
				{
					fields.Add(this.mParent);
				}
			}

			return fields;
		}
	}
}
