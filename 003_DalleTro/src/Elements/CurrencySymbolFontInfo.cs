/*
 * Exposes one currency-symbol font entry taken from a CurrencySymbolFileFontInfo and resolves its
 * bitmap file name against a root path. The bitmap is loaded only when first asked for. GetBitmap
 * keeps the loaded Bitmap in mBitmap and DisposeBitmap releases it, so whoever owns the instance
 * uses the two as a pair.
 */
using System.IO;
using System.Drawing;
using DalleTro.Files;

namespace DalleTro.Elements
{
    public class CurrencySymbolFontInfo
    {
        private CurrencySymbolFileFontInfo mCurrencySymbolFileFontInfo = null;
        private string mRootPath = null;
        private Bitmap mBitmap = null;

        public CurrencySymbolFontInfo(
            CurrencySymbolFileFontInfo currencySymbolFileFontInfo, string rootPath)
        {
            mCurrencySymbolFileFontInfo = currencySymbolFileFontInfo;
            mRootPath = rootPath;
        }

        public int FontNo
        {
            get { return mCurrencySymbolFileFontInfo.FontNo; }
        }

        public Size FontSize
        {
            get { return mCurrencySymbolFileFontInfo.FontSize; }
        }

        public string BitmapFilePath
        {
            get { return Path.Combine(mRootPath, mCurrencySymbolFileFontInfo.BitmapFileName); }
        }

        public Bitmap GetBitmap()
        {
            // The bitmap is loaded only once. If the file is missing, the method returns null and
            // leaves the cache empty, so the next call checks the disk again.
            if (mBitmap == null)
            {
                string bitmapFilePath = BitmapFilePath;
                if (File.Exists(bitmapFilePath))
                {
                    mBitmap = new Bitmap(bitmapFilePath);
                }
            }
            return mBitmap;
        }

        public void DisposeBitmap()
        {
            if (mBitmap != null)
            {
                mBitmap.Dispose();
                // Clearing the field lets a later GetBitmap reload from the file instead of
                // handing back a disposed bitmap.
                mBitmap = null;
            }
        }
    }
}
