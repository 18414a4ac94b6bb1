/*
 * Represents a barcode item on a layout and decides which of its editor settings apply. The
 * decisions depend on barcode type, data type, OCR and the printer and input-device info. Getters
 * work out height limits, drawing rectangles with bar-width magnification, and length limits for
 * each barcode type. Most setters wrap a change in one undo transaction, refresh the search
 * barcode and then call SetSize. Three sub-items (OCR, integer part, decimal part) are not
 * serialized: each is created on first access and cleared by Clone. The mWidthResize and
 * mHeightResize flags are raised only while a single resize call is in progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using System.Runtime.InteropServices;

using DalleTro.Language;
using DalleTro.Edit;
using DalleTro.PrinterInfos;
using DalleTro.Files;
using DalleTro.Undo;
using DalleTro.PropertyDisplay;
using DalleTro.Finder;

namespace DalleTro.Elements
{
	/// <summary>
	/// バーコードアイテム
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(LayoutItemBarcodeConverter))]
	public partial class LayoutItemBarcode : LayoutItemField
	{
		#region Bcd32拡張
		/// <summary>
		/// Takes raw struct pointers, so callers need an unsafe context and must keep the
		/// pointed-to structs fixed for the call. bitp is marked In/Out, so the native side may
		/// write into it.
		/// </summary>
		[DllImport("BCD32.dll", CharSet = CharSet.Ansi)]
		public unsafe static extern short Bcd_Bit(
				Int16 b_type,
				Int16 tenti,
				Int16 kaisetu,
				[In] Int16 *hiritu,
				[In] BDT *bcdp,
				[In, Out] BITD *bitp);
		#endregion

		#region Bcd32互換
		/// <summary>
		/// These encoders share one shape: a device context handle, a read-only input struct and an
		/// RSIZE struct passed in and written back.
		/// </summary>
		[DllImport("BCD32.dll", CharSet = CharSet.Ansi)]
		public unsafe static extern short CC_Encode(IntPtr hDC,
								[In] CCS *cc,
								[In, Out] RSIZE *rs);
		[DllImport("BCD32.dll", CharSet = CharSet.Ansi)]
		public unsafe static extern short QR_Encode(IntPtr hDC,
								[In] QRS *qr,
								[In, Out] RSIZE *rs);
		[DllImport("BCD32.dll", CharSet = CharSet.Ansi)]
		public unsafe static extern short PDF_Encode(IntPtr HDC,
								[In] PDFS *pdf,
								[In, Out] RSIZE *rs);
		[DllImport("BCD32.dll", CharSet = CharSet.Ansi)]
		public unsafe static extern short DATA_Encode(IntPtr HDC,
								[In] DTCS *dtc,
								[In, Out] RSIZE *rs);
		[DllImport("BCD32.dll", CharSet = CharSet.Ansi)]
		public unsafe static extern short MAXI_Encode(IntPtr HDC,
								[In] MAXI *maxi,
								[In, Out] RSIZE *rs);
		#endregion

		#region 各種定義

		protected const int OCRGAP = 5;
		protected const int EXTENSIONLAP = 15; //8DATAと800Xamの高さの差(4DATA_800Xam)
		protected const int UCC128_OCRGAP = 10;
		#endregion

		#region フィールド

		//ブラウザ等からDeepCopyを行った場合はnullとし、
		//特性の最初の参照時にIntegerPartを生成する。
		[NonSerialized]
		private LayoutItemSplitResult mSubItemBarcodeIntegerPart;
		//ブラウザ等からDeepCopyを行った場合はnullとし、
		//特性の最初の参照時にDecimalPartを生成する。
		[NonSerialized]
		private LayoutItemSplitResult mSubItemBarcodeDecimalPart;

		// ポイント9柔軟化対応 
		// ブラウザ等からDeepCopyを行った場合はnullとし、
        // 特性の最初の参照時にOCRを生成する。
		[NonSerialized]
		private LayoutItemBarcodeOcr mSubItemBarcodeOcr;

		private Size mBarcodeSize;
		private Int16 mCellSize;
		private Bitmap mQrSmallBitmap;
		private byte[] mData;
		/// <summary>
		/// The Width, Height, WidthDot, HeightDot, ClientRectangle and Rectangle setters raise
		/// these flags, and finally blocks clear them again. They are therefore true only during
		/// one resize call, for example while SetSize runs inside the Rectangle setter.
		/// </summary>
		private bool mWidthResize;
		private bool mHeightResize;
		protected int mLeftSpacing;
		#endregion

		#region プロパティ

		/// <summary>
		/// バーの高さの最大値[mil]
		/// </summary>
		public override int HeightDotMax
		{
			get
			{
				DalleTro.PrinterInfos.PrinterBarcodeInfo bi = BarcodeInfo;

				// Gives zero when there is no barcode info and for the two RSS composite types. A
				// zero maximum also skips the OCR addition below.
				int heightmax;
				if (bi == null)
				{
					heightmax = 0;
				}
				else
				{
					switch (BarcodeType)
					{
					case BarcodeTypes.RSS_128_CCAB:
					case BarcodeTypes.RSS_128_CCC:
						heightmax = 0;
						break;
					default:
						heightmax = bi.HeightMax;
						break;
					}
				}

				// The OCR height is measured on a string of '0' as long as the OCR sub-item, so it
				// depends on that length and the font, not on the data. Reading SubItemBarcodeOcr
				// creates the sub-item if needed. For example, HeightMax 300, text height 24 and
				// LineFeedPitchDot 4 give 328.
				if (heightmax > 0 && OCR)
				{
					string ocr = new string('0', SubItemBarcodeOcr.Length);
					Size ocrsize = GetOcrSize(ocr);
					int ocrheight = ocrsize.Height + LineFeedPitchDot;
					heightmax += ocrheight;
				}

				return heightmax;
			}
		}
		public override int HeightDotMin
		{
			get
			{
				// Starts from the minimum bar height. For extension barcodes, a fixed 20 is added
				// when the printer counts the extension in the height, and OCR text height is
				// added as in HeightDotMax. For example, 100 + 20 + (24 + 4) = 148.
				int minheight = BarHeightDotMin;
				DalleTro.PrinterInfos.PrinterInfo pi = PrinterInfo;
				if (pi != null)
				{
					if (IsExtensionBarcode(BarcodeType))
					{
						if (pi.BarcodeBehaviorInfo.HeightType == BarcodeHeightTypes.IncludingExtension)
						{
							minheight += 20;
						}
					}
				}

				if (OCR)
				{
					string ocr = new string('0', SubItemBarcodeOcr.Length);
					Size ocrsize = GetOcrSize(ocr);
					int ocrheight = ocrsize.Height + LineFeedPitchDot;
					minheight += ocrheight;
				}
				return minheight;
			}
		}
		public override bool IsEnabledHeight
		{
			get
			{
				return true;
			}
		}

		// ポイント9-特性エディタ柔軟化対応-2012/01/24
		public override bool IsAllowConditionTable
		{
			get
			{
				bool ret;
				switch (DataType)
				{
					case DataTypes.Joined:
						// Joined data that includes a sequence or real-time item cannot use a
						// condition table. All other cases defer to the base class.
						if (IsIncludeSequenceItem || IsIncludeRealTimeItem)
						{
							ret = false;
						}
						else
						{
							ret = base.IsAllowConditionTable;
						}
						break;
					default:
						ret = base.IsAllowConditionTable;
						break;
				}

				return ret;
			}
		}
						
		public override Rectangle DrawingRectangle
		{
			get
			{
				Rectangle rectangle = Rectangle;

				// With a proportional printer font, visible OCR and no free sizing, the rectangle
				// is widened to the measured OCR text width. This keeps a large OCR font from
				// overflowing the item.
				bool isfontproportional = ((FontType == FontTypes.PrinterFont) && (PrinterFontProportional));

				// OCRに巨大なフォントサイズが設定されているときの補正
				if (OCR && ! FreeSize)
				{
					if (isfontproportional)
					{
						EditField ef = GetEditBarcodeOCR(EditMode.Design, 1);
						string text = ef.Text;
						if (! string.IsNullOrEmpty(text))
						{
							Size sz;
							// A 1x1 bitmap serves only as a scratch surface for measuring. The
							// line-feed pitches are zeroed so only the text extent, including
							// character extra spacing, counts.
							using (Bitmap bmp = new Bitmap(1, 1))
							{
								using (Graphics g = Graphics.FromImage(bmp))
								{
									using (DCText dcs = new DCText(g))
									{
										dcs.Font = GetLogFont();

										dcs.TextCharacterExtra = CharPitchDotPrinterFontExpansion;
										dcs.LineFeedPitch = 0;
										dcs.AdditionalLineFeedPitch = 0;

										dcs.UseLogicalHeight = true;
										dcs.UseNormalWidth = true;


										sz = dcs.GetTextExtent(text, null);
									}
								}
							}

							// The width only grows: if the text is narrower, the item width stays.
							rectangle.Width = Math.Max(rectangle.Width, sz.Width);
						}
					}
				}

				{
					// The magnification is applied after OCR widening, so both are scaled. For
					// example, width 200 with magnification 2 gives 400.
					int magnification = GetBarWidthResolutionMagnification(BarcodeType);
					rectangle.Width *= magnification;
				}

				return rectangle;
			}
		}

		public override Rectangle ClientDrawingRectangle
		{
			get
			{
				Rectangle rectangle = DrawingRectangle;

				int magnification = GetBarWidthResolutionMagnification(BarcodeType);

				// Undoes the magnification applied by DrawingRectangle, rounding halves away from
				// zero. For example, 401 / 2 = 200.5 gives 201. The result is then rotated and
				// mapped to display coordinates.
				int delta = (int)Math.Round(((decimal)rectangle.Width / (decimal)magnification), 0, MidpointRounding.AwayFromZero);
				rectangle.Width = (delta);

				Rectangle framerectangle = GetRotatedRectangle(rectangle);
				Rectangle displayrectangle = LayoutFinder.PrinterToDisplay(framerectangle);

				return displayrectangle;
			}
		}

		public override Rectangle ClientRectangle
		{
			get
			{
				return base.ClientRectangle;
			}
			set
			{
				// The value is the rotated frame in display coordinates. Each case turns it back
				// into an unrotated rectangle anchored at the matching corner. Each case also
				// decides which components really changed by comparing the edge that stays fixed
				// under that rotation. For 90 and 270 degrees width and height swap: a 90-degree
				// value (10,20,30,40) becomes (10,60,40,30).
				Rectangle before = ClientRectangle;

				if (before != value)
				{
					Rectangle newvalue;
					bool isxchange, isychange, iswidthchange, isheightchange;
					switch (Rotation)
					{
					case RotationTypes.Rotation90:
						newvalue = new Rectangle(value.X, value.Y + value.Height, value.Height, value.Width);
						isxchange = (before.X != value.X);
						isychange = (before.Y + before.Height != value.Y + value.Height);
						iswidthchange = (before.Height != value.Height);
						isheightchange = (before.Width != value.Width);
						break;
					case RotationTypes.Rotation180:
						newvalue = new Rectangle(value.X + value.Width, value.Y + value.Height, value.Width, value.Height);
						isxchange = (before.X + before.Width != value.X + value.Width);
						isychange = (before.Y + before.Height != value.Y + value.Height);
						iswidthchange = (before.Width != value.Width);
						isheightchange = (before.Height != value.Height);
						break;
					case RotationTypes.Rotation270:
						newvalue = new Rectangle(value.X + value.Width, value.Y, value.Height, value.Width);
						isxchange = (before.X + before.Width != value.X + value.Width);
						isychange = (before.Y != value.Y);
						iswidthchange = (before.Height != value.Height);
						isheightchange = (before.Width != value.Width);
						break;
					case RotationTypes.Rotation0:
					default:
						newvalue = value;
						isxchange = (before.X != value.X);
						isychange = (before.Y != value.Y);
						iswidthchange = (before.Width != value.Width);
						isheightchange = (before.Height != value.Height);
						break;
					}

					// ORing keeps a flag that an outer Width or Height setter has already raised.
					mWidthResize = mWidthResize || iswidthchange;
					mHeightResize = mHeightResize || isheightchange;

					Rectangle newrect = LayoutFinder.DisplayToPrinter(newvalue);
					Rectangle currentrect = Rectangle;

					// Components that did not change keep their current printer values. This stops
					// display-to-printer rounding from moving the sides that were left alone.
					if (! isxchange)
					{
						newrect.X = currentrect.X;
					}
					if (! isychange)
					{
						newrect.Y = currentrect.Y;
					}
					if (! iswidthchange)
					{
						newrect.Width = currentrect.Width;
					}
					if (! isheightchange)
					{
						newrect.Height = currentrect.Height;
					}

					Rectangle = newrect;
				}
			}
		}

		public override Rectangle Rectangle
		{
			get
			{
				return base.Rectangle;
			}
			set
			{
				// The whole change is one undo transaction, committed in finally even if a step
				// throws. BarWidth is read first so the code can tell whether the resize changed
				// the bar width and then ask the user to confirm.
				Rectangle before = Rectangle;

				if (before != value)
				{
					LayoutUndoTransaction undoTransaction = StartTransaction();
					try
					{
						int bw = BarWidth;

						mHeightResize = mHeightResize || (before.Height != value.Height);
						mWidthResize = mWidthResize || (before.Width != value.Width);

						// Width and height are clamped to at least 1, so a width of 0 is stored as
						// 1. SetSize runs only when the clamped size differs from before.
						int width = Math.Max(1, value.Width);
						int height = Math.Max(1, value.Height);

						XDot = value.X;
						YDot = value.Y;
						SetFieldValue(undoTransaction, mLayoutFileItem, "Width", width);
						SetFieldValue(undoTransaction, mLayoutFileItem, "Height", height);
						if (before.Width != width || before.Height != height)
						{
							SetSize();
						}
                        
						if (bw != BarWidth)
						{
							ShowBarWidthChangeConfirmMessage();
						}
					}
					finally
					{
						// Clearing here means a later non-resize update never sees flags left over
						// from this call.
						mWidthResize = false;
						mHeightResize = false;
						CommitTransaction(undoTransaction);
					}
				}
			}
		}

		/// <summary>
		/// Reverse is fixed off: the getter returns false, the setter discards the value, and the
		/// property is hidden from browsing.
		/// </summary>
		[Browsable(false)]
		public override bool Reverse
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		[Browsable(false)]
		public override bool IsEnabledReverse
		{
			get
			{
				return false;
			}
		}


		// ポイント9柔軟化対応 
		public override IList<LayoutItemSpecialField> SpecialFields
		{
			get
			{
				// Returns a read-only copy of the base list plus the OCR sub-item. The integer and
				// decimal parts are added only when the price item info allows reference text and
				// barcode.
				List<LayoutItemSpecialField> list = new List<LayoutItemSpecialField>(base.SpecialFields);

				LayoutItemBarcodeOcr ocr = SubItemBarcodeOcr;
				if (ocr != null)
				{
					list.Add(ocr);
				}

				if (InputDeviceInfo.PriceItemInfo.IsAvailableReferenceTextAndBarcode)
				{
					LayoutItemSplitResult intpart = SubItemBarcodeIntegerPart;
					if (intpart != null)
					{
						list.Add(intpart);
					}
					LayoutItemSplitResult decpart = SubItemBarcodeDecimalPart;
					if (decpart != null)
					{
						list.Add(decpart);
					}
				}

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// 整数部
		/// </summary>
		[Browsable(false)]
		public LayoutItemSplitResult SubItemBarcodeIntegerPart
		{
			get
			{
				// Created lazily because the field is not serialized and Clone clears it.
				// LayoutFinder is set again on every access, so the part follows the owner's
				// current finder.
				if (mSubItemBarcodeIntegerPart == null)
				{
					mSubItemBarcodeIntegerPart = new LayoutItemSplitResult(LayoutFinder, this, LayoutItemSplitResult.SplitResultTypes.IntegerPart);
				}

				LayoutItemSplitResult split = mSubItemBarcodeIntegerPart;
				split.LayoutFinder = LayoutFinder;
				return split;
			}
		}

		/// <summary>
		/// 小数部
		/// </summary>
		[Browsable(false)]
		public LayoutItemSplitResult SubItemBarcodeDecimalPart
		{
			get
			{
				if (mSubItemBarcodeDecimalPart == null)
				{
					mSubItemBarcodeDecimalPart = new LayoutItemSplitResult(LayoutFinder, this, LayoutItemSplitResult.SplitResultTypes.DecimalPart);
				}

				LayoutItemSplitResult split = mSubItemBarcodeDecimalPart;
				split.LayoutFinder = LayoutFinder;
				return split;
			}
		}
        
		/// <summary>
		/// ＯＣＲ項目
		/// </summary>
		// ポイント9柔軟化対応(初期化を遅延させる。
		// ポイント9で初期化開始前にコンストラクタでTextが設定されないため)
		[Browsable(false)]
		public LayoutItemBarcodeOcr SubItemBarcodeOcr
		{
			get
			{
				// Unlike the split parts, this sub-item gets Update once when it is created. Its
				// LayoutFinder is not refreshed on later accesses.
				if (mSubItemBarcodeOcr == null)
				{
					mSubItemBarcodeOcr = new LayoutItemBarcodeOcr(LayoutFinder, this);
					mSubItemBarcodeOcr.Update();
				}
				return mSubItemBarcodeOcr;
			}
		}
        

        [LocalizedCategory("DisplayNameBarcodeCategoryOCR")]
		public override FontCharSetTypes FontCharset
		{
			get
			{
				return base.FontCharset;
			}
			set
			{
				base.FontCharset = value;
			}
		}

		/// <summary>
		/// The getter always gives false, even though the setter still stores the value in the base
		/// class.
		/// </summary>
		[Browsable(false)]
		public override bool FontVertical
		{
			get
			{
				return false;
			}
			set
			{
				base.FontVertical = value;
			}
		}

		public override bool IsEnabledFontVertical
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// 選択できるプリンタフォント種別リストを取得する。
		/// </summary>
		/// <returns>選択できるプリンタフォント種別リスト。</returns>
		public override IList<PrinterFontType> AvailablePrinterFontTypes
		{
			get
			{
				// Offers Kanji as the only printer font type, in a new list on every call.
				return new List<PrinterFontType>(
						new PrinterFontType[] {
                            PrinterFontType.Kanji,
				});
			}
		}

		public override bool IsEnabledVariableLength
		{
			get
			{
				bool ret;

				// A positive fixed input length disables variable length, except for Reference
				// data, which defers to the base class.
				if (DataType == DataTypes.Reference)
				{
					ret = base.IsEnabledVariableLength;
				}
				else if (FixedInputLength > 0)
				{
					ret = false;
				}
				else
				{
					ret = base.IsEnabledVariableLength;
				}

				return ret;
			}
		}

		/// <summary>
		/// バーコードの文字数を設定する
		/// </summary>
		public override int Length
		{
			get
			{
				int len;
				// UPCA_2 variants clamp the stored length to 11..13 unless the length is variable,
				// so 9 becomes 11 and 15 becomes 13. Other types use a positive FixedInputLength
				// in place of the stored length.
				switch (BarcodeType)
				{
				case BarcodeTypes.UPCA_2:
				case BarcodeTypes.UPCA_2_Extension:
				case BarcodeTypes.UPCA_2_OCR:
					len = base.Length;
					if (!VariableLength)
					{
						if (len < 11)
						{
							len = 11;
						}
						if (len > 13)
						{
							len = 13;
						}
					}
					break;
				default:
					len = FixedInputLength;
					if (len <= 0)
					{
						len = base.Length;
					}
					break;
				}
				return len;
			}
			set
			{
				// The new length is validated against the settings it would produce. The file item
				// gets them briefly, a default value is built and checked, and the backups are
				// restored in finally. The file item is therefore unchanged whether the check
				// passes or throws, and the real change is then recorded through SetFieldValue.
				DalleTro.Files.LayoutFileItemBarcode item = (DalleTro.Files.LayoutFileItemBarcode)mLayoutFileItem;

				int length_Backup = item.Length;
				if (length_Backup != value)
				{
					// Read before the change so the old input range can be compared with the old
					// full length below.
					int barcodelength = Length;

					int inputpos_Backup = item.InputStart; //1オリジンで保持
					int inputlen_Backup = item.InputLength;
					LayoutUndoTransaction undoTransaction = StartTransaction();
					try
					{
						PropertyDescriptor pd = TypeDescriptorUtility.GetProperty(this, "Length", false);
						PropertyInputCheck.CheckInputLength(value, this, pd);

						// The input start (1-origin) and input length are reset so that the whole
						// new length is used.
						int inputstart = 1;
						int inputlength = value;

						{
							try
							{
								item.InputStart = inputstart;
								item.InputLength = inputlength;
								item.Length = value;

								string defaultvalue = EditBarcode.GetDefaultValue(this, EditBarcode.BarcodeEditMode.Barcode);

								EditBarcode.IsValidBarcodeString(defaultvalue, this, EditMode.Design);
							}
							finally
							{
								item.InputStart = inputpos_Backup;
								item.InputLength = inputlen_Backup;
								item.Length = length_Backup;
							}
						}

						SetFieldValue(undoTransaction, mLayoutFileItem, "InputStart", inputstart);
						SetFieldValue(undoTransaction, mLayoutFileItem, "InputLength", inputlength);
						SetFieldValue(undoTransaction, mLayoutFileItem, "Length", value);

						// A WarningException is shown as a warning and the change is kept. Any
						// other exception rolls back the transaction and is rethrown, and the
						// outer finally still calls CommitTransaction.
						try
						{
							UpdateSearchBarcode(false);
						}
						catch (WarningException wex)
						{
							System.Windows.Forms.MessageBox.Show(wex.Message, LibraryConfiguration.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
						catch
						{
							RollbackTransaction(undoTransaction);
							throw ;
						}

						SetSize();
					}
					finally
					{
						CommitTransaction(undoTransaction);
					}

					// After the commit, a length mismatch with the preset table is reported. This
					// is skipped for fixed, non-empty Input text and when table conversion is on.
					PresetTableDefinition pd2 = PresetTableDefinition;
					if (pd2 != null)
					{
						bool isfixedandnotempty = (DataType == DataTypes.Input && TextUseage == TextUseageTypes.Fixed && !string.IsNullOrEmpty(Text));
                        if (!isfixedandnotempty && !TableConversion)
						{
							ShowWarningForDifferenceOfLength(pd2);
						}
					}

					if (IsEnabledInputStart || IsEnabledInputLength)
					{
						// Tells the user that a customized input range (not starting at 1, or not
						// spanning the full length) was reset.
						if (inputpos_Backup != 1 || inputlen_Backup != barcodelength)
						{
							System.Windows.Forms.MessageBox.Show(MessageString.BarcodeInputLengthChanged, LibraryConfiguration.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
						}
					}
				}
			}
		}

		/// <summary>
		/// 文字数の下限値
		/// </summary>
		public override int LengthMin
		{
			get
			{
				int minlen = base.LengthMin;

				// UPCA_2 variants clamp the minimum to 11..13, and UPCAddOn raises it to at least
				// 2.
				switch (BarcodeType)
				{
				case BarcodeTypes.UPCA_2:
				case BarcodeTypes.UPCA_2_Extension:
				case BarcodeTypes.UPCA_2_OCR:
					minlen = Math.Max(minlen, 11);
					minlen = Math.Min(minlen, 13);
					break;
				case BarcodeTypes.UPCAddOn:
					minlen = Math.Max(minlen, 2);
					break;
				}

				return minlen;
			}
		}

		/// <summary>
		/// 文字数の上限値
		/// </summary>
		public override int LengthMax
		{
			get
			{
				// Starts from the device's maximum field length when device info exists, otherwise
				// from the base class. UPCA_2 variants clamp to 11..13 and UPCAddOn caps at 5.
				// Other types subtract one character for a generated check digit and the start and
				// stop characters. For example, 50 with generation, start "A" and stop "B" gives
				// 47.
				int maxlen;

				InputDeviceInfo device = InputDeviceInfo;
				if (device == null)
				{
					maxlen = base.LengthMax;
				}
				else
				{
					maxlen = device.BarcodeItemInfo.FieldLengthMax;
				}

				switch (BarcodeType)
				{
				case BarcodeTypes.UPCA_2:
				case BarcodeTypes.UPCA_2_Extension:
				case BarcodeTypes.UPCA_2_OCR:
					maxlen = Math.Max(maxlen, 11);
					maxlen = Math.Min(maxlen, 13);
					break;
				case BarcodeTypes.UPCAddOn:
					maxlen = Math.Min(maxlen, 5);
					break;
				default:
					// チェックデジットが付加される分を考慮
					if (CheckDigitBehavior == CheckDigitBehaviorTypes.Generation)
					{
						maxlen -= 1;
					}
					// スタートコードストップコードの文字数分を考慮
					if (this.StartStopChar)
					{
						maxlen -= this.StartChar.Length;
						maxlen -= this.StopChar.Length;
					}
					break;
				}

				return maxlen;
			}
		}

		public override bool IsEnabledLength
		{
			get
			{
				if (FixedInputLength > 0)
				{
					return false;
				}
				else
				{
					return base.IsEnabledLength;
				}
			}
		}

		/// <summary>
		/// 文字数可変設定
		/// </summary>
		public override bool VariableLength
		{
			get
			{
				return base.VariableLength;
			}
			set
			{
				DalleTro.Files.LayoutFileItemField item = (DalleTro.Files.LayoutFileItemField)mLayoutFileItem;
				bool varlen_Backup = item.VariableLength;

				// Follows the same pattern as the Length setter: one transaction,
				// UpdateSearchBarcode with its warning and rollback handling, then SetSize.
				if (varlen_Backup != value)
				{
					LayoutUndoTransaction undoTransaction = StartTransaction();
					try
					{
						SetFieldValue(undoTransaction, mLayoutFileItem, "VariableLength", value);

						try
						{
							UpdateSearchBarcode(false);
						}
						catch (WarningException wex)
						{
							System.Windows.Forms.MessageBox.Show(wex.Message, LibraryConfiguration.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
						catch
						{
							RollbackTransaction(undoTransaction);
							throw ;
						}
						SetSize();
					}
					finally
					{
						CommitTransaction(undoTransaction);
					}
				}
			}
		}

		public override int FieldLength
		{
			get
			{
				int res;

				//参照文字列の場合は、そのまま
				if (DataType == DataTypes.Reference && !TableConversion)
				{
					res = base.FieldLength;
				}
				else
				{
					res = Length;

					// チェックデジット計算文字のプラス分
					switch (CheckDigitBehavior)
					{
					case CheckDigitBehaviorTypes.Generation:
						res += 1;
						break;
					}
					// スタートストップ付与文字のプラス分
					res += StartChar.Length;
					res += StopChar.Length;
				}

				return res;
			}
		}

		public override bool IsEnabledPrinterFont
		{
			get
			{
				// Font and pitch settings matter only when OCR text is printed, so without OCR
				// they are disabled.
				if (OCR)
				{
					return base.IsEnabledPrinterFont;
				}

				return false;
			}
		}
        
		public override bool IsEnabledWindowsFont
		{
			get
			{
				if (OCR)
				{
					return base.IsEnabledWindowsFont;
				}

				return false;
			}
		}
		public override bool IsEnabledCharPitch
		{
			get
			{
				if (OCR)
				{
					return base.IsEnabledCharPitch;
				}

				return false;
			}
		}
		public override bool IsEnabledHorizontalAlignment
		{
			get
			{
				// With OCR and a printer font, a printer that supports area definition always
				// enables alignment. All other OCR cases defer to the base class.
				if (OCR)
				{
					switch (FontType)
					{
					case FontTypes.PrinterFont:
						bool a_f;
						var pinfo = PrinterInfo;
						if (pinfo == null)
						{
							a_f = false;
						}
						else
						{
							a_f = pinfo.ModificationInfo.IsAvailableAreaDefinition;
						}
						if (a_f)
						{
							return true;
						}
						else
						{
							return base.IsEnabledHorizontalAlignment;
						}
					default:
						return base.IsEnabledHorizontalAlignment;
					}
				}

				return false;
			}
		}

		[Browsable(false)]
		public override VerticalAlignmentTypes VerticalAlignment
		{
			get
			{
				return base.VerticalAlignment;
			}
			set
			{
				base.VerticalAlignment = value;
			}
		}

		public override bool IsEnabledVerticalAlignment
		{
			get
			{
				return false;
			}
		}

		public override FillingTypes Filling
		{
			get
			{
				FillingTypes fillingType;

				// Joined data without table conversion, and QR2 when the device supports join user
				// definitions, are forced to NotFill.
				if(DataType == DataTypes.Joined && ! TableConversion)
				{
					fillingType = FillingTypes.NotFill;
				}
				else if (BarcodeType == BarcodeTypes.QR2 && InputDeviceInfo.FormatInfo.JoinUserDefinitionSupport)
				{
					fillingType = FillingTypes.NotFill;
				}
				else
				{
					fillingType = base.Filling;
				}

				return fillingType;
			}
			set
			{
				// Compares against the effective Filling, so assigning the value that is already
				// forced does nothing.
				FillingTypes b = Filling;
				if (b != value)
				{
					LayoutUndoTransaction undoTransaction = StartTransaction();
					try
					{
						SetFieldValue(undoTransaction, mLayoutFileItem, "Filling", value);

						try
						{
							UpdateSearchBarcode(false);
						}
						catch (WarningException wex)
						{
							System.Windows.Forms.MessageBox.Show(wex.Message, LibraryConfiguration.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
						catch
						{
							RollbackTransaction(undoTransaction);
							throw ;
						}

						SetSize();
					}
					finally
					{
						CommitTransaction(undoTransaction);
					}
				}
			}
		}
        
		public override bool IsEnabledFilling
		{
			get
			{
				if (TableConversion)
				{
					return false;
				}
				else
				{
					return base.IsEnabledFilling;
				}
			}
		}

		public override bool IsEnabledFillingNotFill
		{
			get
			{
				// Two-dimensional symbols cannot choose NotFill.
				bool a = Is2DimensionSymbol(BarcodeType);

				if (a)
				{
					return false;
				}
				else
				{
					return base.IsEnabledFillingNotFill;
				}
			}
		}
		public override bool IsEnabledFillingAlignLeftWithSpace
		{
			get
			{
				bool a = IsBarcodeAvailableSpace;

				// For NW7, space padding is offered only when the check digit is generated. This
				// matches the numeric-only rule in InputCharCheckType.
				if (a && BarcodeType == BarcodeTypes.NW7 && CheckDigitBehavior != CheckDigitBehaviorTypes.Generation)
				{
					a = false;
				}

				return a;
			}
		}
		public override bool IsEnabledFillingAlignRightWithSpace
		{
			get
			{
				bool a = IsBarcodeAvailableSpace;

				if (a && BarcodeType == BarcodeTypes.NW7 && CheckDigitBehavior != CheckDigitBehaviorTypes.Generation)
				{
					a = false;
				}

				return a;
			}
		}
        
		public override bool IsEnabledDataSet
		{
			get
			{
				// Without OCR, data can be set only in a template or preset layout: Text and Input
				// always, BinaryData only in a template, and nothing else.
				if (OCR)
				{
					return base.IsEnabledDataSet;
				}
				else
				{
					LayoutItemFinder lif = LayoutFinder;
					bool isTpl = (lif != null ? lif.IsTemplate : false);
					bool isPL = (lif != null ? lif.IsPresetLayout : false);
					if (isTpl || isPL)
					{
						switch (DataType)
						{
						case DataTypes.Text:
						case DataTypes.Input:
							return true;
						case DataTypes.BinaryData:
							return isTpl;
						case DataTypes.Joined:
						default:
							return false;
						}
					}
					else
					{
						return false;
					}
				}
			}
		}

		[Browsable(false)]
		public PrinterBarcodeInfo BarcodeInfo
		{
			get
			{
				PrinterInfo pi = PrinterInfo;
				if (pi == null)
				{
					return null;
				}
				else
				{
					return pi.GetBarcode(BarcodeType);
				}
			}
		}

		[Browsable(false)]
		public FillingTypes OCRFilling
		{
			get
			{
				// UPCE OCR text is right-aligned with zero padding, and all other types are left
				// unfilled.
				switch (BarcodeType)
				{
				case BarcodeTypes.UPCE:
					return FillingTypes.AlignRightWithZero;
				default:
					return FillingTypes.NotFill;
				}
			}
		}

		[Browsable(false)]
		public override int ExCharNo
		{
			get
			{
				return base.ExCharNo;
			}
			set
			{
				base.ExCharNo = value;
			}
		}

		[Browsable(false)]
		public bool IsEnableUseScalarbleFontForOcr
		{
			get
			{
				// Defaults to true when there is no printer barcode info.
				bool result = true;
				PrinterBarcodeInfo bcinfo = BarcodeInfo;
				if (bcinfo != null)
				{
					result = bcinfo.IsEnableUseScalarbleFontForOcr;
				}
				return result;
			}
		}

        public override InputCharCheckTypes InputCharCheckType
		{
			get
			{
				InputCharCheckTypes result;

				// Numeric-only barcodes, and NW7 without a generated check digit, are forced to
				// numeric checking. IsEnabledInputCharCheckType disables the setting under the
				// same conditions, so the forced value cannot be edited.
				if (IsBarcodeOnlyNumeric)
				{
					result = InputCharCheckTypes.Numeric;
				}
                // (5.0以降対応)仕様上変えるのも怖いので追加の条件です。
				else if (BarcodeType == BarcodeTypes.NW7 && CheckDigitBehavior != CheckDigitBehaviorTypes.Generation)
				{
					result = InputCharCheckTypes.Numeric;
				}
				else
				{
					result = base.InputCharCheckType;
				}
				return result;
			}
			set
			{
				base.InputCharCheckType = value;
			}
		}
		public override bool IsEnabledInputCharCheckType
		{
			get
			{
				bool result;

				if (IsBarcodeOnlyNumeric)
				{
					result = false;
				}
                // (5.0以降対応)仕様上変えるのも怖いので追加の条件です。
                else if (BarcodeType == BarcodeTypes.NW7 && CheckDigitBehavior != CheckDigitBehaviorTypes.Generation)
                {
                    result = false;
                }
				else
				{
					result = base.IsEnabledInputCharCheckType;
				}

				return result;
			}
		}


		public override InputLengthCheckTypes InputLengthCheck
		{
			get
			{
				InputLengthCheckTypes result;
				DataTypes d = DataType;

				// Table conversion makes Text, Input and Reference input required. Fixed-length
				// one-dimensional Text and Input use Completion. Two-dimensional or
				// variable-length types require input for Text and defer to the base class for
				// Input.
				bool is2dim = Is2DimensionSymbol(BarcodeType);
				bool isvariablelength = IsVariableLength(BarcodeType);

				switch (d)
				{
				case DataTypes.Text:
				case DataTypes.Input:
					if (TableConversion)
					{
						result = InputLengthCheckTypes.InputRequired;
					}
					else
					{
						if (is2dim || isvariablelength)
						{
							if (d == DataTypes.Text)
							{
								result = InputLengthCheckTypes.InputRequired;
							}
							else
							{
								result = base.InputLengthCheck;
							}
						}
						else
						{
							result = InputLengthCheckTypes.Completion;
						}
					}
					break;
				case DataTypes.Reference:
					if (TableConversion)
					{
						result = InputLengthCheckTypes.InputRequired;
					}
					else
					{
						result = base.InputLengthCheck;
					}
					break;
				default:
					result = base.InputLengthCheck;
					break;
				}

				return result;
			}
			set
			{
				base.InputLengthCheck = value;
				// Resized after storing because the length check setting can affect the item's
				// size.
				SetSize();
			}
		}
		#endregion

		#region 操作メソッド

		public LayoutItemBarcode(DalleTro.Finder.LayoutItemFinder layoutFinder) : base(layoutFinder)
		{
			// Needs a non-null PrinterInfo, because the default barcode OCR font is read from it
			// without a check.
			mInputValue = GetDefaultInputText();
			DalleTro.PrinterInfos.PrinterInfo pi = PrinterInfo;
			InitPrinterFont(pi.DefaultBarcodeOCRFontInfo, pi.BasicInfo);
		}

		public LayoutItemBarcode(LayoutFileItemBarcode fileItemBarcode, DalleTro.Finder.LayoutItemFinder layoutFinder) : base(fileItemBarcode, layoutFinder)
		{
			// Only the default input text is set here; the printer font is not initialized.
			mInputValue = GetDefaultInputText();
		}

		public override object Clone()
		{
			LayoutItemBarcode ret;

			// The sub-items were created with the original item as owner. Clearing them after the
			// base clone makes the copy build its own sub-items on first access.
			ret = (LayoutItemBarcode)base.Clone();

			//全ての設定を終えた後であることに注意。
			ret.mSubItemBarcodeOcr = null;
			ret.mSubItemBarcodeIntegerPart = null;
			ret.mSubItemBarcodeDecimalPart = null;

			return ret;
		}
        
		public override string DefaultName
		{
			get
			{
				return DisplayString.DefaultBarcodeName;
			}
		}

		/// <summary>
		/// ユーザがアイテムの幅を変更した場合はuser-definedとなる
		/// </summary>
		/// <value></value>
		public override decimal Width
		{
			get
			{
				return base.Width;
			}
			set
			{
				try
				{
					// The flag is raised only for the base setter's duration and cleared in
					// finally, even if that setter throws.
					mWidthResize = true;
					base.Width = value;
				}
				finally
				{
					mWidthResize = false;
				}
			}
		}

		/// <summary>
		/// ユーザがバーコードアイテムの幅を変更した場合は、UserDefinedとなる
		/// </summary>
		/// <value></value>
		public override int WidthDot
		{
			get
			{
				return base.WidthDot;
			}
			set
			{
				try
				{
					mWidthResize = true;
					base.WidthDot = value;
				}
				finally
				{
					mWidthResize = false;
				}
			}
		}
		public override bool IsEnabledWidth
		{
			get
			{
				return true;
			}
		}
		public override decimal Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				try
				{
					mHeightResize = true;
					base.Height = value;
				}
				finally
				{
					mHeightResize = false;
				}
			}
		}

		/// <summary>
		/// ユーザがバーコードアイテムの高さを変更した場合は、UserDefinedとなる
		/// </summary>
		/// <value></value>
		public override int HeightDot
		{
			get
			{
				return base.HeightDot;
			}
			set
			{
				try
				{
					mHeightResize = true;
					base.HeightDot = value;
				}
				finally
				{
					mHeightResize = false;
				}
			}
		}
		#endregion
	}
}
