/*
 * Exposes the effective font, character-pitch, alignment and filling settings of a field layout
 * item. Each getter reads the stored LayoutFileItemField value only when the matching IsEnabled*
 * check allows it, and otherwise falls back to a default, the reference field's value, or a
 * printer-specific override. Most setters share one pattern: compare with the old value, open an
 * undo transaction, write through SetFieldValue, call SetSize where layout can change, and commit
 * in a finally block. Alignment and filling are linked, so HorizontalAlignmentForGui writes both
 * in one transaction. The *ForCommand properties map alignments across axes when text is vertical.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Xml.Serialization;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;

namespace DalleTro.Elements
{
	/// <summary>
	/// Abstract class of item of field.
	/// </summary>
	public abstract partial class LayoutItemField : LayoutItem
	{
		#region Field/Property
		#region Font$
		#region Property
		#region Underline
		/// <summary>
		/// Property that acquires whether to be able to use the underline.
		/// </summary>
		[Browsable(false)]
		public bool IsEnabledUnderline
		{
			// Underline support depends only on the font type: Windows fonts defer to
			// IsEnabledFontUnderline, and every other type reports false.
			get
			{
				bool ret;
				switch (FontType)
				{
					#region WindowsFont
					case FontTypes.WindowsFont:
						ret = IsEnabledFontUnderline;
						break;
					#endregion
					#region PrinterFont
					// Printer fonts fall through to the default branch, so they can never be
					// underlined here.
					case FontTypes.PrinterFont:
					#endregion
					#region Default
					default:
						ret = false;
						break;
					#endregion
				}
				return ret;
			}
		}
		#endregion
		#endregion
		#endregion
		#region PrinterFont$
		#region Property
		#region Proportional
		/// <summary>
		/// Property that acquires and sets a value whether to be proportional.
		/// <para>true: Proportional, false: Fixed</para>
		/// </summary>
		[Browsable(false)]
		public bool Proportional
		{
			// The stored PrinterFontProportional value surfaces only for printer fonts; any other
			// font type reads as fixed pitch (false).
			get
			{
				bool ret;
				switch (FontType)
				{
					#region PrinterFont
					case FontTypes.PrinterFont:
						ret = PrinterFontProportional;
						break;
					#endregion
					#region WindowsFont
					case FontTypes.WindowsFont:
					#endregion
					#region Default
					default:
						ret = false;
						break;
					#endregion
				}
				return ret;
			}
			// For non-printer font types the assignment is dropped silently, with no exception and
			// no stored change.
			set
			{
				switch (FontType)
				{
					#region PrinterFont
					case FontTypes.PrinterFont:
						PrinterFontProportional = value;
						break;
					#endregion
					#region WindowsFont
					case FontTypes.WindowsFont:
					#endregion
					#region Default
					default:
						break;
					#endregion
				}
			}
		}
		#endregion
		#region IsEnabledProportional
		/// <summary>
		/// Property that acquires whether to be able to set proportional.
		/// </summary>
		[Browsable(false)]
		public bool IsEnabledProportional
		{
			get
			{
				// Only printer fonts defer to IsEnabledPrinterFontProportional; Windows fonts and
				// unknown types cannot set proportional.
				bool ret;
				switch (FontType)
				{
					#region PrinterFont
					case FontTypes.PrinterFont:
						ret = IsEnabledPrinterFontProportional;
						break;
					#endregion
					#region WindowsFont
					case FontTypes.WindowsFont:
					#endregion
					#region Default
					default:
						ret = false;
						break;
					#endregion
				}
				return ret;
			}
		}
		#endregion
		#endregion
		#endregion
		#region Property(Other)
		#region CharacterSetTypes
		/// <summary>
		/// Property that acquires fonts character set.
		/// </summary>
		[LocalizedCategory("DisplayNameFieldCategoryFont")]
		[LocalizedDisplayName("DisplayNameFieldFontCharset")]
		[LocalizedDescription("DisplayDescriptionFontCharset"), DefaultValue(FontCharSetTypes.Default), PropertyOrder(52)]
		[ExternalParameterCondition(EditMode.Design)]
		public virtual Files.FontCharSetTypes FontCharset
		{
			// When font embedding is on, the getter always reports Default whatever is stored; a
			// null Settings counts as embedding off.
			get
			{
				Files.FontCharSetTypes ret;
				if (Settings?.FontEmbedding == true) ret = Files.FontCharSetTypes.Default;
				else ret = ((LayoutFileItemField)mLayoutFileItem).FontCharset;
				return ret;
			}
			// The setter compares against the stored value, not the effective one, so with
			// embedding on a write still reaches the file item while the getter keeps returning
			// Default.
			set
			{
				var layoutFileItem = (LayoutFileItemField)mLayoutFileItem;
				var oldValue = layoutFileItem.FontCharset;
				if (oldValue != value)
				{
					#region Undo
					// The transaction groups the field write for undo; CommitTransaction runs in
					// finally, so it is closed whether or not SetFieldValue throws.
					LayoutUndoTransaction transaction = StartTransaction();
					#endregion
					try
					{
						SetFieldValue(transaction, mLayoutFileItem, "FontCharset", value);
					}
					#region Undo
					finally
					{
						CommitTransaction(transaction);
					}
					#endregion
				}
			}
		}
		#endregion
		#region IsEnabledFontCharset
		/// <summary>
		/// Property that acquires whether to be able to set fonts character set.
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledFontCharset
		{
			get
			{
				// Charset is editable only for an enabled Windows font, and only while font
				// embedding is off.
				bool ret = (FontType == FontTypes.WindowsFont) && (IsEnabledWindowsFont);
				if (ret == true)
				{
					if (Settings?.FontEmbedding == true)
						ret = false;
				}
				return ret;
			}
		}
		#endregion
		#region FontVertical
		/// <summary>
		/// Property that acquires and sets a value whether to be vertical.
		/// <para>true: Vertical; false: Horizontal</para>
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDisplayName("DisplayNameFieldFontVertical")]
		[LocalizedCategory("DisplayNameFieldCategoryStyle")]
		[TypeConverter(typeof(BoolTypeConverter))]
		[LocalizedDescription("DisplayDescriptionFontVertical"), PropertyOrder(53)]
		public virtual bool FontVertical
		{
			// A stored vertical flag is ignored, and reads as horizontal, whenever
			// IsEnabledFontVertical is false.
			get
			{
				bool ret;
				if(IsEnabledFontVertical)
				{
					ret = ((LayoutFileItemField)mLayoutFileItem).FontVertical;
				}
				else
				{
					ret = false;
				}
				return ret;
			}
			set
			{
				LayoutFileItemField layoutFileItem = (LayoutFileItemField)mLayoutFileItem;
				bool oldValue = layoutFileItem.FontVertical;
				// The setter compares with the stored flag, so it writes even when vertical is
				// currently disabled and the getter reports false.
				if (oldValue != value)
				{
					#region Undo
					LayoutUndoTransaction transaction = StartTransaction();
					#endregion
					try
					{
						SetFieldValue(transaction, layoutFileItem, "FontVertical", value);
						// Printer fonts rotate their box along with the text: Width and Height are
						// swapped in the same transaction, so a 200×50 item becomes 50×200.
						if (FontType == FontTypes.PrinterFont)
						{
							int tmpWidth = mLayoutFileItem.Width;
							int tmpHeight = mLayoutFileItem.Height;
							SetFieldValue(transaction, mLayoutFileItem, "Width", tmpHeight);
							SetFieldValue(transaction, mLayoutFileItem, "Height", tmpWidth);
						}
						// SetSize runs after the direction and size fields are written, so the
						// recalculation sees the new orientation.
						SetSize();
					}
					#region Undo
					finally
					{
						CommitTransaction(transaction);
					}
					#endregion
				}
			}
		}
		#endregion
		#region IsEnabledFontVertical
		/// <summary>
		/// Property that acquires whether to be able to set vertical.
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledFontVertical
		{
			get
			{
				bool ret;
				switch (FontType)
				{
					#region Printer Font
					case FontTypes.PrinterFont:
						// Every link in the chain is null-checked: missing printer info, no font
						// for PrinterFontNo, or no font family each give false.
						ret = PrinterInfo?.GetFont(PrinterFontNo)?.FontFamily?.IsAvailableVertical ?? false;
						break;
					#endregion
					#region Windows Font
					case FontTypes.WindowsFont:
						// Windows fonts can go vertical unless font embedding is explicitly on.
						ret = (Settings?.FontEmbedding != true);
						break;
					#endregion
					#region Default
					default:
						ret = false;
						break;
					#endregion
				}
				return ret;
			}
		}
		#endregion
		#region AutoAdjust
		/// <summary>
		/// Property that acquires and sets a value whether to be scaled in font.
		/// <para>true: Adjust automatically; false: Don't adjust automatically.</para>
		/// </summary>
		[LocalizedDisplayName("DisplayNameFieldAutoAdjust")]
		[LocalizedCategory("DisplayNameFieldCategoryStyle")]
		[DefaultValue(false)]
		[TypeConverter(typeof(BoolTypeConverter))]
		[LocalizedDescription("DisplayDescriptionAutoAdjust"), PropertyOrder(54)]
		public virtual bool AutoAdjust
		{
			get
			{
				bool ret;
				// IsEnabledAutoAdjust is false in this class, so here the getter always returns
				// false unless a derived type enables it.
				if(IsEnabledAutoAdjust)
				{
					ret = ((LayoutFileItemField)mLayoutFileItem).AutoAdjust;
				}
				else
				{
					ret = false;
				}
				return ret;
			}
			set
			{
				// The write goes to the stored flag even when auto-adjust is disabled, and SetSize
				// then recalculates the item.
				LayoutFileItemField layoutFileItem = (LayoutFileItemField)mLayoutFileItem;
				bool oldValue = layoutFileItem.AutoAdjust;
				if (oldValue != value)
				{
					#region Undo
					LayoutUndoTransaction transaction = StartTransaction();
					#endregion
					try
					{
						SetFieldValue(transaction, layoutFileItem, "AutoAdjust", value);
						SetSize();
					}
					#region Undo
					finally
					{
						CommitTransaction(transaction);
					}
					#endregion
				}
			}
		}
		#endregion
		#region IsEnabledAutoAdjust
		/// <summary>
		/// Property that acquires whether to be able to set a value that indicates whether to fit the size of the field.
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledAutoAdjust
		{
			get
			{
				// Auto-adjust is off for every field at this level.
				return false;
			}
		}
		#endregion
		#region CharPitch
		/// <summary>
		/// Property that acquires/sets character pitch setting value [mm].
		/// </summary>
		[DefaultValue(typeof(decimal), "0")]
		[LocalizedDisplayName("DisplayNameFieldCharPitch")]
		[LocalizedCategory("DisplayNameFieldCategoryStyle")]
		public virtual decimal CharPitch
		{
			get
			{
				// Converts the effective dot value, clamped or 0 when disabled, into the unit from
				// LibraryConfiguration.Default.UnitOfLength.
				decimal charPitchMilliMeter = ConvertMeasureTypeFromDot(CharPitchDot, LibraryConfiguration.Default.UnitOfLength);
				return charPitchMilliMeter;
			}
			set
			{
				// The old value is the converted effective pitch, so the comparison happens in
				// user units rather than stored dots.
				var oldValue = this.CharPitch;
				if (oldValue != value)
				{
					#region Undo
					LayoutUndoTransaction transaction = StartTransaction();
					#endregion
					try
					{
						var measureUnit = LibraryConfiguration.Default.UnitOfLength;
						// The value is converted to dots before validation; if CheckInputCharPitch
						// throws, nothing is written, and the finally block still commits the
						// transaction.
						var intValue = ConvertMeasureTypeToDot(value, measureUnit);
						PropertyDescriptor pd = TypeDescriptorUtility.GetProperty(this, nameof(CharPitch), false);
						PropertyInputCheck.CheckInputCharPitch(intValue, this, measureUnit, pd);
						#region Field : CharPitch
						// Pitch is always stored in dots, whichever unit the caller used.
						SetFieldValue(transaction, mLayoutFileItem, "CharPitch", intValue);
						#endregion
						SetSize();
					}
					#region Undo
					finally
					{
						CommitTransaction(transaction);
					}
					#endregion
				}
			}
		}
		#endregion
		#region CharPitchPt
		/// <summary>
		/// Property that acquires/sets character pitch setting value [pt].
		/// </summary>
		[Browsable(false)]
		public decimal CharPitchPt
		{
			get
			{
				// Reading points needs printer resolution, so missing printer info throws
				// InvalidOperationException instead of returning a default.
				PrinterInfo printerInfo = this.PrinterInfo;
				if (printerInfo == null)
				{
					throw new InvalidOperationException(ErrorMessage.PrinterInfoDoesntExist);
				}
				float charPitchPt = printerInfo.BasicInfo.DotToPt(CharPitchDot);
				// Rounded to one decimal, away from zero: 3.25 pt becomes 3.3 pt.
				decimal ret = (decimal)Math.Round((double)charPitchPt, 1, MidpointRounding.AwayFromZero);
				return ret;
			}
			set
			{
				// The old value comes from the getter, so a missing printer throws here before any
				// transaction is opened.
				decimal oldValue = this.CharPitchPt;
				if (oldValue != value)
				{
					#region Undo
					LayoutUndoTransaction transaction = StartTransaction();
					#endregion
					try
					{
						PrinterInfo printerInfo = this.PrinterInfo;
						if (printerInfo == null)
						{
							throw new InvalidOperationException(ErrorMessage.PrinterInfoDoesntExist);
						}
						// PtToDot turns the point value back into integer dots, the unit shared
						// with CharPitch and stored in the file item.
						int intValue = printerInfo.BasicInfo.PtToDot((float)value);
						PropertyDescriptor pd = TypeDescriptorUtility.GetProperty(this, nameof(CharPitch), false);
						PropertyInputCheck.CheckInputCharPitchPt(intValue, this, pd);
						#region Field : CharPitch
						SetFieldValue(transaction, mLayoutFileItem, "CharPitch", intValue);
						#endregion
						SetSize();
					}
					#region Undo
					finally
					{
						CommitTransaction(transaction);
					}
					#endregion
				}
			}
		}
		#endregion
		#region CharPitchDot
		/// <summary>
		/// Property that acquires character pitch setting value [dot].
		/// </summary>
		[Browsable(false)]
		public virtual int CharPitchDot
		{
			get
			{
				int ret;
				// When pitch is enabled, the stored dots are clamped to [CharPitchDotMin,
				// CharPitchDotMax]. Min is applied first, so Max wins if the range is inverted.
				// Example: stored 5, min 0, max 3 gives 3; with no printer info max is 0, so the
				// result is 0.
				if (IsEnabledCharPitch)
				{
					ret = ((LayoutFileItemField)mLayoutFileItem).CharPitch;
					ret = Math.Max(ret, CharPitchDotMin);
					ret = Math.Min(ret, CharPitchDotMax);
				}
				else
				{
					// A disabled pitch reads as 0, which the unit and point properties then
					// convert.
					ret = 0;
				}
				return ret;
			}
		}
		#endregion
		#region CharPitchDotPrinterFontExpansion
		/// <summary>
		/// Property that acquires character pitch [dot] multiplied by the expansion of the printer font.
		/// </summary>
		[Browsable(false)]
		public int CharPitchDotPrinterFontExpansion
		{
			get
			{
				// The multiplier starts at 1, so Windows fonts, unknown fonts and other families
				// return the plain pitch.
				int ret = CharPitchDot;
				int expansion = 1;
				if (FontType == FontTypes.PrinterFont)
				{
					PrinterFontInfo fontInfo = PrinterInfo.GetFont(PrinterFontNo);
					if (fontInfo != null)
					{
						// ANK and Kanji families scale by the printer font's expansion along the
						// writing direction: height when vertical, width otherwise. A pitch of 4
						// with width factor 2 gives 8.
						switch (fontInfo.FontFamily.Type)
						{
							case PrinterFontType.ANK:
							case PrinterFontType.Kanji:
								if (FontVertical)
								{
									expansion = PrinterFontHeight;
								}
								else
								{
									expansion = PrinterFontWidth;
								}
								break;
							default:
								break;
						}
					}
				}
				ret *= expansion;
				return ret;
			}
		}
		#endregion
		#region IsEnabledCharPitch
		/// <summary>
		/// Property that acquires whether to be able to set character pitch.
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledCharPitch
		{
			get
			{
				bool ret;
				// With Even alignment, pitch is meaningful only for a defined area that is not
				// free-size; every other alignment allows it. This uses the effective
				// HorizontalAlignment, which can demote Even.
				if (HorizontalAlignment == HorizontalAlignmentTypes.Even)
				{
					if (IsAreaDefined && !FreeSize)
					{
						ret = true;
					}
					else
					{
						ret = false;
					}
				}
				else
				{
					ret = true;
				}
				return ret;
			}
		}
		#endregion
		#region CharPitchDotMin
		/// <summary>
		/// Property that acquires the minimum of character pitch [dot].
		/// </summary>
		[Browsable(false)]
		public int CharPitchDotMin
		{
			get
			{
				int ret;
				switch (FontType)
				{
					#region PrinterFont
					case FontTypes.PrinterFont:
						// Only printer fonts take a minimum from the printer, and a missing
						// printer gives 0; Windows fonts have minimum 0.
						ret = PrinterInfo?.ModificationInfo.CharacterPitchMin ?? 0;
						break;
					#endregion
					#region WindowsFont
					case FontTypes.WindowsFont:
					#endregion
					#region Default
					default:
						ret = 0;
						break;
					#endregion
				}
				return ret;
			}
		}
		#endregion
		#region CharPitchDotMax
		/// <summary>
		/// Property that acquires the maximum of character pitch [dot].
		/// </summary>
		[Browsable(false)]
		public int CharPitchDotMax
		{
			get
			{
				// The maximum comes from the printer for every font type, and is 0 without printer
				// info, which clamps CharPitchDot to 0.
				int ret = PrinterInfo?.ModificationInfo.CharacterPitchMax ?? 0;
				return ret;
			}
		}
		#endregion
		#region CharPitchPtMin
		/// <summary>
		/// Property that acquires the minimum of character pitch [pt].
		/// </summary>
		[Browsable(false)]
		public decimal CharPitchPtMin
		{
			get
			{
				PrinterInfo printerInfo = this.PrinterInfo;
				if (printerInfo == null)
				{
					throw new InvalidOperationException(ErrorMessage.PrinterInfoDoesntExist);
				}
				// Unlike CharPitchPt, the minimum is converted without rounding.
				decimal ret = (decimal)printerInfo.BasicInfo.DotToPt(CharPitchDotMin);
				return ret;
			}
		}
		#endregion
		#region CharPitchPtMax
		/// <summary>
		/// Property that acquires the maximum of character pitch [pt].
		/// </summary>
		[Browsable(false)]
		public decimal CharPitchPtMax
		{
			get
			{
				PrinterInfo printerInfo = this.PrinterInfo;
				if (printerInfo == null)
				{
					throw new InvalidOperationException(ErrorMessage.PrinterInfoDoesntExist);
				}
				// Also unrounded, and like the other point properties it throws when no printer
				// info exists.
				decimal ret = (decimal)printerInfo.BasicInfo.DotToPt(CharPitchDotMax);
				return ret;
			}
		}
		#endregion
		#region HorizontalAlignment
		/// <summary>
		/// Property that acquires/sets horizontal alignment.
		/// </summary>
		[LocalizedDisplayName("DisplayNameFieldHorizontalAlignment")]
		[LocalizedCategory("DisplayNameFieldCategoryStyle")]
		[LocalizedDescription("DisplayDescriptionHorizontalAlignment"), DefaultValue(HorizontalAlignmentTypes.Left), PropertyOrder(55)]
		[ExternalParameterCondition(EditMode.Design)]
		public virtual HorizontalAlignmentTypes HorizontalAlignment
		{
			get
			{
				HorizontalAlignmentTypes ret;
				LayoutFileItemField layoutFileItem = (LayoutFileItemField)mLayoutFileItem;
				// First resolves a base value: the stored alignment when editable, otherwise the
				// reference field's effective alignment, or Left when there is none. Later steps
				// may still demote it.
				if (IsEnabledHorizontalAlignment)
				{
					ret = layoutFileItem.HorizontalAlignment;
				}
				else
				{
					LayoutItemField reference = ReferenceField;
					if (reference == null)
					{
						ret = HorizontalAlignmentTypes.Left;
					}
					else
					{
						ret = reference.HorizontalAlignment;
					}
				}
				if (ret == HorizontalAlignmentTypes.Even)
				{
					// Even needs printer support for area definition. For text items it also needs
					// LineFeedType Pz; failing that, it falls back to the LorveVel compatibility
					// option being available but switched off.
					bool isAreaDefinition = PrinterInfo?.ModificationInfo.IsAvailableAreaDefinition ?? false;
					if (this is LayoutItemText)
					{
						isAreaDefinition &= (((LayoutItemText)this).LineFeedType == LineFeedTypes.Pz);
						if (isAreaDefinition == false)
						{
							isAreaDefinition = IsEnabledTextEditingForLorveVelCompatibility && !TextEditingForLorveVelCompatibility;
						}
					}
					// A vertical printer font with area definition cannot use Even. A printer font
					// without that combination also drops to Left when it is scalable or outline.
					// Windows fonts keep Even.
					if (isAreaDefinition && (FontType == FontTypes.PrinterFont) && FontVertical)
					{
						ret = HorizontalAlignmentTypes.Left;
					}
					else if (FontType == FontTypes.PrinterFont)
					{
						if (IsScalableFont || IsOutlineFont)
						{
							ret = HorizontalAlignmentTypes.Left;
						}
					}
				}
				// With LorveVel compatibility on, Even and Center collapse to Left, and date-time
				// items also turn Right into Left.
				if (IsOutlineFont || IsEnabledTextEditingForLorveVelCompatibility)
				{
					if (TextEditingForLorveVelCompatibility)
					{
						if ((ret == HorizontalAlignmentTypes.Even) || (ret == HorizontalAlignmentTypes.Center))
						{
							ret = HorizontalAlignmentTypes.Left;
						}
						else if ((this is LayoutItemDateTime) && (ret == HorizontalAlignmentTypes.Right))
						{
							ret = HorizontalAlignmentTypes.Left;
						}
					}
				}
				return ret;
			}
			set
			{
				LayoutFileItemField layoutFileItem = (LayoutFileItemField)mLayoutFileItem;
				// The setter compares with the stored value, not the effective one, so it may
				// write even when the getter would report the same result.
				HorizontalAlignmentTypes oldValue = layoutFileItem.HorizontalAlignment;
				if (oldValue != value)
				{
					#region Undo
					LayoutUndoTransaction transaction = StartTransaction();
					#endregion
					try
					{
						SetFieldValue(transaction, mLayoutFileItem, "HorizontalAlignment", value);
						// SetSize is needed because alignment affects sizing, for example whether
						// Even enables character pitch.
						SetSize();
					}
					#region Undo
					finally
					{
						CommitTransaction(transaction);
					}
					#endregion
				}
			}
		}
		#endregion
		#region HorizontalAlignmentForCommand
		/// <summary>
		/// Property that acquires horizontal alignment used for printer commands.
		/// </summary>
		[Browsable(false)]
		public HorizontalAlignmentTypes HorizontalAlignmentForCommand
		{
			get
			{
				HorizontalAlignmentTypes ret;
				// Vertical text runs along the other axis, so the vertical alignment is sent as
				// horizontal: Middle gives Center, Bottom gives Left, and Top or anything else
				// gives Right. Printer fonts always read Top, so vertical printer text gives
				// Right.
				if (FontVertical)
				{
					switch (VerticalAlignment)
					{
						case VerticalAlignmentTypes.Middle:
							ret = HorizontalAlignmentTypes.Center;
							break;
						case VerticalAlignmentTypes.Bottom:
							ret = HorizontalAlignmentTypes.Left;
							break;
						case VerticalAlignmentTypes.Top:
						default:
							ret = HorizontalAlignmentTypes.Right;
							break;
					}
				}
				else
				{
					ret = HorizontalAlignment;
				}
				return ret;
			}
		}
		#endregion
		#region IsEnabledHorizontalAlignment
		/// <summary>
		/// Property that acquires whether to be able to set horizontal alignment.
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledHorizontalAlignment
		{
			get
			{
				bool ret;
				switch (FontType)
				{
					#region PrinterFont
					case FontTypes.PrinterFont:
						{
							// For printer fonts, alignment is editable only with area definition;
							// text items with AutoLineFeed also need LineFeedType Pz, with the
							// same LorveVel fallback as the getter. Outline fonts always disable
							// it.
							bool isAreaDefinition = PrinterInfo?.ModificationInfo.IsAvailableAreaDefinition ?? false;
							if (this is LayoutItemText)
							{
								LayoutItemText text = this as LayoutItemText;
								if (text.AutoLineFeed)
								{
									isAreaDefinition &= (text.LineFeedType == LineFeedTypes.Pz);
								}
								if (isAreaDefinition == false)
								{
									isAreaDefinition = IsEnabledTextEditingForLorveVelCompatibility && !TextEditingForLorveVelCompatibility;
								}
							}
							isAreaDefinition &= (IsOutlineFont == false);
							if (isAreaDefinition)
							{
								// Joined and Reference data follow GetIsEnabledJoinAllNotFill,
								// then TableConversion; ExChar is never editable; every other data
								// type is.
								switch (DataType)
								{
									case DataTypes.Joined:
									case DataTypes.Reference:
										if (GetIsEnabledJoinAllNotFill())
										{
											ret = true;
										}
										else
										{
											ret = TableConversion;
										}
										break;
									case DataTypes.ExChar:
										ret = false;
										break;
									default:
										ret = true;
										break;
								}
							}
							else
							{
								ret = false;
							}
						}
						break;
					#endregion
					#region WindowsFont
					case FontTypes.WindowsFont:
						// Windows fonts can always set horizontal alignment.
						ret = true;
						break;
					#endregion
					#region Default
					default:
						ret = false;
						break;
					#endregion
				}
				return ret;
			}
		}
		#endregion
		#region VerticalAlignment
		/// <summary>
		/// Property that acquires/sets vertical alignment.
		/// </summary>
		[LocalizedCategory("DisplayNameFieldCategoryStyle")]
		[LocalizedDisplayName("DisplayNameFieldVerticalAlignmentTypes")]
		public virtual VerticalAlignmentTypes VerticalAlignment
		{
			get
			{
				VerticalAlignmentTypes ret;
				// Only Windows fonts expose the stored vertical alignment; every other font type
				// reads as Top.
				if (IsEnabledVerticalAlignment)
				{
					ret = ((LayoutFileItemField)mLayoutFileItem).VerticalAlignment;
				}
				else
				{
					ret = VerticalAlignmentTypes.Top;
				}
				return ret;
			}
			set
			{
				LayoutFileItemField layoutFileItem = (LayoutFileItemField)mLayoutFileItem;
				VerticalAlignmentTypes oldValue = layoutFileItem.VerticalAlignment;
				// Unlike the horizontal setter, no SetSize call follows this write.
				if (oldValue != value)
				{
					#region Undo
					LayoutUndoTransaction transaction = StartTransaction();
					#endregion
					try
					{
						SetFieldValue(transaction, mLayoutFileItem, "VerticalAlignment", value);
					}
					#region Undo
					finally
					{
						CommitTransaction(transaction);
					}
					#endregion
				}
			}
		}
		#endregion
		#region VerticalAlignmentForCommand
		/// <summary>
		/// Property that acquires vertical alignment used for printer commands.
		/// </summary>
		[Browsable(false)]
		public VerticalAlignmentTypes VerticalAlignmentForCommand
		{
			get
			{
				VerticalAlignmentTypes ret;
				// For vertical text the horizontal alignment is sent on the vertical axis: Center
				// gives Middle, Right gives Bottom, and Left, Even or anything else gives Top.
				if (FontVertical)
				{
					switch (HorizontalAlignment)
					{
						case HorizontalAlignmentTypes.Center:
							ret = VerticalAlignmentTypes.Middle;
							break;
						case HorizontalAlignmentTypes.Right:
							ret = VerticalAlignmentTypes.Bottom;
							break;
						case HorizontalAlignmentTypes.Left:
						case HorizontalAlignmentTypes.Even:
						default:
							ret = VerticalAlignmentTypes.Top;
							break;
					}
				}
				else
				{
					ret = VerticalAlignment;
				}
				return ret;
			}
		}
		#endregion
		#region IsEnabledVerticalAlignment
		/// <summary>
		/// Property that acquires whether to be able to set vertical alignment.
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledVerticalAlignment
		{
			get
			{
				// Vertical alignment is editable only for Windows fonts.
				bool ret = (FontType == FontTypes.WindowsFont);
				return ret;
			}
		}
		#endregion
		#region Filling
		/// <summary>
		/// Property that acquires/sets filling type.
		/// </summary>
		[LocalizedDisplayName("DisplayNameFieldFilling")]
		[LocalizedCategory("DisplayNameFieldCategoryStyle")]
		[LocalizedDescription("DisplayDescriptionFiling"), DefaultValue(FillingTypes.NotFill), PropertyOrder(56)]
		[ExternalParameterCondition(EditMode.Design)]
		public virtual FillingTypes Filling
		{
			get
			{
				FillingTypes ret;
				LayoutItemField reference = this.ReferenceField;
				// The item's own filling is used when it has no reference field or uses table
				// conversion; otherwise it is inherited.
				if ((reference == null) || (this.TableConversion == true))
				{
					bool isEnabled;
					LayoutFileItemField layoutFileItem = (LayoutFileItemField)this.mLayoutFileItem;
					// The stored filling is kept only if filling is enabled and that specific type
					// is allowed. Otherwise the first allowed type in the order NotFill,
					// AlignLeftWithSpace, AlignRightWithSpace, AlignRightWithZero is chosen, with
					// NotFill as last resort.
					if (this.IsEnabledFilling == true)
					{
						switch (layoutFileItem.Filling)
						{
						case FillingTypes.NotFill:
							isEnabled = IsEnabledFillingNotFill;
							break;
						case FillingTypes.AlignLeftWithSpace:
							isEnabled = IsEnabledFillingAlignLeftWithSpace;
							break;
						case FillingTypes.AlignRightWithSpace:
							isEnabled = IsEnabledFillingAlignRightWithSpace;
							break;
						case FillingTypes.AlignRightWithZero:
							isEnabled = IsEnabledFillingAlignRightWithZero;
							break;
						default:
							isEnabled = false;
							break;
						}
					}
					else
					{
						isEnabled = false;
					}
					if (isEnabled == true)
					{
						ret = layoutFileItem.Filling;
					}
					else if (this.IsEnabledFillingNotFill == true)
					{
						ret = FillingTypes.NotFill;
					}
					else if (this.IsEnabledFillingAlignLeftWithSpace == true)
					{
						ret = FillingTypes.AlignLeftWithSpace;
					}
					else if (this.IsEnabledFillingAlignRightWithSpace == true)
					{
						ret = FillingTypes.AlignRightWithSpace;
					}
					else if (this.IsEnabledFillingAlignRightWithZero == true)
					{
						ret = FillingTypes.AlignRightWithZero;
					}
					else
					{
						ret = FillingTypes.NotFill;
					}
				}
				else if((reference is LayoutItemSplitResult)&&(((LayoutItemSplitResult)reference).Type == LayoutItemSplitResult.SplitResultTypes.DecimalPart))
				{
					ret = FillingTypes.NotFill;
				}
				else
				{
					ret = reference.Filling;
				}
				return ret;
			}
			set
			{
				// The old value is the effective filling, so setting the value the getter already
				// resolves to does nothing.
				FillingTypes oldValue = this.Filling;
				if (oldValue != value)
				{
					#region Undo
					LayoutUndoTransaction transaction = StartTransaction();
					#endregion
					try
					{
						#region Field : Filling
						SetFieldValue(transaction, this.mLayoutFileItem, "Filling", value);
						#endregion
						#region UPCA
						// The barcode search data is refreshed after the write. A WarningException
						// is shown as a warning box and the change is kept; any other exception
						// rolls the transaction back and is rethrown, and the finally block then
						// runs CommitTransaction.
						try
						{
							this.UpdateSearchBarcode(false);
						}
						catch (WarningException e)
						{
							System.Windows.Forms.MessageBox.Show(e.Message, LibraryConfiguration.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
						catch
						{
							RollbackTransaction(transaction);
							throw;
						}
						#endregion
						// SetSize runs only after the barcode update succeeds or warns.
						SetSize();
					}
					#region Undo
					finally
					{
						CommitTransaction(transaction);
					}
					#endregion
				}
			}
		}
		#endregion
		#region IsEnabledFilling
		/// <summary>
		/// Property that acquires whether to be able to set filling type.
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledFilling
		{
			get
			{
				bool ret;
				// A variable-length field can be padded only when it is fixed text, area
				// definition is not in effect, and the input device supports character wrap.
				if (this.VariableLength == true)
				{
					if (this.DataType == DataTypes.Text)
					{
						bool isAreaDefinition = false;
						#region TextEditing
						if (this.PrinterInfo != null)
						{
							isAreaDefinition = this.PrinterInfo.ModificationInfo.IsAvailableAreaDefinition;
						}
						if (this is LayoutItemText)
						{
							isAreaDefinition &= (((LayoutItemText)this).LineFeedType == LineFeedTypes.Pz);
							if (isAreaDefinition == false)
							{
								// This text-item fallback also requires a non-Left effective
								// alignment, unlike the similar checks in HorizontalAlignment and
								// IsEnabledHorizontalAlignment.
								isAreaDefinition = (this.IsEnabledTextEditingForLorveVelCompatibility == true) && (this.TextEditingForLorveVelCompatibility == false) && (((LayoutItemText)this).HorizontalAlignment != HorizontalAlignmentTypes.Left);
							}
						}
						// Outline fonts never count as area definition here, so they do not block
						// padding through that path.
						isAreaDefinition &= (this.IsOutlineFont == false);
						#endregion
						bool isCharacterWrap = false;
						if (this.InputDeviceInfo!=null)
						{
							isCharacterWrap=this.InputDeviceInfo.ExtendedCommandInfo.IsAvailableCharacterWrap;
						}
						// Padding needs area definition to be off and the input device to support
						// character wrap; with no InputDeviceInfo, wrap counts as unsupported and
						// padding is disabled.
						if ((isAreaDefinition == false) && (isCharacterWrap != false))
						{
							ret = true;
						}
						else
						{
							ret = false;
						}
					}
					else
					{
						ret = false;
					}
				}
				else
				{
					// For fixed-length fields, Joined and Reference data allow padding only with
					// table conversion, ExChar never does, and all other types do.
					switch (this.DataType)
					{
						#region Joined, Reference
						case DataTypes.Joined:
						case DataTypes.Reference:
							ret = this.TableConversion;
							break;
						#endregion
						#region ExChar
						case DataTypes.ExChar:
							ret = false;
							break;
						#endregion
						#region Default
						default:
							ret = true;
							break;
						#endregion
					}
				}
				return ret;
			}
		}
		#endregion
		#region IsEnabledFillingNotFill
		/// <summary>
		/// Property that acquires whether to be able to set FillingTypes.NotFill.
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledFillingNotFill
		{
			get
			{
				// All four filling types are allowed at this level; overrides can narrow them,
				// which changes the fallback in Filling and the mapping in
				// HorizontalAlignmentForGui.
				return true;
			}
		}
		#endregion
		#region IsEnabledFillingAlignLeftWithSpace
		/// <summary>
		/// Property that acquires whether to be able to set FillingTypes.AlignLeftWithSpace.
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledFillingAlignLeftWithSpace
		{
			get
			{
				return true;
			}
		}
		#endregion
		#region IsEnabledFillingAlignRightWithSpace
		/// <summary>
		/// Property that acquires whether to be able to set FillingTypes.AlignRightWithSpace.
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledFillingAlignRightWithSpace
		{
			get
			{
				return true;
			}
		}
		#endregion
		#region IsEnabledFillingAlignRightWithZero
		/// <summary>
		/// Property that acquires whether to be able to set FillingTypes.AlignRightWithZero.
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledFillingAlignRightWithZero
		{
			get
			{
				return true;
			}
		}
		#endregion
		#region HorizontalAlignmentForGui
		/// <summary>
		/// Property that acquires/sets horizontal alignment used on GUI.
		/// </summary>
		[Browsable(false)]
		public virtual HorizontalAlignmentTypes HorizontalAlignmentForGui
		{
			get
			{
				HorizontalAlignmentTypes ret;
				// When alignment is editable the GUI shows the effective HorizontalAlignment;
				// otherwise it follows the reference field's GUI value recursively.
				if (this.IsEnabledHorizontalAlignment == true)
				{
					ret = this.HorizontalAlignment;
				}
				else
				{
					LayoutItemField reference = this.ReferenceField;
					if (reference == null)
					{
						// With no reference, alignment is inferred from filling:
						// AlignRightWithSpace shows Right. AlignRightWithZero shows the stored
						// alignment, but Right becomes Left when AlignLeftWithSpace is not
						// allowed. All others show Left.
						switch (this.Filling)
						{
							case FillingTypes.AlignRightWithSpace:
								ret = HorizontalAlignmentTypes.Right;
								break;
							case FillingTypes.AlignRightWithZero:
								ret = ((LayoutFileItemField)this.mLayoutFileItem).HorizontalAlignment;
								if ((ret == HorizontalAlignmentTypes.Right) && (this.IsEnabledFillingAlignLeftWithSpace == false))
									ret = HorizontalAlignmentTypes.Left;
								break;
							case FillingTypes.NotFill:
							case FillingTypes.AlignLeftWithSpace:
							default:
								ret = HorizontalAlignmentTypes.Left;
								break;
						}
					}
					else
					{
						ret = reference.HorizontalAlignmentForGui;
					}
				}
				return ret;
			}
			set
			{
				// The comparison uses the GUI value, so choosing what the GUI already shows writes
				// nothing.
				HorizontalAlignmentTypes oldValue = this.HorizontalAlignmentForGui;
				if (oldValue != value)
				{
					#region Undo
					LayoutUndoTransaction transaction = StartTransaction();
					#endregion
					try
					{
						#region Fillin Field
						LayoutFileItemField layoutFileItem = (LayoutFileItemField)this.mLayoutFileItem;
						// The new filling is derived from the stored filling, not the effective
						// one, and AlignRightWithZero is always preserved.
						FillingTypes fillingBefore = layoutFileItem.Filling;
						FillingTypes fillingCurrent;
						switch (value)
						{
							// Left prefers NotFill, then AlignLeftWithSpace, and falls back to
							// NotFill if neither is allowed.
							case HorizontalAlignmentTypes.Left:
								switch (fillingBefore)
								{
									case FillingTypes.AlignRightWithZero:
										fillingCurrent = FillingTypes.AlignRightWithZero;
										break;
									default:
										if(this.IsEnabledFillingNotFill==true)
										{
											fillingCurrent = FillingTypes.NotFill;
										}
										else if (this.IsEnabledFillingAlignLeftWithSpace == true)
										{
											fillingCurrent = FillingTypes.AlignLeftWithSpace;
										}
										else
										{
											fillingCurrent = FillingTypes.NotFill;
										}
										break;
								}
								break;
							case HorizontalAlignmentTypes.Right:
								switch(fillingBefore)
								{
									case FillingTypes.AlignRightWithZero:
										fillingCurrent = FillingTypes.AlignRightWithZero;
										break;
									default:
										// Right pads with spaces on the left: a stored
										// AlignLeftWithSpace becomes AlignRightWithSpace.
										fillingCurrent = FillingTypes.AlignRightWithSpace;
										break;
								}
								break;
							case HorizontalAlignmentTypes.Center:
							default:
								switch (fillingBefore)
								{
									case FillingTypes.AlignRightWithZero:
										fillingCurrent = FillingTypes.AlignRightWithZero;
										break;
									default:
										// Center and any unknown value clear padding to NotFill.
										fillingCurrent = FillingTypes.NotFill;
										break;
								}
								break;
						}
						#endregion
						#region Field
						// Filling and alignment are written together in one transaction, so a
						// single undo restores both.
						SetFieldValue(transaction, mLayoutFileItem, "Filling", fillingCurrent);
						SetFieldValue(transaction, mLayoutFileItem, "HorizontalAlignment", value);
						#endregion
						SetSize();
					}
					#region Undo
					finally
					{
						CommitTransaction(transaction);
					}
					#endregion
				}
			}
		}
		#endregion
		#endregion
		#endregion
	}
}
