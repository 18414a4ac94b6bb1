/*
 * Draws a vertical ruler for a printer page view into a cached bitmap and paints that bitmap plus
 * optional magenta markers for a current position and a range. RulerInit rebuilds the bitmap from
 * the control size, margin, zoom, zero offset, reverse flag, the printer info in DeviceInfo and
 * the unit chosen in the application settings. Setters of margin, zoom, zero offset and reverse,
 * resizes, re-enabling and a UnitOfLength settings change all call it. DrawCurrentLine and
 * DrawCurrentRange only store coordinates and invalidate, and RulerInit clears both markers, so
 * callers must set them again after any rebuild.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DalleTro;
using DalleTro.PrinterInfos;


namespace SylaRio
{
	public class RulerV : UserControl
	{
        private const string DefaultFontName = "Arial";
        private const int DefaultFontSize = 8;

 		/// <summary>
 		/// Cached ruler image at control size; a new one is allocated when the sizes no longer
 		/// match.
 		/// </summary>
 		Bitmap mRulerBmp;
 		/// <summary>
 		/// Width in pixels of the gray border on the left and right; ticks, labels and markers are
 		/// placed relative to it.
 		/// </summary>
 		int mRulerMargin = 3;
		/// <summary>
		/// Zoom in percent; divided by 100 before every unit conversion.
		/// </summary>
		float mZoom = 100;
		/// <summary>
		/// Set when the bitmap holds no ticks because the ruler was disabled, or on resize, so
		/// re-enabling triggers a redraw.
		/// </summary>
		bool mRulerBmpNeedToUpdate;
		bool mRulerEnabled = true;
		bool mLineEnabled;
		int mPositionY;
		bool mRangeEnabled;
		int mStartY;
		int mHeight;
        /// <summary>
        /// Pixel offset of the unit origin from the top of the control; added to every converted
        /// tick position.
        /// </summary>
        float mZeroPosition;
		bool mReverse;

        private DeviceInfo mDeviceInfo;

        private Font mFont;
        private IContainer components;

        #region 外部参照

        /// <summary>
        /// フォント。
        /// </summary>
        [Browsable(false)]
        public override Font Font
        {
            // Lazily builds an 8 point Arial font for tick labels and falls back to the control
            // default font if that construction throws.
            get
            {
                if (mFont == null)
                {
                    try
                    {
                        mFont = new Font(DefaultFontName, DefaultFontSize);
                    }
                    catch
                    {
                        mFont = DefaultFont;
                    }
                }
                return mFont;
            }
            set
            {
                base.Font = value;
            }
        }

		[DefaultValue(true)]
		public bool RulerEnabled
		{
			get
			{
				return mRulerEnabled;
			}
			set
			{
				// Enabling redraws only when the bitmap was left without ticks; disabling takes
				// effect at the next RulerInit.
				if (mRulerEnabled != value)
				{
					mRulerEnabled = value;
					if (mRulerEnabled && mRulerBmpNeedToUpdate)
					{
						RulerInit();
					}
				}
			}
		}
		[Browsable(false)]
		public bool LineEnabled
		{
			get
			{
				return mLineEnabled;
			}
			// Does not repaint; the new value is used at the next paint.
			set
			{
				mLineEnabled = value;
			}
		}

		public int RulerMargin
		{
			get
			{
				return mRulerMargin;
			}
			set
			{
				if (mRulerMargin != value)
				{
					mRulerMargin = value;
					RulerInit();
				}
			}
		}
        public float ZeroPosition
        {
            get
            {
                return mZeroPosition;
            }
            set
            {
                if (mZeroPosition != value)
                {
                    mZeroPosition = value;
                    RulerInit();
                }
            }
        }
		public float Zoom
		{
			get
			{
				return mZoom;
			}
			set
			{
				if (mZoom != value)
				{
					mZoom = value;
					RulerInit();
				}
			}
		}
		public bool Reverse
		{
			get
			{
				return mReverse;
			}
			set
			{
				if (mReverse != value)
				{
					mReverse = value;
					RulerInit();
				}
			}
		}
        /// <summary>
        /// Tick spacing in the current unit: 1 for millimetres and any unlisted unit, 10 for dots,
        /// 0.1 for inches.
        /// </summary>
        private decimal Interval
        {
            get
            {
                switch (Properties.Settings.Default.UnitOfLength)
                {
                    case MeasureTypes.Mm:
                    default:
                        return 1M;

                    case MeasureTypes.Dot:
                        return 10;

                    case MeasureTypes.Inch:
                        return 0.1M;
                }
            }
        }

        /// <summary>
        /// Takes effect only at the next RulerInit; while it or its PrinterInfo is null the ruler
        /// shows just the white strip.
        /// </summary>
        [Browsable(false)]
        public DeviceInfo DeviceInfo
        {
            get
            {
                return mDeviceInfo;
            }
            set
            {
                mDeviceInfo = value;
            }
        }
        [Browsable(false)]
        public bool RangeEnabled
        {
            get
            {
                return mRangeEnabled;
            }
            set
            {
                mRangeEnabled = value;
            }
        }

        #endregion
        #region 初期化

        public RulerV()
		{
			InitializeComponent();
            // The settings object is static and shared, so the handler is removed again in
            // RulerV_Disposed.
            Properties.Settings.Default.PropertyChanged += new PropertyChangedEventHandler(Settings_PropertyChanged);
            this.Disposed += new EventHandler(RulerV_Disposed);
            this.RulerInit();
		}
        #endregion

        #region ハンドルされたイベント

        /// <summary>
        /// Exceptions from the rebuild are swallowed so a settings change cannot fail here.
        /// </summary>
        void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "UnitOfLength")
                {
                    RulerInit();
                }
            }
            catch { }
        }

        void RulerV_Disposed(object sender, EventArgs e)
        {
            try
            {
                if (mRulerBmp != null)
                {
                    mRulerBmp.Dispose();
                    mRulerBmp = null;
                }

                Properties.Settings.Default.PropertyChanged -= new PropertyChangedEventHandler(Settings_PropertyChanged);
            }
            catch { }
        }

        /// <summary>
        /// Exceptions from the rebuild are swallowed here, so a failing redraw does not interrupt
        /// the resize.
        /// </summary>
        private void RulerV_Resize(object sender, EventArgs e)
        {
            try
            {
                mRulerBmpNeedToUpdate = true;
                RulerInit();
            }
            catch { }
        }
        #endregion


        /// <summary>
        /// Clears both markers, reallocates the bitmap if its size differs from the control, fills
        /// it gray with a white strip inside the margins, and, when enabled and printer info is
        /// present, draws one tick per Interval between the unit values at the top and bottom rows.
        /// Ends with Invalidate so the new bitmap is painted.
        /// </summary>
        public void RulerInit()
		{
			mLineEnabled = false;

            mRangeEnabled = false;

            if (mRulerBmp != null && mRulerBmp.Size != this.Size)
            {
                mRulerBmp = null;
            }
			if (mRulerBmp == null)
			{
				mRulerBmp = new Bitmap(this.Width, this.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			}
			using (Graphics g = Graphics.FromImage(mRulerBmp))
			{
                g.Clear(Color.Gray);
                g.FillRectangle(Brushes.White, mRulerMargin, 0, this.Width - mRulerMargin * 2, this.Height - 1);
                if (mRulerEnabled)
                {
                    PrinterInfo pInfo = null;

                    if(mDeviceInfo != null)
                    {
                        pInfo = mDeviceInfo.PrinterInfo;
                    }

                    if (pInfo != null)
                    {
                        decimal top;
                        decimal bottom;
                        PrinterBasicInfo bInfo = pInfo.BasicInfo;

                        MeasureTypes measureType = Properties.Settings.Default.UnitOfLength;
                        switch (measureType)
                        {
                            default:
                                // Converts the top and bottom pixel rows to the chosen unit; the
                                // zero offset shifts which unit value sits at the top edge.
                                top = (decimal)bInfo.PixelToMm((-mZeroPosition), g.DpiY, mZoom / 100);
                                bottom = (decimal)bInfo.PixelToMm((-mZeroPosition + this.Height), g.DpiY, mZoom / 100);
                                break;

                            case MeasureTypes.Dot:
                                top = bInfo.PixelToDot((-mZeroPosition), g.DpiY, mZoom / 100);
                                bottom = bInfo.PixelToDot((-mZeroPosition + this.Height), g.DpiY, mZoom / 100);
                                break;

                            case MeasureTypes.Inch:
                                top = (decimal)bInfo.PixelToInch((-mZeroPosition), g.DpiY, mZoom / 100);
                                bottom = (decimal)bInfo.PixelToInch((-mZeroPosition + this.Height), g.DpiY, mZoom / 100);
                                break;
                        }

                        decimal interval = this.Interval;

                        // Truncation moves toward zero, making both ends whole multiples of
                        // Interval. Example in millimetres: top -2.7 becomes -2 and bottom 37.4
                        // becomes 37, giving ticks -2 through 37.
                        top = Math.Truncate(top / interval) * interval;
                        bottom = Math.Truncate(bottom / interval) * interval;

                        // Decimal steps of 0.1 are exact, so the loop lands on bottom without
                        // drift.
                        for (decimal i = top; i <= bottom; i += interval)
                        {
                            float realMiliMeasure;
                            switch (measureType)
                            {
                                default:
                                    // Converts the tick value back to a pixel row measured from
                                    // the top of the control.
                                    realMiliMeasure = mZeroPosition + (float)bInfo.MmToPixel((float)i, g.DpiY, mZoom / 100);
                                    break;

                                case MeasureTypes.Dot:
                                    realMiliMeasure = mZeroPosition + (float)bInfo.DotToPixel((int)i, g.DpiY, mZoom / 100);
                                    break;

                                case MeasureTypes.Inch:
                                    realMiliMeasure = mZeroPosition + (float)bInfo.InchToPixel((float)i, g.DpiY, mZoom / 100);
                                    break;
                            }

                            if (mReverse)
                            {
                                // Mirrors the row so values grow upward; subtracting one maps row
                                // 0 to Height - 1.
                                realMiliMeasure = this.Height - realMiliMeasure;
                                realMiliMeasure--;
                            }

                            // Rows above the top edge are skipped.
                            if (realMiliMeasure >= 0)
                            {
                                // Position of the tick within a group of ten intervals, ignoring
                                // sign. Example: millimetre value 25 gives 5 and a 10 pixel tick;
                                // dot value 150 gives 15 % 10 = 5; millimetre value 30 gives 0, a
                                // 15 pixel tick and a label.
                                int tempI = Math.Abs((int)(i / interval)) % 10;
                                if (tempI == 0)
                                {
                                    string busu = GetMeasureString(i).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    // Label drawn just inside the left margin with its top at the
                                    // tick row.
                                    g.DrawString(busu, this.Font, Brushes.Black, mRulerMargin - 1, realMiliMeasure);
                                    g.DrawLine(Pens.Black, this.Width - mRulerMargin - 15, realMiliMeasure, this.Width - mRulerMargin - 1, realMiliMeasure);
                                }
                                else if (tempI == 5)
                                {
                                    g.DrawLine(Pens.Black, this.Width - mRulerMargin - 10, realMiliMeasure, this.Width - mRulerMargin - 1, realMiliMeasure);
                                }
                                else
                                {
                                    g.DrawLine(Pens.Black, this.Width - mRulerMargin - 5, realMiliMeasure, this.Width - mRulerMargin - 1, realMiliMeasure);
                                }
                            }
                        }
                    }

                    // Cleared even when no printer info was available.
                    mRulerBmpNeedToUpdate = false;
                }
                else
                {
                    mRulerBmpNeedToUpdate = true;
                }
			}
			this.Invalidate();
		}



        /// <summary>
        /// Label number for a tick value: millimetres and inches rounded half away from zero, dots
        /// divided by 10. Labels fall on multiples of ten intervals, so millimetres give 0, 10, 20,
        /// inches give 0, 1, 2, and dots 0, 100, 200 give 0, 10, 20.
        /// </summary>
        private decimal GetMeasureString(decimal realMeasure)
        {
            switch (Properties.Settings.Default.UnitOfLength)
            {
                case MeasureTypes.Mm:
                case MeasureTypes.Inch:
                    return Math.Round(realMeasure, 0, MidpointRounding.AwayFromZero);

                case MeasureTypes.Dot:
                default:
                    return realMeasure / 10;
            }
        }
		/// <summary>
		/// Stores a row for a magenta line across the inner width; it stays until the next
		/// RulerInit.
		/// </summary>
		public void DrawCurrentLine(int positionY)
		{
			mLineEnabled = true;
			mPositionY = positionY;
			this.Invalidate();
		}
        /// <summary>
        /// Stores a range drawn as a magenta bar at the right edge; with Reverse set, startY is its
        /// bottom edge.
        /// </summary>
        public void DrawCurrentRange(int startY, int height)
        {
            mRangeEnabled = true;
            mStartY = startY;
            mHeight = height;
            this.Invalidate();
        }

        private void RulerV_Paint(object sender, PaintEventArgs e)
		{
			// Relies on the bitmap built by the RulerInit call in the constructor.
			e.Graphics.DrawImageUnscaled(mRulerBmp, 0, 0);
			if (mLineEnabled)
			{
                e.Graphics.DrawLine(Pens.Magenta, mRulerMargin, mPositionY, this.Width - mRulerMargin, mPositionY);
			}
            if (mRangeEnabled)
            {
                // Bar width is one sixth of the inner width, at least 1. Example: width 25 and
                // margin 3 give (25 - 6) / 6 = 3 pixels.
                int w = (this.Width - (mRulerMargin * 2)) / 6;
                if (w <= 0)
                {
                     w = 1;   
                }
                int y = mStartY;
                if (mReverse)
                {
                    // With Reverse the bar extends upward from mStartY.
                    y -= mHeight;
                }
                e.Graphics.FillRectangle(Brushes.Magenta, this.Width - mRulerMargin - w, y, w, mHeight);
            }
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires Paint and Resize; the 25 by 1000 size set here is what the constructor's first
        /// RulerInit uses.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RulerV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.DoubleBuffered = true;
            this.Name = "RulerV";
            this.Size = new System.Drawing.Size(25, 1000);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RulerV_Paint);
            this.Resize += new System.EventHandler(this.RulerV_Resize);
            this.ResumeLayout(false);
        }
    }
}
