/*
 * Horizontal ruler control that draws its tick marks once into a cached bitmap and copies that
 * bitmap to the screen on each paint. RulerInit redraws the bitmap whenever the size, margin, zero
 * point, zoom, mirroring or the global length-unit setting changes. It converts between screen
 * pixels and millimetres, dots or inches through the printer info reached from DeviceInfo; without
 * it, only a blank white strip is drawn. DrawCurrentLine and DrawCurrentRange store a magenta
 * marker line and highlight bar that the Paint handler draws over the bitmap. Every RulerInit
 * clears both markers, so callers must set them again after any change that redraws the ruler. The
 * control subscribes to the application-wide settings on construction and unsubscribes when
 * disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Imaging;

namespace SylaRio
{
    /// <summary>
    /// 横ルーラーコントロール
    /// </summary>
    public partial class RulerH : UserControl
    {
        /// <summary>
        /// フォント名
        /// </summary>
        private const string DefaultFontName = "Arial";

        /// <summary>
        /// フォントのサイズ
        /// </summary>
        private const int DefaultFontSize = 8;

        /// <summary>
        /// 定規のビットマップ
        /// </summary>
        private Bitmap mRulerBmp;

        /// <summary>
        /// 定規のビットマップを更新することが必要あるかどうか
        /// </summary>
        private bool mRulerBmpNeedToUpdate;

        /// <summary>
        /// 定規を使えるかどうか
        /// </summary>
        private bool mRulerEnabled = true;

        /// <summary>
        /// 現在位置ラインを使えるかどうか
        /// </summary>
        private bool mLineEnabled = false;

        /// <summary>
        /// 現在位置ラインを使える時、何の位置を表示
        /// </summary>
        private int mPositionX;

        /// <summary>
        /// 範囲をハイライト表示するかどうか
        /// </summary>
        private bool mRangeEnabled = false;

        /// <summary>
        /// ハイライト表示の開始位置
        /// </summary>
        private int mStartX;

        /// <summary>
        /// ハイライト表示の幅
        /// </summary>
        private int mWidth;

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 定規のマージン幅
        /// </summary>
        private int mRulerMargin = 3;

        /// <summary>
        /// 定規のゼロ点位置
        /// </summary>
        private float mZeroPosition = 0f;

        /// <summary>
        /// ズームレベル
        /// </summary>
        private float mZoom = 100.0f;

        /// <summary>
        /// 定規の左右を反転するかどうか
        /// </summary>
        private bool mReverse = false;

        /// <summary>
        /// Supplies the PrinterInfo whose BasicInfo does the unit conversions; while it is null or
        /// holds no PrinterInfo, no ticks are drawn. Setting it does not redraw, so RulerInit must
        /// be called afterwards.
        /// </summary>
        private DalleTro.PrinterInfos.DeviceInfo mDeviceInfo;

        /// <summary>
        /// Created lazily by the Font getter and reused for every label.
        /// </summary>
        private System.Drawing.Font mFont = null;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RulerH
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.DoubleBuffered = true;
            this.Name = "RulerH";
            this.Size = new System.Drawing.Size(1000, 25);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RulerH_Paint);
            this.Resize += new System.EventHandler(this.RulerH_Resize);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RulerH()
        {
            InitializeComponent();
            // Settings.Default lives for the whole application, so this subscription is removed
            // again in RulerH_Disposed; otherwise the settings object would keep calling into a
            // disposed control.
            Properties.Settings.Default.PropertyChanged +=
                new PropertyChangedEventHandler(Settings_PropertyChanged);
            this.Disposed +=
                new EventHandler(RulerH_Disposed);

            //定規の準備をする
            RulerInit();
        }

        /// <summary>
        /// フォント
        /// </summary>
        [Browsable(false)]
        public override Font Font
        {
            get
            {
                // The getter returns the cached Arial 8 font rather than base.Font; if that font
                // cannot be created, the control's default font is used instead.
                if (mFont == null)
                {
                    try
                    {
                        mFont = new System.Drawing.Font(RulerH.DefaultFontName, RulerH.DefaultFontSize);
                    }
                    catch
                    {
                        mFont = System.Windows.Forms.Control.DefaultFont;
                    }
                }
                return mFont;
            }
            set
            {
                base.Font = value;
            }
        }

        /// <summary>
        /// 定規が使える場合、Trueです
        /// </summary>
        [DefaultValue(true)]
        public bool RulerEnabled
        {
            get
            {
                return this.mRulerEnabled;
            }
            set
            {
                if (this.mRulerEnabled != value)
                {
                    this.mRulerEnabled = value;
                    // Redraws only if a RulerInit or resize happened while the ruler was disabled,
                    // because that left the bitmap without ticks.
                    if (this.mRulerEnabled && mRulerBmpNeedToUpdate)
                    {
                        this.RulerInit();
                    }
                }
            }
        }

        /// <summary>
        /// 現在位置ラインを使える場合、Trueです
        /// </summary>
        [Browsable(false)]
        public bool LineEnabled
        {
            get
            {
                return this.mLineEnabled;
            }
            // Setting this alone only changes the flag; DrawCurrentLine is what also stores the
            // position and repaints.
            set
            {
                this.mLineEnabled = value;
            }
        }

        /// <summary>
        /// 定規の余白の幅
        /// </summary>
        public int RulerMargin
        {
            get
            {
                return this.mRulerMargin;
            }
            set
            {
                if (this.mRulerMargin != value)
                {
                    this.mRulerMargin = value;
                    // Each geometry setter redraws immediately, so setting several of them costs
                    // one full redraw each.
                    RulerInit();
                }
            }
        }

        /// <summary>
        /// 定規のゼロ点の位置
        /// </summary>
        public float ZeroPosition
        {
            get
            {
                return this.mZeroPosition;
            }
            set
            {
                if (this.mZeroPosition != value)
                {
                    this.mZeroPosition = value;
                    RulerInit();
                }
            }
        }

        /// <summary>
        /// 定規のズーム比
        /// </summary>
        public float Zoom
        {
            get
            {
                return this.mZoom;
            }
            set
            {
                if (this.mZoom != value)
                {
                    this.mZoom = value;
                    RulerInit();
                }
            }
        }

        /// <summary>
        /// 定規の左右を反転
        /// </summary>
        public bool Reverse
        {
            get
            {
                return this.mReverse;
            }
            set
            {
                if (this.mReverse != value)
                {
                    this.mReverse = value;
                    RulerInit();
                }
            }
        }

        /// <summary>
        /// Tick spacing in the current unit: 1 mm, 10 dots, or 0.1 inch, since the decimal
        /// constructor with scale 1 turns 1 into 0.1. Unknown units fall back to 1.
        /// </summary>
        private decimal Interval
        {
            get
            {
                switch (Properties.Settings.Default.UnitOfLength)
                {
                    case DalleTro.MeasureTypes.Mm:
                        return new decimal(1);
                    case DalleTro.MeasureTypes.Dot:
                        return new decimal(10);
                    case DalleTro.MeasureTypes.Inch:
                        return new decimal(1, 0, 0, false, 1);
                }
                return new decimal(1);
            }
        }

        /// <summary>
        /// デバイス情報
        /// </summary>
        [Browsable(false)]
        public DalleTro.PrinterInfos.DeviceInfo DeviceInfo
        {
            get
            {
                return this.mDeviceInfo;
            }
            set
            {
                this.mDeviceInfo = value;
            }
        }

        /// <summary>
        /// 範囲の表示状態のON/OFF設定
        /// </summary>
        [Browsable(false)]
        public bool RangeEnabled
        {
            // Like LineEnabled, the flag alone draws nothing new until the control repaints;
            // DrawCurrentRange sets the bar's values.
            get { return this.mRangeEnabled; }
            set { this.mRangeEnabled = value; }
        }

        private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Only a length-unit change affects the ruler; exceptions are swallowed because
                // this runs inside the settings object's notification.
                if (e.PropertyName == "UnitOfLength")
                {
                    this.RulerInit();
                }
            }
            catch
            {
            }
        }

        private void RulerH_Disposed(object sender, System.EventArgs e)
        {
            try
            {
                // The cached bitmap holds GDI resources, so it is released here along with the
                // settings subscription.
                if (mRulerBmp != null)
                {
                    mRulerBmp.Dispose();
                    mRulerBmp = null;
                }
                Properties.Settings.Default.PropertyChanged -= new PropertyChangedEventHandler(Settings_PropertyChanged);
            }
            catch
            {
            }
        }

        private void RulerH_Resize(object sender, EventArgs e)
        {
            try
            {
                // Set first so that, if the ruler is currently disabled, enabling it later
                // rebuilds the bitmap at the new size.
                this.mRulerBmpNeedToUpdate = true;
                this.RulerInit();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 定規の初期化
        /// </summary>
        /// <remarks>
        /// 1mm単位の定規を書く
        /// 解像度によって、定規が書き変わるから、場合によっては、定規を呼ぶ時、再度初期化が必要
        /// </remarks>
        public void RulerInit()
        {
            // Markers are cleared because their pixel positions no longer match a ruler with new
            // geometry.
            mLineEnabled = false;
            mRangeEnabled = false;

            //レイアウトの変更に合わせて、ビットマップも変更する
            if (this.mRulerBmp != null)
            {
                // A bitmap of the wrong size is dropped and a new one of the current client size
                // is created. A zero Width or Height makes the Bitmap constructor throw, which the
                // Resize handler catches.
                if (this.mRulerBmp.Size != Size)
                {
                    this.mRulerBmp = null;
                }
            }

            if (this.mRulerBmp == null)
            {
                this.mRulerBmp = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);
            }
            using (Graphics g = Graphics.FromImage(this.mRulerBmp))
            {
                //いったんクリア
                g.Clear(System.Drawing.Color.Gray);

                // Leaves gray bands of mRulerMargin pixels at top and bottom, with the white ruler
                // strip between them.
                g.FillRectangle(Brushes.White, 0, mRulerMargin, this.Width - 1, this.Height - mRulerMargin * 2);

                if (this.mRulerEnabled)
                {
                    // Without a PrinterInfo the strip stays blank, yet the update flag below is
                    // still cleared.
                    if (this.mDeviceInfo?.PrinterInfo is DalleTro.PrinterInfos.PrinterInfo printerInfo)
                    {
                        decimal startPosition;
                        decimal endPosition;

                        DalleTro.PrinterInfos.PrinterBasicInfo pbInfo = printerInfo.BasicInfo;
                        DalleTro.MeasureTypes unit = Properties.Settings.Default.UnitOfLength;
                        switch (unit)
                        {
                            case DalleTro.MeasureTypes.Mm:
                            default:
                                // Converts the visible pixel span, which begins -mZeroPosition
                                // pixels from the ruler's zero point and is Width pixels long, to
                                // the chosen unit; Zoom is a percentage, so 100 means a factor of
                                // 1.
                                startPosition = (decimal)pbInfo.PixelToMm(-this.mZeroPosition, g.DpiX, (this.mZoom / 100.0f));
                                endPosition = (decimal)pbInfo.PixelToMm(-this.mZeroPosition + this.Width, g.DpiX, (this.mZoom / 100.0f));
                                break;
                            case DalleTro.MeasureTypes.Dot:
                                startPosition = (decimal)pbInfo.PixelToDot(-this.mZeroPosition, g.DpiX, (this.mZoom / 100.0f));
                                endPosition = (decimal)pbInfo.PixelToDot(-this.mZeroPosition + this.Width, g.DpiX, (this.mZoom / 100.0f));
                                break;
                            case DalleTro.MeasureTypes.Inch:
                                startPosition = (decimal)pbInfo.PixelToInch(-this.mZeroPosition, g.DpiX, (this.mZoom / 100.0f));
                                endPosition = (decimal)pbInfo.PixelToInch(-this.mZeroPosition + this.Width, g.DpiX, (this.mZoom / 100.0f));
                                break;
                        }
                        decimal interval = this.Interval;

                        // Snaps both ends toward zero onto the tick grid: with 1 mm spacing, -3.7
                        // becomes -3 and 52.4 becomes 52; in inches, 1.23 becomes 1.2.
                        startPosition = Math.Truncate(startPosition / interval) * interval;
                        endPosition = Math.Truncate(endPosition / interval) * interval;

                        // Steps through every tick value from the snapped start to the snapped end
                        // inclusive, converting each back to a pixel x relative to the zero
                        // position.
                        for (decimal target = startPosition; target <= endPosition; target += interval)
                        {
                            float x;
                            switch (unit)
                            {
                                case DalleTro.MeasureTypes.Mm:
                                default:
                                    x = this.mZeroPosition + pbInfo.MmToPixel((float)target, g.DpiX, (this.mZoom / 100.0f));
                                    break;
                                case DalleTro.MeasureTypes.Dot:
                                    // Dot values are whole multiples of 10, so the int cast loses
                                    // nothing.
                                    x = this.mZeroPosition + pbInfo.DotToPixel((int)target, g.DpiX, (this.mZoom / 100.0f));
                                    break;
                                case DalleTro.MeasureTypes.Inch:
                                    x = this.mZeroPosition + pbInfo.InchToPixel((float)target, g.DpiX, (this.mZoom / 100.0f));
                                    break;
                            }

                            //上下左右を反転
                            if (this.mReverse)
                            {
                                // Mirrors around the control width: with Width 1000, x 0 becomes
                                // 999 and x 999 becomes 0.
                                x = Width - x;
                                x = x - 1;
                            }

                            // Ticks left of the control are skipped; ticks past the right edge
                            // fall outside the bitmap and are clipped by GDI+.
                            if (x >= 0)
                            {
                                // Position of the tick within each group of ten intervals. For
                                // example, 25 mm gives 5 (a medium tick), 30 mm gives 0 (a long
                                // labelled tick), and 1.5 inch gives 15 % 10 = 5. Abs makes -35
                                // map to 5 as well.
                                int i = (Math.Abs((int)(target / interval)) % 10);

                                // Microsoft PowerPoint風の表示
                                if (i == 0)
                                {
                                    // Labels appear only on every tenth tick, drawn at the top,
                                    // while tick lines rise 15, 10 or 5 px above the bottom
                                    // margin.
                                    string targetString = GetMeasureString(target).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    g.DrawString(targetString.ToString(), this.Font, Brushes.Black, x, 0);
                                    g.DrawLine(Pens.Black, x, this.Height - mRulerMargin - 15, x, this.Height - mRulerMargin - 1);
                                }
                                else
                                {
                                    if (i == 5)
                                    {
                                        g.DrawLine(Pens.Black, x, this.Height - mRulerMargin - 10, x, this.Height - mRulerMargin - 1);
                                    }
                                    else
                                    {
                                        g.DrawLine(Pens.Black, x, this.Height - mRulerMargin - 5, x, this.Height - mRulerMargin - 1);
                                    }
                                }
                            }
                        }
                    }
                    this.mRulerBmpNeedToUpdate = false;
                }
                else
                {
                    this.mRulerBmpNeedToUpdate = true;
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Turns a tick value into its label number. Millimetres and inches are rounded to whole
        /// numbers, and labels fall on multiples of 10 mm or whole inches. Dots are divided by 10,
        /// so the tick at 100 dots is labelled 10.
        /// </summary>
        private decimal GetMeasureString(decimal realMeasure)
        {
            decimal result;
            switch (Properties.Settings.Default.UnitOfLength)
            {
                case DalleTro.MeasureTypes.Mm:
                    result = Math.Round(realMeasure, 0, MidpointRounding.AwayFromZero);
                    break;
                case DalleTro.MeasureTypes.Dot:
                    result = realMeasure / 10;
                    break;
                case DalleTro.MeasureTypes.Inch:
                default:
                    result = Math.Round(realMeasure, 0, MidpointRounding.AwayFromZero);
                    break;
            }
            return result;
        }

        /// <summary>
        /// 定規の指定位置(positionXピクセルの所)にラインを書く
        /// </summary>
        /// <param name="positionX">ラインを書く位置(px)</param>
        public void DrawCurrentLine(int positionX)
        {
            // The line persists only until the next RulerInit, which clears mLineEnabled.
            mLineEnabled = true;
            mPositionX = positionX;
            this.Invalidate();
        }

        /// <summary>
        /// 定規の範囲を指定してハイライトさせる
        /// </summary>
        /// <param name="startX">ハイライトする範囲の開始位置(px)</param>
        /// <param name="width">ハイライトする範囲の幅(px)</param>
        public void DrawCurrentRange(int startX, int width)
        {
            // Like the line, the range is cleared by the next RulerInit.
            mRangeEnabled = true;
            mStartX = startX;
            mWidth = width;
            this.Invalidate();
        }

        private void RulerH_Paint(object sender, PaintEventArgs e)
        {
            // Drawn at pixel size with no scaling; the bitmap already matches the client size
            // after RulerInit.
            e.Graphics.DrawImageUnscaled(this.mRulerBmp, 0, 0);
            if (mLineEnabled)
            {
                e.Graphics.DrawLine(Pens.Magenta, mPositionX, mRulerMargin, mPositionX, this.Height - mRulerMargin);
            }

            // ハイライト範囲
            if (mRangeEnabled)
            {
                // Bar height is one sixth of the white strip, at least 1 px: Height 25 and margin
                // 3 give (25 - 6) / 6 = 3.
                int height = (this.Height - mRulerMargin * 2) / 6;
                if (height <= 0)
                {
                    height = 1;
                }
                int startedPosition = mStartX;
                if (this.mReverse)
                {
                    // When mirrored, mStartX is treated as the bar's right edge, so the bar
                    // extends mWidth pixels to its left.
                    startedPosition -= mWidth;
                }
                e.Graphics.FillRectangle(System.Drawing.Brushes.Magenta, startedPosition, this.Height - mRulerMargin - height, mWidth, height);
            }
        }
    }
}
