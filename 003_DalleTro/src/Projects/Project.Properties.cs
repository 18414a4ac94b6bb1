/*
 * Exposes the Project's settings and member collections, mostly as thin wrappers over the project
 * file data in mFile, gated by the capabilities in mSettings.InputDeviceInfo. Properties ending in
 * Value return the stored setting only when the input device supports the feature, and otherwise a
 * fixed fallback. The RawValue twins return what the file holds, unfiltered. Most setters write to
 * mFile and set mIsChanged only when the value actually differs. The table lists filter mTables by
 * type against the device's table info. IsChanged combines the dirty flags of the project and
 * every child object, and assigning false clears them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using RefreshEventArgs = DalleTro.Elements.RefreshEventArgs;
using DalleTro.PrinterInfos;
using DalleTro.Files;
using DalleTro.PropertyDisplay;

namespace DalleTro.Projects
{
     public partial class Project : ICloneable
    {
        #region メニュー操作、プロジェクト操作
        /// <summary>
        /// 現在編集中のプロジェクトの、
        /// バーコード検索対象（一般的にはPLUコード）の検索モードを取得または設定します。
        /// </summary>
        /// <value>バーコード検索モード</value>
        /// <remarks>
        /// プリセットテーブルプロジェクトで、入力機が複数レイアウトを選択できる場合のみ
        /// プロジェクトファイル上の値を取得し、それ以外はプリセットテーブルフィールドを取得します。
        /// </remarks>
        [Browsable(false)]
        public SearchBarcodeModes SearchBarcodeModeValue
        {
            // Only a preset table project whose input device allows choosing among several layouts
            // exposes the stored mode. Every other case reports selectPresetTableField, including
            // projects that are not preset table projects and projects with no settings or device
            // info.
            get
            {
                if (IsPresetTableProject)
                {
                    if (((mSettings != null) && (mSettings.InputDeviceInfo != null)) && mSettings.InputDeviceInfo.PresetTableInfo.IsSelectableMultipleLayout)
                    {
                        return this.mFile.SearchBarcodeMode;
                    }
                    return SearchBarcodeModes.selectPresetTableField;
                }
                return SearchBarcodeModes.selectPresetTableField;
            }
            // The setter stores the mode without any device or project type check, so the getter
            // may still report selectPresetTableField after a write. SearchBarcodeModeRawValue
            // shows what was actually stored.
            set
            {
                // Writing the value already stored leaves mIsChanged untouched, so reassigning the
                // same mode does not mark the project dirty. The same guard appears in most
                // setters below.
                if (this.mFile.SearchBarcodeMode != value)
                {
                    this.mFile.SearchBarcodeMode = value;
                    this.mIsChanged = true;
                }
            }
        }
        /// <summary>
        /// プロジェクトファイル上のバーコード検索モードを取得します。
        /// </summary>
        /// <value>バーコード検索モード</value>
        [Browsable(false)]
        public SearchBarcodeModes SearchBarcodeModeRawValue
        {
            // No device or project type check is applied, so this returns exactly what the project
            // file holds, even when SearchBarcodeModeValue reports something else.
            get
            {
                return this.mFile.SearchBarcodeMode;
            }
        }
        /// <summary>
        /// 現在編集中のプロジェクトの、
        /// 複数のキーワードでバーコード検索を行うかどうかを取得します。
        /// </summary>
        /// <value>複数のキーワードでバーコード検索を行うならTrue</value>
        /// <remarks>
        /// バーコード検索対象を複数のキーワードで検索する設定であればTrue、
        /// できなければFalseを取得します。
        /// </remarks>
        [Browsable(false)]
        public bool SearchByMultipleKeywordsValue
        {
            // The stored flag shows through only when the device format info enables
            // multiple-keyword search. With no settings or no device info the answer is false,
            // whatever the file holds.
            get
            {
                if ((!((this.mSettings == null) || (this.mSettings.InputDeviceInfo == null)) && this.mSettings.InputDeviceInfo.FormatInfo.EnableSearchByMultipleKeywords))
                {
                    return this.mFile.SearchByMultipleKeyword;
                }
                return false;
            }
            // The flag is stored even when the device cannot use it; the getter masks it, and
            // SearchByMultipleKeywordRawValue reveals it.
            set
            {
                if (this.mFile.SearchByMultipleKeyword != value)
                {
                    this.mFile.SearchByMultipleKeyword = value;
                    this.mIsChanged = true;
                }
            }
        }
        /// <summary>
        /// プロジェクトファイル上の複数キーワードデータを取得します。
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public bool SearchByMultipleKeywordRawValue
        {
            // Unfiltered counterpart of SearchByMultipleKeywordsValue.
            get
            {
                return this.mFile.SearchByMultipleKeyword;
            }
        }
         /// <summary>
        /// 入力データの整合性チェック、自動編集をどこまでで行なうか指定します。
        /// </summary>
        /// <value>問題を検出しても自動修正はすべてのアプリケーション上でTrue、ラベル作成岩のみの場合はFalse</value>
        [Browsable(false)]
        public bool IsEditableOnConsole
        {
            // In the designer tool the result is always false. In any other tool it is the
            // negation of UseDataJoinedItemForSearchBarcode, so a non-designer tool with that flag
            // false yields true.
            get
            {
                var isDesigner = LibraryConfiguration.Default.ToolType == ToolTypes.ELabeDesigner;
                var isEditable = false;

                if (!isDesigner)
                {
                    isEditable = !UseDataJoinedItemForSearchBarcode;
                }

                return isEditable;
            }
        }
        
        /// <summary>
        /// 日時の加算日数を”あくまで加算日での表示です。”で、設定できるかどうかを取得または設定します。
        /// </summary>
        /// <value>Trueならあくまで加算日で表示可能</value>
        [Browsable(false)]
        public bool DateTimeAdditionalDayAsOrdinal
        {
            get
            {
                // info stays null when either mSettings or its device info is missing, which makes
                // the whole condition false.
                InputDeviceInfo info = (this.mSettings != null) ? this.mSettings.InputDeviceInfo : null;
                // Three conditions must all hold for the stored flag to show through: device info
                // exists, the device supports date/time items, and its date/time item info allows
                // the additional-day-as-ordinal display. Otherwise the result is false.
                return (info != null && info.IsAvailableDateTime && info.DateTimeItemInfo.IsAvailableAdditionalDayAsOrdinal)
                    ? this.mFile.DateTimeAdditionalDayAsOrdinal : false;
            }
            // The value is stored without the capability checks; only reading masks it.
            set
            {
                if (this.mFile.DateTimeAdditionalDayAsOrdinal != value)
                {
                    this.mFile.DateTimeAdditionalDayAsOrdinal = value;
                    this.mIsChanged = true;
                }
            }
        }
        /// <summary>
        /// プロジェクトファイル上の加算日の表示データを取得します。
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public bool DateTimeAdditionalDayAsOrdinalRawValue
        {
            // Unfiltered counterpart of DateTimeAdditionalDayAsOrdinal.
            get
            {
                return this.mFile.DateTimeAdditionalDayAsOrdinal;
            }
        }       
        /// <summary>
        /// 入力機がカテゴリを管理できるかどうかを取得します。
        /// </summary>
        /// <value>入力機がカテゴリを管理できるならTrueを取得します</value>
        [Browsable(false)]
        public bool IsCategorySupported
        {
            get
            {
                // A RecursiveCountMax of zero still counts as supported. Only a negative maximum,
                // or missing settings or device info, yields false.
                return (this.mSettings != null) &&
                    (this.mSettings.InputDeviceInfo != null) &&
                    (this.mSettings.InputDeviceInfo.CategoryInfo.RecursiveCountMax >= 0);
            }
        }
        /// <summary>
        /// 入力機がプリセットに応じたカテゴリを管理することができるかどうかを取得します。
        /// </summary>
        /// <value>入力機がプリセットに応じたカテゴリを管理ことができるならTrueを取得します</value>
        /// <remarks>
        /// カテゴリ情報IsSortByPresetTableがTrueならTrueを返却します。
        /// </remarks>
        [Browsable(false)]
        public bool IsCategorySupportedForSortByPresetTable
        {
            get
            {
                // Depends only on the IsSortByPresetTable flag of the device category info. It
                // does not require IsCategorySupported to be true.
                return (this.mSettings != null) &&
                    (this.mSettings.InputDeviceInfo != null) &&
                    (this.mSettings.InputDeviceInfo.CategoryInfo.IsSortByPresetTable);
            }
        }
        /// <summary>
        /// 入力機がメディア表示をサポートしているかどうかを取得します
        /// </summary>
        /// <value>入力機がメディア表示をサポートしているかどうか</value>
        [Browsable(false)]
        public bool IsMediaDisplaySupport
        {
            get
            {
                // This flag also gates the Internals list further down, which becomes null when
                // media display is unsupported.
                return (this.mSettings != null)
                    && (this.mSettings.InputDeviceInfo != null)
                    && this.mSettings.InputDeviceInfo.FormatInfo.MediaDisplaySupport;
            }
        }
        /// <summary>
        /// カテゴリの階層数を取得または設定します。
        /// </summary>
        /// <value>カテゴリの階層数</value>
        /// <remarks>入力機の最大レベルを超えて取得されることはありません。</remarks>
   
        [Browsable(false)]
        public int CategoryRecursiveCount
        {
            get
            {
                // The count is clamped to the device maximum: a file value of 5 with a device
                // maximum of 3 gives 3, and a file value of 2 gives 2. Without settings or device
                // info the result is 0. A negative device maximum makes Math.Min return that
                // negative number.
                return (this.mSettings == null)
                    || (this.mSettings.InputDeviceInfo == null)
                        ? 0 : Math.Min(this.mFile.CategoryRecursiveCount,
                            this.mSettings.InputDeviceInfo.CategoryInfo.RecursiveCountMax);
            }
            // The setter stores the number unclamped. The clamp is applied only on read, and
            // CategoryRecursiveCountRawValue returns the unclamped value.
            set
            {
                if (this.mFile.CategoryRecursiveCount != value)
                {
                    this.mFile.CategoryRecursiveCount = value;
                    this.mIsChanged = true;
                }
            }
        }
        /// <summary>
        /// プロジェクトフライルの上の階層数を取得します
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public int CategoryRecursiveCountRawValue
        {
            get
            {
                // Returns the stored hierarchy count without the device-maximum clamp.
                return this.mFile.CategoryRecursiveCount;
            }
        }
        #endregion

        #region 本体全般設定
        /// <summary>
        /// 現在編集中のプロジェクトのファイルに
        /// 複数の税率を設定できるかどうかを取得します。
        /// </summary>
        /// <value>Trueならば複数の税率を設定できる</value>
        /// <remarks>
        /// 現在編集中のプロジェクトが示す入力機の仕様上、
        /// 複数の税率を設定できればTrueを、できなければFalseを取得します。
        /// </remarks>
        [Browsable(false)]
        public bool IsMultiTaxRate
        {
            get
            {
                // False whenever settings or device info are missing; otherwise the IsMultiTax
                // flag of the device format info.
                bool isMultiTax = (mSettings != null &&
                                    mSettings.InputDeviceInfo != null) ?
                                    mSettings.InputDeviceInfo.FormatInfo.IsMultiTax : false;

                return isMultiTax;
            }
        }
        /// <summary>
        /// 税率1の税率を取得または設定します。
        /// </summary>
        /// <value>税率1の税率</value>
        [Browsable(false)]
        public decimal VariableTaxRate1
        {
            get
            {
                // The tax rates pass straight through. Neither the getter nor the setter consults
                // IsMultiTaxRate or checks a range.
                return this.mFile.VariableTaxRate1;
            }
            set
            {
                // Decimal comparison is by value, so assigning 8.0 over a stored 8 counts as equal
                // and does not mark the project changed.
                if (this.mFile.VariableTaxRate1 != value)
                {
                    this.mFile.VariableTaxRate1 = value;
                    this.mIsChanged = true;
                }
            }
        }
        /// <summary>
        /// 税率2の税率を取得または設定します。
        /// </summary>
        /// <value>税率2の税率</value>
        [Browsable(false)]
        public decimal VariableTaxRate2
        {
            get
            {
                return this.mFile.VariableTaxRate2;
            }
            set
            {
                // Same change-detection rule as VariableTaxRate1.
                if (this.mFile.VariableTaxRate2 != value)
                {
                    this.mFile.VariableTaxRate2 = value;
                    this.mIsChanged = true;
                }
            }
        }
        /// <summary>
        /// 印字枚数データ名を取得または設定します。
        /// </summary>
        /// <value>印字枚数データ名</value>
        /// <remarks>
        /// 現在編集中のプロジェクトが示す入力機の仕様上、製本ラベル印刷の
        /// 印字枚数をきめ細やかに設定できないものは空白文字列を取得します。
        /// </remarks>
        [LocalizedDisplayName("DisplayNameProjectPrintQuantityName")]
        public string PrintQuantityName
        {
            get
            {
                // When the device cannot take a print quantity name, an empty string is returned
                // even if the file holds a name.
                if (IsEnabledPrintQuantityName)
                {
                    return mFile.PrintQuantityName;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                // The setter does not consult IsEnabledPrintQuantityName, so a name can be stored
                // for a device that will not show it.
                if (this.mFile.PrintQuantityName != value)
                {
                    // The descriptor for this same property is looked up and passed, with the new
                    // value and the project, to the input check. If the check throws, the lines
                    // below do not run, so the file value, the changed flag and the layouts stay
                    // as they were.
                    PropertyDescriptor propertyDescriptor = TypeDescriptorUtility.GetProperty(this, "PrintQuantityName", false);
                    PropertyInputCheck.CheckInputPrintQuantityName(value, this, propertyDescriptor);
                    this.mFile.PrintQuantityName = value;
                    this.mIsChanged = true;
                    // Layouts is rebuilt from every group on each read. Each project layout that
                    // currently holds a Layout reference is refreshed for its print quantity item;
                    // entries whose LayoutReference is null are skipped.
                    foreach (ProjectLayout proLayout in Layouts)
                    {
                        Layout layout = proLayout.LayoutReference;
                        if (layout != null)
                        {
                            // The refresh is a PropertyChange on the layout's ItemPrintQuantity
                            // element, so only that element's dependents are told the name
                            // changed.
                            RefreshEventArgs args = new RefreshEventArgs(RefreshEventArgs.RefreshType.PropertyChange, layout.ItemPrintQuantity);
                            layout.RefreshLayout(args);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 本体上で印字枚数の名称が入力できるかどうかを取得します
        /// </summary>
        /// <value>本体上で印字枚数の名称が入力できるならTRUEを返却</value>
        [Browsable(false)]
        public bool IsEnabledPrintQuantityName
        {
            get
            {
                // Comes from the device's extended command info rather than its format info.
                return (this.mSettings != null) && (this.mSettings.InputDeviceInfo != null)
                    && this.mSettings.InputDeviceInfo.ExtendedCommandInfo.IsAvailablePrintQuantityName;
            }
        }
        /// <summary>
        /// 現在編集中のプロジェクトが示す入力機の仕様上、
        /// 本体設定の収納をProCaShirabeのデータ出力画面で編集できる
        /// かどうかを取得します。
        /// </summary>
        /// <value>本体設定の収納が編集できる入力機ならばTrue</value>
        /// <remarks>
        /// 本体設定の収納の仕様上(QL-710～等）、本体設定の収納が
        /// データ出力画面の設定ボタンより編集できる入力機であれば
        /// Trueを、できなければFalseを取得します。
        /// </remarks>
        [Browsable(false)]
        public bool IsEnabledSetPrint
        {
            get
            {
                // A plain capability flag from the device format info; false when settings or
                // device info are missing.
                return (this.mSettings != null) &&
                    (this.mSettings.InputDeviceInfo != null) &&
                    (this.mSettings.InputDeviceInfo.FormatInfo.EnabledSetPrint);
            }
        }
        /// <summary>
        /// 先頭ラベル・最終ラベルのテキストが入力ボックスが可能な入力機かどうかを取得します
        /// </summary>
        /// <value>入力ボックスが可能な入力機かどうか</value>
        /// <remarks>
        /// SPT-3000、PT-6000には先頭ラベル・最終ラベルの設定値があるが、
        /// ボタンが有効な旧ラベルはテキストボックスで入力不要目的により、使わない。
        /// 該当機種：SPT-3000以下のなるもの
        /// </remarks>
        [Browsable(false)]
        public bool IsEnableHeedAndTailLabel
        {
            get
            {
                // Same null-guarded pattern, reading the EnableHeedAndTailLabel flag of the device
                // format info.
                return (mSettings != null) &&
                    (mSettings.InputDeviceInfo != null) &&
                    (mSettings.InputDeviceInfo.FormatInfo.EnableHeedAndTailLabel);
            }
        }
        /// <summary>
        /// SKPLバージョンを取得します。
        /// </summary>
        /// <value>SKPLバージョン</value>
        [Browsable(false)]
        public string SkplVersion
        {
            get
            {
                // Uses the InputDeviceInfo property rather than mSettings directly.
                var info = InputDeviceInfo;
                // With no device info the version is empty. A device whose output format is XML
                // always reports the fixed string "1.7", ignoring its own SkplVersion. Every other
                // format returns the device's value.
                return info == null
                    ? string.Empty
                    : info.FormatInfo.OutputFormat == CommandOutputFormatTypes.Xml
                        ? "1.7"
                        : info.SkplVersion;
            }
        }
        #endregion

        #region プロジェクト構成要素のリスト取得
        /// <summary>
        /// プリセットテーブルを取得します。
        /// </summary>
        /// <value>プリセットテーブル</value>
        [Browsable(false)]
        public ProjectPresetTable PresetTable
        {
            get
            {
                // Returns the field itself, so callers share the same preset table object.
                return this.mPresetTable;
            }
        }
        /// <summary>
        /// プリセットレイアウトコレクションを取得します。
        /// </summary>
        /// <value>プリセットレイアウトコレクション</value>
        [Browsable(false)]
        public IList<ProjectPresetLayout> PresetLayouts
        {
            get
            {
                // AsReadOnly wraps the internal list. Callers cannot add or remove through the
                // wrapper, but later changes to mPresetLayouts show through a wrapper obtained
                // earlier.
                return this.mPresetLayouts.AsReadOnly();
            }
        }
        /// <summary>
        /// カテゴリコレクションを取得します。
        /// </summary>
        /// <value>カテゴリコレクション</value>
        [Browsable(false)]
        public IList<ProjectCategory> Categories
        {
            get
            {
                // Read-only view over mCategories, with the same sharing as PresetLayouts.
                return this.mCategories.AsReadOnly();
            }
        }
        /// <summary>
        /// レイアウトグループコレクションを取得します。
        /// </summary>
        /// <value>レイアウトグループコレクション</value>
        [Browsable(false)]
        public IList<ProjectGroup> Groups
        {
            get
            {
                // Read-only view over mGroups. Templates and Layouts are both derived from these
                // groups.
                return this.mGroups.AsReadOnly();
            }
        }
        /// <summary>
        /// プロジェクトに定義されたテンプレートコレクションを取得します。
        /// </summary>
        /// <value>テンプレートコレクション</value>
        [Browsable(false)]
        public IList<ProjectTemplate> Templates
        {
            get
            {
                // A new list is built per call from mGroups in group order, holding at most one
                // template per group. Groups without a template contribute nothing, so the count
                // can be lower than the number of groups.
                List<ProjectTemplate> templates = new List<ProjectTemplate>();
                foreach (ProjectGroup group in this.mGroups)
                {
                    ProjectTemplate template = group.Template;
                    if (template != null)
                    {
                        templates.Add(template);
                    }
                }
                return templates.AsReadOnly();
            }
        }
        /// <summary>
        /// プロジェクトに定義されたレイアウトコレクションを取得します。
        /// </summary>
        /// <value>レイアウトコレクション</value>
        [Browsable(false)]
        public IList<ProjectLayout> Layouts
        {
            get
            {
                // Flattens the layouts of every group, in group order. The result is a snapshot
                // copy, so layouts added to a group afterwards do not appear in a list obtained
                // earlier.
                List<ProjectLayout> layouts = new List<ProjectLayout>();
                foreach (ProjectGroup group in this.mGroups)
                {
                    layouts.AddRange(group.Layouts);
                }
                return layouts.AsReadOnly();
            }
        }
        /// <summary>
        /// 入力機がサポートする仕様に基づいたテーブルリストを取得します。
        /// </summary>
        /// <value>プロジェクトのテーブルリスト</value>
        /// <remarks>
        /// このプロパティで取得されるテーブルリストは、入力機の仕様に基づき
        /// サポートできるエントリテーブル、ユーザブルテーブル、
        /// システムテーブル、グラフィックテーブルのうち、
        /// プロジェクトに登録されているものを入力機が登録している順に取得します。
        /// </remarks>
        [Browsable(false)]
        public IList<ProjectTable> Tables
        {
            get
            {
                List<ProjectTable> tables = new List<ProjectTable>();
                // info is null when there is no device info. In that case every branch of the
                // switch keeps the table, so all of mTables is returned.
                InputDeviceTableInfo info = (this.InputDeviceInfo == null)
                    ? null : this.InputDeviceInfo.TableInfo;
                // Tables are kept in the order they appear in mTables; the device info only
                // decides whether each one is kept.
                foreach (ProjectTable table in this.mTables)
                {
                    bool visible;
                    int no = table.No;
                    switch (table.TableType)
                    {
                        case TableTypes.User:
                            if (info == null)
                            {
                                visible = true;
                            }
                            else
                            {
                                // A user table is kept only when the device has a user table for
                                // this number and that device table's first column carries the
                                // same number. Table 12 with a device entry whose first column is
                                // 12 is kept. If that column is 13, the device entry is missing,
                                // or it has no columns, the table is dropped.
                                InputDeviceUserTableInfo uTableInfo
                                    = info.GetUserTable(no);
                                InputDeviceTableColumnInfo columnInfo
                                    = (uTableInfo == null)
                                    ? null : uTableInfo.TableColumns.Count > 0
                                    ? uTableInfo.TableColumns[0] : null;
                                visible = (columnInfo == null)
                                    ? false : columnInfo.No == no;
                            }
                            break;
                        case TableTypes.System:
                            if (info == null)
                            {
                                visible = true;
                            }
                            else
                            {
                                // System tables follow the same rule as user tables: the device
                                // system table for the number must exist and its first column must
                                // carry that number.
                                InputDeviceSystemTableInfo sTableInfo
                                    = info.GetSystemTable(no);
                                InputDeviceTableColumnInfo columnInfo
                                    = (sTableInfo == null)
                                        ? null : sTableInfo.TableColumns.Count > 0
                                        ? sTableInfo.TableColumns[0] : null;
                                visible = (columnInfo == null)
                                    ? false : columnInfo.No == no;
                            }
                            break;
                        case TableTypes.Graphic:
                            if (info == null)
                            {
                                visible = true;
                            }
                            else
                            {
                                // Graphic tables need only a device graphic table for the number
                                // to exist; no column comparison is made.
                                InputDeviceGraphicTableInfo gTableInfo
                                    = info.GetGraphicTable(no);
                                visible = gTableInfo != null;
                            }
                            break;
                        case TableTypes.Entry:
                        // Entry tables, and any table type not matched above, depend only on the
                        // device allowing entries at all. An EntryMax of 0 or less hides all of
                        // them.
                        default:
                            if (info == null)
                            {
                                visible = true;
                            }
                            else
                            {
                                visible = info.EntryMax > 0;
                            }
                            break;
                    }
                    if (visible)
                    {
                        tables.Add(table);
                    }
                }
                return tables.AsReadOnly();
            }
        }
        /// <summary>
        /// 入力機がサポートする仕様に基づいたエントリテーブルリストを取得します。
        /// </summary>
        /// <value>プロジェクトのテーブルリスト</value>
        /// <remarks>
        /// このプロパティで取得されるテーブルリストは、入力機の仕様に基づき
        /// サポートできるエントリテーブルのうち、プロジェクトに登録されている
        /// ものを入力機が登録している順に取得します。
        /// </remarks>
        [Browsable(false)]
        public IList<ProjectTable> EntryTables
        {
            get
            {
                List<ProjectTable> tables = new List<ProjectTable>();
                // The decision covers the whole list: when the device's EntryMax is 0 or less the
                // result is empty. Otherwise every entry table in mTables is returned in stored
                // order. No device info keeps all of them.
                bool isVisible = (this.InputDeviceInfo == null) ? true
                    : this.InputDeviceInfo.TableInfo.EntryMax > 0;
                if (isVisible)
                {
                    foreach (ProjectTable table in this.mTables)
                    {
                        if (table.TableType == TableTypes.Entry)
                        {
                            tables.Add(table);
                        }
                    }
                }
                return tables.AsReadOnly();
            }
        }
        /// <summary>
        /// 入力機がサポートする仕様に基づいたユーザブルテーブルリストを取得します。
        /// </summary>
        /// <value>プロジェクトのテーブルリスト</value>
        /// <remarks>
        /// このプロパティで取得されるテーブルリストは、入力機の仕様に基づき
        /// サポートできるユーザブルテーブルのうち、プロジェクトに登録されている
        /// ものを入力機が登録している順に取得します。
        /// </remarks>
        [Browsable(false)]
        public IList<ProjectTable> UserTables
        {
            get
            {
                // Unlike Tables, which asks GetUserTable for one number, this scans every device
                // user table. It keeps a project user table if any device table's first column
                // carries the same number. With no device info, every user table is kept.
                IList<InputDeviceUserTableInfo> uTables = (this.InputDeviceInfo == null)
                    ? null : this.InputDeviceInfo.TableInfo.UserTables;
                List<ProjectTable> tables = new List<ProjectTable>();
                foreach (ProjectTable table in this.mTables)
                {
                    if (table.TableType == TableTypes.User)
                    {
                        bool visible;
                        if (uTables == null)
                        {
                            visible = true;
                        }
                        else
                        {
                            visible = false;
                            foreach (InputDeviceUserTableInfo uTable in uTables)
                            {
                                // Only the first column of each device table is compared; a device
                                // user table with no columns is skipped, as in Tables.
                                if (uTable.TableColumns.Count > 0 && table.No == uTable.TableColumns[0].No)
                                {
                                    visible = true;
                                    break;
                                }
                            }
                        }
                        if (visible)
                        {
                            tables.Add(table);
                        }
                    }
                }
                return tables.AsReadOnly();
            }
        }
        /// <summary>
        /// CJKテーブルリストを取得します。
        /// </summary>
        /// <value>プロジェクトのテーブルリスト</value>
        /// <remarks>
        /// このプロパティで取得されるテーブルリストは、
        /// プロジェクトに登録されているCJKテーブルを並べ替えて取得します。
        /// </remarks>
        [Browsable(false)]
        public IList<ProjectTable> KanjiTables
        {
            get
            {
                // No device filtering is applied here. Every table for which IsThisKanjiTable
                // holds is collected, and the device info read below does not affect the result.
                List<ProjectTable> tables = new List<ProjectTable>();
                InputDeviceInfo information = InputDeviceInfo;
                InputDeviceTableInfo info = (information == null) ? null : information.TableInfo;

                foreach (ProjectTable table in this.mTables)
                {
                    if (table.IsThisKanjiTable)
                    {
                        tables.Add(table);
                    }
                    // Sort runs on every pass of the loop, so the returned list is ordered by
                    // ProjectTable's default comparison. An empty list is returned as is.
                    tables.Sort();    
                }

                return tables.AsReadOnly();
            }
        }

        /// <summary>
        /// Collects user tables whose device table does not have exactly one column, plus every
        /// graphic table, sorted by ProjectTable's default comparison.
        /// </summary>
        [Browsable(false)]
        public IList<ProjectTable> getTablesWhioutKanjiTables
        {
            get
            {
                List<ProjectTable> tables = new List<ProjectTable>();
                InputDeviceTableInfo info = (this.InputDeviceInfo == null)
                    ? null : this.InputDeviceInfo.TableInfo;
                foreach (ProjectTable table in this.mTables)
                {
                    bool visible;
                    int no = table.No;
                    switch (table.TableType)
                    {
                        case TableTypes.User:
                            // Without device info no user table is kept, the reverse of Tables,
                            // where missing info keeps everything.
                            if (info == null)
                            {
                                visible = false;
                            }
                            else
                            {
                                InputDeviceUserTableInfo uTableInfo
                                    = info.GetUserTable(no);
                                if (uTableInfo == null)
                                {
                                    visible = false;
                                }
                                else
                                {
                                    IList<InputDeviceTableColumnInfo> temp = uTableInfo.TableColumns;
                                    // A user table is kept when its device table has zero columns
                                    // or two or more; exactly one column drops it. A device table
                                    // with columns 12 and 13 keeps project table 12, while one
                                    // with only column 12 drops it.
                                    if (temp.Count == 1)
                                    {
                                        visible = false;
                                    }
                                    else
                                    {
                                        visible = true;
                                    }
                                }

                            }
                            break;
                        case TableTypes.System:
                            // System tables are always excluded, whatever the device supports.
                            visible = false;
                            break;
                        case TableTypes.Graphic:
                            // Graphic tables are kept unconditionally, without consulting the
                            // device info.
                            visible = true;
                            break;
                        case TableTypes.Entry:
                        default:
                            // Entry tables and any other type are always excluded.
                            visible = false;
                            break;
                    }
                    if (visible)
                    {
                        tables.Add(table);
                    }
                    // As in KanjiTables, the sort on every pass leaves the returned list in
                    // default ProjectTable order.
                    tables.Sort();
                }
                return tables.AsReadOnly();
            }
        }

        /// <summary>
        /// Returns a new mutable List rather than a read-only wrapper, so callers can modify the
        /// result without touching mTables. Every non-system table type is considered, entry and
        /// graphic tables included, but matching uses only device user table info.
        /// </summary>
        public List<ProjectTable> getTablesWithoutSystem()
        {
            List<ProjectTable> tables = new List<ProjectTable>();
            IList<InputDeviceUserTableInfo> uTables = (this.InputDeviceInfo == null)
                ? null : this.InputDeviceInfo.TableInfo.UserTables;

            foreach (ProjectTable table in this.mTables)
            {
                if (table.TableType != TableTypes.System )
                {
                    bool visible;
                    // With no device info, every non-system table is kept.
                    if (uTables == null)
                    {
                        visible = true;
                    }
                    else
                    {
                        visible = false;
                        // Keeps the table as soon as any device user table's first column carries
                        // its number; the comparison does not look at the project table's type.
                        foreach (InputDeviceUserTableInfo uTable in uTables)
                        {
                            // As in UserTables, only the first column is compared, and a device
                            // table with no columns is skipped.
                            if (uTable.TableColumns.Count > 0 && table.No == uTable.TableColumns[0].No)
                            {
                                visible = true;
                                break;
                            }
                        }
                        // A table not matched by any device user table is still kept when its
                        // number lies from 11 to 100 inclusive. Table 10 is dropped, 11 and 100
                        // are kept, and 101 is dropped.
                        if (visible == false)
                        {
                            if (table.No > 10 && table.No <= 100)
                            {
                                visible = true;
                            }
                            else
                            {
                                visible = false;
                            }
                        }
                    }
                    if (visible)
                    {
                        tables.Add(table);
                    }
                }
            }
            return tables;
        }
        /// <summary>
        /// 入力機がサポートする仕様に基づいたシステムテーブルリストを取得します。
        /// </summary>
        /// <value>プロジェクトのテーブルリスト</value>
        /// <remarks>
        /// このプロパティで取得されるテーブルリストは、入力機の仕様に基づき
        /// サポートできるシステムテーブルのうち、プロジェクトに登録されている
        /// ものを入力機が登録している順に取得します。
        /// </remarks>
        [Browsable(false)]
        public IList<ProjectTable> SystemTables
        {
            get
            {
                // Mirrors UserTables for system tables. A project system table is kept when any
                // device system table has a first column with the same number, and all are kept
                // when there is no device info.
                IList<InputDeviceSystemTableInfo> sTables = (this.InputDeviceInfo == null)
                    ? null : this.InputDeviceInfo.TableInfo.SystemTables;
                List<ProjectTable> tables = new List<ProjectTable>();
                foreach (ProjectTable table in this.mTables)
                {
                    if (table.TableType == TableTypes.System)
                    {
                        bool visible;
                        if (sTables == null)
                        {
                            visible = true;
                        }
                        else
                        {
                            visible = false;
                            foreach (InputDeviceSystemTableInfo sTable in sTables)
                            {
                                // A device system table with no columns is skipped rather than
                                // indexed.
                                if (sTable.TableColumns.Count > 0 && table.No == sTable.TableColumns[0].No)
                                {
                                    visible = true;
                                    break;
                                }
                            }
                        }
                        if (visible)
                        {
                            tables.Add(table);
                        }
                    }
                }
                return tables.AsReadOnly();
            }
        }
        /// <summary>
        /// 入力機がサポートする仕様に基づいたグラフィックテーブルリストを取得します。
        /// </summary>
        /// <value>プロジェクトのテーブルリスト</value>
        /// <remarks>
        /// このプロパティで取得されるテーブルリストは、入力機の仕様に基づき
        /// サポートできるグラフィックテーブルのうち、プロジェクトに登録されている
        /// ものを入力機が登録している順に取得します。
        /// </remarks>
        [Browsable(false)]
        public IList<ProjectTable> GraphicTables
        {
            get
            {
                // Graphic matching compares the device graphic table's own number, not a column
                // number. No device info keeps every graphic table.
                IList<InputDeviceGraphicTableInfo> gTables = (this.InputDeviceInfo == null)
                    ? null : this.InputDeviceInfo.TableInfo.GraphicTables;
                List<ProjectTable> tables = new List<ProjectTable>();
                foreach (ProjectTable table in this.mTables)
                {
                    if (table.TableType == TableTypes.Graphic)
                    {
                        bool visible;
                        if (gTables == null)
                        {
                            visible = true;
                        }
                        else
                        {
                            visible = false;
                            foreach (InputDeviceGraphicTableInfo gTable in gTables)
                            {
                                if (table.No == gTable.No)
                                {
                                    visible = true;
                                    break;
                                }
                            }
                        }
                        if (visible)
                        {
                            tables.Add(table);
                        }
                    }
                }
                return tables.AsReadOnly();
            }
        }
        /// <summary>
        /// 登録済みの外字のリストを取得します。
        /// </summary>
        /// <value>登録済みの外字のリスト</value>
        [Browsable(false)]
        public IList<ProjectExChar> ExChars
        {
            get
            {
                // Read-only view over mExChars; changes to the underlying list show through.
                return this.mExChars.AsReadOnly();
            }
        }
        /// <summary>
        /// 登録済みのグラフィックのリストを取得します。
        /// </summary>
        /// <value>登録済みのグラフィックのリスト</value>
        [Browsable(false)]
        public IList<ProjectGraphic> Graphics
        {
            get
            {
                // Read-only view over mGraphics, in registration order.
                return this.mGraphics.AsReadOnly();
            }
        }
        /// <summary>
        /// 登録済みの組込フォント&グラフィックのリストを取得します。
        /// </summary>
        /// <value>登録済みの組込フォント&グラフィックのリスト</value>
        [Browsable(false)]
        public IList<ProjectInternal> Internals
        {
            get
            {
                // Returns null, not an empty list, when internals were never set or the device
                // does not support media display. Callers must check for null before iterating.
                if (this.mInternals != null && IsMediaDisplaySupport)
                {
                    return this.mInternals.AsReadOnly();
                }
                return null;
            }

        }
        #endregion

        #region 拡張パラメータ・ファームウェア
        /// <summary>
        /// 登録済みのファームウェアを取得します。
        /// </summary>
        /// <value>登録済みのファームウェア</value>
        [Browsable( false )]
        public ProjectFirmware Firmware
        {
            get
            {
                // Returns the field directly; it can be null, which IsChanged guards against.
                return this.mFirmware;
            }
        }

        /// <summary>
        /// 周辺機器・ネットユニット設定を有効にするかどうかを取得または設定します。
        /// </summary>
        /// <value>
        /// 周辺機器・ネットユニット設定を有効にするならTrue、
        /// 無効にするならFalse
        /// </value>
        [Browsable( false )]
        public bool ConnectionToPeripheralUse
        {
            get
            {
                // Passes the stored flag through with no device capability check.
                return this.mFile.ConnectionToPeripheralUse;
            }
            set
            {
                if ( this.mFile.ConnectionToPeripheralUse != value )
                {
                    this.mFile.ConnectionToPeripheralUse = value;
                    this.mIsChanged = true;
                }
            }
        }
        /// <summary>
        /// 拡張パラメータを有効にするかどうかを取得または設定します。
        /// </summary>
        /// <value>
        /// 拡張パラメータを有効にするならTrue、
        /// 無効にするならFalse
        /// </value>
        [Browsable( false )]
        public bool ExpandedParameterUse
        {
            get
            {
                // Reads false whenever the device format does not allow expanded parameters,
                // whatever the file holds.
                if ( !this.IsEnableExpandedParameterUse )
                {
                    return false;
                }
                return this.mFile.ExpandedParameterUse;
            }
            set
            {
                // Writes are ignored when the device does not allow expanded parameters. The file
                // keeps its old value and mIsChanged is not set, so enabling the feature on such a
                // device has no effect.
                if ( this.IsEnableExpandedParameterUse && this.mFile.ExpandedParameterUse != value )
                {
                    this.mFile.ExpandedParameterUse = value;
                    this.mIsChanged = true;
                }
            }
        }
        /// <summary>
        /// Shared gate for the getter and setter of ExpandedParameterUse. It is false when settings
        /// or device info are missing.
        /// </summary>
        [Browsable(false)]
        private bool IsEnableExpandedParameterUse
        {
            get
            {
                return ( this.mSettings != null )
                    && ( this.mSettings.InputDeviceInfo != null )
                    && this.mSettings.InputDeviceInfo.FormatInfo.ExpandedParameterUse;
            }
        }
        /// <summary>
        /// プリセットテーブルの収納先を取得または設定します。
        /// </summary>
        /// <value>SettingContainMaster</value>
        [Browsable( false )]
        public SettingContainMaster SettingContainMaster
        {
            get
            {
                // Returns the field directly; nothing here checks it against the device.
                return this.mSettingContainMaster;
            }
            set
            {
                // Unlike the other setters there is no equality check. Any assignment, even of the
                // current value, marks the project changed.
                this.mSettingContainMaster = value;
                this.mIsChanged = true;
            }
        }
        /// <summary>
        /// 一時ファイルとして展開される拡張パラメータファイルを取得します。
        /// </summary>
        /// <returns>展開された拡張パラメータを表すファイル</returns>
        /// <remarks>
        /// プロジェクトが参照する拡張パラメータファイルが指定ディレクトリ
        /// に存在しない場合は、デフォルトの拡張パラメータファイルを展開します。
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// 拡張パラメータを展開する一時ファイルのパスの取得に失敗した場合にスローされます。
        /// </exception>
        /// <exception cref="IOException">
        /// 拡張パラメータファイルとして指定されているファイルがプロジェクトアーカイブに
        /// ないか、拡張パラメータを展開する一時ファイルを作成できない場合にスローされます。
        /// </exception>
        /// <exception cref="UnauthorizedAccessException">
        /// 拡張パラメータを展開する一時ファイルを作成する場所のアクセス権がない場合に
        /// スローされます。
        /// </exception>
        [Browsable( false )]
        public TemporaryExpandedParameterFile TemporaryExpandedParameterFile
        {
            // Chooses where the expanded parameter file comes from, trying the sources in order,
            // and builds a new TemporaryExpandedParameterFile on every read.
            get
            {
                // The default file is ExpandedParameter.xml in a Files folder under the
                // application's startup directory.
                string appDir = Path.Combine( Application.StartupPath, "Files" );
                string defaultExParamPath = Path.Combine( appDir, "ExpandedParameter.xml" );
                // The temporary copy is written as ExpandedParameter.xml in the archive's
                // temporary directory.
                string tempDir = ProjectArchive.TemporaryDirectory;
                string tempExParamPath = Path.Combine( tempDir, "ExpandedParameter.xml" );
                // When the project has no expanded parameter, the default file is used.
                if ( mExpandedParameter == null )
                {
                    return new TemporaryExpandedParameterFile( defaultExParamPath, tempExParamPath );
                }
                else if ( !String.IsNullOrEmpty( mExpandedParameter.SourcePath )
                    && File.Exists( mExpandedParameter.SourcePath ) )
                {
                    // This branch runs when the parameter has a source path that exists on disk.
                    // The file is used from there, with the last-modified time of the archive
                    // entry at RelativePath attached when it can be read.
                    DateTime? time = null;
                    try
                    {
                        // Any exception from the archive lookup leaves time null, so the source
                        // file is still returned instead of failing the property.
                        time = mProjectArchive.GetFileInfo( mExpandedParameter.RelativePath ).LastModifiedUtc;
                    }
                    catch
                    {
                        // 更新日時が取得できない場合はnullのまま使用する
                    }
                    return new TemporaryExpandedParameterFile( mExpandedParameter.SourcePath, time );
                }
                else if ( ProjectArchive.GetFiles( mExpandedParameter.RelativeDirectoryPath, SearchOption.AllDirectories ).Length > 0 )
                {
                    // Otherwise, if the archive holds at least one file anywhere below
                    // RelativeDirectoryPath, the parameter is extracted from the archive entry at
                    // RelativePath into the temporary path.
                    return new TemporaryExpandedParameterFile( ProjectArchive, mExpandedParameter.RelativePath, tempExParamPath );
                }
                // When neither the source file nor archive content is available, the default file
                // is used, as in the first case.
                return new TemporaryExpandedParameterFile( defaultExParamPath, tempExParamPath );
            }
        }
        /// <summary>
        /// 拡張パラメータのパス等を取得します。
        /// </summary>
        /// <returns>拡張パラメータ</returns>
        [Browsable( false )]
        public ProjectExpandedParameter ExpandedParameter
        {
            get
            {
                // May be null; TemporaryExpandedParameterFile then falls back to the default file.
                return mExpandedParameter;
            }
        }
        /// <summary>
        /// プリセットテーブルの編集を本体上で編集できるようにするかどうかを取得または設定します。
        /// </summary>
        /// <value>プリセットテーブルの編集を本体上で編集できるならTrue、無効にするならFalse</value>
        [Browsable( false )]
        public bool IsEnableMasterEditPresetTable
        {
            get
            {
                // Passes the stored flag through with no device gating, unlike
                // ExpandedParameterUse.
                return this.mFile.IsEnableMasterEditPresetTable;
            }
            set
            {
            // Marks the project changed only when the flag actually flips.
            if ( this.mFile.IsEnableMasterEditPresetTable != value )
                {
                    this.mFile.IsEnableMasterEditPresetTable = value;
                    this.mIsChanged = true;
                }
            }
        }
        #endregion
        #region 工程５で追加（2014.1.20）
        /// <summary>
        /// 入力機で受信したデータを印刷する時、変更された日付が許容範囲に収まっているかチェックが必要かどうか
        /// </summary>
        [Browsable(false)]
        public bool BaseDateCangedRangeCheck
        {
            get
            {
                // A device-derived flag; false when settings or device info are missing.
                return mSettings != null &&
                    mSettings.InputDeviceInfo != null &&
                    mSettings.InputDeviceInfo.FormatInfo.BaseDateCangedRangeCheck;
            }
        }
        /// <summary>
        /// プロジェクトの読み込み属性（読み取り専用）かどうかを取得します。
        /// </summary>
        /// <value>プロジェクトが読み込み属性ならTrue</value>
        [Browsable(false)]
        public bool ReadOnly
        {
            get
            {
                // True when the archive file on disk carries the read-only attribute, or when the
                // project file entry inside the archive is marked read-only. The attribute test
                // masks out ReadOnly alone, so a file that is also Hidden still counts. A null,
                // empty or nonexistent archive path leaves only the entry check.
                return ((ProjectArchive != null)
                     && !String.IsNullOrEmpty(ProjectArchive.ArchivePath)
                     && File.Exists(ProjectArchive.ArchivePath)
                     && (new FileInfo(ProjectArchive.ArchivePath).Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                     || InternalReadOnly;
            }
        }
        #endregion
        #region MainForm.cs[design]から利用
        /// <summary>
        /// プロジェクトの読み込み属性（プログラム上のみ）かどうかを取得します。
        /// </summary>
        /// <value>アーカイブ内のプロジェクトファイルが読み取り専用ならTrue</value>
        [Browsable(false)]
        protected bool InternalReadOnly
        {
            get
            {
                // An unsaved project, whose relative path is empty, is never read-only here.
                bool readOnly = false;
                string path = mFile.RelativePath;
                if (!String.IsNullOrEmpty(path))
                {
                    try
                    {
                        // Any exception from the archive lookup yields false instead of
                        // propagating, so ReadOnly never throws because of it.
                        ProjectArchiveFileInfo info = mProjectArchive.GetFileInfo(path);
                        readOnly = info.IsReadOnly;
                    }
                    catch
                    {
                        readOnly = false;
                    }
                }
                return readOnly;
            }
        }
        /// <summary>
        /// プロジェクトが保存されている（新規で、保存していないかどうか）を取得します
        /// </summary>
        /// <value>保存していれば、true、まだなら、false</value>
        [Browsable(false)]
        public virtual bool IsSaved
        {
            get
            {
                // A project whose file has a null or empty relative path counts as not saved.
                return !(String.IsNullOrEmpty(this.mFile.RelativePath));
            }
        }
        /// <summary>
        /// 編集後にエラー補正を行ったかどうかを取得します。
        /// </summary>
        /// <value>編集後にエラー補正を行ったかどうか</value>
        [Browsable(false)]
        public bool IsErrorCorrected
        {
            get
            {
                // Passes the stored flag through; nothing here sets it.
                return this.mFile.IsErrorCorrected;
            }
        }
        /// <summary>
        /// ProjectインスタンスもしくはProjectに組み込まれている各オブジェクトのいずれか、
        /// もしくは拡張パラメータが保存後に変更されたかどうかを取得または設定します。
        /// </summary>
        /// <value>
        /// プロジェクトが保存後に変更されているならTrue。Falseが
        /// 指定された場合には、インスタンス含む各オブジェクトの
        /// 変更情報をリセットする。
        /// </value>
        [Browsable(false)]
        public virtual bool IsChanged
        {
            get
            {
                // Starts from the project's own flag. It then checks, in order: settings, preset
                // table, preset layouts, categories, groups with their templates, presets and
                // layouts, then tables, graphics, external characters, internals, firmware, and
                // finally the expanded parameter file. Once a change is found, the !isChanged
                // guards skip the later blocks.
                bool isChanged = this.mIsChanged;
                if (!isChanged && ((this.mSettings != null) && this.mSettings.IsChanged))
                {
                    isChanged = true;
                }
                if (!isChanged && ((this.mPresetTable != null) && this.mPresetTable.IsChanged))
                {
                    isChanged = true;
                }
                if (!isChanged)
                {
                    // Null entries in the child lists are skipped rather than dereferenced.
                    foreach (ProjectPresetLayout layout in this.mPresetLayouts)
                    {
                        if ((layout != null) && layout.IsChanged)
                        {
                            isChanged = true;
                            break;
                        }
                    }
                }
                if (!isChanged)
                {
                    foreach (ProjectCategory category in this.mCategories)
                    {
                        if ((category != null) && category.IsChanged)
                        {
                            isChanged = true;
                            break;
                        }
                    }
                }
                if (!isChanged)
                {
                    // Inside the group block the break statements leave only the preset and layout
                    // loops. Every group is still visited after a change is found, which does not
                    // alter the result.
                    foreach (ProjectGroup group in this.mGroups)
                    {
                        if (group != null)
                        {
                            if (group.IsChanged)
                            {
                                isChanged = true;
                            }
                            ProjectTemplate template = group.Template;
                            if (template != null)
                            {
                                if (template.IsChanged)
                                {
                                    isChanged = true;
                                }
                                foreach (ProjectPreset preset in template.Presets)
                                {
                                    if ((preset != null) && preset.IsChanged)
                                    {
                                        isChanged = true;
                                        break;
                                    }
                                }
                            }
                            foreach (ProjectLayout layout3 in group.Layouts)
                            {
                                if ((layout3 != null) && layout3.IsChanged)
                                {
                                    isChanged = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (!isChanged)
                {
                    foreach (ProjectTable table in this.mTables)
                    {
                        if ((table != null) && table.IsChanged)
                        {
                            isChanged = true;
                            break;
                        }
                    }
                }
                if (!isChanged)
                {
                    foreach (ProjectGraphic graphic in this.mGraphics)
                    {
                        if ((graphic != null) && graphic.IsChanged)
                        {
                            isChanged = true;
                            break;
                        }
                    }
                }
                if (!isChanged)
                {
                    foreach (ProjectExChar exch in this.mExChars)
                    {
                        if ((exch != null) && exch.IsChanged)
                        {
                            isChanged = true;
                            break;
                        }
                    }
                }
                // mInternals may be null, so it is guarded before iterating, unlike the other
                // lists.
                if (!isChanged && (this.mInternals != null))
                {
                    foreach (ProjectInternal projectInternal in this.mInternals)
                    {
                        if ((projectInternal != null) && projectInternal.IsChanged)
                        {
                            isChanged = true;
                            break;
                        }
                    }
                }
                if (!isChanged && ((this.mFirmware != null) && this.mFirmware.IsChanged))
                {
                    isChanged = true;
                }
                // Reading TemporaryExpandedParameterFile builds a new object each time and
                // consults the file system and archive, so this check runs last and only when
                // nothing else changed. The property is read twice here, producing two separate
                // objects.
                if (!isChanged && ((this.TemporaryExpandedParameterFile != null) && this.TemporaryExpandedParameterFile.IsChanged))
                {
                    isChanged = true;
                }
                return isChanged;
            }
            set
            {
                // Assigning true sets only the project's own flag. The children keep their flags,
                // and the getter still reports true because of mIsChanged.
                if (value)
                {
                    this.mIsChanged = true;
                }
                else
                {
                    // Assigning false clears the project's flag and then walks the same members
                    // the getter checks, clearing each non-null one. The expanded parameter file
                    // is not reset here, so the getter can still return true afterwards if that
                    // file reports a change.
                    this.mIsChanged = false;
                    if (this.mSettings != null)
                    {
                        this.mSettings.IsChanged = false;
                    }
                    if (this.mPresetTable != null)
                    {
                        this.mPresetTable.IsChanged = false;
                    }
                    foreach (ProjectPresetLayout layout in this.mPresetLayouts)
                    {
                        if (layout != null)
                        {
                            layout.IsChanged = false;
                        }
                    }
                    foreach (ProjectCategory category in this.mCategories)
                    {
                        if (category != null)
                        {
                            category.IsChanged = false;
                        }
                    }
                    // Each group's template, the presets of that template, and the group's layouts
                    // are cleared together with the group.
                    foreach (ProjectGroup group in this.mGroups)
                    {
                        if (group != null)
                        {
                            group.IsChanged = false;
                            ProjectTemplate template = group.Template;
                            if (template != null)
                            {
                                template.IsChanged = false;
                                foreach (ProjectPreset preset in template.Presets)
                                {
                                    if (preset != null)
                                    {
                                        preset.IsChanged = false;
                                    }
                                }
                            }
                            foreach (ProjectLayout layout3 in group.Layouts)
                            {
                                if (layout3 != null)
                                {
                                    layout3.IsChanged = false;
                                }
                            }
                        }
                    }
                    foreach (ProjectTable table in this.mTables)
                    {
                        if (table != null)
                        {
                            table.IsChanged = false;
                        }
                    }
                    foreach (ProjectGraphic graphic in this.mGraphics)
                    {
                        if (graphic != null)
                        {
                            graphic.IsChanged = false;
                        }
                    }
                    foreach (ProjectExChar exch in this.mExChars)
                    {
                        if (exch != null)
                        {
                            exch.IsChanged = false;
                        }
                    }
                    // The same null guard as in the getter, since mInternals may be null.
                    if (this.mInternals != null)
                    {
                        foreach (ProjectInternal projectInternal in this.mInternals)
                        {
                            if (projectInternal != null)
                            {
                                projectInternal.IsChanged = false;
                            }
                        }
                    }
                    // Firmware is optional, so it is cleared only when present.
                    if (this.mFirmware != null)
                    {
                        this.mFirmware.IsChanged = false;
                    }
                }
            }
        }
        #endregion
    }
}
