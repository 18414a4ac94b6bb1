/*
 * Exposes a layout field's font name and size in forms suited to a property grid, switching
 * between Windows fonts and printer-resident fonts according to FontType. Printer fonts are looked
 * up in PrinterInfo by PrinterFontNo. Raster families are sized by integer zoom scales applied to
 * each member's dot size, while outline families use point heights clamped to the family's range.
 * The Pt properties round to one decimal, and the PtTimes properties delegate to them, except for
 * a raster family with exactly one member, where the raw zoom scale is shown instead. Setters that
 * write stored values open an undo transaction with StartTransaction and commit it in a finally
 * block, and the IsEnabled properties decide whether each value can be edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;

namespace DalleTro.Elements
{
	public abstract partial class LayoutItemField : LayoutItem
	{
		#region フォント

		/// <summary>
		/// フィールドで使用するフォント名（UI 表示/入力用）を取得/設定する。
		/// </summary>
		[TypeConverter(typeof(FontNameForGuiConverter))]
		[Browsable(false)]
		public virtual string FontNameForGui {
			// For a printer font, the family of the current PrinterFontNo is turned into display
			// text by this property's own TypeConverter. An empty string comes back when the
			// printer info, font, family or converter is missing. Windows fonts and any other type
			// return FontName unchanged.
			get {
				switch(FontType) {
					case FontTypes.PrinterFont:
						PrinterFontInfo fontInfo = PrinterInfo == null? null: PrinterInfo.GetFont(PrinterFontNo);
						PrinterFontFamilyInfo fontFamilyInfo = fontInfo == null? null: fontInfo.FontFamily;
						if(fontFamilyInfo == null) {
							return string.Empty;
						}
						// The converter is taken from the property descriptor, so whatever
						// converter the descriptor reports for FontNameForGui is used, together
						// with a context that carries this instance.
						PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "FontNameForGui", false);
						TypeConverter converter = descriptor == null? null: descriptor.Converter;
						if(converter == null) {
							return string.Empty;
						}
						TypeDescriptorContext context = new TypeDescriptorContext(null, this, descriptor);
						// ConvertFrom is given the family info as the source value, and its result
						// is cast to the display string.
						return (string)converter.ConvertFrom(context, CultureInfo.CurrentUICulture, fontFamilyInfo);
					case FontTypes.WindowsFont:
					default:
						return FontName;
				}
			}
			set {
				// Comparing with the current display name means an unchanged name opens no
				// transaction and changes nothing.
				string oldValue = FontNameForGui;
				if (oldValue != value) {
					LayoutUndoTransaction transaction = StartTransaction();
					try {
						// The sizes, type and raster flag are captured before anything is
						// assigned, so the new font can be sized from the values that were shown
						// before the switch.
						decimal oldHeightPt = FontHeightPt;
						decimal oldWidthPt = FontWidthPt;
						FontTypes oldFontType = FontType;
						bool oldIsRasterFont = IsRasterFont;

						PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "FontNameForGui", false);
						TypeConverter converter = descriptor == null? null: descriptor.Converter;
						// The converter maps the typed name back to a printer font family. A null
						// result sends the name down the Windows font branch, where it is used as
						// a family name.
						PrinterFontFamilyInfo printerFontFamilyInfo = converter == null? null: (PrinterFontFamilyInfo)converter.ConvertTo(
							new TypeDescriptorContext(null, this, descriptor),
							CultureInfo.CurrentUICulture,
							value,
							typeof(PrinterFontFamilyInfo));
						if(printerFontFamilyInfo == null) {
							bool preventFontModifying;
							LayoutSettings settings = Settings;
							if(settings == null) {
								preventFontModifying = false;
							}
							else {
								// The FontEmbedding setting is passed to
								// IsWindowsFontStyleAvailable as preventFontModifying, so the same
								// style probe is used here as in FontBold and IsEnabledFontBold.
								preventFontModifying = settings.FontEmbedding;
							}

							// The style flags are read from the stored file item and not from the
							// FontBold getter, which can report a value adjusted for the current
							// family. These stored flags are written back at the end.
							LayoutFileItemField item = (LayoutFileItemField)mLayoutFileItem;
							bool fontBold = item.FontBold;
							bool fontItalic = item.FontItalic;
							bool fontUnderline = item.FontUnderline;
							bool fontStrikeOut = item.FontStrikeOut;
							FontStyle fontStyle = FontStyle.Regular;
							if(fontBold) {
								fontStyle |= FontStyle.Bold;
							}
							if(fontItalic) {
								fontStyle |= FontStyle.Italic;
							}
							if(fontUnderline) {
								fontStyle |= FontStyle.Underline;
							}
							if(fontStrikeOut) {
								fontStyle |= FontStyle.Strikeout;
							}
						
							FontFamily fontFamily = new FontFamily(value);
							FontStyle newStyle = fontStyle;
							// Styles are tried in a fixed fallback order: the requested style,
							// then bold toggled, then italic toggled, then both toggled, and
							// finally the requested style again if none is available. For example,
							// Bold|Italic on a family with only Regular and Italic fails first,
							// then XOR Bold gives Italic, which is used. Because XOR toggles, a
							// requested Regular will try Bold next.
							bool styleAvailable = IsWindowsFontStyleAvailable(fontFamily, fontStyle, preventFontModifying);
							if(!styleAvailable) {
								newStyle = fontStyle ^ FontStyle.Bold;
								styleAvailable = IsWindowsFontStyleAvailable(fontFamily, newStyle, preventFontModifying);
							}
							if(!styleAvailable) {
								newStyle = fontStyle ^ FontStyle.Italic;
								styleAvailable = IsWindowsFontStyleAvailable(fontFamily, newStyle, preventFontModifying);
							}
							if(!styleAvailable) {
								newStyle = fontStyle ^ (FontStyle.Bold | FontStyle.Italic);
								styleAvailable = IsWindowsFontStyleAvailable(fontFamily, newStyle, preventFontModifying);
							}
							if(!styleAvailable) {
								newStyle = fontStyle;
							}

							// The font is created at the old point height. The old width is
							// applied afterwards through FontWidth.
							Font font;
							try {
								// FontCharset is passed to the Font constructor as its GDI charset
								// byte, and it is reset to Default once the font has been
								// assigned.
								byte charset = (byte)FontCharset;
								font = new Font(fontFamily,
									(float)oldHeightPt,
									newStyle,
									GraphicsUnit.Point,
									charset);
							}
							catch(Exception exception) {
								throw new InvalidOperationException(
									ErrorMessage.InvalidFontName,
									exception);
							}
						
							PropertyInputCheck.CheckInputWindowsFont(font, this);
							WindowsFont = font;
							// A width equal to the height is stored as 0, which
							// FontWidthScaleFactor treats as natural width (factor 1). Otherwise
							// the old width is kept in points, so 12/12 gives 0 while 12/6 gives
							// 6.
							if(oldHeightPt == oldWidthPt) {
								FontWidth = 0;
							}
							else {
								FontWidth = (float)oldWidthPt;
							}
							FontCharset = FontCharSetTypes.Default;
						
							// The style flags captured earlier are written back after the
							// WindowsFont assignment, so the stored flags match what was requested
							// even when the font was built with a substitute style.
							SetFieldValue(transaction, item, "FontBold", fontBold);
							SetFieldValue(transaction, item, "FontItalic", fontItalic);
							SetFieldValue(transaction, item, "FontUnderline", fontUnderline);
							SetFieldValue(transaction, item, "FontStrikeOut", fontStrikeOut);
						}
						else {
							// The printer branch builds one candidate PrinterFont for each family
							// member found in the printer info, sizes each to match the old size,
							// and then keeps the candidate whose height is closest.
							PrinterInfo printerInfo = PrinterInfo;
							PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
							PrinterModificationInfo printerModificationInfo = printerInfo.ModificationInfo;
							List<PrinterFont> printerFontList = new List<PrinterFont>();
							IList<PrinterFontMemberInfo> fontMemberInfoList = printerFontFamilyInfo.FontMembers;
							for(int i = 0; i < fontMemberInfoList.Count; i++) {
								PrinterFontInfo printerFontInfo = printerInfo.GetFont(fontMemberInfoList[i].No);
								if(printerFontInfo != null) {
									PrinterFont printerFont = PrinterFont;
									printerFont.No = printerFontInfo.No;
									if(printerFontFamilyInfo.IsRasterFont) {
										// Zoom scales are recomputed only when switching from
										// something other than a raster printer font. Otherwise
										// the existing scales in PrinterFont are kept. For
										// example, old 24pt over a member whose height is 12pt
										// gives scale 2, clamped to the range 1 to
										// VerticalZoomMax.
										if(!(oldFontType == FontTypes.PrinterFont && oldIsRasterFont)) {
											int heightZoomScales = (int)Math.Round(oldHeightPt / (decimal)printerBasicInfo.DotToPt(printerFontInfo.Height), 0, MidpointRounding.AwayFromZero);
											heightZoomScales = Math.Max(heightZoomScales, 1);
											heightZoomScales = Math.Min(heightZoomScales, printerModificationInfo.VerticalZoomMax);
											printerFont.Height = heightZoomScales;

											int widthZoomScales;
											// A width of zero or less stands for "same as height",
											// so the height is divided by the member's width to
											// get the horizontal scale.
											if(oldWidthPt <= 0) {
												widthZoomScales = (int)Math.Round(oldHeightPt / (decimal)printerBasicInfo.DotToPt(printerFontInfo.Width), 0, MidpointRounding.AwayFromZero);
											}
											else {
												widthZoomScales = (int)Math.Round(oldWidthPt / (decimal)printerBasicInfo.DotToPt(printerFontInfo.Width), 0, MidpointRounding.AwayFromZero);
											}
											widthZoomScales = Math.Max(widthZoomScales, 1);
											widthZoomScales = Math.Min(widthZoomScales, printerModificationInfo.HorizontalZoomMax);
											printerFont.Width = widthZoomScales;
										}
										// Raster style attributes (bold, bold mode, smoothing,
										// proportional) come from the stored file item, not from
										// the candidate font.
										LayoutFileItemField item = (LayoutFileItemField)mLayoutFileItem;
										printerFont.Bold = item.PrinterFontBold;
										printerFont.BoldMode = item.PrinterFontBoldMode;
										printerFont.Smoothing = item.PrinterFontSmoothing;
										printerFont.Proportional = item.PrinterFontProportional;
									}
									else {
										// The outline range limits are converted from dots to
										// points, and both the new height and the new width are
										// clamped into that range.
										float minHeight = printerBasicInfo.DotToPt(printerFontFamilyInfo.OutlineSizeMin);
										float maxHeight = printerBasicInfo.DotToPt(printerFontFamilyInfo.OutlineSizeMax);

										float newOutlineHeight = (float)oldHeightPt;
										newOutlineHeight = Math.Max(newOutlineHeight, minHeight);
										newOutlineHeight = Math.Min(newOutlineHeight, maxHeight);
										printerFont.OutlineHeight = newOutlineHeight;

										float newOutlineWidth;
										if(oldWidthPt <= 0) {
											newOutlineWidth = (float)oldHeightPt;
										}
										else {
											newOutlineWidth = (float)oldWidthPt;
										}
										newOutlineWidth = Math.Max(newOutlineWidth, minHeight);
										newOutlineWidth = Math.Min(newOutlineWidth, maxHeight);
										// Equal height and width, or a zero width, store
										// OutlineWidth 0, the same convention as FontWidth 0 for
										// Windows fonts. This overrides the clamped value computed
										// just above.
										if(oldHeightPt == oldWidthPt || oldWidthPt == 0) {
											newOutlineWidth = 0;
										}
										printerFont.OutlineWidth = newOutlineWidth;
										
										// The Italic value picks the italic or upright variant of
										// the outline shape: Standard and Italic swap, as do
										// Reverse_Shade and Reverse_Shade_Italic. Any other shape
										// is left as it is.
										if(Italic) {
											switch(printerFont.OutlineShape) {
												case FontOutlineShapeTypes.Standard:
													printerFont.OutlineShape = FontOutlineShapeTypes.Italic;
													break;
												case FontOutlineShapeTypes.Reverse_Shade:
													printerFont.OutlineShape = FontOutlineShapeTypes.Reverse_Shade_Italic;
													break;
											}
										}
										else {
											switch(printerFont.OutlineShape) {
												case FontOutlineShapeTypes.Italic:
													printerFont.OutlineShape = FontOutlineShapeTypes.Standard;
													break;
												case FontOutlineShapeTypes.Reverse_Shade_Italic:
													printerFont.OutlineShape = FontOutlineShapeTypes.Reverse_Shade;
													break;
											}
										}
									}
									printerFontList.Add(printerFont);
								}
							}
							// Raster candidates are compared by member dot height times zoom scale
							// in points, and outline candidates by OutlineHeight. The strict
							// less-than keeps the earlier member on a tie, so with old 10pt,
							// candidates of 9pt and 11pt keep the first.
							PrinterFont nearestFont = null;
							foreach(PrinterFont printerFont in printerFontList) {
								if(nearestFont == null) {
									nearestFont = printerFont;
									continue;
								}
								decimal nearestHeight;
								decimal printerFontHeight;
								if(printerFontFamilyInfo.IsRasterFont) {
									PrinterFontInfo nearestFontInfo = printerInfo.GetFont(nearestFont.No);
									PrinterFontInfo printerFontInfo = printerInfo.GetFont(printerFont.No);
									nearestHeight = (decimal)(printerBasicInfo.DotToPt(nearestFontInfo.Height) * nearestFont.Height);
									printerFontHeight = (decimal)(printerBasicInfo.DotToPt(printerFontInfo.Height) * printerFont.Height);
								}
								else {
									nearestHeight = (decimal)nearestFont.OutlineHeight;
									printerFontHeight = (decimal)printerFont.OutlineHeight;
								}
								if(Math.Abs(oldHeightPt - printerFontHeight) < Math.Abs(oldHeightPt - nearestHeight)) {
									nearestFont = printerFont;
								}
							}
							// When no member resolved to a font, nothing is assigned and the
							// printer font stays as it was.
							if(nearestFont != null) {
								PropertyInputCheck.CheckInputPrinterFont(nearestFont, this);
								PrinterFont = nearestFont;
							}
						}
					}
					finally {
						// Committing in finally closes the transaction even when a check or the
						// font construction throws.
						CommitTransaction(transaction);
					}
				}
			}
		}
		
		/// <summary>
		/// FontNameForGui を入力可能か判定する。
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledFontNameForGui {
			// Enablement follows the current font type, and any type other than printer or Windows
			// reports false.
			get {
				switch(FontType) {
					case FontTypes.PrinterFont:
						return IsEnabledPrinterFont;
					case FontTypes.WindowsFont:
						return IsEnabledWindowsFont;
					default:
						return false;
				}
			}
		}

		/// <summary>
		/// フィールドで使用するフォントサイズを取得/設定する。
		/// 単位はポイント。
		/// </summary>
		[Browsable(false)]
		[LocalizedDisplayName("DisplayNameFieldFontHeight")]
		[DefaultValue(12f)]
		public virtual float FontHeight
		{
			get
			{
				// Returns the stored raw point height with no conversion or rounding; FontHeightPt
				// is the form that is rounded and type-aware.
				return ((LayoutFileItemField)mLayoutFileItem).FontHeight;
			}
			set
			{
				LayoutFileItemField item = (LayoutFileItemField)mLayoutFileItem;
				float oldValue = item.FontHeight;
				// Only a real change opens a transaction. The validation throws inside the try, so
				// the transaction is still committed. SetSize is called only when AutoAdjust is
				// on.
				if (oldValue != value) {
					LayoutUndoTransaction transaction = StartTransaction();
					try {
						PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "FontHeight", false);
						PropertyInputCheck.CheckInputFontHeight(value, descriptor);
						SetFieldValue(transaction, item, "FontHeight", value);
						if (AutoAdjust) {
							SetSize();
						}
					}
					finally {
						CommitTransaction(transaction);
					}
				}
			}
		}

		/// <summary>
		/// フィールドで使用するフォントサイズを取得/設定する。
		/// 単位はポイント。
		/// </summary>
		[Browsable(false)]
		[TypeConverter(typeof(FontHeightPtConverter))]
		[LocalizedCategory("DisplayCategoryBasicSetting"), LocalizedDisplayName("DisplayNameFontHeight"), LocalizedDescription("DisplayDescriptionFontHeight"), DefaultValue(3), PropertyOrder(46)]
		[ExternalParameterCondition(EditMode.Design)]
		public virtual decimal FontHeightPt
		{
			// A raster printer font's height is the member's dot height times PrinterFontHeight,
			// converted to points. Outline fonts and unresolved fonts use
			// PrinterFontOutlineHeight, and Windows fonts use FontHeight. The result is rounded to
			// 0.1 away from zero, so 12.25 becomes 12.3.
			get {
				decimal pt;
				switch(FontType) {
					case FontTypes.PrinterFont:
						PrinterInfo printerInfo = PrinterInfo;
						PrinterFontInfo fontInfo = printerInfo == null? null: printerInfo.GetFont(PrinterFontNo);
						PrinterFontFamilyInfo fontFamilyInfo = fontInfo == null? null: fontInfo.FontFamily;
						if(fontFamilyInfo == null) {
							pt = (decimal)(float)PrinterFontOutlineHeight;
						}
						else {
							if(fontFamilyInfo.IsRasterFont) {
								pt = (decimal)printerInfo.BasicInfo.DotToPt(fontInfo.Height * PrinterFontHeight);
							}
							else {
								pt = (decimal)(float)PrinterFontOutlineHeight;
							}
						}
						break;
					case FontTypes.WindowsFont:
					default:
						pt = (decimal)(float)FontHeight;
						break;
				}
				pt = Math.Round(pt, 1, MidpointRounding.AwayFromZero);
				return pt;
			}
			set {
				// The input is rounded to 0.1 first, so every branch works from the same value
				// that the getter would show.
				value = Math.Round(value, 1, MidpointRounding.AwayFromZero);
				switch(FontType) {
					case FontTypes.PrinterFont:
						PrinterInfo printerInfo = PrinterInfo;
						PrinterFontInfo fontInfo = printerInfo == null? null: printerInfo.GetFont(PrinterFontNo);
						PrinterFontFamilyInfo fontFamilyInfo = fontInfo == null? null: fontInfo.FontFamily;
						if(fontFamilyInfo == null) {
							PrinterFontOutlineHeight = (float)value;
						}
						else {
							// Each family member gets its own integer scale, rounded and at least
							// 1, and the member whose scaled height is closest wins, with ties
							// keeping the earlier one. For 20pt with 8pt and 12pt members, 2.5
							// rounds to 3 (24pt) and 1.67 rounds to 2 (24pt); both are 4 away, so
							// the 8pt member is kept.
							if(fontFamilyInfo.IsRasterFont) {
								PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
								PrinterFontInfo wrkFontInfo = null;
								int heightZoomScales = 0;
								foreach(PrinterFontMemberInfo fontMemberInfo in fontFamilyInfo.FontMembers) {
									PrinterFontInfo tmpFontInfo = printerInfo.GetFont(fontMemberInfo.No);
									int tmpHeightZoomScales = (int)Math.Round(value / (decimal)printerBasicInfo.DotToPt(tmpFontInfo.Height), 0, MidpointRounding.AwayFromZero);
									tmpHeightZoomScales = Math.Max(tmpHeightZoomScales, 1);
									if(wrkFontInfo == null) {
										wrkFontInfo = tmpFontInfo;
										heightZoomScales = tmpHeightZoomScales;
									}
									else {
										float oldPt = printerBasicInfo.DotToPt(wrkFontInfo.Height * heightZoomScales);
										float newPt = printerBasicInfo.DotToPt(tmpFontInfo.Height * tmpHeightZoomScales);
										if(Math.Abs(value - (decimal)newPt) < Math.Abs(value - (decimal)oldPt)) {
											wrkFontInfo = tmpFontInfo;
											heightZoomScales = tmpHeightZoomScales;
										}
									}
								}
								// The whole PrinterFont is assigned at once, with the chosen
								// member and height plus the bold, bold mode, smoothing,
								// proportional and outline shape settings from the stored file
								// item.
								PrinterFont printerFont = PrinterFont;
								printerFont.No = wrkFontInfo.No;
								printerFont.Height = heightZoomScales;
								LayoutFileItemField item = (LayoutFileItemField)mLayoutFileItem;
								printerFont.Bold = item.PrinterFontBold;
								printerFont.BoldMode = item.PrinterFontBoldMode;
								printerFont.Smoothing = item.PrinterFontSmoothing;
								printerFont.Proportional = item.PrinterFontProportional;
								printerFont.OutlineShape = item.PrinterFontOutlineShape;
								PrinterFont = printerFont;
							}
							else {
								PrinterFontOutlineHeight = (float)value;
							}
						}
						break;
					case FontTypes.WindowsFont:
					default:
						// Windows fonts go through the FontHeight setter, which applies its own
						// validation, transaction and AutoAdjust resizing.
						FontHeight = (float)value;
						break;
				}
			}
		}

		/// <summary>
		/// FontHeightPt を入力可能か判定する。
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledFontHeightPt {
			get {
				bool enabled;
				enabled = IsEnabledPrinterFont || IsEnabledWindowsFont;
				return enabled;
			}
		}

		/// <summary>
		/// フィールドで使用するフォントサイズを取得/設定する。
		/// 単位は倍。
		/// </summary>
		[Browsable(false)]
		[TypeConverter(typeof(FontHeightPtTimesConverter))]
		public virtual decimal FontHeightPtTimes
		{
			// For a raster family with exactly one member, the value is the raw PrinterFontHeight
			// multiplier, and FontSizeUnitPtTimes then reports the "times" unit. Every other case
			// returns FontHeightPt in points.
			get {
				decimal pt;
				switch(FontType) {
					case FontTypes.PrinterFont:
						PrinterInfo printerInfo = PrinterInfo;
						PrinterFontInfo fontInfo = printerInfo == null? null: printerInfo.GetFont(PrinterFontNo);
						PrinterFontFamilyInfo fontFamilyInfo = fontInfo == null? null: fontInfo.FontFamily;
						if(fontFamilyInfo == null) {
							pt = FontHeightPt;
						}
						else {
							if(fontFamilyInfo.IsRasterFont) {
								if(fontFamilyInfo.FontMembers.Count == 1) {
									pt = (decimal)PrinterFontHeight;
								}
								else {
									pt = FontHeightPt;
								}
							}
							else {
								pt = FontHeightPt;
							}
						}
						break;
					case FontTypes.WindowsFont:
					default:
						pt = FontHeightPt;
						break;
				}
				return pt;
			}
			set {
				switch(FontType) {
					case FontTypes.PrinterFont:
						PrinterInfo printerInfo = PrinterInfo;
						PrinterFontInfo fontInfo = printerInfo == null? null: printerInfo.GetFont(PrinterFontNo);
						PrinterFontFamilyInfo fontFamilyInfo = fontInfo == null? null: fontInfo.FontFamily;
						if(fontFamilyInfo == null) {
							FontHeightPt = value;
						}
						else {
							if(fontFamilyInfo.IsRasterFont) {
								if(fontFamilyInfo.FontMembers.Count == 1) {
									// Casting to int truncates toward zero, so 2.9 becomes zoom
									// scale 2.
									PrinterFontHeight = (int)value;
								}
								else {
									FontHeightPt = value;
								}
							}
							else {
								FontHeightPt = value;
							}
						}
						break;
					case FontTypes.WindowsFont:
					default:
						FontHeightPt = value;
						break;
				}
			}
		}

		/// <summary>
		/// フィールドで使用するフォントの幅を取得/設定する。
		/// 単位はポイント。
		/// </summary>
		[LocalizedCategory("DisplayNameFieldCategoryFont")]
		[LocalizedDisplayName("DisplayNameFieldFontWidth")]
		[DefaultValue(0f)]
		[LocalizedDescription("DisplayDescriptionFontWidth"), PropertyOrder(47)]
		[ExternalParameterCondition(EditMode.Design)]
		public virtual float FontWidth
		{
			get
			{
				// Returns the stored raw width; 0 is the default and means natural width.
				return ((LayoutFileItemField)mLayoutFileItem).FontWidth;
			}
			set
			{
				LayoutFileItemField item = (LayoutFileItemField)mLayoutFileItem;
				float oldValue = item.FontWidth;
				if (oldValue != value) {
					LayoutUndoTransaction transaction = StartTransaction();
					try {
						PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "FontWidth", false);
						PropertyInputCheck.CheckInputFontWidth(value, descriptor);
						SetFieldValue(transaction, item, "FontWidth", value);
						// SetSize runs on every width change, whereas the FontHeight setter calls
						// it only when AutoAdjust is on.
						SetSize();
					}
					finally {
						CommitTransaction(transaction);
					}
				}
			}
		}
		
		/// <summary>
		/// FontWidth の値を FontHeight と同じ単位にしたもの。
		/// </summary>
		[Browsable(false)]
		public float FontWidthScaleFactor {
			// The factor is lfWidth from GetLogFont divided by the average character width
			// measured with lfWidth set to 0, on a throwaway 1x1 bitmap. In a LOGFONT, a zero
			// lfWidth lets the font mapper pick the width from the height. For example, lfWidth 8
			// with a natural average width of 10 gives 0.8. A FontWidth of zero or less, or a
			// measured width of zero or less, gives 1.
			get
			{
				float fontWidthScaleFactor;
				float fontWidth = FontWidth;
				if (fontWidth <= 0) {
					fontWidthScaleFactor = 1;
				}
				else {
					Size avecize;
					int lfWidth;
					using (Bitmap image = new Bitmap(1, 1)) {
						using (Graphics g = Graphics.FromImage(image)) {
							using (DCText dc = new DCText(g)) {
								LOGFONT logfont = GetLogFont();
								lfWidth = logfont.lfWidth;
								// lfWidth is cleared to measure the natural width, and the spacing
								// and pitch settings are zeroed so that only glyph width affects
								// the average.
								logfont.lfWidth = 0;
								dc.Font = logfont;
								dc.TextCharacterExtra = 0;
								dc.LineFeedPitch = 0;
								dc.AdditionalLineFeedPitch = 0;
								dc.UseLogicalHeight = false;
								dc.UseNormalWidth = false;
								avecize = dc.GetAverageCharacterSize();
							}
						}
					}
					if (avecize.Width <= 0) {
						fontWidthScaleFactor = 1;
					}
					else {
						fontWidthScaleFactor = ((float)lfWidth) / avecize.Width;
					}
				}
				return fontWidthScaleFactor;
			}
		}

		/// <summary>
		/// FontWidth を入力可能か判定する。
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledFontWidth {
			// Width can be edited only for Windows fonts, and only while the font type itself can
			// be edited.
			get {
				bool enabled = true;
				enabled &= IsEnabledFontType;
				enabled &= FontType == FontTypes.WindowsFont;
				return enabled;
			}
		}

		/// <summary>
		/// フィールドで使用するフォントの幅を取得/設定する。
		/// 単位はポイント。
		/// </summary>
		[Browsable(false)]
		[TypeConverter(typeof(FontWidthPtConverter))]
		public virtual decimal FontWidthPt
		{
			// A raster printer font's width is the member's dot width times PrinterFontWidth,
			// converted to points. Outline fonts and unresolved fonts use PrinterFontOutlineWidth,
			// and Windows fonts use FontWidth. The result is rounded to 0.1.
			get {
				decimal pt;
				switch(FontType) {
					case FontTypes.PrinterFont:
						PrinterInfo printerInfo = PrinterInfo;
						PrinterFontInfo fontInfo = printerInfo == null? null: printerInfo.GetFont(PrinterFontNo);
						PrinterFontFamilyInfo fontFamilyInfo = fontInfo == null? null: fontInfo.FontFamily;
						if(fontFamilyInfo == null) {
							pt = (decimal)PrinterFontOutlineWidth;
						}
						else {
							if(fontFamilyInfo.IsRasterFont) {
								pt = (decimal)printerInfo.BasicInfo.DotToPt(fontInfo.Width * PrinterFontWidth);
							}
							else {
								pt = (decimal)PrinterFontOutlineWidth;
							}
						}
						break;
					case FontTypes.WindowsFont:
					default:
						pt = (decimal)FontWidth;
						break;
				}
				pt = Math.Round(pt, 1, MidpointRounding.AwayFromZero);
				return pt;
			}
			set {
				value = Math.Round(value, 1, MidpointRounding.AwayFromZero);
				switch(FontType) {
					case FontTypes.PrinterFont:
						PrinterInfo printerInfo = PrinterInfo;
						PrinterFontInfo fontInfo = printerInfo == null? null: printerInfo.GetFont(PrinterFontNo);
						PrinterFontFamilyInfo fontFamilyInfo = fontInfo == null? null: fontInfo.FontFamily;
						if(fontFamilyInfo == null) {
							PrinterFontOutlineWidth = (float)value;
						}
						else {
							if(fontFamilyInfo.IsRasterFont) {
								PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
								// Unlike the height setter, raster width uses only the current
								// member, with no search across the family. For example, 9pt over
								// a 6pt member width gives 1.5, which rounds to 2, with a minimum
								// of 1.
								int widthZoomScale = (int)Math.Round(value / (decimal)printerBasicInfo.DotToPt(fontInfo.Width), 0, MidpointRounding.AwayFromZero);
								PrinterFontWidth = Math.Max(widthZoomScale, 1);
							}
							else {
								PrinterFontOutlineWidth = (float)value;
							}
						}
						break;
					case FontTypes.WindowsFont:
					default:
						FontWidth = (float)value;
						break;
				}
			}
		}

		/// <summary>
		/// フィールドで使用するフォントの幅を取得/設定する。
		/// 単位は倍。
		/// </summary>
		[Browsable(false)]
		[TypeConverter(typeof(FontWidthPtTimesConverter))]
		public virtual decimal FontWidthPtTimes
		{
			// Mirrors FontHeightPtTimes: the raw PrinterFontWidth multiplier is used for a
			// single-member raster family, and FontWidthPt is used otherwise; the setter truncates
			// with an int cast.
			get {
				decimal pt;
				switch(FontType) {
					case FontTypes.PrinterFont:
						PrinterInfo printerInfo = PrinterInfo;
						PrinterFontInfo fontInfo = printerInfo == null? null: printerInfo.GetFont(PrinterFontNo);
						PrinterFontFamilyInfo fontFamilyInfo = fontInfo == null? null: fontInfo.FontFamily;
						if(fontFamilyInfo == null) {
							pt = FontWidthPt;
						}
						else {
							if(fontFamilyInfo.IsRasterFont) {
								if(fontFamilyInfo.FontMembers.Count == 1) {
									pt = (decimal)PrinterFontWidth;
								}
								else {
									pt = FontWidthPt;
								}
							}
							else {
								pt = FontWidthPt;
							}
						}
						break;
					case FontTypes.WindowsFont:
					default:
						pt = FontWidthPt;
						break;
				}
				return pt;
			}
			set {
				switch(FontType) {
					case FontTypes.PrinterFont:
						PrinterInfo printerInfo = PrinterInfo;
						PrinterFontInfo fontInfo = printerInfo == null? null: printerInfo.GetFont(PrinterFontNo);
						PrinterFontFamilyInfo fontFamilyInfo = fontInfo == null? null: fontInfo.FontFamily;
						if(fontFamilyInfo == null) {
							FontWidthPt = value;
						}
						else {
							if(fontFamilyInfo.IsRasterFont) {
								if(fontFamilyInfo.FontMembers.Count == 1) {
									PrinterFontWidth = (int)value;
								}
								else {
									FontWidthPt = value;
								}
							}
							else {
								FontWidthPt = value;
							}
						}
						break;
					case FontTypes.WindowsFont:
					default:
						FontWidthPt = value;
						break;
				}
			}
		}

		/// <summary>
		/// FontWidthPt を入力可能か判定する。
		/// </summary>
		[Browsable(false)]
		public virtual bool IsEnabledFontWidthPt {
			get {
				bool enabled;
				enabled = IsEnabledPrinterFont || IsEnabledWindowsFont;
				return enabled;
			}
		}

		/// <summary>
		/// フィールドで使用するフォントのサイズの単位を取得する。
		/// </summary>
		[Browsable(false)]
		public virtual string FontSizeUnitPtTimes {
			// Returns the "times" unit only in the single-member raster case, which matches when
			// FontHeightPtTimes and FontWidthPtTimes hold multipliers instead of points.
			get {
				string unit;
				switch(FontType) {
					case FontTypes.PrinterFont:
						PrinterInfo printerInfo = PrinterInfo;
						PrinterFontInfo fontInfo = printerInfo == null? null: printerInfo.GetFont(PrinterFontNo);
						PrinterFontFamilyInfo fontFamilyInfo = fontInfo == null? null: fontInfo.FontFamily;
						if(fontFamilyInfo == null) {
							unit = DisplayString.FontSizeUnitPt;
						}
						else {
							if(fontFamilyInfo.IsRasterFont) {
								if(fontFamilyInfo.FontMembers.Count == 1) {
									unit = DisplayString.FontSizeUnitTimes;
								}
								else {
									unit = DisplayString.FontSizeUnitPt;
								}
							}
							else {
								unit = DisplayString.FontSizeUnitPt;
							}
						}
						break;
					case FontTypes.WindowsFont:
					default:
						unit = DisplayString.FontSizeUnitPt;
						break;
				}
				return unit;
			}
		}

		/// <summary>
		/// フィールドで使用するフォントサイズの単位を取得する。
		/// </summary>
		[Browsable(false)]
		public string FontSizeUnitPt {
			get {
				return DisplayString.FontSizeUnitPt;
			}
		}
		
		/// <summary>
		/// フィールドで使用するフォントの太字設定を取得/設定する。
		/// </summary>
		[Browsable(false)]
		[LocalizedDisplayName("DisplayNameFieldFontBold")]
		public virtual bool FontBold
		{
			get
			{
				// For Windows fonts, the family is probed for an upright face (Regular or Italic)
				// and a bold face (Bold or Bold|Italic). With both, the stored flag is returned;
				// with only bold, true; otherwise false, including when the family cannot be
				// created and the empty catch leaves both probes false. Printer fonts always
				// report false.
				switch(FontType) {
					case FontTypes.WindowsFont:
						bool preventFontModifying;
						LayoutSettings settings = Settings;
						if(settings == null) {
							preventFontModifying = false;
						}
						else {
							preventFontModifying = settings.FontEmbedding;
						}

						bool hasRegular = false;
						bool hasBold = false;
						try {
							FontFamily fontFamily = new FontFamily(FontName);
							hasRegular = hasRegular || IsWindowsFontStyleAvailable(fontFamily, FontStyle.Regular, preventFontModifying);
							hasRegular = hasRegular || IsWindowsFontStyleAvailable(fontFamily, FontStyle.Italic, preventFontModifying);
								
							hasBold = hasBold || IsWindowsFontStyleAvailable(fontFamily, FontStyle.Bold, preventFontModifying);
							hasBold = hasBold || IsWindowsFontStyleAvailable(fontFamily, FontStyle.Bold | FontStyle.Italic, preventFontModifying);
						}
						catch {
						}
						if(hasRegular && hasBold) {
							return ((LayoutFileItemField)mLayoutFileItem).FontBold;
						}
						else if(hasBold) {
							return true;
						}
						else {
							return false;
						}
					case FontTypes.PrinterFont:
					default:
						return false;
				}
			}
			set
			{
				LayoutFileItemField item = (LayoutFileItemField)mLayoutFileItem;
				// Only the stored flag is written, with no check that the family has the style, so
				// the getter can still report a different value.
				bool oldValue = item.FontBold;
				if (oldValue != value) {
					LayoutUndoTransaction transaction = StartTransaction();
					try {
						SetFieldValue(transaction, item, "FontBold", value);
					}
					finally {
						CommitTransaction(transaction);
					}
				}
			}
		}

		/// <summary>
		/// FontBold を入力可能か判定する。
		/// </summary>
		[Browsable(false)]
		public bool IsEnabledFontBold
		{
			get
			{
				// Bold is editable only when the family has both an upright and a bold face, which
				// is exactly the case where the FontBold getter returns the stored flag. Each
				// second probe runs only if the first one failed.
				switch(FontType) {
					case FontTypes.WindowsFont:
						if(IsEnabledWindowsFont) {
							bool preventFontModifying;
							LayoutSettings settings = Settings;
							if(settings == null) {
								preventFontModifying = false;
							}
							else {
								preventFontModifying = settings.FontEmbedding;
							}

							bool hasRegular = false;
							bool hasBold = false;
							try {
								FontFamily fontFamily = new FontFamily(FontName);
								hasRegular = hasRegular || IsWindowsFontStyleAvailable(fontFamily, FontStyle.Regular, preventFontModifying);
								if(!hasRegular) {
									hasRegular = hasRegular || IsWindowsFontStyleAvailable(fontFamily, FontStyle.Italic, preventFontModifying);
								}
								
								hasBold = hasBold || IsWindowsFontStyleAvailable(fontFamily, FontStyle.Bold, preventFontModifying);
								if(!hasBold) {
									hasBold = hasBold || IsWindowsFontStyleAvailable(fontFamily, FontStyle.Bold | FontStyle.Italic, preventFontModifying);
								}
							}
							catch {
							}
							return hasRegular && hasBold;
						}
						else {
							return false;
						}
					default:
						return false;
				}
			}
		}
		#endregion
	}
}
