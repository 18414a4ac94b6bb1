/*
 * Loads a printer's basic settings from the "Basic" element of an XML stream and converts lengths
 * between printer dots, millimetres, points, inches and screen pixels. Read is the only code that
 * fills the private fields after construction, and every public member only reads them, so an
 * instance built with the constructor keeps a head density of 0 until Read supplies one. Dot
 * conversions run through that density in dots per millimetre and the fixed 25.4 mm per inch.
 * Pixel conversions also take a display DPI and zoom, with the Graphics overloads using DpiX for X
 * and Width and DpiY for Y and Height. Results in whole dots round half away from zero, and each
 * Size or Rectangle overload that yields dots keeps a nonzero width or height from becoming zero.
 */
using System;
using System.Drawing;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// プリンタ基本情報の管理クラスです
    /// </summary>
    public class PrinterBasicInfo
    {
        /// <summary>
        /// 1インチあたりのミリ数
        /// </summary>
        private const float MmPerInch = 25.4f;

        /// <summary>
        /// Basicタグ
        /// </summary>
        public const string TAG_Basic = "Basic";

        /// <summary>
        /// HeadDensityタグ
        /// </summary>
        private const string TAG_HeadDensity = "HeadDensity";

        /// <summary>
        /// A1Commandタグ
        /// </summary>
        private const string TAG_A1Command = "A1Command";

        /// <summary>
        /// BasePointタグ
        /// </summary>
        private const string TAG_BasePoint = "BasePoint";

        /// <summary>
        /// IMarkSensorタグ
        /// </summary>
        private const string TAG_IMarkSensor = "IMarkSensor";

        /// <summary>
        /// EnablePreviewタグ
        /// </summary>
        private const string TAG_EnablePreview = "EnablePreview";

        /// <summary>
        /// EnableSetPrintタグ
        /// </summary>
        private const string TAG_EnableSetPrint = "EnableSetPrint";

        /// <summary>
        /// EnableHeadAndTailLabelタグ
        /// </summary>
        private const string TAG_EnableHeadAndTailLabel = "EnableHeadAndTailLabel";

        /// <summary>
        /// BasePoint：左ル
        /// </summary>
        private const string ENUM_BasePoint_left = "left";

        /// <summary>
        /// BasePoint：中央
        /// </summary>
        private const string ENUM_BasePoint_center = "center";

        /// <summary>
        /// BasePoint：右ル
        /// </summary>
        private const string ENUM_BasePoint_right = "right";

        /// <summary>
        /// IMarkSensor：上
        /// </summary>
        private const string ENUM_IMarkSensor_top = "top";

        /// <summary>
        /// IMarkSensor：中央
        /// </summary>
        private const string ENUM_IMarkSensor_center = "center";

        /// <summary>
        /// IMarkSensor：下
        /// </summary>
        private const string ENUM_IMarkSensor_bottom = "bottom";

        /// <summary>
        /// ヘッドの印字密度(ドット/mm)
        /// </summary>
        private float mHeadDensity;

        /// <summary>
        /// レイアウト座標の基準位置
        /// </summary>
        private string mBasePoint;

        /// <summary>
        /// A-1コマンドを使用
        /// </summary>
        private bool mA1Command;

        /// <summary>
        /// I-Mark分離センサの位置
        /// </summary>
        private string mIMarkSensor;

        /// <summary>
        /// プレビューを実行する
        /// </summary>
        private bool mEnablePreview;

        /// <summary>
        /// プリンタ設定を実行する
        /// </summary>
        private bool mEnableSetPrint;

        /// <summary>
        /// プリンタの先頭余白、プリンタの後方余白を印字する
        /// </summary>
        private bool mEnableHeadAndTailLabel = default(bool);

        /// <summary>
        /// ヘッドの印字密度(ドット/mm)
        /// </summary>
        public float HeadDensity
        {
            // Dots per millimetre as read from the HeadDensity element; it stays 0 when Read finds
            // no such element.
            get { return mHeadDensity; }
        }

        /// <summary>
        /// レイアウト座標の基準位置
        /// </summary>
        public PrinterBasePointType BasePoint(bool isFlip)
        {
            // The stored text is parsed on every call. Only "left" and "center" map directly; any
            // other text, including the empty default kept when Read finds no BasePoint, falls to
            // Right.
            PrinterBasePointType ret;

            switch (mBasePoint)
            {
                case ENUM_BasePoint_left:
                    ret = PrinterBasePointType.Left;
                    break;
                case ENUM_BasePoint_center:
                    ret = PrinterBasePointType.Center;
                    break;
                default:
                    ret = PrinterBasePointType.Right;
                    break;
            }

            // With isFlip set, Left and Right swap and Center is unchanged. For example, a stored
            // "left" read with isFlip true gives Right, and an unrecognised value gives Left.
            if (isFlip)
            {
                switch (ret)
                {
                    case PrinterBasePointType.Left:
                        ret = PrinterBasePointType.Right;
                        break;
                    case PrinterBasePointType.Right:
                        ret = PrinterBasePointType.Left;
                        break;
                }
            }

            // The result is always one of the three values, so callers never receive an unset
            // position.
            return ret;
        }

        /// <summary>
        /// A-1コマンドを使用
        /// </summary>
        public bool A1Command
        {
            // True unless the A1Command element is present and reads false.
            get { return mA1Command; }
        }

        /// <summary>
        /// I-Mark分離センサの位置
        /// </summary>
        public IMarkSensorType IMarkSensor
        {
            get
            {
                // The string switch is case-sensitive, so "Top" does not match "top" and, like a
                // missing element, yields Bottom.
                switch (mIMarkSensor)
                {
                    case ENUM_IMarkSensor_top:
                        return IMarkSensorType.Top;

                    case ENUM_IMarkSensor_center:
                        return IMarkSensorType.Center;

                    default:
                        return IMarkSensorType.Bottom;
                }
            }
        }

        /// <summary>
        /// プレビューを実行する
        /// </summary>
        public bool EnablePreview
        {
            // This flag and the two below default to true in the constructor and change only when
            // Read finds their element.
            get { return mEnablePreview; }
        }

        /// <summary>
        /// プリンタ設定を実行する
        /// </summary>
        public bool EnableSetPrint
        {
            get { return mEnableSetPrint; }
        }

        /// <summary>
        /// プリンタの先頭余白、プリンタの後方余白を印字する
        /// </summary>
        public bool EnableHeadAndTailLabel
        {
            get { return mEnableHeadAndTailLabel; }
        }

        /// <summary>
        /// プリンタ基本情報を初期化します
        /// </summary>
        public PrinterBasicInfo()
        {
            // Defaults are kept for any element Read does not find: density 0, empty position
            // strings (which BasePoint and IMarkSensor turn into Right and Bottom), and true for
            // all four flags.
            this.mHeadDensity = 0f;
            this.mBasePoint = string.Empty;
            this.mA1Command = true;
            this.mIMarkSensor = string.Empty;
            this.mEnablePreview = true;
            this.mEnableSetPrint = true;
            this.mEnableHeadAndTailLabel = true;
        }

        /// <summary>
        /// 指定のリーダーからプリンタ基本情報を読み込みます
        /// </summary>
        public static PrinterBasicInfo Read(XmlReader reader)
        {
            // Starts from the constructor's defaults, so each child element is optional and
            // overrides only the value it names.
            PrinterBasicInfo ret = new PrinterBasicInfo();

            // 基本情報タグ位置までスキップ
            if (reader.IsStartElement(TAG_Basic) == false)
            {
                // When the reader is not already on a Basic start tag, ReadToDescendant moves it
                // to the first Basic element below the current node. If there is none, the
                // ReadStartElement call below throws XmlException.
                reader.ReadToDescendant(TAG_Basic);
            }

            // 基本情報タグ開始
            reader.ReadStartElement(TAG_Basic);
            // 基本情報タグまで
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_Basic) && !reader.EOF)
            {
                // Only start tags are dispatched. Whitespace, comments, text and end tags fall
                // through to the Read at the bottom of the loop, which steps one node forward. The
                // loop stops at the closing Basic tag or at the end of input.
                if (reader.IsStartElement())
                {
                    // Each known tag is read with a ReadElementContentAs method, which consumes
                    // the whole element and leaves the reader on the next node. The continue then
                    // skips the trailing Read, so that next node is still examined.
                    switch (reader.Name)
                    {
                        // ヘッドの印字密度(ドット/mm)
                        case TAG_HeadDensity:
                            // Parsed by XML rules rather than the machine culture, so the text
                            // needs a period as the decimal separator; content that cannot be
                            // parsed throws.
                            ret.mHeadDensity = reader.ReadElementContentAsFloat();
                            continue;

                        // レイアウト座標の基準位置
                        case TAG_BasePoint:
                            // Kept as raw text; BasePoint(isFlip) turns it into a
                            // PrinterBasePointType each time it is called.
                            ret.mBasePoint = reader.ReadElementContentAsString();
                            continue;

                        // A-1コマンドを使用
                        case TAG_A1Command:
                            // Boolean content follows XML Schema rules: "true", "false", "1" and
                            // "0" are accepted, and any other text throws.
                            ret.mA1Command = reader.ReadElementContentAsBoolean();
                            continue;

                        // I-Mark分離センサの位置
                        case TAG_IMarkSensor:
                            // Kept as raw text; the IMarkSensor property maps it to
                            // IMarkSensorType on each read.
                            ret.mIMarkSensor = reader.ReadElementContentAsString();
                            continue;

                        // プレビューを実行する
                        case TAG_EnablePreview:
                            ret.mEnablePreview = reader.ReadElementContentAsBoolean();
                            continue;

                        // プリンタ設定を実行する
                        case TAG_EnableSetPrint:
                            ret.mEnableSetPrint = reader.ReadElementContentAsBoolean();
                            continue;

                        // プリンタの先頭余白、プリンタの後方余白を印字する
                        case TAG_EnableHeadAndTailLabel:
                            ret.mEnableHeadAndTailLabel = reader.ReadElementContentAsBoolean();
                            continue;

                        default:
                            // An unknown start tag is stepped into, not skipped as a whole, so its
                            // children pass through the same loop. A nested child whose name
                            // matches a known tag is then read as if it were a direct child of
                            // Basic.
                            reader.Read();
                            continue;
                    }
                }

                // ループ離脱抑止（暫定）
                reader.Read();
            }
            // 基本情報タグ終了
            reader.ReadEndElement();

            // The reader now sits just past the closing Basic tag, so the caller can go on reading
            // the siblings that follow. If the loop ended at the end of input instead,
            // ReadEndElement has already thrown.
            return ret;
        }

        /// <summary>
        /// ドットをミリメートルに変換します
        /// </summary>
        /// <param name="dot">変換するドット</param>
        /// <returns>プリンタ基本情報に基づきミリ単位に変換した値</returns>
        public float DotToMm(int dot)
        {
            // Returning 0 for a zero density avoids dividing by zero, so every dot-to-millimetre
            // and dot-to-inch result of an unloaded instance is 0.
            if (mHeadDensity == 0)
            {
                return 0;
            }

            // Plain float division with no rounding: at 8 dots/mm, 80 dots give 10 mm and 12 dots
            // give 1.5 mm.
            return dot / mHeadDensity;
        }

        /// <summary>
        /// ドットをミリメートルに変換します
        /// </summary>
        /// <param name="dot">変換するドット</param>
        /// <returns>プリンタ基本情報に基づきミリ単位に変換した値</returns>
        public PointF DotToMm(Point dot)
        {
            // Each component goes through the int overload, so all of them follow its zero-density
            // rule.
            PointF ret = new PointF();

            ret.X = DotToMm(dot.X);
            ret.Y = DotToMm(dot.Y);

            return ret;
        }

        /// <summary>
        /// ドットをミリメートルに変換します
        /// </summary>
        /// <param name="dot">変換するドット</param>
        /// <returns>プリンタ基本情報に基づきミリ単位に変換した値</returns>
        public SizeF DotToMm(Size dot)
        {
            // Width and height are converted as they are; unlike the MmToDot overloads, no minimum
            // is applied when converting away from dots.
            SizeF ret = new SizeF();

            ret.Width = DotToMm(dot.Width);
            ret.Height = DotToMm(dot.Height);

            return ret;
        }

        /// <summary>
        /// ドットをミリメートルに変換します
        /// </summary>
        /// <param name="dot">変換するドット</param>
        /// <returns>プリンタ基本情報に基づきミリ単位に変換した値</returns>
        public RectangleF DotToMm(Rectangle dot)
        {
            RectangleF ret = new RectangleF();

            // Position and extent are converted the same way, each independently.
            ret.X = DotToMm(dot.X);
            ret.Y = DotToMm(dot.Y);
            ret.Width = DotToMm(dot.Width);
            ret.Height = DotToMm(dot.Height);

            return ret;
        }

        /// <summary>
        /// ミリメートルをドットに変換します
        /// </summary>
        /// <param name="mm">変換するミリ単位の値</param>
        /// <returns>プリンタ基本情報に基づきドットに変換した値</returns>
        public int MmToDot(float mm)
        {
            double wk;

            // No zero check is needed here because the density multiplies; a zero density just
            // gives 0 dots. At 8 dots/mm, 1.0625 mm gives 8.5, which rounds to 9, and -1.0625 mm
            // gives -9, since midpoints round away from zero rather than to even.
            wk = mm * mHeadDensity;
            return (int)Math.Round(wk, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// ミリメートルをドットに変換します
        /// </summary>
        /// <param name="mm">変換するミリ単位の値</param>
        /// <returns>プリンタ基本情報に基づきドットに変換した値</returns>
        public Point MmToDot(PointF mm)
        {
            // X and Y are rounded with no minimum, so a small nonzero coordinate can become 0.
            Point ret = new Point();

            ret.X = MmToDot(mm.X);
            ret.Y = MmToDot(mm.Y);

            return ret;
        }

        /// <summary>
        /// ミリメートルをドットに変換します
        /// </summary>
        /// <param name="mm">変換するミリ単位の値</param>
        /// <returns>プリンタ基本情報に基づきドットに変換した値</returns>
        public Size MmToDot(SizeF mm)
        {
            Size ret = new Size();

            ret.Width = MmToDot(mm.Width);
            // A positive width that rounds to 0 is raised to 1 dot, and a negative one is lowered
            // to -1, so a small nonzero size never becomes zero. For example, 0.05 mm at 8 dots/mm
            // gives 0.4, which rounds to 0 and becomes 1. An exact zero stays 0.
            if (mm.Width > 0)
            {
                ret.Width = Math.Max(ret.Width, 1);
            }
            else if (mm.Width < 0)
            {
                ret.Width = Math.Min(ret.Width, -1);
            }

            // Height gets the same ±1 floor, checked on its own sign and independent of width.
            ret.Height = MmToDot(mm.Height);
            if (mm.Height > 0)
            {
                ret.Height = Math.Max(ret.Height, 1);
            }
            else if (mm.Height < 0)
            {
                ret.Height = Math.Min(ret.Height, -1);
            }

            return ret;
        }

        /// <summary>
        /// ミリメートルをドットに変換します
        /// </summary>
        /// <param name="mm">変換するミリ単位の値</param>
        /// <returns>プリンタ基本情報に基づきドットに変換した値</returns>
        public Rectangle MmToDot(RectangleF mm)
        {
            // Location is rounded plainly; only the width and height below get the ±1 floor.
            Rectangle ret = new Rectangle();

            ret.X = MmToDot(mm.X);
            ret.Y = MmToDot(mm.Y);
            ret.Width = MmToDot(mm.Width);
            if (mm.Width > 0)
            {
                ret.Width = Math.Max(ret.Width, 1);
            }
            else if (mm.Width < 0)
            {
                ret.Width = Math.Min(ret.Width, -1);
            }

            ret.Height = MmToDot(mm.Height);
            if (mm.Height > 0)
            {
                ret.Height = Math.Max(ret.Height, 1);
            }
            else if (mm.Height < 0)
            {
                ret.Height = Math.Min(ret.Height, -1);
            }

            return ret;
        }

        /// <summary>
        /// ドットをピクセルに変換します
        /// </summary>
        /// <param name="dot">変換するドット</param>
        /// <param name="dpi">モニタのDPI</param>
        /// <param name="zoom">倍率</param>
        /// <returns>プリンタ基本情報に基づきピクセルに変換した値</returns>
        public float DotToPixel(int dot, float dpi, float zoom)
        {
            if (mHeadDensity == 0)
            {
                return (float)0;
            }

            // Dots divided by the density give millimetres, divided again by 25.4 give inches, and
            // multiplied by dpi*zoom give pixels. At density 10, 254 dots are 25.4 mm, which is 1
            // inch: 96 px at 96 DPI and zoom 1, or 192 px at zoom 2. The result stays fractional.
            return dot * (dpi * zoom) / (mHeadDensity * MmPerInch);
        }

        /// <summary>
        /// ドットをピクセルに変換します
        /// </summary>
        /// <param name="dot">変換するドット</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>プリンタ基本情報に基づきピクセルに変換した値</returns>
        public PointF DotToPixel(Point dot, Graphics g, float zoom)
        {
            PointF ret = new PointF();

            // X uses the horizontal DPI of g and Y the vertical DPI, since a device can report
            // different values for the two axes.
            ret.X = DotToPixel(dot.X, g.DpiX, zoom);
            ret.Y = DotToPixel(dot.Y, g.DpiY, zoom);

            return ret;
        }

        /// <summary>
        /// ドットをピクセルに変換します
        /// </summary>
        /// <param name="dot">変換するドット</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>プリンタ基本情報に基づきピクセルに変換した値</returns>
        public SizeF DotToPixel(Size dot, Graphics g, float zoom)
        {
            SizeF ret = new SizeF();

            // Width pairs with DpiX and Height with DpiY, the same as X and Y in the Point
            // overload.
            ret.Width = DotToPixel(dot.Width, g.DpiX, zoom);
            ret.Height = DotToPixel(dot.Height, g.DpiY, zoom);

            return ret;
        }

        /// <summary>
        /// ドットをピクセルに変換します
        /// </summary>
        /// <param name="dot">変換するドット</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>プリンタ基本情報に基づきピクセルに変換した値</returns>
        public RectangleF DotToPixel(Rectangle dot, Graphics g, float zoom)
        {
            RectangleF ret = new RectangleF();

            ret.X = DotToPixel(dot.X, g.DpiX, zoom);
            ret.Y = DotToPixel(dot.Y, g.DpiY, zoom);
            // Position and extent share the per-axis DPI pairing; nothing is rounded here.
            ret.Width = DotToPixel(dot.Width, g.DpiX, zoom);
            ret.Height = DotToPixel(dot.Height, g.DpiY, zoom);

            return ret;
        }

        /// <summary>
        /// ピクセルをドットに変換します
        /// </summary>
        /// <param name="pixel">変換するピクセル値</param>
        /// <param name="dpi">モニタのDPI</param>
        /// <param name="zoom">倍率</param>
        /// <returns>プリンタ基本情報に基づきドットに変換した値</returns>
        public int PixelToDot(float pixel, float dpi, float zoom)
        {
            // Only the divisor dpi*zoom is checked. A zero density needs no check here and simply
            // makes every result 0.
            if ((dpi * zoom) == 0)
            {
                return 0;
            }

            // The inverse of DotToPixel, rounded half away from zero: 96 px at 96 DPI, zoom 1 and
            // density 10 give 254 dots, and 1 px gives 2.6458, which rounds to 3 dots.
            double wk = pixel * (mHeadDensity * MmPerInch) / (dpi * zoom);
            return (int)Math.Round(wk, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// ピクセルをドットに変換します
        /// </summary>
        /// <param name="pixel">変換するピクセル値</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>プリンタ基本情報に基づきドットに変換した値</returns>
        public Point PixelToDot(PointF pixel, Graphics g, float zoom)
        {
            Point ret = new Point();

            // X and Y are rounded independently with no minimum.
            ret.X = PixelToDot(pixel.X, g.DpiX, zoom);
            ret.Y = PixelToDot(pixel.Y, g.DpiY, zoom);

            return ret;
        }

        /// <summary>
        /// ピクセルをドットに変換します
        /// </summary>
        /// <param name="pixel">変換するピクセル値</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>プリンタ基本情報に基づきドットに変換した値</returns>
        public Size PixelToDot(SizeF pixel, Graphics g, float zoom)
        {
            Size ret = new Size();

            // Both axes are rounded first; the floor is then applied to the rounded results.
            ret.Width = PixelToDot(pixel.Width, g.DpiX, zoom);
            ret.Height = PixelToDot(pixel.Height, g.DpiY, zoom);
            // Only a result of exactly 0 is replaced, by 1 or -1 following the sign of the pixel
            // input. Zero pixels stay 0, and any other rounded value is kept as is.
            if (ret.Width == 0)
            {
                if (pixel.Width > 0)
                {
                    ret.Width = 1;
                }
                else if (pixel.Width < 0)
                {
                    ret.Width = -1;
                }
            }

            if (ret.Height == 0)
            {
                if (pixel.Height > 0)
                {
                    ret.Height = 1;
                }
                else if (pixel.Height < 0)
                {
                    ret.Height = -1;
                }
            }

            return ret;
        }

        /// <summary>
        /// ピクセルをドットに変換します
        /// </summary>
        /// <param name="pixel">変換するピクセル値</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>プリンタ基本情報に基づきドットに変換した値</returns>
        public Rectangle PixelToDot(RectangleF pixel, Graphics g, float zoom)
        {
            Rectangle ret = new Rectangle();

            // Built from the Point and Size overloads, so the location is rounded plainly while
            // the size gets the ±1 floor from the Size overload.
            ret.Location = PixelToDot(pixel.Location, g, zoom);
            ret.Size = PixelToDot(pixel.Size, g, zoom);

            return ret;
        }

        /// <summary>
        /// ドットをポイント単位に変換します
        /// </summary>
        /// <param name="dot">ドット</param>
        /// <returns>プリンタ基本情報に基づきポイント単位に変換した値</returns>
        public float DotToPt(int dot)
        {
            // A zero density gives 0 points instead of a division by zero.
            if (mHeadDensity == 0)
            {
                return 0;
            }

            // Dots become inches through density*25.4 and are then multiplied by 72 points per
            // inch. At density 10, 254 dots give 72 pt and 127 dots give 36 pt.
            return dot * 72f / (mHeadDensity * MmPerInch);
        }

        /// <summary>
        /// ポイントをドットに変換します
        /// </summary>
        /// <param name="pt">ポイント単位の値</param>
        /// <returns>プリンタ基本情報に基づきドットに変換した値</returns>
        public int PtToDot(float pt)
        {
            // The inverse of DotToPt, rounded half away from zero. At density 10 one point is
            // about 3.528 dots, so 72 pt give 254 dots and 1 pt gives 4.
            double wk = pt * (mHeadDensity * MmPerInch) / 72f;
            return (int)Math.Round(wk, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// ポイントを偶数のドットに変換します
        /// </summary>
        /// <param name="pt">ポイント単位の値</param>
        /// <returns>プリンタ基本情報に基づき偶数_ドットに変換した値</returns>
        public int PtToEvenDot(float pt)
        {
            double dWk = pt * (mHeadDensity * MmPerInch) / 72f;
            // The value is first rounded as in PtToDot. An odd result is then moved to an even
            // neighbour chosen by the truncated value rather than by which neighbour is nearer.
            int iRet = (int)Math.Round(dWk, 0, MidpointRounding.AwayFromZero);

            // Traced at density 10 (about 3.528 dots per point): 3 pt gives 10.58, which rounds to
            // 11; its truncation 10 is even, so the result drops to 10. 3.15 pt gives 11.11, which
            // rounds to 11; its truncation 11 is odd, so it rises to 12. An even rounding, such as
            // 12 from 3.3 pt (11.64), is kept.
            if (iRet % 2 == 1)
            {
                // 切り捨て時の整数部分が偶数の場合は、1ドット減らす
                if (((int)Math.Truncate(dWk)) % 2 == 0)
                {
                    iRet--;
                }
                // 切り捨て時の整数部分が奇数の場合は、1ドット増やす
                else
                {
                    iRet++;
                }
            }

            return iRet;
        }

        /// <summary>
        /// ポイントを偶数のドットに変換しMinからMaxの間に収まるように修正する
        /// </summary>
        /// <param name="pt">ポイント単位の値</param>
        /// <param name="minDot">最小ドット値</param>
        /// <param name="maxDot">最大ドット値</param>
        /// <returns>偶数ドットかつMinからMaxの間に収まった値</returns>
        public int PtToEvenDot(float pt, int minDot, int maxDot)
        {
            // The value is made even first and clamped afterwards, so an odd minDot or maxDot can
            // be returned unchanged. For example, a value that converts to 10 with minDot 11
            // returns 11.
            int dWk = PtToEvenDot(pt);
            if (dWk < minDot)
            {
                dWk = minDot;
            }
            else if (dWk > maxDot)
            {
                dWk = maxDot;
            }
            return dWk;
        }

        /// <summary>
        /// ミリメートルをピクセルに変換します
        /// </summary>
        /// <param name="mm">変換する値</param>
        /// <param name="dpi">モニタのDPI</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきピクセルに変換した値</returns>
        public float MmToPixel(float mm, float dpi, float zoom)
        {
            // The head density plays no part: 25.4 mm is one inch, so 25.4 mm at 96 DPI and zoom
            // 1.5 give 144 px.
            return mm * (dpi * zoom) / MmPerInch;
        }

        /// <summary>
        /// ミリメートルをピクセルに変換します
        /// </summary>
        /// <param name="mm">変換する値</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきピクセルに変換した値</returns>
        public PointF MmToPixel(PointF mm, Graphics g, float zoom)
        {
            PointF ret = new PointF();

            // Each axis uses its own DPI from g, as in the other Graphics overloads.
            ret.X = MmToPixel(mm.X, g.DpiX, zoom);
            ret.Y = MmToPixel(mm.Y, g.DpiY, zoom);

            return ret;
        }

        /// <summary>
        /// ミリメートルをピクセルに変換します
        /// </summary>
        /// <param name="mm">変換する値</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきピクセルに変換した値</returns>
        public SizeF MmToPixel(SizeF mm, Graphics g, float zoom)
        {
            SizeF ret = new SizeF();

            ret.Width = MmToPixel(mm.Width, g.DpiX, zoom);
            ret.Height = MmToPixel(mm.Height, g.DpiY, zoom);

            return ret;
        }

        /// <summary>
        /// ミリメートルをピクセルに変換します
        /// </summary>
        /// <param name="mm">変換する値</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきピクセルに変換した値</returns>
        public RectangleF MmToPixel(RectangleF mm, Graphics g, float zoom)
        {
            RectangleF ret = new RectangleF();

            ret.X = MmToPixel(mm.X, g.DpiX, zoom);
            ret.Y = MmToPixel(mm.Y, g.DpiY, zoom);
            ret.Width = MmToPixel(mm.Width, g.DpiX, zoom);
            ret.Height = MmToPixel(mm.Height, g.DpiY, zoom);

            return ret;
        }

        /// <summary>
        /// ピクセルをミリメートルに変換します
        /// </summary>
        /// <param name="pixel">変換する値</param>
        /// <param name="dpi">モニタのDPI</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきミリに変換した値</returns>
        public float PixelToMm(float pixel, float dpi, float zoom)
        {
            // The inverse of MmToPixel: 144 px at 96 DPI and zoom 1.5 give 25.4 mm. There is no
            // zero check on dpi*zoom, so a zero divisor gives infinity, or NaN for 0 pixels, as
            // float division does.
            return pixel * MmPerInch / (dpi * zoom);
        }

        /// <summary>
        /// ピクセルをミリメートルに変換します
        /// </summary>
        /// <param name="pixel">変換する値</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきミリに変換した値</returns>
        public PointF PixelToMm(PointF pixel, Graphics g, float zoom)
        {
            PointF ret = new PointF();

            // X pairs with DpiX and Y with DpiY.
            ret.X = PixelToMm(pixel.X, g.DpiX, zoom);
            ret.Y = PixelToMm(pixel.Y, g.DpiY, zoom);

            return ret;
        }

        /// <summary>
        /// ピクセルをミリメートルに変換します
        /// </summary>
        /// <param name="pixel">変換する値</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきミリに変換した値</returns>
        public SizeF PixelToMm(SizeF pixel, Graphics g, float zoom)
        {
            SizeF ret = new SizeF();

            ret.Width = PixelToMm(pixel.Width, g.DpiX, zoom);
            ret.Height = PixelToMm(pixel.Height, g.DpiY, zoom);

            return ret;
        }

        /// <summary>
        /// ピクセルをミリメートルに変換します
        /// </summary>
        /// <param name="pixel">変換する値</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきミリに変換した値</returns>
        public RectangleF PixelToMm(RectangleF pixel, Graphics g, float zoom)
        {
            RectangleF ret = new RectangleF();

            ret.X = PixelToMm(pixel.X, g.DpiX, zoom);
            ret.Y = PixelToMm(pixel.Y, g.DpiY, zoom);
            ret.Width = PixelToMm(pixel.Width, g.DpiX, zoom);
            ret.Height = PixelToMm(pixel.Height, g.DpiY, zoom);

            return ret;
        }

        /// <summary>
        /// ドットをインチに変換します
        /// </summary>
        /// <param name="dot">変換するドット</param>
        /// <returns>プリンタ基本情報に基づきインチに変換した値</returns>
        public float DotToInch(int dot)
        {
            // Goes through DotToMm, so a zero density gives 0 inches. At density 10, 254 dots give
            // 25.4 mm, which is 1 inch.
            float mm = DotToMm(dot);
            float inch = mm / MmPerInch;

            return inch;
        }

        /// <summary>
        /// ドットをインチに変換します
        /// </summary>
        /// <param name="dot">変換するドット</param>
        /// <returns>プリンタ基本情報に基づきインチに変換した値</returns>
        public PointF DotToInch(Point dot)
        {
            PointF ret = new PointF();
            ret.X = DotToInch(dot.X);
            ret.Y = DotToInch(dot.Y);
            return ret;
        }

        /// <summary>
        /// ドットをインチに変換します
        /// </summary>
        /// <param name="dot">変換するドット</param>
        /// <returns>プリンタ基本情報に基づきインチに変換した値</returns>
        public SizeF DotToInch(Size dot)
        {
            SizeF ret = new SizeF();
            // Width and height are converted plainly, with no minimum, like the DotToMm overloads.
            ret.Width = DotToInch(dot.Width);
            ret.Height = DotToInch(dot.Height);
            return ret;
        }

        /// <summary>
        /// ドットをインチに変換します
        /// </summary>
        /// <param name="dot">変換するドット</param>
        /// <returns>プリンタ基本情報に基づきインチに変換した値</returns>
        public RectangleF DotToInch(Rectangle dot)
        {
            RectangleF ret = new RectangleF();
            ret.X = DotToInch(dot.X);
            ret.Y = DotToInch(dot.Y);
            ret.Width = DotToInch(dot.Width);
            ret.Height = DotToInch(dot.Height);
            return ret;
        }

        /// <summary>
        /// インチをドットに変換します
        /// </summary>
        /// <param name="inch">変換する値</param>
        /// <returns>プリンタ基本情報に基づきドットに変換した値</returns>
        public int InchToDot(float inch)
        {
            // Inches become millimetres first, so MmToDot's rounding applies: at density 8, 0.5
            // inch is 12.7 mm, which gives 101.6 and rounds to 102 dots.
            float mm = inch * MmPerInch;
            int dot = MmToDot(mm);

            return dot;
        }

        /// <summary>
        /// インチをドットに変換します
        /// </summary>
        /// <param name="inch">変換する値</param>
        /// <returns>プリンタ基本情報に基づきドットに変換した値</returns>
        public Point InchToDot(PointF inch)
        {
            Point ret = new Point();
            ret.X = InchToDot(inch.X);
            ret.Y = InchToDot(inch.Y);
            return ret;
        }

        /// <summary>
        /// インチをドットに変換します
        /// </summary>
        /// <param name="inch">変換する値</param>
        /// <returns>プリンタ基本情報に基づきドットに変換した値</returns>
        public Size InchToDot(SizeF inch)
        {
            Size ret = new Size();

            ret.Width = InchToDot(inch.Width);
            // The same ±1 floor as the Size overload of MmToDot, applied after rounding. For
            // example, 0.001 inch at density 8 gives 0.2, which rounds to 0 and becomes 1.
            if (inch.Width > 0)
            {
                ret.Width = Math.Max(ret.Width, 1);
            }
            else if (inch.Width < 0)
            {
                ret.Width = Math.Min(ret.Width, -1);
            }

            ret.Height = InchToDot(inch.Height);
            if (inch.Height > 0)
            {
                ret.Height = Math.Max(ret.Height, 1);
            }
            else if (inch.Height < 0)
            {
                ret.Height = Math.Min(ret.Height, -1);
            }

            return ret;
        }

        /// <summary>
        /// インチをドットに変換します
        /// </summary>
        /// <param name="inch">変換する値</param>
        /// <returns>プリンタ基本情報に基づきドットに変換した値</returns>
        public Rectangle InchToDot(RectangleF inch)
        {
            Rectangle ret = new Rectangle();

            // Location is rounded plainly; only width and height are floored below.
            ret.X = InchToDot(inch.X);
            ret.Y = InchToDot(inch.Y);
            ret.Width = InchToDot(inch.Width);
            if (inch.Width > 0)
            {
                ret.Width = Math.Max(ret.Width, 1);
            }
            else if (inch.Width < 0)
            {
                ret.Width = Math.Min(ret.Width, -1);
            }

            ret.Height = InchToDot(inch.Height);
            if (inch.Height > 0)
            {
                ret.Height = Math.Max(ret.Height, 1);
            }
            else if (inch.Height < 0)
            {
                ret.Height = Math.Min(ret.Height, -1);
            }

            return ret;
        }

        /// <summary>
        /// ミリメーターをインチに変換します
        /// </summary>
        /// <param name="mm">変換する値</param>
        /// <returns>モニタ情報に基づきインチに変換した値</returns>
        public float MmToInch(float mm)
        {
            // A pure unit change that depends on neither the printer nor the display.
            return mm / MmPerInch;
        }

        /// <summary>
        /// ミリメーターをインチに変換します
        /// </summary>
        /// <param name="mm">変換する値</param>
        /// <returns>モニタ情報に基づきインチに変換した値</returns>
        public PointF MmToPixel(PointF mm)
        {
            // Despite the name and the lack of DPI and zoom parameters, the result is in inches:
            // each coordinate goes through MmToInch, so (25.4, 50.8) becomes (1, 2).
            PointF ret = new PointF();

            ret.X = MmToInch(mm.X);
            ret.Y = MmToInch(mm.Y);

            return ret;
        }

        /// <summary>
        /// ミリメーターをインチに変換します
        /// </summary>
        /// <param name="mm">変換する値</param>
        /// <returns>モニタ情報に基づきインチに変換した値</returns>
        public SizeF MmToInch(SizeF mm)
        {
            SizeF ret = new SizeF();

            // Each component is divided by 25.4 on its own, with no rounding.
            ret.Width = MmToInch(mm.Width);
            ret.Height = MmToInch(mm.Height);

            return ret;
        }

        /// <summary>
        /// ミリメーターをインチに変換します
        /// </summary>
        /// <param name="mm">変換する値</param>
        /// <returns>モニタ情報に基づきインチに変換した値</returns>
        public RectangleF MmToInch(RectangleF mm)
        {
            RectangleF ret = new RectangleF();

            ret.X = MmToInch(mm.X);
            ret.Y = MmToInch(mm.Y);
            ret.Width = MmToInch(mm.Width);
            ret.Height = MmToInch(mm.Height);

            return ret;
        }

        /// <summary>
        /// インチをミリメートルに変換します
        /// </summary>
        /// <param name="inch">変換するインチ値</param>
        /// <returns>プリンタ基本情報に基づきミリに変換した値</returns>
        public float InchToMm(float inch)
        {
            // The inverse of MmToInch apart from float rounding: 2 inches give 50.8 mm.
            return inch * MmPerInch;
        }

        /// <summary>
        /// インチをミリメートルに変換します
        /// </summary>
        /// <param name="inch">変換するインチ値</param>
        /// <returns>プリンタ基本情報に基づきミリに変換した値</returns>
        public PointF InchToMm(PointF inch)
        {
            PointF ret = new PointF();

            ret.X = InchToMm(inch.X);
            ret.Y = InchToMm(inch.Y);

            return ret;
        }

        /// <summary>
        /// インチをミリメートルに変換します
        /// </summary>
        /// <param name="inch">変換するインチ値</param>
        /// <returns>プリンタ基本情報に基づきミリに変換した値</returns>
        public SizeF InchToMm(SizeF inch)
        {
            SizeF ret = new SizeF();

            // Width and height are scaled independently.
            ret.Width = InchToMm(inch.Width);
            ret.Height = InchToMm(inch.Height);

            return ret;
        }

        /// <summary>
        /// インチをミリメートルに変換します
        /// </summary>
        /// <param name="inch">変換するインチ値</param>
        /// <returns>プリンタ基本情報に基づきミリに変換した値</returns>
        public RectangleF InchToMm(RectangleF inch)
        {
            RectangleF ret = new RectangleF();

            ret.X = InchToMm(inch.X);
            ret.Y = InchToMm(inch.Y);
            ret.Width = InchToMm(inch.Width);
            ret.Height = InchToMm(inch.Height);

            return ret;
        }

        /// <summary>
        /// インチをピクセルに変換します
        /// </summary>
        /// <param name="inch">変換する値</param>
        /// <param name="dpi">モニタのDPI</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきピクセルに変換した値</returns>
        public float InchToPixel(float inch, float dpi, float zoom)
        {
            // One inch spans dpi*zoom pixels, so 1.5 inches at 96 DPI and zoom 1 give 144 px.
            return inch * (dpi * zoom);
        }

        /// <summary>
        /// インチをピクセルに変換します
        /// </summary>
        /// <param name="inch">変換する値</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきピクセルに変換した値</returns>
        public PointF InchToPixel(PointF inch, Graphics g, float zoom)
        {
            PointF ret = new PointF();

            ret.X = InchToPixel(inch.X, g.DpiX, zoom);
            ret.Y = InchToPixel(inch.Y, g.DpiY, zoom);

            return ret;
        }

        /// <summary>
        /// インチをピクセルに変換します
        /// </summary>
        /// <param name="inch">変換する値</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきピクセルに変換した値</returns>
        public SizeF InchToPixel(SizeF inch, Graphics g, float zoom)
        {
            SizeF ret = new SizeF();

            // Width uses DpiX and Height uses DpiY.
            ret.Width = InchToPixel(inch.Width, g.DpiX, zoom);
            ret.Height = InchToPixel(inch.Height, g.DpiY, zoom);

            return ret;
        }

        /// <summary>
        /// インチをピクセルに変換します
        /// </summary>
        /// <param name="inch">変換する値</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきピクセルに変換した値</returns>
        public RectangleF InchToPixel(RectangleF inch, Graphics g, float zoom)
        {
            RectangleF ret = new RectangleF();

            ret.X = InchToPixel(inch.X, g.DpiX, zoom);
            ret.Y = InchToPixel(inch.Y, g.DpiY, zoom);
            ret.Width = InchToPixel(inch.Width, g.DpiX, zoom);
            ret.Height = InchToPixel(inch.Height, g.DpiY, zoom);

            return ret;
        }

        /// <summary>
        /// ピクセルをインチに変換します
        /// </summary>
        /// <param name="pixel">変換する値</param>
        /// <param name="dpi">モニタのDPI</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきインチに変換した値</returns>
        public float PixelToInch(float pixel, float dpi, float zoom)
        {
            // The inverse of InchToPixel, again with no zero check on dpi*zoom.
            return pixel / (dpi * zoom);
        }

        /// <summary>
        /// ピクセルをインチに変換します
        /// </summary>
        /// <param name="pixel">変換する値</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきインチに変換した値</returns>
        public PointF PixelToInch(PointF pixel, Graphics g, float zoom)
        {
            PointF ret = new PointF();

            ret.X = PixelToInch(pixel.X, g.DpiX, zoom);
            ret.Y = PixelToInch(pixel.Y, g.DpiY, zoom);

            return ret;
        }

        /// <summary>
        /// ピクセルをインチに変換します
        /// </summary>
        /// <param name="pixel">変換する値</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきインチに変換した値</returns>
        public SizeF PixelToInch(SizeF pixel, Graphics g, float zoom)
        {
            SizeF ret = new SizeF();

            // Width pairs with DpiX and Height with DpiY, as in every other Graphics overload.
            ret.Width = PixelToInch(pixel.Width, g.DpiX, zoom);
            ret.Height = PixelToInch(pixel.Height, g.DpiY, zoom);

            return ret;
        }

        /// <summary>
        /// ピクセルをインチに変換します
        /// </summary>
        /// <param name="pixel">変換する値</param>
        /// <param name="g">モニタのDPIを含むグラフィックス</param>
        /// <param name="zoom">倍率</param>
        /// <returns>モニタ情報に基づきインチに変換した値</returns>
        public RectangleF PixelToInch(RectangleF pixel, Graphics g, float zoom)
        {
            RectangleF ret = new RectangleF();

            ret.X = PixelToInch(pixel.X, g.DpiX, zoom);
            ret.Y = PixelToInch(pixel.Y, g.DpiY, zoom);
            ret.Width = PixelToInch(pixel.Width, g.DpiX, zoom);
            ret.Height = PixelToInch(pixel.Height, g.DpiY, zoom);

            return ret;
        }
    }
}
