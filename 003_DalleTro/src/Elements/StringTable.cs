/*
 * Holds one string table as a dictionary of StringTableRecord keyed by record number. It loads the
 * table from a UTF-16 comma-separated file, stream or project archive and writes it back in the
 * same layout: a header row of printer, table and device settings, then one row per non-empty
 * record sorted by record number. The same records can also be rendered as command CSV,
 * fixed-length, tab-delimited or XML data, and exported to or imported from text and fixed-length
 * files. Edits go through StringTableUndoManager transactions whose commands change mRecords and
 * set mIsChanged. Values are clipped and checked against the byte limits and registration-number
 * rules of the current input device.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Linq;
using Microsoft.VisualBasic.FileIO;
using System.Xml;
using System.Windows.Forms;
using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Undo;
using DalleTro.Language;

namespace DalleTro.Elements
{
    /// <summary>
    /// ストリングテーブルを表します。
    /// </summary>
    [Serializable]
    public class StringTable : Table
    {
        #region 定数

        /// <summary>
        /// 出力するテーブル名のバイト数の上限
        /// </summary>
        private const int OutputTableNameLengthMax = 14;

        #endregion

        #region フィールド

        /// <summary>
        /// ファイル名の前に付く相対パスを表します。
        /// </summary>
        private string mRelativePath;

        /// <summary>
        /// プリンターの機種選択リストのNo
        /// </summary>
        private int mLoadedPrinterNo;

        /// <summary>
        /// 入力デバイスの種類の文字列
        /// </summary>
        private string mLoadedInputDeviceType;

        /// <summary>
        /// テーブル番号
        /// </summary>
        private int mLoadedTableNo;

        /// <summary>
        /// レコード登録番号の桁数
        /// </summary>
        private int mLoadedRecordNoDigit;

        /// <summary>
        /// マスタの編集機能の使用有無
        /// </summary>
        private bool mLoadedIsEnableMasterEdit;

        /// <summary>
        /// テーブル番号拡張99以上の有無
        /// </summary>
        private bool mLoadedIsTableExpansion99;

        /// <summary>
        /// レコードの集合
        /// </summary>
        /// <remarks>
        /// <para>キー : レコード番号</para>
        /// <para>値   : ストリングテーブルレコード</para>
        /// </remarks>
        private Dictionary<int, StringTableRecord> mRecords;

        /// <summary>
        /// 元に戻す処理を管理します。
        /// </summary>
        [NonSerialized]
        private StringTableUndoManager mUndoManager;

        /// <summary>
        /// 値が変更されているか否かを表す真偽値
        /// </summary>
        [NonSerialized]
        private bool mIsChanged;

        #endregion

        #region ネストされた型

        /// <summary>
        /// ソートの規則を宣言します。
        /// </summary>
        public struct SortTarget
        {
            /// <summary>
            /// ソートする列の種類
            /// </summary>
            public SortTargetTypes TargetType;

            /// <summary>
            /// TargetType が Data の場合の、
            /// ソートするデータ列のインデックス（1始まり）
            /// </summary>
            public int DataIndex;
        }

        /// <summary>
        /// ソートする列の種類を宣言します。
        /// </summary>
        public enum SortTargetTypes
        {
            /// <summary>
            /// レジストレーション
            /// </summary>
            RegistrationNo,

            /// <summary>
            /// データ
            /// </summary>
            Data
        }

        /// <summary>
        /// ファイルの種類を宣言します。
        /// </summary>
        public enum FileType
        {
            /// <summary>
            /// エクスポートファイル
            /// </summary>
            Export,

            /// <summary>
            /// SKPLファイル
            /// </summary>
            Skpl,

            /// <summary>
            /// プロジェクトフォルダ内のファイル
            /// </summary>
            Project
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 新しいインスタンスを生成します。
        /// ファイルは読み込みません。
        /// </summary>
        public StringTable(int tableNo, ProjectItemFinder projectFinder)
            : base(projectFinder)
        {
            // This constructor builds an empty table from the project's settings and opens no
            // file. The relative path stays empty until SaveAs or SetRelativePath assigns one, so
            // Remove and ChangeFileName do nothing on such a table.
            mRelativePath = string.Empty;

            //印刷端末情報を読み込む
            LayoutSettings layoutSettings = projectFinder.LayoutSettings;
            // Printer number and input device type come from the current layout settings, so a new
            // table carries the printer the project uses now. ChangePrinter later rebuilds the old
            // device from these two values.
            mLoadedPrinterNo = layoutSettings.PrinterNo;
            mLoadedInputDeviceType = layoutSettings.InputDeviceType;

            //レコード情報を初期化する
            mLoadedTableNo = tableNo;
            // The registration digit count is 4 when no input device is known. It is the
            // table-specific minimum when the device allows a user definition for this table
            // number, and the device-wide RecordNoDigit otherwise. For example, a device with
            // RecordNoDigit 6 and no user definition for table 3 gives 6.
            if (projectFinder.InputDeviceInfo == null)
            {
                mLoadedRecordNoDigit = 4;
            }
            else if (projectFinder.InputDeviceInfo.TableInfo.IsEnableUserTableDefinition(tableNo))
            {
                mLoadedRecordNoDigit = projectFinder.InputDeviceInfo.TableInfo.GetRecordNoDigitMin(tableNo);
            }
            else
            {
                mLoadedRecordNoDigit = projectFinder.InputDeviceInfo.TableInfo.RecordNoDigit;
            }
            // Master editing starts enabled. The IsEnableMasterEdit setter only lets this change
            // when the device supports master editing on the printing terminal.
            mLoadedIsEnableMasterEdit = true;
            // Without an input device the expansion flag keeps its default false, and that is the
            // value GetInternalFormatData writes into the header.
            if (projectFinder.InputDeviceInfo != null)
            {
                mLoadedIsTableExpansion99 = projectFinder.InputDeviceInfo.ExtendedCommandInfo.IsTableExpansion99;
            }
            // The table starts with no records, so MaxRecordNo and MaxRecordNoDigit both return 0
            // until something is added.
            mRecords = new Dictionary<int, StringTableRecord>();
        }

        /// <summary>
        /// 新しいインスタンスを生成します。
        /// </summary>
        /// <param name="delimiterType">
        /// 区切り文字
        /// </param>
        /// <param name="relativePath">
        /// プロジェクトフォルダからの相対パス
        /// </param>
        /// <param name="projectFinder">
        /// プロジェクトフォルダを検索するインスタンス
        /// </param>
        /// <param name="projectArchive">
        /// プロジェクトが格納された圧縮ファイルを表すインスタンス
        /// </param>
        /// <param name="isBelongingToOtherApp">
        /// 他のアプリケーションに所属するファイルの場合 true
        /// </param>
        public StringTable(DelimiterTypes delimiterType, string relativePath, ProjectItemFinder projectFinder, ProjectArchive projectArchive, bool isBelongingToOtherApp)
            : base(projectFinder)
        {
            // The dictionary must exist before LoadData runs, because LoadData adds every parsed
            // row to it.
            mRecords = new Dictionary<int, StringTableRecord>();

            //ファイルストリームを開く
            Stream stream;
            // A null archive means relativePath is a plain file system path, as LoadFile passes
            // it. Otherwise the path names an entry inside the project archive and is opened
            // there.
            if (projectArchive == null)
            {
                //指定されたファイルをストリーム化する
                stream = new FileStream(relativePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            else
            {
                //指定されたファイルをストリーム化する
                stream = projectArchive.OpenFile(relativePath, true);
            }

            //指定されたファイルを読み込む
            try
            {
                // LoadData fills the mLoaded fields from the header row and the records from the
                // remaining rows. The finally block releases the stream even when parsing throws.
                this.LoadData(delimiterType, stream, projectFinder, isBelongingToOtherApp);
            }
            finally
            {
                //ファイルストリームを閉じる
                if (projectArchive == null)
                {
                    // A plain file stream is closed directly. An archive stream is handed back
                    // through CloseFile using the same path it was opened with.
                    stream.Close();
                }
                else
                {
                    projectArchive.CloseFile(relativePath);
                }
            }

            // A table from another application may lack a device type in its header. Only a table
            // of this application gets it filled from the project's current device, and only when
            // the header left it empty.
            if (!isBelongingToOtherApp)
            {
                //入力デバイス種類を初期化する
                DeviceInfo deviceInfo = (projectFinder == null) ? null : projectFinder.DeviceInfo;
                if (string.IsNullOrEmpty(mLoadedInputDeviceType) && deviceInfo != null)
                {
                    mLoadedInputDeviceType = deviceInfo.InputDeviceInfo.DeviceTypeString;
                }
            }

            //パスを初期化する
            if (projectArchive == null)
            {
                // A file read straight from disk is not tied to a project entry, so its path stays
                // empty and Remove and ChangeFileName leave it alone. An archive file keeps its
                // path, so Save writes back to the same entry.
                mRelativePath = string.Empty;
            }
            else
            {
                mRelativePath = relativePath;
            }
        }

        /// <summary>
        /// 新しいインスタンスを生成します。
        /// </summary>
        /// <param name="delimiterType">
        /// 区切り文字
        /// </param>
        /// <param name="stream">
        /// ストリーム
        /// </param>
        /// <param name="projectFinder">
        /// プロジェクトフォルダを検索するインスタンス
        /// </param>
        /// <param name="isBelongingToOtherApp">
        /// 他のアプリケーションに所属するファイルの場合 true
        /// </param>
        public StringTable(DelimiterTypes delimiterType, Stream stream, ProjectItemFinder projectFinder, bool isBelongingToOtherApp)
            : base(projectFinder)
        {
            // This follows the same loading path as the file constructor, but the caller owns the
            // stream: it is neither opened nor closed here, and the table gets no relative path.
            mRecords = new Dictionary<int, StringTableRecord>();

            //指定されたストリームを読み込む
            this.LoadData(delimiterType, stream, projectFinder, isBelongingToOtherApp);

            if (!isBelongingToOtherApp)
            {
                //入力デバイス種類を初期化する
                DeviceInfo deviceInfo = (projectFinder == null) ? null : projectFinder.DeviceInfo;
                if (string.IsNullOrEmpty(mLoadedInputDeviceType) && deviceInfo != null)
                {
                    mLoadedInputDeviceType = deviceInfo.InputDeviceInfo.DeviceTypeString;
                }
            }

            //パスを初期化する
            mRelativePath = string.Empty;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// ファイル名の前に付く相対パスを表す文字列を取得します。
        /// 変更については ChangeFileName, SaveAs を使用してください。
        /// </summary>
        /// <returns>
        /// ファイル名の前に付く相対パスを表す文字列
        /// </returns>
        public override string RelativePath
        {
            get { return mRelativePath; }
        }

        /// <summary>
        /// 読み込み時のプリンターの機種選択リストのNoを取得します。
        /// </summary>
        public override int LoadedPrinterNo
        {
            get { return mLoadedPrinterNo; }
        }

        /// <summary>
        /// 読み込み時の入力デバイスの種類を表す文字列を取得します。
        /// </summary>
        public override string LoadedInputDeviceType
        {
            get { return mLoadedInputDeviceType; }
        }

        /// <summary>
        /// 読み込み時のテーブル番号を取得または設定します。
        /// </summary>
        public override int LoadedTableNo
        {
            get { return mLoadedTableNo; }
            // The setter stores the number without marking the table changed. Column layouts, byte
            // limits and digit rules used by the exporters, ChangePrinter and the imports are all
            // looked up with this number.
            set { mLoadedTableNo = value; }
        }

        /// <summary>
        /// レコード登録番号の桁数を取得または設定します。
        /// </summary>
        /// <remarks>
        /// 設定値は、入力デバイス固有情報テーブルの
        /// TableInfo.RecordNoDigit 以上、
        /// InputDeviceTableInfo.MaximumTableNoDigit 以下の値にしてください。
        /// 変更すると、IsChanged が true になります。
        /// テーブルレコードに登録済みのデータを考慮
        /// した値に変更したいときには、
        /// CheckRecordNoDigit メソッドを使ってください。
        /// </remarks>
        public int RecordNoDigit
        {
            get
            {
                // The stored digit count only applies when the device allows a user definition for
                // this table number; otherwise the device's fixed RecordNoDigit wins. A stored 5
                // therefore reads back as 4 on a device with RecordNoDigit 4 and no user
                // definition. Without a device the stored value is returned as is.
                int value = mLoadedRecordNoDigit;
                if ((InputDeviceInfo != null) && !InputDeviceInfo.TableInfo.IsEnableUserTableDefinition(LoadedTableNo))
                {
                    value = InputDeviceInfo.TableInfo.RecordNoDigit;
                }
                return value;
            }
            set
            {
                // Assigning the current stored value again does nothing and leaves IsChanged
                // untouched.
                if (mLoadedRecordNoDigit != value)
                {
                    if (InputDeviceInfo != null)
                    {
                        // The allowed range is the device's per-table minimum and maximum. A value
                        // outside it throws ArgumentException with a range message, and nothing is
                        // stored. With a minimum of 4 and a maximum of 6, setting 3 or 7 fails.
                        int min = InputDeviceInfo.TableInfo.GetRecordNoDigitMin(mLoadedTableNo);
                        int max = InputDeviceInfo.TableInfo.GetRecordNoDigitMax(mLoadedTableNo);
                        if (value < min || value > max)
                        {
                            string text = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, DisplayString.RecordNoDigit, min, max);
                            throw new ArgumentException(text);
                        }

                        // The new count must also fit the largest registration number already
                        // entered. MaxRecordNoDigit returns that number itself, and its decimal
                        // length is the number of digits it needs. With a record registered as
                        // 12345, setting 4 throws because 4 is less than 5.
                        if (value < this.MaxRecordNoDigit.ToString().Length)
                        {
                            string text = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRecordNoDigitMinimumError);
                            throw new ArgumentException(text);
                        }
                    }
                    // Without an input device neither check runs, so any value is stored and the
                    // table is marked changed.
                    mLoadedRecordNoDigit = value;
                    this.IsChanged = true;
                }
            }
        }

        /// <summary>
        /// マスタの編集機能の使用有無を取得または設定します。
        /// </summary>
        /// <remarks>
        /// 変更すると、IsChanged が true になります。
        /// </remarks>
        public bool IsEnableMasterEdit
        {
            get
            {
                bool value = mLoadedIsEnableMasterEdit;
                return value;
            }
            set
            {
                // The flag only changes when the new value differs and the device supports master
                // editing both in general and on the printing terminal. In every other case the
                // assignment is ignored without an exception.
                if 
                (
                    mLoadedIsEnableMasterEdit != value &&
                    InputDeviceInfo != null &&
                    InputDeviceInfo.FormatInfo.EnableMasterEdit &&
                    InputDeviceInfo.FormatInfo.EnableMasterEditOnthePrintingTerminal
                )
                {
                    mLoadedIsEnableMasterEdit = value;
                    IsChanged = true;
                }
            }
        }

        /// <summary>
        /// Sets the master-edit flag without the device capability checks of the IsEnableMasterEdit
        /// setter. The table is marked changed only when the value really differs.
        /// </summary>
        public override void setIsEnableMasterEditWithoutSettingsEnable(bool value)
        {
            if (mLoadedIsEnableMasterEdit != value)
            {
                mLoadedIsEnableMasterEdit = value;
                IsChanged = true;
            }
        }

        /// <summary>
        /// 最大のレコード番号を取得します。
        /// </summary>
        public override int MaxRecordNo
        {
            get
            {
                // Every key is scanned, so the result is the largest record number present even
                // when that record is empty. An empty table gives 0.
                int result = 0;
                foreach (int recordNo in mRecords.Keys)
                {
                    result = Math.Max(result, recordNo);
                }
                return result;
            }
        }

        /// <summary>
        /// 最大のレジストレーション番号の桁数を取得します。
        /// </summary>
        public int MaxRecordNoDigit
        {
            get
            {
                // Returns the largest RegistrationNo value among all records, not a digit count,
                // or 0 when there are none. The RecordNoDigit setter takes the decimal length of
                // this value as the minimum digit count.
                int result = 0;
                foreach (int recordNo in mRecords.Keys)
                {
                    result = Math.Max(result, mRecords[recordNo].RegistrationNo);
                }
                return result;
            }
        }

        /// <summary>
        /// 元に戻す操作を管理する UndoTransactionManagement インスタンスを取得します。
        /// </summary>
        public StringTableUndoManager UndoManager
        {
            get
            {
                // The manager is created on first use. The field is not serialized and Clone
                // resets it, so a deserialized or cloned table starts with an empty undo history.
                if (mUndoManager == null)
                {
                    mUndoManager = new StringTableUndoManager();
                }
                return mUndoManager;
            }
        }

        /// <summary>
        /// 元に戻す処理が可能かどうかを表す値を取得します。
        /// </summary>
        public bool IsEnabledUndo
        {
            get { return UndoManager.IsEnabledUndo; }
        }

        /// <summary>
        /// やり直し処理が可能かどうかを表す値を取得します。
        /// </summary>
        public bool IsEnabledRedo
        {
            get { return UndoManager.IsEnabledRedo; }
        }

        /// <summary>
        /// 値が変更されているか否かを表す真偽値を取得または設定します。
        /// </summary>
        public override bool IsChanged
        {
            get
            {
                // The table counts as changed when its own flag is set or when any record reports
                // a change. A record edited directly therefore makes the table dirty without
                // touching mIsChanged.
                bool value = mIsChanged;
                if (!value)
                {
                    foreach (StringTableRecord record in mRecords.Values)
                    {
                        if (record.IsChanged)
                        {
                            value = true;
                            break;
                        }
                    }
                }
                return value;
            }
            set
            {
                // Clearing has to reach the records too, because otherwise the getter would still
                // report true through any record whose own flag remains set.
                if (value)
                {
                    //指定がTrue → Trueにするだけ
                    mIsChanged = true;
                }
                else
                {
                    //指定がFalse
                    //→一括で自分自身とレコードの通知をFalseにする
                    mIsChanged = false;
                    foreach (StringTableRecord record in mRecords.Values)
                    {
                        record.IsChanged = false;
                    }
                }
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// Copies the table through the base clone, then replaces the parts that would otherwise be
        /// shared. The record dictionary is rebuilt from a clone of each record, so the copy's
        /// dictionary and record objects are separate from the source's. The path is cleared so the
        /// copy is not tied to the source's archive entry, and the undo manager is dropped so the
        /// copy builds its own history.
        /// </summary>
        public override object Clone()
        {
            StringTable newInstance = (StringTable)base.Clone();

            newInstance.mRelativePath = string.Empty;
            
            newInstance.mRecords = new Dictionary<int, StringTableRecord>();
            foreach (int recordNo in mRecords.Keys)
            {
                newInstance.mRecords[recordNo] = (StringTableRecord)mRecords[recordNo].Clone();
            }

            newInstance.mUndoManager = null;

            return newInstance;
        }

        /// <summary>
        /// 指定されたテーブルのデータのバイト数の最大値を調べます。
        /// </summary>
        /// <param name="dataColumnIndex">データ列のインデックス</param>
        /// <remarks>
        /// データが空のものはチェック対象外です。
        /// 指定されたテーブルのデータが存在しない場合は、0を返します。
        /// </remarks>
        /// <returns>データのバイト数の最大値</returns>
        public override int GetMaxLength(int dataColumnIndex)
        {
            // Byte lengths are measured in the printer's encoding, with the system default
            // encoding used when no printer or encoding is known. The same text can therefore
            // count differently on different printers.
            PrinterInfo printerInfo = this.PrinterInfo;
            Encoding encoding = printerInfo == null ? null : printerInfo.Encoding;
            if (encoding == null)
            {
                encoding = Encoding.Default;
            }

            // A record whose Data array is too short for the requested column is skipped, so a
            // table with no data in that column gives 0.
            int length = 0;
            foreach (KeyValuePair<int, StringTableRecord> keyValue in mRecords)
            {
                StringTableRecord record = keyValue.Value;

                string[] values = record.Data;
                if (values.Length > dataColumnIndex)
                {
                    int l = encoding.GetByteCount(values[dataColumnIndex]);
                    length = Math.Max(length, l);
                }
            }

            // The measured maximum is capped at the device's limit for that column. With stored
            // values of 3 and 10 bytes and a limit of 8, the result is 8. A limit of 0 or less
            // leaves the measured value unchanged.
            InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
            if (inputDeviceInfo != null)
            {
                InputDeviceTableInfo tableInfo = inputDeviceInfo.TableInfo;
                int[] tableNoOfColumn = tableInfo.GetTableNoOfColumn(LoadedTableNo);
                if (tableNoOfColumn == null)
                {
                    tableNoOfColumn = new int[0];
                }
                int maxByteCount;
                // The column's limit is looked up through the table number mapped to that column.
                // A table with no column mapping uses its own table number. An index beyond a
                // non-empty mapping gets limit 0, so no cap applies.
                if (dataColumnIndex < tableNoOfColumn.Length)
                {
                    maxByteCount = tableInfo.GetLengthMax(tableNoOfColumn[dataColumnIndex]);
                }
                else if (tableNoOfColumn.Length == 0)
                {
                    maxByteCount = tableInfo.GetLengthMax(LoadedTableNo);
                }
                else
                {
                    maxByteCount = 0;
                }
                if (maxByteCount > 0)
                {
                    length = Math.Min(length, maxByteCount);
                }
            }

            return length;
        }

        /// <summary>
        /// 指定されたテーブルのレジストレーションに登録されているデータを取得します。
        /// 見つからなねければ null を返します。
        /// </summary>
        /// <param name="tableNo">
        /// テーブルNo
        /// </param>
        /// <param name="registrationNo">
        /// 登録先のレジストレーションNo
        /// </param>
        /// <returns>
        /// 登録中のデータ
        /// </returns>
        public override string GetRegistrationData(int tableNo, int registrationNo)
        {
            // The column of tableNo is searched for in the mapping returned for tableNo itself.
            // Without a device the mapping is empty, so the method returns null.
            InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
            int[] tableNoOfColumn;
            if (inputDeviceInfo == null)
            {
                tableNoOfColumn = new int[0];
            }
            else
            {
                tableNoOfColumn = inputDeviceInfo.TableInfo.GetTableNoOfColumn(tableNo);
            }

            int columnIndex = -1;
            for (int index = 0; index < tableNoOfColumn.Length; index++)
            {
                if (tableNo == tableNoOfColumn[index])
                {
                    columnIndex = index;
                    break;
                }
            }
            if (columnIndex < 0)
            {
                return null;
            }

            // Several records can share a registration number; among them the one with the lowest
            // record number wins. With registration 7 on records 5 and 2, the value comes from
            // record 2. When no record has the number, null is returned.
            List<StringTableRecord> records = new List<StringTableRecord>();
            foreach (StringTableRecord record in mRecords.Values)
            {
                if (record.RegistrationNo == registrationNo)
                {
                    records.Add(record);
                }
            }

            StringTableRecord enabledRecord = null;
            foreach (StringTableRecord record in records)
            {
                if (enabledRecord == null)
                {
                    enabledRecord = record;
                }
                else if (enabledRecord.RecordNo > record.RecordNo)
                {
                    enabledRecord = record;
                }
            }
            if (enabledRecord == null)
            {
                return null;
            }
            else
            {
                // A record whose Data array does not reach the column yields an empty string
                // rather than null. Null therefore means only that no column or no record matched.
                string[] values = enabledRecord.Data;
                if (values.Length > columnIndex)
                {
                    return values[columnIndex];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// ファイルを閉じます。
        /// </summary>
        public override void Close()
        {
            // ストリームは各メソッド処理終了時に適宜閉じるようにしましたので、
            // このメソッドには特にやることが思いつきません。
            // ＃このメソッドは、デザイナから到達できるすべての場所からコールされているわけではなく、
            // ＃どういう仕様を想定しているのかわからなかったので。
        }

        /// <summary>
        /// ファイルを作成します。
        /// </summary>
        /// <param name="tableName">
        /// 保存時のテーブルの文字列
        /// </param>
        /// <remarks>
        /// このメソッドを行った後は、
        /// IsChanged プロパティを false にしてください。
        /// </remarks>
        public override void Save(string tableName)
        {
            // プロジェクトアーカイブに情報を上書き登録する
            ProjectArchive projectArchive = this.ProjectFinder.ProjectArchive;
            // The data is written to the archive entry named by the current mRelativePath. The
            // entry is handed back through CloseFile in the finally block even when serialization
            // throws.
            Stream stream = projectArchive.CreateFile(mRelativePath);

            try
            {
                Save(stream, tableName);
            }
            finally
            {
                //ストリームを閉じる
                projectArchive.CloseFile(mRelativePath);
            }
        }
        
        /// <summary>
        /// Writes GetInternalFormatData as UTF-16, comma-separated, unquoted rows, which is the
        /// layout LoadData reads back. A failing record surfaces as the TableFormatException thrown
        /// by GetInternalFormatData.
        /// </summary>
        private void Save(Stream stream, string tableName)
        {
            // 指定されたストリームに情報を書き込む
            IList<string[]> lines = this.GetInternalFormatData(tableName);
            using (TextFieldWriter writer = new TextFieldWriter(stream, Encoding.Unicode))
            {
                writer.Delimiter = DelimiterTypeConverter.ConvertToString(DelimiterTypes.Comma, false);
                writer.LineBreak = true;
                writer.WriteFields(lines);
            }
        }

        /// <summary>
        /// ファイルを別名で保存します。
        /// </summary>
        /// <param name="relativePath">
        /// プロジェクトフォルダからの相対パス
        /// </param>
        /// <param name="tableName">
        /// 保存時のテーブルの文字列
        /// </param>
        /// <remarks>
        /// このメソッドを行った後は、
        /// IsChanged プロパティを false にしてください。
        /// </remarks>
        public override void SaveAs(string relativePath, string tableName)
        {
            // もし現在のファイルが存在していれば消す
            try
            {
                // The entry at the old path is deleted first, with any failure ignored, so
                // renaming does not leave the old copy in the archive. An empty old path makes
                // Remove do nothing.
                this.Remove();
            }
            catch
            {
            }

            // The path has to be assigned before Save, because Save writes to whatever
            // mRelativePath holds at that moment.
            mRelativePath = relativePath;
            this.Save(tableName);
        }

        /// <summary>
        /// このテーブルの内部形式に合わせたファイルデータを取得します。
        /// </summary>
        /// <param name="tableName">テーブル名称</param>
        /// <returns>ファイルデータ</returns>
        public override byte[] GetFileData(string tableName)
        {
            // Produces the bytes Save would store, but writes them to a memory stream, so callers
            // can obtain file content without touching the project archive.
            using (MemoryStream stream = new MemoryStream())
            {
                Save(stream, tableName);
                // Writing leaves the position at the end, so the stream is rewound before its
                // whole length is copied into a buffer of that exact size.
                stream.Seek(0, SeekOrigin.Begin);
                byte[] bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length);
                return bytes;
            }
        }

        /// <summary>
        /// ファイルを削除します。
        /// </summary>
        /// <remarks>
        /// このメソッドを行うと、このインスタンスは閉じられます。
        /// Close は呼び出さないでください。
        /// </remarks>
        public override void Remove()
        {
            // A table without a path has no archive entry to delete. This covers tables built by
            // the first constructor, clones and files loaded from disk.
            if (string.IsNullOrEmpty(mRelativePath) == false)
            {
                this.ProjectFinder.ProjectArchive.RemoveFile(mRelativePath);
            }
        }

        /// <summary>
        /// 保存用のチェックを行います。
        /// </summary>
        public void CheckRecordCount()
        {
            //レコード数
            int recordCount = 0;
            // Only non-empty records count toward RecordCountMax, so empty placeholder rows never
            // make the check fail. With a limit of 100 and 101 non-empty records, it throws
            // InvalidOperationException whose message names 100.
            foreach (int recordNo in mRecords.Keys)
            {
                if (!mRecords[recordNo].IsEmpty)
                {
                    recordCount++;
                }
            }

            //上限をチェックする
            int max = RecordCountMax;
            if (recordCount > max)
            {
                string text = string.Format(ErrorMessage.TableRecordsTooMuch, max);
                throw new InvalidOperationException(text);
            }
        }

        /// <summary>
        /// 登録番号が重複するものがないか調べます。
        /// </summary>
        /// <returns>
        /// 登録番号が重複している場合は、重複した列のうち行番号が一番小さいものの番号を返します。
        /// 重複しない場合は 0 を返します。
        /// </returns>
        public override int CheckDuplicateRegisterNo()
        {
            // Returns 0 when no registration numbers clash, and records without a usable
            // registration number are ignored. At the first clash it stops and returns the smaller
            // of the two record numbers, so records 8 and 3 both registered as 10 give 3.
            // Dictionary enumeration order decides which clash is found first when there are
            // several.
            int result = 0;

            //登録番号をキーにして透過チェック用のハッシュを作る
            Dictionary<int, StringTableRecord> registerNos = new Dictionary<int, StringTableRecord>();

            foreach (StringTableRecord tableRecord in mRecords.Values)
            {
                //行番号と登録番号を文字列で持っているので、比較する前にチェックする
                if (!tableRecord.IsEnabledRegistrationNo)
                {
                    //そんな登録番号はない
                    continue;
                }

                if (registerNos.ContainsKey(tableRecord.RegistrationNo))
                {
                    //登録番号がかぶったので、ここで終了する
                    StringTableRecord existTableRecord = registerNos[tableRecord.RegistrationNo];
                    result = Math.Min(existTableRecord.RecordNo, tableRecord.RecordNo);
                    break;
                }
                else
                {
                    //まだハッシュに入っていない
                    registerNos.Add(tableRecord.RegistrationNo, tableRecord);
                }
            }

            return result;
        }

        /// <summary>
        /// ファイルの名前を変更します。
        /// 新しいファイル名を指定しなくてよい空のテーブルの場合は、
        /// 新しい名前の通知の活性化状態にかかわらずファイルを削除し null を返します。
        /// SaveAs は、実行しないでください。
        /// </summary>
        /// <param name="newFileName">
        /// 新しい編集中のファイル名
        /// </param>
        /// <param name="newExtension">
        /// 新しい拡張子
        /// </param>
        /// <param name="delayed">
        /// すぐに不要なファイルをプロジェクトファイルから削除する場合には false,
        /// 後でプロジェクトファイルから削除する場合は true
        /// </param>
        public override void ChangeFileName(string newFileName, string newExtension, bool delayed)
        {
            // A table with no path has no archive entry to rename, so nothing happens and the path
            // stays empty.
            string oldRelativePath = this.RelativePath;
            if (string.IsNullOrEmpty(oldRelativePath))
            {
                return;
            }
            
            // The new path is derived from the old one by Table.MakeRelativePath. The archive
            // entry is renamed before the stored path changes, so a rename that throws leaves this
            // table pointing at the old entry.
            string newRelativePath = Table.MakeRelativePath(oldRelativePath, newFileName, newExtension);
            this.ProjectFinder.ProjectArchive.ChangeFileName(oldRelativePath, newRelativePath, delayed);
            this.SetRelativePath(newRelativePath);
        }

        #endregion

        #region get, set, etc.

        /// <summary>
        /// このテーブルの内部形式に合わせたデータの集合を取得します。
        /// </summary>
        /// <returns>内部形式に合わせたデータの集合</returns>
        public IList<string[]> GetInternalFormatData(string tableName)
        {
            // The header row is read back by LoadData by position: printer number, table number as
            // three digits, byte count of the name as two digits, name, device type, registration
            // digit count, master-edit flag and table expansion flag. For table 5 with a 6-byte
            // name, the second and third fields are 005 and 06.
            List<string[]> lines = new List<string[]>();
            PrinterInfo printerInfo = this.PrinterInfo;
            InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
            Encoding encoding = printerInfo == null ? null : printerInfo.Encoding;
            if (encoding == null)
            {
                encoding = Encoding.Default;
            }
            int loadedTableNo = this.LoadedTableNo;
            // The name's byte count depends on the printer encoding, with the system default
            // encoding used when none is known. The same name can therefore give a different count
            // on another printer.
            int tableNameByteCount = encoding.GetByteCount(tableName);
            lines.Add
            (
                new string[]
                {
                    (printerInfo == null ? mLoadedPrinterNo : printerInfo.No).ToString(CultureInfo.InvariantCulture),
                    loadedTableNo.ToString("D3", CultureInfo.InvariantCulture),
                    tableNameByteCount.ToString("D2", CultureInfo.InvariantCulture),
                    tableName,
                    inputDeviceInfo == null ? string.Empty : inputDeviceInfo.DeviceTypeString,
                    mLoadedRecordNoDigit.ToString(CultureInfo.InvariantCulture),
                    mLoadedIsEnableMasterEdit.ToString(CultureInfo.InvariantCulture),
                    mLoadedIsTableExpansion99.ToString(CultureInfo.InvariantCulture)
                }
            );

            // Empty records are left out and the rest are sorted by record number. The saved file
            // holds no blank rows and is ordered even though the dictionary is not.
            List<StringTableRecord> records = new List<StringTableRecord>();
            foreach (StringTableRecord record in mRecords.Values)
            {
                if (!record.IsEmpty)
                {
                    records.Add(record);
                }
            }
            records.Sort(delegate(StringTableRecord x, StringTableRecord y) { return x.RecordNo - y.RecordNo; });

            InputDeviceTableInfo tableInfo = inputDeviceInfo == null ? null : inputDeviceInfo.TableInfo;
            // Without a device, each record is rendered with an empty column mapping and a null
            // table info.
            int[] tableNoOfColumn = tableInfo == null ? new int[0] : tableInfo.GetTableNoOfColumn(loadedTableNo);
            foreach (StringTableRecord record in records)
            {
                try
                {
                    // Each record renders itself with the RecordNoDigit property, not the stored
                    // field, so the device's fixed digit count applies when the device has no user
                    // definition for this table. Any failure is rethrown as TableFormatException
                    // carrying the failing record.
                    string[] line = record.GetInternalFormatData(tableNoOfColumn, tableInfo, encoding, RecordNoDigit);
                    lines.Add(line);
                }
                catch (Exception exc)
                {
                    throw new TableFormatException(record, exc.Message, exc);
                }
            }

            return lines;
        }

        /// <summary>
        /// コマンド形式に合わせたデータの集合を取得します。
        /// </summary>
        /// <param name="tableName">
        /// テーブルの文字列
        /// </param>
        /// <param name="checkError">
        /// エラーチェックを行う場合は true, 行わない場合は false
        /// </param>
        /// <param name="returnCode">
        /// 行区切りに使う文字
        /// </param>
        /// <param name="recordCount">
        /// レコードの数を受け取る変数
        /// </param>
        /// <returns>
        /// コマンド形式に合わせたデータの集合
        /// </returns>
        /// <remarks>
        /// CSVファイルの
        /// 行番号が空の行は保存されません。
        /// </remarks>
        public override IList<string[]> GetCommandCsvFormatData(string tableName, bool checkError, char returnCode, out int recordCount)
        {
            // Command CSV output has a shorter, three-field header: table number as three digits,
            // the name's byte count as two digits, then the name.
            List<string[]> lines = new List<string[]>();
            PrinterInfo printerInfo = this.PrinterInfo;
            Encoding encoding = printerInfo == null ? null : printerInfo.Encoding;
            if (encoding == null)
            {
                encoding = Encoding.Default;
            }
            int loadedTableNo = this.LoadedTableNo;
            int tableNameByteCount = encoding.GetByteCount(tableName);
            lines.Add
            (
                new string[]
                {
                    loadedTableNo.ToString("D3", CultureInfo.InvariantCulture),
                    tableNameByteCount.ToString("D2", CultureInfo.InvariantCulture),
                    tableName
                }
            );

            List<StringTableRecord> records = new List<StringTableRecord>();
            foreach (StringTableRecord record in mRecords.Values)
            {
                if (record.IsEmpty)
                {
                    continue;
                }

                // With checkError, a non-empty record without a usable registration number aborts
                // the whole export with InvalidOperationException. The message names the property
                // by the display name PropertyInputCheck derives from its descriptor. Without
                // checkError such records are kept.
                if (checkError && (!record.IsEnabledRegistrationNo))
                {
                    PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(typeof(StringTableRecord));
                    PropertyDescriptor descriptor = descriptors.Find("RegistrationNo", false);
                    string name = PropertyInputCheck.GetParameterName(descriptor);
                    string text = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, name);
                    throw new InvalidOperationException(text);
                }

                records.Add(record);
            }

            // The limit covers non-empty records only and is checked before any row is rendered,
            // so an oversized table produces no partial output.
            int max = RecordCountMax;
            if (records.Count > max)
            {
                string text = string.Format(ErrorMessage.TableRecordsTooMuch, max);
                throw new InvalidOperationException(text);
            }

            // Rows go out in record-number order. recordCount reports the number of record rows,
            // not counting the header.
            records.Sort(delegate(StringTableRecord x, StringTableRecord y) { return x.RecordNo - y.RecordNo; });
            recordCount = records.Count;

            InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
            InputDeviceTableInfo tableInfo = inputDeviceInfo == null ? null : inputDeviceInfo.TableInfo;
            int[] tableNoOfColumn = tableInfo == null ? new int[0] : tableInfo.GetTableNoOfColumn(loadedTableNo);
            foreach (StringTableRecord record in records)
            {
                try
                {
                    if (checkError)
                    {
                        // With checkError, each registration number is validated with empty not
                        // allowed. Then every mapped column value is checked against its own table
                        // number, and a column missing from Data is checked as an empty string.
                        this.CheckRegistrationNo(record.RegistrationNoString, false);
                        string[] data = record.Data;
                        for (int index = 0; index < tableNoOfColumn.Length; index++)
                        {
                            string value;
                            if (index < data.Length)
                            {
                                value = data[index];
                            }
                            else
                            {
                                value = string.Empty;
                            }
                            this.CheckValue(value, tableNoOfColumn[index]);
                        }
                    }

                    // Any failure, from the checks or from rendering, is rethrown as
                    // TableFormatException carrying the record, so the caller can identify the
                    // offending row.
                    string[] line = record.GetCommandCsvFormatData(tableNoOfColumn, tableInfo, encoding, returnCode, this.RecordNoDigit);
                    lines.Add(line);
                }
                catch (Exception exc)
                {
                    throw new TableFormatException(record, exc.Message, exc);
                }
            }

            return lines;
        }

        /// <summary>
        /// コマンド形式に合わせたデータの集合を取得します。
        /// </summary>
        /// <param name="tableName">テーブルの文字列</param>
        /// <param name="checkError">
        /// エラーチェックを行う場合は true, 行わない場合は false
        /// </param>
        /// <param name="returnCode">
        /// 行区切りに使う文字
        /// </param>
        /// <param name="recordCount">
        /// レコードの数を受け取る変数
        /// </param>
        /// <returns>
        /// コマンド形式に合わせたデータの集合
        /// </returns>
        public override IList<string[]> GetCommandFixedFormatData(string tableName, bool checkError, char returnCode, out int recordCount)
        {
            // Fixed-length output needs both printer and input device, because name padding and
            // each record's byte layout depend on them. If either is missing,
            // InvalidOperationException is thrown.
            List<string[]> lines = new List<string[]>();
            PrinterInfo printerInfo = this.PrinterInfo;
            InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
            if (printerInfo == null || inputDeviceInfo == null)
            {
                throw new InvalidOperationException();
            }
            InputDeviceTableInfo tableInfo = inputDeviceInfo.TableInfo;
            if (tableInfo == null)
            {
                throw new InvalidOperationException();
            }

            // The name is cut to at most 14 bytes in the printer encoding and padded with NUL
            // characters to exactly 14 bytes, so the header has a constant byte length.
            // ImportFixedData relies on this when it measures the header to skip.
            int tableNameLength = StringTable.OutputTableNameLengthMax;
            string tableName2 = printerInfo.TrimByte(tableName, tableNameLength, true);
            tableName2 = printerInfo.PadRightByte(tableName2, tableNameLength, '\0');
            lines.Add(new string[] { tableName2 });

            List<StringTableRecord> records = new List<StringTableRecord>();
            foreach (StringTableRecord record in this.mRecords.Values)
            {
                if (record.IsEmpty)
                {
                    continue;
                }

                if (checkError && (!record.IsEnabledRegistrationNo))
                {
                    PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(typeof(StringTableRecord));
                    PropertyDescriptor descriptor = descriptors.Find("RegistrationNo", false);
                    string name = PropertyInputCheck.GetParameterName(descriptor);
                    string text = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, name);
                    throw new InvalidOperationException(text);
                }

                records.Add(record);
            }

            int max = RecordCountMax;
            if (records.Count > max)
            {
                string text = string.Format(ErrorMessage.TableRecordsTooMuch, max);
                throw new InvalidOperationException(text);
            }

            // Fixed-length rows are ordered by registration number only, unlike the record-number
            // order of the CSV and XML forms.
            records.Sort(delegate(StringTableRecord x, StringTableRecord y) { return x.RegistrationNo - y.RegistrationNo; });
            recordCount = records.Count;

            int[] tableNoOfColumn;
            if (tableInfo == null)
            {
                tableNoOfColumn = new int[0];
            }
            else
            {
                tableNoOfColumn = tableInfo.GetTableNoOfColumn(LoadedTableNo);
            }
            foreach (StringTableRecord record in records)
            {
                try
                {
                    if (checkError)
                    {
                        this.CheckRegistrationNo(record.RegistrationNoString, false);
                        string[] data = record.Data;
                        for (int index = 0; index < tableNoOfColumn.Length; index++)
                        {
                            string value;
                            if (index < data.Length)
                            {
                                value = data[index];
                            }
                            else
                            {
                                value = string.Empty;
                            }
                            this.CheckValue(value, tableNoOfColumn[index]);
                        }
                    }

                    string[] line = record.GetCommandFixedFormatData(tableNoOfColumn, printerInfo, inputDeviceInfo, returnCode, this.RecordNoDigit);
                    lines.Add(line);
                }
                catch (Exception exc)
                {
                    throw new TableFormatException(record, exc.Message, exc);
                }
            }

            //テーブル終了行を作る
            Encoding encoding = printerInfo.Encoding;
            if (encoding == null)
            {
                encoding = Encoding.Default;
            }
            // A terminating row closes the data. Its first field is the four 0xff bytes decoded
            // with the printer encoding, and each data column is filled with NUL characters up to
            // that column's maximum byte count. ImportFixedData uses the byte length of this row
            // as the size of every record it reads.
            string[] recordEndLine = new string[tableNoOfColumn.Length + 1];
            byte[] terminationRegistrationNo = { 0xff, 0xff, 0xff, 0xff };
            recordEndLine[0] = encoding.GetString(terminationRegistrationNo);
            for (int index = 0; index < tableNoOfColumn.Length; index++)
            {
                int maxByteCount = tableInfo.GetLengthMax(tableNoOfColumn[index]);
                recordEndLine[index + 1] = string.Empty.PadRight(maxByteCount, '\0');
            }
            lines.Add(recordEndLine);

            return lines;
        }

        /// <summary>
        /// コマンド形式に合わせたデータの集合を取得します。
        /// </summary>
        /// <param name="tableName">テーブルの文字列</param>
        /// <param name="checkError">
        /// エラーチェックを行う場合は true, 行わない場合は false
        /// </param>
        /// <param name="returnCode">
        /// 行区切りに使う文字
        /// </param>
        /// <param name="recordCount">
        /// レコードの数を受け取る変数
        /// </param>
        /// <returns>
        /// コマンド形式に合わせたデータの集合
        /// </returns>
        public override IList<string[]> GetCommandTabDelimitedFormatData(string tableName, bool checkError, char returnCode, out int recordCount)
        {
            // Like the fixed-length form, tab-delimited output needs printer and device
            // information and throws InvalidOperationException without them.
            List<string[]> lines = new List<string[]>();
            PrinterInfo printerInfo = this.PrinterInfo;
            InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
            Encoding encoding;
            if (printerInfo == null || inputDeviceInfo == null)
            {
                throw new InvalidOperationException();
            }
            InputDeviceTableInfo tableInfo = inputDeviceInfo.TableInfo;
            if (tableInfo == null)
            {
                throw new InvalidOperationException();
            }

            // The name is cut to 14 bytes but not padded, since the fields of this form are
            // separated rather than fixed-width.
            int tableNameLength = StringTable.OutputTableNameLengthMax;
            string tableName2 = printerInfo.TrimByte(tableName, tableNameLength, true);
            lines.Add(new string[] { tableName2 });

            List<StringTableRecord> records = new List<StringTableRecord>();
            foreach (StringTableRecord record in this.mRecords.Values)
            {
                if (record.IsEmpty)
                {
                    continue;
                }

                if (checkError && (!record.IsEnabledRegistrationNo))
                {
                    PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(typeof(StringTableRecord));
                    PropertyDescriptor descriptor = descriptors.Find("RegistrationNo", false);
                    string name = PropertyInputCheck.GetParameterName(descriptor);
                    string text = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, name);
                    throw new InvalidOperationException(text);
                }

                records.Add(record);
            }

            int max = RecordCountMax;
            if (records.Count > max)
            {
                string text = string.Format(ErrorMessage.TableRecordsTooMuch, max);
                throw new InvalidOperationException(text);
            }

            // Records are ordered by registration number, and records with equal registration
            // numbers are ordered by record number, so duplicates appear in a predictable order.
            records.Sort
            (
                delegate(StringTableRecord x, StringTableRecord y)
                {
                    int result = x.RegistrationNo - y.RegistrationNo;
                    if (result == 0)
                    {
                        result = x.RecordNo - y.RecordNo;
                    }
                    return result;
                }
            );
            recordCount = records.Count;

            int[] tableNoOfColumn;
            if (tableInfo == null)
            {
                tableNoOfColumn = new int[0];
            }
            else
            {
                tableNoOfColumn = tableInfo.GetTableNoOfColumn(LoadedTableNo);
            }

            encoding = printerInfo.Encoding;
            if (encoding == null)
            {
                encoding = Encoding.Default;
            }

            foreach (StringTableRecord record in records)
            {
                try
                {
                    if (checkError)
                    {
                        this.CheckRegistrationNo(record.RegistrationNoString, false);
                        string[] data = record.Data;
                        for (int index = 0; index < tableNoOfColumn.Length; index++)
                        {
                            string value;
                            if (index < data.Length)
                            {
                                value = data[index];
                            }
                            else
                            {
                                value = string.Empty;
                            }
                            this.CheckValue(value, tableNoOfColumn[index]);
                        }
                    }

                    // Unlike the CSV and fixed-length forms, no registration digit count is passed
                    // to the record here.
                    string[] line = record.GetCommandTabDelimitedFormatData(tableNoOfColumn, tableInfo, encoding, returnCode);
                    lines.Add(line);
                }
                catch (Exception exc)
                {
                    throw new TableFormatException(record, exc.Message, exc);
                }
            }

            return lines;
        }

        /// <summary>
        /// コマンド形式に合わせたデータの集合を取得します。
        /// </summary>
        /// <param name="tableNo">
        /// カテゴリインデックスを除いた3桁の数字
        /// </param>
        /// <param name="tableName">
        /// テーブルの文字列
        /// </param>
        /// <param name="registrationNoLength">
        /// 登録番号の文字列のバイト数の最大値
        /// </param>
        /// <param name="isEnableMasterEdit">
        /// マスタの編集機能を利用するか否か
        /// </param>
        /// <param name="checkError">
        /// エラーチェックを行う場合は true、行わない場合は false を指定します。
        /// </param>
        /// <param name="returnCode">
        /// コメント行のデータを作る場合の、行ごとの区切りに使う文字
        /// </param>
        /// <param name="recordCount">
        /// レコードの数を受け取る変数
        /// </param>
        /// <returns>
        /// コマンド形式に合わせたデータの集合
        /// </returns>
        public override string GetCommandXmlFormatData(int tableNo, string tableName, int registrationNoLength, bool isEnableMasterEdit, bool checkError, char returnCode, out int recordCount)
        {
            // The column layout is looked up by LoadedTableNo when it is positive and by the
            // tableNo argument otherwise. The tableNo argument alone selects which column is
            // written and fills the idNumber attribute.
            InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
            InputDeviceTableInfo tableInfo = inputDeviceInfo == null ? null : inputDeviceInfo.TableInfo;
            int[] tableNoOfColumn = tableInfo == null ? new int[0] : tableInfo.GetTableNoOfColumn(this.LoadedTableNo > 0 ? this.LoadedTableNo : tableNo);

            // Filtering, the registration check, the record limit and record-number ordering work
            // as in the command CSV form.
            List<StringTableRecord> records = new List<StringTableRecord>();
            foreach (StringTableRecord record in mRecords.Values)
            {
                if (record.IsEmpty)
                {
                    continue;
                }

                if (checkError && (!record.IsEnabledRegistrationNo))
                {
                    PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(typeof(StringTableRecord));
                    PropertyDescriptor descriptor = descriptors.Find("RegistrationNo", false);
                    string name = PropertyInputCheck.GetParameterName(descriptor);
                    string text = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, name);
                    throw new InvalidOperationException(text);
                }

                records.Add(record);
            }

            int max = RecordCountMax;
            if (records.Count > max)
            {
                string text = string.Format(ErrorMessage.TableRecordsTooMuch, max);
                throw new InvalidOperationException(text);
            }

            records.Sort(delegate(StringTableRecord x, StringTableRecord y) { return x.RecordNo - y.RecordNo; });
            recordCount = records.Count;

            using (MemoryStream memoryStream = new MemoryStream())
            {
                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Encoding = new UTF8Encoding(false)
                };
                using (XmlWriter writer = XmlWriter.Create(memoryStream, settings))
                {
                    writer.WriteStartDocument();

                    writer.WriteStartElement("table", "http://www.labelprinter.example/SmaPri/Table");
                    // The root element carries all table attributes. The finally blocks close the
                    // row and root elements even while an exception propagates out of the loop.
                    try
                    {
                        //属性情報をセットする
                        writer.WriteAttributeString("xml", "space", null, "preserve");

                        // The xml:space attribute keeps leading and trailing spaces in values.
                        // idNumber, name and registrationNumberLength come from the arguments, not
                        // from this table's own fields.
                        string tableColumnOfIdNumber = tableNo.ToString(CultureInfo.InvariantCulture);
                        writer.WriteAttributeString("idNumber", tableColumnOfIdNumber);
                        writer.WriteAttributeString("name", tableName);
                        string tableColumnOfRegistrationNoLength = registrationNoLength.ToString(CultureInfo.InvariantCulture);
                        writer.WriteAttributeString("registrationNumberLength", tableColumnOfRegistrationNoLength);

                        //マスタの編集機能が使える場合のみ、
                        if (inputDeviceInfo != null && inputDeviceInfo.FormatInfo.EnableMasterEdit && inputDeviceInfo.FormatInfo.EnableMasterEditOnthePrintingTerminal)
                        {
                            //属性情報をセットする
                            string editMode = isEnableMasterEdit.ToString(CultureInfo.InvariantCulture);
                            // IsEnableMasterEdit is written only when the device supports master
                            // editing on the printing terminal, and its value comes from the
                            // argument rather than from this table.
                            writer.WriteAttributeString("IsEnableMasterEdit", editMode);
                        }

                        //複数列のときは、属性情報をセットする
                        if (tableNoOfColumn.Length > 1)
                        {
                            // fieldName is written only for tables mapped to more than one column,
                            // using the device's column name for tableNo.
                            string tableColumn = tableInfo.GetColumnName(tableNo);
                            writer.WriteAttributeString("fieldName", tableColumn);
                        }

                        writer.WriteAttributeString("version", "1.3");
                        writer.WriteAttributeString("productName", Application.ProductName);
                        writer.WriteAttributeString("productVersion", Application.ProductVersion);
                        writer.WriteStartAttribute("creationTime");
                        // The creation time is local time with fractions of a second dropped, so a
                        // clock reading of 10:15:30.789 is written as 10:15:30.
                        DateTime now = DateTime.Now;
                        TimeSpan timeWithoutNormalSecond = new TimeSpan(now.Hour, now.Minute, now.Second);
                        DateTime dateWithoutNormalSecond = now.Date.Add(timeWithoutNormalSecond);
                        writer.WriteValue(dateWithoutNormalSecond);
                        writer.WriteEndAttribute();

                        //指定テーブルが格納されている列番号を探す
                        int dataColumnIndex = -1;
                        // The loop does not stop at the first match, so if tableNo occurs more
                        // than once in the mapping the last column wins. With no match the index
                        // stays -1 and every row's value is written empty.
                        for (int index = 0; index < tableNoOfColumn.Length; index++)
                        {
                            if (tableNoOfColumn[index] == tableNo)
                            {
                                dataColumnIndex = index;
                            }
                        }

                        //データをセットする
                        foreach (StringTableRecord record in records)
                        {
                            try
                            {
                                string[] data = record.Data;

                                string value;
                                if (0 <= dataColumnIndex && dataColumnIndex < data.Length)
                                {
                                    value = data[dataColumnIndex];
                                }
                                else
                                {
                                    value = string.Empty;
                                }
                                
                                // Column validation only runs when the column was found. The
                                // registration number is checked either way.
                                if (checkError)
                                {
                                    this.CheckRegistrationNo(record.RegistrationNoString, false);
                                    if (dataColumnIndex >= 0)
                                    {
                                        this.CheckValue(value, tableNoOfColumn[dataColumnIndex]);
                                    }
                                }

                                // Each row element holds the record's registration number and the
                                // single value of the selected column.
                                writer.WriteStartElement("row");
                                try
                                {
                                    //登録番号を登録
                                    writer.WriteStartElement("registrationNumber");
                                    writer.WriteValue(record.RegistrationNo);
                                    writer.WriteEndElement();

                                    //データを詰め込む
                                    writer.WriteElementString("value", value);
                                }
                                finally
                                {
                                    writer.WriteEndElement();
                                }
                            }
                            catch (Exception exc)
                            {
                                throw new TableFormatException(record, exc.Message, exc);
                            }
                        }
                    }
                    finally
                    {
                        writer.WriteEndElement();
                    }
                    // The writer is closed before the buffer is read, so all output is flushed.
                    // The bytes are UTF-8 without a byte-order mark and are returned decoded into
                    // a string.
                    writer.Close();
                }
                return Encoding.UTF8.GetString(memoryStream.ToArray());
            }
        }

        /// <summary>
        /// エクスポートに使うデータを取得します。
        /// </summary>
        /// <param name="encoding">
        /// エクスポート先のテキストファイルのエンコード方式
        /// </param>
        /// <returns>
        /// エクスポートに使うデータ
        /// </returns>
        /// CSV形式にするためにライブラリのGetCommandTabDelimitedFormatDataメソッドを使用しています。
        /// 登録番号が正常でないや、登録しているデータの長さがマスタの最大値を超えていそう、
        /// 何をエクスポートすればよいかわからないですが、適当に変換しています。
        public override IList<string[]> GetExportFormatData(Encoding encoding)
        {
            // Export rows have no header. They include every non-empty record, including ones with
            // invalid registration numbers, sorted by record number and rendered in the
            // tab-delimited record form with a newline as line separator. Export picks the actual
            // field separator when writing.
            List<string[]> lines = new List<string[]>();

            //テーブル行を作る
            InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
            if (inputDeviceInfo == null)
            {
                throw new InvalidOperationException();
            }
            InputDeviceTableInfo tableInfo = inputDeviceInfo.TableInfo;
            if (tableInfo == null)
            {
                throw new InvalidOperationException();
            }

            List<StringTableRecord> records = new List<StringTableRecord>();
            foreach (StringTableRecord record in mRecords.Values)
            {
                if (record.IsEmpty)
                {
                    continue;
                }

                records.Add(record);
            }

            records.Sort(delegate(StringTableRecord x, StringTableRecord y) { return x.RecordNo - y.RecordNo; });

            int[] tableNoOfColumn;
            if (tableInfo == null)
            {
                tableNoOfColumn = new int[0];
            }
            else
            {
                tableNoOfColumn = tableInfo.GetTableNoOfColumn(LoadedTableNo);
            }

            foreach (StringTableRecord record in records)
            {
                try
                {
                    string[] line = record.GetCommandTabDelimitedFormatData(tableNoOfColumn, inputDeviceInfo.TableInfo, encoding, '\n');
                    lines.Add(line);
                }
                catch (Exception exc)
                {
                    throw new TableFormatException(record, exc.Message, exc);
                }
            }

            return lines;
        }

        /// <summary>
        /// 印刷端末を変更します。
        /// </summary>
        /// <param name="newDeviceInfo">
        /// 変更先で選択した印刷端末のデバイス固有情報
        /// </param>
        /// <returns>
        /// 印刷端末の変更に伴うメッセージの集合
        /// </returns>
        /// <remarks>
        /// ユーザはあとから、
        /// 削除した情報を復活させることはできないので注意してください。
        /// </remarks>
        public override OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
        {
            // The old device is rebuilt from the stored printer number and device type. The old
            // and new table definitions are compared before any data is changed.
            OperationMessageCollection messages = new OperationMessageCollection();

            //テーブル番号
            int oldDataColumn;
            int newDataColumn;
            DeviceInfo oldDeviceInfo = DeviceInfo.GetDeviceInfo(mLoadedPrinterNo, mLoadedInputDeviceType);
            InputDeviceTableInfo oldTableInfo = oldDeviceInfo.InputDeviceInfo.TableInfo;
            InputDeviceTableInfo newTableInfo = newDeviceInfo.InputDeviceInfo.TableInfo;

            int tableNo = mLoadedTableNo;
            // When the two devices differ in the table-expansion flag, and the project belongs to
            // another application of one specific tool type, the old table number is converted
            // with ConvertTableNumber before the old user table is looked up. The new device is
            // always looked up with the stored number.
            if (oldDeviceInfo.InputDeviceInfo.ExtendedCommandInfo.IsTableExpansion99 != newDeviceInfo.InputDeviceInfo.ExtendedCommandInfo.IsTableExpansion99)
            {
                //他のアプリケーションのテーブル番号を変換する
                PathUtils pathUtils = PathUtils.GetInstanceForProject(ProjectFinder.Project);
                if (ProjectFinder.IsBelongingToOtherApp && pathUtils.ToolType == ToolTypes.Lite7sPrinter)
                {
                    tableNo = StringTable.ConvertTableNumber(mLoadedTableNo, oldDeviceInfo.InputDeviceInfo.ExtendedCommandInfo.IsTableExpansion99);
                }
            }

            InputDeviceUserTableInfo oldUserTable = oldTableInfo.GetUserTable(tableNo);
            InputDeviceUserTableInfo newUserTable = newTableInfo.GetUserTable(mLoadedTableNo);

            // A table without a user definition counts as one column. Different column counts on
            // the old and new device throw before anything changes, so a refused switch leaves
            // data and printer settings as they were.
            if (oldUserTable == null)
            {
                oldDataColumn = 1;
            }
            else
            {
                oldDataColumn = oldUserTable.TableColumns.Count;
            }

            if (newUserTable == null)
            {
                newDataColumn = 1;
            }
            else
            {
                newDataColumn = newUserTable.TableColumns.Count;
            }

            if (oldDataColumn != newDataColumn)
            {
                throw new InvalidOperationException(ErrorMessage.NotSupportedTable);
            }

            // These are the table numbers whose byte limits apply, one per column: the columns of
            // the new user table, or only this table's number when there is no user table.
            List<int> tableNumbers = new List<int>();
            if (newUserTable == null)
            {
                tableNumbers.Add(mLoadedTableNo);
            }
            else
            {
                foreach (InputDeviceTableColumnInfo tableColumn in newUserTable.TableColumns)
                {
                    tableNumbers.Add(tableColumn.No);
                }
            }

            //文字数を一括で短くする
            for (int index = 0; index < tableNumbers.Count; index++)
            {
                // Each record's value in the column is cut to the new device's byte limit with the
                // new printer's byte trimming. A record whose Data is too short is first extended
                // with an empty value. These edits bypass the undo manager and do not themselves
                // set mIsChanged.
                int maxByteCount = newTableInfo.GetLengthMax(tableNumbers[index]);
                foreach (StringTableRecord record in this.mRecords.Values)
                {
                    string[] data = record.Data;
                    if (data.Length <= index)
                    {
                        string[] expansionData = new string[index + 1];
                        Array.Copy(data, expansionData, data.Length);
                        expansionData[index] = string.Empty;
                        data = expansionData;
                    }
                    data[index] = newDeviceInfo.PrinterInfo.TrimByte(data[index], maxByteCount, true);
                    record.Data = data;
                }
            }

            //印刷端末を変更する
            mLoadedPrinterNo = newDeviceInfo.PrinterInfo.No;
            mLoadedInputDeviceType = newDeviceInfo.InputDeviceInfo.DeviceTypeString;

            //戻り値を作る
            OperationMessageCollection infoMessages = base.ChangePrinter(newDeviceInfo);
            // The stored printer and device type now describe the new device. Messages from the
            // base class's own printer change are merged into the result; this method adds no
            // messages of its own.
            if (infoMessages != null)
            {
                messages.AddRange(infoMessages);
            }
            
            return messages;
        }

        /// <summary>
        /// 指定された文字列でストリングテーブルを読み込みます。
        /// </summary>
        /// <param name="relativePath">
        /// プロジェクトフォルダからの相対パス
        /// </param>
        /// <param name="projectFinder">
        /// プロジェクトフォルダを検索するインスタンス
        /// </param>
        /// <returns>
        /// 新しいインスタンスを返します。
        /// </returns>
        public static StringTable Load(string relativePath, ProjectItemFinder projectFinder)
        {
            try
            {
                // A file whose extension differs from the string-table extension expected for this
                // project, preset or not, is treated as belonging to another application, and that
                // changes the table-number conversion in LoadData. A missing file is rethrown as
                // FileNotFoundException with the application's message.
                string extension = Path.GetExtension(relativePath);

                //対象プロジェクトが他のアプリケーションのフォルダ内かどうかを調べる
                //※インストール時のパス情報を読み込む情報で判断する
                PathUtils pathUtils = PathUtils.Default;
                bool isBelongingToOtherApp = (string.Compare(extension, pathUtils.StringTableExtension(projectFinder.IsPresetTableProject), StringComparison.OrdinalIgnoreCase) != 0);

                return new StringTable(DelimiterTypes.Comma, relativePath, projectFinder, projectFinder.ProjectArchive, isBelongingToOtherApp);
            }
            catch (FileNotFoundException exc)
            {
                throw new FileNotFoundException(ErrorMessage.FileNotFound, exc);
            }
        }

        /// <summary>
        /// 指定されたストリームからストリングテーブルを読み込みます。
        /// </summary>
        /// <param name="stream">
        /// ストリーム
        /// </param>
        /// <param name="projectFinder">
        /// プロジェクトフォルダを検索するインスタンス
        /// </param>
        /// <returns>
        /// 新しいインスタンスを返します。
        /// </returns>
        public static StringTable Load(Stream stream, ProjectItemFinder projectFinder)
        {
            // Content read from a stream is always treated as this application's own table.
            return new StringTable(DelimiterTypes.Comma, stream, projectFinder, false);
        }

        /// <summary>
        /// 指定された文字列で外部ファイルからストリングテーブルを読み込みます。
        /// </summary>
        /// <param name="filePath">
        /// ファイルパス
        /// </param>
        /// <param name="projectFinder">
        /// プロジェクトフォルダを検索するインスタンス
        /// </param>
        /// <returns>
        /// 新しいインスタンスを返します。
        /// 対象外の拡張子の場合等は例外を送出します。
        /// </returns>
        public static StringTable LoadFile(string filePath, ProjectItemFinder projectFinder)
        {
            try
            {
                string extension = Path.GetExtension(filePath);

                //対象プロジェクトが他のアプリケーションのフォルダ内かどうかを調べる
                //※インストール時のパス情報を読み込む情報で判断する
                PathUtils pathUtils = PathUtils.Default;
                bool isBelongingToOtherApp = (string.Compare(extension, pathUtils.StringTableExtension(false), StringComparison.OrdinalIgnoreCase) != 0);
                // The result is false when the extension matches either the preset or the
                // non-preset extension.
                isBelongingToOtherApp = (string.Compare(extension, pathUtils.StringTableExtension(true), StringComparison.OrdinalIgnoreCase) == 0) ? false : isBelongingToOtherApp;

                // No archive is passed, so the path is opened directly from disk and the resulting
                // table keeps an empty relative path.
                return new StringTable(DelimiterTypes.Comma, filePath, projectFinder, null, isBelongingToOtherApp);
            }
            catch (FileNotFoundException exc)
            {
                throw new FileNotFoundException(ErrorMessage.FileNotFound, exc);
            }
        }

        /// <summary>
        /// 指定されたレコード番号のインスタンスを取得します。
        /// なければインスタンスを生成して登録し、インスタンスを取得します。
        /// </summary>
        /// <param name="recordNo">
        /// レコード番号
        /// </param>
        /// <returns>
        /// 新しいインスタンスを返します。
        /// </returns>
        public StringTableRecord GetRecord(int recordNo)
        {
            StringTableRecord tableRecord;

            // A missing record is created and inserted straight into the dictionary, outside the
            // undo manager and without marking the table changed. Asking for an unused number
            // therefore leaves an empty record behind.
            if (mRecords.ContainsKey(recordNo))
            {
                tableRecord = mRecords[recordNo];
            }
            else
            {
                tableRecord = new StringTableRecord(recordNo);
                mRecords[recordNo] = tableRecord;
            }

            return tableRecord;
        }

        /// <summary>
        /// ストリングテーブルのレコードの集合を取得します。
        /// </summary>
        /// <remarks>
        /// キー : レコード番号
        /// 値   : ストリングテーブルレコード
        /// </remarks>
        /// <returns>
        /// ストリングテーブルのレコードの集合
        /// </returns>
        public Dictionary<int, StringTableRecord> GetRecords()
        {
            // Returns the live dictionary, not a copy. Changes made through it bypass the undo
            // history and the table's own changed flag.
            return this.mRecords;
        }

        /// <summary>
        /// テーブルレコードを設定します。
        /// </summary>
        /// <param name="record">
        /// 保持しているストリングテーブルレコードと入れ替える目的のストリングテーブルレコード
        /// </param>
        /// <param name="selectedCell">
        /// 選択されていたセル
        /// </param>
        /// <param name="newSortState">
        /// 操作後のソートの状態
        /// </param>
        /// <param name="oldSortState">
        /// 操作前のソートの状態
        /// </param>
        public void SetRecord(StringTableRecord record, DataGridViewCell selectedCell, DataGridViewSortState oldSortState, DataGridViewSortState newSortState)
        {
            // Each edit follows the same pattern: start a transaction, run commands that change
            // mRecords, mark the table changed when a command reports a change, attach the grid
            // selection and sort states, then commit. The commit sits in finally, so it happens
            // even when a command throws.
            StringTableUndoManager manager = UndoManager;
            StringTableUndoTransaction transaction = manager.StartTransaction();
            try
            {
                // レコードを置き換える
                StringTableSetRecordCommand command = new StringTableSetRecordCommand(mRecords, record);
                // ExecuteCommand's result decides whether anything changed. A command that changed
                // nothing leaves mIsChanged as it was.
                bool result = transaction.ExecuteCommand(command);
                if (result)
                {
                    mIsChanged = true;
                }
                // Undo and Redo return this transaction, so its stored selection and sort states
                // are available to the caller after the operation is reverted or repeated.
                transaction.SelectedCell = selectedCell;
                transaction.OldSortState = oldSortState;
                transaction.NewSortState = newSortState;
            }
            finally
            {
                manager.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// 複数のテーブルレコードを設定します。
        /// </summary>
        /// <param name="records">
        /// 保持している複数のストリングテーブルレコードと入れ替える目的の複数のストリングテーブルレコード
        /// </param>
        /// <param name="selectedRows">
        /// 選択されていた行
        /// </param>
        /// <param name="newSortState">
        /// 操作後のソートの状態
        /// </param>
        /// <param name="oldSortState">
        /// 操作前のソートの状態
        /// </param>
        public void SetRecord(IList<StringTableRecord> records, IList<DataGridViewRow> selectedRows, DataGridViewSortState oldSortState, DataGridViewSortState newSortState)
        {
            // All records are replaced inside one transaction, so one undo reverts the whole
            // batch.
            StringTableUndoManager manager = UndoManager;
            StringTableUndoTransaction transaction = manager.StartTransaction();
            try
            {
                //レコードを置き換える
                foreach (StringTableRecord record in records)
                {
                    StringTableSetRecordCommand command = new StringTableSetRecordCommand(this.mRecords, record);
                    bool result = transaction.ExecuteCommand(command);
                    if (result)
                    {
                        mIsChanged = true;
                    }
                }
                transaction.SelectedRows = selectedRows;
                transaction.OldSortState = oldSortState;
                transaction.NewSortState = newSortState;
            }
            finally
            {
                manager.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// テーブルレコードを挿入します。
        /// </summary>
        /// <param name="records">
        /// 保持している複数のストリングテーブルレコードと入れ替える目的の複数のストリングテーブルレコード
        /// </param>
        /// <param name="selectedRows">
        /// 選択されていた行
        /// </param>
        /// <param name="oldSortState">
        /// 操作前のソートの状態
        /// </param>
        /// <param name="newSortState">
        /// 操作後のソートの状態
        /// </param>
        public void InsertRecords(IList<StringTableRecord> records, IList<DataGridViewRow> selectedRows, DataGridViewSortState oldSortState, DataGridViewSortState newSortState)
        {
            StringTableUndoManager manager = UndoManager;
            StringTableUndoTransaction transaction = manager.StartTransaction();
            try
            {
                // Insertion runs as a single command over the whole list, while SetRecord and
                // DeleteRecords run one command per record.
                StringTableInsertRecordsCommand command = new StringTableInsertRecordsCommand(mRecords, records);
                bool result = transaction.ExecuteCommand(command);
                if (result)
                {
                    mIsChanged = true;
                }
                transaction.SelectedRows = selectedRows;
                transaction.OldSortState = oldSortState;
                transaction.NewSortState = newSortState;
            }
            finally
            {
                manager.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// テーブルレコードを削除します。
        /// </summary>
        /// <param name="records">
        /// 削除するストリングテーブルレコードの集合
        /// </param>
        /// <param name="selectedRows">
        /// 選択されていた行
        /// </param>
        /// <param name="oldSortState">
        /// 操作前のソートの状態
        /// </param>
        /// <param name="newSortState">
        /// 操作後のソートの状態
        /// </param>
        public void DeleteRecords(IList<StringTableRecord> records, IList<DataGridViewRow> selectedRows, DataGridViewSortState oldSortState, DataGridViewSortState newSortState)
        {
            StringTableUndoManager manager = UndoManager;
            StringTableUndoTransaction transaction = manager.StartTransaction();
            try
            {
                // レコードを削除する
                foreach (StringTableRecord record in records)
                {
                    StringTableDeleteRecordCommand command = new StringTableDeleteRecordCommand(mRecords, record);
                    bool result = transaction.ExecuteCommand(command);
                    if (result)
                    {
                        mIsChanged = true;
                    }
                }
                transaction.SelectedRows = selectedRows;
                transaction.OldSortState = oldSortState;
                transaction.NewSortState = newSortState;
            }
            finally
            {
                manager.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// テーブルレコードを削除します。
        /// </summary>
        /// <param name="records">
        /// 削除するストリングテーブルレコードの集合
        /// </param>
        /// <param name="selectedRows">
        /// 選択されていた行
        /// </param>
        public void RemoveRecords(IList<StringTableRecord> records, IList<DataGridViewRow> selectedRows)
        {
            StringTableUndoManager manager = UndoManager;
            StringTableUndoTransaction transaction = manager.StartTransaction();
            try
            {
                // RemoveRecords stores only the selected rows in the transaction, with no sort
                // states, unlike the other edit methods.
                StringTableRemoveRecordsCommand command = new StringTableRemoveRecordsCommand(mRecords, records);
                bool result = transaction.ExecuteCommand(command);
                if (result)
                {
                    mIsChanged = true;
                }
                transaction.SelectedRows = selectedRows;
            }
            finally
            {
                manager.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// テーブルレコードをクリアします。
        /// </summary>
        /// <param name="records">
        /// クリアするストリングテーブルレコードの集合
        /// </param>
        /// <param name="selectedRows">
        /// 選択されていた行
        /// </param>
        /// <param name="newSortState">
        /// 操作後のソートの状態
        /// </param>
        /// <param name="oldSortState">
        /// 操作前のソートの状態
        /// </param>
        public void ClearRecords(IList<StringTableRecord> records, IList<DataGridViewRow> selectedRows, DataGridViewSortState oldSortState, DataGridViewSortState newSortState)
        {
            StringTableUndoManager manager = UndoManager;
            StringTableUndoTransaction transaction = manager.StartTransaction();
            try
            {
                // Clearing uses the same per-record delete command as DeleteRecords, all within
                // one transaction.
                foreach (StringTableRecord record in records)
                {
                    StringTableDeleteRecordCommand command = new StringTableDeleteRecordCommand(mRecords, record);
                    bool result = transaction.ExecuteCommand(command);
                    if (result)
                    {
                        mIsChanged = true;
                    }
                }
                transaction.SelectedRows = selectedRows;
                transaction.OldSortState = oldSortState;
                transaction.NewSortState = newSortState;
            }
            finally
            {
                manager.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// テーブルレコードをソートします。
        /// </summary>
        /// <param name="sortTarget">
        /// ソートするテーブルレコードの列
        /// </param>
        /// <param name="sortOrder">ソートの方向</param>
        /// <param name="selectedCell">
        /// 選択されていたセル
        /// </param>
        /// <param name="newSortState">
        /// 操作後のソートの状態
        /// </param>
        /// <param name="oldSortState">
        /// 操作前のソートの状態
        /// </param>
        public void Sort(SortTarget sortTarget, SortOrder sortOrder, DataGridViewCell selectedCell, DataGridViewSortState oldSortState, DataGridViewSortState newSortState)
        {
            //既存のレコードを複製して並べ替える
            List<StringTableRecord> recordList = new List<StringTableRecord>();
            // Empty records are dropped before sorting, so a sort also removes blank rows from the
            // table.
            foreach (StringTableRecord record in mRecords.Values)
            {
                //空はチェック対象にしない
                if (!record.IsEmpty)
                {
                    recordList.Add(record);
                }
            }

            //指定された方向に並び変える
            StringTableRecordComparer comparer = new StringTableRecordComparer(sortTarget, sortOrder);
            recordList.Sort(comparer);

            //行番号を振り直したレコードを作る
            List<StringTableRecord> newRecordList = new List<StringTableRecord>();
            int count = recordList.Count;
            // Sorted records are copied into new instances numbered from 1 in sorted order.
            // Records 2 holding B and 5 holding A, sorted ascending by data, become record 1
            // holding A and record 2 holding B.
            for (int index = 0; index < count; index++)
            {
                StringTableRecord record = recordList[index];
                StringTableRecord newInstance = new StringTableRecord(index + 1, record);
                newRecordList.Add(newInstance);
            }

            StringTableUndoManager manager = UndoManager;
            StringTableUndoTransaction transaction = manager.StartTransaction();
            try
            {
                // レコード一覧を空にする
                foreach (StringTableRecord record in mRecords.Values.ToArray())
                {
                    // The values are copied to an array first, because each delete command changes
                    // mRecords while the loop runs. Every old record, empty ones included, is
                    // deleted before the renumbered records are set, all in one transaction, so
                    // one undo restores the previous order.
                    StringTableDeleteRecordCommand command = new StringTableDeleteRecordCommand(mRecords, record);
                    bool result = transaction.ExecuteCommand(command);
                    if (result)
                    {
                        mIsChanged = true;
                    }
                }

                // ソート後のレコード一覧を新しく登録する
                foreach (StringTableRecord record in newRecordList)
                {
                    StringTableSetRecordCommand command = new StringTableSetRecordCommand(mRecords, record);
                    bool result = transaction.ExecuteCommand(command);
                    if (result)
                    {
                        mIsChanged = true;
                    }
                }

                transaction.SelectedCell = selectedCell;
                transaction.OldSortState = oldSortState;
                transaction.NewSortState = newSortState;
            }
            finally
            {
                manager.CommitTransaction(transaction);
            }
        }

        #endregion

        #region インポート・エクスポート
        /// <summary>
        /// テーブルをファイルにエクスポートします。
        /// </summary>
        /// <param name="filePath">
        /// エクスポート先のファイルの名前
        /// </param>
        /// <param name="tableName">
        /// テーブル名
        /// </param>
        public void Export(string filePath, string tableName)
        {
            bool quotationMark;
            Encoding encoding;
            IList<string[]> lines;

            // A file of the string-table type is written in the internal layout with its header
            // row, as UTF-16 and unquoted. Any other file gets the headerless export rows in the
            // system default encoding with quoting enabled.
            PathUtils.FileTypes fileType = PathUtils.Default.GetReadableFileType(filePath);
            if (fileType == PathUtils.FileTypes.StringTable)
            {
                quotationMark = false;
                encoding = Encoding.Unicode;
                lines = GetInternalFormatData(tableName);
            }
            else
            {
                quotationMark = true;
                encoding = Encoding.Default;
                lines = GetExportFormatData(encoding);
            }

            using (TextFieldWriter writer = new TextFieldWriter(filePath, encoding))
            {
                string extension = Path.GetExtension(filePath);
                // Comma separation is used for string-table files and for files ending in .csv,
                // compared without regard to case. Every other extension gets tabs.
                if (fileType == PathUtils.FileTypes.StringTable || string.Compare(extension, ".csv", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    writer.Delimiter = DelimiterTypeConverter.ConvertToString(DelimiterTypes.Comma, quotationMark);
                }
                else
                {
                    writer.Delimiter = DelimiterTypeConverter.ConvertToString(DelimiterTypes.Tab, quotationMark);
                }
                writer.LineBreak = true;
                writer.WriteFields(lines);
            }
        }

        /// <summary>
        /// テーブルを指定されたファイルにインポートします。
        /// </summary>
        /// <param name="filePath">
        /// インポート元のファイルの名前
        /// </param>
        /// <param name="existingDataHandling">
        /// 既存のデータを残すか否か
        /// </param>
        /// <param name="selectedCell">
        /// 選択されていたセル
        /// </param>
        /// <param name="newSortState">
        /// 操作後のソートの状態
        /// </param>
        /// <param name="oldSortState">
        /// 操作前のソートの状態
        /// </param>
        /// <returns>
        /// 取り込まれていない項目一覧
        /// </returns>
        public TableImportException Import(string filePath, ExistingDataHandlingType existingDataHandling, DataGridViewCell selectedCell, DataGridViewSortState oldSortState, DataGridViewSortState newSortState)
        {
            // The whole import, including the per-record imports it triggers, runs inside one
            // outer transaction. The transaction is committed in finally with the selection and
            // sort states attached, even when reading fails.
            IList<TableImportException> allExceptions = new List<TableImportException>();
            StringTableUndoManager manager = UndoManager;
            StringTableUndoTransaction transaction = manager.StartTransaction();
            try
            {
                //ファイルの種別を判別する
                DelimiterTypes delimiterType = DelimiterTypes.Comma;
                bool quotationMark = false;
                Encoding encoding = Encoding.Unicode;
                FileType fileType = FileType.Export;

                PathUtils.FileTypes readableFileType = PathUtils.Default.GetReadableFileType(filePath);
                // A string-table file is read in the project's own layout: UTF-16,
                // comma-separated, unquoted, with a header. Any other file is read in the system
                // default encoding with quoting, using commas for .csv and tabs otherwise, and its
                // kind is then guessed from a sample.
                if (readableFileType == PathUtils.FileTypes.StringTable)
                {
                    delimiterType = DelimiterTypes.Comma;
                    quotationMark = false;
                    encoding = Encoding.Unicode;
                    fileType = FileType.Project;
                }
                else
                {
                    string extension = Path.GetExtension(filePath);
                    if (string.Compare(extension, ".csv", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        delimiterType = DelimiterTypes.Comma;
                    }
                    else
                    {
                        delimiterType = DelimiterTypes.Tab;
                    }
                    quotationMark = true;
                    encoding = Encoding.Default;

                    //テンプレートを取得する
                    StringTable templateTable = new StringTable(LoadedTableNo, ProjectFinder);
                    StringTableRecord templateRecord = new StringTableRecord(1);
                    templateRecord.RegistrationNoString = "0";
                    templateTable.SetRecord(templateRecord, null, null, null);
                    int templateSkipLines;
                    IList<string[]> templateLines = templateTable.GetCommandCsvFormatData(string.Empty, false, '\n', out templateSkipLines);

                    IList<string[]> sampleLines = new List<string[]>();
                    using (TextFieldParser parser = new TextFieldParser(filePath, encoding))
                    {
                        parser.TrimWhiteSpace = false;
                        parser.TextFieldType = FieldType.Delimited;
                        string delimiters = DelimiterTypeConverter.ConvertToString(delimiterType, quotationMark);
                        parser.SetDelimiters(delimiters);
                        // Only the first two rows are read as a sample. A parse error in them
                        // aborts with FailedToLoadFile.
                        while (!parser.EndOfData && (sampleLines.Count < 2))
                        {
                            try
                            {
                                string[] fields = parser.ReadFields();
                                sampleLines.Add(fields);
                            }
                            catch (Exception)
                            {
                                throw new ArgumentException(ErrorMessage.FailedToLoadFile);
                            }
                        }
                    }
                    fileType = FileType.Export;
                    // The file counts as command format when its first row has as many fields as
                    // the template header, unless both have a second row and those rows differ in
                    // field count. Anything else is read as plain export rows. A three-field first
                    // row followed by a record row of matching width is read as command format,
                    // with the header skipped.
                    if ((templateLines.Count >= 1) && (sampleLines.Count >= 1) && (templateLines[0].Length == sampleLines[0].Length))
                    {
                        fileType = FileType.Skpl;
                    }
                    if ((fileType == FileType.Skpl) && (templateLines.Count >= 2) && (sampleLines.Count >= 2) && (templateLines[1].Length != sampleLines[1].Length))
                    {
                        fileType = FileType.Export;
                    }
                }

                using (TextFieldParser parser = new TextFieldParser(filePath, encoding))
                {
                    parser.TrimWhiteSpace = false;
                    parser.TextFieldType = FieldType.Delimited;
                    string delimiters = DelimiterTypeConverter.ConvertToString(delimiterType, quotationMark);
                    parser.SetDelimiters(delimiters);
                    // Project and command formats start with a header row that holds no record, so
                    // it is skipped. Export files have no header.
                    if (fileType != FileType.Export)
                    {
                        //ヘッダを読み飛ばす
                        parser.ReadFields();
                    }

                    try
                    {
                        List<StringTableRecord> records = new List<StringTableRecord>();
                        while (!parser.EndOfData)
                        {
                            string[] fields = parser.ReadFields();
                            // The running count numbers each new row by position, so the first
                            // data row becomes record 1 in the export and command formats.
                            StringTableRecord record = CreateTableRecord(records.Count, fields, fileType);
                            records.Add(record);
                        }
                        // Any failure while parsing or importing is reported as ArgumentException
                        // with FailedToLoadFile, with the original exception kept as the inner
                        // exception.
                        allExceptions = Import(records, existingDataHandling);
                    }
                    catch (Exception exc)
                    {
                        throw new ArgumentException(ErrorMessage.FailedToLoadFile, exc);
                    }
                }
            }
            finally
            {
                transaction.SelectedCell = selectedCell;
                transaction.OldSortState = oldSortState;
                transaction.NewSortState = newSortState;
                manager.CommitTransaction(transaction);
            }

            TableImportException exception;
            // The warnings are merged into one result: null when there are none, the single
            // warning as is, or a new container holding all of them.
            if (allExceptions.Count <= 0)
            {
                exception = null;
            }
            else if (allExceptions.Count == 1)
            {
                exception = allExceptions[0];
            }
            else
            {
                exception = new TableImportException();
                foreach (TableImportException exc in allExceptions)
                {
                    exception.Add(exc);
                }
            }

            return exception;
        }

        /// <summary>
        /// 読み込んだレコードの集合をテーブルに取り込みます。
        /// </summary>
        /// <param name="importedRecords">
        /// インポートするレコードのデータ
        /// </param>
        /// <param name="existingDataHandling">
        /// 既存のデータの扱い
        /// </param>
        /// <returns>
        /// 取り込まれていない項目一覧
        /// </returns>
        private IList<TableImportException> Import(ICollection<StringTableRecord> importedRecords, ExistingDataHandlingType existingDataHandling)
        {
            // Matches imported records to existing ones by registration number. Matched records
            // are updated when their data differs, unmatched records are appended after the last
            // non-empty record, and the warnings from the per-record import are gathered and
            // returned.
            List<TableImportException> allExceptions = new List<TableImportException>();

            StringTableUndoManager manager = UndoManager;
            StringTableUndoTransaction transaction = manager.StartTransaction();
            try
            {
                // Replace mode first removes every existing record, so everything imported
                // afterwards is treated as new.
                if (existingDataHandling == ExistingDataHandlingType.Replace)
                {
                    // すべてのレコードを削除する
                    StringTableRemoveRecordsCommand removeAllCommand = new StringTableRemoveRecordsCommand(mRecords, mRecords.Values);
                    bool result = transaction.ExecuteCommand(removeAllCommand);
                    if (result)
                    {
                        mIsChanged = true;
                    }
                }
                // すでに登録済みのレコードを調べる
                IDictionary<int, StringTableRecord> alreadyRecords = this.GetValidTableRecord(this.mRecords.Values);
                // Only registration numbers that occur exactly once are used for matching, on both
                // the existing and the imported side. A number used twice on either side never
                // matches, so the imported records carrying it are added as new.
                IDictionary<int, StringTableRecord> importRecords = this.GetValidTableRecord(importedRecords);
                // The inverse map lets each imported record look up the registration number it was
                // collected under.
                Dictionary<StringTableRecord, int> inverseImportRecords = new Dictionary<StringTableRecord, int>();
                foreach (int registrationNo in importRecords.Keys)
                {
                    StringTableRecord importRecord = importRecords[registrationNo];
                    inverseImportRecords[importRecord] = registrationNo;
                }

                //空でない最大の行番号を調べる
                int maximumRecordNo = 0;
                // This walks down from the highest record number to the last non-empty record, and
                // new imports are numbered after it. With non-empty records up to 4, two new
                // imports become 5 and 6. GetRecord inserts an empty record for every missing
                // number the walk visits.
                for (int recordNo = this.MaxRecordNo; recordNo > 0; recordNo--)
                {
                    StringTableRecord record = this.GetRecord(recordNo);
                    if (!record.IsEmpty)
                    {
                        maximumRecordNo = record.RecordNo;
                        break;
                    }
                }

                // レコードを挿入する
                bool isNew = false;
                foreach (StringTableRecord importRecord in importedRecords)
                {
                    StringTableRecord alreadyRecord;
                    if (inverseImportRecords.ContainsKey(importRecord))
                    {
                        int index = inverseImportRecords[importRecord];
                        if (alreadyRecords.ContainsKey(index))
                        {
                            alreadyRecord = alreadyRecords[index];
                        }
                        else
                        {
                            alreadyRecord = null;
                        }
                    }
                    else
                    {
                        alreadyRecord = null;
                    }

                    StringTableRecord recordAfterImporting;
                    // An unmatched record gets the next free number after the last non-empty
                    // record, and the table is flagged as having new data for the Update cleanup.
                    if (alreadyRecord == null)
                    {
                        //新規登録
                        maximumRecordNo++;
                        recordAfterImporting = new StringTableRecord(maximumRecordNo, importRecord);
                        isNew = true;
                    }
                    else
                    {
                        // インポート前のデータと等しいかどうか比較する
                        string[] importData = importRecord.Data;
                        string[] existData = alreadyRecord.Data;
                        bool isEqual;
                        // Data counts as equal only when both arrays have the same length and the
                        // same value at every position. An unchanged record is skipped and
                        // produces no warning; a changed one keeps the existing record number and
                        // takes the imported data.
                        if (importData.Length == existData.Length)
                        {
                            isEqual = true;
                            for (int dataIndex = 0; dataIndex < importData.Length; dataIndex++)
                            {
                                if (importData[dataIndex] != existData[dataIndex])
                                {
                                    isEqual = false;
                                }
                            }
                        }
                        else
                        {
                            isEqual = false;
                        }

                        if (isEqual)
                        {
                            recordAfterImporting = null;
                        }
                        else
                        {
                            //置換え
                            recordAfterImporting = new StringTableRecord(alreadyRecord.RecordNo, importRecord);
                        }
                    }

                    // Only new or changed records go through the per-record import, which
                    // validates and stores each one and may return a warning.
                    if (recordAfterImporting != null)
                    {
                        //取り込む
                        TableImportException exception = this.Import(recordAfterImporting);
                        if (exception != null)
                        {
                            allExceptions.Add(exception);
                        }
                    }
                }

                // In Update mode, once anything was added, every empty record is removed in the
                // same transaction, so gaps left in the table disappear.
                if (existingDataHandling == ExistingDataHandlingType.Update)
                {
                    if (isNew)
                    {
                        // 空のレコードをすべて削除する
                        ICollection<StringTableRecord> emptyRecords = new List<StringTableRecord>();
                        foreach (StringTableRecord record in mRecords.Values)
                        {
                            if (record.IsEmpty)
                            {
                                emptyRecords.Add(record);
                            }
                        }
                        StringTableRemoveRecordsCommand removeRecordsCommand = new StringTableRemoveRecordsCommand(mRecords, emptyRecords);
                        bool journalResult = transaction.ExecuteCommand(removeRecordsCommand);
                        if (journalResult)
                        {
                            mIsChanged = true;
                        }
                    }
                }
            }
            finally
            {
                manager.CommitTransaction(transaction);
            }

            return allExceptions;
        }

        /// <summary>
        /// ストリングテーブルのファイルから値を読み込み、
        /// プロジェクトクラスにストリングテーブルの値を登録します。
        /// </summary>
        /// <param name="record">
        /// インポート対象のストリングテーブルレコード
        /// </param>
        /// <remarks>
        /// 文字列を整形してインストールに使えるように変更します。
        /// </remarks>
        private TableImportException Import(StringTableRecord record)
        {
            // Validates and adjusts one record, then stores it with a set command. Problems never
            // abort the import; each becomes a warning tied to the record number.
            List<TableImportException> exceptions = new List<TableImportException>();

            int tableNo = this.LoadedTableNo;
            InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
            InputDeviceTableInfo tableInfo = inputDeviceInfo.TableInfo;

            // A registration number below the table minimum, or with more digits than
            // RecordNoDigit, is blanked and reported. With a minimum of 1 and 4 digits, both 0 and
            // 12345 are blanked. A record with no usable number is stored unchanged with a
            // warning.
            if (record.IsEnabledRegistrationNo)
            {
                try
                {
                    int registrationNo = record.RegistrationNo;
                    string registrationNoString = record.RegistrationNo.ToString(CultureInfo.InvariantCulture);
                    int minRecordNo = tableInfo.GetRecordNoMin(tableNo);
                    int maxRecordNoDigit = this.RecordNoDigit;

                    if (registrationNo < minRecordNo)
                    {
                        record.RegistrationNoString = string.Empty;
                        TableImportException exception = new TableImportException(record.RecordNo, MessageSeverity.Warning, ErrorMessage.InvalidTableNoImport);
                        exceptions.Add(exception);
                    }
                    else if (registrationNoString.Length > maxRecordNoDigit)
                    {
                        record.RegistrationNoString = string.Empty;
                        TableImportException exception = new TableImportException(record.RecordNo, MessageSeverity.Warning, ErrorMessage.InvalidTableNoImport);
                        exceptions.Add(exception);
                    }
                }
                catch (Exception exc)
                {
                    record.RegistrationNoString = string.Empty;
                    TableImportException exception = new TableImportException(record.RecordNo, MessageSeverity.Warning, ErrorMessage.InvalidTableNoImport, exc);
                    exceptions.Add(exception);
                }
            }
            else
            {
                TableImportException exception = new TableImportException(record.RecordNo, MessageSeverity.Warning, ErrorMessage.InvalidTableNoImport);
                exceptions.Add(exception);
            }

            //文字数制限を通していない入力値も入るため、都度文字数チェックする
            int[] tableNoOfColumn = tableInfo.GetTableNoOfColumn(tableNo);
            // Imported text has not passed the editor's input limits, so each mapped column is
            // measured in the printer encoding and cut to that column's byte limit, with a warning
            // that names the limit. A 12-byte value under an 8-byte limit is trimmed and reported
            // with 8.
            int dataColumnCount = tableNoOfColumn.Length;
            PrinterInfo printerInfo = this.PrinterInfo;
            Encoding encoding = printerInfo == null ? null : printerInfo.Encoding;
            if (encoding == null)
            {
                encoding = Encoding.Default;
            }
            string[] dataArray = record.Data;
            for (int dataColumnIndex = 0; dataColumnIndex < dataColumnCount; dataColumnIndex++)
            {
                int maxByteCount = tableInfo.GetLengthMax(tableNoOfColumn[dataColumnIndex]);

                //文字数チェックを通した値で制限をかける
                if ((dataArray.Length > dataColumnIndex) && (encoding.GetByteCount(dataArray[dataColumnIndex]) > maxByteCount))
                {
                    dataArray[dataColumnIndex] = printerInfo.TrimByte(dataArray[dataColumnIndex], maxByteCount, false);
                    string exceptionMessage = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InvalidTableValue, maxByteCount);
                    TableImportException exception = new TableImportException(record.RecordNo, MessageSeverity.Warning, exceptionMessage);
                    exceptions.Add(exception);
                }
            }
            // The trimmed array is written back through Data before the record is stored.
            record.Data = dataArray;

            // The set command runs in its own transaction, opened on the same manager as the
            // caller's.
            StringTableUndoManager manager = UndoManager;
            StringTableUndoTransaction transaction = manager.StartTransaction();
            try
            {
                // レコードを置き換える
                StringTableSetRecordCommand command = new StringTableSetRecordCommand(mRecords, record);
                bool result = transaction.ExecuteCommand(command);
                if (result)
                {
                    mIsChanged = true;
                }
            }
            finally
            {
                manager.CommitTransaction(transaction);
            }

            TableImportException exception2;
            // Each record yields at most one result: null, its single warning, or a container
            // holding all of its warnings.
            if (exceptions.Count <= 0)
            {
                exception2 = null;
            }
            else if (exceptions.Count == 1)
            {
                exception2 = exceptions[0];
            }
            else
            {
                exception2 = new TableImportException();
                foreach (TableImportException exc in exceptions)
                {
                    exception2.Add(exc);
                }
            }

            return exception2;
        }

        /// <summary>
        /// ファイルから読み込んだ1行を、ストリングテーブルのレコードにして返します。
        /// </summary>
        /// <param name="rowIndex">
        /// 行番号の初期値
        /// </param>
        /// <param name="fields">
        /// ファイルから読み込んだ1行
        /// </param>
        /// <param name="fileType">
        /// ファイルの種類
        /// </param>
        /// <returns>
        /// ストリングテーブルのレコード
        /// </returns>
        private StringTableRecord CreateTableRecord(int rowIndex, string[] fields, FileType fileType)
        {
            StringTableRecord record;
            // The default label shares the export case, so any other file kind is read as plain
            // export data numbered by position.
            switch (fileType)
            {
                default:
                case FileType.Export:
                    record = new StringTableRecord(rowIndex + 1, fields);
                    break;

                case FileType.Skpl:
                    {
                        int fieldsLength;
                        string[] newFields;
                        // After the first field, command-format rows alternate registration and
                        // value fields, so only the first field and every second field from index
                        // 2 are kept. Seven fields a, b, c, d, e, f, g become a, c, e, g. With six
                        // fields the last one is dropped, because (6 - 1) / 2 is 2.
                        if (fields.Length >= 1)
                        {
                            int length = Math.Max((fields.Length - 1) / 2, 0);
                            fieldsLength = length;
                            int length2 = fieldsLength + 1;
                            newFields = new string[length2];
                            newFields[0] = fields[0];
                        }
                        else
                        {
                            fieldsLength = 0;
                            newFields = new string[0];
                        }

                        for (int fieldsIndex = 0; fieldsIndex < fieldsLength; fieldsIndex++)
                        {
                            //レジストレーション番号を除去する
                            newFields[fieldsIndex + 1] = fields[fieldsIndex * 2 + 2];
                        }
                        record = new StringTableRecord(rowIndex + 1, newFields);
                    }
                    break;

                case FileType.Project:
                    {
                        // Project rows carry their own record number, so the row position is not
                        // used.
                        record = new StringTableRecord(fields);
                    }
                    break;
            }
            return record;
        }

        /// <summary>
        /// 登録番号が有効なレコードの集合を取得します。
        /// </summary>
        /// <param name="records">
        /// レコードの集合
        /// </param>
        /// <returns>
        /// キー：登録番号
        /// 値  ：テーブルレコード
        /// </returns>
        private IDictionary<int, StringTableRecord> GetValidTableRecord(ICollection<StringTableRecord> records)
        {
            // A number seen once stays valid. On its second occurrence it moves to the invalid
            // set, and any later occurrence is ignored, so three records sharing 5 all drop out.
            // Records without a usable number are skipped.
            Dictionary<int, StringTableRecord> validRecords = new Dictionary<int, StringTableRecord>();
            Dictionary<int, StringTableRecord> invalidRecords = new Dictionary<int, StringTableRecord>();

            foreach (StringTableRecord record in records)
            {
                if (!record.IsEnabledRegistrationNo)
                {
                    //指定なしは処理対象外
                }
                else
                {
                    int registrationNo = record.RegistrationNo;
                    if (invalidRecords.ContainsKey(registrationNo))
                    {
                        //登録番号が重複している場合は処理対象外
                    }
                    else if (validRecords.ContainsKey(registrationNo))
                    {
                        validRecords.Remove(registrationNo);
                        invalidRecords[registrationNo] = record;
                    }
                    else
                    {
                        validRecords[registrationNo] = record;
                    }
                }
            }

            return validRecords;
        }

        /// <summary>
        /// 固定長形式のファイルをインポートします。
        /// </summary>
        /// <param name="filePath">
        /// 拡張コマンドでフォーマットされたフォルダ内のファイルのフルパス
        /// </param>
        /// <param name="selectedCell">
        /// 選択されていたセル
        /// </param>
        /// <param name="oldSortState">
        /// 操作前のソートの状態
        /// </param>
        /// <param name="newSortState">
        /// 操作後のソートの状態
        /// </param>
        /// <returns>
        /// 取り込まれていない項目一覧
        /// </returns>
        public TableImportException ImportFixedData(string filePath, DataGridViewCell selectedCell, DataGridViewSortState oldSortState, DataGridViewSortState newSortState)
        {
            // Replaces the whole table with records decoded from a fixed-length file, reading a
            // header and then record-sized chunks. The warnings are collected and merged the same
            // way as in the text import.
            List<TableImportException> allExceptions = new List<TableImportException>();

            StringTableUndoManager manager = UndoManager;
            StringTableUndoTransaction transaction = manager.StartTransaction();
            try
            {
                //レコードを削除する
                //リストに追加して、反復処理中に要素の集合をいじれないようにする
                ICollection<StringTableRecord> tableRecords = this.mRecords.Values;
                // The records are copied to an array first, because each delete command changes
                // mRecords. All of them are deleted, so a fixed-length import always replaces the
                // whole table.
                StringTableRecord[] tableRecordsArray = new StringTableRecord[tableRecords.Count];
                tableRecords.CopyTo(tableRecordsArray, 0);
                foreach (StringTableRecord record in tableRecordsArray)
                {
                    StringTableDeleteRecordCommand command = new StringTableDeleteRecordCommand(mRecords, record);
                    bool result = transaction.ExecuteCommand(command);
                    if (result)
                    {
                        mIsChanged = true;
                    }
                }

                //印刷端末情報を読み込む
                Encoding encoding;
                int skipLines, headerLength = 0, footerLength = 0;
                PrinterInfo printerInfo = this.PrinterInfo;
                encoding = printerInfo == null ? null : printerInfo.Encoding;
                if (encoding == null)
                {
                    encoding = Encoding.Default;
                }

                //レコード情報のコンポーネントを作る
                StringTable table = new StringTable(this.LoadedTableNo, this.ProjectFinder);
                StringTableRecord record2 = new StringTableRecord(1);
                record2.RegistrationNoString = "0";
                table.SetRecord(record2, null, null, null);
                IList<string[]> lines = table.GetCommandFixedFormatData(string.Empty, false, '\n', out skipLines);
                if (lines.Count > 1)
                {
                    string headerLine = string.Empty;
                    foreach (string data in lines[0])
                    {
                        headerLine += data;
                    }
                    headerLength = encoding.GetByteCount(headerLine);
                }
                else
                {
                    headerLength = 0;
                }

                string footerLine = string.Empty;
                foreach (string data in lines[lines.Count - 1])
                {
                    footerLine += data;
                }
                footerLength = encoding.GetByteCount(footerLine);

                //インポートする
                using (FileStream fileStream = File.OpenRead(filePath))
                {
                    // A file shorter than the header fails at once with FailedToLoadFile.
                    byte[] header = new byte[headerLength];
                    int readHeaderLength = fileStream.Read(header, 0, headerLength);
                    if (readHeaderLength != headerLength)
                    {
                        throw new ArgumentException(ErrorMessage.FailedToLoadFile);
                    }

                    //フッタを含めずに行ごとに読み込む
                    byte[] data = new byte[footerLength];
                    try
                    {
                        int index = 0;
                        int length = fileStream.Read(data, 0, footerLength);
                        // Chunks are read until a read comes back short, and each full chunk is
                        // imported, including the final terminating row. A warning is kept only
                        // when another chunk follows, so the last full chunk's warnings are not
                        // reported. With a 14-byte header and 30-byte records, a 104-byte file
                        // gives three chunks and ends cleanly, while a 110-byte file leaves 6
                        // bytes and fails.
                        while (length == footerLength)
                        {
                            TableImportException exception = this.ImportFixedData(this.LoadedTableNo, index, data);
                            length = fileStream.Read(data, 0, footerLength);
                            if ((exception != null) && (length > 0))
                            {
                                allExceptions.Add(exception);
                            }
                            index++;
                        }

                        //フッタがあるか調べる
                        if (length != 0)
                        {
                            throw new ArgumentException(ErrorMessage.FailedToLoadFile);
                        }
                    }
                    catch (Exception exc)
                    {
                        // Any read or import error becomes ArgumentException with
                        // FailedToLoadFile. The transaction is still committed in finally with
                        // whatever commands ran before the failure.
                        throw new ArgumentException(ErrorMessage.FailedToLoadFile, exc);
                    }
                }

                transaction.SelectedCell = selectedCell;
                transaction.OldSortState = oldSortState;
                transaction.NewSortState = newSortState;
            }
            finally
            {
                manager.CommitTransaction(transaction);
            }

            // The per-chunk results are merged once more: null, the single warning, or a container
            // of all of them.
            TableImportException exception2;
            if (allExceptions.Count <= 0)
            {
                exception2 = null;
            }
            else if (allExceptions.Count == 1)
            {
                exception2 = allExceptions[0];
            }
            else
            {
                exception2 = new TableImportException();
                foreach (TableImportException exc in allExceptions)
                {
                    exception2.Add(exc);
                }
            }

            return exception2;
        }

        /// <summary>
        /// 固定長形式のファイルから読み込んだ1行分のデータを取り込みます。
        /// </summary>
        /// <param name="tableNo">
        /// テーブルNo
        /// </param>
        /// <param name="rowIndex">
        /// 行番号
        /// </param>
        /// <param name="recordData">
        /// インポートされるファイルから読み込んだ1行分のデータ
        /// </param>
        /// <returns>
        /// 取り込まれていない項目がある場合はその内容、ない場合は null を返します。
        /// </returns>
        private TableImportException ImportFixedData(int tableNo, int rowIndex, byte[] recordData)
        {
            //チェックを通したデータを入れる
            List<TableImportException> exceptions = new List<TableImportException>();

            // Decodes one chunk into a record numbered rowIndex + 1, using the column mapping, the
            // printer encoding and the effective RecordNoDigit, then applies the registration
            // checks before storing it.
            InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
            InputDeviceTableInfo tableInfo = inputDeviceInfo.TableInfo;
            int[] tableNoOfColumn = tableInfo.GetTableNoOfColumn(tableNo);

            PrinterInfo printerInfo = this.PrinterInfo;
            Encoding encoding = printerInfo == null ? null : printerInfo.Encoding;
            if (encoding == null)
            {
                encoding = Encoding.Default;
            }
            int recordNo = rowIndex + 1;
            StringTableRecord record = new StringTableRecord(recordNo, recordData, tableNoOfColumn, inputDeviceInfo, encoding, this.RecordNoDigit);

            // As in the text import, a number below the table minimum or wider than RecordNoDigit
            // is blanked and reported. A chunk with no usable number is only reported. The record
            // is stored in every case.
            if (record.IsEnabledRegistrationNo)
            {
                try
                {
                    int registrationNo = record.RegistrationNo;
                    string registrationNoString = registrationNo.ToString(CultureInfo.InvariantCulture);
                    int registrationNoMin = (tableInfo.GetRecordNoMin(tableNo));
                    int registrationNoDigit = this.RecordNoDigit;

                    if (registrationNo < registrationNoMin)
                    {
                        record.RegistrationNoString = string.Empty;
                        TableImportException exception = new TableImportException
                        (
                            recordNo,
                            MessageSeverity.Warning,
                            ErrorMessage.InvalidTableNoImport
                        );
                        exceptions.Add(exception);
                    }
                    else if (registrationNoString.Length > registrationNoDigit)
                    {
                        record.RegistrationNoString = string.Empty;
                        TableImportException exception = new TableImportException
                        (
                            recordNo,
                            MessageSeverity.Warning,
                            ErrorMessage.InvalidTableNoImport
                        );
                        exceptions.Add(exception);
                    }
                }
                catch (Exception exc)
                {
                    record.RegistrationNoString = string.Empty;
                    TableImportException exception = new TableImportException
                    (
                        recordNo,
                        MessageSeverity.Warning,
                        ErrorMessage.InvalidTableNoImport,
                        exc
                    );
                    exceptions.Add(exception);
                }
            }
            else
            {
                TableImportException exception = new TableImportException
                (
                    recordNo,
                    MessageSeverity.Warning,
                    ErrorMessage.InvalidTableNoImport
                );
                exceptions.Add(exception);
            }

            // レコードを置き換える
            StringTableUndoManager manager = UndoManager;
            // Each chunk's record is stored by its own set command, in a transaction opened on the
            // shared manager.
            StringTableUndoTransaction transaction = manager.StartTransaction();
            try
            {
                StringTableSetRecordCommand command = new StringTableSetRecordCommand(mRecords, record);
                bool result = transaction.ExecuteCommand(command);
                if (result)
                {
                    mIsChanged = true;
                }
            }
            finally
            {
                manager.CommitTransaction(transaction);
            }

            //TableImportExceptionは0～1個のみ返す
            TableImportException exception2;
            // This returns null, the single warning, or a container holding all of this chunk's
            // warnings.
            if (exceptions.Count <= 0)
            {
                exception2 = null;
            }
            else if (exceptions.Count == 1)
            {
                exception2 = exceptions[0];
            }
            else
            {
                exception2 = new TableImportException();
                foreach (TableImportException exc in exceptions)
                {
                    exception2.Add(exc);
                }
            }
            return exception2;
        }

        #endregion

        /// <summary>
        /// 1 回前の操作を元に戻します。
        /// </summary>
        /// <returns>
        /// 操作を元に戻す場合は、UndoTransaction を返します。
        /// 処理が行われなかった場合は null を返します。
        /// </returns>
        public StringTableUndoTransaction Undo()
        {
            // The cast yields null both when there is nothing to undo and when the manager returns
            // a transaction of another type.
            UndoTransaction transaction = this.UndoManager.Undo();
            StringTableUndoTransaction castedTransaction = transaction as StringTableUndoTransaction;
            return castedTransaction;
        }

        /// <summary>
        /// 1 度取り消した操作をやり直します。
        /// </summary>
        /// <returns>
        /// 操作ややり直す場合は、UndoTransaction を返します。
        /// 処理が行われなかった場合は null を返します。
        /// </returns>
        public StringTableUndoTransaction Redo()
        {
            // As with Undo, null means either nothing to redo or a transaction that is not a
            // StringTableUndoTransaction.
            UndoTransaction transaction = this.UndoManager.Redo();
            StringTableUndoTransaction castedTransaction = transaction as StringTableUndoTransaction;
            return castedTransaction;
        }

        /// <summary>
        /// 入力チェックを行います。
        /// </summary>
        /// <param name="inputValue">
        /// 設定値
        /// </param>
        /// <param name="tableNo">
        /// テーブルNo
        /// </param>
        /// <remarks>
        /// 入力した値が正しくない場合は例外を送出します。
        /// </remarks>
        /// <exception cref="ArgumentException">
        /// 値を受け入れない場合に送出されます。
        /// </exception>
        public void CheckValue(string inputValue, int tableNo)
        {
            // Messages name the value by the device's column name for tableNo, or by the display
            // name of the Data property when that column has no name. The checks themselves are
            // done by PropertyInputCheck.CheckInputTableValue with the printer and device
            // information.
            InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
            string tableColumnName = inputDeviceInfo.TableInfo.GetColumnName(tableNo);

            string parameterName;
            if (string.IsNullOrEmpty(tableColumnName))
            {
                PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(typeof(StringTableRecord));
                PropertyDescriptor descriptor = descriptors.Find("Data", false);
                parameterName = PropertyInputCheck.GetParameterName(descriptor);
            }
            else
            {
                parameterName = tableColumnName;
            }
            PropertyInputCheck.CheckInputTableValue(inputValue, tableNo, this.PrinterInfo, inputDeviceInfo, parameterName);
        }

        /// <summary>
        /// Changes only the stored path. Unlike ChangeFileName, it does not touch the archive and
        /// does not mark the table changed.
        /// </summary>
        public void SetRelativePath(string relativePath)
        {
            mRelativePath = relativePath;
        }

        /// <summary>
        /// Reads UTF-16 delimited text without quote handling. The first row is the header
        /// GetInternalFormatData writes, and each later row is a record. Every header field is
        /// parsed in its own try block, so a short, older or damaged header falls back field by
        /// field instead of failing the whole load.
        /// </summary>
        private void LoadData(DelimiterTypes delimiterType, Stream stream, ProjectItemFinder projectFinder, bool isBelongingToOtherApp)
        {
            //指定されたファイルのストリームからCSVファイルを読み込む
            using (TextFieldParser parser = new TextFieldParser(stream, Encoding.Unicode))
            {
                parser.TrimWhiteSpace = false;
                parser.TextFieldType = FieldType.Delimited;
                string delimiters = DelimiterTypeConverter.ConvertToString(delimiterType, false);
                parser.SetDelimiters(delimiters);

                //ヘッダー区画を読み込む
                string[] fields2 = parser.ReadFields();

                //プロパティにテーブルの初期状態を設定
                try
                {
                    // Field 0 is the printer number. When it cannot be parsed, the field keeps its
                    // previous value, which is 0 for the loading constructors.
                    mLoadedPrinterNo = int.Parse(fields2[0], CultureInfo.InvariantCulture);
                }
                catch
                {
                }
                try
                {
                    // Field 1 is the table number; fields 2 and 3, the name's byte count and the
                    // name, are not read. For another application's table made by either of two
                    // tool types, the number is converted by ConvertTableNumber. The expansion
                    // mode comes from the device when one is known, and otherwise from whether the
                    // project is a standard one.
                    mLoadedTableNo = int.Parse(fields2[1], CultureInfo.InvariantCulture);

                    PathUtils pathUtils = PathUtils.GetInstanceForProject(projectFinder.Project);
                    if (isBelongingToOtherApp)
                    {
                        if (pathUtils.ToolType == ToolTypes.Lite7sPrinter || pathUtils.ToolType == ToolTypes.ELabeDesigner)
                        {
                            if (projectFinder.InputDeviceInfo == null)
                            {
                                if (projectFinder.IsStandardProject)
                                {
                                    mLoadedTableNo = StringTable.ConvertTableNumber(mLoadedTableNo, true);
                                }
                                else
                                {
                                    mLoadedTableNo = StringTable.ConvertTableNumber(mLoadedTableNo, false);
                                }
                            }
                            else
                            {
                                mLoadedTableNo = StringTable.ConvertTableNumber(mLoadedTableNo, projectFinder.InputDeviceInfo.ExtendedCommandInfo.IsTableExpansion99);
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    // Field 4 is the device type. A missing field leaves it empty, and the
                    // constructors then fill it from the project's device.
                    mLoadedInputDeviceType = fields2[4];
                }
                catch
                {
                    mLoadedInputDeviceType = string.Empty;
                }
                try
                {
                    // Field 5 is the registration digit count. It falls back to 4 without a device
                    // and to the device's RecordNoDigit otherwise.
                    mLoadedRecordNoDigit = int.Parse(fields2[5], CultureInfo.InvariantCulture);
                }
                catch
                {
                    if (projectFinder.InputDeviceInfo == null)
                    {
                        mLoadedRecordNoDigit = 4;
                    }
                    else
                    {
                        mLoadedRecordNoDigit = projectFinder.InputDeviceInfo.TableInfo.RecordNoDigit;
                    }
                }
                try
                {
                    // Field 6 is parsed with bool.Parse, which accepts the True and False text
                    // that bool.ToString writes. A missing or unreadable field means master
                    // editing is enabled.
                    mLoadedIsEnableMasterEdit = bool.Parse(fields2[6]);
                }
                catch
                {
                    mLoadedIsEnableMasterEdit = true;
                }
                try
                {
                    // When field 7 is missing or unreadable, the expansion flag stays false. A
                    // standard project of one particular tool type with no device still gets its
                    // table number converted in expanded mode.
                    mLoadedIsTableExpansion99 = bool.Parse(fields2[7]);
                }
                catch
                {
                    // 本来はここより手前でLoadedTableNo（mLoadedTableNo）をConvertTableNumberメソッドを使わずに変換する方がいいかもしれませんが、
                    // 後から実機とのチェックをやるかも知れないので、いじらないことにしました。
                    PathUtils pathUtils = PathUtils.GetInstanceForProject(projectFinder.Project);
                    if (pathUtils.ToolType == ToolTypes.ELabeDesigner && projectFinder.InputDeviceInfo == null && projectFinder.IsStandardProject)
                    {
                        mLoadedTableNo = StringTable.ConvertTableNumber(mLoadedTableNo, true);
                    }
                }

                //レコード区画を読み込む
                while (!parser.EndOfData)
                {
                    // Each remaining row becomes a record. Rows with a record number of 0 or less,
                    // rows that fail to parse, and rows repeating an already loaded record number
                    // are skipped silently; the first occurrence wins because Dictionary.Add
                    // throws on a duplicate key.
                    string[] fields = parser.ReadFields();
                    try
                    {
                        StringTableRecord record = new StringTableRecord(fields);
                        if (record.RecordNo > 0)
                        {
                            mRecords.Add(record.RecordNo, record);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Validates a registration number string against this table's number, its effective digit
        /// count and the device, through PropertyInputCheck. The value is named after the
        /// RegistrationNo property of TableRecord, and allowEmpty decides whether an empty string
        /// passes.
        /// </summary>
        public override void CheckRegistrationNo(string inputValue, bool allowEmpty)
        {
            PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(typeof(TableRecord));
            PropertyDescriptor descriptor = descriptors.Find("RegistrationNo", false);
            PropertyInputCheck.CheckInputTableRegistrationNo(
                inputValue,
                allowEmpty,
                this.LoadedTableNo,
                this.RecordNoDigit,
                this.InputDeviceInfo,
                descriptor);
        }
    }
}
