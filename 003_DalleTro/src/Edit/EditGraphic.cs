/*
 * Turns a bitmap, or a rectangle of one, into a 1-bit byte buffer in which each byte holds eight
 * horizontal pixels, the leftmost in the top bit, with dark pixels set. Each constructor picks the
 * source image and rectangle, then calls GetCommandData. That method fills the buffer and reports,
 * through its out parameter, how many bytes wide and how many 8-row bands tall the result is; both
 * values are kept for the read-only properties. The layout-graphic constructor first scales the
 * image by the item's zoom, and the extended-character constructor asks for an unpadded row count.
 */
using System;
using System.Drawing;
using DalleTro.Elements;
using DalleTro.Files;

namespace DalleTro.Edit
{
    public class EditGraphic
    {
        private Rectangle mDrawingRectangle;
        private Size mByteSize;
        private byte[] mData;

        /// <summary>
        /// Only Direct and Project graphics are accepted; any other type throws. A null current
        /// graphic gives an empty rectangle and therefore an empty buffer with a zero byte size.
        /// </summary>
        public EditGraphic(LayoutItemGraphic graphic)
        {
            switch (graphic.Type)
            {
                case GraphicTypes.Direct:
                case GraphicTypes.Project:
                    Bitmap bitmap, transed;
                    bitmap = graphic.CurrentGraphic;
                    if (bitmap == null)
                    {
                        transed = null;
                    }
                    else
                    {
                        // Scales by the zoom factors and rounds halves away from zero, so a
                        // 25-pixel width at zoom 1.5 gives 37.5 and becomes 38.
                        int width = (int)Math.Round(bitmap.Width * graphic.HorizontalZoomReal,
                            0, MidpointRounding.AwayFromZero);
                        int height = (int)Math.Round(bitmap.Height * graphic.VerticalZoomReal,
                            0, MidpointRounding.AwayFromZero);
                        Size size = new Size(width, height);
                        // The Bitmap(Image, Size) constructor resamples the image to the scaled
                        // size, and the rectangle then covers the whole scaled image.
                        transed = new Bitmap(bitmap, size);
                    }
                    if (transed == null)
                    {
                        mDrawingRectangle = Rectangle.Empty;
                    }
                    else
                    {
                        mDrawingRectangle = new Rectangle(0, 0, transed.Width, transed.Height);
                    }
                    mData = GetCommandData(transed, mDrawingRectangle, out mByteSize, false);
                    break;
                default:
                    throw new InvalidOperationException(Language.ErrorMessage.EditDataTypeError);
            }
        }

        /// <summary>
        /// The rectangle is in bitmap coordinates; only its pixels are packed, and the output
        /// starts at its top-left corner.
        /// </summary>
        public EditGraphic(Bitmap bitmap, Rectangle rectangle)
        {
            mDrawingRectangle = rectangle;
            mData = GetCommandData(bitmap, rectangle, out mByteSize, false);
        }

        public EditGraphic(EditExCharInfo exCharInfo)
        {
            Bitmap bitmap = exCharInfo.Bitmap;
            mDrawingRectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            // With exChar true the buffer holds exactly one byte row per pixel row, with no
            // padding to a multiple of eight rows.
            mData = GetCommandData(bitmap, mDrawingRectangle, out mByteSize, true);
        }

        public Rectangle DrawingRectangle
        {
            get { return mDrawingRectangle; }
        }

        public Size ByteSize
        {
            get { return mByteSize; }
        }

        public byte[] Data
        {
            get { return mData; }
        }

        public static byte[] GetCommandData(Bitmap bitmap, Rectangle rect, out Size byteSize, bool exChar)
        {
            byteSize = new Size();
            // Width and height are rounded up to whole bytes, so a 10-pixel width gives 2 bytes
            // per row.
            byteSize.Width = rect.Width / 8; //GetColumn
            if (rect.Width % 8 > 0)
            {
                byteSize.Width += 1;
            }
            byteSize.Height = rect.Height / 8; //GetRow
            if (rect.Height % 8 > 0)
            {
                byteSize.Height += 1;
            }
            byte[] buf;
            if (exChar)
            {
                buf = new byte[byteSize.Width * rect.Height];
            }
            else
            {
                // Rows are padded to full 8-row bands, so a 10-row rectangle yields 2 bands and 16
                // rows, the last 6 left as zero.
                buf = new byte[byteSize.Width * byteSize.Height * 8];
            }
            buf.Initialize();
            // A null bitmap returns the zero-filled buffer unchanged.
            if (bitmap != null)
            {
                // Pixels are read from the thresholded copy, not from the input bitmap.
                Bitmap convertBitmap = Bitmap2.TransformFormat(bitmap, Bitmap2.BinarizationMethodTypes.Threshold);
                using (Bitmap2 bitmap2 = new Bitmap2(convertBitmap))
                {
                    for (int y = rect.Y; y < rect.Bottom; y++)
                    {
                        int x;
                        for (x = rect.X; x < rect.Right; )
                        {
                            byte a = 0x00;
                            int i;
                            Color pixel;
                            int lightness;
                            // Each pass shifts the byte left, then sets bit 0 for a dark pixel, so
                            // the first pixel ends in the top bit; past the right edge only the
                            // shift happens, leaving zero padding bits.
                            for (i = 0; i < 8; i++)
                            {
                                a <<= 1;
                                if (x < rect.Right)
                                {
                                    pixel = bitmap2.GetPixel(x, y);
                                    lightness = Bitmap2.GetLightness(pixel);
                                    if (lightness < 128)
                                    {
                                        a |= 0x01;
                                    }
                                }
                                x++;
                            }
                            // After eight steps byteX is a multiple of 8, so byteX / 8 - 1 indexes
                            // the byte just filled; with a 10-wide rectangle the second chunk ends
                            // at byteX 16 and writes byte 1 of the row, holding pixels 8 and 9 in
                            // bits 7 and 6.
                            int byteX = x - rect.X;
                            int byteY = y - rect.Y;
                            buf[byteY * byteSize.Width + (byteX / 8) - 1] = a;
                        }
                    }
                }
            }
            return buf;
        }
    }
}
