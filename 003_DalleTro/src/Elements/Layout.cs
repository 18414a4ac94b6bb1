/*
 * Holds one editable label layout in memory. It keeps the user objects in z-order, a fixed set of
 * special objects (layout and preset number and name, printer number, print quantity, base date,
 * scan data set, binary data), groups, and optional input, text merge, print history and condition
 * table parts, all loaded from a LayoutFile and written back to it by SetLayoutFile before any
 * save. Every mutator opens an undo transaction, runs add, remove, insert or field-change
 * commands, records the selection and commits in a finally block; when all transactions are
 * committed the Refresh event fires. Drawing converts millimetres and printer dots to screen
 * pixels using Origin and Zoom, paints the sheet, then renders each object into a temporary
 * bitmap, rotates it and composites it. Objects and groups reach the layout through a shared
 * LayoutItemFinder, which Clone and ConstructLayoutFinder rebuild and hand out again.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.IO;
using System.Globalization;
using System.Drawing.Imaging;
using DalleTro.Undo;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Finder;
using DalleTro.Projects;
using DalleTro.Edit;
using DalleTro.Language;
using DalleTro.ClipboardData;

namespace DalleTro.Elements
{
	/// <summary>
	/// Layoutを表すクラスです。
	/// </summary>
	[
	Serializable
	]
	public class Layout : MarshalByRefObject, ICloneable, ILayoutPreview
	{
		/// <summary>
		/// Suffix appended by ChangeItemNameFileDirect to the name of an object that already holds
		/// the wanted name, moving it to a distinct temporary name before the target is renamed.
		/// </summary>
		private const string TEMPORARY_ITEM_NAME_SUFFIX = "{87062AA8-486E-4045-B877-E35B30E04EF4}";

		#region フィールド

		/// <summary>
		/// Backing file object. The constructors set it, and SetLayoutFile copies the in-memory
		/// state into it before Save, SaveAs, the backup saves and GetFileData. RelativePath and
		/// IsSaved read it directly.
		/// </summary>
		private LayoutFile mLayoutFile;
		/// <summary>
		/// Current settings. The Settings setter and ChangeTaxRate replace this field through
		/// LayoutChangeItemFieldCommand, which names it by the string "mSettings", so renaming the
		/// field also requires changing those strings.
		/// </summary>
		private LayoutSettings mSettings;
		/// <summary>
		/// Not serialized, so after deserialization it stays null until the ProjectFinder setter
		/// runs; UserItems_Q, GetFieldValue and Remove dereference it.
		/// </summary>
		[
		NonSerialized
		]
		private ProjectItemFinder mProjectFinder;
		/// <summary>
		/// One finder shared by every object, group, input, print history and condition table of
		/// this layout; Clone and ConstructLayoutFinder create a new one and assign it to all of
		/// them.
		/// </summary>
		[
		NonSerialized
		]
		private LayoutItemFinder mLayoutFinder;

		/// <summary>
		/// User objects in stacking order: later entries are drawn later and HitTest scans from the
		/// end, so the last entry is the topmost. Set-print, head and tail label objects are kept
		/// here whatever the current settings say; UserItems filters them.
		/// </summary>
		private List<LayoutItem> mItems;
		/// <summary>
		/// Special objects built by the constructors rather than stored in mItems; AllItems, change
		/// tracking and delegate wiring include them, while UserItems does not.
		/// </summary>
		private LayoutItemLayoutNo mItemLayoutNo;
		private LayoutItemLayoutName mItemLayoutName;
		private LayoutItemPresetNo mItemPresetNo;
		private LayoutItemPresetName mItemPresetName;
		private LayoutItemPrinterNo mItemPrinterNo;
		private LayoutItemPrintQuantity mItemPrintQuantity;
		private LayoutItemBaseDate mItemBaseDate;
		private LayoutItemScanDataSetField mItemScanDataSetField;
		/// <summary>
		/// Both constructors seed this list with one Esc entry; InitItem looks that entry up by
		/// type when it creates a command field.
		/// </summary>
		private List<LayoutItemBinaryData> mItemBinaryDatas;

		/// <summary>
		/// Top-level groups only; subgroups are reached through their parent LayoutGroup.
		/// </summary>
		private List<LayoutGroup> mGroups;
		/// <summary>
		/// Groups released by ungrouping, kept so RecreateGroup can restore them. Not serialized,
		/// created lazily by RemovedGroups, and reset to null by Clone.
		/// </summary>
		[
		NonSerialized
		]
		private List<LayoutGroup> mRemovedGroups;

		/// <summary>
		/// Optional parts; null means the layout has none, and SetLayoutFile then writes null into
		/// the file. The Get methods create the input, print history and condition table on first
		/// use.
		/// </summary>
		private LayoutInput mInput;
		private LayoutTextMerge mTextMerge;
		private LayoutPrintHistory mPrintHistory;
		private LayoutConditionTable mConditionTable;

		/// <summary>
		/// Screen-pixel offset of the sheet's top-left corner; DisplayToPrinter subtracts it and
		/// PrinterToDisplay adds it back.
		/// </summary>
		private PointF mOrigin;
		/// <summary>
		/// Zoom in percent: conversions divide it by 100, so 100 is actual size and 200 doubles
		/// every pixel length.
		/// </summary>
		private float mZoom;

		/// <summary>
		/// Page most recently drawn in Preview or DumpPreview, 0 after other modes; DrawItem
		/// recomputes connected object sizes only when the requested page differs from it.
		/// </summary>
		[
		NonSerialized
		]
		private int mPreviousDrawingPage;

		/// <summary>
		/// Only the layout's own dirty flag; the IsChanged property also looks at settings, objects
		/// and the optional parts.
		/// </summary>
		[
		NonSerialized
		]
		private bool mIsChanged;
		/// <summary>
		/// Created on first access by the UndoManager property, which also hooks its commit event
		/// to RefreshLayout; Clone sets it to null so the copy starts its own history.
		/// </summary>
		[
		NonSerialized
		]
		private LayoutUndoManager mUndoManager;

		/// <summary>
		/// Raw flag set by callers; IsOnEditMode also reports true for a layout that has never been
		/// saved.
		/// </summary>
		[
		NonSerialized
		]
		private bool mIsOnEditMode;

		/// <summary>
		/// Only stored and returned here; Clone resets it to false.
		/// </summary>
		[
		NonSerialized
		]
		private bool mIsQRResource;

		#endregion

		#region イベント宣言

		/// <summary>
		/// レイアウトが変更されたときに発生します。
		/// </summary>
		public event EventHandler<RefreshEventArgs> Refresh;

		#endregion

		#region 静的メソッド

		/// <summary>
		/// Returns the desktop window handle as an int; GetDesktopGraphics wraps it in an IntPtr to
		/// get a Graphics whose DPI is used for every display conversion.
		/// </summary>
		[
		DllImport("User32.dll", CharSet=CharSet.Unicode)
		]
		protected static extern int GetDesktopWindow();

		#endregion

		#region プロパティ

		/// <summary>
		///  背景色を取得します。
		/// </summary>
		public Color SheetColor
		{
			// Fixed white sheet; DrawItem fills the background with it and shades an object's area
			// only when the object reports a different background colour.
			get
			{
				return Color.White;
			}
		}

		/// <summary>
		/// Layoutの設定を取得します。
		/// </summary>
		public LayoutSettings Settings
		{
			get
			{
				return this.mSettings;
			}
			// Settings are replaced by an undoable command rather than by direct assignment, so
			// the change can be undone and appears in the transaction.
			set
			{
				LayoutSettings oldValue = this.mSettings;
				// Reference comparison: assigning the same instance does nothing, while an equal
				// but distinct clone still creates an undo step.
				if (oldValue!=value)
				{
					LayoutUndoManager undoManager = this.UndoManager;
					LayoutUndoTransaction tran = undoManager.StartTransaction();
					try
					{
						// The command sets the field named "mSettings" through reflection-style
						// lookup by name; executed is false when the command reports nothing was
						// done, and then the dirty flag stays as it was.
						LayoutChangeItemFieldCommand command = new LayoutChangeItemFieldCommand(this, "mSettings", value);
						bool executed = tran.ExecuteCommand(command);
						if (executed)
						{
							this.mIsChanged = true;
						}
					}
					finally
					{
						// Committing in finally keeps the transaction stack balanced even when the
						// command throws.
						undoManager.CommitTransaction(tran);
					}
				}
			}
		}

		/// <summary>
		/// 印刷数オブジェクトを取得します。
		/// </summary>
		public LayoutItemPrintQuantity ItemPrintQuantity
		{
			get
			{
				return this.mItemPrintQuantity;
			}
		}

		/// <summary>
		/// 基準日付を取得します。
		/// </summary>
		public LayoutItemBaseDate ItemBaseDate
		{
			get
			{
				return this.mItemBaseDate;
			}
		}

		/// <summary>
		/// 申請情報データセットを取得します。
		/// </summary>
		public LayoutItemScanDataSetField ItemScanDataSetField
		{
			get
			{
				return this.mItemScanDataSetField;
			}
		}

		public float Zoom
		{
			get { return this.mZoom; }
			set { this.mZoom = value; }
		}

		public PointF Origin
		{
			get { return this.mOrigin; }
			set { this.mOrigin = value; }
		}

		/// <summary>
		/// シートのピクセルサイズを取得します。
		/// </summary>
		/// <param name="g">DPIを取得するグラフィックスです。</param>
		/// <param name="zoom">ズーム比で、1.0で等倍となります。</param>
		/// <param name="isHeadLabel">先頭ラベルかどうかです。</param>
		/// <param name="isTailLabel">末尾ラベルかどうかです。</param>
		/// <param name="setPrintCount">セット印刷番号です。</param>
		/// <returns>指定されたシートのピクセルサイズです。</returns>
		public SizeF GetSheetSizePixel(Graphics g, float zoom, bool isHeadLabel, bool isTailLabel, int setPrintCount)
		{
			// Returns an empty size when there are no settings or no printer info, so callers get
			// 0×0 instead of an exception.
			LayoutSettings settings = this.Settings;
			if (settings == null)
			{
				return Size.Empty;
			}

			// Works on a copy so the height selection below cannot alter the live settings.
			settings = (LayoutSettings)this.Settings.Clone();
			float sheetHeight = (float)settings.SheetHeight;

			if (settings.IsEnabledVariableLabel)
			{
				// For variable labels the height comes from SelectSheetHeight for the head, tail
				// or set-print label; 0 means no specific height, and the fixed SheetHeight stays
				// in use.
				Decimal variableSheetHeight = settings.SelectSheetHeight(isHeadLabel, isTailLabel, setPrintCount);
				if (variableSheetHeight != 0M)
				{
					sheetHeight = (float)variableSheetHeight;
				}
			}

			// The bottom label margin is added to the height; for a 50 mm sheet 30 mm high with a
			// 2 mm margin the size converted is 50 × 32 mm.
			SizeF sizeMm = new SizeF((float)settings.SheetWidth,
				sheetHeight + (float)settings.LabelMarginV);
			PrinterInfo pi = settings.PrinterInfo;
			if (pi == null)
			{
				return Size.Empty;
			}

			// The zoom argument is divided by 100 here, so it is read as a percentage like the
			// Zoom property.
			return pi.BasicInfo.MmToPixel(sizeMm, g, zoom / 100.0f);
		}

		/// <summary>
		/// シートのピクセルサイズを取得します。
		/// </summary>
		/// <param name="g">DPIを取得するグラフィックスです。</param>
		/// <param name="zoom">ズーム比で、1.0で等倍となります。</param>
		/// <param name="isHeadLabel">先頭ラベルかどうかです。</param>
		/// <param name="isTailLabel">末尾ラベルかどうかです。</param>
		/// <param name="setPrintCount">セット印刷番号です。</param>
		/// <returns>指定されたシートのピクセルサイズです。</returns>
		public SizeF GetSheetAndMountSizePixel(Graphics g, float zoom, bool isHeadLabel, bool isTailLabel, int setPrintCount)
		{
			// Same selection of sheet height as GetSheetSizePixel, but the result also includes
			// the gaps around the label.
			LayoutSettings settings = this.Settings;
			if (settings == null)
			{
				return Size.Empty;
			}

			settings = (LayoutSettings)this.Settings.Clone();
			float sheetHeight = (float)settings.SheetHeight;

			if (settings.IsEnabledVariableLabel)
			{
				Decimal variableSheetHeight = settings.SelectSheetHeight(isHeadLabel, isTailLabel, setPrintCount);
				if (variableSheetHeight != 0M)
				{
					sheetHeight = (float)variableSheetHeight;
				}
			}

			SizeF sizeMm = new SizeF((float)settings.SheetWidth,
				sheetHeight);
			// Example: 50 × 30 mm with left and right gaps of 2 mm, a vertical gap of 3 mm and a
			// margin of 2 mm gives 54 × 35 mm before conversion to pixels.
			sizeMm.Width += (float)(settings.LabelGapL + settings.LabelGapR);
			sizeMm.Height += (float)(settings.LabelGapV);
			sizeMm.Height += (float)(settings.LabelMarginV);
			PrinterInfo pi = settings.PrinterInfo;
			if (pi == null)
			{
				return Size.Empty;
			}

			return pi.BasicInfo.MmToPixel(sizeMm, g, zoom / 100.0f);
		}

		/// <summary>
		/// オブジェクトの最大の範囲をドットで取得します。
		/// </summary>
		/// <param name="isHeadLabel">先頭ラベルかどうかです。</param>
		/// <param name="isTailLabel">末尾ラベルかどうかです。</param>
		/// <param name="setPrintCount">セット印刷番号です。</param>
		/// <param name="editMode">編集モードです。</param>
		/// <returns>オブジェクト素材の位置を算出するのに利用した全オブジェクトの最大の範囲です。</returns>
		public Rectangle GetMaxRectangle(bool isHeadLabel, bool isTailLabel, int setPrintCount, LayoutItem.EditMode editMode)
		{
			// Unlike the pixel-size methods this reads settings and printer info without null
			// checks, so callers need a layout with a known printer.
			PrinterInfo pi = this.mSettings.PrinterInfo;
			PrinterBasicInfo pbi = pi.BasicInfo;

			float sheetHeight = (float)this.mSettings.SheetHeight;

			if (this.mSettings.IsEnabledVariableLabel)
			{
				Decimal variableSheetHeight = this.mSettings.SelectSheetHeight(isHeadLabel, isTailLabel, setPrintCount);
				if (variableSheetHeight != 0M)
				{
					sheetHeight = (float)variableSheetHeight;
				}
			}

			SizeF tmpSizeMm = new SizeF((float)this.mSettings.SheetWidth,
				sheetHeight);
			// The sheet rectangle in printer dots is the starting bound; object rectangles can
			// only widen it.
			Size tmpSizeDot = pbi.MmToDot(tmpSizeMm);

			int minX = 0;
			int maxX = tmpSizeDot.Width;
			int minY = 0;
			int maxY = tmpSizeDot.Height;

			// With IsFlipInvalidAround the horizontal gaps shrink the bound inward; otherwise they
			// extend it outward on both sides.
			if (this.mSettings.IsFlipInvalidAround)
			{
				minX += pbi.MmToDot((float)this.mSettings.LabelGapL);
				maxX -= pbi.MmToDot((float)this.mSettings.LabelGapR);
			}
			else
			{
				minX -= pbi.MmToDot((float)this.mSettings.LabelGapL);
				maxX += pbi.MmToDot((float)this.mSettings.LabelGapR);
			}

			// Half the vertical gap is added above and half below, then the bottom margin below;
			// e.g. a 4 mm gap adds 2 mm at the top and 2 mm plus the margin at the bottom.
			minY -= pbi.MmToDot((float)this.mSettings.LabelGapV / 2);
			maxY += pbi.MmToDot((float)this.mSettings.LabelGapV / 2);
			maxY += pbi.MmToDot((float)this.mSettings.LabelMarginV);

			foreach (LayoutItem item in this.UserItems)
			{
				// Head label rendering counts only head label objects, tail label rendering only
				// tail objects; the body counts objects that are neither and whose SetPrintCount
				// equals the requested one.
				if (isHeadLabel)
				{
					if (item.HeadLabelItem == false)
					{
						continue;
					}
				}
				else if(isTailLabel)
				{
					if (item.TailLabelItem == false)
					{
						continue;
					}
				}
				else
				{
					if (item.HeadLabelItem ||
						item.TailLabelItem ||
						item.SetPrintCount != setPrintCount)
					{
						continue;
					}
				}

				// In the preview and print modes listed here non-printable objects do not widen
				// the bound; in the remaining edit modes they do.
				switch (editMode)
				{
					case LayoutItem.EditMode.DumpPreview:
					case LayoutItem.EditMode.DumpPrint:
					case LayoutItem.EditMode.Preview:
					case LayoutItem.EditMode.TestPrint:
						if (item.Printable == false)
						{
							continue;
						}
						break;
				}

				// Rotated rectangles are used so a rotated object's real footprint is taken into
				// account.
				Rectangle itemRect = item.GetRotatedRectangle(item.Rectangle);

				minX = Math.Min(minX, itemRect.Left);
				maxX = Math.Max(maxX, itemRect.Right);
				minY = Math.Min(minY, itemRect.Top);
				maxY = Math.Max(maxY, itemRect.Bottom);
			}

			// Origin and size can be negative-based: a left gap of 16 dots gives minX = -16 and a
			// width of sheet + 32 dots.
			return new Rectangle(minX, minY, maxX - minX, maxY - minY);
		}

		/// <summary>
		/// シート（背景のマウント）を描画します。
		/// </summary>
		/// <param name="g"></param>
		/// <param name="preview"></param>
		/// <param name="setPrintCount">セット印刷番号です。</param>
		/// <param name="isHeadLabel">先頭ラベルかどうかです。</param>
		/// <param name="isTailLabel">末尾ラベルかどうかです。</param>
		public void DrawMount(Graphics g, bool preview, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			// Uses the workspace colour as the surrounding background.
			this.DrawMount(g, this.BaseColor, preview, setPrintCount, isHeadLabel, isTailLabel);
		}

		/// <summary>
		/// シート（背景のマウント）を描画します。
		/// </summary>
		/// <param name="g"></param>
		/// <param name="baseColor"></param>
		/// <param name="preview"></param>
		/// <param name="setPrintCount">セット印刷番号です。</param>
		/// <param name="isHeadLabel">先頭ラベルかどうかです。</param>
		/// <param name="isTailLabel">末尾ラベルかどうかです。</param>
		public void DrawMount(Graphics g, Color baseColor, bool preview, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			// The whole target is cleared first, so the mount and sheet are drawn onto a clean
			// surface.
			g.Clear(baseColor);

			// The settings need the project finder for printer lookups, and the finder is not
			// serialized with them, so it is set again before each drawing.
			this.Settings.ProjectItemFinder = this.ProjectFinder;

			// The sheet is drawn from a copy so that substituting the variable height below leaves
			// the stored settings unchanged.
			LayoutSettings settings = (LayoutSettings)this.Settings.Clone();

			if (settings.IsEnabledVariableLabel)
			{
				// Here the selected height replaces SheetHeight directly, without the zero check
				// done in the size methods.
				settings.SheetHeight = settings.SelectSheetHeight(isHeadLabel, isTailLabel, setPrintCount);
			}

			// The backing mount is drawn only for label media.
			if (this.mSettings.IsLabel)
			{
				LayoutMount mount = new LayoutMount();

				mount.SetRectangle(this.Origin, settings, this.Zoom, g);
				mount.DrawMount(g);
			}

			// LayoutSheet expects the zoom as a factor, hence the division by 100.
			LayoutSheet sheet = new LayoutSheet(g, settings, this.Origin, this.Zoom / 100.0f);
			//印刷数チェック
			this.mItemPrintQuantity.DrawError(preview ? LayoutItem.EditMode.Preview : LayoutItem.EditMode.DumpPreview, 1);
			// DrawError on the print-quantity object leaves a message when the quantity is
			// invalid; the sheet border then turns red and 5 px wide instead of 1 px black.
			if (this.mItemPrintQuantity.LastDrawingMessage != null)
			{
				sheet.LineColor = Color.Red;
				sheet.LineWidth = 5.0f;
			}
			else
			{
				sheet.LineColor = Color.Black;
				sheet.LineWidth = 1.0f;
			}

			// Background of the sheet area itself, distinct from baseColor around it.
			sheet.BackColor = this.SheetColor;
			//シートを描画
			sheet.DrawSheet(baseColor);
			//取りキリ線描画
			sheet.DrawSectionBorder();

			// Invalid areas and lines are editing aids, so they are left out of previews.
			if (preview == false)
			{
				//ラベル用紙専用：キリホワイエリア描画
				sheet.DrawInvalidAreaForNonSeparaterLabel();
				//無効な領域を描画
				sheet.DrawInvalidLine();
			}
		}

		/// <summary>
		/// オブジェクトを描画します。
		/// </summary>
		/// <param name="bitmap"></param>
		/// <param name="mode"></param>
		/// <param name="setPrintCount">セット印刷番号です。</param>
		/// <param name="isHeadLabel">先頭ラベルかどうかです。</param>
		/// <param name="isTailLabel">末尾ラベルかどうかです。</param>
		public void DrawItem(Bitmap bitmap, LayoutItem.EditMode mode, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			// Draws page 1.
			this.DrawItem(bitmap, mode, 1, setPrintCount, isHeadLabel, isTailLabel);
		}
		
		/// <summary>
		/// オブジェクトを描画します。
		/// </summary>
		/// <param name="bitmap"></param>
		/// <param name="mode"></param>
		/// <param name="page">ページ番号で、指定されたページの内容のみが描画されます。ページ指定がない場合は、0を指定してください。</param>
		/// <param name="setPrintCount">セット印刷番号です。</param>
		/// <param name="isHeadLabel">先頭ラベルかどうかです。</param>
		/// <param name="isTailLabel">末尾ラベルかどうかです。</param>
		public void DrawItem(Bitmap bitmap, LayoutItem.EditMode mode, int page, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			// Fills the bitmap with the sheet colour before drawing.
			this.DrawItem(bitmap, mode, page, true, setPrintCount, isHeadLabel, isTailLabel);
		}

		/// <summary>
		/// プレビュー時の下地の色を取得します。
		/// </summary>
		public Color BaseColor
		{
			get
			{
				// The system workspace colour used around the sheet.
				return SystemColors.AppWorkspace;
			}
		}

		/// <summary>
		/// レイアウトを作成したときのプロダクト名とバージョンを取得します。
		/// </summary>
		public string CreatorProductVersion
		{
			get
			{
				// Read from the backing file, so it reflects the file's recorded creator.
				return this.mLayoutFile.CreatorProductVersion;
			}
		}

		/// <summary>
		/// レイアウト番号オブジェクトを取得します。
		/// </summary>
		public LayoutItemLayoutNo ItemLayoutNo
		{
			get
			{
				return this.mItemLayoutNo;
			}
		
		}

		/// <summary>
		/// レイアウト名オブジェクトを取得します。
		/// </summary>
		public LayoutItemLayoutName ItemLayoutName
		{
			get
			{
				return this.mItemLayoutName;
			}
		
		}

		public LayoutItemPresetNo ItemPresetNo
		{
			get
			{
				return this.mItemPresetNo;
			}
		
		}

		public LayoutItemPresetName ItemPresetName
		{
			get
			{
				return this.mItemPresetName;
			}
		
		}

		public LayoutItemPrinterNo ItemPrinterNo
		{
			get
			{
				return this.mItemPrinterNo;
			}
		}

		public IList<LayoutItemBinaryData> ItemBinaryDatas
		{
			get
			{
				// Created lazily so a deserialized layout without the list still returns an empty
				// collection; callers get a read-only view, not the list.
				if (this.mItemBinaryDatas == null)
				{
					this.mItemBinaryDatas = new List<LayoutItemBinaryData>();
				}

				return this.mItemBinaryDatas.AsReadOnly();
			}
		}

		/// <summary>
		/// ユーザーが編集できるオブジェクトにアクセスします。
		/// </summary>
		/// <remarks>Indexはコレクションの順序が変更されると、変更されます。</remarks>
		public IList<LayoutItem> UserItems
		{
			get
			{ 
				// Builds a new filtered list on every call, so indices are only valid until the
				// next change and differ from mItems indices when anything is filtered out.
				if (this.mItems == null)
				{
					this.mItems = new List<LayoutItem>();
				}

				List<LayoutItem> list = new List<LayoutItem>();

				foreach (LayoutItem item in this.mItems)
				{
					// SetPrintCount is tested first: an object for set 2 or higher is governed by
					// IsSetPrint even if its head or tail flag is set.
					if (item.SetPrintCount >= 2)
					{
						if (this.Settings.IsSetPrint)
						{
							list.Add(item);
						}
					}
					else if (item.HeadLabelItem)
					{
						if (this.Settings.IsHeadLabel)
						{
							list.Add(item);
						}
					}
					else if (item.TailLabelItem)
					{
						if (this.Settings.IsTailLabel)
						{
							list.Add(item);
						}
					}
					else
					{
						// Ordinary body objects are always included.
						list.Add(item);
					}
				}

				// The read-only wrapper prevents callers from adding objects without an undo
				// command.
				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// ユーザーが編集できるオブジェクトにアクセスします。
		/// ※セット印字・ヘッドラベル・テイルラベルの状態に関わらず取得する
		/// </summary>
		/// <remarks>Indexはコレクションの順序が変更されると、変更されます。</remarks>
		public IList<LayoutItem> UserItemsContainSetPrintAndHeadAndTail
		{
			get
			{
				// Unfiltered snapshot of mItems, used where hidden set-print, head and tail
				// objects must also be processed, e.g. DeleteSetPrintItems.
				if (this.mItems == null)
				{
					this.mItems = new List<LayoutItem>();
				}

				List<LayoutItem> list = new List<LayoutItem>();

				foreach (LayoutItem item in this.mItems)
				{
					list.Add(item);
				}

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// ユーザーが編集できるオブジェクトにアクセスします。
		/// QRコード・印刷データを含む。
		/// なお、このオブジェクトに対してSavedChildrenIdは機能しません。
		/// </summary>
		/// <remarks>Indexはコレクションの順序が変更されると、変更されます。</remarks>
		public IList<LayoutItem> UserItems_Q
		{
			get
			{ 
				List<LayoutItem> list = new List<LayoutItem>();

				// Includes hidden objects, because it copies mItems unfiltered.
				if (this.mItems == null)
				{
					this.mItems = new List<LayoutItem>();
				}

				list.AddRange(this.mItems);
				// The print-quantity object is appended only when the input device's format allows
				// editing it; ProjectFinder must be set for this lookup.
				if (this.ProjectFinder.InputDeviceInfo.FormatInfo.EnablePrintQuantityEditMenu)
				{
					list.Add(this.mItemPrintQuantity);
				}

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// ユーザーが編集するオブジェクトやグループの内、他のオブジェクトを参照しているアイテムを取得します。
		/// </summary>
		/// <remarks>Indexはコレクションの順序が変更されると、変更されます。</remarks>
		public IList<LayoutItem> UserRelativeItems
		{
			get
			{
				List<LayoutItem> list = new List<LayoutItem>();

				// An object counts as relative when it references another object by
				// UnderlyingObject, or, for frames and lines, by their height or length reference.
				foreach (LayoutItem item in this.UserItems)
				{
					if (string.IsNullOrEmpty(item.UnderlyingObject) == false)
					{
						list.Add(item);
					}
					else
					{
						LayoutItemFrame f = item as LayoutItemFrame;
						LayoutItemLine l = item as LayoutItemLine;
						if (f != null && string.IsNullOrEmpty(f.UnderlyingObjectHeight) == false)
						{
							list.Add(f);
						}
						else if (l != null && string.IsNullOrEmpty(l.UnderlyingObjectLength) == false)
						{
							list.Add(l);
						}
					}
				}

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// 位置オブジェクト（個別のオブジェクトとグループ）を取得します。
		/// </summary>
		/// <remarks>Indexはコレクションの順序が変更されると、変更されます。</remarks>
		public IList<ILayoutLocatedItem> LocatedItems
		{
			get
			{
				// Replaces each grouped object by its top-level group, placed at the position of
				// the group's first member; e.g. objects A, B, C with group G = {A, C} give [G,
				// B].
				List<ILayoutLocatedItem> list = new List<ILayoutLocatedItem>();

				foreach (LayoutItem item in this.UserItems)
				{
					LayoutGroup item_group = null;

					// The first group containing the object wins, so an object is represented by
					// at most one group.
					foreach (LayoutGroup group in this.Groups)
					{
						bool found = group.Contains(item);
						if (found)
						{
							item_group = group;
							break;
						}
					}

					if (item_group != null)
					{
						// Later members of an already-added group are skipped, so each group
						// appears once.
						if (list.Contains(item_group) == false)
						{
							list.Add(item_group);
						}
					}
					else
					{
						list.Add(item);
					}
				}

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// 位置オブジェクト（個別のオブジェクトとグループ）を取得します。
		/// QRコード・印刷データを含む。
		/// なお、このオブジェクトに対してSavedChildrenIdは機能しません。
		/// </summary>
		/// <remarks>Indexはコレクションの順序が変更されると、変更されます。</remarks>
		public IList<ILayoutLocatedItem> LocatedItemsAddQuantity
		{
			get
			{
				// Same grouping as LocatedItems, but over UserItems_Q so the print-quantity object
				// can be placed and selected too.
				List<ILayoutLocatedItem> list = new List<ILayoutLocatedItem>();

				foreach (LayoutItem item in this.UserItems_Q)
				{
					LayoutGroup item_group = null;

					foreach (LayoutGroup group in this.Groups)
					{
						bool found = group.Contains(item);
						if (found)
						{
							item_group = group;
							break;
						}
					}

					if (item_group != null)
					{
						if (list.Contains(item_group) == false)
						{
							list.Add(item_group);
						}
					}
					else
					{
						list.Add(item);
					}
				}

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// 位置オブジェクト（個別のオブジェクトとグループ）を取得します。
		/// </summary>
		/// <remarks>Indexはコレクションの順序が変更されると、変更されます。</remarks>
		public IList<ILayoutLocatedItem> LocatedItemsInGroup
		{
			get
			{
				// Like LocatedItems, but a group is preceded by its own member objects; for A, B,
				// C with G = {A, C} the result is [A, C, G, B], so hit testing from the end
				// reaches G before its members.
				List<ILayoutLocatedItem> list = new List<ILayoutLocatedItem>();

				foreach (LayoutItem item in this.UserItems)
				{
					LayoutGroup item_group = null;

					foreach (LayoutGroup group in this.Groups)
					{
						bool found = group.Contains(item);
						if (found)
						{
							item_group = group;
							break;
						}
					}

					if (item_group != null)
					{
						// Members are added in UserItems order, so their relative stacking is kept
						// inside the group's block.
						if (list.Contains(item_group) == false)
						{
							//コレクションの順序を逆にしたときは、グループの先頭の要素の位置に作成されたグループが挿入されることにする。
							//順序通たときと逆順とするときとで、グループと他の要素の重なり順が何かしら変わるのは使いにくいだろう。
							foreach (LayoutItem i in this.UserItems)
							{
								if (item_group.AllLayoutItems.Contains(i))
								{
									list.Add(i);
								}
							}

							list.Add(item_group);
						}
					}
					else
					{
						list.Add(item);
					}
				}

				return list.AsReadOnly();
			}
		}



		/// <summary>
		/// 全オブジェクト（ユーザー・スキップ印字数等・入力元用オブジェクトの参照先のダミー）にアクセスします。
		/// </summary>
		public IList<LayoutItem> AllItems
		{
			get
			{
				// Order: each user object followed by the special fields of that object, then the
				// fixed special objects, then the binary data objects; null entries are skipped.
				List<LayoutItem> list = new List<LayoutItem>();

				List<LayoutItem> userItems = new List<LayoutItem>(this.UserItems);

				foreach (LayoutItem i in userItems)
				{
					if (i == null)
					{
						continue;
					}

					list.Add(i);

					// Special fields belong to field objects and are listed right after their
					// owner so name lookups through GetItem can find them.
					LayoutItemField layoutField = i as LayoutItemField;
					if (layoutField != null)
					{
						foreach (LayoutItemSpecialField field in layoutField.SpecialFields)
						{
							if (field != null)
							{
								list.Add(field);
							}
						}
					}
				}

				// The fixed special objects are appended in a fixed order; null ones are skipped.
				if (this.mItemLayoutNo != null)
				{
					list.Add(this.mItemLayoutNo);
				}

				if (this.mItemLayoutName != null)
				{
					list.Add(this.mItemLayoutName);
				}

				if (this.mItemPresetNo != null)
				{
					list.Add(this.mItemPresetNo);
				}

				if (this.mItemPresetName != null)
				{
					list.Add(this.mItemPresetName);
				}

				if (this.mItemPrinterNo != null)
				{
					list.Add(this.mItemPrinterNo);
				}

				if (this.mItemScanDataSetField != null)
				{
					list.Add(this.mItemScanDataSetField);
				}

				if (this.mItemPrintQuantity != null)
				{
					list.Add(this.mItemPrintQuantity);
				}

				if (this.mItemBaseDate != null)
				{
					list.Add(this.mItemBaseDate);
				}

				// Goes through ItemBinaryDatas, which creates the list when it is missing.
				foreach (LayoutItemBinaryData item in this.ItemBinaryDatas)
				{
					if (item != null)
					{
						list.Add(item);
					}
				}

				// A new modifiable list on each call; changing it does not change the layout.
				return list;
			}
		}

		public IList<LayoutItem> AllItemsForUserItemsSort
		{
			get
			{
				List<LayoutItem> list = new List<LayoutItem>();

				// Same content as AllItems, except the user objects are sorted by DisplayName
				// through Compare before their special fields are interleaved.
				List<LayoutItem> userItems = new List<LayoutItem>(this.UserItems);
				if (userItems.Count > 0)
				{
					// List.Sort is not stable, so objects with equal display names can change
					// relative order.
					userItems.Sort(Compare);
				}

				foreach (LayoutItem i in userItems)
				{
					if (i == null)
					{
						continue;
					}

					list.Add(i);

					LayoutItemField layoutField = i as LayoutItemField;
					if (layoutField != null)
					{
						foreach (LayoutItemSpecialField field in layoutField.SpecialFields)
						{
							if (field != null)
							{
								list.Add(field);
							}
						}
					}
				}

				if (this.mItemLayoutNo != null)
				{
					list.Add(this.mItemLayoutNo);
				}

				if (this.mItemLayoutName != null)
				{
					list.Add(this.mItemLayoutName);
				}

				if (this.mItemPresetNo != null)
				{
					list.Add(this.mItemPresetNo);
				}

				if (this.mItemPresetName != null)
				{
					list.Add(this.mItemPresetName);
				}

				if (this.mItemPrinterNo != null)
				{
					list.Add(this.mItemPrinterNo);
				}

				if (this.mItemScanDataSetField != null)
				{
					list.Add(this.mItemScanDataSetField);
				}

				if (this.mItemPrintQuantity != null)
				{
					list.Add(this.mItemPrintQuantity);
				}

				if (this.mItemBaseDate != null)
				{
					list.Add(this.mItemBaseDate);
				}

				foreach (LayoutItemBinaryData item in this.ItemBinaryDatas)
				{
					if (item != null)
					{
						list.Add(item);
					}
				}

				return list;
			}
		}

		/// <summary>
		/// フィールドオブジェクト（ユーザー・スキップ印字数等）にアクセスします。
		/// 引き渡しやDLF出力時に利用します。
		/// Item Indexはコレクションの順序が変更されると、変更されます。
		/// </summary>
		public IList<LayoutItemField> AllFields
		{
			get
			{
				List<LayoutItemField> list = new List<LayoutItemField>();
				{
					// Filters AllItems, so the special fields and the fixed special objects that
					// are fields are included, in AllItems order.
					foreach (LayoutItem item in this.AllItems)
					{
						LayoutItemField field = item as LayoutItemField;
						if (field != null)
						{
							list.Add(field);
						}
					}
				}
				return list;
			}
		}

		/// <summary>
		/// 連番オブジェクトにアクセスします。
		/// </summary>
		public IList<LayoutItemSequence> SequenceItems
		{
			get
			{
				List<LayoutItemSequence> list = new List<LayoutItemSequence>();

				// Taken from AllItems, so sequence objects hidden by UserItems are not included.
				foreach (LayoutItem item in this.AllItems)
				{
					LayoutItemSequence sequence = item as LayoutItemSequence;

					if (sequence != null)
					{
						list.Add(sequence);
					}
				}

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// 申請情報のセット可能な印字オブジェクト群を取得します。
		/// </summary>
		public IList<LayoutItem> DataSetItems
		{
			get
			{
				List<LayoutItem> list = new List<LayoutItem>();
				foreach (LayoutItem item in this.UserItems)
				{

					// Only visible user objects whose DataSet flag is set.
					if (item.DataSet)
					{
						list.Add(item);
					}
				}

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// グループにアクセスします。
		/// </summary>
		/// <remarks>Indexはコレクションの順序が変更されると、変更されます。</remarks>
		public IList<LayoutGroup> Groups
		{
			get
			{
				// Created lazily; the returned wrapper reads the live list, so later additions and
				// removals show through it.
				if (this.mGroups == null)
				{
					this.mGroups = new List<LayoutGroup>();
				}
				return this.mGroups.AsReadOnly();
			}
		}

		/// <summary>
		/// 削除されたグループにアクセスします。
		/// </summary>
		public IList<LayoutGroup> RemovedGroups
		{
			get
			{
				// Created lazily because the field is not serialized and Clone resets it to null.
				if (this.mRemovedGroups == null)
				{
					this.mRemovedGroups = new List<LayoutGroup>();
				}
				return this.mRemovedGroups.AsReadOnly();
			}
		}

		/// <summary>
		/// 全グループにアクセスします。
		/// </summary>
		public int AllGroupsCount
		{
			get
			{
				// Counts each top-level group with all its subgroups; SetDefaultName for groups
				// starts numbering from this total.
				int total = 0;

				foreach (LayoutGroup group in this.Groups)
				{
					total += group.CountIncludingSubGroup;
				}

				return total;
			}
		}

		/// <summary>
		/// 生の入力元オブジェクトを取得します。
		/// </summary>
		public LayoutInput InputReference
		{
			// Returns the field as is, so it can be null for a layout loaded from a file without
			// input; GetInput creates one instead.
			get { return this.mInput; }
		}

		/// <summary>
		/// Layoutファイルの相対パスを取得します。
		/// </summary>
		[
		Browsable(false)
		]
		public string RelativePath
		{
			get
			{
				// Empty or null for a layout that has never been saved.
				return this.mLayoutFile.RelativePath;
			}
		}

		/// <summary>
		/// プロジェクトのファインダーを取得します。
		/// </summary>
		[
		Browsable(false)
		]
		public ProjectItemFinder ProjectFinder
		{
			get
			{
				return this.mProjectFinder;
			}
			set
			{
				// The text merge receives the finder before anything else, as the original
				// Japanese comment notes, because its letter-counting characters are lost
				// otherwise.
				this.mProjectFinder = value;

				//先にProjectFinderを設定しないと、LetterCountingCharactersが失われる
				if (this.mTextMerge != null)
				{
					this.mTextMerge.ProjectFinder = value;
				}

				// The file object follows the finder's project archive; a null finder detaches the
				// file from any archive.
				if (value == null)
				{
					this.mLayoutFile.ProjectArchive = null;
				}
				else
				{
					this.mLayoutFile.ProjectArchive = value.ProjectArchive;
				}
			}
		}

		/// <summary>
		/// Layoutの編集モードかどうかを取得／設定します。
		/// </summary>
		[
		Browsable(false)
		]
		public bool IsOnEditMode
		{
			get
			{
				// A layout with no file path counts as being edited even when the flag is false.
				bool on_edit = this.mIsOnEditMode || this.IsSaved == false;
				return on_edit;
			}
			// Sets only the raw flag; the getter still reports true while the layout is unsaved.
			set { this.mIsOnEditMode = value; }
		}

		[
		Browsable(false)
		]
		public bool IsOnOpenLayoutDesignWindow
		{
			get
			{
				// Unlike IsOnEditMode this ignores the saved state.
				bool on_open = this.mIsOnEditMode;
				return on_open;
			}
		}

		[
		Browsable(false)
		]
		public bool IsQRResource
		{
			// Stored only; nothing in this class reads it apart from Clone, which clears it.
			get { return this.mIsQRResource; }
			set { this.mIsQRResource = value; }
		}
		/// <summary>
		/// レイアウトがWindowsフォントを使っているか。
		/// </summary>
		[
		Browsable(false)
		]
		public bool IsUsedWindowsFont
		{
			get
			{
				bool is_used = false;

				// Stops at the first match; only visible user objects are examined.
				foreach (LayoutItem layout_item in this.UserItems)
				{
					if (layout_item is LayoutItemBarcode)
					{
						LayoutItemBarcode layout_barcode = (LayoutItemBarcode)layout_item;

						// A barcode counts only when it uses a Windows font and its OCR text is
						// enabled; the barcode test comes first, so a barcode never reaches the
						// field branch.
						if (layout_barcode.FontType != FontTypes.WindowsFont || layout_barcode.OCR == false)
						{
							continue;
						}

						is_used = true;
						break;
					}
					else if (layout_item is LayoutItemField)
					{
						LayoutItemField layout_field = (LayoutItemField)layout_item;

						// Any other field counts as soon as its font type is a Windows font.
						if (layout_field.FontType == FontTypes.WindowsFont)
						{
							is_used = true;
							break;
						}
					}
				}

				return is_used;
			}
		}

		/// <summary>
		/// 入力にメディア表示がいるかどうか。
		/// </summary>
		[
		Browsable(false)
		]
		public bool IsUseMediaDisplay
		{
			get
			{
				bool is_used = false;

				// InputReference must not be null here; a layout loaded from a file without input
				// data keeps mInput null until GetInput runs.
				foreach (object o in this.InputReference.Items)
				{
					if (o is LayoutInputSmartDisplay)
					{
						LayoutInputSmartDisplay display = (LayoutInputSmartDisplay)o;

						switch (display.DisplayMode)
						{
							case DisplayModeTypes.MediaImage:
							case DisplayModeTypes.MediaMovie:
							case DisplayModeTypes.MediaWeb:
								is_used = true;
								break;
						}
						if (is_used)
						{
							break;
						}
					}
				}

				return is_used;
			}
		}

		/// <summary>
		/// フィールド数を取得します。
		/// </summary>
		[
		Browsable(false)
		]
		public int FieldCount
		{
			get
			{
				int count = 0;

				// Sums the output field count of every object in AllItems, including special
				// fields and fixed special objects.
				foreach (LayoutItem item in this.AllItems)
				{
					count += item.FieldCount;
				}

				if (this.mProjectFinder != null)
				{
					// When history output is on, one field is added for the history number or
					// sequence, and one more if a history item refers to the base date;
					// mPrintHistory must then exist. Example: 10 object fields, history with a
					// base-date entry and condition table output give 13.
					if (this.mProjectFinder.PrintHistoryOutput)
					{
						count++;	// 履歴番号あるいは履歴連番あるいはその両方が設定されていれば１カウント
						foreach(LayoutPrintHistoryItem item in this.mPrintHistory.Items)
						{
							if (item.Field is LayoutItemBaseDate)
							{
								count++;
								break;
							}
						}
					}

					// One extra field when the condition table result is output.
					if (this.mProjectFinder.ConditionTableOutput)
					{
						count++;
					}
				}

				return count;
			}
		}

		/// <summary>
		/// 変更されたかどうかを取得／設定します。
		/// </summary>
		public bool IsChanged
		{
			get
			{
				// Checks from cheapest to most expensive and stops at the first source reporting a
				// change: own flag, settings, objects, input, text merge, print history, condition
				// table.
				bool changed = this.mIsChanged;

				if (changed == false)
				{
					if (this.mSettings.IsChanged)
					{
						changed = true;
					}
				}

				if (changed == false)
				{
					// Only visible user objects are checked, plus every fixed special and binary
					// data object; null entries are skipped in the loop.
					List<LayoutItem> list = new List<LayoutItem>();
					list.AddRange(this.UserItems);
					list.Add(this.mItemLayoutNo);
					list.Add(this.mItemLayoutName);
					list.Add(this.mItemPresetNo);
					list.Add(this.mItemPresetName);
					list.Add(this.mItemPrinterNo);
					list.Add(this.mItemScanDataSetField);
					list.Add(this.mItemPrintQuantity);
					list.Add(this.mItemBaseDate);
					foreach (LayoutItemBinaryData itemBinaryData in this.ItemBinaryDatas)
					{
						list.Add(itemBinaryData);
					}

					foreach (LayoutItem item in list)
					{
						if (item != null)
						{
							if (item.IsChanged)
							{
								changed = true;
								break;
							}
						}
					}
				}

				if (changed == false)
				{
					// The optional parts may be null, which counts as unchanged.
					if (this.mInput != null)
					{
						if (this.mInput.IsChanged)
						{
							changed = true;
						}
					}
				}

				if (changed == false)
				{
					if (this.mTextMerge != null)
					{
						if (this.mTextMerge.IsChanged)
						{
							changed = true;
						}
					}
				}

				if (changed == false)
				{
					if (this.mPrintHistory != null)
					{
						if (this.mPrintHistory.IsChanged)
						{
							changed = true;
						}
					}
				}

				if (changed == false)
				{
					if (this.mConditionTable != null)
					{
						if (this.mConditionTable.IsChanged)
						{
							changed = true;
						}
					}
				}

				return changed;
			}
			set
			{
				// Setting true marks only the layout's own flag; the parts keep their flags.
				if (value)
				{
					this.mIsChanged = true;
				}
				else
				{
					// Setting false resets every tracked flag; Save and SaveAs rely on this after
					// writing.
					this.mIsChanged = false;
					this.mSettings.IsChanged = false;

					List<LayoutItem> list = new List<LayoutItem>();
					list.AddRange(this.UserItems);
					list.Add(this.mItemLayoutNo);
					list.Add(this.mItemLayoutName);
					list.Add(this.mItemPresetNo);
					list.Add(this.mItemPresetName);
					list.Add(this.mItemPrinterNo);
					list.Add(this.mItemScanDataSetField);
					list.Add(this.mItemPrintQuantity);
					list.Add(this.mItemBaseDate);
					foreach (LayoutItemBinaryData itemBinaryData in this.ItemBinaryDatas)
					{
						list.Add(itemBinaryData);
					}

					foreach (LayoutItem item in list)
					{
						if (item != null)
						{
							item.IsChanged = false;
						}
					}

					if (this.mInput != null)
					{
						this.mInput.IsChanged = false;
					}

					if (this.mTextMerge != null)
					{
						this.mTextMerge.IsChanged = false;
					}

					if (this.mPrintHistory != null)
					{
						this.mPrintHistory.IsChanged = false;
					}

					if (this.mConditionTable != null)
					{
						this.mConditionTable.IsChanged = false;
					}
				}
			}
		}

		/// <summary>
		/// ファイルが保存されているかどうかで、保存済みかどうかを取得します。
		/// </summary>
		public bool IsSaved
		{
			get
			{
				// A layout counts as saved once its file has a relative path.
				bool flag = (string.IsNullOrEmpty(this.mLayoutFile.RelativePath) == false);
				return flag;
			}
		}

		/// <summary>
		/// 参照しているテーブルを取得します。
		/// </summary>
		public IList<ProjectTable> ReferencedTables
		{
			get
			{
				// Keyed by table number so a table used by several fields is listed once; without
				// a project finder the result is empty.
				Dictionary<int, ProjectTable> dic = new Dictionary<int, ProjectTable>();

				ProjectItemFinder finder = this.ProjectFinder;
				foreach (LayoutItem item in this.UserItems)
				{
					LayoutItemField field = item as LayoutItemField;
					if (field != null && finder != null)
					{
						ProjectTable table = null;

						// Only fields with table conversion enabled reference a table; a number
						// the finder cannot resolve is skipped.
						if (field.TableConversion)
						{
							int tableNo = field.TableNo;
							table = finder.GetProjectTable(tableNo);
						}

						if (table != null)
						{
							dic[table.No] = table;
						}
					}
				}

				return new List<ProjectTable>(dic.Values);
			}
		}

		/// <summary>
		/// テキストで使われた拡張文字を取得します。
		/// </summary>
		public IList<EditExCharInfo> ReferencedExCharInfos
		{
			get
			{
				// Collects the extended characters of every visible text object, then removes
				// duplicates.
				List<EditExCharInfo> exCharList = new List<EditExCharInfo>();
				foreach (LayoutItem item in this.UserItems)
				{
					LayoutItemText itemText = item as LayoutItemText;

					if (itemText != null)
					{
						exCharList.AddRange(itemText.ReferencedExCharInfos);
					}
				}

				List<EditExCharInfo> exCharSet = new List<EditExCharInfo>();
				{
					foreach (EditExCharInfo newInfo in exCharList)
					{
						// An ExChar of 0 is skipped; duplicates are detected on the pair of ExChar
						// and Size, and the first occurrence is kept.
						if (newInfo.ExChar != 0)
						{
							bool isFind = false;
							foreach (EditExCharInfo oldInfo in exCharSet)
							{
								if (oldInfo.ExChar == newInfo.ExChar && oldInfo.Size == newInfo.Size)
								{
									isFind = true;
									break;
								}
							}

							if (!isFind)
							{
								exCharSet.Add(newInfo);
							}
						}
					}
				}

				return exCharSet;
			}
		}

		/// <summary>
		/// 対号所が定義されているかどうかを取得します。
		/// </summary>
		public bool IsDefinedTextMerge
		{
			get
			{
				bool isDefined = false;

				// Presence is judged from the file object, which reflects the last load or
				// SetLayoutFile, not from mTextMerge.
				if (this.mLayoutFile.TextMerge == null)
				{
					isDefined = false;
				}
				else
				{
					isDefined = false;
					// GetTextMerge refreshes the merge from current objects and throws
					// InvalidOperationException on duplicate field names; the result is true when
					// at least one merge item is not empty.
					LayoutTextMerge textMerge = this.GetTextMerge();
					foreach(LayoutTextMergeItem item in textMerge.Items)
					{
						if(!item.IsEmpty)
							isDefined = true;
					}
				}
				return isDefined;

			}
		}

		/// <summary>
		/// アンドゥ操作を管理するマネージャを取得します。
		/// </summary>
		public LayoutUndoManager UndoManager
		{
			get
			{
				// Created on first use, which also covers layouts restored by deserialization
				// where the field is null.
				if (this.mUndoManager == null)
				{
					this.mUndoManager = new LayoutUndoManager();
					// When the last open transaction is committed the layout refreshes once,
					// instead of once per object change.
					this.mUndoManager.AllTransactionCommitted += new EventHandler(this.UndoManager_AllTransactionCommitted);
				}

				return this.mUndoManager;
			}
		}

		public bool IsEnabledUndo
		{
			// Reads through UndoManager, so merely asking creates the manager.
			get { return this.UndoManager.IsEnabledUndo; }
		}

		public bool IsEnabledRedo
		{
			get { return this.UndoManager.IsEnabledRedo; }
		}

		private void UndoManager_AllTransactionCommitted(object sender, EventArgs e)
		{
			// Errors from Refresh subscribers are swallowed so a failing view cannot break the
			// undo commit.
			try
			{
				this.RefreshLayout();
			}
			catch
			{
			}
		}

		#endregion

		#region コンストラクタ

		public Layout(LayoutSettings settings, ProjectLayout parent, ProjectItemFinder projectFinder)
		{
			// Constructor for a new, empty layout; projectFinder must not be null, since its
			// archive is read first.
			this.mLayoutFile = new LayoutFile(projectFinder.ProjectArchive);
			// The settings are copied, so later changes to the caller's object do not affect this
			// layout.
			this.mSettings = (LayoutSettings)settings.Clone();
			this.mProjectFinder = projectFinder;
			this.mSettings.ProjectItemFinder = this.mProjectFinder;
			this.mLayoutFinder = new LayoutItemFinder(this, parent);
			// Links the settings to the file object before the device fields below are written
			// into the file's settings.
			this.mSettings.SetLayoutFile(this.mLayoutFile);
			// Empty strings, not null, as the original comments note for scanner devices.
			this.mLayoutFile.Settings.InputDeviceSubtype = string.Empty;	//スキャナーの場合はNullではなく, Empty
			this.mLayoutFile.Settings.InputDeviceVersion = string.Empty;	//スキャナーの場合はNullではなく, Empty

			// Starts with no user objects, so the delegate loop further down has nothing to wire
			// yet.
			this.mItems = new List<LayoutItem>();
			this.mItemLayoutNo = new LayoutItemLayoutNo(this.mLayoutFinder);
			this.mItemLayoutName = new LayoutItemLayoutName(this.mLayoutFinder);
			this.mItemPresetNo = new LayoutItemPresetNo(this.mLayoutFinder);
			this.mItemPresetName = new LayoutItemPresetName(this.mLayoutFinder);
			this.mItemPrinterNo = new LayoutItemPrinterNo(this.mLayoutFinder);
			this.mItemPrintQuantity = new LayoutItemPrintQuantity(this.mLayoutFinder);
			this.mItemBaseDate = new LayoutItemBaseDate(this.mLayoutFinder);
			this.mItemScanDataSetField = new LayoutItemScanDataSetField(this.mLayoutFinder);
			// One Esc binary data object is always present; command fields created later join it
			// by name.
			this.mItemBinaryDatas = new List<LayoutItemBinaryData>();
			LayoutItemBinaryData binaryData = new LayoutItemBinaryData(this.mLayoutFinder, LayoutItemBinaryData.BinaryDataTypes.Esc);
			this.mItemBinaryDatas.Add(binaryData);

			//デリゲートを追加する
			foreach (LayoutItem i in this.mItems)
			{
				this.SetDelegate(i);
			}

			this.mGroups = new List<LayoutGroup>();
			// A new layout gets an empty input, while the text merge, print history and condition
			// table start absent.
			this.mInput = new LayoutInput(this.mLayoutFinder);
			this.mTextMerge = null;
			this.mPrintHistory = null;
			this.mConditionTable = null;

			this.mOrigin = PointF.Empty;
			this.mZoom = 100.0f;

			this.mIsChanged = false;
			this.mIsOnEditMode = false;
			this.mIsQRResource = false;
		}

		public Layout(LayoutFile file, ProjectLayout parent, ProjectItemFinder projectFinder, bool isBelongingToOtherApp)
		{
			// Constructor for a layout read from a file; projectFinder may be null here, giving no
			// device info.
			DeviceInfo deviceInfo = (projectFinder == null) ? null : projectFinder.DeviceInfo;

			// For the application's own file types a missing input device type is filled in from
			// the current device; files of other applications are left as they are.
			if (isBelongingToOtherApp == false)
			{
				LayoutFileSettings settings = file.Settings;
				if (string.IsNullOrEmpty(settings.InputDeviceType) && deviceInfo != null)
				{
					//入力デバイスの種類が設定されていない場合は、手動で設定
					settings.InputDeviceType = deviceInfo.InputDeviceInfo.DeviceTypeString;
				}
			}
			this.mLayoutFile = file;
			// Settings are built from the file's settings, combined with the device info and
			// finder.
			this.mSettings = new LayoutSettings(file.Settings, deviceInfo, projectFinder);
			this.mProjectFinder = projectFinder;
			this.mSettings.ProjectItemFinder = this.mProjectFinder;
			this.mLayoutFinder = new LayoutItemFinder(this, parent);

			// The printer in the file has to be known to this installation; otherwise loading
			// stops with ArgumentException.
			PrinterInfo printerInfo = this.Settings.PrinterInfo;
			if (printerInfo == null)
			{
				throw new ArgumentException(ErrorMessage.NotSupportedPrinterFile);
			}

			#region ユーザー編集部

			// Objects come from both Items and AnotherItems; CreateLayoutItem returns null for
			// unknown types and those entries are dropped.
			this.mItems = new List<LayoutItem>();
			foreach (LayoutFileItem item in file.Items)
			{
				LayoutItem userItem = Layout.CreateLayoutItem(item, this.mLayoutFinder);
				if (userItem != null)
				{
					// A print-quantity entry is taken out of the object list into its dedicated
					// field; if several exist, the last one wins.
					if (userItem is LayoutItemPrintQuantity)
					{
						this.mItemPrintQuantity = (LayoutItemPrintQuantity)userItem;
					}
					else
					{
						this.mItems.Add(userItem);
					}
				}
			}

			foreach (LayoutFileItem item in file.AnotherItems)
			{
				LayoutItem userItem = Layout.CreateLayoutItem(item, this.mLayoutFinder);
				if (userItem != null)
				{
					if (userItem is LayoutItemPrintQuantity)
					{
						this.mItemPrintQuantity = (LayoutItemPrintQuantity)userItem;
					}
					else
					{
						this.mItems.Add(userItem);
					}
				}
			}

			#endregion

			// The other special objects are created fresh; only the print quantity is read from
			// the file.
			this.mItemLayoutNo = new LayoutItemLayoutNo(this.mLayoutFinder);
			this.mItemLayoutName = new LayoutItemLayoutName(this.mLayoutFinder);
			this.mItemPresetNo = new LayoutItemPresetNo(this.mLayoutFinder);
			this.mItemPresetName = new LayoutItemPresetName(this.mLayoutFinder);
			this.mItemPrinterNo = new LayoutItemPrinterNo(this.mLayoutFinder);
			// A default print-quantity object is created when the file had none.
			if (this.mItemPrintQuantity == null)
			{
				this.mItemPrintQuantity = new LayoutItemPrintQuantity(this.mLayoutFinder);
			}
			this.mItemBaseDate = new LayoutItemBaseDate(this.mLayoutFinder);
			this.mItemScanDataSetField = new LayoutItemScanDataSetField(this.mLayoutFinder);
			this.mItemBinaryDatas = new List<LayoutItemBinaryData>();
			LayoutItemBinaryData binaryData = new LayoutItemBinaryData(this.mLayoutFinder, LayoutItemBinaryData.BinaryDataTypes.Esc);
			this.mItemBinaryDatas.Add(binaryData);

			//デリゲートを追加する
			foreach (LayoutItem item in this.UserItems)
			{
				// Only objects visible through UserItems get their redraw delegate here.
				this.SetDelegate(item);
			}

			#region グループ編集系

			this.mGroups = new List<LayoutGroup>();
			// Groups are read from both Groups and AnotherGroups into one top-level list.
			foreach (LayoutFileGroup fileItem in file.Groups)
			{
				LayoutGroup area = new LayoutGroup(fileItem, this.mLayoutFinder);
				this.mGroups.Add(area);
			}

			foreach (LayoutFileGroup fileItem in file.AnotherGroups)
			{
				LayoutGroup area = new LayoutGroup(fileItem, this.mLayoutFinder);
				this.mGroups.Add(area);
			}
			#endregion

			#region 入力元編集系

			// Each optional part is created only when the file contains it, otherwise the field
			// stays null.
			if (file.Input == null)
			{
				this.mInput = null;
			}
			else
			{
				this.mInput = new LayoutInput(file.Input, this.mLayoutFinder);
			}

			#endregion

			#region テキスト結合系

			if (file.TextMerge == null)
			{
				this.mTextMerge = null;
			}
			else
			{
				// The text merge is built from UserItems, so the objects above must already be
				// loaded.
				this.mTextMerge = new LayoutTextMerge(this.UserItems, file.TextMerge, this.mProjectFinder);
			}

			#endregion

			#region 処理実績記録
			if (file.PrintHistory == null)
			{
				this.mPrintHistory = null;
			}
			else
			{
				this.mPrintHistory = new LayoutPrintHistory(file.PrintHistory, this.mLayoutFinder);
			}

			#endregion

			#region レイアウト出力条件テーブル
			if (file.ConditionTable == null)
			{
				this.mConditionTable = null;
			}
			else
			{
				this.mConditionTable = new LayoutConditionTable(file.ConditionTable, this.mLayoutFinder);
			}

			#endregion

			// A loaded layout starts at actual size, unchanged and outside edit mode.
			this.mOrigin = PointF.Empty;
			this.mZoom = 100.0f;

			this.mIsChanged = false;
			this.mIsOnEditMode = false;
			this.mIsQRResource = false;
		}

		#endregion

		#region メソッド

		#region ICloneable メンバ

		public object Clone()
		{
			// MarshalByRefObject.MemberwiseClone(false) gives the copy a new remoting identity;
			// fields are copied shallowly, so the reference fields below are replaced one by one.
			Layout layout = (Layout)this.MemberwiseClone(false);

			// The optional parts are first written into this layout's own file object so that the
			// cloned file carries them too; this modifies the source file object.
			if (this.mLayoutFile != null)
			{
				if (this.mTextMerge != null)
				{
					this.mTextMerge.SetLayoutFile(this.mLayoutFile);
				}
				if (this.mInput != null)
				{
					this.mInput.SetLayoutFile(this.mLayoutFile);
				}
				if (this.mPrintHistory != null)
				{
					this.mPrintHistory.SetLayoutFile(this.mLayoutFile);
				}
				if (this.mConditionTable != null)
				{
					this.mConditionTable.SetLayoutFile(this.mLayoutFile);
				}
				// The copy gets its own file object and settings, so saving one layout does not
				// write into the other.
				layout.mLayoutFile = (LayoutFile)this.mLayoutFile.Clone();
			}

			if (this.mSettings != null)
			{
				layout.mSettings = (LayoutSettings)this.mSettings.Clone();
			}

			ProjectLayout parent = (this.mLayoutFinder == null) ? null : this.mLayoutFinder.Parent;

			// The new finder points at the copy, with the same parent project layout.
			layout.mLayoutFinder = new LayoutItemFinder(layout, parent);

			if (this.mItems == null)
			{
				layout.mItems = null;
			}
			else
			{
				// Objects are cloned one by one; null entries are kept as null so positions match.
				layout.mItems = new List<LayoutItem>();
				foreach (LayoutItem item in this.mItems)
				{
					if (item == null)
					{
						layout.mItems.Add(null);
						continue;
					}

					LayoutItem i = (LayoutItem)item.Clone();
					layout.mItems.Add(i);
				}
			}

			// Each fixed special object is cloned when present and left null otherwise.
			if (this.mItemLayoutNo == null)
			{
				layout.mItemLayoutNo = null;
			}
			else
			{
				layout.mItemLayoutNo = (LayoutItemLayoutNo)this.mItemLayoutNo.Clone();
			}

			if (this.mItemLayoutName == null)
			{
				layout.mItemLayoutName = null;
			}
			else
			{
				layout.mItemLayoutName = (LayoutItemLayoutName)this.mItemLayoutName.Clone();
			}

			if (this.mItemPresetNo == null)
			{
				layout.mItemPresetNo = null;
			}
			else
			{
				layout.mItemPresetNo = (LayoutItemPresetNo)this.mItemPresetNo.Clone();
			}

			if (this.mItemPresetName == null)
			{
				layout.mItemPresetName = null;
			}
			else
			{
				layout.mItemPresetName = (LayoutItemPresetName)this.mItemPresetName.Clone();
			}

			if (this.mItemPrinterNo == null)
			{
				layout.mItemPrinterNo = null;
			}
			else
			{
				layout.mItemPrinterNo = (LayoutItemPrinterNo)this.mItemPrinterNo.Clone();
			}

			if (this.mItemPrintQuantity == null)
			{
				layout.mItemPrintQuantity = null;
			}
			else
			{
				layout.mItemPrintQuantity = (LayoutItemPrintQuantity)this.mItemPrintQuantity.Clone();
			}

			if (this.mItemBaseDate == null)
			{
				layout.mItemBaseDate = null;
			}
			else
			{
				layout.mItemBaseDate = (LayoutItemBaseDate)this.mItemBaseDate.Clone();
			}

			if (this.mItemScanDataSetField == null)
			{
				layout.mItemScanDataSetField = null;
			}
			else
			{
				layout.mItemScanDataSetField = (LayoutItemScanDataSetField)this.mItemScanDataSetField.Clone();
			}

			if (this.mItemBinaryDatas == null)
			{
				layout.mItemBinaryDatas = null;
			}
			else
			{
				// Binary data objects are cloned the same way, keeping null entries.
				layout.mItemBinaryDatas = new List<LayoutItemBinaryData>();
				foreach (LayoutItemBinaryData item in this.mItemBinaryDatas)
				{
					if (item == null)
					{
						layout.mItemBinaryDatas.Add(null);
						continue;
					}

					LayoutItemBinaryData i = (LayoutItemBinaryData)item.Clone();
					layout.mItemBinaryDatas.Add(i);
				}
			}
			//デリゲートをクリア
			layout.ClearDelegateAll();
			//デリゲートを追加する
			{
				// ClearDelegateAll has just removed the copied Refresh subscribers and object
				// handlers; now every cloned object gets the new finder and a handler pointing at
				// the copy.
				List<LayoutItem> list = new List<LayoutItem>();
				if (layout.mItems != null)
				{
					list.AddRange(layout.mItems);
				}
				list.Add(layout.mItemLayoutNo);
				list.Add(layout.mItemLayoutName);
				list.Add(layout.mItemPrintQuantity);
				list.Add(layout.mItemBaseDate);
				list.Add(layout.mItemPresetNo);
				list.Add(layout.mItemPresetName);
				list.Add(layout.mItemPrinterNo);
				list.Add(layout.mItemScanDataSetField);
				if (layout.mItemBinaryDatas != null)
				{
					foreach (LayoutItem item in layout.mItemBinaryDatas)
					{
						list.Add(item);
					}
				}

				foreach (LayoutItem item in list)
				{
					if (item != null)
					{
						// Without this the cloned objects would still resolve names through the
						// original layout's finder.
						item.LayoutFinder = layout.mLayoutFinder;
						//デリゲートを追加する
						layout.SetDelegate(item);
					}
				}
			}

			if (this.mGroups == null)
			{
				layout.mGroups = null;
			}
			else
			{
				// Groups are cloned with null entries preserved, then given the copy's finder.
				layout.mGroups = new List<LayoutGroup>();
				foreach (LayoutGroup group in this.mGroups)
				{
					if (group == null)
					{
						layout.mGroups.Add(null);
						continue;
					}

					LayoutGroup g = (LayoutGroup)group.Clone();
					layout.mGroups.Add(g);
				}
			}

			// Ungrouped groups are not carried over, so RecreateGroup on the copy finds nothing to
			// restore.
			layout.mRemovedGroups = null;

			if (layout.mGroups != null)
			{
				foreach (LayoutGroup group in layout.mGroups)
				{
					group.LayoutFinder = layout.mLayoutFinder;
				}
			}

			if (this.mInput != null)
			{
				layout.mInput = (LayoutInput)this.mInput.Clone();
				layout.mInput.LayoutFinder = layout.mLayoutFinder;
			}

			// The text merge copy keeps using the project finder and is not given the layout
			// finder.
			if (this.mTextMerge != null)
			{
				layout.mTextMerge = (LayoutTextMerge)this.mTextMerge.Clone();
			}

			if (this.mPrintHistory != null)
			{
				layout.mPrintHistory = (LayoutPrintHistory)this.mPrintHistory.Clone();
				layout.mPrintHistory.LayoutFinder = layout.mLayoutFinder;
			}

			if (this.mConditionTable != null)
			{
				layout.mConditionTable = (LayoutConditionTable)this.mConditionTable.Clone();
				layout.mConditionTable.LayoutFinder = layout.mLayoutFinder;
			}

			// The copy starts with a fresh undo history, outside edit mode and without the QR
			// flag.
			layout.mUndoManager = null;
			layout.IsOnEditMode = false;

			layout.mIsQRResource = false;

			return layout;
		}

		#endregion

		#region グラフィック メソッド

		/// <summary>
		/// ユーザー編集欄（ユーザーオブジェクトと罫線）を描画します。
		/// </summary>
		/// <param name="bitmap"></param>
		/// <param name="mode"></param>
		/// <param name="fillBackground"></param>
		/// <param name="page">ページ番号で、指定されたページの内容のみが描画されます。ページ指定がない場合は、0を指定してください。</param>
		/// <param name="setPrintCount">セット印刷番号です。</param>
		/// <param name="isHeadLabel">先頭ラベルかどうかです。</param>
		/// <param name="isTailLabel">末尾ラベルかどうかです。</param>
		public void DrawItem(Bitmap bitmap, LayoutItem.EditMode mode, int page, bool fillBackground, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			// The Graphics is disposed at the end of the block; the drawing goes directly into the
			// caller's bitmap.
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				// High-quality interpolation, since object bitmaps are scaled from printer dots to
				// display pixels.
				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;

				//背景をクリアする
				if (fillBackground)
				{
					// Filling with the sheet colour erases earlier content when the bitmap is
					// reused.
					using (Brush brush = new SolidBrush(this.SheetColor))
					{
						g.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
					}
				}

				bool print;
				bool existsConnected;
				// Taken once before the loop and passed to SetSize so connected objects can look
				// each other up.
				IList<LayoutItem> items = this.AllItems;
				{
					//編集中に連結しているアイテムだけを展開する
					List<LayoutItem> tmpSetSizeDone = new List<LayoutItem>();

					int consolidatedStatusDuringEditingOffset;
					// Objects are drawn in UserItems order, so later objects paint over earlier
					// ones.
					foreach (LayoutItem item in this.UserItems)
					{
						LayoutItem.EditMode m = mode;
						switch (m)
						{
							case LayoutItem.EditMode.Preview:
							case LayoutItem.EditMode.DumpPreview:
								// In previews printability comes from the object itself; other
								// modes draw everything.
								print = item.IsPrintableItem(mode);
								existsConnected = tmpSetSizeDone.Contains(item);
								// Connected sizes are recomputed only on a page change, and an
								// object already resized as part of another object's chain is
								// skipped.
								if (page != mPreviousDrawingPage && !existsConnected)
								{
									// SetSize returns the objects it resized together with this
									// one; they are recorded so the chain is not processed twice
									// on the same page.
									IList<LayoutItem> tempItems = item.SetSize(LayoutItem.EditMode.Preview, page, items);
									tmpSetSizeDone.AddRange(tempItems);
								}
								break;
							default:
								// Outside preview modes every object passes this test; the label
								// filter below still applies.
								print = true;
								break;
						}

						// The offset is reset for each object, so a value from the previous object
						// never carries over.
						consolidatedStatusDuringEditingOffset = 0;
						// Head label drawing keeps only head objects, without any vertical offset.
						if (isHeadLabel)
						{
							print &= item.HeadLabelItem;
						}
						else if (isTailLabel)
						{
							print &= item.TailLabelItem;

							if (print)
							{
								// Tail objects are moved down by the total height that
								// TotalHeightDotForSelectSheet returns for the tail label.
								consolidatedStatusDuringEditingOffset = Settings.TotalHeightDotForSelectSheet(false, true, 1, mode);
							}
						}
						else
						{
							print &= item.HeadLabelItem == false && item.TailLabelItem == false && setPrintCount == item.SetPrintCount;

							if (print)
							{
								// Body and set-print objects move down by the height returned for
								// their set number, so each set is drawn at its own position; set
								// 1 can return 0.
								consolidatedStatusDuringEditingOffset = Settings.TotalHeightDotForSelectSheet(false, false, item.SetPrintCount, mode);
							}
						}
						// The shift is temporary: the object is moved before drawing and moved
						// back by the same amount after it.
						if (consolidatedStatusDuringEditingOffset != 0)
						{
							item.AddYdotForPreviewSetPrint(consolidatedStatusDuringEditingOffset);
						}
						// Read after the shift, so the drawing uses the offset position.
						Rectangle printerRectangle = item.Rectangle;
						// Objects with zero width or height are not drawn.
						if (print && printerRectangle.Height > 0 && printerRectangle.Width > 0)
						{
							Rectangle clientRectangle = item.ClientRectangle;

							Rectangle drawingRectangle = item.DrawingRectangle;

							DrawResult result = null;

							// Each object draws itself unrotated into a bitmap the size of its
							// drawing rectangle; rotation is applied to that bitmap afterwards.
							using (Bitmap tmpBmp = new Bitmap(drawingRectangle.Width, drawingRectangle.Height))
							{
								using (Graphics tmpG = Graphics.FromImage(tmpBmp))
								{
									// The result carries the background and foreground colours,
									// the field label and any tag bitmaps used below.
									result = item.DrawItem(tmpG, mode, page);

									RotateFlipType rotate;
									// Rotation90 maps to Rotate270FlipNone and Rotation270 to
									// Rotate90FlipNone; RotateFlipType turns clockwise, so the two
									// enums count in opposite directions.
									switch (item.Rotation)
									{
										case RotationTypes.Rotation90:
											rotate = RotateFlipType.Rotate270FlipNone;
											break;
										case RotationTypes.Rotation180:
											rotate = RotateFlipType.Rotate180FlipNone;
											break;
										case RotationTypes.Rotation270:
											rotate = RotateFlipType.Rotate90FlipNone;
											break;
										case RotationTypes.Rotation0:
										default:
											rotate = RotateFlipType.RotateNoneFlipNone;
											break;
									}

									// No rotation call is made for 0 degrees.
									if (rotate != RotateFlipType.RotateNoneFlipNone)
									{
										tmpBmp.RotateFlip(rotate);
									}

									// A background other than white is shown as a half-transparent
									// tint (alpha 128) over the object's screen area.
									Color backColor = result.BackColor;
									if (backColor != this.SheetColor)
									{
										Color partialColor = System.Drawing.Color.FromArgb(128, backColor);

										using (Brush brush = new SolidBrush(partialColor))
										{
											g.FillRectangle(brush, clientRectangle);
										}
									}

									// The colour key makes the object's background and
									// near-background pixels transparent, so objects underneath
									// stay visible.
									ImageAttributes imageAttributes = this.GetDrawImageAttributes(item, result.ForeColor);

									// The rotated bitmap is stretched into the object's display
									// rectangle in pixels.
									g.DrawImage(tmpBmp, item.ClientDrawingRectangle, 0, 0, tmpBmp.Width, tmpBmp.Height, GraphicsUnit.Pixel, imageAttributes);
								}
							}

							//リバース描画
							if (item.Reverse)
							{
								// Reverse printing is only shown for printable objects.
								if (item.Printable)
								{
									GraphicsState state = g.Save();

									// The transform is reset because the client rectangle is in
									// bitmap pixel coordinates; the saved state is restored even
									// when DrawReverse throws.
									g.ResetTransform();

									try
									{
										this.DrawReverse(bitmap, g, clientRectangle, item.BackColor, item.PrintColor);
									}
									finally
									{
										g.Restore(state);
									}
								}
							}

							//項目名の描画
							if (result != null && item is LayoutItemField)
							{
								// Field objects may return a label to show over the field; empty
								// labels are skipped.
								string labelString = result.Label;
								LayoutItemField layoutItemField = (LayoutItemField)item;

								if (!string.IsNullOrEmpty(labelString))
								{
									this.DrawItemLabel(g, layoutItemField, labelString, result.ForeColor);
								}
							}

							//アイテムに配置された文字列ではなく、付加的に配置されたものを描画
							if (mode == LayoutItem.EditMode.DumpPreview)
							{
								//タグビットマップの描画
								if (result.TagBitmaps.Count > 0)
								{
									// Tag bitmaps are extra markers shown only in DumpPreview.
									this.DrawTagBitmap(g, item, result.TagBitmaps);
								}
							}
						}
						// Undo the temporary shift, restoring the stored position of the object.
						if (consolidatedStatusDuringEditingOffset != 0)
						{
							item.AddYdotForPreviewSetPrint(-consolidatedStatusDuringEditingOffset);
						}

					}
					{
						bool isWork = true;
						if (isWork)
						{
							// Recomputes the print-quantity error message for this mode and page,
							// which DrawMount uses to colour the sheet border.
							this.mItemPrintQuantity.DrawError(mode, page);
						}
					}
				}
			}

			// Remembers the drawn page for preview modes; other modes reset it to 0 so the next
			// preview recomputes sizes.
			switch (mode)
			{
				case LayoutItem.EditMode.Preview:
				case LayoutItem.EditMode.DumpPreview:
					this.mPreviousDrawingPage = page;
					break;
				default:
					this.mPreviousDrawingPage = 0;
					break;
			}
		}

		protected void DrawReverse(Bitmap bmp, Graphics g, Rectangle clientRectangle, Color backColor, Color foreColor)
		{
			// Copies the area to invert into a temporary bitmap, because the target bitmap is also
			// the source.
			using (Bitmap tmpBmp = new Bitmap(clientRectangle.Width, clientRectangle.Height))
			{
				Rectangle srcRectangle = new Rectangle(0, 0, clientRectangle.Width, clientRectangle.Height);

				using (Graphics tmp = Graphics.FromImage(tmpBmp))
				{
					// Copies from the client rectangle of the target bitmap to the origin of the
					// temporary bitmap, pixel for pixel.
					tmp.DrawImage(bmp, srcRectangle, clientRectangle, GraphicsUnit.Pixel);
				}

				// Each colour channel becomes (back + fore) / 255 − value, with alpha kept; this
				// swaps the two colours. Example with white back and black fore: offset 1, so
				// white (1) becomes 0 and black (0) becomes 1. With white back and red fore the
				// red channel offset is 2, mapping red to white and white to red.
				float[][] nPtsf ={
									 new float[] {-1, 0, 0, 0, 0},
									 new float[] {0, -1, 0, 0, 0},
									 new float[] {0, 0, -1, 0, 0},
									 new float[] {0, 0, 0, 1, 0},
									 new float[] {(backColor.R + foreColor.R) / 255f, (backColor.G + foreColor.G) / 255f, (backColor.B + foreColor.B) / 255f, 0, 1}};
				ColorMatrix clrMatrix = new ColorMatrix(nPtsf);
				ImageAttributes imgAttributes = new ImageAttributes();
				// The matrix applies to bitmap colours only.
				imgAttributes.SetColorMatrix(clrMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default,
					System.Drawing.Imaging.ColorAdjustType.Bitmap);

				// Draws the inverted copy back over the same client rectangle.
				g.DrawImage(tmpBmp, clientRectangle, srcRectangle.X, srcRectangle.Y, srcRectangle.Width, srcRectangle.Height, GraphicsUnit.Pixel, imgAttributes);
			}
		}

		private void DrawItemLabel(Graphics g, LayoutItemField field, string labelText, Color foreColor)
		{
			int width, height;
			// pointSize is handed unchanged to DrawItemText.
			int pointSize = 100;

			// The label is drawn with the field's default font, not the field's actual text
			// settings.
			LOGFONT logFont = field.GetDefaultLogFont();
			if (field.FontVertical)
			{
				// A face name prefixed with "@" selects the Windows vertical variant of the font.
				logFont.lfFaceName = "@" + logFont.lfFaceName;
			}

			// The field's character pitch is applied as extra spacing, so the measured size
			// matches the drawn text.
			int charPitchDot = field.CharPitchDotPrinterFontExpansion;

			using (Bitmap tmpBmp = new Bitmap(1, 1))
			{
				using (Graphics tmpG = Graphics.FromImage(tmpBmp))
				{
					using (DCText dcText = new DCText(tmpG))
					{
						dcText.Font = logFont;
						dcText.TextCharacterExtra = charPitchDot;

						// Measuring on a 1×1 bitmap only needs a device context, not a drawing
						// surface.
						Size size = dcText.GetTextExtent(labelText, new List<EditExCharInfo>());

						// For vertical text the measured width runs down the page, so width and
						// height are swapped.
						if (field.FontVertical)
						{
							height = size.Width;
							width = size.Height;
						}
						else
						{
							width = size.Width;
							height = size.Height;
						}
					}
				}
			}

			//項目名のサイズ
			Rectangle rect = field.Rectangle;
			// The label starts at the field's top-left corner with its own measured size.
			Rectangle labelRect = rect;
			{
				labelRect.Width = width;
				labelRect.Height = height;
			}
			// Rotated with the field so the temporary bitmap has the on-sheet size of the label.
			Rectangle labelRectRotated = field.GetRotatedRectangle(labelRect);

			using (Bitmap tmpBmp = new Bitmap(labelRectRotated.Width, labelRectRotated.Height))
			{
				using (Graphics tmpG = Graphics.FromImage(tmpBmp))
				{
					int offsetX = 0;
					int offsetY = 0;

					// Vertical labels wider than the field are shifted by the overflow, in a
					// direction chosen by the rotation, so the text lines up with the field; the
					// overflow is 0 when the label fits.
					if (field.FontVertical)
					{
						switch (field.Rotation)
						{
							case RotationTypes.Rotation0:
								offsetX = Math.Max(0, labelRectRotated.Width - rect.Width);
								break;
							case RotationTypes.Rotation90:
								offsetY = -Math.Max(0, labelRectRotated.Height - rect.Width);
								break;
							case RotationTypes.Rotation180:
								offsetX = -Math.Max(0, labelRectRotated.Width - rect.Width);
								break;
							case RotationTypes.Rotation270:
								offsetY = Math.Max(0, labelRectRotated.Height - rect.Width);
								break;
						}
					}

					// The offset moves the rotated label rectangle to the bitmap origin.
					Point offset = new Point(-labelRectRotated.Left + offsetX, -labelRectRotated.Top + offsetY);

					// The label is rendered into the temporary bitmap in the supplied foreground
					// colour.
					field.DrawItemText(tmpG, offset, pointSize, labelText, logFont, charPitchDot, foreColor);
				}

				// With alignment enabled the label is placed inside the field like the field's own
				// text.
				if (field.IsEnabledHorizontalAlignment || field.IsEnabledVerticalAlignment)
				{
					HorizontalAlignmentTypes horizontalAlignment;
					VerticalAlignmentTypes verticalAlignment;

					if (field.FontVertical)
					{
						// For vertical text the axes swap: horizontal Left, Center, Even and Right
						// become vertical Top, Middle, Middle and Bottom.
						switch (field.HorizontalAlignment)
						{
							case HorizontalAlignmentTypes.Left:
								verticalAlignment = VerticalAlignmentTypes.Top;
								break;
							case HorizontalAlignmentTypes.Center:
								verticalAlignment = VerticalAlignmentTypes.Middle;
								break;
							case HorizontalAlignmentTypes.Right:
								verticalAlignment = VerticalAlignmentTypes.Bottom;
								break;
							case HorizontalAlignmentTypes.Even:
								verticalAlignment = VerticalAlignmentTypes.Middle;
								break;
							default:
								verticalAlignment = VerticalAlignmentTypes.Top;
								break;
						}

						// Vertical alignment maps to horizontal in reverse: Top goes to Right and
						// Bottom to Left, matching columns laid out from the right.
						switch (field.VerticalAlignment)
						{
							case VerticalAlignmentTypes.Top:
								horizontalAlignment = HorizontalAlignmentTypes.Right;
								break;
							case VerticalAlignmentTypes.Middle:
								horizontalAlignment = HorizontalAlignmentTypes.Center;
								break;
							case VerticalAlignmentTypes.Bottom:
								horizontalAlignment = HorizontalAlignmentTypes.Left;
								break;
							default:
								horizontalAlignment = HorizontalAlignmentTypes.Right;
								break;
						}
					}
					else
					{
						horizontalAlignment = field.HorizontalAlignment;
						verticalAlignment = field.VerticalAlignment;
					}

					// Center and Even both centre; e.g. a field 200 dots wide with an 80-dot label
					// moves the label right by 60.
					switch (horizontalAlignment)
					{
						case HorizontalAlignmentTypes.Center:
						case HorizontalAlignmentTypes.Even:
							// Integer division, so an odd difference leaves the label one dot
							// nearer the left.
							labelRect.X += (rect.Width - labelRect.Width) / 2;
							break;
						case HorizontalAlignmentTypes.Right:
							labelRect.X += rect.Width - labelRect.Width;
							break;
					}

					switch (verticalAlignment)
					{
						case VerticalAlignmentTypes.Middle:
							labelRect.Y += (rect.Height - labelRect.Height) / 2;
							break;
						case VerticalAlignmentTypes.Bottom:
							labelRect.Y += rect.Height - labelRect.Height;
							break;
					}
				}
				else
				{
					// Without alignment, right-filled fields put the label at the far end: the
					// bottom for vertical text, the right for horizontal text.
					switch (field.Filling)
					{
						case FillingTypes.AlignRightWithSpace:
						case FillingTypes.AlignRightWithZero:
							if (field.FontVertical)
							{
								labelRect.Y += rect.Height - labelRect.Height;
							}
							else
							{
								labelRect.X += rect.Width - labelRect.Width;
							}
							break;
					}
				}

				// The aligned label rectangle is rotated into sheet coordinates, then converted to
				// screen pixels.
				Rectangle srcRectangle = field.GetRotatedRectangle(labelRect);

				// PrinterToDisplay adds Origin and applies Zoom, so the result is in device
				// pixels.
				srcRectangle = this.PrinterToDisplay(srcRectangle);

				{
					GraphicsState state = g.Save();

					// Device coordinates are used for this draw; the saved state is restored in
					// finally.
					g.ResetTransform();

					try
					{
						// The same colour key as for the object hides the label bitmap's
						// background.
						ImageAttributes imageAttributes = this.GetDrawImageAttributes(field, foreColor);

						g.DrawImage(tmpBmp, srcRectangle, 0, 0, tmpBmp.Width, tmpBmp.Height, GraphicsUnit.Pixel, imageAttributes);
					}
					finally
					{
						g.Restore(state);
					}
				}
			}
		}

		private void DrawTagBitmap(Graphics g, LayoutItem item, IList<Bitmap> tagBitmaps)
		{
			// pointSize is handed unchanged to DrawItemTagBitmap.
			int pointSize = 100;

			PrinterBasicInfo printerBasicInfo = (this.Settings.PrinterInfo == null) ? null : this.Settings.PrinterInfo.BasicInfo;

			float zoomX;
			float zoomY;

			if (printerBasicInfo == null)
			{
				zoomX = 1.0f;
				zoomY = 1.0f;
			}
			else
			{
				// The scale is printer dots per screen pixel at the display DPI, halved; measuring
				// over 1000 pixels keeps precision before dividing. Without printer info the
				// bitmaps are used at their pixel size.
				zoomX = printerBasicInfo.PixelToDot(1000.0f, g.DpiX, 1.0f) / 1000.0f / 2.0f;
				zoomY = printerBasicInfo.PixelToDot(1000.0f, g.DpiY, 1.0f) / 1000.0f / 2.0f;
			}

			//項目名のサイズ
			Rectangle rect = item.Rectangle;

			int labelWidth = 0;
			int labelHeight = 0;

			// Tag bitmaps are laid side by side: the widths add up and the height is the tallest;
			// each size is rounded half away from zero.
			foreach (Bitmap bmp in tagBitmaps)
			{
				labelWidth += (int)Math.Round(bmp.Width * zoomX, MidpointRounding.AwayFromZero);
				labelHeight = Math.Max(labelHeight, (int)Math.Round(bmp.Height * zoomY, MidpointRounding.AwayFromZero));
			}

			Rectangle labelRect = rect;
			{
				labelRect.Width = labelWidth;
				labelRect.Height = labelHeight;
			}

			Rectangle labelRectRotated = item.GetRotatedRectangle(labelRect);

			// The strip is built unrotated in its own bitmap and placed at the object's top-left
			// corner.
			using (Bitmap tmpBmp = new Bitmap(labelRectRotated.Width, labelRectRotated.Height))
			{
				using (Graphics tmpG = Graphics.FromImage(tmpBmp))
				{
					// No smoothing, so the tag pixels keep hard edges.
					tmpG.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

					// The strip background is the object's background colour.
					using (Brush brush = new SolidBrush(item.BackColor))
					{
						tmpG.FillRectangle(brush, 0, 0, labelRectRotated.Width, labelRectRotated.Height);
					}

					Point offset = new Point(-labelRectRotated.Left, -labelRectRotated.Top);

					// The object draws its tag bitmaps into the strip with the computed scales.
					item.DrawItemTagBitmap(tmpG, offset, pointSize, zoomX, zoomY, tagBitmaps);
				}

				Rectangle srcRectangle = item.GetRotatedRectangle(labelRect);

				// Converted to screen pixels through PrinterToDisplay.
				srcRectangle = this.PrinterToDisplay(srcRectangle);

				{
					GraphicsState state = g.Save();

					g.ResetTransform();

					try
					{
						g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

						// Drawn without a colour key, so the strip stays opaque over the object.
						g.DrawImage(tmpBmp, srcRectangle, 0, 0, tmpBmp.Width, tmpBmp.Height, GraphicsUnit.Pixel);
					}
					finally
					{
						g.Restore(state);
					}
				}
			}
		}

		private ImageAttributes GetDrawImageAttributes(LayoutItem item, Color foreColor)
		{
			Color backColor = item.BackColor;

			// The midpoint of each channel between background and foreground colour; integer
			// division rounds down.
			Color mixColor = Color.FromArgb(
				(backColor.R + foreColor.R) / 2,
				(backColor.G + foreColor.G) / 2,
				(backColor.B + foreColor.B) / 2);

			// Per channel the key range runs from the smaller to the larger of background and
			// midpoint, so pixels between the background and halfway to the foreground become
			// transparent. Example: white background, black foreground gives 127..255 in each
			// channel.
			Color from = Color.FromArgb((int)Math.Min(mixColor.R, backColor.R), (int)Math.Min(mixColor.G, backColor.G), (int)Math.Min(mixColor.B, backColor.B));
			Color to = Color.FromArgb((int)Math.Max(mixColor.R, backColor.R), (int)Math.Max(mixColor.G, backColor.G), (int)Math.Max(mixColor.B, backColor.B));

			ImageAttributes imageAttribute = new System.Drawing.Imaging.ImageAttributes();
			// SetColorKey makes pixels inside the range fully transparent when the image is drawn.
			imageAttribute.SetColorKey(from, to);
			return imageAttribute;
		}
		#endregion

		#region アイテム管理 メソッド

		#region イベント

		public void DrawItem(object sender, EventArgs e)
		{
			// While a transaction is open, the redraw is left to the commit event, which refreshes
			// once at the end.
			if (this.UndoManager.IsTransactionWorking == false)
			{
				this.RefreshLayout();
			}
		}

		#endregion

		#region プロパティ変更通知メソッド
		/// <summary>
		/// レイアウトが変更された際に発行するイベントを発行します。
		/// </summary>
		public void RefreshLayout()
		{
			// The handler is copied to a local first, so a subscriber removed between the null
			// check and the call cannot cause a null reference.
			EventHandler<RefreshEventArgs> refresh = this.Refresh;
			if (refresh != null)
			{
				refresh(this, new RefreshEventArgs());
			}
		}

		/// <summary>
		/// Same as RefreshLayout, but passes the caller's arguments to subscribers.
		/// </summary>
		public void RefreshLayout(RefreshEventArgs e)
		{
			EventHandler<RefreshEventArgs> refresh = this.Refresh;
			if (refresh != null)
			{
				refresh(this, e);
			}
		}
		#endregion

		#region アイテム生成 メソッド

		/// <summary>
		/// オブジェクトのデフォルトサイズ（mm単位）です。
		/// </summary>
		private static int DEFAULT_OBJECT_SIZE = 10;

		/// <summary>
		/// テキストオブジェクトを作成します。
		/// </summary>
		public LayoutItemText CreateText(Rectangle printerRectangle, RotationTypes rotation, bool isHeadLabelItem, bool isTailLabelItem, int setPrintCount)
		{
			// Creation pattern shared by the Create methods: one outer transaction around naming,
			// sizing, initialisation and adding, so the new object appears as one undoable step.
			LayoutItemText item;

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				item = new LayoutItemText(this.mLayoutFinder);
				// The unique name is set before the object is added, so it does not count itself
				// when numbering.
				this.SetDefaultName(item, null);

				// The object's own minimum and maximum sizes clamp the requested rectangle.
				Rectangle rect = item.LimitRectToMinMaxSize(printerRectangle);

				// userRect only affects barcodes in InitItem, so false makes no difference for
				// text.
				this.InitItem(item, rect, rotation, false, isHeadLabelItem, isTailLabelItem, setPrintCount);
				this.AddItem(item);
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return item;
		}

		/// <summary>
		/// バーコードオブジェクトを作成します。
		/// </summary>
		public LayoutItemBarcode CreateBarcode(Rectangle printerRectangle, RotationTypes rotation, bool isHeadLabelItem, bool isTailLabelItem, int setPrintCount)
		{
			LayoutItemBarcode item;

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				item = new LayoutItemBarcode(this.mLayoutFinder);
				this.SetDefaultName(item, null);

				// The OCR sub-item of a new barcode is updated before the barcode is sized.
				LayoutItemBarcodeOcr ocr = item.SubItemBarcodeOcr;
				if (ocr != null)
				{
					ocr.Update();
				}

				bool userRect;
				Rectangle rect = printerRectangle;
				// Without a usable height the barcode gets the default object size converted to
				// dots, at least 1; the width is left as given.
				if (rect.Height <= 0)
				{
					PrinterBasicInfo pbi = this.mSettings.PrinterInfo.BasicInfo;
					rect.Height = Math.Max(pbi.MmToDot((float)DEFAULT_OBJECT_SIZE), 1);
					// Marking the rectangle as not user-chosen makes InitItem copy the object
					// height into BarHeight.
					userRect = false;
				}
				else
				{
					userRect = true;
				}

				rect = item.LimitRectToMinMaxSize(rect);

				this.InitItem(item, rect, rotation, userRect, isHeadLabelItem, isTailLabelItem, setPrintCount);
				this.AddItem(item);
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return item;
		}

		/// <summary>
		/// レイアウトに追加せずにバーコードオブジェクトを初期化します。
		/// </summary>
		public LayoutItemBarcode InitBarcode(Rectangle printerRectangle, RotationTypes rotation, bool isHeadLabelItem, bool isTailLabelItem, int setPrintCount)
		{
			// Same sizing as CreateBarcode but without the OCR update and without AddItem; the
			// caller decides whether the barcode joins the layout.
			LayoutItemBarcode item;

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				item = new LayoutItemBarcode(this.mLayoutFinder);
				this.SetDefaultName(item, null);

				bool userRect;
				Rectangle rect = printerRectangle;
				if (rect.Height <= 0)
				{
					PrinterBasicInfo pbi = this.mSettings.PrinterInfo.BasicInfo;
					rect.Height = Math.Max(pbi.MmToDot((float)DEFAULT_OBJECT_SIZE), 1);
					userRect = false;
				}
				else
				{
					userRect = true;
				}

				rect = item.LimitRectToMinMaxSize(rect);

				this.InitItem(item, rect, rotation, userRect, isHeadLabelItem, isTailLabelItem, setPrintCount);
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return item;
		}

		/// <summary>
		/// 価格オブジェクトを作成します。
		/// </summary>
		public LayoutItemPrice CreatePrice(Rectangle printerRectangle, RotationTypes rotation, bool isHeadLabelItem, bool isTailLabelItem, int setPrintCount)
		{
			LayoutItemPrice item;

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				item = new LayoutItemPrice(this.mLayoutFinder);
				this.SetDefaultName(item, null);

				Rectangle rect = item.LimitRectToMinMaxSize(printerRectangle);

				this.InitItem(item, rect, rotation, false, isHeadLabelItem, isTailLabelItem, setPrintCount);
				this.AddItem(item);
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return item;
		}

		/// <summary>
		/// 日付時刻オブジェクトを作成します。
		/// </summary>
		public LayoutItemDateTime CreateDateTime(Rectangle printerRectangle, RotationTypes rotation, bool isHeadLabelItem, bool isTailLabelItem, int setPrintCount)
		{
			LayoutItemDateTime item;

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				item = new LayoutItemDateTime(this.mLayoutFinder);
				this.SetDefaultName(item, null);

				Rectangle rect = item.LimitRectToMinMaxSize(printerRectangle);
				// New date/time objects are marked to change real-time data.
				item.IsChangeRealTimeData = true;

				this.InitItem(item, rect, rotation, false, isHeadLabelItem, isTailLabelItem, setPrintCount);
				this.AddItem(item);
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return item;
		}

		/// <summary>
		/// 連番オブジェクトを作成します。
		/// </summary>
		public LayoutItemSequence CreateSequence(Rectangle printerRectangle, RotationTypes rotation, bool isHeadLabelItem, bool isTailLabelItem, int setPrintCount)
		{
			LayoutItemSequence item;

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				item = new LayoutItemSequence(this.mLayoutFinder);
				this.SetDefaultName(item, null);

				Rectangle rect = item.LimitRectToMinMaxSize(printerRectangle);
				// New sequence objects start at "1".
				item.Text = "1";

				this.InitItem(item, rect, rotation, false, isHeadLabelItem, isTailLabelItem, setPrintCount);
				this.AddItem(item);
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return item;
		}

		/// <summary>
		/// グラフィックフィールドオブジェクトを作成します。
		/// </summary>
		public LayoutItemGraphicField CreateGraphicField(Rectangle printerRectangle, RotationTypes rotation, bool isHeadLabelItem, bool isTailLabelItem, int setPrintCount)
		{
			LayoutItemGraphicField item;

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				item = new LayoutItemGraphicField(this.mLayoutFinder);
				this.SetDefaultName(item, null);

				Rectangle rect = item.LimitRectToMinMaxSize(printerRectangle);

				this.InitItem(item, rect, rotation, false, isHeadLabelItem, isTailLabelItem, setPrintCount);
				this.AddItem(item);
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return item;
		}

		/// <summary>
		/// グラフィックオブジェクトを作成します。
		/// </summary>
		public LayoutItemGraphic CreateGraphic(Rectangle printerRectangle, RotationTypes rotation, Bitmap bmp, bool isHeadLabelItem, bool isTailLabelItem, int setPrintCount)
		{
			LayoutItemGraphic item;

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				item = new LayoutItemGraphic(this.mLayoutFinder, bmp);
				this.SetDefaultName(item, null);

				bool userRect;
				Rectangle rect = printerRectangle;
				// An empty size takes the bitmap's pixel size, or a 10 mm square when there is no
				// bitmap.
				if (rect.Size.IsEmpty)
				{
					if (bmp == null)
					{
						PrinterBasicInfo pbi = this.mSettings.PrinterInfo.BasicInfo;
						rect.Width = Math.Max(pbi.MmToDot((float)DEFAULT_OBJECT_SIZE), 1);
						rect.Height = Math.Max(pbi.MmToDot((float)DEFAULT_OBJECT_SIZE), 1);
					}
					else
					{
						// The bitmap's pixel size is used directly as dots.
						rect.Width = bmp.Width;
						rect.Height = bmp.Height;
					}
					userRect = false;
				}
				else
				{
					userRect = true;
				}

				rect = item.LimitRectToMinMaxSize(rect);

				this.InitItem(item, rect, rotation, userRect, isHeadLabelItem, isTailLabelItem, setPrintCount);
				this.AddItem(item);
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return item;
		}

		/// <summary>
		/// 罫線オブジェクトを作成します。
		/// </summary>
		public LayoutItemLine CreateLine(Rectangle printerRectangle, RotationTypes rotation, bool isHeadLabelItem, bool isTailLabelItem, int setPrintCount)
		{
			LayoutItemLine item;

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				LineDirectionTypes direction;
				// A rectangle taller than wide gives a vertical line; a square or empty rectangle
				// gives a horizontal one.
				if (printerRectangle.Height > printerRectangle.Width)
				{
					direction = LineDirectionTypes.Vertical;
				}
				else
				{
					direction = LineDirectionTypes.Horizontal;
				}

				item = new LayoutItemLine(direction, this.mLayoutFinder);
				this.SetDefaultName(item, null);

				Rectangle rect = printerRectangle;
				// An empty size gets a default length of 10 mm along the width.
				if (rect.Size.IsEmpty)
				{
					PrinterBasicInfo pbi = this.mSettings.PrinterInfo.BasicInfo;
					rect.Width = Math.Max(pbi.MmToDot((float)DEFAULT_OBJECT_SIZE), 1);
				}

				switch (direction)
				{
					case LineDirectionTypes.Horizontal:
						rect.Height = 2;
						break;
					case LineDirectionTypes.Vertical:
						rect.Width = 2;
						break;
				}

				bool userRect = true;
				// A remaining non-positive side falls back to the printer's minimum line width or
				// length, whichever is larger.
				if (rect.Width <= 0)
				{
					PrinterLineInfo lineInfo = this.mSettings.PrinterInfo.LineInfo;
					rect.Width = Math.Max(lineInfo.VerticalLineWidthMin, lineInfo.HorizontalLineLengthMin);
					userRect = false;
				}

				if (rect.Height <= 0)
				{
					PrinterLineInfo lineInfo = this.mSettings.PrinterInfo.LineInfo;
					rect.Height = Math.Max(lineInfo.HorizontalLineWidthMin, lineInfo.VerticalLineLengthMin);
					userRect = false;
				}

				rect = item.LimitRectToMinMaxSize(rect);

				this.InitItem(item, rect, rotation, userRect, isHeadLabelItem, isTailLabelItem, setPrintCount);
				this.AddItem(item);
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return item;
		}

		/// <summary>
		/// 枠オブジェクトを作成します。
		/// </summary>
		public LayoutItemFrame CreateFrame(Rectangle printerRectangle, RotationTypes rotation, bool isHeadLabelItem, bool isTailLabelItem, int setPrintCount)
		{
			LayoutItemFrame item;

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				item = new LayoutItemFrame(this.mLayoutFinder);
				this.SetDefaultName(item, null);

				Rectangle rect = printerRectangle;
				bool userRect = true;
				// An empty size gives a 10 mm square.
				if (rect.Size.IsEmpty)
				{
					PrinterBasicInfo pbi = this.mSettings.PrinterInfo.BasicInfo;
					rect.Width = Math.Max(pbi.MmToDot((float)DEFAULT_OBJECT_SIZE), 1);
					rect.Height = Math.Max(pbi.MmToDot((float)DEFAULT_OBJECT_SIZE), 1);
					userRect = false;
				}

				// A single non-positive side falls back to the larger of the printer's minimum
				// line width and length.
				if (rect.Width <= 0)
				{
					PrinterLineInfo lineInfo = this.mSettings.PrinterInfo.LineInfo;
					rect.Width = Math.Max(lineInfo.VerticalLineWidthMin, lineInfo.HorizontalLineLengthMin);
					userRect = false;
				}

				if (rect.Height <= 0)
				{
					PrinterLineInfo lineInfo = this.mSettings.PrinterInfo.LineInfo;
					rect.Height = Math.Max(lineInfo.HorizontalLineWidthMin, lineInfo.VerticalLineLengthMin);
					userRect = false;
				}

				rect = item.LimitRectToMinMaxSize(rect);

				this.InitItem(item, rect, rotation, userRect, isHeadLabelItem, isTailLabelItem, setPrintCount);
				this.AddItem(item);
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return item;
		}

		/// <summary>
		/// 表オブジェクトを作成します。
		/// </summary>
		public LayoutItemTable CreateTable(Rectangle printerRectangle, RotationTypes rotation, bool isHeadLabelItem, bool isTailLabelItem, int setPrintCount)
		{
			LayoutItemTable item;

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				item = new LayoutItemTable(this.mLayoutFinder);
				this.SetDefaultName(item, null);

				Rectangle rect = printerRectangle;
				bool userRect = true;
				if (rect.Size.IsEmpty)
				{
					PrinterBasicInfo pbi = this.mSettings.PrinterInfo.BasicInfo;
					rect.Width = Math.Max(pbi.MmToDot((float)DEFAULT_OBJECT_SIZE), 1);
					rect.Height = Math.Max(pbi.MmToDot((float)DEFAULT_OBJECT_SIZE), 1);
					userRect = false;
				}

				if (rect.Width <= 0)
				{
					PrinterLineInfo lineInfo = this.mSettings.PrinterInfo.LineInfo;
					rect.Width = Math.Max(lineInfo.VerticalLineWidthMin, lineInfo.HorizontalLineLengthMin);
					userRect = false;
				}

				if (rect.Height <= 0)
				{
					PrinterLineInfo lineInfo = this.mSettings.PrinterInfo.LineInfo;
					rect.Height = Math.Max(lineInfo.HorizontalLineWidthMin, lineInfo.VerticalLineLengthMin);
					userRect = false;
				}

				rect = item.LimitRectToMinMaxSize(rect);

				this.InitItem(item, rect, rotation, userRect, isHeadLabelItem, isTailLabelItem, setPrintCount);
				// Default cells are created after InitItem, so they use the final, possibly
				// rotated, rectangle.
				item.SetDefaultCells();
				this.AddItem(item);
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return item;
		}

		/// <summary>
		/// コマンドフィールドオブジェクトを作成します。
		/// </summary>
		public LayoutItemCommandField CreateCommandField(Rectangle printerRectangle, RotationTypes rotation, bool isHeadLabelItem, bool isTailLabelItem, int setPrintCount)
		{
			LayoutItemCommandField item;

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				item = new LayoutItemCommandField(this.mLayoutFinder);
				this.SetDefaultName(item, null);

				Rectangle rect = item.LimitRectToMinMaxSize(printerRectangle);

				this.InitItem(item, rect, rotation, false, isHeadLabelItem, isTailLabelItem, setPrintCount);
				this.AddItem(item);
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return item;
		}

		/// <summary>
		/// コマンドオブジェクトを作成します。
		/// </summary>
		public LayoutItemCommand CreateCommand(Rectangle printerRectangle, RotationTypes rotation, bool isHeadLabelItem, bool isTailLabelItem, int setPrintCount)
		{
			LayoutItemCommand item;

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				item = new LayoutItemCommand(this.mLayoutFinder);
				this.SetDefaultName(item, null);

				bool userRect;
				Rectangle rect = printerRectangle;
				// An empty size gives a 10 mm square.
				if (rect.Size.IsEmpty)
				{
					PrinterBasicInfo pbi = this.mSettings.PrinterInfo.BasicInfo;
					rect.Width = Math.Max(pbi.MmToDot((float)DEFAULT_OBJECT_SIZE), 1);
					rect.Height = Math.Max(pbi.MmToDot((float)DEFAULT_OBJECT_SIZE), 1);
					userRect = false;
				}
				else
				{
					userRect = true;
				}

				rect = item.LimitRectToMinMaxSize(rect);

				this.InitItem(item, rect, rotation, userRect, isHeadLabelItem, isTailLabelItem, setPrintCount);
				this.AddItem(item);
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return item;
		}

		/// <summary>
		/// ファイルのアイテムからオブジェクトを作成します。
		/// </summary>
		/// <param name="fileItem"></param>
		/// <param name="layoutFinder"></param>
		/// <returns>対応するオブジェクトがない場合はnullです。</returns>
		public static LayoutItem CreateLayoutItem(LayoutFileItem fileItem, LayoutItemFinder layoutFinder)
		{
			LayoutItem item;

			// The first matching type wins, in the order tested.
			if (fileItem is LayoutFileItemText)
			{
				item = new LayoutItemText((LayoutFileItemText)fileItem, layoutFinder);
			}
			else if (fileItem is LayoutFileItemBarcode)
			{
				item = new LayoutItemBarcode((LayoutFileItemBarcode)fileItem, layoutFinder);
			}
			else if (fileItem is LayoutFileItemPrice)
			{
				item = new LayoutItemPrice((LayoutFileItemPrice)fileItem, layoutFinder);
			}
			else if (fileItem is LayoutFileItemDateTime)
			{
				item = new LayoutItemDateTime((LayoutFileItemDateTime)fileItem, layoutFinder);
			}
			else if (fileItem is LayoutFileItemSequence)
			{
				item = new LayoutItemSequence((LayoutFileItemSequence)fileItem, layoutFinder);
			}
			else if (fileItem is LayoutFileItemGraphicField)
			{
				item = new LayoutItemGraphicField((LayoutFileItemGraphicField)fileItem, layoutFinder);
			}
			else if (fileItem is LayoutFileItemGraphic)
			{
				item = new LayoutItemGraphic((LayoutFileItemGraphic)fileItem, layoutFinder);
			}
			else if (fileItem is LayoutFileItemLine)
			{
				item = new LayoutItemLine((LayoutFileItemLine)fileItem, layoutFinder);
			}
			else if (fileItem is LayoutFileItemFrame)
			{
				item = new LayoutItemFrame((LayoutFileItemFrame)fileItem, layoutFinder);
			}
			else if (fileItem is LayoutFileItemTable)
			{
				item = new LayoutItemTable((LayoutFileItemTable)fileItem, layoutFinder);
			}
			else if (fileItem is LayoutFileItemCommandField)
			{
				item = new LayoutItemCommandField((LayoutFileItemCommandField)fileItem, layoutFinder);
			}
			else if (fileItem is LayoutFileItemCommand)
			{
				item = new LayoutItemCommand((LayoutFileItemCommand)fileItem, layoutFinder);
			}
			else if (fileItem is LayoutFileItemPrintQuantity)
			{
				item = new LayoutItemPrintQuantity((LayoutFileItemPrintQuantity)fileItem, layoutFinder);
			}
			else
			{
				// Unknown file item types give null, which the constructor ignores.
				item = null;
			}

			return item;
		}

		/// <summary>
		/// 作成したオブジェクトの位置・回転・初期値を設定します。
		/// </summary>
		private void InitItem(LayoutItem item, Rectangle dotRectangle, RotationTypes rotation, bool userRect, bool isHeadLabelItem, bool isTailLabelItem, int setPrintCount)
		{
			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				// The redraw handler is attached before the rectangle and rotation are set, so
				// these changes already trigger a refresh.
				this.SetDelegate(item);
				item.Rectangle = dotRectangle;

				// Rotatable objects store the rotation and keep the rectangle as given.
				if (item.IsEnabledRotation)
				{
					item.Rotation = rotation;
				}
				else
				{
					//回転できないオブジェクトは、指定された向きに合わせて矩形を調整する
					Rectangle rect = item.Rectangle;
					// Other objects stay unrotated, and their rectangle is turned around its
					// anchor instead. Example: (100, 100, 40, 20) with Rotation90 becomes (100,
					// 80, 20, 40); with Rotation180 it becomes (60, 80, 40, 20).
					Size size = rect.Size;

					switch (rotation)
					{
						case RotationTypes.Rotation90:
							rect.Width = size.Height;
							rect.Height = size.Width;
							rect.Y -= rect.Height;
							break;
						case RotationTypes.Rotation180:
							rect.X -= rect.Width;
							rect.Y -= rect.Height;
							break;
						case RotationTypes.Rotation270:
							rect.Width = size.Height;
							rect.Height = size.Width;
							rect.X -= rect.Width;
							break;
						case RotationTypes.Rotation0:
							break;
					}

					item.Rectangle = rect;
				}

				if (item is LayoutItemBarcode)
				{
					LayoutItemBarcode barcode = (LayoutItemBarcode)item;
					PrinterInfo printerInfo = barcode.PrinterInfo;

					int minBarWidth;
					if (printerInfo == null)
					{
						minBarWidth = 1;
					}
					else
					{
						// The minimum bar width is a quarter of the head density, rounded half
						// away from zero; e.g. 8 gives 2 and 12 gives 3. Without printer info the
						// minimum is 1.
						minBarWidth = (int)Math.Round((double)(printerInfo.BasicInfo.HeadDensity * 0.25f), 0, MidpointRounding.AwayFromZero);
					}

					if (barcode.BarWidth < minBarWidth)
					{
						barcode.BarWidth = minBarWidth;
					}

					// When the rectangle came from defaults, the bar height follows the object
					// height.
					if (userRect == false)
					{
						barcode.BarHeight = barcode.Height;
					}
				}
				else if (item is LayoutItemCommandField)
				{
					LayoutItemCommandField commandField = (LayoutItemCommandField)item;
					// A new command field is joined data whose first join copies the Esc binary
					// data object's field.
					commandField.DataType = DataTypes.Joined;
					commandField.SetJoinEnabled(0, true);
					commandField.SetJoinType(0, JoinTypes.FieldCopy);

					LayoutItemBinaryData escData = null;
					// The first binary data object of type Esc is used; if there is none, the join
					// keeps no field name.
					foreach (LayoutItemBinaryData binaryData in this.ItemBinaryDatas)
					{
						if (binaryData.BinaryDataType == LayoutItemBinaryData.BinaryDataTypes.Esc)
						{
							escData = binaryData;
							break;
						}
					}

					if (escData != null)
					{
						commandField.SetJoinFieldName(0, escData.Name, true);
					}
				}

				// The label class and set number are set last, after sizing.
				item.HeadLabelItem = isHeadLabelItem;
				item.TailLabelItem = isTailLabelItem;
				item.SetPrintCount = setPrintCount;

				List<ILayoutLocatedItem> selectedItems = new List<ILayoutLocatedItem>();
				selectedItems.Add(item);
				// Recording the selection lets undo and redo reselect the new object.
				tran.SelectedLocatedItems = selectedItems;
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}
		}

		/// <summary>
		/// オブジェクトを追加します。
		/// </summary>
		/// <param name="item"></param>
		public void AddItem(LayoutItem item)
		{
			// Without an object list nothing is added and no transaction is opened.
			if (this.mItems == null)
			{
				return;
			}

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				// Adds at the end of mItems, i.e. on top of the stacking order, through an
				// undoable command.
				LayoutAddItemCommand command = new LayoutAddItemCommand(this.mItems, item);
				bool isAdded = tran.ExecuteCommand(command);
				if (isAdded)
				{
					this.mIsChanged = true;
				}

				List<ILayoutLocatedItem> selectedItems = new List<ILayoutLocatedItem>();
				selectedItems.Add(item);
				tran.SelectedLocatedItems = selectedItems;
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}
		}

		/// <summary>
		/// グループを追加します。
		/// </summary>
		/// <param name="group"></param>
		public void AddGroup(LayoutGroup group)
		{
			// Without a group list nothing is added.
			if (this.mGroups == null)
			{
				return;
			}

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				LayoutAddGroupCommand command = new LayoutAddGroupCommand(this.mGroups, group);
				bool isAdded = tran.ExecuteCommand(command);
				if (isAdded)
				{
					this.mIsChanged = true;
				}

				List<ILayoutLocatedItem> selectedItems = new List<ILayoutLocatedItem>();
				selectedItems.Add(group);
				tran.SelectedLocatedItems = selectedItems;
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}
		}

		/// <summary>
		/// オブジェクトに重複しないデフォルト名を設定します。
		/// </summary>
		/// <param name="targetItem"></param>
		/// <param name="referenceSources">参照名を変更するオブジェクトです。</param>
		public void SetDefaultName(LayoutItem targetItem, IList<ILayoutLocatedItem> referenceSources)
		{
			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				// Numbering starts from the count of visible user objects of exactly the same
				// runtime type.
				int count = 0;
				foreach (LayoutItem item in this.UserItems)
				{
					if (item.GetType() == targetItem.GetType())
					{
						count++;
					}
				}

				// Only objects backed by a file item are renamed; the selection is recorded either
				// way.
				LayoutFileItem fileItem = targetItem.FileItem;
				if (fileItem != null)
				{
					PrinterInfo printerInfo = this.mSettings.PrinterInfo;
					// Name lengths are counted in bytes of the printer's encoding, falling back to
					// Encoding.Default.
					Encoding encoding = (printerInfo == null) ? null : printerInfo.Encoding;
					if (encoding == null)
					{
						encoding = Encoding.Default;
					}

					InputDeviceInfo inputDeviceInfo = this.mSettings.InputDeviceInfo;
					// Without input device info the name length is unlimited.
					int maxLength = (inputDeviceInfo == null) ? int.MaxValue : inputDeviceInfo.FormatInfo.FieldNameLengthMax;

					// The new name uses the next number; e.g. with two text objects present the
					// first candidate is the default name plus "3".
					count++;
					string defaultName = targetItem.DefaultName;
					int defaultNameLength = encoding.GetByteCount(defaultName);
					string number = count.ToString("D", CultureInfo.InvariantCulture);

					string name;
					// The first object of its type keeps the plain default name only when that
					// name already fills or exceeds the length limit.
					if (count == 1 && maxLength <= defaultNameLength)
					{
						name = defaultName;
					}
					else if (printerInfo == null)
					{
						name = defaultName + number;
					}
					else
					{
						// The default name is trimmed so that the name plus the number fits the
						// byte limit.
						name = printerInfo.TrimByte(defaultName, maxLength - encoding.GetByteCount(number), true) + number;
					}

					// GetItem also finds special fields and fixed special objects, so the number
					// increases until no object of any kind uses the name.
					while (this.GetItem(name) != null)
					{
						count++;
						number = count.ToString("D", CultureInfo.InvariantCulture);
						if (printerInfo == null)
						{
							name = defaultName + number;
						}
						else
						{
							name = printerInfo.TrimByte(defaultName, maxLength - encoding.GetByteCount(number), true) + number;
						}
					}

					Layout.ChangeItemNameFileDirect(targetItem, name, referenceSources);
				}

				List<ILayoutLocatedItem> selectedItems = new List<ILayoutLocatedItem>();
				selectedItems.Add(targetItem);
				tran.SelectedLocatedItems = selectedItems;
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}
		}

		/// <summary>
		/// グループに重複しないデフォルト名を設定します。
		/// </summary>
		/// <param name="targetGroup"></param>
		/// <param name="referenceSources"></param>
		public void SetDefaultName(LayoutGroup targetGroup, IList<ILayoutLocatedItem> referenceSources)
		{
			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				// Numbering starts after all existing groups and subgroups plus the target's own
				// subgroups.
				int count = this.AllGroupsCount;
				foreach (LayoutGroup subGroup in targetGroup.SubGroups)
				{
					count += subGroup.CountIncludingSubGroup;
				}

				LayoutFileGroup fileGroup = targetGroup.FileItem;
				if (fileGroup != null)
				{
					PrinterInfo printerInfo = this.mSettings.PrinterInfo;
					Encoding encoding = (printerInfo == null) ? null : printerInfo.Encoding;
					if (encoding == null)
					{
						encoding = Encoding.Default;
					}

					InputDeviceInfo inputDeviceInfo = this.mSettings.InputDeviceInfo;
					int maxLength = (inputDeviceInfo == null) ? int.MaxValue : inputDeviceInfo.FormatInfo.FieldNameLengthMax;

					count++;
					string defaultName = targetGroup.DefaultName;
					int defaultNameLength = encoding.GetByteCount(defaultName);
					string number = count.ToString("D", CultureInfo.InvariantCulture);

					string name;
					if (count == 1 && maxLength <= defaultNameLength)
					{
						name = defaultName;
					}
					else if (printerInfo == null)
					{
						name = defaultName + number;
					}
					else
					{
						name = printerInfo.TrimByte(defaultName, maxLength - encoding.GetByteCount(number), true) + number;
					}

					// Uniqueness is checked against groups at every nesting level.
					while (this.GetLayoutGroup(name) != null)
					{
						count++;
						number = count.ToString("D", CultureInfo.InvariantCulture);
						if (printerInfo == null)
						{
							name = defaultName + number;
						}
						else
						{
							name = printerInfo.TrimByte(defaultName, maxLength - encoding.GetByteCount(number), true) + number;
						}
					}

					// Groups are renamed directly; references to the old name are not updated.
					targetGroup.Name = name;
				}
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}
		}

		/// <summary>
		/// ファイルのアイテム名を直接変更し、参照元の参照名も変更します。
		/// </summary>
		/// <param name="targetItem"></param>
		/// <param name="newName"></param>
		/// <param name="referenceSources"></param>
		protected static void ChangeItemNameFileDirect(LayoutItem targetItem, string newName, IList<ILayoutLocatedItem> referenceSources)
		{
			// Renaming to the current name does nothing.
			string oldName = targetItem.Name;
			if (oldName == newName)
			{
				return;
			}

			// With reference sources, their references are updated along with the rename.
			if (referenceSources != null)
			{
				//同名のオブジェクトは一時的な名前に変更しておく
				foreach (ILayoutLocatedItem source in referenceSources)
				{
					LayoutItem sourceItem = source as LayoutItem;
					if (sourceItem != null && sourceItem != targetItem)
					{
						LayoutFileItem sourceFileItem = sourceItem.FileItem;
						if (sourceFileItem != null && sourceFileItem.Name == newName)
						{
							// Another source object already using the wanted name is renamed first
							// to its name plus the temporary suffix; the recursive call also
							// redirects references to it.
							string temporaryName = sourceFileItem.Name + TEMPORARY_ITEM_NAME_SUFFIX;
							Layout.ChangeItemNameFileDirect(sourceItem, temporaryName, referenceSources);
						}
					}
				}

				// References that still point to the wanted name are then cleared, so they cannot
				// attach to the renamed object by accident.
				foreach (ILayoutLocatedItem source in referenceSources)
				{
					source.ChangeReferenceFieldName(newName, string.Empty);
				}
			}

			// Non-field objects have no special fields, so an empty list is used.
			IList<LayoutItemSpecialField> specialFields;
			if (targetItem is LayoutItemField)
			{
				specialFields = ((LayoutItemField)targetItem).SpecialFields;
			}
			else
			{
				specialFields = new List<LayoutItemSpecialField>();
			}

			// Special names are captured before and after the rename; if a special name changes
			// with the object name, the pair redirects references, otherwise the call maps a name
			// to itself.
			string[] oldSpecialNames = new string[specialFields.Count];
			for (int i = 0; i < specialFields.Count; i++)
			{
				oldSpecialNames[i] = specialFields[i].SpecialName;
			}

			LayoutFileItem fileItem = targetItem.FileItem;
			if (fileItem != null)
			{
				// The file item holds the name, so setting it renames the object.
				fileItem.Name = newName;

				string[] newSpecialNames = new string[specialFields.Count];
				for (int i = 0; i < specialFields.Count; i++)
				{
					newSpecialNames[i] = specialFields[i].SpecialName;
				}

				if (referenceSources != null)
				{
					foreach (ILayoutLocatedItem source in referenceSources)
					{
						// Every source is redirected from the old name to the new one, then for
						// each special field.
						source.ChangeReferenceFieldName(oldName, newName);
						for (int i = 0; i < specialFields.Count; i++)
						{
							source.ChangeReferenceFieldName(oldSpecialNames[i], newSpecialNames[i]);
						}
					}
				}
			}
		}

		/// <summary>
		/// 指定されたオブジェクトからグループを作成します。
		/// </summary>
		/// <param name="items"></param>
		/// <returns></returns>
		public LayoutGroup CreateGroup(IList<ILayoutLocatedItem> items)
		{
			// Without a group list no group is created and null is returned.
			if (this.mGroups == null)
			{
				return null;
			}

			LayoutGroup group;

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				//グループ化されるグループは、トップレベルのグループから外す
				foreach (ILayoutLocatedItem locatedItem in items)
				{
					// Top-level groups being grouped become subgroups of the new group, so they
					// are removed from the top level.
					LayoutGroup subGroup = locatedItem as LayoutGroup;
					if (subGroup != null && this.mGroups.Contains(subGroup))
					{
						LayoutRemoveGroupCommand command = new LayoutRemoveGroupCommand(this.mGroups, subGroup);
						bool found = tran.ExecuteCommand(command);
						if (found)
						{
							this.mIsChanged = true;
						}
					}
				}

				//解除済みのグループから対象を外す
				List<LayoutGroup> emptyGroups = new List<LayoutGroup>();
				// Grouped objects are also removed from ungrouped groups; one left with one member
				// or fewer can no longer be restored and is dropped.
				foreach (LayoutGroup removedGroup in this.RemovedGroups)
				{
					foreach (ILayoutLocatedItem locatedItem in items)
					{
						if (locatedItem is LayoutItem)
						{
							removedGroup.RemoveLayoutItem((LayoutItem)locatedItem);
						}
						else if (locatedItem is LayoutGroup)
						{
							removedGroup.RemoveSubGroup((LayoutGroup)locatedItem);
						}
					}

					if (removedGroup.ItemNames.Count + removedGroup.SubGroups.Count <= 1)
					{
						emptyGroups.Add(removedGroup);
					}
				}

				// Removed only after the loop, since RemovedGroups reads the list being changed.
				foreach (LayoutGroup emptyGroup in emptyGroups)
				{
					LayoutRemoveGroupCommand command = new LayoutRemoveGroupCommand(this.mRemovedGroups, emptyGroup);
					tran.ExecuteCommand(command);
				}

				// The new group is named before being added, so it does not count itself.
				group = new LayoutGroup(items, this.mLayoutFinder);
				this.SetDefaultName(group, null);

				LayoutAddGroupCommand addCommand = new LayoutAddGroupCommand(this.mGroups, group);
				bool isAdded = tran.ExecuteCommand(addCommand);
				if (isAdded)
				{
					this.mIsChanged = true;
				}

				//グループのオブジェクトを連続した順序にする
				List<LayoutItem> groupItems = new List<LayoutItem>();
				// Members are collected in UserItems order and reversed, so the first entry is the
				// topmost member.
				IList<LayoutItem> userItems = this.UserItems;
				foreach (LayoutItem item in userItems)
				{
					bool contains = group.Contains(item);
					if (contains)
					{
						groupItems.Add(item);
					}
				}
				groupItems.Reverse();

				int count = groupItems.Count;
				int topIndex;
				if (count > 0)
				{
					topIndex = userItems.IndexOf(groupItems[0]);
				}
				else
				{
					topIndex = -1;
				}

				if (topIndex >= 0)
				{
					// The other members are moved directly under the topmost one, making the group
					// contiguous. Example: [A, X, B, Y, C] with group {A, B, C} gives [X, Y, A, B,
					// C].
					for (int i = 1; i < count; i++)
					{
						this.MoveItem(groupItems[i], topIndex - i);
					}
				}

				// The selection holds the new group followed by its members.
				List<ILayoutLocatedItem> selectedItems = new List<ILayoutLocatedItem>();
				selectedItems.Add(group);
				selectedItems.AddRange(items);
				tran.SelectedLocatedItems = selectedItems;
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return group;
		}

		/// <summary>
		/// 指定されたオブジェクトを含む解除済みのグループを再作成します。
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public LayoutGroup RecreateGroup(ILayoutLocatedItem item)
		{
			LayoutGroup group = null;

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				// Ungrouped groups are searched from newest to oldest, and the first containing
				// the object is used.
				IList<LayoutGroup> removedGroups = this.RemovedGroups;
				int n = removedGroups.Count;
				// The loop stops as soon as a group is found.
				for (int i = n - 1; i >= 0 && group == null; i--)
				{
					LayoutGroup removedGroup = removedGroups[i];
					bool contains = removedGroup.ContainsChild(item);
					if (contains)
					{
						group = removedGroup;
					}
				}

				if (group != null)
				{
					// The group leaves the ungrouped list before returning to the top level.
					LayoutRemoveGroupCommand command = new LayoutRemoveGroupCommand(this.mRemovedGroups, group);
					tran.ExecuteCommand(command);

					// Its subgroups that are top-level again are nested back inside it.
					foreach (LayoutGroup subGroup in group.SubGroups)
					{
						if (subGroup != null && this.mGroups.Contains(subGroup))
						{
							LayoutRemoveGroupCommand command2 = new LayoutRemoveGroupCommand(this.mGroups, subGroup);
							bool found = tran.ExecuteCommand(command2);
							if (found)
							{
								this.mIsChanged = true;
							}
						}
					}

					// The restored group is added back as a top-level group.
					LayoutAddGroupCommand addCommand = new LayoutAddGroupCommand(this.mGroups, group);
					bool isAdded = tran.ExecuteCommand(addCommand);
					if (isAdded)
					{
						this.mIsChanged = true;
					}

					List<ILayoutLocatedItem> selectedItems = new List<ILayoutLocatedItem>();
					selectedItems.Add(item);
					selectedItems.Add(group);
					foreach (LayoutItem layoutItem in group.LayoutItems)
					{
						selectedItems.Add(layoutItem);
					}
					foreach (LayoutGroup subGroup in group.SubGroups)
					{
						selectedItems.Add(subGroup);
					}
					tran.SelectedLocatedItems = selectedItems;
				}
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return group;
		}

		#endregion

		#region デリゲート メソッド

		/// <summary>
		/// オブジェクトの再描画デリゲートを設定します。
		/// </summary>
		/// <param name="item"></param>
		public void SetDelegate(LayoutItem item)
		{
			// Handlers are cleared first, so repeated calls do not attach this layout's handler
			// twice.
			this.ClearDelegate(item);
			// Object redraw requests are routed to DrawItem(object, EventArgs), which refreshes
			// the layout.
			item.ReDrawItem += new EventHandler(this.DrawItem);
		}

		/// <summary>
		/// 全オブジェクトの再描画デリゲートを設定します。
		/// </summary>
		public void SetDelegateAll()
		{
			// Wires visible user objects, the fixed special objects and the binary data objects;
			// null entries are skipped.
			List<LayoutItem> list = new List<LayoutItem>();
			list.AddRange(this.UserItems);
			list.Add(this.mItemLayoutNo);
			list.Add(this.mItemLayoutName);
			list.Add(this.mItemPresetNo);
			list.Add(this.mItemPresetName);
			list.Add(this.mItemPrinterNo);
			list.Add(this.mItemScanDataSetField);
			list.Add(this.mItemPrintQuantity);
			list.Add(this.mItemBaseDate);
			foreach (LayoutItemBinaryData itemBinaryData in this.ItemBinaryDatas)
			{
				list.Add(itemBinaryData);
			}

			foreach (LayoutItem item in list)
			{
				if (item != null)
				{
					this.SetDelegate(item);
				}
			}
		}

		/// <summary>
		/// オブジェクトのデリゲートをクリアします。
		/// </summary>
		/// <param name="item"></param>
		public void ClearDelegate(LayoutItem item)
		{
			item.ClearDelegate();
		}

		/// <summary>
		/// レイアウトと全オブジェクトのデリゲートをクリアします。
		/// </summary>
		public void ClearDelegateAll()
		{
			// Also removes every Refresh subscriber; Clone relies on this to drop the subscribers
			// copied from the original.
			this.Refresh = null;

			List<LayoutItem> list = new List<LayoutItem>();
			list.AddRange(this.UserItems);
			list.Add(this.mItemLayoutNo);
			list.Add(this.mItemLayoutName);
			list.Add(this.mItemPresetNo);
			list.Add(this.mItemPresetName);
			list.Add(this.mItemPrinterNo);
			list.Add(this.mItemScanDataSetField);
			list.Add(this.mItemPrintQuantity);
			list.Add(this.mItemBaseDate);
			foreach (LayoutItemBinaryData itemBinaryData in this.ItemBinaryDatas)
			{
				list.Add(itemBinaryData);
			}

			foreach (LayoutItem item in list)
			{
				if (item != null)
				{
					this.ClearDelegate(item);
				}
			}
		}

		#endregion

		#region レイアウトのアイテム取得 メソッド

		/// <summary>
		/// 指定されたポイントを含む最前位アイテムを取得します。
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public ILayoutLocatedItem HitTest(Point point, ILayoutLocatedItem selectedItem, bool plura, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			// With plura false the hit cycles through stacked objects: with no selection the
			// topmost hit wins; when the selected object is hit, the first hit beneath it is
			// returned, falling back to the topmost other hit and then to the selected object
			// itself.
			ILayoutLocatedItem item = null;

			if (plura == false)
			{
				ILayoutLocatedItem nonSelectedItem = null;
				ILayoutLocatedItem selectedItemSub = null;
				IList<ILayoutLocatedItem> itemsInGroup = this.LocatedItemsInGroup;
				// Scanning from the end visits topmost entries first; groups come before their
				// members in LocatedItemsInGroup.
				for (int i = itemsInGroup.Count - 1; i >= 0; i--)
				{
					ILayoutLocatedItem locatedItem = itemsInGroup[i];
					if (locatedItem.HitTest(point, setPrintCount, isHeadLabel, isTailLabel))
					{
						item = locatedItem;

						if (selectedItem != item)
						{
							//選択オブジェクト以外でヒットしたものを優先する
							if (nonSelectedItem == null)
							{
								nonSelectedItem = item;
							}
							//非選択オブジェクトが見つかっていて、選択オブジェクトも処理済みなら打ち切る
							if (nonSelectedItem != null && selectedItem == null)
							{
								break;
							}
						}
						else
						{
							// Passing the selected object clears selectedItem, which lets the next
							// non-selected hit end the scan.
							item = null;
							selectedItemSub = selectedItem;
							selectedItem = null;
						}
					}
				}
				// If nothing below the selection was hit, the remembered earlier hit or the
				// selection itself is used.
				if (item == null)
				{
					//ヒットしたオブジェクトのうち、最初に見つけたものを取得
					if (nonSelectedItem != null)
					{
						item = nonSelectedItem;
					}
					else
					{
						item = selectedItemSub;
					}
				}
			}
			else
			{
				// With plura true the topmost located object or group hit wins.
				IList<ILayoutLocatedItem> locatedItems = this.LocatedItems;
				for (int i = locatedItems.Count - 1; i >= 0 && item == null; i--)
				{
					ILayoutLocatedItem locatedItem = locatedItems[i];
					if (locatedItem.HitTest(point, setPrintCount, isHeadLabel, isTailLabel))
					{
						item = locatedItem;
					}
				}
			}

			IList<LayoutItem> userItems = this.UserItems;
			// Individual user objects are checked only when no located object matched.
			for (int i = userItems.Count - 1; i >= 0 && item == null; i--)
			{
				LayoutItem userItem = userItems[i];
				if (userItem.HitTest(point, setPrintCount, isHeadLabel, isTailLabel))
				{
					item = userItem;
				}
			}

			return item;
		}

		/// <summary>
		/// 指定されたポイントを含むアイテム数を取得します。
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public int HitTestCount(Point point, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			// Counts every located object or group at the point.
			int count = 0;

			IList<ILayoutLocatedItem> locatedItems = this.LocatedItems;
			for (int i = locatedItems.Count - 1; i >= 0; i--)
			{
				ILayoutLocatedItem locatedItem = locatedItems[i];
				if (locatedItem.HitTest(point, setPrintCount, isHeadLabel, isTailLabel))
				{
					count++;
				}
			}

			IList<LayoutItem> userItems = this.UserItems;
			// User objects add at most one, and only when no located object was hit.
			for (int i = userItems.Count - 1; i >= 0 && count < 1; i--)
			{
				LayoutItem userItem = userItems[i];
				if (userItem.HitTest(point, setPrintCount, isHeadLabel, isTailLabel))
				{
					count++;
				}
			}

			return count;

		}

		/// <summary>
		/// 指定された領域にすべてのヒットしているオブジェクトを取得します。
		/// </summary>
		/// <param name="rectangle"></param>
		/// <returns></returns>
		public IList<ILayoutLocatedItem> HitTest(Rectangle rectangle, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			// Returns located objects and groups that HitTest accepts for the rectangle, in
			// stacking order.
			List<ILayoutLocatedItem> items = new List<ILayoutLocatedItem>();

			IList<ILayoutLocatedItem> locatedItems = this.LocatedItems;
			foreach (ILayoutLocatedItem locatedItem in locatedItems)
			{
				if (locatedItem.HitTest(rectangle, setPrintCount, isHeadLabel, isTailLabel))
				{
					items.Add(locatedItem);
				}
			}
			return items.AsReadOnly();
		}

		/// <summary>
		/// 指定された名前のオブジェクトを取得します。
		/// </summary>
		/// <param name="itemName"></param>
		/// <returns></returns>
		public LayoutItem GetItem(string itemName)
		{
			LayoutItem found = null;

			// Visible user objects are searched first, then AllItems, so special fields and fixed
			// special objects are found when no user object has the name.
			foreach (LayoutItem item in this.UserItems)
			{
				if (item != null && item.Name == itemName)
				{
					found = item;
					break;
				}
			}

			if (found == null)
			{
				// AllItems repeats the user objects, so the second pass only adds the special
				// entries.
				foreach (LayoutItem item in this.AllItems)
				{
					if (item != null && item.Name == itemName)
					{
						found = item;
						break;
					}
				}
			}

			return found;
		}

		/// <summary>
		/// 指定された名前のユーザーオブジェクトを取得します。
		/// </summary>
		/// <param name="itemName"></param>
		/// <returns></returns>
		public LayoutItem GetUserItem(string itemName)
		{
			LayoutItem found = null;

			// Only visible user objects are searched.
			foreach (LayoutItem item in this.UserItems)
			{
				if (item != null && item.Name == itemName)
				{
					found = item;
					break;
				}
			}

			return found;
		}

		/// <summary>
		/// 指定された名前のグループを、サブグループを含めて取得します。
		/// </summary>
		/// <param name="itemName"></param>
		/// <returns></returns>
		public LayoutGroup GetLayoutGroup(string itemName)
		{
			LayoutGroup found = null;

			// Searched through the finder so groups at every nesting level are found; the first
			// match wins.
			foreach (LayoutGroup group in this.mLayoutFinder.GroupsIncludeSubGroup)
			{
				if (group.Name == itemName)
				{
					found = group;
					break;
				}
			}

			return found;
		}

		/// <summary>
		/// テキスト結合を取得します。
		/// </summary>
		/// <returns></returns>
		public LayoutTextMerge GetTextMerge()
		{
			// Created on first use from UserItems_Q; otherwise refreshed with it so new and
			// removed objects are reflected.
			if (this.mTextMerge == null)
			{
				this.mTextMerge = new LayoutTextMerge(this.UserItems_Q, this.mProjectFinder);
			}
			else
			{
				this.mTextMerge.Refresh(this.UserItems_Q);
			}

			// Two merge items with the same field name raise InvalidOperationException instead of
			// returning an ambiguous merge.
			IList<string> names = new List<string>();
			foreach (LayoutTextMergeItem item in this.mTextMerge.Items)
			{
				if (names.Contains(item.ItemFieldName))
				{
					string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.DuplicateError, item.ItemFieldName);
					throw new InvalidOperationException(message);
				}

				names.Add(item.ItemFieldName);
			}

			return this.mTextMerge;
		}

		/// <summary>
		/// 入力元を取得します。
		/// </summary>
		/// <returns></returns>
		public LayoutInput GetInput()
		{
			// Creating the missing input marks the layout changed so it is saved.
			if (this.mInput == null)
			{
				this.mInput = new LayoutInput(this.mLayoutFinder);
				this.mIsChanged = true;
			}

			return this.mInput;
		}

		/// <summary>
		/// 処理実績記録を取得します。
		/// </summary>
		/// <returns></returns>
		public LayoutPrintHistory GetPrintHistory()
		{
			// A history created here does not mark the layout changed.
			if (this.mPrintHistory == null)
			{
				this.mPrintHistory = new LayoutPrintHistory(this.mLayoutFinder);
			}

			return this.mPrintHistory;
		}

		/// <summary>
		/// 処理実績記録を設定します。
		/// </summary>
		/// <param name="printHistory"></param>
		public void SetPrintHistory(LayoutPrintHistory printHistory)
		{
			// Assigned directly, without an undo command, after attaching it to this layout's
			// finder.
			printHistory.LayoutFinder = this.mLayoutFinder;
			this.mPrintHistory = printHistory;
			this.mIsChanged = true;
		}

		/// <summary>
		/// レイアウト出力条件テーブルを取得します。
		/// </summary>
		/// <returns></returns>
		public LayoutConditionTable GetConditionTable()
		{
			// A condition table created here does not mark the layout changed.
			if (this.mConditionTable == null)
			{
				this.mConditionTable = new LayoutConditionTable(this.mLayoutFinder);
			}

			return this.mConditionTable;
		}

		/// <summary>
		/// レイアウト出力条件テーブルを設定します。
		/// </summary>
		/// <param name="conditionTable"></param>
		public void SetConditionTable(LayoutConditionTable conditionTable)
		{
			// Assigned directly, without an undo command, after attaching it to this layout's
			// finder.
			conditionTable.LayoutFinder = this.mLayoutFinder;
			this.mConditionTable = conditionTable;
			this.mIsChanged = true;
		}

		#endregion

		#region ファイルアクセス メソッド

		public int CompareFileVersion(bool reset)
		{
			// Delegates to the file object; reset is passed through.
			int flag = this.mLayoutFile.CompareVersion(reset);
			return flag;
		}

		public bool GetErrorCorrected(bool reset)
		{
			// Delegates to the file object; reset is passed through.
			bool flag = this.mLayoutFile.GetErrorCorrected(reset);
			return flag;
		}

		/// <summary>
		/// Layoutファイルを閉じます。
		/// </summary>
		public void Close()
		{
			// Also clears the undo history, since its commands refer to this session.
			this.mLayoutFile.Close();
			this.UndoManager.Clear();
		}

		/// <summary>
		/// Layoutファイルをプロジェクトから削除します。
		/// </summary>
		public void Remove()
		{
			// Unsaved layouts have no file in the archive, so nothing is removed.
			string relativePath = this.mLayoutFile.RelativePath;
			if (string.IsNullOrEmpty(relativePath) == false)
			{
				this.mLayoutFile.Close();
				this.mProjectFinder.ProjectArchive.RemoveFile(relativePath);
			}
		}

		/// <summary>
		/// Layoutファイルを保存します。
		/// </summary>
		public void Save()
		{
			// In-memory objects are copied into the file object before it is written.
			this.SetLayoutFile();
			this.mLayoutFile.Save();
			// Clears the dirty flags of the layout and every part after a successful write.
			this.IsChanged = false;
		}

		/// <summary>
		/// 異なるファイルとしてLayoutファイルを保存します。
		/// </summary>
		/// <param name="relativePath"></param>
		public void SaveAs(string relativePath)
		{
			// Same as Save, but writes under the new relative path, passing true to the file.
			this.SetLayoutFile();
			this.mLayoutFile.SaveAs(relativePath, true);
			this.IsChanged = false;
		}

		/// <summary>
		/// Layoutファイルのバックアップを保存します。
		/// </summary>
		public void SaveBackup(ProjectArchive projectArchive)
		{
			// Backups are written only when something changed, and do not clear the dirty flags.
			if (this.IsChanged)
			{
				this.SetLayoutFile();
				this.mLayoutFile.SaveBackup(projectArchive);
			}
		}

		/// <summary>
		/// 指定されたファイルにLayoutファイルのバックアップを保存します。
		/// </summary>
		public void SaveBackupAs(ProjectArchive projectArchive, string relativePath)
		{
			if (this.IsChanged)
			{
				this.SetLayoutFile();
				this.mLayoutFile.SaveBackupAs(projectArchive, relativePath);
			}
		}

		public Byte[] GetFileData()
		{
			// Data reflects the current in-memory state because SetLayoutFile runs first.
			this.SetLayoutFile();
			byte[] data = this.mLayoutFile.GetData();
			return data;
		}

		/// <summary>
		/// プロジェクトファイルからLayoutファイルを開きます。
		/// </summary>
		/// <param name="relativePath"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		public static Layout Open(string relativePath, ProjectLayout parent, ProjectItemFinder projectFinder, bool readOnly)
		{
			// A file is treated as belonging to another application unless its extension matches
			// either variant of the layout or template extension, compared ignoring case.
			string ext = System.IO.Path.GetExtension(relativePath);

			bool isBelongingToOtherApp = true;

			PathUtils pathUtils = PathUtils.Default;

			isBelongingToOtherApp = isBelongingToOtherApp && string.Compare(ext, pathUtils.LayoutExtension(false), StringComparison.OrdinalIgnoreCase) != 0;
			isBelongingToOtherApp = isBelongingToOtherApp && string.Compare(ext, pathUtils.LayoutExtension(true), StringComparison.OrdinalIgnoreCase) != 0;
			isBelongingToOtherApp = isBelongingToOtherApp && string.Compare(ext, pathUtils.TemplateExtension(false), StringComparison.OrdinalIgnoreCase) != 0;
			isBelongingToOtherApp = isBelongingToOtherApp && string.Compare(ext, pathUtils.TemplateExtension(true), StringComparison.OrdinalIgnoreCase) != 0;

			// Opened from the project archive.
			LayoutFile file = LayoutFile.Open(relativePath, projectFinder.ProjectArchive, readOnly);

			Layout layout = new Layout(file, parent, projectFinder, isBelongingToOtherApp);
			return layout;
		}

		/// <summary>
		/// プロジェクトファイル以外のファイルからLayoutファイルを開きます。
		/// </summary>
		/// <param name="path"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		public static Layout OpenFile(string path, ProjectLayout parent, ProjectItemFinder projectFinder, bool readOnly)
		{
			// Same extension test as Open, for a path outside the project.
			string ext = System.IO.Path.GetExtension(path);

			bool isBelongingToOtherApp = true;

			PathUtils pathUtils = PathUtils.Default;

			isBelongingToOtherApp = isBelongingToOtherApp && string.Compare(ext, pathUtils.LayoutExtension(true), StringComparison.OrdinalIgnoreCase) != 0;
			isBelongingToOtherApp = isBelongingToOtherApp && string.Compare(ext, pathUtils.LayoutExtension(false), StringComparison.OrdinalIgnoreCase) != 0;
			isBelongingToOtherApp = isBelongingToOtherApp && string.Compare(ext, pathUtils.TemplateExtension(true), StringComparison.OrdinalIgnoreCase) != 0;
			isBelongingToOtherApp = isBelongingToOtherApp && string.Compare(ext, pathUtils.TemplateExtension(false), StringComparison.OrdinalIgnoreCase) != 0;

			// Opened without an archive, then attached to the project archive for later saves.
			LayoutFile file = LayoutFile.Open(path, null, readOnly);

			file.ProjectArchive = projectFinder.ProjectArchive;

			Layout layout = new Layout(file, parent, projectFinder, isBelongingToOtherApp);
			return layout;
		}

		protected void SetLayoutFile()
		{
			// Settings are written first, then objects, print quantity, groups and optional parts.
			mSettings.SetLayoutFile(this.mLayoutFile);

			// The file's lists are cleared and rebuilt, so objects removed from the layout
			// disappear from the file.
			this.mLayoutFile.Items.Clear();
			this.mLayoutFile.AnotherItems.Clear();

			// Only UserItems are written, so objects hidden by the current set-print, head or tail
			// settings are not written back.
			foreach (LayoutItem item in this.UserItems)
			{
				if (item != null)
				{
					item.SetLayoutFile(this.mLayoutFile);
				}
			}

			// The print-quantity object lives outside mItems and is written separately.
			if (this.ItemPrintQuantity != null)
			{
				this.ItemPrintQuantity.SetLayoutFile(this.mLayoutFile);
			}

			this.mLayoutFile.Groups.Clear();
			this.mLayoutFile.AnotherGroups.Clear();

			// Top-level groups only; each group writes itself into the file.
			foreach (LayoutGroup itemArea in this.Groups)
			{
				if (itemArea != null)
				{
					itemArea.SetLayoutFile(this.mLayoutFile);
				}
			}

			// Missing optional parts are written as null.
			if (this.mTextMerge == null)
			{
				this.mLayoutFile.TextMerge = null;
			}
			else
			{
				this.mTextMerge.SetLayoutFile(this.mLayoutFile);
			}

			if (this.mInput == null)
			{
				this.mLayoutFile.Input = null;
			}
			else
			{
				this.mInput.SetLayoutFile(this.mLayoutFile);
			}

			if (this.mPrintHistory == null)
			{
				this.mLayoutFile.PrintHistory = null;
			}
			else
			{
				this.mPrintHistory.SetLayoutFile(this.mLayoutFile);
			}

			if (this.mConditionTable == null)
			{
				this.mLayoutFile.ConditionTable = null;
			}
			else
			{
				this.mConditionTable.SetLayoutFile(this.mLayoutFile);
			}
		}

		#endregion

		#region レイアウトサイズ操作 メソッド

		/// <summary>
		/// 指定されたポイントを実寸にします。
		/// </summary>
		/// <param name="displayLocation"></param>
		/// <returns></returns>
		public Point DisplayToPrinter(Point displayLocation)
		{
			// Screen point to printer dots: subtract Origin, then convert with the desktop DPI and
			// the zoom factor.
			PointF origin = this.Origin;
			PointF p2 = new PointF(displayLocation.X - origin.X, displayLocation.Y - origin.Y);
			PrinterBasicInfo pbi = this.mSettings.PrinterInfo.BasicInfo;

			Point location;
			using (Graphics desktopGraphics = GetDesktopGraphics())
			{
				// The desktop Graphics supplies the DPI and is disposed right after use.
				location = pbi.PixelToDot(p2, desktopGraphics, this.Zoom / 100.0f);
			}

			return location;
		}

		/// <summary>
		/// 指定されたサイズを実寸にします。
		/// </summary>
		/// <param name="displaySize"></param>
		/// <returns></returns>
		public Size DisplayToPrinter(Size displaySize)
		{
			// Sizes have no position, so Origin is not applied.
			SizeF s2 = new SizeF(displaySize.Width, displaySize.Height);

			PrinterBasicInfo pbi = this.mSettings.PrinterInfo.BasicInfo;

			Size size;
			using (Graphics desktopGraphics = GetDesktopGraphics())
			{
				size = pbi.PixelToDot(s2, desktopGraphics, this.Zoom / 100.0f);
			}

			return size;
		}

		/// <summary>
		/// 指定された矩形を実寸にします。
		/// </summary>
		/// <param name="displayRectangle"></param>
		/// <returns></returns>
		public Rectangle DisplayToPrinter(Rectangle displayRectangle)
		{
			// Origin shifts only the location; the size is converted as is.
			PointF origin = this.Origin;
			RectangleF r2 = new RectangleF(displayRectangle.X - origin.X, displayRectangle.Y - origin.Y, displayRectangle.Width, displayRectangle.Height);

			PrinterBasicInfo pbi = this.mSettings.PrinterInfo.BasicInfo;

			Rectangle rect;
			using (Graphics desktopGraphics = GetDesktopGraphics())
			{
				rect = pbi.PixelToDot(r2, desktopGraphics, this.Zoom / 100.0f);
			}

			return rect;
		}

		/// <summary>
		/// 指定した矩形を表示用にします。
		/// </summary>
		/// <param name="printerRectangle"></param>
		/// <returns></returns>
		public Rectangle PrinterToDisplay(Rectangle printerRectangle)
		{
			// Printer dots to screen pixels with the desktop DPI and zoom, then Origin added.
			PrinterBasicInfo pbi = this.mSettings.PrinterInfo.BasicInfo;

			RectangleF r1;
			using (Graphics desktopGraphics = GetDesktopGraphics())
			{
				r1 = pbi.DotToPixel(printerRectangle, desktopGraphics, this.Zoom / 100.0f);
			}

			PointF origin = this.Origin;
			r1.X += origin.X;
			r1.Y += origin.Y;

			Rectangle r2 = new Rectangle();

			// Position rounded half away from zero.
			r2.X = (int)Math.Round(r1.X, MidpointRounding.AwayFromZero);
			r2.Y = (int)Math.Round(r1.Y, MidpointRounding.AwayFromZero);

			// When rounding moves the position left, the width grows by the lost fraction so the
			// right edge stays covered. Example: X 10.3 and width 5.6 become X 10 and width 6.
			r1.Width += Math.Max(0, r1.X - r2.X);
			r1.Height += Math.Max(0, r1.Y - r2.Y);

			r2.Width = (int)Math.Round(r1.Width, MidpointRounding.AwayFromZero);
			r2.Height = (int)Math.Round(r1.Height, MidpointRounding.AwayFromZero);

			// A positive printer size never becomes zero pixels.
			if (printerRectangle.Width > 0)
			{
				r2.Width = Math.Max(r2.Width, 1);
			}

			if (printerRectangle.Height > 0)
			{
				r2.Height = Math.Max(r2.Height, 1);
			}

			return r2;
		}

		public void DrawGrid(float intervalX, float intervalY, Graphics g)
		{
			// Gridpoints are drawn where vertical and horizontal grid strips cross, in grey.
			PrinterBasicInfo pbi = this.mSettings.PrinterInfo.BasicInfo;

			//基本情報は保存されないので、きちんと保持しておく。
			this.Settings.ProjectItemFinder = this.ProjectFinder;

			// The sheet rectangle gives the limits of the grid.
			LayoutSheet sheet = new LayoutSheet(g, this.Settings, this.Origin, this.Zoom / 100.0f);

			RectangleF sheetRect = sheet.SheetRectangle;

			float zoom = this.Zoom / 100.0f;

			// The width of one printer dot in pixels shifts each grid line by one dot.
			float dotXWidth = pbi.DotToPixel(1, g.DpiX, zoom);
			float dotYWidth = pbi.DotToPixel(1, g.DpiY, zoom);

			GraphicsPath columnPath = new System.Drawing.Drawing2D.GraphicsPath();
			{
				//垂直なライン
				float x = 0;
				int j = 1;
				
				// Lines are placed every interval in millimetres from the sheet's left edge,
				// starting at one interval; the loop ends after the first position beyond the
				// right edge.
				while (x < sheetRect.Right)
				{
					// E.g. a 5 mm interval gives lines at 5, 10, 15 mm and so on, each converted
					// to pixels and shifted by one dot.
					x = sheetRect.X + pbi.MmToPixel(intervalX * j, g.DpiX, zoom) + dotXWidth;
					if (x < sheetRect.Right)
					{
						// Each line is a 2-pixel strip centred slightly left of the computed
						// position.
						RectangleF rect = new RectangleF(x - 1.5f, sheetRect.Y, 2f, sheetRect.Height);
						columnPath.AddRectangle(rect);
					}

					j++;
				}
			}

			GraphicsPath rowPath = new GraphicsPath();
			{
				//水平なライン
				float y = 0;
				int j = 1;

				while (y < sheetRect.Bottom)
				{
					y = sheetRect.Y + pbi.MmToPixel(intervalY * j, g.DpiY, zoom) + dotYWidth;
					if (y < sheetRect.Bottom)
					{
						RectangleF rect = new RectangleF(sheetRect.X, y - 1.5f, sheetRect.Width, 2f);
						rowPath.AddRectangle(rect);
					}

					j++;
				}
			}

			// Intersecting column and row strips leaves small squares at the crossings, not full
			// lines.
			Region region = new Region(columnPath);
			region.Intersect(rowPath);

			// Grey fills only the intersection squares.
			g.FillRegion(Brushes.Gray, region);
		}
		#endregion

		#region 操作 メソッド

		/// <summary>
		/// 指定されたオブジェクトを移動します。
		/// </summary>
		/// <param name="item"></param>
		/// <param name="index"></param>
		public void MoveItem(LayoutItem item, int index)
		{
			// Without an object list nothing is moved.
			if (this.mItems == null)
			{
				return;
			}

			// index is a position in mItems; the same position or one out of range does nothing.
			int oldIndex = this.mItems.IndexOf(item);
			if (oldIndex == index || index >= this.mItems.Count || index < 0)
			{
				return;
			}

			LayoutUndoManager undoManager = this.UndoManager;

			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				// Remove and reinsert in one transaction, so undo restores the old position in one
				// step.
				LayoutRemoveItemCommand command = new LayoutRemoveItemCommand(this.mItems, item);
				bool found = tran.ExecuteCommand(command);
				if (found)
				{
					this.mIsChanged = true;
				}

				// index is interpreted after removal, in the shortened list.
				LayoutInsertItemCommand command2 = new LayoutInsertItemCommand(this.mItems, index, item);
				bool isAdded = tran.ExecuteCommand(command2);
				if (isAdded)
				{
					this.mIsChanged = true;
				}

				List<ILayoutLocatedItem> selectedItems = new List<ILayoutLocatedItem>();
				selectedItems.Add(item);
				tran.SelectedLocatedItems = selectedItems;
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}
		}

		public static Graphics GetDesktopGraphics()
		{
			// The returned Graphics must be disposed by the caller; the conversion methods use it
			// in using blocks.
			int hwnd = Layout.GetDesktopWindow();
			IntPtr ptr = new IntPtr(hwnd);
			return Graphics.FromHwnd(ptr); ;
		}

		/// <summary>
		/// オブジェクトをクリップボードにコピーします。
		/// </summary>
		/// <param name="copyItems"></param>
		/// <returns></returns>
		public void CopyItems(ILayoutLocatedItem[] copyItems)
		{
			// The objects are packed with the current settings so a paste can detect a different
			// printer.
			LayoutLocatedItemData pasteData = new LayoutLocatedItemData();
			pasteData.SetItems(copyItems, this.Settings);

			System.Windows.Forms.DataObject dataObject = new System.Windows.Forms.DataObject();
			dataObject.SetData(typeof(LayoutLocatedItemData), pasteData);

			// Stored under the data class's type; setting the clipboard needs an STA thread.
			System.Windows.Forms.Clipboard.SetDataObject(dataObject);
		}

		/// <summary>
		/// オブジェクトを切り取ります。
		/// </summary>
		/// <param name="cutItems"></param>
		/// <returns></returns>
		public void CutItems(ILayoutLocatedItem[] cutItems)
		{
			// Copying happens before the layout is checked, so the clipboard is filled even when
			// there is no object list.
			this.CopyItems(cutItems);

			if (this.mItems == null)
			{
				return;
			}

			LayoutUndoManager undoManager = this.UndoManager;

			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{

				List<ILayoutLocatedItem> removedItems = new List<ILayoutLocatedItem>();

				// Groups are removed without keeping them as ungrouped, so cut groups cannot be
				// recreated.
				foreach (ILayoutLocatedItem i in cutItems)
				{
					if (i != null)
					{
						if (i is LayoutItem)
						{
							this.RemoveItem((LayoutItem)i);
							removedItems.Add(i);
						}
						else if (i is LayoutGroup)
						{
							this.RemoveGroup((LayoutGroup)i, false);
							removedItems.Add(i);
						}
					}
				}

				// After removal, objects connected to removed ones may change size. SetSize is
				// called once per object chain: each object not yet handled resizes itself and the
				// objects it returns, and all of them are recorded so the chain is not processed
				// again.
				IList<LayoutItem> items = this.AllItems;
				List<LayoutItem> tmpSetSizeDone = new List<LayoutItem>();
				foreach (LayoutItem item in this.UserItems)
				{
					bool existsConnected = tmpSetSizeDone.Contains(item);
					if (!existsConnected)
					{
						IList<LayoutItem> tempItems = item.SetSize(tmpSetSizeDone, items);
						tmpSetSizeDone.Add(item);
						tmpSetSizeDone.AddRange(tempItems);
					}
				}

				tran.SelectedLocatedItems = removedItems;
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}
		}

		/// <summary>
		/// クリップボードからオブジェクトを貼り付けます。
		/// </summary>
		/// <param name="pasteItems"></param>
		/// <returns></returns>
		public IList<ILayoutLocatedItem> PasteItems(ILayoutLocatedItem[] pasteItems, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			// Objects and groups are pasted into one transaction; objects take the target's set
			// number and label class.
			List<ILayoutLocatedItem> pastedItems = new List<ILayoutLocatedItem>();

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				List<LayoutItem> items = new List<LayoutItem>();
				List<LayoutGroup> groups = new List<LayoutGroup>();

				// Objects and groups are separated so groups can later drop members that failed.
				foreach (ILayoutLocatedItem pasteItem in pasteItems)
				{
					if (pasteItem is LayoutItem)
					{
						LayoutItem item = pasteItem as LayoutItem;
						item.SetPrintCount = setPrintCount;
						item.HeadLabelItem = isHeadLabel;
						item.TailLabelItem = isTailLabel;

						items.Add(item);
					}
					else if (pasteItem is LayoutGroup)
					{
						LayoutGroup group = pasteItem as LayoutGroup;
						group.SetPrintCount = setPrintCount;
						group.HeadLabelItem = isHeadLabel;
						group.TailLabelItem = isTailLabel;

						groups.Add(group);
					}
				}

				LayoutSettings settings = this.Settings;
				DeviceInfo deviceInfo = settings.DeviceInfo;

				// Destination printer and input device of this layout.
				int destPrinterNo = deviceInfo.PrinterInfo.No;
				string destInputDeviceType = deviceInfo.InputDeviceInfo.DeviceTypeString;

				int srcPrinterNo = 0;
				string srcInputDeviceType = string.Empty;

				List<string> errormessageList = new List<string>();

				foreach (LayoutItem i in items)
				{
					try
					{
						// The pasted object resolves names through this layout's finder from now
						// on.
						i.LayoutFinder = this.mLayoutFinder;

						srcPrinterNo = i.PrinterNo;
						srcInputDeviceType = i.InputDeviceType;

						// Objects from a different printer or input device are converted; a
						// failure leaves the object out.
						if (srcPrinterNo != destPrinterNo || srcInputDeviceType != destInputDeviceType)
						{
							i.ChangePrinter(deviceInfo);
						}

						pastedItems.Add(i);
					}
					catch (Exception ex)
					{
						// Each error message is kept once, to be shown after the paste.
						if (errormessageList.Contains(ex.Message) == false)
						{
							errormessageList.Add(ex.Message);
						}
					}
				}

				// Successfully converted objects by name, used to find which group members failed.
				Dictionary<string, LayoutItem> dic = new Dictionary<string, LayoutItem>();
				foreach (ILayoutLocatedItem locatedItem in pastedItems)
				{
					LayoutItem item = locatedItem as LayoutItem;
					if (item != null)
					{
						dic[item.Name] = item;
					}
				}

				// Members that failed to convert are removed from their group; a group is kept
				// only with two or more members left.
				foreach (LayoutGroup group in groups)
				{
					foreach (string itemName in group.AllItemNames)
					{
						if (!dic.ContainsKey(itemName))
						{
							foreach (LayoutItem failedItem in items)
							{
								if (failedItem.Name == itemName)
								{
									group.RemoveLayoutItem(failedItem);
								}
							}
						}
					}

					if (group.ItemNames.Count + group.SubGroups.Count > 1)
					{
						group.LayoutFinder = this.mLayoutFinder;
						pastedItems.Add(group);
					}
				}

				// srcPrinterNo is the printer of the last object processed; when it differs and
				// something remains to paste, the user can cancel the whole paste.
				if (pastedItems.Count > 0 && srcPrinterNo != destPrinterNo)
				{
					// The message names the source and destination printers.
					DeviceInfo srcDeviceInfo = DeviceInfo.GetDeviceInfo(srcPrinterNo, srcInputDeviceType);
					PrinterInfo destPrinterInfo = this.Settings.PrinterInfo;

					//保守的に思いとどまらせる。
					string message = string.Format(CultureInfo.InvariantCulture, MessageString.PasteObjectDifferentPrinter, 
						srcDeviceInfo.PrinterInfo.Name, destPrinterInfo.Name);
					System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle,
						System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);
					if (result != System.Windows.Forms.DialogResult.OK)
					{
						pastedItems.Clear();
					}
				}

				//重複名チェック
				List<ILayoutLocatedItem> dupItems = new List<ILayoutLocatedItem>();
				// Pasted names already in use in this layout are collected, for objects and for
				// groups at any nesting level.
				foreach (ILayoutLocatedItem pastedItem in pastedItems)
				{
					LayoutItem dupItem = pastedItem as LayoutItem;
					LayoutGroup dupGroup = pastedItem as LayoutGroup;

					if (dupItem != null)
					{
						LayoutItem tmpItem = this.mLayoutFinder.GetLayoutItem(dupItem.Name);

						if (tmpItem != null)
						{
							dupItems.Add(dupItem);
						}
					}
					else if (dupGroup != null)
					{
						LayoutGroup tmpGroup = this.mLayoutFinder.GetLayoutGroupIncludeSub(dupGroup.Name);

						if (tmpGroup != null)
						{
							dupItems.Add(dupGroup);
						}
					}
				}

				// The user may accept renaming or cancel; cancelling also discards the collected
				// errors.
				bool isDuplicated = (dupItems.Count > 0);
				if (isDuplicated)
				{
					//ダイアログ上に重複名を表示する。
					string invalidString = string.Empty;
					foreach (ILayoutLocatedItem dupItem in dupItems)
					{
						if (string.IsNullOrEmpty(invalidString) == false)
						{
							invalidString += ", ";
						}

						invalidString += "[" + dupItem.Name + "]";
					}

					string message = string.Format(CultureInfo.InvariantCulture, MessageString.PasteObjectDuplicateNameConfirmation, invalidString);
					System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle,
						System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);
					if (result != System.Windows.Forms.DialogResult.OK)
					{
						pastedItems.Clear();
						errormessageList.Clear();
					}
				}

				// Everything below runs only when something remains to paste.
				if (pastedItems.Count > 0)
				{
					// The target decides whether layout or preset number and name references are
					// used.
					bool isPresetLayout = this.mLayoutFinder.IsPresetLayout;

					//貼り付けるオブジェクト同士で参照している場合、相対値を保持しておく
					List<string> pastedNames = new List<string>();
					// Relative values of objects referring to other pasted objects are saved,
					// because renaming and moving below may recalculate them.
					List<LayoutItem> pastedLayoutItems = new List<LayoutItem>();
					Dictionary<LayoutItem, decimal> relativeValues = new Dictionary<LayoutItem, decimal>();
					foreach (ILayoutLocatedItem pastedItem in pastedItems)
					{
						LayoutItem layoutItem = pastedItem as LayoutItem;
						if (layoutItem != null)
						{
							pastedLayoutItems.Add(layoutItem);
							pastedNames.Add(layoutItem.Name);
						}
					}

					// Only references to other pasted objects are kept; references to existing
					// objects are left to recalculate.
					foreach (LayoutItem layoutItem in pastedLayoutItems)
					{
						if (pastedNames.Contains(layoutItem.UnderlyingObject))
						{
							relativeValues.Add(layoutItem, layoutItem.RelativeValue);
						}
					}

					//貼り付け位置をずらす
					int offset = 20;

					// Each pasted object is moved 20 dots so it does not cover its original; the
					// direction follows the sheet rotation, e.g. 90 degrees moves left and down.
					foreach (ILayoutLocatedItem pastedItem in pastedItems)
					{
						LayoutItem pastedLayoutItem = pastedItem as LayoutItem;
						LayoutGroup pastedLayoutGroup = pastedItem as LayoutGroup;

						if (pastedLayoutItem != null)
						{
							// References to layout number and name are switched to preset number
							// and name for preset layouts, and the other way round otherwise.
							if (isPresetLayout)
							{
								//貼り付けにより、印刷反映がON/OFFする可能性があるため, ここで印刷反映系の修正
								pastedLayoutItem.ChangeReferenceFieldName(this.mItemLayoutNo.SpecialName, this.mItemPresetNo.SpecialName);
								pastedLayoutItem.ChangeReferenceFieldName(this.mItemLayoutName.SpecialName, this.mItemPresetName.SpecialName);
							}
							else
							{
								//貼り付けにより、印刷反映がON/OFFする可能性があるため, ここで印刷反映系の修正
								pastedLayoutItem.ChangeReferenceFieldName(this.mItemPresetNo.SpecialName, this.mItemLayoutNo.SpecialName);
								pastedLayoutItem.ChangeReferenceFieldName(this.mItemPresetName.SpecialName, this.mItemLayoutName.SpecialName);
							}
							// Wires the pasted object's redraw handler to this layout.
							this.SetDelegate(pastedLayoutItem);

							if (isDuplicated)
							{
								//重複名の修正
								this.SetDefaultName(pastedLayoutItem, pastedItems);
							}

							// Renaming happens before the move, and the pasted set serves as
							// reference sources so references among pasted objects follow the new
							// names.
							Rectangle clientRect = pastedLayoutItem.ClientRectangle;
							LayoutSettings currentSettings = this.Settings;
							if (currentSettings != null)
							{
								// With no settings the object keeps its position.
								switch (currentSettings.SheetRotation)
								{
									case SheetRotationTypes.Rotation0:
										clientRect.X += offset;
										clientRect.Y += offset;
										break;
									case SheetRotationTypes.Rotation90:
										clientRect.X -= offset;
										clientRect.Y += offset;
										break;
									case SheetRotationTypes.Rotation180:
										clientRect.X -= offset;
										clientRect.Y -= offset;
										break;
									case SheetRotationTypes.Rotation270:
										clientRect.X += offset;
										clientRect.Y -= offset;
										break;
								}
							}
							pastedItem.ClientRectangle = clientRect;
						}
						else if (pastedLayoutGroup != null)
						{
							if (isDuplicated)
							{
								//重複名の修正
								this.SetDefaultName(pastedLayoutGroup, pastedItems);
							}
						}

						// Each object and group is added through its own undoable command.
						if (pastedItem is LayoutItem)
						{
							this.AddItem((LayoutItem)pastedItem);
						}
						else if (pastedItem is LayoutGroup)
						{
							this.AddGroup((LayoutGroup)pastedItem);
						}
					}

					// Restore the relative values saved before renaming and moving.
					foreach (LayoutItem layoutItem in this.UserItems)
					{
						if (relativeValues.ContainsKey(layoutItem))
						{
							layoutItem.RelativeValue = relativeValues[layoutItem];
						}
					}

					//高さが変わる可能性がある
					IList<LayoutItem> items2 = this.AllItems;
					// Pasted objects may change connected sizes, so the same SetSize pass as in
					// CutItems runs.
					List<LayoutItem> tmpSetSizeDone = new List<LayoutItem>();
					foreach (LayoutItem item in this.UserItems)
					{
						bool existsConnected = tmpSetSizeDone.Contains(item);
						if (!existsConnected)
						{
							IList<LayoutItem> tempItems = item.SetSize(tmpSetSizeDone, items2);
							tmpSetSizeDone.Add(item);
							tmpSetSizeDone.AddRange(tempItems);
						}
					}
				}

				// Conversion errors are shown after the paste, one dialog per distinct message.
				foreach (string s in errormessageList)
				{
					System.Windows.Forms.MessageBox.Show(s, LibraryConfiguration.Default.ApplicationTitle,
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				}

				List<ILayoutLocatedItem> selectedItems = new List<ILayoutLocatedItem>();
				// The selection records what was offered for pasting, including entries left out.
				selectedItems.AddRange(pasteItems);
				tran.SelectedLocatedItems = selectedItems;
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}

			return pastedItems;
		}

		/// <summary>
		/// 指定オブジェクトを削除します。
		/// </summary>
		/// <param name="item"></param>
		public void RemoveItem(LayoutItem item)
		{
			// Without an object list nothing is removed.
			if (this.mItems == null)
			{
				return;
			}

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				// found is false when the object was not in the list; the group cleanup below
				// still runs.
				LayoutRemoveItemCommand command = new LayoutRemoveItemCommand(this.mItems, item);
				bool found = tran.ExecuteCommand(command);
				if (found)
				{
					this.mIsChanged = true;
				}

				//QRスキャナーの設定を変更
				if (item is LayoutItemBarcode)
				{
					// A removed barcode is no longer a QR scanner search field; a WarningException
					// from the change is ignored.
					ProjectLayout projectLayout = (this.mLayoutFinder == null) ? null : this.mLayoutFinder.Parent;
					if (projectLayout != null)
					{
						try
						{
							projectLayout.ChangeSearchBarcodeFieldName(tran, item.Name, string.Empty);
						}
						catch (System.ComponentModel.WarningException)
						{
						}
					}
				}

				//グループから外し、1つ以下になったグループは削除する
				List<LayoutGroup> emptyGroups = new List<LayoutGroup>();
				// Every group loses the object; a group left with one member or fewer is removed,
				// since a group needs at least two.
				foreach (LayoutGroup group in this.Groups)
				{
					bool removed = group.RemoveLayoutItem(item);
					if (removed)
					{
						this.mIsChanged = true;
					}

					// The check also catches groups that were already down to one member.
					if (group.ItemNames.Count + group.SubGroups.Count <= 1)
					{
						emptyGroups.Add(group);
					}
				}

				foreach (LayoutGroup emptyGroup in emptyGroups)
				{
					LayoutRemoveGroupCommand groupCommand = new LayoutRemoveGroupCommand(this.mGroups, emptyGroup);
					bool groupRemoved = tran.ExecuteCommand(groupCommand);
					if (groupRemoved)
					{
						this.mIsChanged = true;
					}
				}

				List<LayoutGroup> emptyRemovedGroups = new List<LayoutGroup>();
				// Ungrouped groups lose the object as well; when too small they are dropped from
				// the ungrouped list.
				foreach (LayoutGroup removedGroup in this.RemovedGroups)
				{
					removedGroup.RemoveLayoutItem(item);
					if (removedGroup.ItemNames.Count + removedGroup.SubGroups.Count <= 1)
					{
						emptyRemovedGroups.Add(removedGroup);
					}
				}

				foreach (LayoutGroup emptyGroup in emptyRemovedGroups)
				{
					LayoutRemoveGroupCommand groupCommand = new LayoutRemoveGroupCommand(this.mRemovedGroups, emptyGroup);
					tran.ExecuteCommand(groupCommand);
				}

				List<ILayoutLocatedItem> selectedItems = new List<ILayoutLocatedItem>();
				selectedItems.Add(item);
				tran.SelectedLocatedItems = selectedItems;
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}
		}

		/// <summary>
		/// 指定グループを削除します。
		/// </summary>
		/// <param name="group"></param>
		/// <param name="ungroup">グループ解除の場合はtrueで、解除済みグループとして保持します。</param>
		public void RemoveGroup(LayoutGroup group, bool ungroup)
		{
			// Without a group list nothing is removed.
			if (this.mGroups == null)
			{
				return;
			}

			LayoutUndoManager undoManager = this.UndoManager;
			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				// Removes the group from the top level; its members stay in the layout.
				LayoutRemoveGroupCommand command = new LayoutRemoveGroupCommand(this.mGroups, group);
				bool found = tran.ExecuteCommand(command);
				if (found)
				{
					this.mIsChanged = true;
				}

				List<LayoutGroup> emptyGroups = new List<LayoutGroup>();
				// Ungrouped groups that contained this group lose it; too small ones are dropped.
				foreach (LayoutGroup removedGroup in this.RemovedGroups)
				{
					removedGroup.RemoveSubGroup(group);
					if (removedGroup.ItemNames.Count + removedGroup.SubGroups.Count <= 1)
					{
						emptyGroups.Add(removedGroup);
					}
				}

				foreach (LayoutGroup emptyGroup in emptyGroups)
				{
					LayoutRemoveGroupCommand groupCommand = new LayoutRemoveGroupCommand(this.mRemovedGroups, emptyGroup);
					tran.ExecuteCommand(groupCommand);
				}

				// Ungrouping keeps the group in the ungrouped list so RecreateGroup can restore
				// it.
				if (ungroup)
				{
					if (this.mRemovedGroups == null)
					{
						this.mRemovedGroups = new List<LayoutGroup>();
					}

					LayoutAddGroupCommand addCommand = new LayoutAddGroupCommand(this.mRemovedGroups, group);
					tran.ExecuteCommand(addCommand);
				}

				List<ILayoutLocatedItem> selectedItems = new List<ILayoutLocatedItem>();
				selectedItems.Add(group);
				tran.SelectedLocatedItems = selectedItems;
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}
		}

		/// <summary>
		/// 指定オブジェクトを削除します。
		/// </summary>
		/// <param name="removeItems"></param>
		public void RemoveItems(List<ILayoutLocatedItem> removeItems)
		{
			LayoutUndoManager undoManager = this.UndoManager;

			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				// Each removal is undoable; together they form one transaction.
				foreach (ILayoutLocatedItem i in removeItems)
				{
					if (i is LayoutItem)
					{
						this.RemoveItem((LayoutItem)i);
					}
					else if (i is LayoutGroup)
					{
						this.RemoveGroup((LayoutGroup)i, false);
					}
				}

				// The same SetSize pass as in CutItems, since removed objects may have fixed other
				// objects' sizes.
				IList<LayoutItem> items = this.AllItems;
				List<LayoutItem> tmpSetSizeDone = new List<LayoutItem>();
				foreach (LayoutItem item in this.UserItems)
				{
					bool existsConnected = tmpSetSizeDone.Contains(item);
					if (!existsConnected)
					{
						IList<LayoutItem> tempItems = item.SetSize(tmpSetSizeDone, items);
						tmpSetSizeDone.Add(item);
						tmpSetSizeDone.AddRange(tempItems);
					}
				}

				List<ILayoutLocatedItem> selectedItems = new List<ILayoutLocatedItem>();
				selectedItems.AddRange(removeItems);
				tran.SelectedLocatedItems = selectedItems;
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}
		}

		/// <summary>
		/// オブジェクトを入れ替えます。
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		public void SwapItem(LayoutItem from, LayoutItem to)
		{
			if (this.mItems == null)
			{
				return;
			}

			LayoutUndoManager undoManager = this.UndoManager;

			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				//旧アイテムを削除
				LayoutRemoveItemCommand command = new LayoutRemoveItemCommand(this.mItems, from);
				// The new object takes the old one's slot, so stacking order is kept.
				bool found = tran.ExecuteCommand(command);
				if (found)
				{
					this.mIsChanged = true;
				}

				// RemovedIndex is negative when the old object was not found; the new object is
				// then not inserted.
				int removedIndex = command.RemovedIndex;

				//新アイテムを挿入
				if (removedIndex >= 0)
				{
					// The redraw handler is attached before insertion.
					this.SetDelegate(to);
					LayoutInsertItemCommand command2 = new LayoutInsertItemCommand(this.mItems, removedIndex, to);
					bool isAdded = tran.ExecuteCommand(command2);
					if (isAdded)
					{
						this.mIsChanged = true;
					}
				}

				// The same SetSize pass as in CutItems.
				IList<LayoutItem> items = this.AllItems;
				List<LayoutItem> tmpSetSizeDone = new List<LayoutItem>();
				foreach (LayoutItem item in this.UserItems)
				{
					bool existsConnected = tmpSetSizeDone.Contains(item);
					if (!existsConnected)
					{
						IList<LayoutItem> tempItems = item.SetSize(tmpSetSizeDone, items);
						tmpSetSizeDone.Add(item);
						tmpSetSizeDone.AddRange(tempItems);
					}
				}

				List<ILayoutLocatedItem> selectedItems = new List<ILayoutLocatedItem>();
				selectedItems.Add(from);
				selectedItems.Add(to);
				tran.SelectedLocatedItems = selectedItems;
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}
		}

		public void SwapReferenceFieldDirectly(LayoutItemField from, LayoutItemField to)
		{
			// Special fields are addressed by their special name, other fields by their name.
			string srcItemName = string.Empty;
			if (from == null)
			{
				srcItemName = string.Empty;
			}
			else
			{
				LayoutItemSpecialField itemSpecialField = from as LayoutItemSpecialField;
				if (itemSpecialField == null)
				{
					srcItemName = from.Name;
				}
				else
				{
					srcItemName = itemSpecialField.SpecialName;
				}
			}

			// Nothing is done without a source name.
			if (string.IsNullOrEmpty(srcItemName))
			{
				return;
			}

			string destItemName = string.Empty;
			if (to == null)
			{
				destItemName = string.Empty;
			}
			else
			{
				LayoutItemSpecialField itemSpecialField = to as LayoutItemSpecialField;
				if (itemSpecialField == null)
				{
					destItemName = to.Name;
				}
				else
				{
					destItemName = itemSpecialField.SpecialName;
				}
			}

			// References are redirected in every object without an undo transaction; an empty
			// destination clears them.
			foreach (LayoutItem item in this.AllItems)
			{
				if (item != null)
				{
					item.ChangeReferenceFieldName(srcItemName, destItemName);
				}
			}

			{
				// Groups and ungrouped groups are updated alike.
				List<LayoutGroup> groups = new List<LayoutGroup>();
				groups.AddRange(this.Groups);
				groups.AddRange(this.RemovedGroups);
				foreach (LayoutGroup group in groups)
				{
					if (group != null)
					{
						group.ChangeReferenceFieldName(srcItemName, destItemName);
					}
				}

				if (this.mInput != null)
				{
					// Input items point at objects by reference, so they are swapped by identity;
					// the display inputs are redirected by name.
					foreach (object o in this.mInput.Items)
					{
						if (o is LayoutInputItem)
						{
							LayoutInputItem input = (LayoutInputItem)o;

							if (input.Item == from)
							{
								input.Item = to;
							}
						}
						else if (o is LayoutInputDisplay)
						{
							LayoutInputDisplay input = (LayoutInputDisplay)o;

							input.ChangeReferenceFieldName(null, srcItemName, destItemName);
						}
						else if (o is LayoutInputSmartDisplay)
						{
							LayoutInputSmartDisplay input = (LayoutInputSmartDisplay)o;

							input.ChangeReferenceFieldName(null, srcItemName, destItemName);
						}
					}
				}

				// Print history entries are redirected by name.
				if (this.mPrintHistory != null)
				{
					foreach (LayoutPrintHistoryItem historyItem in this.mPrintHistory.Items)
					{
						if (historyItem != null)
						{
							historyItem.ChangeReferenceFieldName(null, srcItemName, destItemName);
						}
					}
				}

				//QRスキャナーの設定を変更
				ProjectLayout projectLayout = (this.mLayoutFinder == null) ? null : this.mLayoutFinder.Parent;

				// The QR scanner search field follows the rename; per the Japanese comment, a
				// pending change whose target object was deleted is accepted as lost, and the
				// WarningException is ignored.
				if (projectLayout != null && !string.IsNullOrEmpty(srcItemName))
				{
					//レイアウト設定変更指示中にオブジェクトが削除され、読み取り対象オブジェクトが無くなった場合は変更指示の記録は失われると扱う。
					//それは仕様として容認する。
					try
					{
						projectLayout.ChangeSearchBarcodeFieldName(null, srcItemName, destItemName);
					}
					catch (System.ComponentModel.WarningException)
					{
					}
				}
			}
		}
		#endregion

		#region アンドゥ管理 メソッド

		/// <summary>
		/// 直前の操作を取り消します。
		/// </summary>
		public UndoTransaction Undo()
		{
			// Undoes the last transaction, then discards each barcode's cached QR bitmap through
			// DisposeQRBitmap before refreshing.
			UndoTransaction transaction = this.UndoManager.Undo();

			// AllItems is rebuilt on every access, so the list is recreated each iteration.
			for (int i = 0; i < this.AllItems.Count; i++)
			{
				LayoutItem ti = this.AllItems[i];
				if (ti is LayoutItemBarcode)
				{
					((LayoutItemBarcode)ti).DisposeQRBitmap();
				}
			}

			// Refresh subscribers redraw the restored state.
			this.RefreshLayout();
			return transaction;
		}

		/// <summary>
		/// 直前の取り消し操作をやり直します。
		/// </summary>
		public UndoTransaction Redo()
		{
			// Same as Undo, in the redo direction.
			UndoTransaction transaction = this.UndoManager.Redo();

			for (int i = 0; i < this.AllItems.Count; i++)
			{
				LayoutItem ti = this.AllItems[i];
				if (ti is LayoutItemBarcode)
				{
					((LayoutItemBarcode)ti).DisposeQRBitmap();
				}
			}

			this.RefreshLayout();
			return transaction;
		}

		#endregion

		#region その他メソッド

		#region 利用可能状況 更新メソッド

		/// <summary>
		/// プロジェクトのパスではなく、プロパティにアクセスするパスを作成します。
		/// </summary>
		/// <param name="parent"></param>
		public void ConstructLayoutFinder(ProjectLayout parent)
		{
			// Needed after the layout gets a new parent; every part holding the old finder is
			// given the new one.
			this.mLayoutFinder = new LayoutItemFinder(this, parent);

			{
				// Visible user objects, the fixed special objects and the binary data objects
				// receive the finder; null entries are skipped.
				List<LayoutItem> list = new List<LayoutItem>();

				list.AddRange(this.UserItems);
				list.Add(this.mItemLayoutNo);
				list.Add(this.mItemLayoutName);
				list.Add(this.mItemPresetNo);
				list.Add(this.mItemPresetName);
				list.Add(this.mItemPrinterNo);
				list.Add(this.mItemScanDataSetField);
				list.Add(this.mItemPrintQuantity);
				list.Add(this.mItemBaseDate);
				foreach (LayoutItemBinaryData itemBinaryData in this.ItemBinaryDatas)
				{
					list.Add(itemBinaryData);
				}

				foreach (LayoutItem item in list)
				{
					if (item != null)
					{
						item.LayoutFinder = this.mLayoutFinder;
					}
				}
			}

			{
				// Groups, ungrouped groups and the optional parts follow.
				List<LayoutGroup> groups = new List<LayoutGroup>();

				groups.AddRange(this.Groups);
				groups.AddRange(this.RemovedGroups);

				foreach (LayoutGroup group in groups)
				{
					group.LayoutFinder = this.mLayoutFinder;
				}

				if (this.mInput != null)
				{
					this.mInput.LayoutFinder = this.mLayoutFinder;
				}

				if (this.mPrintHistory != null)
				{
					this.mPrintHistory.LayoutFinder = this.mLayoutFinder;
				}

				if (this.mConditionTable != null)
				{
					this.mConditionTable.LayoutFinder = this.mLayoutFinder;
				}
			}
		}

		#endregion

		#region 利用可能状況 取得メソッド

		/// <summary>
		/// Layoutの描画の準備操作を実行します。
		/// </summary>
		public void PrepareToPreview()
		{
			// Each visible object prepares itself for preview.
			foreach (LayoutItem item in this.UserItems)
			{
				item.PrepareToPreview();
			}
		}

		/// <summary>
		/// プリンターを変更します。
		/// </summary>
		public OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
		{
			// Conversion problems are returned as messages instead of thrown.
			OperationMessageCollection messages = new OperationMessageCollection();

			LayoutUndoManager undoManager = this.UndoManager;

			LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
			try
			{
				//連結入力機能の属性プロパティ群の実装以前のAPLファイルはプリンターが変わると
				//引き渡しができない状態になる。
				//このルーチンで、連結入力機能の出力元が振り直されるので、
				//古いAPLファイルはここで空欄となる。
				List<LayoutItem> removedItem = new List<LayoutItem>();
				// Objects that throw during conversion are reported as errors and removed after
				// the loop; the Japanese comments note that older files lose their join outputs
				// here.
				foreach (LayoutItem item in this.UserItems)
				{
					if (item != null)
					{
						try
						{
							// Each object returns its own messages, or null when there are none.
							OperationMessageCollection itemMessages = item.ChangePrinter(newDeviceInfo);
							if (itemMessages != null)
							{
								messages.AddRange(itemMessages);
							}
						}
						catch (Exception ex)
						{
							// Leading spaces are trimmed from the name shown in the message.
							string name = item.Name.TrimStart(' ');
							//エラー通知するための処置
							OperationMessage operationMessage = new OperationMessage(MessageSeverity.Error, name, string.Empty, ex.Message);
							messages.Add(operationMessage);
							//あとで削除するための処置
							removedItem.Add(item);
						}
					}
				}

				// Compared before mSettings.ChangePrinter runs, so it sees the settings as they
				// were before this call.
				if (newDeviceInfo.PrinterInfo.No != this.Settings.PrinterNo
					|| newDeviceInfo.InputDeviceInfo.DeviceTypeString != this.Settings.InputDeviceType)
				{
					if (this.mInput != null)
					{
						this.mInput.ChangePrinter(newDeviceInfo);
					}


					//処理実績記録が使えない入力デバイスの場合はクリアする。
					if (this.mPrintHistory != null
						&& newDeviceInfo != null)
					{
						// Print history is kept only when the new input device supports it;
						// otherwise it is dropped.
						if (newDeviceInfo.InputDeviceInfo.FormatInfo.IsAvailablePrintHistory)
						{
							this.mPrintHistory.ChangePrinter(newDeviceInfo);
						}
						else
						{
							this.mPrintHistory = null;
						}

					}
				}

				// Settings change last, after objects and parts have been converted.
				OperationMessageCollection settingsMessages = this.mSettings.ChangePrinter(newDeviceInfo);
				if (settingsMessages != null)
				{
					messages.AddRange(settingsMessages);
				}

				#region あとで削除するための処置
				// Failed objects are removed with RemoveItems, which also runs the size pass.
				if (removedItem.Count > 0)
				{
					List<ILayoutLocatedItem> removedLocateItem = new List<ILayoutLocatedItem>();
					foreach (LayoutItem tmpRemovedItem in removedItem)
					{
						removedLocateItem.Add(tmpRemovedItem);
					}
					this.RemoveItems(removedLocateItem);
				}
				#endregion

				// The same SetSize pass as in CutItems.
				IList<LayoutItem> items = this.AllItems;
				List<LayoutItem> tmpSetSizeDone = new List<LayoutItem>();
				foreach (LayoutItem item in this.UserItems)
				{
					bool existsConnected = tmpSetSizeDone.Contains(item);
					if (!existsConnected)
					{
						IList<LayoutItem> tempItems = item.SetSize(tmpSetSizeDone, items);
						tmpSetSizeDone.Add(item);
						tmpSetSizeDone.AddRange(tempItems);
					}
				}
			}
			finally
			{
				// The undo history is cleared after committing, so a printer change cannot be
				// undone.
				undoManager.CommitTransaction(undoTransaction);
				undoManager.Clear();
			}

			return messages;
		}

		/// <summary>
		/// 取引先消費税率が変更されたときに呼び出します。
		/// </summary>
		/// <param name="newTaxRate"></param>
		/// <param name="newTaxRate2"></param>
		public void ChangeTaxRate(decimal newTaxRate, decimal newTaxRate2)
		{
			// Same rates do nothing.
			if (this.mSettings.TaxRate == newTaxRate && this.mSettings.TaxRate2 == newTaxRate2)
			{
				return;
			}

			// With the variable rate type the partner tax rate is not used, so nothing changes.
			if (this.mSettings.UsedRateType == UsedRateTypes.Variable)
			{	// 処理不要(取引先消費税率を使わないので)
				return;
			}

			LayoutUndoManager undoManager = this.UndoManager;

			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				// 強制的に設定する
				LayoutSettings settings = (LayoutSettings)this.mSettings.Clone();
				// A settings copy with the new rates replaces the current settings through an
				// undoable command.
				settings.TaxRate = newTaxRate;
				settings.TaxRate2 = newTaxRate2;

				LayoutChangeItemFieldCommand command = new LayoutChangeItemFieldCommand(this, "mSettings", settings);
				bool executed = tran.ExecuteCommand(command);
				if (executed)
				{
					this.mIsChanged = true;
				}

				// 高さが変わる可能性がある
				IList<LayoutItem> items = this.AllItems;
				// Price heights can change with the rates, so the same SetSize pass as in CutItems
				// runs.
				List<LayoutItem> tmpSetSizeDone = new List<LayoutItem>();
				foreach (LayoutItem item in this.UserItems)
				{
					bool existsConnected = tmpSetSizeDone.Contains(item);
					if (!existsConnected)
					{
						IList<LayoutItem> tempItems = item.SetSize(tmpSetSizeDone, items);
						tmpSetSizeDone.Add(item);
						tmpSetSizeDone.AddRange(tempItems);
					}
				}
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}
		}
		/// <summary>
		/// 日付時刻オブジェクトの更新タイミングを変更します。
		/// </summary>
		/// <param name="newValue"></param>
		public void ChangeRealTimePrinting(bool newValue)
		{
			LayoutUndoManager undoManager = this.UndoManager;

			LayoutUndoTransaction tran = undoManager.StartTransaction();
			try
			{
				// 日付時刻オブジェクトの更新タイミングを変更
				foreach (LayoutItem layoutItem in this.UserItems)
				{
					// Only visible date/time objects are updated.
					LayoutItemDateTime layoutDateTime = layoutItem as LayoutItemDateTime;
					if (layoutDateTime != null)
					{
						layoutDateTime.RealTimeData = newValue;
					}
				}
			}
			finally
			{
				undoManager.CommitTransaction(tran);
			}
		}
		#endregion

		#region ファイル名称 取得メソッド

		/// <summary>
		/// ファイル名を変更する操作を決められた形式で作成します。
		/// </summary>
		/// <param name="newRelativeDirectoryName"></param>
		/// <param name="newFileName"></param>
		/// <param name="newExtension"></param>
		/// <param name="delayed"></param>
		public void ChangeFileName(string newRelativeDirectoryName, string newFileName, string newExtension, bool delayed)
		{
			// Unsaved layouts have no file to rename.
			string relativePath = this.RelativePath;

			if (string.IsNullOrEmpty(relativePath))
			{
				return;
			}

			// Null parts keep the current directory, name or extension.
			string moveToRelativePath = MakeRelativePath(relativePath, newRelativeDirectoryName, newFileName, newExtension);

			// delayed is passed to the file object unchanged.
			this.mLayoutFile.ChangeFileName(moveToRelativePath, delayed);
		}

		/// <summary>
		/// 指定された値から新しい相対パスを作成します。
		/// </summary>
		/// <param name="oldRelativePath"></param>
		/// <param name="newRelativeDirectoryPath"></param>
		/// <param name="newFileName"></param>
		/// <param name="newExtension"></param>
		/// <returns></returns>
		public static string MakeRelativePath(string oldRelativePath, string newRelativeDirectoryPath, string newFileName, string newExtension)
		{
			// Only null keeps the old part; an empty string is used as given.
			string directory;
			if (newRelativeDirectoryPath == null)
			{
				directory = Path.GetDirectoryName(oldRelativePath);
			}
			else
			{
				directory = newRelativeDirectoryPath;
			}

			string filename;
			if (newFileName == null)
			{
				filename = Path.GetFileNameWithoutExtension(oldRelativePath);
			}
			else
			{
				filename = newFileName;
			}

			string extension;
			if (newExtension == null)
			{
				extension = Path.GetExtension(oldRelativePath);
			}
			else
			{
				extension = newExtension;
			}

			// Example: old path dir\old.ext with only the name "new" gives dir\new.ext, joined
			// with the platform separator.
			string relativePath = Path.Combine(directory, filename + extension);

			return relativePath;
		}
		#endregion

		#region 連番オブジェクト関連 取得メソッド
		/// <summary>
		/// 連番オブジェクトの入力値に01などのゼロパディングされた数値が指定されているかを取得します。
		/// 文字削除により完成時、処理中に文字削除かつ左をゼロ埋めする設定の場合は除く。
		/// </summary>
		/// <returns></returns>
		public bool CheckLeadingZeros()
		{
			// Returns true at the first value with leading zeros; only sequences using the
			// additional sequence number function are checked.
			foreach (LayoutItemSequence item in this.SequenceItems)
			{
				// Input sequences with completion length checking are skipped, as are empty
				// values.
				if (item.IsAditionalFunctionSequenceNumber)
				{
					SequenceInputLengthCheckTypes sequenceInputLengthCheck = item.SequenceInputLengthCheck;
					DataTypes dataType = item.DataType;

					if (dataType == DataTypes.Input && sequenceInputLengthCheck == SequenceInputLengthCheckTypes.Completion)
					{
						continue;
					}

					string num = item.InputValue;

					if (string.IsNullOrEmpty(num))
					{
						continue;
					}

					// A non-numeric value makes int.Parse throw FormatException.
					int i = int.Parse(num);

					// "01" parses to 1 and prints as "1", so the strings differ and the value has
					// leading zeros.
					if (num != i.ToString())
					{
						return true;
					}
				}
				else
				{
					continue;
				}
			}
			return false;
		}
		#endregion

		#region 急所 メソッド
		/// <summary>
		/// 連番オブジェクトの入力値からゼロパディングを削除します。
		/// </summary>
		public void DeleteLeadingZeros()
		{
			// Unlike CheckLeadingZeros, every sequence is processed, whether or not it uses the
			// additional function.
			bool isSave = false;
			foreach (LayoutItemSequence item in this.SequenceItems)
			{
				SequenceInputLengthCheckTypes sequenceInputLengthCheck = item.SequenceInputLengthCheck;
				DataTypes dataType = item.DataType;

				// Input sequences with completion length checking keep their value.
				if (dataType == DataTypes.Input && sequenceInputLengthCheck == SequenceInputLengthCheckTypes.Completion)
				{
					continue;
				}

				string num = item.InputValue;

				if (string.IsNullOrEmpty(num))
				{
					continue;
				}

				int i = int.Parse(num);

				if (num != i.ToString())
				{
					// "007" becomes "7"; values without leading zeros are left alone.
					item.InputValue = i.ToString();
					isSave = true;
				}
			}
			// A layout with a file is saved right away; an unsaved one is only modified.
			if (isSave && this.IsSaved)
			{
				//保存する
				this.Save();
			}

		}

		/// <summary>
		/// セット印字、ヘッドラベル、テールラベルの設定に合わせて、対象オブジェクトを削除する。
		/// </summary>
		/// <param name="deleteSetPrintCount"></param>
		/// <returns></returns>
		public bool DeleteSetPrintItems(int deleteSetPrintCount, bool isDeleteHeadLabel, bool isDeleteTailLabel)
		{
			// Returns true when at least one object was removed.
			bool isChanged = false;

			List<LayoutItem> itemList = new List<LayoutItem>();
			// Hidden set-print, head and tail objects are included so they can be deleted.
			foreach (LayoutItem item in this.UserItemsContainSetPrintAndHeadAndTail)
			{
				// Head and tail objects go when their flag is set; other objects go when their set
				// number is above deleteSetPrintCount, e.g. 2 removes sets 3 and 4.
				if (isDeleteHeadLabel && item.HeadLabelItem)
				{
					itemList.Add(item);
				}
				else if (isDeleteTailLabel && item.TailLabelItem)
				{
					itemList.Add(item);
				}
				else if (item.SetPrintCount > deleteSetPrintCount)
				{
					itemList.Add(item);
				}
			}

			isChanged = itemList.Count > 0;

			foreach (LayoutItem item in itemList)
			{
				this.RemoveItem(item);
			}

			// Saved immediately when the layout has a file.
			if (isChanged && this.IsSaved)
			{
				//保存する
				this.Save();
			}

			return isChanged;
		}

		/// <summary>
		/// レイアウト出力条件テーブルによる印刷対象の制御を行う
		/// layoutCloneは判定時の元値との比較用の複製レイアウト
		/// </summary>
		public void JudgmentPrintable(Layout layoutClone, LayoutItem.EditMode editMode)
		{
			// Each condition row is evaluated in order, so a later matching row can override
			// printability set by an earlier one.
			LayoutConditionTable conditionTable = this.GetConditionTable();
			foreach (LayoutConditionTableItem item in conditionTable.Items)
			{
				bool isJudged = false;
				string fieldValue;
				// Looks up the judged field by name; a missing object raises
				// InvalidOperationException.
				LayoutItem layoutItem = this.GetItem(item.FieldName);
				if (layoutItem == null)
				{
					string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.ConditionTableJudgmenObjectDeleted);
					throw new InvalidOperationException(message);
				}

				// The judged object must be a field; other types raise InvalidCastException.
				LayoutItemField layoutItemField = (LayoutItemField)layoutItem;
				string inputValue;
				// Date/time objects are judged on their formatted preview text; other objects on
				// their raw input value.
				if (layoutItemField is LayoutItemDateTime)
				{
					inputValue = ((LayoutItemDateTime)layoutItem).GetEditField(LayoutItem.EditMode.Preview).Text;
				}
				else if (layoutItemField is LayoutItemDateTimePart)
				{
					inputValue = ((LayoutItemDateTimePart)layoutItem).GetEditField(LayoutItem.EditMode.Preview).Text;
				}
				else
				{
					inputValue = layoutItem.InputValue;
				}

				// Joined fields are judged on their edited text in the requested mode; others go
				// through GetFieldValue for table conversion and barcode editing.
				DataTypes dataType = ((LayoutItemField)layoutItem).DataType;
				if (dataType == DataTypes.Joined)
				{
					layoutItem = this.GetItem(item.FieldName);
					fieldValue = layoutItemField.GetEditField(editMode).Text;
				}
				else
				{
					fieldValue = this.GetFieldValue(layoutItem, layoutItemField, inputValue);
				}

				// A null field value means the table conversion failed and raises
				// InvalidOperationException.
				if (fieldValue == null)
				{
					string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.ConditionTableTableConversionError, item.FieldName);
					throw new InvalidOperationException(message);
				}

				isJudged = this.JudgmentCondition(item, fieldValue);

				if (isJudged)
				{
					// Actions run only when the condition matches.
					foreach (LayoutFileConditionTableItemAction itemAction in item.Actions)
					{
						// A target name is first resolved as an object, then as a group; a name
						// used by both goes to the object.
						LayoutItem layoutTarget = this.GetItem(itemAction.TargetObjectFieldName);
						LayoutGroup layoutTargetGroup = this.GetLayoutGroup(itemAction.TargetObjectFieldName);
						LayoutItem layoutTargetClone = layoutClone.GetItem(itemAction.TargetObjectFieldName);

						if (layoutTarget != null)
						{
							switch (itemAction.ConditionTableActionValue)
							{
								case ConditionTableActionValueTypes.Print:
									layoutTarget.Printable = true;
									break;
								case ConditionTableActionValueTypes.DoNotPrint:
									layoutTarget.Printable = false;
									break;
								// Restores printability from the clone, which holds the values
								// from before any condition was applied.
								case ConditionTableActionValueTypes.UsePropertyIsPrint:
									layoutTarget.Printable = layoutTargetClone.Printable;
									break;
								default:
									break;
							}
						}
						else if (layoutTargetGroup != null)
						{
							// A group target applies to its own objects and those of all its
							// subgroups, each subgroup counted once.
							List<LayoutGroup> checkGroupList = new List<LayoutGroup>();
							checkGroupList.Add(layoutTargetGroup);
							foreach (LayoutGroup childGroup in layoutTargetGroup.AllSubGroup)
							{
								if (!checkGroupList.Contains(childGroup))
								{
									checkGroupList.Add(childGroup);
								}
							}

							foreach (LayoutGroup groupTargetGroup in checkGroupList)
							{
								foreach (LayoutItem groupTragetItem in groupTargetGroup.LayoutItems)
								{
									switch (itemAction.ConditionTableActionValue)
									{
										case ConditionTableActionValueTypes.Print:
											groupTragetItem.Printable = true;
											break;
										case ConditionTableActionValueTypes.DoNotPrint:
											groupTragetItem.Printable = false;
											break;
										case ConditionTableActionValueTypes.UsePropertyIsPrint:
											// A group member missing from the clone raises
											// InvalidOperationException.
											LayoutItem groupTragetItemClone = layoutClone.GetItem(groupTragetItem.Name);
											if (groupTragetItemClone != null)
											{
												groupTragetItem.Printable = groupTragetItemClone.Printable;
											}
											else
											{
												string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.ConditionTableActionDeleted);
												throw new InvalidOperationException(message);
											}
											break;
										default:
											break;
									}
								}
							}
						}
						else
						{
							// A target that is neither object nor group raises
							// InvalidOperationException.
							string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.ConditionTableActionDeleted);
							throw new InvalidOperationException(message);
						}
					}
				}
			}
		}

		public string GetFieldValue(LayoutItem layoutItem, LayoutItemField layoutItemField, string inputValue)
		{
			// Starts empty, so a failed table lookup yields an empty string rather than null.
			string fieldValue = "";
			// With table conversion the value is looked up from the project table using the input
			// as a row number.
			if (layoutItemField.TableConversion)
			{
				int no = layoutItemField.TableNo;
				ProjectTable projectTable = mProjectFinder.GetProjectTable(no);
				// Needs a table that exists and a number above 0; otherwise the reference field's
				// data set text or the raw input is used.
				if (projectTable != null && no > 0)
				{
					if (projectTable != null)
					{
						// String and graphic tables are supported; an empty input skips the
						// lookup.
						if (projectTable.GetTable() is StringTable)
						{
							StringTable table = (StringTable)projectTable.GetTable();
							if (!inputValue.Equals(""))
							{
								fieldValue = table.GetRegistrationData(no, int.Parse(inputValue));
							}
						}
						else if (projectTable.GetTable() is GraphicTable)
						{
							GraphicTable table = (GraphicTable)projectTable.GetTable();
							if (!inputValue.Equals(""))
							{
								fieldValue = table.GetRegistrationData(no, int.Parse(inputValue));
							}
						}
						// A found table value is returned directly, without the barcode editing
						// below.
						if (!string.IsNullOrEmpty(fieldValue))
						{
							return fieldValue;
						}
					}
				}
				else if (layoutItemField != null && layoutItemField.ReferenceField != null)
				{
					// A field referring to another field uses that field's data set text.
					fieldValue = layoutItemField.ReferenceField.DataSetText;
				}
				else
				{
					fieldValue = inputValue;
				}
			}
			else
			{
				fieldValue = inputValue;
			}

			// Non-empty barcode values are converted with the barcode's encoding and edited as
			// field data, giving the text the barcode would encode.
			if (!string.IsNullOrEmpty(fieldValue) && layoutItem.FieldType == FieldTypes.Barcode)
			{
				EncodedString encodedString = new EncodedString(((LayoutItemBarcode)layoutItem).Encoding);
				encodedString.SetValue(fieldValue);

				fieldValue = EditBarcode.PostEditBarcodeField(encodedString, (LayoutItemBarcode)layoutItem, EditBarcode.BarcodeEditMode.Field, false).ToString();
			}

			return fieldValue;
		}

		private bool JudgmentCondition(LayoutConditionTableItem layoutConditionTableItem, string fieldValue)
		{
			// Value-type rows compare as doubles; text-type rows compare strings.
			bool isJudged = false;

			double judgmentValue1Double = 0;
			double judgmentValue2Double = 0;
			double fieldValueDouble = 0;
			LayoutItem layoutField = GetItem(layoutConditionTableItem.FieldName);
			if (layoutConditionTableItem.JudgmentFormatType == ConditionTableJudgmentFormatTypes.Value)
			{
				bool isSucceeded = true;

				// Parsing uses the current culture; the second value is needed only for the range
				// conditions.
				isSucceeded = isSucceeded && double.TryParse(fieldValue, out fieldValueDouble);
				isSucceeded = isSucceeded && double.TryParse(layoutConditionTableItem.JudgmentValue1, out judgmentValue1Double);
				if (layoutConditionTableItem.JudgmentCondition == ConditionTableJudgmentConditionTypes.BetweenFollowingValues
					|| layoutConditionTableItem.JudgmentCondition == ConditionTableJudgmentConditionTypes.ExceptForFollowingValues)
				{
					isSucceeded = isSucceeded && double.TryParse(layoutConditionTableItem.JudgmentValue2, out judgmentValue2Double);
				}

				// Any value that fails to parse makes the row not match, whatever the condition.
				if (!isSucceeded)
				{
					//数値変換を伴う判定でデータが数値ではない場合，条件一致判定時にすべてfalseを返す
					return false;
				}
			}

			switch (layoutConditionTableItem.JudgmentCondition)
			{
				//以上～以下の値
				case ConditionTableJudgmentConditionTypes.BetweenFollowingValues:
					// Inclusive range: with 10 and 20, the value 20 matches.
					isJudged = judgmentValue1Double <= fieldValueDouble && fieldValueDouble <= judgmentValue2Double;
					break;
				//以上～以下の値以外
				case ConditionTableJudgmentConditionTypes.ExceptForFollowingValues:
					// Outside the range only; the bounds 10 and 20 themselves do not match.
					isJudged = fieldValueDouble < judgmentValue1Double || judgmentValue2Double < fieldValueDouble;
					break;
				//値と等しい
				case ConditionTableJudgmentConditionTypes.Equals:
					if (layoutConditionTableItem.JudgmentFormatType == ConditionTableJudgmentFormatTypes.Value)
					{
						// Value type compares the parsed numbers, so "10" equals "10.0".
						isJudged = fieldValueDouble.Equals(judgmentValue1Double);
					}
					else
					{
						// Text type compares the strings exactly.
						isJudged = fieldValue.Equals(layoutConditionTableItem.JudgmentValue1);
					}
					break;
				//値と等しくない
				case ConditionTableJudgmentConditionTypes.NotEqual:
					if (layoutConditionTableItem.JudgmentFormatType == ConditionTableJudgmentFormatTypes.Value)
					{
						isJudged = !fieldValueDouble.Equals(judgmentValue1Double);
					}
					else
					{
						isJudged = !fieldValue.Equals(layoutConditionTableItem.JudgmentValue1);
					}
					break;
				//値より大きい
				case ConditionTableJudgmentConditionTypes.GreaterThan:
					isJudged = judgmentValue1Double < fieldValueDouble;
					break;
				//値より小さい
				case ConditionTableJudgmentConditionTypes.LessThan:
					isJudged = fieldValueDouble < judgmentValue1Double;
					break;
				//値以上
				case ConditionTableJudgmentConditionTypes.GreaterThanOrEqualTo:
					isJudged = judgmentValue1Double <= fieldValueDouble;
					break;
				//値以下
				case ConditionTableJudgmentConditionTypes.LessThanOrEqualTo:
					isJudged = fieldValueDouble <= judgmentValue1Double;
					break;
				//値を含む
				case ConditionTableJudgmentConditionTypes.ContainsValue:
					// Contains is an ordinal substring test.
					isJudged = fieldValue.Contains(layoutConditionTableItem.JudgmentValue1);
					break;
				//値を含まない
				case ConditionTableJudgmentConditionTypes.NotContainsValue:
					isJudged = !fieldValue.Contains(layoutConditionTableItem.JudgmentValue1);
					break;
				//値で始まる
				case ConditionTableJudgmentConditionTypes.StartWithAValue:
					// StartsWith and EndsWith with one string argument compare using the current
					// culture.
					isJudged = fieldValue.StartsWith(layoutConditionTableItem.JudgmentValue1);
					break;
				//値で終わる
				case ConditionTableJudgmentConditionTypes.EndWithAValue:
					isJudged = fieldValue.EndsWith(layoutConditionTableItem.JudgmentValue1);
					break;
				default:
					break;
			}

			return isJudged;
		}
		/// <summary>
		/// 可変ラベル発行設定時の設定項目名の値変更時にシートの高さの値を変更する。
		/// </summary>
		public void VarilableSheetHeightChange(LayoutItem.EditMode mode)
		{
			// Each active sheet variant is recalculated: head, tail, the first set and sets 2 to
			// SetPrintCount.
			LayoutSettings settings = (LayoutSettings)this.Settings.Clone();

			if (settings.IsHeadLabel)
			{
				VarilableSheetHeightChange(mode, true, false, 1);
			}

			if (settings.IsTailLabel)
			{
				VarilableSheetHeightChange(mode, false, true, 1);
			}

			// The first set's height is always recalculated.
			VarilableSheetHeightChange(mode, false, false, 1);

			if (settings.IsSetPrint)
			{
				// Only sets 2 to 4 are stored by the overload below; higher numbers are calculated
				// but not written.
				for (int i = 2; i <= settings.SetPrintCount; i++)
				{
					VarilableSheetHeightChange(mode, false, false, i);
				}
			}
		}

		public void VarilableSheetHeightChange(LayoutItem.EditMode mode, bool isHeadLabel, bool isTailLabel, int setPrintCount)
		{
			// Nothing happens unless variable labels are enabled.
			LayoutSettings settings = (LayoutSettings)this.Settings.Clone();
			if (settings != null && settings.IsEnabledVariableLabel)
			{
				// Starts from the minimum variable height, converted to dots.
				decimal tmpSheetHeightValue = settings.GetSheetVariableHeightMin(settings.PrinterInfo);
				int tmpSheetHeightValueDot = settings.ConvertMeasureTypeToDot(tmpSheetHeightValue, MeasureTypes.Mm);
				// Objects are filtered by label class and set number the same way as in
				// GetMaxRectangle.
				foreach (LayoutItem item in this.UserItems)
				{
					if (isHeadLabel)
					{
						if (item.HeadLabelItem == false)
						{
							continue;
						}
					}
					else if (isTailLabel)
					{
						if (item.TailLabelItem == false)
						{
							continue;
						}
					}
					else
					{
						if (item.SetPrintCount != setPrintCount
							|| item.HeadLabelItem
							|| item.TailLabelItem)
						{
							continue;
						}
					}

					// The rotated bottom edge of an object is the height it needs.
					Rectangle clientRectDot = item.GetRotatedRectangle(item.Rectangle);

					// An object extends the height only when its bottom lies below the current
					// height; e.g. a minimum of 160 dots and bottoms at 150 and 240 give 240.
					if (tmpSheetHeightValueDot < clientRectDot.Y + clientRectDot.Height)
					{
						// In DumpPreview every printable object counts.
						if (mode == LayoutItem.EditMode.DumpPreview)
						{
							if (item.Printable)
							{
								tmpSheetHeightValueDot = clientRectDot.Y + clientRectDot.Height;
							}
						}
						else
						{
							LayoutItemField field = item as LayoutItemField;
							LayoutItemText text = item as LayoutItemText;
							// Otherwise a field counts when IsPrintableItem accepts it for the
							// mode.
							if (field != null && field.IsPrintableItem(mode))
							{
								tmpSheetHeightValueDot = clientRectDot.Y + clientRectDot.Height;
							}
							else if (text != null && text.Printable)
							{
								//テキスト行数ゼロ行の場合は、ヘッドラベル等の可変高に影響を与えないようにする。

								if (text.MinimumNumberOfLines > 0)
								{
									// A printable text counts only when it has at least one line,
									// so texts with zero lines do not affect variable heights, as
									// the Japanese comment notes.
									tmpSheetHeightValueDot = clientRectDot.Y + clientRectDot.Height;
								}
							}
							else if (field == null && item.Printable)
							{
								// Other printable objects that are not fields count too.
								tmpSheetHeightValueDot = clientRectDot.Y + clientRectDot.Height;
							}
						}
					}
				}

				// The result in dots is converted back to millimetres and clamped between the
				// printer's maximum height and the minimum variable height.
				tmpSheetHeightValue = settings.ConvertMeasureTypeFromDot(tmpSheetHeightValueDot, MeasureTypes.Mm);
				tmpSheetHeightValue = Math.Min(tmpSheetHeightValue, settings.GetSheetHeightMax(settings.PrinterInfo));
				tmpSheetHeightValue = Math.Max(tmpSheetHeightValue, settings.GetSheetVariableHeightMin(settings.PrinterInfo));
				// Written directly into the live settings, without an undo command.
				if (isHeadLabel)
				{
					this.Settings.HeadLabelHeight = tmpSheetHeightValue;
				}
				else if (isTailLabel)
				{
					this.Settings.TailLabelHeight = tmpSheetHeightValue;
				}
				else
				{
					// Set numbers outside 1 to 4 are not stored.
					switch (setPrintCount)
					{
						case 1:
							this.Settings.SheetHeight = tmpSheetHeightValue;
							break;
						case 2:
							this.Settings.SetPrint2Height = tmpSheetHeightValue;
							break;
						case 3:
							this.Settings.SetPrint3Height = tmpSheetHeightValue;
							break;
						case 4:
							this.Settings.SetPrint4Height = tmpSheetHeightValue;
							break;
					}
				}
			}
		}
		private static int Compare(LayoutItem x, LayoutItem y)
		{
			// Culture-sensitive comparison of display names, used by AllItemsForUserItemsSort.
			return string.Compare(x.DisplayName, y.DisplayName);
		}
		#endregion
		#endregion
		#endregion
		#endregion
	}

}
