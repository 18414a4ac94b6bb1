/*
 * Wraps one currency symbol entry from the symbol file and loads its bitmaps lazily from a folder
 * named after the entry under a root path. One font info is built per font entry, all pointing at
 * that folder. Changing Name renames the underlying entry, releases cached bitmaps and rebuilds
 * the font infos for the new folder. The LCD bitmap is cached from its first successful load until
 * DisposeBitmap; font bitmaps are looked up by font number and size and delegated to the matching
 * font info.
 */
using System.Collections.Generic;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;

namespace DalleTro.Elements
{
    /// <summary>
    /// 通貨記号項目
    /// </summary>
    public class CurrencySymbolItem
    {
        /// <summary>通貨記号ファイル項目</summary>
        private CurrencySymbolFileItem mCurrencySymbolFileItem;
        /// <summary>ファイル格納場所ルートパス</summary>
        private string mRootPath;
        /// <summary>フォント情報</summary>
        private List<CurrencySymbolFontInfo> mFontInfos;
        /// <summary>ＬＣＤ</summary>
        private Bitmap mLcdBitmap;



        /// <summary>コンストラクタ</summary>
        public CurrencySymbolItem(CurrencySymbolFileItem currencySymbolFileItem, string rootPath)
        {
            this.mCurrencySymbolFileItem = currencySymbolFileItem;
            this.mRootPath = rootPath;
            this.mFontInfos = new List<CurrencySymbolFontInfo>();
            // Every font info gets the same folder, rootPath combined with the entry name, which
            // is why a rename must rebuild the list as the Name setter does.
            foreach (CurrencySymbolFileFontInfo fileFontInfo in currencySymbolFileItem.FontInfos)
            {
                string directoryName = Path.Combine(rootPath, currencySymbolFileItem.Name);
                this.mFontInfos.Add(new CurrencySymbolFontInfo(fileFontInfo, directoryName));
            }
        }

        /// <summary>名称</summary>
        public string Name
        {
            get
            {
                return this.mCurrencySymbolFileItem.Name;
            }
            set
            {
                // The new name is written into the shared file entry first, so the folder below
                // and later LCD loads use it; bitmaps are released before the list is cleared so
                // the old font infos free their images before being dropped.
                this.mCurrencySymbolFileItem.Name = value;
                this.DisposeBitmap();
                this.mFontInfos.Clear();
                string directoryName = Path.Combine(this.mRootPath, value);
                foreach (CurrencySymbolFileFontInfo fileFontInfo in this.mCurrencySymbolFileItem.FontInfos)
                {
                    this.mFontInfos.Add(new CurrencySymbolFontInfo(fileFontInfo, directoryName));
                }
            }
        }

        /// <summary>プレインストールフラグ</summary>
        public bool Preinstalled
        {
            get
            {
                return this.mCurrencySymbolFileItem.Preinstalled;
            }
        }

        /// <summary>フォント情報</summary>
        public IList<CurrencySymbolFontInfo> FontInfos
        {
            get
            {
                return this.mFontInfos;
            }
        }

        /// <summary>ＬＣＤ用のビットマップオブジェクトを取得する</summary>
        /// <returns>非依存ビットマップオブジェクト</returns>
        public Bitmap GetLcdBitmap()
        {
            // The file is looked up only while nothing is cached; if it is missing, null is
            // returned and the lookup repeats on the next call. The returned Bitmap is the cached
            // instance, so DisposeBitmap or a Name change disposes it.
            if (this.mLcdBitmap == null)
            {
                string subdir = Path.Combine(this.mRootPath, this.Name);
                string path = Path.Combine(subdir, this.mCurrencySymbolFileItem.LcdBitmapFileName);
                if (File.Exists(path))
                {
                    this.mLcdBitmap = new Bitmap(path);
                }
            }
            return this.mLcdBitmap;
        }

        /// <summary>フォント用のビットマップオブジェクトを取得する</summary>
        /// <param name="fontNo">フォント番号</param>
        /// <param name="fontSize">フォントのドット数</param>
        /// <returns>非依存ビットマップオブジェクト</returns>
        public Bitmap GetFontBitmap(int fontNo, Size fontSize)
        {
            Bitmap bitmap = null;
            foreach (CurrencySymbolFontInfo fontInfo in this.mFontInfos)
            {
                // The first font info whose number and dot size both match is used; null is
                // returned when none matches.
                if (fontInfo.FontNo == fontNo && fontSize == fontInfo.FontSize)
                {
                    bitmap = fontInfo.GetBitmap();
                    break;
                }
            }
            return bitmap;
        }

        /// <summary>ビットマップの蓄積を削除する</summary>
        public void DisposeBitmap()
        {
            // After this, GetLcdBitmap reloads from disk on its next call.
            if (this.mLcdBitmap != null)
            {
                this.mLcdBitmap.Dispose();
                this.mLcdBitmap = null;
            }
            foreach (CurrencySymbolFontInfo fontInfo in this.mFontInfos)
            {
                fontInfo.DisposeBitmap();
            }
        }
    }
}
