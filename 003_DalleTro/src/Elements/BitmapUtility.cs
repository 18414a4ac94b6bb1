/*
 * Estimates how many bytes a Bitmap takes when saved in BMP format, usually without encoding the
 * image itself. Known pixel formats are mapped to bits per pixel. The header size for each format
 * is measured once by saving a 1x1 bitmap of that format and subtracting its padded row, and the
 * result is cached in a static dictionary. The estimate is that header plus the padded row size
 * times the height. If the format is unmapped or any step throws, a copy of the bitmap is saved as
 * BMP and the stream length is returned instead.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DalleTro.Elements
{
    public class BitmapUtility
    {
        /// <summary>
        /// Cache of measured BMP header bytes keyed by pixel format, filled on the first call for
        /// each format and shared by all later calls; entries are never removed.
        /// </summary>
        private static Dictionary<PixelFormat, long> mHeaderSize = new Dictionary<PixelFormat, long>();

        /// <summary>
        /// Gets the memory region size of a Bitmap
        /// </summary>
        public static long GetFileSize(Bitmap bitmap)
        {
            int bitPerPixel;
            long fileSize;

            PixelFormat format = bitmap.PixelFormat;
            switch (format)
            {
                case PixelFormat.Format16bppGrayScale:
                case PixelFormat.Format16bppArgb1555:
                case PixelFormat.Format16bppRgb555:
                case PixelFormat.Format16bppRgb565:
                    bitPerPixel = 16;
                    break;

                case PixelFormat.Format1bppIndexed:
                    bitPerPixel = 1;
                    break;

                case PixelFormat.Format24bppRgb:
                    bitPerPixel = 24;
                    break;
                    
                case PixelFormat.Format32bppArgb:
                case PixelFormat.Format32bppPArgb:
                case PixelFormat.Format32bppRgb:
                    bitPerPixel = 32;
                    break;

                case PixelFormat.Format48bppRgb:
                    bitPerPixel = 48;
                    break;

                case PixelFormat.Format4bppIndexed:
                    bitPerPixel = 4;
                    break;

                case PixelFormat.Format64bppArgb:
                case PixelFormat.Format64bppPArgb:
                    bitPerPixel = 64;
                    break;

                case PixelFormat.Format8bppIndexed:
                    bitPerPixel = 8;
                    break;

                case PixelFormat.Canonical:
                    bitPerPixel = 32;
                    break;

                // Any other format gets 0, which skips the arithmetic and sends the bitmap through
                // the full-save fallback below.
                default:
                    bitPerPixel = 0;
                    break;
            }

            if (bitPerPixel > 0)
            {
                try
                {
                    if (!mHeaderSize.ContainsKey(format))
                    {
                        Bitmap bmp = new Bitmap(1, 1, format);
                        try
                        {
                            MemoryStream m = new MemoryStream();
                            try
                            {
                                bmp.Save(m, System.Drawing.Imaging.ImageFormat.Bmp);

                                // Row size of the 1x1 probe, rounded up to whole 4-byte words
                                // because BMP rows are padded to 4 bytes; for example, 24 bpp
                                // gives n = 1, so 4 bytes are subtracted.
                                int n = bitPerPixel / 32;
                                if ((bitPerPixel % 32) > 0)
                                {
                                    n++;
                                }
                                // Everything left after removing that one row counts as header, so
                                // any color table saved for an indexed format is included in it.
                                mHeaderSize[format] = m.Length - (long)n * 4L;
                            }
                            finally
                            {
                                if (m != null)
                                {
                                    m.Dispose();
                                }
                            }
                        }
                        finally
                        {
                            if (bmp != null)
                            {
                                bmp.Dispose();
                            }
                        }
                    }

                    // Padded row length for the real width: at 24 bpp and width 10 there are 240
                    // bits, which is 7 words with a remainder, so 8 words or 32 bytes per row.
                    int bits = bitPerPixel * bitmap.Width;
                    int xByte = bits / 32;
                    if ((bits % 32) > 0)
                    {
                        xByte ++;
                    }

                    // Continuing the example above, a height of 5 gives the cached header plus 160
                    // bytes.
                    fileSize = mHeaderSize[format] + ((long)xByte * 4L * (long)bitmap.Height);
                }
                catch
                {
                    // A failure while probing or computing yields 0, so the fallback below
                    // measures the real encoding instead.
                    fileSize = 0;
                }
            }
            else
            {
                fileSize = 0;
            }

            // Fallback for unmapped formats and failed estimates; exceptions thrown here are not
            // caught and reach the caller.
            if (fileSize <= 0)
            {
                Bitmap bmp = new Bitmap(bitmap);
                try
                {
                    MemoryStream m = new MemoryStream();
                    try
                    {
                        bmp.Save(m, System.Drawing.Imaging.ImageFormat.Bmp);
                        fileSize = m.Length;
                    }
                    finally
                    {
                        if (m != null)
                        {
                            m.Dispose();
                        }
                    }
                }
                finally
                {
                    if (bmp != null)
                    {
                        bmp.Dispose();
                    }
                }
            }

            return fileSize;
        }
    }
}
