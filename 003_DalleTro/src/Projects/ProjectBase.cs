/*
 * Defines the shared base for project items and the property-grid converters that build the
 * drop-down lists for some of their string properties. `ProjectBase` holds the item's
 * `ProjectItemFinder`, its own read-only flag and its changed flag, and it merges these with the
 * finder's project-wide flags into `ReadOnly`, `IsBelongingToOtherApp` and `IsEnabledName`. Each
 * converter reads the `ProjectLayout` under edit from the descriptor context. It then walks either
 * that layout's fields or the finder's category tree to list the allowed values, always with an
 * empty entry first. The two file-name helpers let subclasses strip a numbered prefix and
 * rename-then-save while treating a cancelled rename as a no-op.
 */
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.Language;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalleTro.Projects
{
    /// <summary>
    /// A `WarningException` raised for a search-barcode duplication case; the three message
    /// constructors pass straight to the base, and the serialization one lets it cross
    /// serialization boundaries.
    /// </summary>
    public class SearchBarcodeDuplicationException : System.ComponentModel.WarningException
    {
        /// <summary>
        /// With no message, the text comes from `ErrorMessage.NotSupportedFile`.
        /// </summary>
        public SearchBarcodeDuplicationException()
            : base(ErrorMessage.NotSupportedFile)
        {
        }

        public SearchBarcodeDuplicationException(string message)
            : base(message)
        {
        }

        public SearchBarcodeDuplicationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SearchBarcodeDuplicationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    #region コードビジュアルプロパティのコンバート

    class SearchBarcodeFieldNameConverter : StringConverter
    {
        /// <summary>
        /// The first entry is always the empty string, so "no field" can be chosen. With a loaded
        /// layout, the list holds every user field that has search barcode enabled, plus the
        /// currently chosen field even if it no longer has it enabled. With no layout, only the
        /// current non-empty value is added, so the grid can still show it.
        /// </summary>
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Any context that is not a `ProjectLayout`, or a null context, yields an empty list.
            ProjectLayout prjlayout = context == null ? null : context.Instance as ProjectLayout;
            var values = new List<string>();

            if (prjlayout != null)
            {
                values.Add(string.Empty);
                DalleTro.Elements.Layout layout = prjlayout.LayoutReference;
                string searchBarcodeFieldName = prjlayout.SearchBarcodeFieldName;
                if (layout == null)
                {
                    if (!string.IsNullOrEmpty(searchBarcodeFieldName))
                    {
                        values.Add(searchBarcodeFieldName);
                    }
                }
                else
                {
                    foreach (DalleTro.Elements.LayoutItem item in layout.UserItems)
                    {
                        var field = item as DalleTro.Elements.LayoutItemField;
                        if (field != null)
                        {
                            // Keeping the current name here stops an exclusive list from rejecting
                            // the value the layout already holds.
                            if (field.IsEnabledSearchBarcode || field.Name == searchBarcodeFieldName)
                            {
                                values.Add(field.Name);
                            }
                        }
                    }
                }
            }

            return new System.ComponentModel.TypeConverter.StandardValuesCollection(values);
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive means the grid only accepts a value from this list, not free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    class CategoryNameLargeConverter : StringConverter
    {
        /// <summary>
        /// Lists the names of all top-level categories in the finder, after the empty entry. The
        /// current `CategoryLarge` is then appended when it is missing, so a value that no longer
        /// matches a category still shows.
        /// </summary>
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            ProjectLayout prjlayout = context == null ? null : context.Instance as ProjectLayout;
            var values = new List<string>();

            if (prjlayout != null)
            {
                values.Add(string.Empty);
                ProjectItemFinder finder = prjlayout.ProjectFinder;
                if (finder != null)
                {
                    foreach (ProjectCategory category in finder.Categories)
                    {
                        values.Add(category.Name);
                    }
                }
                {
                    // This bare block runs whether or not a finder exists. When the current value
                    // is empty it is already present, so nothing is added.
                    string categoryLarge = prjlayout.CategoryLarge;
                    if (!values.Contains(categoryLarge))
                    {
                        values.Add(categoryLarge);
                    }
                }
            }

            return new System.ComponentModel.TypeConverter.StandardValuesCollection(values);
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    class CategoryNameMiddleConverter : StringConverter
    {
        /// <summary>
        /// Finds the first top-level category whose `IsContainsLayout` is true for this layout and
        /// lists that category's subcategories. If none contains the layout, only the empty entry
        /// and the current `CategoryMiddle` remain.
        /// </summary>
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            ProjectLayout prjlayout = context == null ? null : context.Instance as ProjectLayout;
            var values = new List<string>();

            if (prjlayout != null)
            {
                values.Add(string.Empty);
                ProjectItemFinder finder = prjlayout.ProjectFinder;
                if (finder != null)
                {
                    ProjectCategory cat = null;
                    foreach (ProjectCategory pcat in finder.Categories)
                    {
                        bool isContained = pcat.IsContainsLayout(prjlayout);
                        if (isContained)
                        {
                            cat = pcat;
                            // The first matching category wins; later categories that also contain
                            // the layout are ignored.
                            break;
                        }
                    }
                    if (cat != null)
                    {
                        foreach (ProjectCategory scat in cat.SubCategories)
                        {
                            values.Add(scat.Name);
                        }
                    }
                }
                {
                    string categoryMiddle = prjlayout.CategoryMiddle;
                    if (!values.Contains(categoryMiddle))
                    {
                        values.Add(categoryMiddle);
                    }
                }
            }

            return new System.ComponentModel.TypeConverter.StandardValuesCollection(values);
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    class CategoryNameSmallConverter : StringConverter
    {
        /// <summary>
        /// Same walk as the middle-level converter but one level deeper. It finds the first
        /// containing top category, then the first containing subcategory inside it, and lists that
        /// subcategory's children. If either level has no match, only the empty entry and the
        /// current `CategorySmall` are offered.
        /// </summary>
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            ProjectLayout prjlayout = context == null ? null : context.Instance as ProjectLayout;
            var values = new List<string>();

            if (prjlayout != null)
            {
                values.Add(string.Empty);
                ProjectItemFinder finder = prjlayout.ProjectFinder;
                if (finder != null)
                {
                    ProjectCategory cat = null;
                    foreach (ProjectCategory pcat in finder.Categories)
                    {
                        bool isContained = pcat.IsContainsLayout(prjlayout);
                        if (isContained)
                        {
                            cat = pcat;
                            break;
                        }
                    }
                    if (cat != null)
                    {
                        ProjectCategory scat = null;
                        foreach (ProjectCategory pcat in cat.SubCategories)
                        {
                            bool isContained = pcat.IsContainsLayout(prjlayout);
                            if (isContained)
                            {
                                scat = pcat;
                                break;
                            }
                        }
                        if (scat != null)
                        {
                            foreach (ProjectCategory sscat in scat.SubCategories)
                            {
                                values.Add(sscat.Name);
                            }
                        }
                    }
                }
                {
                    string categorySmall = prjlayout.CategorySmall;
                    if (!values.Contains(categorySmall))
                    {
                        values.Add(categorySmall);
                    }
                }
            }

            return new System.ComponentModel.TypeConverter.StandardValuesCollection(values);
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    #endregion

    /// <summary>
    /// プロジェクトのアイテム(カテゴリ、グループ、レイアウト、テーブル、グラフィック、外字など)の基本クラス
    /// </summary>
    [Serializable]
    public abstract class ProjectBase : MarshalByRefObject, ICloneable
    {
        /// <summary>プロジェクト内のアイテムを見つけるためのオブジェクト</summary>
        [NonSerialized]
        protected ProjectItemFinder mProjectFinder;
        /// <summary>読み取り専用(ファイルを持たないアイテム)</summary>
        private bool mReadOnly;
        /// <summary>変更されたかどうか</summary>
        private bool mIsChanged;

        /// <summary>コンストラクタ</summary>
        /// <param name="projectFinder">プロジェクト内のアイテムを見つけるためのオブジェクト</param>
        protected ProjectBase(ProjectItemFinder projectFinder)
        {
            // The finder is `[NonSerialized]`, so after deserialization it is null until
            // `ProjectFinder` is set. Until then, the finder-based checks fall back to the item's
            // own flags.
            mProjectFinder = projectFinder;
        }

        /// <summary>コピーコンストラクタ</summary>
        /// <param name="copySource">コピー元のアイテム (ProjectBase)</param>
        protected ProjectBase(object copySource)
        {
            // Throws `InvalidCastException` if the source is not a `ProjectBase`. Only the finder
            // and the own read-only flag are copied; `mIsChanged` stays false in the copy.
            ProjectBase source = (ProjectBase)copySource;
            mProjectFinder = source.mProjectFinder;
            mReadOnly = source.mReadOnly;
        }

        /// <summary>オブジェクトの複製を作成します。</summary>
        public virtual object Clone()
        {
            // Uses `MarshalByRefObject.MemberwiseClone(false)`, a shallow copy that gets a new
            // remoting identity instead of sharing the source's. Field references such as the
            // finder are shared with the original.
            return MemberwiseClone(false);
        }

        /// <summary>プロジェクト アイテムを見つける為のインターフェースを管理するインスタンス</summary>
        [Browsable(false)]
        public virtual ProjectItemFinder ProjectFinder
        {
            get { return mProjectFinder; }
            set { mProjectFinder = value; }
        }

        /// <summary>名前</summary>
        [Browsable(false)]
        public virtual string Name
        {
            // `Name` is just an alias for `FileName`/`SetFileName`. In this base class it reads as
            // an empty string and setting it does nothing, unless a subclass overrides those
            // members.
            get { return FileName; }
            set { SetFileName(value); }
        }

        /// <summary>プロジェクトフォルダからの相対パス</summary>
        [Browsable(false)]
        public virtual string RelativePath
        {
            get { return string.Empty; }
        }

        /// <summary>ファイル名</summary>
        [Browsable(false)]
        public virtual string FileName
        {
            get { return string.Empty; }
        }

        /// <summary>読み取り専用かどうか (プロジェクトが読み取り専用のときも true)</summary>
        [Browsable(false)]
        public virtual bool ReadOnly
        {
            // True if either the item's own flag or the finder's project-wide flag is set. Setting
            // `ReadOnly` to false therefore may still read back true while the project is
            // read-only.
            get { return InternalReadOnly || (mProjectFinder != null && mProjectFinder.ReadOnly); }
            set { InternalReadOnly = value; }
        }

        /// <summary>アイテム自身の読み取り専用属性</summary>
        protected virtual bool InternalReadOnly
        {
            get { return mReadOnly; }
            set { mReadOnly = value; }
        }

        /// <summary>アイテム自身が他のアプリケーションのファイルかどうか</summary>
        protected virtual bool IsInternalBelongingToOtherApp
        {
            get { return false; }
        }

        /// <summary>他のアプリケーションのプロジェクトまたはファイルかどうか</summary>
        [Browsable(false)]
        public bool IsBelongingToOtherApp
        {
            // True if the whole project or this item alone belongs to another application; either
            // is enough.
            get { return (mProjectFinder != null && mProjectFinder.IsBelongingToOtherApp) || IsInternalBelongingToOtherApp; }
        }

        /// <summary>名前を変更可能かどうか</summary>
        [Browsable(false)]
        public virtual bool IsEnabledName
        {
            get
            {
                // Renaming needs a finder for a standard project, and the item must be neither
                // read-only (own or project) nor from another application. Without a finder, the
                // result is always false.
                return mProjectFinder != null && mProjectFinder.IsStandardProject
                    && !ReadOnly && !IsBelongingToOtherApp;
            }
        }

        /// <summary>変更されたかどうか</summary>
        [Browsable(false)]
        public virtual bool IsChanged
        {
            get { return mIsChanged; }
            set { mIsChanged = value; }
        }

        /// <summary>ファイルからの削除</summary>
        public virtual void Remove()
        {
        }

        /// <summary>ファイル名を設定する</summary>
        /// <param name="name">ファイル名</param>
        public virtual void SetFileName(string name)
        {
        }

        /// <summary>プリンタを変更する</summary>
        /// <param name="newDeviceInfo">新しい DeviceInfo</param>
        /// <returns>変更時の検証結果</returns>
        public virtual OperationMessageCollection ChangePrinter(DalleTro.PrinterInfos.DeviceInfo newDeviceInfo)
        {
            return new OperationMessageCollection();
        }

        /// <summary>番号付きのファイル名("#0001_名前"など)から番号の部分を除いた名前を返します。</summary>
        /// <param name="fileNameFormat">ファイル名の書式({0}が番号、{1}が名前)</param>
        /// <param name="no">番号</param>
        protected string GetNameWithoutNo(string fileNameFormat, int no)
        {
            // Base `FileName` is empty, so without an override this returns an empty string.
            string fileName = FileName;
            if (fileName == null)
            {
                return null;
            }
            // Formats with an empty name to get only the prefix. For example, the format
            // "#{0:D4}_{1}" with no 1 gives "#0001_", so "#0001_Sales" becomes "Sales". A file
            // name without that exact prefix, compared ordinally, is returned unchanged.
            string prefix = string.Format(System.Globalization.CultureInfo.InvariantCulture, fileNameFormat, no, string.Empty);
            return fileName.StartsWith(prefix, StringComparison.Ordinal) ? fileName.Substring(prefix.Length) : fileName;
        }

        /// <summary>番号が既にあれば、重複エラーを投げます。</summary>
        protected static void CheckDuplicateNo(bool exists, PropertyDescriptor propDesc)
        {
            if (exists)
            {
                // The message names the property through `PropertyInputCheck.GetParameterName`, so
                // the user sees which field holds the duplicate number.
                string parameterName = PropertyInputCheck.GetParameterName(propDesc);
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    ErrorMessage.DuplicateError, parameterName));
            }
        }

        /// <summary>ファイル名を変更して、プロジェクトを保存します。変更が取り消されたときは何もしません。</summary>
        /// <param name="changeFileName">ファイル名を変更する処理</param>
        protected void ChangeFileNameAndSave(Action changeFileName)
        {
            // Requires `ProjectFinder` and its `Project` to be set before the save call is
            // reached.
            try
            {
                // If the rename throws `CancelChangingFileNameException`, the save is skipped and
                // the exception is swallowed. Any other exception, from either step, propagates to
                // the caller.
                changeFileName();
                this.ProjectFinder.Project.SaveProjectAndArchive();
            }
            catch (CancelChangingFileNameException)
            {
            }
        }
    }
}
