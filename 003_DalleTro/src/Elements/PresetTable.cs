/*
 * Keeps one preset table in memory: a PresetTableFile wrapped with delivery and grant-attribute
 * settings, a list of user definitions, and a DataTable whose columns come from AllDefinitions.
 * Initialize reads the file into these objects. Every definition or delivery-setting change
 * rebuilds the data columns through RefreshDataColumns, and SetPresetTableFile writes the
 * definitions and non-deleted rows back before Save, SaveAs, backups and Clone. Which system
 * columns exist depends on the project finder's settings and on the input device named by the
 * file. Checks, layout lookup, search barcodes and the three import paths all read cells through
 * GetDefinition and GetString, by definition type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Serialization;

using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.Elements
{
    /// <summary>
    /// プリセットテーブル(入力機に送るプリセット番号ごとのデータ表)を表します。
    /// 入力機と設定で決まるシステムの項目(プリセット番号・名前・レイアウト番号・分類・配信など)と、
    /// 利用者が定義する項目の列を持ち、データは DataTable として扱い、ファイル(PresetTableFile)のレコードと相互に変換します。
    /// </summary>
    [Serializable]
    public class PresetTable : MarshalByRefObject, ICloneable
    {
        #region フィールド

        /// <summary>
        /// Backing file; the device properties are derived from its printer number and input device
        /// type.
        /// </summary>
        private PresetTableFile mFile;
        /// <summary>
        /// Only user definitions are stored; system definitions are rebuilt from the settings on
        /// each request.
        /// </summary>
        private List<PresetTableDefinition> mUserDefinitions;
        private PresetTableRelativeDelivery mRelativeDelivery;
        private PresetTableGrantAttributeDetailSettings mGrantAttributeDetailSettings;
        /// <summary>
        /// Column names are definition names. RefreshDataColumns replaces this table wholesale, so
        /// a reference to an earlier table is not updated.
        /// </summary>
        private DataTable mData;
        /// <summary>
        /// Only set from outside; Initialize resets it to null.
        /// </summary>
        private Dictionary<int, List<int>> mImportErrorDictionary;
        /// <summary>
        /// Maps a definition name to one (value, replacement) pair used by CheckValues.
        /// </summary>
        private Dictionary<string, KeyValuePair<string, string>> mCheckDataReplaceValues;

        /// <summary>
        /// Not serialized; after deserialization the finder is null until ProjectFinder is set.
        /// </summary>
        [NonSerialized]
        private ProjectItemFinder mProjectFinder;
        [NonSerialized]
        private bool mIsChanged;

        #endregion

        #region 構築

        /// <summary>
        /// プロジェクトのプリンタ・入力機で、新しい空のプリセットテーブルを作ります。
        /// </summary>
        /// <param name="projectFinder">プロジェクト検索クラス</param>
        public PresetTable(ProjectItemFinder projectFinder)
        {
            mProjectFinder = projectFinder;
            DeviceInfo deviceInfo = (projectFinder == null) ? null : projectFinder.DeviceInfo;
            mFile = new PresetTableFile(
                (projectFinder == null) ? null : projectFinder.ProjectArchive,
                (deviceInfo == null) ? 0 : deviceInfo.PrinterInfo.No,
                (deviceInfo == null) ? string.Empty : deviceInfo.InputDeviceInfo.DeviceTypeString);
            Initialize();
        }

        /// <summary>
        /// Used by Open and Clone to wrap an existing file object.
        /// </summary>
        private PresetTable(PresetTableFile file, ProjectItemFinder projectFinder)
        {
            mProjectFinder = projectFinder;
            mFile = file;
            Initialize();
        }

        private void Initialize()
        {
            // A missing delivery section is created on the file object itself, so the wrapper
            // below works on the file's own instance.
            if (mFile.PresetTableRelativeDelivery == null)
            {
                mFile.PresetTableRelativeDelivery = new PresetTableRelativeDeliveryFile();
            }
            // Delivery settings must exist before CreateDataTable, because SystemDefinitions reads
            // their IsUse flags to decide the delivery columns.
            mRelativeDelivery = new PresetTableRelativeDelivery(mFile.PresetTableRelativeDelivery);
            mGrantAttributeDetailSettings = (mFile.PresetTableFileGrantAttributeDetailSettings == null)
                ? new PresetTableGrantAttributeDetailSettings()
                : new PresetTableGrantAttributeDetailSettings(mFile.PresetTableFileGrantAttributeDetailSettings);
            mUserDefinitions = new List<PresetTableDefinition>();
            // User definitions are built before the table for the same reason: AllDefinitions
            // supplies the column list. Each one gets this table as its parent.
            foreach (PresetTableFileDefinition fileDefinition in mFile.Definitions)
            {
                mUserDefinitions.Add(new PresetTableDefinition(this, fileDefinition));
            }
            mCheckDataReplaceValues = new Dictionary<string, KeyValuePair<string, string>>();
            mImportErrorDictionary = null;
            // mData is assigned only here; until then RefreshDataColumns treats the null table as
            // nothing to rebuild.
            mData = CreateDataTable();
            foreach (PresetTableFileRecord record in mFile.Records)
            {
                // Each file record becomes one row, in file order.
                mData.Rows.Add(RecordToRow(record, mData));
            }
            // AcceptChanges marks the loaded rows unchanged, so GetChanges in IsChanged reports
            // only later edits.
            mData.AcceptChanges();
            mIsChanged = false;
        }

        /// <summary>
        /// プロジェクトのファイルからプリセットテーブルを開きます。
        /// </summary>
        /// <param name="relativePath">プロジェクト内の相対パス</param>
        /// <param name="projectFinder">プロジェクト検索クラス</param>
        /// <param name="readOnly">読み取り専用で開くか</param>
        public static PresetTable Open(string relativePath, ProjectItemFinder projectFinder, bool readOnly)
        {
            // projectFinder must not be null, since its archive is where the file is opened from.
            PresetTableFile file = PresetTableFile.Open(relativePath, projectFinder.ProjectArchive, readOnly);
            return new PresetTable(file, projectFinder);
        }

        public object Clone()
        {
            // Current definitions and rows are written into this table's own file object first, so
            // the clone is rebuilt from up-to-date data.
            SetPresetTableFile();
            PresetTable clone = new PresetTable((PresetTableFile)mFile.Clone(), mProjectFinder);
            // The clone's rows and settings start accepted, so its IsChanged reflects only this
            // copied flag, not the original's pending row edits.
            clone.mIsChanged = mIsChanged;
            return clone;
        }

        #endregion

        #region プロパティ

        /// <summary>プロジェクト検索クラス</summary>
        public ProjectItemFinder ProjectFinder
        {
            get { return mProjectFinder; }
            set { mProjectFinder = value; }
        }

        /// <summary>
        /// 検索バーコードをFItoolPRO互換モードで扱う場合true。プロジェクトの設定に従います(プロジェクトが無ければfalse)。
        /// </summary>
        public bool UseSearchBarcodeModeInterchangeableFItoolPRO
        {
            get { return mProjectFinder != null && mProjectFinder.IsSearchBarcodeModeInterchangeableFItoolPRO; }
        }

        /// <summary>このテーブルを作ったプリンタ・入力機の情報</summary>
        public DeviceInfo DeviceInfo
        {
            // Looked up afresh on each access from the file's printer number and device type, so
            // ChangePrinter takes effect at once.
            get { return DeviceInfo.GetDeviceInfo(mFile.PrinterNo, mFile.InputDeviceType); }
        }

        /// <summary>プリンタ情報</summary>
        public PrinterInfo PrinterInfo
        {
            get { DeviceInfo deviceInfo = DeviceInfo; return (deviceInfo == null) ? null : deviceInfo.PrinterInfo; }
        }

        /// <summary>入力機の情報</summary>
        public InputDeviceInfo InputDeviceInfo
        {
            get { DeviceInfo deviceInfo = DeviceInfo; return (deviceInfo == null) ? null : deviceInfo.InputDeviceInfo; }
        }

        /// <summary>プロジェクト内の相対パス(保存していない場合は空)</summary>
        public string RelativePath
        {
            get { return mFile.RelativePath; }
        }

        /// <summary>ファイルに保存されているかどうか</summary>
        public bool IsSaved
        {
            // A table counts as saved once its file has a relative path.
            get { return !string.IsNullOrEmpty(mFile.RelativePath); }
        }

        /// <summary>変更されたかどうか</summary>
        public bool IsChanged
        {
            get
            {
                // Edits are reported from five sources: the own flag, delivery settings,
                // grant-attribute settings, any user definition, and any pending row change in the
                // DataTable.
                bool changed = mIsChanged || mRelativeDelivery.IsChanged || mGrantAttributeDetailSettings.IsChanged;
                foreach (PresetTableDefinition definition in mUserDefinitions)
                {
                    changed = changed || definition.IsChanged;
                }
                return changed || mData.GetChanges() != null;
            }
            set
            {
                // Setting true only raises the own flag. Setting false clears every source and
                // calls AcceptChanges, which also drops deleted rows from the table for good.
                mIsChanged = value;
                if (!value)
                {
                    mRelativeDelivery.IsChanged = false;
                    mGrantAttributeDetailSettings.IsChanged = false;
                    foreach (PresetTableDefinition definition in mUserDefinitions)
                    {
                        definition.IsChanged = false;
                    }
                    mData.AcceptChanges();
                }
            }
        }

        /// <summary>入力機上でプリセットテーブルを編集できるようにするか(プロジェクトの設定)</summary>
        public bool IsEnabledMasterEdit
        {
            // Reads and writes the project's setting, not the table's; without a finder or project
            // it reads false and writes are ignored.
            get { return mProjectFinder != null && mProjectFinder.Project != null && mProjectFinder.Project.IsEnableMasterEditPresetTable; }
            set
            {
                if (mProjectFinder != null && mProjectFinder.Project != null)
                {
                    mProjectFinder.Project.IsEnableMasterEditPresetTable = value;
                }
            }
        }

        /// <summary>配信可否の列を使うかどうか</summary>
        public bool IsUseDeliveryAvailability
        {
            get { return mRelativeDelivery.IsUseDeliveryAvailability; }
            // Turning a delivery option on or off rebuilds the columns at once; values in a
            // removed column are lost from the data.
            set { mRelativeDelivery.IsUseDeliveryAvailability = value; RefreshDataColumns(); }
        }

        /// <summary>配信期間の列を使うかどうか</summary>
        public bool IsUseDeliveryDate
        {
            get { return mRelativeDelivery.IsUseDeliveryDate; }
            set { mRelativeDelivery.IsUseDeliveryDate = value; RefreshDataColumns(); }
        }

        /// <summary>配信先の列を使うかどうか</summary>
        public bool IsUseDeliveryDestination
        {
            get { return mRelativeDelivery.IsUseDeliveryDestination; }
            set { mRelativeDelivery.IsUseDeliveryDestination = value; RefreshDataColumns(); }
        }

        /// <summary>容器マスタの列を使うかどうか(プロジェクトの設定)</summary>
        public bool IsUseContainMaster
        {
            // Project-level switches read through the finder; a null finder reads as false.
            get { return mProjectFinder != null && mProjectFinder.UseContainerMasterTable; }
        }

        /// <summary>1件に複数のレイアウトを選べるかどうか(プロジェクトの設定)</summary>
        public bool UseMultipleLayout
        {
            get { return mProjectFinder != null && mProjectFinder.SelectMultipleLayoutValue; }
        }

        /// <summary>検索バーコードのキーの詳細設定を使えるかどうか</summary>
        public bool IsEnableBarcodeSearchKeyDetailSettings
        {
            get { InputDeviceInfo info = InputDeviceInfo; return info != null && info.PresetTableInfo.IsEnableBarcodeSearchKeyDetailSettings; }
        }

        /// <summary>登録できるレコード数の最大値</summary>
        public int RecordCountMax
        {
            // 0 when no input device is known; ChangePrinter treats 0 as no limit.
            get { InputDeviceInfo info = InputDeviceInfo; return (info == null) ? 0 : info.PresetTableInfo.RecordCountMax; }
        }

        /// <summary>権限属性の詳細設定</summary>
        public PresetTableGrantAttributeDetailSettings PresetTableGrantAttributeDetailSettings
        {
            get { return mGrantAttributeDetailSettings; }
            set { mGrantAttributeDetailSettings = value; mIsChanged = true; }
        }

        /// <summary>取り込みで誤りがあった行(キー)と列の番号</summary>
        public Dictionary<int, List<int>> ImportErrorDictionary
        {
            get { return mImportErrorDictionary; }
            set { mImportErrorDictionary = value; }
        }

        /// <summary>データ(列名は項目定義の Name)</summary>
        public DataTable Data
        {
            get { return mData; }
            // Assigning a table marks the preset table changed; the new table's columns are not
            // checked against the definitions.
            set { mData = value; mIsChanged = true; }
        }

        /// <summary>利用者が定義した項目</summary>
        public IList<PresetTableDefinition> UserDefinitions
        {
            get { return mUserDefinitions; }
        }

        /// <summary>
        /// 入力機と設定で決まるシステムの項目(配信可否、プリセット番号、名前、検索名、分類、レイアウト番号、容器マスタ、配信期間、配信先の順)
        /// </summary>
        public IList<PresetTableDefinition> SystemDefinitions
        {
            get
            {
                // Built anew on every call, so the returned definitions are new objects each time
                // and do not match earlier ones by reference.
                List<PresetTableDefinition> result = new List<PresetTableDefinition>();
                InputDeviceInfo info = InputDeviceInfo;
                if (IsUseDeliveryAvailability)
                {
                    result.Add(new PresetTableDefinition(this, PresetTableDefinitionTypes.DeliveryAvailability));
                }
                result.Add(new PresetTableDefinition(this, PresetTableDefinitionTypes.PresetNo));
                result.Add(new PresetTableDefinition(this, PresetTableDefinitionTypes.PresetName));
                // The search-name column exists only when the input device supports name search.
                if (info != null && info.FunctionInfo.IsAvailableNameSearch)
                {
                    result.Add(new PresetTableDefinition(this, PresetTableDefinitionTypes.SearchName));
                }
                // CategoryRecursiveCount picks how many category levels appear. No finder gives -1
                // and no level, 0 gives large only, 1 adds middle, and 2 or more gives all three.
                int level = (mProjectFinder == null) ? -1 : mProjectFinder.CategoryRecursiveCount;
                if (level >= 0) result.Add(new PresetTableDefinition(this, PresetTableDefinitionTypes.CategoryLarge));
                if (level >= 1) result.Add(new PresetTableDefinition(this, PresetTableDefinitionTypes.CategoryMiddle));
                if (level >= 2) result.Add(new PresetTableDefinition(this, PresetTableDefinitionTypes.CategorySmall));
                result.Add(new PresetTableDefinition(this, PresetTableDefinitionTypes.LayoutNo));
                if (IsUseContainMaster)
                {
                    result.Add(new PresetTableDefinition(this, PresetTableDefinitionTypes.ContainerMaster));
                }
                if (IsUseDeliveryDate)
                {
                    result.Add(new PresetTableDefinition(this, PresetTableDefinitionTypes.DeliveryStartDate));
                    result.Add(new PresetTableDefinition(this, PresetTableDefinitionTypes.DeliveryEndDate));
                }
                if (IsUseDeliveryDestination)
                {
                    result.Add(new PresetTableDefinition(this, PresetTableDefinitionTypes.DeliveryDestination));
                }
                return result;
            }
        }

        /// <summary>システムの項目と利用者の項目のすべて(列の順)</summary>
        public IList<PresetTableDefinition> AllDefinitions
        {
            get
            {
                // System definitions come first, then user ones; this is the column order
                // CreateDataTable uses.
                List<PresetTableDefinition> result = new List<PresetTableDefinition>(SystemDefinitions);
                result.AddRange(mUserDefinitions);
                return result;
            }
        }

        #endregion

        #region 項目定義

        /// <summary>指定した種類の項目を返します(無い場合はnull)。</summary>
        public PresetTableDefinition GetDefinition(PresetTableDefinitionTypes definitionType)
        {
            // Rebuilds AllDefinitions on each call and returns the first match. A type turned off
            // by the settings returns null, which GetString and SetCell treat as a missing column.
            foreach (PresetTableDefinition definition in AllDefinitions)
            {
                if (definition.DefinitionType == definitionType)
                {
                    return definition;
                }
            }
            return null;
        }

        /// <summary>指定した名前(Name)の項目を返します(無い場合はnull)。</summary>
        public PresetTableDefinition GetDefinition(string name)
        {
            // Null or empty names match nothing.
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            // System definitions are searched first, so a user definition named like a system one
            // is never returned here.
            foreach (PresetTableDefinition definition in AllDefinitions)
            {
                if (definition.Name == name)
                {
                    return definition;
                }
            }
            return null;
        }

        /// <summary>検索バーコードのキーとする項目を返します(無い場合はnull)。</summary>
        public PresetTableDefinition GetBarocdeSearchDefinition()
        {
            // Only user definitions can be the barcode search key; the first with that attribute
            // wins.
            foreach (PresetTableDefinition definition in mUserDefinitions)
            {
                if (definition.GrantAttribute == GrantAttributeTypes.BarocdeSearchKey)
                {
                    return definition;
                }
            }
            return null;
        }

        /// <summary>指定した名前の利用者の項目を末尾に加えます。</summary>
        public PresetTableDefinition AddNewDefinition(string name)
        {
            PresetTableFileDefinition fileDefinition = new PresetTableFileDefinition();
            // A null name becomes empty, giving a definition with no name.
            fileDefinition.Name = name ?? string.Empty;
            PresetTableDefinition definition = new PresetTableDefinition(this, fileDefinition);
            AddNewDefinition(definition);
            return definition;
        }

        /// <summary>フィールドの長さ・入力チェックを写した利用者の項目を末尾に加えます。</summary>
        public PresetTableDefinition AddNewDefinition(LayoutItemField field)
        {
            PresetTableFileDefinition fileDefinition = new PresetTableFileDefinition();
            // Leading spaces are removed from the field name; length and input checks are copied
            // from the field.
            fileDefinition.Name = field.Name.TrimStart(' ');
            fileDefinition.Length = field.FieldLength;
            fileDefinition.InputCharCheck = field.InputCharCheckType;
            fileDefinition.InputLengthCheck = field.InputLengthCheck;
            PresetTableDefinition definition = new PresetTableDefinition(this, fileDefinition);
            AddNewDefinition(definition);
            return definition;
        }

        /// <summary>利用者の項目を末尾に加えます。</summary>
        public void AddNewDefinition(PresetTableDefinition definition)
        {
            InsertNewDefinition(mUserDefinitions.Count, definition);
        }

        /// <summary>利用者の項目を指定の位置に挿入します。null の場合は名前の無い項目を挿入します。</summary>
        public void InsertNewDefinition(int index, PresetTableDefinition definition)
        {
            // A null argument inserts a definition with no name.
            if (definition == null)
            {
                definition = new PresetTableDefinition(this, new PresetTableFileDefinition());
            }
            // Parent is set here, so a definition taken from another table now refers to this one.
            definition.Parent = this;
            // The index is clamped: with four definitions, -3 inserts at 0 and 99 appends at 4.
            mUserDefinitions.Insert(Math.Min(Math.Max(index, 0), mUserDefinitions.Count), definition);
            mIsChanged = true;
            // Every definition change ends in RefreshDataColumns, so the data's columns follow the
            // definitions.
            RefreshDataColumns();
        }

        /// <summary>同じ名前の利用者の項目を指定の項目で置き換えます。</summary>
        /// <returns>置き換えたらtrue</returns>
        public bool ReplacementDefinition(PresetTableDefinition definition)
        {
            for (int i = 0; i < mUserDefinitions.Count; i++)
            {
                // Only the first user definition with the same name is replaced; its column keeps
                // its values because columns are matched by name.
                if (mUserDefinitions[i].Name == definition.Name)
                {
                    definition.Parent = this;
                    mUserDefinitions[i] = definition;
                    mIsChanged = true;
                    RefreshDataColumns();
                    return true;
                }
            }
            // With no match, definitions and data are left untouched.
            return false;
        }

        /// <summary>指定の位置の利用者の項目を削除します。</summary>
        public void RemoveDefinitionAt(int index)
        {
            // An invalid index throws ArgumentOutOfRangeException from List.RemoveAt; the removed
            // definition's column and its values disappear on refresh.
            mUserDefinitions.RemoveAt(index);
            mIsChanged = true;
            RefreshDataColumns();
        }

        /// <summary>利用者の項目を1つ前に移します。</summary>
        public void MoveDefinitionUp(int index)
        {
            // Out-of-range indexes, and 0, are ignored. Moving changes only the column order,
            // since values follow their column names.
            if (index > 0 && index < mUserDefinitions.Count)
            {
                PresetTableDefinition definition = mUserDefinitions[index];
                mUserDefinitions.RemoveAt(index);
                mUserDefinitions.Insert(index - 1, definition);
                mIsChanged = true;
                RefreshDataColumns();
            }
        }

        /// <summary>利用者の項目を1つ後に移します。</summary>
        public void MoveDefinitionDown(int index)
        {
            // The last index cannot move down, and invalid indexes are ignored.
            if (index >= 0 && index < mUserDefinitions.Count - 1)
            {
                PresetTableDefinition definition = mUserDefinitions[index];
                mUserDefinitions.RemoveAt(index);
                mUserDefinitions.Insert(index + 1, definition);
                mIsChanged = true;
                RefreshDataColumns();
            }
        }

        /// <summary>利用者の項目をすべて削除します。</summary>
        public void ClearDefinition()
        {
            mUserDefinitions.Clear();
            mIsChanged = true;
            RefreshDataColumns();
        }

        /// <summary>末尾の名前の無い利用者の項目を削除します。</summary>
        public void RemoveLastUnavailableDefinitions()
        {
            // Stops at the first available definition from the end: [A, x, B, x, x], with x
            // unavailable, becomes [A, x, B].
            while (mUserDefinitions.Count > 0 && !mUserDefinitions[mUserDefinitions.Count - 1].IsAvailable)
            {
                mUserDefinitions.RemoveAt(mUserDefinitions.Count - 1);
                mIsChanged = true;
            }
            // Columns are rebuilt even when nothing was removed.
            RefreshDataColumns();
        }

        /// <summary>名前の無い利用者の項目をすべて削除します。</summary>
        public void RemoveAllUnavailableItems()
        {
            // Unlike the method above, unavailable definitions are removed wherever they stand.
            if (mUserDefinitions.RemoveAll(delegate(PresetTableDefinition d) { return !d.IsAvailable; }) > 0)
            {
                mIsChanged = true;
            }
            RefreshDataColumns();
        }

        /// <summary>
        /// 項目定義を変えた後のデータを作ります。システムの項目は同じ名前の列から、
        /// 利用者の項目は対応表(元の項目→変更後の項目)で元の項目の列から値を写します。
        /// </summary>
        public DataTable ReflectDefinitionChangeInData(IDictionary<PresetTableDefinition, PresetTableDefinition> changeRelatedDefinitions, DataTable originalData)
        {
            // The new table is built from the current definitions, so this must be called after
            // the definitions have been changed.
            DataTable result = CreateDataTable();
            Dictionary<string, string> sourceColumns = new Dictionary<string, string>();
            foreach (KeyValuePair<PresetTableDefinition, PresetTableDefinition> pair in changeRelatedDefinitions)
            {
                // Maps new name to old name: a pair (old Price, new Cost) gives
                // sourceColumns[Cost] = Price. Pairs with a null side are skipped.
                if (pair.Value != null && pair.Key != null)
                {
                    sourceColumns[pair.Value.Name] = pair.Key.Name;
                }
            }
            foreach (DataRow originalRow in originalData.Rows)
            {
                // Deleted rows are skipped, since reading their values would throw.
                if (originalRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                DataRow row = result.NewRow();
                foreach (DataColumn column in result.Columns)
                {
                    string sourceName;
                    // Columns without a mapping read the column of the same name, which covers
                    // system columns and unchanged user ones.
                    if (!sourceColumns.TryGetValue(column.ColumnName, out sourceName))
                    {
                        sourceName = column.ColumnName;
                    }
                    // A missing source column or null cell leaves DBNull; other values go through
                    // ConvertCell for the new column's type.
                    if (originalData.Columns.Contains(sourceName) && !originalRow.IsNull(sourceName))
                    {
                        row[column] = ConvertCell(originalRow[sourceName], column.DataType);
                    }
                }
                // Every row of the result is Added, so the data reads as changed once this table
                // is assigned to Data.
                result.Rows.Add(row);
            }
            return result;
        }

        /// <summary>
        /// 項目定義をファイルに書き出します(システムの項目と利用者の項目)。
        /// </summary>
        public void Export(string filePath)
        {
            PresetTableDefinitionImportExportFile file = new PresetTableDefinitionImportExportFile();
            // The multiple-layout setting is read once and passed to each system definition's
            // export.
            bool multipleLayout = UseMultipleLayout;
            foreach (PresetTableDefinition definition in SystemDefinitions)
            {
                definition.SetPresetTableSystemDefinitionImporExportFile(file, multipleLayout);
            }
            foreach (PresetTableDefinition definition in mUserDefinitions)
            {
                definition.SetPresetTableUserDefinitionImporExportFile(file);
            }
            // The target file is overwritten and written as UTF-8 XML.
            using (StreamWriter writer = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                new XmlSerializer(typeof(PresetTableDefinitionImportExportFile)).Serialize(writer, file);
            }
        }

        /// <summary>
        /// 項目がプリセットテーブルの項目を参照している、レイアウトのフィールドを返します。
        /// </summary>
        public static IList<LayoutItemField> GetPresetTableReferenceField(Layout layout, PresetTableDefinition definition)
        {
            List<LayoutItemField> result = new List<LayoutItemField>();
            // A null layout or definition yields an empty list, which is how CheckDefinition
            // handles a missing layout.
            if (layout == null || definition == null)
            {
                return result;
            }
            foreach (LayoutItem item in layout.UserItems)
            {
                LayoutItemField field = item as LayoutItemField;
                // Only user items that are fields and name this definition exactly are returned.
                if (field != null && field.PresetTableDefinitionName == definition.Name)
                {
                    result.Add(field);
                }
            }
            return result;
        }

        #endregion

        #region データ

        /// <summary>大分類名を返します。</summary>
        public string GetCategoryLarge(DataRow dataRow)
        {
            return GetString(dataRow, PresetTableDefinitionTypes.CategoryLarge);
        }

        /// <summary>中分類名を返します。</summary>
        public string GetCategoryMidlle(DataRow dataRow)
        {
            return GetString(dataRow, PresetTableDefinitionTypes.CategoryMiddle);
        }

        /// <summary>小分類名を返します。</summary>
        public string GetCategorySmall(DataRow dataRow)
        {
            return GetString(dataRow, PresetTableDefinitionTypes.CategorySmall);
        }

        /// <summary>配信可否が「可」かどうか(列が無い場合は可)を返します。</summary>
        public bool GetIsDeliveryAvailability(DataRow dataRow)
        {
            PresetTableDefinition definition = GetDefinition(PresetTableDefinitionTypes.DeliveryAvailability);
            // A missing definition, column or value counts as available.
            if (definition == null || !dataRow.Table.Columns.Contains(definition.Name) || dataRow.IsNull(definition.Name))
            {
                return true;
            }
            return Convert.ToBoolean(dataRow[definition.Name], CultureInfo.InvariantCulture);
        }

        /// <summary>配信終了日が過ぎていないかどうか(日付が無い場合は過ぎていない)を返します。</summary>
        public bool GetIsDeliveryEndDate(DataRow dataRow)
        {
            string text = GetString(dataRow, PresetTableDefinitionTypes.DeliveryEndDate);
            DateTime endDate;
            // Empty or unparsable text counts as not past; parsing uses the invariant culture.
            if (string.IsNullOrEmpty(text) || !DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out endDate))
            {
                return true;
            }
            // Only the date part is compared, and the end day itself still counts as within
            // delivery.
            return DateTime.Today <= endDate.Date;
        }

        /// <summary>容器マスタのレコードを返します(指定が無い・見つからない場合はnull)。</summary>
        public StringTableRecord GetContainMasterRecord(DataRow dataRow)
        {
            // The record is looked up only when the container master is in use and a finder
            // exists.
            if (!IsUseContainMaster || mProjectFinder == null)
            {
                return null;
            }
            return mProjectFinder.GetContainMasterRecord(GetString(dataRow, PresetTableDefinitionTypes.ContainerMaster));
        }

        /// <summary>
        /// 行のレイアウト番号(複数の場合は既定のレイアウト番号)のプリセットレイアウトを返します(無い場合はnull)。
        /// </summary>
        public ProjectPresetLayout GetProjectPresetLayout(DataRow dataRow)
        {
            // A layout display text in the cell is turned back into a number first.
            string text = ToLayoutNoString(GetString(dataRow, PresetTableDefinitionTypes.LayoutNo));
            if (UseMultipleLayout)
            {
                // With multiple layouts the cell reads default|list, e.g. "3|1,3,5", and only the
                // default part "3" is used. A "-" default fails to parse and gives null.
                text = text.Split('|')[0];
            }
            int layoutNo;
            if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out layoutNo))
            {
                return null;
            }
            return FindPresetLayout(layoutNo);
        }

        /// <summary>
        /// 行で選ばれたプリセットレイアウトの一覧を返します(「*」はすべてのプリセットレイアウト)。
        /// </summary>
        public List<ProjectPresetLayout> GetProjectPresetLayoutList(DataRow dataRow)
        {
            List<ProjectPresetLayout> result = new List<ProjectPresetLayout>();
            string text = ToLayoutNoString(GetString(dataRow, PresetTableDefinitionTypes.LayoutNo));
            string[] parts = text.Split('|');
            // Two parts mean default|list, and the list is the second part; otherwise the whole
            // text is the list.
            string list = (parts.Length == 2) ? parts[1] : parts[0];
            // "*" selects every preset layout of the project, or none when there is no finder.
            if (list == "*")
            {
                if (mProjectFinder != null)
                {
                    result.AddRange(mProjectFinder.PresetLayouts);
                }
                return result;
            }
            foreach (string item in list.Split(','))
            {
                int layoutNo;
                ProjectPresetLayout layout;
                // Non-numbers, unknown numbers and repeats are skipped: "2|5,x,5,9" with layouts 5
                // and 9 gives [5, 9].
                if (int.TryParse(item, NumberStyles.Integer, CultureInfo.InvariantCulture, out layoutNo)
                    && (layout = FindPresetLayout(layoutNo)) != null && !result.Contains(layout))
                {
                    result.Add(layout);
                }
            }
            return result;
        }

        /// <summary>
        /// データ入力画面が表示するレイアウトの名前(「[番号] 名前」、複数の場合は既定のレイアウト)を番号に戻します。
        /// </summary>
        private string ToLayoutNoString(string text)
        {
            // Only the first part can be a display text. It is replaced by the number of the
            // layout whose ToString() text equals it, and other parts are left as they are.
            string[] parts = text.Split('|');
            foreach (ProjectPresetLayout layout in (mProjectFinder == null) ? new List<ProjectPresetLayout>() : mProjectFinder.PresetLayouts)
            {
                if (layout != null && parts[0] == layout.ToString())
                {
                    parts[0] = layout.No.ToString(CultureInfo.InvariantCulture);
                }
            }
            // Text without '|' comes back unchanged, apart from that replacement.
            return string.Join("|", parts);
        }

        private ProjectPresetLayout FindPresetLayout(int layoutNo)
        {
            if (mProjectFinder != null)
            {
                // First layout with the number, or null.
                foreach (ProjectPresetLayout layout in mProjectFinder.PresetLayouts)
                {
                    if (layout.No == layoutNo)
                    {
                        return layout;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 行のデータを、プリセットレイアウトの写しの、項目を参照するフィールドに設定して返します。
        /// プリセットレイアウトを指定しない場合は、行のレイアウト番号のものを使います。
        /// </summary>
        public ProjectPresetLayout SetDataToPresetLayout(DataRow dataRow, ProjectPresetLayout projectPresetLayout, LayoutItem.EditMode mode)
        {
            // A layout passed in takes precedence over the row's layout number.
            ProjectPresetLayout baseLayout = projectPresetLayout ?? GetProjectPresetLayout(dataRow);
            if (baseLayout == null)
            {
                return null;
            }
            // The layout is cloned, so filling fields never changes the project's preset layout;
            // the result wraps the copy and keeps the base layout.
            Layout layout = (Layout)baseLayout.GetLayout().Clone();
            ProjectPresetLayout result = new ProjectPresetLayout(baseLayout.No, null, layout, baseLayout);
            // Only user definitions feed fields, and definitions with no column in the row are
            // skipped.
            foreach (PresetTableDefinition definition in mUserDefinitions)
            {
                if (!dataRow.Table.Columns.Contains(definition.Name))
                {
                    continue;
                }
                // Null cells become empty strings through Convert.ToString.
                string value = Convert.ToString(dataRow[definition.Name], CultureInfo.InvariantCulture);
                foreach (LayoutItemField field in GetPresetTableReferenceField(layout, definition))
                {
                    try
                    {
                        // A WarningException from one field is ignored, so the remaining fields
                        // are still filled.
                        field.DataSetText = value;
                    }
                    catch (System.ComponentModel.WarningException)
                    {
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 行の検索バーコードの文字列を、検索バーコードの項目(無い場合はプリセット番号)から作ります。
        /// </summary>
        public string GetSearchBarcodeString(DataRow dataRow, ProjectPresetLayout projectPresetLayout)
        {
            // Null or deleted rows give null; GetSearchBarcodeDictionary skips deleted rows before
            // calling this.
            if (dataRow == null || dataRow.RowState == DataRowState.Deleted)
            {
                return null;
            }
            // Falls back to the preset number when no user definition is the barcode search key.
            PresetTableDefinition definition = GetBarocdeSearchDefinition() ?? GetDefinition(PresetTableDefinitionTypes.PresetNo);
            if (definition == null || !dataRow.Table.Columns.Contains(definition.Name))
            {
                // Without a definition or column the barcode is empty, and CheckSearchBarcode then
                // passes.
                return string.Empty;
            }
            return Convert.ToString(dataRow[definition.Name], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 行の検索バーコードに使う項目の表示名を返します。
        /// </summary>
        public string GetSearchBarcodeDefinitionNameString(DataRow dataRow, ProjectPresetLayout projectPresetLayout)
        {
            PresetTableDefinition definition = GetBarocdeSearchDefinition() ?? GetDefinition(PresetTableDefinitionTypes.PresetNo);
            return (definition == null) ? string.Empty : definition.DisplayName;
        }

        /// <summary>行ごとの検索バーコードの辞書を作ります(削除した行は除きます)。</summary>
        public IDictionary<DataRow, string> GetSearchBarcodeDictionary(IList<DataRow> rows)
        {
            Dictionary<DataRow, string> dictionary = new Dictionary<DataRow, string>();
            foreach (DataRow row in rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    // Keyed by row object, so CheckSearchBarcode can leave out the checked row by
                    // reference.
                    dictionary[row] = GetSearchBarcodeString(row, null);
                }
            }
            return dictionary;
        }

        /// <summary>行ごとの検索バーコードの辞書を作ります(削除した行は除きます)。</summary>
        public IDictionary<DataRow, string> GetSearchBarcodeDictionary(DataTable dataTable)
        {
            // Copies the rows into a list and delegates to the list overload.
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow row in dataTable.Rows)
            {
                rows.Add(row);
            }
            return GetSearchBarcodeDictionary(rows);
        }

        /// <summary>
        /// 行の検索バーコードが他の行と重複していないかを調べます。
        /// </summary>
        /// <returns>重複がなければtrue。重複があれば message に理由</returns>
        public bool CheckSearchBarcode(IDictionary<DataRow, string> searchDictionary, DataRow dataRow, ProjectPresetLayout projectPresetLayout, out string message)
        {
            message = string.Empty;
            string barcode = GetSearchBarcodeString(dataRow, projectPresetLayout);
            // An empty barcode is never reported as a duplicate.
            if (string.IsNullOrEmpty(barcode))
            {
                return true;
            }
            // Without a prepared dictionary, one is built from the row's whole table on every
            // call; passing one avoids rebuilding it for each row checked.
            IDictionary<DataRow, string> dictionary = searchDictionary ?? GetSearchBarcodeDictionary(dataRow.Table);
            foreach (KeyValuePair<DataRow, string> pair in dictionary)
            {
                // Compared as exact strings, ignoring the checked row itself; the first other row
                // with the same text produces the message.
                if (pair.Key != dataRow && pair.Value == barcode)
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputSearchBarcodeDuplicateError, barcode);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// プリセット番号がほかの行と重複していれば例外を投げます。
        /// </summary>
        public void CheckDuplicatePresetNo(int presetNo, DataRow excludeRow, string parameterName)
        {
            // No rows are treated as about to lose their number.
            CheckDuplicatePresetNo(presetNo, excludeRow, null, parameterName);
        }

        /// <summary>
        /// プリセット番号がほかの行(除く行と、番号を消す予定の行を除く)と重複していれば例外を投げます。
        /// </summary>
        public void CheckDuplicatePresetNo(int presetNo, DataRow excludeRow, IList<DataRow> ignoredRows, string parameterName)
        {
            PresetTableDefinition definition = GetDefinition(PresetTableDefinitionTypes.PresetNo);
            // Only the live table mData is searched, not the table of the excluded row.
            foreach (DataRow row in mData.Rows)
            {
                // Skips the excluded row, deleted rows, rows being renumbered and rows without a
                // number.
                if (row == excludeRow || row.RowState == DataRowState.Deleted || (ignoredRows != null && ignoredRows.Contains(row)) || row.IsNull(definition.Name))
                {
                    continue;
                }
                // The first equal number throws ArgumentException; leading spaces of the parameter
                // name are trimmed for the message.
                if (Convert.ToInt32(row[definition.Name], CultureInfo.InvariantCulture) == presetNo)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessage.DuplicateError, (parameterName ?? string.Empty).TrimStart(' ')));
                }
            }
        }

        /// <summary>
        /// データの検査で、指定した項目の値が value の場合は replaceValue として検査するようにします。
        /// </summary>
        public void SetCheckDataReplaceValue(string definitionName, string value, string replaceValue)
        {
            // One pair per definition name; a later call replaces the earlier pair.
            mCheckDataReplaceValues[definitionName] = new KeyValuePair<string, string>(value, replaceValue);
        }

        /// <summary>
        /// 行の値を項目定義で検査し、誤りを返します。
        /// </summary>
        /// <param name="rows">検査する行(キーは全データ中の行の位置(0から)。誤りの行番号はキー+1)</param>
        public IList<PresetTableDataException> CheckData(IDictionary<int, DataRow> rows)
        {
            List<PresetTableDataException> result = new List<PresetTableDataException>();
            // Keys are sorted so that errors come out in row order; key 0 is reported as record 1.
            List<int> indexes = new List<int>(rows.Keys);
            indexes.Sort();
            foreach (int index in indexes)
            {
                DataRow row = rows[index];
                // Null and deleted rows are skipped.
                if (row != null && row.RowState != DataRowState.Deleted)
                {
                    result.AddRange(CheckValues(row, index + 1));
                }
            }
            return result;
        }

        /// <summary>
        /// 1行の値・プリセットレイアウト・容器マスタ・検索バーコードの重複を検査し、誤りを返します。
        /// </summary>
        public IList<PresetTableDataException> CheckRecordData(DataRow dataRow, int index, ProjectPresetLayout projectPresetLayout, StringTableRecord containMasterRecord, IDictionary<DataRow, string> searchDictionary)
        {
            // A single layout, even a null one, is wrapped in a list; a null layout then triggers
            // the missing-layout error.
            return CheckRecordData(dataRow, index, new List<ProjectPresetLayout>(new ProjectPresetLayout[] { projectPresetLayout }), containMasterRecord, searchDictionary);
        }

        /// <summary>
        /// 1行の値・プリセットレイアウト・容器マスタ・検索バーコードの重複を検査し、誤りを返します。
        /// </summary>
        public IList<PresetTableDataException> CheckRecordData(DataRow dataRow, int index, IList<ProjectPresetLayout> projectPresetLayouts, StringTableRecord containMasterRecord, IDictionary<DataRow, string> searchDictionary)
        {
            // index is 0-based, while record numbers in the errors are 1-based.
            List<PresetTableDataException> result = new List<PresetTableDataException>(CheckValues(dataRow, index + 1));
            string presetNo = GetString(dataRow, PresetTableDefinitionTypes.PresetNo);
            string presetName = GetString(dataRow, PresetTableDefinitionTypes.PresetName);
            // A null list, an empty list or a null entry means the row's layout could not be
            // resolved.
            if (projectPresetLayouts == null || projectPresetLayouts.Count == 0 || projectPresetLayouts.Contains(null))
            {
                PresetTableDefinition layoutNo = GetDefinition(PresetTableDefinitionTypes.LayoutNo);
                result.Add(new PresetTableDataException(index + 1, MessageSeverity.Error, presetNo, presetName,
                    (layoutNo == null) ? string.Empty : layoutNo.DisplayName, ErrorMessage.PresetLayoutNotExist));
            }
            // A container-master error is raised only when a number is entered but no record was
            // found; an empty cell is allowed.
            if (IsUseContainMaster && containMasterRecord == null && !string.IsNullOrEmpty(GetString(dataRow, PresetTableDefinitionTypes.ContainerMaster)))
            {
                result.Add(new PresetTableDataException(index + 1, MessageSeverity.Error, presetNo, presetName,
                    GetDefinition(PresetTableDefinitionTypes.ContainerMaster).DisplayName, ErrorMessage.ContainMasterRegistrationNoNotExist));
            }
            string message;
            // searchDictionary is passed through, so a null dictionary is rebuilt from the row's
            // table.
            if (!CheckSearchBarcode(searchDictionary, dataRow, null, out message))
            {
                result.Add(new PresetTableDataException(index + 1, MessageSeverity.Error, presetNo, presetName,
                    GetSearchBarcodeDefinitionNameString(dataRow, null), message));
            }
            return result;
        }

        /// <summary>
        /// プリセットレイアウトのフィールドが参照する利用者の項目が、フィールドに収まるかを検査します。
        /// </summary>
        public IList<PresetTableDefinitionException> CheckDefinition(ProjectPresetLayout projectPresetLayout)
        {
            List<PresetTableDefinitionException> result = new List<PresetTableDefinitionException>();
            // A null layout gives no referencing fields and so no errors.
            Layout layout = (projectPresetLayout == null) ? null : projectPresetLayout.GetLayout();
            foreach (PresetTableDefinition definition in mUserDefinitions)
            {
                foreach (LayoutItemField field in GetPresetTableReferenceField(layout, definition))
                {
                    try
                    {
                        definition.ValidateDataSetField(field);
                    }
                    catch (Exception ex)
                    {
                        result.Add(new PresetTableDefinitionException(definition.DisplayName, ex.Message, ex));
                    }
                }
            }
            return result;
        }

        private IList<PresetTableDataException> CheckValues(DataRow dataRow, int recordNo)
        {
            List<PresetTableDataException> result = new List<PresetTableDataException>();
            string presetNo = GetString(dataRow, PresetTableDefinitionTypes.PresetNo);
            string presetName = GetString(dataRow, PresetTableDefinitionTypes.PresetName);
            foreach (PresetTableDefinition definition in AllDefinitions)
            {
                // Definitions without a column, such as ones turned off, are skipped.
                if (!dataRow.Table.Columns.Contains(definition.Name))
                {
                    continue;
                }
                // Null cells are checked as empty strings.
                string value = Convert.ToString(dataRow[definition.Name], CultureInfo.InvariantCulture);
                KeyValuePair<string, string> replace;
                // The replacement applies only when the cell equals the registered value exactly,
                // and it happens before the layout-number conversion.
                if (mCheckDataReplaceValues.TryGetValue(definition.Name, out replace) && value == replace.Key)
                {
                    value = replace.Value;
                }
                if (definition.DefinitionType == PresetTableDefinitionTypes.LayoutNo)
                {
                    // Layout display texts are turned back into numbers before validation.
                    value = ToLayoutNoString(value);
                }
                try
                {
                    definition.ValidateInputValue(value);
                }
                catch (Exception ex)
                {
                    result.Add(new PresetTableDataException(recordNo, MessageSeverity.Error, presetNo, presetName, definition.DisplayName, ex.Message, ex));
                }
            }
            return result;
        }

        #endregion

        #region 取り込み

        /// <summary>
        /// ヘッダー付きの CSV・TSV ファイルを取り込みます。列は項目の表示名(または Name)で対応付けます。
        /// </summary>
        /// <exception cref="PresetHeaderMismatchException">対応付けられない列がある</exception>
        public DataTable ImportData(string filePath, DelimiterTypes fileType)
        {
            // Read with a header line, the system default encoding and no alternative delimiter.
            DataTable loaded = TextFileUtility.ReadToDataTable(filePath, fileType, false, Encoding.Default, true);
            DataTable result = CreateDataTable();
            Dictionary<DataColumn, DataColumn> map = new Dictionary<DataColumn, DataColumn>();
            foreach (DataColumn column in loaded.Columns)
            {
                foreach (PresetTableDefinition definition in AllDefinitions)
                {
                    // A file column matches a definition by display name or by Name, and the first
                    // matching definition in column order wins.
                    if (column.ColumnName == definition.DisplayName || column.ColumnName == definition.Name)
                    {
                        map[column] = result.Columns[definition.Name];
                        break;
                    }
                }
            }
            // Any file column that matched nothing aborts the import; headers No, Name and Extra,
            // with Extra unknown, throw with count 2.
            if (map.Count < loaded.Columns.Count)
            {
                throw new PresetHeaderMismatchException(map.Count);
            }
            foreach (DataRow loadedRow in loaded.Rows)
            {
                DataRow row = result.NewRow();
                foreach (KeyValuePair<DataColumn, DataColumn> pair in map)
                {
                    // Values go through ConvertCell, so a non-numeric preset number becomes DBNull
                    // instead of failing.
                    row[pair.Value] = ConvertCell(loadedRow[pair.Key], pair.Value.DataType);
                }
                result.Rows.Add(row);
            }
            return result;
        }

        /// <summary>
        /// 取り込み設定で外部データを取り込みます。プリセット番号の設定が無い場合は newPresetNo から順に振ります。
        /// </summary>
        public DataTable ImportData(string filePath, LayoutTextMerge importSetting, int newPresetNo)
        {
            // The external file is read through the setting with the system default encoding. Only
            // loaded columns whose names equal a column of the new table are copied; others are
            // dropped.
            DataTable loaded = importSetting.LoadExternalData(filePath, false, Encoding.Default);
            DataTable result = CreateDataTable();
            PresetTableDefinition presetNoDefinition = GetDefinition(PresetTableDefinitionTypes.PresetNo);
            foreach (DataRow loadedRow in loaded.Rows)
            {
                DataRow row = result.NewRow();
                foreach (DataColumn column in loaded.Columns)
                {
                    if (result.Columns.Contains(column.ColumnName))
                    {
                        row[column.ColumnName] = ConvertCell(loadedRow[column], result.Columns[column.ColumnName].DataType);
                    }
                }
                // Rows without a preset number get consecutive numbers from newPresetNo: with 100
                // and the first and third rows empty, those rows get 100 and 101. The numbers are
                // not checked against other rows here.
                if (presetNoDefinition != null && row.IsNull(presetNoDefinition.Name))
                {
                    row[presetNoDefinition.Name] = newPresetNo++;
                }
                result.Rows.Add(row);
            }
            return result;
        }

        /// <summary>
        /// SDカードなどに出力したプリセットテーブルのデータのファイル(PRE_TBL.DAT)を取り込みます。
        /// ファイルは区切りの無い固定長のレコードの並びで、各項目はプリセット番号・名前・レイアウト番号・利用者の項目の順に
        /// PresetTableDataBuilder の幅(プリンタのエンコーディングのバイト数)を持ち、余りはNULで埋められています。
        /// データのファイルが無い場合はnullを返します。
        /// </summary>
        public DataTable ImportData(string headerFilePath, string dataFilePath, string searchFilePath)
        {
            // A missing path or file gives null rather than an empty table.
            if (string.IsNullOrEmpty(dataFilePath) || !File.Exists(dataFilePath))
            {
                return null;
            }
            // Decoded with the printer's encoding, or the system default when no printer is known.
            Encoding encoding = (PrinterInfo == null) ? Encoding.Default : PrinterInfo.Encoding;
            List<PresetTableDefinition> order = new List<PresetTableDefinition>();
            // Field order in each record is preset number, name, layout number, then the user
            // definitions in their current order.
            order.Add(GetDefinition(PresetTableDefinitionTypes.PresetNo));
            order.Add(GetDefinition(PresetTableDefinitionTypes.PresetName));
            order.Add(GetDefinition(PresetTableDefinitionTypes.LayoutNo));
            order.AddRange(mUserDefinitions);
            List<int> widths = new List<int>();
            widths.Add(CommandBuilder.PresetTableDataBuilder.PresetNoLength);
            widths.Add(CommandBuilder.PresetTableDataBuilder.PresetNameLength);
            widths.Add(CommandBuilder.PresetTableDataBuilder.LayoutNoLength);
            // Record length is the sum of the widths; with user lengths 10 and 20 it is the three
            // fixed widths plus 30.
            int recordLength = widths[0] + widths[1] + widths[2];
            foreach (PresetTableDefinition definition in mUserDefinitions)
            {
                widths.Add(definition.Length);
                recordLength += definition.Length;
            }
            byte[] data = File.ReadAllBytes(dataFilePath);
            DataTable result = CreateDataTable();
            // Only whole records are read, and trailing bytes shorter than a record are ignored;
            // 250 bytes with 100-byte records give two rows.
            for (int position = 0; position + recordLength <= data.Length; position += recordLength)
            {
                DataRow row = result.NewRow();
                int offset = position;
                for (int i = 0; i < order.Count; i++)
                {
                    // Padding NULs and spaces are trimmed, and an empty field leaves the cell
                    // DBNull.
                    string value = encoding.GetString(data, offset, widths[i]).TrimEnd('\0', ' ');
                    offset += widths[i];
                    // A null definition still advances the offset, so later fields stay aligned.
                    if (order[i] != null && value.Length > 0)
                    {
                        row[order[i].Name] = ConvertCell(value, result.Columns[order[i].Name].DataType);
                    }
                }
                result.Rows.Add(row);
            }
            return result;
        }

        /// <summary>
        /// 外部データの取り込み設定を返します。利用者の項目ごとに取り込む列を指定します。
        /// </summary>
        public LayoutTextMerge GetImportSetting()
        {
            // An empty setting is created on the file when none exists, so the returned setting
            // writes its format options into the file's own object.
            if (mFile.ImportSetting == null)
            {
                mFile.ImportSetting = new LayoutFileTextMerge();
            }
            // All definitions, system ones included, become data-set items, one per definition in
            // column order.
            return new LayoutTextMerge(AllDefinitions, mFile.ImportSetting, mProjectFinder);
        }

        #endregion

        #region ファイル

        /// <summary>プリンタを変更します。データの長さは新しい入力機の制限を超えたものを報告します。</summary>
        public OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
        {
            OperationMessageCollection messages = new OperationMessageCollection();
            // The file's device fields are replaced first, so RecordCountMax below already reads
            // the new input device.
            mFile.PrinterNo = newDeviceInfo.PrinterInfo.No;
            mFile.InputDeviceType = newDeviceInfo.InputDeviceInfo.DeviceTypeString;
            mIsChanged = true;
            int recordCountMax = RecordCountMax;
            // A limit of 0 means no check; exceeding the limit only adds a warning, and the rows
            // are kept.
            if (recordCountMax > 0 && mData.Rows.Count > recordCountMax)
            {
                messages.Add(new OperationMessage(MessageSeverity.Warning, ObjectStrings.PresetTable, string.Empty,
                    string.Format(CultureInfo.InvariantCulture, ErrorMessage.PresetTableDataCountExceedsMax, recordCountMax)));
            }
            // Columns are rebuilt because the system definitions depend on the input device.
            RefreshDataColumns();
            return messages;
        }

        /// <summary>ファイルに保存します。</summary>
        public void Save()
        {
            // Definitions and rows are written back before saving; afterwards IsChanged = false
            // clears every change source and accepts the row changes.
            SetPresetTableFile();
            mFile.Save();
            IsChanged = false;
        }

        /// <summary>プロジェクト内の指定のパスに保存し、以後そのパスのファイルとします。</summary>
        public void SaveAs(string relativePath)
        {
            SetPresetTableFile();
            // A table created without an archive takes the finder's archive before it is saved.
            if (mFile.ProjectArchive == null && mProjectFinder != null)
            {
                mFile.ProjectArchive = mProjectFinder.ProjectArchive;
            }
            mFile.SaveAs(relativePath, true);
            IsChanged = false;
        }

        /// <summary>バックアップ先のアーカイブに保存します。</summary>
        public void SaveBackup(ProjectArchive projectArchive)
        {
            SetPresetTableFile();
            // Backups do not clear the change flags, so the table still counts as unsaved.
            mFile.SaveBackup(projectArchive);
        }

        /// <summary>バックアップ先のアーカイブの指定のパスに保存します。</summary>
        public void SaveBackupAs(ProjectArchive projectArchive, string relativePath)
        {
            SetPresetTableFile();
            mFile.SaveBackupAs(projectArchive, relativePath);
        }

        /// <summary>ファイルを閉じます。</summary>
        public void Close()
        {
            mFile.Close();
        }

        /// <summary>
        /// 項目定義・設定・データをファイルの形式に書き戻します。
        /// </summary>
        private void SetPresetTableFile()
        {
            // The application title and current file version are stamped on every write-back.
            mFile.CreatorProductName = LibraryConfiguration.Default.ApplicationTitle;
            mFile.FileVersion = PresetTableFile.CurrentFileVersion;
            // Definitions and records are cleared and rewritten, so the file mirrors the current
            // state instead of accumulating entries.
            mFile.Definitions.Clear();
            foreach (PresetTableDefinition definition in mUserDefinitions)
            {
                definition.SetPresetTableFile(mFile);
            }
            mGrantAttributeDetailSettings.SetPresetTableFile(mFile);
            mFile.Records.Clear();
            foreach (DataRow row in mData.Rows)
            {
                // Deleted rows are left out. Records keep the table order, and user data keeps the
                // definition positions, which RecordToRow reads back the same way.
                if (row.RowState != DataRowState.Deleted)
                {
                    mFile.Records.Add(RowToRecord(row));
                }
            }
        }

        #endregion

        #region データ表とレコードの変換

        private static Type GetColumnType(PresetTableDefinitionTypes definitionType)
        {
            // Only availability is bool and the preset number int; every other column, user ones
            // included, holds strings.
            switch (definitionType)
            {
                case PresetTableDefinitionTypes.DeliveryAvailability: return typeof(bool);
                case PresetTableDefinitionTypes.PresetNo: return typeof(int);
                default: return typeof(string);
            }
        }

        private DataTable CreateDataTable()
        {
            DataTable table = new DataTable();
            // The invariant locale keeps comparisons and formatting independent of the user's
            // culture.
            table.Locale = CultureInfo.InvariantCulture;
            foreach (PresetTableDefinition definition in AllDefinitions)
            {
                // A name already in use is skipped, so two definitions with one name share a
                // single column.
                if (!table.Columns.Contains(definition.Name))
                {
                    DataColumn column = table.Columns.Add(definition.Name, GetColumnType(definition.DefinitionType));
                    column.Caption = definition.DisplayName;
                }
            }
            return table;
        }

        /// <summary>
        /// 項目定義の変更に合わせて、データの列を作り直します(同じ名前の列の値は残します)。
        /// </summary>
        private void RefreshDataColumns()
        {
            // Nothing to rebuild before Initialize has created the table.
            if (mData == null)
            {
                return;
            }
            DataTable table = CreateDataTable();
            foreach (DataRow oldRow in mData.Rows)
            {
                // Deleted rows are dropped here, since their values cannot be read.
                if (oldRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                DataRow row = table.NewRow();
                foreach (DataColumn column in table.Columns)
                {
                    // Values are copied by column name and converted to the new type; columns that
                    // no longer exist lose their values.
                    if (mData.Columns.Contains(column.ColumnName) && !oldRow.IsNull(column.ColumnName))
                    {
                        row[column] = ConvertCell(oldRow[column.ColumnName], column.DataType);
                    }
                }
                // Every row of the new table is Added, so IsChanged reports true until the next
                // save or IsChanged = false.
                table.Rows.Add(row);
            }
            mData = table;
        }

        private DataRow RecordToRow(PresetTableFileRecord record, DataTable table)
        {
            DataRow row = table.NewRow();
            // SetCell writes only when the definition and its column exist, so the fields of
            // columns turned off are skipped.
            SetCell(row, PresetTableDefinitionTypes.DeliveryAvailability, record.DeliveryAvailability);
            SetCell(row, PresetTableDefinitionTypes.PresetNo, record.PresetNo);
            SetCell(row, PresetTableDefinitionTypes.PresetName, record.PresetName);
            SetCell(row, PresetTableDefinitionTypes.SearchName, record.SearchName);
            SetCell(row, PresetTableDefinitionTypes.CategoryLarge, record.CategoryLargeName);
            SetCell(row, PresetTableDefinitionTypes.CategoryMiddle, record.CategoryMiddleName);
            SetCell(row, PresetTableDefinitionTypes.CategorySmall, record.CategorySmallName);
            string layoutNo;
            if (record.IsMultipleLayout)
            {
                // Multiple layouts are stored as default|list: default 2 with layouts [1, 2, 4]
                // gives "2|1,2,4", all layouts give "2|*", and no default gives "-".
                string defaultLayoutNo = (record.DefaultLayoutNo > 0) ? record.DefaultLayoutNo.ToString(CultureInfo.InvariantCulture) : "-";
                string list = record.AllSelectMultipleLayout ? "*" : JoinNumbers(record.LayoutNo);
                layoutNo = defaultLayoutNo + "|" + list;
            }
            else
            {
                // A single layout is just its number, or empty when the number is 0 or less.
                layoutNo = (record.DefaultLayoutNo > 0) ? record.DefaultLayoutNo.ToString(CultureInfo.InvariantCulture) : string.Empty;
            }
            SetCell(row, PresetTableDefinitionTypes.LayoutNo, layoutNo);
            // A container registration number of 0 or less is shown as empty.
            SetCell(row, PresetTableDefinitionTypes.ContainerMaster, (record.ContainMasterRegNo > 0) ? record.ContainMasterRegNo.ToString(CultureInfo.InvariantCulture) : string.Empty);
            SetCell(row, PresetTableDefinitionTypes.DeliveryStartDate, record.DeliveryStartDate ?? string.Empty);
            SetCell(row, PresetTableDefinitionTypes.DeliveryEndDate, record.DeliveryEndDate ?? string.Empty);
            SetCell(row, PresetTableDefinitionTypes.DeliveryDestination, JoinNumbers(record.DeliveryDestination));
            // User data is matched by position, Datas[i] going to the i-th user definition;
            // surplus values or definitions are ignored.
            for (int i = 0; i < mUserDefinitions.Count && record.Datas != null && i < record.Datas.Length; i++)
            {
                if (table.Columns.Contains(mUserDefinitions[i].Name))
                {
                    // Null values become empty strings.
                    row[mUserDefinitions[i].Name] = record.Datas[i] ?? string.Empty;
                }
            }
            return row;
        }

        private PresetTableFileRecord RowToRecord(DataRow row)
        {
            PresetTableFileRecord record = new PresetTableFileRecord();
            string availability = GetString(row, PresetTableDefinitionTypes.DeliveryAvailability);
            // Empty, "True" or "1" counts as available; a bool cell comes through GetString as
            // "True" or "False".
            record.DeliveryAvailability = string.IsNullOrEmpty(availability) || availability == bool.TrueString || availability == "1";
            int presetNo;
            // Unparsable or empty preset numbers are stored as 0.
            record.PresetNo = int.TryParse(GetString(row, PresetTableDefinitionTypes.PresetNo), NumberStyles.Integer, CultureInfo.InvariantCulture, out presetNo) ? presetNo : 0;
            record.PresetName = GetString(row, PresetTableDefinitionTypes.PresetName);
            record.SearchName = GetString(row, PresetTableDefinitionTypes.SearchName);
            record.CategoryLargeName = GetString(row, PresetTableDefinitionTypes.CategoryLarge);
            record.CategoryMiddleName = GetString(row, PresetTableDefinitionTypes.CategoryMiddle);
            record.CategorySmallName = GetString(row, PresetTableDefinitionTypes.CategorySmall);
            string layoutNo = GetString(row, PresetTableDefinitionTypes.LayoutNo);
            string[] parts = layoutNo.Split('|');
            int number;
            // Exactly two parts mean multiple layouts: "-|*" gives default 0 and all layouts,
            // while "2|1,4" gives default 2 and layouts [1, 4].
            if (parts.Length == 2)
            {
                record.IsMultipleLayout = true;
                record.DefaultLayoutNo = int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : 0;
                record.AllSelectMultipleLayout = parts[1] == "*";
                record.LayoutNo = record.AllSelectMultipleLayout ? new List<int>() : SplitNumbers(parts[1]);
            }
            else
            {
                // Otherwise the whole text is the single layout number, 0 when it is not a number.
                record.DefaultLayoutNo = int.TryParse(layoutNo, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : 0;
            }
            record.ContainMasterRegNo = int.TryParse(GetString(row, PresetTableDefinitionTypes.ContainerMaster), NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : 0;
            string startDate = GetString(row, PresetTableDefinitionTypes.DeliveryStartDate);
            string endDate = GetString(row, PresetTableDefinitionTypes.DeliveryEndDate);
            // Empty dates are stored as null, and other text is kept as entered.
            record.DeliveryStartDate = string.IsNullOrEmpty(startDate) ? null : startDate;
            record.DeliveryEndDate = string.IsNullOrEmpty(endDate) ? null : endDate;
            record.DeliveryDestination = SplitNumbers(GetString(row, PresetTableDefinitionTypes.DeliveryDestination));
            // One entry per user definition in definition order, empty for a missing column or
            // null cell.
            record.Datas = new string[mUserDefinitions.Count];
            for (int i = 0; i < mUserDefinitions.Count; i++)
            {
                string name = mUserDefinitions[i].Name;
                record.Datas[i] = (row.Table.Columns.Contains(name) && !row.IsNull(name)) ? Convert.ToString(row[name], CultureInfo.InvariantCulture) : string.Empty;
            }
            return record;
        }

        private void SetCell(DataRow row, PresetTableDefinitionTypes definitionType, object value)
        {
            PresetTableDefinition definition = GetDefinition(definitionType);
            if (definition != null && row.Table.Columns.Contains(definition.Name))
            {
                row[definition.Name] = value;
            }
        }

        private string GetString(DataRow dataRow, PresetTableDefinitionTypes definitionType)
        {
            PresetTableDefinition definition = GetDefinition(definitionType);
            // Every missing piece (row, definition, column or value) reads as an empty string.
            if (dataRow == null || definition == null || !dataRow.Table.Columns.Contains(definition.Name) || dataRow.IsNull(definition.Name))
            {
                return string.Empty;
            }
            return Convert.ToString(dataRow[definition.Name], CultureInfo.InvariantCulture);
        }

        private static object ConvertCell(object value, Type dataType)
        {
            // Null or DBNull stays DBNull for every type.
            if (value == null || value == DBNull.Value)
            {
                return DBNull.Value;
            }
            if (dataType == typeof(string))
            {
                // Strings are kept untrimmed.
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            string text = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            if (text.Length == 0)
            {
                return DBNull.Value;
            }
            if (dataType == typeof(bool))
            {
                // "1" or "true" in any case is true, and any other text false.
                return text == "1" || string.Equals(text, bool.TrueString, StringComparison.OrdinalIgnoreCase);
            }
            int number;
            // Any other type is treated as int; text that is not an integer becomes DBNull instead
            // of an error, so "12a" is dropped.
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? (object)number : DBNull.Value;
        }

        private static string JoinNumbers(IList<int> numbers)
        {
            // Null gives an empty string; [1, 2] gives "1,2".
            List<string> texts = new List<string>();
            if (numbers != null)
            {
                foreach (int number in numbers)
                {
                    texts.Add(number.ToString(CultureInfo.InvariantCulture));
                }
            }
            return string.Join(",", texts.ToArray());
        }

        private static List<int> SplitNumbers(string text)
        {
            List<int> numbers = new List<int>();
            // Each part is trimmed and stripped of square brackets, so " [3] ,x,5" gives [3, 5];
            // null or empty text gives an empty list.
            foreach (string item in (text ?? string.Empty).Split(','))
            {
                int number;
                if (int.TryParse(item.Trim().Trim('[', ']'), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    numbers.Add(number);
                }
            }
            return numbers;
        }

        #endregion
    }
}
