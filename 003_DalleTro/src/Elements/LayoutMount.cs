/*
 * Holds the fill colour, outline colour and bounds of a rectangle drawn on a Graphics surface.
 * SetRectangle computes the bounds in display pixels from the layout's sheet size and label gaps,
 * the zoom and the surface DPI, and DrawMount paints them. DrawMount should therefore run after
 * SetRectangle; until then the bounds are RectangleF.Empty.
 */
using System;
using System.Drawing;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements {
	[Serializable]
	public class LayoutMount : MarshalByRefObject, ICloneable {
		protected Color mBackColor;
		protected Color mLineColor;
		protected RectangleF mRectangle;

		public LayoutMount() {
			this.mBackColor = Color.LightCyan;
			this.mLineColor = Color.Black;
			this.mRectangle = RectangleF.Empty;
		}

		public Object Clone() {
			// Shallow copy, in which false gives the copy its own remoting identity instead of the
			// original's; every field is a struct, so the copy shares no state with the original.
			object newMount = this.MemberwiseClone(false);
			return newMount;
		}

		#region プロパティ

		public Color BackColor {
			get { return this.mBackColor; }
			set { this.mBackColor = value; }
		}
		public Color LineColor {
			get { return this.mLineColor; }
			set { this.mLineColor = value; }
		}
		public RectangleF MountRectangle {
			get { return this.mRectangle; }
			set { this.mRectangle = value; }
		}
		#endregion

		#region メソッド
		public void DrawMount(Graphics g) {
			using (Brush bkgrBrush = new SolidBrush(this.mBackColor)) {
				// The fill goes first so that the outline drawn next sits on top of it; brush and
				// pen are disposed as soon as each is used.
				g.FillRectangle(bkgrBrush, this.mRectangle);
			}
			using (Pen linePen = new Pen(this.mLineColor)) {
				g.DrawRectangle(linePen, this.mRectangle.X, this.mRectangle.Y, this.mRectangle.Width, this.mRectangle.Height);
			}
		}

		public void SetRectangle(PointF origin, LayoutSettings settings, float zoom, Graphics g) {
			PrinterBasicInfo bInfo;
			bInfo = settings.PrinterInfo.BasicInfo;
			//シート座標をディスプレイ座標に変換
			float LOffset;
			// Zoom is a percentage, so zoom 150 passes a scale of 1.5 to MmToPixel; the left gap
			// moves the rectangle left of origin, while only half the vertical gap moves it up.
			LOffset = bInfo.MmToPixel((float)settings.LabelGapL, g.DpiX, zoom / 100f);
			float VOffset;
			VOffset = bInfo.MmToPixel((float)(settings.LabelGapV / 2), g.DpiY, zoom / 100f);
			float W;
			// Width spans the sheet plus both side gaps; height spans the sheet plus the whole
			// vertical gap and the vertical margin.
			W = bInfo.MmToPixel((float)(settings.SheetWidth + settings.LabelGapR + settings.LabelGapL), g.DpiX, zoom / 100f);
			float H;
			H = bInfo.MmToPixel((float)(settings.SheetHeight + settings.LabelGapV + settings.LabelMarginV), g.DpiY, zoom / 100f);
			this.mRectangle = new RectangleF(origin.X - LOffset, origin.Y - VOffset, W, H);
		}
		#endregion
	}
}
