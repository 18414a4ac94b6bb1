/*
 * Represents one project table by pairing the ProjectFileTable record kept in the project file
 * with the Table being edited, which GetTable loads lazily from the archive or creates empty. The
 * table kind is derived from the loaded table and from the input device info reached through
 * ProjectFinder, and it drives loading, file extension, saving and printer changes. Renaming and
 * renumbering go through ChangeFileName, which renames the file before updating the record; the No
 * and Name setters then save the project. ChangePrinter moves the table to another device and
 * renumbers it via setTableChangeNumberForIsTableExpansion99 when the IsTableExpansion99 flags
 * differ.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Globalization;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using DalleTro.Files;

namespace DalleTro.Projects {
    /// <summary>
    /// テーブルのプロジェクトアイテム
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(ProjectTableConverter))]
    public class ProjectTable : ProjectBase, IComparable<ProjectTable> {
        #region 定数

        /// <summary>ファイルのファイル名書式</summary>
        public const string TableFileNameFormat = "#{0:D4}_{1}";

        #endregion

        #region フィールド

        /// <summary>テーブルのプロジェクトテーブル</summary>
        private ProjectFileTable mFileTable;
        /// <summary>テーブル</summary>
        private Table mTable;
        /// <summary>プロジェクト直下のプロジェクトテーブル集合</summary>
        [NonSerialized()]
        private List<ProjectTable> mColumns;
        /// <summary>データカラム設定</summary>
        private ProjectDataColumnSettings mDataColumnSettings;
        /// <summary>テーブルインポート設定</summary>
        private ProjectTableImportSettings mImportSettings;
        /// <summary>テーブルNo変換中.</summary>
        [NonSerialized()]
        private bool mIsConvertNo;

        #endregion

        #region コンストラクタ

        /// <summary>コンストラクタ</summary>
        protected ProjectTable()
            : base(null) {
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="no">テーブルのNo</param>
        /// <param name="name">テーブルの名前.</param>
        /// <param name="projectFinder">プロジェクト内のテーブルを見つけるためのオブジェクト</param>
        public ProjectTable(int no, string name, ProjectItemFinder projectFinder)
            : base(projectFinder) {
            // Creates a fresh string table with number no. The file name joins a four-digit number
            // and the name, e.g. no 7 and name "Price" give "#0007_Price"; a null name leaves the
            // file name null.
            this.mFileTable = new ProjectFileTable();
            this.mTable = new StringTable(no, projectFinder);

            this.mFileTable.No = no;
            if(name == null) {
                this.mFileTable.Name = null;
            } else {
                this.mFileTable.Name =
                    string.Format(CultureInfo.InvariantCulture,
                    TableFileNameFormat, no, name);
            }
            // The settings wrappers are built from the record's settings objects; SetProjectFile
            // later copies the wrappers' values back into the record.
            this.mDataColumnSettings = new ProjectDataColumnSettings(this.mFileTable.DataColumnSettings);
            this.mImportSettings = new ProjectTableImportSettings(this.mFileTable.ImportSettings);
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="userTableInfo">ユーザーテーブル情報.</param>
        /// <param name="projectFinder">プロジェクト内のテーブルを見つけるためのオブジェクト</param>
        public ProjectTable(InputDeviceUserTableInfo userTableInfo, ProjectItemFinder projectFinder)
            : base(projectFinder) {
            this.mFileTable = new ProjectFileTable();
            // The record's number is taken from the first entry in TableColumns, so a user table
            // spanning several columns is keyed by that first column's number.
            this.mFileTable.No = userTableInfo.TableColumns[0].No;
            this.mFileTable.Name =
                string.Format(CultureInfo.InvariantCulture,
                TableFileNameFormat, this.mFileTable.No, userTableInfo.Name);
            // GetTable runs only after No and Name are set, because it derives the table kind and
            // the file path from them; when that path is empty it creates a new table instead of
            // loading one.
            this.mTable = GetTable();
            this.mDataColumnSettings = new ProjectDataColumnSettings(this.mFileTable.DataColumnSettings);
            this.mImportSettings = new ProjectTableImportSettings(this.mFileTable.ImportSettings);
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="systemTableInfo">システムテーブル情報.</param>
        /// <param name="projectFinder">プロジェクト内のテーブルを見つけるためのオブジェクト</param>
        public ProjectTable(InputDeviceSystemTableInfo systemTableInfo, ProjectItemFinder projectFinder)
            : base(projectFinder) {
            this.mFileTable = new ProjectFileTable();
            // Unlike the user and graphic constructors, this one creates no table; GetTable builds
            // it on first use.
            this.mFileTable.No = systemTableInfo.TableColumns[0].No;
            this.mFileTable.Name =
                string.Format(CultureInfo.InvariantCulture,
                TableFileNameFormat, this.mFileTable.No, systemTableInfo.Name);
            this.mDataColumnSettings = new ProjectDataColumnSettings(this.mFileTable.DataColumnSettings);
            this.mImportSettings = new ProjectTableImportSettings(this.mFileTable.ImportSettings);
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="graphicTableInfo">グラフィックテーブル情報.</param>
        /// <param name="projectFinder">プロジェクト内のテーブルを見つけるためのオブジェクト</param>
        public ProjectTable(InputDeviceGraphicTableInfo graphicTableInfo, ProjectItemFinder projectFinder)
            : base(projectFinder) {
            this.mFileTable = new ProjectFileTable();
            // Graphic table info carries its number directly rather than through a column list.
            this.mFileTable.No = graphicTableInfo.No;
            this.mFileTable.Name =
                string.Format(CultureInfo.InvariantCulture,
                TableFileNameFormat, this.mFileTable.No, graphicTableInfo.Name);
            this.mTable = GetTable();
            this.mDataColumnSettings = new ProjectDataColumnSettings(this.mFileTable.DataColumnSettings);
            this.mImportSettings = new ProjectTableImportSettings(this.mFileTable.ImportSettings);
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="fileTable">テーブルのプロジェクトテーブル</param>
        /// <param name="projectFinder">プロジェクト内のテーブルを見つけるためのオブジェクト</param>
        public ProjectTable(ProjectFileTable fileTable, ProjectItemFinder projectFinder)
            : base(projectFinder) {
            // The given record is kept as is, not copied, and the table itself stays unloaded
            // until GetTable is called.
            this.mFileTable = fileTable;
            this.mDataColumnSettings = new ProjectDataColumnSettings(this.mFileTable.DataColumnSettings);
            this.mImportSettings = new ProjectTableImportSettings(this.mFileTable.ImportSettings);

        }

        /// <summary>コンストラクタ</summary>
        /// <param name="no">テーブルの番号</param>
        /// <param name="fileName">ファイル名のみで、ディレクトリパスを含まない</param>
        /// <param name="table">保存するテーブル。名前設定されている必要がある</param>
        public ProjectTable(int no, string fileName, Table table)
            : base(table.ProjectFinder) {
            // The file name is stored exactly as passed, without applying TableFileNameFormat, and
            // the given table becomes the loaded table.
            this.mFileTable = new ProjectFileTable();
            this.mTable = table;

            this.mFileTable.No = no;
            this.mFileTable.Name = fileName;
            this.mDataColumnSettings = new ProjectDataColumnSettings(this.mFileTable.DataColumnSettings);
            this.mImportSettings = new ProjectTableImportSettings(this.mFileTable.ImportSettings);
        }

        #endregion

        #region メソッド

        /// <summary>オブジェクトの複製を作成します。</summary>
        public override object Clone() {
            // Unlike CloneProject, this calls GetTable, so an unloaded table is loaded first and
            // the copy gets its own Table.
            ProjectTable result = (ProjectTable)base.Clone();

            if(this.mFileTable != null) {
                result.mFileTable =
                    (ProjectFileTable)this.mFileTable.Clone();
            }
            Table table = GetTable();
            if(table != null) {
                result.mTable = (Table)table.Clone();
            }
            // The columns cache is cleared because its entries are ProjectTableColumn objects
            // built around the original ProjectTable; the copy rebuilds its own list on first
            // access.
            result.mColumns = null;
            if(this.mDataColumnSettings != null) {
                result.mDataColumnSettings =
                    (ProjectDataColumnSettings)this.mDataColumnSettings.Clone();
            }
            if(this.mImportSettings != null) {
                result.mImportSettings =
                    (ProjectTableImportSettings)this.mImportSettings.Clone();
            }

            return result;
        }

        /// <summary>オブジェクトの複製を作成します。</summary>
        /// <remarks>テーブルの参照を残さない。プロジェクト作成用クローン</remarks>
        public virtual object CloneProject() {
            // The copy keeps no Table, so it loads from its path the first time GetTable is called
            // on it.
            ProjectTable result = (ProjectTable)base.Clone();

            if(this.mFileTable != null) {
                result.mFileTable =
                    (ProjectFileTable)this.mFileTable.Clone();
                // Path is assigned after cloning the record so that the copy refers to the same
                // table file.
                result.mFileTable.Path = this.mFileTable.Path;
            }
            result.mTable = null;
            result.mColumns = null;
            if(this.mDataColumnSettings != null) {
                result.mDataColumnSettings =
                    (ProjectDataColumnSettings)this.mDataColumnSettings.Clone();
            }
            if(this.mImportSettings != null) {
                result.mImportSettings =
                    (ProjectTableImportSettings)this.mImportSettings.Clone();
            }

            return result;
        }

        /// <summary>オブジェクトを比較する</summary>
        /// <param name="other">比較するオブジェクト.</param>
        /// <returns>this &lt; other: マイナス; this == other: 0; this &gt; other: プラス.</returns>
        public virtual int CompareTo(ProjectTable other) {
            // Tables are ordered by number only, so two tables with the same No compare equal
            // whatever their names; a null other throws NullReferenceException when other.No is
            // read.
            if(No < other.No) {
                return -1;
            } else if(No == other.No) {
                return 0;
            } else {
                return 1;
            }
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 漢字テーブルであることを示す戻り値を取得します。
        /// </summary>
        [Browsable(false)]
        public bool IsThisKanjiTable {
            get {
                //====<<前処理>>====
                InputDeviceTableInfo inputDeviceTalbeInfo = null;
                InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
                if (inputDeviceInfo != null) {
                    inputDeviceTalbeInfo = inputDeviceInfo.TableInfo;
                }
                //====<<前処理>>====

                int no = No;
                bool returnValue;
                // Without device table info, every User or Entry table counts as a kanji table.
                // With it, a User table qualifies only when the device lists exactly one column
                // for its number, System and Graphic tables never qualify, and an Entry table
                // needs EntryMax above zero.
                switch (this.TableType) {
                    case TableTypes.User:
                        if (inputDeviceTalbeInfo == null) {
                            returnValue = true;
                        } else {
                            InputDeviceUserTableInfo userTable = inputDeviceTalbeInfo.GetUserTable(no);
                            if (userTable == null) {
                                returnValue = false;
                            } else {
                                IList<InputDeviceTableColumnInfo> colList = userTable.TableColumns;
                                if (colList.Count == 1) {
                                    returnValue = true;
                                } else {
                                    returnValue = false;
                                }
                            }
                        }
                        break;
                    case TableTypes.System:
                        returnValue = false;
                        break;
                    case TableTypes.Graphic:
                        returnValue = false;
                        break;
                    default:
                        if (inputDeviceTalbeInfo == null) {
                            returnValue = true;
                        } else {
                            returnValue = (inputDeviceTalbeInfo.EntryMax > 0);
                        }
                        break;
                }
                return returnValue;
            }
        }

        /// <summary>
        /// テーブルのプロジェクトファイルテーブルを取得する
        /// </summary>
        [Browsable(false)]
        public ProjectFileTable FileTable {
            get {
                return this.mFileTable;
            }
        }

        /// <summary>
        /// プリンタ情報
        /// </summary>
        [Browsable(false)]
        public virtual PrinterInfo PrinterInfo {
            get {
                PrinterInfo result;

                ProjectItemFinder projectFinder = this.ProjectFinder;
                // With no finder attached, both the printer and the input device lookups return
                // null instead of throwing.
                if(projectFinder == null) {
                    result = null;
                } else {
                    result = projectFinder.PrinterInfo;
                }

                return result;
            }
        }

        /// <summary>
        /// 入力デバイス情報
        /// </summary>
        [Browsable(false)]
        public virtual InputDeviceInfo InputDeviceInfo {
            get {
                InputDeviceInfo result;

                ProjectItemFinder projectFinder = this.ProjectFinder;
                if(projectFinder == null) {
                    result = null;
                } else {
                    result = projectFinder.InputDeviceInfo;
                }

                return result;
            }
        }

        /// <value>プロジェクトフォルダからの相対パスを取得する</value>
        [Browsable(false)]
        public override string RelativePath {
            get {
                string result;

                // Returns empty when either the directory or the file name is missing. Otherwise
                // the extension for the table kind is appended to the combined path, e.g.
                // directory "P\Tables" and name "#0007_Price" give "P\Tables\#0007_Price" plus
                // that extension.
                string rootRelativeDirPath = RelativeDirectoryPath;
                string fileName = this.mFileTable.Name;
                if(string.IsNullOrEmpty(rootRelativeDirPath)
                    || string.IsNullOrEmpty(fileName)) {
                    result = string.Empty;
                } else {
                    // This branch dereferences ProjectFinder, so a table with a path must have a
                    // finder attached.
                    PathUtils pathUtils = PathUtils.GetInstanceForProject(ProjectFinder.Project);
                    // The extension also depends on whether the finder marks the project as a
                    // preset table project.
                    string token = pathUtils.GetTableExtension(TableType, this.ProjectFinder, this.ProjectFinder.IsPresetTableProject);

                    result = Path.Combine(rootRelativeDirPath, fileName);
                    result += token;
                }

                return result;
            }
        }

        /// <summary>プロジェクト アイテムを見つける為のインターフェースを管理するインスタンス</summary>
        public override ProjectItemFinder ProjectFinder {
            get {
                return base.ProjectFinder;
            }
            set {
                // The loaded table's finder is kept in step so that the wrapper and the table
                // refer to the same project.
                base.ProjectFinder = value;
                if(this.mTable != null) {
                    this.mTable.ProjectFinder = value;
                }
            }
        }

        /// <summary>
        /// Get/SetしたいときのみアクセスOKの、テーブル
        /// </summary>
        [Browsable(false)]
        public virtual Table TableReference {
            get {
                return this.mTable;
            }
            set {
                // Setting null closes the current table before dropping it; assigning another
                // table replaces the reference without closing the old one.
                if(value == null && this.mTable != null) {
                    this.mTable.Close();
                }
                this.mTable = value;
            }
        }

        /// <summary>名前</summary>
        [Browsable(true)]
        [LocalizedDisplayName("DisplayNameTableName")]
        public override string Name {
            get {
                string returnValue;
                // Returns the file name without its "#NNNN_" prefix, built from the current No.
                // For example, No 7 and file "#0007_Price" give "Price"; a file name that does not
                // start with that prefix is returned whole.
                string filename = FileName;
                if(filename == null) {
                    returnValue = null;
                } else {
                    int tableNo = No;
                    // For another app's table in the ELabeDesigner tool, the number is mapped back
                    // before the prefix is built, reversing
                    // getTableChangeNumberForIsTableExpansion99 for its range: 125 becomes 25 and
                    // 80 becomes 100.
                    if (IsBelongingToOtherApp &&
                        PathUtils.GetInstanceForProject(ProjectFinder.Project).ToolType == ToolTypes.ELabeDesigner) {
                        if (tableNo > 100) {
                            tableNo -= 100;
                        } else if (tableNo == 80) {
                            tableNo = 100;
                        }
                    }
                    string tableFileNameWithoutName = string.Format(CultureInfo.InvariantCulture,
                        TableFileNameFormat, tableNo, string.Empty);
                    // The ordinal comparison makes the prefix match exact, character for
                    // character.
                    if(filename.StartsWith(tableFileNameWithoutName, StringComparison.Ordinal)) {
                        returnValue = filename.Substring(tableFileNameWithoutName.Length);
                    } else {
                        returnValue = filename;
                    }
                }
                return returnValue;
            }
            set {
                // An unchanged name returns early, so no validation, rename or save happens.
                string oldName = Name;
                if(oldName == value) {
                    return;
                }

                ProjectItemFinder projectFinder = this.ProjectFinder;

                PropertyDescriptor propDesc = TypeDescriptorUtility.GetProperty(this, "Name", false);
                // Validation runs before any file is touched and uses this table's number together
                // with the printer and device info.
                PropertyInputCheck.CheckInputTableName(value, No,
                    PrinterInfo, this.InputDeviceInfo, propDesc);

                try {
                    // Passing 0 keeps the current No. The project is saved and archived only after
                    // the rename returns, and a CancelChangingFileNameException ends the setter
                    // without saving.
                    ChangeFileName(0, value, true);
                    projectFinder.Project.SaveProjectAndArchive();
                } catch(CancelChangingFileNameException) {
                    return;
                }
            }
        }

        /// <summary>
        /// 名前
        /// </summary>
        /// <remarks>システムテーブルの場合、null 返ることあり</remarks>
        public override string FileName {
            get {
                return this.mFileTable.Name;
            }
        }

        /// <summary>
        /// テーブルNo
        /// </summary>
        [LocalizedDisplayName("DisplayNameTableNo")]
        public virtual int No {
            get {
                return this.mFileTable.No;
            }
            set {
                // Setting the same number does nothing; any other value is first checked against
                // the device info.
                if(this.mFileTable.No == value) {
                    return;
                }

                ProjectItemFinder projectFinder = this.ProjectFinder;

                PropertyDescriptor propDesc = TypeDescriptorUtility.GetProperty(this, "No", false);
                PropertyInputCheck.CheckInputTableNo(value,
                    this.InputDeviceInfo, propDesc);

                // A number for which the finder's IsExistTableNo is true raises ArgumentException
                // with the duplicate-error message, before any file is renamed.
                if(projectFinder.IsExistTableNo(value)) {
                    string parameterName =
                        PropertyInputCheck.GetParameterName(propDesc);
                    string message =
                        string.Format(CultureInfo.InvariantCulture,
                        Language.ErrorMessage.DuplicateError, parameterName);
                    throw new ArgumentException(message);
                }

                try {
                    // Passing null as the name keeps the current name, so only the number part of
                    // the file changes, e.g. "#0007_Price" becomes "#0012_Price" for 12.
                    ChangeFileName(value, null, true);
                    projectFinder.Project.SaveProjectAndArchive();
                } catch(CancelChangingFileNameException) {
                    return;
                }
            }
        }

        /// <summary>
        /// テーブルNoを変更可能か否か
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledNo {
            get {
                bool result;

                // Renumbering is offered only in a standard project that is writable and belongs
                // to this app.
                if(this.mProjectFinder == null) {
                    result = false;
                } else if(this.mProjectFinder.IsStandardProject
                    && !this.mProjectFinder.ReadOnly
                    && !this.mProjectFinder.IsBelongingToOtherApp) {
                    // Even then, only Entry tables numbered 100 or lower may be renumbered.
                    if(No > 100) {
                        result = false;

                    } else {
                        result = (this.TableType == TableTypes.Entry);
                    }


                } else {
                    result = false;
                }

                return result;
            }
        }

        /// <summary>
        /// 最大テーブルNo
        /// </summary>
        [Browsable(false)]
        public virtual int NoMax {
            get {
                int result;

                InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
                // A User table may take numbers up to the device's EntryMax. In every other case
                // the upper bound is pinned to the current No, so no higher value is in range.
                if (this.TableType == TableTypes.User &&
                    inputDeviceInfo != null) {
                    result = inputDeviceInfo.TableInfo.EntryMax;
                } else {
                    result = No;
                }

                return result;
            }
        }

        /// <summary>
        /// 最小テーブルNo
        /// </summary>
        [Browsable(false)]
        public virtual int NoMin {
            get {
                int result;

                PrinterInfo printerInfo = PrinterInfo;
                // The lower bound depends on printer info, while NoMax depends on input device
                // info; when the one it needs is missing, that bound collapses to No, and a User
                // table otherwise starts at 1.
                if (this.TableType == TableTypes.User &&
                    printerInfo != null) {
                    result = 1;
                } else {
                    result = No;
                }

                return result;
            }
        }

        /// <summary>
        /// テーブルのタイプ
        /// </summary>
        [Browsable(false)]
        public TableTypes TableType {
            get {
                bool isLoadedGraphic, isLoadedOther;
                // A loaded GraphicTable settles the kind at once; a loaded table of any other
                // class only rules out Graphic further down.
                if(this.mTable == null) {
                    isLoadedGraphic = isLoadedOther = false;
                } else {
                    isLoadedGraphic = this.mTable is GraphicTable;
                    isLoadedOther = !isLoadedGraphic;
                }

                TableTypes result;
                if(isLoadedGraphic) {
                    result = TableTypes.Graphic;
                } else {
                    InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
                    // When the finder has no device info, the loaded table's own printer number
                    // and device type are used to look it up.
                    if(inputDeviceInfo == null && this.mTable != null) {
                        DeviceInfo deviceInfo =
                            DeviceInfo.GetDeviceInfo(
                            this.mTable.LoadedPrinterNo,
                            this.mTable.LoadedInputDeviceType);
                        if(deviceInfo != null) {
                            inputDeviceInfo = deviceInfo.InputDeviceInfo;
                        }
                    }

                    // With no device info at all, the table is treated as an Entry table.
                    if(inputDeviceInfo == null) {
                        result = TableTypes.Entry;
                    } else {
                        int no = No;
                        InputDeviceTableInfo inputDeviceTalbeInfo =
                            inputDeviceInfo.TableInfo;
                        InputDeviceUserTableInfo userTable =
                            inputDeviceTalbeInfo.GetUserTable(no);
                        InputDeviceSystemTableInfo systemTable =
                            inputDeviceTalbeInfo.GetSystemTable(no);
                        InputDeviceGraphicTableInfo graphicTable =
                            inputDeviceTalbeInfo.GetGraphicTable(no);
                        // Lookups are by No, with priority User, then System, then Graphic; a
                        // number the device lists as none of these is an Entry table.
                        if(userTable != null) {
                            result = TableTypes.User;
                        } else if(systemTable != null) {
                            result = TableTypes.System;
                        } else if(graphicTable != null && !isLoadedOther) {
                            result = TableTypes.Graphic;
                        } else {
                            result = TableTypes.Entry;
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// テーブル番号を設定する
        /// </summary>
        /// <param name="no">テーブル番号</param>
        public void SetTableNo(int no) {
            // Writes the record directly: unlike the No setter, there is no validation, file
            // rename, change flag or save.
            this.mFileTable.No = no;
        }

        /// <summary>
        /// テーブル名を設定する
        /// </summary>
        /// <param name="name">テーブル名</param>
        public void SetTableName(string name) {
            // The value becomes the stored file name as given, so the Name getter strips a
            // "#NNNN_" prefix from it only if one is present.
            this.mFileTable.Name = name;
        }

        /// <summary>
        /// テーブル変換中設定.
        /// </summary>
        /// <param name="isConvertNo">値.</param>
        public void setConvertNo(bool isConvertNo) {
            // Set to true and back to false around the renumbering in
            // setTableChangeNumberForIsTableExpansion99.
            this.mIsConvertNo = isConvertNo;
        }

        /// <summary>
        /// プロジェクト直下のプロジェクトテーブル集合
        /// </summary>
        [Browsable(false)]
        public virtual IList<ProjectTable> Columns {
            get {
                // The list is built once and cached; Clone, CloneProject and the renumbering clear
                // the cache. When the device lists several column numbers for this No, each gets a
                // ProjectTableColumn; without device info the list stays empty until the cache is
                // cleared.
                if(this.mColumns == null) {
                    this.mColumns = new List<ProjectTable>();
                    InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
                    if(inputDeviceInfo != null) {
                        int[] nos =
                            inputDeviceInfo.TableInfo.GetTableNoOfColumn(this.No);
                        if(nos.Length > 1) {
                            foreach(int columnNo in nos) {
                                this.mColumns.Add(
                                    new ProjectTableColumn(this, columnNo));
                            }
                        } else {
                            //カラムテーブルではない場合は自身を返す
                            this.mColumns.Add(this);
                        }
                    }
                }

                // Callers get a read-only view, so the cache can only change through this class.
                return this.mColumns.AsReadOnly();
            }
        }

        /// <summary>
        /// カラムインデックス
        /// </summary>
        /// <remarks>
        /// プロジェクトエクスプローラで無関係
        /// カラムテーブル以外使用不可
        /// </remarks>
        [Browsable(false)]
        public virtual int ColumnIndex {
            get {
                int returnValue;

                // Reports -1 for a table merged from several columns and 0 otherwise, including
                // the empty list produced when there is no device info.
                if(Columns.Count > 1) {
                    returnValue = -1;
                } else {
                    returnValue = 0;
                }

                return returnValue;
            }
        }

        /// <summary>テーブルファイルの格納パスを、プロジェクトフォルダからの相対パスで指定して取得または設定する。
        /// 書式上の注意点は FilePath.RootRelativePath を参照。</summary>
        [Browsable(false)]
        public virtual string RelativeDirectoryPath {
            get {
                return this.mFileTable.Path;
            }
            set {
                string oldPath = this.mFileTable.Path;
                // Only a real change marks the table changed, so assigning the same path leaves
                // IsChanged as it was.
                if(oldPath != value) {
                    this.mFileTable.Path = value;
                    this.IsChanged = true;
                }
            }
        }

        /// <summary>レイアウトファイルに保存せずに保持している状態</summary>
        protected override bool InternalReadOnly {
            get {
                string filePath;
                // Uses the loaded table's path when a table is loaded, and otherwise the path
                // computed from the record.
                if(this.mTable == null) {
                    filePath = this.RelativePath;
                } else {
                    filePath = this.mTable.RelativePath;
                }

                bool result;
                if(!string.IsNullOrEmpty(filePath)) {
                    // The archive's read-only flag for that file decides the result; any exception
                    // during the lookup gives false.
                    try {
                        ProjectArchive archive = this.mProjectFinder.ProjectArchive;
                        ProjectArchiveFileInfo fileInfo = archive.GetFileInfo(filePath);
                        result = fileInfo.IsReadOnly;
                    } catch {
                        result = false;
                    }
                } else {
                    // With no path, the base class decides.
                    result = base.InternalReadOnly;
                }

                return result;
            }
        }

        /// <summary>自身の DLL が所属しているアプリケーション以外の DLL</summary>
        protected override bool IsInternalBelongingToOtherApp {
            get {
                string filePath;
                if(this.mTable == null) {
                    filePath = this.RelativePath;
                } else {
                    filePath = this.mTable.RelativePath;
                }

                bool result;
                // The table counts as another app's when its extension matches none of the four
                // string and graphic table extensions from PathUtils.Default, compared
                // case-insensitively.
                if(!string.IsNullOrEmpty(filePath)) {
                    string extension = Path.GetExtension(filePath);
                    PathUtils pathUtils = PathUtils.Default;
                    result = true;
                    result &= string.Compare(extension, pathUtils.StringTableExtension(false),
                        StringComparison.OrdinalIgnoreCase) != 0;
                    result &= string.Compare(extension, pathUtils.StringTableExtension(true),
                        StringComparison.OrdinalIgnoreCase) != 0;
                    result &= string.Compare(extension, pathUtils.GraphicTableExtension(false),
                        StringComparison.OrdinalIgnoreCase) != 0;
                    result &= string.Compare(extension, pathUtils.GraphicTableExtension(true),
                        StringComparison.OrdinalIgnoreCase) != 0;
                } else {
                    result = base.InternalReadOnly;
                }

                return result;
            }
        }

        /// <summary>変更されたかどうか</summary>
        public override bool IsChanged {
            get {
                // Reports a change if the base flag, a StringTable, the data column settings or
                // the import settings report one, checked in that order and stopping at the first.
                // Because this calls GetTable, merely reading the flag can load the table file.
                bool returnValue = base.IsChanged;

                if(!returnValue) {
                    StringTable stringTable = this.GetTable() as StringTable;
                    if(stringTable != null) {
                        returnValue = stringTable.IsChanged;
                    }
                }

                // Graphic tables are not StringTable instances, so for them only the base flag and
                // the two settings are consulted.
                if(!returnValue) {
                    returnValue = this.mDataColumnSettings.IsChanged;
                }

                if(!returnValue) {
                    returnValue = this.mImportSettings.IsChanged;
                }

                return returnValue;
            }
            set {
                base.IsChanged = value;

                // Clearing also clears both settings wrappers. Setting true marks only the base
                // flag, and the string table's own flag is not touched here.
                if(!value) {
                    this.mDataColumnSettings.IsChanged = value;
                    this.mImportSettings.IsChanged = value;
                }
            }
        }

        /// <summary>保存済みであることを表す戻り値を取得します。</summary>
        [Browsable(false)]
        public virtual bool IsSaved {
            get {
                bool result;
                // Only a loaded table with a non-empty path counts as saved; an unloaded table
                // reports false even if its file exists.
                if(this.mTable == null) {
                    result = false;
                } else {
                    result = !string.IsNullOrEmpty(this.mTable.RelativePath);
                }

                return result;
            }
        }

        /// <summary>データカラム設定</summary>
        [Browsable(false)]
        public ProjectDataColumnSettings DataColumnSettings {
            get {
                return this.mDataColumnSettings;
            }
        }

        /// <summary>テーブルインポート設定</summary>
        [Browsable(false)]
        public ProjectTableImportSettings ImportSettings {
            get {
                return this.mImportSettings;
            }
        }

        #endregion

        #region 他クラスのメソッドオーバーロード

        /// <summary>この System.Object の文字列表記を返します</summary>
        /// <returns>この System.Object の文字列表記</returns>
        public override string ToString() {
            string returnValue;

            //テーブルカラム合成時
            IList<ProjectTable> columns = this.Columns;
            // A merged column table shows its lowest and highest column numbers, e.g. columns 3, 4
            // and 5 with name "Price" give "[3-5] Price"; otherwise No 7 gives "[7] Price".
            if (columns.Count > 1) {
                // min and max start at opposite extremes so that the first column sets both.
                int min = int.MaxValue;
                int max = int.MinValue;
                int temp;
                foreach(ProjectTable wTable in columns) {
                    temp = wTable.No;
                    min = Math.Min(min, temp);
                    max = Math.Max(max, temp);
                }

                string minStr = min.ToString("D", CultureInfo.InvariantCulture);
                string maxStr = max.ToString("D", CultureInfo.InvariantCulture);
                returnValue = "[" + minStr + "-" + maxStr + "] " + Name;

            //テーブル未合成時
            } else {
                returnValue = "[" + No + "] " + Name;
            }

            return returnValue;
        }

        #endregion

        #region メソッド

        /// <summary>デフォルトのRelativeDirectoryPathを指定したProjectNameを元に生成する</summary>
        /// <param name="projectName">Projectの名前</param>
        /// <returns>返却値は <see cref="ProjectFilePath.RootRelativePath"/>を参照</returns>
        public static string GetDefaultRelativeDirectoryPath(string projectName) {
            // Joins the project's folder name with PathUtils.TableFolder.
            string folderName = Project.GetProjectFolderName(projectName);
            string result = Path.Combine(folderName, PathUtils.TableFolder);
            return result;
        }

        /// <summary>
        /// テーブル取得
        /// </summary>
        /// <remarks>テーブルは編集中のテーブルを格納するために使われる</remarks>
        public virtual Table GetTable() {
            // The table is loaded or created only once; later calls return the cached instance
            // until TableReference is set to null or Remove drops it.
            if(this.mTable == null) {
                // The path and TableType are read while mTable is still null, so the kind comes
                // from the finder's device info alone.
                string filePath = RelativePath;

                switch (TableType) {
                    case TableTypes.System:
                        // System tables are never read from a file; each load builds a fresh
                        // StringTable for the number.
                        this.mTable = new StringTable(this.No, this.mProjectFinder);
                        break;
                    case TableTypes.Graphic:
                        // A graphic table without a path is created new. With a path it is opened
                        // with false as the last argument, and if that throws
                        // UnauthorizedAccessException it is opened again with true.
                        if(string.IsNullOrEmpty(filePath)) {
                            this.mTable = new GraphicTable(this.No, this.mProjectFinder, true);
                        } else {
                            try {
                                this.mTable = GraphicTable.Open(filePath, this.mProjectFinder, false);
                            } catch(UnauthorizedAccessException) {
                                this.mTable = GraphicTable.Open(filePath, this.mProjectFinder, true);
                            }
                            this.mTable.LoadedTableNo = No;
                        }
                        break;
                    default:
                        if(string.IsNullOrEmpty(filePath)) {
                            this.mTable = new StringTable(this.No, this.mProjectFinder);
                        } else {
                            this.mTable = StringTable.Load(filePath, this.mProjectFinder);
                            this.mTable.LoadedTableNo = No;
                        }
                        break;
                }

                // For another app's table, a mismatch against the project's device in printer
                // number or device type string triggers ChangePrinter. mTable is already assigned,
                // so the GetTable call inside ChangePrinter returns it instead of recursing. The
                // change flags are then cleared so that this conversion on load does not count as
                // an edit.
                if(IsBelongingToOtherApp) {
                    DeviceInfo deviceInfo = this.ProjectFinder.DeviceInfo;
                    DeviceInfo wDeviceInfo = this.mTable.DeviceInfo;

                    if(deviceInfo.PrinterInfo.No != wDeviceInfo.PrinterInfo.No
                        || deviceInfo.InputDeviceInfo.DeviceTypeString
                        != wDeviceInfo.InputDeviceInfo.DeviceTypeString) {
                        ChangePrinter(deviceInfo);
                        IsChanged = false;
                        this.mTable.IsChanged = false;
                    }
                }
            }

            return this.mTable;
        }

        /// <summary>メモリ上のテーブルを保存する</summary>
        public virtual void Save() {
            // Only a loaded table is written, and system tables never are; the file is saved under
            // the prefix-free Name.
            if(this.mTable != null && TableType != TableTypes.System) {
                this.mTable.Save(Name);
            }
        }

        /// <summary>メモリ上のテーブルを保存する</summary>
        /// <param name="relativePath">
        /// 保存ファイルの相対パスを指定する.
        /// </param>
        /// <remarks>ファイルパスの書式は <see cref="FilePath.RootRelativePath"/> を参照</remarks>
        public virtual void SaveAs(string relativePath) {
            Table bakTable;
            Table wTable = this.TableReference;
            // The current path is captured before RelativeDirectoryPath changes, because
            // RelativePath is derived from that directory.
            string bakType = RelativePath;
            if(string.IsNullOrEmpty(bakType)) {
                //プロジェクト新規作成かつ、保存せずに削除したときに
                //最初にロードしたテーブルが消えてしまうのを防ぐ
                bakTable = GetTable();
            } else {
                bakTable = wTable;
            }

            // Only the directory part of relativePath is recorded; the record's file name is left
            // unchanged.
            RelativeDirectoryPath = Path.GetDirectoryName(relativePath);
            if(TableType != TableTypes.System) {
                // With no table to save, the archive is asked to create the file at relativePath
                // from the old path.
                if(bakTable == null) {
                    ProjectArchive projectArchive = this.ProjectFinder.ProjectArchive;
                    projectArchive.CreateFileToSaveAs(bakType, relativePath);
                } else {
                    bakTable.SaveAs(relativePath, Name);
                }
            }
            // If no table was loaded on entry, any table GetTable loaded for this save is closed
            // and dropped, restoring the unloaded state.
            if(wTable == null ) {
                TableReference = null;
            }
        }

        /// <summary>ファイルからの削除</summary>
        public override void Remove() {
            // An unloaded table is removed from the archive by its computed path, if it has one; a
            // loaded table removes itself and the reference is dropped.
            Table table = this.TableReference;
            if(table == null) {
                string filePath = RelativePath;
                if(!string.IsNullOrEmpty(filePath)) {
                    this.mProjectFinder.ProjectArchive.RemoveFile(filePath);
                }
            } else {
                table.Remove();
                this.mTable = null;
            }
        }

        /// <summary>レイアウトファイルのファイル名を変更する</summary>
        /// <param name="name">テーブル名</param>
        public override void SetFileName(string name) {
            this.mFileTable.Name = name;
        }

        /// <summary>ファイル名を変更する</summary>
        /// <param name="newTableNo">指定した場合、新しいテーブルNoに変更する。0以下は移動前の値</param>
        /// <param name="newTableName">指定した場合、新しいテーブル名に変更する</param>
        /// <param name="delayed">遅延フラグ</param>
        public void ChangeFileName(int newTableNo, string newTableName, bool delayed) {
            string newFileName;
            // Either part may be omitted: a newTableNo of 0 or less keeps No, and a null name
            // keeps Name. For example, No 7 and Name "Price" with (12, null) give "#0012_Price".
            // Omitting both leaves newFileName null, which is still passed to the file rename
            // below but leaves the record's name unchanged.
            if(newTableNo <= 0 && newTableName == null) {
                newFileName = null;
            } else {
                int wTableNo;
                if(newTableNo <= 0) {
                    wTableNo = this.No;
                } else {
                    wTableNo = newTableNo;
                }

                string wName;
                if(newTableName == null) {
                    wName = Name;
                } else {
                    wName = newTableName;
                }

                newFileName = string.Format(CultureInfo.InvariantCulture,
                    TableFileNameFormat, wTableNo, wName);
            }

            // The extension comes from the table kind as it is before the number changes.
            string token = PathUtils.Default.GetTableExtension(this.TableType, this.ProjectFinder, this.ProjectFinder.IsPresetTableProject);

            // System tables have no file to rename, so only the record is updated.
            if(TableType != TableTypes.System) {
                Table table = this.TableReference;
                if(table == null) {
                    string filePath = RelativePath;
                    if(!string.IsNullOrEmpty(filePath)) {
                        // An unloaded table is renamed inside the archive directly; a loaded table
                        // renames its own file.
                        string newFilePath = Table.MakeRelativePath(filePath, newFileName, token);
                        ProjectFinder.ProjectArchive.ChangeFileName(filePath, newFilePath, delayed);
                    }
                } else {
                    table.ChangeFileName(newFileName, token, delayed);
                }
            }

            // The record is updated only after the file rename, so an exception from the rename
            // leaves No and the file name as they were.
            if(newTableNo > 0) {
                this.mFileTable.No = newTableNo;
                this.IsChanged = true;
            }

            if(newFileName != null) {
                this.mFileTable.Name = newFileName;
                this.IsChanged = true;
            }
        }

        /// <summary>プロジェクトファイルに自分の情報を保存する</summary>
        /// <param name="projectFile">プロジェクトファイル</param>
        public void SetProjectFile(ProjectFile projectFile) {
            // The wrappers' current settings are copied into the record before the record is
            // appended to the project file's table list.
            this.mFileTable.DataColumnSettings = mDataColumnSettings.FileDataColumnSettings;
            this.mFileTable.ImportSettings = mImportSettings.FileTableImportSettings;
            projectFile.Tables.Add(this.mFileTable);
        }

        /// <summary>プリンタを変更する.</summary>
        /// <param name="newDeviceInfo">新しい DeviceInfo.</param>
        /// <returns>変更時の検証結果.</returns>
        /// <remarks>
        /// プロジェクトからテーブルファイルを読み込んだ場合、あるいは初めてテーブルを開いた場合はファイルパスの基準は
        /// プロジェクトファイルの格納されているフォルダである。
        /// </remarks>
        public override OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo) {
            // Refused with NotSupportedException in three cases: the table is currently a system
            // table; the new device treats its number as a system table; or the number is neither
            // a user nor a graphic table on the new device and that device has no entry tables
            // (EntryMax 0 or less).
            if(TableType == TableTypes.System) {
                throw new NotSupportedException(
                        Language.ErrorMessage.ChangePrinterNotSupportedTable);
            }

            int tableNo = No;
            InputDeviceTableInfo newTableInfo = newDeviceInfo.InputDeviceInfo.TableInfo;
            InputDeviceSystemTableInfo newSystemTable = newTableInfo.GetSystemTable(tableNo);
            if(newSystemTable != null) {
                throw new NotSupportedException(
                       Language.ErrorMessage.ChangePrinterNotSupportedTable);
            }
            InputDeviceUserTableInfo newUserTable = newTableInfo.GetUserTable(tableNo);
            InputDeviceGraphicTableInfo newGraphicTable = newTableInfo.GetGraphicTable(tableNo);
            if(newUserTable == null
                && newGraphicTable == null
                && newTableInfo.EntryMax <= 0) {
                throw new NotSupportedException(
                        Language.ErrorMessage.ChangePrinterNotSupportedTable);
            }

            // GetTable loads the table if needed. A table with no device info is taken as lacking
            // the IsTableExpansion99 flag.
            Table table = GetTable();
            bool bakTableExpantion99Supported = false;
            if (table.InputDeviceInfo != null) {
                bakTableExpantion99Supported = table.InputDeviceInfo.ExtendedCommandInfo.IsTableExpansion99;
            }
            bool tableExpantion99Supported = newDeviceInfo.InputDeviceInfo.ExtendedCommandInfo.IsTableExpansion99;
            // When the flag differs between the table's current device and the new one, the table
            // is renumbered and its LoadedTableNo updated to the new No. A table with no device
            // info keeps its number.
            if (bakTableExpantion99Supported != tableExpantion99Supported
                && table.InputDeviceInfo != null) {
                setTableChangeNumberForIsTableExpansion99(table.InputDeviceInfo.DeviceType);
                table.LoadedTableNo = this.No;
            }
             // The table's own conversion does the work; its messages are tagged as table messages
             // with this table's ToString text, e.g. "[7] Price".
             OperationMessageCollection message = table.ChangePrinter(newDeviceInfo);
            message.SetFileInfo(MessageFileTypes.Table, ToString());
            return message;
        }

        /// <summary>
        /// 編集可能フラグ取得
        /// </summary>
        /// <value>マスタ設定でのカーソル移動禁止エリアの編集禁止フラグがオンのときは false, 他は true.</value>
        [LocalizedDisplayName("DisplayNameIsEnabledMasterEdit")]
        [Browsable(true)]
        public bool IsEnabledMasterEdit {
            get {
                // Both accessors load the table through GetTable first; the getter defaults to
                // true when there is no table.
                Table table = this.GetTable();
                bool isEnabled = true;
                if (table != null) {
                    isEnabled = table.getIsEnabledMasterEdit();
                }
                return isEnabled;
            }
            set {
                Table table = this.GetTable();
                if (table != null) {
                    table.setIsEnabledMasterEdit(value);
                }
            }
        }

        /// <summary>編集可能フラグ設定</summary>
        /// <param name="value">編集可能フラグ.</param>
        /// <remarks>設定が不許可な場合は設定が行えないので、一時的に設定を許可状態にする。</remarks>
        public void setIsEnableMasterEditWithoutSettingsEnable(bool value) {
            // Loads the table first, in the same way as IsEnabledMasterEdit.
            Table table = this.GetTable();
            if (table != null) {
                table.setIsEnableMasterEditWithoutSettingsEnable(value);
            }
        }

        /// <summary>
        /// テーブルNo変更後の値を取得する
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>テーブルNo変更後の値</returns>
        public int getTableChangeNumberForIsTableExpansion99(int number) {
            // Numbers 11 to 99 move up by 100 and 100 becomes 80; e.g. 25 gives 125 and 100 gives
            // 80, while 5, 80 or 150 come back unchanged.
            int ret = number;
            if (ret > 10 && ret < 100) {
                ret += 100;

            } else if (ret == 100) {
                ret = 80;
            }
            return ret;
        }

        /// <summary>
        /// テーブルNo99以下の設定(LMデザイナーの独自仕様)
        /// </summary>
        /// <param name="inputDeviceType">The input device type.</param>
        public void setTableChangeNumberForIsTableExpansion99(InputDeviceInfo.InputDeviceTypes inputDeviceType) {
            // The remap applies only to this tool's own LorveVel tables in the ELabeDesigner tool. In
            // every other case it returns without changes.
            if (this.IsBelongingToOtherApp) {
                return;
            }
            if (PathUtils.GetInstanceForProject(ProjectFinder.Project).ToolType != ToolTypes.ELabeDesigner) {
                return;
            }
            if (inputDeviceType != InputDeviceInfo.InputDeviceTypes.LorveVel) {
                return;
            }
            // The helper only ever changes a number to a value above 100 or to 80, so isSaved ends
            // up true exactly when the number changes.
            bool isSaved = false;
            int wTableNo = getTableChangeNumberForIsTableExpansion99(this.No);
            if (wTableNo != this.No) {
                if (wTableNo > 100) {
                    this.setConvertNo(true);
                    isSaved = true;
                } else if (wTableNo == 80) {
                    this.setConvertNo(true);
                    isSaved = true;
                }
            }
            // The rename happens immediately (delayed false) and keeps the current name. For No 25
            // and file "#0025_Price", Name yields "Price", the file becomes "#0125_Price" and No
            // becomes 125.
            if (isSaved) {
                //ファイル名を変更する
                this.ChangeFileName(wTableNo, null, false);
                this.setConvertNo(false);
                // The column cache is cleared and rebuilt at once for the new No, and a table that
                // already has a saved path is written again.
                this.mColumns = null;
                IList<ProjectTable> columns = this.Columns;
                if (this.IsSaved) {
                    this.Save();
                }
            }
        }
        #endregion
    }
}
