/*
 * Holds the currency-symbol list that is read from an XML file and selects one entry for bitmap
 * lookup. FilePath names the file. Items loads it once into a cached static instance and returns
 * read-only views; setting FilePath drops that cache. CurrencySymbolNo is 1-based, with 0 meaning
 * no selection, and GetFontBitmap uses it to pick an entry. CopyAllFiles and Upgrade copy or merge
 * the XML and its bitmap files from one root folder to another. For each LCD or font bitmap,
 * UpdateFont compares write timestamps with recorded install times to decide whether to copy it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using DalleTro.Files;
namespace DalleTro.Elements
{
    /// <summary>
    /// CurrencySymbol クラスの概要の説明です。
    /// </summary>
    public class CurrencySymbol
    {
        /// <summary>紙幣情報の最大数</summary>
        public const int MaxCurrencySymbol = 10;

        /// <summary>currencysymbol用ファイルからの相対パス</summary>
        public static string RelativeFilePath = @"CurrencySymbol\CurrencySymbol.xml";

        /// <summary>CurrencySymbolFileのフルパス</summary>
        private static string mFilePath = string.Empty;

        /// <summary>選ばれた紙幣情報No。0:未選択</summary>
        private static int mCurrencySymbolNo = 0;

        /// <summary>マスターファイルのインスタンス</summary>
        private static CurrencySymbol mCurrencySymbol = null;

        /// <summary>変更部を含めたCurrencySymbolFileのインスタンス</summary>
        private CurrencySymbolFile mCurrencySymbolFile;

        /// <summary>紙幣情報の配列</summary>
        private List<CurrencySymbolItem> mItems;

        /// <summary>インスタンスの初期化をします</summary>
        protected CurrencySymbol(CurrencySymbolFile file, string rootPath)
        {
            // One item is built per file entry in file order, so Items[n - 1] is the entry that
            // CurrencySymbolNo n selects.
            mCurrencySymbolFile = file;
            mItems = new List<CurrencySymbolItem>();
            foreach (CurrencySymbolFileItem itemInfo in file.Items)
            {
                CurrencySymbolItem item = new CurrencySymbolItem(itemInfo, rootPath);
                mItems.Add(item);
            }
        }

        /// <summary>CurrencySymbolFileのフルパスを設定/取得する。</summary>
        public static string FilePath
        {
            set
            {
                mFilePath = value;
                // Clearing the cache makes the next Items read load from the new path.
                mCurrencySymbol = null;
            }
            get
            {
                return mFilePath;
            }
        }

        /// <summary>選ばれた紙幣情報Noを設定/取得する。</summary>
        public static int CurrencySymbolNo
        {
            set
            {
                mCurrencySymbolNo = value;
                if (mCurrencySymbol != null)
                {
                    // Changing the selection releases the bitmaps of every loaded item; when
                    // nothing is loaded yet, there is nothing to release.
                    mCurrencySymbol.ReleaseBitmap();
                }
            }
            get
            {
                return mCurrencySymbolNo;
            }
        }

        /// <summary>紙幣情報のリストを取得する。</summary>
        public static IList<CurrencySymbolItem> Items
        {
            get
            {
                IList<CurrencySymbolItem> Result;
                // The file is loaded only while nothing is cached; if it does not exist, nothing
                // is cached and each later read checks again.
                if ((mCurrencySymbol == null) && (File.Exists(mFilePath)))
                {
                    CurrencySymbolFile file = CurrencySymbolFile.Open(mFilePath, true);
                    // The file is closed right after loading; the items built from it are kept in
                    // memory.
                    file.Close();
                    string RootPath = Path.GetDirectoryName(mFilePath);
                    mCurrencySymbol = new CurrencySymbol(file, RootPath);
                }

                // 空リストの場合のため、ListはそれぞれReadOnlyにする
                if (mCurrencySymbol == null)
                {
                    List<CurrencySymbolItem> Temp = new List<CurrencySymbolItem>();
                    // With no file loaded, callers get an empty read-only list instead of null, so
                    // they can enumerate without a check.
                    Result = Temp.AsReadOnly();
                }
                else
                {
                    // A read-only wrapper over the cached list lets callers read entries but not
                    // add or remove them.
                    Result = mCurrencySymbol.mItems.AsReadOnly();
                }

                return Result;
            }
        }

        /// <summary>
        /// CurrencySymbol.xmlとそのリストに指定されているファイルをコピーする。
        /// </summary>
        /// <param name="sourcePath">コピー元のCurrencySymbol.xmlのフルパス</param>
        /// <param name="destPath">コピー先のCurrencySymbol.xmlのフルパス</param>
        public static void CopyAllFiles(string sourcePath, string destPath)
        {
            string SourceDirectory = Path.GetDirectoryName(sourcePath);
            string DestDirectory = Path.GetDirectoryName(destPath);
            CurrencySymbolFile CurrenySymbol = CurrencySymbolFile.Open(sourcePath, true);
            // Each item's files are looked up in a folder named after the item under the source
            // root and copied to the same folder name under the destination root.
            foreach (CurrencySymbolFileItem TempItem in CurrenySymbol.Items)
            {
                string SourceFile = Path.Combine(SourceDirectory, TempItem.Name);
                string DestFile = Path.Combine(DestDirectory, TempItem.Name);
                CurrencySymbol.UpdateFont(TempItem, TempItem, SourceFile, DestFile);
            }
            CurrenySymbol.Close();
            // The XML itself is copied last and without overwrite, so File.Copy throws an
            // IOException if destPath already exists.
            File.Copy(sourcePath, destPath);
        }

        /// <summary>
        /// CurrencySymbol.xmlとそのリストに指定されているファイルを更新する。
        /// 更新元にあり、更新先にない紙幣情報は更新先に追加する。
        /// 更新先にあり、更新元にない紙幣情報は変更しない。
        /// </summary>
        /// <param name="sourcePath">アップデート元のCurrencySymbol.xmlのフルパス</param>
        /// <param name="destPath">アップデート先のCurrencySymbol.xmlのフルパス</param>
        public static void Upgrade(string sourcePath, string destPath)
        {
            string SourceDirectory = Path.GetDirectoryName(sourcePath);
            string DestDirectory = Path.GetDirectoryName(destPath);
            CurrencySymbolFile SourceCurrenySymbol =
                CurrencySymbolFile.Open(sourcePath, true);
            CurrencySymbolFile DestCurrenySymbol = CurrencySymbolFile.Open(destPath, false);
            foreach (CurrencySymbolFileItem SourceItemInfo in SourceCurrenySymbol.Items)
            {
                CurrencySymbolFileItem DestItemInfo = null;
                // Destination items are matched to source items by Name, and the first match is
                // used.
                foreach (CurrencySymbolFileItem Temp in DestCurrenySymbol.Items)
                {
                    if (SourceItemInfo.Name == Temp.Name)
                    {
                        DestItemInfo = Temp;
                        break;
                    }
                }
                // A missing item is added as a clone of the source item only while the destination
                // holds fewer than MaxCurrencySymbol (10) items. For example, with 10 destination
                // items, a new source item is skipped and none of its files are copied.
                if ((DestItemInfo == null) &&
                    (DestCurrenySymbol.Items.Count < MaxCurrencySymbol))
                {
                    DestItemInfo = (CurrencySymbolFileItem)SourceItemInfo.Clone();
                    DestCurrenySymbol.Items.Add(DestItemInfo);
                }
                if (DestItemInfo != null)
                {
                    string SourceFile = Path.Combine(
                        SourceDirectory, DestItemInfo.Name);
                    string DestFile = Path.Combine(DestDirectory, DestItemInfo.Name);
                    // Existing items are updated in place, so destination entries with no source
                    // counterpart are left untouched.
                    UpdateFont(SourceItemInfo, DestItemInfo, SourceFile, DestFile);
                }
            }

            // The merged destination list is saved once, after all source items are processed, and
            // then both files are closed.
            DestCurrenySymbol.Save();
            DestCurrenySymbol.Close();
            SourceCurrenySymbol.Close();
        }

        /// <summary>
        /// 紙幣の記号情報ファイルを更新する。
        /// </summary>
        /// <param name="sourceItem">コピー元の情報</param>
        /// <param name="destItem">コピー先の情報</param>
        /// <param name="sourceDirectory">コピー元のディレクトリ</param>
        /// <param name="destDirectory">コピー先のディレクトリ</param>
        public static void UpdateFont(CurrencySymbolFileItem sourceItem,
            CurrencySymbolFileItem destItem, string sourceDirectory, string destDirectory)
        {
            // The list of copied source paths lives only for this call; it stops one bitmap file
            // from being copied twice when several entries name it.
            List<string> CopyedFiles = new List<string>();
            {
                // LCDビットマップファイルのコピー
                string LcdBitmapFileName = sourceItem.LcdBitmapFileName;
                string SourceFile = Path.Combine(sourceDirectory, LcdBitmapFileName);
                string DestFile = Path.Combine(destDirectory, LcdBitmapFileName);
                if (File.Exists(SourceFile))
                {
                    bool IsUpdate = false;
                    // The source's current write time becomes the install time recorded on the
                    // destination item when a copy happens.
                    DateTime SourceLastWriteTimeUtc = File.GetLastWriteTimeUtc(SourceFile);
                    if (File.Exists(DestFile))
                    {
                        DateTime DestLastWriteTimeUtc = File.GetLastWriteTimeUtc(DestFile);
                        DateTime InstalledTimeUtc =
                            destItem.LcdBitmapInstalledTimeUtc;
                        bool IsChangedFileName =
                            destItem.LcdBitmapFileName != sourceItem.LcdBitmapFileName;
                        bool IsChangedInstalledTimeUtc =
                            destItem.LcdBitmapInstalledTimeUtc != SourceLastWriteTimeUtc;
                        // A destination edited after installation blocks the update. Example:
                        // recorded time T1 and source time T2 mean a change, and a destination
                        // file still stamped T1 is copied over, but one stamped T3 is kept. A
                        // recorded time of DateTime.MinValue never blocks.
                        bool IsUpdate2 = (InstalledTimeUtc != DateTime.MinValue) &&
                            (InstalledTimeUtc != DestLastWriteTimeUtc);
                        if ((IsChangedFileName || IsChangedInstalledTimeUtc) && (!(IsUpdate2)))
                        {
                            // ファイル名か更新日時が変わっていて、コピー先がインストール後に
                            // 変更されていない場合は更新する。
                            IsUpdate = true;
                        }
                    }
                    else
                    {
                        // A missing destination file is always copied, whatever install time is
                        // recorded.
                        IsUpdate = true;
                    }
                    if (IsUpdate)
                    {
                        destItem.LcdBitmapFileName = sourceItem.LcdBitmapFileName;
                        // Recording the source's write time lets the next run tell an unchanged
                        // source from a newer one.
                        destItem.LcdBitmapInstalledTimeUtc = SourceLastWriteTimeUtc;
                        // すでにコピー済みの場合はコピーしない
                        if (CopyedFiles.Contains(SourceFile) == false)
                        {
                            CopyedFiles.Add(SourceFile);
                            string folder = Path.GetDirectoryName(DestFile);
                            if (Directory.Exists(folder) == false)
                            {
                                // The destination folder is created on demand, because File.Copy
                                // does not create missing directories.
                                Directory.CreateDirectory(folder);
                            }
                            // Overwrite is allowed, since the checks above have already decided
                            // that the destination should be replaced.
                            File.Copy(SourceFile, DestFile, true);
                        }
                    }
                }
            }
            // フォント設定ファイルのコピー
            foreach (CurrencySymbolFileFontInfo SourceFontInfo in sourceItem.FontInfos)
            {
                CurrencySymbolFileFontInfo DestFontInfo = null;
                // Font entries are matched by both FontNo and FontSize, so the same number at
                // another size counts as a separate entry.
                foreach (CurrencySymbolFileFontInfo Temp in destItem.FontInfos)
                {
                    if ((Temp.FontNo == SourceFontInfo.FontNo) &&
                        (Temp.FontSize == SourceFontInfo.FontSize))
                    {
                        // フォント番号とサイズが同じものであれば、内容が違っても設定
                        // してある文字を残す
                        DestFontInfo = Temp;
                        break;
                    }
                }
                if (DestFontInfo == null)
                {
                    // An unmatched source font entry is cloned into the destination; the timestamp
                    // check below then decides whether its bitmap is copied.
                    DestFontInfo = (CurrencySymbolFileFontInfo)SourceFontInfo.Clone();
                    destItem.FontInfos.Add(DestFontInfo);
                }

                // フォント設定ファイルのコピー
                string BitmapFileName = SourceFontInfo.BitmapFileName;
                string SourceFile = Path.Combine(sourceDirectory, BitmapFileName);
                string DestFile = Path.Combine(destDirectory, BitmapFileName);
                if (File.Exists(SourceFile))
                {
                    bool IsUpdate = false;
                    DateTime SourceLastWriteTimeUtc = File.GetLastWriteTimeUtc(SourceFile);
                    if (File.Exists(DestFile))
                    {
                        DateTime DestLastWriteTimeUtc = File.GetLastWriteTimeUtc(DestFile);
                        DateTime InstalledTimeUtc = DestFontInfo.BitmapInstalledTimeUtc;
                        bool IsChangedFileName =
                            SourceFontInfo.BitmapFileName != DestFontInfo.BitmapFileName;
                        bool IsChangedInstalledTimeUtc =
                            DestFontInfo.BitmapInstalledTimeUtc != SourceLastWriteTimeUtc;
                        bool IsUpdate2 = (InstalledTimeUtc != DateTime.MinValue) &&
                            (InstalledTimeUtc != DestLastWriteTimeUtc);
                        // Same rule as for the LCD bitmap: copy when the name or the source time
                        // changed, unless the destination file was modified after its recorded
                        // install.
                        if ((IsChangedFileName || IsChangedInstalledTimeUtc) && (!(IsUpdate2)))
                        {
                            // ファイル名か更新日時が変わっていて、コピー先がインストール後に
                            // 変更されていない場合は更新する。
                            IsUpdate = true;
                        }
                    }
                    else
                    {
                        IsUpdate = true;
                    }
                    if (IsUpdate)
                    {
                        DestFontInfo.BitmapFileName = SourceFontInfo.BitmapFileName;
                        DestFontInfo.BitmapInstalledTimeUtc = SourceLastWriteTimeUtc;
                        // すでにコピー済みの場合はコピーしない
                        if (CopyedFiles.Contains(SourceFile) == false)
                        {
                            CopyedFiles.Add(SourceFile);
                            string folder = Path.GetDirectoryName(DestFile);
                            if (Directory.Exists(folder) == false)
                            {
                                Directory.CreateDirectory(folder);
                            }
                            File.Copy(SourceFile, DestFile, true);
                        }
                    }
                }
            }
            {
                // 不要なフォント情報を削除
                List<CurrencySymbolFileFontInfo> Temps =
                    new List<CurrencySymbolFileFontInfo>();
                // Entries whose FontSize is empty (width and height both 0) are collected first
                // and removed in a second loop, so the list is not changed while it is being
                // enumerated.
                foreach (CurrencySymbolFileFontInfo TempInfo in destItem.FontInfos)
                {
                    if (TempInfo.FontSize.IsEmpty)
                    {
                        Temps.Add(TempInfo);
                    }
                }
                foreach (CurrencySymbolFileFontInfo TempInfo in Temps)
                {
                    destItem.FontInfos.Remove(TempInfo);
                }
            }
        }

        /// <summary>
        /// 紙幣情報のビットマップを取得する。
        /// </summary>
        /// <param name="fontNo">1-</param>
        /// <param name="fontSize">フォントサイズ</param>
        /// <returns>キャプションに表示する画像。</returns>
        public static Bitmap GetFontBitmap(int fontNo, Size fontSize)
        {
            Bitmap Result;
            IList<CurrencySymbolItem> Items = CurrencySymbol.Items;
            // The selection is 1-based and must not exceed the item count. For example, No 2 with
            // three items uses Items[1], while No 0 or No 4 returns null.
            if (((mCurrencySymbolNo >= 1) && (Items.Count >= mCurrencySymbolNo)))
            {
                CurrencySymbolItem CurrencySymbolItem = Items[mCurrencySymbolNo - 1];
                Result = CurrencySymbolItem.GetFontBitmap(fontNo, fontSize);
            }
            else
            {
                Result = null;
            }

            return Result;
        }

        /// <summary>
        /// ビットマップを開放する。
        /// </summary>
        public void ReleaseBitmap()
        {
            // Only the items of this instance release their bitmaps; the list itself stays in
            // place.
            foreach (CurrencySymbolItem item in mItems)
            {
                item.DisposeBitmap();
            }
        }
    }
}
