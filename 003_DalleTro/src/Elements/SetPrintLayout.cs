using System;
using System.Drawing;
using System.Collections.Generic;

namespace DalleTro.Elements
{
	/// <summary>
	/// Shows one layout with set printing and head or tail labels. In the preview a page is the
	/// head label alone, the tail label alone, or the set print sheets 1 to SetPrintCount stacked
	/// top to bottom; the dump preview stacks the head label, the set print sheets and the tail
	/// label on one page. Each sheet lies as far down as Layout.DrawItem moves its items.
	/// </summary>
	public class SetPrintLayout : ILayoutPreview
	{
		/// <summary>
		/// One sheet of the stack: which items it holds and how far down (in dots) it lies.
		/// </summary>
		private struct Sheet
		{
			public bool IsHeadLabel;
			public bool IsTailLabel;
			public int SetPrintCount;
			public int OffsetDot;
		}

		private Layout mLayout;
		private LayoutItem.EditMode mEditMode;

		public SetPrintLayout(Layout layout, LayoutItem.EditMode editMode)
		{
			mLayout = layout;
			mEditMode = editMode;
		}

		public Color SheetColor
		{
			get
			{
				return mLayout.SheetColor;
			}
		}

		/// <summary>
		/// The layout's own settings; the stack height is only in the sizes and rectangles below.
		/// </summary>
		public LayoutSettings Settings
		{
			get
			{
				return mLayout.Settings;
			}
		}

		public LayoutItemPrintQuantity ItemPrintQuantity
		{
			get
			{
				return mLayout.ItemPrintQuantity;
			}
		}

		public float Zoom
		{
			get
			{
				return mLayout.Zoom;
			}
			set
			{
				mLayout.Zoom = value;
			}
		}

		public PointF Origin
		{
			get
			{
				return mLayout.Origin;
			}
			set
			{
				mLayout.Origin = value;
			}
		}

		public IList<LayoutItem> UserItems
		{
			get
			{
				return mLayout.UserItems;
			}
		}

		public IList<LayoutItem> UserRelativeItems
		{
			get
			{
				return mLayout.UserRelativeItems;
			}
		}

		public Color BaseColor
		{
			get
			{
				return mLayout.BaseColor;
			}
		}

		/// <summary>
		/// The sheets shown for the head or tail label page or a normal page, top to bottom. The
		/// set print count that the preview passes is not used: a normal page holds the whole set.
		/// </summary>
		private List<Sheet> GetSheets(bool isHeadLabel, bool isTailLabel)
		{
			var settings = mLayout.Settings;
			var sheets = new List<Sheet>();
			var dump = mEditMode == LayoutItem.EditMode.DumpPreview;
			if(dump ? settings.IsHeadLabel : isHeadLabel)
			{
				sheets.Add(new Sheet { IsHeadLabel = true, SetPrintCount = 1, OffsetDot = 0 });
			}
			if(dump || (!isHeadLabel && !isTailLabel))
			{
				var count = settings.IsSetPrint ? Math.Max(settings.SetPrintCount, 1) : 1;
				for(int setPrintCount = 1; setPrintCount <= count; setPrintCount++)
				{
					sheets.Add(new Sheet
					{
						SetPrintCount = setPrintCount,
						OffsetDot = settings.TotalHeightDotForSelectSheet(false, false, setPrintCount, mEditMode)
					});
				}
			}
			if(dump ? settings.IsTailLabel : (isTailLabel && !isHeadLabel))
			{
				sheets.Add(new Sheet
				{
					IsTailLabel = true,
					SetPrintCount = 1,
					OffsetDot = settings.TotalHeightDotForSelectSheet(false, true, 1, mEditMode)
				});
			}
			return sheets;
		}

		public SizeF GetSheetSizePixel(Graphics g, float zoom, bool isHeadLabel, bool isTailLabel, int setPrintCount)
		{
			// The last sheet of the stack, moved down by its offset, gives the height.
			var sheets = GetSheets(isHeadLabel, isTailLabel);
			var last = sheets[sheets.Count - 1];
			var size = mLayout.GetSheetSizePixel(g, zoom, last.IsHeadLabel, last.IsTailLabel, last.SetPrintCount);
			if(!size.IsEmpty)
			{
				size.Height += Settings.PrinterInfo.BasicInfo.DotToPixel(last.OffsetDot, g.DpiY, zoom / 100.0f);
			}
			return size;
		}

