/*
 * Presents several Layout objects as one sheet stacked from top to bottom, through the
 * ILayoutPreview surface. The constructor merges their settings into one LayoutSettings: the
 * heights are summed and the width is the widest. Most read-only properties read from the first
 * layout, while ItemPrintQuantity reads from the last. Setting Zoom or Origin goes through
 * SetZoomAndOrigin, which gives every layout the same zoom and pushes each one down by the dot
 * heights of the layouts above it. GetMaxRectangle and DrawItem rely on that same stacking. An
 * empty list leaves Settings null.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Design;

namespace DalleTro.Elements
{
	public class CombinedLayout : ILayoutPreview
	{
		/// <summary>
		/// Own copy of the list passed in, so later changes to the caller's list don't change the
		/// stack order.
		/// </summary>
		private List<Layout> mLayouts;
		/// <summary>
		/// Merged settings for the whole stack; null when constructed with no layouts.
		/// </summary>
		private LayoutSettings mSettings;

		public CombinedLayout(IList<Layout> layouts)
		{
			mLayouts = new List<Layout>(layouts);
			foreach(var layout in mLayouts)
			{
				var settings = layout.Settings;
				if(mSettings == null)
				{
					// The first layout's settings, taken through Clone, seed the merged height,
					// the width and every other field.
					mSettings = (LayoutSettings)settings.Clone();
				}
				else
				{
					// Each later sheet adds its own height plus its own LabelMarginV. For example,
					// heights 100 and 50 with a second margin of 5 give 155. The first layout's
					// margin is not added here.
					mSettings.SheetHeight += settings.SheetHeight + settings.LabelMarginV;
					// Width is the widest sheet, e.g. 80 and 90 give 90.
					mSettings.SheetWidth = Math.Max(mSettings.SheetWidth, settings.SheetWidth);
				}
			}
		}

		public Color SheetColor
		{
			get
			{
				var first = mLayouts.Count > 0 ? mLayouts[0] : null;
				return first == null ? Color.White : first.SheetColor;
			}
		}

		public LayoutSettings Settings
		{
			get
			{
				return mSettings;
			}
		}

		public LayoutItemPrintQuantity ItemPrintQuantity
		{
			get
			{
				// Unlike the other pass-through properties, this one reads the last layout.
				var last = mLayouts.Count > 0 ? mLayouts[mLayouts.Count - 1] : null;
				return last == null ? null : last.ItemPrintQuantity;
			}
		}

		public float Zoom
		{
			get
			{
				var first = mLayouts.Count > 0 ? mLayouts[0] : null;
				return first == null ? 100.0f : first.Zoom;
			}
			set
			{
				// Keeps the first layout's current origin while restacking with the new zoom.
				SetZoomAndOrigin(value, Origin);
			}
		}

		public PointF Origin
		{
			get
			{
				var first = mLayouts.Count > 0 ? mLayouts[0] : null;
				return first == null ? new Point() : first.Origin;
			}
			set
			{
				SetZoomAndOrigin(Zoom, value);
			}
		}

		public IList<LayoutItem> UserItems
		{
			get
			{
				var first = mLayouts.Count > 0 ? mLayouts[0] : null;
				if(first == null)
				{
					return new List<LayoutItem>();
				}
				return first.UserItems;
			}
		}

		public IList<LayoutItem> UserRelativeItems
		{
			get
			{
				var first = mLayouts.Count > 0 ? mLayouts[0] : null;
				if(first == null)
				{
					return new List<LayoutItem>();
				}
				return first.UserRelativeItems;
			}
		}

		public SizeF GetSheetSizePixel(Graphics g, float zoom, bool isHeadLabel, bool isTailLabel, int setPrintCount)
		{
			var settings = Settings;
			if(settings == null)
			{
				return new Size();
			}

			// The height adds LabelMarginV once more on top of the merged height, and the
			// millimetres are scaled to pixels with zoom/100.
			var sizeMM = new SizeF((float)settings.SheetWidth, (float)settings.SheetHeight + (float)settings.LabelMarginV);
			var printer = settings.PrinterInfo;
			if(printer == null)
			{
				return new SizeF();
			}
			return printer.BasicInfo.MmToPixel(sizeMM, g, zoom / 100.0f);
		}

		public SizeF GetSheetAndMountSizePixel(Graphics g, float zoom, bool isHeadLabel, bool isTailLabel, int setPrintCount)
		{
			var settings = Settings;
			if(settings == null)
			{
				return new SizeF();
			}

			var sizeMM = new SizeF((float)settings.SheetWidth, (float)settings.SheetHeight);
			// The mount size grows by the left and right gaps in width, and by the vertical gap
			// and the margin in height.
			sizeMM.Width += (float)(settings.LabelGapL + settings.LabelGapR);
			sizeMM.Height += (float)(settings.LabelGapV);
			sizeMM.Height += (float)(settings.LabelMarginV);

			var printer = settings.PrinterInfo;
			if(printer == null)
			{
				return new SizeF();
			}
			return printer.BasicInfo.MmToPixel(sizeMM, g , zoom / 100.0f);
		}

		public Rectangle GetMaxRectangle(bool headLabel, bool tailLabel, int setPrintCount, LayoutItem.EditMode editMode)
		{
			// Because the union starts from an empty rectangle at (0,0), the result always reaches
			// back to the origin.
			var rect = new Rectangle();
			var offset = 0;
			foreach(var layout in mLayouts)
			{
				// Each layout is measured as if alone, with no head or tail label and one set. It
				// is then shifted down, in dots, by the summed SheetHeightDot of the layouts above
				// it.
				var layoutRect =layout.GetMaxRectangle(false, false, 1, editMode);
				layoutRect.Offset(0, offset);
				rect = Rectangle.Union(rect, layoutRect);
				var settings = layout.Settings;
				offset += settings.SheetHeightDot;
			}
			return rect;
		}

		public void DrawMount(Graphics g, bool preview, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			DrawMount(g, this.BaseColor, preview);
		}
		public void DrawMount(Graphics g, Color baseColor, bool preview, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			DrawMount(g, baseColor, preview);
		}
		public void DrawMount(Graphics g, Color baseColor, bool preview)
		{
			g.Clear(baseColor);

			// Needs at least one layout, since mSettings is read directly. The mount is drawn only
			// for label sheets.
			if(mSettings.IsLabel)
			{
				var mount = new LayoutMount();
				mount.SetRectangle(Origin, Settings, Zoom, g);
				mount.DrawMount(g);
			}

			var sheet = new LayoutSheet(g, Settings, Origin, Zoom / 100.0f);
			sheet.BackColor = SheetColor;
			sheet.DrawSheet(baseColor);
			sheet.DrawSectionBorder();
			if(!preview)
			{
				// DrawInvalidLine runs only when not previewing.
				sheet.DrawInvalidLine();
			}
		}
		public void DrawItem(Bitmap bitmap, LayoutItem.EditMode mode, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			DrawItem(bitmap, mode, 1, setPrintCount, isHeadLabel, isTailLabel);
		}
		public void DrawItem(Bitmap bitmap, LayoutItem.EditMode mode, int page, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			using(Graphics g = Graphics.FromImage(bitmap))
			{
				using(Brush br = new SolidBrush(SheetColor))
				{
					// The whole bitmap is first filled with the first layout's sheet colour, so
					// any area that no layout draws keeps that colour.
					g.FillRectangle(br, 0, 0, bitmap.Width, bitmap.Height);
				}
			}

			var settings = Settings;
			// The merged settings' printer converts the extents of every layout.
			var printer = settings.PrinterInfo;
			var basicInfo = printer.BasicInfo;
			foreach(var layout in mLayouts)
			{
				using(Graphics g = Graphics.FromImage(bitmap))
				{
					var rect = layout.GetMaxRectangle(false, false, 1, mode);
					// Each layout's extent is converted with that layout's own zoom and offset by
					// its own origin, as set by SetZoomAndOrigin. Layouts that fall wholly outside
					// the bitmap are then skipped.
					RectangleF destRect = basicInfo.DotToPixel(rect, g, layout.Zoom / 100.0f);
					destRect.Offset(layout.Origin);

					var bitmapRect = new RectangleF(0, 0, bitmap.Width, bitmap.Height);
					if(bitmapRect.IntersectsWith(destRect))
					{
						layout.DrawItem(bitmap, mode, page, false, setPrintCount, isHeadLabel, isTailLabel);
					}
				}
			}
		}
		public void VarilableSheetHeightChange(LayoutItem.EditMode mode)
		{ }
		public Color BaseColor
		{
			get
			{
				return SystemColors.AppWorkspace;
			}
		}

		protected void SetZoomAndOrigin(float zoom, PointF origin)
		{
			// Running total, in printer dots, of the sheets already placed above the current
			// layout.
			var sheetHeight = 0;
			foreach(var layout in mLayouts)
			{
				var settings = layout.Settings;
				var printer = settings.PrinterInfo;

				layout.Zoom = zoom;

				float y = 0.0f;
				using(var image = new Bitmap(1, 1))
				using(var g = Graphics.FromImage(image))
				{
					// The dot total is converted to pixels with the vertical DPI of a temporary
					// 1x1 bitmap's Graphics and the zoom. With two layouts, the first lands at
					// origin.Y and the second at origin.Y plus the first's SheetHeightDot in
					// pixels.
					y = origin.Y + printer.BasicInfo.DotToPixel(sheetHeight, g.DpiY, zoom / 100.0f);
				}
				layout.Origin = new PointF(origin.X, y);
				sheetHeight += settings.SheetHeightDot;
			}
		}
	}
}
