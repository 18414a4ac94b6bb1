/*
 * Defines the serializable text layout item, a LayoutItemField whose editability, sizing and
 * output roles depend on the font type, printer area definition, device character-wrap support and
 * the line-feed settings. Many getters rebuild the same two capability flags. One is area
 * definition, under an effective Pz type or through LorveVel compatibility editing, sometimes also
 * needing non-Left alignment. The other is character wrap from the device's extended commands.
 * Each getter then chooses between a rule of its own and the base class rule. Integer and decimal
 * split sub-items are built lazily and offered as special fields when the device's price info
 * allows.
 */
using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace DalleTro.Elements
{
	[Serializable]
	[System.ComponentModel.TypeConverter(typeof(LayoutItemTextConverter))]
	public partial class LayoutItemText : LayoutItemField
	{
		/// <summary>
		/// Split result for the integer part. It is NonSerialized, so it is rebuilt on demand after
		/// loading, and Clone clears it so a copy never shares it.
		/// </summary>
		[NonSerialized]
		private LayoutItemSplitResult mSubItemTextIntegerPart = null;

		/// <summary>
		/// Decimal-part counterpart with the same lifetime.
		/// </summary>
		[NonSerialized]
		private LayoutItemSplitResult mSubItemTextDecimalPart = null;

		/// <summary>
		/// 整数部を取得します。
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public LayoutItemSplitResult SubItemTextIntegerPart
		{
			// Created on first use with this item as its source. LayoutFinder is reassigned on
			// every read, so a finder set after creation is picked up.
			get
			{
				if (mSubItemTextIntegerPart == null)
				{
					mSubItemTextIntegerPart = new LayoutItemSplitResult(this.LayoutFinder, this, LayoutItemSplitResult.SplitResultTypes.IntegerPart);
				}
				mSubItemTextIntegerPart.LayoutFinder = this.LayoutFinder;
				return mSubItemTextIntegerPart;
			}
		}

		/// <summary>
		/// 小数部を取得します。
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public LayoutItemSplitResult SubItemTextDecimalPart
		{
			// Same lazy creation and finder refresh as the integer part.
			get
			{
				if (mSubItemTextDecimalPart == null)
				{
					mSubItemTextDecimalPart = new LayoutItemSplitResult(this.LayoutFinder, this, LayoutItemSplitResult.SplitResultTypes.DecimalPart);
				}
				mSubItemTextDecimalPart.LayoutFinder = this.LayoutFinder;
				return mSubItemTextDecimalPart;
			}
		}

		/// <summary>
		/// 新規入力用コンストラクタ
		/// </summary>
		/// <param name="layoutFinder">レイアウト識別キー</param>
		public LayoutItemText(DalleTro.Finder.LayoutItemFinder layoutFinder)
			: base(layoutFinder)
		{
			// The finder must yield a PrinterInfo, which is dereferenced at once; the printer font
			// starts from the printer's default and initial-selection font info.
			PrinterInfo printerInfo = this.PrinterInfo;
			this.InitPrinterFont(printerInfo.DefaultFontInfo, printerInfo.InitialSelectFontInfo, printerInfo.BasicInfo);

			// プリンタのセットは必須なので、インスタンス化の時点で日本ロットかどうかの分岐を行う
			if (printerInfo.Country == PrinterCountryType.Japan)
			{
				((LayoutFileItemField)this.mLayoutFileItem).PrinterFontProportional = true;
			}
		}

		/// <summary>
		/// 読み込み用コンストラクタ
		/// </summary>
		/// <param name="fileItemText">レイアウト処理用アイテム</param>
		public LayoutItemText(LayoutFileItemText fileItemText, DalleTro.Finder.LayoutItemFinder layoutFinder)
			: base(fileItemText, layoutFinder)
		{
		}

		/// <summary>
		/// The clone drops the split sub-items, which were created with the original as their
		/// source; its own are created on first use.
		/// </summary>
		public override object Clone()
		{
			LayoutItemText ret = (LayoutItemText)base.Clone();
			ret.mSubItemTextIntegerPart = null;
			ret.mSubItemTextDecimalPart = null;
			return ret;
		}

		/// <summary>
		/// 特殊な要素を表すアイテムを取得します。
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public override System.Collections.Generic.IList<LayoutItemSpecialField> SpecialFields
		{
			// Base special fields, plus both split sub-items when the device's price info allows
			// references from text and barcodes. The getters always return a sub-item, so both are
			// added. The list is returned read-only.
			get
			{
				System.Collections.Generic.List<LayoutItemSpecialField> list =
					new System.Collections.Generic.List<LayoutItemSpecialField>(base.SpecialFields);

				if (this.InputDeviceInfo.PriceItemInfo.IsAvailableReferenceTextAndBarcode)
				{
					// 整数部
					LayoutItemSplitResult subItemTextIntegerPart = this.SubItemTextIntegerPart;
					if (subItemTextIntegerPart != null)
					{
						list.Add(subItemTextIntegerPart);
					}

					// 小数部
					LayoutItemSplitResult subItemDecimalPart = this.SubItemTextDecimalPart;
					if (subItemDecimalPart != null)
					{
						list.Add(subItemDecimalPart);
					}
				}

				return list.AsReadOnly();
			}
		}

		public override string DefaultName
		{
			get
			{
				return DisplayString.DefaultTextName;
			}
		}

		/// <summary>
		/// For printer fonts the width is editable only with automatic breaks, and without area
		/// definition and device wrap only for horizontal text. Windows and other fonts use the
		/// base rule. IsEnabledHeight mirrors this for vertical text.
		/// </summary>
		public override bool IsEnabledWidth
		{
			get
			{
				bool enabled;
				switch (this.FontType)
				{
					case FontTypes.PrinterFont:
						bool printerIsAvailableAreaDefinition;
						PrinterInfo printerInfo = this.PrinterInfo;
						if (printerInfo == null)
						{
							printerIsAvailableAreaDefinition = false;
						}
						else
						{
							// Area definition counts under an effective Pz type, or through
							// LorveVel compatibility editing that is available but not switched
							// on; a null PrinterInfo counts as none.
							printerIsAvailableAreaDefinition =
								(printerInfo.ModificationInfo.IsAvailableAreaDefinition) && (this.LineFeedType == LineFeedTypes.Pz);
							if (!printerIsAvailableAreaDefinition)
							{
								printerIsAvailableAreaDefinition = this.IsEnabledTextEditingForLorveVelCompatibility && (!this.TextEditingForLorveVelCompatibility);
							}
						}

						bool isAvailableCharacterWrap;
						InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
						if (inputDeviceInfo == null)
						{
							isAvailableCharacterWrap = false;
						}
						else
						{
							isAvailableCharacterWrap = inputDeviceInfo.ExtendedCommandInfo.IsAvailableCharacterWrap;
						}

						if (printerIsAvailableAreaDefinition || isAvailableCharacterWrap)
						{
							enabled = this.AutoLineFeed;
						}
						else
						{
							enabled = this.AutoLineFeed && !this.FontVertical;
						}
						break;
					case FontTypes.WindowsFont:
					default:
						enabled = base.IsEnabledWidth;
						break;
				}
				return enabled;
			}
		}

		/// <summary>
		/// Same capability test as IsEnabledWidth. Without either capability, the height is
		/// editable only for vertical text with automatic breaks.
		/// </summary>
		public override bool IsEnabledHeight
		{
			get
			{
				bool enabled;
				switch (this.FontType)
				{
					case FontTypes.PrinterFont:
						bool printerIsAvailableAreaDefinition;
						PrinterInfo printerInfo = this.PrinterInfo;
						if (printerInfo == null)
						{
							printerIsAvailableAreaDefinition = false;
						}
						else
						{
							printerIsAvailableAreaDefinition =
								(printerInfo.ModificationInfo.IsAvailableAreaDefinition) && (this.LineFeedType == LineFeedTypes.Pz);
							if (!printerIsAvailableAreaDefinition)
							{
								printerIsAvailableAreaDefinition = this.IsEnabledTextEditingForLorveVelCompatibility && (!this.TextEditingForLorveVelCompatibility);
							}
						}

						bool isAvailableCharacterWrap;
						InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
						if (inputDeviceInfo == null)
						{
							isAvailableCharacterWrap = false;
						}
						else
						{
							isAvailableCharacterWrap = inputDeviceInfo.ExtendedCommandInfo.IsAvailableCharacterWrap;
						}

						if (printerIsAvailableAreaDefinition || isAvailableCharacterWrap)
						{
							enabled = this.AutoLineFeed;
						}
						else
						{
							enabled = this.AutoLineFeed && this.FontVertical;
						}
						break;
					case FontTypes.WindowsFont:
					default:
						enabled = base.IsEnabledHeight;
						break;
				}
				return enabled;
			}
		}

		/// <summary>
		/// The proportional printer font setting is locked while automatic breaks are on.
		/// </summary>
		public override bool IsEnabledPrinterFontProportional
		{
			get
			{
				bool enabled;
				if (this.AutoLineFeed)
				{
					enabled = false;
				}
				else
				{
					enabled = base.IsEnabledPrinterFontProportional;
				}
				return enabled;
			}
		}

		/// <summary>
		/// 設定可能項目かどうかを取得します。
		/// </summary>
		public override bool IsInputFieldItem
		{
			// Dump-only items are never input fields. A Text item is one when it is data-set or
			// the project uses expanded parameters. Otherwise empty text qualifies only for XML
			// output when referred to, and non-empty text qualifies with line-feed editing on the
			// device, table conversion or a reference to it. ExChar items qualify only when
			// referred to.
			get
			{
				bool isInputFieldItem;
				if (this.PrintableOnlyWhenDump)
				{
					isInputFieldItem = false;
				}
				else
				{
					switch (this.DataType)
					{
						case DataTypes.Text:
							if (this.DataSet || this.ProjectFinder.ExpandedParameterUse)
							{
								isInputFieldItem = true;
							}
							else
							{
								// Empty fixed text becomes an input field only for XML output and
								// only when another item refers to it; a null device counts as no
								// XML.
								if (string.IsNullOrEmpty(this.Text))
								{
									bool isXmlOutput;
									InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
									if (inputDeviceInfo == null)
									{
										isXmlOutput = false;
									}
									else
									{
										isXmlOutput = (inputDeviceInfo.FormatInfo.OutputFormat == CommandOutputFormatTypes.Xml);
									}
									isInputFieldItem = isXmlOutput && this.IsReferredTo;
								}
								else
								{
									isInputFieldItem = this.IsLineFeedEditingOnDevice || this.TableConversion || this.IsReferredTo;
								}
							}
							break;
						case DataTypes.ExChar:
							isInputFieldItem = this.IsReferredTo;
							break;
						default:
							isInputFieldItem = base.IsInputFieldItem;
							break;
					}
				}
				return isInputFieldItem;
			}
		}

		/// <summary>
		/// 参照元となり得る項目かどうかを取得します。
		/// </summary>
		public override bool IsReferenceFieldItem
		{
			// Like IsInputFieldItem, but without the expanded-parameter, XML and referred-to
			// cases, so empty fixed text and ExChar items never serve as reference sources.
			get
			{
				bool isReferenceFieldItem;
				if (this.PrintableOnlyWhenDump)
				{
					isReferenceFieldItem = false;
				}
				else
				{
					switch (this.DataType)
					{
						case DataTypes.Text:
							if (this.DataSet)
							{
								isReferenceFieldItem = true;
							}
							else
							{
								if (string.IsNullOrEmpty(this.Text))
								{
									isReferenceFieldItem = false;
								}
								else
								{
									isReferenceFieldItem = this.IsLineFeedEditingOnDevice || this.TableConversion;
								}
							}
							break;
						case DataTypes.ExChar:
							isReferenceFieldItem = false;
							break;
						default:
							isReferenceFieldItem = base.IsReferenceFieldItem;
							break;
					}
				}
				return isReferenceFieldItem;
			}
		}

		/// <summary>
		/// 印刷したい内容を出力できるかどうかを取得します。
		/// </summary>
		public override bool IsAllowDisplay
		{
			// Empty Text items can be displayed only when the device's output format is XML;
			// non-empty text always can, and dump-only items never can.
			get
			{
				bool allow;
				if (this.PrintableOnlyWhenDump)
				{
					allow = false;
				}
				else
				{
					switch (this.DataType)
					{
						case DataTypes.Text:
							if (string.IsNullOrEmpty(this.Text))
							{
								bool isSequence;
								InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
								if (inputDeviceInfo == null)
								{
									isSequence = false;
								}
								else
								{
									isSequence = (inputDeviceInfo.FormatInfo.OutputFormat == CommandOutputFormatTypes.Xml);
								}
								allow = isSequence;
							}
							else
							{
								allow = true;
							}
							break;
						default:
							allow = base.IsAllowDisplay;
							break;
					}
				}
				return allow;
			}
		}

		/// <summary>
		/// 印刷履歴書に出力できるかどうかを取得します。
		/// </summary>
		public override bool IsAllowPrintHistory
		{
			// Non-empty text qualifies on its own; empty text qualifies only if the base allows
			// it.
			get
			{
				bool allow;
				if (this.PrintableOnlyWhenDump)
				{
					allow = false;
				}
				else
				{
					switch (this.DataType)
					{
						case DataTypes.Text:
							allow = (!string.IsNullOrEmpty(this.Text)) || base.IsAllowPrintHistory;
							break;
						default:
							allow = base.IsAllowPrintHistory;
							break;
					}
				}
				return allow;
			}
		}

		/// <summary>
		/// 判断テーブルの条件に使用できるかどうかを取得します。
		/// </summary>
		public override bool IsAllowConditionTable
		{
			// Joined items that include a sequence or real-time item cannot serve as table
			// conditions.
			get
			{
				bool isAllow;
				if (this.PrintableOnlyWhenDump)
				{
					isAllow = false;
				}
				else
				{
					switch (this.DataType)
					{
						case DataTypes.Text:
							isAllow = (!string.IsNullOrEmpty(this.Text)) || base.IsAllowConditionTable;
							break;
						case DataTypes.Joined:
							if (this.IsIncludeSequenceItem || this.IsIncludeRealTimeItem)
							{
								isAllow = false;
							}
							else
							{
								isAllow = base.IsAllowConditionTable;
							}
							break;
						default:
							isAllow = base.IsAllowConditionTable;
							break;
					}
				}
				return isAllow;
			}
		}

		/// <summary>
		/// Fixed-use Input items whose fixed text is shorter than the field length add two fields.
		/// Example: 2 bytes of text in a 5-byte field gives the base count plus 2; empty text, or
		/// text of 5 or more bytes, adds nothing.
		/// </summary>
		public override int FieldCount
		{
			get
			{
				int fieldCount = base.FieldCount;
				if (this.DataType == DataTypes.Input && this.TextUseage == TextUseageTypes.Fixed)
				{
					int fixedTextLength = this.Encoding.GetByteCount(this.Text);
					if (0 < fixedTextLength && fixedTextLength < this.Length) fieldCount += 2;
				}
				return fieldCount;
			}
		}

		/// <summary>
		/// Input field items are Standard, or Table when table-converted, while Joined is always
		/// Standard. Otherwise, with no reference, the type is Standard when variable labels are on
		/// and the type is not Text, or when a split sub-item is referred to. A reference to an
		/// input field gives Reference; everything else gives None.
		/// </summary>
		public override FieldTypes FieldType
		{
			get
			{
				FieldTypes fieldType;
				if (this.IsInputFieldItem)
				{
					switch (this.DataType)
					{
						case DataTypes.Joined:
							fieldType = FieldTypes.Standard;
							break;
						default:
							if (this.TableConversion)
							{
								fieldType = FieldTypes.Table;
							}
							else
							{
								fieldType = FieldTypes.Standard;
							}
							break;
					}
				}
				else
				{
					// The split sub-items are read through their backing fields, so this check
					// creates none. The integer part counts only when price info allows text and
					// barcode references, while the decimal part counts without that condition.
					LayoutItemField referenceField = this.ReferenceField;
					if (referenceField == null)
					{
						if (this.LayoutFinder.Settings.IsEnabledVariableLabel && (this.DataType != DataTypes.Text))
						{
							fieldType = FieldTypes.Standard;
						}
						else if ((this.InputDeviceInfo.PriceItemInfo.IsAvailableReferenceTextAndBarcode
						&& this.mSubItemTextIntegerPart != null && this.mSubItemTextIntegerPart.IsReferredTo)
						|| (this.mSubItemTextDecimalPart != null && this.mSubItemTextDecimalPart.IsReferredTo))
						{
							fieldType = FieldTypes.Standard;
						}
						else
						{
							fieldType = FieldTypes.None;
						}
					}
					else if (referenceField.IsInputFieldItem)
					{
						fieldType = FieldTypes.Reference;
					}
					else if (this.LayoutFinder.Settings.IsEnabledVariableLabel && (this.DataType != DataTypes.Text))
					{
						fieldType = FieldTypes.Standard;
					}
					else
					{
						fieldType = FieldTypes.None;
					}
				}
				return fieldType;
			}
		}

		public override string DataSetText
		{
			get
			{
				return base.DataSetText;
			}
			// Before the base stores the value, AutoLineFeed is cleared for printer fonts that
			// have neither area definition nor device wrap; here the compatibility route also
			// needs non-Left alignment. Both writes share one transaction, committed in finally.
			set
			{
				LayoutUndoTransaction transaction = this.StartTransaction();
				try
				{
					bool printerIsAvailableAreaDefinition;
					PrinterInfo printerInfo = this.PrinterInfo;
					if (printerInfo == null)
					{
						printerIsAvailableAreaDefinition = false;
					}
					else
					{
						printerIsAvailableAreaDefinition =
							(printerInfo.ModificationInfo.IsAvailableAreaDefinition) && (this.LineFeedType == LineFeedTypes.Pz);
						if (!printerIsAvailableAreaDefinition)
						{
							printerIsAvailableAreaDefinition = this.IsEnabledTextEditingForLorveVelCompatibility && (!this.TextEditingForLorveVelCompatibility)
							&& (this.HorizontalAlignment != HorizontalAlignmentTypes.Left);
						}
					}

					bool isAvailableCharacterWrap;
					InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
					if (inputDeviceInfo == null)
					{
						isAvailableCharacterWrap = false;
					}
					else
					{
						isAvailableCharacterWrap = inputDeviceInfo.ExtendedCommandInfo.IsAvailableCharacterWrap;
					}

					if (!printerIsAvailableAreaDefinition && !isAvailableCharacterWrap
					&& this.FontType == FontTypes.PrinterFont)
					{
						// プリント無指定で、自動改行あっても固定長設定でもない場合には、自動改行をカット
						this.SetFieldValue(transaction, this.mLayoutFileItem, "AutoLineFeed", false);
					}

					base.DataSetText = value;
				}
				finally
				{
					this.CommitTransaction(transaction);
				}
			}
		}

		/// <summary>
		/// Variable-length items and items without a device use the base maximum; otherwise the
		/// device's maximum text field length applies.
		/// </summary>
		public override int LengthMax
		{
			get
			{
				int maxLength;
				if (this.VariableLength)
				{
					maxLength = base.LengthMax;
				}
				else
				{
					InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
					if (inputDeviceInfo == null)
					{
						maxLength = base.LengthMax;
					}
					else
					{
						maxLength = inputDeviceInfo.TextItemInfo.FieldLengthMax;
					}
				}
				return maxLength;
			}
		}

		/// <summary>
		/// Disabled alignment reads Left. Stored Even becomes Left for vertical printer fonts with
		/// area definition, under CharacterWrap or LorveVel compatibility editing, and for scalable
		/// or outline printer fonts. Center becomes Left under CharacterWrap or compatibility
		/// editing. Right becomes Left under CharacterWrap only when a break setting exists.
		/// </summary>
		public override HorizontalAlignmentTypes HorizontalAlignment
		{
			get
			{
				HorizontalAlignmentTypes result;
				if (this.IsEnabledHorizontalAlignment)
				{
					result = ((LayoutFileItemField)this.mLayoutFileItem).HorizontalAlignment;
					if (result == HorizontalAlignmentTypes.Even)
					{
						bool printerIsAvailableAreaDefinition;
						PrinterInfo printerInfo = this.PrinterInfo;
						if (printerInfo == null)
						{
							printerIsAvailableAreaDefinition = false;
						}
						else
						{
							printerIsAvailableAreaDefinition =
								(printerInfo.ModificationInfo.IsAvailableAreaDefinition) && (this.LineFeedType == LineFeedTypes.Pz);
							if (!printerIsAvailableAreaDefinition)
							{
								printerIsAvailableAreaDefinition = this.IsEnabledTextEditingForLorveVelCompatibility && (!this.TextEditingForLorveVelCompatibility);
							}
						}

						if (printerIsAvailableAreaDefinition && this.FontType == FontTypes.PrinterFont && this.FontVertical)
						{
							result = HorizontalAlignmentTypes.Left;
						}
						else if (this.LineFeedType == LineFeedTypes.CharacterWrap
						|| ((this.IsOutlineFont || this.IsEnabledTextEditingForLorveVelCompatibility) && this.TextEditingForLorveVelCompatibility))
						{
							result = HorizontalAlignmentTypes.Left;
						}
						else if (this.FontType == FontTypes.PrinterFont
						&& (this.IsScalableFont || this.IsOutlineFont))
						{
							result = HorizontalAlignmentTypes.Left;
						}
					}
					else if (result == HorizontalAlignmentTypes.Center)
					{
						if (this.LineFeedType == LineFeedTypes.CharacterWrap
						|| ((this.IsOutlineFont || this.IsEnabledTextEditingForLorveVelCompatibility) && this.TextEditingForLorveVelCompatibility))
						{
							result = HorizontalAlignmentTypes.Left;
						}
					}
					else if (result == HorizontalAlignmentTypes.Right)
					{
						if (this.LineFeedType == LineFeedTypes.CharacterWrap
						&& (this.CharsPerLine > 0 || this.AutoLineFeed || !string.Equals(string.Empty, this.LineFeedString)))
						{
							result = HorizontalAlignmentTypes.Left;
						}
					}
				}
				else
				{
					result = HorizontalAlignmentTypes.Left;
				}
				return result;
			}
			// The setter passes the requested value to the base, so the getter can report a
			// different alignment from the one set.
			set
			{
				base.HorizontalAlignment = value;
			}
		}

		/// <summary>
		/// For printer fonts with area definition, alignment is editable when automatic breaks are
		/// on. Without them, a Reference item is editable unless it refers to a Joined field that
		/// is not table-converted, and a null reference is editable. Other data types and other
		/// fonts use the base rule.
		/// </summary>
		public override bool IsEnabledHorizontalAlignment
		{
			get
			{
				bool result;
				switch (this.FontType)
				{
					case FontTypes.PrinterFont:

						// 任意位置印字＆プリント無指定の場合、
						// 固定長、横文字以外で、自動改行なしは編集不可
						bool printerIsAvailableAreaDefinition;
						PrinterInfo printerInfo = this.PrinterInfo;
						if (printerInfo == null)
						{
							printerIsAvailableAreaDefinition = false;
						}
						else
						{
							printerIsAvailableAreaDefinition =
								(printerInfo.ModificationInfo.IsAvailableAreaDefinition) && (this.LineFeedType == LineFeedTypes.Pz);
							if (!printerIsAvailableAreaDefinition)
							{
								printerIsAvailableAreaDefinition = this.IsEnabledTextEditingForLorveVelCompatibility && (!this.TextEditingForLorveVelCompatibility);
							}
						}

						if (printerIsAvailableAreaDefinition)
						{
							if (this.AutoLineFeed)
							{
								result = true;
							}
							else
							{
								switch (this.DataType)
								{
									case DataTypes.Reference:
										LayoutItemField referenceField = this.ReferenceField;
										if (referenceField == null)
										{
											result = true;
										}
										else
										{
											switch (referenceField.DataType)
											{
												case DataTypes.Joined:
													result = referenceField.TableConversion;
													break;
												default:
													result = true;
													break;
											}
										}
										break;
									default:
										result = base.IsEnabledHorizontalAlignment;
										break;
								}
							}
						}
						else
						{
							result = base.IsEnabledHorizontalAlignment;
						}
						break;
					case FontTypes.WindowsFont:
					default:
						result = base.IsEnabledHorizontalAlignment;
						break;
				}
				return result;
			}
		}

		/// <summary>
		/// Automatic adjustment is offered only on variable labels.
		/// </summary>
		public override bool IsEnabledAutoAdjust
		{
			get
			{
				bool enabled = false;

				if (this.IsVariableLabel)
				{
					enabled = true;
				}

				return enabled;
			}
		}

		/// <summary>
		/// Character pitch is locked while automatic width reduction is on.
		/// </summary>
		public override bool IsEnabledCharPitch
		{
			get
			{
				bool enabled;
				if (this.AutoWidthReduction)
				{
					enabled = false;
				}
				else
				{
					enabled = base.IsEnabledCharPitch;
				}
				return enabled;
			}
		}

		/// <summary>
		/// A printer-font item that references a text item, with area definition or device wrap,
		/// reads NotFill when the referenced item fills right with spaces and this item is not
		/// right-aligned. All other cases return the base fill, and the setter passes the value
		/// through unchanged.
		/// </summary>
		public override FillingTypes Filling
		{
			get
			{
				FillingTypes result;
				switch (this.FontType)
				{
					case FontTypes.PrinterFont:

						// 任意の位置に印字
						bool printerIsAvailableAreaDefinition;
						PrinterInfo printerInfo = this.PrinterInfo;
						if (printerInfo == null)
						{
							printerIsAvailableAreaDefinition = false;
						}
						else
						{
							printerIsAvailableAreaDefinition =
								(printerInfo.ModificationInfo.IsAvailableAreaDefinition) && (this.LineFeedType == LineFeedTypes.Pz);
							if (!printerIsAvailableAreaDefinition)
							{
								printerIsAvailableAreaDefinition = this.IsEnabledTextEditingForLorveVelCompatibility && (!this.TextEditingForLorveVelCompatibility);
							}
						}

						// 文字折返し
						bool isAvailableCharacterWrap;
						InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
						if (inputDeviceInfo == null)
						{
							isAvailableCharacterWrap = false;
						}
						else
						{
							isAvailableCharacterWrap = inputDeviceInfo.ExtendedCommandInfo.IsAvailableCharacterWrap;
						}

						LayoutItemText referenceText = this.ReferenceField as LayoutItemText;
						if ((referenceText != null) // 参照の場合のみ
						&& (printerIsAvailableAreaDefinition || isAvailableCharacterWrap))
						{
							if (referenceText.Filling == FillingTypes.AlignRightWithSpace
							&& this.HorizontalAlignment != HorizontalAlignmentTypes.Right)
							{
								result = FillingTypes.NotFill;
							}
							else
							{
								result = base.Filling;
							}
						}
						else
						{
							result = base.Filling; //プリンタフォント
						}
						break;
					case FontTypes.WindowsFont:
					default:
						result = base.Filling; //Windowsフォント
						break;
				}
				return result;
			}
			set
			{
				base.Filling = value;
			}
		}

		/// <summary>
		/// Joined items may choose filling when the device allows NotFill for joins; otherwise the
		/// base decides. Any non-printer font loses the choice when font embedding is on.
		/// </summary>
		public override bool IsEnabledFilling
		{
			get
			{
				bool availableNotFill;
				if ((this.DataType == DataTypes.Joined)
				&& IsAvailableJoinNotFill)
				{
					availableNotFill = true;
				}
				else
				{
					availableNotFill = base.IsEnabledFilling;
				}

				if (availableNotFill)
				{
					// フォント組み込み印刷時は、補正なしに変更が不要
					bool isPrinterFont = (this.FontType == FontTypes.PrinterFont);
					bool embedding = (this.Settings != null) && this.Settings.FontEmbedding;
					if ((!isPrinterFont) && embedding)
					{
						availableNotFill = false;
					}
				}

				return availableNotFill;
			}
		}

		/// <summary>
		/// Left fill with spaces is off with automatic breaks or a positive chars-per-line, and for
		/// non-printer fonts with embedding.
		/// </summary>
		public override bool IsEnabledFillingAlignLeftWithSpace
		{
			get
			{
				bool availableAlignLeftWithSpace;
				if (this.AutoLineFeed || this.CharsPerLine > 0)
				{
					availableAlignLeftWithSpace = false;
				}
				else
				{
					availableAlignLeftWithSpace = base.IsEnabledFillingAlignLeftWithSpace;
				}

				if (availableAlignLeftWithSpace)
				{
					// フォント組み込み印刷時は、補正なしに変更が不要
					bool isPrinterFont = (this.FontType == FontTypes.PrinterFont);
					bool embedding = (this.Settings != null) && this.Settings.FontEmbedding;
					if ((!isPrinterFont) && embedding)
					{
						availableAlignLeftWithSpace = false;
					}
				}

				return availableAlignLeftWithSpace;
			}
		}

		/// <summary>
		/// Right fill with spaces has the same limits, and is also off when CharacterWrap or
		/// compatibility editing meets a break string.
		/// </summary>
		public override bool IsEnabledFillingAlignRightWithSpace
		{
			get
			{
				bool availableAlignRightWithSpace;
				if (this.AutoLineFeed || this.CharsPerLine > 0)
				{
					availableAlignRightWithSpace = false;
				}
				else
				{
					// アウトフォントで補正有り、文字折返しで改行コード有り
					if ((this.LineFeedType == LineFeedTypes.CharacterWrap || ((this.IsOutlineFont || this.IsEnabledTextEditingForLorveVelCompatibility) && this.TextEditingForLorveVelCompatibility))
					&& this.LineFeedString != string.Empty)
					{
						availableAlignRightWithSpace = false;
					}
					else
					{
						availableAlignRightWithSpace = base.IsEnabledFillingAlignRightWithSpace;
					}
				}

				if (availableAlignRightWithSpace)
				{
					// フォント組み込み印刷時は、補正なしに変更が不要
					bool isPrinterFont = (this.FontType == FontTypes.PrinterFont);
					bool embedding = (this.Settings != null) && this.Settings.FontEmbedding;
					if ((!isPrinterFont) && embedding)
					{
						availableAlignRightWithSpace = false;
					}
				}

				return availableAlignRightWithSpace;
			}
		}

		/// <summary>
		/// Zero fill starts from the base rule and is refused under CharacterWrap with any break
		/// setting, and for non-printer fonts with embedding.
		/// </summary>
		public override bool IsEnabledFillingAlignRightWithZero
		{
			get
			{
				bool availableAlignRightWithZero = base.IsEnabledFillingAlignRightWithZero;

				//自動改行＋ゼロ補・文字折返し
				if (this.LineFeedType == LineFeedTypes.CharacterWrap )
				{
					if (this.AutoLineFeed || this.CharsPerLine > 0
					|| this.LineFeedString != string.Empty)
					{
						availableAlignRightWithZero = false;
					}
				}

				if (availableAlignRightWithZero)
				{
					// フォント組み込み印刷時は、補正なしに変更が不要
					bool isPrinterFont = (this.FontType == FontTypes.PrinterFont);
					bool embedding = (this.Settings != null) && this.Settings.FontEmbedding;
					if ((!isPrinterFont) && embedding)
					{
						availableAlignRightWithZero = false;
					}
				}

				return availableAlignRightWithZero;
			}
		}

		/// <summary>
		/// データタイプが入力に設定可能かどうかをチェックします。
		/// 可能でない場合は、例外を発生させます。
		/// </summary>
		public override void CheckEnabledDataTypeInput()
		{
			// Checks run in order, and the first failure throws InvalidOperationException: device
			// support for Input, then the dump-only flag, then the base checks.
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			if (inputDeviceInfo != null)
			{
				if (!this.InputDeviceInfo.TextItemInfo.IsAvailableDataTypeInput)
					throw new System.InvalidOperationException(ErrorMessage.InvalidDataTypeError);
			}

			if (this.PrintableOnlyWhenDump)
				throw new System.InvalidOperationException(ErrorMessage.InvalidDataTypeError);

			base.CheckEnabledDataTypeInput();
		}

		/// <summary>
		/// データタイプが外部文字に設定可能かどうかをチェックします。
		/// 可能でない場合は、例外を発生させます。
		/// </summary>
		public override void CheckEnabledDataTypeExChar()
		{
			// A device without external characters refuses ExChar before the base check; a null
			// DeviceInfo skips that test.
			DeviceInfo deviceInfo = this.DeviceInfo;
			if (deviceInfo != null)
			{
				if (!deviceInfo.IsAvailableExChar)
					throw new System.InvalidOperationException(ErrorMessage.InvalidDataTypeError);
			}

			base.CheckEnabledDataTypeExChar();
		}

		/// <summary>
		/// データタイプが結合に設定可能かどうかをチェックします。
		/// 可能でない場合は、例外を発生させます。
		/// </summary>
		public override void CheckEnabledDataTypeJoined()
		{
			// Device support is checked first, then the base rule, then the embedding rule for
			// non-printer fonts.
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			if (inputDeviceInfo != null)
			{
				if (!this.InputDeviceInfo.TextItemInfo.IsAvailableDataTypeJoined)
					throw new System.InvalidOperationException(ErrorMessage.InvalidDataTypeError);
			}

			base.CheckEnabledDataTypeJoined();

			// フォント組み込む印刷はデータ結合が含まれていると、読まない文字もデータセットに送信される
			bool isPrinterFont = (this.FontType == FontTypes.PrinterFont);
			bool embedding = (this.Settings != null) && this.Settings.FontEmbedding;
			if ((!isPrinterFont) && embedding)
				throw new System.InvalidOperationException(ErrorMessage.InvalidDataTypeError);
		}

		/// <summary>
		/// データタイプが参照に設定可能かどうかをチェックします。
		/// 可能でない場合は、例外を発生させます。
		/// </summary>
		public override void CheckEnabledDataTypeReference()
		{
			// Same order as the Joined check, using the device's Reference support.
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			if (inputDeviceInfo != null)
			{
				if (!this.InputDeviceInfo.TextItemInfo.IsAvailableDataTypeReference)
					throw new System.InvalidOperationException(ErrorMessage.InvalidDataTypeError);
			}

			base.CheckEnabledDataTypeReference();

			// フォント組み込む印刷はデータ参照が含まれていると、読まない文字もデータセットに送信される
			bool isPrinterFont = (this.FontType == FontTypes.PrinterFont);
			bool embedding = (this.Settings != null) && this.Settings.FontEmbedding;
			if ((!isPrinterFont) && embedding)
				throw new System.InvalidOperationException(ErrorMessage.InvalidDataTypeError);
		}

		/// <summary>
		/// 印刷対象ではない入力項目のデフォルト値に指定可能かどうかを取得します。
		/// </summary>
		public override bool IsValidDumpInputDefaultValue
		{
			// Zero-filled items that are not table-converted qualify as dump input defaults;
			// others defer to the base. IsAllowedReferenceField applies this to every source of a
			// dump-only item.
			get
			{
				// 1.18で実装。
				// ゼロ補で固定長の入力項目であれば、印刷対象外で設定可能であるため。
				if (this.Filling == FillingTypes.AlignRightWithZero && !this.TableConversion)
				{
					return true;
				}
				else
				{
					return base.IsValidDumpInputDefaultValue;
				}
			}
		}

		public override bool IsAvailableJoinNotFill
		{
			// NotFill for joins needs a device whose command field info allows at least one field
			// and the Joined type.
			get
			{
				bool isAvailable;
				InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
				if (inputDeviceInfo == null)
				{
					isAvailable = false;
				}
				else
				{
					InputDeviceCommandFieldItemInfo commandInfo = inputDeviceInfo.CommandFieldItemInfo;
					isAvailable =
						commandInfo.FieldCountMax > 0
						&& commandInfo.IsAvailableDataTypeJoined;
				}
				return isAvailable;
			}
		}

		/// <summary>
		/// A printer font is area-defined when automatic breaks are on and either area definition
		/// or device wrap is available; otherwise, and for other fonts, the base decides. SetSize
		/// and DrawItem read this.
		/// </summary>
		public override bool IsAreaDefined
		{
			get
			{
				bool isAvailable;
				switch (this.FontType)
				{
					case FontTypes.PrinterFont:

						// 任意の位置に印字
						bool printerIsAvailableAreaDefinition;
						PrinterInfo printerInfo = this.PrinterInfo;
						if (printerInfo == null)
						{
							printerIsAvailableAreaDefinition = false;
						}
						else
						{
							printerIsAvailableAreaDefinition =
								(printerInfo.ModificationInfo.IsAvailableAreaDefinition) && (this.LineFeedType == LineFeedTypes.Pz);
							if (!printerIsAvailableAreaDefinition)
							{
								printerIsAvailableAreaDefinition = this.IsEnabledTextEditingForLorveVelCompatibility && (!this.TextEditingForLorveVelCompatibility)
								&& (this.HorizontalAlignment != HorizontalAlignmentTypes.Left);
							}
						}

						// 文字折返し
						bool isAvailableCharacterWrap;
						InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
						if (inputDeviceInfo == null)
						{
							isAvailableCharacterWrap = false;
						}
						else
						{
							isAvailableCharacterWrap = inputDeviceInfo.ExtendedCommandInfo.IsAvailableCharacterWrap;
						}

						if ((printerIsAvailableAreaDefinition || isAvailableCharacterWrap) && this.AutoLineFeed)
						{
							isAvailable = true;
						}
						else
						{
							isAvailable = base.IsAreaDefined;
						}
						break;
					case FontTypes.WindowsFont:
					default:
						isAvailable = base.IsAreaDefined;
						break;
				}
				return isAvailable;
			}
		}

		/// <summary>
		/// Unlike IsAreaDefined, this ignores automatic breaks and device wrap. A printer font is
		/// area-defined for the command when the printer defines areas and the type is Pz. With
		/// another type it needs LorveVel compatibility editing that is available but off, plus
		/// non-Left alignment. Without printer area definition it is false.
		/// </summary>
		public override bool IsAreaDefinedForCommand
		{
			get
			{
				bool availableAreaDefinedForCommand;
				switch (this.FontType)
				{
					case FontTypes.PrinterFont:

						// 「プリンタ本体で任意位置指定不可」
						bool printerIsAvailableAreaDefinition;
						PrinterInfo printerInfo = this.PrinterInfo;
						if (printerInfo == null)
						{
							printerIsAvailableAreaDefinition = false;
						}
						else
						{
							printerIsAvailableAreaDefinition = printerInfo.ModificationInfo.IsAvailableAreaDefinition;
						}

						if (printerIsAvailableAreaDefinition && (this.LineFeedType != LineFeedTypes.Pz))
						{
							printerIsAvailableAreaDefinition = this.IsEnabledTextEditingForLorveVelCompatibility && (!this.TextEditingForLorveVelCompatibility)
							&& (this.HorizontalAlignment != HorizontalAlignmentTypes.Left);
						}

						availableAreaDefinedForCommand = printerIsAvailableAreaDefinition;
						break;
					case FontTypes.WindowsFont:
					default:

						availableAreaDefinedForCommand = base.IsAreaDefinedForCommand;
						break;
				}
				return availableAreaDefinedForCommand;
			}
		}

		/// <summary>
		/// Printer fonts are free-size when area-defined with automatic breaks, or when automatic
		/// width reduction is on; otherwise the base decides. SetSize uses this to choose between
		/// measuring the text and width reduction.
		/// </summary>
		public override bool FreeSize
		{
			get
			{
				bool available;
				switch (this.FontType)
				{
					case FontTypes.PrinterFont:

						// 任意の位置に印字
						bool printerIsAvailableAreaDefinition;
						PrinterInfo printerInfo = this.PrinterInfo;
						if (printerInfo == null)
						{
							printerIsAvailableAreaDefinition = false;
						}
						else
						{
							printerIsAvailableAreaDefinition =
								(printerInfo.ModificationInfo.IsAvailableAreaDefinition) && (this.LineFeedType == LineFeedTypes.Pz);
							if (!printerIsAvailableAreaDefinition)
							{
								printerIsAvailableAreaDefinition = this.IsEnabledTextEditingForLorveVelCompatibility && (!this.TextEditingForLorveVelCompatibility)
								&& (this.HorizontalAlignment != HorizontalAlignmentTypes.Left);
							}
						}

						// 文字折返し
						bool isAvailableCharacterWrap;
						InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
						if (inputDeviceInfo == null)
						{
							isAvailableCharacterWrap = false;
						}
						else
						{
							isAvailableCharacterWrap = inputDeviceInfo.ExtendedCommandInfo.IsAvailableCharacterWrap;
						}

						if ((printerIsAvailableAreaDefinition || isAvailableCharacterWrap) && this.AutoLineFeed)
						{
							available = true;
						}
						else
						{
							if (this.AutoWidthReduction)
							{
								available = true;
							}
							else
							{
								available = base.FreeSize;
							}
						}
						break;
					case FontTypes.WindowsFont:
					default:
						available = base.FreeSize;
						break;
				}

				return available;
			}
		}
	}
}
