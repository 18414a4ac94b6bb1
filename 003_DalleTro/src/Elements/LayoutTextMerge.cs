/*
 * Holds the settings for merging an external CSV, TSV or fixed-length text file into layout data.
 * There are seven fixed items (layout number, name, search name, three category levels, container
 * master) plus one item per data-set entry; each names a source column by header or by number,
 * with an optional byte range inside it. The constructors build these items from a
 * LayoutFileTextMerge, matching saved entries to layout items or preset-table definitions by name,
 * and Refresh and SetDataSetOrder keep the list in step with later edits. LoadExternalData reads
 * the file through TextFileUtility and turns each row into a typed DataTable row via
 * GetSourceValue and ConvertValue. SetLayoutFile and SetProjectPresetFile write the items back
 * into the held settings object, and IsChanged combines the own flag with every item's flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;

namespace DalleTro.Elements
{
    /// <summary>
    /// 外部データ(CSV・TSV・固定長)の取り込み設定(テキスト差し込み)を表します。
    /// レイアウト番号・名前などの固定の項目と、データセットのアイテムごとの項目を持ち、
    /// 各項目は取り込むファイルの列(ヘッダー名または列番号)と、その中の開始位置・長さを指定します。
    /// </summary>
    [Serializable]
    public class LayoutTextMerge : MarshalByRefObject, ICloneable
    {
        #region 定義

        /// <summary>
        /// 取り込みの方法
        /// </summary>
        public enum ImportMethodTypes
        {
            /// <summary>ファイルの行を順に並べて取り込む</summary>
            Array,
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Backing settings object; the format properties read and write it directly, and
        /// CreateFileTextMerge refills its Items list before handing this same object out.
        /// </summary>
        private LayoutFileTextMerge mLayoutFileTextMerge;
        private LayoutTextMergeItem mLayoutNo;
        private LayoutTextMergeItem mLayoutName;
        private LayoutTextMergeItem mSearchName;
        private LayoutTextMergeItem mCategoryLarge;
        private LayoutTextMergeItem mCategoryMiddle;
        private LayoutTextMergeItem mCategorySmall;
        private LayoutTextMergeItem mContainerMaster;
        /// <summary>
        /// Per-entry items in merge order; Items appends them after the seven fixed items.
        /// </summary>
        private List<LayoutTextMergeItem> mDataSetItems;

        /// <summary>
        /// Runtime state only: after deserialization the finder is null until ProjectFinder is set,
        /// and the change flag reads false.
        /// </summary>
        [NonSerialized]
        private ProjectItemFinder mProjectFinder;
        [NonSerialized]
        private bool mIsChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// 新しい取り込み設定を作ります。
        /// </summary>
        /// <param name="items">レイアウトのアイテム(データセットのものが項目になる)</param>
        /// <param name="projectFinder">プロジェクト検索クラス</param>
        public LayoutTextMerge(IList<LayoutItem> items, ProjectItemFinder projectFinder)
            : this(items, new LayoutFileTextMerge(), projectFinder)
        {
        }

        /// <summary>
        /// ファイルに保存された取り込み設定から作ります。
        /// </summary>
        /// <param name="items">レイアウトのアイテム(データセットのものが項目になる)</param>
        /// <param name="fileTextMerge">ファイルの取り込み設定</param>
        /// <param name="projectFinder">プロジェクト検索クラス</param>
        public LayoutTextMerge(IList<LayoutItem> items, LayoutFileTextMerge fileTextMerge, ProjectItemFinder projectFinder)
        {
            mLayoutFileTextMerge = fileTextMerge;
            mProjectFinder = projectFinder;
            // Each fixed item wraps the matching saved entry and is tagged with its type, which
            // Refresh(template) compares when copying settings.
            mLayoutNo = new LayoutTextMergeItem(fileTextMerge.LayoutNo, TextMergeItemType.LayoutNo);
            mLayoutName = new LayoutTextMergeItem(fileTextMerge.LayoutName, TextMergeItemType.LayoutName);
            mSearchName = new LayoutTextMergeItem(fileTextMerge.SearchName, TextMergeItemType.SearchName);
            mCategoryLarge = new LayoutTextMergeItem(fileTextMerge.CategoryLarge, TextMergeItemType.CategoryLarge);
            mCategoryMiddle = new LayoutTextMergeItem(fileTextMerge.CategoryMiddle, TextMergeItemType.CategoryMiddle);
            mCategorySmall = new LayoutTextMergeItem(fileTextMerge.CategorySmall, TextMergeItemType.CategorySmall);
            mContainerMaster = new LayoutTextMergeItem(fileTextMerge.ContainerMaster, TextMergeItemType.ContainerMaster);

            // 保存された設定は、フィールド名の一致するデータセットのアイテムに割り当てる。
            // 並び順はファイルの項目の順 (データセットの順の定義) で、ファイルに無いアイテムはその後ろ
            mDataSetItems = new List<LayoutTextMergeItem>();
            // A file with no saved entries is treated as an empty list, so every data-set item
            // then gets a fresh default item.
            List<LayoutFileTextMergeItem> fileItems = fileTextMerge.Items ?? new List<LayoutFileTextMergeItem>();
            foreach (LayoutItem item in GetDataSetItems(items).OrderBy(delegate(LayoutItem i)
                {
                    // The sort key is the position of the first saved entry with the same field
                    // name, and layout items with no saved entry get int.MaxValue. OrderBy is
                    // stable, so saved [B, A] with layout items [A, C, B] gives B, A, C, and
                    // unsaved items keep their layout order.
                    int index = fileItems.FindIndex(delegate(LayoutFileTextMergeItem f) { return f.FieldName == i.Name; });
                    return (index < 0) ? int.MaxValue : index;
                }))
            {
                // Find returns the first saved entry with this name, so a later entry with a
                // duplicate field name is never used.
                LayoutFileTextMergeItem fileItem = fileItems.Find(delegate(LayoutFileTextMergeItem f) { return f.FieldName == item.Name; });
                LayoutTextMergeItem mergeItem;
                if (fileItem == null)
                {
                    mergeItem = new LayoutTextMergeItem(item);
                }
                else
                {
                    // The saved entry is cloned, so the item holds its own copy apart from the
                    // file's entry list, which CreateFileTextMerge clears and rebuilds.
                    mergeItem = new LayoutTextMergeItem((LayoutFileTextMergeItem)fileItem.Clone(), TextMergeItemType.DataSetField);
                    // This link to the layout item is what Refresh(items) matches on later.
                    mergeItem.LayoutItem = item;
                }
                mDataSetItems.Add(mergeItem);
            }
            // Building the items is not an edit, so the object starts unchanged.
            mIsChanged = false;
        }

        /// <summary>
        /// プリセットテーブルの取り込み設定を作ります。利用者の項目(定義)ごとに取り込む列を持ちます。
        /// </summary>
        /// <param name="definitions">プリセットテーブルの項目定義</param>
        /// <param name="fileTextMerge">ファイルの取り込み設定</param>
        /// <param name="projectFinder">プロジェクト検索クラス</param>
        public LayoutTextMerge(IList<PresetTableDefinition> definitions, LayoutFileTextMerge fileTextMerge, ProjectItemFinder projectFinder)
        {
            // Same fixed items as the layout constructor; only the per-entry list is built
            // differently.
            mLayoutFileTextMerge = fileTextMerge;
            mProjectFinder = projectFinder;
            mLayoutNo = new LayoutTextMergeItem(fileTextMerge.LayoutNo, TextMergeItemType.LayoutNo);
            mLayoutName = new LayoutTextMergeItem(fileTextMerge.LayoutName, TextMergeItemType.LayoutName);
            mSearchName = new LayoutTextMergeItem(fileTextMerge.SearchName, TextMergeItemType.SearchName);
            mCategoryLarge = new LayoutTextMergeItem(fileTextMerge.CategoryLarge, TextMergeItemType.CategoryLarge);
            mCategoryMiddle = new LayoutTextMergeItem(fileTextMerge.CategoryMiddle, TextMergeItemType.CategoryMiddle);
            mCategorySmall = new LayoutTextMergeItem(fileTextMerge.CategorySmall, TextMergeItemType.CategorySmall);
            mContainerMaster = new LayoutTextMergeItem(fileTextMerge.ContainerMaster, TextMergeItemType.ContainerMaster);

            // 保存された設定は、名前の一致する定義に割り当てる
            mDataSetItems = new List<LayoutTextMergeItem>();
            List<LayoutFileTextMergeItem> fileItems = fileTextMerge.Items ?? new List<LayoutFileTextMergeItem>();
            // One item per definition in the order given; unlike the layout constructor, no saved
            // order is applied, so the definitions' order decides.
            foreach (PresetTableDefinition definition in definitions)
            {
                LayoutTextMergeItem mergeItem = new LayoutTextMergeItem(definition);
                LayoutFileTextMergeItem fileItem = fileItems.Find(delegate(LayoutFileTextMergeItem f) { return f.FieldName == definition.Name; });
                // Only the column name, column number, start position and length come from the
                // saved entry; the item keeps the definition-based identity made above.
                if (fileItem != null)
                {
                    mergeItem.ItemName = fileItem.ItemName;
                    mergeItem.ItemNumber = fileItem.ItemNumber;
                    mergeItem.StartPos = fileItem.StartPos;
                    mergeItem.Count = fileItem.Count;
                    // The change flag is cleared after copying, so a freshly loaded setting does
                    // not report edits.
                    mergeItem.IsChanged = false;
                }
                mDataSetItems.Add(mergeItem);
            }
            mIsChanged = false;
        }

        #endregion

        #region ICloneable メンバ

        public object Clone()
        {
            // MemberwiseClone(false) copies the fields and gives the copy its own remoting
            // identity. The reference fields are then replaced, so the clone shares no settings
            // object or item with the original, while the project finder stays shared.
            LayoutTextMerge clone = (LayoutTextMerge)MemberwiseClone(false);
            clone.mLayoutFileTextMerge = (LayoutFileTextMerge)mLayoutFileTextMerge.Clone();
            clone.mLayoutNo = (LayoutTextMergeItem)mLayoutNo.Clone();
            clone.mLayoutName = (LayoutTextMergeItem)mLayoutName.Clone();
            clone.mSearchName = (LayoutTextMergeItem)mSearchName.Clone();
            clone.mCategoryLarge = (LayoutTextMergeItem)mCategoryLarge.Clone();
            clone.mCategoryMiddle = (LayoutTextMergeItem)mCategoryMiddle.Clone();
            clone.mCategorySmall = (LayoutTextMergeItem)mCategorySmall.Clone();
            clone.mContainerMaster = (LayoutTextMergeItem)mContainerMaster.Clone();
            // A new list of cloned items; sharing the list would let Refresh on one object change
            // the other.
            clone.mDataSetItems = new List<LayoutTextMergeItem>();
            foreach (LayoutTextMergeItem item in mDataSetItems)
            {
                clone.mDataSetItems.Add((LayoutTextMergeItem)item.Clone());
            }
            return clone;
        }

        #endregion

        #region Properties

        /// <summary>取り込むファイルの形式</summary>
        public TextMergeType Type
        {
            get { return mLayoutFileTextMerge.Type; }
            set
            {
                // The flag is set only when the value really changes, so assigning the current
                // value leaves IsChanged as it was; UseHeader, AutomaticNumbering and
                // ExistingDataHandling follow the same pattern.
                if (mLayoutFileTextMerge.Type != value)
                {
                    mLayoutFileTextMerge.Type = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>ファイルの1行目をヘッダー(列の名前)として扱うかどうか</summary>
        public bool UseHeader
        {
            get { return mLayoutFileTextMerge.UseHeader; }
            set
            {
                if (mLayoutFileTextMerge.UseHeader != value)
                {
                    mLayoutFileTextMerge.UseHeader = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>レイアウト番号を自動で振るかどうか</summary>
        public bool AutomaticNumbering
        {
            get { return mLayoutFileTextMerge.AutomaticNumbering; }
            set
            {
                if (mLayoutFileTextMerge.AutomaticNumbering != value)
                {
                    mLayoutFileTextMerge.AutomaticNumbering = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>既存のデータの扱い</summary>
        public ExistingDataHandlingType ExistingDataHandling
        {
            get { return mLayoutFileTextMerge.ExistingDataHandling; }
            set
            {
                if (mLayoutFileTextMerge.ExistingDataHandling != value)
                {
                    mLayoutFileTextMerge.ExistingDataHandling = value;
                    mIsChanged = true;
                }
            }
        }

        public LayoutTextMergeItem LayoutNo { get { return mLayoutNo; } }
        public LayoutTextMergeItem LayoutName { get { return mLayoutName; } }
        public LayoutTextMergeItem SearchName { get { return mSearchName; } }
        public LayoutTextMergeItem CategoryLarge { get { return mCategoryLarge; } }
        public LayoutTextMergeItem CategoryMiddle { get { return mCategoryMiddle; } }
        public LayoutTextMergeItem CategorySmall { get { return mCategorySmall; } }
        public LayoutTextMergeItem ContainerMaster { get { return mContainerMaster; } }

        /// <summary>データセットのアイテムの項目</summary>
        public IList<LayoutTextMergeItem> DataSetItems
        {
            // A read-only wrapper; the entry list is reordered or replaced only through Refresh
            // and SetDataSetOrder.
            get { return mDataSetItems.AsReadOnly(); }
        }

        /// <summary>固定の項目とデータセットのアイテムの項目のすべて</summary>
        public IList<LayoutTextMergeItem> Items
        {
            get
            {
                // A new list on each call, with the fixed items first in a set order and then the
                // data-set items. LoadExternalData relies on this order: the first item with a
                // given DataName claims the column.
                List<LayoutTextMergeItem> items = new List<LayoutTextMergeItem>();
                items.Add(mLayoutNo);
                items.Add(mLayoutName);
                items.Add(mSearchName);
                items.Add(mCategoryLarge);
                items.Add(mCategoryMiddle);
                items.Add(mCategorySmall);
                items.Add(mContainerMaster);
                items.AddRange(mDataSetItems);
                return items.AsReadOnly();
            }
        }

        /// <summary>プロジェクト検索クラス</summary>
        public ProjectItemFinder ProjectFinder
        {
            get { return mProjectFinder; }
            set { mProjectFinder = value; }
        }

        /// <summary>設定が変更されたかどうか</summary>
        public bool IsChanged
        {
            get
            {
                // True if the own flag or any item's flag is set; editing only one item's start
                // position makes the whole setting report a change.
                bool changed = mIsChanged;
                foreach (LayoutTextMergeItem item in Items)
                {
                    changed = changed || item.IsChanged;
                }
                return changed;
            }
            set
            {
                // Assigning propagates to every item, so setting false after a save clears all
                // item flags too.
                mIsChanged = value;
                foreach (LayoutTextMergeItem item in Items)
                {
                    item.IsChanged = value;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// レイアウトのアイテムの変更を反映します。データセットでなくなったアイテムの項目は除き、新しいデータセットのアイテムの項目を後ろに加えます。
        /// 残る項目の並び順は変えません。
        /// </summary>
        public void Refresh(IList<LayoutItem> items)
        {
            // Matching is by LayoutItem object (Contains and ==), not by name: a layout item that
            // is still present keeps its settings, and a different object gets a new default item.
            IList<LayoutItem> dataSetItems = GetDataSetItems(items);
            // FindAll keeps surviving items in their current order.
            List<LayoutTextMergeItem> newItems = mDataSetItems.FindAll(delegate(LayoutTextMergeItem m) { return dataSetItems.Contains(m.LayoutItem); });
            foreach (LayoutItem item in dataSetItems)
            {
                if (!newItems.Exists(delegate(LayoutTextMergeItem m) { return m.LayoutItem == item; }))
                {
                    // New data-set items go to the end with default settings.
                    newItems.Add(new LayoutTextMergeItem(item));
                }
            }
            // Only a change in count sets the flag; removing one item and adding another leaves
            // both the count and the flag unchanged.
            if (newItems.Count != mDataSetItems.Count)
            {
                mIsChanged = true;
            }
            mDataSetItems = newItems;
        }

        /// <summary>
        /// データセットのアイテムの項目を、指定のフィールド名の順に並べ替えます (データセットの順の定義)。
        /// </summary>
        /// <param name="fieldNames">項目のフィールド名 (ItemFieldName) を並べたもの</param>
        public void SetDataSetOrder(IList<string> fieldNames)
        {
            // 指定に無い項目は後ろに、今の順のまま残す
            mDataSetItems = mDataSetItems.OrderBy(delegate(LayoutTextMergeItem m)
                {
                    // The key is the position of the item's field name in the given list, or
                    // int.MaxValue when it is absent. The stable OrderBy keeps absent items at the
                    // end in their current order: names [C, A] over items [A, B, C] give C, A, B.
                    int index = fieldNames.IndexOf(m.ItemFieldName);
                    return (index < 0) ? int.MaxValue : index;
                }).ToList();
            // Marked changed even when the order ends up the same.
            mIsChanged = true;
        }

        /// <summary>
        /// 設定の無い項目に、ひな形(レイアウトの取り込み設定)の同じ名前の項目の設定を写します。
        /// </summary>
        public void Refresh(LayoutTextMerge template)
        {
            IList<LayoutTextMergeItem> templateItems = template.Items;
            foreach (LayoutTextMergeItem item in Items)
            {
                // Only items without a setting are filled; configured items are never overwritten.
                if (!item.IsEmpty)
                {
                    continue;
                }
                foreach (LayoutTextMergeItem templateItem in templateItems)
                {
                    // A template item must match on both Type and ItemFieldName, so a fixed item
                    // never takes a data-set entry's setting; the first non-empty match wins.
                    if (!templateItem.IsEmpty && templateItem.Type == item.Type && templateItem.ItemFieldName == item.ItemFieldName)
                    {
                        item.ItemName = templateItem.ItemName;
                        item.ItemNumber = templateItem.ItemNumber;
                        item.StartPos = templateItem.StartPos;
                        item.Count = templateItem.Count;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// レイアウトファイルに取り込み設定を格納します。
        /// </summary>
        public void SetLayoutFile(LayoutFile layoutFile)
        {
            layoutFile.TextMerge = CreateFileTextMerge();
        }

        /// <summary>
        /// プロジェクトのプリセットに取り込み設定を格納します。
        /// </summary>
        public void SetProjectPresetFile(ProjectFilePreset filePreset)
        {
            filePreset.ImportSetting = CreateFileTextMerge();
        }

        /// <summary>
        /// Refills the held settings object rather than building a new one, so the returned object
        /// is the one the format properties write to.
        /// </summary>
        private LayoutFileTextMerge CreateFileTextMerge()
        {
            LayoutFileTextMerge fileTextMerge = mLayoutFileTextMerge;
            // Cleared first so repeated saves do not pile up entries; each item then adds itself
            // back.
            fileTextMerge.Items.Clear();
            foreach (LayoutTextMergeItem item in Items)
            {
                item.SetLayoutFile(fileTextMerge);
            }
            return fileTextMerge;
        }

        /// <summary>
        /// 外部データのファイルを読み込み、項目ごとの列(列名は項目の DataName、型は項目のデータ型)を持つ表にします。
        /// レイアウト番号の列は、設定が無くても自動採番のために作ります。
        /// </summary>
        /// <param name="path">ファイルのパス</param>
        /// <param name="useAlternativeDelimiter">カンマ・タブの代わりにセミコロンを区切りに使うか</param>
        /// <param name="encoding">ファイルのエンコーディング</param>
        /// <returns>取り込んだデータ</returns>
        /// <exception cref="InvalidOperationException">ヘッダーに無い列名を指定した</exception>
        /// <exception cref="FormatException">数値の項目に数値でない値がある</exception>
        public DataTable LoadExternalData(string path, bool useAlternativeDelimiter, Encoding encoding)
        {
            DelimiterTypes delimiter;
            // Fixed-length files have no comma or tab delimiter and pass -1 cast to
            // DelimiterTypes.
            switch (Type)
            {
                case TextMergeType.CommaSeparated: delimiter = DelimiterTypes.Comma; break;
                case TextMergeType.TabSeparated: delimiter = DelimiterTypes.Tab; break;
                default: delimiter = (DelimiterTypes)(-1); break;
            }
            // Fixed-length files never treat the first line as a header, whatever UseHeader says.
            bool useHeader = UseHeader && Type != TextMergeType.Fixed;
            DataTable source = TextFileUtility.ReadToDataTable(path, delimiter, useAlternativeDelimiter, encoding, useHeader);

            DataTable result = new DataTable();
            // The invariant locale keeps the table's comparisons and formatting independent of the
            // user's culture.
            result.Locale = CultureInfo.InvariantCulture;
            List<LayoutTextMergeItem> mapped = new List<LayoutTextMergeItem>();
            foreach (LayoutTextMergeItem item in Items)
            {
                // A column is made for every configured item, and for the layout-number item even
                // with no setting. When two items share a DataName, only the first creates the
                // column and is read; later ones are skipped.
                if ((item == mLayoutNo || !item.IsEmpty) && !result.Columns.Contains(item.DataName))
                {
                    DataColumn column = result.Columns.Add(item.DataName, item.DataType);
                    column.Caption = item.ItemFieldName;
                    // The unconfigured layout-number column is created but not mapped, so it stays
                    // DBNull in every row.
                    if (!item.IsEmpty)
                    {
                        mapped.Add(item);
                    }
                }
            }

            foreach (DataRow sourceRow in source.Rows)
            {
                DataRow row = result.NewRow();
                foreach (LayoutTextMergeItem item in mapped)
                {
                    // A header name that is missing throws here on the first data row; non-numeric
                    // text for an int column throws FormatException from ConvertValue.
                    string value = GetSourceValue(source, sourceRow, item, useHeader, encoding);
                    row[item.DataName] = ConvertValue(value, item.DataType);
                }
                result.Rows.Add(row);
            }
            return result;
        }

        /// <summary>
        /// 項目が指す列の値(開始位置と長さの指定があればその部分)を取り出します。
        /// 開始位置と長さは、ファイルのエンコーディングのバイト数です。
        /// </summary>
        private string GetSourceValue(DataTable source, DataRow sourceRow, LayoutTextMergeItem item, bool useHeader, Encoding encoding)
        {
            int columnIndex;
            // Fixed-length rows are always read from column 0, and the byte range then selects the
            // field.
            if (Type == TextMergeType.Fixed)
            {
                columnIndex = 0;
            }
            else if (useHeader && !string.IsNullOrEmpty(item.ItemName))
            {
                columnIndex = source.Columns.IndexOf(item.ItemName);
                if (columnIndex < 0)
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, ErrorMessage.SpecifiedFieldNotFoundError, item.ItemName));
                }
            }
            else
            {
                columnIndex = item.ItemNumber - 1;
            }
            // Out-of-range indexes, including -1 from ItemNumber 0, and null cells yield an empty
            // string instead of an error.
            if (columnIndex < 0 || columnIndex >= source.Columns.Count || sourceRow.IsNull(columnIndex))
            {
                return string.Empty;
            }
            string value = (string)sourceRow[columnIndex];
            // StartPos and Count are 1-based byte counts in the file's encoding; a StartPos of 0
            // or less keeps the whole cell.
            if (item.StartPos > 0)
            {
                byte[] bytes = encoding.GetBytes(value);
                // Clamping keeps the range inside the bytes. For a 10-byte value, StartPos 3 and
                // Count 4 read bytes 2 to 5, StartPos 12 gives start 10 and count 0 (an empty
                // string), and Count 0 reads to the end.
                int start = Math.Min(item.StartPos - 1, bytes.Length);
                int count = (item.Count > 0) ? Math.Min(item.Count, bytes.Length - start) : bytes.Length - start;
                value = encoding.GetString(bytes, start, count);
            }
            return value;
        }

        private static object ConvertValue(string value, Type dataType)
        {
            // Whitespace is trimmed only for the typed checks; string values are returned
            // untrimmed.
            string text = value.Trim();
            if (dataType == typeof(int))
            {
                // A blank int cell becomes DBNull; other non-integer text makes int.Parse throw
                // FormatException.
                return (text.Length == 0) ? (object)DBNull.Value : int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            if (dataType == typeof(bool))
            {
                // A blank cell is DBNull; "1" or "true" in any case is true, and any other text is
                // false.
                return (text.Length == 0) ? (object)DBNull.Value : (text == "1" || string.Equals(text, bool.TrueString, StringComparison.OrdinalIgnoreCase));
            }
            return value;
        }

        /// <summary>
        /// ファイルの形式を、拡張子(.csv・.tsv/.tab)または1行目の区切り文字(タブ・カンマ)から判定します。どちらも無ければ固定長です。
        /// </summary>
        public static TextMergeType GetFileType(string path)
        {
            // The extension test ignores case, so .CSV counts as comma-separated.
            string extension = Path.GetExtension(path).ToLowerInvariant();
            if (extension == ".csv")
            {
                return TextMergeType.CommaSeparated;
            }
            if (extension == ".tsv" || extension == ".tab")
            {
                return TextMergeType.TabSeparated;
            }
            string firstLine;
            // Only the first line is read, decoded with the system default encoding unless a byte
            // order mark says otherwise.
            using (StreamReader reader = new StreamReader(path, Encoding.Default, true))
            {
                // An empty file yields an empty line and so counts as fixed-length.
                firstLine = reader.ReadLine() ?? string.Empty;
            }
            // Tab is tested first, so a first line holding both tabs and commas counts as
            // tab-separated.
            if (firstLine.IndexOf('\t') >= 0)
            {
                return TextMergeType.TabSeparated;
            }
            if (firstLine.IndexOf(',') >= 0)
            {
                return TextMergeType.CommaSeparated;
            }
            return TextMergeType.Fixed;
        }

        /// <summary>
        /// データセットのアイテムを取り出します。
        /// </summary>
        private static IList<LayoutItem> GetDataSetItems(IList<LayoutItem> items)
        {
            List<LayoutItem> result = new List<LayoutItem>();
            // A null list gives an empty result, and null entries are skipped; only items whose
            // DataSet flag is true are kept, in input order.
            if (items != null)
            {
                foreach (LayoutItem item in items)
                {
                    if (item != null && item.DataSet)
                    {
                        result.Add(item);
                    }
                }
            }
            return result;
        }

        #endregion
    }
}
