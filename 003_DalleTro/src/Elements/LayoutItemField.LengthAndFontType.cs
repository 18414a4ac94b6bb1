/*
 * Exposes a layout field's length and font settings as property-grid properties, backed by the
 * `LayoutFileItemField` held in `mLayoutFileItem`. Getters derive a value from that stored item,
 * from a referenced field, or from table-conversion state. Setters first compare the new value
 * with the stored one. When they differ, a setter opens an undo transaction, writes through
 * `SetFieldValue`, refreshes dependent state such as `UpdateSearchBarcode` and `SetSize`, and
 * commits in a `finally` block. The `IsEnabled*` properties decide which settings can be edited,
 * and `LengthMin`/`LengthMax` give the valid range for `Length`.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;

using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;

namespace DalleTro.Elements
{
	/// <summary>
	/// フィールド管理クラス
	/// </summary>
	public abstract partial class LayoutItemField : LayoutItem
	{
		#region プロパティ
		/// <summary>
		/// 可変長印字
		/// </summary>
		[LocalizedCategory("DisplayNameFieldCategoryLength")]
		[LocalizedDisplayName("DisplayNameFieldVariableLength")]
		[DefaultValue(true)]
		[TypeConverter(typeof(BoolTypeConverter))]
		public virtual bool VariableLength
		{
			// Table conversion always reads as fixed length, and a referenced field's setting wins
			// over the local one. Otherwise the stored flag is used, but only while
			// `IsEnabledVariableLength` still allows it, so a stored true can read back as false.
			get
			{
				bool value;

				if (TableConversion)
				{
					value = false;
				}
				else
				{
					LayoutItemField referenceField;

					referenceField = ReferenceField;
					if (referenceField == null)
					{
						LayoutFileItemField fileItem;

						fileItem = (LayoutFileItemField)mLayoutFileItem;
						value = fileItem.VariableLength;
						if (value && !(IsEnabledVariableLength))
						{
							value = false;
						}
					}
					else
					{
						value = referenceField.VariableLength;
					}
				}

				return value;
			}
			// Compares with the stored flag rather than the getter. Assigning a value that differs
			// from what is stored is therefore written even when the getter already reports that
			// value.
			set
			{
				LayoutFileItemField fileItem;

				fileItem = (LayoutFileItemField)mLayoutFileItem;

				if (fileItem.VariableLength != value)
				{
					LayoutUndoTransaction tran;
					tran = StartTransaction();
					try
					{
						SetFieldValue(tran, mLayoutFileItem, "VariableLength", value);
						// Only a `WarningException` from the barcode refresh is shown and
						// tolerated, and the new flag stays written. Any other exception rolls
						// back the transaction and is rethrown; `CommitTransaction` in the
						// `finally` still runs afterwards.
						try
						{
							UpdateSearchBarcode(false);
						}
						catch (WarningException e)
						{
							MessageBox.Show(e.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						catch
						{
							RollbackTransaction(tran);
							throw;
						}
						// Runs after the flag is written, so the recalculated size sees the new
						// length mode.
						SetSize();
					}
					finally
					{
						CommitTransaction(tran);
					}
				}
			}
		}

		/// <summary>
		/// 可変長印字が設定可能か
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledVariableLength
		{
			// Only `Text` and `BinaryData` fields can ever be variable length, and table
			// conversion disables it for every type. The branches are checked in order: preset
			// layout with data-set printing, then a defined area, then text/price items, then
			// everything else.
			get
			{
				bool value;

				if (TableConversion)
				{
					value = false;
				}
				else
				{
					switch (DataType)
					{
						case DataTypes.Text:
						case DataTypes.BinaryData:
							if (LayoutFinder != null && LayoutFinder.IsPresetLayout && DataSet)
							{
								value = false;
							}
							else if (IsAreaDefined)
							{
								// With a defined area, variable length follows `FreeSize`. A text
								// item that also has `AutoWidthReduction` on is excluded.
								value = FreeSize;
								if (value && this is LayoutItemText)
								{
									value &= !(((LayoutItemText)this).AutoWidthReduction);
								}
							}
							else if (this is LayoutItemText || this is LayoutItemPrice)
							{
								if (DataType == DataTypes.Text)
								{
									bool tempValue;

									// `tempValue` collects the cases where the device's own area
									// or wrap handling applies. These are: the printer supports
									// area definition and, for text items, the line feed type is
									// `Pz`; or the compatibility-editing condition holds. An
									// outline font clears it in either case.
									tempValue = PrinterInfo != null && PrinterInfo.ModificationInfo.IsAvailableAreaDefinition;
									if (this is LayoutItemText)
									{
										tempValue &= ((LayoutItemText)this).LineFeedType == LineFeedTypes.Pz;
										if (!tempValue)
										{
											tempValue = IsEnabledTextEditingForLorveVelCompatibility && !TextEditingForLorveVelCompatibility && !(((LayoutItemText)this).HorizontalAlignment == HorizontalAlignmentTypes.Left);
										}
									}
									tempValue &= !(IsOutlineFont);
									// When `tempValue` ends true, variable length is allowed. When
									// it is false, variable length is allowed unless character
									// wrap is available and the filling is a right-align mode that
									// is currently enabled. For example, `AlignRightWithZero` with
									// `IsEnabledFillingAlignRightWithZero` true gives false.
									if (!tempValue)
									{
										bool availableCharacterWrap;
										availableCharacterWrap = InputDeviceInfo != null && InputDeviceInfo.ExtendedCommandInfo.IsAvailableCharacterWrap;
										if (availableCharacterWrap)
										{
											value = false;
											switch (((LayoutFileItemField)this.mLayoutFileItem).Filling)
											{
												case FillingTypes.AlignRightWithSpace:
													value = !(IsEnabledFillingAlignRightWithSpace);
													break;
												case FillingTypes.AlignRightWithZero:
													value = !(IsEnabledFillingAlignRightWithZero);
													break;
												default:
													value = true;
													break;
											}
										}
										else
										{
											value = true;
										}
									}
									else
									{
										value = true;
									}
								}
								else
								{
									value = true;
								}
							}
							else
							{
								value = true;
							}
							break;
						default:
							value = false;
							break;
					}
				}

				return value;
			}
		}

		/// <summary>
		/// フィールド長
		/// </summary>
		[LocalizedDisplayName("DisplayNameFieldLength")]
		[LocalizedCategory("DisplayNameFieldCategoryLength")]
		[LocalizedDescription("DisplayDescriptionLength"), DefaultValue(0), PropertyOrder(39)]
		[ExternalParameterCondition(EditMode.Design)]
		public virtual int Length
		{
			// Table-converted fields always report the stored length. Otherwise the length depends
			// on the data type. Variable-length text is measured in bytes of `Text` under this
			// field's `Encoding`; for example, "ABC" in a single-byte encoding gives 3.
			// Variable-length binary data uses its array length. `ExChar` is always 2, `Joined`
			// sums the copied join lengths, and `Reference` follows the referenced field when one
			// exists.
			get
			{
				int value;
				LayoutFileItemField fileItem;

				fileItem = (LayoutFileItemField)mLayoutFileItem;

				if (TableConversion)
				{
					value = fileItem.Length;
				}
				else
				{
					switch (DataType)
					{
						case DataTypes.Text:
							if (VariableLength)
							{
								value = Encoding.GetByteCount(Text);
							}
							else
							{
								value = fileItem.Length;
							}
							break;
						case DataTypes.BinaryData:
							if (VariableLength)
							{
								value = BinaryData.Length;
							}
							else
							{
								value = fileItem.Length;
							}
							break;
						case DataTypes.ExChar:
							value = 2;
							break;
						case DataTypes.Joined:
							value = JoinFieldCopyLengthTotal;
							break;
						case DataTypes.Reference:
							LayoutItemField referenceField;

							referenceField = ReferenceField;
							if (referenceField == null)
							{
								value = fileItem.Length;
							}
							else
							{
								value = referenceField.Length;
							}
							break;
						default:
							value = fileItem.Length;
							break;
					}
				}
				return value;
			}
			// The comparison is against the stored length, not the derived getter value.
			// `CheckInputLength` validates against this property's descriptor before anything is
			// written.
			set
			{
				LayoutFileItemField fileItem;

				fileItem = (LayoutFileItemField)mLayoutFileItem;
				if (fileItem.Length != value)
				{
					LayoutUndoTransaction tran;
					tran = StartTransaction();
					try
					{
						PropertyDescriptor property;
						property = TypeDescriptorUtility.GetProperty(this, "Length", false);
						PropertyInputCheck.CheckInputLength(value, this, property);
						SetFieldValue(tran, mLayoutFileItem, "Length", value);

						try
						{
							// Same error policy as the `VariableLength` setter: warnings are shown
							// and the change is kept, while other errors roll back and rethrow.
							UpdateSearchBarcode(false);
						}
						catch (WarningException e)
						{
							MessageBox.Show(e.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						catch
						{
							RollbackTransaction(tran);
							throw;
						}

						SetSize();
					}
					finally
					{
						CommitTransaction(tran);
					}

					// The preset-table length warning runs after the commit, outside the
					// transaction. It is skipped for table-converted fields and for `Input` fields
					// whose fixed text is non-empty.
					PresetTableDefinition table;
					table = this.PresetTableDefinition;
					if (table != null)
					{
						if ((DataType != DataTypes.Input || TextUseage != TextUseageTypes.Fixed || string.IsNullOrEmpty(Text)) && !TableConversion)
						{
							ShowWarningForDifferenceOfLength(table);
						}
					}
				}
			}
		}

		/// <summary>
		/// フィールド長の最小値
		/// </summary>
		[Browsable(false)]
		public virtual int LengthMin
		{
			// The minimum is the longest existing content, never below 1, and is finally clamped
			// to `LengthMax` so the minimum never exceeds the maximum. For example, 5 bytes of
			// text with a maximum of 3 gives 3.
			get
			{
				int value;

				if (TableConversion)
				{
					ProjectTable projectTableInfo;
					Table table;

					// A missing finder, project table or table yields 0, which `Math.Max` raises
					// to 1.
					projectTableInfo = ProjectFinder == null ? null : ProjectFinder.GetProjectTable(TableNo);
					table = projectTableInfo == null ? null : projectTableInfo.GetTable();
					value = Math.Max(table == null ? 0 : table.GetMaxLength(projectTableInfo.ColumnIndex), 1);
				}
				else
				{
					switch (DataType)
					{
						case DataTypes.Text:
						case DataTypes.Input:
							int length;
							// `Text` and `Input` are both measured as encoded bytes of `Text`, so
							// the length cannot be set shorter than the current content.
							length = Encoding.GetByteCount(Text);
							value = Math.Max(length, 1);
							break;
						case DataTypes.BinaryData:
							value = Math.Max(BinaryData.Length, 1);
							break;
						default:
							value = 1;
							break;
					}
				}
				value = Math.Min(value, LengthMax);

				return value;
			}
		}

		/// <summary>
		/// フィールド長の最大値
		/// </summary>
		[Browsable(false)]
		public virtual int LengthMax
		{
			// Variable-length fields allow up to 1024. Fixed-length fields use the input device's
			// `FieldLengthMax`, never below 1. Without device info the maximum is 1.
			get
			{
				int value;
				if (VariableLength)
				{
					value = 1024;
				}
				else
				{
					if (InputDeviceInfo == null)
					{
						value = 1;
					}
					else
					{
						value = Math.Max(InputDeviceInfo.FormatInfo.FieldLengthMax, 1);
					}
				}
				return value;
			}
		}

		/// <summary>
		/// フィールド長のデフォルト値
		/// </summary>
		[Browsable(false)]
		public int LengthDefault
		{
			// Builds a fresh file item via `CreateLayoutFileItem` and reads its `Length`. This
			// returns 0 when that item is not a `LayoutFileItemField`.
			get
			{
				int value;
				LayoutFileItemField newFileItem;

				newFileItem = CreateLayoutFileItem() as LayoutFileItemField;
				if (newFileItem == null)
				{
					value = 0;
				}
				else
				{
					value = newFileItem.Length;
				}

				return value;
			}
		}

		/// <summary>
		/// フィールドの幅（GS1-128バーコードの場合は長さが固定されない場合があるので内部処理用に使用）
		/// </summary>
		[Browsable(false)]
		public virtual int FieldLength
		{
			// Follows a reference through the referenced field's own `FieldLength`, so overrides
			// further along the reference chain take effect. Without a reference, or under table
			// conversion, this is `Length`.
			get
			{
				int value;

				if (TableConversion)
				{
					value = Length;
				}
				else
				{
					LayoutItemField referenceField;

					referenceField = ReferenceField;
					if (referenceField == null)
					{
						value = Length;
					}
					else
					{
						value = referenceField.FieldLength;
					}
				}

				return value;
			}
		}

		/// <summary>
		/// フィールドの幅（参照元の長さが固定されない場合があるので内部処理用に使用）
		/// </summary>
		[Browsable(false)]
		public virtual int ReferenceFieldLength
		{
			get
			{
				// Here this is simply `FieldLength`; it is virtual so derived items can report
				// something else.
				return FieldLength;
			}
		}

		/// <summary>
		/// データセット印字で印字するデータのバイト数
		/// </summary>
		public override int DataSetLength
		{
			// Only `Text`, `Input` and `BinaryData` contribute bytes; every other type reports 0.
			// Under table conversion, `Text` and `Input` use the table sub-item's length, or 0 if
			// there is no sub-item.
			get
			{
				int value;

				switch (DataType)
				{
					case DataTypes.Text:
						if (TableConversion)
						{
							value = SubItemTableInput == null ? 0 : SubItemTableInput.Length;
						}
						else
						{
							value = Length;
						}
						break;
					case DataTypes.Input:
						if (TableConversion)
						{
							value = SubItemTableInput == null ? 0 : SubItemTableInput.Length;
						}
						else
						{
							string text;

							text = Text;
							switch (TextUseage)
							{
								// A fixed `Input` text prints its own bytes. For example, "12" in
								// a single-byte encoding gives 2 regardless of `Length`; an empty
								// text falls back to `Length`.
								case TextUseageTypes.Fixed:
									if (string.IsNullOrEmpty(text))
									{
										value = Length;
									}
									else
									{
										value = Encoding.GetByteCount(text);
									}
									break;
								default:
									value = Length;
									break;
							}
						}
						break;
					case DataTypes.BinaryData:
						// Binary data contributes nothing in a preset layout.
						if (LayoutFinder != null && LayoutFinder.IsPresetLayout)
						{
							value = 0;
						}
						else
						{
							value = Length;
						}
						break;
					default:
						value = 0;
						break;
				}

				return value;
			}
		}

		/// <summary>
		/// 変更可能なフィールド長（主にGUIの制御用）
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledLength
		{
			// Variable length disables editing first, even under table conversion. The types whose
			// length is derived rather than stored (`ExChar`, `Joined`, `Reference`) are disabled
			// as well.
			get
			{
				bool value;
				if (VariableLength)
				{
					value = false;
				}
				else if (TableConversion)
				{
					value = true;
				}
				else
				{
					switch (DataType)
					{
						case DataTypes.ExChar:
						case DataTypes.Joined:
						case DataTypes.Reference:
							value = false;
							break;
						default:
							value = true;
							break;
					}
				}
				return value;
			}
		}

		/// <summary>
		/// フォントタイプ
		/// </summary>
		[LocalizedDisplayName("DisplayNameFieldFontType")]
		[LocalizedCategory("DisplayNameFieldCategoryFont")]
		[LocalizedDescription("DisplayDescriptionFontType"), DefaultValue(FontTypes.PrinterFont), PropertyOrder(40)]
		[ExternalParameterCondition(EditMode.Design)]

		public virtual FontTypes FontType
		{
			get
			{
				return ((LayoutFileItemField)mLayoutFileItem).FontType;
			}
			// Unlike the length setters, this neither validates nor refreshes barcodes; it only
			// stores the type and resizes.
			set
			{
				LayoutFileItemField fileItem;

				fileItem = (LayoutFileItemField)mLayoutFileItem;

				FontTypes oldValue, newValue;

				oldValue = fileItem.FontType;
				newValue = value;
				if (oldValue != newValue)
				{
					LayoutUndoTransaction tran;
					tran = StartTransaction();
					try
					{
						SetFieldValue(tran, mLayoutFileItem, "FontType", value);
						SetSize();
					}
					finally
					{
						CommitTransaction(tran);
					}
				}
			}
		}

		/// <summary>
		/// フォントタイプが変更可能か
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledFontType
		{
			get
			{
				// Choosing between font types is only meaningful when a Windows font is allowed,
				// so this mirrors that check.
				return IsEnabledWindowsFont;
			}
		}

		/// <summary>
		/// プリンタ内蔵フォント
		/// </summary>
		[TypeConverter(typeof(PrinterFontConverter))]
		[LocalizedDisplayName("DisplayNameFieldFont")]
		[LocalizedCategory("DisplayNameFieldCategoryFont")]
		[Editor(typeof(PrinterFontEditor), typeof(UITypeEditor))]
		[LocalizedDescription("DisplayDescriptionPrinterFont"), PropertyOrder(44)]
		[PropertiesComparerIgnoreProperty("PrinterFontNo")]
		[PropertiesComparerIgnoreProperty("PrinterFontOutlineHeight")]
		[PropertiesComparerIgnoreProperty("PrinterFontOutlineWidth")]
		[PropertiesComparerIgnoreProperty("PrinterFontBold")]
		[PropertiesComparerIgnoreProperty("PrinterFontSmoothing")]
		[PropertiesComparerIgnoreProperty("PrinterFontProportional")]
		[PropertiesComparerIgnoreProperty("PrinterFontOutlineShape")]
		[PropertiesComparerIgnoreProperty("PrinterFontWidth")]
		[PropertiesComparerIgnoreProperty("PrinterFontHeight")]
		public virtual PrinterFont PrinterFont
		{
			// A new `PrinterFont` is built from the individual properties on each read. Changing
			// the returned object has no effect until it is assigned back.
			get
			{
				return new PrinterFont()
				{
					PrinterNo = Settings.PrinterNo,
					No = PrinterFontNo,
					Height = PrinterFontHeight,
					Width = PrinterFontWidth,
					OutlineHeight = PrinterFontOutlineHeight,
					OutlineWidth = PrinterFontOutlineWidth,
					Bold = PrinterFontBold,
					BoldMode = PrinterFontBoldMode,
					Smoothing = PrinterFontSmoothing,
					Proportional = PrinterFontProportional,
					OutlineShape = PrinterFontOutlineShape,
				};
			}
			// `exec` becomes true if the field is not yet using a printer font or any component
			// differs. The outline sizes are cast to float to match how they are stored and
			// compared.
			set
			{
				bool exec;

				exec = false;
				exec = exec || FontType != FontTypes.PrinterFont;
				exec = exec || PrinterFontNo != value.No;
				exec = exec || PrinterFontHeight != value.Height;
				exec = exec || PrinterFontWidth != value.Width;
				exec = exec || PrinterFontOutlineHeight != (float)value.OutlineHeight;
				exec = exec || PrinterFontOutlineWidth != (float)value.OutlineWidth;
				exec = exec || PrinterFontBold != value.Bold;
				exec = exec || PrinterFontBoldMode != value.BoldMode;
				exec = exec || PrinterFontSmoothing != value.Smoothing;
				exec = exec || PrinterFontProportional != value.Proportional;
				exec = exec || PrinterFontOutlineShape != value.OutlineShape;
				if (exec)
				{
					LayoutUndoTransaction tran;
					tran = StartTransaction();
					try
					{
						// Every component is written in one transaction, and the type is forced to
						// `PrinterFont`. A single undo therefore restores the previous font as a
						// whole.
						SetFieldValue(tran, mLayoutFileItem, "FontType", FontTypes.PrinterFont);
						SetFieldValue(tran, mLayoutFileItem, "PrinterFontNo", value.No);
						SetFieldValue(tran, mLayoutFileItem, "PrinterFontHeight", value.Height);
						SetFieldValue(tran, mLayoutFileItem, "PrinterFontWidth", value.Width);
						SetFieldValue(tran, mLayoutFileItem, "PrinterFontOutlineHeight", (float)value.OutlineHeight);
						SetFieldValue(tran, mLayoutFileItem, "PrinterFontOutlineWidth", (float)value.OutlineWidth);
						SetFieldValue(tran, mLayoutFileItem, "PrinterFontBold", value.Bold);
						SetFieldValue(tran, mLayoutFileItem, "PrinterFontBoldMode", value.BoldMode);
						SetFieldValue(tran, mLayoutFileItem, "PrinterFontSmoothing", value.Smoothing);
						SetFieldValue(tran, mLayoutFileItem, "PrinterFontProportional", value.Proportional);
						SetFieldValue(tran, mLayoutFileItem, "PrinterFontOutlineShape", value.OutlineShape);
						SetSize();
					}
					finally
					{
						CommitTransaction(tran);
					}
				}

				// This runs on every assignment, even when nothing changed, and checks the field's
				// content against the now-current font. Date-time items check each format part,
				// and the statement is checked only when separate printing is allowed. Text items
				// and OCR barcodes check their text or binary data.
				try
				{
					if (this is LayoutItemText || (this is LayoutItemBarcode && ((LayoutItemBarcode)this).OCR) || this is LayoutItemDateTime)
					{
						PropertyDescriptor property;

						if (this is LayoutItemDateTime)
						{
							LayoutItemDateTime dateTime;

							dateTime = (LayoutItemDateTime)this;

							property = TypeDescriptorUtility.GetProperty(this, "DateFormatForGui", false);
							PropertyInputCheck.CheckInputDateTimeFormatFontRange(dateTime.DateFormat, dateTime, property);
							property = TypeDescriptorUtility.GetProperty(this, "TimeFormatForGui", false);
							PropertyInputCheck.CheckInputDateTimeFormatFontRange(dateTime.TimeFormat, dateTime, property);
							property = TypeDescriptorUtility.GetProperty(this, "DateTimeDelimiter", false);
							PropertyInputCheck.CheckInputDateTimeFormatFontRange(dateTime.DateTimeDelimiter, dateTime, property);
							if (dateTime.AllowSeparatelyPrinting)
							{
								property = TypeDescriptorUtility.GetProperty(this, "SeparatelyPrintingStatement", false);
								PropertyInputCheck.CheckInputDateTimeFormatFontRange(dateTime.SeparatelyPrintingStatement, dateTime, property);
							}
						}
						else
						{
							switch (DataType)
							{
								case DataTypes.Text:
									property = TypeDescriptorUtility.GetProperty(this, "Text", false);
									PropertyInputCheck.CheckInputText(Text, this, false, property);
									break;
								case DataTypes.BinaryData:
									property = TypeDescriptorUtility.GetProperty(this, "BinaryData", false);
									PropertyInputCheck.CheckInputBinaryData(BinaryData, this, property);
									break;
							}
						}
					}
				}
				catch (CharNotInRangePrinterFontException e)
				{
					// Only the out-of-range-character exception reaches the caller, and the font
					// stays committed when it does. Every other validation failure is swallowed.
					throw e;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// プリンタ内蔵フォントを設定可能か
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledPrinterFont
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Windowsフォント
		/// </summary>
		[Browsable(false)]
		[LocalizedCategory("DisplayCategoryWindowsFont"), LocalizedDisplayName("DisplayNameWindowsFont"), LocalizedDescription("DisplayDescriptionWindowsFont"), PropertyOrder(45)]
		[PropertiesComparerIgnoreProperty("FontHeightPt")]
		[PropertiesComparerIgnoreProperty("FontWidth")]
		[PropertiesComparerIgnoreProperty("Underline")]
		[PropertiesComparerIgnoreProperty("FontCharset")]
		[PropertiesComparerIgnoreProperty("FontVertical")]
		public virtual Font WindowsFont
		{
			// Assembles a GDI+ font from the stored name, height in points, style flags and
			// charset. An unknown family name surfaces as `FontNotFoundException` instead of
			// `ArgumentException`.
			get
			{
				FontFamily fontFamily;
				try
				{
					fontFamily = new FontFamily(FontName);
				}
				catch (ArgumentException e)
				{
					throw new FontNotFoundException(e.Message, e);
				}
				FontStyle style;
				style = FontStyle.Regular;
				if (FontBold)
				{
					style |= FontStyle.Bold;
				}
				if (FontItalic)
				{
					style |= FontStyle.Italic;
				}
				if (FontUnderline)
				{
					style |= FontStyle.Underline;
				}
				if (FontStrikeOut)
				{
					style |= FontStyle.Strikeout;
				}

				Font font;
				font = new Font(fontFamily, FontHeight, style, GraphicsUnit.Point, (byte)FontCharset);

				return font;
			}
			set
			{
				FontTypes fontType;
				FontCharSetTypes fontCharset;
				string fontName;
				float fontHeight;
				bool bold;
				bool italic;
				bool underline;
				bool strikeOut;
				fontType = FontType;
				fontName = FontName;
				fontHeight = FontHeight;
				bold = FontBold;
				italic = FontItalic;
				underline = FontUnderline;
				strikeOut = FontStrikeOut;
				fontCharset = FontCharset;

				PropertyDescriptor property;
				property = TypeDescriptorUtility.GetProperty(this, "FontHeight", false);
				// The size is validated before the change comparison, so an invalid size is
				// rejected even when nothing else differs.
				PropertyInputCheck.CheckInputFontHeight(value.Size, property);

				if (fontType != FontTypes.WindowsFont || fontName != value.FontFamily.Name || fontHeight != value.Size || bold != value.Bold || italic != value.Italic || underline != value.Underline || strikeOut != value.Strikeout || fontCharset != (FontCharSetTypes)value.GdiCharSet)
				{
					LayoutUndoTransaction tran;
					tran = StartTransaction();
					try
					{
						bool fontEmbedding;
						fontEmbedding = Settings != null && Settings.FontEmbedding;

						FontFamily fontFamily;
						FontStyle fontStyle;
						bool result;

						fontFamily = value.FontFamily;
						fontStyle = value.Style;
						// The style actually stored may differ from the requested one. The
						// requested style is tried first, then with bold toggled, then italic
						// toggled, then both toggled. For example, an unavailable Bold|Italic
						// tries Italic, then Bold, then Regular, and keeps Bold|Italic if none is
						// available.
						result = IsWindowsFontStyleAvailable(fontFamily, fontStyle, fontEmbedding);

						if (!result)
						{//太字でエラーの場合は太字解除して判定
							fontStyle = value.Style ^ FontStyle.Bold;
							result = IsWindowsFontStyleAvailable(fontFamily, fontStyle, fontEmbedding);
						}
						if (!result)
						{//イタリックでエラーの場合はイタリック解除して判定
							fontStyle = value.Style ^ FontStyle.Italic;
							result = IsWindowsFontStyleAvailable(fontFamily, fontStyle, fontEmbedding);
						}
						if (!result)
						{//太字イタリックでエラーの場合は太字イタリック解除して判定
							fontStyle = value.Style ^ (FontStyle.Bold | FontStyle.Italic);
							result = IsWindowsFontStyleAvailable(fontFamily, fontStyle, fontEmbedding);
						}
						if (!result)
						{//解除してだめならもとのスタイルを表示
							fontStyle = value.Style;
						}

						// Name, size and charset always come from `value`; only bold and italic
						// can come from the fallback. Underline and strikeout are never touched by
						// the XOR.
						SetFieldValue(tran, mLayoutFileItem, "FontType", FontTypes.WindowsFont);
						SetFieldValue(tran, mLayoutFileItem, "FontName", value.FontFamily.Name);
						SetFieldValue(tran, mLayoutFileItem, "FontHeight", value.Size);
						SetFieldValue(tran, mLayoutFileItem, "FontBold", (fontStyle & FontStyle.Bold) == FontStyle.Bold);
						SetFieldValue(tran, mLayoutFileItem, "FontItalic", (fontStyle & FontStyle.Italic) == FontStyle.Italic);
						SetFieldValue(tran, mLayoutFileItem, "FontUnderline", (fontStyle & FontStyle.Underline) == FontStyle.Underline);
						SetFieldValue(tran, mLayoutFileItem, "FontStrikeOut", (fontStyle & FontStyle.Strikeout) == FontStyle.Strikeout);
						SetFieldValue(tran, mLayoutFileItem, "FontCharset", (FontCharSetTypes)value.GdiCharSet);
						SetSize();
					}
					finally
					{
						CommitTransaction(tran);
					}
				}
			}
		}

		/// <summary>
		/// プロパティエディタに指定するWindowsフォント
		/// </summary>
		[Editor(typeof(WindowsFontForPropertyEditor), typeof(UITypeEditor))]
		[LocalizedCategory("DisplayNameFieldCategoryFont")]
		[LocalizedDisplayName("DisplayNameFieldFont")]
		[TypeConverter(typeof(WindowsFontForPropertyConverter))]
		public virtual object WindowsFontForProperty
		{
			// When the stored font cannot be built, for any exception, the grid receives a display
			// string made from the stored name, point height and style flags instead of a `Font`.
			get
			{
				try
				{
					return WindowsFont;
				}
				catch
				{
					LayoutFileItemField fileItem;

					fileItem = (LayoutFileItemField)mLayoutFileItem;
					FontStyle style = FontStyle.Regular;
					if (fileItem.FontBold)
					{
						style |= FontStyle.Bold;
					}
					if (fileItem.FontItalic)
					{
						style |= FontStyle.Italic;
					}
					if (fileItem.FontUnderline)
					{
						style |= FontStyle.Underline;
					}
					if (fileItem.FontStrikeOut)
					{
						style |= FontStyle.Strikeout;
					}
					return FormatWindowsFontDisplayString(FontName, (float)FontHeightPt, style);
				}
			}
			// Values that are not a `Font`, such as the display string from the getter, are
			// ignored.
			set
			{
				Font font;
				font = value as Font;
				if (font != null)
				{
					WindowsFont = font;
				}
			}
		}

		/// <summary>
		/// Windowsフォントを設定可能か
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledWindowsFont
		{
			// With font embedding on, every type except `ExChar` and `BinaryData` may use a
			// Windows font, and the preset and table checks are skipped. Without embedding, preset
			// data-set printing and table conversion disable it, and only `Text` and `BinaryData`
			// qualify.
			get
			{
				bool result;
				if (Settings != null && Settings.FontEmbedding)
				{
					switch (DataType)
					{
						case DataTypes.ExChar:
						case DataTypes.BinaryData:
							result = false;
							break;
						default:
							result = true;
							break;
					}
				}
				else if (LayoutFinder != null && LayoutFinder.IsPresetLayout && DataSet)
				{
					result = false;
				}
				else if (TableConversion)
				{
					result = false;
				}
				else
				{
					switch (DataType)
					{
						case DataTypes.Text:
						case DataTypes.BinaryData:
							result = true;
							break;
						default:
							result = false;
							break;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// フォント名
		/// </summary>
		[LocalizedDisplayName("DisplayNameFieldFontName")]
		[Browsable(false)]
		public virtual string FontName
		{
			get
			{
				LayoutFileItemField fileItem;

				fileItem = (LayoutFileItemField)mLayoutFileItem;

				return fileItem.FontName;
			}
			// Writes only the name. It neither switches the font type to Windows nor calls
			// `SetSize`.
			set
			{
				LayoutFileItemField fileItem;

				fileItem = (LayoutFileItemField)mLayoutFileItem;

				if (fileItem.FontName != value)
				{
					LayoutUndoTransaction tran;
					tran = StartTransaction();
					try
					{
						SetFieldValue(tran, mLayoutFileItem, "FontName", value);
					}
					finally
					{
						CommitTransaction(tran);
					}
				}
			}
		}
		#endregion
	}
}
