/*
 * Supplies the input-range, font and data-type rules for a barcode layout item. Values come from
 * the barcode type, a referenced barcode field, the stored LayoutFileItemBarcode in
 * mLayoutFileItem, and printer or input-device info. Editable setters share one order: compare
 * with the stored value, start an undo transaction, validate, write through SetFieldValue,
 * regenerate mInputValue with GetDefaultInputText, call SetSize, and commit in a finally block.
 * Font properties switch between an OCR printer font number and the base font settings depending
 * on IsEnabledOCRPrinterFontNo, converting through the TypeConverters that TypeDescriptorUtility
 * returns. The CheckEnabledDataType methods reject a data type by throwing
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Text;
using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PropertyDisplay;
using DalleTro.PrinterInfos;
using DalleTro.Undo;

namespace DalleTro.Elements
{
	#region LayoutItemBarcode

	/// <summary>
	/// バーコードを表すクラスです。
	/// </summary>
	public partial class LayoutItemBarcode : LayoutItemField
	{
		#region プロパティ

		/// <summary>
		/// 入力長チェックが可能かどうかを表す値を取得します。
		/// </summary>
		public override bool IsEnabledInputLengthCheck
		{
			// For Input data, a length check is offered only without table conversion and only for
			// 2D or variable-length symbols. Fixed-length linear symbols return false because
			// their length follows from the barcode type. Every other data type defers to the base
			// rule.
			get
			{
				DataTypes type = this.DataType;
				if (type == DataTypes.Input)
				{
					if (this.TableConversion)
					{
						return false;
					}
					else
					{
						bool test2DimensionSymbol
							= Is2DimensionSymbol(this.BarcodeType);
						bool testVariableLength
							= IsVariableLength(this.BarcodeType);

						if (test2DimensionSymbol || testVariableLength)
						{
							return base.IsEnabledInputLengthCheck;
						}
						else
						{
							return false;
						}
					}
				}
				else
				{
					return base.IsEnabledInputLengthCheck;
				}
			}
		}

		/// <summary>
		/// バーコードで指定されるデータが数値かどうかを表す値を取得します。
		/// </summary>
		[Browsable(false)]
		protected bool IsBarcodeOnlyNumeric
		{
			// True only when every byte code in every CharRanges entry is an ASCII digit and
			// CharRanges2 is empty. For example, a range 0x30 to 0x39 passes, while 0x30 to 0x3A
			// fails at 0x3A. A null info or an empty CharRanges gives false.
			get
			{
				PrinterBarcodeInfo info = this.BarcodeInfo;
				if (info == null)
					return false;

				const string numeric = "0123456789";
				// These are the digits' ASCII codes, so they can be compared directly with the
				// byte bounds of each range.
				byte[] numericBytes = System.Text.Encoding.ASCII.GetBytes(numeric);

				IList<PrinterCharRangeInfo> charRanges = info.CharRanges;
				if (charRanges.Count <= 0)
					return false;

				foreach (PrinterCharRangeInfo s in charRanges)
				{
					for (byte code = s.Min; code <= s.Max; code++)
					{
						bool isNumeric = false;
						foreach (byte x in numericBytes)
						{
							if (code == x)
							{
								isNumeric = true;
								break;
							}
						}

						if (!isNumeric)
						{
							return false;
						}
					}
				}

				// Any entry in the second range list allows characters beyond the first list, so
				// the data can no longer count as digits only.
				IList<PrinterCharRangeInfo> charRanges2 = info.CharRanges2;
				if (charRanges2.Count > 0)
					return false;

				return true;
			}
		}

		/// <summary>
		/// バーコードで指定されるデータが空白を含んでいるかどうかを表す値を取得します。
		/// </summary>
		[Browsable(false)]
		public bool IsBarcodeAvailableSpace
		{
			// True when a space can appear in the data. An empty CharRanges is read as
			// unrestricted, and so is any entry in CharRanges2. A null info gives false here,
			// although IsEnabledJoinSpaceFilling gives true in the same case.
			get
			{
				PrinterBarcodeInfo info = this.BarcodeInfo;
				if (info == null)
					return false;

				IList<PrinterCharRangeInfo> charRanges = info.CharRanges;
				if (charRanges.Count <= 0)
					return true;

				foreach (PrinterCharRangeInfo s in charRanges)
				{
					// A range passes when it spans 0x20, the ASCII space; for example, 0x20 to
					// 0x7E passes and 0x21 to 0x7E does not.
					if (s.Min <= 0x20 && s.Max >= 0x20)
						return true;
				}

				IList<PrinterCharRangeInfo> charRanges2 = info.CharRanges2;
				if (charRanges2.Count > 0)
					return true;

				return false;
			}
		}

		/// <summary>
		/// MaxiCodeの場合に郵便コードの編集が可能な状態かどうかを示す値を取得します。
		/// </summary>
		[Browsable(false)]
		public bool IsEnabledMAXI_PostCode
		{
			get
			{
				// The post code is editable only in the two delivery modes; every other MaxiCode
				// mode returns false.
				switch (this.MAXI_Mode)
				{
					case MAXI_ModeTypes.Delivery_Numeric:
					case MAXI_ModeTypes.Delivery_AlphaNumeric:
						return true;

					default:
						return false;
				}
			}
		}

		/// <summary>
		/// 入力開始位置を取得または設定します(Basic)。
		/// </summary>
		[LocalizedDisplayName("DisplayNameBarcodeInputStart")]
		[LocalizedCategory("DisplayNameFieldCategoryLength")]
		[DefaultValue(1)]
		public int InputStart
		{
			// The start position is 1-based and is resolved in this order: the referenced barcode,
			// then the stored value when editable, then a value derived from fixed text, then 1.
			get
			{
				LayoutItemField reference = this.ReferenceField;
				// A referenced barcode supplies its own start position, unless table conversion
				// gives this field its own data.
				if (reference is LayoutItemBarcode && !TableConversion)
				{
					return ((LayoutItemBarcode)reference).InputStart;
				}
				else if (IsEnabledInputStart)
				{
					int inputStart = ((LayoutFileItemBarcode)
						mLayoutFileItem).InputStart;

					// The stored value is clamped to Length, so a stored 15 with Length 10 reads
					// as 10.
					if (inputStart > this.Length)
					{
						inputStart = this.Length;
					}

					return inputStart;
				}
				else
				{
					// With fixed text, input begins right after the text's encoded bytes. Text
					// "AB" in a one-byte encoding with Length 10 gives 3. If the text fills or
					// exceeds Length, the result is 1.
					if (this.DataType == DataTypes.Input &&
						this.TextUseage == TextUseageTypes.Fixed)
					{
						Encoding encoding = this.Encoding;
						int textByteCount = encoding.GetByteCount(this.Text);

						if (textByteCount < this.Length)
						{
							return encoding.GetByteCount(this.Text) + 1;
						}
						else
						{
							return 1;
						}
					}

					const int def = 1;
					return def;
				}
			}
			set
			{
				// The comparison uses the raw stored value, not the clamped getter result, so a
				// value equal to the clamped result can still be written.
				LayoutFileItemBarcode item = (LayoutFileItemBarcode)mLayoutFileItem;
				int oldValue = item.InputStart;
				if (oldValue != value)
				{
					LayoutUndoTransaction transaction = this.StartTransaction();
					try
					{
						PropertyDescriptor propertyDesc
							= TypeDescriptorUtility.GetProperty(this,
							"InputStart");
						// Validation runs before any write, so a rejected value leaves the item
						// unchanged; the finally block still closes the transaction.
						PropertyInputCheck.CheckInputBarcodeInputStart(value,
							this, propertyDesc);

						this.SetFieldValue(
							transaction, mLayoutFileItem, "InputStart", value);

						// 入力値を更新
						string newInputValue = GetDefaultInputText();

						this.SetFieldValue(transaction,
							this, "mInputValue", newInputValue);

						this.SetSize();
					}
					finally
					{
						this.CommitTransaction(transaction);
					}
				}
			}
		}

		/// <summary>
		/// 入力開始位置の編集が可能な状態かどうかを取得します。
		/// </summary>
		[Browsable(false)]
		public bool IsEnabledInputStart
		{
			get
			{
				// Editing is possible only for Input data, and any one of variable length, table
				// conversion, fixed text or a preset table definition turns it off.
				// IsEnabledInputLength applies the same rules.
				DataTypes type = this.DataType;
				if (type == DataTypes.Input)
				{
					bool enabled = true;
					if (enabled && this.VariableLength)
					{
						enabled = false;
					}

					if (enabled && this.TableConversion)
					{
						enabled = false;
					}

					if (enabled && this.TextUseage == TextUseageTypes.Fixed)
					{
						enabled = false;
					}

					if (enabled && this.PresetTableDefinition != null)
					{
						enabled = false;
					}

					return enabled;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// コマンド フォーマット用入力開始位置
		/// </summary>
		[Browsable(false)]
		public int CommandInputStart
		{
			get
			{
				// The start position for command output is shifted by the length of StartChar. For
				// example, InputStart 3 with a one-element StartChar gives 4.
				int result = this.InputStart;
				result += this.StartChar.Length;
				return result;
			}
		}

		/// <summary>
		/// 入力長を取得または設定します(Basic)。
		/// </summary>
		[LocalizedCategory("DisplayNameFieldCategoryLength")]
		[LocalizedDisplayName("DisplayNameBarcodeInputLength")]
		public int InputLength
		{
			get
			{
				// Resolved in the same order as InputStart, and the result is kept inside Length
				// when counted from InputStart.
				LayoutItemField reference = this.ReferenceField;
				if (reference is LayoutItemBarcode && !TableConversion)
				{
					return ((LayoutItemBarcode)reference).InputLength;
				}
				else if (IsEnabledInputLength)
				{
					int inputLength = ((LayoutFileItemBarcode)
						mLayoutFileItem).InputLength;

					// Clamps the length so that start plus length minus 1 does not exceed Length.
					// For example, Length 10, InputStart 4 and a stored 9 give 12, which is over
					// 10, so the result becomes 10 - 4 + 1 = 7.
					if (this.InputStart - 1 + inputLength > this.Length)
					{
						inputLength = this.Length - this.InputStart + 1;
					}

					return inputLength;
				}
				else
				{
					// When not editable, the input runs from InputStart to the end of the field,
					// which gives 7 in the same example.
					return this.Length - this.InputStart + 1;
				}
			}
			set
			{
				LayoutFileItemBarcode item = (LayoutFileItemBarcode)mLayoutFileItem;
				// As with InputStart, the comparison uses the stored value, and the setter
				// validates, writes, rebuilds the input text and resizes inside one transaction.
				int oldValue = item.InputLength;
				if (oldValue != value)
				{
					LayoutUndoTransaction transaction = this.StartTransaction();
					try
					{
						PropertyDescriptor propertyDesc
							= TypeDescriptorUtility.GetProperty(this,
							"InputLength");
						PropertyInputCheck.CheckInputBarcodeInputLength(value,
							this, propertyDesc);

						this.SetFieldValue(
							transaction, mLayoutFileItem, "InputLength", value);

						// 入力値を更新
						string newInputValue = GetDefaultInputText();

						this.SetFieldValue(transaction,
							this, "mInputValue", newInputValue);

						this.SetSize();
					}
					finally
					{
						this.CommitTransaction(transaction);
					}
				}
			}
		}

		/// <summary>
		/// 入力長の編集が可能な状態かどうかを取得します。
		/// </summary>
		[Browsable(false)]
		public bool IsEnabledInputLength
		{
			get
			{
				DataTypes type = this.DataType;
				if (type == DataTypes.Input)
				{
					bool enabled = true;
					if (enabled && this.VariableLength)
					{
						enabled = false;
					}

					if (enabled && this.TableConversion)
					{
						enabled = false;
					}

					if (enabled && this.TextUseage == TextUseageTypes.Fixed)
					{
						enabled = false;
					}

					if (enabled && this.PresetTableDefinition != null)
					{
						enabled = false;
					}

					return enabled;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// バーコードの種類から、指定できる固定入力長を求める
		/// </summary>
		[Browsable(false)]
		public int FixedInputLength
		{
			// Gives the data digit count each fixed-length symbology expects. When the check digit
			// is generated, the user does not enter it, so the count drops by one. Types not
			// listed return 0.
			get
			{
				switch (this.BarcodeType)
				{
					case BarcodeTypes.JAN13:
					case BarcodeTypes.JAN13_Extension:
					case BarcodeTypes.JAN13_OCR:
					case BarcodeTypes.JAN13_Price:
					case BarcodeTypes.JAN13_Price_Extension:
					case BarcodeTypes.JAN13_Price_OCR:

						// ＪＡＮ

						if (this.CheckDigitBehavior == 
							CheckDigitBehaviorTypes.Generation)
						{
							// JAN13 takes 12 digits when the check digit is generated and 13 when
							// it is entered.
							return 12;
						}
						else
						{
							return 13;
						}

					case BarcodeTypes.JAN8:
					case BarcodeTypes.JAN8_Extension:
					case BarcodeTypes.JAN8_OCR:

						// ＪＡＮ8
					
						if (this.CheckDigitBehavior == 
							CheckDigitBehaviorTypes.Generation)
						{
							return 7;
						}
						else
						{
							return 8;
						}

					case BarcodeTypes.UCC128:
					case BarcodeTypes.UCC128_OCR_Top:
					case BarcodeTypes.UCC128_OCR_Bottom:
						// UCC128 and UPC-E return a single count whatever the check digit
						// behaviour is.
						return 17;

					case BarcodeTypes.UPCE:
						return 6;

					case BarcodeTypes.UPCA:
					case BarcodeTypes.UPCA_Extension:
					case BarcodeTypes.UPCA_OCR:

						// ＵＰＣ－Ａ
					
						if (this.CheckDigitBehavior == 
							CheckDigitBehaviorTypes.Generation)
						{
							return 11;
						}
						else
						{
							return 12;
						}

					case BarcodeTypes.RSS14:
					case BarcodeTypes.RSS14_Truncated:
					case BarcodeTypes.RSS14_Stacked:
					case BarcodeTypes.RSS14_Stacked_Omnidirectional:
					case BarcodeTypes.RSS_Limited:
						// Every RSS variant listed here takes 13 digits.
						return 13;
				}

				return 0;
			}
		}

		#endregion

		#region プロパティ(オーバーライド)

		/// <summary>
		/// フォント種類を取得または設定します。
		/// </summary>
		[LocalizedCategory("DisplayNameBarcodeCategoryOCR")]
		public override FontTypes FontType
		{
			// The override only attaches the OCR category attribute; get and set pass straight
			// through to the base. The same holds for PrinterFont, WindowsFontForProperty and
			// FontWidth.
			get
			{
				return base.FontType;
			}
			set
			{
				base.FontType = value;
			}
		}

		/// <summary>
		/// プリンタフォントを取得または設定します。
		/// </summary>
		[LocalizedCategory("DisplayNameBarcodeCategoryOCR")]
		public override PrinterFont PrinterFont
		{
			get
			{
				return base.PrinterFont;
			}
			set
			{
				base.PrinterFont = value;
			}
		}

		/// <summary>
		/// Windows フォントを取得または設定します。
		/// </summary>
		[LocalizedCategory("DisplayNameBarcodeCategoryOCR")]
		public override object WindowsFontForProperty
		{
			get
			{
				return base.WindowsFontForProperty;
			}
			set
			{
				base.WindowsFontForProperty = value;
			}
		}

		/// <summary>
		/// プロパティグリッドで表示するフォント名称を取得または設定します。
		/// </summary>
		[TypeConverter(typeof(FontNameBarcodeForGuiConverter))]
		public override string FontNameForGui
		{
			get
			{
				// In OCR printer-font-number mode, the grid shows OCRPrinterFontNo converted to
				// text with that property's converter in the UI culture. Without a converter it
				// shows an empty string.
				if (IsEnabledOCRPrinterFontNo)
				{
					PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(
						this, "OCRPrinterFontNo");

					TypeConverter converter = (descriptor == null ? null : descriptor.Converter);
					if (converter == null)
					{
						return string.Empty;
					}
					else
					{
						TypeDescriptorContext context = new TypeDescriptorContext(null, this, descriptor);

						return (string)converter.ConvertTo(
							context, System.Threading.Thread.CurrentThread.CurrentUICulture, OCRPrinterFontNo,
							typeof(string));
					}
				}
				else
				{
					return base.FontNameForGui;
				}
			}
			set
			{
				// The reverse conversion turns the shown text into an int font number. Without a
				// converter the assignment has no effect.
				if (IsEnabledOCRPrinterFontNo)
				{
					PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(
						this, "OCRPrinterFontNo");

					TypeConverter converter = (descriptor == null ? null : descriptor.Converter);
					if (converter != null)
					{
						TypeDescriptorContext context = new TypeDescriptorContext(null, this, descriptor);

						this.OCRPrinterFontNo = (int)converter.ConvertFrom(
							context, System.Threading.Thread.CurrentThread.CurrentUICulture, value);
					}
				}
				else
				{
					base.FontNameForGui = value;
				}
			}
		}

		/// <summary>
		/// バーコードフォント名称を取得または設定します。
		/// </summary>
		[Browsable(false)]
		[TypeConverter(typeof(FontNameBarcodeForBarcodeGuiConverter))]
		public string FontNameForBarcodeGui
		{
			get
			{
				// This OCR branch uses the OCRPrinterFontNoForBarcodeGui converter with the
				// invariant culture. The setter parses with the UI culture instead.
				if (IsEnabledOCRPrinterFontNo)
				{
					PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(
						this, "OCRPrinterFontNoForBarcodeGui");

					TypeConverter converter = (descriptor == null ? null : descriptor.Converter);
					if (converter == null)
					{
						return string.Empty;
					}
					else
					{
						TypeDescriptorContext context = new TypeDescriptorContext(null, this, descriptor);

						return (string)converter.ConvertTo(
							context, System.Globalization.CultureInfo.InvariantCulture, OCRPrinterFontNoForBarcodeGui,
							typeof(string));
					}
				}
				else
				{
					// Outside OCR mode, the GUI font name becomes a PrinterFontFamilyInfo through
					// FontNameForGui's converter, and that family info becomes this property's
					// name through its own converter. If either converter or the family info is
					// missing, the plain GUI name is returned.
					string fontNameForGui = this.FontNameForGui;

					PropertyDescriptor descriptorFontNameForGui = TypeDescriptorUtility.GetProperty(
						this, "FontNameForGui");

					TypeConverter converterFontNameForGui = (descriptorFontNameForGui == null ? null : descriptorFontNameForGui.Converter);

					PrinterFontFamilyInfo fontFamilyInfo = null;
					if (converterFontNameForGui != null)
					{
						TypeDescriptorContext context = new TypeDescriptorContext(
							null, this, descriptorFontNameForGui);

						fontFamilyInfo = (PrinterFontFamilyInfo)converterFontNameForGui.ConvertTo(
							context, System.Globalization.CultureInfo.InvariantCulture,
							fontNameForGui, typeof(PrinterFontFamilyInfo));
					}

					PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(
						this, "FontNameForBarcodeGui");

					TypeConverter converter = (descriptor == null ? null : descriptor.Converter);
					if (converter != null && fontFamilyInfo != null)
					{
						TypeDescriptorContext context = new TypeDescriptorContext(
							null, this, descriptor);

						return (string)converter.ConvertFrom(
							context, System.Globalization.CultureInfo.InvariantCulture, fontFamilyInfo);
					}
					else
					{
						return fontNameForGui;
					}
				}
			}
			set
			{
				if (IsEnabledOCRPrinterFontNo)
				{
					PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(
						this, "OCRPrinterFontNoForBarcodeGui");

					TypeConverter converter = (descriptor == null ? null : descriptor.Converter);
					if (converter != null)
					{
						TypeDescriptorContext context = new TypeDescriptorContext(null, this, descriptor);

						this.OCRPrinterFontNoForBarcodeGui = (int)converter.ConvertFrom(
							context, System.Threading.Thread.CurrentThread.CurrentUICulture, value);
					}
				}
				else
				{
					// This mirrors the getter in reverse: the barcode-GUI name becomes family
					// info, and family info becomes a FontNameForGui name. When a step is
					// unavailable, the raw value is passed on.
					PropertyDescriptor descriptorFontNameForBarcodeGui
						= TypeDescriptorUtility.GetProperty(this, "FontNameForBarcodeGui");

					TypeConverter converterFontNameForBarcodeGui = (descriptorFontNameForBarcodeGui == null ? null : descriptorFontNameForBarcodeGui.Converter);

					PrinterFontFamilyInfo fontFamilyInfo = null;
					if (converterFontNameForBarcodeGui != null)
					{
						TypeDescriptorContext context = new TypeDescriptorContext(
							null, this, descriptorFontNameForBarcodeGui);

						fontFamilyInfo = (PrinterFontFamilyInfo)converterFontNameForBarcodeGui.ConvertTo(
							context, System.Globalization.CultureInfo.InvariantCulture,
							value, typeof(PrinterFontFamilyInfo));
					}

					PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(
						this, "FontNameForGui");

					TypeConverter converter = (descriptor == null ? null : descriptor.Converter);
					string fontNameForGui;
					if (converter == null || fontFamilyInfo == null)
					{
						fontNameForGui = value;
					}
					else
					{
						TypeDescriptorContext context = new TypeDescriptorContext(
							null, this, descriptor);

						fontNameForGui = (string)converter.ConvertFrom(
							context, System.Globalization.CultureInfo.InvariantCulture, fontFamilyInfo);
					}

					// Assigning through FontNameForGui, rather than the base, lets that property's
					// mode switch run again.
					this.FontNameForGui = fontNameForGui;
				}
			}
		}

		/// <summary>
		/// プロパティグリッドにフォント名称が有効かどうかを取得します。
		/// </summary>
		public override bool IsEnabledFontNameForGui
		{
			get
			{
				// The font name is editable in OCR printer-font-number mode or whenever OCR is on.
				bool enabled = false;
				enabled |= this.IsEnabledOCRPrinterFontNo;
				enabled |= this.OCR;

				return enabled;
			}
		}

		/// <summary>
		/// フォントの高さを取得または設定します(pt)。
		/// </summary>
		public override decimal FontHeightPt
		{
			get
			{
				decimal value;
				// In printer-font-number mode, the height comes from the printer's font table in
				// dots, converted to points. A missing printer info or font gives 0.
				if (IsEnabledOCRPrinterFontNo)
				{
					PrinterInfo printerInfo = PrinterInfo;
					PrinterFontInfo fontInfo =
						(printerInfo == null ? null : printerInfo.GetFont(this.OCRPrinterFontNo));
					
					value = (fontInfo == null ? 0 : (decimal)(float)printerInfo.BasicInfo.DotToPt(fontInfo.Height));
				}
				else
				{
					value = base.FontHeightPt;
				}

				// Both branches are rounded to one decimal, with midpoints rounded away from zero;
				// for example, 12.25 becomes 12.3.
				value = Math.Round(value, 1, MidpointRounding.AwayFromZero);
				return value;
			}
			set
			{
				base.FontHeightPt = value;
			}
		}

		/// <summary>
		/// フォントの高さの編集が可能な状態かどうかを取得します。
		/// </summary>
		public override bool IsEnabledFontHeightPt
		{
			get
			{
				// The height is editable only when OCR is on and no printer font number is in use.
				// The width rule below is the same.
				bool enabled = true;
				enabled &= !IsEnabledOCRPrinterFontNo;
				enabled &= this.OCR;

				return enabled;
			}
		}

		/// <summary>
		/// フォントの幅を取得または設定します(pt)。
		/// </summary>
		public override decimal FontWidthPt
		{
			get
			{
				decimal value;
				// Works like FontHeightPt, but reads the font's Width, converts it to points and
				// applies the same rounding.
				if (IsEnabledOCRPrinterFontNo)
				{
					PrinterInfo printerInfo = PrinterInfo;
					PrinterFontInfo fontInfo =
						(printerInfo == null ? null : printerInfo.GetFont(this.OCRPrinterFontNo));
					
					value = (fontInfo == null ? 0 : (decimal)(float)printerInfo.BasicInfo.DotToPt(fontInfo.Width));
				}
				else
				{
					value = base.FontWidthPt;
				}

				value = Math.Round(value, 1, MidpointRounding.AwayFromZero);
				return value;
			}
			set
			{
				base.FontWidthPt = value;
			}
		}

		/// <summary>
		/// フォントの幅の編集が可能な状態かどうかを取得します。
		/// </summary>
		public override bool IsEnabledFontWidthPt
		{
			get
			{
				bool enabled = true;
				enabled &= !IsEnabledOCRPrinterFontNo;
				enabled &= this.OCR;

				return enabled;
			}
		}

		/// <summary>
		/// フォントの幅(倍サイズ)を取得または設定します。
		/// </summary>
		[LocalizedCategory("DisplayNameBarcodeCategoryOCR")]
		public override float FontWidth
		{
			get
			{
				return base.FontWidth;
			}
			set
			{
				base.FontWidth = value;
			}
		}

		/// <summary>
		/// データの種類の編集が可能な状態かどうかを取得します。
		/// </summary>
		public override bool IsEnabledDataType
		{
			get
			{
				// A wizard-created barcode keeps its data type fixed.
				if (this.Wizard)
				{
					return false;
				}
				else
				{
					return base.IsEnabledDataType;
				}
			}
		}

		#endregion

		#region メソッド(プロパティを有効にするかどうかのチェック)

		/// <summary>
		/// テキストを入力する場合に有効なプロパティかどうかをチェックします。
		/// </summary>
		public override void CheckEnabledDataTypeText()
		{
			// Text data is refused only for wizard barcodes; all other checks come from the base.
			if (this.Wizard)
			{
				throw new InvalidOperationException(
					Language.ErrorMessage.InvalidDataTypeError);
			}

			base.CheckEnabledDataTypeText ();
		}

		/// <summary>
		/// バイナリデータを入力する場合に有効なプロパティかどうかをチェックします。
		/// </summary>
		public override void CheckEnabledDataTypeBinaryData()
		{
			if (this.Wizard)
			{
				throw new InvalidOperationException(
					Language.ErrorMessage.InvalidDataTypeError);
			}

			// This counts as embedding only when the font type is a Windows font and the settings
			// enable font embedding; with null Settings it is false.
			bool isFontEmbed = (this.FontType == FontTypes.WindowsFont)
				&& (Settings != null && Settings.FontEmbedding);

			// Binary data is refused for OCR with an embedded Windows font, and for any search
			// barcode.
			if (OCR && isFontEmbed)
			{
				throw new InvalidOperationException(
					Language.ErrorMessage.InvalidDataTypeError);
			}

			if (IsSearchBarcode)
			{
				throw new InvalidOperationException(
					Language.ErrorMessage.InvalidDataTypeError);
			}
		}

		/// <summary>
		/// 制御文字を入力する場合に有効なプロパティかどうかをチェックします。
		/// </summary>
		public override void CheckEnabledDataTypeExChar()
		{
			// Control-character data is never allowed for a barcode.
			throw new InvalidOperationException(
				Language.ErrorMessage.InvalidDataTypeError);
		}

		/// <summary>
		/// 入力端末から読み込む場合に有効なプロパティかどうかをチェックします。
		/// </summary>
		public override void CheckEnabledDataTypeInput()
		{
			// Runs the checks in order: device capability (skipped when there is no device info),
			// IsAvailableInput, wizard, OCR font, then search barcode. The first failure throws.
			InputDeviceInfo deviceInfo = this.InputDeviceInfo;

			if (deviceInfo != null)
			{
				if (!deviceInfo.BarcodeItemInfo.IsAvailableDataTypeInput)
				{
					throw new InvalidOperationException(
						Language.ErrorMessage.InvalidDataTypeError);
				}
			}

			if (! IsAvailableInput)
			{
				throw new InvalidOperationException(
					Language.ErrorMessage.InvalidDataTypeError);
			}

			if (this.Wizard)
			{
				throw new InvalidOperationException(
					Language.ErrorMessage.InvalidDataTypeError);
			}

			// OCR text needs a printer font unless font embedding is enabled, so a Windows font
			// without embedding is rejected.
			if (OCR && this.FontType != FontTypes.PrinterFont && !(Settings != null && Settings.FontEmbedding))
			{
				throw new InvalidOperationException(
					Language.ErrorMessage.InvalidDataTypeError);
			}

			// 検索用バーコード有りの場合に、データ種類が入力端末はダメ

			if (IsSearchBarcode)
			{
				throw new InvalidOperationException(
					Language.ErrorMessage.InvalidDataTypeError);
			}
		}

		/// <summary>
		/// 連携データから入力する場合に有効なプロパティかどうかをチェックします。
		/// </summary>
		public override void CheckEnabledDataTypeJoined()
		{
			InputDeviceInfo deviceInfo = this.InputDeviceInfo;

			if (deviceInfo != null)
			{
				if (!deviceInfo.BarcodeItemInfo.IsAvailableDataTypeJoined)
				{
					throw new InvalidOperationException(
						Language.ErrorMessage.InvalidDataTypeError);
				}
			}

			if (! IsAvailableInput)
			{
				throw new InvalidOperationException(
					Language.ErrorMessage.InvalidDataTypeError);
			}

			if (OCR && this.FontType != FontTypes.PrinterFont && !(Settings != null && Settings.FontEmbedding))
			{
				throw new InvalidOperationException(
					Language.ErrorMessage.InvalidDataTypeError);
			}

			// 読み取りバーコードが、該当データに存在しないのはダメ

			ProjectItemFinder finder = ProjectFinder;
			// A missing finder counts as permitting joined data, so only a finder that reports no
			// such joined item can block this case.
			bool hasUseDataJoinedItemForSearchBarcode
				= (finder == null ? true : finder.UseDataJoinedItemForSearchBarcode);

			// This case throws its own message, separate from the generic data type error.
			if (!hasUseDataJoinedItemForSearchBarcode && IsSearchBarcode)
			{
				throw new InvalidOperationException(
					Language.ErrorMessage.InvalidDataTypeJoinedForSearchBarcode);
			}
		}

		/// <summary>
		/// 参照フィールドにする場合に有効なプロパティかどうかをチェックします。
		/// </summary>
		public override void CheckEnabledDataTypeReference()
		{
			// Applies the same device, wizard, OCR-font and search-barcode checks as Input,
			// without the IsAvailableInput check.
			InputDeviceInfo deviceInfo = this.InputDeviceInfo;

			if (deviceInfo != null)
			{
				if (!deviceInfo.BarcodeItemInfo.IsAvailableDataTypeReference)
				{
					throw new InvalidOperationException(
						Language.ErrorMessage.InvalidDataTypeError);
				}
			}

			if (this.Wizard)
			{
				throw new InvalidOperationException(
					Language.ErrorMessage.InvalidDataTypeError);
			}

			if (OCR && this.FontType != FontTypes.PrinterFont && !(Settings != null && Settings.FontEmbedding))
			{
				throw new InvalidOperationException(
					Language.ErrorMessage.InvalidDataTypeError);
			}

			if (IsSearchBarcode)
			{
				throw new InvalidOperationException(
					Language.ErrorMessage.InvalidDataTypeError);
			}
		}

		#endregion

		#region プロパティの使用の可否を表す値を取得します。

		/// <summary>
		/// 結合データ埋め草が使用可能かどうかを取得します。
		/// </summary>
		public override bool IsEnabledJoinSpaceFilling
		{
			get
			{
				// Filling with spaces is allowed when there is no barcode info, or when an ASCII
				// space falls within the barcode's character ranges.
				PrinterBarcodeInfo info = this.BarcodeInfo;
				if (info == null)
					return true;

				byte[] joinSpaceFillingBytes = System.Text.Encoding.ASCII.GetBytes(" ");

				return info.IsInCharRange(joinSpaceFillingBytes, System.Text.Encoding.ASCII);
			}
		}

		#endregion

		#region プロパティ(バーコード)

		/// <summary>
		/// バーコード入力端末("スキャナ入力")を使用するかどうかを取得または設定します。
		/// </summary>
		[TypeConverter(typeof (BoolTypeConverter))]
		[DefaultValue(true), Category("Data"), LocalizedDisplayName("DisplayNameBarcodeAllowScannerInput")]
		public bool AllowScannerInput
		{
			get
			{
				LayoutItemBarcode reference = this.ReferenceField as LayoutItemBarcode;
				// A referenced barcode supplies the value unless table conversion is on.
				if (reference != null && !TableConversion)
				{
					return reference.AllowScannerInput;
				}
				else if (DataType == DataTypes.Input)
				{
					InputDeviceInfo deviceInfo = this.InputDeviceInfo;

					if (deviceInfo == null)
					{
						return true;
					}

					// Without device info, or when the device lacks the keyboard-only command,
					// scanner input is always reported as true. Only a capable device makes the
					// stored flag matter. Non-Input data gives false.
					if (!deviceInfo.ExtendedCommandInfo
						.IsAvailableBarcodeKeybordInputOnly)
					{
						return true;
					}

					LayoutFileItemBarcode item = (LayoutFileItemBarcode)mLayoutFileItem;
					return item.AllowScannerInput;
				}

				return false;
			}
			set
			{ 
				// Unlike InputStart, this compares with the resolved getter value. Assigning the
				// value the getter already forces, such as true on a device without the command,
				// writes nothing.
				bool oldValue = this.AllowScannerInput;
				if (oldValue != value)
				{
					LayoutUndoTransaction transaction = this.StartTransaction();
					try
					{
						this.SetFieldValue(transaction,
							this.mLayoutFileItem, "AllowScannerInput", value);

						this.SetSize();
					}
					finally
					{
						this.CommitTransaction(transaction);
					}
				}
			}
		}

		/// <summary>
		/// AllowScannerInput プロパティを編集可能かどうかを表す値を取得する。
		/// </summary>
		[Browsable(false)]
		public bool IsEnabledAllowScannerInput
		{
			// Editable only with no reference field, Input data, and a device that offers the
			// keyboard-only command.
			get
			{
				InputDeviceInfo deviceInfo = this.InputDeviceInfo;

				bool hasBarcodeKeybordInputOnlyCommand;
				if (deviceInfo == null)
				{
					hasBarcodeKeybordInputOnlyCommand = false;
				}
				else
				{
					hasBarcodeKeybordInputOnlyCommand
						= deviceInfo.ExtendedCommandInfo.IsAvailableBarcodeKeybordInputOnly;
				}

				if (this.ReferenceField == null)
				{
					bool isType = (this.DataType == DataTypes.Input);

					return (isType && hasBarcodeKeybordInputOnlyCommand);
				}

				return false;
			}
		}

		/// <summary>
		/// 文字列を取得または設定します。
		/// </summary>
		public override string Text
		{
			// The setter first trials the new text on the item, then restores the old state and
			// writes the real value through the transaction.
			get
			{
				return base.Text;
			}
			set
			{
				LayoutFileItemBarcode item = (LayoutFileItemBarcode)mLayoutFileItem;
				string oldValue = item.Text;

				if (oldValue != value)
				{
					// 入力値を保存しておく

					string oldInputValue = this.mInputValue;

					LayoutUndoTransaction transaction = this.StartTransaction();
					try
					{
						try
						{
							try
							{
								// The new text is written directly, not recorded, so the
								// edit-field check and validators see it. The finally block puts
								// the old text back.
								item.Text = value;
								this.mInputValue = GetDefaultInputText();

								// OCR is switched off only for the GetEditField call, so the OCR
								// checks are skipped during this test, and it is restored right
								// after.
								bool original = item.OCR;
								
								// OCRのチェックをスルーする
								item.OCR = false;

								EditBarcode bc
									= (EditBarcode)this.GetEditField(EditMode.ExCommand);
								item.OCR = original;

								if (bc.Result == EditField.EditResultType.Error)
								{
									// An edit error aborts the change. The old text and input
									// value are restored, and the transaction still commits in the
									// outer finally.
									throw new InvalidOperationException(bc.ErrorMessage);
								}

								// プロパティの入力チェックを行う。

								PropertyDescriptor propertyDesc
									= TypeDescriptorUtility.GetProperty(this,
									"Text");
								PropertyInputCheck.CheckInputText(value, this, false, 
									propertyDesc);

								//構文のチェックを行う
								string defaultText 
									= EditBarcode.GetDefaultValue(
									this, EditBarcode.BarcodeEditMode.Barcode);
								EditBarcode.IsValidBarcodeString(
									defaultText, this, EditMode.Design);
							}
							catch (WarningException err)
							{
								MessageBox.Show(err.Message,
									LibraryConfiguration.Default.ApplicationTitle,
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning);
							}
						}
						finally
						{
							// Restoring here means the recorded write below starts from the
							// original state, so undo can return to it.
							item.Text = oldValue;

							// 入力値を復元
							this.mInputValue = oldInputValue;
						}

						this.SetFieldValue(transaction, this.mLayoutFileItem, 
							"Text", value);

						// 入力値を更新
						string newInputValue = GetDefaultInputText();

						this.SetFieldValue(transaction,
							this, "mInputValue", newInputValue);

						// 検索用バーコード内容も更新する
						try
						{
							// Warnings from updating the search barcode are shown and the change
							// is kept. Any other failure rolls back the transaction and rethrows,
							// with the commit in finally still running.
							UpdateSearchBarcode(false);
						}
						catch (WarningException err)
						{
							MessageBox.Show(err.Message,
								LibraryConfiguration.Default.ApplicationTitle,
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
						}
						catch
						{
							RollbackTransaction(transaction);
							throw;
						}

						this.SetSize();
					}
					finally
					{
						this.CommitTransaction(transaction);
					}

					// 事前定義のチェック
					// ここは、トランザクション外

					PresetTableDefinition presetTable = this.PresetTableDefinition;
					if (presetTable != null)
					{
						// 入力長を可変にすると、警告を出す。

						bool before = (DataType == DataTypes.Input &&
							TextUseage == TextUseageTypes.Fixed &&
							!string.IsNullOrEmpty(oldValue));
						bool after = (DataType == DataTypes.Input &&
							TextUseage == TextUseageTypes.Fixed &&
							!string.IsNullOrEmpty(value));

						// The input-length warning appears only when the fixed-text state flips.
						// For example, changing from "" to "12" gives before false and after true.
						if (before != after)
						{
							ShowWarningForDifferenceOfInputLengthCheck(presetTable);
						}

						// The length warning appears on a flip, and also whenever non-empty fixed
						// text remains after the change.
						if (before != after || after == true)
						{
							ShowWarningForDifferenceOfLength(presetTable);
						}
					}
				}
			}
		}


		#endregion
	}

	#endregion
}
