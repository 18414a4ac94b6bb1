/*
 * Holds the extra-character bitmap items for one folder of a project archive, with each item being
 * one image of a given size. The path-taking constructor fills the list by scanning that folder
 * through the project finder's archive, and later items come from CreateExChar or AddItem. Save
 * and SaveAs write each item under a name made of a base name plus a "(WxH)" size suffix, inside
 * the folder held in RelativePath. ChangeFileName moves that folder and renames every item's file
 * while keeping each size suffix. The project finder is shared with the items and is handed down
 * to them whenever it is replaced.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;

namespace DalleTro.Elements
{
    [Serializable]
    public class ExChar : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// Items in load or insertion order. GetItem returns the first one that matches, so when
        /// two items share a size the earlier one wins.
        /// </summary>
        private List<ExCharItem> mExCharItems;
        /// <summary>
        /// The folder of the items inside the project. An empty value makes IsSaved false and makes
        /// ChangeFileName do nothing.
        /// </summary>
        private string mRelativePath;

        /// <summary>
        /// Kept out of serialization, so after deserialization it holds null until the
        /// ProjectFinder setter is used, which also passes the finder to each item.
        /// </summary>
        [NonSerialized]
        private DalleTro.Finder.ProjectItemFinder mProjectFinder;

        /// <summary>
        /// Creates an empty set with no folder. Items are added later with CreateExChar or AddItem,
        /// and a folder is set by SaveAs or RelativePath.
        /// </summary>
        public ExChar(DalleTro.Finder.ProjectItemFinder projectFinder)
        {
            mExCharItems = new List<ExCharItem>();
            mRelativePath = string.Empty;
            mProjectFinder = projectFinder;
        }

        /// <summary>
        /// 指定したプロジェクトファイルと、指定した相対パスに一致する外字ファイルを読み込みます。
        /// 相対パスはプロジェクトのルートディレクトリからの相対パスまたはプロジェクトのルートディレクトリと同一の場合はnullを指定します。
        /// </summary>
        /// <param name="relativePath">外字フォルダからの相対パス</param>
        /// <param name="projectFinder">プロジェクト付加情報</param>
        public ExChar(string relativePath, DalleTro.Finder.ProjectItemFinder projectFinder)
        {
            mExCharItems = new List<ExCharItem>();
            mRelativePath = relativePath;
            mProjectFinder = projectFinder;
            DalleTro.Files.ProjectArchive projectArchive = projectFinder.ProjectArchive;
            PathUtils paths = PathUtils.Default;
            // Loads every file in the folder's top level that has one of the readable extensions.
            // Each file becomes one item, and an extension listed twice is searched once.
            foreach (string extension in new HashSet<string>(paths.ReadableExCharExtensions, StringComparer.OrdinalIgnoreCase))
            {
                string[] exCharPaths = projectArchive.GetFiles(relativePath, extension, System.IO.SearchOption.TopDirectoryOnly);
                foreach (string exCharPath in exCharPaths)
                {
                    // Each item gets the same finder, along with the archive the file was found
                    // in.
                    ExCharItem exCharItem = new ExCharItem(exCharPath, projectFinder, projectFinder.ProjectArchive);
                    mExCharItems.Add(exCharItem);
                }
            }
        }

        /// <summary>
        /// このオブジェクトのコピーを作成します。
        /// </summary>
        /// <returns>このインスタンスの複製</returns>
        public object Clone()
        {
            // MemberwiseClone(false) copies the fields without the remoting identity, so the copy
            // shares the project finder. The item list is then replaced by a new list of cloned
            // items, so changing the copy's items does not touch the original's.
            ExChar ret = (ExChar)this.MemberwiseClone(false);
            if (this.mExCharItems != null)
            {
                ret.mExCharItems = new List<ExCharItem>();
                for (int i = 0; i < this.mExCharItems.Count; ++i)
                {
                    // Null entries stay null at the same position, so indexes in the copy match
                    // the original.
                    if (mExCharItems[i] == null)
                        ret.mExCharItems.Add(null);
                    else
                        ret.mExCharItems.Add((ExCharItem)this.mExCharItems[i].Clone());
                }
            }
            // The copy starts without a folder, so it reports IsSaved false until a folder is set
            // through RelativePath or SaveAs.
            ret.mRelativePath = string.Empty;
            return ret;
        }

        /// <summary>
        /// 相対パスを取得または設定します。
        /// </summary>
        public string RelativePath
        {
            get { return mRelativePath; }
            set { mRelativePath = value; }
        }

        /// <summary>
        /// プロジェクト付加情報クラスのインスタンスを取得または設定します。
        /// </summary>
        public DalleTro.Finder.ProjectItemFinder ProjectFinder
        {
            get
            {
                return mProjectFinder;
            }
            set
            {
                // Every existing item receives the new finder too, so the container and its items
                // keep using the same project.
                mProjectFinder = value;
                foreach (ExCharItem item in mExCharItems)
                {
                    item.ProjectFinder = value;
                }
            }
        }

        /// <summary>
        /// パスが指定されている場合trueを返します。
        /// </summary>
        public bool IsSaved
        {
            get { return !string.IsNullOrEmpty(mRelativePath); }
        }

        /// <summary>
        /// すべての全環境依存外字場所情報の情報を取得します。
        /// </summary>
        public IList<ExCharItem> Items
        {
            get
            {
                // This is a read-only view of the live list. Callers see later additions, but
                // changes must go through AddItem, CreateExChar or Remove.
                return mExCharItems.AsReadOnly();
            }
        }

        /// <summary>
        /// 指定したサイズの全環境依存外字場所情報を作成します。相対パスはnullになっています。
        /// </summary>
        /// <param name="size">全環境依存外字場所情報のサイズ</param>
        /// <returns>指定して作成した外字情報</returns>
        public ExCharItem CreateExChar(Size size)
        {
            // The new item has no file yet, so Save will name it from its size and write it under
            // RelativePath.
            ExCharItem exChar = new ExCharItem(size, mProjectFinder);
            mExCharItems.Add(exChar);
            return exChar;
        }

        /// <summary>
        /// 全て環境依存外字情報の情報を消去します。
        /// </summary>
        public void Remove()
        {
            // Remove is called on every item first and the list is emptied afterwards, so items
            // added later start a fresh set.
            foreach (ExCharItem exChar in mExCharItems)
            {
                exChar.Remove();
            }
            mExCharItems.Clear();
        }

        /// <summary>
        /// 指定したサイズと一致する外字場所情報ファイルを返します。見つからない場合はnullを返します。
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public ExCharItem GetItem(Size size)
        {
            ExCharItem item = null;
            foreach (ExCharItem exChar in mExCharItems)
            {
                // The bitmap's pixel size must match exactly. For example, a 24x24 request does
                // not match a 24x25 bitmap, and the result is then null.
                if (exChar.Bitmap.Size == size)
                {
                    item = exChar;
                    break;
                }
            }
            return item;
        }

        /// <summary>
        /// 環境依存文字を登録します。
        /// </summary>
        /// <param name="item"></param>
        public void AddItem(ExCharItem item)
        {
            mExCharItems.Add(item);
        }

        /// <summary>
        /// すべての外字を既知のファイル名のまま上書き保存します。
        /// </summary>
        /// <param name="exCharName">ファイル名</param>
        public void Save(string exCharName)
        {
            foreach (ExCharItem exChar in mExCharItems)
            {
                // Items that already have a file are written back in place. Only new items get a
                // generated name, so exCharName affects only those.
                if (exChar.IsSaved)
                {
                    exChar.Save();
                }
                else
                {
                    // The extension depends on whether the project is a preset table project. For
                    // example, base name "A", a 32x32 bitmap and extension E give "A(32x32)"
                    // followed by E, combined with RelativePath.
                    string extension = PathUtils.Default.ExCharExtension(mProjectFinder.IsPresetTableProject);
                    string exCharFileName = GetExCharFileName(exCharName, exChar.Bitmap.Size,extension);
                    string fullExCharFileName = System.IO.Path.Combine(mRelativePath, exCharFileName);
                    exChar.SaveAs(fullExCharFileName);
                }
            }
        }

        /// <summary>
        /// すべての外字を既知のファイル名のフォルダ位置に保存します。
        /// ファイル名はサイズだけが異なるものに変更されます。
        /// </summary>
        public void SaveAs(string relativePath, string exCharName)
        {
            // The folder is set before the loop, so the set reports IsSaved even when it has no
            // items. Unlike Save, every item is renamed here, including items already saved.
            mRelativePath = relativePath;
            foreach (ExCharItem exChar in mExCharItems)
            {
                string exCharFileName = GetExCharFileName(exCharName, exChar.Bitmap.Size, PathUtils.Default.ExCharExtension(mProjectFinder.IsPresetTableProject));
                string fullExCharFileName = Path.Combine(mRelativePath, exCharFileName);
                exChar.SaveAs(fullExCharFileName);
            }
        }

        /// <summary>
        /// 指定したサイズの外字ファイルの名称を生成します。
        /// </summary>
        /// <param name="exCharName"></param>
        /// <param name="size"></param>
        /// <param name="extension"></param>
        /// <returns></returns>
        public static string GetExCharFileName(string exCharName, Size size, string extension)
        {
            // Example: "A", a 16x24 size and extension ".e" give "A(16x24).e".
            string ret = exCharName;
            ret += GetFileNameSuffix(size);
            ret += extension;
            return ret;
        }

        /// <summary>
        /// 指定したサイズの外字ファイル名の接尾辞を生成します。
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public static string GetFileNameSuffix(Size size)
        {
            // Invariant culture with format "D" gives plain digits whatever the user's locale, so
            // a width of 1200 gives "1200" with no group separator.
            string width = size.Width.ToString("D", System.Globalization.CultureInfo.InvariantCulture);
            string height = size.Height.ToString("D", System.Globalization.CultureInfo.InvariantCulture);
            string ret = "(" + width + "x" + height + ")";
            return ret;
        }

        /// <summary>
        /// 現在のファイル名を変更します。
        /// </summary>
        /// <param name="newDirectoryName"> 新しいフォルダの名前。またはnull</param>
        /// <param name="newName">ファイル名</param>
        /// <param name="newExtension">拡張子</param>
        /// <param name="delayed">Projectへの反映を遅らせる場合はtrue</param>
        public void ChangeFileName(string newDirectoryName, string newName, string newExtension, bool delayed)
        {
            string oldRelativePath = RelativePath;
            // A set that was never saved has no folder to rename, so nothing changes, including
            // its items.
            if (string.IsNullOrEmpty(oldRelativePath))
            {
                return;
            }

            // With a null folder name the folder stays where it is, and only the file names or
            // extensions of the items change.
            string newRelativeDirectoryPath = MakeRelativeDirectoryPath(oldRelativePath, newDirectoryName);

            foreach (ExCharItem item in mExCharItems)
            {
                // Each item keeps its own size suffix, so after renaming the files still differ
                // only by size.
                string newRelativePath = MakeRelativePath(item.RelativePath, newRelativeDirectoryPath, newName, newExtension);
                item.ChangeFileName(newRelativePath, delayed);
            }
            // The folder path is updated only after every item has been renamed. If an item
            // throws, RelativePath still holds the old folder.
            RelativePath = newRelativeDirectoryPath;
        }

        /// <summary>
        /// 新しい相対パスを作成します
        /// </summary>
        /// <param name="oldRelativePath">元のフォルダの相対パス</param>
        /// <param name="newDirectoryName">新しいフォルダの名前。またはnull</param>
        /// <returns></returns>
        public static string MakeRelativeDirectoryPath(string oldRelativePath, string newDirectoryName)
        {
            string newRelativeDirectoryPath;
            if (newDirectoryName == null)
                newRelativeDirectoryPath = oldRelativePath;
            else
            {
                // Only the last segment is replaced. For example, "fonts\old" with "new" gives
                // "fonts\new".
                string relativeDirectoryPath = Path.GetDirectoryName(oldRelativePath);
                newRelativeDirectoryPath = Path.Combine(relativeDirectoryPath, newDirectoryName);
            }

            return newRelativeDirectoryPath;
        }

        /// <summary>
        /// 新しい相対パスを作成します
        /// </summary>
        /// <param name="oldRelativePath">元の拡張子含むファイル名</param>
        /// <param name="newRelativeDirectoryPath">新しいディレクトリの相対パス</param>
        /// <param name="newExCharName">新しいファイル名</param>
        /// <param name="newExtension">新しい拡張子</param>
        /// <returns></returns>
        public static string MakeRelativePath(string oldRelativePath, string newRelativeDirectoryPath, string newExCharName, string newExtension)
        {

            string directoryName;
            string tmpName;
            string exCharName;
            string suffix;
            string extension;

            // ファイル名をx, サイズを(Nxmのように分離する。
            string oldBaseName = Path.GetFileNameWithoutExtension(oldRelativePath);
            // The last "(" is used, so a base name that contains parentheses keeps them:
            // "A(1)(16x16)" splits into "A(1)" and "(16x16)". Any name that ends in a
            // parenthesised part is split this way, so "B(1)" becomes base "B" with suffix "(1)".
            int index = oldBaseName.LastIndexOf('(');

            if (index >= 0 && oldBaseName.EndsWith(")", StringComparison.Ordinal))
            {
                tmpName = oldBaseName.Substring(0, index);
                suffix = oldBaseName.Substring(index);
            }
            else
            {
                tmpName = oldBaseName;
                suffix = string.Empty;
            }

            // Each null argument keeps the old part. For example, old "f\A(16x16).x" with new
            // folder "g", a null name and a null extension gives "g\A(16x16).x".
            if (newRelativeDirectoryPath == null)
                directoryName = Path.GetDirectoryName(oldRelativePath);
            else
                directoryName = newRelativeDirectoryPath;

            if (newExCharName == null)
                exCharName = tmpName;
            else
                exCharName = newExCharName;

            if (newExtension == null)
                extension = Path.GetExtension(oldRelativePath);
            else
                extension = newExtension;

            string newRelativePath = Path.Combine(directoryName, exCharName + suffix + extension);
            return newRelativePath;
        }
    }
}
