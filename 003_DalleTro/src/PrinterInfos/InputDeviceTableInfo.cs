/*
 * Loads an input device's table limits and table definitions from an XML Table element and answers
 * queries keyed by table or column number. Read fills the file-wide scalar limits plus lists of
 * user, system and graphic tables. The lookup methods then resolve a number against user tables
 * first, then system tables, then graphic tables, and fall back to the file-wide limits when
 * nothing matches. The number-to-table dictionaries are built once, on the first lookup, and
 * reused, so the lists must be complete before any lookup; Read fills them completely before it
 * returns the object.
 */
using DalleTro.Language;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// 入力機器のテーブル情報を扱います。
    /// </summary>
    public class InputDeviceTableInfo
    {
        /* ・ユーザーテーブル、グラフィックテーブルはテーブルNoが常に3始まりから増加する仕組みで運用できるとは限らないので
         *   リストのインデックスをテーブルNoと対応した番号とはできない。
         * ・ユーザテーブルに対するテーブル番号は3始まりから10000まで対応しているが、実際のテーブル数はもっと少ない。 *
         *   もし、ユーザーテーブルのテーブル番号をキーにディクショナリを参照したとき
         *   常に範囲(0～10000)のインデックスをもつリストを回して求める場合は今の3.5万件のデータの中から探すのと同じ操作になる。
         *   そこでテーブル情報のセットが行われるタイミングで逆引き用のディクショナリを作成する。
         * ・他のコンボボックスの動作としてよくやるやり方だが、編集状態でインデックスが変わると都合が悪くなるので、キーは文字列にしない。
         */

        /// <summary>
        /// TableXMLタグ(TABLE情報30002.xml)
        /// </summary>
        public const string TAG_Table = "Table";

        /// <summary>
        /// EntryTableXMLタグ(Table情報30002.xml)
        /// </summary>
        private const string TAG_EntryTableNameLengthMax = "EntryTableNameLengthMax";

        /// <summary>
        /// UserTableXMLタグ(Table情報30002.xml)
        /// </summary>
        private const string TAG_UserTableNameLengthMax = "UserTableNameLengthMax";

        /// <summary>
        /// GraphicTableXMLタグ(Table情報30002.xml)
        /// </summary>
        private const string TAG_GraphicTableNameLengthMax = "GraphicTableNameLengthMax";

        /// <summary>
        /// EntryMaxXMLタグ(Table情報30002.xml)
        /// </summary>
        private const string TAG_EntryMax = "EntryMax";

        /// <summary>
        /// RecordNoDigitXMLタグ(Table情報30002.xml)
        /// </summary>
        private const string TAG_RecordNoDigit = "RecordNoDigit";

        /// <summary>
        /// RecordNoMinXMLタグ(Table情報30002.xml)
        /// </summary>
        private const string TAG_RecordNoMin = "RecordNoMin";

        /// <summary>
        /// RecordCountXMLタグ(TABLE情報ファイル.xml)
        /// </summary>
        private const string TAG_RecordCount = "RecordCount";

        /// <summary>
        /// TotalSizeMaxXMLタグ(Table情報30002.xml)
        /// </summary>
        private const string TAG_TotalSizeMax = "TotalSizeMax";

        /// <summary>
        /// LengthMaxXMLタグ(Table情報30002.xml)
        /// </summary>
        private const string TAG_LengthMax = "LengthMax";

        /// <summary>
        /// AllowZeroPaddingRegistrationNoタグ
        /// </summary>
        private const string TAG_AllowZeroPaddingRegistrationNo = "AllowZeroPaddingRegistrationNo";

        /// <summary>
        /// StringTableOutputFormatXMLタグ(Table情報30002.xml)
        /// </summary>
        private const string TAG_StringTableOutputFormat = "StringTableOutputFormat";

        /// <summary>
        /// GraphicTableOutputFormatXMLタグ(Table情報30002.xml)
        /// </summary>
        private const string TAG_GraphicTableOutputFormat = "GraphicTableOutputFormat";

        /// <summary>
        /// エントリーテーブル最大文字列長
        /// </summary>
        private int mEntryTableNameLengthMax;

        /// <summary>
        /// ユーザーテーブル最大文字列長
        /// </summary>
        private int mUserTableNameLengthMax;

        /// <summary>
        /// グラフィックテーブル最大文字列長
        /// </summary>
        private int mGraphicTableNameLengthMax;

        /// <summary>
        /// エントリーテーブルの最大数
        /// </summary>
        private int mEntryMax;

        /// <summary>
        /// テーブル番号の最大桁数
        /// </summary>
        private int mRecordNoDigit;

        /// <summary>
        /// テーブル番号の最小値
        /// </summary>
        private int mRecordNoMin;

        /// <summary>
        /// テーブルの最大数
        /// </summary>
        private int mRecordCount;

        /// <summary>
        /// テーブル合計サイズ上限値
        /// </summary>
        private long mTotalSizeMax;

        /// <summary>
        /// データ長上限値
        /// </summary>
        private int mLengthMax;

        /// <summary>
        /// 増員ありと判定する番号の「0」パディング有無
        /// </summary>
        private bool mAllowZeroPaddingRegistrationNo;

        /// <summary>
        /// 文字列テーブル出力時のフォーマット
        /// </summary>
        private string mStringTableOutputFormat;

        /// <summary>
        /// グラフィックテーブル出力時のフォーマット
        /// </summary>
        private string mGraphicTableOutputFormat;

        /// <summary>
        /// ユーザーテーブルのリスト
        /// </summary>
        private List<InputDeviceUserTableInfo> mUserTables;

        /// <summary>
        /// ユーザーテーブルの逆引き用ディクショナリ
        /// </summary>
        private Dictionary<int, InputDeviceUserTableInfo> mUserTableDictionary;

        /// <summary>
        /// システムテーブルのリスト
        /// </summary>
        private List<InputDeviceSystemTableInfo> mSystemTables;

        /// <summary>
        /// システムテーブルの逆引き用ディクショナリ
        /// </summary>
        private Dictionary<int, InputDeviceSystemTableInfo> mSystemTableDictionary;

        /// <summary>
        /// グラフィックテーブルのリスト
        /// </summary>
        private List<InputDeviceGraphicTableInfo> mGraphicTables;

        /// <summary>
        /// グラフィックテーブルの逆引き用ディクショナリ
        /// </summary>
        private Dictionary<int, InputDeviceGraphicTableInfo> mGraphicTableDictionary;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InputDeviceTableInfo()
        {
            // The three lookup dictionaries are left null here, and null is what makes
            // GetUserTable, GetSystemTable and GetGraphicTable build them on first use. Numeric
            // limits stay 0, and the two format strings start empty, which the format properties
            // map to Csv.
            this.mStringTableOutputFormat = string.Empty;
            this.mGraphicTableOutputFormat = string.Empty;
            this.mUserTables = new List<InputDeviceUserTableInfo>();
            this.mSystemTables = new List<InputDeviceSystemTableInfo>();
            this.mGraphicTables = new List<InputDeviceGraphicTableInfo>();
        }

        /// <summary>
        /// エントリーテーブル最大文字列長を取得します
        /// </summary>
        public int EntryTableNameLengthMax
        {
            get
            {
                return this.mEntryTableNameLengthMax;
            }
        }

        /// <summary>
        /// ユーザーテーブル最大文字列長を取得します
        /// </summary>
        public int UserTableNameLengthMax
        {
            get
            {
                return this.mUserTableNameLengthMax;
            }
        }

        /// <summary>
        /// グラフィックテーブル最大文字列長を取得します
        /// </summary>
        public int GraphicTableNameLengthMax
        {
            get
            {
                return this.mGraphicTableNameLengthMax;
            }
        }

        /// <summary>
        /// エントリーテーブルの最大数を取得します。
        /// </summary>
        public int EntryMax
        {
            get
            {
                return this.mEntryMax;
            }
        }

        /// <summary>
        /// レコード番号の最大桁数を取得する。
        /// </summary>
        public int RecordNoDigit
        {
            get
            {
                return this.mRecordNoDigit;
            }
        }

        /// <summary>
        /// テーブル合計サイズ上限値を取得します
        /// </summary>
        public long TotalSizeMax
        {
            // Only this limit is stored as a long because Read parses it with
            // ReadElementContentAsLong. A value above int.MaxValue, such as 3000000000, is
            // therefore accepted here, unlike the other numeric limits.
            get
            {
                return this.mTotalSizeMax;
            }
        }

        /// <summary>
        /// 増員ありと判定する番号の「0」パディング有無
        /// </summary>
        public bool AllowZeroPaddingRegistrationNo
        {
            get
            {
                return this.mAllowZeroPaddingRegistrationNo;
            }
        }

        /// <summary>
        /// 文字列テーブル出力時のフォーマットを取得する。
        /// </summary>
        public TableOutputFormatTypes StringTableOutputFormat
        {
            get
            {
                // The stored text is compared case-sensitively with each enum member's name, so
                // only the exact names "Fixed" or "Xml" select those formats. "fixed", the empty
                // string left by a missing element, or any other text falls through to Csv.
                TableOutputFormatTypes format;

                if (this.mStringTableOutputFormat == TableOutputFormatTypes.Csv.ToString())
                {
                    format = TableOutputFormatTypes.Csv;
                }
                else if (this.mStringTableOutputFormat == TableOutputFormatTypes.Fixed.ToString())
                {
                    format = TableOutputFormatTypes.Fixed;
                }
                else if (this.mStringTableOutputFormat == TableOutputFormatTypes.Xml.ToString())
                {
                    format = TableOutputFormatTypes.Xml;
                }
                else
                {
                    format = TableOutputFormatTypes.Csv;
                }

                return format;
            }
        }

        /// <summary>
        /// グラフィックjテーブル出力時のフォーマットを取得する。
        /// </summary>
        public TableOutputFormatTypes GraphicTableOutputFormat
        {
            get
            {
                // Uses the same name matching as StringTableOutputFormat, applied to the graphic
                // format text, with Csv as the result for empty or unrecognized values.
                TableOutputFormatTypes format;

                if (this.mGraphicTableOutputFormat == TableOutputFormatTypes.Csv.ToString())
                {
                    format = TableOutputFormatTypes.Csv;
                }
                else if (this.mGraphicTableOutputFormat == TableOutputFormatTypes.Fixed.ToString())
                {
                    format = TableOutputFormatTypes.Fixed;
                }
                else if (this.mGraphicTableOutputFormat == TableOutputFormatTypes.Xml.ToString())
                {
                    format = TableOutputFormatTypes.Xml;
                }
                else
                {
                    format = TableOutputFormatTypes.Csv;
                }

                return format;
            }
        }

        /// <summary>
        /// ユーザテーブルのリストを取得する。
        /// </summary>
        public IList<InputDeviceUserTableInfo> UserTables
        {
            get
            {
                // AsReadOnly returns a read-only wrapper over the live list, so callers cannot add
                // or remove tables. The table objects themselves are the same references held
                // here.
                return this.mUserTables.AsReadOnly();
            }
        }

        /// <summary>
        /// 当初使用テーブルのリストを取得する。
        /// </summary>
        public IList<InputDeviceUserTableInfo> InitialUseUserTables
        {
            get
            {
                // Builds a new list on every call by filtering the user tables whose InitialUse is
                // true, in source order. Changes to the returned list do not affect this object.
                List<InputDeviceUserTableInfo> tables = new List<InputDeviceUserTableInfo>();
                foreach (InputDeviceUserTableInfo table in this.mUserTables)
                {
                    if (table.InitialUse == true)
                    {
                        tables.Add(table);
                    }
                }

                return tables;
            }
        }

        /// <summary>
        /// 追加テーブルのリストを取得する。
        /// </summary>
        public IList<InputDeviceUserTableInfo> AdditionalUserTables
        {
            get
            {
                // A user table counts as additional only when it is not initially used and its
                // RecordCount is positive. A non-initial table with RecordCount 0 appears in
                // neither this list nor InitialUseUserTables.
                List<InputDeviceUserTableInfo> tables = new List<InputDeviceUserTableInfo>();
                foreach (InputDeviceUserTableInfo table in this.mUserTables)
                {
                    if ((table.InitialUse == false) && (table.RecordCount > 0))
                    {
                        tables.Add(table);
                    }
                }

                return tables;
            }
        }

        /// <summary>
        /// システムテーブルのリストを取得する。
        /// </summary>
        public IList<InputDeviceSystemTableInfo> SystemTables
        {
            get
            {
                return this.mSystemTables.AsReadOnly();
            }
        }

        /// <summary>
        /// グラフィックテーブルのリストを取得する。
        /// </summary>
        public IList<InputDeviceGraphicTableInfo> GraphicTables
        {
            get
            {
                return this.mGraphicTables.AsReadOnly();
            }
        }

        /// <summary>
        /// 当初使用テーブルのリストを取得する。
        /// </summary>
        public IList<InputDeviceGraphicTableInfo> InitialUseGraphicTables
        {
            get
            {
                // Builds a new filtered list of graphic tables with InitialUse true on each call,
                // keeping the order of the source list.
                List<InputDeviceGraphicTableInfo> tables = new List<InputDeviceGraphicTableInfo>();
                foreach (InputDeviceGraphicTableInfo table in this.mGraphicTables)
                {
                    if (table.InitialUse == true)
                    {
                        tables.Add(table);
                    }
                }

                return tables;
            }
        }

        /// <summary>
        /// 追加テーブルのリストを取得する。
        /// </summary>
        public IList<InputDeviceGraphicTableInfo> AdditionalGraphicTables
        {
            get
            {
                // Applies the same rule as AdditionalUserTables to graphic tables: not initially
                // used and RecordCount above zero.
                List<InputDeviceGraphicTableInfo> tables = new List<InputDeviceGraphicTableInfo>();
                foreach (InputDeviceGraphicTableInfo table in this.mGraphicTables)
                {
                    if ((table.InitialUse == false) && (table.RecordCount > 0))
                    {
                        tables.Add(table);
                    }
                }

                return tables;
            }
        }

        /// <summary>
        /// 増員テーブルが存在するかを取得する。
        /// </summary>
        public bool IsExistAdditionalTable
        {
            get
            {
                // Both additional lists are rebuilt by scanning all tables on every call. The
                // result is true when at least one user or graphic table is non-initial with a
                // positive RecordCount.
                bool value = false;

                value |= this.AdditionalUserTables.Count > 0;
                value |= this.AdditionalGraphicTables.Count > 0;

                return value;
            }
        }

        /// <summary>
        /// 指定したテーブルNoのテーブル名称最大文字列数を取得する。
        /// </summary>
        /// <param name="tableNo">テーブルに対応する番号</param>
        /// <returns>テーブル名称最大文字列数</returns>
        public int GetTableNameLengthMax(int tableNo)
        {
            int value;

            // Only user and graphic tables get a limit of their own. A number owned by a system
            // table, or by no table at all, falls to EntryTableNameLengthMax. If a number resolves
            // in both the user and the graphic dictionaries, the user limit wins because it is
            // checked first.
            InputDeviceUserTableInfo userTable = this.GetUserTable(tableNo);
            InputDeviceGraphicTableInfo graphicTable = this.GetGraphicTable(tableNo);
            if (userTable != null)
            {
                value = this.UserTableNameLengthMax;
            }
            else if (graphicTable != null)
            {
                value = this.GraphicTableNameLengthMax;
            }
            else
            {
                value = this.EntryTableNameLengthMax;
            }

            return value;
        }

        /// <summary>
        /// 指定したテーブルNoのレコード番号最小値を取得する。
        /// </summary>
        /// <param name="tableNo">テーブルに対応する番号</param>
        /// <returns>レコード番号最小値</returns>
        public int GetRecordNoMin(int tableNo)
        {
            int value;

            // Precedence is user, then system, then graphic, then the file-wide RecordNoMin.
            // System tables always start at 1 whatever the XML says, and a number found in no
            // table gets mRecordNoMin, which is 0 when that element was absent.
            InputDeviceUserTableInfo userTable = this.GetUserTable(tableNo);
            InputDeviceSystemTableInfo systemTable = this.GetSystemTable(tableNo);
            InputDeviceGraphicTableInfo graphicTable = this.GetGraphicTable(tableNo);
            if (userTable != null)
            {
                value = userTable.RecordNoMin;
            }
            else if (systemTable != null)
            {
                value = 1;
            }
            else if (graphicTable != null)
            {
                value = graphicTable.RecordNoMin;
            }
            else
            {
                value = this.mRecordNoMin;
            }

            return value;
        }

        /// <summary>
        /// 指定したテーブルNoのレコードの最大数を取得する。
        /// </summary>
        /// <param name="tableNo">テーブルに対応する番号</param>
        /// <returns>レコードの最大数</returns>
        public int GetRecordCount(int tableNo)
        {
            int value;

            // Uses the same precedence as GetRecordNoMin. System tables report 0 records here, yet
            // IsEnabled still treats them as usable, so a zero from this method does not mean a
            // system table is unavailable.
            InputDeviceUserTableInfo userTable = this.GetUserTable(tableNo);
            InputDeviceSystemTableInfo systemTable = this.GetSystemTable(tableNo);
            InputDeviceGraphicTableInfo graphicTable = this.GetGraphicTable(tableNo);
            if (userTable != null)
            {
                value = userTable.RecordCount;
            }
            else if (systemTable != null)
            {
                value = 0;
            }
            else if (graphicTable != null)
            {
                value = graphicTable.RecordCount;
            }
            else
            {
                value = this.mRecordCount;
            }

            return value;
        }

        /// <summary>
        /// テーブル定義が有効かを取得する。
        /// </summary>
        /// <param name="tableNo">テーブルに対応する番号</param>
        /// <returns>テーブル定義が有効ならば真、それ以外は偽</returns>
        public bool IsEnableUserTableDefinition(int tableNo)
        {
            // Returns false for any number that is not a column of a user table, so system and
            // graphic tables never report an enabled definition through this method.
            bool value = false;

            InputDeviceUserTableInfo userTable = this.GetUserTable(tableNo);
            if (userTable != null)
            {
                value = userTable.IsEnableDefinition;
            }

            return value;
        }

        /// <summary>
        /// テーブル定義レコード番号最小桁値を取得する
        /// </summary>
        /// <param name="tableNo">テーブルに対応する番号</param>
        /// <returns>テーブル定義レコード番号最小桁値</returns>
        public int GetRecordNoDigitMin(int tableNo)
        {
            // Starts from the file-wide RecordNoDigit, so the minimum and maximum both equal that
            // value unless the owning user table has an enabled definition. E.g. with
            // RecordNoDigit 4 and no definition, GetRecordNoDigitMin and GetRecordNoDigitMax both
            // return 4.
            int value = this.mRecordNoDigit;

            InputDeviceUserTableInfo userTable = this.GetUserTable(tableNo);
            if ((userTable != null) && (userTable.IsEnableDefinition))
            {
                value = userTable.RecordNoDigitMin;
            }

            return value;
        }

        /// <summary>
        /// テーブル定義レコード番号最大桁値を取得する
        /// </summary>
        /// <param name="tableNo">テーブルに対応する番号</param>
        /// <returns>テーブル定義レコード番号最大桁値</returns>
        public int GetRecordNoDigitMax(int tableNo)
        {
            // Mirrors GetRecordNoDigitMin. It takes RecordNoDigitMax from an enabled user
            // definition and otherwise returns the file-wide digit count.
            int value = this.mRecordNoDigit;

            InputDeviceUserTableInfo userTable = this.GetUserTable(tableNo);
            if ((userTable != null) && (userTable.IsEnableDefinition))
            {
                value = userTable.RecordNoDigitMax;
            }

            return value;
        }

        /// <summary>
        /// 指定した番号のテーブルが使用可能かを取得する。
        /// </summary>
        /// <param name="tableNo">テーブルに対応する番号</param>
        /// <returns>使用可能ならば真、それ以外は偽。</returns>
        public bool IsEnabled(int tableNo)
        {
            bool value;

            // A table is usable when its record count is positive, except system tables, which are
            // always usable. A number owned by no table depends on the file-wide RecordCount, so
            // when RecordCount is 0 or missing, every unowned number is reported unusable.
            InputDeviceUserTableInfo userTable = this.GetUserTable(tableNo);
            InputDeviceSystemTableInfo systemTable = this.GetSystemTable(tableNo);
            InputDeviceGraphicTableInfo graphicTable = this.GetGraphicTable(tableNo);
            if (userTable != null)
            {
                value = userTable.RecordCount > 0;
            }
            else if (systemTable != null)
            {
                value = true;
            }
            else if (graphicTable != null)
            {
                value = graphicTable.RecordCount > 0;
            }
            else
            {
                value = this.mRecordCount > 0;
            }

            return value;
        }

        /// <summary>
        /// テーブルカラム情報のリストを取得する
        /// </summary>
        /// <param name="tableNo">テーブルに対応する番号</param>
        /// <returns>テーブルカラム情報のリスト</returns>
        /// テーブルカラム情報のリストは最低でもテーブルNo毎に存在する。
        public int[] GetTableNoOfColumn(int tableNo)
        {
            IList<InputDeviceTableColumnInfo> columns;

            // Returns the numbers of every column of the table that owns tableNo, in that table's
            // column order, not just tableNo itself. Graphic tables are not consulted here.
            InputDeviceUserTableInfo userTable = this.GetUserTable(tableNo);
            InputDeviceSystemTableInfo systemTable = this.GetSystemTable(tableNo);
            if (userTable != null)
            {
                columns = userTable.TableColumns;
            }
            else if (systemTable != null)
            {
                columns = systemTable.TableColumns;
            }
            else
            {
                columns = null;
            }

            int[] value;
            if (columns == null)
            {
                // A number owned by no user or system table is treated as a table with a single
                // column of its own number. E.g. tableNo 20 that belongs to no such table yields
                // [20], while 5 in a user table whose columns are 5, 6 and 7 yields [5, 6, 7].
                value = new int[1];
                value[0] = tableNo;
            }
            else
            {
                value = new int[columns.Count];
                for (int index = 0; index < value.Length; index++)
                {
                    value[index] = columns[index].No;
                }
            }

            return value;
        }

        /// <summary>
        /// テーブルの名称を取得する
        /// </summary>
        /// <param name="tableNo">テーブルNo（カラムNo）に対応する番号</param>
        /// <returns>カラム名称</returns>
        public string GetColumnName(int tableNo)
        {
            string value;

            // GetTableColumn scans the lists linearly rather than using the lookup dictionaries.
            // An unknown number yields an empty name, never null.
            InputDeviceTableColumnInfo column = this.GetTableColumn(tableNo);
            if (column == null)
            {
                value = string.Empty;
            }
            else
            {
                value = column.Name;
            }

            return value;
        }

        /// <summary>
        /// データ長上限値を取得する
        /// </summary>
        /// <param name="tableNo">テーブルに対応する番号</param>
        /// <returns>データ長上限値</returns>
        public int GetLengthMax(int tableNo)
        {
            int value;

            // Uses the column's own LengthMax when the number is a user or system column, and
            // otherwise the file-wide LengthMax read from the XML.
            InputDeviceTableColumnInfo column = this.GetTableColumn(tableNo);
            if (column == null)
            {
                value = this.mLengthMax;
            }
            else
            {
                value = column.LengthMax;
            }

            return value;
        }

        /// <summary>
        /// 出力ファイル名称を取得する。
        /// </summary>
        /// <param name="headTableNo">ヘッドテーブルNo</param>
        /// <param name="outputFormatType">出力形式タイプ</param>
        /// <returns>出力ファイル名称</returns>
        public IDictionary<int, string> GetOutputFileNames(int headTableNo, OutputFormatTypes outputFormatType)
        {
            Dictionary<int, string> fileNames = new Dictionary<int, string>();

            InputDeviceUserTableInfo userTable = this.GetUserTable(headTableNo);
            InputDeviceGraphicTableInfo graphicTable = this.GetGraphicTable(headTableNo);
            // The head number is resolved first through the user dictionary, where any column
            // number of a user table matches, and only then as a graphic table's own number.
            if (userTable != null)
            {
                string fileFormat;
                // The default label shares the FixedLength branch, so any OutputFormatTypes value
                // other than TabDelimited or Xml picks the fixed-length name.
                switch (outputFormatType)
                {
                    default:
                    case OutputFormatTypes.FixedLength:
                        fileFormat = userTable.OutputFixedLengthFileName;
                        break;

                    case OutputFormatTypes.TabDelimited:
                        fileFormat = userTable.OutputTabDelimitedFileName;
                        break;

                    case OutputFormatTypes.Xml:
                        fileFormat = userTable.OutputXmlFileName;
                        break;
                }

                // A null format leaves the dictionary empty. Otherwise the format is applied with
                // each column number as argument {0} in the invariant culture, and each result is
                // keyed by column number, not by headTableNo. E.g. the format "T{0}.txt" with
                // columns 3 and 4 gives {3: "T3.txt", 4: "T4.txt"}.
                if (fileFormat != null)
                {
                    foreach (InputDeviceTableColumnInfo column in userTable.TableColumns)
                    {
                        string fileName = string.Format(CultureInfo.InvariantCulture, fileFormat, column.No);
                        // Skips a column whose formatted name is already in the dictionary. A
                        // format without a placeholder therefore maps only the first column to the
                        // shared file name, and later columns get no entry.
                        if (!fileNames.ContainsValue(fileName))
                        {
                            fileNames[column.No] = fileName;
                        }
                    }
                }
            }
            else if (graphicTable != null)
            {
                string fileName;
                // A graphic table has a single name, which is used as is without formatting and
                // keyed by headTableNo. A null name leaves the dictionary empty.
                switch (outputFormatType)
                {
                    default:
                    case OutputFormatTypes.FixedLength:
                        fileName = graphicTable.OutputFixedLengthFileName;
                        break;

                    case OutputFormatTypes.TabDelimited:
                        fileName = graphicTable.OutputTabDelimitedFileName;
                        break;

                    case OutputFormatTypes.Xml:
                        fileName = graphicTable.OutputXmlFileName;
                        break;
                }

                if (fileName != null)
                {
                    fileNames[headTableNo] = fileName;
                }
            }
            else
            {
                // A number owned by neither a user nor a graphic table gets one entry with an
                // empty file name, unlike the empty dictionary returned when a table's name or
                // format is null.
                fileNames[headTableNo] = string.Empty;
            }

            return fileNames;
        }

        /// <summary>
        /// ユーザーテーブル情報を取得する
        /// </summary>
        /// <param name="tableNo">テーブルに対応する番号</param>
        /// <returns>ユーザーテーブル情報</returns>
        public InputDeviceUserTableInfo GetUserTable(int tableNo)
        {
            InputDeviceUserTableInfo value;

            // The dictionary is built only once, from whatever mUserTables holds at the first
            // call, and maps every column number of every user table to its owning table. When two
            // tables list the same column number, the table that comes first in the list keeps it.
            if (this.mUserTableDictionary == null)
            {
                //テーブルNoからユーザーテーブル情報を参照できるディクショナリを作る。
                this.mUserTableDictionary = new Dictionary<int, InputDeviceUserTableInfo>();
                foreach (InputDeviceUserTableInfo userTable in this.mUserTables)
                {
                    foreach (InputDeviceTableColumnInfo column in userTable.TableColumns)
                    {
                        int key = column.No;
                        if (!this.mUserTableDictionary.ContainsKey(key))
                        {
                            this.mUserTableDictionary[key] = userTable;
                        }
                    }
                }
            }

            //ここから通常処理
            bool contain = this.mUserTableDictionary.TryGetValue(tableNo, out value);
            // A number that is not a column of any user table returns null, which the callers
            // above use to move on to system tables, graphic tables or the file-wide defaults.
            if (!contain)
            {
                value = null;
            }

            return value;
        }

        /// <summary>
        /// システムテーブル情報を取得する
        /// </summary>
        /// <param name="tableNo">テーブルに対応する番号</param>
        /// <returns>システムテーブル情報</returns>
        public InputDeviceSystemTableInfo GetSystemTable(int tableNo)
        {
            InputDeviceSystemTableInfo value;

            // Uses the same build-once scheme as GetUserTable, keyed by the column numbers of
            // system tables, with the first table in the list winning on a duplicate number.
            if (this.mSystemTableDictionary == null)
            {
                //テーブルNoからシステムテーブル情報を参照できるディクショナリを作る。
                this.mSystemTableDictionary = new Dictionary<int, InputDeviceSystemTableInfo>();
                foreach (InputDeviceSystemTableInfo systemTable in this.mSystemTables)
                {
                    foreach (InputDeviceTableColumnInfo column in systemTable.TableColumns)
                    {
                        int key = column.No;
                        if (!this.mSystemTableDictionary.ContainsKey(key))
                        {
                            this.mSystemTableDictionary[key] = systemTable;
                        }
                    }
                }
            }

            //ここから通常処理
            bool contain = this.mSystemTableDictionary.TryGetValue(tableNo, out value);
            if (!contain)
            {
                value = null;
            }

            return value;
        }

        /// <summary>
        /// グラフィックテーブル情報を取得する
        /// </summary>
        /// <param name="tableNo">テーブルに対応する番号</param>
        /// <returns>グラフィックテーブル情報</returns>
        public InputDeviceGraphicTableInfo GetGraphicTable(int tableNo)
        {
            InputDeviceGraphicTableInfo value;

            // Unlike user and system tables, graphic tables are keyed by their own No rather than
            // by column numbers. On a duplicate No, the earlier table in the list is kept.
            if (this.mGraphicTableDictionary == null)
            {
                //テーブルNoからグラフィックテーブル情報を参照できるディクショナリを作る。
                this.mGraphicTableDictionary = new Dictionary<int, InputDeviceGraphicTableInfo>();
                foreach (InputDeviceGraphicTableInfo graphicTable in this.mGraphicTables)
                {
                    int key = graphicTable.No;
                    if (!this.mGraphicTableDictionary.ContainsKey(key))
                    {
                        this.mGraphicTableDictionary[key] = graphicTable;
                    }
                }
            }

            //ここから通常処理
            bool contain = this.mGraphicTableDictionary.TryGetValue(tableNo, out value);
            if (!contain)
            {
                value = null;
            }

            return value;
        }

        /// <summary>
        /// テーブルカラム情報を取得する
        /// </summary>
        /// <param name="tableNo">テーブルに対応する番号</param>
        /// <returns>テーブルカラム情報</returns>
        public InputDeviceTableColumnInfo GetTableColumn(int tableNo)
        {
            // Searches user tables first and, only if nothing matched, system tables. Graphic
            // tables are not searched, so a number that only a graphic table owns returns null and
            // callers fall back to file-wide values.
            InputDeviceTableColumnInfo value = null;

            //ユーザーテーブルから逆引く
            if (value == null)
            {
                foreach (InputDeviceUserTableInfo userTable in this.mUserTables)
                {
                    foreach (InputDeviceTableColumnInfo column in userTable.TableColumns)
                    {
                        if (column.No == tableNo)
                        {
                            value = column;
                            // The inner break leaves the column loop, and the check below then
                            // leaves the table loop, so the first matching column in list order is
                            // returned.
                            break;
                        }
                    }

                    if (value != null)
                    {
                        break;
                    }
                }
            }

            //システムテーブルから逆引く
            if (value == null)
            {
                foreach (InputDeviceSystemTableInfo systemTable in this.mSystemTables)
                {
                    foreach (InputDeviceTableColumnInfo column in systemTable.TableColumns)
                    {
                        if (column.No == tableNo)
                        {
                            value = column;
                            break;
                        }
                    }

                    if (value != null)
                    {
                        break;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// テーブル定義情報を読み込みます。
        /// </summary>
        /// <param name="reader">XmlReader</param>
        /// <param name="edition">提供形態</param>
        /// <returns>テーブル定義情報</returns>
        public static InputDeviceTableInfo Read(XmlReader reader, Editions edition)
        {
            InputDeviceTableInfo value = new InputDeviceTableInfo();

            // When the reader is not already on a Table start tag, ReadToDescendant moves it to
            // the first descendant Table element. ReadStartElement then throws an XmlException if
            // the current node is still not a Table start tag, e.g. when no such element exists.
            if (!reader.IsStartElement(TAG_Table))
            {
                reader.ReadToDescendant(TAG_Table);
            }

            reader.ReadStartElement(TAG_Table);
            // Each known child is consumed whole by ReadElementContentAs*, which leaves the reader
            // on the node after its end tag. The loop therefore meets the next sibling without an
            // extra Read.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_Table) && (reader.EOF == false))
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_EntryTableNameLengthMax:
                            // Each integer element throws if its text cannot be parsed as an
                            // integer. Elements missing from the XML leave their field at the
                            // default 0, false or empty string.
                            value.mEntryTableNameLengthMax = reader.ReadElementContentAsInt();
                            break;

                        case TAG_UserTableNameLengthMax:
                            value.mUserTableNameLengthMax = reader.ReadElementContentAsInt();
                            break;

                        case TAG_GraphicTableNameLengthMax:
                            value.mGraphicTableNameLengthMax = reader.ReadElementContentAsInt();
                            break;

                        case TAG_EntryMax:
                            value.mEntryMax = reader.ReadElementContentAsInt();
                            break;

                        case TAG_RecordNoDigit:
                            value.mRecordNoDigit = reader.ReadElementContentAsInt();
                            break;

                        case TAG_RecordNoMin:
                            value.mRecordNoMin = reader.ReadElementContentAsInt();
                            break;

                        case TAG_RecordCount:
                            value.mRecordCount = reader.ReadElementContentAsInt();
                            break;

                        case TAG_TotalSizeMax:
                            value.mTotalSizeMax = reader.ReadElementContentAsLong();
                            break;

                        case TAG_LengthMax:
                            value.mLengthMax = reader.ReadElementContentAsInt();
                            break;

                        case TAG_AllowZeroPaddingRegistrationNo:
                            // Accepts the xs:boolean forms "true", "false", "1" and "0".
                            value.mAllowZeroPaddingRegistrationNo = reader.ReadElementContentAsBoolean();
                            break;

                        case TAG_StringTableOutputFormat:
                            // Format names are stored as raw text and interpreted only by the
                            // format properties, so an unknown value does not stop reading and is
                            // later treated as Csv.
                            value.mStringTableOutputFormat = reader.ReadElementContentAsString();
                            break;

                        case TAG_GraphicTableOutputFormat:
                            value.mGraphicTableOutputFormat = reader.ReadElementContentAsString();
                            break;

                        case "UserTable":
                            {
                                // User and graphic tables are parsed with the edition and dropped
                                // unless EnabledForEdition is true, so tables for other editions
                                // never reach the lists or the lookup dictionaries.
                                InputDeviceUserTableInfo userTable = InputDeviceUserTableInfo.Read(reader, edition);
                                if (userTable.EnabledForEdition)
                                {
                                    value.mUserTables.Add(userTable);
                                }
                            }
                            break;

                        case "SystemTable":
                            {
                                // System tables take no edition and are always added.
                                InputDeviceSystemTableInfo systemTable = InputDeviceSystemTableInfo.Read(reader);
                                value.mSystemTables.Add(systemTable);
                            }
                            break;

                        case "GraphicTable":
                            {
                                InputDeviceGraphicTableInfo graphicTable = InputDeviceGraphicTableInfo.Read(reader, edition);
                                if (graphicTable.EnabledForEdition)
                                {
                                    value.mGraphicTables.Add(graphicTable);
                                }
                            }
                            break;

                        default:
                            // An unrecognized element is not skipped as a whole. Read advances by
                            // one node, so the loop then walks its children node by node, and a
                            // nested child whose name matches a known tag is read as if it were a
                            // direct child.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    // Text, whitespace, comments and end tags of unknown elements are passed over
                    // one node at a time.
                    reader.Read();
                }
            }
            // Consumes the closing Table tag, leaving the reader just after it for the caller.
            reader.ReadEndElement();                // 終了要素

            return value;
        }

    }
}
