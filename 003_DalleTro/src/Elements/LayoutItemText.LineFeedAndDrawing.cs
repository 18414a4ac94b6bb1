/*
 * Gives the text layout item its line-feed and width-reduction settings, its printability and
 * drawing, its sizing from text, and its reference and printer-change rules. Most settable
 * properties read the stored value from the LayoutFileItemText behind mLayoutFileItem. While the
 * matching IsEnabled check fails, they report a neutral value (0, empty, false or a forced
 * line-feed type), so the stored value is kept but has no effect. Setters write only on a change:
 * they open an undo transaction, write through SetFieldValue, call SetSize and commit in finally.
 * SetSize measures the edited text through GetTextExtent, which takes LineFeedPitchDot and
 * AdditionalLineFeedPitchDot; DrawItem hands DCText the same two pitches.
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
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalleTro.Elements
{
	public partial class LayoutItemText
	{
		// 斜体の傾き（ラジアン）
		private const double ItalicAngleRadian = 0.2617993877991494;

		// 不定幅フォントの最小サイズ
		private const int ScalableFontSizeMin = 20;

		/// <summary>
		/// Reports the line-feed type that actually applies, which can differ from the stored one.
		/// Windows fonts report CompatibilityWindowsFont, and so do items with no automatic break,
		/// no positive chars-per-line and no break string. Outline and scalable fonts always report
		/// CharacterWrap. For the rest, a stored Pz turns into CharacterWrap when the printer
		/// cannot define areas, and any other stored type turns into Pz when the input device's
		/// format info does not enable character wrap. The two fallbacks exclude each other, so a
		/// Pz turned into CharacterWrap is not then checked against the device.
		/// </summary>
		[LocalizedCategory("DisplayNameTextCategoryLineFeed")]
		[LocalizedDisplayName("DisplayNameTextLineFeedType")]
		[System.ComponentModel.TypeConverter(typeof(LineFeedTypesConverter))]
		[System.ComponentModel.DefaultValue(LineFeedTypes.Pz)]
		public LineFeedTypes LineFeedType
		{
			get
			{
				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				LineFeedTypes result = layoutItem.LineFeedType;
				// AutoLineFeed and CharsPerLine are the masked getters here, but the break string
				// is the raw stored one. A stored string therefore still counts even when
				// IsEnabledLineFeedString would hide it.
				if (this.FontType == FontTypes.WindowsFont
				|| ((!this.AutoLineFeed) && this.CharsPerLine <= 0 && layoutItem.LineFeedString == string.Empty))
				{
					// プリンタフォント以外、または改行指定なしなら設定を無視
					result = LineFeedTypes.CompatibilityWindowsFont;
				}
				else if (this.IsOutlineFont || this.IsScalableFont)
				{
					// アウトフォント または 不定幅フォント なら文字折返し
					result = LineFeedTypes.CharacterWrap;
				}
				else
				{
					// A stored compatibility value is handled as Pz and then goes through the Pz
					// check below, so it can still end up as CharacterWrap.
					if (result == LineFeedTypes.CompatibilityWindowsFont)
					{
						// 互換用 → 従来に
						result = LineFeedTypes.Pz;
					}

					if (result == LineFeedTypes.Pz)
					{
						// 任意位置指定非対応なら【従来】から強制的に【文字折返し】
						bool printerIsAvailableAreaDefinition;
						// A null PrinterInfo counts as no area definition, which sends Pz to
						// CharacterWrap.
						PrinterInfo printerInfo = this.PrinterInfo;
						if (printerInfo == null)
						{
							printerIsAvailableAreaDefinition = false;
						}
						else
						{
							printerIsAvailableAreaDefinition = printerInfo.ModificationInfo.IsAvailableAreaDefinition;
						}
						if (!printerIsAvailableAreaDefinition)
						{
							result = LineFeedTypes.CharacterWrap;
						}
					}
					else
					{
						// 文字折返し非対応なら【文字折返し】から強制的に【従来】
						bool isAvailableCharacterWrap;
						// A null InputDeviceInfo counts as no wrap support, which sends
						// CharacterWrap back to Pz.
						InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
						if (inputDeviceInfo == null)
						{
							isAvailableCharacterWrap = false;
						}
						else
						{
							isAvailableCharacterWrap = inputDeviceInfo.FormatInfo.EnableLineFeedTypeCharacterWrap;
						}
						if (!isAvailableCharacterWrap)
						{
							result = LineFeedTypes.Pz;
						}
					}
				}
				return result;
			}
			// Writes only when the new value differs from the stored value, not from the effective
			// one the getter shows, and never writes CompatibilityWindowsFont. Example: stored Pz
			// shown as CharacterWrap; setting CharacterWrap still writes it, while setting Pz does
			// nothing.
			set
			{
				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				LineFeedTypes lastValue = layoutItem.LineFeedType;

				if (lastValue != value && value != LineFeedTypes.CompatibilityWindowsFont) //スルー
				{
					LayoutUndoTransaction transaction = this.StartTransaction();
					try
					{
						// The type is written before the clamp because LineFeedPitchPtMax reads
						// the effective LineFeedType. Under CharacterWrap that maximum drops by
						// twice PrinterFontHeight, and a pitch above the reduced limit is lowered
						// to it.
						this.SetFieldValue(transaction, this.mLayoutFileItem, "LineFeedType", value);

						// 文字折返し
						if (value == LineFeedTypes.CharacterWrap)
						{
							// 自動調整
							if (this.LineFeedPitchPt > this.LineFeedPitchPtMax)
							{
								// LineFeedPitchPt and LineFeedPitchPtMax both throw
								// InvalidOperationException when PrinterInfo is null, so switching
								// to CharacterWrap needs a printer. If that happens the type has
								// already been written, and the finally block still commits.
								this.LineFeedPitchPt = this.LineFeedPitchPtMax;
							}
						}
						// Called before the commit, so the frame size is recomputed from the new
						// type while the same transaction is still open.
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
		/// Whether the line-feed type may be chosen. It is false for Windows fonts and for items
		/// with no break setting (no automatic break, zero chars-per-line, empty break string). It
		/// is also false for outline and scalable fonts that have a break setting, because
		/// LineFeedType forces them to CharacterWrap. Otherwise the choice needs both area
		/// definition on the printer and character wrap on the input device; a null printer, device
		/// or format info counts as unavailable.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool IsEnabledLineFeedType
		{
			get
			{
				bool result;
				if (this.FontType == FontTypes.WindowsFont)
				{
					// プリンタフォント以外なら設定を無視
					result = false;
				}
				else if ((!this.AutoLineFeed) && (this.CharsPerLine == 0) && (this.LineFeedString == string.Empty))
				{
					result = false;
				}
				else
				{
					if ((this.IsOutlineFont || this.IsScalableFont) //アウトフォント または 不定幅フォント なら文字数 → 文字折返し
						&& (this.AutoLineFeed || this.CharsPerLine > 0 || this.LineFeedString != string.Empty))
					{
						result = false;
					}
					else
					{
						bool isAvailableCharacterWrap;
						InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo; 
						if (inputDeviceInfo == null || inputDeviceInfo.FormatInfo == null)
						{
							isAvailableCharacterWrap = false;
						}
						else
						{
							isAvailableCharacterWrap = inputDeviceInfo.FormatInfo.EnableLineFeedTypeCharacterWrap;
						}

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
						if (!printerIsAvailableAreaDefinition)
						{
							// 任意位置指定できなければ選択不可
							result = false;
						}
						else
						{
							// 文字折返し可能なら選択可
							result = isAvailableCharacterWrap;
						}
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Stored flag, reported false while IsEnabledAutoLineFeed fails. The stored value is kept,
		/// so it takes effect again once the item becomes eligible.
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(BoolTypeConverter))]
		[System.ComponentModel.DefaultValue(false)]
		[LocalizedDisplayName("DisplayNameTextAutoLineFeed")]
		[LocalizedCategory("DisplayNameTextCategoryLineFeed")]
		public bool AutoLineFeed
		{
			get
			{
				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				bool result = layoutItem.AutoLineFeed;

				if (result && this.IsEnabledAutoLineFeed == false)
				{
					result = false;
				}

				return result;
			}
			set
			{
				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				bool lastValue = layoutItem.AutoLineFeed;
				// Compared with the stored flag. Setting true on an item whose getter shows false
				// only because it is not eligible writes nothing if true is already stored.
				if (lastValue != value)
				{
					LayoutUndoTransaction transaction = this.StartTransaction();
					try
					{
						this.SetFieldValue(transaction, this.mLayoutFileItem, "AutoLineFeed", value);

						if (value)
						{
							// Without a LayoutFinder or its Settings the width is left unchanged.
							if ((this.LayoutFinder != null) && (this.LayoutFinder.Settings != null))
							{
								// 一行の長さを紙の横幅を最大とする
								int sheetWidth = this.LayoutFinder.Settings.SheetWidthDot;
								// Turning automatic breaks on clamps the width so the right edge
								// stays within the sheet. Example: sheet 800, X 100, width 900
								// gives a right edge of 1000, so the width becomes 700. If X is
								// already at or past the sheet width, the width becomes the full
								// sheet width.
								if (sheetWidth < (this.WidthDot + this.XDot))
								{
									int newWidth = sheetWidth;
									if (sheetWidth > this.XDot)
									{
										newWidth = sheetWidth - this.XDot;
									}
									this.SetFieldValue(transaction, this.mLayoutFileItem, "Width", newWidth);
								}
							}
						}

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
		/// Automatic breaks are never allowed for items that include a sequence item, always
		/// allowed for Windows fonts, and never allowed for font types other than printer and
		/// Windows fonts. A printer font qualifies directly when the printer has area definition or
		/// the device's extended commands offer character wrap.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool IsEnabledAutoLineFeed
		{
			get
			{
				bool enabled;
				if (this.IsIncludeSequenceItem)
				{
					// 連番を含む場合は不可
					enabled = false;
				}
				else
				{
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
								printerIsAvailableAreaDefinition = printerInfo.ModificationInfo.IsAvailableAreaDefinition;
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

							LayoutItemFinder layoutFinder = this.LayoutFinder;
							bool isPresetLayout;
							if (layoutFinder == null)
							{
								isPresetLayout = false;
							}
							else
							{
								isPresetLayout = layoutFinder.IsPresetLayout;
							}

							// 座標設定・文字折返しがあれば許可する
							if (printerIsAvailableAreaDefinition || isAvailableCharacterWrap)
							{
								enabled = true;
							}
							else
							{
								// Without either capability, automatic breaks fall back to data
								// checks. The item must not be a data-set item in a preset layout,
								// must not be table-converted, and its data type must be Text or
								// BinaryData, taken from the referenced field when there is one.
								if (isPresetLayout && this.DataSet)
								{
									enabled = false;
								}
								else if (this.TableConversion)
								{
									enabled = false;
								}
								else
								{
									LayoutItemField referenceField = this.ReferenceField;
									DataTypes dataType;
									if (referenceField == null)
									{
										dataType = this.DataType;
									}
									else
									{
										dataType = referenceField.DataType;
									}
									switch (dataType)
									{
										case DataTypes.Text:
										case DataTypes.BinaryData:
											if (this.DataSet)
											{
												enabled = false;
											}
											else
											{
												// No data-set item qualifies here. With no reference
												// the barcode test is false and the item is allowed,
												// so only a barcode reference is refused.
												enabled = !(referenceField is LayoutItemBarcode);
											}
											break;
										default:
											enabled = false;
											break;
									}
								}
							}
							break;
						case FontTypes.WindowsFont:
							enabled = true;
							break;
						default:
							enabled = false;
							break;
					}
				}
				return enabled;
			}
		}

		/// <summary>
		/// Characters per line, read as 0 while IsEnabledCharsPerLine is false. The setter compares
		/// with the stored count and passes the value and its property descriptor to
		/// PropertyInputCheck before writing. A check that throws leaves the count unwritten, while
		/// finally still commits the transaction.
		/// </summary>
		[LocalizedDisplayName("DisplayNameTextCharsPerLine")]
		[LocalizedCategory("DisplayNameTextCategoryLineFeed")]
		[System.ComponentModel.DefaultValue(0)]
		public int CharsPerLine
		{
			get
			{
				int result;
				if (this.IsEnabledCharsPerLine)
				{
					LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
					result = layoutItem.CharsPerLine;
				}
				else
				{
					result = 0;
				}
				return result;
			}
			set
			{
				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				int lastValue = layoutItem.CharsPerLine;
				if (lastValue != value)
				{
					LayoutUndoTransaction transaction = this.StartTransaction();
					try
					{
						System.ComponentModel.PropertyDescriptor propertyDescriptor =
						TypeDescriptorUtility.GetProperty(this, "CharsPerLine", false);
						PropertyInputCheck.CheckInputCharsPerLine(value, this, propertyDescriptor);

						this.SetFieldValue(transaction, this.mLayoutFileItem, "CharsPerLine", value);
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
		/// Follows IsEnabledLineFeedEditing but turns off any non-printer font when font embedding
		/// is on. IsEnabledLineFeedEditing returns true for a Windows font with embedding, so this
		/// is the step that removes chars-per-line in that case.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool IsEnabledCharsPerLine
		{
			get
			{
				bool textAvailable = this.IsEnabledLineFeedEditing;
				if (textAvailable)
				{
					// フォント組み込み印刷時は不可
					bool isPrinterFont = (this.FontType == FontTypes.PrinterFont);
					bool embedding = (this.Settings != null) && this.Settings.FontEmbedding;
					if ((!isPrinterFont) && embedding)
					{
						textAvailable = false;
					}
				}
				return textAvailable;
			}
		}

		/// <summary>
		/// Fixed bounds for the chars-per-line property, 0 to 1024, independent of printer and
		/// device. The line-feed checks treat 0 as no chars-per-line setting.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int CharsPerLineMax
		{
			get
			{
				return 1024;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public int CharsPerLineMin
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// String that forces a line break, read as empty while IsEnabledLineFeedString is false.
		/// The setter compares with the stored string by value, so null and empty differ, and
		/// switching between them writes and resizes.
		/// </summary>
		[LocalizedDisplayName("DisplayNameTextLineFeedString")]
		[LocalizedCategory("DisplayNameTextCategoryLineFeed")]
		[System.ComponentModel.TypeConverter(typeof(LineFeedStringConverter))]
		public string LineFeedString
		{
			get
			{
				string result;
				if (this.IsEnabledLineFeedString)
				{
					LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
					result = layoutItem.LineFeedString;
				}
				else
				{
					result = string.Empty;
				}
				return result;
			}
			set
			{
				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				string lastValue = layoutItem.LineFeedString;
				if (lastValue != value)
				{
					LayoutUndoTransaction transaction = this.StartTransaction();
					try
					{
						this.SetFieldValue(transaction, this.mLayoutFileItem, "LineFeedString", value);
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
		/// A printer font gets the break string when the device supports character wrap and the
		/// printer cannot place an area under Pz, either because area definition is lacking or
		/// because the effective type is not Pz. Every other case falls back to
		/// IsEnabledLineFeedEditing. A null printer or device counts as lacking the capability.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool IsEnabledLineFeedString
		{
			get
			{
				bool printerIsAvailableAreaDefinition;
				PrinterInfo printerInfo = this.PrinterInfo;
				if (printerInfo == null)
				{
					printerIsAvailableAreaDefinition = false;
				}
				else
				{
					// The effective LineFeedType read here takes the stored break string directly,
					// not this property, so no cycle back into this check arises.
					printerIsAvailableAreaDefinition =
						(printerInfo.ModificationInfo.IsAvailableAreaDefinition) && (this.LineFeedType == LineFeedTypes.Pz);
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

				bool available;
				if (FontTypes.PrinterFont == FontType
				&& (!printerIsAvailableAreaDefinition) && isAvailableCharacterWrap)
				{
					available = true;
				}
				else
				{
					available = this.IsEnabledLineFeedEditing;
				}
				return available;
			}
		}

		/// <summary>
		/// Characters at which a break may occur. They are read as empty unless line-feed editing
		/// is allowed and either automatic breaks are on or chars-per-line is positive.
		/// </summary>
		[LocalizedDisplayName("DisplayNameTextLineFeedableChars")]
		[LocalizedCategory("DisplayNameTextCategoryLineFeed")]
		public string LineFeedableChars
		{
			get
			{
				string result;
				if (this.IsEnabledLineFeedableChars)
				{
					LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
					result = layoutItem.LineFeedableChars;
				}
				else
				{
					result = string.Empty;
				}
				return result;
			}
			set
			{
				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				string lastValue = layoutItem.LineFeedableChars;
				if (lastValue != value)
				{
					LayoutUndoTransaction transaction = this.StartTransaction();
					try
					{
						this.SetFieldValue(transaction, this.mLayoutFileItem, "LineFeedableChars", value);
						this.SetSize();
					}
					finally
					{
						this.CommitTransaction(transaction);
					}
				}
			}
		}

		[System.ComponentModel.Browsable(false)]
		public bool IsEnabledLineFeedableChars
		{
			get
			{
				bool available = this.IsEnabledLineFeedEditing && (this.AutoLineFeed || this.CharsPerLine > 0);
				return available;
			}
		}

		/// <summary>
		/// Base eligibility for the break settings, decided in order. Font embedding with a Windows
		/// font enables them outright; a data-set item in a preset layout disables them; a
		/// table-converted item allows them only for scalable fonts. Otherwise the data type, taken
		/// from the referenced field when there is one, must be Text or BinaryData, and a
		/// referenced field must be neither a barcode nor table-converted. Any other data type,
		/// Joined included, disables them.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool IsEnabledLineFeedEditing
		{
			get
			{
				bool embedding;
				LayoutSettings layoutSettings = this.Settings;
				if (layoutSettings == null)
				{
					embedding = false;
				}
				else
				{
					embedding =
						layoutSettings.FontEmbedding
						&& (this.FontType == FontTypes.WindowsFont);
				}

				LayoutItemFinder layoutFinder = this.LayoutFinder;
				bool isPresetLayout;
				if (layoutFinder == null)
				{
					isPresetLayout = false;
				}
				else
				{
					isPresetLayout = layoutFinder.IsPresetLayout;
				}

				bool enabled;

				if (embedding) // フォント組み込みの場合
				{
					enabled = true;
				}
				else if (isPresetLayout && this.DataSet)
				{
					enabled = false;
				}
				else if (this.TableConversion)
				{
					// 変換テーブルの場合は、不定幅フォントのみ有効
					enabled = this.IsScalableFont;
				}
				else
				{
					LayoutItemField referenceField = this.ReferenceField;
					DataTypes dataType;
					if (referenceField == null)
					{
						dataType = this.DataType;
					}
					else
					{
						dataType = referenceField.DataType;
					}
					switch (dataType)
					{
						case DataTypes.Text:
						case DataTypes.BinaryData:
							if (referenceField == null)
							{
								enabled = true;
							}
							else
							{
								enabled = !(referenceField is LayoutItemBarcode)
								&& (!referenceField.TableConversion);
							}
							break;
						default:
							enabled = false;
							break;
					}
				}

				return enabled;
			}
		}

		/// <summary>
		/// Stored flag masked by IsEnabledAutoWidthReduction. When it is on, FreeSize is true for
		/// printer fonts and IsEnabledCharPitch turns off. SetSize, unless forced, then calls
		/// WidthReductionForArea instead of sizing from the text.
		/// </summary>
		[LocalizedDisplayName("DisplayNameTextAutoWidthReduction")]
		[System.ComponentModel.TypeConverter(typeof(BoolTypeConverter))]
		[LocalizedCategory("DisplayNameTextCategoryLineFeed")]
		public bool AutoWidthReduction
		{
			get
			{
				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				bool result = layoutItem.AutoWidthReduction;

				if (result && this.IsEnabledAutoWidthReduction == false)
				{
					result = false;
				}

				return result;
			}
			set
			{
				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				bool lastValue = layoutItem.AutoWidthReduction;
				if (lastValue != value)
				{
					LayoutUndoTransaction transaction = this.StartTransaction();
					try
					{
						this.SetFieldValue(transaction, this.mLayoutFileItem, "AutoWidthReduction", value);
						this.SetSize();
					}
					finally
					{
						this.CommitTransaction(transaction);
					}
				}
			}
		}

		[System.ComponentModel.Browsable(false)]
		public bool IsEnabledAutoWidthReduction
		{
			get
			{
				bool enabled;
				// Only scalable fonts that do not use LorveVel compatibility editing and have no
				// break setting qualify. The preset-table check below overrides everything, so
				// other projects never allow it.
				if (this.IsScalableFont && (!this.TextEditingForLorveVelCompatibility)) // フォントが不定幅のみ
				{
					enabled = !this.AutoLineFeed && this.CharsPerLine <= 0 && this.LineFeedString == string.Empty;
				}
				else
				{
					enabled = false;
				}

				// プリセットのみ
				if (!this.ProjectFinder.IsPresetTableProject)
				{
					enabled = false;
				}

				return enabled;
			}
		}

		/// <summary>
		/// Fits the frame width for automatic width reduction. A lower bound widthOnce comes from
		/// half the family's minimum outline size times the text length. A target widthEnd comes
		/// from the current width, corrected for bold, italic and rectangle-adjust settings toggled
		/// in the detail dialog. The larger of the two becomes the width. PrinterInfo and the font
		/// entry for PrinterFontNo are dereferenced directly.
		/// </summary>
		public void WidthReductionForArea(LayoutUndoTransaction transaction)
		{
			// The height is reset to the outline font height in dots before any width work, so a
			// reduced item always has the height of its outline font.
			if (this.AutoWidthReduction)
			{
				// 不定幅を考慮
				this.SetFieldValue(transaction, this.mLayoutFileItem, "Height", this.PrinterFontOutlineHeightDot);

				PrinterInfos.PrinterBasicInfo basicInfo = this.PrinterInfo.BasicInfo;

				// 桁ずらしの補正値
				int adjustDot = 0;
				int adjustedWidht = 0;
				// Rectangle adjust counts only when IsEnabledRectangleAdjust holds: its dot value
				// raises the lower bound, and changedDetailDialogRectangleAdjustDifference shifts
				// the target. Both stay 0 otherwise.
				if (this.IsEnabledRectangleAdjust)
				{
					adjustDot = this.RectangleAdjustDot;
					adjustedWidht = this.changedDetailDialogRectangleAdjustDifference;
				}

				// 文字の長さ
				int length = this.FieldLength;
				// Without a positive field length, the byte count of the field name in the item's
				// encoding is used; a three-character name in an encoding with two bytes per
				// character counts as 6.
				if (length <= 0)
				{
					length = this.Encoding.GetByteCount(Edit.EditField.GetFieldName(this));
				}

				float widthOrigin = this.PrinterFontOutlineWidth;
				float heightOrigin = this.PrinterFontOutlineHeight;
				// An outline width of 0 or less is replaced by the outline height.
				if (widthOrigin <= 0)
				{
					widthOrigin = heightOrigin;
				}
				PrinterFontInfo printerFontInfo = this.PrinterInfo.GetFont(this.PrinterFontNo);
				PrinterFontFamilyInfo printerFontFamilyInfo = printerFontInfo.FontFamily;
				// Integer division truncates: a minimum outline size of 25 gives 12.
				int sizeMin2 = printerFontFamilyInfo.OutlineSizeMin / 2;

				// 最終の調整に使う幅
				int widthEnd = this.WidthDot + adjustedWidht;

				// 最低限の幅
				int minimumWidth = sizeMin2 * length;
				// Example: half-minimum 12, length 5 and adjustDot 4 give a lower bound of 12 * 5
				// + 4 = 64 dots.
				int widthOnce = minimumWidth + adjustDot;
				// Bold and italic extras apply only to scalable fonts. Bold adds to the lower
				// bound 5 percent of the half-minimum size converted by PtToEvenDot, rounded up.
				// The detail-dialog flags tell whether bold was just toggled: the target then
				// gains 5 percent of the outline width when bold is now on, and loses it when bold
				// is now off.
				if (this.IsScalableFont) // フォントが不定幅のみ
				{
					if (this.Bold)
					{
						widthOnce += (int)(System.Math.Ceiling((double)(basicInfo.PtToEvenDot((float)sizeMin2)) * 0.05));
						if (this.IsChangedDetailDialogBold)
						{
							widthEnd += (int)(System.Math.Ceiling((double)(basicInfo.PtToEvenDot(widthOrigin)) * 0.05));
						}
					}
					else
					{
						if (this.IsChangedDetailDialogBold)
						{
							widthEnd -= (int)(System.Math.Ceiling((double)(basicInfo.PtToEvenDot(widthOrigin)) * 0.05));
						}
					}
					// The italic slant is ceil(sin(ItalicAngleRadian) times the outline height in
					// even dots). If italic was toggled, mIsChangedDetailDialogItalicValue holds
					// the new state: on raises both bounds, off lowers only the target. If it was
					// not toggled, an italic item raises only the lower bound.
					if (this.IsChangedDetailDialogItalic)
					{
						if (this.mIsChangedDetailDialogItalicValue)
						{
							widthOnce += (int)(System.Math.Ceiling(System.Math.Sin(ItalicAngleRadian) * basicInfo.PtToEvenDot(heightOrigin)));
							widthEnd += (int)(System.Math.Ceiling(System.Math.Sin(ItalicAngleRadian) * basicInfo.PtToEvenDot(heightOrigin)));
						}
						else
						{
							widthEnd -= (int)(System.Math.Ceiling(System.Math.Sin(ItalicAngleRadian) * basicInfo.PtToEvenDot(heightOrigin)));
						}
					}
					else
					{
						if (this.Italic)
						{
							widthOnce += (int)(System.Math.Ceiling(System.Math.Sin(ItalicAngleRadian) * basicInfo.PtToEvenDot(heightOrigin)));
						}
					}
				}

				// 最終の補正
				if (this.UseRectangleAdjust)
				{
					// Switching UseRectangleAdjust on in the dialog adds the current
					// RectangleAdjustDot to the target.
					if (this.IsChangedDetailDialogUseRectangleAdjust)
					{
						widthEnd += this.RectangleAdjustDot;
					}
				}
				else
				{
					// Switching it off in the dialog subtracts the RectangleAdjust value read
					// straight from the file item.
					if (this.IsChangedDetailDialogUseRectangleAdjust)
					{
						int lastRectangleAdjustDot = ((LayoutFileItemField)this.mLayoutFileItem).RectangleAdjust;
						widthEnd -= lastRectangleAdjustDot;
					}
				}

				// A target below the lower bound is raised to it. The exception is thrown only
				// when the width before this call was already below the bound, and only after the
				// raised width has been written. Example: bound 64 with width 50 writes 64 and
				// throws, while width 70 lowered to a target of 60 by a bold toggle writes 64
				// without an error.
				if (widthEnd < widthOnce)
				{
					bool isUnderLimitationBefore = (this.WidthDot < widthOnce) ? true : false;

					// 最低限の長さにする
					this.SetFieldValue(transaction, this.mLayoutFileItem, "Width", widthOnce);

					// The message text depends on whether the change came from dragging or from a
					// property edit.
					if (isUnderLimitationBefore)
					{
						string errMessage = ErrorMessage.WidthReductionForAreaUnderMinByChangeProperty;
						if (this.IsDragging)
						{
							errMessage = ErrorMessage.WidthReductionForAreaUnderMinByDragging;
						}
						throw new System.InvalidOperationException(errMessage);
					}
				}
				else
				{
					// Otherwise the corrected target is written; with no toggles and no adjust
					// difference it equals the current width.
					this.SetFieldValue(transaction, this.mLayoutFileItem, "Width", widthEnd);
				}
			}
		}

		// 文字エリアの算出に使用するフォント情報を取得します。
		public float WidthReductionForFontSize(float outlineWidth)
		{
			// Returns the outline width in points to use for the text area. The argument comes
			// back unchanged when AutoWidthReduction is off or the text fits. The estimate is half
			// the outline width in even dots for each byte of the design-mode text, plus bold and
			// italic extras. It is compared with the frame width less RectangleAdjustDot.
			if (this.AutoWidthReduction)
			{
				PrinterInfos.PrinterBasicInfo basicInfo = this.PrinterInfo.BasicInfo;
				// Length is the byte count of the Design-mode edited text in the item's encoding;
				// empty text falls back to the field name, as in WidthReductionForArea.
				int length = this.Encoding.GetByteCount(this.GetEditField(LayoutItem.EditMode.Design).Text);
				if (length <= 0)
				{
					length = this.Encoding.GetByteCount(Edit.EditField.GetFieldName(this));
				}
				float widthOrigin = this.PrinterFontOutlineWidth;
				float heightOrigin = this.PrinterFontOutlineHeight;
				if (widthOrigin <= 0)
				{
					widthOrigin = heightOrigin;
				}
				int rectangleAdjustDot = this.RectangleAdjustDot;
				// Example: if PtToEvenDot gives 48 for the outline width, each byte counts 24 dots
				// and 10 bytes estimate 240 dots; bold adds ceil(48 * 0.05) = 3.
				int widthOnce = (basicInfo.PtToEvenDot(widthOrigin) / 2) * length;
				if (this.Bold) // 太字は0.05
				{
					widthOnce += (int)(System.Math.Ceiling((double)(basicInfo.PtToEvenDot(widthOrigin)) * 0.05));
				}
				if (this.Italic) // 傾いた分で文字が欠ける
				{
					widthOnce += (int)(System.Math.Ceiling(System.Math.Sin(ItalicAngleRadian) * basicInfo.PtToEvenDot(heightOrigin)));
				}
				// Only an estimate wider than the usable width changes the size. In that case the
				// item's own outline width is returned, not the argument, unless a printer font
				// gets a smaller size from GetWidthReductionPrinterFontSize.
				if (widthOnce > (this.WidthDot - rectangleAdjustDot))
				{
					// 枠の幅に収まるフォントサイズを求める
					bool isPrinterFont = (this.FontType == FontTypes.PrinterFont);

					PrinterInfo printerInfo = this.PrinterInfo;
					if (printerInfo != null)
					{
						// プリンタフォント印刷対象
						if (isPrinterFont)
						{
							int fontNo = this.PrinterFontNo;
							PrinterFontInfo printerFontInfo = printerInfo.GetFont(fontNo);

							int widthAdjustMax = (this.WidthDot) - rectangleAdjustDot;

							// The reduced size is computed in dots from the usable width, the
							// even-dot width and height and the byte length, then turned back into
							// points.
							widthOrigin = basicInfo.DotToPt(
								GetWidthReductionPrinterFontSize(printerFontInfo, widthAdjustMax, basicInfo.PtToEvenDot(widthOrigin), basicInfo.PtToEvenDot(heightOrigin), length));

							// 最小フォントへ制限
							int minFontSize = printerFontInfo.FontFamily.OutlineSizeMin;
							if (this.IsScalableFont)
							{
								minFontSize = ScalableFontSizeMin;
							}
							// The floor is the family's minimum outline size, or
							// ScalableFontSizeMin for scalable fonts. It is passed through
							// DotToPt, so it is taken as a dot value before the comparison in
							// points.
							if (widthOrigin < basicInfo.DotToPt(minFontSize))
							{
								widthOrigin = basicInfo.DotToPt(minFontSize);
							}
						}
					}
					return widthOrigin;
				}
			}
			return outlineWidth;
		}

		#region LineFeedPitch

		/// <summary>
		/// Always true, so the pitch is editable whatever the font, device or break settings.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool IsEnabledLineFeedPitch
		{
			get
			{
				return true;  // 無条件で有効
			}
		}

		/// <summary>
		/// Line pitch shown in the configured unit of length and stored in dots. The setter
		/// compares in display units and converts to dots with the same unit. It validates the dot
		/// value through PropertyInputCheck, together with the unit, before writing.
		/// </summary>
		[LocalizedCategory("DisplayNameTextCategoryLineFeed")]
		[LocalizedDisplayName("DisplayNameTextLineFeedPitch")]
		[System.ComponentModel.DefaultValue(typeof(decimal), "0")]
		public decimal LineFeedPitch
		{
			get
			{
				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				int dot = layoutItem.LineFeedPitch;
				decimal value = ConvertMeasureTypeFromDot(dot, LibraryConfiguration.Default.UnitOfLength);
				return value;
			}
			set
			{
				decimal lastValue = this.LineFeedPitch;
				if (lastValue != value)
				{
					LayoutUndoTransaction transaction = this.StartTransaction();
					try
					{
						MeasureTypes measureType = LibraryConfiguration.Default.UnitOfLength;
						int newValue = ConvertMeasureTypeToDot(value, measureType);
						System.ComponentModel.PropertyDescriptor propertyDescriptor =
							TypeDescriptorUtility.GetProperty(this, "LineFeedPitch", false);
						PropertyInputCheck.CheckInputLineFeedPitch(newValue, this, measureType, propertyDescriptor);
						this.SetFieldValue(transaction, this.mLayoutFileItem, "LineFeedPitch", newValue);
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
		/// Line pitch in points from the stored dots, rounded to one decimal with midpoints away
		/// from zero, so 3.25 pt shows as 3.3. Getter and setter both throw
		/// InvalidOperationException without PrinterInfo. The setter converts with PtToDot and
		/// writes the same stored LineFeedPitch field that LineFeedPitch uses.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public decimal LineFeedPitchPt
		{
			get
			{
				PrinterInfo printerInfo = this.PrinterInfo;
				if (printerInfo == null)
				{
					throw new System.InvalidOperationException(ErrorMessage.PrinterInfoDoesntExist);
				}

				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				int dot = layoutItem.LineFeedPitch;
				float pt = printerInfo.BasicInfo.DotToPt(dot);
				decimal value = (decimal)(Math.Round(pt, 1, MidpointRounding.AwayFromZero));
				return value;
			}
			set
			{
				decimal lastValue = this.LineFeedPitchPt;
				if (lastValue != value)
				{
					LayoutUndoTransaction transaction = this.StartTransaction();
					try
					{
						PrinterInfo printerInfo = this.PrinterInfo;
						if (printerInfo == null)
						{
							throw new System.InvalidOperationException(ErrorMessage.PrinterInfoDoesntExist);
						}

						int newValue = printerInfo.BasicInfo.PtToDot((float)value);
						System.ComponentModel.PropertyDescriptor propertyDescriptor =
							TypeDescriptorUtility.GetProperty(this, "LineFeedPitchPt", false);
						PropertyInputCheck.CheckInputLineFeedPitchPt(newValue, this, propertyDescriptor);
						this.SetFieldValue(transaction, this.mLayoutFileItem, "LineFeedPitch", newValue);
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
		/// Pitch used to measure and draw the text. It is the stored dots plus twice
		/// PrinterFontHeight when the effective type is CharacterWrap, the item is not area-defined
		/// for the command, and the device does not declare equal wrap and Pz pitches. Example:
		/// stored 10 with font height 24 gives 58. A null device adds nothing.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int LineFeedPitchDot
		{
			get
			{
				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				int dot = layoutItem.LineFeedPitch;

				InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
				if ((inputDeviceInfo != null) &&
					// 文字幅＝行間隔仕様の機種では補正しない
					!inputDeviceInfo.FormatInfo.CharacterWrapLineFeedPitchEqualsPzLineFeedPitch &&
					// 「任意の場所に印字」に設定している場合にはエリア指定は発生しないので考慮しない、変更しない
					!this.IsAreaDefinedForCommand &&
					// 文字折返しの補正値を入れる
					(this.LineFeedType == LineFeedTypes.CharacterWrap))
				{
					dot += 2 * this.PrinterFontHeight;
				}

				return dot;
			}
		}

		/// <summary>
		/// Pitch for the printer command: the stored dots plus twice PrinterFontHeight under
		/// CharacterWrap when the item is not area-defined. Unlike LineFeedPitchDot, there is no
		/// device condition.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int LineFeedPitchDotCommand
		{
			get
			{
				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				int dot = layoutItem.LineFeedPitch;
				if (!this.IsAreaDefinedForCommand)
				{
					// 文字折返しの補正値を入れる
					if (this.LineFeedType == LineFeedTypes.CharacterWrap)
					{
						dot += 2 * this.PrinterFontHeight;
					}
				}
				return dot;
			}
		}

		/// <summary>
		/// Upper pitch limit: the printer's maximum, reduced by twice PrinterFontHeight under
		/// CharacterWrap, or when LorveVel compatibility editing is on and the font is outline or
		/// the editing is available. Example: maximum 200 with font height 24 gives 152, so a
		/// stored pitch at the limit plus the 48-dot correction reaches exactly 200. Throws without
		/// PrinterInfo.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int LineFeedPitchDotMax
		{
			get
			{
				PrinterInfo printerInfo = this.PrinterInfo;
				if (printerInfo == null)
				{
					throw new System.InvalidOperationException(ErrorMessage.PrinterInfoDoesntExist);
				}
				int dot = printerInfo.ModificationInfo.LineFeedPitchMax;
				
				if (this.LineFeedType == LineFeedTypes.CharacterWrap
				|| ((this.IsOutlineFont || this.IsEnabledTextEditingForLorveVelCompatibility) && this.TextEditingForLorveVelCompatibility))
				{
					// 文字折返しの補正値を入れる
					dot -= 2 * this.PrinterFontHeight;
				}

				return dot;
			}
		}

		/// <summary>
		/// The lower limit is negative: for font height 24 it is -48, the stored pitch at which
		/// adding the twice-height correction gives 0.
		/// </summary>
		[System.ComponentModel.Browsable(false)]

		public int LineFeedPitchDotMin
		{
			get
			{
				return -(2 * this.PrinterFontHeight);
			}
		}

		/// <summary>
		/// LineFeedPitchDotMax in points without rounding; the LineFeedType setter clamps
		/// LineFeedPitchPt to it.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public decimal LineFeedPitchPtMax
		{
			get
			{
				PrinterInfo printerInfo = this.PrinterInfo;
				if (printerInfo == null)
				{
					throw new System.InvalidOperationException(ErrorMessage.PrinterInfoDoesntExist);
				}
				
				return (decimal)(printerInfo.BasicInfo.DotToPt(this.LineFeedPitchDotMax));
			}
		}

		/// <summary>
		/// LineFeedPitchDotMin in points without rounding; throws without PrinterInfo.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public decimal LineFeedPitchPtMin
		{
			get
			{
				PrinterInfo printerInfo = this.PrinterInfo;
				if (printerInfo == null)
				{
					throw new System.InvalidOperationException(ErrorMessage.PrinterInfoDoesntExist);
				}

				return (decimal)(printerInfo.BasicInfo.DotToPt(this.LineFeedPitchDotMin));
			}
		}

		/// <summary>
		/// Extra pitch passed to DCText and GetTextExtent alongside LineFeedPitchDot. On devices
		/// whose wrap pitch differs from the Pz pitch, it is twice PrinterFontHeight only for
		/// area-defined commands, so under CharacterWrap the correction lands in exactly one of the
		/// two pitches. Elsewhere, including with a null device, it is 0 for a Windows font without
		/// area definition and twice PrinterFontHeight in all other cases.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int AdditionalLineFeedPitchDot
		{
			get
			{
				int dot;
				if (this.InputDeviceInfo != null && 
					// 文字幅＝行間隔でない場合
					!this.InputDeviceInfo.FormatInfo.CharacterWrapLineFeedPitchEqualsPzLineFeedPitch)
				{
					if (this.IsAreaDefinedForCommand)
					{
						dot = 2 * this.PrinterFontHeight;
					}
					else
					{
						dot = 0;
					}
				}
				else if(this.FontType == FontTypes.WindowsFont && this.IsAreaDefinedForCommand==false)
				{
					dot = 0;
				}
				else
				{
					// 常に文字折返しの補正値を入れる
					dot = 2 * this.PrinterFontHeight;
				}
				return dot;
			}
		}
		#endregion

		/// <summary>
		/// Marks the item as printed only in the dump modes; read false while
		/// IsEnabledPrintableOnlyWhenDump fails. When it is on, IsPrintableItem refuses other modes
		/// and GetDrawingColor gives NoPrintColor outside dump modes. The item is also kept out of
		/// input, reference, display, print-history and condition-table roles, and may only
		/// reference fields that are valid as dump input defaults.
		/// </summary>
		[LocalizedDisplayName("DisplayNameTextPrintableOnlyWhenDump")]
		[System.ComponentModel.TypeConverter(typeof(BoolTypeConverter))]
		[System.ComponentModel.DefaultValue(false)]
		public bool PrintableOnlyWhenDump
		{
			get
			{
				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				bool result = layoutItem.PrintableOnlyWhenDump;

				if (result && this.IsEnabledPrintableOnlyWhenDump == false)
				{
					result = false;
				}

				return result;
			}
			set
			{
				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				bool lastValue = layoutItem.PrintableOnlyWhenDump;
				if (lastValue != value)
				{
					LayoutUndoTransaction transaction = this.StartTransaction();
					try
					{
						this.SetFieldValue(transaction, this.mLayoutFileItem, "PrintableOnlyWhenDump", value);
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
		/// Dump-only printing is refused when the device has neither preview nor any test-print
		/// sheets, for Input items, and for items that are not printable; a null device skips the
		/// first test.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool IsEnabledPrintableOnlyWhenDump
		{
			get
			{
				bool enabled = true; // 項目共通判定

				if (enabled)
				{
					// プレビューもテスト印刷もできない場合は除外
					InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
					if (inputDeviceInfo != null)
					{
						InputDeviceFunctionInfo functionInfo = inputDeviceInfo.FunctionInfo;
						if ((!functionInfo.IsAvailablePreview)
						&& (functionInfo.TestPrintSheetCountMax <= 0))
						{
							enabled = false;
						}
					}
				}

				// 入力項目はNG
				if (enabled)
				{
					if ((this.DataType == DataTypes.Input))
					{
						enabled = false;
					}
				}

				// 印刷対象外はNG
				if (enabled)
				{
					if (!this.Printable)
					{
						enabled = false;
					}
				}

				return enabled;
			}
		}

		#region 桁下げ

		/// <summary>
		/// Minimum number of lines for height adjustment, read as 0 unless AutoAdjust is on. A
		/// value of 0 lets IsPrintableItem leave out blank Joined, Input and data-set Text
		/// variable-label items in Preview and TestPrint.
		/// </summary>
		[LocalizedCategory("DisplayNameTextCategoryHeightAdjustment")]
		[LocalizedDisplayName("DisplayNameTextMinimumNumberOfLines")]
		[System.ComponentModel.DefaultValue(0)]
		public int MinimumNumberOfLines
		{
			get
			{
				int result;
				if (this.IsEnabledMinimumNumberOfLines)
				{
					LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
					result = layoutItem.MinimumNumberOfLines;
				}
				else
				{
					result = 0;
				}
				return result;
			}
			set
			{
				LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;
				int lastValue = layoutItem.MinimumNumberOfLines;
				if (lastValue != value)
				{
					LayoutUndoTransaction transaction = this.StartTransaction();
					try
					{
						System.ComponentModel.PropertyDescriptor propertyDescriptor =
							TypeDescriptorUtility.GetProperty(this, "MinimumNumberOfLines", false);
						PropertyInputCheck.CheckInputMinimumNumberOfLines(value, this, propertyDescriptor);

						this.SetFieldValue(transaction, this.mLayoutFileItem, "MinimumNumberOfLines", value);
						this.SetSize();
					}
					finally
					{
						this.CommitTransaction(transaction);
					}
				}
			}
		}

		[System.ComponentModel.Browsable(false)]
		public bool IsEnabledMinimumNumberOfLines
		{
			get
			{
				return this.AutoAdjust;
			}
		}

		/// <summary>
		/// Rectangle adjust can be switched only for printer fonts with no break setting at all,
		/// and only when the base class also allows it.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public override bool IsEnabledUseRectangleAdjust
		{
			get
			{
				return ((this.FontType == FontTypes.PrinterFont)
					&& (this.CharsPerLine == 0) && (!this.AutoLineFeed) && (this.LineFeedString == string.Empty))
					&& base.IsEnabledUseRectangleAdjust;
			}
		}

		/// <summary>
		/// Bold and italic adjustment is off with automatic breaks or with LorveVel compatibility
		/// editing.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public override bool IsAdjustBoldItalic
		{
			get
			{
				return ((!this.AutoLineFeed) && (!this.TextEditingForLorveVelCompatibility));
			}
		}

		/// <summary>
		/// Rectangle adjust takes effect only when all of these hold: printer font, no break
		/// setting, no LorveVel compatibility editing, an alignment other than Even, and
		/// UseRectangleAdjust set. WidthReductionForArea, SetSize and the drawing flag for scalable
		/// fonts all read this.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public override bool IsEnabledRectangleAdjust
		{
			get
			{
				return
					(this.FontType == FontTypes.PrinterFont) // プリンターフォント
					&& (this.CharsPerLine == 0) && (!this.AutoLineFeed) && (this.LineFeedString == string.Empty) // 文字数、自動改行
					&& (!this.TextEditingForLorveVelCompatibility) // 互換用の非補正
					&& (this.HorizontalAlignment != HorizontalAlignmentTypes.Even) // 横位置（均等はNG）
					&& (this.UseRectangleAdjust); // 詳細設定
			}
		}

		/// <summary>
		/// LorveVel compatibility editing is offered only with printer area definition and a
		/// printer font; a null PrinterInfo gives false.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public override bool IsEnabledTextEditingForLorveVelCompatibility
		{
			get
			{
				if (this.PrinterInfo == null)
				{
					return false;
				}

				bool available
					= this.PrinterInfo.ModificationInfo.IsAvailableAreaDefinition
					&& this.FontType == FontTypes.PrinterFont;
					// Compatibility editing also needs no chars-per-line, no automatic breaks, no
					// break string and a font that is not outline.
					available &= (this.CharsPerLine == 0) && (!AutoLineFeed) && (LineFeedString == string.Empty) && (!IsOutlineFont); // 文字列補正を有効（文字数、自動改行、アウトライン）
				return available;
			}
		}

		#endregion

		/// <summary>
		/// 参照先の外部文字識別キーを取得します。
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public IList<EditExCharInfo> ReferencedExCharInfos
		{
			// Starts the recursive collection with no visited list, so each read builds a fresh
			// one.
			get
			{
				IList<EditExCharInfo> result = this.GetReferencedExCharInfos(null);
				return result;
			}
		}

		/// <summary>
		/// False for Text items. Otherwise true when font embedding applies to a Windows font, or
		/// when the device supports character wrap and a printer font uses CharacterWrap with
		/// automatic breaks. A null device leaves only the embedding case.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool IsLineFeedEditingOnDevice
		{
			get
			{
				bool result;
				if (this.DataType == DataTypes.Text)
				{
					result = false;
				}
				else
				{
					FontTypes lFontType = this.FontType;
					LayoutSettings layoutSettings = this.Settings;
					bool embedding;
					if (layoutSettings == null)
					{
						embedding = false;
					}
					else
					{
						embedding = layoutSettings.FontEmbedding && (lFontType == FontTypes.WindowsFont);
					}

					InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
					bool available;
					if (inputDeviceInfo == null)
					{
						available = false;
					}
					else
					{
						// プリンタフォントで自機で改行設定ありの場合が対象
						available =
							inputDeviceInfo.ExtendedCommandInfo.IsAvailableCharacterWrap
						&& (this.LineFeedType == LineFeedTypes.CharacterWrap)
						&& (lFontType == FontTypes.PrinterFont) && this.AutoLineFeed;
					}

					result = embedding || available;
				}
				return result;
			}
		}
		/// <summary>
		/// Decides printability for the mode on top of the base rules. Outside the dump modes a
		/// dump-only item is never printable. After that, by data type, items without usable
		/// content are dropped. Variable-label items whose minimum line count is 0 are also dropped
		/// in Preview and TestPrint when their content is blank.
		/// </summary>
		public override bool IsPrintableItem(LayoutItem.EditMode mode)
		{
			bool isOk = true;
			LayoutItemField dataSourceField;
			PresetTableDefinition presetTableDefinition;
			bool validScan;
			string value;

			// 印刷対象外項目
			if (isOk)
			{
				switch (mode)
				{
					case LayoutItem.EditMode.DumpPreview:
					case LayoutItem.EditMode.DumpPrint:
						break;
					default:
						isOk = !this.PrintableOnlyWhenDump;
						break;
				}
			}

			if (isOk)
			{
				switch (this.DataType)
				{
					// A reference to a Text field with no preset table and empty text is not
					// printable; a null reference defers to the base rule.
					case DataTypes.Reference:
						dataSourceField = this.ReferenceField;
						if (dataSourceField == null)
						{
							isOk = base.IsPrintableItem(mode);
						}
						else
						{
							presetTableDefinition = dataSourceField.PresetTableDefinition;
							if (dataSourceField.DataType == DataTypes.Text
							&& presetTableDefinition == null
							&& string.IsNullOrEmpty(dataSourceField.Text))
							{
								// 有効なデータではない場合は印刷対象にしない
								isOk = false;
							}
							else
							{
								isOk = base.IsPrintableItem(mode);
							}
						}
						break;
					case DataTypes.Joined:
						isOk = base.IsPrintableItem(mode);
						if (isOk && this.IsVariableLabel && this.IsEnabledMinimumNumberOfLines
						&& this.MinimumNumberOfLines == 0
						&& this.JoinField != null)
						{
							// The loop stops at the first join field with non-blank text, which
							// makes the item printable. A blank field sets false in Preview and
							// TestPrint and true in other modes, so in those two modes the item
							// prints only if some join field has text. Null fields are skipped,
							// and if all are null the base result stays.
							validScan = false;
							foreach (LayoutItemField field in this.JoinField)
							{
								if (validScan)
								{
									break;
								}
								if (field != null)
								{
									value = field.GetEditField(mode).Text;
									if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
									{
										if (mode == LayoutItem.EditMode.Preview
										|| mode == LayoutItem.EditMode.TestPrint)
										{
											isOk = false;
										}
										else
										{
											isOk = true;
										}
									}
									else
									{
										isOk = true;
										validScan = true;
									}
								}
							}
						}
						break;
					case DataTypes.Input:
						{
							isOk = base.IsPrintableItem(mode);
							// Input items with a blank InputValue are dropped in Preview and
							// TestPrint only.
							if (isOk && this.IsVariableLabel && this.IsEnabledMinimumNumberOfLines
							&& this.MinimumNumberOfLines == 0
							&& (string.IsNullOrEmpty(this.InputValue) || this.InputValue.Trim().Length == 0))
							{
								if (mode == LayoutItem.EditMode.Preview
								|| mode == LayoutItem.EditMode.TestPrint)
								{
									// 入力が無い場合は、印刷しない
									isOk = false;
								}
							}
						}
						break;
					case DataTypes.Text:
						if (this.Length <= 0)
						{
							isOk = false;
						}
						else if (string.IsNullOrEmpty(this.Text) && (this.Filling == FillingTypes.NotFill))
						{
							// 空の場合は、データセットに限って印刷対象とする
							isOk = this.Printable && this.DataSet;
							if (isOk && this.IsVariableLabel && this.IsEnabledMinimumNumberOfLines
							&& this.MinimumNumberOfLines == 0
							&& (string.IsNullOrEmpty(this.DataSetText) || this.DataSetText.Trim().Length == 0))
							{
								if (mode == LayoutItem.EditMode.Preview
								|| mode == LayoutItem.EditMode.TestPrint)
								{
									// 現在値が空文字の場合は、印刷しない
									isOk = false;
								}
							}
						}
						else
						{
							isOk = base.IsPrintableItem(mode);
						}
						break;
					default:
						isOk = base.IsPrintableItem(mode);
						break;
				}
			}

			return isOk;
		}

		/// <summary>
		/// Draws the item at its own origin: background fill, then the text through DCText, then
		/// the frame in Design mode. It records an error or warning in mLastDrawingMessage. It
		/// returns the background and text colors plus an explanatory string for blank items.
		/// </summary>
		public override DrawResult DrawItem(Graphics g, LayoutItem.EditMode mode, int page)
		{
			// 相対位置の参照が循環していないかを確認する
			List<LayoutItem> items = new List<LayoutItem>();
			// The relative-position reference must not be circular: the item named by
			// UnderlyingObject is checked against a list that starts with this item.
			items.Add(this);
			LayoutItem baseReference = this.LayoutFinder.GetLayoutItem(this.UnderlyingObject);
			bool referenceValidation = LayoutItem.IsUseRelativePositionNotReferenceCircular(baseReference, items);

			// Coordinates are local: X and Y are zeroed here, and the Graphics transform is reset
			// before drawing.
			System.Drawing.Rectangle baseRectangle = this.Rectangle;
			baseRectangle.X = 0;
			baseRectangle.Y = 0;

			EditText editText = (EditText)this.GetEditField(mode, page);
			bool printable = this.Printable;
			bool rightOutOfSheet;
			bool bottomOutOfSheet;
			// These flags are true when no boundary error applies. The error branches below fire
			// on false, and a non-printable item, or one with no section, gets true.
			if (printable)
			{
				rightOutOfSheet = this.IsInSheet(false, mode);
				bottomOutOfSheet = this.IsInSheet(true, mode);
			}
			else
			{
				rightOutOfSheet = true;
				bottomOutOfSheet = true;
			}

			int sectionNo = this.Section;
			bool rightOutOfSection;
			bool bottomOutOfSection;
			if (sectionNo >= 0 && printable != false)
			{
				rightOutOfSection = this.IsInSection(sectionNo, false);
				bottomOutOfSection = this.IsInSection(sectionNo, true);
			}
			else
			{
				rightOutOfSection = true;
				bottomOutOfSection = true;
			}

			// 文字色
			Color textColor = this.GetDrawingColor(mode, editText.Result);

			// 外枠を出ているか
			if (!rightOutOfSheet || !bottomOutOfSheet
			|| !rightOutOfSection || !bottomOutOfSection
			|| !referenceValidation) // もしくは相対位置参照先がない場合
			{
				// Boundary or reference problems recolor the text with ErrorColor in Design and
				// Preview only; other modes keep the normal color.
				switch (mode)
				{
					case LayoutItem.EditMode.Design:
					case LayoutItem.EditMode.Preview:
						// 外枠エラー
						textColor = this.ErrorColor;
						break;
				}
			}

			string text;

			// NoData draws no text, but the background and the Design frame are still drawn.
			if (editText.Result == Edit.EditField.EditResultType.NoData)
			{
				// 未編集の場合は空の文字とする
				text = string.Empty;
			}
			else
			{
				text = editText.Text;

				// For area-defined free-size items the text is measured and compared with the
				// frame height, or with the frame width for vertical text. If it overflows and
				// AutoAdjust is on, the drawing rectangle's height is set to the text height.
				bool freeAdjustable = this.IsAreaDefined && this.FreeSize;
				if (freeAdjustable)
				{
					bool isVertical = this.FontVertical;

					// テキスト
					Size textExtent = this.GetTextExtent(text, true, editText);

					if (isVertical)
					{
						freeAdjustable = textExtent.Height > baseRectangle.Width;
					}
					else
					{
						freeAdjustable = textExtent.Height > baseRectangle.Height;
					}

					if (freeAdjustable && this.AutoAdjust)
					{
						freeAdjustable = false;
						// テキストを広げる
						baseRectangle.Height = textExtent.Height;
					}
					else
					{
						// 枠に収まるまで末尾の行を削る
						while (freeAdjustable && text.Length > 0)
						{
							// Otherwise whole lines are cut from the last LF until the rest fits.
							// Example: 'A\nB\nC' in a frame two lines high becomes 'A\nB'. Text
							// that still overflows and has no LF after its first character is
							// cleared.
							int index = text.LastIndexOf('\n');

							// １行の場合は加工しない
							if (index > 0)
							{
								text = text.Substring(0, index);
								textExtent = this.GetTextExtent(text, true, editText);
								if (isVertical)
								{
									freeAdjustable = textExtent.Height > baseRectangle.Width;
								}
								else
								{
									freeAdjustable = textExtent.Height > baseRectangle.Height;
								}
							}
							else
							{
								text = string.Empty;
							}
						}
					}
				}
			}

			// 退避
			GraphicsState gState = g.Save();
			// The saved state is restored in finally, so the caller's transform survives a throw
			// during drawing.
			g.ResetTransform();

			try
			{
				// 背景
				Color backColor = this.BackColor;
				using (Brush brush = new SolidBrush(backColor))
				{
					g.FillRectangle(brush, baseRectangle);
				}

				// 本文
				if (!string.IsNullOrEmpty(text))
				{
					using (DCText dcText = new DCText(g))
					{
						// For printer fonts DCText uses logical height and normal width. The line
						// pitches are the same ones GetTextExtent uses for sizing.
						bool proportional = this.FontType == FontTypes.PrinterFont;
						dcText.Font = this.GetLogFont();
						dcText.TextCharacterExtra = this.CharPitchDotPrinterFontExpansion;
						dcText.LineFeedPitch = this.LineFeedPitchDot;
						dcText.AdditionalLineFeedPitch = this.AdditionalLineFeedPitchDot;
						dcText.UseLogicalHeight = proportional;
						dcText.UseNormalWidth = proportional;
						dcText.BkColor = backColor;
						dcText.TextColor = textColor;

						Rectangle lrectangle;
						// For vertical text, an XFORM rotates by 90 degrees and shifts right by
						// the frame width, so a point (x, y) of the swapped rectangle lands at
						// about (width - y, x) inside the frame.
						if (this.FontVertical)
						{
							// 文字回転
							XFORM xform = new XFORM();
							double angle = 90f / 180f * Math.PI;
							xform.eM11 = (float)Math.Cos(angle);
							xform.eM12 = (float)Math.Sin(angle);
							xform.eM21 = -(float)Math.Sin(angle);
							xform.eM22 = (float)Math.Cos(angle);
							xform.eDx = baseRectangle.Width;
							xform.eDy = 0;
							dcText.Xform = xform;

							// 領域変更
							lrectangle = new Rectangle(baseRectangle.X, baseRectangle.Y, baseRectangle.Height, baseRectangle.Width);
						}
						else
						{
							// 領域はそのまま
							lrectangle = baseRectangle;
						}

						TextFormat format = LayoutItemField.GetTextFormat(this.HorizontalAlignment, this.VerticalAlignment);
						// Automatic breaks draw with word breaking in edit-control style; without
						// them the text is drawn unclipped.
						if (this.AutoLineFeed)
						{
							// 文字列の折り返しを行う
							format |= TextFormat.DT_WORDBREAK | TextFormat.DT_EDITCONTROL;
						}
						else
						{
							// 文字を切り取らない
							format |= TextFormat.DT_NOCLIP;
						}

						Point printerFontDisplacement = this.GetPrinterFontDisplacement();
						// Set for scalable fonts with rectangle adjust enabled and a negative
						// RectangleAdjust, and passed on to DCText.DrawText.
						bool boldReducedReversed = this.IsScalableFont && this.IsEnabledRectangleAdjust && this.RectangleAdjust < 0;
						dcText.DrawText(text, lrectangle, format, printerFontDisplacement, editText.ExCharInfos, boldReducedReversed);
					}
				}

				// 外枠
				if (mode == LayoutItem.EditMode.Design)
				{
					// The frame is drawn inside the saved state, with the transform still reset.
					this.DrawDesignFrame(g, baseRectangle, editText, this);
				}
			}
			finally
			{
				// 元に戻す
				g.Restore(gState);
			}

			// エラー表示
			if (editText.Result == Edit.EditField.EditResultType.Error)
			{
				// An edit error message takes precedence over boundary and circular-reference
				// messages.
				this.mLastDrawingMessage = editText.ErrorMessage;
			}
			else
			{
				// In Design, boundary messages need text with data; a circular reference is
				// reported next, and any other case clears the message.
				if ((!rightOutOfSheet || !bottomOutOfSheet
				|| !rightOutOfSection || !bottomOutOfSection)
				&& mode == LayoutItem.EditMode.Design
				&& editText.Result != Edit.EditField.EditResultType.NoData)
				{
					// 外枠エラー
					this.mLastDrawingMessage = this.GetOutOfSheetMessage(rightOutOfSheet, bottomOutOfSheet, rightOutOfSection, bottomOutOfSection);
				}
				else if (!referenceValidation && mode == LayoutItem.EditMode.Design)
				{
					// 相対位置の参照が循環している場合
					this.mLastDrawingMessage = string.Format(ErrorMessage.UnderlyingObjectReferenceCircular, this.UnderlyingObject);
				}
				else
				{
					this.mLastDrawingMessage = null;
				}
			}

			// 背景色
			Color resultDataSetColor;
			// In Design a data-set item reports DataSetColor; all other cases report BackColor.
			if (mode == LayoutItem.EditMode.Design && this.DataSet)
			{
				resultDataSetColor = this.DataSetColor;
			}
			else
			{
				// 本表示
				resultDataSetColor = this.BackColor;
			}

			// 説明用文字列
			string explain = string.Empty;
			// An edit error with blank text gets the generic error text as its explanation; the
			// text is trimmed before the test, so whitespace counts as blank.
			if (editText.Result == Edit.EditField.EditResultType.Error)
			{
				if (string.IsNullOrEmpty(editText.Text.Trim()))
				{
					// 空文字の場合はエラー文字列を表示する
					explain = Edit.EditField.GetErrorText();
				}
			}
			else
			{
				if (mode == LayoutItem.EditMode.Design
				&& string.IsNullOrEmpty(text.Trim()))
				{
					// 文字項目が空の場合は項目名を表示する
					explain = Edit.EditField.GetFieldName(this);
					// Blank Design items show the field name. The condition groups as (all four
					// flags true) or NoData. When it holds and the reference check passed,
					// NoDataColor replaces any color chosen earlier.
					if (rightOutOfSheet && bottomOutOfSheet
					&& rightOutOfSection && bottomOutOfSection
					|| editText.Result == Edit.EditField.EditResultType.NoData)
					{
						if (referenceValidation)
						{
							textColor = this.NoDataColor;
						}
					}
				}
			}
			return new DrawResult(resultDataSetColor, textColor, explain);
		}

		/// <summary>
		/// Draws a Windows font's text at the origin, using an XFORM from ControlDrawPosition at
		/// rotation 0 with offset -X, -Y, and returns the rectangle DCText.DrawText reports. Unlike
		/// DrawItem it sets no colors, no additional pitch and no displacement. The edit field must
		/// be an EditText, or the cast throws.
		/// </summary>
		public override Rectangle DrawWindowsFont(Graphics g, Edit.EditField edit)
		{
			// 外枠の計算
			Rectangle extent = this.Rectangle;
			Point offset = new Point(-extent.X, -extent.Y);

			// 回転角から新しい座標を作る
			int height = extent.Height;
			int width = extent.Width;
			// ControlDrawPosition can update height and width through ref; the extent then takes
			// those values at origin 0, 0.
			XFORM xform = this.ControlDrawPosition(RotationTypes.Rotation0, offset, ref height, ref width, 100);

			extent.X = 0;
			extent.Y = 0;
			extent.Width = width;
			extent.Height = height;

			string text = edit.Text;

			using (DCText dcText = new DCText(g))
			{
				dcText.Font = this.GetLogFont();
				dcText.TextCharacterExtra = this.CharPitchDotPrinterFontExpansion;
				dcText.LineFeedPitch = this.LineFeedPitchDot;
				dcText.Xform = xform;

				TextFormat format = LayoutItemField.GetTextFormat(this.HorizontalAlignment, this.VerticalAlignment);
				if (this.AutoLineFeed)
				{
					// 文字列の折り返しを行う
					format |= TextFormat.DT_WORDBREAK | TextFormat.DT_EDITCONTROL;
				}
				else
				{
					// 文字を切り取らない
					format |= TextFormat.DT_NOCLIP;
				}

				Point displacement = new Point();
				bool boldReducedReversed = this.IsScalableFont && this.IsEnabledRectangleAdjust && this.RectangleAdjust < 0;
				extent = dcText.DrawText(text, extent, format, displacement, ((EditText)edit).ExCharInfos, boldReducedReversed);
			}

			return extent;
		}

		/// <summary>
		/// Dump modes use the base color; in other modes a dump-only item gets NoPrintColor.
		/// </summary>
		public override Color GetDrawingColor(LayoutItem.EditMode mode, Edit.EditField.EditResultType editResult)
		{
			Color color;

			switch (mode)
			{
				case LayoutItem.EditMode.DumpPreview:
				case LayoutItem.EditMode.DumpPrint:
					color = base.GetDrawingColor(mode, editResult);
					break;
				default:
					if (this.PrintableOnlyWhenDump)
					{
						// 文字そのものが印刷されない色
						color = this.NoPrintColor;
					}
					else
					{
						color = base.GetDrawingColor(mode, editResult);
					}
					break;
			}

			return color;
		}

		/// <summary>
		/// アイテムサイズを再設定します。
		/// </summary>
		/// <param name="excludedItems">相対座標再計算の除外アイテム</param>
		/// <param name="allItems">キャッシュ指定のための一時リスト</param>
		public override IList<LayoutItem> SetSize(LayoutItem.EditMode mode, int page, IList<LayoutItem> excludedItems, bool force, IList<LayoutItem> allItems, bool isRelativeSettingForce)
		{
			IList<LayoutItem> result;

			// Recomputes Width and Height from the edited text when forced, when AutoAdjust and
			// FreeSize are both on (folded into force below), or when the item is not free-size. A
			// free-size item with AutoWidthReduction goes through WidthReductionForArea instead.
			// Variable-label items then update their relative positions, and the result comes from
			// base.SetSizeDestinationItems. The transaction from StartTransactionIfWorking is
			// committed in finally.
			LayoutUndoTransaction transaction = this.StartTransactionIfWorking();
			try
			{
				force = (force || (this.AutoAdjust && this.FreeSize));

				if (force || (this.FreeSize == false))
				{
					string text;
					bool adjustCharPitchToString;
					bool dataSet = false;

					// 編集
					EditText cs = (EditText)this.GetEditField(mode, page);

					// 参照があれば参照先の項目から取る
					LayoutItemField referenceField = this.ReferenceField;
					// The data-set flag comes from the referenced field if there is one. Otherwise
					// it comes from this item, or from its join entries when the item is not
					// data-set itself and has any.
					if (referenceField == null)
					{
						dataSet = this.DataSet;
						if ((!dataSet) && (this.Join != null) && (0 < this.Join.Length))
						{
							dataSet = this.GetIsContainDataSetJoinItem(mode);
						}
					}
					else
					{
						dataSet = referenceField.DataSet;
					}

					// Input results, area-defined items and data-set items are measured from a
					// rebuilt text in which every line is sized to a field length. Other items are
					// measured as edited, with adjustCharPitchToString true.
					if (cs.Result == Edit.EditField.EditResultType.Input || this.IsAreaDefined || dataSet)
					{
						string valueBase;
						int charsPerLines = this.CharsPerLine;
						int requestFieldLength;
						// A positive CharsPerLine replaces FieldLength as the per-line length.
						if (charsPerLines > 0)
						{
							// 文字数指定時にはこちらで文字数を指定する
							requestFieldLength = charsPerLines;
						}
						else
						{
							requestFieldLength = this.FieldLength;
						}
						string[] lines;

						// The split character depends on the mode. ExCommand splits on CR;
						// Command, TestPrint and DumpPrint split on CR for printer fonts and on LF
						// otherwise; other modes split on LF. Example: 'AB\rCD' gives two lines in
						// Command with a printer font, and one line in Design.
						if (mode == LayoutItem.EditMode.ExCommand)
						{
							lines = cs.Text.Split(new char[] { '\r' });
						}
						else if (mode == LayoutItem.EditMode.Command || mode == LayoutItem.EditMode.TestPrint || mode == LayoutItem.EditMode.DumpPrint)
						{
							// プリンタフォントは改行コード【CR】、Windowsフォントは改行コード【LF】
							if (this.FontType == FontTypes.PrinterFont)
								lines = cs.Text.Split(new char[] { '\r' });
							else
								lines = cs.Text.Split(new char[] { '\n' });
						}
						else
						{
							lines = cs.Text.Split('\n');
						}

						valueBase = string.Empty;
						int i;
						int ilen = lines.Length;
						// Each line goes through EditFilling at the per-line length, with NotFill
						// when AutoAdjust and FreeSize are both on and AlignLeftWithSpace
						// otherwise. The lines are joined with LF whatever the split character
						// was.
						for (i = 0; i < ilen; i++)
						{
							if (this.AutoAdjust && this.FreeSize)
							{
								valueBase += Edit.EditField.EditFilling(lines[i], PrinterInfos.FillingTypes.NotFill, requestFieldLength, this.Encoding);
							}
							else
							{
								valueBase += Edit.EditField.EditFilling(lines[i], PrinterInfos.FillingTypes.AlignLeftWithSpace, requestFieldLength, this.Encoding);
							}

							if (i < ilen - 1)
							{
								valueBase += "\n";
							}
						}

						text = valueBase;
						adjustCharPitchToString = false;
					}
					else
					{
						text = cs.Text;
						adjustCharPitchToString = true;
					}

					Size size = this.GetTextExtent(text, adjustCharPitchToString, cs);

					// サイズが取れない場合は項目名で算出する
					if (size.Width == 0 || size.Height == 0)
					{
						// A zero width or height is replaced, dimension by dimension, by the
						// extent of the field name, so empty text still gets a nonzero size when
						// the name has one.
						string fieldName = Edit.EditField.GetFieldName(this);
						Size fieldTextSize = this.GetTextExtent(fieldName, true, cs);
						if (size.Width == 0)
						{
							size.Width = fieldTextSize.Width;
						}
						if (size.Height == 0)
						{
							size.Height = fieldTextSize.Height;
						}
					}

					int newWidth;
					int newHeight;
					// Vertical text swaps the measured dimensions. With AutoAdjust and automatic
					// breaks, the dimension along the line keeps its stored value and only the
					// other one follows the text.
					if (this.FontVertical)
					{
						// 縦書きの場合は幅と高さを入れ替える
						newHeight = size.Width;
						if (this.AutoAdjust && this.AutoLineFeed)
						{
							newHeight = this.mLayoutFileItem.Height;
						}
						newWidth = size.Height;
					}
					else
					{
						newWidth = size.Width;
						if (this.AutoAdjust && this.AutoLineFeed)
						{
							newWidth = this.mLayoutFileItem.Width;
						}
						newHeight = size.Height;

						// Rectangle adjust applies only to horizontal text. A value changed in the
						// detail dialog is added as is. Otherwise a nonzero RectangleAdjustDot
						// inside its dot range is added, and one outside the range is clamped:
						// RectangleAdjustMin or RectangleAdjustMax is assigned and the matching
						// dot bound is added. Example: text width 100, adjust 8 dots, maximum 5
						// dots gives width 105.
						if (this.IsEnabledRectangleAdjust)
						{
							if (this.IsChangedDetailDialogRectangleAdjust)
							{
								// 詳細設定で変更が入っていれば無条件で最新の詳細設定を尊重する
								newWidth = size.Width + this.RectangleAdjustDot;
							}
							else if (this.RectangleAdjustDot != 0)
							{
								int dot = this.RectangleAdjustDot;
								int minDot = this.RectangleAdjustMinDot;
								int maxDot = this.RectangleAdjustMaxDot;

								if (this.RectangleAdjustDot >= this.RectangleAdjustMinDot && this.RectangleAdjustDot <= this.RectangleAdjustMaxDot)
								{
									// 範囲内の場合
									newWidth = size.Width + dot;
								}
								else if (this.RectangleAdjustDot < this.RectangleAdjustMinDot) // 範囲外の場合は最小値・最大値に合わせる
								{
									this.RectangleAdjust = this.RectangleAdjustMin;
									newWidth = size.Width + minDot;
								}
								else
								{
									this.RectangleAdjust = this.RectangleAdjustMax;
									newWidth = size.Width + maxDot;
								}
							}
						}
					}


					// Both values are written through the transaction opened above.
					this.SetFieldValue(transaction, this.mLayoutFileItem, "Width", newWidth);
					this.SetFieldValue(transaction, this.mLayoutFileItem, "Height", newHeight);
				}
				else if (this.FreeSize && this.AutoWidthReduction)
				{
					// 自動縮小の場合は枠の幅を調整する
					this.WidthReductionForArea(transaction);
				}

				// 相対座標が指定してあれば、親アイテムを指定してサイズ調整する
				if (this.IsVariableLabel)
				{
					// Variable-label items pass the finder's user relative items to
					// ResetRelativePositionObject, so relative placement is recomputed after the
					// size change.
					ResetRelativePositionObject(this, this.LayoutFinder.UserRelativeItems, transaction, mode, isRelativeSettingForce);
				}

				result = base.SetSizeDestinationItems(mode, page, excludedItems, allItems);
			}
			finally
			{
				this.CommitTransaction(transaction);
			}

			return result;
		}

		/// <summary>
		/// 指定テキストが占める矩形を取得します。
		/// </summary>
		/// <param name="measurementText">対象テキスト</param>
		/// <param name="adjustCharPitchToString">アイテムサイズの文字数を無視して文字列を利用</param>
		/// <param name="editExChar">外部文字情報</param>
		/// <returns></returns>
		public override Size GetTextExtent(string measurementText, bool adjustCharPitchToString, IEditExChar editExChar)
		{
			// Forwards to the measuring overload with the outline width and height in dots, the
			// character pitch expansion, both line pitches and the vertical flag; DrawItem hands
			// DCText the same pitches.
			return this.GetTextExtent(
				measurementText,
				this.PrinterFontOutlineWidthDot,
				this.PrinterFontOutlineHeightDot,
				this.CharPitchDotPrinterFontExpansion,
				adjustCharPitchToString,
				this.LineFeedPitchDot,
				this.AdditionalLineFeedPitchDot,
				this.FontVertical,
				editExChar
				);
		}

		/// <summary>
		/// Pre-edit result taken from EditText for the given mode.
		/// </summary>
		public override Edit.EditField GetPreEditField(LayoutItem.EditMode mode)
		{
			EditText preEditResult = EditText.GetPreEditResult(this, mode);
			return preEditResult;
		}

		/// <summary>
		/// Without a page, page 1 is used; both overloads edit in TextEditMode.Own.
		/// </summary>
		public override Edit.EditField GetEditField(LayoutItem.EditMode mode)
		{
			EditText editResult = EditText.GetEditResult(this, mode, 1, EditText.TextEditMode.Own);
			return editResult;
		}

		public override Edit.EditField GetEditField(LayoutItem.EditMode mode, int page)
		{
			EditText editResult = EditText.GetEditResult(this, mode, page, EditText.TextEditMode.Own);
			return editResult;
		}

		/// <summary>
		/// 参照文字列の編集結果を取得します。
		/// </summary>
		/// <param name="mode"></param>
		/// <returns></returns>
		public Edit.EditField GetEditFieldReference(LayoutItem.EditMode mode)
		{
			// Same as GetEditField but in TextEditMode.Reference, again with page 1 when no page
			// is given.
			EditText editResult = EditText.GetEditResult(this, mode, 1, EditText.TextEditMode.Reference);
			return editResult;
		}

		public Edit.EditField GetEditFieldReference(LayoutItem.EditMode mode, int page)
		{
			EditText editResult = EditText.GetEditResult(this, mode, page, EditText.TextEditMode.Reference);
			return editResult;
		}

		/// <summary>
		/// レイアウトファイルアイテムを作成します。
		/// </summary>
		/// <returns></returns>
		override protected LayoutFileItem CreateLayoutFileItem()
		{
			// The properties of this class cast mLayoutFileItem to LayoutFileItemText, which
			// relies on this factory.
			return new LayoutFileItemText();
		}

		#region ■　パブリックメソッド

		/// <summary>
		/// 参照の可否を取得します。
		/// </summary>
		/// <param name="referenceField">参照候補アイテム</param>
		/// <param name="allFields">使用できる参照候補</param>
		/// <returns></returns>
		public override LayoutItemField.ReferenceFieldAllowedTypes IsAllowedReferenceField(LayoutItemField referenceField, LayoutItemField.FieldReferenceTypes fieldReferenceType, IList<LayoutItemField> allFields)
		{
			// Narrows the base decision, refining it only when it says Allowed. Join accepts a
			// Text-typed text item only if it is data-set or has text, refuses split results, and
			// accepts other sources. Reference accepts a fixed list of item types and refuses the
			// rest. Any other reference kind is refused. Binary data items are refused at the end.
			LayoutItemField.ReferenceFieldAllowedTypes allowed = base.IsAllowedReferenceField(referenceField, fieldReferenceType, allFields);

			if (allowed == LayoutItemField.ReferenceFieldAllowedTypes.Allowed)
			{
				switch (fieldReferenceType)
				{
					case LayoutItemField.FieldReferenceTypes.Join:
						// A text item whose data type is not Text keeps the base result.
						if (referenceField is LayoutItemText)
						{
							switch (referenceField.DataType)
							{
								case DataTypes.Text:
									if (referenceField.DataSet || !string.IsNullOrEmpty(referenceField.Text))
									{
										allowed = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
									}
									else
									{
										allowed = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
									}
									break;
							}
						}
						else if (referenceField is LayoutItemSplitResult)
						{
							// 分割値は結合できない
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
						}
						else
						{
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
						}
						break;
					// Reference accepts text, barcode, graphic field, table input, layout number
					// and name, preset number and name, printer number, print quantity, scan
					// data-set and join-field items. Date-time additional values and anything else
					// are refused.
					case LayoutItemField.FieldReferenceTypes.Reference:
						if (referenceField is LayoutItemText)
						{
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
						}
						else if (referenceField is LayoutItemBarcode)
						{
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
						}
						else if (referenceField is LayoutItemGraphicField)
						{
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
						}
						else if (referenceField is LayoutItemTableInput)
						{
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
						}
						else if (referenceField is LayoutItemDateTimeAdditionalValue)
						{
							// 参照元にはできない
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
						}
						else if (referenceField is LayoutItemLayoutNo)
						{
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
						}
						else if (referenceField is LayoutItemLayoutName)
						{
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
						}
						else if (referenceField is LayoutItemPresetNo)
						{
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
						}
						else if (referenceField is LayoutItemPresetName)
						{
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
						}
						else if (referenceField is LayoutItemPrinterNo)
						{
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
						}
						else if (referenceField is LayoutItemPrintQuantity)
						{
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
						}
						else if (referenceField is LayoutItemScanDataSetField)
						{
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
						}
						else if (referenceField is LayoutItemJoinField)
						{
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
						}
						else
						{
							allowed = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
						}

						// 印刷対象外の場合は、参照可能なデフォルトを指定した項目にのみ参照可能とする
						if ((allowed == LayoutItemField.ReferenceFieldAllowedTypes.Allowed) && this.PrintableOnlyWhenDump)
						{
							// A dump-only item may reference a field only if that field and every
							// data source it draws from, found through GetDataSourceFields over
							// allFields, are valid as dump input defaults; the first invalid one
							// refuses.
							List<LayoutItemField> list = new List<LayoutItemField>();
							list.Add(referenceField);
							IList<LayoutItemField> subList = referenceField.GetDataSourceFields(allFields);
							list.AddRange(subList);

							foreach (LayoutItemField item in list)
							{
								if (!item.IsValidDumpInputDefaultValue)
								{
									allowed = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
									break;
								}
							}
						}
						break;
					default:
						allowed = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
						break;
				}
			}

			// バイナリデータは除外
			if ((allowed == LayoutItemField.ReferenceFieldAllowedTypes.Allowed)
				&& (referenceField is LayoutItemBinaryData))
			{
				allowed = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
			}

			return allowed;
		}

		/// <summary>
		/// プリンタを変更する場合の修正を行います。
		/// </summary>
		/// <param name="newDeviceInfo">変更後のプリンタ情報</param>
		public override OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
		{
			// Adapts the item to another printer or input device. When both the printer number and
			// the device type string match, nothing changes and an empty collection is returned.
			// Otherwise the line pitch is rescaled by the head-density ratio, the effective
			// line-feed type is stored, LorveVel-specific adjustments run, and base.ChangePrinter
			// adds its messages, all in one transaction.
			OperationMessageCollection messages = new OperationMessageCollection();

			if ((newDeviceInfo.PrinterInfo.No != this.PrinterNo)
			|| (newDeviceInfo.InputDeviceInfo.DeviceTypeString != this.InputDeviceType))
			{
				LayoutUndoTransaction transaction = this.StartTransaction();
				try
				{
					// 変更前後のヘッド密度
					DeviceInfo baseDeviceInfo = DeviceInfo.GetDeviceInfo(this.PrinterNo, InputDeviceType);
					// These reads happen before base.ChangePrinter, so the densities, the pitch
					// limits and the InputDeviceType checks below use the printer and device the
					// item has on entry.
					float basedensity = baseDeviceInfo.PrinterInfo.BasicInfo.HeadDensity;
					float densityNext = newDeviceInfo.PrinterInfo.BasicInfo.HeadDensity;

					// 変更後の行間隔の範囲
					int nextMin = (int)Math.Round((double)(this.LineFeedPitchDotMin * densityNext / basedensity), 0, MidpointRounding.AwayFromZero);
					// The current pitch limits are scaled to the new density and rounded away from
					// zero. Example: minimum -48 and maximum 152 going from density 8 to 12 give
					// -72 and 228.
					int nextMax = (int)Math.Round((double)(this.LineFeedPitchDotMax * densityNext / basedensity), 0, MidpointRounding.AwayFromZero);

					LayoutFileItemText layoutItem = (LayoutFileItemText)this.mLayoutFileItem;

					// ドット密度の補正を行う
					int newLineFeedPitch = LayoutItem.ChangeDensity(layoutItem.LineFeedPitch, basedensity, densityNext, nextMin, nextMax);
					// On a LorveVel device with a printer font, the rescaled pitch is further
					// lowered by twice the stored PrinterFontHeight.
					if (this.InputDeviceType == "LorveVel"
					&& layoutItem.FontType == FontTypes.PrinterFont)
					{
						// 文字折返しの補正値を差し引く
						newLineFeedPitch -= 2 * layoutItem.PrinterFontHeight;
					}
					this.SetFieldValue(transaction, this.mLayoutFileItem, "LineFeedPitch", newLineFeedPitch);

					// 実効の改行種別を保存する
					if (this.LineFeedType != LineFeedTypes.CompatibilityWindowsFont)
					{
						// The getter's effective type replaces the stored one unless it is
						// CompatibilityWindowsFont, so a forced type becomes the stored choice.
						this.SetFieldValue(transaction, this.mLayoutFileItem, "LineFeedType", this.LineFeedType);
					}

					if (this.InputDeviceType == "LorveVel")
					{
						// On LorveVel, right alignment and right padding for fixed text are reset to
						// Left and NotFill.
						if (layoutItem.HorizontalAlignment == HorizontalAlignmentTypes.Right
						&& (layoutItem.DataType == DataTypes.Text))
						{
							this.SetFieldValue(transaction, this.mLayoutFileItem, "HorizontalAlignment", HorizontalAlignmentTypes.Left);
						}

						if (layoutItem.Filling == FillingTypes.AlignRightWithZero || layoutItem.Filling == FillingTypes.AlignRightWithSpace)
						{
							if (layoutItem.DataType == DataTypes.Text)
							{
								this.SetFieldValue(transaction, this.mLayoutFileItem, "Filling", FillingTypes.NotFill);
							}
						}
					}

					// Base changes run last, and any messages they return are added to this
					// collection.
					OperationMessageCollection preChanged = base.ChangePrinter(newDeviceInfo);
					if (preChanged != null)
					{
						messages.AddRange(preChanged);
					}
				}
				finally
				{
					this.CommitTransaction(transaction);
				}
			}
			return messages;
		}
		#endregion

		/// <summary>
		/// 参照先の外部文字識別キーを取得します。
		/// </summary>
		/// <param name="dataSourceFields">自分自身と外部文字の参照先のリスト。無限ループ防止用</param>
		/// <returns>自分自身の参照する外部文字のリスト</returns>
		private IList<EditExCharInfo> GetReferencedExCharInfos(IList<LayoutItemText> dataSourceFields)
		{
			// Collects the external characters used by this item and by the text items it draws
			// from. ExChar items add their own number. Joined items add each enabled ExChar entry
			// and recurse into enabled FieldCopy entries that are text items. Reference items
			// recurse into a referenced text item. dataSourceFields is the visited list shared
			// down the recursion: this item is added first, and visited items are not entered
			// again, which ends reference cycles.
			System.Collections.Generic.List<EditExCharInfo> referencedExCharList = new System.Collections.Generic.List<EditExCharInfo>();

			if (dataSourceFields == null)
			{
				dataSourceFields = new System.Collections.Generic.List<LayoutItemText>();
			}
			dataSourceFields.Add(this);

			// 自分自身の外部文字を取ります
			switch (this.DataType)
			{
				case DataTypes.ExChar:
					Edit.EditField.EditExChar(this.ExCharNo, this, referencedExCharList);
					break;
				case DataTypes.Joined:
					// The join arrays are indexed up to Join.Length, so JoinEnabled, JoinType,
					// JoinExCharNo and JoinField must each be at least that long.
					int joinLength = this.Join.Length;
					bool[] joinEnabled = this.JoinEnabled;
					JoinTypes[] joinType = this.JoinType;
					int[] joinExCharNo = this.JoinExCharNo;
					LayoutItemField[] joinField = this.JoinField;
					for (int i = 0; i < joinLength; i++)
					{
						if (joinEnabled[i])
						{
							switch (joinType[i])
							{
								case JoinTypes.ExChar:
									Edit.EditField.EditExChar(joinExCharNo[i], this, referencedExCharList);
									break;
								case JoinTypes.FieldCopy:
									LayoutItemText referenceJoinFieldTextItem = joinField[i] as LayoutItemText;
									if (referenceJoinFieldTextItem != null)
									{
										// 参照先で自己参照チェックを行う。
										if (!dataSourceFields.Contains(referenceJoinFieldTextItem))
										{
											IList<EditExCharInfo> exCharInfoList2 = referenceJoinFieldTextItem.GetReferencedExCharInfos(dataSourceFields);
											referencedExCharList.AddRange(exCharInfoList2);
										}
									}
									break;
							}
						}

					}
					break;
				case DataTypes.Reference:
					LayoutItemText referenceFieldTextItem = this.ReferenceField as LayoutItemText;
					if (referenceFieldTextItem != null)
					{
						// 参照先で自己参照チェックを行う。
						if (!dataSourceFields.Contains(referenceFieldTextItem))
						{
							IList<EditExCharInfo> exCharInfoList2 = referenceFieldTextItem.GetReferencedExCharInfos(dataSourceFields);
							referencedExCharList.AddRange(exCharInfoList2);
						}
					}
					break;
			}

			// Entries with ExChar 0 are dropped, and among duplicates by ExChar the first is kept.
			// Each kept entry is recreated from its ExCharNo together with this item, so entries
			// found in referenced items come back tied to this item.
			List<EditExCharInfo> exCharInfoList = new List<EditExCharInfo>();
			foreach (EditExCharInfo exCharInfo in referencedExCharList)
			{
				if (exCharInfo.ExChar != 0)
				{
					bool found = false;
					foreach (EditExCharInfo exCharInfo2 in exCharInfoList)
					{
						if (exCharInfo2.ExChar == exCharInfo.ExChar)
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						EditExCharInfo newExCharInfo = new EditExCharInfo(exCharInfo.ExCharNo, this);
						exCharInfoList.Add(newExCharInfo);
					}
				}
			}
			return exCharInfoList;
		}
	}
}