		public SizeF GetSheetAndMountSizePixel(Graphics g, float zoom, bool isHeadLabel, bool isTailLabel, int setPrintCount)
		{
			var sheets = GetSheets(isHeadLabel, isTailLabel);
			var last = sheets[sheets.Count - 1];
			var size = mLayout.GetSheetAndMountSizePixel(g, zoom, last.IsHeadLabel, last.IsTailLabel, last.SetPrintCount);
			if(!size.IsEmpty)
			{
				size.Height += Settings.PrinterInfo.BasicInfo.DotToPixel(last.OffsetDot, g.DpiY, zoom / 100.0f);
			}
			return size;
		}

		public Rectangle GetMaxRectangle(bool headLabel, bool tailLabel, int setPrintCount, LayoutItem.EditMode editMode)
		{
			var rect = Rectangle.Empty;
			foreach(var sheet in GetSheets(headLabel, tailLabel))
			{
				var sheetRect = mLayout.GetMaxRectangle(sheet.IsHeadLabel, sheet.IsTailLabel, sheet.SetPrintCount, editMode);
				sheetRect.Offset(0, sheet.OffsetDot);
				rect = rect.IsEmpty ? sheetRect : Rectangle.Union(rect, sheetRect);
			}
			return rect;
		}

		public void DrawMount(Graphics g, bool preview, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			DrawMount(g, BaseColor, preview, setPrintCount, isHeadLabel, isTailLabel);
		}

		public void DrawMount(Graphics g, Color baseColor, bool preview, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			g.Clear(baseColor);

			// The finder is not serialized, so it is attached again before the settings are used.
			mLayout.Settings.ProjectItemFinder = mLayout.ProjectFinder;
			var printer = mLayout.Settings.PrinterInfo;
			mLayout.ItemPrintQuantity.DrawError(preview ? LayoutItem.EditMode.Preview : LayoutItem.EditMode.Design, 1);
			var quantityError = mLayout.ItemPrintQuantity.LastDrawingMessage != null;

			// Each sheet draws its mount and then itself; a mount starts below the sheet above it.
			foreach(var sheet in GetSheets(isHeadLabel, isTailLabel))
			{
				var settings = (LayoutSettings)mLayout.Settings.Clone();
				if(settings.IsEnabledVariableLabel)
				{
					settings.SheetHeight = settings.SelectSheetHeight(sheet.IsHeadLabel, sheet.IsTailLabel, sheet.SetPrintCount);
				}
				var origin = Origin;
				origin.Y += printer.BasicInfo.DotToPixel(sheet.OffsetDot, g.DpiY, Zoom / 100.0f);

				if(settings.IsLabel)
				{
					var mount = new LayoutMount();
					mount.SetRectangle(origin, settings, Zoom, g);
					mount.DrawMount(g);
				}

				var layoutSheet = new LayoutSheet(g, settings, origin, Zoom / 100.0f);
				// A print quantity error draws the sheet border red and 5 pixels wide, as a single
				// layout does.
				layoutSheet.LineColor = quantityError ? Color.Red : Color.Black;
				layoutSheet.LineWidth = quantityError ? 5.0f : 1.0f;
				layoutSheet.BackColor = SheetColor;
				layoutSheet.DrawSheet(baseColor);
				layoutSheet.DrawSectionBorder();
				if(!preview)
				{
					layoutSheet.DrawInvalidAreaForNonSeparaterLabel();
					layoutSheet.DrawInvalidLine();
				}
			}
		}

		public void DrawItem(Bitmap bitmap, LayoutItem.EditMode mode, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			DrawItem(bitmap, mode, 1, setPrintCount, isHeadLabel, isTailLabel);
		}

		public void DrawItem(Bitmap bitmap, LayoutItem.EditMode mode, int page, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			// The layout moves the items of each sheet down by that sheet's offset itself; only the
			// first sheet fills the background.
			var first = true;
			foreach(var sheet in GetSheets(isHeadLabel, isTailLabel))
			{
				mLayout.DrawItem(bitmap, mode, page, first, sheet.SetPrintCount, sheet.IsHeadLabel, sheet.IsTailLabel);
				first = false;
			}
		}

		public void VarilableSheetHeightChange(LayoutItem.EditMode mode)
		{
			// The layout recomputes the heights of the head and tail labels and of every set
			// print sheet.
			mLayout.VarilableSheetHeightChange(mode);
		}
	}
}
