/*
 * Keeps a preset table: a DataTable in which each row describes one layout to be issued from a
 * template layout. The table has fixed columns whose ColumnName is a GUID: layout number (int) and
 * name always, then search words, up to three category levels and a container-master number, each
 * added only when the device, project or printer settings enable it. These are followed by one
 * string column for each data-set merge item of the template. Loading reads comma-delimited
 * Unicode text from the project archive, rebuilds the merge-item list from the template, and then
 * rebuilds the schema and copies the old rows through a map from old columns to new ones. Saving
 * writes the same format, with the GUIDs put in place of the fixed columns' captions while
 * writing. The static SetDataToIssue turns each row of a view into a new layout in the template's
 * group, collects row errors and warnings instead of stopping, and saves the project once at the
 * end.
 */
namespace DalleTro.Elements
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using DalleTro.Files;
    using DalleTro.Finder;
    using DalleTro.Language;
    using DalleTro.PrinterInfos;
    using DalleTro.Projects;

    /// <summary>
    /// プリセットデータのデータとプリセットの定義（データではない）を管理します。
    /// </summary>
    [Serializable()]
    public class LayoutPreset : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// レイアウト番号列にマッピングするデフォルトのGUID文字列です。
        /// </summary>
        public const string TAG_LayoutNoGuid = "{51231C1A-39EE-4dad-87C6-2FB4BD3CB4DE}";
        /// <summary>
        /// レイアウト名称列にマッピングするデフォルトのGUID文字列です。
        /// </summary>
        public const string TAG_LayoutNameGuid = "{439D9064-9B49-485b-BDBA-96F33E2712D8}";
        /// <summary>
        /// 検索名列にマッピングするデフォルトのGUID文字列です。
        /// </summary>
        public const string TAG_SearchWordsGuid = "{C9FFA1FC-C434-4221-8CF3-27ED448138F9}";
        /// <summary>
        /// カテゴリー列（大）にマッピングするデフォルトのGUID文字列です。
        /// </summary>
        public const string TAG_CategoryLargeGuid = "{185B0DC3-23DD-40FD-920B-5B3A9DCCF549}";
        /// <summary>
        /// カテゴリー列（中）にマッピングするデフォルトのGUID文字列です。
        /// </summary>
        public const string TAG_CategoryMiddleGuid = "{25BCD80A-00B9-4AE5-B1C3-85C5D7219431}";
        /// <summary>
        /// カテゴリー列（小）にマッピングするデフォルトのGUID文字列です。
        /// </summary>
        public const string TAG_CategorySmallGuid = "{4D3BCAEB-A686-4A6E-B322-19DED2606C5F}";
        /// <summary>
        /// 容器区分校正表登録番号列にマッピングするデフォルトのGUID文字列です。
        /// </summary>
        public const string TAG_ContainerMasterGuid = "{E5AEB9E5-99A8-E383-9EE3-82B9E382BF}";

        /// <summary>
        /// プロジェクトファイル内の相対パスを表します。
        /// </summary>
        private string mRelativePath;
        /// <summary>
        /// レイアウト帳票番号です。
        /// </summary>
        private LayoutPresetItem mLayoutNo;
        /// <summary>
        /// レイアウト帳票名です。
        /// </summary>
        private LayoutPresetItem mLayoutName;
        /// <summary>
        /// 検索名です。
        /// </summary>
        private LayoutPresetItem mSearchWords;
        /// <summary>
        /// カテゴリー（大）です。
        /// </summary>
        private LayoutPresetItem mCategoryLarge;
        /// <summary>
        /// カテゴリー（中）です。
        /// </summary>
        private LayoutPresetItem mCategoryMiddle;
        /// <summary>
        /// カテゴリー（小）です。
        /// </summary>
        private LayoutPresetItem mCategorySmall;
        /// <summary>
        /// 容器区分校正表登録番号です。
        /// </summary>
        private LayoutPresetItem mContainerMaster;
        /// <summary>
        /// 差し込み項目に対応するプリセット項目のリストです。
        /// </summary>
        private List<LayoutPresetItem> mItems;
        /// <summary>
        /// データを保持するインスタンスです。
        /// </summary>
        private DataTable mPresetData;

        // --- インスタンスの保持が不要な動的な変数 ---
        /// <summary>
        /// 帳票データが不要な場合でも構造上必要になるレイアウト帳票テンプレートです。
        /// </summary>
        [NonSerialized()]
        private Layout mTemplateLayout;
        /// <summary>
        /// プロジェクトファイル内のファイルへの参照を管理するファインダです。
        /// </summary>
        [NonSerialized()]
        private ProjectItemFinder mProjectFinder;

        /// <summary>
        /// 帳票定義オブジェクトへの参照を指定して、<see cref="LayoutPreset"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="layout">新しいインスタンスが保持する帳票定義オブジェクトの参照。普通はデータを作るために使います。</param>
        /// <param name="projectFinder">プロジェクト内のファイル参照を管理するオブジェクトの参照。</param>
        public LayoutPreset(Layout layout, ProjectItemFinder projectFinder)
        {
            // Both constructors create the seven fixed items from their type, so their
            // ItemFieldName values can serve as column captions in CreateDataTable. The merge-item
            // list starts empty and is filled only by RefreshItemField.
            this.mLayoutNo = new LayoutPresetItem(PresetItemType.LayoutNo);
            this.mLayoutName = new LayoutPresetItem(PresetItemType.LayoutName);
            this.mSearchWords = new LayoutPresetItem(PresetItemType.SearchWords);
            this.mCategoryLarge = new LayoutPresetItem(PresetItemType.CategoryLarge);
            this.mCategoryMiddle = new LayoutPresetItem(PresetItemType.CategoryMiddle);
            this.mCategorySmall = new LayoutPresetItem(PresetItemType.CategorySmall);
            this.mContainerMaster = new LayoutPresetItem(PresetItemType.ContainerMaster);
            this.mItems = new List<LayoutPresetItem>();
            // The template and finder live only in non-serialized fields. After deserialization
            // they are null and must be assigned again through Template and ProjectFinder before
            // any load, save or schema build, because those paths dereference them.
            this.mTemplateLayout = layout;
            this.mProjectFinder = projectFinder;
            // An empty relative path means the preset has no file in the archive yet. Load then
            // starts from an empty table, and Save writes nothing. A null mPresetData marks "not
            // loaded", which makes the first GetPresetData call load the data.
            this.mRelativePath = string.Empty;
            this.mPresetData = null;
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        public LayoutPreset()
        {
            // The parameterless form leaves the template and finder null, so the instance cannot
            // build columns or touch the archive until both properties are set.
            this.mTemplateLayout = null;
            this.mProjectFinder = null;
            this.mLayoutNo = new LayoutPresetItem(PresetItemType.LayoutNo);
            this.mLayoutName = new LayoutPresetItem(PresetItemType.LayoutName);
            this.mSearchWords = new LayoutPresetItem(PresetItemType.SearchWords);
            this.mCategoryLarge = new LayoutPresetItem(PresetItemType.CategoryLarge);
            this.mCategoryMiddle = new LayoutPresetItem(PresetItemType.CategoryMiddle);
            this.mCategorySmall = new LayoutPresetItem(PresetItemType.CategorySmall);
            this.mContainerMaster = new LayoutPresetItem(PresetItemType.ContainerMaster);
            this.mItems = new List<LayoutPresetItem>();
            this.mPresetData = null;
            this.mRelativePath = string.Empty;
        }

        /// <summary>
        /// インスタンスの複製を作成します。相対パスは引き継ぎません。
        /// </summary>
        /// <returns>複製したインスタンス。</returns>
        public object Clone()
        {
            // The fixed items and each merge item are cloned one by one, so editing the copy's
            // items leaves this instance unchanged. A null entry in the item list is kept as null
            // at the same position.
            LayoutPreset result = (LayoutPreset)this.MemberwiseClone(false);
            if (this.mLayoutNo != null)
            {
                result.mLayoutNo = (LayoutPresetItem)this.mLayoutNo.Clone();
            }
            if (this.mLayoutName != null)
            {
                result.mLayoutName = (LayoutPresetItem)this.mLayoutName.Clone();
            }
            if (this.mSearchWords != null)
            {
                result.mSearchWords = (LayoutPresetItem)this.mSearchWords.Clone();
            }
            if (this.mCategoryLarge != null)
            {
                result.mCategoryLarge = (LayoutPresetItem)this.mCategoryLarge.Clone();
            }
            if (this.mCategoryMiddle != null)
            {
                result.mCategoryMiddle = (LayoutPresetItem)this.mCategoryMiddle.Clone();
            }
            if (this.mCategorySmall != null)
            {
                result.mCategorySmall = (LayoutPresetItem)this.mCategorySmall.Clone();
            }
            if (this.mContainerMaster != null)
            {
                result.mContainerMaster = (LayoutPresetItem)this.mContainerMaster.Clone();
            }
            if (this.mItems != null)
            {
                result.mItems = new List<LayoutPresetItem>();
                foreach (LayoutPresetItem item in this.mItems)
                {
                    result.mItems.Add((item == null) ? null : (LayoutPresetItem)item.Clone());
                }
            }
            // The copy is detached from this instance's archive file. Its Save does nothing until
            // a path is given through RelativePath or SaveAs, so the copy cannot overwrite the
            // original file by accident.
            result.mRelativePath = string.Empty;
            if (this.mPresetData != null)
            {
                // DataTable.Copy duplicates both the schema and the rows, including their row
                // states, so the two instances never share a table.
                result.mPresetData = this.mPresetData.Copy();
            }
            return result;
        }


        #region プロパティ

        /// <summary>
        /// プロジェクト内の相対パスを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public string RelativePath
        {
            get
            {
                return this.mRelativePath;
            }
            set
            {
                this.mRelativePath = value;
            }
        }

        /// <summary>
        /// 帳票テンプレートを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public Layout Template
        {
            get
            {
                return this.mTemplateLayout;
            }
            set
            {
                this.mTemplateLayout = value;
            }
        }

        /// <summary>
        /// プロジェクトファイルの検索を取得または設定します。
        /// </summary>
        [Browsable(false)]
        public ProjectItemFinder ProjectFinder
        {
            get
            {
                return this.mProjectFinder;
            }
            set
            {
                this.mProjectFinder = value;
            }
        }

        /// <summary>
        /// テンプレート帳票のプリンタ情報を取得します。
        /// </summary>
        protected PrinterInfo PrinterInfo
        {
            // Null-conditional access: the result is null when there is no template or the
            // template has no settings. Callers such as GetLayoutItem treat a null device info as
            // "feature off".
            get { return this.mTemplateLayout?.Settings?.PrinterInfo; }
        }

        /// <summary>
        /// テンプレート帳票の入力装置情報を取得します。
        /// </summary>
        protected InputDeviceInfo InputDeviceInfo
        {
            get { return this.mTemplateLayout?.Settings?.InputDeviceInfo; }
        }

        #endregion


        #region データアクセス

        #region データアクセス/読取と書込

        /// <summary>
        /// プリセットデータの<see cref="System.Data.DataTable"/>を取得します。
        /// </summary>
        /// <returns>プリセットデータ。</returns>
        public DataTable GetPresetData()
        {
            // Loading is lazy: the first call reads the archive file, or builds an empty table
            // when no path is set. The caller always receives a copy, so its edits reach this
            // instance only through SetPresetData.
            if (this.mPresetData == null)
            {
                this.Load();
            }
            return this.mPresetData.Copy();
        }

        /// <summary>
        /// プリセットデータの<see cref="DataTable"/>の列のインデックスを取得します。
        /// </summary>
        /// <param name="fieldName">フィールド名。</param>
        /// <returns>列インデックス。存在しない場合は-1。</returns>
        public int GetColumnIndex(string fieldName)
        {
            // Lookup is by ColumnName, not Caption. For fixed columns the caller must pass the
            // GUID constant; for merge columns, the field name. No lazy load happens here, so
            // before the first load this returns -1 for every name.
            DataColumn column = ((this.mPresetData != null) && this.mPresetData.Columns.Contains(fieldName)) ? this.mPresetData.Columns[fieldName] : null;
            return ((column == null) ? (-1) : this.mPresetData.Columns.IndexOf(column));
        }

        /// <summary>
        /// プリセットデータを<see cref="System.Data.DataTable"/>で指定してインスタンスのデータを置き換えます。
        /// </summary>
        /// <param name="presetData">プリセットデータ。</param>
        /// <param name="commit">変更を確定するかどうか。</param>
        public void SetPresetData(DataTable presetData, bool commit)
        {
            // The current table is disposed and replaced by a copy of the argument, so the caller
            // keeps ownership of the table it passed in and may keep editing it without affecting
            // this instance.
            if (this.mPresetData != null)
            {
                this.mPresetData.Dispose();
            }
            this.mPresetData = presetData.Copy();
            if (commit)
            {
                // AcceptChanges marks every row Unchanged and drops rows marked Deleted. This
                // gives a clean baseline for later change tracking. Without commit, the row states
                // of the passed table are carried over as they are.
                this.mPresetData.AcceptChanges();
            }
        }

        /// <summary>
        /// プリセットデータの<see cref="DataTable"/>を作り直します。
        /// 普通はレイアウト帳票の編集等でプロジェクトデータが変更されたときに使用します。
        /// </summary>
        public void RecreateDataTable()
        {
            // The merge items are refreshed first, because CreateDataTable adds one column per
            // item. The current data is copied before CreateDataTable resets the table, and the
            // rows are then moved back through the column map. Merge columns whose item is no
            // longer in the template are dropped, and columns for new items start empty.
            this.RefreshItemField();
            if (this.mPresetData != null)
            {
                DataTable loadedData = this.mPresetData.Copy();
                // 変更されたスキーマに従って再構築します。
                IDictionary<DataColumn, DataColumn> convertColumns = this.CreateDataTable(loadedData);
                this.CopyPresetData(loadedData, convertColumns);
            }
        }

        /// <summary>
        /// ストリームからデータをロードしてインスタンスを構築して返します。
        /// </summary>
        /// <param name="stream">ロードするストリーム。</param>
        /// <param name="layout">新しいインスタンスが保持する帳票定義オブジェクトの参照。普通はデータを作るために使います。</param>
        /// <param name="projectFinder">プロジェクト内のファイル参照を管理するオブジェクトの参照。</param>
        /// <returns>生成したインスタンス。</returns>
        public static LayoutPreset Load(Stream stream, Layout layout, ProjectItemFinder projectFinder)
        {
            // The instance gets its template and finder before reading, because building the
            // schema needs both. A null stream yields an empty table with the full schema.
            LayoutPreset result = new LayoutPreset(layout, projectFinder);
            result.Load(stream);
            return result;
        }

        /// <summary>
        /// プリセットデータをロードします。
        /// </summary>
        private void Load()
        {
            // With no path there is nothing to read, so an empty table is built. Otherwise the
            // archive file is opened and is closed in the finally block even when parsing or
            // schema building throws.
            if (string.IsNullOrEmpty(this.mRelativePath))
            {
                this.Load(null);
            }
            else
            {
                ProjectArchive archive = this.mProjectFinder.ProjectArchive;
                Stream fileStream = archive.OpenFile(this.mRelativePath, true);
                try
                {
                    this.Load(fileStream);
                }
                finally
                {
                    archive.CloseFile(this.mRelativePath);
                }
            }
        }

        /// <summary>
        /// ストリームからプリセットデータをロードします。
        /// 読み込み時点で<see cref="DataTable"/>を内部データとして格納します。
        /// </summary>
        private void Load(Stream stream)
        {
            // A fresh table replaces any previous one, with the invariant culture as its locale so
            // that culture-dependent table operations do not follow the machine's settings.
            // CreateDataTable calls Reset on this table, so it must not be null.
            this.mPresetData = new DataTable();
            this.mPresetData.Locale = CultureInfo.InvariantCulture;
            DataTable loadedData;
            // A null stream gives an empty source table: only the schema is built and no rows are
            // copied. Otherwise the text is read as comma-delimited UTF-16, the same delimiter and
            // encoding Save writes.
            if (stream == null)
            { loadedData = new DataTable(); loadedData.Locale = CultureInfo.InvariantCulture; }
            else { loadedData = TextFileUtility.ReadToDataTable(stream, DelimiterTypes.Comma, false, Encoding.Unicode, true); }

            // テーブルを作り、レイアウト行の内容を設定。
            this.RefreshItemField();

            // The map pairs each recognised source column with its new column. Source columns that
            // are not recognised are left out and their values are lost.
            IDictionary<DataColumn, DataColumn> convertColumns = this.CreateDataTable(loadedData);
            this.CopyPresetData(loadedData, convertColumns);
            // 変更を確定...しないと、ファイルに保存したときに、全部の行の変更フラグが立ってひどいことになる。
            this.mPresetData.AcceptChanges();
        }

        // プリセットデータを格納するデータテーブルを作る。
        private IDictionary<DataColumn, DataColumn> CreateDataTable(DataTable loadedData)
        {
            // Builds the schema in a fixed order: number, name, optional search, large, middle and
            // small categories, container master, then merge items. It returns the map that
            // CopyPresetData uses. Source columns found under a legacy header are renamed to their
            // GUID inside loadedData, so the caller's source table is modified.
            Dictionary<DataColumn, DataColumn> convertColumns = new Dictionary<DataColumn, DataColumn>();
            // 先に全内容を削除しよう。
            this.mPresetData.Reset();
            // 読み書きの準備。
            DataColumnCollection loadedColumns = loadedData.Columns;
            DataColumnCollection presetColumns = this.mPresetData.Columns;
            // 以下の手続きは旧データ互換(Caption プロパティ)が主な目的。
            DataColumn layoutNoColumn = presetColumns.Add(TAG_LayoutNoGuid, typeof(int));
            // The Caption shows the item's field name to users, while the ColumnName stays the
            // GUID. The source header is searched first by GUID, then by the current display text,
            // then by the older display text, so files whose header holds the display text still
            // load.
            layoutNoColumn.Caption = this.mLayoutNo.ItemFieldName;
            DataColumn oldDefaultLayoutNoColumn = null;
            if (loadedColumns.Contains(TAG_LayoutNoGuid))
            { oldDefaultLayoutNoColumn = loadedColumns[TAG_LayoutNoGuid]; }

            // CaptionがColumnNameにもなっているかもしれないので、値を取得してColumnNameで再確認してね。
            if ((oldDefaultLayoutNoColumn == null) && loadedColumns.Contains(DisplayString.PresetLayoutNo))
            { oldDefaultLayoutNoColumn = loadedColumns[DisplayString.PresetLayoutNo]; }

            // 今も昔もリリース版ではColumnNameにもCaptionを使用している時代がありました。
            if ((oldDefaultLayoutNoColumn == null) && loadedColumns.Contains(DisplayString.OldPresetLayoutNo))
            { oldDefaultLayoutNoColumn = loadedColumns[DisplayString.OldPresetLayoutNo]; }

            // まだ最低1種類残っているかな？
            if ((oldDefaultLayoutNoColumn != null))
            {
                // The rename cannot collide, because the GUID lookup came first and failed. After
                // the rename, the display-text name is gone from the source, so a merge item whose
                // field name happens to equal it will not map the same column a second time.
                convertColumns.Add(oldDefaultLayoutNoColumn, layoutNoColumn);
                // 新しいデフォルト名に変更よ。
                oldDefaultLayoutNoColumn.ColumnName = TAG_LayoutNoGuid;
            }

            // 以下規約はここまでと同じです。
            DataColumn layoutNameColumn = presetColumns.Add(TAG_LayoutNameGuid, typeof(string));
            // Same lookup order as the number column: GUID, current display text, older display
            // text. The new name column is typed string.
            layoutNameColumn.Caption = this.mLayoutName.ItemFieldName;
            DataColumn layoutNameColumn2 = null;
            if (loadedColumns.Contains(TAG_LayoutNameGuid))
            { layoutNameColumn2 = loadedColumns[TAG_LayoutNameGuid]; }

            if ((layoutNameColumn2 == null) && loadedColumns.Contains(DisplayString.PresetLayoutName))
            { layoutNameColumn2 = loadedColumns[DisplayString.PresetLayoutName]; }

            if ((layoutNameColumn2 == null) && loadedColumns.Contains(DisplayString.OldPresetLayoutName))
            { layoutNameColumn2 = loadedColumns[DisplayString.OldPresetLayoutName]; }

            if ((layoutNameColumn2 != null))
            {
                convertColumns.Add(layoutNameColumn2, layoutNameColumn);
                layoutNameColumn2.ColumnName = TAG_LayoutNameGuid;
            }

            // The search-words column exists only when the device reports name search as
            // available. With no device info the comparison is false and the column is skipped,
            // together with any data a source file holds for it.
            if (InputDeviceInfo?.FunctionInfo.IsAvailableNameSearch == true)
            {
                DataColumn layoutSearchColumn = presetColumns.Add(TAG_SearchWordsGuid, typeof(string));
                layoutSearchColumn.Caption = this.mSearchWords.ItemFieldName;
                DataColumn layoutSearchColumn2 = null;
                if (loadedColumns.Contains(TAG_SearchWordsGuid))
                { layoutSearchColumn2 = loadedColumns[TAG_SearchWordsGuid]; }

                if ((layoutSearchColumn2 == null) && loadedColumns.Contains(DisplayString.PresetSearchWords))
                { layoutSearchColumn2 = loadedColumns[DisplayString.PresetSearchWords]; }

                if ((layoutSearchColumn2 == null) && loadedColumns.Contains(DisplayString.PresetSearchWordsOld))
                { layoutSearchColumn2 = loadedColumns[DisplayString.PresetSearchWordsOld]; }

                if ((layoutSearchColumn2 != null))
                {
                    convertColumns.Add(layoutSearchColumn2, layoutSearchColumn);
                    layoutSearchColumn2.ColumnName = TAG_SearchWordsGuid;
                }
            }

            // The category depth comes from the finder: -1 (no finder) gives no category columns;
            // 0 gives large only; 1 gives large and middle; 2 or more gives all three. For
            // example, a count of 1 sets isLevel3 and isLevel2 but not isLevel1.
            int level = this.ProjectFinder?.CategoryRecursiveCount ?? -1;
            bool isLevel3 = level >= 0;
            bool isLevel2 = level >= 1;
            bool isLevel1 = level >= 2;
            if (isLevel3)
            {
                DataColumn categoryLargeColumn = presetColumns.Add(TAG_CategoryLargeGuid, typeof(string));
                categoryLargeColumn.Caption = this.mCategoryLarge.ItemFieldName;
                DataColumn categoryLargeColumn2 = null;
                if (loadedColumns.Contains(TAG_CategoryLargeGuid))
                { categoryLargeColumn2 = loadedColumns[TAG_CategoryLargeGuid]; }

                // Category columns have only one fallback header besides the GUID, unlike the
                // number, name and search columns, which have two.
                if ((categoryLargeColumn2 == null) && loadedColumns.Contains(DisplayString.PresetCategoryLarge))
                { categoryLargeColumn2 = loadedColumns[DisplayString.PresetCategoryLarge]; }

                if ((categoryLargeColumn2 != null))
                {
                    convertColumns.Add(categoryLargeColumn2, categoryLargeColumn);
                    categoryLargeColumn2.ColumnName = TAG_CategoryLargeGuid;
                }
            }

            if (isLevel2)
            {
                DataColumn categoryMiddleColumn = presetColumns.Add(TAG_CategoryMiddleGuid, typeof(string));
                categoryMiddleColumn.Caption = this.mCategoryMiddle.ItemFieldName;
                DataColumn categoryMiddleColumn2 = null;
                if (loadedColumns.Contains(TAG_CategoryMiddleGuid))
                { categoryMiddleColumn2 = loadedColumns[TAG_CategoryMiddleGuid]; }

                if ((categoryMiddleColumn2 == null) && loadedColumns.Contains(DisplayString.PresetCategoryMiddle))
                { categoryMiddleColumn2 = loadedColumns[DisplayString.PresetCategoryMiddle]; }

                if ((categoryMiddleColumn2 != null))
                {
                    convertColumns.Add(categoryMiddleColumn2, categoryMiddleColumn);
                    categoryMiddleColumn2.ColumnName = TAG_CategoryMiddleGuid;
                }
            }

            if (isLevel1)
            {
                DataColumn categorySmallColumn = presetColumns.Add(TAG_CategorySmallGuid, typeof(string));
                categorySmallColumn.Caption = this.mCategorySmall.ItemFieldName;
                DataColumn categorySmallColumn2 = null;
                if (loadedColumns.Contains(TAG_CategorySmallGuid))
                { categorySmallColumn2 = loadedColumns[TAG_CategorySmallGuid]; }

                if ((categorySmallColumn2 == null) && loadedColumns.Contains(DisplayString.PresetCategorySmall))
                { categorySmallColumn2 = loadedColumns[DisplayString.PresetCategorySmall]; }

                if ((categorySmallColumn2 != null))
                {
                    convertColumns.Add(categorySmallColumn2, categorySmallColumn);
                    categorySmallColumn2.ColumnName = TAG_CategorySmallGuid;
                }
            }

            // Both conditions must hold for the container-master column: the printer's operation
            // info must have a container-master list, and the finder must report that the table is
            // in use. A missing finder counts as not in use.
            bool containerMasterTableIsUse = this.ProjectFinder?.UseContainerMasterTable ?? false;
            if (this.PrinterInfo.OperationInfo.ContainerMasters != null)
            {
                if (containerMasterTableIsUse == true)
                {
                    DataColumn containerMaster1Column = presetColumns.Add(TAG_ContainerMasterGuid, typeof(string));
                    containerMaster1Column.Caption = this.mContainerMaster.ItemFieldName;
                    DataColumn containerMaster1Column2 = null;
                    if (loadedColumns.Contains(TAG_ContainerMasterGuid))
                    { containerMaster1Column2 = loadedColumns[TAG_ContainerMasterGuid]; }

                    if ((containerMaster1Column2 == null) && loadedColumns.Contains(DisplayString.PresetTableContainerMaster))
                    { containerMaster1Column2 = loadedColumns[DisplayString.PresetTableContainerMaster]; }

                    if ((containerMaster1Column2 != null))
                    {
                        convertColumns.Add(containerMaster1Column2, containerMaster1Column);
                        containerMaster1Column2.ColumnName = TAG_ContainerMasterGuid;
                    }
                }
            }

            // 差し込み帳票フィールド
            foreach (LayoutPresetItem item in this.mItems)
            {
                // Each merge item becomes a string column named by its field name, whose caption
                // defaults to that same name. Add throws DuplicateNameException when the name is
                // already taken, for example by another item or by a fixed GUID name. That error
                // is turned into an InvalidOperationException naming the column, and the schema
                // build stops.
                string columnName = item.ItemFieldName;
                try
                {
                    // 名前が使われているかどうかは実行時まで分からないので、例外を捕捉して対処。
                    DataColumn column = presetColumns.Add(columnName, typeof(string));
                    // A source value is mapped only when the source has a column whose name equals
                    // the field name exactly by ordinal comparison. A lookup that returns a column
                    // with a different spelling, for instance one differing only in case, adds no
                    // mapping.
                    if (loadedColumns.Contains(columnName) == true)
                    {
                        if (string.Equals(columnName, loadedColumns[columnName].ColumnName, StringComparison.Ordinal) == true)
                        { convertColumns.Add(loadedColumns[columnName], column); }
                    }
                }
                catch (DuplicateNameException ex)
                {
                    string text = string.Format(CultureInfo.InvariantCulture, ErrorMessage.DuplicateError, new string[] { columnName });
                    throw new InvalidOperationException(text, ex);
                }
            }

            // Source columns missing from the map are silently ignored here. ImportData compares
            // the map's size with the source column count to turn such leftovers into an error.
            return convertColumns;
        }

        // 列の対応に従って、読み込んだデータの行をプリセットデータにコピーする。
        private void CopyPresetData(DataTable loadedData, IDictionary<DataColumn, DataColumn> convertColumns)
        {
            // With no map, columns are paired by position up to the shorter count. For example, 5
            // preset columns and 3 source columns give a map of the first 3 pairs only.
            if (convertColumns == null)
            {
                convertColumns = new Dictionary<DataColumn, DataColumn>();
                DataColumnCollection columns1 = this.mPresetData.Columns;
                DataColumnCollection columns2 = loadedData.Columns;
                int count1 = columns1.Count;
                int count2 = columns2.Count;
                for (int i = 0; (i < count1) && (i < count2); i++)
                {
                    convertColumns.Add(columns2[i], columns1[i]);
                }
            }
            // Every source row becomes a new row in the preset table, and target columns without a
            // mapping keep their default value. A value that cannot be assigned, such as "abc" in
            // the int number column, becomes DBNull rather than aborting the copy. The new rows
            // stay in the Added state until someone calls AcceptChanges.
            foreach (DataRow source in loadedData.Rows)
            {
                DataRow target = this.mPresetData.NewRow();
                foreach (KeyValuePair<DataColumn, DataColumn> t in convertColumns)
                {
                    try
                    {
                        target[t.Value] = source[t.Key];
                    }
                    catch
                    {
                        target[t.Value] = DBNull.Value;
                    }
                }
                this.mPresetData.Rows.Add(target);
            }
        }

        // 型チェック付きの列の値を取得する。
        private string GetColumnData(DataRow row, string columnName)
        {
            // Any failure, such as a missing column, returns null. A string value is returned
            // unchanged; other values are converted with the invariant culture, and a DBNull value
            // is turned into a string by Convert.ToString.
            try
            {
                object value = row[columnName];
                return value == null ? null : value as string ?? Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// プリセットデータをファイルに保存します。
        /// </summary>
        public void Save()
        {
            // Writes nothing without a path, or when the table was never loaded, so an untouched
            // preset never overwrites its file with an empty table. The archive entry is created
            // and is closed in the finally block even when writing fails.
            if (string.IsNullOrEmpty(this.mRelativePath))
            {
                return;
            }
            if (this.mPresetData == null)
            {
                return; // 初期化してないから保存しない。
            }
            ProjectArchive archive = this.mProjectFinder.ProjectArchive;
            Stream fileStream = archive.CreateFile(this.mRelativePath);
            try
            {
                this.Save(fileStream);
            }
            finally
            {
                archive.CloseFile(this.mRelativePath);
            }
        }

        /// <summary>
        /// プリセットデータをストリームに保存します。
        /// </summary>
        public void Save(Stream stream)
        {
            // Captionを一時的にGUIDにしてデータを書き込みましょう。

            string layoutNoCaption = this.mPresetData.Columns[TAG_LayoutNoGuid].Caption;
            // The fixed columns' captions are set to their GUIDs for the duration of the write, so
            // the header row carries the GUIDs that CreateDataTable looks for first on reload.
            // This method assumes a loaded table that has at least the number and name columns.
            this.mPresetData.Columns[TAG_LayoutNoGuid].Caption = TAG_LayoutNoGuid;

            string layoutNameCaption = this.mPresetData.Columns[TAG_LayoutNameGuid].Caption;
            this.mPresetData.Columns[TAG_LayoutNameGuid].Caption = TAG_LayoutNameGuid;

            // The empty-string values are only placeholders. Each saved caption is put back later
            // only if the same Contains check finds the column, which mirrors the condition under
            // which it was replaced.
            string layoutSearchNameCaption = string.Empty;
            if (this.mPresetData.Columns.Contains(TAG_SearchWordsGuid))
            {
                layoutSearchNameCaption = this.mPresetData.Columns[TAG_SearchWordsGuid].Caption;
                this.mPresetData.Columns[TAG_SearchWordsGuid].Caption = TAG_SearchWordsGuid;
            }

            string layoutCategory1Caption = string.Empty;
            if (this.mPresetData.Columns.Contains(TAG_CategoryLargeGuid))
            {
                layoutCategory1Caption = this.mPresetData.Columns[TAG_CategoryLargeGuid].Caption;
                this.mPresetData.Columns[TAG_CategoryLargeGuid].Caption = TAG_CategoryLargeGuid;
            }

            string layoutCategory2Caption = string.Empty;
            if (this.mPresetData.Columns.Contains(TAG_CategoryMiddleGuid))
            {
                layoutCategory2Caption = this.mPresetData.Columns[TAG_CategoryMiddleGuid].Caption;
                this.mPresetData.Columns[TAG_CategoryMiddleGuid].Caption = TAG_CategoryMiddleGuid;
            }

            string layoutCategory3Caption = string.Empty;
            if (this.mPresetData.Columns.Contains(TAG_CategorySmallGuid))
            {
                layoutCategory3Caption = this.mPresetData.Columns[TAG_CategorySmallGuid].Caption;
                this.mPresetData.Columns[TAG_CategorySmallGuid].Caption = TAG_CategorySmallGuid;
            }

            string containerMaster1Caption = string.Empty;
            if (this.mPresetData.Columns.Contains(TAG_ContainerMasterGuid))
            {
                containerMaster1Caption = this.mPresetData.Columns[TAG_ContainerMasterGuid].Caption;
                this.mPresetData.Columns[TAG_ContainerMasterGuid].Caption = TAG_ContainerMasterGuid;
            }

            // ファイルに保存。
            using (TextFieldWriter validator = new TextFieldWriter(stream, Encoding.Unicode))
            {
                // Comma delimiter and UTF-16 encoding match what Load reads. WriteFields receives
                // true as its second argument in the same way that Load's reader receives true.
                validator.Delimiter = (DelimiterTypeConverter.ConvertToString(DelimiterTypes.Comma, false));
                validator.LineBreak = true;
                validator.WriteFields(this.mPresetData, true);
            }

            // Captionを元に戻す
            this.mPresetData.Columns[TAG_LayoutNoGuid].Caption = layoutNoCaption;
            // The display captions are restored so that UI code and lookups by caption, such as
            // SetDataToIssue's item lookup, work again after the write.
            this.mPresetData.Columns[TAG_LayoutNameGuid].Caption = layoutNameCaption;
            if (this.mPresetData.Columns.Contains(TAG_SearchWordsGuid))
            {
                this.mPresetData.Columns[TAG_SearchWordsGuid].Caption = layoutSearchNameCaption;
            }

            if (this.mPresetData.Columns.Contains(TAG_CategoryLargeGuid))
            {
                this.mPresetData.Columns[TAG_CategoryLargeGuid].Caption = layoutCategory1Caption;
            }

            if (this.mPresetData.Columns.Contains(TAG_CategoryMiddleGuid))
            {
                this.mPresetData.Columns[TAG_CategoryMiddleGuid].Caption = layoutCategory2Caption;
            }

            if (this.mPresetData.Columns.Contains(TAG_CategorySmallGuid))
            {
                this.mPresetData.Columns[TAG_CategorySmallGuid].Caption = layoutCategory3Caption;
            }

            if (this.mPresetData.Columns.Contains(TAG_ContainerMasterGuid))
            {
                this.mPresetData.Columns[TAG_ContainerMasterGuid].Caption = containerMaster1Caption;
            }
        }

        /// <summary>
        /// プリセットデータを新しい名前を付けて保存します。
        /// </summary>
        /// <param name="relativePath">プリセットデータの新しい相対パス。</param>
        public void SaveAs(string relativePath)
        {
            // The data is loaded first so that there is content to write. The old file is then
            // removed, and any error from that step is ignored. Only after that does the path
            // switch and the write happen. With an empty new path the old file is still removed
            // and nothing is written.
            if (this.mPresetData == null)
            {
                this.Load(); // まだ内容ないから。
            }
            try
            {
                this.Remove();
            }
            catch
            {
            }
            this.mRelativePath = relativePath;
            this.Save();
        }

        /// <summary>
        /// プリセットデータのファイルデータを取得します。
        /// </summary>
        /// <returns>ファイルデータ。</returns>
        public byte[] GetFileData()
        {
            // The data is serialized into memory with the same format as the archive file and
            // returned as bytes. There is no lazy load here, so the table must already be loaded.
            byte[] result;
            using (MemoryStream stream = new MemoryStream())
            {
                this.Save(stream);
                stream.Seek(0, SeekOrigin.Begin);
                result = new byte[stream.Length];
                stream.Read(result, 0, result.Length);
            }
            return result;
        }

        /// <summary>
        /// データテーブルを読み込みます。
        /// 
        /// レイアウト番号列が無い場合や、対応付けられない列がある場合は<see cref="PresetHeaderMismatchException"/>を発行します。
        /// </summary>
        /// <param name="filePath">読込ファイルパス。</param>
        /// <param name="delimiter">区切り文字の種類。</param>
        /// <param name="useAlternativeDelimiter">代替区切り文字を使用するか。</param>
        /// <param name="encoding">エンコーディング</param>
        /// <returns>読み込み結果。</returns>
        public DataTable ImportData(string filePath, DelimiterTypes delimiter, bool useAlternativeDelimiter, Encoding encoding)
        {
            // The imported file replaces all rows. A positive device limit caps the row count: for
            // example, a limit of 100 and a file with 150 rows throws before any change is made. A
            // limit of zero or less, or no device info, means no cap.
            DataTable loadedData = TextFileUtility.ReadToDataTable(
                filePath, delimiter, useAlternativeDelimiter, encoding, true);
            int totalMaximum = this.InputDeviceInfo?.FormatInfo.PrintFormatEntryMax ?? -1;
            if ((totalMaximum > 0) && (totalMaximum < loadedData.Rows.Count))
            {
                string text = string.Format(CultureInfo.InvariantCulture, ErrorMessage.ImportedPresetDataExceedsMaxError, totalMaximum);
                throw new InvalidOperationException(text);
            }

            // テーブルを作り、レイアウト行の内容を設定。
            DataTable previousData = (this.mPresetData == null) ? null : this.mPresetData.Copy();
            if (this.mPresetData == null)
            {
                this.mPresetData = new DataTable();
                this.mPresetData.Locale = CultureInfo.InvariantCulture;
            }
            this.RefreshItemField();
            IDictionary<DataColumn, DataColumn> convertColumns = this.CreateDataTable(loadedData);
            // The import is accepted only when some source column mapped to the number column and
            // every source column found a place. For example, 4 source columns with 3 mapped
            // throws PresetHeaderMismatchException(3), and the table reverts to the saved copy, or
            // to null if none was loaded before.
            bool useLayoutNoColumn = false;
            DataColumnCollection presetColumns = this.mPresetData.Columns;
            foreach (DataColumn column in convertColumns.Values)
            {
                if (column.ColumnName == TAG_LayoutNoGuid)
                { useLayoutNoColumn = true; break; }
            }
            int convertColumnCount = convertColumns.Count;
            if ((useLayoutNoColumn == false) || (convertColumnCount < loadedData.Columns.Count))
            { this.mPresetData = previousData; throw new PresetHeaderMismatchException(convertColumnCount); }

            this.CopyPresetData(loadedData, convertColumns);
            // The copied rows stay in the Added state, so callers can still tell the imported rows
            // apart from committed ones.
            return this.mPresetData.Copy(); // 変更を確定しない。
        }

        /// <summary>
        /// CSVデータを読み込みます。
        /// </summary>
        /// <param name="filePath">読込ファイルパス。</param>
        /// <param name="useAlternativeDelimiter">代替区切り文字を使用するか。</param>
        /// <param name="encoding">エンコーディング</param>
        /// <param name="textMerge">差し込み設定。</param>
        /// <param name="automaticNumberingMinimumValue">自動採番の最小値。</param>
        /// <returns>読み込み結果。</returns>
        public DataTable ImportData(string filePath, bool useAlternativeDelimiter, Encoding encoding, LayoutTextMerge textMerge, int automaticNumberingMinimumValue)
        {
            // 自動採番しなくていいならそのまま返す。
            DataTable loadedData = textMerge.LoadExternalData(filePath, useAlternativeDelimiter, encoding);
            // This overload keeps the table exactly as the merge settings load it, without the
            // GUID schema. With automatic numbering, numbers used by layouts in the project are
            // taken, except those of the template's own group, which count as free. When two
            // layouts share a number, the last one read is kept.
            if (textMerge.AutomaticNumbering == true)
            {
                Dictionary<int, ProjectLayout> items = new Dictionary<int, ProjectLayout>();
                foreach (ProjectLayout layout in this.mProjectFinder.Layouts)
                {
                    items[layout.No] = layout; // 重複時は最後のを優先。
                }
                ProjectGroup group = this.mProjectFinder.GetProjectGroupByTemplate(this.mTemplateLayout);
                if (group != null)
                {
                    foreach (ProjectLayout layout in group.Layouts)
                    {
                        items.Remove(layout.No);
                    }
                }

                // 番号を見直して空いてる一番小さい数をぶち込む。
                string itemName = textMerge.LayoutNo.DataName;
                // Each row receives the smallest free number not below the minimum, and the
                // counter then moves on by one. For example, with a minimum of 1 and taken numbers
                // {1, 2, 4}, three rows get 3, 5 and 6. The numbers are written to the column
                // named by the layout-number data name.
                int no = automaticNumberingMinimumValue;
                for (int i = 0; i < loadedData.Rows.Count; i++)
                {
                    for (; items.ContainsKey(no); no++)
                    {
                    }
                    loadedData.Rows[i][itemName] = no;
                    no++;
                }
            }
            // The loaded table replaces the internal one directly, with no AcceptChanges, so its
            // row states are kept as loaded.
            this.mPresetData = loadedData;
            return this.mPresetData.Copy();
        }

        #endregion


        #region データアクセス/保存時

        /// <summary>
        /// プリセットデータのファイル名を変更します。
        /// </summary>
        /// <param name="newRelativeDirectoryName">新しい親ディレクトリ名。</param>
        /// <param name="newFileName">新しいファイル名。</param>
        /// <param name="newExtension">新しい拡張子。</param>
        /// <param name="delayed">変更を遅延させるかどうか。</param>
        public void ChangeFileName(string newRelativeDirectoryName, string newFileName, string newExtension, bool delayed)
        {
            // Does nothing for a preset with no file. The archive rename receives the delayed
            // flag, and the stored path is updated only after the archive call returns, so the
            // path is left unchanged if the rename throws.
            string oldRelativeFilePath = this.RelativePath;
            if (string.IsNullOrEmpty(oldRelativeFilePath) == true)
            { return; }
            string newRelativeFilePath = MakeRelativePath(
                oldRelativeFilePath, newRelativeDirectoryName, newFileName, newExtension);

            this.mProjectFinder.ProjectArchive.ChangeFileName(
                oldRelativeFilePath, newRelativeFilePath, delayed);
            this.RelativePath = newRelativeFilePath;
        }

        /// <summary>
        /// 要素を置き換えた状態の相対パスを返します。
        /// </summary>
        /// <param name="oldRelativePath">元になる相対パス。</param>
        /// <param name="newRelativeDirectoryPath">相対ディレクトリ。</param>
        /// <param name="newFileName">ファイル名。</param>
        /// <param name="newExtension">拡張子。</param>
        /// <returns>組み立てられた相対パス。</returns>
        public static string MakeRelativePath(string oldRelativePath, string newRelativeDirectoryPath, string newFileName, string newExtension)
        {
            // A null part keeps the matching part of the old path; an empty string replaces it.
            // For example, old "presets/a.csv" with directory null, name "b" and extension null
            // combines "presets" with "b.csv". An empty extension drops the extension.
            string newRelativeDirectoryName = ((newRelativeDirectoryPath == null) ? Path.GetDirectoryName(oldRelativePath) : newRelativeDirectoryPath);
            string newFileName2 = ((newFileName == null) ? Path.GetFileNameWithoutExtension(oldRelativePath) : newFileName);
            string newExtension2 = ((newExtension == null) ? Path.GetExtension(oldRelativePath) : newExtension);
            string result = Path.Combine(newRelativeDirectoryName, newFileName2 + newExtension2);
            return result;
        }

        /// <summary>
        /// プリセットデータのファイルをプロジェクトから削除します。
        /// </summary>
        public void Remove()
        {
            // Only the archive file is removed. The path stays set, so a later Save creates the
            // file again.
            if (string.IsNullOrEmpty(this.mRelativePath) == false)
            { this.mProjectFinder.ProjectArchive.RemoveFile(this.mRelativePath); }
        }

        #endregion


        #region データ編集 - UI連携用のメソッド

        /// <summary>
        /// フィールド名から帳票定義を取得します。
        /// プリセット固有の項目の場合はnullを返します。
        /// </summary>
        /// <param name="fieldName">取得目的のフィールド名。</param>
        /// <returns>発見した帳票定義アイテム。</returns>
        public LayoutItem GetLayoutItem(string fieldName)
        {
            // The fixed-field rules follow CreateDataTable, so a caption only counts as fixed when
            // its column would exist. For example, with category depth 0 the middle-category name
            // falls through to the template lookup. The container-master name is matched whenever
            // the names are equal. Other names go to the template, which may return null.
            bool isAvailableSearchBar = this.InputDeviceInfo?.FunctionInfo.IsAvailableNameSearch == true;
            int level = this.ProjectFinder?.CategoryRecursiveCount ?? -1;
            bool isLevel3 = level >= 0;
            bool isLevel2 = level >= 1;
            bool isLevel1 = level >= 2;
            if (fieldName == this.mLayoutNo.ItemFieldName) { return null; }
            else if (fieldName == this.mLayoutName.ItemFieldName) { return null; }
            else if (isAvailableSearchBar && (fieldName == this.mSearchWords.ItemFieldName)) { return null; }
            else if (isLevel3 && (fieldName == this.mCategoryLarge.ItemFieldName)) { return null; }
            else if (isLevel2 && (fieldName == this.mCategoryMiddle.ItemFieldName)) { return null; }
            else if (isLevel1 && (fieldName == this.mCategorySmall.ItemFieldName)) { return null; }
            else if (fieldName == this.mContainerMaster.ItemFieldName) { return null; }
            else { return this.mTemplateLayout.GetItem(fieldName); }
        }

        /// <summary>
        /// 入力が可能なセルに入力する。
        /// <seealso cref="LayoutItem.CanInputDataSetValue(string)"/>
        /// </summary>
        /// <param name="fieldIndex">フィールド番号。</param>
        /// <param name="fieldName">フィールド名。</param>
        /// <param name="data">データ。</param>
        public void CanInputDataSetValue(int fieldIndex, string fieldName, string data)
        {
            PrinterInfo printerInfo = this.PrinterInfo;
            InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;

            // IndexOf returns -1 for a column that is absent, so a fixed check is reached only
            // when fieldIndex equals that column's actual position. This method only validates the
            // value; it writes nothing to the table.
            int layoutNoColumnIndex = this.mPresetData.Columns.IndexOf(TAG_LayoutNoGuid);
            int layoutNameColumnIndex = this.mPresetData.Columns.IndexOf(TAG_LayoutNameGuid);
            int layoutSearchColumnIndex = this.mPresetData.Columns.IndexOf(TAG_SearchWordsGuid);
            int category1ColumnIndex = this.mPresetData.Columns.IndexOf(TAG_CategoryLargeGuid);
            int category2ColumnIndex = this.mPresetData.Columns.IndexOf(TAG_CategoryMiddleGuid);
            int category3ColumnIndex = this.mPresetData.Columns.IndexOf(TAG_CategorySmallGuid);
            int containerMaster1ColumnIndex = this.mPresetData.Columns.IndexOf(TAG_ContainerMasterGuid);

            int inputNo;
            if (fieldIndex == layoutNoColumnIndex)
            {
                // Text that is not an integer is checked as 0, so the number check reports it
                // instead of a parse error.
                try { inputNo = int.Parse(data, CultureInfo.InvariantCulture); } catch { inputNo = 0; }
                PropertyInputCheck.CheckInputLayoutNo(inputNo, inputDeviceInfo, fieldName);
            }
            else if (fieldIndex == layoutNameColumnIndex)
            {
                PropertyInputCheck.CheckInputLayoutName(data, printerInfo, inputDeviceInfo, fieldName);
            }
            else if (fieldIndex == layoutSearchColumnIndex)
            {
                PropertyInputCheck.CheckInputSearchName(data, printerInfo, inputDeviceInfo, fieldName);
            }
            else if (fieldIndex == category1ColumnIndex)
            {
                PropertyInputCheck.CheckInputCategoryName(data, printerInfo, inputDeviceInfo, fieldName);
            }
            else if (fieldIndex == category2ColumnIndex)
            {
                PropertyInputCheck.CheckInputCategoryName(data, printerInfo, inputDeviceInfo, fieldName);
            }
            else if (fieldIndex == category3ColumnIndex)
            {
                PropertyInputCheck.CheckInputCategoryName(data, printerInfo, inputDeviceInfo, fieldName);
            }
            else if (fieldIndex == containerMaster1ColumnIndex)
            {
                int sequenceNo;
                // A container-master value may have the form "[n]text". For "[12]Box",
                // IndexOf("]") is 3, so Substring(1, 2) gives "12", which parses to 12. Without a
                // "]", Substring(1, -2) throws, and the whole text is parsed instead, so "7" gives
                // 7. Anything else is checked as 0.
                try { string text = data.Substring(1, data.IndexOf("]") - 1); sequenceNo = int.Parse(text, CultureInfo.InvariantCulture); } catch { try { sequenceNo = int.Parse(data, CultureInfo.InvariantCulture); } catch { sequenceNo = 0; } }
                PropertyInputCheck.CheckContainMasterRegNo(sequenceNo, inputDeviceInfo, fieldName);
            }
            else
            {
                // Every other column is treated as a merge item and validated by its template
                // item. An unknown field name raises a generic exception carrying
                // ErrorMessage.ItemNotExist.
                LayoutItem item = this.mTemplateLayout.GetItem(fieldName);
                if (item == null)
                {
                    throw new Exception(ErrorMessage.ItemNotExist);
                }
                item.CanInputDataSetValue(data);
            }
        }

        /// <summary>
        /// 検索バーコードの辞書を取得します。
        /// </summary>
        /// <param name="presetDataRows">元になったプリセットデータ。</param>
        /// <returns>検索バーコード。</returns>
        public IDictionary<DataRow, string> GetSearchBarcodeDictionary(IList<DataRow> presetDataRows)
        {
            // A null list gives null rather than an empty dictionary. Rows marked Deleted are
            // skipped, because reading their values throws. A row whose barcode cannot be built
            // maps to null.
            if (presetDataRows == null)
            { return null; }
            Dictionary<DataRow, string> dictionary = new Dictionary<DataRow, string>();
            foreach (DataRow dataRow in presetDataRows)
            {
                if (dataRow.RowState != DataRowState.Deleted)
                {
                    string barcode;
                    try { barcode = this.GetSearchBarcodeString(dataRow); } catch { barcode = null; }
                    dictionary[dataRow] = barcode;
                }
            }
            return dictionary;
        }

        /// <summary>
        /// 検索バーコード文字列を作成します。
        /// </summary>
        /// <param name="dataRow">元になったプリセットデータ。</param>
        /// <returns>検索バーコード。</returns>
        public string GetSearchBarcodeString(DataRow dataRow)
        {
            // A throwaway issue is built from the row, and the user field named as the issue's
            // search-barcode field is looked up. No such field gives an empty string, while any
            // failure gives null, so callers can tell "no barcode field" from "error".
            if (dataRow == null)
            { return null; }
            try
            {
                ProjectLayout issue = this.SetPresetDataToIssue(dataRow);
                Layout layout = issue.GetLayout();
                string fieldName = issue.SearchBarcodeFieldName;
                LayoutItemField item = null;
                foreach (LayoutItem layoutItem in layout.UserItems)
                {
                    LayoutItemField field = layoutItem as LayoutItemField;
                    if ((field != null) && (field.Name == fieldName))
                    {
                        item = field; break;
                    }
                }
                if (item == null) { return string.Empty; }
                return ProjectLayout.GetSearchBarcodeString(item, issue.SearchBarcodeStartStopChar);
            }
            catch
            {
                return null;
            }
        }


        #endregion

        #region データアクセス・その他

        /// <summary>
        /// テンプレート帳票の差し込み項目からプリセット項目のリストを更新する。
        /// </summary>
        private void RefreshItemField()
        {
            // The list is cleared and rebuilt from the template's current data-set items.
            // AddLayoutItem compares by reference, so an item that appears twice in the merge
            // settings yields only one preset item and one column.
            LayoutTextMerge textMerge = this.mTemplateLayout.GetTextMerge();
            this.mItems.Clear();
            foreach (LayoutTextMergeItem textMergeItem in textMerge.DataSetItems)
            {
                this.AddLayoutItem(textMergeItem.LayoutItem);
            }
        }

        /// <summary>
        /// 指定された列名がデータの列のCaptionに存在するかどうかを調べます。
        /// </summary>
        /// <param name="columnName">調べる列名。</param>
        /// <returns>存在する場合はtrue。</returns>
        private bool IsColumn(string columnName)
        {
            // Compares captions, not ColumnName values. Fixed columns carry their field names as
            // captions, so a fixed field name matches here but a GUID does not.
            bool result = false;
            foreach (DataColumn column in this.mPresetData.Columns)
            {
                if (column.Caption == columnName)
                { result = true; break; }
            }
            return result;
        }

        /// <summary>
        /// プリセットの項目かどうかを返します。
        /// </summary>
        /// <param name="fieldName">チェック対象のフィールド名。</param>
        /// <returns>プリセット帳票関係の項目です。</returns>
        private bool IsPresetItem(string fieldName)
        {
            // The checks run in order and stop at the first match. The search and category names
            // count only under the same enablement conditions as in CreateDataTable. A template
            // item counts only if it belongs to the template's DataSetItems.
            bool result = false;
            if (result == false)
            {
                if (fieldName == this.mLayoutNo.ItemFieldName)
                {
                    result = true;
                }
            }
            if (result == false)
            {
                if (fieldName == this.mLayoutName.ItemFieldName)
                {
                    result = true;
                }
            }
            if (result == false)
            {
                if (this.InputDeviceInfo?.FunctionInfo.IsAvailableNameSearch == true)
                {
                    if (fieldName == this.mSearchWords.ItemFieldName)
                    {
                        result = true;
                    }
                }
            }
            if (result == false)
            {
                int level = this.ProjectFinder?.CategoryRecursiveCount ?? -1;
                bool isLevel3 = level >= 0;
                bool isLevel2 = level >= 1;
                bool isLevel1 = level >= 2;

                if (isLevel3 && (fieldName == this.mCategoryLarge.ItemFieldName))
                {
                    result = true;
                }
                else if (isLevel2 && (fieldName == this.mCategoryMiddle.ItemFieldName))
                {
                    result = true;
                }
                else if (isLevel1 && (fieldName == this.mCategorySmall.ItemFieldName))
                {
                    result = true;
                }
            }
            if (result == false)
            {
                if (fieldName == this.mContainerMaster.ItemFieldName)
                {
                    result = true;
                }
            }
            if (result == false)
            {
                LayoutItem item = this.mTemplateLayout.GetItem(fieldName);
                if (item != null)
                {
                    if (this.mTemplateLayout.DataSetItems.Contains(item) == true)
                    {
                        result = true;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// 帳票項目をプリセット項目のリストに追加します。登録済みの場合は追加しません。
        /// </summary>
        /// <param name="pLayoutItem">追加する帳票項目。</param>
        private void AddLayoutItem(LayoutItem pLayoutItem)
        {
            // Duplicates are detected by item reference, so two distinct items with equal names
            // are still both added, and CreateDataTable then fails on the duplicate column name.
            LayoutPresetItem layoutPresetItem = this.FindPresetItem(pLayoutItem);
            if (layoutPresetItem == null)
            {
                this.mItems.Add(new LayoutPresetItem(pLayoutItem));
            }
        }

        /// <summary>
        /// 指定された帳票項目に紐づくプリセット項目を検索します。
        /// </summary>
        /// <param name="item">検索する帳票項目。</param>
        /// <returns>見つかったプリセット項目。見つからない場合はnull。</returns>
        protected LayoutPresetItem FindPresetItem(LayoutItem item)
        {
            LayoutPresetItem result = null;
            foreach (LayoutPresetItem presetItem in this.mItems)
            {
                // Reference equality: the preset item must wrap this exact LayoutItem instance,
                // not an equal copy of it.
                if (presetItem.Item == item)
                {
                    result = presetItem;
                    break;
                }
            }
            return result;
        }

        #endregion


        #endregion

        #region 実データ起票

        /// <summary>
        /// プリセットフィールドを取り出して帳票データに設定した実データ起票を生成します。
        /// </summary>
        /// <param name="dataRow">プリセットフィールド。</param>
        /// <returns>生成した実データ起票。</returns>
        public ProjectLayout SetPresetDataToIssue(DataRow dataRow)
        {
            // The template is cloned, so filling in the row's values never changes the template
            // itself. The result uses layout number 0 and is not added to any group or saved. The
            // fixed GUID columns are skipped, warnings are discarded, and other column errors
            // propagate to the caller.
            ProjectLayout templateProjectLayout = this.mTemplateLayout.ProjectFinder?.GetProjectLayout(this.mTemplateLayout);
            Layout newTemplate = (Layout)this.mTemplateLayout.Clone();
            ProjectLayout newProjectLayout = new ProjectLayout(0, null, newTemplate, templateProjectLayout);
            foreach (DataColumn column in dataRow.Table.Columns)
            {
                switch (column.ColumnName)
                {
                    case TAG_LayoutNoGuid: break;
                    case TAG_LayoutNameGuid: break;
                    case TAG_SearchWordsGuid: break;
                    case TAG_CategoryLargeGuid: break;
                    case TAG_CategoryMiddleGuid: break;
                    case TAG_CategorySmallGuid: break;
                    case TAG_ContainerMasterGuid: break;
                    default:
                        try { SetDataToIssue(newProjectLayout, dataRow, column); } catch (WarningException) { }
                        break;
                }
            }
            return newProjectLayout;
        }

        /// <summary>
        /// プリセット帳票データを反映した実データ起票を生成するメソッドです。
        /// 1行エラーを起こしても他の行の処理は中断されません。
        /// </summary>
        /// <param name="projectFinder">ファインダ。</param>
        /// <param name="template">テンプレート帳票。</param>
        /// <param name="dataView">プリセットデータ。</param>
        /// <param name="progress">進行状況バー等。</param>
        /// <returns>発生したエラーのリスト。</returns>
        public static IList<PresetDataException> SetDataToIssue(
            ProjectItemFinder projectFinder, Layout template,
            DataView dataView, IProgress progress)
        {
            // 見つかったエラーのリスト。
            List<PresetDataException> result = new List<PresetDataException>();

            // Each row of the view, in view order, becomes a new layout in the template's group. A
            // failed row is recorded and skipped, so later rows still run. The progress bar
            // advances once per row, before the row's own checks.
            ProjectGroup group = projectFinder.GetProjectGroupByTemplate(template);

            ProjectLayout templateProjectLayout = projectFinder.GetProjectLayout(template);
            if (progress != null)
            { progress.Minimum = 0; progress.Maximum = dataView.Count; progress.Step = 1; progress.Value = 0; }

            Dictionary<int, ProjectLayout> items = new Dictionary<int, ProjectLayout>();
            foreach (ProjectLayout layout in projectFinder.Layouts)
            {
                items[layout.No] = layout; // 重複時は最後のを優先。
            }
            int i = 0;
            // i counts rows from 1 in view order and is stored in every PresetDataException. The
            // third row, for example, is reported as 3.
            foreach (DataRowView viewRow in dataView)
            {
                DataRow dataRow = viewRow.Row;
                i++;
                try
                {
                    if (progress != null) { progress.PerformStep(); }

                    // プロジェクトファイルの設定
                    ProjectLayout newLayout = new ProjectLayout(templateProjectLayout);
                    int layoutNo;
                    try
                    {
                        // The layout number is required. A DBNull or non-numeric cell fails the
                        // parse and records an error for this row without a number or title.
                        string text = Convert.ToString(dataRow[TAG_LayoutNoGuid], CultureInfo.InvariantCulture);
                        layoutNo = int.Parse(text, CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        throw new PresetDataException(i, MessageSeverity.Error, ErrorMessage.InvalidInputValue, string.Empty, string.Empty, string.Empty);
                    }

                    // The name falls back to an empty string, and so does the search name when its
                    // column is absent.
                    string layoutTitle = Convert.ToString(dataRow[TAG_LayoutNameGuid], CultureInfo.InvariantCulture);
                    if (layoutTitle == null) { layoutTitle = string.Empty; }

                    string searchName = dataRow.Table.Columns.Contains(TAG_SearchWordsGuid) ? Convert.ToString(dataRow[TAG_SearchWordsGuid], CultureInfo.InvariantCulture) : null;
                    if (searchName == null) { searchName = string.Empty; }

                    // A null category means its column does not exist, so that level is not used.
                    // A present but empty or DBNull cell gives "", which is rejected below. The
                    // same null-versus-empty rule applies to the middle, small and
                    // container-master values.
                    string category1 = dataRow.Table.Columns.Contains(TAG_CategoryLargeGuid) ? (Convert.ToString(dataRow[TAG_CategoryLargeGuid], CultureInfo.InvariantCulture) ?? string.Empty) : null;

                    string category2 = dataRow.Table.Columns.Contains(TAG_CategoryMiddleGuid) ? (Convert.ToString(dataRow[TAG_CategoryMiddleGuid], CultureInfo.InvariantCulture) ?? string.Empty) : null;

                    string category3 = dataRow.Table.Columns.Contains(TAG_CategorySmallGuid) ? (Convert.ToString(dataRow[TAG_CategorySmallGuid], CultureInfo.InvariantCulture) ?? string.Empty) : null;

                    string containerMaster = dataRow.Table.Columns.Contains(TAG_ContainerMasterGuid) ? (Convert.ToString(dataRow[TAG_ContainerMasterGuid], CultureInfo.InvariantCulture) ?? string.Empty) : null;
                    try
                    {
                        // Exceptions raised in this block are rethrown as PresetDataException
                        // carrying the number and title, and the outer handler records it. The row
                        // is then skipped before any field is set.
                        if (layoutNo < 0)
                        {
                            throw new ArgumentException(ErrorMessage.InvalidInputValue);
                        }

                        // 登録番号
                        ProjectLayout oldLayout = group.GetLayout(layoutNo);
                        // An existing layout with the same number in the group blocks the row when
                        // it belongs to another application or is read-only.
                        if (oldLayout != null)
                        {
                            if (oldLayout.IsBelongingToOtherApp) { throw new InvalidOperationException(ErrorMessage.FileBelongingToOtherApp); }
                            if (oldLayout.ReadOnly) { throw new InvalidOperationException(ErrorMessage.FileReadOnlyError); }
                        }

                        // Empty categories are rejected, and the message uses the column's caption
                        // so the user sees the display name rather than the GUID.
                        if ((category1 != null) && (category1.Length == 0))
                        {
                            // 大分類が空白であることは許可しない。
                            string caption = dataRow.Table.Columns[TAG_CategoryLargeGuid].Caption;
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, new string[] { caption });
                            throw new InvalidOperationException(message);
                        }

                        if ((category2 != null) && (category2.Length == 0))
                        {
                            // 中分類が空白であることは許可しない。
                            string caption = dataRow.Table.Columns[TAG_CategoryMiddleGuid].Caption;
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, new string[] { caption });
                            throw new InvalidOperationException(message);
                        }

                        if ((category3 != null) && (category3.Length == 0))
                        {
                            // 小分類が空白であることは許可しない。
                            string caption = dataRow.Table.Columns[TAG_CategorySmallGuid].Caption;
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, new string[] { caption });
                            throw new InvalidOperationException(message);
                        }
                        // Number and name are set before the categories, so an error in category
                        // handling is still reported with this row's number and title.
                        newLayout.SetLayoutNoAndName(layoutNo, layoutTitle, true);
                        newLayout.SearchName = searchName;

                        // カテゴリーはまずは区分が存在するかを確認して、足りなければ追加する。
                        ProjectCategory category1Folder = null;
                        // Categories are found by their full path or created when missing: large
                        // under the root (null parent), middle under the large folder, small under
                        // the middle one. For example, "Food" and "Bread" look up {"Food",
                        // "Bread"}.
                        if (category1 != null)
                        {
                            category1Folder = projectFinder.GetCategory(new string[] { category1 });
                            if (category1Folder == null) { category1Folder = new ProjectCategory(category1, projectFinder); projectFinder.Project.AddCategory(category1Folder, null); }
                            newLayout.CategoryLarge = category1;
                        }

                        ProjectCategory category2Folder = null;
                        if (category2 != null)
                        {
                            category2Folder = projectFinder.GetCategory(new string[] { category1, category2 });
                            if (category2Folder == null) { category2Folder = new ProjectCategory(category2, projectFinder); projectFinder.Project.AddCategory(category2Folder, category1Folder); }
                            newLayout.CategoryMiddle = category2;
                        }

                        if (category3 != null)
                        {
                            ProjectCategory category3Folder = projectFinder.GetCategory(new string[] { category1, category2, category3 });
                            if (category3Folder == null) { category3Folder = new ProjectCategory(category3, projectFinder); projectFinder.Project.AddCategory(category3Folder, category2Folder); }
                            newLayout.CategorySmall = category3;
                        }
                        newLayout.ContainerMaster = containerMaster;
                    }
                    catch (Exception ex)
                    {
                        string rowIndex = layoutNo.ToString(CultureInfo.InvariantCulture);
                        throw new PresetDataException(i, MessageSeverity.Error, rowIndex, layoutTitle, string.Empty, ex.Message, ex);
                    }

                    // TemporaryLayout points to the new layout while its fields are filled, and
                    // the finally block clears it again even when a column throws.
                    projectFinder.TemporaryLayout = newLayout;
                    try
                    {
                        DataTable column = dataView.Table;
                        foreach (DataColumn column2 in column.Columns)
                        {
                            // The fixed GUID columns are skipped. A warning on a merge column is
                            // recorded, and the row carries on. Any other error is rethrown with
                            // the column caption and ends this row, so the layout is never added.
                            switch (column2.ColumnName)
                            {
                                case TAG_LayoutNoGuid: break;
                                case TAG_LayoutNameGuid: break;
                                case TAG_SearchWordsGuid: break;
                                case TAG_CategoryLargeGuid: break;
                                case TAG_CategoryMiddleGuid: break;
                                case TAG_CategorySmallGuid: break;
                                case TAG_ContainerMasterGuid: break;
                                default:
                                    try
                                    {
                                        SetDataToIssue(newLayout, dataRow, column2);
                                    }
                                    catch (WarningException ex2)
                                    {
                                        string rowIndex = layoutNo.ToString(CultureInfo.InvariantCulture);
                                        PresetDataException loggingInfo = new PresetDataException(i, MessageSeverity.Warning, rowIndex, layoutTitle, column2.Caption, ex2.Message);
                                        result.Add(loggingInfo);
                                    }
                                    catch (Exception ex3)
                                    {
                                        string rowIndex = layoutNo.ToString(CultureInfo.InvariantCulture);
                                        throw new PresetDataException(i, MessageSeverity.Error, rowIndex, layoutTitle, column2.Caption, ex3.Message);
                                    }
                                    break;
                            }
                        }
                        try
                        {
                            // The search barcode is rebuilt after all fields are set, so it
                            // reflects this row's values. A failure here ends the row as an error.
                            newLayout.UpdateSearchBarcode(true);
                        }
                        catch (Exception ex4)
                        {
                            string rowIndex = layoutNo.ToString(CultureInfo.InvariantCulture);
                            throw new PresetDataException(i, MessageSeverity.Error, rowIndex, layoutTitle, string.Empty, ex4.Message);
                        }
                    }
                    finally
                    {
                        projectFinder.TemporaryLayout = null;
                    }
                    // Each user item is sized once. SetSize returns further items it has already
                    // handled, and these are added to the refreshed list so they are skipped
                    // later. The sheet height is then adjusted in design mode.
                    Layout newTemplate = newLayout.GetLayout();
                    IList<LayoutItem> allItems = newTemplate.AllItems;
                    List<LayoutItem> refreshed = new List<LayoutItem>();
                    foreach (LayoutItem item in newTemplate.UserItems)
                    {
                        bool contains = refreshed.Contains(item);
                        if (contains == false)
                        {
                            IList<LayoutItem> notSizedItems = item.SetSize(refreshed, allItems);
                            refreshed.Add(item);
                            refreshed.AddRange(notSizedItems);
                        }
                    }
                    newTemplate.VarilableSheetHeightChange(LayoutItem.EditMode.Design);

                    // The layout is added to the template's group and saved under its own relative
                    // path, and its LayoutReference is then cleared.
                    group.AddLayout(newLayout, true);
                    newLayout.SaveAs(newLayout.RelativePath, false);
                    newLayout.LayoutReference = null;
                }
                catch (PresetDataException exc)
                {
                    // A PresetDataException is recorded as it is. Any other exception is wrapped
                    // with only the row number, because the number and title may not have been
                    // read yet.
                    result.Add(exc);
                }
                catch (Exception exc2)
                {
                    PresetDataException loggingInfo = new PresetDataException(i, MessageSeverity.Error, string.Empty, string.Empty, string.Empty, exc2.Message, exc2);
                    result.Add(loggingInfo);
                }
            }
            // The project and archive are saved once after all rows, even when every row failed,
            // and the returned list holds all errors and warnings in row order.
            projectFinder.Project.SaveProjectAndArchive();
            return result;
        }


        /// <summary>
        /// プリセットデータの1列の値を、列名に対応する帳票項目に設定します。
        /// 警告は<see cref="DataSetWarningException"/>、それ以外のエラーは<see cref="DataSetException"/>として発行します。
        /// </summary>
        /// <param name="newLayout">実データ起票生成用の帳票。</param>
        /// <param name="dataRow">プリセット。</param>
        /// <param name="column">対象の列。</param>
        protected static void SetDataToIssue(ProjectLayout newLayout, DataRow dataRow, DataColumn column)
        {
            try
            {
                // The template item is looked up by the column's Caption, which for merge columns
                // is the field name, not the ColumnName. A DBNull cell becomes a string through
                // Convert.ToString.
                LayoutItem pLayoutItem = newLayout.GetLayout().GetItem(column.Caption);
                if (pLayoutItem == null)
                { throw new Exception(ErrorMessage.ItemNotExist); }

                string data = Convert.ToString(dataRow[column], CultureInfo.InvariantCulture);
                if (pLayoutItem is LayoutItemField)
                {
                    // レイアウト帳票フィールドとして扱う。
                    LayoutItemField layoutItemField = (LayoutItemField)pLayoutItem;
                    // 8ビットデータは入力値をそのまま扱うのが原則で、
                    // 入力値(CSV入力等)はエンコーディング名で8ビットにして使用する。
                    if (layoutItemField.DataType == DataTypes.BinaryData)
                    {
                        // Binary fields take the bytes of the text in the field's own encoding and
                        // check them before storing them.
                        byte[] binary = layoutItemField.Encoding.GetBytes(data);
                        PropertyInputCheck.CheckInputBinaryData(binary, layoutItemField, column.Caption);
                        layoutItemField.BinaryData = binary;
                    }
                    else
                    {
                        // 自動採番フィールドは、入力桁補完でない場合に数値を正規化します。
                        if (layoutItemField is LayoutItemSequence)
                        {
                            LayoutItemSequence layoutItemNumber = (LayoutItemSequence)layoutItemField;
                            if (layoutItemNumber.IsAditionalFunctionSequenceNumber)
                            {
                                var inputLengthCheck = layoutItemNumber.SequenceInputLengthCheck;
                                var dataType = layoutItemNumber.DataType;
                                // Normalization is skipped only for an Input-type sequence whose
                                // length check is Completion. In every other case a non-empty
                                // value is parsed and rewritten in canonical form: "007" parses to
                                // 7, "7" differs from "007", so "7" is stored. int.Parse uses the
                                // current culture here, and non-numeric text throws and is
                                // reported as a DataSetException.
                                if (dataType != DataTypes.Input || inputLengthCheck != SequenceInputLengthCheckTypes.Completion)
                                {
                                    switch (data)
                                    {
                                        case "":
                                            break;
                                        default:
                                            int number = int.Parse(data);
                                            string recovery = number.ToString();
                                            if (data != recovery)
                                            {
                                                data = number.ToString();
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                        else if (layoutItemField is LayoutItemPrintQuantity)
                        {
                            // CSVファイルから値を取得するときは値を丸める。
                            data = data.TrimStart(' ');
                            // Leading spaces are trimmed and the value is rewritten as a plain
                            // integer: " 05" becomes "05" and then "5". Text that does not parse
                            // is kept in its trimmed form.
                            try { data = int.Parse(data).ToString(); } catch { }
                        }
                        layoutItemField.DataSetText = data;
                    }
                }
                else if (pLayoutItem is LayoutItemGraphic)
                {
                    // グラフィックフィールドとして扱う。
                    LayoutItemGraphic layoutItemGraphic = (LayoutItemGraphic)pLayoutItem;
                    // グラフィック番号は入力値(CSV入力等)を整数で扱う。
                    int graphicNo;
                    try
                    {
                        // An empty graphic cell means graphic 0. Overflow and non-numeric text are
                        // each rethrown with the column caption in the message.
                        if (string.IsNullOrEmpty(data) == true)
                        { graphicNo = 0; }
                        else
                        { graphicNo = int.Parse(data, CultureInfo.InvariantCulture); }
                    }
                    catch (OverflowException ex)
                    {
                        string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputNumberOverflowError, new string[] { column.Caption });
                        throw new OverflowException(message, ex);
                    }
                    catch (Exception ex)
                    {
                        string text = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputNotNumericError, new string[] { column.Caption });
                        throw new FormatException(text, ex);
                    }
                    PropertyInputCheck.CheckInputItemGraphicNo(graphicNo, layoutItemGraphic, column.Caption);
                    layoutItemGraphic.GraphicNo = graphicNo;
                    // The 0 is assigned before NoDataException is thrown, so the field keeps
                    // graphic 0 while the caller learns that there is nothing to print.
                    if (graphicNo == 0)
                    { throw new NoDataException(ErrorMessage.NoPrintData); }
                }
                else
                {
                    // Only fields and graphics can take preset data; any other item type is
                    // rejected.
                    throw new Exception(ErrorMessage.InvalidLayoutItemType);
                }
            }
            catch (WarningException ex)
            {
                // WarningException is caught before the general case, so warnings are rethrown as
                // DataSetWarningException and every other error as DataSetException, both carrying
                // the column caption.
                throw new DataSetWarningException(column.Caption, ex.Message, ex);
            }
            catch (Exception ex)
            {
                throw new DataSetException(column.Caption, ex.Message, ex);
            }
        }

        #endregion
    }
}
